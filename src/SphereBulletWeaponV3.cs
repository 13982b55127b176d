/*
 * Weapon that fires one sphere bullet per attack position, each from its muzzle entry in the
 * unit's current sprite sequence, then links the bullets and adds them to the ObjectManager.
 */
using System.Collections.Generic;

class SphereBulletWeaponV3 : WeaponInterfaceV3
{
    protected bool m_turnForward = false;

    /// <summary>
    /// Radius handed to each sphere bullet; it is 30 until createObject replaces it.
    /// </summary>
    protected float width = 30;

    /// <summary>
    /// SphereBusllet作成
    /// </summary>
    /// <param name="data">武器データ</param>
    /// <param name="unit">ユニット</param>
    /// <param name="p">追加データ</param>
    /// <returns>武器クラス</returns>
    public static SphereBulletWeaponV3 createObject(BattleAnimetionData data, BattleUnitV3 unit, WeaponInterface.AddParam p, bool turnFoward = false)
    {

        SphereBulletWeaponV3 obj = new SphereBulletWeaponV3();
        obj.init(unit, data, p);
        //CSVデータからbullet_widthを取ってくる
        obj.width = data.param.nock_back;

        obj.m_turnForward = turnFoward;


        return obj;
    }
	
    /// <summary>
    /// 攻撃オブジェクト追加
    /// </summary>
    /// <param name="manager">オブジェクトマネージャ</param>
    /// <param name="temp">攻撃ターゲット</param>
    /// <returns></returns>
    public override int attackAdd(ObjectManager manager, BattleUnit temp)
    {
        // 弾のリンクを張りたいのでリストに入れてから追加
        List<BattleObject> objs = new List<BattleObject>();

        // 弾の個数分追加
        for (int i = 0; i < m_data.attackNum(); ++i)
        {
            SphereBulletObject obj = null;
            // 弾の場所をとりだす
            short pos = (short)(m_data.getAttackPos()[i] - 1);

            obj = SphereBulletObject.createObject(manager, m_unit, temp, m_data,
                m_unit.draw_obj.m_player.getSeqInfoNow()[pos], this.m_addParam, width, m_turnForward);
            objs.Add(obj);

            // 発射エフェクト追加
            m_unit.addFireAnim(m_data.m_fireAnim, pos);
        }


        // オブジェクトをリンク
        linkObjects(objs);

        // 　マネージャに追加
        addObjects(manager, objs);


        // Returns 0 no matter how many bullets were added.
        return 0;
    }
}
