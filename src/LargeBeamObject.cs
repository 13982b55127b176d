using System;
using System.Collections.Generic;
using System.Linq;
using IRes;
using IRes.Math;
using UnityEngine;
using static SpriteAnimetion;

/// <summary>
/// LargeBeamObject - Large beam attack object for multi-shot weapons
/// </summary>
public class LargeBeamObject : AttackObjectBase
{
    private MultiLargeBeamWeapon m_weapon;
    private BattleUnit m_target;
    private SpriteAnimeObject m_anim;
    private UnityEngine.Vector3 m_shotPos;
    private byte[] m_posIndices;
    private float m_dir;
    private bool m_useUnitAnim;

    /// <summary>
    /// Private constructor for LargeBeamObject
    /// </summary>
    private LargeBeamObject()
    {
        m_anim = new SpriteAnimeObject();
    }

    /// <summary>
    /// Factory method to create LargeBeamObject instances
    /// </summary>
    /// <param name="weapon">MultiLargeBeamWeapon that created this beam</param>
    /// <param name="target">Target for the beam attack</param>
    /// <param name="manager">Object manager</param>
    /// <param name="info">Sprite animation info for shot position</param>
    /// <param name="pos">Position indices for target selection</param>
    /// <param name="isDummy">Whether this is a dummy object</param>
    /// <param name="useUnitAnim">Whether to use unit's firing animation</param>
    /// <param name="unit">Unit that owns this weapon</param>
    /// <returns>New LargeBeamObject instance</returns>
    public static LargeBeamObject createObject(MultiLargeBeamWeapon weapon, BattleUnit target,
                                              ObjectManager manager, OSpriteInfo info, byte[] pos,
                                              bool isDummy, bool useUnitAnim = false, BattleUnit unit = null)
    {
        LargeBeamObject beamObj = new LargeBeamObject();
        beamObj.m_data = weapon.m_data;
        beamObj.m_unit = weapon.m_unit;
        beamObj.m_manager = manager;
        beamObj.m_weapon = weapon;
        beamObj.m_target = target;
        beamObj.m_shotPos = new UnityEngine.Vector3(info.m_posX, info.m_posY);
        beamObj.m_posIndices = pos;

        // Calculate firing angle
        UnityEngine.Vector3 shotPos = weapon.m_unit.draw_obj.m_pos;
        IRes.Math.Vector2 targetPos = target.m_pos;

        // A single area aims from the muzzle offset in info; several areas aim from the unit's
        // draw position without that offset.
        if (pos.Length == 1)
        {
            float dx = targetPos.x - (shotPos.x + info.m_posX);
            float dy = targetPos.y - (shotPos.y + info.m_posY);
            beamObj.m_dir = Mathf.Atan2(dy, dx);
        }
        else
        {
            float dx = targetPos.x - shotPos.x;
            float dy = targetPos.y - shotPos.y;
            beamObj.m_dir = Mathf.Atan2(dy, dx);
        }

        // Initialize animation
        beamObj.m_anim.copy(weapon.m_data.m_bulletAnim);
        beamObj.m_anim.m_pos = weapon.m_unit.draw_obj.m_pos + beamObj.m_shotPos;
        // The sprite's rotation is the aim angle plus a quarter turn; a target straight along +x
        // gives m_dir 0 and a rotation of PI/2.
        beamObj.m_anim.m_dir.z = beamObj.m_dir + Mathf.PI / 2;
        beamObj.m_anim.ChangeSeq(0); // Set to first sequence (index 0)
        beamObj.m_anim.Update();

        // Dummy beams never register the callback, so they only play the animation and never deal
        // damage.
        if (!isDummy)
        {
            beamObj.m_anim.setUserDataCallback(beamObj.callback);
        }

        // Setup unit firing animation
        beamObj.m_useUnitAnim = useUnitAnim;
        if (useUnitAnim)
        {
            for (int i = 0; i < beamObj.m_data.attackNum(); i++)
            {
                float angle = 0f;
                // With two or more attacks the angle is taken from the unit's logical position;
                // otherwise from its draw position plus the muzzle offset. The left/right factor
                // gives the angle its sign.
                if (beamObj.m_data.attackNum() >= 2)
                {
                    angle = unit.getAngleOfFire(new IRes.Math.Vector3(0, -1, 0), unit.m_pos, target.m_pos) *
                            unit.getLineToPointLeftRight(new IRes.Math.Vector3(0, -1, 0), unit.m_pos, target.m_pos);
                }
                else
                {
                    angle = unit.getAngleOfFire(new IRes.Math.Vector3(0, -1, 0),
                                               new IRes.Math.Vector2(unit.draw_obj.m_pos.x + info.m_posX,
                                                          unit.draw_obj.m_pos.y + info.m_posY), target.m_pos) *
                            unit.getLineToPointLeftRight(new IRes.Math.Vector3(0, -1, 0),
                                                        new IRes.Math.Vector2(unit.draw_obj.m_pos.x + info.m_posX,
                                                                   unit.draw_obj.m_pos.y + info.m_posY), target.m_pos);
                }

                // Attack positions are 1-based and are converted to a 0-based index here.
                unit.addFireAnim(beamObj.m_anim, (short)(beamObj.m_data.getAttackPos()[i] - 1),
                                (string str) => { }, (WeaponInterface)beamObj.m_weapon, true, true, false,
                                beamObj.m_weapon, false, angle);
            }
        }

        return beamObj;
    }

    /// <summary>
    /// Update the beam object state
    /// </summary>
    public override void update()
    {
        // Once ended, update does nothing, so finish is called only once.
        if (m_end) return;

        // Update position
        m_anim.m_pos = m_weapon.m_unit.draw_obj.m_pos + m_shotPos;

        // Update animation
        m_anim.Update();

        // Check if animation completed
        if (m_anim.isEnd())
        {
            m_end = true;
            m_weapon.finish(this);
        }
    }

    /// <summary>
    /// Draw the beam object
    /// </summary>
    public override void draw()
    {
        // When the unit's firing animation is used, the same m_anim was handed to the unit in
        // createObject and is not drawn here.
        if (!m_useUnitAnim)
        {
            m_anim.Draw();
        }
    }

    /// <summary>
    /// Animation callback for damage application
    /// </summary>
    /// <param name="word">Callback word from animation</param>
    private void callback(string word)
    {
        // Any user-data word containing "attack" triggers a hit pass; each signal builds a fresh
        // set, so a unit can be hit once per signal.
        if (word.Contains("attack"))
        {
            // A set, so a unit standing in several chosen areas is checked and damaged only once
            // per signal.
            HashSet<BattleUnit> set = new HashSet<BattleUnit>();
            Array.ForEach(m_posIndices, (byte pos) =>
            {
                // Area indices in m_posIndices are 1-based, so each is shifted down by one before
                // selecting targets.
                set.UnionWith(m_weapon.selectTargets(m_target, pos - 1, m_dir));
            });

            foreach (var enemy in set)
            {
                var addParam = m_weapon.m_addParam;
                var damageObj = new DamageObject(m_unit, enemy, m_data.m_damagePar, addParam, true, false, false);

                // Units already at zero HP or below take the miss action rather than a hit check.
                if (m_data != null && enemy.m_nowHP > 0 &&
                    BattleMath.isHit(m_unit, enemy, (short)addParam.lenType, addParam.element, damageObj, 1f))
                {
                    m_manager.add(EffectObject.createObject(m_data, enemy.m_pos, enemy, damageObj));
                }
                else
                {
                    damageObj.attackMissAction(enemy, false);
                }
            }
        }
    }
}
