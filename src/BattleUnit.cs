/*
 * Base class for units on the battlefield. update runs timers, docking, repair, the tension aura
 * and attacks. moveUpdate works out the next position in m_move from knockback, command mode,
 * support links or the AI. updateAnimation and draw place and render draw_obj with its attached
 * fire animations, and the damage-reduction helpers pass a hit through five ability slots. Units
 * reach each other through public fields: targets and supporters are other BattleUnit instances,
 * ships keep docked units in m_repair, and m_state holds the lifecycle codes from
 * BattleParameterUtil. Subclasses supply attacking, hammer drawing and weapon enumeration and
 * reset.
 */
using UnityEngine;
using System.Collections.Generic;

 
public abstract class BattleUnit {
	//描画定数
	public static readonly float[] damageOffsetx = {0.0f,1.0f,-7.0f,6.0f,0.0f,-3.0f,0.0f,-6.0f,2.0f,-1.0f,4.0f,2.0f,-8.0f,4.0f,-7.0f,-7.0f,-6.0f,-4.0f,0.0f,-6.0f,1.0f,-8.0f};
	public static readonly float[] damageOffsety = {0.0f,5.0f,-8.0f,2.0f,2.0f,4.0f,5.0f,4.0f,-7.0f,-7.0f,-2.0f,-6.0f,6.0f,3.0f,2.0f,0.0f,-7.0f,-1.0f,-2.0f,1.0f,-5.0f,-3.0f};


//色構造体
                    public class UnitColor{
                        public float r;
                        public float g;
                        public float b;
                        public float a;
//色構造体
                public UnitColor(float r,float g,float b,float a){
                        this.r=r;
                        this.g=g;
                        this.b=b;
                        this.a=a;
                }
                    }


	/// <summary>
	/// Extra search radius that getAttackArea(true) adds for the player's own short-range units.
	/// </summary>
	protected const float s_rengeUp = 300;
	private const float s_speedUp = 1;
	private const float HIT_POWER_SUB = 0.8f;
	private const float HIT_POWER_SUB_LIMIT = 0.1f;

                    /// <summary>
                    /// Rotation in degrees for single-sequence fire animations, indexed by the
                    /// unit's current sequence. That sequence equals m_way from moveFor: way 0
                    /// (toward +y) gives 180, 1 (+x) gives 90, 2 (-x) gives 270 and 3 (-y) gives 0.
                    /// fire_dirs2 is used instead when draw_obj has at most two sequences.
                    /// </summary>
                    public static readonly float[] fire_dirs = {180.0f,90.0f,270.0f,0.0f};
                    public static readonly float[] fire_dirs2 = {180.0f,0.0f};
	//ステータス
		public IRes.Math.Vector2 m_pos;
		public SpriteAnimeObject move_obj;
		public SpriteAnimeObject move_sub_obj;
		public SpriteAnimeObject draw_obj;
		public SpriteAnimeObject m_icon_obj;
		public SpriteAnimeObject m_breakObj;
		public SpriteAnimeObject m_damageAnim;
		public SpriteAnimeObject m_superAnim;
		
		/// <summary>
		/// Facing 0..3, chosen by moveFor and used as the animation sequence; chenge tells
		/// updateAnimation to apply it again.
		/// </summary>
		public byte m_way;
		public bool chenge;
		/// <summary>
		/// Lifecycle code from BattleParameterUtil: 0 none, 1 moving to a point, 2 moving to an
		/// enemy, 4 dead, 6 docked for repair, 7 playing the break animation, 8 waiting for a
		/// scripted break event.
		/// </summary>
		public byte m_state;
		public byte m_army;
		public byte m_index;
		public short m_id;
		public bool m_priorty;
		/// <summary>
		/// Alternate UnitObject this unit can switch to; IsTransformed compares it by reference
		/// with m_machine.m_unit.
		/// </summary>
		protected  UnitObject m_transform;
	//ステータス
	//プロパティ
			public  bool IsTransformed { get
			{
				return m_machine.m_unit == m_transform;
			}}

			public  bool CanTransform { get
			{
				return m_transform != null && !IsTransformed;
			}}

			public  UnitObject BaseUnit { get
			{
				// Falls back to the current unit when no base unit is recorded.
				return m_machine.m_baseUnit ?? m_machine.m_unit;
			}}

			/// <summary>
			/// update lowers m_invincibleTimer by one per active call while it is positive, so
			/// setInvincible(30) keeps this true for the next 30 active updates.
			/// </summary>
			public  bool IsInvincible { get { return m_invincibleTimer != 0; } }
	//プロパティ
		public UnitManager m_manager;
		public UnitAISystem m_ai;
		public short m_service;
		/// <summary>
		/// Current HP. Both death paths in dedCheck pin it to 0, and several checks test for
		/// exactly 0.
		/// </summary>
		public long m_nowHP;
		public MachineParameter m_machine;
		public WeaponInterface m_weapon;
		public short m_breakNum;
		/// <summary>
		/// Super-armour charges used by superArmour: the first blocking hit is certain, the second
		/// is a coin flip.
		/// </summary>
		protected   short armour=2;
	//移動地点	
		public IRes.Math.Vector2 m_temp=new IRes.Math.Vector2(0.0f,0.0f);
		protected float m_colorAdd;

	//ターゲット
		public short m_waitTime=3;
		/// <summary>
		/// Ship to dock with; returnShip measures the distance to it.
		/// </summary>
		public BattleUnit m_returnShip;
		/// <summary>
		/// Units docked on this ship; repairFunc heals them and releases them.
		/// </summary>
		public List<BattleUnit> m_repair=new List<BattleUnit>();
		public BattleUnit m_target;
		public BattleUnit m_support;
		/// <summary>
		/// Position requested for this frame. moveUpdate and moveFor write it and keepArea clamps
		/// it to the field.
		/// </summary>
		public IRes.Math.Vector2 m_move=new IRes.Math.Vector2(0.0f,0.0f);
		public bool m_hitFlag;
	//ターゲット
	//ゲージ
		protected float m_tensionMaxCount;
		/// <summary>
		/// Remaining tension in whole seconds; setTensionMax stores frames divided by 60. A value
		/// of -1 locks it, because setTensionMax then returns without change.
		/// </summary>
		protected int m_tensionMax;
		protected OpIconObject m_opIcon;
		public OpIconObject m_buffIcon;

	//ゲージ	
		protected bool m_noMove;
		protected bool m_noWay;
		public float m_damageColor;
		public int m_damageIndex;
		public   float m_appreciation=-1.0f;
		/// <summary>
		/// Offset of the first marker along the guide line. moveUpdate advances it and wraps it at
		/// 60 to match the 60-unit marker spacing in drawLineAnim.
		/// </summary>
		private float pointerAnimTime;

		public short repairTime;
		public byte addStateAnimeNumber;
		/// <summary>
		/// Remaining uses per ability slot, in the order ability1, ability2, ability3, part,
		/// ability4. -1 means unlimited, because decrements are floored at -1; 0 means used up.
		/// resetUnitState reloads these for player units.
		/// </summary>
		public int[] m_useAbilityNums=new int[]{-1,-1,-1,-1,-1};
		public int m_supportIndex=-1;

		/// <summary>
		/// ユニット無敵残りフレーム
		/// </summary>
		protected int m_invincibleTimer;

		public bool no_drawUnit;
		public byte m_aiNumber;

	public  IRes.Math.Vector2 m_ferstpos=new IRes.Math.Vector2(0.0f,0.0f);
		public BattleUnit m_thisBreakUnit;
	public   bool m_palsy;
	public   short m_palsyTime;
	/// <summary>
	/// Attached weapon effect animations. While any exist, noWaySet, noMoveSet and their resets do
	/// nothing, and updateFireAnim clears both flags once the list empties.
	/// </summary>
	protected List<SpriteAnimeFirePack> m_fireAnims=new List< SpriteAnimeFirePack>();
	public   bool m_isBuff;
	public   short m_spBuffTime;
	public   bool m_isDamageShow;
	public   bool m_spAttackStart;

	public   bool m_spAttackUnit;
	public   bool skipDrawUnit;
	public   bool dedAnimPlay;
	public  IRes.Math.Vector2 m_drawOffset=new IRes.Math.Vector2(0.0f,0.0f);
	public   SpriteAnimeObject m_runStartAnime;
	public   bool noHitCheck;
	public float m_skillAddSpeed;
	/// <summary>
	/// Knockback strength, multiplied by 0.8 per moveUpdate. While it is positive, isAttack returns
	/// false and normal movement is skipped.
	/// </summary>
	public float m_moveHitPower;
	public IRes.Math.Vector2 m_movePowerVec=new IRes.Math.Vector2(0.0f,0.0f);
	public   BlowObject m_blowObject;
	public int main_sub_skill_num;
	public int sub_skill_num_1;
	public int sub_skill_num_2;
	public int sub_skill_num_3;
	public bool m_fAnimType;
	public bool m_advantage;
	public bool m_pressure;
	public bool m_three_way_cancel;
	public bool m_isUpCritical;
	public bool luck_shot_mode;
	public bool m_isUpHit;
	public bool m_isReduceShock;
	public   byte m_dropContainer;
	/// <summary>
	/// Returns false when no attack happened, which makes update call noAttackFunc.
	/// </summary>
	protected abstract bool attackFunc(BattleUnit target, ObjectManager manager);
	public abstract void drawFireLine();
	public abstract void hummerDraw(float offsetz);
	public abstract void weaponReset();
	public abstract List<WeaponInterface> enumWeapons();
	/// <summary>
	/// setupActiveAbility keeps one entry per concrete ability type by merging duplicates into it.
	/// </summary>
	protected   List<ActiveAbility> m_actAbility=new List<ActiveAbility>();

	protected BattleUnit(){
	}

	/// <summary>
	/// Minimal setup for units without weapons (containers): machine, manager, full HP.
	/// </summary>
	protected BattleUnit(UnitManager manager, MachineParameter param, bool hit){
		m_manager = manager;
		m_machine = param;
		m_nowHP = param.getHP();
		// m_hitFlag later decides whether destroying this unit gives tension to m_thisBreakUnit,
		// and whether drawHitUnit shows its marker.
		m_hitFlag = hit;
	}

	public virtual bool isContainer(){
		return false;
	}
	
	public virtual bool isRaidBoss(){
		return false;
	}
	
	/// <summary>
	/// Builds active abilities from all five option slots. Each created ability is merged through
	/// conbine into an existing entry of the same runtime type, or appended if there is none, so
	/// two slots that grant the same type end up as one combined entry.
	/// </summary>
	public void setupActiveAbility(){
		OpObject[] ops=getOpObjects();
		System.Array.ForEach(ops,(v)=>{
			
			foreach(var a in ActiveAbility.createObject(this ,v)){
				var type=a.GetType();
				int index=m_actAbility.FindIndex(v2=>v2.GetType()==type);
				if(index==-1){
					m_actAbility.Add(a);
				}else{
					m_actAbility[index].conbine(a);
				}
			}
		} );
	}
	
	/// <summary>
	/// Applies knockback unless it is blocked. Any weapon that reports shock invalidation blocks it
	/// silently. Blocking with a floating text: an option slot whose shock defence beats
	/// getRandom(100), or, while scene skill 0 is active, the army's shock defence beating such a
	/// roll. A successful call replaces any knockback in progress; it does not add to it.
	/// </summary>
	public  void addMoveHitPower(float pow,IRes.Math.Vector2 vec) {
		if(enumWeapons().Exists(v=>v.isInvalidationShock())){
			return ;	
		}

		if(System.Array.Exists(getOpObjects(),v=>v.getShockDef()>GameParameter.getRandom(100))){
			BattleScene.getEffectObjManager().add(new DmageDrawObject(this,"衝撃波無効",10,0));
			return ;
		}
		
		if(BattleScene.isSkill(0) && BattleScene.getDefShock(getArmy()) >GameParameter.getRandom(100))	{
			BattleScene.getEffectObjManager().add(new DmageDrawObject(this,"衝撃波無効",10,0));
			return ;
		}
		
		m_moveHitPower = pow;
		m_movePowerVec = vec;
	}
	
	/// <summary>
	/// Loads the movement animation by the unit's graphic ID, or by its own ID when the graphic ID
	/// is 0 or 30000000; graphic ID 0 with unit ID 123 gives anim/123_a.bytes under UNIT_PATH. A
	/// missing file falls back to 30000000_a.bytes. The transform animation loads only when its
	/// file exists; otherwise move_sub_obj stays null and transformUnit keeps the current draw_obj.
	/// </summary>
	public  void loadAnim() {
		string filename=null;
		System.Func<UnitObject,string> getPathFunc=(u)=>{
			int gid=u.getGraphicID();
			return GameResourcesRoot.UNIT_PATH+"anim/"+(
					(gid==0 || gid==30000000)?u.getID():gid
					)+"_a.bytes";
		};
		
		filename=getPathFunc( m_machine.m_unit);
		if(!FileLoader.isFileInArchive(filename)){
			filename=GameResourcesRoot.UNIT_PATH+"anim/30000000_a.bytes";
		}
		move_obj=new SpriteAnimeObject();
		move_obj.LoadFromFile(filename);
		move_obj.ChangeSeq(m_way);
		move_obj.Update();

		if(m_transform!=null){
			filename=getPathFunc(m_transform);
			if(FileLoader.isFileInArchive(filename)){
				move_sub_obj=new SpriteAnimeObject();
				move_sub_obj.LoadFromFile(filename);
				move_sub_obj.ChangeSeq(m_way);
				move_sub_obj.Update();
			}
		}
	}
	
	
	/// <summary>
	/// Creates the stun effect once, picking the effect file by unit size 1, 2 or 3. Size 0, or an
	/// animation that already exists, leaves m_damageAnim unchanged; palsyFunc drops it when the
	/// stun ends.
	/// </summary>
	public void createPalsyAnim(){
		if(m_damageAnim==null) {
			switch(m_machine.m_unit.getSize()) {
				case 0:
					break;
				case 1:
					m_damageAnim=new SpriteAnimeObject();
					m_damageAnim.LoadFromFile(GameResourcesRoot.EFFECT_PATH+"attack/3017_a.bytes");
					m_damageAnim.ChangeSeq(0);
					break;
				case 2:
					m_damageAnim=new SpriteAnimeObject();
					m_damageAnim.LoadFromFile(GameResourcesRoot.EFFECT_PATH+"attack/3018_a.bytes");
					m_damageAnim.ChangeSeq(0);
					break;
				case 3:
					m_damageAnim=new SpriteAnimeObject();
					m_damageAnim.LoadFromFile(GameResourcesRoot.EFFECT_PATH+"attack/3019_a.bytes");
					m_damageAnim.ChangeSeq(0);
					break;
			}
		}
	}
	
