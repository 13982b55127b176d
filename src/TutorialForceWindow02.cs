/*
 * Tutorial force window shown after the battle transition that hides the guide, sends the ticket
 * and next-tutorial (value 8) threads, and overlays a finger animation.
 */
using UnityEngine;

/**
 戦力表示(バトル遷移後)
 */
class TutorialForceWindow02 : ForceWindow
{
	FingerAnimObject m_finger;
	
	/**
	 コンストラクタ
	 */
	public TutorialForceWindow02(MenuScene manager) : base(manager)
	{
		m_finger = new FingerAnimObject(665.0f, 400.0f, 315.0f);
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
			TutorialMenuScene.createNextTutorialThread(m_manager, 8, NetworkSetting.IS_DUMMY_CONNECT_TITLE),
		};
	}

    /**
     メイン処理
     */
    public override void main(IResInput input)
    {
    	m_finger.main();

        // 兵団ボタンのタッチエンド判定
        // 「次へ」
        if( m_buttonObjects[6].isTouchUp(input) )
		{
			m_manager.clearAddScene(new MenuScene.MenuSubScene[]{new TutorialTopWindow03(m_manager, 0)});
		}
    }

    /**
     描画
     */
    public override void draw()
    {
        base.draw();
        
        // The finger is drawn last so it appears over the base window.
        m_finger.draw();
    }
}
