/*
 * Restores normal game speed by setting the time scale to 1.
 */
using UnityEngine;

public class TimeFreezer : MonoBehaviour
{
    public void UnFreezeTime()
    {
        TimeManager.scale = 1;
    }
}
