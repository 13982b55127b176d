using System;
using System.IO;
using Game.Tests.MenuLists;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.V3
{
    /// <summary>
    /// The ways between the two modes and from the V3 home, on the server stand-in with the sample
    /// answers: the title's V3 button leaves the V2 frame loop behind with the first scene, and
    /// the home's way back reloads the first scene, whose title goes on to the V2 main menu or
    /// shop; the home's tutorial-end request brings the login bonus. A screen reached from the home
    /// closes the connection doors, runs its requests, and once they have run out the doors open
    /// again, so its own scene change loads the next scene.
    /// </summary>
    public class V3HomeTests : IDisposable
    {
        private readonly string m_url = PrilaLio.GameConnectDef.Base_URL;
        private readonly StandInServer m_server = StandInServer.Start(0);

        public V3HomeTests()
        {
            m_server.AnswersFolder = Path.Combine(AppContext.BaseDirectory, "answers");
            EngineHost.Reset();
            EngineHost.Log = null;
            // a new install: the master data is loaded afresh (another test may have changed it)
            DataBaseManager.reset();
        }

        public void Dispose()
        {
            TitleSceneManager_V3.GoToVer2Home = false;
            TitleSceneManager_V3.Ver3Mode = true;
            IResSceneManager.isGoToVer2Main = false;
            // the switches of NetworkSetting are static: back to the unconnected state
            GameObject setting = new GameObject("NetworkSetting");
            setting.SetActive(false);
            setting.AddComponent<NetworkSetting>().isConnect = false;
            setting.SetActive(true);
            EngineHost.Reset();
            DataBaseManager.reset();
            EngineHost.Log = Console.Out;
            PrilaLio.GameConnectDef.Base_URL = m_url;
            m_server.Dispose();
        }

        [Theory]
        [InlineData("HomeSceneTitleButton_V3.OnClick", "MainWindow")]
        [InlineData("HomeSceneManager_V3.OnClickShopButton", "ShopWindow2")]
        public void V3HomeStopsTheV2LoopAndItsButtonsLeadBackToV2(string button, string screen)
        {
            StartToTheV3Home();
            Assert.Null(IResSceneManager.m_instance);
            int sent = m_server.Requests.Length;
            Host.Program.Step("wait 300");
            Assert.Equal(sent, m_server.Requests.Length);

            // the home's V2 button (a script of the home scene)
            new GameObject("TitleButton").AddComponent<HomeSceneTitleButton_V3>();
            Host.Program.Step("press " + button);
            Assert.True(Host.Program.Step("until " + screen + " 6000"));
            Assert.Equal(screen, Host.Program.TopScreen());
            Assert.Equal(TitleSceneManager_V3.LOAD_LEVEL_NAME, EngineHost.SceneName);
        }

        [Fact]
        public void TutorialEndCheckOfTheHomeBringsTheLoginBonus()
        {
            PrilaLio.GameConnectDef.Base_URL = m_server.BaseUrl;
            new GameObject("NetworkSetting").AddComponent<NetworkSetting>();
            NetworkManager_V3 network = new GameObject("NetworkManager_V3").AddComponent<NetworkManager_V3>();
            GameObject home = new GameObject("HomeScene_V3");
            home.SetActive(false);
            EngineHost.RunFrames(1);

            network.networkThreadObjectList.Add(network.createGetTicketThread(false));
            network.networkThreadObjectList.Add(home.AddComponent<HomeSceneManager_V3>().createGetTutorialEndThreadAndLoginBonus(false));
            network.StartConnet();
            for (int i = 0; i < 3000 && network.networkThreadObjectList.Count > 0; i++)
            {
                EngineHost.RunFrames(1);
                System.Threading.Thread.Sleep(1);
            }

            Assert.Equal(new[] { "ticket", "v3_get_tutorial_end", "v3_login_bonus" }, m_server.Requests);
            Assert.True(LoginBonusData_V3.flag);
            Assert.Equal(3, LoginBonusData_V3.continuation_num);
            Assert.Equal(new[] { "80000101" }, LoginBonusData_V3.c_app_id_array);
            Assert.Equal(new[] { 2 }, LoginBonusData_V3.c_app_num_array);
        }

        [Fact]
        public void DoorsOpenAfterAScreensRequestsAndItsSceneChangeLoads()
        {
            StartToTheV3Home();

            int sent = m_server.Requests.Length;
            Host.Program.Step("press HomeSceneManager_V3.MoveSceneTo OptionScene_V3");
            Assert.Equal("OptionScene_V3", EngineHost.SceneName);
            Assert.True(ConnectCanvas_V3.Instance.IsConnecting);
            Host.Program.Step("wait 10");
            Assert.True(m_server.Requests.Length > sent);
            Assert.False(ConnectCanvas_V3.Instance.IsConnecting);
            // the door images went with the canvas, not with the first scene
            RawImage[] images = MenuScreen.Field<RawImage[]>(ConnectCanvas_V3.Instance, "doorImages");
            Assert.All(images, image => Assert.True(image != null));

            Host.Program.Step("press OptionSceneManager_V3.MoveSceneTo ListScene_V3");
            Assert.Equal("ListScene_V3", EngineHost.SceneName);
        }

        /// <summary>The README's start by registration, then the title's Version3 button, to the V3 home.</summary>
        private void StartToTheV3Home()
        {
            Host.Program.Start(Path.Combine(Path.GetTempPath(), "v3home-" + Guid.NewGuid().ToString("N")), m_server.BaseUrl);
            foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "register.txt")))
            {
                Assert.True(Host.Program.Step(line.Trim()), line);
            }
            Host.Program.Step("press TitleSceneManager_V3.Version3Button");
            for (int i = 0; i < 3000 && EngineHost.SceneName != "HomeScene_V3"; i++)
            {
                Host.Program.Step("wait 1");
            }
            Assert.Equal("HomeScene_V3", EngineHost.SceneName);
        }
    }
}
