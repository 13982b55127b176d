using System;
using System.Collections.Generic;
using UnityEngine;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

/// <summary>
/// The V2 menu: a stack of MenuSubScene screens, the top one active. IResSceneManager runs it
/// each frame (main, draw, onGui, fiexdMain). It also runs the screens' requests one at a time
/// (connectStart; the screen waits until they have answered), the caution dialog over
/// everything, and the GGene objects of each screen.
/// </summary>
public partial class MenuScene
{
    public static MenuScene m_instance;

    public delegate void addCallback();

    public delegate bool IsEndAnime();

    public enum ReturnValue
    {
        NONE,
    }

    /// <summary>
    /// Base of every V2 screen. dni, cpy and step are the screens' own step counters.
    /// </summary>
    public class MenuSubScene
    {
        public int dni;
        public int cpy;
        public int step;

        public MenuSubScene()
        {
        }

        /// <summary>The tutorial's main-menu screens pass the manager and a unit id; the base keeps neither.</summary>
        public MenuSubScene(MenuScene manager, int unit_id)
        {
        }

        public virtual void init() { }
        public virtual void main(IResInput input) { }
        public virtual void fiexdMain() { }
        public virtual void draw() { }
        public virtual void onGui() { }
        /// <summary>Called when the screen is on top again after the ones above it were popped.</summary>
        public virtual void restart() { }
        /// <summary>Called when the screen leaves the stack, after popFunc.</summary>
        public virtual void exit() { }
        /// <summary>Called when the screen leaves the stack.</summary>
        public virtual void popFunc() { }
        /// <summary>Called when another screen is added on top of this one.</summary>
        public virtual void nextScene() { }
        public virtual void onApplicationPause(bool flag) { }
        public virtual bool isDrawEN() { return true; }
        public virtual bool isDrawGuide() { return true; }
        public virtual bool isDrawTips() { return false; }
        /// <summary>Whether the connecting icon is drawn while this screen's requests run.</summary>
        public virtual bool isConnect() { return true; }
        public virtual NetworkThreadObject[] startConnect() { return null; }
        public virtual NetworkThreadObject[] returnConnect() { return null; }

        /// <summary>
        /// アプリバージョンチェック. A version flag of 1 opens the version-up notice.
        /// </summary>
        public NetworkThreadObject createAppVersionThread(MenuScene manager, bool dummy = true)
        {
            string ver = string.Copy(GameResourcesRoot.GAME_VERSION);
            return new NetworkThreadObject(() =>
            {
                return new app_version_check_Q()
                {
                    current_version = ver,
                    os_type = DeviceMemory.getTermType()
                };
            }, manager.createSuccessCall((r) =>
            {
                if (r == null)
                {
                    return;
                }
                if (((app_version_check_R)r).version_flag == 1)
                {
                    manager.clearAddScene(new VersionUpScene(manager));
                }
            }), manager.createErrorCall(() =>
            {
            }), dummy);
        }
    }

    public CautionObject m_cautionObject;
    public GGeneObjectManager m_ggeneObjManager = new GGeneObjectManager();
    public G_Menu g_menu;
    public GuidanceBar m_guidance;
    /// <summary>
    /// While set, it runs in place of the screen and its GGene objects each frame, until it
    /// returns true.
    /// </summary>
    public IsEndAnime m_endAnimeCallback;
    /// <summary>Whether the corner menu button (g_menu) is shown and works.</summary>
    public bool on_menu;
    /// <summary>The name of the open screen, set by the screens.</summary>
    public string test = string.Empty;
    /// <summary>The running requests; the first is the one in progress.</summary>
    public List<NetworkThreadObject> ntObjects = new List<NetworkThreadObject>();
    public List<stage_info_base_param> StageData = new List<stage_info_base_param>();

    /// <summary>The screens, the last one on top.</summary>
    private List<MenuSubScene> m_scenes = new List<MenuSubScene>();
    /// <summary>Screens whose init has not run yet.</summary>
    private List<MenuSubScene> m_initWait = new List<MenuSubScene>();
    /// <summary>The screen whose startConnect/returnConnect requests run; init/restart follow their answers.</summary>
    private MenuSubScene m_connectScene;
    /// <summary>Stack changes asked for during a frame; they are made at the start of the next.</summary>
    private List<Action> m_sceneRequests = new List<Action>();
    private bool m_flick;
    private bool m_menuEnding;
    private bool m_resetAllMaster = true;
    private NetworkThreadObject m_connectObject;
    private NowLoading m_loading = new NowLoading();

    public MenuScene()
    {
        m_instance = this;
        CautionObject.m_globalAnim.LoadFromFileResouce("FrameWork/anim/caution.bytes");
        m_loading.init();
        reset_menu();
        addSubScene(new LogoScene(this));
    }

