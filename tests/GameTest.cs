using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from nothing: a fresh engine, an empty save folder and no cached CSV.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "escape-tests", Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Host.Reset();
        Host.PersistentDataPath = DataPath;
        DropCsvCache();
        GameManager.loadType = LoadType.NewGame;
    }

    /// <summary>Forgets the loaded CSV files, as a restart does.</summary>
    protected static void DropCsvCache()
    {
        typeof(CsvManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    /// <summary>Loads the example's Title scene, presses Start and waits until Main has faded in.</summary>
    protected static void StartMain(Action<GameObject> more = null)
    {
        Scenes.Register(more);
        Host.LoadScene("Title");
        Host.Frame();
        Host.Click("Start");
        Host.Run(3);
    }

    protected static T Find<T>(string name)
    {
        return Host.Find(name).GetComponent<T>();
    }

    protected static GameController Game
    {
        get { return GameManager.GameController; }
    }

    public void Dispose()
    {
        Host.Reset();
        if (Directory.Exists(DataPath)) Directory.Delete(DataPath, true);
    }
}
