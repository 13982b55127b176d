/*
 * Drives one battle unit's AI: choosing whom to attack or support, which way to face and where to
 * move next. update() runs in a fixed order: it resets the decision timer when the target changes,
 * sets the facing with updateWay, lets closeUpdate, middleUpdate or farUpdate pick an action code,
 * then has updateMove turn that code into a destination in m_unit.m_move. updateTarget separately
 * picks m_target or m_support through the think method selected by m_aiNumber, unless one of the
 * two runaway modes has taken over. The think methods share m_appreciation on the unit as a
 * detection gate: -1 means an enemy has been noticed and a target may be assigned.
 */
using System;
using System.Collections.Generic;
using IRes.Math;

public class UnitAISystemV3 : UnitAISystem
{
	public UnitAISystemV3(BattleUnit unit)
	{
		m_unit = unit;

		// Starts the runaway countdown at 3 only when some op object reports isRunaway; otherwise
		// runawayCount keeps its inherited value, and updateTarget skips the countdown while that
		// value is -1.
		if (Array.Exists(((BattleUnitV3)m_unit).getOpObjects(false), (OpObject_V3 v) => v.isRunaway()))
		{
			runawayCount = 3;
		}
	}

	/// <summary>
	/// Turns m_action into a destination: 255 holds position, 0 heads for the target, and 1 to 7
	/// strafe at 70% of move speed. An unlisted code leaves a at zero, so the unit also stays put.
	/// </summary>
	protected override void updateMove(BattleUnit temp)
	{
		if (!m_unit.isNoMove())
		{
			Vector2 a = new Vector2(0f, 0f);
			Vector2 b = new Vector2(0f, 0f);
			// b2 is normalised to a unit direction after its length is kept in num as the
			// centre-to-centre distance.
			Vector2 b2 = temp.m_pos - m_unit.m_pos;
			float num = Vector2.lenght(b2);
			b2 = Vector2.normal(b2);
			switch (m_action)
			{
			case byte.MaxValue:
				m_unit.m_move.copy(m_unit.m_pos);
				return;
			case 0:
				// Caps the step at the remaining distance so the approach stops on the target
				// instead of overshooting it.
				num = Common.MIN(((BattleUnitV3)m_unit).getMoveSpeed(), num);
				m_unit.m_move.copy(m_unit.m_pos.x + b2.x * num, m_unit.m_pos.y + b2.y * num);
				return;
			case 1:
				// Action 1 moves straight away from the target; actions 2 and 3 move along the two
				// perpendiculars.
				a.copy(0f - b2.x, 0f - b2.y);
				break;
			case 2:
				a.copy(b2.y, 0f - b2.x);
				break;
			case 3:
				a.copy(0f - b2.y, b2.x);
				break;
			case 4:
				// Action 4 adds the toward direction to the case 2 perpendicular and normalises
				// the sum: b2=(1,0) gives b=(1,-1), then a≈(0.707,-0.707).
				b.copy(b2.y + b2.x, (0f - b2.x) + b2.y);
				a = Vector2.normal(b);
				break;
			case 5:
				// Action 5 is toward plus the case 3 perpendicular; b2=(1,0) gives (1,1) before
				// normalising.
				b.copy((0f - b2.y) + b2.x, b2.x + b2.y);
				a = Vector2.normal(b);
				break;
			case 6:
				// Actions 6 and 7 are the backward diagonals, a perpendicular minus the toward
				// direction; b2=(1,0) gives (-1,-1) here and (-1,1) in case 7.
				b.copy(b2.y - b2.x, (0f - b2.x) - b2.y);
				a = Vector2.normal(b);
				break;
			case 7:
				b.copy((0f - b2.y) - b2.x, b2.x - b2.y);
				a = Vector2.normal(b);
				break;
			}
			float lenght = ((BattleUnitV3)m_unit).getMoveSpeed() * 0.7f;
			m_unit.m_move.copy(m_unit.m_pos.x + a.x * lenght, m_unit.m_pos.y + a.y * lenght);
		}
	}

