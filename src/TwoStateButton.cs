/*
 * Swaps the sprite of the Image on the same object between the normal and select sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class TwoStateButton : MonoBehaviour
{
    public string buttonName;
    public Sprite normal;
    public Sprite select;

    public void ChangeToSelect()
    {
        GetComponent<Image>().sprite = select;
    }

    public void ChangeToNormal()
    {
        GetComponent<Image>().sprite = normal;
    }
}
