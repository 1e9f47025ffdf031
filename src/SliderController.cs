using UnityEngine;

/// <summary>
/// 視点スライダー。Its slider turns the current camera while enabled.
/// </summary>
public class SliderController : MonoBehaviour {

    public CameraAngleController CameraAngleController;
    public bool IsEnable { get; private set; }

    public void Enable() { IsEnable = true; }
    public void Disable() { IsEnable = false; }

    /// <summary>スライダーの値が変わったときに呼び出す</summary>
    public void OnValueChanged(float angle) {
        if (IsEnable) CameraAngleController.SetAngle(angle);
    }
}
