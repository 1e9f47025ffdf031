/*
 * On a fresh cope solve, shows the key and fires trigger "1". On load, if already achieved, shows
 * the key with trigger "0".
 */
using UnityEngine;

public class _EventProgress1008 : EventCopeItem
{
	[SerializeField]
	private GameObject Key;
	[SerializeField]
	private Animator keyAnimator;
	void Start()
	{
		if (this.IsAchieved){
			this.Key.SetActive(true);
			this.keyAnimator.SetTrigger("0");
		}
	}

	protected override void OnCopeCorrect()
	{
		this.Key.SetActive(true);
		this.keyAnimator.SetTrigger("1");
		base.OnCopeCorrect();
	}
}
