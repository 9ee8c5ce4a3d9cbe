/*
 * Tests the mission, parking and passenger components by building GameObjects with small factory
 * helpers, driving them through Engine frames, queued random rolls and SendMessage trigger calls,
 * and then asserting on their state. Each test begins with Engine.Reset. Make, Area, Bus and Data
 * build a plain component, a park area with its triggers and progress bar, a Player-tagged bus
 * collider, and one prefab node entry. Notifications are observed through Listener, which records
 * every sender that reaches it, so tests can check both who was notified and in what order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Records the sender of each MissionComplete or ParkComplete notification it receives, which
    /// lets a test assert both which observer was reached and the order of the calls.
    /// </summary>
    public class Listener : MonoBehaviour
    {
        public List<Component> heard = new List<Component>();
        void MissionComplete(NotificationCenter.Notification note) { heard.Add(note.sender); }
        void ParkComplete(NotificationCenter.Notification note) { heard.Add(note.sender); }
        /// <summary>
        /// Ping takes no notification, so it records the listener itself; the post test reads this
        /// entry to show that a parameterless method is still invoked.
        /// </summary>
        void Ping() { heard.Add(this); }
    }

    /// <summary>
    /// SetParent with false keeps the local transform, so x is a local offset; with a null parent
    /// the object is a root and x is also its world x.
    /// </summary>
    static T Make<T>(string name, Transform parent = null, float x = 0) where T : Component
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, 0, 0);
        return g.AddComponent<T>();
    }

    // A park area: four side triggers, a center and its progress bar.
    static ParkArea Area(Transform parent = null)
    {
        var area = Make<ParkArea>("area", parent);
        // Four side triggers; the parking test hits Sides[2] to show that touching any side resets
        // the timer.
        area.Sides = Enumerable.Range(0, 4).Select(i => Make<ParkTriger>("side", area.transform)).ToArray();
        area.center = Make<ParkTriger>("center", area.transform);
        var info = Make<ParkInfo>("info", area.transform);
        // The progress bar is an Image on the info object, and the area keeps that same object as
        // parkinfo.
        info.bar = info.gameObject.AddComponent<UnityEngine.UI.Image>();
        area.parkinfo = info.gameObject;
        return area;
    }

    // The bus: a rigidbody carrying BusRoadInfo, with a body collider tagged Player.
    static Collider Bus()
    {
        // The rigidbody and BusRoadInfo sit on the parent and the collider on a child, so tests
        // reach both through GetComponentInParent on the returned collider.
        var bus = Make<Rigidbody>("bus");
        bus.gameObject.AddComponent<BusRoadInfo>();
        var body = Make<BoxCollider>("body", bus.transform);
        // The triggers in these tests react to this collider, and it is tagged Player.
        body.tag = "Player";
        return body;
    }

    /// <summary>
    /// The path is used both as the node name and as the resource key registered with
    /// Engine.AddResource. A depth of 1 nests the node under the previous depth-0 node, z is its
    /// local position along the road, and ex holds named field values to set.
    /// </summary>
    static EasyPrefabNodeData Data(string path, int depth, float z, params EasyPrefabsStringData[] ex)
    {
        return new EasyPrefabNodeData { name = path, depth = depth, position = new Vector3(0, 0, z), scale = Vector3.one, exData = ex.ToList() };
    }

    [Fact]
    public void Career_ShowsAtMostMaxShowCountSpacedPoints_AndCullsTheFinishedOne()
    {
        Engine.Reset();
        var level = Make<FreeMissionLevel>("career");
        level.maxShowCount = 2;
        level.minMissionPositionDistance = 100;
        // Points sit at x 0, 50, 200 and 400. With a minimum spacing of 100, the point at 50 is
        // only 50 from the one at 0 and is never shown.
        var points = new[] { 0, 50, 200, 400 }.Select(x => Make<GetOnAndOffBusNode>("p", level.transform, x)).ToList();
        // The single queued roll of 0 decides which of the three spaced points is dropped to meet
        // maxShowCount 2.
        Engine.QueueRandom(0);
        level.Init();
        // 50 is too close to 0; of 0, 200 and 400 the random pick drops the first.
        Assert.Equal(new[] { points[2], points[3] }, level.currentShowItems);
        Assert.False(points[0].gameObject.activeSelf);
        // A bus at x 210 is 10 from the point at 200. That point counts as finished, moves to
        // preMissions and raises the finish count to 1.
        level.ShowNextMissions(new Vector3(210, 0, 0), true);
        Assert.Equal(new[] { points[3] }, level.currentShowItems);
        Assert.Equal(new[] { points[2] }, level.preMissions);
        Assert.Equal(1, level.currentFinishCount);

        // A finished point shown again is a fresh copy, which both lists hold.
        level.missionNodePrefab = Make<GetOnAndOffBusNode>("prefab");
        // Both shown points are marked complete before the bus reaches 400, so the refill has only
        // finished points to reuse and must copy them from missionNodePrefab.
        points[2].isComplete = points[3].isComplete = true;
        level.ShowNextMissions(new Vector3(400, 0, 0), true);
        var copy = level.passagerPointList[2];
        Assert.NotSame(points[2], copy);
        Assert.Equal(new[] { points[0], copy }, level.currentShowItems);
        // Reaching the copy at 200 finishes it in turn: it becomes the only preMission, and
        // points[0] is left shown.
        level.ShowNextMissions(new Vector3(200, 0, 0), true);
        Assert.Equal(new[] { copy }, level.preMissions);
        Assert.Equal(new[] { points[0] }, level.currentShowItems);

        // A refill below maxShowCount - showNewMissionInterval keeps the points still shown.
        level.maxShowCount = 3;
        level.showNewMissionInterval = 1;
        // One shown point is below 3 − 1 = 2, so a refill with false adds points[1] and the entry
        // at passagerPointList[3] while keeping points[0].
        level.ShowNextMissions(Vector3.zero, false);
        Assert.Equal(new[] { points[0], points[1], level.passagerPointList[3] }, level.currentShowItems);
    }

    [Fact]
    public void MissionTree_NextBackAndJumpStartTheRightSibling()
    {
        Engine.Reset();
        var root = new GameObject("root").transform;
        // Three sibling nodes under one root, in index order a, b, c; jumps are resolved by
        // sibling index.
        var n = new[] { "a", "b", "c" }.Select(s => Make<MissionNode>(s, root)).ToArray();
        // With the default jump type, completing a starts the next sibling, b.
        n[0].MissionComplete();
        Assert.True(n[0].isComplete && n[1].isActive);
        // BACK makes b's completion restart the previous sibling, a.
        n[1].jumpType = MissionNode.JumpType.BACK;
        n[1].MissionComplete();
        Assert.True(n[0].isActive);
        // JUMP with JumpTo 2 starts the sibling at index 2 (c), and the test expects a and b both
        // to end inactive.
        n[0].jumpType = MissionNode.JumpType.JUMP;
        n[0].JumpTo = 2;
        n[0].MissionComplete();
        Assert.True(n[2].isActive);
        Assert.False(n[0].isActive || n[1].isActive);
    }

    [Fact]
    public void MissionTree_ParentStartsFirstKidOrAllWhenParallel_KidCanCompleteIt()
    {
        Engine.Reset();
        var parent = Make<MissionNode>("parent");
        // A parent with useJump off, so its own completion starts no sibling.
        parent.isParent = true;
        parent.useJump = false;
        var a = Make<MissionNode>("a", parent.transform);
        var b = Make<MissionNode>("b", parent.transform);
        // With isParallel off, starting the parent activates only its first child.
        parent.MissionStart();
        Assert.True(a.isActive);
        Assert.False(b.isActive);
        // Setting isParallel and starting again activates every child, so b becomes active as
        // well.
        parent.isParallel = true;
        parent.MissionStart();
        Assert.True(b.isActive);
        // A child with isCompleteParent finishes its parent when it completes; useJump off keeps
        // it from starting a sibling.
        a.isCompleteParent = true;
        a.useJump = false;
        a.MissionComplete();
        Assert.True(parent.isComplete);
    }

    [Fact]
    public void ExData_RoundTripsRegisteredValues()
    {
        Engine.Reset();
        var a = Make<MissionNode>("stop");
        a.jumpType = MissionNode.JumpType.JUMP;
        a.JumpTo = 3;
        a.isParent = true;
        // GetExData writes the node's values into dataList. SetExData on another node restores
        // them, name included, so b ends up named "stop".
        a.GetExData();
        var b = Make<MissionNode>("other");
        b.SetExData(a.dataList);
        Assert.Equal(("stop", MissionNode.JumpType.JUMP, 3, true), (b.name, b.jumpType, b.JumpTo, b.isParent));
    }

    [Fact]
    public void PostNode_PostsToLiveObserversWithAMatchingMethod_ThenCompletes()
    {
        Engine.Reset();
        var post = Make<PostNotificationNode>("post", new GameObject("root").transform);
        post.notificationMessage = "MissionComplete";
        var heard = Make<Listener>("heard");
        var gone = Make<Listener>("gone");
        var deaf = Make<ParkTriger>("deaf");
        // All three register for MissionComplete. deaf is a ParkTriger, and the test name says
        // only live observers with a matching method are called.
        foreach (var o in new Component[] { gone, deaf, heard })
        {
            NotificationCenter.DefaultCenter.AddObserver(o, "MissionComplete");
        }
        // gone is destroyed before anything is posted, and the final assertion expects it never
        // heard the notification.
        Object.Destroy(gone.gameObject);
        // With no aSender set, the post node itself is the sender, which gives the first entry in
        // heard; the node completes as soon as it starts.
        post.MissionStart();
        Assert.True(post.isComplete);
        // Setting aSender replaces the sender, so the second start adds deaf rather than post.
        post.aSender = deaf;
        post.MissionStart();
        Assert.Equal(new Component[] { post, deaf }, heard.heard);
        Assert.Empty(gone.heard);
        // A method without a parameter is called without the notification.
        NotificationCenter.DefaultCenter.AddObserver(heard, "Ping");
        NotificationCenter.DefaultCenter.PostNotification(post, "Ping");
        Assert.Equal(heard, heard.heard.Last());
    }

    [Fact]
    public void Parking_StillForCompleteTimeCompletes_SideHitOrSpeedResetsTheTimer()
    {
        Engine.Reset();
        var area = Area();
        var bus = Bus();
        var body = bus.GetComponentInParent<Rigidbody>();
        var heard = Make<Listener>("heard");
        NotificationCenter.DefaultCenter.AddObserver(heard, "ParkComplete");
        // The bus enters the center while at rest, and one 0.3 s frame raises the park timer to
        // 0.3.
        area.center.SendMessage("OnTriggerEnter", bus);
        Engine.Frame(0.3f);
        Assert.Equal(0.3f, area.time, 3);
        // Touching a side resets the timer to 0 and keeps it at 0 while the contact lasts.
        area.Sides[2].SendMessage("OnTriggerEnter", bus);
        Engine.Frame(0.3f);
        Assert.Equal(0, area.time);
        area.Sides[2].SendMessage("OnTriggerExit", bus);
        // Once the side is left, a horizontal speed of 0.1 still counts as moving, so the timer
        // stays at 0.
        body.velocity = new Vector3(0, 0, 0.1f);
        Engine.Frame(0.3f);
        Assert.Equal(0, area.time);
        body.velocity = new Vector3(0, 5, 0); // bouncing up and down still counts as stopped
        // Two 0.3 s frames, 0.6 s of stillness in total, complete the park. Progress becomes 1,
        // and exactly one ParkComplete is posted with the area as sender.
        Engine.Frame(0.3f);
        Engine.Frame(0.3f);
        Assert.True(area.succeed);
        Assert.Equal(1, area.progress);
        Assert.Equal(area, heard.heard.Single());
    }

    [Fact]
    public void Passengers_PlacesAreGivenOnce_OneContainer_HandsUpOncePerVisit()
    {
        Engine.Reset();
        var places = Make<PeoplePositions>("places");
        var spot = new GameObject("spot").transform;
        places.emptyGetInPosition.Add(spot);
        // The first frame runs Start, which is expected to hide each registered get-in spot.
        Engine.Frame(0.1f);
        Assert.False(spot.gameObject.activeSelf);
        // A spot is handed out once and then recorded as used, so with one spot the second request
        // returns null.
        Assert.Equal(spot, places.RandomGetInPosition());
        Assert.Null(places.RandomGetInPosition());
        Assert.Equal(spot, places.usedGetInPositionList.Single());

        var container = BusContainer.GetSington();
        Assert.Same(container, BusContainer.GetSington());
        // Under Unity's == a destroyed object compares equal to null, so this expects a second
        // BusContainer not to survive alongside the singleton.
        Assert.True(Make<BusContainer>("second") == null);
        var stop = Make<GetOnBusNode>("stop");
        stop.getInList.AddRange(new[] { "a", "b", "c" }.Select(s => Make<DancePeople>(s)));
        container.inbusPersons.AddRange(stop.getInList);
        // The highest roll picks the last one.
        Engine.QueueRandom(0.99f);
        Assert.Equal(stop.getInList[2], container.GetRandomInBusPerson());
        Assert.Equal(2, container.inbusPersons.Count);

        var animators = stop.getInList.Select(p => p.gameObject.AddComponent<Animator>()).ToArray();
        var hands = Make<HandUP>("hands");
        hands.getOnBusNode = stop;
        var bus = Bus();
        // With 0.99 queued, the bus entering makes the first two people trigger HandUp and the
        // third none.
        Engine.QueueRandom(0.99f);
        hands.SendMessage("OnTriggerEnter", bus);
        Assert.Equal(new[] { "HandUp", "HandUp", null }, animators.Select(a => a.lastTrigger));
        animators[0].lastTrigger = null;
        // A second enter without an exit in between raises no hand; after an exit, the next enter
        // raises it again.
        hands.SendMessage("OnTriggerEnter", bus);
        Assert.Null(animators[0].lastTrigger);
        hands.SendMessage("OnTriggerExit", bus);
        hands.SendMessage("OnTriggerEnter", bus);
        Assert.Equal("HandUp", animators[0].lastTrigger);
    }

    [Fact]
    public void Level_BuiltFromNodeData_StopsOpenInTurnCountEachPassengerOnceAndEndWithMissionComplete()
    {
        Engine.Reset();
        var stopPrefab = Make<GetOnBusNode>("stop");
        stopPrefab.getInList.Add(Make<DancePeople>("kid", stopPrefab.transform));
        var places = Make<PeoplePositions>("places");
        places.emptyGetOffPosition.Add(Make<BoxCollider>("spot", places.transform, 3).transform);
        // Each node path is registered as a resource so the level can instantiate its prefabs by
        // name.
        Engine.AddResource("Node/Stop", stopPrefab.gameObject);
        Engine.AddResource("Node/Drop", Make<GetOffBusNode>("drop").gameObject);
        Engine.AddResource("Node/Places", places.gameObject);
        Engine.AddResource("Node/Area", Area().gameObject);
        Engine.AddResource("Node/End", Make<PostNotificationNode>("end").gameObject);
        var level = Make<EasyPrefabNode>("level");
        level.nodeList.Add(Data("Node/Stop", 0, 10));
        // The area at depth 1 and local z 5 goes under the stop at z 10, so its world z is 15.
        level.nodeList.Add(Data("Node/Area", 1, 5));
        level.nodeList.Add(Data("Node/Drop", 0, 30));
        level.nodeList.Add(Data("Node/Area", 1, 0));
        // These nest under the drop-off at z 30; the get-off spot's local x of 3 later puts the
        // kid at (3, 0, 30).
        level.nodeList.Add(Data("Node/Places", 1, 0));
        // The end node's notificationMessage is set by field name and type from ex-data rather
        // than from the prefab.
        level.nodeList.Add(Data("Node/End", 0, 0, new EasyPrefabsStringData { Name = "notificationMessage", type = "System.String", value = "MissionComplete" }));
        var heard = Make<Listener>("heard");
        NotificationCenter.DefaultCenter.AddObserver(heard, "MissionComplete");
        Engine.Frame(0.1f); // AutoCreat: Start builds the level and starts its first node

        var stop = level.GetComponentInChildren<GetOnBusNode>();
        var areas = level.GetComponentsInChildren<ParkArea>(true);
        var end = level.GetComponentInChildren<PostNotificationNode>();
        Assert.Equal(stop.transform, areas[0].transform.parent);
        Assert.Equal(15, areas[0].transform.position.z);
        Assert.Equal(level.transform, end.transform.parent);
        Assert.Equal("MissionComplete", end.notificationMessage);
        Assert.True(stop.isActive);
        // From its Start on, the drop-off's area stays off until its turn.
        Engine.Frame(0.1f);
        Assert.False(areas[1].gameObject.activeSelf);

        var bus = Bus();
        var info = bus.GetComponentInParent<BusRoadInfo>();
        // Two 0.3 s frames park the bus at the stop, but the stop waits until the kid has walked
        // aboard.
        areas[0].center.SendMessage("OnTriggerEnter", bus);
        Engine.Frame(0.3f);
        Engine.Frame(0.3f); // parked: the kid starts walking to the bus
        Assert.False(stop.isComplete);
        // A 3 s frame finishes the walk. The kid is hidden and placed in the container, counted
        // once, and the drop-off area is switched on.
        Engine.Frame(3);
        var kid = stop.getInList.Single();
        Assert.False(kid.gameObject.activeSelf);
        Assert.Equal(kid, BusContainer.GetSington().inbusPersons.Single());
        Assert.Equal(1, info.totalMissionPeopleCount);
        Assert.True(areas[1].gameObject.activeSelf);

        areas[1].center.SendMessage("OnTriggerEnter", bus);
        Engine.Frame(0.3f);
        Engine.Frame(0.3f);
        // SkipWalk ends the get-off walk at once instead of waiting for frames.
        info.SkipWalk();
        // The kid gets off at the stop's get-off point and is not counted again.
        Assert.True(kid.gameObject.activeSelf);
        Assert.Equal(new Vector3(3, 0, 30), kid.transform.position);
        Assert.Empty(BusContainer.GetSington().inbusPersons);
        Assert.Equal(1, info.totalMissionPeopleCount);
        Assert.Equal(end, heard.heard.Single());
    }

    [Fact]
    public void DropOff_RidersWalkOffToTheStop_SkipWalkEndsTheWalkAtOnce()
    {
        Engine.Reset();
        // The drop-off sits at x 20 under a route root, with its own park area as a child.
        var drop = Make<GetOffBusNode>("drop", new GameObject("route").transform, 20);
        var area = Area(drop.transform);
        var rider = Make<DancePeople>("rider");
        // The rider starts hidden and already inside the container, as if it had boarded earlier.
        rider.gameObject.SetActive(false);
        BusContainer.GetSington().inbusPersons.Add(rider);
        var bus = Bus();
        var info = bus.GetComponentInParent<BusRoadInfo>();
        drop.MissionStart();
        area.center.SendMessage("OnTriggerEnter", bus);
        Engine.Frame(0.3f);
        Engine.Frame(0.3f);
        // SkipWalk ends the walk at once, completing the drop. The rider reappears at the node's x
        // of 20, and the container is emptied.
        info.SkipWalk();
        Assert.True(drop.isComplete);
        Assert.True(rider.gameObject.activeSelf);
        Assert.Equal(20, rider.transform.position.x);
        Assert.Empty(BusContainer.GetSington().inbusPersons);
    }
}
