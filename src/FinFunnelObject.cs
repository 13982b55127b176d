/*
 * Drives one funnel drone through a per-frame state machine. After a frame delay it appears off a
 * screen edge, flies between random points around its target and fires; after its set number of
 * attack rounds it flies off the top and ends. SetState binds m_funnelMotionUpdate to the handler
 * for the new state, and update calls that handler once the delay has run out. Moves are timed in
 * seconds with Time.deltaTime, and position, rotation and scale are interpolated together. Each
 * shot is a FinFunnelLargeBeamObject, and the funnel with callbackflg set carries the last-shot
 * flag and reports the end of the special attack when it leaves.
 */
using System;
using System.Collections.Generic;
using IRes;
 
using ZenleVo;
using IRes.Math;
public class FinFunnelObject : AttackObjectBase
{
    private enum State
    {
        Non,
        Appearance,
        Move,
        Attack,
        Remove,
        Return,
    };

    private delegate void FunnelMotionUpdate();

    private bool callbackflg = false;

    private BattleUnit m_target;
    private SpriteAnimeObject m_anim = new SpriteAnimeObject();

    /// <summary>描画タイマー</summary>
    private short m_timer;
    
    /// <summary>移動目標座標</summary>
    private Vector3 m_nextPosition = new Vector3(0, 0, 0);

    /// <summary>移動開始座標</summary>
    private Vector2 m_pastPosition = new Vector2(0, 0);
    
    /// <summary>左回りで移動するかどうか</summary>
    private bool m_isLeftTurn = true;

    /// <summary>ロックオン中の飛行隊縮尺率</summary>
    private float m_nextScale = 1;

    /// <summary>移動開始時の飛行隊縮尺率</summary>
    private float m_pastScale = 1;
    
    /// <summary>武器参照(通常武器)</summary>
    private FinFunnelWeapon m_weapon;
    /// <summary>武器参照(V3武器)</summary>
    private FinFunnelWeaponV3 m_weaponV3;

    private Action m_attack;

    private int m_beamNum;

    private State m_state = State.Non;

    private float m_animationRemainingTime;
    private float m_animationTime;

    private float m_vector;
    private float m_turnVector;
    private float m_pastVector;

    private FunnelMotionUpdate m_funnelMotionUpdate;

    private float m_removeVector;

    private int m_moveCount;
    /// <summary>
    /// Chance in percent of moving again, indexed by the remaining move count. After each arrival
    /// the count drops from 3 to 2 (65%), then to 1 (30%), then to 0 (0%), so a funnel attacks
    /// after at most three moves.
    /// </summary>
    private static readonly int[] MOVE_PERCENTS = new int[] { 0, 30, 65 };

    private bool m_isTurnFunnel = false;

    private float m_range;
    private bool m_isLittleByLittle = false;

    public FinFunnelObject()
    {
    }

    /// <summary>
    /// オブジェクト生成
    /// </summary>
    /// <param name="targ"></param>
    /// <param name="info"></param>
    /// <param name="rate"></param>
    /// <param name="wait"></param>
    /// <returns></returns>
    public static FinFunnelObject createObject(FinFunnelWeapon weapon, BattleUnit targ,
        SpriteAnimetion.OSpriteInfo info, ObjectManager mgr, float rate, short wait, int type)
    {
        FinFunnelObject funnel = new FinFunnelObject();

        funnel.m_weapon = weapon;
        
        funnel.m_first = !((info.m_flip & 2) == 0);
        funnel.m_anim.copy(weapon.m_data.m_bulletAnim);
        funnel.m_anim.m_speed = 0.1f;


        funnel.m_pos.copy(weapon.m_unit.draw_obj.m_pos.x,
            weapon.m_unit.draw_obj.m_pos.y, 0);

        funnel.m_anim.m_dir.z = 135;

        funnel.m_anim.ChangeSeq(0);
        funnel.m_anim.Update();

        funnel.m_target = targ;
        funnel.m_manager = mgr;
        
        // Frames to wait before the state machine starts; update decrements it once per call.
        funnel.m_timer = wait;

        // Number of attack rounds before the funnel leaves; a value of 1 or less ends it after the
        // first round.
        funnel.m_beamNum = weapon.m_data.param.nock_back;

        // Marks the last funnel of its group. FinFunnelWeapon passes wait = t + interval and type
        // = interval, with t below option_param[1], so only t = option_param[1] - 1 matches. For
        // example, option_param[1] 4 and interval 6 give waits 6 to 9, and only 9 is flagged.
        if (funnel.m_timer == weapon.m_data.param.option_param[1] - 1 + type)
        {
            funnel.callbackflg = true;
        }
        funnel.m_attack = funnel.attackLargeBeam;

        funnel.SetState(State.Appearance);

        return funnel;
    }

