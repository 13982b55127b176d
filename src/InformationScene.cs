/*
 * Runs a startup sequence of server passes and then switches to the main menu or the tutorial.
 * init prepares a transition shutter, push-record data, a store checker and the device identifier.
 * main steps through shared flags. A first pass checks resources and sends the condition and
 * device-ID records. The resource reply decides whether CPK downloads run through a DownLoadScene
 * before the master-data pass, and the storage reply sets m_goTop. Once onGui has cleared the
 * shutter, main calls nextScene, which remounts files and sound, builds databases and opens the
 * next scene.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

using ZenleVo;
using IRes;
using IRes.Math;
using static IResFontSystem;
using static IResCpkManager;

//==============================================================================
// インフォメーション画面.
//==============================================================================

//------------------------------------------------------------------------------
/**
 * @brief インフォメーション画面
 */
//------------------------------------------------------------------------------
internal class InformationScene : MenuScene.MenuSubScene {
    //--- メンバ変数 ---
    private string TermID = string.Empty;

    /// <summary>
    /// Owning menu scene, used to start network passes, build success and error callbacks and
    /// replace the current scene.
    /// </summary>
    private MenuScene m_manager;
    private SpriteAnimeObject m_anim = new SpriteAnimeObject();
    private IResTouchButton m_button = new IResTouchButton();
    private IResWindowFrame m_frame = new IResWindowFrame();
    /// <summary>
    /// Text drawn by frame_draw. The information reply in getServerInformation fills it with server
    /// text, or with a fixed notice when that reply is null.
    /// </summary>
    private string m_message = string.Empty;
    /// <summary>
    /// Set after each connectStart and cleared by the callbacks. While it is true main returns
    /// early, but an active download still gets its main call first.
    /// </summary>
    private bool m_wait;

    /// <summary>
    /// Set by the resource-check reply, including a null reply, so the next main call starts the
    /// master-data pass.
    /// </summary>
    private bool m_next;
    /// <summary>
    /// True only when the resource-check reply put at least one loader entry into m_loaderInfo.
    /// main then runs a download before the master-data pass.
    /// </summary>
    private bool m_load;
    /// <summary>
    /// Set by the storage reply. main then saves push records, waits until m_shutter has been
    /// cleared and calls nextScene once.
    /// </summary>
    private bool m_goTop;
    /// <summary>
    /// Set when the tutorial-end reply carries flag 0. nextScene then shows a skip dialog instead
    /// of the main window.
    /// </summary>
    private bool m_tutorial;
    /// <summary>
    /// Download entries for sound and graphic CPK files, gathered by the resource-check reply.
    /// Entries are only appended, and the list is copied into an IResCpkLoader when the download
    /// starts.
    /// </summary>
    private List<IResCpkManager.IResCpkLoader.CpkLoaderObject> m_loaderInfo = new List<IResCpkManager.IResCpkLoader.CpkLoaderObject>();
    /// <summary>
    /// Non-null only while a download is in progress. Its completion delegate starts the
    /// master-data pass and sets this back to null, which ends the forwarding in draw, exit and
    /// onApplicationPause.
    /// </summary>
    private DownLoadScene m_download;

    private CautionObject m_caution;

    /// <summary>
    /// True while the tutorial skip dialog is shown. main returns at once until either dialog
    /// button clears it.
    /// </summary>
    private bool m_skip_caution_falg;

    /// <summary>
    /// Transition effect that is drawn and updated only once m_goTop is set. onGui clears it when
    /// onGuimain returns true, and main holds the scene switch until then.
    /// </summary>
    private MultiTouchShutter m_shutter;

    /// <summary>
    /// Records a success reply from the condition thread. nextScene uses it to set and save
    /// ALVEDEXCondition.connect.
    /// </summary>
    private bool m_ALVEDEXCondition_flag;

    /// <summary>
    /// Store checker run in init and again on every draw. Its own overlay is drawn whenever run
    /// returns false.
    /// </summary>
    private AndroidStoreManager.GooglePlay_CheckObject checker = new AndroidStoreManager.GooglePlay_CheckObject();

    /// <summary>
    /// Result of PushSaveData.CheckPushLocalFile in init. It gates saving the push file on m_goTop
    /// and the two push threads in the direct master-data pass.
    /// </summary>
    private bool m_pushInit_checker;

    /// <summary>
    /// When true, nextScene adds a WebMenu for NetworkConnectList.INFORMATION alongside the main
    /// window.
    /// </summary>
    private bool m_isWebView;

    //--------------------------------------------------------------------------
    /**
     * @brief コンストラクタ
     */
    //--------------------------------------------------------------------------
    public InformationScene(MenuScene manager ,bool isWebView=true) {
        m_manager = manager;

        m_isWebView = isWebView;
    }

    public override bool isDrawGuide()
    {
        return false;
    }

