// Stand-in for Unity's Transform and RectTransform: the parent chain, local and world pose, and the
// child lookups the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] Transform parentField;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        public Vector3 localPosition
        {
            get => localPos;
            set => localPos = value;
        }

        public Quaternion localRotation
        {
            get => localRot;
            set => localRot = value.Normalized();
        }

        public Vector3 localScale
        {
            get => localScl;
            set => localScl = value;
        }

        public Transform parent
        {
            get => parentField;
            set => SetParent(value);
        }

        public Transform root => parentField == null ? this : parentField.root;

        /// <summary>Keeps the world pose, as Unity's default.</summary>
        public void SetParent(Transform p)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            parentField?.children.Remove(this);
            parentField = p;
            p?.children.Add(this);
            position = pos;
            rotation = rot;
            if (p != null)
            {
                Vector3 ps = p.lossyScale;
                scale = new Vector3(ps.x != 0 ? scale.x / ps.x : scale.x, ps.y != 0 ? scale.y / ps.y : scale.y, ps.z != 0 ? scale.z / ps.z : scale.z);
            }
            localScl = scale;
        }

        internal Matrix4x4 localToWorldMatrix =>
            parentField == null ? Matrix4x4.TRS(localPos, localRot, localScl) : parentField.localToWorldMatrix * Matrix4x4.TRS(localPos, localRot, localScl);

        public Matrix4x4 worldToLocalMatrix => localToWorldMatrix.inverse;

        public Vector3 position
        {
            get => parentField == null ? localPos : parentField.localToWorldMatrix.MultiplyPoint(localPos);
            set => localPos = parentField == null ? value : parentField.worldToLocalMatrix.MultiplyPoint(value);
        }

        public Quaternion rotation
        {
            get => parentField == null ? localRot : parentField.rotation * localRot;
            set => localRotation = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value.Normalized();
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 localEulerAngles
        {
            get => localRot.eulerAngles;
            set => localRot = Quaternion.Euler(value);
        }

        public Vector3 lossyScale => parentField == null ? localScl : Vector3.Scale(parentField.lossyScale, localScl);

        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set => rotation = Quaternion.LookRotation(value);
        }

        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public Vector3 TransformDirection(float x, float y, float z) => TransformDirection(new Vector3(x, y, z));
        public Vector3 TransformPoint(Vector3 point) => localToWorldMatrix.MultiplyPoint(point);
        public Vector3 InverseTransformPoint(Vector3 point) => worldToLocalMatrix.MultiplyPoint(point);

        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir != Vector3.zero)
                rotation = Quaternion.LookRotation(dir, Vector3.up);
        }

        /// <summary>Turns about the object's own axes.</summary>
        public void Rotate(Vector3 eulers) => localRotation = localRot * Quaternion.Euler(eulers);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        [Obsolete("Use childCount")]
        public int GetChildCount() => children.Count;

        /// <summary>
        /// Unity's Find also takes a path such as "a/b" to reach deeper descendants, but this stub
        /// only matches a direct child by its exact name.
        /// </summary>
        public Transform Find(string name) => children.Find(c => c.name == name);

        [Obsolete("Use Find")]
        public Transform FindChild(string name) => Find(name);

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
    }
}
