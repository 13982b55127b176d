/*
 * Rifle whose bullets share an offset that is re-rolled after each volley. Each bullet starts at
 * the unit's sequence point for its attack position and gets a matching fire effect.
 */
using UnityEngine;
using System.Collections.Generic;

class RandomHitRifle:WeaponInterface
{
	public float offset;
	bool m_all;
	public static RandomHitRifle createObject(BattleAnimetionData data, BattleUnit unit,AddParam p, bool all = false)
	{
		RandomHitRifle ret = new RandomHitRifle();
		ret.init(unit,data,p);
		ret.m_all = all;
		return ret;
	}

	/// <summary>
	/// 攻撃の追加
	/// </summary>
	/// <returns>The add.</returns>
	/// <param name="manager">Manager.</param>
	public override int attackAdd(ObjectManager manager, BattleUnit temp)
	{
		//攻撃オブジェクトをリストにして取得
		List<BattleObject> object_list = new List<BattleObject>();
		for (int i = 0; i < m_data.attackNum(); i++)
		{
			BattleObject attack = null;
			// Attack positions are 1-based, hence the -1. The last argument tells the bullet
			// whether the volley holds more than one shot.
			attack = RandomHitBulletObject.createObject( manager, m_unit, temp, m_data, m_unit.draw_obj.m_player.getSeqInfoNow()[m_data.getAttackPos()[i] - 1], m_addParam, offset, m_all, m_data.attackNum() > 1);
			object_list.Add(attack);

			// エフェクト2を表示させる.
			m_unit.addFireAnim(m_data.m_fireAnim,
			                   (short)(m_data.getAttackPos()[i] - 1), null, this,
			                   false, false, false, null,
			                   false,
			                   0.0f);
		}

		if (m_data.attackNum() > 0)
		{
			// Re-rolled after the bullets are built, so the new offset applies to the next volley.
			offset = -10 + GameParameter.getRandum (21);
		}

		linkObjects(ref object_list);
		addObjects(manager, ref object_list);

		// Runs after the re-roll, so when m_oneLoopEnd is set the next volley starts with offset
		// 0.
		if(m_data.m_oneLoopEnd)
		{
			offset = 0;
		}
		return 0;
	}
}
