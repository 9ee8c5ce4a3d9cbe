/*
 * Turns this object, normally a camera, from two input axes: "TX" changes yaw and "TY" changes
 * pitch, and yaw also drifts by a constant amount. Pitch is clamped to 10..89 degrees, and the
 * shown rotation eases toward the target angle each frame. A "ResetCamera" notification restores
 * the angle that was recorded at Start.
 */
using UnityEngine;

public class CameraTouchCtrl : MonoBehaviour
{
    public float speed = 0.5f;
    
    public Vector3 angle = Vector3.zero;
    private Vector3 nowAngle;
    private float scale=0;
    private Vector3 oldAngle;

    void Start()
    {
        oldAngle = angle;
        NotificationCenter.DefaultCenter.AddObserver(this, "ResetCamera");
        // Scales speed by screen width, so at 640 pixels wide speed doubles (1280/640 = 2) and at
        // 1280 pixels it stays the same.
        speed = 1280f / Screen.width * speed;
    }

    void ResetCamera(NotificationCenter.Notification note)
    {
        nowAngle.y -= (int)(nowAngle.y / 360) * 360;
        angle = oldAngle;
        nowAngle = angle;

    }

    void Update ()
    {
        // The minus 3*deltaTime term turns yaw by 3 degrees per second even when there is no
        // input.
        angle.y += CnControls.CnInputManager.GetAxis("TX") * speed *Time.deltaTime - 3*Time.deltaTime;
        angle.x -= CnControls.CnInputManager.GetAxis("TY") * speed * Time.deltaTime;
        if (angle.x > 89)
        {
            angle.x = 89;
        }
        if (angle.x < 10)
        { 
            angle.x = 10;
        }
        // The factor 5*deltaTime moves the shown angle part of the way to the target each frame,
        // which smooths swipes.
        nowAngle = Vector3.Lerp(nowAngle, angle, 5 * Time.deltaTime);
        transform.eulerAngles = nowAngle;
    } 
}
