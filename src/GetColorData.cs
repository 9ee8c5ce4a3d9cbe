/*
 * Editor context-menu helper that writes nowColor as "r,g,b,255", scaling each channel to 0..255
 * and truncating, so 0.5 becomes 127. nowColor's alpha is ignored.
 */
using UnityEngine;

public class GetColorData : MonoBehaviour {
    public Color nowColor;
    public string colordata;
    [ContextMenu("获取颜色")]
    public void GetColor()
    {
        Color tempcolor= nowColor;
        colordata = "";
        colordata += (int)(tempcolor.r * 255)+",";
        colordata += (int)(tempcolor.g * 255) + ",";
        colordata += (int)(tempcolor.b * 255) + ",";
        colordata +="255";
    }
}
