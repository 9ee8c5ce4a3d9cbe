using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// The engine stand-in keeps one static scene, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class LoadingScene
{
    // Runs the action and the next frame: the loading scene, as its scene file would, holds a
    // Loading object, which goes on to the scene asked for. Returns the scene loaded last.
    public static string After(Action act)
    {
        UnityEngine.Events.UnityAction<Scene, LoadSceneMode> h = (s, m) =>
        {
            if (s.name == "Loading")
                new GameObject("Loading").AddComponent<Loading>();
        };
        SceneManager.sceneLoaded += h;
        try
        {
            act();
            Engine.Frame(0.1f);
            return SceneManager.GetActiveScene().name;
        }
        finally
        {
            SceneManager.sceneLoaded -= h;
        }
    }
}
