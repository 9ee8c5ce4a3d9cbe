using System.Collections.Generic;
using UnityEngine;

// A mode's button on the mode select panel; minGame is the normal mode, always open.
public class ModeSelectBaseButton : MonoBehaviour
{
    public ModeTypes mode;
    public List<GameObject> hasUnLockStateItems = new List<GameObject>();
    public List<GameObject> lockStateItems = new List<GameObject>();

    public bool isUnlock
    {
        get
        {
            switch (mode)
            {
                case ModeTypes.freeMode: return ModeInfo.GetSington().UnlockFreeMode;
                case ModeTypes.careerMode: return ModeInfo.GetSington().UnlockCareerMode;
                case ModeTypes.schoolBusMode: return ModeInfo.GetSington().UnlockSchoolBusMode;
                default: return true;
            }
        }
    }

    // An open mode becomes the only current one and its level starts.
    public void OnClick()
    {
        if (!isUnlock)
        {
            return;
        }
        ModeInfo info = ModeInfo.GetSington();
        info.IsInFreeMode = mode == ModeTypes.freeMode;
        info.IsInCareerMode = mode == ModeTypes.careerMode;
        info.IsInSchoolBusMode = mode == ModeTypes.schoolBusMode;
        if (info.IsInFreeMode)
        {
            info.HasEnterFreeMode = true;
        }
        if (info.IsInCareerMode)
        {
            info.HaveEnterCareer = true;
        }
        Loading.LoadIngameScene();
    }
}
