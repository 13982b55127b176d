using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Game.Tests.MenuLists;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests.Routes
{
    /// <summary>
    /// The screens that stand on the server's sample answers, from the start as the README has it
    /// (host/login.txt, then the taps of a player): the coliseum's missions, challenges and
    /// tutorial (the server's times), the operator list, a strengthening and a super limit break.
    /// None logs an exception.
    /// </summary>
    public class ServerDataTests : IDisposable
    {
        private readonly string m_url = PrilaLio.GameConnectDef.Base_URL;
        private readonly StandInServer m_server = StandInServer.Start(0);
        private readonly StringWriter m_log = new StringWriter();

        public ServerDataTests()
        {
            m_server.AnswersFolder = Path.Combine(AppContext.BaseDirectory, "answers");
            EngineHost.Reset();
            EngineHost.Log = m_log;
        }

        public void Dispose()
        {
            EngineHost.Reset();
            EngineHost.Log = Console.Out;
            PrilaLio.GameConnectDef.Base_URL = m_url;
            m_server.Dispose();
            // the master data and the user that the login loaded go
            LocalSaveData.master_version = "000000";
            DataBaseManager.reset();
            MenuListsData.Reset();
        }

        /// <summary>The start and login.txt with a fresh data folder, then the steps.</summary>
        private void Run(string steps)
        {
            Host.Program.Start(Path.Combine(Path.GetTempPath(), "serverdata-" + Guid.NewGuid().ToString("N")), m_server.BaseUrl);
            foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "login.txt")).Concat(steps.Split(';')))
            {
                Assert.True(Host.Program.Step(line.Trim()), line);
            }
            Assert.DoesNotContain("Exception: ", m_log.ToString());
        }

        /// <summary>The newest object of the type that the V2 menu's object manager holds.</summary>
        private static T Find<T>()
        {
            FieldInfo list = typeof(GGeneObjectManager).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance);
            return ((List<GGeneObjectInterface>)list.GetValue(MenuScene.m_instance.m_ggeneObjManager)).OfType<T>().LastOrDefault();
        }

        // The coliseum with its tutorial skipped; two taps close the report.
        private const string Coliseum = "tap 50 380;wait 60;tap 265 323;wait 60;tap 360 240;wait 60;tap 360 240;wait 60";

        [Fact]
        public void TheColiseumsMissionListShowsTheSampleMissions()
        {
            Run(Coliseum + ";tap 540 336;wait 200");

            Assert.Equal(2, MenuScreen.Field<System.Collections.IList>(Find<MissionListObject>(), "m_mission_data").Count);
        }

        [Fact]
        public void TheColiseumsChallengeListReadsTheServersTimes()
        {
            Run(Coliseum + ";tap 355 440;wait 200");

            List<MissionDetaileDataCharenge> challenges = Find<ChallengeListObject>().m_challenge_data;
            Assert.Equal(2, challenges.Count);
            // "2027:12:31:23:59" and "04:03:00:00" of the sample: the validity shown, 99 hours left
            Assert.Equal("2027年12月31日 23時59分", challenges[0].m_validity_time);
            Assert.Equal("0990000", challenges[0].m_limit_time);
        }

        [Fact]
        public void TheColiseumTutorialLeadsThroughTheMissionsToTheChallenges()
        {
            // "no" at the skip question; the navi's pages, the missions button, the mission card,
            // its details' challenge button, yes and OK
            string pages = string.Concat(Enumerable.Repeat(";tap 360 240;wait 40", 14));
            Run("tap 50 380;wait 60;tap 449 323;wait 120" + pages + ";tap 540 336;wait 200;tap 360 240;wait 60;tap 360 240;wait 60;tap 65 285;wait 120"
                + string.Concat(Enumerable.Repeat(";tap 360 240;wait 60", 4)) + ";tap 620 405;wait 200;tap 300 320;wait 100;tap 360 330;wait 200");

            Assert.NotNull(Find<ChallengeListTutorial>());
        }

        [Fact]
        public void TheOperatorListShowsTheOperatorsOpenToEveryUser()
        {
            // the corner menu, scrolled to its operator row
            Run("tap 675 45;wait 60;drag 360 340 360 120;wait 60;tap 195 318;wait 120");

            // the slot of the user's operator (A), then B (base level 5), open to every user
            Assert.Equal(2, MenuScreen.Field<System.Collections.IList>(Find<OperatorListPopup>(), "m_operatorList").Count);
        }

        [Fact]
        public void AStrengtheningUnderTheCampaignAddsExp()
        {
            // develop; the base card picked in the list, the recommended materials
            Run("tap 502 414;wait 120;tap 121 228;wait 60;tap 67 137;wait 30;tap 535 395;wait 20;tap 597 53;wait 60;tap 650 225;wait 30");

            NewStrengthenList strengthen = Find<DevelopTopWindow>().strengthen;
            Assert.Equal(NewStrengthenList.STEP.FINAL, strengthen.m_step);
            Assert.True(MenuScreen.Field<int>(strengthen, "m_exp") > 0);

            // strengthen, yes
            Assert.True(Host.Program.Step("tap 360 385") && Host.Program.Step("wait 30") && Host.Program.Step("tap 365 323") && Host.Program.Step("wait 200"));
            Assert.Contains("strengthening_unit", m_server.Requests);
            Assert.DoesNotContain("Exception: ", m_log.ToString());
        }

        [Fact]
        public void TheSuperLimitBreakRunsOnTheUnitAtItsCap()
        {
            // develop, the super limit break tab, the base slot: unit 1003 with its material
            Run("tap 502 414;wait 120;tap 312 33;wait 120;tap 530 200;wait 120;tap 67 137;wait 60;tap 535 395;wait 60");

            NewSuperLimitBreak superLimitBreak = Find<DevelopTopWindow>().superlimitbreak;
            Assert.Equal(NewSuperLimitBreak.STEP.CONFORM, superLimitBreak.m_step);
            Assert.Equal("1003", MenuScreen.Field<string>(superLimitBreak, "m_mainCardId"));

            // run, yes
            Assert.True(Host.Program.Step("tap 530 390") && Host.Program.Step("wait 30") && Host.Program.Step("tap 365 323") && Host.Program.Step("wait 300"));
            Assert.Contains("super_limit_break", m_server.Requests);
            Assert.DoesNotContain("Exception: ", m_log.ToString());
            // the material used up
            Assert.DoesNotContain(GlobalDatas.m_userdata.m_units, u => u.item_id == "1004");
        }
    }
}
