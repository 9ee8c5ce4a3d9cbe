/*
 * Each frame the camera is placed distance behind the target along its forward axis and height
 * above it, then looks at it. The height comes from a CarBackCameraDeal on the same object when
 * there is one. Settings are switched by name from followDatas.
 */
using System.Collections.Generic;
using UnityEngine;

// Follow camera: keeps behind and above the target with the selected named setting.
public class SmoothFollow : MonoBehaviour
{
    [System.Serializable]
    public class FollowData
    {
        public string name;
        public float distance = 10;
        public float height = 5;
        public bool useShake;
    }

    public Transform target;
    public List<FollowData> followDatas = new List<FollowData>();
    public FollowData nowFollowData = new FollowData();
    CarBackCameraDeal deal;

    void Start()
    {
        deal = GetComponent<CarBackCameraDeal>();
    }

    public void ChangeCameraByName(string cameraName)
    {
        // An unknown name keeps the current setting rather than setting it to null.
        nowFollowData = followDatas.Find(d => d.name == cameraName) ?? nowFollowData;
    }

    // The fade is cosmetic; the setting changes at once.
    public void ChangeCameraByNameWithFade(string cameraName, float fade)
    {
        ChangeCameraByName(cameraName);
    }

    void Update()
    {
        if (target == null)
        {
            return;
        }
        float height = deal != null ? deal.Height(nowFollowData) : nowFollowData.height;
        // Example: a target at the origin facing +z, with distance 10 and height 5, puts the
        // camera at (0, 5, -10).
        transform.position = target.position - target.forward * nowFollowData.distance + Vector3.up * height;
        transform.LookAt(target.position);
    }
}