	/// <summary>
	/// Reads row effectid from the manager's attack animation database, loads it and picks the
	/// weapon class from its type column. Some classes are shared through a flag or variant number:
	/// types 43 to 46 all pick BeamFunnelWeapon with a boolean and variant 0 or 1. Any type without
	/// a case, such as 18, gives a DummyWeapon. Type 99 is also special elsewhere:
	/// animetionOnlyWeapon, updateAnimation and moveUpdate treat it as animation only.
	/// </summary>
	public WeaponInterface createWeapon(int effectid, UnitManager manager, WeaponInterface.AddParam p) {
		// A null add-parameter is replaced, so every factory receives an instance.
		p = p ?? new WeaponInterface.AddParam();
		BattleAnimetionData data = new BattleAnimetionData();
		data.param.createCsvReader(manager.m_attackAnimDatabase, effectid);
		data.load();
		switch (data.param.type) {
			case 1:
				return CloseWeapon.createObject(data, this, p, false);
			case 2:
				return  WeaponTester.createObject(data, this, p);
			case 3:
				return WideWeaponType1.createObject(data, this, p);
			case 4:
				return WideWeaponType2.createObject(data, this, p);
			case 5:
				return WideWeaponType3.createObject(data, this, p);
			case 6:
				return FunnelWeapon.createObject(data, this, p ,false);
			case 7:
				return HammerWeapon.createObject(data, this, p);
			case 8:
				return LargeBeamWeapon.createObject(data, this, p, LargeBeamWeapon.Flag.FLAG_ALL);
			case 9:
				return LargeBeamWeapon.createObject(data, this, p, LargeBeamWeapon.Flag.FLAG_LINE);
			case 10:
				return LargeBeamWeapon.createObject(data, this, p, LargeBeamWeapon.Flag.FLAG_LINE);
			case 11:
				return AllRangeWeapon.createObject(data, this, p);
			case 12:
				return RodWeapon.createObject(data, this, p);
			case 13:
				return LandingWideWeapon.createObject(data, this, p);
			case 14:
				return LandingWideWeapon2.createObject(data, this, p);
			case 15:
				return LandingWideWeapon3.createObject(data, this, p);
			case 16:
				return FeatherWeaponType1.createObject(data, this, p);
			case 17:
				return FeatherWeaponType2.createObject(data, this, p);
			case 22:
				return FingerWeapon.createObject(data, this, p);
			case 26:
				return AreaCloseWeapon.createObject(data, this, p);
			case 27:
				return SphereBulletWeapon.createObject(data, this, p ,false);
			case 28:
				return FunnelWeapon.createObject(data, this, p ,true);
			case 29:
				return LandingWideWeaponType2.createObject(data, this, p);
			case 30:
				return LandingWideWeaponType22.createObject(data, this, p);
			case 31:
				return LandingWideWeaponType23.createObject(data, this, p);
			case 32:
				return RandomHitRifle.createObject(data, this, p, false);
			case 33:
				return RandomHitRifle.createObject(data, this, p, true);
			case 34:
				return CloseWeapon.createObject(data, this, p, true);
			case 35:
				return AssaultWeapon.createObject(data, this, p);
			case 36:
				return LandingWideWeaponType24.createObject(data, this, p);
			case 37:
				return LandingWideWeaponType25.createObject(data, this, p);
			case 38:
				return LandingWideWeaponType26.createObject(data, this, p);
			case 39:
				return LargeBeamWeapon.createObject(data, this, p, LargeBeamWeapon.Flag.FLAG_NONE);
			case 40:
				return SphereBulletWeapon.createObject(data, this, p, true);
			case 41:
				return MultiLargeBeamWeapon.createObject(data,this, p, false);
			case 42:
				return MultiLargeBeamWeapon.createObject(data,this, p, true);
			case 43:
				return BeamFunnelWeapon.createObject(data, this, p ,false ,0);
			case 44:
				return BeamFunnelWeapon.createObject(data, this, p ,true ,0);
			case 45:
				return BeamFunnelWeapon.createObject(data, this, p ,false ,1);
			case 46:
				return BeamFunnelWeapon.createObject(data, this, p ,true ,1);
			case 47:
				return OptionWeapon.createObject(data, this, p ,0);
			case 48:
				return OptionWeapon.createObject(data, this, p ,1);
			case 49:
				return OptionWeapon.createObject(data, this, p ,2);
			case 50:
				return OptionWeapon.createObject(data, this, p ,3);
			case 51:
				return ForceFix.FixedAllRangeWeapon.createObject( data, this,p);
			case 52:
				return ForceFix.FixedFunnelWeapon.createObject( data, this,p ,false);
			case 53:
				return ForceFix.FixedFunnelWeapon.createObject( data, this,p ,true);
			case 54:
				return FingerWeaponEx.createObject(data, this, p);
			case 55:
				return MultiLandingWideWeapon.createObejct(data,this, p);
			case 56:
				return FunnelChargeWeapon.createObject(data,this, p);
			case 57:
				return FinFunnelWeapon.createObject(data,this, p,true);
			case 58:
				return GNLauncherWeapon.createObject(data,this, p);
			case 59:
				return SFRFire.createObject(data,this, p);
			case 90:
				return RaidBossClose.createObject(data, this, p);
			case 99:
				return RaidBossAnimWeapon.createObject(data, this, p);
		}
		return DummyWeapon.createObject(data, this, p);
	}

	/// <summary>
	/// Starts the break animation. If the animation carries the user data "vanish", the unit sprite
	/// is hidden only when that event fires during playback; otherwise it is hidden at once.
	/// dedAnimPlay makes updateAnimation and draw drive m_breakObj.
	/// </summary>
	public  void setDedState() {
		m_damageAnim=null;
		if(m_breakObj.isUserDataString("vanish")){
			
			m_breakObj.setUserDataCallback((string str)=>{
				if(str=="vanish"){
					skipDrawUnit=true;
				}
			});
				
		}else{
			skipDrawUnit=true;
		}
		dedAnimPlay = true;
	}
	
	/// <summary>
	/// Once the break animation has ended, counts the loss for the side (army 1 as a break, army 0
	/// as a player break) and moves to state 4. If this unit has m_hitFlag, the unit that destroyed
	/// it gets ten seconds of tension (600 frames / 60) with a cut-in. Every call after the end
	/// repeats the counting, so the caller must stop once this returns true.
	/// </summary>
	public bool updateDedAnim()
	{
		if(m_breakObj.isEnd()) {

			if(m_army==1){
				BattleChecker.addBreak();
			}else if(m_army==0){
				BattleChecker.addPlayerBreak();
			}
			m_state = 4;
			if(m_thisBreakUnit!=null && m_hitFlag) {
				m_thisBreakUnit.setTensionMax(600, true);
			}
		}
		return m_breakObj.isEnd();
	}

	/// <summary>
	/// Handles death. States 4 and 8 are final here. State 7 keeps HP and effects at zero, kills
	/// units docked in m_repair and finishes like updateDedAnim when the break animation ends. A
	/// unit at HP 0 or below loses its effects, buff, tension and docked units. It then takes the
	/// scripted path if the script manager has a break_unit_NN label; otherwise it enters state 7
	/// with a guide message.
	/// </summary>
	public virtual void dedCheck(){
		
		if(m_state==4 || m_state==8 ) return ;
		
		if(m_state == 7 ) {
			m_nowHP = 0;
			m_colorAdd = 0.0f;
			m_damageColor = 0.0f;
			m_damageIndex = 0;
			// Units docked on this ship die with it.
			for(int i=0; i<m_repair.Count; i++)
			{
				m_repair[i].m_nowHP = 0;
				m_repair[i].m_state = 4;
			}
			if(m_breakObj.isEnd()) {

				if(m_army==1){
					BattleChecker.addBreak();
				}else if(m_army==0){
					BattleChecker.addPlayerBreak();
				}
				m_state = 4;
				if(m_thisBreakUnit!=null && m_hitFlag) {
					m_thisBreakUnit.setTensionMax(600, true);
				}
			}
			return ;
		}
		
		if(m_nowHP <= 0) {
			m_fireAnims.Clear();
			m_returnShip=null;
			m_superAnim = null;
			spBuffEnd();
			// Only positive tension is cleared, so a locked value of -1 survives death.
			if(m_tensionMax > 0) {
				m_tensionMax = 0;
			}
			for(int i=0; i<m_repair.Count; i++)
			{
				m_repair[i].m_nowHP = 0;
				m_repair[i].m_state = 4;
			}
			var manager=BattleScene.getScriptManager();
			// The label pads the ID to two digits, so m_id 3 looks for break_unit_03.
			if(manager!=null && manager.isLabel("break_unit_"+string.Format("{0:00}",m_id))){
				// State 8 makes later dedCheck calls return at once, leaving the unit to the
				// queued events.
				m_state = 8;
				m_colorAdd = 0.0f;
				m_damageColor = 0.0f;
				m_nowHP = 0;
				m_damageIndex = 0;
				m_manager.updateTarget();
				// Loads the size-based stun effect even when one already exists, unlike
				// createPalsyAnim.
				switch (m_machine.m_unit.getSize()) {
					case 0:
						break;
					case 1:
						m_damageAnim=new SpriteAnimeObject();
						m_damageAnim.LoadFromFile(GameResourcesRoot.EFFECT_PATH+"attack/3017_a.bytes");
						m_damageAnim.ChangeSeq(0);
						break;
					case 2:
						m_damageAnim=new SpriteAnimeObject();
						m_damageAnim.LoadFromFile(GameResourcesRoot.EFFECT_PATH+"attack/3018_a.bytes");
						m_damageAnim.ChangeSeq(0);
						break;
					case 3:
						m_damageAnim=new SpriteAnimeObject();
						m_damageAnim.LoadFromFile(GameResourcesRoot.EFFECT_PATH+"attack/3019_a.bytes");
						m_damageAnim.ChangeSeq(0);
						break;
				}
				m_palsy=false;
				m_spAttackStart=false;

				
				// Queues three events, each with its own numeric timing argument: a camera zoom
				// toward the unit's y minus 240 (2200), the break script named by the same label
				// (2100), and a camera return (700).
				BattleScene.getEventManager().setEventObject(
				CameraSetEvent.createObject(m_manager, (m_pos.y-240.0f) , -1, CameraManager.ZOOM_LEVEL.IN,false, 2200)
				);
				
				BattleScene.getEventManager().setEventObject(
				ScriptEventObject.createObject(manager,"break_unit_"+string.Format("{0:00}",m_id),m_manager,1000*2+100)
				);
				
				BattleScene.getEventManager().setEventObject(
				ReturnCameraObject.createObject(m_manager, m_manager.m_offset, m_manager.m_cameraTarget, m_manager.m_cameraArmy, true, 1000*0+700)
				);
			} else {
				// Without a script label the unit plays its break animation, then the manager is
				// asked to refresh targets.
				m_state = 7;
				m_colorAdd = 0.0f;
				m_damageColor = 0.0f;
				m_nowHP = 0;
				m_damageIndex = 0;
				setDedState();
				m_manager.updateTarget();
			
				if(m_army==0){
					BattleScene.addGuideMessage(m_machine.m_unit.getName()+"が撃破されました。");
				}else if(m_army==1){
					BattleScene.addGuideMessage(m_machine.m_unit.getName()+"を撃破しました。");
				}
				
				
				return ;
			}
		}
		
	}
	
