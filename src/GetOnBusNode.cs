using System.Collections.Generic;

// Once its park area (itself or a child) is parked in, getInList walks onto the bus.
public class GetOnBusNode : MissionNode
{
    public List<DancePeople> getInList = new List<DancePeople>();

    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "ParkComplete");
    }

    void ParkComplete(NotificationCenter.Notification note)
    {
        if (isActive && note.sender.GetComponentInParent<GetOnBusNode>() == this)
        {
            FindObjectOfType<BusRoadInfo>().Walk(this, getInList, true);
        }
    }
}
