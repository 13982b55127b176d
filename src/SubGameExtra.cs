/*
 * Two menu sub-scenes for start-up and account registration. GameTitle runs the title screen as a
 * state machine on dni. init restores saved settings and sound, and main sends a terminal-id
 * check. Depending on the reply it shows the login/sign-up buttons, tries a login with the
 * credentials held in the iOS keychain, or goes to the version-button state. A back-key quit
 * confirmation runs through its own m_endflag sequence. EntrySuccess follows a registration: init
 * saves the new account, draw lists its details, and main lets the user mail them or open a
 * caution panel whose yes answer moves on to UserInvitation. Network replies arrive as callbacks
 * that only change dni, and main acts on the new value on a later call.
 */
using System;

using IRes;
using IRes.Math;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

/*! 
 * @class
 * 
 * 
 *   エントリー成功の時から出るシーンです。かってに読んでるんでとくに気にしないでOKです。
 *  
 */
class EntrySuccess : MenuScene.MenuSubScene
{
    /// <summary>
    /// Owning menu scene; main uses it to replace this scene with UserInvitation once the caution
    /// panel's yes has played out.
    /// </summary>
    MenuScene m_manager;
    /// <summary>
    /// Account values from the constructor. init writes the id, name and password into
    /// LocalSaveData, draw prints all four values, and the mail body carries all four.
    /// </summary>
    int m_userID;
    SpriteAnimeObject m_anim = new SpriteAnimeObject();
    SpriteAnimeObject m_anim2 = new SpriteAnimeObject();

    /// <summary>
    /// Next button at (670,420); a touch-up while dni is 0 opens the caution panel.
    /// </summary>
    IResTouchButton m_next = new IResTouchButton();

    string m_name = string.Empty;
    string m_pass = string.Empty;
    string m_seq = string.Empty;

    IResTouchButton m_button = new IResTouchButton();
    IResTouchButton m_mail = new IResTouchButton();

    public EntrySuccess(MenuScene manager, int id, string name, string pass, string seq) 
    { 
        m_manager = manager; 
        m_userID = id;
        m_name = name;
        m_pass = pass;
        m_seq = seq;
    }

    /// <summary>
    /// m_sprite is the caution panel (kidou3 sequence 0). m_sprite_touch replays kidou3 sequence 2
    /// over whichever of yes or no was tapped.
    /// </summary>
    SpriteAnimeObject m_sprite = new SpriteAnimeObject();
    SpriteAnimeObject m_sprite_touch = new SpriteAnimeObject();
    /// <summary>
    /// Hit areas over the panel's yes and no; they get no sprite of their own, so m_sprite supplies
    /// their look.
    /// </summary>
    IResTouchButton m_yes = new IResTouchButton();
    IResTouchButton m_no = new IResTouchButton();

    /////////////////////////////
    //	初期化処理
    public override bool isDrawGuide()
    {
        return false;
    }

    public override void init()
    {
        //表示アニメをロード
        m_anim.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");
        m_anim.ChangeSeq(12);
        m_anim.Update();

        //表示アニメをロード
        m_anim2.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");
        m_anim2.ChangeSeq(19);
        m_anim2.m_pos.Set(232, 378, -1);
        m_anim2.Update();

        //次へなんとかスプライトタッチ
        m_next.Width			= 80;
        m_next.Height			= 80;
        m_next.Pos.Set(670,420,0);
        SpriteAnimeObject sprite_na = new SpriteAnimeObject();
        sprite_na.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");
        sprite_na.ChangeSeq(14);
        m_next.setSpriteAnime(sprite_na, 0.5f, 0.5f, false, false);
        m_next.onTouchIndex = 15;
        m_next.noTouchIndex = 14;
        m_next.m_touchSe = 1;

        m_sprite.LoadFromFileResouce("FrameWork/anim/kidou3.bytes");
        m_sprite.ChangeSeq(0);
        m_sprite.Update();
        m_sprite_touch.LoadFromFileResouce("FrameWork/anim/kidou3.bytes");        
        m_sprite_touch.ChangeSeq(2);
        m_sprite_touch.Update();

        //注意書き中のボタン
        m_button.Width = 260;
        m_button.Height = 82;
        m_button.Pos.Set(230,375,0);
        m_button.base_x = m_button.base_y = 0.0f;
        m_yes.Width = m_no.Width = 130;
        m_yes.Height = m_no.Height =  58;
        m_yes.Pos.Set(183,340,0);		m_no.Pos.Set(406,340,0);
        m_no.base_x = m_yes.base_x		= 0.0f;
        m_no.base_y = m_yes.base_y		= 0.0f;

        m_mail = new IResTouchButton();

        SpriteAnimeObject sprite_mail = new SpriteAnimeObject();
        sprite_mail.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");
        sprite_mail.ChangeSeq(23);
        sprite_mail.m_scale = new Vector3(1,1,1);
        sprite_mail.m_pos = new Vector3(670,320,0);
        sprite_mail.Update();
        m_mail.setSpriteAnime(sprite_mail,0.5f,0.5f);
        
        m_mail.Text = string.Empty;
        m_mail.Height = 80;
        m_mail.Width = 80;
        m_mail.noTouchIndex = 23;
        m_mail.onTouchIndex = 19;
        // Pos matches sprite_mail's m_pos, so the hit area and the drawn icon share (670,320).
        m_mail.Pos = new Vector3(670,320,0);
        m_mail.m_touchSe = 4;

    
        // dni is the screen state: 0 idle, 1 caution panel open, 2 yes chosen and waiting on the
        // touch animation, 3 no chosen and waiting likewise.
        dni = 0;
        // LocalSaveData is reset and then filled with the new account before the file, the push
        // data and the connect flag are cleared.
        LocalSaveData.init();
        LocalSaveData.user_id = m_userID;
        LocalSaveData.user_account = m_name;
        LocalSaveData.password = m_pass;
        
        LocalSaveData.delete_file();
        
        PushSaveData.clear();
        ALVEDEXCondition.connect = false;
    }

