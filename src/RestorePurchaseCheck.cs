/*
 * At Start, re-applies purchases that the SDK reports as restorable. A car whose unlock type
 * allows dollar purchase is unlocked when its purchase id is restorable, and banner and
 * interstitial ads are closed. Scenes are handled the same way. The free mode is unlocked when
 * modeBuyKey is restorable. Each section runs only when its flag is set.
 */
using UnityEngine;
using GameDataEditor;
using System.Collections.Generic;

public class RestorePurchaseCheck : MonoBehaviour
{
    /// <summary>
    /// 使用关卡解锁数据
    /// </summary>
    public bool useSceneData = false;

    /// <summary>
    /// 使用模式解锁数据
    /// </summary>
    public bool useModeData = false;

    /// <summary>
    /// 允许赠送金币购买的车辆标志
    /// </summary>
    bool giveGiftCar = false;

    List<GDECarData> carDatas = new List<GDECarData>();

    List<GDESceneDataData> sceneDatas = new List<GDESceneDataData>();

    /// <summary>
    /// 是否使用车辆数据
    /// </summary>
    public bool useCarData = true;


    /// <summary>
    /// 模式购买的Key
    /// </summary>
    public string modeBuyKey = "casual_0.99";

    private void Start()
    {
        RestorePurchase();
    }



    [ContextMenu("RestorePurchase")]
    public void RestorePurchase()
    {
        if (useCarData)
        {
            carDatas = GDEDataExtensions.GetDataList<GDECarData>();
            for (int i = 0; i < carDatas.Count; i++)
            {
                if (UnlockTypePanel.DollarUnlockAvailable(carDatas[i].unLockItem.unlockType))//使用美金购买的车辆
                {
                    if (ZallalinSDK.Instance().CheckRestoreItem(carDatas[i].unLockItem.purchaseId))//恢复购买车辆
                    {
                        carDatas[i].isunlock = true;
                        ZallalinSDK.Instance().CloseAdMobeBannerAllTheTime();
                        ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
                        // The flag persists, so gift-type cars from here on are unlocked in this
                        // pass. With cars [gift A, restored B, gift C], C is unlocked on the first
                        // call and A only on a later call.
                        giveGiftCar = true;
                    }
                }
                // This also applies to the car just restored if its type allows gift unlocks.
                if (giveGiftCar && UnlockTypePanel.GiftUnlockAvailable(carDatas[i].unLockItem.unlockType))//赠送全部的车辆解锁
                {
                    carDatas[i].isunlock = true;
                }
            }
        }

        if (useSceneData)
        {
            // Scenes only get dollar restores; the gift rule applies to cars alone.
            sceneDatas = GDEDataExtensions.GetDataList<GDESceneDataData>();
            for (int i = 0; i < sceneDatas.Count; i++)
            {
                if (UnlockTypePanel.DollarUnlockAvailable(sceneDatas[i].unLockItem.unlockType))
                {
                    if (ZallalinSDK.Instance().CheckRestoreItem(sceneDatas[i].unLockItem.purchaseId))
                    {
                        sceneDatas[i].isunlock = true;
                        ZallalinSDK.Instance().CloseAdMobeBannerAllTheTime();
                        ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
                    }
                }
            }
        }

        if (useModeData)
        {
            if (ZallalinSDK.Instance().CheckRestoreItem(modeBuyKey))
            {
                ModeInfo.GetSington().UnlockFreeMode = true;
            }
        }
    }
}
