/*
 * Static helpers set a whole group of bars at once: SetFullValue gives each bar its scale, then
 * Fill stores the value and best value and sets the fill amounts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// A stat bar: bar shows value / full, maxBar (if any) the best value reachable.
public class PropertyDisplayer : MonoBehaviour
{
    public Image bar;
    public Image maxBar;
    public float full = 1;
    public float value;
    public float max;

    public static void SetFullValue(List<PropertyDisplayer> list, float full)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].full = full;
        }
    }

    public static void Fill(List<PropertyDisplayer> list, float value, float max = 0)
    {
        for (int i = 0; i < list.Count; i++)
        {
            PropertyDisplayer d = list[i];
            d.value = value;
            d.max = max;
            // Example: full 200 and value 50 give a fill of 0.25; Unity keeps Image.fillAmount
            // within 0 to 1.
            d.bar.fillAmount = value / d.full;
            if (d.maxBar)
            {
                d.maxBar.fillAmount = max / d.full;
            }
        }
    }
}
