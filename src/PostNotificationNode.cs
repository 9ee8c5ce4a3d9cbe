/*
 * A mission step that posts notificationMessage from aSender, or from itself when aSender is
 * unset, and completes at once.
 */
using UnityEngine;

public class PostNotificationNode : MissionNode {
	public Component aSender; 

	public string notificationMessage;

	public override void MissionStart ()
	{
		base.MissionStart ();
		NotificationCenter.DefaultCenter.PostNotification (aSender!= null?aSender:this, notificationMessage);
		this.MissionComplete ();
	}
}
