// Stand-in for Unity's UnityEngine API, written for this project: the transform hierarchy with
// local and world position, rotation and scale, computed for real.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        private Vector3 localPositionValue;
        private Quaternion localRotationValue = Quaternion.identity;
        private Vector3 localScaleValue = Vector3.one;

        public bool hasChanged { get; set; }

        public Vector3 localPosition { get => localPositionValue; set { localPositionValue = value; hasChanged = true; } }
        public Quaternion localRotation { get => localRotationValue; set { localRotationValue = value; hasChanged = true; } }
        public Vector3 localScale { get => localScaleValue; set { localScaleValue = value; hasChanged = true; } }

        public Vector3 position
        {
            get => parentTransform == null ? localPositionValue : parentTransform.TransformPoint(localPositionValue);
            set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentTransform == null ? localRotationValue : parentTransform.rotation * localRotationValue;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }
        public Vector3 lossyScale => parentTransform == null ? localScaleValue : Vector3.Scale(parentTransform.lossyScale, localScaleValue);
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
        public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }

        public Transform parent { get => parentTransform; set => SetParent(value, true); }
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public int childCount => children.Count;

        public void SetParent(Transform newParent) => SetParent(newParent, true);
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == parentTransform) return;
            var before = EngineLoop.ActiveStates(gameObject);
            int sceneHandle = root.gameObject.sceneHandle;
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (newParent == null) gameObject.sceneHandle = sceneHandle;
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = newParent == null ? Vector3.one : newParent.lossyScale;
                localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }
            EngineLoop.ApplyActiveChange(gameObject, before);
        }
        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }

        public Transform GetChild(int index) => children[index];
        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                current = current.children.Find(c => c.name == part);
                if (current == null) return null;
            }
            return current;
        }
        /// <summary>
        /// A root always reports 0 here, and SetSiblingIndex leaves it where it is. Unity keeps an
        /// order among the roots of a scene.
        /// </summary>
        public int GetSiblingIndex() => parentTransform == null ? 0 : parentTransform.children.IndexOf(this);
        public void SetSiblingIndex(int index)
        {
            if (parentTransform == null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(Mathf.Clamp(index, 0, parentTransform.children.Count), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public void DetachChildren()
        {
            foreach (Transform child in children.ToArray()) child.SetParent(null, true);
        }
        public bool IsChildOf(Transform other)
        {
            for (Transform t = this; t != null; t = t.parentTransform) if (t == other) return true;
            return false;
        }

        /// <summary>
        /// Points pass through this transform's world position, rotation and lossyScale rather than
        /// a full matrix. So for a rotated child under a parent scaled unequally on its axes, the
        /// result differs from Unity, whose matrix keeps the skew.
        /// </summary>
        public Vector3 TransformPoint(Vector3 point) => position + rotation * Vector3.Scale(lossyScale, point);
        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (point - position);
            Vector3 scale = lossyScale;
            return new Vector3(Divide(local.x, scale.x), Divide(local.y, scale.y), Divide(local.z, scale.z));
        }
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;
        public Vector3 TransformVector(Vector3 vector) => rotation * Vector3.Scale(lossyScale, vector);

        public void Translate(Vector3 translation) => Translate(translation, Space.Self);
        public void Translate(Vector3 translation, Space relativeTo)
            => position += relativeTo == Space.World ? translation : TransformDirection(translation);
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRotation *= q;
            else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public void Rotate(Vector3 axis, float angle) => localRotation *= Quaternion.AngleAxis(angle, axis);
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);

        /// <summary>Hands this transform's local values and place in the hierarchy to the transform that replaces it.</summary>
        internal void ReplaceWith(Transform replacement)
        {
            replacement.localPositionValue = localPositionValue;
            replacement.localRotationValue = localRotationValue;
            replacement.localScaleValue = localScaleValue;
            replacement.parentTransform = parentTransform;
            if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(this)] = replacement;
            foreach (Transform child in children) child.parentTransform = replacement;
            replacement.children.AddRange(children);
            children.Clear();
        }

        /// <summary>
        /// This walks a copy of the child list, so every child is still visited when children are
        /// moved or destroyed during a foreach. Unity walks the live list by index, where such
        /// changes skip children.
        /// </summary>
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        private static float Divide(float a, float b) => b == 0f ? 0f : a / b;
    }
}
