/*
 * Resolves one attack from an attacking unit on a target. It computes damage, lets lucky or
 * transform effects stop a lethal hit, and applies the HP loss. It also runs repair abilities,
 * spawns popups and explosions, rolls paralysis and stun, and reports hits, misses and kills to
 * BattleScene. Once m_end is set every action returns at once, and the completed hit and miss
 * paths set it, so an instance resolves its attack only once. Animation events reach it through
 * the callback from hitAnimCallBack. Multi-hit attacks schedule extra instances from
 * mulitHitAction, each built with multi-hit off so it adds no further strikes.
 */
using System;
using System.Collections.Generic;
using IRes.Math;

public class DamageObject {
    public const string ACTION_UNAVOIDABLE = "行動不能回避";
    /// <summary>
    /// Keys into m_drawTexts for status popups.
    /// </summary>
    protected enum TextId : int {
        Miss,
        Palsy,
        Stun,
        AntiStun,
        Lucky
    }
    /// <summary>
    /// Damage multiplier; attackHitAction multiplies it by m_addParam.damagePar before the damage
    /// calculation.
    /// </summary>
    public float m_par = 1f;
    public bool m_end;
    protected BattleUnit m_unit;
    protected BattleUnit m_target;
    /// <summary>
    /// When true, the hit and miss paths schedule hitNum - 1 follow-up strikes.
    /// </summary>
    public bool m_mulitHit;
    public WeaponInterface.AddParam m_addParam;
    /// <summary>
    /// Hit chance factor handed to BattleMath.isHit for each follow-up strike.
    /// </summary>
    public float m_hitRate = 1f;
    /// <summary>
    /// Adds a star before the number in the damage popup.
    /// </summary>
    public bool m_isLuckyHit;
    /// <summary>
    /// When set, hitAnimCallBack returns this instead of building its own callback.
    /// </summary>
    public SpriteAnimePlayer.userFuncCallback temp_hitcallBack;
    public SpriteAnimePlayer.userFuncCallback temp_misscallBack;
    public bool m_isSpecial;
    public bool m_isNoDamage;
    protected static readonly Dictionary<TextId, string> m_drawTexts;

    static DamageObject() {
        Dictionary<TextId, string> drawTexts = new Dictionary<TextId, string>();
        drawTexts.Add(TextId.Miss, "MISS");
        drawTexts.Add(TextId.Palsy, "麻痺");
        drawTexts.Add(TextId.Stun, "行動不能");
        drawTexts.Add(TextId.AntiStun, ACTION_UNAVOIDABLE);
        drawTexts.Add(TextId.Lucky, "幸運");

        m_drawTexts = drawTexts;
    }

    public DamageObject() {
    }

    /// <summary>
    /// Fills attack parameters from the attacker: a null p is replaced by a new AddParam, and an
    /// element or lenType of 0 takes the mounted unit's weapon category or type. When the pilot's
    /// skill can change range, the attacker's unit is recorded on the parameters.
    /// </summary>
    public DamageObject(BattleUnit unit, BattleUnit target, float par, WeaponInterface.AddParam p, bool mulithit = true, bool isSpecial = false, bool isNoDamage = false) {
        this.m_unit = unit;
        this.m_target = target;
        this.m_par = par;
        this.m_mulitHit = mulithit;
        this.m_isSpecial = isSpecial;
        this.m_isNoDamage = isNoDamage;
        this.m_addParam = ((p != null) ? p : new WeaponInterface.AddParam());
        if (this.m_addParam.element == 0) {
            this.m_addParam.element = (byte)unit.m_machine.m_unit.getWeaponCategory();
        }
        if (this.m_addParam.lenType == 0) {
            this.m_addParam.lenType = (byte)unit.m_machine.m_unit.getWeaponType();
        }
        CharaObject charaObject = unit.m_machine.m_chara;
        if (charaObject != null && charaObject.getSkill().CanChangeRange()) {
            m_addParam.rangeChangeCharacterMountedUnit = unit.m_machine.m_unit;
        }
    }

