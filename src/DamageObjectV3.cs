/*
 * Resolves one attack's hit or miss against a target unit. attackHitAction gets damage from
 * BattleMathV3 and lets the lucky-skill, transform and special-attack guards cancel a lethal or
 * blocked hit. It then applies damage and runs, in order, the break or hit recovery skills, status
 * effects, the damage popup and defeat handling; attackMissAction records a miss. Both end by
 * scheduling the remaining multi-hit strikes, each a new DamageObjectV3 built with multi-hit off,
 * and m_end makes every later call on a spent object return at once.
 */
using System;
using System.Linq;
using IRes.Math;
using IRes;
using UnityEngine;

public class DamageObjectV3 : DamageObject
{
	// コンストラクタ-----------------------------------------------------------------
	/**
	*	初期化.
	*/
	public DamageObjectV3() { }
	/// <summary>
	/// Element and range type left at 0 in the AddParam are filled from the attacker's unit weapon,
	/// which requires unit.m_machine to be a MachineParameter_V3.
	/// </summary>
	public DamageObjectV3(BattleUnit unit, BattleUnit target, float par, WeaponInterface.AddParam p, bool mulithit = true, bool isSpecial = false, bool isNodmg = false)
		: base(unit, target, par, p, mulithit, isSpecial, isNodmg)
	{
		if (m_addParam.element == 0)
		{
			m_addParam.element = (byte)((MachineParameter_V3)unit.m_machine).m_unit.getWeaponCategory();
		}
		if (m_addParam.lenType == 0)
		{
			m_addParam.lenType = (byte)((MachineParameter_V3)unit.m_machine).m_unit.getWeaponType();
		}
	}

	/**
	*	攻撃ヒット.
	*/
	public void attackHitAction(BattleUnit target, int number = 0, bool forceHit = false)
	{
		attackHitAction(target, 0, 0, 0, number, forceHit);
	}
	
