/*
 * Checks the room's navigation and base scripts in the example Main scene: taps reaching objects
 * and spots, moving between spots, points and places, the angle slider, text pages, the exit
 * result, fades, enter ranges, resource loading and EventManager queries. Setup's callback adds a
 * logging object T with handler H, an object R that requires the Desk spot, a second spot S2 under
 * DeskView, a Place leading to Hall, a one-time text and PointC, and turns DeskCamera to 10
 * degrees.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoomTests : GameTest
{
    /// <summary>
    /// Logs c for OnClick, u for OnClickUp and the handler's name for OnClickWithObject, so a test
    /// can compare the exact call order.
    /// </summary>
    public class Tap : EventObject
    {
        public List<string> log = new List<string>();
        protected override void OnClick() { log.Add("c"); }
        protected override void OnClickUp() { log.Add("u"); }
        protected override void OnClickWithObject(EventObjectHandler h) { log.Add(h.name); }
    }

    Tap t, r;
    EventViewSpot s2;

    void Setup()
    {
        StartMain(g =>
        {
            t = Scenes.Tappable<Tap>("T", new Vector3(6, 0, 6));
            Host.Set(t, "objectHandlers", new[] { Scenes.Tappable<EventObjectHandler>("H", new Vector3(7, 0, 6), t.gameObject) });
            r = Scenes.Tappable<Tap>("R", new Vector3(8, -2, 7));
            Host.Set(r, "RequireSpots", new[] { Find<EventViewSpot>("Desk") });
            s2 = Scenes.Tappable<EventViewSpot>("S2", new Vector3(10, -2, 8), Host.Find("DeskView"));
            GameObject v = Host.Make("S2View", null, false);
            Scenes.Add<Camera>("S2Cam", v).gameObject.AddComponent<CameraAngleController>();
            Host.Set(s2, "eventViewSet", v);
            EventMovePlace p = Scenes.Tappable<EventMovePlace>("Place", new Vector3(12, 0, 6));
            Host.Set(p, "TargetPlaceName", "Hall");
            Host.Set(p, "MovePoint", Find<MovePoint>("PointA"));
            Host.Set(p, "Direction", Direction.Right);
            EventText o = Scenes.Tappable<EventText>("Once", new Vector3(14, 0, 6));
            Host.Set(o, "ViewText", new[] { "x" });
            Host.Set(o, "IsOnce", true);
            Scenes.Add<MovePoint>("PointC").transform.position = new Vector3(0, 0, -4);
            Host.Find("DeskCamera").transform.localEulerAngles = new Vector3(0, 10, 0);
        });
    }

    /// <summary>
    /// Taps a spot and runs 0.2 s so its view has opened.
    /// </summary>
    static void Open(string spot) { Host.Tap(spot); Host.Run(0.2f); }
    static float Y(string name) { return Host.Find(name).transform.localEulerAngles.y; }

    [Fact]
    public void Job04_MainStartEnablesControlsAndFadesIn()
    {
        StartMain();
        // After StartMain the loading label is hidden and the fade panel fully clear.
        Assert.False(FadeManager.instance.loadingLabel.gameObject.activeSelf);
        Assert.Equal(0, Find<Image>("FadePanel").color.a);
        // Every controller but the spot UI starts enabled; taps go through the FPS camera and the
        // slider turns the player's camera.
        Assert.True(Game.ObjectController.IsEnable && Game.ItemController.IsEnable && Game.SliderController.IsEnable
            && Game.PlayerController.IsEnable && Game.MenuViewController.IsEnable);
        Assert.False(Game.SpotUIController.IsEnable);
        Assert.Same(GameManager.FpsCamera, Game.ObjectController.TargetCamera);
        Assert.Same(GameManager.Player.cameraAngleController, Game.SliderController.CameraAngleController);
    }

    [Fact]
    public void Job07_TapsReachObjectsHandlersAndRequiredSpots()
    {
        Setup();
        // A press alone gives only c; the release adds u.
        Host.Press(6, 0);
        Assert.Equal(new[] { "c" }, t.log);
        Host.Release();
        // Tapping handler H reports H to its owner T before T's own c and u.
        Host.Tap("H");
        Assert.Equal(new[] { "c", "u", "H", "c", "u" }, t.log);
        Game.ObjectController.Disable();
        Host.Tap("T");
        Game.ObjectController.Enable();
        // Outside Desk, R logs u but no c, and T's log stays at 5 because the tap on T while
        // disabled added nothing.
        Host.Tap("R");
        Assert.Equal(5, t.log.Count);
        Assert.Equal(new[] { "u" }, r.log);
        Open("Desk");
        Host.Tap("R");
        Assert.Equal(new[] { "u", "c", "u" }, r.log);
    }

    [Fact]
    public void Job08_SpotsChainAndBackOut()
    {
        Setup();
        var desk = Find<EventViewSpot>("Desk");
        int on = 0, off = 0;
        // Counts Desk's enable and disable events across the walk below.
        desk.OnSpotEnable += () => on++;
        desk.OnSpotDisable += () => off++;
        Open("Desk");
        Assert.Same(desk, EventManager.instance.CurrentSpot);
        Assert.False(Host.Find("Player").activeSelf);
        Assert.True(Host.Find("Back").activeSelf);
        Assert.Same(Find<Camera>("DeskCamera"), GameManager.CurrentCamera);
        // S2 opens on top of Desk and taps now go through S2Cam.
        Open("S2");
        Assert.Same(s2, EventManager.instance.CurrentSpot);
        Assert.Same(Find<Camera>("S2Cam"), Game.ObjectController.TargetCamera);
        // Each Back steps out one level: first to Desk, then to no spot with the FPS camera,
        // Player and its controller back.
        Assert.True(Host.Click("Back"));
        Assert.Same(desk, EventManager.instance.CurrentSpot);
        Assert.Same(Find<Camera>("DeskCamera"), GameManager.CurrentCamera);
        Assert.True(Host.Click("Back"));
        Assert.Null(EventManager.instance.CurrentSpot);
        Assert.Same(GameManager.FpsCamera, GameManager.CurrentCamera);
        Assert.True(Host.Find("Player").activeSelf && Game.PlayerController.IsEnable);
        Assert.False(Host.Find("Back").activeSelf);
        // Desk is enabled on opening and on returning from S2, and disabled on entering S2 and on
        // leaving, so both counts are 2.
        Assert.Equal((2, 2), (on, off));
    }

    [Fact]
    public void Job09_ArrowsPlacesAndDoorsMoveThePlayer()
    {
        Setup();
        Transform p = Host.Find("Player").transform;
        Host.Click("Down");
        Host.Run(0.6f);
        Assert.Equal(0, p.position.z);
        // Up moves the player over time: partway at 0.25 s and at z 4 by 0.65 s, with PointB saved
        // in Settings.
        Host.Click("Up");
        Host.Run(0.25f);
        Assert.InRange(p.position.z, 0.5f, 3.5f);
        Host.Run(0.4f);
        Assert.Equal(4, p.position.z);
        Assert.Equal("PointB", GameManager.Settings.Point);
        Slider s = Find<Slider>("Slider");
        // The slider is at 30 before the Place move, which must reset the camera's turn to 0.
        s.value = 30;
        Host.Tap("Place");
        Host.Run(2.5f);
        Assert.Equal((0f, 0f), (p.position.z, Y("PlayerCamera")));
        // Direction.Right is stored in Settings as 2.
        Assert.Equal(("Hall", "PointA", 2), (GameManager.Settings.Place, GameManager.Settings.Point, GameManager.Settings.Direction));
        s.value = 20;
        Open("Desk");
        // The Door inside Desk closes the spot, restores player control and returns to z 4 with
        // the camera turn 0, saved in Settings.csv.
        Host.Tap("Door");
        Host.Run(2.5f);
        Assert.Null(EventManager.instance.CurrentSpot);
        Assert.True(p.gameObject.activeSelf && Game.PlayerController.IsEnable);
        Assert.Same(GameManager.FpsCamera, Game.ObjectController.TargetCamera);
        Assert.Equal((4f, 0f), (p.position.z, Y("PlayerCamera")));
        Assert.Contains("PointB", File.ReadAllText(Path.Combine(DataPath, "Settings.csv")));
        // MoveTo on a bare MoveLiner finishes at once: the callback has run and z is 5 without any
        // frame.
        MoveLiner snap = Host.Make("Snap").AddComponent<MoveLiner>();
        bool done = false;
        snap.MoveTo(new Vector3(0, 0, 5), () => done = true);
        Assert.Equal((true, 5f), (done, snap.transform.position.z));
    }

    [Fact]
    public void Job10_SliderTurnsCurrentCamera()
    {
        Setup();
        Slider s = UnityEngine.Object.FindObjectsOfType<Slider>()[0];
        s.value = 30;
        Assert.Equal(30, Y("PlayerCamera"));
        Open("Desk");
        // Entering Desk keeps its camera's own 10; at slider 50 it is 10 + 50 = 60, while the
        // player camera stays 30.
        Assert.Equal(10, Y("DeskCamera"));
        s.value = 50;
        Assert.Equal((60f, 30f), (Y("DeskCamera"), Y("PlayerCamera")));
        // Going back and reopening Desk resets its camera to 10.
        Host.Click("Back");
        Open("Desk");
        Assert.Equal(10, Y("DeskCamera"));
    }

    [Fact]
    public void Job11_TextsPageAndBlockTheRoom()
    {
        Setup();
        Open("Desk");
        // While the note is shown, R ignores taps and the slider does not turn the desk camera.
        Host.Tap("Note");
        Text label = Find<Text>("TextLabel");
        Assert.Equal("A note: the key opens the box.", label.text);
        Host.Tap("R");
        Find<Slider>("Slider").value = 40;
        Assert.Empty(r.log);
        Assert.Equal(10, Y("DeskCamera"));
        // Each click on TextView turns a page; after the last it closes and R answers again.
        Assert.True(Host.Click("TextView"));
        Assert.Equal("The exit is behind you.", label.text);
        Host.Click("TextView");
        Assert.False(Host.Find("TextView").activeSelf);
        Host.Tap("R");
        Assert.NotEmpty(r.log);
        Host.Tap("Note");
        Assert.True(Host.Find("TextView").activeSelf);
        Host.Click("TextView");
        Host.Click("TextView");
        Host.Click("Back");
        // An IsOnce text shows on the first tap and closes on one click; a second tap shows
        // nothing.
        Host.Tap("Once");
        Host.Click("TextView");
        Assert.False(Host.Find("TextView").activeSelf);
        Host.Tap("Once");
        Assert.False(Host.Find("TextView").activeSelf);
    }

    [Fact]
    public void Job20_ExitShowsResult()
    {
        StartMain();
        // Tapping exit 1036 fires trigger 1, and after 3.5 s Result shows with taps, movement and
        // items disabled.
        Host.Tap("1036");
        Host.Run(3.5f);
        Assert.True(Host.Find("Result").activeSelf);
        Assert.Equal(new[] { "1" }, Find<Animator>("1036").triggers);
        Assert.False(Game.ObjectController.IsEnable || Game.PlayerController.IsEnable || Game.ItemController.IsEnable);
    }

    [Fact]
    public void Job22_FadesRampAndCutShort()
    {
        StartMain();
        Image img = Find<Image>("FadePanel");
        int n = 0;
        // A 1 s fade-out is about half dark at 0.5 s and fully dark, its callback run once, by 1.1
        // s; the fade-in mirrors it back to 0.
        FadeManager.instance.FadeOut(1, () => n++);
        Host.Run(0.5f);
        Assert.InRange(img.color.a, 0.4f, 0.6f);
        Host.Run(0.6f);
        Assert.Equal((1f, 1), (img.color.a, n));
        FadeManager.instance.FadeIn(1, () => n++);
        Host.Run(0.5f);
        Assert.InRange(img.color.a, 0.4f, 0.6f);
        Host.Run(0.6f);
        Assert.Equal((0f, 2), (img.color.a, n));
        FadeManager.instance.FadeOut(1, () => n++);
        Host.Run(0.3f);
        // A fade-in started 0.3 s into a fade-out runs the fade-out's callback at once, n 3, then
        // ends clear and adds 10, n 13.
        FadeManager.instance.FadeIn(1, () => n += 10);
        Assert.Equal(3, n);
        Host.Run(1.1f);
        Assert.Equal((0f, 13), (img.color.a, n));
    }

    [Fact]
    public void Job23_EnterRangeResourcesAndEventManager()
    {
        StartMain();
        var range = Host.Make("Range").AddComponent<EventEnterRange>();
        var pc = Host.Make("P").AddComponent<BoxCollider>();
        pc.tag = "Player";
        var other = Host.Make("O").AddComponent<BoxCollider>();
        // Only the collider tagged Player changes IsEnter; the other collider's enter and exit
        // leave it as is.
        range.SendMessage("OnTriggerEnter", other);
        Assert.False(range.IsEnter);
        range.SendMessage("OnTriggerEnter", pc);
        range.SendMessage("OnTriggerExit", other);
        Assert.True(range.IsEnter);
        range.SendMessage("OnTriggerExit", pc);
        Assert.False(range.IsEnter);

        var rm = ResourceManager.Instance;
        // A resource registered under Prefabs/Items/x comes back as the preview prefab for x; an
        // unknown id gives null.
        GameObject prefab = Host.Prefab("x", _ => { });
        Host.RegisterResource("Prefabs/Items/x", prefab);
        Assert.Same(prefab, rm.GetItemPreviewPrefab("x"));
        Assert.Null(rm.GetItemPreviewPrefab("y"));
        // Writes the same image bytes as a sprite and as an item image under Resources/Sprites in
        // the output folder; finally deletes both.
        string dir = AppContext.BaseDirectory + "Resources/Sprites/", png = "zzRoomTest", item = "Items/zzRoomItem";
        byte[] bytes = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");
        Directory.CreateDirectory(dir + "Items");
        try
        {
            File.WriteAllBytes(dir + png + ".png", bytes);
            File.WriteAllBytes(dir + item + ".png", bytes);
            Assert.NotNull(rm.GetSprite(png));
            Assert.NotNull(rm.GetItemImage("zzRoomItem"));
            // GetItemImage finds the file under Items, not the top-level sprite, and a missing
            // sprite gives null.
            Assert.Null(rm.GetItemImage(png));
            Assert.Null(rm.GetSprite("missing"));
        }
        finally
        {
            File.Delete(dir + png + ".png");
            File.Delete(dir + item + ".png");
        }

        // Empty or null ids count as not achieved, and the key is not held before it is picked up.
        Assert.False(EventManager.IsAchieved("") || EventManager.IsAchieved(null) || EventManager.IsHaveItem(Scenes.ItemId));
        Host.Tap("Key");
        Host.Run(0.1f);
        Assert.True(EventManager.IsAchieved("1000") && EventManager.IsHaveItem(Scenes.ItemId));
        int n = 0;
        // Wait runs its callback once 0.5 s have passed: not at 0.45 s, done by 0.55 s.
        EventManager.instance.Wait(0.5f, () => n++);
        Host.Run(0.45f);
        Assert.Equal(0, n);
        Host.Run(0.1f);
        Assert.Equal(1, n);
    }
}
