using System;
using UnityEngine;

/// <summary>
/// A tappable part, such as a knob or a nail; an EventObject that lists it takes its taps too.
/// </summary>
public class EventObjectHandler : MonoBehaviour, IEventObjectHandler {

    public string key;
    public int value;
    public Action OnClick;
    public Action<EventObjectHandler> OnClickWithObject;

    /// 所属するEventObject（そのAwakeで設定）
    public EventObject owner;

    public void Click() {
        if (OnClick != null) OnClick();
        if (OnClickWithObject != null) OnClickWithObject(this);
    }

    public void ClickUp() {
        if (owner != null) owner.ClickUp();
    }
}
