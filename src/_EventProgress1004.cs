/*
 * Item-use puzzle whose correct item swaps the target's material behind a half-second fade. If the
 * progress is already achieved at start, the new material is applied directly.
 */
using UnityEngine;

public class _EventProgress1004 : EventCopeItem {
    [SerializeField]
    private Material afterMaterial;
    [SerializeField]
    private Renderer target;

    private void Start() {
        if(IsAchieved)
            target.material = afterMaterial;
    }

    protected override void OnCopeCorrect() {
        // Input is off only during the fade out and is re-enabled before the fade in.
        GameController.DisableDefaultController();
        // 背景を変える演出
        FadeManager.instance.FadeOut(0.5f, () => {
            target.material = afterMaterial;
            GameController.EnableDefaultController();
            FadeManager.instance.FadeIn(0.5f, () => { });
        });
        // The base method achieves the progress, once.
        base.OnCopeCorrect();
    }
}
