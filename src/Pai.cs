/*
 * Pulses this object's material colour back and forth towards half-grey every 0.8 s with a sine
 * ease, and draws a red gizmo sphere of radius 5 in the editor.
 */
using UnityEngine;
using DG.Tweening;

public class Pai : MonoBehaviour {
    public Material mat;
	// Use this for initialization
	void Start () {
        // Renderer.material returns this renderer's own material instance, so only this object
        // pulses.
        mat = GetComponent<Renderer>().material;
        mat.DOColor(Color.white * 0.5f,0.8f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Being static, the flag switches the gizmo for all instances at once.
    /// </summary>
    static bool show = true;
    void OnDrawGizmos()
    {
        if (show)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawSphere(transform.position, 5);
        }
    }
}
