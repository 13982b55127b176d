using System;
using UnityEngine;
using Xunit;
using static PrilaLio.GameConnectProt;

namespace Game.Tests.Battle
{
    /// <summary>
    /// A V3 battle started by loading "BattleScene_V3" after the quest flow filled BattleData_V3,
    /// run in the frame loop until it writes the outcome into BattleData_V3 and moves to
    /// "ResultScene_V3": cleared (1) when the ally is the stronger, not cleared (0) otherwise.
    /// The outcome goes to the server (v3_scenario_end) before the result screen loads.
    /// </summary>
    public class BattleRunV3Tests : IDisposable
    {
        private readonly string m_url = PrilaLio.GameConnectDef.Base_URL;
        private readonly GameServer.StandInServer m_server = GameServer.StandInServer.Start(0);

        public BattleRunV3Tests()
        {
            PrilaLio.GameConnectDef.Base_URL = m_server.BaseUrl;
            BattleTestData.Setup();
            EngineHost.RegisterScene("BattleScene_V3", Host.Scenes.BuildBattleV3);
            EngineHost.RegisterScene("ResultScene_V3", () => new GameObject("ResultScene_V3"));
        }

        public void Dispose()
        {
            ScenarioData_V3.selectedInfo = null;
            // the switches of NetworkSetting are static: back to the unconnected state
            GameObject setting = new GameObject("NetworkSetting");
            setting.SetActive(false);
            setting.AddComponent<NetworkSetting>().isConnect = false;
            setting.SetActive(true);
            BattleTestData.Teardown();
            PrilaLio.GameConnectDef.Base_URL = m_url;
            m_server.Dispose();
        }

        private static v3_battle_base_param placement(string camp, string posId, long unitId, byte x, byte y)
        {
            v3_battle_base_param p = new v3_battle_base_param();
            p.camp = camp;
            p.appli_pos_id = posId;
            p.pos_id = posId;
            p.unit_id = unitId.ToString();
            p.unit_level = 1;
            p.option_part_id = "0";
            p.character_id = "0";
            p.pos_x = x;
            p.pos_y = y;
            p.aggress = 1;
            return p;
        }

        private static BattleData_V3 run(long allyUnit, long enemyUnit, bool declineContinue)
        {
            v3_scenario_info_base_param info = new v3_scenario_info_base_param();
            info.id = "1";
            info.location = 2;
            ScenarioData_V3.selectedInfo = new ScenarioInfoBaseParam_V3(info);
            new GameObject("NetworkSetting").AddComponent<NetworkSetting>();
            new GameObject("NetworkManager_V3").AddComponent<NetworkManager_V3>();
            BattleData_V3 data = new GameObject("BattleData_V3").AddComponent<BattleData_V3>();
            data.scenario_command_data = new v3_scenario_command_data[0];
            data.battle_base_params = new v3_battle_base_param[] {
                placement("30", "2", allyUnit, 12, 20),
                placement("10", "3", enemyUnit, 12, 18),
            };
            EngineHost.RunFrames(1);

            UnityEngine.SceneManagement.SceneManager.LoadScene("BattleScene_V3");
            // the mission briefing waits for a tap before the battle starts
            EngineHost.RunFrames(32);
            tap(360, 240);
            for (int frame = 0; frame < 60 * 150 && EngineHost.SceneName != "ResultScene_V3"; frame++)
            {
                EngineHost.RunFrames(1);
                if (NetworkManager_V3.Instance.networkThreadObjectList.Count > 0)
                {
                    // the battle's end goes to the server
                    System.Threading.Thread.Sleep(1);
                }
                if (declineContinue && BattleScene.getUnitManager().m_playerUnits[0].m_nowHP == 0)
                {
                    // the continue screen: "no", then "yes" to leave the battle
                    declineContinue = false;
                    EngineHost.RunFrames(30);
                    tap(360, 420);
                    tap(265, 324);
                }
            }
            Assert.Equal("ResultScene_V3", EngineHost.SceneName);
            return BattleData_V3.Instance;
        }

        /// <summary>A tap in game coordinates (720x480, origin top-left).</summary>
        private static void tap(float x, float y)
        {
            EngineHost.Tap(x, IResSceneManager.WINDOW_HEIGHT - y);
            EngineHost.RunFrames(10);
        }

        [Fact]
        public void StrongerAllyClearsAndGoesToTheResult()
        {
            BattleData_V3 data = run(BattleTestData.STRONG_UNIT, BattleTestData.WEAK_UNIT, false);

            Assert.Equal(1, data.clear);
            Assert.Equal(1, data.break_num);
            Assert.Contains("v3_scenario_end", m_server.Requests);
        }

        [Fact]
        public void WeakerAllyDeclinesTheContinueFailsAndGoesToTheResult()
        {
            BattleData_V3 data = run(BattleTestData.WEAK_UNIT, BattleTestData.STRONG_UNIT, true);

            Assert.Equal(0, data.clear);
            Assert.Contains("v3_scenario_end", m_server.Requests);
        }
    }
}
