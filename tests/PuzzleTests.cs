/*
 * Drives the puzzle, item and progress scripts through whole play sessions. Each test lets
 * StartMain's callback add its own progresses, handlers and spots to Main, then feeds taps, clicks
 * and simulated seconds through Host. It checks achieved ids, the four inventory cells, the saved
 * Item.csv, played clips and animator triggers. The static helpers read that state back in short
 * form, so each assertion compares a string or flag. Several tests tap a puzzle object once before
 * Open to show that objects tied to a spot ignore taps while it is closed.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PuzzleTests : GameTest
{
    static ItemController Items => Game.ItemController;
    static List<AudioClip> Played => SoundManager.instance.GetComponent<AudioSource>().played;
    /// <summary>
    /// Reads Cell1 to Cell4 in order; an empty cell gives a null Id, which string.Join writes as
    /// nothing, so a lone key reads key,,, and an empty bag ,,,.
    /// </summary>
    static string Cells => string.Join(",", Enumerable.Range(1, 4).Select(i => Find<ItemCell>("Cell" + i).Item?.Id));
    string ItemFile => File.ReadAllText(Path.Combine(DataPath, "Item.csv"));
    static bool Done(string id) => EventManager.IsAchieved(id);
    static bool On(string name) => Host.Find(name).activeSelf;
    static string[] Triggers(string name) => Find<Animator>(name).triggers.ToArray();
    /// <summary>
    /// Each id becomes a new Item with only Id set, added in the order given.
    /// </summary>
    static void Add(params string[] ids) { foreach (var id in ids) Items.AddItem(new Item { Id = id }); }
    static void Tap(params string[] names) { foreach (var n in names) Host.Tap(n); }
    static void Click(params string[] names) { foreach (var n in names) Host.Click(n); }
    static void Open() { Host.Tap("S"); Host.Run(.2f); }
    static EventObjectHandler Obj(string name, float x, GameObject parent = null) => Scenes.Tappable<EventObjectHandler>(name, new Vector3(x, 5, 7), parent);
    /// <summary>
    /// Fills the progress's animator field, so Triggers can read the triggers it fires.
    /// </summary>
    static void Anim(EventProgress p) => Host.Set(p, "animator", p.gameObject.AddComponent<Animator>());

    /// <summary>
    /// Builds spot S at (x, 5, 6) with an inactive view V holding camera C and its
    /// CameraAngleController, and makes S the only spot p requires, so p's objects answer only
    /// after Open.
    /// </summary>
    static void Spot(float x, EventObject p)
    {
        var s = Scenes.Tappable<EventViewSpot>("S", new Vector3(x, 5, 6));
        var v = Host.Make("V", s.gameObject, false);
        Scenes.Add<Camera>("C", v).gameObject.AddComponent<CameraAngleController>();
        Host.Set(s, "eventViewSet", v);
        Host.Set(p, "RequireSpots", new[] { s });
    }

    [Fact]
    public void Job6_SoundPlaysOnlyWhileSettingOn()
    {
        StartMain();
        // Clears earlier clips so only the taps below count.
        Played.Clear();
        GameManager.Settings.Sound = false;
        Tap("Key");
        Assert.Empty(Played);
        GameManager.Settings.Sound = true;
        // Two clicks on Cell1, which now holds the key, must together give exactly one clip,
        // ButtonTap.
        Click("Cell1", "Cell1");
        Assert.Equal("ButtonTap", Played.Single().name);
    }

    [Fact]
    public void Job12_PickUpSavesAndHiddenItemShowsInSpot()
    {
        // Progress 1002 holds one item handler, Coin, under Desk's spot rule with HideOnInvisible,
        // so Coin is expected only while Desk is open.
        StartMain(g =>
        {
            var c = Scenes.Add<_EventProgress1000>("1002");
            var h = Scenes.Tappable<EventObjectHandler>("Coin", new Vector3(-1.5f, -2, 7), c.gameObject);
            h.key = "item";
            Host.Set(c, "objectHandlers", new[] { h });
            Host.Set(c, "ItemId", "coin");
            Host.Set(c, "HideOnInvisible", true);
            Host.Set(c, "RequireSpots", new[] { Find<EventViewSpot>("Desk") });
        });
        Assert.False(On("Coin"));
        Tap("Key");
        Host.Frame();
        Assert.Equal("key,,,", Cells);
        Assert.Contains("key", ItemFile);
        // Picking up the key marks 1000, opens ItemViewer and ends on the GetItem clip, and the
        // Key object is expected destroyed, not just hidden.
        Assert.True(On("ItemViewer") && Done("1000") && Played.Last().name == "GetItem");
        Assert.Null(Host.Find("Key"));
        Click("ItemBack");
        // Coin shows once Desk has opened and hides again after Back.
        Tap("Desk");
        Host.Run(.2f);
        Assert.True(On("Coin"));
        Click("Back");
        Assert.False(On("Coin"));
        // Dropping the cached CSV and loading Main with Continue rebuilds from the files in
        // DataPath, so the missing Key and restored cell show the pick-up was saved.
        DropCsvCache();
        GameManager.loadType = LoadType.Continue;
        Host.LoadScene("Main");
        Host.Run(1);
        Assert.Null(Host.Find("Key"));
        Assert.Equal("key,,,", Cells);
    }

    /// <summary>
    /// Clicks cell v twice, then cell s when s is positive, then ViewedItem, and lets 1.2 s pass;
    /// with s the two items are tried together, without it the viewed item is used alone.
    /// </summary>
    static void Use(int v, int s = 0)
    {
        Click("Cell" + v, "Cell" + v);
        if (s > 0) Click("Cell" + s);
        Click("ViewedItem");
        Host.Run(1.2f);
    }

    [Fact]
    public void Job13_InventoryCombinesTapsAndDeletes()
    {
        // 1003 joins a and b into ab, 1012 needs c viewed with d selected and gives cd, and 1013
        // turns e alone into ef.
        StartMain(g =>
        {
            var a = Scenes.Add<_EventProgress1003>("1003");
            Host.Set(a, "item1", "a"); Host.Set(a, "item2", "b"); Host.Set(a, "ItemId", "ab");
            var o = Scenes.Add<_EventProgress1012>("1012");
            Host.Set(o, "targetItemId", "c"); Host.Set(o, "selectedItemId", "d"); Host.Set(o, "ItemId", "cd");
            var t = Scenes.Add<_EventProgress1013>("1013");
            Host.Set(t, "targetItemId", "e"); Host.Set(t, "ItemId", "ef");
        });
        Add("a", "b");
        Use(1, 2);
        Assert.Equal("ab,,,", Cells);
        Add("a", "b");
        // Cells are now ab,a,b; viewing b in cell 3 with a in cell 2 also gives ab, so the pair's
        // order does not matter for 1003.
        Use(3, 2);
        Assert.Equal("ab,ab,,", Cells);
        Assert.True(Done("1003"));
        // DeleteUniqueItem removes every ab, both cells, and the save no longer lists it.
        Items.DeleteUniqueItem("ab");
        Assert.Equal(",,,", Cells);
        Assert.DoesNotContain("ab", ItemFile);
        Add("c", "d");
        // d viewed with c selected is the wrong way round for 1012, so nothing changes.
        Use(2, 1);
        Assert.True(Cells == "c,d,," && !Done("1012"));
        // c viewed with d selected: c leaves, d moves up to Cell1 and cd follows it.
        Use(1, 2);
        Assert.True(Cells == "d,cd,," && Done("1012"));
        // Only the clicked cell's d goes; the CSV check looks for a line starting with d.
        Items.DeleteItem(Find<ItemCell>("Cell1"));
        Assert.Equal("cd,,,", Cells);
        Assert.DoesNotContain("\nd,", ItemFile);
        Add("e");
        Use(2);
        Assert.True(Cells == "cd,ef,," && Done("1013"));
    }

    [Fact]
    public void Job14_ItemsUsedOnObjects()
    {
        var after = new Material();
        // 1004 paints Wall with afterMaterial when given paint and deletes the item, 1019 takes
        // the hammer through nail handlers N0 to N3 and a poster, and 1035 shows BoxKey when given
        // kb.
        StartMain(g =>
        {
            var p = Scenes.Tappable<_EventProgress1004>("1004", new Vector3(8, 0, 6));
            Host.Set(p, "afterMaterial", after);
            Host.Set(p, "target", Scenes.Add<Renderer>("Wall"));
            Host.Set(p, "CorrectItemId", "paint"); Host.Set(p, "DeleteItemOnUsed", true); Host.Set(p, "PlaySoundOnAchieved", true);
            var n = Scenes.Add<_EventProgress1019>("1019");
            Host.Set(n, "objectHandlers", Enumerable.Range(0, 4).Select(i => Scenes.Tappable<EventObjectHandler>("N" + i, new Vector3(10 + i, 0, 6), n.gameObject)));
            Host.Set(n, "poster", Host.Make("Poster", n.gameObject)); Host.Set(n, "NailHammerItemId", "hammer");
            var k = Scenes.Tappable<_EventProgress1035>("1035", new Vector3(15, 0, 6));
            Host.Set(k, "CorrectItemId", "kb"); Host.Set(k, "KeyObject", Host.Make("BoxKey", k.gameObject)); Anim(k);
        });
        Add("x", "paint", "hammer", "kb");
        // Tapping 1004 with no item and then with x selected, and N0 with x, must change nothing.
        Tap("1004");
        Click("Cell1");
        Tap("1004", "N0");
        Host.Run(1.2f);
        Assert.True(!Done("1004") && On("N0"));
        Assert.Equal("x,paint,hammer,kb", Cells);
        // Cleared just before 1004, the only progress with PlaySoundOnAchieved, so the last check
        // expects one Achieved clip.
        Played.Clear();
        Click("Cell2");
        Tap("1004");
        // The new material is not applied at once, only after the 1.2 s wait.
        Assert.Null(Find<Renderer>("Wall").material);
        Host.Run(1.2f);
        Assert.True(Done("1004") && Find<Renderer>("Wall").material == after);
        Assert.Equal("x,hammer,kb,", Cells);
        Click("Cell2");
        // With the hammer selected, 1035 must reject it and N0 to N2 disappear one by one, while
        // the poster stays until the fourth nail.
        Tap("1035", "N0", "N1", "N2");
        Host.Run(1.2f);
        Assert.False(On("BoxKey") || On("N0") || !On("Poster"));
        // N3 completes 1019 and removes the poster; the hammer stays in the inventory.
        Tap("N3");
        Host.Run(1.2f);
        Assert.True(Done("1019") && !On("Poster"));
        // kb, now in Cell3, opens 1035: BoxKey appears, one trigger 1 fires and kb leaves the
        // cells.
        Click("Cell3");
        Tap("1035");
        Host.Frame();
        Assert.True(Done("1035") && On("BoxKey") && Triggers("1035").Single() == "1");
        Assert.Equal("x,hammer,,", Cells);
        Assert.Single(Played, c => c.name == "Achieved");
    }

    [Fact]
    public void Job15_DialLockCountsInSpotWrapsAndOpensOnce()
    {
        // A three-knob lock inside spot S, solved when the knobs read 0, 1 and 2, each tap turning
        // a knob by 45 degrees.
        StartMain(g =>
        {
            var d = Scenes.Add<_EventProgress1001>("1001");
            Spot(20, d);
            Host.Set(d, "knobs", Enumerable.Range(0, 3).Select(i => Obj("K" + i, 21.5f + i, d.gameObject)));
            Host.Set(d, "correctValue", "012"); Host.Set(d, "knobRotateValue", 45f); Anim(d);
        });
        Tap("K1");
        Open();
        // Eight taps must bring K0 back to 0 and two bring K2 to 2; with K1 still at 0 the lock
        // stays unsolved.
        Tap(Enumerable.Repeat("K0", 8).Concat(new[] { "K2", "K2" }).ToArray());
        Host.Frame();
        Assert.False(Done("1001"));
        // One tap on K1 gives 012 and solves 1001.
        Tap("K1");
        Host.Frame();
        Assert.True(Done("1001"));
        // After solving K1 ignores taps: -45 is the single turn from the solving tap, and trigger
        // 1 fired only once.
        Tap("K1");
        Assert.Equal(-45f, Host.Find("K1").transform.localEulerAngles.z);
        Assert.Equal(new[] { "1" }, Triggers("1001"));
    }

    [Fact]
    public void Job16_CryptexPanelOpensSolvesAndCloses()
    {
        // Panel is an inactive UI with a Cryptex whose two Text dials must read BZ; U0 turns dial
        // 0 up, button D1 turns dial 1 down and Close shuts the panel.
        StartMain(g =>
        {
            var p = Scenes.Tappable<_EventProgress1005>("1005", new Vector3(8, 0, 6));
            var ui = Host.Make("Panel", g, false);
            var c = ui.AddComponent<Cryptex>();
            Host.Set(c, "correctValue", "BZ");
            Host.Set(c, "dials", new[] { Scenes.Add<Text>("D0", ui), Scenes.Add<Text>("D1", ui) });
            Scenes.Button("U0", ui, () => c.RotateUp(0));
            Scenes.Button("D1", ui, () => c.RotateDown(1));
            Scenes.Button("Close", ui, c.Close);
            Host.Set(p, "progressUI", ui); Host.Set(p, "cryptex", c); Host.Set(p, "husuma", Scenes.Add<EventSwitch>("Husuma"));
        });
        // Opening the panel disables both the object and item controllers, and Close restores
        // them.
        Tap("1005");
        Assert.False(!On("Panel") || Game.ObjectController.IsEnable || Items.IsEnable);
        Click("Close");
        Assert.True(!On("Panel") && Game.ObjectController.IsEnable && Items.IsEnable);
        Tap("1005");
        // One step up on dial 0 and one down on dial 1 must read BZ.
        Click("U0", "D1");
        Assert.Equal("BZ", Find<Text>("D0").text + Find<Text>("D1").text);
        // 1005 is achieved within 0.5 s with the panel still up; by 1.1 s the panel is gone,
        // Husuma is switched on and taps work again.
        Host.Run(.5f);
        Assert.True(Done("1005") && On("Panel"));
        Host.Run(.6f);
        Assert.True(!On("Panel") && Find<EventSwitch>("Husuma").Flag && Game.ObjectController.IsEnable);
    }

    [Fact]
    public void Job17_VariableRiddleCyclesInSpotAndSolvesOnce()
    {
        Material[] m = { new Material(), new Material(), new Material() };
        StartMain(g =>
        {
            // Each tap on H0 or H1 moves it to the next of three materials; the riddle is solved
            // when the values read 2 and 1.
            var p = Scenes.Add<_EventProgress1006>("1006");
            Spot(20, p);
            var r = p.gameObject.AddComponent<VariableRiddle>();
            var h = new[] { Obj("H0", 21.5f), Obj("H1", 22.5f) };
            Host.Set(r, "materials", m); Host.Set(r, "correctValue", "21"); Host.Set(r, "values", new[] { 0, 0 });
            Host.Set(r, "renderers", h.Select(x => x.gameObject.AddComponent<Renderer>())); Host.Set(r, "handlers", h);
            Host.Set(p, "riddle", r); Anim(p);
        });
        Tap("H0");
        Assert.Same(m[0], Find<Renderer>("H0").material);
        Open();
        // Five taps on H0 wrap through three materials, 5 mod 3 leaving material 2; with H1 still
        // at 0 it is unsolved.
        Tap("H0", "H0", "H0", "H0", "H0");
        Host.Frame();
        Assert.True(Find<Renderer>("H0").material == m[2] && !Done("1006"));
        // One tap on H1 gives 21 and solves 1006; the tap after that must leave H1 on material 1
        // and fire no second trigger.
        Tap("H1");
        Host.Frame();
        Assert.True(Done("1006"));
        Tap("H1");
        Assert.Same(m[1], Find<Renderer>("H1").material);
        Assert.Equal(new[] { "1" }, Triggers("1006"));
    }

    [Fact]
    public void Job18_ButtonSequenceMatchesLastPressesInSpot()
    {
        StartMain(g =>
        {
            // Buttons B0 to B2 in spot S; 1015 is solved when the last presses read 2 then 1.
            var p = Scenes.Add<_EventProgress1015>("1015");
            Spot(20, p);
            Host.Set(p, "buttons", Enumerable.Range(0, 3).Select(i => Obj("B" + i, 21.5f + i)));
            Host.Set(p, "CorrectValue", "21"); Host.Set(p, "pushVector", new Vector3(0, 0, .1f)); Anim(p);
        });
        Tap("B2");
        Open();
        // B1, then 0.12 s later B2 and B1 with no time between; this must not solve, while one
        // more B1 after 0.2 s does.
        Tap("B1");
        Host.Run(.12f);
        Tap("B2", "B1");
        Host.Run(.2f);
        Assert.False(Done("1015"));
        Tap("B1");
        Host.Frame();
        Assert.True(Done("1015") && Triggers("1015").Single() == "1");
    }

    [Fact]
    public void Job18_CubePanelPlacesPushesEntersAndResets()
    {
        var on = new Material();
        StartMain(g =>
        {
            // Placing c1 or c2 on its slot shows its cube and marks 1024 or 1025; each Enter
            // submits the pressed slots' cube values, both slots counting as 3, and the entries
            // 3,1,2 solve 1028.
            var p = Scenes.Add<_EventProgress1028>("1028");
            Spot(20, p);
            Host.Set(p, "CubesHandlers", new[] { Obj("Slot0", 21.5f), Obj("Slot1", 22.5f) });
            Host.Set(p, "CubeObjects", new[] { Host.Make("Cube0", null, false), Host.Make("Cube1", null, false) });
            Host.Set(p, "CubeValues", new[] { 1, 2 }); Host.Set(p, "ProgressNumbers", new[] { 0, 1 });
            var e = Host.Make("E");
            e.transform.position = new Vector3(23.5f, 5, 7);
            Host.Set(p, "enterButton", Obj("Enter", 23.5f, e));
            Host.Set(p, "CubeProgresses", new[] { Scenes.Add<_EventProgress1024>("1024"), Scenes.Add<_EventProgress1024>("1025") });
            Host.Set(p, "CubeIds", new[] { "c1", "c2" });
            Host.Set(p, "Lamps", Enumerable.Range(0, 3).Select(i => Scenes.Add<Renderer>("L" + i)));
            Host.Set(p, "CorrectValue", "3,1,2"); Host.Set(p, "onMaterial", on); Anim(p);
        });
        // Taps the given slots, then Enter, and lets 0.3 s pass.
        void Enter(params string[] slots) { Tap(slots); Tap("Enter"); Host.Run(.3f); }
        Add("c1", "c2");
        Open();
        // c1 placed on Slot1 shows nothing; Slot0 then takes it, and c2, moved up to Cell1, goes
        // to Slot1.
        Click("Cell1");
        Tap("Slot1");
        Assert.False(On("Cube1"));
        Tap("Slot0");
        Click("Cell1");
        Tap("Slot1");
        Assert.Equal(",,,", Cells);
        Assert.True(On("Cube0") && On("Cube1") && Done("1024") && Done("1025"));
        // Both slots enter 3, the first right value, and light L0.
        Enter("Slot0", "Slot1");
        Assert.Same(on, Find<Renderer>("L0").material);
        // Then 1 and 1 is wrong: after a second L0 is off again and 1028 is not achieved.
        Enter("Slot0");
        Enter("Slot0");
        Host.Run(1);
        Assert.False(Find<Renderer>("L0").material == on || Done("1028"));
        // 3, 1, 2 solves it; a second later the spot view V is closed and trigger 1 has fired
        // once.
        Enter("Slot0", "Slot1");
        Enter("Slot0");
        Enter("Slot1");
        Assert.True(Done("1028"));
        Host.Run(1);
        Assert.True(!On("V") && Triggers("1028").Single() == "1");
    }

    [Fact]
    public void Job19_SwitchAnimationButtonAndFinishedPose()
    {
        // Sw is a switch with an Animator, Btn an EventButton whose Cap child moves when pressed,
        // and 1015 an inactive progress with an Animator.
        StartMain(g =>
        {
            Scenes.Tappable<EventSwitchAnimation>("Sw", new Vector3(8, 0, 6)).gameObject.AddComponent<Animator>();
            var b = Scenes.Tappable<EventButton>("Btn", new Vector3(9, 0, 6));
            Host.Set(b, "button", Host.Make("Cap", b.gameObject).transform);
            Anim(Scenes.Add<_EventProgress1015>("1015", null, false));
        });
        var sw = Find<EventSwitchAnimation>("Sw");
        // The second tap comes before OnAnimationFinish and must do nothing: the flag changes only
        // when the animation finishes, and three taps fire just triggers 1 and 0.
        Tap("Sw", "Sw");
        Assert.False(sw.Flag);
        sw.SendMessage("OnAnimationFinish");
        Assert.True(sw.Flag);
        Tap("Sw");
        sw.SendMessage("OnAnimationFinish");
        Assert.False(sw.Flag);
        Assert.Equal(new[] { "1", "0" }, Triggers("Sw"));
        // Holding a press on Btn pushes Cap to negative z; releasing returns it to 0.
        Host.Press(9, 0);
        Assert.True(Host.Find("Cap").transform.localPosition.z < 0);
        Host.Release();
        Assert.Equal(0f, Host.Find("Cap").transform.localPosition.z);
        // Achieving 1015 while inactive and then activating it must fire trigger 0.
        Find<EventProgress>("1015").AchieveProgress();
        Host.Frame();
        Host.Find("1015").SetActive(true);
        Assert.Equal(new[] { "0" }, Triggers("1015"));
    }
}
