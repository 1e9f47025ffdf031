/*
 * Drives an Animator for a progress event. Subclasses fire the start trigger, and re-enabling an
 * already achieved object fires the completion trigger before the base enable logic runs.
 */
using UnityEngine;

public class EventAnimationObject : EventProgress {
    private const string StartAnimationName = "1";
    private const string CompleteAnimationName = "0";
    [SerializeField] private Animator animator;

    protected void StartAnimation() {
        animator.SetTrigger(StartAnimationName);
    }

    protected override void OnEnable() {
        if (IsAchieved) {
            animator.SetTrigger(CompleteAnimationName);
        }
        base.OnEnable();
    }
}
