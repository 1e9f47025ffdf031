/*
 * Holds one number per dial, 0 to 25 for letters or 0 to 9 for digits, sized to the correct value
 * in Awake, and shows them as characters. Each up or down press is accepted only while IsEnable is
 * set; it steps one dial with wrapping, redraws the dials and calls onCorrect whenever the spelled
 * value equals correctValue. Close only forwards to onClose.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 暗号錠。One dial per character of the correct value, letters A-Z or digits 0-9, turned with wrapping.
/// </summary>
public class Cryptex : MonoBehaviour {

    [SerializeField] CryptexType type;
    [SerializeField] string correctValue;
    [SerializeField] Text[] dials;
    public bool IsEnable;
    public Action onCorrect;
    public Action onClose;
    private int[] values;

    private int CharacterCount {
        get { return type == CryptexType.Letter ? 26 : 10; }
    }

    private string Value {
        get { return string.Concat(Array.ConvertAll(values, value => (char)((type == CryptexType.Letter ? 'A' : '0') + value))); }
    }

    private void Awake() {
        values = new int[correctValue.Length];
        ShowDials();
    }

    /// <summary>上ボタンを押したときに呼び出す</summary>
    public void RotateUp(int index) { Rotate(index, CryptexRotateDirection.Up); }

    /// <summary>下ボタンを押したときに呼び出す</summary>
    public void RotateDown(int index) { Rotate(index, CryptexRotateDirection.Down); }

    /// <summary>閉じるボタンを押したときに呼び出す</summary>
    public void Close() {
        if (onClose != null) onClose();
    }

    private void Rotate(int index, CryptexRotateDirection direction) {
        if (!IsEnable) return;

        // Down adds CharacterCount - 1 instead of subtracting 1, so with digits 0 becomes (0 + 9)
        // % 10 = 9 and the remainder is never negative.
        int step = direction == CryptexRotateDirection.Up ? 1 : CharacterCount - 1;
        values[index] = (values[index] + step) % CharacterCount;
        ShowDials();

        if (Value == correctValue && onCorrect != null) onCorrect();
    }

    private void ShowDials() {
        string value = Value;
        for (int i = 0; i < dials.Length; i++) {
            dials[i].text = value[i].ToString();
        }
    }
}
