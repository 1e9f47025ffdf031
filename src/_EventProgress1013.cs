/*
 * Tapping the target item removes it, grants this item and records progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class _EventProgress1013 : EventItem
{
	[SerializeField]
	private string targetItemId;
    void Start()
    {
		this.OnTapItem(this.targetItemId, () =>
		{
			GameController.ItemController.DeleteUniqueItem(this.targetItemId);
			this.GetItem();
			this.AchieveProgress();
		});
    }
}