	/// <summary>
	/// Places the unit sprite at m_pos shifted by the shake entry for m_damageIndex and by 15 down
	/// in y, scaled by the size table. Index 2, for example, puts it at x-7 and y-23. A type 99
	/// weapon freezes the sprite at speed 0. The break, stun, start and aura animations follow the
	/// same position, and updateFireAnim advances the attached fire animations and removes finished
	/// ones.
	/// </summary>
	public virtual void updateAnimation(){
		
		// moveFor sets chenge when the facing changes, so the sequence switch happens once per
		// change.
		if(chenge){
			draw_obj.ChangeSeq(m_way);
			chenge=false;
		}
		
	
		draw_obj.m_pos.x = m_pos.x + damageOffsetx[m_damageIndex];
		draw_obj.m_pos.y = m_pos.y - 15 + damageOffsety[m_damageIndex];
		draw_obj.m_pos.z = -0.5f;

		draw_obj.m_scale.x =drawSize();
		draw_obj.m_scale.y =drawSize();
		draw_obj.m_scale.z = 1;
		if(m_weapon != null) {
		
			if(m_weapon.getParam().param.type!=99){
				draw_obj.m_speed = 1.0f;
			}else{
				draw_obj.m_speed = 0.0f;
			}
		} else {
			draw_obj.m_speed = 1.0f;
		}
		draw_obj.Update();

		if(dedAnimPlay)
		{
			m_breakObj.m_pos.x = m_pos.x + damageOffsetx[m_damageIndex];
			m_breakObj.m_pos.y = m_pos.y - 15 + damageOffsety[m_damageIndex];
			m_breakObj.m_pos.z = -0.5f;
			m_breakObj.m_scale.x = drawSize();
			m_breakObj.m_scale.y = drawSize();
			m_breakObj.m_scale.z = 1;
			m_breakObj.m_speed = 1.0f;
			m_breakObj.Update();
		}
		updateFireAnim();
		if(m_damageAnim != null)
		{
			m_damageAnim.m_pos.x = m_pos.x + damageOffsetx[m_damageIndex];
			m_damageAnim.m_pos.y = m_pos.y - 15 + damageOffsety[m_damageIndex];
			m_damageAnim.m_pos.z = -0.5f;
			m_damageAnim.m_scale.x = 1;
			m_damageAnim.m_scale.y = 1;
			m_damageAnim.m_scale.z = 1;
			m_damageAnim.m_speed = 1.0f;
			// While the unit is stunned, the effect's sound flag is turned off on every update.
			if(m_palsy) {
				m_damageAnim.setSeFlag(false);
			}
			m_damageAnim.Update();
		}

		//オーラ出力
		if( m_runStartAnime != null)
		{
			// The start animation removes itself when it ends; until then draw shows it instead of
			// m_superAnim.
			if(m_runStartAnime.isEnd()) {
				m_runStartAnime = null;
			}else{
				m_runStartAnime.m_pos.x = draw_obj.m_pos.x;
				m_runStartAnime.m_pos.y = draw_obj.m_pos.y;
				m_runStartAnime.m_pos.z = draw_obj.m_pos.z - 0.1f;
				m_runStartAnime.Update();
			}

		}
		
		if(m_superAnim != null) {
			m_superAnim.m_pos.x = draw_obj.m_pos.x;
			m_superAnim.m_pos.y = draw_obj.m_pos.y;
			m_superAnim.m_pos.z = draw_obj.m_pos.z - 0.1f;
			m_superAnim.Update();
		}
		
	}
	//スーパーアーマー
	public bool CanSuperArmour(){
			return armour >= 1 && IsOwnUnitForShortRange();

	}

	/// <summary>
	/// Works out m_move for this frame; moveUpdate itself never assigns m_pos. Order of precedence:
	/// knockback; a stun or special attack holding position; type 99 weapons; fixed-animation mode;
	/// abilities; command mode 2; following a support; point movement; and last the AI when there
	/// is a target. Most exits go through keepArea, but the hold-position exits and ability-driven
	/// moves return before it.
	/// </summary>
	public virtual void moveUpdate() {
		if(m_nowHP <= 0 || m_state == 6) {
			return;
		}
		
		bool noMoveInvalid= m_weapon != null && m_weapon.m_data.param.type == 99;
		if(!noMoveInvalid && m_moveHitPower > 0.0f) {
				
				// Knockback decays by 20% per call. A push of 10 falls to 8, then 6.4, and is
				// cleared on the 21st call, the first time it drops to 0.1 or below (about 0.092).
				m_moveHitPower *= 0.8f;
				
				if(m_moveHitPower <= 0.1f) {
					m_moveHitPower = 0.0f;
				} else {
					// The target is measured from the current position each frame, so the unit
					// slides along m_movePowerVec by the current strength.
					m_move.x = m_pos.x + m_movePowerVec.x * m_moveHitPower;
					m_move.y = m_pos.y + m_movePowerVec.y * m_moveHitPower;
				}
				// Stunned or special-attacking units still slide but skip everything else.
				if(m_palsy){

					keepArea( ref m_move);
					return;
				}
				if(m_spAttackStart){

					keepArea( ref m_move);
					return;
				}
		}


		if(m_palsy){
			m_move.copy(m_pos);
			return;
		}
		if(m_spAttackStart){
			m_move.copy(m_pos);
			return;
		}
		// A type 99 weapon keeps whatever m_move already holds.
		if(noMoveInvalid){
			return;
		}

		
		
		// The marker offset advances only while a guide line can be drawn: during a point move,
		// with a support link, or with a target.
		if((m_target == null && m_state == 1) || m_support != null || getTarget() != null) {
				pointerAnimTime++;
				if(pointerAnimTime >= 60.0f) {
					pointerAnimTime = 0;
				}
		}
		
		
		// Fixed-animation units stay in place; their weapon drives them through moveActionFunc.
		if(m_fAnimType)
		{
			m_move.copy(m_pos);
			keepArea(ref m_move);
			return ;
		}
		
		// During knockback this whole block is skipped, and only keepArea runs on the slide
		// target.
		if(m_moveHitPower <= 0.0f) {

		// The first ability whose moveUnit returns true takes over, and its result is not clamped
		// here.
		if(!m_priorty && m_actAbility.Exists(v=>v.moveUnit(this))){
			return ;
		}
		
		
		
		// Command mode 2 holds player units that are neither prioritised nor in runaway mode;
		// stopAttackMode blocks their attacks with the same test.
		if(!m_priorty && BattleScene.getCommandMode() == 2 && m_army == 0 && !m_ai.runawayMode) {

			
			m_move.copy(m_pos);
			return;
		} else if(getTarget() == null) {
			if(m_support != null) {
				IRes.Math.Vector2 dis = m_support.m_pos - m_pos;
				float len = IRes.Math.Vector2.lenght(dis);
				// Distance is edge to edge; within 50 units the unit stops following and returns
				// to state 0.
				len = len - (getSize()+m_support.getSize());
				if(len <= 50.0f){
					m_state = BattleParameterUtil.UNIT_STATE_NONE;
					m_move.copy(m_pos);
					return;
				}else{
					moveFor(m_support.m_pos);
					return;
				}
			} else {
				if(m_ai.runawayMode) {
					m_move.copy(m_pos);
				} else if(m_state == BattleParameterUtil.UNIT_STATE_MOVE_POINT || (m_army==0 && BattleScene.getCommandMode() == 1
					|| m_army==0 && BattleScene.getCommandMode() == 4)) {
					if(m_state != BattleParameterUtil.UNIT_STATE_MOVE_POINT) {
							if(m_army == 0 && BattleScene.getCommandMode() == 1) {
								m_temp.copy(m_pos.x, -1);
							} else if(m_army==0 && BattleScene.getCommandMode() == 4) {
								m_temp.copy(m_pos.x, 961);
							}
					}
					IRes.Math.Vector2 dis = m_temp - m_pos;
					float len = IRes.Math.Vector2.lenght(dis);
					// Arriving within 0.001 ends a point move: state 0, priority cleared and
					// facing applied again.
					if(len <= 0.001f) {
						chenge = true;
						m_priorty = false;
						m_state = BattleParameterUtil.UNIT_STATE_NONE;
						m_move.copy(m_pos);
						return;
					} else {
						moveFor(m_temp);
					}
				} else {
					m_move.copy(m_pos);
				}
			}
		} else {
			// When there is a target, the AI decides the movement.
			m_ai.update();
		
		}
		}
		keepArea(ref m_move);
	}
	/// <summary>
	/// Clamps x to [size, 720 - size] and y to [0.8 size, 960 - 0.8 size], using the same 0.8
	/// factor drawCircle uses. Except for AI number 90, y is further capped so that y + 0.8 size
	/// stays at most 890. For size 30 this gives x in 30..690 and y in 24..866.
	/// </summary>
	private void keepArea(ref IRes.Math.Vector2 pos)
	{
		// CLAMP takes the upper bound first, then the lower bound, then the value.
		pos.x = IRes.Math.Common.CLAMP(720 - getSize(), getSize(), pos.x);
		pos.y = IRes.Math.Common.CLAMP(960 - (getSize() * 0.8f), getSize()*0.8f, pos.y);
		
		if(m_aiNumber==90){
			return;	
		}
		if(pos.y + (getSize() * 0.8f)> 890)
		{
			pos.y = 890 - (getSize() * 0.8f);
		}
	}
	
	/// <summary>
	/// Steps toward pos by at most getMoveSpeed() and lands exactly on it when closer. A target 100
	/// units away with speed 5 gives ratio 0.05, a 5-unit step; at 3 units away the ratio caps at
	/// 1. Facing follows the dominant axis, with ties going to y. m_noWay freezes the facing and
	/// m_noMove freezes the position.
	/// </summary>
	public  void moveFor(IRes.Math.Vector2 pos) {
		IRes.Math.Vector2 me = pos - m_pos;
		// A zero offset returns early, which also avoids dividing by a zero distance below.
		if(me.x==0 && me.y==0)
		{
			m_move.copy(m_pos);
			return;
		}
		if(!m_noWay) {
				byte w = 0;
				if(IRes.Math.Common.ABS(me.x) > IRes.Math.Common.ABS(me.y)) {
					w = (byte)((me.x >= 0 ) ? 1 : 2);
				} else {
					w = (byte)((me.y >= 0) ? 0 : 3);
				}
				if(w != m_way) {
					m_way = w;
					chenge = true;
				}
		}
		if(m_noMove) {
			m_move.copy(m_pos);
			return;
		}
		float speed = Mathf.Sqrt(me.x * me.x + me.y * me.y);
		float ratio = IRes.Math.Common.MIN((getMoveSpeed() / speed) ,1.0f);
		m_move.copy(m_pos.x + me.x * ratio, m_pos.y + me.y * ratio);
	}
	
	
	
	/// <summary>
	/// A supporting unit takes its target from the unit it supports, recursively. Supporting
	/// itself, or a unit that supports it back, clears m_support and returns null.
	/// </summary>
	public BattleUnit getTarget(){
		if(m_support!=null){
			if(m_support == this){
				m_support = null;
				return null;
			}
			
			if(m_support.m_support == this){
				m_support = null;
				return null;
			}
			
			return m_support.getTarget();
		}
		
		return m_target;
	}
	
	/// <summary>
	/// Drops a target whose HP is exactly 0 and releases priority, then lets the AI choose.
	/// </summary>
	public virtual void updateTarget() {
		if(m_target != null && m_target.getNowHP() == 0) {
			m_target = null;
			m_priorty = false;
		}
		m_ai.updateTarget();
	}
	
	
	protected virtual void repairCallFunc(){
		
	}

	/// <summary>
	/// Docks once within 10 units edge to edge of m_returnShip, unless stunned, in a special attack
	/// or already docked. State 6 stops update and moveUpdate, repairTime 60 sets the minimum stay,
	/// and the ship's repairFunc takes over healing.
	/// </summary>
	protected virtual bool returnShip() {

		if(m_returnShip!=null && !m_palsy && !m_spAttackStart && m_state != 6){
			IRes.Math.Vector2 diff = m_pos - m_returnShip.m_pos;
			float mydis = IRes.Math.Common.MAX(0,IRes.Math.Vector2.lenght(diff) - getSize() - m_returnShip.getSize());
			if(mydis <=10) {
			BattleScene.addGuideMessage(m_machine.m_unit.getName()+"が母艦に着艦。ＨＰ回復を行います。");
				m_state = 6;
				repairTime = 60;
				m_returnShip.m_repair.Add(this);
				repairCallFunc();
				m_manager.updateTarget();
				return true;
			}
		}
		return false;
	}

	
	/// <summary>
	/// Runs only on ships. Each call heals every docked unit by a rarity-based fraction of its unit
	/// HP, scaled by the ship's repair-speed bonus: rarity 1 with 10000 HP and bonus 1 heals 10 HP
	/// per call, so 1000 calls from empty. Rarities not listed keep rate 1, which refills in one
	/// call. A unit leaves once it is full and its 60-call timer has run out, placed toward -y by
	/// 0.8 of the two sizes, back in state 0 and visible.
	/// </summary>
	protected virtual void repairFunc() {
		if(!isShip()) {
			return ;
		}
		for(int i=0; i<m_repair.Count; i++)
		{
			BattleUnit rep = m_repair[i];
						double rate = 1;
						switch(rep.m_machine.m_unit.getRarity()){
							case 1:rate=0.0010f;break;
							case 2:rate=0.00116f;break;
							case 3:rate=0.00133f;break;
							case 4:rate=0.0015f;break;
							case 5:rate=0.0016f;break;
							case 6:rate=0.0018f;break;
							case 7:rate=0.002f;break;
							case 8:rate=0.00216f;break;
						}
						rate *= m_machine.getAddUnit_RepirSpeed();
						var hp=rep.m_machine.m_unit.getHp();
						rep.m_nowHP = System.Math.Min(hp, rep.m_nowHP + (long)(hp*rate));
			rep.repairTime = (short)IRes.Math.Common.MAX(0, rep.repairTime - 1);
			if(rep.m_nowHP >= hp && rep.repairTime == 0)
			{
				rep.m_pos.copy(m_pos);

				rep.m_pos += (new IRes.Math.Vector2(0.0f, -1.0f )*(rep.m_machine.m_unit.getSize() + getSize()) * 0.8f);
				rep.m_returnShip = null;
				rep.m_state = 0;
				rep.m_priorty = false;
				rep.skipDrawUnit = false;
				rep.no_drawUnit = false;
				rep.dedAnimPlay = false;
				m_manager.updateTarget();
				BattleScene.addGuideMessage(rep.m_machine.m_unit.getName()+"が母艦より出撃。戦線へ復帰します。");
				// Removing at i and stepping i back stops the next docked unit from being skipped.
				m_repair.RemoveAt(i);
				i--;
			}
		}
	}

