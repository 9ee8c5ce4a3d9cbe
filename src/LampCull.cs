/*
 * Turns the projector off at start and then keeps it on only while this object's renderer is
 * visible to a camera.
 */
using UnityEngine;

public class LampCull : MonoBehaviour {
    public Projector light;
    void Start()
    {
        light.enabled = false;
    }
    void OnBecameInvisible()
    {
        light.enabled = false;
    }
    void OnBecameVisible()
    {
        light.enabled = true;
    }
}
