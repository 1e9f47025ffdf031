/*
 * Keeps the inventory cells in step with ItemCsv's Masters list and runs the item viewer. Every
 * add or delete changes Masters, saves the CSV and refills the cells in list order, which drops
 * the selection. Cell taps work only while enabled: the first tap selects, and a second on the
 * same cell opens the viewer, which disables ObjectController until CloseItemViewer runs. Tapping
 * the viewed item reports either the selected item used on it or a plain tap.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// インベントリとアイテムビューア。A tap selects a cell, a tap on the selected cell opens the viewer.
/// </summary>
public class ItemController : MonoBehaviour {

    [SerializeField] ItemCell[] cells;
    [SerializeField] GameObject itemViewer;
    [SerializeField] Image viewerImage;
    [SerializeField] Text viewerName;
    [SerializeField] EventItemUI itemUI;

    /// 表示中のアイテムに選択中のアイテムを使った（表示中, 選択中）
    public Action<Item, Item> OnUseToItem;
    /// 表示中のアイテムをタップした
    public Action<Item> OnTapItem;

    public ItemCell SelectedCell { get; private set; }
    public bool IsEnable { get; private set; }
    private Item viewedItem;

    public Item SelectedItem {
        get { return SelectedCell == null ? null : SelectedCell.Item; }
    }

    private void Start() {
        itemUI.OnBack = CloseItemViewer;
        Array.ForEach(cells, cell => cell.OnClick = ClickCell);
        ShowCells();
    }

    public void Enable() { IsEnable = true; }
    public void Disable() { IsEnable = false; }

    public bool IsSelectedItem(string itemId) {
        return SelectedItem != null && SelectedItem.Id == itemId;
    }

    public void AddItem(Item item) {
        CsvManager.GetCsv<ItemCsv>().Masters.Add(item);
        SaveItems();
    }

    public void DeleteItem(ItemCell cell) {
        // List.Remove drops only the first entry equal to the cell's Item, while DeleteUniqueItem
        // removes every entry with the Id.
        CsvManager.GetCsv<ItemCsv>().Masters.Remove(cell.Item);
        SaveItems();
    }

    public void DeleteUniqueItem(string itemId) {
        CsvManager.GetCsv<ItemCsv>().Masters.RemoveAll(item => item.Id == itemId);
        SaveItems();
    }

    /// <summary>
    /// アイテムを表示する
    /// </summary>
    public void ShowItem(Item item, SoundType soundType) {
        SoundManager.PlaySound(soundType);
        viewedItem = item;
        viewerImage.sprite = ResourceManager.Instance.GetItemImage(item.Id);
        viewerName.text = item.Name;
        itemViewer.SetActive(true);
        GameManager.GameController.ObjectController.Disable();
    }

    /// <summary>
    /// 表示中のアイテムをタップしたときに呼び出す
    /// </summary>
    public void ClickViewedItem() {
        Item selected = SelectedItem;
        // With no selection, or with the viewed item itself selected, the tap counts as a plain
        // tap.
        if (selected != null && selected != viewedItem) {
            if (OnUseToItem != null) OnUseToItem(viewedItem, selected);
        } else if (OnTapItem != null) {
            OnTapItem(viewedItem);
        }
    }

    private void CloseItemViewer() {
        itemViewer.SetActive(false);
        viewedItem = null;
        GameManager.GameController.ObjectController.Enable();
    }

    private void ClickCell(ItemCell cell) {
        // An empty cell is ignored, which keeps SelectedCell from pointing at a cell without an
        // item.
        if (!IsEnable || cell.Item == null) return;

        if (cell == SelectedCell) {
            ShowItem(cell.Item, SoundType.ButtonTap);
        } else {
            SelectedCell = cell;
        }
    }

    private void SaveItems() {
        CsvManager.GetCsv<ItemCsv>().Save();
        ShowCells();
    }

    /// <summary>
    /// 所持アイテムをマスに並べ直す。The selection is dropped, since the items may move.
    /// </summary>
    private void ShowCells() {
        var items = CsvManager.GetCsv<ItemCsv>().Masters;
        for (int i = 0; i < cells.Length; i++) {
            cells[i].SetItem(i < items.Count ? items[i] : null);
        }
        SelectedCell = null;
    }
}
