/*
 * Runs one bus-driving level from load to result. Awake reads the level number and mode flags.
 * Start builds the level prefab, spawns the chosen bus at a start point, a spawn point or a stored
 * position, wires the follow camera and registers for notifications. Update then counts the timer
 * down in normal levels and up in free and career modes, and turns a timeout into a fail. A win
 * comes through MissionComplete or QuitFreeMode and a fail through a timeout or OutSide/CarDead;
 * both lead to a delayed result screen that stores the position, pays rewards and offers scene
 * loads. The CarControl property gates driving, the on-screen controls, pause and camera cycling.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using eeGames.Widget;
using System;
using System.Collections.Generic;
using CnControls;
using UnityEngine.Events;

//游戏流程规则。胜利/死亡后UI显示
public class CarParkGameRule : MonoBehaviour
{
    public TruckUi truckUI;//玩家汽车信息
    public SmoothFollow followCamera;//摄像机控制类
    public InGameMission ingameMission;//关卡任务信息界面控制类
    public MissionArrow arrow;//任务箭头
    /// <summary>
    /// When true, FreashLookTarget passes it to GetNearestTarget and switches back to the green
    /// main mode if that returns null.
    /// </summary>
    public bool arrowLookOther;
    public GameObject player;//玩家对象
    public RCCCarControllerV2 userCar;//玩家汽车控制类
    /// <summary>
    /// Seconds left in a normal level, counted down from nowLevelData.Time. Free and editor levels
    /// instead count up from 1, and career mode counts up from the inspector value. Star thresholds
    /// and the time bonus read it.
    /// </summary>
    public float time = 100;//关卡时间
    public string nosSoundEffect;
    public BusRoadInfo busRoadInfo;
    public  Rigidbody userCarRigidbody;
    public string nowCameraName;//摄像机名
    public CarParkUICtrl uiCtrl;//关卡玩游戏界面控制
    public float hp = 3;//当前关卡生命值，表示几次碰撞后死亡
    public GameDataEditor.GDELevelDataData nowLevelData;//当前关卡数据
    public int nowCameraIndex;//当前摄像机索引
    public bool loadExcelData;//excel表是否下载成功

    public bool isFail;//是否失败
    public bool isWin;//是否胜利
    public int level = 1;//当前关卡索引
    public int missionCount;//关卡任务数
    public GameObject finalPoint;//测试用，关卡终点
    public bool EditorLevel;//编辑器关卡模式
    public string[] MusicList;//关卡背景音乐
    public string[] MusicList_FreeMode;//自由模式背景音乐
    /// <summary>
    /// Index into MusicList or MusicList_FreeMode; PlayNextMuisc sets it to -1 when music is
    /// switched off, so the next step of 1 starts again at 0.
    /// </summary>
    public int nowMuiscIndex = 0;
    /// <summary>
    /// When true, stepping past the last track stops the playlist instead of wrapping around.
    /// </summary>
    public bool enableCloseByRadioButton = true;
    /// <summary>
    /// Name of the first-person view; IsInFirstView, the camera fades and the first-camera timer
    /// compare against it.
    /// </summary>
    public string firstCameraViewName = "FristCamera";
    /// <summary>
    /// In normal levels, false stops the countdown; in editor levels it instead gates the count-up.
    /// </summary>
    public bool decreaseTime = true;//通关时间是否倒数计时

    int nowGoods = 0;

    /// <summary>
    /// Star limits copied from the level data by DetactTime; the third star is lost first, when
    /// time reaches s3Time, then the second, then the first.
    /// </summary>
    float s1Time;
    float s2Time;
    float s3Time;

    public string[] cameraList;//所有摄像机名数组
    /// <summary>
    /// Set in Awake so other objects can reach the running rule; the newest instance replaces any
    /// earlier one.
    /// </summary>
    public static CarParkGameRule single;//单件对象

    public GameObject freeModeShow;//自由模式和普通模式的控制对象
    public GameObject proModeShow;

    public bool isFreeMode;//是否自由模式
    public bool isCrareerMode;//是否生涯模式

    /// <summary>
    /// Extra UI shown and hidden together with CarControl through
    /// UnlockTypePanel.ToggleOjectActive.
    /// </summary>
    public List<GameObject> carControlAdditionItems = new List<GameObject>();
    public EasyTrafficSystem trafficSystem;
    public GameObject freeModeUnLockTip;

    /// <summary>
    /// Filled in Start from the spawned level prefab's children; each list is cleared first so
    /// nodes are not added twice.
    /// </summary>
    public List<GetOnBusNode> getOnMissionList = new List<GetOnBusNode>();
    public List<GetOffBusNode> getOffMissionList = new List<GetOffBusNode>();
    public List<GetOnAndOffBusNode> getOnAndOffMissionList = new List<GetOnAndOffBusNode>();

    public EasyPrefabNode levelCreator;
    private FreeModeCheckPointManager checkPointManager;
    public FreeMissionLevel freeMissionLevel;
    /// <summary>
    /// Sum of the random station rewards from ShowNextMissions, shown as the first amount on the
    /// free/career win screen.
    /// </summary>
    public int stationTotalReward;

    public GameObject controlRoot;
    public SetCarPositionNode carStartPosition;
    public Image blackPanel;
    public Text levelText;
    /// <summary>
    /// Money per passenger; with 12 passengers a win pays 12 * 100 = 1200 on top of the star and
    /// time bonus.
    /// </summary>
    public int peopleRewardOnePeople = 100;
    /// <summary>
    /// Height added to start, spawn and stored positions so the bus starts above the ground.
    /// </summary>
    public float carInitUpOffset = 3f;
    /// <summary>
    /// In free and career modes, Update zeroes the bus velocity every frame while gameOil is at or
    /// below 0.
    /// </summary>
    public bool forceToZeroSpeedWithEmptyOil = true;

    /// <summary>
    /// True only when the camera exists and its current follow data has the first-person view's
    /// name.
    /// </summary>
    public bool IsInFirstView
    {
        get
        {
            if (followCamera != null && firstCameraViewName == followCamera.nowFollowData.name)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Only career mode sets freeMissionLevel, so elsewhere this does nothing. The reward is a
    /// random value between stationReward.x and .y, cast to int, added to the running total and
    /// shown before the next missions appear around the bus.
    /// </summary>
    public void ShowNextMissions()
    {
        if (freeMissionLevel != null)
        {
            var reward = (int)UnityEngine.Random.Range(Main.Sington().GetUserData().stationReward.x, Main.Sington().GetUserData().stationReward.y);
            stationTotalReward += reward;
            uiCtrl.ShowReward(reward);
            freeMissionLevel.ShowNextMissions(userCar.transform.position, true);
        }
       
    }

    /// <summary>
    /// Exposes freeModeMissionReward as read-only.
    /// </summary>
    public int getMissionReward
    {
        get
        {
            return this.freeModeMissionReward;
        }
    }

    /// <summary>
    /// Runs before Start, so level, single, the mode flags and nowLevelData are ready when Start
    /// reads them.
    /// </summary>
    void Awake()
    {
         
        // Set before SetMode, which then hides the label in free and career modes.
        levelText.text ="Level"+Main.Sington().GetUserData().nowlevel;
        
        Debug.Log("levelText"+levelText);
        level = Main.Sington().GetUserData().nowlevel;
        single = this;

        ZallalinSDK.Instance().ShowInterstitialAds(ZallalinSDK.InterstitialAdsType.InterstitialHeyzapAds);

        SetMode();

        blackPanel.gameObject.SetActive(true);
        // A five-second fade from black; BlackPanelChangeOver then deactivates the panel so it no
        // longer sits over the UI.
        blackPanel.GetComponent<CanvasGroup>().DOFade(0, 5f).OnComplete(BlackPanelChangeOver);

        // Level data is loaded only for normal levels, the only ones whose star times DetactTime
        // follows.
        if (!isFreeMode && !isCrareerMode)
        {
            nowLevelData = Main.Sington().GetNowLevelData(level);
        }
    }

    public void BlackPanelChangeOver()
    {
        blackPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Level 1 and the free and career modes get the house interstitial; every other normal level
    /// gets the other type.
    /// </summary>
    void ShowAD()
    {
        if (level == 1 || isCrareerMode || isFreeMode)
        {
            ZallalinSDK.Instance().ShowInterstitialAds(ZallalinSDK.InterstitialAdsType.InterstitialHouseAd);
        }
        else
        {
            ZallalinSDK.Instance().ShowInterstitialAds(ZallalinSDK.InterstitialAdsType.InterstitialHeyzapAds);
        }
    }

    /// <summary>
    /// Reads both flags from ModeInfo; the level label stays visible only in normal levels.
    /// </summary>
    public void SetMode()
    {
        isFreeMode = ModeInfo.GetSington().IsInFreeMode;
        isCrareerMode = ModeInfo.GetSington().IsInCareerMode;
        levelText.gameObject.SetActive(!isFreeMode && !isCrareerMode);
    }

    /// <summary>
    /// Shows the unlock tip while free mode is unlocked but not yet entered; called at the end of
    /// each win screen.
    /// </summary>
    public void FreshTip()
    {
        if (ModeInfo.GetSington().UnlockFreeMode && !ModeInfo.GetSington().HasEnterFreeMode)
        {
            freeModeUnLockTip.SetActive(true);
        }
        else
        {
            freeModeUnLockTip.SetActive(false);
        }
    }
    /// <summary>
    /// Order matters here. Buttons are hidden and observers registered first, then the level prefab
    /// is built and its nodes collected, then the bus is spawned. Only after that do the camera,
    /// music and timers start, since they all use userCar.
    /// </summary>
    void Start()
    {
        //检查并导航
        TrafficNavigation.CheckInstanceAndClearNavigations();
        ToggleSkipButton(false);
        TogglOnBusButton(false);
        TogglOffBusButton(false);
        TogglStartBusButton(false);
        ToggleSkipAnimationButton(false);
        // These names match the handler methods of the same names below.
        NotificationCenter.DefaultCenter.AddObserver(this, "MissionComplete");
        NotificationCenter.DefaultCenter.AddObserver(this, "TriggerCheckPoint");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnBusUIShow");

        NotificationCenter.DefaultCenter.AddObserver(this, "OffBusUIShow");
        NotificationCenter.DefaultCenter.AddObserver(this, "OutSide");



        if (!isFreeMode && !isCrareerMode)
        {
            ingameMission.InitData(nowLevelData);
            // Editor levels load no prefab and count time up from 1.
            if (!EditorLevel)//正式关
            {
                Debug.Log(Main.Sington().GetUserData().nowlevel);
                if (!ModeInfo.GetSington().IsInSchoolBusMode)
                {
                    // The prefab path ends with the level number: level 7 loads Level/Level7, or
                    // SchoolLevel/Level7 in school bus mode.
                    levelCreator = ((GameObject)Instantiate(Resources.Load("Level/Level" + Main.Sington().GetUserData().nowlevel))).GetComponent<EasyPrefabNode>();
                }
                else
                {
                    levelCreator = ((GameObject)Instantiate(Resources.Load("SchoolLevel/Level" + Main.Sington().GetUserData().nowlevel))).GetComponent<EasyPrefabNode>();
                }
                // Assets are loaded here, before the child nodes are collected further down.
                levelCreator.AutoCreat = false;
                levelCreator.LoadAsset();

                // The countdown starts at the level's time limit.
                time = nowLevelData.Time;
                Debug.Log("<color=red>" + time + "</color>");
            }
            else
            {
                time = 1;
            }
        }
        else if (isFreeMode)
        {
            time = 1;
            // Free mode also creates the checkpoint manager, which supplies the spawn point used
            // below.
            checkPointManager = ((GameObject)Instantiate(Resources.Load("Level/FreeModeCheckPointManager"))).GetComponent<FreeModeCheckPointManager>();
            levelCreator = ((GameObject)Instantiate(Resources.Load("Level/Level_FreeMode"))).GetComponent<EasyPrefabNode>();
            levelCreator.AutoCreat = false;
            levelCreator.LoadAsset();
            // The controller is enabled half a second later through DOVirtual.DelayedCall.
            ToggleUserCarEnable(true, 0.5f);
            Invoke("ShowFreeModeTip", 2);
        }
        else if (isCrareerMode)
        {
            levelCreator = ((GameObject)Instantiate(Resources.Load("Level/Level_Carrer"))).GetComponent<EasyPrefabNode>();
            levelCreator.AutoCreat = false;
            levelCreator.LoadAsset();
            // Only career mode gets a FreeMissionLevel, which ShowNextMissions relies on.
            freeMissionLevel = levelCreator.GetComponent<FreeMissionLevel>();
            freeMissionLevel.Init();

            ToggleUserCarEnable(true, 0.5f);


        }

        if (levelCreator != null)
        {
            
            getOnMissionList.Clear();
            getOnMissionList.AddRange(levelCreator.GetComponentsInChildren<GetOnBusNode>());

            getOffMissionList.Clear();
            getOffMissionList.AddRange(levelCreator.GetComponentsInChildren<GetOffBusNode>());

            getOnAndOffMissionList.Clear();
            getOnAndOffMissionList.AddRange(levelCreator.GetComponentsInChildren<GetOnAndOffBusNode>());

            carStartPosition = levelCreator.GetComponentInChildren<SetCarPositionNode>();
        }

        // The bus prefab is named by the user's current car; its own transform is the fallback
        // spawn when the level has no SetCarPositionNode.
        GameObject car = Resources.Load<GameObject>("Bus/" + Main.Sington().GetUserData().nowcar);
        Vector3 carPosition = car.transform.position + Vector3.up * carInitUpOffset;
        Quaternion carRotation = car.transform.rotation;
        if (carStartPosition != null)
        {
            carPosition = carStartPosition.transform.position + Vector3.up * carInitUpOffset;
            carRotation = carStartPosition.transform.rotation;
        }



        // Free mode spawns at the checkpoint manager's target point. On the first entry, or when
        // the stored position is the zero vector, it uses the level start instead and stores that
        // position.
        if (isFreeMode)
        {
            var spawnPoint = checkPointManager.GetTargetSpawnPoint();
            carPosition = (spawnPoint.position + Vector3.up * carInitUpOffset);
            carRotation = spawnPoint.rotation;
            if (PlayerPrefs.GetInt("FristTimeFreeModeEnterGame", 0) == 0 || ModeInfo.GetSington().oldCarPosition() == Vector3.zero)
            {
                PlayerPrefs.SetInt("FristTimeFreeModeEnterGame", 1);

                if (carStartPosition != null)
                {
                    carPosition = carStartPosition.transform.position + Vector3.up * carInitUpOffset;
                    carRotation = carStartPosition.transform.rotation;

                    ModeInfo.GetSington().StoreCarPosition(carPosition, carRotation.eulerAngles);
                }
            }
        }
        else if (isCrareerMode)
        {
            // Career mode resumes at the stored position and angle, raised by carInitUpOffset,
            // once a first entry has happened and a non-zero position is stored.
            if (PlayerPrefs.GetInt("FristTimeCareerEnterGame", 0) == 0 || ModeInfo.GetSington().oldCarPosition() == Vector3.zero)
            {
                PlayerPrefs.SetInt("FristTimeCareerEnterGame", 1);
                if (carStartPosition != null)
                {
                    carPosition = carStartPosition.transform.position + Vector3.up * carInitUpOffset;
                    carRotation = carStartPosition.transform.rotation;

                    ModeInfo.GetSington().StoreCarPosition(carPosition, carRotation.eulerAngles);
                }
            }
            else
            {
                carPosition = ModeInfo.GetSington().oldCarPosition() + Vector3.up * carInitUpOffset;
                carRotation = Quaternion.Euler(ModeInfo.GetSington().oldCarAngle());
            }
        }

        GameObject car2 = (GameObject)Instantiate(car, carPosition, carRotation);
        userCar = car2.GetComponent<RCCCarControllerV2>();

        
        busRoadInfo = userCar.GetComponentInChildren<BusRoadInfo>();


        // The spawned bus starts at rest.
        car2.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        car2.GetComponent<Rigidbody>().velocity = Vector3.zero;
        followCamera.target = userCar.transform;
        // Components on the bus may override the camera's target data for this bus.
        var possibleCameraOverrides = userCar.GetComponents<OverrideLanvozaCamera>();
        foreach (var o in possibleCameraOverrides)
        {
            o.OverrideTargetData(followCamera);
        }

        // The arrow starts green and points at main targets.
        ChangeToLookMain();

        // The camera index resets to 0 and is saved so that ResetCamera can restore it.
        nowCameraIndex = 0;
        PlayerPrefs.SetInt("NowCamera", nowCameraIndex);
        followCamera.ChangeCameraByName(cameraList[nowCameraIndex]);

        // Music starts after half a second.
        Invoke("PlayMusic", 0.5f);

        // Counts the objects tagged MissionPoint now, after the level prefab is loaded.
        missionCount = GameObject.FindGameObjectsWithTag("MissionPoint").Length;

        if (!ModeInfo.GetSington().IsInFreeMode && !ModeInfo.GetSington().IsInCareerMode)
        {
            // Star tracking and the once-a-second arrow refresh run only in normal levels, the
            // only ones with nowLevelData.
            StartCoroutine(DetactTime());
            InvokeRepeating("FreashLookTarget", 0.1f, 1);
        }

        // In a normal school bus level, controls stay off at start until the engine is started
        // with ToggleEngine from the start button, shown after a second.
        if (ModeInfo.GetSington().IsInSchoolBusMode && !ModeInfo.GetSington().IsInFreeMode && !ModeInfo.GetSington().IsInCareerMode)
        {
            StartBusUIShow();
        }
       

    }

    
    /// <summary>
    /// Acts only when the bus has engine smoke; false only hides the smoke. True swaps the start
    /// sprite. After 0.2 s it shows the engine mask and sets TimeManager.scale to 1, and 0.5 s
    /// later it hides the mask and the start button and gives control back through CarControl.
    /// </summary>
    public void ToggleEngine(bool flag ){

        if (userCar.gameObject.GetComponent<CarMachineCtrl>().engineSmoke != null)
        {
            userCar.gameObject.GetComponent<CarMachineCtrl>().engineSmoke.gameObject.SetActive(flag);
            if (flag)
            {
                uiCtrl.startImage.sprite = uiCtrl.startOn;
                DOVirtual.DelayedCall(0.2f, () =>
                    {
                        uiCtrl.enginMask.gameObject.SetActive(true);
                        UITween.ShowTween("engineMask", true);
                        TimeManager.scale = 1;
                        DOVirtual.DelayedCall(0.5f, () =>
                        {
                            uiCtrl.enginMask.gameObject.SetActive(false);
                            uiCtrl.startImage.sprite = uiCtrl.startOff;
                            TogglStartBusButton(false);
                            CarControl = true;
                        });
                    });
            }
        }
        
    }

    /// <summary>
    /// Shows the free mode tip for four seconds; Start calls it two seconds in.
    /// </summary>
    public void ShowFreeModeTip()
    {
        UITween.ShowTween("FreeModeTip", true);
        Invoke("HideFreeModeTip", 4);
    }

    public void HideFreeModeTip()
    {
        UITween.HideTween("FreeModeTip", true);
    }

    public void StartTime()
    {
    }

    /// <summary>
    /// With a positive delay the change runs later through DOVirtual.DelayedCall; zero or a
    /// negative delay applies it at once.
    /// </summary>
    public void ToggleUserCarEnable(bool flag, float delayTime = 0)
    {
        if (delayTime > 0)
        {
           

            DOVirtual.DelayedCall(delayTime, () =>
            {
                userCar.enabled = flag;
            });
        }
        else
        {
            userCar.enabled = flag;
        }
    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// Puts the bus back at the traffic system's stored position, 3 units higher, with its stored
    /// angle. Speed and velocity are cleared so the bus does not keep moving.
    /// </summary>
    public void OnResetPosition()
    {
        Vector3 rebornPosition = new Vector3(trafficSystem.oldCarPosition.x, trafficSystem.oldCarPosition.y + 3, trafficSystem.oldCarPosition.z);
        userCar.transform.position = rebornPosition;
        userCar.transform.eulerAngles = trafficSystem.oldCarAngle;
        userCar.speed = 0;
        userCar.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Called once a second through InvokeRepeating, in normal levels only.
    /// </summary>
    void FreashLookTarget()
    {
        arrow.lookTarget = ingameMission.GetNearestTarget(userCar.transform, arrowLookOther);
        if (arrowLookOther && arrow.lookTarget == null)
        {
            ChangeToLookMain();
        }
    }

    public void ChangeToLookOther()
    {
        arrow.ChangeColor(Color.red);
        arrowLookOther = true;
    }

    public void ChangeToLookMain()
    {
        arrow.ChangeColor(Color.green);
        arrowLookOther = false;
    }

    /// <summary>
    /// Handler for the OutSide notification.
    /// </summary>
    void OutSide()
    {
        CarDead();
    }

    /// <summary>
    /// Delays the crash sequence by one second.
    /// </summary>
    public void CarDead()
    {
        Invoke("DeadAndSetCameraFix", 1f);
    }

    /// <summary>
    /// The camera follows a new empty object placed at the bus's pose, so the view stays at the
    /// crash spot.
    /// </summary>
    void DeadAndSetCameraFix()
    {

        //fixObject
        GameObject fixObject = new GameObject();
        fixObject.transform.position = userCar.transform.position;
        fixObject.transform.eulerAngles = userCar.transform.eulerAngles;
        followCamera.target = fixObject.transform;

        followCamera.ChangeCameraByName("CarBack");
        followCamera.nowFollowData.useShake = false;
        ShowOutSideOver();

    }

    public int freeModeMissionReward = 1000;
    public int checkPointReward = 1000;

    /// <summary>
    /// The same sequence as a timeout, but with 2 s before ShowFail instead of 1 s.
    /// </summary>
    void ShowOutSideOver()
    {
        TimeManager.scale = 0.5f;

        uiCtrl.ShowInfo("Accident!");
        DOVirtual.DelayedCall(2, ShowFail);
        MasterAudio.PlaySound("TimeOut");
    }

    /// <summary>
    /// Coroutine that steps the best-time label through the star limits. It shows s3Time, waits
    /// until time falls to it and hides BestStar3, then does the same for s2Time and s1Time. With
    /// limits 60, 40 and 20 in a 90 s level, star 3 goes at 60 s left, star 2 at 40 and star 1 at
    /// 20.
    /// </summary>
    IEnumerator DetactTime()
    {
        s1Time = nowLevelData.g1st;
        s2Time = nowLevelData.g2st;
        s3Time = nowLevelData.g3st;


        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s3Time);
        // Checked once per frame; the loop ends once time is at or below the limit.
        while (time > s3Time)
        {
            yield return null;
        }
        UITween.HideTween("BestStar3");


        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s2Time);
        while (time > s2Time)
        {
            yield return null;
        }
        UITween.HideTween("BestStar2");

        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s1Time);
        while (time > s1Time)
        {
            yield return null;
        }
        UITween.HideTween("BestStar1");
        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s1Time);
    }

    /// <summary>
    /// Steps through the free/career list or the normal list. With closing allowed, going past the
    /// end stops the playlist, returns an empty string and sets the index to -1, so the next step
    /// of 1 starts over at 0. With closing disabled the index wraps: with 3 tracks at index 2,
    /// adding 1 gives (3 + 3) % 3 = 0.
    /// </summary>
    public string PlayNextMuisc(int step = 1)
    {
        if (ModeInfo.GetSington().IsInFreeMode || ModeInfo.GetSington().IsInCareerMode)
        {
            nowMuiscIndex += step;
            if (!enableCloseByRadioButton)
            {
                nowMuiscIndex = (nowMuiscIndex + MusicList_FreeMode.Length) % MusicList_FreeMode.Length;
            }

            // Index 0 also restarts the named playlist before its clip is picked.
            if ((nowMuiscIndex) < MusicList_FreeMode.Length)
            {
                if (nowMuiscIndex == 0)
                {
                    MasterAudio.StartPlaylist("PlaylistController", "Freemode");
                }
                MasterAudio.TriggerPlaylistClip("PlaylistController", MusicList_FreeMode[nowMuiscIndex]);
                return MusicList_FreeMode[nowMuiscIndex];
            }
            else
            {
                MasterAudio.StopPlaylist("PlaylistController");
                nowMuiscIndex = -1;
                return string.Empty;
            }
        }
        else
        {
            nowMuiscIndex += step;
            if (!enableCloseByRadioButton)
            {
                nowMuiscIndex = (nowMuiscIndex + MusicList.Length) % MusicList.Length;
            }

            if ((nowMuiscIndex) < MusicList.Length)
            {
                if (nowMuiscIndex == 0)
                {
                    MasterAudio.StartPlaylist("PlaylistController","game1");
                }
                MasterAudio.TriggerPlaylistClip("PlaylistController",MusicList[nowMuiscIndex]);
                return MusicList[nowMuiscIndex];
            }
            else
            {
                MasterAudio.StopPlaylist("PlaylistController");
                nowMuiscIndex = -1;
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Picks the starting playlist by mode, checking free first, then career, then school bus, then
    /// the normal list.
    /// </summary>
    void PlayMusic()
    {
        if (ModeInfo.GetSington().IsInFreeMode)
        {
            MasterAudio.StartPlaylist("PlaylistController", "Freemode");
        }
        else if (ModeInfo.GetSington().IsInCareerMode)
        {
            MasterAudio.StartPlaylist("PlaylistController", "Career");
        }
        else if (ModeInfo.GetSington().IsInSchoolBusMode)
        {
            MasterAudio.StartPlaylist("PlaylistController", "schoolbg");
        }
        else
        {
            MasterAudio.StartPlaylist("PlaylistController", "game1");
        }
    }


    /// <summary>
    /// Starts one of three normal playlists at random; Range with ints excludes the upper bound, so
    /// the index is 0 to 2.
    /// </summary>
    public void randomPlayMusic()
    {
        string[] gamelist = new string[] { "game1", "game2", "game3" };
        int index = UnityEngine.Random.Range(0, gamelist.Length);
        Debug.Log("gamelist:" + gamelist[index]);

        MasterAudio.StartPlaylist("PlaylistController", gamelist[index]);
    }

    /// <summary>
    /// isPasue makes Update return at once, which freezes the timer and all per-frame checks.
    /// </summary>
    public void StopTime()
    {
        isPasue = true;
    }

    public void ResetTime()
    {
        isPasue = false;
    }

    /// <summary>
    /// Each frame this moves the timer, checks for a timeout, counts first-person time, holds the
    /// bus still on empty oil and handles the remove-ads flag.
    /// </summary>
    void Update()
    {
        if (isPasue)
        {
            return;
        }

        //大于0才计时
        if (!EditorLevel)
        {
            if (!isFreeMode && !isCrareerMode)
            {
                //正式关才统计时间
                if (time > 0 && !isWin && !isFail && decreaseTime)
                {
                    time -= Time.deltaTime;
                }
            }
            else//自由和生涯模式都是累计时间
            {
                // Time only grows here, so the timeout below fires only if it started at or below
                // 0.
                time += Time.deltaTime;
            }
        }
        else
        {
            if (decreaseTime)
            {
                time += Time.deltaTime;
            }
        }


        //时间为0，则失败
        if (time <= 0 && !isFail)
        {
            isFail = true;

            uiCtrl.ShowInfo("Time Out!");
            DOVirtual.DelayedCall(1, ShowFail);
            MasterAudio.PlaySound("TimeOut");

        }

        // Adds the time spent in first-person view to the mission object.
        if (followCamera.nowFollowData.name == firstCameraViewName)
        {
            ingameMission.firstCameraKeepTime += Time.deltaTime;
        }

         
        if (isCrareerMode || isFreeMode)
        {
            if (forceToZeroSpeedWithEmptyOil && Main.Sington().GetUserData().gameOil <= 0)
            {
                // The rigidbody is looked up once and cached.
                if (userCarRigidbody == null)
                {
                    userCarRigidbody = userCar.GetComponent<Rigidbody>();
                }

                userCarRigidbody.velocity = Vector3.zero;
            }
        }


        // When the public flag is raised, the UI's TimeFreezer unfreezes time and the flag is
        // cleared, so this runs once per raise.
        if (closeRemoveadPanel)
        {
            uiCtrl.GetComponent<TimeFreezer>().UnFreezeTime();
            closeRemoveadPanel = false;
        }

    }

    /// <summary>
    /// Normal levels show an ad, stop time and open the fail panel. Free and career modes have no
    /// fail screen and end through QuitFreeMode, whose result screen shows their rewards.
    /// </summary>
    void ShowFail()
    {
        StorePosition();

        if (!isFreeMode && !isCrareerMode)
        {
            isFail = true;
            ShowAD();
            TimeManager.scale = 0f;
            uiCtrl.OpenFail();
        }
        else
        {
            QuitFreeMode();
        }
    }


    /// <summary>
    /// Sets isWin first, which stops the countdown and keeps CarControl from being turned back on;
    /// the win screen follows two seconds later.
    /// </summary>
    void MissionComplete(NotificationCenter.Notification note)
    {
        isWin = true;
        TimeManager.scale = 0.5f;
        MasterAudio.StopAllPlaylists();

        MasterAudio.PlaySound("LevelComplete");

        DOVirtual.DelayedCall(2, ShowWinUI);

        

    }

    /// <summary>
    /// Restores the camera saved by Start or CameraNextChange; PlayerPrefs returns 0 if nothing was
    /// saved.
    /// </summary>
    public void ResetCamera()
    {
        followCamera.ChangeCameraByName(cameraList[PlayerPrefs.GetInt("NowCamera")]);
    }

    /// <summary>
    /// Leaving the first-person view uses a 0.5 s fade; other views cut directly.
    /// </summary>
    public void ChangeGetOnBusCamera()
    {
        if (cameraList[nowCameraIndex] == firstCameraViewName)
        {
            followCamera.ChangeCameraByNameWithFade("GetOnBus", 0.5f);
        }
        else
        {
            followCamera.ChangeCameraByName("GetOnBus");
        }
    }

    public bool isforward = true;

    /// <summary>
    /// Ignored while the player has no control. The index wraps to 0 after the last camera. A fade
    /// is used when entering or leaving the first-person view; with 4 cameras, moving to index 1
    /// checks index (1 - 1 + 4) % 4 = 0 as the previous camera.
    /// </summary>
    public void CameraNextChange()
    {
        if (!userCar.canControl)
        {
            return;
        }
        nowCameraIndex++;
        if (nowCameraIndex == cameraList.Length)
        {
            nowCameraIndex = 0;
        }
        PlayerPrefs.SetInt("NowCamera", nowCameraIndex);

        // The bus info panel is hidden in first-person view.
        if (cameraList[nowCameraIndex] == firstCameraViewName)
        {
            UITween.HideTween("UIBusInfo");
        }
        else
        {
            UITween.ShowTween("UIBusInfo");
        }


        if (cameraList[(nowCameraIndex - 1 + cameraList.Length) % cameraList.Length] == firstCameraViewName || cameraList[nowCameraIndex] == firstCameraViewName)
        {
            followCamera.ChangeCameraByNameWithFade(cameraList[nowCameraIndex], 0.5f);
        }
        else
        {
            followCamera.ChangeCameraByName(cameraList[nowCameraIndex]);
        }

    }

    /// <summary>
    /// Resets every camera button to normal, selects the pressed one and switches to the camera
    /// name stored on it.
    /// </summary>
    public void ChangeCameraByName(GameObject buttontarget)
    {
        for (int i = 0; i < uiCtrl.cameraButtons.Length; i++)
        {
            uiCtrl.cameraButtons[i].ChangeToNormal();
        }

        nowCameraName = buttontarget.GetComponent<TwoStateButton>().buttonName;
        buttontarget.GetComponent<TwoStateButton>().ChangeToSelect();

        followCamera.ChangeCameraByName(nowCameraName);
    }

    /// <summary>
    /// Button 3 is the back camera button; the near and far methods swap its target name and
    /// re-apply it only if that back view is active.
    /// </summary>
    public void ChangeBackCameraFar()
    {
        uiCtrl.cameraButtons[3].GetComponent<TwoStateButton>().buttonName = "CarBack2";

        if (followCamera.nowFollowData.name == "CarBack")
        {
            ChangeCameraByName(uiCtrl.cameraButtons[3].gameObject);
        }
    }

    public void ChangeBackCameraNear()
    {
        uiCtrl.cameraButtons[3].GetComponent<TwoStateButton>().buttonName = "CarBack";

        if (followCamera.nowFollowData.name == "CarBack2")
        {
            ChangeCameraByName(uiCtrl.cameraButtons[3].gameObject);
        }
    }

    public void ChangeBackCameraAngle45()
    {
        followCamera.GetComponent<CarBackCameraDeal>().useAngel = true;
    }

    public void ChangeBackCameraAngle0()
    {
        if (followCamera != null)
        {
            followCamera.GetComponent<CarBackCameraDeal>().useAngel = false;
        }

    }

    public bool freeModeCheckPointUseGift;
    /// <summary>
    /// Names QuitFreeMode as the method the confirm window targets.
    /// </summary>
    public void QuitFreeModeWithConfirm()
    {
        InfoWindowsCtrl.AddInfo(gameObject, "Are you sure you want to exit this mode?", "QuitFreeMode");
    }

    /// <summary>
    /// Used both for leaving free/career mode and as their fail path. An open pause panel is closed
    /// first and adds 0.5 s, so the win screen then appears after 1 s instead of 0.5 s.
    /// </summary>
    public void QuitFreeMode()
    {
        float delayShowTime = 0.5f;
        if (uiCtrl.pause.gameObject.activeSelf)
        {
            uiCtrl.ClosePause();
            delayShowTime += 0.5f;
        }

        TimeManager.scale = 0.5f;
        CarControl = false;
        MasterAudio.StopAllPlaylists();
        DOVirtual.DelayedCall(delayShowTime, ShowWinUI);
    }



    /// <summary>
    /// Builds the result screen, then sets TimeManager.scale to 0; used by both the win and quit
    /// paths.
    /// </summary>
    void ShowWinUI()
    {

        ShowWinUIRatemeCallBack();
        TimeManager.scale = 0f;
    }

    /// <summary>
    /// Stores the position, shows an ad and opens the win panel, with all star and button tweens
    /// reset to hidden before any are replayed.
    /// </summary>
    private void ShowWinUIRatemeCallBack()
    {
        StorePosition();
        ShowAD();
        uiCtrl.OpenWin();

        UITween.SetTweenHide("winOver");
        UITween.SetTweenHide("winOverButton");
        UITween.SetTweenHide("Star1");
        UITween.SetTweenHide("Star2");
        UITween.SetTweenHide("Star3");

        if (isFreeMode || isCrareerMode)
        {
            // Checkpoint money is the manager's trigger count times the per-checkpoint reward: 5
            // checkpoints at 200 shows 1000.
            var count = FreeModeCheckPointManager.single.triggerInCount;
            var ratio = Main.Sington().GetUserData().freeModeCheckPointReward;
            DOVirtual.DelayedCall(0.5f, () =>
            {
                uiCtrl.SetWinInfo(stationTotalReward, count * ratio, "x,x", "x" + count + ",x" + ratio);
            });
            UITween.SetTweenTarget("FreeModeResultPositionAdjust");
            ShowWinInfoMenu();      
            
        }
        else
        {
            UITween.SetTweenHide("FreeModeResultPositionAdjust");
            int starCount = 0;
            float delayTime = 1f;


            // Stars depend on the time left: one for finishing with time > 0, a second above g2st
            // and a third above g3st, each adding 0.3 s to the delay. With g2st 40, g3st 60 and 50
            // s left, the result is 2 stars and a 1.6 s delay.
            if (time > 0)
            {
                delayTime += 0.3f;
                UITween.ShowTween("Star1", true);
                starCount++;
                nowLevelData.mission1Completed = true;
            }

            if (time > nowLevelData.g2st)
            {
                UITween.ShowTween("Star2", true);
                delayTime += 0.3f;
                starCount++;
                nowLevelData.mission2Completed = true;
            }

            if (time > nowLevelData.g3st)
            {
                UITween.ShowTween("Star3", true);
                delayTime += 0.3f;
                starCount++;
                nowLevelData.mission3Completed = true;
            }


            // Only an improvement pays: going from 1 to 3 stars pays 2 * money and stores 3 on the
            // level. The user's star total also grows by 2, except in school bus mode.
            if (starCount > nowLevelData.nowStars)
            {
                getnewstart = starCount - nowLevelData.nowStars;
                bonue = (starCount - nowLevelData.nowStars) * nowLevelData.money;
                nowLevelData.nowStars = starCount;

                if (!ModeInfo.GetSington().IsInSchoolBusMode)
                {
                    Main.Sington().GetUserData().nowStars += getnewstart;
                }
            }


            // A win unlocks the next level; the last level has none.
            if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1) != null)
            {
                Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).isunlock = true;
            }

            // The labels are filled 0.5 s before the info menu appears.
            DOVirtual.DelayedCall(delayTime - 0.5f, () =>
            {
                uiCtrl.SetWinInfo(bonue, (int)time * nowLevelData.exmoney, "x" + getnewstart + ",x" + nowLevelData.money, "x" + (int)time + ",x" + nowLevelData.exmoney, busRoadInfo.totalMissionPeopleCount * peopleRewardOnePeople);
            });
            // Money is credited at once as star bonus + whole seconds left * exmoney + passengers
            // * reward per passenger. Bonus 200, 30.7 s at 10 and 5 passengers at 100 give 200 +
            // 300 + 500 = 1000.
            Main.Sington().GetUserData().money += bonue + (int)time * nowLevelData.exmoney + busRoadInfo.totalMissionPeopleCount * peopleRewardOnePeople;

            DOVirtual.DelayedCall(delayTime, () =>
            {
                ShowWinInfoMenu();
            });

            uiCtrl.SetGoodInfo(busRoadInfo.totalMissionPeopleCount * peopleRewardOnePeople, "x" + busRoadInfo.totalMissionPeopleCount.ToString() + ",x" + peopleRewardOnePeople);
            // Saved for the video reward, which pays the passenger money again, as the win screen
            // then shows.
            bonusReward = (busRoadInfo.totalMissionPeopleCount * peopleRewardOnePeople);
        }

       
        this.FreshTip();
    }

    /// <summary>
    /// Outside free mode, the completed level is reported to the rating handler after 0.5 s, with
    /// CheckFreemodeUnlock as its callback; free mode calls CheckFreemodeUnlock directly.
    /// </summary>
    [ContextMenu("ShowWinInfoMenu")]
    public void ShowWinInfoMenu()
    {
        Debug.Log("ShowWinInfoMenu");
        UITween.ShowTween("winOver", true);
        if (!isFreeMode)
        {
            DOVirtual.DelayedCall(0.5f, () =>
            {
                ZenmerexGames.Rateme.RatemeLevelHandler.GetInstance().CompleteLevel(level.ToString(), CheckFreemodeUnlock);
            });
        }
        else
        {
            CheckFreemodeUnlock();
        }


    }

    /// <summary>
    /// Offers free mode once: outside free mode, when it can unlock and has not been entered or
    /// offered yet. The dialog names OnMenu and ShowWinInfoMenuButton as targets; otherwise the
    /// result buttons show at once.
    /// </summary>
    public void CheckFreemodeUnlock()
    {
        if (!isFreeMode && !ModeInfo.GetSington().HasShowFreeModeUnlockDialog && ModeInfo.GetSington().CanAutoMaticUnlockFreeMode() && !ModeInfo.GetSington().HasEnterFreeMode)
        {
            ModeInfo.GetSington().HasShowFreeModeUnlockDialog = true;
            InfoWindowsCtrl.AddInfo(gameObject, "NEW MODE UNLOCKED\nDo you want to have a try?", "OnMenu", false, "ShowWinInfoMenuButton");
        }
        else
        {
            ShowWinInfoMenuButton();
        }
    }

    public void ShowWinInfoMenuButton()
    {
        UITween.ShowTween("winOverButton", true);
    }

    /// <summary>
    /// Pays the video reward. It hides the button, pays bonusReward a second time and redraws the
    /// labels with the passenger amount doubled. With 5 passengers at 100, the win paid 500, this
    /// adds another 500 and the label shows 1000.
    /// </summary>
    public void SuccessGetAdditionRewoard(GameObject rewardButton)
    {
        if (rewardButton != null)
        {
            rewardButton.gameObject.SetActive(false);
        }
        GetVideoRew(bonusReward);

        uiCtrl.SetWinInfo(bonue, (int)time * nowLevelData.exmoney * 1, "x" + getnewstart + ",x" + nowLevelData.money, "x" + (int)time + ",x" + nowLevelData.exmoney * 1, busRoadInfo.totalMissionPeopleCount * peopleRewardOnePeople * 2);

        uiCtrl.SetGoodInfo(busRoadInfo.totalMissionPeopleCount * peopleRewardOnePeople, "x" + busRoadInfo.totalMissionPeopleCount.ToString() + ",x" + peopleRewardOnePeople * 2);

        RewordText.text = (busRoadInfo.totalMissionPeopleCount * peopleRewardOnePeople).ToString();
        RewordText.gameObject.SetActive(true);

        UITween.SetTweenShow("RewardTextAnimation");
        UITween.ShowTween("RewardTextAnimation");


        MasterAudio.PlaySound("Buy");
    }

    /// <summary>
    /// Adds count to the user's money and plays the buy sound.
    /// </summary>
    public void GetVideoRew(int count)
    {
        Main.Sington().GetUserData().money += count;
        MasterAudio.PlaySound("Buy");
    }

    public Text RewordText;

    /// <summary>
    /// Collects the DpadInputHelper objects on first use, caches them, and enables or disables all
    /// of them.
    /// </summary>
    public void CheckControlInputHelpers(bool flag)
    {
        if (controlInputHelper.Count == 0)
        {
            controlInputHelper.AddRange(FindObjectsOfType<DpadInputHelper>());
        }
        for (int i = 0; i < controlInputHelper.Count; i++)
        {
            controlInputHelper[i].enabled = flag;
        }
    }

   
    /// <summary>
    /// Ignored while the player lacks control; otherwise it stops time and disables the d-pad
    /// helpers.
    /// </summary>
    public void ShowPause()
    {
        if (!userCar.canControl)
        {
            return;
        }

        TimeManager.scale = 0;
        uiCtrl.OpenPause();
        CheckControlInputHelpers(false);

    }

    /// <summary>
    /// Reverses ShowPause and sets TimeManager.scale back to 1.
    /// </summary>
    public void HidePause()
    {
        TimeManager.scale = 1;
        uiCtrl.ClosePause();
        CheckControlInputHelpers(true);
    }



    /// <summary>
    /// Turns on the star at this index, shows its success text and refreshes the stars.
    /// </summary>
    public void CompleteInGameMission(int index)
    {
        ingameMission.OpenStar(index);
        uiCtrl.ShowMissionInfo(ingameMission.SucceedInfo(index), true);
        ingameMission.FreashStars();
    }
    public void FailInGameMission(int index)
    {
        ingameMission.CloseStar(index);
        uiCtrl.ShowMissionInfo(ingameMission.FailInfo(index), true);
        ingameMission.FreashStars();
    }

    /// <summary>
    /// Each scene exit saves the position first and resets TimeManager.scale to 1, since the result
    /// and pause screens leave it at 0.
    /// </summary>
    public void OnMenu()
    {
        StorePosition();
        TimeManager.scale = 1;
        Loading.LoadScene("Cover", "Loading");
        Debug.Log("Onmenu");

    }

    public bool closeRemoveadPanel = false,backlightRun = false;

    public GameObject Flyreward;//金币飞的光环

    public void OnLevelSelect()
    {
        StorePosition();
        TimeManager.scale = 1;
        Loading.LoadScene("Garage", "Loading");
        Debug.Log("OnLevelSelect");
    }

    public void OnReset()
    {
        StorePosition();
        TimeManager.scale = 1;
        Loading.LoadScene(Application.loadedLevelName, "Loading");
        Debug.Log("OnReset");
    }
    /// <summary>
    /// After the last level this returns to the cover. When the next level belongs to another
    /// scene, scene select opens without advancing nowlevel. Otherwise nowlevel goes up by one and
    /// the garage loads.
    /// </summary>
    public void OnNextLevel()
    {
        StorePosition();
        TimeManager.scale = 1;
        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1) == null)
        {
            Debug.Log("通关");
            Loading.LoadScene("Cover", "Loading");
            return;
        }
        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).belongscene != Main.Sington().GetUserData().nowScene)
        {
            Loading.LoadScene("SceneSelect", "Loading");
            return;
        }
        Main.Sington().GetUserData().nowlevel += 1;
        Loading.LoadScene("Garage", "Loading");
    }
    public bool isPasue = false;

    /// <summary>
    /// Free mode also saves the spawn point index. Free and career modes both save the bus pose,
    /// which Start checks on the next entry.
    /// </summary>
    public void StorePosition()
    {
        if (isFreeMode)
        {
            FreeModeCheckPointManager.SaveCarSpwanPointIndex();
        }

        if (isCrareerMode || isFreeMode)
        {
            ModeInfo.GetSington().StoreCarPosition(userCar.transform.position, userCar.transform.eulerAngles);
        }
    }

    /// <summary>
    /// Star bonus and new-star count from the last win, kept for redrawing the labels after the
    /// video reward.
    /// </summary>
    private int bonue = 0;
    private int getnewstart = 0;

    /// <summary>
    /// Passenger money from the last normal win; SuccessGetAdditionRewoard pays it again.
    /// </summary>
    private int bonusReward = 1000;
    /// <summary>
    /// Any tween with the id ToggleSkipButton is killed first. Hiding works at any level, while
    /// showing is allowed only above forbiddenSkipLevelCount: with a count of 3, levels 1 to 3
    /// never show the skip button.
    /// </summary>
    public void ToggleSkipButton(bool flag)
    {
        DOTween.Kill("ToggleSkipButton");
        if (uiCtrl.skipWalkingAnimationButton != null)
        {
            Debug.Log("ToggleSkipButton " + flag +" --> Time "+Time.time);
            if (!flag)
            {
                uiCtrl.skipWalkingAnimationButton.gameObject.SetActive(flag);
            }
            else
            {
                if (level > Main.Sington().GetUserData().forbiddenSkipLevelCount)
                {
                    uiCtrl.skipWalkingAnimationButton.gameObject.SetActive(flag);
                }
            }
        }
    }

    /// <summary>
    /// Uses the same rule for the school animation skip button. A given action is kept in
    /// skipAniaction for SkipAnimation to run, and is replaced only when a new action is given and
    /// the button may show.
    /// </summary>
    public void ToggleSkipAnimationButton(bool flag,System.Action skipAction=null)
    {
        DOTween.Kill("ToggleSkipButton");
        if (uiCtrl.skipSchoolAnimationButton != null)
        {
            Debug.Log("skipSchoolAnimationButton " + flag + " --> Time " + Time.time);
            if (!flag)
            {
                uiCtrl.skipSchoolAnimationButton.gameObject.SetActive(flag);
            }
            else
            {
                if (level > Main.Sington().GetUserData().forbiddenSkipLevelCount)
                {
                    uiCtrl.skipSchoolAnimationButton.gameObject.SetActive(flag);
                    if (skipAction != null)
                    {
                        this.skipAniaction = skipAction;
                        Debug.Log("skip action have ");
                    }
                }
            }
        }
    }

    System.Action skipAniaction;

    public void TogglOnBusButton(bool flag)
    {
        if (uiCtrl.onBusButton != null)
        {
            uiCtrl.onBusButton.gameObject.SetActive(flag);
        }
    }

    public void TogglOffBusButton(bool flag)
    {
        if (uiCtrl.offBusButton != null)
        {
            uiCtrl.offBusButton.gameObject.SetActive(flag);
        }
    }

    public void TogglStartBusButton(bool flag)
    {
        if (uiCtrl.startBusButton != null)
        {
            uiCtrl.startBusButton.gameObject.SetActive(flag);
        }
    }

    /// <summary>
    /// Shows the boarding button and takes control away from the player.
    /// </summary>
    public void OnBusUIShow()
    {

        TogglOnBusButton(true);
        CarControl = false;
    }

    public void OffBusUIShow()
    {
        TogglOffBusButton(true);
        CarControl = false;
    }

    /// <summary>
    /// Control is removed now and again after one second, when the start button appears and the
    /// engine smoke is turned off; ToggleEngine(true) is what returns control here.
    /// </summary>
    public void StartBusUIShow()
    {
        CarControl = false;
        DOVirtual.DelayedCall(1, () =>
        {
            CarControl = false;
            TogglStartBusButton(true);
            ToggleEngine(false);
        });
    }

    /// <summary>
    /// Hides the skip button and runs busRoadInfo.SkipWalk through the hint manager's black effect.
    /// </summary>
    public void SkipWalk()
    {
        ToggleSkipButton(false);
        if (busRoadInfo != null)
        {
            LPHintInfo.HintInfoManage.PlayBlackEffect(busRoadInfo.SkipWalk, false);
        }
    }

    public void SkipAnimation()
    {
        ToggleSkipAnimationButton(false);
        if (skipAniaction != null)
        {
            skipAniaction();
        }
    }


    /// <summary>
    /// With no arguments the rotation is kept and the control check applies; forceReset moves the
    /// bus even when control is off. TrafficNavigation snaps the position.
    /// </summary>
    [ContextMenu("getnearstpoint")]
    public void ResetCarToRoad()
    {
        ResetCarToRoad(false);
    }


    public void ResetCarToRoad(bool setRotation)
    {
        ResetCarToRoad(setRotation, false);
    }

    public void ResetCarToRoad(bool setRotation, bool forceReset)
    {
        if (!userCar.canControl && !forceReset)
        {
            return;
        }
        Vector3 pos = userCar.transform.position;
        Transform trans = userCar.transform;
        TrafficNavigation.GetInstance().SetToNavigationPosition(pos, trans, setRotation);
    }

    /// <summary>
    /// Once the level is won or failed, only false is accepted, so control cannot return on the
    /// result screen. Setting it also shows or hides the extra items and the control root. Any
    /// d-pad axis still holding a finger (LastFingerId not -1) is released, so no input stays
    /// pressed after the controls hide.
    /// </summary>
    public bool CarControl
    {
        get
        {
            return userCar.canControl;
        }
        set
        {
            if (isFail || isWin)
            {
                if (value)
                {
                    return;
                }
            }
            userCar.canControl = value;
            UnlockTypePanel.ToggleOjectActive(carControlAdditionItems, value);
            if (controlRoot != null)
            {
                controlRoot.gameObject.SetActive(value);
                if (dpadAxis.Count == 0)
                {
                    // The d-pad axes, including inactive ones, are gathered once and cached.
                    dpadAxis.AddRange(controlRoot.GetComponentsInChildren<DpadAxis>(true));
                }
                for (int i = 0; i < dpadAxis.Count; i++)
                {
                    if (dpadAxis[i].LastFingerId != -1)
                    {
                        dpadAxis[i].TryRelease(dpadAxis[i].LastFingerId);
                    }
                }
            }
        }
    }

    private List<DpadInputHelper> controlInputHelper = new List<DpadInputHelper>();

    private List<DpadAxis> dpadAxis = new List<DpadAxis>();

    /// <summary>
    /// Passes the trigger's item index, or -1 when the sender is not a MessageTrigger or has no
    /// random object.
    /// </summary>
    public void TriggerCheckPoint(NotificationCenter.Notification note)
    {
        var trigger = note.sender as MessageTrigger;
        int itemIndex = trigger != null && trigger.randomObject != null
                            ? trigger.randomObject.itemIndex
                            : -1;
        OnFreeModeCheckPointEnter(itemIndex);
        
    }

    /// <summary>
    /// Normal levels, and free or career mode without gifts, show a coin reward, using the
    /// free-mode amount in free and career. Free or career mode with freeModeCheckPointUseGift
    /// shows a gift of the given item type instead.
    /// </summary>
    public void OnFreeModeCheckPointEnter(int itemType=-1)
    {
        if (!isFreeMode && !isCrareerMode || !freeModeCheckPointUseGift)
        {

            var count = Main.Sington().GetUserData().normalModeCheckPointReward;
            if (isFreeMode || isCrareerMode)
            {
                count = Main.Sington().GetUserData().freeModeCheckPointReward;
            }
            uiCtrl.ShowReward(count);
        }
        else
        {
            uiCtrl.ShowGitfReward(1, itemType);
        }
    }

    /// <summary>
    /// Gives a five-second nitro boost. A nearly stopped bus (speed under 0.1) gets a velocity
    /// equal to the vector from its position to the point 10 local units ahead; a moving bus has
    /// its velocity tripled. The car data speed also rises by 10.
    /// </summary>
    public void AddSpeed()
    {
        userCar.gameObject.GetComponent<NosControl>().NosToogle(true);
        Debug.Log(userCar.gameObject.GetComponent<Rigidbody>().velocity);


         Debug.Log(userCar.gameObject.GetComponent<Rigidbody>().velocity.magnitude);
		if (userCar.gameObject.GetComponent<Rigidbody>().velocity.magnitude < 0.1f)
		{
			var pos = userCar.gameObject.transform.position;
			var posForward = userCar.gameObject.transform.TransformPoint(Vector3.forward*10);
			var dir = posForward - pos;
			Debug.Log(dir);
			userCar.gameObject.GetComponent<Rigidbody>().velocity = dir;
			Debug.Log(userCar.gameObject.GetComponent<Rigidbody>().velocity);
		}
		else
		{
			userCar.gameObject.GetComponent<Rigidbody>().velocity*=3;
		}
        Debug.Log(userCar.gameObject.GetComponent<Rigidbody>().velocity);
       

        GameDataEditor.GDECarData nowcar;
        GameDataEditor.DictionaryExtensions.TryGetCustom(GameDataEditor.GDEDataManager.DataDictionary,Main.Sington().GetUserData().nowcar, out nowcar);
        nowcar.speed += (10);
        if (!string.IsNullOrEmpty(nosSoundEffect))
        {
            MasterAudio.PlaySound(nosSoundEffect);
        }
        // Undoes the boost: speed drops back by 10, nitro turns off, the velocity is divided by 3
        // and the sound stops.
        DOVirtual.DelayedCall(5f,delegate
        {
            userCar.gameObject.GetComponent<NosControl>().NosToogle(true);

            nowcar.speed -= (10);

            userCar.gameObject.GetComponent<NosControl>().NosToogle(false);
			userCar.gameObject.GetComponent<Rigidbody>().velocity/=3;
            if (!string.IsNullOrEmpty(nosSoundEffect))
            {
                MasterAudio.StopAllOfSound(nosSoundEffect);
            }
        });
    }
}
