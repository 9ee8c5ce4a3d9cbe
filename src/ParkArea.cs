/*
 * Parking goal. While a car is in the center trigger, a timer advances each frame as long as no
 * side trigger is touched, the car's horizontal speed is below 0.1 and, when needDir is set, the
 * car faces within 45° of this area's forward. Reaching completeTime marks success, removes the
 * progress bar, sends ParkOK and posts ParkCompleteSendMessge. Breaking a contact or speed
 * condition resets the timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParkArea : MissionNode {
	private bool IsDone;
	public ParkTriger[] Sides;
	public ParkTriger center;
	public float angle;
	public float time = 0;
	public float completeTime = 0.5f;
	public float progress;
	public bool succeed;
	public GameObject parkinfo;
	public bool needDir;
	public string ParkCompleteSendMessge = "ParkComplete";
	//目标的velocity
	private float targetSpeed;
	private bool DoOnce=true;
	
	public GameObject directionTip;
   public ParkInfo bar;
	// Use this for initialization
	void Start () {
		SetDirectionTipState (needDir);
	}
	
	void SetDirectionTipState(bool directionFlag)
	{
		if (directionTip!=null)
		{		
		directionTip.SetActive(directionFlag);
		}
	}
	
	public void SendParkOK()
	{
		SetDirectionTipState(false);
		
		this.gameObject.SendMessage("ParkOK",center.target.gameObject,SendMessageOptions.DontRequireReceiver);
	}
	// Update is called once per frame
	void Update () {
		if (succeed){
			return;
		}
	   if (center.hitCount > 0 && !succeed)
	   { 		  
			// Vertical velocity is dropped so only horizontal motion counts against the speed
			// limit.
			Vector3 vel = center.target.parent.GetComponent<Rigidbody>().velocity;
			vel.y = 0;
			targetSpeed = vel.magnitude;
			if (Sides [0].hitCount == 0 && Sides [1].hitCount == 0 && Sides [2].hitCount == 0 && Sides [3].hitCount == 0 && center.hitCount>0&&targetSpeed<0.1f) {
				if (needDir)
				{
					angle=Vector3.Angle(this.transform.forward,center.target.forward);

					// A misaligned car returns early, so the timer neither advances nor resets,
					// and progress is not updated.
					if (angle>45) return;
				}
				// The bar is created from the parkinfo prefab on the first qualifying frame.
				if(!bar)
					bar = ((GameObject)Instantiate (parkinfo)).GetComponent<ParkInfo>();
				time += Time.deltaTime;
				// With completeTime 0.5 at 60 fps, about 30 qualifying frames are needed.
				if (time >= completeTime) {
					time = completeTime;
					succeed = true;
					Debug.Log("succeed");
					if(bar)
						Destroy(bar.gameObject);
					SendParkOK();

					if (!string.IsNullOrEmpty(ParkCompleteSendMessge))
					{
						NotificationCenter.DefaultCenter.PostNotification(this, ParkCompleteSendMessge);
					}
				}
			   // progress is computed after this line, so the bar shows the value from the
			   // previous frame.
			   bar.SetBar(progress);
			}
			else
			{
					time = 0;
			}
			progress = time / completeTime;
	   }
		else
		{
			// When the center is empty, the bar is removed but time keeps its value.
			if(bar)
				Destroy(bar.gameObject);
		}
	}
}
