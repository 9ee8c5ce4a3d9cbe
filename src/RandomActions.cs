/*
 * Picks and runs UnityEvents at random by weight. SetActionList turns the weights into consecutive
 * normalised slices, and GetRandomActionListIndex returns the slice that contains a roll between 0
 * and 1. A firstRewardAction with positive weight takes the place of the random pick on the first
 * invocation. When onlyFirstRandomReward is set, a PlayerPrefs flag limits it to once across
 * sessions. An index equal to actionList.Count stands for that first action, so
 * GetAvailableActionIndex can choose an index that InvokeTargetAction runs later.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Linq;
using DarkTonic.MasterAudio;
using GameDataEditor;

public class RandomActions : MonoBehaviour
{
    /// <summary>
    /// 只会进行一次随机行为
    /// </summary>
    public bool onlyFirstRandomReward = true;

    /// <summary>
    /// 只执行一次随机行为保存的key值
    /// </summary>
    public string firstRandomRewardPrefsKey = "firstRandomReward";

    /// <summary>
    /// 初始化时的行为
    /// </summary>
    public ActionConfigure firstRewardAction = new ActionConfigure();

    /// <summary>
    /// 随机范围事件列表
    /// </summary>
    public List<ActionConfigure> actionList = new List<ActionConfigure>();

    /// <summary>
    /// 均衡随机范围比例集合
    /// </summary>
    public List<Vector3> actionRateList = new List<Vector3>();

    protected virtual void Start()
    {
        // A list filled in the inspector is turned into slices at Start; an empty list is left as
        // it is.
        if (actionList.Count != 0)
        {
            SetActionList(actionList.ToArray());
        }
    }

    /// <summary>
    /// 添加一个随机行为到事件列表
    /// </summary>
    /// <param name="action"></param>
    /// <param name="weight"></param>
    public void AddActionList(UnityAction action, float weight)
    {
        actionList.Add(new ActionConfigure(action, weight));
        // The whole slice list is rebuilt from a copy of actionList, which survives the clearing
        // inside SetActionList.
        SetActionList(actionList.ToArray());
    }

    /// <summary>
    /// 设置行为事件列表
    /// </summary>
    /// <param name="actions"></param>
    public void SetActionList(params ActionConfigure[] actions)
    {
        actionRateList.Clear();
        actionList.Clear();
        float current = 0;
        for (int i = 0; i < actions.Length; i++)
        {

            // With weights 1 and 3 the slices are (0,1,1) and (1,4,3), which become (0,0.25,0.25)
            // and (0.25,1,0.75) after division by the total of 4.
            Vector3 v3 = new Vector3(current, current + actions[i].weight, actions[i].weight);
            current += actions[i].weight;
            actionRateList.Add(v3);
            actionList.Add(actions[i]);
        }
        for (int i = 0; i < actionRateList.Count; i++)
        {
            // With a total weight of 0 this divides 0 by 0, the resulting NaN values fail every
            // comparison, and picks return -1.
            actionRateList[i] = actionRateList[i] / current;
        }
    }

    /// <summary>
    /// 获取随机的行为索引
    /// </summary>
    /// <returns></returns>
    public int GetRandomActionListIndex()
    {
        // Unity's float Random.Range can return exactly 1. That value fails every "roll < y" test
        // below, so the method returns -1.
        float roll = UnityEngine.Random.Range(0.0f, 1.0f);
        for (int i = 0; i < actionRateList.Count; i++)
        {
            Vector3 slice = actionRateList[i];
            // Slices are half-open [x,y), so in the example above a roll of exactly 0.25 picks the
            // second slice.
            if (slice.x <= roll)
            {
                if (roll < slice.y)
                {
                    return i;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// 执行随机行为
    /// </summary>
    public virtual void InvokeRandomAction()
    {

        // Weight is set to 0 before the flag is checked, so this path is tried at most once per
        // instance, and later calls go to the random pick.
        if (firstRewardAction.weight > 0)
        {
            firstRewardAction.weight = 0;
            // When onlyFirstRandomReward is false, the stored flag is ignored and the first action
            // still fires once per instance.
            if (!onlyFirstRandomReward || PlayerPrefs.GetInt(firstRandomRewardPrefsKey, 0) == 0)
            {
                PlayerPrefs.SetInt(firstRandomRewardPrefsKey, 1);
                firstRewardAction.action.Invoke();
                Debug.Log(firstRandomRewardPrefsKey, gameObject);
                return;
            }
        }
        int index = GetRandomActionListIndex();
        Debug.Log("Random Action Index " + index + " --> Time  " + Time.time);

        // A result of -1 only logs an error and runs nothing.
        if (index != -1)
        {
            UnityEvent unityEvent = actionList[index].action;
            if (unityEvent != null)
            {
                unityEvent.Invoke();
            }
        }
        else
        {
            Debug.LogError("Null Action", gameObject);
        }
    }

    /// <summary>
    /// 获取今天可以执行的随机行为索引
    /// </summary>
    /// <returns></returns>
    public int GetAvailableActionIndex()
    {
        int index = -1;
        // Weight is not cleared here, so this call only peeks; the first action is used up in
        // InvokeTargetAction.
        if (firstRewardAction.weight > 0)
        {
            if (!onlyFirstRandomReward || PlayerPrefs.GetInt(firstRandomRewardPrefsKey, 0) == 0)
            {
                // One past the last list index, standing for firstRewardAction.
                index = actionList.Count;
            }
        }
        if (index == -1)
        {
            index = GetRandomActionListIndex();
        }
        Debug.Log("GetAvailableActionIndex " + index + " --> Time  " + Time.time);
        return index;
    }

    /// <summary>
    /// 执行固定行为
    /// </summary>
    /// <param name="actionIndex"></param>
    public virtual void InvokeTargetAction(int actionIndex)
    {
        // Valid indexes run from 0 to actionList.Count inclusive, and anything outside falls back
        // to a random action.
        if (actionIndex < 0 || actionIndex > actionList.Count)
        {
            Debug.LogError("unavailable index " + actionIndex + " --> Use InvokeRandomAction", gameObject);
            InvokeRandomAction();
            return;
        }
        if (actionIndex == actionList.Count)
        {
            firstRewardAction.weight = 0;
            // If the flag is already set, this only logs an error; the first action still runs and
            // the flag is written again.
            if (onlyFirstRandomReward && PlayerPrefs.GetInt(firstRandomRewardPrefsKey, 0) != 0)
            {
                Debug.LogError("First Reward Action is unavailable now", gameObject);
            }
            PlayerPrefs.SetInt(firstRandomRewardPrefsKey, 1);
            firstRewardAction.action.Invoke();
            Debug.Log(firstRandomRewardPrefsKey, gameObject);
            return;
        }

        Debug.Log("InvokeTargetAction Index " + actionIndex + " --> Time  " + Time.time);

        UnityEvent unityEvent = actionList[actionIndex].action;
        if (unityEvent != null)
        {
            unityEvent.Invoke();
        }
        else
        {
            Debug.LogError("Null Action", gameObject);
        }
    }


    public static void PlayRewardAnim(int count, Text rewardValueText, GetRewardAnim anim, System.Action rewardValueAction)
    {
        GetRewardAnim.PlayRewardAnim(count, rewardValueText, anim, rewardValueAction);
    }

    /// <summary>
    /// 随机行为配置类
    /// </summary>
    [System.Serializable]
    public class ActionConfigure
    {

        /// <summary>
        /// 权重
        /// </summary>
        public float weight = 0;
        /// <summary>
        /// 行为事件
        /// </summary>
        public UnityEvent action = new UnityEvent();

        public ActionConfigure()
        {

        }
        public ActionConfigure(UnityAction action, float weight)
        {
            this.weight = weight;
            // A null action leaves the event with no listeners, so invoking it does nothing.
            this.action.RemoveAllListeners();
            if (action != null)
            {
                this.action.AddListener(action);
            }
        }
    }
}
