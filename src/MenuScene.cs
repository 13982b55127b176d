using System;
using System.Collections.Generic;
using UnityEngine;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

/// <summary>
/// The V2 menu: a stack of MenuSubScene screens, the top one active. IResSceneManager runs it
/// each frame (main, draw, onGui, fiexdMain). It also runs the screens' requests one at a time
/// (connectStart), the caution dialog over everything, and the GGene objects of each screen.
/// </summary>
public partial class MenuScene
{
    public static MenuScene m_instance;

    public delegate void addCallback();

    public delegate bool IsEndAnime();

    public enum ReturnValue
    {
        NONE,
        END,
    }

    /// <summary>
    /// Base of every V2 screen. dni and cpy are the screens' own step counters.
    /// </summary>
    public class MenuSubScene
    {
        public int dni;
        public int cpy;

        public MenuSubScene()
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
    public IsEndAnime m_endAnimeCallback;
    public bool on_menu;
    /// <summary>The name of the open screen, set by the screens.</summary>
    public string test = string.Empty;
    /// <summary>The requests of the running connectStart; the first is the one in progress.</summary>
    public List<NetworkThreadObject> ntObjects = new List<NetworkThreadObject>();
    public List<stage_info_base_param> StageData = new List<stage_info_base_param>();

    private List<MenuSubScene> m_scenes = new List<MenuSubScene>();
    private bool m_flick;

    public MenuScene()
    {
        m_instance = this;
    }

    public void addSubScene(params MenuSubScene[] scenes)
    {
    }

    public void popScene(int num = 1)
    {
    }

    public void clearAddScene(params MenuSubScene[] scenes)
    {
    }

    public void connectStart(params NetworkThreadObject[] objects)
    {
    }

    public void addConnectObject(params NetworkThreadObject[] objects)
    {
    }

    public NetworkThreadObject.connectSuccess createSuccessCall(NetworkThreadObject.connectSuccess success)
    {
        return success;
    }

    public NetworkThreadObject.connectError createErrorCall(addCallback error)
    {
        return null;
    }

    public void setSuccessErrorNoCation()
    {
    }

    public void addGGeneObject(GGeneObjectInterface obj)
    {
    }

    public bool isGGeneCodeObject(int code)
    {
        return m_ggeneObjManager.isCodeObject(code);
    }

    public bool isCautionObject()
    {
        return m_cautionObject != null;
    }

    public void setFlickFlag(bool flag)
    {
        m_flick = flag;
    }

    public bool isFlickMenu()
    {
        return m_flick;
    }

    public void reset_menu()
    {
    }

    public void createGuidance()
    {
        m_guidance = GuidanceBar.createObject();
    }

    public stage_info_base_param GetStageData(string stage_id)
    {
        return null;
    }

    public void SetAllStageData(List<stage_info_base_param> list)
    {
        StageData = list;
    }

    public void AddStageData(List<stage_info_base_param> list)
    {
        StageData.AddRange(list);
    }

    public bool GetResetAllMasterFlag()
    {
        return false;
    }

    public void InitVerTitle()
    {
    }

    public void SetActiveVer3Title(bool flag)
    {
    }

    public void SetActiveLoginSignUpButton(bool flag)
    {
    }

    public void SetActiveVersionButton(bool flag)
    {
    }

    public void SetMissingSaveFilePopup()
    {
    }

    public void GoToHomeScene_V3()
    {
    }
}