    /// <summary>
    /// オブジェクト生成
    /// </summary>
    /// <param name="targ"></param>
    /// <param name="info"></param>
    /// <param name="rate"></param>
    /// <param name="wait"></param>
    /// <returns></returns>
    public static FinFunnelObject createObject(FinFunnelWeaponV3 weapon, BattleUnit targ,
        SpriteAnimetion.OSpriteInfo info, ObjectManager mgr, float rate, short wait, int type)
    {
        // Same setup as the other overload but stores a V3 weapon, which attackLargeBeam and
        // UpdateRemove detect by m_weapon being null.
        FinFunnelObject funnel = new FinFunnelObject();

        funnel.m_weaponV3 = weapon;

        funnel.m_first = !((info.m_flip & 2) == 0);
        funnel.m_anim.copy(weapon.m_data.m_bulletAnim);
        funnel.m_anim.m_speed = 0.1f;
        
        funnel.m_pos.copy(weapon.m_unit.draw_obj.m_pos.x,
            weapon.m_unit.draw_obj.m_pos.y, 0);

        funnel.m_anim.m_dir.z = 135;

        funnel.m_anim.ChangeSeq(0);
        funnel.m_anim.Update();

        funnel.m_target = targ;
        funnel.m_manager = mgr;
        
        funnel.m_timer = wait;

        funnel.m_beamNum = weapon.m_data.param.nock_back;

        if (funnel.m_timer == weapon.m_data.param.option_param[1] - 1 + type)
        {
            funnel.callbackflg = true;
        }
        funnel.m_attack = funnel.attackLargeBeam;


        funnel.SetState(State.Appearance);
         
        return funnel;
    }
    
    private void SetState(State state)
    {
        // Handlers are indexed by the State value, so their order must match the enum: Non does
        // nothing and Return maps to the empty UpdateReturn.
        FunnelMotionUpdate[] updateFunctions =
        {
            () => { return; },
            UpdateAppearance,
            UpdateMoveFunnel,
            UpdateAttack,
            UpdateRemove,
            UpdateReturn
        };
        
        m_state = state;
        m_funnelMotionUpdate = updateFunctions[(int)state];
    }

    private void SetMoveTime()
    {
        // Move length in seconds: 0.1 for a small step, otherwise 0.35 to 0.5, plus 0.1 for a
        // turning move.
        float time = m_isLittleByLittle ? 0.1f : UnityEngine.Random.Range(0.35f, 0.5f);
        if (m_isTurnFunnel)
        {
            time += 0.1f;
        }
        // Adding rather than assigning carries over the overshoot from the last timer. For
        // example, remaining -0.02 plus 0.4 gives 0.38 against a total of 0.4, so the move starts
        // at i = 0.05.
        m_animationRemainingTime += time;
        m_animationTime = time;
    }

    private void UpdateReturn()
    {
        
    }

    /// <summary>
    /// 飛行隊登場
    /// </summary>
    private void UpdateAppearance()
    {
        // Runs on a single frame only, because SetNextPosition below switches the state to Move.
        m_anim.m_speed = 2f;
        m_anim.setUserDataCallback(callback);
        m_anim.m_player.RestartSeq();

        float x = UnityEngine.Random.Range(50f, 100f);
        // Starts 50 to 100 units left of x = 0 or right of x = 720, and within 100 units above or
        // below the target's y.
        m_pos.x = (UnityEngine.Random.Range(0, 2) == 0 ? -x : 720 + x);
        m_pos.y = m_target.m_pos.y + (UnityEngine.Random.Range(-100, 100));

        m_pastPosition.x = m_pos.x;
        m_pastPosition.y = m_pos.y;

        m_moveCount = MOVE_PERCENTS.Length;
        SetNextPosition(State.Move, true);

        m_anim.m_scale.Set(m_pastScale, m_pastScale, 1.0f);
        m_anim.Update();
    }

