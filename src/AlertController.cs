using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 短いお知らせ。Shows the text, and hides it after a short delay.
/// </summary>
public class AlertController : MonoBehaviour {

    private const float ShowTime = 2f;
    [SerializeField] Text alertText;

    public void Alert(string text) {
        alertText.text = text;
        alertText.gameObject.SetActive(true);
        GameManager.instance.DelayAction(ShowTime, () => alertText.gameObject.SetActive(false));
    }
}
