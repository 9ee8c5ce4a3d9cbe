/*
 * SetUnlockData or SetUnlockType must run first, because they store the item and callback that the
 * button handlers use. They show each unlock button only when the item is still locked and its
 * flag is set. Coin and dollar unlocks call Main.SellUnlockItems before the callback, while an ad
 * unlock calls only the callback, from OnRewardAdCompleted. Static helpers give scene icons and
 * names and toggle objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

// Unlock buttons for one item; unlockType is a set of flags: coin 1, dollar 2, watch an ad 4, gift 8.
public class UnlockTypePanel : ZallalinComponent
{
    public Text coinText;
    public GameObject coinButton;
    public GameObject dollarButton;
    public GameObject watchButton;

    private GDEUnLockItemData item;
    private Action onUnlocked;

    /// <summary>
    /// Example: unlockType 5 (1 + 4) allows coin and ad unlocks but not dollar or gift.
    /// </summary>
    public static bool CoinUnlockAvailable(int unlockType) { return (unlockType & 1) != 0; }
    public static bool DollarUnlockAvailable(int unlockType) { return (unlockType & 2) != 0; }
    public static bool WatchUnlockAvailable(int unlockType) { return (unlockType & 4) != 0; }
    public static bool GiftUnlockAvailable(int unlockType) { return (unlockType & 8) != 0; }

    public void SetUnlockData(GDECarData data, Action onUnlocked)
    {
        // When isunlock is true the item is already unlocked, so canUnlock is false and every
        // button is hidden.
        SetUnlockType(data.unLockItem, onUnlocked, !data.isunlock);
    }

    public void SetUnlockData(GDESceneDataData data, Action onUnlocked)
    {
        SetUnlockType(data.unLockItem, onUnlocked, !data.isunlock);
    }

    public void SetUnlockType(GDEUnLockItemData item, Action onUnlocked, bool canUnlock)
    {
        this.item = item;
        this.onUnlocked = onUnlocked;
        // The coin price is written even when the coin button stays hidden.
        coinText.text = item.coin.ToString();
        coinButton.SetActive(canUnlock && CoinUnlockAvailable(item.unlockType));
        dollarButton.SetActive(canUnlock && DollarUnlockAvailable(item.unlockType));
        watchButton.SetActive(canUnlock && WatchUnlockAvailable(item.unlockType));
    }

    // PayMoeny refuses when the coins are short; nothing is unlocked then.
    public void OnCoinUnlock()
    {
        if (Main.PayMoeny(item))
        {
            Main.SellUnlockItems(item);
            onUnlocked();
        }
    }

    // Unlocks only when the billing service reports the item as bought.
    public void OnDollarUnlock()
    {
        if (ZallalinSDK.Instance().CheckRestoreItem(item.purchaseId))
        {
            Main.SellUnlockItems(item);
            onUnlocked();
        }
    }

    public void OnWatchUnlock()
    {
        ZallalinSDK.Instance().WatchRewardAd(this);
    }

    public override void OnRewardAdCompleted()
    {
        onUnlocked();
    }

    public static Sprite GetIcon(GDESceneDataData data)
    {
        // Sprites are loaded by the scene's key from a SceneIcon folder under Resources; a missing
        // sprite gives null.
        return Resources.Load<Sprite>("SceneIcon/" + data.Key);
    }

    public static string GetShowName(GDESceneDataData data)
    {
        return data.Key;
    }

    public static void ToggleOjectActive(List<GameObject> items, bool flag)
    {
        for (int i = 0; i < items.Count; i++)
        {
            items[i].SetActive(flag);
        }
    }

    public static void ToggleOjectActive<T>(T item, bool flag) where T : Component
    {
        item.gameObject.SetActive(flag);
    }
}
