/// <summary>
/// Shows the coliseum menu screen, first checking whether the coliseum tutorial is finished.
/// startConnect queues the check thread, and its callbacks or returnConnect clear m_wait, which
/// lets main create one screen object per arming of one_create. If the tutorial is unfinished, a
/// yes/no dialog either starts the tutorial or sends a tutorial-end request. A successful request
/// re-arms one_create so the next main call opens the main screen. The scene pops itself once every
/// object under its hash code has ended.
/// </summary>
public class ColiseumScene : MenuScene.MenuSubScene
{
	private MenuScene m_manager;
	private bool one_create = true;
	private bool startanime;
	private bool alert;
	private bool m_tutorial;
	private bool m_tutorialCheck = true;
	private bool m_wait = true;
	private bool m_skip_select;
	private bool m_skip_tutorial_connect;
	public ColiseumScene(MenuScene _manager, bool _startanime = true, bool _alert
		 = false)
	{
		m_manager = _manager;
		startanime = _startanime;
		alert = _alert;
	}

	public override void main(IResInput input)
	{
		// While the skip dialog is open or its request is running, main does nothing.
		if (m_skip_select == true)
		{
			return;
		}
		if (m_skip_tutorial_connect == true)
		{
			return;
		}
		if (one_create == true && m_wait == false)
		{
			one_create = false;
			if (m_tutorial == true)
			{
				m_skip_select = true;
				// Yes fetches a ticket and then sends the tutorial-end request; No opens the
				// tutorial top screen.
				CautionObjectYesNo.createAddObject(delegate()
				{
					m_skip_select = false;
					m_skip_tutorial_connect = true;
					MenuScene.m_instance.connectStart(new NetworkThreadObject[] { LocalSaveData.createGetTicketThread(m_manager, false), createTutorialEndThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM) });
				}, delegate()
				{
					m_skip_select = false;
					MenuScene.m_instance.addGGeneObject(new ColiseumTopTutorial());
				}, new IResFontSystem.IResStringData[] { IResFontSystem.IResStringData.createObject("チュートリアルをスキップしますか？", 1f, UnityEngine.Color.white) });
				return;
			}
			MenuScene.m_instance.addGGeneObject(new NewColiseumMain(m_manager, startanime, alert));
		}
		if (one_create == true)
		{
			return;
		}
		// Objects created here are grouped under this scene's hash code.
		if (MenuScene.m_instance.m_ggeneObjManager.isAllEnd(GetHashCode()) == true)
		{
			MenuScene.m_instance.popScene(1);
		}
	}

	public override void init()
	{
		restart();
	}

	public override void restart()
	{
		MenuScene.m_instance.on_menu = true;
		// Creation is only re-armed when no object with this scene's code remains, so returning to
		// the scene does not build a second screen.
		if (MenuScene.m_instance.m_ggeneObjManager.isCodeObject(GetHashCode()) == false)
		{
			one_create = true;
		}
	}

	public override NetworkThreadObject[] startConnect()
	{
		if (m_tutorialCheck == true)
		{
			// Once completion is known, m_tutorialCheck is false and no check is sent.
			return new NetworkThreadObject[] { createTutrialEndCheckThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM), NetworkThread.createDummeyThread(m_manager) };
		}
		return null;
	}

	public override NetworkThreadObject[] returnConnect()
	{
		m_wait = false;
		return null;
	}

	private NetworkThreadObject createTutrialEndCheckThread(bool dummy
		 = true)
	{
		return new NetworkThreadObject(new NetworkThreadObject.connectSetup(delegate()
		{
			// A stored value of 2 means completion is already known, so setup returns null instead
			// of a request.
			if (LocalSaveData.m_tutorialGcoroEnd == 2)
			{
				m_wait = false;
				m_tutorial = false;
				m_tutorialCheck = false;
				return null;
			}
			PrilaLio.GameConnectProt.get_tutorial_end_colosseum_Q r1 = new PrilaLio.GameConnectProt.get_tutorial_end_colosseum_Q();
			r1.user_id = LocalSaveData.getUserID();
			return r1;
		}
		), m_manager.createSuccessCall(new NetworkThreadObject.connectSuccess(delegate
		(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				m_wait = false;
				return;
			}
			PrilaLio.GameConnectProt.get_tutorial_end_colosseum_R a = (PrilaLio.GameConnectProt.get_tutorial_end_colosseum_R)r;
			// Any server flag other than 2 sends the user to the skip prompt.
			if (a.flag != 2)
			{
				m_wait = false;
				m_tutorial = true;
				return;
			}
			// The save is deferred through the scene manager callback list rather than done inside
			// the network callback.
			IResSceneManager.m_callBack.Add(delegate()
			{
				LocalSaveData.m_tutorialGcoroEnd = 2;
				LocalSaveData.save_file();
			}
			);
			m_wait = false;
			m_tutorial = false;
			m_tutorialCheck = false;
		}
		)), m_manager.createErrorCall(new MenuScene.addCallback(delegate()
		{
			// On error, m_tutorial stays unchanged, which is false unless an earlier check set it,
			// so main normally opens the main screen.
			m_wait = false;
		}
		)), dummy, 200, 0, false);
	}

	private NetworkThreadObject createTutorialEndThread(bool dummy = true)
	{
		return new NetworkThreadObject(new NetworkThreadObject.connectSetup(delegate()
		{
			PrilaLio.GameConnectProt.tutorial_end_colosseum_Q r1 = new PrilaLio.GameConnectProt.tutorial_end_colosseum_Q();
			r1.user_id = LocalSaveData.getUserID();
			r1.ticket_id = LocalSaveData.getTicketID();
			r1.flag = 2;
			return r1;
		}
		), MenuScene.m_instance.createSuccessCall(new NetworkThreadObject.connectSuccess(delegate
		(PrilaLio.GameConnect.GssProtocolBase r)
		{
			// Re-arming one_create with m_tutorial false makes the next main call open the main
			// screen.
			LocalSaveData.deleteTicketID();
			m_skip_tutorial_connect = false;
			one_create = true;
			IResSceneManager.m_callBack.Add(delegate()
			{
				LocalSaveData.m_tutorialGcoroEnd = 2;
				LocalSaveData.save_file();
			}
			);
			m_wait = false;
			m_tutorial = false;
			m_tutorialCheck = false;
		}
		)), MenuScene.m_instance.createErrorCall(new MenuScene.addCallback(delegate()
		{
			// Only the busy flag is cleared here, so one_create stays false and main falls through
			// to the end check.
			m_skip_tutorial_connect = false;
		}
		)), dummy, 200, 0, true);
	}
}
