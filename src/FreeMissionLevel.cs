/*
 * Keeps a rotating set of passenger pickup nodes shown around the level and starts the one nearest
 * the player's car. Init collects the child nodes into passagerPointList and shows a first batch.
 * Each later ShowNextMissions call retires the node at a position into the short preMissions
 * history. When too few nodes remain shown, it draws a new, spaced-out batch from nodes that are
 * neither shown nor recent. Update only looks at currentShowItems, so a node must be in that list
 * to start.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
public class FreeMissionLevel : MonoBehaviour
{
    public Transform player;
    public GetOnAndOffBusNode currentNearstShowOne;

    public int maxShowCount = 10;
    public int showNewMissionInterval = 3;
    public int minMissionPositionDistance = 100;
    public bool keepPreShows = true;
    public List<GetOnAndOffBusNode> currentShowItems = new List<GetOnAndOffBusNode>();

    /// <summary>
    /// Length of the preMissions history. With 1, a retired node stays out of new batches until the
    /// next retirement pushes it out; zero disables the history.
    /// </summary>
    public int cullPreMissionCount =1;
    public List<GetOnAndOffBusNode> preMissions = new List<GetOnAndOffBusNode>();

    public List<GetOnAndOffBusNode> passagerPointList = new List<GetOnAndOffBusNode>();

    public int currentFinishCount;

    public GetOnAndOffBusNode missionNodePrefab;
    [GameDataEditor.ReadOnly]
    [SerializeField]
    GetOnAndOffBusNode lastOneMission;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // The car is looked up lazily because it may not exist yet; until it does, no node is
        // started.
        if (player == null && CarParkGameRule.single != null && CarParkGameRule.single.userCar != null)
        {
            player = CarParkGameRule.single.userCar.transform;
        }
        currentNearstShowOne = null;
        if (player == null)
        {
            return;

        }
        var nearstIndex = GetNearstOneIndex(player.position, currentShowItems);
        if (nearstIndex != -1)
        {
            currentNearstShowOne = currentShowItems[nearstIndex];
        }
        // isActive keeps MissionStart from being called again on a node that is already running.
        if (currentNearstShowOne != null&& !currentNearstShowOne.isActive)
        {
            currentNearstShowOne.MissionStart();
        }
    }

    [ContextMenu("Init")]
    public void Init()
    {
        currentFinishCount = 0;
        GetItems();
        ShowNextMissions();
    }
   [ContextMenu("ShowNextMissions")]
    public void ShowNextMissions()
    {
        this.ShowNextMissions(lastOneMission != null? lastOneMission.transform.position:Vector3.zero, lastOneMission!=null);
    }
    public void ShowNextMissions(Vector3 carPosition,bool cullPreOne)
    {
        if (!this.keepPreShows)
        {
            this.currentShowItems.Clear();

        }
        int index = 0;
        // The node nearest carPosition is treated as the one just finished: it leaves the shown
        // list, enters the bounded history and is counted.
        if (cullPreOne)
        {
            index = this.GetNearstOneIndex(carPosition);
            this.lastOneMission = this.passagerPointList[index];
            this.currentShowItems.Remove(this.lastOneMission);
            if (cullPreMissionCount > 0)
            {
                preMissions.Add(this.passagerPointList[index]);
                if (preMissions.Count > cullPreMissionCount)
                {
                    preMissions.RemoveAt(0);
                }
            }
            this.currentFinishCount++;
        }

        // Refill when nothing is shown, or when fewer than maxShowCount minus
        // showNewMissionInterval remain; with 10 and 3, that means once fewer than 7 remain. With
        // maxShowCount zero or less, the list refills only when empty.
        if (this.currentShowItems.Count == 0 || (maxShowCount > 0&&maxShowCount - showNewMissionInterval > this.currentShowItems.Count))
        {
            var newShowItems = new List<GetOnAndOffBusNode>();

            for (int i = 0; i < this.passagerPointList.Count; i++)
            {
                // Nodes are taken greedily in list order. Spacing is checked only against nodes
                // already picked for this batch, and the first pick always passes because an empty
                // batch yields float.MaxValue.
                if (!preMissions.Contains(this.passagerPointList[i]) &&!this.currentShowItems.Contains(this.passagerPointList[i])
                    &&GetNearstOneDistance(this.passagerPointList[i], newShowItems) > minMissionPositionDistance)
                {
                    newShowItems.Add(this.passagerPointList[i]);
                }
            }

         
            // The cap counts the new batch alone, not nodes still shown; surplus nodes are hidden
            // before they are dropped.
            if (maxShowCount > 0)
            {
                while (newShowItems.Count > maxShowCount)
                {
                    // Any element can be dropped.
                    index = UnityEngine.Random.Range(0, newShowItems.Count);
                    GetOnAndOffBusNode item = newShowItems[index];
                    UnlockTypePanel.ToggleOjectActive(item, false);
                    newShowItems.RemoveAt(index);
                }
            }


            for (int i = 0; i < newShowItems.Count; i++)
            {
                GetOnAndOffBusNode item = newShowItems[i];
                ToggleOjectActive(ref item, true);

                // The item is passed by ref because a completed node is replaced by a fresh prefab
                // instance, and both lists must hold the new object.
                passagerPointList[passagerPointList.IndexOf(newShowItems[i])] = item;
                // passagerPointList is patched while newShowItems[i] still holds the old
                // reference, so IndexOf finds the right slot.
                newShowItems[i] = item;
            }

            // Points still shown stay in the list beside the new ones.
            currentShowItems.AddRange(newShowItems);
        }
    }   

    public int GetNearstOneIndex(Vector3 worldPosition)
    {
        return GetNearstOneIndex(worldPosition, passagerPointList);
    }


    [ContextMenu("GetItems")]
    public void GetItems()
    {
        this.currentShowItems.Clear();
        this.preMissions.Clear();
        this.passagerPointList.Clear();
        this.passagerPointList.AddRange(this.GetComponentsInChildren<GetOnAndOffBusNode>());
    }





    /// <summary>
    /// Enabling a completed node swaps it for a fresh prefab instance returned through item. On
    /// enable, parkAre is switched on 0.1 s later in scaled time; it is read first so the delayed
    /// call keeps that object.
    /// </summary>
    public void ToggleOjectActive(ref GetOnAndOffBusNode item, bool flag)
    {
        if (flag && item.isComplete)
        {
           item = ReplaceMissionNode(item, this.missionNodePrefab);
   
        }
        else
        {
            UnlockTypePanel.ToggleOjectActive(item, flag);
        }
        if (flag)
        {
            var parkArea = item.parkAre;

            DG.Tweening.DOVirtual.DelayedCall(0.1f, () =>
            {
                UnlockTypePanel.ToggleOjectActive(parkArea, flag);

            }, false);
        }
    }


    static float GetNearstOneDistance<T>(T item, List<T> list) where T : Component
    {
        return GetNearstOneDistance(item.transform.position, list, item);
 
    }
    static float GetNearstOneDistance<T>(Vector3 worldPosition, List<T> list, T exceptItem) where T : Component
    {
        float minDis = 0;
        GetNearstOneIndex(worldPosition, list, exceptItem, out minDis);
        return minDis;

    }

    static int GetNearstOneIndex<T>(Vector3 worldPosition, List<T> list, T exceptItem = null) where T : Component
    {
        float minDis = 0;
        return GetNearstOneIndex(worldPosition, list, exceptItem, out minDis);
    }
    /// <summary>
    /// Skips null entries and exceptItem; the strict comparison keeps the earliest index on ties.
    /// Returns -1, with minDistance at float.MaxValue, when nothing qualifies.
    /// </summary>
    static int GetNearstOneIndex<T>(Vector3 worldPosition, List<T> list, T exceptItem, out float minDistance) where T : Component
    {
        minDistance = float.MaxValue;
        int index = -1;
        Vector3 tempVector;

        for (int i = 0; i < list.Count; i++)
        {
            
            if (list[i] == null || list[i] == exceptItem)
            {
                continue;
            }
            tempVector = worldPosition - list[i].transform.position;
            if (tempVector.magnitude < minDistance)
            {
                index = i;
                minDistance = tempVector.magnitude;
            }
        }
        return index;
    }


    /// <summary>
    /// The copy takes old's world pose, sibling slot and local scale. Then old and its getOutList
    /// objects are destroyed; Unity defers the destruction to the end of the frame.
    /// </summary>
    public GetOnAndOffBusNode ReplaceMissionNode(GetOnAndOffBusNode old,GetOnAndOffBusNode prefab)
    {
        GetOnAndOffBusNode newNode = Instantiate(prefab, old.transform.position, old.transform.rotation) as GetOnAndOffBusNode;
        newNode.transform.parent = old.transform.parent;
        newNode.transform.SetSiblingIndex(old.transform.GetSiblingIndex());
        newNode.transform.localScale = old.transform.localScale;
     
        for (int i = 0; i < old.getOutList.Count; i++)
        {
            if (old.getOutList[i] != null)
            {
                Destroy(old.getOutList[i].gameObject);
            }
        }
        Destroy(old.gameObject);

        return newNode;
    }
}
