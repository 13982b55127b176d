/// <summary>
/// Force tutorial: the navigator explains forming a force, then the force editor opens on force 0
/// for the player to form it (auto or by hand) and decide. Then the force window step follows. It
/// reports step 5.
/// </summary>
class TutorialForceBrigade : ForceBrigade
{
	private TutorialNaviObject m_navi;
	private bool m_editStart;

	public TutorialForceBrigade(MenuScene manager)
		: base(manager, false, 0)
	{
		m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText(new int[] { 10, 14, 15, 16, 17, 18, 19, 20, 21 }), false, false);
	}

	public override NetworkThreadObject[] startConnect()
	{
		return new NetworkThreadObject[] {
			LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE, null, false, string.Empty),
			TutorialMenuScene.createNextTutorialThread(m_manager, 5, NetworkSetting.IS_DUMMY_CONNECT_TITLE),
		};
	}

	public override void init()
	{
		base.init();
		MenuScene.m_instance.on_menu = false;
	}

	public override void main(IResInput input)
	{
		if (!m_navi.getEndCheck())
		{
			m_navi.main(input);
			return;
		}
		// The editor opens once; when it has closed, the tutorial moves on.
		if (!m_editStart)
		{
			m_editStart = true;
			MenuScene.m_instance.addGGeneObject(new ForceEidt(0, false, true, false, 0, null, false, 0));
			return;
		}
		if (!MenuScene.m_instance.isGGeneCodeObject(GetHashCode()))
		{
			m_manager.clearAddScene(new MenuScene.MenuSubScene[] { new TutorialForceWindow02(m_manager) });
		}
	}

	public override void draw()
	{
		base.draw();
		if (!m_navi.getEndCheck())
		{
			IRes2DManager.sendBuffer();
			m_navi.draw();
		}
	}
}
