/// <summary>
/// A RandomActions subclass that adds no members of its own.
/// </summary>
public class FlyRewards : RandomActions
{
}
