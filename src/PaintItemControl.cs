/*
 * Paint and wheel views share this code; the type property decides which garage list, current
 * number and scroller are used.
 */
using UnityEngine;

// Fills the paint (or, as WheelItemControl, wheel) scroller's cells from the chosen bus's items,
// the item nowIndex in cell 3.
public class PaintItemControl : MonoBehaviour
{
    public int nowIndex;

    protected virtual CarItemsView.ItemType type
    {
        get { return CarItemsView.ItemType.paint; }
    }

    public void FreshView(bool jumpToNow)
    {
        Garage garage = Garage.single;
        bool paint = type == CarItemsView.ItemType.paint;
        if (jumpToNow)
        {
            nowIndex = paint ? garage.GetNowPaintNumber() : garage.GetNowWheelNumber();
        }
        var items = paint ? garage.GetNowCar().paint_list : garage.GetNowCar().wheel_list;
        var cells = (paint ? garage.paintScroller : garage.wheelScroller).activeCellViews;
        for (int i = 0; i < cells.Count; i++)
        {
            // Cell i shows item nowIndex + i - 3: with nowIndex 5, cell 0 shows item 2 and cell 3
            // shows item 5. Indices outside the list leave the cell with null data.
            int k = nowIndex + i - 3;
            CarItemsView cell = cells[i] as CarItemsView;
            cell._data = k >= 0 && k < items.Count ? items[k] : null;
            cell.type = type;
        }
    }

    public void JumpTo(int index)
    {
        // Only the index changes here; passing false keeps FreshView from resetting it to the
        // garage's current item.
        nowIndex = index;
        FreshView(false);
    }
}
