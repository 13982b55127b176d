/*
 * Runs the design tab as a per-frame step machine over m_step. A recipe choice fills the material
 * and result slots and moves to READY. A button press plays an effect, after which RUN checks the
 * materials and asks for confirmation. Confirming either builds the result locally or sends a
 * request whose success callback sets SAVEFILE; main then applies the result, plays the animation
 * in SHOWANIM and calls Result, which resets to SELECTMAIN. m_connect and waitanime are shared
 * between main and the network callbacks to hold input while a request or animation is pending.
 */
using System;
using UnityEngine;

/// <summary>
/// Design tab of DevelopTopWindow. A design turns two owned cards into the design's card. The two
/// materials come from the recipe list (DevelopTopWindow.Parameters: the two server item ids, then
/// "unit" or "ship"); the design button sends the request, and the answer replaces both materials
/// with the designed card before DesignAnimObject plays.
/// </summary>
public class NewDesignObject
{
	/// <summary>
	/// Root that every tab object hangs from once init runs, so inoutTrans moving it moves the
	/// whole tab.
	/// </summary>
	public IRes_Object				Designobj				= new IRes_Object(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0);
	public IRes_AnimeObject			DS_BASE					= new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/kaihatsu2.bytes",new Color(1,1,1,1),4,1f,true);
	public IRes_Sprite[]			DS_MaterialSprite		= new IRes_Sprite[] {
																new IRes_Sprite(new IRes.Math.Vector3(60,110,0),new IRes.Math.Vector3(1,1,1),0,string.Empty,140,200,Color.white,Vector2.zero,Vector2.zero,new Vector2(1,1),false),
																new IRes_Sprite(new IRes.Math.Vector3(230,110,0),new IRes.Math.Vector3(1,1,1),0,string.Empty,140,200,Color.white,Vector2.zero,Vector2.zero,new Vector2(1,1),false)};
	public IRes_TextObject[]		DS_Material_t			= new IRes_TextObject[] {
																new IRes_TextObject(new IRes.Math.Vector3(130,330,0),new IRes.Math.Vector3(1,1,1),0,"不明",new Color(1,1,1,1),new Vector2(10,10),TextAnchor.MiddleCenter),
																new IRes_TextObject(new IRes.Math.Vector3(300,330,0),new IRes.Math.Vector3(1,1,1),0,"不明",new Color(1,1,1,1),new Vector2(10,10),TextAnchor.MiddleCenter)};
	public IRes_Sprite				DS_CompletionSprite		= new IRes_Sprite(new IRes.Math.Vector3(460,60,0),new IRes.Math.Vector3(1,1,1),0,string.Empty,140,200,Color.white,Vector2.zero,Vector2.zero,new Vector2(1,1),false);
	public IRes_TextObject			DS_Completion_t			= new IRes_TextObject(new IRes.Math.Vector3(530,280,0),new IRes.Math.Vector3(1,1,1),0,"不明",new Color(1,1,1,1),new Vector2(10,10),TextAnchor.MiddleCenter);
	public IRes_Button				DS_Run_Button			= new IRes_Button(new IRes.Math.Vector3(450,360,0),new IRes.Math.Vector3(1,1,1),0,new Vector2(165,65),new Vector2(0,0),-1,"nopath",0,0,true,new Color(1,1,1,0),"nopath");
	public IRes_AnimeObject			DS_Run_Anime			= new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/kaihatsu2.bytes",new Color(1,1,1,1),3,1f,true);
	public IRes_AnimeObject			DS_Run_Effect			= new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/kyouka2.bytes",new Color(1,1,1,1),22,GameParameter.button_effect_speed,true);

	/// <summary>
	/// Applied to DS_Run_Anime's color: EnableColor when setMaterial reaches READY, UnableColor
	/// whenever resetSelect runs.
	/// </summary>
	private SpriteAnimetion.Color	EnableColor				= new SpriteAnimetion.Color(1,1,1,1);
	private SpriteAnimetion.Color	UnableColor				= new SpriteAnimetion.Color(64,64,64,255);

	public STEP						m_step					= STEP.SELECTMAIN;
	public IRes_TransAnimeObject	inoutTrans;
	/// <summary>
	/// While set, main only advances inoutTrans and skips every other step.
	/// </summary>
	public bool						isreturn;
	/// <summary>
	/// Set from the button press until the effect ends, and again from confirmation until the
	/// request fails or the animation finishes; while set, button presses are ignored.
	/// </summary>
	public bool						waitanime;

