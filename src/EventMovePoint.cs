/*
 * Moves the player to another point on click, behind a one-second fade. It also closes any open
 * view spots and resets the camera angle while the screen is black.
 */
using UnityEngine;

public class EventMovePoint : EventObject {

    /// 移動先を定義するポイント
    [SerializeField]
    private MovePoint TargetPoint;

    [SerializeField]
    private Direction Direction;

    /// <summary>
    /// オブジェがクリックされた時の処理
    /// </summary>
    protected override void OnClick()
    {
        ChangePoint();
    }

    // ポイント移動
    public void ChangePoint() {
        Player player = GameManager.Player;
        GameController.DisableDefaultController();
        FadeManager.instance.FadeOut(1.0f, () =>
        {
            GameController.EnableDefaultController();
            player.SetCurrentPoint(TargetPoint, Direction);

            // Calls the spot UI back action until the default camera is active, going back one
            // nested view spot per call. For example, from spot C entered via A and then B, three
            // calls go to B, then A, then the first-person view.
            while (EventManager.instance.IsDefaultCamera == false)
            {
                GameController.SpotUIController.OnBack();
            }

            GameManager.Player.cameraAngleController.ResetCameraAngle();

            FadeManager.instance.FadeIn(1.0f, () =>
            {
                player.RefindMovePoints();
            });
        });
    }
}
