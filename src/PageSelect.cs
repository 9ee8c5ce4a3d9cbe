/*
 * Holds the current page, kept between 0 and maxPage - 1 when it is set through the clamp method.
 */
using UnityEngine;

public class PageSelect : MonoBehaviour
{
    public int maxPage;
    public int nowPage;

    public void SetAndClampNowPageIndex(int index)
    {
        nowPage = Mathf.Clamp(index, 0, maxPage - 1);
    }
}
