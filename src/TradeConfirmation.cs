/*
 * Shows one friend trade, with the player's offered item and the friend's item as two cards, and
 * lets the player send, answer, complete, decline or withdraw it depending on m_state. init loads
 * the cards, either from the player's save data for a new offer or from the server's trade detail,
 * and then initFunc builds the sprites, buttons, guide text and scrolling list. After that the
 * menu calls main and draw every frame. main forwards input to mainFunc, a switch on the step
 * number dni, but only when no touch effect is playing and no server chain is running (m_connect).
 * Each server action is a chain of NetworkThreadObjects that starts with a ticket fetch, and its
 * callbacks clear m_connect and set dni to 3 (notify the caller and pop), 2 (back to input) or 30
 * (run a caution dialog whose buttons choose the next step).
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using System.Security.Cryptography;

// --------------------------------------------------
// 交換品選択画面
// ２９ 強化合成バグ修正の為、タッチ音設定修正
// --------------------------------------------------
class TradeConfirmation : MenuScene.MenuSubScene
{
    /// <summary>
    /// Signature of the listener registered through setCallBack. ListUpDateCall passes it m_callbl,
    /// or true when a setCautionSingle2 dialog closes the screen, so the caller can tell whether
    /// its list should be reloaded.
    /// </summary>
    public delegate void Callback(bool update);
    /// <summary>
    /// Per-frame hook type for m_main and m_draw. Both stay null until the end of initFunc, so main
    /// and draw do nothing before init has run.
    /// </summary>
    private delegate void CallMain();
    /// <summary>
    /// Screen mode fixed by the constructor. The guide texts give the meanings: 0 builds a new
    /// offer from m_item_id, 1 is the player's sent offer waiting for the friend, 2 is a reply
    /// waiting for the friend's acceptance, 7 is a friend's request to answer, and 8 is a trade the
    /// player can complete. Any other value gets the state 0 texts but loads its cards from the
    /// server.
    /// </summary>
    private byte m_state;
    private MenuScene m_manager;
    /// <summary>
    /// Trade id taken from the constructor's value argument. It is sent as admin_id in the detail,
    /// reply, complete, cancel and delete requests.
    /// </summary>
    private int m_controlIndex;
    private int m_type;				// 管理者の製品タイプ
    private CallMain m_main;
    private CallMain m_draw;
    /// <summary>
    /// Save-data item id the player offers in state 0, "0" by default. The trade request also sends
    /// it as user_item_id and uses it to pick the type code.
    /// </summary>
    private string m_item_id = "0";
    protected IResInput m_input;
    /// <summary>
    /// When true, the mainFunc exit paths set m_callbl, so the caller's callback receives true.
    /// </summary>
    private bool m_branch = false;
    /// <summary>
    /// Value handed to ListUpDateCall in step 3. It stays false unless an exit path sets it.
    /// </summary>
    private bool m_callbl = false;
    private GuideObject m_guideObj = null;
    private DetaileObject3 m_detaileObj3 = null;
    /// <summary>
    /// True while a server chain runs. main returns early on every frame in which it is set, and
    /// listDraw hides the reply-wait sprite.
    /// </summary>
    private bool m_connect = false;
    private CautionObject m_caution;
    /// <summary>
    /// Index into m_confirmationObj of the card last touched in listMain. Step 9 reads it to open
    /// that card's detail panel.
    /// </summary>
    private int m_selectNo = 0;
    /// <summary>
    /// Scrolling frame that drives listMain and listDraw. initFunc sets its HeightMax by state: 530
    /// in most states and 770 in states 7 and 8, where more content is stacked.
    /// </summary>
    private IResWindowFrame m_listFrame = new IResWindowFrame();
    /// <summary>
    /// Slot 0 holds the player's item and slot 1 holds the friend's. Either slot can be null, for
    /// example when the server sends card_id 0 or in state 7 before the player has picked an item.
    /// listMain and listDraw therefore check each slot for null.
    /// </summary>
    private TradeConfirmationObject[] m_confirmationObj = new TradeConfirmationObject[2];
    /// <summary>
    /// Sprites for the top, middle and return buttons, in ButtonPos order. initFunc replaces all
    /// three, and each is attached to one touch button so its frames follow that button's touch
    /// indexes.
    /// </summary>
    private SpriteAnimeObject[] m_buttonAnimObj = new SpriteAnimeObject[] { new SpriteAnimeObject(), new SpriteAnimeObject(), new SpriteAnimeObject() };
    private IResTouchButton m_topbutton = new IResTouchButton();
    private IResTouchButton m_middlebutton = new IResTouchButton();
    private IResTouchButton m_returnbutton = new IResTouchButton();
    /// <summary>
    /// Touch effect played over a tapped card. While it is set, main skips the step machine and
    /// clears the effect once isEnd is true, so the detail panel opens only after the effect has
    /// finished.
    /// </summary>
    protected SpriteAnimeObject m_touch_button_anim;
    private SpriteAnimeObject m_label_blue = new SpriteAnimeObject();
    private SpriteAnimeObject m_label_yellow = new SpriteAnimeObject();
    private SpriteAnimeObject m_label_green = new SpriteAnimeObject();
    /// <summary>
    /// Sprite drawn in the place of a card that is still missing, shown only while no request is
    /// running.
    /// </summary>
    private SpriteAnimeObject m_reply_wait = new SpriteAnimeObject();
    /// <summary>
    /// The initializer is replaced by the constructor argument, so this is null when no friend info
    /// is passed. In that case listDraw draws only the guide for non-zero states.
    /// </summary>
    private ALVEDEX_FriendInfo m_friendInfo = new ALVEDEX_FriendInfo();
    /// <summary>
    /// Listener invoked by ListUpDateCall. When it is null, no notification is sent.
    /// </summary>
    public Callback m_callFlag = null;
    private SpriteAnimeObject m_head_00 = new SpriteAnimeObject();
    private SpriteAnimeObject m_head_01 = new SpriteAnimeObject();

    /// <summary>
    /// Screen positions shared by each button's sprite and its touch area: x 630 with y 80, 180 and
    /// 380 for the top, middle and return buttons.
    /// </summary>
    public Vector3[] ButtonPos = new Vector3[]
		{
			new Vector3(630f + 0.0f, 80f, 0f),
			new Vector3(630f + 0.0f, 80f + 100f, 0f),
			new Vector3(630f + 0.0f, 80f + 300f, 0f)
		};


    /// <summary>
    /// Only stores the arguments and loads no resources; that happens in init. value becomes
    /// m_controlIndex, and m_connect starts false.
    /// </summary>
    public TradeConfirmation(MenuScene scene, byte state, int value = 0, string item_id = "0", ALVEDEX_FriendInfo friendinfo = null, bool branch = false)
    {
        m_manager = scene;
        m_state = state;
            m_controlIndex = value;
        m_item_id = item_id;
        m_friendInfo = friendinfo;
        m_branch = branch;
        m_connect = false;
    }

     /// <summary>
     /// Fills slot 0 with the player's own item. The id is checked against the unit, chara, ship,
     /// op and item save data in that order, and the first match sets the type code (1 unit, 3
     /// chara, 2 ship, 4 op, 5 item). An id found nowhere leaves slot 0 unchanged. The item lookup
     /// uses int.Parse, which throws for a non-numeric id once the other lookups have missed.
     /// </summary>
     public  void createObject_item_id(string item_id)
    {
        PresentsList.PresentData charadata = new PresentsList.PresentData();
        if (GlobalDatas.m_userdata.searchItemIDUnitSaveData(item_id) != null)
        {
            charadata.m_type = 1;
            // (50,120) is the top card position used in state 0. The TradeSelect callback in
            // mainFunc moves the card to y 360 in state 7, below the friend's card.
            m_confirmationObj[0] = TradeConfirmationObject.createObject(charadata, item_id);
            m_confirmationObj[0].m_pos = new Vector2(50f, 120f);
            // In state 7 the friend's card, the player's card and the notice are stacked, so the
            // list needs the taller scroll range.
            if (m_state == 7)
            {
                m_listFrame.HeightMax = 770f;
            }
        }
        else if (GlobalDatas.m_userdata.searchItemIDCharaSaveData(item_id) != null)
        {
            charadata.m_type = 3;
            m_confirmationObj[0] = TradeConfirmationObject.createObject(charadata, item_id);
            m_confirmationObj[0].m_pos = new Vector2(50f, 120f);
            if (m_state == 7)
            {
                m_listFrame.HeightMax = 770f;
            }
        }
        else if (GlobalDatas.m_userdata.searchItemIDShipSaveData(item_id) != null)
        {
            charadata.m_type = 2;
            m_confirmationObj[0] = TradeConfirmationObject.createObject(charadata, item_id);
            m_confirmationObj[0].m_pos = new Vector2(50f, 120f);
            if (m_state == 7)
            {
                m_listFrame.HeightMax = 770f;
            }
        }
        else if (GlobalDatas.m_userdata.searchItemIDOpSaveData(item_id) != null)
        {
            charadata.m_type = 4;
            m_confirmationObj[0] = TradeConfirmationObject.createObject(charadata, item_id);
            m_confirmationObj[0].m_pos = new Vector2(50f, 120f);
            if (m_state == 7)
            {
                m_listFrame.HeightMax = 770f;
            }
        }
        else if (GlobalDatas.m_userdata.searchItemIDItemSaveData(int.Parse(item_id)) != null)
        {
            charadata.m_type = 5;
            m_confirmationObj[0] = TradeConfirmationObject.createObject(charadata, item_id);
            m_confirmationObj[0].m_pos = new Vector2(50f, 120f);
            if (m_state == 7)
            {
                m_listFrame.HeightMax = 770f;
            }
        }
    }
    /// <summary>
    /// Loads the card data before initFunc builds the rest. A non-zero state asks the server for
    /// the trade (or builds dummy cards), and state 0 builds its single card from m_item_id.
    /// </summary>
    public override void init()
    {			
				if (m_state != 0)
                {
                    tradeDetaileAccess();
                }
                else
                {
                    createObject_item_id(m_item_id);
                }
		// リソースロード
		initFunc();
	}

	/// <summary>
	/// Loads the sprites, sets up the three buttons, chooses the guide text and title sequence by
	/// m_state, and configures the list frame. m_main starts as a delegate that only replaces
	/// itself with mainFunc, so the first main call after init does nothing. m_draw is assigned
	/// last, so draw stays idle until setup is complete.
	/// </summary>
	private void initFunc()
    {
        m_manager.test = "トレード確認";

        // Resets the step machine. Steps 0 and 1 of mainFunc only advance, so input is read from
        // step 2, two frames after the first mainFunc call.
        dni = 0;
		// ===ボタンのアニメーションデータを初期化=== //
		m_buttonAnimObj[0] = new SpriteAnimeObject();
		m_buttonAnimObj[0].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
		m_buttonAnimObj[0].ChangeSeq(34);
		m_buttonAnimObj[0].m_scale = new Vector3(1.0f, 1.0f, 1.0f);
		m_buttonAnimObj[0].m_pos = ButtonPos[0];
		// Updates once so the first frame already shows the chosen sequence.
		m_buttonAnimObj[0].Update();

		m_buttonAnimObj[1] = new SpriteAnimeObject();
		m_buttonAnimObj[1].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
		m_buttonAnimObj[1].ChangeSeq(38);
		m_buttonAnimObj[1].m_scale = new Vector3(1.0f, 1.0f, 1.0f);
		m_buttonAnimObj[1].m_pos = ButtonPos[1];
		m_buttonAnimObj[1].Update();

		m_buttonAnimObj[2] = new SpriteAnimeObject();
		m_buttonAnimObj[2].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		m_buttonAnimObj[2].ChangeSeq(4);
		m_buttonAnimObj[2].m_scale = new Vector3(1.0f, 1.0f, 1.0f);
		m_buttonAnimObj[2].m_pos = ButtonPos[2];
		m_buttonAnimObj[2].Update();

		// ===ボタンを初期化=== //
		m_topbutton.Text = string.Empty;
		m_topbutton.Height = 80f;
		m_topbutton.Width = 80f;
		m_topbutton.setSpriteAnime(m_buttonAnimObj[0]);
		// These touch indexes match the sequence just set (34 idle, 35 pressed), so changing one
		// means changing the other. Later in this method they become 40/41 in state 8 and 38/39 in
		// states 1 and 2.
		m_topbutton.noTouchIndex = 34;
		m_topbutton.onTouchIndex = 35;
		m_topbutton.Pos = ButtonPos[0];
        // The top and middle buttons use touch sound 1, and the return button uses 3.
        m_topbutton.m_touchSe = 1;                         // 29 強化合成バグ修正の為、タッチ音設定修正

		m_middlebutton.Text = string.Empty;
		m_middlebutton.Height = 80f;
		m_middlebutton.Width = 80f;
		m_middlebutton.setSpriteAnime(m_buttonAnimObj[1]);
		m_middlebutton.noTouchIndex = 38;
		m_middlebutton.onTouchIndex = 39;
		m_middlebutton.Pos = ButtonPos[1];
        m_middlebutton.m_touchSe = 1;                      // 29 強化合成バグ修正の為、タッチ音設定修正

		m_returnbutton.Text = string.Empty;
		m_returnbutton.Height = 80f;
		m_returnbutton.Width = 80f;
		m_returnbutton.setSpriteAnime(m_buttonAnimObj[2]);
		m_returnbutton.noTouchIndex = 4;
		m_returnbutton.onTouchIndex = 5;
		m_returnbutton.Pos = ButtonPos[2];
        m_returnbutton.m_touchSe = 3;                      // 29 強化合成バグ修正の為、タッチ音設定修正

		// Both headers load the same page title data. Only m_head_01 gets a sequence that depends
		// on m_state.
		m_head_00 = new SpriteAnimeObject();
		m_head_00.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
		m_head_00.ChangeSeq(0);
        m_head_00.m_pos = new Vector3(0f, 0f, 0f);

		m_head_01 = new SpriteAnimeObject();
		m_head_01.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
		m_head_01.m_pos = new Vector3(0f, 0f, 0f);

        // The guide text and the header sequence depend on m_state. Any state other than 1, 2, 7
        // or 8 uses the new-offer text and title of state 0.
        if (m_state == 1)
        {
            m_guideObj = GuideObject.createObject("あなたがトレード申請に出している内容です。フレンドの対応待ちとなります。", 620f);
            m_head_01.ChangeSeq(56);
        }
        else if (m_state == 2)
        {
            m_guideObj = GuideObject.createObject("フレンドがこのトレード内容に納得すれば、トレード成立となります。", 620f);
            m_head_01.ChangeSeq(57);
        }
        else if (m_state == 7)
        {
            m_guideObj = GuideObject.createObject("フレンドからのトレード申請内容です。「トレード実行」か「トレードキャンセル」を選択してください。", 620f);
            m_head_01.ChangeSeq(58);
        }
        else if (m_state == 8)
        {
            m_guideObj = GuideObject.createObject("あなたがこのトレード内容に納得し「トレード成立」を押せば、トレード成立となります。", 620f);
            m_head_01.ChangeSeq(59);
        }
        else
        {
            m_guideObj = GuideObject.createObject("あなたがトレード申請に出す内容です。実行後はフレンドの対応待ちとなります。", 620f);
            m_head_01.ChangeSeq(60);
        }
        // The guide sits at the top of the list and is drawn by listDraw, which shifts it by the
        // scroll x.
        m_guideObj.m_pos.set(0, 5, 0);

        // ===画像を初期化=== //
		m_listFrame.addObject(new IResCallBackObject(new IResCallBackObject.MainCallBack(listMain), new IResCallBackObject.DrawCallBack(listDraw)));
		m_listFrame.m_pos = new IRes.Math.Vector3(0f, 50f, 0f);
        m_listFrame.WidthMax = 720f;
        m_listFrame.HeightMax = 430f;
        m_listFrame.Width = 720f;
        m_listFrame.Height = 430f;
		m_listFrame.drawScrollBerWidth = false;
		m_listFrame.drawScrollBerHeight = false;
		// Alpha 0 makes the frame colour invisible, so only its content shows.
		m_listFrame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0.0f);
        // These assignments replace the 770 that createObject_item_id may have set during init.
        // States 7 and 8 get 770 back, and every other state gets 530.
        if (m_state == 0)
        {
            m_listFrame.HeightMax = 530f;
        }
        else if(m_state == 8 || m_state == 7)
        {
            m_listFrame.HeightMax = 770f;
        }
        else
        {
            m_listFrame.HeightMax = 530f;
        }
        // In state 8 the top button uses the 40/41 pair. In states 1 and 2 it reuses the 38/39
        // pair that the middle button has.
        if (m_state == 8)
        {
		    m_buttonAnimObj[0].ChangeSeq(40);
		    m_topbutton.noTouchIndex = 40;
		    m_topbutton.onTouchIndex = 41;
        }
         if(m_state == 1||m_state ==2)
        {
    		m_buttonAnimObj[0].ChangeSeq(38);
	        m_topbutton.noTouchIndex = 38;
		    m_topbutton.onTouchIndex = 39;
        }

        // The labels start at the origin, and listDraw sets their positions before each draw.
        m_label_blue = new SpriteAnimeObject();
        m_label_blue.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
        m_label_blue.ChangeSeq(15);
        m_label_blue.m_pos = new Vector3(0f, 0f, 0f);
        m_label_yellow = new SpriteAnimeObject();
        m_label_yellow.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
        m_label_yellow.ChangeSeq(16);
        m_label_yellow.m_pos = new Vector3(0f, 0f, 0f);
        m_label_green = new SpriteAnimeObject();
        m_label_green.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
        m_label_green.ChangeSeq(17);
        m_label_green.m_pos = new Vector3(0f, 0f, 0f);

        m_reply_wait = new SpriteAnimeObject();
        m_reply_wait.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
        m_reply_wait.ChangeSeq(13);
        m_reply_wait.m_pos = new Vector3(0f, 0f, 0f);
		// The first call only installs mainFunc, which gives one idle frame after init.
		m_main = new CallMain(delegate ()
	    {
		m_main = new CallMain(mainFunc);
        });
		m_draw = drawFunc;
	}

	/// <summary>
	/// The guards run in order: a playing touch effect blocks first, then a running server chain.
	/// Only after both does the guide update and the step machine run.
	/// </summary>
	public override void main(IResInput input)
	{
		m_input = input;

		// Ｅｘｅ
		if (m_main != null)
		{
			// タッチエフェクト再生中処理
			if (m_touch_button_anim != null)
			{
				if(m_touch_button_anim.isEnd())
                {
					m_touch_button_anim = null;
				}
				// Returns even on the frame the effect ends, so step 9, set by listMain, runs on
				// the next frame.
				return;
			}

			if (m_connect)
			{ // 通信中

				return;
			}
            if (m_guideObj != null)
            {
                m_guideObj.main();
            }
			m_main();
		}
	}

 

	/// <summary>
	/// Step machine on dni. Steps 0 and 1 are one-frame waits, 2 reads input, 3 notifies the caller
	/// and moves to 4, and 4 and 5 pop one or three scenes. Step 9 opens the detail panel and 10
	/// runs it, 30 runs the current caution, and 35 and 40 start the request and completion chains
	/// chosen in Yes/No dialogs. Any other value, such as 99 set while a request runs, does
	/// nothing. The button sprites update after every step.
	/// </summary>
	private void mainFunc()
	{
		IResInput input = m_input;

		switch (dni)
		{
			case 0:
                dni++;
				break;
			case 1:
                dni++;
				break;
			case 2:
                // Scrolling and card taps are handled through listMain, which may set dni to 9
                // during this call. The buttons below are still checked on the same frame.
                m_listFrame.main(input);

                // The back key leaves through step 3 in every state, passing m_callbl to the
                // caller.
                if (input.isBackKey())
                {
                    if (m_branch)
                    {
                        m_callbl = true;
                    }
                    dni = 3;
                    return;
                }

                // The buttons are checked only while touch 0 is reported, and each one fires on
                // its touch release.
                if (input.isTouch(0))
                {
                    if (m_topbutton.isTouchUp(input))
                    {
                        // State 0 asks for confirmation of the new offer, and Yes moves to step
                        // 35.
                        if (m_state == 0)
                        {
                            // While OverStorage.isAll is true, a notice with its comment appears
                            // instead, and OK returns to step 2. States 7 and 8 use the same
                            // guard.
                            if (OverStorage.isAll())
                            {
																m_caution = CautionObject.createCheckBoxObject(delegate()
																{
																	m_caution = null;
																	dni = 2;
																}, OverStorage.comment_all);
																dni = 30;
                                return;
                            }
                            setCautionSingle4("トレード実行しますか？", 35);
                            dni = 30;
                        }
                        else if (m_state == 7)
                        {
                            if (OverStorage.isAll())
                            {
																m_caution = CautionObject.createCheckBoxObject(delegate()
																{
																	m_caution = null;
																	dni = 2;
																}, OverStorage.comment_all);
																dni = 30;
                                return;
                            }
                            // If no item of the player's has been chosen yet, a TradeSelect scene
                            // opens on top. Its callback fills slot 0 unless it returns "0", moves
                            // that card to y 360, and puts the top button back on the 34/35
                            // sequence. The next top touch then sends the reply.
                            if (m_confirmationObj[0] == null)
                            {
                                TradeSelect clas = new TradeSelect(m_manager, m_branch);

                                clas.setCallBack(delegate(string itemid)
                                {
                                    if(itemid != "0")
                                    {
                                        createObject_item_id(itemid);
                                        m_confirmationObj[0].m_pos = new Vector2(50f, 360f);
                                        m_buttonAnimObj[0].ChangeSeq(34);
                                        m_topbutton.noTouchIndex = 34;
                                        m_topbutton.onTouchIndex = 35;
                                    }
                                });
                                m_manager.addSubScene(clas);
                            }
                            else
                            {
                                // dni 99 parks the step machine while tradeReplyAccess runs, and
                                // its callbacks choose the next step.
                                dni = 99;
                                tradeReplyAccess();
                                if (m_branch)
                                {
                                    m_callbl = true;
                                }
                            }
                        }
                        else if (m_state == 8)
                        {
                            if (OverStorage.isAll())
                            {
																m_caution = CautionObject.createCheckBoxObject(delegate()
																{
																	m_caution = null;
																	dni = 2;
																}, OverStorage.comment_all);
																dni = 30;
                                return;
                            }
                            // Local check against the completed-trade counts shown in the header.
                            // For example, with m_tradeNum 5 of 5 an OK dialog returns to step 2.
                            // Otherwise the server count is checked again in
                            // createLoadTradeNumThread2 before completing.
                            if (TradeCommonData.m_tradeNum >= TradeCommonData.m_tradeNumMax)
                            {
                                setCautionSingle3("１日にできるトレード成立回数を超えています。\n翌朝以降に再度確認してください。", 2);
                                dni = 30;
                                return;
                            }
                            else
                            {
                                setCautionSingle4("トレードガイドラインを了承した上で、\nこのトレードを成立させて本当によろしいですか？", 40);
                                dni = 30;
                            }
                        }
														else if(m_state == 1)
														{
															dni = 99;
															tradeDeleteAccess();
															if(m_branch)
															{
																m_callbl = true;
															}
														}
					else if(m_state == 2)
					{
							dni = 99;
							tradeDenialAccess();
							if(m_branch)
							{
								m_callbl = true;
							}
					}
                    }
                    else if (m_middlebutton.isTouchUp(m_input)) // 中央
                    {
                        // The middle button is drawn only in states 7 and 8. A touch in state 0
                        // returns here, and states 1 and 2 have no branch, so it does nothing.
                        if (m_state == 0)
                        {
                            return;
                        }
                        else if (m_state == 7)
                        {
					    			tradeDenialAccess();
                            if (m_branch)
                            {
                                m_callbl = true;
                            }
                            dni = 3;
                        }
                        else if (m_state == 8)
                        {
                            tradeDeleteAccess();
                            if (m_branch)
                            {
                                m_callbl = true;
				    }
                            dni = 3;
                        }
                    }
                    else if (m_returnbutton.isTouchUp(m_input)) // 戻る
                    {
                        if (m_branch)
                        {
                            m_callbl = true;
                        }
                        dni = 3;
                    }
                }
				break;
            // Notifies the caller, and step 4 pops this scene on the next frame.
            case 3:
                ListUpDateCall(m_callbl);
                dni++;
                break;

            case 4:
				m_manager.popScene(1);
                break;
            case 5:
				m_manager.popScene(3);
                break;
            // Opens the detail panel for the card at m_selectNo once the touch effect has
            // finished.
            case 9:
                
                    // A card with a real id is one of the player's own items, so its type is found
                    // from save data. The checks are not exclusive, so a later match wins: chara
                    // over ship over unit. Op and item ids keep INDEX_UNIT.
                    if (m_confirmationObj[m_selectNo].m_item_id != "0")
                    {
                        DetaileObject3.DATATYPE datatype = DetaileObject3.DATATYPE.INDEX_UNIT;

                        if (GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_confirmationObj[m_selectNo].m_item_id) != null)
                        {
                            datatype = DetaileObject3.DATATYPE.INDEX_UNIT;
                        }
                        if (GlobalDatas.m_userdata.searchItemIDShipSaveData(m_confirmationObj[m_selectNo].m_item_id) != null)
                        {
                            datatype = DetaileObject3.DATATYPE.INDEX_WARSHIP;
                        }
                        if (GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_confirmationObj[m_selectNo].m_item_id) != null)
                        {
                            datatype = DetaileObject3.DATATYPE.INDEX_CHARA;
                        }

                        m_detaileObj3 = DetaileObject3.createObject(new Vector3(0f, 0f, 0f), DetaileObject3.START.SLIDE_RIGHT,
                                                               datatype, m_confirmationObj[m_selectNo].m_item_id,
                                                               DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END,
                                                               null,
                                                               null,
                                                               delegate(){
                                                                    // The panel's close callback forces its exit, and
                                                                    // step 10 then sees endCheck.
                                                                    m_detaileObj3.exitForcing();
                                                               },0);
                    }
                    else
                    {
                        // Cards built from server data have the id "0", so the type comes from the
                        // present data's code (1 unit, 2 ship, 3 chara), with m_cord_id and the
                        // level, exp and cap passed through. Codes 4 and 5 keep INDEX_UNIT.
                        DetaileObject3.DATATYPE datatype = DetaileObject3.DATATYPE.INDEX_UNIT;

                        if (m_confirmationObj[m_selectNo].m_presentData.m_type == 1)
                        {
                            datatype = DetaileObject3.DATATYPE.ID_UNIT;
                        }
                        if (m_confirmationObj[m_selectNo].m_presentData.m_type == 2)
                        {
                            datatype = DetaileObject3.DATATYPE.ID_WARSHIP;
                        }
                        if (m_confirmationObj[m_selectNo].m_presentData.m_type == 3)
                        {
                            datatype = DetaileObject3.DATATYPE.ID_CHARA;
                        }


                        m_detaileObj3 = DetaileObject3.createObject(new Vector3(0f, 0f, 0f), DetaileObject3.START.SLIDE_RIGHT,
                                                              datatype, m_confirmationObj[m_selectNo].m_presentData.m_cord_id.ToString(),
                                                              DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END,
                                                              null,
                                                              null,
                                                              delegate()
                                                              {
                                                                  m_detaileObj3.exitForcing();
                                                              }, 0, m_confirmationObj[m_selectNo].m_presentData.m_lv, m_confirmationObj[m_selectNo].m_presentData.m_exp, m_confirmationObj[m_selectNo].m_presentData.m_level_cap);
                    }
                dni = 10;
                break;
            case 10:
				// The panel runs every frame until endCheck, then control returns to step 2. The
				// list receives no input while the panel is open.
				if (m_detaileObj3 == null)
				{
					break;
				}

				m_detaileObj3.exec(input, false);
				if (m_detaileObj3.endCheck())
				{
					m_detaileObj3 = null;
					dni = 2;
				}
                break;
            // The caution's own button callbacks move dni to the next step.
            case 30:
				if (m_caution != null)
				{
					m_caution.main(input);
				}
                break;
	    // Reached from the Yes button of the state 0 confirmation.
	    case 35:
		    dni = 99;
                tradeRequestAccess();
                if(m_branch)
                {
                    m_callbl = true;
                }
                else
                {
                    m_callbl = true;
                }
					break;
            // Reached from the Yes button of the state 8 confirmation.
            case 40:
					dni = 99;
                tradeCompleteAccess();
                if(m_branch)
                {
                    m_callbl = true;
                }
		    break;
			default:
				break;
		}

        // The button sprites animate on every mainFunc call, whatever the step.
        foreach (SpriteAnimeObject anim in m_buttonAnimObj)
        {
            if (anim != null)
            {
                anim.Update();
            }
        }
	}

	/// <summary>
	/// The caution is drawn after the screen so that it appears on top. Nothing is drawn until
	/// initFunc has set m_draw.
	/// </summary>
	public override void draw()
	{
		if (m_draw != null)
		{
			m_draw();
			if (m_caution != null)
			{
				m_caution.draw();
			}
		}
	}

	/// <summary>
	/// Draws the background, headers, trade counters, list, buttons and, when open, the detail
	/// panel with its dark overlay.
	/// </summary>
	private void drawFunc()
	{
        IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_trade.png", 0f, 0f, 720, 480, 10f, IRes.Math.Matrix44.createTranslate(0f, 0f, 0f), 0.5f, 0.5f, 0.5f,
			 1f, 0, 0, 1f, 1f);
		m_head_00.Draw();
		m_head_01.Draw();
                // Each counter is drawn twice: a black shadow one pixel right and down, then white
                // text. The count turns red once it reaches its maximum, for example 3／3.
                IRes2DManager.drawText(411f, 13f, 0f, TextAnchor.UpperLeft,new IResFontSystem.IResStringData[] { IResFontSystem.IResStringData.createObject("申請数 ", 1f, Color.black), IResFontSystem.IResStringData.createObject(TradeCommonData.m_tradeSendNum + "／" + TradeCommonData.m_tradeSendNumMax, 1f, Color.black) });
                IRes2DManager.drawText(410f, 12f, 0f, TextAnchor.UpperLeft,new IResFontSystem.IResStringData[] { IResFontSystem.IResStringData.createObject("申請数 ", 1f, Color.white), IResFontSystem.IResStringData.createObject(TradeCommonData.m_tradeSendNum + "／" + TradeCommonData.m_tradeSendNumMax, 1f, TradeCommonData.m_tradeSendNum >= TradeCommonData.m_tradeSendNumMax ? Color.red : Color.white) });
                IRes2DManager.drawText(581f, 13f, 0f, TextAnchor.UpperLeft,new IResFontSystem.IResStringData[] { IResFontSystem.IResStringData.createObject("成立数 ", 1f, Color.black), IResFontSystem.IResStringData.createObject(TradeCommonData.m_tradeNum + "／" + TradeCommonData.m_tradeNumMax, 1f, Color.black) });
                IRes2DManager.drawText(580f, 12f, 0f, TextAnchor.UpperLeft,new IResFontSystem.IResStringData[] { IResFontSystem.IResStringData.createObject("成立数 ", 1f, Color.white), IResFontSystem.IResStringData.createObject(TradeCommonData.m_tradeNum + "／" + TradeCommonData.m_tradeNumMax, 1f, TradeCommonData.m_tradeNum >= TradeCommonData.m_tradeNumMax ? Color.red : Color.white) });
        m_listFrame.draw();

		m_buttonAnimObj[0].Draw();
        // The middle button sprite appears only in states 7 and 8 and other values outside 0, 1
        // and 2, matching the states where it has an action.
        if (m_state != 0 && m_state != 1 && m_state != 2)
        {
            m_buttonAnimObj[1].Draw();
        }
		m_buttonAnimObj[2].Draw();

		// Before the panel, the text buffer is flushed and the depth is cleared, and a 75% black
		// sprite covers the screen so the panel sits above everything else.
		if (m_detaileObj3 != null)
		{
			// テキストバッファをAlpha値でのソートに転送
			IRes2DManager.textBufferDraw();

			// 深度のｸﾘｱ
			IRes2DManager.clearDepth(0f, 0f, 720f, 480f, 100.0f);

			// 上画面に黒い画像をDepth=0.0で出力する
			IRes2DManager.drawSprite(""
				, 0f, 0f, 720f, 480f, 0.0f, 0f, 0f, 0f, 0.75f
				, 0f, 0f, 1.0f, 1.0f);

			//情報ウィンドウ表示
			m_detaileObj3.draw(); 
		}
	}

	public override void restart()
	{
	}

	public override void exit()
	{
	}
	public override bool isDrawEN()
	{
		return false;
	}
    public override bool isDrawGuide()
    {
        return false;
    }

    /// <summary>
    /// Card touch handler called by m_listFrame. The first card released wins because of the break.
    /// Both branches do the same thing: they start touch effect sequence 37 at the card position
    /// plus (24,106), remember the index and set step 9. It always returns 0.
    /// </summary>
    public int listMain(IResInput m_input)
    {
        for (int i = 0; i < 2; i++)
        {
            if (m_confirmationObj[i] != null)
            {
                if (m_confirmationObj[i].m_button.isTouchUp(m_input))
                {
                    if (m_confirmationObj[i].m_item_id != "0")
                    {
                        m_touch_button_anim = new SpriteAnimeObject();
                        m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
                        m_touch_button_anim.ChangeSeq(37);
                        m_touch_button_anim.m_pos.Set(m_confirmationObj[i].m_pos.x + 24f, m_confirmationObj[i].m_pos.y + 106f, 0);
                        m_selectNo = i;
                        dni = 9;
                    }
                    else
                    {
                        m_touch_button_anim = new SpriteAnimeObject();
                        m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
                        m_touch_button_anim.ChangeSeq(37);

                        m_touch_button_anim.m_pos.Set(m_confirmationObj[i].m_pos.x + 24f, m_confirmationObj[i].m_pos.y + 106f, 0);
                        m_selectNo = i;
                        dni = 9;
                    }
                    break;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Lays out the list content under the current scroll. State 0 shows the player's card at y 50
    /// and the notice at y 290. The other states need m_friendInfo and show the friend's card
    /// first, then the player's card from y 290 and, in states 7 and 8, the notice from y 530.
    /// Every label text is drawn twice to give a shadow.
    /// </summary>
    public void listDraw(IRes.Math.Vector3 scroll)
    {
        if (m_guideObj != null)
        {
            m_guideObj.draw(scroll.x);
        }
        if (m_state == 0)
        {

            m_label_yellow.m_pos = new Vector3(0f, 50f, 0f);
            m_label_yellow.Update();
            m_label_yellow.Draw();
            IRes2DManager.drawText("自分のトレード品", 314f, 50f + 8f, 1f
                    		, new Color(0f, 0f, 0f), 12f, 12f
				    , TextAnchor.UpperCenter);
            IRes2DManager.drawText("自分のトレード品", 312f, 50f + 6f, 1f
                    		, new Color(1f, 1f, 1f), 12f, 12f
				    , TextAnchor.UpperCenter);
            if (m_confirmationObj[0] != null)
            {
                m_confirmationObj[0].update();
                m_confirmationObj[0].draw();
            }

            m_label_green.m_pos = new Vector3(0f, 290f, 0f);
            m_label_green.Update();
            m_label_green.Draw();
            IRes2DManager.drawText("トレードご利用のお客さまへ", 312f, 298f, 1f
                    		, new Color(0f, 0f, 0f), 12f, 12f
				    , TextAnchor.UpperCenter);
            IRes2DManager.drawText("トレードご利用のお客さまへ", 310f, 296f, 1f
                    		, new Color(1f, 1f, 1f), 12f, 12f
				    , TextAnchor.UpperCenter);
            IRes2DManager.drawText("●ゲーム内のアイテムなどを実際のお金で売買する\n"
                + "ＲＭＴ関連行為は、利用規約の禁止行為に該当します。\n"
                + "●ＲＭＴ関連行為調査のため、一時的に利用制限\n"
                + "処置をとる場合があります。\n"
                + "●トラブル防止のため、金品や他のサービスのデータ\n"
                + "など、「ＧＧＥＮＥＲＡＴＩＯＮ ＦＲＯＮＴＩＥＲ」\n"
                + "外のものをトレードの条件にすることは禁止します。 ", 7f, 340f, 1f
                    		, new Color(0f, 0f, 0f), 12f, 12f, TextAnchor.UpperLeft);
            IRes2DManager.drawText("●ゲーム内のアイテムなどを実際のお金で売買する\n"
                + "ＲＭＴ関連行為は、利用規約の禁止行為に該当します。\n"
                + "●ＲＭＴ関連行為調査のため、一時的に利用制限\n"
                + "処置をとる場合があります。\n"
                + "●トラブル防止のため、金品や他のサービスのデータ\n"
                + "など、「ＧＧＥＮＥＲＡＴＩＯＮ ＦＲＯＮＴＩＥＲ」\n"
                + "外のものをトレードの条件にすることは禁止します。 ", 5f, 340f-2, 1f
                    		, new Color(1f, 1f, 1f), 12f, 12f, TextAnchor.UpperLeft);
        }
        else
        {
            if (m_friendInfo != null)
            {
                m_label_blue.m_pos = new Vector3(0f, 50f, 0f);
                m_label_blue.Update();
                m_label_blue.Draw();

                // The name text width is capped at 610 and passed as the draw width, so a long
                // friend name is fitted into the label.
                float nameWidth = IRes2DManager.getStringSafeSize_Width(m_friendInfo.name+"さんのトレード品",12f , 610f);

                IRes2DManager.drawText(m_friendInfo.name + "さんのトレード品", 312f, 50f + 8f, 1f
                            , new Color(0f, 0f, 0f), nameWidth, 12f
                , TextAnchor.UpperCenter);
                IRes2DManager.drawText(m_friendInfo.name + "さんのトレード品", 310f, 50f + 6f, 1f
                            , new Color(1f, 1f, 1f), nameWidth, 12f
                            , TextAnchor.UpperCenter);

            if (m_confirmationObj[1] != null)
            {
                m_confirmationObj[1].update();
                m_confirmationObj[1].draw();

                // In state 7 the reply-wait sprite at y 240 marks the player's side while no
                // request runs.
                if (m_state == 7 )
                {
                    if (!m_connect)
                    {
                        m_reply_wait.m_pos = new Vector3(0f, 240f, 0f);
                        m_reply_wait.Update();
                        m_reply_wait.Draw();
                    }
                    m_label_yellow.m_pos = new Vector3(0f, 290f, 0f);
                    m_label_yellow.Update();
                    m_label_yellow.Draw();
                    IRes2DManager.drawText("自分のトレード品", 312f, 298f, 1f
                                , new Color(0f, 0f, 0f), 12f, 12f
                    , TextAnchor.UpperCenter);
                    IRes2DManager.drawText("自分のトレード品", 310f, 296f, 1f
                                , new Color(1f, 1f, 1f), 12f, 12f
                                , TextAnchor.UpperCenter);

                    m_label_green.m_pos = new Vector3(0f, 530f, 0f);
                    m_label_green.Update();
                    m_label_green.Draw();
                    IRes2DManager.drawText("トレードご利用のお客さまへ", 312f, 538f, 1f
                                    		, new Color(0f, 0f, 0f), 12f, 12f
				    , TextAnchor.UpperCenter);
                    IRes2DManager.drawText("トレードご利用のお客さまへ", 310f, 536f, 1f
                                    		, new Color(1f, 1f, 1f), 12f, 12f
				    , TextAnchor.UpperCenter);
                    IRes2DManager.drawText("●ゲーム内のアイテムなどを実際のお金で売買する\n"
                                + "ＲＭＴ関連行為は、利用規約の禁止行為に該当します。\n"
                                + "●ＲＭＴ関連行為調査のため、一時的に利用制限\n"
                                + "処置をとる場合があります。\n"
                                + "●トラブル防止のため、金品や他のサービスのデータ\n"
                                + "など、「ＧＧＥＮＥＲＡＴＩＯＮ ＦＲＯＮＴＩＥＲ」\n"
                                + "外のものをトレードの条件にすることは禁止します。 ", 7f, 580f, 1f
                                    		, new Color(0f, 0f, 0f), 12f, 12f, TextAnchor.UpperLeft);
                    IRes2DManager.drawText("●ゲーム内のアイテムなどを実際のお金で売買する\n"
                                + "ＲＭＴ関連行為は、利用規約の禁止行為に該当します。\n"
                                + "●ＲＭＴ関連行為調査のため、一時的に利用制限\n"
                                + "処置をとる場合があります。\n"
                                + "●トラブル防止のため、金品や他のサービスのデータ\n"
                                + "など、「ＧＧＥＮＥＲＡＴＩＯＮ ＦＲＯＮＴＩＥＲ」\n"
                                + "外のものをトレードの条件にすることは禁止します。 ", 5f, 580 - 2, 1f
                                    		, new Color(1f, 1f, 1f), 12f, 12f, TextAnchor.UpperLeft);
                }
            }
            else if (m_confirmationObj[0] != null)
            {
                if (!m_connect)
                {
                    m_reply_wait.m_pos = new Vector3(0f, 0f, 0f);
                    m_reply_wait.Update();
                    m_reply_wait.Draw();
                }
            }
            if (m_confirmationObj[0] != null)
            {
                m_label_yellow.m_pos = new Vector3(0f, 290f, 0f);
                m_label_yellow.Update();
                m_label_yellow.Draw();
                IRes2DManager.drawText("自分のトレード品", 312f, 298f, 1f
                                    , new Color(0f, 0f, 0f), 12f, 12f
                    , TextAnchor.UpperCenter);
                    IRes2DManager.drawText("自分のトレード品", 310f, 296f, 1f
                                    , new Color(1f, 1f, 1f), 12f, 12f
                                    , TextAnchor.UpperCenter);
                m_confirmationObj[0].update();
                m_confirmationObj[0].draw();
                if (m_state == 8 || m_state == 7)
                {
                    m_label_green.m_pos = new Vector3(0f, 530f, 0f);
                    m_label_green.Update();
                    m_label_green.Draw();
                    IRes2DManager.drawText("トレードご利用のお客さまへ", 312f, 538f, 1f
                                            		, new Color(0f, 0f, 0f), 12f, 12f
				    , TextAnchor.UpperCenter);
                    IRes2DManager.drawText("トレードご利用のお客さまへ", 310f, 536f, 1f
                                            		, new Color(1f, 1f, 1f), 12f, 12f
				    , TextAnchor.UpperCenter);
                    IRes2DManager.drawText("●ゲーム内のアイテムなどを実際のお金で売買する\n"
                                + "ＲＭＴ関連行為は、利用規約の禁止行為に該当します。\n"
                                + "●ＲＭＴ関連行為調査のため、一時的に利用制限\n"
                                + "処置をとる場合があります。\n"
                                + "●トラブル防止のため、金品や他のサービスのデータ\n"
                                + "など、「ＧＧＥＮＥＲＡＴＩＯＮ ＦＲＯＮＴＩＥＲ」\n"
                                + "外のものをトレードの条件にすることは禁止します。 ", 7f, 580f, 1f
                                            		, new Color(0f, 0f, 0f), 12f, 12f, TextAnchor.UpperLeft);
                    IRes2DManager.drawText("●ゲーム内のアイテムなどを実際のお金で売買する\n"
                                + "ＲＭＴ関連行為は、利用規約の禁止行為に該当します。\n"
                                + "●ＲＭＴ関連行為調査のため、一時的に利用制限\n"
                                + "処置をとる場合があります。\n"
                                + "●トラブル防止のため、金品や他のサービスのデータ\n"
                                + "など、「ＧＧＥＮＥＲＡＴＩＯＮ ＦＲＯＮＴＩＥＲ」\n"
                                + "外のものをトレードの条件にすることは禁止します。 ", 5f, 580 - 2, 1f
                                            		, new Color(1f, 1f, 1f), 12f, 12f, TextAnchor.UpperLeft);

                }
            }
            }
            else
            {
                // Without friend info, the method returns here, before the touch effect is drawn.
                return;
            }
		}

        // The touch effect is drawn last so it appears over the cards.
        if (m_touch_button_anim != null)
        {
            m_touch_button_anim.Update();
            m_touch_button_anim.Draw();
        }
    }

    /// <summary>
    /// Registers the listener that ListUpDateCall will notify when the screen closes.
    /// </summary>
    public void setCallBack(Callback call)
    {
        m_callFlag = call;
    }

    public void ListUpDateCall(bool bl)
    {
        if (m_callFlag != null)
        {
            m_callFlag(bl);
        }
    }
    /// <summary>
    /// Loads both cards for a non-zero state. With the dummy trade connection, random cards fill
    /// slot 1 in states 7, 8 and 2 and slot 0 in states 8, 1 and 2, and no request is sent.
    /// Otherwise m_connect is set and a ticket fetch starts together with get_trade_detail.
    /// </summary>
    private void tradeDetaileAccess()
    {
        if (NetworkSetting.IS_DUMMY_CONNECT_TRADE)
        {
					m_confirmationObj[0] = null;
					m_confirmationObj[1] = null;
            if(m_state == 7 || m_state == 8 || m_state ==2)
            {
    		    PresentsList.PresentData presentData2 = new PresentsList.PresentData();
	    	    presentData2.m_id = (1000 + GameParameter.getRandum(100)).ToString();
		        presentData2.m_lv = 1;
    		    // The type code is getRandum(5)+1 and is compared with 1 to 5 below; any other
    		    // value leaves charaid at 0. For a random r, a unit gets 30000001 + (r+1)*100, so
    		    // r 0 gives 30000101. An op gets 10000000 + r + 1.
    		    presentData2.m_type = (byte)(GameParameter.getRandum(5)+1);

                int charaid = 0;
                if (presentData2.m_type == 1)
                {
                    charaid = 30000001 + (((GameParameter.getRandum(10) + 1)) * 100);
                }
                if (presentData2.m_type == 2)
                {
                    charaid = 20000001 + (((GameParameter.getRandum(10) + 1)) * 100);
                }
                if (presentData2.m_type == 3)
                {
                    charaid = 40000001 + (((GameParameter.getRandum(10) + 1)) * 100);
                }
                if (presentData2.m_type == 4)
                {
                    charaid = 10000000 + ((GameParameter.getRandum(10) + 1));
                }
                if (presentData2.m_type == 5)
                {
                    charaid = 80000001 + (((GameParameter.getRandum(10) + 1)) * 100);
                }
                presentData2.m_cord_id = charaid;
                m_confirmationObj[1] = TradeConfirmationObject.createObject(presentData2, "0");
                m_confirmationObj[1].m_pos = new Vector2(50f, 120f);
            }
            if (m_state == 8 || m_state == 1 || m_state == 2)
            {
    		    PresentsList.PresentData presentData = new PresentsList.PresentData();
		        presentData.m_id = (1000 + GameParameter.getRandum(100)).ToString();
    		    presentData.m_lv = 1;
    		    presentData.m_type = (byte)(GameParameter.getRandum(5)+1);

                int charaid = 0;
                if (presentData.m_type == 1)
                {
                    charaid = 30000001 + (((GameParameter.getRandum(10) + 1)) * 100);
                }
                if (presentData.m_type == 2)
                {
                    charaid = 20000001 + (((GameParameter.getRandum(10) + 1)) * 100);
                }
                if (presentData.m_type == 3)
                {
                    charaid = 40000001 + (((GameParameter.getRandum(10) + 1)) * 100);
                }
                if (presentData.m_type == 4)
                {
                    charaid = 10000000 + ((GameParameter.getRandum(10) + 1));
                }
                if (presentData.m_type == 5)
                {
                    charaid = 80000001 + (((GameParameter.getRandum(10) + 1)) * 100);
                }
                presentData.m_cord_id = charaid;
                m_confirmationObj[0] = TradeConfirmationObject.createObject(presentData, "0");
                m_confirmationObj[0].m_pos = new Vector2(50f, 360f);
            }
			return;
        }
        // On the live path, both the ticket callback and the detail callbacks clear m_connect.
        m_connect = true;
        m_manager.connectStart(new NetworkThreadObject[] {
						LocalSaveData.createGetTicketThread(m_manager,
							NetworkSetting.IS_DUMMY_CONNECT_TRADE,
							delegate() {
								m_connect = false;
							}),
						createLoadCardDetaileThread(NetworkSetting.IS_DUMMY_CONNECT_TRADE),
				});
    }

    /// <summary>
    /// Builds the get_trade_detail request for m_controlIndex. Its success callback rebuilds both
    /// slots from the first application and reply entries, then deletes the ticket and clears
    /// m_connect. The error callback does the same cleanup without changing the cards.
    /// </summary>
    private NetworkThreadObject createLoadCardDetaileThread(bool dummy = true)
    {

        return new NetworkThreadObject(
			delegate() {
				return new PrilaLio.GameConnectProt.get_trade_detail_Q {
					user_id = (int)GlobalDatas.m_userdata.m_userID,
					admin_id = m_controlIndex,
				};
			},
			m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r) {
				if(r == null) {
					return;
				}
				var p = (PrilaLio.GameConnectProt.get_trade_detail_R)r;
				if(p.success == 0) {
					return;
				}
                        // An application entry with id "0" and card_id 0 means the trade was not
                        // found. An OK dialog of type 0 then notifies the caller and pops this
                        // scene.
                        if (p.application_cord[0].id == "0" && p.application_cord[0].card_id == 0)
                        {
							LocalSaveData.deleteTicketID();
							m_connect = false;
							setCautionSingle2("以下の原因でトレードデータが見つかりませんでした。\n・フレンドが削除された。\n・トレードがキャンセルされた。\n・既にフレンドから返信があった。", 0);
							dni = 30;

                            return;
                        }
                        
							m_confirmationObj[0] = null;
							m_confirmationObj[1] = null;
                        // In states 8 and 1 the application is the player's side (slot 0, y 360)
                        // and the reply is the friend's (slot 1, y 120). Other states swap the
                        // two. A side whose card_id is 0 leaves its slot null.
                        if (m_state == 8 || m_state == 1)
                        {
                            m_confirmationObj[0] = TradeConfirmationObject.createObject(PresentsList.PresentData.createObject(p.application_cord[0]), "0");

                            if (p.application_cord[0].card_id != 0)
                            {
                                m_confirmationObj[0].m_pos = new Vector2(50f, 360f);
                            }
                            else
                            {
                                m_confirmationObj[0] = null;
                            }

                            m_confirmationObj[1] = TradeConfirmationObject.createObject(PresentsList.PresentData.createObject(p.reply_cord[0]), "0");
                            if (p.reply_cord[0].card_id != 0)
                            {
                                m_confirmationObj[1].m_pos = new Vector2(50f, 120f);
                            }
                            else
                            {
                                m_confirmationObj[1] = null;
                            }
                        }

						else
                        {
                            m_confirmationObj[1] = TradeConfirmationObject.createObject(PresentsList.PresentData.createObject(p.application_cord[0]), "0");

                            if (p.application_cord[0].card_id != 0)
                            {
                                m_confirmationObj[1].m_pos = new Vector2(50f, 120f);
                            }
                            else
                            {
                                m_confirmationObj[1] = null;
                            }

                          m_confirmationObj[0] = TradeConfirmationObject.createObject(PresentsList.PresentData.createObject(p.reply_cord[0]), "0");
                            if (p.reply_cord[0].card_id != 0)
                            {
                                m_confirmationObj[0].m_pos = new Vector2(50f, 360f);
                            }
                            else
                            {
                                m_confirmationObj[0] = null;
                            }
                        }

                        LocalSaveData.deleteTicketID();
                        m_connect = false;
				}),
					m_manager.createErrorCall(delegate() {
							LocalSaveData.deleteTicketID();
						m_connect = false;
					}),
			dummy);
    }

		/// <summary>
		/// Starts the new-offer chain: a ticket fetch and a friend check. A found friend adds the
		/// trade count thread, and room to send adds the trade request itself. The dummy connection
		/// goes straight to step 3.
		/// </summary>
		private void tradeRequestAccess()
		{
			if (NetworkSetting.IS_DUMMY_CONNECT_TRADE)
			{
				m_connect = false;
				dni = 3;
				return;
			}
			m_connect = true;
			m_manager.connectStart(new NetworkThreadObject[] {
			LocalSaveData.createGetTicketThread(m_manager,
			NetworkSetting.IS_DUMMY_CONNECT_TRADE,
			delegate() {
			m_connect = false;
			}),
			createFriendCheckThread(NetworkSetting.IS_DUMMY_CONNECT_TRADE),
			});
		}

		/// <summary>
		/// The type code is fixed when the thread is built, by checking m_item_id against unit,
		/// ship, chara, op and item data in that order; it is 0 if none match. The request carries
		/// the ticket, the friend's id, the type and the item id. The error callback deletes the
		/// ticket and returns to step 2.
		/// </summary>
		private NetworkThreadObject createLoadRequestThread(bool dummy = true)
		{
            int type = 0;
			if (GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_item_id) != null)
			{
				type = 1;
			}
			else if (GlobalDatas.m_userdata.searchItemIDShipSaveData(m_item_id) != null)
			{
				type = 2;
			}
			else if (GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_item_id) != null)
			{
				type = 3;
			}
			else if (GlobalDatas.m_userdata.searchItemIDOpSaveData(m_item_id) != null)
			{
				type = 4;
			}
			else if (GlobalDatas.m_userdata.searchItemIDItemSaveData(int.Parse(m_item_id)) != null)
			{
				type = 5;
			}


			return new NetworkThreadObject(
			delegate() {
			return new PrilaLio.GameConnectProt.trade_Q {
				user_id = (int)GlobalDatas.m_userdata.m_userID,
				ticket_id = LocalSaveData.getTicketID(),
				friend_id = m_friendInfo.user_id,
				type = (byte)type,
				user_item_id = m_item_id,

			};
			},
			m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r) {
			if (r == null)
			{
				return;
			}
			var p = (PrilaLio.GameConnectProt.trade_R)r;
			if (p.success == 0)
			{
				return;
			}
			// After a successful send, the unit, chara and ship locks on the offered id are
			// released unless the id is "-1".
			if (m_item_id != "-1")
			{
				GlobalDatas.m_userdata.lock_release_ms(m_item_id);
			}
			if (m_item_id != "-1")
			{
				GlobalDatas.m_userdata.lock_release_char(m_item_id);
			}
			if (m_item_id != "-1")
			{
				GlobalDatas.m_userdata.lock_release_ship(m_item_id);
			}
			// The ticket is deleted and step 3 is set before the log entry is written, so the
			// screen closes on the next unblocked frame.
			LocalSaveData.deleteTicketID();
			m_connect = false;
			dni = 3;

            // Records the offered item's id, level where it has one, action code 4 and the current
            // time in the log for its type, then saves that log file.
            int itemid = 0;
            short itemlv = 0;
     		if (type == 1)
			{
				if (GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_item_id) != null)
				{
				    itemid = GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_item_id).id;
				    itemlv = GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_item_id).level;

    				LogManager.setLog(LogManager.TYPE.MS, itemid, itemlv, 4, GameParameter.getTimeNow_string());
                    LogManager.save_file(LogManager.TYPE.MS);
				}
			}
            if(type == 2)
            {
				if (GlobalDatas.m_userdata.searchItemIDShipSaveData(m_item_id) != null)
				{
				    itemid = GlobalDatas.m_userdata.searchItemIDShipSaveData(m_item_id).id;
				    itemlv = GlobalDatas.m_userdata.searchItemIDShipSaveData(m_item_id).level;

    				LogManager.setLog(LogManager.TYPE.SHIP, itemid, itemlv, 4, GameParameter.getTimeNow_string());
                    LogManager.save_file(LogManager.TYPE.SHIP);
				}
            }
            if(type == 3)
            {
				if (GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_item_id) != null)
				{
				    itemid = GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_item_id).id;
				    itemlv = GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_item_id).level;

    				LogManager.setLog(LogManager.TYPE.CHAR, itemid, itemlv, 4, GameParameter.getTimeNow_string());
                    LogManager.save_file(LogManager.TYPE.CHAR);
				}

            }
			    if (type == 4)
			    {
				    if (GlobalDatas.m_userdata.searchItemIDOpSaveData(m_item_id) != null)
				    {
				        itemid = GlobalDatas.m_userdata.searchItemIDOpSaveData(m_item_id).id;

    				    LogManager.setLog(LogManager.TYPE.OP, itemid, 0, 4, GameParameter.getTimeNow_string());
                        LogManager.save_file(LogManager.TYPE.OP);
				    }
			    }
			    if (type == 5)
			    {
				    if (GlobalDatas.m_userdata.searchItemIDItemSaveData(int.Parse(m_item_id)) != null)
				    {
				        itemid = GlobalDatas.m_userdata.searchItemIDItemSaveData(int.Parse(m_item_id)).id;

					    LogManager.setLog(LogManager.TYPE.ITEM, itemid, 0, 4, GameParameter.getTimeNow_string());
                    LogManager.save_file(LogManager.TYPE.ITEM);
				    }
			    }
			}),
			m_manager.createErrorCall(delegate() {
				LocalSaveData.deleteTicketID();
			m_connect = false;
			dni = 2;
			}),
			dummy);
		}
		/// <summary>
		/// Starts the completion chain: a ticket fetch and createLoadTradeNumThread2, which adds
		/// the complete request only while trades remain today. The dummy connection goes straight
		/// to step 3.
		/// </summary>
		private void tradeCompleteAccess()
        {
			if (NetworkSetting.IS_DUMMY_CONNECT_TRADE)
			{
				m_connect = false;
				dni = 3;
				return;
			}
			m_connect = true;
			m_manager.connectStart(new NetworkThreadObject[] {
			LocalSaveData.createGetTicketThread(m_manager,
			NetworkSetting.IS_DUMMY_CONNECT_TRADE,
			delegate() {
			m_connect = false;
			}),
				createLoadTradeNumThread2(NetworkSetting.IS_DUMMY_CONNECT_TRADE),
        });
        }

		/// <summary>
		/// Sends trade_complete for m_controlIndex. A null reply, or success 0 or 2, returns to
		/// step 2 without a message. Success 3 shows an already-cancelled notice that pops the
		/// scene. Any other result goes to step 3. A connection error shows a notice and also pops
		/// the scene.
		/// </summary>
		private NetworkThreadObject createLoadCompleteThread(bool dummy = true)
		{
			return new NetworkThreadObject(
				delegate() {
				return new PrilaLio.GameConnectProt.trade_complete_Q {
						user_id = (int)GlobalDatas.m_userdata.m_userID,
						ticket_id = LocalSaveData.getTicketID(),
						admin_id = m_controlIndex
				};
				},
				m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r) {
				if (r == null)
                        {
				LocalSaveData.deleteTicketID();
					m_connect = false;
				dni = 2;
				return;
				}
				var p = (PrilaLio.GameConnectProt.trade_complete_R)r;
                        if (p.success == 0 || p.success == 2)
                        {
				LocalSaveData.deleteTicketID();
			m_connect = false;
				dni = 2;
				return;
                    }
				if(p.success == 3)
                    {
				LocalSaveData.deleteTicketID();
					m_connect = false;
				setCautionSingle2("このトレードは既にキャンセルされました。", 0);
				dni = 30;
				return;
                }
				
				LocalSaveData.deleteTicketID();
				m_connect = false;
				dni = 3;
				}),
				m_manager.createErrorCall(delegate() {
				LocalSaveData.deleteTicketID();
				m_connect = false;
				setCautionSingle2("フレンドが削除されたか\nトレードがキャンセルされた可能性があります。", 0);
				dni = 30;
				}),
				dummy);
		}
    /// <summary>
    /// Starts the reply chain: a ticket fetch plus trade_reply carrying the item the player picked.
    /// The dummy connection goes straight to step 3.
    /// </summary>
    private void tradeReplyAccess()
	{
        if (NetworkSetting.IS_DUMMY_CONNECT_TRADE)
        {
            m_connect = false;
            dni = 3;
            return;
        }
        m_connect = true;
        m_manager.connectStart(new NetworkThreadObject[] {
						LocalSaveData.createGetTicketThread(m_manager,
							NetworkSetting.IS_DUMMY_CONNECT_TRADE,
							delegate() {
								m_connect = false;
							}),
				createLoadReplyThread(NetworkSetting.IS_DUMMY_CONNECT_TRADE),
        });
    }

    /// <summary>
    /// Expects slot 0 to hold the player's chosen item; mainFunc checks this before calling. The
    /// type code is found the same way as in createLoadRequestThread. Success releases the item
    /// locks, logs the item with code 4 and goes to step 3. An error shows a notice that pops the
    /// scene.
    /// </summary>
    private NetworkThreadObject createLoadReplyThread(bool dummy = true)
    {
			int type = 0;
			if (GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_confirmationObj[0].m_item_id) != null)
			{
				type = 1;
			}
			else if (GlobalDatas.m_userdata.searchItemIDShipSaveData(m_confirmationObj[0].m_item_id) != null)
			{
				type = 2;
			}
			else if (GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_confirmationObj[0].m_item_id) != null)
			{
				type = 3;
			}
			else if (GlobalDatas.m_userdata.searchItemIDOpSaveData(m_confirmationObj[0].m_item_id) != null)
			{
				type = 4;
			}
			else if (GlobalDatas.m_userdata.searchItemIDItemSaveData(int.Parse(m_confirmationObj[0].m_item_id)) != null)
			{
				type = 5;
			}
        return new NetworkThreadObject(
			delegate() {
				return new PrilaLio.GameConnectProt.trade_reply_Q {
					user_id = (int)GlobalDatas.m_userdata.m_userID,
					ticket_id = LocalSaveData.getTicketID(),
					admin_id = m_controlIndex,
					type = (byte)type,
                            user_item_id = m_confirmationObj[0].m_item_id,
				};
			},
			m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r) {
				if (r == null)
				{
					return;
				}
				var p = (PrilaLio.GameConnectProt.trade_reply_R)r;
				if (p.success == 0)
				{
					return;
				}
				if (m_confirmationObj[0].m_item_id != "-1")
				{
					GlobalDatas.m_userdata.lock_release_ms(m_confirmationObj[0].m_item_id);
				}
				if (m_confirmationObj[0].m_item_id != "-1")
				{
					GlobalDatas.m_userdata.lock_release_char(m_confirmationObj[0].m_item_id);
				}
				if (m_confirmationObj[0].m_item_id != "-1")
				{
					GlobalDatas.m_userdata.lock_release_ship(m_confirmationObj[0].m_item_id);
				}
				LocalSaveData.deleteTicketID();
				m_connect = false;
				dni = 3;

            int itemid = 0;
            short itemlv = 0;
     		if (type == 1)
			{
				if (GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_confirmationObj[0].m_item_id) != null)
				{
				itemid = GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_confirmationObj[0].m_item_id).id;
				itemlv = GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_confirmationObj[0].m_item_id).level;

				LogManager.setLog(LogManager.TYPE.MS, itemid, itemlv, 4, GameParameter.getTimeNow_string());
				LogManager.save_file(LogManager.TYPE.MS);
				}
			}
            if (type == 2)
            {
				if (GlobalDatas.m_userdata.searchItemIDShipSaveData(m_confirmationObj[0].m_item_id) != null)
				{
				itemid = GlobalDatas.m_userdata.searchItemIDShipSaveData(m_confirmationObj[0].m_item_id).id;
				itemlv = GlobalDatas.m_userdata.searchItemIDShipSaveData(m_confirmationObj[0].m_item_id).level;

				LogManager.setLog(LogManager.TYPE.SHIP, itemid, itemlv, 4, GameParameter.getTimeNow_string());
				LogManager.save_file(LogManager.TYPE.SHIP);
				}
            }
            if (type == 3)
            {
				if (GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_confirmationObj[0].m_item_id) != null)
				{
				itemid = GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_confirmationObj[0].m_item_id).id;
				itemlv = GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_confirmationObj[0].m_item_id).level;

				LogManager.setLog(LogManager.TYPE.CHAR, itemid, itemlv, 4, GameParameter.getTimeNow_string());
				LogManager.save_file(LogManager.TYPE.CHAR);
				}

            }
			if (type == 4)
			{
				if (GlobalDatas.m_userdata.searchItemIDOpSaveData(m_confirmationObj[0].m_item_id) != null)
				{
				itemid = GlobalDatas.m_userdata.searchItemIDOpSaveData(m_confirmationObj[0].m_item_id).id;

				LogManager.setLog(LogManager.TYPE.OP, itemid, 0, 4, GameParameter.getTimeNow_string());
				LogManager.save_file(LogManager.TYPE.OP);
				}
			}
			if (type == 5)
			{
				if (GlobalDatas.m_userdata.searchItemIDItemSaveData(int.Parse(m_confirmationObj[0].m_item_id)) != null)
				{
				itemid = GlobalDatas.m_userdata.searchItemIDItemSaveData(int.Parse(m_confirmationObj[0].m_item_id)).id;;

				LogManager.setLog(LogManager.TYPE.ITEM, itemid, 0, 4, GameParameter.getTimeNow_string());
				LogManager.save_file(LogManager.TYPE.ITEM);
				}
			}

			}),
			m_manager.createErrorCall(delegate() {
				LocalSaveData.deleteTicketID();
				m_connect = false;
			setCautionSingle2("フレンドが削除されたか\nトレードがキャンセルされた可能性があります。", 0);
			dni = 30;
			}),
			dummy);
    }
    /// <summary>
    /// Starts the decline chain: a ticket fetch plus trade_cancel. The dummy connection goes
    /// straight to step 3.
    /// </summary>
    private void tradeDenialAccess()
	{
        if (NetworkSetting.IS_DUMMY_CONNECT_TRADE)
        {
            m_connect = false;
            dni = 3;
            return;
        }
        m_connect = true;
        m_manager.connectStart(new NetworkThreadObject[] {
						LocalSaveData.createGetTicketThread(m_manager,
							NetworkSetting.IS_DUMMY_CONNECT_TRADE,
							delegate() {
								m_connect = false;
							}),
						tradeDenialThread(NetworkSetting.IS_DUMMY_CONNECT_TRADE),
        });
    }
    /// <summary>
    /// Sends trade_cancel for m_controlIndex. Success deletes the ticket and goes to step 3. An
    /// error shows a notice that pops the scene.
    /// </summary>
    private NetworkThreadObject tradeDenialThread(bool dummy = true)
	{
        return new NetworkThreadObject(
			delegate() {
            return new PrilaLio.GameConnectProt.trade_cancel_Q {
					user_id = (int)GlobalDatas.m_userdata.m_userID,
                        ticket_id = LocalSaveData.getTicketID(),
                        admin_id = m_controlIndex
            };
			},
			m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r) {
                if (r == null)
						{
							return;
						}                            
            var p = (PrilaLio.GameConnectProt.trade_cancel_R)r;
				if (p.success == 0)
				{
					return;
				}
            LocalSaveData.deleteTicketID();
				m_connect = false;
                        dni = 3;

			}),
			m_manager.createErrorCall(delegate() {
				LocalSaveData.deleteTicketID();
					m_connect = false;
				setCautionSingle2("フレンドが削除されたか\nトレードがキャンセルされた可能性があります。", 0);
				dni = 30;
			}),
			dummy);
    }
	/// <summary>
	/// Starts the withdraw chain: a ticket fetch plus trade_delete. The dummy connection goes
	/// straight to step 3.
	/// </summary>
	private void tradeDeleteAccess()
	{
		if (NetworkSetting.IS_DUMMY_CONNECT_TRADE)
		{
			m_connect = false;
			dni = 3;
			return;
		}
		m_connect = true;
		m_manager.connectStart(new NetworkThreadObject[] {
		LocalSaveData.createGetTicketThread(m_manager,
		NetworkSetting.IS_DUMMY_CONNECT_TRADE,
		delegate() {
		m_connect = false;
		}),
		tradeDeleteThread(NetworkSetting.IS_DUMMY_CONNECT_TRADE),
		});
	}
	/// <summary>
	/// Sends trade_delete for m_controlIndex. Success 3 means the trade was already cancelled and
	/// shows a notice that pops the scene. Other non-zero results go to step 3, and errors show the
	/// same notice.
	/// </summary>
	private NetworkThreadObject tradeDeleteThread(bool dummy = true)
	{
		return new NetworkThreadObject(
		delegate() {
		return new PrilaLio.GameConnectProt.trade_delete_Q {
		user_id = (int)GlobalDatas.m_userdata.m_userID,
		ticket_id = LocalSaveData.getTicketID(),
		admin_id = m_controlIndex
		};
		},
		m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r) {
		if (r == null)
		{
		return;
		}
		var p = (PrilaLio.GameConnectProt.trade_delete_R)r;
		if (p.success == 0)
		{
		return;
		}
				if(p.success == 3)
			    {
					LocalSaveData.deleteTicketID();
					m_connect = false;
					setCautionSingle2("このトレードは既にキャンセルされました。", 0);
					dni = 30;
					return;
				}
		LocalSaveData.deleteTicketID();
		m_connect = false;
		dni = 3;

		}),
		m_manager.createErrorCall(delegate() {
		LocalSaveData.deleteTicketID();
		m_connect = false;
		setCautionSingle2("フレンドが削除されたか\nトレードがキャンセルされた可能性があります。", 0);
		dni = 30;
		}),
		dummy);
	}
		/// <summary>
		/// Rebuilds the user data from the first saved entry the server returns. A format exception
		/// is printed and swallowed, so the ticket cleanup and step 3 happen either way. A
		/// connection error returns to step 2.
		/// </summary>
		private NetworkThreadObject createLoadSaveDataThread(bool dummy = true)
        {
			return new NetworkThreadObject(
				delegate() {
				return new PrilaLio.GameConnectProt.load_save_data_Q {
						user_id = LocalSaveData.getUserID()
					};
				},
				m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r) {
				try {
					if (r == null)
                            {
						return;
                            }
					var p = (PrilaLio.GameConnectProt.load_save_data_R)r;
					GlobalDatas.m_userdata.createDataToServer(p.save_data[0]);
				}
				catch(System.Exception ex) {
					ZenleVo.PsUtility.PrintStackTrace(ex);
					// フォーマット異常
				}

				LocalSaveData.deleteTicketID();
				m_connect = false;
					dni = 3;
				}), 	
				m_manager.createErrorCall(delegate() {
					m_connect = false;
							dni = 2;
				}),
				dummy);
        }
	/// <summary>
	/// Checks the p.num entries of the returned friend list for m_friendInfo's id. A match adds the
	/// trade count thread to the running connection, so m_connect stays set. No match shows a type
	/// 1 notice, whose OK sets step 5 and pops three scenes.
	/// </summary>
	private NetworkThreadObject createFriendCheckThread(bool dummy = true)
	{
			return new NetworkThreadObject(
			delegate() {
			return new PrilaLio.GameConnectProt.get_friend_list_Q {
					user_id = (int)GlobalDatas.m_userdata.m_userID,
			};
			},
			m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r) {
			if (r == null)
			{
			return;
			}
			var p = (PrilaLio.GameConnectProt.get_friend_list_R)r;
			if (p.success == 0)
			{
			return;
			}
			for (int i = 0; i < p.num; i++)
			{
				if (m_friendInfo.user_id == p.friend_array[i])
				{
					m_manager.addConnectObject(new NetworkThreadObject[] { createLoadTradeNumThread(dummy) });
					return;
				}
			}
                LocalSaveData.deleteTicketID();
			setCautionSingle2("フレンドが見つかりませんでした。", 1);
			m_connect = false;
			dni = 30;
			}),
			m_manager.createErrorCall(delegate() {
				LocalSaveData.deleteTicketID();
				m_connect = false;
			}),
			dummy);
	}
	/// <summary>
	/// Stores today's completed count and maximum for the header. It then sends the offer only
	/// while send_now is below send_max. For example, 10 of 10 shows a type 1 notice that pops
	/// three scenes instead.
	/// </summary>
	private NetworkThreadObject createLoadTradeNumThread(bool dummy = true)
	{
			return new NetworkThreadObject(
			delegate() {
			return new PrilaLio.GameConnectProt.get_trade_count_Q {
					user_id = (int)GlobalDatas.m_userdata.m_userID,
			};
			},
			m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r) {
			if (r == null)
			{
			return;
			}
			var p = (PrilaLio.GameConnectProt.get_trade_count_R)r;
			if (p.success == 0)
			{
			return;
			}
			TradeCommonData.m_tradeNum = p.now;
            TradeCommonData.m_tradeNumMax = p.max;

				if (p.send_now < p.send_max)
				{

					m_manager.addConnectObject(new NetworkThreadObject[] { createLoadRequestThread(dummy) });
				}
				else
				{
					LocalSaveData.deleteTicketID();
					setCautionSingle2("本日のトレード回数が上限を超えましたのでこれ以上出来ません。\n（０４：００にリセットされます）", 1);
					m_connect = false;
					dni = 30;
				}

			}),
			m_manager.createErrorCall(delegate() {
				LocalSaveData.deleteTicketID();
				m_connect = false;
			}),
			dummy);
	}    

	/// <summary>
	/// Stores the completed count and maximum, then adds the complete request only while max minus
	/// now is above zero. For example, max 5 and now 4 leaves 1 and proceeds, while now 5 shows a
	/// type 0 notice that pops the scene.
	/// </summary>
	private NetworkThreadObject createLoadTradeNumThread2(bool dummy = true)
	{
			return new NetworkThreadObject(
			delegate() {
			return new PrilaLio.GameConnectProt.get_trade_count_Q {
					user_id = (int)GlobalDatas.m_userdata.m_userID,
			};
			},
			m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r) {
			if (r == null)
			{
			return;
			}
			var p = (PrilaLio.GameConnectProt.get_trade_count_R)r;
			if (p.success == 0)
			{
			return;
			}
			TradeCommonData.m_tradeNum = p.now;
            TradeCommonData.m_tradeNumMax = p.max;
            if (TradeCommonData.m_tradeNumMax - TradeCommonData.m_tradeNum > 0)
            {
					m_manager.addConnectObject(new NetworkThreadObject[] { createLoadCompleteThread(dummy) });
            }
            else
            {
                LocalSaveData.deleteTicketID();
                setCautionSingle2("本日のトレード回数が上限を超えましたのでこれ以上出来ません。\n（０４：００にリセットされます）", 0);
                m_connect = false;
                dni = 30;
            }

			}),
			m_manager.createErrorCall(delegate() {
				LocalSaveData.deleteTicketID();
				m_connect = false;
			}),
			dummy);
	}
    /// <summary>
    /// Shows an OK-only notice. Type 0 notifies the caller with true and moves to step 4, which
    /// pops one scene. Type 1 notifies and moves to step 5, which pops three. Any other type closes
    /// the notice and returns to step 2. Types 0 and 1 leave m_caution set, so the notice stays
    /// drawn until the pop.
    /// </summary>
    public void setCautionSingle2(string message, byte update_type = 0)
    {
        m_caution = CautionObject.createCheckBoxObject(message
            , "ＯＫ", delegate()
                {
                    if (update_type == 0)
                    {
                        ListUpDateCall(true);
                        dni = 4;
                    }
                    else if (update_type == 1)
                    {
                        ListUpDateCall(true);
                        dni = 5;
                    }
                    else
                    {
                        m_caution = null;
                        dni = 2;
                    }
                }, string.Empty);
    }

    /// <summary>
    /// Shows an OK-only notice that closes itself and jumps to nextMode. mainFunc passes 2, which
    /// returns to input.
    /// </summary>
    public void setCautionSingle3(string message, int nextMode = 2)
    {
        m_caution = CautionObject.createCheckBoxObject(message
            , "ＯＫ", delegate()
                {
                    m_caution = null;
                    dni = nextMode;
                }, string.Empty);
    }
    /// <summary>
    /// Shows a Yes/No dialog. Yes closes it and jumps to yes_mode (35 sends the offer, 40 completes
    /// the trade), and No returns to step 2.
    /// </summary>
    public void setCautionSingle4(string message, int yes_mode)
    {
        m_caution = CautionObject.createYesNoObject(message, delegate()
            {
                m_caution = null;
                dni = yes_mode;
            },
            
            delegate() {
					m_caution = null;
            dni = 2;
        }, string.Empty);
    }
}
