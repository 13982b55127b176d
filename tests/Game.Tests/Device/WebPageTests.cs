using System;
using System.Collections.Generic;
using System.Linq;
using Game.Tests.MenuLists;
using UnityEngine;
using Xunit;

namespace Game.Tests.Device
{
    /// <summary>
    /// The main menu's gasha page in the native web view: the messages that the page sends to the
    /// game run the gasha's result direction, open the serial code window or another screen, and
    /// close the page.
    /// </summary>
    public class WebPageTests : IDisposable
    {
        private readonly MenuScreen m_screen;
        private readonly NativeWebView m_view;

        public WebPageTests()
        {
            MenuListsData.Reset();
            m_screen = new MenuScreen();
            m_screen.Open(new MainWindow(MenuScene.m_instance, false, false));
            EngineHost.RunFrames(120);
            m_screen.Tap(359, 414);
            Assert.True(m_screen.RunUntil(() => MenuScene.m_instance.getTopScene() is WebMenu));
            m_screen.Settle();
            m_view = (NativeWebView)UnityEngine.Object.FindObjectOfType(typeof(NativeWebView));
        }

        public void Dispose()
        {
            m_screen.Dispose();
            MenuListsData.Reset();
        }

        private void Send(string message)
        {
            Assert.True(m_view.SendFromPage(message));
            EngineHost.RunFrames(3);
        }

        [Fact]
        public void GashaResultRunsItsDirectionAndEndClosesThePage()
        {
            Assert.Contains("/wv/gasha/", m_view.Url);

            Send("animation,gashaDirection,type,1,chara,0,newtype,0,unit,30000100,40000100,level,1,1,limitBreak,0,0");

            Assert.False(m_view.Visible);
            List<WebviewAnimInterface> direction = MenuScreen.Field<List<WebviewAnimInterface>>(MenuScene.m_instance.getTopScene(), "m_animetion");
            Assert.IsType<NewGashaAnimetion>(Assert.Single(direction));
            Assert.False(direction[0].isEnd());
            // The first card shows first; the second waits for it.
            System.Collections.IList waiting = MenuScreen.Field<System.Collections.IList>(direction[0], "m_card");
            Assert.Equal(40000100, MenuScreen.Field<int>(Assert.Single(waiting.Cast<object>()), "m_id"));

            // The player pulls the ticket up to the right: the direction plays to the first card,
            // and a tap a card ends it; the page shows again.
            EngineHost.RunFrames(90);
            EngineHost.Drag(100, IResSceneManager.WINDOW_HEIGHT - 420, 600, IResSceneManager.WINDOW_HEIGHT - 80, 75);
            EngineHost.RunFrames(600);
            m_screen.Tap(360, 240);
            EngineHost.RunFrames(300);
            m_screen.Tap(360, 240);
            Assert.True(m_screen.RunUntil(() => direction.Count == 0));
            EngineHost.RunFrames(3);
            Assert.True(m_view.Visible);
            Send("closeWebView");

            Assert.Null(m_view.Url);
            Assert.IsType<MainWindow>(MenuScene.m_instance.getTopScene());
        }

        [Fact]
        public void PageWithoutReturnUrlOpensTheScreenItAsksFor()
        {
            // V3 mode (the title's default); the present box comes with a request, and no return_url
            bool ver3 = TitleSceneManager_V3.Ver3Mode;
            TitleSceneManager_V3.Ver3Mode = true;
            try
            {
                Send("transScene,acceptanceBox");
                Assert.True(m_screen.RunUntil(() => MenuScene.m_instance.getTopScene() is PresentsListScene));
            }
            finally
            {
                TitleSceneManager_V3.Ver3Mode = ver3;
            }
        }

        [Fact]
        public void SerialCodeMessageOpensTheWindowThatSendsTheTypedCode()
        {
            Send("transScene,serialcode");
            Assert.IsType<SerialCodeWindow>(MenuScene.m_instance.getTopScene());
            Assert.Null(m_view.Url);

            EngineHost.SetKeyboardText("ABCD1234EFGH5678");
            m_screen.Tap(340, 184);
            m_screen.Tap(335, 280);

            Assert.True(m_screen.RunUntil(() => Array.IndexOf(m_screen.m_server.Requests, "serial_code") >= 0));
        }
    }
}
