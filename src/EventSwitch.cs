/*
 * Holds an on or off Flag that On and Off set, and that subclasses may override.
 */
using UnityEngine;

public class EventSwitch : EventObject {

    public bool Flag = false;

    public virtual void On() { Flag = true; }
    public virtual void Off() { Flag = false; }
}
