/*
 * Builds one preview button per car data entry and gives each button its index and data. It
 * reloads every button's data on a "FreshButtonState" notification. DragEnd selects the car at an
 * index in the Garage and also shakes the unlock animation when that car is locked.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
using eeGames.Widget;

public class CarListView : Widget
{
    public LevelListMaker carButtonsMaker;
    public CarButtonDrag carButtonDrag;
    public List<GameObject> ButtonList;
    Garage garage;
    public List<GDECarData> cars = new List<GDECarData>();

    protected override void Awake()
    {
        // Buttons are built before the Garage is looked up, and maxPage is set from the car count.
        CreatCarView();
        garage = FindObjectOfType<Garage>();
        carButtonDrag.maxPage = cars.Count;
        NotificationCenter.DefaultCenter.AddObserver(this, "FreshButtonState");
    }

    void OnDestroy()
    {
        DestroyWidget();
    }

    public void CreatCarView()
    {
        // The loop reads cars[i] for each button, so MakeList must return no more buttons than
        // cars.Count.
        ButtonList = carButtonsMaker.MakeList(cars.Count);
        for (int i = 0; i < ButtonList.Count; i++)
        {
            ButtonList[i].GetComponent<CarPreviewButton>().number = i;
            ButtonList[i].GetComponent<CarPreviewButton>().LoadData(cars[i]);
        }
    }

    public void FreshButtonState()
    {
        for (int i = 0; i < ButtonList.Count; i++)
        {
            ButtonList[i].GetComponent<CarPreviewButton>().LoadData(cars[i]);
        }
    }

    public void DragEnd(int number)
    {
        DarkTonic.MasterAudio.MasterAudio.PlaySound("Menu_Click01");

        // Both branches set garage.nowCar, so a locked car is still selected; only the shake is
        // added for it.
        if (cars[number].isunlock)
        {
            garage.nowCar = number;
        }
        else
        {
            garage.nowCar = number;
            FindObjectOfType<UnlockAnimate>().shake();
        }
    }
}
