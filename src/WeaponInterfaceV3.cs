/*
 * Drives one weapon of a battle unit: init binds it to the unit, its machine and its animation
 * data. attack and update then advance the weapon's animation timer by the unit's attack speed. In
 * automatic mode the timer always runs. In manual mode a per-weapon trigger status shared in
 * BattleSceneV3Main moves between RELOAD, READY and FIRE and reacts to TRIGGER_ON, and the timer
 * stops while the status is READY. When the animation yields shots and the target can be hit, a
 * fire sound plays and attackAdd creates the attack objects.
 */
using IRes;
using IRes.Math;

/// <summary>
/// 武器パーツを保持するクラス( V3 )
/// </summary>
public class WeaponInterfaceV3 : WeaponInterface
{
	/// <summary>自分を持ってるユニット</summary>
	public BattleUnitV3 UnitV3 { get; set; }

	/// <summary>自分を持ってる機体</summary>
	public MachineParameter_V3 MachineV3 { get; set; }

	public void init(BattleUnitV3 unit, BattleAnimetionData data, WeaponInterface.AddParam param)
	{
		// m_unit and UnitV3 hold the same unit, so base-class code and V3 code see one owner.
		this.m_unit = this.UnitV3 = unit;

		this.m_data = data;

		this.MachineV3 = (MachineParameter_V3)unit.m_machine;
		this.m_ferstAnimeNumber = FerstAttackAnimeDB.getAnimeID(this.MachineV3.m_unit.getID(), this.MachineV3.m_chara.getID());
		this.m_addParam = param;
		// The hit count from the animation data overrides whatever the caller put in param.
		this.m_addParam.hitNum = data.param.hit_num;
	}

	/// <summary>武器を攻撃状態にする(メインスレッド)</summary>
	public int attack(ObjectManager manager, bool isManual, int wep_no)
	{
		if (m_data == null)
			return 0;

		// For weapons with an active flag other than SP_ATTACK, the animation is reset whenever
		// the army-0 skill state flips, so it restarts in step with that state.
		if (m_data.param.active_flag != 0
			 && m_data.param.active_flag != BattleAnimetionData.Parameter.ActiveFlag.SP_ATTACK) {
			//true の場合は究極スキルかもしれない
			var flag = m_unit.getArmy() == 0
				&& BattleScene.isSkill(0);

			if (m_preSkillState != flag) {
				m_preSkillState = flag;
				m_data.reset(true);
			}
		}

		if (!this.IsEnabled)
			return 0;

		BattleUnit target = UnitV3.getTarget();
		if (target == null)
			return 0;

		//機体のフレームをチェック
		if (!this.isRequestUpdate())
			return 0;

		//マニュアル操作の場合は直前に射撃トリガーを引けば、
		//直前に発射アニメーションを開始する
		if (isManual) {
			//リロード時間がNS(アニメーションリセット)のフレームを切ったら、レディ状態にする
			if (m_data.m_time >= m_data.param.frame[0] - UnitV3.getAttackSpeed()
			 && m_data.m_time < m_data.param.frame[0]
			 && BattleSceneV3Main.WeaponTriggerStatus[wep_no] == BattleSceneV3Main.WEAPONTRIGGERSTATUS.RELOAD) {

				// Example: frame[0] of 60 and an attack speed of 5 make times 55 to 59 the window
				// in which a reloading weapon becomes ready.
				BattleSceneV3Main.WeaponTriggerStatus[wep_no] = BattleSceneV3Main.WEAPONTRIGGERSTATUS.READY;
			}


			if (BattleSceneV3Main.WeaponTriggerStatus[wep_no] == BattleSceneV3Main.WEAPONTRIGGERSTATUS.TRIGGER_ON) {
				// A pulled trigger becomes FIRE, so the timer runs again below.
				BattleSceneV3Main.WeaponTriggerStatus[wep_no] = BattleSceneV3Main.WEAPONTRIGGERSTATUS.FIRE;

			}

			//レディ状態でなければ
			if (BattleSceneV3Main.WeaponTriggerStatus[wep_no] != BattleSceneV3Main.WEAPONTRIGGERSTATUS.READY) {

				// While ready, time does not advance in manual mode, so the weapon waits for
				// the trigger instead of firing by itself.
				m_data.update(UnitV3.getAttackSpeed());
			}

			//発射数が完了してたら、ニュートラル状態に戻す
			if (m_data.m_oneLoopEnd && BattleSceneV3Main.WeaponTriggerStatus[wep_no] == BattleSceneV3Main.WEAPONTRIGGERSTATUS.FIRE) {
				// Once the loop of shots ends, the weapon goes back to reloading.
				BattleSceneV3Main.WeaponTriggerStatus[wep_no] = BattleSceneV3Main.WEAPONTRIGGERSTATUS.RELOAD;
			}

		}
		else {
			m_data.update(UnitV3.getAttackSpeed());
		}

		// No shots this frame means nothing to fire; the invalid-weapon check only runs when there
		// are shots.
		if (m_data.attackNum() > 0) {
			//使用不能武器
			if (checkInvalidWeapon(target)) {
				return 0;
			}
		}
		else {
			return 0;
		}

		//ここから玉の発射処理
		IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(m_data.param.fire_se), 0);

		// Sticky: once a finished loop sets the flag, later frames do not clear it here.
		this.m_nextFlag |= m_data.m_oneLoopEnd;

		// 攻撃オブジェクトの追加
		return this.attackAdd(manager, target);
	}

	/// <summary>
	/// Advances the timer and records loop ends, but creates no attack objects.
	/// </summary>
	public override void update()
	{
		if (this.m_data != null) {
			this.m_data.update(UnitV3.getAttackSpeed());
			this.m_nextFlag |= this.m_data.m_oneLoopEnd;
		}
	}

	//使用不能チェック
	public bool checkInvalidWeapon(BattleUnit target)
	{
		// When this is true, attack returns 0 and no shot objects are made.
		if (((BattleUnitV3)target).isInvalidWeapon(UnitV3)) {
			//ダメージのデータだがダメージ無のフラグを立てるのでこの場合は平気
			BattleScene.addBattleObject(new DmageDrawObject(m_unit, "覚醒兵器無効", 11f, 0, false, false, false));
			return true;
		}

		return false;
	}

	public static float unitToUnitLength(BattleUnit u1, BattleUnit u2)
	{
		var unit_1 = (BattleUnitV3)u1;
		var unit_2 = (BattleUnitV3)u2;
		// Gap between the units' edges: centre distance minus both sizes. Example: centres 10
		// apart with sizes 3 and 2 give 5; overlapping units give a negative value.
		return Vector2.lenght(unit_1.m_pos - unit_2.m_pos) - (unit_1.getSize() + unit_2.getSize());
	}

}
