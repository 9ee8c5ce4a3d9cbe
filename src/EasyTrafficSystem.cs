/*
 * A component that only stores two vectors: a car's former position and its angle.
 */
using UnityEngine;

public class EasyTrafficSystem : MonoBehaviour
{
    public Vector3 oldCarPosition;
    public Vector3 oldCarAngle;
}
