/*
 * Plays a one-shot repair animation that follows a unit. update moves the sprite onto the target
 * at z -1 and advances it each frame. draw hides it while the target is dead or in berserk move,
 * and isEnd reports the animation's own end. The remaining BattleObject members return fixed
 * values.
 */
using UnityEngine;

class RepairEffectObject : BattleObject {
    public BattleUnit m_target;
    protected SpriteAnimeObject m_anim = new SpriteAnimeObject();

    public bool isFirst() { return false; }

    public static RepairEffectObject createObject(BattleUnit target) {
        RepairEffectObject obj = new RepairEffectObject();
        obj.m_anim = new SpriteAnimeObject();
        obj.m_anim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/3021_a.bytes");
        obj.m_anim.ChangeSeq(0);
        obj.m_anim.m_scale.Set(1f, 1f, 1f);
        obj.m_target = target;

        return obj;
    }

    public void draw() {

        if (m_target.m_state == BattleUnit.STATE_BERSERK_MOVE || m_target.m_nowHP <= 0)
        {
            return;
        }
        m_anim.Draw();

    }

    public void update() {

        // With a null target the sprite still animates in place, so isEnd can still be reached.
        if (m_target != null) {
            m_anim.m_pos.Set(m_target.m_pos.x, m_target.m_pos.y, -1);
        }

        m_anim.Update();

    }

    public bool isEnd() {
        return m_anim.isEnd();
    }

    public BattleUnit getUnit() {
        return null;
    }

    public virtual void setLink(BattleObject obj) { }

    public virtual void linkHitEffect() { }

    public bool update_wait() { return false; }
}
