/*
 * Shows or hides the chosen-state object that marks this button as picked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThreeStateButton : MonoBehaviour
{
    public Button _button;
    public GameObject choosedState;

    public void SetChoosed(bool choosed)
    {
        choosedState.SetActive(choosed);
    }
}
