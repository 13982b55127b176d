/*
 * Tutorial force window that hides the guide and overlays a finger animation; releasing button 0
 * plays sequence 13 of the TOP animation at that button once, and when it ends the sub-scenes are
 * replaced with TutorialForceBrigade.
 */
using UnityEngine;

/**
 戦力表示(チュートリアル用)
 */
class TutorialForceWindow : ForceWindow
{
	FingerAnimObject m_finger;
	/// <summary>
	/// Once true, touches are no longer checked and main only waits for m_touch_select_anim to
	/// finish.
	/// </summary>
	bool m_anim_end = false;
	
	/**
	 コンストラクタ
	 */
	public TutorialForceWindow(MenuScene manager) : base(manager)
	{
		m_finger = new FingerAnimObject(200.0f, 140.0f, 135.0f);
	}
	
	/**
	 ガイド再生有無を返す
	 */
	public override bool isDrawGuide()
	{
		return false;
	}

	/**
	 スレッド作成
	 */		
	public override NetworkThreadObject[] startConnect()
	{
		return new NetworkThreadObject[] {
			LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE, null, false, string.Empty),
			TutorialMenuScene.createNextTutorialThread(m_manager, 4, NetworkSetting.IS_DUMMY_CONNECT_TITLE),
		};
	}

    /**
     メイン処理
     */
    public override void main(IResInput input)
    {
    	m_finger.main();

		// The else branch relies on m_touch_select_anim having been assigned in the same touch-up
		// that set m_anim_end.
		if(!m_anim_end)
		{
	        // 兵団ボタンのタッチエンド判定
	        if( m_buttonObjects[0].isTouchUp(input) )
			{
				// 戻る
				m_anim_end = true;
				
				m_touch_select_anim = new SpriteAnimeObject();
				m_touch_select_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
				m_touch_select_anim.ChangeSeq(13);
				m_touch_select_anim.m_pos.Set(m_poss[0].x, m_poss[0].y, 0.0f);
			}
		}
		else if(m_touch_select_anim.isEnd())
		{
			m_manager.clearAddScene(new MenuScene.MenuSubScene[]{new TutorialForceBrigade(m_manager)});
		}
    }

    /**
     描画
     */
    public override void draw()
    {
        base.draw();
        
        // Drawn after the base window so the finger sits on top of it.
        m_finger.draw();
    }
}
