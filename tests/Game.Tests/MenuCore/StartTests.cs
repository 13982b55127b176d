using System;
using System.IO;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests.MenuCore
{
    /// <summary>
    /// The start (host/) against the server stand-in: the game goes by its own code from the logo
    /// to the title, registers or logs in, and reaches the main menu with no script exception.
    /// </summary>
    public class StartTests : IDisposable
    {
        private readonly string m_url = PrilaLio.GameConnectDef.Base_URL;
        private readonly StandInServer m_server = StartServer();

        /// <summary>The server stand-in on the sample answers, as the host's start has it.</summary>
        private static StandInServer StartServer()
        {
            StandInServer server = StandInServer.Start(0);
            server.AnswersFolder = Path.Combine(AppContext.BaseDirectory, "answers");
            return server;
        }

        public void Dispose()
        {
            EngineHost.Reset();
            EngineHost.Log = Console.Out;
            PrilaLio.GameConnectDef.Base_URL = m_url;
            m_server.Dispose();
        }

        /// <summary>The start with a fresh data folder, then the steps of the host's script.</summary>
        private void Run(string script)
        {
            Host.Program.Start(Path.Combine(Path.GetTempPath(), "menucore-" + Guid.NewGuid().ToString("N")), m_server.BaseUrl);
            foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, script)))
            {
                Assert.True(Host.Program.Step(line.Trim()), line);
            }
        }

        [Theory]
        [InlineData("register.txt", "user_entry")]
        [InlineData("login.txt", "user_login")]
        public void ScriptReachesTheMainMenu(string script, string account)
        {
            EngineHost.Reset();
            StringWriter log = new StringWriter();
            EngineHost.Log = log;
            Run(script);

            Assert.Equal("MainWindow", Host.Program.TopScreen());
            Assert.Contains(account, m_server.Requests);
            Assert.True(MenuScene.m_instance.on_menu);
            // The sample's master data and save data: the units the user owns name master units.
            Assert.Equal("000001", LocalSaveData.master_version);
            Assert.Equal(7, GlobalDatas.m_userdata.m_units.Count);
            Assert.All(GlobalDatas.m_userdata.m_units, u => Assert.NotEqual("ダミー", DataBaseUnit.searchIDInfo(u.id).Name));
            Assert.DoesNotContain("Exception: ", log.ToString());
        }

        [Fact]
        public void ShopRequestFromV3OpensTheShopOnTheMainMenu()
        {
            EngineHost.Reset();
            EngineHost.Log = null;
            Run("login.txt");

            IResSceneManager.isGoToVer2Main = true;
            try
            {
                Assert.True(Host.Program.Step("until ShopWindow2 300"));
                Assert.Equal("ShopWindow2", Host.Program.TopScreen());
                Assert.False(IResSceneManager.isGoToVer2Main);
            }
            finally
            {
                IResSceneManager.isGoToVer2Main = false;
            }
        }
    }
}
