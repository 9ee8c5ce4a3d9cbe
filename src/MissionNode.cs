/*
 * Runs mission steps laid out as a GameObject hierarchy. MissionStart activates a node and, for a
 * parent, starts its first child, or all children if parallel. MissionComplete marks the node
 * done, may complete its parent, then calls MissionJump to start a sibling picked by jumpType. The
 * GameObject name shows the status as nodeName plus a suffix. GetExData and SetExData save and
 * restore the settings as string entries.
 */
using UnityEngine;
using System.Collections.Generic;
public class MissionNode : EasyPrefabExData {
	
	
	public bool logEvents = false;
    [Header("是否为父节点")]
    public bool isParent = false;

    [Header("是否为并行")]
    public bool isParallel = false;

    [Header("是否自动完成")]
    public bool isAutoComplete = false;
    [Header("完成时完成父节点")]
    public bool isCompleteParent = false;

    public bool isActive = false;

    public bool isComplete = false;

    public  JumpType jumpType;

    public int JumpTo = 0;

    public string nodeName = string.Empty;

    public bool useJump = true;

    private void Start()
	{
		MissionInit ();
	}

	public override void GetExData ()
	{
		base.GetExData ();
		RegisterValue(jumpType,"jumpType");  
		RegisterValue(JumpTo,"JumpTo");  
		RegisterValue(isParent,"isParent");  
		RegisterValue(isParallel,"isParallel");  
		RegisterValue(isAutoComplete,"isAutoComplete");  
		RegisterValue(isCompleteParent,"isCompleteParent");
		// nodeName is refreshed from the GameObject name before saving, so the stored name follows
		// the hierarchy.
		nodeName = gameObject.name;
		RegisterValue(nodeName,"nodeName");
		RegisterValue(useJump,"useJump");  
		RegisterValue(isCompleteParent,"isCompleteParent");
	}
	public override void SetExData (List<EasyPrefabsStringData> list)
	{
		base.SetExData (list);
        
		for (int j = 0; j < list.Count;j++){
			if(list[j].Name == "nodeName")
				  gameObject.name = list[j].value ;
		}

		// jumpType is parsed here because its recorded type name is the enum's, which the base
		// pass ignores. An unknown name makes Enum.Parse throw.
		for (int j = 0; j < list.Count;j++){
			if(list[j].Name == "jumpType")
				jumpType = (JumpType)System.Enum.Parse(typeof(JumpType),list[j].value);
		}
	}
	public virtual void MissionInit(){
		if (logEvents)
			Debug.Log (GetType().Name + ":" + gameObject.name + " -> MissionInit:" + 
				Time.time, gameObject);

			this.name = nodeName;
	}

	public virtual void MissionStart(){
		if (logEvents)
			Debug.Log (GetType().Name + ":" + gameObject.name + " -> MissionStart:" + 
				Time.time, gameObject);

		isActive = true;
			  
			this.name = nodeName +"--Running...";  
		// A sequential parent starts only its first child and leaves later ones to that child's
		// jump. A parallel parent starts every child. Children without a MissionNode are skipped.
		if (isParent) {
			if (!this.isParallel) {
				if (this.transform.childCount > 0) { 
					Transform kid = this.transform.GetChild (0);
					if (kid.GetComponent<MissionNode> () != null) {
						kid.GetComponent<MissionNode> ().MissionStart ();
					}
				}
			} else {
				for (int k = 0; k < this.transform.childCount; k++) {
					Transform kid1 = this.transform.GetChild (k);
					if (kid1.GetComponent<MissionNode> () != null) {
						kid1.GetComponent<MissionNode> ().MissionStart ();
					}
				}
			}
		}
		if (this.isAutoComplete) {
			MissionComplete ();
		}
	}

	public virtual void MissionComplete(){
		if (logEvents)
			Debug.Log (GetType().Name + ":" + gameObject.name + " -> MissionComplete:" + 
				Time.time, gameObject);

		this.name = nodeName +"--Done";

		isActive = false;

		// The parent completes before isComplete is set and before this node jumps, so the
		// parent's jump runs first.
		if (isCompleteParent) {
			if (this.transform.parent.GetComponent<MissionNode> () != null) {
				this.transform.parent.GetComponent<MissionNode> ().MissionComplete ();
			}
		}
		isComplete = true;
		if (useJump) {
			MissionJump ();
		}
	}
	public void MissionJump(){

		if (logEvents)
			Debug.Log (GetType().Name + ":" + gameObject.name + " -> MissionJump:" + 
				jumpType + (jumpType == JumpType.JUMP?JumpTo.ToString():"") +":" + Time.time, gameObject);

		// Each case starts at most one sibling, and only when the target index exists. For a node
		// at index 2, NEXT starts child 3 and BACK starts child 1.
		if (jumpType == JumpType.NEXT && this.transform.parent.childCount > this.transform.GetSiblingIndex () + 1) {
			Transform next = this.transform.parent.GetChild(this.transform.GetSiblingIndex()+1);
			if (next.GetComponent<MissionNode> () != null) {
				next.GetComponent<MissionNode> ().MissionStart ();
			}
		}
		if (jumpType == JumpType.BACK && this.transform.GetSiblingIndex () > 0) {
			Transform lastTrans = this.transform.parent.GetChild(this.transform.GetSiblingIndex()-1);
			if (lastTrans.GetComponent<MissionNode> () != null) {
				lastTrans.GetComponent<MissionNode> ().MissionStart ();
			}
		}

		if (jumpType == JumpType.JUMP && JumpTo < this.transform.parent.childCount) {
			Transform jumpNode = this.transform.parent.GetChild (JumpTo);
			if (jumpNode.GetComponent<MissionNode> () != null) {
				jumpNode.GetComponent<MissionNode> ().MissionStart ();
			}
		}
			// Picks an index from 2 up to childCount minus 3, since integer Random.Range excludes
			// its upper bound. It redraws while the pick is complete, at most childCount minus 3
			// more times. With 7 children it draws from 2 to 4 with 4 redraws. Once the redraws
			// are used up, the last child starts instead.
			if (jumpType == JumpType.RANDOM) {
				int ind = transform.parent.childCount-3;
				//随机一个下标 1就是指除了最后一个事件以外其他都可以触发 ，避免触发已完成的任务列表
				int want =  Random.Range (2, transform.parent.childCount-2);  
				Transform jumpNode = this.transform.parent.GetChild (want);
				while (jumpNode.GetComponent<MissionNode> ().isComplete && ind>0) {
					want =  Random.Range (2, transform.parent.childCount-2); 
					jumpNode = this.transform.parent.GetChild (want);
					ind--;
				}
				if (ind > 0) {
					jumpNode.GetComponent<MissionNode> ().MissionStart ();
				} else {
					Debug.Log("transform.parent.childCount:" + transform.parent.childCount);
					want = transform.parent.childCount-1;
					jumpNode = this.transform.parent.GetChild (want);
					jumpNode.GetComponent<MissionNode> ().MissionStart ();
			}
		}
	}

	public enum JumpType
	{
		NEXT,BACK,JUMP,RANDOM
	}
}
