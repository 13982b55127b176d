/*
 * Rod shooting weapon: each attack creates a RodWeaponObject, plus a muzzle flash and a
 * child-bullet animation at its attack point. The child animation's callback is wired to that
 * object.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// バルムンク射撃
/// </summary>
class RodWeapon:WeaponInterface
{
	/// <summary>
	/// Fire animations prepared at creation, with m_drawIndex holding each one's 0-based attack
	/// point.
	/// </summary>
	private List<SpriteAnimeObject> m_drawObject = new List<SpriteAnimeObject>();
	private List<int>m_drawIndex = new List<int>();

	public static RodWeapon createObject( BattleAnimetionData data, BattleUnit unit,AddParam p)
	{
		RodWeapon ret = new RodWeapon();
		ret.init(unit,data,p);

		// 後で描画するために認識させます.
		for (int i = 0; i < data.param.attack_pos.Count; ++i)
		{
			// An animation is added only when the position value exceeds the count so far.
			// attack_pos 1,2,2,3 adds entries for 1, 2 and 3 (indices 0, 1, 2) and skips the
			// repeated 2.
			if (data.param.attack_pos[i] > ret.m_drawObject.Count)
			{
				var obj = new SpriteAnimeObject ();
				obj.copy(data.m_fireAnim);
				obj.ChangeSeq(0);

				obj.m_scale.Set (1, 1, 1);
				obj.Update ();
				ret.m_drawObject.Add (obj);
				ret.m_drawIndex.Add (data.param.attack_pos [i] - 1);
			}
		}
		return ret;
	}

	public override int attackAdd(ObjectManager manager, BattleUnit temp)
	{
		//攻撃オブジェクトをリストにして取得
		List<BattleObject> object_list = new List<BattleObject>();
		for (int i = 0; i < m_data.attackNum(); i++)
		{
			BattleObject attack = null;
			// The cast further down requires RodWeaponObject.createObject to return a
			// RodWeaponObject; its fireAnimCallBack becomes the child bullet animation's callback.
			attack = RodWeaponObject.createObject( manager, m_unit, m_data, temp, m_addParam);
			object_list.Add(attack);
			// マズルフラッシュ
			m_unit.addFireAnim(m_data.m_fireAnim,
			                   (short)(m_data.getAttackPos()[i] - 1),
			                   null, this, true, true, false, null,
			                   false,
			                   0.0f);

			// 子弾.
			m_unit.addFireAnim(m_data.m_bulletAnim, (short)(m_data.getAttackPos()[i] - 1), ((RodWeaponObject)attack).fireAnimCallBack,
			                   this, true, true, false, null,
			                   false,
			                   0.0f);
		}

		linkObjects(ref object_list);
		// Returns WEAPON_MELEE when any object was created, otherwise WEAPON_NONE.
		if (object_list.Count > 0)
			return (int)WEAPON_INDEX.WEAPON_MELEE;
		else
			return (int)WEAPON_INDEX.WEAPON_NONE;
	}
}
