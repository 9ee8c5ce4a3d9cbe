/*
 * Turns a UI element into a steering wheel that feeds a virtual axis. Each drag adds the signed
 * angle between the previous and current pointer directions around the wheel to zAngle, clamped to
 * the steer limit. Update springs the angle back when released and writes the scaled angle to the
 * axis.
 */
using UnityEngine;
using UnityEngine.UI; 
using UnityEngine.EventSystems; 
using UnityEngine.Events; 

using UnityEngine.SceneManagement;
using CnControls;
public class SteeringWheel : MonoBehaviour,IPointerUpHandler, IPointerDownHandler, IDragHandler {
	Vector2 savePosition;
	Vector2 newDir;
	Vector2 oldDir;
	public float zAngle;
	public float dir;
	bool isDraging;
	public string axisName = "Vertical"; 
	VirtualAxis valueAxis;
	[Range(0,360),SerializeField] private float m_MaxSteerAngle = 180f;
	[SerializeField] private float m_BackSpeed = 720f; 
	void Start(){
		savePosition = transform.position;	
	}
	void OnEnable(){
		valueAxis = valueAxis ?? new VirtualAxis(axisName);
		CnInputManager.RegisterVirtualAxis(valueAxis);
	}
	void Update(){
		if (!this.isDraging) {
			this.zAngle = Mathf.MoveTowards (this.zAngle, 0, this.m_BackSpeed * Time.deltaTime);
		}
		transform.eulerAngles = new Vector3 (0, 0, zAngle);

		// With the default 180 limit, 90 degrees gives dir 0.5 and an axis value of -0.5.
		dir = zAngle / m_MaxSteerAngle;
		valueAxis.Value = -dir;

	}
	public void OnDrag (PointerEventData data)
	{
		this.savePosition = transform.position;
		this.newDir = (data.position - this.savePosition).normalized;
		zAngle -= GetAngleDir (this.newDir, this.oldDir);
		if (zAngle > m_MaxSteerAngle) {
			zAngle = m_MaxSteerAngle;
		}
		if (zAngle <  -m_MaxSteerAngle) {
			zAngle = -m_MaxSteerAngle;
		}
		this.oldDir = this.newDir;
	}

	public void OnPointerUp (PointerEventData data)
	{
		this.isDraging = false;
	}

	public void OnPointerDown (PointerEventData data)
	{
		 
		this.oldDir = (data.position - this.savePosition).normalized;
		this.isDraging = true;
	}
	float GetAngleDir(Vector2 p0,Vector2 p1)
	{
		// Positive when p1 lies counterclockwise of p0, which is a clockwise pointer move; OnDrag
		// subtracts this value.
		if (p0.x * p1.y - p0.y * p1.x >= 0)
			return Vector2.Angle (p0, p1);
		else
			return -Vector2.Angle (p0, p1);

	}
	void OnDisable()
	{
		CnInputManager.UnregisterVirtualAxis(valueAxis);
	}
}
