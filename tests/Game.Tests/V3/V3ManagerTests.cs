/*
 * Builds V3 managers on inactive objects, so Awake and Start don't run, then calls their request
 * builders and text updates directly. Each request thread's m_setup is called by itself, with no
 * connection started, to see the request it would build or null. LocalSaveData's tutorial flag and
 * user id are saved in the fields and restored in Dispose, and Dispose also clears the static
 * NetworkManager_V3 and DataHolder instances.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static PrilaLio.GameConnectProt;

namespace Game.Tests.V3
{
    /// <summary>
    /// What the V3 screens' managers do without a scene: the title's tutorial check,
    /// the result's mission lines and the re-strengthen request.
    /// </summary>
    public class V3ManagerTests : IDisposable
    {
        private readonly byte m_tutorialEnd = LocalSaveData.m_tutorialEnd;
        private readonly int m_userId = LocalSaveData.user_id;

        public V3ManagerTests()
        {
            EngineHost.Reset();
            NetworkManager_V3.Instance = new GameObject("NetworkManager").AddComponent<NetworkManager_V3>();
        }

        public void Dispose()
        {
            NetworkManager_V3.Instance = null;
            SingletonMonoBehaviour<DataHolder>.Instance = null;
            LocalSaveData.m_tutorialEnd = m_tutorialEnd;
            LocalSaveData.user_id = m_userId;
            GlobalDatas.m_userdata = new UserData();
            EngineHost.Reset();
        }

        private static T Inactive<T>(string name) where T : MonoBehaviour
        {
            GameObject go = new GameObject(name);
            go.SetActive(false);
            return go.AddComponent<T>();
        }

        [Fact]
        public void TitleAsksForTheTutorialEndOnlyWhileItIsNotKnownToBeDone()
        {
            TitleSceneManager_V3 title = Inactive<TitleSceneManager_V3>("TitleSceneManager");
            LocalSaveData.user_id = 12;
            GlobalDatas.m_userdata.m_userID = 12;

            LocalSaveData.m_tutorialEnd = 0;
            // With the flag at 0, m_setup builds a request for user 12, the id set in both
            // LocalSaveData and the user data.
            get_tutorial_end_Q request = (get_tutorial_end_Q)title.createTutrialEndCheckThread(false).m_setup();
            Assert.Equal(12, request.user_id);

            LocalSaveData.m_tutorialEnd = (byte)Enum_tutorial_end_V3.End;
            // Once the saved flag is End, m_setup returns null and no check request is built.
            Assert.Null(title.createTutrialEndCheckThread(false).m_setup());
        }

        [Fact]
        public void ResultListsTheActiveMissionsInOrder()
        {
            Text[] texts = { new GameObject("1").AddComponent<Text>(), new GameObject("2").AddComponent<Text>(), new GameObject("3").AddComponent<Text>() };
            v3_scenario_command_data[] commands =
            {
                new v3_scenario_command_data { order = 2, active_flag = 1, command_description = "撃破" },
                new v3_scenario_command_data { order = 1, active_flag = 1, command_description = "生存" },
            };

            // Active commands are written in ascending order, each with the circled numeral for
            // its order; the unused third Text is set empty.
            ResultManager_V3.UpdateScenarioText(commands, texts);

            Assert.Equal(new[] { "①生存", "②撃破", "" }, Array.ConvertAll(texts, t => t.text));

            commands[0].active_flag = 0;
            // With the order-2 command inactive, only the order-1 line remains, and the second
            // Text is emptied rather than left with the old line.
            ResultManager_V3.UpdateScenarioText(commands, texts);
            Assert.Equal("", texts[1].text);
        }

        [Fact]
        public void ReStrengthenSendsTheBaseWithOnlyTheExchangedSlotsReplaced()
        {
            DataHolder holder = new GameObject("DataHolder").AddComponent<DataHolder>();
            SingletonMonoBehaviour<DataHolder>.Instance = holder;
            holder.baseUnitSaveData = new v3_unit_save_data_ace
            {
                user_item_id = "base", unit_id = "3000001",
                default_weapon_appli_item_ids = new[] { "w1", "w2", "w3" },
                v3_ability_ids = new[] { 5 }, deathblow_id = 1,
            };
            holder.materialUnitSaveData = new v3_unit_save_data_ace { user_item_id = "material", unit_id = "3000001" };
            // As the assertions show, positions 0 to 2 of lastIds are the three weapons, position
            // 3 is the ability and position 4 is the deathblow. isWeaponChanged says which
            // positions replace the base values.
            holder.lastIds = new List<string> { "x1", "x2", "x3", "9", "77" };
            holder.isWeaponChanged = new List<bool> { true, false, true, false, true };
            holder.needCapital = 50000;

            ReStrengthenSceneManager_V3 manager = Inactive<ReStrengthenSceneManager_V3>("ReStrengthenSceneManager");
            v3_strengthen_unit_ace_Q request = (v3_strengthen_unit_ace_Q)manager.createStrengthenUnitAceThread(false).m_setup();

            // Weapons 0 and 2 are flagged, so x1 and x3 replace w1 and w3 while w2 stays.
            Assert.Equal(new[] { "x1", "w2", "x3" }, request.unit_data[0].default_weapon_appli_item_ids);
            // Position 3 is not flagged, so the base ability 5 is kept instead of 9.
            Assert.Equal(5, request.unit_data[0].v3_ability_ids[0]);
            // Position 4 is flagged, so the deathblow becomes 77, read as a number from the
            // string.
            Assert.Equal(77, request.unit_data[0].deathblow_id);
            Assert.Equal(1, request.material_num);
            Assert.Equal("material", request.ace_material_list[0].user_item_id);
            Assert.Equal(50000, request.capital);
        }
    }
}
