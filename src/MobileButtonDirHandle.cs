/*
 * Drives a named virtual axis from two buttons, one pulling toward 1 and one toward -1. Press and
 * release events only set flags. Update moves nowValue toward the target each frame and writes it
 * to the axis, which is registered with CnInputManager only while the component is enabled.
 */
using UnityEngine;
using CnControls;
using UnityEngine.UI; 
public class MobileButtonDirHandle : MonoBehaviour
{
	private bool isDown;
	VirtualAxis m_Axis;
	public Button addButton;
	public Button subButton;
	public float nowValue;
	bool isAdd;
	bool isSub;
	float lastDir;
	public string axisName = "Horizontal"; 
	public float axisValue = 1f;
	public float responseSpeed = 3f; 
	public float returnToCentreSpeed = 3f;
	void Awake(){
		EventTriggerListener.Get (addButton.gameObject).onDown += OnAddDown;
		EventTriggerListener.Get (addButton.gameObject).onUp += OnAddUp;
		EventTriggerListener.Get (subButton.gameObject).onDown += OnSubDown;
		EventTriggerListener.Get (subButton.gameObject).onUp += OnSubUp;
	}
	void OnAddDown(GameObject go){
		this.isAdd = true;
		this.lastDir = 1;
	}
	void OnAddUp(GameObject go){
		this.isAdd = false;
	}
	void OnSubDown(GameObject go){
		this.isSub = true;
		this.lastDir = -1;
	}
	void OnSubUp(GameObject go){
		this.isSub = false;
	}
	void OnEnable()
	{
		m_Axis = m_Axis ?? new VirtualAxis(axisName);
		CnInputManager.RegisterVirtualAxis(m_Axis);
	}
	void OnDisable()
	{
		CnInputManager.UnregisterVirtualAxis(m_Axis);
	}
	void Update()
	{
		// With both buttons held, the last one pressed wins through lastDir. At responseSpeed 3, a
		// move from 0 to 1 takes a third of a second.
		if (isAdd && isSub) { 
			nowValue = Mathf.MoveTowards (nowValue, this.lastDir, responseSpeed * Time.deltaTime);
		}else if(isAdd){
			nowValue = Mathf.MoveTowards (nowValue, 1, responseSpeed * Time.deltaTime);
		}else if(isSub){
			nowValue = Mathf.MoveTowards (nowValue, -1, responseSpeed * Time.deltaTime);
		}else{
			nowValue = Mathf.MoveTowards (nowValue, 0, returnToCentreSpeed * Time.deltaTime);
		}
		m_Axis.Value = nowValue;
	}
}
