/*
 * Two menu sub-scenes. GuildWindow shows a background and two buttons, and only the Return button
 * reacts: its touch-up starts a fade-out, after which the scene pops itself. LoadSaveDataScene
 * starts one save-data request on its first frame and waits while the request is in flight. On
 * success it runs a DownLoadScene if a loader was given, then replaces the menu stack with
 * MainWindow. On failure it shows an error message, and a touch starts the same request again.
 */
using System;
using UnityEngine;

/// <summary>
/// ギルド画面のクラス
/// かなり簡易的な物
/// </summary>
internal class GuildWindow : MenuScene.MenuSubScene
{
    /// <summary>
    /// Index into Texts, m_poss and m_buttonObjects; Max sizes those arrays, so all three must keep
    /// the same order and length.
    /// </summary>
    public enum ListTopTable
    {
        Guild,
        Return,
        Max
    }

    private MenuScene m_manager;

    protected FadeObject m_fader;

    /// <summary>
    /// Button labels and positions are read by index n in init, so each needs at least Max entries.
    /// </summary>
    public string[] Texts = { "ギルド", "戻る"};
    public UnityEngine.Vector3[] m_poss = { new UnityEngine.Vector3(110.0f,120.0f,0.0f),
        new UnityEngine.Vector3(110.0f,400.0f,0.0f)
    };

    protected SpriteAnimeObject m_obj = new SpriteAnimeObject();
    protected IResTouchButton[] m_buttonObjects = new IResTouchButton[(int)ListTopTable.Max];
    private IResWindowFrame m_frame = new IResWindowFrame();
    /// <summary>
    /// Choice made on touch-up, kept while the fade-out plays and acted on once the fade ends; -1
    /// means nothing chosen.
    /// </summary>
    public int m_nextIndex = -1;

    /*!
     * @brief      コンストラクタ
     * 
     *             コンストラクタ
     */
    public GuildWindow(MenuScene scene)
    {
        m_manager = scene;
    }

    /*!
     * @brief      初期化
     * 
     *             初期化
     */
    public override	void init()
    {
        // restart also runs on the first entry, so the fade-in and the label are set up the same
        // way both times.
        restart();

        //----------------------------------------------------------
        //背景画像
        IRes2DManager.loadTexture(GameResourcesRoot.TEXTURE_PATH + "tit_bg1.png");
        
        
        // Each button takes its label and position from the same index, for example n = 1 gives
        // the button labelled 戻る at (110, 400).
        for (int n = 0; n < (int)ListTopTable.Max; n++)
        {
            
            m_buttonObjects[n] = new IResTouchButton();
            m_buttonObjects[n].Text = Texts[n];
            m_buttonObjects[n].Width = 180;
            m_buttonObjects[n].Height = 100;
            m_buttonObjects[n].Pos = m_poss[n];
        }
        dni = 0;
    }

    /*!
     * @brief      リスタート
     * 
     *             出戻りするときに呼ばれる
     */
    public override	void restart()
    {
        // A new fade-in is created on every return to this scene, and callMain ignores input until
        // it ends.
        m_fader = FadeObject.createObject(FadeObject.FADE_TYPE_IN, 30);
        m_manager.test = "ギルドWindow画面";
        dni = 0;
    }

    /*!
     * @brief メイン
     */
    public override	void main(IResInput input)
    {
        callMain(input);
    }

    /*!
     * @brief      メイン
     * 
     *             メインルーチン
     */
    public int callMain(IResInput input)
    {
        // The fader advances before any input is read, so input is ignored during both the fade-in
        // and the fade-out.
        m_fader.main();
        
        if (!m_fader.isEnd())
            return (int)MenuScene.ReturnValue.NONE;

        // When a fade ends m_nextIndex holds the choice made before it: -1 after a fade-in, Return
        // after the fade-out started below.
        switch (m_nextIndex)
        {
            case (int)ListTopTable.Guild:
                //他のシーンは追加しない
                break;
            case (int)ListTopTable.Return:
                m_manager.popScene(1);
                break;
        }
        // The choice is cleared at once, so popScene is called only once per fade-out.
        m_nextIndex = -1;

        if (input.isTouch(0))
        {
            for (int n = 0; n < (int)ListTopTable.Max; n++)
            {
                // Only the Return button is tested, so a touch on the Guild button does nothing.
                if (n == (int)ListTopTable.Return && m_buttonObjects[n].isTouchUp(input))
                {
                    m_nextIndex = n;
                    // Swapping in a fade-out makes the next frames return early until it ends; the
                    // pop then happens in the switch above.
                    m_fader = FadeObject.createObject(FadeObject.FADE_TYPE_OUT, 30);


                    break;
                }
            }
        }
        return (int)MenuScene.ReturnValue.NONE;
    }
        
