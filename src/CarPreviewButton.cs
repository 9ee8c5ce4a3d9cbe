/*
 * Handles one car tile. It shows a lock overlay from data.isunlock and a highlight image for the
 * selected tile. OnClick selects the car in the Garage and refreshes its page, shaking the unlock
 * animation for a locked car. It then broadcasts "SetUnChoosed" so tiles clear their highlight,
 * and the clicked tile turns its own highlight back on.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using GameDataEditor;

public class CarPreviewButton : MonoBehaviour
{
    public Image carView;
    public GameObject lockObj;
    public GDECarData data;
    public Button clickButton;
    public Garage garage;
    public int number;
    public Image choosedImage;

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "SetUnChoosed");
        LoadIcon();
        NotificationCenter.DefaultCenter.AddObserver(this, "FreshButtonState");
    }

    public void LoadData(GDECarData _data)
    {
        data = _data;
        // The overlay is shown when the car is not unlocked.
        SetLock(!data.isunlock);
    }

    public void OnClick()
    {
        SetChoosed();
        DarkTonic.MasterAudio.MasterAudio.PlaySound("Menu_Click01");
        if (data.isunlock)
        {
            garage.nowCar = number;
            garage.FreashPage();
        }
        else
        {
            // A locked car is still selected and its page shown; only the shake is extra.
            garage.nowCar = number;
            garage.FreashPage();
            FindObjectOfType<UnlockAnimate>().shake();
        }

        // If this broadcast reaches this tile too and clears its highlight, the SetChoosed that
        // follows turns it back on, so only the clicked tile stays marked.
        NotificationCenter.DefaultCenter.PostNotification(this, "SetUnChoosed");
        SetChoosed();
    }


    [ContextMenu("SetChoosed")]
    public void SetChoosed()
    {
        choosedImage.gameObject.SetActive(true);
    }

    public void SetUnChoosed()
    {
        choosedImage.gameObject.SetActive(false);
    }

    void SetLock(bool setLock)
    {
        lockObj.SetActive(setLock);
    }

    public void LoadIcon()
    {
    }
}
