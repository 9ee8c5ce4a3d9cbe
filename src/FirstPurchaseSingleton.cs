using UnityEngine;
using GameDataEditor;

// The first-purchase offer; its button shows while the offer's unlock item is still in stock.
public class FirstPurchaseSingleton : MonoBehaviour
{
    public static FirstPurchaseSingleton instance;
    public string itemKey = "FirstPurchase";

    void Awake()
    {
        instance = this;
    }

    public bool CheckButtonState()
    {
        GDEUnLockItemData item;
        GDEDataExtensions.TryGetCustom(itemKey, out item);
        return Main.CheckUnlockItemsAvailable(item);
    }
}