    /*!
     * @brief     メイン
     * 
     *           メインルーチン
     */
    public override	void fiexdMain()
    {

    }
        
    /*!
     * @brief          描画
     * 
     *               2d描画
     */
    public override	void draw()
    {
        drawMain(new IRes.Math.Vector3(0, 0, 0));
        // The fader is drawn after the scene so that it covers the background and the buttons.
        m_fader.draw();
    }

    /*!
     * @brief          描画
     * 
     *               2d描画
     */
    public void drawMain(IRes.Math.Vector3 scroll)
    {
        //--------------------------------------------------------------------------------
        // 背景
        IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "tit_bg1.png", -1, -3, 800, 480, 10.0f,
            IRes.Math.Matrix44.createTranslate(0, 0, 0), 0.0f + 0.5f, 0.0f + 0.5f, 0.0f + 0.5f, 1, 0, 0, (float)440 / 512, 1);

        for (int n = 0; n < (int)ListTopTable.Max; n++)
        {
            m_buttonObjects[n].draw();
        }
    }

    /*!
     * @brief      終了
     * 
     *           終了
     */
    public override	void exit()
    {

    }
}

/// <summary>
/// セーブデータロード画面
/// </summary>
class LoadSaveDataScene : MenuScene.MenuSubScene
{
    /// <summary>ロード</summary>
    IResCpkManager.IResCpkLoader m_loaderInfo;
    /// <summary>
    /// These flags form a small state machine that main and draw both read: connect_flag asks for a
    /// request, nowLoading_flag waits for a reply, next with no isError means success, and isError
    /// means the error screen.
    /// </summary>
    bool isError = false;//エラー
    bool next = false;//進める
    bool connect_flag;
    bool nowLoading_flag;
    DownLoadScene m_download;
    MenuScene m_manager;
    
    static NetworkThreadObject.connectSetup diy;
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="manager">管理者</param>
    /// <param name="loader">ローダー</param>
    public LoadSaveDataScene(MenuScene manager,IResCpkManager.IResCpkLoader loader)
    {
        m_manager = manager;
        m_loaderInfo = loader;
    }

    /// <summary>
    /// 下部メニュー表示
    /// </summary>
    /// <returns></returns>
    public override bool isDrawGuide()
    {
        return false;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public override void init()
    {
        IResSceneManager.setCameraOffset(0f, 0f, -100f);

        LocalSaveData.deleteTicketID();
        connect_flag = true;
        // nowLoading_flag starts true so that draw shows only the background until the first
        // reply.
        nowLoading_flag = true;

        // Without a loader no DownLoadScene exists, so after a successful load main goes straight
        // to MainWindow.
        if (m_loaderInfo != null)
        {
            // The completion delegate mounts the downloaded packages, builds the databases, then
            // clears m_download; main takes that null as the signal to move on.
            m_download = new DownLoadScene(delegate()
            {
                FileLoader.addBindCpk(LocalSaveData.m_graphicCpkManager.getCpkMountList());
                IResSceneManager.m_soundManager.addCpk(LocalSaveData.m_soundCpkManager.getCpkMountList());

                DataBaseAbilityText.create();
                DataBaseOperator.create();

                CharacterSubSkill.createDataBase();
                SkillExpDatabase.createDatabase();
                CharacterGrowthTypeDatabase.createDataBase();
                DataBaseHomeBase.create();
                GameParameter.createSoundDB();
                DataLoadExternal.create();
                SpecialWordDataBase.createDatabase();
                DataBaseVoice.create();

                m_download = null;
            });
            m_download.init(m_loaderInfo);
        }
    }

    /// <summary>
    /// メイン
    /// </summary>
    /// <param name="input">インプット</param>
    public override void main(IResInput input)
    {
        // The request is started on the first call to main, not in init, and the flag is cleared
        // so it is sent only once per attempt.
        if (connect_flag)
        {
            m_manager.connectStart(new NetworkThreadObject[1]{
				createLoadSaveDataThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE)
			});
            connect_flag = false;
            nowLoading_flag = true;
        }
        else if (nowLoading_flag)
        {
            // No input is handled while a reply is awaited.
            return;
        }
        else if (!isError && next)
        {
            // Each frame goes to the download until its completion delegate sets m_download to
            // null.
            if (m_download != null)
            {
                m_download.main(input);
            }
            else
            {
                // Replaces the whole menu stack, so this scene is not returned to.
                m_manager.clearAddScene(new MenuScene.MenuSubScene[1]{
				    new MainWindow(m_manager,false,false)
			    });
            }
        }
        else if (input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH)
        {
            // Reached only on the error screen (isError set, or next still false): a touch queues
            // a new request for the next frame.
            connect_flag = true;
        }
    }

