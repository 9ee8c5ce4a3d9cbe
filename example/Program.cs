/*
 * Plays one normal-mode level through the engine and logs how it ends. The helpers build each
 * prefab under an inactive root and register it with Engine under a resource path. The level
 * prefab then lists start, stop and finish nodes by those paths, with each node's extra data. Next
 * the in-game scene is built, its UI fields are filled by reflection, and the whole scene is
 * activated. A loop advances 0.02 s frames, drives the bus to the stop's park center and simulates
 * entering it. It ends when the rule reports a win and the win buttons show, or after 5000 frames.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using eeGames.Widget;

// The start: the engine's part for one level (prefabs, the in-game scene, frames) and a driver.
Engine.Reset();
// The player picked the normal mode (a new player starts in school-bus mode).
ModeInfo.GetSington().IsInSchoolBusMode = false;

// Prefabs. Each is built asleep and registered, so only its copies come alive.
GameObject bus = Go("Bus");
bus.AddComponent<RCCCarControllerV2>();
bus.AddComponent<Rigidbody>();
bus.AddComponent<BusRoadInfo>();
bus.AddComponent<CarMachineCtrl>();
bus.AddComponent<NosControl>();
// The collider is on a child named Body, so the trigger call in the loop finds it through
// GetComponentInChildren.
Add<BoxCollider>("Body", bus.transform);
// The resource path ends in the user's current car key.
Prefab("Bus/" + Main.Sington().GetUserData().nowcar, bus);

GetOnBusNode stop = Go("Stop").AddComponent<GetOnBusNode>();
for (int i = 0; i < 2; i++)
{
    // Both passengers are children of the stop, so every copy of the stop carries them along.
    stop.getInList.Add(Add<DancePeople>("Passenger" + i, stop.transform));
}
ParkArea area = Add<ParkArea>("ParkArea", stop.transform);
area.center = Add<ParkTriger>("Center", area.transform);
area.Sides = new ParkTriger[4];
for (int i = 0; i < 4; i++)
{
    area.Sides[i] = Add<ParkTriger>("Side" + i, area.transform);
}
area.parkinfo = Go("ParkInfo");
area.parkinfo.AddComponent<ParkInfo>().bar = area.parkinfo.AddComponent<Image>();
Prefab("UI/ParkInfo", area.parkinfo);
Prefab("Node/Stop", stop.gameObject);
Prefab("Node/Start", Go("Start").AddComponent<SetCarPositionNode>().gameObject);
Prefab("Node/Finish", Go("Finish").AddComponent<PostNotificationNode>().gameObject);

EasyPrefabNode level = Go("Level1").AddComponent<EasyPrefabNode>();
level.nodeList.Add(Node("Node/Start", Vector3.zero));
// LoadAsset sets local positions, so this stop sits 40 units along z from the level root. The
// name/value pair becomes one string field of extra data.
level.nodeList.Add(Node("Node/Stop", new Vector3(0, 0, 40), "nodeName", "BusStop"));
level.nodeList.Add(Node("Node/Finish", Vector3.zero, "nodeName", "Finish", "notificationMessage", "MissionComplete"));
Prefab("Level/Level1", level.gameObject);

// The in-game scene, woken at once when complete, as a scene load does.
GameObject root = Go("InGame");
CarParkGameRule rule = Add<CarParkGameRule>("GameRule", root.transform);
CarParkUICtrl ui = rule.uiCtrl = Add<CarParkUICtrl>("Canvas", root.transform);
// Every public Text, Button or Image field of CarParkUICtrl gets its own child, named after the
// field. The win-screen texts read in the final logs exist only because of this step.
foreach (var f in typeof(CarParkUICtrl).GetFields())
{
    if (f.FieldType == typeof(Text) || f.FieldType == typeof(Button) || f.FieldType == typeof(Image))
    {
        f.SetValue(ui, Go(f.Name, ui.transform).AddComponent(f.FieldType));
    }
}
// A panel is inactive on its own, so it stays hidden after the root is activated.
ui.pause = Panel("Pause", ui.transform);
ui.fail = Panel("Fail", ui.transform);
ui.win = Panel("Win", ui.transform);
foreach (string n in new[] { "winOver", "Star1", "Star2", "Star3" })
{
    Add<UITween>(n, ui.win.transform);
}
// Kept for the loop condition. It is active in the hierarchy only once the win panel above it is
// open.
GameObject winButtons = Add<UITween>("winOverButton", ui.win.transform).gameObject;
rule.blackPanel = Add<Image>("BlackPanel", ui.transform);
rule.blackPanel.gameObject.AddComponent<CanvasGroup>();
rule.levelText = Add<Text>("LevelText", ui.transform);
rule.freeModeUnLockTip = Panel("FreeModeTip", ui.transform);

// These names must match the follow-data entries added just below.
rule.cameraList = new[] { "CarBack", "FristCamera" };
rule.followCamera = Add<SmoothFollow>("FollowCamera", root.transform);
foreach (string n in rule.cameraList)
{
    rule.followCamera.followDatas.Add(new SmoothFollow.FollowData { name = n });
}
InGameMission mission = rule.ingameMission = Add<InGameMission>("Mission", ui.transform);
// Three goals and three stars, matching the three goal times that InGameMission shows.
mission.goals = new Text[3];
mission.stars = new GameObject[3];
for (int i = 0; i < 3; i++)
{
    mission.goals[i] = Add<Text>("Goal" + i, mission.transform);
    mission.stars[i] = Go("GoalStar" + i, mission.transform);
}
rule.arrow = Add<MissionArrow>("Arrow", root.transform);
rule.arrow.arrowRenderer = rule.arrow.gameObject.AddComponent<MeshRenderer>();
// Activating the complete scene at once means no component wakes before its references are set.
root.SetActive(true);

// Read before the first frame, so the last log shows what the level paid.
int coins = Main.Sington().GetUserData().money;
Engine.Frame(0.02f);
Transform car = rule.userCar.transform;
Rigidbody body = car.GetComponent<Rigidbody>();
ParkArea park = Object.FindObjectOfType<ParkArea>();
Vector3 spot = park.center.transform.position;
float shown = 0;
bool parked = false;
// 5000 frames of 0.02 s cap the run at 100 s of game time.
for (int n = 0; n < 5000 && !(rule.isWin && winButtons.activeInHierarchy); n++)
{
    // Drive at 10 units a second to the parking spot, then stop inside its center trigger.
    if (!parked)
    {
        // A step of 0.2 per 0.02 s frame is 10 units a second. For example, 40 units take 200
        // frames, or 4 s.
        car.position = Vector3.MoveTowards(car.position, spot, 0.2f);
        body.velocity = car.forward * 10;
        // MoveTowards returns the target itself once it is within the step, so exact equality is
        // reached.
        if (car.position == spot)
        {
            body.velocity = Vector3.zero;
            // Stands in for the physics trigger, passing the bus body's collider.
            park.center.SendMessage("OnTriggerEnter", car.GetComponentInChildren<BoxCollider>());
            parked = true;
            Debug.Log("== Bus stopped in the parking area, " + rule.time.ToString("0.0") + " s left");
        }
    }
    Engine.Frame(0.02f);
    // Logs a change only on every fifth frame, except on success, so the final value is always
    // shown.
    if (park.progress != shown && (n % 5 == 0 || park.succeed))
    {
        shown = park.progress;
        Debug.Log("== Parking progress " + (int)(shown * 100) + "%");
    }
}

Debug.Log("== Level " + rule.level + (rule.isWin ? " won" : " not won") + " with " + (int)rule.time + " s left, "
    + BusContainer.GetSington().inbusPersons.Count + " passengers on board");
Debug.Log("== Stars: " + rule.nowLevelData.nowStars + " of 3");
Debug.Log("== Win screen: stars +" + ui.starMoney.text + " (" + ui.starInfo.text + "), time +" + ui.timeMoney.text
    + " (" + ui.timeInfo.text + "), passengers +" + ui.peopleMoney.text);
Debug.Log("== Coins: " + coins + " before, " + Main.Sington().GetUserData().money + " after");
Debug.Log("== Level 2 unlocked: " + Main.Sington().GetNowLevelData(2).isunlock);

// A root object is made inactive so nothing wakes while it is built.
GameObject Go(string name, Transform parent = null)
{
    GameObject g = new GameObject(name);
    if (parent == null)
    {
        // A root stays inactive until Prefab or the caller activates it.
        g.SetActive(false);
    }
    else
    {
        // Passing false keeps the zero local position, so the child sits at its parent's origin.
        g.transform.SetParent(parent, false);
    }
    return g;
}

T Add<T>(string name, Transform parent) where T : Component
{
    return Go(name, parent).AddComponent<T>();
}

GameObject Panel(string name, Transform parent)
{
    GameObject g = Go(name, parent);
    g.SetActive(false);
    return g;
}

void Prefab(string path, GameObject g)
{
    // Registered while still inactive and activated only afterwards.
    Engine.AddResource(path, g);
    g.SetActive(true);
}

// A level node; ex holds field name/value pairs of the node's saved extra data.
EasyPrefabNodeData Node(string name, Vector3 position, params string[] ex)
{
    var d = new EasyPrefabNodeData { name = name, position = position, scale = Vector3.one, exData = new List<EasyPrefabsStringData>() };
    // ex must hold an even count: each name at i takes its value from i + 1.
    for (int i = 0; i < ex.Length; i += 2)
    {
        d.exData.Add(new EasyPrefabsStringData { Name = ex[i], type = "System.String", value = ex[i + 1] });
    }
    return d;
}
