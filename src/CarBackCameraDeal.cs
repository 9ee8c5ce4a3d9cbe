using UnityEngine;

public class CarBackCameraDeal : MonoBehaviour
{
    public bool useAngel;
}
