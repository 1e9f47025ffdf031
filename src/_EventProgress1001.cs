/*
 * Dial lock. Each click on a knob advances its digit from 0 through 7 and rotates the knob to
 * match. Once the digits spell correctValue on an unachieved lock, it plays the start animation,
 * stops input and achieves the progress. Clicks count only while a linked view spot is open.
 */
using System.Collections.Generic;
using UnityEngine;
public class _EventProgress1001 : EventAnimationObject {

    //　ダイヤル準備
    [SerializeField]
    private List<EventObjectHandler> knobs;

    //　解除する数値
    [SerializeField]
    private string correctValue;

    //　ダイヤルの回転の値
    [SerializeField]
    private float knobRotateValue;

    private bool isEnable = false;

    /// <summary>
    /// There are three digits, so at most three knobs can be wired.
    /// </summary>
    private List<int> knobsValue = new List<int> {0,0,0};

    //　解除の値
    private string KnobsValue{
        get {
            string ret = string.Empty;
            // Digits 3, 0 and 7 join into the string 307.
            knobsValue.ForEach(val => ret += val);
            return ret;
        }
    }

    void Start() {
        this.AddEventOnSpotDisable(() => isEnable = false);
        this.AddEventOnSpotEnable(() => isEnable = true);

        for (int i = 0; i < knobs.Count; i++) {
            EventObjectHandler obj = knobs[i];
            obj.value = i;
            obj.OnClickWithObject = (_obj) => {
                if (!isEnable) return;

                IncrementValue(_obj.value);
                // The angle is the digit times the step; for example, digit 3 with a step of 45
                // gives -135 degrees about z.
                _obj.transform.localEulerAngles = new Vector3(0f, 0f, -knobRotateValue * knobsValue[_obj.value]);

                //　入力された値と正解が一致したら
                if (!IsAchieved && correctValue == KnobsValue) {
                    StartAnimation();
                    isEnable = false;
                    AchieveProgress();
                }
            };
        }
    }

    //　プリセットの数字を上げる。
    private void IncrementValue(int index) {
        int val = knobsValue[index];
        val++;

        // After 7 the digit wraps back to 0.
        if(val >= 8) {
            val = 0;
        }

        knobsValue[index] = val;
    }
}
