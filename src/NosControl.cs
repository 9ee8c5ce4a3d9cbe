using UnityEngine;

// Turns the bus's nitro effects on and off.
public class NosControl : MonoBehaviour
{
    public GameObject[] nosEffects;

    public void NosToogle(bool flag)
    {
        foreach (var e in nosEffects)
        {
            e.SetActive(flag);
        }
    }
}
