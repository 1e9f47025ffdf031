/*
 * Keeps no flag of its own: enabled means the menu button is interactable, and IsEnable reads that
 * back.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// メニューボタン。Whether it can be tapped.
/// </summary>
public class MenuViewController : MonoBehaviour {

    [SerializeField] Button menuButton;

    public bool IsEnable {
        get { return menuButton.interactable; }
    }

    public void Enable() { menuButton.interactable = true; }
    public void Disable() { menuButton.interactable = false; }
}
