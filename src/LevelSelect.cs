/*
 * Fills the level-selection window for one game mode and keeps its page buttons in step. Start
 * runs only on the panel whose isSchoolModePanel matches the current mode. It collects that mode's
 * level keys, derives the page count, jumps to the page holding the user's last level, has
 * LevelListMaker create one icon per key, and sets each icon's number, stars and lock state.
 * Update watches Page for changes and refreshes which previous and next buttons are enabled.
 * CloseWindow defers the base close until the hide tween finishes.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine.UI;
using eeGames.Widget;

public class LevelSelect : GameWindowInterface
{
    public LevelListMaker maker;
    public string tableName = "LevelData";
    public string containKeys = "school";
    public bool isSchoolModePanel = false;
    public SelectType1 pageSelect;
    public Button[] prePageButtons;
    public Button[] nextPageButtons;
    public UITween WindowAnim;
    public float offectx = 10;
    public Image pageHintImage;
    public Sprite pageActivateSprite;
    public Sprite pageNoActivateSprite;
    public SelectType1 Page;
    private List<Image> pagelist = new List<Image>();
    private int nowPageIndex = 0;

    void Start()
    {
        // The panel built for the other mode stays empty.
        if (ModeInfo.GetSington().IsInSchoolBusMode == this.isSchoolModePanel)
        {
            List<string> keys = new List<string>();
            var tmpKeys = GDEDataExtensions.GetKeysList<GDELevelDataData>();
            GDELevelDataData tmpData;
            foreach (string key in tmpKeys)
            {
                GDEDataExtensions.TryGetCustom(key, out tmpData);
                // In school mode, keys containing containKeys are kept; otherwise only keys
                // without it are kept. With the default "school", "schoollevel3" fits school mode
                // and "level3" fits the other mode.
                if ((key.Contains(containKeys) && ModeInfo.GetSington().IsInSchoolBusMode)
                    || (!key.Contains(containKeys) && !ModeInfo.GetSington().IsInSchoolBusMode))
                {
                    keys.Add(key);
                }
            }
            // The page count is rounded up. For example, 23 keys at 10 per page gives 2.3, which
            // becomes 3 pages.
            int page = Mathf.CeilToInt(keys.Count * 1.0f / maker.GetPageCountPer());
            pageSelect.maxPage = page;


            if (ModeInfo.GetSington().IsInSchoolBusMode)
                pageSelect.SetAndClampNowPageIndex(maker.GetLevelPage(Main.Sington().GetUserData().schoolLevel));
            else
                pageSelect.SetAndClampNowPageIndex(maker.GetLevelPage(Main.Sington().GetUserData().professionLevel));

            Debug.Log("level keys count :" + keys.Count);
            // Icons are paired with keys by position, so icon i shows keys[i].
            List<GameObject> list = maker.MakeList(keys.Count);


            for (int i = 0; i < list.Count; i++)
            {
                GDELevelDataData td;
                GDEDataExtensions.TryGetCustom(keys[i], out td);
                if (!isSchoolModePanel)
                {
                    // The level number is the key after its prefix: 5 characters for "level" and
                    // 11 for "schoollevel", the heads used by Main.GetDataLevelKeyHead. For
                    // example, "level12" becomes 12.
                    list[i].GetComponent<LevelIcon>().level = int.Parse(td.Key.Remove(0, 5));
                }
                else
                {
                    list[i].GetComponent<LevelIcon>().level = int.Parse(td.Key.Remove(0, 11));
                }

                list[i].GetComponent<LevelIcon>().starCount = td.nowStars;
                if (td.isunlock == false)
                {
                    list[i].GetComponent<LevelIcon>().SetLock();
                }
                else
                {
                    list[i].GetComponent<LevelIcon>().SetUnLock();
                }
            }
            FreshPageState();
        }
    }

    public override void OpenWindow()
    {
        // Clearing listeners stops a pending close callback from a CloseWindow from firing when
        // the show tween ends.
        WindowAnim.TweenOverEvent.RemoveAllListeners();
        base.OpenWindow();
        WindowAnim.SetShow();
        WindowAnim.Show();
    }
    public override void CloseWindow()
    {
        WindowAnim.TweenOverEvent.RemoveAllListeners();
        // The window is only closed once the hide tween reports it has finished.
        WindowAnim.TweenOverEvent.AddListener(() =>
        {
            base.CloseWindow();
        });
        WindowAnim.Hide();
    }

    public void Back()
    {
        CloseWindow();
    }
    #region 菜单页面的点
    public void CreatePageHint()
    {
        // The existing image is dot 0. Page.maxPage - 1 clones follow, spaced offectx apart. For
        // example, 3 pages with offectx 10 puts the dots at x, x+10 and x+20.
        pagelist.Add(pageHintImage);
        for (int i = 1; i < Page.maxPage; i++)
        {

            Image nowImage = Instantiate(pageHintImage.gameObject).GetComponent<Image>();
            nowImage.transform.parent = pageHintImage.transform.parent;
            Vector3 pos = pageHintImage.GetComponent<RectTransform>().anchoredPosition;
            nowImage.GetComponent<RectTransform>().localScale = Vector3.one;
            pos.x += offectx * i;
            nowImage.GetComponent<RectTransform>().anchoredPosition = pos;
            pagelist.Add(nowImage);

        }
        pagelist[nowPageIndex].sprite = pageActivateSprite;
        pagelist[nowPageIndex].SetNativeSize();
    }
    void Update()
    {
        // nowPageIndex starts at 0, so the refresh runs only once Page.nowPage moves away from it.
        if (nowPageIndex != Page.nowPage)
        {
            nowPageIndex = Page.nowPage;
            FreshPageState();
        }
    }

    public void FreshPageState()
    {
        // These flags read pageSelect, while Update watches Page. With a single page, both button
        // sets are disabled.
        bool isFirstPage = pageSelect.nowPage == 0;
        bool isLastPage = pageSelect.nowPage == pageSelect.maxPage - 1;
        SetButtonInteractable(prePageButtons, !isFirstPage);
        SetButtonInteractable(nextPageButtons, !isLastPage);
    }

    private static void SetButtonInteractable(Button[] buttons, bool interactable)
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].interactable = interactable;
        }
    }
    #endregion
}
