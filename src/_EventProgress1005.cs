/*
 * Puzzle that opens a cryptex panel on click while unachieved, locking the default controls until
 * the puzzle is solved or the panel is closed.
 */
using UnityEngine;

public class _EventProgress1005 : EventProgress {
    [SerializeField]
    private GameObject progressUI;
    [SerializeField]
    private Cryptex cryptex;
    [SerializeField]
    private EventSwitch husuma;
    
    private void Start() {
        cryptex.onCorrect = () => {
            cryptex.IsEnable = false;
            AchieveProgress();
            // After a one-second pause, the controls return, the panel hides and husuma is
            // switched on.
            GameManager.instance.DelayAction(1, () => {
                GameController.EnableDefaultController();
                progressUI.SetActive(false);
                husuma.On();
            });
        };
        // Closing without solving restores the controls and hides the panel, but achieves nothing.
        cryptex.onClose = () => {
            GameController.EnableDefaultController();
            progressUI.SetActive(false);
            cryptex.IsEnable = false;
        };
    }

    protected override void OnClick() {
        // The panel check stops a second click from reopening or re-locking an already open panel.
        if(!IsAchieved && !progressUI.activeSelf) {
            GameController.DisableDefaultController();
            progressUI.SetActive(true);
            cryptex.IsEnable = true;
        }
        base.OnClick();
    }
}
