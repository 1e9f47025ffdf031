/*
 * Each frame while enabled, a left-button press raycasts from TargetCamera through the pointer and
 * taps the hit collider's IEventObjectHandler. The release then goes to that same handler, so a
 * tap and its release reach one object even if the pointer has moved.
 */
using UnityEngine;

/// <summary>
/// オブジェクトのタップ判定。While enabled, a press picks the object under the pointer through TargetCamera.
/// </summary>
public class ObjectController : MonoBehaviour {

    public Camera TargetCamera;
    public bool IsEnable { get; private set; }

    /// 押されたオブジェクト（離したときに通知する）
    private IEventObjectHandler pressed;

    public void Enable() { IsEnable = true; }
    public void Disable() { IsEnable = false; }

    private void Update() {
        if (!IsEnable) return;

        RaycastHit hit;
        if (Input.GetMouseButtonDown(0) && Physics.Raycast(TargetCamera.ScreenPointToRay(Input.mousePosition), out hit)) {
            pressed = hit.collider.GetComponent<IEventObjectHandler>();
            if (pressed != null) pressed.Click();
        }

        if (Input.GetMouseButtonUp(0) && pressed != null) {
            pressed.ClickUp();
            pressed = null;
        }
    }
}
