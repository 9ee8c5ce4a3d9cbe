/*
 * Opening and closing a panel only toggles its object. SetWinInfo and SetGoodInfo write coin
 * counts and captions into the win-screen texts. ShowReward pays through Main.EarnMoney and then
 * shows the amount. ShowGitfReward only shows the amount and hands the count to the first
 * FlyRewardsDemo found. Its itemType argument is not read.
 */
using UnityEngine;
using UnityEngine.UI;

// The in-game screen: panels, texts and buttons that CarParkGameRule drives.
public class CarParkUICtrl : MonoBehaviour
{
    public TwoStateButton[] cameraButtons;
    public Image startImage;
    public Sprite startOn;
    public Sprite startOff;
    public Image enginMask;
    public Text bestTime;
    public GameObject pause;
    public GameObject win;
    public GameObject fail;
    public Button skipWalkingAnimationButton;
    public Button skipSchoolAnimationButton;
    public Button onBusButton;
    public Button offBusButton;
    public Button startBusButton;
    public GiftsCount giftsCount;
    public Text info, missionInfo, reward;
    public Text starMoney, starInfo, timeMoney, timeInfo, peopleMoney, goodMoney, goodInfo;

    /// <summary>
    /// The fraction is dropped, then minutes and seconds are padded to two digits. For example,
    /// 125.9 s gives "02:05", and 6000 s gives "100:00".
    /// </summary>
    public string GetTimeString(float seconds)
    {
        int s = (int)seconds;
        return (s / 60).ToString("00") + ":" + (s % 60).ToString("00");
    }

    public void OpenWin()
    {
        win.SetActive(true);
    }

    public void OpenFail()
    {
        fail.SetActive(true);
    }

    public void OpenPause()
    {
        pause.SetActive(true);
    }

    public void ClosePause()
    {
        pause.SetActive(false);
    }

    /// <summary>
    /// peopleCoins defaults to 0, so a caller that passes no passenger coins shows "0".
    /// </summary>
    public void SetWinInfo(int starCoins, int timeCoins, string starText, string timeText, int peopleCoins = 0)
    {
        starMoney.text = starCoins.ToString();
        timeMoney.text = timeCoins.ToString();
        starInfo.text = starText;
        timeInfo.text = timeText;
        peopleMoney.text = peopleCoins.ToString();
    }

    public void SetGoodInfo(int coins, string text)
    {
        goodMoney.text = coins.ToString();
        goodInfo.text = text;
    }

    // A checkpoint or station reward: paid at once and shown.
    public void ShowReward(int count)
    {
        Main.EarnMoney(count);
        reward.text = "+" + count;
    }

    // A gift goes through the reward animation, which pays it and counts it.
    public void ShowGitfReward(int count, int itemType)
    {
        reward.text = "+" + count;
        FindObjectOfType<FlyRewardsDemo>().AddFoodGift(count);
    }

    public void ShowInfo(string text)
    {
        info.text = text;
        info.gameObject.SetActive(true);
    }

    /// <summary>
    /// The text is set even when show is false, so it is ready when the line is shown later.
    /// </summary>
    public void ShowMissionInfo(string text, bool show)
    {
        missionInfo.text = text;
        missionInfo.gameObject.SetActive(show);
    }
}
