/*
 * Melee weapon that creates one RaidBossCloseObject per attack count, links the objects and hands
 * them to the manager.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ヤルマンダラの格闘
/// </summary>
public class RaidBossClose:WeaponInterface
{
	public static RaidBossClose createObject(BattleAnimetionData data, BattleUnit unit,AddParam p)
	{
		RaidBossClose ret = new RaidBossClose();
		ret.init(unit,data,p);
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
			BattleObject attact = null;
			attact = RaidBossCloseObject.createObject(m_unit, m_data, temp,m_addParam);
			object_list.Add(attact);
		}

		linkObjects(ref object_list);
		addObjects(manager, ref object_list);

		// Reports melee when at least one object was made; an attack count of 0 yields
		// WEAPON_NONE.
		if (object_list.Count > 0)
			return (int)WEAPON_INDEX.WEAPON_MELEE;
		else
			return (int)WEAPON_INDEX.WEAPON_NONE;
	}
}
