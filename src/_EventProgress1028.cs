/*
 * Three-stage cube combination lock. Cubes are placed into slots by using their matching items,
 * and a placed cube can be pushed in or released. Each press of the enter button sums the values
 * of the pushed slots into the next of three stage values and lights that stage's lamp. The
 * comma-joined values are then compared with CorrectValue. A match records progress and plays the
 * animation. A miss either releases the cubes for the next stage or, after the third stage, resets
 * everything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class _EventProgress1028 : EventAnimationObject
{
	[SerializeField]
	private List<EventObjectHandler> CubesHandlers;

	[SerializeField]
	private List<GameObject> CubeObjects;

	[SerializeField]
	private List<int> CubeValues;

	[SerializeField]
	private EventObjectHandler enterButton;

	/// <summary>
	/// CubeProgresses, ProgressNumbers and CubeIds are parallel lists: entry i holds one cube's
	/// progress, its slot index and its item id.
	/// </summary>
	[SerializeField]
	private List<EventProgress> CubeProgresses;

	[SerializeField]
	private List<int> ProgressNumbers;

	[SerializeField]
	private List<string> CubeIds;

	[SerializeField]
	private List<Renderer> Lamps;

	[SerializeField]
	private string CorrectValue;

	[SerializeField]
	private Material onMaterial;

	[SerializeField]
	private Material offMaterial;

	private int stage = 0;

	/// <summary>
	/// One summed value per stage; this count of three sets how many enter presses make up an
	/// attempt.
	/// </summary>
	private List<int> CurrentValues = new List<int>(){
		0,0,0
	};

	/// <summary>
	/// Pushed state of nine slots. CurrentStageValue reads CubeValues at each of these indices, so
	/// CubeValues needs at least nine entries.
	/// </summary>
	private List<bool> PushNumbers = new List<bool>(){
		false,false,false,false,false,false,false,false,false
	};

	private bool ButtonEnable = true;

	/// <summary>
	/// True only while this spot is shown and the puzzle is unsolved; it gates both cube clicks and
	/// enter clicks.
	/// </summary>
	private bool IsEnable = false;

	[SerializeField]
	private Vector3 PushVector;

    void Start()
    {
		this.AddEventOnSpotEnable(() =>
		{
			if (!this.IsAchieved){
				this.IsEnable = true;
			}
		});

		this.AddEventOnSpotDisable(() =>
		{
			this.IsEnable = false;
		});

		// Restores cubes placed in earlier sessions into their slots.
		for (int i = 0; i < this.CubeProgresses.Count; i++)
		{
			EventProgress progress = this.CubeProgresses[i];
			if(progress.IsAchieved)
			{
				this.CubeObjects[this.ProgressNumbers[i]].SetActive(true);
			}
		}

		foreach (int i in Enumerable.Range(0, this.CubesHandlers.Count))
        {
			EventObjectHandler button = this.CubesHandlers[i];
			button.value = i;
			button.OnClickWithObject = (obj) =>
			{
				if (!this.ButtonEnable || !this.IsEnable){
					return;
				}

				// A placed cube toggles between rest (zero) and pushed (-PushVector) and flips its
				// flag. An empty slot instead tries to place a cube.
				if (this.CubeObjects[obj.value].activeSelf)
				{	
					bool isOn = this.PushNumbers[obj.value];
					this.CubeObjects[obj.value].transform.localPosition = isOn ? Vector3.zero : -this.PushVector;
					this.PushNumbers[obj.value] = !isOn ;
					return;
				}

				this.CheckCube(obj.value);
			};
		}

		this.enterButton.OnClick += () =>
		{
			if (!this.ButtonEnable || !this.IsEnable){
				return;
			}

			// The stage value is stored before the stage advances. For example, pushed slots worth
			// 3 and 5 store 8 in the current entry.
			this.CurrentValues[this.stage] = this.CurrentStageValue;
			this.Lamps[this.stage].material = this.onMaterial;
			this.stage += 1;
			this.enterButton.gameObject.transform.localPosition = -this.PushVector;
			// Blocks all input until one of the delayed callbacks below restores it; after a
			// solve, nothing restores it.
			this.ButtonEnable = false;

			// This is an exact string comparison. Entries 8, 2 and 6 give "8,2,6", so CorrectValue
			// must use commas with no spaces. Stages not yet entered still hold 0 and are part of
			// the string.
			if (this.ResultValue == this.CorrectValue)
			{
				this.AchieveProgress();
				GameController.DisableDefaultController();
				GameManager.instance.DelayAction(1f, () =>
				{
					GameController.SpotUIController.ClickBackButton();
					this.StartAnimation();
					GameController.EnableDefaultController();
				});
				
			}
			else if (ResultValue != CorrectValue)
			{
				// All three stages are used without a match, so after one second the lamps,
				// entries and cubes return to stage 0.
				if (this.stage >=this.CurrentValues.Count)
				{
					GameManager.instance.DelayAction(1f, () =>
					{
						this.ButtonEnable = true;
						this.enterButton.gameObject.transform.localPosition = Vector3.zero;
						this.ResetAll();
					});
				}else {
					// Stages remain, so only the pushed cubes are released; earlier stage values
					// are kept.
					GameManager.instance.DelayAction(0.2f, () =>
					{
						this.enterButton.gameObject.transform.localPosition = Vector3.zero;
						this.ButtonEnable = true;
						this.ResetButtons();
					});
				}
			}

			Debug.Log("CurrentStageValue:" + CurrentStageValue);
			Debug.Log("ResultValue:" + ResultValue);
		};
	}		
	
	private int CurrentStageValue
	{
		get{
			// Sums CubeValues over every pushed slot.
			int result = 0;
			foreach (int i in Enumerable.Range(0, this.PushNumbers.Count))
			{
				bool isOn = this.PushNumbers[i];
				if (isOn){
					result += this.CubeValues[i];
				}
			}
			return result;
		}
	}

	private string ResultValue {
		get {
			return string.Join(",", this.CurrentValues.Select(x => x.ToString()).ToArray());
		}
	}

	void ResetButtons()
	{
		this.CubeObjects.ForEach((obj) =>
		{
			obj.transform.localPosition = Vector3.zero;
		});

		for (int i = 0; i < this.PushNumbers.Count; i++)
		{
			this.PushNumbers[i] = false;
		}
	}

	void ResetAll()
	{
		this.stage = 0;
		this.Lamps.ForEach((lamp) =>
		{
			lamp.material = this.offMaterial;
		});
		this.ResetButtons();

		for (int i = 0; i < this.CurrentValues.Count; i++)
		{
			this.CurrentValues[i] = 0;
		}
	}

	void CheckCube(int value)
	{
		ItemController controller = GameController.ItemController;
		// Maps the clicked slot back to its cube entry; clicks on a slot that no cube belongs to
		// are ignored.
		int index = this.ProgressNumbers.FindIndex((cubeNumber) => cubeNumber == value);
		if (index == -1)
		{
			return;
		}
		EventProgress cubeProgress = this.CubeProgresses[index];
		string cubeId = this.CubeIds[index];
		// A cube is placed only once, and only while its item is selected. The item is consumed
		// and the cube's own progress is recorded.
		if (index != -1 && !cubeProgress.IsAchieved && controller.IsSelectedItem(cubeId))
		{
			controller.DeleteUniqueItem(cubeId);
			this.CubeProgresses[index].AchieveProgress();
			this.CubeObjects[value].SetActive(true);
		}
	}
}
