using System.Collections.Generic;

// Once its park area (itself or a child) is parked in, everyone on the bus walks off to this stop.
public class GetOffBusNode : MissionNode
{
    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "ParkComplete");
    }

    void ParkComplete(NotificationCenter.Notification note)
    {
        if (isActive && note.sender.GetComponentInParent<GetOffBusNode>() == this)
        {
            List<DancePeople> people = BusContainer.GetSington().inbusPersons;
            foreach (DancePeople p in people)
            {
                p.transform.position = transform.position;
            }
            FindObjectOfType<BusRoadInfo>().Walk(this, people, false);
        }
    }
}
