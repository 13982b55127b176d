/// <summary>
/// Both classes wrap a DetaileObject3 as a GGeneObjectInterface scene and forward the host's
/// per-frame calls to it. _main passes the input to exec and sets m_end once endCheck reports true,
/// and _draw draws the object. While the return or scene-out animation runs, completion follows
/// endCheck. Starting the return animation forces the object to exit. Restoring rebuilds it from
/// the stored constructor arguments. DetaileTest3 builds its object in _init, while DetaileTest3_ID
/// builds it in the constructor and adds earlier-state comparison objects and a close-control
/// switch.
/// </summary>
public class DetaileTest3 : GGeneObjectInterface
{
    private DetaileObject3 obj;

    private MachineParameter mp;

    private DetaileObject3.START start;

    private DetaileObject3.DATATYPE type;

    private DetaileObject3.UP_BUTTON b1;

    private DetaileObject3.CENTER_BUTTON b2;

    private DetaileObject3.Callback c1;

    private DetaileObject3.Callback c2;

    private DetaileObject3.Callback c3;

    public DetaileTest3(MachineParameter _mp, DetaileObject3.START _start, DetaileObject3.DATATYPE _type, DetaileObject3.UP_BUTTON _b1, DetaileObject3.CENTER_BUTTON _b2, DetaileObject3.Callback _c1 = null, DetaileObject3.Callback _c2 = null, DetaileObject3.Callback _c3 = null)
    {
        mp = _mp;
        start = _start;
        type = _type;
        b1 = _b1;
        b2 = _b2;
        c1 = _c1;
        c2 = _c2;
        c3 = _c3;
    }

    public override bool _isInOutAnimetionEnd()
    {
        // Comparing with true gives the same result as endCheck itself.
        bool flag = true;
        // In return-end or scene-out mode, the animation counts as finished only when the detail
        // object reports its end, not when the base class does.
        if (m_return_end_mode || m_add_scene_out_mode)
        {
            return obj.endCheck() == flag;
        }
        return base._isInOutAnimetionEnd();
    }

    public override void _init()
    {
        // obj exists only after _init, so _main, _draw, _isInOutAnimetionEnd and
        // _returnAnimeStartFunc need _init to have run first.
        obj = DetaileObject3.createObject(mp, start, type, b1, b2, c1, c2, c3);
    }

    public override void _main(IResInput input)
    {
        obj.exec(input);
        if (obj.endCheck())
        {
            m_end = true;
        }
    }

    public override void _draw()
    {
        obj.draw();
    }

    public override void _returnAnimeStartFunc()
    {
        // The detail object is forced to exit before the base return-animation handling starts.
        obj.exitForcing();
        base._returnAnimeStartFunc();
    }

    public override int getDrawState()
    {
        return 16;
    }

    public override void _restoreAnimeStartFunc()
    {
        // Restoring replaces the old object with a fresh one built from the same stored arguments,
        // so the earlier object's state is not kept.
        obj = DetaileObject3.createObject(mp, start, type, b1, b2, c1, c2, c3);
        base._restoreAnimeStartFunc();
    }

    public override string getGuidanceText()
    {
        // The guidance text depends on the data type. The enum's zero value is grouped with the
        // unit types, and any type outside the three groups gives an empty string.
        if ((int)type == 0 || type == DetaileObject3.DATATYPE.ID_UNIT || type == DetaileObject3.DATATYPE.MASHINE_UNIT)
        {
            return "MSの詳細画面です。";
        }
        if (type == DetaileObject3.DATATYPE.INDEX_CHARA || type == DetaileObject3.DATATYPE.ID_CHARA || type == DetaileObject3.DATATYPE.MASHINE_CHARA)
        {
            return "キャラクターの詳細画面です。";
        }
        if (type == DetaileObject3.DATATYPE.INDEX_WARSHIP || type == DetaileObject3.DATATYPE.ID_WARSHIP || type == DetaileObject3.DATATYPE.MASHINE_SHIP)
        {
            return "戦艦の詳細画面です。";
        }
        return string.Empty;
    }
}
/// <summary>
/// This variant is built from a position and a value string plus growth fields. It creates the
/// detail object in its constructor, so setBeforeObjMS, setBeforeObjChara and setBeforeObjWS can be
/// called right after construction, before _init.
/// </summary>
public class DetaileTest3_ID : GGeneObjectInterface
{
    public DetaileObject3 obj;

    private UnityEngine.Vector3 pos;

    private DetaileObject3.START start;

    private DetaileObject3.DATATYPE type;

    private string value;

    private DetaileObject3.UP_BUTTON b1;

    private DetaileObject3.CENTER_BUTTON b2;

    private DetaileObject3.Callback c1;

    private DetaileObject3.Callback c2;

    private DetaileObject3.Callback c3;

    private byte strengthen;

    private short lv;

    private int exp;

    private byte level_cap;

    private bool super_limit_break;

    /// <summary>
    /// When false, _main deactivates the detail object's m_close before every exec call.
    /// </summary>
    private bool close;

    /// <summary>
    /// The constructor passes this value to createObject, but _init and the restore path pass true
    /// instead.
    /// </summary>
    private bool m_show_lv_max = true;

    /// <summary>
    /// These three references are kept so that _restoreAnimeStartFunc can apply them again to the
    /// rebuilt object.
    /// </summary>
    private MSObject beforeObjMS;

    private CharaObject beforeObjChara;

    private WSObject beforeObjWS;

