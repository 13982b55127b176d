/*
 * One selectable quest logo: a base plate, a selection overlay, a logo sprite and a six-point tap
 * area, all parented under a QuestLogo root that setPos moves. createObject derives the group
 * number and logo texture from the id and calls init to wire the parent links; main updates the
 * plate and returns 1 on a tap, and draw layers the overlay and the logo over the plate.
 */
using UnityEngine;
using IRes;
using IRes.Math;
using Vector3 = IRes.Math.Vector3;
using Vector2 = UnityEngine.Vector2;

/**
クエストロゴオブジェクト
*/
public class QuestLogoObject
{
	/**
	クエストロゴ
	*/
	public IRes_Object QuestLogo = new IRes_Object(new Vector3(200,200,0),new Vector3(1.0f, 1.0f, 1), 0.0f);

	/**
	クエストロゴ
	下敷き
	*/
	public IRes_AnimeObject ql_base = new IRes_AnimeObject(new Vector3(0,0,0), new Vector3(1.0f, 1.0f, 1), 0.0f,
		"menu/data/anim/quest3.bytes", new Color(1.0f, 1.0f, 1.0f, 1.0f), 8,
		1.0f,
		true);
	/**
	クエストロゴ
	下敷きセレクト
	*/
	public IRes_AnimeObject ql_base_sellect = new IRes_AnimeObject(new Vector3(0, 0, 0), new Vector3(1.0f, 1.0f, 1), 0.0f,
		"menu/data/anim/quest3.bytes", new Color(1.0f, 1.0f, 1.0f, 1.0f), 9,
		1.0f,
		true);
	/**
	クエストロゴ
	ロゴ
	*/
	public IRes_Sprite ql_logo = new IRes_Sprite(new Vector3(48, 28, 0),new Vector3(0.35f, 0.35f, 1), 0.0f,
												"tex/logo/logo_01.png", 216, 96, new Color(1.0f, 1.0f, 1.0f, 1.0f),
												new Vector2(108, 48), new Vector2(0, 0), new Vector2(1, 1), true);
	/**
	クエストロゴ
	タップ範囲
	*/
	public IRes_UnityTouchState ql_touch_state = new IRes_UnityTouchState(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0,
											new Vector2(50, 30), -1, new Vector2[] { new Vector2(12, 0), new Vector2(85, 0), new Vector2(98, 30), new Vector2(85, 58), new Vector2(12, 58), new Vector2(0, 30) }); 

	/**
	クエストロゴ
	下敷きが選択中か
	*/
	public bool ql_select_flag = false;

	/**
	クエストID
	*/
	public int m_id = 0;


	/**
	初期化
	*/
	public void init()
	{
		// Every part hangs off ql_base, which hangs off QuestLogo, so setPos moves the whole logo.
		ql_base.root = QuestLogo;
		ql_base_sellect.root = ql_base;
		
		ql_logo.root = ql_base;

		ql_touch_state.root = ql_base;
	}
	/**
	メイン
	*/
	public int main(IResInput input)
	{
		ql_base.main((IResInput)null);
		if (ql_select_flag)
		{
			ql_base_sellect.main((IResInput)null);
		}
		// Plays the select sound and returns 1 on touch release; selection itself is left to the
		// caller through setSelect.
		if (ql_touch_state.isTouchUp(input))
		{
			global::IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
			return 1;
		}
		return 0;
	}
	/**
	描画
	*/
	public void draw()
	{
		ql_base.draw();
		if (ql_select_flag)
		{
			ql_base_sellect.draw();
		}
		ql_logo.draw();
	}

	public void setSelect(bool f)
	{
		ql_select_flag = f;
	}
	public bool getSellect()
	{
		return ql_select_flag;
	}

	public static QuestLogoObject createObject(int id)
	{
		QuestLogoObject okt = new QuestLogoObject();
		// The group number is id / 1000, e.g. 63012 gives 63. Group 99 switches the plate to the
		// LOGO2 sequence, and group 63 loads the texture for 98 instead.
		okt.m_id = id / 1000;
		if (okt.m_id == 99)
		{
			okt.ql_base.anim.ChangeSeq((byte)QuestDetailsObject.ANIME_KEY.LOGO2);
		}
		else if (okt.m_id == 63)
		{
			id = 98000;//特殊処理、これでロゴが表示される
		}
		// Two-digit file name, e.g. 5000 gives logo_05.png under TEXTURE_PATH.
		string n = string.Format("{0:00}", id / 1000);
		okt.ql_logo.path = GameResourcesRoot.TEXTURE_PATH + "logo/logo_" + n + ".png";
		okt.init();
		return okt;
	}

	public void setPos( float x,float y )
	{
		QuestLogo.pos.@set(x, y, 0);
	}
}
