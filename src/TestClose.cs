/*
 * Plays a melee lunge. For CLOSE_ANIM_TIME updates the unit's draw offset swings toward the target
 * and back, and the hit sprite appears at the peak. Once the lunge has finished and the hit
 * animation ends, the hit or miss is resolved. With continuation set, the attack may restart, with
 * a chance taken from data.param.speed, while the target lives. After ending, each update resets
 * the unit's move, facing and offset.
 */
using IRes.Math;

public class TestClose : AttackObjectBase {

    public SpriteAnimeObject m_animetion;

    protected DamageObject m_damageObj;
    protected BattleUnit m_target;

    protected bool anim_flag = false;

    protected bool m_continuation = false;

    protected float m_continuationPar = 0;

    /// <summary>
    /// The lunge counter runs from -T/2 up to T/2, with T being CLOSE_ANIM_TIME; 0 is the peak.
    /// </summary>
    protected int anim_frame = -(BattleParams.CLOSE_ANIM_TIME / 2);

    public static TestClose createObject(
        BattleUnit unit,
        BattleAnimetionData data,
        BattleUnit target,
        WeaponInterface.AddParam p,
        bool continuation = false) {

        TestClose obj = new TestClose();
        obj.m_animetion = new SpriteAnimeObject();
        obj.m_animetion.copy(data.m_hitAnim);
        obj.m_animetion.ChangeSeq(0);
        obj.m_animetion.m_scale.Set(1f, 1f, 1f);

        obj.m_unit = unit;
        obj.m_target = target;
        obj.m_damageObj = new DamageObject(unit, target, data.m_damagePar, p, true, false, false);

        obj.m_continuation = continuation;
        //連続攻撃確立
        obj.m_continuationPar = data.param.speed;

        return obj;
    }

    public override void draw()
    {

        if (!anim_flag)
        {
            return;
        }
        else {
            m_animetion.Draw();
        }

    }

    public override void update()
    {

        if (m_end) {
            m_unit.noMoveReset();
            m_unit.noWayReset();
            m_unit.m_drawOffset.copy(0f, 0f);
            return;
        }

        if (anim_frame < (BattleParams.CLOSE_ANIM_TIME / 2))
        {
            Vector2 v = Vector2.normal(m_target.m_pos - m_unit.m_pos);
            // Offset length follows the parabola T²/4 − f² in integer arithmetic. Example: T=10
            // gives 0 at f=-5, 25 at f=0 and 9 at f=4.
            float s = (BattleParams.CLOSE_ANIM_TIME * BattleParams.CLOSE_ANIM_TIME / 4) - anim_frame * anim_frame;
            v *= s;
            m_unit.m_drawOffset.copy(v.x, v.y);

            anim_frame ++;
            // From the peak on, draw shows the hit sprite, though it is not advanced until the
            // lunge counter reaches T/2.
            if (anim_frame >= 0) {
                anim_flag = true;
            }
            return;
        }

        if(anim_flag){

            if (m_animetion.isEnd() && !m_end)
            {

                if (isHit(m_target, m_damageObj))
                {
                    m_damageObj.attackHitAction(m_target);
                }
                else
                {
                    m_damageObj.attackMissAction(m_target);
                }

                if (m_continuation && m_target.isAlive())
                {
                    // Repeats when getRandum(100) falls below m_continuationPar; for example, 30
                    // means draws 0 to 29 continue.
                    if (GameParameter.getRandum(100) < m_continuationPar)
                    {
                        anim_frame = -(BattleParams.CLOSE_ANIM_TIME / 2);
                        m_animetion.ChangeSeq(0);
                        // A fresh DamageObject with the same factor, extra parameters and
                        // multi-hit flag is used for the next swing.
                        m_damageObj = new DamageObject(m_unit, m_target, m_damageObj.m_par, m_damageObj.m_addParam, m_damageObj.m_mulitHit, false, false);
                        return;
                    }
                    else
                    {
                        m_unit.noMoveReset();
                        m_unit.noWayReset();
                        m_unit.m_drawOffset.copy(0f, 0f);
                        m_end = true;
                    }
                }
                else
                {
                    m_unit.noMoveReset();
                    m_unit.noWayReset();
                    m_unit.m_drawOffset.copy(0f, 0f);
                    m_end = true;
                }

            }

            // The hit sprite follows the target at z -5 and is advanced once more even on the tick
            // that sets m_end.
            m_animetion.m_pos.Set(m_target.m_pos.x,m_target.m_pos.y,-5);
            m_animetion.m_scale.Set(1f, 1f, 1f);
            m_animetion.Update();
        }
    }

}
