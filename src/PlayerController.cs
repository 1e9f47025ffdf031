using UnityEngine;

/// <summary>
/// 移動ボタン。The arrow buttons move the player while enabled.
/// </summary>
public class PlayerController : MonoBehaviour {

    public bool IsEnable { get; private set; }

    public void Enable() { IsEnable = true; }
    public void Disable() { IsEnable = false; }

    /// <summary>矢印ボタンを押したときに呼び出す（1:上 2:右 3:下 4:左）</summary>
    public void OnClickArrow(int direction) {
        if (IsEnable) GameManager.Player.Move((Direction)direction);
    }
}
