using System;
using UnityEngine;
using UnityEngine.UI;

public class DialogPanel_FlyReward : MonoBehaviour
{
    public Text infoText;
    private Action onClosed;

    public void ShowInfo(string text, Action onClosed)
    {
        this.onClosed = onClosed;
        infoText.text = text;
        gameObject.SetActive(true);
    }

    // OK button: hides the dialog and runs the pending callback once.
    public void Close()
    {
        gameObject.SetActive(false);
        Action a = onClosed;
        onClosed = null;
        if (a != null)
        {
            a();
        }
    }
}
