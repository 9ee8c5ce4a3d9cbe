/*
 * Forwards pointer down and up events on an object to optional delegates, which receive that
 * object. Get adds a listener only when none exists. Every caller therefore shares one onDown and
 * one onUp slot, and assigning a slot replaces the handler already in it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventTriggerListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onDown;
    public VoidDelegate onUp;

    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener l = go.GetComponent<EventTriggerListener>();
        if (l == null)
        {
            l = go.AddComponent<EventTriggerListener>();
        }
        return l;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null)
        {
            onDown(gameObject);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null)
        {
            onUp(gameObject);
        }
    }
}
