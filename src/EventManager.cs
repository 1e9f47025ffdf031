/*
 * Persistent singleton that records which event view spot is active and answers static progress
 * and item queries from CSV data. It also offers a delayed-callback helper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventManager : MonoBehaviour
{
	public static EventManager instance = null;

	public EventViewSpot CurrentSpot;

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
		this.InitManager();
	}

	/// <summary>
	/// Initializes the manager.
	/// </summary>
	private void InitManager()
	{
		
	}

	/// <summary>
	/// True while CurrentSpot is null, meaning no spot view is active.
	/// </summary>
	public bool IsDefaultCamera
	{
		get
		{
			return this.CurrentSpot == null;
		}
	}

	/// <summary>
	/// A null or empty id counts as not achieved, and the progress CSV is never consulted for it.
	/// </summary>
	public static bool IsAchieved(string id)
	{
		if (!string.IsNullOrEmpty(id))
		{
			return CsvManager.GetCsv<ProgressCsv>().IsAchieved(id);
		}
		return false;
	}


	public static bool IsHaveItem(string itemId)
	{
		return CsvManager.GetCsv<ItemCsv>().IsHaveItem(itemId);
	}

	/// <summary>
	/// Runs action once, after waitTime seconds, in a coroutine owned by this object.
	/// </summary>
	public void Wait(float waitTime, Action action)
	{
		StartCoroutine(this.DelayMethod(waitTime, action));
	}

    private IEnumerator DelayMethod(float waitTime, Action action)
    {
        yield return new WaitForSeconds(waitTime);
        action();
    }
}
