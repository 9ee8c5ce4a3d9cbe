/*
 * Drives the garage screen, where the player browses school buses, previews paint and wheels, and
 * unlocks and upgrades them. Awake builds cars and carShows in matching order and points nowCar at
 * the saved car; the other members index both lists with nowCar. Tab clicks set currentState and
 * the banners. Drag-end callbacks from the three scrollers change the selection, and surface
 * changes arrive as notifications from item views. Selection, unlock and upgrade changes all end
 * in FreashPage, which redraws the model, the lock and upgrade panels and the property bars for
 * the selected car.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using GameDataEditor;
using eeGames.Widget;
using EnhancedUI.EnhancedScroller;
using DarkTonic.MasterAudio;
using DG.Tweening;

public class Garage : ZallalinComponent {
    public bool allowShowGarageTip;
    public List<GDECarData> cars = new List<GDECarData>();
    public GarageState currentState;

    /// <summary>
    /// Shared index into cars and carShows for the selected bus.
    /// </summary>
    public int nowCar = 0;

    public Transform busSpace;
    public Transform ccamera;
    public List<GameObject> carShows = new List<GameObject>();



    /// <summary>
    /// Tracks whether CarLock is targeted, so FreashPage runs that tween only when the lock state
    /// changes.
    /// </summary>
    private bool isnowPageLock = false;

    public UnlockTypePanel unlockTypePanel;
    public UnlockTypePanel upgradeTypePanel;

    public EnhancedScroller buyCarScroller;//购买界面的滚动框
    public EnhancedScroller paintScroller;//贴图界面的滚动框
    public EnhancedScroller wheelScroller;//轮胎界面的滚动框

    public ThreeStateButton paintButton;
    public ThreeStateButton wheelButton;
    public ThreeStateButton upgredeButton;
    public ThreeStateButton buyCarButton;

    public BuyCarControl CarControl;
    public PaintItemControl paintItemControl;
    public WheelItemControl wheelControl;
    public GameObject availableUnlockRoot;
    public GameObject unAvailableUnlockRoot;
    public Button cashBuyCarButton;
    public Button realmoneyButton;
    public Button removeAdUnlock;
    public Image watchAdToUnlockCar;
    public Button claimCarButton;
    public Text CarNeedRealMoneyText;
    public static Garage single;
    public Image ShuLine;
    public bool isShowAllOnBusMode;

    public Button claimButton;
    public GameObject claimTips;

    public bool clearNewCarFlagInClick = true;

    /// <summary>
    /// Top upgrade level. It is the full scale of the level bar and the level used for the maximum
    /// speed and handling.
    /// </summary>
    public int fullUpgradeLevelValue = 5;
    public List<PropertyDisplayer> levelPropertyDisplayer = new List<PropertyDisplayer>();
    /// <summary>
    /// Full scale of the speed bars, separate from the car's own maximum.
    /// </summary>
    public float fullSpeedValue = 70f;
    public List<PropertyDisplayer> speedPropertyDisplayer = new List<PropertyDisplayer>();
    public float fullHandleValue = 60f;
    public List<PropertyDisplayer> handlePropertyDisplayer = new List<PropertyDisplayer>();

    public enum GarageState { Vehicle, Upgrade, Paint, Wheel };




    public void Awake()
    {
        single = this;

        //取得存档中的所有车辆
        List<string> keysList = GDEDataExtensions.GetKeysList<GDECarData>();
        // Every record gets its surface checked, but only school buses are kept, so indexes into
        // cars count school buses only.
        for (int i = 0; i < keysList.Count; i++)
        {
            GDECarData car = GDEDataExtensions.TryGetCustom<GDECarData>(keysList[i]);
            CheckCarSurface(car);
            if (car.isSchoolBus)
            {
                cars.Add(car);
            }
        }

        //实例化车模型
        for (int i = 0; i < cars.Count; i++)
        {  //已经在存档最先会直接改变车辆皮肤 然后再加载模型会加载到改变过皮肤的版本
            GameObject showBus = (GameObject)Instantiate(Resources.Load("ShowBus/" + cars[i].toshow));
            showBus.transform.SetParent(busSpace, false);
            carShows.Add(showBus);

            // If no record matches the saved key, nowCar keeps its prior value.
            if (cars[i].Key == Main.Sington().GetUserData().nowcar)
            {
                nowCar = i;
            }
        }


    }

    void Start() {
        TrafficNavigation.CheckInstanceAndClearNavigations();
        BuyCarClick();//调用购买界面

        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeColor");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeWheel");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeBoard");
       
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashPage");

        buyCarScroller.DragEndEvent += BuyCarDragEnd;
        paintScroller.DragEndEvent += PaintDragEnd;
        wheelScroller.DragEndEvent += WheelDragEnd;

        paintButton._button.onClick.AddListener(() => PaintClick());
        wheelButton._button.onClick.AddListener(() => WheelClick());
        upgredeButton._button.onClick.AddListener(() => UpgradeClick());
        buyCarButton._button.onClick.AddListener(() => BuyCarClick());

    

        FreashPage();

        // After two seconds of unscaled time, the daily bonus opens on the first visit of the day.
        // It goes through the top bar's handler when that has a daily button, and otherwise the
        // panel is pushed directly.
        DG.Tweening.DOVirtual.DelayedCall(2, () =>
        {
            if(DailyBonusControl.TodayIsFirstEnterGame())
            {
                if(TopBarW.instance.dailyButton != null)
                {
                    var topBarW = FindObjectOfType<TopBarW>();
                    topBarW.OnDailyClick();
                }
                else
                {
                    WidgetManager.Instance.Push(WidgetName.DailyPanel, true);
                }
            } 
        }, true);

        if(FirstPurchaseSingleton.instance != null)
        {
            // Each tip counter rises only when its tip is actually shown, so a tip blocked by an
            // open widget is retried on a later visit. Invoke calls by method name, so renaming
            // ShowGarageTip1 or ShowGarege_PaintTip1 breaks these calls.
            if (PlayerPrefs.GetInt("ShowGarageTip1", 0) < 1&& FirstPurchaseSingleton.instance.CheckButtonState())
            {
                Invoke("ShowGarageTip1", 1);
            }
        }

        if (PlayerPrefs.GetInt("GuardPaintTip", 0) < 1)
        {
            // The paint tip also waits until the level data returned for 3 is unlocked.
            var lookOutLevel =  Main.Sington().GetNowLevelData(3);
            if (lookOutLevel.isunlock)
            {
                Invoke("ShowGarege_PaintTip1", 0.5f);
            }
           
        }

        DG.Tweening.DOVirtual.DelayedCall(1, () =>
        {
            CarControl.JumpTo(nowCar);
        }, true);
    }


    [ContextMenu("Garege_CarTip1")]
    public void ShowGarege_CarTip1()
    {
        // Unlike the paint tip, this tip also needs allowShowGarageTip and is counted under
        // GuardTip.
        if(!allowShowGarageTip)
        {
            return;
        }
            if (WidgetManager.Instance.nowStackSize == 0)
            {
                GameObject carTip = Instantiate(Resources.Load("Garege_CarTip1")) as GameObject;
                PlayerPrefs.SetInt("GuardTip", PlayerPrefs.GetInt("GuardTip", 0) + 1);
            }
    }

    [ContextMenu("Garege_CarTip2")]
    public void ShowGarege_CarTip2()
    {
        GameObject carTip2 = Instantiate(Resources.Load("Garege_CarTip2")) as GameObject;
    }

    [ContextMenu("Garege_CarTip3")]
    public void ShowGarege_CarTip3()
    {
        GameObject carTip3 = Instantiate(Resources.Load("Garege_CarTip3")) as GameObject;
    }

    [ContextMenu("Garege_PaintTip1")]
    public void ShowGarege_PaintTip1()
    {
        if (WidgetManager.Instance.nowStackSize == 0)
        {
            GameObject carTip = Instantiate(Resources.Load("Garege_PaintTip1")) as GameObject;
            PlayerPrefs.SetInt("GuardPaintTip", PlayerPrefs.GetInt("GuardPaintTip", 0) + 1);
        }
    }

    [ContextMenu("Garege_PaintTip2")]
    public void ShowGarege_PaintTip2()
    {
        GameObject carTip2 = Instantiate(Resources.Load("Garege_PaintTip2")) as GameObject;
    }

    [ContextMenu("Garege_PaintTip3")]
    public void ShowGarege_PaintTip3()
    {
        GameObject carTip3 = Instantiate(Resources.Load("Garege_PaintTip3")) as GameObject;
    }
    [ContextMenu("Garege_PaintTip4")]
    public void ShowGarege_PaintTip4()
    {
        GameObject carTip4 = Instantiate(Resources.Load("Garege_PaintTip4")) as GameObject;
    }

    [ContextMenu("ShowGarageTip1")]
    public void ShowGarageTip1()
    {
        if(WidgetManager.Instance.nowStackSize == 0)
        {
            GameObject purchaseOffer1 = Instantiate(Resources.Load("Garege_Tip1")) as GameObject;
            PlayerPrefs.SetInt("ShowGarageTip1", PlayerPrefs.GetInt("ShowGarageTip1", 0) + 1);
        }
    
    }

    /// <summary>
    /// The car under the scroller becomes the selection, and the paint and wheel lists are rebuilt
    /// for it.
    /// </summary>
    public void BuyCarDragEnd(int i)
    {
        nowCar = i;
        if (clearNewCarFlagInClick)
        {
            GetNowCar().showNewCarFlag = false;
        }
        
        FreashPage();
        paintItemControl.FreshView(true);
        wheelControl.FreshView(true);
    }


    /// <summary>
    /// Paint i is matched by key against active cell views 3 and then 2, and the matching cell is
    /// clicked as a paint item. If neither holds it, nothing is selected. At least four active cell
    /// views are required.
    /// </summary>
    public void PaintDragEnd(int i)
    {
        GDEItemData uiItemData = cars[nowCar].paint_list[i];

        CarItemsView temp1 = paintScroller.activeCellViews[3] as CarItemsView;

        if (temp1._data.Key == uiItemData.Key)
        {
            temp1.type = CarItemsView.ItemType.paint;
            temp1.OnClick();
        }
        else
        {
            CarItemsView temp2 = paintScroller.activeCellViews[2] as CarItemsView;
            if (temp2._data.Key == uiItemData.Key)
            {
                temp2.type = CarItemsView.ItemType.paint;
                temp2.OnClick();
            }

        }

        FreashPage();
    }

    /// <summary>
    /// Same matching as PaintDragEnd, over wheel_list and the wheel scroller.
    /// </summary>
    public void WheelDragEnd(int i)
    {
        GDEItemData uiItemData = cars[nowCar].wheel_list[i];

        CarItemsView temp1 = wheelScroller.activeCellViews[3] as CarItemsView;

        if (temp1._data.Key == uiItemData.Key)
        {
            temp1.type = CarItemsView.ItemType.wheel;
            temp1.OnClick();
        }
        else
        {
            CarItemsView temp2 = wheelScroller.activeCellViews[2] as CarItemsView;
            if (temp2._data.Key == uiItemData.Key)
            {
                temp2.type = CarItemsView.ItemType.wheel;
                temp2.OnClick();
            }

        }

        FreashPage();
    }

    /// <summary>
    /// Finds the current paint's position in paint_list by key; returns 0 when it is absent.
    /// </summary>
    public int GetNowPaintNumber()
    {
        for(int i =0; i < cars[nowCar].paint_list.Count; i++)
        {
            if (cars[nowCar].paint_list[i].Key == cars[nowCar].nowpaint.Key)
            {
                return i;
            }
        }

        return 0;
    }



    public int GetNowWheelNumber()
    {
        for (int i = 0; i < cars[nowCar].wheel_list.Count; i++)
        {
            if (cars[nowCar].wheel_list[i].Key == cars[nowCar].nowwheel.Key)
            {
                return i;
            }
        }

        return 0;
    }

    /// <summary>
    /// The surface check runs first so a locked preview is never kept. The selected car's key is
    /// then stored as the user's car.
    /// </summary>
    public void Play()
    {
        CheckCarSurface();
        Main.Sington().GetUserData().nowcar = GetNowCar().Key;
        WidgetManager.Instance.Push(WidgetName.ModesSelectPanel, true);
    }


    //检查当前车辆皮肤状态，如果当前车辆皮肤已经锁着则重置为已解锁皮肤
    public void CheckCarSurface()
    {
        GDECarData currentCar = cars[nowCar];
        CheckCarSurface(currentCar);
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
    }

    /// <summary>
    /// If either part is locked, both fields are overwritten. With an unlocked paint and a locked
    /// wheel, the paint becomes temppaint, which ChangeColor keeps equal to the last unlocked paint
    /// chosen.
    /// </summary>
    private static void CheckCarSurface(GDECarData carData)
    {
        if (!carData.nowpaint.isunlock || !carData.nowwheel.isunlock)
        {
            carData.nowpaint = carData.temppaint;
            carData.nowwheel = carData.tempwheel;
        }
    }



    /// <summary>
    /// Locked paints are still applied for preview, but only unlocked ones become the temppaint
    /// fallback. Nothing happens when the sender's item is already the current paint.
    /// </summary>
    private void ChangeColor(NotificationCenter.Notification note)
    {
        if (GetNowCar().nowpaint != (note.sender as CarItemsView)._data)
        {
            MasterAudio.PlaySound("Paint");
            if ((note.sender as CarItemsView)._data.isunlock)//是否解锁贴图
            {
                GetNowCar().temppaint = (note.sender as CarItemsView)._data;
            }

            GetNowCar().nowpaint = (note.sender as CarItemsView)._data;
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        }

    }


    /// <summary>
    /// Mirrors ChangeColor for wheels, with tempwheel as the fallback.
    /// </summary>
    private void ChangeWheel(NotificationCenter.Notification note)
    {
        if (GetNowCar().nowwheel != (note.sender as CarItemsView)._data)
        {
            MasterAudio.PlaySound("WheelUpdate");
            if ((note.sender as CarItemsView)._data.isunlock)
            {
                GetNowCar().tempwheel = (note.sender as CarItemsView)._data;
            }

            GetNowCar().nowwheel = (note.sender as CarItemsView)._data;
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        }

    }


    public GDECarData GetNowCar()
    {
        return cars[nowCar];
    }


    //刷新内容
    public void FreashPage()
    {
        CarControl.freshData();
        paintItemControl.FreshView(false);
        wheelControl.FreshView(false);
  
        for (int i = 0; i < carShows.Count; i++)
        {
            carShows[i].gameObject.SetActive(false);
        }
        carShows[nowCar].gameObject.SetActive(true);

        // The oil panel is shown for an unlocked car on the vehicle tab, targeted for a locked
        // one, and hidden on other tabs.
        if (currentState == GarageState.Vehicle)
        {
            if (cars[nowCar].isunlock)
            {
                UITween.SetTweenShow("OilPanel");
            }
            else
            {
                UITween.SetTweenTarget("OilPanel");
            }
        }
        else
        {
            UITween.SetTweenHide("OilPanel");
        }
    
        unlockTypePanel.SetUnlockData(GetNowCar(), UnlockCarProcess);


        // The CarLock tween runs only on a lock-state change, while ResetCamera is posted on every
        // refresh of a locked car.
        if (cars[nowCar].isunlock)//最下方的显示
        {
            if (isnowPageLock)
            {
                UITween.SetTweenHide("CarLock");
                isnowPageLock = false;

            }

  
        }
        else
        {
            if (!isnowPageLock)
            {
                UITween.SetTweenTarget("CarLock");

                isnowPageLock = true;
            }
        

            NotificationCenter.DefaultCenter.PostNotification(this, "ResetCamera");
        }

        // Upgrades are offered only below fullUpgradeLevelValue; UpgradeVehicleSuccess is the
        // callback and raises the level by one.
        upgradeTypePanel.SetUnlockType(GetNowCar().upgradeItem, UpgradeVehicleSuccess, cars[nowCar].nowLevel < fullUpgradeLevelValue);
        if (cars[nowCar].nowLevel >= fullUpgradeLevelValue)
        {
            UITween.ShowTween("UpgradeButton");
            UITween.ShowTween("UIUpdate");
        }
        else
        {
            UITween.HideTween("UpgradeButton");
            UITween.HideTween("UIUpdate");
        }




        PropertyDisplayer.SetFullValue(levelPropertyDisplayer, fullUpgradeLevelValue);
        PropertyDisplayer.Fill(levelPropertyDisplayer, cars[nowCar].nowLevel);

        // With speed 40, speedAdd 4, level 2 and full level 5, the bar shows 48 against a car
        // maximum of 60, drawn on the fullSpeedValue scale.
        float tempSpeed = cars[nowCar].speed + cars[nowCar].nowLevel * cars[nowCar].speedAdd;
        float tempMaxSpeed = cars[nowCar].speed + fullUpgradeLevelValue * cars[nowCar].speedAdd;
        PropertyDisplayer.SetFullValue(speedPropertyDisplayer, fullSpeedValue);
        PropertyDisplayer.Fill(speedPropertyDisplayer, tempSpeed, tempMaxSpeed);

        // Handling is worked out the same way against fullHandleValue.
        float tempHandl = cars[nowCar].handl + cars[nowCar].nowLevel * cars[nowCar].handlAdd;
        float tempMaxHandl = cars[nowCar].handl + fullUpgradeLevelValue * cars[nowCar].handlAdd;
        PropertyDisplayer.SetFullValue(handlePropertyDisplayer, fullHandleValue);
        PropertyDisplayer.Fill(handlePropertyDisplayer, tempHandl, tempMaxHandl);
    }

    public void OnGiftCarClaim()
    {
        FindObjectOfType<TopBarW>().OnFirstPuechaseClick();
    }

    /// <summary>
    /// Killing the tween with the same id first makes a repeated click restart the three-second
    /// timer rather than add a second restore.
    /// </summary>
    public void ClaimClicked()
    {
        claimTips.SetActive(true);
        claimButton.gameObject.SetActive(false);
        UITween.ShowTween("sprite");

        DOTween.Kill("claimbuttonclose");
        DOVirtual.DelayedCall(3f, delegate
        {
            claimTips.SetActive(false);
            claimButton.gameObject.SetActive(true);

        }).SetId<Tween>("claimbuttonclose");
    }


    /// <summary>
    /// Callback passed to unlockTypePanel in FreashPage; it marks the selected car unlocked, tells
    /// listeners, and redraws.
    /// </summary>
    private void UnlockCarProcess()
    {
        //实现解锁车辆的方法
        //车辆拥有属性
        GetNowCar().isunlock = true;
        NotificationCenter.DefaultCenter.PostNotification(this, "FreshButtonState");
      
        FreashPage();
        MasterAudio.PlaySound("Buy");
    }

    private void UpgradeVehicleSuccess()
    {
        cars[nowCar].nowLevel += 1;
        FreashPage();
        MasterAudio.PlaySound("upgrade");
    }


    void GoShop()
    {
        WidgetManager.Instance.Push(WidgetName.ShopPanle, true);
    }
   
    /// <summary>
    /// The jump and RefreshActive must come before PaintDragEnd, so the active cell views already
    /// show the current paint when it looks them up.
    /// </summary>
    public void PaintClick()
    {
        currentState = GarageState.Paint;
        UITween.ShowTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.HideTween("BuyCarBanner");
        UITween.HideTween("UpgardeBanner");

        paintButton.SetChoosed(true);
        wheelButton.SetChoosed(false);
        upgredeButton.SetChoosed(false);
        buyCarButton.SetChoosed(false);

        var temp = GetNowPaintNumber();
        paintItemControl.JumpTo(temp);
        paintScroller.RefreshActive();
        PaintDragEnd(temp);

        if (ShuLine.enabled == false)
            ShuLine.enabled = true;

        UITween.SetTweenHide("OilPanel");
    }

    /// <summary>
    /// Same ordering as PaintClick: the jump and refresh come before WheelDragEnd reads the cells.
    /// </summary>
    public void WheelClick()
    {
        currentState = GarageState.Wheel;
        UITween.HideTween("PaintBanner");
        UITween.ShowTween("WheelBanner");
        UITween.HideTween("BuyCarBanner");
        UITween.HideTween("UpgardeBanner");

        paintButton.SetChoosed(false);
        wheelButton.SetChoosed(true);
        upgredeButton.SetChoosed(false);
        buyCarButton.SetChoosed(false);
        var temp = GetNowWheelNumber();
        wheelControl.JumpTo(temp);
        wheelScroller.RefreshActive();
        WheelDragEnd(temp);

        if (ShuLine.enabled == false)
            ShuLine.enabled = true;

        UITween.SetTweenHide("OilPanel");
    }

    /// <summary>
    /// The upgrade tab hides the divider line that the other tabs show.
    /// </summary>
    public void UpgradeClick()
    {
        currentState = GarageState.Upgrade;
        UITween.HideTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.HideTween("BuyCarBanner");
        UITween.ShowTween("UpgardeBanner");

        UITween.SetTweenHide("OilPanel");

        paintButton.SetChoosed(false);
        wheelButton.SetChoosed(false);
        upgredeButton.SetChoosed(true);
        buyCarButton.SetChoosed(false);
        WatchAdToUnlockItem.CloseInfo();

        if (ShuLine.enabled == true)
            ShuLine.enabled = false;
    }

    /// <summary>
    /// currentState is set before FreashPage so the oil panel logic sees the vehicle tab.
    /// </summary>
    public void BuyCarClick()
    {
        currentState = GarageState.Vehicle;
        UITween.HideTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.ShowTween("BuyCarBanner");
        UITween.HideTween("UpgardeBanner");

        paintButton.SetChoosed(false);
        wheelButton.SetChoosed(false);
        upgredeButton.SetChoosed(false);
        buyCarButton.SetChoosed(true);

        if (ShuLine.enabled == false)
            ShuLine.enabled = true;


        FreashPage();

        WatchAdToUnlockItem.CloseInfo();
    }

    /// <summary>
    /// Unlocks the car at index 7 of the school-bus list; it does not call FreashPage.
    /// </summary>
    public void firstPurchaseReward()
    {
        cars[7].isunlock = true;
    }
}
