using UnityEngine;
using UnityEngine.UI;

// The large view of the chosen scene.
public class MapViewInfo : MonoBehaviour
{
    public Image view;
    public Text sceneName;
    public GameObject lockObj;

    public void Show(Sprite sprite, string name, bool locked)
    {
        view.sprite = sprite;
        sceneName.text = name;
        lockObj.SetActive(locked);
    }
}
