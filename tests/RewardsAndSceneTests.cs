/*
 * Tests the reward, rewarded-ad button, road and level builder, touch control, walking and scene
 * effect components. Each test resets Engine, builds objects with Add, and then drives them with
 * timed frames, queued random rolls, pointer events and SendMessage calls. At and Rgb turn
 * coordinates into pointer events and colours into vectors, so Near and Run from InGameTests can
 * compare and advance them. Several tests read or change shared static state, such as User money
 * and oil, CnInputManager axes, the ad SDK instance and NotificationCenter, so the Reset at the
 * top of each test comes before any other step.
 */
using System.Collections.Generic;
using System.Linq;
using CnControls;
using GameDataEditor;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Xunit;
using static InGameTests;

public class RewardsAndSceneTests
{
    /// <summary>
    /// The active state is set before the component is added, so an inactive object lets a test
    /// wire fields before Unity wakes the component on SetActive(true).
    /// </summary>
    static T Add<T>(string name = "o", bool active = true) where T : Component
    {
        var g = new GameObject(name);
        g.SetActive(active);
        return g.AddComponent<T>();
    }

    static PointerEventData At(float x, float y)
    {
        // Only the position is filled in; the event system is null.
        return new PointerEventData(null) { position = new Vector2(x, y) };
    }

    static Vector3 Rgb(Color c)
    {
        return new Vector3(c.r, c.g, c.b);
    }

    // 22 weighted random rewards
    [Fact]
    public void RandomActions_WeightsOneAndThreePickTheSecondForHalf()
    {
        Engine.Reset();
        int a = 0, b = 0;
        var r = Add<RandomActions>();
        r.AddActionList(() => a++, 1);
        r.AddActionList(() => b++, 3);
        Engine.QueueRandom(0.5f);
        r.InvokeRandomAction();
        Assert.Equal((0, 1), (a, b));
    }

    [Fact]
    public void RandomActions_FirstRewardRunsOncePerPrefsKey()
    {
        Engine.Reset();
        int a = 0, first = 0;
        // Two separate instances both run their first reward on the first call. It fires only once
        // across them (first = 1), and the other three calls run the normal action (a = 3).
        for (int i = 0; i < 2; i++)
        {
            var r = Add<RandomActions>();
            r.firstRewardAction = new RandomActions.ActionConfigure(() => first++, 1);
            r.SetActionList(new RandomActions.ActionConfigure(() => a++, 1));
            r.InvokeRandomAction();
            r.InvokeRandomAction();
        }
        Assert.Equal((1, 3), (first, a));
    }

    /// <summary>
    /// A money reward is wired to an animation and its value text. The first frame runs Start,
    /// after which the test expects the animation hidden.
    /// </summary>
    FlyRewardsDemo Demo(out DialogPanel_FlyReward dialog, out GetRewardAnim anim, out Text value)
    {
        var d = Add<FlyRewardsDemo>("demo");
        d.FlyRewardsAciton = d.gameObject.AddComponent<FlyRewards>();
        d.dialog = dialog = Add<DialogPanel_FlyReward>("dialog");
        dialog.infoText = dialog.gameObject.AddComponent<Text>();
        anim = Add<GetRewardAnim>("anim");
        value = anim.gameObject.AddComponent<Text>();
        d.rewardTypes.Add(new RewardAnimType { type = FinalPosition.PositionType.Money, anim = anim, valueText = value });
        Engine.Frame(0.1f);
        return d;
    }

