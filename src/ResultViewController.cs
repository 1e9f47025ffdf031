/*
 * Turns the serialized result view on when Enable is called.
 */
using UnityEngine;

/// <summary>
/// クリア画面
/// </summary>
public class ResultViewController : MonoBehaviour {

    [SerializeField] GameObject resultView;

    public void Enable() {
        resultView.SetActive(true);
    }
}
