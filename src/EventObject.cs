/*
 * Base for tappable events: a tap on the object itself arrives as Click, and a tap on any listed
 * handler arrives as ClickWithObject, wired in Awake. Both are gated by RequireSpots, where an
 * empty array means any spot. A handler tap calls OnClickWithObject and then OnClick, so
 * subclasses see both. Releases reach OnClickUp without the spot check.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Base of every tappable event. Its handlers' taps are its own taps, with the handler.
/// </summary>
public class EventObject : MonoBehaviour, IEventObjectHandler {

    [SerializeField]
    protected EventObjectHandler[] objectHandlers;

    /// 反応するスポット（空ならどこでも）
    [SerializeField]
    protected EventViewSpot[] RequireSpots;

    protected GameController GameController {
        get { return GameManager.GameController; }
    }

    /// <summary>
    /// 現在のスポットが紐付けスポットのどれかかどうか
    /// </summary>
    public bool IsRequireSpot {
        get { return RequireSpots.Contains(EventManager.instance.CurrentSpot); }
    }

    private bool IsClickable {
        get { return RequireSpots.Length == 0 || IsRequireSpot; }
    }

    private void Awake() {
        foreach (EventObjectHandler handler in objectHandlers) {
            handler.owner = this;
            handler.OnClickWithObject += ClickWithObject;
        }
    }

    public void Click() {
        if (IsClickable) OnClick();
    }

    public void ClickUp() {
        OnClickUp();
    }

    private void ClickWithObject(EventObjectHandler handler) {
        if (!IsClickable) return;
        OnClickWithObject(handler);
        OnClick();
    }

    protected virtual void OnClick() {}

    protected virtual void OnClickUp() {}

    protected virtual void OnClickWithObject(EventObjectHandler obj) {}

    protected virtual void OnEnable() {}

    public List<EventObjectHandler> GetObjectHandlersFromKey(string key) {
        return objectHandlers.Where(handler => handler.key == key).ToList();
    }

    /// <summary>
    /// Destroys the objects of the handlers with this key and drops them.
    /// </summary>
    public void DeleteObjectHandlersFromKey(string key) {
        GetObjectHandlersFromKey(key).ForEach(handler => Destroy(handler.gameObject));
        // Destroy only takes effect later in the frame, so the array is filtered at once; this
        // keeps later key lookups from returning the handlers being destroyed.
        objectHandlers = objectHandlers.Where(handler => handler.key != key).ToArray();
    }
}