    [Fact]
    public void FlyRewardsDemo_AddMoneyPaysOnlyAfterDialogAndAnimation()
    {
        Engine.Reset();
        var d = Demo(out var dialog, out var anim, out var value);
        Assert.False(anim.gameObject.activeSelf);
        int money = User.money;
        // AddMoney only fills the dialog text; two seconds later the money is still unchanged.
        d.AddMoney(50);
        Assert.Equal("You got <color=green>50</color> coins.", dialog.infoText.text);
        Engine.Frame(2f);
        Assert.Equal(money, User.money);
        // Closing the dialog shows the animation with "+50". The money arrives after 1 s of
        // animation, not at 0.5 s, and then both the dialog and the animation are hidden.
        dialog.Close();
        Assert.True(anim.gameObject.activeSelf);
        Assert.Equal("+50", value.text);
        Engine.Frame(0.5f);
        Assert.Equal(money, User.money);
        Engine.Frame(0.5f);
        Assert.Equal(money + 50, User.money);
        Assert.False(dialog.gameObject.activeSelf || anim.gameObject.activeSelf);
    }

    [Fact]
    public void FlyRewardsDemo_OilRewardAddsAShareOfAFullTankNeverAboveFull()
    {
        Engine.Reset();
        var d = Demo(out var dialog, out _, out _);
        User.gameOil = 30;
        // The random reward changes the oil only when the dialog closes, and it leaves a tank of
        // 30 at 100, the full level.
        d.FlyRewardsAciton.InvokeRandomAction();
        Assert.Equal(30, User.gameOil);
        dialog.Close();
        Assert.Equal(100, User.gameOil);
        User.gameOil = 20;
        // Half of a full tank of 100 is 50, so a tank of 20 ends at 70.
        d.AddOilPercent(50);
        dialog.Close();
        Assert.Equal(70, User.gameOil);
    }

    // 24 rewarded-ad button
    [Fact]
    public void WatchAdButton_NoAdCallsOnNoAvailableAndAReadyAdRewards()
    {
        Engine.Reset();
        // The button is created inactive so its state objects and listeners exist before it wakes.
        var b = Add<WatchAdWitchTwoStates_FlyReward>("b", false);
        var yes = b.availableObject = new GameObject("yes");
        var no = b.noAvailableObject = new GameObject("no");
        int none = 0, reward = 0;
        b.onNoAvailable.AddListener(() => none++);
        b.OnReward.AddListener(() => reward++);
        b.gameObject.SetActive(true);
        // With no rewarded ad ready, the no-ad object shows and a click calls onNoAvailable.
        Engine.Frame(0.1f);
        Assert.True(no.activeSelf && !yes.activeSelf);
        b.OnClickWatchVideo();
        Assert.Equal((1, 0), (none, reward));
        // After the SDK reports an ad ready, one frame swaps the objects and a click rewards.
        ZallalinSDK.Instance().RewardAdReady = true;
        Engine.Frame(0.1f);
        Assert.True(yes.activeSelf && !no.activeSelf);
        b.OnClickWatchVideo();
        Assert.Equal((1, 1), (none, reward));
    }

    // 25 road and level builders
    static GameObject Tile(string name, Vector2 exit, bool easy = false, bool hard = false)
    {
        // Builds a road tile whose exit direction is outMapVec, flagged as easy or hard for the
        // tile counts.
        var m = Add<Map>(name);
        m.outMapVec = exit;
        m.easy = easy;
        m.hard = hard;
        return m.gameObject;
    }

    static RoadMapCreator Road(params GameObject[] maps)
    {
        var r = Add<RoadMapCreator>("road");
        r.maps = maps;
        // The start tile exits along +z; the end tile has no exit.
        r.startMap = Tile("start", new Vector2(0, 1));
        r.endMap = Tile("end", Vector2.zero);
        r.mapsName = new List<string>();
        r.mapsPosition = new List<Vector3>();
        r.mapsAnlge = new List<Vector3>();
        return r;
    }