    //	更新処理
    public override void main(IResInput input)
    {
        // m_anim updates in every state, so the background keeps moving while the panel is open.
        m_anim.Update();
        
        // While the panel is open only yes and no are tested, and the return keeps next and mail
        // from reacting underneath it.
        if (dni == 1) 
        {
            m_sprite.Update();

            // If yes and no both report a touch-up on one frame, no is checked second and leaves
            // dni at 3.
            if(m_yes.isTouchUp(input))
            {
                dni = 2;
                m_sprite_touch.ChangeSeq(2);
                m_sprite_touch.m_pos.Set(183,340,0);
                m_sprite_touch.Update();
                
            }

            if(m_no.isTouchUp(input))
            {
                m_sprite_touch.ChangeSeq(2);
                m_sprite_touch.m_pos.Set(406,340,0);
                m_sprite_touch.Update();
                dni = 3;

            }
            return;

        }
        else if (dni == 2) 
        {
            m_sprite_touch.Update();
            // The scene change waits for the touch animation to end, so the tap feedback is seen
            // first.
            if (m_sprite_touch.isEnd()) 
            {
                m_manager.clearAddScene(new MenuScene.MenuSubScene[] { new UserInvitation(m_manager) });
            }
            return;
        }
        else if (dni == 3) 
        {
            m_sprite_touch.Update();
            if (m_sprite_touch.isEnd()) 
            {
                // Back to 0 closes the panel; draw stops showing it because it tests dni >= 1.
                dni = 0;
            }
            return;
        }
        
        // Next and mail are both tested on the same frame; if both fire, dni becomes 1 and the
        // mail app still opens.
        if (m_next.isTouchUp(input)) 
        {
            dni = 1;
        }

        if (m_mail.isTouchUp(input)) 
        {
            // An empty address opens the mail app with only subject and body filled in.
            string address = string.Empty;
            string subject = "\u300c\u30E6\u30FC\u30B6\u30FC\u767B\u9332\u5B8C\u4E86\u306E\u304A\u77E5\u3089\u305B\u300D";
            string body = "SD%e3%82%ac%e3%83%b3%e3%83%80%e3%83%a0GGENERATION%20FRONTIER%e3%82%88%e3%82%8a%e3%81%8a%e7%9f%a5%e3%82%89%e3%81%9b%e3%81%a7%e3%81%99%e3%80%82%0a" +
                          "%e3%83%a6%e3%83%bc%e3%82%b6%e3%83%bc%e7%99%bb%e9%8c%b2%e5%86%85%e5%ae%b9%e3%81%af%e4%bb%a5%e4%b8%8b%e3%81%ae%e9%80%9a%e3%82%8a%e3%81%a7%e3%81%99%e3%80%82%0a" +
                          "%0a" +
                          "%e3%83%8b%e3%83%83%e3%82%af%e3%83%8d%e3%83%bc%e3%83%a0%ef%bc%9a" + WWW.EscapeURL(m_name) + 
                          "%0a" +
                          "%e3%83%91%e3%82%b9%e3%83%af%e3%83%bc%e3%83%89%ef%bc%9a" + WWW.EscapeURL(m_pass) + 
                          "%0a" +
                          "%ef%bc%a9%ef%bc%a4%ef%bc%9a" + WWW.EscapeURL(m_userID.ToString()) +
                          "%0a" +
                          "%e3%82%bb%e3%82%ad%e3%83%a5%e3%83%aa%e3%83%86%e3%82%a3ID%ef%bc%9a" + WWW.EscapeURL(m_seq) +
                          "%0a" +
                          "%0a" +
                          "%e3%81%93%e3%82%8c%e3%82%89%e3%81%ae%e3%83%a6%e3%83%bc%e3%82%b6%e3%83%bc%e6%83%85%e5%a0%b1%e3%81%af%e3%80%81%e3%83%ad%e3%82%b0%e3%82%a4%e3%83%b3%e6%99%82%e3%81%ab%e5%bf%85%e8%a6%81%e3%81%aa%e6%83%85%e5%a0%b1%e3%81%a7%e3%81%99%e3%80%82%0a" +
                          "%e7%b5%b6%e5%af%be%e3%81%ab%e5%bf%98%e3%82%8c%e3%81%aa%e3%81%84%e3%82%88%e3%81%86%e3%81%ab%e3%81%8a%e9%a1%98%e3%81%84%e8%87%b4%e3%81%97%e3%81%be%e3%81%99%e3%80%82";

            // Application.OpenURL hands the mailto URI to the platform's mail handler.
            Application.OpenURL("mailto:"+address+"?subject="+subject+"&body="+body);
            return;
        
        }

    }

