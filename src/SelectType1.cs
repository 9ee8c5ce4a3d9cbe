/// <summary>
/// A page selector that adds nothing to PageSelect's clamped page index.
/// </summary>
public class SelectType1 : PageSelect
{
}