    //----------------------------------------------------------------------
    /**
     * @brief 初期化
     */
    //----------------------------------------------------------------------
    public override void init()
    {
        // The shutter is created here but is only drawn and updated after m_goTop is set.
        LocalSaveData.logoSceneTime = string.Empty;
        m_shutter = MultiTouchShutter.createObject(-45 + GameParameter.getRandum(90), 100, 100, 320f + 125f, 320f + 125f, 240f + 120f, 240f);
        PushSaveData.init();

        // Checked after PushSaveData.init. The result is kept for main, which queues the push
        // ticket and record threads and saves the push file only when it is true.
        m_pushInit_checker = PushSaveData.CheckPushLocalFile();

        if (m_pushInit_checker)
        {
            LocalSaveData.m_push_isLoad = true;
            
        }

       

        checker.run(m_manager);


        // Captured once here and sent as the id field by createSavIDFVAndAndroidIDThread.
        TermID = DeviceMemory.getIDFV();
    }

    //--------------------------------------------------------------------------
    /**
     * @brief メイン
     */
    //--------------------------------------------------------------------------
    public override void main(IResInput input) {
        // The tutorial skip dialog blocks all scene logic, the download included, until a button
        // is pressed.
        if (m_skip_caution_falg) return;

        // The download is updated before the m_wait check, so it keeps running while main
        // otherwise waits for its completion delegate.
        if (m_download != null) {
            m_download.main(input);
        }

        //--- クリック解除待ち ---
        if (m_wait) {
            return;
        }

        //--- 最初に戻る
        if (m_goTop) {
            // The push file is saved on every main call while m_goTop waits for the shutter, not
            // just once.
            if (m_pushInit_checker)
            {
                PushSaveData.SavePushLocalFile();
            }

          
            //メインメニューへ遷移
            if (m_shutter != null)
            {
                // シャッター演出が終わってへん場合はここで帰ってや
                return;
            }



            // メインメニュー画面への遷移を行わせていただきます・・・ (//∇//)
            nextScene();
            // Clearing m_goTop after nextScene keeps the switch from running twice. If the
            // tutorial dialog opens, m_skip_caution_falg also stops main from here on.
            m_goTop = false;

            return;
        }

        // The resource-check reply sets m_next. m_load then picks between downloading CPK files
        // first and starting the master-data pass at once.
        if (m_next) {
            if (m_load) {
                m_next = false;

                // DownLoadScene keeps this delegate, which starts the master-data threads without
                // the two push threads. Setting m_download to null afterwards hands drawing back
                // to this scene.
                m_download = new DownLoadScene(delegate { 
                    m_manager.connectStart(
                        new NetworkThreadObject[]{
                            NetworkThread.createMasterVersionThread(m_manager, (str) => { }, NetworkSetting.IS_DUMMY_CONNECT_TITLE),
                        NetworkThread.createloadMasterUnitThread(m_manager, false),
                        NetworkThread.createloadMasterShipThread(m_manager, false),
                        NetworkThread.createloadMasterCharacterThread(m_manager, false),
                        NetworkThread.createloadMasterOpThread(m_manager, false),
                        NetworkThread.createloadMasterItemThread(m_manager, false),
                        NetworkThread.createloadMasterSkillThread(m_manager, false),
                        NetworkThread.createLoadSaveDataThread(m_manager, false),
                        NetworkThread.createLoadSaveDataV3Thread(m_manager, false),
                        this.createBaseInfoThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE),
                        this.createTutrialEndCheckThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE),
                        this.createLoadStorage(NetworkSetting.IS_DUMMY_CONNECT_TITLE)

                        }
                        );
                    m_download = null;
                });
                    
               

                // The loader receives a copy of the entries gathered by the resource-check reply.
                // m_wait is then set, so only m_download.main runs until the delegate is used.
                IResCpkLoader cpkLoader = new IResCpkLoader(m_loaderInfo.ToArray());
                m_download.init(cpkLoader);

                m_wait = true;
            }
            else {
                // Without downloads the master-data pass starts directly. The last two entries are
                // null when init found no push file, which leaves the ticket fetch and push record
                // send out of the array.
                m_manager.connectStart(
                    new NetworkThreadObject[]{
                        NetworkThread.createMasterVersionThread(m_manager, (str) => { }, NetworkSetting.IS_DUMMY_CONNECT_TITLE),
                        NetworkThread.createloadMasterUnitThread(m_manager, false),
                        NetworkThread.createloadMasterShipThread(m_manager, false),
                        NetworkThread.createloadMasterCharacterThread(m_manager, false),
                        NetworkThread.createloadMasterOpThread(m_manager, false),
                        NetworkThread.createloadMasterSkillThread(m_manager, false),
                        NetworkThread.createloadMasterItemThread(m_manager, false),
                        NetworkThread.createLoadSaveDataThread(m_manager, false),
                        NetworkThread.createLoadSaveDataV3Thread(m_manager, false),
                        this.createBaseInfoThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE),
                        this.createTutrialEndCheckThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE),
                        this.createLoadStorage(NetworkSetting.IS_DUMMY_CONNECT_TITLE),
                                                //プッシュ送信
                        m_pushInit_checker ?LocalSaveData.createGetTicketThread(MenuScene.m_instance, false, null, false, string.Empty):null,
                        m_pushInit_checker ?PushSaveData.createSendPushRecordThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE):null
                        }
                        );
                // Clearing m_next stops this pass from starting again. The storage reply later
                // clears m_wait and sets m_goTop.
                m_next = false;
                m_wait = true;
            }

            return;
        }


        //******************************************
        //* チケットと認証情報保存メッセージ送信
        //******************************************

        bool idfv_android_save_file = this.isIDFVAndroidIDCheck();


        // This first pass must finish before the master-data pass below. The condition thread and
        // the device-ID thread each delete the ticket when they succeed, so each one is preceded
        // by its own ticket fetch. A null entry leaves that step out of the array: no ticket fetch
        // once ALVEDEXCondition.connect is set, and no ID send once the saved ID file matches the
        // current user.
        m_manager.connectStart(
			new NetworkThreadObject[]{
                this.createCheckResourceThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE),
                //非GGF継ぎ?
                !ALVEDEXCondition.connect ? LocalSaveData.createGetTicketThread(m_manager, false) : null,
                //現状のステータス
                this.createSaveConditionThread(false),
                //非GGF用情報保存
                !idfv_android_save_file ? LocalSaveData.createGetTicketThread(m_manager, false) : null,
                //非GGF用情報送信
                !idfv_android_save_file ? this.createSavIDFVAndAndroidIDThread(false)      : null
			}
			);
        // The resource-check reply clears this flag and sets m_next, which moves main on to the
        // master-data pass.
        m_wait = true;
    }

    //--------------------------------------------------------------------------
    /**
     * @brief 描画
     */
    //--------------------------------------------------------------------------
    public override void draw() {
        // While downloading, only the download screen is drawn, and the background, shutter and
        // store checker are skipped.
        if (m_download != null) {
            m_download.draw();
            return;
        }

        // The background sprite is drawn from the origin over 720 by 480 with an identity matrix.
        IRes2DManager.drawSprite("Image/connect_bg", 0, 0, 720f, 480f, 10, Matrix44.identity(), 1.0f, 1.0f, 1.0f, 1.0f, 0.0f, 0.0f, 1.0f, 1.0f);


        // The shutter shows only during the final transition. onGui updates it and clears it when
        // it is done.
        if (m_goTop && m_shutter != null)
        {
            m_shutter.draw();
        }

        // checker.run is called on every frame here, as well as in init, and its overlay appears
        // only while run returns false.
        if (!checker.run(m_manager))
        {
            checker.draw();
        }

    }

    //--------------------------------------------------------------------------
    /**
     * @brief フレーム描画
     */
    //--------------------------------------------------------------------------
    public void frame_draw(IRes.Math.Vector3 s) {
        // Draws m_message inside a fixed 590 by 256 rectangle anchored at the upper left.
        IRes2DManager.drawTextInside(m_message, 5, 5, 0, Color.black, 10, 10, TextAnchor.UpperLeft, new Rect(0, 0, 590, 256));
    }

    //----------------------------------------------------------------------
    /**
     * @brief ポップ
     */
    //----------------------------------------------------------------------
    public override void popFunc() {
        // The global dummy-send flag is set first. With IS_DUMMY_CONNECT_TITLE, the item, unit,
        // ship, character, option-part and design databases are also created locally.
        GlobalDatas.m_dummySend = true;
        if (NetworkSetting.IS_DUMMY_CONNECT_TITLE) {
            DataBaseItem.create();
            // 仮データ
            DataBaseUnit.create();
            DataBaseWarShip.create();
            DataBaseChara.create();
            DataBaseOptionParts.create();
            DataBaseDesign.create();
        }
        // Marks the user as logged in and writes the save file before any sound work.
        LocalSaveData.is_login = 1;
        LocalSaveData.save_file();

        // All sound setup is skipped when the flow is heading to the version-2 main.
        if (!IResSceneManager.isGoToVer2Main)
        {
            // BGM starts only when no CPK download was needed, because m_load stays true after a
            // download.
            if (!m_load)
            {
                IResSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(2));
            }

            if (IResSceneManager.m_soundManager != null) {
                // A mute value of 0 applies the saved volumes. Any other value sets all three to
                // 0; for example, mute 1 silences BGM, SE and voice while the saved values stay
                // unchanged.
                if (LocalSaveData.mute == 0) {
                    IResSceneManager.m_soundManager.BgmVolume = LocalSaveData.bgm_volume;
                    IResSceneManager.m_soundManager.SeVolume = LocalSaveData.se_volume;
                    IResSceneManager.m_soundManager.VoiceVolume = LocalSaveData.voice_volume;
                }
                else {
                    IResSceneManager.m_soundManager.BgmVolume = 0;
                    IResSceneManager.m_soundManager.SeVolume = 0;
                    IResSceneManager.m_soundManager.VoiceVolume = 0;
                }
            }
        }
    }

    //----------------------------------------------------------------------
    /**
     * @brief 次のシーンへ
     */
    //----------------------------------------------------------------------
    private void nextScene() {
        // Tips are hidden before the reload below.
        Tips.Visibility = false;

        // The condition reply only sets the flag, and the shared ALVEDEXCondition.connect is set
        // and saved here. Later first passes therefore skip both the condition send and its ticket
        // fetch.
        if (m_ALVEDEXCondition_flag) {
            ALVEDEXCondition.connect = true;
            ALVEDEXCondition.saveCoonect();
        }

        // Sound is stopped and shut down before the file loader mounts change.
        if (!IResSceneManager.isGoToVer2Main) {
            IResSceneManager.m_soundManager.stopBGM();
            IResSceneManager.m_soundManager.stopSeAll();
            IResSceneManager.m_soundManager.exit();
        }
        FileLoader.exit();
        // FileLoader is rebuilt from the graphic CPK mount list, which the download callbacks
        // update through addCpk_Version.
        FileLoader.init(LocalSaveData.m_graphicCpkManager.getCpkMountList());
        if (!IResSceneManager.isGoToVer2Main) {
            IResSceneManager.m_soundManager.exit();
            // The sound manager is reinitialised with the sound CPK mount list, matching the
            // graphic remount above.
            IResSceneManager.m_soundManager.init(true, LocalSaveData.m_soundCpkManager.getCpkMountList());
        }
        // Each database below is created after the remount and before any next scene is added.
        DataBaseAbilityText.create();

        DataBaseOperator.create();

        CharacterSubSkill.createDataBase();

        SkillExpDatabase.createDatabase();

        CharacterGrowthTypeDatabase.createDataBase();

        GameParameter.createSoundDB();

        DataBaseHomeBase.create();

        DataLoadExternal.create();

        SpecialWordDataBase.createDatabase();

        DataBaseVoice.create();

        MenuScene.m_instance.createGuidance();
        // Ver3Mode hands off to the V3 home scene and skips the tutorial check, the frameDraw flag
        // and the main window.
        if (TitleSceneManager_V3.Ver3Mode)
        {
            m_manager.GoToHomeScene_V3();
        }
        else
        {
            IResSceneManager.frameDraw = true;

            if (m_tutorial == true)
            {


                // Setting this before the dialog exists keeps main, and so the m_goTop path and
                // the download, from running while the choice is pending. Both buttons clear it
                // after replacing the scene.
                m_skip_caution_falg = true;
                CautionObjectYesNo.createAddObject(
                    /*Yes*/delegate
                    {
                        // Yes sends the tutorial tracking event and replaces the scene with
                        // TutorialSkipScene.
                        Partytrack.sendEvent(PartyTrackDefine.get_event_tutorial());
                        m_manager.clearAddScene(new TutorialSkipScene(m_manager,0));
                        m_caution = null;
                        m_skip_caution_falg = false;
                    },
                    /*No*/ delegate
                    {
                        // No replaces the scene with the first tutorial window and sends no event.
                        m_manager.clearAddScene(new TutorialTopWindow01(m_manager,0));
                        m_caution = null;
                        m_skip_caution_falg = false;
                    },
                    new IResStringData[] { IResStringData.createObject("チュートリアルをスキップしますか？", 1f, Color.white) });
            }
            else
            {
                // m_isWebView, set by the constructor and true by default, decides whether the
                // information WebMenu is added with the main window.
                if (!m_isWebView)
                {
                    m_manager.clearAddScene(new MainWindow(m_manager, false,false)); 
                }
                else
                {
                    m_manager.clearAddScene(new MainWindow(m_manager, false, false), new WebMenu(false, m_manager, NetworkConnectList.INFORMATION));
                }
               
            }
        }
    }
    //----------------------------------------------------------------------
    /**
     * @brief GUI描画
     */
    //----------------------------------------------------------------------
    public override void onGui() {

        // The shutter is advanced only during the final transition, and clearing it here is what
        // lets main call nextScene.
        if (m_shutter != null && m_goTop == true)
        {        
            if (m_shutter.onGuimain())
            {

                m_shutter = null;

            }
        }
    }

    //--------------------------------------------------------------------------
    /**
     * @brief 接続:お知らせ情報取得
     */
    //--------------------------------------------------------------------------
    private NetworkThreadObject getServerInformation(bool dummy = true) {
        // Builds a request whose dummy field is 1. The reply clears m_wait and fills m_message,
        // which frame_draw shows.
        return new NetworkThreadObject(
            delegate {
                PrilaLio.GameConnectProt.server_information_Q prot_send = new PrilaLio.GameConnectProt.server_information_Q();

                prot_send.dummy = 1;
                return prot_send;
            },
            m_manager.createSuccessCall(
                delegate(PrilaLio.GameConnect.GssProtocolBase r) {
                    m_wait = false;

                    // A null reply yields a fixed multi-line notice instead of server text.
                    if (r == null) {
                        m_message = "運営からのお知らせ！・サーバーダウン中\n" +
                    "・サーバーダウン中\n" +
                    "・サーバーダウン中\n" +
                    "・サーバーダウン中\n" +
                    "・サーバーダウン中\n" +
                    "・サーバーダウン中\n" +
                    "・サーバーダウン中\n" +
                    "・サーバーダウン中\n" +
                    "・サーバーダウン中\n" +
                    "・サーバーダウン中\n" +
                    "・サーバーダウン中\n" +
                    "・サーバーダウン中\n" +
                    "・サーバーダウン中\n" +
                    "・サーバーダウン中\n" +
                    "・サーバーダウン中\n" +
                    "・サーバーダウン中\n" +
                    "・サーバーダウン中\n" +
                    "・サーバーダウン中\n" +
                    " 復旧時期の告知などを行う場所";

                        return;

                    }
                    PrilaLio.GameConnectProt.server_information_R result = (PrilaLio.GameConnectProt.server_information_R)r;

                    m_message = result.information;


                    // A missing information string becomes empty, so frame_draw is never given
                    // null.
                    if (m_message == null)
                    {
                        m_message = string.Empty;
                    }
                }
            ),
            m_manager.createErrorCall(
                delegate {
                }
            ), dummy);
    }

    //----------------------------------------------------------------------
    /**
     * @brief 接続:リソース確認
     * @param[in] flag ダミー受信フラグ
     */
    //----------------------------------------------------------------------
    private NetworkThreadObject createCheckResourceThread(bool dummy = true) {
        return new NetworkThreadObject(
            delegate {
                // Request for the resource version check, sent with a fixed current_version
                // string.
                PrilaLio.GameConnectProt.resource_version_check_Q prot_send = new PrilaLio.GameConnectProt.resource_version_check_Q();

                prot_send.current_version = "000000";

                return prot_send;
            },
            m_manager.createSuccessCall(
                delegate(PrilaLio.GameConnect.GssProtocolBase r) {
                    // A null reply still moves main on to the master-data pass, with no download.
                    if (r == null) {
                        m_load = false;
                        m_next = true;
                        m_wait = false;
                        return;
                    }
                    m_next = true;
                    m_load = false;
                    PrilaLio.GameConnectProt.resource_version_check_R res = (PrilaLio.GameConnectProt.resource_version_check_R)r;

                    // When num is 0, the reply moves on with m_load false and leaves m_loaderInfo
                    // and the local CPK lists untouched.
                    if (res.num == 0) {
                        m_wait = false;
                        return;
                    }

                    // The server URL list is stored before any NetworkConnectList URL below is
                    // built.
                    NetworkConnectList.resource_base_path = res.url_list;

                    //--- SoundCPKのバージョン取得 ---
					IResCpkManager.RSDFReader rsdfReader2 = new RSDFReader(
							);
                    // The sound version list is read from a server file, while the graphic list
                    // below comes from res.version_list in the reply.
                    rsdfReader2.readRSDFToServer(NetworkConnectList.createSoundVersionFileUrl());	
                    List<string> loadList2 = rsdfReader2.getLoadList(LocalSaveData.m_soundCpkManager);
                    for (int i = 0; i < loadList2.Count; ++i) {
                        // Each name in the sound load list becomes one loader entry holding its
                        // URL, directory URL, local full path and CPK name. Its delegate records
                        // name, size and version in the sound manager when it is called.
                        m_loaderInfo.Add(new IResCpkManager.IResCpkLoader.CpkLoaderObject(
                            NetworkConnectList.createDownLoadSoundCpkUrlPath(loadList2[i]),
                            NetworkConnectList.createDownLoadSoundCpkUrlPathDir(loadList2[i]),
                            LocalSaveData.m_soundCpkManager.getCpkFullPath(loadList2[i]),
                            loadList2[i],
                            LocalSaveData.m_soundCpkManager.createCpkName(loadList2[i]),
                            delegate(string name, int size, string v) {
                                LocalSaveData.m_soundCpkManager.addCpk_Version(name, size, v);
                            }
                            )); 
                    }

					// Sound CPKs on the reader's delete list are removed right after the load list
					// is taken.
					LocalSaveData.m_soundCpkManager.deleteCpk (rsdfReader2.getDeleteList ());

					// A fresh reader keeps the graphic load and delete lists apart from the sound
					// ones.
					rsdfReader2 = new RSDFReader(
					);
					// Graphic entries are built the same way against the graphic manager, so
					// m_loaderInfo holds the sound entries followed by the graphic ones.
					rsdfReader2.readRSDFToServer(LocalSaveData.m_graphicCpkManager,res.version_list);	
					loadList2 = rsdfReader2.getLoadList(LocalSaveData.m_graphicCpkManager);
					for (int i = 0; i < loadList2.Count; ++i) {
						m_loaderInfo.Add(new IResCpkManager.IResCpkLoader.CpkLoaderObject(
							NetworkConnectList.createDownLoadCpkUrlPath(loadList2[i]),
							NetworkConnectList.createDownLoadCpkUrlPathDir(loadList2[i]),
							LocalSaveData.m_graphicCpkManager.getCpkFullPath(loadList2[i]),
							loadList2[i],
							LocalSaveData.m_graphicCpkManager.createCpkName(loadList2[i]),
							delegate(string name, int size, string v) {
								LocalSaveData.m_graphicCpkManager.addCpk_Version(name, size, v);
							}
						)); 
					}

					LocalSaveData.m_graphicCpkManager.deleteCpk (rsdfReader2.getDeleteList ());


                    // For example, two sound names and three graphic names give five entries and
                    // m_load true. With no names m_load stays false, and main starts the
                    // master-data pass directly.
                    if (m_loaderInfo.Count > 0) {

                        m_load = true;
                        
                
                    }

                    m_wait = false;

                }
            ), 
            m_manager.createErrorCall(
                delegate {
                }
            ), dummy);
    }

    //----------------------------------------------------------------------
    /**
     * @brief 接続:
     */
    //----------------------------------------------------------------------
    private NetworkThreadObject createLoadSaveDataThread(bool dummy = true) {
        return new NetworkThreadObject(
            delegate {
                PrilaLio.GameConnectProt.load_save_data_Q prot_send = new PrilaLio.GameConnectProt.load_save_data_Q();

                // Sends the local user ID. The reply's first save_data entry is passed to
                // GlobalDatas.m_userdata.createDataToServer.
                prot_send.user_id = LocalSaveData.getUserID();

                return prot_send;
            },
            m_manager.createSuccessCall(
                delegate(PrilaLio.GameConnect.GssProtocolBase r) {
                    try
                    {
                        // A null reply skips the user data and goes straight to the final
                        // transition.
                        if (r == null)
                        {

                            m_wait = false;
                            m_goTop = true;

                            return;
                        }

                        PrilaLio.GameConnectProt.load_save_data_R res = (PrilaLio.GameConnectProt.load_save_data_R)r;

                        GlobalDatas.m_userdata.createDataToServer(
                            res.save_data[0]);
                    }
                        
                    catch (System.Exception err)
                    {
                        // A failed cast or conversion is logged here, for example an empty
                        // save_data array, and the flow still continues to m_goTop below.
                        PsUtility.PrintStackTrace(err);
                    }

                    m_wait = false;
                    m_goTop = true;

                }
            ), 
            m_manager.createErrorCall(
                delegate {
                    // An error clears only m_wait. With m_next and m_goTop both false, the next
                    // main call starts the first pass again.
                    m_wait = false;
                }
            ), dummy);
    }

    //----------------------------------------------------------------------
    /**
     * @brief 接続:
     */
    //----------------------------------------------------------------------
    private NetworkThreadObject createLoadStorage(bool dummy = true)
    {
        return new NetworkThreadObject(
            delegate
            {
                PrilaLio.GameConnectProt.get_storage_info_Q prot_send = new PrilaLio.GameConnectProt.get_storage_info_Q();

                // Asks for the local user's storage limits. The reply writes the same four storage
                // counts that the base-info reply also writes.
                prot_send.user_id = LocalSaveData.getUserID();

                return prot_send;
            },
            m_manager.createSuccessCall(
                delegate(PrilaLio.GameConnect.GssProtocolBase r)
                {
                    try
                    {
                        // A null reply leaves the storage counts as they are and still starts the
                        // final transition.
                        if (r == null)
                        {

                            m_wait = false;
                            m_goTop = true;

                            return;
                        }

                        PrilaLio.GameConnectProt.get_storage_info_R res = (PrilaLio.GameConnectProt.get_storage_info_R)r;


                        GlobalDatas.m_userdata.m_unit_storage = res.unit_storage;

                        GlobalDatas.m_userdata.m_ship_storage = res.ship_storage;

                        GlobalDatas.m_userdata.m_char_storage = res.character_storage;

                        GlobalDatas.m_userdata.m_op_storage = res.option_part_storage;
                    }
                    catch (System.Exception err)
                    {
                        PsUtility.PrintStackTrace(err);
                    }

                    // This point is reached with or without an exception, and it is what sets
                    // m_goTop and ends the connect stage.
                    m_wait = false;
                    m_goTop = true;

                }
            ),
            m_manager.createErrorCall(
                delegate
                {
                    // Errors clear only m_wait and leave m_goTop false, so main goes back to
                    // building the first pass.
                    m_wait = false;
                }
            ), dummy);
    }

    //----------------------------------------------------------------------
    /**
     * @brief 接続:
     * @param[in] flag ダミー受信フラグ
     */
    //----------------------------------------------------------------------
    private NetworkThreadObject createTutrialEndCheckThread(bool dummy = true) {
        return new NetworkThreadObject(
            delegate {
                // When the tutorial end is already recorded locally, the send delegate returns
                // null instead of a request.
                if (LocalSaveData.m_tutorialEnd == 1)
                {
                    return null;
                }
                PrilaLio.GameConnectProt.get_tutorial_end_Q prot_send = new PrilaLio.GameConnectProt.get_tutorial_end_Q();
            
                prot_send.user_id = LocalSaveData.getUserID();

                return prot_send;
            },
            m_manager.createSuccessCall(
                delegate(PrilaLio.GameConnect.GssProtocolBase r) {
                    // A null reply leaves m_tutorial false, so nextScene goes to the main window.
                    if (r == null) return;
                    PrilaLio.GameConnectProt.get_tutorial_end_R res = (PrilaLio.GameConnectProt.get_tutorial_end_R)r;

                    // Flag 0 sets m_tutorial. Any other value queues a callback on
                    // IResSceneManager.m_callBack that stores m_tutorialEnd as 1 and saves, so
                    // later runs build no request.
                    if (res.flag == 0) {
                        m_tutorial = true;
                    }
                    else
                    {
                        IResSceneManager.m_callBack.Add(
                            new IResSceneManager.CallBack(
                                delegate()
                                {
                                    LocalSaveData.m_tutorialEnd = 1;
                                    LocalSaveData.save_file();
                                }
                                )
                                );
                    }
                }
            ), 
            m_manager.createErrorCall(
                delegate {
					// The error callback clears m_wait, while the success path leaves that to the
					// other replies.
					m_wait = false;
                }
            ), dummy);
    }


    //----------------------------------------------------------------------
    /**
     * @brief 接続:
     */
    //----------------------------------------------------------------------
    private NetworkThreadObject createBaseInfoThread(bool dummy = true) {
        return new NetworkThreadObject(
            delegate {
                PrilaLio.GameConnectProt.get_base_state_Q prot_send = new PrilaLio.GameConnectProt.get_base_state_Q();
                // Requests the local user's base state. The reply fills the storage counts, the
                // colony level and the maximum EN.
                prot_send.user_id = LocalSaveData.getUserID();
                return prot_send;
            },
            m_manager.createSuccessCall(
                delegate(PrilaLio.GameConnect.GssProtocolBase r) {
                    // A null reply is replaced by fixed values: base level 1, EN 200, friends 10,
                    // unit 30, ship 10, option part 30 and character 20.
                    if (r == null) {
                        r = new PrilaLio.GameConnectProt.get_base_state_R(){
                            base_level = 1,
                            en_max = 200,
                            friend_max = 10,
                            unit_storage = 30,
                            ship_storage = 10,
                            option_part_storage = 30,
                            character_storage=20,
                        };
                    }
                    PrilaLio.GameConnectProt.get_base_state_R prot_recv = (PrilaLio.GameConnectProt.get_base_state_R)r;
                    GlobalDatas.m_userdata.m_char_storage = prot_recv.character_storage;
                    GlobalDatas.m_userdata.m_unit_storage = prot_recv.unit_storage;
                    GlobalDatas.m_userdata.m_op_storage = prot_recv.option_part_storage;
                    GlobalDatas.m_userdata.m_ship_storage = prot_recv.ship_storage;
                    // The byte cast keeps only the low eight bits, so a level of 300 would be
                    // stored as 44.
                    GlobalDatas.m_userdata.m_colonyLevel = (byte)prot_recv.base_level;
                    GlobalDatas.m_userdata.m_maxEN = prot_recv.en_max;
                }
            ), 
            m_manager.createErrorCall(
                delegate {
                }
            ), dummy);
    }

    //----------------------------------------------------------------------
    /**
     * @brief 接続:イザナミ連携情報送信
     * @param[in] flag ダミー受信フラグ
     */
    //----------------------------------------------------------------------
    private NetworkThreadObject createSaveConditionThread(bool dummy = true) {
        return new NetworkThreadObject(
            delegate {

                // Once the condition has been saved as connected, the send delegate returns null.
                if (ALVEDEXCondition.connect) {
                    return null;
                }
                PrilaLio.GameConnectProt.condition_of_use_Q prot_send = new PrilaLio.GameConnectProt.condition_of_use_Q();

                // The user and ticket IDs are read when the request is built, and flag is fixed at
                // 1.
                prot_send.user_id = LocalSaveData.getUserID();
                prot_send.ticket_id = LocalSaveData.getTicketID();
                prot_send.flag = (byte)(1);

                return prot_send;
            },
            m_manager.createSuccessCall(
                delegate(PrilaLio.GameConnect.GssProtocolBase r) {
                    // This runs without inspecting r, so a null response also sets the flag and
                    // drops the ticket. ALVEDEXCondition.connect is only saved later, in nextScene.
                    m_ALVEDEXCondition_flag = true;
                    LocalSaveData.deleteTicketID();
                }
            ), 
            m_manager.createErrorCall(
                delegate {
                }
            ), dummy);
    }

    //----------------------------------------------------------------------
    /**
     * @brief イザナミ情報保存のダイアログ用ゲームコーポレーションID保存用スレッド
     * @param[in] flag ダミー受信フラグ
     */
    //----------------------------------------------------------------------
    private NetworkThreadObject createSavIDFVAndAndroidIDThread(bool dummy = true) {
        return new NetworkThreadObject(
            delegate {
                PrilaLio.GameConnectProt.save_androidid_idfv_Q prot_send = new PrilaLio.GameConnectProt.save_androidid_idfv_Q();

                // Sends the user ID, the ticket fetched just before in the first pass, the
                // terminal type and the ID captured in init.
                prot_send.user_id = LocalSaveData.getUserID();
                prot_send.ticket_id = LocalSaveData.getTicketID();
                prot_send.os_type = DeviceMemory.getTermType();
                prot_send.id = TermID;

                return prot_send;
            },
            m_manager.createSuccessCall(
                delegate(PrilaLio.GameConnect.GssProtocolBase r) {
                    // The ticket is dropped as soon as any success reply arrives, a null one
                    // included.
                    LocalSaveData.deleteTicketID();

                    //*******************************
                    //* IDFV/Android_ID保存処理
                    //*******************************
                    byte[] save_datas = null;
                    // The user ID is what gets saved, not the device ID. For example, user 12345
                    // becomes the string "12345", 10 bytes in UTF-16, which then goes through
                    // CipherSystem.cipher before fileWriter3Des.
                    string numstr = LocalSaveData.user_id.ToString();
                    //--- データを格納 ---
                    save_datas = System.Text.Encoding.Unicode.GetBytes(numstr);
                    save_datas = IResArchive.CipherSystem.cipher(save_datas);

                    bool flag = FileWriter.fileWriter3Des(save_datas, GameResourcesRoot.SAVE_FILE_IDFV_ANDROIDID);

                    //--- 保存に失敗 ---
                    if (!flag) {

                        // On a failed write any existing file is removed, so isIDFVAndroidIDCheck
                        // returns false and the next first pass sends the ID again.
                        if (System.IO.File.Exists(GameResourcesRoot.SAVE_FILE_IDFV_ANDROIDID)) {
                            System.IO.File.Delete(GameResourcesRoot.SAVE_FILE_IDFV_ANDROIDID);
                        }
                    }


                }
            ), 
            m_manager.createErrorCall(
                delegate {
                }
            ), dummy);
    }

    //----------------------------------
    /// シーンが閉じられた時の処理
    //----------------------------------
    public override void exit() {
        // Exit is forwarded only while a download is active.
        if (m_download != null) {
            m_download.exit();
        }
    }

    public override void onApplicationPause(bool flag) {
        if (m_download != null) {
            // Pause state is forwarded only while a download is active.
            m_download.onApplicationPause(flag);
        }
    }

    public override bool isDrawTips() {
        // Tips show only while the download screen is up.
        return !(m_download == null);
    }

    private bool isIDFVAndroidIDCheck() {

        //*******************************
        //* IDFV/Android_ID保存データ確認
        //*******************************
        byte[] save_datas = null;
        // Reads the file that createSavIDFVAndAndroidIDThread writes and follows its steps in the
        // other order: load, CipherSystem.analysis, UTF-16 decode, then integer parse.
        if (FileLoader.isFile(
            GameResourcesRoot.SAVE_FILE_IDFV_ANDROIDID)) {

            save_datas = FileLoader.loadFile3Des(
                GameResourcesRoot.SAVE_FILE_IDFV_ANDROIDID);

            // A null load deletes the file, so the next successful ID send writes it again.
            if (save_datas == null) {
                //--- 異常データだったので一度削除しておく ---
                System.IO.File.Delete(
                    GameResourcesRoot.SAVE_FILE_IDFV_ANDROIDID);
                return false;
            }
            save_datas = IResArchive.CipherSystem.analysis(save_datas);
            string numstr = System.Text.Encoding.Unicode.GetString(save_datas);
            try {
                //--- ローカルで保持していたユーザーIDと保存していたユーザーIDの比較
                if (int.Parse(numstr) == LocalSaveData.user_id) {
                    return true;
                }
            }
            catch {
                //--- データ変換に失敗 ---
            }
        }
        // A missing file, a mismatch or a parse failure all return false, which puts the ticket
        // fetch and the ID send back into the first pass.
        return false;
    }
}
