using System.Collections.Generic;

// A career station: once parkAre is parked in, getOutList walks off; completing it pays the
// station and shows the next missions.
public class GetOnAndOffBusNode : MissionNode
{
    public ParkArea parkAre;
    public List<DancePeople> getOutList = new List<DancePeople>();

    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "ParkComplete");
    }

    void ParkComplete(NotificationCenter.Notification note)
    {
        if (isActive && note.sender == parkAre)
        {
            FindObjectOfType<BusRoadInfo>().Walk(this, getOutList, false);
        }
    }

    public override void MissionComplete()
    {
        base.MissionComplete();
        CarParkGameRule.single.ShowNextMissions();
    }
}
