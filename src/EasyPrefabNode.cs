using UnityEngine;
using System.Collections.Generic;

// Builds a level from its node list: a node of depth d+1 goes under the last node of depth d.
public class EasyPrefabNode : MonoBehaviour
{
    public bool AutoCreat = true;
    public List<EasyPrefabNodeData> nodeList = new List<EasyPrefabNodeData>();

    void Start()
    {
        if (AutoCreat)
        {
            LoadAsset();
        }
    }

    public void LoadAsset()
    {
        List<Transform> parents = new List<Transform> { transform };
        foreach (EasyPrefabNodeData data in nodeList)
        {
            GameObject prefab = data.prefab != null ? data.prefab : Resources.Load<GameObject>(data.name);
            Transform node = Instantiate(prefab).transform;
            node.SetParent(parents[data.depth], false);
            node.localPosition = data.position;
            node.localEulerAngles = data.angle;
            node.localScale = data.scale;
            parents.RemoveRange(data.depth + 1, parents.Count - data.depth - 1);
            parents.Add(node);
            EasyPrefabExData exData = node.GetComponent<EasyPrefabExData>();
            if (exData != null)
            {
                exData.SetExData(data.exData);
            }
        }
        // Nothing else starts a normal level's first mission node; a career level
        // (FreeMissionLevel) starts its own nodes.
        if (GetComponent<FreeMissionLevel>() != null)
        {
            return;
        }
        for (int i = 0; i < transform.childCount; i++)
        {
            MissionNode first = transform.GetChild(i).GetComponent<MissionNode>();
            if (first != null)
            {
                first.MissionStart();
                return;
            }
        }
    }
}
