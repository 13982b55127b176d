/*
 * Fires funnel shots from each attack point: one sure shot at the first target, plus extra tries
 * whose success depends on the character's rarity. Shots are created at once, paired with their
 * attack point in a shared list, and enter the object manager only when that point's fire
 * animation reports its "attack" event. m_overlap decides whether one target can take several
 * shots from the same point.
 */
using System.Collections.Generic;

/// <summary>
/// ファンネル処理ウェポンクラス
/// </summary>
class FunnelWeapon : AllRangeWeapon {

    /// <summary>
    /// Pairs a created shot with its one-based attack position, so the fire-animation callback can
    /// find its own shots.
    /// </summary>
    public struct Funnel {
        public BattleObject m_obj;
        public short m_pos;
        public Funnel(BattleObject obj, short pos) {
            this.m_obj = obj;
            this.m_pos = pos;
        }
    }

    public bool m_overlap;

    public FunnelWeapon() {

    }

    public static FunnelWeapon createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p, bool overlap = false) {
        FunnelWeapon ret = new FunnelWeapon();
        ret.init(unit, data, p);
        // attack_num comes from data.param.speed, bounded through CLAMP with 16 and 1.
        ret.attack_num = IRes.Math.Common.CLAMP(16, 1, (int)data.param.speed);
        ret.m_overlap = overlap;
        return ret;
    }

    public override int attackAdd(ObjectManager manager, BattleUnit temp) {
        List<Funnel> link = new List<Funnel>();

        List<short> added = new List<short>((int)m_data.attackNum()); 
        for (int i = 0; i < m_data.attackNum(); i++) {
            List<BattleUnit> targets = new List<BattleUnit>(getTargetListWideWeapon(m_unit, temp, m_data));
            // plused holds, per target index, the value passed to FunnelObject; it grows by 6 each
            // time that index is chosen, so repeated shots at one target get different values.
            List<float> plused = new List<float>(IRes.Math.Common.MAX(1, targets.Count));
            byte pos = this.m_data.getAttackPos()[i];
            for (int n = 0; n < targets.Count; n++) {
                plused.Add(0);
            }
            // Number of extra tries is the clamped speed minus one, e.g. speed 5 gives 4 tries.
            int times = IRes.Math.Common.CLAMP(16, 0, (int)m_data.param.speed) - 1;
            if (targets.Count > 0) {
                BattleObject ho = null;
                // The first shot always goes to targets[0] with factor 1.0; extra shots use 0.75.
                ho = FunnelObject.createObject(manager, m_unit, targets[0], m_data, m_unit.draw_obj.m_player.getSeqInfoNow()[m_data.getAttackPos()[i] - 1], 1.0f, 0 , m_addParam);
                link.Add(new Funnel(ho, pos));
                plused[0] += 6.0f;
                if (!this.m_overlap) {
                    targets.RemoveAt(0);
                }
            }
            for (int n = 0; n < times; n++) {
                if (targets.Count == 0) {
                    break;
                }
                // Each extra try rolls getRandum(100) and is skipped when the roll is above the
                // rarity's limit, e.g. SR's limit is 20, so a roll of 35 skips. Rarities not
                // listed never skip.
                int rand = GameParameter.getRandum(100);
                switch (m_unit.m_machine.m_chara.getRarity()) {
                    case CHARA_RARITY_ID.R:
                        if (rand > 50) {
                            continue;
                        }
                        break;
                    case CHARA_RARITY_ID.R_SR:
                        if (rand > 10) {
                            continue;
                        }
                        break;
                    case CHARA_RARITY_ID.SR:
                        if (rand > 20) {
                            continue;
                        }
                        break;
                    case CHARA_RARITY_ID.SR_SSR:
                        if (rand > 30) {
                            continue;
                        }
                        break;
                    case CHARA_RARITY_ID.SSR:
                        if (rand > 40) {
                            continue;
                        }
                        break;
                    case CHARA_RARITY_ID.SSR_ASSIAL:
                        if (rand > 55) {
                            continue;
                        }
                        break;
                    case CHARA_RARITY_ID.ASSIAL:
                        if (rand > 75) {
                            continue;
                        }
                        break;
                    case CHARA_RARITY_ID.ASSIAL_L:
                        if (rand > 90) {
                            continue;
                        }
                        break;
                    case CHARA_RARITY_ID.L:
                        if (rand > 90) {
                            continue;
                        }
                        break;
                    default:
                        break;
                }
                // Skips the try if the random index is not below the list size.
                int target = GameParameter.getRandum(targets.Count);
                if (target >= targets.Count) {
                    continue;
                }
                BattleObject co = FunnelObject.createObject(manager, m_unit, targets[target], m_data, m_unit.draw_obj.m_player.getSeqInfoNow()[m_data.getAttackPos()[i] - 1], 0.75f, plused[target] , m_addParam);
                link.Add(new Funnel(co, pos));
                plused[target] += 6.0f;
                if (!this.m_overlap) {
                    targets.RemoveAt(target);
                }
            }
                
            // The fire animation is registered once per attack position; a repeated position only
            // adds its shots to link.
            if (added.Contains((short)pos)) {
                continue;
            }
            added.Add((short)pos);

            // On "attack", every shot in link with this position is added to the manager. The list
            // is shared, so shots from a later index with the same position are included if
            // already in it.
            m_unit.addFireAnim(m_data.m_fireAnim, (short)(m_data.getAttackPos()[i]-1), str => {
                if (str == "attack") {
                    for (int n = 0; n < link.Count; n++) {
                        if (link[n].m_pos == pos) {
                            manager.add(link[n].m_obj);
                        }
                    }
                }
            }, this);
        }

        if (link.Count > 0) {
            return WeaponInterface.WEAPON_RESULT_LINK | WeaponInterface.WEAPON_RESULT_ADD;
        } else {
            return WeaponInterface.WEAPON_RESULT_NONE;
        }
    }

}