	/// <summary>
	/// Each of ability1, ability2, ability3 and part whose ID is 10000040 restores 2% of max HP,
	/// clamped to the max; two such slots on a 5000 HP unit give 200 per call. Dead units are
	/// skipped.
	/// </summary>
	public void autoRepair() {
		if(m_nowHP <= 0)
		{
			return ;
		}
		if(m_machine.m_ability1.getID() == 10000040) {
			m_nowHP = IRes.Math.Common.CLAMP(m_machine.getHP(), 0, m_nowHP + (long)(m_machine.getHP() * 0.02));
		}
		if(m_machine.m_ability2.getID() == 10000040) {
			m_nowHP = IRes.Math.Common.CLAMP(m_machine.getHP(), 0, m_nowHP + (long)(m_machine.getHP() * 0.02));
		}
		if(m_machine.m_ability3.getID() == 10000040) {
			m_nowHP = IRes.Math.Common.CLAMP(m_machine.getHP(), 0, m_nowHP + (long)(m_machine.getHP() * 0.02));
		}
		if(m_machine.m_part.getID() == 10000040) {
			m_nowHP = IRes.Math.Common.CLAMP(m_machine.getHP(), 0, m_nowHP + (long)(m_machine.getHP() * 0.02));
		}
	}
	/// <summary>
	/// Restores the fourth ability's buff-repair fraction of max HP: 0.05 on 4000 HP adds 200, and
	/// a zero or negative value adds nothing.
	/// </summary>
	public void buffRepair_func() {
		double num = 0;
		float rep = m_machine.m_ability4.getBuffRepair();
		if(rep > 0.0f){
			num += rep;
		}
		long add = (long)(num * m_machine.getHP());
		m_nowHP = IRes.Math.Common.CLAMP(m_machine.getHP(), 0, m_nowHP + add);
	}

	/// <summary>
	/// Counts the stun down by one per update; at zero it also clears the stun effect and the
	/// pressure and damage-display flags.
	/// </summary>
	protected virtual void palsyFunc() {
		if(m_palsy)
		{
			m_palsyTime -= 1;
			if(m_palsyTime <= 0)
			{
				m_palsyTime = 0;
				m_palsy = false;
				m_damageAnim = null;
				m_pressure=false;
				m_isDamageShow=false;
			}
		}
	}
	
	/// <summary>
	/// A timed buff ends through spBuffEnd when its counter reaches 0.
	/// </summary>
	protected virtual	void spBuffFunc() {
		if(m_isBuff) {
			m_spBuffTime -= 1;
			if(m_spBuffTime <= 0) {
				spBuffEnd();
			}
		}
	}

	/// <summary>
	/// Replaces the fourth ability slot with a fresh OpObject.createObjectNoSave(0, 0) and clears
	/// the buff timer and flags.
	/// </summary>
	protected virtual void spBuffEnd() {
		m_machine.m_ability4 = OpObject.createObjectNoSave(0, 0);
		m_spBuffTime = 0;
		m_isBuff = false;
		m_isDamageShow = false;
	}

	/// <summary>
	/// Dead or docked units skip update entirely.
	/// </summary>
	protected virtual bool isActive() {
		if(m_nowHP <= 0 || m_state == 6) {
			return false;
		}
		return true;
	}
		
	/// <summary>
	/// Converts frames to whole seconds by integer division: 600 gives 10, 90 gives 1. A locked
	/// value of -1 is kept and no cut-in is shown.
	/// </summary>
	public void setTensionMax(int time = 600, bool effect = false) {
		if(m_tensionMax == -1) {
			return ;
		}
		m_tensionMax = time / 60;
		if(effect) {
			BattleScene.getEventManager().setEventObject(CutinObject.createObject(this));
		}
	}

	public void setInvincible(int time) {
		m_invincibleTimer = time;
	}
	/// <summary>
	/// Fades the damage tint by 4 and the shake index by 1 per update, both floored at 0.
	/// </summary>
	protected virtual void damegeFunc() {
		m_damageColor = IRes.Math.Common.MAX(0, m_damageColor - 4);
		m_damageIndex = IRes.Math.Common.MAX(0, m_damageIndex - 1);
	}
	
	protected virtual void blowFunc() {
		if(m_blowObject != null) {
			m_blowObject.update(this);
		}
	}
	
	/// <summary>
	/// Handles the aura and the tension countdown. With tension and no runaway, or in runaway mode
	/// 2, the 3022 aura (3023 for ships) is created once under marker 1. Runaway mode or an active
	/// HP-triggered ability uses the 3026 aura under marker 2 instead; any other case clears the
	/// aura and the marker.
	/// </summary>
	protected virtual void tensionMaxFunc() {
		

		if((m_tensionMax != 0 && !m_ai.runawayMode) || m_ai.runawayMode2)
		{
			//アニメオブジェクトをアニメに生成
			if(m_superAnim == null)
			{
				m_superAnim = new SpriteAnimeObject();
				if(m_machine.isShip()) {
					m_superAnim.LoadFromFile(GameResourcesRoot.EFFECT_PATH+"attack/3023_a.bytes");
				} else {
					m_superAnim.LoadFromFile(GameResourcesRoot.EFFECT_PATH+"attack/3022_a.bytes");
				}
				m_superAnim.ChangeSeq(0);
				addStateAnimeNumber = 1;
			}
			// Time only builds up while the manager is counting and not in the
			// all-enemies-destroyed time-up.
			if(m_manager.isTimeCount() && !m_manager.isEnemyAllDestroyTimeUp())
			{
				m_tensionMaxCount += Time.deltaTime;
			}
			if(m_tensionMax > 0)
			{
				// Subtracting 1 rather than zeroing keeps the leftover, so 1.3 seconds becomes 0.3
				// toward the next tick; at most one second is taken per call.
				if(m_tensionMaxCount >= 1.0f)
				{
					m_tensionMaxCount -= 1.0f;
					m_tensionMax = IRes.Math.Common.MAX(0, m_tensionMax - 1);
				}
				// The marker check drops only an aura this branch created; TensionDown is added
				// when tension reaches zero.
				if(m_tensionMax == 0)
				{
					if(addStateAnimeNumber == 1) {
						m_superAnim = null;
						addStateAnimeNumber = 0;
					}
					
					m_tensionMaxCount = 0;
            BattleScene.getEffectObjManager().add(TensionDown.createObject(this));
				}
			}
		}
		else if(m_ai.runawayMode || isDrawActHp() || m_ai.runawayMode2) {
			
			if(m_manager.isTimeCount() && !m_manager.isEnemyAllDestroyTimeUp())
			{
				m_tensionMaxCount += Time.deltaTime;
			}

			if(m_tensionMax > 0)
			{
				if(m_tensionMaxCount >= 1.0f)
				{
					m_tensionMaxCount -= 1.0f;
					m_tensionMax = IRes.Math.Common.MAX(0, m_tensionMax - 1);
				}
				if(m_tensionMax == 0)
				{
				  m_tensionMaxCount = 0;
				  BattleScene.getEffectObjManager().add(TensionDown.createObject(this));
				}
			}
			// Rebuilt, together with setOPEffect, whenever the marker is not 2, so a tension aura
			// is replaced on the next call.
			if(m_superAnim == null || addStateAnimeNumber != 2) {
				//オーラ出力
				setOPEffect();
				//アニメオブジェクトをアニメに生成
				m_superAnim = new SpriteAnimeObject();
						m_superAnim.LoadFromFile(GameResourcesRoot.EFFECT_PATH+"attack/3026_a.bytes");
				m_superAnim.ChangeSeq(0);
				addStateAnimeNumber = 2;
				
			}
			
		}else {
			addStateAnimeNumber = 0;
			m_superAnim = null;
		}
	}
	
	/// <summary>
	/// While the army's skill is active, m_colorAdd rises by 0.2 per update and wraps from 8 to -8.
	/// Over about 80 updates its square sweeps from 64 down to 0 and back up. draw adds twice that
	/// square, 0 to 128, to the tint as a pulse; otherwise it is 0.
	/// </summary>
	protected virtual void skillcombFunc() {
		if(BattleScene.isSkill(m_army))
		{
			m_colorAdd = IRes.Math.Common.MIN(8, m_colorAdd + 0.2f);
			if(m_colorAdd >= 8.0f)
			{
				m_colorAdd = -8;
			}
		}else {
			m_colorAdd = 0;
		}
	}

	/// <summary>
	/// Timers and effects run first, then docking, which ends the update once the unit docks. After
	/// the isAttack gate, passive abilities update and may skip the attack. Weapon-driven movement,
	/// animation-only weapons and command-mode holds can each end the update before target
	/// selection and attackFunc.
	/// </summary>
	public virtual void update(ObjectManager manager) {
		if (!isActive())
			return;

		// Only positive values count down; IsInvincible reports any nonzero value.
		if (m_invincibleTimer > 0)
			--m_invincibleTimer;

		palsyFunc();
		spBuffFunc();
		if (returnShip())
			return;

		repairFunc();
		damegeFunc();
		blowFunc();
        tensionMaxFunc(); //複合
		skillcombFunc();

		if (!isAttack())
			return;

		//            パッシブスキル
		m_actAbility.ForEach(v => v.update(this, BattleScene.getObjectManager()));
		if (m_actAbility.Exists(v => v.IsSkipAttack))
			return;

		//            移動系アニメーション開始
		if (moveActionFunc(manager))
		    return;

		    if (animetionOnlyWeapon())
		        return ;
        
		//            攻撃不可設定
		    if (stopAttackMode())
		        return ;
		
		//            有効なターゲットを選択
		var tg = getTarget();
		
		//            援護対象がいないorドローンの場合のターゲット
		if (m_spAttackUnit && tg == null) {
		    var army0 = BattleScene.getUnitManager().getArrys(1);
			
		    foreach (var a in army0) {
		        if (!a.isAlive())
		            continue;

		        tg = a;
		        break;
		    }
		}
		

		if (tg == null) {
			return ;
		}
		// A target that died or docked is dropped without an attack.
		if(tg.m_nowHP<=0 || tg.m_state==6){
			m_target = null ;
			checkSupport();
			return ;
		}
		// A failed attack still updates the weapon and sets state 2 through noAttackFunc.
		if (!attackFunc(tg, manager))
		{
			noAttackFunc();
			return ;
		}
		
		checkSupport();

	}
	
