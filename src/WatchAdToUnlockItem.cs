using UnityEngine;

// The info window offering to unlock an item by watching an ad.
public class WatchAdToUnlockItem : MonoBehaviour
{
    public static void CloseInfo()
    {
        WatchAdToUnlockItem info = FindObjectOfType<WatchAdToUnlockItem>();
        if (info)
        {
            info.gameObject.SetActive(false);
        }
    }
}