    [Fact]
    public void RoadMapCreator_CreatMapLaysTilesOnTheGridAndTurnsTheEndBack()
    {
        Engine.Reset();
        var r = Road(Tile("turn", new Vector2(1, 0), easy: true));
        r.easyCount = 2;
        // First turn as built (right), second driven the other way round (left).
        Engine.QueueRandom(0, 0, 0, 0.9f);
        r.SendMessage("CrearWorld");
        Assert.Equal(new[] { "turn", "turn" }, r.mapsName);
        // Tiles sit 130 apart. The second is turned 180 degrees, and so is the end tile placed
        // after it at (130, 0, 260).
        Near(new Vector3(0, 0, 130), r.mapsPosition[0]);
        Near(new Vector3(130, 0, 130), r.mapsPosition[1]);
        Near(new Vector3(0, 180, 0), r.mapsAnlge[1]);
        Near(new Vector3(130, 0, 260), r.endMapPosition);
        Near(new Vector3(0, 180, 0), r.endMapAngle);
        // For this two-tile road BestTime is 26. The root then holds four children: start, two
        // tiles and end.
        Assert.Equal(26, r.BestTime);
        Assert.Equal(4, r.transform.childCount);
    }

    [Fact]
    public void RoadMapCreator_TileWithoutCountLeftIsSkippedAndRebuildClearsTheOldRoad()
    {
        Engine.Reset();
        // Only a hard tile is offered and no hard count is set, so the road gets no middle tiles.
        var r = Road(Tile("hard", new Vector2(0, 1), hard: true));
        r.SendMessage("CrearWorld");
        // Building twice must replace the first road; start and end remain the only two children.
        r.SendMessage("CrearWorld");
        Assert.Empty(r.mapsName);
        Assert.Equal(2, r.transform.childCount);
        Near(new Vector3(0, 0, 130), r.endMapPosition);
        Assert.Equal(0, r.BestTime);
    }

    [Fact]
    public void RoadMapCreator_StartRebuildsSavedTilesByNameAndSetsTheWeather()
    {
        Engine.Reset();
        var sc = Add<SceneChanger>();
        sc.smallSnow = new GameObject("small");
        sc.bigSnow = new GameObject("big");
        var r = Road(Tile("turn", new Vector2(1, 0)));
        // "renamed" matches no tile, so only the "turn" entry is rebuilt, and it becomes child 0
        // at its saved position.
        r.mapsName.AddRange(new[] { "turn", "renamed" });
        r.mapsPosition.AddRange(new[] { new Vector3(0, 0, 130), Vector3.zero });
        r.mapsAnlge.AddRange(new[] { new Vector3(0, 90, 0), Vector3.zero });
        // Weather 2 turns on the big snow and leaves the small snow off.
        r.weather = 2;
        Engine.Frame(0.1f);
        Assert.Equal(3, r.transform.childCount);
        Near(new Vector3(0, 0, 130), r.transform.GetChild(0).position);
        Assert.True(sc.bigSnow.activeSelf && !sc.smallSnow.activeSelf);
    }

    [Fact]
    public void LevelCreator_PlacesStartAboveAKeptSlotAndDestroysTheRest()
    {
        Engine.Reset();
        var lc = Add<LevelCreator>();
        var m = Enumerable.Range(0, 6).Select(i => new GameObject("m" + i)).ToArray();
        var f = new[] { new GameObject("f0"), new GameObject("f1") };
        lc.missionlist = m.ToList();
        lc.finallist = f.ToList();
        lc.startpoint = new GameObject("start").transform;
        m[5].transform.position = new Vector3(3, 0, 4);
        m[5].transform.eulerAngles = new Vector3(0, 90, 0);
        // The queued rolls decide which slots survive. The start point goes 2.5 above m[5] and
        // takes its rotation, while the assertions expect m[5] itself destroyed.
        Engine.QueueRandom(0, 0, 0, 0, 0.5f, 0);
        lc.SendMessage("CreartLevel");
        Near(new Vector3(3, 2.5f, 4), lc.startpoint.position);
        Near(new Vector3(0, 90, 0), lc.startpoint.eulerAngles);
        Assert.True(m[3] != null && f[0] != null);
        Assert.True(m[4] == null && m[5] == null && f[1] == null);
    }