	/// <summary>
	/// Blocks attacks for AI number 255, stunned units, units in a special attack and units being
	/// knocked back.
	/// </summary>
	protected virtual bool isAttack()
	{
        if(m_aiNumber == 255 || m_palsy || m_spAttackStart || m_moveHitPower > 0.0f) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// For fixed-animation units this always ends the update. In state 1, with facing and movement
	/// free, it calls m_weapon.attack until the result is nonzero. Bit value 1 locks movement and
	/// bit value 2 locks facing; these locks are only ever added here.
	/// </summary>
	protected virtual bool moveActionFunc(ObjectManager manager) {
		if(m_fAnimType)
		{
			if(m_state == 1 && !m_noWay && !m_noMove)
			{
				int v = 0;
				while(true)
				{
					v = m_weapon.attack(manager);
					if(v != 0) break;
				}
				m_noMove |= (( v & 1) != 0);
				m_noWay |= (( v & 2) != 0);
			}
			return true;
		}
		
		return false;
	}
    
	/// <summary>
	/// A type 99 weapon only updates its animation, and the unit keeps no target.
	/// </summary>
	protected virtual bool animetionOnlyWeapon() {

		if(m_weapon!=null && m_weapon.getParam().param.type ==99){
			m_weapon.update();
			m_target=null;
			return true;
		}
			
		return false;
	}
    
	protected virtual bool stopAttackMode() {
		if(!m_priorty && BattleScene.getCommandMode() == 2 && m_army == 0 && !m_ai.runawayMode) {
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Edge-to-edge distance, never negative: centres 100 apart with sizes 30 and 20 give 50, and
	/// overlapping units give 0.
	/// </summary>
	protected virtual float getTargetLength(BattleUnit target) {
		IRes.Math.Vector2 diff = m_pos - target.m_pos;
		float mydis = IRes.Math.Common.MAX(0,IRes.Math.Vector2.lenght(diff) - getSize() - target.getSize());
		
		return mydis;
	}
	
		
	/// <summary>
	/// Releases the support link when this unit is in its break animation or the supported unit has
	/// reached state 4.
	/// </summary>
	protected virtual void checkSupport(){
		if(m_support!=null){
			if(m_state==7 || m_support.m_state == 4 ){
				m_support=null;
			}
		}
		
	}
    
	protected virtual void noAttackFunc() {
		if(m_weapon != null) {
			m_weapon.update();	
		}
		
		m_state = 2;
	}
	
    /// <summary>
    /// HP is tested for exactly 0, which both dedCheck death paths set.
    /// </summary>
    public bool isAlive() {
		if(m_state == 4 || m_nowHP == 0 || m_state == 6) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// Switches to m_transform once, as a full reset. Target, tension, knockback, stun and locks
	/// are cleared; HP is refilled from the new unit; weapons are rebuilt; support and docking
	/// links and effects are dropped. draw_obj becomes move_sub_obj at the old position, and the
	/// break animation takes the old sequence index.
	/// </summary>
	public void transformUnit() {
		if(m_transform == null|| IsTransformed) {
			return;
		}
		
		m_target = null;	
		if(m_tensionMax > 0) {
			m_tensionMax = 0;
		}
		m_temp.copy(m_pos);
		m_priorty = false;
    BattleScene.getObjectManager().add(AddUnitEffect.createObject(this));

		// IsTransformed becomes true here, so a second call returns early.
		m_machine.m_unit = m_transform;
		weaponReset();

		m_nowHP = m_machine.m_unit.getHp();
		m_moveHitPower = 0.0f;
        m_movePowerVec.copy(0, 0);
		m_noWay = false; 
		m_noMove = false;
		m_state = 0;
		m_palsy = false;
		m_palsyTime = 0;
		m_spAttackStart = false;
		
		// Sequence and position are read before draw_obj is swapped.
		int index= draw_obj.GetSeqIndex();
        Vector3 pos= draw_obj.m_pos;
        draw_obj = move_sub_obj ?? draw_obj;
        draw_obj.m_pos = pos;
		skipDrawUnit = false;
		no_drawUnit = false;
		dedAnimPlay = false;
		m_breakObj.ChangeSeq((short)index);
		m_returnShip = null;
		m_repair = new List<BattleUnit>();
		m_support = null;
		m_supportIndex = -1;
		m_fireAnims.Clear();
		m_drawOffset.copy(0.0f, 0.0f);
		m_damageIndex = 0;
		m_damageColor = 0.0f;
		m_damageAnim = null;
		m_superAnim = null; 
		m_ai.runawayMode = false;
	}
    /// <summary>
    /// Ground ellipse in the army colour. ID 8 uses entry 3, player IDs above 8 use entry 2, and
    /// runaway player units use entry 4; later rules override earlier ones.
    /// </summary>
    public virtual void drawCircle() {
		if(m_nowHP == 0 || m_state == 6) {
			return ;
		}
		UnitColor col = BattleParameterUtil.ARMY_COLOR[m_army];
		if(m_id == 8) {
			col = BattleParameterUtil.ARMY_COLOR[3];
		}
		if(m_id >8 && m_army ==0){
			col = BattleParameterUtil.ARMY_COLOR[2];
		}
		if(m_ai.runawayMode && m_army==0){
			col = BattleParameterUtil.ARMY_COLOR[4];
		}
		IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH+"battle/round.png",
			-getSize(),
			-(getSize()*0.8f),
			(getSize()),
			(getSize()*0.8f),
			0.8f,
			IRes.Math.Matrix44.createTranslate(m_pos.x, m_pos.y, 0),
		    col.r, col.g, col.b, col.a,
			0, 0,
			1, 1);
	}
	/// <summary>
	/// Draws a fully transparent shape scaled to getSize() by 0.75 times that, at z 0.4.
	/// </summary>
	public virtual void  drawCircleDepth(){
		if(m_nowHP == 0 || m_state == 6) {
			return ;
		}

		IRes2DManager.drawTest("no",new UnityEngine.Color(0,0,0,0),
			IRes.Math.Matrix44.createScale(getSize(),getSize()*0.75f,1)*
			IRes.Math.Matrix44.createTranslate(m_pos.x, m_pos.y, 0.4f));
	}

	/// <summary>
	/// Draws one guide line, in priority order: the point destination while moving, else the
	/// supported unit, else the target.
	/// </summary>
	public void drawLine() {
		if(m_nowHP == 0 || m_state == 6) {
			return ;
		}
		UnitColor col = BattleParameterUtil.ARMY_COLOR[m_army];
		if(m_id == 8) {
			col = BattleParameterUtil.ARMY_COLOR[3];
		}
		if(m_target == null && m_state == 1) {
			IRes2DManager.drawLine(m_pos.x, m_pos.y, m_temp.x, m_temp.y, 0.5f, 5, col.r, col.g, col.b, 0.2f);
		//ターゲットへ向かう線
		} else if(m_support != null) {
			BattleUnit other = m_support;
			IRes2DManager.drawLine(m_pos.x, m_pos.y, other.m_pos.x, other.m_pos.y, 0.5f, 5, col.r, col.g, col.b, 0.2f);
		} else if(getTarget() != null) {
			BattleUnit other = getTarget();
			IRes2DManager.drawLine(m_pos.x, m_pos.y, other.m_pos.x, other.m_pos.y, 0.5f, 5, col.r, col.g, col.b, 0.2f);
		}
	}
	/// <summary>
	/// Same priority as drawLine, drawn as arrow sprites every 60 units starting at
	/// pointerAnimTime, so they march as that offset cycles from 0 to 59. The angle is -atan2(dx,
	/// dy) of the vector from the destination back to the unit; a zero vector uses 0. m_army must
	/// be 0, 1 or 2 here, since ARMY_LINE_COLOR has three entries.
	/// </summary>
	public void drawLineAnim() {
		if(m_nowHP == 0 || m_state == 6) {
			return ;
		}
		UnitColor col = BattleParameterUtil.ARMY_LINE_COLOR[m_army];
		if(m_id == 8) {
			col = BattleParameterUtil.ARMY_COLOR[3];
		}
		if(m_target == null && m_state == 1) {
			IRes.Math.Vector2 normal = IRes.Math.Vector2.normal(m_temp - m_pos);
			float x = m_pos.x - m_temp.x;
			float y = m_pos.y - m_temp.y;
			float rad = 0;
			if(x==0 && y==0) {
				rad = 0;
			} else {
				rad = (float)-System.Math.Atan2((double)x, (double)y);
			}
			// A 200-unit line with offset 20 gets sprites at 20, 80 and 140; the bound is strict,
			// so none is drawn at 200.
			for(float len = IRes.Math.Vector2.lenght(m_temp - m_pos), i=pointerAnimTime;i<len;i+=60.0f) {
					IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH+"battle/scanningline.png",
							-2.5f,
							-7.5f,
							(2.5f),
							(7.5f),
							0.5f,
							IRes.Math.Matrix44.createRotationZ(rad) * IRes.Math.Matrix44.createTranslate(m_pos.x+normal.x*i, m_pos.y+normal.y*i, 0),
						 col.r, col.g, col.b, col.a,
							0, 0,
							1, 1);
			}
			//ターゲットへ向かう線
		} else if(m_support != null) {
			BattleUnit other = m_support;
			IRes.Math.Vector2 normal = IRes.Math.Vector2.normal(other.m_pos - m_pos);
			float x = m_pos.x - other.m_pos.x;
			float y = m_pos.y - other.m_pos.y;
			float rad = 0;
			if(x==0 && y==0) {
				rad = 0;
			} else {
				rad = (float)-System.Math.Atan2((double)x, (double)y);
			}
			for(float len = IRes.Math.Vector2.lenght(other.m_pos - m_pos), i=pointerAnimTime;i<len;i+=60.0f) {
					IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH+"battle/scanningline.png",
							-2.5f,
							-7.5f,
							(2.5f),
							(7.5f),
							0.5f,
							IRes.Math.Matrix44.createRotationZ(rad) * IRes.Math.Matrix44.createTranslate(m_pos.x+normal.x*i, m_pos.y+normal.y*i, 0),
						 col.r, col.g, col.b, col.a,
							0, 0,
							1, 1);
			}
		} else if(getTarget() != null) {
			BattleUnit other = getTarget();
			IRes.Math.Vector2 normal = IRes.Math.Vector2.normal(other.m_pos - m_pos);
			float x = m_pos.x - other.m_pos.x;
			float y = m_pos.y - other.m_pos.y;
			float rad = 0;
			if(x==0 && y==0) {
				rad = 0;
			} else {
				rad = (float)-System.Math.Atan2((double)x, (double)y);
			}
			for(float len = IRes.Math.Vector2.lenght(other.m_pos - m_pos), i=pointerAnimTime;i<len;i+=60.0f) {
					IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH+"battle/scanningline.png",
							-2.5f,
							-7.5f,
							(2.5f),
							(7.5f),
							0.5f,
							IRes.Math.Matrix44.createRotationZ(rad) * IRes.Math.Matrix44.createTranslate(m_pos.x+normal.x*i, m_pos.y+normal.y*i, 0),
						 col.r, col.g, col.b, col.a,
							0, 0,
							1, 1);
			}
		}
	}
	//武器別描画
	public virtual void largeBeamDraw(float offsetz) {

		// Draws only large-beam packs, rotated by the pack's m_dir and placed at the bullet
		// position of the current frame. A positive offsetz selects packs whose sprite info has
		// flip bit 2 set, otherwise those without it, so draw's two calls split packs between the
		// +1 and -1 passes.
		int offsetFlgChk=offsetz>0? 2 :0;
		foreach( var pack in m_fireAnims) {
			var info=getbulletPos(pack.m_index);
			if((info.m_flip & 2) != offsetFlgChk){
				continue;
			}
			LargeBeamWeapon lw = pack.weapon as LargeBeamWeapon;
			if(lw != null) {
				pack.anim.Draw(IRes.Math.Matrix44.createRotationZ(pack.m_dir) * IRes.Math.Matrix44.createTranslate(info.m_posX + draw_obj.m_pos.x, info.m_posY + draw_obj.m_pos.y, draw_obj.m_pos.z + offsetz));
			}
		}
	}
	/// <summary>
	/// Draws multi-sequence packs of type 11 weapons, split into the same two passes.
	/// </summary>
	public virtual void allwayDraw(float offsetz) {
		for(int i=0; i<m_fireAnims.Count; i++) {
			var info=getbulletPos(m_fireAnims[i].m_index);
				
			if(offsetz > 0.0f) {
				if((info.m_flip & 2) != 2) {
					continue;
				}
			} else {
				if((info.m_flip & 2) == 2) {
					continue;
				}
			}
			if(m_fireAnims[i].weapon.getParam().param.type == 11 && m_fireAnims[i].anim.GetNumSeq() > 1) {
				

				m_fireAnims[i].anim.Draw(IRes.Math.Matrix44.createTranslate(info.m_posX + draw_obj.m_pos.x, info.m_posY + draw_obj.m_pos.y, draw_obj.m_pos.z + offsetz));
			}
		}
	}
	/// <summary>
	/// Draws the non-beam packs of one pass. Multi-sequence animations are drawn unrotated, since
	/// addFireAnim already matched their sequence to the facing. Single-sequence ones are rotated
	/// by fire_dirs2 or fire_dirs for the current sequence, unless m_isPristine asks for placement
	/// through the animation's own position without rotation.
	/// </summary>
	public virtual void commonDraw(float offsetz) {
		for(int i=0; i<m_fireAnims.Count; i++) {
			SpriteAnimeFirePack pack=m_fireAnims[i];
			if(pack.weapon is LargeBeamWeapon){
				continue;
			}
			
			var info=getbulletPos(pack.m_index);
				
			if(offsetz > 0.0f) {
				if((info.m_flip & 2) != 2) {
					continue;
				}
			} else {
				if((info.m_flip & 2) == 2) {
					continue;
				}
			}
			
			if(pack.anim.GetNumSeq() > 1) {

				pack.anim.Draw(IRes.Math.Matrix44.createTranslate(info.m_posX + draw_obj.m_pos.x, info.m_posY + draw_obj.m_pos.y, draw_obj.m_pos.z + offsetz));
			} else {
				if(draw_obj.GetNumSeq() <= 2) {
					pack.anim.Draw(
						IRes.Math.Matrix44.createRotationZDeg(fire_dirs2[draw_obj.GetSeqIndex()])*
						IRes.Math.Matrix44.createTranslate(info.m_posX + draw_obj.m_pos.x, info.m_posY + draw_obj.m_pos.y, draw_obj.m_pos.z + offsetz)
						);
				} else {
					if(pack.m_isPristine){
						pack.anim.m_pos.x=draw_obj.m_pos.x+info.m_posX;
						pack.anim.m_pos.y=draw_obj.m_pos.y+info.m_posY;
						pack.anim.m_pos.z=draw_obj.m_pos.z + offsetz;
						pack.anim.Draw();
					}else{
						pack.anim.Draw(IRes.Math.Matrix44.createRotationZDeg(fire_dirs[draw_obj.GetSeqIndex()]) * IRes.Math.Matrix44.createTranslate(info.m_posX + draw_obj.m_pos.x, info.m_posY + draw_obj.m_pos.y, draw_obj.m_pos.z + offsetz));
					}
				}
			}
		}
	}

    /// <summary>
    /// Drawing order: hammer and fire packs of the +1 pass with the depth test off; the tinted unit
    /// sprite with additive blending and the break animation with depth on; the -1 pass, options
    /// and icons. Then, while the unit is alive, the stun, start or aura animation and the blow
    /// object. Docked units draw nothing.
    /// </summary>
    public virtual void draw() {
		if(m_state == 6) {
			return ;
		}
		IRes2DManager.setDepthEnable(false);
		hummerDraw(1);
		if(!BattleScene.getObjectHide())
		{

			if(m_fireAnims.Count != 0)
			{
                largeBeamDraw(1);
				allwayDraw(1);
				commonDraw(1);
			}
		}
		else
		{
			// While objects are hidden, a special-attack unit is made visible again.
			if(skipDrawUnit && m_spAttackUnit) {
				skipDrawUnit = false;
			}
		}
		IRes2DManager.setDepthEnable(true);
		if(!skipDrawUnit && !no_drawUnit)
		{
			if(m_army == 0) {
				// Red is the damage tint plus twice m_colorAdd squared, clamped to 0..128. Player
				// units get the pulse in green and blue too; other armies get it only in blue.
				byte v=(byte)IRes.Math.Common.CLAMP(128, 0, m_damageColor + m_colorAdd*m_colorAdd*2);
				draw_obj.color.setR(v);
				draw_obj.color.setG((byte)(m_colorAdd*m_colorAdd*2));
				draw_obj.color.setB((byte)(m_colorAdd*m_colorAdd*2));
			} else {
				byte v=(byte)IRes.Math.Common.CLAMP(128, 0, m_damageColor + m_colorAdd*m_colorAdd*2);
				draw_obj.color.setR(v);
				draw_obj.color.setG(0);
				draw_obj.color.setB((byte)(m_colorAdd*m_colorAdd*2));
			}
			IRes2DManager.setAddEnable(true);
			draw_obj.Draw(IRes.Math.Matrix44.createTranslate(draw_obj.m_pos.x+m_drawOffset.x, draw_obj.m_pos.y+m_drawOffset.y, draw_obj.m_pos.z));
			IRes2DManager.setAddEnable(false);
		}

		if(dedAnimPlay)
		{
			m_breakObj.Draw(IRes.Math.Matrix44.createTranslate(draw_obj.m_pos.x+m_drawOffset.x, draw_obj.m_pos.y+m_drawOffset.y, draw_obj.m_pos.z));
		}
		if(!BattleScene.getObjectHide())
		{
			IRes2DManager.setDepthEnable(false);
                    largeBeamDraw(-1);
			allwayDraw(-1);
			commonDraw(-1);
		}
		hummerDraw(-1.0f);
		drawOption();
		drawOPIcon();
		drawBuffIcon();
		if(m_nowHP != 0 && m_state != 6) {
			if(m_damageAnim != null)
			{
				m_damageAnim.Draw();
			}
			if(m_runStartAnime != null)
			{
				m_runStartAnime.Draw();
			}
			else if(m_superAnim != null) {
				m_superAnim.Draw();
			}
			
			if(m_blowObject != null) {
				m_blowObject.draw(this);
			}
		}
		IRes2DManager.setDepthEnable(true);
	}

