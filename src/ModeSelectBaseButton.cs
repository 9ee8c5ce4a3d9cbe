using System.Collections.Generic;
using UnityEngine;

public class ModeSelectBaseButton : MonoBehaviour
{
    public bool isUnlock;
    public List<GameObject> hasUnLockStateItems = new List<GameObject>();
    public List<GameObject> lockStateItems = new List<GameObject>();
}
