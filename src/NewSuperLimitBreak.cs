/*
 * Drives a menu panel where the player picks a base card (unit, character or ship), fills up to
 * six material slots, optionally picks a boost item, and runs a super limit break for capital.
 * init builds the widget tree and starts loading the limit-break master data; while m_connect is
 * set, main only advances base animations. main is a per-frame state machine on m_step: a press
 * sets a flag and waitanime, the flag's effect animation plays to its end, and then the matching
 * action runs. RUN confirms and sends the request, SAVEFILE applies the result locally, SHOWANIM
 * plays the animation, and Result resets to INIT.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Holds no constructor logic; instances come from CreateObj so that init has always wired the
/// widget tree and started the master-data load before main or draw run.
/// </summary>
public class NewSuperLimitBreak {
    /// <summary>
    /// Root of every widget's parent chain, so moving its pos through inoutTrans slides the whole
    /// panel; MaterialObj and the item thumbnail are not parented to it and are offset by its pos
    /// by hand.
    /// </summary>
    public IRes_Object						LimitBreak								= new IRes_Object(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0);

	/// <summary>
	/// One sprite per character of the grouped capital string, built by Create_Capital and rebuilt
	/// from draw whenever the user's capital no longer matches m_tempCapital; null until the first
	/// build.
	/// </summary>
	private IRes_AnimeObject[]				DE_Capital_Anime						= null;												//20140603	所持ｷｬﾋﾟﾀﾙ
	/// <summary>
	/// Holds the cost of the current break as "#,0" text, such as "1,200". RUN, SAVEFILE and
	/// createSuperLimitBreakThread parse it back with the commas removed, so anything written here
	/// must stay a grouped integer or int.Parse throws.
	/// </summary>
	public IRes_TextObject					LB_Captial_t							= new IRes_TextObject(new IRes.Math.Vector3(640,325,0),new IRes.Math.Vector3(1,1,1),0,"0",new Color(1,1,1,1),new Vector2(10,10),TextAnchor.UpperRight);
	public IRes_AnimeObject					LB_materiaBase							= new IRes_AnimeObject(new IRes.Math.Vector3(0, 0,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/kyouka2.bytes",new Color(1,1,1,1),7,1f,true);
	public IRes_TextObject					LB_SB_A_Name_t							= new IRes_TextObject(new IRes.Math.Vector3(235,60,0),new IRes.Math.Vector3(1,1,1),0,string.Empty,new Color(1,1,1,1),new Vector2(10,10),TextAnchor.MiddleCenter);
	/// <summary>
	/// Opens the boost-item list; main accepts its press only when m_step is at least CONFORM.
	/// </summary>
	public IRes_Button						LB_SB_A_Setup_Button					= new IRes_Button	(new IRes.Math.Vector3(570,250,0),new IRes.Math.Vector3(1,1,1),0,new Vector2(64,40),new Vector2(0,0),-1,"nopath",0,0,true,new Color(1,1,1,0),"nopath");
	public IRes_TextObject					LB_SB_A_LV								= new IRes_TextObject(new IRes.Math.Vector3(80,232,0),new IRes.Math.Vector3(1,1,1),0,"LV.1",new Color(1,1,1,1),new Vector2(9,9),TextAnchor.MiddleCenter);
	/// <summary>
	/// Opens the base-card selector when a base is already set (CONFORM or later);
	/// LB_SorceBase_button does the same before that.
	/// </summary>
	public IRes_Button						LB_SB_A_Button							= new IRes_Button	(new IRes.Math.Vector3(370,80,0),new IRes.Math.Vector3(1,1,1),0,new Vector2(160,220),new Vector2(0,0),-1,"nopath",0,0,true,new Color(1,1,1,0),"nopath");
	public IRes_Button						LB_SorceBase_button						= new IRes_Button	(new IRes.Math.Vector3(450,90,0),new IRes.Math.Vector3(1,1,1),0,new Vector2(160,220),new Vector2(0,0),-1,"nopath",0,0,true,new Color(1,1,1,0),"nopath");
	public IRes_AnimeObject					LB_M_N_A_6								= new IRes_AnimeObject(new IRes.Math.Vector3(269,388,0),new IRes.Math.Vector3(0.85f,0.85f,0.85f),0f,"menu/data/anim/kyouka.bytes",new Color(1,1,1,1),15,1f,true);
	public IRes_AnimeObject					LB_M_N_A_5								= new IRes_AnimeObject(new IRes.Math.Vector3(162,388,0),new IRes.Math.Vector3(0.85f,0.85f,0.85f),0f,"menu/data/anim/kyouka.bytes",new Color(1,1,1,1),15,1f,true);
	public IRes_AnimeObject					LB_Run_Anime							= new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/kyouka2.bytes",new Color(1,1,1,1),21,1f,true);
	public IRes_AnimeObject					LB_SorceBase_Anime						= new IRes_AnimeObject(new IRes.Math.Vector3(0, 0,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/kyouka2.bytes",new Color(1,1,1,1),9,1f,true);
	/// <summary>
	/// Run button; init and every failed isMaterial check clear m_button.m_active, so isTouchUp
	/// reacts only after materialdata_search or a material callback has reached CONFORM.
	/// </summary>
	public IRes_Button						LB_Run_Button							= new IRes_Button	(new IRes.Math.Vector3(450,360,0),new IRes.Math.Vector3(1,1,1),0,new Vector2(165,65),new Vector2(0,0),-1,"nopath",0,0,true,new Color(1,1,1,0),"nopath");
	public IRes_AnimeObject					LB_M_N_A_1								= new IRes_AnimeObject(new IRes.Math.Vector3(55,222,0),new IRes.Math.Vector3(0.85f,0.85f,0.85f),0f,"menu/data/anim/kyouka.bytes",new Color(1,1,1,1),15,1f,true);
	public IRes_AnimeObject					LB_SB_A_Anime							= new IRes_AnimeObject(new IRes.Math.Vector3(0, 0,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/kyouka2.bytes",new Color(1,1,1,1),9,1f,true);
	public IRes_AnimeObject					LB_SB_A_Setup_Base						= new IRes_AnimeObject(new IRes.Math.Vector3(156, 10,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/kyouka2.bytes",new Color(1,1,1,1),10,1f,true);
	public IRes_AnimeObject					LB_M_N_A_4								= new IRes_AnimeObject(new IRes.Math.Vector3(55,388,0),new IRes.Math.Vector3(0.85f,0.85f,0.85f),0f,"menu/data/anim/kyouka.bytes",new Color(1,1,1,1),15,1f,true);
	public IRes_AnimeObject					LB_M_N_A_3								= new IRes_AnimeObject(new IRes.Math.Vector3(269,222,0),new IRes.Math.Vector3(0.85f,0.85f,0.85f),0f,"menu/data/anim/kyouka.bytes",new Color(1,1,1,1),15,1f,true);
	public IRes_AnimeObject					LB_M_N_A_2								= new IRes_AnimeObject(new IRes.Math.Vector3(162,222,0),new IRes.Math.Vector3(0.85f,0.85f,0.85f),0f,"menu/data/anim/kyouka.bytes",new Color(1,1,1,1),15,1f,true);
	/// <summary>
	/// The four effect animations use GameParameter.button_effect_speed, play once after a press,
	/// and main calls reset on each when it ends so the next press starts from its first frame.
	/// </summary>
	public IRes_AnimeObject					LB_SB_A_effect							= new IRes_AnimeObject(new IRes.Math.Vector3(0, 10,0),new IRes.Math.Vector3(1.1f,1.05f,1),0,"menu/data/anim/kyouka2.bytes",new Color(1,1,1,1),18,GameParameter.button_effect_speed,true);
	public IRes_AnimeObject					LB_Run_Effect							= new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/kyouka2.bytes",new Color(1,1,1,1),22,GameParameter.button_effect_speed,true);
	public IRes_AnimeObject					LB_SB_A_Arrow							= new IRes_AnimeObject(new IRes.Math.Vector3(-10, 60,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/kyouka2.bytes",new Color(1,1,1,1),11,1f,true);
	public IRes_AnimeObject					LB_SorceBase_Arrow						= new IRes_AnimeObject(new IRes.Math.Vector3(80, 110,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/kyouka2.bytes",new Color(1,1,1,1),14,1f,true);
	public IRes_AnimeObject					LB_SorceBase_effect						= new IRes_AnimeObject(new IRes.Math.Vector3(0, 10,0),new IRes.Math.Vector3(1.1f,1.05f,1),0,"menu/data/anim/kyouka2.bytes",new Color(1,1,1,1),18,GameParameter.button_effect_speed,true);
	public IRes_AnimeObject					LB_SB_A_Setup_effect					= new IRes_AnimeObject(new IRes.Math.Vector3(200, 160,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/kyouka2.bytes",new Color(1,1,1,1),23,GameParameter.button_effect_speed,true);
	public IRes_Sprite						LB_SorceBase_MainS						= new IRes_Sprite(new IRes.Math.Vector3(10, 15,0),new IRes.Math.Vector3(1,1,1),0,string.Empty,140,200,Color.white,Vector2.zero,Vector2.zero,new Vector2(1,1),true);
	public IRes_Sprite						LB_SB_A_MainS							= new IRes_Sprite(new IRes.Math.Vector3(10, 15,0),new IRes.Math.Vector3(1,1,1),0,string.Empty,140,200,Color.white,Vector2.zero,Vector2.zero,new Vector2(1,1),true);
	public IRes_AnimeObject					D_Rare									= new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/rare2.bytes",new Color(1,1,1,1),0,1f,true);
	//--------------------------

	private int								m_tempCapital							= 0;	// 20140126　更新チェック
	//--------------------------
	private List<MaterialObj>				m_materialListObj						= new List<MaterialObj>();
	/// <summary>
	/// When non-empty, getGuidanceText returns it in place of the per-step text; RUN sets it while
	/// a dialog is open and the dialogs' close callbacks empty it again.
	/// </summary>
	private string							extraText								= string.Empty;				// 画面をタッチしてくださいの設定

	/// <summary>
	/// 超限界突破実行時の命令ｱﾆﾒ
	/// </summary>
	private bool							LB_Source_Flage							= false;
	/// <summary>
	/// Each of these flags marks a control whose press effect is still playing. main services them
	/// in a fixed order (run, item setup, base, entry, material slot) and returns early while one
	/// is set, so only one pending action advances per frame.
	/// </summary>
	private bool							LB_SB_A_Flage							= false;
	private bool							LB_SB_A_Setup_Flage						= false;
	private bool							LB_Run_Flage							= false;
	private bool							LB_material_Flage						= false;
	/// <summary>
	/// Tints for the run plate: EnableColor when the break can run, UnableColor otherwise; they are
	/// always set together with the run button's active state.
	/// </summary>
	private	SpriteAnimetion.Color			EnableColor								= new SpriteAnimetion.Color(1,1,1,1);
	private	SpriteAnimetion.Color			UnableColor								= new SpriteAnimetion.Color(64,64,64,255);
	/// <summary>
	/// 素材の選択IDの保存
	/// </summary>
	private List<List<string>>				m_materialCardId						= new List<List<string>>();
	/// <summary>
	/// "0" means no base card has been chosen; INIT, draw and the run checks compare against it,
	/// while a failed parameter handoff in main sets it to string.Empty.
	/// </summary>
	private string							m_mainCardId							= "0";
	/// <summary>
	/// Chooses which of the three base-object families, save-data lists and master tables are used;
	/// its int value is also passed to the overlays, to DataBaseLimitBreak.getMaterialList, and as
	/// the index into RUN's typeName array.
	/// </summary>
	private TAG								m_tag									= TAG.MS;
	/// <summary>
	/// The declaration order of STEP matters because main and draw compare steps with &lt;, &lt;=
	/// and &gt;=.
	/// </summary>
	public STEP								m_step									= STEP.INIT;

	/// <summary>
	/// 素材画像を描画する場所
	/// </summary>
	public Vector3[]						MaterialPos								= new Vector3[] {
																					   new Vector3(56,115,0),
																					   new Vector3(163,115,0),
																					   new Vector3(270,115,0),
																					   new Vector3(56,278,0),
																					   new Vector3(163,278,0),
																					   new Vector3(270,278,0),
																					   };

	/// <summary>
	/// 基礎情報を保存する変数
	/// </summary>
	private MSObject						m_M_baseCardObj							= null;
	/// <summary>
	/// The Before fields are snapshots taken in RUN's confirm callback before the request is sent;
	/// the animation object and Result use them to show the card before and after.
	/// </summary>
	private MSObject						m_M_baseCardObjBefore					= null;
	private CharaObject						m_C_baseCardObj							= null;
	private CharaObject						m_C_baseCardObjBefore					= null;
	private WSObject						m_W_baseCardObj							= null;
	private WSObject						m_W_baseCardObjBefore					= null;
	/// <summary>
	/// Zero means no boost item is selected; the value is the item master id that
	/// superLimitBreakCheck and the request read.
	/// </summary>
	private int								m_itemCardId							= 0;
	/// <summary>
	/// Index of the material slot last touched; the material-slot callback writes the chosen ids
	/// back through it, and SelectMainCard also passes that slot's list.
	/// </summary>
	private int								m_index									= 0;
	private ThumbnailObject					m_itemThumbnail							= null;
	/// <summary>
	/// Master id of the limit-break entry found by materialdata_search; createSuperLimitBreakThread
	/// sends it as the request id.
	/// </summary>
	private int								m_master_id								= 0;
	/// <summary>
	/// Non-null only from SAVEFILE until SHOWANIM sees isEnd; while set, draw renders nothing but
	/// this animation.
	/// </summary>
	private StrengtheningAnimObject			m_strengthen_animObj					= null;
	// スーパー限界突破ONのときに表示するレアを設定
	bool									isRare									= false;
	//--------------------------
    public IRes_TransAnimeObject inoutTrans;
    /// <summary>
    /// While true, main advances only inoutTrans and skips all input and step handling.
    /// </summary>
    public bool isreturn;
	/// <summary>
	/// Blocks any new press while an effect, dialog or request is in progress; each completion path
	/// sets it back to false.
	/// </summary>
	public bool waitanime;
	/// <summary>
	/// True while a network request is pending; main returns before the step switch, so no step
	/// logic or input runs until a callback clears it.
	/// </summary>
	private bool m_connect;

    /// <summary>
    /// Factory that pairs construction with init; the returned panel already has its master-data
    /// request queued.
    /// </summary>
    public static NewSuperLimitBreak CreateObj() {
        NewSuperLimitBreak PhoneObj = new NewSuperLimitBreak();
        PhoneObj.init();

        return PhoneObj;
    }

    /// <summary>
    /// Parents each widget to LimitBreak or to a button so positions compose through the chain, for
    /// example LB_SB_A_LV drawn relative to LB_SB_A_Button, which is itself relative to LimitBreak.
    /// </summary>
    public void init() {
        LB_Captial_t                .root = LimitBreak;
        LB_materiaBase              .root = LimitBreak;
        LB_SB_A_Name_t              .root = LB_SB_A_Button;
        LB_SB_A_Setup_Button        .root = LimitBreak;
        LB_SB_A_LV                  .root = LB_SB_A_Button;
        LB_SB_A_Button              .root = LimitBreak;
        LB_SorceBase_button         .root = LimitBreak;
        LB_M_N_A_6                  .root = LB_materiaBase;
        LB_M_N_A_5                  .root = LB_materiaBase;
        LB_Run_Anime                .root = LB_Run_Button;
        LB_SorceBase_Anime          .root = LB_SorceBase_button;
        LB_Run_Button               .root = LimitBreak;
        LB_M_N_A_1                  .root = LB_materiaBase;
        LB_SB_A_Anime               .root = LB_SB_A_Button;
        LB_SB_A_Setup_Base          .root = LB_SB_A_Button;
        LB_M_N_A_4                  .root = LB_materiaBase;
        LB_M_N_A_3                  .root = LB_materiaBase;
        LB_M_N_A_2                  .root = LB_materiaBase;
        LB_SB_A_effect              .root = LB_SB_A_Button;
        LB_Run_Effect               .root = LB_Run_Button;
        LB_SB_A_Arrow               .root = LB_SB_A_Button;
        LB_SorceBase_Arrow          .root = LB_SorceBase_button;
        LB_SorceBase_effect         .root = LB_SorceBase_button;
        LB_SB_A_Setup_effect        .root = LB_SB_A_Button;
        LB_SB_A_MainS               .root = LB_SB_A_Button;
        LB_SorceBase_MainS          .root = LB_SorceBase_button;
        D_Rare                      .root = LimitBreak;
        
        // Starts with the item-0 thumbnail so that draw in CONFORM always has an object even
        // before an item is chosen.
        m_itemThumbnail = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(0), false);
        m_itemThumbnail.setImageSize(70, 70);
        m_itemThumbnail.m_pos.Set(570, 164);

        // Builds the capital digits once up front; draw rebuilds them only when the capital
        // changes.
        Create_Capital();

        inoutTrans = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, LimitBreak, 0, new float[2] { 0, 36 }, new Vector3[2] { Vector3.zero, new Vector3(740, 0, 0) });
        
		// m_connect is raised here and in StartConnect, so main is already blocked in the same
		// frame the request is queued.
		m_connect = true;
		StartConnect();

		// Six placeholder entries keep m_materialCardId indexable by slot 0 to 5 before any base
		// card is chosen, matching the six MaterialPos slots.
		List <string> IDList = new List<string>(); // 空リスト
		m_materialCardId.Add(IDList);			   // 0	空リスト	
		m_materialCardId.Add(IDList);			   // 1	空リスト	
		m_materialCardId.Add(IDList);			   // 2	空リスト	
		m_materialCardId.Add(IDList);			   // 3	空リスト	
		m_materialCardId.Add(IDList);			   // 4	空リスト	
		m_materialCardId.Add(IDList);			   // 5	空リスト	

		// The run button starts disabled; only a successful isMaterial check in
		// materialdata_search or in the material callback enables it.
		LB_Run_Anime.anim.color = UnableColor;						// プレートを暗い色に
		LB_Run_Button.m_button.m_active = false;					// ボタンが押せないようにする
    }

	/// <summary>
	/// Runs once per frame. Base animations always advance; then the slide, network and step gates
	/// can end the frame early; otherwise a pending parameter handoff is applied, one pending
	/// effect is serviced, and finally new presses are read.
	/// </summary>
	public void main(IResInput input) {
		// These animations advance before the isreturn and m_connect gates, so the panel keeps
		// animating while it slides or waits on the network.
		LB_materiaBase				.main(null);		// プレート
		LB_SB_A_Anime				.main(null);		// 強化ベース
		LB_SB_A_Setup_Base			.main(null);		// 強化ベース
		LB_Run_Anime				.main(null);		// 実行ボタン
		LB_SorceBase_Anime			.main(null);		// エントリーボタン上のプレート
		LB_SorceBase_Arrow			.main(null);		// エントリーボタン上の「+」
		LB_SB_A_Arrow				.main(null);		// 強化ベースの「+」
        D_Rare                      .main(null);

        if (isreturn) {
            inoutTrans.update();
            return;
        }
		if (m_connect) {
			return;
		}

        // INIT, NOSELECTABLE, SAVEFILE and SHOWANIM return from inside the switch; SELECTMAIN
        // breaks out, and UNABLERUN, CONFORM and SHOWRESULT have no case and fall through to input
        // handling.
        switch (m_step)
		{
		// Entered at creation and again after Result: clears the slots and the cost text, then, if
		// a base card is still set, reloads its requirements, which moves m_step on to CONFORM or
		// UNABLERUN.
		case STEP.INIT:
			//--
			MenuScene.m_instance. on_menu = true;
			//--
			LB_Run_Anime.anim.color = UnableColor;					// プレートを暗い色に
			LB_Run_Button.m_button.m_active = false;				// ボタンが押せないようにする
			m_materialCardId.Clear();
			List <string> IDList = new List<string>();					// 空リスト
			m_materialCardId.Add(IDList);								// 0	空リスト	
			m_materialCardId.Add(IDList);								// 1	空リスト	
			m_materialCardId.Add(IDList);								// 2	空リスト	
			m_materialCardId.Add(IDList);								// 3	空リスト	
			m_materialCardId.Add(IDList);								// 4	空リスト	
			m_materialCardId.Add(IDList);								// 5	空リスト	

			LB_Captial_t.text                   = "0";
			if (m_mainCardId != "0") {
				materialdata_search();
			}
			return;
		case STEP.NOSELECTABLE:
			return;
		case STEP.SELECTMAIN:
			break;
		// Reached only from the request's success callback; applies the result to local save data
		// in one frame: build the animation, remove consumed cards, spend one boost item and the
		// capital, then switch to SHOWANIM.
		case STEP.SAVEFILE:
			// スーパー限界突破しようとしているカードのID格納
			List<int> materialIdList = new List<int>();
			// Collects one master id per filled slot for the animation, using only the first card
			// id in each list, so a slot holding three cards contributes one entry.
			for (var i = 0; i < m_materialCardId.Count; i++)
			{
				// A slot counts when its list is non-empty and its first entry is not "-1"; "-1"
				// entries act as empty placeholders throughout.
				if (m_materialCardId[i].Count > 0 && m_materialCardId[i][0] != "-1")
				{
					// キャラカード
					if (m_tag == TAG.MS)
					{
						materialIdList.Add(GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_materialCardId[i][0]).id);
					}
					// ヒーローカード
					else if (m_tag == TAG.CHAR)
					{
						materialIdList.Add(GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_materialCardId[i][0]).id);
					}
					// 戦艦カード
					else if (m_tag == TAG.WS)
					{
						materialIdList.Add(GlobalDatas.m_userdata.searchItemIDShipSaveData(m_materialCardId[i][0]).id);
					}
				}
			}
			// 演出オブジェクトを作成
			if (m_tag == TAG.MS)
			{
				m_strengthen_animObj = new UltraLimitBreakgAnimObject(m_M_baseCardObjBefore, m_M_baseCardObj, materialIdList.ToArray());
			}
			else if (m_tag == TAG.CHAR)
			{
				m_strengthen_animObj = new UltraLimitBreakgAnimObject(m_C_baseCardObjBefore, m_C_baseCardObj, materialIdList.ToArray());
			}
			else if (m_tag == TAG.WS)
			{
				m_strengthen_animObj = new UltraLimitBreakgAnimObject(m_W_baseCardObjBefore, m_W_baseCardObj, materialIdList.ToArray());
			}
			// Marks the animation as the super variant before its first main call in SHOWANIM.
			m_strengthen_animObj.setSuperLimitBreak(true);

			// 素材リストにあるキャラカードを削除
			for (var i = 0; i < m_materialCardId.Count; i++)
			{
				// Every non-"-1" id in every slot is unlocked and removed from the save list for
				// the current tag; a null search result leaves that list unchanged.
				for (var n = 0; n < m_materialCardId[i].Count; n++)
				{
					if (m_materialCardId[i][n] != "-1")
					{
						// キャラカード削除
						if (m_tag == TAG.MS)
						{					
							GlobalDatas.m_userdata.lock_release_ms(m_materialCardId[i][n]);
							// 高速処理
							UnitData unitData = GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_materialCardId[i][n]);
							if (unitData != null)
							{
								GlobalDatas.m_userdata.m_units.Remove(unitData);
							}
						}
						// ヒーローカード削除
						else if (m_tag == TAG.CHAR)
						{					
							GlobalDatas.m_userdata.lock_release_char(m_materialCardId[i][n]);
							// 高速処理
							CharData charData = GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_materialCardId[i][n]);
							if (charData != null)
							{
								GlobalDatas.m_userdata.m_chars.Remove(charData);
							}
						}
						// 戦艦カード削除
						else if (m_tag == TAG.WS)
						{					
							GlobalDatas.m_userdata.lock_release_ship(m_materialCardId[i][n]);
							// 高速処理
							ShipData shipData = GlobalDatas.m_userdata.searchItemIDShipSaveData(m_materialCardId[i][n]);
							if (shipData != null)
							{
								GlobalDatas.m_userdata.m_ships.Remove(shipData);
							}
						}
					}
				}
			}
			// Spends one unit of the boost item when it is still held; when the count reaches zero
			// the selection is cleared, so the next break starts with no item.
			if (m_itemCardId != 0 && GlobalDatas.m_userdata.searchItemIDItemSaveData(m_itemCardId).m_num > 0) {
				GlobalDatas.m_userdata.searchItemIDItemSaveData(m_itemCardId).m_num--;
				if (GlobalDatas.m_userdata.searchItemIDItemSaveData(m_itemCardId).m_num <= 0) {
					m_itemCardId = 0;
				}
			}
			// The same cost text that was shown and sent is subtracted here; for example "1,200"
			// becomes 1200.
			GlobalDatas.m_userdata.m_capital -= int.Parse(LB_Captial_t.text.Replace(",", string.Empty));
			// 素材のロックを解除
			for (int i = 0; i < m_materialCardId.Count; i++) {
				for (int j = 0; j < m_materialCardId[i].Count; j++) {
					if (m_materialCardId[i][j] != "-1")
					{
						GlobalDatas.m_userdata.lock_release_ms(m_materialCardId[i][j]);
					}
				}
			}
			//--
			MenuScene.m_instance.on_menu = false;
			//--
			m_step = STEP.SHOWANIM;
			return;
		// Plays the animation each frame; when it ends it is dropped so draw returns to the panel,
		// and Result opens the detail view and sets m_step to INIT.
		case STEP.SHOWANIM:
			// アニメを再生する
			if (m_strengthen_animObj != null)
			{
				m_strengthen_animObj.main(input);
				if (m_strengthen_animObj.isEnd())
				{
					m_strengthen_animObj = null;
					
					m_step = STEP.SHOWRESULT;
					waitanime = false;
					Result();
				}
			}
			return;
        }

		// スーパー限界突破で扱ってるカードの選択をinitする処理
 		if ((object)DevelopTopWindow.Parameters != null && DevelopTopWindow.Parameters.Count > 0)
		{
			// 超限界突破選択画面から破棄すると、スーパー限界突破の情報を更新
			try
			{
				// Parameters[0] is the card id and Parameters[1] is a 1-based tag; for example "2"
				// becomes (TAG)1, which is CHAR.
				m_mainCardId = DevelopTopWindow.Parameters[0];
				m_tag = (TAG)(int.Parse(DevelopTopWindow.Parameters[1]) - 1);
				
				// "0" in Parameters[1] maps to -1 and is rejected here; this throw, a failed parse
				// or a failing search all land in the catch, which falls back to an empty id and
				// TAG.MS.
				if (m_tag < 0)
				{
					throw new Exception("m_tag < 0");
				}
				
				materialdata_search();
			}
			catch (Exception)
			{
				m_mainCardId = string.Empty;
				m_tag = TAG.MS;
			}

			// Clearing the handoff makes it apply exactly once, whichever branch ran.
			DevelopTopWindow.Parameters = null;
			//--
		}

		// After the run effect ends, RUN opens the capital check or the confirmation dialog;
		// waitanime is cleared first, and RUN's confirm callback raises it again.
		if (LB_Run_Flage)
		{
			LB_Run_Effect.main(null);
			if (LB_Run_Effect.isEnd())
			{
				LB_Run_Flage = false;
				waitanime = false;
				LB_Run_Effect.reset();
				RUN();
			}
			return;
		}
		// After the setup effect ends, opens the item list with the current item id as the only
		// selectable entry; the callback runs later, when the overlay returns a choice.
		if (LB_SB_A_Setup_Flage)
		{
			LB_SB_A_Setup_effect.main(null);
			if (LB_SB_A_Setup_effect.isEnd())
			{
				LB_SB_A_Setup_Flage = false;
				waitanime = false;
				LB_SB_A_Setup_effect.reset();
				// 素材選択画面へ飛ばす
				List<int> selectableList = new List<int>();
				selectableList.Add(m_itemCardId);
				var audit = new ForceListObject_overlap(MenuScene.m_instance, 0,0,0,0,1, 6,-1, -1,0,null,false,false);
				audit.obj.setUpItemList(selectableList.ToArray(), 0);
				audit.obj.setCallBack((string id) => {
					// An id of "0" means no item: the thumbnail resets to the item-0 image and the
					// name is cleared.
					m_itemCardId = int.Parse(id);
					if (m_itemCardId == 0) {
						m_itemThumbnail = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(0), false);
						m_itemThumbnail.setImageSize(70, 70);
						m_itemThumbnail.m_pos.Set(570, 164);
						LB_SB_A_Name_t.text = string.Empty;
					} else {
						m_itemThumbnail = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(m_itemCardId), false);
						m_itemThumbnail.setImageSize(70, 70);
						m_itemThumbnail.m_pos.Set(570, 164);
						LB_SB_A_Name_t.text				= DataBaseItem.searchIDInfo(m_itemCardId).name;
						// Shrinks the name font width to what getStringSafeSize_Width returns for
						// this text, keeping the name within the size passed in.
						LB_SB_A_Name_t.font				= new Vector2(IRes2DManager.getStringSafeSize_Width(LB_SB_A_Name_t.text, 10, 130), 10);
						m_itemThumbnail.addNumIcon(GlobalDatas.m_userdata.searchItemIDItemSaveData(m_itemCardId).m_num);
					}
				});
				MenuScene.m_instance.addGGeneObject(audit);
			}
			return;
		} 
		// Both the base button and the entry button end in SelectMainCard; only their effect
		// animations differ.
		if (LB_SB_A_Flage)
		{
			LB_SB_A_effect.main(null);
			if (LB_SB_A_effect.isEnd())
			{
				LB_SB_A_Flage = false;
				waitanime = false;
				LB_SB_A_effect.reset();
				SelectMainCard();
			}
			return;
		}
		if (LB_Source_Flage)
		{
			LB_SorceBase_effect.main(null);
			if (LB_SorceBase_effect.isEnd())
			{
				waitanime = false;
				LB_Source_Flage = false;
				LB_SorceBase_effect.reset();
				SelectMainCard();
			}
			return;
		}
		// The touched slot's effect plays inside MaterialObj.main; once touchflage clears, the
		// material overlay for slot m_index opens with that slot's level, required count and
		// current ids.
		if (LB_material_Flage)
		{
			m_materialListObj[m_index].main(input);

			if (!m_materialListObj[m_index].touchflage) {
				waitanime = false;
				LB_material_Flage = false;
				// 素材選択画面へ飛ばす
				SuperLimitBreakObject_overlap suikomi = new SuperLimitBreakObject_overlap(MenuScene.m_instance, 1, (int)m_tag, m_materialListObj[m_index].m_id,
					m_mainCardId,
					m_materialCardId[m_index],
					m_materialListObj[m_index].m_level, m_materialListObj[m_index].m_num_max,
					(int)m_tag, false);
				// The overlay returns the full id list for the slot; it replaces the slot, updates
				// the displayed count, and re-runs isMaterial, which also refreshes the slot
				// highlights and isRare.
				suikomi.obj.setCBMaterialCard((List<string> idlist) => {
					// 終了後の処理
					m_materialCardId[m_index] = idlist;

					m_materialListObj[m_index].m_num = getMaterialSelectNum(m_index);

					if(m_mainCardId != "0" && isMaterial()){
						LB_Run_Anime.anim.color = EnableColor;					// プレートを明るい色にする
						LB_Run_Button.m_button.m_active = true;					// ボタンが押せるようにする
						m_step = STEP.CONFORM;
					}
					else{
						LB_Run_Anime.anim.color = UnableColor;					// プレートを暗い色にする
						LB_Run_Button.m_button.m_active = false;				// ボタンが押せないようにする
						m_step = STEP.UNABLERUN;
					}
				});
				MenuScene.m_instance.addGGeneObject(suikomi);
            }
			return;
        }

		// 「超限界突破」を押したときの処理
		if (LB_Run_Button.isTouchUp(input) && !waitanime)
		{
			// Every press handler checks !waitanime, so after one press sets it, the later
			// handlers in the same frame do nothing.
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4),0);
			LB_Run_Flage = true;
			waitanime = true;
		}
		// 「スーパー限界突破強化素材」を押したときの処理
		if (LB_SB_A_Setup_Button.isTouchUp(input) && !waitanime && m_step >= STEP.CONFORM)
		{
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4),0);
			LB_SB_A_Setup_Flage = true;
			waitanime = true;
		}
		// 「スーパー限界突破ベース」を押したときの処理
		if (LB_SB_A_Button.isTouchUp(input) && !waitanime && m_step >= STEP.CONFORM)
		{
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1),0);
			LB_SB_A_Flage = true;
			waitanime = true;
		}
		// エントリーボタンを押したときの処理
		if (LB_SorceBase_button.isTouchUp(input) && !waitanime && m_step >= STEP.SELECTMAIN && m_step != STEP.CONFORM)
		{
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1),0);
			LB_Source_Flage = true;
			waitanime = true;
		}

		//--

		for (int i = 0; i < m_materialListObj.Count; i++)
		{
			// Each slot's main runs every frame and also reports a touch-up; the first slot
			// touched while nothing is pending becomes m_index and starts its effect.
			if (m_materialListObj[i].main(input) && !waitanime)
			{
				m_index = i;
				m_materialListObj[i].settouchflage();
				LB_material_Flage = true;
				waitanime = true;
			}
		}
        //--
    }

    /// <summary>
    /// Draws the panel for the current step; while the result animation exists it replaces the
    /// whole panel.
    /// </summary>
    public void draw() {
		if (m_strengthen_animObj != null)
		{
			m_strengthen_animObj.draw();
			return;
		}

		LB_materiaBase              .draw();
		LB_Run_Anime                .draw();
		// Material slots are not parented to LimitBreak, so its pos is passed in to follow the
		// slide.
		foreach (MaterialObj maId in m_materialListObj) {
			maId.draw(LimitBreak.pos);
		}

		// 20140603	所持ｷｬﾋﾟﾀﾙ
		if (m_tempCapital != GlobalDatas.m_userdata.m_capital) {
			// Rebuilds the digits when the capital changed elsewhere, such as after SAVEFILE
			// subtracts the cost.
			Create_Capital();
		}
		if (DE_Capital_Anime != null) {
			foreach (IRes_AnimeObject val in DE_Capital_Anime) {
				// The digit animations are advanced here in draw rather than in main.
				val.main(null);
				val.draw();
			}
		}

		// ベース選択プレート
		if (m_step < STEP.CONFORM)
		{
			// The base plate shows only before CONFORM, and its "+" arrow only while no base card
			// is set.
			LB_SorceBase_Anime          .draw();
			if (m_mainCardId == "0") {
				LB_SorceBase_Arrow          .draw();
			}
		}

        switch (m_step)
		{
		case STEP.NOSELECTABLE:
			// NOSELECTABLE covers the panel area, 700 by 392 at (10,52) from the panel origin,
			// since no owned card has a limit-break entry.
			IRes2DManager.drawSprite(string.Empty,0,0,700,392,0,IRes.Math.Matrix44.createTranslate(LimitBreak.pos.x + 10,LimitBreak.pos.y + 52,0),0,0,0,0.5f,0,0,1,1);
			break;
		case STEP.UNABLERUN:
			LB_SorceBase_MainS          .draw();
			LB_SB_A_Arrow               .draw();
			break;
		case STEP.CONFORM:
 			LB_SB_A_LV                  .draw();
 			LB_SB_A_Name_t              .draw();
			LB_SB_A_Anime               .draw();
			LB_SB_A_Setup_Base          .draw();
			LB_SB_A_MainS               .draw();
			LB_SB_A_Arrow               .draw();
			// The thumbnail has no root, so while the panel slides its position is rebuilt from
			// LimitBreak.pos each frame.
			if (isreturn) {
				m_itemThumbnail.m_pos.Set(570 + LimitBreak.pos.x, 164 + LimitBreak.pos.y);
			}
			m_itemThumbnail.draw();
			m_itemThumbnail.drawIcon();
			break;
		}

		// The cost text is dimmed to half alpha in INIT and NOSELECTABLE and drawn in full white
		// from SELECTMAIN on.
		if (m_step <= STEP.NOSELECTABLE) {
			LB_Captial_t                .setColor(0, 0, 0, 0.5f);
		}
		else {
			LB_Captial_t                .setColor(1, 1, 1, 1);
		}
		LB_Captial_t                .draw();

		if (LB_SB_A_Setup_Flage)
		{
			LB_SB_A_Setup_effect        .draw();
		}
		if (LB_SB_A_Flage)
		{
			LB_SB_A_effect              .draw();
		}
        if (LB_Source_Flage)
        {
			LB_SorceBase_effect         .draw();
        }
        if (LB_Run_Flage)
       	{
			LB_Run_Effect               .draw();
        }

		if (isRare) {
			D_Rare                      .draw();
		}
    }

    /// <summary>
    /// An override text takes priority, then the CONFORM and UNABLERUN texts; every other step
    /// falls back to the general explanation.
    /// </summary>
    public string getGuidanceText() {
		if (!string.IsNullOrEmpty(extraText))
		{
			return extraText;
		}
		switch (m_step)
		{
            case STEP.CONFORM:
                return "超限界突破素材を設定すると「大成功」の確率がアップします｡よろしければ[超限界突破]を選択してください｡";
			case STEP.UNABLERUN:
				return "超限界突破を行う為の条件、「必要枚数」及び「必要Lv」を満たしてください｡";
            default:
                return "強化するカードと必要な素材カードを所持している場合､超限界突破が行えます｡使用した素材は無くなりますのでご注意ください｡編成中の素材は選択する事はできません。";
		}
	}

    /// <summary>
    /// Splits the capital into sprites, right to left. Digits use frame 30 plus the digit and
    /// commas use frame 40; each digit steps 13 left, and each comma first shifts 2 right and then
    /// steps 11 left.
    /// </summary>
    private void Create_Capital()
    {
		DE_Capital_Anime = null;
		m_tempCapital = GlobalDatas.m_userdata.m_capital;
		// The capital is formatted with comma group separators, no symbol and no decimals, so
		// 1234567 becomes "1,234,567" (9 characters, 9 sprites).
		string cashe = m_tempCapital.ToString("#,0", CultureInfo.InvariantCulture);
		DE_Capital_Anime = new IRes_AnimeObject[cashe.Length];
        int vec = 600;
        // Example with "1,234,567": '7' at 600, '6' at 587, '5' at 574, then the comma goes to
        // 561+2=563, and '4' lands at 552.
        for (var i = cashe.Length - 1; i >= 0; i--) {
			if (cashe[i].ToString() == ",") {
                vec = vec + 2;
            }
			DE_Capital_Anime[i] = new IRes_AnimeObject(new IRes.Math.Vector3(vec, 30, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/kyouka2.bytes", new Color(1, 1, 1, 1), cashe[i].ToString() == "," ? 40 : 30 + int.Parse(cashe[i].ToString()), 1f, true);
			DE_Capital_Anime[i].root = LimitBreak;
			vec = vec - (cashe[i].ToString() == "," ? 11 : 13);
        }
    }

	/// <summary>
	/// Opens the base-card selector for the current tag; the chosen tag and id are applied only
	/// when the callback returns.
	/// </summary>
	private void SelectMainCard()
	{
		// 超限界突破選択画面に飛ばす
		var SBD = new SuperLimitBreakObject_overlap(MenuScene.m_instance,0,(int)m_tag,0,
			m_mainCardId, m_materialCardId[m_index], 0, 0, -1, false);
		SBD.obj.setCBBaseCard((int tag, string id) => {
			// "-1" means the selector was closed without a choice, so the current base, tag and
			// slots are kept.
			if (id != "-1") {
				m_tag = (TAG)tag; 
				m_mainCardId = id;
				materialdata_search();
			}
		});
		MenuScene.m_instance.addGGeneObject(SBD);

	}

	//mainに表示する素材などの変数
	public void materialdata_search(){
		// 値を初期化
		m_M_baseCardObj = m_M_baseCardObjBefore			= null;
		m_C_baseCardObj = m_C_baseCardObjBefore			= null;
		m_W_baseCardObj = m_W_baseCardObjBefore			= null;
		int limit_level									= 0;	// 強化限界レベル

		//ベーステキスト描画
		switch (m_tag)
		{
		case TAG.MS:
			m_M_baseCardObj = MSObject.createObject(m_mainCardId);
            // The cap shown after the slash comes from the card's rarity and current level cap.
            limit_level = GameParameter.getLimitLevel(m_M_baseCardObj.getRarity(), m_M_baseCardObj.getLevelcap());
			LB_SB_A_MainS.path	=	GameParameter.createUnitCardPath(m_M_baseCardObj.getID());
			LB_SorceBase_MainS.path = GameParameter.createUnitCardPath(m_M_baseCardObj.getID());
			LB_SB_A_LV.text = string.Format("Lv:{0}/{1}",GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_mainCardId).level,limit_level);

			break;
		case TAG.CHAR:
			m_C_baseCardObj	= CharaObject.createObject(m_mainCardId);
            limit_level = GameParameter.getLimitLevel(m_C_baseCardObj.getRarity(), m_C_baseCardObj.getLevelcap());
			LB_SB_A_MainS.path	=	GameParameter.createCharaCardPath(m_C_baseCardObj.getID());
			LB_SorceBase_MainS.path = GameParameter.createCharaCardPath(m_C_baseCardObj.getID());
			LB_SB_A_LV.text = string.Format("Lv:{0}/{1}",GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_mainCardId).level,limit_level);
			break;
		case TAG.WS:
			m_W_baseCardObj = WSObject.createObject(m_mainCardId);
            limit_level = GameParameter.getLimitLevel(m_W_baseCardObj.getRarity(), m_W_baseCardObj.getLevelcap());
			LB_SB_A_MainS.path	=	GameParameter.createShipCardPath(m_W_baseCardObj.getID());
			LB_SorceBase_MainS.path = GameParameter.createShipCardPath(m_W_baseCardObj.getID());
			LB_SB_A_LV.text = string.Format("Lv:{0}/{1}",GlobalDatas.m_userdata.searchItemIDShipSaveData(m_mainCardId).level,limit_level);
			break;
		}

		// 素材プレートの描画
		DataBaseLimitBreak.LimitBreakInfo info = null;
        // 限界突破データを探す
		if (m_tag == TAG.MS)
		{
			// The first argument selects the table (0 for MS, 1 for CHAR, 2 for WS, as in
			// ishavecard), and the key is the id stored in the card's save data.
			info = DataBaseLimitBreak.searchInfo(0, GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_mainCardId).id);
		}
		if (m_tag == TAG.CHAR)
		{
			info = DataBaseLimitBreak.searchInfo(1, GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_mainCardId).id);
		}
		if (m_tag == TAG.WS)
		{
			info = DataBaseLimitBreak.searchInfo(2, GlobalDatas.m_userdata.searchItemIDShipSaveData(m_mainCardId).id);
		}
		// 素材プレートの描画
		
		m_materialListObj.Clear();
		
		// Slots with a zero master id are skipped and the rest are compacted; MaterialPos is
		// indexed by the current count, so ids [A,0,B] put A in position 0 and B in position 1.
		if (info != null) {
			// 選択した超限界突破データの中から必要な素材系かを考え描画していく
			// 存在してたら描画をする
			// masterIDがなければ描画しない	id_list[0] ~ id_list[5]
			if (info.m_id_list[0] != 0) {
				// リターンしたデータを各変数に代入し描画処理に渡すようにする
				m_materialListObj.Add(MaterialObj.create(MaterialPos[m_materialListObj.Count],info.m_id_list[0], info.m_lv_list[0], info.m_num_list[0], isRare_obj(info.m_id_list[0])));
			}
			if (info.m_id_list[1] != 0) {
				// リターンしたデータを各変数に代入し描画処理に渡すようにする
				m_materialListObj.Add(MaterialObj.create(MaterialPos[m_materialListObj.Count],info.m_id_list[1], info.m_lv_list[1], info.m_num_list[1], isRare_obj(info.m_id_list[1])));
			}
			if (info.m_id_list[2] != 0) {
				// リターンしたデータを各変数に代入し描画処理に渡すようにする
				m_materialListObj.Add(MaterialObj.create(MaterialPos[m_materialListObj.Count],info.m_id_list[2], info.m_lv_list[2], info.m_num_list[2], isRare_obj(info.m_id_list[2])));
			}
			if (info.m_id_list[3] != 0) {
				// リターンしたデータを各変数に代入し描画処理に渡すようにする
				m_materialListObj.Add(MaterialObj.create(MaterialPos[m_materialListObj.Count],info.m_id_list[3], info.m_lv_list[3], info.m_num_list[3], isRare_obj(info.m_id_list[3])));
			}
			if (info.m_id_list[4] != 0) {
				// リターンしたデータを各変数に代入し描画処理に渡すようにする
				m_materialListObj.Add(MaterialObj.create(MaterialPos[m_materialListObj.Count],info.m_id_list[4], info.m_lv_list[4], info.m_num_list[4], isRare_obj(info.m_id_list[4])));
			}
			if (info.m_id_list[5] != 0) {
				// リターンしたデータを各変数に代入し描画処理に渡すようにする
				m_materialListObj.Add(MaterialObj.create(MaterialPos[m_materialListObj.Count],info.m_id_list[5], info.m_lv_list[5], info.m_num_list[5], isRare_obj(info.m_id_list[5])));
			}
		}

		// Empties the existing slot lists before refilling them, so ids from the previous base do
		// not carry over.
		for (var x = 0; x < m_materialCardId.Count; x++)
		{
			m_materialCardId[x].Clear();
		}
		// Uses the same compaction as the slot objects above, so m_materialCardId[k] always
		// belongs to m_materialListObj[k].
		int slot = 0;
		if (info.m_id_list[0] != 0) {
			// getMaterialList supplies a starting selection of owned cards for this requirement,
			// so a slot can be full without opening the overlay.
			m_materialCardId[slot++] = DataBaseLimitBreak.getMaterialList((int)m_tag, m_mainCardId, info.m_id_list[0],  info.m_lv_list[0], info.m_num_list[0]);
		}
		if (info.m_id_list[1] != 0) {
			m_materialCardId[slot++] = DataBaseLimitBreak.getMaterialList((int)m_tag, m_mainCardId, info.m_id_list[1],  info.m_lv_list[1], info.m_num_list[1]);
		}
		if (info.m_id_list[2] != 0) {
			m_materialCardId[slot++] = DataBaseLimitBreak.getMaterialList((int)m_tag, m_mainCardId, info.m_id_list[2],  info.m_lv_list[2], info.m_num_list[2]);
		}
		if (info.m_id_list[3] != 0) {
			m_materialCardId[slot++] = DataBaseLimitBreak.getMaterialList((int)m_tag, m_mainCardId, info.m_id_list[3],  info.m_lv_list[3], info.m_num_list[3]);
		}
		if (info.m_id_list[4] != 0) {
			m_materialCardId[slot++] = DataBaseLimitBreak.getMaterialList((int)m_tag, m_mainCardId, info.m_id_list[4],  info.m_lv_list[4], info.m_num_list[4]);
		}
		if (info.m_id_list[5] != 0) {
			m_materialCardId[slot++] = DataBaseLimitBreak.getMaterialList((int)m_tag, m_mainCardId, info.m_id_list[5],  info.m_lv_list[5], info.m_num_list[5]);
		}

		// Counts ignore "-1" entries, so the "n/max" labels match what isMaterial compares.
		for (var i = 0; i < m_materialListObj.Count; i++) {
			m_materialListObj[i].m_num = getMaterialSelectNum(i);
		}
		// Written on every search, so the id sent by the request always matches the base currently
		// shown.
		m_master_id							= info.m_id;			// usesetでマスターIDを使用するので
		// The cost uses the same grouped format as the capital display, and is parsed back later.
		LB_Captial_t.text                   = info.m_capital.ToString("#,0", CultureInfo.InvariantCulture);
		
		//ボタン処理
		if(m_mainCardId != "0" && isMaterial()){
			//メインのカードが選択されており、素材が足りていれば
			LB_Run_Button.m_button.m_active = true;					// ボタンが押せるようにする
			LB_Run_Anime.anim.color = EnableColor;					// プレートを明るい色にする
			m_step = STEP.CONFORM;
		}
		else{
			//メインのカード選択されていない || 素材不足
			LB_Run_Button.m_button.m_active = false;				// ボタンが押せないようにする
			LB_Run_Anime.anim.color = UnableColor;					// プレートを暗い色にする
			m_step = STEP.UNABLERUN;
		}
		
		// Rebuilds the thumbnail so its count icon shows the current number held of the selected
		// item.
		if (m_itemCardId != 0) {
			m_itemThumbnail = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(m_itemCardId), false);
			LB_SB_A_Name_t.text = DataBaseItem.searchIDInfo(m_itemCardId).name;
			m_itemThumbnail.addNumIcon(GlobalDatas.m_userdata.searchItemIDItemSaveData(m_itemCardId).m_num);
		} else {
			m_itemThumbnail = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(0), false);
			LB_SB_A_Name_t.text = string.Empty;
		}
		m_itemThumbnail.setImageSize(70, 70);
		m_itemThumbnail.m_pos.Set(570, 164);
	}

	/// <summary>
	/// 超限界突破後の詳細画面を表示する
	/// </summary>
	private void Result()
	{
		// Opens the detail view for the upgraded card with the pre-break snapshot for comparison,
		// then sets INIT so main reloads the requirements for the same base.
		switch (m_tag)
		{
		case TAG.MS:
			var MSScene = new DetaileTest3_ID(Vector3.zero + new Vector3(0, 0, -5),DetaileObject3.START.SLIDE_DOWN,DetaileObject3.DATATYPE.INDEX_UNIT,
				m_M_baseCardObj.getSeverItemID(), DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END, null, null, null
				, 0, 0, 0, 0, true, true, true);
			MSScene.setBeforeObjMS(m_M_baseCardObjBefore);
			MenuScene.m_instance.addGGeneObject(MSScene);
			break;
		case TAG.CHAR:
			var CharScene = new DetaileTest3_ID(Vector3.zero + new Vector3(0, 0, -5),DetaileObject3.START.SLIDE_DOWN,DetaileObject3.DATATYPE.INDEX_CHARA,
				m_C_baseCardObj.getSeverItemID(), DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END, null, null, null
				, 0, 0, 0, 0, true, true, true);
			CharScene.setBeforeObjChara(m_C_baseCardObjBefore);
			MenuScene.m_instance.addGGeneObject(CharScene);
			break;
		case TAG.WS:
			var WSScene = new DetaileTest3_ID(Vector3.zero + new Vector3(0, 0, -5),DetaileObject3.START.SLIDE_DOWN,DetaileObject3.DATATYPE.INDEX_WARSHIP,
				m_W_baseCardObj.getSeverItemID(), DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END, null, null, null
				, 0, 0, 0, 0, true, true, true);
			WSScene.setBeforeObjWS(m_W_baseCardObjBefore);
			MenuScene.m_instance.addGGeneObject(WSScene);
			break;
		}
		m_step = STEP.INIT;
	}
	/// <summary>
	/// 素材がレア(5以上)かどうかを返す
	/// </summary>
	private bool isRare_obj(int id)
	{
        // Builds a temporary level-1 object from the master id only to read its rarity; 5 or more
        // counts as rare.
        switch (m_tag)
        {
        	case TAG.MS:
				MSObject unitinfo = MSObject.createObjectNoSave(id, 1, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT);
				return (unitinfo.getRarity() >= 5);
        	case TAG.CHAR:
				CharaObject charinfo = CharaObject.createObjectNoSave(id);
				return (charinfo.getRarity() >= 5);
        	case TAG.WS:
				WSObject wsinfo = WSObject.createObjectNoSave(id, 1, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT);
				return (wsinfo.getRarity() >= 5);
            default :
                return false;
        }
    }

	/// <summary>
	/// 各素材が現在入っている枚数を返す
	/// </summary>
	/// <param name="index">m_materialCardId内の添字</param>
	/// <returns>-1の無駄なIDを除く枚数</returns>
	public int getMaterialSelectNum(int index)
	{
		// An index beyond the list, as with more slot objects than lists, counts as zero cards.
		if (index >= m_materialCardId.Count)
		{
			return 0;
		}

		int num = 0;
		for (int n = 0; n < m_materialCardId[index].Count; n++)
		{
			if (m_materialCardId[index][n] != "-1")
			{
				num ++;
			}
		}

		return num;
	}
	/// <summary>
	/// 各素材が必要枚数分だけ入っているかを返す
	/// </summary>
// 実行するコードがあるので、ブール値返すだけにならない
	public bool isMaterial()
	{
		// Starts true and only ever clears; isRare is reset first so it reflects only the slots
		// that are currently full.
		bool result = true;
		isRare = false;
		
		// 強化ベースが、限界突破済みカード !ではないとき || 強化ベースが限界突破可能 && !限界突破済み
		if (m_tag == TAG.MS)
		{
			// The base passes when its limit-break status is 3, or when the status is 2 and its
			// level has reached the limit level for its rarity and cap.
			if (GameParameter.getLimitBreakStatus(m_M_baseCardObj.getRarity(), m_M_baseCardObj.getLevelcap()) == 3 ||
				(GameParameter.getLimitBreakStatus(m_M_baseCardObj.getRarity(), m_M_baseCardObj.getLevelcap()) == 2 && m_M_baseCardObj.getLevel() >= GameParameter.getLimitLevel(m_M_baseCardObj.getRarity(), m_M_baseCardObj.getLevelcap())))
			{
				;
			}
			else
			{
				result = false;
			}
		}
		else if (m_tag == TAG.CHAR)
		{
			if (GameParameter.getLimitBreakStatus(m_C_baseCardObj.getRarity(), m_C_baseCardObj.getLevelcap()) == 3 ||
				(GameParameter.getLimitBreakStatus(m_C_baseCardObj.getRarity(), m_C_baseCardObj.getLevelcap()) == 2 && m_C_baseCardObj.getLevel() >= GameParameter.getLimitLevel(m_C_baseCardObj.getRarity(), m_C_baseCardObj.getLevelcap())))
			{
				;
			}
			else
			{
				result = false;
			}
		}
		else if (m_tag == TAG.WS)
		{
			if (GameParameter.getLimitBreakStatus(m_W_baseCardObj.getRarity(), m_W_baseCardObj.getLevelcap()) == 3 ||
				(GameParameter.getLimitBreakStatus(m_W_baseCardObj.getRarity(), m_W_baseCardObj.getLevelcap()) == 2 && m_W_baseCardObj.getLevel() >= GameParameter.getLimitLevel(m_W_baseCardObj.getRarity(), m_W_baseCardObj.getLevelcap())))
			{
				;
			}
			else
			{
				result = false;
			}
		}
		
		// A slot is lit when its selected count reaches m_num_max; for example 2 of 3 stays dark
		// and fails the check. isRare becomes true when any lit slot needs a rare material.
		for (int i = 0; i < m_materialListObj.Count; i++)
		{
			if (m_materialListObj[i].m_num_max <= getMaterialSelectNum(i))
            {
				// 光りポイント
				m_materialListObj[i].m_light = true;
				// レアがまだ無ければ設定
				if (!isRare) {
					isRare = m_materialListObj[i].m_isRare;
				}
			}
			else
			{
				// 光りポイント
				m_materialListObj[i].m_light = false;
				result = false;
			}
		}
		return result;
	}
	/// <summary>
	/// 超限界突破するカードがあるかどうか
	/// </summary>
	/// <returns><c>true</c>、超限界突破可能<c>false</c>無理</returns>
	public bool ishavecard()
	{
		// Scans units, then characters, then ships, and returns at the first owned card whose
		// master id has a limit-break entry; an empty table for a type skips that type.
		for (int i = 0; i < GlobalDatas.m_userdata.m_units.Count; i++)
		{
			if (GlobalDatas.m_userdata.m_units[i].id != 0 && DataBaseLimitBreak.m_limitBreakInfoListMS.Count != 0)
			{
				MSObject m_info = MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id);
				if (DataBaseLimitBreak.searchInfo(0, m_info.getID()) != null)
				{
					return true;
				}
			}
		}
		
		for (int i = 0; i < GlobalDatas.m_userdata.m_chars.Count; i++)
		{
			if (GlobalDatas.m_userdata.m_chars[i].id != 0 && DataBaseLimitBreak.m_limitBreakInfoListCHAR.Count != 0)
			{
				CharaObject m_info = CharaObject.createObject(GlobalDatas.m_userdata.m_chars[i].item_id);
				if (DataBaseLimitBreak.searchInfo(1, m_info.getID()) != null)
				{
					return true;
				}
			}
		}
		
		for (int i = 0; i < GlobalDatas.m_userdata.m_ships.Count; i++)
		{
			if (GlobalDatas.m_userdata.m_ships[i].id != 0 && DataBaseLimitBreak.m_limitBreakInfoListSHIP.Count != 0)
			{
				WSObject m_info = WSObject.createObject(GlobalDatas.m_userdata.m_ships[i].item_id);
				if (DataBaseLimitBreak.searchInfo(2, m_info.getID()) != null)
				{
					return true;
				}
			}
		}	

		return false;
	}

	//強化実行系
	public void RUN()
	{
		// キャピタルが足りているかどうか
		if ( GlobalDatas.m_userdata.m_capital - int.Parse(LB_Captial_t.text.Replace(",",string.Empty)) < 0)
		{
			// Example: with 500 capital and cost "1,200", 500 - 1200 = -700, so only the shortage
			// dialog opens and nothing is sent.
			extraText = "画面をタッチしてください。";

			IResFontSystem.IResStringData[] stringDatas		= new IResFontSystem.IResStringData[1] {
				GameParameter.T("CAPITALが不足しています。",1,Color.white)};

			CautionObjectOk.createAddObject(() => { extraText = string.Empty;}, stringDatas);
			return;
		}

		IResFontSystem.IResStringData[] stringData		= null;
		// Indexed by (int)m_tag, so its order must follow TAG: MS, CHAR, WS.
		string[] typeName								= {"MS", "キャラクター", "戦艦"};
		// A rare material adds a red warning header above the same confirmation and
		// before-and-after capital lines.
		if(isRare){
			stringData									= new IResFontSystem.IResStringData[8] {
				GameParameter.T("※※注意※※",1, Color.red),
				GameParameter.T("\nSRARE以上を選択中です。",1, Color.red),
				GameParameter.T("\n超限界突破素材は無くなります。",1, Color.white),
				GameParameter.T("\n" + typeName[(int)m_tag] + "を超限界突破しますか？",1, Color.white),
				GameParameter.T("\n所持CAPITAL：",1, Color.white),
				GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(), 1, Color.yellow),
				GameParameter.T(" ⇒ ",1, Color.white),
				GameParameter.T((GlobalDatas.m_userdata.m_capital - int.Parse(LB_Captial_t.text.Replace(",",string.Empty))).ToString(), 1, Color.red)};
		}else{
			stringData									= new IResFontSystem.IResStringData[5] {
				GameParameter.T(typeName[(int)m_tag] + "を超限界突破しますか？",1, Color.white),
				GameParameter.T("\n所持CAPITAL：",1, Color.white),
				GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(), 1, Color.yellow),
				GameParameter.T(" ⇒ ",1, Color.white),
				GameParameter.T((GlobalDatas.m_userdata.m_capital - int.Parse(LB_Captial_t.text.Replace(",",string.Empty))).ToString(), 1, Color.red)};
		}

		// On confirm, snapshots the base from its server item id and detaches the copy with noLink
		// so later level-cap changes stay out of the before view, then saves; cancel only clears
		// the override text.
		CautionObjectOk2.createAddObject(() => { 
			// ｺﾋﾟｰﾃﾞｰﾀ保存
			if (m_tag == TAG.MS)
			{
				m_M_baseCardObjBefore = MSObject.createObject(m_M_baseCardObj.getSeverItemID());
				m_M_baseCardObjBefore.noLink();
			}
			if (m_tag == TAG.CHAR)
			{
				m_C_baseCardObjBefore = CharaObject.createObject(m_C_baseCardObj.getSeverItemID());
				m_C_baseCardObjBefore.noLink();
			}
			if (m_tag == TAG.WS)
			{
				m_W_baseCardObjBefore = WSObject.createObject(m_W_baseCardObj.getSeverItemID());
				m_W_baseCardObjBefore.noLink();
			}
			waitanime = true;
			endSave();
		}, () => {extraText = string.Empty;}, stringData, 0, 0, 0, true);
	}
	
	/// <summary>
	/// 大成功判定
	/// </summary>
	public int superLimitBreakCheck()
	{
		// result が 1:成功	2:大成功
		int result = 1;
		// Returns 1 for success or 2 for great success. The base rate is 10, and the boost item
		// adds to it: 80001133 gives 70, and 80001135 gives 110, which reaches 100 and skips the
		// roll.
		float rate = 0;
		
		// 大成功判定
		rate = 10;	// 基本確率は10%
		
		if (m_itemCardId == 80001132)
		{
			rate += 30;
		}
		else if (m_itemCardId == 80001133)
		{
			rate += 60;
		}
		else if (m_itemCardId == 80001134)
		{
			rate += 80;
		}
		else if (m_itemCardId == 80001135)
		{
			rate += 100;
		}
		
		// 確率が100%以上のときは大成功処理を飛ばす
		if (rate >= 100)
		{
			result = 2;
		}
		else if(IRes.Math.Common.CEILING(rate) >= (GameParameter.getRandum(100)+1))
		{
			result = 2;
		}
		return result;
	}

	/// <summary>
	/// 超限界突破の保存
	/// </summary>
	private void endSave()
	{
		// In the local branch the level cap rises by 1 or 2 at once and m_step stays unchanged;
		// only the network branch reaches SAVEFILE, through its success callback.
		if (NetworkSetting.IS_DUMMY_CONNECT_SUPERLIMITBREAK)
		{
			int result = superLimitBreakCheck();
			if (m_tag == TAG.MS && m_M_baseCardObj != null)
			{
				m_M_baseCardObj.setLevelcap((byte)(m_M_baseCardObj.getLevelcap() + result));
			}
			else if (m_tag == TAG.CHAR && m_C_baseCardObj != null)
			{
				m_C_baseCardObj.setLevelcap((byte)(m_C_baseCardObj.getLevelcap() + result));
			}
			else if (m_tag == TAG.WS && m_W_baseCardObj != null)
			{
				m_W_baseCardObj.setLevelcap((byte)(m_W_baseCardObj.getLevelcap() + result));
			}
		}
		else
		{
			m_connect = true;
			// m_connect blocks main until one of the request's callbacks clears it.
			MenuScene.m_instance.connectStart(createSuperLimitBreakThread(NetworkSetting.IS_DUMMY_CONNECT_SUPERLIMITBREAK));
		}
	}

	/* ================================================================================
	 * 超限界突破マスターデータ読み込み
	 * ================================================================================ */
	private void StartConnect()
	{
		// Sets m_connect before queuing so that no step logic runs until the master data is ready.
		m_connect = true;
        MenuScene.m_instance.connectStart(createLoadMasterDataThread(NetworkSetting.IS_DUMMY_CONNECT_SUPERLIMITBREAK));
    }

	/// <summary>
	/// 超限界突破マスターデータ読み込み
	/// </summary>
	private NetworkThreadObject createLoadMasterDataThread(bool dummy = true)
    {
		// The request builder checks the local master version first: when no reload is needed it
		// sets the step from ishavecard, clears m_connect and returns null, so no request is
		// built.
		return new NetworkThreadObject(
		() => {
			if(!DataBaseManager.isLoad_Master(LocalSaveData.master_version,DataBaseManager.DB_TYPE.LIMITBREAK_DB))
			{
				if(ishavecard())
				{
					m_step = STEP.SELECTMAIN;
				}
				else
				{
					m_step = STEP.NOSELECTABLE;
				}
				m_connect = false;
				return null;
			}

			var getDBConnect = new PrilaLio.GameConnectProt.get_all_master_super_limit_break_Q();
			return getDBConnect;
		},
		MenuScene.m_instance.createSuccessCall((PrilaLio.GameConnect.GssProtocolBase r) => {
			// A null response only unblocks main; m_step is left as it was.
			if (r == null)
			{
				m_connect = false;
				return;
			}

			var result = (PrilaLio.GameConnectProt.get_all_master_super_limit_break_R)r;

			// Replaces all three tables; entries are routed by target_id range (above 40000000 to
			// CHAR, above 30000000 to MS, above 20000000 to ship) and all others are dropped.
			DataBaseLimitBreak.clear();
			for (int i = 0; i < result.num; i++)
			{
				var lbInfo = DataBaseLimitBreak.LimitBreakInfo.createObject(result.master[i]);
				if(result.master[i].target_id > 40000000)
				{
					DataBaseLimitBreak.m_limitBreakInfoListCHAR.Add(lbInfo);
				}
				else if(result.master[i].target_id > 30000000)
				{
					DataBaseLimitBreak.m_limitBreakInfoListMS.Add(lbInfo);
				}
				else if(result.master[i].target_id > 20000000)
				{
					DataBaseLimitBreak.m_limitBreakInfoListSHIP.Add(lbInfo);
				}
			}
			if(ishavecard())
			{
				m_step = STEP.SELECTMAIN;
			}
			else
			{
				m_step = STEP.NOSELECTABLE;
			}
			// The stored version is updated only after the tables are filled, so the next load can
			// skip the request.
			DataBaseManager.updateVersion(LocalSaveData.master_version,DataBaseManager.DB_TYPE.LIMITBREAK_DB);
			m_connect = false;
		}), MenuScene.m_instance.createErrorCall(
			() => {
			m_connect = false;
			})
            , dummy);
	}

	/// <summary>
	/// 超限界突破実行
	/// </summary>
	private NetworkThreadObject createSuperLimitBreakThread(bool dummy = true)
    {
		// 素材ごとに格納されているリストを一つのリストに格納
		List<string> ids = new List<string>();
		// Flattens all slots into one id list without "-1" entries; this runs when the thread
		// object is built, before the request is sent.
		for (int i = 0; i < m_materialCardId.Count; i++)
		{
			for (int j = 0; j < m_materialCardId[i].Count; j++)
			{
				if (m_materialCardId[i][j] != "-1")
				{
					ids.Add(m_materialCardId[i][j]);
				}
			}
		}
		
		// 限界突破で使われるキャピタル
		int capital = int.Parse(LB_Captial_t.text.Replace(",",string.Empty));
		// 限界突破で使われる大成功、LV引き上げなどのマスターID
		int master_id = m_master_id;

		// 使われるアイテムを追加
		List<int> use_item = new List<int>();
		// At most one boost item is sent, and only when one is selected.
		if (m_itemCardId != 0)
		{
			use_item.Add(m_itemCardId);
		}
		
		return new NetworkThreadObject(
		() => { 
			var superLimitBreakConnect = new PrilaLio.GameConnectProt.super_limit_break_Q();
			superLimitBreakConnect.user_id			= (int)GlobalDatas.m_userdata.m_userID;
			superLimitBreakConnect.target_item_id	= m_mainCardId;
			// Both counts are sent as short values next to their arrays.
			superLimitBreakConnect.num				= (short)(ids.Count);
			superLimitBreakConnect.use_user_item_id	= ids.ToArray();
			superLimitBreakConnect.item_num			= (short)use_item.Count;
			superLimitBreakConnect.use_item_id		= use_item.ToArray();
			superLimitBreakConnect.use_capital		= capital;
			superLimitBreakConnect.id				= master_id;

			return superLimitBreakConnect;
		},
		MenuScene.m_instance.createSuccessCall((PrilaLio.GameConnect.GssProtocolBase r) => {
			// A null response or success other than 1 releases the panel without changing any
			// card, capital or step, so the player can retry.
			if (r == null)
			{
				m_connect = false;
				waitanime = false;
				return;
			}

			var result = (PrilaLio.GameConnectProt.super_limit_break_R)r;
			if (result.success != 1)
			{
				m_connect = false;
				waitanime = false;
				return;
			}

			byte nowLevelCap = 0;
			byte nowLimitBreakStatus = 0;

			if (m_tag == TAG.MS && m_M_baseCardObj != null)
			{
				// 状態を示す
				nowLimitBreakStatus = GameParameter.getLimitBreakStatus(m_M_baseCardObj.getRarity(), (byte)(m_M_baseCardObj.getLevelcap() + result.up_level));
				if (nowLimitBreakStatus == 4)
				{
					// 値を計算する
					nowLevelCap = GameParameter.getLimitBreakMax(m_M_baseCardObj.getRarity(), (byte)(m_M_baseCardObj.getLevelcap() + result.up_level));
				}
				else
				{
					nowLevelCap = (byte)(m_M_baseCardObj.getLevelcap() + result.up_level);
				}

				// The local base object takes the server's up_level on top of its current cap
				// before SAVEFILE builds the animation from it.
				m_M_baseCardObj.setLevelcap((byte)(m_M_baseCardObj.getLevelcap() + result.up_level));
			}
			else if (m_tag == TAG.CHAR && m_C_baseCardObj != null)
			{
				// 状態を示す
				nowLimitBreakStatus = GameParameter.getLimitBreakStatus(m_C_baseCardObj.getRarity(), (byte)(m_C_baseCardObj.getLevelcap() + result.up_level));
				if (nowLimitBreakStatus == 4)
				{
					// 値を計算する
					nowLevelCap = GameParameter.getLimitBreakMax(m_C_baseCardObj.getRarity(), (byte)(m_C_baseCardObj.getLevelcap() + result.up_level));
				}
				else
				{
					nowLevelCap = (byte)(m_C_baseCardObj.getLevelcap() + result.up_level);
				}

				m_C_baseCardObj.setLevelcap((byte)(m_C_baseCardObj.getLevelcap() + result.up_level));
			}
			else if (m_tag == TAG.WS && m_W_baseCardObj != null)
			{
				// 状態を示す
				nowLimitBreakStatus = GameParameter.getLimitBreakStatus(m_W_baseCardObj.getRarity(), (byte)(m_W_baseCardObj.getLevelcap() + result.up_level));
				if (nowLimitBreakStatus == 4)
				{
					// 値を計算する
					nowLevelCap = GameParameter.getLimitBreakMax(m_W_baseCardObj.getRarity(), (byte)(m_W_baseCardObj.getLevelcap() + result.up_level));
				}
				else
				{
					nowLevelCap = (byte)(m_W_baseCardObj.getLevelcap() + result.up_level);
				}

				m_W_baseCardObj.setLevelcap((byte)(m_W_baseCardObj.getLevelcap() + result.up_level));
			}
			// SAVEFILE runs on the next main after m_connect is cleared.
			m_step = STEP.SAVEFILE;
			m_connect = false;
        }), MenuScene.m_instance.createErrorCall(
			() => {
			// On error the panel is released and stays in its current step.
			m_connect = false;
			waitanime = false;
			})
            , false, 200, 0, true, string.Empty);
	}

	/// <summary>
	/// main and draw compare these values by order, so new steps must be inserted with care.
	/// </summary>
	public enum STEP
	{
		INIT,
		NOSELECTABLE,
		SELECTMAIN,
		UNABLERUN,
		CONFORM,
		SAVEFILE,
		SHOWANIM,
		SHOWRESULT
	}
	
	/// <summary>
	/// The values 0, 1 and 2 match the table index used by DataBaseLimitBreak.searchInfo and the
	/// order of typeName.
	/// </summary>
	private enum TAG
	{
		MS,
		CHAR,
		WS
	}
	
	/// <summary>
	/// One material requirement slot: its card art, level, "selected/required" count, touch area
	/// and press effect. The owner parents nothing to it and passes the panel offset into draw.
	/// </summary>
	public class MaterialObj
	{
		public Vector3							m_pos							= new Vector3();
		public IResTouchButton					m_materialTouch					= new IResTouchButton();
		public int								m_id							= 0;			// 素材のID
		public int								m_num							= 0;			// 画面に描画する用の数値
		public int								m_level							= 1;			// レベル
		public int								m_num_max						= 1;			// 元々必要な数値
		public IRes_AnimeObject					LV_lb;
		public bool								touchflage						= false;
		public IRes_AnimeObject					effect;
		public bool								m_isRare						= false;
		public bool								m_light							= false;
		public MaterialObj()
		{
		}

		/// <summary>
		/// Fills the requirement from the master entry and sizes a 92 by 125 touch area at the slot
		/// position; the level badge and effect are placed relative to the same point.
		/// </summary>
		public static MaterialObj create(Vector3 pos, int id, int level, int num_max, bool _isRare)
		{
			MaterialObj obj = new MaterialObj();
			obj.m_pos = pos;
			obj.m_id = id;
			obj.m_level = level;
			obj.m_num_max = num_max;
			obj.m_isRare = _isRare; 
			
			obj.m_materialTouch.Width				= 92;
			obj.m_materialTouch.Height				= 125;
			obj.m_materialTouch.m_textScale.copy(1, 1);
			obj.m_materialTouch.Pos.Set(obj.m_pos.x,obj.m_pos.y,0);
			obj.m_materialTouch.m_touchSe			= 0;
			obj.m_materialTouch.base_x				= 0;
			obj.m_materialTouch.base_y				= 0;
			obj.m_materialTouch.noTouchIndex		= 0;
			obj.m_materialTouch.onTouchIndex		= 0;
			obj.m_materialTouch.setSpriteAnime(null,0,0);

			obj.LV_lb		= new IRes_AnimeObject(new IRes.Math.Vector3(pos.x + 1, pos.y + 107, 0), new IRes.Math.Vector3(0.85f,0.85f,0.85f), 0, "menu/data/anim/kyouka.bytes", new Color(1, 1, 1, 1), 15, 1f, true);
			obj.effect		= new IRes_AnimeObject(new IRes.Math.Vector3(pos.x, pos.y - 17, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/kyouka.bytes", Color.white, 20, GameParameter.button_effect_speed, true);
			return obj;
		}

		/// <summary>
		/// While the press effect plays it advances the effect, clears touchflage at the end and
		/// reports no touch; otherwise it returns true on a touch-up and plays the press sound.
		/// </summary>
		public bool main(IResInput input)
		{
			LV_lb.main(null);
			if (touchflage) {
				effect.main(null);
				if (effect.isEnd()) {
					touchflage = false;
					effect.reset();
				} 
				return false;
			} else {
				if(m_materialTouch.isTouchUp(input))
				{
					IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1),0);
					return true;
				}
				return false;
			}
		}
		
		public void draw(IRes.Math.Vector3 P_pos)
		{
			// A zero id draws no card art, but the level and count text are still drawn.
			if (m_id == 0) {
				//画像を描画しない
			} else {
				string S_Path = GameParameter.createUnitCardPath(0);
				// The art path is chosen by id range as in the master load: above 40000000 uses
				// the character path, above 30000000 the unit path, and above 20000000 the ship
				// path.
				if(m_id > 40000000)
				{
					S_Path = GameParameter.createCharaCardPath(m_id);
				}
				else if(m_id > 30000000)
				{
					S_Path = GameParameter.createUnitCardPath(m_id);
				}
				else if(m_id > 20000000)
				{
					S_Path = GameParameter.createShipCardPath(m_id);
				}
				// Lit slots draw the art at 0.5 brightness and unlit ones at 0.25; the text
				// colours follow the same m_light switch.
				IRes2DManager.drawSprite(S_Path, 0, 0, 82.5f, 120f, 0, IRes.Math.Matrix44.createTranslate(m_pos.x + 1 + P_pos.x, m_pos.y + 2.5f + P_pos.y, m_pos.z), m_light ? 0.5f : 0.25f, m_light ? 0.5f : 0.25f, m_light ? 0.5f : 0.25f, 1, 0, 0, 1, 1);
			}
			IRes2DManager.drawText(m_level.ToString(), m_pos.x + 60 + P_pos.x, m_pos.y - 10 + P_pos.y, 0, (m_light ? new Color(1, 1, 1) : new Color(0.25f, 0.25f, 0.25f)), 8, 8, TextAnchor.MiddleCenter);
			IRes2DManager.drawText(m_num.ToString() + "/" + m_num_max.ToString(), m_pos.x + 74 + P_pos.x, m_pos.y + 124 + P_pos.y, 0, (m_light ? new Color(1, 1, 1) : new Color(0.25f, 0.25f, 0.25f)), 6, 6, TextAnchor.MiddleCenter);
			// The level badge is repositioned on each draw because it has no root to follow the
			// panel.
			LV_lb.pos = new IRes.Math.Vector3(P_pos.x + m_pos.x + 1, P_pos.y + m_pos.y + 107, 0);
			LV_lb.draw();

			if (touchflage) {
				effect.draw();
			}
		}

		/// <summary>
		/// The owner calls this when it accepts a touch, so the effect plays and main reports no
		/// further touches until it ends.
		/// </summary>
		public void settouchflage()
		{
			touchflage = true;
		}
	}
}
