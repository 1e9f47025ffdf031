/*
 * Swaps the first tatami for the second. This happens at once if already achieved on load.
 * Otherwise it happens on a correct cope, under a half-second fade with input locked.
 */
using UnityEngine;

public class _EventProgress1031 : EventCopeItem
{	
	[SerializeField]
	private GameObject Tatami1;
	[SerializeField]
	private GameObject Tatami2;

	void Start()
    {
		if (this.IsAchieved){
			this.Tatami1.SetActive(false);
			this.Tatami2.SetActive(true);
		}
	}

	protected override void OnCopeCorrect()
	{

		GameController.DisableDefaultController();
		FadeManager.instance.FadeOut(0.5f,
			() =>
			{
				GameController.EnableDefaultController();
				this.Tatami1.SetActive(false);
				this.Tatami2.SetActive(true);
				FadeManager.instance.FadeIn(0.5f, () =>
				{

				});
			}
		);
		// The base handling runs right away, before the fade callback swaps the objects.
		base.OnCopeCorrect();
	}
}
