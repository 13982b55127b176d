/*
 * Simple test weapon. For each attack position it fires one BulletObjectV3 from the matching
 * muzzle entry and plays the fire animation there, then links the bullets and adds them to the
 * ObjectManager. attackAdd always returns 0.
 */
using System.Collections.Generic;

public class WeaponTesterV3 : WeaponInterfaceV3 {

	/// <summary>
	/// WeaponTesterクラスのインスタンスを作成する
	/// </summary>
	/// <param name="data">攻撃パターンのデータ(CSV)</param>
    /// <param name="unit">攻撃ユニット</param>
    /// <param name="p">補正データ</param>
    /// <returns>生成したインスタンス</returns>
    public static WeaponTesterV3 createObject(BattleAnimetionData data,
                  BattleUnitV3 unit, WeaponInterface.AddParam p)
	{
        WeaponTesterV3 obj = new WeaponTesterV3();
		obj.init( unit, data, p );
		
		return obj;
	}

    public override int attackAdd(ObjectManager manager, BattleUnit temp)
	{
        // 弾のリンクを張りたいのでリストに入れてから追加
        List<BattleObject> objs = new List<BattleObject>();

		for(int i = 0;i < m_data.attackNum(); ++i )
		{
			BattleObject obj = null;
            // 弾の位置をとりだす
			obj = BulletObjectV3.createObject( manager, m_unit, temp ,m_data,
			                                        m_unit.draw_obj.m_player.getSeqInfoNow()[m_data.getAttackPos()[i] - 1],
                                                    this.m_addParam, 0.0f );
            objs.Add(obj);
			
			// 発射エフェクト追加
            m_unit.addFireAnim(m_data.m_fireAnim, 
                (short)(m_data.getAttackPos()[i] - 1) );
		}

		// オブジェクトをリンク
		linkObjects(ref objs);

		// 弾の追加
		addObjects( manager, ref objs);

		return 0;
	}
}
