/*
 * Rewarded-ad button with two visual states. Update polls the SDK's ad readiness every frame and
 * swaps availableObject and noAvailableObject only when readiness changes. A click starts the ad
 * when one is ready and otherwise fires onNoAvailable. OnRewardAdCompleted checks readiness again
 * and then invokes OnReward.
 */
using UnityEngine;
using System;
using UnityEngine.Events;


public class WatchAdWitchTwoStates_FlyReward : ZallalinComponent
{
    public bool adStateFlag = false;
    public GameObject availableObject = null;
    public GameObject noAvailableObject = null;
    /// <summary>
    /// Awake runs SetAdState while adStateFlag is still false, which shows the not-available state
    /// and sets this to false before the first poll.
    /// </summary>
    public bool preAdStateFalg = true;

    [Serializable]
    public class WatchAdButton : UnityEvent
    {
    }

    public WatchAdButton onNoAvailable = new WatchAdButton();
    public WatchAdButton OnReward = new WatchAdButton();

    private void Awake()
    {
        SetAdState();
    }

    private void Update()
    {
        CheckVidwoAdPreloadState();
    }

    [ContextMenu("CheckVidwoAdPreloadState")]
    public void CheckVidwoAdPreloadState()
    {
        adStateFlag = ZallalinSDK.Instance().IsRewardAdReady();
        // Comparing with the previous state avoids calling SetActive every frame.
        if (preAdStateFalg != adStateFlag)
        {
            SetAdState();
        }
    }

    [ContextMenu("SetAdState")]
    public void SetAdState()
    {
        if (availableObject != null)
        {
            availableObject.gameObject.SetActive(adStateFlag);
        }

        if (noAvailableObject != null)
        {
            noAvailableObject.gameObject.SetActive(!adStateFlag);
        }
        // Records the shown state so CheckVidwoAdPreloadState can detect the next change.
        preAdStateFalg = adStateFlag;
    }

    public void OnClickWatchVideo()
    {
        if (adStateFlag)
        {
            ZallalinSDK.Instance().WatchRewardAd(this);
        }
        else if(onNoAvailable != null)
        {
            onNoAvailable.Invoke();
        }
    }

    public override void OnRewardAdCompleted()
    {
        // Readiness is rechecked before OnReward runs, so the button's state is updated after the
        // ad has been used.
        CheckVidwoAdPreloadState();
        if (OnReward != null)
        {
            OnReward.Invoke();
        }
    }
}
