using UnityEngine;

/// <summary>
/// Gasha step of the tutorial. The tutorial gasha is drawn on the server when this step is
/// reported (step 2), so the page address of the gasha page is not opened here. A tap moves on to
/// the next home step.
/// </summary>
class TutorialGasha : MenuScene.MenuSubScene
{
	private MenuScene m_manager;
	private SpriteAnimeObject m_touchAnim = new SpriteAnimeObject();
	private bool m_connectEnd;

	public TutorialGasha(MenuScene manager, string url)
	{
		m_manager = manager;
	}

	public override bool isDrawGuide()
	{
		return false;
	}

	/// <summary>
	/// The save data is read again after the step, so the unit the gasha gave is in the lists.
	/// </summary>
	public override NetworkThreadObject[] startConnect()
	{
		return new NetworkThreadObject[] {
			LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE),
			TutorialMenuScene.createNextTutorialThread(m_manager, 2, NetworkSetting.IS_DUMMY_CONNECT_TITLE),
			NetworkThread.createLoadSaveDataThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE),
			new NetworkThreadObject(() => null, m_manager.createSuccessCall((r) => { m_connectEnd = true; }), m_manager.createErrorCall(() => { }), true, 0),
		};
	}

	public override void init()
	{
		MenuScene.m_instance.on_menu = false;
		m_touchAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/touch.bytes");
		m_touchAnim.m_pos.Set(360, 400, 0);
		m_touchAnim.Update();
	}

	public override void main(IResInput input)
	{
		if (!m_connectEnd)
		{
			return;
		}
		m_touchAnim.Update();
		if (input.m_state == IResInput.InputTouchState.INPUT_STATE_UP)
		{
			m_manager.clearAddScene(new MenuScene.MenuSubScene[] { new TutorialTopWindow02(m_manager, 0) });
		}
	}

	public override void draw()
	{
		IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_gasha.png", 0, 0, 720, 480, 10, IRes.Math.Matrix44.createTranslate(0, 0, 0), 0.5f, 0.5f, 0.5f, 1, 0, 0, 1, 1);
		if (m_connectEnd)
		{
			m_touchAnim.Draw();
		}
	}
}