    /// <summary>
    /// Hit with no knockback; forwards to the full overload with hitp 0.
    /// </summary>
    public void attackHitAction(BattleUnit target, int number = 0, bool forceHit = false) {
        attackHitAction(target, 0f, 0f, 0f, number, forceHit);
    }

    /// <summary>
    /// Applies a given damage value with no damage roll. With throughDef, rawDmg is used as is;
    /// otherwise BattleMath turns it into a damage pair for the target and element. With flag 1,
    /// damage is scaled by the target's explosion rate percent, e.g. 200 at 50 becomes 100. An
    /// invincible target gets a forced miss instead.
    /// </summary>
    public void attackForceHitAction(BattleUnit target, int rawDmg, byte element, bool throughDef, int flag = 0, bool isExplosion = false) {
        if (this.m_end) {
            return;
        }
        if (target.IsInvincible) {
            this.attackMissAction(target, true);
            return;
        }
        if (this.m_target.m_state == 6) {
            return;
        }
        bool isAlive = target.m_nowHP > 0;
        long[] array = throughDef ? new long[] { rawDmg, 0 } : BattleMath.getDamagePoint(target, (long)rawDmg, element, isExplosion, this.m_isSpecial);
        // A positive second entry is the figure shown and tested for lethality; otherwise the
        // first entry is.
        long num = (array[1] > 0L) ? array[1] : array[0];
        if (flag == 1) {
            int num2 = BattleScene.getExplosionRate(target.m_machine.m_unit.getWeaponType(), target.m_army);
            num = num * (long)num2 / 100L;
            array = new long[] { array[0] * (long)num2 / 100L, array[1] * (long)num2 / 100L };
        }
        // A lethal hit is cancelled by the target army's lucky skill or turned into a
        // transformation; in both cases no damage is applied.
        if (target.m_nowHP <= num) {
            if (BattleScene.isLuckySkill(target.getArmy())) {
                this.m_end = true;
                BattleScene.getEffectObjManager().add(new DmageDrawObject(target, DamageObject.m_drawTexts[DamageObject.TextId.Lucky], 10f, 20, false, false, false));
                return;
            } else if (target.CanTransform) {
                target.transformUnit();
                this.m_end = true;
                return;
            }
        }
        // A unit performing a special attack takes no damage and shows a popup instead.
        if (target.m_spAttackUnit) {
            this.m_end = true;
            BattleScene.getEffectObjManager().add(new DmageDrawObject(target, "必殺技発動中攻撃無効", 10f, 20, false, false, false));
            return;
        }
        target.unitDamage(array);
        if (num != 0L) {
            // Starts the target's damage offset sequence from its last entry and tints it.
            target.m_damageIndex = BattleUnit.damageOffsetx.Length - 1;
            target.m_damageColor = 128f;
        }
        // Pilot sub-skill revival runs first. Part break repairs run only if HP is still 0 after
        // it, and a unit it revived gets hit repair instead.
        if (target.m_nowHP == 0L) {
            breakRepairCharaSkill_func(target);
        }
        if (target.m_nowHP == 0L) {
            breakRepair_func(target);
        } else {
            hitRepair_func(target);
        }
        if (this.m_unit.m_nowHP > 0L) {
            target.checkTarget(this.m_unit);
        }
        BattleScene.damege(target, this.m_unit);
        // Explosion check only for a unit that this hit destroyed, not one that was already dead.
        if (isAlive) {
            checkExplosion(target);
        }
        DmageDrawObject dmageDrawObject = new DmageDrawObject(target, num.ToString(), 10f, 0, false, false, false);
        BattleScene.getEffectObjManager().add(dmageDrawObject);
        if (num > 0 && element == 1) {
            this.palsy_func(this.m_unit, target);
        }
        if (num > 0) {
            stun_func(this.m_unit, target);
        }
        // Kill: remember the breaker when the target's m_hitFlag is set, and report the break
        // unless the target's army is 2.
        if (target.m_nowHP <= 0L) {
            if (target.m_hitFlag) {
                target.m_thisBreakUnit = this.m_unit;
            }
            if (target.m_army != 2) {
                BattleScene.breakUnit(this.m_unit, target);
            }
        } else {
            BattleScene.attackHit(this.m_unit, target);
        }
        this.m_end = true;
    }

