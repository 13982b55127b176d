/*
 * Lets the player turn one owned unit (m_tag 0) or ship (any other m_tag) into one of up to three
 * derived forms, charging capital and replacing the original in the user's saved lists. initFunc
 * builds the base thumbnail, the derivation thumbnails, a preview and the buttons. main then
 * advances a per-frame state machine held in cpy, and draw renders whatever the current state and
 * open windows need. Pressing run passes a chain of checks and a Yes/No dialog, then endSave
 * either jumps straight to state 30 or sends a develop request whose callbacks set cpy. State 30
 * applies the result locally, plays the develop animation and finally reports success through the
 * m_Success callback.
 */
using UnityEngine;
using System.Collections.Generic;
using GssProt = PrilaLio.GameConnectProt;

public class DevelopList : MenuScene.MenuSubScene
{
	/// <summary>
	/// Start mode; the constructor stores it as an int in m_startWork. States 0, 1, 3 and 4 compare
	/// it with FADE, but every such branch is empty, so both values behave the same.
	/// </summary>
	public enum START
	{
		FADE,
		END,
	};

	/// <summary>
	/// Index 0 positions the run button and index 1 the return button; initFunc uses each value for
	/// both the sprite position and the touch area.
	/// </summary>
	public Vector3[] ButtonPos = new Vector3[]{
		new Vector3(630,80,0),new Vector3(630,380,0)
	};

	protected int m_startWork;
	protected MenuScene m_manager;

	protected IResTouchButton m_runbutton = new IResTouchButton();
	protected IResTouchButton m_returnbutton = new IResTouchButton();
	protected SpriteAnimeObject m_main_anim = new SpriteAnimeObject();
	protected SpriteAnimeObject m_rare_anim = new SpriteAnimeObject();
	protected SpriteAnimeObject m_page_00 = new SpriteAnimeObject();
	protected SpriteAnimeObject m_page_01 = new SpriteAnimeObject();
	protected SpriteAnimeObject m_change_cursor_anim = new SpriteAnimeObject();

	/// <summary>
	/// One slot per derivation 0..2. A slot stays null when that derivation has no develop level
	/// (slots 1 and 2 also need a non-zero develop ID), and every reader null-checks it.
	/// </summary>
	protected ThumbnailObject[] m_devThumbnailObj = new ThumbnailObject[3];
	/// <summary>
	/// Base item's thumbnail; tapping it opens the detail window for the owned item.
	/// </summary>
	protected ThumbnailObject m_beforeThumbnailObj = new ThumbnailObject();
	/// <summary>
	/// Preview of the currently selected derivation; main rebuilds it whenever the selection moves
	/// to another reachable slot.
	/// </summary>
	protected ThumbnailObject m_afterThumbnailObj = new ThumbnailObject();
	/// <summary>
	/// The constructor replaces these initial objects with the ones passed in, and only the one
	/// chosen by m_tag is read afterwards.
	/// </summary>
	protected MSObject m_unitObj = new MSObject();
	protected WSObject m_shipObj = new WSObject();

	/// <summary>
	/// Every branch in the class tests only for 0, so any non-zero value takes the ship path.
	/// </summary>
	private byte m_tag;//0:ms 1:ws
	/// <summary>
	/// Selected derivation slot, 0 to 2, starting at 0. It changes only when a tapped slot's level
	/// requirement is met. It indexes getDevelopID, getDevelopLevel and getDevelopCapital in the
	/// checks, the preview drawing and the request.
	/// </summary>
	protected int m_devIndex = 0;
	/// <summary>
	/// Set by the develop request's success callback from the server reply; state 30 then adds it
	/// to the user's unit list in place of the base.
	/// </summary>
	protected UnitData m_unit_developAfter = null;
	/// <summary>
	/// Ship counterpart of m_unit_developAfter, set by the ship request's success callback and
	/// consumed in state 30.
	/// </summary>
	protected ShipData m_ship_developAfter = null;

	/// <summary>
	/// Dialog currently shown. State 20 feeds it input and draw shows it last; the Yes/No callbacks
	/// set it back to null.
	/// </summary>
	protected CautionObject m_caution = null;
	public delegate void DevlopCall(bool develop);
	/// <summary>
	/// Called with true from state 24, which is reached when the completion message is dismissed.
	/// </summary>
	public DevlopCall m_Success = null;

	/// <summary>
	/// Input from the latest main call; the states and the detail window read it from here.
	/// </summary>
	protected IResInput	m_input	= null;

	protected GuideObject	m_guideObj = null;
	/// <summary>
	/// Opened by tapping the before or after thumbnail. State 10 runs it until it ends and then
	/// clears it. Once its opening move has finished, draw stops drawing the screen behind it.
	/// </summary>
	private DetaileObject2 m_detaileObj = null;

	/// <summary>
	/// Created in state 30 and run in state 31; while it is non-null, draw shows nothing else.
	/// </summary>
	protected DevelopAnimObject m_develop_animObj = null;

	/// <summary>
	/// Created only when the base has rarity 3 or more. main uses its presence to choose the longer
	/// warning, and draw draws it on top after flushing text and clearing depth.
	/// </summary>
	private SpriteAnimeObject m_rare2_anim = null;

	/// <summary>
	/// main and draw use m_guideObj, m_page_00 and the other sprites without null checks, so init
	/// must run before either is called.
	/// </summary>
	public DevelopList(MenuScene scene, START startwork, byte tag, MSObject msobj,WSObject wsobj)
	{
		m_manager = scene;
		m_startWork = (int)startwork;
		m_tag = tag;
		m_unitObj = msobj;
		m_shipObj = wsobj;
	}

	public override void init ()
	{
		// Builds every object and resets the state machine.
		initFunc();
	}

	/// <summary>
	/// For each derivation slot i, a thumbnail is made only when develop level i is non-zero. If
	/// the base's level has reached that level, the real derived thumbnail is built; otherwise a
	/// placeholder is built from ID 0 with its button disabled. The after preview is built only
	/// from slot 0, matching the default m_devIndex of 0.
	/// </summary>
	private void initFunc()
	{
		m_manager.test = "開発画面";
		//各オブジェクト生成
		cpy = 0;

		if(m_tag == 0)
		{
			//各オブジェクト生成
			//////////////////////////////////////////
			//背景差分
			m_page_00  = new SpriteAnimeObject();
			m_page_00.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/page_title.bytes");
			m_page_00.ChangeSeq(0);
			m_page_00.m_pos = new Vector3(0,0,0);

			m_page_01  = new SpriteAnimeObject();
			m_page_01.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/page_title.bytes");
			m_page_01.ChangeSeq(27);
			m_page_01.m_pos = new Vector3(0,0,0);

			//ガイドテキスト
			m_guideObj = GuideObject.createObject("開発先を選択してください。実行すると元となるＭＳは無くなりますので注意してください。",620.0f);
			m_guideObj.m_pos.set(0,50,0);

			//ベースのサムネイル
			m_beforeThumbnailObj = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(m_unitObj.getID(),false),false,0);
			m_beforeThumbnailObj.m_pos = new Vector2(31,243);
			m_beforeThumbnailObj.m_button.m_touchSe = (int)FSUIManager.BUTTON_SE.DECIDE;

			//派生のサムネイル
			if(m_unitObj.getDevelopLevel(0)!=0)
			{
				if(m_unitObj.getLevel() >= m_unitObj.getDevelopLevel(0))
				{
					MSObject devobj = MSObject.createObjectNoSave(m_unitObj.getDevelopID(0),1,0,GameParameter.UNIT_TYPE.NORMAL_UNIT,0);
					m_devThumbnailObj[0] = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(devobj.getID(),false),false,0);
					m_devThumbnailObj[0].m_pos = new Vector2(84,119);
					m_devThumbnailObj[0].m_button.m_touchSe = (int)FSUIManager.BUTTON_SE.DECIDE;

					m_afterThumbnailObj = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(devobj.getID(),false),false,0);
					m_afterThumbnailObj.m_pos = new Vector2(31,345);
					m_afterThumbnailObj.m_button.m_touchSe = (int)FSUIManager.BUTTON_SE.DECIDE;
				}
				else
				{
					MSObject devobj = MSObject.createObjectNoSave(m_unitObj.getDevelopID(0),1,0,GameParameter.UNIT_TYPE.NORMAL_UNIT,0);
					m_devThumbnailObj[0] = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(0,false),false,0);
					m_devThumbnailObj[0].m_button.m_active = false;
					m_devThumbnailObj[0].m_pos = new Vector2(84,119);
					m_devThumbnailObj[0].m_button.m_touchSe = (int)FSUIManager.BUTTON_SE.DECIDE;

