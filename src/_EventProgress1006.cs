/*
 * Enables its riddle while its spot is shown and unsolved. A correct answer disables the riddle,
 * plays the animation and records progress.
 */
using UnityEngine;

public class _EventProgress1006 : EventAnimationObject
{
	[SerializeField]
	private VariableRiddle riddle;

	private void Start()
	{
		this.AddEventOnSpotEnable(() =>
		{
			if (!this.IsAchieved){
				this.riddle.isEnable = true;
			}
		});
		
		AddEventOnSpotDisable(() =>
		{
			this.riddle.isEnable = false;
		});

		this.riddle.onCorrect = () =>
		{
			this.riddle.isEnable = false;
			this.StartAnimation();
			this.AchieveProgress();
		};
	}

}
