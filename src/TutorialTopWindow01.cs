/*
 * Two tutorial home-screen steps, each built on copies of the main menu and the main window that
 * restrict input. TutorialTopWindow01 first checks the owned units, ship and characters, plus a
 * local tutorial save file. If check_state returns false, the scene skips the tutorial: it posts a
 * tutorial-end request and, on success, moves to LoadSaveDataScene. Otherwise both classes follow
 * one flow: navigator text plays while the menus get no input, then a finger points at a single
 * window button. That button's touch plays an effect and sets end mode, and once the window
 * reports the end, the scene stack is replaced with the next step.
 */
using System;

/// <summary>
/// Home-screen step whose only live control is the gasha button; wait and return_top carry the
/// tutorial-end request across frames.
/// </summary>
class TutorialTopWindow01 : MenuScene.MenuSubScene
{
    private FingerAnimObject m_finger;
    private TutorialNaviObject m_navi;

    /// <summary>
    /// Holds check_state's result. False means the required starting data or the save state didn't
    /// pass, so the tutorial is ended instead of played.
    /// </summary>
    private bool flag_error;
    /// <summary>
    /// True while the tutorial-end request is running, which freezes main; the success callback and
    /// the error callback both clear it.
    /// </summary>
    private bool wait;
    /// <summary>
    /// Set by the success callback. The next main call clears it and moves to LoadSaveDataScene,
    /// and draw shows nothing in the meantime.
    /// </summary>
    private bool return_top;

    private GMenu_T menu;
    private GMenu_MainWindow_T window;

    public TutorialTopWindow01(MenuScene manager, int unit_id)
        : base(manager, unit_id)
    {
    }

    public override bool isDrawGuide()
    {
        return false;
    }

    /// <summary>
    /// Returns false when a required unit, ship or character is missing, or when the save file
    /// belongs to this user with mode 1; otherwise returns true. Slots with alternatives try each
    /// id in turn. For example, the first unit is looked up as 30000125, then 30009319, then
    /// 30017006, and fails only when all three give "-1".
    /// </summary>
    public bool check_state()
    {
        try
        {
            //ユニット確認
            string zaku = searchUnit(30000125);
            if (zaku == "-1")
            {
                zaku = searchUnit(30009319);
            }
            if (zaku == "-1")
            {
                zaku = searchUnit(30017006);
            }
            if (zaku == "-1")
            {
                return false;
            }
            if (searchUnit(30016703) == "-1")
            {
                return false;
            }
            if (searchUnit(30016602) == "-1")
            {
                return false;
            }

            //戦艦
            if (searchShip(20003501) == "-1")
            {
                return false;
            }

            //キャラ
            string char_0 = searchChara(40013402);
            if (char_0 == "-1")
            {
                // Besides checking, this fallback writes the found item id, or "-1", into
                // CharNumber of slot 0 of force 0, which TutorialResultScene01 later reads for its
                // second result entry.
                char_0 = GlobalDatas.m_userdata.m_force[0][0].CharNumber = searchChara(40013401);
                if (char_0 == "-1")
                {
                    return false;
                }
            }
            if (searchChara(40013501) == "-1")
            {
                return false;
            }
            string char_2 = searchChara(40013602);
            if (char_2 == "-1")
            {
                char_2 = searchChara(40013601);
                if (char_2 == "-1")
                {
                    return false;
                }
            }

            if (searchChara(40014401) == "-1")
            {
                return false;
            }

        }
        catch (System.Exception)
        {
        }

        // An exception thrown in the lookups above skips the remaining checks and lands here, so
        // only the save-file test then decides the result.
        if (FileLoader.isFile(GameResourcesRoot.TUTORIAL_SAVE_FILE_PATH))
        {
            // The decrypted file holds the user id as a 4-byte integer at offset 0 and a mode byte
            // at offset 4. A file stored for another user id is ignored.
            byte[] temp = FileLoader.loadFile3Des(GameResourcesRoot.TUTORIAL_SAVE_FILE_PATH);
            int id = System.BitConverter.ToInt32(temp, 0);
            byte tMode = temp[4];

            if (id == LocalSaveData.getUserID())
            {
                if (tMode == 1)
                {
                    return false;
                }
            }
        }

        return true;
    }

