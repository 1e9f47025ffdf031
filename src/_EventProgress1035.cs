/*
 * A click with the correct item selected records progress, consumes the item, shows the key and
 * plays the animation, locking input for two seconds. On load, the key is visible only if progress
 * is already achieved.
 */
using UnityEngine;
using UnityEngine.UI;

public class _EventProgress1035 : EventAnimationObject
{
	[SerializeField]
	private string CorrectItemId;


	[SerializeField]
	private GameObject KeyObject;

	void Start()
    {
		this.KeyObject.SetActive(this.IsAchieved);
	}

    protected override void OnClick()
    {
		if (GameController.ItemController.IsSelectedItem(this.CorrectItemId)){
			this.AchieveProgress();
			GameController.ItemController.DeleteUniqueItem(this.CorrectItemId);
			this.KeyObject.SetActive(true);
			this.StartAnimation();

			GameController.DisableDefaultController();
			GameManager.instance.DelayAction(2f, () =>
			{
				GameController.EnableDefaultController();
			});
		}
		base.OnClick();
    }
}