    // 26 touch controls and walking
    [Fact]
    public void MobileButtonDirHandle_HeldButtonsMoveTheAxisAtResponseSpeed()
    {
        Engine.Reset();
        var h = Add<MobileButtonDirHandle>("dir", false);
        h.addButton = Add<Button>("add");
        h.subButton = Add<Button>("sub");
        h.gameObject.SetActive(true);
        var add = EventTriggerListener.Get(h.addButton.gameObject);
        var sub = EventTriggerListener.Get(h.subButton.gameObject);
        // One held 0.1 s frame gives 0.3, a response speed of 3 per second.
        add.OnPointerDown(At(0, 0));
        Engine.Frame(0.1f);
        Assert.Equal(0.3f, CnInputManager.GetAxis("Horizontal"), 4);
        // Both held: the one pressed last wins.
        sub.OnPointerDown(At(0, 0));
        Engine.Frame(0.2f);
        Assert.Equal(-0.3f, CnInputManager.GetAxis("Horizontal"), 4);
        add.OnPointerUp(At(0, 0));
        sub.OnPointerUp(At(0, 0));
        // With both released, the axis falls 0.3 in 0.1 s, back to 0.
        Engine.Frame(0.1f);
        Assert.Equal(0f, CnInputManager.GetAxis("Horizontal"), 4);
    }

    [Fact]
    public void SteeringWheel_ClampsToMaxAngleAndReturnsToZeroWhenReleased()
    {
        Engine.Reset();
        var w = Add<SteeringWheel>();
        Engine.Frame(0.1f);
        // Dragging through three quarter-turns from (1,0) asks for 270 degrees, but the wheel
        // stops at 180 with Vertical at −1.
        w.OnPointerDown(At(1, 0));
        w.OnDrag(At(0, 1));
        w.OnDrag(At(-1, 0));
        w.OnDrag(At(0, -1));
        Engine.Frame(0.1f);
        Assert.Equal(180, w.zAngle, 3);
        Assert.Equal(-1, CnInputManager.GetAxis("Vertical"), 4);
        // Once released, the wheel falls 72 degrees in the first 0.1 s and reaches exactly 0 after
        // 0.2 s more, without overshooting.
        w.OnPointerUp(At(0, -1));
        Engine.Frame(0.1f);
        Assert.Equal(108, w.zAngle, 3);
        Engine.Frame(0.2f);
        Assert.Equal(0, w.zAngle);
        Assert.Equal(0, CnInputManager.GetAxis("Vertical"));
    }

    [Fact]
    public void SensitiveJoystick_CurveShapesTheAxesKeepingTheirSign()
    {
        Engine.Reset();
        var j = Add<SensitiveJoystick>();
        // Flat tangents at both keys give the curve 3t² − 2t³. Raw inputs of −0.25 and 0.5 become
        // −0.15625 and 0.5, with the sign kept.
        j.SensitivityCurve = new AnimationCurve(new Keyframe(0, 0, 0, 0), new Keyframe(1, 1, 0, 0));
        j.OnPointerDown(At(100, 100));
        j.OnDrag(At(87.5f, 125));
        Assert.Equal(-0.15625f, CnInputManager.GetAxis("Horizontal"), 4);
        Assert.Equal(0.5f, CnInputManager.GetAxis("Vertical"), 4);
    }

    [Fact]
    public void CameraTouchCtrl_ClampsPitchDriftsYawAndResets()
    {
        Engine.Reset();
        var c = Add<CameraTouchCtrl>();
        c.angle = new Vector3(50, 0, 0);
        // An oversized TY axis of 1000 pushes the pitch from 50 down to the limit of 10 within one
        // frame, while the yaw drifts to −0.3.
        CnInputManager.RegisterVirtualAxis(new VirtualAxis("TY") { Value = 1000 });
        Engine.Frame(0.1f);
        Near(new Vector3(10, -0.3f, 0), c.angle);
        Assert.Equal(5, c.transform.eulerAngles.x, 3);
        // A ResetCamera notification restores the starting angle.
        NotificationCenter.DefaultCenter.PostNotification(c, "ResetCamera");
        Near(new Vector3(50, 0, 0), c.angle);
    }