	/// <summary>
	/// Without a target the unit stops and no decision is made.
	/// </summary>
	public override void update()
	{
		BattleUnit target = m_unit.getTarget();
		if (target == null)
		{
			m_unit.m_move.copy(m_unit.m_pos);
			return;
		}
		// A new target zeroes the countdown, so the decrement below leaves it at 0 and a fresh
		// action is chosen on this call.
		if (target.m_id != m_beforTargetID)
		{
			m_beforTargetID = target.m_id;
			m_movePoint = 0f;
		}
		// m_movePoint counts calls until the next decision; the range updates set it to 30 after
		// choosing, so a choice holds for 30 calls.
		m_movePoint = Common.MAX(0f, m_movePoint - 1f);
		updateWay(target);
		// The base attribute of the unit's type picks the distance style; values outside 0 to 6
		// make no decision and keep the last m_action.
		short baseAttribute = GameParameter.WeaponRangeSetting.getBaseAttribute(((BattleUnitV3)m_unit).getType());
		// Carrying any weapon whose parameter type is 22 forces attribute 3, the far style.
		if (m_unit.enumWeapons().Exists((WeaponInterface v) => v.getParam().param.type == 22))
		{
			baseAttribute = 3;
		}
		switch (baseAttribute)
		{
		case 1:
		case 4:
			closeUpdate(target);
			break;
		case 2:
		case 5:
			middleUpdate(target);
			break;
		case 0:
		case 3:
		case 6:
			farUpdate(target);
			break;
		}
		updateMove(target);
	}

	/// <summary>
	/// Sets m_way to 0 to 3 from the target direction and raises chenge only when it differs, so
	/// unchanged facing does not trigger a redraw flag.
	/// </summary>
	private void updateWay(BattleUnit temp)
	{
		if (((BattleUnitV3)m_unit).isNoWay())
		{
			return;
		}
		Vector2 vector = temp.m_pos - m_unit.m_pos;
		Vector2 vector2 = Vector2.normal(vector);
		byte b = 0;
		// Weapons of parameter type 90 and draw objects with at most two sequences only use the y
		// sign: 0 for y>=0, else 1.
		if (m_unit.m_weapon != null && ((WeaponInterfaceV3)m_unit.m_weapon).getParam().param.type == 90)
		{
			b = (byte)((!(vector2.y >= 0f)) ? 1u : 0u);
		}
		else if (m_unit.draw_obj.GetNumSeq() <= 2)
		{
			b = (byte)((!(vector2.y >= 0f)) ? 1u : 0u);
		}
		else if (Common.ABS(vector2.x) > Common.ABS(vector2.y))
		{
			b = (byte)((!(vector2.x >= 0f)) ? 2u : 1u);
		}
		else
		{
			b = (byte)((!(vector2.y >= 0f)) ? 3u : 0u);
		}
		if (b != m_unit.m_way)
		{
			m_unit.m_way = b;
			m_unit.chenge = true;
		}
	}

	/// <summary>
	/// Melee style: holds (255) once the surface gap is at most 2, else approaches (0). It never
	/// sets m_movePoint, so after the countdown expires it re-decides on every call.
	/// </summary>
	protected void closeUpdate(BattleUnit temp)
	{
		if (m_movePoint != 0f)
		{
			return;
		}
		Vector2 a = temp.m_pos - m_unit.m_pos;
		float num = Vector2.lenght(a);
		if (num - (((BattleUnitV3)temp).getSize() + ((BattleUnitV3)m_unit).getSize()) <= 2f)
		{
			m_action = byte.MaxValue;
			return;
		}
		m_action = 0;
	}

	/// <summary>
	/// Mid-range style keyed to num2, a quarter of attack area plus both sizes. With area 200 and
	/// sizes 20 and 30, num2=62.5: distances of 156.25 or more draw a forward diagonal, 4 or 5;
	/// distances of 93.75 or less draw a backward diagonal, 6 or 7; anything between takes
	/// getRandom(8).
	/// </summary>
	protected void middleUpdate(BattleUnit temp)
	{
		if (m_movePoint != 0f)
		{
			return;
		}
		Vector2 a = temp.m_pos - m_unit.m_pos;
		float num = Vector2.lenght(a);
		float num2 = (((BattleUnitV3)m_unit).getAttackArea() + ((BattleUnitV3)temp).getSize() + ((BattleUnitV3)m_unit).getSize()) * 0.25f;
		if (num >= num2 * 2.5f)
		{
			m_action = (byte)((GameParameter.getRandom(2) == 0) ? 4 : 5);
		}
		else if (num >= num2 * 4f)
		{
			m_action = 0;
		}
		else if (num <= num2 * 1.5f)
		{
			m_action = (byte)((GameParameter.getRandom(2) != 0) ? 7 : 6);
		}
		else if (num <= num2 * 0.5f)
		{
			m_action = (byte)((GameParameter.getRandom(2) == 0) ? 6 : 7);
		}
		else
		{
			m_action = (byte)GameParameter.getRandom(8);
		}
		// Locks the chosen action for the next 30 update calls.
		m_movePoint = 30f;
	}

