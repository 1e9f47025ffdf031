// The host's part: builds in code what the Title and Main scene files would hold. No game logic
// lives here; every effect comes from src/.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Shared by the key event's ItemId and the box's CorrectItemId, so the key that is picked up
    /// is the item the box takes.
    /// </summary>
    public const string ItemId = "key";

    /// <summary>Registers Title and Main; more builds what a test adds to Main.</summary>
    public static void Register(Action<GameObject> more = null)
    {
        // Managers runs once per Register, and the Title builder captures this array, so every
        // load of Title hands the Loader the same five prefabs.
        GameObject[] managers = Managers();
        Host.RegisterScene("Title", () => BuildTitle(managers));
        Host.RegisterScene("Main", () =>
        {
            GameObject gameController = BuildMain();
            // more receives Main's GameController object after BuildMain, so a test's additions
            // join an already wired scene.
            if (more != null) more(gameController);
        });
    }

    public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        return Host.Make(name, parent, active).AddComponent<T>();
    }

    public static Button Button(string name, GameObject parent, UnityAction onClick, bool active = true)
    {
        Button button = Add<Button>(name, parent, active);
        // A null onClick leaves the button without a listener; the cells and ItemBack pass null
        // and add their listener once their own component exists.
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>An object that the pointer can tap, at a place in the room.</summary>
    public static T Tappable<T>(string name, Vector3 position, GameObject parent = null) where T : Component
    {
        T component = Add<T>(name, parent);
        component.transform.position = position;
        // The BoxCollider is what ObjectController's raycast hits, so without it the object could
        // not be tapped.
        component.gameObject.AddComponent<BoxCollider>();
        return component;
    }

    private static GameObject[] Managers()
    {
        // BuildTitle reads this array by index, so the order GameManager, FadeManager,
        // SoundManager, AdManager, EventManager must hold.
        return new[]
        {
            Host.Prefab("GameManager", prefab =>
            {
                GameManager manager = prefab.AddComponent<GameManager>();
                manager._ShareText = "Can you escape the room?";
                manager._iOSAppId = "000000000";
                manager._AndroidId = "com.example.roomescape";
            }),
            Host.Prefab("FadeManager", prefab =>
            {
                FadeManager manager = prefab.AddComponent<FadeManager>();
                Image panel = Add<Image>("FadePanel", prefab);
                // Alpha 0 makes the fade panel start fully transparent.
                panel.color = new Color(0, 0, 0, 0);
                // Host.Set is given a field by its name in the component, as with Popup's message
                // or ItemController's cells.
                Host.Set(manager, "panel", panel.gameObject);
                manager.loadingLabel = Add<Text>("LoadingLabel", prefab, false);
            }),
            Host.Prefab("SoundManager", prefab =>
            {
                // One AudioClip per SoundType name, each clip named after its sound type.
                Host.Set(prefab.AddComponent<SoundManager>(), "audioClips",
                    Array.ConvertAll(Enum.GetNames(typeof(SoundType)), name => new AudioClip { name = name }));
                prefab.AddComponent<AudioSource>();
            }),
            Host.Prefab("AdManager", prefab => prefab.AddComponent<AdManager>()),
            Host.Prefab("EventManager", prefab => prefab.AddComponent<EventManager>()),
        };
    }

    private static void BuildTitle(GameObject[] managers)
    {
        Loader loader = Add<Loader>("Loader");
        loader.gameManager = managers[0];
        loader.fadeManager = managers[1];
        loader.soundManager = managers[2];
        loader.adManager = managers[3];
        loader.eventManager = managers[4];

        TitleScene title = Add<TitleScene>("TitleScene");
        // The popup starts inactive until Popup.Show turns it on; its Yes and No buttons run
        // whatever actions the title screen sets.
        Popup popup = Add<Popup>("Popup", null, false);
        Host.Set(popup, "message", Add<Text>("PopupMessage", popup.gameObject));
        Button("Yes", popup.gameObject, popup.OnClickYes);
        Button("No", popup.gameObject, popup.OnClickNo);
        Host.Set(title, "popup", popup);
        Host.Set(title, "startButton", Button("Start", title.gameObject, title.OnClickStart));
        Host.Set(title, "continueButton", Button("Continue", title.gameObject, title.OnClickContinue));
        Button("Share", title.gameObject, title.OnClickShare);
        Button("OtherApps", title.gameObject, title.OnClickOtherApps);
        Button("Review", title.gameObject, title.OnClickReview);
    }

    /// <summary>The screen's controllers and their UI, the player, two move points joined by a door, a key,
    /// a desk spot holding a note, a box that takes the key, and the exit 1036.</summary>
    private static GameObject BuildMain()
    {
        GameController game = Add<GameController>("GameController");
        // This tag is how Program.Show tells that Main is loaded.
        game.tag = "GameController";
        GameObject ui = game.gameObject;

        game.ItemController = Add<ItemController>("ItemController", ui);
        // ShowCells fills these four cells in Masters order, so a fifth held item has no cell to
        // appear in.
        ItemCell[] cells = new ItemCell[4];
        for (int i = 0; i < cells.Length; i++)
        {
            cells[i] = Button("Cell" + (i + 1), ui, null).gameObject.AddComponent<ItemCell>();
            // ItemCell is added after its Button is made, so its tap handler is wired here instead
            // of through the Button helper.
            cells[i].GetComponent<Button>().onClick.AddListener(cells[i]._OnClick);
            Host.Set(cells[i], "image", cells[i].gameObject.AddComponent<Image>());
        }
        // The viewer starts hidden; ItemController.ShowItem turns it on, and CloseItemViewer, set
        // as itemUI's OnBack, turns it off.
        GameObject viewer = Host.Make("ItemViewer", ui, false);
        Image viewedItem = Button("ViewedItem", viewer, game.ItemController.ClickViewedItem).gameObject.AddComponent<Image>();
        EventItemUI itemUI = Button("ItemBack", viewer, null).gameObject.AddComponent<EventItemUI>();
        itemUI.GetComponent<Button>().onClick.AddListener(itemUI._OnBack);
        Host.Set(game.ItemController, "cells", cells);
        Host.Set(game.ItemController, "itemViewer", viewer);
        Host.Set(game.ItemController, "viewerImage", viewedItem);
        Host.Set(game.ItemController, "viewerName", Add<Text>("ItemName", viewer));
        Host.Set(game.ItemController, "itemUI", itemUI);

        game.TextViewController = Add<TextViewController>("TextViewController", ui);
        // The text view and the Back button start inactive; their controllers are handed the
        // objects to show when needed.
        Button textView = Button("TextView", ui, game.TextViewController.OnClickText, false);
        Host.Set(game.TextViewController, "textView", textView.gameObject);
        Host.Set(game.TextViewController, "text", Add<Text>("TextLabel", textView.gameObject));

        game.SpotUIController = Add<SpotUIController>("SpotUIController", ui);
        Host.Set(game.SpotUIController, "backButton", Button("Back", ui, game.SpotUIController.ClickBackButton, false).gameObject);

        game.ObjectController = Add<ObjectController>("ObjectController", ui);
        game.SliderController = Add<SliderController>("SliderController", ui);
        // SliderController hears every slider change; GameController.Start gives it the player's
        // CameraAngleController to turn.
        Add<Slider>("Slider", ui).onValueChanged.AddListener(game.SliderController.OnValueChanged);

        game.PlayerController = Add<PlayerController>("PlayerController", ui);
        // One arrow button per Direction, named after it; foreach makes a fresh variable each
        // pass, so each lambda keeps its own direction, and its int is what OnClickArrow casts
        // back.
        foreach (Direction direction in Enum.GetValues(typeof(Direction)))
            Button(direction.ToString(), ui, () => game.PlayerController.OnClickArrow((int)direction));

        game.MenuViewController = Add<MenuViewController>("MenuViewController", ui);
        // Menu gets no listener here; MenuViewController only switches whether it can be tapped.
        Host.Set(game.MenuViewController, "menuButton", Button("Menu", ui, null));
        game.AlertController = Add<AlertController>("AlertController", ui);
        Host.Set(game.AlertController, "alertText", Add<Text>("Alert", ui, false));
        game.ResultViewController = Add<ResultViewController>("ResultViewController", ui);
        Text result = Add<Text>("Result", ui, false);
        result.text = "You escaped!";
        Host.Set(game.ResultViewController, "resultView", result.gameObject);

        Player player = Add<Player>("Player");
        player.tag = "Player";
        MoveLiner liner = player.gameObject.AddComponent<MoveLiner>();
        // A 0.5 second move eased along a straight curve from (0, 0) to (1, 1).
        Host.Set(liner, "time", 0.5f);
        Host.Set(liner, "curve", new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)));
        Host.Set(player, "moveLiner", liner);
        player.cameraAngleController = Add<Camera>("PlayerCamera", player.gameObject).gameObject.AddComponent<CameraAngleController>();
        player.cameraAngleController.tag = "MainCamera";

        MovePoint pointA = Add<MovePoint>("PointA");
        // PointA allows Up and PointB, 4 along +z, allows Down, so Player.Move from A going Up
        // finds B as the nearest point with a positive z offset, and Down brings it back.
        pointA.Up = true;
        MovePoint pointB = Add<MovePoint>("PointB");
        pointB.transform.position = new Vector3(0, 0, 4);
        pointB.Down = true;
        Places places = Add<Places>("Places");
        // GameController.Start searches this array by name for a continued game's saved point.
        places.PlaceArray = new[] { pointA.gameObject, pointB.gameObject };
        Host.Set(game, "places", places);
        Host.Set(game, "startPoint", pointA);
        // A new game starts at PointA facing Up, which Player turns to 0 degrees about y.
        Host.Set(game, "startDirection", Direction.Up);

        EventMovePoint door = Tappable<EventMovePoint>("Door", new Vector3(3, 0, 8));
        Host.Set(door, "TargetPoint", pointB);
        Host.Set(door, "Direction", Direction.Up);

        // The key event has no collider of its own; its Key handler child is what gets tapped, and
        // EventObject.Awake routes that tap to the event.
        _EventProgress1000 key = Add<_EventProgress1000>("1000");
        EventObjectHandler keyHandler = Tappable<EventObjectHandler>("Key", new Vector3(-3, 0, 6), key.gameObject);
        // The handler's key "item" is how the event finds or deletes it through
        // GetObjectHandlersFromKey and DeleteObjectHandlersFromKey.
        keyHandler.key = "item";
        Host.Set(key, "objectHandlers", new[] { keyHandler });
        Host.Set(key, "ItemId", ItemId);
        Host.Set(key, "ItemName", "Small key");

        EventViewSpot desk = Tappable<EventViewSpot>("Desk", new Vector3(0, -2, 6));
        // DeskView starts inactive as the desk's eventViewSet, and holds the desk camera and the
        // note.
        GameObject deskView = Host.Make("DeskView", desk.gameObject, false);
        Add<Camera>("DeskCamera", deskView).gameObject.AddComponent<CameraAngleController>();
        Host.Set(desk, "eventViewSet", deskView);
        EventText note = Tappable<EventText>("Note", new Vector3(1.5f, -2, 7), deskView);
        Host.Set(note, "ViewText", new[] { "A note: the key opens the box.", "The exit is behind you." });
        // RequireSpots limits the note's taps to the times when the desk is EventManager's current
        // spot.
        Host.Set(note, "RequireSpots", new[] { desk });

        _EventProgress1008 box = Tappable<_EventProgress1008>("1008", new Vector3(3, 2, 9));
        Host.Set(box, "CorrectItemId", ItemId);
        Host.Set(box, "DeleteItemOnUsed", true);
        // The key inside the box starts inactive.
        Host.Set(box, "Key", Host.Make("KeyInBox", box.gameObject, false));
        Host.Set(box, "keyAnimator", box.gameObject.AddComponent<Animator>());

        _EventProgress1036 exit = Tappable<_EventProgress1036>("1036", new Vector3(-3, 2, 9));
        Host.Set(exit, "animator", exit.gameObject.AddComponent<Animator>());
        // The returned object is the one Register passes on to more.
        return ui;
    }
}
