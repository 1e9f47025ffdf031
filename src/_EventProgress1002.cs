/// <summary>
/// Item pickup event that adds nothing of its own; it relies entirely on EventItem.
/// </summary>
public class _EventProgress1002 : EventItem
{
}