	/// <summary>
	/// Each weapon that implements IOptionWeapon draws its options.
	/// </summary>
	private void drawOption() {
		
		enumWeapons().ForEach(wep=>{
			IOptionWeapon option=wep as IOptionWeapon;
			if(option!=null){
				option.drawOption();
			}
		});
		return ;
	}

	/// <summary>
	/// HP bar: a white frame, a 43-unit green bar from x-14 to x+29, and a red part growing from
	/// the right by the fraction lost. 750 of 1000 HP gives rate 0.25, so red covers the last 10.75
	/// units.
	/// </summary>
	public virtual void drawLife() {
		if(m_nowHP == 0 || m_state == 6) {
			return ;
		}
		IRes2DManager.drawLine(m_pos.x-15, m_pos.y+25, m_pos.x+30, m_pos.y+25, -1,10.0f, 1,1,1,1);
		IRes2DManager.drawLine(m_pos.x-14, m_pos.y+25, m_pos.x+29, m_pos.y+25, -1.1f,8.0f, 0.0f,1,0,1);
		float rate =(float)(1.0f - ((double)m_nowHP / (double)m_machine.getHP()));
		IRes2DManager.drawLine(m_pos.x+29 - rate*43, m_pos.y+25, m_pos.x+29, m_pos.y+25, -1.2f,8.0f, 1.0f,0,0,1);
	}
	private void drawOPIcon() {
		if(m_opIcon == null || m_nowHP <= 0)
		{
			return ;
		}
		m_opIcon.draw(draw_obj.m_pos.x, draw_obj.m_pos.y);
	}
	/// <summary>
	/// Shown only while a timed buff remains.
	/// </summary>
	private void drawBuffIcon() {
		if(m_buffIcon == null || m_nowHP <= 0 || m_spBuffTime <= 0)
		{
			return ;
		}
		m_buffIcon.draw(draw_obj.m_pos.x - 12, draw_obj.m_pos.y + 65);
	}
	/// <summary>
	/// Draws the type icon: sequence 17 for battle type 0, otherwise 13 plus the base attribute
	/// capped at 4. Raid bosses carrying a large beam, and units with m_advantage, are forced to
	/// 17. Status icons follow left to right from x-30 in 15-unit steps, so with only the cancel
	/// and critical flags they sit at -30 and -15. The depth setting is restored afterwards.
	/// </summary>
	public virtual void drawIcon() {
		if(m_nowHP == 0 || m_state == 6) {
			return ;
		}
			int rarity = 0;
			if(GameParameter.WeaponRangeSetting.getBaseAttribute(m_machine.getBattleType())>=4){
				rarity=4;
			}else{
				rarity=GameParameter.WeaponRangeSetting.getBaseAttribute(m_machine.getBattleType());
			}
			short a=(short)(rarity);
			if((isRaidBoss()&&enumWeapons().Exists(w=>w is LargeBeamWeapon)||m_advantage)){
				a=4;
			}
		m_icon_obj.drawSetSequenceAndTime((short)(m_machine.getBattleType()==0 ? 17 : 13+a),0, IRes.Math.Matrix44.createTranslate(m_pos.x-30.0f, m_pos.y + 18, -1.2f));
			if(BattleScene.getBattleAnim()!=null){
				var batleAnim=BattleScene.getBattleAnim();
				var depth=IRes2DManager.getDepthEnable();
				IRes2DManager.setDepthEnable( false);
				int x=-30;
				if(m_three_way_cancel){
					batleAnim.drawSetSequenceAndTime(40,0,IRes.Math.Matrix44.createTranslate(m_pos.x+x, m_pos.y +30, 0));
					x+=15;
				}
				if(m_skillAddSpeed>0.0f){
					batleAnim.drawSetSequenceAndTime(39,0,IRes.Math.Matrix44.createTranslate(m_pos.x+x, m_pos.y +30, 0));
					x+=15;
				}
				if(m_isUpCritical){
				batleAnim.drawSetSequenceAndTime(41,0,IRes.Math.Matrix44.createTranslate(m_pos.x+x, m_pos.y +30, 0));
					x+=15;
				}
				if(m_isUpHit){
				batleAnim.drawSetSequenceAndTime(60,0,IRes.Math.Matrix44.createTranslate(m_pos.x+x, m_pos.y +30, 0));
					x+=15;
				}
				if(m_isReduceShock){
				batleAnim.drawSetSequenceAndTime(61,0,IRes.Math.Matrix44.createTranslate(m_pos.x+x, m_pos.y +30, 0));
					x+=15;
				}

				IRes2DManager.setDepthEnable( depth);
			}
	}

