/*
 * Loads the named scene after a DOTween delayed call of delay seconds.
 */
using DG.Tweening;
using UnityEngine.SceneManagement;

public static class ChangeScene
{
    public static void StartChange(string scene, float delay)
    {
        DOVirtual.DelayedCall(delay, () => SceneManager.LoadScene(scene));
    }
}
