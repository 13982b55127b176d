/*
 * Builds battle units over the small master that BattleTestData writes, then checks hit chance,
 * damage, melee range, the enemy AI's target choice, drone creation, the V3 ace and manual weapon,
 * and the continue offer. The constructor resets the engine and master data, makes the V2 unit
 * manager and a normal battle with two continues; Dispose pops the battle held at the end and
 * tears the data down. V3 tests make their own UnitManagerV3 and place units through addV3. The
 * master lists, skill lists and trigger statuses these tests touch are static, so each test puts
 * back what it changes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xunit;
using static PrilaLio.GameConnectProt;

namespace Game.Tests.Battle
{
    /// <summary>
    /// The rules under a battle, on units of the small master: hit chance, damage, the melee
    /// weapon's range, the AI's choice of target, the V3 ace and manual weapon, and the offer of a
    /// continue.
    /// </summary>
    public class BattleRulesTests : IDisposable
    {
        /// <summary>
        /// V2 unit manager that add() fills; xUnit makes a new class instance per test, so it
        /// starts empty each time.
        /// </summary>
        private readonly UnitManager m_units = new UnitManager();
        /// <summary>
        /// Reassigned by the continue test, so Dispose pops whichever battle was made last.
        /// </summary>
        private BattleScene m_battle;

        public BattleRulesTests()
        {
            // Must run first: it resets the engine and puts WEAK_UNIT and STRONG_UNIT into the
            // unit master that add() reads.
            BattleTestData.Setup();
            m_units.initialize(new ObjectManager());
            m_battle = battle(BattleScene.NextParam.BATTLE_STAGE_TYPE.Normal_Stage, 2);
        }

        public void Dispose()
        {
            // also clears the scene the skill and terrain rules read
            m_battle.popFunc();
            BattleTestData.Teardown();
        }

        private static BattleScene battle(BattleScene.NextParam.BATTLE_STAGE_TYPE type, short continues)
        {
            // The stage's continue_limit_num carries the continue count that createContinue later
            // checks.
            BattleScene.NextParam param = new BattleScene.NextParam();
            param.type = type;
            param.m_stage = BattleTestData.stage(continues);
            return new BattleScene(MenuScene.m_instance, param);
        }

        private BattleUnit add(long unitId, int id, byte army, float x, float y)
        {
            // Adds a normal machine of the given unit id; the returned unit is the last entry of
            // that army's list, taken as the one just added.
            m_units.addUnit(MachineParameter.createObjectNormal(unitId, 1, false, 0, 1, 0, 0, 0, 0), id, army, x, y);
            List<BattleUnit> list = m_units.getArrys(army);
            return list[list.Count - 1];
        }

        // base 90, half the difference of hit and response, times par; clamped to 5..100
        [Theory]
        [InlineData(50, 50, 1f, 90)]
        [InlineData(70, 50, 1f, 100)]
        [InlineData(30, 50, 1f, 80)]
        [InlineData(50, 50, 0.5f, 45)]
        [InlineData(0, 300, 1f, 5)]
        public void HitChanceFollowsHitAgainstResponse(int hit, int abs, float par, int expected)
        {
            BattleUnit a = add(BattleTestData.WEAK_UNIT, 1, 0, 100, 100);
            BattleUnit b = add(BattleTestData.WEAK_UNIT, 1, 1, 200, 100);

            // Traced: hit 30 against 50 gives 90 + (30 − 50)/2 = 80; hit 0 against 300 gives 90 −
            // 150 = −60, clamped up to 5; 50 against 50 at par 0.5 gives 45.
            Assert.Equal(expected, BattleMath.getHitRate(a, b, par, 0, 2, hit, abs));
        }

        [Fact]
        public void DamageGrowsWithPowerShrinksWithDefenceAndNeverFallsBelowOne()
        {
            BattleUnit weak = add(BattleTestData.WEAK_UNIT, 1, 0, 100, 100);
            BattleUnit strong = add(BattleTestData.STRONG_UNIT, 1, 1, 200, 100);
            bool critical;
            int elemental, num, style, criticalRate;
            bool absorbed;

            // The out values are overwritten by each call, so the critical flag checked below is
            // the special attack's.
            long byStrong = BattleMath.getDamagePoint(strong, weak, 1f, 0, 2, 0, out critical, out elemental, out num, out style, out criticalRate, out absorbed, false)[0];
            long byWeak = BattleMath.getDamagePoint(weak, strong, 1f, 0, 2, 0, out critical, out elemental, out num, out style, out criticalRate, out absorbed, false)[0];
            long special = BattleMath.getDamagePoint(weak, strong, 1f, 0, 2, 0, out critical, out elemental, out num, out style, out criticalRate, out absorbed, true)[0];

            // 900²/(900+40) and 60²/(60+400), each within the ±10% spread, a critical ×1.3; a
            // special attack is always critical
            Assert.InRange(byStrong, 775, 1232);
            // 60²/460 ≈ 7.8; the ±10% spread and a possible ×1.3 critical keep it between 7 and
            // 11.
            Assert.InRange(byWeak, 7, 11);
            // Always critical: 7.8 × 1.3 ≈ 10.2, and ±10% keeps it within 9 to 11.
            Assert.InRange(special, 9, 11);
            Assert.True(critical);
            // The five-argument overload takes no defender unit; the test expects the floor of 1
            // from it.
            Assert.Equal(1L, BattleMath.getDamagePoint(strong, 1, 2, false, false)[0]);
        }

        [Fact]
        public void MeleeRangeIsMeasuredBetweenTheUnitsEdges()
        {
            BattleUnit a = add(BattleTestData.WEAK_UNIT, 1, 0, 100, 100);
            BattleUnit b = add(BattleTestData.WEAK_UNIT, 1, 1, 200, 100);

            // 40 pixels is the length column of MELEE_ATTACK in the table Setup writes.
            Assert.Equal(40f, a.getWeaponAttackArea(a.m_weapon));
            // Centres are 100 pixels apart; both units' sizes come off that.
            Assert.Equal(100f - a.getSize() - b.getSize(), BattleMath.getUnitToUnitRange(a, b));
            b.m_pos.x = 101;
            // Centres 1 pixel apart overlap the sizes, and the range is expected to stop at 0
            // rather than go negative.
            Assert.Equal(0f, BattleMath.getUnitToUnitRange(a, b));
        }

        /// <summary>
        /// The enemy combo of a battle script: a key that no rule reads is passed over and the
        /// keys after it still count.
        /// </summary>
        [Fact]
        public async Task AnEnemyComboReadsPastAKeyItDoesNotKnow()
        {
            // Key and value alternate; time and skill_id come after the first key.
            List<string> param = new List<string> { "rate", "50", "time", "30", "skill_id", "7" };
            BattleScene.EnemySkillCombination combo = null;
            // Parsing runs on a pool thread so a parse that never returns fails the test after
            // five seconds instead of hanging it.
            Task run = Task.Run(() => combo = BattleScene.EnemySkillCombination.createObject(param));

            // WhenAny returns whichever task ends first; only the parse task means it finished in
            // time.
            Assert.Same(run, await Task.WhenAny(run, Task.Delay(5000)));
            Assert.Equal(30, combo.time);
            Assert.Equal(new short[] { 7 }, combo.skill_id);
        }

        /// <summary>
        /// A drone's bullet whose animation has an attack key on its first frame: the key rolls
        /// its hit on the target, or fires its beam, while the drone is made.
        /// </summary>
        [Theory]
        [InlineData(typeof(FunnelObject))]
        [InlineData(typeof(FunnelObjectV3))]
        [InlineData(typeof(BeamFunnelObject))]
        [InlineData(typeof(BeamFunnelObjectV3))]
        public void ADroneBulletWithAKeyOnItsFirstFrameIsMade(Type drone)
        {
            // V3 drones need BattleUnitV3 owners from addV3, since the V3 beam weapon casts its
            // owner; V2 drones use add() on m_units.
            bool v3 = drone.Name.EndsWith("V3");
            UnitManagerV3 units = new UnitManagerV3();
            units.initialize(new ObjectManager());
            BattleUnit a = v3 ? addV3(units, 1, 0, 10) : add(BattleTestData.WEAK_UNIT, 1, 0, 100, 100);
            BattleUnit b = v3 ? addV3(units, 11, 1, 11) : add(BattleTestData.WEAK_UNIT, 1, 1, 200, 100);
            BattleAnimetionData data = new BattleAnimetionData();
            data.m_bulletAnim = new SpriteAnimeObject();
            data.m_bulletAnim.m_player = new SpriteAnimePlayer();
            // Stop loop, one loop, with the event "attack" at time 0, so the key falls on the
            // first frame.
            data.m_bulletAnim.m_player.LoadFromBuffer(Game.Tests.IRes.SpriteAnimePlayerTests.Animation(SpriteAnimetion.O_SEQ_LOOPTYPE_STOP, 1, 0, 0f, "attack"));

            ObjectManager objects = new ObjectManager();
            SpriteAnimetion.OSpriteInfo info = new SpriteAnimetion.OSpriteInfo();
            WeaponInterface.AddParam p = new WeaponInterface.AddParam();

            if (drone == typeof(FunnelObject)) Assert.NotNull(FunnelObject.createObject(objects, a, b, data, info, 1f, 0, p));
            if (drone == typeof(FunnelObjectV3)) Assert.NotNull(FunnelObjectV3.createObject(objects, a, b, data, info, 1f, 0, p));
            // Beam drones are made from a weapon built on the animation data and the owner.
            if (drone == typeof(BeamFunnelObject)) Assert.NotNull(BeamFunnelObject.createObject(BeamFunnelWeapon.createObject(data, a, p, false), b, info, objects, 1f, 0, 0));
            if (drone == typeof(BeamFunnelObjectV3)) Assert.NotNull(BeamFunnelObjectV3.createObject(BeamFunnelWeaponV3.createObject(data, (BattleUnitV3)a, p, false), b, info, objects, 1f, 0, 0));
        }

        [Fact]
        public void EnemyAiTargetsTheNearestLivingUnit()
        {
            // All four stand on x 360; from the enemy at y 100 the others lie 100, 300 and 600
            // away.
            BattleUnit enemy = add(BattleTestData.WEAK_UNIT, 1, 1, 360, 100);
            BattleUnit far = add(BattleTestData.WEAK_UNIT, 1, 0, 360, 700);
            BattleUnit near = add(BattleTestData.WEAK_UNIT, 2, 0, 360, 400);
            BattleUnit nearest = add(BattleTestData.WEAK_UNIT, 3, 0, 360, 200);
            // The closest unit is dead, so the first choice must skip it.
            nearest.m_nowHP = 0;

            enemy.m_ai.updateTarget();

            Assert.Same(near, enemy.getTarget());
            // a target that dies is dropped; the next update takes the nearest one left
            near.m_nowHP = 0;
            // The first update after the target dies only drops it; the next update chooses again.
            enemy.m_ai.updateTarget();
            Assert.Null(enemy.getTarget());
            enemy.m_ai.updateTarget();
            Assert.Same(far, enemy.getTarget());
        }

        private static BattleUnitV3 addV3(UnitManagerV3 units, int id, byte army, byte x)
        {
            // The placement path needs BattleData_V3.Instance; the first call makes one with an
            // empty placement list and later calls reuse it.
            if (BattleData_V3.Instance == null)
            {
                new UnityEngine.GameObject("BattleData_V3").AddComponent<BattleData_V3>().battle_base_params = new v3_battle_base_param[0];
            }
            // The position id is the unit id as text; y is fixed at 10.
            units.addUnit(TutorialBattleScene.createPlacement("30", id.ToString(), BattleTestData.WEAK_UNIT, x, 10), army, 0, 0);
            List<BattleUnit> list = units.getArrys(army);
            return (BattleUnitV3)list[list.Count - 1];
        }

        [Fact]
        public void TheAceIsFoundWhenItJoinsAfterTheFirstLookUp()
        {
            UnitManagerV3 units = new UnitManagerV3();
            units.initialize(new ObjectManager());
            addV3(units, 1, 0, 10);
            // With one unit present, the ace lookup gives index 0.
            Assert.Equal(0, units.GetAceUnitAllArrayIndexforV3());

            // the leader's ace (its id the ace's) comes in later
            BattleUnitV3 ace = addV3(units, 2, 0, 13);
            // Giving the later unit the ace's id means the second lookup must find it, not repeat
            // the first answer.
            ace.m_id = (short)units.GetAceUnitmIndexforV3();

            Assert.Same(ace, units.m_allUnit[units.GetAceUnitAllArrayIndexforV3()]);
        }

        [Fact]
        public void AManualWeaponIsReadyAgainAfterItsReload()
        {
            UnitManagerV3 units = new UnitManagerV3();
            ObjectManager objects = new ObjectManager();
            units.initialize(objects);
            BattleUnitV3 unit = addV3(units, 1, 0, 10);
            unit.m_target = addV3(units, 11, 1, 11);
            // The trigger status is a static array; slot 0 is this unit's manual weapon.
            BattleSceneV3Main.WeaponTriggerStatus[0] = BattleSceneV3Main.WEAPONTRIGGERSTATUS.TRIGGER_ON;

            // the lunge at frame 20 fires, then the reload runs to the next one
            for (int frame = 0; frame < 60 && BattleSceneV3Main.WeaponTriggerStatus[0] != BattleSceneV3Main.WEAPONTRIGGERSTATUS.READY; frame++)
            {
                ((WeaponInterfaceV3)unit.m_weapon).attack(objects, true, 0);
            }
            // The status is read before it is reset to NONE, so a failed assert leaves no trigger
            // on for later tests.
            BattleSceneV3Main.WEAPONTRIGGERSTATUS status = BattleSceneV3Main.WeaponTriggerStatus[0];
            BattleSceneV3Main.WeaponTriggerStatus[0] = BattleSceneV3Main.WEAPONTRIGGERSTATUS.NONE;

            Assert.Equal(BattleSceneV3Main.WEAPONTRIGGERSTATUS.READY, status);
        }

        [Fact]
        public void AnAcesLeaderBonusesTakeThePowerOfTheirOwnRange()
        {
            DataBaseAceChara.AceCharaInfo info = new DataBaseAceChara.AceCharaInfo();
            info.m_id = 1;
            info.m_short_power = 100;
            info.m_middle_power = 200;
            info.m_long_power = 300;
            // The second argument is passed as null here.
            AceCharaObject ace = AceCharaObject.createObject(info, null);
            CharacterSkill skill = new CharacterSkill();
            skill.all_leader_normal = 10;
            // m_skill is private, so the leader skill is set through reflection.
            typeof(AceCharaObject).GetField("m_skill", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(ace, skill);
            MachineParameter_V3 owner = new MachineParameter_V3();
            owner.m_IsAceUnit = true;
            owner.m_charaAce = ace;

            // The owner is marked as an ace unit so its ace's leader skill is read.
            CharacterSkill enabled = CharacterSkillV3.getEnableSkill(null, owner, false, new CharacterSkill.ForceInfo());

            // 10% of each range's power
            Assert.Equal(new[] { 10, 20, 30 }, new int[] { enabled.add_sl_power, enabled.add_ml_power, enabled.add_ll_power });
        }

        [Theory]
        [InlineData(BattleScene.NextParam.BATTLE_STAGE_TYPE.Normal_Stage, 2, true)]
        [InlineData(BattleScene.NextParam.BATTLE_STAGE_TYPE.Normal_Stage, 0, false)]
        [InlineData(BattleScene.NextParam.BATTLE_STAGE_TYPE.Raid_Boss, 2, false)]
        public void AContinueIsOfferedWhileSomeAreLeftOutsideRaids(BattleScene.NextParam.BATTLE_STAGE_TYPE type, short continues, bool offered)
        {
            // Replaces the constructor's battle with one of the given stage type and continue
            // count.
            m_battle = battle(type, continues);

            // A continue counts as offered when createContinue returns an object; the callback
            // does nothing here.
            Assert.Equal(offered, m_battle.createContinue(() => { }) != null);
        }
    }
}
