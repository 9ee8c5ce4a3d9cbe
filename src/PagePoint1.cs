/*
 * Draws one page-indicator dot per page of a PageSelect and highlights the current page's dot
 * every frame. Start delays Creat by 0.1 s. Creat destroys any old dots, makes maxPage new Image
 * objects and lays them out with FreashPosition. Update re-lays them out when
 * freashPositionInRuntime is set, then reapplies the chosen and unchosen sprites.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PagePoint1 : MonoBehaviour
{
    public List<Image> points = new List<Image>();
    public float xDistance = 10;
    public float yDistance = 0;
    public Vector2 positionOffset;
    public Sprite choosePoint;
    public Sprite noChoosePoint;
    public PageSelect selector;
    public bool freashPositionInRuntime;
    // Use this for initialization
    void Start()
    {
        points.Clear();
        Invoke("Creat", 0.1f);
    }
    public void Creat()
    {
        for (int i = 0; i < points.Count; i++)
        {
            if (points[i] != null)
                Destroy(points[i].gameObject);
        }
        for (int i = 0; i < selector.maxPage; i++)
        {
            GameObject obj = new GameObject();
            // Dots start at zero size; SetNativeSize in FreashPoint later sizes each one to its
            // sprite.
            obj.AddComponent<Image>().rectTransform.sizeDelta = Vector2.zero;
            obj.name = "point" + i;
            obj.transform.SetParent(transform);
            obj.transform.localScale = Vector3.one;
            points.Add(obj.GetComponent<Image>());
        }
        FreashPosition();
    }
    private void FreashPosition()
    {
        for (int i = 0; i < points.Count; i++)
        {
            // Dot i sits at positionOffset + i × (xDistance, yDistance). With xDistance 10, that
            // is 0, 10 and 20 from the offset.
            points[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(i * xDistance, i * yDistance) + positionOffset;
        }
    }
    void FreashPoint()
    {
        // Nothing is drawn until Creat has run.
        if (points.Count != 0)
        {
            for (int i = 0; i < points.Count; i++)
            {
                points[i].sprite = noChoosePoint;
                points[i].SetNativeSize();
            }
            // selector.nowPage must be below the number of dots.
            points[selector.nowPage].sprite = choosePoint;
            points[selector.nowPage].SetNativeSize();
        }
    }

    void Update()
    {
        if (freashPositionInRuntime)
            FreashPosition();
        FreashPoint();
    }
}
