/*
 * Drives the battle HUD. Start sets up the serialized Design widgets once, and Initialize binds
 * them to a unit manager and the ace unit. After that the caller runs main for input each frame
 * and draw with a base position to render. The Mode value picks the control set: V2 shows a skill
 * button, V3 adds a pad, a stick and three weapon buttons, and switching between them moves the
 * ace between AI and manual control. Most button handlers first require isEnable and not isPause.
 * Weapon readiness is shared through the static BattleSceneV3Main.WeaponTriggerStatus, which
 * OnWeaponButton sets and main and draw read.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using IRes;
using IRes.Math;

public class BattleUIV3 : MonoBehaviour {

	public enum Mode {
		None,

		Common,
		V2,
		V3
	}

	[SerializeField]
	private Material uiMaterial;
	[SerializeField]
	private Texture[] weaponTex;
	[SerializeField]
	private Texture[] weaponAnimationTex;
	[SerializeField]
	private Texture[] skillAnimationTex;
	[SerializeField]
	private BattlePauseDialogV3 PauseDialog;

	private Mode mode;

	public bool IsEnable 
	{
		get { return isEnable; }
		set
		{
			// Only a real change toggles party visibility, so assigning the same value again does
			// nothing; party must already exist, so Start must have run first.
			if( isEnable != value )
			{
				isEnable = value;
				SetPartyVisible(value);
			}
		}
	}

	public bool IsPause 
	{
		get { return isPause; }
		set
		{
			if( isPause != value )
			{
				isPause = value;
				// Pausing or unpausing re-applies the mode saved in the user settings (0 picks V2,
				// anything else V3), which reverts a switch made with OnSwitchButton; ChangeMode
				// returns early when that mode is already active.
				ChangeMode( GlobalDatas_V3.m_userdata.m_battle_operation == 0 ? Mode.V2 : Mode.V3 );
				PauseDialog.Clear();
			}
		}
	}
	public bool IsTouch { get; private set; }
	public float SkillGageValue { get; set; }
	public bool IsUseSkill { get; set; }

	public float EnemyGageValue { get; set; }


	private static float zOffset = -1000;
	private static Matrix44 Identity = Matrix44.identity();

	public RectTransform MiniMapRect;
	[SerializeField]
	private RectTransform MiniMapTouchArea;


	[SerializeField]
	private BattleUI.Design pauseButton;

	//各モード切替起点パネル
	//v2
	[SerializeField][Header("V2")]
	private BattleUI.Design skillV2;
	[SerializeField]
	private BattleUI.Design skillGageV2;
	[SerializeField]
	private BattleUI.Design panelSwitchV2;

	//v3
	[SerializeField][Header("V3")]
	private BattleUI.Design pad;
	[SerializeField]
	private BattleUI.Design stick;
	[SerializeField]
	private BattleUI.Design weapon1;
	[SerializeField]
	private BattleUI.Design weaponGage1;
	[SerializeField]
	private BattleUI.Design weapon2;
	[SerializeField]
	private BattleUI.Design weaponGage2;
	[SerializeField]
	private BattleUI.Design weapon3;
	[SerializeField]
	private BattleUI.Design weaponGage3;
	[SerializeField]
	private BattleUI.Design skill;
	[SerializeField]
	private BattleUI.Design skillGage;
	[SerializeField]
	private BattleUI.Design panelSwitch;
	[SerializeField]
	private BattleUI.Design enemyGageBase;
	[SerializeField]
	private BattleUI.Design enemyGage;

	// マップドラッグ時のタップ判定用処理
	private bool IsMapDragging = false;

	private UnitManagerV3 unitManager;
	private BattleUnitV3 aceUnit;
	private ChargeData[] weaponData = new ChargeData[3];
	/// <summary>
	/// Current command per party group, each 0, 1 or 2, indexed by the party child index, so at
	/// most three groups fit.
	/// </summary>
	private int[] orders = new int[3];

	private BattleStickUIV3 stickUI;
	public BattleStickUIV3 StickUI { get { return stickUI; } }

	/// <summary>
	/// One row per weapon slot, one Design per weaponAnimationTex entry; draw uses entries 0 to 2,
	/// so at least three textures are needed.
	/// </summary>
	private BattleUI.Design[][] weaponAnimationDesign;
	/// <summary>
	/// Built from skillAnimationTex; DrawSkillButton uses entries 0 to 3, so at least four textures
	/// are needed.
	/// </summary>
	private BattleUI.Design[] skillAnimationDesign;

	//UI全体．
	private bool isEnable = false;
	//ポーズフラグ
	private bool isPause = false;

	//味方UI
	private GameObject party;
	private BattleUI.BattlePartyUIV3[] partyList;

	//時間UI
	private BattleUI.BattleTimeUIV3	time;

	//回収UI
	private BattleUI.BattleContainerUIV3 container;

	private struct ChargeData
	{
		public short ChargeTime;
		public float ChargeRemainTime;
	}


	[SerializeField]
	private BattleUI.DesignA spAttackButton;
	public BattleUI.DesignA SpAttackButton { get {return spAttackButton;} }


	void Start() {
		// Initialize calls Start directly and Unity may call it too, so the party lookup doubles
		// as a run-once guard and the widgets are initialized only on the first pass.
		if( party != null )
		{
			return;
		}

		pauseButton.Initialize(uiMaterial);

		skillV2.Initialize(uiMaterial);
		skillGageV2.Initialize(uiMaterial);
		panelSwitchV2.Initialize(uiMaterial);

		pad.Initialize(uiMaterial);
		stick.Initialize(uiMaterial);
		stickUI = stick.Rect.GetComponent<BattleStickUIV3>();
		weapon1.Initialize(uiMaterial);
		weaponGage1.Initialize(uiMaterial);
		weapon2.Initialize(uiMaterial);
		weaponGage2.Initialize(uiMaterial);
		weapon3.Initialize(uiMaterial);
		weaponGage3.Initialize(uiMaterial);
		skill.Initialize(uiMaterial);
		skillGage.Initialize(uiMaterial);
		panelSwitch.Initialize(uiMaterial);

		enemyGageBase.Initialize(uiMaterial);
		enemyGage.Initialize(uiMaterial);

		spAttackButton.Initialize(GameResourcesRoot.MENU_PATH + "data/anim/battle2.bytes", 6);
		//定期的にアニメーションを更新しないと初回時にすべてのボタンのゲージが初期化されない問題を対処。
		spAttackButton.Anime.Update() ;
		

		//----

		party = transform.FindChild("Party").gameObject;
		// Sized by child count here but filled in Initialize, so its entries stay null until then.
		partyList = new BattleUI.BattlePartyUIV3[party.transform.childCount];
		party.SetActive(false);

		time = transform.FindChild("Time").GetComponent<BattleUI.BattleTimeUIV3>();

		container = transform.FindChild("Get").GetComponent<BattleUI.BattleContainerUIV3>();
	}

	public void Initialize(UnitManagerV3 unitMng, BattleUnitV3 ace)
	{
		Start();

		unitManager = unitMng;
		aceUnit = ace;

		// Both setters act only on a change, so with fresh fields these keep the party hidden and
		// trigger no mode change.
		IsEnable = false;
		IsPause = false;

		//武装
		AceMSObject aceMs = aceUnit.MachineV3.m_unitAce;
		BattleUI.Design[] weaponDesigns = new BattleUI.Design[]{ weapon1, weapon2, weapon3 };
		BattleUI.Design[] weaponGageDesigns = new BattleUI.Design[]{ weaponGage1, weaponGage2, weaponGage3 };
		bool[] canUse = aceMs.getWeaponCanUse();
		for( int i=0 ; i<3 ; i++ )
		{
			if( canUse[i] ) 
			{
				//兵装タイプ取得
				short weaponIndex = aceMs.getWeaponCategory(i);
				//念のため（アビリティが"使用不可"なことがないように）。
				if( weaponIndex <= 0)
				{
					weaponIndex = 1;
				}
				// The category is 1-based: category 3 shows weaponTex[2], and a non-positive
				// category, forced to 1 above, shows weaponTex[0].
				weaponDesigns[i].ChangeImage( weaponTex[weaponIndex-1] );
				weaponGageDesigns[i].ChangeImage( weaponTex[weaponIndex-1] );
			}
			else
			{
				// An unusable slot hides only its button; its gauge stays active but imageless,
				// and draw skips it through getWeaponCanUse.
				weaponDesigns[i].ChangeImage( null );
				weaponGageDesigns[i].ChangeImage( null );
				weaponDesigns[i].Rect.gameObject.SetActive(false);
			}
		}

		//武装アニメ
		UnityEngine.RectTransform[] rects = new RectTransform[]{ weaponGage1.Rect, weaponGage2.Rect, weaponGage3.Rect };
		weaponAnimationDesign = new BattleUI.Design[3][];
		for( int i=0 ; i<weaponAnimationDesign.Length ; i++ )
		{
			weaponAnimationDesign[i] = new BattleUI.Design[weaponAnimationTex.Length];
			for( int j=0 ; j<weaponAnimationDesign[i].Length ; j++ )
			{
				// Each animation layer is sized to its texture's pixel size, anchored on the
				// slot's gauge rect, and shows the whole texture.
				weaponAnimationDesign[i][j] = new BattleUI.Design();
				weaponAnimationDesign[i][j].Image = weaponAnimationTex[j];
				weaponAnimationDesign[i][j].SetRect( rects[i], new UnityEngine.Vector2( weaponAnimationTex[j].width, weaponAnimationTex[j].height ) );
				weaponAnimationDesign[i][j].TextureCord = new UnityEngine.Rect( 0, 0, 1, 1 );
				weaponAnimationDesign[i][j].Initialize( uiMaterial );
			}
		}
		// Unusable slots keep their animation layers, but with no image.
		for( int i=0 ; i<3 ; i++ )
		{
			if( !canUse[i] )
			{
				for( int j=0 ; j<weaponAnimationDesign[i].Length ; j++ )
				{
					weaponAnimationDesign[i][j].ChangeImage(null);
				}
			}
		}

		//必殺アニメ
		skillAnimationDesign = new BattleUI.Design[skillAnimationTex.Length];
		for( int i=0 ; i<skillAnimationDesign.Length ; i++ )
		{
			skillAnimationDesign[i] = new BattleUI.Design();
			skillAnimationDesign[i].Image = skillAnimationTex[i];
			// Anchored on the V2 gauge at first; ChangeMode re-anchors and rescales these onto the
			// gauge of the mode it switches to.
			skillAnimationDesign[i].SetRect( skillGageV2.Rect, new UnityEngine.Vector2( skillAnimationTex[i].width, skillAnimationTex[i].height ) );
			skillAnimationDesign[i].TextureCord = new UnityEngine.Rect( 0, 0, 1, 1 );
			skillAnimationDesign[i].Initialize( uiMaterial );
		}

		//味方UI
		int idx = 0;
		// idx is shared with the lambda, but ToArray runs the filter at once, so each child gets
		// the units whose party number equals its own index.
		foreach( UnityEngine.Transform node in party.transform)
		{
			partyList[idx] = node.GetComponent<BattleUI.BattlePartyUIV3>();
			BattleUI.BattlePartyUIV3 ui = partyList[idx];
			BattleUnitV3[] members = unitManager.m_playerUnits.OfType<BattleUnitV3>().Where( u => u.getPartyNo() == idx ).ToArray();
			if( 0 < members.Length )
			{
				ui.Initialize(idx, members, uiMaterial );
				//初期命令
				orders[idx] = 0;
				ui.ChangeCommand(orders[idx]);
			}
			else
			{
				// Children without members are hidden but stay in partyList, so draw still calls
				// draw on them.
				ui.gameObject.SetActive(false);
			}
			idx++;
		}

		//時間
		time.Initialize( uiMaterial );

		//回収
		container.Initialize( uiMaterial );

		// The pause dialog must be initialized before its IsManual flag picks the starting mode;
		// mode starts as None, so on the first Initialize this ChangeMode is not skipped.
		PauseDialog.Initialize( this, uiMaterial );

		//現在の操作モードに変更
		ChangeMode( PauseDialog.IsManual ? Mode.V3 : Mode.V2 );

		//敵ゲージ
		EnemyGageValue = 1;//100%
	}

	public void main(IResInput input)
	{
		// In V3 the stick moves the ace by the stick value times the ace speed. Each weapon button
		// whose shared trigger status is back to NONE is made clickable again after OnWeaponButton
		// disabled it.
		if( mode != Mode.None )
		{
			if( mode == Mode.V2 )
			{
			}
			else if( mode == Mode.V3 )
			{
				if( stickUI.IsTouch )
				{
					float speed = aceUnit.MachineV3.getAceSpeed();
					var mv = stickUI.Value * speed;
					MoveUnit( mv );
				}
				AceMSObject aceMs = aceUnit.MachineV3.m_unitAce;
				for( int i=0 ; i<3 ; i++ )
				{
					if( BattleSceneV3Main.WeaponTriggerStatus[i] == BattleSceneV3Main.WEAPONTRIGGERSTATUS.NONE )
					{
						BattleUI.Design[] weaponDesigns = new BattleUI.Design[]{ weapon1, weapon2, weapon3 };
						var button = weaponDesigns[i].Rect.GetComponent<Button>();
						button.interactable = true;
					}
				}
			}
		}
		// The special attack animation advances every frame in every mode.
		spAttackButton.Anime.Update();
	}

	public void draw(UnityEngine.Vector2 bp) 
	{
		// Holding the S key fills the skill gauge before drawing.
		if( UnityEngine.Input.GetKey(UnityEngine.KeyCode.S) )
		{
			SkillGageValue = 1;
		}

		// Draw order sets the layering: common HUD first, then the mode's controls, and the
		// special attack button last, with 180 added to its y.
		if( mode != Mode.None )
		{
			//共通
			pauseButton.Draw(bp.x, bp.y, 0);

			//敵ゲージ
			DrawEnemyGage( enemyGageBase, enemyGage, bp, 0 );

			//味方UI
			if( party.activeSelf )
			{
				foreach( BattleUI.BattlePartyUIV3 ui in partyList )
				{
					ui.draw(bp);
				}
			}

			//時間
			if( TutorialProcessController_V3.INSTANCE == null || TutorialProcessController_V3.INSTANCE.progress != TutorialProcessController_V3.TutorialProgress.BATTLE_START )
			{
				// The timer is hidden only while a tutorial exists and is at BATTLE_START.
				time.draw(bp);
			}

			//回収
			container.draw(bp);

			if( mode == Mode.V2 )
			{
				DrawSkillButton( skillV2, skillGageV2, bp, 0 );
				if(BattleSceneV3Main.isSkill( 0 ) ) panelSwitchV2.Draw(bp.x, bp.y, 0);
			}
			else if( mode == Mode.V3 )
			{
				pad.Draw(bp.x, bp.y, 0);

				stick.Draw(bp.x, bp.y, 0);

				weapon1.Draw(bp.x, bp.y, 0);
				weapon2.Draw(bp.x, bp.y, 0);
				weapon3.Draw(bp.x, bp.y, 0);

				BattleUI.Design[] gageDesigns = new BattleUI.Design[]{ weaponGage1, weaponGage2, weaponGage3 };
				for( int i=0 ; i<gageDesigns.Length ; i++ )
				{
					// Unusable slots draw no gauge or animation, only the imageless weapon button.
					if( aceUnit.MachineV3.m_unitAce.getWeaponCanUse()[i] )
					{
						if( BattleSceneV3Main.WeaponTriggerStatus[i] == BattleSceneV3Main.WEAPONTRIGGERSTATUS.NONE )
						{
							//发射
							weaponAnimationDesign[i][2].Draw(bp.x, bp.y, 0);
							gageDesigns[i].Draw(bp.x, bp.y, 0);
							
							float t = UnityEngine.Time.time - ((int)UnityEngine.Time.time);	//1秒区切りで小数点のみ
							// Layer 1 fades and layer 0 shrinks from 1 toward 0 each second: at
							// time 4.25 the fraction is 0.25, so alpha and scale are 0.75.
							t = 1 - t;
							
							UnityEngine.Color c = weaponAnimationDesign[i][1].Color;
							c.a = t;
							weaponAnimationDesign[i][1].Color = c;
							weaponAnimationDesign[i][1].Draw(bp.x, bp.y, 0);

							Matrix44 s = Matrix44.createScale(t, t, t);
							weaponAnimationDesign[i][0].Draw(bp.x, bp.y, 0, s);
						}
						else
						{
							//冷却中
							float rad = aceUnit.GetWeaponReloadTime(i);
							// The gauge draws the texture band from rad to 1: a reload value of
							// 0.4 shows the 0.4 to 1.0 band, which is 60 percent.
							gageDesigns[i].Draw( bp.x, bp.y, 0, new UnityEngine.Rect( 0, rad, 1, 1-rad ) );
						}
					}
				}

				DrawSkillButton( skill, skillGage, bp, 0 );
				// The panel switch is drawn only while isSkill(0) is true.
				if(BattleSceneV3Main.isSkill( 0 ) ) panelSwitch.Draw(bp.x, bp.y, 0);
			}
			
			//スペシャルアタック
			spAttackButton.Draw(bp.x, bp.y+180) ;
		}
	}

	/// <summary>
	/// Stores the command, updates the group's UI and gives every member the matching AI number:
	/// order 0 maps to 0, 1 to 100, 2 to 101, and any other value to 0. Support, target and
	/// priority are cleared so that no earlier choice carries over.
	/// </summary>
	public void ChangeOrder( int group, int order ) 
	{
		orders[group] = order;
		partyList[group].ChangeCommand( order );

		//指示が変更されたら、即指示優先度を上げる（高→中への変更もあるので (2016/04/05)）
		byte orderAI_id = (byte)0;
		if(order == 1)
			orderAI_id = (byte)100;
		else if(order == 2)
			orderAI_id = (byte)101;

		// メンバーがいなければ実行しない
		if(null != partyList[group].MemberList)
		{
			foreach(BattleUnitV3 playerUnitV3 in partyList[group].MemberList) {

				// ランドマリンランナーなら、プレイヤーが手動操作中のため、指示対象から外す
				if(playerUnitV3.m_id == unitManager.GetAceUnitmIndexforV3() && playerUnitV3.IsManualOperation) {
					continue;
				}
				
				// 援護対象をクリア
				playerUnitV3.m_support = null;
				// 攻撃対象をクリア
				playerUnitV3.m_target = null;
				// 攻撃攻撃優先判定をクリア.
				playerUnitV3.m_priorty = false;
				// 指示した操作設定
				playerUnitV3.m_aiNumber = orderAI_id;
			}
		}
	}

	public void SetPartyVisible( bool flg )
	{
		party.SetActive( flg );
	}

	public void SetTime( int t )
	{
		time.Time = t;
	}

	public void SetContainerNum( List<int> nums )
	{
		container.SetNum( nums );
	}



	//--

	private void DrawSprite( Material m, float x, float y, float z )
	{
		float w = m.mainTexture.width;
		float h = m.mainTexture.height;
		IRes2DManager.drawSprite( m, x, y, x+w, y+h, z, Identity, 1, 1, 1, 1, 0, 0, 1, 1 );
	}

	/// <summary>
	/// Below a full gauge only the button and its fill are drawn, the fill showing the band from
	/// 1-SkillGageValue to 1 (0.3 shows 0.7 to 1.0). Once the gauge is full, rotating and pulsing
	/// layers are drawn behind and in front of the button.
	/// </summary>
	private void DrawSkillButton( BattleUI.Design btn, BattleUI.Design gage, UnityEngine.Vector3 cp, float z )
	{
		if( SkillGageValue < 1 ) {
			btn.Draw(cp.x, cp.y, z);

			gage.Draw( cp.x, cp.y, z, new UnityEngine.Rect( 0, 1-SkillGageValue, 1, SkillGageValue ) );
			
			
		} else {
			// One full turn per second.
			Matrix44 m = Matrix44.createRotationZ( UnityEngine.Time.time * Mathf.PI * 2 );
			
			float t = UnityEngine.Time.time - ((int)UnityEngine.Time.time);	//1秒区切りで小数点のみ
			t -= 0.5f;		//-0.5 ~ 0.5
			if(t < 0) {
				t = -t;		//0 ~ 0.5
			} else {
				t = 0.5f - t;	//0.5 ~ 0
			}
			t *= 2;		//0 ~ 1(に少し行かないくらいの数にしてる（2枚レイヤー用で）
			
			// The steps make a sawtooth twice a second: fraction 0 or 0.5 gives 1, fraction 0.25
			// or 0.75 gives 0.5, and fraction 0.49 gives 0.02.
			Matrix44 sc = Matrix44.createScale(t, t, t);
			
			BattleUI.Design ad3 = skillAnimationDesign[3];
			ad3.Draw(cp.x, cp.y, z, m * sc);
			
			BattleUI.Design ad2 = skillAnimationDesign[2];
			ad2.Draw(cp.x, cp.y, z, m);

			
			btn.Draw(cp.x, cp.y, z);
			gage.Draw( cp.x, cp.y, z, new UnityEngine.Rect( 0, 1-SkillGageValue, 1, SkillGageValue ) );
			
			
			BattleUI.Design ad1 = skillAnimationDesign[1];
			ad1.Draw(cp.x, cp.y, z, sc);

			
			// Negating the off-diagonal terms turns the rotation into its inverse, so layer 0
			// spins the other way.
			m[1, 0] = -m[1, 0];
			m[0, 1] = -m[0, 1];
			
			BattleUI.Design ad0 = skillAnimationDesign[0];
			ad0.Draw(cp.x, cp.y, z, m);
		}
	}

	private void DrawEnemyGage( BattleUI.Design gagebase, BattleUI.Design gage, UnityEngine.Vector2 vec, float z )
	{
		gagebase.Draw(vec.x, vec.y, z );

		// EnemyGageValue 1 shows the whole bar; 0.25 shows the band from 0.75 to 1.
		gage.Draw( vec.x, vec.y, z, new UnityEngine.Rect( 0, 1-EnemyGageValue, 1, EnemyGageValue ) );
	}



	/// <summary>
	/// Returns early when the mode is unchanged, so the stick reset and ace changes happen only on
	/// a real switch. V3 centers the camera on the ace, makes it manual, drops state 1 or 2 to 0
	/// and clears its targets. V2 hands the ace back to AI with the leader group's command mapped
	/// as in ChangeOrder.
	/// </summary>
	public void ChangeMode( Mode m )
	{
		if( mode == m )
		{
			return;
		}
		SetMode(m);

		stickUI.Reset();

		BattleUI.Design d = null;
		if( m == Mode.V3 )
		{
			unitManager.setCameraTargetForV3(aceUnit,true);
			unitManager.SetAceManual(true);
			if(aceUnit.m_state == 2 || aceUnit.m_state == 1) {
				aceUnit.m_state = 0;
			}
			aceUnit.m_support = null;
			aceUnit.m_target = null;
			aceUnit.m_returnShip = null;
			aceUnit.m_aiNumber = 0;
			d = skillGage;
		}
		else if( m == Mode.V2 )
		{
			unitManager.SetAceManual(false);
			d = skillGageV2;
			aceUnit.m_state = 0;
			aceUnit.m_support = null;
			aceUnit.m_target = null;
			aceUnit.m_returnShip = null;
			aceUnit.m_aiNumber = (byte)(orders[GlobalDatas_V3.m_userdata.m_force_leader] == 0 ? 0 : orders[GlobalDatas_V3.m_userdata.m_force_leader] == 1 ? 100 : 101);
		}

		// Fits the skill animation layers to the new gauge: a rect 64 wide on a 128-wide image
		// gives 64*2/128 = 1, so each layer keeps its texture size.
		float scale = d.Rect.sizeDelta.x * 2 / d.Image.width;
		for( int i=0 ; i<skillAnimationDesign.Length ; i++ )
		{
			skillAnimationDesign[i].SetRect( d.Rect, new UnityEngine.Vector2( skillAnimationTex[i].width*scale, skillAnimationTex[i].height*scale ) );
		}
	}

	private void SetMode( Mode m )
	{
		mode = m;
		
		// The children named V2 and V3 hold each mode's controls; only the active mode's child is
		// shown, and None hides both.
		this.transform.FindChild("V2").gameObject.SetActive( mode == Mode.V2 );
		this.transform.FindChild("V3").gameObject.SetActive( mode == Mode.V3 );
	}

	/// <summary>
	/// Clamps the step so the ace stays within 120 of the x bounds and 60 of the y bounds: with
	/// pos.x at width minus 130 and a step of 20, the step is cut to 10.
	/// </summary>
	private void MoveUnit( UnityEngine.Vector2 spv )
	{
		IRes.Math.Vector2 pos = aceUnit.m_pos;

		if( (pos.x + spv.x) >= UnitManagerV3._MAP_WIDTH_SIZE - 120 )
		{
			spv.x = UnitManagerV3._MAP_WIDTH_SIZE - 120 - pos.x;
		}
		else if( (pos.x + spv.x) <= 120 )
		{
			spv.x = 120 - pos.x;
		}

		if( (pos.y + spv.y) >= UnitManagerV3._MAP_HEIGHT_SIZE - 60 )
		{
			spv.y = UnitManagerV3._MAP_HEIGHT_SIZE - 60 - pos.y;
		}
		else if( (pos.y + spv.y) <= 60 )
		{
			spv.y = 60 - pos.y;
		}
		
		aceUnit.m_pos.x += spv.x;
		aceUnit.m_pos.y += spv.y;
		unitManager.setCameraTargetForV3(aceUnit,false);

		float bx = spv.x;
		float by = spv.y;
		// The dominant axis picks the facing (x positive 1, x negative 2, y positive 0, y negative
		// 3). Steps within 0.5 keep the current facing, and ChangeSeq runs only when the facing
		// changes.
		if( UnityEngine.Mathf.Abs(bx) > UnityEngine.Mathf.Abs(by) )
		{
			if( bx > 0.5f )
			{
				if( aceUnit.m_way != 1 )
				{
					aceUnit.m_way = 1;
					aceUnit.draw_obj.ChangeSeq( aceUnit.m_way );
				}
			}
			else if( bx < -0.5f )
			{
				if( aceUnit.m_way != 2 )
				{
					aceUnit.m_way = 2;
					aceUnit.draw_obj.ChangeSeq( aceUnit.m_way );
				}
			}
		}
		else
		{
			if( by > 0.5f )
			{
				if( aceUnit.m_way != 0 )
				{
					aceUnit.m_way = 0;
					aceUnit.draw_obj.ChangeSeq( aceUnit.m_way );
				}
			}
			else if( by < -0.5f )
			{
				if( aceUnit.m_way != 3 )
				{
					aceUnit.m_way = 3;
					aceUnit.draw_obj.ChangeSeq( aceUnit.m_way );
				}
			}
		}
	}

	public float GetPartyPositionX()
	{
		return party.transform.localPosition.x;
	}

	public void OnSwitchButton()
	{
		if( isEnable && !isPause )
		{
			if( mode == Mode.V2 )
			{
				ChangeMode( Mode.V3 );
			}
			else if( mode == Mode.V3 )
			{
				ChangeMode( Mode.V2 );
			}
		}
	}

	public void OnWeaponButton( int no )
	{
		if( isEnable && !isPause )
		{
			// An out-of-range weapon returns before any change. Otherwise the weapon fires only
			// from NONE status, which records it as the ace's reserved and last weapon and
			// disables the button until main sees NONE again.
			if( !aceUnit.checkWeaponRange( no ) ) return;

			// 兵器クールタイムやってたら処理しない.
			if( BattleSceneV3Main.WeaponTriggerStatus[no] == BattleSceneV3Main.WEAPONTRIGGERSTATUS.NONE )
			{
				BattleSceneV3Main.WeaponTriggerStatus[no] = BattleSceneV3Main.WEAPONTRIGGERSTATUS.TRIGGER_ON;
				//発射済み登録
				aceUnit.MachineV3.m_unitAce.lastWeaponIndex = aceUnit.FireResearve = no;
				
				BattleUI.Design[] weaponDesigns = new BattleUI.Design[]{ weapon1, weapon2, weapon3 };

				var button = weaponDesigns[no].Rect.GetComponent<Button>();
				button.interactable = false;
			}
		}
	}

	public void OnSkillButton()
	{
		// Only raises IsUseSkill; the gauge is not reset here.
		if( isEnable && !isPause && SkillGageValue >= 1 )
		{
			IsUseSkill = true;
		}
	}

	public void OnPrevCommandButton( int group )
	{
		if( isEnable && !isPause )
		{
			int order = orders[group];
			// Cycles backwards through 0 to 2: 0 becomes (0-1+3)%3 = 2, and the +3 keeps the left
			// operand non-negative.
			order = (order - 1 + 3) % 3;
			ChangeOrder( group, order );
		}
	}
	public void OnNextCommandButton( int group )
	{
		if( isEnable && !isPause )
		{
			int order = orders[group];
			// 2 wraps to (2+1)%3 = 0.
			order = (order + 1) % 3;
			ChangeOrder( group, order );
		}
	}

	public void OnPartyButton( int group )
	{
		if( isEnable && !isPause )
		{
			BattleUnitV3 unit = null;
			// With a free camera, or one on an ace, the group's ship is chosen; otherwise the
			// group's ace is, so repeated presses alternate between the two.
			if(unitManager.m_cameraTarget == -1 || ((BattleUnitV3)unitManager.m_playerUnits[unitManager.m_cameraTarget]).m_IsAceUnit)
			{
				unit = unitManager.m_playerUnits.OfType<BattleUnitV3>().FirstOrDefault( u => u.getPartyNo() == group && u.isShip() );
			}
			else
			{
				unit = unitManager.m_playerUnits.OfType<BattleUnitV3>().FirstOrDefault( u => u.getPartyNo() == group && u.m_IsAceUnit);
			}

			if( unit != null )
			{
				unitManager.setCameraTargetForV3( unit, true );
			}
		}
	}

	public void OnForcusButton_Ship(int group)
	{
		if( isEnable && !isPause )
		{
			BattleUnitV3 unit = unitManager.m_playerUnits.OfType<BattleUnitV3>().FirstOrDefault( u => u.getPartyNo() == group && u.isShip() );
			if( unit != null )
			{
				unitManager.setCameraTargetForV3( unit, true );
			}
		}
	}

	public void OnForcusButton_Ace(int group)
	{
		if( isEnable && !isPause )
		{
			BattleUnitV3 unit = unitManager.m_playerUnits.OfType<BattleUnitV3>().FirstOrDefault( u => u.getPartyNo() == group && u.m_IsAceUnit);
			if( unit != null )
			{
				unitManager.setCameraTargetForV3( unit, true );
			}
		}
	}

	public void OnPauseButton()
	{
		if( isEnable )
		{
			// Pausing is possible only while enabled, and the IsPause setter also re-applies the
			// mode.
			IsPause = !isPause;
		}
	}

	public BattlePauseDialogV3 OpenPauseDialog()
	{
		PauseDialog.gameObject.SetActive( true );
		return PauseDialog;
	}
	public void ClosePauseDialog()
	{
		PauseDialog.gameObject.SetActive( false );
	}

	public void OnSkillEffectChange()
	{
		if( isEnable && !isPause )
		{
			BattleSceneV3._battleSceneV3Main.SkillPageSwap(-1);
		}
	}

	public void OnTouch()
	{
		IsTouch = true;
	}
	public void OnTouchUp()
	{
		IsTouch = false;
	}


	public void OnMapDrag( UnityEngine.EventSystems.BaseEventData eventData )
	{
		if( isEnable && !isPause && !StickUI.IsTouch  )
		{
			UnityEngine.EventSystems.PointerEventData ped = eventData as UnityEngine.EventSystems.PointerEventData;

			// The camera moves four map units per pointer unit, x against the drag and y with it.
			// It is then clamped between 0 and the map size minus 720 or 480 and detached from any
			// unit.
			unitManager.m_offset_x -= ped.delta.x * 4;
			unitManager.m_offset_y += ped.delta.y * 4;

			unitManager.m_offset_x = Common.CLAMP( unitManager.MAP_WIDTH_SIZE - 720, 0, unitManager.m_offset_x );
			unitManager.m_offset_y = Common.CLAMP( unitManager.MAP_HEIGHT_SIZE - 480, 0, unitManager.m_offset_y );
			unitManager.m_cameraTarget = -1;

			// Marks the gesture as a drag, so the OnMapSelect that follows ignores it once.
			IsMapDragging = true;
		}
	}
	public void OnMapSelect( UnityEngine.EventSystems.BaseEventData eventData )
	{
		if( isEnable && !isPause && !IsMapDragging && !StickUI.IsTouch )
		{
			UnityEngine.EventSystems.PointerEventData ped = eventData as UnityEngine.EventSystems.PointerEventData;
			// Map units per minimap unit on each axis.
			float mapToMiniMapX = unitManager.MAP_WIDTH_SIZE / MiniMapTouchArea.sizeDelta.x;
			float mapToMiniMapY = unitManager.MAP_HEIGHT_SIZE / MiniMapTouchArea.sizeDelta.y;

			// 解像度差異を吸収
			float modXDelta = IResSceneManager.DrawWindowWidth / 720;
			float modYDelta = IResSceneManager.DrawWindowHeight / 480;

			// クリック位置計算用変数
			float leftEnd = ( MiniMapTouchArea.transform.position.x / modXDelta ) - ( MiniMapTouchArea.sizeDelta.x / 2 );
			float topEnd = ( MiniMapTouchArea.transform.position.y / modYDelta ) + ( MiniMapTouchArea.sizeDelta.y / 2 );

			// The pointer becomes a minimap-relative offset shifted by 360 and 240 map units
			// scaled to the minimap, half of the 720 and 480 used in the clamps, so the tapped
			// point ends up in the middle of the view.
			float x = ( ped.position.x / modXDelta ) - leftEnd - (360 / mapToMiniMapX);
			float y = Mathf.Abs( ( ped.position.y / modYDelta ) - topEnd + (240 / mapToMiniMapY) );

			unitManager.m_offset_x = x * mapToMiniMapX;
			unitManager.m_offset_y = y * mapToMiniMapY;

			unitManager.m_offset_x = Common.CLAMP( unitManager.MAP_WIDTH_SIZE - 720, 0, unitManager.m_offset_x );
			unitManager.m_offset_y = Common.CLAMP( unitManager.MAP_HEIGHT_SIZE - 480, 0, unitManager.m_offset_y );
			unitManager.m_cameraTarget = -1;
		}
		// Reset on every call, even when disabled, so a drag never blocks more than one select.
		IsMapDragging = false;
	}

	public void SetSpAttackButton(bool enable)
	{
		// enable selects animation sequence 5, otherwise 6.
		var animeKey = (short)(enable? 5 : 6) ;
		spAttackButton.Anime.ChangeSeq (animeKey);
	}
}
