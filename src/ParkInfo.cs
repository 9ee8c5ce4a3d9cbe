using UnityEngine;

public class ParkInfo : MonoBehaviour
{
	public UnityEngine.UI.Image bar;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	/// <summary>
	/// Fill amount is the 0 to 1 parking progress.
	/// </summary>
	public void SetBar (float t)
	{
	    bar.fillAmount = t;	
	}
}
