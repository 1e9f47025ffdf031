/// <summary>
/// Saved player settings: place, point, an integer direction, and sound and turn-animation flags.
/// </summary>
public class Settings : Entity {

    public string Place { get; set; }
    public string Point { get; set; }
    public int Direction { get; set; }
    public bool Sound { get; set; }
    public bool TurnAnimation { get; set; }
}
