/*
 * Base for spots that hand the player an inventory item. Enabling builds the Item from the
 * serialized id and name, and can hide its objects until a linked view spot opens. The first click
 * while unachieved adds the item, shows it with the get-item sound and achieves the progress.
 * Handlers stored under the key item are deleted once the item is taken.
 */
using System;
using UnityEngine;
public abstract class EventItem : EventProgress {
    // 取得できるアイテム
    [SerializeField]
    protected string ItemId;
    [SerializeField]
    protected string ItemName;
    [SerializeField]
    protected bool HideOnInvisible;
    protected Item item;

    /// <summary>
    /// アイテムの取得
    /// </summary>
    public virtual void GetItem() {
        // ObjectHandleを削除
        this.DeleteObjectHandlersFromKey("item");

        // アイテムスポットで入手
        this.AddItemAndOpenItemViewer();
    }

    /// <summary>
    /// アイテム入手
    /// </summary>
    public virtual void AddItemAndOpenItemViewer() {
        this.AddItemAndOpenItemViewer(null);
    }

    public virtual void AddItemAndOpenItemViewer(Action closeEvent) {
        ItemController controller = GameController.ItemController;

        // アイテム情報追加
        controller.AddItem(item);

        // アイテムの表示
        controller.ShowItem(item, SoundType.GetItem);
    }

    /// <summary>
    /// アイテム処理
    /// </summary>
    protected override void OnEnable()
    {
        // アイテム取得済み&&ObjectHandleが残っている
        if(IsAchieved && objectHandlers.Length != 0)
        {
            // The else branch also runs when the progress is achieved but no handlers remain, so
            // the item is rebuilt in that case too.
            this.DeleteObjectHandlersFromKey("item");
        }
        else
        {
            // アイテム情報初期化
            item = new Item();
            item.Id = ItemId;
            item.Name = ItemName;
            item.State = 0;

            // アイテム出現設定
            if(HideOnInvisible) {
                // The list is fetched once here and captured by both callbacks below. They toggle
                // visibility only while the item has not been taken.
                var items = this.GetObjectHandlersFromKey("item");
                items.ForEach(obj => obj.gameObject.SetActive(false));

                // 紐付けスポット起動時にオブジェクトの表示を行う
                this.AddEventOnSpotEnable(() => {
                    if (IsAchieved == false) {
                        items.ForEach(obj => obj.gameObject.SetActive(true));
                    }
                });

                // 紐付けスポット停止時にオブジェクトの非表示を行う
                this.AddEventOnSpotDisable(() => {
                    if (IsAchieved == false) {
                        items.ForEach(obj => obj.gameObject.SetActive(false));
                    }
                });
            }
        }

        base.OnEnable();
    }

    /// <summary>
    /// クリック時処理
    /// </summary>
    protected override void OnClick() {
        if(IsAchieved == false)
        {
            // AchieveProgress defers its marking, so the item is added before the achievement is
            // recorded.
            GetItem();
            AchieveProgress();
        }
        base.OnClick();
    }

}
