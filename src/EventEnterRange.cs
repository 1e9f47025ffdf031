/*
 * Keeps IsEnter true while a collider whose tag matches the player's tag is inside this object's
 * trigger volume. It sets the flag on enter and clears it on exit.
 */
using UnityEngine;

public class EventEnterRange : MonoBehaviour {

    public bool IsEnter = false;

    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == GameManager.Player.tag) {
            IsEnter = true;
        }
    }

    private void OnTriggerExit(Collider other) {
        if (other.gameObject.tag == GameManager.Player.tag) {
            IsEnter = false;
        }
    }
}
