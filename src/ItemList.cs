/*
 * A menu sub-scene that lists the player's held items as a thumbnail grid with a detail panel for
 * the selected one. The START value chosen at construction sets the mode: the plain list lets the
 * player use or sell items, while the other modes pick one item and hand its id back through the
 * Callback and then close. listUpdate copies the nonzero entries of GlobalDatas into m_itemList,
 * SortManager sorts them and rebuilds the thumbnails, and frame_main, run inside m_frame, moves
 * m_index when a thumbnail is tapped. main steps the dni state each frame, and confirmation popups
 * and network success or error callbacks move it on. Using an item runs endSave's chain of server
 * threads, which ends in a result popup and then a log-and-refresh state.
 */
using System;
using System.Collections.Generic;
using IRes.Math;
using IRes;
using System.Linq;
using UnityEngine;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using Vector3 = UnityEngine.Vector3;
using Color = UnityEngine.Color;

/// <summary>
/// Sub-scene pushed by MenuScene; the manager calls init once, then main and draw every frame until
/// a popScene in state 4 or 99 removes it.
/// </summary>
public class ItemList : MenuScene.MenuSubScene{

	private delegate void CallMain();

	/// <summary>
	/// Mode of the list. START_FADE is the full list with use and sell. START2_FADE, START4_FADE
	/// and START5_FADE return the chosen id through the callback. START3_FADE does the same but
	/// refuses items whose trade_flag is 0. START5_FADE also narrows the list itself to
	/// SuperLimitBreakItem_id.
	/// </summary>
	public enum START
	{
		START_FADE,
		START2_FADE,
		START3_FADE,
		START4_FADE,
		START5_FADE,
		START_END,
	};

	/// <summary>
	/// Receives the chosen item id as a decimal string, or "0" when the hazusu button clears the
	/// current choice.
	/// </summary>
	public delegate void Callback(string id);


	/// <summary>
	/// START value stored as int, so every mode test in this class casts the enum member for the
	/// comparison.
	/// </summary>
	private int m_startWork;

	private MenuScene m_manager;

	/// <summary>
	/// Right-hand button column. Slot 2 is shared by the all-sell button and the hazusu button, and
	/// draw shows only one of them for any given mode.
	/// </summary>
	public Vector3[] ButtonPos = new Vector3[]{new Vector3(630f,80f,0f),new Vector3(630f,180f,0f),new Vector3(630f,280f,0f),new Vector3(630f,380f,0f)};
	/// <summary>
	/// 0 sorts ascending and 1 descending; the sort button toggles it and both comparers in
	/// sameType_Sort read it.
	/// </summary>
	private byte m_sort_flag;
	private int m_item_max_num;

	/// <summary>
	/// Two title sprite layers; initFunc replaces these placeholders with sprites loaded from
	/// page_title.bytes at sequences 0 and 22.
	/// </summary>
	SpriteAnimeObject[] m_listAnimObj = new SpriteAnimeObject[]{
		new SpriteAnimeObject(),
		new SpriteAnimeObject()
	};

	/// <summary>
	/// Slots 1 to 4 are the sprites shown for the sell, all-sell, return and hazusu buttons, and
	/// draw tints 1, 2 and 4 grey or white.
	/// </summary>
	SpriteAnimeObject[] m_buttonAnimObj = new SpriteAnimeObject[]{
		new SpriteAnimeObject(),
		new SpriteAnimeObject(),
		new SpriteAnimeObject(),
		new SpriteAnimeObject(),
		new SpriteAnimeObject()
	};
	IResTouchButton m_sortbutton = new IResTouchButton();
	IResTouchButton m_disposalbutton = new IResTouchButton();
	IResTouchButton m_alldisposalbutton = new IResTouchButton();
	IResTouchButton m_hazusubutton = new IResTouchButton();
	IResTouchButton m_returnbutton = new IResTouchButton();

	/// <summary>
	/// The sell flags are recomputed each frame in state 2 and again on a thumbnail tap. They gate
	/// both the button handling and the tint in draw.
	/// </summary>
	bool m_disposal  = true;
	bool m_alldisposal = true;

	/// <summary>
	/// Id of the item the caller currently has set; 0 means none, which greys out and deactivates
	/// the hazusu button.
	/// </summary>
	int m_useItemId;

	/// <summary>
	/// Detail panel for m_index; while its isTouchUpEnd reports nonzero, main does nothing else
	/// that frame.
	/// </summary>
	OpItemDetaileObject m_opItemDetaileObj;
	List<ItemData> m_itemList = new List<ItemData>();
	/// <summary>
	/// Selected position, used as an index into both m_itemList and m_thumbnailObj; listUpdate and
	/// pageReset both reset it to 0.
	/// </summary>
	int m_index;
	SpriteAnimeObject m_cord_anim = new SpriteAnimeObject();

	int m_pageNumNow = 1;
	int m_pageNumMax = 1;

	/// <summary>
	/// One thumbnail per entry of the user's whole item collection, so index i matches
	/// m_itemList[i] only while i is below m_itemList.Count.
	/// </summary>
	List<ThumbnailObject> m_thumbnailObj = new List<ThumbnailObject>();

	CallMain m_main;
	CallMain m_draw;
	/// <summary>
	/// EN value captured before an EN item is used, so the result popup can show the before and
	/// after values.
	/// </summary>
	float localpoint;

	/// <summary>
	/// Scrolling window that hosts the thumbnail grid through the frame_main and frame_draw
	/// callbacks registered in initFunc.
	/// </summary>
	IResWindowFrame m_frame = new IResWindowFrame();
	/// <summary>
	/// Popup currently shown; main runs it only in state 20, and its button callback sets the next
	/// dni state.
	/// </summary>
	CautionObject m_caution;

	GuideObject m_guideObj;
	SpriteAnimeObject m_page_anim;

	public Callback m_callId;

	/// <summary>
	/// Only stores its arguments; nothing is read from GlobalDatas until init runs.
	/// </summary>
	public ItemList(MenuScene scene , START startwork , int useItemId = 0)
	{
		m_manager = scene;
		m_startWork = (int)startwork;
		m_useItemId = useItemId;
	}

	/*利用可能クエスチケットアイテム*/
	public static int[] QuestItem_id = new int[]{
		80000601,
		80000602,
		80000603,
		80000701,
		80000702,
		80000703,
		80000801,
		80000901,
		80000902,
		80000903,
		80000904,
		80000905,
		80000906,

	};

	/// <summary>
	/// Holds the same ids as QuestItem_id; START4_FADE dims against this array and START2_FADE
	/// against QuestItem_id.
	/// </summary>
	public static int[] RaidBossItem_id = new int[]{
		80000601,
		80000602,
		80000603,
		80000701,
		80000702,
		80000703,
		80000801,
		80000901,
		80000902,
		80000903,
		80000904,
		80000905,
		80000906,
		
	};

