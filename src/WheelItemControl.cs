using UnityEngine;

// Fills the wheel scroller's cells from the chosen bus's wheels, the item nowIndex in cell 3.
public class WheelItemControl : MonoBehaviour
{
    public int nowIndex;

    public void FreshView(bool jumpToNow)
    {
        Garage garage = Garage.single;
        if (jumpToNow)
        {
            nowIndex = garage.GetNowWheelNumber();
        }
        var items = garage.GetNowCar().wheel_list;
        var cells = garage.wheelScroller.activeCellViews;
        for (int i = 0; i < cells.Count; i++)
        {
            int k = nowIndex + i - 3;
            CarItemsView cell = cells[i] as CarItemsView;
            cell._data = k >= 0 && k < items.Count ? items[k] : null;
            cell.type = CarItemsView.ItemType.wheel;
        }
    }

    public void JumpTo(int index)
    {
        nowIndex = index;
        FreshView(false);
    }
}