    /// <summary>
    /// Main hit path, used by animation callbacks and follow-up strikes. Damage comes from
    /// BattleMath using m_par × damagePar, the range type, the element and the hit number. A target
    /// in state 6 ends the attack unless forceHit is set and the attacker is alive. A surviving
    /// target is pushed along the unit vector from (x, y) to its position when hitp is above 0.
    /// Follow-up strikes are scheduled before m_end is set.
    /// </summary>
    public void attackHitAction(BattleUnit target, float hitp, float x, float y, int number, bool forceHit = false) {
        if (this.m_end) {
            return;
        }
        if (target.IsInvincible) {
            this.attackMissAction(target, false);
            return;
        }
        bool flag = target.m_nowHP > 0;
        if (!forceHit || this.m_unit.m_nowHP <= 0) {
            if (target.m_state == 6) {
                this.m_end = true;
                return;
            }
        }
        bool flag2 = false;
        bool isAbsorption = false;
        int num = 0;
        int elemental = 0;
        int style = 0;
        int snipeCriticalRate = 0;
        // The first out flag selects the larger popup (size 12 instead of 10) and is passed on to
        // the popup object.
        long[] array = BattleMath.getDamagePoint(this.m_unit, target, this.m_par * this.m_addParam.damagePar, (short)this.m_addParam.lenType, this.m_addParam.element, number, out flag2, out elemental, out num, out style, out snipeCriticalRate, out isAbsorption, this.m_isSpecial);
        long num2 = (array[1] > 0L) ? array[1] : array[0];
        if (target.m_nowHP <= num2) {
            if (BattleScene.isLuckySkill(target.m_army)) {
                this.m_end = true;
                BattleScene.getEffectObjManager().add(new DmageDrawObject(target, DamageObject.m_drawTexts[DamageObject.TextId.Lucky], 10f, 20, false, false, false));
                return;
            } else {
                if (target.CanTransform) {
                    target.transformUnit();
                    this.m_end = true;
                    return;
                }
            }
        }
        if (target.m_spAttackUnit) {
            this.m_end = true;
            BattleScene.getEffectObjManager().add(new DmageDrawObject(target, "必殺技発動中攻撃無効", 10f, 20, false, false, false));
            return;
        }
        target.unitDamage(array);
        if (num2 != 0L) {
            target.m_damageIndex = BattleUnit.damageOffsetx.Length - 1;
            target.m_damageColor = 128f;
        }
        if (target.m_nowHP == 0L) {
            breakRepairCharaSkill_func(target);
        }
        if (target.m_nowHP == 0L) {
            breakRepair_func(target);
        } else {
            hitRepair_func(target);
        }
        if (this.m_unit.m_nowHP > 0L) {
            target.checkTarget(this.m_unit);
        }
        BattleScene.damege(target, this.m_unit);
        if (flag) {
            checkExplosion(target);
        }
        string arg = (this.m_isLuckyHit ? "★" : string.Empty) + num2.ToString();
        DmageDrawObject value = null;
        float size = (float)(flag2 ? 12 : 10);
        value = new DmageDrawObject(target, arg, size, 0, flag2, this.m_isSpecial, false);
        BattleScene.getEffectObjManager().add(value);
        if (num2 > 0 && this.m_addParam.element == 1) {
            this.palsy_func(this.m_unit, target);
        }
        if (num2 > 0) {
            stun_func(this.m_unit, target);
        }
        if (target.m_nowHP <= 0L) {
            if (target.m_hitFlag) {
                target.m_thisBreakUnit = this.m_unit;
            }
            if (target.m_army != 2) {
                BattleScene.breakUnit(this.m_unit, target);
            }
        } else {
            BattleScene.attackHit(this.m_unit, target);
            if (hitp > 0f) {
                target.addMoveHitPower(hitp, Vector2.normal(target.m_pos - new Vector2(x, y)));
            }
        }
        this.mulitHitAction(target, forceHit);
        this.m_end = true;
    }

