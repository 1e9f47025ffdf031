/*
 * A yes/no dialog: Show sets the message and activates it, Hide deactivates it, and the buttons
 * run whatever YesAction or NoAction the caller has set, doing nothing when unset.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// はい・いいえの確認ダイアログ
/// </summary>
public class Popup : MonoBehaviour {

    [SerializeField] Text message;
    public Action YesAction;
    public Action NoAction;

    public void Show(string text) {
        message.text = text;
        gameObject.SetActive(true);
    }

    public void Hide() {
        gameObject.SetActive(false);
    }

    /// <summary>はいボタンを押したときに呼び出す</summary>
    public void OnClickYes() {
        if (YesAction != null) YesAction();
    }

    /// <summary>いいえボタンを押したときに呼び出す</summary>
    public void OnClickNo() {
        if (NoAction != null) NoAction();
    }
}
