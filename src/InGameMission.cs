using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

// The level's three star goals: star i needs more than the i-th goal time left at the end.
public class InGameMission : MonoBehaviour
{
    public Text[] goals;
    public GameObject[] stars;
    public float firstCameraKeepTime;
    bool[] done = new bool[3];

    public void InitData(GDELevelDataData data)
    {
        float[] times = { 0, data.g2st, data.g3st };
        for (int i = 0; i < goals.Length; i++)
        {
            goals[i].text = "Finish with more than " + (int)times[i] + "s left";
            done[i] = false;
        }
        FreashStars();
    }

    // Main targets are the active parking areas, other targets the other active mission nodes.
    public Transform GetNearestTarget(Transform from, bool other)
    {
        Transform nearest = null;
        float best = float.MaxValue;
        foreach (var n in FindObjectsOfType<MissionNode>())
        {
            float d = Vector3.Distance(from.position, n.transform.position);
            if (n.isActive && !n.isComplete && (n is ParkArea) != other && d < best)
            {
                best = d;
                nearest = n.transform;
            }
        }
        return nearest;
    }

    public void OpenStar(int i)
    {
        done[i] = true;
    }

    public void CloseStar(int i)
    {
        done[i] = false;
    }

    public string SucceedInfo(int i)
    {
        return "Completed: " + goals[i].text;
    }

    public string FailInfo(int i)
    {
        return "Failed: " + goals[i].text;
    }

    public void FreashStars()
    {
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(done[i]);
        }
    }
}