    //------------------------------------------------------------------
    // 画面
    //------------------------------------------------------------------
    /// <summary>The screen on top, or null.</summary>
    public MenuSubScene getTopScene()
    {
        return m_scenes.Count > 0 ? m_scenes[m_scenes.Count - 1] : null;
    }

    /// <summary>Puts the screens on top; the one that was on top gets nextScene.</summary>
    public void addSubScene(params MenuSubScene[] scenes)
    {
        m_sceneRequests.Add(() =>
        {
            MenuSubScene top = getTopScene();
            if (top != null)
            {
                top.nextScene();
            }
            pushScenes(scenes);
        });
    }

    /// <summary>Takes num screens off the top; the one on top afterwards is restarted.</summary>
    public void popScene(int num = 1)
    {
        m_sceneRequests.Add(() =>
        {
            for (int i = 0; i < num && m_scenes.Count > 0; i++)
            {
                removeScene(m_scenes[m_scenes.Count - 1]);
            }
            MenuSubScene top = getTopScene();
            if (top != null && !m_initWait.Contains(top))
            {
                m_connectScene = top;
                connectStart(top.returnConnect());
            }
            else if (top == null)
            {
                // A screen opened alone (clearAddScene) closed itself: unless another is put on
                // in the meantime, the main menu comes back.
                m_sceneRequests.Add(() =>
                {
                    if (m_scenes.Count == 0)
                    {
                        pushScenes(new MenuSubScene[] { new MainWindow(this) });
                    }
                });
            }
        });
    }

    /// <summary>Takes every screen off and puts the given ones on.</summary>
    public void clearAddScene(params MenuSubScene[] scenes)
    {
        m_sceneRequests.Add(() =>
        {
            while (m_scenes.Count > 0)
            {
                removeScene(m_scenes[m_scenes.Count - 1]);
            }
            pushScenes(scenes);
        });
    }

    private void pushScenes(MenuSubScene[] scenes)
    {
        if (scenes == null)
        {
            return;
        }
        foreach (MenuSubScene scene in scenes)
        {
            if (scene == null)
            {
                continue;
            }
            m_scenes.Add(scene);
            m_initWait.Add(scene);
        }
    }

    private void removeScene(MenuSubScene scene)
    {
        m_scenes.Remove(scene);
        m_initWait.Remove(scene);
        m_ggeneObjManager.removeObjectAll(scene.GetHashCode(), false);
        scene.popFunc();
        scene.exit();
    }

    /// <summary>
    /// Makes the stack changes asked for; false while the menu window and the corner menu
    /// (g_menu) still slide out, which they do before the screens change.
    /// </summary>
    private bool applySceneRequests()
    {
        if (m_sceneRequests.Count == 0)
        {
            return true;
        }
        if (g_menu != null && !g_menu.isEndModeEnd())
        {
            if (!m_menuEnding)
            {
                m_menuEnding = true;
                g_menu.setup_endMode();
            }
            g_menu.main(new IResInput());
            return false;
        }
        m_menuEnding = false;
        m_flick = false;
        m_endAnimeCallback = null;
        List<Action> requests = new List<Action>(m_sceneRequests);
        m_sceneRequests.Clear();
        foreach (Action request in requests)
        {
            request();
        }
        return true;
    }

    //------------------------------------------------------------------
    // フレーム
    //------------------------------------------------------------------
    public void main(IResInput input)
    {
        if (!applySceneRequests())
        {
            return;
        }
        bool flicked = m_flick;

        IResInput noInput = new IResInput();
        bool connecting = updateConnect();

        // The caution dialog is modal: while it is open the screen waits.
        if (m_cautionObject != null)
        {
            CautionObject caution = m_cautionObject;
            caution.main(input);
            if (m_cautionObject == caution && caution.isEnd())
            {
                m_cautionObject = null;
            }
            return;
        }

        MenuSubScene top = getTopScene();
        if (top == null)
        {
            return;
        }
        int code = top.GetHashCode();
        if (m_initWait.Contains(top) && m_connectScene != top)
        {
            m_connectScene = top;
            connectStart(top.startConnect());
        }
        // While its requests run, the screen waits for their answers (or the caution of an
        // error); then a new screen gets init, a screen on top again gets restart.
        if (connecting || ntObjects.Count > 0)
        {
            return;
        }
        if (m_connectScene == top)
        {
            m_connectScene = null;
            if (m_initWait.Remove(top))
            {
                top.init();
            }
            else
            {
                top.restart();
            }
        }

        if (on_menu && g_menu != null && m_ggeneObjManager.isGMenuAction(code))
        {
            g_menu.main(input);
            if (g_menu.isWaitInput() || g_menu.isMenuObject())
            {
                input = noInput;
            }
        }

        // A flick of the corner button (or the back key it takes) and setFlickFlag(true) send
        // the screen's top object back: it closes, and the one under it goes on with the choice.
        if (isFlickMenu())
        {
            m_ggeneObjManager.backFunc(code);
        }

        if (top.isDrawTips())
        {
            Tips.main(input);
        }

        bool endAnime = m_endAnimeCallback != null;
        if (endAnime)
        {
            if (m_endAnimeCallback())
            {
                m_endAnimeCallback = null;
            }
        }
        else
        {
            top.main(m_ggeneObjManager.isActive(code) ? input : noInput);
            m_ggeneObjManager.main(input, code);
            m_ggeneObjManager.removeCheck(false, code);
        }
        // The flick lasts the frame after it was given.
        if (flicked)
        {
            m_flick = false;
        }
        if (endAnime)
        {
            return;
        }

        if (m_guidance != null)
        {
            m_guidance.setComment(top.isDrawGuide() ? m_ggeneObjManager.getGuidanceText(code) : null);
            m_guidance.main();
        }
    }

