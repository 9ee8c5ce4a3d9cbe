/*
 * Refills the user's stored fuel by a share of a 100-unit tank, through one instance created on
 * first use.
 */
using UnityEngine;

public class OilAdder
{
    public const float fullOil = 100f;
    private static OilAdder sington;

    public static OilAdder GetSington()
    {
        if (sington == null)
        {
            sington = new OilAdder();
        }
        return sington;
    }

    // Adds percent of a full tank, never above full.
    public void WatchADsdPlayerLife(int percent)
    {
        GameDataEditor.GDEUserDataData data = Main.Sington().GetUserData();
        // Example: gameOil 70 and percent 50 give min(70 + 50, 100) = 100.
        data.gameOil = Mathf.Min(data.gameOil + fullOil * percent / 100f, fullOil);
    }
}
