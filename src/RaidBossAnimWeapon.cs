/*
 * Holds the unit's body animation on the sequence named by the first frame value while this weapon
 * updates.
 */
using UnityEngine;

/// <summary>
/// 必殺技発動シーンなどにおいて、ユニットの表示状態/状況を変化させる武装
/// </summary>
class RaidBossAnimWeapon: WeaponInterface
{
	public static RaidBossAnimWeapon createObject(BattleAnimetionData data, BattleUnit unit,AddParam p)
	{
		RaidBossAnimWeapon ret = new RaidBossAnimWeapon();
		ret.init(unit,data,p);

		return ret;
	}

	/// <summary>
	/// 攻撃の更新
	/// </summary>
	public override void update()
	{
		if (m_unit.draw_obj.GetSeqIndex() != m_data.param.frame[0])
			m_unit.draw_obj.ChangeSeq((short)m_data.param.frame[0]);
		m_unit.draw_obj.m_speed = m_data.param.speed;
		// Advances the body by param.speed for this one update, then zeroes the speed so the body
		// stands still between calls.
		m_unit.draw_obj.Update();
		m_unit.draw_obj.m_speed = 0;
	}
}