	/// <summary>
	/// Long-range style using the same num2: with num2=62.5, distances of 218.75 or more close in
	/// diagonally and distances under 187.5 back off diagonally. The band between keeps the
	/// previous m_action but still restarts the 30-call timer.
	/// </summary>
	protected void farUpdate(BattleUnit temp)
	{
		if (m_movePoint != 0f)
		{
			return;
		}
		Vector2 a = temp.m_pos - m_unit.m_pos;
		float num = Vector2.lenght(a);
		float num2 = (((BattleUnitV3)m_unit).getAttackArea() + ((BattleUnitV3)temp).getSize() + ((BattleUnitV3)m_unit).getSize()) * 0.25f;
		if (num >= num2 * 3.5f)
		{
			m_action = (byte)((GameParameter.getRandom(2) == 0) ? 4 : 5);
		}
		else if (num < num2 * 3f)
		{
			m_action = (byte)((GameParameter.getRandom(2) == 0) ? 6 : 7);
		}
		m_movePoint = 30f;
	}

	/// <summary>
	/// Dead units and states 6 and 9 choose nothing.
	/// </summary>
	public void updateTarget()
	{
		if (m_unit.m_nowHP <= 0 || m_unit.m_state == 6 || m_unit.m_state == 9)
		{
			return;
		}
		MachineParameter_V3 machineParameter_V = (MachineParameter_V3)m_unit.m_machine;
		// Any ability or part with runaway mode 2 turns runawayMode2 on; nothing in this class
		// turns it off again.
		if (machineParameter_V.m_ability1.isRanawayMode2() || machineParameter_V.m_ability2.isRanawayMode2() || machineParameter_V.m_ability3.isRanawayMode2() || machineParameter_V.m_ability4.isRanawayMode2() || machineParameter_V.m_part.isRanawayMode2())
		{
			runawayMode2 = true;
		}
		// Counts down only while idle (m_waitTime<=0) and not already running away. At zero the
		// count rewinds to 3 and getRandom(100)<10 decides whether runaway starts.
		if (!runawayMode && !runawayMode2 && runawayCount != -1 && m_unit.m_waitTime <= 0)
		{
			runawayCount--;
			if (runawayCount == 0)
			{
				runawayCount = 3;
				if (GameParameter.getRandom(100) < 10)
				{
					List<BattleUnit> targets = ((UnitManagerV3)m_unit.m_manager).getTargets(m_unit.m_army);
					BattleUnit battleUnit = null;
					short num = 0;
					// Picks the unit with the highest getWake; the value must exceed 0 to qualify,
					// and ties keep the earliest index.
					for (int i = 0; i < targets.Count; i++)
					{
						if (targets[i] != m_unit && targets[i].m_nowHP != 0 && targets[i].m_state != 9 && targets[i].m_state != 4 && targets[i].m_state != 6 && ((MachineParameter_V3)targets[i].m_machine).getWake(targets[i]) > num)
						{
							battleUnit = targets[i];
							num = ((MachineParameter_V3)targets[i].m_machine).getWake(targets[i]);
						}
					}
					if (battleUnit != null)
					{
						m_unit.m_target = battleUnit;
						runawayMode = true;
						int[] array = new int[5]
						{
							machineParameter_V.m_ability1.getID(),
							machineParameter_V.m_ability2.getID(),
							machineParameter_V.m_ability3.getID(),
							machineParameter_V.m_part.getID(),
							machineParameter_V.m_ability4.getID()
						};
						string text = null;
						// Scans all five IDs, so a later match overrides an earlier one when
						// choosing the effect name.
						for (int j = 0; j < array.Length; j++)
						{
							if (array[j] == 10000065)
							{
								text = "3027";
							}
							if (array[j] == 10000066)
							{
								text = "3032";
							}
							if (array[j] == 10000140)
							{
								text = "3032";
							}
							if (array[j] == 10000141)
							{
								text = "3043";
							}
						}
						if (text != null)
						{
							SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
                            spriteAnimeObject.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/" + text + "_a.bytes");
                            spriteAnimeObject.ChangeSeq(0);
							m_unit.m_runStartAnime = spriteAnimeObject;
						}
						// Posts a guide message with the unit name and returns, so this call skips
						// the normal targeting below.
						BattleScene.addGuideMessage(machineParameter_V.m_unit.getName() + "が暴走しました");
						return;
					}
				}
			}
		}
		if (m_unit.m_waitTime <= 0)
		{
			// An idle unit reopens its detection gate by resetting m_appreciation to -1.
			m_unit.m_appreciation = -1f;
		}
		// A live support partner ends the decision for this call; a dead or removed partner is
		// cleared so a new choice can be made.
		if (m_unit.m_support != null)
		{
			if (m_unit.m_support.m_state == 6 || m_unit.m_support.m_state == 9 || m_unit.m_support.m_nowHP <= 0)
			{
				m_unit.m_support = null;
			}
			else
			{
				// サポート中
				return;
			}
		}
		// For non-default AI, a target that has become invalid is dropped with its priority flag.
		// A target beyond getAttackArea(true) is also dropped unless it is a priority target; any
		// other target is kept.
		if (m_unit.m_aiNumber != 0)
		{
			BattleUnit target = ((BattleUnitV3)m_unit).getTarget();
			if (target != null)
			{
				if (target.m_state == 7 || target.m_state == 4 || target.m_state == 9 || target.m_nowHP <= 0 || target.m_state == 6)
				{
					m_unit.m_priorty = false;
					m_unit.m_target = null;
				}
				else if (Vector2.lenght(target.m_pos - m_unit.m_pos) >
					((BattleUnitV3)m_unit).getAttackArea(true) && !m_unit.m_priorty)
				{
					m_unit.m_target = null;
				}
				else
				{
					return;
				}
			}
		}
		// Counts consecutive idle calls of a non-ship army 0 unit in state 0 with no target. On
		// the fourth such call (count already 3) it switches to AI 100 and restarts the count at
		// 1; any other call resets it to 0.
		if (m_unit.m_army == 0 && m_unit.m_state == 0 && ((BattleUnitV3)m_unit).getTarget() == null && m_unit.m_aiNumber != 100 && m_unit.m_aiNumber != 101 && !m_unit.isShip())
		{
			if (((BattleUnitV3)m_unit).m_NoReactionCount >= 3)
			{
				m_unit.m_aiNumber = 100;
				((BattleUnitV3)m_unit).m_NoReactionCount = 0;
			}
			((BattleUnitV3)m_unit).m_NoReactionCount++;
		}
		else
		{
			((BattleUnitV3)m_unit).m_NoReactionCount = 0;
		}
		// Runaway mode 2 takes precedence over runaway mode, and both bypass the m_aiNumber
		// dispatch.
		if (runawayMode2)
		{
			runawayThink2();
			return;
		}
		if (runawayMode)
		{
			runawayThink();
			return;
		}
		switch (m_unit.m_aiNumber)
		{
		case 0:
			normalThink();
			break;
		case 1:
			shipTargetThink();
			break;
		case 2:
			friendtargetThink();
			break;
		case 3:
			hpHighTargteThink();
			break;
		case 4:
			hpLowTargteThink();
			break;
		case 5:
			closeTargetThink();
			break;
		case 6:
			middleTargetThink();
			break;
		case 7:
			longTargetThink();
			break;
		case 8:
			unitIDTargetThink();
			break;
		case 90:
		case 91:
		case 92:
		case 93:
		case 94:
		// Codes 9 and 90 to 94 give up all targeting and support; unknown codes fall back to
		// normalThink.
		case 9:
			m_unit.m_target = null;
			m_unit.m_support = null;
			m_unit.m_priorty = false;
			break;
		case 100:
			// 母艦優先
			motherShipTargetThink();
			break;
		case 101:
			aceTargetThink();
			break;
		default:
			normalThink();
			break;
		}
	}

