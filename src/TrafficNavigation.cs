using UnityEngine;

// The road's navigation points are the children of the scene's TrafficNavigation object.
public class TrafficNavigation : MonoBehaviour
{
    static TrafficNavigation instance;

    // Forgets the last scene's points and takes the current scene's.
    public static void CheckInstanceAndClearNavigations()
    {
        instance = FindObjectOfType<TrafficNavigation>();
    }

    public static TrafficNavigation GetInstance()
    {
        if (instance == null)
        {
            CheckInstanceAndClearNavigations();
        }
        return instance;
    }

    // Puts the car on the nearest point; turned along the road (the point's rotation) when asked.
    public void SetToNavigationPosition(Vector3 from, Transform car, bool turn)
    {
        Transform nearest = null;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform p = transform.GetChild(i);
            if (nearest == null || Vector3.Distance(from, p.position) < Vector3.Distance(from, nearest.position))
            {
                nearest = p;
            }
        }
        car.position = nearest.position;
        if (turn)
        {
            car.rotation = nearest.rotation;
        }
    }
}
