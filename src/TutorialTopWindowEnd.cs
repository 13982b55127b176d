/*
 * Closing scene of the tutorial. While the navigator text runs, the finger pointer animates on
 * text 4; when the navigator ends, the main window starts its closing animation once. After that
 * animation finishes, main queues one batch of requests: ticket, force save, ticket, then tutorial
 * end. The wait flag blocks further batches unless the end request's error handler clears it. The
 * success handler sets m_toMain, so the next frame sends a tracking event and replaces the scene
 * with LoadSaveDataScene.
 */
using System;
using System.Collections.Generic;

using PrilaLio;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using IRes;
using IRes.Math;

/**
 * チュートリアル終了シーン.
 */
class TutorialTopWindowEnd : MenuScene.MenuSubScene {
    FingerAnimObject m_finger;      //!< 指オブジェ.
    TutorialNaviObject m_navi;      //!< ナビゲータオブジェ.

    GMenu_T menu;
    GMenu_MainWindow_T window;

    bool wait;
    bool m_toMain;
    bool isticket;

    /**
     * コンストラクタ.
     * @param manager シーンマネージャ.
     * @param unit_id 機体ID.
     */
    public TutorialTopWindowEnd(MenuScene manager, int unit_id) {
        this.m_finger = new FingerAnimObject(670,40,225);

        // ナビゲータの初期化.
        this.m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText(
            new int[] { 75, 76, 77, 78,109,110,111,79,80 }), false, false);

    }

    /// <summary>
    /// These requests run on entering the scene: a ticket fetch, then a thread from
    /// createNextTutorialThread with 23.
    /// </summary>
    public override NetworkThreadObject[] startConnect() {
        return new NetworkThreadObject[] {
            LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_TITLE, null, false,string.Empty),		
            TutorialMenuScene.createNextTutorialThread(MenuScene.m_instance,23,NetworkSetting.IS_DUMMY_CONNECT_TITLE), 
        };
    }

    /// <summary>
    /// The menu and the window each run one update with a fresh IResInput before the first frame,
    /// and on_menu is cleared.
    /// </summary>
    public override void init() {
        this.menu = new GMenu_T();
        this.menu.init();
        this.window = new GMenu_MainWindow_T();
        this.window.init();
        this.menu.main(new IResInput());
        this.window.main(new IResInput());

        MenuScene.m_instance.on_menu = false;
    }

    bool one = true;

    public override void main(IResInput input) {
        // The finger only animates while navigator text 4 is showing.
        if(!m_navi.getEndCheck()) {
            m_navi.main(input);

            if(m_navi.getTextNoNow()==4) {
                m_finger.main();
            }
        }
        else {   
            // one makes setEndMode run only on the first frame after the navigator ends; a second
            // call would clear the animations' end flags and restart the closing animation.
            if(one) {
                window.setEndMode();
                one = false;
            }
        }

        this.menu.main(input);
        this.window.main(input);

        // Nothing below runs until the navigator has ended and the window reports its closing
        // animations done.
        if(!m_navi.getEndCheck()) {
            return;
        }

        if(!window.isEnd()) {
            return;
        }

        // successTutEnd sets m_toMain; clearing it before the switch sends the tracking event only
        // once.
        if(m_toMain) {
            m_toMain = false;
            Partytrack.sendEvent(PartyTrackDefine.get_event_tutorial());

            MenuScene.m_instance.clearAddScene(new LoadSaveDataScene(MenuScene.m_instance, null));
            return;
        }

        // wait blocks a second batch while one is in flight; it stays set on success, so only the
        // end request's error path allows a retry.
        if(wait) {
            return;
        }
        wait = true;

        // Each request follows its own ticket fetch, and the request builders read
        // LocalSaveData.getTicketID when they build their data.
        MenuScene.m_instance.connectStart(new NetworkThreadObject[] {
            LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_TITLE, null, false,string.Empty),
			this.createSaveForceThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE),
            LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_TITLE,
				null, false,string.Empty),	
			this.createTutorialEndThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE),
		});
    }

    public override void draw() {

        // Background for the saved home base, drawn with a 2x scale matrix.
        IRes2DManager.drawSprite(
            GameParameter.createHomeBasePath(LocalSaveData.getHomebase()),
            0, 0, 360, 240, 0, Matrix44.createScale(2, 2, 1) * Matrix44.createTranslate(0, 0, 0),
            0.50F, 0.5f, 0.5f, 1f, 0, 0, 1, 1
        );

        window.draw();
        menu.draw();

        // After the navigator ends, only the background, window and menu are drawn.
        if(m_navi.getEndCheck()) {
            return;
        }

        IRes2DManager.sendBuffer();

        if(m_navi.getTextNoNow()==4) {
            m_navi.m_noAlpha = true;
        }
        else {
            m_navi.m_noAlpha = true;
        }

        m_navi.draw();

        if(m_navi.getTextNoNow()==4) {
            m_finger.draw();
        }
    }

    public override NetworkThreadObject[] returnConnect() {
        return null;
    }

    /**
     * チュートリアル終了が送信用のスレッドを生成.
     * @param dummy ダミーならtrue.
     */
    private NetworkThreadObject createTutorialEndThread(bool dummy = true) {
        // 通信用スレッドを生成.
        return new NetworkThreadObject(this.createEndProtocol,
            MenuScene.m_instance.createSuccessCall(
            this.successTutEnd
        ), MenuScene.m_instance.createErrorCall(
            delegate () {
                // Clearing wait lets main queue the whole batch again on the next frame that
                // reaches that point.
                this.wait = false;
            }
        ), dummy, 200, 0, false,string.Empty) {
            ticket_error_skip = true
        };

    }

    /**
     * チュートリアル終了送信通信データを生成.
     * @return チュートリアル終了送信通信データ.
     */
    private tutorial_end_Q createEndProtocol() {
        // Carries flag 1 with the current user and ticket IDs.
        tutorial_end_Q q = new tutorial_end_Q();
        q.user_id = LocalSaveData.getUserID();
        q.ticket_id = LocalSaveData.getTicketID();
        q.flag = 1;

        return q;
    }

    /**
     * チュートリアル終了送信成功時の処理.
     * @param p 通信プロトコル
     */
    private void successTutEnd(GssProtocolBase p) {
		// The stored ticket ID is deleted, and m_toMain makes the next main call leave the scene.
		LocalSaveData.deleteTicketID();
        m_toMain = true;
    }

    /**
     * 戦闘終了時の簡易ステージ情報データを返す.
     * @return 簡易ステージ情報データ.
     */
    public stage_info_base_param getTutorialStageInfo() {
        // Returns fixed values; no server or save data is read.
        stage_info_base_param bp = new stage_info_base_param();

        bp.id = "01001";
        bp.name = "チュートリアル";
        bp.capital = 0;
        bp.exp = 0;
        bp.en = 1;
        bp.free_stage_id1 = "1";
        bp.free_stage_id2 = "1";
        bp.location = 1;

        return bp;
    }

    /**
     * アイテムリストを返す.
     * @return アイテムリスト.
     */
    public List<present_data> getTutorialResultItem() {
        // アイテムデータを作成.
        List<present_data> pl = new List<present_data>();
            // The list always holds exactly one fixed item entry.
            present_data pd = new present_data();
            pd.type = 1;
            pd.lv = 1;
            pd.text = "test";
            pd.value = 1;
            pd.time = "3";
            pd.id = "0";
            pd.card_id = 30000301;
            pl.Add(pd);
        return pl;
    }

    /**
     * フォースデータを保存用のスレッドを生成.
     * @param dummy ダミーならtrue.
     */
    private NetworkThreadObject createSaveForceThread(bool dummy = true) {
        return new NetworkThreadObject(this.createForceSaveProtocol,
            MenuScene.m_instance.createSuccessCall(
            delegate (GssProtocolBase p) {
                // Writes a 5-byte record: the user ID bytes from BitConverter in machine byte
                // order at offset 0 and the value 1 at offset 4, passed to fileWriter3Des for the
                // tutorial save path. The buffer only has room for a 4-byte ID.
                byte[] save_buf = new byte[5];
                byte[] userid_array = BitConverter.GetBytes(LocalSaveData.getUserID());
                Array.Copy(userid_array,0,save_buf,0,userid_array.Length);
                save_buf[4] = 1;
                FileWriter.fileWriter3Des(save_buf,GameResourcesRoot.TUTORIAL_SAVE_FILE_PATH);
            }
        ), MenuScene.m_instance.createErrorCall(
            delegate () {

            }
        ), dummy, 200, 0, false,string.Empty) {
            ticket_error_skip = true
        };
    }


    /**
     * フォースデータを保存用の通信データを生成.
     * @return フォースデータを保存用の通信データ.
     */
    private save_force_Q createForceSaveProtocol() {
        // Builds three forces with force_index 1 to 3. Entries 0 to 5 of m_force[i] fill the unit,
        // character and option arrays and entry 6 fills the ship fields, so each m_force row needs
        // seven entries.
        save_force_Q q = new save_force_Q();

        q.user_id = LocalSaveData.getUserID();
        q.ticket_id = LocalSaveData.getTicketID();
        q.make_force(3);
        q.num = 3;
        for (int i = 0; i < 3; i++) {
            q.force[i].force_index = (byte)(i + 1);
            q.force[i].force_id = GlobalDatas.m_userdata.m_force_item_id[i];
            for (int j = 0; j < 6; j++) {
                q.force[i].unit_user_item_ids[j] = GlobalDatas.m_userdata.m_force[i][j].UnitNumber;
                q.force[i].character_user_item_ids[j] = GlobalDatas.m_userdata.m_force[i][j].CharNumber;
                q.force[i].option_part_user_item_ids[j] = GlobalDatas.m_userdata.m_force[i][j].OpNumber;
            }
            q.force[i].ship_user_item_id = GlobalDatas.m_userdata.m_force[i][6].UnitNumber;
            q.force[i].ship_character_user_item_id = GlobalDatas.m_userdata.m_force[i][6].CharNumber;
            q.force[i].ship_option_part_user_item_id = GlobalDatas.m_userdata.m_force[i][6].OpNumber;
            // The leader IDs for force i come from MachineParameter.createObject(0, i).
            MachineParameter mp = MachineParameter.createObject(0, i);
            q.force[i].leader_id = mp.m_unit.getSeverItemID();
            q.force[i].leader_character_id = mp.m_chara.getSeverItemID();
            q.force[i].leader_option_part = mp.m_part.getSeverItemID();
        }

        return q;
    }

    /// <summary>
    /// Menu that discards the caller's input and always updates its base with an empty IResInput,
    /// so no caller input reaches it.
    /// </summary>
    class GMenu_T : G_Menu {
        public GMenu_T() {

        }

        public override void main(IResInput input) {
            base.main(new IResInput());

        }

    }

    class GMenu_MainWindow_T : GMenu_MainWindow {

        public GMenu_MainWindow_T() :
            base(false) {

        }

        /// <summary>
        /// Reports done only after setEndMode has run and all three animations' end fields are
        /// true.
        /// </summary>
        public override bool isEnd() {
            if (this.m_endMode) {
                if (mw_gpAnime.end && mw_baseAnime.end && mw_lowerAnime.end)
                    return true;
            }


            return false;
        }

        /// <summary>
        /// Starts the closing animations: all three get mode 1 and cleared end flags, and inoutWait
        /// is set so main keeps updating them.
        /// </summary>
        public override void setEndMode() {
            inoutWait = true;
            m_endMode = true;
            mw_gpAnime.mode = mw_baseAnime.mode = mw_lowerAnime.mode = 1;
            mw_gpAnime.end = mw_baseAnime.end = mw_lowerAnime.end = false;
        }

        public override void main(IResInput input) {

            // ローカル変数宣言部*************************************.
            bool endAnime = true;
            // ローカル変数宣言部*************************************.

            mw_lvtext.text = GlobalDatas.m_userdata.m_colonyLevel.ToString();
            // The window texts are refreshed from m_userdata on every frame.
            mw_gp.text = GlobalDatas.m_userdata.m_money.ToString();
            mw_capital.text = GlobalDatas.m_userdata.m_capital.ToString();
            mw_gcoloNum.text = GlobalDatas.m_userdata.m_coliseum.ToString();
            // チケット.
            mw_FreeTiket.text = GlobalDatas.m_userdata.m_free_ticket.ToString();
            mw_GoldTiket.text = GlobalDatas.m_userdata.m_gold_ticket.ToString();
            mw_PraTiket.text = GlobalDatas.m_userdata.m_platinum_ticket.ToString();
            // EN.
            mw_questENText.text = (((int)GlobalDatas.m_userdata.LoaclPoint)).ToString() + "/" + GlobalDatas.m_userdata.m_maxEN.ToString();
            // The background text copies the EN text.
            mw_questENText_BG.text = (mw_questENText.text);

            // While inoutWait is set, the three animations advance; it is cleared once all three
            // report isEnd().
            if (inoutWait) // アニメーション中.
            {
                // アニメ更新.
                mw_gpAnime.update();
                mw_baseAnime.update();
                mw_lowerAnime.update();

                // アニメーションが終了.
                if (mw_gpAnime.isEnd() && mw_baseAnime.isEnd() && mw_lowerAnime.isEnd()) {
                    inoutWait = false;     // アニメ終了.
                }
            }
            else {
            }

            if (mw_MenuOpenFlag)
                mw_MenuOpen.main(null);

            if (mw_MenuCloseFlag)
                mw_MenuClose.main(null);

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
            // The EN bar width is the ratio of the point to the max, read from m_backupdata, while
            // the text above is read from m_userdata.
            mw_EN.scale.x = GlobalDatas.m_backupdata.LoaclPoint / GlobalDatas.m_backupdata.m_maxEN;
            mw_CommentBase.main(null);
            mw_SpeedInfo.main(null);
        }
    }
}
