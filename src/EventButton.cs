/*
 * Gives a clickable object a pressed look by nudging a transform along its local z on press and
 * snapping it back on release.
 */
using UnityEngine;

public class EventButton : EventObject {

    [SerializeField]
    private Transform button;
    /// <summary>
    /// Each press adds this offset, and release resets the position to the local origin, so the
    /// button's rest position must be zero.
    /// </summary>
    private Vector3 movePosition = new Vector3(0 , 0, -0.0008f);

    /// <summary>
    /// オブジェ クリック
    /// </summary>
    protected override void OnClick()
    {
        button.localPosition += movePosition;
        base.OnClick();
    }

    /// <summary>
    /// オブジェ クリックアップ
    /// </summary>
    protected override void OnClickUp()
    {
        button.localPosition = Vector3.zero;
        base.OnClickUp();
    }
}
