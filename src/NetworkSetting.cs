/*
 * Unity component that copies its inspector flags into static fields, so any code can read the
 * connection mode without a reference to the component. Awake copies isConnect into the static
 * connect. Update repeats that copy every frame and also copies errorSet into connectError. Each
 * IS_DUMMY_CONNECT_* property returns the negation of connect, so all of them switch together.
 */
using UnityEngine;

public class NetworkSetting : MonoBehaviour {
    private static NetworkSetting m_instance = null;

    /// <summary>
    /// This is false until an Awake runs, so until then every dummy-connect property reads true.
    /// </summary>
    private static bool connect;
    public static bool connectError;
    public bool errorSet;

    public bool isConnect = true;

    public static bool IS_DUMMY_CONNECT_TITLE { get { return !connect; } }
    public static bool IS_DUMMY_CONNECT_SUBMENU { get { return !connect; } }
    public static bool IS_DUMMY_CONNECT_BRIGADE { get { return !connect; } }
    public static bool IS_DUMMY_CONNECT_COLISENUM { get { return !connect; } }
    public static bool IS_DUMMY_CONNECT_QUEST { get { return !connect; } }
    public static bool IS_DUMMY_CONNECT_RAIDBASS { get { return !connect; } }
    public static bool IS_DUMMY_CONNECT_UNITLIST { get { return !connect; } }
    public static bool IS_DUMMY_CONNECT_CHARALIST { get { return !connect; } }
    public static bool IS_DUMMY_CONNECT_SHIPLIST { get { return !connect; } }
    public static bool IS_DUMMY_CONNECT_OPITEMLIST { get { return !connect; } }
    public static bool IS_DUMMY_CONNECT_DEVELOP { get { return !connect; } }
    public static bool IS_DUMMY_CONNECT_DESIGN { get { return !connect; } }
    public static bool IS_DUMMY_CONNECT_SUPERLIMITBREAK { get { return !connect; } }
    public static bool IS_DUMMY_CONNECT_UNITSTRENGTHEN { get { return !connect; } }
    public static bool IS_DUMMY_CONNECT_CHARASTRENGTHEN { get { return !connect; } }
    public static bool IS_DUMMY_CONNECT_SHIPSTRENGTHEN { get { return !connect; } }
    public static bool IS_DUMMY_CONNECT_PRESENTS { get { return !connect; } }
    public static bool IS_DUMMY_CONNECT_PERFORMANCE { get { return !connect; } }
    public static bool IS_DUMMY_CONNECT_FRIEND { get { return !connect; } }
    public static bool IS_DUMMY_CONNECT_TRADE { get { return !connect; } }
    public static bool IS_DUMMY_CONNECT_SHOP { get { return !connect; } }
    public static bool IS_DUMMY_CONNECT_SERIAL { get { return !connect; } }
    public static bool IS_DUMMY_CONNECT_INHERITING { get { return !connect; } }

    public void Awake()
    {
        m_instance = this;
        connect = isConnect;
    }

    void Update()
    {
        // The copy runs every frame, not only in Awake, so changing isConnect or errorSet at
        // runtime takes effect on the next frame. If several instances exist, the last one updated
        // in a frame decides.
        connect = isConnect;
        connectError = errorSet;
    }
}
