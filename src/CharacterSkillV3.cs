/*
 * Computes squad-level and per-unit skill values. getInfo folds a list of machine parameters into
 * one ForceInfo: it counts weapon ranges and sums stats per unit, then computes series over the
 * whole list. getEnableSkill clones the skill of the unit's character, or of its ace character,
 * and applies cooperation skills from a ForceInfo such as getInfo returns. It then turns
 * percentage rates into flat additions using the ace, leader or member formula.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IRes;
using System.Xml.Serialization;
using ZenleVo;
using UnityEngine;

public class CharacterSkillV3 : CharacterSkill
{
	public CharacterSkillV3() { }

	/**
	 * @return 隊員呼べの全スキル能力を見込んだ隊情報
	 */
	public static ForceInfo getInfo(IEnumerable<MachineParameter> src)
	{
		// Every unit's contribution accumulates into this one instance. The foreach casts each
		// element to MachineParameter_V3, so an element of any other type throws
		// InvalidCastException, while null elements pass the cast and are skipped by the check
		// below.
		ForceInfo mergeInfo = new ForceInfo();

		// 各ユニット＜継続的な合計＞
		foreach (MachineParameter_V3 basic in src) {
			// ユニット未設定＆艦船は除外.
			if (null == basic || 0 == basic.m_unit.getID() || basic.isShip()) continue;

			if( basic.m_IsAceUnit )
			{
				// An ace unit counts each range category at most once, however many slots hold it.
				// Example: usable weapons of types 1, 1 and 3 add one to m_numSUnit and one to
				// m_numLUnit.
				bool isShotWeapon = false;
				bool isMiddleWeapon = false;
				bool isLongWeapon = false;
				
				// Three slots are checked; a slot whose getWeaponCanUse entry is false is ignored,
				// and types other than 1 to 3 count for nothing.
				for (int j = 0; j < 3; j++)
				{
					if(basic.m_unitAce.getWeaponCanUse()[j])
					{
						switch (basic.m_unitAce.getWeaponType(j)) {
						case 1://近距離
							isShotWeapon = true;
							break;

						case 2://中距離.
							isMiddleWeapon= true;
							break;

						case 3://遠距離
							isLongWeapon = true;
							break;
						}
					}
				}
								
				//射程ユニット数はそれぞれ1上位か
				if (isShotWeapon ) mergeInfo.m_numSUnit += 1;
				if (isMiddleWeapon) mergeInfo.m_numMUnit++;
				if (isLongWeapon) mergeInfo.m_numLUnit++;
			}
			else
			{
				// 射程＜記録値最大選択＞
				ForceInfo.CalculateRange(basic , mergeInfo);
			}
			
			// パラメタ＜継続的な合計＞
			ForceInfo.CalculateData(basic, mergeInfo);
		}

		// 系列＜対象範囲内の最多との差分が加算＞
		ForceInfo.CalculateSeries(src, mergeInfo);

		// An empty list, or one whose entries are all skipped, still returns a ForceInfo with only
		// the CalculateSeries result applied.
		return mergeInfo;
	}
	
	/**
	 * @param owner 判定したいユニット（オペ計算）
	 * @param info 現隊情報(砲売り含んだ射程計算結果が重要)
	 * @return 発動可能なスキル情報
	 */
	public static CharacterSkill getEnableSkill(CharaObject chara,
		MachineParameter_V3 _owner, bool isLeader, ForceInfo info)
	{
		// エレキューブ対策で、キャラ指定にエース機体が落ちてくる場合はエース時に限り処理に通します.
		if( chara == null || chara.getID() <= 0 )
		{
			// Without a usable character only an ace unit continues, since its skill comes from
			// m_charaAce; a non-ace unit returns null here.
			if( !_owner.m_IsAceUnit ) return null;
		}
		
		// All later changes go to the object returned by clone(), after CooperationSkill has
		// adjusted it with the squad info.
		CharacterSkill retval = _owner.m_IsAceUnit ? 
								_owner.m_charaAce.getSkill().clone() : chara.getSkill().clone();
		
		// パック技能考慮処理.
		CooperationSkill(_owner, info, retval);

		//　エースユニットの場合の処理を以下に記します。
		if( _owner.m_IsAceUnit )
		{
			// 001.エース戦闘時パワー増加比例分.
			if (retval.s_leader_normal + retval.all_leader_normal > 0)
				retval.add_sl_power = Mathf.Max( 1 , System.Convert.ToInt32(_owner.m_charaAce.getShortPower() * ((retval.s_leader_normal + retval.all_leader_normal) * 0.01f)));
			// Each bonus is the stat times the summed percentage, rounded by Convert.ToInt32 to
			// the nearest integer and raised to at least 1 whenever the rate is positive. Example:
			// middle power 240 with rates 10 and 5 gives 240 × 0.15 = 36; power 3 at 10% gives
			// 0.3, rounded to 0, then lifted to 1.
			if (retval.m_leader_normal + retval.all_leader_normal > 0)
				retval.add_ml_power = Mathf.Max(1, System.Convert.ToInt32(_owner.m_charaAce.getMiddlePower() * ((retval.m_leader_normal + retval.all_leader_normal) * 0.01f)));
			if (retval.l_leader_normal + retval.all_leader_normal > 0)
				retval.add_ll_power = Mathf.Max(1, System.Convert.ToInt32(_owner.m_charaAce.getLongPower() * ((retval.l_leader_normal + retval.all_leader_normal) * 0.01f)));

			// 002,003,004.エース戦闘時補正増加比例分.
			if (retval.all_defence_leader_normal > 0)
				retval.add_defence = Mathf.Max(1, System.Convert.ToInt32(_owner.m_charaAce.getDefence() * (retval.all_defence_leader_normal * 0.01f)));
			// Defence, reaction and arousal bonuses follow the same max(1, rounded percentage)
			// rule, with defence and reaction taken from the ace character.
			if (retval.all_response_leader_normal > 0)
				retval.add_response = Mathf.Max(1, System.Convert.ToInt32(_owner.m_charaAce.getReaction() * (retval.all_response_leader_normal * 0.01f)));
			if (retval.all_wake_leader_normal > 0)
				retval.add_wake = Mathf.Max(1, System.Convert.ToInt32(chara.getArousal() * (retval.all_wake_leader_normal * 0.01f)));

			// 斉射用属性保持スキルはここ
			retval.combi_s_all += retval.s_ms_attack_command_normal;
			retval.combi_def_s_all += retval.s_ms_guard_command_normal;
			retval.combi_m_all += retval.m_ms_attack_command_normal;
			retval.combi_def_m_all += retval.m_ms_guard_command_normal;
			retval.combi_l_all += retval.l_ms_attack_command_normal;
			retval.combi_def_l_all += retval.l_ms_guard_command_normal;
		}
		// リーダーの場合
		else if (isLeader)
		{
			// 001.リーダーパワー増加比例分.
			if (retval.s_leader + retval.all_leader > 0)
				retval.add_sl_power = Mathf.Max(1, System.Convert.ToInt32(chara.getPower_Close() * ((retval.s_leader + retval.all_leader) * 0.01f)));
			// The leader branch reads the leader-specific rates, those without the _normal suffix,
			// against the character's own close, middle and far powers.
			if (retval.m_leader + retval.all_leader > 0)
				retval.add_ml_power = Mathf.Max(1, System.Convert.ToInt32(chara.getPower_Middle() * ((retval.m_leader + retval.all_leader) * 0.01f)));
			if (retval.l_leader + retval.all_leader > 0)
				retval.add_ll_power = Mathf.Max(1, System.Convert.ToInt32(chara.getPower_Far() * ((retval.l_leader + retval.all_leader) * 0.01f)));

			// 002,003,004.リーダー補正増加比例分.
			if (retval.all_defence_leader > 0)
				retval.add_defence = Mathf.Max(1, System.Convert.ToInt32(chara.getDefence() * (retval.all_defence_leader * 0.01f)));
			if (retval.all_response_leader > 0)
				retval.add_response = Mathf.Max(1, System.Convert.ToInt32(chara.getResponse() * (retval.all_response_leader * 0.01f)));
			if (retval.all_wake_leader > 0)
				retval.add_wake = Mathf.Max(1, System.Convert.ToInt32(chara.getArousal() * (retval.all_wake_leader * 0.01f)));

			// 斉射用属性保持スキルはここ
			retval.combi_s_all += retval.s_ms_attack_command;
			retval.combi_def_s_all += retval.s_ms_guard_command;
			retval.combi_m_all += retval.m_ms_attack_command;
			retval.combi_def_m_all += retval.m_ms_guard_command;
			retval.combi_l_all += retval.l_ms_attack_command;
			retval.combi_def_l_all += retval.l_ms_guard_command;
		}
		// 隊員の場合
		else
		{
			// 001.隊員パワー増加比例分.
			if (retval.s_leader_normal + retval.all_leader_normal > 0)
				retval.add_sl_power = Mathf.Max(1, System.Convert.ToInt32(chara.getPower_Close() * ((retval.s_leader_normal + retval.all_leader_normal) * 0.01f)));
			// Members use the same _normal rates as ace units, but apply them to the character's
			// stats instead of the ace stats.
			if (retval.m_leader_normal + retval.all_leader_normal > 0)
				retval.add_ml_power = Mathf.Max(1, System.Convert.ToInt32(chara.getPower_Middle() * ((retval.m_leader_normal + retval.all_leader_normal) * 0.01f)));
			if (retval.l_leader_normal + retval.all_leader_normal > 0)
				retval.add_ll_power = Mathf.Max(1, System.Convert.ToInt32(chara.getPower_Far() * ((retval.l_leader_normal + retval.all_leader_normal) * 0.01f)));

			// 002,003,004.隊員補正増加比例分.
			if (retval.all_defence_leader_normal > 0)
				retval.add_defence = Mathf.Max(1, System.Convert.ToInt32(chara.getDefence() * (retval.all_defence_leader_normal * 0.01f)));
			if (retval.all_response_leader_normal > 0)
				retval.add_response = Mathf.Max(1, System.Convert.ToInt32(chara.getResponse() * (retval.all_response_leader_normal * 0.01f)));
			if (retval.all_wake_leader_normal > 0)
				retval.add_wake = Mathf.Max(1, System.Convert.ToInt32(chara.getArousal() * (retval.all_wake_leader_normal * 0.01f)));

			// 斉射用属性保持スキルはここ
			retval.combi_s_all += retval.s_ms_attack_command_normal;
			retval.combi_def_s_all += retval.s_ms_guard_command_normal;
			retval.combi_m_all += retval.m_ms_attack_command_normal;
			retval.combi_def_m_all += retval.m_ms_guard_command_normal;
			retval.combi_l_all += retval.l_ms_attack_command_normal;
			// Command rates are added onto the existing combi totals, so values already in the
			// clone are kept; captain skill handling follows only in this member branch, after
			// every addition above.
			retval.combi_def_l_all += retval.l_ms_guard_command_normal;

			// 隊長スキルの判定（キャラ情報が有効でないと制度が無いし・・・）
			SetCaptainSkill(_owner, retval, chara);
		}

		return retval;
	}
	
}
