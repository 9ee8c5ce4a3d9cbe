using UnityEngine;
using System.Collections.Generic;

// On the bus: counts the passengers served and times their walk on or off at a stop.
public class BusRoadInfo : MonoBehaviour
{
    public int totalMissionPeopleCount;
    public float walkTime = 3f;
    private MissionNode walkNode;
    private List<DancePeople> walkers;
    private bool getOn;
    private float walkLeft;

    // The node completes when the walk ends (after walkTime, or at once by SkipWalk).
    public void Walk(MissionNode node, List<DancePeople> people, bool on)
    {
        walkNode = node;
        walkers = new List<DancePeople>(people);
        getOn = on;
        walkLeft = walkTime;
        ToggleSkipButton(true);
    }

    void Update()
    {
        if (walkNode != null && (walkLeft -= Time.deltaTime) <= 0)
        {
            SkipWalk();
        }
    }

    public void SkipWalk()
    {
        if (walkNode == null)
        {
            return;
        }
        MissionNode node = walkNode;
        walkNode = null;
        ToggleSkipButton(false);
        List<DancePeople> inBus = BusContainer.GetSington().inbusPersons;
        foreach (DancePeople p in walkers)
        {
            if (p == null)
            {
                continue;
            }
            // Boarders ride hidden in the bus container; leavers show up at the stop.
            inBus.Remove(p);
            if (getOn)
            {
                inBus.Add(p);
            }
            p.gameObject.SetActive(!getOn);
            // One who leaves the bus was counted when boarding; a career station's walkers were
            // never on board.
            if (!(node is GetOffBusNode))
            {
                totalMissionPeopleCount++;
            }
        }
        node.MissionComplete();
    }

    static void ToggleSkipButton(bool flag)
    {
        if (CarParkGameRule.single != null)
        {
            CarParkGameRule.single.ToggleSkipButton(flag);
        }
    }
}
