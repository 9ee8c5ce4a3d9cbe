/*
 * Runs the in-game level rules against a scene assembled in code: Build loads ingame, sets the
 * mode flags, registers bus and level prefabs as resources, fills the UI fields by reflection and
 * starts CarParkGameRule last with all references set. Time advances through Engine.Frame, in 0.1
 * s steps via Run, so timers and delays are measured in frames. Log captures console output to
 * check music and sound calls, and Win posts MissionComplete after setting time and passenger
 * count, so rewards can be traced from those two numbers.
 */
using System;
using System.IO;
using System.Linq;
using GameDataEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class InGameTests
{
    /// <summary>
    /// Set by Build and read by the tests and Win; each Build replaces them.
    /// </summary>
    internal CarParkGameRule rule;
    internal CarParkUICtrl ui;
    internal SmoothFollow cam;
    InGameMission mission;

    internal static GDEUserDataData User { get { return Main.Sington().GetUserData(); } }

    static GameObject Child(Component parent, string name, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent.transform);
        g.SetActive(active);
        return g;
    }

    static Text T(Component parent, string name)
    {
        return Child(parent, name).AddComponent<Text>();
    }

    /// <summary>
    /// Steps 0.1 s frames until the sum reaches seconds; the 1e-3 slack keeps rounding in the
    /// running sum from adding an extra frame, so Run(1) is ten frames.
    /// </summary>
    internal static void Run(float seconds)
    {
        for (float t = 0; t < seconds - 1e-3f; t += 0.1f)
        {
            Engine.Frame(0.1f);
        }
    }

    /// <summary>
    /// Compares positions within 1e-3 and names both vectors in the failure message.
    /// </summary>
    internal static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 1e-3f, expected + " != " + actual);
    }

    /// <summary>
    /// The old writer is restored in finally, so console output goes back to normal even if the
    /// action throws.
    /// </summary>
    static string Log(Action act)
    {
        var old = Console.Out;
        var w = new StringWriter();
        Console.SetOut(w);
        try { act(); } finally { Console.SetOut(old); }
        return w.ToString();
    }

    // The in-game scene as its scene file holds it, with the bus and level prefabs it loads.
    internal void Build(bool school = false, bool free = false)
    {
        // The scene is loaded before the flags are set and the objects made, so those objects
        // belong to ingame.
        SceneManager.LoadScene("ingame");
        ModeInfo.GetSington().IsInSchoolBusMode = school;
        ModeInfo.GetSington().IsInFreeMode = free;

        var bus = new GameObject("bus1");
        bus.AddComponent<RCCCarControllerV2>();
        bus.AddComponent<Rigidbody>();
        bus.AddComponent<BusRoadInfo>();
        bus.AddComponent<CarMachineCtrl>().engineSmoke = Child(bus.transform, "Smoke", false);
        bus.AddComponent<NosControl>().nosEffects = new[] { Child(bus.transform, "Flame", false) };
        bus.AddComponent<OverrideLanvozaCamera>().followDatas.Add(new SmoothFollow.FollowData { name = "CarBack", distance = 20, height = 8 });
        Engine.AddResource("Bus/bus1", bus);
        var level = new GameObject("Level");
        level.AddComponent<EasyPrefabNode>();
        var start = Child(level.transform, "Start");
        start.AddComponent<SetCarPositionNode>();
        start.transform.position = new Vector3(5, 0, 7);
        start.transform.eulerAngles = new Vector3(0, 90, 0);
        // Free mode uses Level/Level_FreeMode with no number; otherwise SchoolLevel/Level or
        // Level/Level gets the current level appended, e.g. Level/Level1.
        Engine.AddResource(free ? "Level/Level_FreeMode" : (school ? "SchoolLevel/Level" : "Level/Level") + User.nowlevel, level);
        if (free)
            Engine.AddResource("Level/FreeModeCheckPointManager", new GameObject("CheckPoints").AddComponent<FreeModeCheckPointManager>().gameObject);

        ui = new GameObject("UI").AddComponent<CarParkUICtrl>();
        ui.gameObject.AddComponent<TimeFreezer>();
        // Each public Text, Button or Image field gets an active child with that component, and
        // each GameObject field an inactive child, so panels start hidden.
        foreach (var f in typeof(CarParkUICtrl).GetFields())
        {
            if (f.FieldType == typeof(Text) || f.FieldType == typeof(Button) || f.FieldType == typeof(Image))
                f.SetValue(ui, Child(ui, f.Name).AddComponent(f.FieldType));
            else if (f.FieldType == typeof(GameObject))
                f.SetValue(ui, Child(ui, f.Name, false));
        }
        ui.startOn = new Sprite();
        ui.startOff = new Sprite();
        // Camera buttons in the order Top, FristCamera, Side, CarBack; index 3 is the back camera.
        ui.cameraButtons = "Top,FristCamera,Side,CarBack".Split(',').Select(n =>
        {
            var b = Child(ui, n);
            b.AddComponent<Image>();
            var s = b.AddComponent<TwoStateButton>();
            s.buttonName = n;
            s.select = new Sprite();
            return s;
        }).ToArray();

        cam = new GameObject("Camera").AddComponent<SmoothFollow>();
        cam.gameObject.AddComponent<CarBackCameraDeal>();
        // CarBack2 is the far back view used by ChangeBackCameraFar.
        foreach (var n in new[] { "CarBack", "FristCamera", "Top", "CarBack2" })
            cam.followDatas.Add(new SmoothFollow.FollowData { name = n });
        mission = new GameObject("Mission").AddComponent<InGameMission>();
        mission.goals = new[] { T(mission, "G1"), T(mission, "G2"), T(mission, "G3") };
        mission.stars = new[] { Child(mission, "S1"), Child(mission, "S2"), Child(mission, "S3") };
        var arrow = new GameObject("Arrow").AddComponent<MissionArrow>();
        arrow.arrowRenderer = arrow.gameObject.AddComponent<MeshRenderer>();

        // The rule is wired while inactive and started last; one second then runs so its start-up
        // finishes.
        var go = new GameObject("GameRule");
        go.SetActive(false);
        rule = go.AddComponent<CarParkGameRule>();
        rule.uiCtrl = ui;
        rule.followCamera = cam;
        rule.ingameMission = mission;
        rule.arrow = arrow;
        rule.levelText = T(rule, "LevelText");
        rule.RewordText = T(rule, "RewordText");
        rule.freeModeUnLockTip = Child(rule, "FreeModeTip", false);
        rule.blackPanel = Child(rule, "Black").AddComponent<Image>();
        rule.blackPanel.gameObject.AddComponent<CanvasGroup>();
        rule.cameraList = new[] { "CarBack", "FristCamera", "Top" };
        rule.MusicList = new[] { "m1", "m2" };
        go.SetActive(true);
        Run(1);
    }

    [Fact]
    public void LevelStartLoadsPrefabPutsBusAtStartAndPlaysMusic()
    {
        Engine.Reset();
        var log = Log(() => Build());
        Assert.NotNull(rule.levelCreator);
        // The bus stands 3 above the start node at (5,0,7) with its 90° yaw, and the clock reads
        // 119 after the second Build runs.
        Assert.Equal(new Vector3(5, 3, 7), rule.userCar.transform.position);
        Assert.Equal(90, rule.userCar.transform.eulerAngles.y, 3);
        Assert.Same(rule.userCar.transform, cam.target);
        Assert.Contains("StartPlaylist PlaylistController game1", log);
        Assert.Equal(119, rule.time, 0);
        Assert.True(rule.CarControl);
        // The bus's own camera setting replaces the follow camera's one of the same name.
        Assert.Equal("CarBack", cam.nowFollowData.name);
        Assert.Equal(20, cam.nowFollowData.distance);
        // Facing +x, the camera sits 20 behind and 8 above: (5 − 20, 3 + 8, 7) = (−15, 11, 7).
        Near(new Vector3(-15, 11, 7), cam.transform.position);
    }

    [Fact]
    public void SchoolLevelStartsWithEngineOffUntilStarted()
    {
        Engine.Reset();
        Build(school: true);
        // In school mode control waits for the engine; the start button appears within 0.2 s.
        Assert.False(rule.CarControl);
        Run(0.2f);
        Assert.True(ui.startBusButton.gameObject.activeSelf);
        // Starting the engine shows smoke and the on sprite; the mask is up at 0.3 s and gone by
        // 0.8 s, when the off sprite, a hidden start button and control follow.
        rule.ToggleEngine(true);
        Assert.True(rule.userCar.GetComponent<CarMachineCtrl>().engineSmoke.activeSelf);
        Assert.Same(ui.startOn, ui.startImage.sprite);
        Run(0.3f);
        Assert.True(ui.enginMask.gameObject.activeSelf);
        Run(0.5f);
        Assert.False(ui.enginMask.gameObject.activeSelf);
        Assert.Same(ui.startOff, ui.startImage.sprite);
        Assert.False(ui.startBusButton.gameObject.activeSelf);
        Assert.True(rule.CarControl);
    }

    [Fact]
    public void TimeOutShowsInfoThenFailPanel()
    {
        Engine.Reset();
        Build();
        // 0.05 s left runs out in one 0.1 s frame: the info and sound come at once, the fail panel
        // and a paused time scale only after a further 1.1 s.
        rule.time = 0.05f;
        var log = Log(() => Engine.Frame(0.1f));
        Assert.Equal("Time Out!", ui.info.text);
        Assert.Contains("PlaySound TimeOut", log);
        Assert.False(ui.fail.activeSelf);
        Run(1.1f);
        Assert.True(ui.fail.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void BestTimeLabelMovesToTheNextStarGoal()
    {
        Engine.Reset();
        Build();
        // This level's star times are 80 s for three stars and 50 s for two; with 79 s left the
        // label drops to the two-star time.
        Assert.Equal("Finish with more than 50s left", mission.goals[1].text);
        Assert.Equal("01:20", ui.bestTime.text);
        rule.time = 79;
        Run(0.2f);
        Assert.Equal("00:50", ui.bestTime.text);
    }

    [Fact]
    public void StarGoalsOpenAndClose()
    {
        Engine.Reset();
        Build();
        // Goal 1 is the two-star goal: completing it shows its star and a Completed line, failing
        // it hides the star again.
        rule.CompleteInGameMission(1);
        Assert.True(mission.stars[1].activeSelf);
        Assert.Equal("Completed: Finish with more than 50s left", ui.missionInfo.text);
        rule.FailInGameMission(1);
        Assert.False(mission.stars[1].activeSelf);
        Assert.StartsWith("Failed:", ui.missionInfo.text);
    }

    [Fact]
    public void PausedRuleStopsTheClock()
    {
        Engine.Reset();
        Build();
        // After StopTime the clock stays put through ten frames.
        rule.StopTime();
        float t = rule.time;
        Run(1);
        Assert.Equal(t, rule.time);
    }

    [Fact]
    public void ArrowFallsBackToTheMainTargetWhenNoOtherIsLeft()
    {
        Engine.Reset();
        Build();
        // An active MissionNode turns the arrow red toward it; once it is complete none is left,
        // so the arrow drops its target, stops looking at others and turns green.
        var other = new GameObject("Stop").AddComponent<MissionNode>();
        other.isActive = true;
        rule.ChangeToLookOther();
        Run(1);
        Assert.Same(other.transform, rule.arrow.lookTarget);
        Assert.Equal(Color.red, rule.arrow.arrowRenderer.material.color);
        other.isComplete = true;
        Run(1);
        Assert.Null(rule.arrow.lookTarget);
        Assert.False(rule.arrowLookOther);
        Assert.Equal(Color.green, rule.arrow.arrowRenderer.material.color);
    }

    /// <summary>
    /// The 4 s run lets the result panel appear.
    /// </summary>
    void Win(float time, int people)
    {
        rule.time = time;
        rule.busRoadInfo.totalMissionPeopleCount = people;
        NotificationCenter.DefaultCenter.PostNotification(rule, "MissionComplete");
        Run(4);
    }

    [Fact]
    public void WinWithTwoStarsPaysOnceAndUnlocksNextLevel()
    {
        Engine.Reset();
        Build();
        int money = User.money;
        // g2st 50 < 60.5 < g3st 80; money 100, exmoney 2.
        Win(60.5f, 3);
        Assert.True(ui.win.activeSelf);
        Assert.Equal(2, rule.nowLevelData.nowStars);
        Assert.Equal(2, User.nowStars);
        // Two stars pay 2 × 100, the 60 whole seconds left pay 60 × 2 and three passengers pay 3 ×
        // 100, 620 in all; level 2 unlocks and the game pauses.
        Assert.Equal(money + 2 * 100 + 60 * 2 + 3 * 100, User.money);
        Assert.True(Main.Sington().GetNowLevelData(2).isunlock);
        Assert.Equal("200", ui.starMoney.text);
        Assert.Equal("x60,x2", ui.timeInfo.text);
        Assert.Equal("300", ui.peopleMoney.text);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void WinOfTheLastLevelBelowBestStarsPaysNoStarBonus()
    {
        Engine.Reset();
        User.nowlevel = 10;
        Build();
        rule.nowLevelData.nowStars = 3;
        int money = User.money;
        // Level 10 already holds 3 stars and 10 s left earns fewer, so the stars stay 3 and only
        // the time pays, 10 × 2 = 20.
        Win(10, 0);
        Assert.Equal(3, rule.nowLevelData.nowStars);
        Assert.Equal(money + 10 * 2, User.money);
    }

    [Fact]
    public void AWatchedVideoDoublesTheReward()
    {
        Engine.Reset();
        Build();
        Win(60.5f, 3);
        int money = User.money;
        // The ad's reward listener calls SuccessGetAdditionRewoard; one watched ad pays the 300
        // passenger reward again, shows 600 in total and hides the ad object.
        var ad = new GameObject("Ad").AddComponent<WatchAdWitchTwoStates_FlyReward>();
        ad.OnReward.AddListener(() => rule.SuccessGetAdditionRewoard(ad.gameObject));
        ZallalinSDK.Instance().RewardAdReady = true;
        Engine.Frame(0.1f);
        ad.OnClickWatchVideo();
        Assert.Equal(money + 3 * 100, User.money);
        Assert.Equal("300", rule.RewordText.text);
        Assert.Equal("600", ui.peopleMoney.text);
        Assert.False(ad.gameObject.activeSelf);
    }


    /// <summary>
    /// After level 1 the garage opens with level 2 current; after level 5 the scene list and after
    /// level 10 the cover open, both leaving the level unchanged.
    /// </summary>
    [Theory]
    [InlineData(1, "Garage", 2)]
    [InlineData(5, "SceneSelect", 5)]
    [InlineData(10, "Cover", 10)]
    public void NextLevelGoesToGarageSceneSelectOrCover(int level, string scene, int nowlevel)
    {
        Engine.Reset();
        Build();
        User.nowlevel = level;
        Assert.Equal(scene, LoadingScene.After(rule.OnNextLevel));
        Assert.Equal(nowlevel, User.nowlevel);
    }

    [Fact]
    public void MenuResetAndNextLevelLeaveAtNormalTimeScale()
    {
        Engine.Reset();
        Build();
        // Each exit starts from a paused game, so leaving is seen to restore time scale 1.
        rule.ShowPause();
        Assert.Equal("Cover", LoadingScene.After(rule.OnMenu));
        Assert.Equal(1, Time.timeScale);
        Build();
        Assert.Equal("ingame", LoadingScene.After(rule.OnReset));
        Build();
        rule.ShowPause();
        LoadingScene.After(rule.OnNextLevel);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PauseOpensOnlyWithControlAndResumes()
    {
        Engine.Reset();
        Build();
        rule.ShowPause();
        Assert.True(ui.pause.activeSelf);
        Assert.Equal(0, Time.timeScale);
        rule.HidePause();
        Assert.False(ui.pause.activeSelf);
        Assert.Equal(1, Time.timeScale);
        // Without car control ShowPause opens nothing.
        rule.CarControl = false;
        rule.ShowPause();
        Assert.False(ui.pause.activeSelf);
    }

    [Fact]
    public void BusStopButtonsTakeControlWhichAWinNeverGivesBack()
    {
        Engine.Reset();
        Build();
        // The bus-stop notification shows the boarding button and takes control; while isWin is
        // set, giving control back is ignored.
        NotificationCenter.DefaultCenter.PostNotification(rule, "OnBusUIShow");
        Assert.True(ui.onBusButton.gameObject.activeSelf);
        Assert.False(rule.CarControl);
        rule.isWin = true;
        rule.CarControl = true;
        Assert.False(rule.CarControl);
        // Skipping is offered only after the first forbiddenSkipLevelCount (3) levels.
        rule.ToggleSkipButton(true);
        Assert.False(ui.skipWalkingAnimationButton.gameObject.activeSelf);
    }

    [Fact]
    public void NextCameraWrapsToTheFirst()
    {
        Engine.Reset();
        Build();
        // cameraList is CarBack, FristCamera, Top: one step reaches the first-person view, whose
        // time the mission counts, and two more wrap to index 0, saved as NowCamera.
        rule.CameraNextChange();
        Assert.True(rule.IsInFirstView);
        Run(0.5f);
        Assert.Equal(0.5f, mission.firstCameraKeepTime, 3);
        rule.CameraNextChange();
        rule.CameraNextChange();
        Assert.Equal(0, rule.nowCameraIndex);
        Assert.Equal(0, PlayerPrefs.GetInt("NowCamera"));
        Assert.Equal("CarBack", cam.nowFollowData.name);
        // Without control the camera index stays where it is.
        rule.CarControl = false;
        rule.CameraNextChange();
        Assert.Equal(0, rule.nowCameraIndex);
    }

    [Fact]
    public void CameraButtonSelectsItsCamera()
    {
        Engine.Reset();
        Build();
        var back = ui.cameraButtons[3];
        // The far back view is CarBack2 and marks the back button; choosing Top through its button
        // clears that mark.
        rule.ChangeBackCameraFar();
        Assert.Equal("CarBack2", cam.nowFollowData.name);
        Assert.Same(back.select, back.GetComponent<Image>().sprite);
        rule.ChangeCameraByName(ui.cameraButtons[0].gameObject);
        Assert.Equal("Top", cam.nowFollowData.name);
        Assert.Null(back.GetComponent<Image>().sprite);
        // 45 degrees: a back view is as high above the bus as behind it; other views keep theirs.
        rule.ChangeBackCameraAngle45();
        Run(0.1f);
        Near(new Vector3(-5, 8, 7), cam.transform.position);
        // Both views sit 10 behind the bus at x −5; the back view under 45° rises to y 13, 10
        // above the bus at y 3, and drops to y 8 once the angle is set back to 0.
        rule.ChangeCameraByName(back.gameObject);
        Run(0.1f);
        Near(new Vector3(-5, 13, 7), cam.transform.position);
        rule.ChangeBackCameraAngle0();
        Run(0.1f);
        Near(new Vector3(-5, 8, 7), cam.transform.position);
    }

    [Fact]
    public void MusicStepsPastTheEndToStopThenStartsAgain()
    {
        Engine.Reset();
        Build();
        // With m1 playing, the next step is m2, one past the end stops the playlist and sets the
        // index to −1, and the step after restarts at m1; with enableCloseByRadioButton off, m2
        // wraps straight to m1.
        Assert.Equal("m2", rule.PlayNextMuisc());
        string log = Log(() => Assert.Equal("", rule.PlayNextMuisc()));
        Assert.Contains("StopPlaylist PlaylistController", log);
        Assert.Equal(-1, rule.nowMuiscIndex);
        log = Log(() => Assert.Equal("m1", rule.PlayNextMuisc()));
        Assert.Contains("StartPlaylist PlaylistController game1", log);
        rule.enableCloseByRadioButton = false;
        Assert.Equal("m2", rule.PlayNextMuisc());
        Assert.Equal("m1", rule.PlayNextMuisc());
    }

    [Fact]
    public void NitroTriplesAMovingBusAndRestoresItFiveSecondsLater()
    {
        Engine.Reset();
        Build();
        // At 8 forward, nitro triples the velocity to 24, shows the flame and adds 10 to bus1's
        // stored speed; after 5.1 s all three are back.
        var body = rule.userCar.GetComponent<Rigidbody>();
        var flame = rule.userCar.GetComponent<NosControl>().nosEffects[0];
        GDECarData car;
        DictionaryExtensions.TryGetCustom(GDEDataManager.DataDictionary, "bus1", out car);
        float speed = car.speed;
        body.velocity = new Vector3(0, 0, 8);
        rule.AddSpeed();
        Assert.Equal(new Vector3(0, 0, 24), body.velocity);
        Assert.True(flame.activeSelf);
        Assert.Equal(speed + 10, car.speed);
        Run(5.1f);
        Assert.Equal(new Vector3(0, 0, 8), body.velocity);
        Assert.False(flame.activeSelf);
        Assert.Equal(speed, car.speed);
    }

    [Fact]
    public void NitroPushesAParkedBusForward()
    {
        Engine.Reset();
        Build();
        var body = rule.userCar.GetComponent<Rigidbody>();
        // A standing bus gets 10 along its facing, which is +x at yaw 90.
        rule.AddSpeed();
        Assert.Equal(10, body.velocity.x, 3);
        Assert.Equal(0, body.velocity.z, 3);
    }

    [Fact]
    public void CheckpointAndStationPayTheirRewards()
    {
        Engine.Reset();
        Build();
        int money = User.money;
        // In a level a checkpoint pays 10 and shows +10.
        NotificationCenter.DefaultCenter.PostNotification(rule, "TriggerCheckPoint");
        Assert.Equal(money + 10, User.money);
        Assert.Equal("+10", ui.reward.text);
        // ShowNextMissions needs a FreeMissionLevel whose items include a GetOnAndOffBusNode; the
        // station reward adds to the checkpoint's 10 for 40 in all.
        rule.freeMissionLevel = new GameObject("Career").AddComponent<FreeMissionLevel>();
        Child(rule.freeMissionLevel, "Stop").AddComponent<GetOnAndOffBusNode>();
        rule.freeMissionLevel.GetItems();
        // stationReward is 10..50: half way pays 30.
        Engine.QueueRandom(0.5f);
        rule.ShowNextMissions();
        Assert.Equal(30, rule.stationTotalReward);
        Assert.Equal(money + 40, User.money);
    }

    [Fact]
    public void QuittingFreeModeAsksThenShowsResults()
    {
        Engine.Reset();
        // Free mode has no level data and so no star times to follow.
        Assert.DoesNotContain("Error", Log(() => Build(free: true)));
        int money = User.money;
        // In free mode a checkpoint pays 20.
        NotificationCenter.DefaultCenter.PostNotification(rule, "TriggerCheckPoint");
        Assert.Equal(money + 20, User.money);
        // Two checkpoints are counted for the results.
        FreeModeCheckPointManager.single.triggerInCount = 2;
        rule.ShowPause();
        rule.QuitFreeModeWithConfirm();
        var dialog = UnityEngine.Object.FindObjectOfType<InfoWindowsCtrl>();
        Assert.Equal("Are you sure you want to exit this mode?", dialog.info);
        // Yes closes the dialog and pause panel and takes control; results appear between 0.9 s
        // and 1.7 s later, pay 2 × 20 = 40, and the car's position is saved for the mode.
        dialog.Yes();
        Assert.Null(UnityEngine.Object.FindObjectOfType<InfoWindowsCtrl>());
        Assert.False(ui.pause.activeSelf);
        Assert.False(rule.CarControl);
        Run(0.9f);
        Assert.False(ui.win.activeSelf);
        Run(0.8f);
        Assert.True(ui.win.activeSelf);
        Assert.Equal("40", ui.timeMoney.text);
        Assert.Equal("x2,x20", ui.timeInfo.text);
        Assert.Equal(rule.userCar.transform.position, ModeInfo.GetSington().oldCarPosition());
    }

    [Fact]
    public void ResetPutsTheBusOnTheNearestRoadPoint()
    {
        Engine.Reset();
        Build();
        var nav = new GameObject("Navigation").AddComponent<TrafficNavigation>();
        // From (10,0,40) the point at (0,0,50) is about 14 away and the other about 98, so the bus
        // moves to the near one and takes its 180° yaw.
        var near = Child(nav, "P1").transform;
        near.position = new Vector3(0, 0, 50);
        near.eulerAngles = new Vector3(0, 180, 0);
        Child(nav, "P2").transform.position = new Vector3(100, 0, 0);
        var bus = rule.userCar.transform;
        bus.position = new Vector3(10, 0, 40);
        rule.ResetCarToRoad(true);
        Assert.Equal(near.position, bus.position);
        Assert.Equal(180, bus.eulerAngles.y, 3);
        // Without control a plain reset does nothing; the second argument moves the bus anyway,
        // here to (100,0,0), 10 away.
        rule.CarControl = false;
        bus.position = new Vector3(90, 0, 0);
        rule.ResetCarToRoad();
        Assert.Equal(new Vector3(90, 0, 0), bus.position);
        rule.ResetCarToRoad(false, true);
        Assert.Equal(new Vector3(100, 0, 0), bus.position);
        Assert.Equal(180, bus.eulerAngles.y, 3);
    }

    [Fact]
    public void EscapeOpensOneExitDialogOutsideTheGame()
    {
        Engine.Reset();
        Func<int> dialogs = () => UnityEngine.Object.FindObjectsOfType<GameObject>().Count(g => g.name == "ExitGame");
        SceneManager.LoadScene("Cover");
        Main.Sington();
        // Two presses on the cover leave one dialog; after ingame loads, a press opens none.
        for (int i = 0; i < 2; i++)
        {
            Engine.PressKey(KeyCode.Escape);
            Engine.Frame(0.1f);
        }
        Assert.Equal(1, dialogs());
        SceneManager.LoadScene("ingame");
        Engine.PressKey(KeyCode.Escape);
        Engine.Frame(0.1f);
        Assert.Equal(0, dialogs());
    }
}
