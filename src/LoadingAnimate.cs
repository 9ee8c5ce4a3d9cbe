using UnityEngine;

/// <summary>
/// Holds the loading screen and car references and does nothing on its own.
/// </summary>
public class LoadingAnimate : MonoBehaviour
{
    public Loading loading;
    public RectTransform car;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
