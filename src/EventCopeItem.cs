/*
 * Base for puzzle spots that are solved by using the currently selected inventory item. A click
 * compares that item's id with the configured one. On a match while unachieved, it runs
 * OnCopeCorrect and can consume the item. Subclasses override OnCopeCorrect for effects and call
 * the base to achieve the progress.
 */
using UnityEngine;
using System;

public abstract class EventCopeItem : EventProgress {
    /// 正解のアイテムID
    [SerializeField]
    private string CorrectItemId;

    /// アイテムを使用したら削除するか
    [SerializeField]
    private bool DeleteItemOnUsed;

    /// <summary>
    /// 所持アイテムとの紐付け
    /// </summary>
	protected void CopeItem(Action<bool> result) {
        Item item = GameController.ItemController.SelectedItem;
        if (item == null) {
            result(false);
            return;
        }

        result(IsCorrect(item.Id));
        return;
	}

    protected bool IsCorrect(string itemId) {
        // The static string.Equals compares ordinally and counts two nulls as equal.
        return string.Equals(CorrectItemId, itemId);
    }

    /// <summary>
    /// オブジェクトクリック処理
    /// </summary>
    protected override void OnClick()
    {
        this.CopeItem((result) =>
        {
            if (result) {
                // 達成済みの場合は何もしない
                if (IsAchieved == false) {
                    OnCopeCorrect();

                    // アイテム消費処理
                    if (DeleteItemOnUsed) {
                        // The selected cell is deleted only after OnCopeCorrect has run.
                        ItemCell cell = GameController.ItemController.SelectedCell;
                        GameController.ItemController.DeleteItem(cell);
                    }
                }
            }
        });
        // The base click runs whether or not the item matched.
        base.OnClick();
    }

    /// <summary>
    /// アイテム正解時の処理
    /// </summary>
    protected virtual void OnCopeCorrect() {
        if(IsAchieved == false) {
            AchieveProgress();
        }
    }
}