    /// <summary>
    /// 固定メイン
    /// </summary>
    public override void fiexdMain()
    {
    }

    /// <summary>
    /// 描画
    /// </summary>
    public override void draw()
    {
        //背景
        IRes2DManager.drawSprite("Image/connect_bg", 0f, 0f, 720f, 480f, 10f, IRes.Math.Matrix44.identity(), 1f, 1f, 1f);
        // The background is drawn every frame; while waiting, nothing else is drawn.
        if (nowLoading_flag)
        {
            return;
        }
        else if (!isError && next)
        {
            if (m_download != null)
            {
                m_download.draw();
            }
            return;
        }
        //エラー文
        IRes2DManager.drawText("サーバーへの通信エラーが発生しました。" + "\n" + "電波の良い場所で、再度通信を行ってください。" + "\n" + "画面をタッチで再度通信を行います"
            , 361f, 241f, 0f, Color.black, 10f, 10f, TextAnchor.MiddleCenter);
        // The same text is drawn black and offset one pixel, then white on top, which gives it a
        // drop shadow.
        IRes2DManager.drawText("サーバーへの通信エラーが発生しました。" + "\n" + "電波の良い場所で、再度通信を行ってください。" + "\n" + "画面をタッチで再度通信を行います"
            , 360f, 240f, 0f, Color.white, 10f, 10f, TextAnchor.MiddleCenter);
    }

    /// <summary>
    /// リスタート
    /// </summary>
    public override void restart()
    {
    }

    /// <summary>
    /// 終了時
    /// </summary>
    public override void exit()
    {
        // A download still running is told that the scene is exiting.
        if (m_download != null)
        {
            m_download.exit();
        }
    }

    /// <summary>
    /// 右下電子的レビュー部分表示
    /// </summary>
    /// <returns></returns>
    public override bool isDrawEN()
    {
        return false;
    }

    /// <summary>
    /// ローディング
    /// </summary>
    /// <returns></returns>
    public override bool isDrawTips()
    {
        // Tips are shown only while a download is in progress.
        return m_download != null;
    }

    /// <summary>
    /// 接続変更
    /// </summary>
    /// <returns></returns>
    public override NetworkThreadObject[] startConnect()
    {
        return null;
    }

    /// <summary>
    /// セーブデータ読込通信の作成
    /// </summary>
    /// <param name="dummy"></param>
    /// <returns></returns>
    private NetworkThreadObject createLoadSaveDataThread(bool dummy = true)
    {
        // The request carries only the local user id. Both the success and error callbacks set the
        // flags that main polls.
        return new NetworkThreadObject(
            new NetworkThreadObject.connectSetup(delegate()
            {
                return new PrilaLio.GameConnectProt.load_save_data_Q()
                {
                    user_id = LocalSaveData.getUserID(),
                };
            }), m_manager.createSuccessCall(new NetworkThreadObject.connectSuccess(delegate(PrilaLio.GameConnect.GssProtocolBase r)
            {
                try
                {
                    // A null reply takes the offline path and is treated as success.
                    if (r == null)
                    {
                        //問題なくオフライン処理
                        next = true;
                        nowLoading_flag = false;
                        isError = false;
                        return;
                    }
                    //サーバーから来たデータをセーブデータに入れる
                    PrilaLio.GameConnectProt.load_save_data_R rr = (PrilaLio.GameConnectProt.load_save_data_R)r;
                    //受信したデータを追加
                    GlobalDatas.m_userdata.createDataToServer(rr.save_data[0]);

                    // The flags are set only after the data has been stored, so main moves on only
                    // with user data in place.
                    next = true;
                    nowLoading_flag = false;
                    isError = false;
                }
                catch (System.Exception e)
                {
                    ZenleVo.PsUtility.PrintStackTrace(e);
                }
            })), m_manager.createErrorCall(delegate()
            {
                //もう一回同じ処理
                next = false;
                // Clearing nowLoading_flag with isError set makes draw show the error text and
                // main wait for a touch.
                isError = true;
                nowLoading_flag = false;
            }), dummy, 200);
    }
    public override void onApplicationPause(bool flag)
    {
        // Pause and resume are passed to a running download.
        if (m_download != null)
        {
            m_download.onApplicationPause(flag);
        }
    }
}
