/*
 * Turns the arrow every frame to face lookTarget while one is set, and lets callers tint it
 * through its renderer's material.
 */
using UnityEngine;

public class MissionArrow : MonoBehaviour
{
    public Transform lookTarget;
    public Renderer arrowRenderer;

    public void ChangeColor(Color color)
    {
        arrowRenderer.material.color = color;
    }

    void Update()
    {
        if (lookTarget != null)
        {
            transform.LookAt(lookTarget.position);
        }
    }
}
