/*
 * Close-range attack that shifts the attacker's drawn position toward the target for a few frames,
 * plays a hit animation on the target, and resolves damage when that animation ends. With
 * continuation set, a percent roll can restart the whole sequence for another strike on a living
 * target. When the attack finishes, the attacker's noMove and noWay states and its draw offset are
 * reset.
 */
using IRes.Math;
/// <summary>
/// 近距離テスト
/// </summary>
public class TestCloseV3 : TestClose {

	/// <summary>
	/// TestCloseクラス
	/// </summary>
	/// <param name="unit">ユニット</param>
	/// <param name="data">攻撃パタンのデータ</param>
	/// <param name="target">対象ユニット</param>
	/// <param name="p">補正データ</param>
    /// <param name="continuation">連続化するか</param>
	/// <returns>生成したインスタンスを戻す</returns>
	public static TestClose createObject(
		BattleUnit unit,
		BattleAnimetionData data,
		BattleUnit target,
		WeaponInterface.AddParam p,
        bool continuation = false )
	{
        TestCloseV3 obj = new TestCloseV3();
		
		// 攻撃教理データ作成
		obj.m_animetion = new SpriteAnimeObject();
		obj.m_animetion.copy(data.m_hitAnim);
		obj.m_animetion.ChangeSeq(0);
		obj.m_animetion.m_scale.Set(1.0f, 1.0f, 1.0f);
		
		obj.m_unit    = unit;
		obj.m_target  = target;
        obj.m_damageObj = new DamageObjectV3(unit, target, data.m_damagePar, p, true, false, false);
        obj.m_continuation = continuation; //連続攻撃可能か
        // Chance in percent for a follow-up strike, compared against getRandum(100), read from the
        // data's speed parameter.
        obj.m_continuationPar = data.param.speed; //連続攻撃の確立
		
		return obj;
	}
	
	
	/// <summary>
	/// 更新処理
	/// </summary>
	public override void update()
	{
        BattleUnitV3 tempUnit = (BattleUnitV3)m_unit;
        BattleUnitV3 tempTarget = (BattleUnitV3)m_target;
        DamageObjectV3 tempDamage = (DamageObjectV3)m_damageObj;

		// 終わっていたら描画しない
		if (m_end)
		{
            // Runs on every update after the end, so the attacker stays reset.
            tempUnit.noMoveReset();
            tempUnit.noWayReset();
            m_unit.m_drawOffset.copy(0, 0);

            return;
		}

        

		// ひかせる処理
		if (anim_frame < 4)
		{
            Vector2 offset = Vector2.normal(tempTarget.m_pos - tempUnit.m_pos);
			// Offset length is 16 - f^2 along the unit-to-target direction: frames 0, 1, 2 and 3
			// give 16, 15, 12 and 7. After a restart at -4, the first frame gives 0.
			float cof = 16 - anim_frame * anim_frame;
			offset *= cof;
            

            m_unit.m_drawOffset.copy(offset.x ,offset.y);

			++anim_frame;
			
			// 0以上で描画できる
			if (anim_frame >= 0)
			{
				anim_flag = true;
			}
			
			return;
		}

		if (anim_flag)
		{
			// 攻撃終了時
            if (m_animetion.isEnd() && !m_end)
			{
                // ダメージ処理
                if (this.isHit(tempTarget, m_damageObj, 1.0f))
				{
                    tempDamage.attackHitAction(tempTarget, 0);
				}
				else
				{
                    tempDamage.attackMissAction(tempTarget, false);
				}

                // A follow-up is tried only when continuation is on and the target is still alive.
                if (m_continuation && tempTarget.isAlive())
                {
                    if (GameParameter.getRandum(100) < m_continuationPar)
                    {
                        //攻撃終了フレーム指定
                        anim_frame = -4;
                        m_animetion.ChangeSeq(0);
                        // The fresh damage object for the next strike copies the previous one's
                        // par, add params and multi-hit flag.
                        m_damageObj = new DamageObjectV3(
                            m_unit,
                            m_target,
                            tempDamage.m_par,
                            tempDamage.m_addParam,
                            tempDamage.m_mulitHit,
                            false,
                            false
                            );
                        // Returns before the animation is repositioned for this frame.
                        return;
                    }
                    else {
                        tempUnit.noMoveReset();
                        tempUnit.noWayReset();
                        m_unit.m_drawOffset.copy(0, 0);
                        m_end = true;
                    }
                }
                else
                {
                    tempUnit.noMoveReset();
                    tempUnit.noWayReset();
                    m_unit.m_drawOffset.copy(0, 0);
                    m_end = true;
                }
			}

			// Keeps the hit animation on the target at z -5 on every running frame, including the
			// frame on which the attack ends.
			m_animetion.m_pos.Set(tempTarget.m_pos.x, tempTarget.m_pos.y, -5.0f);
			m_animetion.m_scale.Set(1.0f, 1.0f, 1.0f);
            m_animetion.Update();
		}

	}
    public bool isHit(BattleUnit target, DamageObject obj, float par = 1.0f)
    {
        WeaponInterface.AddParam p = obj.m_addParam;

        return BattleMathV3.isHit(m_unit, target, (short)(p.lenType), p.element, obj, par);
    }

}
