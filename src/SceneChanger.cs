/*
 * Switches the scene's weather by toggling the rain and snow objects. Rain is set independently,
 * while the snow setters leave at most one snow object active, and SetNormal turns both off.
 */
using UnityEngine;

public class SceneChanger : MonoBehaviour
{
    public GameObject rain;
    public GameObject smallSnow;
    public GameObject bigSnow;

    public void StopRain()
    {
        rain.SetActive(false);
    }

    public void StartRain()
    {
        rain.SetActive(true);
    }

    public void SetNormal()
    {
        SetSnow(false, false);
    }

    public void SetSmallSnow()
    {
        SetSnow(true, false);
    }

    public void SetBigSnow()
    {
        SetSnow(false, true);
    }

    void SetSnow(bool small, bool big)
    {
        smallSnow.SetActive(small);
        bigSnow.SetActive(big);
    }
}