    [Fact]
    public void Player_WalksForwardWithGravityTurnsReversedBackwardAndStands()
    {
        Engine.Reset();
        var p = Add<Player>();
        p.gameObject.AddComponent<CharacterController>();
        p.animator = p.gameObject.AddComponent<Animator>();
        p.body = new GameObject("body").transform;
        // These virtual axes are read through CnInputManager, as from the touch controls.
        var v = new VirtualAxis("Vertical") { Value = 1 };
        var h = new VirtualAxis("Horizontal");
        CnInputManager.RegisterVirtualAxis(v);
        CnInputManager.RegisterVirtualAxis(h);
        Engine.Frame(0.1f);
        // In one 0.1 s frame at full Vertical, the player walks 0.6 forward and falls 0.2.
        Near(new Vector3(0, -0.2f, 0.6f), p.transform.position);
        Assert.Equal("Walk", p.animator.lastTrigger);
        // Backing up while steering right turns the player the other way, to a yaw of 350.
        v.Value = -1;
        h.Value = 1;
        Engine.Frame(0.1f);
        Assert.Equal(350, p.transform.eulerAngles.y, 3);
        v.Value = h.Value = 0;
        Engine.Frame(0.1f);
        Assert.Equal("Stand", p.animator.lastTrigger);
        // On the ground the fall speed starts again from gravity alone.
        p.GetComponent<CharacterController>().isGrounded = true;
        float y = p.transform.position.y;
        Engine.Frame(0.1f);
        Assert.Equal(y - 0.2f, p.transform.position.y, 4);
    }

    // 28 scene effects
    [Fact]
    public void LightChange_EndsRedGreenBlueInTurnThenGoesBack()
    {
        Engine.Reset();
        var l = Add<Light>();
        l.gameObject.AddComponent<LightChange>();
        // Every 0.5 s the light is expected to reach red, green and blue in turn, and then green
        // again on the way back.
        foreach (var c in new[] { Color.red, Color.green, Color.blue, Color.green })
        {
            Engine.Frame(0.5f);
            Near(Rgb(c), Rgb(l.color));
        }
    }

    [Fact]
    public void Pai_PulsesItsMaterialToHalfGreyAndBack()
    {
        Engine.Reset();
        var r = Add<MeshRenderer>();
        r.material.color = Color.red;
        r.gameObject.AddComponent<Pai>();
        // 0.8 s takes the red material to half grey, and another 0.8 s returns it to red.
        Engine.Frame(0.8f);
        Near(new Vector3(0.5f, 0.5f, 0.5f), Rgb(r.material.color));
        Engine.Frame(0.8f);
        Near(Rgb(Color.red), Rgb(r.material.color));
    }

    [Fact]
    public void RotateFollow_CopiesOnlyTheTargetPitch()
    {
        Engine.Reset();
        var f = Add<RotateFollow>();
        f.target = new GameObject("t").transform;
        // Only the pitch of 30 is copied; the yaw of 40 is not.
        f.target.eulerAngles = new Vector3(30, 40, 0);
        Engine.Frame(0.1f);
        Near(new Vector3(30, 0, 0), f.transform.localEulerAngles);
    }

    [Fact]
    public void SetDonCastShadow_TurnsShadowsOfDirectChildMeshesOffAndOn()
    {
        Engine.Reset();
        var s = Add<SetDonCastShadow>();
        s.bodyMesh = new List<MeshRenderer>();
        var mesh = Add<MeshRenderer>("mesh");
        var deep = Add<MeshRenderer>("deep");
        // Only mesh is a direct child with a renderer: plain has none, and deep is a grandchild.
        mesh.transform.SetParent(s.transform);
        new GameObject("plain").transform.SetParent(s.transform);
        deep.transform.SetParent(mesh.transform);
        s.GetBodyMesh();
        Assert.Equal(new[] { mesh }, s.bodyMesh);
        s.SetDontCast();
        Assert.True(mesh.shadowCastingMode == ShadowCastingMode.Off && !mesh.receiveShadows);
        s.SetCast();
        Assert.True(mesh.shadowCastingMode == ShadowCastingMode.On && mesh.receiveShadows);
    }