	private TYPE					m_type					= TYPE.UNIT;
	/// <summary>
	/// Server item ids of the two materials.
	/// </summary>
	private string[]				m_materialId			= new string[] { "0", "0" };
	/// <summary>
	/// Master card ids of the materials, stored by setMaterial and passed to DesignAnimObject after
	/// the materials have been removed from the user data.
	/// </summary>
	private long[]					m_materialCardId		= new long[2];
	private DataBaseDesign.DesignInfo m_info;
	/// <summary>
	/// True while the button effect plays; main returns early then, so one press leads to one RUN
	/// call.
	/// </summary>
	private bool					m_run_flage;
	/// <summary>
	/// True from endSave's request until its success or error callback; main does nothing while it
	/// is set.
	/// </summary>
	private bool					m_connect;
	/// <summary>
	/// Overrides the guidance text while a caution dialog is open; the dialogs' callbacks empty it
	/// again.
	/// </summary>
	private string					extraText				= string.Empty;
	private DesignAnimObject		m_design_animObj;
	/// <summary>
	/// Filled by endSave's dummy path or the success callback, added to the user data in SAVEFILE
	/// and shown by Result; only the one matching m_type is read.
	/// </summary>
	private UnitData				m_unit_designAfter;
	private ShipData				m_ship_designAfter;

	/// <summary>
	/// The order is significant: DevelopTopWindow counts every step from READY on as holding
	/// settings.
	/// </summary>
	public enum STEP
	{
		SELECTMAIN,		// 設計の選択待ち
		READY,			// 設計実行可能
		SAVEFILE,		// 設計結果の反映
		SHOWANIM,		// アニメーション表示
	}

	/// <summary>
	/// 設計する型
	/// </summary>
	public enum TYPE
	{
		UNIT,
		SHIP,
	}

	/// <summary>
	/// init has to run before main or draw, since it wires the parents and the transition and
	/// resets the selection.
	/// </summary>
	public static NewDesignObject CreateObj()
	{
		NewDesignObject obj = new NewDesignObject();
		obj.init();
		return obj;
	}

