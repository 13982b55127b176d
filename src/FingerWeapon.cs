/*
 * Fires one FingerWeaponObject per attack, each deferring its fire and bullet animation to a setup
 * callback, and tracks the live objects in m_obj. While any remain, isInvalidationShock reports
 * true. finish removes each object and, once the set is empty, restores the unit animation that
 * attackAdd swapped in.
 */
using System.Collections.Generic;

class FingerWeapon : WeaponInterface
{
    private SpriteAnimeObject m_anim;
    protected HashSet<FingerWeaponObject> m_obj = new HashSet<FingerWeaponObject>();

    public FingerWeapon()
    {
    }

    public static FingerWeapon createObject(BattleAnimetionData data,
        BattleUnit unit, WeaponInterface.AddParam p)
    {
        FingerWeapon obj = new FingerWeapon();

        obj.init(unit, data, p);
        // Optional replacement unit animation; when tryCreateEffect yields null, the unit
        // animation is left alone.
        obj.m_anim = tryCreateEffect(data.getOption(0, 0));

        return obj;
    }

    /// <summary>
    /// 攻撃生成
    /// </summary>
    /// <param name="Manager">登録先のマネージャー</param>
    /// <param name="target">攻撃目標</param>
    /// <returns>攻撃の実行数。</returns>
    public override int attackAdd(ObjectManager manager, BattleUnit temp)
    {
        List<BattleObject> link = new List<BattleObject>();

        for (int p = 0; p < m_data.attackNum(); p++)
        {
            FingerWeaponObject del = FingerWeaponObject.createObject(m_unit, m_data, temp, m_addParam, this);
            if (m_ferstAnimeNumber != 0)
            {
                // The start animation path pads the number to four digits, so 12 gives
                // attack/0012_a.bytes.
                del.loadStarteAnime(GameResourcesRoot.EFFECT_PATH +
                    "attack/" + string.Format("{0:0000}", m_ferstAnimeNumber) + "_a.bytes", m_unit);
            }
            // Declared inside the loop, so each setup callback keeps its own position, reduced by
            // 1 for the bullet sprite.
            short index_temp = (short)(m_data.getAttackPos()[p] - 1);
            del.setup(manager, () =>
            {
                MultiSpriteAnime main = new MultiSpriteAnime();
                main.copy(m_data.m_fireAnim);
                if (m_data.m_bulletAnim != null)
                {
                    SpriteAnimeObject bullet = new SpriteAnimeObject();
                    bullet.copy(m_data.m_bulletAnim);
                    bullet.ChangeSeq(0);
                    main.addSpriteAnime(true, bullet, true);
                }
                m_unit.addFireAnim(main, index_temp, null, this, true, true, true, del);

            });
            link.Add(del);
            m_obj.Add(del);
        }

        if (m_anim != null)
        {
            m_unit.changeUnitAnim(m_anim);
        }
        WeaponInterface.linkObjects(link);
        WeaponInterface.addObjects(manager, link);
        // Returns 3 when at least one object was created, otherwise 0 (for example, attackNum 0).
        return link.Count > 0 ? 3 : 0;
    }

    public override bool isInvalidationShock()
    {
        return m_obj.Count != 0;
    }

    public override void reset()
    {
        // After a reset, the next finish finds the set empty and restores the unit animation if
        // one was swapped in.
        m_obj.Clear();
    }

    public virtual void finish(FingerWeaponObject obj)
    {
        m_obj.Remove(obj);
        if (m_obj.Count == 0 && m_anim != null)
        {
            m_unit.changeUnitAnim(null);
        }
    }
}
