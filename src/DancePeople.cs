/*
 * Raises HandUp on the first Animator in this person or its children; a person without one does
 * nothing.
 */
using UnityEngine;

public class DancePeople : MonoBehaviour
{
    public void HandUp()
    {
        Animator animator = GetComponentInChildren<Animator>();
        if (animator != null)
        {
            animator.SetTrigger("HandUp");
        }
    }
}
