using UnityEngine;

// Marks where the bus starts in a level.
public class SetCarPositionNode : MonoBehaviour
{
}
