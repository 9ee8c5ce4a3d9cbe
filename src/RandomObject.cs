using UnityEngine;

// The gift item a checkpoint gives.
public class RandomObject : MonoBehaviour
{
    public int itemIndex;
}
