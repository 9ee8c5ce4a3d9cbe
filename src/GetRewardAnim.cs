using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GetRewardAnim : MonoBehaviour
{
    public float duration = 1f;

    public static void PlayRewardAnim(int count, Text rewardValueText, GetRewardAnim anim, Action rewardValueAction)
    {
        rewardValueText.text = count.ToString();
        anim.Play(rewardValueAction);
    }

    // Shows the animation object for duration seconds (unscaled), then hides it and calls done.
    public void Play(Action done)
    {
        gameObject.SetActive(true);
        DOVirtual.DelayedCall(duration, delegate
        {
            gameObject.SetActive(false);
            done();
        });
    }
}
