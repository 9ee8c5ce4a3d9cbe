// Stand-in for the Unity engine's Transform and RectTransform (hierarchy and TRS math).
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Transform : Component
    {
        internal Vector3 lp, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;
        internal Transform parent0;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Quaternion localRotation { get { return lr; } set { lr = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
        public Vector3 position { get { return parent0 == null ? lp : parent0.TransformPoint(lp); } set { lp = parent0 == null ? value : parent0.InverseTransformPoint(value); } }
        public Quaternion rotation { get { return parent0 == null ? lr : parent0.rotation * lr; } set { lr = parent0 == null ? value : Quaternion.Inverse(parent0.rotation) * value; } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        /// <summary>
        /// Multiplies the scales axis by axis and ignores the parents' rotations, so the result
        /// matches Unity only while those rotations keep the axes aligned.
        /// </summary>
        public Vector3 lossyScale { get { return parent0 == null ? ls : Vector3.Scale(parent0.lossyScale, ls); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Transform root { get { return parent0 == null ? this : parent0.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Transform parent { get { return parent0; } set { SetParent(value, true); } }
        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parent0) return;
            Vector3 pos = position, sc = lossyScale;
            Quaternion rot = rotation;
            bool was = go.activeInHierarchy;
            if (parent0 != null) parent0.children.Remove(this);
            parent0 = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                if (p != null) { var q = p.lossyScale; ls = new Vector3(Div(sc.x, q.x), Div(sc.y, q.y), Div(sc.z, q.z)); }
                else ls = sc;
            }
            if (was != go.activeInHierarchy && !go.asset) Engine.Toggle(go, !was);
        }

        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        public int GetSiblingIndex() { return parent0 == null ? 0 : parent0.children.IndexOf(this); }

        public void SetSiblingIndex(int index)
        {
            if (parent0 == null) return;
            var l = parent0.children;
            l.Remove(this);
            l.Insert(Mathf.Clamp(index, 0, l.Count), this);
        }

        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            var r = lp + lr * Vector3.Scale(ls, p);
            return parent0 == null ? r : parent0.TransformPoint(r);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var x = Quaternion.Inverse(lr) * ((parent0 == null ? p : parent0.InverseTransformPoint(p)) - lp);
            return new Vector3(Div(x.x, ls.x), Div(x.y, ls.y), Div(x.z, ls.z));
        }

        // Self space, as Unity's defaults.
        public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }
        public void Rotate(float x, float y, float z) { lr = lr * Quaternion.Euler(x, y, z); }

        public void LookAt(Vector3 worldPosition)
        {
            var d = worldPosition - position;
            if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, Vector3.up);
        }
    }

    public partial class RectTransform : Transform
    {
        /// <summary>
        /// These are stored values only, with no anchors or rect behind them, unlike Unity, where
        /// they are worked out from the anchors and the rect.
        /// </summary>
        public Vector2 sizeDelta { get; set; }
        public Vector2 anchoredPosition { get; set; }
    }
}
