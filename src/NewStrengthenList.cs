/*
 * Drives a strengthening screen in which one base card of type MS, CHARA or WS is picked, material
 * cards are chosen by hand or automatically, and the capital cost and experience gain are worked
 * out before a server request is made. createObject runs init, which lays out positions and starts
 * the ticket, campaign and limit-break master threads, then Set_Object, which builds sprites and
 * buttons; main and draw are then called each frame. m_deliveryCardList is shared by nearly every
 * method: slot 0 holds the base card id and later slots hold materials, with "-1" marking empty.
 * m_step orders the flow, and m_connect holds main idle while network work runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using IRes;
using Matrix44 = IRes.Math.Matrix44;

/// <summary>
/// createObject is the path that calls init and then Set_Object in the order main and draw rely on;
/// a bare constructor leaves popup null.
/// </summary>
public class NewStrengthenList
{
	/// <summary>
	/// Material slot count for MS and CHARA bases; draw also shows it as the limit beside the
	/// selected count for those two types.
	/// </summary>
	public const int STRENGTHVIEWMSCHARAMAX = 16;
	/// <summary>
	/// Material slot count for WS bases; limitbreakMaterialList also uses it directly as the bound
	/// when topping up a WS selection with OP cards.
	/// </summary>
	public const int STRENGTHVIEWWSMAX = 8;

	/// <summary>
	/// Its integer value is reused as a sprite sequence offset, as the tag handed to the overlays
	/// and as a StrengthenList.TAG, so the TYPE order has to stay in step with those.
	/// </summary>
	public NewStrengthenList.TYPE m_type = NewStrengthenList.TYPE.MS;


	/// <summary>
	/// Owns the sprites, buttons, texts and per-slot positions in Object_Pos; Set_Object fills it,
	/// and indices into its lists are fixed by the order in which Set_Object adds entries.
	/// </summary>
	public GGenePopObject popup;
	/// <summary>
	/// Scratch lists rebuilt in Set_Object and then handed over to popup, which reads them from
	/// then on.
	/// </summary>
	private List<GGenePopObject.PopupButton> ButtonObj = new List<GGenePopObject.PopupButton>();
	private List<GGenePopObject.PopupSprite> SpriteObj = new List<GGenePopObject.PopupSprite>();


	/// <summary>
	/// Working objects reused while Set_Object builds each sprite and button; each is replaced by a
	/// fresh instance before being filled, so the entries added to the lists don't share one
	/// object.
	/// </summary>
	private SpriteAnimeObject tempsb = new SpriteAnimeObject();
	private GGenePopObject.PopupSprite temppopupsprite = new GGenePopObject.PopupSprite();
	private GGenePopObject.PopupButton tempbutton = new GGenePopObject.PopupButton();


	private List<GGenePopObject.PopTextInf> TextObj = new List<GGenePopObject.PopTextInf>();
	private GGenePopObject.PopTextInf temptextinf;


	/// <summary>
	/// Scrollable frame that draws the material thumbnails through listDraw; createMaterialCard
	/// resets its height limit and scroll position whenever the list is rebuilt.
	/// </summary>
	protected IResWindowFrame m_materialView = new IResWindowFrame();


	/// <summary>
	/// Parent window; kyouka calls its _returnAnimeStartFunc when invalid selection data forces the
	/// screen to close.
	/// </summary>
	public DevelopTopWindow m_paresent = null;


	/// <summary>
	/// While true, main does nothing past the slide check; init and the strengthen confirmation set
	/// it, and the network success and error callbacks clear it.
	/// </summary>
	public bool m_connect = false;



	/// <summary>
	/// MAINSELECT waits for a base card, OBJECTSELECT has one with no materials, FINAL has
	/// materials and enables the strengthen button, SAVEFILE waits on the request, and SHOWANIM
	/// follows endkyouka until the animation ends.
	/// </summary>
	public STEP m_step = STEP.MAINSELECT;


	//ボタン
	public SpriteAnimeObject button_effect = null;
	/// <summary>
	/// Touch area over the base card; a touch only arms m_basecardbutton_flage and plays an effect,
	/// and the base card overlay opens on a later frame once that effect has ended.
	/// </summary>
	public IResTouchButton m_basecardbutton = null;
	private bool m_basecardbutton_flage = false;
	/// <summary>
	/// Touch area over the material frame; Set_Object leaves it inactive and the base card
	/// callbacks activate it once a base card is chosen.
	/// </summary>
	public IResTouchButton m_materialcardbutton = null;
	private bool m_materialcardbutton_flage = false;
	/// <summary>
	/// While true no new touch is accepted; create_button_effect sets it and each handler in main
	/// that consumes a finished effect clears it.
	/// </summary>
	public bool waitanime = false;						//ボタンを押した後のエフェクト用フラグ


	/// <summary>
	/// When non-empty, getGuidanceText returns this instead of any step text; dialogs set it while
	/// open and clear it in their callbacks.
	/// </summary>
	string extraText = string.Empty;
	private bool presentbox_flag = false;


	//ベースカード情報
	public MSObject m_baseCardObj_MS = null;
	/// <summary>
	/// Copy of the base card taken in kyouka before anything changes, with noLink applied; draw
	/// prefers it for the bar and level, and restoreStrengthenFailed copies its level, cap and
	/// experience back.
	/// </summary>
	public MSObject m_baseCardObjBefore_MS = null;
	private CharaObject m_baseCardObj_CH = null;
	private CharaObject m_baseCardObjBefore_CH = null;
	private WSObject m_baseCardObj_WS = null;
	private WSObject m_baseCardObjBefore_WS = null;
	/// <summary>
	/// Selection by server item id: slot 0 is the base card, slots 1 to ListViweMax are materials,
	/// and "-1" marks an empty slot. getSelectedCount and the overlay callback assume materials
	/// fill the slots from 1 without gaps.
	/// </summary>
	public List<string> m_deliveryCardList = new List<string>();
	/// <summary>
	/// Master ids of the consumed materials, gathered by the strengthen success callbacks and by
	/// endkyouka for the animation object, then cleared.
	/// </summary>
	public List<int> m_deliveryCardList_cardId = new List<int>();
	/// <summary>
	/// Experience summed by createMaterialCard over the selected materials after campaign and
	/// super-limit-break rates; the add step passes it to the base card's setNowExp before the
	/// request.
	/// </summary>
	public int m_exp = 0;
	/// <summary>
	/// -1 means no cost yet and is shown as "-"; otherwise it holds the getNeedCapital total,
	/// compared with the user's capital in draw for the red colour and in kyouka for the shortage
	/// notice.
	/// </summary>
	public int m_capital = -1;
	/// <summary>
	/// Cap increase decided in kyouka; createAddThreadCall turns it into the new absolute level
	/// cap, which the strengthening request then sends as break_num.
	/// </summary>
	public int m_break_num = 0;
	/// <summary>
	/// True when the base card is in super limit break; it hides limit-break rate icons, applies
	/// DataBaseLimitBreak experience rates, blocks the limit-break button and forces a zero break
	/// level.
	/// </summary>
	private bool m_SLBFlag = false;

	// イベント中かどうかのフラグ
	private bool m_campaign_strengthening_flag = false;
	/// <summary>
	/// Set from the campaign reply; either this or the strengthening flag makes draw show campaign
	/// sprite index 6.
	/// </summary>
	private bool m_campaign_limit_flag = false;
	private bool m_campaign_flag = false;

	// イベントによる経験値補正
	private float m_campaign_exp = 1.0f;

	// イベントによる限界突破率補正
	private float m_campaign_limit = 1.0f;

	//限界突破チャレンジフラグ
	private bool m_limit_break_chance_flage = false;
	/// <summary>
	/// When true, main skips the whole frame; conform clears it.
	/// </summary>
	public bool m_runFlag = false;
	//限界突破ボタンを押せる状態かフラグ
	public bool m_limitFlag = false;
	//選択ボタンを押せる状態かフラグ
	public bool m_choiceFlag = false;
	//サムネイル
	private List<ThumbnailObject> m_thumbnailObj = new List<ThumbnailObject>();
	//レア以上が選択されているかどうか
	private bool m_rare_flag = false;

	/// <summary>
	/// Active slot count, set to 16 or 8 from m_type by init and change_tag; the slot list and
	/// Object_Pos are rebuilt around it at those points.
	/// </summary>
	public int ListViweMax = 8;

	/// <summary>
	/// When set, draw dims the whole screen and draws this list above everything else.
	/// </summary>
	protected StrengthenListObject m_forceList = null;
	/// <summary>
	/// Count from getSelectedCount, drawn next to the base card beside the slot limit.
	/// </summary>
	private int m_selected_card_count = 0;


	/// <summary>
	/// While non-null, main feeds input only to this object and draw shows only it; endkyouka
	/// creates it and main drops it when isEnd reports true.
	/// </summary>
	public StrengtheningAnimObject m_strengthen_animObj = null;
	/// <summary>
	/// Set by one of conform's detail callbacks so that the next main frame reopens the base card
	/// overlay.
	/// </summary>
	private bool m_next_list_flag = false;


	/// <summary>
	/// Tints for usable and unusable buttons; draw picks between them from m_step and the two
	/// availability flags.
	/// </summary>
	private SpriteAnimetion.Color EnableColor = new SpriteAnimetion.Color(1.0f, 1.0f, 1.0f, 1.0f);
	private SpriteAnimetion.Color UnableColor = new SpriteAnimetion.Color(64.0f, 64.0f, 64.0f, 255.0f);


	/// <summary>
	/// Set true by each detail-view callback created in conform and reset to false in conform.
	/// </summary>
	private bool m_callbacked = false;


	/// <summary>
	/// Capital value the digit sprites last showed; draw rebuilds the digits only when the user's
	/// capital differs from it.
	/// </summary>
	private int tempcap = 0;


	/// <summary>
	/// popup is created first because init and Set_Object write into it, and init runs before
	/// Set_Object so that Object_Pos and m_deliveryCardList exist when createMaterialCard reads
	/// them. The popup starts sliding in only for an RtoL start; other start types leave that to a
	/// later call such as startAnimeStartFunc.
	/// </summary>
	public static NewStrengthenList createObject(DevelopTopWindow _paresent, NewStrengthenList.TYPE _type, GGenePopObject.SLIDETYPE start = GGenePopObject.SLIDETYPE.RtoL)
	{
		NewStrengthenList _object = new NewStrengthenList();
		_object.m_type = _type;
		_object.m_paresent = _paresent;

		_object.popup = GGenePopObject.createObject(start, GGenePopObject.SLIDETYPE.LtoR);

		_object.init();
		_object.Set_Object();
		if (start == GGenePopObject.SLIDETYPE.RtoL)
		{
			_object.popup.startPopUP();
		}
		return _object;
	}

	/// <summary>
	/// Sizes the slots from m_type, then fills m_deliveryCardList with ListViweMax + 1 "-1" entries
	/// and Object_Pos with the same number of zero points for thumbnails. The four points appended
	/// after them are the list frame, base card, count label and count value, which draw reads at
	/// ListViweMax + 1 to + 4; for WS, with 8 slots, those are indices 9 to 12.
	/// </summary>
	public virtual void init()
	{
		popup.Object_Pos = new List<Vector3>();

		if (m_type == TYPE.WS) {
			ListViweMax = STRENGTHVIEWWSMAX;
		} else {
			ListViweMax = STRENGTHVIEWMSCHARAMAX;
		}
		for (int i = 0; i < ListViweMax + 1; i++) {
			m_deliveryCardList.Add("-1");
			popup.Object_Pos.Add(Vector3.zero);
		}

		//MSを選択時のリストの設定
		m_materialView.addObject(new IResCallBackObject(listMain, listDraw));
		m_materialView.m_pos = new IRes.Math.Vector3(240.0f, 130.0f, 0.0f);
		m_materialView.WidthMax = 325.0f;
		m_materialView.HeightMax = 163.0f;
		m_materialView.Width = 325.0f;
		m_materialView.Height = 163.0f;
		m_materialView.drawScrollBerWidth = false;
		m_materialView.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0.0f);

		//ボタンの座標設定。
		popup.Object_Pos.Add(new Vector3(240.0f, 130.0f, 0.0f));
		popup.Object_Pos.Add(new Vector3(49.0f, 130.0f, 0.0f));
		popup.Object_Pos.Add(new Vector3(580.0f, 260.0f, 0.0f));
		if (m_type == TYPE.CHARA)
		{
			popup.Object_Pos.Add(new Vector3(600.0f, 280.0f, 0.0f));
		}else {
			popup.Object_Pos.Add(new Vector3(600.0f, 280.0f, 0.0f));
		}

		// m_connect stays true until the limit-break master thread finishes or finds nothing to
		// load, so main returns early until then. The campaign request reads
		// LocalSaveData.getTicketID when it is built and deletes the ticket in both of its
		// callbacks.
		m_connect = true;

		MenuScene.m_instance.connectStart(new NetworkThreadObject[]
		{
			LocalSaveData.createGetTicketThread(MenuScene.m_instance) ,
			createCampaignStateThread(NetworkSetting.IS_DUMMY_CONNECT_UNITSTRENGTHEN) ,
			createLoadMasterDataThread(NetworkSetting.IS_DUMMY_CONNECT_SUPERLIMITBREAK) ,
		});
	}

	/// <summary>
	/// Runs once per frame. Early returns set the priority: slide animation, m_runFlag, network
	/// work, then the strengthening animation; only after those does it advance SAVEFILE, open
	/// overlays whose button effects have finished, and read new touches. Touches are two-phase: a
	/// touch plays an effect and sets waitanime, and the action runs on a later frame once the
	/// effect reports isEnd.
	/// </summary>
	public virtual void main(IResInput input)
	{
		if (!popup.isInOutEnd())
		{
			return;
		}

		if (m_runFlag)
		{
			return;
		}

		if (m_connect)
		{
			return;
		}

		// When the animation ends the step falls back to OBJECTSELECT, the menu is re-enabled, and
		// conform resets the selection and opens the detail view for the strengthened card.
		if (m_strengthen_animObj != null)
		{
			m_strengthen_animObj.main(input);
			if (m_strengthen_animObj.isEnd())
			{
				m_step = STEP.OBJECTSELECT;
				m_strengthen_animObj = null;
				MenuScene.m_instance.on_menu = true;
				waitanime = false;
				extraText = "画面をタッチしてください。";

				extraText = string.Empty;
				conform();
			}
			return;
		}

		// Reached once a strengthen success callback clears m_connect while the step is still
		// SAVEFILE; restoreStrengthenFailed sets FINAL instead, so a failed request never reaches
		// endkyouka and the materials stay in the save data.
		if (m_step == STEP.SAVEFILE && !m_connect)
		{
			endkyouka();
			m_step = STEP.SHOWANIM;
			return;
		}

		//強化状態から素材選択画面に戻る
		if (m_basecardbutton_flage && waitanime && button_effect.isEnd())
		{
			button_effect = null;
			m_basecardbutton_flage = false;
			waitanime = false;
			// The base area effect has finished, so the base card overlay opens with the current
			// list. Its callback gets the chosen type tag and id, and an id of "-1" leaves every
			// piece of state as it was.
			NEWStrengthenListObject_overlap obj = new NEWStrengthenListObject_overlap(MenuScene.m_instance, true, 0, m_deliveryCardList, (int)m_type);
			obj.setCBBaseCard((int tag, string id)=>{
				ThumbnailObject.setAnimetionTime();
				if (id != "-1") {
					// The tag becomes the new type and selects type sprite sequence 3, 4 or 5 for
					// MS, CHARA or WS.
					m_type = (TYPE)tag;
					popup.sprites[2].sprites.ChangeSeq((short)((int)m_type + 3));
					popup.sprites[2].sprites.Update();

					m_step = STEP.OBJECTSELECT;
					m_materialcardbutton.m_active = true;
					// change_tag empties m_deliveryCardList and nulls all base objects, so the
					// chosen id is written into slot 0 and the base object built only after it
					// returns.
					change_tag();
					m_deliveryCardList[0] = id;

					switch (m_type)
					{
						case TYPE.MS:
							m_baseCardObj_MS = MSObject.createObject(m_deliveryCardList[0]);
							break;
						case TYPE.CHARA:
							m_baseCardObj_CH = CharaObject.createObject(m_deliveryCardList[0]);
							break;
						case TYPE.WS:
							m_baseCardObj_WS = WSObject.createObject(m_deliveryCardList[0]);
							break;
					}
					// Thumbnails and cost are refreshed before the availability checks, which read
					// the base object just built.
					createMaterialCard();
					getNeedCapital();
					if (limitbreakCheck())
					{
						m_limitFlag = true;
					}
					else
					{
						m_limitFlag = false;
					}

					if (choiceCheck())
					{
						m_choiceFlag = true;
					}
					else
					{
						m_choiceFlag = false;
					}

					// The super-limit-break test is run against MS, character and warship objects
					// built from the same id; any match blocks the limit-break button and runs
					// choiceCheck again, because its result depends on m_SLBFlag.
					m_SLBFlag = false;
					MSObject tempBaseCardObj_MS = MSObject.createObject(m_deliveryCardList[0]);
					if ((tempBaseCardObj_MS != null) && (GameParameter.isSuperLimitBreak(tempBaseCardObj_MS.getRarity(), tempBaseCardObj_MS.getLevelcap())))
					{
						m_SLBFlag = true;
						m_limitFlag = false;
						if (choiceCheck()) {
							m_choiceFlag = true;
						} else {
							m_choiceFlag = false;
						}
					}

					CharaObject tempBaseCardObj_CH = CharaObject.createObject(m_deliveryCardList[0]);
					if ((tempBaseCardObj_CH != null) && (GameParameter.isSuperLimitBreak(tempBaseCardObj_CH.getRarity(), tempBaseCardObj_CH.getLevelcap())))
					{
						m_SLBFlag = true;
						m_limitFlag = false;
						if (choiceCheck()) {
							m_choiceFlag = true;
						} else {
							m_choiceFlag = false;
						}
					}

					WSObject tempBaseCardObj_WS = WSObject.createObject(m_deliveryCardList[0]);
					if ((tempBaseCardObj_WS != null) && (GameParameter.isSuperLimitBreak(tempBaseCardObj_WS.getRarity(), tempBaseCardObj_WS.getLevelcap())))
					{
						m_SLBFlag = true;
						m_limitFlag = false;
						if (choiceCheck()) {
							m_choiceFlag = true;
						} else {
							m_choiceFlag = false;
						}
					}

					// Both selectors run without rebuilding the list only for the flags they clear
					// when nothing qualifies; the loop below then empties every material slot they
					// filled, and m_capital goes back to zero.
					choiceMaterialList(0, false);
					limitbreakMaterialList(false);
					for (int i = 1; i < ListViweMax + 1; i++) {
						m_deliveryCardList[i] = "-1";
					}
					m_capital = 0;
				}
				return;
			});
			MenuScene.m_instance.addGGeneObject(obj);
		}
		// Set by a detail-view callback in conform; opens the same base card overlay with the same
		// selection handling as the base area touch, but without waiting for a button effect.
		if (m_next_list_flag)
		{
			m_next_list_flag = false;
			NEWStrengthenListObject_overlap obj = new NEWStrengthenListObject_overlap(MenuScene.m_instance, true, 0, m_deliveryCardList, (int)m_type);
			obj.setCBBaseCard((int tag, string id)=>{
				if (id != "-1") {
					m_type = (TYPE)tag;
					popup.sprites[2].sprites.ChangeSeq((short)((int)m_type + 3));
					popup.sprites[2].sprites.Update();

					m_step = STEP.OBJECTSELECT;
					m_materialcardbutton.m_active = true;
					change_tag();
					m_deliveryCardList[0] = id;

					switch (m_type)
					{
						case TYPE.MS:
							m_baseCardObj_MS = MSObject.createObject(m_deliveryCardList[0]);
							break;
						case TYPE.CHARA:
							m_baseCardObj_CH = CharaObject.createObject(m_deliveryCardList[0]);
							break;
						case TYPE.WS:
							m_baseCardObj_WS = WSObject.createObject(m_deliveryCardList[0]);
							break;
					}
					createMaterialCard();
					getNeedCapital();
					if (limitbreakCheck())
					{
						m_limitFlag = true;
					}
					else
					{
						m_limitFlag = false;
					}

					if (choiceCheck())
					{
						m_choiceFlag = true;
					}
					else
					{
						m_choiceFlag = false;
					}

					m_SLBFlag = false;
					MSObject tempBaseCardObj_MS = MSObject.createObject(m_deliveryCardList[0]);
					if ((tempBaseCardObj_MS != null) && (GameParameter.isSuperLimitBreak(tempBaseCardObj_MS.getRarity(), tempBaseCardObj_MS.getLevelcap())))
					{
						m_SLBFlag = true;
						m_limitFlag = false;
						if (choiceCheck()) {
							m_choiceFlag = true;
						} else {
							m_choiceFlag = false;
						}
					}

					CharaObject tempBaseCardObj_CH = CharaObject.createObject(m_deliveryCardList[0]);
					if ((tempBaseCardObj_CH != null) && (GameParameter.isSuperLimitBreak(tempBaseCardObj_CH.getRarity(), tempBaseCardObj_CH.getLevelcap())))
					{
						m_SLBFlag = true;
						m_limitFlag = false;
						if (choiceCheck()) {
							m_choiceFlag = true;
						} else {
							m_choiceFlag = false;
						}
					}

					WSObject tempBaseCardObj_WS = WSObject.createObject(m_deliveryCardList[0]);
					if ((tempBaseCardObj_WS != null) && (GameParameter.isSuperLimitBreak(tempBaseCardObj_WS.getRarity(), tempBaseCardObj_WS.getLevelcap())))
					{
						m_SLBFlag = true;
						m_limitFlag = false;
						if (choiceCheck()) {
							m_choiceFlag = true;
						} else {
							m_choiceFlag = false;
						}
					}

					choiceMaterialList(0, false);
					limitbreakMaterialList(false);
					for (int i = 1; i < ListViweMax + 1; i++) {
						m_deliveryCardList[i] = "-1";
					}
					m_capital = 0;
				}
				return;
			});
			MenuScene.m_instance.addGGeneObject(obj);
		}

		// The material area effect has finished, so the material overlay opens. A non-null
		// returned list replaces m_deliveryCardList outright; an empty slot 1 keeps the step at
		// OBJECTSELECT, otherwise FINAL enables the strengthen button.
		if (m_materialcardbutton_flage && waitanime && button_effect.isEnd())
		{
			button_effect = null;
			m_materialcardbutton_flage = false;
			waitanime = false;
			StrengthenListObject_overlap obj = new StrengthenListObject_overlap(MenuScene.m_instance, false, 1, (StrengthenList.TAG)m_type, m_deliveryCardList);
			obj.obj.setCBMaterialCard((List<string> idlist)=>{
				ThumbnailObject.setAnimetionTime();
				if (idlist != null) {
					m_deliveryCardList = idlist;
					if (m_deliveryCardList[1]== "-1") {
						m_step = STEP.OBJECTSELECT;
					} else {
						m_step = STEP.FINAL;
					}
					// Cost is recomputed before the thumbnails, and the count read afterwards
					// assumes the overlay packed materials from slot 1.
					getNeedCapital();
					createMaterialCard();
					m_selected_card_count = getSelectedCount(m_deliveryCardList);
				}
				return;
			});
			MenuScene.m_instance.addGGeneObject(obj);
		}

		//主:ボタンラベルを押したときの処理
		for (int i = 0; i < 3; i++)
		{
			// Second phase for the three popup buttons: index 0 auto-fills limit-break materials,
			// 1 auto-fills by the normal rule, and 2 opens the strengthen confirmation. After
			// either auto-fill the cost is recomputed, because both selectors leave m_capital at
			// zero.
			if (popup.buttons [i].istouchup && waitanime && button_effect.isEnd ())
			{
				button_effect = null;
				waitanime = false;
				popup.buttons [i].istouchup = false;
				switch (i)
				{
					case 0:
						limitbreakMaterialList();
						getNeedCapital();
						m_step = STEP.FINAL;
						return;
					case 1:
						choiceMaterialList();
						getNeedCapital();
						m_step = STEP.FINAL;
						return;
					case 2:
						kyouka();
						return;
				}
			}
		}

		//サブ:ベースカードのボタン処理
		if (m_basecardbutton.isTouchUp(input) && !waitanime)
		{
			// The base area accepts a touch in every step as long as no effect is playing.
			m_basecardbutton_flage = true;
			waitanime = true;
			create_button_effect("kyouka2", (short)(15), new Vector3(49.0f, 131.0f, 0.0f), 1.0f, 1.0f);
		}

		//サブ:素材カードのボタン処理
		if (m_materialcardbutton.isTouchUp(input) && !waitanime &&	m_step > 0)
		{
			// The material area also needs m_step past MAINSELECT, which has the value 0, so a
			// base card must already be chosen.
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1));
			m_materialcardbutton_flage = true;
			waitanime = true;
			create_button_effect("kyouka2", (short)(16), new Vector3(240.0f, 128.0f, 0.0f), 1.0f, 1.0f);
		}

		// Limit-break and choice buttons are read only in OBJECTSELECT and FINAL, and each only
		// while its availability flag is set; the braces that follow form a plain block that this
		// if does not guard.
		if (m_step == STEP.MAINSELECT || m_step > STEP.FINAL) return;
		{
			//主:限界突破のボタン処理
			if (popup.buttons [0].button.isTouchUp (input) && !waitanime && m_limitFlag) {
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
				ThumbnailObject.setAnimetionTime ();
				popup.buttons [0].istouchup = true;
				waitanime = true;
				create_button_effect("kyouka2", (short)(19), popup.buttons [0].button.Pos, 1.0f, 1.0f);
			}

			//主:選択のボタン処理
			if (popup.buttons [1].button.isTouchUp (input) && !waitanime && m_choiceFlag) {
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
				ThumbnailObject.setAnimetionTime ();

				popup.buttons [1].istouchup = true;
				waitanime = true;
				create_button_effect("kyouka2", (short)(19), popup.buttons [1].button.Pos, 1.0f, 1.0f);
			}
		}
		// The strengthen button is read only in FINAL, and because of these returns the material
		// frame below also receives input only in FINAL.
		if (m_step == STEP.OBJECTSELECT) return;
		{
			//主:強化ボタンの処理
			if (popup.buttons [2].button.isTouchUp (input) && !waitanime) {
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
				popup.buttons [2].istouchup = true;
				waitanime = true;
				create_button_effect("kyouka2", (short)(22), popup.buttons [2].button.Pos, 1.0f, 1.0f);
			}
		}

		//リストの更新
		m_materialView.main(input);
	}

	/// <summary>
	/// Draws the popup and, over it, the base card, counts, step overlays, the experience bar, the
	/// level text and any button effect; while the strengthening animation exists it is drawn
	/// alone. Elements that follow the slide take sprite 0's position plus a fixed offset until
	/// isInOutEnd, after which their own positions stand.
	/// </summary>
	public virtual void draw(){
		if (m_strengthen_animObj != null)
		{
			m_strengthen_animObj.draw();
			return;
		}

		if (GlobalDatas.m_userdata.m_capital != tempcap) {
			string capital = GlobalDatas.m_userdata.m_capital.ToString ("C0", System.Globalization.CultureInfo.InvariantCulture);

			int pos_x = 600;
			int rp = popup.sprites.Count - 1;
			// Walks the formatted string from its end down to index 1, skipping the leading
			// currency symbol, and rewrites digit sprites from the last popup sprite backwards.
			// Digits select sequence 30 plus the digit and commas select 40; each digit steps 13
			// left and a comma sits 2 further right and steps 11. For 12345, "¤12,345" puts 5, 4
			// and 3 at 600, 587 and 574, the comma at 563, then 2 at 552 and 1 at 539.
			for (int i = capital.Length - 1; i > 0; i--) {
				if (capital[i].ToString () == ",") {
					pos_x += 2;
				}

				popup.sprites [rp].sprites.ChangeSeq ((short)(capital [i].ToString () == "," ? 40 : 30 + int.Parse (capital [i].ToString ())));
				popup.sprites [rp].sprites.m_pos = new Vector3 ((float)pos_x, 30.0f, 0.0f);
				popup.sprites [rp].sprites.Update ();
				pos_x -= capital [i].ToString () == "," ? 11 : 13;
				rp--;
			}

			// When the new value needs fewer characters than there are digit slots, the sprites
			// from index 7 up to the first slot still in use get isInForm set.
			if (capital.Length - 1 < popup.sprites.Count - 7) {
				for (int i = 7; i < popup.sprites.Count - (capital.Length - 1); i++) {
					popup.sprites [i].isInForm = true;
				}
			}
			tempcap = GlobalDatas.m_userdata.m_capital;
		}

		// A cost above the user's capital is shown in red. The current-culture currency string has
		// its first character removed, which drops a leading currency symbol; -1 is shown as "-".
		if (m_capital > GlobalDatas.m_userdata.m_capital) {
			popup.texts [0].text = m_capital == -1 ? "-" : m_capital.ToString ("C0").Remove (0, 1);
			popup.texts [0].color = Color.red;
		} else {
			popup.texts [0].text = m_capital == -1 ? "-" : m_capital.ToString ("C0").Remove (0, 1);
			popup.texts [0].color = Color.white;
		}

		//このマネージャに所属するスプライトを描画する。
		popup.draw();

		//ベースカードのフレームを描写する。
		if (m_baseCardObj_MS != null) {
			IRes2DManager.drawSprite (GameParameter.createUnitCardPath (m_baseCardObj_MS.getID()), 0.0f, 0.0f, 145.0f, 200.0f, 0.0f
				, Matrix44.createTranslate (popup.Object_Pos [ListViweMax + 2].x, popup.Object_Pos [ListViweMax + 2].y, 0.0f)
				, 0.5f, 0.5f, 0.5f, 1.0f
				, 0.0f, 0.0f, 1.0f, 1.0f);

			IRes2DManager.drawText ("選択数", popup.Object_Pos [ListViweMax + 3].x, popup.Object_Pos [ListViweMax + 3].y, 0.0f, new Color (1f, 1f, 1f), 8, 8, TextAnchor.UpperLeft);
			IRes2DManager.drawText (m_selected_card_count + "／" + STRENGTHVIEWMSCHARAMAX, popup.Object_Pos [ListViweMax + 4].x, popup.Object_Pos [ListViweMax + 4].y, 0.0f, new Color (1f, 1f, 1f), 8, 8, TextAnchor.UpperLeft);
		}
		if (m_baseCardObj_CH != null) {
			IRes2DManager.drawSprite (GameParameter.createCharaCardPath (m_baseCardObj_CH.getID()), 0.0f, 0.0f, 145.0f, 200.0f, 0.0f
				, Matrix44.createTranslate (popup.Object_Pos [ListViweMax + 2].x, popup.Object_Pos [ListViweMax + 2].y, 0.0f)
				, 0.5f, 0.5f, 0.5f, 1.0f
				, 0.0f, 0.0f, 1.0f, 1.0f);
			IRes2DManager.drawText ("選択数", popup.Object_Pos [ListViweMax + 3].x, popup.Object_Pos [ListViweMax + 3].y, 0.0f, new Color (1f, 1f, 1f), 8, 8, TextAnchor.UpperLeft);
			IRes2DManager.drawText (m_selected_card_count + "／" + STRENGTHVIEWMSCHARAMAX, popup.Object_Pos [ListViweMax + 4].x, popup.Object_Pos [ListViweMax + 4].y, 0.0f, new Color (1f, 1f, 1f), 8, 8, TextAnchor.UpperLeft);
		}

		if (m_baseCardObj_WS != null) {
			IRes2DManager.drawSprite (GameParameter.createShipCardPath (m_baseCardObj_WS.getID()), 0.0f, 0.0f, 145.0f, 200.0f, 0.0f
				, Matrix44.createTranslate (popup.Object_Pos [ListViweMax + 2].x, popup.Object_Pos [ListViweMax + 2].y, 0.0f)
				, 0.5f, 0.5f, 0.5f, 1.0f
				, 0.0f, 0.0f, 1.0f, 1.0f);
			IRes2DManager.drawText ("選択数", popup.Object_Pos [ListViweMax + 3].x, popup.Object_Pos [ListViweMax + 3].y, 0.0f, new Color (1f, 1f, 1f), 8, 8, TextAnchor.UpperLeft);
			IRes2DManager.drawText (m_selected_card_count + "／" + STRENGTHVIEWWSMAX, popup.Object_Pos [ListViweMax + 4].x, popup.Object_Pos [ListViweMax + 4].y, 0.0f, new Color (1f, 1f, 1f), 8, 8, TextAnchor.UpperLeft);
		}


		// The campaign sprite is updated and drawn only once the popup has finished sliding.
		if (m_campaign_strengthening_flag || m_campaign_limit_flag)
		{
			if (popup.isInOutEnd())
			{
				popup.sprites[6].sprites.Update();
				popup.sprites[6].sprites.Draw();
			}
		}

		//ステップ別画像描画
		switch (m_step)
		{
			// MAINSELECT covers the material frame area at Object_Pos[ListViweMax + 1] with a
			// translucent black box.
			case STEP.MAINSELECT:
				IRes2DManager.drawSprite(IMS.IMSData.NONE_DAT, 0.0f, 0.0f, 325.0f, 163.0f, 0.0f, Matrix44.createTranslate(popup.Object_Pos[ListViweMax + 1].x, popup.Object_Pos[ListViweMax + 1].y, 0.0f), 0.0f, 0.0f, 0.0f, 0.7f);
				break;
			// OBJECTSELECT greys the strengthen button and tints the other two from m_limitFlag
			// and m_choiceFlag. Sprite 3 tracks sprite 0 while sliding, and once the slide ends it
			// is moved to (405, 225) with isInForm set.
			case STEP.OBJECTSELECT:
				popup.buttons[2].button.m_object.color = UnableColor;
				if (m_limitFlag)
				{
					popup.buttons[0].button.m_object.color = EnableColor;
				}
				else
				{
					popup.buttons[0].button.m_object.color = UnableColor;
				}

				if (m_choiceFlag)
				{
					popup.buttons[1].button.m_object.color = EnableColor;
				}
				else
				{
					popup.buttons[1].button.m_object.color = UnableColor;
				}
				if (popup.isInOutEnd())
				{
					if (popup.sprites[3].sprites.m_pos.x != 405.0f)
					{
						popup.sprites[3].sprites.m_pos = new Vector3(405.0f, 225.0f, 0.0f);
						popup.sprites[3].isInForm = true;
					}
				}
				else
				{
					popup.sprites[3].sprites.m_pos = new Vector3(405.0f, 225.0f, 0.0f) + popup.sprites[0].sprites.m_pos;
				}
				popup.sprites[3].sprites.Update();
				popup.sprites[3].sprites.Draw();
				break;
			// FINAL enables the strengthen button, and when isLimitBreak finds a material able to
			// raise the cap, sprite 4 is shown.
			case STEP.FINAL:
				popup.buttons[2].button.m_object.color = EnableColor;
				if (isLimitBreak())
				{
					if (!popup.isInOutEnd()) {
						popup.sprites[4].sprites.m_pos = popup.sprites[0].sprites.m_pos + new Vector3 (49.0f, 196.0f, 0.0f);
					}
					popup.sprites [4].sprites.Update ();
					popup.sprites [4].sprites.Draw ();
				}
				break;
		}


		// createMaterialCard sets m_rare_flag when a chosen card material has rarity 5 or more;
		// sprite 5 is then drawn as a warning.
		if (m_rare_flag)
		{
			if (!popup.isInOutEnd())
			{
				popup.sprites[5].sprites.m_pos = popup.sprites[0].sprites.m_pos;
			}

			popup.sprites[5].sprites.Update();
			popup.sprites[5].sprites.Draw();
		}

		//所持capitalの座標を更新。
		if (!popup.isInOutEnd()) {
			popup.sprites [7].sprites.m_pos = popup.sprites [0].sprites.m_pos + new Vector3(55.0f, 352.0f, 0.0f);
		}
		popup.sprites [7].sprites.Update ();
		popup.sprites [7].sprites.Draw ();


		// 経験値バー
		bool is_max_level = true;
		if (!popup.isInOutEnd())
		{
			popup.sprites[8].sprites.m_pos = popup.sprites[0].sprites.m_pos + new Vector3(145.0f, 366.0f, 0.0f);
		}
		// The bar is scaled on x by current over next experience, taken from the pre-strengthen
		// copy when one exists: 30 of 120 gives 0.25, and a ratio of 1 or more draws an empty bar.
		// is_max_level stays true only while some base object exists.
		float per = 0;

		MSObject tempMS = m_baseCardObjBefore_MS != null ? m_baseCardObjBefore_MS : m_baseCardObj_MS;
		CharaObject tempChara = m_baseCardObjBefore_CH != null ? m_baseCardObjBefore_CH : m_baseCardObj_CH;
		WSObject tempWS = m_baseCardObjBefore_WS != null ? m_baseCardObjBefore_WS : m_baseCardObj_WS;

		if (tempMS != null) {
			per = (float)tempMS.getNowExp () / (float)tempMS.getNextExp ();
			popup.sprites [8].sprites.m_scale = new Vector3 (per >= 1.0f ? 0.0f : per, 1.0f, 1.0f);
		}else if (tempChara != null) {
			per = (float)tempChara.getNowExp () / (float)tempChara.getNextExp ();
			popup.sprites [8].sprites.m_scale = new Vector3 (per >= 1.0f ? 0.0f : per, 1.0f, 1.0f);
		} else if (tempWS != null) {
			per = (float)tempWS.getNowExp() / (float)tempWS.getNextExp() ;
			popup.sprites[8].sprites.m_scale = new Vector3(per >= 1.0f ? 0.0f : per, 1.0f, 1.0f);
		} else {
			is_max_level = false;
		}

		if (is_max_level)
		{
			popup.sprites[8].sprites.Update();
			popup.sprites[8].sprites.Draw();
		}


		//レベルの描画
		int level = 0;
		// Level, limit level and cap status come from the same object the bar used; without one,
		// none of the level text is drawn.
		int limitLevel = 0;

		byte levelcap = 0;
		byte rarity = 0;
		if (tempMS != null) {
			level = tempMS.getLevel();
			levelcap = tempMS.getLevelcap();
			limitLevel = GameParameter.getLimitLevel(tempMS.getRarity(), levelcap);
			rarity = tempMS.getRarity();
		} else if (tempChara != null) {
			level = tempChara.getLevel();
			levelcap = tempChara.getLevelcap();
			limitLevel = GameParameter.getLimitLevel(tempChara.getRarity(), levelcap);
			rarity = tempChara.getRarity();
		} else if (tempWS != null) {
			level = tempWS.getLevel();
			levelcap = tempWS.getLevelcap();
			limitLevel = GameParameter.getLimitLevel(tempWS.getRarity(), levelcap);
			rarity = tempWS.getRarity();
		} else {
			is_max_level = false;
		}

		// Level, slash and limit level are each drawn twice, first in black shifted one pixel
		// right and down, then in colour, which gives a shadow.
		float basePos_X = 107f + popup.sprites[0].sprites.m_pos.x;
		float basePos_Y = 360;
		if (is_max_level) {
			IRes2DManager.drawText (level.ToString (), basePos_X + 1, basePos_Y + 1 - 2, 0.0f, new Color (0, 0, 0), 7, 7, TextAnchor.UpperCenter);
			IRes2DManager.drawText (level.ToString (), basePos_X, basePos_Y - 2, 0.0f, new Color (1, 1, 1), 7, 7, TextAnchor.UpperCenter);

			IRes2DManager.drawText ("/", basePos_X + 12 + 1, basePos_Y + 1 - 3, 0.0f, new Color (0, 0, 0), 8, 8, TextAnchor.UpperCenter);
			IRes2DManager.drawText ("/", basePos_X + 12, basePos_Y - 3, 0.0f, new Color (1, 1, 1), 8, 8, TextAnchor.UpperCenter);

			IRes2DManager.drawText (limitLevel.ToString (), basePos_X + 10 + 1, basePos_Y + 1, 0.0f, new Color (0, 0, 0), 7, 7, TextAnchor.UpperLeft);
			// The limit level's colour follows getLimitBreakStatus: 0 grey, 2 or 4 red, 1 yellow,
			// and any other value magenta.
			byte tempLimitBreakStatus = GameParameter.getLimitBreakStatus (rarity, levelcap);
			IRes2DManager.drawText (limitLevel.ToString (), basePos_X + 10, basePos_Y, 0.0f, tempLimitBreakStatus == 0 ? new Color (0.4f, 0.4f, 0.4f) : (tempLimitBreakStatus == 2 || tempLimitBreakStatus == 4) ? new Color (1f, 0.0f, 0.0f) : tempLimitBreakStatus == 1 ? new Color (1f, 1f, 0.0f) : new Color (1f, 0.0f, 1f), 7, 7, TextAnchor.UpperLeft);
		}

		// The button effect is drawn after the other screen elements so it sits on top of them.
		if (button_effect != null) {
			button_effect.Update ();
			button_effect.Draw ();
		}

		//強化用ベースカード選択時の画面
		if (m_forceList != null) {
			// Buffered text is flushed and depth cleared before the whole 720 by 480 screen is
			// dimmed with 75% black, so the list draws over everything else.
			IRes2DManager.textBufferDraw ();
			IRes2DManager.clearDepth (0, 0, 720, 480, 100.0f);

			IRes2DManager.drawSprite (IMS.IMSData.NONE_DAT, 0.0f, 0.0f, 720.0f, 480.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.75f);
			m_forceList.draw ();
		}
	}


	/// <summary>
	/// 到着時アクション
	/// </summary>
	public void startAnimeStartFunc() {
		// Starts the slide-in; createObject leaves this to callers when the start type isn't RtoL.
		popup.startPopUP();
	}

	/// <summary>
	/// 退出時アクション
	/// </summary>
	public void returnAnimeStartFunc() {
		// Starts the exit slide with no completion callback.
		popup.setEndMode(null);
	}

	/// <summary>
	/// イン・アウトアニメーション終了判定
	/// </summary>
	/// <returns>アウトアニメーション終了判定</returns>
	public bool isInOutAnimetionEnd(){
		return popup.isInOutEnd ();
	}


	/// <summary>
	/// 使用する背景テキストを取得する。
	/// </summary>
	/// <returns>The guidance text.</returns>
	public string getGuidanceText()
	{
		//選択中の処理によって分ける。
		switch (m_step)
		{
			// In every branch a non-empty extraText, set while a dialog is open, takes the place
			// of the step text.
			case STEP.OBJECTSELECT:
				//選択中の対象によって分ける。
				switch (m_type)
				{
					case TYPE.CHARA:
						if (!string.IsNullOrEmpty(extraText))
						{
							return extraText;
						}
						return "強化素材にするキャラクターを選択してください。素材にしたキャラクターは無くなりますのでご注意ください。編成しているキャラクターは素材にする事はできません。";
					case TYPE.WS:
						if (!string.IsNullOrEmpty(extraText))
						{
							return extraText;
						}
						return "強化素材にする戦艦/OPを選択してください。素材にした戦艦/OPは無くなりますのでご注意ください。編成している戦艦/OPは素材にする事はできません。";
					default:
						if (!string.IsNullOrEmpty(extraText))
						{
							return extraText;
						}
						return "強化素材にするMS/OPを選択してください。素材にしたMS/OPは無くなりますのでご注意ください。編成しているMS/OPは素材にする事はできません。";
				}
			case STEP.FINAL:
				if (!string.IsNullOrEmpty(extraText))
				{
					return extraText;
				}
				return "この設定で強化を行います。よろしければ[強化]を選択してください。使用した素材は無くなりますのでご注意ください。";
			default:
				if (!string.IsNullOrEmpty(extraText))
				{
					return extraText;
				}
				return "強化したい対象(MS/キャラクター/戦艦)を選択してください。";
		}
	}

	//スプライト等の追加
	public void  Set_Object() {
		// Rebuilds the popup's sprites, buttons and texts, and the add order fixes the indices
		// main and draw use. Sprites 0 to 8 are base, card background, type, three notice sprites,
		// campaign, capital panel and experience bar, followed by one digit sprite per character
		// of the capital; buttons 0 to 2 are limit break, choice and strengthen.
		ButtonObj = new List<GGenePopObject.PopupButton>();
		SpriteObj = new List<GGenePopObject.PopupSprite>();
		TextObj = new List<GGenePopObject.PopTextInf>();


		//主:ベースカードの描写用スプライトを設定。
		tempsb = new SpriteAnimeObject();
		// Sprite index 0, whose position draw uses as the anchor for everything that follows the
		// slide.
		tempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "kyouka2" + ".bytes");
		tempsb.ChangeSeq(0);
		tempsb.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
		tempsb.m_pos = new Vector3(0.0f, 0.0f, 0.0f);
		temppopupsprite = new GGenePopObject.PopupSprite();
		temppopupsprite.sprites = tempsb;
		temppopupsprite.isInForm = false;
		SpriteObj.Add(temppopupsprite);

		//主:選択中カード背景の描画用スプライトを設定。
		tempsb = new SpriteAnimeObject();
		tempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "kyouka2" + ".bytes");
		tempsb.ChangeSeq(6);
		tempsb.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
		tempsb.m_pos = new Vector3(194.0f, 180.0f, 0.0f);
		temppopupsprite = new GGenePopObject.PopupSprite();
		temppopupsprite.sprites = tempsb;
		temppopupsprite.isInForm = false;
		SpriteObj.Add(temppopupsprite);

		//主:選択中の対象の種類用スプライトを設定。
		tempsb = new SpriteAnimeObject();
		tempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "kyouka2" + ".bytes");
		tempsb.ChangeSeq(3);
		tempsb.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
		tempsb.m_pos = new Vector3(215.0f, 93.0f, 0.0f);
		temppopupsprite = new GGenePopObject.PopupSprite();
		temppopupsprite.sprites = tempsb;
		temppopupsprite.isInForm = false;
		SpriteObj.Add(temppopupsprite);

		//主:注意文用スプライトを設定。
		tempsb = new SpriteAnimeObject();
		tempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "kyouka2" + ".bytes");
		tempsb.ChangeSeq(14);
		tempsb.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
		tempsb.m_pos = new Vector3(120.0f, 200.0f, 0.0f);
		temppopupsprite = new GGenePopObject.PopupSprite();
		temppopupsprite.sprites = tempsb;
		temppopupsprite.isInForm = false;
		SpriteObj.Add(temppopupsprite);

		//主:注意文用スプライトを設定。
		tempsb = new SpriteAnimeObject();
		tempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "kyouka2" + ".bytes");
		tempsb.ChangeSeq(13);
		tempsb.m_scale = new Vector3(0.95f, 0.95f, 0.95f);
		tempsb.m_pos = new Vector3(49.0f, 196.0f, 0.0f);
		temppopupsprite = new GGenePopObject.PopupSprite();
		temppopupsprite.sprites = tempsb;
		temppopupsprite.isInForm = true;
		SpriteObj.Add(temppopupsprite);

		//主:注意文用スプライトを設定。
		tempsb = new SpriteAnimeObject();
		tempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "rare2" + ".bytes");
		tempsb.ChangeSeq(0);
		tempsb.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
		tempsb.m_pos = new Vector3(0.0f, 0.0f, 0.0f);
		temppopupsprite = new GGenePopObject.PopupSprite();
		temppopupsprite.sprites = tempsb;
		temppopupsprite.isInForm = true;
		SpriteObj.Add(temppopupsprite);

		//主:キャンペーン用スプライトを設定。
		tempsb = new SpriteAnimeObject();
		// The campaign animation file is chosen from m_campaign_limit_flag as it stands when this
		// runs.
		tempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + ( m_campaign_limit_flag ? "campaign03" : "campaign05" ) + ".bytes");
		tempsb.ChangeSeq(0);
		tempsb.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
		tempsb.m_pos = new Vector3(0.0f, 380.0f, 0.0f);
		tempsb.Update();
		temppopupsprite = new GGenePopObject.PopupSprite();
		temppopupsprite.sprites = tempsb;
		temppopupsprite.isInForm = true;
		SpriteObj.Add(temppopupsprite);

		//主:所持capitalの座標を更新。
		tempsb = new SpriteAnimeObject();
		tempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "status2" + ".bytes");
		tempsb.ChangeSeq(46);
		tempsb.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
		tempsb.m_pos = new Vector3(55.0f, 352.0f, 0.0f);
		tempsb.Update();
		temppopupsprite = new GGenePopObject.PopupSprite();
		temppopupsprite.sprites = tempsb;
		temppopupsprite.isInForm = true;
		SpriteObj.Add(temppopupsprite);

		//主:経験値バー
		tempsb = new SpriteAnimeObject();
		tempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "status2" + ".bytes");
		tempsb.ChangeSeq(2);
		tempsb.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
		tempsb.m_pos = new Vector3(145.0f, 366.0f, 0.0f);
		tempsb.Update();
		temppopupsprite = new GGenePopObject.PopupSprite();
		temppopupsprite.sprites = tempsb;
		temppopupsprite.isInForm = true;
		SpriteObj.Add(temppopupsprite);


		//==================================ボタン==================================
		//主:[限界突破]ボタン設定。
		tempsb = new SpriteAnimeObject();
		// Button index 0, which main treats as limit break. All three buttons start tinted with
		// UnableColor and a touch sound of 0; main plays its own sound when it accepts the touch.
		tempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "kyouka2" + ".bytes");
		tempsb.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
		tempsb.ChangeSeq(1);
		tempbutton = new GGenePopObject.PopupButton();
		tempbutton.button.setSpriteAnime(tempsb, 0.0f, 0.0f);
		tempbutton.button.Width = 140.0f;
		tempbutton.button.Height = 50.0f;
		tempbutton.button.Pos = new UnityEngine.Vector3(580.0f, 130.0f, 0.0f);
		tempbutton.button.noTouchIndex = tempbutton.button.onTouchIndex = 1;
		tempbutton.button.m_touchSe = 0;
		tempbutton.isInForm = false;
		tempbutton.button.m_object.color = UnableColor;
		ButtonObj.Add(tempbutton);

		//主:[選択]ボタン設定。
		tempsb = new SpriteAnimeObject();
		// Button index 1, which main treats as the normal auto-select.
		tempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "kyouka2" + ".bytes");
		tempsb.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
		tempsb.ChangeSeq(2);
		tempbutton = new GGenePopObject.PopupButton();
		tempbutton.button.setSpriteAnime(tempsb, 0.0f, 0.0f);
		tempbutton.button.Width = 140.0f;
		tempbutton.button.Height = 50.0f;
		tempbutton.button.Pos = new UnityEngine.Vector3(580.0f, 200.0f, 0.0f);
		tempbutton.button.noTouchIndex = tempbutton.button.onTouchIndex = 2;
		tempbutton.button.m_touchSe = 0;
		tempbutton.isInForm = false;
		tempbutton.button.m_object.color = UnableColor;
		ButtonObj.Add(tempbutton);


		//主:[強化]ボタン設定。
		tempsb = new SpriteAnimeObject();
		// Button index 2, which main treats as strengthen and enables only in FINAL.
		tempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "kyouka2" + ".bytes");
		tempsb.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
		tempsb.ChangeSeq(20);
		tempbutton = new GGenePopObject.PopupButton();
		tempbutton.button.setSpriteAnime(tempsb, 0.0f, 0.0f);
		tempbutton.button.Width = 165.0f;
		tempbutton.button.Height = 65.0f;
		tempbutton.button.Pos = new UnityEngine.Vector3(280.0f, 355.0f, 0.0f);
		tempbutton.button.noTouchIndex = tempbutton.button.onTouchIndex = 20;
		tempbutton.button.m_touchSe = 0;
		tempbutton.isInForm = false;
		tempbutton.button.m_object.color = UnableColor;
		ButtonObj.Add(tempbutton);

		//ベースカードを選ぶボタンを作る。
		m_basecardbutton = new IResTouchButton();
		m_basecardbutton.Width = 165.0f;
		m_basecardbutton.Height = 235.0f;
		m_basecardbutton.Pos = new UnityEngine.Vector3(121.0f, 228.0f, 0.0f);
		m_basecardbutton.m_touchSe = 1;

		//素材選択ボタンを作る。
		m_materialcardbutton = new IResTouchButton();
		m_materialcardbutton.Width = 325.0f;
		m_materialcardbutton.Height = 165.0f;
		m_materialcardbutton.Pos = new UnityEngine.Vector3(402.0f, 212.0f, 0.0f);
		m_materialcardbutton.m_active = false;
		m_materialcardbutton.m_touchSe = 0;

		//所持capitalの桁ごとのスプライトを作る。
		string capitalText = GlobalDatas.m_userdata.m_capital.ToString ("C0", System.Globalization.CultureInfo.InvariantCulture);

		// One digit sprite is added per formatted character after the currency symbol, using the
		// same spacing rule as draw; these become the last sprites in the list, which is where
		// draw looks for them.
		int pos_x = 600;
		for (int i = capitalText.Length - 1; i > 0; i--)
		{
			if (capitalText[i].ToString() == ",")
			{
				pos_x += 2;
			}
			tempsb = new SpriteAnimeObject();
			tempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "kyouka2" + ".bytes");
			tempsb.ChangeSeq((short)(capitalText[i].ToString()== "," ? 40 : 30 + int.Parse(capitalText[i].ToString())));
			tempsb.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
			tempsb.m_pos = new Vector3(pos_x, 30.0f, 0.0f);
			temppopupsprite = new GGenePopObject.PopupSprite();
			temppopupsprite.sprites = tempsb;
			temppopupsprite.isInForm = false;
			SpriteObj.Add(temppopupsprite);
			pos_x -= capitalText[i].ToString() == "," ? 11 : 13;
		}

		//主:素材サムネイルを作成。
		createMaterialCard();

		//必要capital
		temptextinf = new GGenePopObject.PopTextInf(m_capital == -1 ? "-" : m_capital.ToString(), new Vector3(560.0f, 320.0f, 0.0f), Color.white, 10, 10, TextAnchor.UpperRight);
		TextObj.Add(temptextinf);

		// popup takes these lists from here on, so later index lookups go through popup rather
		// than the scratch lists.
		popup.sprites = SpriteObj;
		popup.buttons = ButtonObj;
		popup.texts = TextObj;
		popup.m_listFrame = m_materialView;

		// Repeats the digit placement on the popup's own list and calls Update on each sprite;
		// popup.init then prepares the popup, and tempcap records the shown value so draw doesn't
		// redo the digits on the first frame.
		pos_x = 600;
		int dp = popup.sprites.Count - 1;
		for (int i = capitalText.Length - 1; i > 0; i--)
		{
			if (capitalText[i].ToString() == ",")
			{
				pos_x += 2;
			}
			popup.sprites[dp].sprites.ChangeSeq((short)(capitalText[i].ToString() == "," ? 40 : 30 + int.Parse(capitalText[i].ToString())));
			popup.sprites[dp].sprites.m_pos = new Vector3(pos_x, 30.0f, 0.0f);
			popup.sprites[dp].sprites.Update();
			pos_x -= capitalText[i].ToString() == "," ? 11 : 13;
			dp--;
		}

		popup.init();

		tempcap = GlobalDatas.m_userdata.m_capital;
	}

	/// <summary>
	/// ボタンを押した後の動き。
	/// </summary>
	/// <param name="name">設定するアニメーションのファイル名。</param>
	/// <param name="seq">アニメーションのseq値。</param>
	/// <param name="pos">表示座標。</param>
	/// <param name="_scale_x">拡大率X。</param>
	/// <param name="_scale_y">拡大率Y。</param>
	/// <param name="_scale_z">拡大率Z。</param>
	public void create_button_effect(string name, short seq, Vector3 pos, float _scale_x = 1, float _scale_y = 1, float _scale_z = 1)
	{
		// Loads the effect animation and sets waitanime, so no other touch is accepted until a
		// handler in main sees isEnd and clears it; a newer call replaces any effect still
		// running.
		waitanime = true;
		button_effect = new SpriteAnimeObject();
		button_effect.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + name + ".bytes");
		button_effect.ChangeSeq(seq);
		button_effect.m_speed = GameParameter.button_effect_speed;
		button_effect.m_scale = new Vector3(_scale_x, _scale_y, _scale_z);
		button_effect.m_pos = pos;
		button_effect.m_speed = GameParameter.button_effect_speed;
		button_effect.Update();
	}

	/// <summary>
	/// ベースカード選択後の素材カードをベースカードの種類によって変更するための処理
	/// </summary>
	public void change_tag()
	{
		// Resets everything tied to the previous type: all base objects, slot count, slot list and
		// positions, so callers must set slot 0 and the base object after this returns.
		// createMaterialCard then recomputes grid positions for the now empty slots before
		// popup.init.
		m_baseCardObj_CH = null;
		m_baseCardObj_MS = null;
		m_baseCardObj_WS = null;
		if (m_type == TYPE.WS) {
			ListViweMax = STRENGTHVIEWWSMAX;
		} else {
			ListViweMax = STRENGTHVIEWMSCHARAMAX;
		}
		m_deliveryCardList.Clear ();
		popup.Object_Pos.Clear ();
		for (int i = 0; i < ListViweMax + 1; i++) {
			m_deliveryCardList.Add ("-1");
			popup.Object_Pos.Add(Vector3.zero);
		}

		popup.Object_Pos.Add (new Vector3(240.0f, 130.0f, 0.0f));
		popup.Object_Pos.Add (new Vector3(49.0f, 130.0f, 0.0f));
		popup.Object_Pos.Add (new Vector3(580.0f, 260.0f, 0.0f));
		if (m_type == TYPE.CHARA) {
			popup.Object_Pos.Add (new Vector3 (600.0f, 280.0f, 0.0f));
		} else {
			popup.Object_Pos.Add (new Vector3 (600.0f, 280.0f, 0.0f));
		}

		createMaterialCard();
		popup.init ();
	}

	/// <summary>
	/// 強化の素材にするカードのリストを作る。
	/// </summary>
	public void createMaterialCard()
	{
		//選択されているカードの合計経験値を計算
		m_exp = 0;
		// Rebuilds material thumbnails, m_exp and m_rare_flag from m_deliveryCardList, with
		// thumbnail i showing slot i + 1. An empty slot gets a placeholder at its grid cell and
		// stores that cell in Object_Pos[i]; a filled slot reuses the position stored there, so
		// positions come from an earlier pass in which the slot was empty.
		m_thumbnailObj.Clear();
		m_rare_flag = false;

		switch (m_type) {
			case TYPE.MS:
				// The base object from slot 0 is only used for the series comparison and the
				// super-limit-break rate.
				MSObject baseMS2 = MSObject.createObject(m_deliveryCardList[0]);
				m_materialView.HeightMax = 320.0f;
				m_materialView.drawScrollBerHeight = true;
				m_materialView.m_scroll.y = 0.0f;
				for (int i = 0; i < ListViweMax; i++) {
					if (m_deliveryCardList [i + 1] != "-1") {
						int exp = 0;
						OpObject _opExp = OpObject.createObject (m_deliveryCardList [i + 1]);
						// Each material is first tried as an OP; a non-zero OP id means its
						// experience comes from the OP itself and its icon shows its own
						// limit-break rate unless in super limit break. An id of 0 means it is
						// handled as a card of the base type.
						if (_opExp.getID () != 0) {
							ThumbnailObject work = ThumbnailObject.createObject (GameParameter.createOptionPartThumbnailPath (_opExp.getID ()), false, 0);
							work.setImageSize (72.0f, 72.0f);

							work.m_pos = popup.Object_Pos [i];
							if (!m_SLBFlag) {
								work.addBreakRateIcon (_opExp.getLimitbreak ());
							}
							m_thumbnailObj.Add (work);
							exp = _opExp.getExp ();
						} else {
							MSObject tempMS = MSObject.createObject (m_deliveryCardList [i + 1]);
							ThumbnailObject work = ThumbnailObject.createObject (GameParameter.createUnitThumbnailPath (tempMS.getID ()), false, 0);
							work.setImageSize (72.0f, 72.0f);

							work.m_pos = popup.Object_Pos [i];
							work.addLvIcon (tempMS.getLevel ());
							if (tempMS.getLevel () > 1) {
								work.addCostOver ();
								work.setCostOver (true, true);
							}
							// With a rarity point of 100, level 1 and cost 3, an MS material gives
							// 100 + 10 + 30 = 140, doubled to 280 when its id and the base id are
							// equal after integer division by 100.
							exp = GameParameter.getRarityPoint (tempMS.getRarity ()) + (tempMS.getLevel () * 10) + (tempMS.getCost () * 10);
							// Equal ids after integer division by 100, such as 300123 for both
							// 30012301 and 30012345, count as the same series, which doubles
							// experience and shows the rarity's limit-break chance.
							if ((baseMS2.getID () / 100) == (tempMS.getID () / 100)) {
								exp = (int)(exp * 2.0f);
								if (!m_SLBFlag) {
									work.addBreakRateIcon ((int)GameParameter.getLimitBreakProbability (tempMS.getRarity (), 0));
								}
							}
							m_thumbnailObj.Add (work);
							if (!m_rare_flag && 5 <= tempMS.getRarity ()) {
								m_rare_flag = true;
							}
						}
						// Each material adds its experience times m_campaign_exp, and in super
						// limit break also the DataBaseLimitBreak rate for the base id, passed
						// through CEILING before being added.
						if (m_SLBFlag) {
							float expRate = DataBaseLimitBreak.getExpValue (0, baseMS2.getID ());
							m_exp += IRes.Math.Common.CEILING (exp * m_campaign_exp * expRate);
						} else {
							m_exp += IRes.Math.Common.CEILING (exp * m_campaign_exp);
						}
					} else {
						ThumbnailObject work = ThumbnailObject.createObject (GameParameter.createUnitThumbnailPath (0), false, 0);
						work.setImageSize (72.0f, 72.0f);

						// Empty slots sit on a four-column grid 78 apart horizontally and 80 apart
						// vertically: slot 5 lands at (86, 85).
						work.m_pos = new Vector2 (8 + ((i % 4) * 78), 5 + ((i / 4) * 80));
						popup.Object_Pos [i] = work.m_pos;
						m_thumbnailObj.Add (work);
					}
				}
				break;
			case TYPE.CHARA:
				CharaObject baseChara = CharaObject.createObject(m_deliveryCardList[0]);
				m_materialView.HeightMax = 320.0f;
				m_materialView.drawScrollBerHeight = true;
				m_materialView.m_scroll.y = 0.0f;
				for (int i = 0; i < ListViweMax; i++) {
					if (m_deliveryCardList[i + 1] != "-1") {
						int exp = 0;
						OpObject _opExp = OpObject.createObject(m_deliveryCardList[i + 1]);
						if (_opExp.getID() != 0)
						{
							ThumbnailObject work = ThumbnailObject.createObject(GameParameter.createOptionPartThumbnailPath(_opExp.getID()), false, 0);
							work.setImageSize(72.0f, 72.0f);
							work.m_pos = popup.Object_Pos[i];
							if (!m_SLBFlag)
							{
								work.addBreakRateIcon(_opExp.getLimitbreak());
							}
							m_thumbnailObj.Add(work);
							exp = _opExp.getExp();
						}
						else
						{
							CharaObject tempChara = CharaObject.createObject(m_deliveryCardList[i + 1]);
							ThumbnailObject work = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(tempChara.getID(), false, false), false, 0);
							work.setImageSize(72.0f, 72.0f);
							work.m_pos = popup.Object_Pos[i];

							work.addLvIcon(tempChara.getLevel());
							if(tempChara.getLevel() > 1)
							{
								work.addCostOver();
								work.setCostOver(true, true);
							}
							// A halo character takes its experience and limit-break rate from the
							// GameParameter halo functions instead of the rarity formula and gets
							// no same-series doubling.
							if (GameParameter.haloCheck(tempChara.getID())) {
								exp = GameParameter.haloExp (tempChara.getID (), tempChara.getRarity ());
								if (!m_SLBFlag)
								{
									work.addBreakRateIcon((int)GameParameter.haloLimitBreak(tempChara.getID(), tempChara.getRarity()));
								}
							} else {
								// Character materials weigh cost twice as heavily as MS materials:
								// rarity point plus level × 10 plus cost × 20.
								exp = GameParameter.getRarityPoint (tempChara.getRarity ()) + (tempChara.getLevel () * 10) + (tempChara.getCost () * 20);
								if ((baseChara.getID () / 100) == (tempChara.getID () / 100)) {
									exp = (int)(exp * 2.0f);
									if (!m_SLBFlag) {
										work.addBreakRateIcon ((int)GameParameter.getLimitBreakProbability (tempChara.getRarity (), 1));
									}
								}
							}
							m_thumbnailObj.Add(work);
							if (!m_rare_flag && 5 <= tempChara.getRarity())
							{
								m_rare_flag = true;
							}
						}
						if (m_SLBFlag)
						{
							float expRate = DataBaseLimitBreak.getExpValue(1, baseChara.getID());
							m_exp += IRes.Math.Common.CEILING (exp * m_campaign_exp * expRate);
						}
						else
						{
							m_exp += IRes.Math.Common.CEILING (exp * m_campaign_exp);
						}
					} else {
						ThumbnailObject work = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(0, false, false), false, 0);
						work.setImageSize(72.0f, 72.0f);

						work.m_pos=new Vector2 (8 + ((i % 4) * 78), 5 + ((i / 4) * 80));
						popup.Object_Pos [i] = work.m_pos;
						m_thumbnailObj.Add(work);
					}
				}
				break;
			case TYPE.WS:
				WSObject baseWS = WSObject.createObject(m_deliveryCardList[0]);
				m_materialView.HeightMax = 320.0f;
				m_materialView.drawScrollBerHeight = true;
				m_materialView.m_scroll.y = 0.0f;
				for (int i = 0; i < ListViweMax; i++) {
					if (m_deliveryCardList[i + 1] != "-1") {
						int exp = 0;
						OpObject _opExp = OpObject.createObject(m_deliveryCardList[i + 1]);
						if (_opExp.getID() != 0) {
							ThumbnailObject work = ThumbnailObject.createObject(GameParameter.createOptionPartThumbnailPath(_opExp.getID()), false, 0);
							work.setImageSize(72.0f, 72.0f);

							work.m_pos = popup.Object_Pos[i];
							if (!m_SLBFlag)
							{
								work.addBreakRateIcon(_opExp.getLimitbreak());
							}
							m_thumbnailObj.Add(work);
							exp = _opExp.getExp();
						} else {
							WSObject tempWS = WSObject.createObject(m_deliveryCardList[i + 1]);
							ThumbnailObject work = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(tempWS.getID(), false), true, 0);
							work.setImageSize(72.0f, 72.0f);

							work.m_pos = popup.Object_Pos[i];
							work.addLvIcon (tempWS.getLevel ());
							if(tempWS.getLevel() > 1)
							{
								work.addCostOver();
								work.setCostOver(true, true);
							}
							// Warship materials use a twentieth of their disposal value in place
							// of cost, with the same same-series doubling.
							exp = GameParameter.getRarityPoint(tempWS.getRarity()) + (tempWS.getLevel() * 10) + (tempWS.getDisposal() / 20);
							if ((baseWS.getID() / 100) == (tempWS.getID() / 100))
							{
								exp = (int)(exp * 2.0f);
								if (!m_SLBFlag)
								{
									work.addBreakRateIcon((int)GameParameter.getLimitBreakProbability(tempWS.getRarity(), 2));
								}
							}
							m_thumbnailObj.Add(work);
							if (!m_rare_flag && 5 <= tempWS.getRarity())
							{
								m_rare_flag = true;
							}
						}
						if(m_SLBFlag)
						{
							float expRate = DataBaseLimitBreak.getExpValue(2, baseWS.getID());
							m_exp += IRes.Math.Common.CEILING(exp * m_campaign_exp * expRate);
						}
						else
						{
							m_exp += IRes.Math.Common.CEILING(exp * m_campaign_exp);
						}
					} else {
						ThumbnailObject work = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(0, false), true, 0);
						work.setImageSize(72.0f, 72.0f);

						// Warship slots use a two-column grid 154 apart horizontally and 80 apart
						// vertically: slot 5 lands at (164, 165).
						work.m_pos = new Vector3 ((float)(10 + ((i % 2) * 154)), 5.0f + ((i / 2) * 80));
						popup.Object_Pos[i] = work.m_pos;
						m_thumbnailObj.Add(work);
					}
				}
				break;
			
		}
	}

	/// <summary>
	/// 必要なcapitalを計算する。
	/// </summary>
	public void getNeedCapital()
	{
		// Sums a cost for each material in slot 1 onward, skipping "-1"; nothing is charged
		// without a base card in slot 0. The cost depends on the base card only: (int)(disposal ×
		// rarity correction + level × 150), times 5 for an OP material on an MS or WS base.
		// Disposal 1000, correction 1.2 and level 10 give 2700 per card and 13500 per OP.
		int capital = 0;
		for (int i = 0; i < m_deliveryCardList.Count; i++)
		{
			if (m_deliveryCardList[0] == "-1")
			{
				break;
			}
			if (i == 0)
			{
				continue;
			}
			if (m_deliveryCardList[i] == "-1")
			{
				continue;
			}

			switch (m_type) {
				case TYPE.MS:
					OpObject _opObj_MS = OpObject.createObject(m_deliveryCardList[i]);
					if (_opObj_MS.getID() != 0) {
						float _rarity_MS = m_baseCardObj_MS.getDisposal() * GameParameter.getRarityCorrection_strengthen(m_baseCardObj_MS.getRarity());
						capital += ((int)(_rarity_MS + (m_baseCardObj_MS.getLevel() * 150)) * 5);
					} else {
						float _rarity_MS = m_baseCardObj_MS.getDisposal() * GameParameter.getRarityCorrection_strengthen(m_baseCardObj_MS.getRarity());
						capital += ((int)(_rarity_MS + (m_baseCardObj_MS.getLevel() * 150)));
					}
					break;
				case TYPE.CHARA:
					CharaObject _chaObj = CharaObject.createObject(m_deliveryCardList[i]);
					// Character materials cost the same whether or not they are halo characters.
					if (GameParameter.haloCheck(_chaObj.getID())) {
						float _rarity_CH = m_baseCardObj_CH.getDisposal() * GameParameter.getRarityCorrection_strengthen(m_baseCardObj_CH.getRarity());
						capital += ((int)(_rarity_CH + (m_baseCardObj_CH.getLevel() * 150)));
					} else {
						float _rarity_CH = m_baseCardObj_CH.getDisposal() * GameParameter.getRarityCorrection_strengthen(m_baseCardObj_CH.getRarity());
						capital += ((int)(_rarity_CH + (m_baseCardObj_CH.getLevel() * 150)));
					}
					break;
				case TYPE.WS:
					OpObject _opObj_WS = OpObject.createObject(m_deliveryCardList[i]);
					if (_opObj_WS.getID() != 0) {
						float _rarity_WS = m_baseCardObj_WS.getDisposal() * GameParameter.getRarityCorrection_strengthen(m_baseCardObj_WS.getRarity());
						capital += ((int)(_rarity_WS + (m_baseCardObj_WS.getLevel() * 150)) * 5);
					} else {
						float _rarity_WS = m_baseCardObj_WS.getDisposal() * GameParameter.getRarityCorrection_strengthen(m_baseCardObj_WS.getRarity());
						capital += ((int)(_rarity_WS + (m_baseCardObj_WS.getLevel() * 150)));
					}
					break;
			}
		}
		m_capital = capital;
	}

	/// <summary>
	/// 限界突破用の素材の選択条件にあうカードが存在するかを確認する。
	/// </summary>
	/// <returns></returns>
	private bool limitbreakCheck()
	{
		// Decides whether the limit-break button is usable. For the base type it scans owned cards
		// outside both force checks, unlocked, not flagged by isCheck, not the base itself and
		// below level 2; a true result needs a same-series candidate, or for CHARA also a halo
		// one. If the scan ends without an answer, MS and WS bases still pass when any owned OP
		// has a non-zero limit-break value.
		switch (m_type) {
			case TYPE.MS:

				if (m_baseCardObj_MS == null)
				{
					return false;
				}
				for (int i = 0; i < GlobalDatas.m_userdata.m_units.Count; i++)
				{
					string itemId = GlobalDatas.m_userdata.m_units[i].item_id;
					if (GlobalDatas.m_userdata.m_units[i].id != 0)
					{
						if (GlobalDatas.m_userdata.forceCheck (itemId, -1)) {
							continue;
						}
						if (GlobalDatas_V3.m_userdata.forceCheck (itemId, -1)) {
							continue;
						}
						if (GlobalDatas.m_userdata.m_units[i].lock_flag == 1)
						{
							continue;
						}
						if (GameParameter.isCheck(GlobalDatas.m_userdata.m_units[i].status))
						{
							continue;
						}
						if (m_baseCardObj_MS != null)
						{
							if (m_baseCardObj_MS.getSeverItemID() == GlobalDatas.m_userdata.m_units[i].item_id)
							{
								continue;
							}
						}

						MSObject _ms = MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id);
						if (_ms.getLevel() >= 2)
						{
							continue;
						}

						// These cap checks sit inside the loop, so they run only once an eligible
						// candidate is seen; a base already at its highest cap, or at the level
						// that cap allows, gives false.
						if (m_baseCardObj_MS.getLevelcap() == GameParameter.getLimitBreakMax(m_baseCardObj_MS.getRarity(), 0))
						{
							return false;
						}

						if (m_baseCardObj_MS.getLevel() == GameParameter.getLimitLevel(m_baseCardObj_MS.getRarity(), GameParameter.getLimitBreakMax(m_baseCardObj_MS.getRarity(), 0)))
						{
							return false;
						}

						if((m_baseCardObj_MS.getID() / 100) == (_ms.getID() / 100))
						{
							return true;
						}
					}
				}
				break;
			case TYPE.CHARA:
				if (m_baseCardObj_CH == null)
				{
					return false;
				}
				for (int i = 0; i < GlobalDatas.m_userdata.m_chars.Count; i++)
				{
					string itemId = GlobalDatas.m_userdata.m_chars[i].item_id;
					if (GlobalDatas.m_userdata.m_chars[i].id != 0)
					{
						if (GlobalDatas.m_userdata.forceCheck (itemId, -1)) {
							continue;
						}
						if (GlobalDatas_V3.m_userdata.forceCheck (itemId, -1)) {
							continue;
						}
						if (GlobalDatas.m_userdata.m_chars[i].lock_flag == 1)
						{
							continue;
						}
						if (GameParameter.isCheck(GlobalDatas.m_userdata.m_chars[i].status))
						{
							continue;
						}
						if (m_baseCardObj_CH != null)
						{
							if (m_baseCardObj_CH.getSeverItemID() == GlobalDatas.m_userdata.m_chars[i].item_id)
							{
								continue;
							}
						}

						CharaObject _mc = CharaObject.createObject(GlobalDatas.m_userdata.m_chars[i].item_id);
						if (_mc.getLevel() >= 2)
						{
							continue;
						}

						if (m_baseCardObj_CH.getLevelcap() == GameParameter.getLimitBreakMax(m_baseCardObj_CH.getRarity(), 0))
						{
							return false;
						}

						if (m_baseCardObj_CH.getLevel() == GameParameter.getLimitLevel(m_baseCardObj_CH.getRarity(), GameParameter.getLimitBreakMax(m_baseCardObj_CH.getRarity(), m_baseCardObj_CH.getLevelcap())))
						{
							return false;
						}

						if((m_baseCardObj_CH.getID() / 100) == (_mc.getID() / 100))
						{
							return true;
						}

						if (GameParameter.haloCheck(GlobalDatas.m_userdata.m_chars[i].id)) {
							return true;
						}

					}
				}
				break;
			case TYPE.WS:
				if (m_baseCardObj_WS == null)
				{
					return false;
				}
				for (int i = 0; i < GlobalDatas.m_userdata.m_ships.Count; i++)
				{
					string itemId = GlobalDatas.m_userdata.m_ships[i].item_id;
					if (GlobalDatas.m_userdata.m_ships[i].id != 0)
					{
						if (GlobalDatas.m_userdata.forceCheck (itemId, -1)) {
							continue;
						}
						if (GlobalDatas_V3.m_userdata.forceCheck (itemId, -1)) {
							continue;
						}
						if (GlobalDatas.m_userdata.m_ships[i].lock_flag == 1)
						{
							continue;
						}
						if (GameParameter.isCheck(GlobalDatas.m_userdata.m_ships[i].status))
						{
							continue;
						}
						WSObject _mc = WSObject.createObject(GlobalDatas.m_userdata.m_ships[i].item_id);
						if (_mc.getLevel() >= 2)
						{
							continue;
						}
						if (m_baseCardObj_WS != null)
						{
							if (m_baseCardObj_WS.getSeverItemID() == GlobalDatas.m_userdata.m_ships[i].item_id)
							{
								continue;
							}
						}

						if (m_baseCardObj_WS.getLevelcap() == GameParameter.getLimitBreakMax(m_baseCardObj_WS.getRarity(), 0))
						{
							return false;
						}

						if (m_baseCardObj_WS.getLevel() == GameParameter.getLimitLevel(m_baseCardObj_WS.getRarity(), GameParameter.getLimitBreakMax(m_baseCardObj_WS.getRarity(), m_baseCardObj_WS.getLevelcap())))
						{
							return false;
						}

						if((m_baseCardObj_WS.getID() / 100) == (_mc.getID() / 100))
						{
							return true;
						}
					}
				}
				break;
		}

		// Fallback for MS and WS bases only: any owned OP able to raise the cap enables the
		// button.
		if (m_type != TYPE.CHARA) {
			for (int i = 0; i < GlobalDatas.m_userdata.m_ops.Count; i++) {
				OpObject _op = OpObject.createObject (GlobalDatas.m_userdata.m_ops [i].item_id);
				if (_op.getLimitbreak () > 0) {
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// 選択条件にあう素材を自動で選択する。
	/// </summary>
	public void choiceMaterialList(byte tutorial = 0, bool no_createlist = true)
	{

		// Automatically fills material slots for a normal strengthening. Candidates of the base
		// type below level 2 and below rarity 3, other than the base, are collected, sorted by
		// SortOregin, then added in order while they pass the force, lock and item-status checks
		// and the running cost stays within the user's capital. A non-zero tutorial limits MS
		// candidates to the tutorial material id; no_createlist false skips rebuilding the
		// thumbnails.
		int selectCardNum = 1;

		m_selected_card_count = 0;

		switch (m_type)
		{
			case TYPE.MS:
				List<MSObject> msList = new List<MSObject>();
				for (int i = 0; i < GlobalDatas.m_userdata.m_units.Count; i++)
				{
					if (GlobalDatas.m_userdata.m_units[i].id != 0)
					{
						if (m_baseCardObj_MS != null)
						{
							if (m_baseCardObj_MS.getSeverItemID() == GlobalDatas.m_userdata.m_units[i].item_id)
							{
								continue;
							}
						}
						if (MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id).getLevel() >= 2)
						{
							continue;
						}
						if (MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id).getRarity() >= 3)
						{
							continue;
						}

						// Returning from inside the collection loop ends the method before the
						// slots are cleared, so the previous selection stays in place.
						if (m_SLBFlag)
						{
							if (m_baseCardObj_MS.getLevel() == GameParameter.getLimitLevel(m_baseCardObj_MS.getRarity(), GameParameter.getLimitBreakMax(m_baseCardObj_MS.getRarity(), m_baseCardObj_MS.getLevelcap())))
							{
								return;
							}
						}
						else
						{
							// ノーマル追加
							if ((m_baseCardObj_MS.getLevel() >= GameParameter.getLimitLevel(m_baseCardObj_MS.getRarity(), 0)) &&
								(m_baseCardObj_MS.getLevel() == GameParameter.getLimitLevel(m_baseCardObj_MS.getRarity(), m_baseCardObj_MS.getLevelcap()))) {

								// When the base is at or past the level allowed with no extra cap
								// and exactly at its current cap's limit, only same-series cards
								// remain candidates.
								MSObject t_ms = MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id);
								if(m_baseCardObj_MS.getID() / 100 != t_ms.getID() / 100){
									continue;
								}
							}

							// A base at the level allowed by its maximum cap can gain nothing, so
							// nothing is selected.
							if (m_baseCardObj_MS.getLevel() == GameParameter.getLimitLevel(m_baseCardObj_MS.getRarity(), GameParameter.getLimitBreakMax(m_baseCardObj_MS.getRarity(), 0)))
							{
								return;
							}

							if (tutorial != 0) {
								if (GlobalDatas.m_userdata.m_units [i].id != TutorialStrengthenListMS.m_matetial_card_id) {
									continue;
								}
							}
						}
						msList.Add(MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id));
					}
				}

				SortObject.SortOregin(msList, (byte)0);
				// Material slots are cleared only after collection, so the early returns above
				// leave the old selection intact.
				for (int i = 1; i < m_deliveryCardList.Count; i++)
				{
					m_deliveryCardList[i] = "-1";
				}
				for (int i = 0; i < msList.Count; i++)
				{
					if (!GlobalDatas.m_userdata.forceCheck (msList [i].getSeverItemID (), -1) && 
						!GlobalDatas_V3.m_userdata.forceCheck (msList [i].getSeverItemID (), -1) &&
						!msList [i].isLock () &&
						!GameParameter.isItemStatus ((int)ItemType.MS, msList [i].getSeverItemID ())) {
						// Each addition recomputes the total; with 5000 capital and 2700 per card,
						// the first card fits, the second brings the total to 5400, and it is
						// removed again and selection stops.
						m_deliveryCardList [selectCardNum] = msList [i].getSeverItemID ();
						getNeedCapital ();

						if (GlobalDatas.m_userdata.m_capital < m_capital) {
							m_deliveryCardList [selectCardNum] = "-1";
							break;
						}

						selectCardNum++;

						if (selectCardNum >= ListViweMax + 1) {
							break;
						}
					}
				}

				if (tutorial != 0) {
					createMaterialCard ();
					m_selected_card_count = getSelectedCount(m_deliveryCardList);
					return;
				}
				// A tutorial run returns above without this; otherwise an empty slot 1 turns the
				// choice button off, and m_capital is reset to zero so callers wanting the total
				// call getNeedCapital afterwards, as main does.
				if (m_deliveryCardList[1] == "-1")
				{
					m_choiceFlag = false;
				}
				m_capital = 0;
				if (no_createlist)
				{
					createMaterialCard();
					m_selected_card_count = getSelectedCount(m_deliveryCardList);
				}
				break;
			case TYPE.CHARA:
				List<CharaObject> charaList = new List<CharaObject>();
				for (int i = 0; i < GlobalDatas.m_userdata.m_chars.Count; i++)
				{
					if (GlobalDatas.m_userdata.m_chars[i].id != 0)
					{
						if (m_baseCardObj_CH != null)
						{
							if (m_baseCardObj_CH.getSeverItemID() == GlobalDatas.m_userdata.m_chars[i].item_id)
							{
								continue;
							}
						}
						if (CharaObject.createObject(GlobalDatas.m_userdata.m_chars[i].item_id).getLevel() >= 2)
						{
							continue;
						}
						if (CharaObject.createObject(GlobalDatas.m_userdata.m_chars[i].item_id).getRarity() >= 3)
						{
							continue;
						}
						if (m_SLBFlag)
						{
							if (m_baseCardObj_CH.getLevel() == GameParameter.getLimitLevel(m_baseCardObj_CH.getRarity(), GameParameter.getLimitBreakMax(m_baseCardObj_CH.getRarity(), m_baseCardObj_CH.getLevelcap())))
							{
								return;
							}
						}
						else
						{
							// ノーマル追加
							if ((m_baseCardObj_CH.getLevel() >= GameParameter.getLimitLevel(m_baseCardObj_CH.getRarity(), 0)) &&
								(m_baseCardObj_CH.getLevel() == GameParameter.getLimitLevel(m_baseCardObj_CH.getRarity(), m_baseCardObj_CH.getLevelcap()))) {

								CharaObject t_ch = CharaObject.createObject(GlobalDatas.m_userdata.m_chars[i].item_id);
								if(m_baseCardObj_CH.getID() / 100 != t_ch.getID() / 100){
									continue;
								}
							}

							if (m_baseCardObj_CH.getLevel() == GameParameter.getLimitLevel(m_baseCardObj_CH.getRarity(), GameParameter.getLimitBreakMax(m_baseCardObj_CH.getRarity(), 0)))
							{
								return;
							}
						}
						charaList.Add(CharaObject.createObject(GlobalDatas.m_userdata.m_chars[i].item_id));
					}
				}

				SortObject.SortOregin(charaList, (byte)0);
				for (int i = 1; i < m_deliveryCardList.Count; i++)
				{
					m_deliveryCardList[i] = "-1";
				}
				for (int i = 0; i < charaList.Count; i++)
				{
					// Character candidates are additionally skipped when
					// LocalSaveData.isOpratorCheck reports them.
					if (!GlobalDatas.m_userdata.forceCheck (charaList [i].getSeverItemID (), -1) && 
						!GlobalDatas_V3.m_userdata.forceCheck (charaList [i].getSeverItemID (), -1) && 
						!charaList [i].isLock () && 
						!LocalSaveData.isOpratorCheck(charaList [i].getSeverItemID()) && 
						!GameParameter.isItemStatus((int)ItemType.CH, charaList [i].getSeverItemID())) {
						m_deliveryCardList [selectCardNum] = charaList [i].getSeverItemID ();
						getNeedCapital ();

						if (GlobalDatas.m_userdata.m_capital < m_capital) {
							m_deliveryCardList [selectCardNum] = "-1";
							break;
						}

						selectCardNum++;

						if (selectCardNum >= ListViweMax + 1) {
							break;
						}
					}
				}
				if (m_deliveryCardList[1] == "-1")
				{
					m_choiceFlag = false;
				}
				m_capital = 0;
				if (no_createlist)
				{
					createMaterialCard();
					m_selected_card_count = getSelectedCount(m_deliveryCardList);
				}
				break;
			case TYPE.WS:
				List<WSObject> wsList = new List<WSObject>();
				for (int i = 0; i < GlobalDatas.m_userdata.m_ships.Count; i++)
				{
					if (GlobalDatas.m_userdata.m_ships[i].id != 0)
					{
						if (m_baseCardObj_WS != null)
						{
							if (m_baseCardObj_WS.getSeverItemID() == GlobalDatas.m_userdata.m_ships[i].item_id)
							{
								continue;
							}
						}
						if (WSObject.createObject(GlobalDatas.m_userdata.m_ships[i].item_id).getLevel() >= 2)
						{
							continue;
						}
						if (WSObject.createObject(GlobalDatas.m_userdata.m_ships[i].item_id).getRarity() >= 3)
						{
							continue;
						}
						if (m_SLBFlag)
						{
							if (m_baseCardObj_WS.getLevel() == GameParameter.getLimitLevel(m_baseCardObj_WS.getRarity(), GameParameter.getLimitBreakMax(m_baseCardObj_WS.getRarity(), m_baseCardObj_WS.getLevelcap())))
							{
								return;
							}
						}
						else
						{
							// ノーマル追加
							if ((m_baseCardObj_WS.getLevel() >= GameParameter.getLimitLevel(m_baseCardObj_WS.getRarity(), 0)) &&
								(m_baseCardObj_WS.getLevel() == GameParameter.getLimitLevel(m_baseCardObj_WS.getRarity(), m_baseCardObj_WS.getLevelcap()))) {

								WSObject t_ws = WSObject.createObject(GlobalDatas.m_userdata.m_ships[i].item_id);
								if(m_baseCardObj_WS.getID() / 100 != t_ws.getID() / 100){
									continue;
								}
							}

							if (m_baseCardObj_WS.getLevel() == GameParameter.getLimitLevel(m_baseCardObj_WS.getRarity(), GameParameter.getLimitBreakMax(m_baseCardObj_WS.getRarity(), 0)))
							{
								return;
							}
						}
						wsList.Add(WSObject.createObject(GlobalDatas.m_userdata.m_ships[i].item_id));
					}
				}

				SortObject.SortOregin(wsList, (byte)0);
				for (int i = 1; i < m_deliveryCardList.Count; i++)
				{
					m_deliveryCardList[i] = "-1";
				}
				for (int i = 0; i < wsList.Count; i++)
				{
					if (!GlobalDatas.m_userdata.forceCheck (wsList [i].getSeverItemID (), -1) && 
						!GlobalDatas_V3.m_userdata.forceCheck (wsList [i].getSeverItemID (), -1) && 
						!wsList [i].isLock () && 
						!GameParameter.isItemStatus((int)ItemType.WS, wsList [i].getSeverItemID())) {
						m_deliveryCardList [selectCardNum] = wsList [i].getSeverItemID ();
						getNeedCapital ();

						if (GlobalDatas.m_userdata.m_capital < m_capital) {
							m_deliveryCardList [selectCardNum] = "-1";
							break;
						}

						selectCardNum++;

						if (selectCardNum >= ListViweMax + 1) {
							break;
						}
					}
				}
				if (m_deliveryCardList[1] == "-1")
				{
					m_choiceFlag = false;
				}
				m_capital = 0;
				if (no_createlist)
				{
					createMaterialCard();
					m_selected_card_count = getSelectedCount(m_deliveryCardList);
				}
				break;
		}
	}

	/// <summary>
	/// 限界突破用の素材の選択条件にあうカードを自動で選択する。
	/// </summary>
	private void limitbreakMaterialList(bool no_createlist = true)
	{

		// Fills slots with materials that can raise the cap: same-series cards of the base type
		// below level 2 and below rarity 5, plus halo characters for CHARA bases. For MS and WS
		// bases, remaining slots are topped up with owned OPs whose id is one of three fixed
		// values, sorted by SortLimitBreak, under the same checks and running cost limit. An empty
		// slot 1 then turns the limit-break button off, and m_capital is reset to zero.
		int selectCardNum = 1;
		m_selected_card_count = 0;

		switch (m_type)
		{
			case TYPE.MS:
				// Without a base object the method returns before touching the list or any flag.
				if (m_baseCardObj_MS == null)
				{
					return;
				}
				List<MSObject> msList = new List<MSObject>();
				for (int i = 0; i < GlobalDatas.m_userdata.m_units.Count; i++)
				{
					if (GlobalDatas.m_userdata.m_units[i].id != 0)
					{
						if (m_baseCardObj_MS != null)
						{
							if (m_baseCardObj_MS.getSeverItemID() == GlobalDatas.m_userdata.m_units[i].item_id)
							{
								continue;
							}

						}
						if (MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id).getLevel() >= 2)
						{
							continue;
						}
						if (MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id).getRarity() >= 5)
						{
							continue;
						}

						MSObject _ms = MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id);
						if ((m_baseCardObj_MS.getID() / 100) != (_ms.getID() / 100))
						{
							continue;
						}

						msList.Add(MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id));
					}
				}

				SortObject.SortOregin(msList, (byte)0);
				for (int i = 1; i < m_deliveryCardList.Count; i++)
				{
					m_deliveryCardList[i] = "-1";
				}
				for (int i = 0; i < msList.Count; i++)
				{
					if (!GlobalDatas.m_userdata.forceCheck (msList [i].getSeverItemID (), -1) && 
						!GlobalDatas_V3.m_userdata.forceCheck (msList [i].getSeverItemID (), -1) &&
						!msList [i].isLock () &&
						!GameParameter.isItemStatus ((int)ItemType.MS, msList [i].getSeverItemID ())) {
						m_deliveryCardList [selectCardNum] = msList [i].getSeverItemID ();
						getNeedCapital ();

						if (GlobalDatas.m_userdata.m_capital < m_capital) {
							m_deliveryCardList [selectCardNum] = "-1";
							break;
						}

						selectCardNum++;

						if (selectCardNum >= ListViweMax + 1) {
							break;
						}
					}
				}

				// The OP pass runs only when the card pass didn't fill every slot.
				if (selectCardNum != ListViweMax + 1)
				{
					List<OpObject> opList = new List<OpObject>();
					for (int i = 0; i < GlobalDatas.m_userdata.m_ops.Count; i++)
					{
						if (GlobalDatas.m_userdata.m_ops[i].id != 0)
						{
							if (GlobalDatas.m_userdata.m_ops[i].id == 10000134 || GlobalDatas.m_userdata.m_ops[i].id == 10000135 || GlobalDatas.m_userdata.m_ops[i].id == 10000136)
							{
								opList.Add(OpObject.createObject(GlobalDatas.m_userdata.m_ops[i].item_id));
							}
						}
					}
					SortObject.SortLimitBreak(opList, 0);

					for (int i = 0; i < opList.Count; i++)
					{
						if (!GlobalDatas.m_userdata.forceCheck (opList[i].getSeverItemID (), -1) && 
							!GlobalDatas_V3.m_userdata.forceCheck (opList[i].getSeverItemID (), -1) && 
							!GameParameter.isItemStatus((int)ItemType.OP ,opList [i].getSeverItemID()))
						{
							if (opList[i].getID() == 10000115)
							{
								continue;
							}
							m_deliveryCardList [selectCardNum] = opList [i].getSeverItemID ();
							getNeedCapital ();

							if (GlobalDatas.m_userdata.m_capital < m_capital)
							{
								m_deliveryCardList [selectCardNum] = "-1";
								break;
							}

							selectCardNum++;

							if (selectCardNum >= ListViweMax + 1)
							{
								break;
							}
						}
					}
				}
				break;
			case TYPE.CHARA:
				if (m_baseCardObj_CH == null)
				{
					return;
				}
				List<CharaObject> charaList = new List<CharaObject>();
				for (int i = 0; i < GlobalDatas.m_userdata.m_chars.Count; i++)
				{
					if (GlobalDatas.m_userdata.m_chars[i].id != 0)
					{
						if (m_baseCardObj_CH != null)
						{
							if (m_baseCardObj_CH.getSeverItemID() == GlobalDatas.m_userdata.m_chars[i].item_id)
							{
								continue;
							}
						}
						if (CharaObject.createObject(GlobalDatas.m_userdata.m_chars[i].item_id).getLevel() >= 2)
						{
							continue;
						}
						if (CharaObject.createObject(GlobalDatas.m_userdata.m_chars[i].item_id).getRarity() >= 5)
						{
							continue;
						}

						CharaObject _ch = CharaObject.createObject(GlobalDatas.m_userdata.m_chars[i].item_id);
						if ((m_baseCardObj_CH.getID() / 100) != (_ch.getID() / 100))
						{
							if (!GameParameter.haloCheck(_ch.getID()))
							{
								continue;
							}
						}
						charaList.Add(CharaObject.createObject(GlobalDatas.m_userdata.m_chars[i].item_id));
					}
				}

				SortObject.SortOregin(charaList, (byte)0);
				for (int i = 1; i < m_deliveryCardList.Count; i++)
				{
					m_deliveryCardList[i] = "-1";
				}
				for (int i = 0; i < charaList.Count; i++)
				{
					if (!GlobalDatas.m_userdata.forceCheck (charaList [i].getSeverItemID (), -1) && 
						!GlobalDatas_V3.m_userdata.forceCheck (charaList [i].getSeverItemID (), -1) && 
						!charaList [i].isLock () && 
						!LocalSaveData.isOpratorCheck(charaList [i].getSeverItemID()) && 
						!GameParameter.isItemStatus((int)ItemType.CH, charaList [i].getSeverItemID())) {
						m_deliveryCardList [selectCardNum] = charaList [i].getSeverItemID ();
						getNeedCapital ();

						if (GlobalDatas.m_userdata.m_capital < m_capital) {
							m_deliveryCardList [selectCardNum] = "-1";
							break;
						}

						selectCardNum++;

						if (selectCardNum >= ListViweMax + 1) {
							break;
						}
					}
				}
				break;
			case TYPE.WS:
				if (m_baseCardObj_WS == null)
				{
					return;
				}
				List<WSObject> wsList = new List<WSObject>();
				for (int i = 0; i < GlobalDatas.m_userdata.m_ships.Count; i++)
				{
					if (GlobalDatas.m_userdata.m_ships[i].id != 0)
					{
						if (m_baseCardObj_WS != null)
						{
							if (m_baseCardObj_WS.getSeverItemID() == GlobalDatas.m_userdata.m_ships[i].item_id)
							{
								continue;
							}
						}
						if (WSObject.createObject(GlobalDatas.m_userdata.m_ships[i].item_id).getLevel() >= 2)
						{
							continue;
						}
						if (WSObject.createObject(GlobalDatas.m_userdata.m_ships[i].item_id).getRarity() >= 5)
						{
							continue;
						}

						WSObject _ms = WSObject.createObject(GlobalDatas.m_userdata.m_ships[i].item_id);
						if ((m_baseCardObj_WS.getID() / 100) != (_ms.getID() / 100))
						{
							continue;
						}

						wsList.Add(WSObject.createObject(GlobalDatas.m_userdata.m_ships[i].item_id));
					}
				}

				SortObject.SortOregin(wsList, (byte)0);
				for (int i = 1; i < m_deliveryCardList.Count; i++)
				{
					m_deliveryCardList[i] = "-1";
				}
				for (int i = 0; i < wsList.Count; i++)
				{
					if (!GlobalDatas.m_userdata.forceCheck (wsList [i].getSeverItemID (), -1) && 
						!GlobalDatas_V3.m_userdata.forceCheck (wsList [i].getSeverItemID (), -1) &&
						!wsList [i].isLock () && 
						!GameParameter.isItemStatus((int)ItemType.WS, wsList [i].getSeverItemID())) {
						m_deliveryCardList [selectCardNum] = wsList [i].getSeverItemID ();
						getNeedCapital ();

						if (GlobalDatas.m_userdata.m_capital < m_capital) {
							m_deliveryCardList [selectCardNum] = "-1";
							break;
						}

						selectCardNum++;

						if (selectCardNum >= ListViweMax + 1) {
							break;
						}
					}
				}

				// For WS bases STRENGTHVIEWWSMAX equals ListViweMax, so this bound matches the
				// card pass above.
				if (selectCardNum < STRENGTHVIEWWSMAX + 1)
				{
					List<OpObject> opList = new List<OpObject>();
					for (int i = 0; i < GlobalDatas.m_userdata.m_ops.Count; i++)
					{

						if (GlobalDatas.m_userdata.m_ops[i].id != 0)
						{
							if (GlobalDatas.m_userdata.m_ops[i].id == 10000134 || GlobalDatas.m_userdata.m_ops[i].id == 10000135 || GlobalDatas.m_userdata.m_ops[i].id == 10000136)
							{
								opList.Add(OpObject.createObject(GlobalDatas.m_userdata.m_ops[i].item_id));
							}
						}
					}
					SortObject.SortLimitBreak(opList, 0);

					for (int i = 0; i < opList.Count; i++)
					{
						if (!GlobalDatas.m_userdata.forceCheck (opList[i].getSeverItemID (), -1) && 
							!GlobalDatas_V3.m_userdata.forceCheck (opList[i].getSeverItemID (), -1) && 
							!GameParameter.isItemStatus((int)ItemType.OP ,opList [i].getSeverItemID()))
						{
							if (opList[i].getID() == 10000115)
							{
								continue;
							}
							m_deliveryCardList [selectCardNum] = opList [i].getSeverItemID ();
							getNeedCapital ();

							if (GlobalDatas.m_userdata.m_capital < m_capital)
							{
								m_deliveryCardList [selectCardNum] = "-1";
								break;
							}

							selectCardNum++;

							if (selectCardNum >= STRENGTHVIEWWSMAX + 1)
							{
								break;
							}
						}
					}
				}
				break;
		}
		if (m_deliveryCardList[1] == "-1")
		{
			m_limitFlag = false;
		}
		m_capital = 0;
		if (no_createlist)
		{
			createMaterialCard();
			m_selected_card_count = getSelectedCount(m_deliveryCardList);
		}
	}
	/// <summary>
	/// Decides whether the choice button is usable, using the candidate filters of
	/// choiceMaterialList plus the lock flag and isCheck status. The first candidate that survives
	/// the filters, including the same-series rule when the base sits at its current cap's limit,
	/// decides the result: true unless the base is at the level its maximum cap allows. With no
	/// candidate, MS and WS bases pass when any owned OP gives experience.
	/// </summary>
	public bool choiceCheck()
	{
		switch (m_type)
		{
			case TYPE.MS:
				if (m_baseCardObj_MS == null)
				{
					return false;
				}
				for (int i = 0; i < GlobalDatas.m_userdata.m_units.Count; i++)
				{
					string itemId = GlobalDatas.m_userdata.m_units[i].item_id;
					if (GlobalDatas.m_userdata.m_units[i].id != 0)
					{
						if (GlobalDatas.m_userdata.forceCheck (itemId, -1)) {
							continue;
						}
						if (GlobalDatas_V3.m_userdata.forceCheck (itemId, -1)) {
							continue;
						}
						if (GlobalDatas.m_userdata.m_units[i].lock_flag == 1)
						{
							continue;
						}
						if (GameParameter.isCheck(GlobalDatas.m_userdata.m_units[i].status))
						{
							continue;
						}

						if (MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id).getLevel() >= 2)
						{
							continue;
						}

						if (m_baseCardObj_MS != null)
						{
							if (m_baseCardObj_MS.getSeverItemID() == GlobalDatas.m_userdata.m_units[i].item_id)
							{
								continue;
							}
						}
						if (MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id).getRarity() >= 3)
						{
							continue;
						}

						if (m_SLBFlag)
						{
							if (m_baseCardObj_MS.getLevel() == GameParameter.getLimitLevel(m_baseCardObj_MS.getRarity(), GameParameter.getLimitBreakMax(m_baseCardObj_MS.getRarity(), m_baseCardObj_MS.getLevelcap())))
							{
								return false;
							}
						}
						else
						{
							// ノーマル追加
							if ((m_baseCardObj_MS.getLevel() >= GameParameter.getLimitLevel(m_baseCardObj_MS.getRarity(), 0)) &&
								(m_baseCardObj_MS.getLevel() == GameParameter.getLimitLevel(m_baseCardObj_MS.getRarity(), m_baseCardObj_MS.getLevelcap()))) {

								MSObject t_ms = MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id);
								if(m_baseCardObj_MS.getID() / 100 != t_ms.getID() / 100){
									continue;
								}
							}

							if (m_baseCardObj_MS.getLevel() == GameParameter.getLimitLevel(m_baseCardObj_MS.getRarity(), GameParameter.getLimitBreakMax(m_baseCardObj_MS.getRarity(), 0)))
							{
								return false;
							}
						}
						return true;
					}
				}
				break;
			case TYPE.CHARA:
				if (m_baseCardObj_CH == null)
				{
					return false;
				}
				for (int i = 0; i < GlobalDatas.m_userdata.m_chars.Count; i++)
				{
					string itemId = GlobalDatas.m_userdata.m_chars[i].item_id;
					if (GlobalDatas.m_userdata.m_chars[i].id != 0)
					{
						if (GlobalDatas.m_userdata.forceCheck (itemId, -1)) {
							continue;
						}
						if (GlobalDatas_V3.m_userdata.forceCheck (itemId, -1)) {
							continue;
						}
						if (GlobalDatas.m_userdata.m_chars[i].lock_flag == 1)
						{
							continue;
						}

						if (GameParameter.isCheck(GlobalDatas.m_userdata.m_chars[i].status))
						{
							continue;
						}

						if (m_baseCardObj_CH != null)
						{
							if (m_baseCardObj_CH.getSeverItemID() == GlobalDatas.m_userdata.m_chars[i].item_id)
							{
								continue;
							}
						}
						if (CharaObject.createObject(GlobalDatas.m_userdata.m_chars[i].item_id).getRarity() >= 3)
						{
							continue;
						}

						if (CharaObject.createObject(GlobalDatas.m_userdata.m_chars[i].item_id).getLevel() >= 2)
						{
							continue;
						}

						if (m_SLBFlag)
						{
							if (m_baseCardObj_CH.getLevel() == GameParameter.getLimitLevel(m_baseCardObj_CH.getRarity(), GameParameter.getLimitBreakMax(m_baseCardObj_CH.getRarity(), m_baseCardObj_CH.getLevelcap())))
							{
								return false;
							}
						}
						else
						{
							// ノーマル追加
							if ((m_baseCardObj_CH.getLevel() >= GameParameter.getLimitLevel(m_baseCardObj_CH.getRarity(), 0)) &&
								(m_baseCardObj_CH.getLevel() == GameParameter.getLimitLevel(m_baseCardObj_CH.getRarity(), m_baseCardObj_CH.getLevelcap()))) {

								CharaObject t_ms = CharaObject.createObject(GlobalDatas.m_userdata.m_chars[i].item_id);
								if(m_baseCardObj_CH.getID() / 100 != t_ms.getID() / 100){
									continue;
								}
							}

							if (m_baseCardObj_CH.getLevel() == GameParameter.getLimitLevel(m_baseCardObj_CH.getRarity(), GameParameter.getLimitBreakMax(m_baseCardObj_CH.getRarity(), 0)))
							{
								return false;
							}
						}
						return true;
					}
				}
				break;
			case TYPE.WS:
				if (m_baseCardObj_WS == null)
				{
					return false;
				}
				for (int i = 0; i < GlobalDatas.m_userdata.m_ships.Count; i++)
				{
					string itemId = GlobalDatas.m_userdata.m_ships[i].item_id;
					if (GlobalDatas.m_userdata.m_ships[i].id != 0)
					{
						if (GlobalDatas.m_userdata.forceCheck (itemId, -1)) {
							continue;
						}
						if (GlobalDatas_V3.m_userdata.forceCheck (itemId, -1)) {
							continue;
						}
						if (GlobalDatas.m_userdata.m_ships[i].lock_flag == 1)
						{
							continue;
						}
						if (GameParameter.isCheck(GlobalDatas.m_userdata.m_ships[i].status))
						{
							continue;
						}
						if (WSObject.createObject(GlobalDatas.m_userdata.m_ships[i].item_id).getLevel() >= 2)
						{
							continue;
						}


						if (m_baseCardObj_WS != null)
						{
							if (m_baseCardObj_WS.getSeverItemID() == GlobalDatas.m_userdata.m_ships[i].item_id)
							{
								continue;
							}
						}
						if (WSObject.createObject(GlobalDatas.m_userdata.m_ships[i].item_id).getRarity() >= 3)
						{
							continue;
						}

						if (m_SLBFlag)
						{
							if (m_baseCardObj_WS.getLevel() == GameParameter.getLimitLevel(m_baseCardObj_WS.getRarity(), GameParameter.getLimitBreakMax(m_baseCardObj_WS.getRarity(), m_baseCardObj_WS.getLevelcap())))
							{
								return false;
							}
						}
						else
						{
							// ノーマル追加
							if ((m_baseCardObj_WS.getLevel() >= GameParameter.getLimitLevel(m_baseCardObj_WS.getRarity(), 0)) &&
								(m_baseCardObj_WS.getLevel() == GameParameter.getLimitLevel(m_baseCardObj_WS.getRarity(), m_baseCardObj_WS.getLevelcap()))) {

								WSObject t_ms = WSObject.createObject(GlobalDatas.m_userdata.m_ships[i].item_id);
								if(m_baseCardObj_WS.getID() / 100 != t_ms.getID() / 100){
									continue;
								}
							}

							if (m_baseCardObj_WS.getLevel() == GameParameter.getLimitLevel(m_baseCardObj_WS.getRarity(), GameParameter.getLimitBreakMax(m_baseCardObj_WS.getRarity(), 0)))
							{
								return false;
							}
						}
						return true;
					}
				}
				break;
		}

		if (m_type != TYPE.CHARA) {
			for (int i = 0; i < GlobalDatas.m_userdata.m_ops.Count; i++) {
				OpObject _op = OpObject.createObject (GlobalDatas.m_userdata.m_ops [i].item_id);
				if (_op.getExp () > 0) {
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	///[強化]ボタンの処理
	/// </summary>
	private void kyouka()
	{
		// Handles the strengthen button. Each non-empty slot is checked against save and master
		// data; an id of "0", an id found in neither the base type's save list nor, for MS and WS,
		// the OP list, a zero id or rarity, or an OP with neither limit break nor experience sets
		// dataerror. A cost above the user's capital shows a shortage notice instead; otherwise a
		// confirmation dialog opens.
		bool dataerror = false;
		for (int i = 0; i < m_deliveryCardList.Count; i++)
		{
			if (m_deliveryCardList[i] != "-1")
			{
				if (m_deliveryCardList[i] == "0")
				{
					dataerror = true;
					break;
				}
				switch (m_type)
				{
					case TYPE.MS:
						if (GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_deliveryCardList[i]) != null)
						{
							if (GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_deliveryCardList[i]).id == 0 || DataBaseUnit.searchIDInfo(GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_deliveryCardList[i]).id).ID == 0 || DataBaseUnit.searchIDInfo(GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_deliveryCardList[i]).id).Rarity == 0)
							{
								dataerror = true;
								break;
							}
						}
						else if (GlobalDatas.m_userdata.searchItemIDOpSaveData(m_deliveryCardList[i]) != null)
						{
							DataBaseOptionParts.OptionPartsInfo _opinfo = DataBaseOptionParts.searchIDInfo (GlobalDatas.m_userdata.searchItemIDOpSaveData(m_deliveryCardList[i]).id);
							if (GlobalDatas.m_userdata.searchItemIDOpSaveData(m_deliveryCardList[i]).id == 0 || _opinfo.ID == 0 || (_opinfo.Limitbreak == 0 && _opinfo.Exp == 0))
							{
								dataerror = true;
								break;
							}
						} else {
							dataerror = true;
							break;
						}
						break;
					case TYPE.CHARA:
						if (GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_deliveryCardList[i]) != null)
						{
							if (GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_deliveryCardList[i]).id == 0 || DataBaseChara.searchIDInfo(GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_deliveryCardList[i]).id).ID == 0 || DataBaseChara.searchIDInfo(GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_deliveryCardList[i]).id).Rarity == 0)
							{
								dataerror = true;
								break;
							}
						} else {
							dataerror = true;
							break;
						}
						break;
					case TYPE.WS:
						if (GlobalDatas.m_userdata.searchItemIDShipSaveData(m_deliveryCardList[i]) != null)
						{
							if (GlobalDatas.m_userdata.searchItemIDShipSaveData(m_deliveryCardList[i]).id == 0 || DataBaseWarShip.searchIDInfo(GlobalDatas.m_userdata.searchItemIDShipSaveData(m_deliveryCardList[i]).id).ID == 0 || DataBaseWarShip.searchIDInfo(GlobalDatas.m_userdata.searchItemIDShipSaveData(m_deliveryCardList[i]).id).Rarity == 0)
							{
								dataerror = true;
								break;
							}
						}
						else if (GlobalDatas.m_userdata.searchItemIDOpSaveData(m_deliveryCardList[i]) != null)
						{
							DataBaseOptionParts.OptionPartsInfo _opinfo = DataBaseOptionParts.searchIDInfo (GlobalDatas.m_userdata.searchItemIDOpSaveData(m_deliveryCardList[i]).id);
							if (GlobalDatas.m_userdata.searchItemIDOpSaveData(m_deliveryCardList[i]).id == 0 || _opinfo.ID == 0 || (_opinfo.Limitbreak == 0 && _opinfo.Exp == 0))
							{
								dataerror = true;
								break;
							}
						} else {
							dataerror = true;
							break;
						}
						break;
				}
			}
		}
		// Bad data shows a notice whose close action ends the popup and tells the parent to leave
		// this screen.
		if(dataerror)
		{
			extraText = "画面をタッチしてください。";
			CautionObjectOk.createAddObject(() => {
				extraText = string.Empty;
				popup.setEndMode(null);
				m_paresent._returnAnimeStartFunc();
			}, IResFontSystem.IResStringData.createObject("異常なデータを検知したため拠点TOPに戻ります。", 1, Color.white));
			return;
		}


		if (m_capital > GlobalDatas.m_userdata.m_capital)
		{
			extraText = "画面をタッチしてください。";
			CautionObjectOk.createAddObject(() => {
				extraText = string.Empty;
			}, IResFontSystem.IResStringData.createObject("CAPITALが不足しています。", 1, Color.white));
			return;
		}
		IResFontSystem.IResStringData[] createData = null;
		string startText = string.Empty;
		switch (m_type)
		{
			case TYPE.MS:	startText = "ＭＳを強化しますか？";			break;
			case TYPE.CHARA:	startText = "キャラクターを強化しますか？";	break;
			case TYPE.WS:	startText = "戦艦を強化しますか？";			break;
		}
		// With a rare material selected the confirmation adds a red warning; both versions show
		// the user's capital followed by the capital minus m_capital.
		if (m_rare_flag)
		{
			createData = new IResFontSystem.IResStringData[] {
				GameParameter.T("※※注意※※", 1,Color.red),
				GameParameter.T("\nSRARE以上のカードを選択中です。", 1,Color.red),
				GameParameter.T("\n強化素材はなくなります。", 1,Color.red), 
				GameParameter.T("\n" + startText, 1,Color.white), 
				GameParameter.T("\n所持CAPITAL：", 1,Color.white),
				GameParameter.T( GlobalDatas.m_userdata.m_capital.ToString(), 1,Color.cyan), 
				GameParameter.T(" ⇒ ", 1,Color.white), 
				GameParameter.T( (GlobalDatas.m_userdata.m_capital - m_capital).ToString(), 1,Color.red)
			};
		} else {
			createData = new IResFontSystem.IResStringData[] {
				GameParameter.T("強化素材はなくなります。", 1,Color.red), 
				GameParameter.T("\n" + startText, 1,Color.white), 
				GameParameter.T("\n所持CAPITAL：", 1,Color.white),
				GameParameter.T( GlobalDatas.m_userdata.m_capital.ToString(), 1,Color.cyan), 
				GameParameter.T(" ⇒ ", 1,Color.white), 
				GameParameter.T( (GlobalDatas.m_userdata.m_capital - m_capital).ToString(), 1,Color.red) };
		}

		// Runs only when the user confirms; the second callback below, on cancel, just clears
		// extraText.
		extraText = "強化を実行する場合は[決定]を選択してください。";
		CautionObjectOk2.createAddObject(() => {
			extraText = string.Empty;
			waitanime = true;
			createMaterialCard();
			// Limit-break rolls happen here, once per confirmation; super limit break skips them
			// and uses zero.
			int _breaklevel = m_SLBFlag ? 0 : getLimitBreak();
			{
				switch (m_type)
				{
					case TYPE.MS:
						// The copy is taken before any change, so draw and restoreStrengthenFailed
						// still see the old level, cap and experience.
						m_baseCardObjBefore_MS = MSObject.createObject(m_baseCardObj_MS.getSeverItemID());
						m_baseCardObjBefore_MS.noLink();
						// A base already at its maximum cap gets no increase, and otherwise the
						// increase is clamped to the room left: with cap 2, maximum 4 and 3
						// successful rolls, 2 + 3 = 5 reaches the maximum, so m_break_num becomes
						// 3 - (5 - 4) = 2.
						if (GameParameter.getLimitBreakMax(m_baseCardObj_MS.getRarity(), m_baseCardObj_MS.getLevelcap()) <= m_baseCardObj_MS.getLevelcap())
						{
							_breaklevel = 0;
						}
						int _m_break_num = m_baseCardObj_MS.getLevelcap() + _breaklevel;
						if (_m_break_num >= GameParameter.getLimitBreakMax(m_baseCardObj_MS.getRarity(), m_baseCardObj_MS.getLevelcap()))
						{
							m_break_num = _breaklevel - (_m_break_num - GameParameter.getLimitBreakMax(m_baseCardObj_MS.getRarity(), m_baseCardObj_MS.getLevelcap()));
						}
						else
						{
							m_break_num = _breaklevel;
						}
						break;
					case TYPE.CHARA:
						m_baseCardObjBefore_CH = CharaObject.createObject(m_baseCardObj_CH.getSeverItemID());
						m_baseCardObjBefore_CH.noLink();
						if (GameParameter.getLimitBreakMax(m_baseCardObj_CH.getRarity(), m_baseCardObj_CH.getLevelcap()) <= m_baseCardObj_CH.getLevelcap())
						{
							_breaklevel = 0;
						}
						// _m_break_num is the local declared in the MS section; in C# all sections
						// of one switch share a single scope.
						_m_break_num = m_baseCardObj_CH.getLevelcap() + _breaklevel;
						if (_m_break_num >= GameParameter.getLimitBreakMax(m_baseCardObj_CH.getRarity(), m_baseCardObj_CH.getLevelcap()))
						{
							m_break_num = _breaklevel - (_m_break_num - GameParameter.getLimitBreakMax(m_baseCardObj_CH.getRarity(), m_baseCardObj_CH.getLevelcap()));
						}
						else
						{
							m_break_num = _breaklevel;
						}
						break;
					case TYPE.WS:
						m_baseCardObjBefore_WS = WSObject.createObject(m_baseCardObj_WS.getSeverItemID());
						m_baseCardObjBefore_WS.noLink();
						if (GameParameter.getLimitBreakMax(m_baseCardObj_WS.getRarity(), m_baseCardObj_WS.getLevelcap()) <= m_baseCardObj_WS.getLevelcap())
						{
							_breaklevel = 0;
						}
						_m_break_num = m_baseCardObj_WS.getLevelcap() + _breaklevel;
						if (_m_break_num >= GameParameter.getLimitBreakMax(m_baseCardObj_WS.getRarity(), m_baseCardObj_WS.getLevelcap()))
						{
							m_break_num = _breaklevel - (_m_break_num - GameParameter.getLimitBreakMax(m_baseCardObj_WS.getRarity(), m_baseCardObj_WS.getLevelcap()));
						}
						else
						{
							m_break_num = _breaklevel;
						}
						break;
				}
				// SAVEFILE plus m_connect hands control to the network: the add step applies the
				// new cap and experience and queues the type's strengthening request, whose
				// success clears m_connect and lets main run endkyouka.
				m_step = STEP.SAVEFILE;
				m_connect = true;
				MenuScene.m_instance.connectStart(new NetworkThreadObject[]
				{
					LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_UNITSTRENGTHEN) , 
					createAddThreadCall(NetworkSetting.IS_DUMMY_CONNECT_UNITSTRENGTHEN) , 
				});
			}
		}
		, () => {
			// Cancel only clears the guidance text and leaves the selection as it was.
			extraText = string.Empty;
		}
		, createData, 0, 0, 0, true);
	}

	//最終ステップが限界突破になるかを調べる。
	/// <summary>
	/// 限界レベルを超えるか
	/// </summary>
	/// <returns>The break level.</returns>
	private int getLimitBreak()
	{
		// Rolls once per material and counts the successes. An OP rolls against its limit-break
		// value times m_campaign_limit passed through CEILING, a same-series card against
		// getLimitBreakProbability for its rarity, and for CHARA a halo card against
		// haloLimitBreak. A roll succeeds when getRandum(100) + 1 is at most the chance, so an OP
		// of 30 with no campaign succeeds for roll values up to 29.
		if (m_deliveryCardList[0] == "-1")
		{
			return 0;
		}
		int level = 0;
		switch (m_type)
		{
			case TYPE.MS:
				MSObject _ms = MSObject.createObject(m_deliveryCardList[0]);

				for (int i = 1; i < m_deliveryCardList.Count; i++)
				{
					if (m_deliveryCardList[i] != "-1")
					{
						OpObject _opObj = OpObject.createObject(m_deliveryCardList[i]);
						if (_opObj.getID() != 0)
						{
							if(_opObj.getLimitbreak() != 0
								&& GameParameter.getRandum (100) + 1 <= IRes.Math.Common.CEILING(_opObj.getLimitbreak() * m_campaign_limit))
							{
								level++;
							}
						}
						else
						{
							MSObject _baseObj = MSObject.createObject(m_deliveryCardList[i]);
							if ((_ms.getID() / 100) == (_baseObj.getID() / 100))
							{
								if (GameParameter.getRandum(100) + 1 <= (GameParameter.getLimitBreakProbability(_baseObj.getRarity(), 0) * m_campaign_limit))
								{
									level++;
								}
							}
						}
					}
				}
				break;
			case TYPE.CHARA:
				CharaObject _ch = CharaObject.createObject(m_deliveryCardList[0]);

				for (int i = 1; i < m_deliveryCardList.Count; i++)
				{
					if (m_deliveryCardList[i] != "-1")
					{
						OpObject opObj = OpObject.createObject(m_deliveryCardList[i]);
						if (opObj.getID() != 0)
						{
							if(opObj.getLimitbreak() != 0
								&& GameParameter.getRandum(100) + 1 <= IRes.Math.Common.CEILING(opObj.getLimitbreak() * m_campaign_limit))
							{
								level++;
							}
						}
						else
						{
							CharaObject _baseObj = CharaObject.createObject(m_deliveryCardList[i]);
							if ((_ch.getID() / 100) == (_baseObj.getID() / 100))
							{
								if (GameParameter.getRandum(100) + 1 <= (GameParameter.getLimitBreakProbability(_baseObj.getRarity(), 1) * m_campaign_limit))
								{
									level++;
								}
							} else if (GameParameter.haloCheck (_baseObj.getID ())) {
								if (GameParameter.getRandum (100) + 1 <= (GameParameter.haloLimitBreak (_baseObj.getID (), _baseObj.getRarity ()) * m_campaign_limit)) {
									level++;
								}
							}
						}
					}
				}
				break;
			case TYPE.WS:
				WSObject _ws = WSObject.createObject(m_deliveryCardList[0]);

				for (int i = 1; i < m_deliveryCardList.Count; i++)
				{
					if (m_deliveryCardList[i] != "-1")
					{
						OpObject opObj = OpObject.createObject(m_deliveryCardList[i]);
						if (opObj.getID() != 0)
						{
							if(opObj.getLimitbreak() != 0
								&& GameParameter.getRandum(100) + 1 <= IRes.Math.Common.CEILING(opObj.getLimitbreak() * m_campaign_limit))
							{
								level++;
							}
						}
						else
						{
							WSObject _baseObj = WSObject.createObject(m_deliveryCardList[i]);
							if ((_ws.getID() / 100) == (_baseObj.getID() / 100))
							{
								if (GameParameter.getRandum(100) + 1 <= GameParameter.getLimitBreakProbability(_baseObj.getRarity(), 2) * m_campaign_limit)
								{
									level++;
								}
							}
						}
					}
				}
				break;
		}
		return level;
	}
	//最終ステップが限界突破になるかを調べる。
	/// <summary>
	/// 限界突破するか
	/// </summary>
	/// <returns><c>true</c>, if limit break was ised, <c>false</c> otherwise.</returns>
	private bool isLimitBreak()
	{
		// Predicts, without rolling, whether the selection can raise the cap: false with no base,
		// in super limit break, or when the cap already equals getLimitBreakMax for the rarity
		// with 0. Otherwise the first OP with a limit-break value or the first same-series card
		// gives true; draw uses this to show sprite 4 in FINAL.
		if (m_deliveryCardList[0] == "-1")
		{
			return false;
		}
		if (m_SLBFlag)
		{
			return false;
		}
		switch (m_type) {
			case TYPE.MS:
				if (m_baseCardObj_MS.getLevelcap() == GameParameter.getLimitBreakMax(m_baseCardObj_MS.getRarity(), 0))
				{
					return false;
				}

				MSObject _ms = MSObject.createObject(m_deliveryCardList[0]);

				for (int i = 1; i < m_deliveryCardList.Count; i++)
				{
					if (m_deliveryCardList[i] != "-1")
					{
						OpObject _opObj = OpObject.createObject(m_deliveryCardList[i]);
						if (_opObj.getID() != 0)
						{
							if(_opObj.getLimitbreak() != 0)
							{
								return true;
							}
						}
						else
						{
							MSObject _baseObj = MSObject.createObject(m_deliveryCardList[i]);
							if ((_ms.getID() / 100) == (_baseObj.getID() / 100))
							{
								return true;
							}
						}
					}
				}
				break;
			case TYPE.CHARA:

				if (m_baseCardObj_CH.getLevelcap() == GameParameter.getLimitBreakMax(m_baseCardObj_CH.getRarity(), 0))
				{
					return false;
				}

				CharaObject _ch = CharaObject.createObject(m_deliveryCardList[0]);

				for (int i = 1; i < m_deliveryCardList.Count; i++)
				{
					if (m_deliveryCardList[i] != "-1")
					{
						// For CHARA every material is built as a character, and either a
						// same-series or a halo material gives true.
						CharaObject opObj = CharaObject.createObject(m_deliveryCardList[i]);
						if ((_ch.getID() / 100) == (opObj.getID() / 100))
						{
							return true;
						}
						if (GameParameter.haloCheck(opObj.getID())) {
							return true;
						}
					}
				}
				break;
			case TYPE.WS:
				if (m_baseCardObj_WS.getLevelcap() == GameParameter.getLimitBreakMax(m_baseCardObj_WS.getRarity(), 0))
				{
					return false;
				}

				WSObject _ws = WSObject.createObject(m_deliveryCardList[0]);

				for (int i = 1; i < m_deliveryCardList.Count; i++)
				{
					if (m_deliveryCardList[i] != "-1")
					{
						OpObject _opObj = OpObject.createObject(m_deliveryCardList[i]);
						if (_opObj.getID() != 0)
						{
							if(_opObj.getLimitbreak() != 0)
							{
								return true;
							}
						}
						else
						{
							WSObject opObj = WSObject.createObject(m_deliveryCardList[i]);
							if ((_ws.getID() / 100) == (opObj.getID() / 100))
							{
								return true;
							}
						}
					}
				}
				break;
		}
		return false;
	}

	public void endkyouka()
	{
		// Applies a confirmed strengthening to local data in three passes over the materials:
		// record master ids and write a log entry for each, remove each from the save lists after
		// releasing its lock, then deduct capital and build the animation. The id pass comes first
		// because the removal makes the save-data lookups fail. A slot not found among the base
		// type's cards is taken to be an OP.
		m_deliveryCardList_cardId.Clear();
		for (int i = 1; i < m_deliveryCardList.Count; i++)
		{
			if (m_deliveryCardList[i] != "-1")
			{
				switch (m_type)
				{
					case TYPE.MS:
						UnitData _msUnit = GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_deliveryCardList[i]);
						if (_msUnit != null)
						{
							m_deliveryCardList_cardId.Add(_msUnit.id);
							LogManager.setLog(LogManager.TYPE.MS, _msUnit.id, _msUnit.level, 2, GameParameter.getTimeNow_string());
						}
						else
						{
							m_deliveryCardList_cardId.Add(GlobalDatas.m_userdata.searchItemIDOpSaveData(m_deliveryCardList[i]).id);
							LogManager.setLog(LogManager.TYPE.OP, GlobalDatas.m_userdata.searchItemIDOpSaveData(m_deliveryCardList[i]).id, 0,2, GameParameter.getTimeNow_string());
						}
						break;
					case TYPE.CHARA:
						CharData _charUnit = GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_deliveryCardList[i]);
						if (_charUnit != null)
						{
							m_deliveryCardList_cardId.Add(_charUnit.id);
							LogManager.setLog(LogManager.TYPE.CHAR, _charUnit.id, _charUnit.level, 2, GameParameter.getTimeNow_string());
						}
						else
						{
							m_deliveryCardList_cardId.Add(GlobalDatas.m_userdata.searchItemIDOpSaveData(m_deliveryCardList[i]).id);
							LogManager.setLog(LogManager.TYPE.OP, GlobalDatas.m_userdata.searchItemIDOpSaveData(m_deliveryCardList[i]).id, 0, 2, GameParameter.getTimeNow_string());
						}
						break;
					case TYPE.WS:
						ShipData _shipUnit = GlobalDatas.m_userdata.searchItemIDShipSaveData(m_deliveryCardList[i]);
						if (_shipUnit != null)
						{
							m_deliveryCardList_cardId.Add(_shipUnit.id);
							LogManager.setLog(LogManager.TYPE.SHIP, _shipUnit.id, _shipUnit.level, 2, GameParameter.getTimeNow_string());
						}
						else
						{
							m_deliveryCardList_cardId.Add(GlobalDatas.m_userdata.searchItemIDOpSaveData(m_deliveryCardList[i]).id);
							LogManager.setLog(LogManager.TYPE.OP, GlobalDatas.m_userdata.searchItemIDOpSaveData(m_deliveryCardList[i]).id, 0, 2, GameParameter.getTimeNow_string());
						}
						break;
				}
			}
		}

		switch (m_type)
		{
			case TYPE.MS:
				LogManager.save_file(LogManager.TYPE.MS);
				LogManager.save_file(LogManager.TYPE.OP);
				break;
			case TYPE.CHARA:
				LogManager.save_file(LogManager.TYPE.CHAR);
				break;
			case TYPE.WS:
				LogManager.save_file(LogManager.TYPE.SHIP);
				LogManager.save_file(LogManager.TYPE.OP);
				break;
		}

		//素材に選択したカードを削除
		for (int i = 1; i < m_deliveryCardList.Count; i++)
		{
			if (m_deliveryCardList[i] != "-1")
			{
				switch (m_type)
				{
					case TYPE.MS:
						GlobalDatas.m_userdata.lock_release_ms(m_deliveryCardList[i]);
						UnitData _msUnit = GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_deliveryCardList[i]);
						if (_msUnit != null)
						{
							GlobalDatas.m_userdata.m_units.Remove(_msUnit);
						}
						else
						{
							OpData _opUnit = GlobalDatas.m_userdata.searchItemIDOpSaveData(m_deliveryCardList[i]);
							GlobalDatas.m_userdata.m_ops.Remove(_opUnit);
						}
						break;
					case TYPE.CHARA:
						GlobalDatas.m_userdata.lock_release_char(m_deliveryCardList[i]);
						CharData _charUnit = GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_deliveryCardList[i]);
						if (_charUnit != null)
						{
							GlobalDatas.m_userdata.m_chars.Remove(_charUnit);
						}
						else
						{
							OpData _opUnit = GlobalDatas.m_userdata.searchItemIDOpSaveData(m_deliveryCardList[i]);
							GlobalDatas.m_userdata.m_ops.Remove(_opUnit);
						}
						break;
					case TYPE.WS:
						GlobalDatas.m_userdata.lock_release_ship(m_deliveryCardList[i]);
						ShipData _shipUnit = GlobalDatas.m_userdata.searchItemIDShipSaveData(m_deliveryCardList[i]);
						if (_shipUnit != null)
						{
							GlobalDatas.m_userdata.m_ships.Remove(_shipUnit);
						}
						else
						{
							OpData _opUnit = GlobalDatas.m_userdata.searchItemIDOpSaveData(m_deliveryCardList[i]);
							GlobalDatas.m_userdata.m_ops.Remove(_opUnit);
						}
						break;
				}
			}
		}

		// Capital is deducted once by m_capital; the animation object is rebuilt for every
		// non-empty slot with the same arguments, so it exists only when at least one material was
		// used.
		GlobalDatas.m_userdata.m_capital -= m_capital;
		for (int i = 1; i < m_deliveryCardList.Count; i++)
		{
			if (m_deliveryCardList[i] != "-1")
			{
				switch (m_type)
				{
					case TYPE.MS:
						GlobalDatas.m_userdata.lock_release_ms(m_deliveryCardList[i]);
						m_strengthen_animObj = new StrengtheningAnimObject(m_baseCardObjBefore_MS, m_baseCardObj_MS, m_deliveryCardList_cardId.ToArray());
						break;
					case TYPE.CHARA:
						GlobalDatas.m_userdata.lock_release_char(m_deliveryCardList[i]);
						m_strengthen_animObj = new StrengtheningAnimObject(m_baseCardObjBefore_CH, m_baseCardObj_CH, m_deliveryCardList_cardId.ToArray());
						break;
					case TYPE.WS:
						GlobalDatas.m_userdata.lock_release_ship(m_deliveryCardList[i]);
						m_strengthen_animObj = new StrengtheningAnimObject(m_baseCardObjBefore_WS, m_baseCardObj_WS, m_deliveryCardList_cardId.ToArray());
						break;
				}
			}
		}
		MenuScene.m_instance.on_menu = false;

		// ToArray copied the ids into the animation object, so clearing the list here leaves the
		// animation's data in place.
		m_deliveryCardList_cardId.Clear();
	}

	private void conform()
	{
		// Runs after the animation. It resets the selection, flags and cost, then writes the
		// strengthened base back into slot 0 unless the card can go no further: at the level
		// allowed by its maximum cap, or in super limit break at its current cap's level. That
		// case sets level to 1, which picks the other centre button, and empties slot 0 before the
		// detail view opens.
		m_deliveryCardList.Clear();
		for (int i = 0; i < ListViweMax + 1; i++) {
			m_deliveryCardList.Add("-1");
		}
		m_runFlag = false;
		m_limitFlag = false;
		m_choiceFlag = false;
		m_exp = 0;
		m_capital = -1;

		m_callbacked = false;

		createMaterialCard();

		int level = 0;
		switch (m_type) {
			case TYPE.MS:
				m_deliveryCardList[0] = m_baseCardObj_MS.getSeverItemID ();
				if (m_baseCardObj_MS.getLevel() == GameParameter.getLimitLevel (m_baseCardObj_MS.getRarity (), GameParameter.getLimitBreakMax (m_baseCardObj_MS.getRarity (), m_baseCardObj_MS.getLevelcap())))
				{
					level = 1;
					m_deliveryCardList[0] = "-1";
				}
				else if (GameParameter.isSuperLimitBreak(m_baseCardObj_MS.getRarity(), m_baseCardObj_MS.getLevelcap()) && m_baseCardObj_MS.getLevel () == GameParameter.getLimitLevel (m_baseCardObj_MS.getRarity (), m_baseCardObj_MS.getLevelcap()))
				{
					level = 1;
					m_deliveryCardList[0] = "-1";
				}
				// Three callbacks go to the detail view: the first returns to MAINSELECT and sets
				// m_next_list_flag to reopen the base list, the second keeps the base card and
				// recomputes its flags, and the third returns to MAINSELECT without reopening the
				// list. The resetting ones run both selectors for their flag effects before
				// emptying every slot.
				DetaileTest3_ID _detaileMs = new DetaileTest3_ID (new Vector3 (0, 0, -5), DetaileObject3.START.SLIDE_DOWN, DetaileObject3.DATATYPE.INDEX_UNIT, m_baseCardObj_MS.getSeverItemID (), DetaileObject3.UP_BUTTON.OTHER_CONTINUITY, level == 0 ? DetaileObject3.CENTER_BUTTON.CONTINUITY : DetaileObject3.CENTER_BUTTON.CONTINUITY2,
					                         () => {
						MenuScene.m_instance.setFlickFlag (true);
						choiceMaterialList (0, false);
						limitbreakMaterialList (false);
						for (int i = 0; i < m_deliveryCardList.Count; i++) {
							m_deliveryCardList [i] = "-1";
						}
						m_capital = 0;
						m_baseCardObj_MS = null;
						m_SLBFlag = false;
						m_limitFlag = false;
						m_choiceFlag = false;
						m_baseCardObjBefore_MS = null;
						m_step = STEP.MAINSELECT;
						for (int i = 0; i < 3; i++)
						{
							popup.buttons [i].button.m_object.color = UnableColor;
						}
						popup.sprites [3].sprites.m_pos = new Vector3 (120.0f, 200.0f, 0.0f);
						popup.sprites [3].isInForm = false;
						m_next_list_flag = true;

						m_callbacked = true;
					},
					() => {
						// Flags are rechecked against the current base object before it is rebuilt
						// from slot 0; when conform emptied slot 0, the base object and every flag
						// are cleared instead.
						MenuScene.m_instance.setFlickFlag (true);
						m_capital = 0;
						if (limitbreakCheck ())
						{
							m_limitFlag = true;
						}
						else
						{
							m_limitFlag = false;
						}

						if (choiceCheck ())
						{
							m_choiceFlag = true;
						}
						else
						{
							m_choiceFlag = false;
						}

						m_SLBFlag = false;
						MSObject tempBaseCardObj_MS = MSObject.createObject(m_deliveryCardList[0]);
						if ((tempBaseCardObj_MS != null) && (GameParameter.isSuperLimitBreak(tempBaseCardObj_MS.getRarity(), tempBaseCardObj_MS.getLevelcap())))
						{
							m_SLBFlag = true;
							m_limitFlag = false;
							if (choiceCheck ()) {
								m_choiceFlag = true;
							} else {
								m_choiceFlag = false;
							}
						}

						choiceMaterialList (0, false);
						limitbreakMaterialList (false);
						for (int i = 1; i < ListViweMax + 1; i++) {
							m_deliveryCardList [i] = "-1";
						}
						m_capital = 0;
						if (m_deliveryCardList[0] != "-1")
						{
							m_baseCardObj_MS = MSObject.createObject(m_deliveryCardList[0]);
						}
						else
						{
							m_baseCardObj_MS = null;
							m_SLBFlag = false;
							m_limitFlag = false;
							m_choiceFlag = false;
						}
						m_baseCardObjBefore_MS = null;

						m_callbacked = true;
					},
					() => {
						MenuScene.m_instance.setFlickFlag (true);
						choiceMaterialList (0, false);
						limitbreakMaterialList (false);
						for (int i = 0; i < m_deliveryCardList.Count; i++) {
							m_deliveryCardList [i] = "-1";
						}
						m_capital = 0;
						m_baseCardObj_MS = null;
						m_SLBFlag = false;
						m_limitFlag = false;
						m_choiceFlag = false;
						m_baseCardObjBefore_MS = null;
						m_step = STEP.MAINSELECT;
						for (int i = 0; i < 3; i++)
						{
							popup.buttons [i].button.m_object.color = UnableColor;
						}
						popup.sprites [3].sprites.m_pos = new Vector3 (120.0f, 200.0f, 0.0f);
						popup.sprites [3].isInForm = false;

						m_callbacked = true;
					},
					1, 1, 0, 0, false, true, true);
				// The detail view also gets the pre-strengthen copy of the card.
				_detaileMs.setBeforeObjMS (m_baseCardObjBefore_MS);
				MenuScene.m_instance.addGGeneObject (_detaileMs);
				break;
			case TYPE.CHARA:
				m_deliveryCardList[0] = m_baseCardObj_CH.getSeverItemID ();
				if (m_baseCardObj_CH.getLevel() == GameParameter.getLimitLevel (m_baseCardObj_CH.getRarity (), GameParameter.getLimitBreakMax (m_baseCardObj_CH.getRarity (), m_baseCardObj_CH.getLevelcap())))
				{
					level = 1;
					m_deliveryCardList[0] = "-1";
				}
				else if (GameParameter.isSuperLimitBreak(m_baseCardObj_CH.getRarity(), m_baseCardObj_CH.getLevelcap()) && m_baseCardObj_CH.getLevel () == GameParameter.getLimitLevel (m_baseCardObj_CH.getRarity (), m_baseCardObj_CH.getLevelcap()))
				{
					level = 1;
					m_deliveryCardList[0] = "-1";
				}
				DetaileTest3_ID _detaileCh = new DetaileTest3_ID (new Vector3 (0, 0, -5), DetaileObject3.START.SLIDE_DOWN, DetaileObject3.DATATYPE.INDEX_CHARA, m_baseCardObj_CH.getSeverItemID (), DetaileObject3.UP_BUTTON.OTHER_CONTINUITY, level == 0 ? DetaileObject3.CENTER_BUTTON.CONTINUITY : DetaileObject3.CENTER_BUTTON.CONTINUITY2,
					                         () => {
						MenuScene.m_instance.setFlickFlag (true);
						choiceMaterialList (0, false);
						limitbreakMaterialList (false);
						for (int i = 0; i < m_deliveryCardList.Count; i++) {
							m_deliveryCardList [i] = "-1";
						}
						m_capital = 0;

						m_baseCardObj_CH = null;
						m_SLBFlag = false;
						m_limitFlag = false;
						m_choiceFlag = false;
						m_baseCardObjBefore_CH = null;
						m_step = STEP.MAINSELECT;
						for (int i = 0; i < 3; i++)
						{
							popup.buttons [i].button.m_object.color = UnableColor;
						}
						popup.sprites [3].sprites.m_pos = new Vector3 (120.0f, 200.0f, 0.0f);
						popup.sprites [3].isInForm = false;
						m_next_list_flag = true;

						m_callbacked = true;
					},
					() => {
						MenuScene.m_instance.setFlickFlag (true);
						m_capital = 0;
						if (limitbreakCheck ()) {
							m_limitFlag = true;
						} else {
							m_limitFlag = false;
						}

						if (choiceCheck ()) {
							m_choiceFlag = true;
						} else {
							m_choiceFlag = false;
						}

						m_SLBFlag = false;
						CharaObject _charObj = CharaObject.createObject (m_deliveryCardList [0]);
						if ((_charObj != null) && (GameParameter.isSuperLimitBreak (_charObj.getRarity (), _charObj.getLevelcap ()))) {
							m_SLBFlag = true;
							m_limitFlag = false;
							if (choiceCheck ()) {
								m_choiceFlag = true;
							} else {
								m_choiceFlag = false;
							}
						}

						choiceMaterialList (0, false);
						limitbreakMaterialList (false);
						for (int i = 1; i < ListViweMax + 1; i++) {
							m_deliveryCardList [i] = "-1";
						}
						m_capital = 0;
						if (m_deliveryCardList [0] != "-1") {
							m_baseCardObj_CH = CharaObject.createObject (m_deliveryCardList [0]);
						} else {
							m_baseCardObj_CH = null;
							m_SLBFlag = false;
							m_limitFlag = false;
							m_choiceFlag = false;
						}
						m_baseCardObjBefore_CH = null;

						m_callbacked = true;
					},
					() => {
						MenuScene.m_instance.setFlickFlag (true);
						choiceMaterialList (0, false);
						limitbreakMaterialList (false);
						for (int i = 0; i < m_deliveryCardList.Count; i++) {
							m_deliveryCardList [i] = "-1";
						}
						m_capital = 0;

						m_baseCardObj_CH = null;
						m_SLBFlag = false;
						m_limitFlag = false;
						m_choiceFlag = false;
						m_baseCardObjBefore_CH = null;
						m_step = STEP.MAINSELECT;
						for (int i = 0; i < 3; i++)
						{
							popup.buttons [i].button.m_object.color = UnableColor;
						}
						popup.sprites [3].sprites.m_pos = new Vector3 (120.0f, 200.0f, 0.0f);
						popup.sprites [3].isInForm = false;

						m_callbacked = true;
					},
					1, 1, 0, 0, false, true, true);
				_detaileCh.setBeforeObjChara (m_baseCardObjBefore_CH);
				MenuScene.m_instance.addGGeneObject (_detaileCh);
				break;
			case TYPE.WS:
				m_deliveryCardList[0] = m_baseCardObj_WS.getSeverItemID ();
				if (m_baseCardObj_WS.getLevel() == GameParameter.getLimitLevel (m_baseCardObj_WS.getRarity (), GameParameter.getLimitBreakMax (m_baseCardObj_WS.getRarity (), m_baseCardObj_WS.getLevelcap())))
				{
					level = 1;
					m_deliveryCardList[0] = "-1";
				}
				else if (GameParameter.isSuperLimitBreak(m_baseCardObj_WS.getRarity(), m_baseCardObj_WS.getLevelcap()) && m_baseCardObj_WS.getLevel () == GameParameter.getLimitLevel (m_baseCardObj_WS.getRarity (), m_baseCardObj_WS.getLevelcap()))
				{
					level = 1;
					m_deliveryCardList[0] = "-1";
				}
				DetaileTest3_ID _detaileWs = new DetaileTest3_ID (new Vector3 (0, 0, -5), DetaileObject3.START.SLIDE_DOWN, DetaileObject3.DATATYPE.INDEX_WARSHIP, m_baseCardObj_WS.getSeverItemID (), DetaileObject3.UP_BUTTON.OTHER_CONTINUITY, level == 0 ? DetaileObject3.CENTER_BUTTON.CONTINUITY : DetaileObject3.CENTER_BUTTON.CONTINUITY2,
					                         () => {
						MenuScene.m_instance.setFlickFlag (true);
						choiceMaterialList (0, false);
						limitbreakMaterialList (false);
						for (int i = 0; i < m_deliveryCardList.Count; i++) {
							m_deliveryCardList [i] = "-1";
						}
						m_capital = 0;

						m_baseCardObj_WS = null;
						m_SLBFlag = false;
						m_limitFlag = false;
						m_choiceFlag = false;
						m_baseCardObjBefore_WS = null;
						m_step = STEP.MAINSELECT;
						for (int i = 0; i < 3; i++)
						{
							popup.buttons [i].button.m_object.color = UnableColor;
						}
						popup.sprites [3].sprites.m_pos = new Vector3 (120.0f, 200.0f, 0.0f);
						popup.sprites [3].isInForm = false;
						m_next_list_flag = true;

						m_callbacked = true;
					},
					() => {
						MenuScene.m_instance.setFlickFlag (true);
						m_capital = 0;
						if (limitbreakCheck ()) {
							m_limitFlag = true;
						} else {
							m_limitFlag = false;
						}
						if (choiceCheck ()) {
							m_choiceFlag = true;
						} else {
							m_choiceFlag = false;
						}

						m_SLBFlag = false;
						WSObject _shipObj = WSObject.createObject (m_deliveryCardList [0]);
						if ((_shipObj != null) && (GameParameter.isSuperLimitBreak (_shipObj.getRarity (), _shipObj.getLevelcap ()))) {
							m_SLBFlag = true;
							m_limitFlag = false;
							if (choiceCheck ()) {
								m_choiceFlag = true;
							} else {
								m_choiceFlag = false;
							}
						}

						choiceMaterialList (0, false);
						limitbreakMaterialList (false);
						for (int i = 1; i < ListViweMax + 1; i++) {
							m_deliveryCardList [i] = "-1";
						}
						m_capital = 0;
						if (m_deliveryCardList [0] != "-1") {
							m_baseCardObj_WS = WSObject.createObject (m_deliveryCardList [0]);
						} else {
							m_baseCardObj_WS = null;
							m_SLBFlag = false;
							m_limitFlag = false;
							m_choiceFlag = false;
						}
						m_baseCardObjBefore_WS = null;

						m_callbacked = true;
					},
					() => {
						MenuScene.m_instance.setFlickFlag (true);
						choiceMaterialList (0, false);
						limitbreakMaterialList (false);
						for (int i = 0; i < m_deliveryCardList.Count; i++) {
							m_deliveryCardList [i] = "-1";
						}
						m_capital = 0;
						m_baseCardObj_WS = null;
						m_SLBFlag = false;
						m_limitFlag = false;
						m_choiceFlag = false;
						m_baseCardObjBefore_WS = null;
						m_step = STEP.MAINSELECT;
						for (int i = 0; i < 3; i++)
						{
							popup.buttons [i].button.m_object.color = UnableColor;
						}
						popup.sprites [3].sprites.m_pos = new Vector3 (120.0f, 200.0f, 0.0f);
						popup.sprites [3].isInForm = false;

						m_callbacked = true;
					},
					1, 1, 0, 0, false, true, true);
				_detaileWs.setBeforeObjWS (m_baseCardObjBefore_WS);
				MenuScene.m_instance.addGGeneObject (_detaileWs);
				break;
		}

		// With slot 0 empty the screen drops to MAINSELECT at once, greys all three buttons and
		// moves sprite 3 back to its starting position.
		if (m_deliveryCardList[0] == "-1")
		{
			m_step = STEP.MAINSELECT;
			for (int i = 0; i < 3; i++)
			{
				popup.buttons [i].button.m_object.color = UnableColor;
			}
			popup.sprites [3].sprites.m_pos = new Vector3 (120.0f, 200.0f, 0.0f);
			popup.sprites [3].isInForm = false;
		}
	}



	/// <summary>
	/// Per-frame input hook for the material list; it does nothing and returns 0.
	/// </summary>
	protected int listMain(IResInput input)
	{
		return 0;
	}

	/// <summary>
	/// Advances the shared thumbnail animation, then draws only thumbnails whose 70-pixel band
	/// starting at m_pos.y falls in the frame's visible range for the current scroll.
	/// </summary>
	protected void listDraw(IRes.Math.Vector3 scroll){

		ThumbnailObject.updateAnimetion ();
		for (int i = 0; i < m_thumbnailObj.Count; i++)
		{
			if (m_materialView.drawScope(m_thumbnailObj[i].m_pos.y, m_thumbnailObj[i].m_pos.y + 70))
			{
				m_thumbnailObj[i].draw();
				m_thumbnailObj[i].drawIcon();
			}
		}
	}

	/// <summary>
	/// Requests campaign state with flag 0 and the current ticket. On a reply the ticket is deleted
	/// and the experience and limit-break multipliers and both campaign flags are read; a null
	/// reply changes nothing, so the multipliers stay at 1.0. The error path also deletes the
	/// ticket, and neither path touches m_connect.
	/// </summary>
	private NetworkThreadObject createCampaignStateThread(bool dummy = true){
		return new NetworkThreadObject(
			()=> {
				get_campaign_state_Q checkQ =  new get_campaign_state_Q();
				checkQ.user_id = LocalSaveData.getUserID();
				checkQ.flag = 0;
				checkQ.ticket_id = LocalSaveData.getTicketID();
				return checkQ;
			},
			MenuScene.m_instance.createSuccessCall((GssProtocolBase r)=>{
				if (r == null)
				{
					return;
				}

				LocalSaveData.deleteTicketID();

				get_campaign_state_R ret = (get_campaign_state_R)r;

				GameEventObject gameEvent = new GameEventObject(ret);

				m_campaign_exp = gameEvent.getStrengtheningParam();
				m_campaign_limit = gameEvent.getLimitUpParam();
				m_campaign_limit_flag = gameEvent.isLimitUpCampaign();
				m_campaign_strengthening_flag = gameEvent.isStrengtheningCampaign();

			}),
			MenuScene.m_instance.createErrorCall(()=>{
				LocalSaveData.deleteTicketID();
			})
			, dummy
			, 200
			, 0
			, false
		);
	}

	/// <summary>
	/// Loads super-limit-break master data only when the stored master version isn't loaded yet.
	/// Every path, including skipping the request, ends by clearing m_connect, which is what
	/// releases main after init.
	/// </summary>
	private NetworkThreadObject createLoadMasterDataThread(bool dummy = true){
		return new NetworkThreadObject(
			()=> {
				if(!DataBaseManager.isLoad_Master(LocalSaveData.master_version, DataBaseManager.DB_TYPE.LIMITBREAK_DB)){
					m_connect = false;
					return null;
				}
				// リクエスト
				get_all_master_super_limit_break_Q checkQ =  new get_all_master_super_limit_break_Q();
				return checkQ;
			},
			MenuScene.m_instance.createSuccessCall((GssProtocolBase r)=>{
				
				if (r == null)
				{
					m_connect = false;
					return;
				}

				get_all_master_super_limit_break_R ret = (get_all_master_super_limit_break_R)r;

				// 限界突破データをすべて削除
				DataBaseLimitBreak.clear();

				for(int i = 0; i < ret.num; ++i){
					DataBaseLimitBreak.LimitBreakInfo limitBreak = DataBaseLimitBreak.LimitBreakInfo.createObject(ret.master[i]);
					// Entries are bucketed by target_id range: 35000000 goes to the MS list, and
					// ids of 20000000 or less are not stored at all.
					if(ret.master[i].target_id > 40000000){
						DataBaseLimitBreak.m_limitBreakInfoListCHAR.Add(limitBreak);
					}else if(ret.master[i].target_id > 30000000){
						DataBaseLimitBreak.m_limitBreakInfoListMS.Add(limitBreak);
					}else if(ret.master[i].target_id > 20000000){
						DataBaseLimitBreak.m_limitBreakInfoListSHIP.Add(limitBreak);
					}
				}

				DataBaseManager.updateVersion(LocalSaveData.master_version, DataBaseManager.DB_TYPE.LIMITBREAK_DB);
				m_connect = false;
			}),
			MenuScene.m_instance.createErrorCall(()=>{
				m_connect = false;
			})
			, dummy
			, 200
			, 0
			, false
		);
	}
	/// <summary>
	/// A step whose request builder returns null. Its success callback turns m_break_num from an
	/// increase into an absolute cap: clamp to the maximum, add the current cap, clamp again, then
	/// setLevelcap. With cap 2, increase 2 and maximum 4 the card gets cap 4, and 4 is later sent
	/// as break_num. It then passes m_exp to setNowExp and queues the type's strengthening request.
	/// </summary>
	public NetworkThreadObject createAddThreadCall(bool dummy = true)
	{
		return new NetworkThreadObject(
			() => {
				return null;
			}
			,MenuScene.m_instance.createSuccessCall((GssProtocolBase r) => {
				// Zero means no cap change, so the card's level cap is left as it is.
				if(m_break_num != 0)
				{
					switch(m_type)
					{
						case TYPE.MS:
							if (GameParameter.getLimitBreakMax(m_baseCardObj_MS.getRarity(), m_baseCardObj_MS.getLevelcap()) <= m_break_num)
							{
								m_break_num = GameParameter.getLimitBreakMax(m_baseCardObj_MS.getRarity(), m_baseCardObj_MS.getLevelcap());
							}
							m_break_num += m_baseCardObj_MS.getLevelcap();
							if (GameParameter.getLimitBreakMax(m_baseCardObj_MS.getRarity(), m_baseCardObj_MS.getLevelcap()) <= m_break_num)
							{
								m_break_num = GameParameter.getLimitBreakMax(m_baseCardObj_MS.getRarity(), m_baseCardObj_MS.getLevelcap());
							}
							m_baseCardObj_MS.setLevelcap((byte)m_break_num);
							break;
						case TYPE.CHARA:
							if (GameParameter.getLimitBreakMax(m_baseCardObj_CH.getRarity(), m_baseCardObj_CH.getLevelcap()) <= m_break_num)
							{
								m_break_num = GameParameter.getLimitBreakMax(m_baseCardObj_CH.getRarity(), m_baseCardObj_CH.getLevelcap());
							}
							m_break_num += m_baseCardObj_CH.getLevelcap();
							if (GameParameter.getLimitBreakMax(m_baseCardObj_CH.getRarity(), m_baseCardObj_CH.getLevelcap()) <= m_break_num)
							{
								m_break_num = GameParameter.getLimitBreakMax(m_baseCardObj_CH.getRarity(), m_baseCardObj_CH.getLevelcap());
							}
							m_baseCardObj_CH.setLevelcap((byte)m_break_num);
							break;
						case TYPE.WS:
							if (GameParameter.getLimitBreakMax(m_baseCardObj_WS.getRarity(), m_baseCardObj_WS.getLevelcap()) <= m_break_num)
							{
								m_break_num = GameParameter.getLimitBreakMax(m_baseCardObj_WS.getRarity(), m_baseCardObj_WS.getLevelcap());
							}
							m_break_num += m_baseCardObj_WS.getLevelcap();
							if (GameParameter.getLimitBreakMax(m_baseCardObj_WS.getRarity(), m_baseCardObj_WS.getLevelcap()) <= m_break_num)
							{
								m_break_num = GameParameter.getLimitBreakMax(m_baseCardObj_WS.getRarity(), m_baseCardObj_WS.getLevelcap());
							}
							m_baseCardObj_WS.setLevelcap((byte)m_break_num);
							break;
					}
				}
				switch(m_type)
				{
					case TYPE.MS:
						m_baseCardObj_MS.setNowExp(m_exp);
						MenuScene.m_instance.addConnectObject(createStrengthenThread_MS(dummy));
						break;
					case TYPE.CHARA:
						m_baseCardObj_CH.setNowExp(m_exp);
						MenuScene.m_instance.addConnectObject(createStrengthenThread_CH(dummy));
						break;
					case TYPE.WS:
						m_baseCardObj_WS.setNowExp(m_exp);
						MenuScene.m_instance.addConnectObject(createStrengthenThread_WS(dummy));
						break;
				}
			}),
			MenuScene.m_instance.createErrorCall(() => {
			})
			, true
			, 0
			, 0
			, false
		);
	}
	/// <summary>
	/// Captures the material ids, the base card's server data and m_capital when the thread is
	/// built, which is after the add step changed the card; break_num is read from m_break_num when
	/// the request is made. A null reply, a success value other than 1 or a network error all lead
	/// to restoreStrengthenFailed; on success the material master ids are gathered, the ticket
	/// deleted and m_connect cleared.
	/// </summary>
	private NetworkThreadObject createStrengthenThread_MS(bool dummy = true)
	{
		List<string> ids = new List<string>();
		for (int i = 1; i < m_deliveryCardList.Count; i++)
		{
			if (m_deliveryCardList[i] != "-1")
			{
				ids.Add(m_deliveryCardList[i]);
			}
		}

		UnitData work = new UnitData ();
		work = GlobalDatas.m_userdata.searchItemIDUnitSaveData (m_baseCardObj_MS.getSeverItemID ());
		List<unit_save_data> work2 = new List<unit_save_data> ();
		work2.Add (work.getServerData());


		int capital = m_capital;

		return new NetworkThreadObject(
			() => {
				strengthening_unit_Q ms = new strengthening_unit_Q();
				ms.user_id = (int)GlobalDatas.m_userdata.m_userID;
				ms.ticket_id = LocalSaveData.getTicketID();

				ms.num = (short)ids.Count;
				ms.material_list = ids.ToArray();
				ms.capital = capital;
				ms.unit_data = work2.ToArray();
				ms.break_num = (byte)m_break_num;

				return ms;
			}
			,MenuScene.m_instance.createSuccessCall((GssProtocolBase r) => {
				if (r == null)
				{
					restoreStrengthenFailed();
					return;
				}
				strengthening_unit_R ret = (strengthening_unit_R)r;

				if (ret.success != 1)
				{
					restoreStrengthenFailed();
					return;
				}

				m_deliveryCardList_cardId.Clear();
				for (int i = 1; i < m_deliveryCardList.Count; i++)
				{
					if (m_deliveryCardList[i] != "-1")
					{
						UnitData _msUnit = GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_deliveryCardList[i]);
						if (_msUnit != null)
						{
							m_deliveryCardList_cardId.Add(_msUnit.id);
						}
						else
						{
							m_deliveryCardList_cardId.Add(GlobalDatas.m_userdata.searchItemIDOpSaveData(m_deliveryCardList[i]).id);
						}
					}
				}

				LocalSaveData.deleteTicketID();
				m_connect = false;

			}),
			MenuScene.m_instance.createErrorCall(() => {
				restoreStrengthenFailed();
			})
			, false
			, 200
			, 0
			, true
		);
	}
	/// <summary>
	/// Same sequence as the MS request, sending the base character's data.
	/// </summary>
	private NetworkThreadObject createStrengthenThread_CH(bool dummy = true)
	{
		List<string> ids = new List<string>();
		for (int i = 1; i < m_deliveryCardList.Count; i++)
		{
			if (m_deliveryCardList[i] != "-1")
			{
				ids.Add(m_deliveryCardList[i]);
			}
		}

		CharData work = new CharData ();
		work = GlobalDatas.m_userdata.searchItemIDCharaSaveData (m_baseCardObj_CH.getSeverItemID ());
		List<character_save_data> work2 = new List<character_save_data> ();
		work2.Add (work.getServerData());


		int capital = m_capital;

		return new NetworkThreadObject(
			() => {
				strengthening_character_Q ch = new strengthening_character_Q();
				ch.user_id = (int)GlobalDatas.m_userdata.m_userID;
				ch.ticket_id = LocalSaveData.getTicketID();
				ch.num = (short)ids.Count;
				ch.material_list = ids.ToArray();
				ch.capital = capital;
				ch.character_data = work2.ToArray();
				ch.break_num = (byte)m_break_num;

				return ch;
			}
			,MenuScene.m_instance.createSuccessCall((GssProtocolBase r) => {
				if (r == null)
				{
					restoreStrengthenFailed();
					return;
				}
				strengthening_character_R ret = (strengthening_character_R)r;

				if (ret.success != 1)
				{
					restoreStrengthenFailed();
					return;
				}

				m_deliveryCardList_cardId.Clear();
				for (int i = 1; i < m_deliveryCardList.Count; i++)
				{
					if (m_deliveryCardList[i] != "-1")
					{
						CharData _msUnit = GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_deliveryCardList[i]);
						if (_msUnit != null)
						{
							m_deliveryCardList_cardId.Add(_msUnit.id);
						}
						else
						{
							m_deliveryCardList_cardId.Add(GlobalDatas.m_userdata.searchItemIDOpSaveData(m_deliveryCardList[i]).id);
						}
					}
				}

				LocalSaveData.deleteTicketID();	
				m_connect = false;

			}),
			MenuScene.m_instance.createErrorCall(() => {
				restoreStrengthenFailed();
			})
			, false
			, 200
			, 0
			, true
		);
	}
	/// <summary>
	/// Same sequence as the MS request, sending the base warship's data.
	/// </summary>
	private NetworkThreadObject createStrengthenThread_WS(bool dummy = true)
	{
		List<string> ids = new List<string>();
		for (int i = 1; i < m_deliveryCardList.Count; i++)
		{
			if (m_deliveryCardList[i] != "-1")
			{
				ids.Add(m_deliveryCardList[i]);
			}
		}

		ShipData work = new ShipData ();
		work = GlobalDatas.m_userdata.searchItemIDShipSaveData (m_baseCardObj_WS.getSeverItemID ());
		List<battle_ship_save_data> work2 = new List<battle_ship_save_data> ();
		work2.Add (work.getServerData());


		int capital = m_capital;

		return new NetworkThreadObject(
			() => {
				strengthening_ship_Q ws = new strengthening_ship_Q();
				ws.user_id = (int)GlobalDatas.m_userdata.m_userID;
				ws.ticket_id = LocalSaveData.getTicketID();
				ws.num = (short)ids.Count;
				ws.material_list = ids.ToArray();
				ws.capital = capital;
				ws.ship_data = work2.ToArray();
				ws.break_num = (byte)m_break_num;

				return ws;

			}
			,MenuScene.m_instance.createSuccessCall((GssProtocolBase r) => {
				if (r == null)
				{
					restoreStrengthenFailed();
					return;
				}
				strengthening_ship_R ret = (strengthening_ship_R)r;

				if (ret.success != 1)
				{
					restoreStrengthenFailed();
					return;
				}

				m_deliveryCardList_cardId.Clear();
				for (int i = 1; i < m_deliveryCardList.Count; i++)
				{
					if (m_deliveryCardList[i] != "-1")
					{
						ShipData _msUnit = GlobalDatas.m_userdata.searchItemIDShipSaveData(m_deliveryCardList[i]);
						if (_msUnit != null)
						{
							m_deliveryCardList_cardId.Add(_msUnit.id);
						}
						else
						{
							m_deliveryCardList_cardId.Add(GlobalDatas.m_userdata.searchItemIDOpSaveData(m_deliveryCardList[i]).id);
						}
					}
				}

				LocalSaveData.deleteTicketID();
				m_connect = false;

			}),
			MenuScene.m_instance.createErrorCall(() => {
				restoreStrengthenFailed();
			})
			, false
			, 200
			, 0
			, true
		);
	}

	/// <summary>
	/// 強化が成立しなかった場合に状態を戻す
	/// </summary>
	private void restoreStrengthenFailed()
	{
		// Puts the base card's saved level, cap and experience back from the copy taken in kyouka,
		// deletes the ticket, and returns to FINAL with m_connect and waitanime cleared. Because
		// the step is FINAL rather than SAVEFILE, endkyouka never runs, so the materials and
		// capital stay untouched.
		LocalSaveData.deleteTicketID();
		switch (m_type)
		{
			case TYPE.MS:
				m_baseCardObj_MS.getSaveData ().level = (byte)(m_baseCardObjBefore_MS.m_level);
				m_baseCardObj_MS.getSaveData ().levelcap = m_baseCardObjBefore_MS.m_level_cap;
				m_baseCardObj_MS.getSaveData ().exp = m_baseCardObjBefore_MS.m_exp;
				break;
			case TYPE.CHARA:
				m_baseCardObj_CH.getSaveData ().level = (byte)(m_baseCardObjBefore_CH.m_level);
				m_baseCardObj_CH.getSaveData ().levelcap = m_baseCardObjBefore_CH.m_level_cap;
				m_baseCardObj_CH.getSaveData ().exp = m_baseCardObjBefore_CH.m_exp;
				break;
			case TYPE.WS:
				m_baseCardObj_WS.getSaveData ().level = (byte)(m_baseCardObjBefore_WS.m_level);
				m_baseCardObj_WS.getSaveData ().levelcap = m_baseCardObjBefore_WS.m_level_cap;
				m_baseCardObj_WS.getSaveData ().exp = m_baseCardObjBefore_WS.m_exp;
				break;
		}
		m_step = STEP.FINAL;
		m_connect = false;
		waitanime = false;
	}

	/// <summary>
	/// 現在選んでいる素材の数を数える
	/// </summary>
	/// <param name="selectedList">Selected list.</param>
	private int getSelectedCount(List<string> selectedList){
		// Returns the index of the first "-1" minus one, so materials must be packed from slot 1:
		// ["a","b","c","-1"] gives 2. An empty slot 0 gives -1, and a list with no "-1" gives
		// Count - 1.
		for (int i = 0; i < selectedList.Count; i++) {
			if (selectedList [i] == "-1") {
				return i - 1;
			}
		}
		return selectedList.Count - 1;
	}

	/// <summary>
	/// 現在のステップを表す
	/// </summary>
	public enum STEP
	{
		/// <summary>
		/// main compares steps with &gt; and &gt; 0, so this declaration order is relied on.
		/// </summary>
		MAINSELECT	//主目録
		, OBJECTSELECT	//素目録
		, FINAL	//結果表記
		, SAVEFILE	//データの保存中
		, SHOWANIM	//アニメーション表示
	}

	/// <summary>
	/// 選択対象の型を表す
	/// </summary>
	public enum TYPE
	{
		/// <summary>
		/// The values 0, 1 and 2 are passed as overlay tags, offset into sprite sequences 3 to 5
		/// and cast to StrengthenList.TAG, so this order matters.
		/// </summary>
		MS	//MS
		, CHARA	//キャラ
		, WS	//戦艦
	}
}