    /// <summary>
    /// 飛行隊攻撃
    /// </summary>
    private void Attack()
    {
        // The Attack state lasts 0.2 to 0.25 seconds, added to any leftover time.
        m_animationRemainingTime += UnityEngine.Random.Range(0.2f, 0.25f);

        SetState(State.Attack);
        UpdateFunnelAnimation();
        m_anim.m_scale.Set(m_nextScale, m_nextScale, 1.0f);
        m_anim.Update();

        // Fires a beam directly; the animation callback set at appearance also calls m_attack on
        // user data containing "attack" or "damage".
        m_attack();
    }

    /// <summary>
    /// 飛行隊移動中の処理
    /// </summary>
    private void UpdateMoveFunnel()
    {
        m_animationRemainingTime -= UnityEngine.Time.deltaTime;

        if (m_animationRemainingTime > 0)
        {
            MoveFunnel();
        }
        else
        {
            // Snaps to the destination, since the last lerp ran with i below 1 and stopped short
            // of it.
            m_pos = m_nextPosition;
            --m_moveCount;

            // カウントを減らして攻撃する確率を上げる
            if (UnityEngine.Random.Range(0, 100) < MOVE_PERCENTS[m_moveCount])
            {
                SetNextPosition(State.Move, false);
            }
            else
            {
                Attack();
            }
        }
    }

    /// <summary>
    /// 飛行隊攻撃中の処理
    /// </summary>
    private void UpdateAttack()
    {
        m_animationRemainingTime -= UnityEngine.Time.deltaTime;

        if (m_animationRemainingTime <= 0)
        {
            // Each expiry of the attack timer ends one round; rounds count down from
            // param.nock_back.
            --m_beamNum;
            
            if (m_beamNum <= 0)
            {
                m_animationTime = 0.4f;
                m_animationRemainingTime = 0.4f;
                SetState(State.Remove);
                m_nextPosition.x += UnityEngine.Random.Range(-30f, 30f);
                m_nextPosition.y = -50;
                Vector3 removeDir = Vector3.normal(new Vector3(m_nextPosition.x, m_nextPosition.y, 0) - m_pos);
                // Exit facing is the negated direction to a point one unit along the exit vector
                // from the current position.
                m_removeVector = -getTargetDir(new Vector2(removeDir.x + m_pos.x, removeDir.y + m_pos.y));
            }
            else
            {
                m_moveCount = MOVE_PERCENTS.Length;
                SetNextPosition(State.Move, false);
            }
            
            m_anim.m_player.RestartSeq();
        }
        m_anim.Update();
    }

    /// <summary>
    /// 飛行隊退場
    /// </summary>
    private void UpdateRemove()
    {
        m_animationRemainingTime -= UnityEngine.Time.deltaTime;

        if (m_animationRemainingTime <= 0)
        {
            m_end = true;

            // Only the last funnel of its group reports the end of the special attack, through
            // whichever weapon it was created with.
            if (callbackflg)
            {
                if (m_weapon != null)
                {
                    m_weapon.m_unit.m_manager.spAttackEnd();
                }
                else if (m_weaponV3 != null)
                {
                    m_weaponV3.m_unit.m_manager.spAttackEnd();
                }
            }
            return;
        }

        // Interpolates from the current position rather than a fixed start, so each frame covers a
        // growing share of the remaining distance and reaches the exit point when i reaches 1.
        float i = UnityEngine.Mathf.Clamp(1 - (m_animationRemainingTime / m_animationTime), 0f, 1f);
        m_pos.x = UnityEngine.Mathf.Lerp(m_pos.x, m_nextPosition.x, i); ;
        m_pos.y = UnityEngine.Mathf.Lerp(m_pos.y, m_nextPosition.y, i);
        m_anim.m_dir.z = UnityEngine.Mathf.Lerp(m_anim.m_dir.z, m_removeVector, i);
        m_anim.m_pos.x = m_pos.x;
        m_anim.m_pos.y = m_pos.y;
        m_anim.Update();
    }