    /// <summary>
    /// Records a miss. Unless forceHit is set, a dead attacker or a target in state 6 just ends the
    /// attack. Otherwise it shows MISS, turns the target toward the attacker and still schedules
    /// follow-up strikes, each with its own hit roll.
    /// </summary>
    public void attackMissAction(BattleUnit target, bool forceHit = false) {
        if (this.m_end) {
            return;
        }
        if (!forceHit) {
            if (this.m_unit.m_nowHP <= 0 || target.m_state == 6) {
                this.m_end = true;
                return;
            }
        }
        BattleScene.attackMiss(this.m_unit, target);
        BattleScene.abs(target, this.m_unit);
        this.m_end = true;
        BattleScene.addBattleObject(new DmageDrawObject(target, DamageObject.m_drawTexts[DamageObject.TextId.Miss], 10f, 0, false, false, false));
        target.checkTarget(this.m_unit);
        this.mulitHitAction(target, forceHit);
    }

    /// <summary>
    /// Schedules strikes 2 to hitNum, the i-th after a wait of 8 × i, e.g. hitNum 3 gives waits of
    /// 8 and 16; with hitNum 1 or less none are scheduled. Each strike builds a fresh DamageObject
    /// with multi-hit off, rolls BattleMath.isHit with m_hitRate, then hits as number 1 or misses.
    /// </summary>
    public void mulitHitAction(BattleUnit target, bool forceHit = false) {
        if (!this.m_mulitHit) {
            return;
        }
        for (int i = 1; i < this.m_addParam.hitNum; i++) {
            BattleScene.addBattleObject(WaitCallBackObject.createObject(delegate {
                DamageObject dobj = new DamageObject(this.m_unit, target, this.m_par, this.m_addParam, false, this.m_isSpecial, false);
                if (BattleMath.isHit(this.m_unit, target, (short)this.m_addParam.lenType, this.m_addParam.element, dobj, this.m_hitRate)) {
                    dobj.attackHitAction(target, 1, forceHit);
                    return;
                }
                dobj.attackMissAction(target, forceHit);
            }, 8 * i));
        }
    }

    /// <summary>
    /// Returns temp_hitcallBack when set. Otherwise it returns a callback that applies the hit on
    /// any animation event whose name contains attack or damage, skipping targets in state 6 or
    /// with no HP left.
    /// </summary>
    public SpriteAnimePlayer.userFuncCallback hitAnimCallBack(BattleUnit target) {
        if (this.temp_hitcallBack != null) {
            return this.temp_hitcallBack;
        }
        return delegate(string str) {
            if (target.m_state == 6) {
                return;
            }
            if (target.m_nowHP <= 0L) {
                return;
            }
            if (str.Contains("attack") || str.Contains("damage")) {
                this.attackHitAction(target, 0, false);
            }
        };
    }

    /// <summary>
    /// Raid bosses are immune. For other targets whose m_palsyTime is 0, a getRandum(100) roll
    /// below 20 paralyses the target with m_palsyTime 180, plays the paralysis animation and shows
    /// a popup.
    /// </summary>
    private void palsy_func(BattleUnit unit, BattleUnit target) {
        unit.GetType();
        if (target.isRaidBoss()) {
            return;
        }
        if (GameParameter.getRandum(100) < 20 && target.m_palsyTime == 0) {
            target.m_palsy = true;
            target.m_palsyTime = 180;
            target.createPalsyAnim();
            BattleScene.getEffectObjManager().add(new DmageDrawObject(target, DamageObject.m_drawTexts[DamageObject.TextId.Palsy], 10f, 20, false, false, false));
        }
    }

