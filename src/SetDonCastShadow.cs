/*
 * Editor context-menu tool that collects the MeshRenderers on direct children into bodyMesh. It
 * then turns shadow casting and shadow receiving off or on for all collected renderers together.
 */
using UnityEngine;
using System.Collections.Generic;
public class SetDonCastShadow : MonoBehaviour {
    public List<MeshRenderer> bodyMesh;

	void Start ()
    {
	
	}
    [ContextMenu("GetBodyMesh")]
    public void GetBodyMesh()
    {
        Debug.Log(transform.childCount);
        // Only direct children are checked. The list is appended to and not cleared, so running
        // this twice adds duplicates.
        for(int i=0;i<transform.childCount;i++)
        {
            if (transform.GetChild(i).GetComponent<MeshRenderer>() != null)
            {
                bodyMesh.Add(transform.GetChild(i).GetComponent<MeshRenderer>());
            }
        }

    }
    [ContextMenu("SetDontCast")]
    public void SetDontCast()
    {
        for (int i = 0; i < bodyMesh.Count; i++)
        {
            bodyMesh[i].shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            bodyMesh[i].receiveShadows = false;
        }
    }

    [ContextMenu("SetCast")]
    public void SetCast()
    {
        for (int i = 0; i < bodyMesh.Count; i++)
        {
            bodyMesh[i].shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
            bodyMesh[i].receiveShadows = true;
        }
    }

}
