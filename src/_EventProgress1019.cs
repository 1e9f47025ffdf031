/*
 * Removes a poster held by nails. Each click on a nail while the nail-hammer item is selected
 * hides that nail and counts it. The fourth pull records progress and hides the poster under a
 * half-second fade. If already achieved on load, the poster is hidden at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class _EventProgress1019 : EventProgress
{
	[SerializeField]
	private GameObject poster;

	[SerializeField]
	private string NailHammerItemId;

	/// <summary>
	/// Not saved, so it counts only the pulls made since this object loaded.
	/// </summary>
	private int pulledNailCount = 0;
	void Start()
	{
		if (this.IsAchieved){
			this.poster.SetActive(false);
		}
	}

	protected override void OnClickWithObject(EventObjectHandler obj)
	{
		if (GameController.ItemController.IsSelectedItem(this.NailHammerItemId)){
			obj.gameObject.SetActive(false);
			this.pulledNailCount++;
			if (this.pulledNailCount >= 4)
			{
				this.AchieveProgress();
				GameController.DisableDefaultController();
				FadeManager.instance.FadeOut(0.5f, () =>
				{
					this.poster.SetActive(false);
					GameController.EnableDefaultController();
					FadeManager.instance.FadeIn(0.5f, () =>
					{
						
					});
				});
			}		
		}
		base.OnClickWithObject(obj);
	}
}
