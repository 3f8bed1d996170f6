// Stand-in for the Unity engine: Transform (position and scale; rotation is kept but not applied).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 eulerAngles { get; set; }
        public Vector3 localEulerAngles { get; set; }

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            _parent?.children.Remove(this);
            Engine.Unroot(gameObject);
            _parent = p;
            if (p != null) p.children.Add(this); else Engine.Root(gameObject);
            if (worldPositionStays) position = world;
        }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = localScale;
                for (Transform t = _parent; t != null; t = t._parent) s = Vector3.Scale(s, t.localScale);
                return s;
            }
        }
        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(localPosition, _parent.lossyScale); }
            set
            {
                if (_parent == null) { localPosition = value; return; }
                Vector3 s = _parent.lossyScale, d = value - _parent.position;
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int i) { return children[i]; }
        public Transform Find(string n)
        {
            foreach (Transform c in children) if (c.gameObject.name == n && !c.destroyed) return c;
            return null;
        }
        internal override Component CloneTo(GameObject go) { return go.transform; }
    }
}
