/*
 * Fires one LandingBulletObjectV3 per attack position and links the volley. Each bullet's
 * HitCallback returns the primary target plus living units whose edge lies within m_lenght of it,
 * computed when the bullet's damage event fires.
 */
using System.Collections.Generic;
using IRes.Math;

// 武器クラス
internal class LandingWideWeaponV3 : WeaponInterfaceV3
{
    protected float m_lenght;

    public static LandingWideWeaponV3 createObject(BattleAnimetionData data, BattleUnitV3 unit, WeaponInterface.AddParam p)
    {
        LandingWideWeaponV3 retval = new LandingWideWeaponV3();
        retval.init(unit, data, p);
        retval.m_lenght = 120;
        return retval;
    }

    // 発射時の処理
    public override int attackAdd(ObjectManager manager, BattleUnit temp)
    {
        List<BattleObject> anime_list = new List<BattleObject>();
		
        for (int loop1 = 0; loop1 < m_data.attackNum(); loop1++)
        {
        // 攻撃を作成して
            BattleObject temp_anime = null;
			// The 1-based attack position minus 1 selects this shot's sprite info from the current
			// sequence.
			temp_anime = LandingBulletObjectV3.createObject(manager, this.m_unit, temp, this.m_data, m_unit.draw_obj.m_player.getSeqInfoNow()[m_data.getAttackPos()[loop1] - 1],
				()=>this.getTargetListWideWeapon(this.m_unit, temp, m_data), m_addParam);
			anime_list.Add(temp_anime);

        // ファイアアニメを設定して
            m_unit.addFireAnim(this.m_data.m_fireAnim, (short)(m_data.getAttackPos()[loop1] - 1),
                null, this);
        }

        linkObjects(ref anime_list);
        addObjects(manager, ref anime_list);
		// Returns 3 when at least one bullet exists, and 0 when attackNum is 0.
		if(anime_list.Count > 0) return 3;
		return 0;
    }

      private BattleUnit[] getTargetListWideWeapon(BattleUnit unit, BattleUnit target, BattleAnimetionData data) {
      List<BattleUnit> list = new List<BattleUnit>();

      // ターゲットから優先順位決定
      List<BattleUnit> t_list = ((UnitManagerV3)unit.m_manager).getTargets(unit.getArmy());
      // The primary target leads the list whatever its state, and it is skipped in the loop so it
      // appears once.
      list.Add(target);
      for(int loop1 = 0;loop1 < t_list.Count;loop1++)
      {
          if ( t_list[loop1].isAlive() == false)
          {
              continue;
          }
          if (t_list[loop1] == target) {
              continue;
          }
          //目標の近さだけ
          if (m_lenght > Vector2.lenght(t_list[loop1].m_pos - target.m_pos) - ((BattleUnitV3)t_list[loop1]).getSize())
          {

              // Included when m_lenght exceeds centre distance minus the unit's size: radius 120,
              // distance 150, size 40 gives 110, so it is included.
              list.Add(t_list[loop1]);
          }
      }

      return list.ToArray();
  }
}
