using System;
using System.IO;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.V3
{
    /// <summary>
    /// The connection doors of the V3 screens, from the host's start on the sample answers: a
    /// screen reached from the home closes the doors, runs its requests, and once they have run
    /// out the doors open again, so its own scene change loads the next scene.
    /// </summary>
    public class V3DoorsTests : IDisposable
    {
        private readonly string m_url = PrilaLio.GameConnectDef.Base_URL;
        private readonly StandInServer m_server = StandInServer.Start(0);

        public V3DoorsTests()
        {
            m_server.AnswersFolder = Path.Combine(AppContext.BaseDirectory, "answers");
            EngineHost.Reset();
            EngineHost.Log = null;
            DataBaseManager.reset();
        }

        public void Dispose()
        {
            TitleSceneManager_V3.GoToVer2Home = false;
            TitleSceneManager_V3.Ver3Mode = true;
            IResSceneManager.isGoToVer2Main = false;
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

        [Fact]
        public void DoorsOpenAfterAScreensRequestsAndItsSceneChangeLoads()
        {
            Host.Program.Start(Path.Combine(Path.GetTempPath(), "v3doors-" + Guid.NewGuid().ToString("N")), m_server.BaseUrl);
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

            int sent = m_server.Requests.Length;
            Host.Program.Step("press HomeSceneManager_V3.MoveSceneTo OptionScene_V3");
            Assert.Equal("OptionScene_V3", EngineHost.SceneName);
            Assert.True(ConnectCanvas_V3.Instance.IsConnecting);
            Host.Program.Step("wait 10");
            Assert.True(m_server.Requests.Length > sent);
            Assert.False(ConnectCanvas_V3.Instance.IsConnecting);
            // the door images went with the canvas, not with the first scene
            RawImage[] images = (RawImage[])typeof(ConnectCanvas_V3).GetField("doorImages", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ConnectCanvas_V3.Instance);
            Assert.All(images, image => Assert.True(image != null));

            Host.Program.Step("press OptionSceneManager_V3.MoveSceneTo ListScene_V3");
            Assert.Equal("ListScene_V3", EngineHost.SceneName);
        }
    }
}
