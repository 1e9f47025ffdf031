/*
 * Moves the player to another place on click, framed by a one-second fade out and fade in.
 * MovePlace records which UI controllers were on, disables them and fires OnStartPoint. At full
 * black it fires OnHalfPoint, restores the controllers, closes any open view spot and relocates
 * the player. After fading in, it refreshes the move points and fires OnEndPoint.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class EventMovePlace : EventObject, IEventObjectHandler {

    /// 移動先を定義するID
    [SerializeField] private string TargetPlaceName;

    /// 移動ポイント
    [SerializeField] private MovePoint MovePoint;

    /// 移動方向
    [SerializeField] private Direction Direction;

    public Action OnStartPoint;
    public Action OnHalfPoint;
    public Action OnEndPoint;

    /// <summary>
    /// オブジェがクリックされた時の処理
    /// </summary>
    protected override void OnClick()
    {
        // The base click handler is not called here.
        MovePlace();
    }

    private void _OnStartPoint() {
        if (OnStartPoint != null)
            OnStartPoint();
    }

    private void _OnHalfPoint() {
        if (OnHalfPoint != null)
            OnHalfPoint();
    }

    private void _OnEndPoint() {
        if (OnEndPoint != null)
            OnEndPoint();
    }

    /// <summary>
    /// State recorded by DisableController and read by EnableContrller, so the two must be called
    /// in that order.
    /// </summary>
    private bool enableSpotUIController;
    private bool enableItemController;
    private bool enableMenuController;
    private bool enableObjectController;
    private void DisableController() {
        enableSpotUIController = GameController.SpotUIController.IsEnable;
        enableItemController = GameController.ItemController.IsEnable;
        enableMenuController = GameController.MenuViewController.IsEnable;
        enableObjectController = GameController.ObjectController.IsEnable;

        GameController.PlayerController.Disable();
        GameController.SpotUIController.Disable();
        GameController.ItemController.Disable();
        GameController.MenuViewController.Disable();
        GameController.ObjectController.Disable();
        GameController.SliderController.Disable();
    }

    private void EnableContrller() {
        if (enableSpotUIController)
            GameController.SpotUIController.Enable();

        if (enableItemController)
            GameController.ItemController.Enable();

        if (enableMenuController)
            GameController.MenuViewController.Enable();

        if (enableObjectController)
            GameController.ObjectController.Enable();

        // The slider and player controllers are re-enabled regardless of their earlier state. The
        // slider and object controller are pointed back at the player's first-person view.
        GameController.SliderController.CameraAngleController = GameManager.Player.cameraAngleController;
        GameController.ObjectController.TargetCamera = GameManager.FpsCamera;
        GameController.SliderController.Enable();
        GameController.PlayerController.Enable();
    }

    public void MovePlace() {
        DisableController();

        _OnStartPoint();

        // フェードアウト
        FadeManager.instance.FadeOut(1.0f, () =>
        {
            _OnHalfPoint();

            EnableContrller();

            // カメラを切り替える
            if (EventManager.instance.CurrentSpot != null) {
                // This runs after EnableContrller, so if a spot was open, its Disable turns the
                // spot UI controller off again and clears its back action.
                EventManager.instance.CurrentSpot.Disable();
                EventManager.instance.CurrentSpot = null;
            }

            // データ変更
            var player = GameManager.Player;
            // An open view spot leaves the player inactive, so the player is reactivated before
            // being relocated.
            player.gameObject.SetActive(true);
            player.SetCurrentPoint(MovePoint, Direction);
            player.SetPlace(TargetPlaceName);
            player.cameraAngleController.TurnAhead();

            // フェードイン
            FadeManager.instance.FadeIn(1.0f, () =>
            {
                // Move points are refreshed only after the fade in completes, when the new place
                // is in effect.
                player.RefindMovePoints();
                _OnEndPoint();
            });
        });
    }
}
