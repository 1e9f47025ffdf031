/*
 * One inventory slot: SetItem stores the item and shows its image, or clears the sprite for null,
 * and a tap passes the cell to the OnClick handler that ItemController sets.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// インベントリの1マス
/// </summary>
public class ItemCell : MonoBehaviour {

    [SerializeField] Image image;
    public Item Item { get; private set; }
    public Action<ItemCell> OnClick;

    public void SetItem(Item item) {
        Item = item;
        image.sprite = item == null ? null : ResourceManager.Instance.GetItemImage(item.Id);
    }

    /// <summary>マスをタップしたときに呼び出す</summary>
    public void _OnClick() {
        if (OnClick != null) OnClick(this);
    }
}
