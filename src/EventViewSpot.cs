/*
 * Switches the view to a close-up spot with its own camera and back out of it. ChangeCurrentSpot
 * briefly disables object input, closes the current spot, remembers it and enables this one.
 * Enable activates the spot's objects and camera, hides the player and installs a back action.
 * That action closes this spot and reopens the remembered one, or restores the first-person view.
 * OnSpotEnable and OnSpotDisable let other events react.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
public class EventViewSpot : EventObject {

    [SerializeField]
    private GameObject eventViewSet;
    public Action OnSpotEnable;
    public Action OnSpotDisable;
    public bool IsEnable = true;

    // 一つ前のスポット
    private EventViewSpot BeforeSpot;

    /// <summary>
    /// 有効化
    /// </summary>
    public void Enable() {
        // An already active spot is left alone, so enabling it twice neither reinstalls the back
        // action nor fires OnSpotEnable again.
        if (!eventViewSet.activeSelf) {
            // 表示ゲームオブジェあり
            eventViewSet.SetActive(true);

            // 現在地を更新
            EventManager.instance.CurrentSpot = this;

            // 設定オブジェ取得
            Camera sCamera = eventViewSet.GetComponentInChildren<Camera>();
            // The view set needs a child camera with a CameraAngleController, whose angle is reset
            // on every entry.
            CameraAngleController cameraAngleController = sCamera.GetComponent<CameraAngleController>();
            cameraAngleController.ResetCameraAngle();

            GameController.SliderController.CameraAngleController = cameraAngleController;

            // メインカメラを更新
            GameManager.CurrentCamera = sCamera;

            // プレイヤー情報を非表示
            GameManager.Player.gameObject.SetActive(false);
            GameController.PlayerController.Disable();

            // 戻る処理を備え付け
            GameController.SpotUIController.Enable();
            GameController.ObjectController.TargetCamera = sCamera;
            GameController.SpotUIController.OnBack = () => {
                // 必ず自身は削除する
                Disable();

                // 一つ前のスポットがあればそこに戻る
                if(BeforeSpot != null) {
                    // The reopened spot keeps its own remembered predecessor. After entering A,
                    // then B, then C, going back goes from C to B to A and then to first-person.
                    BeforeSpot.Enable();
                } else {
                    // 初期視点
                    GameController.PlayerController.Enable();
                    GameManager.Player.gameObject.SetActive(true);

                    // 現在地を更新
                    EventManager.instance.CurrentSpot = null;

                    // 元のカメラに戻す
                    GameManager.CurrentCamera = GameManager.FpsCamera;
                    GameController.ObjectController.TargetCamera = GameManager.FpsCamera;

                    GameController.SliderController.CameraAngleController = GameManager.FpsCamera.GetComponent<CameraAngleController>();
                }
            };

            // オブジェ起動時のイベント実行
            if (OnSpotEnable != null)
                OnSpotEnable();
        }
    }

    /// <summary>
    /// 無効化
    /// </summary>
    public void Disable() {
        // スポットの無効化
        eventViewSet.SetActive(false);
        // The shared back action and the spot UI are cleared even if the spot was already
        // inactive. EventManager's current spot is left for callers to update.
        GameController.SpotUIController.OnBack = null;
        GameController.SpotUIController.Disable();

        // オブジェ停止時のイベント実行
        if (OnSpotDisable != null)
            OnSpotDisable();
    }

    protected override void OnClick()
    {
        // 起動不能時は何もしない
        if (IsEnable == false)
            return;

        ChangeCurrentSpot();
        base.OnClick();
    }

    /// <summary>
    /// スポット移動
    /// </summary>
    public void ChangeCurrentSpot()
    {
        GameController.ObjectController.Disable();
        GameManager.instance.DelayAction(0.1f, () =>
        {
            GameController.ObjectController.Enable();

            BeforeSpot = EventManager.instance.CurrentSpot;
            if (BeforeSpot != null)
            {
                // The old spot is disabled before this one is enabled, because Disable clears the
                // shared back action that Enable then installs.
                BeforeSpot.Disable();
            }

            Enable();
        });
    }
}
