/*
 * Holds one option part's effect values as plain fields, with m_partEffect as the shared table
 * that OpObject searches by id. Every field of a fresh row is zero or false.
 */
using System.Collections.Generic;

/// <summary>
/// オプションパーツの効果。m_partEffect の先頭(ID 0)は効果なしの行で、
/// IDの見つからないパーツはこの行を使う。
/// </summary>
public class OptionPartEffect
{
	/// <summary>
	/// Begins with one default row with id 0; later rows are searched with Find, so the first row
	/// with a given id wins.
	/// </summary>
	public static List<OptionPartEffect> m_partEffect = new List<OptionPartEffect> { new OptionPartEffect() };

	/// <summary>
	/// Key that OpObject.setID matches against.
	/// </summary>
	public int id;
	public byte attach;                     // 1:ユニット 2:戦艦 3:両方

	// 発動条件
	public float act_hp;                    // HPがこの割合以下で発動(0で常時)
	public bool act_skill;                  // スキル発動中のみ
	public bool no_control;                 // 暴走中のみ
	public short act_wake;                  // WAKEがこの値以上で発動

	// ユニット能力
	public short power;
	public short b_plus;
	public short w_plus;
	public short m_plus;
	public short defense;
	public short hit;
	public short response;
	public short speed;
	public float hp;
	public byte frame;
	public float u_exp;
	public float c_exp;
	/// <summary>
	/// 0 means unlimited; OpObject.IsOptionPartsLost counts uses only when this is above 0.
	/// </summary>
	public int use_num;
	public float b_repair;
	public short c_hit;
	public short m_hit;
	public short l_hit;
	public byte m_defense_type;
	public float repair;
	public float d_plus;
	public float g_plus;

	// キャラ能力
	public short chara_c_power;
	public short chara_m_power;
	public short chara_l_power;
	/// <summary>
	/// The chara power and response bonuses are read only once the machine's wake reaches act_wake;
	/// chara_wake is read by the filter alone.
	/// </summary>
	public short chara_response;
	public short chara_wake;

	// ダメージ軽減
	public byte dummey_system;              // ダメージ無効化の発動率(%)
	public short m_shock;
	public short m_wrestle;
	public short m_beam_wrestle;
	public short m_physics;
	public short m_damege;
	public short m_special_beam;
	public short m_special;
	public short s_protection;
	public short m_protection;
	public short l_protection;
	public short fb_protection;

	public bool wake_no_use;
	public byte wake_no_use_par;
	public byte jammer;
	public byte rightness;
	public byte cost;
	public short ship_cost;
	public byte shock_def;
	public bool first_runaway;
	public byte stun;
	public byte stunTime;
	public byte anti_stun;
	public byte sub_sheet;

	public bool copy_combi_s_add;
	public bool copy_combi_s_multi;
	public bool copy_combi_m_add;
	public bool copy_combi_m_multi;
	public bool copy_combi_l_add;
	public bool copy_combi_l_multi;

	public int fixing_damage;
	public int receives_fixing_damage;
	public short fixing_hit;
	public short fixing_abs;
	public int uniformity_damage_nullity;
	public float uniformity_damage_par;
	public float multiple_damage_nullity;
	public float first_round_reduction;

	public byte explosion_par;
	public byte explosion_range;
	public short explosion_hit;
	public byte explosion_count;
	public int explosion_damage;

	public byte invalid_elem;
	public byte valid_elem;
	public byte invalid_type;
	public byte valid_type;

	public short cont_find_plus;
	public short cont_find_rate;
	public short cont_collect;
	public bool bullish;
	public int transform_unit;
	public float buff_repair;
	public float debuff_damage_par;
}
