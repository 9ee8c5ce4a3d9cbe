using UnityEngine;
using UnityEngine.SceneManagement;

// The loading scene's object: it goes on to the scene that was asked for.
public class Loading : MonoBehaviour
{
    static string nextScene;

    public static void LoadScene(string scene, string loadingScene)
    {
        nextScene = scene;
        SceneManager.LoadScene(loadingScene);
    }

    public static void LoadIngameScene()
    {
        LoadScene("ingame", "Loading");
    }

    void Start()
    {
        SceneManager.LoadScene(nextScene);
    }
}
