// Stand-in for the Unity engine's plain components and attributes (rendering, physics, audio, animation: values only).
using System;

namespace UnityEngine
{
    public partial class Renderer : Component
    {
        internal Material mat;

        public Material material { get { return mat ?? (mat = new Material { name = name }); } }
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
        public bool receiveShadows { get; set; } = true;
    }

    public partial class MeshRenderer : Renderer { }

    public partial class Material : Object
    {
        public Color color { get; set; } = Color.white;
    }

    public partial class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public partial class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
    }

    public partial class Sprite : Object { }

    public partial class AudioSource : Behaviour { }

    public partial class Projector : Behaviour { }

    public partial class Collider : Component { }

    public partial class BoxCollider : Collider { }

    public enum CollisionFlags { None = 0 }

    public partial class CharacterController : Collider
    {
        // No ground is simulated: the host says whether the controller stands on something.
        public bool isGrounded { get; set; }

        /// <summary>
        /// Move shifts the transform by the whole motion with no collision test and always returns
        /// CollisionFlags.None, unlike Unity, which stops the controller at colliders and reports
        /// the sides it touched.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            transform.position += motion;
            return CollisionFlags.None;
        }
    }

    public partial class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
    }

    public partial class Animator : Behaviour
    {
        public string lastTrigger;

        public void SetTrigger(string name) { lastTrigger = name; }
    }

    public static partial class Gizmos
    {
        public static Color color { get; set; }
        /// <summary>
        /// Draws nothing in this stub, unlike Unity, which draws a solid sphere in the Scene view.
        /// </summary>
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed partial class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public partial class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed partial class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed partial class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed partial class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On }
}
