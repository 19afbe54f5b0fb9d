// Stand-in for the Unity engine: the transform hierarchy, with world and local position,
// rotation and scale, parents and sibling order.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform m_parent;

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => m_parent;
            set => SetParent(value);
        }

        public Transform root => m_parent == null ? this : m_parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => m_parent == null ? localPosition : m_parent.TransformPoint(localPosition);
            set => localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => m_parent == null ? localRotation : m_parent.rotation * localRotation;
            set => localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value;
        }

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }

        public Vector3 lossyScale => m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale);

        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;

        public Vector3 TransformPoint(Vector3 point)
        {
            var local = localPosition + localRotation * Vector3.Scale(localScale, point);
            return m_parent == null ? local : m_parent.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            var local = m_parent == null ? point : m_parent.InverseTransformPoint(point);
            var unrotated = Quaternion.Inverse(localRotation) * (local - localPosition);
            return new Vector3(Div(unrotated.x, localScale.x), Div(unrotated.y, localScale.y), Div(unrotated.z, localScale.z));
        }

        private static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == m_parent) return;
            var worldPos = position;
            var worldRot = rotation;
            var worldScale = lossyScale;
            var oldScene = gameObject.RootScene;

            if (m_parent != null) m_parent.children.Remove(this);
            else oldScene?.roots.Remove(gameObject);

            m_parent = newParent;
            if (newParent != null) newParent.children.Add(this);
            else
            {
                gameObject.scene = oldScene;
                oldScene?.roots.Add(gameObject);
            }

            if (worldPositionStays)
            {
                position = worldPos;
                rotation = worldRot;
                var parentScale = newParent == null ? Vector3.one : newParent.lossyScale;
                localScale = new Vector3(Div(worldScale.x, parentScale.x), Div(worldScale.y, parentScale.y), Div(worldScale.z, parentScale.z));
            }
            Engine.Refresh(gameObject);
        }

        /// <summary>
        /// A root transform gives 0 here, because only child order is kept, unlike Unity, where a
        /// root's sibling index is its place among the scene's root objects.
        /// </summary>
        public int GetSiblingIndex() => m_parent == null ? 0 : m_parent.children.IndexOf(this);

        public void SetSiblingIndex(int index)
        {
            // On a root this returns without effect, unlike Unity, which reorders the scene's root
            // objects.
            if (m_parent == null) return;
            m_parent.children.Remove(this);
            m_parent.children.Insert(Mathf.Clamp(index, 0, m_parent.children.Count), this);
        }

        public Transform Find(string childName)
        {
            Transform t = this;
            foreach (var part in childName.Split('/'))
            {
                t = t.children.Find(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        /// <summary>
        /// Reads and writes localPosition directly, unlike Unity, where anchoredPosition is
        /// measured from the anchors' reference point.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = value;
        }
    }
}
