/*
 * Builds and refreshes a list of ItemBuyButton entries by cloning a hidden template under a panel,
 * one clone per GDEItemData, and tracks the selected entry. The first CreatList call instantiates
 * the entries and sets isFreash. After that, CreatList only reloads data into the existing
 * buttons. Car data is converted by CreateItemData before taking the same path, then one entry is
 * clicked silently. CheckSelect, called from each button's OnClick, lights the clicked entry's
 * highlight and clears all the others.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using GameDataEditor;

public class ItemListCtrl : MonoBehaviour
{
    /// <summary>
    /// 底板用来滚动的
    /// </summary>
    public RectTransform plane;
    /// <summary>
    /// 需要复制的物品
    /// </summary>
    public GameObject copyobj;
    /// <summary>
    /// 初始时位置
    /// </summary>
    private Vector2 startpos;
    /// <summary>
    /// 间隔距离
    /// </summary>
    public Vector2 offectDistance;
    /// <summary>
    /// 是否滚动的
    /// </summary>
    public bool isScroll;
    /// <summary>
    /// 是否可以重复刷新数据的
    /// </summary>
    public bool isFreash;
    /// <summary>
    /// 所有创建的组件集合
    /// </summary>
    public List<GameObject> list = new List<GameObject>();
    /// <summary>
    /// 记录当前选择的中建的
    /// </summary>
    public int NowItemIndex = -1;
    /// <summary>
    /// 条目按钮列表
    /// </summary>
    public List<ItemBuyButton> itemlist = new List<ItemBuyButton>();
    /// <summary>
    /// 当前条目类型
    /// </summary>
    public ItemType itemType;

    public enum ItemType
    {
        paint,
        wheel,
        car
    };
    private void Start()
    {
        // Hiding the template means only the clones appear; each clone is activated in CreatList.
        copyobj.SetActive(false);
    }

    #region 物品创建和维护

    /// <summary>
    /// index must lie within itemlist. The click is made with isSound false.
    /// </summary>
    public void DefaultOnCilic(int index)
    {
        itemlist[index].OnClick(false);
    }

    /// <summary>
    /// 调用物品按钮的OnClick事件
    /// </summary>
    public void DefaultOnCilic(GDEItemData item){
        // When no key matches, index stays 0 and the first entry is clicked.
        int index = 0;

        for (int i = 0; i < itemlist.Count; i++)
        {
            if(itemlist[i].data.Key == item.Key){
                index = i;
                break;
            }
        }
        Debug.Log("当前选择道具"+itemType.ToString()+"-" +index);
        DefaultOnCilic(index);
    }
    /// <summary>
    /// 创建物体通过数据
    /// </summary>
    public void CreatList(List<GDEItemData> datas)
    {
        if (isFreash)
        {
            FreashData(datas);
            return;
        }
        Debug.Log(transform.name + "创建列表:" + itemType.ToString());
        list = new List<GameObject>();
        startpos = copyobj.GetComponent<RectTransform>().anchoredPosition;
        if (isScroll)
        {
            // The panel height is the count times the absolute y step, with a fixed width of 140.
            // For example, 6 items with offectDistance.y of -120 gives a height of 720.
            plane.sizeDelta = new Vector2(140, datas.Count * Mathf.Abs(offectDistance.y));
            plane.GetComponent<Image>().enabled = false;
        }
        for (int i = 0; i < datas.Count; i++)
        {
            GameObject nobj = Instantiate(copyobj);
            nobj.transform.SetParent(plane);
            nobj.transform.localScale = Vector3.one;
            nobj.SetActive(true);
            nobj.name = "ItemListInfo_[" + i + "]";
            // Entry i sits at startpos + i × offectDistance. With startpos (0, -50) and an offset
            // of (0, -120), entry 2 lands at (0, -290).
            nobj.GetComponent<RectTransform>().anchoredPosition = new Vector2(startpos.x + i * offectDistance.x, startpos.y + i * offectDistance.y);
            ItemBuyButton button = nobj.GetComponent<ItemBuyButton>();
            button.nowIndex = i;
            list.Add(nobj);
            itemlist.Add(button);
            // nowIndex is set before LoadData so the button knows its slot when it first paints.
            button.LoadData(datas[i]);

        }
        // From now on, CreatList and CreateCarList take their refresh paths instead of cloning
        // again.
        isFreash = true;
    }
    /// <summary>
    /// 刷新数据
    /// </summary>
    /// <param name="datas"></param>
    public void FreashData(List<GDEItemData> datas)
    {
        isFreash = true;
        // datas[i] goes to itemlist[i]. datas must not have more entries than itemlist.
        for (int i = 0; i < datas.Count; i++)
        {
            itemlist[i].LoadData(datas[i]);
        }
    }

    public void CreateCarList(List<GDECarData> datas,int index=0)
    {
        // On later calls, FreashCarData leaves the car entries and the selection as they are, and
        // index is not clicked.
        if (isFreash)
        {
            FreashCarData();
            return;
        }
        List<GDEItemData> mList = new List<GDEItemData>();
        for (int i = 0; i < datas.Count; i++)
        {
            mList.Add(CreateItemData(datas[i]));
        }
        CreatList(mList);
        // On the first build NowItemIndex is -1. Clicking entry 0 therefore only sets NowItemIndex
        // to 0 through the car branch of OnClick.
        DefaultOnCilic(index);
    }
    /// <summary>
    /// 刷新车辆数据
    /// </summary>
    public void FreashCarData()
    {
    }





    public GDEItemData CreateItemData(GDECarData data)
    {
        // The car key doubles as the icon name, so the sprite is loaded from "Icon/" + Key, and
        // the paint colour is white.
        GDEItemData ndata = new GDEItemData(data.Key);
        ndata.isunlock = data.isunlock;
        ndata.unLockItem.coin = data.unLockItem.coin;
        Debug.Log(data.Key + ":" + data.unLockItem.coin);
        ndata.paintcolor = Color.white;
        ndata.icon = data.Key;
        return ndata;
    }
    #endregion




    /// <summary>
    /// 检查是否选中
    /// </summary>
    public void CheckSelectItem()
    {

    }
    /// <summary>
    /// 检查选中物体
    /// </summary>
    public void CheckSelect(ItemBuyButton item)
    {
        for (int i = 0; i < itemlist.Count; i++)
        {
            // Entries are compared by reference, so only the very button passed in is highlighted.
            if (item == itemlist[i])
            {
                itemlist[i].SelectImage.enabled = true;
            }
            else
            {
                itemlist[i].SelectImage.enabled = false;
            }
        }
    }
}