    //	描画処理
    public override void draw()
    {
        //背景描画
        IRes2DManager.drawSprite( "Image/connect_bg",
                                      0, 0, 720, 480, 10,
                                      Matrix44.identity(), 1.0f, 1.0f, 1.0f, 1.0f,
                                      0, 0, 1, 1);


        m_anim.Draw();
        
        m_next.draw();


        // The four values are centred at x 360 and spaced 80 apart (y 130, 210, 290, 370): name,
        // password, user id, then security id.
        IRes2DManager.drawText ( m_name,
                                 360,130,-1,
                                 Color.black,
                                 14,14,
                                 TextAnchor.MiddleCenter );

        IRes2DManager.drawText ( m_pass,
                                 360,210,-1,
                                 Color.black,
                                 14,14,
                                 TextAnchor.MiddleCenter );

        IRes2DManager.drawText ( m_userID.ToString(),
                                 360,290,-1,
                                 Color.black,
                                 14,14,
                                 TextAnchor.MiddleCenter );

        IRes2DManager.drawText ( m_seq,
                                360,370,-1,
                                Color.black,
                                14,14,
                                TextAnchor.MiddleCenter );
  

        m_mail.draw();

        if (dni >= 1) 
        {
            // With the panel open, everything queued so far is sent and the depth over the full
            // 720×480 screen is cleared. The panel, its text and the touch animation drawn after
            // this are therefore not hidden behind the screen beneath.
            IRes2DManager.sendBuffer();
            IRes2DManager.clearDepth(0, 0, 720, 480, 100);

            m_sprite.Draw();

            // The notice is a list of runs drawn in sequence from (70,150). The red runs mark the
            // phrases saying the ids are needed for data transfer and must be kept at hand.
            IRes2DManager.drawText ( 70, 150, 0,
                                     TextAnchor.UpperLeft,
                                     new IResFontSystem.IResStringData[] {
                                         IResFontSystem.IResStringData.createObject ( "●ID/パスワード/セキュリティIDは、端末の機種変更時\n　などの", 1, Color.white ),
                                         IResFontSystem.IResStringData.createObject ( "データ引継ぎ時に必ず必要", 1, Color.red ),
                                         IResFontSystem.IResStringData.createObject ( "になってきます。\n●お問い合わせの際に内容によっては、必要になってくる" +
                                                                                      "\n　事がありますので", 1, Color.white ),
                                         IResFontSystem.IResStringData.createObject ( "必ずお手元に控える", 1, Color.red ),
                                         IResFontSystem.IResStringData.createObject ( "ようにしてください。\n" +
                                                                                      "\n●ユーザー情報が不明になった場合のお問い合わせには\n　お答えしかねます。また再発行なども対応出来ません。\n", 1, Color.white )
                                     } );
        }
        // The touch feedback is drawn only in states 2 and 3, after main has placed it on yes or
        // no.
        if (dni == 2 || dni == 3)
        {
            m_sprite_touch.Draw();
        }
    }
}

