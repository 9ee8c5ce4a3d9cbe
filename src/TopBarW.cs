/*
 * The top bar's buttons open the daily panel and a tip prefab loaded from Resources; Awake stores
 * the most recently awakened bar as the static instance.
 */
using UnityEngine;
using eeGames.Widget;

public class TopBarW : MonoBehaviour
{
    public static TopBarW instance;
    public GameObject dailyButton;

    void Awake()
    {
        instance = this;
    }

    public void OnDailyClick()
    {
        WidgetManager.Instance.Push(WidgetName.DailyPanel, true);
    }

    // The first-purchase offer is the Garage's purchase tip.
    public void OnFirstPuechaseClick()
    {
        Instantiate(Resources.Load("Garege_Tip1"));
    }
}
