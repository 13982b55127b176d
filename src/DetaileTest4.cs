/*
 * Wraps a DetaileObject4 panel as a scene object. The constructor only stores the arguments; _init
 * builds the panel, and _restoreAnimeStartFunc rebuilds it from them. _main forwards input each
 * frame and sets m_end once the panel reports END, and _draw renders it.
 */
using IRes;
using IRes.Math;

public class DetaileTest4 : GGeneObjectInterface
{
	public DetaileTest4(UnityEngine.Vector3 _pos, DetaileObject4.START _start, DetaileObject4.DATATYPE _type, string _id, DetaileObject4.LEFT_BUTTON _b1, DetaileObject4.CENTER_BUTTON _b2, DetaileObject4.RIGHT_BUTTON _b3, DetaileObject4.Callback _c1 = null, DetaileObject4.Callback _c2 = null, DetaileObject4.Callback _c3 = null)
	{
		pos = _pos;
		start = _start;
		type = _type;
		id = _id;
		b1 = _b1;
		b2 = _b2;
		b3 = _b3;
		c1 = _c1;
		c2 = _c2;
		c3 = _c3;
	}
	private DetaileObject4 obj;
	private UnityEngine.Vector3 pos;
	private DetaileObject4.START start;
	private string id;
	private DetaileObject4.DATATYPE type;
	private DetaileObject4.LEFT_BUTTON b1;
	private DetaileObject4.CENTER_BUTTON b2;
	private DetaileObject4.RIGHT_BUTTON b3;
	private DetaileObject4.Callback c1;
	private DetaileObject4.Callback c2;
	private DetaileObject4.Callback c3;

	//終了時の処理
	public override bool _isInOutAnimetionEnd()
	{
		bool ret = true;
		//退避可能状態はアニメの終了待ちをしない
		if (m_return_end_mode || m_add_scene_out_mode)
		{
			return (obj.endCheck() == ret);
		}

		return base._isInOutAnimetionEnd();
	}

	//初期化
	public override void _init()
	{
		obj = DetaileObject4.createObject(pos, start,type, id, b1, b2, b3, c1 , c2, c3);
	}

	//通常
	public override void _main(IResInput input)
	{
		obj.exec(input, false);
		if (obj.endCheck())
		{
			m_end = true;
		}
	}

	//描画
	public override void _draw()
	{
		obj.draw();
	}

	//退避処理
	public override void _returnAnimeStartFunc()
	{
		// Starts the panel's slide-out before the base class runs its return handling.
		obj.exitForcing();
		base._returnAnimeStartFunc();
	}

	//描画スケーリング情報追加
	public override int getDrawState()
	{
		return 16;
	}



	//復帰処理
	public override void _restoreAnimeStartFunc()
	{
		// Builds a fresh panel from the stored arguments, so the slide-in replays and earlier
		// panel state is lost.
		obj = DetaileObject4.createObject(pos, start,type, id, b1, b2, b3, c1, c2 ,c3);
		base._restoreAnimeStartFunc();
	}

	//ガイダンスの説明文
	public override string getGuidanceText()
	{
		// Guidance text depends on data type; any other type returns an empty string.
		if (type == DetaileObject4.DATATYPE.INDEX_OP)
		{
			return "オプションパーツの詳細画面です。";
		}
		else if (type == DetaileObject4.DATATYPE.INDEX_ITEM || type == DetaileObject4.DATATYPE.INDEX_ITEM_NO_NUM)
		{
			return "アイテムの詳細画面です。";
		}
		return "";
	}
}
