using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using GameServer;
using UnityEngine;

namespace Game.Tests.MenuLists
{
    /// <summary>
    /// The V2 frame loop as the first scene holds it (IResSceneManager, its font manager and a
    /// connected NetworkSetting), talking to the server stand-in. A screen is put on MenuScene's
    /// stack and driven with frames and taps in game coordinates (720x480, origin top-left).
    /// </summary>
    internal sealed class MenuScreen : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "menulists-" + Guid.NewGuid().ToString("N"));
        private readonly string m_url = PrilaLio.GameConnectDef.Base_URL;
        public readonly StandInServer m_server = StandInServer.Start(0);

        public MenuScreen()
        {
            EngineHost.Reset();
            EngineHost.SetDataFolder(m_dir);
            EngineHost.SetScreenSize(IResSceneManager.WINDOW_WIDTH, IResSceneManager.WINDOW_HEIGHT);
            PrilaLio.GameConnectDef.Base_URL = m_server.BaseUrl;
            EngineHost.RegisterScene("MenuLists", () =>
            {
                Host.Scenes.BuildV2();
                new GameObject("NetworkSetting").AddComponent<NetworkSetting>();
            });
            EngineHost.LoadFirstScene("MenuLists");
            EngineHost.RunFrames(1);
        }

        /// <summary>
        /// Replaces the stack with the screen and lets it start.
        /// </summary>
        public void Open(MenuScene.MenuSubScene scene)
        {
            MenuScene.m_instance.clearAddScene(scene);
            EngineHost.RunFrames(1);
            IResSceneManager.frameDraw = true;
            Settle();
        }

        public void Tap(float x, float y)
        {
            EngineHost.Tap(x, IResSceneManager.WINDOW_HEIGHT - y);
            EngineHost.RunFrames(3);
            Settle();
        }

        /// <summary>
        /// Has the server answer these protocols alone as the samples do, from a folder that goes
        /// with the screen; returns the folder.
        /// </summary>
        public string AnswerWithSamples(params string[] protocols)
        {
            string folder = Path.Combine(m_dir, "answers");
            Directory.CreateDirectory(folder);
            foreach (string protocol in protocols)
            {
                File.Copy(Path.Combine(AppContext.BaseDirectory, "answers", protocol + ".json"), Path.Combine(folder, protocol + ".json"));
            }
            m_server.AnswersFolder = folder;
            return folder;
        }

        /// <summary>
        /// The development menu's strengthening tab with its base card picked in the list: the
        /// list, the first card's detail and decide in it.
        /// </summary>
        public NewStrengthenList PickStrengtheningBase()
        {
            Open(new DevelopMainWindow(false, false));
            NewStrengthenList strengthen = Find<DevelopTopWindow>().strengthen;
            Tap(121, 228);
            EngineHost.RunFrames(20);
            Tap(67, 137);
            EngineHost.RunFrames(20);
            Tap(535, 395);
            return strengthen;
        }

        /// <summary>
        /// A development tab's run button (the same place on every tab), then yes in the dialog
        /// once it has slid in.
        /// </summary>
        public void RunAndConfirm()
        {
            Tap(530, 390);
            EngineHost.RunFrames(30);
            Tap(365, 323);
        }

        /// <summary>
        /// Runs frames until no request is running (the answers come on another thread) and
        /// closes an error dialog left by one with a tap, as a player would.
        /// </summary>
        public void Settle()
        {
            for (int i = 0; i < 2000; i++)
            {
                if (MenuScene.m_instance.ntObjects.Count > 0)
                {
                    EngineHost.RunFrames(1);
                    Thread.Sleep(2);
                }
                else if (MenuScene.m_instance.m_cautionObject != null)
                {
                    EngineHost.Tap(700, 10);
                    EngineHost.RunFrames(3);
                }
                else
                {
                    break;
                }
            }
            EngineHost.RunFrames(5);
        }

        /// <summary>
        /// Runs frames until the condition holds or the limit passes; returns whether it held.
        /// </summary>
        public bool RunUntil(Func<bool> done, int frames = 600)
        {
            for (int i = 0; i < frames && !done(); i++)
            {
                EngineHost.RunFrames(1);
                Thread.Sleep(2);
            }
            return done();
        }

        /// <summary>
        /// The newest object of the type that MenuScene's object manager holds, or null.
        /// </summary>
        public T Find<T>() where T : GGeneObjectInterface
        {
            return Objects().OfType<T>().LastOrDefault();
        }

        private static List<GGeneObjectInterface> Objects()
        {
            FieldInfo list = typeof(GGeneObjectManager).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance);
            return (List<GGeneObjectInterface>)list.GetValue(MenuScene.m_instance.m_ggeneObjManager);
        }

        /// <summary>
        /// A field the screen keeps to itself.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        public void Dispose()
        {
            // The switches of NetworkSetting are static: they go back to the unconnected state.
            GameObject setting = new GameObject("NetworkSetting");
            setting.SetActive(false);
            setting.AddComponent<NetworkSetting>().isConnect = false;
            setting.SetActive(true);
            EngineHost.Reset();
            PrilaLio.GameConnectDef.Base_URL = m_url;
            m_server.Dispose();
            // a ticket that a refused request kept is of this server alone
            LocalSaveData.deleteTicketID();
            Directory.Delete(m_dir, true);
        }
    }
}
