using System.Collections.Generic;
using UnityEngine;

// A bus's own camera settings, replacing the follow camera's settings of the same name.
public class OverrideLanvozaCamera : MonoBehaviour
{
    public List<SmoothFollow.FollowData> followDatas = new List<SmoothFollow.FollowData>();

    public void OverrideTargetData(SmoothFollow follow)
    {
        foreach (var d in followDatas)
        {
            int i = follow.followDatas.FindIndex(f => f.name == d.name);
            if (i >= 0)
            {
                follow.followDatas[i] = d;
            }
        }
    }
}
