// Stand-in for the Unity engine: the copy that Instantiate makes. A GameObject is copied with its
// children and components; a script's fields are copied as Unity copies serialized fields
// (public or [SerializeField], not static, const, readonly or [NonSerialized]); a reference to
// an object inside the copied hierarchy is pointed at its copy. Fields that Unity does not
// serialize keep the values the new script's constructor gives them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Makes the copy that Instantiate returns. For a GameObject or a component, CloneHierarchy
    /// first builds the whole tree of new objects and fresh components, recording each
    /// source-to-copy pair in a map. Only after that are the serialized fields copied, so that a
    /// reference to anything inside the tree can be pointed at its copy. CopyValue recurses into
    /// arrays, generic lists and serializable classes, and keeps engine structs and Objects outside
    /// the map as they are. The new objects are then registered with PlayerLoop and told they are
    /// active when the clone is; a component source gets its own copy back. Any other Object gets a
    /// plain field copy with no remapping.
    /// </summary>
    internal static class Cloner
    {
        const BindingFlags AllInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if ((object)original == null || original.m_destroyed)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if ((object)go == null && (object)comp == null)
            {
                Object copy = (Object)New(original.GetType());
                Dictionary<object, object> none = new Dictionary<object, object>();
                CopyFields(original, copy, none, true);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            if ((object)comp != null) go = comp.gameObject;

            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject clone = CloneHierarchy(go, map);
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
            {
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map, pair.Key.GetType().Assembly == typeof(Object).Assembly);
            }
            clone.name = go.name + "(Clone)";
            Transform ct = clone.m_transform;
            ct.localPosition = go.m_transform.position;
            ct.localRotation = go.m_transform.rotation;
            if (position.HasValue) ct.position = position.Value;
            if (rotation.HasValue) ct.rotation = rotation.Value;

            List<GameObject> all = new List<GameObject>();
            foreach (object o in map.Values)
            {
                GameObject g = o as GameObject;
                if ((object)g != null) all.Add(g);
            }
            foreach (GameObject g in all)
            {
                PlayerLoop.Register(g);
                foreach (Component c in g.m_components) PlayerLoop.Track(c);
            }
            if (clone.activeInHierarchy) PlayerLoop.HierarchyActiveChanged(clone, true);
            return (object)comp != null ? (Object)map[comp] : clone;
        }

        static object New(Type t)
        {
            try
            {
                return Activator.CreateInstance(t, true);
            }
            catch (MissingMethodException)
            {
                return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            }
        }

        static GameObject CloneHierarchy(GameObject go, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(go.name, true);
            g.m_activeSelf = go.m_activeSelf;
            map[go] = g;
            if (go.m_transform is RectTransform) g.m_transform.ChangeTo(new RectTransform());
            map[go.m_transform] = g.m_transform;
            foreach (Component c in go.m_components)
            {
                if (c is Transform || !c.IsAlive) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_gameObject = g;
                g.m_components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in go.m_transform.m_children)
            {
                if (!child.IsAlive) continue;
                GameObject cg = CloneHierarchy(child.m_gameObject, map);
                cg.m_transform.m_parent = g.m_transform;
                g.m_transform.m_children.Add(cg.m_transform);
            }
            return g;
        }

        static bool Serialized(FieldInfo f, bool engineType)
        {
            if (f.IsStatic || f.IsLiteral || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (engineType) return true;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) return false;
            return SerializableType(f.FieldType);
        }

        static bool SerializableType(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && SerializableElement(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableElement(t.GetGenericArguments()[0]);
            return SerializableElement(t);
        }

        static bool SerializableElement(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.Assembly == typeof(Object).Assembly && t.IsValueType) return true;
            if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))) return false;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map, bool engineType)
        {
            for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                bool engine = engineType || t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(AllInstance))
                {
                    if (!Serialized(f, engine)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
                }
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map, int depth)
        {
            if (value == null) return null;
            Object uo = value as Object;
            if ((object)uo != null)
            {
                object mapped;
                return map.TryGetValue(uo, out mapped) ? mapped : uo;
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string) return value;
            if (depth > 7) return null;
            Array arr = value as Array;
            if (arr != null)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), map, depth + 1), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null && t.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object o in list) copy.Add(CopyValue(o, map, depth + 1));
                return copy;
            }
            if (t.IsValueType && t.Assembly == typeof(Object).Assembly) return value;
            object obj = New(t);
            for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
            {
                bool engine = bt.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in bt.GetFields(AllInstance))
                {
                    if (!Serialized(f, engine)) continue;
                    f.SetValue(obj, CopyValue(f.GetValue(value), map, depth + 1));
                }
            }
            return obj;
        }
    }
}
