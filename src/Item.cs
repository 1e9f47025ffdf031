/// <summary>
/// Inventory item record with a name and an integer State that Entity.Load parses from text.
/// </summary>
public class Item : Entity {

    public string Name { get; set; }
    public int State { get; set; }
}
