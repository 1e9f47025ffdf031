using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// テキスト表示。Shows the texts one tap at a time; the room waits until the last one closes.
/// </summary>
public class TextViewController : MonoBehaviour {

    [SerializeField] GameObject textView;
    [SerializeField] Text text;
    private List<string> texts;
    private int page;
    private Action onClose;

    public void ShowText(List<string> texts, Action onClose) {
        this.texts = texts;
        this.onClose = onClose;
        page = 0;
        text.text = texts[0];
        textView.SetActive(true);
        GameManager.GameController.DisableDefaultController();
    }

    /// <summary>テキストをタップしたときに呼び出す</summary>
    public void OnClickText() {
        page++;
        if (page < texts.Count) {
            text.text = texts[page];
            return;
        }

        textView.SetActive(false);
        GameManager.GameController.EnableDefaultController();
        if (onClose != null) onClose();
    }
}
