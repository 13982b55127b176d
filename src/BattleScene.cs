/*
 * Runs one battle stage from setup to result. The constructor and loadFunc build the units, enemy
 * events, containers and UI from a NextParam. After that, main advances the game each frame,
 * calling main_func once or up to the chosen game speed, and draw renders the layers. Flow sits in
 * the state byte, which holds the GAME_MODE_* values, while the continue, battle-information and
 * special-attack panels can take over input. The newest scene is kept in c_instance so that other
 * code reaches it through static calls: adding gauge, registering objects, or reading skill
 * bonuses from m_skillTemp (player) or m_enemySkillTemp (enemy) by army. popFunc clears
 * c_instance, and nextScene turns the outcome into a result scene and its server request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using UnityEngine;
using IRes;
using IRes.Math;
using ZenleVo;
using PsLinq;
using static PrilaLio.GameConnectProt;
using Vector2 = IRes.Math.Vector2;
using Vector3 = UnityEngine.Vector3;

public class BattleScene : MenuScene.MenuSubScene {
	/// <summary>
	/// One unit paired with one candidate target and the distance between them; checkSpreadOut
	/// builds these and sorts them by len to assign the nearest free target first.
	/// </summary>
	public class CommandRangeObject{
		public BattleUnit unit;
		public BattleUnit target;
		/// <summary>
		/// Starts far larger than any on-map distance, so an unset entry sorts after every measured
		/// pair.
		/// </summary>
		public float len = 999999.0f;
	}

	/// <summary>
	/// Base for effects kept in m_eventEffectList; draw is called every frame and the entry is
	/// removed on the first normal-state frame whose exit() returns true.
	/// </summary>
	public class EventEffectBaseObject{
		public virtual void draw(){
		}

		/// <summary>
		/// The default of true means a subclass that does not override exit is dropped on the first
		/// normal-state update after it is added.
		/// </summary>
		public virtual bool exit(){
			return true;
		}

		/// <summary>
		/// Ordering key for addBattleEffect's insertion sort; the comparator subtracts e1 from e2.
		/// </summary>
		public virtual int priority(){
			return 0;
		}
	}

	/// <summary>
	/// Everything the scene needs to set up one battle; it is passed to the constructor and read
	/// again in loadFunc and when the result is built.
	/// </summary>
	public class NextParam : IResSceneManager.NextParamInterface
	{
		public enum BATTLE_STAGE_TYPE {
			Dummy = 0,
			Normal_Stage = 1,
			Raid_Boss = 2,
		}

		/// <summary>
		/// Non-zero marks a raid boss battle: it sets m_isRaidBossBattle, the level offset and the
		/// enemy army of flagged bosses.
		/// </summary>
		public byte m_battleIndex;//raidboss中の引数
		public ColiseumObject.UserInfo m_info;
		public BATTLE_STAGE_TYPE type;
		public stage_info_base_param m_stage;
		public random_event_quest_data m_random_event;
		public boss_slayer_data[] m_boss_slayer_data;
		public FriendData_Quest m_friend;
		public bool farst_play;
		public bool eventSkip;
		public bool m_isSpQuest;
		public bool m_isHardMode;
		public bool m_isFirstTime_HardMode;
		public int m_magifinication;
		public short m_eventId;
		public int m_friendId;

		/// <summary>
		/// Container types to place on the map, one entry per container; values 1 to 4 select
		/// silver, gold, haro and rainbow haro, and other values place nothing.
		/// </summary>
		public List<int>			m_container = new List<int>();

		public List<present_data> m_present = new List<present_data>();

		/// <summary>
		/// Unit placement grouped by camp; each inner list's first entry decides, through its camp
		/// field, how loadFunc places the whole group.
		/// </summary>
		public List< List<battle_base_param> >	m_battleInfo = new List< List<battle_base_param> >();
		/// <summary>
		/// Raid boss state in the same order as the raid_boss_flag entries of m_battleInfo;
		/// loadFunc pairs them by position.
		/// </summary>
		public List< QuestInfoObject.baseInfo >	m_raidbossInfo = new List< QuestInfoObject.baseInfo >();
		/// <summary>
		/// Item ids used for this battle; registerItems reads them for gauge, speed and container
		/// effects, and the result requests carry them too.
		/// </summary>
		public int[] m_usedItemAppIDArray = new int[4];

		public string m_raidBossID = "0";
		/// <summary>
		/// Multiplier on gauge gains, copied into m_skillparam unless no unit can use an active
		/// skill.
		/// </summary>
		public float m_skillUp = 1f;
	}
		
	/// <summary>
	/// An enemy skill combination parsed from script parameters; main_func tests each one every
	/// normal frame and fires it as an enemy limit break.
	/// </summary>
	public class EnemySkillCombination{
		public short hp;
		/// <summary>
		/// Seconds of the scene's count after which the combination fires; -1 (the default) turns
		/// the timer off.
		/// </summary>
		public int time = -1;
		public int limit;
		public short min;
		public short max;
		public byte count;
		/// <summary>
		/// When above 0, the combination fires when the enemy unit with this m_id crosses the hp
		/// percentage downward.
		/// </summary>
		public short target_id = -1;
		/// <summary>
		/// HP of the watched unit at the last check; it starts at 0, so the first check only
		/// records a value and cannot fire.
		/// </summary>
		private long prevHp;
		public List<short> skill_id = new List<short>();
		public List<int> chara_id = new List<int>();
		/// <summary>
		/// Consumes param as key/value pairs and empties the caller's list. Keys are tested with
		/// Contains in this order, so a key that contains an earlier key's text is taken as that
		/// earlier key. A non-numeric value throws from Parse, and a key with no value after it
		/// throws when param[0] is read.
		/// </summary>
		public static EnemySkillCombination createObject(List<string> param){
			EnemySkillCombination ret = new EnemySkillCombination();
			// An unknown token removes only itself, so the token after it is then read as a key.
			while(param.Count > 0){
				if(param[0].Contains("time")){
					param.RemoveAt(0);
					ret.time = int.Parse(param[0]);
					param.RemoveAt(0);
				}else if(param[0].Contains("target_id")){
					param.RemoveAt(0);
					ret.target_id = short.Parse(param[0]);
					param.RemoveAt(0);
				}else if(param[0].Contains("hp")){
					param.RemoveAt(0);
					ret.hp = short.Parse(param[0]);
					param.RemoveAt(0);
				}else if(param[0].Contains("limit")){
					param.RemoveAt(0);
					ret.limit = int.Parse(param[0]);
					param.RemoveAt(0);
				}else if(param[0].Contains("skill_id")){
					param.RemoveAt(0);
					// skill_id and chara_id may repeat; every occurrence is appended.
					ret.skill_id.Add(short.Parse(param[0]));
					param.RemoveAt(0);
				}else if(param[0].Contains("chara_id")){
					param.RemoveAt(0);
					ret.chara_id.Add(int.Parse(param[0]));
					param.RemoveAt(0);
				}else if(param[0].Contains("min")){
					param.RemoveAt(0);
					ret.min = short.Parse(param[0]);
					param.RemoveAt(0);
				}else if(param[0].Contains("max")){
					param.RemoveAt(0);
					ret.max = short.Parse(param[0]);
					param.RemoveAt(0);
				}else if(param[0].Contains("count")){
					param.RemoveAt(0);
					ret.count = byte.Parse(param[0]);
					param.RemoveAt(0);
				}else{
					// Drops a token that matches no key.
					param.RemoveAt(0);
				}
			}
			return ret;
		}

		/// <summary>
		/// Returns true when the timer or the HP threshold triggers. For example, with hp 50, a
		/// maximum HP of 1000, prevHp 600 (60%) and a current HP of 450 (45%), the second test
		/// passes. time_count is the scene's count, not seconds of real time.
		/// </summary>
		public bool isSkillCombination(float time_count = 0.0f, List<BattleUnit> target = null){
			bool flag = false;
			// Strictly greater: with time 30, it fires when count reaches 31.
			if((time > 0) && (time_count > time)){
				flag = true;
			}
			if((target_id > 0) && (target != null)){
				foreach(var it in target){
					if(it.m_id == target_id){
						// Both sides are percentages of getHP(); the test needs the previous value
						// above hp and the current value at or below it, so it fires once per
						// downward crossing.
						if((((float)prevHp / (float)it.m_machine.getHP()) * 100.0f > hp) && (((float)it.m_nowHP / (float)it.m_machine.getHP()) * 100.0f <= hp)){
							flag = true;
						}
						// Records the HP on every check, not only on a crossing, so the next call
						// compares against this frame.
						prevHp = it.m_nowHP;
					}
				}
			}
			// Resetting to 0 makes the next check record again, so a unit that stays under the
			// threshold does not re-fire.
			if(flag){
				prevHp = 0;
			}
			return flag;
		}
	}

	/// <summary>
	/// Spatial buckets over a 720 by 960 field split into 10 by 10 cells of 72 by 96, so that range
	/// queries need only nearby units. It is a static singleton that the scene creates in its
	/// constructor, refills after movement each normal frame and destroys in nextScene.
	/// </summary>
	public class UnitMassManager{
		const float MAP_WIDTH = 720.0f;
		const float MAP_HEIGHT = 960.0f;
		const int MAP_X_SIZE = 10;
		const int MAP_Y_SIZE = 10;
		const float MAP_MASS_WIDTH = MAP_WIDTH / MAP_X_SIZE;
		const float MAP_MASS_HEIGHT = MAP_HEIGHT / MAP_Y_SIZE;

		/// <summary>
		/// Indexed [row][column] by update and the getTargetList calls; both sizes are 10, so the
		/// outer list built by init has as many entries as either index needs.
		/// </summary>
		private List< List< List<BattleUnit> > > m_map = new List< List< List<BattleUnit> > >();
		/// <summary>
		/// Does nothing if a grid already exists, so a second scene constructed before exit reuses
		/// the old grid.
		/// </summary>
		public static void init(){
			if(s_instance != null){
				return ;
			}
			s_instance = new UnitMassManager();
			for(int i=0;i<MAP_X_SIZE;++i){
				List< List<BattleUnit> > listTemp = new List< List<BattleUnit> >();
				for(int j=0;j<MAP_Y_SIZE;++j){
					listTemp.Add(new List<BattleUnit>());
				}
				s_instance.m_map.Add(listTemp);
			}
			return ;
		}
		/// <summary>
		/// After exit, update does nothing and getTargetList returns null until init runs again.
		/// </summary>
		public static void exit(){
			if(s_instance != null){
				s_instance.m_map = null;
				s_instance = null;
			}
			return ;
		}

		/// <summary>
		/// Rebuilds every cell from scratch; a cell list handed out earlier by getTargetList(x, y)
		/// is the same object and is cleared here.
		/// </summary>
		public static void update(List<BattleUnit> units){
			if(s_instance == null){
				return ;
			}
			foreach(var listY in s_instance.m_map){
				foreach(var listX in listY){
					listX.Clear();
				}
			}
			units.ForEach(unit => {
				// Units with no HP or in state 4 or 6 are left out of every cell; loadFunc puts
				// defeated raid bosses into state 4.
				if(unit.m_nowHP <= 0 || unit.m_state == 4 || unit.m_state == 6){
					return ;
				}
				// A unit goes into every cell its square of half-width getSize() touches. For
				// example, at x 100 with size 20, begX = 80/72 → 1 and endX = 1 + 120/72 → 2, so
				// only column 1 (72 to 144) holds it.
				int begX = (int)Common.CLAMP(MAP_X_SIZE-1, 0, (unit.m_pos.x-unit.getSize())/MAP_MASS_WIDTH);
				// The end index is exclusive and clamped to at least the begin index, so a unit at
				// the far edge still lands in the last cell.
				int endX = (int)Common.CLAMP(MAP_X_SIZE, begX, 1+(unit.m_pos.x+unit.getSize())/MAP_MASS_WIDTH);
				int begY = (int)Common.CLAMP(MAP_Y_SIZE-1, 0, (unit.m_pos.y-unit.getSize())/MAP_MASS_HEIGHT);
				int endY = (int)Common.CLAMP(MAP_Y_SIZE, begY, 1+(unit.m_pos.y+unit.getSize())/MAP_MASS_HEIGHT);
				for(int i=begY;i<endY;++i){
					for(int j=begX;j<endX;++j){
						// An exception while adding ends the inner loop for that row only; the
						// unit is still added to the other rows.
						try{
							s_instance.m_map[i][j].Add(unit);
						}catch(Exception ex){
							ex.GetType();
							break;
						}
					}
				}
			});
			return ;
		}
		public static void debugDraw(){
			return ;
		}
		/// <summary>
		/// Returns the live cell list at the point, with no copy, clamped into the grid, so points
		/// off the map fall into an edge cell. It returns null before init or after exit.
		/// </summary>
		public static List<BattleUnit> getTargetList(float x, float y){
			if(s_instance == null){
				return null;
			}
			int idxX = (int)Common.CLAMP(MAP_X_SIZE-1, 0, x/MAP_MASS_WIDTH);
			int idxY = (int)Common.CLAMP(MAP_Y_SIZE-1, 0, y/MAP_MASS_HEIGHT);
			return s_instance.m_map[idxY][idxX];
		}

		/// <summary>
		/// Collects every cell overlapped by the square x±r, y±r, with end indices inclusive. For
		/// example, x 100, y 100 and r 50 give columns 0 to 2 and rows 0 to 1, which is six cells.
		/// A unit stored in several of those cells appears once per cell.
		/// </summary>
		public static List<BattleUnit> getTargetList(float x, float y, float r){
			if(s_instance == null){
				return null;
			}
			int begX = (int)Common.CLAMP(MAP_X_SIZE-1, 0, (x-r)/MAP_MASS_WIDTH);
			int begY = (int)Common.CLAMP(MAP_Y_SIZE-1, 0, (y-r)/MAP_MASS_HEIGHT);
			int endX = (int)Common.CLAMP(MAP_X_SIZE-1, 0, (x+r)/MAP_MASS_WIDTH);
			int endY = (int)Common.CLAMP(MAP_Y_SIZE-1, 0, (y+r)/MAP_MASS_HEIGHT);
			List<BattleUnit> list = new List<BattleUnit>();
			for(int i=begY;i<endY+1;++i){
				for(int j=begX;j<endX+1;++j){
					list.AddRange(s_instance.m_map[i][j]);
				}
			}
			return list;
		}

		private static UnitMassManager s_instance = null;
	}
	
	/// <summary>
	/// A character whose active skill can join a combination, paired with the unit carrying it; a
	/// unit may appear in several entries, one for the main pilot and one for each qualifying sub
	/// pilot.
	/// </summary>
	protected class ActiveCharacter{
		public CharaObject chara;
		public BattleUnit unit;

		public ActiveCharacter(CharaObject chara, BattleUnit unit){
			this.chara = chara;
			this.unit = unit;
		}
	}

	/// <summary>
	/// One V3 party: six units, the ship and the ace. Ids run 1 (ship) to 8 (ace) per party.
	/// </summary>
	public const int UNIT_PARTY_NUM = 8;

	/// <summary>
	/// Values of state: main_func's switch and early returns branch on these.
	/// </summary>
	protected const byte GAME_MODE_NORMAL = 0;
	protected const byte GAME_MODE_CATIN = 1;
	protected const byte GAME_MODE_END_WIN = 2;
	protected const byte GAME_MODE_END_LOSE = 3;
	protected const byte GAME_MODE_NO_ACTIVE = 4;
	protected const byte GAME_MODE_BREAK_WAIT = 5;
	protected const byte GAME_MODE_CONTINUE = 6;
	/// <summary>
	/// Starting number of continues, overwritten by the stage's continue_limit_num when a NextParam
	/// is given. loadFunc also uses the same value as the pixel offset of container cells.
	/// </summary>
	protected const int DEFAULT_CONTINUE_NUM = 60;
	/// <summary>
	/// Continues left; createContinue offers none at 0, and each continueFunc takes one.
	/// </summary>
	public int m_conCount = DEFAULT_CONTINUE_NUM;

	protected const short CATION_DRAW_TIME = 60;
	/// <summary>
	/// Cap of m_gauge; the skill becomes available at this value. keyMain and continueFunc use the
	/// literal 300 for the same cap.
	/// </summary>
	public const short SPECIAL_GAUGE_MAX = 300;
	public const short SKILL_COMBINATION_TIME = 800;
	public const short SPECIAL_GAUGE_UP_COUNT = 10;
	
	protected const float STAGE_TIP_WIDTH = 30.0f;
	protected const float STAGE_TIP_HEIGHT = 30.0f;
	
	/// <summary>
	/// Seconds between the target spreading passes of command mode 3, and the first value of
	/// m_command_count.
	/// </summary>
	protected const float COMMAND_COUNT = 1.0f;

	/// <summary>
	/// Attack element codes 1 to 7; CalculateSkillDamage indexes its element guards by element -
	/// ATTACK_SHOCK, and the critical and hit helpers switch on the same codes.
	/// </summary>
	public const byte ATTACK_SHOCK = 1;
	public const byte ATTACK_FIGHT = 2;
	public const byte ATTACK_BEAM_FIGHT = 3;
	public const byte ATTACK_BULLET = 4;
	public const byte ATTACK_BEAM = 5;
	public const byte ATTACK_SPECIAL_BEAM = 6;
	public const byte ATTACK_SPECIAL = 7;

	//進行状態(GAME_MODE_*)
	// Kept in the screen's dni, which the coliseum's result and its tutorial read.
	protected byte state
	{
		get { return (byte)dni; }
		set { dni = value; }
	}
	public bool stop;
	protected bool m_spStop;
	protected bool m_isSpTimeStop = true;
	protected DateTime m_startTime;
	protected LimitBreakObject m_limitBreak;

	/// <summary>
	/// Command buttons; keyMain reads the chosen mode from it each frame.
	/// </summary>
	protected BattleControlObject m_control = new BattleControlObject();

	//命令コマンド設定
	protected float m_command_count = COMMAND_COUNT;

	/// <summary>
	/// Runs scripted events, reinforcements and the start and clear sequences; while it reports
	/// EVENT_STOP, main_func freezes the rest of the battle for that frame.
	/// </summary>
	protected EventManager m_eventManager = new EventManager();

	/// <summary>
	/// Special gauge from 0 to SPECIAL_GAUGE_MAX, filled through addGauge and emptied when the
	/// player fires a skill combination.
	/// </summary>
	public short m_gauge;
	
	protected string				bg_name = "";
	
	//ユニット一括管理
	protected UnitManager			m_unitManager = new UnitManager();
	protected ObjectManager			m_objManager = new ObjectManager();
	protected ObjectManager			m_effectObjManager = new ObjectManager();
	
	protected byte					unit_num;
	protected BattleScene.NextParam m_paramTemp;

	public MenuScene				m_manager;

	/// <summary>
	/// Fraction of the current second; whole seconds move from here into time.
	/// </summary>
	protected float                 time_count = 0;
	/// <summary>
	/// Seconds left on the clock; it stops at -1, which main_func treats as time over.
	/// </summary>
	protected int 					time = 120;
	/// <summary>
	/// Seconds elapsed while no enemy combination is active; it feeds
	/// EnemySkillCombination.isSkillCombination and resets to 0 when one fires.
	/// </summary>
	protected int					count = 0;
	/// <summary>
	/// Counts down once per second after addTime sets it to 2.
	/// </summary>
	protected int 					m_addTimeDraw = 0;
	
	//スキル専用変数
	protected float					m_skillTime;
	/// <summary>
	/// True while the player's combination runs; addGauge adds nothing during it, and the getSkill*
	/// queries use m_skillTemp for army 0.
	/// </summary>
	protected bool					m_isSkill = false;
	protected CharacterSkill		m_skillTemp = new CharacterSkill();
	protected CharacterSkill		m_enemySkillTemp = new CharacterSkill();
	/// <summary>
	/// Seconds left on the enemy combination; reaching 0 calls FinishLimitBreak(1).
	/// </summary>
	protected float					m_enemySkillTime = 0;
	protected bool					m_isEnemySkill = false;
	/// <summary>
	/// Set when the cut-in comes from an enemy combination, so ending that cut-in does not add the
	/// player's battle_time.
	/// </summary>
	protected bool					m_isEnemySkillFlg = false;
	/// <summary>
	/// False when no own unit has a usable active skill; keyMain then refuses to fire a
	/// combination.
	/// </summary>
	protected bool                  m_useSkill = true;
	/// <summary>
	/// Set while a special attack started from the panel is still running; spAttackEndCheck clears
	/// it.
	/// </summary>
	protected bool					m_isSp = false;

	protected SkillConbiAnimObjectV2 m_skillDrawObject = null;

	protected byte					m_ground;
	
	protected SpriteAnimeObject		m_timeWindow = new SpriteAnimeObject();
	protected SpriteAnimeObject		m_timeNumber1 = new SpriteAnimeObject();
	protected SpriteAnimeObject		m_timeNumber2 = new SpriteAnimeObject();
	protected SpriteAnimeObject		m_timeNumber3 = new SpriteAnimeObject();
	protected SpriteAnimeObject		m_gaugeWindow = new SpriteAnimeObject();
	protected SpriteAnimeObject		m_gaugeBer = new SpriteAnimeObject();
	protected SpriteAnimeObject     m_gaugeMax = new SpriteAnimeObject();
	protected SpriteAnimeObject     m_spAttackButton = new SpriteAnimeObject();

	protected AddtTimeObject		m_addTimeAnim = new AddtTimeObject();
	protected GuideMessage			m_guideMsg = new GuideMessage();
	protected SpriteAnimeObject     m_timeUpAnim = new SpriteAnimeObject();

	protected ScriptManager 		m_scriptManager = null;
	public bool						m_isGbreakEvent = false;
	protected List<BattleUnit>		m_activeSkilData = new List<BattleUnit>();
	protected SpriteAnimeObject     m_loseAnim = null;

	/// <summary>
	/// Gauge gain multiplier; it is 0 when no unit can use a skill, so addGauge then rounds every
	/// gain to 0.
	/// </summary>
	protected float					m_skillparam = 1.0f;
	/// <summary>
	/// Counts normal-state updates; every tenth adds one gauge point, so at higher game speed it
	/// fills proportionally faster.
	/// </summary>
	protected short					m_autoCharge;

	public bool						m_objectHide = false;
	protected SpriteAnimeObject		m_controlAnime = new SpriteAnimeObject();
	protected SpriteAnimeObject		m_controlAnime2 = new SpriteAnimeObject();
	protected SpriteAnimeObject		m_controlAnime3 = new SpriteAnimeObject();

	/// <summary>
	/// Round-robin position for checkSpreadOut: the next unit to retarget is searched from here and
	/// wraps to the start.
	/// </summary>
	protected int m_command_startIndex = 1;

	protected BattleInformation2 m_battleInformation = null;

	protected SpAttackInformation m_spAttackInformation = null;
	
	// レイドボス戦かどうか
	public bool m_isRaidBossBattle = false;

	/// <summary>
	/// Raid boss units moved by the clock; m_exRaidBossUnitPos holds each one's starting position
	/// at the same index.
	/// </summary>
	protected List< BattleUnit > m_exRaidBossMoveUnit = new List< BattleUnit >();

	protected List< Vector2 > m_exRaidBossUnitPos = new List< Vector2 >();

	public bool						m_eventSkipMode = false;
	
	protected List< EventEffectBaseObject > m_eventEffectList = new List< EventEffectBaseObject >();

	/// <summary>
	/// Full length of the running player combination, so draw can scale the bar by the time
	/// remaining.
	/// </summary>
	protected float					m_skillStartMax = 800;

	/// <summary>
	/// Loop count per frame, toggled between 1 and m_gameSpeedMax by the speed button; the button
	/// exists only when the maximum is above 1.
	/// </summary>
	protected int                   m_gameSpeed = 1;
	protected int                   m_gameSpeedMax = 1;
	protected IResTouchButton       m_gameSpeedButton = new IResTouchButton();

	/// <summary>
	/// Four counter icons, one per container type in the order silver, gold, haro, rainbow haro;
	/// m_conNum holds each count at the same index.
	/// </summary>
	protected List<SpriteAnimeObject>	m_con = PsUtility.MakeList<SpriteAnimeObject>(4);
	protected List<int>				m_conNum = PsUtility.MakeList<int>(4);
	/// <summary>
	/// Mode being set on the command buttons; the constructor maps the saved value 2→3, 3→4, 4→2
	/// before first use.
	/// </summary>
	public short		m_command_mode;
	/// <summary>
	/// Mode reported to other code through getCommandMode; main_func also copies m_command_mode
	/// into it when the third control animation ends.
	/// </summary>
	public short		m_retavalCommand;

	/// <summary>
	/// Collection animations in flight; finished ones are dropped in main.
	/// </summary>
	protected List<ContainerAnimeObject>	m_conGet = new List<ContainerAnimeObject>();
	/// <summary>
	/// Containers still on the map.
	/// </summary>
	protected List<ContainerObject>			m_conGetDisplay = new List<ContainerObject>();
	/// <summary>
	/// Containers collected, which feed the continue offer and the result.
	/// </summary>
	protected List<ContainerObject>			m_conAdd = new List<ContainerObject>();

	/// <summary>
	/// Starting clock value, the denominator of getEndTIme.
	/// </summary>
	protected float m_moveUnitBaseTime;
	protected int m_forceOffset;
	
	// スキル発動回数
	protected int m_skillNum;
	
	/// <summary>
	/// Ids of the own units in the running combination, used by IsSkillCombination.
	/// </summary>
	protected List<short> m_skillCombinationIds = new List<short>();
	protected List<EnemySkillCombination> m_skillCombinationData = new List<EnemySkillCombination>();
	protected BattleContinue m_continue = null;

	/// <summary>
	/// True only after main_func reaches normal play in the current update; onApplicationPause
	/// opens the information panel only then.
	/// </summary>
	protected bool m_stopFlag;
	protected SpriteAnimeObject		m_unitIconAnim = null;
	/// <summary>
	/// Starting clock value, used for the raid boss result's elapsed time.
	/// </summary>
	protected int m_questTime;
	/// <summary>
	/// Bit 1 and bit 2 are set by container items; bit 16 marks the one-time activation in main as
	/// done, and bit 2 makes isAutoGet true.
	/// </summary>
	protected byte m_containerItemFlag;

	/// <summary>
	/// Join chance in percent by rarity for characters past the first two in a combination: rarity
	/// 0 never joins, 8 always, and 9 or more is rejected by CanSkillCombinationCaracter.
	/// </summary>
	protected static readonly int[] SKILL_COMBINATION_PROBABILITY = new int[]{0, 60, 65, 70, 75, 80, 85, 90, 100};
	
	/// <summary>
	/// Prepares the grid, the checker and the weapon holder, and makes this scene the static
	/// instance. A non-null param must carry m_stage, because its continue limit is read here.
	/// </summary>
	public BattleScene (MenuScene manager, BattleScene.NextParam param)
	{
		UnitMassManager.init();
		m_manager	= manager;
		m_paramTemp = param;
		BattleChecker.init();
		m_skillNum = 0;
		WeaponHolderDataBase.deleteInstance ();
		WeaponHolderDataBase.createInstance ();
		m_command_mode = LocalSaveData.first_command;
		// Maps the saved first command onto this scene's mode numbering; other values pass
		// through.
		switch(m_command_mode){
		case 2:
			m_command_mode = 3;
			break;
		case 3:
			m_command_mode = 4;
			break;
		case 4:
			m_command_mode = 2;
			break;
		default:
			break;
		}
		if(m_paramTemp != null){
			m_conCount = param.m_stage.continue_limit_num;
			m_skillparam = param.m_skillUp;
			registerItems(m_paramTemp.m_usedItemAppIDArray);
		}
		// Starts at the fastest speed allowed by the items.
		m_gameSpeed = m_gameSpeedMax;
		// Replaces any earlier instance; every static accessor below acts on this scene from now
		// on.
		c_instance = this;
		return;
	}

	/// <summary>
	/// Objects added before construction or after popFunc are silently dropped.
	/// </summary>
	public static void addBattleObject(BattleObject obj){
		if(c_instance == null){
			return ;
		}
		c_instance.m_objManager.add(obj);
		return ;
	}

	/// <summary>
	/// The scene the static methods act on; popFunc sets it to null.
	/// </summary>
	protected static BattleScene c_instance = null;

	public static byte getGround (){
		if(c_instance == null){
			return 0;
		}
		return c_instance.m_ground;
	}

	public static EventManager getEventManager(){
		if(c_instance == null){
			return null;
		}
		return c_instance.m_eventManager;
	}

	public static void addGuideMessage(string text) {
		if(c_instance == null){
			return ;
		}
		c_instance.m_guideMsg.add(text);
	}

	public static void setGuideMessage(string text)
	{
		if (c_instance == null) {
			return ;
		}
		GuideMessage msg = c_instance.m_guideMsg;
		msg.clear();
		msg.add(text);
		return ;
	}

	public static ScriptManager getScriptManager(){
		if(c_instance == null){
			return null;
		}
		return c_instance.m_scriptManager;
	}

	public static void setObjectHide(bool f){
		if (c_instance != null) {
			c_instance.m_objectHide = f;
		}
		return ;
	}

	public static void setEnemySkillCombination(List<string> param)
	{
		if (c_instance != null) {
			EnemySkillCombination skill = EnemySkillCombination.createObject(param);
			c_instance.m_skillCombinationData.Add(skill);
		}
		return ;
	}
	public static bool getObjectHide()
	{
		if (c_instance != null) {
			return c_instance.m_objectHide;
		}
		return false;
	}

	public static short getCommandMode(){
		if (c_instance == null) {
			return 0;
		}
		return c_instance.m_retavalCommand;
	}

	/// <summary>
	/// Adds seconds, caps the clock at 999 (three display digits), shows the +time animation and
	/// redraws the digits at once.
	/// </summary>
	public static void addTime(int time)
	{
		if (c_instance == null) {
			return ;
		}
		c_instance.time = Common.MIN(999, c_instance.time + time);
		c_instance.m_addTimeDraw = 2;
		c_instance.m_addTimeAnim.init(time);
		c_instance.updateTimeAnim();
		return ;
	}

	/// <summary>
	/// Needs a live scene.
	/// </summary>
	public static void setGbreakFlag (bool b)
	{
		c_instance.m_isGbreakEvent = b;
		return ;
	}

	public static bool isRaidBossBattle (){
		if(c_instance == null){
			return false;
		}
		return c_instance.m_isRaidBossBattle;
	}

	/// <summary>
	/// Inserts at the place given by the comparator e2.priority() - e1.priority(), keeping the list
	/// sorted as it grows instead of sorting each frame.
	/// </summary>
	public static void addBattleEffect(EventEffectBaseObject o){
		if(c_instance == null){
			return ;
		}
		PsUtility.InsertSort(c_instance.m_eventEffectList, o, (EventEffectBaseObject e1, EventEffectBaseObject e2)=>{
			return e2.priority() - e1.priority();
		});
		return ;
	}

	/// <summary>
	/// Remembers the unit's current position as the start of its clock-driven move in main_func.
	/// </summary>
	public static void addExRaidBoss(BattleUnit u)
	{
		if(c_instance == null){
			return ;
		}
		c_instance.m_exRaidBossMoveUnit.Add(u);
		c_instance.m_exRaidBossUnitPos.Add(new Vector2(u.m_pos));
	}

	/// <summary>
	/// どれだけ進行をしたか 
	/// </summary>
	/// <returns>0.0〜1.0で返す</returns>
	public float getEndTIme ()
	{
		float retVal;
		// Remaining time including the part of the current second, clamped to
		// 0..m_moveUnitBaseTime. For example, with a base of 120, time 60 and time_count 0.5, this
		// gives 60.5 and the result is 60.5/120 ≈ 0.504.
		retVal = Common.CLAMP(m_moveUnitBaseTime, 0.0f, time + (1.0f - time_count));
		if(retVal > 0){
			retVal /= m_moveUnitBaseTime;
		}
		return retVal;
	}

	/// <summary>
	/// Needs a live scene. A gain is rounded up after scaling, so 5 points at m_skillparam 1.5
	/// becomes 8; the total stays within 0..300.
	/// </summary>
	public static void addGauge (short point)
	{
		// スキル発動中は加算しない
		if (c_instance.m_isSkill) {
			return;
		}

		point = (short)Common.CEILING(point * c_instance.m_skillparam);
		
		c_instance.m_gauge = (short)Common.CLAMP (SPECIAL_GAUGE_MAX, 0, c_instance.m_gauge + point);
		return ;
	}

	/// <summary>
	/// Gauge rewards go only to army 0: 5 for a hit, 1 for a miss, 2 from abs and 1 for damage
	/// taken, and nothing when both units are on the same army.
	/// </summary>
	public static void attackHit (BattleUnit unit, BattleUnit target)
	{
		if (target.getArmy() == unit.getArmy()) {
			return ;
		}
		if (unit.m_army == 0) {
			addGauge (5);
		}
		return ;
	}

	public static void attackMiss (BattleUnit unit, BattleUnit target)
	{
		if(target.getArmy() == unit.getArmy()){
			return ;
		}
		if (unit.m_army == 0) {
			addGauge (1);
		}
		return ;
	}

	/// <summary>
	/// Unlike the others, there is no same-army check here.
	/// </summary>
	public static void abs (BattleUnit unit, BattleUnit target)
	{
		BattleUnit b = target;
		b.GetType ();

		if (unit.m_army == 0) {
			addGauge (2);
		}
		return ;
	}

	public static void damege (BattleUnit unit, BattleUnit attack)
	{
		if(attack.getArmy() == unit.getArmy()){
			return ;
		}
		if (unit.m_army == 0) {
			addGauge (1);
		}
		return ;
	}

	/// <summary>
	/// Counts a break for the attacker only when the target is still in the timed-enemy list, then,
	/// for an army 0 attacker, pops it so it counts once.
	/// </summary>
	public static void breakUnit(BattleUnit unit, BattleUnit target)
	{
		if (c_instance.m_unitManager.timeEnemyFlag_Check (target.m_id)) {
			unit.m_breakNum++;
		}
		if (unit.m_army == 0) {
			MachineParameter machine = unit.m_machine;
			// The base of 20 is scaled by the four skill-up factors and truncated; factors 1.1, 1,
			// 1 and 1 give 22.
			short a = (short)(20f * machine.m_ability1.getSkillUp () * machine.m_ability2.getSkillUp () * machine.m_ability3.getSkillUp () * machine.m_part.getSkillUp ());
			addGauge (a);
			if (c_instance != null) {
				c_instance.m_unitManager.timeEnemyFlag_Pop (target.m_id);
			}
		}
		// Losing an own unit updates the special attack panel.
		if (target.m_army == 0) {
			if (c_instance.m_spAttackInformation != null) {
				c_instance.m_spAttackInformation.updateFB ();
			}
		}
		return ;
	}

	/// <summary>
	/// Raised from outside by setClearFlag; main_func's normal branch treats it as an immediate
	/// win. loadFunc resets it.
	/// </summary>
	protected static bool m_clearFlag = false;

	public static void setClearFlag (bool flag)
	{
		m_clearFlag = flag;
		return ;
	}
	
	public static ObjectManager getEffectObjManager ()
	{
		if(c_instance == null){
			return null;
		}
		return c_instance.m_effectObjManager;
	}

	public static ObjectManager getObjectManager ()
	{
		if(c_instance == null){
			return null;
		}
		return c_instance.m_objManager;
	}

	public static UnitManager getUnitManager ()
	{
		if(c_instance == null){
			return null;
		}
		return c_instance.m_unitManager;
	}

	public static List<EventEffectBaseObject> getEventEffectList ()
	{
		if(c_instance == null){
			return null;
		}
		return c_instance.m_eventEffectList;
	}

	public static CharacterSkill getSkillParam ()
	{
		if(c_instance == null){
			return null;
		}
		return c_instance.m_skillTemp;
	}

	/// <summary>
	/// Applies item effects by id: full gauge, a speed cap of 2, 3 or 4, and for the last three ids
	/// also bits 1 and 2 of m_containerItemFlag. Unknown ids are ignored. With several speed items,
	/// the last one read wins.
	/// </summary>
	protected void registerItems(IEnumerable<int> items){
		if(items == null){
			return ;
		}
		foreach(int it in items){
			switch(it){
			case 80000801:
				// ゲージ満タンスタート
				this.m_gauge = 300;
				break;

			case 80000901:
				// ゲーム倍速 / 2倍
				this.m_gameSpeedMax = 2;
				break;
			case 80000902:
				// ゲーム倍速 / 3倍
				this.m_gameSpeedMax = 3;
				break;
			case 80000903:
				// ゲーム倍速 / 4倍
				this.m_gameSpeedMax = 4;
				break;
			case 80000904:
				// ゲーム倍速 / コンテナ取得
				this.m_gameSpeedMax = 2;
				this.m_containerItemFlag |= 3;
				break;
			case 80000905:
				// ゲーム倍速 / コンテナ取得
				this.m_gameSpeedMax = 3;
				this.m_containerItemFlag |= 3;
				break;
			case 80000906:
				// ゲーム倍速 / コンテナ取得
				this.m_gameSpeedMax = 4;
				this.m_containerItemFlag |= 3;
				break;
			}
		}
		return ;
	}

	/// <summary>
	/// loadFunc must run before the special attack panel and the controls are created; init is the
	/// first lifecycle call after construction.
	/// </summary>
	public override void init ()
	{
		LocalSaveData.Menustate = LocalSaveData.MenuState.NOCHECK;

		m_forceOffset = LocalSaveData.m_selectForceOffset;
		
		loadFunc();

		m_spAttackInformation = SpAttackInformation.createObject ();

		m_control.create (new Vector3 (0, 410, 0));
		return ;
	}

	/// <summary>
	/// ユニットで検索する
	/// </summary>
	/// <param name="id">隊 => 機体</param>
	public static battle_base_param searchUnitToID(string id){
		// Searches every group in order and returns the first placement with a matching pos_id, or
		// null.
		if(c_instance == null){
			return null;
		}
		foreach(var list in c_instance.m_paramTemp.m_battleInfo){
			battle_base_param param = list.Find((v)=>{
				return v.pos_id == id;
			});
			if(param != null){
				return param;
			}
		}
		return null;
	}
	public static bool isSkipEventMode ()
	{
		if (c_instance == null) {
			return false;
		}
		return c_instance.m_eventSkipMode;
	}

	/// <summary>
	/// Builds the whole battle from m_paramTemp. It needs m_friend, m_stage and a numeric stage id,
	/// and for raid battles a non-empty m_raidbossInfo. A subclass may override it.
	/// </summary>
	public virtual void loadFunc ()
	{
		BattleScene.NextParam param = m_paramTemp;
		ContainerObject.loadDB ();
		m_clearFlag = false;
		FriendSelect.m_useFriendID = param.m_friend.m_friend_id;

		//=================
		//ユニットデータ読み込み
		//=================
		initCommonUI ();

		int[] posX = new int[]{210,270,330,390};
		m_con.ForEach ((SpriteAnimeObject v, int idx) => {
			v.LoadFromFile (GameResourcesRoot.UNIT_PATH + "anim/container0" + (idx + 1) + "_a.bytes");
			v.ChangeSeq (0);
			v.m_pos.Set (posX [idx], 450f, 0f);
			v.m_scale.Set (0.5f, 0.5f, 0f);
			v.Update ();
		});

		m_unitManager.initialize (m_objManager);
		m_eventManager.init ();
		m_unitManager.m_eventManager = m_eventManager;
		m_eventManager.setUnitManager (m_unitManager);

		// Any non-zero battle index makes this a raid battle, which changes load type, win
		// condition, result scene and continues.
		m_isRaidBossBattle = ! (m_paramTemp.m_battleIndex==0);

		string bgm_filename = "なし";

		BattleGameParam.LOAD_TYPE loadType;
		// Raid first, then stage ids of 63000 and above as special quests, else normal; int.Parse
		// throws on a non-numeric id.
		if (m_isRaidBossBattle) {
			loadType = BattleGameParam.LOAD_TYPE.Raidboss;
		} else if ( int.Parse(m_paramTemp.m_stage.id) >= 63000 ) {
			loadType = BattleGameParam.LOAD_TYPE.SPQuest;
		} else {
			loadType = BattleGameParam.LOAD_TYPE.NormalQuest;
		}
		// The stage's three-way settings are loaded into BattleGameParam before any unit is
		// created.
		ThreeWayInformation.Settings settings = new ThreeWayInformation.Settings ();
		stage_info_base_param stage = m_paramTemp.m_stage;
		settings.m_type = (ThreeWayInformation.RangeTypes)stage.three_way_type;
		settings.m_atkMax = stage.max_attack_power;
		settings.m_hitMax = stage.max_dexterity;
		settings.m_atkMin = stage.normal_attack_power;
		settings.m_hitMin = stage.normal_dexterity;
		BattleGameParam.loadData (loadType, settings);

		for(short i=1;i<4;++i){
			for(short j=1;j<4;++j){
				float attack = BattleGameParam.ThreeWayDeadlock.getAttackParam(i, j);
				float hit = BattleGameParam.ThreeWayDeadlock.getHitParam(i, j);
			}
		}
		
		//レイドボスなら 
		short addLevel = 0;
		// Raid enemies get the first boss's level minus 1 as extra levels, so level 1 adds
		// nothing.
		if (m_isRaidBossBattle) {
			addLevel = (short)(m_paramTemp.m_raidbossInfo[0].m_level - 1);

			//スレイヤー
			BattleMath.loadDatabase(m_paramTemp.m_boss_slayer_data);
		}

		//レアリティ
		BattleMath.loadUnitRarityDataBase();

		//ブロー値データベース読み込み
		BlowObject.loadDatabase(GameResourcesRoot.DATA_BASE_PATH + "raid_boss_blow.bytes");

		//=================
		//ユニットの登録
		//=================

		List< RaidBossEntry<string, long, OverwriteState > > bossInfo = PsUtility.MakeEmptyList<RaidBossEntry<string,long,OverwriteState>>(new RaidBossEntry<string,long,OverwriteState>(string.Empty, 0, new OverwriteState()));

		// Pairs each raid_boss_flag placement, in group and list order, with the next entry of
		// m_raidbossInfo; more flags than entries would run past the list.
		int bossArrayCntTemp = 0;
		foreach (var ar in m_paramTemp.m_battleInfo) {
			foreach(var v in ar){
				if(v.raid_boss_flag != 0){
					//ボスユニットの情報
					QuestInfoObject.baseInfo data = m_paramTemp.m_raidbossInfo[bossArrayCntTemp];

					//ボス情報リストに追加
					bossInfo.Add(new RaidBossEntry<string, long, OverwriteState>(v.pos_id, data.m_hp_now, data.m_state));
					bossArrayCntTemp++;
				}
			}
		}

		// Groups are placed in list order, and the camp of each group's first entry picks the
		// branch.
		foreach(var battleInfo in m_paramTemp.m_battleInfo){
			if(battleInfo.Count == 0){
				continue;
			}
			// Camp 0 is a single entry built from machine slot 6 of the selected force.
			switch(byte.Parse(battleInfo[0].camp)){
			case 0:
				// 母艦配置の場合
				m_unitManager.addUnit(MachineParameter.createObject(6, m_forceOffset), battleInfo[0], 0);
				break;
			// Camp 1 reads force slots 0 to 5 and needs six entries; a slot whose unit id is 0 is
			// skipped.
			case 1:
				// 自軍配置の場合
				for(int i=0;i<6;++i){
					battle_base_param baseParam = battleInfo[i];
					MachineParameter machine = MachineParameter.createObject(i, m_forceOffset);
					if(machine.m_unit.getID() != 0){
						m_unitManager.addUnit(machine, baseParam, 0);
					}
				}
				break;
			// Camp 2 builds the friend's leader from the friend data, and only if friend data
			// exists.
			case 2:
				// フレンド
				FriendData_Quest f = m_paramTemp.m_friend;
				if(f != null){
					m_unitManager.addUnit(MachineParameter.createObjectNormal (f.m_leader_id, f.m_leader_level, false, f.m_chara_id, f.m_chara_level,
																			   f.m_subseat_chara_id, 0, 0, f.m_op_id, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0, 0),
										 battleInfo[0], 0);
				}
				break;
			// Camp 30 builds allied units straight from the placement data, with both trailing
			// level arguments fixed at 10, on army 0.
			case 30:
				battleInfo.ForEach((v)=>{
					m_unitManager.addUnit(MachineParameter.createObjectNormal (v.unit_id, v.unit_level, false, v.character_id, v.character_level,
																			   0, 0, 0, v.option_part_id, GameParameter.UNIT_TYPE.NORMAL_UNIT, 10, 10), v, (byte)0);
				});
				break;

			//敵配置
			case 10:
				battleInfo.ForEach((v)=>{
					byte army = 0;
					if(v.raid_boss_flag == 1){
						army = m_paramTemp.m_battleIndex;
					}
					int idx = m_paramTemp.m_battleIndex;
					m_unitManager.addUnit(v, 1, army, addLevel, idx != 0);

					// Only ordinary battles and raid bosses go into the timed-enemy list that
					// breakUnit uses.
					if (idx == 0 || v.raid_boss_flag == 1) {
						m_unitManager.timeEnemyFlag_Push(v.pos_id);
					}
				});
				break;

			// Every other camp arrives later through event objects, which carry the saved boss HP
			// and state when the boss was found in bossInfo.
			default:	// それ以外は敵軍
				battleInfo.ForEach((v)=>{

					//ボス情報
					long overIngHp = -1;		//再設定のHP
					OverwriteState overIngState = null;		//再設定のステート
					if(v.raid_boss_flag != 0){
						var ingValu = bossInfo.Find((v2)=>{
							return v2.pos == v.pos_id;
						});
						//リストに登録されてたら取得
						if(ingValu != null){
							overIngHp = ingValu.hp;
							overIngState = ingValu.state;
						}
					}

					m_eventManager.setEventObject(EventObject.createObject(v, m_paramTemp.m_battleIndex, addLevel, overIngHp, overIngState));

					// A boss saved with 0 HP is not pushed, so it cannot count toward breaks; -1
					// means no saved value.
					if(overIngHp != 0){
						m_unitManager.timeEnemyFlag_Push(v.pos_id);
					}
				});
				break;
			}
		}
		
		//=================
		// コンテナ読み込み
		//=================
		List<PlacementCell<int,int,int> > posList = PsUtility.MakeEmptyList<PlacementCell<int,int,int>>(new PlacementCell<int,int,int>(0,0,0));
		// Thirty cells, 5 columns by 6 rows, each given a random sort key, so sorting shuffles
		// them and each container takes the next cell.
		for(int j=0;j<6;++j){
			for(int i=0;i<5;++i){
				posList.Add(new PlacementCell<int, int, int>(i, j, GameParameter.getRandom(1000)));
			}
		}
		posList.Sort((v1,v2)=>{
			return v1.order - v2.order;
		});
		//コンテナ配置
		m_paramTemp.m_container.ForEach((v, idx)=>{
			// Cell to pixels: x*100 + 60 and y*100 + 60, so cell (2, 3) sits at (260, 360). More
			// than thirty containers would index past the list.
			int posIdxX = posList[idx].x*100 + DEFAULT_CONTINUE_NUM;
			int posIdxY = posList[idx].y*100 + DEFAULT_CONTINUE_NUM;
			ContainerObject.TYPE type;
			switch(v){
			case 1:
				type = ContainerObject.TYPE.SILVER;
				break;
			case 2:
				type = ContainerObject.TYPE.GOLD;
				break;
			case 3:
				type = ContainerObject.TYPE.HARO;
				break;
			case 4:
				type = ContainerObject.TYPE.HARORAINBOW;
				break;
			// Unknown type codes place nothing, but they still use up their cell index.
			default:
				return ;
			}
			m_conGetDisplay.Add(ContainerObject.createObject(this, idx, type, posIdxX, posIdxY));
		});

		{
			// Centres the camera on the army 0 unit with id 1, 240 above its y, clamped to 0..480;
			// y 800 gives 480 and y 300 gives 60. Without that unit the view starts at 480.
			BattleUnit u = m_unitManager.getUnitToID (0, 1);
			if(u != null){
				IResSceneManager.setCameraOffset (0.0f, Common.CLAMP (480.0f, 0.0f, u.m_pos.y - 240.0f), -100.0f);
				m_unitManager.m_offset = Common.CLAMP (480.0f, 0.0f, u.m_pos.y - 240.0f);
			}else{
				IResSceneManager.setCameraOffset (0.0f, 480.0f, -100.0f);
				m_unitManager.m_offset = 480.0f;
			}
		}
		
		// The stage script is loaded by stage id and supplies the map image, time limit, texts and
		// event scripts.
		m_scriptManager = new ScriptManager (GameResourcesRoot.MAP_PATH + "script/s" + m_paramTemp.m_stage.id + ".csv", m_paramTemp.eventSkip);

		//マップデータ読込み
		bg_name = GameResourcesRoot.MAP_PATH + this.m_scriptManager.m_mapImage + ".png";
		m_eventSkipMode = m_paramTemp.eventSkip;
		
		// 背景がない場合は001を指定する
		if (!FileLoader.isFileInArchive(bg_name))
		{
			// Falls back to map 001 when the script's image is not in the archive.
			bg_name = GameResourcesRoot.MAP_PATH + "001.png";
		}

		// Uses the last event object that reports itself as a gbreak event; its text becomes the
		// third argument of the battle information panel.
		EventObject evtTemp = m_eventManager.m_eventObjectList.FindLast ((v)=>{
			return v.isGbrealEvent();
		});
		if (evtTemp != null) {
			bgm_filename = evtTemp.getGbreakText (m_paramTemp.m_battleInfo);
		}

		// Raid and ordinary battles differ only in the default win text; the script's own texts
		// win when present.
		if (m_paramTemp.m_battleIndex != 0) {
			m_battleInformation = BattleInformation2.createObject (m_scriptManager.win_text!=null? m_scriptManager.win_text : "BOSSユニットの撃破", m_scriptManager.lose_text!=null? m_scriptManager.lose_text : "母艦の撃沈", bgm_filename);
		} else {
			m_battleInformation = BattleInformation2.createObject (m_scriptManager.win_text!=null? m_scriptManager.win_text : "敵の全滅", m_scriptManager.lose_text!=null? m_scriptManager.lose_text : "母艦の撃沈", bgm_filename);
		}
		m_eventManager.setEventObject ((EventManager.EventObjectInterface)m_battleInformation);

		//レイドボスにHPを設定する
		var tempList = m_unitManager.getTargets (0);
		// Copies saved HP and overwrite states onto raid bosses in the order getTargets(0) returns
		// them, stopping when the saved entries run out.
		int tempRaidBossCnt = 0;
		foreach (var v in tempList) {
			if (tempRaidBossCnt >= m_paramTemp.m_raidbossInfo.Count) {
				//カウントをオーバーしてたら抜ける
				break;
			}
			if (v.isRaidBoss ()) {
				//レイドボスの情報
				QuestInfoObject.baseInfo data = m_paramTemp.m_raidbossInfo [tempRaidBossCnt];

				//残りHP
				v.m_nowHP = data.m_hp_now;

				//上書きステータス設定
				v.m_machine.m_unit.setOverwrite (data.m_state);

				//カウントアップ
				tempRaidBossCnt++;
			}
		}

		//HPが0のレイドボスは目標から外す
		PsUtility.RemoveAll(m_unitManager.m_sortUnit, (v)=>{
			// Bosses already at 0 HP are removed from m_sortUnit and set to state 4, which also
			// keeps them out of the mass grid.
			return v.isRaidBoss () && (v.m_nowHP == 0);
		}, (v)=>{
			v.m_state = 4;
		});

		// The start event gets a random voice line from the own units.
		string startVoice = getCharacterVoice(DataBaseVoice.Type.START);
		m_eventManager.setEventObject ((EventManager.EventObjectInterface)GameStartEvent.createObject (EventTrigger.createObject (null, m_eventManager), startVoice));
		m_eventManager.setEventObject ((EventManager.EventObjectInterface)ScriptEventObject.createObject (m_scriptManager, "game_start", m_unitManager, 5000));
		
		m_startTime = DateTime.Now;
		
		m_ground = param.m_stage.location;
		
		// Play starts in normal mode; loading is turned off after this.
		state = GAME_MODE_NORMAL;
		IResSceneManager.m_loadingEnable = false;
		
		this.m_unitManager.update ();
		//イベント戦艦のため
		this.m_unitManager.updateUnitAnimetion ();
		
		// The script's time is clamped to 0..120.
		this.time = Common.CLAMP (120, 0, m_scriptManager.game_time);

		// Both copies of the starting time must be taken after the clamp; getEndTIme and the raid
		// result read them.
		m_moveUnitBaseTime = time;
		m_questTime = time;
		updateTimeAnim ();

		this.m_timeNumber1.Update ();
		this.m_timeNumber2.Update ();
		this.m_timeNumber3.Update ();

		// Decides skill availability and gauge scaling before the first frame.
		checkSkillCombiActive ();
		m_unitManager.subSkillCheck ();
		// Each own machine updates its sub-skills against the full list of own machines, ship
		// included.
		List<BattleUnit> l = m_unitManager.getArrys (0);
		MachineParameter[] mlist = new MachineParameter[l.Count];
		for (int i = 0; i < mlist.Length; ++i) {
			mlist [i] = l [i].m_machine;
		}
		Array.ForEach (mlist, (v)=>{
			v.updateSubSkill (mlist);
		});
		m_unitManager.ability4Reset ();
	}

	protected string getCharacterVoice(DataBaseVoice.Type type){
		return getCharacterVoice(m_unitManager.getArrys (0), type);
	}

	/// <summary>
	/// One random seed is shared by all units, and units are tried in VoiceSort order; the first
	/// character with a positive voice number wins. Units with character id 0 are skipped, and the
	/// result is null when none has a line.
	/// </summary>
	protected string getCharacterVoice(IEnumerable<BattleUnit> units, DataBaseVoice.Type type){
		int seed = GameParameter.getRandom (int.MaxValue);

		foreach(var v in VoiceSort(units)){
			long charaID = v.m_machine.m_chara.getID ();
			if(charaID == 0){
				continue;
			}
			int num = DataBaseVoice.getVoice (charaID, type, seed);
			if(num > 0){
				return GameParameter.createVoicePath (charaID, num);
			}
		}
		return null;
	}

	protected virtual IEnumerable<BattleUnit> VoiceSort(IEnumerable<BattleUnit> unitsList){
		// Shuffles by ordering on fresh GUIDs.
		List<BattleUnit> units = new List<BattleUnit>(unitsList.OrderBy(x => Guid.NewGuid()));
		if (LocalSaveData.voice_numbers [m_forceOffset] == -1) {
			return units;
		}
		// Maps the saved preference to a unit id: -1 means none, 6 means id 1, and any other n
		// means id n+2, so 0 prefers id 2. That unit moves to the front.
		int priorityID = LocalSaveData.voice_numbers [m_forceOffset] == 6 ? 1 : LocalSaveData.voice_numbers [m_forceOffset] + 2;
		List<BattleUnit> priorityUnits = new List<BattleUnit>();
		// Removing during foreach is allowed here only because the loop breaks right after.
		foreach(var unit in units) {
			if (unit.m_id == priorityID) {
				priorityUnits.Add (unit);
				units.Remove (unit);
				break;
			}
		}
		priorityUnits.AddRange (units);
		return priorityUnits;
	}
	
	/// <summary>
	/// m_timeWindow is loaded first because the gauge and time-up sprites copy it.
	/// </summary>
	protected void initCommonUI(){
		m_timeWindow.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
		m_timeWindow.ChangeSeq(1);
		
		m_unitIconAnim = new SpriteAnimeObject();
		m_unitIconAnim.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
		
		// The time-up copy is later switched to sequences 8 to 13 for the last five seconds.
		m_timeUpAnim.copy (m_timeWindow);
		
		m_spAttackButton.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/battle2.bytes");
		m_spAttackButton.m_pos.Set (250, 440, 0);
		m_spAttackButton.ChangeSeq(6);
		
		m_gaugeWindow.copy (m_timeWindow);
		m_gaugeWindow.ChangeSeq(3);
		
		m_gaugeBer.copy (m_timeWindow);
		m_gaugeBer.ChangeSeq(2);
		
		m_gaugeMax.copy (m_timeWindow);
		m_gaugeMax.m_pos.Set (680, 440, 0);
		m_gaugeMax.ChangeSeq (6);
		
		m_timeNumber1.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/btnum2.bytes");
		m_timeNumber1.m_pos.Set (520, 462, -10f);
		m_timeNumber1.ChangeSeq(1);
		
		m_timeNumber2.copy (m_timeNumber1);
		m_timeNumber2.m_pos.Set (535,462,-10f);
		m_timeNumber2.ChangeSeq(8);
		
		m_timeNumber3.copy (m_timeNumber1);
		m_timeNumber3.m_pos.Set (550,462,-10f);
		m_timeNumber3.ChangeSeq(0);
		
		m_controlAnime.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/control.bytes");
		m_controlAnime.m_pos.Set(15, 440 + IResSceneManager.getCameraOffset ().y, -10);
		m_controlAnime.ChangeSeq(0);
		
		m_controlAnime2.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/control.bytes");
		m_controlAnime2.m_pos.Set(15, 440 + IResSceneManager.getCameraOffset ().y, -10);
		m_controlAnime2.ChangeSeq(6);
		
		m_controlAnime3.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/control.bytes");
		m_controlAnime3.m_pos.Set(15, 440 + IResSceneManager.getCameraOffset ().y, -10);
		m_controlAnime3.ChangeSeq(5);
		m_controlAnime3.m_speed = 0;
		
		m_spAttackButton.Update();
		m_timeWindow.Update();
		m_gaugeBer.Update();
		m_gaugeMax.Update();
		m_gaugeWindow.Update();
		// The speed button is built only when an item raised the speed cap.
		if (m_gameSpeedMax != 1) {
			BuildGameSpeedButton ();
		}
	}

	/// <summary>
	/// Hit area of 65 by 60; its position is set later by SetGameSpeedButtonHitTouchPosition and
	/// again in draw.
	/// </summary>
	protected virtual void BuildGameSpeedButton(float scale = 1){
		m_gameSpeedButton.Width = 65;
		m_gameSpeedButton.Height = 60;
		m_gameSpeedButton.Pos.x = 0;
		m_gameSpeedButton.Pos.y = 0;
		SpriteAnimeObject anim = new SpriteAnimeObject ();
		anim.m_scale = new Vector3 (scale, scale, 1);
		anim.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
		m_gameSpeedButton.setSpriteAnime (anim, 0, 0, false, false);
		
		SetGameSpeedButtonAnimationIndex ();
		return ;
	}

	//=====
	//アクティブの機体が居るかチェック
	//=====
	public void checkSkillCombiActive() {
		// If no own unit's main character has an active skill usable on this ground, the gauge is
		// emptied and gains are zeroed through m_skillparam; otherwise the stage's multiplier is
		// restored. It is called again when allied reinforcements arrive.
		List< BattleUnit > units = m_unitManager.getArrys(0);
		CharacterSkill.ForceInfo inf = CharacterSkill.ForceInfo.getInfo(
			from o in units select o.m_machine);
		
		//一つでもアクティブに使える機体がいたら使用可能
		bool flag = units.Exists((v)=>{
			return v.m_machine.m_chara.getSkill().isActive (inf, m_ground);
		});
		m_useSkill = flag;
		
		if (flag) {
			if (m_paramTemp != null) {
				m_skillparam = m_paramTemp.m_skillUp;
			}
		} else {
			m_skillparam = 0;
			m_gauge = 0;
		}
	}
	
	/// <summary>
	/// On pause in normal play, ends any special attack panel and opens the battle information
	/// panel, unless it is already open.
	/// </summary>
	public override void onApplicationPause (bool flag){
		if (flag && m_stopFlag && !stop) {
			//スペシャル攻撃
			spInfoCheck ();
			m_battleInformation.setSkillViewer (m_isSkill? m_skillTemp : null);
			m_battleInformation.reset ();
			m_unitManager.m_stopMode = false;
			stop = true;
		}
	}
	public void keyMain (IResInput input)
	{
		// Input counts only in normal play and not while the special attack panel holds the game.
		if (state != GAME_MODE_NORMAL) {
			return ; 
		}
		if (!m_spStop) {
			m_control.main (input, m_command_mode);
			m_retavalCommand = m_command_mode = m_control.getCommandMode ();

			//********************
			//ゲージ-------------------------------
			//********************
			if (input.getState (0) == IResInput.InputTouchState.INPUT_STATE_TOUCH && m_gauge >= 300 && m_useSkill) {

				// The skill fires on a touch within 60 px of (680, 440), with a full gauge, a
				// usable skill and no combination running.
				IRes.Math.Vector2 mousePos = new IRes.Math.Vector2 (input.getTouchPos ().x, input.getTouchPos ().y);
				IRes.Math.Vector2 buttonPos = new IRes.Math.Vector2 (680, 440);

				// Compared as squared distance against 60*60.
				if (PsIRes.DistanceSquare (mousePos, buttonPos) <= (60*60) && (m_skillTime == 0)) {
					//タッチイベントを殺す
					input.m_isTouch = false;
					input.m_state = IResInput.InputTouchState.INPUT_STATE_NO_TOUCH;

					// Clearing the touch keeps the same press from reaching units or buttons
					// below.
					state = GAME_MODE_CATIN;

					m_gauge = 0;
					// The base length is 800/60 ≈ 13.3 seconds; long_battle from the combined
					// skill is added below.
					m_skillTime = 800 / 60f;
					m_isSkill = true;

					// スキル発動回数カウント
					++m_skillNum;

					// createLimitBreak replaces m_skillTemp with the combined skill, so it must
					// come before the effects below that read it.
					m_limitBreak = createLimitBreak ();
					IResSceneManager.m_soundManager.stopSeAll ();

					//スキル効果付与
					//1.HP回復
					m_unitManager.skillRepair (getSkillHp (), 0);
					//=====
					//飛行距離増加
					//=====
					m_unitManager.skillSpeedUp (m_skillTemp, 0);
					//=====
					//緊張度上昇
					//=====
					m_unitManager.skillTensionUp (m_skillTemp, 0);
					//=====
					//攻撃命中達成-優位に立ったら
					//=====
					m_unitManager.skillAdvantageUp (0);
					//=====
					//3WAY相性解除
					//=====
					m_unitManager.skillThreeWayCancel (m_skillTemp, 0);
					//=====
					//LUCKY SHOT
					//=====
					m_unitManager.skillLuckyShot (m_skillTemp, 0);

					//威圧　敵を無力化
					m_unitManager.skillPalsyEnemey (m_skillTemp.pressure, 0);

					//=====
					//アイコン
					//=====
					m_unitManager.skillIcon (m_skillTemp, 0);

					//攻撃可能時間を増やす
					m_skillTime += m_skillTemp.long_battle;
					// Kept as the full length so the bar in draw shrinks from full.
					m_skillStartMax = m_skillTime;

					// The -1 arguments together with army 0 mark the start of the player's boost;
					// FinishLimitBreak passes 0, 0 to end it.
					m_unitManager.setAddLevel(-1,-1,0);
				}
			}

			//命令ボタンへのタッチはユニットに渡さない
			bool startButtonTouch = m_control.m_control_start_Touch.isTouch (input.getTouchPos ());
			// A touch on the start button or any command button is not passed to units as a move
			// order.
			if (!startButtonTouch) {
				startButtonTouch = Array.Exists (m_control.m_controlTouch, (v)=>{
					return v.isTouch (input.getTouchPos ());
				});
			}

			//タッチ処理(移動命令)
			if (!startButtonTouch) {
				m_unitManager.keyInput (input);
			}

			// When the unit manager asks for a stop, the information panel opens and stop pauses
			// main until it closes.
			if (m_unitManager.m_stopMode) {
				if ( m_battleInformation != null ) {
					m_battleInformation.setSkillViewer (m_isSkill ? m_skillTemp : null);
					m_battleInformation.reset ();
					m_unitManager.m_stopMode = false;
					stop = true;
				}
			}

			if (input.getState (0) == IResInput.InputTouchState.INPUT_STATE_TOUCH) {
				//特殊攻撃
				if (!isSp () && getCommandMode () != 2 && m_spAttackInformation.m_isSfrFlg) {
					// The special attack button takes a touch within 60 px of (250, 480), when no
					// special attack is running, the command mode is not 2 and the panel reports
					// it available.
					IRes.Math.Vector2 mousePos = new IRes.Math.Vector2 (input.getTouchPos ().x, input.getTouchPos ().y);
					IRes.Math.Vector2 buttonPos = new IRes.Math.Vector2 (250, 480);
					
					if (PsIRes.DistanceSquare (mousePos, buttonPos) <= (60*60)) {
						//タッチイベントを殺す
						input.m_isTouch = false;
						input.m_state = IResInput.InputTouchState.INPUT_STATE_NO_TOUCH;
						
						// With m_isSpTimeStop, the panel is also queued as an event, so the event
						// manager halts the battle while it is shown.
						if (m_isSpTimeStop) {
							m_eventManager.setEventObject ((EventManager.EventObjectInterface)m_spAttackInformation);
						}
						m_spAttackInformation.reset ();
						// From here main runs the panel until it reports the end.
						m_spStop = true;
					}
				}
			}
		}
		
		return ;
	}

	public virtual void loadLoseAnim(){
		m_loseAnim.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/questfailed.bytes");
	}

	/// <summary>
	/// The default has no win animation; subclasses can return true to ask the clear event for one.
	/// </summary>
	public virtual bool createWinAnim (){
		return false;
	}

	public void updateTimeAnim ()
	{
		// Splits time into digit sequences: 123 gives 1, 2 and 3. At 0 or -1 every digit shows 0.
		this.m_timeNumber1.ChangeSeq((short)(time <= 0 ? 0 : time / 100));
		this.m_timeNumber2.ChangeSeq((short)(time <= 0 ? 0 : time%100/10));
		this.m_timeNumber3.ChangeSeq((short)(time <= 0 ? 0 : time%100%10));
		return ;
	}

	public void spInfoCheck ()
	{
		if (m_spAttackInformation != null) {
			m_spAttackInformation.endMode();
		}
		return ;
	}

	/// <summary>
	/// Safe with no scene; it returns false then.
	/// </summary>
	public static bool IsSkillCombinationRunning(){
		return c_instance != null && c_instance.m_isSkill;
	}

	/// <summary>
	/// One step of battle logic. With atFirst false, it is one of the extra loops of a sped-up
	/// frame and skips input and UI updates. Early returns here stop the rest of the step: event
	/// stops, the cut-in and continue offers.
	/// </summary>
	protected virtual void main_func(IResInput input, bool atFirst){

		// Stays false unless this step reaches normal play.
		m_stopFlag = false;

		m_effectObjManager.update ();

		this.m_controlAnime.Update ();
		this.m_controlAnime2.Update ();
		this.m_controlAnime3.Update ();
		// When the command-change animation ends, the mode reported by getCommandMode catches up.
		if (m_controlAnime3.isEnd ()) {
			m_retavalCommand = m_command_mode;
		}

		//=====
		//リーダー機撃破後
		//=====
		if (state == GAME_MODE_BREAK_WAIT) {

			// After the leader falls, nothing but animation and death checks run until every own
			// unit is gone.
			m_unitManager.updateUnitAnimetion ();
			m_unitManager.dedCheck ();
			// Once the whole army is gone, the loss either waits behind a continue offer or
			// happens at once.
			if (m_unitManager.isArryAllDestroy ()) {

				// The loss action is deferred: the continue panel calls it if the player declines.
				BattleContinue.ContinueCallback callback = ()=>{
					state = GAME_MODE_END_LOSE;
					IResSceneManager.m_soundManager.playBGM (GameParameter.createBGMPath(10));
					IResSceneManager.m_soundManager.playVoice (getCharacterVoice (DataBaseVoice.Type.LOSE), 0);
					setGuideMessage ("母艦が撃破されました。撤退します。");
					//負けアニメセット
					m_loseAnim = new SpriteAnimeObject ();
					loadLoseAnim ();
					m_loseAnim.ChangeSeq (0);
					m_continue = null;
				};
				// null means no continue can be offered (a raid battle, or none left), so the loss
				// runs now.
				m_continue = createContinue(callback);
				if(m_continue != null){
					return ;
				}
				callback();
				return ;
			}
		} 

		// After the result scene is queued, only animations run.
		if (state == GAME_MODE_NO_ACTIVE) {

			m_unitManager.updateUnitAnimetion ();

			return ;
		}

		// Runs every event even when the battle is frozen by them.
		m_unitManager.updateCameraTarget ();
		
		//=====
		//すべてのEventを経由
		//=====
		byte er = m_eventManager.main (input);
		// While an event blocks, nothing else advances; the special attack is ended only when it
		// does not stop time itself.
		if (er == EventManager.EVENT_STOP) {
			//特殊攻撃でタイムフリーズする場合は中断を行わない
			if (!m_isSpTimeStop) {
				spInfoCheck ();
			}
			m_unitManager.updateUnitAnimetion ();
			return ;
		}

		// The lose animation sits at the camera offset and stops updating once finished.
		if (m_loseAnim != null) {
			m_loseAnim.m_pos.Set(0f, IResSceneManager.getCameraOffset().y, -20f);
			if (!m_loseAnim.isEnd ()) {
				m_loseAnim.Update ();
			}
		}

		m_addTimeAnim.main ();
		//===========
		//LimitBreak演出
		//===========
		if (m_limitBreak != null) {
			// While a cut-in exists, the step ends here, so the clock, units and attacks stay
			// frozen.
			m_limitBreak.main ();
			// A touch ends the cut-in early only after addCount passes 20; otherwise it runs to
			// its end.
			if ((input.getState(0) == IResInput.InputTouchState.INPUT_STATE_TOUCH && m_limitBreak.addCount > 20) || m_limitBreak.isEnd ()) {
				state = GAME_MODE_NORMAL;
				m_limitBreak.exit ();
				// Player combinations add their battle_time only when the cut-in was not an enemy
				// one.
				if (!m_isEnemySkillFlg && m_skillTemp.battle_time > 0) {
					addTime (m_skillTemp.battle_time);
				}
				m_limitBreak = null;
				m_isEnemySkillFlg = false;
			}
			return ;
		}

		// キー関連は二度処理されないよう、最初のループのときだけ処理する
		if(atFirst)
		{
			// Input and container touches run once per frame even when the game loops several
			// times.
			keyMain (input);

			m_conGetDisplay.ForEach ((v) => {
				v.main (input);
			});
		}

		//時間
		if (m_skillTime > 0) {
			//ユニット演出が終わった時点でカウントアップを開始する
			if (m_unitManager.isTimeCount () && !m_unitManager.isEnemyAllDestroyTimeUp ()) {
				// Skill timers use real frame time, so each extra loop at higher speed shortens
				// the skill further.
				m_skillTime -= UnityEngine.Time.deltaTime;
			}
			// Reaching 0 ends the combination and clears its bonuses.
			if (m_skillTime <= 0) {
				FinishLimitBreak (0);
			}
		}

		// Same countdown for the enemy combination.
		if (m_enemySkillTime > 0) {
			//ユニット演出が終わった時点でカウントアップを開始する
			if (m_unitManager.isTimeCount () && !m_unitManager.isEnemyAllDestroyTimeUp ()) {
				m_enemySkillTime -= UnityEngine.Time.deltaTime;
			}
			if (m_enemySkillTime <= 0) {
				FinishLimitBreak (1);
			}
		}

		// The special attack flag drops once the unit manager reports it over.
		if (isSp () && m_unitManager.spAttackEndCheck ()) {
			m_isSp = false;
		}

		// Everything below this point is normal play: clock, auto charge, enemy combinations.
		if (state == GAME_MODE_NORMAL) {
			// Marks this step as normal play for onApplicationPause.
			m_stopFlag = true;
			// Effects leave the list once exit() returns true.
			m_eventEffectList.RemoveAll ((v)=>{
				return v.exit ();
			});
			m_objectHide = false;

			//攻撃散らし処理
			if (getCommandMode () == 3) {
				// Mode 3 retargets one unit per interval; at 4x speed the interval is 0, so it
				// happens every step.
				m_command_count -= UnityEngine.Time.deltaTime;
				if (m_command_count <= 0) {
					m_command_count = getTimeSpreadOut ();
					checkSpreadOut ();
				}
			}

			//ユニット演出が終わった時点でカウントアップを開始する
			if(m_unitManager.isTimeCount() && !m_unitManager.isEnemyAllDestroyTimeUp()){
				// The clock runs only after unit entrances finish and not while the manager
				// reports the all-enemies-destroyed time-up.
				time_count += UnityEngine.Time.deltaTime;
			}
			// Only one second is taken per step, even if more time has gathered.
			if (time_count >= 1.0f) {
				time_count -= 1.0f;
				//時間減少
				time = Common.MAX (-1, time-1);
				// count pauses while an enemy combination runs, so combination timers measure
				// quiet time.
				if (!m_isEnemySkill) {
					++count;
				}
				BattleChecker.addTime (1);

				//改めて時間を画像にセット
				updateTimeAnim ();
				//時間の表示を短くする
				m_addTimeDraw = Common.MAX (0, m_addTimeDraw - 1);

				// Per-second work: auto repair, unit timers, the time-up digit and retargeting.
				m_unitManager.updateAutoRepair ();

				//1秒経過の場合のユニット特殊処理
				m_unitManager.updateTime();

				//残り5秒の場合の処理
				if (time <= 5 && time >= 0) {
					// Frames 8 to 13 show the last five seconds: 5 gives 8 and 0 gives 13.
					m_timeUpAnim.ChangeSeq ((short)(13 - time));
				}

				//ターゲットを変更する
				m_unitManager.updateTarget();
			}

			//5秒になったら
			if (time <= 5 && time >= 0) {
				m_timeUpAnim.m_pos.Set(0f, IResSceneManager.getCameraOffset().y, 0f);
				m_timeUpAnim.Update ();
			}

			//自動充填
			if (m_isSkill) {
				// The charge counter holds at 0 while the player's skill runs.
				m_autoCharge = 0;
			} else {
				// Every tenth normal step adds one point, still scaled by m_skillparam in
				// addGauge.
				m_autoCharge ++;
				if (m_autoCharge >= 10) {
					addGauge (1);
					m_autoCharge = 0;
				}
			}
			
			// Only one enemy combination can be in effect; while it runs none is checked.
			if (!m_isEnemySkill) {
				//敵限定的に発動するスキルコンビ
				for (int i = 0; i < m_skillCombinationData.Count; i++) {
					// count is passed as the elapsed time and the enemy units as the HP watch
					// list.
					if(m_skillCombinationData [i].isSkillCombination (count, m_unitManager.m_enemyUnits)){
						count = 0;
						state = GAME_MODE_CATIN;
						// limit is in 1/60 s units: 600 gives 10 seconds.
						m_enemySkillTime = m_skillCombinationData [i].limit / 60f;
						m_isEnemySkill = true;
						m_isEnemySkillFlg = true;
						// Builds m_enemySkillTemp before the effects below read it.
						m_limitBreak = createEnemyLimitBreak (m_skillCombinationData [i]);
						IResSceneManager.m_soundManager.stopSeAll ();

						//スキル効果付与
						//1.HP回復
						m_unitManager.skillRepair (getSkillHp (1), 1);
						//=====
						//飛行距離増加
						//=====
						m_unitManager.skillSpeedUp (m_enemySkillTemp, 1);
						//=====
						//緊張度上昇
						//=====
						m_unitManager.skillTensionUp (m_enemySkillTemp, 1);
						//=====
						//攻撃命中達成-優位に立ったら
						//=====
						m_unitManager.skillAdvantageUp (1);
						//=====
						//3WAY相性解除
						//=====
						m_unitManager.skillThreeWayCancel (m_enemySkillTemp, 1);
						//=====
						//LUCKY SHOT
						//=====
						m_unitManager.skillLuckyShot (m_enemySkillTemp, 1);
						//威圧　敵を無力化
						m_unitManager.skillPalsyEnemey (m_enemySkillTemp.pressure, 1);

						//=====
						//アイコン
						//=====
						m_unitManager.skillIcon (m_enemySkillTemp, 1);
						m_unitManager.setAddLevel(-1,-1,1);

						// count is the number of uses left; the entry is removed when it reaches
						// 0. A count of 0 from the script is removed after its first use.
						m_skillCombinationData [i].count --;
						if (m_skillCombinationData [i].count <= 0) {
							m_skillCombinationData.RemoveAt (i);
						}
					}
				}
			}
		}

		// UI sprites advance once per frame, not once per loop.
		if (atFirst) {
			m_timeWindow.Update();
			m_gaugeBer.Update();
			m_gaugeMax.Update();
			m_gaugeWindow.Update();
			
			m_timeNumber1.Update ();
			m_timeNumber2.Update ();
			m_timeNumber3.Update ();
			if (m_skillDrawObject != null) {
				m_skillDrawObject.main (input);
			}
		}
		//=====
		//メインの処理
		//=====
		switch (state) {
		// Normal play: reinforcement messages, movement, attacks, deaths, then the win and loss
		// checks.
		case GAME_MODE_NORMAL:
			// A reinforcement message is chosen by flag: strong enemy, allied, or plain enemy;
			// allied arrivals also recheck skill availability.
			if (BattleChecker.getAddForceFlag ()) {
				BattleChecker.setAddForceFlag (false, -1);
				if(BattleChecker.getGbreakFlag()){
					addGuideMessage ("強力な敵の増援が出現しました。");
					BattleChecker.setGbreakFlag(false);
				}else if(BattleChecker.getNpcForceFlag()){
					addGuideMessage ("味方の増援が出現しました。");
					BattleChecker.setNpcForceFlag(false);
					checkSkillCombiActive();
				}else{
					addGuideMessage ("敵の増援が出現しました");
				}

				// New units get the running combination's lasting bonuses; repair, tension and
				// palsy are not reapplied.
				if (m_isSkill) {
					//追加戦力に対してもこのスキルを適用する
					//=====
					//飛行距離増加
					//=====
					m_unitManager.skillSpeedUp (m_skillTemp, 0);
					//=====
					//攻撃命中達成-優位に立ったら
					//=====
					m_unitManager.skillAdvantageUp (0);
					//=====
					//3WAY相性解除
					//=====
					m_unitManager.skillThreeWayCancel (m_skillTemp, 0);
					//=====
					//LUCKY SHOT
					//=====
					m_unitManager.skillLuckyShot (m_skillTemp, 0);
					//=====
					//アイコン
					//=====
					m_unitManager.skillIcon (m_skillTemp, 0);
					m_unitManager.setAddLevel(-1,-1,0);
				}
				if (m_isEnemySkill) {
					//追加戦力に対してもこのスキルを適用する
					//=====
					//飛行距離増加
					//=====
					m_unitManager.skillSpeedUp (m_enemySkillTemp, 1);
					//=====
					//攻撃命中達成-優位に立ったら
					//=====
					m_unitManager.skillAdvantageUp (1);
					//=====
					//3WAY相性解除
					//=====
					m_unitManager.skillThreeWayCancel (m_enemySkillTemp, 1);
					//=====
					//LUCKY SHOT
					//=====
					m_unitManager.skillLuckyShot (m_enemySkillTemp, 1);

					//=====
					//アイコン
					//=====
					m_unitManager.skillIcon (m_enemySkillTemp, 1);
					m_unitManager.setAddLevel(-1,-1,1);
				}
			}
			//レイドボス中に加速移動させるのはココ
			m_exRaidBossMoveUnit.ForEach ((unit, idx)=>{
				// The raid unit moves from its start position, when the fraction is 1, to 960
				// minus 80% of its size at time up. For example, with size 100 and a start of y
				// 200 at half time, y is 880 - 680*0.5 = 540.
				float s = unit.getSize() * 0.8f;
				unit.m_pos.y = (960-s) - ((960-s)-m_exRaidBossUnitPos[idx].y) * getEndTIme ();
			});

			// Movement comes before the grid rebuild so that attack range queries see this step's
			// positions.
			m_unitManager.moveAction ();

			BattleScene.UnitMassManager.update (m_unitManager.m_allUnit);

			//攻撃処理を行う
			m_unitManager.updateAttack ();
			m_unitManager.update ();
			m_objManager.update ();
			
			// Deaths are settled after attacks and object updates.
			m_unitManager.dedCheck ();

			m_unitManager.updateUnitAnimetion ();

			// Loss checks are skipped when the manager reports the all-enemies-destroyed time-up.
			if (!m_unitManager.isEnemyAllDestroyTimeUp ()) {
				// リーダー機体を撃破された時点でゲームオーバーにする
				BattleUnit player = m_unitManager.getUnitToID (0, 1);
				// The army 0 unit with id 1 falling starts the wait in GAME_MODE_BREAK_WAIT
				// instead of an immediate loss.
				if (player != null && player.m_nowHP <= 0) {
					state = GAME_MODE_BREAK_WAIT;
					return ;
				}
				// The whole army gone is a loss, subject to a continue offer.
				if (m_unitManager.isArryAllDestroy ()) {

					BattleContinue.ContinueCallback callback = ()=>{
						m_eventManager.setEventObject ((EventManager.EventObjectInterface)ScriptEventObject.createObject (m_scriptManager, "game_over", m_unitManager, 5000));
						state = GAME_MODE_END_LOSE;
						IResSceneManager.m_soundManager.playBGM (GameParameter.createBGMPath(10));	//敗北曲
						IResSceneManager.m_soundManager.playVoice (getCharacterVoice (DataBaseVoice.Type.LOSE), 0);
						setGuideMessage ("味方機が全滅しました。撤退します。");
						//負けアニメセット
						m_loseAnim = new SpriteAnimeObject ();
						loadLoseAnim ();
						m_loseAnim.ChangeSeq (0);
						m_continue = null;
					};
					m_continue = createContinue(callback);
					if(m_continue != null){
						return ;
					}
					callback();
					return ;
				}
			}

			//===================
			//勝ち負け
			//===================
			if (m_clearFlag) {

				//特殊攻撃でタイムフリーズする場合は中断を行わない
				if (!m_isSpTimeStop) {
					spInfoCheck ();
				}
				// An external clear flag wins at once, queuing the clear script and event and
				// collecting the containers on screen.
				m_eventManager.setEventObject ((EventManager.EventObjectInterface)ScriptEventObject.createObject (m_scriptManager, "game_clear", m_unitManager, 5000));
				m_eventManager.setEventObject ((EventManager.EventObjectInterface)GameClearEvent.createObject (EventTrigger.createObject (m_unitManager, m_eventManager),
				                                                            getCharacterVoice (DataBaseVoice.Type.WIN),
				                                                            createWinAnim ()));
				// Setting END_WIN makes the next step's switch call nextScene.
				state = GAME_MODE_END_WIN;
				collectContainer ();

				if (m_isRaidBossBattle) {
					setGuideMessage ("おめでとうございます！BOSSを倒しました。");
				} else {
					setGuideMessage ("おめでとうございます！敵軍を全滅させました。");
				}
				break;
			}
			else if (gameEndCheck ()) {
				// gameEndCheck sets the win itself when it returns true.
				break ;
			} else if (time == -1) {
				//特殊攻撃でタイムフリーズする場合は中断を行わない
				if (!m_isSpTimeStop) {
					spInfoCheck ();
				}

				// Time over (time -1) is a loss, subject to a continue offer; it uses the
				// time-over animation instead of the lose one.
				BattleContinue.ContinueCallback callback = ()=>{
					m_eventManager.setEventObject ((EventManager.EventObjectInterface)ScriptEventObject.createObject (m_scriptManager, "game_over", m_unitManager, 5000));
					state = GAME_MODE_END_LOSE;
					IResSceneManager.m_soundManager.playVoice (getCharacterVoice (DataBaseVoice.Type.LOSE), 0);
					setGuideMessage ("時間切れです。撤退します。");
					//時間切れアニメセット
					m_loseAnim = new SpriteAnimeObject ();
					m_loseAnim.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/timeover.bytes");
					m_loseAnim.ChangeSeq (0);
					m_continue = null;
				};
				m_continue = createContinue(callback);
				if(m_continue != null){
					return;
				}
				callback();
			}

			break;
		// During the cut-in only the limit break code above runs.
		case GAME_MODE_CATIN:
			//カットインの実行
			break;
		// The result scene is queued once, then the scene goes inactive.
		case GAME_MODE_END_WIN:
			nextScene ();
			state = GAME_MODE_NO_ACTIVE;
			break;
		case GAME_MODE_END_LOSE:
			// A loss waits until the guide messages have finished before leaving.
			if (m_guideMsg.contains ()) {
				break;
			}
			nextScene ();
			state = GAME_MODE_NO_ACTIVE;
			break;
		case GAME_MODE_NO_ACTIVE:
			//何もなし
			break;
		}
		return ;
	}

	/// <summary>
	/// Picks one own unit round-robin and gives it the nearest enemy no other own unit is
	/// targeting, or else the nearest living enemy. Units with no HP, a return ship, priority,
	/// state 6 or runaway AI are not picked.
	/// </summary>
	protected void checkSpreadOut ()
	{
		List< BattleUnit > myArray = m_unitManager.getArrys (0);
		List< BattleUnit > enemy = m_unitManager.getArrys (1);
		BattleUnit cmd = null;

		List< BattleUnit > list = new List<BattleUnit> ();
		List<BattleUnit> enemyTarget = new List<BattleUnit> (enemy);

		// Searches from m_command_startIndex to the end, then from 0 up to that index, so every
		// unit gets a turn.
		for (int i = m_command_startIndex; i < myArray.Count; i++) {
			if (myArray [i].m_nowHP <= 0) {
				continue;
			}
			if ( myArray [i].m_returnShip != null ) {
				continue;
			}
			if (myArray [i].m_priorty) {
				continue;
			}
			if (myArray [i].m_state == 6) {
				continue;
			}
			if (myArray [i].m_ai.runawayMode) {
				continue;
			}
			cmd = myArray [i];
			// The next call starts after the unit picked here.
			m_command_startIndex = i + 1;
			break;
		}

		if(cmd == null){
			for (int i = 0; i < myArray.Count && i < m_command_startIndex; i++) {
				//誘導時や撤退時は攻撃をしないように変更
				if (myArray [i].m_nowHP <= 0) {
					continue;
				}
				if ( myArray [i].m_returnShip != null ) {
					continue;
				}
				if (myArray [i].m_priorty) {
					continue;
				}
				if (myArray [i].m_state == 6) {
					continue;
				}
				if (myArray [i].m_ai.runawayMode) {
					continue;
				}
				
				cmd = myArray [i];
				m_command_startIndex = i + 1;
				break;
			}
		}

		// A unit with a living target removes it from the free list and keeps it; a dead target is
		// cleared. If the picked unit already has a living target, it is not added and nothing
		// changes.
		if (cmd != null) {
			for (int i = 0; i < myArray.Count; i++) {
				//死亡状態なら飛ばす
				if (myArray [i].getNowHP () == 0) {
					continue;
				}
				//現在のターゲットが生存しているか確認
				if (myArray [i].getTarget () != null) {
					if(myArray[i].m_target != null){
						if(myArray[i].m_target.m_nowHP <= 0){
							myArray[i].m_target = null;
						}else{
							enemyTarget.Remove(myArray[i].getTarget());
							continue;
						}
					}else{
						enemyTarget.Remove(myArray[i].getTarget());
						continue;
					}
				}

				//誘導機はこの時点で攻撃対象に入れない
				if ( myArray [i].m_returnShip != null ) {
					continue;
				}

				//母艦はこの時点で攻撃対象に入れない
				if (myArray [i].m_priorty) {
					continue;
				}

				//強制帰還状態はこの時点で攻撃対象に入れない
				if (myArray [i].m_state == 6) {
					continue;
				}

				//撤退時は対象にしない
				if (myArray [i].m_ai.runawayMode) {
					continue;
				}

				//先制ユニットのみ行う
				if (cmd == myArray [i]) {
					list.Add (myArray [i]);
				}
			}

			// Every pair of picked unit and living free enemy, sorted by distance.
			List< CommandRangeObject > temp = new List<CommandRangeObject> ();
			for (int i = 0; i < list.Count; i++) {
				list [i].m_target = null;
				for (int j = 0; j < enemyTarget.Count; ++j) {
					if (enemyTarget [j].m_nowHP <= 0) {
						continue;
					}
					CommandRangeObject obj = new CommandRangeObject ();
					obj.unit = list [i];
					obj.target = enemyTarget [j];
					// Vector2.lenght is the distance between the two positions.
					obj.len = Vector2.lenght (list [i].m_pos - enemyTarget [j].m_pos);

					temp.Add (obj);
				}
			}
			temp.Sort (
				(CommandRangeObject v1, CommandRangeObject v2) => {
					if (v1.len == v2.len) {
						return 0;
					}
					return v1.len < v2.len ? -1 : 1;
				}
			);
			// Takes the closest pair, then drops every pair that uses that unit or that target, so
			// each enemy goes to at most one unit.
			while (list.Count > 0) {
				//targetの設定がすべて終わったら
				if (enemyTarget.Count <= 0) {
					break;
				}
				if (temp.Count <= 0) {
					break;
				}
				//1番近いターゲットをセット
				temp [0].unit.m_target = temp [0].target;
				BattleUnit a = temp [0].unit;
				BattleUnit b = temp [0].target;
				list.Remove (a);

				for (int i = 0; i < temp.Count; i++) {
					//同じIDを消す
					if (temp [i].target == b || temp [i].unit == a) {
						temp.RemoveAt (i);
						i--;
					}
				}
			}

			//残りは一番近い敵を狙う
			for(int i=0; i<list.Count; i++){
				// Units still without a target take the nearest living enemy, whether or not it is
				// already targeted.
				float minLen = 100000000f;
				int idx = -1;
				for(int j=0; j<enemy.Count; j++){
					if(enemy[j].m_nowHP <= 0){
						continue;
					}
					float len = Vector2.lenght(enemy[j].m_pos - list[i].m_pos);
					if(minLen > len){
						minLen = len;
						idx = j;
					}
				}
				// If every enemy is dead, the unit keeps the null target set earlier.
				if(idx != -1){
					list[i].m_target = enemy[idx];
				}
			}
		}
		return ;
	}

	/// <summary>
	/// Collects every container still on the map, passing the 720 by 480 view at the current camera
	/// offset.
	/// </summary>
	protected void collectContainer(){
		float offsetY = IResSceneManager.getCameraOffset ().y;
		m_conGetDisplay.ForEach ((v) => {
			v.collect(0, offsetY, 720, 480);
		});
	}

	/// <summary>
	/// Checks the stage's end condition: all enemies in ordinary battles, all raid bosses in raid
	/// battles. When it is met and the event manager has no more units to add, this sets the win
	/// and returns true.
	/// </summary>
	public virtual bool gameEndCheck(){
		if (!m_isRaidBossBattle) {
			//イベント発生しているか
			if (m_unitManager.isEnemyAllDestroy ()) {
				// Lets pending events run first, since they may bring reinforcements that cancel
				// the win.
				m_eventManager.updateEvent (null);
				
				if (!m_eventManager.isAddUnit ()) {
					//特殊攻撃でタイムフリーズする場合は中断を行わない
					if (!m_isSpTimeStop) {
						spInfoCheck ();
					}
					m_eventManager.setEventObject ((EventManager.EventObjectInterface)ScriptEventObject.createObject (m_scriptManager, "game_clear", m_unitManager, 5000));
					m_eventManager.setEventObject ((EventManager.EventObjectInterface)GameClearEvent.createObject (EventTrigger.createObject (m_unitManager, m_eventManager),
					                                                            getCharacterVoice (DataBaseVoice.Type.WIN),
					                                                            createWinAnim ()));
					state = GAME_MODE_END_WIN;
					collectContainer ();
					
					setGuideMessage ("おめでとうございます！敵軍を全滅させました。");
					return true;
				}
			}
		} else {
			if (m_unitManager.isRaidBossAllDestroy ()) {
				m_eventManager.updateEvent (null);
				
				if (!m_eventManager.isAddUnit ()) {
					//特殊攻撃でタイムフリーズする場合は中断を行わない
					if (!m_isSpTimeStop) {
						spInfoCheck ();
					}
					m_eventManager.setEventObject ((EventManager.EventObjectInterface)ScriptEventObject.createObject (m_scriptManager, "game_clear", m_unitManager, 5000));
					m_eventManager.setEventObject ((EventManager.EventObjectInterface)GameClearEvent.createObject (EventTrigger.createObject (m_unitManager, m_eventManager),
					                                                            getCharacterVoice (DataBaseVoice.Type.WIN),
					                                                            createWinAnim ()));
					state = GAME_MODE_END_WIN;
					collectContainer ();
					
					setGuideMessage ("おめでとうございます！BOSSを倒しました。");
					return true;
				}
			}
		}
		return false;
	}

	protected int GetLoopCount ()
	{
		// Ending states, the continue state and an open continue panel run one step per frame
		// whatever the speed.
		if ((state == GAME_MODE_END_WIN) || (state == GAME_MODE_END_LOSE) || (state == GAME_MODE_NO_ACTIVE) || (state == GAME_MODE_CONTINUE) || (m_continue != null)) {
			return 1;
		} else {
			return m_gameSpeed;
		}
	}

	protected void CheckGameSpeed (IResInput input)
	{
		// Without a speed item there is no button to check, and a paused scene ignores it.
		if (m_gameSpeedMax == 1) {
			return ;
		}
		if (stop) {
			return ;
		}

		SetGameSpeedButtonHitTouchPosition ();
		if (m_gameSpeedButton.isTouchUp (input)) {
			// Toggles between 1 and the maximum; at 3x, a touch goes to 1 and the next back to 3.
			m_gameSpeed = (m_gameSpeed > 1)? 1 : m_gameSpeedMax;
			SetGameSpeedButtonAnimationIndex();
		}
	}

	protected void SetGameSpeedButtonAnimationIndex(){
		// Sequence 27 to 30 by speed: 1→27, 2→28, 4→30.
		short a = (short)Mathf.Clamp(m_gameSpeed + 26, 27, 30);

		m_gameSpeedButton.m_object.ChangeSeq (a);
		m_gameSpeedButton.noTouchIndex = a;
		m_gameSpeedButton.onTouchIndex = a;
	}

	protected virtual void SetGameSpeedButtonHitTouchPosition ()
	{
		// Hit area at the top right: the window width minus the button width.
		m_gameSpeedButton.Pos.x = IResSceneManager.WINDOW_WIDTH - m_gameSpeedButton.Width;
		m_gameSpeedButton.Pos.y = 0;
	}
	
	/// <summary>
	/// Undoes the level and ability changes first, because result data is read from the same units.
	/// Normal_Stage goes to the normal result; any other type goes to the raid result.
	/// </summary>
	public override void nextScene ()
	{
		UnitMassManager.exit ();
		m_unitManager.ability4Reset (); //元の能力に戻しておかないと
		m_unitManager.setAddLevel (0, 0, 0);
		if(m_paramTemp.type == NextParam.BATTLE_STAGE_TYPE.Normal_Stage){
			m_manager.clearAddScene (new ResultScene2(m_manager, createResultData()));
		}else{
			m_manager.clearAddScene (new RaidBossResultScene2(m_manager, createRaidBossResultData()));
		}
	}

	public override void main (IResInput input)
	{
		// Taken before the speed toggle, so a change applies from the next frame.
		int loopNum = GetLoopCount ();
		CheckGameSpeed (input);

		// Counter icons and collection animations update even while paused.
		m_con.ForEach ((v) => {
			v.Update ();
		});
		m_conGet.RemoveAll ((v) => {
			return v.isEnd ();
		});
		m_conGet.ForEach ((v) => {
			v.main ();
		});

		//=====
		//戦闘中UI操作
		//=====
		if (stop) {
			
			// While the information panel is open, only it runs; closing it clears stop.
			if (m_battleInformation != null && m_battleInformation.isEnd ()) {
				m_battleInformation.resetEnd ();
				stop = false;
			}
			
			m_battleInformation.exec (input);
			return;
		}
		// The special attack panel runs alongside the battle, which is held by its event when time
		// stops.
		if (m_spStop) {
			if (m_spAttackInformation != null && m_spAttackInformation.isEnd ()) {
				m_spAttackInformation.resetEnd();
				m_spStop = false;

				// When the panel closes and the attack is still underway, m_isSp is set so
				// main_func can watch for its end.
				if (!m_unitManager.spAttackEndCheck ()) {
					m_isSp = true;
				}
			}

			m_spAttackInformation.exec (input);
		}

		//特殊攻撃描画切り替え
		if(m_spAttackInformation.sfr_num.Count > 0){
			// Sequence 5 when a special attack is queued, 6 otherwise.
			if(m_spAttackButton.GetSeqIndex() != 5){
				m_spAttackButton.ChangeSeq(5);
			}
		}else{
			if(m_spAttackButton.GetSeqIndex() != 6){
				m_spAttackButton.ChangeSeq(6);
			}
		}

		// An open continue panel takes the whole frame.
		if (m_continue != null) {
			m_continue.main (input);
			return ;
		}
		m_guideMsg.update ();
		// When item bit 1 is set and bit 16 is not, this sets bit 16 and activates only the first
		// container, so it happens once.
		if ((m_containerItemFlag & 17) == 1) {
			m_containerItemFlag ^= 16;
			for(int i=0;i<m_conGetDisplay.Count;++i){
				m_conGetDisplay [i].activate (i == 0);
			}
		}
		// First step with input, then the extra loops of a sped-up frame.
		main_func (input, true);
		MainFuncLooped (input, loopNum);
		return ;
	}

	/// <summary>
	/// Same one-time activation as the check in main; it does nothing once bit 16 is set.
	/// </summary>
	protected void ContainerForceRelease(){
		if((m_containerItemFlag & 17) != 1){
			return ;
		}
		m_containerItemFlag ^= 16;
		for(int i=0;i<m_conGetDisplay.Count;++i){
			m_conGetDisplay[i].activate (i == 0);
		}
		return ;
	}

	protected void MainFuncLooped (IResInput input, int loopNum)
	{
		// Speed 1 adds no extra loops.
		if (loopNum <= 1) {
			return ;
		}

		// Turns a new press into a move for the extra loops, so they do not act on a fresh touch
		// again.
		if (input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH) {
			input.m_state = IResInput.InputTouchState.INPUT_STATE_MOVE;
		}
		for (int i=1; i<loopNum; ++i) {
			main_func (input, false);
		}
		return ;
	}

	/// <summary>
	/// Draws back to front: map, unit lines and first-pass objects, containers, units and objects,
	/// then UI layers. clearDepth separates each layer so later layers draw over earlier ones.
	/// </summary>
	public override void draw ()
	{
		// 背景描画
		IRes2DManager.drawSprite (bg_name, -1, -2, 722, 962, 100, Matrix44.identity(), 1, 1, 1, 1, 0, 0, 1, 1);
		
		//ユニット線描画
		m_unitManager.drawLine ();
		// m_objectHide hides battle objects but not effects; main_func clears it in normal play.
		if(!m_objectHide){
			m_objManager.drawFirst ();
		}
		m_effectObjManager.drawFirst ();

		m_conGetDisplay.ForEach ((v) => {
			v.draw();
		});


		IRes2DManager.clearDepth (0, 0, 720, 960, 100);
		
		// ユニット描画
		m_unitManager.draw ();
		if (!m_objectHide) {
			m_objManager.draw ();
		}
		m_effectObjManager.draw ();
	
		// Flushes the world layer before the mini map and guide messages.
		IRes2DManager.sendBuffer ();
		
		//ミニマップ
		m_unitManager.drawMiniMap ();
		if (state != GAME_MODE_END_WIN) {
			m_guideMsg.draw ();
		}
		IRes2DManager.sendBuffer ();
		
		IRes2DManager.clearDepth (0, 0, 720, 960, 100);
		
		// The timer's digits are left-aligned: 3 digits at 520/535/550, 2 at 520/535, 1 at 520.
		m_timeWindow.Draw (Matrix44.createTranslate(0, IResSceneManager.getCameraOffset().y, 0));
		if (time >= 100) {
			m_timeNumber1.Draw (Matrix44.createTranslate(520, m_timeNumber1.m_pos.y + IResSceneManager.getCameraOffset ().y, 0));
			m_timeNumber2.Draw (Matrix44.createTranslate(535, m_timeNumber2.m_pos.y + IResSceneManager.getCameraOffset ().y, 0));
			m_timeNumber3.Draw (Matrix44.createTranslate(550, m_timeNumber3.m_pos.y + IResSceneManager.getCameraOffset ().y, 0));
		} else if (time >= 10) {
			m_timeNumber2.Draw (Matrix44.createTranslate(520, m_timeNumber2.m_pos.y + IResSceneManager.getCameraOffset ().y, 0));
			m_timeNumber3.Draw (Matrix44.createTranslate(535, m_timeNumber3.m_pos.y + IResSceneManager.getCameraOffset ().y, 0));
		}else{
			m_timeNumber3.Draw (Matrix44.createTranslate(520, m_timeNumber3.m_pos.y + IResSceneManager.getCameraOffset ().y, 0));
		}

		// A container counter appears only after its first pickup; the number uses the time digit
		// sprite.
		PsUtility.ForEach (m_conNum, m_con, (int num, SpriteAnimeObject anim)=>{
			if(num > 0){
				anim.Draw (Matrix44.createScale (0.5f, 0.5f, 1) * Matrix44.createTranslate (anim.m_pos.x, IResSceneManager.getCameraOffset ().y + 460, anim.m_pos.z));
				m_timeNumber1.drawSetSequenceAndTime ((short)num, 0, Matrix44.createTranslate (anim.m_pos.x + 18, IResSceneManager.getCameraOffset ().y + anim.m_pos.y, 0));
			}
		});
		IRes2DManager.clearDepth (0, 0, 720, 960, 100);
		// The collection animations draw with the camera offset, and the previous offset is
		// restored after them.
		float tempOffsetY = IRes2DManager.m_drawOffset.y;
		IRes2DManager.m_drawOffset.y = IResSceneManager.getCameraOffset ().y;
		m_conGet.ForEach ((v) => {
			v.draw ();
		});
		IRes2DManager.m_drawOffset.y = tempOffsetY;

		m_control.draw (IResSceneManager.getCameraOffset().y);
		
		// The special attack button is greyed out in command mode 2, where keyMain does not accept
		// it.
		if (m_spAttackButton != null && m_spAttackInformation.m_isSfrFlg) {
			if (m_control.getCommandMode () == 2) {
				m_spAttackButton.color = new SpriteAnimetion.Color(0.3f, 0.3f, 0.3f, 1f);
			} else {
				m_spAttackButton.color = new SpriteAnimetion.Color(1f, 1f, 1f, 1f);
			}
			m_spAttackButton.Update ();
			m_spAttackButton.Draw (Matrix44.createTranslate(m_spAttackButton.m_pos.x, IResSceneManager.getCameraOffset ().y + m_spAttackButton.m_pos.y, 0));
		}
		
		m_gaugeBer.drawSetSequenceAndTime ((short)2, 0, Matrix44.createTranslate (0, IResSceneManager.getCameraOffset ().y, 0));
		if (m_isSkill) {
			// During the skill, the bar's width of 207 shows the time left; outside it, the gauge.
			// A gauge of 150 gives 207*0.5 = 103.5.
			m_gaugeBer.drawSetSequenceAndTime ((short)4, 0, Matrix44.createScale (207*(m_skillTime/m_skillStartMax), 1, 1) * Matrix44.createTranslate (449, IResSceneManager.getCameraOffset ().y + 439, 0));
			m_gaugeWindow.Draw (Matrix44.createTranslate(0, IResSceneManager.getCameraOffset ().y, 0));
			if (m_gauge >= SPECIAL_GAUGE_MAX) {
				m_gaugeMax.Draw (Matrix44.createTranslate(m_gaugeMax.m_pos.x, IResSceneManager.getCameraOffset ().y + m_gaugeMax.m_pos.y, 0));
			}
		}else{
			m_gaugeBer.drawSetSequenceAndTime ((short)4, 0, Matrix44.createScale (207*(m_gauge/(float)SPECIAL_GAUGE_MAX), 1, 1) * Matrix44.createTranslate (449, IResSceneManager.getCameraOffset ().y + 439, 0));
			m_gaugeWindow.Draw (Matrix44.createTranslate(0, IResSceneManager.getCameraOffset ().y, 0));
			// The full-gauge marker shows only when the skill can be used.
			if (m_gauge >= SPECIAL_GAUGE_MAX && m_useSkill) {
				m_gaugeMax.Draw (Matrix44.createTranslate(m_gaugeMax.m_pos.x, IResSceneManager.getCameraOffset ().y + m_gaugeMax.m_pos.y, 0));
			}
		}
		
		// The combination overlay is hidden while paused and during the cut-in.
		if (m_skillDrawObject != null) {
			if (!stop && state != GAME_MODE_CATIN) {
				m_skillDrawObject.draw ();
			}
		}
		
		IRes2DManager.m_drawOffset.set (0, 0, 0);
		
		//残り5秒アニメーション
		if (time <= 5 && time >= 0 && !m_timeUpAnim.isEnd() && state == GAME_MODE_NORMAL) {
			// The countdown shows only in normal play and until its animation ends.
			m_timeUpAnim.Draw ();
		}
		
		if (state == GAME_MODE_CATIN) {
			if (m_limitBreak != null) {
				m_limitBreak.draw (0);
			}
		}
		m_addTimeAnim.draw ();
		IRes2DManager.sendBuffer ();

		// Event effects draw above the HUD, in list order.
		m_eventEffectList.ForEach ((v)=>{
			v.draw ();
		});

		if (state == GAME_MODE_END_WIN) {
			m_guideMsg.draw ();
		}

		m_eventManager.draw ();
		// The speed button is hidden during a cut-in and sits at the top right of the view.
		if (m_gameSpeedMax != 1 && m_limitBreak == null) {
			m_gameSpeedButton.Pos.x = 650 + 5;
			m_gameSpeedButton.Pos.y = 0 + IResSceneManager.getCameraOffset ().y;
			m_gameSpeedButton.draw ();
		}

		//負け判定
		if (m_loseAnim != null) {
			m_loseAnim.Draw ();
		}

		if (m_continue != null) {
			m_continue.draw ();
			IRes2DManager.sendBuffer ();
		}

		// Panels come last so they cover the battle.
		if (stop) {
			m_battleInformation.setGBkreak (m_isGbreakEvent);
			m_battleInformation.draw ();
			
			IRes2DManager.sendBuffer ();
		}
		//特殊攻撃表示
		if (m_spStop) {
			m_spAttackInformation.draw ();
			
			IRes2DManager.sendBuffer ();
		}
		return ;
	}

	/// <summary>
	/// Releases the databases and statics loaded for the battle; after c_instance is cleared, the
	/// null-checked static calls return defaults.
	/// </summary>
	public override void popFunc ()
	{
		ContainerObject.deleteDB ();
		IRes2DManager.resetManager();
		SpriteAnimetion.clear ();
		IResSceneManager.setCameraOffset(0,0,-100);

		c_instance = null;

		FerstAttackAnimeDB.clear ();
		BattleMath.unLoadDatabase ();
		BattleMath.unLoadUnitRarityDataBase ();
		BlowObject.deleteDatabase ();
		
		WeaponHolderDataBase.deleteInstance ();
		
		FriendSelect.m_friendList = null;
		QuestDetailsObject.m_friendList = null;
		QuestDetailsObject.m_friend_list_up_date = false;


		BattleChecker.releaseBattleChecker ();

		return ;
	}

	public override void onGui ()
	{
		if (m_unitManager != null) {
			if (Event.current.type == EventType.MouseUp ||
				Event.current.type == EventType.MouseDown || Event.current.type == EventType.MouseDrag || Event.current.type == EventType.MouseMove ) {
				m_unitManager.multiTouchUpdate ();
			}
		}
		
		return ;
	}

	/// <summary>
	/// Builds the normal result and server request. Any exception is caught and dropped, so the
	/// object is returned with whatever was filled before the throw.
	/// </summary>
	protected ResultScene2.NextParam createResultData(){
		ResultScene2.NextParam nex = new ResultScene2.NextParam();
		try{

		List<string> lostbox = new List<string> ();
		List< unit_save_data > upUnit = new List<unit_save_data>();
		List< character_save_data > upChara = new List<character_save_data>();
		List< battle_ship_save_data > upShip = new List<battle_ship_save_data>();
		List< option_part_save_data > upOption = new List<option_part_save_data>();

		// m_win is 1 for a win and 3 otherwise; this method never sets 2.
		nex.m_itemID = m_paramTemp.m_usedItemAppIDArray;
		// クリア判定
		nex.m_win  = (byte)((state == GAME_MODE_END_WIN) ? 1 : 3);

		// A loss clears the gbreak flag.
		if (nex.m_win == 3) {
			BattleChecker.setGbreakFlag (false);
		}

		// A campaign rate scales experience when above 100: 150 gives 1.5x, and anything below 100
		// leaves it unchanged. The scaled value is written back into m_paramTemp.m_stage.exp.
		m_paramTemp.m_stage.exp = (int)(m_paramTemp.m_stage.exp * Mathf.Max (1f, m_paramTemp.m_magifinication / 100.0f));
		nex.m_exp_campaign = (m_paramTemp.m_magifinication != 100);
		// A win can double experience again for gbreak (which also adds a ticket) and for hard
		// mode, so 100 becomes 150 at a rate of 150 and 600 with both.
		if(BattleChecker.getGbreakTwifoldFlag() && nex.m_win == 1){
			m_paramTemp.m_stage.exp *= 2;
			BattleChecker.addTicket(1);
			nex.m_gbreak = true;
		}
		//ハードか
		if(m_paramTemp.m_isHardMode && nex.m_win == 1){
			m_paramTemp.m_stage.exp *= 2;
		}
		if (m_paramTemp.m_isFirstTime_HardMode && nex.m_win == 1) {
			nex.m_firsttime_hardmode_win = true;
		}

		nex.m_info = m_paramTemp.m_stage;

		//イベント関係
		nex.questData = m_paramTemp.m_random_event;
		
		float per = GameParameter.getRandum (41) - 20;
		per *= 0.01f;
		per += 1;

		// 敗北した場合は報酬に経験値を含めない
		if (nex.m_win == 2 || nex.m_win == 3) {
			// A loss reports no experience.
			nex.m_info.exp = 0;
		}


		//誰が最も敵機を破壊したか
		int bestPlayer = -1;
		// MVP is the own unit (ids 1 to 7, skipping unit id 0) with the most breaks; the
		// comparison is strict, so the earliest slot wins a tie. bestPlayer holds slot index i,
		// the unit with id i+1.
		if (state == GAME_MODE_END_WIN) {
			int bestBreakNum = -1;
			for(int i=0;i<7;++i){
				var unit = m_unitManager.getUnitToID (0, i+1);
				if(unit != null && unit.BaseUnit.getID() != 0){
					int num = unit.m_breakNum;
					if (bestBreakNum < num) {
						bestBreakNum = num;
						bestPlayer = i;
					}
				}
			}
		}

		// One force entry per slot 1 to 7. The ship's deployment count decides whether a missing
		// slot is reported as "0" (i up to the count) or as empty; a count of 4 makes slots 0 to 4
		// "0".
		int chigrid  = 0;
		for (int i = 0; i < 7; ++i) {											// 機体リストを作る
			var unit = m_unitManager.getUnitToID (0, i + 1);

			if (i == 0) {
				chigrid = unit.BaseUnit.getShipDeployment();
			}

			if (unit != null) {
				nex.m_force.Add(new ResultObject2.ResultObjectForce(unit.BaseUnit.getSeverItemID(), unit.BaseUnit.getLevel(), unit.m_machine.m_chara.getSeverItemID(), unit.m_machine.m_chara.getLevel(), false, false, false, false, 0, false));
			} else if (chigrid > i - 1) {
				nex.m_force.Add(new ResultObject2.ResultObjectForce("0", 0, "0", 0, false, false, false, false, 0, false));
			} else {
				nex.m_force.Add(new ResultObject2.ResultObjectForce(string.Empty, 0, string.Empty, 0, false, false, false, false, 0, false));
			}
		}

		// Per unit: break count, experience, level-up flags, save data and option part loss.
		for (int i = 0; i < 7; ++i) {
			var unit = m_unitManager.getUnitToID(0, i + 1);
			if (unit == null) {
				continue;
			}
			if (unit.BaseUnit.getID() == 0) {
				continue;
			}
			nex.m_unitbreakNum [i] = unit.m_breakNum;

			//MVP
			bool mvp = i == bestPlayer;
			int baseUnitLv = unit.BaseUnit.getLevel();
			int baseCharLv = unit.m_machine.m_chara.getLevel();
			if (state == GAME_MODE_END_WIN) {
				//パラメータ加算
				float addpower = m_paramTemp.m_stage.exp;
				if (mvp) {
					addpower *= 1.5f;
				}
				// On a win each unit gets the stage experience, 1.5x for the MVP: 200 becomes 300.
				unit.m_machine.update ((int)(addpower), m_paramTemp.m_usedItemAppIDArray);
			}
			if (unit.BaseUnit.getID () > 0) {
				nex.m_force [i].mvp |= mvp;
				// Level-up is found by comparing the level before and after update.
				nex.m_force [i].unit_lv_up |= baseUnitLv < unit.BaseUnit.getLevel ();


				//母艦か
				if (unit.isShip ()) {
					upShip.Add (unit.m_machine.getSeverWsSaveData ());
				} else {
					upUnit.Add (unit.m_machine.getSeverMsSaveData ());
				}
			}
			if (unit.m_machine.m_chara.getID () > 0) {
				nex.m_force [i].mvp |= mvp;
				nex.m_force [i].chara_lv_up |= baseCharLv < unit.m_machine.m_chara.getLevel ();

				upChara.Add (unit.m_machine.getSeverCharaSaveData ());
			}

			if (unit.m_machine.m_part.getID () > 0) {
				upOption.Add (unit.m_machine.getSeverOpSaveData ());
			}
			// When the part is lost, it is listed for the request, removed from the user's parts
			// and taken off the machine.
			if (unit.m_machine.m_part.IsOptionPartsLost(unit.m_useAbilityNums[3])) {
				// オプションパーツ略奪アニメーションflagをON
				nex.m_lost.Add (new ResultObject2.ResultObjectLostOp (unit.m_machine.m_part.getID ()));
				// 手持ちからオプションパーツを削除
				lostbox.Add (unit.m_machine.m_part.getSeverItemID ());
				GlobalDatas.m_userdata.m_ops.Remove (unit.m_machine.m_part.getSaveData ());
				unit.m_machine.unSetOptionPart ();
			}
		}

		// フレンド情報の設定
		if (m_paramTemp.m_friend != null) {
			if (m_paramTemp.m_friend.m_friend_id != 0) {
				nex.m_friend.Add (new ResultObject2.ResultObjectFriend (m_paramTemp.m_friend));
			}
			
			nex.m_request.friend_id = m_paramTemp.m_friend.m_friend_id;
		}

		//並び替え
		lostbox.Sort ((string p1, string p2) => {
			// Ids are parsed as long and ordered ascending; the save lists below are ordered
			// descending.
			return (int)(long.Parse (p1) - long.Parse (p2));
		});
		upUnit.Sort ((unit_save_data p1, unit_save_data p2) => {
			return (int)(long.Parse (p2.user_item_id ) - long.Parse (p1.user_item_id));
		});
		upChara.Sort ((character_save_data p1, character_save_data p2) => {
			return (int)(long.Parse (p2.user_item_id ) - long.Parse (p1.user_item_id));
		});
		upShip.Sort ((battle_ship_save_data p1, battle_ship_save_data p2) => {
			return (int)(long.Parse (p2.user_item_id ) - long.Parse (p1.user_item_id));
		});
		upOption.Sort ((option_part_save_data p1, option_part_save_data p2) => {
			return (int)(long.Parse (p2.user_item_id ) - long.Parse (p1.user_item_id));
		});

		bool smartflag = false;
		if(DeviceMemory.checkAndroidSUCommand()){
			smartflag = true;
		}
		// サーバー送信用
		nex.m_request.break_num = (short)BattleChecker.getBreak ();
		// The break time is (end-of-break seconds + the current fraction) × 100, clamped to int.
		nex.m_request.break_time = (int)Common.CLAMP (2147483647, 0, BattleChecker.getEndBreakTime () * 100 + time_count * 100);
		nex.m_request.damage = BattleChecker.getDamage ().ToString ();
		// The OS type adds 10 when the Android check succeeds.
		nex.m_request.os_type = (byte)(DeviceMemory.getTermType () + 10 * (smartflag? 1 : 0));
		nex.m_request.force_id = GlobalDatas.m_userdata.m_force_item_id [m_forceOffset];
		nex.m_request.skill_num = (byte)m_skillNum;
		nex.m_request.damage_num = BattleChecker.getDamageNum ();
		nex.m_request.time = (int)Common.CLAMP (2147483647, 0, BattleChecker.getTime () * 100 + time_count * 100);
		nex.m_request.ggene_flag = (byte)(BattleChecker.getGbreakTwifoldFlag()? 1 : 0);
		
		// Special quests report the clear time only on a win.
		if ( m_paramTemp.m_isSpQuest && nex.m_win == 1) {
			nex.m_clearTime = new ResultScene2.NextParam.SpTime ();
			nex.m_clearTime.time = BattleChecker.getEndBreakTime() + time_count;
		} else {
			nex.m_clearTime = null;
		}
		
		nex.m_request.item_id = m_paramTemp.m_usedItemAppIDArray;
		nex.m_request.user_id = LocalSaveData.getUserID ();
		nex.m_request.clear = (byte)((state == GAME_MODE_END_WIN) ? 1 : 0);
		nex.m_request.stage_id = m_paramTemp.m_stage.id;
		nex.m_request.friend_id = m_paramTemp.m_friend.m_friend_id;
		nex.m_request.update_unit_num = (byte)upUnit.Count;
		nex.m_request.update_unit_array = upUnit.ToArray ();
		nex.m_request.update_ship_num = (byte) upShip.Count;
		nex.m_request.update_ship_array = upShip.ToArray ();
		nex.m_request.update_character_num = (byte)upChara.Count;
		nex.m_request.update_character_array = upChara.ToArray();
		nex.m_request.update_option_part_num = (byte)upOption.Count;
		nex.m_request.update_option_part_array = upOption.ToArray ();
		nex.m_request.lost_item_num = (byte)lostbox.Count;
		if (nex.m_request.lost_item_num > 0) {
			nex.m_request.lost_item_id = lostbox.ToArray ();
		}
		nex.m_request.event_id = m_paramTemp.m_eventId;
		nex.m_request.excavation_friend_id = m_paramTemp.m_friendId;

		//フレンド情報
		nex.m_request.friend_leader_unit_id = m_paramTemp.m_friend.m_leader_id;
		nex.m_request.friend_leader_character_id = m_paramTemp.m_friend.m_chara_id;
		nex.m_request.friend_leader_sub_character_id = m_paramTemp.m_friend.m_subseat_chara_id;
		nex.m_request.friend_leader_op_id = m_paramTemp.m_friend.m_op_id;

		//編成情報
		ForceInfo[] info = GlobalDatas.m_userdata.m_force[m_forceOffset];
		// One force record mirrors the selected force. Force info 0 to 5 are the units, 6 is the
		// ship, 7 to 12 fill character slots 9 to 14, and 13 to 15 fill slots 6 to 8.
		nex.m_request.make_force(1);
		force_save_data fsd = nex.m_request.force[0];
		fsd.force_id = GlobalDatas.m_userdata.m_force_item_id [m_forceOffset];
		fsd.force_index = GlobalDatas.m_userdata.m_force_id [m_forceOffset];
		for (int i=0; i<6; ++i) {
			fsd.unit_user_item_ids [i] = info[i].UnitNumber;
			fsd.character_user_item_ids [i] = info[i].CharNumber;
			fsd.option_part_user_item_ids [i] = info[i].OpNumber;
		}

		fsd.ship_user_item_id = info[6].UnitNumber;
		fsd.ship_character_user_item_id = info[6].CharNumber;
		fsd.ship_option_part_user_item_id = info[6].OpNumber;

		// The leader is rebuilt from force slot 0.
		MachineParameter leaderMachine = MachineParameter.createObject(0, m_forceOffset);
		fsd.leader_id = leaderMachine.m_unit.getSeverItemID();
		fsd.leader_character_id = leaderMachine.m_chara.getSeverItemID();
		fsd.leader_option_part = leaderMachine.m_part.getSeverItemID();
		fsd.character_user_item_ids [6] = info [13].CharNumber;
		fsd.character_user_item_ids [7] = info [14].CharNumber;
		fsd.character_user_item_ids [8] = info [15].CharNumber;
		fsd.character_user_item_ids [9] = info [7].CharNumber;
		fsd.character_user_item_ids [10] = info [8].CharNumber;
		fsd.character_user_item_ids [11] = info [9].CharNumber;
		fsd.character_user_item_ids [12] = info [10].CharNumber;
		fsd.character_user_item_ids [13] = info [11].CharNumber;
		fsd.character_user_item_ids [14] = info [12].CharNumber;

		nex.m_presentsList = m_paramTemp.m_present;
		// A first play always adds a ticket; otherwise a roll of getRandum(100) below 50 adds one.
		if (m_paramTemp.farst_play) {
			BattleChecker.addTicket (1);
		} else if (GameParameter.getRandum (100) < 50) {
			BattleChecker.addTicket (1);
		}
		// Tickets become one present of type 9 with the ticket count as its value.
		if(BattleChecker.getTicket() > 0){
			if(nex.m_presentsList == null){
				nex.m_presentsList = new List<present_data> ();
			}
			present_data pd = new present_data ();
			pd.type = 9;
			pd.lv = 0;
			pd.text = "クエスト報酬,コンテナ破壊報酬";
			pd.value = BattleChecker.getTicket();
			pd.time = "000000";
			pd.id = "0";
			pd.card_id = 60000001;
			nex.m_presentsList.Add (pd);
		}

		//勝利したら
		if (nex.m_win == 1) {
			//獲得したコンテナ設定
			nex.m_get_container.AddRange (m_conAdd.ConvertAll ((v) => {
				// On a win the result lists the collected container types as ints.
				return (int)(v.m_type);
			}));
			
			//リザルトに渡す情報設定
			nex.m_request.container_num = (byte)m_conAdd.Count;
			
			//種類を確認して、コンテナのIdを配列に設定
			HashSet<ContainerObject.TYPE> gete = new HashSet<ContainerObject.TYPE>(new ContainerObject.TYPE[]{
				ContainerObject.TYPE.SILVER,
				ContainerObject.TYPE.GOLD,
				ContainerObject.TYPE.HARO,
				ContainerObject.TYPE.HARORAINBOW
			});
			// Ids are written only for the four known types; other entries stay 0.
			nex.m_request.container_index = new int[m_conAdd.Count];
			for(int i=0;i<m_conAdd.Count;++i){
				ContainerObject c = m_conAdd[i];
				if(gete.Contains(c.m_type)){
					nex.m_request.container_index[i] = c.id;
				}
			}
		} else {
			// 敗北した場合はコンテナをユーザに付与しない
			if (nex.m_presentsList != null && nex.m_presentsList.Count > 0) {
				// On a loss the first present's card id is zeroed.
				nex.m_presentsList[0].card_id = 0;
			}
		}
		
		nex.draw_capital = 0;
		nex.draw_exp = nex.m_info.exp;
		
		//コンテニューの回数を設定
		nex.m_request.continue_num = (short)(m_paramTemp.m_stage.continue_limit_num - m_conCount);

		}catch(Exception ex){
			// Swallows the exception; see the method comment.
			ex.GetType();
		}
		return nex;
	}

	/// <summary>
	/// Builds the raid boss result and request. As in the normal version, exceptions are caught and
	/// dropped.
	/// </summary>
	protected ResultScene2.NextParam createRaidBossResultData(){
		ResultScene2.NextParam nex = new ResultScene2.NextParam();
		try{
		
		List<string> lostBox = new List<string>();
		List< unit_save_data > upUnit = new List<unit_save_data>();
		List< character_save_data > upChara = new List<character_save_data>();
		List< battle_ship_save_data > upShip = new List<battle_ship_save_data>();
		
		int caps = m_paramTemp.m_stage.capital;
		int resultExp = (int)(m_paramTemp.m_stage.exp * Mathf.Max (1f, m_paramTemp.m_magifinication / 100.0f));
		nex.m_exp_campaign = m_paramTemp.m_magifinication != 100;
		nex.m_info = m_paramTemp.m_stage;
		nex.m_itemID = m_paramTemp.m_usedItemAppIDArray;
		
		// The capital varies by roll: per = 1 + (getRandum(41) - 20)/100, so a roll of 30 gives
		// 1.10 and 1000 capital becomes 1100.
		float per = GameParameter.getRandum(41)-20;
		per *= 0.01f;
		per += 1;
		caps = (int)(m_paramTemp.m_stage.capital * per);
		
		// In raid results m_win is 1 for a win and 0 otherwise.
		nex.m_win = (byte)((state == GAME_MODE_END_WIN)? 1 : 0);
		
		if (time == -1 && state == GAME_MODE_END_LOSE) {
			nex.m_win = 0;
		}
		
		//全滅していたら
		if (nex.m_win == 0) {
			// A loss gives no experience and half the rolled capital.
			resultExp = 0;
			caps = (int)(m_paramTemp.m_stage.capital * per)/2;
		}
		
		int bestPlayer = -1;
		if(state == GAME_MODE_END_WIN){
			int bestBreakNum = -1;
			for(int i=0;i<7;++i){
				var unit = m_unitManager.getUnitToID (0, i + 1);
				if(unit != null && unit.BaseUnit.getID() != 0){
					int num = unit.m_breakNum;
					if(bestBreakNum < num){
						bestBreakNum = num;
						bestPlayer = i;
					}
				}
			}
		}
		
		int chigrid  = 0;
		for (int i = 0; i < 7; ++i) {
			var unit = m_unitManager.getUnitToID (0, i + 1);
			if (i == 0) {
				chigrid = unit.BaseUnit.getShipDeployment();
			}

			if (unit != null) {
				nex.m_force.Add(new ResultObject2.ResultObjectForce(unit.BaseUnit.getSeverItemID(), unit.BaseUnit.getLevel(), unit.m_machine.m_chara.getSeverItemID(), unit.m_machine.m_chara.getLevel(), false, false, false, false, 0, false));
			} else if (chigrid > i - 1) {
				nex.m_force.Add(new ResultObject2.ResultObjectForce("0", 0, "0", 0, false, false, false, false, 0, false));
			} else {
				nex.m_force.Add(new ResultObject2.ResultObjectForce(string.Empty, 0, string.Empty, 0, false, false, false, false, 0, false));
			}
		}
		
		for(int i=0;i<7;++i){
			var unit = m_unitManager.getUnitToID (0,i+1);
			if (unit == null) {
				continue;
			}
			if(unit.BaseUnit.getID() == 0){
				continue;
			}
			nex.m_unitbreakNum [i] = unit.m_breakNum;

			//MVP
			bool mvp = ( i == bestPlayer );
			int baseUnitLv = unit.BaseUnit.getLevel();
			int baseCharLv = unit.m_machine.m_chara.getLevel();
			if(state == GAME_MODE_END_WIN){
				//パラメータ加算
				float addpower = resultExp;
				if (mvp) {
					addpower *= 1.5f;
				}
				unit.m_machine.update ((int)(addpower), m_paramTemp.m_usedItemAppIDArray);
			}
			if (unit.BaseUnit.getID () > 0) {
				nex.m_force [i].mvp |= mvp;
				// In raid results the MVP unit is never flagged as levelled up.
				nex.m_force [i].unit_lv_up |= !mvp && (baseUnitLv < unit.BaseUnit.getLevel ());
				
				//母艦か
				if(unit.isShip()){
					upShip.Add(unit.m_machine.getSeverWsSaveData());
				}else{
					upUnit.Add(unit.m_machine.getSeverMsSaveData());
				}
			}
			if (unit.m_machine.m_chara.getID () > 0) {
				nex.m_force [i].mvp |= mvp;
				nex.m_force [i].chara_lv_up |= !mvp && (baseCharLv < unit.m_machine.m_chara.getLevel ());
				
				upChara.Add(unit.m_machine.getSeverCharaSaveData());
			}
			
			if (unit.m_machine.m_part.IsOptionPartsLost (unit.m_useAbilityNums[3])) {
				// オプションパーツ略奪アニメーションflagをON
				nex.m_lost.Add(new ResultObject2.ResultObjectLostOp(unit.m_machine.m_part.getID()));

				// 手持ちからオプションパーツを削除
				lostBox.Add(unit.m_machine.m_part.getSeverItemID());
				GlobalDatas.m_userdata.m_ops.Remove (unit.m_machine.m_part.getSaveData ());
				unit.m_machine.unSetOptionPart();
			}
		}
		
		//並び替え
		lostBox.Sort((string p1, string p2)=>{
			return (int)(long.Parse (p2) - long.Parse (p1));
		});
		upUnit.Sort((unit_save_data p1, unit_save_data p2)=>{
			return (int)(long.Parse (p2.user_item_id ) - long.Parse (p1.user_item_id));
		});
		upChara.Sort ((character_save_data p1, character_save_data p2)=>{
			return (int)(long.Parse (p2.user_item_id ) - long.Parse (p1.user_item_id));
		});
		upShip.Sort((battle_ship_save_data p1, battle_ship_save_data p2)=>{
			return (int)(long.Parse (p2.user_item_id ) - long.Parse (p1.user_item_id));
		});

		nex.m_requestRaidBoss.user_id = LocalSaveData.getUserID ();
		nex.m_requestRaidBoss.capital = caps;
		nex.m_requestRaidBoss.clear = (byte)((state == GAME_MODE_END_WIN)? 1 : 0);
		nex.m_requestRaidBoss.stage_id = m_paramTemp.m_stage.id;
		nex.m_requestRaidBoss.friend_id = m_paramTemp.m_friend.m_friend_id;
		nex.m_requestRaidBoss.update_unit_num = (byte)upUnit.Count;
		nex.m_requestRaidBoss.update_unit_array = upUnit.ToArray();
		nex.m_requestRaidBoss.update_ship_num = (byte)upShip.Count;
		nex.m_requestRaidBoss.update_ship_array = upShip.ToArray();
		nex.m_requestRaidBoss.update_character_num = (byte)upChara.Count;
		nex.m_requestRaidBoss.update_character_array = upChara.ToArray();
		nex.m_requestRaidBoss.lost_item_num = (byte)lostBox.Count;
		if(nex.m_requestRaidBoss.lost_item_num > 0){
			nex.m_requestRaidBoss.lost_item_id = lostBox.ToArray();
		}

		// Seconds used, clamped to 0..m_questTime; time -1 is clamped down to m_questTime.
		nex.m_requestRaidBoss.time = Mathf.Clamp(m_questTime - time, 0, m_questTime);

		// フレンド情報の設定
		if (m_paramTemp.m_friend != null) {
			if (m_paramTemp.m_friend.m_friend_id != 0) {
				nex.m_friend.Add (new ResultObject2.ResultObjectFriend (m_paramTemp.m_friend));
			}

			nex.m_requestRaidBoss.friend_id = m_paramTemp.m_friend.m_friend_id;
			nex.m_requestRaidBoss.friend_leader_unit_id = m_paramTemp.m_friend.m_leader_id;
			nex.m_requestRaidBoss.friend_leader_unit_level = m_paramTemp.m_friend.m_leader_level;
			nex.m_requestRaidBoss.friend_leader_character_id = m_paramTemp.m_friend.m_chara_id;
			nex.m_requestRaidBoss.friend_leader_character_level = m_paramTemp.m_friend.m_chara_level;
			nex.m_requestRaidBoss.friend_leader_sub_character_id = m_paramTemp.m_friend.m_subseat_chara_id;
			nex.m_requestRaidBoss.friend_leader_op_id = m_paramTemp.m_friend.m_op_id;
		}

		//並び替え
		lostBox.Sort((string p1, string p2)=>{
			return (int)(long.Parse (p2) - long.Parse (p1));
		});
		
		// The later assignments repeat earlier fields with the same values; clear is set from
		// m_win here.
		nex.m_presentsList = m_paramTemp.m_present;
		nex.m_requestRaidBoss.user_id = LocalSaveData.getUserID ();
		nex.m_requestRaidBoss.capital = caps;
		nex.m_requestRaidBoss.clear = nex.m_win;
		nex.m_requestRaidBoss.stage_id = m_paramTemp.m_stage.id;
		if (m_paramTemp.m_friend != null) {
			nex.m_requestRaidBoss.friend_id = m_paramTemp.m_friend.m_friend_id;
		}
		nex.m_requestRaidBoss.use_item = m_paramTemp.m_usedItemAppIDArray;
		nex.m_requestRaidBoss.lost_item_num = (byte)lostBox.Count;
		if(nex.m_requestRaidBoss.lost_item_num > 0){
			nex.m_requestRaidBoss.lost_item_id = lostBox.ToArray();
		}
		
		// Same force mapping as the normal result.
		nex.m_requestRaidBoss.make_force (1);
		nex.m_requestRaidBoss.force[0].force_id = GlobalDatas.m_userdata.m_force_item_id[m_forceOffset];
		nex.m_requestRaidBoss.force[0].force_index = GlobalDatas.m_userdata.m_force_id[m_forceOffset];
		ForceInfo[] info = GlobalDatas.m_userdata.m_force[m_forceOffset];
		for (int i=0; i<6; ++i) {
			nex.m_requestRaidBoss.force[0].unit_user_item_ids [i] = info[i].UnitNumber;
			nex.m_requestRaidBoss.force[0].character_user_item_ids [i] = info[i].CharNumber;
			nex.m_requestRaidBoss.force[0].option_part_user_item_ids [i] = info[i].OpNumber;
		}
		
		nex.m_requestRaidBoss.force[0].ship_user_item_id = info[6].UnitNumber;
		nex.m_requestRaidBoss.force[0].ship_character_user_item_id = info[6].CharNumber;
		nex.m_requestRaidBoss.force[0].ship_option_part_user_item_id = info[6].OpNumber;
		
		nex.m_requestRaidBoss.force[0].character_user_item_ids [6] = info [13].CharNumber;
		nex.m_requestRaidBoss.force[0].character_user_item_ids [7] = info [14].CharNumber;
		nex.m_requestRaidBoss.force[0].character_user_item_ids [8] = info [15].CharNumber;
		nex.m_requestRaidBoss.force[0].character_user_item_ids [9] = info [7].CharNumber;
		nex.m_requestRaidBoss.force[0].character_user_item_ids [10] = info [8].CharNumber;
		nex.m_requestRaidBoss.force[0].character_user_item_ids [11] = info [9].CharNumber;
		nex.m_requestRaidBoss.force[0].character_user_item_ids [12] = info [10].CharNumber;
		nex.m_requestRaidBoss.force[0].character_user_item_ids [13] = info [11].CharNumber;
		nex.m_requestRaidBoss.force[0].character_user_item_ids [14] = info [12].CharNumber;

		MachineParameter leaderMachine = MachineParameter.createObject(0, m_forceOffset);
		nex.m_requestRaidBoss.force [0].leader_id = leaderMachine.m_unit.getSeverItemID();
		nex.m_requestRaidBoss.force [0].leader_character_id = leaderMachine.m_chara.getSeverItemID();
		nex.m_requestRaidBoss.force [0].leader_option_part = leaderMachine.m_part.getSeverItemID();

		// Tickets from container breaks become a present with card id 0.
		if(BattleChecker.getTicket() > 0){
			if(nex.m_presentsList == null){
				nex.m_presentsList = new List<present_data> ();
			}
			present_data pd = new present_data ();
			pd.type = 9;
			pd.lv = 0;
			pd.text = "コンテナ破壊報酬";
			pd.value = BattleChecker.getTicket();
			pd.time = "0";
			pd.id = "0";
			pd.card_id = 0;
			nex.m_presentsList.Add (pd);
		}
		
		nex.m_requestRaidBoss.raid_boss_id = m_paramTemp.m_raidBossID;
		nex.m_raidBossID = m_paramTemp.m_raidBossID;
		// Raid bosses are taken from the enemy units, in that order, and each reports its m_id and
		// damage dealt.
		List<RaidBossUnit> raidBossUnitList = new List<RaidBossUnit>();
		PsUtility.AddWhere<RaidBossUnit, BattleUnit>(raidBossUnitList, m_unitManager.m_enemyUnits,
		                          v => v.isRaidBoss(),
		                          v => (RaidBossUnit)v);
		nex.m_requestRaidBoss.raid_boss_num = (byte)raidBossUnitList.Count;
		
		nex.m_requestRaidBoss.make_raid_boss_pos_id (raidBossUnitList.Count);
		nex.m_requestRaidBoss.make_damage (raidBossUnitList.Count);
		for(int i=0;i<raidBossUnitList.Count;++i){
			RaidBossUnit r = raidBossUnitList[i];
			nex.m_requestRaidBoss.raid_boss_pos_id[i] = r.m_id.ToString();
			nex.m_requestRaidBoss.damage[i] = r.m_damage.ToString();
		}

		if (m_paramTemp.m_raidbossInfo.Count > 0) {
			nex.m_raidboss_level = m_paramTemp.m_raidbossInfo[0].m_level;
		}
		
		nex.draw_capital = caps;
		nex.draw_exp = resultExp;
		
		}catch(Exception ex){
			ex.GetType();
		}
		return nex;
	}

	/// <summary>
	/// Builds the player's combination from a copy of the own units, using the force info of the
	/// non-null entries.
	/// </summary>
	protected LimitBreakObject createLimitBreak ()
	{
		List< BattleUnit > myArray = new List<BattleUnit> (m_unitManager.getArrys (0));
		List<BattleUnit> tempList = new List<BattleUnit>();
		PsUtility.AddWhere<BattleUnit>(tempList, myArray, v => v!=null);
		CharacterSkill.ForceInfo info = CharacterSkill.ForceInfo.getInfo (from o in tempList select o.m_machine);
		List<ActiveCharacter> activeCharaList = getActiveSkillCharacter (myArray, info);

		return ProcLimitBreakFromActive (activeCharaList, info);
	}

	/// <summary>
	/// Subclasses can return their own limit break object; army 1 marks an enemy one.
	/// </summary>
	protected virtual LimitBreakObject CreateLimitBreakObjectInstance (List<long> chara_list, List<string> skills_list, byte army = 0){
		return new LimitBreakObject(chara_list.ToArray (), skills_list.ToArray (), army);
	}

	/// <summary>
	/// Applies the join chance for the rarity, and rejects any rarity past the table.
	/// </summary>
	protected bool CanSkillCombinationCaracter(int rarity){
		return rarity < SKILL_COMBINATION_PROBABILITY.Length && GameParameter.IsPercentFor_100_Of_X(SKILL_COMBINATION_PROBABILITY[rarity]);
	}
	/// <summary>
	/// Chooses who joins the combination, merges their skills into a fresh m_skillTemp, and builds
	/// the cut-in, voice, overlay and skill viewer. The first two living characters in random order
	/// always join. The rest join one by one at their rarity's chance.
	/// </summary>
	protected LimitBreakObject ProcLimitBreakFromActive(List< ActiveCharacter > activeCharaList, CharacterSkill.ForceInfo info){
		List< int > valueNumList = new List<int> ();
		// Each candidate index gets a random key from getRandom(1000); sorting by key gives a
		// random order.
		List< ShuffledIndex<int, int> > workList = PsUtility.MakeEmptyList<ShuffledIndex<int,int>>(new ShuffledIndex<int, int>(0, 0));
		for(var i=0;i<activeCharaList.Count;++i){
			workList.Add (new ShuffledIndex<int, int>(i, GameParameter.getRandom (1000)));
		}
		workList.Sort ((v1, v2)=>{
			return v1.order - v2.order;
		});

		List<int> idxAry = new List<int> ();
		foreach (var v in workList) {
			idxAry.Add (v.idx);
		}

		int count = 0;
		// Takes up to two living characters. The i-- after RemoveAt rechecks the index that moved
		// into place.
		for(var i=0;count<2 && i<idxAry.Count;++i){
			if(activeCharaList[idxAry[i]].unit.m_nowHP > 0){
				valueNumList.Add (idxAry[i]);
				idxAry.RemoveAt (i);
				count ++;
				i--;
			}
		}
		// If fewer than two were alive, it fills from the front of what is left regardless of HP.
		// --i and ++i cancel, so each pass takes idxAry[0].
		for(var i=0;count<2 && i<idxAry.Count;++count, --i, ++i ){
			valueNumList.Add (idxAry[i]);
			idxAry.RemoveAt (i);
		}

		// The others are tried in index order.
		idxAry.Sort ();
		foreach (var idx in idxAry) {
			//レアリティを確認
			int rare = activeCharaList[idx].chara != null? activeCharaList[idx].chara.getRarity () :
				((BattleUnitV3)(activeCharaList[idx].unit)).MachineV3.m_chara.getRarity ();
			if (CanSkillCombinationCaracter (rare)) {
				valueNumList.Add (idx);
			}
		}

		//船を取得
		BattleUnit ship = m_unitManager.getArrys(0).Find((v)=>{
			return v.isShip ();
		});
		// The ship's leader count widens who counts as a leader in getEnableSkill.
		int shipLoaderNum = 0;
		if (ship != null) {
			shipLoaderNum = ship.m_machine.m_unit.getLeaderNum ();
		}

		m_skillCombinationIds.Clear ();
		m_skillTemp = new CharacterSkill ();
		foreach (int idx in valueNumList) {
			BattleUnit unit = activeCharaList [idx].unit;
			// A leader is id 2, id 8, or an id above 2 whose id - 2 is under the ship's count:
			// with a count of 3, ids 2, 3, 4 and 8.
			bool isLeader = unit.m_id == 2 || unit.m_id == 8 || unit.m_id > 2 && unit.m_id - 2 < shipLoaderNum;
			CharacterSkill skill = getEnableSkill(activeCharaList[idx], isLeader, info);
			// Each chosen character's skill is merged into m_skillTemp.
			m_skillTemp.combineWith (skill);
			// The same unit id can be added twice when two of its characters join.
			m_skillCombinationIds.Add (unit.m_id);
		}
		
		List< ActiveCharacter > enableChara = valueNumList.ConvertAll (v=> activeCharaList [v]);
		List< long > charaList = new List<long>();
		List<string> skillList = new List<string> ();
		for (int i=0; i<enableChara.Count; ++i) {
			ActiveCharacter p = enableChara[i];
			// An entry with no chara is treated as a V3 unit, and its ace character supplies the
			// skill name and id.
			if (p.chara != null) {
				skillList.Add (CharaSkillData.charaSkill [(int)p.chara.getSkill ().id, 0]);
				charaList.Add (p.chara.getID());
			} else {
				AceCharaObject charaTemp = ((BattleUnitV3)p.unit).MachineV3.m_charaAce;
				skillList.Add (CharaSkillData.charaSkill [(int)charaTemp.getSkill ().id, 0]);
				charaList.Add (charaTemp.getID ());
			}
		}
		LimitBreakObject limitBreakObject = CreateLimitBreakObjectInstance (charaList, skillList);
		
		List<BattleUnit> list = new List<BattleUnit>();
		foreach (int v in valueNumList) {
			if(v >= 0 && v < activeCharaList.Count){
				list.Add (activeCharaList[v].unit);
			}
		}
		// Deduplicates units before choosing the combination voice.
		PsUtility.Distinct<BattleUnit>(list);
		limitBreakObject.VoiceID = getCharacterVoice (list, DataBaseVoice.Type.COMBINATION);
		
		// The overlay is built from the merged skill and the ship.
		m_skillDrawObject = CreateSkillCombiAnim (ship);
		SetSkillViewer ();

		return limitBreakObject;
	}

	protected LimitBreakObject createEnemyLimitBreak (EnemySkillCombination skill)
	{
		return ProcLimitBreakFromData (skill);
	}
	
	/// <summary>
	/// Builds the enemy skill from a random subset of the combination's skills; the cut-in shows
	/// the listed character ids on army 1.
	/// </summary>
	protected LimitBreakObject ProcLimitBreakFromData(EnemySkillCombination skill){
		m_enemySkillTemp = new CharacterSkill ();
		List<string> skillList = new List<string> ();
		List<long> charaList = new List<long>();
		foreach (short idx in getRandomSkill(skill)) {
			CharacterSkill skill2 = getEnableSkill (idx);
			m_enemySkillTemp.combineWith (skill2);
			skillList.Add (CharaSkillData.charaSkill [(int)idx, 0]);
		}
		foreach (int v in skill.chara_id) {
			charaList.Add (v);
		}
		return CreateLimitBreakObjectInstance (charaList, skillList, 1);
	}

	protected List<short> getRandomSkill(EnemySkillCombination skill){
		// Takes getRandom(max - min) + min skills from a shuffle; with min 1, max 3 and a draw of
		// 1 this takes 2. A count larger than the list throws from GetRange.
		int setCount = GameParameter.getRandom (skill.max - skill.min) + skill.min;
		List<short> retlist = skill.skill_id;
		retlist = GameParameter.Shuffle (retlist);
		retlist = retlist.GetRange(0, setCount);
		return retlist;
	}

	/// <summary>
	/// The player's skill depends on ship status, leader status and the force.
	/// </summary>
	protected virtual CharacterSkill getEnableSkill (ActiveCharacter active, bool isLeader, CharacterSkill.ForceInfo info)
	{
		return CharacterSkill.getCharacterSkill (active.chara, active.unit.m_machine, active.unit.isShip (), isLeader, info);
	}

	/// <summary>
	/// Enemy skills are looked up by id alone, with no unit context.
	/// </summary>
	protected virtual CharacterSkill getEnableSkill (short id){
		return CharacterSkill.getSkill (id, null, null, false, false, null);
	}

	protected virtual SkillConbiAnimObjectV2 CreateSkillCombiAnim (BattleUnit ship)
	{
		SkillConbiAnimObjectV2.SkillCombiInfo info = new SkillConbiAnimObjectV2.SkillCombiInfo {
			m_skill = m_skillTemp,
			m_ship = ship
		};
		return new SkillConbiAnimObjectV2(info);
	}

	protected virtual void SetSkillViewer ()
	{
		m_battleInformation.setSkillViewer (m_skillTemp);
	}

	/// <summary>
	/// Ends a combination: army 0 resets the player's boost, skill, ids and overlay (cleared once
	/// its finish animation ends), army 1 resets the enemy's. Other values do nothing.
	/// </summary>
	protected void FinishLimitBreak (byte army = (byte)0)
	{
		switch (army) {
		case 0:
			m_unitManager.setAddLevel (0, 0, (byte)0);
			m_isSkill = false;
			m_skillTime = 0;
			m_skillTemp = new CharacterSkill ();
			m_skillDrawObject.finish (()=>{
				m_skillDrawObject = null;
			});
			m_unitManager.skilReset(0);
			m_skillCombinationIds.Clear ();
			break;
		case 1:
			m_unitManager.setAddLevel (0, 0, (byte)1);
			m_isEnemySkill = false;
			m_enemySkillTime = 0;
			m_enemySkillTemp = new CharacterSkill ();
			m_unitManager.skilReset(1);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Lists the units' characters whose active skill can be used now. Main pilots always qualify
	/// when active; sub pilots only when isSubOnly is true. Units without a machine or with unit id
	/// 0 are skipped, as are character ids 0 and 40000000.
	/// </summary>
	protected List< ActiveCharacter > getActiveSkillCharacter (List< BattleUnit > list, CharacterSkill.ForceInfo info)
	{
		List< ActiveCharacter > charaList = new List< ActiveCharacter > ();
		list.ForEach((x) => {
			if(x.m_machine == null || x.m_machine.m_unit.getID() == 0){
				return ;
			}
			long charaID = 0;
			if(x.m_machine.m_chara != null){
				charaID = x.m_machine.m_chara.getID();
				if(charaID != 0 && charaID != 40000000 && x.m_machine.m_chara.getSkill ().isActive (info, m_ground)){
					charaList.Add(new ActiveCharacter(x.m_machine.m_chara, x));
				}
			}

			if(x.m_machine.m_chara_sub1 != null){
				charaID = x.m_machine.m_chara_sub1.getID();
				if(charaID != 0 && charaID != 40000000 && x.m_machine.m_chara_sub1.isSubOnly() && x.m_machine.m_chara_sub1.getSkill ().isActive (info, m_ground)){
					charaList.Add(new ActiveCharacter(x.m_machine.m_chara_sub1, x));
				}
			}
			if(x.m_machine.m_chara_sub2 != null){
				charaID = x.m_machine.m_chara_sub2.getID();
				if(charaID != 0 && charaID != 40000000 && x.m_machine.m_chara_sub2.isSubOnly() && x.m_machine.m_chara_sub2.getSkill ().isActive (info, m_ground)){
					charaList.Add(new ActiveCharacter(x.m_machine.m_chara_sub2, x));
				}
			}
			if(x.m_machine.m_chara_sub3 != null){
				charaID = x.m_machine.m_chara_sub3.getID();
				if(charaID != 0 && charaID != 40000000 && x.m_machine.m_chara_sub3.isSubOnly() && x.m_machine.m_chara_sub3.getSkill ().isActive (info, m_ground)){
					charaList.Add(new ActiveCharacter(x.m_machine.m_chara_sub3, x));
				}
			}
		});
		return charaList;
	}

	public override bool isDrawGuide ()
	{
		return false;
	}
	
	/// <summary>
	/// Adds the player's combination bonuses that apply to an enemy unit, one per usable option
	/// part. It returns 0 unless the player's combination runs and the unit is on army 1.
	/// </summary>
	public static int GetEnemyCombiPower(BattleUnit unit)
	{
		if ( c_instance == null || ! isSkill(0) || unit == null || unit.getArmy() != 1) {
			return 0;
		}
		OpObject[] ops = unit.getOpObjects(false);
		CharacterSkill skill = c_instance.m_skillTemp;
		int ret = 0;
		for (int i = 0; i < ops.Length; ++i) {
			OpObject o = ops[i];
			if (skill.combi_s_add > 0 && o.isCombiShortAdd() && unit.CanUseAbility(i)) {
				ret += skill.combi_s_add;
			}
			if (skill.m_enemy_combi_s_multi > 0 && o.isCombiShortMulti() && unit.CanUseAbility(i)) {
				ret += skill.m_enemy_combi_s_multi;
			}
			if (skill.combi_m_add > 0 && o.isCombiMiddleAdd() && unit.CanUseAbility(i)) {
				ret += skill.combi_m_add;
			}
			if (skill.m_enemy_combi_m_multi > 0 && o.isCombiMiddleMulti() && unit.CanUseAbility(i)) {
				ret += skill.m_enemy_combi_m_multi;
			}
			if (skill.combi_l_add > 0 && o.isCombiLongAdd() && unit.CanUseAbility(i)) {
				ret += skill.combi_l_add;
			}
			if (skill.m_enemy_combi_l_multi > 0 && o.isCombiLongMulti() && unit.CanUseAbility(i)) {
				ret += skill.m_enemy_combi_l_multi;
			}
		}
		return ret;
	}

	/// <summary>
	/// Attack bonus from the combination of the unit's own army. Character-only bonuses need a main
	/// character, range bonuses follow the weapon type (looked up when type is 0), and aptitude and
	/// wake add more. A ship adds ship_battle but no combination range bonus.
	/// </summary>
	public static int getSkillPower (BattleUnit unit, byte element, short type)
	{
		if (c_instance == null) {
			return 0;
		}
		if (unit == null) {
			return 0;
		}
		if (element == 0) {
			unit.m_machine.m_unit.getWeaponCategory ();
		}
		// Type 0 means the unit's own weapon type; 9 and unknown types add no range bonus.
		if (type == 0) {
			type = unit.m_machine.m_unit.getWeaponType ();
		}
		int num = 0;
		bool machine = unit.m_machine.m_chara.getID () != 0;
		CharacterSkill skill = unit.getArmy() == 0 ? c_instance.m_skillTemp : c_instance.m_enemySkillTemp;
		if (machine) {
			num += skill.special;		//装備特殊
			num += skill.a_battle;		//全地形戦
			// Ground 1, 2 and 3 each add a different terrain bonus; 0 adds none.
			switch (c_instance.m_ground) {
			case 1:
				num += skill.s_battle;
				break;
			case 2:
				num += skill.g_battle;
				break;
			case 3:
				num += skill.w_battle;
				break;
			default:
				break;
			}
		}
		
		
		if (unit.isShip ()) {
			num += skill.ship_battle;
		}
		switch (type) {
		case 1:
			if (machine) {
				num += skill.c_power;
				num += skill.stemi_close;
				num += skill.add_sl_power;
			}
			// A suicide id adds the raid or ordinary value depending on the battle.
			if (unit.m_machine.m_unit.getSuicideID () > 0) {
				if (isRaidBossBattle ()) {
					num += skill.sq_close;
				} else {
					num += skill.sq_close_normal;
				}
			}
			if ( ! unit.isShip () ) {
				num += skill.combi_s_all;
				num += skill.ship_support_add;
			}
			break;
		case 2:
			if (machine) {
				num += skill.m_power;
				num += skill.stemi_middle;
				num += skill.add_ml_power;
			}
			if (unit.m_machine.m_unit.getSuicideID () > 0) {
				if (isRaidBossBattle ()) {
					num += skill.sq_middle;
				} else {
					num += skill.sq_middle_normal;
				}
			}
			if ( ! unit.isShip () ) {
				num += skill.combi_m_all;
				num += skill.ship_support_add;
			}
			break;
		case 3:
			if (machine) {
				num += skill.l_power;
				num += skill.stemi_fer;
				num += skill.add_ll_power;
			}
			if (unit.m_machine.m_unit.getSuicideID () > 0) {
				if (isRaidBossBattle ()) {
					num += skill.sq_fer;
				} else {
					num += skill.sq_fer_normal;
				}
			}
			if ( ! unit.isShip () ) {
				num += skill.combi_l_all;
				num += skill.ship_support_add;
			}
			break;
		case 9:
			break;
		default:
			break;
		}
		
		if (!unit.isShip()) {
			// Aptitude bits 8, 16 and 32 each add their own bonus.
			int apti = BattleMath.Aptitude [(int)unit.m_machine.getRightness ()];
			if ( (apti & 8) != 0 ) {
				num += skill.combi_space_sum;
			}
			if ( (apti & 16) != 0 ) {
				num += skill.combi_ground_sum;
			}
			if ( (apti & 32) != 0 ) {
				num += skill.combi_underwater_sum;
			}
			num += skill.combi_series_all;

		}
		if (unit.m_machine.m_unit.getNeedWake () > 0) {
			num += skill.wake_attack + skill.combi_wake_all;
		}
		
		// A wake value of 29 or less adds enormous.
		if (unit.m_machine.getWake (unit) <= 29) {
			num += skill.enormous;
		}
		return num;
	}

	public static int getSkillCritical(short type, BattleUnit unit, byte element)
	{
		type.GetType ();
		if ( c_instance == null ) {
			return 0;
		}
		// Critical bonus from the combination of the unit's army, by attack element.
		return CalculateCriticalHitAdd (unit.getArmy() == 0 ? c_instance.m_skillTemp : c_instance.m_enemySkillTemp, unit.m_machine.m_unit, element);
	}

	/// <summary>
	/// Starts from the common critical bonus and adds per element: 2 and 3 share the close-assist
	/// bonus, 4 and 5 share the shot bonus, and 6 adds the feeling bonus only for wake units.
	/// </summary>
	protected static int CalculateCriticalHitAdd (CharacterSkill skill, UnitObject unit, byte element)
	{
		// 共通追加値
		int value = skill.c_critical;
		switch (element) {
		case 1:
			value += skill.shock_cli_add;
			break;
		case 2:
			value += skill.close_assist_critical + skill.fight_cli_add;
			break;
		case 3:
			value += skill.close_assist_critical + skill.beam_fight_cli_add;
			break;
		case 4:
			value += skill.shot_cli_add + skill.bullet_cli_add;
			break;
		case 5:
			value += skill.shot_cli_add + skill.beam_cli_add;
			break;
		case 6:
			if (BattleUnit.HasExecuteWakeProcess (unit)) {
				value += skill.feeling_critical;
			}
			value += skill.special_beam_cli_add;
			break;
		case 7:
			value += skill.special_cli_add;
			break;
		default:
			break;
		}
		return value;
	}

	/// <summary>
	/// Defence bonus from the combination of the unit's army. The character part cannot go below
	/// minus the character's own defence.
	/// </summary>
	public static int getSkillDefense (BattleUnit unit)
	{
		if (c_instance == null) {
			return 0;
		}
		if (unit == null) {
			return 0;
		}
		CharacterSkill skill = unit.getArmy() == 0 ? c_instance.m_skillTemp : c_instance.m_enemySkillTemp;
		int num = 0;
		if (unit.m_machine.m_chara.getID () != 0) {
			// Starts at 0 and only goes down, so it keeps the most negative per-range defence
			// among the weapon's attributes, or 0 if none is negative.
			int minAttackType = 0;
			byte[] types = GameParameter.WeaponRangeSetting.getAttributeArray(unit.m_machine.m_unit.getWeaponType ());
			Array.ForEach (types, (v)=>{
				int value = 0;
				switch(v){
				case 1:
					value = skill.cc_defence;
					break;
				case 2:
					value = skill.cm_defence;
					break;
				case 3:
					value = skill.cf_defence;
					break;
				default:
					break;
				}
				if(minAttackType > value){
					minAttackType = value;
				}
			});

			// With character defence 40, a range value of -60, special 5 and defense 0, this gives
			// max(-40, -55) = -40.
			num = Common.MAX (-unit.m_machine.m_chara.getDefence (), minAttackType + skill.special + skill.defense);
		}
		if ( ! unit.isShip () ) {
			// Non-ship units add range, aptitude and series bonuses; ships add ship_defense
			// instead.
			short range = GameParameter.WeaponRangeSetting.getBaseAttribute (unit.m_machine.m_unit.getWeaponType ());
			switch (range) {
			case 1:
				num += skill.combi_def_s_all;
				break;
			case 2:
				num += skill.combi_def_m_all;
				break;
			case 3:
				num += skill.combi_def_l_all;
				break;
			default:
				break;
			}
			int apti = BattleMath.Aptitude [(int)unit.m_machine.getRightness ()];
			if ( (apti & 8) != 0 ) {
				num += skill.combi_def_space_sum;
			}
			if ( (apti & 16) != 0 ) {
				num += skill.combi_def_ground_sum;
			}
			if ( (apti & 32) != 0 ) {
				num += skill.combi_def_underwater_sum;
			}
			num += skill.combi_def_series_all;
		} else {
			num += skill.ship_defense;
		}
		if (unit.m_machine.m_unit.getNeedWake () > 0) {
			num += skill.combi_def_wake_all;
		}
		
		if (unit.m_machine.getWake (unit) <= 29) {
			num += skill.enormous;
		}
		num += skill.add_defence;
		return num;
	}

	/// <summary>
	/// Evasion bonus, built like getSkillDefense but without the floor or per-range minimum.
	/// </summary>
	public static int getSkillResponse (BattleUnit unit)
	{
		if (c_instance == null) {
			return 0;
		}
		if (unit == null) {
			return 0;
		}
		CharacterSkill skill = unit.getArmy() == 0 ? c_instance.m_skillTemp : c_instance.m_enemySkillTemp;
		int num = 0;
		if (unit.m_machine.m_chara.getID () != 0) {
			num += skill.special;			//装備特殊
			num += skill.response;			//全兵装回避
		}
		if ( ! unit.isShip () ) {
			short range = GameParameter.WeaponRangeSetting.getBaseAttribute (unit.m_machine.m_unit.getWeaponType ());
			switch (range) {
			case 1:
				num += skill.combi_def_s_all;
				break;
			case 2:
				num += skill.combi_def_m_all;
				break;
			case 3:
				num += skill.combi_def_l_all;
				break;
			default:
				break;
			}
			int apti = BattleMath.Aptitude [(int)unit.m_machine.getRightness ()];
			if ( (apti & 8) != 0 ) {
				num += skill.combi_def_space_sum;
			}
			if ( (apti & 16) != 0 ) {
				num += skill.combi_def_ground_sum;
			}
			if ( (apti & 32) != 0 ) {
				num += skill.combi_def_underwater_sum;
			}
			num += skill.combi_def_series_all;
		} else {
			num += skill.ship_response;
		}
		if (unit.m_machine.m_unit.getNeedWake () > 0) {
			num += skill.combi_def_wake_all;
		}

		if (unit.m_machine.getWake (unit) <= 29) {
			num += skill.enormous;
		}
		num += skill.add_response;
		return num;
	}

	/// <summary>
	/// Wake bonus: the character part needs a main character, and add_wake applies to every unit.
	/// </summary>
	public static int getSkillWake (BattleUnit unit)
	{
		if (c_instance == null) {
			return 0;
		}
		if (unit == null) {
			return 0;
		}
		CharacterSkill skill = unit.getArmy() == 0 ? c_instance.m_skillTemp : c_instance.m_enemySkillTemp;
		int num = 0;
		if (unit.m_machine.m_chara.getID () != 0) {
			num += skill.special;			//装備特殊
			num += skill.wake;
		}
		num += skill.add_wake;
		return num;
	}

	/// <summary>
	/// The player's ship bonus, whatever the unit.
	/// </summary>
	public static int getSkillShip ()
	{
		if (c_instance == null) {
			return 0;
		}
		return c_instance.m_skillTemp.ship;
	}

	/// <summary>
	/// Hit bonus; a type or element of 0 is filled from the weapon, but only element changes the
	/// result.
	/// </summary>
	public static int getSkillShotAddParam (BattleUnit unit, byte type, byte element)
	{
		if (c_instance == null) {
			return 0;
		}
		UnitObject unitObj = unit.m_machine.m_unit;
		if (type == 0)
		{
			type = GameParameter.WeaponRangeSetting.getBaseAttribute(unitObj.getWeaponType ());
		}
		if (element == 0)
		{
			element = GameParameter.AttributeSetting.getBaseAttribute(unitObj.getWeaponCategory());
		}

		CharacterSkill skill = unit.getArmy() == 0 ? c_instance.m_skillTemp : c_instance.m_enemySkillTemp;
		return CalculateSkillHitAdd (skill, unitObj, element);
	}

	/// <summary>
	/// Starts from all_hit_add and adds per element, following the same grouping as the critical
	/// helper.
	/// </summary>
	protected static int CalculateSkillHitAdd (CharacterSkill skill, UnitObject unit, byte element)
	{
		int value = skill.all_hit_add;
		switch (element) {
		case 1:
			value += skill.shock_hit_add;
			break;
		case 2:
			value += skill.close_assist_hit + skill.fight_hit_add;
			break;
		case 3:
			value += skill.close_assist_hit + skill.beam_fight_hit_add;
			break;
		case 4:
			value += skill.shot_hit_add + skill.bullet_hit_add;
			break;
		case 5:
			value += skill.shot_hit_add + skill.beam_hit_add;
			break;
		case 6:
			if (BattleUnit.HasExecuteWakeProcess (unit)) {
				value += skill.feeling_hit;
			}
			value += skill.special_beam_hit_add;
			break;
		case 7:
			value += skill.special_hit_add;
			break;
		default:
			break;
		}
		return value;
	}

	/// <summary>
	/// HP recovery from the combination of the given army, passed to skillRepair.
	/// </summary>
	public static float getSkillHp (byte army = (byte)0)
	{
		if (c_instance == null) {
			return 0f;
		}
		if (army == 0) {
			return c_instance.m_skillTemp.hp;
		} else {
			return c_instance.m_enemySkillTemp.hp;
		}
	}

	public static int getDefShock (byte army)
	{
		if (c_instance == null) {
			return 0;
		}
		if (army == 0) {
			return c_instance.m_skillTemp.def_shock;
		} else {
			return c_instance.m_enemySkillTemp.def_shock;
		}
	}

	/// <summary>
	/// Extra unit levels. full_boost is clamped to 0..8 and always read from the player's skill,
	/// then each range in the weapon's attributes adds its boost clamped to 0..10. Full 3 plus a
	/// close boost of 12 gives 13, and the maximum is 38.
	/// </summary>
	public static int getAddUnitLv (BattleUnit unit)
	{
		if (c_instance == null || unit == null) {
			return 0;
		}
		int lev = Common.CLAMP (8, 0, (int)c_instance.m_skillTemp.full_boost);
		byte[] types = GameParameter.WeaponRangeSetting.getAttributeArray (unit.m_machine.m_unit.getWeaponType ());
		bool close = Array.Exists (types, (v)=>{
			return v == 1;
		});
		bool middle = Array.Exists (types, (v)=>{
			return v == 2;
		});
		bool fer = Array.Exists (types, (v)=>{
			return v == 3;
		});
		CharacterSkill skill = unit.getArmy() == 0 ? c_instance.m_skillTemp : c_instance.m_enemySkillTemp;
		if (close) {
			lev += Common.CLAMP (10, 0, (int)skill.s_boost);
		}
		if (middle) {
			lev += Common.CLAMP (10, 0, (int)skill.m_boost);
		}
		if (fer) {
			lev += Common.CLAMP (10, 0, (int)skill.l_boost);
		}
		return lev;
	}

	/// <summary>
	/// Extra character levels, 0..20. Characters at their limit-break level cap use chara_boost,
	/// the rest chara_boost_normal.
	/// </summary>
	public static int addCharaLv (CharaObject chara, byte army = (byte)0)
	{
		if (c_instance == null) {
			return 0;
		}
		CharacterSkill skill = army == 0 ? c_instance.m_skillTemp : c_instance.m_enemySkillTemp;
		if (chara.getLevel () >= GameParameter.getLimitLevel (chara.getRarity (), GameParameter.getLimitBreakMax (chara.getRarity (), 0))) {
			return Common.CLAMP (20, 0, (int)skill.chara_boost);
		} else {
			return Common.CLAMP (20, 0, (int)skill.chara_boost_normal);
		}
	}

	/// <summary>
	/// Explosion rate in percent: 100 minus the reduction for the weapon's range, so 100 with no
	/// skill running.
	/// </summary>
	public static int getExplosionRate (short type, byte army = (byte)0)
	{
		if (c_instance == null) {
			return 100;
		}
		int num = 100;
		byte weaponRange = GameParameter.WeaponRangeSetting.getBaseAttribute (type);
		CharacterSkill skill = army == 0 ? c_instance.m_skillTemp : c_instance.m_enemySkillTemp;
		switch (weaponRange) {
		case 1:
			num -= skill.explosion_down_s;
			break;
		case 2:
			num -= skill.explosion_down_m;
			break;
		case 3:
			num -= skill.explosion_down_l;
			break;
		default:
			break;
		}
		return num;
	}

	//発動率ここで判定
	public static bool isLuckySkill (byte army = (byte)0)
	{
		// Rolls getRandum(100) against luck: 30 luck triggers when the roll is under 30.
		if (c_instance == null) {
			return false;
		}
		int num = GameParameter.getRandum (100);
		return num < (army == 0 ? c_instance.m_skillTemp.luck : c_instance.m_enemySkillTemp.luck);
	}

	/// <summary>
	/// Range 1, 2 or 3 selects the lucky-hit chance; other types never hit.
	/// </summary>
	public static bool isLuckyHit (short type, byte army = (byte)0)
	{
		if (c_instance == null) {
			return false;
		}
		CharacterSkill skill = army == 0 ? c_instance.m_skillTemp : c_instance.m_enemySkillTemp;
		short a = 0;
		switch (type) {
		case 1:
			a = skill.luck_hit_s;
			break;
		case 2:
			a = skill.luck_hit_m;
			break;
		case 3:
			a = skill.luck_hit_l;
			break;
		default:
			break;
		}
		int num = GameParameter.getRandom (100);
		return a > num;
	}

	public static int getThreeWayAddAttack (BattleUnit att, BattleUnit def)
	{
		att.GetType ();
		def.GetType ();
		if (c_instance == null) {
			return 0;
		}
		//なし
		return 0;
	}

	//確率判定
	public static bool getSkillAllRange ()
	{
		if (c_instance == null) {
			return false;
		}
		// Rolls against allRange; only the player's skill applies.
		return c_instance.m_skillTemp.allRange > GameParameter.getRandum (100);
	}
	/// <summary>
	/// Needs a live scene; army 0 asks about the player's combination, anything else about the
	/// enemy's.
	/// </summary>
	public static bool isSkill (byte army = (byte)0)
	{
		if (army == 0) {
			return c_instance.m_isSkill;
		} else {
			return c_instance.m_isEnemySkill;
		}
	}

	public static bool isSp ()
	{
		return c_instance.m_isSp;
	}

	public static bool isSpTimeStopCheck ()
	{
		return c_instance.m_isSpTimeStop;
	}
	/// <summary>
	/// Needs a live scene; it checks the unit id against those in the player's combination.
	/// </summary>
	public static bool IsSkillCombination(short id){
		foreach (short n in c_instance.m_skillCombinationIds) {
			if (n == id) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 3way 加算、乗算考慮ダメージ値
	/// </summary>
	/// <returns>The skill damega.</returns>
	/// <param name="a">攻撃側</param>
	/// <param name="d">防御側</param>
	/// <param name="type1">A.Type.</param>
	/// <param name="type2">D.Type.</param>
	public static float getSKillDamegaePar (BattleUnit a, BattleUnit d,
	                                           byte type1, byte type2)
	{
		// Returns 0 without a scene. Otherwise the result is at least 1.0.
		if (c_instance == null) {
			return 0f;
		}

		short add = 100;

		//有利不利によって変わる
		if ((type1 == 1 && type2 == 3) ||
			(type1 == 2 && type2 == 1) ||
			(type1 == 3 && type2 == 2)) {
			// Advantage runs 1 over 3, 2 over 1 and 3 over 2; then the attacker's three_way and
			// the defender's three_way_dis are added to 100. For example, 100 + 20 - 10 gives 1.1,
			// and any disadvantage still returns 1.0.
			add = (short)((ParShort)add + (a.m_army == 0 ? c_instance.m_skillTemp.three_way : c_instance.m_enemySkillTemp.three_way));
			add = (short)((ParShort)add + (d.m_army == 0 ? c_instance.m_skillTemp.three_way_dis : c_instance.m_enemySkillTemp.three_way_dis));
		} 
		
		return Mathf.Clamp (add / 100.0f, 1, float.MaxValue);
	}

	/// <summary>
	/// Reduces damage by the guards of the target's army; the range comes from the target's own
	/// weapon.
	/// </summary>
	public static double getSkillDamage (double dmg, BattleUnit target, short type, byte elem)
	{
		type.GetType ();

		if (c_instance == null) {
			return dmg;
		}
		return CalculateSkillDamage (dmg, target.getArmy () == 0 ? c_instance.m_skillTemp : c_instance.m_enemySkillTemp, GameParameter.WeaponRangeSetting.getBaseAttribute (target.m_machine.m_unit.getWeaponType ()), elem);
	}

	protected static double CalculateSkillDamage (double damage, CharacterSkill skill, byte selfType, byte element)
	{
		// Each guard is a percentage taken in turn. For example, 1000 with full 10, category 20
		// and element 10 becomes 900, 720 and 648.
		damage = damage * (100 - skill.full_guard) * 0.01;
		// A range outside 1..3 or an element outside 1..7 gets only the full guard.
		if (selfType < 1 || 3 < selfType ||
		    element < ATTACK_SHOCK || ATTACK_SPECIAL < element) {
			return damage;
		}

		short[] ary1 = new short[] { 
			skill.s_all_category_guard,
			skill.m_all_category_guard,
			skill.l_all_category_guard };
		damage = damage * (100 - ary1 [selfType - 1]) * 0.01;

		short[] ary2 = new short[] {
			skill.all_range_shock_guard,
			skill.all_range_fight_guard,
			skill.all_range_beam_fight_guard,
			skill.all_range_bullet_guard,
			skill.all_range_beam_guard,
			skill.all_range_special_beam_guard,
			skill.all_range_special_guard };
		damage = damage * (100 - ary2 [element - ATTACK_SHOCK]) * 0.01;

		short[,] ary3 = new short[,] {
			{ skill.s_shock_guard, skill.m_shock_guard, skill.l_shock_guard },
			{ skill.s_fight_guard, skill.m_fight_guard, skill.l_fight_guard },
			{ skill.s_beam_fight_guard, skill.m_beam_fight_guard, skill.l_beam_fight_guard },
			{ skill.s_bullet_guard, skill.m_bullet_guard, skill.l_bullet_guard },
			{ skill.s_beam_guard, skill.m_beam_guard, skill.l_beam_guard },
			{ skill.s_special_beam_guard, skill.m_special_beam_guard, skill.l_special_beam_guard },
			{ skill.s_special_guard, skill.m_special_guard, skill.l_special_guard } };
		// The last reduction uses the element-by-range table.
		return damage * (100 - ary3 [element - ATTACK_SHOCK, selfType - 1]) * 0.01;
	}

	/// <summary>
	/// Uses one continue, ends the player's combination, adds time, clears battle objects, revives
	/// the units, refills the gauge and returns to normal play.
	/// </summary>
	public void continueFunc (int time)
	{
		--m_conCount;

		//スキルが起動中だったら止める
		if(m_isSkill){
			FinishLimitBreak ();
		}
		addTime (time);
		m_objManager.clear ();
		m_unitManager.continueFunc ();
		m_skillTime = 0;

		m_gauge = 300;
		m_spAttackInformation.continueCount ();

		m_continue = null;

		state = GAME_MODE_NORMAL;
	}

	/// <summary>
	/// Same as continueFunc except that no continue is taken.
	/// </summary>
	public void debugContinueFunc(int time)
	{
		//スキルが起動中だったら止める
		if(m_isSkill){
			FinishLimitBreak ();
		}
		addTime (time);
		m_objManager.clear ();
		m_unitManager.continueFunc ();
		m_skillTime = 0;

		m_gauge = 300;
		m_spAttackInformation.continueCount ();
		
		m_continue = null;

		state = GAME_MODE_NORMAL;
	}


	public BattleUnit getPlayerShip ()
	{
		return m_unitManager.getArrys (0).Find ((v)=>{
			return v.isShip ();
		});
	}

	public ObjectManager getBattleobjectManagaer ()
	{
		return m_objManager;
	}

	/// <summary>
	/// Records a pickup and points its animation at the counter for its type. When the animation
	/// callback runs, the counter goes up by one; other types are recorded but counted nowhere.
	/// </summary>
	public void addGetContainer (ContainerObject c, ContainerAnimeObject anim)
	{
		m_conAdd.Add (c);
		List<ContainerObject.TYPE> list = new List<ContainerObject.TYPE> {
			ContainerObject.TYPE.SILVER,
			ContainerObject.TYPE.GOLD,
			ContainerObject.TYPE.HARO,
			ContainerObject.TYPE.HARORAINBOW
		};
		int idx = list.FindIndex((v)=>{
			return v == c.m_type;
		});
		if (idx != -1) {
			anim.m_callback = ()=>{
				m_conNum [idx]++;
			};
			anim.setpos = m_con[idx].m_pos.x;
			anim.setposy = m_con[idx].m_pos.y;
		}
		m_conGet.Add (anim);
	}

	/// <summary>
	/// Counter position for a type, or the origin for other types.
	/// </summary>
	public Vector3 getContainerPos (ContainerObject c)
	{
		switch (c.m_type) {
		case ContainerObject.TYPE.SILVER:
			return m_con [0].m_pos;
		case ContainerObject.TYPE.GOLD:
			return m_con [1].m_pos;
		case ContainerObject.TYPE.HARO:
			return m_con [2].m_pos;
		case ContainerObject.TYPE.HARORAINBOW:
			return m_con [3].m_pos;
		default:
			break;
		}
		return new Vector3 (0, 0, 0);
	}

	/// <summary>
	/// Offers no continue in raid battles or when none are left; otherwise the offer is built from
	/// money, continue items and each collected container type.
	/// </summary>
	public virtual BattleContinue createContinue (BattleContinue.ContinueCallback call)
	{
		if (m_paramTemp.type == NextParam.BATTLE_STAGE_TYPE.Raid_Boss || m_conCount == 0) {
			return null;
		}
		int sliverNum = PsUtility.Count (m_conAdd, (v) => {
			return v.m_type == ContainerObject.TYPE.SILVER;
		}, 0, int.MaxValue);
		int goldNum = PsUtility.Count (m_conAdd, (v) => {
			return v.m_type == ContainerObject.TYPE.GOLD;
		}, 0, int.MaxValue);
		int haroNum = PsUtility.Count (m_conAdd, (v) => {
			return v.m_type == ContainerObject.TYPE.HARO;
		}, 0, int.MaxValue);
		int harorainbowNum = PsUtility.Count (m_conAdd, (v) => {
			return v.m_type == ContainerObject.TYPE.HARORAINBOW;
		}, 0, int.MaxValue);

		return BattleContinue.createObject (
			call,
			this,
			GlobalDatas.m_userdata.m_money,
			GlobalDatas.m_userdata.getContinueItemNum (),
			sliverNum,
			goldNum,
			haroNum,
			harorainbowNum,
			m_conCount
		);
	}

	public string getStageID ()
	{
		return m_paramTemp != null ? m_paramTemp.m_stage.id : string.Empty;
	}

	/// <summary>
	/// At 4x speed the spreading interval is 0, so checkSpreadOut runs every step.
	/// </summary>
	public float getTimeSpreadOut ()
	{
		return (m_gameSpeedMax == 4) && (m_gameSpeed == 4)? 0 : 1;
	}

	/// <summary>
	/// Containers are picked up automatically at 4x speed or when item bit 2 is set.
	/// </summary>
	public static bool isAutoGet ()
	{
		return (c_instance != null) && (((c_instance.m_gameSpeedMax == 4) && (c_instance.m_gameSpeed == 4)) || ((c_instance.m_containerItemFlag & 2) != 0));
	}

	/// <summary>
	/// Without a scene this returns a new empty list, not null.
	/// </summary>
	public static List<ContainerObject> getContainers(){
		if(c_instance == null){
			return new List<ContainerObject>();
		}
		return c_instance.m_conGetDisplay;
	}

	public static SpriteAnimeObject getBattleAnim(){
		if(c_instance == null){
			return null;
		}
		return c_instance.m_unitIconAnim;
	}
}