	/// <summary>
	/// Default targeting: picks the nearest valid enemy within a search radius and sets state 2. A
	/// live priority target is kept.
	/// </summary>
	protected void normalThink()
	{
		BattleUnit target = m_unit.getTarget();
		if (target != null)
		{
			if (target.m_state == 4 || target.m_nowHP <= 0 || target.m_state == 9 || target.m_state == 6)
			{
				m_unit.m_priorty = false;
				m_unit.m_target = null;
			}
			else if (m_unit.m_priorty)
			{
				return;
			}
			// In command mode 3 an army 0 unit that had a target does not retarget, even if that
			// target was just cleared.
			if (BattleScene.getCommandMode() == 3 && m_unit.m_army == 0)
			{
				return;
			}
		}
		// State 1 only aims m_temp at the return ship and skips target selection.
		if (m_unit.m_state == 1)
		{
			if (m_unit.m_returnShip != null)
			{
				m_unit.m_temp.copy(m_unit.m_returnShip.m_pos);
			}
			return;
		}
		// The search radius is m_appreciation for army 1 or the attack area for others, plus 1200;
		// for example, an area of 300 gives 1500.
		float num = (m_unit.m_army == 1) ? m_unit.m_appreciation : ((BattleUnitV3)m_unit).getAttackArea(true);
		num += 1200f;
		float num2 = (target != null) ? Vector2.lenght(m_unit.m_pos - target.m_pos) : 0f;
		short num3 = -1;
		List<BattleUnit> targets = m_unit.m_manager.getTargets(m_unit.m_army);
		for (int i = 0; i < targets.Count; i++)
		{
			if (targets[i].m_state != 7 && targets[i].m_state != 4 && targets[i].m_nowHP > 0 && targets[i].m_state != 9 && targets[i].m_state != 6)
			{
				Vector2 a = m_unit.m_pos - targets[i].m_pos;
				float num4 = Vector2.lenght(a) - (((BattleUnitV3)targets[i]).getSize() + ((BattleUnitV3)m_unit).getSize());
				// Candidates are ranked by surface gap, meaning distance minus both sizes. Each
				// accepted candidate shrinks both the radius and the best distance, so later units
				// must be strictly closer. The current target's centre distance is the starting
				// bar.
				if ((num > num4 || num < 0f) && ((num2 == 0f || num4 < num2) ? true : false))
				{
					num2 = (num = num4);
					num3 = (short)i;
					m_unit.m_appreciation = -1f;
				}
			}
		}
		if (num3 != -1)
		{
			m_unit.m_target = targets[num3];
			m_unit.m_state = 2;
		}
	}

