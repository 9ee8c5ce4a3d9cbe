using UnityEngine;

public class GameWindowInterface : MonoBehaviour
{
    public virtual void OpenWindow()
    {
        gameObject.SetActive(true);
    }

    public virtual void CloseWindow()
    {
        gameObject.SetActive(false);
    }

    // Opens a copy of the window kept at Resources/Windows/<window>, named after the window.
    public static void OpenWindow(GameWindow window)
    {
        GameObject obj = (GameObject)Instantiate(Resources.Load("Windows/" + window));
        obj.name = window.ToString();
        GameWindowInterface w = obj.GetComponent<GameWindowInterface>();
        if (w)
        {
            w.OpenWindow();
        }
    }
}
