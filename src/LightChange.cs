/*
 * Cycles the attached Light from red to green to blue, half a second per step, then plays the
 * sequence backwards, forever.
 */
using UnityEngine;
using DG.Tweening;
public class LightChange : MonoBehaviour
{
    private Light slight;
    // Use this for initialization
    void Start()
    {

        slight = GetComponent<Light>();
        Sequence sequence = DOTween.Sequence();
        sequence.Append(slight.DOColor(Color.red, 0.5f));
        sequence.Append(slight.DOColor(Color.green, 0.5f));
        sequence.Append(slight.DOColor(Color.blue, 0.5f));
        // -1 means endless loops. Yoyo alternates forward and reverse passes, so the colour swings
        // back from blue to red instead of jumping.
        sequence.SetLoops(-1, LoopType.Yoyo);

    }

    // Update is called once per frame
    void Update()
    {

    }



}
