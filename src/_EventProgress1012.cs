/*
 * When the target item is used one-way with the selected item, locks input and records progress.
 * During a half-second fade-out it removes the target item and grants this item, then fades back
 * in.
 */
using UnityEngine;
using UnityEngine.UI;

public class _EventProgress1012 : EventItem
{
	[SerializeField]
	private string targetItemId;

	[SerializeField]
	private string selectedItemId;
    void Start()
    {
		this.OnUseItemOneWay(this.targetItemId, this.selectedItemId, () =>
		{
			GameController.DisableDefaultController();
			this.AchieveProgress();
			FadeManager.instance.FadeOut(0.5f, () =>
			{
				GameController.ItemController.DeleteUniqueItem(this.targetItemId);
				GameController.EnableDefaultController();
				this.GetItem();
				FadeManager.instance.FadeIn(0.5f, () =>
				{

				});
			});
		});
	}
}
