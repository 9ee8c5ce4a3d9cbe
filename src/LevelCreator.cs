/*
 * Editor tool, run from the context menu, that randomly picks which mission pieces and final
 * pieces stay in the scene, places the start point on one of the discarded pieces, and destroys
 * every piece not picked.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security.AccessControl;

public class LevelCreator : MonoBehaviour
{

    public List<GameObject> missionlist;
    public List<GameObject> finallist;
    public Transform startpoint;
    public int number = 4;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    [ContextMenu("CreatLevel")]
    void CreartLevel()
    {
        // Each pass takes one random entry out of the list. Removed entries are the ones kept,
        // because only entries still listed are destroyed below. For example, 7 pieces with number
        // 4 keeps 4 and destroys 3.
        for (int i = 0; i < number; i++)
        {
            missionlist.RemoveAt(Random.Range(0, missionlist.Count));
        }
        int mstartpointindex=Random.Range(0, missionlist.Count);
        // The start point copies the pose of a piece that is about to be destroyed, then is raised
        // 2.5 units along its own up axis.
        startpoint.position = missionlist[mstartpointindex].transform.position;
        startpoint.rotation = missionlist[mstartpointindex].transform.rotation;
        // Exactly one final piece is taken out of the list and so survives.
        finallist.RemoveAt(Random.Range(0, finallist.Count));
        startpoint.Translate(0f, 2.5f, 0f);
        foreach (var item in missionlist)
        {
            // DestroyImmediate is needed because this runs in the editor outside play mode, where
            // Destroy is not allowed.
            DestroyImmediate(item);
        }
        foreach (var item in finallist)
        {
            DestroyImmediate(item);
        }

    }
}
