/*
 * On click while unsolved, locks the default controller and opens a cryptex UI. A correct code
 * records progress at once, then after one second restores control, hides the UI and switches the
 * window on. Closing only restores control and hides the UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class _EventProgress1010 : EventProgress
{
	[SerializeField]
	private GameObject progressUI;
	[SerializeField]
	private Cryptex cryptex;

	[SerializeField]
	private EventSwitch window;

	void Start()
	{	
		this.cryptex.onCorrect = () =>
		{
			this.cryptex.IsEnable = false;
			this.AchieveProgress();
			GameManager.instance.DelayAction(1f, () =>
			{
				GameController.EnableDefaultController();
				this.progressUI.SetActive(false);
				this.window.On();
			});
		};

		this.cryptex.onClose = () =>
		{
			GameController.EnableDefaultController();
			this.progressUI.SetActive(false);
			this.cryptex.IsEnable = false;
		};
	}

	protected override void OnClick()
	{
		// The activeSelf check keeps repeated clicks from reopening a UI that is already open.
		if (!this.IsAchieved && !this.progressUI.activeSelf)
		{
			GameController.DisableDefaultController();
			this.progressUI.SetActive(true);
			this.cryptex.IsEnable = true;
		}
		base.OnClick();
	}
}