	public virtual void drawLv() {
		if(m_nowHP == 0 || m_state == 6) {
			return ;
		}
		IRes2DManager.drawText("Lv"+m_machine.m_unit.getLevel(),m_pos.x,m_pos.y + 19, -1.2f, UnityEngine.Color.white,0.7f*10.0f,0.7f*10.0f,UnityEngine.TextAnchor.LowerCenter);
	}
    
    
    /// <summary>
    /// Marks units that have m_hitFlag with a sprite half a size toward +x and half a size toward
    /// -y from the drawn position.
    /// </summary>
    public void drawHitUnit() {
		if(m_nowHP == 0 || m_state == 6) {
			return ;
		}
		if(m_hitFlag) {
			IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH+"battle/ex.png",
                            -20.0f,
                            -20.0f,
			(20),
			(20),
			-1.0f,
			IRes.Math.Matrix44.createTranslate(draw_obj.m_pos.x+getSize()*0.5f, draw_obj.m_pos.y-getSize()*0.5f, draw_obj.m_pos.z),
			1,1,1,1,
			0,0,
			1,1);
		}
	}

	/// <summary>
	/// True when any of the five slots reports HP-based activation for this unit; tensionMaxFunc
	/// uses it to choose the 3026 aura.
	/// </summary>
	public bool isDrawActHp() {
		if(m_machine.m_ability1.isActHp(this)){
			return true;
		}
		if(m_machine.m_ability2.isActHp(this)){
			return true;
		}
		if(m_machine.m_ability3.isActHp(this)){
			return true;
		}
		if(m_machine.m_ability4.isActHp(this)){
			return true;
		}
		if(m_machine.m_part.isActHp(this)){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Starts the 3031 start animation when an HP-activated slot has ID 10000063 or 10000151; a
	/// later matching slot replaces an earlier one.
	/// </summary>
	public void setOPEffect() {
		OpObject[] ops=new OpObject[]{m_machine.m_ability1, m_machine.m_ability2, m_machine.m_ability3, m_machine.m_part, m_machine.m_ability4};
		for(int i=0; i<ops.Length; i++)
		{
			if(ops[i].isActHp(this))
			{
						if(ops[i].getID()==10000063 || ops[i].getID()==10000151){
							var anim = new SpriteAnimeObject();
							anim.LoadFromFile(GameResourcesRoot.EFFECT_PATH+"attack/3031_a.bytes");
				anim.ChangeSeq(0);
				m_runStartAnime = anim;
			}
		}
	}
	}
	/// <summary>
	/// Ships with docked units show a maintenance sprite.
	/// </summary>
	public void drawRepairMark() {
		if(m_nowHP == 0 || m_state == 6) {
			return ;
		}
		if(m_repair.Count > 0) {
			IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH+"battle/maintenance.png",
			-20,-20, 20,20, -1,
			IRes.Math.Matrix44.createTranslate(draw_obj.m_pos.x, draw_obj.m_pos.y, draw_obj.m_pos.z), 1,1,1,1, 0,0,1,1);
		}
	}

	/// <summary>
	/// Swaps draw_obj for anim (default move_obj), carrying over position, direction, scale, speed
	/// and sequence index, then updates once. Passing the current object does nothing.
	/// </summary>
	public void changeUnitAnim(SpriteAnimeObject anim = null) {
		anim = anim ?? move_obj;
		if(draw_obj == anim) {
			return ;
		}
		SpriteAnimeObject prev = draw_obj;
		draw_obj = anim;
		draw_obj.m_pos = prev.m_pos;
		draw_obj.m_dir = prev.m_dir;
		draw_obj.m_scale = prev.m_scale;
		draw_obj.m_speed = prev.m_speed;
		draw_obj.ChangeSeq((short)prev.GetSeqIndex());
		draw_obj.Update();
	}

	/// <summary>
	/// An AI-0 unit without priority retargets to an enemy candidate when it has no target or its
	/// current target has more HP. Dead or docked units run dedCheck instead.
	/// </summary>
	public virtual void checkTarget(BattleUnit unit) {
		if(m_aiNumber != 0) {
			return ;
		}
		if(m_nowHP <= 0 || m_state == 6) {
			dedCheck();
			return ;
		}
		if(m_priorty || unit.m_army == m_army) {
			return ;
		}
		if(m_target == null || m_target.m_nowHP > unit.m_nowHP) {
			m_target = unit;
			m_state = 2;
		}
	}

	/// <summary>
	/// Forces a player AI-0 unit onto an enemy, dropping priority and support.
	/// </summary>
	public virtual void abutmentTarget(BattleUnit unit) {
		if(m_aiNumber != 0 || m_army != 0) {
			return ;
		}
		if(m_nowHP <= 0 || m_state == 6) {
			dedCheck();
			return ;
		}
		if(unit.m_army == m_army) {
			return ;
		}
		m_priorty = false;
		m_support = null;
		m_target = unit;
		m_state = 2;
	}

	/// <summary>
	/// Ground radius from the unit's size class; the same classes 0..3 pick the stun effect.
	/// </summary>
	public float getSize() {
		return BattleParams.UnitSize[m_machine.m_unit.getSize()];
	}

	public float drawSize() {
		return BattleParams.UnitDrawSize[m_machine.m_unit.getSize()];
	}

	public bool isShip() {
		return m_machine.m_unit.isShip();
	}

	public bool isSupport() {
		return m_support != null;
	}

	/// <summary>
	/// Adds eighth-scaled bonuses to the machine speed: terrain suitability 2 adds SPEED, 0 adds
	/// D_SPEED, plus skill speed and the rarity bonus. The player adds its item bonus and 0.125 for
	/// short-range units; the enemy adds the manager's slow item. The result is clamped to 0..45
	/// and is the step length moveFor uses.
	/// </summary>
	public virtual float getMoveSpeed() {
		float addMoveSpeed = 0.0f;
		if(BattleMath.isRightness(m_machine, BattleScene.getGround()) == 2) {
			addMoveSpeed = BattleGameParam.TerrainReasonable.getParam(BattleGameParam.TerrainReasonable.DataType.SPEED) *0.125f;
		}
		if(BattleMath.isRightness(m_machine, BattleScene.getGround()) == 0) {
			addMoveSpeed = BattleGameParam.TerrainReasonable.getParam(BattleGameParam.TerrainReasonable.DataType.D_SPEED) *0.125f;
		}
		if(m_army == 0 ) {
			addMoveSpeed += m_manager.m_addMoveSpeed_item;
			if(m_machine.IsShortRangeUnit()) {
					addMoveSpeed += 0.125f;
				}
		}else if(m_army == 1 ) {
			addMoveSpeed += m_manager.m_downMoveSpped_item;
		}

		float speed = m_skillAddSpeed * 0.125f + m_machine.getSpeed(this) + addMoveSpeed + BattleGameParam.RarityParam.getAddMoveSpeed(m_machine.m_unit.getWeaponType(), m_machine.m_unit.getRarity())*0.125f;
		return IRes.Math.Common.CLAMP(45, 0, speed);
	}
	
    public bool IsOwnUnitForShortRange() {
        	return getArmy() == 0 && m_machine.IsShortRangeUnit();
            }
	
		/// <summary>
		/// Takes the highest wake-weapon invalidation over the five slots and rolls it against
		/// getRandom(100). The roll happens only when the attacker's unit has weapon category 6 and
		/// needs at least 40 wake.
		/// </summary>
		public bool isInvalidWeapon(BattleUnit temp) {
					byte inv=ZenleVo.PsUtility.Max(getOpObjects(),v=>v.getInvalidWakeWeapon());
					var tu=temp.m_machine.m_unit;
					var can=inv>=0 && tu.getWeaponCategory()==6 && HasExecuteWakeProcess(tu);
					return can && inv>GameParameter.getRandom(100);
	}

	public bool isRunaway() {
		return m_ai.runawayMode;
	}
	
	/// <summary>
	/// Returns only the bonus part: the player's item bonus scaled by its SLB bonus, or the enemy's
	/// slow item, times the rarity multiplier, times 1.5 while tension is nonzero. Army 2 gets 0.
	/// </summary>
	public virtual float getAttackSpeed() {
		float addAttackSplit = 0.0f;
		if(m_army == 0 ) {
			addAttackSplit = m_manager.m_addAtkSpeed_item;
		}else if(m_army == 1 ) {
			addAttackSplit = m_manager.m_downAtkSpped_item;
		}

		if(m_army == 0) {
			addAttackSplit *= GameParameter.getBattleEffectSpeed_SLBBonus(m_machine);
		}
		addAttackSplit *= BattleGameParam.RarityParam.getMltAttackSpeed(m_machine.m_unit.getWeaponType(), m_machine.m_unit.getRarity());

		if(m_tensionMax != 0 )
		{
			addAttackSplit *= 1.5f;
		}
		return (addAttackSplit);
	}
	
	/// <summary>
	/// One docking slot plus the machine's bonus.
	/// </summary>
	public int getRepirUnitNum() {
		return 1 + m_machine.getAddUnit_RepirNum();
	}

	/// <summary>
	/// Applies one slot's reduction when the slot still has uses and the caller allows it; a use is
	/// spent only if the callback changed the value. A slot with 2 uses skips every call after two
	/// effective reductions, while -1 stays -1 and never runs out. Zero power returns at once and
	/// spends nothing.
	/// </summary>
	protected long GetDamageReduction(int index, bool canAbilityUsed, long power, System.Func<long> getDamageReductionCallback)
	{
		if (power == 0)
			return 0;
		
		if (m_useAbilityNums[index] != 0 && canAbilityUsed) {
			var tmp = power;
			power = getDamageReductionCallback();
			if (tmp != power)
				m_useAbilityNums[index] = IRes.Math.Common.MAX(-1, m_useAbilityNums[index] - 1);
		}

		return power;
	}

	/// <summary>
	/// Chains the five slots in order. Each lambda runs inside GetDamageReduction before the
	/// assignment, so it reads the value left by the previous step. Only slots whose defence type
	/// matches are consulted, and wake is read once up front.
	/// </summary>
	protected virtual long GetDamageReductionDefence(long power, byte type, int defenceType) {

		short wake = m_machine.getWake(null);
		power = GetDamageReduction(0, m_machine.m_ability1.getDefenseType() == defenceType, power, () => m_machine.m_ability1.mitigation(power, type, wake));
		power = GetDamageReduction(1, m_machine.m_ability2.getDefenseType() == defenceType, power, () => m_machine.m_ability2.mitigation(power, type, wake));
		power = GetDamageReduction(2, m_machine.m_ability3.getDefenseType() == defenceType, power, () => m_machine.m_ability3.mitigation(power, type, wake));
		power = GetDamageReduction(3, m_machine.m_part.getDefenseType() == defenceType, power, () => m_machine.m_part.mitigation(power, type, wake));
		power = GetDamageReduction(4, m_machine.m_ability4.getDefenseType() == defenceType, power, () => m_machine.m_ability4.mitigation(power, type, wake));
		return power;
		}
    
	/// <summary>
	/// Defence types: barrier 1, field 2, shield 3, armor 4.
	/// </summary>
	public long mitigationBarrier(long power, byte type) {
		return GetDamageReductionDefence(power, type, 1);
	}

	public long mitigationField(long power, byte type) {
		return GetDamageReductionDefence(power, type, 2);
	}

	public long mitigationShield(long power, byte type) {
		return GetDamageReductionDefence(power, type, 3);
	}

	public long mitigationArmor(long power ,byte type) {
		return GetDamageReductionDefence(power, type, 4);
	}

        /// <summary>
        /// Range reduction consults all five slots whatever their defence type.
        /// </summary>
        public long mitigationRange(long power, WeaponInterface.AddParam.RangeType range) {
		short wake = m_machine.getWake(null);
		power = GetDamageReduction(0, true, power, () => m_machine.m_ability1.mitigationRange(power, range, wake));
		power = GetDamageReduction(1, true, power, () => m_machine.m_ability2.mitigationRange(power, range, wake));
		power = GetDamageReduction(2, true, power, () => m_machine.m_ability3.mitigationRange(power, range, wake));
		power = GetDamageReduction(3, true, power, () => m_machine.m_part.mitigationRange(power, range, wake));
		power = GetDamageReduction(4, true, power, () => m_machine.m_ability4.mitigationRange(power, range, wake));
		return power;
	}
	
	/// <summary>
	/// 最前線を生き残って死ねの耐性判定
	/// </summary>
	/// <returns>The mitigation frontier burst.</returns>
	/// <param name="power">Power.</param>
	public long mitigationFrontierBurst(long power) {
		// All slots take part, and each spends a use only when it changes the value.
		power = GetDamageReduction(0, true, power, () => m_machine.m_ability1.mitigationFrontierBurst(power));
		power = GetDamageReduction(1, true, power, () => m_machine.m_ability2.mitigationFrontierBurst(power));
		power = GetDamageReduction(2, true, power, () => m_machine.m_ability3.mitigationFrontierBurst(power));
		power = GetDamageReduction(3, true, power, () => m_machine.m_part.mitigationFrontierBurst(power));
		power = GetDamageReduction(4, true, power, () => m_machine.m_ability4.mitigationFrontierBurst(power));
		return power;
	}
	
	/// <summary>
	/// Needs m_weapon to be set.
	/// </summary>
	public short getType() {
		return m_weapon.m_addParam.GetOriginalLengthType();
	}
	
	/// <summary>
	/// If the target lies behind the firing normal (negative dot product), p is mirrored through t
	/// on each axis where the normal is nonzero. With n = (0, 1), p = (5, 10) and t = (0, 20) the
	/// dot is 10 and nothing changes; with t = (0, 0) it is -10 and p becomes (5, -10). The
	/// correction from getTargetInsideMove is then added.
	/// </summary>
	public IRes.Math.Vector2 getNextMovePos(IRes.Math.Vector3 n, IRes.Math.Vector2 p, IRes.Math.Vector2 t, float width, float dir) {

		IRes.Math.Vector3 ppp = new IRes.Math.Vector3(p.x, p.y , 0.0f);
		if(IRes.Math.Vector2.dotProduct(new IRes.Math.Vector2(n.x, n.y), t - p) < 0.0f) {
			IRes.Math.Vector3 pppp = new IRes.Math.Vector3((n.x==0) ? 1 : -1, ((n.y==0) ? 1 : -1), 1);

			ppp *= IRes.Math.Matrix44.createTranslate(-t.x ,-t.y ,0.0f) * IRes.Math.Matrix44.createScale(pppp)* IRes.Math.Matrix44.createTranslate(t.x ,t.y ,0.0f);
		}

		IRes.Math.Vector2 move = getTargetInsideMove(n, new IRes.Math.Vector2(ppp.x ,ppp.y) , t, dir, width);
		return new IRes.Math.Vector2(ppp.x + move.x ,ppp.y + move.y);
	}

	/// <summary>
	/// Returns how far the target lies outside a firing cone of half-angle firedir degrees widened
	/// by width. Inside the cone the result is zero. Otherwise the target is projected onto the
	/// cone edge on its side; a projection behind the fire position, or within width of the target,
	/// also gives zero. Any other case returns the vector from the projected point to the target.
	/// </summary>
	public IRes.Math.Vector2 getTargetInsideMove(IRes.Math.Vector3 normal, IRes.Math.Vector2 firepos, IRes.Math.Vector2 target, float firedir, float width) {
		float fire_angle = getAngleOfFire(normal, firepos ,target);
		if(fire_angle <= IRes.Math.Common.GET_RADIAN(firedir)) {
			return new IRes.Math.Vector2(0.0f ,0.0f);//入ってる判定なので目標方向へ移動させる必要なし。
		}

		// The angle already exceeds firedir here, so the minimum is always the cone edge.
		float fire_dir = IRes.Math.Common.MIN(fire_angle ,IRes.Math.Common.GET_RADIAN(firedir));
		fire_dir *= getLineToPointLeftRight(normal ,firepos, target);

		IRes.Math.Vector3 fire_normal = normal * IRes.Math.Matrix44.createRotationZ(fire_dir);
		IRes.Math.Vector2 to_target = target - firepos;

		float dot = IRes.Math.Vector2.dotProduct(new IRes.Math.Vector2(fire_normal.x ,fire_normal.y) ,to_target);
		if(dot < 0.0f) {
			return new IRes.Math.Vector2(0.0f ,0.0f);//to_targetとfire_normalが逆向き方向だったので距離はなし。
		}

		to_target.x = fire_normal.x * dot + firepos.x;
		to_target.y = fire_normal.y * dot + firepos.y;

		if(IRes.Math.Vector2.lenght(to_target - target) > width) {
			return target - to_target;
		} else {
			return new IRes.Math.Vector2(0.0f ,0.0f);//目標との距離は攻撃範囲内だったので移動させる必要なし。
		}
	}

	public float getAngleOfFire(IRes.Math.Vector3 normal, IRes.Math.Vector2 firepos, IRes.Math.Vector2 target) {
		return IRes.Math.Vector3.CompAngle(normal, IRes.Math.Vector3.normal(new IRes.Math.Vector3(target.x - firepos.x,target.y - firepos.y , 0.0f)));
	}

	/// <summary>
	/// Returns -1 when the cross product of the normal and the target direction is negative,
	/// otherwise 1, including collinear targets.
	/// </summary>
	public float getLineToPointLeftRight(IRes.Math.Vector3 normal, IRes.Math.Vector2 firepos, IRes.Math.Vector2 target) {
		IRes.Math.Vector2 fire_normal = new IRes.Math.Vector2(normal.x ,normal.y);
		IRes.Math.Vector2 to_target = IRes.Math.Vector2.normal(target - firepos);

		if(IRes.Math.Vector2.crossProduct(fire_normal ,to_target) < 0.0f) {
			return -1.0f;
		}
		return 1.0f;
	}

	/// <summary>
	/// Same geometry as getTargetInsideMove, but reports a hit when the projection lies within
	/// width plus the target's size.
	/// </summary>
	public bool isInsideTarget(IRes.Math.Vector3 normal, IRes.Math.Vector2 firepos, IRes.Math.Vector2 target, float firedir, float width, float target_size) {
		float fire_angle = getAngleOfFire(normal, firepos, target);
		if(fire_angle <= IRes.Math.Common.GET_RADIAN(firedir)) {
			return true;
		}
		
		float fire_dir = IRes.Math.Common.MIN(fire_angle ,IRes.Math.Common.GET_RADIAN(firedir));
		fire_dir *= getLineToPointLeftRight(normal ,firepos, target);
		
		IRes.Math.Vector3 fire_normal = normal * IRes.Math.Matrix44.createRotationZ(fire_dir);
		IRes.Math.Vector2 to_target = target - firepos;
		
		float dot = IRes.Math.Vector2.dotProduct(new IRes.Math.Vector2(fire_normal.x ,fire_normal.y) ,to_target);
		if(dot < 0.0f) {
			return false;
		}
		
		to_target.x = fire_normal.x * dot + firepos.x;
		to_target.y = fire_normal.y * dot + firepos.y;

		if(IRes.Math.Vector2.lenght(to_target - target) <= width+target_size) {
			return true;
		} else {
			return false;
		}
	}
	
	/// <summary>
	/// These setters and resets act only while no fire animation is attached, so a lock set while
	/// animations run stays until updateFireAnim or clearFireAnime clears it.
	/// </summary>
	public void noWayReset() {
		if(m_fireAnims.Count == 0) {
			m_noWay = false;
		}
	}

	public void noMoveReset() {
		if(m_fireAnims.Count == 0) {
			m_noMove = false;
		}
	}

	public void noWaySet() {
		if(m_fireAnims.Count == 0) {
			m_noWay = true;
		}
	}

	public void noMoveSet() {
		if(m_fireAnims.Count == 0) {
			m_noMove = true;
		}
	}
	
	public bool isNoWay() {
		return m_noWay;
	}

	public bool isNoMove() {
		return m_noMove;
	}

	public long getNowHP() {
		return m_nowHP;
	}

        public byte getArmy() {
		return m_army;
	}

	/// <summary>
	/// Dead enemies are left alone. Player units are revived (arrival effect) or refreshed (repair
	/// effect), reverted to the base unit, given full HP and fresh ability use counts, and shown
	/// with move_obj again. Every unit reset here loses docking, support, fire, damage and aura
	/// state and leaves runaway mode.
	/// </summary>
	public void resetUnitState() {

		if(m_army == 1 && m_nowHP == 0) return;
				if(m_army == 0) {
						if(m_nowHP <= 0) {
								m_target = null;

								if(m_tensionMax > 0)
								{
										m_tensionMax = 0;
								}
								m_temp.copy(m_pos);
								m_priorty = false;

						BattleScene.getObjectManager().add(AddUnitEffect.createObject(this));
							
						weaponReset();
						} else {
						BattleScene.getObjectManager().add(RepairEffectObject.createObject(this));
						}

						// Reverting before weaponReset and the HP refill makes both use the base
						// unit.
						if(m_machine.m_baseUnit != null && m_machine.m_baseUnit != m_machine.m_unit) {
								m_machine.m_unit = m_machine.m_baseUnit;
						}


						weaponReset();
						m_nowHP = m_machine.m_unit.getHp();
						m_moveHitPower = 0.0f;
                        m_movePowerVec.copy(0, 0);
						m_noWay = false;
						m_noMove = false;
						m_state = 0;

						m_palsy = false;
						m_palsyTime = 0;
						m_spAttackStart = false;
						
						m_useAbilityNums[0]=m_machine.m_ability1.getUseNum();
						m_useAbilityNums[1]=m_machine.m_ability2.getUseNum();
						m_useAbilityNums[2]=m_machine.m_ability3.getUseNum();
						m_useAbilityNums[3]=m_machine.m_part.getUseNum();
						m_useAbilityNums[4]=m_machine.m_ability4.getUseNum();
						
						draw_obj = move_obj;
						skipDrawUnit = false;
						no_drawUnit = false;
						dedAnimPlay = false;
						m_breakObj.ChangeSeq(0);
				}
				
				m_returnShip = null;
				m_repair = new List<BattleUnit>();
				m_support = null;
				m_supportIndex = -1;
				m_fireAnims.Clear();
				m_drawOffset.copy(0.0f, 0.0f);
				m_damageIndex = 0;
				m_damageColor = 0.0f;
				m_damageAnim = null;
				m_superAnim = null; 

				m_ai.runawayMode = false;
	}

		/// <summary>
		/// Returns the five slots in the same order as m_useAbilityNums. With use_check, slots
		/// whose uses reached 0 are replaced by one shared OpObject.createObjectNoSave(0, 0).
		/// </summary>
		public OpObject[] getOpObjects(bool use_check=false)
		{
				if(use_check)
				{
						OpObject dummy=OpObject.createObjectNoSave(0, 0);
						return new OpObject[5] { m_useAbilityNums[0] == 0 ? dummy : m_machine.m_ability1,
								m_useAbilityNums[1] == 0 ? dummy : m_machine.m_ability2,
								m_useAbilityNums[2] == 0 ? dummy : m_machine.m_ability3,
								m_useAbilityNums[3] == 0 ? dummy : m_machine.m_part,
								m_useAbilityNums[4] == 0 ? dummy : m_machine.m_ability4 };
				}
				return new OpObject[5] { m_machine.m_ability1, m_machine.m_ability2, m_machine.m_ability3, m_machine.m_part, m_machine.m_ability4 };
		}

		/// <summary>
		/// 特殊技を実行しているか
		/// </summary>
		/// <returns><c>true</c> if has execute wake process; otherwise, <c>false</c>.</returns>
		/// <param name="unit">Unit.</param>
		public static bool HasExecuteWakeProcess(UnitObject unit) {
				return unit.getNeedWake() >= 40;
		}

	/// <summary>
	/// Returns the first positive anti-stun value whose slot still has uses, spending one use of
	/// that slot; slots with no anti-stun are not charged.
	/// </summary>
	public virtual byte GetAntiStun() {
		OpObject[] ops=getOpObjects();
		for(int i=0; i<ops.Length; i++)
		{
			byte anti = ops[i].getAntiStun();
			if(anti > 0 && CanUseAbility(i)) {
				return anti;
			}
		}
		return 0;
	}

	/// <summary>
	/// Spends one use and returns true when any remain. -1 stays -1 because the decrement is
	/// floored there, and 0 returns false without change.
	/// </summary>
	public bool CanUseAbility(int num) {
		bool used = false;
		if(m_useAbilityNums[num] != 0) {
			m_useAbilityNums[num] = System.Math.Max(-1, m_useAbilityNums[num] - 1);
			used = true;
		}
		return used;
	}
	
	/// <summary>
	/// Attachment point for a fire index on draw_obj's current frame, or a default info when the
	/// frame has none.
	/// </summary>
	public SpriteAnimetion.OSpriteInfo getbulletPos(short index) {
				return draw_obj.m_player.getSeqInfoNow(index)??new SpriteAnimetion.OSpriteInfo();
	}

	/// <summary>
	/// One attached fire animation: the weapon that owns it, the attachment index for getbulletPos,
	/// the attack object used for lookups, and how commonDraw and largeBeamDraw should orient it.
	/// </summary>
	public class SpriteAnimeFirePack {
		public SpriteAnimeObject anim;
		public WeaponInterface weapon;
		public bool nomove;
		public bool noway;
		public short m_index;
		public object m_object;
		public bool m_isPristine;
		public float m_dir;
	}
	
	/// <summary>
	/// Attaches a private copy of anim and returns null when anim or its player is missing.
	/// Multi-sequence animations start on the unit's current sequence so they face the same way;
	/// single ones start on 0. m_object lets removeFireAnime and hasAnime find packs by reference.
	/// </summary>
	public SpriteAnimeFirePack addFireAnim(SpriteAnimeObject anim, short index, SpriteAnimePlayer.userFuncCallback call=null, WeaponInterface w=null, bool move=true, bool way=true, bool no_one=false, object atkObj=null ,bool isPristine=false ,float dir=0) {
		if(anim == null || anim.m_player == null) {
			return null;
		}
		SpriteAnimeObject obj= new SpriteAnimeObject();
		obj.copy(anim);
		if(call != null)
		{
			obj.setUserDataCallback(call);
		}
		
		if(obj.GetNumSeq() > 1) {
			obj.ChangeSeq((short)draw_obj.GetSeqIndex());
		} else {
			obj.ChangeSeq(0);
		}

		obj.m_player.m_noOneLoopEnd = no_one;

		SpriteAnimeFirePack pac = new SpriteAnimeFirePack();
		pac.anim = obj;
		pac.weapon = w;
		pac.nomove = move;
		pac.noway = way;
		pac.m_index = index;
		pac.m_object = atkObj;
		pac.m_isPristine=isPristine;
		pac.m_dir=dir;
		m_fireAnims.Add(pac);
		return pac;
	}
	
	/// <summary>
	/// Like addFireAnim, but stores the given MultiSpriteAnime itself, so the callback and sequence
	/// are set on the caller's object; isPristine and dir keep their defaults.
	/// </summary>
	public  SpriteAnimeFirePack addFireAnim(MultiSpriteAnime anim, short index, SpriteAnimePlayer.userFuncCallback call, WeaponInterface w, bool move, bool way, bool no_one=false, object atkObj=null) {
		if(anim == null) {
			return null;
		}
		
		if(anim.m_player == null) {
			return null;
		}
		
		if(call != null)
		{
			anim.setUserDataCallback(call);
		}
		
		if(anim.GetNumSeq() > 1) {
			anim.ChangeSeq((short)draw_obj.GetSeqIndex());
		} else {
			anim.ChangeSeq(0);
		}

		anim.m_player.m_noOneLoopEnd = no_one;

		SpriteAnimeFirePack pac = new SpriteAnimeFirePack();
		pac.anim = anim;
		pac.weapon = w;
		pac.nomove = move;
		pac.noway = way;
		pac.m_index = index;
		pac.m_object = atkObj;
		
		m_fireAnims.Add(pac);
		return pac;
	}

	/// <summary>
	/// Advances every pack and removes finished ones; the movement and facing locks clear when the
	/// last pack is gone.
	/// </summary>
	public  void updateFireAnim() {
		if(m_fireAnims.Count > 0) {
			m_fireAnims.ForEach(v=>v.anim.Update());
			m_fireAnims.RemoveAll(v=>v.anim.isEnd());
			if(m_fireAnims.Count == 0) {
				m_noWay = false;
				m_noMove = false;
			}
		}
	}

	public void clearFireAnime() {
		m_fireAnims.Clear();
		m_noWay = false;
		m_noMove = false;
	}
	/// <summary>
	/// Matches packs by reference to the attack object given to addFireAnim, so passing null
	/// removes packs that were added without one.
	/// </summary>
	public void removeFireAnime(object obj) {

		m_fireAnims.RemoveAll(v=>object.ReferenceEquals(v.m_object , obj));
	}
	public bool hasAnime(object obj) {
		return m_fireAnims.Exists(v=>object.ReferenceEquals(v.m_object,obj));
	}

	/// <summary>
	/// Subtracts d[1] when it is positive, otherwise d[0], clamped so HP stays between 0 and its
	/// current value; d = {500, 0} on 300 HP gives 0. Damage to army 1 is recorded with d[0].
	/// </summary>
	public virtual void unitDamage(long[] d) {

		m_nowHP = IRes.Math.Common.CLAMP(m_nowHP, 0, m_nowHP - (d[1]>0 ? d[1]:d[0]));
		if(m_army ==1){
			BattleChecker.addDamage(d[0]);
		}
	}	

	public virtual BattleAnimetionData getAttackDB() {
		if(m_weapon == null) {
			return null;
		}
		return m_weapon.getParam();
	}

	/// <summary>
	/// Range times the rarity multiplier for its length type, plus half the wake when the unit
	/// needs wake, plus 300 when a player short-range unit searches; range 200 with multiplier 1.1
	/// searches 520.
	/// </summary>
	public float getAttackArea(bool search) {
        float length = m_weapon.range() * BattleGameParam.RarityParam.getMltRange(m_weapon.m_addParam.GetOriginalLengthType(), m_machine.m_unit.getRarity());
        if(m_machine.m_unit.getNeedWake() > 0) {
            length += m_machine.getWake(this)*0.5f;
        }
        if(search && IsOwnUnitForShortRange())
                    length += s_rengeUp;
        
        return length;
    }

    [System.Obsolete("複数武装に対応していません")]
    public float getAttackArea() {
		float length = m_weapon.range() * BattleGameParam.RarityParam.getMltRange(m_weapon.m_addParam.GetOriginalLengthType(), m_machine.m_unit.getRarity());
		
		if(m_machine.m_unit.getNeedWake() > 0) {
			length += m_machine.getWake(this)*0.5f;
		}
		
		return length;
	}

	/// <summary>
	/// Uses one armour charge per positive hit. With 2 charges the hit is nulled; with 1 it is
	/// nulled only when getRandom(2) returns 1; with 0 it passes. Zero or negative power costs
	/// nothing.
	/// </summary>
	public long superArmour(long power) {
		if(power <= 0 || armour <= 0) {
			return power;
		}
		if(armour == 2 || GameParameter.getRandom(2) == 1) {
			power = 0;
		}
		armour--;
		return power;
	}

	/// <summary>
	/// Per-weapon version of getAttackArea, without the search bonus.
	/// </summary>
	public float getWeaponAttackArea(WeaponInterface w){
		float length = w.range() * BattleGameParam.RarityParam.getMltRange(w.m_addParam.GetOriginalLengthType(), m_machine.m_unit.getRarity());
		
		if(m_machine.m_unit.getNeedWake() > 0) {
			return length + m_machine.getWake(this)*0.5f;
		}
		
		return length;
	}

	/// <summary>
	/// ARMY_COLOR is indexed by army, with extra entries 3 and 4 for the special cases in
	/// drawCircle; ARMY_LINE_COLOR covers armies 0..2 only.
	/// </summary>
	public static class BattleParameterUtil {
					public const byte UNIT_STATE_NONE = 0;
					public const byte UNIT_STATE_MOVE_POINT = 1;
					public const byte UNIT_STATE_MOVE_ENEMY = 2;
					public const byte UNIT_STATE_BATTLE = 3;
					public const byte UNIT_STATE_DED = 4;
					public const byte UNIT_STATE_RETURN = 5;
					public const byte UNIT_STATE_REPAIR = 6;
					
					public const byte UNIT_STATE_DED_ANIM=7;
					public const byte UNIT_STATE_BREAK_WAIT = 8;

					public const byte UNIT_BATTLE_TYPE_CLOSE    = 1;
					public const byte UNIT_BATTLE_TYPE_MIDDLE   = 2;
					public const byte UNIT_BATTLE_TYPE_FAR    	= 3;
					
					public const float UNIT_ELLIPSE_PARAM = 0.8f;

					public const float POINTER_ANIM_TIME_MAX = 60;
					public const float POINTER_SPACE_LENGHT = 100.0f;

					public static readonly UnitColor[] ARMY_COLOR = new UnitColor[5] {
						new UnitColor(0, 0, 1, 1),
						new UnitColor(1, 0, 0, 1),
						new UnitColor(0, 1, 0, 1),
						new UnitColor( 0, 1, 1, 1),
						new UnitColor( 1, 1, 0, 1)
					};

					public static readonly UnitColor[] ARMY_LINE_COLOR = new UnitColor[] {
						new UnitColor( 0.125f , 0.125f , 1 , 0.75f ),
						new UnitColor( 1 , 0 , 0 , 0.5f ),
						new UnitColor( 0 , 1 , 0 , 0.5f )
					};
	}

	//軍
	public const byte ARMY_PLAYER = 0;
	public const byte ARMY_ENEMEY = 1;
	public const byte ARMY_NPC = 2;

	//AI番号
	public const byte AINUM_RAIDBOSS = 90;
	public const byte AUTO_AI_NUM = 100;

	//m_stateの別名 (値はBattleParameterUtil)
	public const byte MOVE = BattleParameterUtil.UNIT_STATE_MOVE_POINT;
	public const byte ATTACK = BattleParameterUtil.UNIT_STATE_MOVE_ENEMY;
	public const byte AWAY = BattleParameterUtil.UNIT_STATE_DED;
	public const byte DIE = BattleParameterUtil.UNIT_STATE_DED;
	public const byte UP = BattleParameterUtil.UNIT_STATE_RETURN;
	public const byte WAIT = BattleParameterUtil.UNIT_STATE_REPAIR;
	public const byte STAND = BattleParameterUtil.UNIT_STATE_REPAIR;
	public const byte STATE_BERSERK_MOVE = BattleParameterUtil.UNIT_STATE_REPAIR;
	public const byte DEAD = BattleParameterUtil.UNIT_STATE_DED_ANIM;
	public const byte COST_WAIT = BattleParameterUtil.UNIT_STATE_DED_ANIM;

	public static class STATE {
		public const byte DEAD = BattleParameterUtil.UNIT_STATE_DED;
		public const byte DIE = BattleParameterUtil.UNIT_STATE_DED;
		public const byte DELETE = BattleParameterUtil.UNIT_STATE_REPAIR;
		public const byte DIVE = BattleParameterUtil.UNIT_STATE_REPAIR;
		public const byte NULLDATA = BattleParameterUtil.UNIT_STATE_REPAIR;
	}

	public static class State {
		public const byte ATTACK = BattleParameterUtil.UNIT_STATE_BATTLE;
		public const byte DEATH = BattleParameterUtil.UNIT_STATE_DED;
		public const byte RINBI = BattleParameterUtil.UNIT_STATE_RETURN;
		public const byte IDLE = BattleParameterUtil.UNIT_STATE_REPAIR;
	}

	public static class BATTLE_UNIT_STATE {
		public const byte BREAK = BattleParameterUtil.UNIT_STATE_DED;
	}

	public static class aiType {
		public const byte Dead = BattleParameterUtil.UNIT_STATE_DED;
	}
		}
