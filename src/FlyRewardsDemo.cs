/*
 * Connects a FlyRewards component to concrete reward handlers. On Start it initialises the reward
 * animation types once and registers one weighted action that adds 100% gas. It registers that
 * action again on each "FreshRealMoneyOilState" notification. The money and gas reward methods
 * show a dialog first, and the dialog's callback plays a fly-to-target animation. The reward
 * itself is applied only in that animation's completion callback. ToggleOjectActive is a shared
 * helper that calls SetActive only when the object's state differs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class FlyRewardsDemo : MonoBehaviour
{
    /// <summary>
    /// Fly请求奖励行为模块
    /// </summary>
    public FlyRewards FlyRewardsAciton;

    /// <summary>
    /// 奖励对话框
    /// </summary>
    public DialogPanel_FlyReward dialog;

    /// <summary>
    /// 是否初始化了Fly行为
    /// </summary>
    private bool InitRewardFlag = false;

    /// <summary>
    /// 飞行获得动画列表
    /// </summary>
    public List<RewardAnimType> rewardTypes = new List<RewardAnimType>();

    /// <summary>
    /// 是否显示对话框
    /// </summary>
    public bool showRewardDialog = true;

    /// <summary>
    /// 对话框标题
    /// </summary>
    public string showRewardDialogTitle = "Rewarded";

    /// <summary>
    /// 初始化
    /// </summary>
    public void Start()
    {
        InitGiftRewardActions();
        // The observer is added after the first SetActionList, so later notifications rebuild the
        // same single-entry list.
        NotificationCenter.DefaultCenter.AddObserver(this, "FreshRealMoneyOilState");
    }

    /// <summary>
    /// 刷新油量更新状态
    /// </summary>
    private void FreshRealMoneyOilState()
    {
        SetActionList();
    }

    private void Update()
    {
    }

    /// <summary>
    /// 初始化能够兑换的奖励物品对象
    /// </summary>
    public void InitGetRewardAnimItems()
    {
        RewardAnimType.Init(rewardTypes);
    }


    /// <summary>
    /// 初始化奖励方式
    /// </summary>
    public void InitGiftRewardActions()
    {
        // Because of this guard, a second call returns early and RewardAnimType.Init runs at most
        // once per instance.
        if (InitRewardFlag)
        {
            return;
        }
        InitRewardFlag = true;
        InitGetRewardAnimItems();//初始化可兑换奖励模块
        SetActionList();//设置所有奖励物品方式
    }

    /// <summary>
    /// 设置奖励方式事件列表
    /// </summary>
    private void SetActionList()
    {
        List<RandomActions.ActionConfigure> actionList = new List<RandomActions.ActionConfigure>();
        // This is the only entry, so its weight of 100 covers the whole 0..1 range once the
        // weights are divided by their total.
        actionList.Add(new RandomActions.ActionConfigure(
                delegate
                {
                    AddOilPercent(100);
                }, 100));

        FlyRewardsAciton.SetActionList(actionList.ToArray());
    }

    public void temp()
    {

    }


    /// <summary>
    /// 通过飞行动画获得金钱奖励
    /// </summary>
    /// <param name="count"></param>
    public void AddMoney(int count)
    {
        // The order is: the dialog callback starts the animation, and the animation's completion
        // callback calls EarnMoney. Nothing is credited if either callback never fires.
        dialog.ShowInfo("You got <color=green>" + count + "</color> coins.", delegate
        {
            RewardAnimType.PlayRewardAnim(rewardTypes, FinalPosition.PositionType.Money, null, "+" + count, delegate
            {
                Main.EarnMoney(count);
            });
        });
    }



    public void AddGoldMoney(int count)
    {
        Debug.Log("AddGoldMoney " + count + " --> TIme " + Time.time);
    }

    /// <summary>
    /// 使用广告添加油量
    /// </summary>
    /// <param name="percent"></param>
    public void AddOilPercent(int percent)
    {
        dialog.ShowInfo("You got <color=green>" + percent + "</color> % Gas.", delegate
        {
            // For percent 100, the label reads "+ 100%".
            RewardAnimType.PlayRewardAnim(rewardTypes, FinalPosition.PositionType.Oil, null, "+ " + percent + "%", delegate
            {
                OilAdder.GetSington().WatchADsdPlayerLife(percent);
            });
        });
    }
    /// <summary>
    /// 添加关卡道具奖励
    /// </summary>
    /// <param name="num"></param>
    public void AddFoodGift(int num)
    {
        Debug.Log("AddFood " + num + " --> TIme " + Time.time);

        // Unlike money and gas, no dialog is shown here; the animation starts at once.
        RewardAnimType.PlayRewardAnim(rewardTypes, FinalPosition.PositionType.CheckPoints, null, num.ToString(), delegate
        {
            // Money rises by freeModeCheckPointReward times num, so a reward of 50 with num 2 adds
            // 100. The trigger count and the gift counter both rise by num.
            Main.Sington().GetUserData().money = Main.Sington().GetUserData().money + Main.Sington().GetUserData().freeModeCheckPointReward * num;
            FreeModeCheckPointManager.single.triggerInCount += num;
            CarParkGameRule.single.uiCtrl.giftsCount.ChangeNum(CarParkGameRule.single.uiCtrl.giftsCount.GetNume() + num);
        });
    }


    public void AddSpeed()
    {
        Debug.Log("Addspeed " + " --> TIme " + Time.time);
        CarParkGameRule.single.AddSpeed();
    }

    public void AddHpPercent(float hpPercent)
    {

    }

    public static void ToggleOjectActive<T>(T obj, bool flag) where T : Component
    {
        // Null objects are skipped, and SetActive is not called when the object is already in the
        // requested state.
        if (obj != null && (obj.gameObject.activeSelf != flag))
        {
            obj.gameObject.SetActive(flag);
        }
    }
}
