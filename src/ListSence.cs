/*
 * Runs a menu sub-scene that adds one ForceListObject_overlap on its first main tick, built from
 * the five category flags. It pops itself once the object manager reports that everything tied to
 * this scene's hash code has ended. restart, which init also calls, sets the menu flag on. draw
 * can render a dimmed home-base background.
 */
using UnityEngine;
using IRes;
using IRes.Math;

public class ListSence : MenuScene.MenuSubScene
{
	private MenuScene m_manager;
	private byte ms = 0x01;
	private byte chara = 0x01;
	private byte ship = 0x01;
	private byte op = 0x01;
	private byte item = 0x01;
	/// <summary>
	/// Guards main so the list object is added once, not on every frame.
	/// </summary>
	private bool one_create = true;
    private bool show_bg = true;
	public ListSence(MenuScene manager, bool bg = true)
	{
		m_manager = manager;
        show_bg = bg;
	}

	/// <summary>
	/// This overload leaves show_bg at its default of true, so the background is drawn.
	/// </summary>
	public ListSence(MenuScene manager, byte _ms, byte _chara, byte _ship, byte _op, byte _item)
	{
		m_manager = manager;
		ms = _ms;
		chara = _chara;
		ship = _ship;
		op = _op;
		item = _item;
	}
	
	/**
	* 最初を決める
	*/
    public FIRST_VIEW_INDEX FIRST_VIEW
	{
		get 
		{
			// The first nonzero flag in this fixed order wins. For example, ms=0, chara=0, ship=2
			// returns SHIP, and all zero returns NONE.
			if (ms > 0) {
				return FIRST_VIEW_INDEX.MS;
			} else if (chara > 0) {
				return FIRST_VIEW_INDEX.CHARA;
			} else if (ship > 0) {
				return FIRST_VIEW_INDEX.SHIP;
			} else if (op > 0) {
				return FIRST_VIEW_INDEX.OP;
			} else if (item > 0) {
				return FIRST_VIEW_INDEX.ITEM;
			}
			return FIRST_VIEW_INDEX.NONE;
		}
	}
	
    public enum FIRST_VIEW_INDEX
	{
		NONE	= 0,//なし
		MS		= 1,//機動戦士
		CHARA	= 2,//キャラ強化
		SHIP	= 3,//母艦
		OP		= 4,//オプション
		ITEM	= 5,//アイテム
	};

    public override void restart()//起動時
	{
		MenuScene.m_instance.on_menu = true;
    }

    public override void init()
	{
		this.restart();
    }

    public override void main(IResInput input)
	{
		if (one_create) {
			one_create = false;

			// メニューを表示
			MenuScene.m_instance.addGGeneObject(new ForceListObject_overlap(
				m_manager,
				ms,
				chara,
				ship,
				op,
				item,
				0x01,// 何か選択していたとき,BACKを判断するフラグ.0x01以下だとBACKを受け付けない
				(sbyte)-1,
				(sbyte)-1,
				0,// 割り込みにより一時停止した時保管されていたindex
				null,
                false,
                false));
		}
		
		// This check also runs on the first tick, right after the object is added.
		if (MenuScene.m_instance.m_ggeneObjManager.isAllEnd(this.GetHashCode())) {
			MenuScene.m_instance.popScene(1);
		}
	}

	public override void draw()
	{
        if (!show_bg)
        {
            return;
        }
		// snsHomeBase描画
		int w = 360;
		int h = 240;
		// Tinted to half brightness (0.5 per channel) and scaled by 2 on x and y.
		IRes2DManager.drawSprite(
			GameParameter.createHomeBasePath(
				LocalSaveData.getHomebase()),
				0.0f,//x0
				0.0f,//y0
				(float)(w),//x1
				(float)(h),//y1
				0/*degree*/,
				Matrix44.createScale(2.0f,2.0f,1.0f) * Matrix44.createTranslate(0.0f,0.0f,0.0f),//unit座標系のスクリーン=物理スクリーン
				0.5f,//r
				0.5f,//g
				0.5f,//b
				1.0f,//alpha
				0,//u0
				0,//v0
				1,//u1
				1);//v1
    }
    
}