	/// <summary>
	/// Targets the first living ship in the list once the detection gate is open, keeping any valid
	/// existing target; otherwise it falls back to normalThink.
	/// </summary>
	protected void shipTargetThink()
	{
		BattleUnit target = m_unit.getTarget();
		if (target != null)
		{
			if (target.m_state == 4 || target.m_nowHP <= 0 || target.m_state == 6 || target.m_state == 9)
			{
				m_unit.m_target = null;
			}
			else
			{
				// ターゲット中のため
				return;
			}
		}
		if (m_unit.m_waitTime <= 0)
		{
			m_unit.m_appreciation = -1f;
		}
		short num = -1;
		List<BattleUnit> targets = m_unit.m_manager.getTargets(m_unit.m_army);
		for (int i = 0; i < targets.Count; i++)
		{
			if (targets[i].m_state != 7 && targets[i].m_state != 4 && targets[i].m_nowHP > 0 && targets[i].m_state != 9 && targets[i].m_state != 6)
			{
				// Any valid enemy inside m_appreciation opens the gate. The scan stops at the
				// first ship, so enemies after it are not checked.
				if (Vector2.lenght(m_unit.m_pos - targets[i].m_pos) <= m_unit.m_appreciation)
				{
					m_unit.m_appreciation = -1f;
				}
				if (((BattleUnitV3)targets[i]).isShip())
				{
					if (m_unit.m_appreciation == -1f)
					{
						num = (short)i;
						m_unit.m_appreciation = -1f;
					}
					break;
				}
			}
		}
		if (num != -1)
		{
			m_unit.m_target = targets[num];
			m_unit.m_state = 2;
		}
		else
		{
			normalThink();
		}
	}

	protected void friendtargetThink()
	{
		// Looks up the unit with ID 10 in the opposite army index.
		BattleUnit unitToID = m_unit.m_manager.getUnitToID((m_unit.m_army == 1) ? ((byte)0) : ((byte)1), 10);
		if (unitToID == null)
		{
			normalThink();
			return;
		}
		List<BattleUnit> targets = m_unit.m_manager.getTargets(m_unit.m_army);
		// Opens the gate when any valid enemy is within the current m_appreciation.
		if (m_unit.m_appreciation != -1f)
		{
			for (int i = 0; i < targets.Count; i++)
			{
				if (targets[i].m_state != 7 && targets[i].m_state != 4 && targets[i].m_nowHP > 0 && targets[i].m_state != 9 && targets[i].m_state != 6 && Vector2.lenght(m_unit.m_pos - targets[i].m_pos) <= m_unit.m_appreciation)
				{
					m_unit.m_appreciation = -1f;
					break;
				}
			}
		}
		// An invalid lookup unit falls back to normalThink; a valid one is targeted only when the
		// gate is open or it is within range, otherwise nothing changes.
		if (unitToID.m_state == 7 || unitToID.m_state == 4 || unitToID.m_state == 9 || unitToID.m_state == 6)
		{
			normalThink();
		}
		else if (m_unit.m_appreciation == -1f || Vector2.lenght(m_unit.m_pos - unitToID.m_pos) <= m_unit.m_appreciation)
		{
			m_unit.m_target = unitToID;
		}
	}

