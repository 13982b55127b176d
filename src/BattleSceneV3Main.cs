/*
 * Runs one V3 battle on top of BattleScene, and the constructor points each shared base manager
 * field at the same V3 object that the typed V3 field holds. init calls loadFunc, which loads the
 * databases, registers units by camp and starts the opening events; after that, main is called
 * each frame. While the pause dialog or the continue screen is open, main runs nothing else;
 * otherwise it runs main_func one or more times, which drives events, the cut-in, timers, gauge,
 * units, containers and the win or lose checks. winFunc and loseFunc only change state, and a
 * later pass calls nextScene, which writes BattleData_V3 and queues the network threads.
 * WeaponTriggerStatus and the reinforcement counters are static, so the constructor resets them
 * for each new battle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IRes;
using IRes.Math;
using ZenleVo;
using ZenleVo.Text;
using UnityEngine.SceneManagement;
using static PrilaLio.GameConnectProt;
using Vector2 = IRes.Math.Vector2;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// V3の戦闘. BattleSceneの進行(時間、ゲージ、スキルコンビ、勝敗)をV3のユニット管理、イベント、UIで回す.
/// 配置はBattleData_V3の配置データ、部隊はGlobalDatas_V3の編成から作り、終わればBattleData_V3に結果を書いてリザルトへ移る.
/// </summary>
public class BattleSceneV3Main : BattleScene
{
	/// <summary>
	/// エースの武装ボタンの状態. NONE(押せる)→TRIGGER_ON(押した)→FIRE(発射中)→RELOAD(冷却)→READY(冷却終わり)→NONE.
	/// </summary>
	public enum WEAPONTRIGGERSTATUS
	{
		NONE,
		TRIGGER_ON,
		FIRE,
		RELOAD,
		READY,
	}

	/// <summary>
	/// One entry per weapon button, static and shared. main_func turns READY back into NONE only
	/// while the state is GAME_MODE_NORMAL.
	/// </summary>
	public static WEAPONTRIGGERSTATUS[] WeaponTriggerStatus = new WEAPONTRIGGERSTATUS[3];

	//コンテナのドロップ率にかける倍率
	public static int container_drop_base_rate = 1;

	//出現した増援の数と増援の総数
	public static int ReinforcementCount;
	/// <summary>
	/// Set in loadFunc to the number of distinct reinforcement camp values, not the number of
	/// reinforcement units.
	/// </summary>
	public static int ReinforcementCountMax;

	//部隊の数(A〜C)
	protected const int FORCE_NUM = 3;

	//コンティニューできる回数(V3のステージには制限が無い)
	public const short CONTINUE_LIMIT = DEFAULT_CONTINUE_NUM;

	/// <summary>
	/// Can be null, and every use except closePause checks for it; closePause is reached only
	/// through the pause branch, which needs battleUI.
	/// </summary>
	public BattleUIV3 battleUI;
	public Command_mission com_mis = new Command_mission();

	protected UnitManagerV3 m_unitManagerV3;
	protected EventManagerV3 m_eventManagerV3;
	protected ScriptManagerV3 m_scriptManagerV3;
	protected GuideMessageV3 m_guideMsgV3;
	protected AddTimeObjectV3 m_addTimeAnimV3;
	protected BattleControlObjectV3 m_controlV3;
	protected BattleInformationV3 m_battleInformationV3;
	protected SpAttackInformationV3 m_spAttackInformationV3;
	protected SpAttackPopupV3 m_spAttackPopupPrefab;
	protected BattleContinueV3 m_continueV3;
	protected BattlePauseDialogV3 m_pauseDialog;
	protected List<ContainerObjectV3> m_containerV3 = new List<ContainerObjectV3>();
	protected List<ContainerAnimeObjectV3> m_containerGetV3 = new List<ContainerAnimeObjectV3>();
	/// <summary>
	/// Holds the ContainerDropUnitID of each dropped container in drop order; nextScene sends it
	/// with its count cast to byte.
	/// </summary>
	protected List<string> m_dropTrophyPosId = new List<string>();

	public BattleSceneV3Main(MenuScene manager, BattleUIV3 ui, SpAttackPopupV3 spAttackPopup, BattleScene.NextParam param)
		: base(manager, param)
	{
		battleUI = ui;
		m_spAttackPopupPrefab = spAttackPopup;
		// The chained assignment makes the base class code and the V3 code work on the same
		// manager instance; the next four lines do the same.
		m_unitManager = m_unitManagerV3 = new UnitManagerV3();
		m_eventManager = m_eventManagerV3 = new EventManagerV3();
		m_guideMsg = m_guideMsgV3 = new GuideMessageV3();
		m_addTimeAnim = m_addTimeAnimV3 = new AddTimeObjectV3();
		m_control = m_controlV3 = new BattleControlObjectV3();
		for (int i = 0; i < WeaponTriggerStatus.Length; ++i)
		{
			WeaponTriggerStatus[i] = WEAPONTRIGGERSTATUS.NONE;
		}
		ReinforcementCount = 0;
		ReinforcementCountMax = 0;
		BattleCheckerV3.init();
	}

	/// <summary>
	/// 戦闘中のスキルコンビ(スキル一覧に出す).
	/// </summary>
	public CharacterSkill SKILL_TEMP
	{
		get { return m_skillTemp; }
	}

	/// <summary>
	/// V3の配置データをV2の形に直す. pos_idにはユニットの番号(appli_pos_id)を入れる.
	/// </summary>
	public static battle_base_param convertParam(v3_battle_base_param v)
	{
		battle_base_param p = new battle_base_param();
		// pos_id takes the appli_pos_id string, which addPlayerUnit later parses into the force
		// and slot.
		p.pos_id = v.appli_pos_id;
		p.camp = v.camp;
		p.reinforcement = v.reinforcement;
		p.arg1 = v.arg1;
		p.arg2 = v.arg2;
		p.pos_x = v.pos_x;
		p.pos_y = v.pos_y;
		p.way = v.way;
		p.aggress = v.aggress;
		// An unparsable id becomes 0 instead of throwing; the option part and character ids below
		// work the same way.
		p.unit_id = PsText.TryParseLong(v.unit_id, 0);
		p.unit_level = v.unit_level;
		p.option_part_id = (int)PsText.TryParseLong(v.option_part_id, 0);
		p.character_id = PsText.TryParseLong(v.character_id, 0);
		p.character_level = v.character_level;
		p.enemy_wait_time = v.enemy_wait_time;
		p.enemy_follow_target = v.enemy_follow_target;
		p.friendly_appli_pos_id = v.friendly_appli_pos_id;
		p.container_appearance_rate = v.trophy_appearance_rate;
		return p;
	}

	public override void init()
	{
		LocalSaveData.Menustate = LocalSaveData.MenuState.NOCHECK;
		m_forceOffset = GlobalDatas_V3.m_userdata.m_force_leader;
		// loadFunc fills the unit manager, so the SpAttackInformationV3 below is built after the
		// units are registered.
		loadFunc();
		m_spAttackInformationV3 = new SpAttackInformationV3(m_unitManagerV3);
		m_controlV3.create(new Vector3(0, 410, 0));
	}

	public override void loadFunc()
	{
		// Paired with ContainerObjectV3.deleteDB in popFunc.
		ContainerObjectV3.loadDB();
		m_clearFlag = false;
		initCommonUI();

		m_unitManagerV3.initialize(m_objManager);
		m_eventManagerV3.init();
		// The unit manager and the event manager get references to each other before any unit or
		// event is added.
		m_unitManagerV3.m_eventManager = m_eventManagerV3;
		m_eventManagerV3.setUnitManager(m_unitManagerV3);

		stage_info_base_param stage = m_paramTemp.m_stage;
		ThreeWayInformation.Settings settings = new ThreeWayInformation.Settings();
		settings.m_type = (ThreeWayInformation.RangeTypes)stage.three_way_type;
		settings.m_atkMax = stage.max_attack_power;
		settings.m_hitMax = stage.max_dexterity;
		settings.m_atkMin = stage.normal_attack_power;
		settings.m_hitMin = stage.normal_dexterity;
		BattleGameParam.loadData(BattleGameParam.LOAD_TYPE.NormalQuest, settings);
		BattleMath.loadUnitRarityDataBase();
		BlowObject.loadDatabase(GameResourcesRoot.DATA_BASE_PATH + "raid_boss_blow.bytes");

		com_mis.set_command();

		//=================
		//ユニットの登録
		//=================
		List<int> reinforcement = new List<int>();
		foreach (List<battle_base_param> group in m_paramTemp.m_battleInfo)
		{
			// An empty group is skipped because the camp is read from its first element only.
			if (group.Count == 0)
			{
				continue;
			}
			// byte.Parse throws when the camp string is not a number from 0 to 255.
			byte camp = byte.Parse(group[0].camp);
			switch (camp)
			{
			case 0:
			case 1:
				// 自軍: 番号は部隊ごとに8つ(1が母艦、2〜7がユニット、8がエース)
				group.ForEach(v => addPlayerUnit(v));
				break;
			case 30:
				// 味方NPC
				group.ForEach(v => {
					m_unitManagerV3.addUnit(MachineParameter_V3.createObjectNormal(v.unit_id, v.unit_level, false, v.character_id, v.character_level,
						0, 0, 0, v.option_part_id, GameParameter.UNIT_TYPE.NORMAL_UNIT, 10, 10), v, (byte)0);
				});
				break;
			// Initial enemies are also pushed into the time enemy flags, which breakUnit checks
			// before counting a kill.
			case 10:
				// 初期配置の敵
				group.ForEach(v => {
					m_unitManagerV3.addUnit(v, 1, 0, 0);
					m_unitManagerV3.timeEnemyFlag_Push(v.pos_id);
				});
				break;
			// Every camp number not handled above is treated as a reinforcement wave. For example,
			// groups with camps 20, 20 and 21 give ReinforcementCountMax 2.
			default:
				// 増援の敵
				if (!reinforcement.Contains(camp))
				{
					reinforcement.Add(camp);
				}
				group.ForEach(v => {
					m_eventManagerV3.setEventObject(EventObjectV3.createObject(v, 0, 0));
					m_unitManagerV3.timeEnemyFlag_Push(v.pos_id);
				});
				break;
			}
		}
		ReinforcementCountMax = reinforcement.Count;

		{
			BattleUnit ship = getPlayerShip();
			if (ship != null)
			{
				m_unitManagerV3.setCameraTargetForV3(ship, false);
			}
		}

		// The script file is chosen by stage id (s plus id plus .csv), and its map image name
		// decides the background.
		m_scriptManager = m_scriptManagerV3 = new ScriptManagerV3(GameResourcesRoot.MAP_PATH + "script/s" + stage.id + ".csv", m_paramTemp.eventSkip);
		bg_name = GameResourcesRoot.MAP_PATH + m_scriptManagerV3.m_mapImage + ".png";
		// If the map image is not in the archive, the battle falls back to 001.png.
		if (!FileLoader.isFileInArchive(bg_name))
		{
			bg_name = GameResourcesRoot.MAP_PATH + "001.png";
		}
		m_eventSkipMode = m_paramTemp.eventSkip;

		m_battleInformationV3 = BattleInformationV3.createObject(
			m_scriptManagerV3.win_text != null ? m_scriptManagerV3.win_text : "敵の全滅",
			m_scriptManagerV3.lose_text != null ? m_scriptManagerV3.lose_text : "母艦の撃沈",
			"なし");
		m_battleInformationV3.get_command_obj(com_mis);
		m_eventManagerV3.setEventObject((EventManager.EventObjectInterface)m_battleInformationV3);

		string startVoice = getCharacterVoice(DataBaseVoice.Type.START);
		BattleUnit leader = getPlayerShip();
		Vector3 startPos = leader != null ? new Vector3(leader.m_pos.x, leader.m_pos.y, 0) : Vector3.zero;
		m_eventManagerV3.setEventObject((EventManager.EventObjectInterface)GameStartEventV3.createObject(EventTrigger.createObject(null, m_eventManagerV3), startVoice, startPos));
		m_eventManagerV3.setEventObject((EventManager.EventObjectInterface)ScriptEventObjectV3.createObject(m_scriptManagerV3, "game_start", m_unitManagerV3, 5000));

		m_startTime = DateTime.Now;
		m_ground = stage.location;
		state = GAME_MODE_NORMAL;
		IResSceneManager.m_loadingEnable = false;

		m_unitManagerV3.update();
		m_unitManagerV3.updateUnitAnimetion();

		// time is the remaining time in seconds, and main_func lowers it by one each second.
		// m_questTime keeps the starting value so nextScene can work out the elapsed time.
		time = Common.CLAMP(120, 0, m_scriptManagerV3.game_time);
		m_moveUnitBaseTime = time;
		m_questTime = time;
		updateTimeAnim();

		checkSkillCombiActive();
		m_unitManagerV3.subSkillCheck();

		// The UI is initialized and enabled only when an ace unit exists.
		if (battleUI != null)
		{
			BattleUnitV3 ace = getAceUnit();
			if (ace != null)
			{
				battleUI.Initialize(m_unitManagerV3, ace);
				battleUI.IsEnable = true;
			}
		}
	}

	/// <summary>
	/// 自軍のユニットを置く. 番号から部隊(0〜2)と枠(母艦6、ユニット0〜5、エース7)を決める.
	/// </summary>
	protected void addPlayerUnit(battle_base_param p)
	{
		int id = (int)PsText.TryParseLong(p.pos_id, 0);
		// For example, with UNIT_PARTY_NUM at 8, id 10 gives force (10-1)/8 = 1 and slot 9%8 = 1,
		// so forceIndex is 0. Slot 0 maps to the ship and slot 7 maps to the leader.
		int force = (id - 1) / UNIT_PARTY_NUM;
		int slot = (id - 1) % UNIT_PARTY_NUM;
		// id 0 would give force 0, because C# integer division truncates toward zero, so
		// non-positive ids must be rejected explicitly. Forces past FORCE_NUM or past the user's
		// formation count are skipped.
		if (id <= 0 || force >= FORCE_NUM || force >= GlobalDatas_V3.m_userdata.m_force.Count)
		{
			return;
		}
		int forceIndex = (slot == 0) ? UserDef_V3.ForceSeqIndexShip : (slot == UNIT_PARTY_NUM - 1) ? UserDef_V3.ForceSeqIndexLeader : slot - 1;
		MachineParameter_V3 machine = MachineParameter_V3.createObject(forceIndex, force);
		// If no machine can be built for the slot, no unit is placed.
		if (machine == null)
		{
			return;
		}
		m_unitManagerV3.addUnit(machine, p, (byte)0);
	}

	/// <summary>
	/// 自軍のエース(番号8,16,24)の中で最初のもの.
	/// </summary>
	protected BattleUnitV3 getAceUnit()
	{
		// Walks the army 0 list in order and returns the first ace it finds, or null.
		foreach (BattleUnit u in m_unitManagerV3.getArrys(0))
		{
			BattleUnitV3 v3 = u as BattleUnitV3;
			if (v3 != null && v3.m_IsAceUnit)
			{
				return v3;
			}
		}
		return null;
	}

	public bool IsAliveAceUnit()
	{
		BattleUnitV3 ace = getAceUnit();
		return ace != null && ace.isAlive();
	}

	/// <summary>
	/// エースのアビリティを有効にするか. エースが落ちたら切れる. 有効になるのは機体を作ったときだけ.
	/// </summary>
	public void SetUnitAbility(bool flag)
	{
		// Passing true does nothing. Passing false resets the ability of every ace in army 0, not
		// only the first one.
		if (flag)
		{
			return;
		}
		foreach (BattleUnit u in m_unitManagerV3.getArrys(0))
		{
			BattleUnitV3 v3 = u as BattleUnitV3;
			if (v3 != null && v3.m_IsAceUnit)
			{
				v3.MachineV3.m_unitAblity.ResetAblity();
			}
		}
	}

	/// <summary>
	/// 戦闘が続いている(勝敗もカットインも無い)か.
	/// </summary>
	public bool checkGameModePlaying()
	{
		return state == GAME_MODE_NORMAL;
	}

	public void SkillPageSwap(int page)
	{
		// Does nothing unless the current skill draw object is the V3 type.
		SkillConbiAnimObjectV3 anim = m_skillDrawObject as SkillConbiAnimObjectV3;
		if (anim != null)
		{
			anim.PageSwapTrigger(page);
		}
	}

	/// <summary>
	/// 必殺攻撃の選択を開く. 撃てる機体を選ぶと、その機体が必殺攻撃を始める.
	/// </summary>
	public void OpenSpAttack()
	{
		// Opens only during normal play, when a popup prefab is set and at least one special
		// attack bullet remains.
		if (state != GAME_MODE_NORMAL || m_spAttackPopupPrefab == null || !m_spAttackInformationV3.HasBullet())
		{
			return;
		}
		SpAttackPopupV3 popup = UnityEngine.Object.Instantiate(m_spAttackPopupPrefab);
		if (battleUI != null)
		{
			// With worldPositionStays set to false, the popup keeps its local layout under the UI.
			popup.transform.SetParent(battleUI.transform, false);
		}
		// The bullet is consumed and m_isSp is set only when procUseSpAttack succeeds. The popup
		// closes whether or not it succeeds.
		popup.Appear(m_spAttackInformationV3, m_unitManagerV3, data => {
			if (m_spAttackInformationV3.procUseSpAttack(data.unit, m_unitManagerV3.getArrys(1), data.index))
			{
				data.bulletCount--;
				m_isSp = true;
			}
			popup.Disappear();
		});
	}

	public static int getSkillPower(BattleUnit unit)
	{
		return BattleScene.getSkillPower(unit, 0, 0);
	}

	/// <summary>
	/// 撃破の処理. ゲージと撃破数はBattleSceneと同じで、ゲージの上がりはV3のアビリティで決まる.
	/// 撃破した敵でミッションの達成を調べる.
	/// </summary>
	public static new void breakUnit(BattleUnit unit, BattleUnit target)
	{
		// A static entry point: it acts only when the current scene instance is a
		// BattleSceneV3Main.
		BattleSceneV3Main main = c_instance as BattleSceneV3Main;
		if (main == null)
		{
			return;
		}
		// The killer's break count rises only when the target is still in the time enemy flag set.
		if (main.m_unitManagerV3.timeEnemyFlag_Check(target.m_id))
		{
			unit.m_breakNum++;
		}
		if (unit.m_army == 0)
		{
			MachineParameter_V3 machine = (MachineParameter_V3)unit.m_machine;
			// Gauge gain is 20 times the product of the three abilities' and the part's skill-up
			// rates, truncated to short. For example, rates of 1.5, 1, 1 and 1 give 30.
			short a = (short)(20f * machine.m_ability1.getSkillUp() * machine.m_ability2.getSkillUp() * machine.m_ability3.getSkillUp() * machine.m_part.getSkillUp());
			addGauge(a);
			main.m_unitManagerV3.timeEnemyFlag_Pop(target.m_id);
		}
		// Missions are checked for every destroyed unit, whichever army destroyed it.
		main.checkMission(target);
	}

	/// <summary>
	/// 撃破されたユニットでミッションを進める. 敵なら撃破、味方なら生存のミッションを見る.
	/// </summary>
	protected void checkMission(BattleUnit target)
	{
		// Uses the base unit's id when one is set, otherwise the unit's own id.
		long unitId = target.m_machine.m_baseUnit != null ? target.m_machine.m_baseUnit.getID() : target.m_machine.m_unit.getID();
		List<BattleUnit> enemy = m_unitManagerV3.getArrys(1);
		// breakCount is the number of army 1 units that are no longer alive.
		int breakCount = enemy.Count(v => !v.isAlive());
		for (int i = 0; i < Command_mission.COMMAND_MAX_COUNT; ++i)
		{
			// Mission type 5 is checked only when a friendly unit falls, and every other type only
			// when a unit outside army 0 falls.
			bool enemyMission = com_mis.mission_type[i] != 5;
			if (enemyMission == (target.m_army != 0))
			{
				com_mis.check_mission_func(i, unitId, enemy.Count, breakCount);
			}
		}
	}

	/// <summary>
	/// 取ったコンテナを数に入れ、取得アニメを流す.
	/// </summary>
	public void addGetContainer(ContainerObjectV3 c, ContainerAnimeObjectV3 anim)
	{
		int idx = (int)c.m_type;
		// A type outside m_conNum gets no callback or target position, but its animation is still
		// added.
		if (idx >= 0 && idx < m_conNum.Count)
		{
			// The counter and the UI update when the animation calls back, not when the container
			// is picked up.
			anim.m_callback = () => {
				m_conNum[idx]++;
				if (battleUI != null)
				{
					battleUI.SetContainerNum(m_conNum);
				}
			};
			anim.setpos = m_con[idx].m_pos.x;
			anim.setposy = m_con[idx].m_pos.y;
		}
		m_containerGetV3.Add(anim);
	}

	/// <summary>
	/// コンティニューを使う. ユニットを戻し、時間を足してゲージを満たす.
	/// </summary>
	public void continueFuncV3(int addTime, int multiUserNum)
	{
		// Ends an active skill combination before restoring the units. The gauge is then refilled
		// and play resumes in normal mode.
		--m_conCount;
		if (m_isSkill)
		{
			FinishLimitBreak();
		}
		BattleScene.addTime(addTime);
		m_objManager.clear();
		// The unit manager receives the user count minus one.
		m_unitManagerV3.continueFunc(multiUserNum - 1);
		m_skillTime = 0;
		m_gauge = SPECIAL_GAUGE_MAX;
		m_continueV3 = null;
		state = GAME_MODE_NORMAL;
	}

	/// <summary>
	/// コンティニュー画面. 残りが無ければnullで、負けはすぐ決まる.
	/// </summary>
	protected BattleContinueV3 createContinueV3(BattleContinueV3.ContinueCallback call)
	{
		// When no continues are left, this returns null, and loseFunc then runs the defeat
		// callback at once.
		if (m_conCount == 0)
		{
			return null;
		}
		// Reads four container counts, so m_conNum must hold at least four entries.
		return BattleContinueV3.createObject(call, this,
			GlobalDatas.m_userdata.m_money,
			GlobalDatas.m_userdata.getContinueItemNum(),
			m_conNum[0], m_conNum[1], m_conNum[2], m_conNum[3], m_conCount);
	}

	protected override SkillConbiAnimObjectV2 CreateSkillCombiAnim(BattleUnit ship)
	{
		return new SkillConbiAnimObjectV3(new SkillConbiAnimObjectV2.SkillCombiInfo() { m_skill = m_skillTemp, m_ship = ship });
	}

	protected override LimitBreakObject CreateLimitBreakObjectInstance(List<long> chara_list, List<string> skills_list, byte army = 0)
	{
		return new LimitBreakObjectV3(chara_list.ToArray(), skills_list.ToArray(), army);
	}

	public override void main(IResInput input)
	{
		//一時停止
		if (battleUI != null && battleUI.IsPause)
		{
			// While paused, the dialog is opened once and polled each frame, and the battle itself
			// does not advance.
			if (m_pauseDialog == null)
			{
				m_pauseDialog = battleUI.OpenPauseDialog();
			}
			BattlePauseDialogV3.Result r = m_pauseDialog.CheckButton(input);
			if (r == BattlePauseDialogV3.Result.Quit)
			{
				closePause();
				// Quitting from pause loses without offering a continue.
				loseFunc("バトルを終了しました。", false);
			}
			else if (r == BattlePauseDialogV3.Result.Cancel)
			{
				closePause();
			}
			return;
		}
		if (m_continueV3 != null)
		{
			m_continueV3.main(input);
			// Checked for null again because the continue screen's main can run a callback that
			// clears m_continueV3.
			if (m_continueV3 != null && m_continueV3.isEnd())
			{
				m_continueV3 = null;
			}
			return;
		}
		// Finished pickup animations are removed before the remaining ones run.
		m_containerGetV3.RemoveAll(v => v.isEnd());
		m_containerGetV3.ForEach(v => v.main());
		m_guideMsgV3.update();
		int loopNum = GetLoopCount();
		// Only the first pass handles input and the skill draw object; the extra passes from
		// GetLoopCount advance the simulation only.
		main_func(input, true);
		for (int i = 1; i < loopNum; ++i)
		{
			main_func(input, false);
		}
	}

	protected void closePause()
	{
		battleUI.IsPause = false;
		battleUI.ClosePauseDialog();
		m_pauseDialog = null;
	}

	protected override void main_func(IResInput input, bool atFirst)
	{
		m_stopFlag = false;
		m_effectObjManager.update();

		// After the battle ends, only unit animations keep running.
		if (state == GAME_MODE_NO_ACTIVE)
		{
			m_unitManagerV3.updateUnitAnimetion();
			return;
		}

		m_unitManagerV3.updateCameraTargetForV3();

		byte er = m_eventManagerV3.main(input);
		// A blocking event freezes the battle but keeps units animating.
		if (er == EventManager.EVENT_STOP)
		{
			m_unitManagerV3.updateUnitAnimetion();
			return;
		}

		m_addTimeAnimV3.main();
		//===========
		//LimitBreak演出
		//===========
		if (m_limitBreak != null)
		{
			m_limitBreak.main();
			// The cut-in ends when the player touches after more than 20 counts, or when it
			// finishes by itself. Its battle_time is added only for a player skill.
			if ((input.getState(0) == IResInput.InputTouchState.INPUT_STATE_TOUCH && m_limitBreak.addCount > 20) || m_limitBreak.isEnd())
			{
				state = GAME_MODE_NORMAL;
				m_limitBreak.exit();
				if (!m_isEnemySkillFlg && m_skillTemp.battle_time > 0)
				{
					BattleScene.addTime(m_skillTemp.battle_time);
				}
				m_limitBreak = null;
				m_isEnemySkillFlg = false;
			}
			return;
		}

		if (atFirst)
		{
			keyMainV3(input);
		}

		if (m_skillTime > 0)
		{
			// The skill timer counts down in seconds only while the unit manager allows time to
			// count, and the skill ends once it reaches 0.
			if (m_unitManagerV3.isTimeCount())
			{
				m_skillTime -= UnityEngine.Time.deltaTime;
			}
			if (m_skillTime <= 0)
			{
				FinishLimitBreak(0);
			}
		}

		if (isSp() && m_unitManagerV3.spAttackEndCheck())
		{
			m_isSp = false;
		}

		if (state == GAME_MODE_NORMAL)
		{
			m_stopFlag = true;
			m_eventEffectList.RemoveAll(v => v.exit());
			m_objectHide = false;
			com_mis.add_elpsed_time();

			if (m_unitManagerV3.isTimeCount() && !m_unitManagerV3.isEnemyAllDestroyTimeUp())
			{
				// Seconds are accumulated from deltaTime. For example, 0.4 plus 0.7 gives 1.1, so
				// time drops by 1 and 0.1 carries over.
				time_count += UnityEngine.Time.deltaTime;
			}
			if (time_count >= 1.0f)
			{
				time_count -= 1.0f;
				// time stops at -1, which is the value that triggers the time-out defeat below.
				time = Common.MAX(-1, time - 1);
				BattleChecker.addTime(1);
				updateTimeAnim();
				m_addTimeDraw = Common.MAX(0, m_addTimeDraw - 1);
				m_unitManagerV3.updateAutoRepair();
				m_unitManager.updateTime();
				m_unitManagerV3.updateTarget();
			}

			if (m_isSkill)
			{
				m_autoCharge = 0;
			}
			else
			{
				// The gauge gains 1 for every 10 passes of main_func outside a skill, so extra
				// loop passes charge it faster.
				m_autoCharge++;
				if (m_autoCharge >= 10)
				{
					addGauge(1);
					m_autoCharge = 0;
				}
			}

			// 冷却の終わった武装は次のボタンを受け付ける
			for (int i = 0; i < WeaponTriggerStatus.Length; ++i)
			{
				if (WeaponTriggerStatus[i] == WEAPONTRIGGERSTATUS.READY)
				{
					WeaponTriggerStatus[i] = WEAPONTRIGGERSTATUS.NONE;
				}
			}
		}

		if (atFirst && m_skillDrawObject != null)
		{
			m_skillDrawObject.main(input);
		}

		switch (state)
		{
		case GAME_MODE_NORMAL:
			m_unitManagerV3.moveAction();
			BattleScene.UnitMassManager.update(m_unitManagerV3.m_allUnit);
			m_unitManagerV3.updateAttack();
			m_unitManagerV3.update();
			m_objManager.update();
			m_unitManagerV3.dedCheck();
			m_unitManagerV3.updateUnitAnimetion();

			// 撃破で落ちたコンテナを置く
			BattleCheckerV3.ContainerDropInfo drop = BattleCheckerV3.CheckDropContainer();
			// Drains every queued drop this pass; each new container takes the current list count
			// as its index.
			while (drop != null)
			{
				m_containerV3.Add(ContainerObjectV3.createObject(this, m_containerV3.Count, drop.ContainerType, drop.ContainerPosition.x, drop.ContainerPosition.y));
				m_dropTrophyPosId.Add(drop.ContainerDropUnitID);
				drop = BattleCheckerV3.CheckDropContainer();
			}
			m_containerV3.ForEach(v => v.main(input));

			if (battleUI != null)
			{
				battleUI.SetSpAttackButton(m_spAttackInformationV3.HasBullet());
				battleUI.SetTime(time);
				battleUI.SkillGageValue = m_gauge / (float)SPECIAL_GAUGE_MAX;
				if (battleUI.IsUseSkill)
				{
					battleUI.IsUseSkill = false;
					startSkillCombination();
				}
			}

			// Losing the ship is checked before the win checks, so losing the ship and clearing
			// the stage in the same pass counts as a defeat.
			if (m_unitManagerV3.isArryAllDestroy())
			{
				loseFunc("母艦が撃破されました。撤退します。", true);
				return;
			}
			if (m_clearFlag || gameEndCheck())
			{
				// winFunc runs only once, because it sets GAME_MODE_END_WIN.
				if (state != GAME_MODE_END_WIN)
				{
					winFunc();
				}
				break;
			}
			if (time == -1)
			{
				loseFunc("時間切れです。撤退します。", true);
			}
			break;
		case GAME_MODE_END_WIN:
			// The pass after a win sends the results, and GAME_MODE_NO_ACTIVE keeps nextScene from
			// running twice.
			nextScene();
			state = GAME_MODE_NO_ACTIVE;
			break;
		case GAME_MODE_END_LOSE:
			// A defeat waits until the guide message is gone before leaving.
			if (m_guideMsgV3.contains())
			{
				break;
			}
			nextScene();
			state = GAME_MODE_NO_ACTIVE;
			break;
		}
	}

	/// <summary>
	/// 操作. UIのスティックやボタンに触れていない間は、画面のタッチでユニットに命令する.
	/// </summary>
	protected void keyMainV3(IResInput input)
	{
		if (state != GAME_MODE_NORMAL || battleUI == null)
		{
			return;
		}
		battleUI.main(input);
		// Screen touches command the units only when the touch is not on a UI control.
		m_unitManagerV3.keyInputForV3(input, !battleUI.IsTouch);
	}

	/// <summary>
	/// ゲージが満ちていればスキルコンビを始める.
	/// </summary>
	protected void startSkillCombination()
	{
		// Starts only with a full gauge, skills allowed and no skill combination running.
		if (m_gauge < SPECIAL_GAUGE_MAX || !m_useSkill || m_skillTime != 0)
		{
			return;
		}
		state = GAME_MODE_CATIN;
		m_gauge = 0;
		// Divided by 60 so the value is in the same seconds that main_func subtracts deltaTime
		// from.
		m_skillTime = SKILL_COMBINATION_TIME / 60f;
		m_isSkill = true;
		++m_skillNum;
		m_limitBreak = createLimitBreak();
		IResSceneManager.m_soundManager.stopSeAll();
		m_unitManagerV3.skillRepair(getSkillHp(), 0);
		m_unitManagerV3.skillSpeedUp(m_skillTemp, 0);
		m_unitManager.skillTensionUp(m_skillTemp, 0);
		m_unitManager.skillAdvantageUp(0);
		m_unitManager.skillThreeWayCancel(m_skillTemp, 0);
		m_unitManager.skillLuckyShot(m_skillTemp, 0);
		m_unitManager.skillPalsyEnemey(m_skillTemp.pressure, 0);
		m_unitManagerV3.skillIcon(m_skillTemp, 0);
		// long_battle extends the skill time. m_skillStartMax records the full length after that
		// extension.
		m_skillTime += m_skillTemp.long_battle;
		m_skillStartMax = m_skillTime;
		m_unitManagerV3.setAddLevel(-1, -1, 0);
	}

	/// <summary>
	/// 敵の全滅(増援が残っていない)で勝ち.
	/// </summary>
	public override bool gameEndCheck()
	{
		if (!m_unitManagerV3.isEnemyAllDestroy())
		{
			return false;
		}
		// Runs the event update once before asking isAddUnit. The battle is won only if no unit is
		// still to be added.
		m_eventManagerV3.updateEvent(null);
		return !m_eventManagerV3.isAddUnit();
	}

	protected void winFunc()
	{
		m_eventManagerV3.setEventObject((EventManager.EventObjectInterface)ScriptEventObjectV3.createObject(m_scriptManagerV3, "game_clear", m_unitManagerV3, 5000));
		m_eventManagerV3.setEventObject((EventManager.EventObjectInterface)GameClearEventV3.createObject(EventTrigger.createObject(m_unitManagerV3, m_eventManagerV3),
			getCharacterVoice(DataBaseVoice.Type.WIN), false));
		state = GAME_MODE_END_WIN;
		// Containers left on the field are collected using the camera offset and the V3 screen
		// size.
		m_containerV3.ForEach(v => v.collect(IResSceneManager.getCameraOffset().x, IResSceneManager.getCameraOffset().y, BattleSceneV3.v3_width, BattleSceneV3.v3_height));
		setGuideMessage("おめでとうございます！敵軍を全滅させました。");
	}

	/// <summary>
	/// 負け. canContinueならまずコンティニューを出し、断られたら負けが決まる.
	/// </summary>
	protected void loseFunc(string message, bool canContinue)
	{
		// The defeat sequence. It runs at once when no continue screen is shown, or later when the
		// player declines the continue.
		BattleContinueV3.ContinueCallback callback = () => {
			m_eventManagerV3.setEventObject((EventManager.EventObjectInterface)ScriptEventObjectV3.createObject(m_scriptManagerV3, "game_over", m_unitManagerV3, 5000));
			state = GAME_MODE_END_LOSE;
			IResSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(10));
			IResSceneManager.m_soundManager.playVoice(getCharacterVoice(DataBaseVoice.Type.LOSE), 0);
			setGuideMessage(message);
			m_loseAnim = new SpriteAnimeObject();
			loadLoseAnim();
			m_loseAnim.ChangeSeq(0);
			m_continueV3 = null;
		};
		m_continueV3 = canContinue ? createContinueV3(callback) : null;
		if (m_continueV3 == null)
		{
			callback();
		}
	}

	/// <summary>
	/// 結果をBattleData_V3に書いてサーバーへ送り(v3_scenario_end)、答えが来たらリザルト画面へ移る.
	/// </summary>
	public override void nextScene()
	{
		UnitMassManager.exit();
		m_unitManagerV3.allAbility4ResetV3();
		m_unitManagerV3.setAddLevel(0, 0, 0);
		BattleData_V3 data = BattleData_V3.Instance;
		if (data != null)
		{
			// clear is 1 only for a win.
			data.clear = (byte)(state == GAME_MODE_END_WIN ? 1 : 0);
			data.scenario_id = m_paramTemp.m_stage.id;
			// Elapsed time is the start time minus the remaining time floored at 0. For example,
			// 120 and -1 give 120.
			data.time = m_questTime - Common.MAX(0, time);
			data.break_num = (short)BattleCheckerV3.GetBreakCouont;
			data.break_time = BattleChecker.getEndBreakTime();
			data.damage = (int)BattleChecker.getDamage();
			data.damage_num = BattleChecker.getDamageNum();
			List<int> commands = new List<int>();
			for (int i = 0; i < Command_mission.COMMAND_MAX_COUNT; ++i)
			{
				// Only achieved missions whose type is not -1 are reported.
				if (com_mis.result_flag[i] && com_mis.mission_type[i] != -1)
				{
					commands.Add(com_mis.scenario_id[i]);
				}
			}
			data.command_id_array = commands.ToArray();
			data.command_id_array_num = (byte)commands.Count;
			data.drop_trophy_pos_id = m_dropTrophyPosId.ToArray();
			data.drop_trophy_pos_id_num = (byte)m_dropTrophyPosId.Count;
		}
		m_manager.clearAddScene();
		NetworkManager_V3 net = NetworkManager_V3.Instance;
		// The threads are queued in this order, and the last one loads ResultScene_V3.
		net.networkThreadObjectList.Add(net.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_QUEST));
		net.networkThreadObjectList.Add(net.createScenarioEndThread(NetworkSetting.IS_DUMMY_CONNECT_QUEST));
		net.networkThreadObjectList.Add(net.createCallBackThread(() => { SceneManager.LoadScene("ResultScene_V3"); }));
		net.StartConnet();
	}

	public override void draw()
	{
		var cam = IResSceneManager.getCameraOffset();
		IRes2DManager.drawSprite(bg_name, 0, 0, UnitManagerV3._MAP_WIDTH_SIZE, UnitManagerV3._MAP_HEIGHT_SIZE, 100, Matrix44.identity(), 1, 1, 1, 1, 0, 0, 1, 1);
		if (!m_objectHide)
		{
			m_objManager.drawFirst();
		}
		m_effectObjManager.drawFirst();
		m_containerV3.ForEach(v => v.draw());
		// Clears depth between the map layer and the units so the units draw over it.
		IRes2DManager.clearDepth(cam.x, cam.y, BattleSceneV3.v3_width, BattleSceneV3.v3_height, 100);

		m_unitManagerV3.draw(cam.x, cam.y);
		if (!m_objectHide)
		{
			m_objManager.draw();
		}
		m_effectObjManager.draw();
		IRes2DManager.sendBuffer();

		// The guide message normally draws below the cut-in, but after a win it draws later, above
		// the flushed layers.
		if (state != GAME_MODE_END_WIN)
		{
			m_guideMsgV3.draw();
		}
		m_containerGetV3.ForEach(v => v.draw());
		m_controlV3.draw(cam.x, cam.y);
		// The skill combination display is hidden while the cut-in draws.
		if (m_skillDrawObject != null && state != GAME_MODE_CATIN)
		{
			m_skillDrawObject.draw();
		}
		if (state == GAME_MODE_CATIN && m_limitBreak != null)
		{
			m_limitBreak.draw(0);
		}
		m_addTimeAnimV3.draw();
		IRes2DManager.sendBuffer();

		m_eventEffectList.ForEach(v => v.draw());
		if (state == GAME_MODE_END_WIN)
		{
			m_guideMsgV3.draw();
		}
		m_eventManagerV3.draw();
		if (m_loseAnim != null)
		{
			m_loseAnim.Draw();
		}
		if (battleUI != null)
		{
			battleUI.draw(new UnityEngine.Vector2(cam.x, cam.y));
		}
		if (m_pauseDialog != null)
		{
			// The pause dialog shows the win and lose texts with the same fallbacks as loadFunc,
			// plus the mission results.
			m_pauseDialog.Draw(new UnityEngine.Vector2(cam.x, cam.y),
				m_scriptManagerV3.win_text != null ? m_scriptManagerV3.win_text : "敵の全滅",
				m_scriptManagerV3.lose_text != null ? m_scriptManagerV3.lose_text : "母艦の撃沈",
				com_mis.result_flag, com_mis.mission_text);
		}
		// The continue screen draws last and flushes its own buffer.
		if (m_continueV3 != null)
		{
			m_continueV3.draw(cam);
			IRes2DManager.sendBuffer();
		}
	}

	public override void popFunc()
	{
		// Frees the container database loaded in loadFunc.
		ContainerObjectV3.deleteDB();
		base.popFunc();
	}
}
