using System.Linq;

/// <summary>
/// 所持アイテムCSV
/// </summary>
public class ItemCsv : CsvBase<Item> {

    public ItemCsv() {
        FileName = "Item";
        Load();
    }

    public bool IsHaveItem(string itemId) {
        return Masters.Any(arg => arg.Id == itemId);
    }

    /// <summary>
    /// Clears the items in memory only; Save writes the change.
    /// </summary>
    public void DeleteAll() {
        Masters.Clear();
    }
}