	public void init()
	{
		DS_BASE.root = Designobj;
		DS_MaterialSprite[0].root = Designobj;
		DS_MaterialSprite[1].root = Designobj;
		DS_Material_t[0].root = Designobj;
		DS_Material_t[1].root = Designobj;
		DS_CompletionSprite.root = Designobj;
		DS_Completion_t.root = Designobj;
		DS_Run_Button.root = Designobj;
		// The run animation and effect follow the button rather than the root directly.
		DS_Run_Anime.root = DS_Run_Button;
		DS_Run_Effect.root = DS_Run_Button;

		// Slides the root from x 0 to x 740 over keyframes 0 and 36; main advances it only while
		// isreturn is set.
		inoutTrans = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, Designobj, 0, new float[]{0,36}, new Vector3[]{Vector3.zero, new Vector3(740,0,0)});
		// Starts the tab in SELECTMAIN with placeholder texts and the dimmed run animation.
		resetSelect();
	}

	public void main(IResInput input)
	{
		// The base and run animations tick every frame, even during return, connection or the
		// design animation.
		DS_BASE.main(null);
		DS_Run_Anime.main(null);

		if (isreturn)
		{
			inoutTrans.update();
			return;
		}
		// A request is in flight; the step machine waits until a callback clears m_connect.
		if (m_connect)
		{
			return;
		}

		switch (m_step)
		{
		// SAVEFILE is set only by endSave's dummy path or the success callback, so the user data
		// is changed here in main on a later frame, not inside the callback.
		case STEP.SAVEFILE:
			// The server answered success: both materials leave the user data and the designed
			// card joins it.
			if (m_type == TYPE.SHIP)
			{
				for (int i = 0; i < 2; i++)
				{
					// Each material's lock is released before its save entry, found by server item
					// id, is removed.
					GlobalDatas.m_userdata.lock_release_ship(m_materialId[i]);
					GlobalDatas.m_userdata.m_ships.Remove(GlobalDatas.m_userdata.searchItemIDShipSaveData(m_materialId[i]));
				}
				GlobalDatas.m_userdata.m_ships.Add(m_ship_designAfter);
			}
			else
			{
				for (int i = 0; i < 2; i++)
				{
					GlobalDatas.m_userdata.lock_release_ms(m_materialId[i]);
					GlobalDatas.m_userdata.m_units.Remove(GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_materialId[i]));
				}
				GlobalDatas.m_userdata.m_units.Add(m_unit_designAfter);
			}
			// The animation is built from the stored master card ids and the result id; on_menu
			// stays off until SHOWANIM finishes.
			m_design_animObj = new DesignAnimObject(m_materialCardId[0], m_materialCardId[1], m_info.m_design_unit_id, m_type);
			MenuScene.m_instance.on_menu = false;
			m_step = STEP.SHOWANIM;
			return;
		case STEP.SHOWANIM:
			// The animation runs until isEnd and is then dropped so draw returns to the tab; the
			// step then also waits for GlobalDatas.isProcessEnd before Result runs.
			if (m_design_animObj != null)
			{
				m_design_animObj.main(input);
				if (!m_design_animObj.isEnd())
				{
					return;
				}
				m_design_animObj = null;
			}
			if (!GlobalDatas.isProcessEnd())
			{
				return;
			}
			IResSceneManager.m_loadingEnable = false;
			MenuScene.m_instance.on_menu = true;
			waitanime = false;
			Result();
			return;
		}

		// A recipe choice needs at least three entries: two item ids, then the type word, where
		// anything but "ship" means unit. It is read once and cleared, and any exception from
		// setMaterial falls back to an empty selection.
		if ((object)DevelopTopWindow.Parameters != null && DevelopTopWindow.Parameters.Count > 2)
		{
			try
			{
				setMaterial(DevelopTopWindow.Parameters[0], DevelopTopWindow.Parameters[1], DevelopTopWindow.Parameters[2] == "ship" ? TYPE.SHIP : TYPE.UNIT);
			}
			catch (Exception)
			{
				resetSelect();
			}
			DevelopTopWindow.Parameters = null;
		}

		// While the button effect plays nothing else is handled; when it ends the effect is
		// rewound and RUN opens the checks and the confirmation.
		if (m_run_flage)
		{
			DS_Run_Effect.main(null);
			if (DS_Run_Effect.isEnd())
			{
				m_run_flage = false;
				waitanime = false;
				DS_Run_Effect.reset();
				RUN();
			}
			return;
		}

		// A press counts only in READY and when no effect or request is pending.
		if (DS_Run_Button.isTouchUp(input) && !waitanime && m_step == STEP.READY)
		{
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
			m_run_flage = true;
			waitanime = true;
		}
	}

	public void draw()
	{
		// While the design animation exists, it replaces the whole tab on screen.
		if (m_design_animObj != null)
		{
			m_design_animObj.draw();
			return;
		}
		DS_BASE.draw();
		// Relies on the STEP order: the cards show from READY on, SAVEFILE included, while the
		// texts always draw and show placeholders when nothing is selected.
		if (m_step >= STEP.READY)
		{
			DS_MaterialSprite[0].draw();
			DS_MaterialSprite[1].draw();
			DS_CompletionSprite.draw();
		}
		DS_Material_t[0].draw();
		DS_Material_t[1].draw();
		DS_Completion_t.draw();
		DS_Run_Anime.draw();
		if (m_run_flage)
		{
			DS_Run_Effect.draw();
		}
	}

	public string getGuidanceText()
	{
		if (!string.IsNullOrEmpty(extraText))
		{
			return extraText;
		}
		// Only READY gets the confirm hint; every other step, SAVEFILE and SHOWANIM included,
		// shows the recipe hint.
		if (m_step == STEP.READY)
		{
			return "よろしければ[設計]を選択してください｡設計を行うと素材のユニットは無くなりますのでご注意ください｡";
		}
		return "[レシピ]から設計を選択してください｡条件を満たしている設計ルートは[設計]を実行できます｡";
	}

	/// <summary>
	/// Takes the two owned cards of a recipe and finds their design: the first recipe whose parts
	/// are the two cards (in either order) at or below their levels.
	/// </summary>
	private void setMaterial(string idA, string idB, TYPE type)
	{
		// WSObject and MSObject both yield UnitObject here, so the search and the slot filling
		// below are shared by ships and units.
		UnitObject[] material = new UnitObject[2];
		if (type == TYPE.SHIP)
		{
			material[0] = WSObject.createObject(idA);
			material[1] = WSObject.createObject(idB);
		}
		else
		{
			material[0] = MSObject.createObject(idA);
			material[1] = MSObject.createObject(idB);
		}
		// The levels are passed with the ids so the recipe's minimum levels can be checked.
		DataBaseDesign.DesignInfo info = searchDesign(material[0].getID(), material[0].getLevel(), material[1].getID(), material[1].getLevel());
		// When no recipe matches, any earlier selection is cleared rather than kept, and none of
		// the fields below are touched.
		if (info == null)
		{
			resetSelect();
			return;
		}
		m_type = type;
		m_info = info;
		m_materialId[0] = idA;
		m_materialId[1] = idB;
		for (int i = 0; i < 2; i++)
		{
			m_materialCardId[i] = material[i].getID();
			DS_MaterialSprite[i].path = (type == TYPE.SHIP) ? GameParameter.createShipCardPath(material[i].getID()) : GameParameter.createUnitCardPath(material[i].getID());
			DS_Material_t[i].text = material[i].getName();
		}
		DS_CompletionSprite.path = (type == TYPE.SHIP) ? GameParameter.createShipCardPath(info.m_design_unit_id) : GameParameter.createUnitCardPath(info.m_design_unit_id);
		// The result's name comes from an object built with createObjectNoSave from the result id.
		DS_Completion_t.text = (type == TYPE.SHIP)
			? WSObject.createObjectNoSave(info.m_design_unit_id, 1, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0).getName()
			: MSObject.createObjectNoSave(info.m_design_unit_id, 1, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0).getName();
		DS_Run_Anime.anim.color = EnableColor;
		m_step = STEP.READY;
	}

	/// <summary>
	/// The design made from two parts, or null. A part matches a recipe slot when its id is the
	/// slot's id and its level has reached the slot's level.
	/// </summary>
	private static DataBaseDesign.DesignInfo searchDesign(long idA, int levelA, long idB, int levelB)
	{
		// Linear scan in database order, so when several recipes match, the earliest one wins.
		for (int i = 0; i < DataBaseDesign.InfoNum(); i++)
		{
			DataBaseDesign.DesignInfo info = DataBaseDesign.getInfo(i);
			// Example: a recipe with id_1 100 at level 5 and id_2 200 at level 3, given (200, lv
			// 4) and (100, lv 5). This check fails because id_1 is not 200. The next one matches:
			// 100 is idB, 200 is idA, 5 >= 5 and 4 >= 3.
			if (info.m_unit_id_1 == idA && info.m_unit_id_2 == idB && levelA >= info.m_unit_lv_1 && levelB >= info.m_unit_lv_2)
			{
				return info;
			}
			if (info.m_unit_id_1 == idB && info.m_unit_id_2 == idA && levelB >= info.m_unit_lv_1 && levelA >= info.m_unit_lv_2)
			{
				return info;
			}
		}
		return null;
	}

	private void resetSelect()
	{
		// m_type, m_materialCardId and the sprite paths are left as they were; the sprites stay
		// hidden because draw shows them only from READY on.
		m_info = null;
		m_materialId[0] = "0";
		m_materialId[1] = "0";
		DS_Material_t[0].text = "不明";
		DS_Material_t[1].text = "不明";
		DS_Completion_t.text = "不明";
		DS_Run_Anime.anim.color = UnableColor;
		m_step = STEP.SELECTMAIN;
	}

	/// <summary>
	/// Shows the designed card, then empties the tab.
	/// </summary>
	private void Result()
	{
		// The detail view gets the new card's server item id, taken from the ship or the unit
		// result according to m_type.
		MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(new Vector3(0, 0, -5), DetaileObject3.START.SLIDE_DOWN,
			(m_type == TYPE.SHIP) ? DetaileObject3.DATATYPE.INDEX_WARSHIP : DetaileObject3.DATATYPE.INDEX_UNIT,
			(m_type == TYPE.SHIP) ? m_ship_designAfter.item_id : m_unit_designAfter.item_id,
			DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END, null, null, null));
		resetSelect();
	}

	/// <summary>
	/// Checks that neither material is in a force, locked or in use, and asks for confirmation.
	/// </summary>
	private void RUN()
	{
		string caution = null;
		// Both materials are checked and a later finding overwrites an earlier one. When both have
		// a problem, the second material's message is shown; for one material, the force check
		// takes precedence over trade, and trade over lock.
		for (int i = 0; i < 2; i++)
		{
			// The lock state is read for each material even when an earlier check already sets a
			// caution.
			bool locked = (m_type == TYPE.SHIP) ? WSObject.createObject(m_materialId[i]).isLock() : MSObject.createObject(m_materialId[i]).isLock();
			if (GlobalDatas.m_userdata.forceCheck(m_materialId[i], -1))
			{
				caution = "現在、部隊編成中のため、設計できません。";
			}
			else if (GameParameter.isItemStatus((m_type == TYPE.SHIP) ? 2 : 0, m_materialId[i]))
			{
				caution = "現在、トレードで使用中のため、設計できません";
			}
			else if (locked)
			{
				caution = "現在、ロック登録中のため、設計できません。";
			}
		}
		if (caution != null)
		{
			// The guidance asks for a touch until the caution's OK callback empties extraText.
			extraText = "画面をタッチしてください。";
			CautionObjectOk.createAddObject(() => { extraText = string.Empty; }, GameParameter.T(caution, 1, Color.white));
			return;
		}
		IResFontSystem.IResStringData[] stringData = new IResFontSystem.IResStringData[] {
			GameParameter.T("設計を行うと素材のユニットは無くなります。", 1, Color.red),
			GameParameter.T("\n" + DS_Completion_t.text + "を設計しますか？", 1, Color.white)};
		// Only the OK callback goes on: it sets waitanime to keep the button held and calls
		// endSave. The other callback just clears extraText.
		CautionObjectOk2.createAddObject(() =>
		{
			waitanime = true;
			endSave();
		}, () => { extraText = string.Empty; }, stringData, 0, 0, 0, true);
	}

	/// <summary>
	/// In dummy mode the design is applied locally with the design's master data.
	/// </summary>
	private void endSave()
	{
		// With the dummy flag set, no request is sent. The result is built locally from the
		// design's result id and the first material's item id, and SAVEFILE is handled on a later
		// frame.
		if (NetworkSetting.IS_DUMMY_CONNECT_DESIGN)
		{
			if (m_type == TYPE.SHIP)
			{
				m_ship_designAfter = ShipData.createObject(m_info.m_design_unit_id, 1, 0, m_materialId[0]);
			}
			else
			{
				m_unit_designAfter = UnitData.createObject(m_info.m_design_unit_id, 1, 0, m_materialId[0]);
			}
			m_step = STEP.SAVEFILE;
			return;
		}
		// m_connect holds main until a callback clears it. The ticket thread is passed ahead of
		// the design thread, whose request reads the ticket id from LocalSaveData.
		m_connect = true;
		MenuScene.m_instance.connectStart(
			LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_DESIGN, null, false, string.Empty),
			createDesignThread(NetworkSetting.IS_DUMMY_CONNECT_DESIGN));
	}

	/// <summary>
	/// 設計実行: sends the two materials with the design's id, count and card.
	/// </summary>
	private NetworkThreadObject createDesignThread(bool dummy = true)
	{
		// The request lambda reads m_info and m_materialId when it runs; the m_connect guard in
		// main keeps setMaterial from changing them while the request is pending.
		return new NetworkThreadObject(
		() =>
		{
			if (m_type == TYPE.SHIP)
			{
				var send = new PrilaLio.GameConnectProt.design_ship_Q();
				// The user id is narrowed to int for the request.
				send.user_id = (int)GlobalDatas.m_userdata.m_userID;
				send.ticket_id = LocalSaveData.getTicketID();
				send.design_num = m_info.m_design_num;
				send.material_list = new string[] { m_materialId[0], m_materialId[1] };
				send.completion_id = m_info.m_design_unit_id;
				send.design_id = m_info.m_id;
				return send;
			}
			else
			{
				var send = new PrilaLio.GameConnectProt.design_unit_Q();
				send.user_id = (int)GlobalDatas.m_userdata.m_userID;
				send.ticket_id = LocalSaveData.getTicketID();
				send.design_num = m_info.m_design_num;
				send.material_list = new string[] { m_materialId[0], m_materialId[1] };
				send.completion_id = m_info.m_design_unit_id;
				send.design_id = m_info.m_id;
				return send;
			}
		},
		MenuScene.m_instance.createSuccessCall((PrilaLio.GameConnect.GssProtocolBase r) =>
		{
			// Any answer clears m_connect. A null answer or a success value other than 1 only
			// releases waitanime, so the step stays READY and the design can be run again.
			m_connect = false;
			if (r == null)
			{
				waitanime = false;
				return;
			}
			if (m_type == TYPE.SHIP)
			{
				var recv = (PrilaLio.GameConnectProt.design_ship_R)r;
				if (recv.success != 1)
				{
					waitanime = false;
					return;
				}
				// Only the first returned entry is taken as the designed card.
				m_ship_designAfter = ShipData.createObject(recv.ship_data[0]);
			}
			else
			{
				var recv = (PrilaLio.GameConnectProt.design_unit_R)r;
				if (recv.success != 1)
				{
					waitanime = false;
					return;
				}
				m_unit_designAfter = UnitData.createObject(recv.unit_data[0]);
			}
			// The ticket is deleted only after a successful design; SAVEFILE then lets main apply
			// the result.
			LocalSaveData.deleteTicketID();
			m_step = STEP.SAVEFILE;
		}),
		MenuScene.m_instance.createErrorCall(() =>
		{
			// On error both flags are cleared and the step stays READY.
			m_connect = false;
			waitanime = false;
		}),
		dummy, 200, 0, true, string.Empty);
	}
}
