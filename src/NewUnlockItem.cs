using System;
using UnityEngine;
using UnityEngine.UI;

// Buy and watch-an-ad buttons of a locked shop item; the watch button pays out only after a watched ad.
public class NewUnlockItem : ZallalinComponent
{
    public Text priceText;
    public Button buyButton;
    public Button watchButton;

    private Action onWatch;

    public void SetMoneyButton(string price, Action onBuy, Action onWatch)
    {
        this.onWatch = onWatch;
        priceText.text = price;
        buyButton.onClick.RemoveAllListeners();
        buyButton.onClick.AddListener(() => onBuy());
        watchButton.onClick.RemoveAllListeners();
        watchButton.onClick.AddListener(() => ZallalinSDK.Instance().WatchRewardAd(this));
        buyButton.gameObject.SetActive(true);
        watchButton.gameObject.SetActive(true);
    }

    public void HideButton()
    {
        buyButton.gameObject.SetActive(false);
        watchButton.gameObject.SetActive(false);
    }

    public override void OnRewardAdCompleted()
    {
        onWatch();
    }
}
