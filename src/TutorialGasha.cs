using System.Collections.Generic;

/// <summary>
/// Gasha step of the tutorial (step 2): the gasha page at url, as the gasha menu shows it. The
/// page draws and plays its draw through the page messages (animation,gashaDirection,...); when
/// it closes (closeWebView, with a parameter the save data is read again) the tutorial goes on to
/// the next home step. Where no web view shows the page, a tap goes on.
/// </summary>
class TutorialGasha : WebMenu
{
	public TutorialGasha(MenuScene manager, string url)
		: base(false, manager, url)
	{
	}

	public override bool isDrawGuide()
	{
		return false;
	}

	/// <summary>
	/// The step is reported first; the page's own requests (the stage masters and the ticket
	/// that its address carries) follow.
	/// </summary>
	public override NetworkThreadObject[] startConnect()
	{
		List<NetworkThreadObject> connects = new List<NetworkThreadObject> {
			LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE),
			TutorialMenuScene.createNextTutorialThread(m_manager, 2, NetworkSetting.IS_DUMMY_CONNECT_TITLE),
		};
		connects.AddRange(base.startConnect());
		return connects.ToArray();
	}

	public override NetworkThreadObject[] returnConnect()
	{
		return null;
	}

	/// <summary>
	/// The page closing (state 5), or a tap where no web view exists, leaves the page; the next
	/// home step then takes the place of the menu that the page would return to.
	/// </summary>
	public override void main(IResInput input)
	{
		bool noView = !WebViewMnagaer.isWebview() && input.m_state == IResInput.InputTouchState.INPUT_STATE_UP;
		base.main(input);
		if (dni == 5 || noView)
		{
			m_manager.clearAddScene(new MenuScene.MenuSubScene[] { new TutorialTopWindow02(m_manager, 0) });
		}
	}
}
