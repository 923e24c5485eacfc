// Stand-in for Unity's Transform: a parent/child tree with local position and rotation (no scale).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Vector3 localPos;
        internal Quaternion localRot = Quaternion.identity;
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }
        /// <summary>
        /// This keeps the local position and rotation, so the world pose moves with the new parent.
        /// Unity's SetParent(Transform) and parent setter keep the world pose instead.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
        }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public Transform GetChild(int index) { return children[index]; }
        public int GetSiblingIndex() { return parentTransform == null ? 0 : parentTransform.children.IndexOf(this); }

        internal IEnumerable<GameObject> Hierarchy()
        {
            yield return gameObject;
            foreach (var c in children.ToArray())
                foreach (var g in c.Hierarchy()) yield return g;
        }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.position + parentTransform.rotation * localPos; }
            set { localPos = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }
        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public void Rotate(Vector3 eulers) { localRot = localRot * Quaternion.Euler(eulers); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }
        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition)
        {
            var dir = worldPosition - position;
            if (dir.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(dir);
        }
    }
}
