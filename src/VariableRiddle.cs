/*
 * Runs a puzzle where each clickable object cycles through materials while a matching digit counts
 * up, and the joined digits are compared with a target string. Init resets every digit to 0, tags
 * each handler with its index and registers a click callback. That callback advances the digit,
 * wrapping at the material count, then reports the new string through onNumberChange and calls
 * onCorrect on a match. Clicks are ignored until Enable sets isEnable.
 */
using UnityEngine;
using System;

public class VariableRiddle : MonoBehaviour {
    [SerializeField] Material[] materials;
    [SerializeField] string correctValue;
    [SerializeField] Renderer[] renderers;
    [SerializeField] EventObjectHandler[] handlers;
    [SerializeField] int[] values;

    private bool IsEnable;
    public Action<string> onNumberChange;
    public Action onCorrect;
    public bool isEnable;

    /// <summary>変数値が正解かどうか</summary>
    public bool IsCorrect => string.Equals(correctValue, NumberValues);
    /// <summary>今の変数の値</summary>
    public string NumberValues {
        get {
            string ret = string.Empty;
            // Digits are joined without separators, so values {1, 0, 2} give "102".
            Array.ForEach(values, i => ret += i.ToString());
            return ret;
        }
    }

    /// <summary>処理の実行を許可する</summary>
    public void Enable() => isEnable = true;
    /// <summary>処理の実行を許可しない</summary>
    public void Disable() => isEnable = false;

    /// <summary>数値リドルの推移をリセットする</summary>
    public void ResetValues() {
        // The loop runs over renderers, so values and handlers need at least as many entries.
        for (int i = 0; i < renderers.Length; i++) {
            values[i] = 0; // 初期値は0
            renderers[i].material = materials[0];
        }
    }

    /// <summary>初期化処理</summary>
    public void Init() {
        ResetValues(); // 数値リドルの変化値のリセット

        // 各オブジェクトのクリック時に呼ばれる処理を登録
        for (int i = 0; i < renderers.Length; i++) {
            // for文の中で定義したとき、iは参照渡しと同じ状態になるので1で統一されてしまう
            // だからあらかじめハンドラに番号を持たせておく
            handlers[i].value = i;

            // クリックしたとき相当の処理を登録する
            handlers[i].OnClickWithObject = (EventObjectHandler obj) => {
                if (!isEnable) return;
                int number = obj.value;
                int value = values[number];
                value++;
                // Wraps back to 0: with three materials, digit 2 advances to 3 and becomes 0.
                value = (value >= materials.Length) ? 0 : value;
                renderers[number].material = materials[value];
                values[number] = value;

                // onNumberChangeのInvoke
                if (onNumberChange != null) {
                    onNumberChange(NumberValues);
                }

                // もし正解だったらonCorrectを呼ぶ
                if (this.IsCorrect && onCorrect != null) {
                    onCorrect();
                }
            };
        }
    }

    private void Start() {
        // isEnable starts false, so after this setup clicks stay ignored until Enable is called.
        Init();
    }
}