	public void attackHitAction(BattleUnit target, float hitp, float x, float y, int number, bool forceHit = false)
	{
		if (m_end) return;
		
		//バリア状態なら即MISSにして処理を返す
		if(target.IsInvincible)
		{
			attackMissAction (target);
			return;
		}
		
		// Captured before damage, so checkExplosion below runs only for a target that had HP when
		// this hit began.
		bool isAlive = (target.m_nowHP > 0);
		// uniy的指定の合図に時はtargetが既にやられていても最後の攻撃が当たる処理
		if (!forceHit || m_unit.m_nowHP <= 0)
		{
			// やられていたら処理終了.
			if (target.m_state == 6) { m_end = true; return; }
		}
		
		bool luckyhit = false;
		bool po = false;
		int hitrank = 0;
		int battleMsg = 0;
		int hitDisplay = 0;
		int aceSkillMsg = 0;
		long[] display = null;
		display = BattleMathV3.getDamagePoint(m_unit, target, m_par * m_addParam.damagePar, (short)(m_addParam.lenType), m_addParam.element, number, out luckyhit, out battleMsg, out hitrank, out hitDisplay, out aceSkillMsg , out po , m_isSpecial , m_addParam.power);
		// The second damage entry is used when positive, otherwise the first; the whole array
		// still goes to unitDamage.
		long damage = (display[1] > 0) ? display[1] : display[0];
		
		//運を使った際に攻撃のダメージが通常かクリティカルかでページ生存演算に返ってくる値が変わる
		//生存演算において通常かクリティカルかで判別している場所があるのでもう一括でダメージを相手に指定しておく
		
		if(damage >= target.m_nowHP)
		{
			//Battleは10
			if( BattleScene.isLuckySkill(target.getArmy()) )
			{					
				// A lethal hit on a side whose lucky skill is active is dropped entirely: no
				// damage is applied and only the Lucky text is shown.
				m_end = true;

				
				BattleScene.getEffectObjManager().add( new DmageDrawObject( target,DamageObject.m_drawTexts[DamageObject.TextId.Lucky],10, 20 , false , false , false ) );
				return;
			}
			
			//trans状態かどうか 一撃なのでここで判定
			//生存演算はされるがここで即判定が入っているためそのまま予約していないかぎり残機が減る。
			if( target.CanTransform )
			{
				((BattleUnitV3)target).transformUnit();
				// A target that can transform does so instead of taking the lethal hit.
				m_end = true;
				return;
			}
		}
		
		// オーラ攻撃無効.
		if( target.m_spAttackUnit )
		{
			m_end = true;
			BattleScene.getEffectObjManager().add( new DmageDrawObject( target,"必殺技発動中攻撃無効",10, 20 , false , false , false ) );
			return;
		}

		// ダメージ計算.
		target.unitDamage(display);
		if(damage != 0)
		{
			target.m_damageIndex = BattleUnit.damageOffsetx.Length - 1;
			target.m_damageColor = 128.0f;
		}

		// Character sub-skill revival runs first; if it restores HP, the next check sees HP above
		// 0 and calls hitRepair_func instead of the operator revival.
		if(target.m_nowHP == 0)
		{
			breakRepairCharaSkill_func(target);
		}

		// ひるむか判定.
		if (target.m_nowHP == 0) breakRepair_func(target); else hitRepair_func(target);
		
		// ひるみ後、HP残っていて倒された。
		if( m_unit.m_nowHP > 0 )	((BattleUnitV3)target).checkTarget( m_unit );

		BattleScene.damege(target,m_unit);

		if (isAlive) checkExplosion(target);
		
		//攻撃ヒット表示.
		string attackDamage = (m_isLuckyHit? "★" : string.Empty) + damage;
		DmageDrawObject drawObj = null;
		// The star prefix follows the m_isLuckyHit field, while the larger text size follows the
		// luckyhit result of this damage roll.
		float drawScale = luckyhit ? 12 : 10;
		
		drawObj = new DmageDrawObject(target, attackDamage , drawScale, 0 , luckyhit , m_isSpecial, false);
		
		if (drawObj != null) BattleScene.getEffectObjManager().add(drawObj);

		//パルシー(スパーク攻撃)
		if ((damage > 0) && (m_addParam.element == 1))
		{
			// Paralysis is tried before stun, and stun_func returns early for a target whose
			// m_palsyTime this call has just set.
			palsy_func(m_unit, target);
		}

		if (damage > 0)
		{
			stun_func(m_unit, target);
		}
		
		// やられた.
		if (target.m_nowHP <= 0)
		{
			// 討伐するまで攻撃した ユニットのシールド攻撃でユニットの頭に乗る問題.
			if ( target.m_hitFlag )	target.m_thisBreakUnit = m_unit;

			if( target.m_army != 2 )
				BattleSceneV3Main.breakUnit(m_unit, target); // 撃破演出上書き.
		}
		else
		{
			// 攻撃ヒットの経験値計算をここでも行います!!
			BattleScene.attackHit(m_unit, target);

			if(hitp > 0)
			{
				// Knockback pushes the target along the unit vector from point (x, y) to its own
				// position; the shorter overload passes hitp 0, so it never knocks back.
				target.addMoveHitPower(hitp, IRes.Math.Vector2.normal(target.m_pos - new IRes.Math.Vector2(x, y)));
			}

		}

		// Follow-up strikes are separate objects, so setting m_end afterwards does not stop them.
		mulitHitAction(target,forceHit);
		
		m_end = true;
	}
	
	/**
	*	攻撃ミス.
	*/
	public void attackMissAction(BattleUnit target, bool forceHit = false)
	{
		if( m_end ) return;
		
		// uniy的指定の合図に時はtargetが既にやられていても最後の攻撃が当たる処理
		if (!forceHit) {
			// Without forceHit, a dead attacker or a target in state 6 ends the object with no
			// miss report and no chained hits.
			if (m_unit.m_nowHP <= 0 || ((BattleUnitV3)target).m_state == 6) { m_end = true; return; }
		}
		
		// まだ攻撃者が生きている.
		BattleScene.attackMiss(m_unit, target);
		BattleScene.abs(target, m_unit);
		m_end = true;

		// 攻撃ミス表示.
		BattleScene.addBattleObject(new DmageDrawObject(target, DamageObject.m_drawTexts[DamageObject.TextId.Miss], 10, 0 , false , false , false));

		((BattleUnitV3) target).checkTarget(m_unit);
		mulitHitAction(target, forceHit);
	}
	
