/*
 * Applies one weapon's damage to several targets at once when its animation signals an attack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenleVo;

internal class WideWeaponObject : AttackObjectBase
{
    private List<BattleUnit> m_target;

    private List<DamageObject> m_damageObject;

    /// <summary>
    /// Builds one DamageObject per target in the same order as m_target, so each damage object
    /// corresponds to the target at the same position.
    /// </summary>
    public static WideWeaponObject createObject(ObjectManager manager, BattleUnit unit, BattleAnimetionData data, SpriteAnimetion.OSpriteInfo info, WeaponInterface.AddParam p, params BattleUnit[] target)
    {
        return new WideWeaponObject
        {
            m_manager = manager,
            m_unit = unit,
            m_target = target.ToList<BattleUnit>(),
            m_data = data,
            m_damageObject = target.Select((BattleUnit v) => new DamageObject(unit, v, data.m_damagePar, p, true, false, false)).ToList<DamageObject>()
        };
    }

    public void fireAnimCallBack(string str)
    {
        // Any animation event name containing "attack" triggers the hit pass.
        if (str.Contains("attack"))
        {
            PsUtility.ForEach<BattleUnit, DamageObject>(this.m_target, this.m_damageObject, delegate (BattleUnit unit, DamageObject dmg)
            {
                // Targets already at or below 0 HP, or that fail isHit, get the miss action
                // instead of an effect.
                if (unit.m_nowHP > 0L && this.isHit(unit, dmg, 1f))
                {
                    if (this.m_data != null)
                    {
                        this.m_manager.add(EffectObject.createObject(this.m_data, unit.m_pos, unit, dmg));
                    }
                }
                else
                {
                    dmg.attackMissAction(unit, false);
                }
            });
            // The object is marked as ended after the pass.
            this.m_end = true;
        }
    }
}
