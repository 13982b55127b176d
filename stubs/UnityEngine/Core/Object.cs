// Stand-in for the Unity engine (UnityEngine.Object): the base of every engine object. A destroyed
// object compares equal to null and converts to false, as in Unity.
using System;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool m_destroyed;
        [NonSerialized] int m_instanceID;
        [NonSerialized] static int s_nextID;
        string m_name = "";

        public Object()
        {
            m_instanceID = ++s_nextID;
        }

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        internal bool IsAlive { get { return !m_destroyed; } }

        static bool CompareBaseObjects(Object lhs, Object rhs)
        {
            bool lhsNull = (object)lhs == null;
            bool rhsNull = (object)rhs == null;
            if (lhsNull && rhsNull) return true;
            if (rhsNull) return lhs.m_destroyed;
            if (lhsNull) return rhs.m_destroyed;
            return ReferenceEquals(lhs, rhs);
        }

        public static bool operator ==(Object x, Object y) { return CompareBaseObjects(x, y); }
        public static bool operator !=(Object x, Object y) { return !CompareBaseObjects(x, y); }
        public static implicit operator bool(Object exists) { return !CompareBaseObjects(exists, null); }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null && !(other is Object)) return false;
            return CompareBaseObjects(this, o);
        }

        public override int GetHashCode() { return m_instanceID; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>Destroys the object at the end of this frame.</summary>
        public static void Destroy(Object obj)
        {
            if ((object)obj == null) return;
            PlayerLoop.ScheduleDestroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if ((object)obj == null) return;
            PlayerLoop.DestroyNow(obj);
        }

        /// <summary>Unity's old name for Destroy.</summary>
        public static void DestroyObject(Object obj) { Destroy(obj); }

        /// <summary>
        /// Keeps a root object (with its children) alive through scene loads; as in Unity, an
        /// object that has a parent is not kept, and a warning says so.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            Component c = target as Component;
            if ((object)c != null) go = c.gameObject;
            if ((object)go == null)
            {
                if ((object)target != null) PlayerLoop.KeepAsset(target);
            }
            else if ((object)go.transform.parent == null) go.m_dontDestroyOnLoad = true;
            else Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
        }

        public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Clone(original, position, rotation);
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in PlayerLoop.LiveObjectsOfType(type))
            {
                return o;
            }
            return null;
        }

        /// <summary>The engine side of Destroy: called once, when the object goes.</summary>
        internal virtual void OnEngineDestroy()
        {
            m_destroyed = true;
        }
    }
}
