/*
 * Tutorial home-screen step reached from both tutorial result scenes. Navigator texts 60 and 61
 * play while the menus get no input, then a finger points at the develop button. The window copy
 * accepts that button only once its in/out animations have finished. The touch plays a sound and
 * an effect, and when the effect ends the window enters end mode. main then replaces the scene
 * stack with DevelopMainWindow.
 */
using System;

class TutorialTopWindow04 : MenuScene.MenuSubScene
{
    private FingerAnimObject m_finger;
    private TutorialNaviObject m_navi;

    private GMenu_T menu;
    private GMenu_MainWindow_T window;

    public TutorialTopWindow04(MenuScene manager, int unit_id)
        : base(manager, unit_id)
    {
        m_finger = new FingerAnimObject(500, 420, -45.0f);
        m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText(new int[] { 60, 61 }), false, false);
    }

    /// <summary>
    /// Requests step 15, following the 13 and 14 requested by TutorialResultScene01 and
    /// TutorialResultScene02.
    /// </summary>
    public override NetworkThreadObject[] startConnect()
    {
        return new NetworkThreadObject[] {
			LocalSaveData.createGetTicketThread(MenuScene.m_instance,NetworkSetting.IS_DUMMY_CONNECT_TITLE),
			TutorialMenuScene.createNextTutorialThread(MenuScene.m_instance,15,NetworkSetting.IS_DUMMY_CONNECT_TITLE)
			};
    }

    public override void init()
    {
        // Both menu objects are created here, so main and draw need init to have run first.
        menu = new GMenu_T();
        menu.init();

        window = new GMenu_MainWindow_T();
        window.init();

        // One update with empty input before the first frame.
        menu.main(new IResInput());
        window.main(new IResInput());

        MenuScene.m_instance.on_menu = false;
    }

    public override void main(IResInput input)
    {
        if (m_navi.getEndCheck() == false)
        {
            m_navi.main(input);
        }
        // The menus get real input only after the navigator finishes; on the frame it finishes,
        // the same touch passes through.
        if (m_navi.getEndCheck() == false)
        {
            input = new IResInput();
        }

        menu.main(input);
        window.main(input);

        m_finger.main();

        if (window.isEnd())
        {
            // Checked after the window update, so the switch to DevelopMainWindow happens on the
            // frame the window reports its end.
            MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[] { new DevelopMainWindow(true, true) });
        }
    }

    public override void draw()
    {
        // The home base background is drawn at scale 2, then the window, then the menu, so the
        // menu sits on top.
        IRes2DManager.drawSprite(GameParameter.createHomeBasePath(LocalSaveData.getHomebase()), 0, 0, 360, 240, 0, IRes.Math.Matrix44.createScale(2, 2, 1) * IRes.Math.Matrix44.createTranslate(0, 0, 0), 0.5f, 0.5f, 0.5f, 1.0f, 0, 0, 1, 1);

        window.draw();
        menu.draw();

        // The finger is shown only between the end of the navigator text and the window entering
        // end mode.
        if (m_navi.getEndCheck() == true)
        {
            if (window.isEndMode() == false)
            {
                m_finger.draw();
            }
        }
        else
        {
            IRes2DManager.sendBuffer();
            m_navi.draw();
        }
    }

    /// <summary>
    /// A menu copy that always updates with empty input, so it ignores touches.
    /// </summary>
    private class GMenu_T : G_Menu
    {
        public GMenu_T()
            : base()
        {
        }

        public override void main(IResInput input)
        {
            base.main(new IResInput());
        }
    }

    private class GMenu_MainWindow_T : GMenu_MainWindow
    {
        public GMenu_MainWindow_T()
            : base(false)
        { }

        /// <summary>
        /// Same per-frame refresh as the other tutorial windows: labels come from m_userdata, the
        /// in/out animations run until all three end, and every widget is updated with null input.
        /// </summary>
        public override void main(IResInput input)
        {
            bool t_touch = true;

            mw_lvtext.text = GlobalDatas.m_userdata.m_colonyLevel.ToString();
            mw_gp.text = GlobalDatas.m_userdata.m_money.ToString();
            mw_capital.text = GlobalDatas.m_userdata.m_capital.ToString();
            mw_gcoloNum.text = GlobalDatas.m_userdata.m_coliseum.ToString();
            mw_FreeTiket.text = GlobalDatas.m_userdata.m_free_ticket.ToString();
            mw_GoldTiket.text = GlobalDatas.m_userdata.m_gold_ticket.ToString();
            mw_PraTiket.text = GlobalDatas.m_userdata.m_platinum_ticket.ToString();
            mw_questENText.text = ((int)GlobalDatas.m_userdata.LoaclPoint).ToString() + "/" + GlobalDatas.m_userdata.m_maxEN.ToString();
            mw_questENText_BG.text = mw_questENText.text;

            if (inoutWait == true)
            {
                mw_gpAnime.update();
                mw_baseAnime.update();
                mw_lowerAnime.update();

                if (mw_gpAnime.isEnd() && mw_baseAnime.isEnd() && mw_lowerAnime.isEnd())
                {
                    inoutWait = false;
                }
            }

            if (mw_MenuOpenFlag == true)
            {
                mw_MenuOpen.main(null);
            }

            if (mw_MenuCloseFlag == true)
            {
                mw_MenuClose.main(null);
            }

            mainWindow_Tiket.main(null);

            mw_Gasha.main(null);

            mw_Gcolo.main(null);

            mw_Force.main(null);

            mw_Develop.main(null);

            mw_CommentBer.main(null);

            mw_Quest.main(null);

            mw_BaseLv01.main(null);

            mw_GP_CAP.main(null);

            mainWindow_Gauge.main(null);

            mainWindow_BaseLv02.main(null);

            mw_EN.main(null);
            mw_EN.scale.x = GlobalDatas.m_backupdata.LoaclPoint / GlobalDatas.m_backupdata.m_maxEN;

            mw_CommentBase.main(null);

            mw_SpeedInfo.main(null);

            // When the develop touch effect finishes, it is reset, waitAnime is cleared and end
            // mode begins.
            if (mw_DevelopTouchFlag == true)
            {
                mw_DevelopTouchEffect.main(null);
                if (mw_DevelopTouchEffect.isEnd() == true)
                {
                    mw_DevelopTouchFlag = false;
                    mw_DevelopTouchEffect.reset();
                    waitAnime = false;

                    setEndMode();
                }
            }

            // A touch is accepted only when no effect is running and the in/out animations are
            // done; waitAnime then blocks repeats.
            if (waitAnime == false && inoutWait == false && t_touch == true)
            {
                if (mw_DevelopTouch.isTouchUp(input))
                {
                    mw_DevelopTouchFlag = true;

                    IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
                    waitAnime = true;
                }
            }
        }
    }
}
