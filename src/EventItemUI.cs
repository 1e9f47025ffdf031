/*
 * Lets a UI button fire the optional OnBack callback; it does nothing when the callback is unset.
 */
using UnityEngine;
using System;

public class EventItemUI : MonoBehaviour {

    public Action OnBack;

    public void _OnBack()
    {
        if (OnBack != null)
            OnBack();
    }
}
