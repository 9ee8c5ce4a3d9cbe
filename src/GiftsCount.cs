/*
 * Stores a gift count and writes each change into the count text; GetNume returns the last value
 * set.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftsCount : MonoBehaviour
{
    public Text count;
    int num;

    public void ChangeNum(int n)
    {
        num = n;
        count.text = n.ToString();
    }

    public int GetNume()
    {
        return num;
    }
}
