using UnityEngine;

// Counts what is inside this trigger; target is the last thing that entered.
public class ParkTriger : MonoBehaviour
{
    public int hitCount;
    public Transform target;

    void OnTriggerEnter(Collider other)
    {
        hitCount++;
        target = other.transform;
    }

    void OnTriggerExit(Collider other)
    {
        hitCount--;
    }
}