	protected void aceTargetThink()
	{
		// Integer division finds the last ID of this unit's block of eight: IDs 9 to 16 give
		// (10/8)*8+8=16 for ID 11.
		int num = (m_unit.m_id - 1) / 8 * 8 + 8;
		BattleUnit unitToID = m_unit.m_manager.getUnitToID(0, num);
		if (unitToID == null)
		{
			normalThink();
		}
		else if (((BattleUnitV3)m_unit).m_IsAceUnit)
		{
			normalThink();
			m_unit.m_support = null;
		}
		else
		{
			List<BattleUnit> targets = m_unit.m_manager.getTargets(m_unit.m_army);
			if (m_unit.m_appreciation != -1f)
			{
				for (int i = 0; i < targets.Count; i++)
				{
					if (targets[i].m_state != 7 && targets[i].m_state != 4 && targets[i].m_nowHP > 0 && targets[i].m_state != 9 && targets[i].m_state != 6 && Vector2.lenght(m_unit.m_pos - targets[i].m_pos) <= m_unit.m_appreciation)
					{
						m_unit.m_appreciation = -1f;
						break;
					}
				}
			}
			if (unitToID.m_state == 7 || unitToID.m_state == 4 || unitToID.m_state == 9 || unitToID.m_state == 6)
			{
				normalThink();
			}
			else
			{
				// Other members support the block's ace in army 0 unless that unit is in an
				// excluded state.
				m_unit.m_support = unitToID;
			}
		}
	}

	protected void motherShipTargetThink()
	{
		// Same block arithmetic for the first ID: ID 11 gives 8+1=9.
		int num = (m_unit.m_id - 1) / 8 * 8 + 1;
		BattleUnit unitToID = m_unit.m_manager.getUnitToID(0, num);
		if (unitToID == null)
		{
			normalThink();
		}
		else if (m_unit.isShip())
		{
			normalThink();
			m_unit.m_aiNumber = 0;
		}
		else
		{
			List<BattleUnit> targets = m_unit.m_manager.getTargets(m_unit.m_army);
			if (m_unit.m_appreciation != -1f)
			{
				for (int i = 0; i < targets.Count; i++)
				{
					if (targets[i].m_state != 7 && targets[i].m_state != 4 && targets[i].m_nowHP > 0 && targets[i].m_state != 9 && targets[i].m_state != 6 && Vector2.lenght(m_unit.m_pos - targets[i].m_pos) <= m_unit.m_appreciation)
					{
						m_unit.m_appreciation = -1f;
						break;
					}
				}
			}
			if (unitToID.m_state == 7 || unitToID.m_state == 4 || unitToID.m_state == 9 || unitToID.m_state == 6)
			{
				normalThink();
			}
			else
			{
				m_unit.m_support = unitToID;
			}
		}
	}

	/// <summary>
	/// Targets the non-ship enemy with the highest HP, with ties keeping the earliest index. The
	/// last ship seen is the fallback. Nothing is targeted while the gate stays closed.
	/// </summary>
	protected void hpHighTargteThink()
	{
		List<BattleUnit> targets = m_unit.m_manager.getTargets(m_unit.m_army);
		BattleUnit battleUnit = null;
		BattleUnit battleUnit2 = null;
		for (int i = 0; i < targets.Count; i++)
		{
			if (targets[i].m_state != 7 && targets[i].m_state != 4 && targets[i].m_nowHP > 0 && targets[i].m_state != 9 && targets[i].m_state != 6)
			{
				if (Vector2.lenght(m_unit.m_pos - targets[i].m_pos) <= m_unit.m_appreciation)
				{
					m_unit.m_appreciation = -1f;
				}
				if (((BattleUnitV3)targets[i]).isShip())
				{
					battleUnit2 = targets[i];
				}
				else if (battleUnit == null)
				{
					battleUnit = targets[i];
				}
				else if (battleUnit.m_nowHP < targets[i].m_nowHP)
				{
					battleUnit = targets[i];
				}
			}
		}
		if (m_unit.m_appreciation != -1f)
		{
			m_unit.m_target = null;
			return;
		}
		m_unit.m_target = battleUnit;
		if (m_unit.m_target == null)
		{
			m_unit.m_target = battleUnit2;
		}
	}

