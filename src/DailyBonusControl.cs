using System;
using UnityEngine;

public static class DailyBonusControl
{
    // True on the first call of each calendar day.
    public static bool TodayIsFirstEnterGame()
    {
        string today = DateTime.Now.ToString("yyyyMMdd");
        if (PlayerPrefs.GetString("DailyBonusDay", "") == today)
        {
            return false;
        }
        PlayerPrefs.SetString("DailyBonusDay", today);
        return true;
    }
}