    public void fiexdMain()
    {
        MenuSubScene top = getTopScene();
        if (top != null && !m_initWait.Contains(top))
        {
            top.fiexdMain();
        }
    }

    public void draw()
    {
        MenuSubScene top = getTopScene();
        if (top != null && !m_initWait.Contains(top))
        {
            int code = top.GetHashCode();
            top.draw();
            m_ggeneObjManager.draw(code);
            if (on_menu && g_menu != null)
            {
                g_menu.draw_mainmenu();
                g_menu.draw();
            }
            m_ggeneObjManager.draw_after(code);
            if (m_guidance != null && top.isDrawGuide())
            {
                m_guidance.draw();
            }
            if (top.isDrawTips())
            {
                Tips.draw();
            }
        }
        // Also over a new screen whose start requests run before its init.
        if (top != null && ntObjects.Count > 0 && top.isConnect())
        {
            m_loading.main();
            m_loading.draw();
        }
        if (m_cautionObject != null)
        {
            m_cautionObject.draw();
        }
    }

    public void onGui()
    {
        MenuSubScene top = getTopScene();
        if (top != null && !m_initWait.Contains(top))
        {
            top.onGui();
        }
    }

    public void onApplicationPause(bool flag)
    {
        foreach (MenuSubScene scene in m_scenes.ToArray())
        {
            scene.onApplicationPause(flag);
        }
    }

    /// <summary>The application ends: every screen gets exit.</summary>
    public void exit()
    {
        foreach (MenuSubScene scene in m_scenes.ToArray())
        {
            scene.exit();
        }
    }

    //------------------------------------------------------------------
    // 通信
    //------------------------------------------------------------------
    /// <summary>
    /// Queues the requests (null ones are left out) behind those running; they run one at a time,
    /// each after the one before has answered.
    /// </summary>
    public void connectStart(params NetworkThreadObject[] objects)
    {
        if (objects == null)
        {
            return;
        }
        foreach (NetworkThreadObject obj in objects)
        {
            if (obj != null)
            {
                ntObjects.Add(obj);
            }
        }
    }

    /// <summary>Adds requests to the running queue (the same as connectStart).</summary>
    public void addConnectObject(params NetworkThreadObject[] objects)
    {
        connectStart(objects);
    }

    /// <summary>Runs the head of the queue; true while requests are running.</summary>
    private bool updateConnect()
    {
        if (m_connectObject == null)
        {
            if (ntObjects.Count == 0)
            {
                return false;
            }
            m_connectObject = ntObjects[0];
            m_connectObject.start();
        }
        NetworkThreadObject obj = m_connectObject;
        if (!obj.update())
        {
            return true;
        }
        m_connectObject = null;
        ntObjects.Remove(obj);
        return ntObjects.Count > 0;
    }

    public NetworkThreadObject.connectSuccess createSuccessCall(NetworkThreadObject.connectSuccess success)
    {
        return (GssProtocolBase r) =>
        {
            if (success != null)
            {
                success(r);
            }
        };
    }

