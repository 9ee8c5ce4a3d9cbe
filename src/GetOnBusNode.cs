using System.Collections.Generic;

// Once its park area (itself or a child) is parked in, getInList walks onto the bus.
public class GetOnBusNode : MissionNode
{
    public List<DancePeople> getInList = new List<DancePeople>();

    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "ParkComplete");
    }

    // A stop's park areas stay off until its turn, as a career station's does.
    public override void MissionInit()
    {
        base.MissionInit();
        ToggleParkAreas(this, isActive);
    }

    public override void MissionStart()
    {
        ToggleParkAreas(this, true);
        base.MissionStart();
    }

    public static void ToggleParkAreas(MissionNode stop, bool flag)
    {
        foreach (ParkArea area in stop.GetComponentsInChildren<ParkArea>(true))
        {
            UnlockTypePanel.ToggleOjectActive(area, flag);
        }
    }

    void ParkComplete(NotificationCenter.Notification note)
    {
        if (isActive && note.sender.GetComponentInParent<GetOnBusNode>() == this)
        {
            FindObjectOfType<BusRoadInfo>().Walk(this, getInList, true);
        }
    }
}
