// Stand-in for the Unity engine: the player loop. It keeps the live objects, calls the messages
// that the scripts declare (found by reflection, private ones too: Awake, OnEnable, Start,
// FixedUpdate, Update, LateUpdate, OnPreRender/OnPostRender on a camera's object, OnGUI,
// OnDisable, OnDestroy, OnApplicationQuit, OnLevelWasLoaded), runs
// coroutines and invokes, destroys objects at the end of the frame and loads scenes. An
// exception thrown by a script is logged and the loop goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps scripts, game objects, kept assets and the destroy queue in static lists that the
    /// other engine stubs feed through its internal hooks. RunFrame drives one frame through them,
    /// and message methods are found by reflection once per type and then cached.
    /// </summary>
    internal static class PlayerLoop
    {
        internal sealed class Messages
        {
            public MethodInfo Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnGUI, OnDisable,
                OnDestroy, OnPreRender, OnPostRender, OnLevelWasLoaded, OnApplicationQuit;
        }

        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static Dictionary<Type, Messages> s_messages = new Dictionary<Type, Messages>();
        static List<GameObject> s_objects = new List<GameObject>();
        static List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static List<Object> s_destroyQueue = new List<Object>();
        static List<Object> s_keptAssets = new List<Object>();

        internal static void Register(GameObject go) { s_objects.Add(go); }

        internal static void KeepAsset(Object o) { if (!s_keptAssets.Contains(o)) s_keptAssets.Add(o); }

        static Messages MessagesOf(Type type)
        {
            Messages m;
            if (s_messages.TryGetValue(type, out m)) return m;
            m = new Messages();
            foreach (FieldInfo f in typeof(Messages).GetFields())
            {
                int args = f.Name == "OnLevelWasLoaded" ? 1 : 0;
                f.SetValue(m, FindMethod(type, f.Name, args) ?? FindMethod(type, f.Name, -1 - args));
            }
            s_messages[type] = m;
            return m;
        }

        /// <summary>The method of that name declared on the script's class or a base below
        /// MonoBehaviour, taking paramCount arguments; a negative count -1-n also takes a method
        /// that needs no more than n arguments (the rest optional).</summary>
        static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(AnyInstance))
                {
                    if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
                    ParameterInfo[] ps = mi.GetParameters();
                    if (paramCount >= 0)
                    {
                        if (ps.Length != paramCount) continue;
                    }
                    else
                    {
                        int most = -1 - paramCount;
                        int required = 0;
                        foreach (ParameterInfo p in ps) if (!p.HasDefaultValue) required++;
                        if (required > most) continue;
                    }
                    return mi;
                }
            }
            return null;
        }

        static object[] ArgsFor(MethodInfo mi, object value)
        {
            ParameterInfo[] ps = mi.GetParameters();
            if (ps.Length == 0) return null;
            object[] args = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                args[i] = i == 0 && value != null ? value : (ps[i].HasDefaultValue ? ps[i].DefaultValue : null);
            }
            return args;
        }

        /// <summary>Calls a message; an exception of the script is logged, not passed on.</summary>
        static object Call(MonoBehaviour mb, MethodInfo mi, object value)
        {
            if (mi == null) return null;
            try
            {
                return mi.Invoke(mb, ArgsFor(mi, value));
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        /// <summary>For StartCoroutine(string): exceptions go to the caller.</summary>
        internal static object CallByName(MonoBehaviour mb, string methodName)
        {
            MethodInfo mi = FindMethod(mb.GetType(), methodName, 0) ?? FindMethod(mb.GetType(), methodName, -2);
            if (mi == null) return null;
            try
            {
                return mi.Invoke(mb, ArgsFor(mi, null));
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException ?? e;
            }
        }

        /// <summary>For Invoke: the method of that name, its exception logged.</summary>
        internal static void CallByNameLogged(MonoBehaviour mb, string methodName)
        {
            MethodInfo mi = FindMethod(mb.GetType(), methodName, 0);
            if (mi == null)
            {
                Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            Call(mb, mi, null);
        }

        /// <summary>GameObject.SendMessage: every script of the object that has the method.</summary>
        internal static void SendMessage(GameObject go, string methodName, object value, bool requireReceiver)
        {
            bool received = false;
            if (go.activeInHierarchy)
            {
                foreach (Component c in go.m_components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if ((object)mb == null || !mb.IsAlive) continue;
                    MethodInfo mi = FindMethod(mb.GetType(), methodName, 1);
                    if (mi == null || (value == null && mi.GetParameters()[0].ParameterType.IsValueType)
                        || (value != null && !mi.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
                    {
                        mi = FindMethod(mb.GetType(), methodName, 0);
                    }
                    if (mi == null) continue;
                    received = true;
                    Call(mb, mi, value);
                }
            }
            if (!received && requireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        // ---- lifecycle ----

        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb == null) return;
            s_behaviours.Add(mb);
            if (c.gameObject.activeInHierarchy) Activate(mb);
        }

        /// <summary>A script made by Instantiate: known to the loop, woken by the caller.</summary>
        internal static void Track(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb != null) s_behaviours.Add(mb);
        }

        static void Activate(MonoBehaviour mb)
        {
            Messages m = MessagesOf(mb.GetType());
            if (!mb.m_awoken)
            {
                mb.m_awoken = true;
                Call(mb, m.Awake, null);
                if (!mb.IsAlive) return;
            }
            if (mb.enabled && !mb.m_onEnableCalled && mb.gameObject.activeInHierarchy)
            {
                mb.m_onEnableCalled = true;
                Call(mb, m.OnEnable, null);
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.m_onEnableCalled) return;
            mb.m_onEnableCalled = false;
            Call(mb, MessagesOf(mb.GetType()).OnDisable, null);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if ((object)mb == null || !mb.IsAlive || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabled) Activate(mb);
            else Disable(mb);
        }

        static void Subtree(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform t in go.m_transform.m_children.ToArray()) Subtree(t.m_gameObject, into);
        }

        /// <summary>A SetActive or SetParent turned this object's hierarchy on or off.</summary>
        internal static void HierarchyActiveChanged(GameObject go, bool nowActive)
        {
            List<GameObject> all = new List<GameObject>();
            Subtree(go, all);
            foreach (GameObject g in all)
            {
                if (g.activeInHierarchy != nowActive) continue;
                foreach (Component c in g.m_components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if ((object)mb == null || !mb.IsAlive) continue;
                    if (nowActive) Activate(mb);
                    else
                    {
                        Disable(mb);
                        Coroutines.StopAll(mb);
                    }
                }
            }
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj)
        {
            if (!obj.m_destroyed) s_destroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed) return;
            GameObject go = obj as GameObject;
            if ((object)go != null)
            {
                DestroyGameObject(go);
                return;
            }
            Component c = obj as Component;
            if ((object)c != null)
            {
                if (c is Transform)
                {
                    Debug.LogError("Destroying the transform component is not allowed.");
                    return;
                }
                DestroyComponent(c, true);
                return;
            }
            s_keptAssets.Remove(obj);
            obj.OnEngineDestroy();
        }

        static void DestroyComponent(Component c, bool detach)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb != null)
            {
                if (mb.gameObject.activeInHierarchy) Disable(mb);
                if (mb.m_awoken) Call(mb, MessagesOf(mb.GetType()).OnDestroy, null);
                Coroutines.StopAll(mb);
                Invokes.Cancel(mb, null);
                s_behaviours.Remove(mb);
            }
            c.OnEngineDestroy();
            if (detach && (object)c.m_gameObject != null) c.m_gameObject.m_components.Remove(c);
        }

        static void DestroyGameObject(GameObject go)
        {
            List<GameObject> all = new List<GameObject>();
            Subtree(go, all);
            foreach (GameObject g in all)
            {
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.m_components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if ((object)mb != null && mb.IsAlive) Disable(mb);
                }
            }
            Transform parent = go.m_transform.m_parent;
            if ((object)parent != null) parent.m_children.Remove(go.m_transform);
            go.m_transform.m_parent = null;
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_components.ToArray())
                {
                    if (c.IsAlive) DestroyComponent(c, false);
                }
                g.OnEngineDestroy();
                s_objects.Remove(g);
            }
        }

        static void RunDestroyQueue()
        {
            List<Object> due = s_destroyQueue;
            s_destroyQueue = new List<Object>();
            foreach (Object o in due) DestroyNow(o);
        }

        // ---- finding ----

        internal static GameObject FindGameObject(string name)
        {
            if (name == null) return null;
            if (name.IndexOf('/') < 0)
            {
                foreach (GameObject go in s_objects)
                {
                    if (go.name == name && go.activeInHierarchy) return go;
                }
                return null;
            }
            bool rootOnly = name.StartsWith("/");
            string[] parts = name.TrimStart('/').Split(new char[] { '/' }, 2);
            foreach (GameObject go in s_objects)
            {
                if (go.name != parts[0] || (rootOnly && (object)go.m_transform.m_parent != null)) continue;
                Transform t = parts.Length > 1 ? go.m_transform.Find(parts[1]) : go.m_transform;
                if ((object)t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        internal static IEnumerable<Object> LiveObjectsOfType(Type type)
        {
            foreach (GameObject go in s_objects.ToArray())
            {
                if (!go.IsAlive || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.m_components.ToArray())
                {
                    if (c.IsAlive && type.IsInstanceOfType(c)) yield return c;
                }
            }
            foreach (Object o in s_keptAssets.ToArray())
            {
                if (o.IsAlive && type.IsInstanceOfType(o)) yield return o;
            }
        }

        internal static int RootIndex(Transform t)
        {
            int i = 0;
            foreach (GameObject go in s_objects)
            {
                if ((object)go.m_transform.m_parent != null) continue;
                if ((object)go.m_transform == (object)t) return i;
                i++;
            }
            return -1;
        }

        // ---- the frame ----

        static bool Runs(MonoBehaviour mb)
        {
            return mb.IsAlive && mb.m_started && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in s_behaviours.ToArray())
                {
                    if (mb.m_started || !mb.IsAlive || !mb.m_awoken || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                    mb.m_started = true;
                    any = true;
                    IEnumerator routine = Call(mb, MessagesOf(mb.GetType()).Start, null) as IEnumerator;
                    if (routine != null && mb.IsAlive && mb.gameObject.activeInHierarchy) Coroutines.Start(mb, routine, null);
                }
            }
        }

        static void CallAll(Func<Messages, MethodInfo> message)
        {
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
            {
                if (!Runs(mb)) continue;
                MethodInfo mi = message(MessagesOf(mb.GetType()));
                if (mi != null) Call(mb, mi, null);
            }
        }

        static void Render()
        {
            // Cameras come in the order their objects were registered, unlike Unity, which renders
            // cameras in order of their depth.
            foreach (Camera cam in LiveCameras())
            {
                foreach (Component c in cam.gameObject.m_components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if ((object)mb != null && Runs(mb)) Call(mb, MessagesOf(mb.GetType()).OnPreRender, null);
                }
                foreach (Component c in cam.gameObject.m_components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if ((object)mb != null && Runs(mb)) Call(mb, MessagesOf(mb.GetType()).OnPostRender, null);
                }
            }
        }

        internal static List<Camera> LiveCameras()
        {
            List<Camera> list = new List<Camera>();
            foreach (Object o in LiveObjectsOfType(typeof(Camera)))
            {
                Camera cam = (Camera)o;
                if (cam.enabled) list.Add(cam);
            }
            return list;
        }

        static void RunGUI()
        {
            // Only the frame's one input event, if any, and then a Repaint reach OnGUI here,
            // unlike Unity, which also sends a Layout event before each event.
            if (Input.s_mouseEvent != EventType.Repaint)
            {
                Event.s_current = new Event(Input.s_mouseEvent);
                CallAll(m => m.OnGUI);
            }
            Event.s_current = new Event(EventType.Repaint);
            CallAll(m => m.OnGUI);
        }

        /// <summary>One frame, in Unity's order.</summary>
        internal static void RunFrame()
        {
            Time.Advance();
            Input.BeginFrame();
            RunStarts();
            // FixedUpdate runs exactly once per frame here, unlike Unity, which runs it as many
            // times as fixed steps have elapsed, possibly none.
            CallAll(m => m.FixedUpdate);
            CallAll(m => m.Update);
            Invokes.Run();
            Coroutines.RunUpdatePhase();
            CallAll(m => m.LateUpdate);
            RunDestroyQueue();
            Render();
            RunGUI();
            Coroutines.RunEndOfFramePhase();
            RunDestroyQueue();
            SceneManagement.SceneManager.RunPendingLoad();
        }

        /// <summary>Destroys every object of the scene that is not kept by DontDestroyOnLoad.</summary>
        internal static void UnloadScene()
        {
            foreach (GameObject go in s_objects.ToArray())
            {
                if (go.IsAlive && (object)go.m_transform.m_parent == null && !go.m_dontDestroyOnLoad) DestroyNow(go);
            }
        }

        /// <summary>A message to every script on an active object (OnLevelWasLoaded after a scene
        /// load, OnApplicationQuit after the frame in which Application.Quit was called).</summary>
        internal static void SendToActive(Func<Messages, MethodInfo> message, object value)
        {
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
            {
                if (mb.IsAlive && mb.gameObject.activeInHierarchy) Call(mb, message(MessagesOf(mb.GetType())), value);
            }
        }

        /// <summary>Destroys everything and forgets every object (between tests).</summary>
        internal static void Reset()
        {
            foreach (GameObject go in s_objects.ToArray())
            {
                if (go.IsAlive && (object)go.m_transform.m_parent == null) DestroyNow(go);
            }
            foreach (Object o in s_keptAssets.ToArray()) o.OnEngineDestroy();
            s_objects = new List<GameObject>();
            s_behaviours = new List<MonoBehaviour>();
            s_destroyQueue = new List<Object>();
            s_keptAssets = new List<Object>();
            Coroutines.Reset();
            Invokes.Reset();
        }
    }
}
