// Stands in for the Unity engine: UnityEngine.Transform, with a real hierarchy.
// World position = parent's world position + parent's world scale * localPosition (rotation is not applied to positions).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        private Transform _parent;
        private List<Transform> _children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Transform parent { get { return _parent; } set { SetParent(value); } }
        public int childCount { get { return _children.Count; } }
        public Transform GetChild(int index) { return _children[index]; }
        public IEnumerator GetEnumerator() { return _children.ToArray().GetEnumerator(); }

        public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
            set { localPosition = _parent == null ? value : Vector3.Div(value - _parent.position, _parent.lossyScale); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        // The point in this transform's own space (its rotation and scale undone).
        public Vector3 InverseTransformPoint(Vector3 p) { return Vector3.Div(Quaternion.Inverse(rotation) * (p - position), lossyScale); }

        public void Rotate(float xAngle, float yAngle, float zAngle) { localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }

        // As in Unity, the world position and scale stay unless worldPositionStays is false.
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 pos = position, scale = lossyScale;
            if (_parent != null) _parent._children.Remove(this);
            _parent = p;
            if (p != null) p._children.Add(this);
            if (!worldPositionStays) return;
            position = pos;
            // Only the world position and scale are restored here; localRotation is left
            // unchanged, so the world rotation shifts with the new parent, unlike Unity, which
            // also keeps the world rotation when worldPositionStays is true.
            localScale = p == null ? scale : Vector3.Div(scale, p.lossyScale);
        }

        internal void Take(Transform t)
        {
            localPosition = t.localPosition; localScale = t.localScale; localRotation = t.localRotation;
            _parent = t._parent; _children = t._children;
            if (_parent != null) _parent._children[_parent._children.IndexOf(t)] = this;
            foreach (Transform c in _children) c._parent = this;
        }
    }
}
