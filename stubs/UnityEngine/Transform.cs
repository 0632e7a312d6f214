// Stand-in for the Unity engine (not the real thing): the transform hierarchy.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> _children = new List<Transform>();
        Transform _parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public void SetParent(Transform value)
        {
            Vector3 worldPosition = position, worldScale = lossyScale;
            Quaternion worldRotation = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            _parent?._children.Remove(this);
            _parent = value;
            _parent?._children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
            Vector3 parentScale = _parent == null ? Vector3.one : _parent.lossyScale;
            localScale = new Vector3(worldScale.x / parentScale.x, worldScale.y / parentScale.y, worldScale.z / parentScale.z);
            if (wasActive != gameObject.activeInHierarchy) Host.ActiveChanged(gameObject);
        }

        public Transform root => _parent == null ? this : _parent.root;
        public int childCount => _children.Count;
        public Transform GetChild(int index) => _children[index];

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
            set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, point);
            return _parent == null ? inParent : _parent.TransformPoint(inParent);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 inParent = _parent == null ? point : _parent.InverseTransformPoint(point);
            Vector3 p = Quaternion.Inverse(localRotation) * (inParent - localPosition);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, localScale.z == 0 ? 0 : p.z / localScale.z);
        }

        public void Translate(Vector3 translation) { position += rotation * translation; }
    }
}
