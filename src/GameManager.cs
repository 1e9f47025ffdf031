/*
 * Persistent singleton that sets frame pacing at startup and lazily caches scene objects, found by
 * tag, behind static properties. It builds store, review and developer-page links for iOS or
 * Android from fixed prefixes plus app ids set in the inspector. It shares text with the store
 * link and an icon image. The static URL properties read instance fields, so they work only after
 * a GameManager has run Awake. DelayAction is the timed-callback helper that the event scripts
 * use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
	
	

    public static LoadType loadType;

	[SerializeField]
	public static string MainSceneName = "Main";

	[SerializeField]
	public static string TitleSceneName = "Title";

    /// <summary>
    /// Cached references filled on first access by the properties below. A destroyed Unity object
    /// compares equal to null, so the next access searches the scene again.
    /// </summary>
    private static Player player;
    private static Camera fpsCamera;
    private static Camera currentCamera;

    private static GameController gameController;

	private const string _iOS_StoreURL = "http://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=";
	private const string _iOS_AppsURL = "https://itunes.apple.com/jp/developer/example-developer/id0000000000?l=jp";

    private const string _iOS_ReviewURL = "itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=";

    private const string _Android_StoreURL = "https://play.google.com/store/apps/details?id=";

    private const string _Android_ReviewURL = "https://play.google.com/store/apps/details?id=";

    private const string _Android_AppsURL = "https://play.google.com/store/apps/developer?id=example-developer&hl=ja";
	public string _ShareText;
	public string _iOSAppId;
	public string _AndroidId;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
        this.InitGameManager();
	}

	/// <summary>
	/// Initializes the game manager.
	/// </summary>
	private void InitGameManager()
	{
		// Syncs rendering to the display refresh and sets a 60 frames-per-second target.
		QualitySettings.vSyncCount = 1;
		Application.targetFrameRate = 60;
	}

    public static GameController GameController
    {
        get
        {
            if (gameController == null)
            {
                // If no object carries the tag, FindGameObjectWithTag returns null and the
                // GetComponent call throws.
                gameController = GameObject
                    .FindGameObjectWithTag("GameController")
                    .GetComponent<GameController>();
            }
            return gameController;
        }

    }
    public static Player Player
    {
        get
        {
            if (player == null)
            {
                player = GameObject
                    .FindGameObjectWithTag("Player")
                    .GetComponent<Player>();
            }
            return player;
        }
    }

    public static Camera FpsCamera
    {
        get
        {
            if (fpsCamera == null)
            {
                fpsCamera = GameObject
                  .FindGameObjectWithTag("MainCamera")
                  .GetComponent<Camera>();
            }
            return fpsCamera;
        }
    }

    /// <summary>
    /// Starts as the same MainCamera-tagged camera as FpsCamera. It can be reassigned, while
    /// FpsCamera keeps the camera it first found.
    /// </summary>
    public static Camera CurrentCamera
    {
        get
        {
            if (currentCamera == null)
            {
                currentCamera = GameObject
                  .FindGameObjectWithTag("MainCamera")
                  .GetComponent<Camera>();
            }
            return currentCamera;
        }
        set
        {
            // Assigning null makes the next read fall back to the MainCamera-tagged camera.
            currentCamera = value;
        }
    }

    public static Settings Settings
    {
        get
        {
			// Reads through CsvManager on every access; nothing is cached here.
			return CsvManager.GetCsv<SettingsCsv>().Settings;
        }
    }

    public static string iOS_ReviewURL
    {
        get
        {
            // The app id is appended straight onto the query prefix.
            return _iOS_ReviewURL + instance._iOSAppId;
        }
    }

    public static string iOS_StoreURL
    {
        get
        {
            return _iOS_StoreURL + instance._iOSAppId;
        }
    }

	public static string iOS_AppsURL
	{
		get
		{
			return _iOS_AppsURL;
		}
	}

	public static string Android_AppsURL
	{
		get
		{
			return _Android_AppsURL;
		}
	}

	public static string Android_ReviewURL
	{
        get {
            return _Android_ReviewURL + instance._AndroidId;
        }
	}

	public static string Android_StoreURL
	{
        get
        {
            return _Android_StoreURL + instance._AndroidId;
        }
	}

    public static string ReviewURL
    {
        get {
            // Chooses the link by the running platform. In the editor or on any other platform,
            // this and the two selectors below return string.Empty.
            if (Application.platform == RuntimePlatform.IPhonePlayer) {
                return iOS_ReviewURL;
            }
            else if (Application.platform == RuntimePlatform.Android) {
                return Android_ReviewURL;
            }
            return string.Empty;
        }
    }

    public static string AppsURL
    {
        get {
            if (Application.platform == RuntimePlatform.IPhonePlayer) {
                return iOS_AppsURL;
            }
            else if (Application.platform == RuntimePlatform.Android) {
                return Android_AppsURL;
            }
            return string.Empty;
        }
    }

    public static string StoreURL
    {
        get {
            if (Application.platform == RuntimePlatform.IPhonePlayer) {
                return iOS_StoreURL;
            }
            else if (Application.platform == RuntimePlatform.Android) {
                return Android_StoreURL;
            }
            return string.Empty;
        }
    }


    public void Share()
    {
        // The icon is cached as a JPEG in persistent storage, so it is written only once per
        // install and reused on later shares.
        string path = Application.persistentDataPath + "/icon.jpg";
		float waitTime = 0;

		if (!File.Exists(path))
		{
			Texture2D icon = Resources.Load<Texture2D>("Icon/icon");
			// The pixels are copied into a new RGB24 texture, which has no alpha, and that texture
			// is encoded as JPEG.
			var texture = new Texture2D(icon.width, icon.height, TextureFormat.RGB24, false);
			texture.SetPixels(icon.GetPixels());
			File.WriteAllBytes(path, texture.EncodeToJPG());
			// A freshly written file gets a half-second wait before sharing; an existing file uses
			// a wait of zero.
			waitTime = 0.5f;
		}

		StartCoroutine(WaitAndShare(waitTime, path));
	}

    void SaveIcon()
    {
	}

    IEnumerator WaitAndShare(float wait, string path)
    {
        yield return new WaitForSeconds(wait);
        // StoreURL is read at share time, so outside iOS and Android the shared link is empty.
        SocialConnector.SocialConnector.Share(_ShareText, StoreURL, path);
    }

    public void DelayAction(float waitTime, Action action)
    {
        StartCoroutine(this.DelayMethod(waitTime, action));
    }

    private IEnumerator DelayMethod(float waitTime, Action action)
    {
        yield return new WaitForSeconds(waitTime);
        action();
    }
}
