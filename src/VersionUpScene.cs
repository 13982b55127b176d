/*
 * Runs an app version check and then either moves on to the next scene or blocks the game behind
 * an update notice. startConnect supplies one network thread. Its success callback sets m_flag
 * when the server reports version_flag 1, and then clears m_wait. Until that happens, main does
 * nothing. Afterwards, main either replaces this scene with ImportantScene or, when an update is
 * required, waits for a tap on the button to open the store page. draw shows the notice only while
 * m_flag is set.
 */
using IRes;
using PrilaLio;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using UnityEngine;

class VersionUpScene : MenuScene.MenuSubScene
{
    MenuScene m_manager;

    bool m_networkDummey;

    /// <summary>
    /// Starts true, so main returns at once until the version check callback has run.
    /// </summary>
    bool m_wait = true;

    SpriteAnimeObject m_anim = new SpriteAnimeObject();
    IResTouchButton m_button = new IResTouchButton();

    /// <summary>
    /// Set only by a response with version_flag 1; otherwise stays false, which means no update is
    /// required.
    /// </summary>
    bool m_flag = false;

    public VersionUpScene(MenuScene manager)
    {
        m_manager = manager;
    }

    public override bool isDrawGuide()
    {
        return false;
    }

    public override NetworkThreadObject[] startConnect()
    {
        return new NetworkThreadObject[]{createAppVersionThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE)};
    }

    public override void init()
    {
        if(m_networkDummey)
        {
            IResSceneManager.getInstance().connect_index = 5;
            NetworkConnectList.CONNECT_NUMBER = IResSceneManager.getInstance().connect_index;
            IResSceneManager.getInstance().http_base = NetworkConnectList.HTTPS_BASE_PATH;
        }

        IResSceneManager.TouchEffect.enableEffect(true);
        IResSceneManager.updateViewRect_Normal();
        IResSceneManager.frameDraw = true;

       
        // The animation and button are prepared only if the update flag is already set when init
        // runs.
        if( ! m_flag )
        { return; }


        m_anim.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");
        m_anim.ChangeSeq( 0 );  // 指定シーケンスを開始する
        m_anim.Update();
        m_button.Width = 230;
        m_button.Height = 65;
        m_button.Pos.Set(360 , 390 , 0);
    }

    public override void main(IResInput input)
    {
        if (m_wait)
        { return; }



        // No update is required, so the scene moves straight on without showing anything.
        if (!m_flag)
        {
            if (m_networkDummey)
            {
                IResSceneManager.getInstance().connect_index = 5;
                NetworkConnectList.CONNECT_NUMBER = IResSceneManager.getInstance().connect_index;
                IResSceneManager.getInstance().http_base = NetworkConnectList.HTTPS_BASE_PATH;
            }

            m_manager.clearAddScene(new ImportantScene(m_manager));
            return;
        }

        if(m_button.isTouchUp(input))
        {
            Application.OpenURL("market://details?id=com.namcobandaigames.ggene.frontier");
        }

        m_anim.Update();
    }


    public override void draw()
    {
        // Nothing is drawn while no update is required, including before the check completes.
        if(!m_flag)
        { return; }
        IRes2DManager.drawSprite( "Image/connect_bg", 0, 0, 720, 480, 10, IRes.Math.Matrix44.identity() );
        m_anim.Draw();
        IRes2DManager.drawText ( "アプリのバージョンがアップされています。\nバージョンアップを行わないとゲームを再開する事は\n出来ません。\nストアへ移行してダウンロードを開始して下さい。" , 65 , 110 , 0 , Color.black , 11.5f , 11.5f , TextAnchor.UpperLeft );

    }


    NetworkThreadObject createAppVersionThread(bool dummy = true)
    {
        // The version string is captured here, so the request built later on the network thread
        // uses the value read at creation time.
        string ver = string.Copy(GameResourcesRoot.GAME_VERSION);
        return new NetworkThreadObject(() =>
        {
            return new app_version_check_Q()
            {
                current_version = ver,
                
                os_type = DeviceMemory.getTermType()
            };
        }, m_manager.createSuccessCall((r) =>
        {
            // A null response is treated as version_flag 0, so the game continues as if no update
            // were needed.
            if (r == null)
            {
                app_version_check_R app = new app_version_check_R();
                app.version_flag = 0;
                r = app;
            }

            app_version_check_R app_version_ = (app_version_check_R)r;
            if (app_version_.version_flag == 1)
            {
                m_flag = true;
            }

            try
            {
                if (int.Parse(GameResourcesRoot.GAME_VERSION) > int.Parse(app_version_.app_version))
                {
                }
            }
            catch(System.Exception e)
            {
                ZenleVo.PsUtility.PrintStackTrace(e);
            }

            // Cleared only after m_flag is decided, so main never acts on an unset flag.
            m_wait = false;
        }), m_manager.createErrorCall(() =>
        {
        }),dummy);
    }

    static MenuScene.addCallback fhb;
}
