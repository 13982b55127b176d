/*
 * Drives the trade list screen inside the menu: it loads trade counts, base info, the current page
 * of trade states and save data through network threads, turns the trade records into at most
 * twenty list rows per page, and draws them inside a scrolling window frame with tab, page and
 * action buttons. Network success callbacks fill m_tradeInfoList and call pageReset, which
 * rebuilds the rows and the page flags. While m_connect is true, input handling stops; the
 * save-data thread, placed last in every request array here, clears it on success, and each error
 * callback clears it too. Per-frame input goes through main, then mainFunc's dni state machine.
 * Page turns slide the frame sideways in sideSlideFunc, with the new page loaded while it is off
 * screen.
 */
using System.Collections.Generic;
using System.Linq;
using IRes;
using IRes.Math;
using UnityEngine;
using static SpriteAnimetion;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;
using Color = UnityEngine.Color;


internal class TradeListTop : MenuScene.MenuSubScene
{
	/// <summary>
	/// Rows per page: pageReset builds no more than this many rows, the state request sends it as
	/// one_num, and the page count is the item total divided by it, rounded up.
	/// </summary>
	private const int ListViweMax = 20;
	
	/// <summary>
	/// Positions of the top, middle and return buttons, in that order, used by initFunc.
	/// </summary>
	public Vector3[] ButtonPos = new Vector3[]
	{
		new Vector3(630, 80, 0),
		new Vector3(630, 180, 0),
		new Vector3(630, 380, 0),
	};
	
	private delegate void CallMain();
	
	private MenuScene m_manager = null;
	
	/// <summary>
	/// touchSlideFonc handles drags only when this is 1; the slide-reset code sets it back to 0.
	/// </summary>
	private byte m_movemode = 0;
	private Vector2 m_keepInputPos = new Vector2();
	
	private bool m_sideSlideFlag = false;
	private int m_sideSlideMode = 0;
	private float m_sideStartPosX;
	
	/// <summary>
	/// Raw trade records for the current page, refilled by the state-list callback or by the local
	/// branch of tradeStateAccess; pageReset reads from it.
	/// </summary>
	private List<TradeInfo> m_tradeInfoList = new List<TradeInfo>();
	/// <summary>
	/// Display rows built from m_tradeInfoList; their indices match the first m_list.Count records.
	/// </summary>
	private List<TradeListBaseObject> m_list = new List<TradeListBaseObject>();
	
	private int m_pageNumNow = 1;
	private int m_pageNumMax = 1;
	/// <summary>
	/// Index into m_list of the highlighted row; listMain updates it and uses it to pick the
	/// vertical scroll target.
	/// </summary>
	private int m_listSelectNoNow = 0;
	//selecteffectNo
	private int m_selecteffectNo = 0;
	
	/// <summary>
	/// Starts as a one-shot delegate that replaces itself with mainFunc, so the first frame after
	/// init runs no menu logic.
	/// </summary>
	private CallMain m_main = null;
	private CallMain m_draw = null;
	protected IResInput m_input = null;
	
	private IResWindowFrame m_listFrame = new IResWindowFrame();
	
	private SpriteAnimeObject m_page_00 = new SpriteAnimeObject();
	private SpriteAnimeObject m_page_01 = new SpriteAnimeObject();
	private SpriteAnimeObject m_page_anim = null;
	
	
	private IResTouchButton m_topbutton = new IResTouchButton();
	private IResTouchButton m_middlebutton = new IResTouchButton();
	private IResTouchButton m_returnbutton = new IResTouchButton();
	
	private IResTouchButton m_prevpagebutton = new IResTouchButton();
	private IResTouchButton m_nextpagebutton = new IResTouchButton();
	
	private IResTouchButton m_tabAnim_progression = new IResTouchButton();
	private IResTouchButton m_tabAnim_result = new IResTouchButton();
	/// <summary>
	/// Non-null while a tab-switch animation plays; main blocks all input until it ends, then
	/// reloads the list.
	/// </summary>
	private SpriteAnimeObject m_tabAnim_effect = null;
	
	/// <summary>
	/// Set by pageReset when either page arrow is enabled; drawFunc draws the arrows only then.
	/// </summary>
	private bool m_pageDrawFlag = false;
	private bool m_prevpageFlag = false;
	private bool m_nextpageFlag = false;
	
	private GuideObject m_guideObj = null;
	
	/// <summary>
	/// True while a network request array runs; main returns at once while it is set.
	/// </summary>
	private bool m_connect;
	/// <summary>
	/// Set when a page past the first comes back with no entries; main then shows a caution, and
	/// its OK clears this and reloads page 1.
	/// </summary>
	private bool m_reset;
	/// <summary>
	/// When true, the next restart keeps m_pageNumNow instead of going back to page 1; restart
	/// clears it afterwards.
	/// </summary>
	private bool m_no_reset;
	
	/// <summary>
	/// Copied from the base-info response; drawFunc enables the middle button only when it is above
	/// zero.
	/// </summary>
	private int m_present_num = 0;
	
	/// <summary>
	/// Active caution dialog; its OK callback sets this back to null.
	/// </summary>
	private CautionObject m_caution = null;

	public delegate void Callback(bool update);
	/// <summary>
	/// Optional listener fired with true by ListUpDateCall.
	/// </summary>
	public Callback m_callFlag = null;
	
	public TradeListTop(MenuScene scene) {m_manager = scene;}
	
