/*
 * Shows or hides a back button, whose own active flag serves as the enabled state, and forwards
 * clicks to OnBack when one is set.
 */
using System;
using UnityEngine;

/// <summary>
/// スポットの戻るボタン
/// </summary>
public class SpotUIController : MonoBehaviour {

    [SerializeField] GameObject backButton;
    public Action OnBack;

    public bool IsEnable {
        get { return backButton.activeSelf; }
    }

    public void Enable() { backButton.SetActive(true); }
    public void Disable() { backButton.SetActive(false); }

    /// <summary>戻るボタンを押したときに呼び出す</summary>
    public void ClickBackButton() {
        if (OnBack != null) OnBack();
    }
}
