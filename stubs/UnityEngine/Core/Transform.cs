// Stand-in for the Unity engine (UnityEngine.Transform): position, rotation and scale of an
// object and its place in the hierarchy (parent, children, Find). World values are worked out
// through the parents as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps local position, rotation and scale with a parent link and child list, and works out
    /// world values through the parents on each read; unlike Unity, lossyScale here ignores
    /// rotation.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform m_parent;
        [NonSerialized] internal List<Transform> m_children = new List<Transform>();
        [SerializeField] Vector3 m_LocalPosition = Vector3.zero;
        [SerializeField] Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;

        internal Transform() { }

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

        /// <summary>
        /// Internal here, while Unity makes localToWorldMatrix public, so code outside this
        /// assembly cannot read it.
        /// </summary>
        internal Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.TRS(m_LocalPosition, m_LocalRotation, m_LocalScale);
                return (object)m_parent == null ? local : m_parent.localToWorldMatrix * local;
            }
        }

        public Vector3 position
        {
            get { return (object)m_parent == null ? m_LocalPosition : m_parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = (object)m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return (object)m_parent == null ? m_LocalRotation : m_parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = (object)m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return m_LocalRotation.eulerAngles; }
            set { m_LocalRotation = Quaternion.Euler(value); }
        }

        /// <summary>The product of the scales up the hierarchy (exact when nothing is rotated).</summary>
        public Vector3 lossyScale
        {
            get { return (object)m_parent == null ? m_LocalScale : Vector3.Scale(m_parent.lossyScale, m_LocalScale); }
        }

        /// <summary>
        /// TransformPoint and InverseTransformPoint are public in Unity but internal here.
        /// </summary>
        internal Vector3 TransformPoint(Vector3 position) { return localToWorldMatrix.MultiplyPoint3x4(position); }

        internal Vector3 InverseTransformPoint(Vector3 position) { return localToWorldMatrix.inverse.MultiplyPoint3x4(position); }

        /// <summary>Moves in the object's own axes (Space.Self), as Unity's default.</summary>
        public void Translate(Vector3 translation) { position = position + rotation * translation; }

        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

        /// <summary>Turns by the Euler angles in the object's own axes (Space.Self).</summary>
        public void Rotate(Vector3 eulers) { m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulers); }

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        /// <summary>With worldPositionStays the object keeps its world place, else its local values.</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if ((object)parent == (object)m_parent) return;
            for (Transform t = parent; (object)t != null; t = t.m_parent)
            {
                if ((object)t == (object)this) return;
            }
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            bool wasActive = m_gameObject.activeInHierarchy;
            if ((object)m_parent != null) m_parent.m_children.Remove(this);
            m_parent = parent;
            if ((object)parent != null) parent.m_children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = (object)m_parent == null ? Vector3.one : m_parent.lossyScale;
                m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            bool nowActive = m_gameObject.activeInHierarchy;
            if (wasActive != nowActive) PlayerLoop.HierarchyActiveChanged(m_gameObject, nowActive);
        }

        static float Div(float a, float b) { return b == 0f ? a : a / b; }

        public int childCount { get { return m_children.Count; } }

        public Transform GetChild(int index) { return m_children[index]; }

        /// <summary>True when this is parent or lies anywhere under it.</summary>
        public bool IsChildOf(Transform parent)
        {
            for (Transform t = this; (object)t != null; t = t.m_parent)
            {
                if ((object)t == (object)parent) return true;
            }
            return false;
        }

        public int GetSiblingIndex()
        {
            return (object)m_parent == null ? PlayerLoop.RootIndex(this) : m_parent.m_children.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            // A root object is left where it is, whereas Unity's SetSiblingIndex also reorders
            // root objects within their scene.
            if ((object)m_parent == null) return;
            List<Transform> list = m_parent.m_children;
            list.Remove(this);
            if (index < 0) index = 0;
            if (index > list.Count) index = list.Count;
            list.Insert(index, this);
        }

        /// <summary>The child of that name (active or not); "a/b" goes down a path.</summary>
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform found = null;
                foreach (Transform c in t.m_children)
                {
                    if (c.IsAlive && c.m_gameObject.name == part) { found = c; break; }
                }
                if ((object)found == null) return null;
                t = found;
            }
            return t;
        }

        /// <summary>Unity's old name for Find.</summary>
        public Transform FindChild(string name) { return Find(name); }

        public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }

        /// <summary>Puts a RectTransform in this one's place (a UI component was added).</summary>
        internal void ChangeTo(Transform t)
        {
            GameObject go = m_gameObject;
            t.m_gameObject = go;
            t.m_parent = m_parent;
            t.m_children = m_children;
            t.m_LocalPosition = m_LocalPosition;
            t.m_LocalRotation = m_LocalRotation;
            t.m_LocalScale = m_LocalScale;
            foreach (Transform c in m_children) c.m_parent = t;
            if ((object)m_parent != null)
            {
                int i = m_parent.m_children.IndexOf(this);
                m_parent.m_children[i] = t;
            }
            int ci = go.m_components.IndexOf(this);
            go.m_components[ci] = t;
            go.m_transform = t;
            m_children = new List<Transform>();
            m_parent = null;
            m_destroyed = true;
        }
    }
}