    /// <summary>
    /// The error ends the queue: the screen's callback runs and a caution shows the message. Error
    /// numbers the request skips (m_skipErrorNumber) only reach the callback. After a request
    /// with errorToTop, the caution returns to the title.
    /// </summary>
    public NetworkThreadObject.connectError createErrorCall(addCallback error)
    {
        return (NetworkThreadObject.ErrorType type, string message, int number, string connect_string, NetworkThreadObject state) =>
        {
            if (state != null)
            {
                state.error_code = number;
            }
            if (error != null)
            {
                error();
            }
            if (state != null && state.m_isSkip)
            {
                return;
            }
            ntObjects.Clear();
            if (type == NetworkThreadObject.ErrorType.TimeOutError || string.IsNullOrEmpty(message))
            {
                message = "サーバーへの通信エラーが発生しました。\n(電波の良い場所で、再度通信を行ってください。)";
            }
            string text = string.Format("{0}\nエラーコード[{1}] {2}", message, number, connect_string);
            if (state != null && !string.IsNullOrEmpty(state.m_message))
            {
                text += "\n" + state.m_message;
            }
            bool toTop = state != null && state.errorToTop;
            m_cautionObject = CautionObject.createCheckBoxObject(text, "OK", () =>
            {
                if (toTop)
                {
                    clearAddScene(new GameTitle(this));
                }
            });
        };
    }

    /// <summary>
    /// Called from a success callback whose answer is a failure the screen shows itself: the
    /// requests after it are dropped, and no caution is shown.
    /// </summary>
    public void setSuccessErrorNoCation()
    {
        ntObjects.Clear();
        if (m_connectObject != null)
        {
            ntObjects.Add(m_connectObject);
        }
    }

    //------------------------------------------------------------------
    // GGene
    //------------------------------------------------------------------
    /// <summary>Adds the object under the screen on top.</summary>
    public void addGGeneObject(GGeneObjectInterface obj)
    {
        MenuSubScene top = getTopScene();
        m_ggeneObjManager.addObject(top != null ? top.GetHashCode() : 0, obj);
    }

    public bool isGGeneCodeObject(int code)
    {
        return m_ggeneObjManager.isCodeObject(code);
    }

    public bool isCautionObject()
    {
        return m_cautionObject != null;
    }

    /// <summary>
    /// Set when a popup hands on a choice (a detail view's decide): the next frame closes the
    /// screen's top object, as a flick of the corner button does.
    /// </summary>
    public void setFlickFlag(bool flag)
    {
        m_flick = flag;
    }

    /// <summary>True in the frame after setFlickFlag(true), or when the corner button was flicked (or the back key pressed).</summary>
    public bool isFlickMenu()
    {
        return m_flick || (on_menu && g_menu != null && g_menu.isFlick());
    }

    /// <summary>A fresh corner menu button.</summary>
    public void reset_menu()
    {
        g_menu = new G_Menu();
        g_menu.init();
    }

    public void createGuidance()
    {
        m_guidance = GuidanceBar.createObject();
    }

    //------------------------------------------------------------------
    // ステージ
    //------------------------------------------------------------------
    public stage_info_base_param GetStageData(string stage_id)
    {
        return StageData.Find(v => v.id == stage_id);
    }

    /// <summary>The stage masters of the server replace those held.</summary>
    public void SetAllStageData(List<stage_info_base_param> list)
    {
        StageData = list;
    }

    public void AddStageData(List<stage_info_base_param> list)
    {
        StageData.AddRange(list);
        m_resetAllMaster = false;
    }

    /// <summary>Whether the stage masters are still to be loaded.</summary>
    public bool GetResetAllMasterFlag()
    {
        return m_resetAllMaster;
    }

    //------------------------------------------------------------------
    // タイトル (V3 title screen of the same scene)
    //------------------------------------------------------------------
    private TitleSceneManager_V3 getTitle()
    {
        return (TitleSceneManager_V3)UnityEngine.Object.FindObjectOfType(typeof(TitleSceneManager_V3));
    }

    public void InitVerTitle()
    {
        TitleSceneManager_V3 title = getTitle();
        if (title != null)
        {
            title.Init();
        }
    }

    public void SetActiveVer3Title(bool flag)
    {
        TitleSceneManager_V3 title = getTitle();
        if (title != null)
        {
            title.ActiveVer3Title(flag);
        }
    }

    public void SetActiveLoginSignUpButton(bool flag)
    {
        TitleSceneManager_V3 title = getTitle();
        if (title != null)
        {
            title.ActiveLoginAndSignUpButton(flag);
        }
    }

    public void SetActiveVersionButton(bool flag)
    {
        TitleSceneManager_V3 title = getTitle();
        if (title != null)
        {
            title.ActiveVersionButton(flag);
        }
    }

    public void SetMissingSaveFilePopup()
    {
        TitleSceneManager_V3 title = getTitle();
        if (title != null)
        {
            title.ActiveMissingSaveFilePopup();
        }
    }

    public void GoToHomeScene_V3()
    {
        TitleSceneManager_V3 title = getTitle();
        if (title != null)
        {
            title.GoToHomeScene_V3();
        }
    }
}