    public override void init()
    {
        base.init();

        m_finger = new FingerAnimObject(360, 420, -45.0f);
        m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText(new int[] { 1, 2, 3, 4 }), false, false);

        // Must be set before the first main call, because main starts ending the tutorial on that
        // frame when this is false.
        flag_error = check_state();

        menu = new GMenu_T();
        menu.init();

        window = new GMenu_MainWindow_T();
        window.init();

        // Both objects get one update with empty input before the first frame's draw.
        menu.main(new IResInput());
        window.main(new IResInput());

        MenuScene.m_instance.on_menu = false;
    }

    public override void main(IResInput input)
    {
        // Nothing updates while the end request is in flight.
        if (wait)
        {
            return;
        }
        if (return_top)
        {
            return_top = false;

            // The flag is cleared first, so the tracking event and the scene change happen only
            // once.
            Partytrack.sendEvent(PartyTrackDefine.get_event_tutorial());
            MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[] { new LoadSaveDataScene(MenuScene.m_instance, null) });

            return;
        }
        if (flag_error == false)
        {
            // The ticket fetch is listed before the end request. wait stays true until one of the
            // request's callbacks clears it; after an error, flag_error is still false, so the
            // request is sent again on the next frame.
            MenuScene.m_instance.connectStart(
				new NetworkThreadObject[] {
					LocalSaveData.createGetTicketThread(MenuScene.m_instance,NetworkSetting.IS_DUMMY_CONNECT_TITLE),
					createTutorialEndThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE)}
				);
            wait = true;
            return;
        }

        // The navigator gets the real input while it runs. On the frame it finishes, the second
        // check already sees it done, so that same input also reaches the menus.
        if (m_navi.getEndCheck() == false)
        {
            m_navi.main(input);
        }
        if (m_navi.getEndCheck() == false)
        {
            input = new IResInput();
        }

        // GMenu_T discards its argument, so only the window can react to a touch.
        menu.main(input);
        window.main(input);

        m_finger.main();

        // Checked after the update, so the switch to the gasha tutorial happens on the same frame
        // the window reports its end.
        if (window.isEnd())
        {
            MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[] { new TutorialGasha(MenuScene.m_instance, "http://203.0.113.10/~demo/gasha_dummy.html") });
        }
    }

    public override void draw()
    {
        // Nothing is drawn while the tutorial is being ended or while the scene is about to leave
        // for LoadSaveDataScene.
        if (flag_error == false)
        {
            return;
        }

        if (return_top)
        {
            return;
        }

        // The home base sprite for the saved homebase is scaled by 2 and drawn first, under the
        // window and the menu.
        IRes2DManager.drawSprite(GameParameter.createHomeBasePath(LocalSaveData.getHomebase()), 0, 0, 360, 240, 0, IRes.Math.Matrix44.createScale(2, 2, 1) * IRes.Math.Matrix44.createTranslate(0, 0, 0), 0.5f, 0.5f, 0.5f, 1.0f, 0, 0, 1, 1);

        window.draw();
        menu.draw();

        // The finger is shown only between the end of the navigator text and the moment the window
        // enters end mode.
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
    /// Requests tutorial step 1, after a ticket fetch.
    /// </summary>
    public override NetworkThreadObject[] startConnect()
    {
        return new NetworkThreadObject[] {
			LocalSaveData.createGetTicketThread(MenuScene.m_instance,NetworkSetting.IS_DUMMY_CONNECT_TITLE),
			TutorialMenuScene.createNextTutorialThread(MenuScene.m_instance,1,NetworkSetting.IS_DUMMY_CONNECT_TITLE)
			};
    }

    public override NetworkThreadObject[] returnConnect()
    {
        return null;
    }

    /// <summary>
    /// A linear scan for the first owned unit whose id matches and whose item_id isn't in des;
    /// returns that item_id, or "-1" when none qualifies. Called with no extra arguments, params
    /// passes an empty array, so the first id match wins. searchShip and searchChara do the same
    /// over ships and characters.
    /// </summary>
    public string searchUnit(int id, params string[] des)
    {
        for (int i = 0; i < GlobalDatas.m_userdata.m_units.Count; i++)
        {
            if (GlobalDatas.m_userdata.m_units[i].id == id)
            {
                bool badFlag = false;
                if (des != null)
                {
                    for (int j = 0; j < des.Length; j++)
                    {
                        if (des[j] == GlobalDatas.m_userdata.m_units[i].item_id)
                        {
                            badFlag = true;
                            break;
                        }
                    }
                }
                if (badFlag)
                {
                    // An excluded item_id doesn't end the search; later entries with the same id
                    // are still tried.
                    continue;
                }

                return GlobalDatas.m_userdata.m_units[i].item_id;
            }
        }

        return "-1";
    }

    public string searchShip(int id, params string[] des)
    {
        for (int i = 0; i < GlobalDatas.m_userdata.m_ships.Count; i++)
        {
            if (GlobalDatas.m_userdata.m_ships[i].id == id)
            {
                bool badFlag = false;
                if (des != null)
                {
                    for (int j = 0; j < des.Length; j++)
                    {
                        if (des[j] == GlobalDatas.m_userdata.m_ships[i].item_id)
                        {
                            badFlag = true;
                            break;
                        }
                    }
                }
                if (badFlag)
                {
                    continue;
                }

                return GlobalDatas.m_userdata.m_ships[i].item_id;
            }
        }

        return "-1";
    }

    public string searchChara(int id, params string[] des)
    {
        for (int i = 0; i < GlobalDatas.m_userdata.m_chars.Count; i++)
        {
            if (GlobalDatas.m_userdata.m_chars[i].id == id)
            {
                bool badFlag = false;
                if (des != null)
                {
                    for (int j = 0; j < des.Length; j++)
                    {
                        if (des[j] == GlobalDatas.m_userdata.m_chars[i].item_id)
                        {
                            badFlag = true;
                            break;
                        }
                    }
                }
                if (badFlag)
                {
                    continue;
                }

                return GlobalDatas.m_userdata.m_chars[i].item_id;
            }
        }

        return "-1";
    }

    /// <summary>
    /// Builds a tutorial_end_Q carrying the user id, the ticket id and flag 1, and sets
    /// ticket_error_skip on the object. On success it deletes the local ticket, sets m_tutorialEnd
    /// to 1, saves, and raises return_top. On error it only clears wait.
    /// </summary>
    private NetworkThreadObject createTutorialEndThread(bool dummy = true)
    {
        return new NetworkThreadObject(
            new NetworkThreadObject.connectSetup(
                delegate()
                {
                    PrilaLio.GameConnectProt.tutorial_end_Q sendInfo = new PrilaLio.GameConnectProt.tutorial_end_Q();

                    sendInfo.user_id = LocalSaveData.getUserID();
                    sendInfo.ticket_id = LocalSaveData.getTicketID();
                    sendInfo.flag = (byte)1;

                    return sendInfo;
                }
            ),
            MenuScene.m_instance.createSuccessCall(
                new NetworkThreadObject.connectSuccess(
                    delegate(PrilaLio.GameConnect.GssProtocolBase r)
            {
                LocalSaveData.deleteTicketID();
                LocalSaveData.m_tutorialEnd = 1;
                LocalSaveData.save_file();
                wait = false;
                return_top = true;
            }
                )
            ),
                MenuScene.m_instance.createErrorCall(
                    new MenuScene.addCallback(
                    delegate()
                    {
                        wait = false;
                    }
                    )
                ),
            dummy, 200
        ) { ticket_error_skip = true };
    }

    /// <summary>
    /// A menu copy that always updates with an empty IResInput, so touches never reach it.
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
        /// Rewrites the window update for this step: counters are refreshed from user data, the
        /// in/out animations advance until all three end, and every widget is updated with null
        /// input. Only the gasha touch is accepted. It plays a sound and starts the touch effect,
        /// and when that effect ends it is reset and setEndMode is called.
        /// </summary>
        public override void main(IResInput input)
        {
            bool t_touch = true;

            // Labels are rewritten every frame. The EN text is LoaclPoint cast to int, then "/",
            // then m_maxEN; for example, 12.7 and 30 give "12/30".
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

            if (mw_GashaTouchFlag == true)
            {
                mw_gashaTouchEffect.main(null);
                if (mw_gashaTouchEffect.isEnd() == true)
                {
                    mw_GashaTouchFlag = false;
                    mw_gashaTouchEffect.reset();
                    waitAnime = false;

                    waitAnime = true;

                    setEndMode();
                }
            }

            // This touch isn't held back by inoutWait, unlike TutorialTopWindow02's window. Once a
            // touch is accepted, waitAnime blocks any further touch.
            if (waitAnime == false && t_touch == true)
            {
                if (mw_GashaTouch.isTouchUp(input))
                {
                    mw_GashaTouchFlag = true;

                    IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
                    waitAnime = true;
                }
            }
        }
    }
}

