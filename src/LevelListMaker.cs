using System.Collections.Generic;
using UnityEngine;

// Makes the buttons of a list from a hidden template, pageCountPer of them to a page.
public class LevelListMaker : MonoBehaviour
{
    public GameObject template;
    public int pageCountPer = 12;

    public List<GameObject> MakeList(int count)
    {
        template.SetActive(false);
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < count; i++)
        {
            GameObject obj = Instantiate(template);
            obj.name = template.name + i;
            obj.transform.SetParent(transform, false);
            obj.SetActive(true);
            list.Add(obj);
        }
        return list;
    }

    public int GetPageCountPer()
    {
        return pageCountPer;
    }

    // The page of a 1-based level: with 12 a page, levels 1-12 are page 0.
    public int GetLevelPage(int level)
    {
        return (level - 1) / pageCountPer;
    }
}
