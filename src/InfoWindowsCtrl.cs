using UnityEngine;

// A yes/no dialog that answers by sending the named method to the target's object.
public class InfoWindowsCtrl : MonoBehaviour
{
    public static string notEnoughtMoney = "Not enough money!";
    public string info;
    GameObject target;
    string yesMethod, noMethod;
    float oldScale = -1;

    // pauseGame stops the game's time while the dialog is open.
    public static void AddInfo(GameObject target, string info, string yesMethod, bool pauseGame = true, string noMethod = null)
    {
        var w = new GameObject("InfoWindow").AddComponent<InfoWindowsCtrl>();
        w.target = target;
        w.info = info;
        w.yesMethod = yesMethod;
        w.noMethod = noMethod;
        if (pauseGame)
        {
            w.oldScale = TimeManager.scale;
            TimeManager.scale = 0;
        }
    }

    public void Yes()
    {
        Answer(yesMethod);
    }

    public void No()
    {
        Answer(noMethod);
    }

    void Answer(string method)
    {
        Destroy(gameObject);
        if (oldScale >= 0)
        {
            TimeManager.scale = oldScale;
        }
        if (method != null)
        {
            target.SendMessage(method);
        }
    }
}
