using UnityEngine;
using GameDataEditor;

// One paint or wheel cell; a click tells the Garage to put it on the bus.
public class CarItemsView : MonoBehaviour
{
    public enum ItemType { paint, wheel }

    public GDEItemData _data;
    public ItemType type;

    public void OnClick()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, type == ItemType.paint ? "ChangeColor" : "ChangeWheel");
    }
}
