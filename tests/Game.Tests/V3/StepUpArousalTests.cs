/*
 * Puts V3 step-up, arousal and re-strengthen screens on bare GameObjects and fills their fields
 * through Wire and Part. Each test seeds the static master lists and user data, calls the method
 * under test (private ones by reflection) and reads back texts, colors and visibility. Wire and
 * Part call each other: Part makes a scene object or a nested status object, and Wire fills that
 * object's own fields in turn. Static helpers of StepUpContent_V3 and ArousalMaterialFrame_V3 are
 * checked directly with values. Dispose clears the statics the tests seed, so the next test starts
 * without them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static PrilaLio.GameConnectProt;

namespace Game.Tests.V3
{
    /// <summary>
    /// Step-up spends cores chosen by rank and stat and its result shows the saved stats; arousal
    /// tells its materials apart by id band, its preview sets the awakened stats, weapons and skill
    /// beside the present ones, and a re-strengthen confirm grays the slots left unchanged.
    /// </summary>
    public class StepUpArousalTests : IDisposable
    {
        /// <summary>
        /// The singleton is set back to null because the re-strengthen test assigns it by hand.
        /// </summary>
        public void Dispose()
        {
            GlobalDatas_V3.m_userdata = new UserData_V3();
            DataBaseAceUnit.m_aceUnitInfoList.Clear();
            DataBaseAceChara.m_aceCharaInfoList.Clear();
            DataBaseAceChara.skillCombinationMaster.Clear();
            DataBaseAceChara.passiveSkillMaster.Clear();
            DataBaseAceChara.specificAtkMaster.Clear();
            CharaSkillData.charaSkill = new string[0, 0];
            SingletonMonoBehaviour<DataHolder>.Instance = null;
            EngineHost.Reset();
        }

        /// <summary>
        /// These are the field types that Wire fills with a newly made part, alone or as array
        /// elements.
        /// </summary>
        private static readonly Type[] Parts = { typeof(Text), typeof(Image), typeof(GameObject), typeof(Transform), typeof(WakeRankController_V3) };

        /// <summary>
        /// Gives every text, image, object and row that a status screen keeps its own scene object;
        /// a weapon row gets its Name, Attack and Hit texts.
        /// </summary>
        private static void Wire(object owner)
        {
            // DeclaredOnly keeps to the fields the screen's own class declares, so inherited
            // fields are not touched.
            foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
                if (field.FieldType == typeof(Sprite[]))
                    field.SetValue(owner, new Sprite[3]);
                else if (field.FieldType.IsArray && Parts.Contains(type))
                {
                    // An array already set keeps its length and has each element replaced. A null
                    // one becomes three elements, each a part named after the field, so add_attack
                    // yields three Texts named add_attack.
                    Array items = (Array)field.GetValue(owner) ?? Array.CreateInstance(type, 3);
                    for (int i = 0; i < items.Length; i++)
                        items.SetValue(Part(type, field.Name), i);
                    field.SetValue(owner, items);
                }
                else if ((Parts.Contains(type) || type.IsNested && type.IsClass) && field.GetValue(owner) == null)
                    field.SetValue(owner, Part(type, field.Name));
            }
        }

        /// <summary>
        /// Makes the value for one field, each from a new GameObject named after it. A GameObject
        /// gets a Button and an Image, and a weapon row gets Name, Attack and Hit texts that
        /// FindChild can reach. A WakeRankController_V3 is wired, and any other component is simply
        /// added. Otherwise a plain object comes from its parameterless constructor, private ones
        /// allowed, and is wired in turn.
        /// </summary>
        private static object Part(Type type, string name)
        {
            GameObject go = new GameObject(name);
            if (type == typeof(GameObject))
            {
                go.AddComponent<Button>();
                go.AddComponent<Image>();
                return go;
            }
            if (type == typeof(Transform))
            {
                foreach (string child in new[] { "Name", "Attack", "Hit" })
                    new GameObject(child).AddComponent<Text>().transform.SetParent(go.transform);
                return go.transform;
            }
            if (type == typeof(WakeRankController_V3))
            {
                WakeRankController_V3 wake = go.AddComponent<WakeRankController_V3>();
                Wire(wake);
                return wake;
            }
            if (typeof(Component).IsAssignableFrom(type))
                return go.AddComponent(type);
            object status = Activator.CreateInstance(type, true);
            Wire(status);
            return status;
        }

        private static Text Row(object status, string name)
        {
            return MenuLists.MenuScreen.Field<Text>(status, name);
        }

        [Fact]
        public void StepUpResultShowsTheSavedValueOfACharacterStatWithoutCores()
        {
            // two cores went to close attack; the saved defence is 3 where the popup's old view had 1
            GlobalDatas_V3.m_userdata = new UserData_V3();
            // The saved character has defence 3 and short power 5, and the before copy has 1 and
            // 3. Close attack therefore shows 3 with 5 beside it, while defence shows the saved 3
            // and hides its arrow row.
            GlobalDatas_V3.m_userdata.m_aceChars.Add(AceCharData.createObject(40000001, 20, 0, "c1", m_add_defense: 3, m_add_short_power: 5));
            StepUpConfirmData_V3 confirm = new StepUpConfirmData_V3 { Type = 1, ConfirmItemId = "c1", LevelBefore = 10, LevelAfter = 20 };
            for (int i = 0; i < 8; i++)
                confirm.StepUpCoreData[i] = i == 2 ? 2 : 0;
            confirm.beforeChara = AceCharaObject.createObjectToCopy(40000001, AceCharData.createObject(40000001, 10, 0, "c1", m_add_defense: 1, m_add_short_power: 3));
            StepUpStatusPopup_V3 popup = new GameObject("StepUpStatusPopup").AddComponent<StepUpStatusPopup_V3>();
            Wire(popup);

            // The method is private, so it is found by name and invoked with the confirm data as
            // its only argument.
            typeof(StepUpStatusPopup_V3).GetMethod("setStepCompleteStatusTexts", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(popup, new object[] { confirm });

            object shown = MenuLists.MenuScreen.Field<object>(popup, "baseStatus");
            object arrows = MenuLists.MenuScreen.Field<object>(popup, "stepUpStatus");
            Assert.Equal("3", Row(shown, "attackCloseText").text);
            Assert.Contains("5", Row(arrows, "attackCloseText").text);
            Assert.Equal("3", Row(shown, "defenseText").text);
            Assert.False(Row(arrows, "defenseText").gameObject.activeSelf);
        }

        [Fact]
        public void UnitLetGoOfItsSaveDataStillHasItsCatalogueHitAndSpeed()
        {
            // The 12 and 7 asserted after noLink are this catalogue entry's hit and speed.
            DataBaseAceUnit.m_aceUnitInfoList.Add(new DataBaseAceUnit.AceUnitInfo { m_id = 30000001, m_wake_rank = 1, m_hit_score = 12, m_speed = 7 });
            AceMSObject unit = AceMSObject.createObjectToCopy(30000001, AceUnitData.createObject(30000001, 5, 0, "u1", 0, 0, 0, 0, 0, 0, 0));
            unit.noLink();

            Assert.Equal(12, unit.getHit());
            Assert.Equal(7, unit.getSpeed());
        }

        [Fact]
        public void AwakeningPreviewOfAUnitShowsTheRaisedStatsAndNewWeapon()
        {
            v3_weapon_data_ace rifle = new v3_weapon_data_ace { weapon_name = "Rifle", weapon_power = 10 };
            v3_weapon_data_ace beam = new v3_weapon_data_ace { weapon_name = "Beam", weapon_power = 20 };
            // The two wake ranks raise short power from 10 to 15 and add Beam as the second
            // weapon. That is why add_attack slot 0 shows 15 and weapon row 1 reads Beam in red.
            DataBaseAceUnit.m_aceUnitInfoList.Add(new DataBaseAceUnit.AceUnitInfo { m_id = 30000001, m_wake_rank = 1, m_short_power = 10, m_weapon_data_array = new[] { rifle } });
            DataBaseAceUnit.m_aceUnitInfoList.Add(new DataBaseAceUnit.AceUnitInfo { m_id = 30000002, m_wake_rank = 2, m_short_power = 15, m_weapon_data_array = new[] { rifle, beam } });
            AceMSObject unit = AceMSObject.createObjectToCopy(30000001, AceUnitData.createObject(30000001, 1, 0, "u1", 0, 0, 0, 0, 0, 0, 0));
            ArousalAceUnitStatus_V3 status = new GameObject("ArousalAceUnitStatus").AddComponent<ArousalAceUnitStatus_V3>();
            Wire(status);

            // The awakened form is named by its catalogue ID as a string, matching the second
            // entry above.
            status.SetStatus(unit, "30000002");

            Assert.Equal("15", MenuLists.MenuScreen.Field<Text[]>(status, "add_attack")[0].text);
            Assert.True(MenuLists.MenuScreen.Field<Text[]>(status, "add_attack")[0].gameObject.activeSelf);
            Transform newWeapon = MenuLists.MenuScreen.Field<Transform[]>(status, "weapon")[1];
            Assert.Equal("Beam", newWeapon.FindChild("Name").GetComponent<Text>().text);
            Assert.Equal(Color.red, newWeapon.FindChild("Name").GetComponent<Text>().color);
            // the unit shown stays the one before the awakening
            Assert.Equal(30000001, unit.getID());
        }

        [Fact]
        public void AwakeningPreviewOfACharacterShowsTheRaisedStatsAndNewSkill()
        {
            // The awakened entry's m_skill 1 picks the second row of the skill table, and its
            // first column, Dodge, is what the skill text shows in red.
            DataBaseAceChara.m_aceCharaInfoList.Add(new DataBaseAceChara.AceCharaInfo { m_id = 40000001, m_wake_rank = 1, m_short_power = 10, m_skill = 0 });
            DataBaseAceChara.m_aceCharaInfoList.Add(new DataBaseAceChara.AceCharaInfo { m_id = 40000002, m_wake_rank = 2, m_short_power = 15, m_skill = 1 });
            CharaSkillData.charaSkill = new string[,] { { "Aim", "aims" }, { "Dodge", "dodges" } };
            AceCharaObject chara = AceCharaObject.createObjectToCopy(40000001, AceCharData.createObject(40000001, 1, 0, "c1"));
            ArousalAceCharacterStatus_V3 status = new GameObject("ArousalAceCharacterStatus").AddComponent<ArousalAceCharacterStatus_V3>();
            Wire(status);

            status.SetStatus(chara, "40000002");

            Text closeAttack = MenuLists.MenuScreen.Field<Text[]>(status, "add_attack")[0];
            Assert.True(closeAttack.gameObject.activeSelf);
            Assert.Equal("15", closeAttack.text);
            Assert.Equal("Dodge", MenuLists.MenuScreen.Field<Text>(status, "skill").text);
            Assert.Equal(Color.red, MenuLists.MenuScreen.Field<Text>(status, "skill").color);
            Assert.Equal(40000001, chara.getID());
        }

        [Fact]
        public void ReStrengthenConfirmGraysTheCharacterSlotsAfterTheChangedOnes()
        {
            // three slots change (passives 0-2): the gray rows are the combination and the special attack
            GlobalDatas_V3.m_userdata = new UserData_V3();
            // Names exist for passives 1 and 2, combination 9 and special 7 in the masters below;
            // passive 3 has none.
            AceCharData save = AceCharData.createObject(40000001, 1, 0, "c1");
            save.passiveSkillIDs = new[] { "1", "2", "3" };
            save.skillCombinationID = "9";
            save.specificID = 7;
            GlobalDatas_V3.m_userdata.m_aceChars.Add(save);
            DataBaseAceChara.passiveSkillMaster.Add(new v3_fulltime_skill_data { fulltime_skill_id = 1, name = "Passive 1" });
            DataBaseAceChara.passiveSkillMaster.Add(new v3_fulltime_skill_data { fulltime_skill_id = 2, name = "Passive 2" });
            DataBaseAceChara.skillCombinationMaster.Add(new skill_base_param { id = 9, name = "Combination" });
            DataBaseAceChara.specificAtkMaster.Add(new v3_suicide_data { v3_suicide_id = 7, description = "Special" });
            // The holder is made the singleton by hand and carries the character's unique ID and a
            // changeable count of 3.
            DataHolder holder = new GameObject("DataHolder").AddComponent<DataHolder>();
            SingletonMonoBehaviour<DataHolder>.Instance = holder;
            holder.baseUniqueID = "c1";
            holder.changeableNum = 3;
            GameObject row = new GameObject("Row");
            Text name = new GameObject("Name").AddComponent<Text>();
            name.transform.SetParent(row.transform);
            // The row given as contentSkillPrefab has a ConfirmCharaContent whose private
            // skillName is its Name child. The assertion reads that child from each copy under
            // Parent.
            ConfirmCharaContent content = row.AddComponent<ConfirmCharaContent>();
            typeof(ConfirmCharaContent).GetField("skillName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(content, name);
            ConfirmPopup popup = new GameObject("ConfirmPopup").AddComponent<ConfirmPopup>();
            typeof(ConfirmPopup).GetField("contentSkillPrefab", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(popup, row);
            GameObject parent = new GameObject("Parent");
            typeof(ConfirmPopup).GetField("confirmParent", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(popup, parent);

            // CreateGrayCharaInfo is private and takes no arguments. The rows it makes are read,
            // in order, as the children of confirmParent.
            typeof(ConfirmPopup).GetMethod("CreateGrayCharaInfo", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(popup, null);

            Assert.Equal(new[] { "Combination", "Special" }, parent.transform.Cast<Transform>().Select(r => r.FindChild("Name").GetComponent<Text>().text));
        }

        [Fact]
        public void StepUpSendsOneMaterialPerUsedCoreOfTheRank()
        {
            // the player holds the rank 2 unit HP core under user item id "held"
            GlobalDatas_V3.m_userdata = new UserData_V3();
            GlobalDatas_V3.m_userdata.m_v3ItemDatas["6000000802"] = V3ItemData.createObject("held", "6000000802", 5);
            StepUpConfirmData_V3 confirm = new StepUpConfirmData_V3 { Type = 0, ConfirmWakeRank = 2 };
            // Slot 0 uses 2 cores, slot 1 none and slot 2 uses 3, and one material comes back per
            // nonzero slot. The first is 6000000802 with the held user item ID and 2; the second
            // is 6000000202 with user item ID 0, since none is held, and 3. GetCoreCount gives 2 +
            // 3 = 5.
            confirm.StepUpCoreData[0] = 2;
            confirm.StepUpCoreData[1] = 0;
            confirm.StepUpCoreData[2] = 3;

            List<v3_ace_material_data> materials = StepUpContent_V3.GetMaterialDataList(confirm);

            Assert.Equal(new[] { "6000000802", "6000000202" }, materials.Select(m => m.appli_item_id));
            Assert.Equal(new[] { "held", "0" }, materials.Select(m => m.user_item_id));
            Assert.Equal(new[] { 2, 3 }, materials.Select(m => m.num));
            Assert.Equal(5, StepUpContent_V3.GetCoreCount(confirm));
            Assert.True(StepUpContent_V3.IsEven(confirm));
        }

        [Theory]
        [InlineData(0, 99, true)]
        [InlineData(1, 54, true)]
        [InlineData(1, 55, false)]
        [InlineData(4, 84, true)]
        [InlineData(5, 1, false)]
        public void StepUpStopsAtTheLevelCapOfTheWakeRank(int rank, int level, bool belowCap)
        {
            // At wake rank 1 the answer turns from true at level 54 to false at 55. Rank 0 is
            // still true at 99 and rank 4 at 84, while rank 5 gives false already at level 1.
            Assert.Equal(belowCap, StepUpContent_V3.IsMaxLevel(rank, level));
        }

        /// <summary>
        /// The cases step down from the highest band to the lowest, and 29999999, just under the
        /// last band's case, gives 0.
        /// </summary>
        [Theory]
        [InlineData("9000000001", 1)]
        [InlineData("8500000000", 2)]
        [InlineData("7000000101", 3)]
        [InlineData("6000000801", 4)]
        [InlineData("45000000", 5)]
        [InlineData("30000001", 6)]
        [InlineData("29999999", 0)]
        public void ArousalMaterialGroupFollowsTheIdBand(string appliId, int group)
        {
            // groups 1-4 are cores (one frame with a count), 5-6 character and unit cards
            Assert.Equal(group, (int)ArousalMaterialFrame_V3.GroupCheck(appliId));
        }
    }
}
