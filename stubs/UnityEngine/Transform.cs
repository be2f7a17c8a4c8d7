// Stand-in for Unity's Transform: local values with world position and rotation through the parent
// chain (scale is kept but not applied to children). Written for this project.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 keepPosition = position;
                Quaternion keepRotation = rotation;
                SetParent(value);
                position = keepPosition;
                rotation = keepRotation;
                Engine.Refresh(gameObject);
            }
        }

        internal void SetParent(Transform value)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = value;
            if (value != null) value.children.Add(this);
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set
            {
                localPosition = parentTransform == null ? value
                    : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
            }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        /// <summary>
        /// Matches direct children by exact name only, whereas Unity's Transform.Find also accepts
        /// a slash-separated path such as "Arm/Hand" and walks down it.
        /// </summary>
        public Transform Find(string name) { return children.Find(child => child.name == name); }

        public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
    }
}
