/*
 * Serializable entries pair a finishing position type with its reward animation and value text.
 * Init hides every animation, and PlayRewardAnim plays the matching entry, handing done on to the
 * animation.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;

[Serializable]
public class RewardAnimType
{
    public FinalPosition.PositionType type;
    public GetRewardAnim anim;
    public Text valueText;

    public static void Init(List<RewardAnimType> types)
    {
        foreach (RewardAnimType t in types)
        {
            t.anim.gameObject.SetActive(false);
        }
    }

    // Plays the entry of that position type; with none, done runs at once.
    public static void PlayRewardAnim(List<RewardAnimType> types, FinalPosition.PositionType pos, object unused, string text, Action done)
    {
        // Find returns the first match, so a later entry with the same type is never played.
        RewardAnimType t = types.Find(x => x.type == pos);
        if (t == null)
        {
            done();
            return;
        }
        t.valueText.text = text;
        t.anim.Play(done);
    }
}
