/*
 * Holds every setting for a detail panel and builds a DetaileObject3 from them in _init, then
 * forwards input, drawing and end checks to it each frame. m_op is passed only when the panel is
 * created, so setExOp must run before _init or a restore to take effect. The setBeforeObj* methods
 * call into obj at once, so obj must already exist; their stored objects are passed again when the
 * panel is rebuilt on restore.
 */
using UnityEngine;

public class DetaileTest3View : GGeneObjectInterface
{
	private OpObject m_op;

	public DetaileObject3 obj;

	private Vector3 pos;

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
	/// When false, _main deactivates the panel's close control on every frame.
	/// </summary>
	private bool close;

	private bool m_show_lv_max = true;

	private MSObject beforeObjMS;

	private CharaObject beforeObjChara;

	private WSObject beforeObjWS;

	/// <summary>
	/// Only stores the values; no panel exists until _init runs.
	/// </summary>
	public DetaileTest3View(Vector3 _pos, DetaileObject3.START _start, DetaileObject3.DATATYPE _type, string _value, DetaileObject3.UP_BUTTON _b1, DetaileObject3.CENTER_BUTTON _b2, DetaileObject3.Callback _c1, DetaileObject3.Callback _c2, DetaileObject3.Callback _c3, byte _strengthen = 0, short _lv = 1, int _exp = 0, byte _level_cap = 0, bool _super_limit_break = false, bool _close = true, bool _show_lv_max = true)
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
	}

	public void setBeforeObjMS(MSObject before)
	{
		beforeObjMS = before;
		// obj must be non-null here, so call this after _init.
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
		// While returning or leaving for an added scene, the animation counts as finished only
		// once the panel reports its end; because flag is true, the comparison equals endCheck().
		if (base.m_return_end_mode || base.m_add_scene_out_mode)
		{
			return obj.endCheck() == flag;
		}
		return base._isInOutAnimetionEnd();
	}

	public override void _init()
	{
		// An object already assigned to the public obj field is kept as is.
		if (obj == null)
		{
			obj = DetaileObject3.createObject(pos, start, type, value, b1, b2, c1, c2, c3, strengthen, lv, exp, level_cap, super_limit_break, m_show_lv_max, m_op);
		}
	}

	public override void _main(IResInput input)
	{
		if (!close && obj.m_close != null)
		{
			obj.m_close.m_active = false;
		}
		obj.exec(input, false);
		// m_end is only ever set here, never cleared.
		if (obj.endCheck())
		{
			m_end = true;
		}
	}

	public override void _draw()
	{
		obj.draw(0);
	}

	public override void _returnAnimeStartFunc()
	{
		// The panel is forced to exit before the base return animation starts.
		obj.exitForcing();
		base._returnAnimeStartFunc();
	}

	public override int getDrawState()
	{
		return 16;
	}

	public override void _restoreAnimeStartFunc()
	{
		// Rebuilds the panel on restore with the level-max flag fixed to true, and the earlier
		// object set through setBeforeObj* is passed again to the new panel.
		obj = DetaileObject3.createObject(pos, start, type, value, b1, b2, c1, c2, c3, strengthen, lv, exp, level_cap, super_limit_break, true, m_op);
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

	public override NetworkThreadObject[] endConnect()
	{
		return base.endConnect();
	}

	public override string getGuidanceText()
	{
		// Each of the three unit, chara and warship groups gets its own text; any other type
		// yields an empty string.
		if (type == DetaileObject3.DATATYPE.INDEX_UNIT || type == DetaileObject3.DATATYPE.ID_UNIT || type == DetaileObject3.DATATYPE.MASHINE_UNIT)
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

	public void setExOp(OpObject op)
	{
		m_op = op;
	}
}
