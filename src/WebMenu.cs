/*
 * Hosts an in-game web page as a menu sub-scene and turns messages from the page into scene
 * changes, app launches or animations. Before the page opens, startConnect queues network jobs
 * that refresh normal and event stage master data and fetch a ticket, and init then builds the
 * page URL from the ticket, event id, user id and terminal id and opens the view. Each main call
 * polls WebViewMnagaer and steps a state machine held in dni, while draw renders the waiting
 * background, notices or the current animation for the same state. m_resultTemp carries a deferred
 * transition from state 1 to state 4, and m_openURL with m_returnURL lets restart reopen a URL
 * that the page handed back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

internal class WebMenu : MenuScene.MenuSubScene
{
    /// <summary>
    /// Invoked when the page is closed by the back key or by a close message that needs no further
    /// connections.
    /// </summary>
    public delegate void WebCloseCallBack();

    protected MenuScene m_manager;
    /// <summary>
    /// When true, startConnect queues no network jobs and init opens m_openURL exactly as given,
    /// with no parameters added.
    /// </summary>
    protected bool m_test;
    public bool test = true;
    public static string url_add_param = string.Empty;
    /// <summary>
    /// A nonzero value adds an event_id parameter in init; it is reset to 0 whenever the page hands
    /// back a URL to reopen.
    /// </summary>
    protected int m_connect;
    protected MessageChecker m_checker = new MessageChecker();
    /// <summary>
    /// Holds a message result whose scene change must wait for the connections it started; state 4
    /// consumes it and sets it back to null.
    /// </summary>
    protected MessageChecker.Result m_resultTemp;
    /// <summary>
    /// Set on resume from pause so the next main call re-initialises WebViewMnagaer before anything
    /// else runs.
    /// </summary>
    protected bool m_reload;
    /// <summary>
    /// Marks m_openURL as a full URL returned by the page, so init appends the generated parameters
    /// with "&amp;" instead of passing it to makeURI; init clears it after one use.
    /// </summary>
    protected bool m_returnURL;
    protected string m_openURL = string.Empty;
    /// <summary>
    /// Appended verbatim to the generated URL or query in init when not null.
    /// </summary>
    protected string add_str;
    /// <summary>
    /// Forces the same "&amp;"-append path in init as m_returnURL, but it is never cleared.
    /// </summary>
    protected bool m_andType;
    protected IResWebviewObject m_object = new IResWebviewObject();
    /// <summary>
    /// Passed to the view when it opens; when true, the back key also closes the view and ends this
    /// menu.
    /// </summary>
    private bool m_buttonFlag;
    /// <summary>
    /// Counted down once per draw call: starts at 60 and, each time it reaches 0, restarts at 180.
    /// </summary>
    private int count = 60;
    private WebMenu.WebCloseCallBack m_closeCallback;
    private MenuScene.addCallback m_errorCallback;
    /// <summary>
    /// Passed to both stage-master jobs when they are created in startConnect.
    /// </summary>
    private bool m_isErrorBackTop;
    /// <summary>
    /// Most recent non-null message result; in Ver3 mode, state 4 inspects its next scene and
    /// return URL to choose between popping back and adding the scene.
    /// </summary>
    private MessageChecker.Result lastResult;
    /// <summary>
    /// Animation queue played front-first in state 7; the web view stays hidden until it empties.
    /// </summary>
    protected List<WebviewAnimInterface> m_animetion;

    /// <summary>
    /// Filled only when a stage-master job gets a null response, with two references to one
    /// placeholder entry.
    /// </summary>
    protected List<PrilaLio.GameConnectProt.stage_info_base_param> m_stageMasterList = new List<PrilaLio.GameConnectProt.stage_info_base_param>();

    /// <summary>
    /// Opens url with add appended after the generated parameters; like every constructor, it calls
    /// WebViewMnagaer.init() at construction.
    /// </summary>
    public WebMenu(bool button, MenuScene scene, string url, string add, WebMenu.WebCloseCallBack call = null)
    {
        this.m_manager = scene;
        this.m_openURL = url;
        this.add_str = add;
        this.m_test = false;
        this.m_closeCallback = call;
        this.m_buttonFlag = button;
        WebViewMnagaer.init();
    }

    /// <summary>
    /// Variant with an event id (0 means none), an error callback used by every network job, and
    /// the error-back-top flag for the stage-master jobs.
    /// </summary>
    public WebMenu(
      bool button,
      MenuScene scene,
      string url,
      int connectType = 0,
      WebMenu.WebCloseCallBack call = null,
      MenuScene.addCallback errorCallback = null,
      bool isErrorBackTop = false)
    {
        this.m_manager = scene;
        this.m_openURL = url;
        this.m_connect = connectType;
        this.m_test = false;
        this.m_buttonFlag = button;
        this.m_closeCallback = call;
        this.m_errorCallback = errorCallback;
        this.m_isErrorBackTop = isErrorBackTop;
        WebViewMnagaer.init();
    }

    /// <summary>
    /// Variant whose and flag makes init join the generated parameters to url with "&amp;", keeping
    /// url as the base.
    /// </summary>
    public WebMenu(bool button, MenuScene scene, bool and, string url, WebMenu.WebCloseCallBack call = null)
    {
        this.m_manager = scene;
        this.m_openURL = url;
        this.m_andType = and;
        this.m_test = false;
        this.m_buttonFlag = button;
        this.m_closeCallback = call;
        WebViewMnagaer.init();
    }

    /// <summary>
    /// Variant used to open a page in test mode, skipping the network jobs and the URL parameters.
    /// </summary>
    public WebMenu(bool button, MenuScene scene, string url, bool test, WebMenu.WebCloseCallBack call = null)
    {
        this.m_manager = scene;
        this.m_openURL = url;
        this.m_test = test;
        this.m_closeCallback = call;
        this.m_buttonFlag = button;
        WebViewMnagaer.init();
    }

    /// <summary>
    /// Returns three jobs: normal stage master, event stage master, then ticket fetch. Returns null
    /// in test mode.
    /// </summary>
    public override NetworkThreadObject[] startConnect()
    {
        if (this.m_test)
            return (NetworkThreadObject[])null;
        // Wraps m_errorCallback so the ticket job can report failure even when no callback was
        // supplied.
        LocalSaveData.Callback getDataError = new LocalSaveData.Callback(() =>
        {
            if (this.m_errorCallback == null)
                return;
            this.m_errorCallback();
        });
        return new NetworkThreadObject[]
        {
        this.createNormalStageMasterThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE, this.m_isErrorBackTop),
        this.createEventStageMasterThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE, this.m_isErrorBackTop),
        LocalSaveData.createGetTicketThread(this.m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE, getDataError, false, string.Empty)
        };
    }

    /// <summary>
    /// Returning to this scene reruns the same three jobs, so the ticket and master data are
    /// fetched again.
    /// </summary>
    public override NetworkThreadObject[] returnConnect()
    {
        return this.startConnect();
    }

    /// <summary>
    /// Only a resume (flag false) schedules the reload; going into pause changes nothing.
    /// </summary>
    public override void onApplicationPause(bool flag)
    {
        if (flag)
            return;
        this.m_reload = true;
    }

    /// <summary>
    /// Drops the close callback reference when the object is finalised.
    /// </summary>
    ~WebMenu()
    {
        if (this.m_closeCallback == null)
            return;
        this.m_closeCallback = (WebMenu.WebCloseCallBack)null;
    }

    /// <summary>
    /// Opens the view at 720 by 480 and resets dni to 0 so main starts the state machine over;
    /// restart also comes through here.
    /// </summary>
    public override void init()
    {
        LocalSaveData.Menustate = LocalSaveData.MenuState.NOCHECK;
        this.dni = 0;
        if (this.m_test)
        {
            this.m_object.open(this.m_openURL, 0, 0, 720, 480, this.m_buttonFlag);
        }
        else
        {
            PrilaLio.GameConnectUrlmake gameConnectUrlmake = new PrilaLio.GameConnectUrlmake();
            // The ticket id is added only when one is stored; several states delete it after
            // leaving the page.
            if (LocalSaveData.getTicketID() != null)
                gameConnectUrlmake.setParame("ticket_id", LocalSaveData.getTicketID());
            if (this.m_connect != 0)
                gameConnectUrlmake.setParame("event_id", this.m_connect.ToString());
            // A returned URL without "?" cannot take an appended "&" query, so it falls back to
            // the makeURI path below.
            if (this.m_returnURL && !this.m_openURL.Contains("?"))
                this.m_returnURL = false;
            if (this.m_returnURL || this.m_andType)
            {
                string uri;
                // Any URL containing "info" also gets "&ver=2" after the generated parameters.
                if (this.m_openURL.Contains("info"))
                    uri = gameConnectUrlmake.makeURI(string.Empty, LocalSaveData.getUserID(), LocalSaveData.getTermID()) + "&ver=2";
                else
                    uri = gameConnectUrlmake.makeURI(string.Empty, LocalSaveData.getUserID(), LocalSaveData.getTermID());
                // makeURI is given an empty base here; its first character is dropped so the rest
                // can follow m_openURL after the "&" added below.
                string str = uri.Remove(0, 1);
                if (this.add_str != null)
                    str += this.add_str;
                this.m_object.open(this.m_openURL + "&" + str, 0, 0, 720, 480, this.m_buttonFlag);
                // Only this one open uses the returned URL as a base; the next init sends
                // m_openURL through makeURI unless the page returns a URL again.
                this.m_returnURL = false;
            }
            else
            {
                string url;
                if (this.m_openURL.Contains("info"))
                    url = gameConnectUrlmake.makeURI(this.m_openURL, LocalSaveData.getUserID(), LocalSaveData.getTermID()) + "&ver=2";
                else
                    url = gameConnectUrlmake.makeURI(this.m_openURL, LocalSaveData.getUserID(), LocalSaveData.getTermID());
                if (this.add_str != null)
                    url += this.add_str;
                this.m_object.open(url, 0, 0, 720, 480, this.m_buttonFlag);
            }
        }
        System.GC.Collect();
        // Turns off the menu flag while the web view owns the screen.
        MenuScene.m_instance.on_menu = false;
    }

    public override void main(IResInput input)
    {
        try
        {
            // Handles the resume flag set by onApplicationPause before any input is read.
            if (this.m_reload)
            {
                this.m_reload = false;
                WebViewMnagaer.init();
            }
            // The back key always asks the page to go back in its own history; only with
            // m_buttonFlag does it also close the view and move to state 5, which pops this scene.
            if (input.isBackKey())
            {
                this.m_object.callJavaScript("javascript:appHistoryBack()");
                if (this.m_buttonFlag)
                {
                    this.m_object.close();
                    this.dni = 5;
                    if (this.m_closeCallback != null)
                        this.m_closeCallback();
                }
            }
            // With no view reported, a touch release leaves this scene and drops the ticket,
            // whatever state dni holds.
            if (!WebViewMnagaer.isWebview())
            {
                if (input.m_state == IResInput.InputTouchState.INPUT_STATE_UP)
                {
                    this.m_manager.popScene(1);
                    LocalSaveData.deleteTicketID();
                }
            }
            else
            {
                // A view error closes the page and moves to state 3, where draw shows the
                // connection error and a touch leaves.
                if (WebViewMnagaer.isError() && this.m_object.m_isOpen)
                {
                    this.m_object.close();
                    LocalSaveData.deleteTicketID();
                    this.dni = 3;
                }
                // When LocalSaveData flags ReturnHome, the page is closed and state 8 waits for a
                // touch to rebuild the menu from MainWindow.
                if (LocalSaveData.ReturnHome && this.m_object.m_isOpen)
                {
                    this.m_object.close();
                    LocalSaveData.deleteTicketID();
                    Debug.LogWarning((object)">>>>>>>>>>>>>>日付変わりました<<<<<<<<<<<<<<");
                    this.dni = 8;
                }
                switch (this.dni)
                {
                    // State 0 only moves to 1, so messages are first polled one frame after init.
                    case 0:
                        this.dni = 1;
                        break;
                    case 1:
                        if (this.m_object.m_isOpen)
                        {
                            // Reads one pending page message and lets MessageChecker act on it; a
                            // null result means nothing to do this frame.
                            MessageChecker.Result result = this.m_checker.analysisAndRun(this.m_manager, WebViewMnagaer.getMessage());
                            if (result != null)
                            {
                                this.lastResult = result;
                                Debug.LogWarning((object)string.Format("★★★★★★★m_action: {0}★★★★★★★", (object)result.m_action));
                                Debug.LogWarning((object)string.Format("★★★★★★★m_returnURL: {0}★★★★★★★", (object)result.m_returnURL));
                                if (result.m_nextScene != null)
                                    Debug.LogWarning((object)string.Format("★★★★★★★m_nextScene: {0}★★★★★★★", (object)result.m_nextScene.GetType().Name));
                                // Closing with pending connections starts them and lets state 5
                                // pop the scene later; without connections it pops now, drops the
                                // ticket and runs the close callback.
                                if (result.m_action == MessageChecker.Action.CloseWebView)
                                {
                                    this.m_object.close();
                                    if (result.m_connectObjects != null && result.m_connectObjects.Count > 0)
                                    {
                                        this.m_resultTemp = result;
                                        this.m_manager.connectStart(this.m_resultTemp.m_connectObjects.ToArray());
                                        this.dni = 5;
                                        break;
                                    }
                                    LocalSaveData.deleteTicketID();
                                    this.m_manager.popScene(1);
                                    this.dni = 5;
                                    if (this.m_closeCallback != null)
                                        this.m_closeCallback();
                                    break;
                                }
                                // A scene change with pending connections is deferred to state 4;
                                // the connections are started here except in Ver3 mode.
                                if (result.m_action == MessageChecker.Action.TransScene && result.m_nextScene != null)
                                {
                                    this.m_object.close();
                                    if (result.m_connectObjects != null && result.m_connectObjects.Count > 0)
                                    {
                                        this.m_resultTemp = result;
                                        if (!TitleSceneManager_V3.Ver3Mode)
                                            this.m_manager.connectStart(this.m_resultTemp.m_connectObjects.ToArray());
                                        this.dni = 4;
                                        break;
                                    }
                                    LocalSaveData.deleteTicketID();
                                    // clearAdd replaces the menu's scene stack with the next
                                    // scene; otherwise the next scene is pushed on top.
                                    if (result.clearAdd)
                                        this.m_manager.clearAddScene(new MenuScene.MenuSubScene[1]
                                        {
                                            result.m_nextScene
                                        });
                                    else
                                        this.m_manager.addSubScene(new MenuScene.MenuSubScene[1]
                                        {
                                            result.m_nextScene
                                        });
                                    if (result.m_returnURL != null)
                                    {
                                        // For CONNECT_NUMBER 3, 4 and 6 the returned URL is moved
                                        // from http to https; for example, 5 or 7 keep it
                                        // unchanged.
                                        if (NetworkConnectList.CONNECT_NUMBER > 2 && NetworkConnectList.CONNECT_NUMBER < 7 && NetworkConnectList.CONNECT_NUMBER != 5)
                                            this.m_openURL = result.m_returnURL.Replace("http://", "https://");
                                        else
                                            this.m_openURL = result.m_returnURL;
                                        this.m_returnURL = true;
                                        this.m_connect = 0;
                                    }
                                    // With m_resultTemp null, state 4 next frame calls restart,
                                    // which reopens the page at the returned URL.
                                    this.dni = 4;
                                    break;
                                }
                                // Hides the page, not closes it, so state 7 can show it again when
                                // the queue ends.
                                if (result.m_action == MessageChecker.Action.Animetion && result.m_animetion != null)
                                {
                                    this.m_object.setHide(true);
                                    this.m_animetion = result.m_animetion;
                                    this.dni = 7;
                                    break;
                                }
                                // Opens the app for the given scheme if installed, otherwise the
                                // fallback URL in the browser; dni stays 1 so polling continues.
                                if (result.m_action == MessageChecker.Action.OpenApp)
                                {
                                    if (UnitySocialPlugin.isApplcation(result.appScheme))
                                        UnitySocialPlugin.openApplaction(result.appScheme);
                                    else if (result.errorOpenUrl != null)
                                        Application.OpenURL(result.errorOpenUrl);
                                    break;
                                }
                                break;
                            }
                            break;
                        }
                        else
                            break;
                    // Pops one scene and drops the ticket on every frame the state is held.
                    case 2:
                        LocalSaveData.deleteTicketID();
                        this.m_manager.popScene(1);
                        break;
                    case 3:
                        // Waits for a touch release on the first touch before leaving, while draw
                        // shows the error text.
                        if (input.getState(0) != IResInput.InputTouchState.INPUT_STATE_UP)
                            break;
                        this.m_manager.popScene(1);
                        LocalSaveData.deleteTicketID();
                        break;
                    // Serves two cases: with a deferred result it finishes the scene change, and
                    // without one it reopens the page through restart.
                    case 4:
                        if (this.m_resultTemp != null)
                        {
                            LocalSaveData.deleteTicketID();
                            if (TitleSceneManager_V3.Ver3Mode)
                            {
                                // In Ver3 mode certain next scenes make this menu pop back instead
                                // of adding them. For example, a ListSence with FIRST_VIEW 2 gives
                                // popScene(502), and a ForceBrigade gives popScene(504).
                                int num = 500;
                                bool flag = false;
                                if (this.lastResult.m_nextScene is MainWindow)
                                {
                                    Debug.LogWarning((object)"★★★★★★★lastResult.m_nextScene is MainWindow★★★★★★★");
                                    flag = true;
                                }
                                else if (this.lastResult.m_nextScene is ListSence)
                                {
                                    Debug.LogWarning((object)"★★★★★★★lastResult.m_nextScene is ListSence★★★★★★★");
                                    flag = true;
                                    num += (int)((ListSence)this.lastResult.m_nextScene).FIRST_VIEW;
                                }
                                else if (this.lastResult.m_nextScene is ForceBrigade)
                                {
                                    Debug.LogWarning((object)"★★★★★★★lastResult.m_nextScene is ForceBrigade★★★★★★★");
                                    flag = true;
                                    num = 504;
                                }
                                if (!flag)
                                {
                                    // For other scenes it goes back only if the returned URL
                                    // contains the shop path past index 0, so a match at the very
                                    // start does not count.
                                    flag = this.lastResult.m_returnURL != null && this.lastResult.m_returnURL.IndexOf("/wv/shop/index.php?ticket_id=") > 0;
                                    Debug.LogWarning((object)string.Format("★★★★★★★lastResult.m_returnURL.IndexOf: {0}★★★★★★★", (object)flag));
                                }
                                Debug.LogWarning((object)string.Format("★★★★★★★goBackVer3: {0}★★★★★★★", (object)flag));
                                if (flag)
                                {
                                    this.m_manager.popScene(num);
                                    this.m_returnURL = true;
                                    this.m_connect = 0;
                                    this.m_resultTemp = (MessageChecker.Result)null;
                                    // No case handles 9, so after popping back the switch does
                                    // nothing on later frames.
                                    this.dni = 9;
                                    break;
                                }
                            }
                            if (this.m_resultTemp.clearAdd)
                                this.m_manager.clearAddScene(new MenuScene.MenuSubScene[1]
                                {
                                    this.m_resultTemp.m_nextScene
                                });
                            else
                                this.m_manager.addSubScene(new MenuScene.MenuSubScene[1]
                                {
                                    this.m_resultTemp.m_nextScene
                                });
                            // Here CONNECT_NUMBER 3 through 6, including 5, moves the returned URL
                            // to https.
                            if (this.m_resultTemp.m_returnURL != null)
                            {
                                if (NetworkConnectList.CONNECT_NUMBER > 2 && NetworkConnectList.CONNECT_NUMBER < 7)
                                    this.m_openURL = this.m_resultTemp.m_returnURL.Replace("http://", "https://");
                                else
                                    this.m_openURL = this.m_resultTemp.m_returnURL;
                                this.m_returnURL = true;
                                this.m_connect = 0;
                            }
                            // Clearing the result makes the next frame fall through to restart,
                            // reopening the page at m_openURL.
                            this.m_resultTemp = (MessageChecker.Result)null;
                            break;
                        }
                        this.restart();
                        break;
                    // Pops one scene each frame the state is held and keeps dni at 5.
                    case 5:
                        LocalSaveData.deleteTicketID();
                        this.m_manager.popScene(1);
                        this.m_resultTemp = (MessageChecker.Result)null;
                        this.dni = 5;
                        break;
                    // An empty or missing queue shows the page again and returns to state 0, which
                    // resumes message polling one frame later.
                    case 7:
                        if (this.m_animetion == null)
                        {
                            this.m_object.setHide(false);
                            this.dni = 0;
                            break;
                        }
                        if (this.m_animetion.Count == 0)
                        {
                            this.m_object.setHide(false);
                            this.dni = 0;
                            break;
                        }
                        // Only the front animation runs; it is removed once it reports its end,
                        // and the next one starts on the following frame.
                        this.m_animetion[0].main(input);
                        if (this.m_animetion[0].isEnd())
                            this.m_animetion.RemoveAt(0);
                        if (!input.isBackKey())
                            break;
                        // The back key discards the remaining queue, so the next frame shows the
                        // page again.
                        this.m_animetion.Clear();
                        break;
                    case 8:
                        // On touch release, clears all objects, replaces the scene stack with a
                        // fresh MainWindow and records the current time as the last access.
                        if (input.getState(0) == IResInput.InputTouchState.INPUT_STATE_UP)
                        {
                            MenuScene.m_instance.m_ggeneObjManager.removeObjectAll(0, true);
                            MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[1]
                            {
                                (MenuScene.MenuSubScene) new MainWindow(MenuScene.m_instance, false, true)
                            });
                            LocalSaveData.LastAccessTime = DateTime.Now;
                            LocalSaveData.deleteTicketID();
                        }
                        Debug.LogWarning((object)">>>>>>>>>>>>>>main m_mode= 8<<<<<<<<<<<<<<");
                        break;
                }
            }
        }
        catch (Exception)
        {
        }
    }

    public override void fiexdMain()
    {
    }

    public override void draw()
    {
        --this.count;
        if (this.count == 0)
            this.count = 180;
        // In state 7 only the front animation is drawn; the background and notices are skipped.
        if (this.dni == 7)
        {
            if (this.m_animetion == null)
                return;
            if (this.m_animetion.Count == 0)
                return;
            this.m_animetion[0].draw();
        }
        else
        {
            // The connecting background covers the screen whenever the web view is not open.
            if (!this.m_object.m_isOpen)
                IRes2DManager.drawSprite("Image/connect_bg", 0.0f, 0.0f, 720f, 480f, 10f, IRes.Math.Matrix44.identity(), 1f, 1f, 1f, 1f, 0.0f, 0.0f, 1f, 1f);
            // Each notice is drawn twice, black one pixel down and right and then white, to give a
            // shadow; it is skipped while the menu shows a caution object.
            if (this.dni == 3 && !this.m_manager.isCautionObject())
            {
                IRes2DManager.drawText("サーバーへの通信エラーが発生しました。\n電波の良い場所で、再度通信を行ってください。\n画面をタッチすると再度通信を行います。", 361f, 241f, 0.0f, Color.black, 10f, 10f, TextAnchor.MiddleCenter);
                IRes2DManager.drawText("サーバーへの通信エラーが発生しました。\n電波の良い場所で、再度通信を行ってください。\n画面をタッチすると再度通信を行います。", 360f, 240f, 0.0f, Color.white, 10f, 10f, TextAnchor.MiddleCenter);
            }
            // The day-change notice appears only in state 8, under the same caution-object rule.
            if (this.dni != 8 || this.m_manager.isCautionObject())
                return;
            Debug.LogWarning((object)">>>>>>>>>>>>>>DRAW<<<<<<<<<<<<<<");
            IRes2DManager.drawText("日付が変わりました。\n画面をタッチすると拠点トップへ戻ります。", 361f, 241f, 0.0f, Color.black, 10f, 10f, TextAnchor.MiddleCenter);
            IRes2DManager.drawText("日付が変わりました。\n画面をタッチすると拠点トップへ戻ります。", 360f, 240f, 0.0f, Color.white, 10f, 10f, TextAnchor.MiddleCenter);
        }
    }

    public override void restart()
    {
        // Calls init again with the current m_openURL and m_returnURL, and init resets dni to 0.
        this.init();
    }

    public override void exit()
    {
        // Drops the ticket whenever the scene exits, however it was left.
        LocalSaveData.deleteTicketID();
    }

    public override bool isDrawEN()
    {
        return false;
    }

    public override bool isDrawGuide()
    {
        return false;
    }

    /// <summary>
    /// Builds the normal-stage master job. A request is built only when the menu's reset-all-master
    /// flag is set. A response replaces the menu's whole stage list through SetAllStageData, and a
    /// failure runs m_errorCallback if one was given.
    /// </summary>
    private NetworkThreadObject createNormalStageMasterThread(
      bool dummy = true,
      bool isErrorBackTop = false)
    {
        return new NetworkThreadObject(
                        new NetworkThreadObject.connectSetup(() =>
                        {
                            if (!MenuScene.m_instance.GetResetAllMasterFlag())
                                return (PrilaLio.GameConnect.GssProtocolBase)null;
                            return new PrilaLio.GameConnectProt.get_all_master_normal_stage_info_Q()
                            {
                                user_id = LocalSaveData.getUserID()
                            };
                        }), this.m_manager.createSuccessCall(new NetworkThreadObject.connectSuccess((PrilaLio.GameConnect.GssProtocolBase r) =>
                        {
                            // A null response fills m_stageMasterList with one placeholder stage
                            // added twice and leaves the menu's stage data unchanged.
                            if (r == null)
                            {
                                this.m_stageMasterList = new List<PrilaLio.GameConnectProt.stage_info_base_param>();
                                PrilaLio.GameConnectProt.stage_info_base_param info = new PrilaLio.GameConnectProt.stage_info_base_param();
                                info.id = "01001";
                                info.name = "ステージ名";
                                info.capital = 1000;
                                info.exp = 100;
                                info.en = 1;
                                info.free_stage_id1 = "1";
                                info.free_stage_id2 = "1";
                                info.location = 1;
                                this.m_stageMasterList.Add(info);
                                this.m_stageMasterList.Add(info);
                            }
                            else
                                MenuScene.m_instance.SetAllStageData(new List<PrilaLio.GameConnectProt.stage_info_base_param>((IEnumerable<PrilaLio.GameConnectProt.stage_info_base_param>)((PrilaLio.GameConnectProt.get_all_master_normal_stage_info_R)r).stage_info_master));
                        })), this.m_manager.createErrorCall(new MenuScene.addCallback(() =>
                        {
                            if (this.m_errorCallback != null)
                                this.m_errorCallback();
                        })), dummy, 200, 0, isErrorBackTop, string.Empty);
    }

    /// <summary>
    /// Builds the event-stage master job, with the same request, placeholder and error handling as
    /// the normal-stage job. startConnect lists it after the normal-stage job, whose
    /// SetAllStageData replaces the list that this job's AddStageData appends to.
    /// </summary>
    private NetworkThreadObject createEventStageMasterThread(
      bool dummy = true,
      bool isErrorBackTop = false)
    {
        return new NetworkThreadObject(
                        new NetworkThreadObject.connectSetup(() =>
                        {
                            if (!MenuScene.m_instance.GetResetAllMasterFlag())
                                return (PrilaLio.GameConnect.GssProtocolBase)null;
                            return (PrilaLio.GameConnect.GssProtocolBase)new PrilaLio.GameConnectProt.get_all_master_event_stage_info_Q()
                            {
                                user_id = LocalSaveData.getUserID()
                            };
                        }), this.m_manager.createSuccessCall(new NetworkThreadObject.connectSuccess((PrilaLio.GameConnect.GssProtocolBase r) =>
                        {
                            if (r == null)
                            {
                                this.m_stageMasterList = new List<PrilaLio.GameConnectProt.stage_info_base_param>();
                                PrilaLio.GameConnectProt.stage_info_base_param info = new PrilaLio.GameConnectProt.stage_info_base_param();
                                info.id = "01001";
                                info.name = "ステージ名";
                                info.capital = 1000;
                                info.exp = 100;
                                info.en = 1;
                                info.free_stage_id1 = "1";
                                info.free_stage_id2 = "1";
                                info.location = 1;
                                this.m_stageMasterList.Add(info);
                                this.m_stageMasterList.Add(info);
                            }
                            else
                            {
                                MenuScene.m_instance.AddStageData(new List<PrilaLio.GameConnectProt.stage_info_base_param>((IEnumerable<PrilaLio.GameConnectProt.stage_info_base_param>)((PrilaLio.GameConnectProt.get_all_master_event_stage_info_R)r).stage_info_master));
                                // Publishes the combined stage list to MessageChecker so that
                                // later page messages can use it.
                                MessageChecker.m_stageMasterList = MenuScene.m_instance.StageData;
                            }
                        })), this.m_manager.createErrorCall(new MenuScene.addCallback(() =>
                        {
                            if (this.m_errorCallback != null)
                                this.m_errorCallback();
                        })), dummy, 200, 0, isErrorBackTop, string.Empty);
    }
}
