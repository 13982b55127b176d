/*
 * Fires a straight beam from the owner toward its target and damages the enemies lying inside the
 * beam's strip. attackAdd computes a firing angle for each attack position and queues a fire
 * animation. The animation's callback collects the units in the beam on each attack event. Once
 * every position has reported, each unique unit is rolled for a hit effect or a miss. fireLineDraw
 * draws the aiming line when FLAG_LINE is set. isRequestUpdate holds the weapon while FLAG_WAIT is
 * set and its animation runs.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using IRes.Math;
using ZenleVo;

///
// 広範囲・巨大ビーム攻撃
//
public class LargeBeamWeaponV3: WeaponInterfaceV3, IFireLineBeam
{
    protected ObjectManager m_manager;
    protected float m_dir;
    protected float m_color;
    protected Flag m_flag;

    /// <summary>
    /// FLAG_ALL sets both bits; createObject uses it when no flag is passed.
    /// </summary>
    [Flags]
    public enum Flag: int {
        FLAG_NONE = 0,
        FLAG_LINE = 0x1, // 発射直前に射線を表示する
        FLAG_WAIT = 0x2, // 射線の表示が終わるまで発射処理を待機する
        FLAG_ALL  = 0x3
    }

    public static LargeBeamWeaponV3 createObject(BattleAnimetionData data, BattleUnitV3 unit, WeaponInterface.AddParam p,
                                                 Flag flag = Flag.FLAG_ALL)
    {
        LargeBeamWeaponV3 retval = new LargeBeamWeaponV3();
        retval.m_flag = flag;
        retval.init(unit, data, p);
        return retval;
    }

    public override int attackAdd(ObjectManager manager, BattleUnit temp)
    {
        int res = 0;
        m_manager = manager;
        List<BattleUnit> hit_list = new List<BattleUnit>();
        int attack_num = m_data.attackNum();
        int attack_count = 0;
        BattleUnitV3 _unit = (BattleUnitV3)m_unit;
        BattleUnitV3 _target = (BattleUnitV3)temp;

        for (int c = 0; c < m_data.attackNum(); c++)
        {
            // With two or more shots the angle is taken from the owner's centre, while a single
            // shot aims from its muzzle point; either way it is getAngleOfFire times
            // getLineToPointLeftRight.
            if(m_data.attackNum() >= 2)
            {
                m_dir = _unit.getAngleOfFire(new Vector3(0, -1, 0), _unit.m_pos,_target.m_pos)*_unit.getLineToPointLeftRight(new Vector3(0, -1, 0), _unit.m_pos,_target.m_pos);
            }else
            {
                SpriteAnimetion.OSpriteInfo anime = _unit.getbulletPos((short)c);
                m_dir = _unit.getAngleOfFire(
                        new Vector3(0, -1, 0),new Vector2(_unit.draw_obj.m_pos.x + anime.m_posX, _unit.draw_obj.m_pos.y + anime.m_posY),_target.m_pos)
                        * _unit.getLineToPointLeftRight(new Vector3(0, -1, 0),new Vector2(_unit.draw_obj.m_pos.x + anime.m_posX, _unit.draw_obj.m_pos.y + anime.m_posY), _target.m_pos);
            }
            // Copies c so each callback keeps its own index, because a for loop's variable is one
            // variable shared by all iterations.
            int index_temp = c;
            _unit.addFireAnim(
                    m_data.m_fireAnim, (short)(m_data.getAttackPos()[c] - 1),
                    // 呼び出される領域毎の処理
                    delegate( String str ){
                        if (str.Contains("attack"))
                        {
                            // getTargetList reads the m_dir field at the time this callback runs,
                            // not the value passed to addFireAnim.
                            hit_list.AddRange(getTargetList(_unit, (short)index_temp));
                            PsUtility.Distinct(hit_list);
                            attack_count++;
                            // Damage waits until all attack_num callbacks have fired: with 3
                            // positions, the third attack event resolves the combined list.
                            if( attack_count ==  attack_num )
                            {
                                hit_list.ForEach(delegate(BattleUnit hit){
                                    DamageObjectV3 _damageV3 = new DamageObjectV3(_unit, hit, m_data.m_damagePar,
                                            m_addParam, true, false, false);
                                    // Each unit gets its own damage object, and a unit already at
                                    // 0 HP is recorded as a miss.
                                    if (m_data != null && hit.m_nowHP > 0 && BattleMathV3.isHit(_unit, hit, (short)m_addParam.lenType, m_addParam.element, _damageV3,1.0f))
                                    {
                                        // エフェクトに渡してあたり
                                        m_manager.add(EffectObjectV3.createObject(m_data, hit.m_pos,hit,_damageV3, temp.m_id));
                                    }else{
                                        // はずれ
                                        _damageV3.attackMissAction(hit);
                                    }
                                });
                            }
                        }

                    },
                    this,
                    true,
                    true,
                    false,
                    this,
                    false,
                    m_dir);
            // res stays 0 only when attackNum is 0.
            res = 3;
        }
        return res;
    }

    public virtual void fireLineDraw()
    {
        if ((m_flag & Flag.FLAG_LINE) == 0) { return; } // 射線を表示しない

        BattleUnitV3 _unit = (BattleUnitV3)m_unit;
        BattleUnitV3 _target = (BattleUnitV3)_unit.getTarget();

        if (_target == null) {return;}

        // Loops over getNextAttackNum and picks the angle with the same two-or-more rule as
        // attackAdd, but the line is always anchored at the muzzle point.
        for (int xcv = 0; xcv < m_data.getNextAttackNum(); ++xcv){
            float dir = 0;
            SpriteAnimetion.OSpriteInfo anime = _unit.getbulletPos((short)xcv);
            if (m_data.getNextAttackNum() >= 2)
            {
                dir = _unit.getAngleOfFire(
                        new Vector3(0, -1, 0),_unit.m_pos, _target.m_pos) * _unit.getLineToPointLeftRight(new Vector3(0, -1, 0), _unit.m_pos, _target.m_pos);
            }else
            {
                dir = _unit.getAngleOfFire(
                        new Vector3(0, -1, 0),new Vector2(_unit.draw_obj.m_pos.x + anime.m_posX, _unit.draw_obj.m_pos.y + anime.m_posY), _target.m_pos)
                    * _unit.getLineToPointLeftRight(new Vector3(0, -1, 0), new Vector2(_unit.draw_obj.m_pos.x + anime.m_posX, _unit.draw_obj.m_pos.y + anime.m_posY), _target.m_pos);
            }
            // Army 0 and other armies get different colour arguments.
            bool useHeatMap = _unit.m_army == 0;
            // Before rotation the quad spans x from -speed/2 to speed/2 and y from -960 to 0, so
            // speed 80 gives a strip 80 wide and 960 long along local -y; the fill value is
            // getNowTime / getNextTime, and a zero current time gives 0 without dividing.
            IRes2DManager.drawSprite(
                string.Empty, 
                -m_data.param.speed * 0.5f, -960,
                m_data.param.speed * 0.5f, 0, 5,
                Matrix44.createRotationZ(dir) * Matrix44.createTranslate(_unit.draw_obj.m_pos.x + anime.m_posX, _unit.draw_obj.m_pos.y + anime.m_posY, 0),
                useHeatMap ? 0.1f : 1.0f,
                useHeatMap ? 0.1f : 0.0f,
                useHeatMap ? 1 : 0,
                m_data.getNowTime() == 0 ? 0 : m_data.getNowTime() / m_data.getNextTime(),
                0,0,0,0);
        }
    }

    /// <summary>
    /// Candidates come from getTargets for the owner's army. The beam starts at the owner's centre,
    /// or at the muzzle when index is not -1, and points along (0, -1) rotated by m_dir.
    /// </summary>
    private BattleUnit[] getTargetList(BattleUnit unit, short index = -1) {
        List<BattleUnit> list = new List<BattleUnit>();
        List<BattleUnit> t_list = ((UnitManagerV3)unit.m_manager).getTargets(((BattleUnitV3)unit).getArmy());

        Vector2 pos = new Vector2(((BattleUnitV3)this.m_unit).m_pos);
        if (index != -1)
        {
            SpriteAnimetion.OSpriteInfo anime = ((BattleUnitV3)this.m_unit).getbulletPos(index);
            pos.copy(((BattleUnitV3)unit).draw_obj.m_pos.x + anime.m_posX, ((BattleUnitV3)unit).draw_obj.m_pos.y + anime.m_posY);
        }
      Vector3 vec = new Vector3(0, -1, 0) * Matrix44.createRotationZ(this.m_dir);

      foreach (BattleUnit target in t_list)
      {
          // The owner's current target is skipped here and tested once after the loop, so when it
          // is inside the beam it ends up last in the list.
          if (target == ((BattleUnitV3)unit).getTarget()) {
              continue;
          }
          if (target.m_state == BattleUnit.STATE.NULLDATA) {
              continue;
          }
          if (target.m_nowHP < 1) {			  
              continue;
          }
          // isInsideTarget gets a half width of the weapon param speed * 0.5 and 80% of the
          // candidate's size as its radius.
          if (((BattleUnitV3)this.m_unit).isInsideTarget(
                  vec,
                  pos, target.m_pos,
                  0.0f, // 自分の判定
                  ((BattleUnitV3)this.m_unit).m_weapon.getParam().param.speed * 0.5f, // 飛んでくる・・・　
                  ((BattleUnitV3)target).getSize() * 0.8f // ／当たるかもの調整
                  )) {
                      list.Add(target);
              continue;
          }
      }

      // タッチしたユニットを突撃としてリストを構築
      if (((BattleUnitV3)unit).getTarget() != null) {
          BattleUnit target = ((BattleUnitV3)unit).getTarget();
          if (((BattleUnitV3)this.m_unit).isInsideTarget(
                  vec,
                  pos, target.m_pos,
                  0.0f, // 自分の判定
                  ((BattleUnitV3)this.m_unit).m_weapon.getParam().param.speed * 0.5f, // 飛んでくる・・・　
                  ((BattleUnitV3)target).getSize() * 0.8f // ／当たるかもの調整
                  )) {
              list.Add(target);
          }
      }

      return list.ToArray();
  }

    // 現在発射している角度を取得
    public float getFireDir()
    {
        return m_dir;
    }

    /// <summary>
    /// True when FLAG_WAIT is clear, or when the owner no longer has an animation for this weapon.
    /// </summary>
    public override bool isRequestUpdate()
    {
        return (m_flag & Flag.FLAG_WAIT) == 0 || !m_unit.hasAnime((WeaponInterface)this);
    }
}
