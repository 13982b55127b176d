// Stand-in for the iTween tweening library: MoveTo, ScaleTo and ValueTo really move their values
// over the frames of the engine, with the time or speed, delay, ease and loop type given, and
// call the onupdate and oncomplete methods by name on their target objects (SendMessage, as
// iTween does). Only the members that src/ calls.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum LoopType
    {
        none,
        loop,
        pingPong
    }

    public enum EaseType
    {
        easeInOutSine,
        easeOutExpo,
        linear
    }

    enum Kind { Move, Scale, Value }

    Kind m_kind;
    Hashtable m_args;
    bool m_stopped;
    bool m_running;
    float m_delay;
    float m_time;
    float m_runningTime;
    bool m_reverse;
    bool m_isLocal;
    EaseType m_ease = EaseType.easeOutExpo;
    LoopType m_loop = LoopType.none;
    Vector3 m_from;
    Vector3 m_to;
    object m_valueFrom;
    object m_valueTo;

    /// <summary>Builds the argument table from name, value pairs.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        if (args.Length % 2 != 0)
        {
            Debug.LogError("Tween Error: Hash requires an even number of arguments!");
            return null;
        }
        for (int i = 0; i < args.Length - 1; i += 2) table.Add(args[i], args[i + 1]);
        return table;
    }

    /// <summary>iTween warms up a target so its first tween starts without a hitch; nothing to do here.</summary>
    public static void Init(GameObject target) { }

    /// <summary>Moves to "x"/"y"/"z" (local with "isLocal").</summary>
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }

    /// <summary>Scales to "scale" (or "x"/"y"/"z").</summary>
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }

    /// <summary>Runs "from" to "to" and hands each value to the "onupdate" method.</summary>
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value); }

    /// <summary>Stops every tween on the target.</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween t in target.GetComponents<iTween>()) t.Dispose();
    }

    static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        Hashtable clean = new Hashtable(args.Count);
        foreach (DictionaryEntry e in args)
        {
            object v = e.Value;
            if (v is int) v = (float)(int)v;
            else if (v is double) v = (float)(double)v;
            clean[e.Key.ToString().ToLower()] = v;
        }
        if (kind != Kind.Value)
        {
            foreach (iTween other in target.GetComponents<iTween>())
            {
                if (other.m_kind == kind) other.Dispose();
            }
        }
        iTween tween = target.AddComponent<iTween>();
        tween.m_kind = kind;
        tween.m_args = clean;
        tween.ReadArgs();
    }

    void ReadArgs()
    {
        m_isLocal = m_args.Contains("islocal") && (bool)m_args["islocal"];
        m_time = m_args.Contains("time") ? (float)m_args["time"] : 1f;
        m_delay = m_args.Contains("delay") ? (float)m_args["delay"] : 0f;
        if (m_args.Contains("easetype")) Enum.TryParse(m_args["easetype"].ToString(), true, out m_ease);
        if (m_args.Contains("looptype")) Enum.TryParse(m_args["looptype"].ToString(), true, out m_loop);
    }

    void Dispose()
    {
        m_stopped = true;
        Destroy(this);
    }

    Vector3 Current
    {
        get
        {
            if (m_kind == Kind.Scale) return transform.localScale;
            return m_isLocal ? transform.localPosition : transform.position;
        }
        set
        {
            if (m_kind == Kind.Scale) transform.localScale = value;
            else if (m_isLocal) transform.localPosition = value;
            else transform.position = value;
        }
    }

    /// <summary>The start values are taken when the tween begins, after its delay.</summary>
    void Begin()
    {
        m_running = true;
        m_runningTime = 0f;
        if (m_kind == Kind.Value)
        {
            m_valueFrom = m_args["from"];
            m_valueTo = m_args["to"];
            return;
        }
        m_from = Current;
        m_to = m_from;
        if (m_kind == Kind.Scale && m_args.Contains("scale"))
        {
            object s = m_args["scale"];
            m_to = s is Transform ? ((Transform)s).localScale : (Vector3)s;
        }
        if (m_args.Contains("x")) m_to.x = (float)m_args["x"];
        if (m_args.Contains("y")) m_to.y = (float)m_args["y"];
        if (m_args.Contains("z")) m_to.z = (float)m_args["z"];
        if (m_args.Contains("speed"))
        {
            float speed = (float)m_args["speed"];
            m_time = speed > 0f ? Vector3.Distance(m_from, m_to) / speed : 0f;
        }
        CallBack("onstart", null);
    }

    void Update()
    {
        if (m_stopped) return;
        if (!m_running)
        {
            m_delay -= Time.deltaTime;
            if (m_delay > 0f) return;
            Begin();
        }
        m_runningTime += Time.deltaTime;
        float percentage = m_time > 0f ? m_runningTime / m_time : 1f;
        if (percentage < 1f)
        {
            Apply(m_reverse ? 1f - percentage : percentage);
            return;
        }
        if (m_loop == LoopType.none)
        {
            Apply(1f);
            CallBack("oncomplete", null);
            Dispose();
            return;
        }
        Apply(m_reverse ? 0f : 1f);
        m_runningTime = 0f;
        if (m_loop == LoopType.pingPong) m_reverse = !m_reverse;
    }

    void Apply(float percentage)
    {
        float t = Ease(percentage);
        if (m_kind != Kind.Value)
        {
            Current = new Vector3(m_from.x + (m_to.x - m_from.x) * t, m_from.y + (m_to.y - m_from.y) * t, m_from.z + (m_to.z - m_from.z) * t);
            CallBack("onupdate", null);
            return;
        }
        object value;
        if (m_valueFrom is Vector3)
        {
            Vector3 a = (Vector3)m_valueFrom, b = (Vector3)m_valueTo;
            value = a + (b - a) * t;
        }
        else if (m_valueFrom is Vector2)
        {
            Vector2 a = (Vector2)m_valueFrom, b = (Vector2)m_valueTo;
            value = a + (b - a) * t;
        }
        else if (m_valueFrom is Color)
        {
            Color a = (Color)m_valueFrom, b = (Color)m_valueTo;
            value = a + (b - a) * t;
        }
        else
        {
            float a = (float)m_valueFrom, b = (float)m_valueTo;
            value = a + (b - a) * t;
        }
        CallBack("onupdate", value);
    }

    /// <summary>iTween's curves, from 0 to 1.</summary>
    float Ease(float value)
    {
        switch (m_ease)
        {
            case EaseType.linear:
                return value;
            case EaseType.easeInOutSine:
                return -0.5f * (Mathf.Cos(Mathf.PI * value) - 1f);
            default:
                return value >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * value);
        }
    }

    /// <summary>Calls the method named under that key on its "...target" (the tweened object
    /// unless given), passing "...params" or, for onupdate of ValueTo, the value.</summary>
    void CallBack(string key, object value)
    {
        if (!m_args.Contains(key)) return;
        GameObject target = m_args.Contains(key + "target") ? (GameObject)m_args[key + "target"] : gameObject;
        object param = value ?? m_args[key + "params"];
        string method = m_args[key] as string;
        if (method == null)
        {
            Debug.LogError("iTween Error: Callback method references must be passed as a String!");
            Dispose();
            return;
        }
        if (target != null) target.SendMessage(method, param, SendMessageOptions.DontRequireReceiver);
    }
}
