/*
 * Fires one LandingBulletObject2V3 per attack position. Each bullet gets a callback that lists the
 * units within m_lenght of the primary target, built when the callback runs. Type22 and Type23
 * only change m_lenght.
 */
using System.Collections.Generic;
using IRes.Math;

// 武器クラス
internal class LandingWideWeaponType2V3 : WeaponInterfaceV3
{
    protected float m_lenght;

    public static LandingWideWeaponType2V3 createObject(BattleAnimetionData data, BattleUnitV3 unit, WeaponInterface.AddParam p)
    {
        LandingWideWeaponType2V3 retval = new LandingWideWeaponType2V3();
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
			// Attack positions are 1-based, so 1 is subtracted to index the current sequence's
			// sprite info.
			temp_anime = LandingBulletObject2V3.createObject(manager, this.m_unit, temp, this.m_data, m_unit.draw_obj.m_player.getSeqInfoNow()[m_data.getAttackPos()[loop1] - 1],
				()=>this.getTargetListWideWeapon(this.m_unit, temp, m_data), m_addParam);
			anime_list.Add(temp_anime);

        // ファイアアニメを設定して
            m_unit.addFireAnim(this.m_data.m_fireAnim, (short)(m_data.getAttackPos()[loop1] - 1),
                null, this);
        }

        linkObjects(ref anime_list);
        addObjects(manager, ref anime_list);
		// Returns 3 when any bullet was created, and 0 when attackNum is 0.
		if(anime_list.Count > 0) return 3;
		return 0;
    }

	private BattleUnit[] getTargetListWideWeapon(BattleUnit unit, BattleUnit target, BattleAnimetionData data) {
      List<BattleUnit> list = new List<BattleUnit>();

      // ターゲットから優先順位決定
      List<BattleUnit> t_list = unit.m_manager.getTargets(unit.getArmy());
      // The primary target is always first, even if it is no longer alive.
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

          // Edge distance test: with radius 120, a unit 150 from the target with size 40 gives 110
          // < 120, so it is added.
          if (m_lenght > Vector2.lenght(t_list[loop1].m_pos - target.m_pos) - ((BattleUnitV3)t_list[loop1]).getSize())
          {

              list.Add(t_list[loop1]);
          }
      }

      return list.ToArray();
  }
}
