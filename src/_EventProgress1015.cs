/*
 * Button-sequence lock. Each button's value is its list index, and a press appends that digit to
 * CurrentValue. A match with CorrectValue animates and records progress. Presses are ignored once
 * solved, outside the required spot, or during the 0.1-second push-and-return. Leaving the spot
 * clears the entered digits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class _EventProgress1015 : EventAnimationObject
{
	[SerializeField]
	private Vector3 pushVector;

	[SerializeField]
	private List<EventObjectHandler> buttons;

	[SerializeField]
	private string CorrectValue;

	[SerializeField]
	private string CurrentValue;

	private List<int> values;

	private bool buttonEnable = true;

	

	void Start()
	{
		this.AddEventOnSpotDisable(() =>
		{
			this.CurrentValue = string.Empty;
		});

		foreach (int i in Enumerable.Range(0, this.buttons.Count))
		{
			EventObjectHandler button = this.buttons[i];
			button.value = i;
			button.OnClickWithObject = (obj) =>
			{
				if (!this.buttonEnable || this.IsAchieved || !this.IsRequireSpot)
				{
					return;
				}
				// Blocks other presses until the delayed callback below moves the button back.
				this.buttonEnable = false;
				button.transform.position += this.pushVector;
				this.AddValue(button.value);
				if (this.CorrectValue == this.CurrentValue)
				{
					this.StartAnimation();
					this.AchieveProgress();
					Debug.Log("正解");
				}
				Debug.Log(CurrentValue);
				GameManager.instance.DelayAction(0.1f, () =>
				{
					button.transform.position -= this.pushVector;
					this.buttonEnable = true;
				});
			};
		}
	}

	private void AddValue(int value)
	{
		this.CurrentValue += value.ToString();
		// Keeps a sliding window of the latest digits. For example, with CorrectValue "312",
		// pressing 4, 3, 1, 2 gives "4312", which is trimmed to "312" and matches.
		if (this.CurrentValue.Length > this.CorrectValue.Length)
		{
			this.CurrentValue = this.CurrentValue.Substring(1, this.CurrentValue.Length - 1);	
		}
	}
}
