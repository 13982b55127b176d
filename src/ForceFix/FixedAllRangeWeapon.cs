/*
 * Attacks with one wide-area object per attack position. Each object gets a target list made of
 * the given target plus every other living unit within the unit's attack area for this weapon. The
 * fire animation plays at the position, and the bullet animation's user-data callback goes to the
 * wide object's fireAnimCallBack. The created objects are then linked together.
 */
namespace ForceFix
{
    class FixedAllRangeWeapon : WeaponInterface
    {
        /// <summary>
        /// Overwritten by FixedFunnelWeapon.createObject; otherwise it stays 99.
        /// </summary>
        public int attack_num = 99;

        public FixedAllRangeWeapon()
        {
        }

        public static FixedAllRangeWeapon createObject(BattleAnimetionData data,
            BattleUnit unit, WeaponInterface.AddParam p)
        {
            FixedAllRangeWeapon obj = new FixedAllRangeWeapon();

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
            System.Collections.Generic.List<BattleObject> link = new System.Collections.Generic.List<BattleObject>();

            for (int t = 0; t < m_data.attackNum(); t++)
            {
                // The target list is rebuilt for every attack position.
                BattleUnit[] target = getTargetListWideWeapon(this.m_unit, temp, m_data);
                BattleObject added = null;
                added = WideWeaponObject.createObject(manager, this.m_unit, m_data,
                    this.m_unit.draw_obj.m_player.getSeqInfoNow(m_data.getAttackPos()[t] - 1),
                    m_addParam,
                    target);

                link.Add(added);

                this.m_unit.addFireAnim(this.m_data.m_fireAnim, (short)(this.m_data.getAttackPos()[t] - 1),
                    null, this);
                this.m_unit.addFireAnim(this.m_data.m_bulletAnim, (short)(this.m_data.getAttackPos()[t] - 1),
                    new SpriteAnimePlayer.userFuncCallback(((WideWeaponObject)added).fireAnimCallBack),
                    this);
            }

            WeaponInterface.linkObjects(link);

            // Returns 3 when any object was created, otherwise 0.
            return link.Count > 0 ? 3 : 0;
        }

        protected BattleUnit[] getTargetListWideWeapon(BattleUnit unit, BattleUnit target, BattleAnimetionData data)
        {
            System.Collections.Generic.List<BattleUnit> temp = new System.Collections.Generic.List<BattleUnit>();
            System.Collections.Generic.List<BattleUnit> enemys = unit.m_manager.getTargets(unit.getArmy());

            // The given target always comes first, added without the alive or range checks; the
            // loop skips it so it appears only once.
            temp.Add(target);
            for (int t = 0; t < enemys.Count; t++)
            {
                if (!enemys[t].isAlive())
                {
                    continue;
                }
                if (enemys[t] == target)
                {
                    continue;
                }
                else if (WeaponInterface.unitToUnitLength(enemys[t], unit) > unit.getWeaponAttackArea(this))
                {
                    continue;
                }
                // Reaching here means the unit is alive, is not the given target, and is no
                // farther than getWeaponAttackArea; a unit exactly at that distance is kept.
                temp.Add(enemys[t]);
            }
            return temp.ToArray();
        }
    }
}
