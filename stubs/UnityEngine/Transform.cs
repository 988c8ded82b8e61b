// Stand-in for Unity's Transform and RectTransform (UnityEngine): a hierarchy of local poses, world
// poses worked out through the parents. Setting parent keeps the world pose, as in Unity.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform Parent;
        internal List<Transform> Children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return Parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (Parent != null)
            {
                Parent.Children.Remove(this);
            }
            Parent = newParent;
            if (newParent != null)
            {
                newParent.Children.Add(this);
            }
            // Only position and rotation are put back; localScale keeps its old value, unlike
            // Unity, which also changes localScale to keep the world scale.
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
            Engine.Refresh(gameObject);
        }

        public Vector3 position
        {
            get { return Parent == null ? localPosition : Parent.TransformPoint(localPosition); }
            set { localPosition = Parent == null ? value : Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return Parent == null ? localRotation : Parent.rotation * localRotation; }
            set { localRotation = Parent == null ? value : Quaternion.Inverse(Parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
        }

        public Vector3 lossyScale
        {
            get { return Parent == null ? localScale : Vector3.Scale(Parent.lossyScale, localScale); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 s = lossyScale;
            Vector3 p = Quaternion.Inverse(rotation) * (point - position);
            return new Vector3(s.x != 0f ? p.x / s.x : 0f, s.y != 0f ? p.y / s.y : 0f, s.z != 0f ? p.z / s.z : 0f);
        }

        public int childCount { get { return Children.Count; } }
        public Transform GetChild(int index) { return Children[index]; }

        public Transform root
        {
            get { return Parent == null ? this : Parent.root; }
        }

        /// <summary>
        /// Direct children only, inactive ones too.
        /// </summary>
        public Transform Find(string n)
        {
            foreach (Transform child in Children)
            {
                // Names must match whole, so a path such as a/b finds nothing in this stub, unlike
                // Unity's Find, which follows a slash-separated path down the children.
                if (child.name == n)
                {
                    return child;
                }
            }
            return null;
        }

        public int GetSiblingIndex()
        {
            return Parent == null ? Engine.RootIndex(gameObject) : Parent.Children.IndexOf(this);
        }

        public IEnumerator GetEnumerator()
        {
            return Children.ToArray().GetEnumerator();
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir != Vector3.zero)
            {
                rotation = Quaternion.LookRotation(dir, Vector3.up);
            }
        }

        /// <summary>
        /// Turns about an axis of this object's own space.
        /// </summary>
        public void Rotate(Vector3 axis, float angle)
        {
            localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }

    /// <summary>
    /// Adds nothing to Transform in this stub, unlike Unity's RectTransform with its anchors, pivot
    /// and size.
    /// </summary>
    public class RectTransform : Transform
    {
    }
}
