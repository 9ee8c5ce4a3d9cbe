using UnityEngine;

// Fills the paint scroller's cells from the chosen bus's paints, the item nowIndex in cell 3.
public class PaintItemControl : MonoBehaviour
{
    public int nowIndex;

    public void FreshView(bool jumpToNow)
    {
        Garage garage = Garage.single;
        if (jumpToNow)
        {
            nowIndex = garage.GetNowPaintNumber();
        }
        var items = garage.GetNowCar().paint_list;
        var cells = garage.paintScroller.activeCellViews;
        for (int i = 0; i < cells.Count; i++)
        {
            int k = nowIndex + i - 3;
            CarItemsView cell = cells[i] as CarItemsView;
            cell._data = k >= 0 && k < items.Count ? items[k] : null;
            cell.type = CarItemsView.ItemType.paint;
        }
    }

    public void JumpTo(int index)
    {
        nowIndex = index;
        FreshView(false);
    }
}