	/// <summary>
	/// Same as hpHighTargteThink but keeps the non-ship enemy with the lowest HP.
	/// </summary>
	protected void hpLowTargteThink()
	{
		List<BattleUnit> targets = m_unit.m_manager.getTargets(m_unit.m_army);
		BattleUnit battleUnit = null;
		BattleUnit battleUnit2 = null;
		for (int i = 0; i < targets.Count; i++)
		{
			if (targets[i].m_state != 7 && targets[i].m_state != 4 && targets[i].m_nowHP > 0 && targets[i].m_state != 9 && targets[i].m_state != 6)
			{
				if (Vector2.lenght(m_unit.m_pos - targets[i].m_pos) <= m_unit.m_appreciation)
				{
					m_unit.m_appreciation = -1f;
				}
				if (((BattleUnitV3)targets[i]).isShip())
				{
					battleUnit2 = targets[i];
				}
				else if (battleUnit == null)
				{
					battleUnit = targets[i];
				}
				else if (battleUnit.m_nowHP > targets[i].m_nowHP)
				{
					battleUnit = targets[i];
				}
			}
		}
		if (m_unit.m_appreciation != -1f)
		{
			m_unit.m_target = null;
			return;
		}
		m_unit.m_target = battleUnit;
		if (m_unit.m_target == null)
		{
			m_unit.m_target = battleUnit2;
		}
	}

	/// <summary>
	/// Among enemies whose weapon type is 1, the candidate is replaced whenever a unit is farther
	/// away, so the farthest one wins. If none exists, normalThink decides.
	/// </summary>
	protected void closeTargetThink()
	{
		List<BattleUnit> targets = m_unit.m_manager.getTargets(m_unit.m_army);
		BattleUnit battleUnit = null;
		for (int i = 0; i < targets.Count; i++)
		{
			if (targets[i].m_state != 7 && targets[i].m_state != 4 && targets[i].m_nowHP > 0 && targets[i].m_state != 9 && targets[i].m_state != 6)
			{
				if (Vector2.lenght(m_unit.m_pos - targets[i].m_pos) <= m_unit.m_appreciation)
				{
					m_unit.m_appreciation = -1f;
				}
				if (((MachineParameter_V3)targets[i].m_machine).m_unit.getWeaponType() == 1)
				{
					if (battleUnit == null)
					{
						battleUnit = targets[i];
					}
					else if (Vector2.lenght(battleUnit.m_pos - m_unit.m_pos) < Vector2.lenght(targets[i].m_pos - m_unit.m_pos))
					{
						battleUnit = targets[i];
					}
				}
			}
		}
		if (m_unit.m_appreciation != -1f)
		{
			m_unit.m_target = null;
			return;
		}
		m_unit.m_target = battleUnit;
		if (m_unit.m_target == null)
		{
			normalThink();
		}
	}

	/// <summary>
	/// Same selection for weapon type 2.
	/// </summary>
	protected void middleTargetThink()
	{
		List<BattleUnit> targets = m_unit.m_manager.getTargets(m_unit.m_army);
		BattleUnit battleUnit = null;
		for (int i = 0; i < targets.Count; i++)
		{
			if (targets[i].m_state != 7 && targets[i].m_state != 4 && targets[i].m_nowHP > 0 && targets[i].m_state != 9 && targets[i].m_state != 6)
			{
				if (Vector2.lenght(m_unit.m_pos - targets[i].m_pos) <= m_unit.m_appreciation)
				{
					m_unit.m_appreciation = -1f;
				}
				if (((MachineParameter_V3)targets[i].m_machine).m_unit.getWeaponType() == 2)
				{
					if (battleUnit == null)
					{
						battleUnit = targets[i];
					}
					else if (Vector2.lenght(battleUnit.m_pos - m_unit.m_pos) < Vector2.lenght(targets[i].m_pos - m_unit.m_pos))
					{
						battleUnit = targets[i];
					}
				}
			}
		}
		if (m_unit.m_appreciation != -1f)
		{
			m_unit.m_target = null;
			return;
		}
		m_unit.m_target = battleUnit;
		if (m_unit.m_target == null)
		{
			normalThink();
		}
	}