    /// <summary>
    /// Tries the attacker's parts in order, and the first part whose stun roll passes decides the
    /// outcome, applied or avoided; the rest are skipped. There is no stun on raid bosses or on a
    /// target whose m_palsyTime is above 0.
    /// </summary>
    private void stun_func(BattleUnit unit, BattleUnit target) {
        if (target.isRaidBoss() || target.m_palsyTime > 0)
            return;

        var opObjs = unit.getOpObjects(false);
        byte antiStun = target.GetAntiStun();

        foreach(var obj in opObjs) {
            if(IsStunSuccess(target, obj.getStun(), obj.getStunTime(), antiStun)) {
                break;
            }
        }
    }

    /// <summary>
    /// Returns false only when the stun roll fails, so stun_func moves on to the next part.
    /// Otherwise the target either avoids the stun, shown by a popup, or is paralysed for stunTime
    /// × 60, e.g. 3 gives 180.
    /// </summary>
    protected bool IsStunSuccess(BattleUnit target, byte stun, byte stunTime, byte antiStun) {
        if (!GameParameter.IsPercentFor_100_Of_X(stun)) {
            return false;
        }
        if (!IsAvoidance(target, antiStun)) {
            target.m_palsy = true;
            target.m_palsyTime = (short)(stunTime * 60);

            target.createPalsyAnim();
            BattleScene.getEffectObjManager().add(new DmageDrawObject(target, m_drawTexts[TextId.Stun], 10f, 20, false, false, false));
        } else {
            BattleScene.getEffectObjManager().add(new DmageDrawObject(target, m_drawTexts[TextId.AntiStun], 10f, 20, false, false, false));
        }
        return true;
    }

    /// <summary>
    /// Rolls antiStun as a percentage. If that fails while skill 0 is active and the unit is in the
    /// skill combination, a second roll uses the pilot's anti_pressure, or 0 when there is no
    /// pilot.
    /// </summary>
    public static bool IsAvoidance(BattleUnit unit, byte antiStun) {
        bool isAvoidance = GameParameter.IsPercentFor_100_Of_X(antiStun);
        if (!isAvoidance && BattleScene.isSkill(0) && BattleScene.IsSkillCombination(unit.m_id)) {
            CharaObject parent = unit.m_machine.m_chara;
            byte value = parent != null ? parent.getSkill().anti_pressure : (byte)0;
            isAvoidance = GameParameter.IsPercentFor_100_Of_X(value);
        }
        return isAvoidance;
    }

    /// <summary>
    /// m_useAbilityNums runs parallel to the op objects. Each part with uses left and a positive
    /// hit repair adds its fraction and spends one use, and the sum times max HP is healed through
    /// CLAMP. E.g. two parts at 0.1 with 1000 max HP heal 200.
    /// </summary>
    private void hitRepair_func(BattleUnit target) {
        if (target.isRaidBoss()) {
            return;
        }
        double num = 0.0;
        OpObject[] opObjects = target.getOpObjects(false);
        for (int i = 0; i < opObjects.Length; i++) {
            float num2 = opObjects[i].getHitRepair();
            if (target.m_useAbilityNums[i] > 0 && num2 > 0f) {
                num += num2;
                target.m_useAbilityNums[i]--;
            }
        }
        long num3 = (long)(num * (double)target.m_machine.getHP());
        target.m_nowHP = IRes.Math.Common.CLAMP<long>(target.m_machine.getHP(), 0L, target.m_nowHP + num3);
    }

