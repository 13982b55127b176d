/*
 * Throws one hammer object per attack position and draws the hammers still held at the attack
 * points. Held-hammer sprites are built once in createObject, and thrown hammers are tracked in
 * m_checks by slot. The two draw methods hide a held hammer while a thrown one from its slot has
 * not ended. drawFirst and drawNormal split the held hammers by bullet-info flag 0x02, so each is
 * drawn by exactly one of them per frame.
 */
using System.Collections.Generic;
using IRes.Math;

public class HammerWeapon : WeaponInterface {
    /// <summary>
    /// Links a thrown hammer to the zero-based attack slot it left from.
    /// </summary>
    class EndCheck {
        public BattleObject hammer;
        public int index;

        public EndCheck(BattleObject o, int i) {
            this.hammer = o;
            this.index = i;
        }
    }

    /// <summary>
    /// Held-hammer sprites, parallel to m_drawIndex, which stores each sprite's zero-based slot.
    /// </summary>
    List<SpriteAnimeObject> m_drawObject = new List<SpriteAnimeObject>();
    List<int> m_drawIndex = new List<int>();
    List<EndCheck> m_checks = new List<EndCheck>();

    public HammerWeapon() {
    }

    public static HammerWeapon createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p) {
        HammerWeapon ret = new HammerWeapon();
        ret.init(unit, data, p);
        // A sprite is added only when the position is above the count so far: for attack_pos
        // [1,1,2,4], sprites go to slots 0, 1 and 3, and a lower position after a higher one gets
        // none.
        for (int n = 0; n < data.param.attack_pos.Count; n++) {
            if (data.param.attack_pos[n] > ret.m_drawObject.Count) {
                SpriteAnimeObject o = new SpriteAnimeObject(); 
                o.copy(data.m_fireAnim);
                o.ChangeSeq(0);
                o.m_scale.Set(1, 1, 1);
                o.Update();
                ret.m_drawObject.Add(o);
                ret.m_drawIndex.Add(data.param.attack_pos[n] - 1);
            }
        }
        return ret;
    }

    /// <summary>
    /// 攻撃風オブジェクトを追加する
    /// </summary>
    public override int attackAdd(ObjectManager manager, BattleUnit temp) {
        List<BattleObject> link = new List<BattleObject>();
        for (int n = 0; n < this.m_data.attackNum(); n++) {
            BattleObject o = null;
            // Every hammer aims at the passed target and starts from the unit's current frame info
            // for its slot.
            o = HammerObject.createObject(manager, m_unit, m_data, temp, m_unit.draw_obj.m_player.getSeqInfoNow()[m_data.getAttackPos()[n] - 1], m_addParam);
            link.Add(o);
            m_checks.Add(new EndCheck(o, m_data.getAttackPos()[n] - 1));
        }
        this.linkObjects(ref link);
        this.addObjects(manager, ref link);

        if (link.Count > 0) {
            return WeaponInterface.WEAPON_RESULT_LINK | WeaponInterface.WEAPON_RESULT_ADD;
        } else {
            return WeaponInterface.WEAPON_RESULT_NONE;
        }
    }

    public void drawFirst() {
        for (int n = 0; n < m_drawObject.Count; n++) {
            bool flag = false;
            // Looks for a live hammer from this slot and removes ended entries met on the way; i
            // steps back after each removal so no entry is skipped.
            for (int i = 0; i < m_checks.Count; i++) {
                if (m_checks[i].index == m_drawIndex[n] && !m_checks[i].hammer.isEnd()) {
                    flag = true;
                    break;
                } else if (m_checks[i].hammer.isEnd()) {
                    m_checks.RemoveAt(i);
                    i--;
                }
            }
            if (flag) {
                continue;
            }
            // Gets the slot's current offset and flip flags from the unit's bullet info.
            SpriteAnimetion.OSpriteInfo info = m_unit.getbulletPos((short)m_drawIndex[n]);

            //0x02 左右反転
            if ((info.m_flip & 0x02) != 0) {
                // Keeps the held hammer on the unit's sequence and draws it at the unit's position
                // plus the slot offset.
                if (m_drawObject[n].GetSeqIndex() != m_unit.draw_obj.GetSeqIndex()) {
                    m_drawObject[n].ChangeSeq((short)m_unit.draw_obj.GetSeqIndex());
                }
                m_drawObject[n].Update();
                m_drawObject[n].Draw(
                    Matrix44.createTranslate(
                        m_unit.draw_obj.m_pos.x + info.m_posX,
                        m_unit.draw_obj.m_pos.y + info.m_posY,
                        m_unit.draw_obj.m_pos.z
                    )
                );
            }
        }
    }

    public void drawNormal() {
        for (int n = 0; n < m_drawObject.Count; n++) {
            bool flag = false;
            // Same scan as drawFirst, so ended hammers are pruned by whichever method runs.
            for (int i = 0; i < m_checks.Count; i++) {
                if (m_checks[i].index == m_drawIndex[n] && !m_checks[i].hammer.isEnd()) {
                    flag = true;
                    break;
                } else if (m_checks[i].hammer.isEnd()) {
                    m_checks.RemoveAt(i);
                    i--;
                }
            }
            if (flag) {
                continue;
            }
            SpriteAnimetion.OSpriteInfo info = m_unit.getbulletPos((short)this.m_drawIndex[n]);

            //0x02 左右反転
            if ((info.m_flip & 0x02) == 0) {
                if (m_drawObject[n].GetSeqIndex() != m_unit.draw_obj.GetSeqIndex()) {
                    m_drawObject[n].ChangeSeq((short)m_unit.draw_obj.GetSeqIndex());
                }
                m_drawObject[n].Update();
                m_drawObject[n].Draw(
                    Matrix44.createTranslate(
                        m_unit.draw_obj.m_pos.x + info.m_posX,
                        m_unit.draw_obj.m_pos.y + info.m_posY,
                        m_unit.draw_obj.m_pos.z
                    )
                );
            }
        }
    }

}