    // m_is_illust (イラストの表示か), m_roop_enable (前後の項目へ送れるか) and m_usingItemButtonMute
    // (アイテム使用のボタンを鳴らさないか) are taken from the presents list; this view has none of them.
    public DetaileTest3_ID(UnityEngine.Vector3 _pos, DetaileObject3.START _start, DetaileObject3.DATATYPE _type, string _value, DetaileObject3.UP_BUTTON _b1, DetaileObject3.CENTER_BUTTON _b2, DetaileObject3.Callback _c1 = null, DetaileObject3.Callback _c2 = null, DetaileObject3.Callback _c3 = null, byte _strengthen = 0, short _lv = 1, int _exp = 0, byte _level_cap = 0, bool _super_limit_break = false, bool _close = true, bool _show_lv_max = true, bool m_is_illust = false, bool m_roop_enable = false, bool m_usingItemButtonMute = false)
    {
        pos = _pos;
        start = _start;
        type = _type;
        value = _value;
        b1 = _b1;
        b2 = _b2;
        c1 = _c1;
        c2 = _c2;
        c3 = _c3;
        strengthen = _strengthen;
        lv = _lv;
        exp = _exp;
        level_cap = _level_cap;
        super_limit_break = _super_limit_break;
        m_show_lv_max = _show_lv_max;
        close = _close;
        // Because obj is created here, the null check in _init normally skips the second creation.
        obj = DetaileObject3.createObject(pos, start, type, value, b1, b2, c1, c2, c3, strengthen, lv, exp, level_cap, super_limit_break, m_show_lv_max);
    }

    public void setBeforeObjMS(MSObject before)
    {
        beforeObjMS = before;
        // Each setter stores the earlier-state object and applies it at once to the current detail
        // object.
        obj.fluctuationMSObject(beforeObjMS);
    }

    public void setBeforeObjChara(CharaObject before)
    {
        beforeObjChara = before;
        obj.fluctuationCharaObject(beforeObjChara);
    }

    public void setBeforeObjWS(WSObject before)
    {
        beforeObjWS = before;
        obj.fluctuationWSObject(beforeObjWS);
    }

    public override bool _isInOutAnimetionEnd()
    {
        bool flag = true;
        if (m_return_end_mode || m_add_scene_out_mode)
        {
            // Slot 2 of m_callbacks runs only when m_end_callback is set. Clearing the slot
            // afterwards stops later calls of this method from running it again.
            if (obj.m_callbacks[2] != null && obj.m_end_callback)
            {
                obj.m_callbacks[2]();
                obj.m_callbacks[2] = null;
            }
            return obj.endCheck() == flag;
        }
        return base._isInOutAnimetionEnd();
    }

    public override void _init()
    {
        if (obj == null)
        {
            obj = DetaileObject3.createObject(pos, start, type, value, b1, b2, c1, c2, c3, strengthen, lv, exp, level_cap, super_limit_break, true);
        }
    }

    public override void _main(IResInput input)
    {
        // The check repeats every frame, and the null test skips detail objects that have no
        // m_close.
        if (!close && obj.m_close != null)
        {
            obj.m_close.m_active = false;
        }
        obj.exec(input);
        if (obj.endCheck())
        {
            m_end = true;
        }
    }

    public override void _draw()
    {
        obj.draw();
    }

    public override void _returnAnimeStartFunc()
    {
        obj.exitForcing();
        base._returnAnimeStartFunc();
    }

    public override int getDrawState()
    {
        return 16;
    }

    public override void _restoreAnimeStartFunc()
    {
        // Rebuilding on restore passes again any earlier-state comparison set through setBeforeObj,
        // and passes true for the level-max display instead of the value given to the constructor.
        obj = DetaileObject3.createObject(pos, start, type, value, b1, b2, c1, c2, c3, strengthen, lv, exp, level_cap, super_limit_break, true);
        // Only the comparisons that were set are applied again, in the order MS, character,
        // warship.
        if (beforeObjMS != null)
        {
            setBeforeObjMS(beforeObjMS);
        }
        if (beforeObjChara != null)
        {
            setBeforeObjChara(beforeObjChara);
        }
        if (beforeObjWS != null)
        {
            setBeforeObjWS(beforeObjWS);
        }
        base._restoreAnimeStartFunc();
    }

    /// <summary>
    /// This returns the base class result unchanged.
    /// </summary>
    public override NetworkThreadObject[] endConnect()
    {
        return base.endConnect();
    }

    public override string getGuidanceText()
    {
        // Same type-to-guidance mapping as DetaileTest3: the zero value joins the unit types, and
        // unmatched types give an empty string.
        if ((int)type == 0 || type == DetaileObject3.DATATYPE.ID_UNIT || type == DetaileObject3.DATATYPE.MASHINE_UNIT)
        {
            return "MSの詳細画面です。";
        }
        if (type == DetaileObject3.DATATYPE.INDEX_CHARA || type == DetaileObject3.DATATYPE.ID_CHARA || type == DetaileObject3.DATATYPE.MASHINE_CHARA)
        {
            return "キャラクターの詳細画面です。";
        }
        if (type == DetaileObject3.DATATYPE.INDEX_WARSHIP || type == DetaileObject3.DATATYPE.ID_WARSHIP || type == DetaileObject3.DATATYPE.MASHINE_SHIP)
        {
            return "戦艦の詳細画面です。";
        }
        return string.Empty;
    }
}