	/**
	*	連続攻撃.
	*/
	public void mulitHitAction(BattleUnit target, bool forceHit = false)
	{
		// Only the first object of an attack chains; follow-ups are built with mulithit false and
		// return here.
		if (!m_mulitHit) return;

		// Schedules hitNum - 1 extra strikes with delays of 8 × i: hitNum 3 gives two strikes at
		// delays 8 and 16, and hitNum 1 or less gives none. Each rolls its own hit with the stored
		// m_hitRate.
		for (int i = 1; i < m_addParam.hitNum; i++)
		{
			BattleScene.addBattleObject(WaitCallBackObject.createObject(() =>
			{
				DamageObjectV3 obj = new DamageObjectV3(m_unit, target, m_par, m_addParam, false, m_isSpecial ,false);
				if (BattleMathV3.isHit(m_unit, target, (short)(m_addParam.lenType), m_addParam.element, obj, m_hitRate))
				{
					obj.attackHitAction(target, 1, forceHit);
				}
				else
				{
					obj.attackMissAction(target, forceHit);
				}

			}, 8 * i));
		}
	}
	
	/**
	*	攻撃コールバック.
	*/
	public SpriteAnimePlayer.userFuncCallback hitAnimCallBack(BattleUnit target)
	{
		// ファンクションをそのまま使用.
		if (temp_hitcallBack != null) return temp_hitcallBack;
		// Without a preset callback, an animation event whose string contains attack or damage
		// applies the hit while the target is alive and not in state 6; the m_end check in
		// attackHitAction keeps repeated events from applying it twice.
		return (string str) =>
		{
			// 既に攻撃者が破壊された.
			if (target.m_state == 6) return;

			// 攻撃者が生きている.
			if (target.m_nowHP > 0)
			{
				if (str.Contains("attack") || str.Contains("damage"))
				{
					attackHitAction(target, 0);
				}
			}
		};
	}
	
	/**
	*	パルシー動作
	*/
	public void palsy_func(BattleUnit unit , BattleUnit target , bool _flg = false)
	{
		// 出力元が無効.
		if (unit == null) return;

		// 相手側が無効（レイドボスの対策）.
		if( ((BattleUnitV3)target).isRaidBoss() ) return;

		// 値は仮である.
		int rand = GameParameter.getRandum(100);

		//攻撃ヒット表示は必ず行いまずが
		//パルシーの判定がある場合のみパルシー値を変更する
		if (rand < 20 || _flg )
		{
			// Applies when the roll is below 20 or _flg forces it, and starts paralysis only when
			// none is running, so a repeat proc does not reset the current timer of 180.
			if (target.m_palsyTime == 0){
				target.m_palsy = true;
				target.m_palsyTime = 180;
				((BattleUnitV3)target).createPalsyAnim();
				BattleScene.getEffectObjManager().add( new DmageDrawObject( target,DamageObject.m_drawTexts[DamageObject.TextId.Palsy],10,20 , false , false , false ) );
			}
		}
	}
	
	/**
	 *	相手を気絶させる.
	 *	ボスには気絶が発動しないように修正します.
	 * 
	 */
	private void stun_func(BattleUnit unit , BattleUnit target)
	{
		// 相手側が無効（レイドボスの対策）.
		if( ((BattleUnitV3)target).isRaidBoss() ) return;

		// パルシーなら気絶無しで終了
		if (target.m_palsyTime > 0) return;

		// 普式式の気絶はスルーで、今まで通りの計算を行います．
		if (((MachineParameter_V3)unit.m_machine).m_unitAblity.AddStunRate > 0)
		{
			// The unit ability roll comes first; on success, StunTimeCount times 60 becomes
			// m_palsyTime and the operator stun is skipped.
			int rate = GameParameter.getRandom(100);
			if (rate < ((MachineParameter_V3)unit.m_machine).m_unitAblity.AddStunRate)
			{
				target.m_palsy = true;
				target.m_palsyTime = (short)(((MachineParameter_V3)unit.m_machine).m_unitAblity.StunTimeCount * 60);
				((BattleUnitV3)target).createPalsyAnim();
				BattleScene.getEffectObjManager().add(new DmageDrawObject(target, DamageObject.m_drawTexts[DamageObject.TextId.Stun], 10, 20, false, false, false));
				return;
			}
		}

		// Otherwise operators are tried in order against the target's anti-stun value, stopping at
		// the first successful IsStunSuccess.
		OpObject_V3[] homara = ((BattleUnitV3)unit).getOpObjects(false);
		byte anti = target.GetAntiStun();
		// 少し子変更、0~255までの範囲
		for (int i = 0; i < homara.Length; ++i) {
			OpObject_V3 obj = homara[i];
			if (!IsStunSuccess(target, obj.getStun(), obj.getStunTime(), anti)) continue;
			// 成功したら、ループを抜ける
			// 成功しない場合は次のループのためにそのまま
			break;
		}
	}