/*! 
 * @class
 * 
 *   管理クラスです。タイトルのメイン処理しかやってないです。
 *   
 */
class GameTitle : MenuScene.MenuSubScene
{
    MenuScene m_manager;
	/// <summary>
	/// Static, so it is shared by every GameTitle and settable from outside. While it is true, dni
	/// 0 never starts the terminal check.
	/// </summary>
	static bool m_isCpkError = false;
	public static bool isCpkError {
		get{ return m_isCpkError; }
		set{ m_isCpkError = value;}
	}

    /// <summary>
    /// Frames dni 0 waits before the title animation updates and the terminal check can start.
    /// </summary>
    int wait_time = 30;
    /// <summary>
    /// Pulse phase running from -1 toward 1; the title alpha is 255 times its square.
    /// </summary>
    float color = -1.0f;

    SpriteAnimeObject m_anim = new SpriteAnimeObject();
    SpriteAnimeObject m_anim2 = new SpriteAnimeObject();
    SpriteAnimeObject m_anim3 = new SpriteAnimeObject();
    IResTouchButton m_button1 = new IResTouchButton();
    IResTouchButton m_button2 = new IResTouchButton();

    string term_id = string.Empty;

    /// <summary>
    /// Keychain account and password read in init. Both must be non-null for the login in dni 6,
    /// and the account must be a decimal integer string because createLoginThread parses it.
    /// </summary>
    string  m_tempAccount;
    string  m_tempPassword;
    CautionObject m_cauton = null;

    //キャッシュ

    SpriteAnimeObject m_cache_anim = new SpriteAnimeObject();
    SpriteAnimeObject m_cache_effect_anim = new SpriteAnimeObject();
    bool m_cache_effect_flag;
    /// <summary>
    /// Quit sequence: 0 normal, 1 quit dialog open, 2 counting m_end_count down, 3 quit now, 4 quit
    /// requested with main idle.
    /// </summary>
    byte m_endflag = 0;

    IResTouchButton m_button3 = new IResTouchButton();
    /// <summary>
    /// Counted down in state 2; it drops below zero on the 61st decrement, so the app quits about
    /// 61 frames after yes.
    /// </summary>
    int m_end_count = 60;

    /// <summary>
    /// Lets draw call SetActiveVer3Title only once.
    /// </summary>
    bool textFlag = true;

    public GameTitle(MenuScene manager)
    {
        m_manager = manager;

        if (TitleSceneManager_V3.Ver3Mode)
        {
            IResSceneManager.frameDraw = false; //ver2とver3は２D表示が二重になるから、どちらかが上の階層になった場合は表示しない
        }
    }

    public override bool isDrawGuide()
    {
        return false;
    }

    public override void init()
    {
        // Sound is initialised with the mounted audio archives before its volumes are set.
        // load_file runs before mute and the volumes are read, so they come from the saved data.
        IResSceneManager.m_soundManager.init(true, LocalSaveData.m_soundCpkManager.getCpkMountList());
        LocalSaveData.load_file();
        // The terminal's fixed id, and the account the keychain holds for the auto-login (dni 6).
        LocalSaveData.term_id = DeviceMemory.getIDFV();
        m_tempAccount = iOSKeychainPlugin.getKeychainItem("ggene.user.id");
        m_tempPassword = iOSKeychainPlugin.getKeychainItem("ggene.user.password");
        if (IResSceneManager.m_soundManager != null)
        {
            // A nonzero mute sets all three volumes to 0 instead of the saved ones.
            if (LocalSaveData.mute == 0)
            {
                IResSceneManager.m_soundManager.BgmVolume = LocalSaveData.bgm_volume;
                IResSceneManager.m_soundManager.SeVolume = LocalSaveData.se_volume;
                IResSceneManager.m_soundManager.VoiceVolume = LocalSaveData.voice_volume;
            }
            else
            {
                IResSceneManager.m_soundManager.BgmVolume = 0.0f;
                IResSceneManager.m_soundManager.SeVolume = 0.0f;
                IResSceneManager.m_soundManager.VoiceVolume = 0.0f;
            }
        }
		if(!TitleSceneManager_V3.GoToVer2Home)
        	IResSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(1));

        // FileLoader is shut down and started again with the graphic archive list LocalSaveData
        // now holds.
        FileLoader.exit();
        FileLoader.init(LocalSaveData.m_graphicCpkManager.getCpkMountList());

