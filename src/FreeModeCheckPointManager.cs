/*
 * Awake records the single instance, collects the MessageTrigger children in hierarchy order and
 * subscribes to TriggerCheckPoint. Each notification moves lastIndex to the sender's place in that
 * array, and senders outside it are ignored. Only SaveCarSpwanPointIndex writes lastIndex to
 * PlayerPrefs, so a checkpoint reached but never saved is not remembered. lastIndex starts from
 * the saved value, so saving before reaching a new point keeps the old index.
 */
using UnityEngine;

// Holds the free-mode checkpoints (its MessageTrigger children); the bus respawns at the last
// one reached when that was saved.
public class FreeModeCheckPointManager : MonoBehaviour
{
    public static FreeModeCheckPointManager single;
    public int triggerInCount;
    private const string SpawnKey = "FreeModeSpawnPointIndex";
    private MessageTrigger[] points;
    private int lastIndex;

    void Awake()
    {
        single = this;
        points = GetComponentsInChildren<MessageTrigger>();
        lastIndex = PlayerPrefs.GetInt(SpawnKey, 0);
        NotificationCenter.DefaultCenter.AddObserver(this, "TriggerCheckPoint");
    }

    void TriggerCheckPoint(NotificationCenter.Notification note)
    {
        int index = System.Array.IndexOf(points, note.sender);
        if (index >= 0)
        {
            lastIndex = index;
        }
    }

    public Transform GetTargetSpawnPoint()
    {
        int index = PlayerPrefs.GetInt(SpawnKey, 0);
        // A saved index past the end falls back to the manager's own transform. For example, 5
        // saved with 3 points.
        return index < points.Length ? points[index].transform : transform;
    }

    public static void SaveCarSpwanPointIndex()
    {
        // Reads the instance set in Awake, so a manager must have woken first.
        PlayerPrefs.SetInt(SpawnKey, single.lastIndex);
    }
}
