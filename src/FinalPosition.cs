/// <summary>
/// Declares an enum of three position kinds: money, oil and checkpoints.
/// </summary>
public class FinalPosition
{
    public enum PositionType
    {
        Money,
        Oil,
        CheckPoints
    }
}