        // A copy taken once here; main tests the copy, so a memory error raised after init does
        // not reach this scene.
        isMemoryError = IResSceneManager.m_instance.isMemoryError;
        Tips.Visibility = false;
    }

    bool isMemoryError;

    bool isStop;

    //! 更新処理
    public override void main(IResInput input)
    {
        // Once the memory popup has been requested, isStop keeps main inert for the rest of the
        // scene.
        if (isStop)
        {
            return;
        }

        // メモリ不足が発生していた場合に通知する
        if (isMemoryError)
        {
            m_manager.SetMissingSaveFilePopup();
            isStop = true;
            return;
        }
        
        m_manager.SetActiveVer3Title(true);

		// The quit sequence is handled ahead of every dni state, so nothing else reacts once the
		// user has said yes.
		if ( m_endflag == 2 ) {
			m_end_count --;
			if ( m_end_count < 0 ) {
				m_endflag = 3;
			}
			return;
		} else if ( m_endflag == 3 ) {

			m_endflag = 4;
            Application.Quit();
			return;
		} else if ( m_endflag == 4) {
			return;
		}
		
        if ( m_cauton != null ){
            m_cauton.main(input);
            return;            

		} else if (dni == 0) {

			// Example: color rises 0.02 per frame, so the alpha is 255 at -1, 0 at 0 and near 255
			// again by 1, then color wraps, giving a cycle of about 100 frames. At 0.5 the alpha
			// is 255×0.25 = 63.75, cast to 63. color also advances during the wait.
			color+= 0.02f;
			if(color>=1.0f)
				color = -1.0f;

            // Returns for the first 30 frames spent in dni 0.
            if ( wait_time > 0 ) {
                wait_time --;
                    
                return;
            }

			m_anim.Update();

            m_anim.color.setA((byte)(255.0f * (color*color)));

			// Yes starts the countdown; no resets m_endflag to 0 so the back key works again. Both
			// callbacks clear the menu's caution object.
			if(input.isBackKey() && m_endflag == 0)
			{
				m_endflag = 1;

				CautionObjectYesNo.createAddObject (	
				                                    	( ) => {
				                                    		MenuScene.m_instance.m_cautionObject = null;

										 
				                                    		m_endflag = 2;
                                        				}, 
			                                    		( ) =>{
				                                    		MenuScene.m_instance.m_cautionObject = null;
				                                    
				                                    		m_endflag = 0;
				                                    	}, 
													new IResFontSystem.IResStringData[]{
																							IResFontSystem.IResStringData.createObject(	"ゲームを終了しますか？"	,1,Color.white)
												                                    	}              );
				
			}
            
            // The check starts on the first frame past the wait. dni -1 matches no branch, so
            // until a callback sets a new state main only handles the quit sequence.
            if (m_isCpkError == false) {
				term_id = LocalSaveData.getTermID();

                m_manager.connectStart(new NetworkThreadObject[] { createTermEntry(NetworkSetting.IS_DUMMY_CONNECT_TITLE) });
                dni = -1; //通信中
			}
		} else if (dni == 1) {
	        if ( input.isBackKey() && m_endflag == 0) {
	            m_endflag = 1;

	            CautionObjectYesNo.createAddObject (
               	                                    	( ) => {
               	                                    		MenuScene.m_instance.m_cautionObject = null;
							 
               	                                    		m_endflag = 2;
                               	                    		}, 
                   	                                    	( ) =>{
               	                                    		MenuScene.m_instance.m_cautionObject = null;
               	                                    
               	                                    		m_endflag = 0;
               	                                    	}, 
                   										new IResFontSystem.IResStringData[]{
                                                        	IResFontSystem.IResStringData.createObject(	"ゲームを終了しますか？"	,1,Color.white)
                                                        } 
                                                   );
                return;
	        }
			// State 1 is the manual login screen: the login/sign-up buttons are shown and the
			// version button hidden every frame.
			m_manager.SetActiveLoginSignUpButton(true);
			m_manager.SetActiveVersionButton(false);
		} else if (dni == 4) {
			// States 4 and 5 alternate each frame, so these settings are reapplied every other
			// frame; a known user ends up here.
			m_manager.SetActiveVersionButton(true);
			m_manager.SetActiveLoginSignUpButton(false);
			dni = 5;
		} else if (dni == 5) {
			dni = 4;
		} else if (dni == 6) {
			// Without both keychain values, fall back to the manual screen.
			if (m_tempAccount != null && m_tempPassword != null) {
				m_manager.connectStart(new NetworkThreadObject[] { createLoginThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE) });
				dni = -1; //通信中
			} else {
				dni = 1;
			}
		} else if (dni == 7) {
			// Reached after a keychain login error: the stored items are deleted so they are not
			// offered again, then the manual screen follows.
			iOSKeychainPlugin.deleteKeychainItem("ggene.user.id");
			iOSKeychainPlugin.deleteKeychainItem("ggene.user.password");
			dni = 1;
		}		
	}
	
	//！描画処理
	public override void draw() 
	{


		// Also called by main each frame; here textFlag limits it to the first draw.
		if (TitleSceneManager_V3.Ver3Mode && textFlag) {
			m_manager.SetActiveVer3Title(true);
			textFlag = false;
		}

	}

    /// <summary>
    /// The setup delegate fills the request when the connection runs, and the success and error
    /// callbacks only set dni for main to act on.
    /// </summary>
    NetworkThreadObject createTermEntry(bool dummy = true)
    {
        return new NetworkThreadObject(
            new NetworkThreadObject.connectSetup(() =>
            {
                PrilaLio.GameConnectProt.term_id_check_Q n_tempData = new PrilaLio.GameConnectProt.term_id_check_Q();
                n_tempData.term_id = term_id;
                n_tempData.os_type = DeviceMemory.getTermType();
                return n_tempData;
            }), m_manager.createSuccessCall(new NetworkThreadObject.connectSuccess((PrilaLio.GameConnect.GssProtocolBase r) =>
            {
                // A null reply goes to the manual screen.
                if (r == null)
                {
                    //通信に失敗した場合
                    dni = 1;
                }
                else
                {
                    PrilaLio.GameConnectProt.term_id_check_R n_tempData = (PrilaLio.GameConnectProt.term_id_check_R)r;
                    // user_id 0 means no user is bound to this terminal, so dni 6 tries the
                    // keychain. Any other id is stored in both LocalSaveData and GlobalDatas and
                    // leads to state 4.
                    if (n_tempData.user_id == 0)
                    {
                        dni = 6;
                    }
                    else
                    {
                        LocalSaveData.user_id = n_tempData.user_id;
                        GlobalDatas.m_userdata.m_userID = n_tempData.user_id;
                        dni = 4;
                    }
                }
            })),
            m_manager.createErrorCall(new MenuScene.addCallback(() => {
                // An error returns to dni 0; with wait_time already spent, the check starts again
                // on the next frame.
                dni = 0;
            })),
            dummy, 200, 0);
	}

	NetworkThreadObject createLoginThread ( bool dummy = true )
	{
		// The terminal id is read once, when this object is created, not when the request is
		// built.
		string termIDTemp = LocalSaveData.getTermID();
		
		return new NetworkThreadObject (
			new NetworkThreadObject.connectSetup ( ( ) => {
				PrilaLio.GameConnectProt.user_login_Q n_tempData = new PrilaLio.GameConnectProt.user_login_Q ();
				
				n_tempData.os_type = DeviceMemory.getTermType();
				
				n_tempData.password = m_tempPassword;
				// int.Parse throws if the keychain account is not an integer string.
				n_tempData.user_id = int.Parse ( m_tempAccount );
				n_tempData.term_id = termIDTemp;
				n_tempData.os_type = DeviceMemory.getTermType();

				return n_tempData;
				
			} ), m_manager.createSuccessCall ( new NetworkThreadObject.connectSuccess ( ( PrilaLio.GameConnect.GssProtocolBase r ) => {
				if ( r == null ) {
					//通信に失敗した場合
					dni = 1; 
				} else {
					PrilaLio.GameConnectProt.user_login_R n_tempData = ( PrilaLio.GameConnectProt.user_login_R ) r;
					
                        //通信に成功した場合
                    dni = 4;

					LocalSaveData.setUserID ( int.Parse ( m_tempAccount ) );
					GlobalDatas.m_userdata.m_userID = LocalSaveData.getUserID();
					LocalSaveData.user_account = m_tempAccount;
					LocalSaveData.password = m_tempPassword;
                    LocalSaveData.m_loginTime = DateTime.Now;

                    return;
            } 
            } ) ),
			m_manager.createErrorCall ( new MenuScene.addCallback ( ( ) => {
				// A login error leads to dni 7, which deletes the keychain items and then shows
				// the manual screen.
				dni = 7;
			} ) ),
			dummy, 200, 0 );
	}
}
