// Stand-in for the ad banner, not rebuilt: a manager like the game's others whose Hide() only
// remembers and prints that the banner was hidden.
using System;
using UnityEngine;

public class AdManager : MonoBehaviour
{
    public static AdManager instance;

    /// <summary>Whether Hide() was called.</summary>
    public static bool IsHidden { get; internal set; }

    void Awake()
    {
        if (instance == null) instance = this;
        else if (instance != this) Destroy(gameObject);
        DontDestroyOnLoad(gameObject);
    }

    public static void Hide()
    {
        IsHidden = true;
        Console.WriteLine("Ad banner hidden");
    }
}
