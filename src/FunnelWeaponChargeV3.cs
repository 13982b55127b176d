/*
 * Runs several funnel-style weapons for battle units and the attack objects they spawn.
 * FunnelChargeWeaponV3 keeps one ChargeFunnel per attack position and draws them beside the
 * attacker each frame in drawOption. Its attackAdd launches visible funnels in turn as
 * FunnelChargeObjectV3 homing shots, each of which hides its funnel until dispose shows it again
 * and starts its fade-in. FunnelWeaponV3 and HammerWeaponV3 create one object per attack position:
 * funnels wait in a list until the fire animation's "attack" key adds them to the ObjectManager,
 * and hammers fly out, hit and fly back. GNLauncherWeaponV3 spawns beams, and
 * LandingBulletObject2V3 is a homing bullet whose damage callback rolls hits on units that a
 * caller-supplied callback returns.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// drawOption draws the funnels beside the attacker every frame, and attackAdd launches them as
/// shots.
/// </summary>
public class FunnelChargeWeaponV3 :WeaponInterfaceV3,IOptionWeapon
{
    public class ChargeFunnel : OptionWeaponV3.Option
    {
        /// <summary>
        /// Holds both visibility and fade state: 1 while the funnel is launched and hidden, -10
        /// rising to 0 while it fades in, and 0 once fully shown. drawOption adds one per drawn
        /// frame and turns the count into alpha (10 + count) / 10, so -10 gives 0, -5 gives 0.5 and
        /// 0 gives 1.
        /// </summary>
        public int m_launchCnt;
        /// <summary>
        /// Setting true on a hidden funnel (count above 0) restarts the fade at -10, while on a
        /// visible one it keeps the current count so the fade is not restarted. Setting false
        /// always stores 1. The funnel counts as visible at a count of 0 or below.
        /// </summary>
        public bool Visibility
        {
            set
            {
                m_launchCnt = value ? (m_launchCnt > 0 ? -10 : m_launchCnt) : 1;
            }
            get
            {
                return m_launchCnt <= 0;
            }
        }
    }

    /// <summary>
    /// Supplies the aim phases (NumPhase, Phases) and the targets for each phase; createObject
    /// builds it from this weapon and the frame parameter.
    /// </summary>
    private MultiLockManagerV3 m_mlManager;
    /// <summary>
    /// True when nock_back is nonzero; only then are targets taken from the multi-lock manager
    /// instead of from the current target.
    /// </summary>
    private bool m_isMultiLocked = false;
    /// <summary>
    /// Largest funnel turn in degrees, read from option 1; zero turns aiming off and the funnels
    /// are drawn unrotated.
    /// </summary>
    private float m_rotaLimit;
    /// <summary>
    /// One entry per distinct attack position, in the order each position first appears in
    /// attack_pos.
    /// </summary>
    private List<ChargeFunnel> m_options = new List<ChargeFunnel>();
    /// <summary>
    /// Phase counter for attackAdd, wrapping at NumPhase; phase 0 always aims at the target passed
    /// in.
    /// </summary>
    private int m_current = 0;
    /// <summary>
    /// Index in m_options where the next launch search starts, so launches rotate through the
    /// funnels across calls.
    /// </summary>
    private int m_curFunnel = 0;
    /// <summary>
    /// Effect shown in place of the unit animation while the weapon is enabled; when it is null no
    /// switch is made.
    /// </summary>
    private SpriteAnimeObject m_unitAnim = null;
    /// <summary>
    /// Records whether changeUnitAnim has been applied, so drawOption switches the animation and
    /// restores it once each.
    /// </summary>
    private bool m_unitSwitched = false;
    private FunnelChargeWeaponV3()
    {
    }

    /// <summary>
    /// Option 0 goes to the multi-lock manager, option 1 becomes the turn limit and option 2 the
    /// unit-animation effect. initAnim runs after init because it reads m_data.
    /// </summary>
    public static FunnelChargeWeaponV3 createObject(BattleAnimetionData data, BattleUnitV3 unit, AddParam p)
    {
        FunnelChargeWeaponV3 retval = new FunnelChargeWeaponV3();
        retval.init(unit, data, p);
        retval.initAnim();
        retval.m_isMultiLocked = data.param.nock_back != 0;
        int multiLockOption = data.getOption(0, 0);
        retval.m_mlManager = MultiLockManagerV3.createObject(retval, data.param.frame, multiLockOption);
        retval.m_rotaLimit = data.getOption(1, 0);
        int unitAnim = data.getOption(2, 0);
        retval.m_unitAnim = tryCreateEffect(unitAnim);
        return retval;
    }

    private void initAnim()
    {
        // Attack positions are 1-based; each is stored 0-based and a repeated position is skipped,
        // so [1, 2, 2] gives funnels at 0 and 1.
        m_data.param.attack_pos.ForEach(p =>
        {
            if(m_options.Exists(v=>v.m_pos==p-1))
            {
                return;
            }
            ChargeFunnel cf = new ChargeFunnel();
            cf.m_anim.copy(m_data.m_bulletAnim);
            cf.m_pos = (short)(p-1);
            m_options.Add(cf);
        });
    }

    public override int attackAdd(ObjectManager manager, BattleUnit temp)
    {
        //NOTE:ターゲット決定してから各ファンネルの座標を決定して発射
        List<byte> posList = m_data.getAttackPos();
        // With no attack positions nothing launches, and the phase counter and funnel cursor stay
        // as they are.
        if (posList.Count == 0)
        {
            return 0;
        }

        BattleUnit target = temp;
        // Later phases of a multi-lock attack cycle through the aim targets: with 3 targets, phase
        // 1 aims at index 1, phase 2 at index 2 and phase 4 at index 1.
        if (m_current > 0 && m_isMultiLocked)
        {
            List<BattleUnit> aimTargets = m_mlManager.selectAimTarget(temp);
            target = aimTargets[m_current % aimTargets.Count];
        }
        int index = m_curFunnel;
        // One shot per attack position. From m_curFunnel, a hidden funnel makes the search step
        // forward with wraparound, and returning to the start means no funnel is visible, which
        // ends the loop early. Example: four funnels, cursor 1, funnel 1 hidden and two positions:
        // funnels 2 and 3 fire and the cursor ends at 0.
        for (int i= 0; i < posList.Count;i++)
        {
            if(!m_options[index].Visibility)
            {
                do
                {
                    index = (index + 1) % m_options.Count;
                } while (index != m_curFunnel && !m_options[index].Visibility);
                if(index==m_curFunnel) { break; }
            }
            ChargeFunnel cf = m_options[index];
            // The funnel stays hidden while its shot is in flight; FunnelChargeObjectV3.dispose
            // shows it again.
            cf.Visibility = false;
            FunnelChargeObjectV3 obj = FunnelChargeObjectV3.createObject(this, manager, target, cf);
            manager.add(obj);
            index=(index+1)%m_options.Count;
        }
        m_curFunnel = index;
        // Moves on to the next aim phase for the following call; reset puts it back to 0.
        m_current=(m_current+1)%m_mlManager.NumPhase;
        return 0;
    }

    public void drawOption()
    {
        // Called every frame. While the weapon is disabled it only restores the unit animation if
        // it had been switched.
        BattleUnitV3 attacker = (BattleUnitV3)m_unit;
        if (!IsEnabled)
        {
            if (m_unitSwitched)
            {
                m_unitSwitched = false;
                attacker.changeUnitAnim(null);
            }
            return;
        }
        if (m_unitAnim != null && !m_unitSwitched)
        {
            m_unitSwitched = true;
            attacker.changeUnitAnim(m_unitAnim);
        }
        // The unit-animation switch above still happens for a unit at 0 HP or in state 6; only the
        // funnels are left undrawn.
        if (attacker.m_nowHP == 0 || attacker.m_state == 6) { return; }

        // Without multi-lock every phase aims at the attacker's current target.
        List<BattleUnit> aimTargets = m_isMultiLocked ? m_mlManager.selectAimTarget(attacker.getTarget()) : new List<BattleUnit> { attacker.getTarget() };
        float nowFrame = m_data.getNowTime();
        List<byte> posList = m_data.param.attack_pos;
        int attackPosIndex = 0;
        int posCount =0;
        // Each phase uses the next phase.m_num entries of attack_pos in order. Example: phases of
        // 2 and 1 over positions [1, 2, 3] draw funnels 0 and 1 aimed at the first target and
        // funnel 2 aimed at the next.
        List<MultiLockManagerV3.Phase> listPhases = m_mlManager.Phases;
        for (int i = 0; i < listPhases.Count; i++)
        {
            MultiLockManagerV3.Phase phase = listPhases[i];
            // posCount grows only after a phase has drawn some funnel, so a phase whose funnels
            // are all launched does not use up a target.
            int targetIndex = posCount % aimTargets.Count;
            BattleUnit target = aimTargets[targetIndex];
            bool oneShot = false;
            for (int j = 0; j < phase.m_num; j++)
            {
                int optPos = posList[attackPosIndex + j] - 1;
                // initAnim made a funnel for every position in attack_pos, so this lookup finds
                // one as long as that list is unchanged.
                ChargeFunnel cf = m_options.Find(v => v.m_pos == optPos);
                if (!cf.Visibility) { continue; }
                // Fade-in step: the count climbs by one per drawn frame up to 0, so the first
                // frame after a funnel returns is drawn at alpha 0.1.
                if (cf.m_launchCnt < 0)
                {
                    cf.m_launchCnt++;
                }
                // Funnels follow the attacker's animation sequence; a sequence change clears the
                // old rotation before it is set again below.
                if (cf.m_anim.GetSeqIndex() != attacker.draw_obj.GetSeqIndex())
                {
                    cf.m_anim.ChangeSeq((short)attacker.draw_obj.GetSeqIndex());
                    cf.m_anim.m_dir.z = 0;
                }
                SpriteAnimetion.OSpriteInfo optInfo = attacker.getbulletPos(cf.m_pos);
                Vector3 attackerPos = attacker.draw_obj.m_pos;
                Vector3 posInWorld = new Vector3(optInfo.m_posX + attackerPos.x, optInfo.m_posY + attackerPos.y, attackerPos.z);
                float dir = 0.0f;
                // Turns the funnel toward the target relative to the attacker's facing: the
                // difference is wrapped into -180..180 degrees and clamped to the limit. Example:
                // limit 30, facing 0, target at 200 degrees: 200 wraps to -160, which clamps to
                // -30.
                if (m_rotaLimit != 0.0f && target != null)
                {
                    BattleUnit tgt = target;
                    float tx = tgt.m_pos.x - posInWorld.x;
                    float ty = tgt.m_pos.y - posInWorld.y;
                    float rad = Mathf.Atan2(ty, tx);
                    float intermediateAngle = (rad - OptionWeapon.DIRECTION[(int)attacker.m_way]) * Mathf.Rad2Deg;
                    for (; intermediateAngle > 180.0f; intermediateAngle -= 360.0f) ;
                    for (; intermediateAngle < -180.0f; intermediateAngle += 360.0f) ;
                    dir = Mathf.Clamp(intermediateAngle, -m_rotaLimit, m_rotaLimit) * Mathf.Deg2Rad;
                }
                cf.m_anim.m_dir.z = dir;
                cf.m_anim.m_pos = posInWorld;
                // Alpha comes from the fade counter, and a count of 0 gives full opacity.
                cf.m_anim.color.A = (10 + cf.m_launchCnt) / 10.0f;
                cf.m_anim.Update();
                cf.m_anim.Draw();
                oneShot = true;
            }
            if (oneShot)
            {
                posCount++;
            }
            attackPosIndex += phase.m_num;
        }
    }

    public override void reset()
    {
        // Starts the next attack from phase 0, drops any unit-animation switch and shows every
        // funnel, which restarts the fade for those that were launched.
        m_current = 0;
        m_unitSwitched = false;
        m_unit.changeUnitAnim(null);
        m_options.ForEach(v => v.Visibility = true);
    }
}


/// <summary>
/// ファンネルの攻撃オブジェクト
/// </summary>
public class FunnelChargeObjectV3 : AttackObjectBase, IDisposableObject
{
    private FunnelChargeWeaponV3 m_weapon;
    private SpriteAnimeObject m_anim = new SpriteAnimeObject();
    private BattleUnit m_target;
    /// <summary>
    /// The funnel hidden while this shot exists; dispose makes it visible again.
    /// </summary>
    private FunnelChargeWeaponV3.ChargeFunnel m_parent;
    private FunnelChargeObjectV3()
    {
    }

    /// <summary>
    /// The shot starts at the funnel's drawn position plus the offset of the funnel animation's
    /// current sequence info, takes the funnel's rotation, and uses the weapon's first sub-bullet
    /// animation.
    /// </summary>
    public static FunnelChargeObjectV3 createObject(FunnelChargeWeaponV3 weapon, ObjectManager objMgr, BattleUnit target, FunnelChargeWeaponV3.ChargeFunnel funnel)
    {
        FunnelChargeObjectV3 retval = new FunnelChargeObjectV3();
        retval.m_weapon = weapon;
        retval.m_manager = objMgr;
        retval.m_target = target;
        retval.m_parent = funnel;
        retval.m_data = weapon.m_data;
        retval.m_unit = weapon.m_unit;
        SpriteAnimeObject srcObj = funnel.m_anim;
        SpriteAnimetion.OSpriteInfo info = srcObj.m_player.getSeqInfoNow(0);
        SpriteAnimeObject newObj = retval.m_anim;
        newObj.copy(weapon.m_data.m_subBulletAnim[0]);
        newObj.m_pos = srcObj.m_pos + new Vector3((float)info.m_posX, (float)info.m_posY, 0.0f);
        newObj.m_dir = srcObj.m_dir;
        newObj.ChangeSeq(0);
        newObj.Update();
        return retval;
    }

    public override void update()
    {
        if (m_end) { return; }
        // A target in state 6 or 4 ends the shot without damage, and finish still returns the
        // funnel.
        if (m_target.m_state == 6 || m_target.m_state == 4)
        {
            finish();
            return;
        }
        float cx = m_target.m_pos.x - m_anim.m_pos.x;
        float cy = m_target.m_pos.y - m_anim.m_pos.y;
        float distance = Mathf.Sqrt(cx * cx + cy * cy);
        // Homes straight at the target by speed per update. At zero distance the step is skipped,
        // and the distance check below still passes for a target of positive size.
        if (distance > 0.0f)
        {
            cx /= distance;
            cy /= distance;
            float speed = m_data.param.speed;
            m_anim.m_pos.x += cx * speed;
            m_anim.m_pos.y += cy * speed;
            // distance now holds what is left after the step, so the hit check looks one step
            // ahead. Example: 10 away, speed 4 and size 5 leave 6, which is not under 4.5, so
            // there is no hit yet.
            distance -= speed;
            // The rotation is a quarter turn less than the flight angle, so the sprite's upward
            // axis faces the direction of travel.
            m_anim.m_dir.z = Mathf.Atan2(cy, cx) - Mathf.PI * 0.5f;
        }
        if(distance < ((BattleUnitV3)m_target).getSize() * 0.9f)
        {
            DamageObjectV3 dmg = new DamageObjectV3(m_unit, m_target, m_data.m_damagePar, m_weapon.m_addParam, true, false, false);
            if (isHit(m_target, dmg, 1.0f))
            {
                IRes.Math.Vector2 pos = new IRes.Math.Vector2(m_anim.m_pos.x, m_anim.m_pos.y);
                m_manager.add(EffectObjectV3.createObject(m_data, pos, m_target, dmg));
            }
            else
            {
                dmg.attackMissAction(m_target);
            }
            // Hit or miss, the shot ends here and frees its funnel.
            finish();
        }
        m_anim.Update();
    }

    public override void draw()
    {
        m_anim.Draw();
    }

    public bool isHit(BattleUnit target,DamageObject obj, float par = 1)
    {
        WeaponInterface.AddParam adp = obj.m_addParam;
        return BattleMathV3.isHit(m_unit, target, (short)adp.lenType, adp.element, obj, par);
    }

    public void finish()
    {
        // The guard makes finish run once, so dispose and the funnel's return happen once per
        // shot.
        if (m_end) { return; }
        m_end = true;
        dispose();
    }

    public void dispose()
    {
        // Marks the funnel visible, which starts its fade from -10 in drawOption.
        m_parent.Visibility = true;
    }
}


/// <summary>
/// A funnel shot drawn on its target instead of flying to it; it deals damage on animation keys and
/// when its animation ends.
/// </summary>
class FunnelObjectV3 : AttackObjectBase
{
    DamageObject m_damageObj;
    BattleUnit m_target;
    SpriteAnimeObject m_object = new SpriteAnimeObject();

    float m_dir;

    /// <summary>
    /// Updates left before the funnel animates and follows its target; update takes one off per
    /// call.
    /// </summary>
    float wait_time;

    /// <summary>
    /// Damage multiplier and hit rate: 1 for the first funnel on a position and 0.75 for the extra
    /// ones.
    /// </summary>
    float par = 1;

    public FunnelObjectV3()
    {
    }

    /// <summary>
    /// The funnel appears on the target's drawn position with a random rotation from getRandum(360)
    /// degrees; info only sets m_first from flip bit 2.
    /// </summary>
    public static FunnelObjectV3 createObject(ObjectManager manager, BattleUnit unit, BattleUnit target, BattleAnimetionData data, SpriteAnimetion.OSpriteInfo info, float par, float wait, WeaponInterface.AddParam p)
    {
        FunnelObjectV3 retval = new FunnelObjectV3();
        retval.m_manager = manager;
        retval.m_object.copy(data.m_bulletAnim);
        retval.m_object.ChangeSeq(0);
        retval.m_object.m_scale.Set(1.0f, 1.0f, 1.0f);
        retval.m_unit = unit;
        retval.m_target = target;
        retval.m_first = (info.m_flip & ((short)0b10)) == 2;
        retval.m_data = data;
        retval.m_damageObj = new DamageObjectV3(retval.m_unit, target, data.m_damagePar * par, p, true, false, false);
        retval.m_damageObj.m_hitRate = par;
        retval.m_dir = GameParameter.getRandum(360);
        retval.par = par;
        retval.wait_time = wait;
        // The callback reads the target and the damage object, so a key on the first frame may
        // fire only once they are set.
        retval.m_object.setUserDataCallback(retval.animCallback);
        retval.m_object.Update();
        retval.m_object.m_dir.z = IRes.Math.Common.GET_RADIAN(retval.m_dir);
        retval.m_object.m_pos = target.draw_obj.m_pos;
        retval.m_object.Update();
        return retval;
    }

    public override void draw()
    {
        m_object.Draw();
    }

    public override void update()
    {
        if (m_end) { return; }
        if (wait_time > 0)
        {
            // During the wait the funnel neither moves nor checks its target's state.
            wait_time--;
            return;
        }
        // A target in state 6 or 4 ends the funnel without any damage roll.
        if (m_target.m_state == 6 || m_target.m_state == 4)
        {
            m_end = true;
            return;
        }

        // Keeps its fixed random rotation and follows the target's drawn position on every update.
        m_object.m_dir.z = IRes.Math.Common.GET_RADIAN(m_dir);
        m_object.m_pos = m_target.draw_obj.m_pos;
        m_object.Update();
        // When the animation ends, a hit is rolled unless the damage object is already marked
        // ended, and then the funnel ends either way.
        if (m_object.isEnd())
        {
            if (!m_damageObj.m_end)
            {
                if (isHit(m_target, m_damageObj, par))
                {
                    m_manager.add(EffectObjectV3.createObject(m_data, new IRes.Math.Vector2(m_target.draw_obj.m_pos.x, m_target.draw_obj.m_pos.y), m_target, m_damageObj));
                }
                else
                {
                    ((DamageObjectV3)m_damageObj).attackMissAction(m_target);
                }
            }
            m_end = true;
        }
    }

    /// <summary>
    /// Keys containing "attack" or "damage" roll a hit each time they fire. This is separate from
    /// the roll at animation end in update, which happens only if the damage object has not ended.
    /// </summary>
    void animCallback(string str)
    {
        if (m_target.m_state == 6 || m_target.m_state == 4)
        {
            return;
        }
        if (str.Contains("attack") || str.Contains("damage"))
        {
            if (isHit(m_target, m_damageObj, par))
            {
                m_manager.add(EffectObjectV3.createObject(m_data, new IRes.Math.Vector2(m_target.draw_obj.m_pos.x, m_target.draw_obj.m_pos.y), m_target, m_damageObj));
            }
            else
            {
                ((DamageObjectV3)m_damageObj).attackMissAction(m_target);
            }
        }
    }

    public bool isHit(BattleUnit target, DamageObject obj, float par = 1)
    {
        WeaponInterface.AddParam adp = obj.m_addParam;
        return BattleMathV3.isHit(m_unit, target, (short)adp.lenType, adp.element, obj, par);
    }
}


/// <summary>
/// ファンネル発射パターン
/// </summary>
class FunnelWeaponV3 : AllRangeWeaponV3
{
    /// <summary>
    /// ファンネルパック
    /// </summary>
    public struct Funnel
    {
        /// <summary>
        /// The funnel object and the attack position whose fire animation releases it.
        /// </summary>
        public BattleObject m_obj;
        public short m_pos;

        public Funnel(BattleObject obj, short pos)
        {
            m_obj = obj;
            m_pos = pos;
        }
    }

    /// <summary>
    /// When true a target may get several funnels per attack position; when false each target is
    /// removed from the list once chosen.
    /// </summary>
    public bool m_overlap;

    public FunnelWeaponV3()
    {
    }

    public static FunnelWeaponV3 createObject(BattleAnimetionData data, BattleUnitV3 unit, AddParam p, bool overlap = false)
    {
        FunnelWeaponV3 retval = new FunnelWeaponV3();
        retval.init(unit, data, p);
        retval.attack_num = IRes.Math.Common.CLAMP(16, 1, (int)data.param.speed);
        retval.m_overlap = overlap;
        return retval;
    }



    /// <summary>
    /// Funnels are created up front but held in link with their attack position, and the fire
    /// animation's "attack" key adds them to the manager. Returns 3 if any funnel was created, else
    /// 0.
    /// </summary>
    public override int attackAdd(ObjectManager manager, BattleUnit temp)
    {
        List<Funnel> link = new List<Funnel>();
        List<short> added = new List<short>((int)m_data.attackNum());
        for (int i = 0; i < m_data.attackNum(); i++)
        {
            List<BattleUnit> t = new List<BattleUnit>(getTargetListWideWeapon(m_unit, temp, m_data));
            // lifeList holds, for each target index, the wait given to the next funnel on it. Each
            // funnel adds 6, so with overlap, three picks of index 0 wait 0, 6 and 12 updates.
            List<float> lifeList = new List<float>(IRes.Math.Common.MAX(1, t.Count));
            short pos = m_data.getAttackPos()[i];
            for (int j = 0; j < t.Count; j++)
            {
                lifeList.Add(0.0f);
            }
            // The number of extra funnel attempts per position comes from the speed parameter, one
            // less than the clamped value.
            int loop = IRes.Math.Common.CLAMP(16, 0, (int)m_data.param.speed) - 1;
            // The first target always gets a full-strength funnel with no wait.
            if (t.Count > 0)
            {
                FunnelObjectV3 obj = null;
                obj = FunnelObjectV3.createObject(manager, m_unit, t[0], m_data, m_unit.draw_obj.m_player.getSeqInfoNow()[m_data.getAttackPos()[i] - 1], 1, 0, m_addParam);
                link.Add(new Funnel(obj, pos));
                lifeList[0] += 6;
                if(!m_overlap)
                {
                    t.RemoveAt(0);
                }
            }
            for (int j = 0; j < loop; j++)
            {
                if (t.Count == 0)
                {
                    break;
                }
                // An extra attempt goes ahead only if the roll from getRandum(100) is at or under
                // the threshold for the rarity, for example 10 for rarity 1 and 90 for rarities 7
                // and 8. Other rarity values skip the check.
                int rand = GameParameter.getRandum(100);
                switch (MachineV3.m_chara.getRarity())
                {
                    case 0:
                        if (rand > 50) continue;
                        break;
                    case 1:
                        if (rand > 10) continue;
                        break;
                    case 2:
                        if (rand > 20) continue;
                        break;
                    case 3:
                        if (rand > 30) continue;
                        break;
                    case 4:
                        if (rand > 40) continue;
                        break;
                    case 5:
                        if (rand > 55) continue;
                        break;
                    case 6:
                        if (rand > 75) continue;
                        break;
                    case 7:
                        if (rand > 90) continue;
                        break;
                    case 8:
                        if (rand > 90) continue;
                        break;
                }
                // Picks a random remaining target and skips an index out of range. Extra funnels
                // hit at 0.75 strength after that target's accumulated wait.
                int target = GameParameter.getRandum(t.Count);
                if (target >= t.Count)
                {
                    continue;
                }
                FunnelObjectV3 obj = FunnelObjectV3.createObject(manager, m_unit, t[target], m_data, m_unit.draw_obj.m_player.getSeqInfoNow()[m_data.getAttackPos()[i] - 1], 0.75f, lifeList[target], m_addParam);
                link.Add(new Funnel(obj, pos));
                lifeList[target] += 6;
                if (!m_overlap)
                {
                    t.RemoveAt(target);
                }
            }
            // A repeated attack position reuses the fire animation made for its first occurrence.
            if (added.Contains(pos))
            {
                continue;
            }
            added.Add(pos);
            // When the "attack" key fires, the callback scans link and adds every funnel recorded
            // for this position. pos is declared inside the loop, so each closure keeps its own
            // value.
            BattleUnit.SpriteAnimeFirePack pack = m_unit.addFireAnim(m_data.m_fireAnim, (short)(m_data.getAttackPos()[i] - 1), (str) =>
            {
                if (str == "attack")
                {
                    for (int j = 0; j < link.Count; j++)
                    {
                        if (link[j].m_pos == pos)
                        {
                            manager.add(link[j].m_obj);
                        }
                    }
                }
            }, this, true, true);
        }
        if (link.Count > 0)
        {
            return 3;
        }
        return 0;
    }
}

/// <summary>
/// Launches beams at targets and plays a sub-bullet fire animation at each attack position.
/// </summary>
public class GNLauncherWeaponV3 : WeaponInterfaceV3
{
    /// <summary>
    /// Step added to a target's repeat counter after each beam.
    /// </summary>
    const short INTERVAL = 6;
    /// <summary>
    /// Unit position at the start of the latest attackAdd, passed to each beam.
    /// </summary>
    IRes.Math.Vector2 start_pos;
    private GNLauncherWeaponV3()
    {

    }

    public static GNLauncherWeaponV3 createObject(BattleAnimetionData data, BattleUnitV3 unit, AddParam param)
    {
        GNLauncherWeaponV3 retval = new GNLauncherWeaponV3();
        retval.init(unit, data, param);
        return retval;
    }

    public override int attackAdd(ObjectManager manager, BattleUnit temp)
    {
        start_pos = UnitV3.m_pos;
        List<byte> posList = m_data.getAttackPos();
        if (posList.Count == 0)
        {
            return 0;
        }
        List<FunnelWeapon.Funnel> link = new List<FunnelWeapon.Funnel>();
        List<short> added = new List<short>(posList.Count);
        // For each attack position a beam is launched from the unit's position at the first live
        // target. The sub-bullet fire animation is added only for the first occurrence of a
        // position, and skipDrawUnit is set with it.
        posList.ForEach(v =>
        {
            List<BattleUnit> targetList = getTargetListWideWeapon(UnitV3, temp);
            List<short> listRepeat = ZenleVo.PsUtility.MakeList<short>(targetList.Count);

            SpriteAnimetion.OSpriteInfo pos = UnitV3.getbulletPos((short)(v - 1));
            int att = 0;
            int index = 0;
            UnityEngine.Vector2 start = new UnityEngine.Vector2(UnitV3.m_pos.x, UnitV3.m_pos.y);
            GNLauncherBeam beam = GNLauncherBeam.createObject(this, targetList[index], manager, start, start_pos);
            manager.add(beam);
            listRepeat[index] += INTERVAL;
            if (added.Contains(v)) return;
            added.Add(v);

            UnitV3.skipDrawUnit = true;
            var pack = UnitV3.addFireAnim(m_data.m_subBulletAnim[0], (short)(v - 1), v2 => { }, this, true, true, false, null, true);
            pack.anim.ChangeSeq(0);
            pack.anim.m_pos = start;
        });
        // Returns 3 whenever there is at least one attack position.
        return 3;
    }

    /// <summary>
    /// Collects every living unit from the manager's target list for the unit's army.
    /// </summary>
    protected List<BattleUnit> getTargetListWideWeapon(BattleUnit unit, BattleUnit target)
    {
        List<BattleUnit> retval = new List<BattleUnit>();
        List<BattleUnit> temp = unit.m_manager.getTargets(unit.getArmy());
        for (int i = 0; i < temp.Count; i++)
        {
            if (!temp[i].isAlive())
            {
                continue;
            }
            retval.Add(temp[i]);
        }
        return retval;
    }
}



/// <summary>
/// A hammer that flies to its target, rolls one hit, then flies back to the spot it was launched
/// from.
/// </summary>
class HammerObjectV3 : AttackObjectBase
{
    DamageObject m_damageObj;
    BattleUnit m_target;
    public SpriteAnimeObject m_animetion = new SpriteAnimeObject();
    /// <summary>
    /// Set once the hammer is back at its launch point. isEnd reports this flag instead of m_end,
    /// so the object stays alive through the return flight.
    /// </summary>
    bool m_allEnd;

    /// <summary>
    /// Spawn offset relative to the unit, used again as the destination of the return flight.
    /// </summary>
    SpriteAnimetion.OSpriteInfo m_info;

    public HammerObjectV3()
    {
    }

    public static HammerObjectV3 createObject(ObjectManager manager, BattleUnit unit, BattleAnimetionData data, BattleUnit target, SpriteAnimetion.OSpriteInfo info, WeaponInterface.AddParam p)
    {
        HammerObjectV3 retval = new HammerObjectV3();
        retval.m_manager = manager;
        retval.m_animetion.copy(data.m_bulletAnim);
        retval.m_animetion.ChangeSeq(0);
        retval.m_animetion.m_scale.Set(1.0f, 1.0f, 1.0f);
        retval.m_animetion.Update();
        retval.m_unit = unit;
        retval.m_target = target;
        // Starts at the bullet offset added to the unit's logical position.
        retval.m_pos.copy(info.m_posX + unit.m_pos.x, info.m_posY + unit.m_pos.y, 0.0f);
        retval.m_first = (info.m_flip & ((short)0b10)) == 2;
        retval.m_data = data;
        retval.m_damageObj = new DamageObjectV3(unit, target, data.m_damagePar, p, true, false, false);
        retval.m_info = info;
        return retval;
    }

    public override void draw()
    {
        m_animetion.Draw();
    }

    public override bool isEnd()
    {
        return m_allEnd;
    }

    public override void update()
    {
        if (m_allEnd) { return; }
        // Return phase: moves toward the unit's current bullet position by at most speed. Example:
        // speed 4 and 10 away moves 4, 4, then 2. The last step is shorter than speed, so the
        // hammer finishes and restores the unit's movement and facing.
        if (m_end)
        {
            IRes.Math.Vector2 way = IRes.Math.Vector2.normal(new IRes.Math.Vector2(m_info.m_posX + m_unit.m_pos.x, m_info.m_posY + m_unit.m_pos.y) - new IRes.Math.Vector2(m_pos.x, m_pos.y));
            float len = IRes.Math.Vector2.lenght(new IRes.Math.Vector2(m_info.m_posX + m_unit.m_pos.x, m_info.m_posY + m_unit.m_pos.y) - new IRes.Math.Vector2(m_pos.x, m_pos.y));
            len = IRes.Math.Common.MIN(len, m_data.param.speed);
            m_pos.x += way.x * len;
            m_pos.y += way.y * len;
            m_animetion.m_pos = IRes.Math.Common.IResToUnityVal(m_pos);
            m_animetion.Update();
            if (len < m_data.param.speed)
            {
                m_unit.noMoveReset();
                m_unit.noWayReset();
                m_allEnd = true;
                // Clears the sequence-delete marker that was set to 0 during the outbound flight.
                m_unit.draw_obj.m_player.m_deleteSeqIndex = -1;
            }
        }
        else
        {
            // A target in state 6 or 4 sends the hammer straight into the return phase with no
            // damage.
            if (m_target.m_state == 6 || m_target.m_state == 4)
            {
                m_end = true;
                return;
            }
            m_unit.draw_obj.m_player.m_deleteSeqIndex = 0;
            IRes.Math.Vector3 impact = targetVector(m_target);

            m_pos.x += impact.x * m_data.param.speed;
            m_pos.y += impact.y * m_data.param.speed;
            m_animetion.m_pos = IRes.Math.Common.IResToUnityVal(m_pos);
            m_animetion.m_dir.z = getTargetDir(m_target);
            m_animetion.Update();
            float d = IRes.Math.Vector2.lenght(new IRes.Math.Vector2(m_pos.x, m_pos.y) - m_target.m_pos);
            // Within 0.9 of the target size a hit is rolled. Hit or miss, this hammer and every
            // linked hammer switch to the return phase together.
            if (d <= m_target.getSize() * 0.9f)
            {
                if (isHit(m_target, m_damageObj, 1.0f))
                {
                    m_manager.add(EffectObject.createObject(m_data, new IRes.Math.Vector2(m_pos.x, m_pos.y), m_target, m_damageObj));
                    m_end = true;
                    for (int i = 0; i < m_linkObject.Count; i++)
                    {
                        ((HammerObjectV3)m_linkObject[i]).m_end = true;
                    }
                }
                else
                {
                    m_damageObj.attackMissAction(m_target);
                    m_end = true;
                    for (int i = 0; i < m_linkObject.Count; i++)
                    {
                        ((HammerObjectV3)m_linkObject[i]).m_end = true;
                    }
                }
            }
        }
    }

    public bool isHit(BattleUnit target, DamageObject obj, float par = 1)
    {
        WeaponInterface.AddParam adp = obj.m_addParam;
        return BattleMathV3.isHit(m_unit, target, (short)adp.lenType, adp.element, obj, par);
    }
}

public class HammerWeaponV3 : WeaponInterfaceV3
{
    /// <summary>
    /// Fire animations drawn at the unit's bullet points while no hammer from that slot is out;
    /// m_drawIndex holds each slot's 0-based bullet position.
    /// </summary>
    List<SpriteAnimeObject> m_drawObject = new List<SpriteAnimeObject>();
    List<int> m_drawIndex = new List<int>();

    class EndCheck
    {
        public BattleObject hammer;
        public int index;
        public EndCheck(BattleObject o, int i)
        {
            hammer = o;
            index = i;
        }
    }

    /// <summary>
    /// Launched hammers paired with their 0-based attack position; ended ones are removed while
    /// drawing.
    /// </summary>
    List<EndCheck> m_checks = new List<EndCheck>();

    public HammerWeaponV3()
    {
    }

    public static HammerWeaponV3 createObject(BattleAnimetionData data, BattleUnitV3 unit, AddParam p)
    {
        HammerWeaponV3 retval = new HammerWeaponV3();
        retval.init(unit, data, p);
        // A slot is added when a position exceeds the number of slots made so far: [1, 2, 2, 3]
        // gives slots for positions 0, 1 and 2, and [2] gives one slot at position 1.
        for (int i = 0; i < data.param.attack_pos.Count; i++)
        {
            if (data.param.attack_pos[i] > retval.m_drawObject.Count)
            {
                SpriteAnimeObject obj = new SpriteAnimeObject();
                obj.copy(data.m_fireAnim);
                obj.ChangeSeq(0);
                obj.m_scale.Set(1.0f, 1.0f, 1.0f);
                obj.Update();
                retval.m_drawObject.Add(obj);
                retval.m_drawIndex.Add(data.param.attack_pos[i] - 1);
            }
        }
        return retval;
    }

    public override int attackAdd(ObjectManager manager, BattleUnit temp)
    {
        List<BattleObject> retval = new List<BattleObject>();

        // One hammer per attack position, all aimed at the passed target and linked so that one
        // impact sends them all back.
        for (int i = 0; i < m_data.attackNum(); i++)
        {
            BattleObject hammer = null;
            hammer = HammerObjectV3.createObject(manager, m_unit, m_data, temp, m_unit.draw_obj.m_player.getSeqInfoNow()[m_data.getAttackPos()[i] - 1], m_addParam);

            retval.Add(hammer);
            m_checks.Add(new EndCheck(hammer, m_data.getAttackPos()[i] - 1));
        }
        linkObjects(ref retval);
        addObjects(manager, ref retval);
        if (retval.Count > 0)
        {
            return 3;
        }
        return 0;
    }

    /// <summary>
    /// Draws the slots whose bullet info has flip bit 2 set; drawNormal draws those with it clear,
    /// so each shown slot is drawn by exactly one of the two.
    /// </summary>
    public void drawFirst()
    {
        for (int i = 0; i < m_drawObject.Count; i++)
        {
            bool b = false;
            // The slot is skipped while a hammer recorded with its index is still out. Ended
            // hammers met before that are removed, and j steps back so no entry is skipped.
            for (int j = 0; j < m_checks.Count; j++)
            {
                if (m_checks[j].index == i && !m_checks[j].hammer.isEnd())
                {
                    b = true;
                    break;
                }
                else if (m_checks[j].hammer.isEnd())
                {
                    m_checks.RemoveAt(j);
                    j--;
                }
            }
            if (b)
            {
                continue;
            }
            SpriteAnimetion.OSpriteInfo info = m_unit.getbulletPos((short)m_drawIndex[i]);
            if ((info.m_flip & ((short)0b10)) != 0)
            {
                if (m_drawObject[i].GetSeqIndex() != m_unit.draw_obj.GetSeqIndex())
                {
                    m_drawObject[i].ChangeSeq((short)m_unit.draw_obj.GetSeqIndex());
                }
                m_drawObject[i].Update();
                m_drawObject[i].Draw(IRes.Math.Matrix44.createTranslate(m_unit.draw_obj.m_pos.x + info.m_posX, m_unit.draw_obj.m_pos.y + info.m_posY, m_unit.draw_obj.m_pos.z));
            }
        }
    }

    /// <summary>
    /// Same scan as drawFirst, for slots whose flip bit 2 is clear.
    /// </summary>
    public void drawNormal()
    {
        for (int i = 0; i < m_drawObject.Count; i++)
        {
            bool b = false;
            for (int j = 0; j < m_checks.Count; j++)
            {
                if (m_checks[j].index == i && !m_checks[j].hammer.isEnd())
                {
                    b = true;
                    break;
                }
                else if (m_checks[j].hammer.isEnd())
                {
                    m_checks.RemoveAt(j);
                    j--;
                }
            }
            if (b)
            {
                continue;
            }
            SpriteAnimetion.OSpriteInfo info = m_unit.getbulletPos((short)m_drawIndex[i]);
            if ((info.m_flip & ((short)0b10)) == 0)
            {
                if (m_drawObject[i].GetSeqIndex() != m_unit.draw_obj.GetSeqIndex())
                {
                    m_drawObject[i].ChangeSeq((short)m_unit.draw_obj.GetSeqIndex());
                }
                m_drawObject[i].Update();
                m_drawObject[i].Draw(IRes.Math.Matrix44.createTranslate(m_unit.draw_obj.m_pos.x + info.m_posX, m_unit.draw_obj.m_pos.y + info.m_posY, m_unit.draw_obj.m_pos.z));
            }
        }
    }
}

/// <summary>
/// 着弾爆発発射弾種
/// </summary>
class LandingBulletObject2V3 : LandingBulletObjectV3
{
    public LandingBulletObject2V3()
    {
    }

    /// <summary>
    /// Works like a landing bullet, except that the damage object's hit callback applies damage to
    /// the units returned by callback, not to the target alone.
    /// </summary>
    public static LandingBulletObject2V3 createObject(ObjectManager manager, BattleUnit unit, BattleUnit target, BattleAnimetionData data, SpriteAnimetion.OSpriteInfo info, HitCallback callback, WeaponInterface.AddParam p)
    {
        LandingBulletObject2V3 retval = new LandingBulletObject2V3();
        retval.m_manager = manager;
        retval.m_object.copy(data.m_bulletAnim);
        retval.m_object.ChangeSeq(0);
        retval.m_object.m_scale.Set(1.0f, 1.0f, 1.0f);
        retval.m_object.Update();
        retval.m_unit = unit;
        retval.m_target = target;
        retval.m_pos.copy(info.m_posX + unit.draw_obj.m_pos.x, info.m_posY + unit.draw_obj.m_pos.y, 0.0f);
        retval.m_first = (info.m_flip & ((short)0b10)) == 2;
        retval.m_data = data;
        retval.m_damageObj = new DamageObjectV3(retval.m_unit, target, data.m_damagePar, p, true, false, false);
        // Acts only while the target is not in state 6 and still has HP. Each listed unit gets its
        // own hit roll, and m_end is cleared before each roll so the single damage object can be
        // applied to every unit.
        retval.m_damageObj.temp_hitcallBack = (str) =>
        {
            if (target.m_state == 6)
            {
                return;
            }
            if (target.m_nowHP > 0)
            {
                if (str.Contains("damage") || str.Contains("attack"))
                {
                    BattleUnit[] t = callback.Invoke();
                    for (int i = 0; i < t.Length; i++)
                    {
                        retval.m_damageObj.m_end = false;
                        if (BattleMathV3.isHit(unit, t[i], (short)p.lenType, p.element, retval.m_damageObj, 1.0f))
                        {
                            retval.m_damageObj.attackHitAction(t[i]);
                        }
                        else
                        {
                            retval.m_damageObj.attackMissAction(t[i]);
                        }
                    }
                }
            }
        };
        retval.m_callback = callback;
        return retval;
    }

    public override void update()
    {
        if (m_end) { return; }
        // A target in state 6 or 4 ends the bullet with no effect.
        if (m_target.m_state == 6 || m_target.m_state == 4)
        {
            m_end = true;
            return;
        }
        // Homes on the target by speed per update and turns to face it.
        IRes.Math.Vector3 impact = targetVector(m_target);

        m_pos.x += impact.x * m_data.param.speed;
        m_pos.y += impact.y * m_data.param.speed;
        m_object.m_pos = IRes.Math.Common.IResToUnityVal(m_pos);
        m_object.m_dir.z = getTargetDir(m_target);
        m_object.Update();
        float d = IRes.Math.Vector2.lenght(new IRes.Math.Vector2(m_pos.x, m_pos.y) - m_target.m_pos);
        // Within 0.9 of the target size the impact effect is added with the damage object, and
        // this bullet and every linked bullet end; no hit roll happens here.
        if (d <= ((BattleUnitV3)m_target).getSize() * 0.9f)
        {
            m_manager.add(EffectObjectV3.createObject(m_data, new IRes.Math.Vector2(m_pos.x, m_pos.y), m_target, m_damageObj));
            m_end = true;
            for (int i = 0; i < m_linkObject.Count; i++)
            {
                ((LandingBulletObject2V3)m_linkObject[i]).m_end = true;
            }
        }
    }
}
