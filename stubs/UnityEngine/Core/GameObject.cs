// Stand-in for the Unity engine (UnityEngine.GameObject): an object of a scene with its
// components, its place in the Transform hierarchy, its active flag and its name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unity's SendMessageOptions also names RequireReceiver as 0, but this stub names only
    /// DontRequireReceiver. GameObject.SendMessage still requires a receiver for any value other
    /// than DontRequireReceiver, as Unity does.
    /// </summary>
    public enum SendMessageOptions
    {
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> m_components = new List<Component>();
        [NonSerialized] internal Transform m_transform;
        [NonSerialized] internal bool m_activeSelf = true;
        [NonSerialized] internal bool m_dontDestroyOnLoad;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false)
        {
            PlayerLoop.Register(this);
        }

        /// <summary>Made by the engine (Instantiate): registered by the caller.</summary>
        internal GameObject(string name, bool unregistered)
        {
            this.name = name;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
        }

        public Transform transform { get { return m_transform; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return m_activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_destroyed || !m_activeSelf) return false;
                Transform p = m_transform.m_parent;
                return (object)p == null || p.m_gameObject.activeInHierarchy;
            }
        }

        /// <summary>Calls OnEnable/OnDisable (and Awake the first time) on the scripts that
        /// become active or inactive, as Unity does.</summary>
        public void SetActive(bool value)
        {
            if (m_destroyed || m_activeSelf == value) return;
            bool wasActive = activeInHierarchy;
            m_activeSelf = value;
            bool nowActive = activeInHierarchy;
            if (wasActive != nowActive) PlayerLoop.HierarchyActiveChanged(this, nowActive);
        }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(m_transform is RectTransform))
                {
                    m_transform.ChangeTo(new RectTransform());
                    return m_transform;
                }
                return null;
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            AttachNew(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal void AttachNew(Component c)
        {
            c.m_gameObject = this;
            if (c is UnityEngine.EventSystems.UIBehaviour && !(m_transform is RectTransform))
            {
                m_transform.ChangeTo(new RectTransform());
            }
            m_components.Add(c);
            PlayerLoop.ComponentAdded(c);
        }

        /// <summary>
        /// This overload is internal here, but Unity's GetComponent(Type) is public, so scripts can
        /// call only the generic form. The same holds for GetComponentsInChildren&lt;T&gt;(bool)
        /// and GetComponentInParent&lt;T&gt;() below, which are public in Unity.
        /// </summary>
        internal Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
            {
                if (c.IsAlive && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_components)
            {
                if (c.IsAlive && c is T) list.Add((T)(object)c);
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            foreach (T t in GetComponentsInChildren<T>(false)) return t;
            return default(T);
        }

        /// <summary>This object and its children, depth first, skipping inactive ones unless asked.</summary>
        internal T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            CollectInChildren(this, includeInactive, list);
            return list.ToArray();
        }

        static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.m_components)
            {
                if (c.IsAlive && c is T) list.Add((T)(object)c);
            }
            foreach (Transform child in go.m_transform.m_children.ToArray())
            {
                CollectInChildren(child.m_gameObject, includeInactive, list);
            }
        }

        internal T GetComponentInParent<T>()
        {
            for (Transform t = m_transform; (object)t != null; t = t.m_parent)
            {
                if (!t.m_gameObject.activeInHierarchy) continue;
                Component c = t.m_gameObject.GetComponent(typeof(T));
                if ((object)c != null) return (T)(object)c;
            }
            return default(T);
        }

        /// <summary>Calls the method of that name on every script of this object.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            PlayerLoop.SendMessage(this, methodName, value, options != SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>The active object of that name; a path "a/b" goes down the hierarchy.</summary>
        public static GameObject Find(string name)
        {
            return PlayerLoop.FindGameObject(name);
        }
    }
}