	/**
	 * 一定確率で一定回復するサブスキル効果はここ(checkExplosionに入れると順序が変更される)
	 */
	private void hitRepair_func(BattleUnit target)
	{
		// レイドボスHP回復無効.
		if( ((BattleUnitV3)target).isRaidBoss() ) return;

		// Character ability charges come first: while RepairCount is positive, one charge of
		// AddRepair is spent and operators are left untouched.
		double hitRecovery = 0.0;
		//キャラ側
		if( ((MachineParameter_V3)target.m_machine).m_unitAblity.RepairCount > 0 ){
			hitRecovery = ((MachineParameter_V3)target.m_machine).m_unitAblity.AddRepair;
			((MachineParameter_V3)target.m_machine).m_unitAblity.RepairCount--;
		}
		else{
			//オペ側(オペレータが複数所持している場合はその回復を足し込む)
			BattleUnitV3 uv3 = (BattleUnitV3)target;			
			OpObject_V3[] homara = uv3.getOpObjects( false );
			for( int i = 0 ; i < homara.Length ; i++ ){
				float repairRatio = homara[i].getHitRepair();
				// Otherwise every operator with uses left and a positive ratio adds that ratio and
				// loses one use.
				if( uv3.m_useAbilityNums[i] > 0 && repairRatio > 0f ){
					hitRecovery += repairRatio;
					uv3.m_useAbilityNums[i]--;
				}

			}
		}
		
		// Recovery is the summed ratio times max HP, the ace HP for ace units, bounded by CLAMP
		// with 0 and that max. Example: max 1000, ratio 0.1 and current 500 give 600.
		if( ((BattleUnitV3)target).m_IsAceUnit )
		{			
			//エース機の場合はエース機体からHPをいただくがエース機体のHPそのままでは早すぎるので高確率でHPが0まで万遍でやられるので
			//安静とは効果100%になるのでここでも調整を入れておく
			long recovery = (long)(hitRecovery * ((MachineParameter_V3)target.m_machine).getAceHP());
			target.m_nowHP = IRes.Math.Common.CLAMP(((MachineParameter_V3)target.m_machine).getAceHP(), 0, target.m_nowHP + recovery);
			
		}
		else
		{
			long recovery = (long)(hitRecovery * ((MachineParameter_V3)target.m_machine).getHP());

			// ひるむ効果自体はHP含む全能力値が下記のように上限に足しこまれる。
			// 一方で単位ポイント分のHPが赤まで全額減ることはない。ターン毎にHPが回復するからね。
			target.m_nowHP = IRes.Math.Common.CLAMP(((MachineParameter_V3)target.m_machine).getHP(), 0, target.m_nowHP + recovery);
		}
	}

