using UnityEngine;

/// <summary>
/// カメラの向き。The slider's angle turns the camera about y from its starting angle.
/// </summary>
public class CameraAngleController : MonoBehaviour {

    private Vector3 startAngle;

    private void Awake() {
        startAngle = transform.localEulerAngles;
    }

    public void SetAngle(float angle) {
        transform.localEulerAngles = new Vector3(startAngle.x, startAngle.y + angle, startAngle.z);
    }

    public void ResetCameraAngle() {
        transform.localEulerAngles = startAngle;
    }

    /// <summary>正面を向く</summary>
    public void TurnAhead() {
        transform.localEulerAngles = new Vector3(startAngle.x, 0, startAngle.z);
    }
}
