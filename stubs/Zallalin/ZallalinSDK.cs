// Stand-in for the Zallalin ads and billing SDK: no ad ready and nothing restorable unless a test sets it
using System.Collections.Generic;
using UnityEngine;

public class ZallalinSDK
{
    public enum InterstitialAdsType { InterstitialHeyzapAds, InterstitialHouseAd }

    static ZallalinSDK instance;
    public bool RewardAdReady;
    public HashSet<string> restorable = new HashSet<string>();

    static ZallalinSDK()
    {
        Engine.Cleared += () => instance = null;
    }

    public static ZallalinSDK Instance()
    {
        return instance ??= new ZallalinSDK();
    }

    public bool IsRewardAdReady()
    {
        return RewardAdReady;
    }

    public void WatchRewardAd(ZallalinComponent c)
    {
        if (RewardAdReady) c.OnRewardAdCompleted();
    }

    public bool CheckRestoreItem(string id)
    {
        return restorable.Contains(id);
    }

    public void CloseAdMobeBannerAllTheTime() { Debug.Log("ZallalinSDK: CloseAdMobeBannerAllTheTime"); }
    public void CloseAdMobeInterstitialAllTheTime() { Debug.Log("ZallalinSDK: CloseAdMobeInterstitialAllTheTime"); }
    public void ShowInterstitialAds(InterstitialAdsType type) { Debug.Log("ZallalinSDK: ShowInterstitialAds " + type); }
}

public class ZallalinComponent : MonoBehaviour
{
    public virtual void OnRewardAdCompleted() { }
}