    /// <summary>
    /// Checks the main, sub1, sub2 and sub3 skills in that order and uses only the first one with
    /// uses left and a positive break_repair, taken as a percentage: 30 with 1000 max HP revives at
    /// 300. The used skill's count becomes -1 so it cannot fire again. HP is always set to max HP ×
    /// fraction, so with no usable skill it stays 0; the counts are written back only when a skill
    /// fired.
    /// </summary>
    private void breakRepairCharaSkill_func(BattleUnit target) {
        if (target.isRaidBoss()) {
            return;
        }
        double num = 0.0;
        string text = string.Empty;
        var skillList = new CharacterSubSkill[] {
            target.m_machine.main_sub_skill, target.m_machine.sub1_skill, target.m_machine.sub2_skill, target.m_machine.sub3_skill
        };
        var useSubSkillNums = new int[] {
            target.main_sub_skill_num, target.sub_skill_num_1, target.sub_skill_num_2, target.sub_skill_num_3
        };
        for (int i = 0; i < skillList.Length; i++) {
            CharacterSubSkill characterSubSkill = skillList[i];
            if (characterSubSkill != null && useSubSkillNums[i] > 0) {
                double num2 = (double)characterSubSkill.break_repair * 0.01;
                if (num2 > 0.0) {
                    useSubSkillNums[i] = -1;
                    text = characterSubSkill.name;
                    BattleScene.getEffectObjManager().add(RepairEffectObject.createObject(target));
                    num = num2;
                    break;
                }
            }
        }
        if (num != 0.0) {
            target.main_sub_skill_num = useSubSkillNums[0];
            target.sub_skill_num_1 = useSubSkillNums[1];
            target.sub_skill_num_2 = useSubSkillNums[2];
            target.sub_skill_num_3 = useSubSkillNums[3];
        }
        target.m_nowHP = (long)((double)target.m_machine.getHP() * num);
        if (target.m_nowHP > 0L) {
            BattleScene.addGuideMessage(target.m_machine.m_unit.getName() + "が" + text + "を使用しました。");
        }
    }

    /// <summary>
    /// Unlike the sub-skill version, every part with uses left and a positive break repair fires
    /// and their fractions add up. Each one is marked -1, and the message names the last part that
    /// fired.
    /// </summary>
    private void breakRepair_func(BattleUnit target) {
        if (target.isRaidBoss()) {
            return;
        }
        double num = 0.0;
        string text = string.Empty;
        OpObject[] opObjects = target.getOpObjects(false);
        for (int i = 0; i < opObjects.Length; i++) {
            OpObject opObject = opObjects[i];
            if (target.m_useAbilityNums[i] > 0) {
                float num2 = opObject.getBreakRepair();
                if (num2 > 0f) {
                    target.m_useAbilityNums[i] = -1;
                    text = opObject.getName();
                    BattleScene.getEffectObjManager().add(RepairEffectObject.createObject(target));
                    num += num2;
                }
            }
        }
        target.m_nowHP = (long)((double)target.m_machine.getHP() * num);
        if (target.m_nowHP > 0L) {
            BattleScene.addGuideMessage(target.m_machine.m_unit.getName() + "が" + text + "を使用しました。");
        }
    }

    /// <summary>
    /// Only for a destroyed target: a getRandom(100) roll below the part's explosion percentage
    /// spawns an explosion with that part's range, count, hit and damage values, added only when
    /// creation returns an object.
    /// </summary>
    protected void checkExplosion(BattleUnit target) {
        if (target.m_nowHP > 0L) {
            return;
        }
        OpObject part = target.m_machine.m_part;
        int explosionPar = part.getExplosionPar();
        if (explosionPar > 0 && GameParameter.getRandom(100) < explosionPar) {
            var expObj = ExplosionObject.createObject(
                target, part.getExplosionRange(),
                part.getExplosionCount(),
                part.getExplosionHit(),
                part.getExplosionDamage(),
                0);
            if (expObj != null) {
                BattleScene.addBattleObject(expObj);
            }
        }
    }
}
