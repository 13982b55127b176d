using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Development tab of DevelopTopWindow. The player picks the source unit or ship in DevelopSelect,
/// then one of its up to three development targets in the list frame, and the develop button sends
/// the request. The answer replaces the source in the user data, the cost is taken from the capital
/// and DevelopAnimObject plays.
/// </summary>
public class DevelopmentObject
{
	public IRes_Object				Developobj				= new IRes_Object(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0);
	public IRes_AnimeObject			DE_BASE					= new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/kaihatsu2.bytes",new Color(1,1,1,1),0,1f,true);
	public IRes_TextObject			DE_Capital_t			= new IRes_TextObject(new IRes.Math.Vector3(640,325,0),new IRes.Math.Vector3(1,1,1),0,"0",new Color(1,1,1,1),new Vector2(10,10),TextAnchor.UpperRight);
	// 素材（開発元）
	public IRes_Sprite				DE_SourceSprite			= new IRes_Sprite(new IRes.Math.Vector3(80,110,0),new IRes.Math.Vector3(1,1,1),0,string.Empty,60,60,Color.white,Vector2.zero,Vector2.zero,new Vector2(1,1),false);
	public IRes_TextObject			DE_S_Name_t				= new IRes_TextObject(new IRes.Math.Vector3(160,112,0),new IRes.Math.Vector3(1,1,1),0,"不明",new Color(1,1,1,1),new Vector2(10,10),TextAnchor.MiddleLeft);
	public IRes_TextObject			DE_S_Weapen_t			= new IRes_TextObject(new IRes.Math.Vector3(0,20,0),new IRes.Math.Vector3(1,1,1),0,"不明",new Color(1,1,1,1),new Vector2(10,10),TextAnchor.MiddleLeft);
	public IRes_TextObject			DE_S_LV_t				= new IRes_TextObject(new IRes.Math.Vector3(30,40,0),new IRes.Math.Vector3(1,1,1),0,"不明",new Color(1,1,1,1),new Vector2(10,10),TextAnchor.MiddleLeft);
	public IRes_TextObject			DE_S_Raea_t				= new IRes_TextObject(new IRes.Math.Vector3(150,40,0),new IRes.Math.Vector3(1,1,1),0,"-",new Color(1,1,1,1),new Vector2(10,10),TextAnchor.MiddleLeft);
	public IRes_AnimeObject			DE_S_Rara				= new IRes_AnimeObject(new IRes.Math.Vector3(100,40,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/rare2.bytes",new Color(1,1,1,1),0,1f,true);
	public IRes_AnimeObject			DE_SRara_La				= new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/kaihatsu2.bytes",new Color(1,1,1,1),1,1f,true);
	// 開発先
	public IRes_Sprite				DE_TargetSprite			= new IRes_Sprite(new IRes.Math.Vector3(80,245,0),new IRes.Math.Vector3(1,1,1),0,string.Empty,60,60,Color.white,Vector2.zero,Vector2.zero,new Vector2(1,1),false);
	public IRes_TextObject			DE_T_Name_t				= new IRes_TextObject(new IRes.Math.Vector3(160,247,0),new IRes.Math.Vector3(1,1,1),0,"不明",new Color(1,1,1,1),new Vector2(10,10),TextAnchor.MiddleLeft);
	public IRes_TextObject			DE_T_Weapen_t			= new IRes_TextObject(new IRes.Math.Vector3(0,20,0),new IRes.Math.Vector3(1,1,1),0,"不明",new Color(1,1,1,1),new Vector2(10,10),TextAnchor.MiddleLeft);
	public IRes_TextObject			DE_T_LV_t				= new IRes_TextObject(new IRes.Math.Vector3(30,40,0),new IRes.Math.Vector3(1,1,1),0,"不明",new Color(1,1,1,1),new Vector2(10,10),TextAnchor.MiddleLeft);
	public IRes_TextObject			DE_T_Raea_t				= new IRes_TextObject(new IRes.Math.Vector3(150,40,0),new IRes.Math.Vector3(1,1,1),0,"-",new Color(1,1,1,1),new Vector2(10,10),TextAnchor.MiddleLeft);
	public IRes_AnimeObject			DE_T_Rara				= new IRes_AnimeObject(new IRes.Math.Vector3(100,40,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/rare2.bytes",new Color(1,1,1,1),0,1f,true);
	public IRes_AnimeObject			DE_Down					= new IRes_AnimeObject(new IRes.Math.Vector3(95,195,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/kaihatsu2.bytes",new Color(1,1,1,1),2,1f,true);
	// 開発ボタン
	public IRes_Button				DE_DEV_Button			= new IRes_Button(new IRes.Math.Vector3(450,360,0),new IRes.Math.Vector3(1,1,1),0,new Vector2(165,65),new Vector2(0,0),-1,"nopath",0,0,true,new Color(1,1,1,0),"nopath");
	public IRes_AnimeObject			DE_DEV_Anime			= new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/kaihatsu2.bytes",new Color(1,1,1,1),3,1f,true);
	public IRes_AnimeObject			DE_DEV_Effect			= new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/kyouka2.bytes",new Color(1,1,1,1),22,GameParameter.button_effect_speed,true);

	public IResTouchButton			DE_Source_Button		= new IResTouchButton();
	public IResTouchButton			DE_Target_Button		= new IResTouchButton();

	protected SpriteAnimetion.Color	EnableColor				= new SpriteAnimetion.Color(1,1,1,1);
	protected SpriteAnimetion.Color	UnableColor				= new SpriteAnimetion.Color(64,64,64,255);

	/// <summary>
	/// 開発先リスト
	/// </summary>
	public IResWindowFrame			m_frame;
	public List<DeveloporObject>	m_se_dev_objs			= new List<DeveloporObject>();
	public DevelopAnimObject		m_develop_animObj;
	/// <summary>
	/// True while the develop button's effect plays; the request starts once it ends.
	/// </summary>
	public bool						m_develop_flage;
	/// <summary>
	/// Card kind of the source, as StrengthenList.TAG counts it (MS or WS).
	/// </summary>
	public int						m_tag;
	public int						m_targetindex			= -1;
	public MSObject					selectedMS;
	public WSObject					selectedWS;
	public STEP						m_step					= STEP.SELECTMAIN;

	public IRes_TransAnimeObject	inoutTrans;
	public bool						isreturn;
	public bool						waitanime;

	private IRes_AnimeObject[]		DE_Capital_Anime		= null;		// 所持ｷｬﾋﾟﾀﾙ
	private int						m_tempCapital			= 0;
	private string					extraText				= string.Empty;
	private bool					m_connect;
	private UnitData				m_unit_developAfter;
	private ShipData				m_ship_developAfter;

	/// <summary>
	/// The order is significant: DevelopTopWindow counts every step from READY on as holding
	/// settings.
	/// </summary>
	public enum STEP
	{
		SELECTMAIN,		// 開発元の選択
		CONFORM,		// 開発先の選択
		READY,			// 開発実行可能
		SAVEFILE,		// 開発結果の反映
		SHOWANIM,		// アニメーション表示
	}

	public static DevelopmentObject CreateObj()
	{
		DevelopmentObject obj = new DevelopmentObject();
		obj.init();
		return obj;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public virtual void init()
	{
		//　親ノードの登録
		DE_Capital_t.root = Developobj;
		DE_BASE.root = Developobj;
		DE_T_Weapen_t.root = DE_T_Name_t;
		DE_T_Raea_t.root = DE_T_Name_t;
		DE_T_LV_t.root = DE_T_Name_t;
		DE_T_Name_t.root = Developobj;
		DE_S_LV_t.root = DE_S_Name_t;
		DE_SRara_La.root = Developobj;
		DE_DEV_Button.root = Developobj;
		DE_S_Name_t.root = Developobj;
		DE_S_Weapen_t.root = DE_S_Name_t;
		DE_S_Raea_t.root = DE_S_Name_t;
		DE_T_Rara.root = DE_T_Name_t;
		DE_DEV_Anime.root = DE_DEV_Button;
		DE_S_Rara.root = DE_S_Name_t;
		DE_DEV_Effect.root = DE_DEV_Button;
		DE_Down.root = Developobj;
		DE_SourceSprite.root = Developobj;
		DE_TargetSprite.root = Developobj;

		//　素材ユニットボタンの設定
		DE_Source_Button = new IResTouchButton();
		DE_Source_Button.Pos = new Vector3(110, 140, 0);
		DE_Source_Button.Width = 60;
		DE_Source_Button.Height = 60;
		DE_Source_Button.EnableText = false;
		DE_Source_Button.EnableTexture = false;
		DE_Source_Button.m_touchSe = 4;
		// ターゲットユニットボタンの設定: a touch shows the chosen target's details.
		DE_Target_Button = new IResTouchButton();
		DE_Target_Button.Pos = new Vector3(110, 275, 0);
		DE_Target_Button.Width = 60;
		DE_Target_Button.Height = 60;
		DE_Target_Button.EnableText = false;
		DE_Target_Button.EnableTexture = false;
		DE_Target_Button.m_touchSe = 4;
		//　リストの初期化
		m_frame = new IResWindowFrame();
		m_frame.addObject(new IResCallBackObject(list_callMain, list_drawMain));
		m_frame.m_pos = new IRes.Math.Vector3(495,105,0);
		m_frame.WidthMax = 190;
		m_frame.Width = 190;
		m_frame.HeightMax = 225;
		m_frame.Height = 225;
		m_frame.drawScrollBerHeight = false;
		m_frame.drawScrollBerWidth = false;
		m_frame.m_frameColor = new Color(1, 1, 1, 0);

		// The develop button stays dark until a target is chosen.
		DE_DEV_Anime.anim.color = UnableColor;

		Create_Capital();
		Create_Target(0);
		inoutTrans = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, Developobj, 0, new float[]{0,36}, new Vector3[]{Vector3.zero, new Vector3(740,0,0)});

		m_step = STEP.SELECTMAIN;
		// The sources are the cards with development targets (DevlopId1-3 of the master tables),
		// which the develop master data fills: it is loaded as the recipe list loads it.
		MenuScene.m_instance.connectStart(RecipesListObject.createObject(MenuScene.m_instance, 2).createLoadMasterDataDevelopThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
	}

	public virtual void main(IResInput input)
	{
		DE_BASE.main(null);
		DE_SRara_La.main(null);
		DE_T_Rara.main(null);
		DE_DEV_Anime.main(null);
		DE_S_Rara.main(null);
		DE_SourceSprite.main(null);
		DE_TargetSprite.main(null);
		DE_Down.main(null);

		// During the slide out only the transition advances; the list frame follows the panel.
		if (isreturn)
		{
			inoutTrans.update();
			m_frame.m_pos = new IRes.Math.Vector3(Developobj.pos.x + 495, 105, 0);
			return;
		}
		// While the request runs nothing takes input.
		if (m_connect)
		{
			return;
		}

		switch (m_step)
		{
		case STEP.SAVEFILE:
			// The server answered success: the developed card replaces the source.
			GlobalDatas.m_userdata.m_capital -= getDevelopCapital(m_targetindex);
			if (m_tag == (int)StrengthenList.TAG.WS)
			{
				GlobalDatas.m_userdata.lock_release_ship(selectedWS.getSaveData().item_id);
				GlobalDatas.m_userdata.m_ships.Remove(selectedWS.getSaveData());
				GlobalDatas.m_userdata.m_ships.Add(m_ship_developAfter);
				m_develop_animObj = new DevelopAnimObject(selectedWS.getSaveData().id, m_ship_developAfter.id);
			}
			else
			{
				GlobalDatas.m_userdata.lock_release_ms(selectedMS.getSaveData().item_id);
				GlobalDatas.m_userdata.m_units.Remove(selectedMS.getSaveData());
				GlobalDatas.m_userdata.m_units.Add(m_unit_developAfter);
				m_develop_animObj = new DevelopAnimObject(selectedMS.getSaveData().id, m_unit_developAfter.id);
			}
			MenuScene.m_instance.on_menu = false;
			m_step = STEP.SHOWANIM;
			return;
		case STEP.SHOWANIM:
			if (m_develop_animObj != null)
			{
				m_develop_animObj.main(input);
				if (!m_develop_animObj.isEnd())
				{
					return;
				}
				m_develop_animObj = null;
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

		// A recipe picked in the recipe list hands over the source card: its server item id, the
		// target id, then "1" for a unit or "3" for a ship.
		if ((object)DevelopTopWindow.Parameters != null && DevelopTopWindow.Parameters.Count > 2)
		{
			try
			{
				setSource(DevelopTopWindow.Parameters[2] == "3" ? (int)StrengthenList.TAG.WS : (int)StrengthenList.TAG.MS, DevelopTopWindow.Parameters[0]);
				for (int i = 0; i < m_se_dev_objs.Count; i++)
				{
					if (m_se_dev_objs[i].getID() != 0 && m_se_dev_objs[i].getID().ToString() == DevelopTopWindow.Parameters[1])
					{
						selectTarget(i);
					}
				}
			}
			catch (Exception)
			{
				resetSelect();
			}
			DevelopTopWindow.Parameters = null;
		}

		if (m_develop_flage)
		{
			DE_DEV_Effect.main(null);
			if (DE_DEV_Effect.isEnd())
			{
				m_develop_flage = false;
				waitanime = false;
				DE_DEV_Effect.reset();
				RUN();
			}
			return;
		}

		if (DE_Source_Button.isTouchUp(input) && !waitanime)
		{
			SelectMainCard();
			return;
		}
		if (DE_Target_Button.isTouchUp(input) && !waitanime && m_step == STEP.READY)
		{
			MenuScene.m_instance.addGGeneObject(new DetaileTest3View(new Vector3(0, 0, -5), DetaileObject3.START.SLIDE_DOWN,
				(m_tag == (int)StrengthenList.TAG.WS) ? DetaileObject3.DATATYPE.ID_WARSHIP : DetaileObject3.DATATYPE.ID_UNIT,
				getDevelopID(m_targetindex).ToString(), DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END, null, null, null));
			return;
		}
		if (m_step >= STEP.CONFORM)
		{
			m_frame.main(input);
		}
		if (DE_DEV_Button.isTouchUp(input) && !waitanime && m_step == STEP.READY)
		{
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
			m_develop_flage = true;
			waitanime = true;
		}
	}

	/// <summary>
	/// Touching a candidate whose level is reached chooses it as the target.
	/// </summary>
	public virtual int list_callMain(IResInput input)
	{
		for (int i = 0; i < m_se_dev_objs.Count; i++)
		{
			if (m_se_dev_objs[i].isTouchUP(input) && !waitanime)
			{
				selectTarget(i);
				break;
			}
		}
		return 0;
	}

	public void list_drawMain(IRes.Math.Vector3 scroll)
	{
		ThumbnailObject.updateAnimetion();
		for (int i = 0; i < m_se_dev_objs.Count; i++)
		{
			m_se_dev_objs[i].draw();
		}
	}

	/// <summary>
	/// 描画
	/// </summary>
	public virtual void draw()
	{
		// While the result animation exists, it replaces the whole tab.
		if (m_develop_animObj != null)
		{
			m_develop_animObj.draw();
			return;
		}

		DE_BASE.draw();
		DE_SRara_La.draw();
		DE_Down.draw();
		DE_SourceSprite.draw();
		DE_S_Name_t.draw();
		DE_S_Weapen_t.draw();
		DE_S_LV_t.draw();
		DE_S_Raea_t.draw();
		DE_S_Rara.draw();
		DE_TargetSprite.draw();
		DE_T_Name_t.draw();
		DE_T_Weapen_t.draw();
		DE_T_LV_t.draw();
		DE_T_Raea_t.draw();
		DE_T_Rara.draw();
		DE_DEV_Anime.draw();

		if (m_tempCapital != GlobalDatas.m_userdata.m_capital)
		{
			Create_Capital();
		}
		if (DE_Capital_Anime != null)
		{
			foreach (IRes_AnimeObject val in DE_Capital_Anime)
			{
				val.main(null);
				val.draw();
			}
		}
		// The cost is dimmed until a target is chosen.
		if (m_step < STEP.READY)
		{
			DE_Capital_t.setColor(0, 0, 0, 0.5f);
		}
		else
		{
			DE_Capital_t.setColor(1, 1, 1, 1);
		}
		DE_Capital_t.draw();

		if (m_step >= STEP.CONFORM)
		{
			m_frame.draw();
		}
		if (m_develop_flage)
		{
			DE_DEV_Effect.draw();
		}
	}

	public string getGuidanceText()
	{
		if (!string.IsNullOrEmpty(extraText))
		{
			return extraText;
		}
		switch (m_step)
		{
		case STEP.CONFORM:
			return "開発先を選択してください｡レベルが足りない開発先は選択できません｡";
		case STEP.READY:
			return "よろしければ[開発]を選択してください｡開発を行うと元のユニットは無くなりますのでご注意ください｡";
		default:
			return "開発元となるユニットを選択してください｡開発先と必要なレベルが表示されます｡";
		}
	}

	/// <summary>
	/// Rebuilds the source panel and the candidate list from the selected source. A slot is listed
	/// when both its level and its target are set; below the slot's level the entry gets id 0 and
	/// shows only the level it needs.
	/// </summary>
	public virtual void set_developer()
	{
		UnitObject source = (m_tag == (int)StrengthenList.TAG.WS) ? (UnitObject)selectedWS : selectedMS;

		DE_SourceSprite.path = (m_tag == (int)StrengthenList.TAG.WS) ? GameParameter.createShipThumbnailPath(source.getID(), false) : GameParameter.createUnitThumbnailPath(source.getID(), false);
		DE_S_Name_t.text = source.getName();
		DE_S_Name_t.font.Set(IRes2DManager.getStringSafeSize_Width(DE_S_Name_t.text, 10, 270), 10);
		DE_S_Weapen_t.text = source.getWeaponName();
		DE_S_Weapen_t.font.Set(IRes2DManager.getStringSafeSize_Width(DE_S_Weapen_t.text, 10, 210), 10);
		DE_S_LV_t.text = source.getLevel().ToString();
		DE_S_Raea_t.text = source.getRarity().ToString();

		m_se_dev_objs = new List<DeveloporObject>();
		m_targetindex = -1;
		Create_Target(0);

		for (int i = 0; i < 3; i++)
		{
			if (getDevelopLevel(i) == 0 || getDevelopID(i) == 0)
			{
				continue;
			}
			// Each entry sits 65 below the last one listed.
			Vector3 pos = new Vector3(0, (65 * m_se_dev_objs.Count) + 5, 0);
			long id = (source.getLevel() >= getDevelopLevel(i)) ? getDevelopID(i) : 0;
			m_se_dev_objs.Add(new DeveloporObject(pos, m_tag, id, getDevelopLevel(i).ToString()));
		}
	}

	/// <summary>
	/// Shows the target panel for a development target id, with the cost of that slot; 0 clears
	/// the panel.
	/// </summary>
	public void Create_Target(long id)
	{
		int index = -1;
		for (int i = 0; i < 3 && id != 0; i++)
		{
			if (getDevelopID(i) == id)
			{
				index = i;
				break;
			}
		}
		if (index < 0)
		{
			DE_TargetSprite.path = GameParameter.createUnitThumbnailPath(0, false);
			DE_T_Name_t.text = "不明";
			DE_T_Weapen_t.text = "不明";
			DE_T_LV_t.text = "不明";
			DE_T_Raea_t.text = "-";
			DE_Capital_t.text = "0";
			return;
		}
		UnitObject target;
		if (m_tag == (int)StrengthenList.TAG.WS)
		{
			target = WSObject.createObjectNoSave(id, 1, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
			DE_TargetSprite.path = GameParameter.createShipThumbnailPath(id, false);
		}
		else
		{
			target = MSObject.createObjectNoSave(id, 1, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
			DE_TargetSprite.path = GameParameter.createUnitThumbnailPath(id, false);
		}
		DE_T_Name_t.text = target.getName();
		DE_T_Name_t.font.Set(IRes2DManager.getStringSafeSize_Width(DE_T_Name_t.text, 10, 270), 10);
		DE_T_Weapen_t.text = target.getWeaponName();
		DE_T_Weapen_t.font.Set(IRes2DManager.getStringSafeSize_Width(DE_T_Weapen_t.text, 10, 210), 10);
		DE_T_LV_t.text = getDevelopLevel(index).ToString();
		DE_T_Raea_t.text = target.getRarity().ToString();
		// The cost is shown grouped ("1,200"); RUN and the request read it back with the commas
		// removed.
		DE_Capital_t.text = getDevelopCapital(index).ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Builds the capital digits, right to left from x=600 as the super limit break tab does.
	/// </summary>
	public void Create_Capital()
	{
		DE_Capital_Anime = null;
		m_tempCapital = GlobalDatas.m_userdata.m_capital;
		string cashe = m_tempCapital.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);
		DE_Capital_Anime = new IRes_AnimeObject[cashe.Length];
		int vec = 600;
		for (int i = cashe.Length - 1; i >= 0; i--)
		{
			if (cashe[i] == ',')
			{
				vec = vec + 2;
			}
			DE_Capital_Anime[i] = new IRes_AnimeObject(new IRes.Math.Vector3(vec, 30, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/kyouka2.bytes", new Color(1, 1, 1, 1), cashe[i] == ',' ? 40 : 30 + int.Parse(cashe[i].ToString()), 1f, true);
			DE_Capital_Anime[i].root = Developobj;
			vec = vec - (cashe[i] == ',' ? 11 : 13);
		}
	}

	/// <summary>
	/// Opens the source selection. A cancelled selection ("-1") keeps the current source.
	/// </summary>
	private void SelectMainCard()
	{
		DevelopSelect select = new DevelopSelect(MenuScene.m_instance, true, 0, new List<string>(), m_tag, 0, false);
		select.setCBBaseCard(delegate(int tag, string id)
		{
			if (id != "-1")
			{
				setSource(tag, id);
			}
		});
		MenuScene.m_instance.addGGeneObject(select);
	}

	/// <summary>
	/// Takes a unit or ship of the user data as the source. Characters have no development here,
	/// so a character pick leaves the tab as it is.
	/// </summary>
	private void setSource(int tag, string id)
	{
		if (tag == (int)StrengthenList.TAG.WS)
		{
			selectedWS = WSObject.createObject(id);
		}
		else if (tag == (int)StrengthenList.TAG.MS)
		{
			selectedMS = MSObject.createObject(id);
		}
		else
		{
			return;
		}
		m_tag = tag;
		set_developer();
		DE_DEV_Anime.anim.color = UnableColor;
		m_step = STEP.CONFORM;
	}

	private void selectTarget(int index)
	{
		m_targetindex = index;
		Create_Target(m_se_dev_objs[index].getID());
		for (int j = 0; j < m_se_dev_objs.Count; j++)
		{
			m_se_dev_objs[j].setSell(j == index);
		}
		DE_DEV_Anime.anim.color = EnableColor;
		m_step = STEP.READY;
	}

	/// <summary>
	/// Back to the empty tab, as after a finished development.
	/// </summary>
	private void resetSelect()
	{
		selectedMS = null;
		selectedWS = null;
		m_tag = (int)StrengthenList.TAG.MS;
		m_targetindex = -1;
		m_se_dev_objs.Clear();
		DE_SourceSprite.path = GameParameter.createUnitThumbnailPath(0, false);
		DE_S_Name_t.text = "不明";
		DE_S_Weapen_t.text = "不明";
		DE_S_LV_t.text = "不明";
		DE_S_Raea_t.text = "-";
		Create_Target(0);
		DE_DEV_Anime.anim.color = UnableColor;
		m_step = STEP.SELECTMAIN;
	}

	/// <summary>
	/// Shows the developed card, then empties the tab for the next development.
	/// </summary>
	private void Result()
	{
		if (m_tag == (int)StrengthenList.TAG.WS)
		{
			MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(new Vector3(0, 0, -5), DetaileObject3.START.SLIDE_DOWN, DetaileObject3.DATATYPE.INDEX_WARSHIP,
				m_ship_developAfter.item_id, DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END, null, null, null));
		}
		else
		{
			MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(new Vector3(0, 0, -5), DetaileObject3.START.SLIDE_DOWN, DetaileObject3.DATATYPE.INDEX_UNIT,
				m_unit_developAfter.item_id, DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END, null, null, null));
		}
		resetSelect();
	}

	private long getDevelopID(int index)
	{
		return (m_tag == (int)StrengthenList.TAG.WS) ? selectedWS.getDevelopID(index) : selectedMS.getDevelopID(index);
	}

	private int getDevelopLevel(int index)
	{
		return (m_tag == (int)StrengthenList.TAG.WS) ? selectedWS.getDevelopLevel(index) : selectedMS.getDevelopLevel(index);
	}

	private int getDevelopCapital(int index)
	{
		return (m_tag == (int)StrengthenList.TAG.WS) ? selectedWS.getDevelopCapital(index) : selectedMS.getDevelopCapital(index);
	}

	/// <summary>
	/// Checks that the source may be developed and asks for confirmation; yes sends the request.
	/// </summary>
	public void RUN()
	{
		string itemId = (m_tag == (int)StrengthenList.TAG.WS) ? selectedWS.getSeverItemID() : selectedMS.getSeverItemID();
		bool locked = (m_tag == (int)StrengthenList.TAG.WS) ? selectedWS.isLock() : selectedMS.isLock();
		int capital = int.Parse(DE_Capital_t.text.Replace(",", string.Empty));
		string caution = null;
		if (GlobalDatas.m_userdata.forceCheck(itemId, -1))
		{
			caution = "現在、部隊編成中のため、開発できません。";
		}
		else if (GameParameter.isItemStatus(m_tag == (int)StrengthenList.TAG.WS ? 2 : 0, itemId))
		{
			caution = "現在、トレードで使用中のため、開発できません";
		}
		else if (locked)
		{
			caution = "現在、ロック登録中のため、開発できません。";
		}
		else if (GlobalDatas.m_userdata.m_capital - capital < 0)
		{
			caution = "CAPITALが不足しています。";
		}
		if (caution != null)
		{
			extraText = "画面をタッチしてください。";
			CautionObjectOk.createAddObject(() => { extraText = string.Empty; }, GameParameter.T(caution, 1, Color.white));
			return;
		}

		IResFontSystem.IResStringData[] stringData = new IResFontSystem.IResStringData[] {
			GameParameter.T("開発を行うと元のユニットは無くなります。", 1, Color.red),
			GameParameter.T("\n開発しますか？", 1, Color.white),
			GameParameter.T("\n所持CAPITAL：", 1, Color.white),
			GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(), 1, Color.yellow),
			GameParameter.T(" → ", 1, Color.white),
			GameParameter.T((GlobalDatas.m_userdata.m_capital - capital).ToString(), 1, Color.red)};

		CautionObjectOk2.createAddObject(() =>
		{
			// Taps stay blocked until the request and the animation have finished.
			waitanime = true;
			endSave();
		}, () => { extraText = string.Empty; }, stringData, 0, 0, 0, true);
	}

	/// <summary>
	/// In dummy mode the development is applied locally with the target's master data.
	/// </summary>
	private void endSave()
	{
		if (NetworkSetting.IS_DUMMY_CONNECT_DEVELOP)
		{
			string itemId = (m_tag == (int)StrengthenList.TAG.WS) ? selectedWS.getSeverItemID() : selectedMS.getSeverItemID();
			if (m_tag == (int)StrengthenList.TAG.WS)
			{
				m_ship_developAfter = ShipData.createObject((int)getDevelopID(m_targetindex), 1, 0, itemId, 0, 0, 0);
			}
			else
			{
				m_unit_developAfter = UnitData.createObject((int)getDevelopID(m_targetindex), 1, 0, itemId, 0, 0, 0);
			}
			m_step = STEP.SAVEFILE;
			return;
		}
		m_connect = true;
		MenuScene.m_instance.connectStart(
			LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, null, false, string.Empty),
			createDevelopThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
	}

	/// <summary>
	/// 開発実行: sends the source, the target and the cost with the first force, as the other
	/// development requests do. The answer carries the developed card.
	/// </summary>
	private NetworkThreadObject createDevelopThread(bool dummy = true)
	{
		int capital = int.Parse(DE_Capital_t.text.Replace(",", string.Empty));
		return new NetworkThreadObject(
		() =>
		{
			PrilaLio.GameConnectProt.force_save_data force = GlobalDatas.m_userdata.createForceItemID();
			force.force_id = GlobalDatas.m_userdata.m_force_item_id[0];
			force.force_index = GlobalDatas.m_userdata.m_force_id[0];
			if (m_tag == (int)StrengthenList.TAG.WS)
			{
				var send = new PrilaLio.GameConnectProt.develop_ship_Q();
				send.user_id = (int)GlobalDatas.m_userdata.m_userID;
				send.ticket_id = LocalSaveData.getTicketID();
				send.develop_before_ship_id = selectedWS.getSeverItemID();
				send.develop_after_ship_id = (int)getDevelopID(m_targetindex);
				send.capital = capital;
				send.num = 1;
				send.force = new PrilaLio.GameConnectProt.force_save_data[] { force };
				return send;
			}
			else
			{
				var send = new PrilaLio.GameConnectProt.develop_unit_Q();
				send.user_id = (int)GlobalDatas.m_userdata.m_userID;
				send.ticket_id = LocalSaveData.getTicketID();
				send.develop_before_unit_id = selectedMS.getSeverItemID();
				send.develop_after_unit_id = (int)getDevelopID(m_targetindex);
				send.capital = capital;
				send.num = 1;
				send.force = new PrilaLio.GameConnectProt.force_save_data[] { force };
				return send;
			}
		},
		MenuScene.m_instance.createSuccessCall((PrilaLio.GameConnect.GssProtocolBase r) =>
		{
			if (r == null)
			{
				m_connect = false;
				waitanime = false;
				return;
			}
			if (m_tag == (int)StrengthenList.TAG.WS)
			{
				var recv = (PrilaLio.GameConnectProt.develop_ship_R)r;
				if (recv.success != 1)
				{
					m_connect = false;
					waitanime = false;
					return;
				}
				m_ship_developAfter = ShipData.createObject(recv.ship_data[0]);
			}
			else
			{
				var recv = (PrilaLio.GameConnectProt.develop_unit_R)r;
				if (recv.success != 1)
				{
					m_connect = false;
					waitanime = false;
					return;
				}
				m_unit_developAfter = UnitData.createObject(recv.unit_data[0]);
			}
			LocalSaveData.deleteTicketID();
			// The user data is updated on the next main pass in SAVEFILE.
			m_step = STEP.SAVEFILE;
			m_connect = false;
		}),
		MenuScene.m_instance.createErrorCall(() =>
		{
			m_connect = false;
			waitanime = false;
		}),
		dummy, 200, 0, true, string.Empty);
	}
}
