/*
 * Gives this spot's item when the two configured inventory items are used on each other in either
 * order. Both items are consumed and the progress is achieved.
 */
using UnityEngine;

public class _EventProgress1003 : EventItem
{
    [SerializeField]
    private string item1;

    [SerializeField]
    private string item2;

    private void Start() {
        this.OnUseItemTwoWay(item1, item2, () => {
            Debug.Log("アイテム取得");
            AchieveProgress();
            GameController.ItemController.DeleteUniqueItem(item1);
            GameController.ItemController.DeleteUniqueItem(item2);
            this.GetItem();
        });
    }
}