	/// <summary>
	/// Whitelist for START5_FADE. listUpdate leaves other items out of the list entirely rather
	/// than dimming them.
	/// </summary>
	public static int[] SuperLimitBreakItem_id = new int[]{
		80001132,
		80001133,
		80001134,
		80001135,
	};

	public static int[] ContinueItem_id = new int[]{
		80001125,
	};

	/// <summary>
	/// 最初に呼ばれる処理
	/// </summary>
	public override void init(){
		initFunc();
		
	}

	void initFunc()
	{
		// Restarts the state machine at 0, so the screen passes through states 0 and 1 before it
		// takes input.
		dni = 0;

		// Runs before the detail panel exists. On the first init m_opItemDetaileObj is still null,
		// so pageReset's null checks skip the panel and it is filled explicitly further down.
		listUpdate();

		m_listAnimObj[0] = new SpriteAnimeObject();
		m_listAnimObj[0].LoadFromFile(GameResourcesRoot.MENU_PATH +"data/anim/page_title.bytes");
		m_listAnimObj[0].ChangeSeq(0);
		m_listAnimObj[0].m_scale = new Vector3(1f,1f,1f);
		m_listAnimObj[0].m_pos = new Vector3(0f,0f,0f);
		m_listAnimObj[0].Update();
		
		m_listAnimObj[1] = new SpriteAnimeObject();
		m_listAnimObj[1].LoadFromFile(GameResourcesRoot.MENU_PATH +"data/anim/page_title.bytes");
		m_listAnimObj[1].ChangeSeq(22);
		m_listAnimObj[1].m_scale = new Vector3(1f,1f,1f);
		m_listAnimObj[1].m_pos = new Vector3(0f,0f,0f);
		m_listAnimObj[1].Update();



		m_buttonAnimObj[0] = new SpriteAnimeObject();
		m_buttonAnimObj[0].LoadFromFile(GameResourcesRoot.MENU_PATH +"data/anim/halo.bytes");
		m_buttonAnimObj[0].ChangeSeq(76);
		m_buttonAnimObj[0].m_scale = new Vector3(1f,1f,1f);
		m_buttonAnimObj[0].m_pos = ButtonPos[0];
		m_buttonAnimObj[0].Update();

		
		m_buttonAnimObj[1] = new SpriteAnimeObject();
		m_buttonAnimObj[1].LoadFromFile(GameResourcesRoot.MENU_PATH +"data/anim/halo.bytes");
		m_buttonAnimObj[1].ChangeSeq(74);
		m_buttonAnimObj[1].m_scale = new Vector3(1f,1f,1f);
		m_buttonAnimObj[1].m_pos = ButtonPos[1];
		m_buttonAnimObj[1].Update();

		
		m_buttonAnimObj[2] = new SpriteAnimeObject();
		m_buttonAnimObj[2].LoadFromFile(GameResourcesRoot.MENU_PATH +"data/anim/halo.bytes");
		m_buttonAnimObj[2].ChangeSeq(78);
		m_buttonAnimObj[2].m_scale = new Vector3(1f,1f,1f);
		m_buttonAnimObj[2].m_pos = ButtonPos[2];
		m_buttonAnimObj[2].Update();

		
		m_buttonAnimObj[3] = new SpriteAnimeObject();
		m_buttonAnimObj[3].LoadFromFile(GameResourcesRoot.MENU_PATH +"data/anim/halo2.bytes");
		m_buttonAnimObj[3].ChangeSeq(4);
		m_buttonAnimObj[3].m_scale = new Vector3(1f,1f,1f);
		m_buttonAnimObj[3].m_pos = ButtonPos[3];
		m_buttonAnimObj[3].Update();



		// Placed at ButtonPos[2], the same spot as the all-sell sprite. Only one of the two is
		// drawn in any mode.
		m_buttonAnimObj[4] = new SpriteAnimeObject();
		m_buttonAnimObj[4].LoadFromFile(GameResourcesRoot.MENU_PATH +"data/anim/halo.bytes");
		m_buttonAnimObj[4].ChangeSeq(94);
		m_buttonAnimObj[4].m_scale = new Vector3(1f,1f,1f);
		m_buttonAnimObj[4].m_pos = ButtonPos[2];
		m_buttonAnimObj[4].Update();

		// The sort button gets its own sprite rather than m_buttonAnimObj[0]; main swaps it for
		// halo2 sequence 24 or halo sequence 76 when sorting is toggled.
		SpriteAnimeObject sortanim = new SpriteAnimeObject();
		sortanim.LoadFromFile(GameResourcesRoot.MENU_PATH +"data/anim/halo.bytes");
		sortanim.ChangeSeq(76);

		m_sortbutton.Text = "昇順\nソート";
		m_sortbutton.Height = 80;
		m_sortbutton.Width = 80;
		m_sortbutton.setSpriteAnime(sortanim,0,0,false,false);
		m_sortbutton.noTouchIndex = 76;
		m_sortbutton.onTouchIndex = 77;
		m_sortbutton.Pos = ButtonPos[0];
		m_sortbutton.m_touchSe = 4;

		m_disposalbutton.Text = "売却";
		m_disposalbutton.Height = 80;
		m_disposalbutton.Width = 80;
		m_disposalbutton.setSpriteAnime(m_buttonAnimObj[1],0,0,false,true);
		m_disposalbutton.noTouchIndex = 74;
		m_disposalbutton.onTouchIndex = 75;
		m_disposalbutton.Pos = ButtonPos[1];
		m_disposalbutton.m_touchSe = 4;

		m_alldisposalbutton.Text = "全売却";
		m_alldisposalbutton.Height = 80;
		m_alldisposalbutton.Width = 80;
		m_alldisposalbutton.setSpriteAnime(m_buttonAnimObj[2],0,0,false,true);
		m_alldisposalbutton.noTouchIndex = 78;
		m_alldisposalbutton.onTouchIndex = 79;
		m_alldisposalbutton.Pos = ButtonPos[2];
		m_alldisposalbutton.m_touchSe = 4;


		m_hazusubutton.Text = "はずす";
		m_hazusubutton.Height = 80;
		m_hazusubutton.Width = 80;
		m_hazusubutton.setSpriteAnime(m_buttonAnimObj[4],0,0,false,true);
		m_hazusubutton.noTouchIndex = 94;
		m_hazusubutton.onTouchIndex = 95;
		m_hazusubutton.Pos = ButtonPos[2];
		m_hazusubutton.m_touchSe = 4;


		// Greyed out from the start when no item is set. draw re-evaluates this every frame in
		// modes 2, 4 and 5.
		if(m_useItemId == 0)
		{
			m_hazusubutton.m_active = false;
			m_buttonAnimObj[4].color = new SpriteAnimetion.Color(64,64,64,255);
		}
		m_returnbutton.Text = "戻る";
		m_returnbutton.Height = 80;
		m_returnbutton.Width = 80;
		m_returnbutton.setSpriteAnime(m_buttonAnimObj[3],0,0,false,true);
		m_returnbutton.noTouchIndex = 4;
		m_returnbutton.onTouchIndex = 5;
		m_returnbutton.Pos = ButtonPos[3];
		m_returnbutton.m_touchSe = 3;

		m_cord_anim = new SpriteAnimeObject();
		m_cord_anim.LoadFromFile(GameResourcesRoot.MENU_PATH +"data/anim/kyouka.bytes");
		m_cord_anim.ChangeSeq(7);

		// A real detail panel is built only for a non-empty list; its delegate runs when the
		// panel's action is confirmed.
		if(m_itemList.Count != 0)
		{
			m_opItemDetaileObj = OpItemDetaileObject.createObject(OpItemDetaileObject.DetaileType.ITEM_LIST,m_itemList[0].id,m_itemList[0] , m_startWork==(int)START.START_FADE?5:7,delegate(){
				
				// List mode. A zero count shows an OK popup that returns to state 2; otherwise a
				// yes/no popup leads to state 21, which runs endSave, or to state 22, which goes
				// back to state 2. Every branch sets dni to 20 so main runs the popup.
				if(m_startWork==(int)START.START_FADE)
				{
					if(m_itemList[m_index].m_num <= 0)
					{
						setCautionSingle("所持数がありません。",2);
						 dni = 20;
					}
					else if(m_itemList[m_index].id == 80000101||m_itemList[m_index].id == 80000102)
					{
						// Only the two ids checked here are blocked when LoaclPoint has already
						// reached m_maxEN.
						if(GlobalDatas.m_userdata.m_maxEN <= GlobalDatas.m_userdata.LoaclPoint)
						{
						 	setCautionSingle("クエストＥＮは最大値なので使用できません。",2);
							dni = 20;
						}
						else
						{
							setCaution("使用すると無くなりますがよろしいですか？");
							dni = 20;
						}
					}else
					{
						setCaution("使用すると無くなりますがよろしいですか？");
							dni = 20;
					}
					
				}
				else if(m_startWork==(int)START.START2_FADE||m_startWork==(int)START.START4_FADE||m_startWork==(int)START.START5_FADE)
				{
					// Selection modes pass the id to the caller, and state 99 then pops this scene
					// on the next frame.
					if(m_itemList[m_index].m_num <= 0)
					{
						 setCautionSingle("所持数がありません。",2);
						 dni = 20;
					}
					else
					{
						UseCall(m_itemList[m_index].id.ToString());
						dni = 99;
					}
				}else if(m_startWork==(int)START.START3_FADE)
				{
					// Trade mode checks trade_flag before the count, so an untradeable item gets
					// the trade message even when its count is zero.
					if(DataBaseItem.searchIDInfo(m_itemList[m_index].id).trade_flag == 0)
					 {
						setCautionSingle("トレード不可アイテムです。",2);
						 dni = 20;
					 }
					else
					{
						if(m_itemList[m_index].m_num <= 0)
						{
							 setCautionSingle("所持数がありません。",2);
							 dni = 20;
						}
						else
						{
							UseCall(m_itemList[m_index].id.ToString());
							dni = 99;
						}
					}
					
				}
			});
			m_opItemDetaileObj.m_pos = new Vector3(50f,90f,0f);
			// Panel mode from START: START_FADE gives 0, START2_FADE gives 1, START4_FADE gives 3,
			// and START3_FADE and START5_FADE fall to 2. pageReset and frame_main repeat the same
			// mapping.
			byte mode = 0;
			if(m_startWork==(int)START.START_FADE)
			{
				mode = 0;
			}else if(m_startWork==(int)START.START2_FADE)
			{
				mode = 1;

			}else if(m_startWork==(int)START.START4_FADE)
			{
				mode = 3;
			}else
			{
				mode = 2;
			}
			// m_index is 0 here because listUpdate just reset it, so the panel shows the first
			// sorted entry.
			m_opItemDetaileObj.update(m_itemList[m_index].id.ToString(),(short)m_itemList[m_index].m_num,mode);
		}
		else
		{
			// For an empty list the panel is built with an item whose id is 0 and with no
			// callback, and it is updated with the id string "-1".
			ItemData id0item = new ItemData();
			id0item.id = 0;
			id0item.m_num = 0;
			m_opItemDetaileObj = OpItemDetaileObject.createObject(OpItemDetaileObject.DetaileType.ITEM_LIST,0,id0item,0,null);
			m_opItemDetaileObj.m_pos = new Vector3(50f,90f,0f);
			m_opItemDetaileObj.update("-1",(short)0,0);
		}
		// Chooses the guide text for the mode; START2_FADE and START4_FADE share the same text.
		if(m_startWork==(int)START.START_FADE)
		{
			m_guideObj = GuideObject.createObject("あなたが所持しているアイテムのリストです。売却してＣＡＰＩＴＡＬにする事も出来ます。",550f);
		}
		if(m_startWork==(int)START.START2_FADE)
		{
			m_guideObj = GuideObject.createObject("クエストで使用するアイテムを選択してください。",550f);
		}
		if(m_startWork==(int)START.START3_FADE)
		{
			m_guideObj = GuideObject.createObject("トレードに出すアイテムを１枚選択してください。",550f);
		}
		if(m_startWork==(int)START.START4_FADE)
		{
			m_guideObj = GuideObject.createObject("クエストで使用するアイテムを選択してください。",550f);
		}
		if(m_startWork==(int)START.START5_FADE)
		{
			m_guideObj = GuideObject.createObject("超限界突破で使用するアイテムを選択してください。",550f);
		}
		
		m_guideObj.m_pos.set(0f,50f,0f);


		m_page_anim = new SpriteAnimeObject();
		m_page_anim.LoadFromFileResouce("FrameWork/Caution/use.bytes");
		m_page_anim.ChangeSeq(6);

		m_frame.setWindowSize(720f,270f,720f,650f);
		m_frame.m_pos = new IRes.Math.Vector3(0f,210f,0f);
		m_frame.m_frameColor = new Color(1,1,1,0);
		// Routes the frame's input and drawing to frame_main and frame_draw, so thumbnail taps and
		// drawing happen inside the frame's scroll.
		m_frame.addObject(new IResCallBackObject(frame_main, frame_draw));
		// In list mode a storage-over check runs on entry; if it fires, state 20 waits on the
		// popup, and its OK returns to state 0.
		if(m_startWork==(int)START.START_FADE)
		{
			overlistcheck(0);
		}

	}

