/*
 * Drives one entry in the scene selection list: LoadData fills it from the GDE scene record named
 * by key, showing its icon, upper-cased name and lock state and wiring the unlock panel. Every
 * button listens for "FreashSceneChoose"; the one whose key equals the user's current scene shows
 * its outline, reports itself with "FreashInfo" and updates the map view and lock button, while
 * the rest hide their outlines. Clicking selects a scene and broadcasts the refresh; clicking the
 * already selected unlocked scene loads the garage.
 */
using EETween;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class SceneButton : ZallalinComponent
{
    public Text sceneName;
    public Text needCoin;
    public Text needMoney;
    public Image view;
    public Image lockImage;
    public Image outLine;
    public GDESceneDataData data;
    public UnlockTypePanel unlockTypePanel;
    public bool maskColorWhileLockState = true;
    private void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashSceneChoose");
    }
    public void LoadData(string key)
    {
        GDEDataExtensions.TryGetCustom(key, out data);
        view.sprite = UnlockTypePanel.GetIcon(data);
        unlockTypePanel.SetUnlockData(data, UnlockSceneSuccess);
        sceneName.text = UnlockTypePanel.GetShowName(data).ToUpper();

        if(maskColorWhileLockState)
            view.color = !data.isunlock ? Color.white * 0.5f : Color.white;
        lockImage.gameObject.SetActive(!data.isunlock);
    }
    private void FreashSceneChoose()
    {
        // A refresh can arrive before LoadData has set data; such a button does nothing.
        if (data == null)
        {
            return;
        }
        if (Main.Sington().GetUserData().nowScene == data.Key)
        {
            outLine.gameObject.SetActive(true);
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashInfo");
        }
        else
        {
            outLine.gameObject.SetActive(false);
        }
        if (Main.Sington().GetUserData().nowScene == data.Key)
        {
            FindObjectOfType<MapViewInfo>().Show(view.sprite, sceneName.text, !data.isunlock);
            if (data.isunlock)
            {
                milaTor.Widget.UITween.HideTween("LockMapButton", true);
            }
            else
            {
                milaTor.Widget.UITween.ShowTween("LockMapButton", true);
            }
        }
    }
    public void OnClick()
    {
        // The load check runs before nowScene is reassigned, so the first click on an unlocked
        // scene only selects it and a second click loads; a locked scene is still selected, so its
        // lock state shows in the map view.
        if (data.isunlock)
        {
            if (Main.Sington().GetUserData().nowScene == data.Key)
            {
                Loading.LoadScene("Garage", "Loading");
            }
        }
        
        Main.Sington().GetUserData().nowScene = data.Key;
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
    }
    /// <summary>
    /// Given to the unlock panel as its success callback; LoadData is rerun so the dimming and lock
    /// icon are dropped.
    /// </summary>
    private void UnlockSceneSuccess()
    {
        data.isunlock = true;
        Main.Sington().GetUserData().nowScene = data.Key;
        LoadData(data.Key);
        DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
    }
}
