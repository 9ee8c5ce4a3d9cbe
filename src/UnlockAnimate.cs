using UnityEngine;

// Shakes its object sideways for shakeTime seconds to show that something is locked.
public class UnlockAnimate : MonoBehaviour
{
    public float shakeTime = 0.3f;
    public float amplitude = 10;
    private float leftTime;
    private Vector3 origin;

    public void shake()
    {
        if (leftTime <= 0)
        {
            origin = transform.localPosition;
        }
        leftTime = shakeTime;
    }

    void Update()
    {
        if (leftTime > 0)
        {
            leftTime -= Time.deltaTime;
            transform.localPosition = leftTime > 0 ? origin + Vector3.right * Mathf.Sin(leftTime * 60) * amplitude : origin;
        }
    }
}
