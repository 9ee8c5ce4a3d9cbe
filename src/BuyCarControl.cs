using UnityEngine;

// The bus list of the Garage; nowIndex is the bus it shows.
public class BuyCarControl : MonoBehaviour
{
    public int nowIndex;

    public void freshData()
    {
        nowIndex = Garage.single.nowCar;
    }

    public void JumpTo(int index)
    {
        nowIndex = index;
    }
}
