/*
 * Implements wide-area weapons that hit the current target plus every other live enemy within
 * range and within a fixed angle of the unit's firing direction. attackAdd builds one
 * WideWeaponObjectV3 per shot and hooks its damage resolution to the bullet animation's callback,
 * so hits land on the animation's attack event. The three classes differ only in that angle, 30,
 * 45 or 65 degrees, set at creation.
 */
using System.Collections.Generic;
using System.Linq;
using IRes;
using IRes.Math;

/// <summary>
/// 広範囲兵器の1番目の処理
/// </summary>
internal class WideWeaponType1V3 : WeaponInterfaceV3
{
	/// <summary>
	/// Half-width of the hit cone in degrees, measured on either side of the firing direction.
	/// </summary>
	protected float m_dir;

	/// <summary>広範囲兵器の攻撃オブジェクト生成</summary>
	public static WideWeaponType1V3 createObject(BattleAnimetionData data, BattleUnitV3 unit, WeaponInterface.AddParam p)
	{
		WideWeaponType1V3 ret = new WideWeaponType1V3();
		ret.init(unit, data, p);
		ret.m_dir = 30f;
		return ret;
	}
	public override int attackAdd(ObjectManager manager, BattleUnit temp)
	{
		//攻撃オブジェクト用のリスト
		List<BattleObject> obj_list = new List<BattleObject>();

		BattleUnitV3 unitV3 = (BattleUnitV3)m_unit;

		// Targets are gathered again for each shot.
		for (int i = 0; i < m_data.attackNum(); i++) {
			//リストを取得する
			BattleUnit[] target = this.getTargetListWideWeapon(unitV3, temp, m_data);

			// Attack positions are 1-based, hence the - 1 when indexing frame info and animation
			// slots.
			BattleObject obj = null;
			{
				// 攻撃オブジェクトを作る
				obj = WideWeaponObjectV3.createObject(manager, unitV3, m_data, unitV3.draw_obj.m_player.getSeqInfoNow()[m_data.getAttackPos()[i] - 1], m_addParam, target);

				//リストに追加する
				obj_list.Add(obj);
				// 攻撃したときのアニメ
				unitV3.addFireAnim(m_data.m_fireAnim, (short)(m_data.getAttackPos()[i] - 1), null, this, true, true, false, null, false, 0);
				// 兵器の攻撃アニメ
				unitV3.addFireAnim(m_data.m_bulletAnim, (short)(m_data.getAttackPos()[i] - 1), new SpriteAnimePlayer.userFuncCallback(((WideWeaponObjectV3)obj).fireAnimCallBack), this, true, true, false, null, false, 0);
			}
		}

		//それぞれのオブジェが関係性を持つように
		this.linkObjects(ref obj_list);

		if (obj_list.Count > 0) {
			return 3;
		}
		else {
			return 0;
		}
	}

	private BattleUnit[] getTargetListWideWeapon(BattleUnit unit, BattleUnit target, BattleAnimetionData data)
	{
		// The primary target goes in first, without range, angle or HP checks.
		var list = new List<BattleUnit>();
		//攻撃対象を集計する
		var battleField = ((UnitManagerV3)unit.m_manager).getTargets(unit.getArmy());

		//最初の対象は必ず処理させる
		list.Add(target);

		float dir = m_dir;

		//範囲内に射線上にいる対象を攻撃する
		for (int i = 0; i < battleField.Count; i++) {
			//HPが0の時
			if (battleField[i].m_state == 4 || battleField[i].m_nowHP == 0)
				continue;

			//他に範囲に敵がいるかをチェック
			var lenght = unitToUnitLength(battleField[i], unit);
			{
				//一番最初の攻撃済みの対象の場合は飛ばす
				if (battleField[i] == target)
					continue;
				//射程の外にいる場合はとばす
				if (lenght > data.param.range)
					continue;
			}

			//射線上に対象がいるかチェック
			//角度を見て判別する
			{
				//unitと対象のベクトルを作る
				var v1 = Vector3.normal(new Vector3(battleField[i].m_pos.x - unit.m_pos.x, battleField[i].m_pos.y - unit.m_pos.y, 0));

				// 発射方向のベクトル
				Vector3 v2;
				// The firing direction is straight down rotated by the per-frame angle table; draw
				// objects with more than two sequences use fire_dirs instead of fire_dirs2.
				v2 = new Vector3(0, -1, 0) * Matrix44.createRotationZDeg(BattleUnitV3.fire_dirs2[unit.draw_obj.GetSeqIndex()]);
				if (m_unit.draw_obj.GetNumSeq() > 2) {
					v2 = new Vector3(0, -1, 0) * Matrix44.createRotationZDeg(BattleUnitV3.fire_dirs[unit.draw_obj.GetSeqIndex()]);
				}

				//発射方向と対象へのベクトルの角度
				float degree = Common.GET_DEGREE(Common.ABS(Vector3.CompAngle(v1, v2)));

				// Example: with m_dir at 30, a unit 40 degrees off the firing line is skipped and
				// one 20 degrees off is added.
				if (dir < degree) {
					//現在の角度と比較して大きい場合は外す
					continue;
				}
			}

			//追加する
			list.Add(battleField[i]);
		}

		return list.ToArray();
	}
}

internal class WideWeaponType2V3 : WideWeaponType1V3
{
	/// <summary>広範囲兵器の攻撃オブジェクト生成</summary>
	public static new WideWeaponType2V3 createObject(BattleAnimetionData data, BattleUnitV3 unit, WeaponInterface.AddParam p)
	{
		WideWeaponType2V3 ret = new WideWeaponType2V3();
		ret.init(unit, data, p);
		// A 45-degree cone; everything else is inherited from type 1.
		ret.m_dir = 45f;
		return ret;
	}
}
internal class WideWeaponType3V3 : WideWeaponType1V3
{
	/// <summary>広範囲兵器の攻撃オブジェクト生成</summary>
	public static new WideWeaponType3V3 createObject(BattleAnimetionData data, BattleUnitV3 unit, WeaponInterface.AddParam p)
	{
		WideWeaponType3V3 ret = new WideWeaponType3V3();
		ret.init(unit, data, p);
		// A 65-degree cone, the widest of the three.
		ret.m_dir = 65f;
		return ret;
	}
}
