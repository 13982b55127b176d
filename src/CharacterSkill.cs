/*
 * Holds one character's numeric skill effects and turns a stored template into the copy used in a
 * fight. Templates live in the static m_skillList and are found by id with a binary search.
 * getSkill, getEnableSkill and the getCharacterSkill overloads clone a template and let
 * CooperationSkill derive the *_all and *_sum totals from the unit counts in a ForceInfo. They
 * then scale leader, normal and captain percentages by the character's stats into the add_*
 * fields. ForceInfo.getInfo builds those counts from MachineParameter entries, combineWith and
 * operator + merge two skill sets field by field, and the is* predicates report which kinds of
 * effect are present.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Every field is public and mutable. Each builder below clones before changing anything, so a
/// template in m_skillList or a character's own skill object keeps its values through per-fight
/// derivation.
/// </summary>
public class CharacterSkill
{
	/// <summary>
	/// Sort key for m_skillList. searchSkill compares only this field, so the list must be in
	/// ascending id order for a lookup to land on the right entry.
	/// </summary>
	public short id;

	public short c_critical;

	public short m_critical;

	public short l_critical;

	public short c_power;

	public short m_power;

	public short l_power;

	public short defense;

	public short response;

	public short wake;

	/// <summary>
	/// The only float effect. combineWith adds it with no bound, and isActive and isSpacial test it
	/// against 0f.
	/// </summary>
	public float hp;

	public short ship;

	public byte morale;

	public byte speed_up;

	public short g_battle;

	public short s_battle;

	public short w_battle;

	public short a_battle;

	public short special;

	public short stemi_close;

	public short stemi_middle;

	public short stemi_fer;

	public short ship_battle;

	public short long_battle;

	public short cc_defence;

	public short cm_defence;

	public short cf_defence;

	public short battle_time;

	public byte ship_speed;

	public short ship_defense;

	public short ship_response;

	public short sq_close;

	public short sq_middle;

	public short sq_fer;

	public short sq_close_normal;

	public short sq_middle_normal;

	public short sq_fer_normal;

	public byte def_shock;

	public byte s_boost;

	public byte m_boost;

	public byte l_boost;

	public short full_boost;

	public short g_reasonable;

	public short s_reasonable;

	public short w_reasonable;

	public byte chara_boost;

	public byte chara_boost_normal;

	public short s_leader;

	public short m_leader;

	public short l_leader;

	public short all_leader;

	public short s_leader_normal;

	public short m_leader_normal;

	public short l_leader_normal;

	public short all_leader_normal;

	public short shot_hit_add;

	public short shot_cli_add;

	public short shock_hit_add;

	public short fight_hit_add;

	public short beam_fight_hit_add;

	public short bullet_hit_add;

	public short beam_hit_add;

	public short special_beam_hit_add;

	public short shock_cli_add;

	public short fight_cli_add;

	public short beam_fight_cli_add;

	public short bullet_cli_add;

	public short beam_cli_add;

	public short special_beam_cli_add;

	public short all_hit_add;

	/// <summary>
	/// The builders overwrite this int with a percentage of the character's close power, and
	/// SetCaptainSkill adds to it. Being an int, combineWith sums it without a short cast.
	/// </summary>
	public int add_sl_power;

	public int add_ml_power;

	public int add_ll_power;

	public short combi_s_add;

	public short combi_s_multi;

	public short combi_m_add;

	public short combi_m_multi;

	public short combi_l_add;

	public short combi_l_multi;

	/// <summary>
	/// CooperationSkill sets this to only the multi part of the close cooperation bonus. For
	/// example, combi_s_multi 2 with five counted units gives 4, without combi_s_add.
	/// </summary>
	public short m_enemy_combi_s_multi;

	public short m_enemy_combi_m_multi;

	public short m_enemy_combi_l_multi;

	public short combi_def_s_add;

	public short combi_def_s_multi;

	public short combi_def_m_add;

	public short combi_def_m_multi;

	public short combi_def_l_add;

	public short combi_def_l_multi;

	/// <summary>
	/// CooperationSkill zeroes this on every clone whose owner is not a ship.
	/// </summary>
	public short ship_support_add;

	/// <summary>
	/// Derived totals. CooperationSkill overwrites them once the matching unit count reaches 3, and
	/// the builders then add command and captain values on top.
	/// </summary>
	public short combi_s_all;

	public short combi_m_all;

	public short combi_l_all;

	public short combi_def_s_all;

	public short combi_def_m_all;

	public short combi_def_l_all;

	public short wake_attack;

	public short combi_wake_all;

	public short combi_def_wake_all;

	public short combi_wake_add;

	public short combi_wake_multi;

	public short combi_def_wake_add;

	public short combi_def_wake_multi;

	public short combi_rightness_g_add;

	public short combi_rightness_g_multi;

	public short combi_rightness_s_add;

	public short combi_rightness_s_multi;

	public short combi_rightness_w_add;

	public short combi_rightness_w_multi;

	public short combi_def_rightness_g_add;

	public short combi_def_rightness_g_multi;

	public short combi_def_rightness_s_add;

	public short combi_def_rightness_s_multi;

	public short combi_def_rightness_w_add;

	public short combi_def_rightness_w_multi;

	public short combi_series_add;

	public short combi_series_multi;

	public short combi_def_series_add;

	public short combi_def_series_multi;

	/// <summary>
	/// Filled by ForceInfo.GetSeriesCooperation, which adds one bonus per series group of three or
	/// more units.
	/// </summary>
	public short combi_series_all;

	public short combi_def_series_all;

	/// <summary>
	/// ParShort is initialised from the int 0 through its own conversion. combineWith merges it
	/// with ParShort's + operator, and isActive and isSpacial read it through a short cast.
	/// </summary>
	public ParShort three_way = 0;

	public ParShort three_way_dis = 0;

	public byte allRange;

	public byte pressure;

	public short close_assist_hit;

	public short close_assist_critical;

	public short feeling_hit;

	public short feeling_critical;

	public short luck;

	public byte three_way_nullity;

	public byte luck_shot;

	public short enormous;

	public short fixing_damage_par_s;

	public byte fixing_damage_nullity_s;

	public short fixing_damage_par_m;

	public byte fixing_damage_nullity_m;

	public short fixing_damage_par_l;

	public byte fixing_damage_nullity_l;

	public short special_hit_add;

	public short special_cli_add;

	public byte luck_hit_s;

	public byte luck_hit_m;

	public byte luck_hit_l;

	public byte explosion_down_s;

	public byte explosion_down_m;

	public byte explosion_down_l;

	public short combi_ground_add;

	public short combi_ground_multi;

	public short combi_space_add;

	public short combi_space_multi;

	public short combi_underwater_add;

	public short combi_underwater_multi;

	public short combi_def_ground_add;

	public short combi_def_ground_multi;

	public short combi_def_space_add;

	public short combi_def_space_multi;

	public short combi_def_underwater_add;

	public short combi_def_underwater_multi;

	/// <summary>
	/// Terrain totals built by CooperationSkill from two tiers: the combi_*_add/_multi pair from
	/// four units, and the combi_rightness_* pair from three (water uses three for both).
	/// </summary>
	public short combi_ground_sum;

	public short combi_space_sum;

	public short combi_underwater_sum;

	public short combi_def_ground_sum;

	public short combi_def_space_sum;

	public short combi_def_underwater_sum;

	public short s_shock_guard;

	public short m_shock_guard;

	public short l_shock_guard;

	public short s_fight_guard;

	public short m_fight_guard;

	public short l_fight_guard;

	public short s_beam_fight_guard;

	public short m_beam_fight_guard;

	public short l_beam_fight_guard;

	public short s_bullet_guard;

	public short m_bullet_guard;

	public short l_bullet_guard;

	public short s_beam_guard;

	public short m_beam_guard;

	public short l_beam_guard;

	public short s_special_beam_guard;

	public short m_special_beam_guard;

	public short l_special_beam_guard;

	public short s_special_guard;

	public short m_special_guard;

	public short l_special_guard;

	public short s_ms_attack_command;

	public short m_ms_attack_command;

	public short l_ms_attack_command;

	public short s_ms_guard_command;

	public short m_ms_guard_command;

	public short l_ms_guard_command;

	public short s_captain;

	public short m_captain;

	public short l_captain;

	public short all_captain;

	public short s_ms_attack_captain;

	public short m_ms_attack_captain;

	public short l_ms_attack_captain;

	public short s_ms_guard_captain;

	public short m_ms_guard_captain;

	public short l_ms_guard_captain;

	public byte long_morale;

	public short all_range_shock_guard;

	public short all_range_fight_guard;

	public short all_range_beam_fight_guard;

	public short all_range_bullet_guard;

	public short all_range_beam_guard;

	public short all_range_special_beam_guard;

	public short all_range_special_guard;

	public short s_all_category_guard;

	public short m_all_category_guard;

	public short l_all_category_guard;

	public short full_guard;

	public byte anti_pressure;

	/// <summary>
	/// 0 means no range change. CanChangeRange treats any value above 0 as present, but
	/// ConvertRange rewrites ranges only for 1 to 3. combineWith collects these values in
	/// m_changeRanges rather than summing them.
	/// </summary>
	public byte change_range;

	public short s_ms_attack_command_normal;

	public short m_ms_attack_command_normal;

	public short l_ms_attack_command_normal;

	public short s_ms_guard_command_normal;

	public short m_ms_guard_command_normal;

	public short l_ms_guard_command_normal;

	public short all_defence_leader;

	public short all_defence_leader_normal;

	public short all_defence_captain;

	public short all_response_leader;

	public short all_response_leader_normal;

	public short all_response_captain;

	public short all_wake_leader;

	public short all_wake_leader_normal;

	public short all_wake_captain;

	/// <summary>
	/// Filled from the character's defence by leader, normal or captain percentages. The captain
	/// value replaces the others rather than adding to them.
	/// </summary>
	public int add_defence;

	public int add_response;

	public int add_wake;

	/// <summary>
	/// Distinct change_range values gathered from the skills merged in through combineWith. Stays
	/// null until the first such merge, and never holds this instance's own change_range.
	/// </summary>
	private List<byte> m_changeRanges;

	/// <summary>
	/// Series id 0 is one of the two values ForceInfo.IsEnableSeriesId rejects.
	/// </summary>
	public const byte INVALID_SERIES_ID = 0;

	/// <summary>
	/// Adds every effect of vec1 into this instance in place; a null vec1 leaves it unchanged. The
	/// sums are symmetric, so a.combineWith(b) and b.combineWith(a) give the same numbers, apart
	/// from m_changeRanges, which takes only the argument's change_range.
	/// </summary>
	public void combineWith(CharacterSkill vec1)
	{
		if (vec1 == null)
		{
			return;
		}
		// Plain sums are cast back to short and wrap past 32767: 30000 plus 5000 is stored as
		// -30536.
		c_critical = (short)(vec1.c_critical + c_critical);
		m_critical = (short)(vec1.m_critical + m_critical);
		l_critical = (short)(vec1.l_critical + l_critical);
		c_power = (short)(vec1.c_power + c_power);
		m_power = (short)(vec1.m_power + m_power);
		l_power = (short)(vec1.l_power + l_power);
		defense = (short)(vec1.defense + defense);
		response = (short)(vec1.response + response);
		wake = (short)(vec1.wake + wake);
		// hp is a float and is added without any bound.
		hp = vec1.hp + hp;
		ship = (short)(vec1.ship + ship);
		// Clamped fields cap the merged value: morale 5 plus 6 gives 11, stored as 8. The addition
		// happens in int before the clamp, so byte fields cannot wrap here.
		morale = (byte)Mathf.Clamp(vec1.morale + morale, 0, 8);
		speed_up = (byte)Mathf.Clamp(vec1.speed_up + speed_up, 0, 8);
		g_battle = (short)(vec1.g_battle + g_battle);
		s_battle = (short)(vec1.s_battle + s_battle);
		w_battle = (short)(vec1.w_battle + w_battle);
		a_battle = (short)(vec1.a_battle + a_battle);
		special = (short)(vec1.special + special);
		stemi_close = (short)(vec1.stemi_close + stemi_close);
		stemi_middle = (short)(vec1.stemi_middle + stemi_middle);
		stemi_fer = (short)(vec1.stemi_fer + stemi_fer);
		ship_battle = (short)(vec1.ship_battle + ship_battle);
		// long_battle and battle_time are shorts kept in 0..4, and ship_speed is a byte with the
		// same range.
		long_battle = (short)Mathf.Clamp(vec1.long_battle + long_battle, 0, 4);
		cc_defence = (short)(vec1.cc_defence + cc_defence);
		cm_defence = (short)(vec1.cm_defence + cm_defence);
		cf_defence = (short)(vec1.cf_defence + cf_defence);
		battle_time = (short)Mathf.Clamp(vec1.battle_time + battle_time, 0, 4);
		ship_speed = (byte)Mathf.Clamp(vec1.ship_speed + ship_speed, 0, 4);
		ship_defense = (short)(vec1.ship_defense + ship_defense);
		ship_response = (short)(vec1.ship_response + ship_response);
		sq_close = (short)(vec1.sq_close + sq_close);
		sq_middle = (short)(vec1.sq_middle + sq_middle);
		sq_fer = (short)(vec1.sq_fer + sq_fer);
		sq_close_normal = (short)(vec1.sq_close_normal + sq_close_normal);
		sq_middle_normal = (short)(vec1.sq_middle_normal + sq_middle_normal);
		sq_fer_normal = (short)(vec1.sq_fer_normal + sq_fer_normal);
		// def_shock stays in 0..100, and each of the three range boosts in 0..10.
		def_shock = (byte)Mathf.Clamp(vec1.def_shock + def_shock, 0, 100);
		s_boost = (byte)Mathf.Clamp(vec1.s_boost + s_boost, 0, 10);
		m_boost = (byte)Mathf.Clamp(vec1.m_boost + m_boost, 0, 10);
		l_boost = (byte)Mathf.Clamp(vec1.l_boost + l_boost, 0, 10);
		// full_boost is clamped to 0..8 and passes through a byte cast on its way into the short
		// field.
		full_boost = (byte)Mathf.Clamp(vec1.full_boost + full_boost, 0, 8);
		// Both character boost fields cap at 20.
		chara_boost = (byte)Mathf.Clamp(vec1.chara_boost + chara_boost, 0, 20);
		chara_boost_normal = (byte)Mathf.Clamp(vec1.chara_boost_normal + chara_boost_normal, 0, 20);
		s_leader = (short)(vec1.s_leader + s_leader);
		m_leader = (short)(vec1.m_leader + m_leader);
		l_leader = (short)(vec1.l_leader + l_leader);
		all_leader = (short)(vec1.all_leader + all_leader);
		s_leader_normal = (short)(vec1.s_leader_normal + s_leader_normal);
		m_leader_normal = (short)(vec1.m_leader_normal + m_leader_normal);
		l_leader_normal = (short)(vec1.l_leader_normal + l_leader_normal);
		all_leader_normal = (short)(vec1.all_leader_normal + all_leader_normal);
		shot_cli_add = (short)(vec1.shot_cli_add + shot_cli_add);
		shot_hit_add = (short)(vec1.shot_hit_add + shot_hit_add);
		shock_hit_add = (short)(vec1.shock_hit_add + shock_hit_add);
		fight_hit_add = (short)(vec1.fight_hit_add + fight_hit_add);
		beam_fight_hit_add = (short)(vec1.beam_fight_hit_add + beam_fight_hit_add);
		bullet_hit_add = (short)(vec1.bullet_hit_add + bullet_hit_add);
		beam_hit_add = (short)(vec1.beam_hit_add + beam_hit_add);
		special_beam_hit_add = (short)(vec1.special_beam_hit_add + special_beam_hit_add);
		shock_cli_add = (short)(vec1.shock_cli_add + shock_cli_add);
		fight_cli_add = (short)(vec1.fight_cli_add + fight_cli_add);
		beam_fight_cli_add = (short)(vec1.beam_fight_cli_add + beam_fight_cli_add);
		bullet_cli_add = (short)(vec1.bullet_cli_add + bullet_cli_add);
		beam_cli_add = (short)(vec1.beam_cli_add + beam_cli_add);
		special_beam_cli_add = (short)(vec1.special_beam_cli_add + special_beam_cli_add);
		all_hit_add = (short)(vec1.all_hit_add + all_hit_add);
		// The add_*_power fields are ints and are summed with no cast or clamp.
		add_sl_power = vec1.add_sl_power + add_sl_power;
		add_ml_power = vec1.add_ml_power + add_ml_power;
		add_ll_power = vec1.add_ll_power + add_ll_power;
		combi_s_add = (short)(vec1.combi_s_add + combi_s_add);
		combi_m_add = (short)(vec1.combi_m_add + combi_m_add);
		combi_l_add = (short)(vec1.combi_l_add + combi_l_add);
		combi_s_multi = (short)(vec1.combi_s_multi + combi_s_multi);
		combi_m_multi = (short)(vec1.combi_m_multi + combi_m_multi);
		combi_l_multi = (short)(vec1.combi_l_multi + combi_l_multi);
		m_enemy_combi_s_multi = (short)(vec1.m_enemy_combi_s_multi + m_enemy_combi_s_multi);
		m_enemy_combi_m_multi = (short)(vec1.m_enemy_combi_m_multi + m_enemy_combi_m_multi);
		m_enemy_combi_l_multi = (short)(vec1.m_enemy_combi_l_multi + m_enemy_combi_l_multi);
		combi_def_s_add = (short)(vec1.combi_def_s_add + combi_def_s_add);
		combi_def_m_add = (short)(vec1.combi_def_m_add + combi_def_m_add);
		combi_def_l_add = (short)(vec1.combi_def_l_add + combi_def_l_add);
		combi_def_s_multi = (short)(vec1.combi_def_s_multi + combi_def_s_multi);
		combi_def_m_multi = (short)(vec1.combi_def_m_multi + combi_def_m_multi);
		combi_def_l_multi = (short)(vec1.combi_def_l_multi + combi_def_l_multi);
		ship_support_add = (short)(vec1.ship_support_add + ship_support_add);
		combi_s_all = (short)(vec1.combi_s_all + combi_s_all);
		combi_m_all = (short)(vec1.combi_m_all + combi_m_all);
		combi_l_all = (short)(vec1.combi_l_all + combi_l_all);
		combi_def_s_all = (short)(vec1.combi_def_s_all + combi_def_s_all);
		combi_def_m_all = (short)(vec1.combi_def_m_all + combi_def_m_all);
		combi_def_l_all = (short)(vec1.combi_def_l_all + combi_def_l_all);
		wake_attack = (short)(vec1.wake_attack + wake_attack);
		combi_wake_all = (short)(vec1.combi_wake_all + combi_wake_all);
		combi_def_wake_all = (short)(vec1.combi_def_wake_all + combi_def_wake_all);
		combi_wake_add = (short)(vec1.combi_wake_add + combi_wake_add);
		combi_wake_multi = (short)(vec1.combi_wake_multi + combi_wake_multi);
		combi_def_wake_add = (short)(vec1.combi_def_wake_add + combi_def_wake_add);
		combi_def_wake_multi = (short)(vec1.combi_def_wake_multi + combi_def_wake_multi);
		combi_rightness_g_add = (short)(vec1.combi_rightness_g_add + combi_rightness_g_add);
		combi_rightness_g_multi = (short)(vec1.combi_rightness_g_multi + combi_rightness_g_multi);
		combi_rightness_s_add = (short)(vec1.combi_rightness_s_add + combi_rightness_s_add);
		combi_rightness_s_multi = (short)(vec1.combi_rightness_s_multi + combi_rightness_s_multi);
		combi_rightness_w_add = (short)(vec1.combi_rightness_w_add + combi_rightness_w_add);
		combi_rightness_w_multi = (short)(vec1.combi_rightness_w_multi + combi_rightness_w_multi);
		combi_def_rightness_g_add = (short)(vec1.combi_def_rightness_g_add + combi_def_rightness_g_add);
		combi_def_rightness_g_multi = (short)(vec1.combi_def_rightness_g_multi + combi_def_rightness_g_multi);
		combi_def_rightness_s_add = (short)(vec1.combi_def_rightness_s_add + combi_def_rightness_s_add);
		combi_def_rightness_s_multi = (short)(vec1.combi_def_rightness_s_multi + combi_def_rightness_s_multi);
		combi_def_rightness_w_add = (short)(vec1.combi_def_rightness_w_add + combi_def_rightness_w_add);
		combi_def_rightness_w_multi = (short)(vec1.combi_def_rightness_w_multi + combi_def_rightness_w_multi);
		combi_series_add = (short)(vec1.combi_series_add + combi_series_add);
		combi_series_multi = (short)(vec1.combi_series_multi + combi_series_multi);
		combi_def_series_add = (short)(vec1.combi_def_series_add + combi_def_series_add);
		combi_def_series_multi = (short)(vec1.combi_def_series_multi + combi_def_series_multi);
		combi_series_all = (short)(vec1.combi_series_all + combi_series_all);
		combi_def_series_all = (short)(vec1.combi_def_series_all + combi_def_series_all);
		// ParShort values are merged with that type's own + operator.
		three_way = vec1.three_way + three_way;
		three_way_dis = vec1.three_way_dis + three_way_dis;
		// allRange and pressure cap at 50.
		allRange = (byte)Mathf.Clamp(vec1.allRange + allRange, 0, 50);
		pressure = (byte)Mathf.Clamp(vec1.pressure + pressure, 0, 50);
		close_assist_hit = (short)(vec1.close_assist_hit + close_assist_hit);
		close_assist_critical = (short)(vec1.close_assist_critical + close_assist_critical);
		feeling_hit = (short)(vec1.feeling_hit + feeling_hit);
		feeling_critical = (short)(vec1.feeling_critical + feeling_critical);
		// luck is a short but clamped to 0..100, so a negative total ends at 0.
		luck = (short)Mathf.Clamp(vec1.luck + luck, 0, 100);
		// luck_shot and three_way_nullity cap at 8.
		luck_shot = (byte)Mathf.Clamp(vec1.luck_shot + luck_shot, 0, 8);
		three_way_nullity = (byte)Mathf.Clamp(vec1.three_way_nullity + three_way_nullity, 0, 8);
		// The upper bound equals short.MaxValue, so enormous saturates at 32767 instead of
		// wrapping, and a negative total becomes 0.
		enormous = (short)Mathf.Clamp(vec1.enormous + enormous, 0, 32767);
		// For each size, the nullity field caps at 8 and the damage percentage at 30.
		fixing_damage_nullity_s = (byte)Mathf.Clamp(vec1.fixing_damage_nullity_s + fixing_damage_nullity_s, 0, 8);
		fixing_damage_par_s = (short)Mathf.Clamp(vec1.fixing_damage_par_s + fixing_damage_par_s, 0, 30);
		fixing_damage_nullity_m = (byte)Mathf.Clamp(vec1.fixing_damage_nullity_m + fixing_damage_nullity_m, 0, 8);
		fixing_damage_par_m = (short)Mathf.Clamp(vec1.fixing_damage_par_m + fixing_damage_par_m, 0, 30);
		fixing_damage_nullity_l = (byte)Mathf.Clamp(vec1.fixing_damage_nullity_l + fixing_damage_nullity_l, 0, 8);
		fixing_damage_par_l = (short)Mathf.Clamp(vec1.fixing_damage_par_l + fixing_damage_par_l, 0, 30);
		// special_cli_add and special_hit_add are held in 0..100, unlike the other hit and
		// critical additions above, which are plain sums.
		special_cli_add = (short)Mathf.Clamp(vec1.special_cli_add + special_cli_add, 0, 100);
		special_hit_add = (short)Mathf.Clamp(vec1.special_hit_add + special_hit_add, 0, 100);
		// The luck_hit and explosion_down fields for all three sizes cap at 50.
		luck_hit_s = (byte)Mathf.Clamp(vec1.luck_hit_s + luck_hit_s, 0, 50);
		luck_hit_m = (byte)Mathf.Clamp(vec1.luck_hit_m + luck_hit_m, 0, 50);
		luck_hit_l = (byte)Mathf.Clamp(vec1.luck_hit_l + luck_hit_l, 0, 50);
		explosion_down_s = (byte)Mathf.Clamp(vec1.explosion_down_s + explosion_down_s, 0, 50);
		explosion_down_m = (byte)Mathf.Clamp(vec1.explosion_down_m + explosion_down_m, 0, 50);
		explosion_down_l = (byte)Mathf.Clamp(vec1.explosion_down_l + explosion_down_l, 0, 50);
		// Terrain add, multi and sum fields are plain sums. In a merged skill, *_sum values
		// already derived by CooperationSkill are added together, not recomputed.
		combi_ground_add = (short)(vec1.combi_ground_add + combi_ground_add);
		combi_ground_multi = (short)(vec1.combi_ground_multi + combi_ground_multi);
		combi_space_add = (short)(vec1.combi_space_add + combi_space_add);
		combi_space_multi = (short)(vec1.combi_space_multi + combi_space_multi);
		combi_underwater_add = (short)(vec1.combi_underwater_add + combi_underwater_add);
		combi_underwater_multi = (short)(vec1.combi_underwater_multi + combi_underwater_multi);
		combi_def_ground_add = (short)(vec1.combi_def_ground_add + combi_def_ground_add);
		combi_def_ground_multi = (short)(vec1.combi_def_ground_multi + combi_def_ground_multi);
		combi_def_space_add = (short)(vec1.combi_def_space_add + combi_def_space_add);
		combi_def_space_multi = (short)(vec1.combi_def_space_multi + combi_def_space_multi);
		combi_def_underwater_add = (short)(vec1.combi_def_underwater_add + combi_def_underwater_add);
		combi_def_underwater_multi = (short)(vec1.combi_def_underwater_multi + combi_def_underwater_multi);
		combi_ground_sum = (short)(vec1.combi_ground_sum + combi_ground_sum);
		combi_space_sum = (short)(vec1.combi_space_sum + combi_space_sum);
		combi_underwater_sum = (short)(vec1.combi_underwater_sum + combi_underwater_sum);
		combi_def_ground_sum = (short)(vec1.combi_def_ground_sum + combi_def_ground_sum);
		combi_def_space_sum = (short)(vec1.combi_def_space_sum + combi_def_space_sum);
		combi_def_underwater_sum = (short)(vec1.combi_def_underwater_sum + combi_def_underwater_sum);
		// Every per-size guard field is held in 0..50.
		s_shock_guard = (short)Mathf.Clamp(vec1.s_shock_guard + s_shock_guard, 0, 50);
		m_shock_guard = (short)Mathf.Clamp(vec1.m_shock_guard + m_shock_guard, 0, 50);
		l_shock_guard = (short)Mathf.Clamp(vec1.l_shock_guard + l_shock_guard, 0, 50);
		s_fight_guard = (short)Mathf.Clamp(vec1.s_fight_guard + s_fight_guard, 0, 50);
		m_fight_guard = (short)Mathf.Clamp(vec1.m_fight_guard + m_fight_guard, 0, 50);
		l_fight_guard = (short)Mathf.Clamp(vec1.l_fight_guard + l_fight_guard, 0, 50);
		s_beam_fight_guard = (short)Mathf.Clamp(vec1.s_beam_fight_guard + s_beam_fight_guard, 0, 50);
		m_beam_fight_guard = (short)Mathf.Clamp(vec1.m_beam_fight_guard + m_beam_fight_guard, 0, 50);
		l_beam_fight_guard = (short)Mathf.Clamp(vec1.l_beam_fight_guard + l_beam_fight_guard, 0, 50);
		s_bullet_guard = (short)Mathf.Clamp(vec1.s_bullet_guard + s_bullet_guard, 0, 50);
		m_bullet_guard = (short)Mathf.Clamp(vec1.m_bullet_guard + m_bullet_guard, 0, 50);
		l_bullet_guard = (short)Mathf.Clamp(vec1.l_bullet_guard + l_bullet_guard, 0, 50);
		s_beam_guard = (short)Mathf.Clamp(vec1.s_beam_guard + s_beam_guard, 0, 50);
		m_beam_guard = (short)Mathf.Clamp(vec1.m_beam_guard + m_beam_guard, 0, 50);
		l_beam_guard = (short)Mathf.Clamp(vec1.l_beam_guard + l_beam_guard, 0, 50);
		s_special_beam_guard = (short)Mathf.Clamp(vec1.s_special_beam_guard + s_special_beam_guard, 0, 50);
		m_special_beam_guard = (short)Mathf.Clamp(vec1.m_special_beam_guard + m_special_beam_guard, 0, 50);
		l_special_beam_guard = (short)Mathf.Clamp(vec1.l_special_beam_guard + l_special_beam_guard, 0, 50);
		s_special_guard = (short)Mathf.Clamp(vec1.s_special_guard + s_special_guard, 0, 50);
		m_special_guard = (short)Mathf.Clamp(vec1.m_special_guard + m_special_guard, 0, 50);
		l_special_guard = (short)Mathf.Clamp(vec1.l_special_guard + l_special_guard, 0, 50);
		// Command and captain fields are plain sums with no cap.
		s_ms_attack_command = (short)(vec1.s_ms_attack_command + s_ms_attack_command);
		m_ms_attack_command = (short)(vec1.m_ms_attack_command + m_ms_attack_command);
		l_ms_attack_command = (short)(vec1.l_ms_attack_command + l_ms_attack_command);
		s_ms_guard_command = (short)(vec1.s_ms_guard_command + s_ms_guard_command);
		m_ms_guard_command = (short)(vec1.m_ms_guard_command + m_ms_guard_command);
		l_ms_guard_command = (short)(vec1.l_ms_guard_command + l_ms_guard_command);
		s_captain = (short)(vec1.s_captain + s_captain);
		m_captain = (short)(vec1.m_captain + m_captain);
		l_captain = (short)(vec1.l_captain + l_captain);
		all_captain = (short)(vec1.all_captain + all_captain);
		s_ms_attack_captain = (short)(vec1.s_ms_attack_captain + s_ms_attack_captain);
		m_ms_attack_captain = (short)(vec1.m_ms_attack_captain + m_ms_attack_captain);
		l_ms_attack_captain = (short)(vec1.l_ms_attack_captain + l_ms_attack_captain);
		s_ms_guard_captain = (short)(vec1.s_ms_guard_captain + s_ms_guard_captain);
		m_ms_guard_captain = (short)(vec1.m_ms_guard_captain + m_ms_guard_captain);
		l_ms_guard_captain = (short)(vec1.l_ms_guard_captain + l_ms_guard_captain);
		// long_morale is capped at 7, one below the other small caps of 8.
		long_morale = (byte)Mathf.Clamp(vec1.long_morale + long_morale, 0, 7);
		// All-range guards, per-size all-category guards and full_guard also cap at 50.
		all_range_shock_guard = (short)Mathf.Clamp(vec1.all_range_shock_guard + all_range_shock_guard, 0, 50);
		all_range_fight_guard = (short)Mathf.Clamp(vec1.all_range_fight_guard + all_range_fight_guard, 0, 50);
		all_range_beam_fight_guard = (short)Mathf.Clamp(vec1.all_range_beam_fight_guard + all_range_beam_fight_guard, 0, 50);
		all_range_bullet_guard = (short)Mathf.Clamp(vec1.all_range_bullet_guard + all_range_bullet_guard, 0, 50);
		all_range_beam_guard = (short)Mathf.Clamp(vec1.all_range_beam_guard + all_range_beam_guard, 0, 50);
		all_range_special_beam_guard = (short)Mathf.Clamp(vec1.all_range_special_beam_guard + all_range_special_beam_guard, 0, 50);
		all_range_special_guard = (short)Mathf.Clamp(vec1.all_range_special_guard + all_range_special_guard, 0, 50);
		s_all_category_guard = (short)Mathf.Clamp(vec1.s_all_category_guard + s_all_category_guard, 0, 50);
		m_all_category_guard = (short)Mathf.Clamp(vec1.m_all_category_guard + m_all_category_guard, 0, 50);
		l_all_category_guard = (short)Mathf.Clamp(vec1.l_all_category_guard + l_all_category_guard, 0, 50);
		full_guard = (short)Mathf.Clamp(vec1.full_guard + full_guard, 0, 50);
		// anti_pressure is held in 0..100.
		anti_pressure = (byte)Mathf.Clamp(vec1.anti_pressure + anti_pressure, 0, 100);
		// change_range is not summed. Each nonzero value from vec1 goes into m_changeRanges, which
		// is created on first use, and this instance's own change_range field stays as it was.
		if (vec1.CanChangeRange())
		{
			if (m_changeRanges == null)
			{
				m_changeRanges = new List<byte>();
			}
			// Duplicate check: merging in two skills that both have change_range 2 leaves the list
			// as [2].
			if (!m_changeRanges.Any((byte _range) => _range == vec1.change_range))
			{
				m_changeRanges.Add(vec1.change_range);
			}
		}
		// The _normal commands and the defence, response and wake leader and captain percentages
		// are plain sums.
		s_ms_attack_command_normal = (short)(vec1.s_ms_attack_command_normal + s_ms_attack_command_normal);
		m_ms_attack_command_normal = (short)(vec1.m_ms_attack_command_normal + m_ms_attack_command_normal);
		l_ms_attack_command_normal = (short)(vec1.l_ms_attack_command_normal + l_ms_attack_command_normal);
		s_ms_guard_command_normal = (short)(vec1.s_ms_guard_command_normal + s_ms_guard_command_normal);
		m_ms_guard_command_normal = (short)(vec1.m_ms_guard_command_normal + m_ms_guard_command_normal);
		l_ms_guard_command_normal = (short)(vec1.l_ms_guard_command_normal + l_ms_guard_command_normal);
		all_defence_leader = (short)(vec1.all_defence_leader + all_defence_leader);
		all_defence_leader_normal = (short)(vec1.all_defence_leader_normal + all_defence_leader_normal);
		all_defence_captain = (short)(vec1.all_defence_captain + all_defence_captain);
		all_response_leader = (short)(vec1.all_response_leader + all_response_leader);
		all_response_leader_normal = (short)(vec1.all_response_leader_normal + all_response_leader_normal);
		all_response_captain = (short)(vec1.all_response_captain + all_response_captain);
		all_wake_leader = (short)(vec1.all_wake_leader + all_wake_leader);
		all_wake_leader_normal = (short)(vec1.all_wake_leader_normal + all_wake_leader_normal);
		all_wake_captain = (short)(vec1.all_wake_captain + all_wake_captain);
		add_defence = (short)(vec1.add_defence + add_defence);
		add_response = (short)(vec1.add_response + add_response);
		add_wake = (short)(vec1.add_wake + add_wake);
	}

	/// <summary>
	/// Returns a fixed text key that does not depend on the stored ranges.
	/// </summary>
	public string GetChangeRangeSkillText()
	{
		return "change_range";
	}

	/// <summary>
	/// When no range was merged, it returns a fresh empty list that is not kept, so adding to it
	/// changes nothing. Otherwise it returns the stored list itself, and changes made through it
	/// show up here.
	/// </summary>
	public List<byte> GetChangeRangeList()
	{
		return m_changeRanges ?? new List<byte>();
	}

	/// <summary>
	/// MemberwiseClone copies every value field but copies the m_changeRanges reference, so a clone
	/// and its source share one list when the source had one. A range merged into the clone then
	/// also appears in the source.
	/// </summary>
	public CharacterSkill clone()
	{
		return (CharacterSkill)MemberwiseClone();
	}

	/// <summary>
	/// True when any effect can apply for the given force and terrain. The long condition is the
	/// all-idle case: every effect field must be 0 or below (for byte fields, exactly 0). g_battle,
	/// s_battle and w_battle count only when BattleMath.isRightness returns above 0 for 1, 2 or 3
	/// with ground. Each size or terrain cooperation set counts only once its unit count meets the
	/// threshold: 3 for the sizes, 4 for ground and space.
	/// </summary>
	public bool isActive(ForceInfo info, byte ground)
	{
		if (c_critical <= 0 && m_critical <= 0 && l_critical <= 0 && c_power <= 0 && m_power <= 0 && l_power <= 0 && defense <= 0 && response <= 0 && wake <= 0 && hp <= 0f && ship <= 0 && morale <= 0 && speed_up <= 0 && (g_battle <= 0 || BattleMath.isRightness(1, ground) <= 0) && (s_battle <= 0 || BattleMath.isRightness(2, ground) <= 0) && (w_battle <= 0 || BattleMath.isRightness(3, ground) <= 0) && a_battle <= 0 && special <= 0 && stemi_close <= 0 && stemi_middle <= 0 && stemi_fer <= 0 && ship_battle <= 0 && long_battle <= 0 && cc_defence <= 0 && cm_defence <= 0 && cf_defence <= 0 && battle_time <= 0 && ship_speed <= 0 && ship_defense <= 0 && ship_response <= 0 && sq_close <= 0 && sq_middle <= 0 && sq_fer <= 0 && sq_close_normal <= 0 && sq_middle_normal <= 0 && sq_fer_normal <= 0 && def_shock <= 0 && s_boost <= 0 && m_boost <= 0 && l_boost <= 0 && full_boost <= 0 && chara_boost <= 0 && chara_boost_normal <= 0 && s_leader <= 0 && m_leader <= 0 && l_leader <= 0 && all_leader <= 0 && s_leader_normal <= 0 && m_leader_normal <= 0 && l_leader_normal <= 0 && all_leader_normal <= 0 && shot_cli_add <= 0 && shot_hit_add <= 0 && shock_hit_add <= 0 && fight_hit_add <= 0 && beam_fight_hit_add <= 0 && bullet_hit_add <= 0 && beam_hit_add <= 0 && special_beam_hit_add <= 0 && shock_cli_add <= 0 && fight_cli_add <= 0 && beam_fight_cli_add <= 0 && bullet_cli_add <= 0 && beam_cli_add <= 0 && special_beam_cli_add <= 0 && all_hit_add <= 0 && add_sl_power <= 0 && add_ml_power <= 0 && add_ll_power <= 0 && ship_support_add <= 0 && combi_s_all <= 0 && combi_m_all <= 0 && combi_l_all <= 0 && combi_def_s_all <= 0 && combi_def_m_all <= 0 && combi_def_l_all <= 0 && wake_attack <= 0 && combi_wake_all <= 0 && combi_def_wake_all <= 0 && combi_wake_add <= 0 && combi_wake_multi <= 0 && combi_def_wake_add <= 0 && combi_def_wake_multi <= 0 && combi_rightness_g_add <= 0 && combi_rightness_g_multi <= 0 && combi_rightness_s_add <= 0 && combi_rightness_s_multi <= 0 && combi_rightness_w_add <= 0 && combi_rightness_w_multi <= 0 && combi_def_rightness_g_add <= 0 && combi_def_rightness_g_multi <= 0 && combi_def_rightness_s_add <= 0 && combi_def_rightness_s_multi <= 0 && combi_def_rightness_w_add <= 0 && combi_def_rightness_w_multi <= 0 && combi_series_add <= 0 && combi_series_multi <= 0 && combi_def_series_add <= 0 && combi_def_series_multi <= 0 && combi_series_all <= 0 && combi_def_series_all <= 0 && (short)three_way == 0 && (short)three_way_dis == 0 && allRange <= 0 && pressure <= 0 && close_assist_hit <= 0 && close_assist_critical <= 0 && feeling_hit <= 0 && feeling_critical <= 0 && luck <= 0 && luck_shot <= 0 && three_way_nullity <= 0 && enormous <= 0 && fixing_damage_nullity_s <= 0 && fixing_damage_par_s <= 0 && fixing_damage_nullity_m <= 0 && fixing_damage_par_m <= 0 && fixing_damage_nullity_l <= 0 && fixing_damage_par_l <= 0 && special_cli_add <= 0 && special_hit_add <= 0 && luck_hit_s <= 0 && luck_hit_m <= 0 && luck_hit_l <= 0 && explosion_down_s <= 0 && explosion_down_m <= 0 && explosion_down_l <= 0 && combi_ground_sum <= 0 && combi_space_sum <= 0 && combi_underwater_sum <= 0 && combi_def_ground_sum <= 0 && combi_def_space_sum <= 0 && combi_def_underwater_sum <= 0 && s_shock_guard <= 0 && m_shock_guard <= 0 && l_shock_guard <= 0 && s_fight_guard <= 0 && m_fight_guard <= 0 && l_fight_guard <= 0 && s_beam_fight_guard <= 0 && m_beam_fight_guard <= 0 && l_beam_fight_guard <= 0 && s_bullet_guard <= 0 && m_bullet_guard <= 0 && l_bullet_guard <= 0 && s_beam_guard <= 0 && m_beam_guard <= 0 && l_beam_guard <= 0 && s_special_beam_guard <= 0 && m_special_beam_guard <= 0 && l_special_beam_guard <= 0 && s_special_guard <= 0 && m_special_guard <= 0 && l_special_guard <= 0 && s_ms_attack_command <= 0 && m_ms_attack_command <= 0 && l_ms_attack_command <= 0 && s_captain <= 0 && m_captain <= 0 && l_captain <= 0 && all_captain <= 0 && s_ms_attack_captain <= 0 && m_ms_attack_captain <= 0 && l_ms_attack_captain <= 0 && s_ms_guard_captain <= 0 && m_ms_guard_captain <= 0 && l_ms_guard_captain <= 0 && s_ms_guard_command <= 0 && m_ms_guard_command <= 0 && l_ms_guard_command <= 0 && long_morale <= 0 && all_range_shock_guard <= 0 && all_range_fight_guard <= 0 && all_range_beam_fight_guard <= 0 && all_range_bullet_guard <= 0 && all_range_beam_guard <= 0 && all_range_special_beam_guard <= 0 && all_range_special_guard <= 0 && s_all_category_guard <= 0 && m_all_category_guard <= 0 && l_all_category_guard <= 0 && full_guard <= 0 && anti_pressure <= 0 && !CanChangeRange() && s_ms_attack_command_normal <= 0 && m_ms_attack_command_normal <= 0 && l_ms_attack_command_normal <= 0 && s_ms_guard_command_normal <= 0 && m_ms_guard_command_normal <= 0 && l_ms_guard_command_normal <= 0 && all_defence_leader <= 0 && all_defence_leader_normal <= 0 && all_defence_captain <= 0 && all_response_leader <= 0 && all_response_leader_normal <= 0 && all_response_captain <= 0 && all_wake_leader <= 0 && all_wake_leader_normal <= 0 && all_wake_captain <= 0 && add_defence <= 0 && add_response <= 0 && add_wake <= 0 && !(info.m_numSUnit >= 3 && (combi_s_add > 0 || combi_s_multi > 0 || combi_def_s_add > 0 || combi_def_s_multi > 0)) && !(info.m_numMUnit >= 3 && (combi_m_add > 0 || combi_m_multi > 0 || combi_def_m_add > 0 || combi_def_m_multi > 0)) && !(info.m_numLUnit >= 3 && (combi_l_add > 0 || combi_l_multi > 0 || combi_def_l_add > 0 || combi_def_l_multi > 0)) && !(info.m_numGroundUnit >= 4 && (combi_ground_add > 0 || combi_ground_multi > 0 || combi_def_ground_add > 0 || combi_def_ground_multi > 0)) && !(info.m_numSpaceUnit >= 4 && (combi_space_add > 0 || combi_space_multi > 0 || combi_def_space_add > 0 || combi_def_space_multi > 0)))
		{
			// Underwater cooperation is tested last and needs three water units. A skill whose
			// only effect is combi_underwater_add is active with three such units and inactive
			// with two.
			return info.m_numWaterUnit >= 3 && (combi_underwater_add > 0 || combi_underwater_multi > 0 || combi_def_underwater_add > 0 || combi_def_underwater_multi > 0);
		}
		return true;
	}

	/// <summary>
	/// True when any attack-side field is above 0, with l_ms_attack_command_normal deciding when
	/// all others are 0 or below. It takes no force, so combi_s_add counts even with no cooperating
	/// units. It reads the commands only through their _normal and captain forms.
	/// </summary>
	public bool isPower()
	{
		if (c_power <= 0 && m_power <= 0 && l_power <= 0 && g_battle <= 0 && s_battle <= 0 && w_battle <= 0 && a_battle <= 0 && special <= 0 && stemi_close <= 0 && stemi_middle <= 0 && stemi_fer <= 0 && ship_battle <= 0 && sq_close <= 0 && sq_middle <= 0 && sq_fer <= 0 && sq_close_normal <= 0 && sq_middle_normal <= 0 && sq_fer_normal <= 0 && s_leader <= 0 && m_leader <= 0 && l_leader <= 0 && all_leader <= 0 && s_leader_normal <= 0 && m_leader_normal <= 0 && l_leader_normal <= 0 && all_leader_normal <= 0 && add_sl_power <= 0 && add_ml_power <= 0 && add_ll_power <= 0 && combi_s_add <= 0 && combi_s_multi <= 0 && combi_m_add <= 0 && combi_m_multi <= 0 && combi_l_add <= 0 && combi_l_multi <= 0 && ship_support_add <= 0 && combi_s_all <= 0 && combi_m_all <= 0 && combi_l_all <= 0 && wake_attack <= 0 && combi_wake_all <= 0 && combi_wake_add <= 0 && combi_wake_multi <= 0 && combi_rightness_g_add <= 0 && combi_rightness_g_multi <= 0 && combi_rightness_s_add <= 0 && combi_rightness_s_multi <= 0 && combi_rightness_w_add <= 0 && combi_rightness_w_multi <= 0 && combi_series_add <= 0 && combi_series_multi <= 0 && combi_series_all <= 0 && enormous <= 0 && combi_ground_add <= 0 && combi_ground_multi <= 0 && combi_space_add <= 0 && combi_space_multi <= 0 && combi_underwater_add <= 0 && combi_underwater_multi <= 0 && s_captain <= 0 && m_captain <= 0 && l_captain <= 0 && all_captain <= 0 && s_ms_attack_captain <= 0 && m_ms_attack_captain <= 0 && l_ms_attack_captain <= 0 && s_ms_attack_command_normal <= 0 && m_ms_attack_command_normal <= 0)
		{
			return l_ms_attack_command_normal > 0;
		}
		return true;
	}

	/// <summary>
	/// True for any defence-side effect. special and enormous are tested here too, and they also
	/// make isPower and isResponse true. add_defence decides when everything else is 0.
	/// </summary>
	public bool isDefense()
	{
		if (defense <= 0 && cc_defence <= 0 && cm_defence <= 0 && cf_defence <= 0 && ship_defense <= 0 && special <= 0 && combi_def_s_add <= 0 && combi_def_s_multi <= 0 && combi_def_m_add <= 0 && combi_def_m_multi <= 0 && combi_def_l_add <= 0 && combi_def_l_multi <= 0 && combi_def_s_all <= 0 && combi_def_m_all <= 0 && combi_def_l_all <= 0 && combi_def_wake_all <= 0 && combi_def_wake_add <= 0 && combi_def_wake_multi <= 0 && combi_def_rightness_g_add <= 0 && combi_def_rightness_g_multi <= 0 && combi_def_rightness_s_add <= 0 && combi_def_rightness_s_multi <= 0 && combi_def_rightness_w_add <= 0 && combi_def_rightness_w_multi <= 0 && combi_def_series_add <= 0 && combi_def_series_multi <= 0 && combi_def_series_all <= 0 && enormous <= 0 && combi_def_ground_add <= 0 && combi_def_ground_multi <= 0 && combi_def_space_add <= 0 && combi_def_space_multi <= 0 && combi_def_underwater_add <= 0 && combi_def_underwater_multi <= 0 && combi_def_ground_sum <= 0 && combi_def_space_sum <= 0 && combi_def_underwater_sum <= 0 && s_ms_guard_captain <= 0 && m_ms_guard_captain <= 0 && l_ms_guard_captain <= 0 && s_ms_guard_command_normal <= 0 && m_ms_guard_command_normal <= 0 && l_ms_guard_command_normal <= 0 && all_defence_leader <= 0 && all_defence_leader_normal <= 0 && all_defence_captain <= 0)
		{
			return add_defence > 0;
		}
		return true;
	}

	/// <summary>
	/// True when any of the three stemi_* fields is above 0.
	/// </summary>
	public bool isDefDown()
	{
		if (stemi_close <= 0 && stemi_middle <= 0)
		{
			return stemi_fer > 0;
		}
		return true;
	}

	/// <summary>
	/// Shares the combi_def_* tests with isDefense but reads response, ship_response and the
	/// response leader and captain fields in place of the defence ones. add_response decides last.
	/// </summary>
	public bool isResponse()
	{
		if (response <= 0 && special <= 0 && ship_response <= 0 && combi_def_s_add <= 0 && combi_def_s_multi <= 0 && combi_def_m_add <= 0 && combi_def_m_multi <= 0 && combi_def_l_add <= 0 && combi_def_l_multi <= 0 && combi_def_s_all <= 0 && combi_def_m_all <= 0 && combi_def_l_all <= 0 && combi_def_wake_all <= 0 && combi_def_wake_add <= 0 && combi_def_wake_multi <= 0 && combi_def_rightness_g_add <= 0 && combi_def_rightness_g_multi <= 0 && combi_def_rightness_s_add <= 0 && combi_def_rightness_s_multi <= 0 && combi_def_rightness_w_add <= 0 && combi_def_rightness_w_multi <= 0 && combi_def_series_add <= 0 && combi_def_series_multi <= 0 && combi_def_series_all <= 0 && enormous <= 0 && combi_def_ground_add <= 0 && combi_def_ground_multi <= 0 && combi_def_space_add <= 0 && combi_def_space_multi <= 0 && combi_def_underwater_add <= 0 && combi_def_underwater_multi <= 0 && combi_def_ground_sum <= 0 && combi_def_space_sum <= 0 && combi_def_underwater_sum <= 0 && s_ms_guard_captain <= 0 && m_ms_guard_captain <= 0 && l_ms_guard_captain <= 0 && s_ms_guard_command_normal <= 0 && m_ms_guard_command_normal <= 0 && l_ms_guard_command_normal <= 0 && all_response_leader <= 0 && all_response_leader_normal <= 0 && all_response_captain <= 0)
		{
			return add_response > 0;
		}
		return true;
	}

	/// <summary>
	/// True when speed_up or ship_speed is above 0.
	/// </summary>
	public bool isSpeed()
	{
		if (speed_up <= 0)
		{
			return ship_speed > 0;
		}
		return true;
	}

	/// <summary>
	/// True for any hit addition. When none is set, ship above 0 decides, the same test isEscape
	/// uses.
	/// </summary>
	public bool isHit()
	{
		if (shot_hit_add <= 0 && shock_hit_add <= 0 && fight_hit_add <= 0 && beam_fight_hit_add <= 0 && bullet_hit_add <= 0 && beam_hit_add <= 0 && special_beam_hit_add <= 0 && all_hit_add <= 0 && close_assist_hit <= 0 && feeling_hit <= 0 && special_hit_add <= 0)
		{
			return ship > 0;
		}
		return true;
	}

	/// <summary>
	/// True when the wake field, any wake leader or captain percentage, or add_wake is above 0.
	/// </summary>
	public bool isWake()
	{
		if (wake <= 0 && all_wake_leader <= 0 && all_wake_leader_normal <= 0 && all_wake_captain <= 0)
		{
			return add_wake > 0;
		}
		return true;
	}

	/// <summary>
	/// Depends only on ship, which also makes isHit true.
	/// </summary>
	public bool isEscape()
	{
		return ship > 0;
	}

	/// <summary>
	/// True for any critical addition, with feeling_critical deciding when the rest are 0 or below.
	/// </summary>
	public bool isCritical()
	{
		if (c_critical <= 0 && m_critical <= 0 && l_critical <= 0 && shot_cli_add <= 0 && shock_cli_add <= 0 && fight_cli_add <= 0 && beam_fight_cli_add <= 0 && bullet_cli_add <= 0 && beam_cli_add <= 0 && special_beam_cli_add <= 0 && special_cli_add <= 0 && close_assist_critical <= 0)
		{
			return feeling_critical > 0;
		}
		return true;
	}

	/// <summary>
	/// True for any guard field. full_guard decides when every per-size, all-range and all-category
	/// guard is 0.
	/// </summary>
	public bool isProtection()
	{
		if (s_shock_guard <= 0 && m_shock_guard <= 0 && l_shock_guard <= 0 && s_fight_guard <= 0 && m_fight_guard <= 0 && l_fight_guard <= 0 && s_beam_fight_guard <= 0 && m_beam_fight_guard <= 0 && l_beam_fight_guard <= 0 && s_bullet_guard <= 0 && m_bullet_guard <= 0 && l_bullet_guard <= 0 && s_beam_guard <= 0 && m_beam_guard <= 0 && l_beam_guard <= 0 && s_special_beam_guard <= 0 && m_special_beam_guard <= 0 && l_special_beam_guard <= 0 && s_special_guard <= 0 && m_special_guard <= 0 && l_special_guard <= 0 && all_range_shock_guard <= 0 && all_range_fight_guard <= 0 && all_range_beam_fight_guard <= 0 && all_range_bullet_guard <= 0 && all_range_beam_guard <= 0 && all_range_special_beam_guard <= 0 && all_range_special_guard <= 0 && s_all_category_guard <= 0 && m_all_category_guard <= 0 && l_all_category_guard <= 0)
		{
			return full_guard > 0;
		}
		return true;
	}

	/// <summary>
	/// Reads hp, morale, the boosts, the two ParShort values through a short cast, luck, and the
	/// damage-limit and explosion fields. When all of these are idle, a range change alone makes it
	/// true.
	/// </summary>
	public bool isSpacial()
	{
		if (hp <= 0f && morale <= 0 && long_battle <= 0 && battle_time <= 0 && def_shock <= 0 && s_boost <= 0 && m_boost <= 0 && l_boost <= 0 && full_boost <= 0 && (short)three_way == 0 && (short)three_way_dis == 0 && allRange <= 0 && pressure <= 0 && luck <= 0 && three_way_nullity <= 0 && luck_shot <= 0 && fixing_damage_par_s <= 0 && fixing_damage_nullity_s <= 0 && fixing_damage_par_m <= 0 && fixing_damage_nullity_m <= 0 && fixing_damage_par_l <= 0 && fixing_damage_nullity_l <= 0 && luck_hit_s <= 0 && luck_hit_m <= 0 && luck_hit_l <= 0 && explosion_down_s <= 0 && explosion_down_m <= 0 && explosion_down_l <= 0 && long_morale <= 0 && anti_pressure <= 0)
		{
			return CanChangeRange();
		}
		return true;
	}

	/// <summary>
	/// Any positive change_range counts here, even though ConvertRange acts only on 1 to 3.
	/// </summary>
	public bool CanChangeRange()
	{
		return change_range > 0;
	}

	/// <summary>
	/// Inputs of 40 or more, and any change_range outside 1..3, come back unchanged. Below 40, an
	/// input of 10 or more becomes 11 times change_range, and a smaller one becomes change_range
	/// itself. With change_range 2: 25 gives 22, 5 gives 2, and 45 stays 45.
	/// </summary>
	public short ConvertRange(short range)
	{
		if (1 <= change_range && change_range <= 3 && range < 40)
		{
			if (range >= 10)
			{
				return (short)(11 * change_range);
			}
			return change_range;
		}
		return range;
	}

	/// <summary>
	/// Orders skills by id alone and is passed to List.BinarySearch as the comparer, so it must
	/// agree with the order of m_skillList.
	/// </summary>
	private static ZenleVo.BinarySearcher<CharacterSkill> c_skillSearcher = new ZenleVo.BinarySearcher<CharacterSkill>((CharacterSkill x, CharacterSkill y) => x.id.CompareTo(y.id));

	/// <summary>
	/// Reusable search key. searchSkill writes the wanted id into it before each search, so it
	/// never stands for a real skill.
	/// </summary>
	private static CharacterSkill c_searchDummy = new CharacterSkill();

	/// <summary>
	/// Global template table, assumed sorted by ascending id. Builders clone entries before
	/// changing them.
	/// </summary>
	public static List<CharacterSkill> m_skillList = new List<CharacterSkill>();

	/// <summary>
	/// Returns null only when the list is empty. An id that is not found returns the first entry
	/// instead, so a caller can tell a miss from a real hit only by checking id. The result is the
	/// stored template object itself, not a copy.
	/// </summary>
	public static CharacterSkill searchSkill(short id)
	{
		if (m_skillList.Count == 0)
		{
			return null;
		}
		c_searchDummy.id = id;
		// BinarySearch returns a negative value when the id is absent, and the check below maps
		// that to the first entry.
		int num = m_skillList.BinarySearch(c_searchDummy, c_skillSearcher);
		if (num < 0)
		{
			return m_skillList[0];
		}
		return m_skillList[num];
	}

	/// <summary>
	/// Counts of units in one force. getInfo builds it, and CooperationSkill and isActive read it
	/// to decide which cooperation bonuses apply.
	/// </summary>
	public class ForceInfo
	{
		/// <summary>
		/// Wake cooperation needs this many units with a wake need; each unit beyond it adds one
		/// multi step.
		/// </summary>
		public const byte ENABLE_WAKE_NUM = 3;

		public const byte ENABLE_MULTI_NUM = 3;

		/// <summary>
		/// Range counts. One unit can add to several of them, as CalculateRange shows.
		/// </summary>
		public byte m_numSUnit;

		public byte m_numMUnit;

		public byte m_numLUnit;

		/// <summary>
		/// Terrain counts, each raised by the matching IsRightness*Special test on a machine.
		/// </summary>
		public byte m_numSpaceUnit;

		public byte m_numGroundUnit;

		public byte m_numWaterUnit;

		/// <summary>
		/// Raised for every counted unit whose getNeedWake is above 0.
		/// </summary>
		public byte m_numWakeUnit;

		/// <summary>
		/// Sizes of series groups, not series ids: one entry for each series shared by three or
		/// more units.
		/// </summary>
		public List<byte> m_series = new List<byte>();

		/// <summary>
		/// Skips null entries, units with id 0 and ships, then counts ranges and terrain for each
		/// remaining machine. Series counting runs afterwards over the whole source with the same
		/// filter, so src is enumerated twice and must yield the same items both times.
		/// </summary>
		public static ForceInfo getInfo(IEnumerable<MachineParameter> src)
		{
			ForceInfo forceInfo = new ForceInfo();
			foreach (MachineParameter item in src)
			{
				if (item != null && item.m_unit.getID() != 0L && !item.isShip())
				{
					CalculateRange(item, forceInfo);
					CalculateData(item, forceInfo);
				}
			}
			CalculateSeries(src, forceInfo);
			return forceInfo;
		}

		/// <summary>
		/// Each machine can raise up to three range counts, one per attribute slot 0 to 2 of its
		/// weapon type; a unit with two slots of attribute 1 raises m_numSUnit by 2. If the
		/// character's skill changes range, ConvertRange rewrites the weapon type first.
		/// </summary>
		public static void CalculateRange(MachineParameter machine, ForceInfo inf)
		{
			short num = machine.m_unit.getWeaponType();
			if (machine.m_chara != null)
			{
				CharacterSkill skill = machine.m_chara.getSkill();
				if (skill.CanChangeRange())
				{
					num = skill.ConvertRange(num);
				}
			}
			for (int i = 0; i < 3; i++)
			{
				// Attributes other than 1, 2 and 3 add nothing.
				switch (GameParameter.WeaponRangeSetting.getAttribute(num, i))
				{
				case 1:
					inf.m_numSUnit++;
					break;
				case 2:
					inf.m_numMUnit++;
					break;
				case 3:
					inf.m_numLUnit++;
					break;
				}
			}
		}

		/// <summary>
		/// The terrain tests are independent, so one machine can count toward space, ground and
		/// water at once.
		/// </summary>
		public static void CalculateData(MachineParameter machine, ForceInfo inf)
		{
			if (machine.IsRightnessSpaceSpecial())
			{
				inf.m_numSpaceUnit++;
			}
			if (machine.IsRightnessGroundSpecial())
			{
				inf.m_numGroundUnit++;
			}
			if (machine.IsRightnessWaterSpecial())
			{
				inf.m_numWaterUnit++;
			}
			if (machine.m_unit.getNeedWake() > 0)
			{
				inf.m_numWakeUnit++;
			}
		}

		/// <summary>
		/// Rejects 0, matching INVALID_SERIES_ID, and 64; every other id can form a group.
		/// </summary>
		public static bool IsEnableSeriesId(byte id)
		{
			if (id != 0)
			{
				return id != 64;
			}
			return false;
		}

		/// <summary>
		/// Groups the enabled series ids of non-ship units and appends the size of each group of
		/// three or more to m_series. Series 5, 5, 7, 5, 5, 7 give a group of four for 5 and two
		/// for 7, so m_series gains [4]. Groups appear in the order their id first occurs.
		/// </summary>
		public static void CalculateSeries(IEnumerable<MachineParameter> machines, ForceInfo inf)
		{
			List<byte> list = new List<byte>();
			foreach (MachineParameter machine in machines)
			{
				if (!(machine == null) && machine.m_unit.getID() != 0L && !machine.isShip())
				{
					UnitObject unit = machine.m_unit;
					list.Add(unit.getSeries());
				}
			}
			List<byte> list2 = list.Where((byte _seriesId) => IsEnableSeriesId(_seriesId)).ToList();
			// Each pass takes the first remaining id, counts it, then removes all its copies.
			// Every distinct id is visited once, and the loop ends when nothing is left.
			while (list2.Count > 0)
			{
				byte seriesId = list2[0];
				int num = list2.Where((byte _seriesId) => _seriesId == seriesId).Count();
				if (num >= 3)
				{
					inf.m_series.Add((byte)num);
				}
				list2 = list2.Where((byte _seriesId) => _seriesId != seriesId).ToList();
			}
		}

		public bool IsEnableWakeSkill()
		{
			return m_numWakeUnit >= ENABLE_WAKE_NUM;
		}

		/// <summary>
		/// Units beyond the threshold: five wake units give 2, and fewer than three give 0 rather
		/// than a negative.
		/// </summary>
		public short GetEnableWakeSkillCount()
		{
			return (short)Math.Max(0, m_numWakeUnit - ENABLE_WAKE_NUM);
		}

		public bool HasSeriesCooperation()
		{
			return m_series.Count > 0;
		}

		/// <summary>
		/// Sums, for each group in m_series, baseAdd plus cooperation times the units past three.
		/// With baseAdd 10, cooperation 5 and m_series [4, 3], the result is 15 + 10 = 25. Each
		/// term is cast to short and wraps on overflow.
		/// </summary>
		public short GetSeriesCooperation(short baseAdd, short cooperation)
		{
			short num = 0;
			m_series.ForEach(delegate(byte _count)
			{
				num += (short)(baseAdd + cooperation * (short)Math.Max(0, _count - 3));
			});
			return num;
		}
	}

	/// <summary>
	/// Returns a new skill: a clone of vec1 with vec2 merged in. A null vec2 gives a plain clone,
	/// and a null vec1 makes the clone call throw. Because the clone is shallow, a range added to
	/// the result also lands in vec1's m_changeRanges when vec1 already had that list.
	/// </summary>
	public static CharacterSkill operator +(CharacterSkill vec1, CharacterSkill vec2)
	{
		CharacterSkill characterSkill = vec1.clone();
		characterSkill.combineWith(vec2);
		return characterSkill;
	}

	/// <summary>
	/// Hands this skill to SkillExpDatabase.getSkillList and returns what it builds.
	/// </summary>
	public List<string> getEffectList()
	{
		return SkillExpDatabase.getSkillList(this);
	}

	/// <summary>
	/// Derives the cooperation totals on skill in place from the counts in info, so it must be
	/// given a clone. A total whose threshold is not met keeps whatever value skill already held.
	/// </summary>
	protected static void CooperationSkill(MachineParameter owner, ForceInfo info, CharacterSkill skill)
	{
		// ship_support_add survives only when the owner is a ship.
		if (!owner.isShip())
		{
			skill.ship_support_add = 0;
		}
		// Size cooperation starts at three units of that range: combi_s_add plus combi_s_multi for
		// each unit past three. With add 10, multi 2 and five close units, combi_s_all is 14 and
		// m_enemy_combi_s_multi is 4.
		if (info.m_numSUnit >= 3)
		{
			short num = (short)(skill.combi_s_multi * (info.m_numSUnit - 3));
			skill.combi_s_all = (short)(skill.combi_s_add + num);
			skill.combi_def_s_all = (short)(skill.combi_def_s_add + skill.combi_def_s_multi * (info.m_numSUnit - 3));
			skill.m_enemy_combi_s_multi = num;
		}
		if (info.m_numMUnit >= 3)
		{
			short num2 = (short)(skill.combi_m_multi * (info.m_numMUnit - 3));
			skill.combi_m_all = (short)(skill.combi_m_add + num2);
			skill.combi_def_m_all = (short)(skill.combi_def_m_add + skill.combi_def_m_multi * (info.m_numMUnit - 3));
			skill.m_enemy_combi_m_multi = num2;
		}
		if (info.m_numLUnit >= 3)
		{
			short num3 = (short)(skill.combi_l_multi * (info.m_numLUnit - 3));
			skill.combi_l_all = (short)(skill.combi_l_add + num3);
			skill.combi_def_l_all = (short)(skill.combi_def_l_add + skill.combi_def_l_multi * (info.m_numLUnit - 3));
			skill.m_enemy_combi_l_multi = num3;
		}
		// Ground has two tiers. From four units, the sum is reset to combi_ground_add plus multi
		// per unit past four; from three, the rightness pair is added per unit past three. Five
		// ground units with add 6, multi 1, rightness add 2 and rightness multi 1 give 6 + 1 = 7,
		// then 7 + 2 + 2 = 11.
		if (info.m_numGroundUnit >= 4)
		{
			skill.combi_ground_sum = (short)(skill.combi_ground_add + skill.combi_ground_multi * (info.m_numGroundUnit - 4));
			skill.combi_def_ground_sum = (short)(skill.combi_def_ground_add + skill.combi_def_ground_multi * (info.m_numGroundUnit - 4));
		}
		// Must come after the four-unit step, which assigns rather than adds. At exactly three
		// units that step is skipped, so the rightness bonus is added onto the skill's existing
		// sum.
		if (info.m_numGroundUnit >= 3)
		{
			skill.combi_ground_sum += (short)(skill.combi_rightness_g_add + skill.combi_rightness_g_multi * (info.m_numGroundUnit - 3));
			skill.combi_def_ground_sum += (short)(skill.combi_def_rightness_g_add + skill.combi_def_rightness_g_multi * (info.m_numGroundUnit - 3));
		}
		// Space follows the same two tiers and the same order as ground.
		if (info.m_numSpaceUnit >= 4)
		{
			skill.combi_space_sum = (short)(skill.combi_space_add + skill.combi_space_multi * (info.m_numSpaceUnit - 4));
			skill.combi_def_space_sum = (short)(skill.combi_def_space_add + skill.combi_def_space_multi * (info.m_numSpaceUnit - 4));
		}
		if (info.m_numSpaceUnit >= 3)
		{
			skill.combi_space_sum += (short)(skill.combi_rightness_s_add + skill.combi_rightness_s_multi * (info.m_numSpaceUnit - 3));
			skill.combi_def_space_sum += (short)(skill.combi_def_rightness_s_add + skill.combi_def_rightness_s_multi * (info.m_numSpaceUnit - 3));
		}
		// Underwater has one threshold. From three units, the terrain pair and the rightness_w
		// pair both use the count past three; the first pair assigns and the second adds.
		if (info.m_numWaterUnit >= 3)
		{
			short num4 = (short)(info.m_numWaterUnit - 3);
			skill.combi_underwater_sum = (short)(skill.combi_underwater_add + skill.combi_underwater_multi * num4);
			skill.combi_def_underwater_sum = (short)(skill.combi_def_underwater_add + skill.combi_def_underwater_multi * num4);
			skill.combi_underwater_sum += (short)(skill.combi_rightness_w_add + skill.combi_rightness_w_multi * num4);
			skill.combi_def_underwater_sum += (short)(skill.combi_def_rightness_w_add + skill.combi_def_rightness_w_multi * num4);
		}
		// Uses the units past ENABLE_WAKE_NUM, so with exactly three wake units only the add parts
		// apply.
		if (info.IsEnableWakeSkill())
		{
			short enableWakeSkillCount = info.GetEnableWakeSkillCount();
			skill.combi_wake_all = (short)(skill.combi_wake_add + skill.combi_wake_multi * enableWakeSkillCount);
			skill.combi_def_wake_all = (short)(skill.combi_def_wake_add + skill.combi_def_wake_multi * enableWakeSkillCount);
		}
		// Series totals are overwritten only when at least one series group of three exists.
		if (info.HasSeriesCooperation())
		{
			skill.combi_series_all = info.GetSeriesCooperation(skill.combi_series_add, skill.combi_series_multi);
			skill.combi_def_series_all = info.GetSeriesCooperation(skill.combi_def_series_add, skill.combi_def_series_multi);
		}
	}

	/// <summary>
	/// Builds the fight-time skill of owner's character. Returns null for a null owner or a
	/// character id of 0 or below; otherwise clones the character's skill, applies cooperation,
	/// then takes one of two scaling paths. The leader path uses the plain leader and command
	/// fields. The other path uses the _normal fields, then SetCaptainSkill, which acts only on
	/// ships.
	/// </summary>
	public static CharacterSkill getEnableSkill(MachineParameter owner, bool isLeader, ForceInfo info)
	{
		if (owner == null || owner.m_chara.getID() <= 0)
		{
			return null;
		}
		CharaObject chara = owner.m_chara;
		// Cloned before any change, so the character's own skill object keeps its values.
		CharacterSkill characterSkill = chara.getSkill().clone();
		CooperationSkill(owner, info, characterSkill);
		if (isLeader)
		{
			// Percentages scale the character's stats: close power 200 with s_leader 10 and
			// all_leader 5 gives 200 × 0.15 = 30. Convert.ToInt32 rounds to nearest, and Mathf.Max
			// raises any result to at least 1, so power 5 at 10% still gives 1. The result
			// replaces any add_sl_power from the template.
			if (characterSkill.s_leader + characterSkill.all_leader > 0)
			{
				characterSkill.add_sl_power = Mathf.Max(1, Convert.ToInt32((float)chara.getPower_Close() * ((float)(characterSkill.s_leader + characterSkill.all_leader) * 0.01f)));
			}
			if (characterSkill.m_leader + characterSkill.all_leader > 0)
			{
				characterSkill.add_ml_power = Mathf.Max(1, Convert.ToInt32((float)chara.getPower_Middle() * ((float)(characterSkill.m_leader + characterSkill.all_leader) * 0.01f)));
			}
			if (characterSkill.l_leader + characterSkill.all_leader > 0)
			{
				characterSkill.add_ll_power = Mathf.Max(1, Convert.ToInt32((float)chara.getPower_Far() * ((float)(characterSkill.l_leader + characterSkill.all_leader) * 0.01f)));
			}
			// Defence, response and wake use only the all_* leader percentage, with the same
			// rounding and floor of 1.
			if (characterSkill.all_defence_leader > 0)
			{
				characterSkill.add_defence = Mathf.Max(1, Convert.ToInt32((float)chara.getDefence() * ((float)characterSkill.all_defence_leader * 0.01f)));
			}
			if (characterSkill.all_response_leader > 0)
			{
				characterSkill.add_response = Mathf.Max(1, Convert.ToInt32((float)chara.getResponse() * ((float)characterSkill.all_response_leader * 0.01f)));
			}
			if (characterSkill.all_wake_leader > 0)
			{
				characterSkill.add_wake = Mathf.Max(1, Convert.ToInt32((float)chara.getArousal() * ((float)characterSkill.all_wake_leader * 0.01f)));
			}
			// Commands add flat values onto totals that CooperationSkill may already have set,
			// whether or not any cooperation threshold was met.
			characterSkill.combi_s_all += characterSkill.s_ms_attack_command;
			characterSkill.combi_def_s_all += characterSkill.s_ms_guard_command;
			characterSkill.combi_m_all += characterSkill.m_ms_attack_command;
			characterSkill.combi_def_m_all += characterSkill.m_ms_guard_command;
			characterSkill.combi_l_all += characterSkill.l_ms_attack_command;
			characterSkill.combi_def_l_all += characterSkill.l_ms_guard_command;
		}
		else
		{
			// Same formulas as the leader path, fed by the _normal percentages.
			if (characterSkill.s_leader_normal + characterSkill.all_leader_normal > 0)
			{
				characterSkill.add_sl_power = Mathf.Max(1, Convert.ToInt32((float)chara.getPower_Close() * ((float)(characterSkill.s_leader_normal + characterSkill.all_leader_normal) * 0.01f)));
			}
			if (characterSkill.m_leader_normal + characterSkill.all_leader_normal > 0)
			{
				characterSkill.add_ml_power = Mathf.Max(1, Convert.ToInt32((float)chara.getPower_Middle() * ((float)(characterSkill.m_leader_normal + characterSkill.all_leader_normal) * 0.01f)));
			}
			if (characterSkill.l_leader_normal + characterSkill.all_leader_normal > 0)
			{
				characterSkill.add_ll_power = Mathf.Max(1, Convert.ToInt32((float)chara.getPower_Far() * ((float)(characterSkill.l_leader_normal + characterSkill.all_leader_normal) * 0.01f)));
			}
			if (characterSkill.all_defence_leader_normal > 0)
			{
				characterSkill.add_defence = Mathf.Max(1, Convert.ToInt32((float)chara.getDefence() * ((float)characterSkill.all_defence_leader_normal * 0.01f)));
			}
			if (characterSkill.all_response_leader_normal > 0)
			{
				characterSkill.add_response = Mathf.Max(1, Convert.ToInt32((float)chara.getResponse() * ((float)characterSkill.all_response_leader_normal * 0.01f)));
			}
			if (characterSkill.all_wake_leader_normal > 0)
			{
				characterSkill.add_wake = Mathf.Max(1, Convert.ToInt32((float)chara.getArousal() * ((float)characterSkill.all_wake_leader_normal * 0.01f)));
			}
			// Normal commands add onto the cooperation totals just as the leader commands do.
			characterSkill.combi_s_all += characterSkill.s_ms_attack_command_normal;
			characterSkill.combi_def_s_all += characterSkill.s_ms_guard_command_normal;
			characterSkill.combi_m_all += characterSkill.m_ms_attack_command_normal;
			characterSkill.combi_def_m_all += characterSkill.m_ms_guard_command_normal;
			characterSkill.combi_l_all += characterSkill.l_ms_attack_command_normal;
			characterSkill.combi_def_l_all += characterSkill.l_ms_guard_command_normal;
			// Captain bonuses run after the normal scaling, so their power values add to it.
			SetCaptainSkill(owner, characterSkill, chara);
		}
		return characterSkill;
	}

	/// <summary>
	/// Same steps as getEnableSkill, but the character is passed in. owner only feeds
	/// CooperationSkill and SetCaptainSkill, which call isShip on it, so it must not be null. A
	/// null chara, or one with id 0 or below, returns null.
	/// </summary>
	public static CharacterSkill getCharacterSkill(CharaObject chara, MachineParameter owner, bool isShip, bool isLeader, ForceInfo info)
	{
		if (chara == null || chara.getID() <= 0)
		{
			return null;
		}
		// Cloned so CooperationSkill and the scaling below leave the character's skill object
		// untouched.
		CharacterSkill characterSkill = chara.getSkill().clone();
		CooperationSkill(owner, info, characterSkill);
		if (isLeader)
		{
			// Leader scaling as in getEnableSkill; each result is at least 1 and replaces the
			// template value.
			if (characterSkill.s_leader + characterSkill.all_leader > 0)
			{
				characterSkill.add_sl_power = Mathf.Max(1, Convert.ToInt32((float)chara.getPower_Close() * ((float)(characterSkill.s_leader + characterSkill.all_leader) * 0.01f)));
			}
			if (characterSkill.m_leader + characterSkill.all_leader > 0)
			{
				characterSkill.add_ml_power = Mathf.Max(1, Convert.ToInt32((float)chara.getPower_Middle() * ((float)(characterSkill.m_leader + characterSkill.all_leader) * 0.01f)));
			}
			if (characterSkill.l_leader + characterSkill.all_leader > 0)
			{
				characterSkill.add_ll_power = Mathf.Max(1, Convert.ToInt32((float)chara.getPower_Far() * ((float)(characterSkill.l_leader + characterSkill.all_leader) * 0.01f)));
			}
			if (characterSkill.all_defence_leader > 0)
			{
				characterSkill.add_defence = Mathf.Max(1, Convert.ToInt32((float)chara.getDefence() * ((float)characterSkill.all_defence_leader * 0.01f)));
			}
			if (characterSkill.all_response_leader > 0)
			{
				characterSkill.add_response = Mathf.Max(1, Convert.ToInt32((float)chara.getResponse() * ((float)characterSkill.all_response_leader * 0.01f)));
			}
			if (characterSkill.all_wake_leader > 0)
			{
				characterSkill.add_wake = Mathf.Max(1, Convert.ToInt32((float)chara.getArousal() * ((float)characterSkill.all_wake_leader * 0.01f)));
			}
			// Leader commands add flat values onto the cooperation totals.
			characterSkill.combi_s_all += characterSkill.s_ms_attack_command;
			characterSkill.combi_def_s_all += characterSkill.s_ms_guard_command;
			characterSkill.combi_m_all += characterSkill.m_ms_attack_command;
			characterSkill.combi_def_m_all += characterSkill.m_ms_guard_command;
			characterSkill.combi_l_all += characterSkill.l_ms_attack_command;
			characterSkill.combi_def_l_all += characterSkill.l_ms_guard_command;
		}
		else
		{
			// Non-leader scaling uses the _normal percentages with the same rounding and floor.
			if (characterSkill.s_leader_normal + characterSkill.all_leader_normal > 0)
			{
				characterSkill.add_sl_power = Mathf.Max(1, Convert.ToInt32((float)chara.getPower_Close() * ((float)(characterSkill.s_leader_normal + characterSkill.all_leader_normal) * 0.01f)));
			}
			if (characterSkill.m_leader_normal + characterSkill.all_leader_normal > 0)
			{
				characterSkill.add_ml_power = Mathf.Max(1, Convert.ToInt32((float)chara.getPower_Middle() * ((float)(characterSkill.m_leader_normal + characterSkill.all_leader_normal) * 0.01f)));
			}
			if (characterSkill.l_leader_normal + characterSkill.all_leader_normal > 0)
			{
				characterSkill.add_ll_power = Mathf.Max(1, Convert.ToInt32((float)chara.getPower_Far() * ((float)(characterSkill.l_leader_normal + characterSkill.all_leader_normal) * 0.01f)));
			}
			if (characterSkill.all_defence_leader_normal > 0)
			{
				characterSkill.add_defence = Mathf.Max(1, Convert.ToInt32((float)chara.getDefence() * ((float)characterSkill.all_defence_leader_normal * 0.01f)));
			}
			if (characterSkill.all_response_leader_normal > 0)
			{
				characterSkill.add_response = Mathf.Max(1, Convert.ToInt32((float)chara.getResponse() * ((float)characterSkill.all_response_leader_normal * 0.01f)));
			}
			if (characterSkill.all_wake_leader_normal > 0)
			{
				characterSkill.add_wake = Mathf.Max(1, Convert.ToInt32((float)chara.getArousal() * ((float)characterSkill.all_wake_leader_normal * 0.01f)));
			}
			characterSkill.combi_s_all += characterSkill.s_ms_attack_command_normal;
			characterSkill.combi_def_s_all += characterSkill.s_ms_guard_command_normal;
			characterSkill.combi_m_all += characterSkill.m_ms_attack_command_normal;
			characterSkill.combi_def_m_all += characterSkill.m_ms_guard_command_normal;
			characterSkill.combi_l_all += characterSkill.l_ms_attack_command_normal;
			characterSkill.combi_def_l_all += characterSkill.l_ms_guard_command_normal;
			// Captain bonuses apply only for ship owners and stack their power onto the values
			// above.
			SetCaptainSkill(owner, characterSkill, chara);
		}
		return characterSkill;
	}

	/// <summary>
	/// Looks up the skill by id and applies cooperation to a clone of the result of searchSkill.
	/// A missing info becomes an empty ForceInfo with all counts zero, so no cooperation
	/// threshold is met. A missing owner becomes a new MachineParameter. Leader and captain steps
	/// run only when chara is given. If searchSkill returns null because the list is empty,
	/// CooperationSkill receives null.
	/// </summary>
	public static CharacterSkill getSkill(short id, CharaObject chara = null, MachineParameter owner = null, bool isShip = false, bool isLeader = false, ForceInfo info = null)
	{
		// The null-conditional leaves characterSkill null for an empty list. An unknown id clones
		// m_skillList[0], because searchSkill falls back to the first entry.
		CharacterSkill characterSkill = searchSkill(id)?.clone();
		if (info == null)
		{
			info = new ForceInfo();
		}
		if (owner == null)
		{
			// A default owner is created so that CooperationSkill and SetCaptainSkill can call
			// isShip on it.
			owner = new MachineParameter();
		}
		CooperationSkill(owner, info, characterSkill);
		if (chara != null)
		{
			if (isLeader)
			{
				// Leader scaling as in getEnableSkill, reading the stats of the chara argument.
				if (characterSkill.s_leader + characterSkill.all_leader > 0)
				{
					characterSkill.add_sl_power = Mathf.Max(1, Convert.ToInt32((float)chara.getPower_Close() * ((float)(characterSkill.s_leader + characterSkill.all_leader) * 0.01f)));
				}
				if (characterSkill.m_leader + characterSkill.all_leader > 0)
				{
					characterSkill.add_ml_power = Mathf.Max(1, Convert.ToInt32((float)chara.getPower_Middle() * ((float)(characterSkill.m_leader + characterSkill.all_leader) * 0.01f)));
				}
				if (characterSkill.l_leader + characterSkill.all_leader > 0)
				{
					characterSkill.add_ll_power = Mathf.Max(1, Convert.ToInt32((float)chara.getPower_Far() * ((float)(characterSkill.l_leader + characterSkill.all_leader) * 0.01f)));
				}
				if (characterSkill.all_defence_leader > 0)
				{
					characterSkill.add_defence = Mathf.Max(1, Convert.ToInt32((float)chara.getDefence() * ((float)characterSkill.all_defence_leader * 0.01f)));
				}
				if (characterSkill.all_response_leader > 0)
				{
					characterSkill.add_response = Mathf.Max(1, Convert.ToInt32((float)chara.getResponse() * ((float)characterSkill.all_response_leader * 0.01f)));
				}
				if (characterSkill.all_wake_leader > 0)
				{
					characterSkill.add_wake = Mathf.Max(1, Convert.ToInt32((float)chara.getArousal() * ((float)characterSkill.all_wake_leader * 0.01f)));
				}
				// Leader commands add onto whatever cooperation totals the empty or given force
				// produced.
				characterSkill.combi_s_all += characterSkill.s_ms_attack_command;
				characterSkill.combi_def_s_all += characterSkill.s_ms_guard_command;
				characterSkill.combi_m_all += characterSkill.m_ms_attack_command;
				characterSkill.combi_def_m_all += characterSkill.m_ms_guard_command;
				characterSkill.combi_l_all += characterSkill.l_ms_attack_command;
				characterSkill.combi_def_l_all += characterSkill.l_ms_guard_command;
			}
			else
			{
				// Non-leader scaling uses the _normal percentages.
				if (characterSkill.s_leader_normal + characterSkill.all_leader_normal > 0)
				{
					characterSkill.add_sl_power = Mathf.Max(1, Convert.ToInt32((float)chara.getPower_Close() * ((float)(characterSkill.s_leader_normal + characterSkill.all_leader_normal) * 0.01f)));
				}
				if (characterSkill.m_leader_normal + characterSkill.all_leader_normal > 0)
				{
					characterSkill.add_ml_power = Mathf.Max(1, Convert.ToInt32((float)chara.getPower_Middle() * ((float)(characterSkill.m_leader_normal + characterSkill.all_leader_normal) * 0.01f)));
				}
				if (characterSkill.l_leader_normal + characterSkill.all_leader_normal > 0)
				{
					characterSkill.add_ll_power = Mathf.Max(1, Convert.ToInt32((float)chara.getPower_Far() * ((float)(characterSkill.l_leader_normal + characterSkill.all_leader_normal) * 0.01f)));
				}
				if (characterSkill.all_defence_leader_normal > 0)
				{
					characterSkill.add_defence = Mathf.Max(1, Convert.ToInt32((float)chara.getDefence() * ((float)characterSkill.all_defence_leader_normal * 0.01f)));
				}
				if (characterSkill.all_response_leader_normal > 0)
				{
					characterSkill.add_response = Mathf.Max(1, Convert.ToInt32((float)chara.getResponse() * ((float)characterSkill.all_response_leader_normal * 0.01f)));
				}
				if (characterSkill.all_wake_leader_normal > 0)
				{
					characterSkill.add_wake = Mathf.Max(1, Convert.ToInt32((float)chara.getArousal() * ((float)characterSkill.all_wake_leader_normal * 0.01f)));
				}
				characterSkill.combi_s_all += characterSkill.s_ms_attack_command_normal;
				characterSkill.combi_def_s_all += characterSkill.s_ms_guard_command_normal;
				characterSkill.combi_m_all += characterSkill.m_ms_attack_command_normal;
				characterSkill.combi_def_m_all += characterSkill.m_ms_guard_command_normal;
				characterSkill.combi_l_all += characterSkill.l_ms_attack_command_normal;
				characterSkill.combi_def_l_all += characterSkill.l_ms_guard_command_normal;
				// Captain steps use the owner passed in, or the default one created above.
				SetCaptainSkill(owner, characterSkill, chara);
			}
		}
		return characterSkill;
	}

	/// <summary>
	/// Variant for AceCharaObject. It has no leader path and no captain step: only the _normal
	/// percentages scale close, middle and long power and defence, and response and wake are not
	/// derived. A null chara, or one with id 0 or below, returns null.
	/// </summary>
	public static CharacterSkill getCharacterSkill(AceCharaObject chara, MachineParameter owner, bool isShip, bool isLeader, ForceInfo info)
	{
		if (chara == null || chara.getID() <= 0)
		{
			return null;
		}
		CharacterSkill characterSkill = chara.getSkill().clone();
		CooperationSkill(owner, info, characterSkill);
		// Power scaling reads getShortPower, getMiddlePower and getLongPower, with the same
		// rounding and floor of 1 as elsewhere.
		if (characterSkill.s_leader_normal + characterSkill.all_leader_normal > 0)
		{
			characterSkill.add_sl_power = Mathf.Max(1, Convert.ToInt32((float)chara.getShortPower() * ((float)(characterSkill.s_leader_normal + characterSkill.all_leader_normal) * 0.01f)));
		}
		if (characterSkill.m_leader_normal + characterSkill.all_leader_normal > 0)
		{
			characterSkill.add_ml_power = Mathf.Max(1, Convert.ToInt32((float)chara.getMiddlePower() * ((float)(characterSkill.m_leader_normal + characterSkill.all_leader_normal) * 0.01f)));
		}
		if (characterSkill.l_leader_normal + characterSkill.all_leader_normal > 0)
		{
			characterSkill.add_ll_power = Mathf.Max(1, Convert.ToInt32((float)chara.getLongPower() * ((float)(characterSkill.l_leader_normal + characterSkill.all_leader_normal) * 0.01f)));
		}
		if (characterSkill.all_defence_leader_normal > 0)
		{
			characterSkill.add_defence = Mathf.Max(1, Convert.ToInt32((float)chara.getDefence() * ((float)characterSkill.all_defence_leader_normal * 0.01f)));
		}
		// Normal commands add onto the cooperation totals, as in the other builders.
		characterSkill.combi_s_all += characterSkill.s_ms_attack_command_normal;
		characterSkill.combi_def_s_all += characterSkill.s_ms_guard_command_normal;
		characterSkill.combi_m_all += characterSkill.m_ms_attack_command_normal;
		characterSkill.combi_def_m_all += characterSkill.m_ms_guard_command_normal;
		characterSkill.combi_l_all += characterSkill.l_ms_attack_command_normal;
		characterSkill.combi_def_l_all += characterSkill.l_ms_guard_command_normal;
		return characterSkill;
	}

	/// <summary>
	/// Applies captain percentages only when owner is a ship; otherwise the skill is left as it is.
	/// Power bonuses add onto the leader or normal values, while defence, response and wake bonuses
	/// replace them.
	/// </summary>
	protected static void SetCaptainSkill(MachineParameter owner, CharacterSkill skill, CharaObject chara)
	{
		if (!owner.isShip())
		{
			return;
		}
		// Example: add_sl_power 30 from normal scaling, s_captain 10 and close power 200 give 200
		// × 0.10 = 20 more, for 50. all_captain joins every size's percentage.
		int num = skill.s_captain + skill.all_captain;
		if (num > 0)
		{
			skill.add_sl_power += Mathf.Max(1, Convert.ToInt32((float)chara.getPower_Close() * ((float)num * 0.01f)));
		}
		num = skill.m_captain + skill.all_captain;
		if (num > 0)
		{
			skill.add_ml_power += Mathf.Max(1, Convert.ToInt32((float)chara.getPower_Middle() * ((float)num * 0.01f)));
		}
		num = skill.l_captain + skill.all_captain;
		if (num > 0)
		{
			skill.add_ll_power += Mathf.Max(1, Convert.ToInt32((float)chara.getPower_Far() * ((float)num * 0.01f)));
		}
		// Assigns, so a captain percentage discards any add_defence set by the normal path;
		// response and wake below behave the same way.
		if (skill.all_defence_captain > 0)
		{
			skill.add_defence = Mathf.Max(1, Convert.ToInt32((float)chara.getDefence() * ((float)skill.all_defence_captain * 0.01f)));
		}
		if (skill.all_response_captain > 0)
		{
			skill.add_response = Mathf.Max(1, Convert.ToInt32((float)chara.getResponse() * ((float)skill.all_response_captain * 0.01f)));
		}
		if (skill.all_wake_captain > 0)
		{
			skill.add_wake = Mathf.Max(1, Convert.ToInt32((float)chara.getArousal() * ((float)skill.all_wake_captain * 0.01f)));
		}
		// Captain attack and guard values add flat onto the size cooperation totals.
		skill.combi_s_all += skill.s_ms_attack_captain;
		skill.combi_m_all += skill.m_ms_attack_captain;
		skill.combi_l_all += skill.l_ms_attack_captain;
		skill.combi_def_s_all += skill.s_ms_guard_captain;
		skill.combi_def_m_all += skill.m_ms_guard_captain;
		skill.combi_def_l_all += skill.l_ms_guard_captain;
	}
}