	/**
	 * 一定確率で一定回復するサブスキル効果(キャラ)はここ(checkExplosionに入れると順序が変更される)
	 */
	private void breakRepairCharaSkill_func(BattleUnit target)
	{
		// レイドボス耐久持ち.
		if( target.isRaidBoss() ) return;
		// Tries the main, sub1, sub2 and sub3 sub-skills in that order; only the first with
		// charges left and a positive break_repair percentage fires, and its count is set to -1 so
		// later checks skip it.
		double recovery = 0.0;
		string skillName = string.Empty;
		CharacterSubSkill main = target.m_machine.main_sub_skill;
		CharacterSubSkill sub1 = target.m_machine.sub1_skill;
		CharacterSubSkill sub2 = target.m_machine.sub2_skill;
		CharacterSubSkill sub3 = target.m_machine.sub3_skill;
		int[] subSkillNum = new int[] {
			target.main_sub_skill_num,
			target.sub_skill_num_1,
			target.sub_skill_num_2,
			target.sub_skill_num_3
		};
		CharacterSubSkill[] dest = new CharacterSubSkill[] {
			main,
			sub1,
			sub2,
			sub3,
		};
		for(int i=0; i<dest.Length; ++i) {
			CharacterSubSkill sub = dest[i];
			if(null==sub || subSkillNum[i]<=0) continue;
			double tempRecovery = sub.break_repair * 0.01;
			// 補正はここまで
			if(tempRecovery<=0) continue;

			// 回復＆スキル名取得
			subSkillNum[i] = -1;
			skillName = sub.name;
			BattleScene.getEffectObjManager().add( RepairEffectObject.createObject(target ));
			recovery = tempRecovery;
			// ひとつだけしか発動しない
			break;
		}
		// Counts are written back only when a skill fired, so the stored values stay as they were
		// otherwise.
		if (0 != recovery) {
			target.main_sub_skill_num = subSkillNum[0];
			target.sub_skill_num_1 = subSkillNum[1];
			target.sub_skill_num_2 = subSkillNum[2];
			target.sub_skill_num_3 = subSkillNum[3];
		}
		
		// HP is set, not added: max HP times the fraction, so 2000 × 0.3 gives 600, and with no
		// skill fired it stays 0.
		if(((BattleUnitV3)target).m_IsAceUnit)
		{
			target.m_nowHP = (long) (((MachineParameter_V3)(target.m_machine)).getAceHP() * recovery);
		}
		else
		{
			target.m_nowHP = (long) (((MachineParameter_V3)(target.m_machine)).getHP() * recovery);
		}
		
		if( target.m_nowHP > 0 ) {
			if(((BattleUnitV3)target).m_IsAceUnit) {
				BattleScene.addGuideMessage( ((MachineParameter_V3)(target.m_machine)).m_unitAce.getName() + "が" + skillName + "を使用しました。");
			}else {
				BattleScene.addGuideMessage( ((MachineParameter_V3)(target.m_machine)).m_unit.getName() + "が" + skillName + "を使用しました。");
			}
		}
	}

	/**
	 * 一定確率で一定回復するサブスキル効果(オペ)はここ(checkExplosionに入れると順序が変更される)
	 */
	private void breakRepair_func(BattleUnit target)
	{
		// レイドボス耐久持ち.
		if( ((BattleUnitV3)target).isRaidBoss() ) return;

		double recovery = 0;
		string opName = string.Empty;
		//オペ側　//サブスキルの発動もここで擬態していこう
		BattleUnitV3 opUnit = (BattleUnitV3)target;
		OpObject_V3[] pi = opUnit.getOpObjects( false );
		// Unlike the character version, every operator with uses left and a positive
		// getBreakRepair ratio fires, the ratios add up, and each used operator's count becomes
		// -1. Example: ratios 0.3 and 0.2 restore half of max HP, and the message names the last
		// operator used.
		for( int i = 0 ; i < pi.Length ; i++ ){
			OpObject_V3 op = pi[ i ];
			if( opUnit.m_useAbilityNums[ i ] > 0 ){
				float healRatio = op.getBreakRepair();
				if( healRatio > 0 ){
					// このオペレーターの回復スキルを使用不能に
					opUnit.m_useAbilityNums[ i ] = -1;
					opName = op.getName();

					// 回復カウント
					BattleScene.getEffectObjManager().add( RepairEffectObject.createObject(target ));
					recovery += healRatio;
				}
			}
		}

		if(((BattleUnitV3)target).m_IsAceUnit)
		{
			target.m_nowHP = (long)(((MachineParameter_V3)(target.m_machine)).getAceHP() * recovery);
		}
		else
		{
			target.m_nowHP = (long)(((MachineParameter_V3)(target.m_machine)).getHP() * recovery);
		}
		
		if( target.m_nowHP > 0 ) {
			if(((BattleUnitV3)target).m_IsAceUnit) {
				BattleScene.addGuideMessage( ((MachineParameter_V3)(target.m_machine)).m_unitAce.getName() + "が" + opName + "を使用しました。");
			}else {
				BattleScene.addGuideMessage( ((MachineParameter_V3)(target.m_machine)).m_unit.getName() + "が" + opName + "を使用しました。");
			}
		}
	}
}
