/*
 * Drives the garage, shop, level, scene and mode screens through their public handlers and checks
 * both the saved data and the visible UI. MakeGarage, Levels and Scenes put the component on an
 * inactive object, wire every field it reads, then activate it and run one frame, so start-up code
 * sees a complete object. Every test calls Engine.Reset first and sets the user's coins through
 * Main before pressing a button, so a price check can be tried just below and at or above the
 * price.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EnhancedUI.EnhancedScroller;
using GameDataEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GarageTests
{
    /// <summary>
    /// Passing false to SetParent keeps the local transform as set; a null parent leaves the object
    /// at the scene root.
    /// </summary>
    static T Make<T>(string name = "o", Transform parent = null) where T : Component
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent, false);
        return g.AddComponent<T>();
    }

    static GameObject Child(Component parent, string name = "c") { return Make<Transform>(name, parent.transform).gameObject; }

    static GDEUserDataData User() { return Main.Sington().GetUserData(); }

    static GDECarData Car(string key) { return GDEDataExtensions.TryGetCustom<GDECarData>(key); }

    /// <summary>
    /// The coin price text and the coin, dollar and watch buttons are separate children, so each
    /// button's active state can be read on its own.
    /// </summary>
    static UnlockTypePanel Panel(Transform parent = null)
    {
        var p = Make<UnlockTypePanel>("panel", parent);
        p.coinText = Child(p).AddComponent<Text>();
        p.coinButton = Child(p);
        p.dollarButton = Child(p);
        p.watchButton = Child(p);
        return p;
    }

    /// <summary>
    /// The choosedState child marks the selected tab; tab changes are checked through that child's
    /// active state.
    /// </summary>
    static ThreeStateButton Tab()
    {
        var b = Make<ThreeStateButton>();
        b._button = b.gameObject.AddComponent<Button>();
        b.choosedState = Child(b);
        return b;
    }

    /// <summary>
    /// The five cells are placed in activeCellViews by hand, so the paint test's index 3 refers to
    /// one of these.
    /// </summary>
    static EnhancedScroller Scroller()
    {
        var s = Make<EnhancedScroller>();
        for (int i = 0; i < 5; i++) s.activeCellViews.Add(Make<CarItemsView>("cell", s.transform));
        return s;
    }

    // The Garage scene: its panels, scrollers, tabs, list controls and the speed bar.
    static Garage MakeGarage()
    {
        // The object stays inactive until every reference is set, because Unity runs Awake and
        // OnEnable only on activation; the frame at the end lets Start run.
        var go = new GameObject("Garage");
        go.SetActive(false);
        var g = go.AddComponent<Garage>();
        g.busSpace = Child(g, "busSpace").transform;
        g.unlockTypePanel = Panel();
        g.upgradeTypePanel = Panel();
        g.buyCarScroller = Scroller();
        g.paintScroller = Scroller();
        g.wheelScroller = Scroller();
        g.paintButton = Tab();
        g.wheelButton = Tab();
        g.upgredeButton = Tab();
        g.buyCarButton = Tab();
        g.CarControl = Make<BuyCarControl>();
        g.paintItemControl = Make<PaintItemControl>();
        g.wheelControl = Make<WheelItemControl>();
        g.ShuLine = Make<Image>();
        var bar = Make<PropertyDisplayer>();
        bar.bar = bar.gameObject.AddComponent<Image>();
        // One speed bar is enough, since the upgrade test reads only index 0.
        g.speedPropertyDisplayer.Add(bar);
        go.SetActive(true);
        Engine.Frame(0.1f);
        return g;
    }

    [Fact]
    public void Garage_BuysALockedBusWithEnoughCoinsOnly()
    {
        Engine.Reset();
        var g = MakeGarage();
        // Index 1 of the car list is bus2, whose coin price the panel shows as 500.
        g.BuyCarDragEnd(1);
        var panel = g.unlockTypePanel;
        Assert.Equal("500", panel.coinText.text);
        // 499 is one below that price, so the purchase is refused and the coins kept.
        User().money = 499;
        panel.OnCoinUnlock();
        Assert.False(Car("bus2").isunlock);
        Assert.Equal(499, User().money);

        // 600 pays 500 and leaves 100; once the bus is owned the coin button hides.
        User().money = 600;
        panel.OnCoinUnlock();
        Assert.True(Car("bus2").isunlock);
        Assert.Equal(100, User().money);
        Assert.False(panel.coinButton.activeSelf);
    }

    [Fact]
    public void UnlockPanel_ShowsTheFlagsWays_AdUnlocksOnlyAfterAWatchedAd_DollarNeverUnpaid()
    {
        Engine.Reset();
        var g = MakeGarage();
        var panel = g.unlockTypePanel;
        // Index 3 offers coin and watch but no dollar button; the asserted array is in the order
        // coin, dollar, watch.
        g.BuyCarDragEnd(3);
        Assert.Equal(new[] { true, false, true }, new[] { panel.coinButton, panel.dollarButton, panel.watchButton }.Select(b => b.activeSelf));

        // Index 5 is bus6, a dollar item: the first click finds no restorable bus6_pack and
        // changes nothing, the second finds it, unlocks the bus and counts its stock down to 0.
        g.BuyCarDragEnd(5);
        Assert.True(panel.dollarButton.activeSelf);
        panel.OnDollarUnlock();
        Assert.False(Car("bus6").isunlock);
        ZallalinSDK.Instance().restorable.Add("bus6_pack");
        panel.OnDollarUnlock();
        Assert.True(Car("bus6").isunlock);
        Assert.Equal(0, Car("bus6").unLockItem.goodCount);

        // Index 4 is bus5: with no ad ready the watch click leaves it locked, and once
        // RewardAdReady is set the same click unlocks it.
        g.BuyCarDragEnd(4);
        panel.OnWatchUnlock();
        Assert.False(Car("bus5").isunlock);
        ZallalinSDK.Instance().RewardAdReady = true;
        panel.OnWatchUnlock();
        Assert.True(Car("bus5").isunlock);
    }

    [Fact]
    public void Garage_UpgradesUpToLevel5_SpeedBarReadsSpeedPlusLevelTimesAdd()
    {
        Engine.Reset();
        var g = MakeGarage();
        // The upgrade tab is marked chosen and the buy tab is not.
        g.UpgradeClick();
        Assert.True(g.upgredeButton.choosedState.activeSelf);
        Assert.False(g.buyCarButton.choosedState.activeSelf);
        User().money = 5000;
        // Clicks until the coin button hides, at most ten times; reaching level 5 costs 5 × 300,
        // leaving 5000 − 1500 = 3500 coins.
        for (int i = 0; i < 10 && g.upgradeTypePanel.coinButton.activeSelf; i++) g.upgradeTypePanel.OnCoinUnlock();
        Assert.Equal(5, Car("bus1").nowLevel);
        Assert.Equal(5000 - 5 * 300, User().money);

        // The bar reads speed plus level times the step, 40 + 5 × 4 = 60, and fills 60 / 70 ≈
        // 0.857, checked to four places.
        var bar = g.speedPropertyDisplayer[0];
        Assert.Equal(40 + 5 * 4, bar.value);
        Assert.Equal(60 / 70f, bar.bar.fillAmount, 4);
    }

    [Fact]
    public void Garage_LockedPaintIsPreviewed_PlayPutsBackTheLastUnlocked()
    {
        Engine.Reset();
        var g = MakeGarage();
        // Opening the paint tab lists bus1's paints; the fourth cell holds paint1, the one fitted
        // now.
        g.PaintClick();
        Assert.Equal("paint1", ((CarItemsView)g.paintScroller.activeCellViews[3])._data.Key);
        // Scrolling to entry 2 fits paint3 on bus1 as a preview although it is locked; Play then
        // puts back the last unlocked paint and stores bus1 as the current car.
        g.paintItemControl.JumpTo(2);
        g.paintScroller.DragEndEvent(2);
        Assert.Equal("paint3", Car("bus1").nowpaint.Key);

        g.Play();
        Assert.Equal("paint1", Car("bus1").nowpaint.Key);
        Assert.Equal("bus1", User().nowcar);
    }

    [Fact]
    public void Garage_OpensTheDailyPanelOncePerDay_AndTheOfferTipWhileUnbought()
    {
        Engine.Reset();
        // The top bar with its daily button and the first-purchase offer are created before the
        // garage, so they exist when it starts.
        Make<TopBarW>().dailyButton = new GameObject();
        var offer = Make<FirstPurchaseSingleton>();
        MakeGarage();
        // 25 frames of 0.1 s give 2.5 s; by then exactly one widget is open, the garage tip flag
        // is stored as 1 and today no longer counts as the first entry.
        for (int i = 0; i < 25; i++) Engine.Frame(0.1f);
        Assert.Equal(1, eeGames.Widget.WidgetManager.Instance.nowStackSize);
        Assert.Equal(1, PlayerPrefs.GetInt("ShowGarageTip1"));
        Assert.False(DailyBonusControl.TodayIsFirstEnterGame());

        // The offer stays visible while it is unbought; selling bus8 turns it off.
        Assert.True(offer.CheckButtonState());
        Main.SellUnlockItems(Car("bus8"));
        Assert.False(offer.CheckButtonState());
    }

    [Fact]
    public void GarageHints_ShowWhatCoinsOrAReadyAdCanUnlock()
    {
        Engine.Reset();
        var g = MakeGarage();
        // The hint checker watches this garage; each hint is a bare object whose active state is
        // read.
        var c = Make<GarageUnlockCheck>();
        c.targetGarage = g;
        GameObject paint = c.paintUnlockAvailable = new GameObject(), tyre = c.tyreUnlockAvailable = new GameObject();
        GameObject up = c.upgradeAvailable = new GameObject(), buy = c.buyCarAvailable = new GameObject();
        // 250 coins turn on the paint hint alone.
        User().money = 250;
        Engine.Frame(0.1f);
        Assert.Equal(new[] { true, false, false, false }, new[] { paint, tyre, up, buy }.Select(o => o.activeSelf));

        // A ready ad offers the watch-unlockable wheel and bus; the locked bus shows no paint hint.
        ZallalinSDK.Instance().RewardAdReady = true;
        g.BuyCarDragEnd(1);
        // A 0.3 s frame runs after each change before the hints are read.
        Engine.Frame(0.3f);
        Assert.Equal(new[] { false, false, false, true }, new[] { paint, tyre, up, buy }.Select(o => o.activeSelf));
        g.BuyCarDragEnd(0);
        Engine.Frame(0.3f);
        Assert.True(tyre.activeSelf);
    }

    [Fact]
    public void CarPreviewList_OneButtonABus_ClickChoosesItAndShakesWhenLocked()
    {
        Engine.Reset();
        var g = MakeGarage();
        var shaker = Make<UnlockAnimate>();
        var maker = Make<LevelListMaker>();
        // The preview button is a template that LevelListMaker copies once per car, each copy with
        // its own lock object and chosen image.
        maker.template = new GameObject("carButton");
        var pb = maker.template.AddComponent<CarPreviewButton>();
        pb.lockObj = Child(pb);
        pb.choosedImage = Child(pb).AddComponent<Image>();
        pb.garage = g;
        // The list is wired while inactive and shares the garage's car list, so button indices
        // match the garage's car indices.
        var go = new GameObject("carList");
        go.SetActive(false);
        var view = go.AddComponent<CarListView>();
        view.carButtonsMaker = maker;
        view.carButtonDrag = Make<CarButtonDrag>();
        view.cars = g.cars;
        go.SetActive(true);
        Engine.Frame(0.1f);

        var buttons = view.ButtonList.Select(b => b.GetComponent<CarPreviewButton>()).ToList();
        // Eight cars give eight buttons and eight drag pages, one car a page; bus1 is open and
        // bus2 locked.
        Assert.Equal(8, buttons.Count);
        Assert.Equal(8, view.carButtonDrag.maxPage);
        Assert.Equal(new[] { false, true }, buttons.Take(2).Select(b => b.lockObj.activeSelf));

        // Choosing button 2 then 1 leaves 1 as the garage car and moves the chosen mark with it;
        // button 1 is locked, so after a frame the UnlockAnimate object has moved off x 0.
        buttons[2].OnClick();
        buttons[1].OnClick();
        Assert.Equal(1, g.nowCar);
        Assert.Equal(new[] { false, true, false }, buttons.Take(3).Select(b => b.choosedImage.gameObject.activeSelf));
        Engine.Frame(0.1f);
        Assert.NotEqual(0, shaker.transform.localPosition.x);

        // Dragging back to page 0 selects bus1; buying bus2 for its 500 coins then clears the lock
        // on its list button, so the list follows unlocks made through the garage panel.
        view.DragEnd(0);
        Assert.Equal(0, g.nowCar);
        g.BuyCarDragEnd(1);
        User().money = 500;
        g.unlockTypePanel.OnCoinUnlock();
        Assert.False(buttons[1].lockObj.activeSelf);
    }

    // A shop row of wheels built from a template entry.
    static ItemListCtrl Shop()
    {
        // The plane is the list's content area; the template entry is a wheel buyer with its
        // images, price text and buy and watch buttons as children, and CreatList fills itemlist
        // with one entry per bus1 wheel.
        var list = Make<ItemListCtrl>();
        list.plane = (RectTransform)Child(list, "plane").transform;
        var b = Make<ItemBuyButton>("entry");
        list.copyobj = b.gameObject;
        b.datalist = list;
        b.type = ItemBuyButton.ItemType.wheel;
        b.SelectImage = Child(b).AddComponent<Image>();
        b.paintColor = Child(b).AddComponent<Image>();
        b.button = Child(b).AddComponent<Image>();
        b.carlock = Child(b).AddComponent<Image>();
        b.needmoney = Child(b).AddComponent<Text>();
        var u = b.buyUnlcokButton = Child(b).AddComponent<NewUnlockItem>();
        u.priceText = Child(u).AddComponent<Text>();
        u.buyButton = Child(u).AddComponent<Button>();
        u.watchButton = Child(u).AddComponent<Button>();
        list.CreatList(Car("bus1").wheel_list);
        return list;
    }

    [Fact]
    public void Shop_RefusesAWheelCostingMoreThanTheUserHas_AndOffersTheShop()
    {
        Engine.Reset();
        // Entry 1 is bus1's second wheel, priced 300; 299 coins is one short.
        var entry = Shop().itemlist[1];
        User().money = 299;
        entry.OnClick();
        Assert.Equal("300", entry.buyUnlcokButton.priceText.text);
        // The refused buy leaves an InfoWindowsCtrl dialog; answering Yes brings up an object
        // named Shop.
        entry.buyUnlcokButton.buyButton.onClick.Invoke();
        Assert.False(Car("bus1").wheel_list[1].isunlock);
        Assert.Equal(299, User().money);

        UnityEngine.Object.FindObjectOfType<InfoWindowsCtrl>().Yes();
        Assert.NotNull(GameObject.Find("Shop"));
    }

    [Fact]
    public void Shop_BuysWithEnoughCoins_OrForAWatchedAd()
    {
        Engine.Reset();
        var list = Shop();
        var entry = list.itemlist[1];
        // A reset wallet holds 1000 coins, so the 300 wheel leaves 700; the lock image and the buy
        // button both hide afterwards.
        Assert.True(entry.carlock.gameObject.activeSelf);
        entry.OnClick();
        entry.buyUnlcokButton.buyButton.onClick.Invoke();
        Assert.Equal(700, User().money);
        Assert.True(Car("bus1").wheel_list[1].isunlock);
        Assert.False(entry.carlock.gameObject.activeSelf);
        Assert.False(entry.buyUnlcokButton.buyButton.gameObject.activeSelf);

        // A second reset gives a fresh list; the watch button unlocks the wheel only once an ad is
        // ready, and no coins are spent.
        Engine.Reset();
        entry = Shop().itemlist[1];
        entry.OnClick();
        entry.buyUnlcokButton.watchButton.onClick.Invoke();
        Assert.False(Car("bus1").wheel_list[1].isunlock);
        ZallalinSDK.Instance().RewardAdReady = true;
        entry.buyUnlcokButton.watchButton.onClick.Invoke();
        Assert.True(Car("bus1").wheel_list[1].isunlock);
        Assert.Equal(1000, User().money);
    }


    // The school-mode level window, with a level icon template.
    static LevelSelect Levels(int perPage = 12)
    {
        // perPage sets how many icons share a page; the page selector doubles as Page, and one
        // previous and one next button are enough for the interactable checks.
        var go = new GameObject("levels");
        go.SetActive(false);
        var ls = go.AddComponent<LevelSelect>();
        ls.isSchoolModePanel = true;
        ls.maker = Make<LevelListMaker>();
        ls.maker.pageCountPer = perPage;
        var icon = Make<LevelIcon>("icon");
        icon.levelText = Child(icon).AddComponent<Text>();
        icon.levelText2 = Child(icon).AddComponent<Text>();
        icon.lockimage = Child(icon);
        icon.star = Child(icon).AddComponent<Image>();
        icon.stars = Enumerable.Range(0, 3).Select(i => Child(icon).AddComponent<Image>()).ToArray();
        ls.maker.template = icon.gameObject;
        ls.pageSelect = ls.Page = Make<SelectType1>();
        ls.prePageButtons = new[] { Make<Button>() };
        ls.nextPageButtons = new[] { Make<Button>() };
        go.SetActive(true);
        Engine.Frame(0.1f);
        return ls;
    }

    static List<LevelIcon> Icons(LevelSelect ls)
    {
        // Icons are taken in hierarchy order, which the tests treat as level order.
        return ls.maker.GetComponentsInChildren<LevelIcon>().ToList();
    }

    [Fact]
    public void LevelSelect_OneIconALevelWithStarsAndLock_ClickOnUnlockedPlaysIt()
    {
        Engine.Reset();
        // Level 1 holds two stars before the window is built, so its icon shows two white stars
        // and one grey transparent one.
        Main.Sington().GetNowLevelData(1).nowStars = 2;
        var icons = Icons(Levels());
        // Five school levels give five icons, and only level 1 is open.
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, icons.Select(i => i.level));
        Assert.Equal(new[] { false, true }, icons.Take(2).Select(i => i.lockimage.activeSelf));
        Assert.Equal(new[] { Color.white, Color.white, new Color(0.3f, 0.3f, 0.3f, 0) }, icons[0].stars.Select(s => s.color));
        Assert.Equal("1", icons[0].levelText.text);

        // Menu is loaded first so the locked icon's click is seen to load nothing after it;
        // clicking open level 1 loads ingame and stores 1 as both the current and the school
        // level.
        Assert.Equal("Menu", LoadingScene.After(() => { SceneManager.LoadScene("Menu"); icons[1].OnClick(); }));
        Assert.Equal("ingame", LoadingScene.After(() => icons[0].OnClick()));
        Assert.Equal(1, User().nowlevel);
        Assert.Equal(1, User().schoolLevel);

        // A freshly built window picks up level 2 being unlocked in the data.
        Main.Sington().GetNowLevelData(2).isunlock = true;
        Assert.False(Icons(Levels())[1].islock);
    }

    [Fact]
    public void LevelSelect_PagesRoundUp_AndOpenAtTheLastLevelsPageClamped()
    {
        Engine.Reset();
        User().schoolLevel = 5;
        // Two icons a page for five levels is 2.5, rounded up to 3 pages; school level 5 sits on
        // zero-based page 2, the last, so only the previous button works.
        var ls = Levels(2);
        Assert.Equal(3, ls.pageSelect.maxPage);
        Assert.Equal(2, ls.pageSelect.nowPage);
        Assert.True(ls.prePageButtons[0].interactable);
        Assert.False(ls.nextPageButtons[0].interactable);

        // Level 9 lies past the last page and is clamped back to page 2.
        User().schoolLevel = 9;
        Assert.Equal(2, Levels(2).pageSelect.nowPage);
    }

    // The scene list with its map view; each scene button carries an unlock panel.
    static SceneSelect Scenes(MapViewInfo map)
    {
        // The map view shows the chosen scene's picture, name and lock; each scene button is a
        // template copied by the scene creator and carries its own unlock panel.
        map.view = map.gameObject.AddComponent<Image>();
        map.sceneName = Child(map).AddComponent<Text>();
        map.lockObj = Child(map);
        var go = new GameObject("scenes");
        go.SetActive(false);
        var sel = go.AddComponent<SceneSelect>();
        sel.info = Child(sel).AddComponent<Text>();
        sel.sceneCreator = Make<LevelListMaker>();
        var b = Make<SceneButton>("sceneButton");
        b.sceneName = Child(b).AddComponent<Text>();
        b.view = Child(b).AddComponent<Image>();
        b.lockImage = Child(b).AddComponent<Image>();
        b.outLine = Child(b).AddComponent<Image>();
        b.unlockTypePanel = Panel(b.transform);
        sel.sceneCreator.template = b.gameObject;
        go.SetActive(true);
        Engine.Frame(0.1f);
        return sel;
    }

    [Fact]
    public void SceneSelect_SecondClickOnTheChosenUnlockedSceneLoadsGarage()
    {
        Engine.Reset();
        var map = Make<MapViewInfo>();
        var sel = Scenes(map);
        var b = sel.sceneCreator.GetComponentsInChildren<SceneButton>().ToList();
        // On start the first button is chosen and its name fills both the info text and the map.
        Assert.Equal(b[0], sel.nowButton);
        Assert.Equal("Scene 1", sel.info.text);
        Assert.Equal("SCENE1", map.sceneName.text);

        // A locked scene is chosen and shown locked, but never loads.
        Assert.Equal("", LoadingScene.After(() => { b[1].OnClick(); b[1].OnClick(); }));
        Assert.Equal("scene2", User().nowScene);
        Assert.True(map.lockObj.activeSelf);
        // Only the clicked button shows its outline.
        Assert.Equal(new[] { false, true }, b.Select(x => x.outLine.gameObject.activeSelf));

        // On the chosen open scene the first click only chooses it again; the second loads Garage.
        Assert.Equal("", LoadingScene.After(() => b[0].OnClick()));
        Assert.Equal("Garage", LoadingScene.After(() => b[0].OnClick()));
    }

    [Fact]
    public void SceneSelect_LockedSceneIsBoughtWithEnoughCoinsAndChosen()
    {
        Engine.Reset();
        // Button 1 is scene2, still locked.
        var b = Scenes(Make<MapViewInfo>()).sceneCreator.GetComponentsInChildren<SceneButton>()[1];
        Assert.True(b.lockImage.gameObject.activeSelf);
        // 2500 coins less the scene's 2000 price leaves 500; the bought scene also becomes the
        // current scene, and its lock and coin button hide.
        User().money = 2500;
        b.unlockTypePanel.OnCoinUnlock();
        Assert.True(GDEDataExtensions.TryGetCustom<GDESceneDataData>("scene2").isunlock);
        Assert.Equal(500, User().money);
        Assert.Equal("scene2", User().nowScene);
        Assert.False(b.lockImage.gameObject.activeSelf);
        Assert.False(b.unlockTypePanel.coinButton.activeSelf);
    }

    [Fact]
    public void ModeInfo_StartsInSchoolMode_AndKeepsACarPosePerMode()
    {
        Engine.Reset();
        // A reset starts in school-bus mode with free mode locked.
        var mode = ModeInfo.GetSington();
        Assert.True(mode.IsInSchoolBusMode && mode.UnlockSchoolBusMode);
        Assert.False(mode.IsInFreeMode || mode.UnlockFreeMode);
        // The pose is stored under the school mode's key; free mode has none stored yet and reads
        // zero.
        mode.StoreCarPosition(new Vector3(1, 2, 3), new Vector3(0, 90, 0));

        mode.IsInSchoolBusMode = false;
        mode.IsInFreeMode = true;
        Assert.Equal("FreeMode", mode.GetCurrentModeKey());
        Assert.Equal(Vector3.zero, mode.oldCarPosition());
        mode.StoreCarPosition(new Vector3(7, 0, 0), Vector3.zero);

        mode.IsInFreeMode = false;
        mode.IsInSchoolBusMode = true;
        // Back in school mode, GameStartSet brings back the pose stored under that key, not the
        // one stored for free mode.
        mode.GameStartSet();
        Assert.Equal(new Vector3(1, 2, 3), mode.oldCarPosition());
        Assert.Equal(new Vector3(0, 90, 0), mode.oldCarAngle());

        // The mode's star count reads the user's nowStars.
        User().nowStars = 7;
        Assert.Equal(7, mode.NowStarNumber());
    }

    [Fact]
    public void ModeData_CopiesEachModesSavedStateUnderItsName()
    {
        Engine.Reset();
        // Source b holds one unlocked Free mode with 30 oil at x 4; target a holds one Other mode.
        var from = new ModeItem { modeName = "Free", oilData = new OilData { oilName = "OilF" } };
        from.unlock = true;
        from.oilData.nowOil = 30;
        from.oldPosition = new Vector3(4, 0, 0);
        var a = ScriptableObject.CreateInstance<ModeData>();
        var b = ScriptableObject.CreateInstance<ModeData>();
        a.modes = new[] { new ModeItem { modeName = "Other", oilData = new OilData() } };
        b.modes = new[] { from };
        // a's only entry takes the name, unlock flag, oil and position of b's only entry; a new
        // ModeItem starts locked.
        a.CopyData(b);
        var to = a.modes[0];
        Assert.Equal(("Free", true, 30f, new Vector3(4, 0, 0)), (to.modeName, to.unlock, to.oilData.nowOil, to.oldPosition));
        Assert.False(new ModeItem { modeName = "Other" }.unlock);
    }

    [Fact]
    public void ModeButtons_ShowEachModesStateItems_SharedShowWins_OnlyAnOpenModeStarts()
    {
        Engine.Reset();
        // open keeps its mode unset and sits at x 5, locked is free mode at x 0; GetModeList is
        // expected to gather them as locked, then open.
        var items = Make<ModeUnlockStateItems>();
        var open = Make<ModeSelectBaseButton>("open", items.transform);
        var locked = Make<ModeSelectBaseButton>("locked", items.transform);
        locked.mode = ModeTypes.freeMode;
        open.transform.position = new Vector3(5, 0, 0);
        // shared is an unlocked-state item of open and a locked-state item of locked; after a
        // frame it shows, so one button's show wins over another's hide.
        GameObject shared = new GameObject(), openLock = new GameObject(), lockedOpen = new GameObject();
        open.hasUnLockStateItems.Add(shared);
        open.lockStateItems.Add(openLock);
        locked.hasUnLockStateItems.Add(lockedOpen);
        locked.lockStateItems.Add(shared);
        items.GetModeList();
        Assert.Equal(new[] { locked, open }, items.modeList);
        Engine.Frame(0.1f);
        Assert.Equal(new[] { true, false, false }, new[] { shared, openLock, lockedOpen }.Select(o => o.activeSelf));

        // A locked mode's click does nothing; once unlocked it becomes the only current mode.
        var mode = ModeInfo.GetSington();
        // The click on still-locked free mode neither switches the mode nor loads a scene.
        locked.OnClick();
        Assert.False(mode.IsInFreeMode);
        Assert.NotEqual("Loading", SceneManager.GetActiveScene().name);
        // Unlocking free mode shows its unlocked items; its click then loads ingame, makes
        // FreeMode the current key and records the first entry.
        mode.UnlockFreeMode = true;
        Engine.Frame(0.1f);
        Assert.Equal(new[] { true, false, true }, new[] { shared, openLock, lockedOpen }.Select(o => o.activeSelf));
        Assert.Equal("ingame", LoadingScene.After(locked.OnClick));
        Assert.Equal("FreeMode", mode.GetCurrentModeKey());
        Assert.True(mode.HasEnterFreeMode);
        // Clicking open, whose mode is unset, leaves no current mode key.
        open.OnClick();
        Assert.Equal("", mode.GetCurrentModeKey());
    }
}