	/// <summary>
	/// Rebuilds m_itemList from GlobalDatas and then sorts it and rebuilds the thumbnails through
	/// SortManager. Because m_index goes back to 0, any refresh after selling or using selects the
	/// first entry again.
	/// </summary>
	public void listUpdate()
	{
		m_index = 0;
		m_itemList.Clear();
		
		for( int i = 0 ; i < GlobalDatas.m_userdata.m_items.Count() ; i ++)
		{
				// Skips entries whose count is exactly 0; any other count, negative included, is
				// kept.
				if(GlobalDatas.m_userdata.m_items[i].m_num != 0)
				{
					if(m_startWork==(int)START.START5_FADE)
					{
						bool isokcheck = false;
						for(int k = 0 ; k < SuperLimitBreakItem_id.Length ; k++)
						{
							if(GlobalDatas.m_userdata.m_items[i].id == SuperLimitBreakItem_id[k])
							{
								
								isokcheck = true;
							}
						}
						if(isokcheck)
						{
							m_itemList.Add(GlobalDatas.m_userdata.m_items[i]);
						}
					}else
					{
						m_itemList.Add(GlobalDatas.m_userdata.m_items[i]);
					}
				}
		}
		SortManager();

	}



	/// <summary>
	/// Rebuilds every thumbnail and refreshes the detail panel for m_index 0. The grid has five
	/// columns at a 110 px pitch: i = 7 gives x = 110*2+40 = 260 and y = 110*1 = 110.
	/// </summary>
	public void pageReset()
	{
		m_index = 0;
		m_thumbnailObj.Clear();
		
		for( int i = 0; i < GlobalDatas.m_userdata.m_items.Count; i ++ )
		{
			ThumbnailObject m_contentThumbnail = null;
			
			// Positions past the filtered list get a blank, inactive thumbnail, so the grid always
			// has one cell per entry of the whole collection.
			if(m_itemList.Count <= i)
			{
				m_contentThumbnail = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(0),false,0);
				
				
				m_contentThumbnail.m_pos = new Vector3(
					(float)(110*(i%5)+40),
					(float)(110*(i/5))
					,0f);
				m_contentThumbnail.m_button.m_touchSe = 1;
				m_contentThumbnail.m_button.m_active = false;
				m_contentThumbnail.setImageSize(100f,100f);

				m_thumbnailObj.Add(m_contentThumbnail);
			}else
			{
				m_contentThumbnail = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(m_itemList[i].id),false,0);
				
				
				m_contentThumbnail.m_pos = new Vector3(
					(float)(110*(i%5)+40),
					(float)(110*(i/5))
					,0f);
				m_contentThumbnail.m_button.m_touchSe = 1;
				
				
				
				// Dim by default and undim when the count is positive; the mode checks below may
				// override this.
				m_contentThumbnail.addNumIcon(m_itemList[i].m_num,false);
				m_contentThumbnail.setDim(true);
				if(m_itemList[i].m_num > 0)
				{
					m_contentThumbnail.setDim(false);
				}
				// In START2_FADE the id check replaces the count-based dim: only ids in
				// QuestItem_id end up undimmed.
				if(m_startWork==(int)START.START2_FADE)
				{
					 m_contentThumbnail.setDim(true);
					 for(int j = 0 ; j < QuestItem_id.Length ; j++)
					 {
						  if(m_itemList[i].id == QuestItem_id[j])
						  {
						  	m_contentThumbnail.setDim(false);;
						  	break;
						  }
					 }
				}

				if(m_startWork==(int)START.START4_FADE)
				{
					 m_contentThumbnail.setDim(true);
					 for(int j = 0 ; j < RaidBossItem_id.Length ; j++)
					 {
						  if(m_itemList[i].id == RaidBossItem_id[j])
						  {
						  	m_contentThumbnail.setDim(false);;
						  	break;
						  }
					 }
				}
				
				// Trade mode only adds dimming for untradeable items and keeps the count-based
				// result otherwise.
				if(m_startWork==(int)START.START3_FADE)
				{
					if(DataBaseItem.searchIDInfo(m_itemList[i].id).trade_flag == 0)
					 {
						  m_contentThumbnail.setDim(true);
					 }
				}
				
				m_contentThumbnail.setImageSize(100f,100f);
				
				m_thumbnailObj.Add(m_contentThumbnail);
			}

		}

		// The panel shows the first entry only if it has a positive count; otherwise it falls back
		// to the "-1" placeholder.
		if(m_itemList.Count != 0 && m_itemList.Count > m_index && m_itemList[m_index].m_num > 0 )
		{
			if(m_opItemDetaileObj != null)
			{
				byte mode = 0;
				if(m_startWork==(int)START.START_FADE)
				{
					mode = 0;
				}else if(m_startWork==(int)START.START2_FADE)
				{
					mode = 1;
					
				}else if(m_startWork==(int)START.START4_FADE)
				{
					mode = 3;
				}else
				{
					mode = 2;
				}
				m_opItemDetaileObj.update(m_itemList[m_index].id.ToString(),(short)m_itemList[m_index].m_num ,mode);
			}
			
			
		}else
		{
			if(m_opItemDetaileObj != null)
			{
				byte mode = 0;
				if(m_startWork==(int)START.START_FADE)
				{
					mode = 0;
				}else if(m_startWork==(int)START.START2_FADE)
				{
					mode = 1;
					
				}else if(m_startWork==(int)START.START4_FADE)
				{
					mode = 3;
				}else
				{
					mode = 2;
				}
				m_opItemDetaileObj.update("-1",(short)0,0);
			}
			
		}
	}


	/// <summary>
	/// Per-frame logic driven by dni. The early return below also skips the sprite updates at the
	/// end of the method for that frame.
	/// </summary>
	public override void main(IResInput input){

		m_guideObj.main();

		if(m_opItemDetaileObj.isTouchUpEnd() != 0)
		{
			return;
		}

		switch(dni)
		{
		// States 0 and 1 only step forward, so input handling begins in state 2 on the third
		// frame.
		case 0:
			if(m_startWork == (int)START.START_FADE)
			{
				
			}

			if(m_startWork == (int)START.START2_FADE || m_startWork == (int)START.START3_FADE || m_startWork == (int)START.START4_FADE || m_startWork == (int)START.START5_FADE )
			{
			}
			dni = 1;
			break;
		case 1:
			if(m_startWork == (int)START.START_FADE)
			{
			}

			if(m_startWork == (int)START.START2_FADE || m_startWork == (int)START.START3_FADE || m_startWork == (int)START.START4_FADE || m_startWork == (int)START.START5_FADE )
			{
			}
			dni = 2;
			break;
		case 2:

			// Sell is allowed only for a non-empty list whose selected entry has a positive count,
			// and never in modes 2, 4 and 5.
			m_disposal = false;
			m_alldisposal = false;
			if(m_itemList != null)
			{
				if(m_itemList.Count != 0 && m_itemList[m_index].m_num > 0)
				{
					m_disposal = true;
					m_alldisposal = true;
					if(m_startWork == (int)START.START2_FADE || m_startWork == (int)START.START4_FADE || m_startWork == (int)START.START5_FADE)
					{
						m_disposal = false;
						m_alldisposal = false;
					}
				}
			}
			


			// The frame runs before the buttons, so a thumbnail tap changes m_index before any
			// button reads it in the same frame.
			m_frame.main(input);

			// The buttons form one else-if chain, so at most one is handled per frame: sort, sell,
			// all-sell, hazusu, then return.
			if(m_sortbutton.isTouchUp(input))
			{
				if(m_sort_flag == 0)
				{
					m_sort_flag = 1;
					SpriteAnimeObject sortanim = new SpriteAnimeObject();
					sortanim.LoadFromFile(GameResourcesRoot.MENU_PATH +"data/anim/halo2.bytes");
					sortanim.ChangeSeq(24);
					m_sortbutton.setSpriteAnime(sortanim,0,0,false,false);
					
					m_sortbutton.noTouchIndex = 24;
					m_sortbutton.onTouchIndex = 25;
					m_sortbutton.m_object.Update();
					// SortManager re-sorts with the new flag and calls pageReset, which moves the
					// selection back to index 0.
					SortManager();
				}else
				{
					m_sort_flag = 0;
					SpriteAnimeObject sortanim = new SpriteAnimeObject();
					sortanim.LoadFromFile(GameResourcesRoot.MENU_PATH +"data/anim/halo.bytes");
					sortanim.ChangeSeq(76);
					m_sortbutton.setSpriteAnime(sortanim,0,0,false,false);
					
					m_sortbutton.noTouchIndex = 76;
					m_sortbutton.onTouchIndex = 77;
					m_sortbutton.m_object.Update();
					SortManager();
				}
				return;
			}
			else if(m_disposal && m_disposalbutton.isTouchUp(input))
			{
				// Each break leaves the whole switch, so the detail panel skips its input this
				// frame while the sprite updates still run.
				if(m_itemList.Count == 0)
				{
					break;
				}

				if(m_startWork == (int)START.START2_FADE)
				{
					break;
				}

				if(m_startWork == (int)START.START3_FADE)
				{
					break;
				}
				if(m_startWork == (int)START.START4_FADE)
				{
					break;
				}
				if(m_startWork == (int )START.START5_FADE)
				{
					break;
				}
				// Opens the sell window for the selected entry. Every callback branch ends in
				// listUpdate, which resets m_index to 0 and rebuilds the thumbnails.
				DisposalWindow m_manager_window = new DisposalWindow(this.m_manager,DisposalWindow.TYPE.ITEM,m_itemList[m_index],0);
				m_manager_window.setCallBack(delegate(short index) {
					if(index == -1)
					{
						listUpdate();
					}
					else if(m_itemList[m_index].m_num < 0)
					{
						m_index--;
						if(m_index < 0)
						{
							m_index = 0;
						}
						listUpdate();
					
					}
					else
					{
						listUpdate();
					}});
				// The window is pushed as a sub-scene on top of this one, and this scene keeps its
				// state 2 underneath.
				m_manager.addSubScene(new MenuScene.MenuSubScene[]{
					m_manager_window,
				});
				return;
			}
			else if(m_alldisposal && m_alldisposalbutton.isTouchUp(input))
			{
				if(m_itemList.Count == 0)
				{
					break;
				}
				if(m_startWork == (int)START.START2_FADE)
				{
					break;
				}

				if(m_startWork == (int)START.START3_FADE)
				{
					break;
				}
				if(m_startWork == (int)START.START4_FADE)
				{
					break;
				}
				if(m_startWork == (int)START.START5_FADE)
				{
					break;
				}
				DisposalWindow m_manager_window = new DisposalWindow(this.m_manager,DisposalWindow.TYPE.ITEM,m_itemList[m_index],-1);
				m_manager_window.setCallBack(delegate(short index) {
					if(index == -1)
					{
						listUpdate();
					}
				});
				m_manager.addSubScene(new MenuScene.MenuSubScene[]{
					m_manager_window,
				});
				return;
			}
			else if(m_hazusubutton.isTouchUp(input))
			{
				// Tells the caller to clear its choice with "0" and then leaves through state 3;
				// clearing m_useItemId makes draw grey the button out again.
				UseCall("0");
				m_useItemId = 0;
				dni = 3;
				return;
			}
			else if(m_returnbutton.isTouchUp(input) || input.isBackKey())
			{
				dni = 3;
				return;
			}

			// The panel gets input only when no button used the frame.
			if(m_opItemDetaileObj != null)
			{
				m_opItemDetaileObj.exec(input);
			}

			break;
		case 3:
			if(m_startWork == (int)START.START_FADE)
			{
				
			}
			if(m_startWork == (int)START.START2_FADE || m_startWork == (int)START.START3_FADE || m_startWork == (int)START.START4_FADE  || m_startWork == (int)START.START5_FADE)
			{
			}
			// dni is set to 4 before overlistcheck, so a storage-over popup can override it with
			// 20 and send the state to 4 once dismissed.
			dni = 4;
			if(m_startWork == (int)START.START_FADE)
			{
				overlistcheck(4);
			}
			break;
		case 4:
			if(m_startWork == (int)START.START_FADE)
			{
			}
			if(m_startWork == (int)START.START2_FADE || m_startWork == (int)START.START3_FADE || m_startWork == (int)START.START4_FADE  || m_startWork == (int)START.START5_FADE)
			{
			}
			// Removes this scene from the manager's stack.
			m_manager.popScene(1);
			break;
		// While a popup is open only the popup runs; its callback decides the next state.
		case 20:

			if(m_caution != null)
			{
				m_caution.main(input);
			}

			
			break;
		case 21:
			// 100 has no case, so main idles while the network threads run; their callbacks or the
			// dummy path set the next state.
			dni = 100;
			endSave();
			break;
		case 22:
			dni = 2;
			break;
		case 23:
			// Logs the used item while m_index still points at it; listUpdate then resets m_index
			// and may drop an entry whose count reached zero.
			LogManager.setLog(LogManager.TYPE.ITEM, m_itemList[m_index].id, 0, 6, GameParameter.getTimeNow_string());
			LogManager.save_file(LogManager.TYPE.ITEM);
			listUpdate();
			pageReset();
			dni = 2;
			break;
		case 99:
			m_manager.popScene(1);
			break;
		}
		
		// Sprite animations advance after the state logic on every frame that did not return
		// early.
		foreach(SpriteAnimeObject m_anim in m_listAnimObj)
		{
			if(m_anim != null)
			{
				m_anim.Update();
			}
		}

		foreach(SpriteAnimeObject m_anim in m_buttonAnimObj)
		{
			if(m_anim != null)
			{
				m_anim.Update();
			}
		}
		
	}

	public override void fiexdMain ()
	{

	}

	/// <summary>
	/// 描画処理
	/// </summary>
	public override void draw(){

		// Drawing runs from back to front: background, titles, guide, capital, frame, buttons,
		// detail panel, and the popup last so it covers everything.
		IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_list.png",0f,0f,720f,480f,10f,Matrix44.createTranslate(0f,0f,0f),0.5f,0.5f,0.5f,1.0f,0,0,1,1);


		m_listAnimObj[0].Draw();
		m_listAnimObj[1].Draw();
		
		m_guideObj.draw();
		
		
		// Each text is drawn twice, black offset by 2 px and then white, to give a drop shadow.
		IRes2DManager.drawText("所持CAPITAL：" ,402f,26f,0,new Color(0,0,0),12f,12f,TextAnchor.MiddleLeft);
		IRes2DManager.drawText("所持CAPITAL：" ,400f,24f,0,new Color(1,1,1),12f,12f,TextAnchor.MiddleLeft);

		
		IRes2DManager.drawText(GlobalDatas.m_userdata.m_capital.ToString() ,702f,26f,0,new Color(0,0,0),12f,12f,TextAnchor.MiddleRight);
		IRes2DManager.drawText(GlobalDatas.m_userdata.m_capital.ToString() ,700f,24f,0,new Color(1,1,1),12f,12f,TextAnchor.MiddleRight);

		
		m_frame.draw();
		
		// Sort, sell and all-sell appear only in list mode, and their tint follows the flags that
		// main computes.
		if(m_startWork == (int)START.START_FADE)
		{
			m_sortbutton.draw();
		}
		if(m_startWork == (int)START.START_FADE)
		{
			if(m_disposal)
			{
				m_buttonAnimObj[1].color = new SpriteAnimetion.Color(255,255,255,255);
				m_buttonAnimObj[1].Draw();
			}
			
			if(!m_disposal)
			{
				m_buttonAnimObj[1].color = new SpriteAnimetion.Color(64,64,64,255);
				m_buttonAnimObj[1].Draw();
			}
		}
		

		if(m_startWork == (int)START.START_FADE)
		{
			if(m_alldisposal)
			{
				m_buttonAnimObj[2].color = new SpriteAnimetion.Color(255,255,255,255);
				m_buttonAnimObj[2].Draw();
			}
			
			if(!m_alldisposal)
			{
				m_buttonAnimObj[2].color = new SpriteAnimetion.Color(64,64,64,255);
				m_buttonAnimObj[2].Draw();
			}
		}

		// The hazusu button appears only in modes 2, 4 and 5, and its active state is recomputed
		// from m_useItemId on every draw.
		if(m_startWork == (int)START.START2_FADE || m_startWork == (int)START.START4_FADE || m_startWork == (int)START.START5_FADE)
		{
			if(m_useItemId == 0)
			{
				m_hazusubutton.m_active = false;
				m_buttonAnimObj[4].color = new SpriteAnimetion.Color(64,64,64,255);
			}else
			{
				m_hazusubutton.m_active = true;
				m_buttonAnimObj[4].color = new SpriteAnimetion.Color(255,255,255,255);
			}
			m_buttonAnimObj[4].Draw();

		}
		
		m_buttonAnimObj[3].Draw();
		if(m_opItemDetaileObj != null)
		{
			m_opItemDetaileObj.draw(true);
		}

		if(m_caution != null)
		{
			m_caution.draw();
		}
	}

	/// <summary>
	/// 再開処理
	/// </summary>
	public override void restart(){
	}

	/// <summary>
	/// 破棄処理
	/// </summary>
	public override void exit(){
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
	/// Frame_Main
	/// </summary>
	int frame_main(IResInput input)
	{
		// Selects the first thumbnail that reports a tap, points the panel and the sell flags at
		// it and re-applies that cell's dim rule; it always returns 0.
		for(int i = 0 ; i < m_thumbnailObj.Count ; i++)
		{
			if(m_thumbnailObj[i].isTouchUp(input))
			{
				m_index = i;
				
				byte mode = 0;
				
				if(m_startWork == (int)START.START_FADE)
				{
					mode = 0;
				}else if(m_startWork == (int)START.START2_FADE)
				{
					mode = 1;
				}else  if(m_startWork == (int)START.START4_FADE)
				{
					mode = 3;
				}else
				{
					mode = 2;
				}
				
				m_opItemDetaileObj.update(m_itemList[m_index].id.ToString(),(short)m_itemList[m_index].m_num ,mode);

				// State 2 in main recomputes these flags on the next frame as well, including the
				// mode restriction.
				m_disposal = false;
				m_alldisposal = false;
				m_thumbnailObj[i].setDim(true);
				if(m_itemList.Count != 0)
				{
					if(m_itemList[m_index].m_num > 0)
					{
						m_disposal = true;
						m_alldisposal = true;
						m_thumbnailObj[i].setDim(false);
					}
				}
				
				if(m_startWork == (int)START.START2_FADE)
				{
					m_thumbnailObj[i].setDim(true);
					for(int j = 0 ; j < QuestItem_id.Length ; j++)
					{
						if(m_itemList[i].id == QuestItem_id[j])
						{
							m_thumbnailObj[i].setDim(false);;
							break;
						}
					}
				}

				// An untradeable pick keeps its dim, and the break leaves the loop before the
				// START4 check, which cannot apply in this mode anyway.
				if(m_startWork == (int)START.START3_FADE)
				{
					if(DataBaseItem.searchIDInfo(m_itemList[m_index].id).trade_flag == 0)
					 {
						  m_thumbnailObj[i].setDim(true);
						 break;
					 }
				}

				if(m_startWork == (int)START.START4_FADE)
				{
					 m_thumbnailObj[i].setDim(true);
					 for(int j = 0 ; j < RaidBossItem_id.Length ; j++)
					 {
						  if(m_itemList[i].id == RaidBossItem_id[j])
						  {
						  	m_thumbnailObj[i].setDim(false);;
						  	break;
						  }
					 }
				}
				break;
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Frame_Draw
	/// </summary>
	void frame_draw(IRes.Math.Vector3 scroll)
	{

		for(int i = 0 ; i < m_thumbnailObj.Count ; i++)
		{
			m_thumbnailObj[i].draw();
			m_thumbnailObj[i].drawIcon();
		}
		// Total held count against a capacity of m_items.Count*99+900. For example, 10 entries
		// give 1890, and the white text turns red once the total reaches that value.
		int num = 0;
		for(int i = 0 ; i < m_itemList.Count ; i++)
		{
			num += m_itemList[i].m_num;
		}
		IRes2DManager.drawText(num+"／"+ (GlobalDatas.m_userdata.m_items.Count *99+ 900)  ,272f,m_frame.HeightMax-100f+21f,0,new Color(0,0,0),12f,12f,TextAnchor.MiddleLeft);
		IRes2DManager.drawText(num+"／"+ (GlobalDatas.m_userdata.m_items.Count *99+ 900)   ,270f,m_frame.HeightMax-100f+19f,0,num >= (GlobalDatas.m_userdata.m_items.Count *99+ 900)?new Color(1,0,0):new Color(1,1,1),12f,12f,TextAnchor.MiddleLeft);
		
		// Positions are offsets from the frame's HeightMax, so the counter and page sprites stay
		// at the bottom of the scrolled content.
		m_cord_anim.m_pos.Set(240f,m_frame.HeightMax-100f,0f);
		m_cord_anim.Update();
		m_cord_anim.Draw();
		
			m_page_anim.m_pos.Set(155f,m_frame.HeightMax-50f,-1f);
			m_page_anim.Update();
			m_page_anim.Draw();
		

		IRes2DManager.drawText(m_pageNumNow+"／"+m_pageNumMax +" ページ" , 311, m_frame.HeightMax-50f + 16,-1, new Color(1,1,1) , 10, 10,TextAnchor.MiddleCenter);
	}

	/// <summary>
	/// Sorting has to come before pageReset so that the thumbnails are laid out in the sorted
	/// order.
	/// </summary>
	public void SortManager()
	{
			sameType_Sort();
		pageReset();
	}
	
	public void sameType_Sort()
	{
		// The second sort decides the final order on its own because it breaks count ties by id.
		// Ascending (id 5, n 3), (id 2, n 3), (id 9, n 1) become (9,1), (2,3), (5,3); descending
		// reverses that.
		m_itemList.Sort(delegate(ItemData x, ItemData y)
		{
			ItemData castX = x;
			ItemData castY = y;
			
			if(castX.id < castY.id )
			{
				return m_sort_flag == 0? -1:1;
			}
			else if (castX.id > castY.id) 
			{
				return m_sort_flag == 0? 1:-1;
			} 
			else
			{
				return 0;
			}
		});
		
		m_itemList.Sort(delegate(ItemData x, ItemData y)
		{
			ItemData castX = x;
			ItemData castY = y;
			
			if(castX.m_num < castY.m_num )
			{
				return m_sort_flag == 0? -1:1;
			}
			else if (castX.m_num > castY.m_num) 
			{
				return m_sort_flag== 0?1:-1;
			} 
			else
			{
				if(castX.id < castY.id )
				{
					return m_sort_flag == 0? -1:1;
				}
				else if (castX.id > castY.id) 
				{
					return m_sort_flag == 0? 1:-1;
				} 
				else
				{
					return 0;
				}
			}
		});
	}

	public void setCallBack(Callback call)
	{
		m_callId = call;
	}

	/// <summary>
	/// Does nothing when no callback has been set.
	/// </summary>
	public void UseCall(string id)
	{
		if(m_callId != null)
		{
			m_callId(id);
		}
	}

	public void setCaution(string message)
	{
		// Yes leads to state 21, which starts endSave, and No leads to state 22, which returns to
		// state 2.
		m_caution = CautionObject.createYesNoObject(message,new CautionObject.Callback(delegate(){
			dni = 21;
		}),new CautionObject.Callback(delegate(){
			
			dni = 22;
		}),string.Empty);
		m_caution.update();
	}

	/// <summary>
	/// Only builds the popup; callers set dni to 20 themselves so that main runs it, and OK then
	/// sets dni to the given mode.
	/// </summary>
	public void setCautionSingle( IResFontSystem.IResStringData[] message , int mode)
	{
		m_caution = CautionObject.createCheckBoxObject(new CautionObject.Callback(delegate(){
			
			dni = mode;
		}),message);
	}

	public void setCautionSingle( string message , int mode)
	{
		m_caution = CautionObject.createCheckBoxObject(message,"OK",new CautionObject.Callback(delegate(){
			
			dni = mode;
		}),string.Empty);
	}

	/// <summary>
	/// When OverStorage reports an item overflow, this shows its list and waits in state 20; OK
	/// restores next_mode and clears the popup. Otherwise the caller's state is left as it is.
	/// </summary>
	public void overlistcheck(int next_mode)
	{
		if(OverStorage.isItem())
		{
			m_caution = CautionObject.createCheckBoxObject(new CautionObject.Callback(delegate(){
				
				dni = next_mode;
				m_caution = null;
			}), OverStorage.comment_over_list);
			dni = 20;
		}
	}

	/// <summary>
	/// With the dummy flag set it skips the network and goes straight to the success popup, which
	/// leads to state 23. Otherwise the threads are queued in this order: ticket, time, item,
	/// master item, use, user info.
	/// </summary>
	void endSave()
	{
		if(NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST)
		{
			setCautionSingle("アイテムを使用しました。",23);
			dni = 20;
			return;
		}
		m_manager.connectStart(new NetworkThreadObject[]{
			LocalSaveData.createGetTicketThread(m_manager,NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST,null,false),
			NetworkThread.createTimeThread(m_manager , NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST),
			createLoadItemThread(NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST),
			createLoadMasterItemThread(NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST),
			createUseItemThread(NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST),
			NetworkThread.createLoadUserInfoThread(m_manager , NetworkSetting.IS_DUMMY_CONNECT_QUEST),
		});
	}
	
	NetworkThreadObject createLoadItemThread(bool dummy = true)
	{
		// The id is captured when the thread is built, so later changes to m_index do not affect
		// this request.
		List<string> ids = new List<string>();
		ids.Add(m_itemList[m_index].id.ToString());
		
		return new NetworkThreadObject(
				() =>
				{
					load_item_list_Q request = new load_item_list_Q();
					request.user_id = (int)GlobalDatas.m_userdata.m_userID;
					request.num = (short)ids.Count;
					request.user_item_ids = ids.ToArray();
					return request;
				},
				this.m_manager.createSuccessCall(new NetworkThreadObject.connectSuccess((GssProtocolBase r)=>{
					if(r == null)
					{
						return;
					}
					load_item_list_R rs = (load_item_list_R)r;
					
					for(int i = 0 ; i < rs.num ; i ++)
					{
						ItemData sda = ItemData.createObject(rs.item_array[i]);
						ItemData saveDat = GlobalDatas.m_userdata.searchItemIDItemSaveData(sda.id);
						if(!ItemData.comparing(ref saveDat, ref sda))
						{
							try{
							}catch(Exception e)
							{
							}
						}
					}
				})),
				this.m_manager.createErrorCall(new MenuScene.addCallback(()=>{
					// Any failure of this request returns the screen to state 2.
					dni = 2;
				})),dummy);
	}

	NetworkThreadObject createLoadMasterItemThread(bool dummy = true)
	{
		List<int> ids = new List<int>();
		ids.Add(m_itemList[m_index].id);
		
		return new NetworkThreadObject(
				() =>
				{
					get_master_item_Q request = new get_master_item_Q();
					request.num = (short)ids.Count;
					request.id_array = ids.ToArray();
					return request;
				},
				this.m_manager.createSuccessCall(new NetworkThreadObject.connectSuccess((GssProtocolBase r)=>{
					if(r == null)
					{
						return;
					}
					get_master_item_R rs = (get_master_item_R)r;
					
					for(int i = 0 ; i < rs.num ; i ++)
					{
						DataBaseItem.ItemInfo db = DataBaseItem.ItemInfo.createObject(rs.item_master[i]);
						if(!DataBaseItem.ItemInfo.comp(DataBaseItem.searchIDInfo(db.ID),db))
						{
						}
					}
				})),
				this.m_manager.createErrorCall(new MenuScene.addCallback(()=>{
					dni = 2;
				})),dummy);
	}

	

	/// <summary>
	/// The use request reads m_itemList[m_index] when it runs. Its success queues the storage
	/// reload, and that reload queues the save-data reload which shows the result.
	/// </summary>
	NetworkThreadObject createUseItemThread(bool dummy = true)
	{
		
		if(m_itemList[m_index].id == 80000101 || m_itemList[m_index].id == 80000102)
		{
			// Captured before the request is sent, so the result popup can show the EN value
			// before the use.
			localpoint = GlobalDatas.m_userdata.LoaclPoint;
		}
		return new NetworkThreadObject(
			() =>
			{
				use_item_one_Q request = new use_item_one_Q();
				request.user_id = LocalSaveData.getUserID();
				request.ticket_id = LocalSaveData.getTicketID();
				request.now_en = GlobalDatas.m_userdata.UpdateActionEn;
				request.item_id =m_itemList[m_index].id;
				return request;
			},
			this.m_manager.createSuccessCall(new NetworkThreadObject.connectSuccess((GssProtocolBase r)=>{
				if(r == null)
				{
					return;
				}
				
				use_item_one_R rs = (use_item_one_R)r;
				
				
				this.m_manager.addConnectObject(new NetworkThreadObject[]
				                                {	
					createLoadStorage(dummy),
				});
			})),
			m_manager.createErrorCall(new MenuScene.addCallback(()=>{
				// On failure the ticket is deleted and the screen goes back to state 2.
				LocalSaveData.deleteTicketID();
				dni = 2;
			})),dummy);
	}

	NetworkThreadObject createLoadStorage(bool dummy = true)
	{
		return new NetworkThreadObject(
			() =>
			{
				get_storage_info_Q request = new get_storage_info_Q();
				request.user_id = LocalSaveData.getUserID();
				return request;
			},
			m_manager.createSuccessCall(new NetworkThreadObject.connectSuccess((GssProtocolBase r)=>{
			try{

				if(r == null)
				{
					return;
				}
				get_storage_info_R rs = (get_storage_info_R)r;
				// Copies the four storage capacities into GlobalDatas; the result message reads
				// them later to show the new limits.
				GlobalDatas.m_userdata.m_unit_storage = rs.unit_storage;
				GlobalDatas.m_userdata.m_ship_storage = rs.ship_storage;
				GlobalDatas.m_userdata.m_char_storage = rs.character_storage;
				GlobalDatas.m_userdata.m_op_storage = rs.option_part_storage;

				
				m_manager.addConnectObject(new NetworkThreadObject[]
				{
					createLoadSaveDataThread(dummy),
				});
			}catch(Exception e)
			{
			}
                      })),
			m_manager.createErrorCall(new MenuScene.addCallback(()=>{
				dni = 2;
			})),dummy);
	}

	NetworkThreadObject createLoadSaveDataThread(bool dummy = true)
	{
		return new NetworkThreadObject(
			() =>
			{
				load_save_data_Q request = new load_save_data_Q();
				request.user_id = LocalSaveData.getUserID();
				return request;
			},
			m_manager.createSuccessCall(new NetworkThreadObject.connectSuccess((GssProtocolBase r)=>{
			try{

				if(r == null)
				{
					return;
				}
				load_save_data_R rs = (load_save_data_R)r;
				// Replaces the local user data with the first entry of the server save data.
				GlobalDatas.m_userdata.createDataToServer(rs.save_data[0]);
			}catch(Exception e)
			{
			}
			
			// Runs outside the try, so the ticket is deleted even if parsing the save data threw.
			LocalSaveData.deleteTicketID();
			
			
			IResFontSystem.IResStringData[] message = null;
			

			// m_index still points at the used item because listUpdate runs only later, in state
			// 23.
			if(m_itemList[m_index].id == 80000101 || m_itemList[m_index].id == 80000102)//クエストEN回復
			{
				message = new IResFontSystem.IResStringData[]
				{
					GameParameter.T("EN回復を使用しました。\n" , 1f , Color.black),
					GameParameter.T("\n" + (int)localpoint + "/ " + GlobalDatas.m_userdata.m_maxEN + " → ", 1f , Color.black),
					GameParameter.T((int)GlobalDatas.m_userdata.LoaclPoint +"/ "+GlobalDatas.m_userdata.m_maxEN + "\n", 1f , Color.blue),
				};
			}else if(m_itemList[m_index].id == 80000201 || m_itemList[m_index].id == 80000202)//ユニット枠拡張
			{
				// The earlier value is the new capacity minus the step: id 80000201 with
				// m_unit_storage 55 shows "50 → 55".
				int up =  m_itemList[m_index].id == 80000201?5:2;
				message = new IResFontSystem.IResStringData[]
				{
					GameParameter.T("MSリスト枠を拡張しました。\n" , 1f , Color.black),
					GameParameter.T("\n" + (GlobalDatas.m_userdata.m_unit_storage - up) + " → " , 1f , Color.black),
					GameParameter.T(GlobalDatas.m_userdata.m_unit_storage.ToString(), 1f , Color.blue),
				};
			}else if(m_itemList[m_index].id == 80000301 || m_itemList[m_index].id == 80000302)//キャラクター枠拡張
			{
				int up =  m_itemList[m_index].id == 80000301?5:2;
				message = new IResFontSystem.IResStringData[]
				{
					GameParameter.T("キャラクターリスト枠を拡張しました。\n" , 1f , Color.black),
					GameParameter.T("\n" + (GlobalDatas.m_userdata.m_char_storage - up) + " → " , 1f , Color.black),
					GameParameter.T(GlobalDatas.m_userdata.m_char_storage.ToString(), 1f , Color.blue),
				};
			}else if(m_itemList[m_index].id == 80000401 || m_itemList[m_index].id == 80000402)//戦艦枠拡張
			{
				int up =  m_itemList[m_index].id == 80000401?2:1;
				message = new IResFontSystem.IResStringData[]
				{
					GameParameter.T("戦艦リスト枠を拡張しました。\n" , 1f , Color.black),
					GameParameter.T("\n" + (GlobalDatas.m_userdata.m_ship_storage - up) + " → " , 1f , Color.black),
					GameParameter.T(GlobalDatas.m_userdata.m_ship_storage.ToString(), 1f , Color.blue),
				};
			}else if(m_itemList[m_index].id == 80000501 || m_itemList[m_index].id == 80000502)//オプションリスト枠拡張
			{
				int up =  m_itemList[m_index].id == 80000501?5:2;
				message = new IResFontSystem.IResStringData[]
				{
					GameParameter.T("オプションパーツリスト枠を拡張しました。\n" , 1f , Color.black),
					GameParameter.T("\n" + (GlobalDatas.m_userdata.m_op_storage - up) + " → " , 1f , Color.black),
					GameParameter.T(GlobalDatas.m_userdata.m_op_storage.ToString() , 1f , Color.blue),
				};
			}
			// OK leads to state 23, which logs the use and refreshes the list.
			setCautionSingle(message,23);
			dni = 20;
		})),
			m_manager.createErrorCall(new MenuScene.addCallback(()=>{
				dni = 2;
			})),dummy);
	}
}