					m_afterThumbnailObj = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(0,false),false,0);
					m_afterThumbnailObj.m_button.m_active = false;
					m_afterThumbnailObj.m_pos = new Vector2(31,345);
					m_afterThumbnailObj.m_button.m_touchSe = (int)FSUIManager.BUTTON_SE.DECIDE;
				}
			}

			// Slots 1 and 2 also require a non-zero develop ID and leave the preview alone. Unit
			// slots sit at x 84, 262 and 440, a step of 178, which draw's level label formula
			// 127+178*i follows.
			if(m_unitObj.getDevelopLevel(1)!=0 && m_unitObj.getDevelopID(1)!=0)
			{
				if(m_unitObj.getLevel() >= m_unitObj.getDevelopLevel(1))
				{
					MSObject devobj = MSObject.createObjectNoSave(m_unitObj.getDevelopID(1),1,0,GameParameter.UNIT_TYPE.NORMAL_UNIT,0);
					m_devThumbnailObj[1] = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(devobj.getID(),false),false,0);
				}
				else
				{
					m_devThumbnailObj[1] = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(0,false),false,0);
					m_devThumbnailObj[1].m_button.m_active = false;
				}
				m_devThumbnailObj[1].m_pos = new Vector2(262,119);
				m_devThumbnailObj[1].m_button.m_touchSe = (int)FSUIManager.BUTTON_SE.DECIDE;
			}

			if(m_unitObj.getDevelopLevel(2)!=0 && m_unitObj.getDevelopID(2)!=0)
			{
				if(m_unitObj.getLevel() >= m_unitObj.getDevelopLevel(2))
				{
					MSObject devobj = MSObject.createObjectNoSave(m_unitObj.getDevelopID(2),1,0,GameParameter.UNIT_TYPE.NORMAL_UNIT,0);
					m_devThumbnailObj[2] = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(devobj.getID(),false),false,0);
				}
				else
				{
					m_devThumbnailObj[2] = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(0,false),false,0);
					m_devThumbnailObj[2].m_button.m_active = false;
				}
				m_devThumbnailObj[2].m_pos = new Vector2(440,119);
				m_devThumbnailObj[2].m_button.m_touchSe = (int)FSUIManager.BUTTON_SE.DECIDE;
			}

			// Rarity 3 or higher adds the overlay animation that also switches main to the longer
			// confirmation warning.
			if(m_unitObj.getRarity() >= 3)
			{
				m_rare2_anim = new SpriteAnimeObject();
				m_rare2_anim.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/rare.bytes");
				m_rare2_anim.ChangeSeq(0);
				m_rare2_anim.m_pos.Set(0, 0, 0);
			}
		}
		else
		{
			//各オブジェクト生成
			//////////////////////////////////////////
			//背景差分
			m_page_00  = new SpriteAnimeObject();
			m_page_00.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/page_title.bytes");
			m_page_00.ChangeSeq(0);
			m_page_00.m_pos = new Vector3(0,0,0);

			m_page_01  = new SpriteAnimeObject();
			m_page_01.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/page_title.bytes");
			m_page_01.ChangeSeq(28);
			m_page_01.m_pos = new Vector3(0,0,0);

			//ガイドテキスト
			m_guideObj = GuideObject.createObject("開発先を選択してください。実行すると元となる戦艦は無くなりますので注意してください。",620.0f);
			m_guideObj.m_pos.set(0,50,0);

			//ベースのサムネイル
			m_beforeThumbnailObj = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(m_shipObj.getID(),false),true,1);
			m_beforeThumbnailObj.m_pos = new Vector2(10,243);
			m_beforeThumbnailObj.m_button.m_touchSe = (int)FSUIManager.BUTTON_SE.DECIDE;

			//派生のサムネイル
			if(m_shipObj.getDevelopLevel(0)!=0)
			{
				if(m_shipObj.getLevel() >= m_shipObj.getDevelopLevel(0))
				{
					WSObject devobj = WSObject.createObjectNoSave(m_shipObj.getDevelopID(0),1,0,GameParameter.UNIT_TYPE.NORMAL_UNIT,0);
					// Ship slots sit at x 30, 223 and 416, a step of 193, which draw's label
					// formula 117+193*i follows.
					m_devThumbnailObj[0] = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(devobj.getID(),false),true,0);
					m_devThumbnailObj[0].m_pos = new Vector2(30,119);
					m_devThumbnailObj[0].m_button.m_touchSe = (int)FSUIManager.BUTTON_SE.DECIDE;

					m_afterThumbnailObj = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(devobj.getID(),false),true,1);
					m_afterThumbnailObj.m_pos = new Vector2(10,345);
					m_afterThumbnailObj.m_button.m_touchSe = (int)FSUIManager.BUTTON_SE.DECIDE;
				}
				else
				{
					WSObject devobj = WSObject.createObjectNoSave(m_shipObj.getDevelopID(0),1,0,GameParameter.UNIT_TYPE.NORMAL_UNIT,0);
					m_devThumbnailObj[0] = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(0,false),true,0);
					m_devThumbnailObj[0].m_button.m_active = false;
					m_devThumbnailObj[0].m_pos = new Vector2(30,119);
					m_devThumbnailObj[0].m_button.m_touchSe = (int)FSUIManager.BUTTON_SE.DECIDE;

					m_afterThumbnailObj = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(0,false),true,1);
					m_afterThumbnailObj.m_button.m_active = false;
					m_afterThumbnailObj.m_pos = new Vector2(10,345);
					m_afterThumbnailObj.m_button.m_touchSe = (int)FSUIManager.BUTTON_SE.DECIDE;
				}
			}

			if(m_shipObj.getDevelopLevel(1)!=0 && m_shipObj.getDevelopID(1)!=0)
			{
				if(m_shipObj.getLevel() >= m_shipObj.getDevelopLevel(1))
				{
					WSObject devobj = WSObject.createObjectNoSave(m_shipObj.getDevelopID(1),1,0,GameParameter.UNIT_TYPE.NORMAL_UNIT,0);
					m_devThumbnailObj[1] = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(devobj.getID(),false),true,0);
				}
				else
				{
					m_devThumbnailObj[1] = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(0,false),true,0);
					m_devThumbnailObj[1].m_button.m_active = false;
				}
				m_devThumbnailObj[1].m_pos = new Vector2(223,119);
				m_devThumbnailObj[1].m_button.m_touchSe = (int)FSUIManager.BUTTON_SE.DECIDE;
			}

			if(m_shipObj.getDevelopLevel(2)!=0 && m_shipObj.getDevelopID(2)!=0)
			{
				if(m_shipObj.getLevel() >= m_shipObj.getDevelopLevel(2))
				{
					WSObject devobj = WSObject.createObjectNoSave(m_shipObj.getDevelopID(2),1,0,GameParameter.UNIT_TYPE.NORMAL_UNIT,0);
					m_devThumbnailObj[2] = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(devobj.getID(),false),true,0);
				}
				else
				{
					m_devThumbnailObj[2] = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(0,false),true,0);
					m_devThumbnailObj[2].m_button.m_active = false;
				}
				m_devThumbnailObj[2].m_pos = new Vector2(416,119);
				m_devThumbnailObj[2].m_button.m_touchSe = (int)FSUIManager.BUTTON_SE.DECIDE;
			}

			if(m_shipObj.getRarity() >= 3)
			{
				m_rare2_anim = new SpriteAnimeObject();
				m_rare2_anim.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/rare.bytes");
				m_rare2_anim.ChangeSeq(0);
				m_rare2_anim.m_pos.Set(0, 0, 0);
			}
		}

		//共有フレーム
		m_main_anim = new SpriteAnimeObject();
		m_main_anim.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/kaihatsu.bytes");
		m_main_anim.ChangeSeq(0);
		m_main_anim.m_scale = new Vector3(1,1,1);
		m_main_anim.m_pos = new Vector3(0, 0, 0);
		m_main_anim.Update();


		//開発闘志ボタン
		SpriteAnimeObject buttonanim_0 = new SpriteAnimeObject();
		buttonanim_0.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/halo.bytes");
		buttonanim_0.ChangeSeq(62);
		buttonanim_0.m_scale = new Vector3(1,1,1);
		buttonanim_0.m_pos = ButtonPos[0];
		buttonanim_0.Update();

		m_runbutton.Height = 80.0f;
		m_runbutton.Width = 80.0f;
		m_runbutton.setSpriteAnime(buttonanim_0,0,0,false,false);
		m_runbutton.noTouchIndex = 62;
		m_runbutton.onTouchIndex = 63;
		m_runbutton.Pos = ButtonPos[0];
		m_runbutton.m_touchSe = (int)FSUIManager.BUTTON_SE.DECIDE;

		//戻るボタン
		SpriteAnimeObject buttonanim_1 = new SpriteAnimeObject();
		buttonanim_1.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/halo2.bytes");
		buttonanim_1.ChangeSeq(4);
		buttonanim_1.m_scale = new Vector3(1,1,1);
		buttonanim_1.m_pos = ButtonPos[1];
		buttonanim_1.Update();

		m_returnbutton.Height = 80.0f;
		m_returnbutton.Width = 80.0f;
		m_returnbutton.setSpriteAnime(buttonanim_1,0,0,false,false);
		m_returnbutton.noTouchIndex = 4;
		m_returnbutton.onTouchIndex = 5;
		m_returnbutton.Pos = ButtonPos[1];
		m_returnbutton.m_touchSe = (int)FSUIManager.BUTTON_SE.CANCEL;

		//レア度表示
		m_rare_anim = new SpriteAnimeObject();
		m_rare_anim.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/kaihatsu.bytes");
		m_rare_anim.ChangeSeq(9);
		m_rare_anim.m_scale = new Vector3(1,1,1);
		m_rare_anim.m_pos = new Vector3(0, 0, 0);
		m_rare_anim.Update();

		//カーソル
		m_change_cursor_anim = new SpriteAnimeObject();
		m_change_cursor_anim.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/kaihatsu.bytes");
		m_change_cursor_anim.ChangeSeq(8);
		m_change_cursor_anim.m_pos = new Vector3(395, 325, 0);
		m_change_cursor_anim.Update();
	}

	/// <summary>
	/// Called once per frame. The guide runs every frame whatever the state, then one state step
	/// runs, then the frame animation advances.
	/// </summary>
	public override void main (IResInput input)
	{
		m_input = input;

		//ガイド
		m_guideObj.main();

		// States: 0–1 entry, 2 selection, 3–4 exit, 10 detail window, 16 capital recheck, 20
		// dialog, 21 send, 22 back to selection, 24 success callback, 30–31 apply and animate.
		// Value 99 has no case, so the screen idles until a network callback changes cpy.
		switch (cpy) {
		case 0:
			if (m_startWork == (int)START.FADE) {
				//特にフェードはない
			}
			cpy = 1;
			break;
		case 1:
			if (m_startWork == (int)START.FADE) {
				//特にフェードはないので何もしない
			}
			cpy = 2;
			break;
		case 2:
			// The else-if chain handles at most one tap per frame, checked in this order: slots 0,
			// 1, 2, before, after, run, return. A tap on the already selected slot or on a slot
			// above the base's level is ignored, so the preview only moves to reachable
			// derivations.
			if (m_devThumbnailObj[0] != null && m_devThumbnailObj[0].isTouchUp (m_input)) {
				if (m_devIndex == 0)
					break;

				if (m_tag == 0) {
					if (m_unitObj.getLevel () < m_unitObj.getDevelopLevel (0))
						break;

					MSObject devobj = MSObject.createObjectNoSave (m_unitObj.getDevelopID (0), 1, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
					m_afterThumbnailObj = ThumbnailObject.createObject (GameParameter.createUnitThumbnailPath (devobj.getID (), false), false, 0);
					m_afterThumbnailObj.m_pos = new Vector2 (31, 345);
				} else {
					if (m_shipObj.getLevel () < m_shipObj.getDevelopLevel (0))
						break;

					WSObject devobj = WSObject.createObjectNoSave (m_shipObj.getDevelopID (0), 1, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
					m_afterThumbnailObj = ThumbnailObject.createObject (GameParameter.createShipThumbnailPath (devobj.getID (), false), true, 1);
					m_afterThumbnailObj.m_pos = new Vector2 (10, 345);
				}

				// Example: with level 30, tapping slot 1 (develop level 25) rebuilds the preview
				// from getDevelopID(1) and sets the index to 1.
				m_devIndex = 0;
				m_afterThumbnailObj.m_button.m_touchSe = (int)FSUIManager.BUTTON_SE.DECIDE;
			} else if (m_devThumbnailObj [1] != null && m_devThumbnailObj [1].isTouchUp (m_input)) {
				if (m_devIndex == 1)
					break;

				if (m_tag == 0) {
					if (m_unitObj.getLevel () < m_unitObj.getDevelopLevel (1))
						break;

					MSObject devobj = MSObject.createObjectNoSave (m_unitObj.getDevelopID (1), 1, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
					m_afterThumbnailObj = ThumbnailObject.createObject (GameParameter.createUnitThumbnailPath (devobj.getID (), false), false, 0);
					m_afterThumbnailObj.m_pos = new Vector2 (31, 345);
				} else {
					if (m_shipObj.getLevel () < m_shipObj.getDevelopLevel (1))
						break;

					WSObject devobj = WSObject.createObjectNoSave (m_shipObj.getDevelopID (1), 1, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
					m_afterThumbnailObj = ThumbnailObject.createObject (GameParameter.createShipThumbnailPath (devobj.getID (), false), true, 1);
					m_afterThumbnailObj.m_pos = new Vector2 (10, 345);
				}

				m_devIndex = 1;
				m_afterThumbnailObj.m_button.m_touchSe = (int)FSUIManager.BUTTON_SE.DECIDE;
			} else if (m_devThumbnailObj [2] != null && m_devThumbnailObj [2].isTouchUp (m_input)) {
				if (m_devIndex == 2)
					break;

				if (m_tag == 0) {
					if (m_unitObj.getLevel () < m_unitObj.getDevelopLevel (2))
						break;

					MSObject devobj = MSObject.createObjectNoSave (m_unitObj.getDevelopID (2), 1, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
					m_afterThumbnailObj = ThumbnailObject.createObject (GameParameter.createUnitThumbnailPath (devobj.getID (), false), false, 0);
					m_afterThumbnailObj.m_pos = new Vector2 (31, 345);
				} else {
					if (m_shipObj.getLevel () < m_shipObj.getDevelopLevel (2))
						break;

					WSObject devobj = WSObject.createObjectNoSave (m_shipObj.getDevelopID (2), 1, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
					m_afterThumbnailObj = ThumbnailObject.createObject (GameParameter.createShipThumbnailPath (devobj.getID (), false), true, 1);
					m_afterThumbnailObj.m_pos = new Vector2 (10, 345);
				}

				m_devIndex = 2;
				m_afterThumbnailObj.m_button.m_touchSe = (int)FSUIManager.BUTTON_SE.DECIDE;
			} else if (m_beforeThumbnailObj != null && m_beforeThumbnailObj.isTouchUp (m_input)) {
				if (m_tag == 0) {
					m_detaileObj = DetaileObject2.createObject (new Vector3 (0, 0, -5),
						DetaileObject2.START.SLIDE_RIGHT, DetaileObject2.DATATYPE.INDEX_UNIT, m_unitObj.getSaveData ().item_id,
						DetaileObject2.UP_BUTTON.END, DetaileObject2.CENTER_BUTTON.END,
						null, null,
						()=>{
							m_detaileObj.exitForcing();
						},
						0,(short)GameParameter.READ_STATUS.DEVELOP,0,0,false);
				} else {
					m_detaileObj = DetaileObject2.createObject (new Vector3 (0, 0, -5),
						DetaileObject2.START.SLIDE_RIGHT, DetaileObject2.DATATYPE.INDEX_WARSHIP, m_shipObj.getSaveData().item_id,
						DetaileObject2.UP_BUTTON.END, DetaileObject2.CENTER_BUTTON.END,
						null, null,
						()=>{
							m_detaileObj.exitForcing();
						},
						0,(short)GameParameter.READ_STATUS.DEVELOP,0,0,false);
				}
				cpy = 10;
			} else if (m_afterThumbnailObj != null && m_afterThumbnailObj.isTouchUp (m_input)) {
				if (m_tag == 0) {
					m_detaileObj = DetaileObject2.createObject (new Vector3 (0, 0, -5),
						DetaileObject2.START.SLIDE_RIGHT, DetaileObject2.DATATYPE.ID_UNIT, m_unitObj.getDevelopID (m_devIndex).ToString(),
						DetaileObject2.UP_BUTTON.END, DetaileObject2.CENTER_BUTTON.END,
						null, null,
						()=>{
							m_detaileObj.exitForcing();
						},
						0,(short)GameParameter.READ_STATUS.DEVELOP,0,0,false);
				} else {
					m_detaileObj = DetaileObject2.createObject (new Vector3 (0, 0, -5),
						DetaileObject2.START.SLIDE_RIGHT, DetaileObject2.DATATYPE.ID_WARSHIP, m_shipObj.getDevelopID (m_devIndex).ToString(),
						DetaileObject2.UP_BUTTON.END, DetaileObject2.CENTER_BUTTON.END,
						null, null,
						()=>{
							m_detaileObj.exitForcing();
						},
						0,(short)GameParameter.READ_STATUS.DEVELOP,0,0,false);
				}

				cpy = 10;
			} else if (m_runbutton.isTouchUp (m_input)) {

				//編成陣容チェック
				if (GlobalDatas.m_userdata.forceCheck (m_tag == 0 ? m_unitObj.getSaveData ().item_id : m_shipObj.getSaveData ().item_id, -1)) {
					setCautionSingle (false, "現在、部隊編成中のため、開発できません。");
					cpy = 20;
					break;
				} else if (GameParameter.isItemStatus (m_tag == 0 ? 0 : 2, m_tag == 0 ? m_unitObj.getSaveData ().item_id : m_shipObj.getSaveData ().item_id)) {
					int stat = GameParameter.getItemStatus (m_tag == 0 ? 0 : 2, m_tag == 0 ? m_unitObj.getSaveData ().item_id : m_shipObj.getSaveData ().item_id);
					if (stat == 4 || stat == 11) {
						setCautionSingle (false, "現在、トレードで使用中のため、開発できません");
					} else {
						setCautionSingle (false, "現在、フリーマーケットで使用中のため、開発できません");
					}
					cpy = 20;
					break;
				}


				if (m_tag == 0) {
					if (m_unitObj.isLock ()) {
						setCautionSingle (false, "現在、ロック登録中のため、開発できません。");
						cpy = 20;
						break;
					}

					// Still needed, because slot 0 can be selected by default while it is only a
					// placeholder.
					if (m_unitObj.getLevel () < m_unitObj.getDevelopLevel (m_devIndex)) {
						setCautionSingle (false, "開発を行う為のレベルが不足しています。");
						cpy = 20;
						break;
					}
				} else {
					//鍵のチェック
					if (m_shipObj.isLock ()) {
						setCautionSingle (false, "現在、ロック登録中のため、開発できません。");
						cpy = 20;
						break;
					}

					if (m_shipObj.getLevel () < m_shipObj.getDevelopLevel (m_devIndex)) {
						setCautionSingle (false, "開発を行う為のレベルが不足しています。");
						cpy = 20;
						break;
					}
				}

				//キャピタル不足チェック
				int capital = 0;
				// Reaching exactly zero is allowed. Example: 1200 held and cost 1200 gives 0 and
				// passes; cost 1300 gives -100 and is rejected.
				capital = m_tag == 0 ? m_unitObj.getDevelopCapital (m_devIndex) : m_shipObj.getDevelopCapital (m_devIndex);
				if (GlobalDatas.m_userdata.m_capital - capital < 0) {
					setCautionSingle (false, "CAPITALが不足しています。");
					cpy = 20;
					break;
				}

				// Moves to the dialog state before creating the Yes/No dialog: Yes goes to 21
				// (send), No to 22. The text shows held capital and the remainder, for example
				// 5000 → 3800 for a cost of 1200.
				cpy = 20;
				if (m_rare2_anim != null) {
					setCaution (new IResFontSystem.IResStringData[] {
						GameParameter.T ("※※注意※※", 1.0f, Color.red),
						GameParameter.T ("\nRARE以上のカードを選択中です。", 1.0f, Color.red),
						GameParameter.T ("\n開発を行うと元のユニットは無くなります。", 1.0f, Color.red),
						GameParameter.T ("\n開発しますか？", 1.0f, Color.black),
						GameParameter.T ("\n所持CAPITAL：", 1.0f, Color.black),
						GameParameter.T (GlobalDatas.m_userdata.m_capital.ToString (), 1.0f, Color.blue),
						GameParameter.T (" → ", 1.0f, Color.black),
						GameParameter.T ((GlobalDatas.m_userdata.m_capital - capital).ToString (), 1.0f, Color.red)
					}, string.Empty);
				} else {
					setCaution (new IResFontSystem.IResStringData[] {
						GameParameter.T ("開発を行うと元のユニットは無くなります。", 1.0f, Color.red),
						GameParameter.T ("\n開発しますか？", 1.0f, Color.black),
						GameParameter.T ("\n所持CAPITAL：", 1.0f, Color.black),
						GameParameter.T (GlobalDatas.m_userdata.m_capital.ToString (), 1.0f, Color.blue),
						GameParameter.T (" → ", 1.0f, Color.black),
						GameParameter.T ((GlobalDatas.m_userdata.m_capital - capital).ToString (), 1.0f, Color.red)
					}, string.Empty);
				}
			} else if (m_returnbutton.isTouchUp (m_input) || m_input.isBackKey ()) {
				cpy = 3;
			}
			break;
			case 3:
				if (m_startWork == (int)START.FADE) {
					//特にフェードはない
				}
				cpy = 4;
				break;
			case 4:
				if (m_startWork == (int)START.FADE) {
					//特にフェードはないので何もしない
				}
				// Leaves this sub-screen; cpy is reset so a reused instance would start from
				// entry.
				m_manager.popScene (1);
				cpy = 0;
				break;
			// Runs the detail window every frame until endCheck reports it closed, then clears it
			// and returns to selection.
			case 10:
				if (m_detaileObj == null)
					break;

				m_detaileObj.exec (m_input, false);
				if (m_detaileObj.endCheck ()) {
					m_detaileObj = null;
					cpy = 2;
				}
				break;
			// Reached from setCaution2's Yes callback. It recomputes the cost with the same rule
			// as the run button, then shows either the shortage message or the same confirmation.
			case 16://キャピタル再チェック
				int cap = 0;
				cap = m_tag == 0 ? m_unitObj.getDevelopCapital (m_devIndex) : m_shipObj.getDevelopCapital (m_devIndex);
				if (GlobalDatas.m_userdata.m_capital - cap < 0)
				{
					setCautionSingle (false, "CAPITALが不足しています。");
					cpy = 20;
				}
				else
				{
					cpy = 20;
					if (m_rare2_anim != null) {
						setCaution (new IResFontSystem.IResStringData[] {
							GameParameter.T ("※※注意※※", 1.0f, Color.red),
							GameParameter.T ("\nRARE以上のカードを選択中です。", 1.0f, Color.red),
							GameParameter.T ("\n開発を行うと元のユニットは無くなります。", 1.0f, Color.red),
							GameParameter.T ("\n開発しますか？", 1.0f, Color.black),
							GameParameter.T ("\n所持CAPITAL：", 1.0f, Color.black),
							GameParameter.T (GlobalDatas.m_userdata.m_capital.ToString (), 1.0f, Color.blue),
							GameParameter.T (" → ", 1.0f, Color.black),
							GameParameter.T ((GlobalDatas.m_userdata.m_capital - cap).ToString (), 1.0f, Color.red)
						}, string.Empty);
					} else {
						setCaution (new IResFontSystem.IResStringData[] {
							GameParameter.T ("開発を行うと元のユニットは無くなります。", 1.0f, Color.red),
							GameParameter.T ("\n開発しますか？", 1.0f, Color.black),
							GameParameter.T ("\n所持CAPITAL：", 1.0f, Color.black),
							GameParameter.T (GlobalDatas.m_userdata.m_capital.ToString (), 1.0f, Color.blue),
							GameParameter.T (" → ", 1.0f, Color.black),
							GameParameter.T ((GlobalDatas.m_userdata.m_capital - cap).ToString (), 1.0f, Color.red)
						}, string.Empty);
					}
				}
				break;
			// Waits here while the dialog runs; only the dialog's callbacks move cpy on.
			case 20://注意メッセージ
				if (m_caution != null) {
					m_caution.main (m_input);
				}
				break;
			// Sets 99 before endSave so that the dummy path's direct cpy = 30 is not overwritten.
			// In the network path, main idles on 99 until a callback sets 30 or 2.
			case 21://各クライアント開発
				cpy = 99;
				endSave ();
				break;
			case 22://終了メッセージ中ではない
				cpy = 2;
				break;
			// Reached when the completion message is dismissed: reports success, then exits
			// through 3 and 4.
			case 24:
				DevSuccess (true);
				cpy = 3;
				break;
			// Applies the result locally exactly once, since it moves to 31 straight away. It
			// logs, releases the item's lock, deducts the same cost that was sent, swaps the base
			// save data for the server's new data and starts the develop animation.
			case 30:
				if (m_tag == 0) {
					//ログ記録
					LogManager.setLog (LogManager.TYPE.MS, m_unitObj.getID (), m_unitObj.getLevel (), 1, GameParameter.getTimeNow_string ());
					LogManager.save_file (LogManager.TYPE.MS);

					GlobalDatas.m_userdata.lock_release_ship (m_unitObj.getSaveData ().item_id);

					//ユーザーデータ更新
					GlobalDatas.m_userdata.m_capital -= m_unitObj.getDevelopCapital (m_devIndex);

					// Remove matches the base's save data object, then the server-built data is
					// appended.
					GlobalDatas.m_userdata.m_units.Remove (m_unitObj.getSaveData ());
					GlobalDatas.m_userdata.m_units.Add (m_unit_developAfter);

					m_develop_animObj = new DevelopAnimObject (m_unitObj.getSaveData ().id, m_unit_developAfter.id);
				} else {
					//ログ記録
					LogManager.setLog (LogManager.TYPE.SHIP, m_shipObj.getID (), m_shipObj.getLevel (), 1, GameParameter.getTimeNow_string ());
					LogManager.save_file (LogManager.TYPE.SHIP);

					GlobalDatas.m_userdata.lock_release_ship (m_shipObj.getSaveData ().item_id);

					//ユーザーデータ更新
					GlobalDatas.m_userdata.m_capital -= m_shipObj.getDevelopCapital (m_devIndex);

					GlobalDatas.m_userdata.m_ships.Remove (m_shipObj.getSaveData ());
					GlobalDatas.m_userdata.m_ships.Add (m_ship_developAfter);

					m_develop_animObj = new DevelopAnimObject (m_shipObj.getSaveData ().id, m_ship_developAfter.id);
				}

				cpy = 31;
				break;
			// Runs the animation until isEnd; after that it waits each frame for
			// GlobalDatas.isProcessEnd. Then it turns off loading and shows the completion message
			// in state 20.
			case 31:
				if(m_develop_animObj != null)
				{
					m_develop_animObj.main (m_input);
				}

				// m_develop_animObj is set in state 30 right before this state; it is null again
				// on later frames while waiting for isProcessEnd.
				if(m_develop_animObj != null && !m_develop_animObj.isEnd())
					break;
				m_develop_animObj =null;

				if(GlobalDatas.isProcessEnd())
				{
					IResSceneManager.m_loadingEnable = false;
					setCautionSingle2 ();
					cpy = 20;
				}
				break;
			// Parked states that do nothing.
			case 5:
			case 6:
			case 7:
			case 8:
			case 9:
			case 23:
				break;
			}

			// Advances the shared frame animation every frame in every state.
			m_main_anim.Update ();
	}

	public override void fiexdMain ()
	{
	}

	//描画
	public override void draw()
	{	
		//開発アニメーション中
		if (m_develop_animObj != null) {
			// The develop animation replaces the whole screen, including dialogs, while it exists.
			m_develop_animObj.draw ();
			return;
		}

		// The screen behind the detail window stays drawn during its opening slide and is hidden
		// only after getInitMoveEnd.
		bool detailflag = true;
		if(m_detaileObj != null && m_detaileObj.getInitMoveEnd ()){
			detailflag = false;
		}

		if(detailflag){
			//背景のみ描画
			IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH+"bg/bg_kaihatsu_sekkei.png",
				0,0,720,480,
				10,
				IRes.Math.Matrix44.createTranslate(0,0,0),
				0.5f,0.5f,0.5f,1.0f,
				0,0,1,1,
				false,false);

			m_page_00.Draw();
			m_page_01.Draw();
			m_main_anim.Draw();

			//派生のサムネイル
			for(int i=0;i<3;i++){
				if(m_devThumbnailObj[i] != null){
					m_devThumbnailObj[i].draw();
					//開発レベルの表示
					if(m_tag == 0){
						// Each text is drawn twice: black offset by 2 px, then white, giving a
						// shadow. Example: slot 1 label x = 127+178 = 305.
						IRes2DManager.drawText("Lv "+m_unitObj.getDevelopLevel(i), 127+178*i, 214.0f,0.0f,new Color(0,0,0),10,10,TextAnchor.UpperCenter);
						IRes2DManager.drawText("Lv "+m_unitObj.getDevelopLevel(i), 125+178*i, 212.0f,0.0f,new Color(1,1,1),10,10,TextAnchor.UpperCenter);
					}else{
						IRes2DManager.drawText("Lv "+m_shipObj.getDevelopLevel(i), 117+193*i, 214.0f,0.0f,new Color(0,0,0),10,10,TextAnchor.UpperCenter);
						IRes2DManager.drawText("Lv "+m_shipObj.getDevelopLevel(i), 115+193*i, 212.0f,0.0f,new Color(1,1,1),10,10,TextAnchor.UpperCenter);
					}
				}
			}

			//ベースのサムネイルと開発詳細データ
			if(m_beforeThumbnailObj != null){
				m_beforeThumbnailObj.draw();
				//開発ベースユニット
				float strasize = IRes2DManager.getStringSafeSize_Width(m_tag == 0 ? m_unitObj.getName():m_shipObj.getName(),10,455);
				IRes2DManager.drawText(m_tag == 0 ? m_unitObj.getName():m_shipObj.getName(), 162, 246, 0, new Color(0, 0, 0), strasize, strasize, TextAnchor.UpperLeft);
				IRes2DManager.drawText(m_tag == 0 ? m_unitObj.getName():m_shipObj.getName(), 160, 244, 0, new Color(1, 1, 1), strasize, strasize, TextAnchor.UpperLeft);

				strasize = IRes2DManager.getStringSafeSize_Width(m_tag == 0 ? m_unitObj.getWeaponName():m_shipObj.getWeaponName(),10,310);
				IRes2DManager.drawText(m_tag == 0 ? m_unitObj.getWeaponName():m_shipObj.getWeaponName(), 217, 278, 0, new Color(0, 0, 0), strasize, strasize, TextAnchor.UpperLeft);
				IRes2DManager.drawText(m_tag == 0 ? m_unitObj.getWeaponName():m_shipObj.getWeaponName(), 215, 276, 0, new Color(1, 1, 1), strasize, strasize, TextAnchor.UpperLeft);

				//レベル表示
				IRes2DManager.drawText(m_tag == 0 ? m_unitObj.getLevel().ToString():m_shipObj.getLevel().ToString(), 242, 310, 0, new Color(0, 0, 0), 10, 10, TextAnchor.UpperCenter);
				IRes2DManager.drawText(m_tag == 0 ? m_unitObj.getLevel().ToString():m_shipObj.getLevel().ToString(), 240, 308, 0, new Color(1, 1, 1), 10, 10, TextAnchor.UpperCenter);

				//レア度表示
				int rare = m_tag == 0 ? m_unitObj.getRarity():m_shipObj.getRarity();
				for (int i = 0; i < rare; i++) {
					m_rare_anim.ChangeSeq(9);
					m_rare_anim.m_pos = new Vector3(371+i*38, 316, 0);
					m_rare_anim.Update();
					m_rare_anim.Draw();
				}
			}

			//開発データ
			if(m_afterThumbnailObj != null)
			{
				m_afterThumbnailObj.draw();
				//開発先のデータ表示
				if(m_tag == 0)
					{
					// Preview details come from a fresh level-1 object built from the master ID
					// every frame. Below the required level, every field shows "不明" and the cost
					// shows 0.
					if(m_unitObj.getLevel() >= m_unitObj.getDevelopLevel(m_devIndex)){
						MSObject devobj = MSObject.createObjectNoSave(m_unitObj.getDevelopID(m_devIndex),1,0,GameParameter.UNIT_TYPE.NORMAL_UNIT,0);
						//以下、詳細データ
						float size = IRes2DManager.getStringSafeSize_Width(devobj.getName(),10,455);
						IRes2DManager.drawText(devobj.getName(), 162, 348, 0, new Color(0, 0, 0), size, size, TextAnchor.UpperLeft);
						IRes2DManager.drawText(devobj.getName(), 160, 346, 0, new Color(1, 1, 1), size, size, TextAnchor.UpperLeft);

						size = IRes2DManager.getStringSafeSize_Width(devobj.getWeaponName(),10,310);
						IRes2DManager.drawText(devobj.getWeaponName(), 217, 380, 0, new Color(0, 0, 0), size, size, TextAnchor.UpperLeft);
						IRes2DManager.drawText(devobj.getWeaponName(), 215, 378, 0, new Color(1, 1, 1), size, size, TextAnchor.UpperLeft);

						IRes2DManager.drawText(devobj.getLevel().ToString(), 242, 412, 0, new Color(0, 0, 0), 10, 10, TextAnchor.UpperCenter);
						IRes2DManager.drawText(devobj.getLevel().ToString(), 240, 410, 0, new Color(1, 1, 1), 10, 10, TextAnchor.UpperCenter);

						//レア度表示
						for(int i=0;i<devobj.getRarity();i++){
							m_rare_anim.ChangeSeq(9);
							m_rare_anim.m_pos = new Vector3(371+i*38, 418, 0);
							m_rare_anim.Update();
							m_rare_anim.Draw();
						}

						//必要キャピタル
						IRes2DManager.drawText(m_unitObj.getDevelopCapital(m_devIndex).ToString(), 568, 449, 0, new Color(0, 0, 0), 12, 12, TextAnchor.UpperRight);
					}else{
						float size = IRes2DManager.getStringSafeSize_Width("不明",10,455);
						IRes2DManager.drawText("不明", 162, 348, 0, new Color(0, 0, 0), size, size, TextAnchor.UpperLeft);
						IRes2DManager.drawText("不明", 160, 346, 0, new Color(1, 1, 1), size, size, TextAnchor.UpperLeft);

						size = IRes2DManager.getStringSafeSize_Width("不明",10,310);
						IRes2DManager.drawText("不明", 217, 380, 0, new Color(0, 0, 0), 10, 10, TextAnchor.UpperLeft);
						IRes2DManager.drawText("不明", 215, 378, 0, new Color(1, 1, 1), 10, 10, TextAnchor.UpperLeft);

						IRes2DManager.drawText("不明", 217, 412, 0, new Color(0, 0, 0), 10, 10, TextAnchor.UpperLeft);
						IRes2DManager.drawText("不明", 215, 410, 0, new Color(1, 1, 1), 10, 10, TextAnchor.UpperLeft);

						IRes2DManager.drawText("不明", 382, 412, 0, new Color(0, 0, 0), 10, 10, TextAnchor.UpperCenter);
						IRes2DManager.drawText("不明", 380, 410, 0, new Color(1, 1, 1), 10, 10, TextAnchor.UpperCenter);
						IRes2DManager.drawText("0", 588, 449, 0, new Color(0,0,0), 12, 12, TextAnchor.UpperRight);
					}
				}
				else
				{
					if(m_shipObj.getLevel()>= m_shipObj.getDevelopLevel(m_devIndex))
					{
						WSObject devobj = WSObject.createObjectNoSave(m_shipObj.getDevelopID(m_devIndex),1,0,GameParameter.UNIT_TYPE.NORMAL_UNIT,0);
						//以下、詳細データ
						float size = IRes2DManager.getStringSafeSize_Width(devobj.getName(),10,455);
						IRes2DManager.drawText(devobj.getName(), 162, 348, 0, new Color(0, 0, 0), size, size, TextAnchor.UpperLeft);
						IRes2DManager.drawText(devobj.getName(), 160, 346, 0, new Color(1, 1, 1), size, size, TextAnchor.UpperLeft);

						size = IRes2DManager.getStringSafeSize_Width(devobj.getWeaponName(),10,310);
						IRes2DManager.drawText(devobj.getWeaponName(), 217, 380, 0, new Color(0, 0, 0), 10, 10, TextAnchor.UpperLeft);
						IRes2DManager.drawText(devobj.getWeaponName(), 215, 378, 0, new Color(1, 1, 1), 10, 10, TextAnchor.UpperLeft);

						IRes2DManager.drawText(devobj.getLevel().ToString(), 242, 412, 0, new Color(0, 0, 0), 10, 10, TextAnchor.UpperCenter);
						IRes2DManager.drawText(devobj.getLevel().ToString(), 240, 410, 0, new Color(1, 1, 1), 10, 10, TextAnchor.UpperCenter);

						//レア度表示
						for(int i=0;i<devobj.getRarity();i++){
							m_rare_anim.ChangeSeq(9);
							m_rare_anim.m_pos = new Vector3(371+i*38, 418, 0);
							m_rare_anim.Update();
							m_rare_anim.Draw();
						}

						//必要キャピタル
						IRes2DManager.drawText(m_shipObj.getDevelopCapital(m_devIndex).ToString(), 568, 449, 0, new Color(0, 0, 0), 12, 12, TextAnchor.UpperRight);
					}
					else
					{
						float size = IRes2DManager.getStringSafeSize_Width("不明",10,455);
						IRes2DManager.drawText("不明", 162, 348, 0, new Color(0, 0, 0), size, size, TextAnchor.UpperLeft);
						IRes2DManager.drawText("不明", 160, 346, 0, new Color(1, 1, 1), size, size, TextAnchor.UpperLeft);

						size = IRes2DManager.getStringSafeSize_Width("不明",10,310);
						IRes2DManager.drawText("不明", 217, 380, 0, new Color(0, 0, 0), 10, 10, TextAnchor.UpperLeft);
						IRes2DManager.drawText("不明", 215, 378, 0, new Color(1, 1, 1), 10, 10, TextAnchor.UpperLeft);

						IRes2DManager.drawText("不明", 217, 412, 0, new Color(0, 0, 0), 10, 10, TextAnchor.UpperLeft);
						IRes2DManager.drawText("不明", 215, 410, 0, new Color(1, 1, 1), 10, 10, TextAnchor.UpperLeft);

						IRes2DManager.drawText("不明", 382, 412, 0, new Color(0, 0, 0), 10, 10, TextAnchor.UpperCenter);
						IRes2DManager.drawText("不明", 380, 410, 0, new Color(1, 1, 1), 10, 10, TextAnchor.UpperCenter);
						IRes2DManager.drawText("0", 588, 449, 0, new Color(0,0,0), 12, 12, TextAnchor.UpperRight);
					}
				}
			}

			// Cursor is animated and drawn every frame while the screen is visible.
			m_change_cursor_anim.Update();
			m_change_cursor_anim.Draw();

			// Held capital in the top bar, the label left-anchored at 400 and the value
			// right-anchored at 700, both with the 2 px shadow.
			IRes2DManager.drawText ("所持CAPITAL：", 402, 26, 0.0f, new Color (0, 0, 0), 12, 12, TextAnchor.MiddleLeft);
			IRes2DManager.drawText ("所持CAPITAL：", 400, 24, 0.0f, new Color (1, 1, 1), 12, 12, TextAnchor.MiddleLeft);
			IRes2DManager.drawText (GlobalDatas.m_userdata.m_capital.ToString(), 702, 26, 0.0f, new Color (0, 0, 0), 12, 12, TextAnchor.MiddleRight);
			IRes2DManager.drawText (GlobalDatas.m_userdata.m_capital.ToString(), 700, 24, 0.0f, new Color (1, 1, 1), 12, 12, TextAnchor.MiddleRight);

			//開発・闘志ボタン
			m_runbutton.draw();
			m_returnbutton.draw();

			//ガイド
			m_guideObj.draw();

			//レア度演出が入るときは、レイヤ切替のため、特殊処理
			if(m_rare2_anim != null)
			{
				// Flushes buffered text and clears depth first, so the rarity overlay is drawn
				// over everything drawn before it.
				IRes2DManager.textBufferDraw();
				IRes2DManager.clearDepth(0,0,720,960,500);

				m_rare2_anim.Update();
				m_rare2_anim.Draw();
			}
		}

		//詳細ウィンドウ
		if(m_detaileObj != null)
			m_detaileObj.draw(0);

		//注意メッセージ
		if (m_caution != null)
		{
			m_caution.draw ();
		}
	}

	/// <summary>
	/// Nothing to resume; all state lives in cpy and the fields.
	/// </summary>
	public override void restart (){}


	public override void exit()
	{
	}

	/// <summary>
	/// Returns false.
	/// </summary>
	public override bool isDrawEN()
	{
		return false;
	}

	/// <summary>
	/// Returns false; this screen draws its own guide object in draw.
	/// </summary>
	public override bool isDrawGuide()
	{
		return false;
	}


	//コールバック
	public void setCallback(DevlopCall call)
	{
		// Only one callback is held; a later call replaces the earlier one.
		m_Success = call;
	}
	public void DevSuccess(bool devlop)
	{
		// Does nothing when no callback was set.
		if(m_Success != null)
		{
			m_Success(devlop);
		}
	}
	/// <summary>
	/// Yes moves to 21 (send request), No to 22 (back to selection); both clear m_caution.
	/// </summary>
	public void setCaution(IResFontSystem.IResStringData[] message,string capital = ""){
		m_caution =  CautionObject.createYesNoObject(
			()=>{cpy = 21;m_caution = null;},
			()=>{cpy = 22;m_caution = null;}, message);
	}

	/// <summary>
	/// Yes moves to 16, which rechecks capital before confirming; No returns to selection.
	/// </summary>
	public void setCaution2(string message,string capital = ""){
		m_caution = CautionObject.createYesNoObject(message,
			()=>{cpy = 16;m_caution = null;},
			()=>{cpy = 22;m_caution = null;}, capital, 0);
	}

	/// <summary>
	/// OK moves to 24 when flag is true and to 2 otherwise; every call in this class passes false.
	/// capital acts only as a switch: any value other than -1 shows the user's current capital, not
	/// the argument.
	/// </summary>
	public void setCautionSingle(bool flag, string text, int capital = -1)
	{
		m_caution = CautionObject.createCheckBoxObject (
			text,
			"ＯＫ",
			() => {
				cpy = flag ? 24 : 2;
			},
			capital == -1 ? string.Empty : GlobalDatas.m_userdata.m_capital + "CAPITAL"
		);
	}

	/// <summary>
	/// Shown after state 30 has already deducted the cost, so it displays the remaining capital. OK
	/// moves to 24.
	/// </summary>
	public void setCautionSingle2()
	{
		IResFontSystem.IResStringData[] stringData = new IResFontSystem.IResStringData[]{
			GameParameter.T("開発を行いました。\n", 1.0f, Color.black),
			GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(), 1.0f, Color.red),
			GameParameter.T("CAPITAL", 1.0f, Color.black)
		};

		m_caution = CautionObject.createCheckBoxObject (
			() => {
				cpy = 24;
			},
			stringData
		);
	}

	/// <summary>
	/// In dummy mode it skips the network, jumps to state 30 and deletes the stored ticket.
	/// </summary>
	private void endSave()
	{
		if(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP)
		{
			cpy = 30;
			LocalSaveData.deleteTicketID();
			return;
		}

		if (m_tag == 0)
		{
			//通信処理
			List<int> ids = new List<int>();
			if(GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_unitObj.getSaveData().item_id)!=null){
				ids.Add(GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_unitObj.getSaveData().item_id).id);
			}
			// Lists a ticket request, whose callback returns to selection, followed by the develop
			// request. The develop request reads the ticket ID inside its parameter lambda, so it
			// uses whatever ticket is stored when that lambda runs.
			m_manager.connectStart(new NetworkThreadObject[]{
				LocalSaveData.createGetTicketThread(m_manager,NetworkSetting.IS_DUMMY_CONNECT_DEVELOP,()=>{
					cpy = 2;
				},false,string.Empty),
				createDevelopUnitThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP)
			});
		}
		else
		{
			//通信処理
			List<int> ids = new List<int>();
			if(GlobalDatas.m_userdata.searchItemIDShipSaveData(m_shipObj.getSaveData().item_id)!=null){
				ids.Add(GlobalDatas.m_userdata.searchItemIDShipSaveData(m_shipObj.getSaveData().item_id).id);
			}
			m_manager.connectStart(new NetworkThreadObject[]{
				LocalSaveData.createGetTicketThread(m_manager,NetworkSetting.IS_DUMMY_CONNECT_DEVELOP,()=>{
					cpy = 2;
				},false,string.Empty),
				createDevelopShipThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP)
			});
		}
	}


	/// <summary>
	/// The request reads m_devIndex and the cost when its parameter lambda runs. Success stores the
	/// new unit and moves to 30; a reply with success other than 1, or an error, returns to
	/// selection.
	/// </summary>
	private NetworkThreadObject createDevelopUnitThread(bool dummy = true)
	{
	
		List<string> ids = new List<string>();
		ids.Add(m_unitObj.getSaveData().item_id);

		return new NetworkThreadObject (
			//入力パラメータセット
			() => {
				var send = new GssProt.develop_unit_Q();
				send.user_id = (int)GlobalDatas.m_userdata.m_userID;
				send.ticket_id = LocalSaveData.getTicketID();
				send.develop_before_unit_id = m_unitObj.getSaveData().item_id;
				send.develop_after_unit_id = m_unitObj.getDevelopID(m_devIndex);
				send.capital = m_unitObj.getDevelopCapital(m_devIndex);
				send.num = 1;

					// Packs the first formation: slots 0–5 give units, characters and parts, slot
					// 6 gives the ship, and the leader comes from MachineParameter.createObject(0,
					// 0).
					send.make_force (1);
					send.force [0].force_id = GlobalDatas.m_userdata.m_force_item_id [0];
					send.force [0].force_index = GlobalDatas.m_userdata.m_force_id [0];
					IResDebugLogSystem.debugLogWarning ("★ForceEidt:force_id : " + send.force [0].force_id);
					IResDebugLogSystem.debugLogWarning ("★ForceEidt:force_index : " + send.force [0].force_index);
					for (int i = 0; i < 6; i++) {
						send.force [0].unit_user_item_ids [i] = GlobalDatas.m_userdata.m_force [0] [i].UnitNumber;
						send.force [0].character_user_item_ids [i] = GlobalDatas.m_userdata.m_force [0] [i].CharNumber;
						send.force [0].option_part_user_item_ids [i] = GlobalDatas.m_userdata.m_force [0] [i].OpNumber;
					}
					send.force [0].ship_user_item_id = GlobalDatas.m_userdata.m_force [0] [6].UnitNumber;
					send.force [0].ship_character_user_item_id = GlobalDatas.m_userdata.m_force [0] [6].CharNumber;
					send.force [0].ship_option_part_user_item_id = GlobalDatas.m_userdata.m_force [0] [6].OpNumber;
					var machine = MachineParameter.createObject (0, 0);
					send.force [0].leader_id = machine.m_unit.getSeverItemID ();
					send.force [0].leader_character_id = machine.m_chara.getSeverItemID ();
					send.force [0].leader_option_part = machine.m_part.getSeverItemID ();
					// Character entries 6–14 come from formation slots 13, 14, 15 and then 7 to
					// 12. For example, entry 9 reads slot 7 and entry 14 reads slot 12.
					send.force [0].character_user_item_ids [6] = GlobalDatas.m_userdata.m_force [0] [13].CharNumber;
					send.force [0].character_user_item_ids [7] = GlobalDatas.m_userdata.m_force [0] [14].CharNumber;
					send.force [0].character_user_item_ids [8] = GlobalDatas.m_userdata.m_force [0] [15].CharNumber;
					send.force [0].character_user_item_ids [9] = GlobalDatas.m_userdata.m_force [0] [7].CharNumber;
					send.force [0].character_user_item_ids [10] = GlobalDatas.m_userdata.m_force [0] [8].CharNumber;
					send.force [0].character_user_item_ids [11] = GlobalDatas.m_userdata.m_force [0] [9].CharNumber;
					send.force [0].character_user_item_ids [12] = GlobalDatas.m_userdata.m_force [0] [10].CharNumber;
					send.force [0].character_user_item_ids [13] = GlobalDatas.m_userdata.m_force [0] [11].CharNumber;
					send.force [0].character_user_item_ids [14] = GlobalDatas.m_userdata.m_force [0] [12].CharNumber;
				return send;
			},
			//成功コールバック
			m_manager.createSuccessCall((r)=>{
				// A null reply changes nothing, so cpy stays at 99.
				if(r == null)return;

				//受信データ取り出し
				var recv = (GssProt.develop_unit_R)r;
				// Any success value other than 1 returns to selection in state 2.
				if(recv.success != 1)
					{
					cpy = 2;
					return;
				}
				// Only the first returned unit is used.
				var unit = UnitData.createObject(recv.unit_data[0]);
					
				m_unit_developAfter = unit;

				// Moves to state 30 and then deletes the stored ticket.
				cpy = 30;

				//チケット消去
				LocalSaveData.deleteTicketID();
			}),
			m_manager.createErrorCall(()=>{
				cpy = 2;
			}),
			dummy, 200, 0, true, string.Empty);
	}

	/// <summary>
	/// Asks for the base ship by its item id, sending num as the list count. Each returned ship is
	/// compared with the matching local save data.
	/// </summary>
	private NetworkThreadObject createLoadShipThread(bool dummy = true)
	{

		List<string> ids = new List<string>();
		ids.Add(m_shipObj.getSaveData().item_id);

		return new NetworkThreadObject (
			//入力パラメータセット
			() => {
				return new GssProt.load_ship_list_Q(){
					user_id = (int)GlobalDatas.m_userdata.m_userID,
					num = (short)ids.Count,
					user_item_ids = ids.ToArray()
				};
			},
			//成功コールバック
			m_manager.createSuccessCall((r)=>{
				if(r == null)return;

				//受信データ取り出し
				var recv = (GssProt.load_ship_list_R)r;

				for(int i=0;i<recv.num;i++){
					var ship = ShipData.createObject(recv.ship_array[i]);
					var lsd = GlobalDatas.m_userdata.searchItemIDShipSaveData(ship.item_id);
					if(!ShipData.comparing(ref lsd,ref ship)){
						try
						{

						}
						catch(System.Exception)
						{

						}
					}
				}
			}),
			m_manager.createErrorCall(()=>{
				cpy = 2;
			}),
			dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Mirrors createDevelopUnitThread for ships; its error callback also deletes the stored ticket
	/// before returning to selection.
	/// </summary>
	private NetworkThreadObject createDevelopShipThread(bool dummy = true)
	{
		
		List<string> ids = new List<string>();
		ids.Add(m_shipObj.getSaveData().item_id);

		return new NetworkThreadObject (
			//入力パラメータセット
			() => {
				var send = new GssProt.develop_ship_Q();
				send.user_id = (int)GlobalDatas.m_userdata.m_userID;
				send.ticket_id = LocalSaveData.getTicketID();
				send.develop_before_ship_id = m_shipObj.getSaveData().item_id;
				send.develop_after_ship_id = m_shipObj.getDevelopID(m_devIndex);
				send.capital = m_shipObj.getDevelopCapital(m_devIndex);
				send.num = 1;

					send.make_force (1);
					send.force [0].force_id = GlobalDatas.m_userdata.m_force_item_id [0];
					send.force [0].force_index = GlobalDatas.m_userdata.m_force_id [0];
					for (int i = 0; i < 6; i++) {
						send.force [0].unit_user_item_ids [i] = GlobalDatas.m_userdata.m_force [0] [i].UnitNumber;
						send.force [0].character_user_item_ids [i] = GlobalDatas.m_userdata.m_force [0] [i].CharNumber;
						send.force [0].option_part_user_item_ids [i] = GlobalDatas.m_userdata.m_force [0] [i].OpNumber;
					}
					send.force [0].ship_user_item_id = GlobalDatas.m_userdata.m_force [0] [6].UnitNumber;
					send.force [0].ship_character_user_item_id = GlobalDatas.m_userdata.m_force [0] [6].CharNumber;
					send.force [0].ship_option_part_user_item_id = GlobalDatas.m_userdata.m_force [0] [6].OpNumber;
					var machine = MachineParameter.createObject (0, 0);
					send.force [0].leader_id = machine.m_unit.getSeverItemID ();
					send.force [0].leader_character_id = machine.m_chara.getSeverItemID ();
					send.force [0].leader_option_part = machine.m_part.getSeverItemID ();
					send.force [0].character_user_item_ids [6] = GlobalDatas.m_userdata.m_force [0] [13].CharNumber;
					send.force [0].character_user_item_ids [7] = GlobalDatas.m_userdata.m_force [0] [14].CharNumber;
					send.force [0].character_user_item_ids [8] = GlobalDatas.m_userdata.m_force [0] [15].CharNumber;
					send.force [0].character_user_item_ids [9] = GlobalDatas.m_userdata.m_force [0] [7].CharNumber;
					send.force [0].character_user_item_ids [10] = GlobalDatas.m_userdata.m_force [0] [8].CharNumber;
					send.force [0].character_user_item_ids [11] = GlobalDatas.m_userdata.m_force [0] [9].CharNumber;
					send.force [0].character_user_item_ids [12] = GlobalDatas.m_userdata.m_force [0] [10].CharNumber;
					send.force [0].character_user_item_ids [13] = GlobalDatas.m_userdata.m_force [0] [11].CharNumber;
					send.force [0].character_user_item_ids [14] = GlobalDatas.m_userdata.m_force [0] [12].CharNumber;
				return send;
			},
			//成功コールバック
			m_manager.createSuccessCall((r)=>{
				if(r == null)return;

				//受信データ取り出し
				var recv = (GssProt.develop_ship_R)r;
				if(recv.success != 1)
					{
					cpy = 2;
					return;
				}

				// Only the first returned ship is used; state 30 puts it in the ship list in place
				// of the base.
				var ship = ShipData.createObject(recv.ship_data[0]);

				m_ship_developAfter = ship;

				cpy = 30;

				//チケット消去
				LocalSaveData.deleteTicketID();

			}),
			m_manager.createErrorCall(()=>{
				LocalSaveData.deleteTicketID();
				cpy = 2;
			}),
			dummy, 200, 0, true, string.Empty);
	}

}
