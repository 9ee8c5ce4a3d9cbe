using UnityEngine;
using System.Collections.Generic;

// Once its park area (itself or a child) is parked in, everyone on the bus walks off to this stop.
// The park area is off until the stop's turn.
public class GetOffBusNode : MissionNode
{
    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "ParkComplete");
    }

    public override void MissionInit()
    {
        base.MissionInit();
        GetOnBusNode.ToggleParkAreas(this, isActive);
    }

    public override void MissionStart()
    {
        GetOnBusNode.ToggleParkAreas(this, true);
        base.MissionStart();
    }

    void ParkComplete(NotificationCenter.Notification note)
    {
        if (isActive && note.sender.GetComponentInParent<GetOffBusNode>() == this)
        {
            // Each rider stands at a free get-off point of the stop, or at the stop itself.
            BusContainer bus = BusContainer.GetSington();
            PeoplePositions places = GetComponentInChildren<PeoplePositions>();
            List<DancePeople> people = new List<DancePeople>();
            while (bus.inbusPersons.Count > 0)
            {
                DancePeople p = bus.GetRandomInBusPerson();
                Transform place = places != null ? places.RandomGetOffPosition() : null;
                p.transform.position = (place != null ? place : transform).position;
                people.Add(p);
            }
            FindObjectOfType<BusRoadInfo>().Walk(this, people, false);
        }
    }
}