	/// <summary>
	/// Same selection for weapon type 3.
	/// </summary>
	protected void longTargetThink()
	{
		List<BattleUnit> targets = m_unit.m_manager.getTargets(m_unit.m_army);
		BattleUnit battleUnit = null;
		for (int i = 0; i < targets.Count; i++)
		{
			if (targets[i].m_state != 7 && targets[i].m_state != 4 && targets[i].m_nowHP > 0 && targets[i].m_state != 9 && targets[i].m_state != 6)
			{
				if (Vector2.lenght(m_unit.m_pos - targets[i].m_pos) <= m_unit.m_appreciation)
				{
					m_unit.m_appreciation = -1f;
				}
				if (((MachineParameter_V3)targets[i].m_machine).m_unit.getWeaponType() == 3)
				{
					if (battleUnit == null)
					{
						battleUnit = targets[i];
					}
					else if (Vector2.lenght(battleUnit.m_pos - m_unit.m_pos) < Vector2.lenght(targets[i].m_pos - m_unit.m_pos))
					{
						battleUnit = targets[i];
					}
				}
			}
		}
		if (m_unit.m_appreciation != -1f)
		{
			m_unit.m_target = null;
			return;
		}
		m_unit.m_target = battleUnit;
		if (m_unit.m_target == null)
		{
			normalThink();
		}
	}

	/// <summary>
	/// Supports the own-army unit whose ID is m_supportIndex. This unit itself, a missing unit or a
	/// dead one falls back to normalThink.
	/// </summary>
	protected void unitIDTargetThink()
	{
		if (m_unit.m_appreciation != -1f)
		{
			List<BattleUnit> targets = m_unit.m_manager.getTargets(m_unit.m_army);
			for (int i = 0; i < targets.Count; i++)
			{
				// Unlike the other gate checks this loop does not break, which only repeats the
				// same assignment.
				if (targets[i].m_state != 7 && targets[i].m_state != 4 && targets[i].m_nowHP > 0 && targets[i].m_state != 9 && targets[i].m_state != 6 && Vector2.lenght(m_unit.m_pos - targets[i].m_pos) <= m_unit.m_appreciation)
				{
					m_unit.m_appreciation = -1f;
				}
			}
		}
		BattleUnit unitToID = m_unit.m_manager.getUnitToID(m_unit.m_army, m_unit.m_supportIndex);
		if (unitToID == m_unit)
		{
			normalThink();
		}
		else if (unitToID == null)
		{
			normalThink();
		}
		else if (unitToID.m_nowHP <= 0 || unitToID.m_state == 9 || unitToID.m_state == 6)
		{
			normalThink();
		}
		else
		{
			m_unit.m_support = unitToID;
		}
	}

	/// <summary>
	/// Runaway targeting: the highest getWake wins and equal wakes go to the nearer unit. Wake 2 at
	/// distance 100 loses to wake 2 at distance 50. No living candidate ends runaway mode.
	/// </summary>
	protected void runawayThink()
	{
		List<BattleUnit> targets = m_unit.m_manager.getTargets(m_unit.m_army);
		BattleUnit battleUnit = null;
		short num = 0;
		float num2 = 999999f;
		for (int i = 0; i < targets.Count; i++)
		{
			if (targets[i].m_nowHP != 0 && targets[i].m_state != 4 && targets[i].m_state != 9 && targets[i].m_state != 6)
			{
				float num3 = Vector2.lenght(m_unit.m_pos - targets[i].m_pos);
				if (((MachineParameter_V3)targets[i].m_machine).getWake(targets[i]) == num && num3 < num2)
				{
					battleUnit = targets[i];
					num = ((MachineParameter_V3)targets[i].m_machine).getWake(targets[i]);
					num2 = num3;
				}
				if (((MachineParameter_V3)targets[i].m_machine).getWake(targets[i]) > num)
				{
					battleUnit = targets[i];
					num = ((MachineParameter_V3)targets[i].m_machine).getWake(targets[i]);
					num2 = num3;
				}
			}
		}
		if (battleUnit != null)
		{
			m_unit.m_target = battleUnit;
			runawayMode = true;
			return;
		}
		m_unit.m_target = null;
		runawayMode = false;
	}

	/// <summary>
	/// Runaway mode 2 targets the nearest living unit regardless of wake and keeps the mode on even
	/// when no unit is found.
	/// </summary>
	protected void runawayThink2()
	{
		List<BattleUnit> targets = m_unit.m_manager.getTargets(m_unit.m_army);
		BattleUnit battleUnit = null;
		float num = 999999f;
		for (int i = 0; i < targets.Count; i++)
		{
			if (targets[i].m_nowHP != 0 && targets[i].m_state != 4 && targets[i].m_state != 9 && targets[i].m_state != 6)
			{
				float num2 = Vector2.lenght(m_unit.m_pos - targets[i].m_pos);
				if (num2 < num)
				{
					battleUnit = targets[i];
					num = num2;
				}
			}
		}
		if (battleUnit != null)
		{
			m_unit.m_target = battleUnit;
		}
		else
		{
			m_unit.m_target = null;
		}
	}
}
