/*
 * Holds references to the Main screen's controllers and, at Start, places the player and turns
 * control on. When the game is continued and a saved point name matches an entry in places, Start
 * uses that point, its direction and place; otherwise it uses the start point and direction. It
 * then gives ObjectController the FPS camera and SliderController the player's camera angle
 * controller, refinds move points, enables the default controllers and fades in.
 * DisableDefaultController and EnableDefaultController switch input as a group.
 */
using System;
using UnityEngine;

/// <summary>
/// メインシーンの管理。Holds the screen's controllers; its Start is the Main scene's start.
/// </summary>
public class GameController : MonoBehaviour {

    public ItemController ItemController;
    public TextViewController TextViewController;
    public SpotUIController SpotUIController;
    public ObjectController ObjectController;
    public SliderController SliderController;
    public PlayerController PlayerController;
    public MenuViewController MenuViewController;
    public AlertController AlertController;
    public ResultViewController ResultViewController;

    /// 開始地点
    [SerializeField] MovePoint startPoint;
    [SerializeField] Direction startDirection;
    [SerializeField] Places places;

    private void Start() {
        Player player = GameManager.Player;
        Settings settings = GameManager.Settings;

        // コンティニューなら保存された場所から再開する
        GameObject savedPoint = null;
        if (GameManager.loadType == LoadType.Continue && !string.IsNullOrEmpty(settings.Point)) {
            // The match is by GameObject name against Settings.Point, which Player.SetCurrentPoint
            // writes; a name with no match falls back to the start point.
            savedPoint = Array.Find(places.PlaceArray, place => place != null && place.name == settings.Point);
        }
        if (savedPoint != null) {
            player.SetCurrentPoint(savedPoint.GetComponent<MovePoint>(), (Direction)settings.Direction);
            player.SetPlace(settings.Place);
        } else {
            player.SetCurrentPoint(startPoint, startDirection);
        }

        ObjectController.TargetCamera = GameManager.FpsCamera;
        SliderController.CameraAngleController = player.cameraAngleController;
        // Player keeps its own array of the MovePoints it finds, so this runs once the scene's
        // points exist.
        player.RefindMovePoints();
        EnableDefaultController();

        FadeManager.instance.HideLoadingLabel();
        FadeManager.instance.FadeIn(1f, null);
    }

    /// <summary>
    /// 操作をすべて止める
    /// </summary>
    public void DisableDefaultController() {
        ObjectController.Disable();
        ItemController.Disable();
        MenuViewController.Disable();
        SliderController.Disable();
        PlayerController.Disable();
        SpotUIController.Disable();
    }

    /// <summary>
    /// 操作を戻す。The back button while a spot is open, else the player's arrows.
    /// </summary>
    public void EnableDefaultController() {
        ObjectController.Enable();
        ItemController.Enable();
        MenuViewController.Enable();
        SliderController.Enable();
        // Only one of the two is turned back on: the arrows for the default camera, the back
        // button while a spot is open.
        if (EventManager.instance.IsDefaultCamera) {
            PlayerController.Enable();
        } else {
            SpotUIController.Enable();
        }
    }
}
