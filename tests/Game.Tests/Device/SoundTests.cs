/*
 * Opens the options window on a MenuScreen, taps its sound switch and OK, and then checks the
 * saved mute flag and which SE clips are playing. The constructor and Dispose both reset the menu
 * data. Dispose also puts mute back to 0, so later tests are not left silent.
 */
using System;
using System.Linq;
using Game.Tests.MenuLists;
using UnityEngine;
using Xunit;

namespace Game.Tests.Device
{
    /// <summary>
    /// The options' sound switch (OptionNewWin) and the SE that a button tap plays.
    /// </summary>
    public class SoundTests : IDisposable
    {
        private readonly MenuScreen m_screen;

        public SoundTests()
        {
            MenuListsData.Reset();
            m_screen = new MenuScreen();
        }

        public void Dispose()
        {
            m_screen.Dispose();
            MenuListsData.Reset();
            LocalSaveData.mute = 0;
        }

        private string[] PlayingSe()
        {
            // Only playing sources on the sound manager's object whose clip name starts with
            // SE_PATH count, so other clips on that object are left out.
            return GameObject.Find("IRes_SoundManager").GetComponents<AudioSource>()
                .Where(a => a.isPlaying && a.clip.name.StartsWith(GameResourcesRoot.SE_PATH)).Select(a => a.clip.name).ToArray();
        }

        private void OpenOptions()
        {
            m_screen.Open(new OptionNewWin());
            EngineHost.RunFrames(100);
        }

        private void TapOk()
        {
            m_screen.Tap(360, 400);
            EngineHost.RunFrames(100);
        }

        [Fact]
        public void SoundOffSilencesTheButtonsAndSoundOnPlaysTheirSe()
        {
            OpenOptions();
            // This tap on the switch, followed by OK, is expected to store mute as 1.
            m_screen.Tap(560, 133);
            TapOk();
            Assert.Equal(1, LocalSaveData.mute);

            // Stops the SE left from the taps above, so the empty check sees only what the second
            // open and OK play while muted.
            IResSceneManager.m_soundManager.stopSeAll();
            OpenOptions();
            TapOk();
            Assert.Empty(PlayingSe());

            OpenOptions();
            m_screen.Tap(390, 133);
            // The tap that turns sound back on already plays SE 4, before OK is pressed.
            Assert.Equal(new[] { GameParameter.createSePath(4) }, PlayingSe());
            TapOk();
            Assert.Equal(0, LocalSaveData.mute);
        }
    }
}
