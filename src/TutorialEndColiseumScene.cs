/*
 * A menu sub-scene that, on its first main call after restart, adds a nested coliseum object
 * showing four tutorial texts. That object then gets a ticket, sends a tutorial-end request and,
 * on success, replaces the scene stack with a coliseum scene. m_mode moves 0→1→2, and only the
 * success callback moves it to 2. The outer scene pops itself once the manager's isAllEnd check
 * for its hash code is true.
 */
using UnityEngine;

/// <summary>
/// コロシアムチュートリアル後半
/// </summary>
public class TutorialEndColiseumScene : MenuScene.MenuSubScene
{
	/// <summary>
	/// コロシアムチュートリアル後編
	/// </summary>
	class ColiseumTutorialEnd : NewColiseumMain
	{
		TutorialNaviObject m_navi;
		/// <summary>
		/// Step counter: 0 runs the navi texts, 1 sends the requests, 2 switches scenes.
		/// </summary>
		int m_mode;

		public ColiseumTutorialEnd():
			base(MenuScene.m_instance,true,false)
		{
		}

		public override void _init()
		{
			base._init ();
			m_connect = false;
			m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText(

				new int[]{
					133,
					134,
					135,
					136
				})
			);
			m_navi.m_noAlpha = true;
			m_navi.setMainPostion(new Vector2(0,-250));
		}
			

		public override void _main(IResInput input)
		{
			// The base gets a new IResInput rather than the real input; only the navi receives the
			// real input.
			base._main(new IResInput());
			if(!_isInOutAnimetionEnd()){
				return;
			}
			switch(m_mode){
				case 0:
					if(!m_navi.getEndCheck()){
						m_navi.main(input);
					}else{
						m_mode++;
					}
					break;
				case 1:
					// m_connect stops the requests being started again every frame; the error
					// callback clears it, so the next frame resends them.
					if(!m_connect){
						m_connect = true;
						MenuScene.m_instance.connectStart(new NetworkThreadObject[]{
							LocalSaveData.createGetTicketThread(
								MenuScene.m_instance,NetworkSetting.IS_DUMMY_CONNECT_TITLE,null,false,
								string.Empty),//無理やりログインする
							createTutorialEndThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE)
						});
					}
					break;
				case 2:
					MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[1]{
						new ColiseumScene(MenuScene.m_instance,true,true)});
					MenuScene.m_instance.m_ggeneObjManager.removeObjectAll(0,true);
					break;
			}

		}

		public override void _draw()
		{
			base._draw();
			if(!m_navi.getEndCheck()){
				IRes2DManager.sendBuffer ();
				m_navi.draw();
			}
		}

		public override NetworkThreadObject[] startConnect()
		{
			return null;
		}

		NetworkThreadObject createTutorialEndThread(bool dummy = true)
		{
			return new NetworkThreadObject(
				delegate {
					return new PrilaLio.GameConnectProt.tutorial_end_colosseum_Q()
					{
						user_id = LocalSaveData.getUserID(),
						ticket_id = LocalSaveData.getTicketID(),
                        flag = 2
					};
				},
				MenuScene.m_instance.createSuccessCall(delegate (PrilaLio.GameConnect.GssProtocolBase r) {
						LocalSaveData.deleteTicketID();
						// With mode set to 2, the next _main call performs the scene switch.
						m_connect = false;
						m_mode = 2;
					}
				),
				MenuScene.m_instance.createErrorCall(delegate {
						m_connect = false;
					}
				),dummy);
		}
	}



	bool m_tutorial;
	bool one_create = true;
	bool m_tutorialCheck = true;


	public TutorialEndColiseumScene():
	base()
	{

	}

	//------------------
	//メイン.
	//------------------
	public override void main(IResInput input)
	{
		if(one_create)
		{
			//コロシアムチュートリアル後編
			one_create = false;
			MenuScene.m_instance.addGGeneObject(new ColiseumTutorialEnd()
			);
		}
		if (MenuScene.m_instance.m_ggeneObjManager.isAllEnd(GetHashCode())) {
			MenuScene.m_instance.popScene();
		}
	}

	public override void init()
	{
		restart();
	}
	
	public override void restart()
	{
		MenuScene.m_instance.on_menu = false;
		
		// one_create is reset only when the manager holds no object for this scene's hash code, so
		// a restart does not add a second tutorial object.
		if(!MenuScene.m_instance.m_ggeneObjManager.isCodeObject(GetHashCode()))
		{
			one_create = true;
		}
	}
}
