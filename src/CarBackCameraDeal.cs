using UnityEngine;

public class CarBackCameraDeal : MonoBehaviour
{
    public bool useAngel;

    // While useAngel is set, a back view looks down on the bus at 45 degrees: as high above it as
    // behind it.
    public float Height(SmoothFollow.FollowData view)
    {
        return useAngel && (view.name == "CarBack" || view.name == "CarBack2") ? view.distance : view.height;
    }
}
