/*
 * Fills the scene list with one SceneButton per GDE scene key, then asks all buttons to refresh;
 * the selected one answers with "FreashInfo", which stores it as nowButton and shows its info
 * text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using System.Linq;

public class SceneSelect : MonoBehaviour
{
    public LevelListMaker sceneCreator;
    public SceneButton nowButton;
    public Text info;
    void Start()
    {
        List<string> dataKeys = GDEDataExtensions.GetKeysList<GDESceneDataData>();
        List<GameObject> itemList = sceneCreator.MakeList(dataKeys.Count);

        // Items and keys are paired by index.
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].GetComponent<SceneButton>().LoadData(dataKeys[i]);
        }
        // Subscribed before the refresh is posted, so it is registered by the time the selected
        // button replies.
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashInfo");
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
    }
    void FreashInfo(NotificationCenter.Notification note)
    {
        nowButton = note.sender.gameObject.GetComponent<SceneButton>();
        info.text = note.sender.gameObject.GetComponent<SceneButton>().data.info;
    }
    public void Sake()
    {
        // Needs a prior FreashInfo to have set nowButton.
        nowButton.GetComponent<UnlockAnimate>().shake();
    }
    public void OnBack()
    {
        ChangeScene.StartChange("Cover", 2);
    }
    public void OnNext()
    {
        Loading.LoadScene("Garage", "Loading");
    }
}
