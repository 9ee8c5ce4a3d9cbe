// Stand-in for CnControls (virtual axes, joystick, d-pad) and UnityStandardAssets.CrossPlatformInput
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace CnControls
{
    public class VirtualAxis
    {
        public string Name { get; private set; }
        public float Value { get; set; }

        public VirtualAxis(string name)
        {
            Name = name;
        }
    }

    public static class CnInputManager
    {
        static List<VirtualAxis> axes = new List<VirtualAxis>();

        static CnInputManager()
        {
            Engine.Cleared += () => axes.Clear();
        }

        public static void RegisterVirtualAxis(VirtualAxis a) { axes.Add(a); }
        public static void UnregisterVirtualAxis(VirtualAxis a) { axes.Remove(a); }

        // The axis registered last under that name answers.
        public static float GetAxis(string name)
        {
            var a = axes.FindLast(x => x.Name == name);
            return a == null ? 0 : a.Value;
        }
    }

    /// <summary>
    /// This stub has no pointer-up handler, so the axes keep their last drag values after release;
    /// CnControls' SimpleJoystick sets them back to zero.
    /// </summary>
    public class SimpleJoystick : MonoBehaviour, IPointerDownHandler, IDragHandler
    {
        public string HorizontalAxisName = "Horizontal";
        public string VerticalAxisName = "Vertical";
        public float MovementRange = 50;
        protected VirtualAxis HorizintalAxis;
        protected VirtualAxis VerticalAxis;
        Vector2 start;

        protected void OnEnable()
        {
            CnInputManager.RegisterVirtualAxis(HorizintalAxis ??= new VirtualAxis(HorizontalAxisName));
            CnInputManager.RegisterVirtualAxis(VerticalAxis ??= new VirtualAxis(VerticalAxisName));
        }

        protected void OnDisable()
        {
            CnInputManager.UnregisterVirtualAxis(HorizintalAxis);
            CnInputManager.UnregisterVirtualAxis(VerticalAxis);
        }

        public void OnPointerDown(PointerEventData e)
        {
            start = e.position;
        }

        public virtual void OnDrag(PointerEventData e)
        {
            HorizintalAxis.Value = Mathf.Clamp((e.position.x - start.x) / MovementRange, -1, 1);
            VerticalAxis.Value = Mathf.Clamp((e.position.y - start.y) / MovementRange, -1, 1);
        }
    }

    public class DpadAxis : MonoBehaviour
    {
        public int LastFingerId { get; private set; } = -1;

        public void TryRelease(int fingerId)
        {
            if (fingerId != LastFingerId) return;
            LastFingerId = -1;
        }
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        /// <summary>
        /// Forwards to the CnControls stub's axes, whereas Standard Assets'
        /// CrossPlatformInputManager reads its own registered virtual axes or Unity's Input axes.
        /// </summary>
        public static float GetAxis(string name)
        {
            return CnControls.CnInputManager.GetAxis(name);
        }
    }
}
