// Fills the wheel scroller's cells from the chosen bus's wheels, the item nowIndex in cell 3.
public class WheelItemControl : PaintItemControl
{
    protected override CarItemsView.ItemType type
    {
        get { return CarItemsView.ItemType.wheel; }
    }
}
