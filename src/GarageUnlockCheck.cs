/*
 * Drives four "available" badges in the garage: paint, tyre, upgrade and buy car. FreshState reads
 * the user's coins and the current car. It shows a badge when some locked item could be unlocked
 * now, either with coins (the unlock type allows coins and money covers the cost) or with a reward
 * ad (an ad is ready and the type allows watching). The paint, tyre and upgrade badges also
 * require the current car to be unlocked. Update counts freshLeftTime down and calls FreshState
 * when it reaches zero, and FreshState resets the timer, so refreshes repeat every freshInterval
 * seconds.
 */
using UnityEngine;
using GameDataEditor;
using System.Collections.Generic;

public class GarageUnlockCheck : MonoBehaviour
{
    public Garage targetGarage = null;
    public GameObject paintUnlockAvailable = null;
    public GameObject tyreUnlockAvailable = null;
    public GameObject upgradeAvailable = null;
    public GameObject buyCarAvailable = null;
    public float freshInterval = 0.2f;
    /// <summary>
    /// Starting at 0 triggers a refresh on the first Update: 0 &gt;= 0 passes, subtracting
    /// deltaTime goes below zero, and FreshState runs.
    /// </summary>
    public float freshLeftTime = 0;

    public GDEUserDataData userData=null;
    public GDECarData preCarData=null;
    /// <summary>
    /// Holds -1 until the first refresh.
    /// </summary>
    public int preCoinCount = -1;

    public void FreshState()
    {
        freshLeftTime = freshInterval;
        userData = Main.Sington().GetUserData();
        preCarData = targetGarage.GetNowCar();
        preCoinCount = userData.money;
        paintUnlockAvailable.SetActive(CheckItemsUnlock(preCarData.paint_list, preCoinCount) && preCarData.isunlock);
        tyreUnlockAvailable.SetActive(CheckItemsUnlock(preCarData.wheel_list, preCoinCount) && preCarData.isunlock);
        upgradeAvailable.SetActive(CheckUpgrade(preCarData, preCoinCount) && preCarData.isunlock);
        buyCarAvailable.SetActive(CheckBuyCar(targetGarage.cars, preCoinCount));
    }

    /// <summary>
    /// 检查能否升级
    /// </summary>
    /// <param name="targetCar"></param>
    /// <param name="coinCount"></param>
    /// <returns></returns>
    public bool CheckUpgrade(GDECarData targetCar, int coinCount)
    {
        bool flag = false;
        // Level 5 allows no upgrade, and upgrades have no ad path. For example, a car at level 3
        // with an upgrade cost of 500 and 600 coins returns true.
        if (targetCar.nowLevel != 5)
        {
            if (CoinUnlockAvailable(coinCount, targetCar.upgradeItem))
            {
                flag = true;
            }
        }
        return flag;
    }

    /// <summary>
    /// 检查能否购买
    /// </summary>
    /// <param name="carList"></param>
    /// <param name="coinCount"></param>
    /// <returns></returns>
    public bool CheckBuyCar(List<GDECarData> carList, int coinCount)
    {
        return CheckItemsUnlock(carList, coinCount);
    }

    /// <summary>
    /// 检查能否解锁道具
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="itemList"></param>
    /// <param name="coinCount"></param>
    /// <returns></returns>
    private bool CheckItemsUnlock<T>(List<T> itemList, int coinCount) where T : IGDEPropertyIsunlock, IGDEPropertyUnLockItem
    {
        // Ad readiness is read once and shared by every item in the loop.
        bool rewardAdReady = ZallalinSDK.Instance().IsRewardAdReady();
        bool flag = false;
        for (int i = 0; i<itemList.Count; i++)
        {
            // Unlocked items are skipped. The loop keeps going after a match, so the result is
            // true if any locked item qualifies, and false for an empty list.
            if (!itemList[i].isunlock)
            {
                if (CoinUnlockAvailable(coinCount, itemList[i]) || WatchUnlockAvailable(rewardAdReady, itemList[i]))
                {
                    flag = true;
                }
            }
        }
        return flag;
    }

    private bool WatchUnlockAvailable<T>(bool rewardAdReady, T item) where T : IGDEPropertyUnLockItem
    {
        return rewardAdReady && UnlockTypePanel.WatchUnlockAvailable(item.unLockItem.unlockType);
    }

    private bool CoinUnlockAvailable<T>(int coinCount, T item) where T : IGDEPropertyUnLockItem
    {
        return CoinUnlockAvailable(coinCount, item.unLockItem);
    }

    private bool CoinUnlockAvailable(int coinCount, GDEUnLockItemData unLockItem)
    {
        // Both conditions must hold, so a cost of 300 with 250 coins returns false even when the
        // type allows coins.
        return UnlockTypePanel.CoinUnlockAvailable(unLockItem.unlockType) && coinCount >= unLockItem.coin;
    }

    void Start()
    {

    }

    void Update()
    {
        if (freshLeftTime >= 0)
        {
            freshLeftTime -= Time.deltaTime;
            if (freshLeftTime <= 0)
            {
                FreshState();
            }
        }
    }
}
