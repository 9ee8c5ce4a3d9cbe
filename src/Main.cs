/*
 * Persistent game-wide singleton holding the user's save data and the shared rules for money and
 * stock. Sington creates a "Main" object on first use and keeps it across scene loads. GetUserData
 * lazily fetches the "UserData" record from GameDataEditor. EarnMoney and PayMoeny both go through
 * AdjustMoney, which refuses a spend the balance cannot cover. SellUnlockItems decrements an
 * item's stock and, recursively, the stock of its firstPurchaseUnlock item. Update opens an
 * ExitGame prefab on the back key, except in loading and in-game scenes.
 */
using System;
using UnityEngine;
using DS;
using GameDataEditor;
using DarkTonic.MasterAudio;
using FyberPlugin;

public class Main : MonoBehaviour
{
    public int nowLevel = 1;
    public bool isfirstgame = true;
    /// <summary>
    ///金币数量
    /// </summary>
    public int nowCoins;
    [SerializeField]
    private GDEUserDataData _userData;
    private static Main _Sington;

    void Awake()
    {
        GDEDataExtensions.InitGDEDataManager();
    }

    #region 关卡数据管理相关
    public GDELevelDataData GetNowLevelData(int levelIndex)
    {
        // The key is the mode prefix plus the index. For example, 3 gives "schoollevel3" in
        // school-bus mode and "level3" otherwise.
        return GDEDataExtensions.TryGetCustom<GDELevelDataData>(GetLevelDataKey(levelIndex));
    }

    public string GetLevelDataKey(int levelIndex)
    {
        return GetDataLevelKeyHead() + levelIndex;
    }

    #endregion

    public string GetDataLevelKeyHead()
    {
        return ModeInfo.GetSington().IsInSchoolBusMode ? "schoollevel" : "level";
    }
    public GDEUserDataData GetUserData()
    {
        // The record is fetched only while the cached field is empty; later calls return the
        // cached object.
        if(_userData.IsNullOrEmpty())
        {
            GDEDataExtensions.TryGetCustom("UserData", out _userData);
        }
            
        return _userData;
    }

    public static bool CheckEnoughtMoney(GDEUnLockItemData item, bool isGoldMoney = false)
    {
        return CheckEnoughtMoney(
            isGoldMoney ? item.gold : item.coin, isGoldMoney);
    }

    public static bool CheckEnoughtMoney(int count, bool isGoldMoney = false)
    {
        // Gold or coins are chosen by the flag and compared as a double against the price.
        double CurrentMoney = isGoldMoney ? Sington().GetUserData().gold : Sington().GetUserData().money;

        return CurrentMoney >= count;
    }

    public static void EarnMoney(int count, bool playSoundEffect = true, bool isGoldMoney = false)
    {
        AdjustMoney(count, playSoundEffect, isGoldMoney);
    }

    // returns fail if not enough money
    public static bool PayMoeny(GDEUnLockItemData item, bool playSoundEffect = true, bool isGoldMoney = false)
    {
        bool result = PayMoeny(isGoldMoney ? item.gold : item.coin, playSoundEffect, isGoldMoney);
        return result;
    }

    // returns fail if not enough money
    public static bool PayMoeny(int count, bool playSoundEffect = true, bool isGoldMoney = false)
    {
        return AdjustMoney(-count, playSoundEffect, isGoldMoney);
    }

    public static bool AdjustMoney(int countOffset, bool playSoundEffect, bool isGoldMoney)
    {
        // Zero or positive offsets are always applied. A negative offset applies only when the
        // balance covers it. For example, money 50 with offset -80 checks 80, fails, changes
        // nothing and returns false.
        if (countOffset >= 0 || CheckEnoughtMoney(-countOffset, isGoldMoney))
        {
            if (isGoldMoney)
                Sington().GetUserData().gold += countOffset;
            else
                Sington().GetUserData().money += countOffset;

            if (playSoundEffect)
                DarkTonic.MasterAudio.MasterAudio.PlaySound(isGoldMoney?"GoldBuy":"Buy");

            return true;
        }
        return false;
    }

    public static bool CheckUnlockItemsAvailable(GDEUnLockItemData item)
    {
        // NOTE: Hardcode
        // -1 means this item is unlimited
        if (item.goodCount == 0)
        {
            return false;
        }
        return true;
    }

    public static void SellUnlockItems<T>(T item) where T : IGDEPropertyUnLockItem
    {
        SellUnlockItems(item.unLockItem);
    }

    public static void SellUnlockItems(GDEUnLockItemData item)
    {
        if(item == null)
        {
            Debug.LogError("GDEUnLockItemData Item is null");
            return;
        }

        // -1 stock returns without any change.
        if (item.goodCount == -1)
        {
            return;
        }

        if (item.goodCount > 0)
        {
            // The count is decremented only while it is above zero.
            item.goodCount--;

            // Selling the linked item also decrements its stock, and so on along the chain.
            if(!string.IsNullOrEmpty(item.firstPurchaseUnlock))
            {
                GDEUnLockItemData firstPurchaseItem;
                GDEDataExtensions.TryGetCustom(item.firstPurchaseUnlock, out firstPurchaseItem);

                SellUnlockItems(firstPurchaseItem);
            }
        }
        else
        {
            Debug.LogError(item.Key + " --> Good have been sell out. Shouldn't be selled again");

        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The back key does nothing in the loading scene or in any scene whose name contains
            // "ingame".
            if (Application.loadedLevelName == "Loading" ||
                    Application.loadedLevelName.Contains("ingame"))
                return;

            // Looking the dialog up by name means repeated presses do not stack several copies.
            if (GameObject.Find("ExitGame") == null)
            {
                GameObject o = (Instantiate(Resources.Load("ExitGame")) as GameObject);
                o.name = "ExitGame";
            }
        }
    }

    public static Main Sington()
    {
        if (_Sington == null)
        {
            // On first call, a new GameObject named "Main" is created, marked to survive scene
            // loads and given this component.
            var go = new GameObject();
            go.name = "Main";

            DontDestroyOnLoad(go);
            _Sington = go.AddComponent<Main>();

            GDEDataExtensions.InitGDEDataManager();
            return _Sington;
        }
        else
        {
            return _Sington;
        }
    }

    public static AudioSource PlaySoundEffect(string soundName)
    {
        return SoundSetting.PlaySoundWithReturn(soundName);
    }
}
