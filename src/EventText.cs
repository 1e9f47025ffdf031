/*
 * Shows the configured lines in the text viewer on click and does not open a second view while one
 * is still showing.
 */
using UnityEngine;
using System.Collections.Generic;
public class EventText : EventObject
{
    /// テキスト
    [Multiline]
    [SerializeField]
    private string[] ViewText;

    /// 一回だけ表示するか
    [SerializeField]
    private bool IsOnce;

    /// 一度表示されたかどうか
    private bool IsShow = false;

    /// <summary>
    /// テキストをクリックして表示
    /// </summary>
    protected override void OnClick()
    {
        if (IsShow == false)
        {
            IsShow = true;
            GameController.TextViewController.ShowText(new List<string>(ViewText), () =>
            {
                // On close, an IsOnce of true keeps IsShow true, so the text never shows again;
                // false allows it to show again.
                IsShow = IsOnce;
            });
        }

        base.OnClick();
    }
}