    /// <summary>
    /// 更新
    /// </summary>
    public override void update()
    {
        if (m_end)
        {
            return;
        }

        if (m_timer > 0)
        {
            m_timer--;
            return;
        }

        m_funnelMotionUpdate();
    }



    /// <summary>
    /// 飛行隊移動情報の更新
    /// </summary>
    private void MoveFunnel()
    {
        // Progress through the move from 0 to 1. For example, a total of 0.4 with 0.1 remaining
        // gives 0.75.
        float i = UnityEngine.Mathf.Clamp(1 - (m_animationRemainingTime / m_animationTime), 0f, 1f);
        m_pos.x = UnityEngine.Mathf.Lerp(m_pastPosition.x, m_nextPosition.x, i); ;
        m_pos.y = UnityEngine.Mathf.Lerp(m_pastPosition.y, m_nextPosition.y, i);

        if (!m_isTurnFunnel)
        {
            UpdateFunnelAnimation();
        }
        else
        {
            // 回転移動の場合
            m_anim.m_dir.z = UnityEngine.Mathf.Lerp(m_pastVector, m_turnVector, i);
            m_anim.m_pos.x = m_pos.x;
            m_anim.m_pos.y = m_pos.y;
        }

        float n = UnityEngine.Mathf.Lerp(m_pastScale, m_nextScale, i);
        m_anim.m_scale.Set(n, n, 1.0f);
        m_anim.Update();
    }

    /// <summary>
    /// 飛行隊移動先座標の設定
    /// </summary>
    /// <param name="state"></param>
    /// <param name="isFirst"></param>
    private void SetNextPosition(State state, bool isFirst)
    {
        // Order matters here: LotteryNextPosition sets m_isLittleByLittle and m_isTurnFunnel,
        // which SetMoveTime and the drive effect below read.
        SetState(state);

        LotteryNextPosition(isFirst);
        SetMoveTime();

        // The new scale is 0.8 to 1.2, and the old target scale becomes the start of the lerp in
        // MoveFunnel.
        m_pastScale = m_nextScale;
        m_nextScale = UnityEngine.Random.Range(0.8f, 1.2f);

        WeaponInterface weapon;
        if (m_weapon != null)
        {
            weapon = m_weapon;
        }
        else
        {
            weapon = m_weaponV3;
        }

        // A turning move passes PI as the arc; other moves pass the signed m_range from
        // LotteryNextPosition.
        FinFunnelDrivingForceEffect driveForce =
            new FinFunnelDrivingForceEffect(weapon, m_anim, m_target, m_isLeftTurn, m_isTurnFunnel ? UnityEngine.Mathf.PI : m_range);
        m_manager.add(driveForce);
    }

    /// <summary>
    /// 飛行隊移動先をプレイヤー周りで抽選する
    /// </summary>
    /// <param name="isFirst"></param>
    private void LotteryNextPosition(bool isFirst = false)
    {
        if (isFirst)
        {
            m_vector = UnityEngine.Random.Range(0, UnityEngine.Mathf.PI * 2);
        }
        else
        {
            float begin = 0;
            float end = 0;
            // Half the time this is a small step within PI/9 either side of the current angle,
            // with both bounds shifted up by 2PI when the start would fall below 0.
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                begin = m_vector - UnityEngine.Mathf.PI / 9;
                end = m_vector + UnityEngine.Mathf.PI / 9;

                if (begin < 0)
                {
                    begin += UnityEngine.Mathf.PI * 2;
                    end += UnityEngine.Mathf.PI * 2;
                }
                
                m_isLittleByLittle = true;
            }
            else
            {
                // Otherwise the pick falls anywhere in a 3PI/2 arc that leaves out PI/4 either
                // side of the current angle.
                begin = m_vector + UnityEngine.Mathf.PI / 4;
                end = begin + UnityEngine.Mathf.PI * 3 / 2;

                m_isLittleByLittle = false;
            }
            float rand = UnityEngine.Random.Range(begin, end);
            if (rand >= UnityEngine.Mathf.PI * 2)
            {
                rand -= (UnityEngine.Mathf.PI * 2);
            }
            
            // Direction of travel comes from m_vector - rand, wrapped into 0 to 2PI. For example,
            // with m_vector 1.0: rand 0.5 gives diff 0.5, a left turn with m_range about -2.64;
            // rand 1.5 gives diff about 5.78, a right turn with m_range 5.78.
            float diff = m_vector - rand;
            if (diff < 0)
            {
                diff += UnityEngine.Mathf.PI * 2;
            }
            if (diff < UnityEngine.Mathf.PI)
            {
                m_isLeftTurn = true;
                m_range = diff - UnityEngine.Mathf.PI;
            }
            else
            {
                m_isLeftTurn = false;
                m_range = diff;
            }
            m_vector = rand;

            // Only large jumps can turn, with a 20% chance.
            m_isTurnFunnel = (!m_isLittleByLittle) && UnityEngine.Random.Range(0, 100) < 20;
        }


