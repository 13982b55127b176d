/// <summary>
/// Variant of FingerWeapon that hides the unit instead of swapping its animation. createObject sets
/// no m_anim, and attackAdd sets skipDrawUnit and adds each object straight to the manager without
/// linking. finish draws the unit again once the last object is gone, but only if the unit is
/// alive.
/// </summary>
class FingerWeaponEx : FingerWeapon
{
    public FingerWeaponEx()
    {
    }

    /// <summary>
    /// new hides the base createObject, so no unit animation is loaded and the base finish never
    /// changes it.
    /// </summary>
    public static new FingerWeaponEx createObject(BattleAnimetionData data,
        BattleUnit unit, WeaponInterface.AddParam p)
    {
        FingerWeaponEx obj = new FingerWeaponEx();

        obj.init(unit, data, p);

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
        for (int p = 0; p < m_data.attackNum(); p++)
        {
            FingerWeaponObject del = FingerWeaponObject.createObject(m_unit, m_data, temp, m_addParam, this);
            if (m_ferstAnimeNumber != 0)
            {
                del.loadStarteAnime(GameResourcesRoot.EFFECT_PATH +
                    "attack/" + string.Format("{0:0000}", m_ferstAnimeNumber) + "_a.bytes", m_unit);
            }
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

            m_unit.skipDrawUnit = true;
            m_obj.Add(del);
            manager.add(del);
        }

        // Returns 3 even when attackNum is 0 and nothing was created.
        return 3;
    }

    public override void finish(FingerWeaponObject obj)
    {
        base.finish(obj);
        // A dead unit stays hidden after its last object finishes.
        if (m_obj.Count == 0 && m_unit.isAlive())
        {
            m_unit.skipDrawUnit = false;
        }
    }

}
