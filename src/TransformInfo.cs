/*
 * Serializable snapshot of a transform's world position and rotation, the rotation kept as Euler
 * angles and turned back into a quaternion by Quaternion.Euler on load.
 */
using UnityEngine;

[System.Serializable]
public class TransformInfo {
	public Vector3 position;
	public Vector3 rotation;

    public void SaveInfo(Transform targetTransform)
    {
        this.position = targetTransform.position;
        this.rotation = targetTransform.transform.rotation.eulerAngles;
    }

    public void LoadInfo(Transform targetTransform)
    {
        targetTransform.position = this.position;
        targetTransform.transform.rotation = Quaternion.Euler(this.rotation);
    }
}