        float dist = UnityEngine.Random.Range(50f, 200f);
        m_nextPosition.x = m_target.m_pos.x + dist * UnityEngine.Mathf.Cos(m_vector);
        m_nextPosition.y = m_target.m_pos.y + dist * UnityEngine.Mathf.Sin(m_vector);

        m_pastPosition.x = m_pos.x;
        m_pastPosition.y = m_pos.y;

        if (m_isTurnFunnel)
        {
            m_pastVector = m_anim.m_dir.z;

            var tmp = new Vector3();
            tmp.copy(m_pos.x, m_pos.y, m_pos.z);
            // m_pos is set to the destination for the two calls below and restored afterward, so
            // the facing is computed as if from the destination.
            m_pos.copy(m_nextPosition.x, m_nextPosition.y, m_nextPosition.z);
            var dir_pos = targetVector(m_target, 0);
            var pos1 = new Vector2(dir_pos.x + m_nextPosition.x, dir_pos.y + m_nextPosition.y);

            float target = getTargetDir(pos1);
            m_pos.copy(tmp.x, tmp.y, tmp.z);

            // Shifts the facing by a full turn, so the lerp from m_pastVector spins the sprite an
            // extra time; for example, 1.0 becomes about -5.28.
            m_turnVector = target > 0 ? target - UnityEngine.Mathf.PI * 2 : target + UnityEngine.Mathf.PI * 2;
        }
    }


    /// <summary>
    /// 飛行隊の向きの更新
    /// </summary>
    private void UpdateFunnelAnimation()
    {
        Vector3 dir = targetVector(m_target, 0);
        var pos = new Vector2(dir.x + m_pos.x, dir.y + m_pos.y);
        float target = getTargetDir(pos);
        m_anim.m_dir.z = target;
        m_anim.m_pos.x = m_pos.x;
        m_anim.m_pos.y = m_pos.y;
    }



    /// <summary>
    /// 描画
    /// </summary>
    public override void draw()
    {
        m_anim.Draw();
    }

    /// <summary>
    /// ビーム発射時のアニメーション終了のコールバック
    /// </summary>
    /// <param name="word"></param>
    private void callback(string word)
    {
        if (word.Contains("attack") || word.Contains("damage"))
        {
            m_attack();
        }
    }



    /// <summary>
    /// 大型ビームの生成
    /// </summary>
    private void attackLargeBeam()
    {
        var spos = m_anim.m_pos;
        UnityEngine.Vector2 shotPos = new UnityEngine.Vector2(spos.x, spos.y);
        WeaponInterface weapon;
        if (m_weapon != null)
        {
            weapon = m_weapon;
        }
        else
        {
            weapon = m_weaponV3;
        }
        // The beam takes the last-shot flag from callbackflg and the V3 flag when no regular
        // weapon is set.
        var bean1 = FinFunnelLargeBeamObject.createObject
                (weapon, m_target, m_manager, shotPos, callbackflg, m_weapon == null);
        m_manager.add(bean1);
    }
}
