/*
 * Toggles a switch through animation. A click fires the on or off trigger, and further toggles are
 * ignored until OnAnimationFinish runs. Flag changes only at that point.
 */
using UnityEngine;

public class EventSwitchAnimation : EventSwitch {

    Animator animator;
    bool isAnimation = false;
    private Animator Animator
    {
        get
        {
            if (animator == null)
            {
                animator = GetComponent<Animator>();
            }

            return animator;
        }
    }

    protected override void OnClick()
    {
        if (this.Flag)
        {
            this.Off();
        }
        else
        {
            this.On();
        }

        base.OnClick();
    }

    public override void On()
    {
        if (isAnimation) return;

        isAnimation = true;
        Animator.SetTrigger("1");
    }

    public override void Off()
    {
        if (isAnimation) return;

        isAnimation = true;
        Animator.SetTrigger("0");
    }

    private void OnAnimationFinish()
    {
        isAnimation = false;

        // This flips Flag rather than setting it, so Flag ends up opposite to its value when the
        // toggle started.
        Flag = !Flag;
    }
}
