/*
 * These xUnit tests drive the title scene and CSV persistence through the Host harness. Each test
 * may seed saved state by writing CSV files under DataPath before Title loads. It then clicks
 * buttons by name and steps frames or seconds, and checks manager singletons, the popup, the
 * loading label, the saved files, the shared items and the opened URLs. DropCsvCache is called
 * after a save and before the data is re-read, so the checks run against freshly loaded values.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests : GameTest
{
    /// <summary>
    /// Gives one property per column kind that the Load test covers: int, bool, double, string
    /// list, enum, and a string with a private setter.
    /// </summary>
    class Row : Entity
    {
        public int N { get; set; }
        public bool B { get; set; }
        public double D { get; set; }
        public List<string> L { get; set; }
        public ConditionType C { get; set; }
        /// <summary>
        /// The setter is private, yet Load still fills it: the test expects "x" after loading.
        /// </summary>
        public string S { get; private set; }
    }

    class RowCsv : CsvBase<Row>
    {
        /// <summary>
        /// FileName is set before Load runs, so the constructor reads Row.csv as written by the
        /// test.
        /// </summary>
        public RowCsv() { FileName = "Row"; Load(); }
    }

    void Write(string file, string text)
    {
        // File.WriteAllText throws if the folder is missing, so the folder is created first.
        Directory.CreateDirectory(DataPath);
        File.WriteAllText(Path.Combine(DataPath, file + ".csv"), text);
    }

    string Read(string file) => File.ReadAllText(Path.Combine(DataPath, file + ".csv"));

    /// <summary>
    /// Scenes are registered before Title is loaded, and one frame then runs before the tests look
    /// up objects.
    /// </summary>
    static void Title()
    {
        Scenes.Register();
        Host.LoadScene("Title");
        Host.Frame();
    }

    /// <summary>
    /// Counts the instances of each of the five manager types; a correct boot gives 1 for every
    /// entry.
    /// </summary>
    static int[] Managers() => new[]
    {
        Object.FindObjectsOfType<GameManager>().Length, Object.FindObjectsOfType<FadeManager>().Length,
        Object.FindObjectsOfType<SoundManager>().Length, Object.FindObjectsOfType<AdManager>().Length,
        Object.FindObjectsOfType<EventManager>().Length,
    };

    /// <summary>
    /// The played list on this AudioSource records each clip, which lets tests count sounds and
    /// check their names.
    /// </summary>
    static AudioSource Audio => SoundManager.instance.GetComponent<AudioSource>();

    [Fact]
    public void Job1_BootMakesManagersOnceAndDisablesContinue()
    {
        Title();
        Assert.Equal(new[] { 1, 1, 1, 1, 1 }, Managers());
        GameManager manager = GameManager.instance;
        // Setting 0 here lets the check below show that reloading Title does not set the frame
        // rate again.
        Application.targetFrameRate = 0;
        Assert.False(Find<Button>("Continue").interactable);
        Assert.True(AdManager.IsHidden);
        Host.LoadScene("Title");
        Host.Frame();
        // A second copy of the SoundManager prefab is spawned, yet the counts must stay at one
        // each.
        Object.Instantiate(Find<Loader>("Loader").soundManager);
        Assert.Equal(new[] { 1, 1, 1, 1, 1 }, Managers());
        Assert.Same(manager, GameManager.instance);
        Assert.Equal(0, Application.targetFrameRate);
        Host.Click("Review");
        // Single() fails if the tap played more than once or not at all.
        Assert.Equal("ButtonTap", Audio.played.Single().name);
    }

    [Fact]
    public void Job2_NewGameWithoutProgressLoadsMainShowingLoading()
    {
        Title();
        Assert.True(Host.Click("Start"));
        Text label = FadeManager.instance.loadingLabel;
        var shown = new List<string>();
        // Runs at most 200 frames until GameController exists, collecting each label text the
        // first time it appears. The label must stay hidden for the first 45 frames.
        for (int i = 0; i < 200 && Host.Find("GameController") == null; i++)
        {
            if (i < 45) Assert.False(label.gameObject.activeSelf);
            if (label.gameObject.activeSelf && !shown.Contains(label.text)) shown.Add(label.text);
            Host.Frame();
        }
        Assert.Equal(new[] { "Loading...0%", "Loading...25%", "Loading...50%", "Loading...75%", "Loading...99%" }, shown);
        // Two more seconds let the fade finish, after which the label is hidden again.
        Host.Run(2);
        Assert.NotNull(Game);
        Assert.Equal(LoadType.NewGame, GameManager.loadType);
        Assert.False(label.gameObject.activeSelf);
    }

    [Fact]
    public void Job2_NewGameWithProgressAsksThenNoKeepsAndYesClears()
    {
        // One achieved progress row makes Start ask before wiping data.
        Write("Progress", "Id,IsAchieved,IsOpenHint\n1000,True,False\n1001,False,False");
        Write("Item", "Id,Name,State\nkey,Small key,0");
        Write("Settings", "Id,Place,Point,Direction,Sound,TurnAnimation\n1,Hall,PointB,2,True,True");
        Title();
        GameObject popup = Host.Find("Popup");
        Assert.True(Host.Click("Start"));
        Assert.True(popup.activeSelf);
        Assert.Equal("最初から始めますか？", Find<Text>("PopupMessage").text);
        // No closes the popup and leaves all saved files untouched.
        Assert.True(Host.Click("No"));
        Host.Run(3);
        Assert.False(popup.activeSelf);
        Assert.Null(Host.Find("GameController"));
        Assert.Contains("1000,True", Read("Progress"));
        Assert.Contains("key", Read("Item"));
        Host.Click("Start");
        // Forcing Continue before Yes means the NewGame check below proves that Yes resets the
        // load type.
        GameManager.loadType = LoadType.Continue;
        Assert.True(Host.Click("Yes"));
        Assert.False(popup.activeSelf);
        Assert.DoesNotContain("True", Read("Progress"));
        Assert.DoesNotContain("key", Read("Item"));
        Assert.DoesNotContain("PointB", Read("Settings"));
        DropCsvCache();
        Assert.False(CsvManager.GetCsv<ProgressCsv>().IsExistAchieved());
        Assert.Empty(CsvManager.GetCsv<ItemCsv>().Masters);
        Settings settings = GameManager.Settings;
        // After the wipe, the settings come back as empty place and point, direction 0 and sound
        // on.
        Assert.Equal(("", "", 0, true), (settings.Place, settings.Point, settings.Direction, settings.Sound));
        Host.Run(3);
        Assert.NotNull(Game);
        Assert.Equal(LoadType.NewGame, GameManager.loadType);
        Assert.Equal(Vector3.zero, GameManager.Player.transform.position);
    }

    [Fact]
    public void Job3_ContinueRestoresPlaceDirectionAndItems()
    {
        Write("Progress", "Id,IsAchieved,IsOpenHint\n1000,False,False\n1001,True,False");
        Write("Item", "Id,Name,State\nkey,Small key,0");
        Write("Settings", "Id,Place,Point,Direction,Sound,TurnAnimation\n1,Hall,PointB,2,True,True");
        Title();
        Assert.True(Host.Click("Continue"));
        Host.Run(3);
        Assert.Equal(LoadType.Continue, GameManager.loadType);
        Transform player = GameManager.Player.transform;
        // Saved place Hall, point PointB and direction 2 put the player at (0,0,4) with a yaw of
        // 90.
        Assert.Equal(new Vector3(0, 0, 4), player.position);
        Assert.Equal(90f, player.localEulerAngles.y);
        Assert.Equal("key", Find<ItemCell>("Cell1").Item.Id);
        // The one saved item fills the first cell only.
        Assert.Null(Find<ItemCell>("Cell2").Item);
        DropCsvCache();
        Settings settings = GameManager.Settings;
        Assert.Equal(("Hall", "PointB", 2), (settings.Place, settings.Point, settings.Direction));
        Assert.True(EventManager.IsHaveItem("key"));
    }

    [Fact]
    public void Job5_ShareWritesIconOnceAndLinksFollowPlatform()
    {
        Title();
        string path = Path.Combine(DataPath, "icon.jpg");
        Assert.True(Host.Click("Share"));
        byte[] jpg = File.ReadAllBytes(path);
        // The first two bytes are the JPEG start-of-image marker.
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, jpg.Take(2));
        // Nothing is shared until half a second has passed.
        Assert.Empty(SocialConnector.SocialConnector.Shared);
        Host.Run(0.5f);
        Assert.Equal(new[] { "Can you escape the room?", "", DataPath + "/icon.jpg" }, SocialConnector.SocialConnector.Shared.Single());
        // Replacing the icon with one byte shows that a second Share does not rewrite an existing
        // file.
        File.WriteAllBytes(path, new byte[] { 1 });
        Host.Platform = RuntimePlatform.IPhonePlayer;
        Host.Click("Share");
        Host.Run(0.5f);
        Assert.Equal(new byte[] { 1 }, File.ReadAllBytes(path));
        // On iPhone, the shared link is the App Store page.
        Assert.Equal("http://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=000000000", SocialConnector.SocialConnector.Shared[1][1]);
        // Each platform opens its own developer page and review page; on Linux both URLs are empty
        // strings.
        Host.Platform = RuntimePlatform.LinuxPlayer;
        Host.Click("OtherApps");
        Host.Click("Review");
        Host.Platform = RuntimePlatform.Android;
        Host.Click("OtherApps");
        Host.Click("Review");
        Host.Platform = RuntimePlatform.IPhonePlayer;
        Host.Click("OtherApps");
        Host.Click("Review");
        Assert.Equal(new[]
        {
            "", "",
            "https://play.google.com/store/apps/developer?id=example-developer&hl=ja",
            "https://play.google.com/store/apps/details?id=com.example.roomescape",
            "https://itunes.apple.com/jp/developer/example-developer/id0000000000?l=jp",
            "itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=000000000",
        }, Host.OpenedURLs);
    }

    [Fact]
    public void Job21_ProgressSavesLaterWithRelatedIdsAndSound()
    {
        EventProgress loud = null, quiet = null;
        // The setup adds two progress components to the main scene: 1024 with related ids and a
        // sound, and 1027 without either.
        StartMain(go =>
        {
            loud = Scenes.Add<_EventProgress1024>("1024", go);
            Host.Set(loud, "RelatedProgressIds", new[] { "1025", "1026" });
            Host.Set(loud, "PlaySoundOnAchieved", true);
            quiet = Scenes.Add<_EventProgress1024>("1027", go);
        });
        int played = Audio.played.Count;
        loud.AchieveProgress();
        // Achieving is not applied at once; it appears only after the next frame.
        Assert.False(loud.IsAchieved);
        Assert.Equal("Achieved", Audio.played.Last().name);
        quiet.AchieveProgress();
        // The quiet progress plays nothing, so only the loud one's sound was added.
        Assert.Equal(played + 1, Audio.played.Count);
        Host.Frame();
        DropCsvCache();
        // 1024 also marks 1025 and 1026. 1027 is achieved by itself, and 1028 stays untouched.
        Assert.Equal(new[] { true, true, true, true, false }, new[] { "1024", "1025", "1026", "1027", "1028" }.Select(EventManager.IsAchieved));
    }

    [Fact]
    public void Entity_LoadFollowsColumnRules()
    {
        var row = new Row();
        // The unknown column "Nope" is ignored, and the list is split on "/".
        row.Load(new Dictionary<string, string> { { "Id", "7" }, { "N", "42" }, { "D", "2.5" }, { "L", "a/b/c" }, { "C", "Not" }, { "S", "x" }, { "Nope", "1" } });
        Assert.Equal(("7", 42, 2.5, "x", ConditionType.Not), (row.Id, row.N, row.D, row.S, row.C));
        Assert.Equal(new[] { "a", "b", "c" }, row.L);
        // Empty numbers become 0, an empty list becomes empty, and an unknown enum name becomes
        // Unknown.
        row.Load(new Dictionary<string, string> { { "N", "" }, { "D", "" }, { "L", "" }, { "C", "Bogus" } });
        Assert.Equal((0, 0.0, ConditionType.Unknown), (row.N, row.D, row.C));
        Assert.Empty(row.L);
        row.Load(new Dictionary<string, string> { { "C", "Progress" } });
        Assert.Equal(ConditionType.Progress, row.C);
        // Only "1", "True" and "true" give true; "TRUE", "0", "" and "yes" give false.
        foreach (var (text, value) in new[] { ("1", true), ("TRUE", false), ("True", true), ("0", false), ("true", true), ("", false), ("yes", false) })
        {
            row.Load(new Dictionary<string, string> { { "B", text } });
            Assert.Equal(value, row.B);
        }
    }

    [Fact]
    public void CsvBase_SavedFileLoadsBackEqual()
    {
        SettingsCsv settingsCsv = CsvManager.GetCsv<SettingsCsv>();
        settingsCsv.Settings.Place = "Hall";
        settingsCsv.Settings.Point = "PointB";
        settingsCsv.Settings.Direction = 3;
        settingsCsv.Settings.Sound = false;
        settingsCsv.Save();
        ItemCsv items = CsvManager.GetCsv<ItemCsv>();
        items.Masters.Add(new Item { Id = "key", Name = "Small key", State = 2 });
        items.Masters.Add(new Item { Id = "nail" });
        items.Save();
        DropCsvCache();
        Settings s = GameManager.Settings;
        // Id stays "1" and TurnAnimation keeps its default true after the round trip.
        Assert.Equal(("1", "Hall", "PointB", 3, false, true), (s.Id, s.Place, s.Point, s.Direction, s.Sound, s.TurnAnimation));
        // An item with no name or state saves and loads back as an empty name and 0.
        Assert.Equal(new[] { "key|Small key|2", "nail||0" }, CsvManager.GetCsv<ItemCsv>().Masters.Select(i => i.Id + "|" + i.Name + "|" + i.State));
        CultureInfo culture = CultureInfo.CurrentCulture;
        List<Row> rows;
        try
        {
            // A comma is the decimal separator here.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            Write("Row", "Id,L,D,C\n1,a/b,1.5,Not\n2,,,");
            // Saving and reloading under this culture must still give 1.5, and the empty row must
            // give an empty list, 0 and Unknown.
            new RowCsv().Save();
            rows = new RowCsv().Masters;
        }
        finally { CultureInfo.CurrentCulture = culture; }
        Assert.Equal(new[] { "1|a,b|1.5|Not", "2||0|Unknown" }, rows.Select(r => r.Id + "|" + string.Join(",", r.L) + "|" + r.D + "|" + r.C));
    }
}
