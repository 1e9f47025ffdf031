/*
 * A click locks input, fires animator trigger "1" and fades out over two seconds. It then enables
 * the result view and fades back in over one second.
 */
using UnityEngine;
using UnityEngine.UI;


///<summary>
///全てのイベントが終わったらstageの画面は使用できなくする。
/// </summary>
public class _EventProgress1036 : EventProgress
{
	[SerializeField]
	private Animator animator;


    protected override void OnClick()
    {
		GameController.DisableDefaultController();
		this.animator.SetTrigger("1");

		FadeManager.instance.FadeOut(2f, () =>
		{
			GameController.ResultViewController.Enable();
			FadeManager.instance.FadeIn(1f, () =>
				{
				});
		});

		base.OnClick();
    }
}