/// <summary>
/// Same flow as TutorialTopWindow01 without the state check. It points the finger at the force
/// button, moves on to TutorialForceBrigade, and requests tutorial step 3 on start.
/// </summary>
class TutorialTopWindow02 : MenuScene.MenuSubScene
{
    private FingerAnimObject m_finger;
    private TutorialNaviObject m_navi;

    private GMenu_T menu;
    private GMenu_MainWindow_T window;

    public TutorialTopWindow02(MenuScene manager, int unit_id)
        : base(manager, unit_id)
    {
        m_finger = new FingerAnimObject(220, 420, -45.0f);
        m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText(new int[] { 5, 6, 7, 8, 9 }), false, false);
    }

    public override bool isDrawGuide()
    {
        return false;
    }

    public override void init()
    {
        menu = new GMenu_T();
        menu.init();

        window = new GMenu_MainWindow_T();
        window.init();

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
        // Same gating as TutorialTopWindow01: the menus see real input only from the frame the
        // navigator text ends.
        if (m_navi.getEndCheck() == false)
        {
            input = new IResInput();
        }

        menu.main(input);
        window.main(input);

        m_finger.main();

        if (window.isEnd())
        {
            MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[] { new TutorialForceBrigade(MenuScene.m_instance) });
        }
    }

    public override void draw()
    {
        IRes2DManager.drawSprite(GameParameter.createHomeBasePath(LocalSaveData.getHomebase()), 0, 0, 360, 240, 0, IRes.Math.Matrix44.createScale(2, 2, 1) * IRes.Math.Matrix44.createTranslate(0, 0, 0), 0.5f, 0.5f, 0.5f, 1.0f, 0, 0, 1, 1);

        window.draw();
        menu.draw();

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

    public override NetworkThreadObject[] startConnect()
    {
        return new NetworkThreadObject[] {
			LocalSaveData.createGetTicketThread(MenuScene.m_instance,NetworkSetting.IS_DUMMY_CONNECT_TITLE),
			TutorialMenuScene.createNextTutorialThread(MenuScene.m_instance,3,NetworkSetting.IS_DUMMY_CONNECT_TITLE)
		};
    }

    public override NetworkThreadObject[] returnConnect()
    {
        return null;
    }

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
        /// Same refresh as TutorialTopWindow01's window, but the force button is the live control,
        /// and its touch also waits until inoutWait is false.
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

            if (mw_ForceTouchFlag == true)
            {
                mw_ForceTouchEffect.main(null);
                if (mw_ForceTouchEffect.isEnd() == true)
                {
                    mw_ForceTouchFlag = false;
                    mw_ForceTouchEffect.reset();
                    waitAnime = false;

                    // End mode begins only after the force touch effect has finished and been
                    // reset.
                    setEndMode();
                }
            }

            if (waitAnime == false && inoutWait == false && t_touch == true)
            {
                if (mw_ForceTouch.isTouchUp(input))
                {
                    mw_ForceTouchFlag = true;
                    waitAnime = true;

                    IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
                }
            }
        }
    }
}
