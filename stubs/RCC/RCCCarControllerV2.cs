// Stand-in for the RCC vehicle controller (RCCCarControllerV2): holds control flag and speed, no driving
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool canControl = true;
    public float speed;
}
