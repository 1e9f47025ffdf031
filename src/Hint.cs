/// <summary>
/// Hint record with a Text property, filled from string pairs by Entity.Load.
/// </summary>
public class Hint : Entity {

    public string Text { get; set; }
}
