/*
 * Plays the Help tween when enabled and leaves for the Cover or LevelSelect scene.
 */
using UnityEngine;
using eeGames.Widget;

public class HelpCtrl : MonoBehaviour {
    void OnEnable()
    {
        UITween.ShowTween("Help");
    }

    public void OnBack()
    {
        ChangeScene.StartChange("Cover", 2f);
    }

    public void OnPlay()
    {
        ChangeScene.StartChange("LevelSelect", 2f);
    }
}