	/// <summary>
	/// Clears the shared trade data, then requests time, trade counts, base info, the state list
	/// for m_pageNumNow without a scroll reset, and save data, in that order.
	/// </summary>
	public override NetworkThreadObject[] startConnect()
	{
		//全クリアしてから開始
		TradeCommonData.init();
		
		return new NetworkThreadObject[] { NetworkThread.createTimeThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TRADE),
										 createLoadTradeNumThread(NetworkSetting.IS_DUMMY_CONNECT_TRADE),
										 createBaseInfoeThread(NetworkSetting.IS_DUMMY_CONNECT_TRADE),
										 createLoadTradeStateThread(NetworkSetting.IS_DUMMY_CONNECT_TRADE, 0),
										 createLoadSaveDataThread(NetworkSetting.IS_DUMMY_CONNECT_TRADE) };
	}
	
	public override void init()
	{
		initFunc();
	}
	
	/// <summary>
	/// Loads the header sprites and builds the five buttons, the guide text, the list frame and the
	/// two tab buttons. The list frame gets listMain and listDraw as callbacks, so rows receive
	/// input and drawing in the frame's scrolled space.
	/// </summary>
	private void initFunc()
	{
		m_manager.test = "トレードリスト！";
		this.dni = 0;
	
		m_page_00 = new SpriteAnimeObject();
		m_page_00.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
		m_page_00.ChangeSeq(32);
		m_page_00.m_pos = new Vector3(0, 0, 0);

		m_page_01 = new SpriteAnimeObject();
		m_page_01.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
		m_page_01.ChangeSeq(24);
		m_page_01.m_pos = new Vector3(0, 0, 0);
		
		m_page_anim = new SpriteAnimeObject();
		m_page_anim.LoadFromFileResouce("FrameWork/Caution/use.bytes");
		m_page_anim.ChangeSeq(6);
		
		{
			SpriteAnimeObject obj = new SpriteAnimeObject();
			obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
			obj.ChangeSeq(28);
			// Each button gets its own sprite object and is set to the same sequence index as its
			// noTouchIndex, so it starts in its untouched look.
			m_topbutton.setSpriteAnime(obj, 0.00f, 0.00f, false, false);
			m_topbutton.Height = 80.00f;
			m_topbutton.Width = 80.00f;
			m_topbutton.noTouchIndex = 28;
			m_topbutton.onTouchIndex = 29;
			m_topbutton.Pos = ButtonPos[0];
			m_topbutton.m_touchSe = 4;
		}
		
		{
			SpriteAnimeObject obj = new SpriteAnimeObject();
			obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
			obj.ChangeSeq(30);
			m_middlebutton.setSpriteAnime(obj, 0.00f, 0.00f, false, false);
			m_middlebutton.Text = string.Empty;
			m_middlebutton.Height = 80.00f;
			m_middlebutton.Width = 80.00f;
			m_middlebutton.noTouchIndex = 30;
			m_middlebutton.onTouchIndex = 31;
			m_middlebutton.Pos = ButtonPos[1];
			m_middlebutton.m_touchSe = 4;
		}
		
		{
			SpriteAnimeObject obj = new SpriteAnimeObject();
			obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
			obj.ChangeSeq(4);
			m_returnbutton.setSpriteAnime(obj, 0.00f, 0.00f, false, false);
			m_returnbutton.Height = 80.00f;
			m_returnbutton.Width = 80.00f;
			m_returnbutton.noTouchIndex = 4;
			m_returnbutton.onTouchIndex = 5;
			m_returnbutton.Pos = ButtonPos[2];
			m_returnbutton.m_touchSe = 3;
		}
		
		{
			SpriteAnimeObject obj = new SpriteAnimeObject();
			obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
			obj.ChangeSeq(19);
			// The page arrows use the same index for touched and untouched, so touching them does
			// not change their look.
			m_prevpagebutton.setSpriteAnime(obj, 0.70f, 0.50f, false, false);
			m_prevpagebutton.Height = 120.00f;
			m_prevpagebutton.Width = 50.00f;
			m_prevpagebutton.noTouchIndex = 23;
			m_prevpagebutton.onTouchIndex = 23;
			m_prevpagebutton.Pos = new Vector3(20, 300, 0);
			m_prevpagebutton.m_touchSe = 1;
		}
		
		{
			SpriteAnimeObject obj = new SpriteAnimeObject();
			obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
			obj.ChangeSeq(18);
			m_nextpagebutton.setSpriteAnime(obj, 0.35f, 0.50f, false, false);
			m_nextpagebutton.Height = 120.00f;
			m_nextpagebutton.Width = 50.00f;
			m_nextpagebutton.noTouchIndex = 22;
			m_nextpagebutton.onTouchIndex = 22;
			m_nextpagebutton.Pos = new Vector3(600, 300, 0);
			m_nextpagebutton.m_touchSe = 1;
		}
		
		{
			//最大画面幅について
			m_guideObj = GuideObject.createObject("現在トレード進行中の一覧です。詳細ボタンでトレード詳細を確認できます。期限を超えると「トレード結果」タグに移動します。", 620);
			m_guideObj.m_pos.set(0,5,0);
		}
		
		{
			// listMain and listDraw run through this frame, which supplies the scroll offset and
			// clips rows via drawScope.
			m_listFrame.addObject(new IResCallBackObject(listMain, listDraw));
			m_listFrame.m_pos = new IRes.Math.Vector3(0, 50, 0);
			m_listFrame.WidthMax = 720;
			m_listFrame.HeightMax = 430;
			
			m_listFrame.Width = 720;
			m_listFrame.Height = 430;
			
			m_listFrame.drawScrollBerWidth = false;
			m_listFrame.drawScrollBerHeight = false;
			
			// Alpha 0, so the frame background is not visible.
			m_listFrame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0);//現在は透明度０だけど
			
			// No records are loaded yet, so this builds an empty page: HeightMax becomes 375 and
			// the scroll goes to the origin.
			pageReset(1);
		}
		
		{
			SpriteAnimeObject obj = new SpriteAnimeObject();
			obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
			obj.ChangeSeq(33);
			m_tabAnim_progression.setSpriteAnime(obj, 0.00f, 0.00f, false, false);
			m_tabAnim_progression.Height = 45.00f;
			m_tabAnim_progression.Width = 158.00f;
			m_tabAnim_progression.noTouchIndex = 33;
			m_tabAnim_progression.onTouchIndex = 33;
			m_tabAnim_progression.Pos.Set(0, 0, 0);
			m_tabAnim_progression.base_x = -0.04f;
			m_tabAnim_progression.m_touchSe = 4;
		}

		
		{
			SpriteAnimeObject obj = new SpriteAnimeObject();
			obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
			obj.ChangeSeq(36);
			m_tabAnim_result.setSpriteAnime(obj, 0.00f, 0.00f, false, false);
			m_tabAnim_result.Height = 45.00f;
			m_tabAnim_result.Width = 158.00f;
			m_tabAnim_result.noTouchIndex = 36;
			m_tabAnim_result.onTouchIndex = 36;
			m_tabAnim_result.Pos.Set(0, 0, 0);
			m_tabAnim_result.base_x = -1.07f;
			m_tabAnim_result.m_touchSe = 4;
		}
		
		// Replaced on its first call, so mainFunc starts on the second frame.
		m_main = delegate
		{
			m_main = mainFunc;
		};
		
		// Drawing starts on the first frame even though main logic waits one frame.
		m_draw = drawFunc;
	}
	
	public override void restart()
	{
		// Returning here always selects the in-progress tab, and the shared page number records
		// the page that was open.
		TradeCommonData.m_tab = 1;
		//次にTopに帰れるようにする
		TradeCommonData.m_pageNum = (short)m_pageNumNow;
		
		// Page arrows stay hidden until the reload's pageReset works out the new flags.
		m_pageDrawFlag = false;
		m_prevpageFlag = false;
		m_nextpageFlag = false;
		//ページロストを防ぐべく
		m_list.Clear();
		// m_no_reset is set by the confirmation callback, so returning from a trade confirmation
		// reloads the same page, while other returns start again at page 1.
		if(!m_no_reset)
		{
			m_pageNumNow = 1;
			tradeStateAccess(1);
		}
		else
		{
			tradeStateAccess(1);//この場合は、現在のページで状態をチェックすればいい
		}
		
		m_no_reset = false;
		
		// Puts both tab sprites back into the in-progress-selected look, matching m_tab = 1.
		m_tabAnim_progression.m_object.ChangeSeq(33);
		m_tabAnim_progression.onTouchIndex = m_tabAnim_progression.noTouchIndex = (short)33;
		m_tabAnim_result.m_object.ChangeSeq(36);
		m_tabAnim_result.onTouchIndex = m_tabAnim_result.noTouchIndex = (short)36;
	}
	
	/// <summary>
	/// Called for each row present, up to ListViweMax, before a page turn loads new data.
	/// </summary>
	public void deleteTextrue()
	{
		for(int i = 0 ; i < TradeListTop.ListViweMax ; i++)
		{
			//ページめくり中にも考慮
			if(i >= m_list.Count)break;
			
			IResTextureManager.deleteTexture(GameParameter.createUnitThumbnailPath(0, false));
		}
		
		
	}
	
	/// <summary>
	/// Builds m_list from the first ListViweMax records and works out the page count and arrow
	/// flags. With reset == 1 the frame scroll goes to the origin; otherwise the scroll is kept,
	/// which the page slide needs because the new page arrives while the frame sits at x = ±680.
	/// </summary>
	public void pageReset(byte reset = 0)
	{
		if(reset==1)m_listFrame.m_scroll.set(0, 0, 0);
	
		m_list.Clear();
		
		for(int i = 0 ; i < TradeListTop.ListViweMax ; i++)
		{
			if(i >= m_tradeInfoList.Count)break;
			
			TradeListBaseObject bobj = new TradeListBaseObject();
			
			// Each row shows the other party: the friend info when its user differs from the local
			// user, otherwise the request info.
			if(m_tradeInfoList[i].m_friendInfo.user_id != GlobalDatas.m_userdata.m_userID)
			{
				bobj = TradeListBaseObject.createObject(m_tradeInfoList[i].m_friendInfo, m_tradeInfoList[i].m_controlIndex, m_tradeInfoList[i].m_state, m_tradeInfoList[i].m_time);
			}
			else
			{
				bobj = TradeListBaseObject.createObject(m_tradeInfoList[i].m_requestInfo, m_tradeInfoList[i].m_controlIndex, m_tradeInfoList[i].m_state, m_tradeInfoList[i].m_time);
			}
			
			// Rows are 120 apart starting at y = 45; row 3 sits at y = 405.
			bobj.m_pos = new Vector2(50, 45 + (i * 120));
			m_list.Add(bobj);
		}
		// Scrollable height gets 375 of margin plus one slot per row: 20 rows give 2775, an empty
		// page gives 375.
		m_listFrame.HeightMax = 375 + m_list.Count * 120;
		
		// Ceiling division: 45 items give (45 + 19) / 20 = 3 pages; 0 items give 0, which the next
		// line raises to 1.
		m_pageNumMax = (TradeCommonData.m_dataNumMax + ListViweMax - 1) / ListViweMax;
		//マイナス値対策
		if(m_pageNumMax <= 0){m_pageNumMax=1;}
		
		m_pageDrawFlag = false;
		m_prevpageFlag = false;
		m_nextpageFlag = false;
		
		// The previous arrow is live on any page after the first.
		if(m_pageNumNow != 1)
		{
			m_prevpageFlag = true;
			m_pageDrawFlag = true;
		}
		
		// The next arrow is live while the computed page count exceeds the current page, e.g. page
		// 2 of 3.
		if(((TradeCommonData.m_dataNumMax + ListViweMax - 1) / ListViweMax) > m_pageNumNow)
		{
			m_nextpageFlag = true;
			m_pageDrawFlag = true;
		}
		
		//何か選択されているかもしれないし
		m_listSelectNoNow = 0;
	}
	
	/// <summary>
	/// Checks run in priority order: tab animation, pending connection, empty-page caution, then
	/// drag, page slide and the dni machine, each returning early so only one runs per frame.
	/// </summary>
	public override void main(IResInput input)
	{
		if(m_tabAnim_effect != null)
		{
			if(m_tabAnim_effect.isEnd())
			{
				m_tabAnim_effect = null;
				
				// Both tab branches reset to page 1 and reload with reset = 1, so the new tab
				// opens at the top of the list.
				if(TradeCommonData.m_tab == 1)
				{
					m_pageNumNow = 1;
					m_pageNumMax = 1;
				
					m_pageDrawFlag = false;
					m_prevpageFlag = false;
					m_nextpageFlag = false;
					m_connect = true;
					m_manager.connectStart(new NetworkThreadObject[]{
											NetworkThread.createTimeThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TRADE),
											createLoadTradeStateThread(NetworkSetting.IS_DUMMY_CONNECT_TRADE, 1),
											createLoadSaveDataThread(NetworkSetting.IS_DUMMY_CONNECT_TRADE)});
				}
				else
				{
					m_pageNumNow = 1;
					m_pageNumMax = 1;
				
					m_pageDrawFlag = false;
					m_prevpageFlag = false;
					m_nextpageFlag = false;
					m_connect = true;
					m_manager.connectStart(new NetworkThreadObject[]{
											NetworkThread.createTimeThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TRADE),
											createLoadTradeStateThread(NetworkSetting.IS_DUMMY_CONNECT_TRADE, 1),
											createLoadSaveDataThread(NetworkSetting.IS_DUMMY_CONNECT_TRADE)});
				}
			}
			// No input is handled until the tab animation ends.
			return;
		}
		
		// A pending request also stalls sideSlideFunc, so after the slide-out starts a load, the
		// slide-in waits until the new page has arrived.
		if (m_connect) return;
		// The caution is created on the first frame after m_reset is set and gets input on later
		// frames until its OK runs.
		if(m_reset)
		{
			
			if(m_caution != null)
			{
				m_caution.main(input);
			}
			else
			{
				setCautionSingle2("ページが見つかりませんでした\n1ページ目に戻ります");
			}
			return;
		}
		
		// Kept for mainFunc, listMain and touchSlideFonc, which read m_input rather than a
		// parameter.
		m_input = input;
		
		if(m_main != null)
		{
			if(m_guideObj!=null)
			{
				m_guideObj.main();
			}
			
			// A drag that moved the list this frame uses the whole frame.
			if(touchSlideFonc())
			{
				return;
			}
			
			// While a page slide runs, rows and buttons take no input.
			if(m_sideSlideFlag)
			{
				sideSlideFunc();
				return;
			}
			
			m_main();
		}
	}
	
	//##### メイン処理
	private void mainFunc()
	{
		// States: 0 and 1 each take one frame, 2 is the interactive state, 3 and 4 each take a
		// frame before popping this scene, 10 waits for a picked row's touch animation, and 30
		// forwards input to a caution.
		TradeList	cobj;
		PresentsListScene presCore;
		TradeConfirmation anum_cobj;
		switch (dni)
		{
			case 0:
			dni = 1;
			break;
			
			case 1:
			dni = 2;
			break;
			
			// The list frame gets input first, so listMain can switch dni to 10 before the buttons
			// are tested.
			case 2:
			m_listFrame.main(m_input);
			
			if (m_input.isBackKey())
			{
				dni = 3;
				return;
			}
			
			if (m_input.isTouch(0))
			{
				// Only the first button that reports a touch-up in the chain acts this frame.
				if (m_tabAnim_progression.isTouchUp(m_input))
				{
					//進行管理
					TradeCommonData.m_tab = 1;
					m_guideObj.setString("現在トレード進行中の一覧です。詳細ボタンでトレード詳細を確認できます。期限を超えると「トレード結果」タグに移動します。");
					
					// Sequences 33/36 show the in-progress tab as selected; the result branch uses
					// 35/34 for the opposite look.
					m_tabAnim_progression.m_object.ChangeSeq(33);
					m_tabAnim_progression.onTouchIndex = m_tabAnim_progression.noTouchIndex = (short)33;
					m_tabAnim_result.m_object.ChangeSeq(36);
					m_tabAnim_result.onTouchIndex = m_tabAnim_result.noTouchIndex = (short)36;
					
					// Creating this effect makes main wait for it to end and then reload for the
					// new m_tab; the result branch places it at x = 167 over the other tab.
					m_tabAnim_effect = new SpriteAnimeObject();
					m_tabAnim_effect.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
					m_tabAnim_effect.ChangeSeq(22);
					m_tabAnim_effect.m_pos.Set(0, 0, 0);
				}
				else if (m_tabAnim_result.isTouchUp(m_input))
				{
					//結果管理
					TradeCommonData.m_tab = 2;
					m_guideObj.setString("成立／非成立に関わらず、終了したトレードの一覧です。トレード開始から７日間保存されます。");
					
					m_tabAnim_result.m_object.ChangeSeq(35);
					m_tabAnim_result.onTouchIndex = m_tabAnim_result.noTouchIndex = (short)35;
					m_tabAnim_progression.m_object.ChangeSeq(34);
					m_tabAnim_progression.onTouchIndex = m_tabAnim_progression.noTouchIndex = (short)34;
					
					m_tabAnim_effect = new SpriteAnimeObject();
					m_tabAnim_effect.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
					m_tabAnim_effect.ChangeSeq(22);
					m_tabAnim_effect.m_pos.Set(167, 0, 0);
				}
				else if(m_returnbutton.isTouchUp(m_input))
				{
					dni = 3;
				}
				else if(m_topbutton.isTouchUp(m_input))
				{
					// Blocks opening the trade request scene once the daily send count has reached
					// its maximum; the caution moves dni to 30.
					if(TradeCommonData.m_tradeSendNum >= TradeCommonData.m_tradeSendNumMax)
					{
						setCautionSingle("１日にできるトレード申請回数を超えています。\n翌朝以降に再度確認してください。");
						return;
					}
					
					// Pushes the trade request scene onto the menu manager.
					cobj = new TradeList(m_manager);
					m_manager.addSubScene(cobj);
				}
				else if(m_middlebutton.isTouchUp(m_input))
				{
					// Opens the present list scene from the middle button.
					presCore = new PresentsListScene(GGenePopObject.SLIDETYPE.NOthing, GGenePopObject.SLIDETYPE.NOthing, 1.5f);
					
					m_manager.addSubScene(presCore);
				}
				else if(m_prevpageFlag && m_prevpagebutton.isTouchUp(m_input))
				{prevPage();}
				else if(m_nextpageFlag && m_nextpagebutton.isTouchUp(m_input))
				{nextPage();}
			}
			break;
			
			// Two frames pass before the pop; the pop then sets dni back to 2.
			case 3:
			dni = 0x04;
			break;
			
			case 4:
			dni = 2;
			m_manager.popScene(1);
			break;
			
			// Waits until the picked row's touch animation has finished.
			case 10:
			if(!m_list[m_selecteffectNo].isTouchUpEnd())break;
			
			// Rows in states 3 to 6 go back to the interactive state without opening a
			// confirmation.
			if(m_list[m_selecteffectNo].m_tradeData.m_state == 3 ||
				m_list[m_selecteffectNo].m_tradeData.m_state == 4 ||
				m_list[m_selecteffectNo].m_tradeData.m_state == 5 ||
				m_list[m_selecteffectNo].m_tradeData.m_state == 6){dni = 2; return;}
			
			// Opens a confirmation for the picked row's state, control index and friend info.
			anum_cobj = new TradeConfirmation(m_manager, m_list[m_selecteffectNo].m_tradeData.m_state, m_list[m_selecteffectNo].m_tradeData.m_controlIndex,
			"0", m_list[m_selecteffectNo].m_tradeData.m_friendInfo, true);
			
			// Either outcome sets m_no_reset, so the restart after the confirmation closes reloads
			// the current page.
			anum_cobj.setCallBack(delegate(bool update)
			{
				if(update)
				{
					m_no_reset = true;
				}
				else
				{
					m_no_reset = true;
				}
			});
			
			m_manager.addSubScene(anum_cobj);
			
			dni = 2;
			break;
			
			//警告文が出るとき
			case 30:
			// Runs the caution set by setCautionSingle; its OK returns dni to 2.
			if(m_caution != null)
			{
				m_caution.main(m_input);
			}
			break;
		}
	}
	
	//##### 描画処理
	public override void draw()
	{
		// m_draw is set in initFunc, so nothing is drawn before init.
		if (m_draw != null)m_draw();
	}
	
	/// <summary>
	/// Draws back to front: background, header sprites, counters, page arrows, list frame, tabs,
	/// run count, tab effect, action buttons, and the caution last so it covers everything.
	/// </summary>
	private void drawFunc()
	{
		IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_trade.png", 0f, 0f, 720, 480, 10f, Matrix44.createTranslate(0, 0, 0), 0.50f, 0.50f, 0.50f, 1f, 0, 0, 1, 1);

		m_page_00.Draw();
		m_page_01.Draw();

		
		// Each counter is drawn twice, black one pixel down and right, then white, giving a drop
		// shadow.
		IRes2DManager.drawText(411, 13, 0, TextAnchor.UpperLeft, new IResFontSystem.IResStringData[] {
						IResFontSystem.IResStringData.createObject("申請数 ", 1, Color.black),
						IResFontSystem.IResStringData.createObject(TradeCommonData.m_tradeSendNum + "／" + TradeCommonData.m_tradeSendNumMax, 1, Color.black)
						} );
		
		// The count turns red once it reaches its maximum, e.g. 5/5.
		IRes2DManager.drawText(410, 12, 0, TextAnchor.UpperLeft, new IResFontSystem.IResStringData[] {
						IResFontSystem.IResStringData.createObject("申請数 ", 1, Color.white),
						IResFontSystem.IResStringData.createObject(TradeCommonData.m_tradeSendNum + "／" + TradeCommonData.m_tradeSendNumMax, 1,
							TradeCommonData.m_tradeSendNum >= TradeCommonData.m_tradeSendNumMax ? Color.red : Color.white)} );
		
		IRes2DManager.drawText(581, 13, 0, TextAnchor.UpperLeft, new IResFontSystem.IResStringData[] {
						IResFontSystem.IResStringData.createObject("成立数 ", 1, Color.black),
						IResFontSystem.IResStringData.createObject(TradeCommonData.m_tradeNum + "／" + TradeCommonData.m_tradeNumMax, 1, Color.black)
						} );
		
		IRes2DManager.drawText(580, 12, 0, TextAnchor.UpperLeft, new IResFontSystem.IResStringData[] {
						IResFontSystem.IResStringData.createObject("成立数 ", 1, Color.white),
						IResFontSystem.IResStringData.createObject(TradeCommonData.m_tradeNum + "／" + TradeCommonData.m_tradeNumMax, 1,
							TradeCommonData.m_tradeNum >= TradeCommonData.m_tradeNumMax ? Color.red : Color.white) } );
		
		// Live arrows are mid gray and disabled ones dark gray.
		if(m_pageDrawFlag)
		{
			m_prevpagebutton.m_object.color = m_prevpageFlag ? new SpriteAnimetion.Color(128, 128, 128, 255) : new SpriteAnimetion.Color(32, 32, 32, 255);
			m_nextpagebutton.m_object.color = m_nextpageFlag ? new SpriteAnimetion.Color(128, 128, 128, 255) : new SpriteAnimetion.Color(32, 32, 32, 255);
			m_prevpagebutton.draw();
			m_nextpagebutton.draw();
		}
		
		m_listFrame.draw();
		
		if(m_tabAnim_progression != null)m_tabAnim_progression.draw();
		if(m_tabAnim_result != null)m_tabAnim_result.draw();
		
		// The run-count text is drawn with depth testing off and flushed before depth goes back
		// on.
		IRes2DManager.setDepthEnable(false);
		
		IRes2DManager.drawText(TradeCommonData.m_tradeRunNum.ToString(), 139, 17, 0, new Color(0, 0, 0), 9, 9, TextAnchor.UpperCenter);
		IRes2DManager.drawText(TradeCommonData.m_tradeRunNum.ToString(), 138, 16, 0, new Color(1, 1, 1), 9, 9, TextAnchor.UpperCenter);
		
		IRes2DManager.sendBuffer();
		
		IRes2DManager.setDepthEnable(true);
		
		// The tab effect advances its frames here in draw, so main's isEnd check depends on draw
		// being called.
		if(m_tabAnim_effect != null)
		{
			m_tabAnim_effect.Update();
			m_tabAnim_effect.Draw();
		}
		
		m_topbutton.draw();
		// With no presents, the middle button is inactive and drawn darker.
		if(m_present_num > 0)
		{
			m_middlebutton.m_active = true;
			m_middlebutton.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
			m_middlebutton.draw();
		}
		else
		{
			m_middlebutton.m_active = false;
			m_middlebutton.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
			m_middlebutton.draw();
		}
		
		m_returnbutton.draw();
		
		//一応ここで行うのは、最前面にだす必要があるものはここで
		if(m_caution != null)
		{
			// Drawn last so the dialog stays in front.
			m_caution.draw();
		}
	}
	
	//##### 終了処理
	public override void exit()
	{
	}
	/// <summary>
	/// Both return false for this scene.
	/// </summary>
	public override bool isDrawEN()             { return false; }
	public override bool isDrawGuide()          { return false; }
	
	//####################################
	//####################################
	//####################################
	
	public int listMain(IResInput input)
	{
		// With no rows there is nothing to select or scroll to, so the call ends at once.
		if(m_list.Count <= 0)
		{
			return 0;
		}
		
		// While touching, the last row hit by the offset touch position becomes selected; if none
		// is hit the selection stays.
		if(input.isTouch(0))
		{
			int nowListSelectNo = m_listSelectNoNow;
			
			for(int i = 0 ; i < m_list.Count ; i++)
			{
				if(m_list[i].isTouch(input.m_touchOffset.x + 300, input.m_touchOffset.y + 120))
				{
					nowListSelectNo = i;
				}
			}
			
			m_listSelectNoNow = nowListSelectNo;
		}
		else
		{
			//今この場ではどこにいる
			int localNum = m_listSelectNoNow % ListViweMax;
			// Target scroll is the selected row's y minus 50, held between 0 and the scrollable
			// range by Common.CLAMP. Row 3 at y = 405 gives 355, which is inside 2775 - 430 = 2345
			// for a full page.
			float cClampScroll = Common.CLAMP((m_listFrame.HeightMax - m_listFrame.Height), 0, m_list[localNum].m_pos.y - 50);
			
			//現在値VS目的値
			m_listFrame.m_scroll.set(0, m_listFrame.m_scroll.y + Common.CLAMP(10, -10, (cClampScroll - m_listFrame.m_scroll.y)), 0);
			
		}
		
		// A row returning 1 only selects it; 2 selects its button and moves mainFunc to state 10
		// for that row. The first row that reports either ends the loop.
		for(int i = 0 ; i < m_tradeInfoList.Count ; i++)
		{
			//ページめくり中にも考慮
			if(i >= m_list.Count)break;
			
			byte anum = m_list[i].isTouchUp(input);
			
			if(anum == 1)
			{
				m_listSelectNoNow = i;
				break;
			}
			else if(anum == 2)//ボタンピック！
			{
				this.dni = 10;
				m_selecteffectNo = i;
				break;
			}
		}
		
		return 0;
	}
	
	/// <summary>
	/// Called by the list frame with its scroll; only rows within drawScope for their 95-pixel
	/// height are updated and drawn.
	/// </summary>
	public void listDraw(IRes.Math.Vector3 scroll)
	{
			if(m_guideObj != null)m_guideObj.draw(scroll.x);
		
			for(int i = 0 ; i < m_list.Count ; i++)
			{
				if(m_listFrame.drawScope(m_list[i].m_pos.y, m_list[i].m_pos.y + 95))
				{
					m_list[i].upDate();
					
					m_list[i].draw();
				
					// Every drawn row is cleared to inactive, then after the loop the selected row
					// is marked active.
					m_list[i].setActivityColor(false);
				}
			}
		
			if(m_list.Count > 0)
			m_list[m_listSelectNoNow%TradeListTop.ListViweMax].setActivityColor(true);
			
			//ページ処理
			m_page_anim.m_pos.Set(155, m_listFrame.HeightMax - 120, 0);
			// The page indicator sits at HeightMax - 120, below the last row: with two rows
			// HeightMax is 615 and the indicator is at y = 495.
			m_page_anim.Update();
			m_page_anim.Draw();
			
			// Shows the current page over the page count, e.g. "2／3".
			IRes2DManager.drawText(m_pageNumNow + "／" + m_pageNumMax + " ページ", 311, m_listFrame.HeightMax - 120 + 16, 0, new Color(1, 1, 1), 10, 10, TextAnchor.MiddleCenter);
	}
	
	//ページめくり処理
	public bool nextPage()
	{
		// Stops at the last page and returns false, leaving the caller to snap the list back; on
		// success the slide-out runs to the left.
		m_pageNumNow++;
		
		if(m_pageNumNow > m_pageNumMax)
		{m_pageNumNow = m_pageNumMax;return false;}
		
		// Mode 0 slides the list out toward x = 680; prevPage uses mode 1 for the other direction.
		m_sideSlideFlag = true;
		m_sideSlideMode = 0;
		return true;
	}
	
	/// <summary>
	/// Mirror of nextPage: stops at page 1 and returns false, otherwise starts slide mode 1.
	/// </summary>
	public bool prevPage()
	{
		m_pageNumNow--;
		
		if(m_pageNumNow < 1)
		{m_pageNumNow = 1;return false;}
		
		m_sideSlideFlag = true;
		m_sideSlideMode = 1;
		return true;
	}
	
	/// <summary>
	/// Three-phase page slide run once per frame. Modes 0 and 1 ease the frame out sideways, then
	/// jump to the opposite side and request the new page; mode 2 eases x back to 0 and ends the
	/// slide.
	/// </summary>
	private void sideSlideFunc()
	{
		if(m_sideSlideMode == 0)
		{
			// Each step is a third of the remaining distance, at least 5. From x = 0 the steps are
			// 226, 151, 101, 67, 45, 30, 20, 13, 9, 6, then 5s, so x passes 680 at 683 after
			// thirteen frames.
			float rest = 680 - m_listFrame.m_scroll.x;
			
			if(rest >= 0)
			{
				//１フレーム何ドットを飛ばすかを算出、1/3方式で減速する
				int move = (int)(rest / 3f);
				if(move < 5)move = 5;
				
				m_listFrame.m_scroll.x += move;
				m_listFrame.m_scroll.set(m_listFrame.m_scroll.x, m_listFrame.m_scroll.y, 0);
			}
			else
			{
				// Jumping to -680 lets the new page slide in from the opposite edge; y is reset to
				// the top as well.
				m_listFrame.m_scroll.set(-680, 0, 0);
				// Textures for the old rows are released before the next page is requested with
				// reset 0, which keeps this x offset.
				deleteTextrue();
				//ここでページめくり開始
				tradeStateAccess(0);
				m_sideSlideMode = 2;
				return;
			}
		}
		
		if(m_sideSlideMode == 1)
		{
			// Mirror of mode 0: x moves toward -680 and then jumps to +680.
			float rest = 680 + m_listFrame.m_scroll.x;
			
			if(rest >= 0)
			{
				//１フレーム何ドットを飛ばすかを算出、1/3方式で減速する
				int move = (int)(rest / 3f);
				if(move < 5)move = 5;
				
				m_listFrame.m_scroll.x -= move;
				m_listFrame.m_scroll.set(m_listFrame.m_scroll.x, m_listFrame.m_scroll.y, 0);
			}
			else
			{
				m_listFrame.m_scroll.set(680, 0, 0);
				deleteTextrue();
				//ここでページめくり開始
				tradeStateAccess(0);
				m_sideSlideMode = 2;
				return;
			}
		}
		
		// Runs every frame after the new page is requested, but in network mode main skips it
		// until the load finishes, so the new rows slide in already filled.
		if(m_sideSlideMode == 2)
		{
			float scr = m_listFrame.m_scroll.x;
			
			// Same third-of-distance easing from either side; crossing 0 snaps to 0 and ends the
			// slide, with the drag fields reset.
			if(scr < 0)
			{
				//１フレーム何ドットを飛ばすかを算出、1/3方式で減速する
				int move = (int)((-scr) / 3f);
				if(move < 5)move = 5;
				
				m_listFrame.m_scroll.x += move;
				if(m_listFrame.m_scroll.x < 0)
				{
					m_listFrame.m_scroll.set(m_listFrame.m_scroll.x, m_listFrame.m_scroll.y, 0);
				}
				else
				{
					m_listFrame.m_scroll.set(0, m_listFrame.m_scroll.y, 0);
					m_sideSlideFlag = false;
					
					//パラメータズもリセットしておく
					m_sideStartPosX = 0;
					m_keepInputPos = new Vector2(0, 0);
					m_movemode = 0;
				}
			}
			else if(scr >= 0)
			{
				//１フレーム何ドットを飛ばすかを算出、1/3方式で減速する
				int move = (int)((scr) / 3f);
				if(move < 5)move = 5;
				
				m_listFrame.m_scroll.x -= move;
				if(m_listFrame.m_scroll.x > 0)
				{
					m_listFrame.m_scroll.set(m_listFrame.m_scroll.x, m_listFrame.m_scroll.y, 0);
				}
				else
				{
					m_listFrame.m_scroll.set(0, m_listFrame.m_scroll.y, 0);
					m_sideSlideFlag = false;
					
					//パラメータズもリセットしておく
					m_sideStartPosX = 0;
					m_keepInputPos = new Vector2(0, 0);
					m_movemode = 0;
				}
			}
		}
		
		return ;
	}
	
	/// <summary>
	/// Moves the list sideways with a finger drag while m_movemode is 1. On release, the gap
	/// m_sideStartPosX minus the last touch x chooses the result: 200 or more turns to the next
	/// page, -200 or less to the previous page, anything else snaps back through slide mode 2.
	/// Dragging left from x = 400 to 150 gives 250, so the next page loads.
	/// </summary>
	public bool touchSlideFonc()
	{
		if(m_movemode != 1)
		{
	 		return false;
		}
	   
		if(m_input.getState(0) == IResInput.InputTouchState.INPUT_STATE_MOVE)
		{
	   
			float movex;
			// Positive when the finger moves left, which scrolls the frame content further right
			// in scroll terms.
			movex = m_keepInputPos.x - m_input.m_touchPos.x;
	    
			float scrollXPos = m_listFrame.m_scroll.x + movex;
			float scrollYPos = m_listFrame.m_scroll.y;
			
			m_listFrame.m_scroll.set(scrollXPos , scrollYPos, 0);
			
			// Stores this frame's touch position so the next move uses the delta from it.
			m_keepInputPos = m_input.m_touchPos;
			
			return true;
		}
		else if(m_input.getState(0) == IResInput.InputTouchState.INPUT_STATE_UP)
		{
			// Returns false even on release so main still runs the dni machine this frame; the
			// slide starts on the next frame.
			m_sideStartPosX -= m_keepInputPos.x;
			
			if(m_sideStartPosX >= 200)
			{
				if(!nextPage())
				{
					m_sideSlideMode = 2;
					m_sideSlideFlag = true;
				}
			}
			else if(m_sideStartPosX <= -200)
			{
				if(!prevPage())
				{
					m_sideSlideMode = 2;
					m_sideSlideFlag = true;
				}
			}
			else
			{
				// A short drag uses mode 2 alone to ease the list back to x = 0.
				m_sideSlideMode = 2;
				m_sideSlideFlag = true;
			}
		}
		
		
		return false;
	}
	
	//誰経由でもOK警告文
	public void setCautionSingle(string message)
	{
		// State 30 makes mainFunc forward input to this caution; its OK clears it and returns dni
		// to 2.
		dni = 30;
		
		m_caution = CautionObject.createCheckBoxObject(message, "ＯＫ", delegate()
		{
			m_caution = null;
		
			dni = 2;
		}, string.Empty);
	}
	
	//誰経由でもOK警告文
	public void setCautionSingle2(string message)
	{
		
		// Does not change dni: main drives this caution while m_reset is set, and its OK clears
		// the flag and reloads with a scroll reset.
		m_caution = CautionObject.createCheckBoxObject(message, "ＯＫ", delegate()
		{
			m_caution = null;
		
			m_reset = false;
		
			tradeStateAccess(1);
		}, string.Empty);
	}
	
	
	//リストコールバック
	public void setCallBack(Callback call)
	{
		// The stored callback is only invoked by ListUpDateCall.
		m_callFlag = call;
	}
	
	/// <summary>
	/// Does nothing when no callback has been set.
	/// </summary>
	public void ListUpDateCall()
	{
		if(m_callFlag!=null)
		{
			m_callFlag(true);
		}
	}
	
	//######################################
	
	private void tradeStateAccess(byte update = 0)
	{
		// With the dummy-connect setting, two locally built records replace the list and the page
		// is rebuilt at once with no network call. Otherwise the full five-request array runs, and
		// update is passed on as the state request's scroll-reset flag.
		if(NetworkSetting.IS_DUMMY_CONNECT_TRADE)
		{
			m_tradeInfoList.Clear();
			if(m_tradeInfoList.Count == 0)
			{
				//引き数に合わせて一応XMLもどきの偽物データを渡す
				for(int i = 0 ; i < 2 ; i++)
				{
					TradeInfo anumObj = new TradeInfo();
					
					anumObj.m_friendInfo.user_id = 1+i;
					anumObj.m_friendInfo.friend_num = 5+i;
					anumObj.m_friendInfo.level = 5+i;
					anumObj.m_friendInfo.name = "フレンドトレード状況"+i+1;
					anumObj.m_friendInfo.class_level = 1;
					anumObj.m_friendInfo.leader_id = 30000101;
					anumObj.m_friendInfo.trade_num = (byte)GameParameter.getRandum(10);
					
					anumObj.m_controlIndex = i+1;
					anumObj.m_state = (byte)(GameParameter.getRandum(6)+1);
					anumObj.m_time = "12312359";
					
					// The request side is randomly the local user or the friend, so both row
					// layouts in pageReset get used.
					anumObj.m_requestInfo.user_id = (GameParameter.getRandum(2)==0) ? (int)GlobalDatas.m_userdata.m_userID : anumObj.m_friendInfo.user_id;
					anumObj.m_requestInfo.friend_num = 0;
					anumObj.m_requestInfo.level = GlobalDatas.m_userdata.m_colonyLevel;
					anumObj.m_requestInfo.name = GlobalDatas.m_userdata.m_userName;
					anumObj.m_requestInfo.class_level = 1;
					anumObj.m_requestInfo.leader_id = 30000101;
					anumObj.m_requestInfo.trade_num = (byte)GameParameter.getRandum(10);
					
					
					//フレンド本人検査
					if(anumObj.m_state == 1 && anumObj.m_friendInfo.user_id == anumObj.m_requestInfo.user_id)anumObj.m_state = 7;
					// The same state 1 → 7 and 2 → 8 overrides as the network callback are applied
					// here.
					if(anumObj.m_state == 2 && anumObj.m_requestInfo.user_id == (int)GlobalDatas.m_userdata.m_userID)anumObj.m_state = 8;
					
					m_tradeInfoList.Add(anumObj);
				}
			}
			
			// Fixed counts of 0 of 3 for the completed trades shown in the header.
			TradeCommonData.m_tradeNum = 0;
			TradeCommonData.m_tradeNumMax = 3;
			
			// Called without reset, so the scroll position stays as it was.
			pageReset();
		}
		else
		{
			// Blocks main until the save-data request at the end of this array clears the flag.
			m_connect = true;
			m_manager.connectStart(new NetworkThreadObject[]{
											NetworkThread.createTimeThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TRADE),
											createLoadTradeNumThread(NetworkSetting.IS_DUMMY_CONNECT_TRADE),
											createBaseInfoeThread(NetworkSetting.IS_DUMMY_CONNECT_TRADE),
											createLoadTradeStateThread(NetworkSetting.IS_DUMMY_CONNECT_TRADE,update),
											createLoadSaveDataThread(NetworkSetting.IS_DUMMY_CONNECT_TRADE)
								});
		}
	
	}
	
	//###########################
	
	private NetworkThreadObject createLoadTradeNumThread(bool dummy = true)
	{
		// Asks for the local user's trade counts; success updates the shared completed and send
		// counters.
		return new NetworkThreadObject(delegate 
			{
				PrilaLio.GameConnectProt.get_trade_count_Q r = new PrilaLio.GameConnectProt.get_trade_count_Q(){
															user_id = (int)GlobalDatas.m_userdata.m_userID};
				return r;
			},
			m_manager.createSuccessCall(delegate (PrilaLio.GameConnect.GssProtocolBase r)
			{
				// A null or unsuccessful response leaves the previous counts unchanged.
				if(r == null){return;}
				PrilaLio.GameConnectProt.get_trade_count_R tradeCountData = (PrilaLio.GameConnectProt.get_trade_count_R)r;
				
				if(tradeCountData.success == 0)
				{
					return;
				}
				
				// The current values are capped at their maximum: now 5 with max 3 stores 3.
				TradeCommonData.m_tradeNum = (tradeCountData.now >= tradeCountData.max) ? tradeCountData.max : tradeCountData.now;
				TradeCommonData.m_tradeNumMax = tradeCountData.max;
				
				TradeCommonData.m_tradeSendNum = (tradeCountData.send_now >= tradeCountData.send_max) ? tradeCountData.send_max : tradeCountData.send_now;
				TradeCommonData.m_tradeSendNumMax = tradeCountData.send_max;
			}),
			m_manager.createErrorCall(delegate()
			{
				LocalSaveData.deleteTicketID();
				// On error the connection flag is cleared so main can handle input again.
				m_connect = false;
			}),
			dummy,//
			200
		);
	}
	
	/// <summary>
	/// Requests page m_pageNumNow of the current tab, ListViweMax rows at a time. On success it
	/// replaces m_tradeInfoList and calls pageReset with the given reset flag.
	/// </summary>
	private NetworkThreadObject createLoadTradeStateThread(bool dummy = true, byte reset = 0)
	{
		return new NetworkThreadObject(delegate
			{
				// The request reads m_tab and m_pageNumNow when the builder runs, so callers set
				// both before starting the connection.
				PrilaLio.GameConnectProt.get_trade_state_list_Q r = new PrilaLio.GameConnectProt.get_trade_state_list_Q(){user_id = (int)GlobalDatas.m_userdata.m_userID,
														type = TradeCommonData.m_tab,
														page_number = (short)m_pageNumNow,
														one_num = TradeListTop.ListViweMax};
				return r;
			},
			m_manager.createSuccessCall(delegate (PrilaLio.GameConnect.GssProtocolBase r)
			{
				if(r == null){return;}
				PrilaLio.GameConnectProt.get_trade_state_list_R StateListData = (PrilaLio.GameConnectProt.get_trade_state_list_R)r;
				
				if(StateListData.success == 0)
				{
					return;
				}
				
				//最大数の更新
				TradeCommonData.m_dataNumMax = StateListData.all_num;
				
				// The in-progress total is kept only for tab 1 and shown in the header, capped at
				// 999.
				if(TradeCommonData.m_tab == 1)
				{
					TradeCommonData.m_tradeRunNum = StateListData.all_num;
					if(TradeCommonData.m_tradeRunNum >= 999)TradeCommonData.m_tradeRunNum = 999;
					
				}
				
				//ページ開けによる、all_num = 0、num == 0処理が入るかもしれないので
				if(m_pageNumNow != 1 && StateListData.num == 0)
				{
					// An empty page past the first goes back to page 1 and sets m_reset so main
					// shows a caution and reloads; pageReset is skipped, so the old rows remain
					// until then.
					m_tradeInfoList.Clear();
					m_pageNumNow = 1;
					
					//ここはページ１を要求した方の再処理
					m_reset = true;
					return;
				}
						
				// Records are read by index from the parallel arrays, up to the num value in the
				// response.
				m_tradeInfoList.Clear();
					
				for(int i = 0 ; i < StateListData.num ; i++)
				{
					TradeInfo anumObj = new TradeInfo();
						
					anumObj.m_friendInfo = ALVEDEX_FriendInfo.createObject(StateListData.friend_array[i]);
					
					anumObj.m_requestInfo = ALVEDEX_FriendInfo.createObject(StateListData.request_array[i]);
					
					anumObj.m_controlIndex = StateListData.admin_id_array[i];
					
					anumObj.m_state = StateListData.state_array[i];
					
					anumObj.m_time = StateListData.time_array[i];
					
					//フレンド本人検査
					if(anumObj.m_state == 1 && anumObj.m_friendInfo.user_id == (int)GlobalDatas.m_userdata.m_userID)anumObj.m_state = 7;
					// State 1 becomes 7 when the friend side is the local user, and state 2
					// becomes 8 when the request side is.
					if(anumObj.m_state == 2 && anumObj.m_requestInfo.user_id == (int)GlobalDatas.m_userdata.m_userID)anumObj.m_state = 8;
					
					m_tradeInfoList.Add(anumObj);
				}
				
				//進行中タグのみ、ソートをかける
				if(TradeCommonData.m_tab == 1)
				{
					//大きい値でソート
					m_tradeInfoList.Sort(delegate(TradeInfo info1, TradeInfo info2)
					{
						// Higher states come first on the in-progress tab. List.Sort is not
						// stable, so records with equal states may change order.
						if(info1.m_state < info2.m_state) return 1;
						else if(info1.m_state > info2.m_state) return -1;
						else return 0;
					});
				}
				
				// Rebuilds rows and page flags from the new records; reset 1 also scrolls back to
				// the top.
				pageReset(reset);
				
			}),
			m_manager.createErrorCall(delegate()
			{
				LocalSaveData.deleteTicketID();
				m_connect = false;
			}),
			dummy,//
			200
		);
	}
	
	/// <summary>
	/// Fetches base info for the stored user ID and keeps only the present flag, which enables the
	/// middle button.
	/// </summary>
	private NetworkThreadObject createBaseInfoeThread(bool dummy = true)
	{
		return new NetworkThreadObject(delegate 
			{
				var r = new PrilaLio.GameConnectProt.get_bases_info_Q(){user_id = LocalSaveData.getUserID()};
				
				return r;
			},
			m_manager.createSuccessCall(delegate (PrilaLio.GameConnect.GssProtocolBase r)
			{
				if(r == null)
				{
					return;
				}
				PrilaLio.GameConnectProt.get_bases_info_R baseInfo = (PrilaLio.GameConnectProt.get_bases_info_R)r;
				
				if(baseInfo.success == 0)
				{
					return;
				}
				
				// Any positive value makes drawFunc enable the middle button.
				m_present_num = baseInfo.present_flag;
			}),
			m_manager.createErrorCall(delegate()
			{
				m_connect = false;
				LocalSaveData.deleteTicketID();
			}),
			dummy,//
			200
		);
	}
	
	/// <summary>
	/// Last request in each array: loads the save data into the global user data and then clears
	/// m_connect whatever the outcome.
	/// </summary>
	private NetworkThreadObject createLoadSaveDataThread(bool dummy = true)
	{
		return new NetworkThreadObject(delegate 
			{
				var r = new PrilaLio.GameConnectProt.load_save_data_Q(){user_id = LocalSaveData.getUserID()};
				return r;
			},
			m_manager.createSuccessCall(delegate (PrilaLio.GameConnect.GssProtocolBase r)
			{
				// Exceptions from the cast or from reading the first save entry are caught and
				// printed, so the flag below is still cleared.
				try
				{
					// A null response clears the flag and returns early, as the error path does.
					if(r == null){LocalSaveData.deleteTicketID(); m_connect = false; return;}
					PrilaLio.GameConnectProt.load_save_data_R loadSaveData = (PrilaLio.GameConnectProt.load_save_data_R)r;
				
					// Only the first entry of save_data is used.
					GlobalDatas.m_userdata.createDataToServer(loadSaveData.save_data[0]);
				}
				catch (System.Exception e)
				{
					ZenleVo.PsUtility.PrintStackTrace(e);
				}
				
				LocalSaveData.deleteTicketID();
				
				// Clearing this releases main; it is the point where a started page or tab reload
				// ends.
				m_connect = false;
			}),
			m_manager.createErrorCall(delegate()
		   {
				m_connect = false;
				LocalSaveData.deleteTicketID();
		   }),
		   dummy,//
		   200
		);
	}
}
