/*
 * One entry in a shop list of wheels, paints or cars. LoadData stores a GDEItemData and paints the
 * locked or unlocked look. OnClick reports the selection to the owning ItemListCtrl, then either
 * applies an unlocked item, moves the list's current index for cars, or offers the unlock price
 * through NewUnlockItem. Buying runs through BuyYes, which checks and deducts the user's money,
 * then WatchBuyOk, which marks the data unlocked, repaints it and hides the unlock button.
 * ItemListCtrl.CreatList sets datalist and nowIndex before calling LoadData.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

public class ItemBuyButton : MonoBehaviour
{
    /// <summary>
    /// 父物体
    /// </summary>
    public ItemListCtrl datalist;
    /// <summary>
    /// 当前的位置
    /// </summary>
    public int nowIndex;
    /// <summary>
    /// 选择的高亮图标
    /// </summary>
    public Image SelectImage;
    public Image paintColor;
    public Image button;
    public Image carlock;
    public Text needmoney;
    /// <summary>
    /// 按钮的数据
    /// </summary>
    public GDEItemData data;
    /// <summary>
    /// 条目类型枚举
    /// </summary>
    public ItemType type;

    /// <summary>
    /// 解锁按钮
    /// </summary>
    public NewUnlockItem buyUnlcokButton;

    //为了可读性
    public enum ItemType
    {
        wheel,
        paint,
        car
    };
    private void Start()
    {

    }
    /// <summary>
    /// The lock state comes only from ndata.isunlock, so calling this again with changed data
    /// repaints the entry in place.
    /// </summary>
    public void LoadData(GDEItemData ndata)
    {
        data = ndata;
        if(data.isunlock){
            SetUnLock();
        }else{
            SetLock();
        }
    }
    /// <summary>
    /// For a car whose index is not yet current, a click only moves NowItemIndex, whether the car
    /// is locked or not. A locked car never gets a purchase offer from here. Locked wheels and
    /// paints get the price text, BuyYes as the confirm callback and WatchBuyOk as the other
    /// callback.
    /// </summary>
    public void OnClick(bool isSound = true)
    {
        // The highlight moves to this entry before any lock check, so locked entries can also be
        // selected.
        datalist.CheckSelect(this);
        if (data.isunlock)
        {

            if (type == ItemType.car && datalist.NowItemIndex != nowIndex)
            {
                datalist.NowItemIndex = nowIndex;
            }
            else
            {
                ChangeData(this,isSound);
            }
            buyUnlcokButton.HideButton();
        }
        else if (type == ItemType.car && datalist.NowItemIndex != nowIndex)
        {
            datalist.NowItemIndex = nowIndex;
        }
        
        else if(type != ItemType.car)
        {
            buyUnlcokButton.
                SetMoneyButton(
                data.unLockItem.coin.ToString(),
                BuyYes,
                WatchBuyOk);
        }
    }

    // use this as event handler for UnlockItem component
    private void WatchBuyOk()
    {
        data.isunlock = true;
        SetUnLock();

        ChangeData(this, true);
        // 购买完成后关闭解锁按钮界面
        buyUnlcokButton.HideButton();
        DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
    }

    private void ChangeData(ItemBuyButton item,bool isSound)
    {
        //加载的是颜色还是车
        if (type == ItemType.paint)
        {
        }
        if (type == ItemType.wheel)
        {
        }
    }

    private void BuyYes()
    {
        // Equal money is enough. For example, money 100 and coin 100 leaves 0 and unlocks the
        // item.
        if (Main.Sington().GetUserData().money >= data.unLockItem.coin)
        {
            Main.Sington().GetUserData().money -= data.unLockItem.coin;
            WatchBuyOk();
        }
        else
        {
            // InfoWindowsCtrl 用来显示带有提示标签的 GameObject
            // 这里添加一个，让用户点击它后打开商店界面
            InfoWindowsCtrl.AddInfo(
                gameObject, 
                InfoWindowsCtrl.notEnoughtMoney,
                "GoShop",
                false);
        }
    }

    private void GoShop()
    {
        GameWindowInterface.OpenWindow(GameWindow.Shop);
    }

    /// <summary>
    /// 设置锁定的使用
    /// </summary>
    private void SetLock()
    {
        // Paint keeps its own colour at full alpha; wheels and cars show their icon sprite dimmed
        // to half-grey.
        Color color = data.paintcolor;
        if (type == ItemType.paint)
        {
            color.a = 1;
            paintColor.color = color;
        }
        if (type == ItemType.wheel)
        {
            color = Color.white * 0.5f;
            color.a = 1;
            paintColor.color = color;
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
        }
        if (type == ItemType.car)
        {
            color = Color.white * 0.5f;
            color.a = 1;
            paintColor.color = color;
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
        }
        // Whatever the type, the button background is dimmed to (0.5, 0.5, 0.5, 1). The lock
        // overlay is then shown and the price is written from unLockItem.coin.
        color = Color.white * 0.5f;
        color.a = 1;
        button.color = color;
        carlock.gameObject.SetActive(true);
        needmoney.text = "" + data.unLockItem.coin;
    }

    /// <summary>
    /// 设置解锁的使用
    /// </summary>
    private void SetUnLock()
    {
        // Paint keeps its stored colour, including its alpha. Wheels and cars then switch to white
        // so their icon sprite shows unaltered.
        paintColor.color = data.paintcolor;
        if (type == ItemType.wheel)
        {
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
            paintColor.color = Color.white;
        }
        if (type == ItemType.car)
        {
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
            paintColor.color = Color.white;
        }
        button.color = Color.white;
        carlock.gameObject.SetActive(false);
    }

}