    [Fact]
    public void GetColorData_TruncatesChannelsAndWritesFullAlpha()
    {
        Engine.Reset();
        var g = Add<GetColorData>();
        // 0.5 × 255 = 127.5 is cut to 127 and 1 gives 255; the alpha of 0.2 is written as 255.
        g.nowColor = new Color(0.5f, 1, 0, 0.2f);
        g.GetColor();
        Assert.Equal("127,255,0,255", g.colordata);
    }

    [Fact]
    public void NoRainTrigger_OnlyParkCubeStopsAndRestartsTheRain()
    {
        Engine.Reset();
        var t = Add<NoRainTrigger>();
        t.sceneChanger = Add<SceneChanger>();
        var rain = t.sceneChanger.rain = new GameObject("rain");
        // A collider named Car leaves the rain on, and only one named ParkCube switches it off and
        // back on.
        t.SendMessage("OnTriggerEnter", Add<BoxCollider>("Car"));
        Assert.True(rain.activeSelf);
        var park = Add<BoxCollider>("ParkCube");
        t.SendMessage("OnTriggerEnter", park);
        Assert.False(rain.activeSelf);
        t.SendMessage("OnTriggerExit", park);
        Assert.True(rain.activeSelf);
    }

    [Fact]
    public void OutSideTriger_OnlyThePlayerLeavingTheMapEndsTheLevelInAnAccident()
    {
        Engine.Reset();
        // Builds a full in-game level to watch its messages, camera and fail panel.
        var level = new InGameTests();
        level.Build();
        var t = Add<OutSideTriger>();
        var other = Add<BoxCollider>();
        // An untagged collider leaving causes no accident, even after 5 s, and the camera stays on
        // the car.
        t.SendMessage("OnTriggerEnter", other);
        Run(5);
        Assert.NotEqual("Accident!", level.ui.info.text);
        Assert.Same(level.rule.userCar.transform, level.cam.target);
        // A Player-tagged collider shows "Accident!" within 1.1 s and moves the camera off the
        // car.
        other.tag = "Player";
        t.SendMessage("OnTriggerEnter", other);
        Run(1.1f);
        Assert.Equal("Accident!", level.ui.info.text);
        Assert.NotSame(level.rule.userCar.transform, level.cam.target);
        Assert.False(level.ui.fail.activeSelf);
        // The fail panel appears 4 s later, and time is stopped.
        Run(4);
        Assert.True(level.ui.fail.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PagePoint1_BuildsSpacedDotsAfterDelayAndMarksTheNowPage()
    {
        Engine.Reset();
        var p = Add<PagePoint1>();
        p.selector = Add<PageSelect>();
        p.selector.maxPage = 3;
        p.selector.nowPage = 1;
        p.positionOffset = new Vector2(5, 1);
        p.choosePoint = new Sprite();
        p.noChoosePoint = new Sprite();
        // After one frame no dots exist yet; the second frame builds one dot per page.
        Engine.Frame(0.1f);
        Assert.Empty(p.points);
        Engine.Frame(0.1f);
        Assert.Equal(3, p.transform.childCount);
        Near(new Vector2(25, 1), p.points[2].rectTransform.anchoredPosition);
        // A nowPage of 1 marks the second dot, so pages are counted from 0.
        Assert.Equal(new[] { p.noChoosePoint, p.choosePoint, p.noChoosePoint }, p.points.Select(i => i.sprite));
    }
}
