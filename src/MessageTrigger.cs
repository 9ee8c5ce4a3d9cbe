using UnityEngine;

// A checkpoint: the bus driving in posts "TriggerCheckPoint".
public class MessageTrigger : MonoBehaviour
{
    public RandomObject randomObject;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "TriggerCheckPoint");
        }
    }
}
