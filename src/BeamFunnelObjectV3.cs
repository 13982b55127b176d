/*
 * A funnel that waits out its countdown, then plays its bullet animation at the target's drawn
 * position and launches a beam. Type 1 launches a large beam, and any other type launches a
 * penetrating BeamFunnelBeamObjectV3. The launch happens on an animation key containing "attack"
 * or "damage", or at the animation's end if no launch happened yet. Once the target is in state 4
 * or 6, the funnel ends without launching.
 */
using UnityEngine;
using IRes.Math;
using ZenleVo;
using Vector2 = UnityEngine.Vector2;

class BeamFunnelObjectV3 : AttackObjectBase {
    private BattleUnit m_target;
    private SpriteAnimeObject m_anim = new SpriteAnimeObject();
    private short m_timer;
    private float m_hitRate;
    private BeamFunnelWeaponV3 m_weapon;
    private bool m_attacked;
    private System.Action m_attack;

    public BeamFunnelObjectV3() { }
    public static BeamFunnelObjectV3 createObject(BeamFunnelWeaponV3 weapon, BattleUnit targ, SpriteAnimetion.OSpriteInfo info, ObjectManager mgr, float rate, short wait, int type) {
        BeamFunnelObjectV3 obj = new BeamFunnelObjectV3();
        obj.m_weapon = weapon;
        obj.m_first = (info.m_flip & 2) != 0;
        obj.m_anim.copy(weapon.m_data.m_bulletAnim);
        obj.m_anim.m_pos = targ.draw_obj.m_pos;
        IRes.Math.Vector2 us = weapon.m_unit.m_pos;
        IRes.Math.Vector2 they = targ.m_pos;

        // The base angle points from the target toward the attacker, minus 90 degrees. Type 1 then
        // adds getRandom(280) - 140 degrees, and other types add getRandom(320) - 160.
        var def = Mathf.Atan2(us.y - they.y, us.x - they.x) * Mathf.Rad2Deg;
        def -= 90f;
        //出現エフェクトの角度
        if (type == 1) {
            obj.m_anim.m_dir.z = (def + GameParameter.getRandom(280) - 140f) * Mathf.Deg2Rad;
        } else {
            obj.m_anim.m_dir.z = (def + GameParameter.getRandom(320) - 160f) * Mathf.Deg2Rad;
        }
        obj.m_anim.ChangeSeq(0);
        obj.m_target = targ;
        obj.m_manager = mgr;
        obj.m_timer = wait;
        obj.m_hitRate = rate;
        switch (type) {
            case 0:
            default:
                obj.m_attack = obj.attackPenetrate;
                break;
            case 1:
                obj.m_attack = obj.attackLargeBeam;
                break;
        }
        // The callback reads the target and fires the attack, so a key on the first frame may
        // fire only once they are set.
        obj.m_anim.setUserDataCallback(obj.callback);
        obj.m_anim.Update();
        return obj;
    }
    public override void update() {
        if (m_end) return;
        // The wait counts down one per update; for example, a wait of 6 delays the appearance by
        // six updates.
        if (m_timer > 0) {
            m_timer--;
            return;
        }
        if (m_target.m_state == 4 || m_target.m_state == 6) {   //dead or damage
            m_end = true;
            return;
        }
        m_anim.m_pos = m_target.draw_obj.m_pos;
        m_anim.Update();
        if (m_anim.isEnd()) {
            // Both attack methods set m_attacked, so a beam already launched by a key is not
            // launched again at the end.
            if (!m_attacked) {
                m_attack();
            }
            m_end = true;
        }
    }
    public override void draw() {
        m_anim.Draw();
    }
    private void callback(string word) {
        if (m_target.m_state == 4 || m_target.m_state == 6) {
            return;
        }
        if (word.Contains("attack") || word.Contains("damage")) {
            m_attack();
        }
    }
    //突き通るビームを発生させる
    private void attackPenetrate() {
        m_attacked = true;
        var pos = m_anim.m_pos;
        // The start point is 40 units along the sprite rotation plus 90 degrees, which undoes the
        // -90 offset used when the beam is aimed.
        var ang = m_anim.m_dir.z + Mathf.PI * 0.5f;
        float x = pos.x + Mathf.Cos(ang) * 40f;
        float y = pos.y + Mathf.Sin(ang) * 40f;
        var startPos = new Vector2(x, y);
        var beam = BeamFunnelBeamObjectV3.createObject(m_weapon, m_target, startPos, m_manager, new SpriteAnimetion.OSpriteInfo(), 0, true, false);
        m_manager.add(beam);
    }
    //敵にあたるノックバックビームを発生させる
    private void attackLargeBeam() {
        m_attacked = true;
        var p = m_anim.m_pos;
        float dir = m_anim.m_dir.z;
        var data = m_anim.m_player.getSeqInfoNow(0);
        float sin = Mathf.Sin(dir);
        float cos = Mathf.Cos(dir);
        Vector2 pos;
        // A zero offset places the beam 40 units along the rotation. Otherwise the offset is
        // rotated by dir; for example, at dir 90 degrees an offset of (10, 0) becomes (0, 10).
        if (data.m_posX == 0 && data.m_posY == 0) {
            float x = p.x + Mathf.Cos(dir) * 40f;
            float y = p.y + Mathf.Sin(dir) * 40f;
            pos = new Vector2(x, y);
        } else {
            float x = p.x + cos * data.m_posX - sin * data.m_posY;
            float y = p.y + sin * data.m_posX + cos * data.m_posY;
            pos = new Vector2(x, y);
        }
        var lg = BeamFunnelLargeBeamObjectV3.createObject(this.m_weapon, m_target, this.m_manager, pos);
        m_manager.add(lg);
    }
}
