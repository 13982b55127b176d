/*
 * Drives the random event menu screen. It loads event data through the threads returned by
 * startConnect and returnConnect, decides which quest is current, and switches between a search
 * view and a quest info view built from prefabs. main runs once per frame. In order, it hands off
 * to quest details when a quest should start, returns to the main window when there is no data,
 * advances the intro animation, and reloads event data through NetworkManager_V3 every WAIT_TIME
 * seconds or after a resume or time-up. Child views report button presses through ChangeScene,
 * which switches views, opens another sub-scene or starts a quest search whose reply triggers the
 * intro animation.
 */
using UnityEngine;
using static PrilaLio.GameConnectProt;
using IRes.Math;

public class RandomManagerScene : MenuScene.MenuSubScene
{
    /// 画面遷移状態
    public enum SCENE_TRANSISION
    {
        /// <summary>
        /// These are the requests passed back from the child views through ChangeScene; NONE falls
        /// through to the default case and does nothing.
        /// </summary>
        NONE,
        BACK,
        BACK_INFO,
        SEARCH,
        NEXT,
        QUEST,
        WEBMENU,
        INFO,
        FRIEND,
        SHOP,
        TIMEUP
    }

    /// 画面の状態
    public enum SCENE_TYPE
    {
        /// <summary>
        /// INFO and SEARCH name the visible view. ANIM hides both while the intro animation plays,
        /// and SetConnectAnimation does nothing in that state.
        /// </summary>
        INFO,
        SEARCH,
        ANIM
    }

    private GameObject m_randomSceneObject;

    private GameObject m_randomInfoSceneObject;

    private GameObject m_randomAnimation;

    private RandomManagerNetwork m_network;

    private RandomEventScene m_eventScene;

    private RandomEventInfoScene m_eventInfoScene;

    /// <summary>
    /// This stays null until an event-info reply arrives, and main sends the player back to the
    /// main window while it is null.
    /// </summary>
    private get_random_event_R m_randomEventData;

    /// <summary>
    /// A value above zero adds the friend stage request to Connect and lets CheckQuest look in the
    /// friend list; CheckQuest's fall-through path and nextScene reset it to 0.
    /// </summary>
    private int m_friendId = 0;

    /// <summary>
    /// This is the quest shown in the info view and opened by the QUEST transition; every
    /// CheckQuest call starts by clearing it.
    /// </summary>
    private random_event_quest_data m_questData;

    private random_event_quest_data[] m_friendQuestData;

    private stage_info_base_param m_stageInfo;

    /// <summary>
    /// Stage ids are matched against this with string.Contains, so a stage id that is any substring
    /// of it counts as a match.
    /// </summary>
    private string m_questId = string.Empty;

    private SCENE_TYPE m_type;

    /// <summary>
    /// Seconds since the last reload or view change, summed from Time.deltaTime; ChangeType sets it
    /// back to 0.
    /// </summary>
    private float m_elapsedTime = 0f;

    /// <summary>
    /// The reload interval for event data, in seconds.
    /// </summary>
    private const float WAIT_TIME = 60f;

    /// <summary>
    /// Set when a reload reply arrives and consumed by main, which then refreshes the built views
    /// and hides the connecting indicator.
    /// </summary>
    private bool isConnection = false;

    private GameSceneAnimation m_anim = null;

    /// <summary>
    /// Set by the quest search reply; main turns it into the intro animation on its next pass.
    /// </summary>
    private bool isSearch = false;

    /// <summary>
    /// While this is true, main requests the QUEST transition on every pass, and init and restart
    /// skip building views; only nextScene clears it.
    /// </summary>
    private bool isStartQuest = false;

    private bool isTimeUp = false;

    /// <summary>
    /// Forces the next timed check in main to reload regardless of elapsed time; it is set on
    /// resume and on TIMEUP.
    /// </summary>
    private bool isReload = false;

    /// <summary>
    /// The background transform scales by 2 on x and y with no offset.
    /// </summary>
    private static readonly Matrix44 MATRIX = Matrix44.createScale(2f, 2f, 1.0f)
                                              * Matrix44.createTranslate(0, 0, 0);

    /// <summary>
    /// stageId and friendId preselect a quest, which CheckQuest tries to start once event data is
    /// loaded.
    /// </summary>
    public RandomManagerScene(string stageId = null, int friendId = 0)
    {
        m_network = new RandomManagerNetwork();
        m_questId = stageId;
        m_friendId = friendId;
    }

    /// <summary>
    /// This is the reply handler for the periodic reload. It calls CheckQuest with no flags, so
    /// only the fall-through path runs and the first playable quest becomes current without being
    /// started.
    /// </summary>
    private void SuccessCallback(get_random_event_R randomEventData)
    {
        m_randomEventData = randomEventData;

        if (m_randomEventData == null)
        {
            return;
        }

        isConnection = true;
        CheckQuest();
    }

    /// <summary>
    /// This is the thread list for entering and returning to the scene. It holds the stage master
    /// data that GetStageData relies on, the friend stage list only when m_friendId is above zero
    /// (a null entry otherwise), and the event info. The event-info callback runs CheckQuest with
    /// both flags so a preselected quest can start.
    /// </summary>
    private NetworkThreadObject[] Connect()
    {
        RandomManagerNetwork.SuccessFriendStageInfoCallback callbackFriend =
            (get_friend_random_event_quest_R _result) =>
        {
            m_friendQuestData = _result.random_event_quest;
        };

        RandomManagerNetwork.SuccessEventDataCallback callback = (get_random_event_R _result) =>
        {
            m_randomEventData = _result;

            if (m_randomEventData == null)
            {
                return;
            }

            CheckQuest(true,true);
        };

        NetworkThreadObject[] threadList = {
            QuestSelectScene.createNormalStageMasterThread(),  // クエスト情報
            QuestSelectScene.createEventStageMasterThread(),// ダンジョン情報
            m_friendId > 0 ? m_network.CreateRandomFriendStageInfo(callbackFriend) : null,// フレンド用ダンジョン情報
            m_network.CreateLoadRandomEventInfo(callback)
        };

        return threadList;
    }

    /// <summary>
    /// Picks the current quest, first clearing it through SetQuest. The friend branch runs when
    /// isFriend is set and m_friendId is above zero. The own-quest branch runs only when that
    /// condition fails, so with a friend id an unmatched friend quest goes straight to the
    /// fall-through. For example, m_friendId 5 with m_questId "1001" matches a friend entry whose
    /// excavation_friend_id is 5 and whose stage_id is "1001". That entry becomes current and is
    /// marked to start.
    /// </summary>
    private void CheckQuest(bool isFriend = false, bool isStart = false)
    {
        // 一旦リセット
        SetQuest(null, string.Empty);

        if(isFriend && m_friendId > 0)
        {
            if (m_friendQuestData != null && m_friendQuestData.Length > 0)
            {
                foreach (var data in m_friendQuestData)
                {
                    if (m_friendId == data.excavation_friend_id && m_questId.Contains(data.stage_id))
                    {
                        SetQuest(data, m_questId, true);
                        return;
                    }
                }
            }
        }
        else if (isStart)
        {
            // Own quests qualify only while uncleared, with clear_flag at 0 or below.
            if(!string.IsNullOrEmpty(m_questId) && m_randomEventData.random_event_quest != null && m_randomEventData.random_event_quest.Length > 0)
            {
                foreach (var data in m_randomEventData.random_event_quest)
                {
                    if (m_questId.Contains(data.stage_id)
                        && data.clear_flag <= 0)
                    {
                        SetQuest(data, m_questId, true);
                        return;
                    }
                }
            }
        }

        // 一旦除外
        m_friendId = 0;
        // Reached when no preselected quest was started. The preselection is dropped, and the
        // first quest in the list becomes current but unstarted, provided it is uncleared and its
        // time is neither empty nor "000000".
        m_questId = string.Empty;

        //  新しいクエストの場合
        if (m_randomEventData.random_event_quest != null && m_randomEventData.random_event_quest.Length > 0 
            && m_randomEventData.random_event_quest[0].clear_flag <= 0
            && !string.IsNullOrEmpty(m_randomEventData.random_event_quest[0].time)
            && m_randomEventData.random_event_quest[0].time != "000000"
            )
        {
            m_questId = m_randomEventData.random_event_quest[0].stage_id;
            if (!string.IsNullOrEmpty(m_questId))
            {
                SetQuest(m_randomEventData.random_event_quest[0], m_questId);
            }
        }
    }

    /// <summary>
    /// Sets the current quest, looks up its stage info by id and sets the start flag. Called with
    /// null and an empty id, it clears m_questData and isStartQuest.
    /// </summary>
    private void SetQuest(random_event_quest_data data, string id, bool isStart = false)
    {
        m_questData = data;
        m_stageInfo = MenuScene.m_instance.GetStageData(id);
        isStartQuest = isStart;
    }

    public override void main(IResInput input)
    {
        // Starting a quest takes priority over everything else in main.
        if (isStartQuest)
        {
            // クエスト開始
            ChangeScene(SCENE_TRANSISION.QUEST);
            return;
        }

        // データが無ければ、戻る
        if (m_randomEventData == null)
        {
            MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[] { new MainWindow(MenuScene.m_instance) });
            return;
        }

        if (m_eventInfoScene != null)
        {
            // The info view's countdown advances even while the animation runs or a connection is
            // pending.
            m_eventInfoScene.TimeUpdate();
        }
            

        if (m_anim != null)
        {
            m_anim.main(input);

            if (m_anim.isEnd())
            {
                m_anim = null;
            }

            return;
        }

        // アニメーション開始
        if (isSearch)
        {
            m_type = SCENE_TYPE.ANIM;
            // The found quest's grade selects the animation. Its completion callback builds or
            // refreshes both views, and SetupInfo then makes INFO current, so ChangeType shows the
            // info view.
            m_anim = new GameSceneAnimation(m_questData.grade, () =>
            {
                SetupScene();
                SetupInfo();
                ChangeType();
            });

            // 画面を非表示にする
            isSearch = false;
            // With m_type set to ANIM, this hides both views while the animation plays.
            ChangeType();
            return;
        }

        NetworkManager_V3 networkManager_V3 = SingletonMonoBehaviour<NetworkManager_V3>.Instance;

        if (networkManager_V3.networkThreadObjectList.Count > 0 ||
            (m_eventScene != null && m_eventScene.isSceneEnd && m_eventInfoScene != null && m_eventInfoScene.isSceneEnd) ||
            networkManager_V3.isError)
        {
            // 接続中、もしくはイベントシーンのアニメーション終了待ち、もしくはエラーなので抜ける
            return;
        }

        // 結果がセットされたら
        if (isConnection)
        {
            // Views are only refreshed if already built; SetupInfo(false) keeps the current view
            // type.
            if (m_eventScene != null)
                SetupScene();

            if (m_eventInfoScene != null)
                SetupInfo(false);


            SetConnectAnimation(false);
            isConnection = false;
        }

        if (input.isBackKey())
        {
            // 戻るキー
            if (m_type == SCENE_TYPE.INFO && !m_eventInfoScene.IsPopupShow())
            {
                m_eventInfoScene.GoToBack();
            }
            else if (m_type == SCENE_TYPE.SEARCH && !m_eventScene.IsPopupShow())
            {
                m_eventScene.GoToBack();
            }

            // The back key is consumed even when a popup is open or no branch matched, so it never
            // also advances the reload timer in that frame.
            return;
        }

        m_elapsedTime += Time.deltaTime;

        if (m_elapsedTime < WAIT_TIME && !isReload)
        {
            return;
        }

        // For example, at 59.99 s a frame of 0.02 s gives 60.01, which passes the check;
        // subtracting WAIT_TIME carries 0.01 into the next interval.
        m_elapsedTime -= WAIT_TIME;
        isReload = false;

        // Without a network the attempt is skipped, but the timer and isReload have already been
        // reduced, so the next try waits for another interval.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }

        // Queues the V3 reload, shows the connecting indicator in the visible view, then starts
        // the manager. main waits while the manager's list is non-empty and picks up the result
        // through isConnection.
        networkManager_V3.networkThreadObjectList.Add(
            m_network.CreateLoadRandomEventInfoV3(SuccessCallback));

        SetConnectAnimation(true);
        networkManager_V3.StartConnet();
    }

    /// <summary>
    /// flag is false when the app resumes, which forces a reload on the next timed check.
    /// </summary>
    public override void onApplicationPause(bool flag)
    {
        if (!flag)
        {
            isReload = true;
        }
    }

    /// <summary>
    /// Entering and returning both load the same full set of data.
    /// </summary>
    public override NetworkThreadObject[] startConnect()
    {
        return Connect();
    }

    public override NetworkThreadObject[] returnConnect()
    {
        return Connect();
    }

    /// <summary>
    /// The views start hidden. The search view is built and deactivated, and the info view is added
    /// only when the event flag is above zero, which switches m_type to INFO. ChangeType then shows
    /// and animates whichever view m_type names.
    /// </summary>
    public override void init()
    {
        if (isStartQuest)
            return;

        if (m_randomEventData == null)
        {
            return;
        }

        m_type = SCENE_TYPE.SEARCH;

        SetupScene();

        m_randomSceneObject.SetActive(false);

        // クエストがあったら準備をする
        if (m_randomEventData.flag > 0)
        {
            SetupInfo();
        }

        ChangeType();
    }

    /// <summary>
    /// Builds the search view from its prefab on first use and parents it to the main canvas; later
    /// calls only pass it fresh data. Both paths give the view ChangeScene as its callback.
    /// </summary>
    private void SetupScene()
    {
        if (m_eventScene == null)
        {
            var asset = Resources.Load("Prefabs/Random/RandomEventScene") as GameObject;
            m_randomSceneObject = Object.Instantiate(asset);
            m_randomSceneObject.transform.SetParent(IResSceneManager.getInstance().mainCanvas);
            m_eventScene = m_randomSceneObject.transform.GetComponent<RandomEventScene>(); // ランダムイベントシーン作成

            m_eventScene.SetData(m_randomEventData, ChangeScene);
        }
        else
        {
            // データを再取得
            m_eventScene.DataUpDate(m_randomEventData, ChangeScene);
        }
    }

    /// <summary>
    /// Uses the same build-or-refresh pattern as SetupScene, fed from m_questData. Without quest
    /// data it passes an empty time limit, rank 0, not new and an empty message. isNew is true only
    /// when play_num is 0.
    /// </summary>
    private void SetupInfo(bool isChangeActive = true)
    {
        string timeLimit = string.Empty;
        int rank = 0;
        bool isNew = false;
        string message = string.Empty;

        if (m_randomInfoSceneObject == null)
        {
            var asset = Resources.Load("Prefabs/Random/RandomEventInfoScene") as GameObject;
            m_randomInfoSceneObject = Object.Instantiate(asset);
            m_randomInfoSceneObject.transform.SetParent(IResSceneManager.getInstance().mainCanvas);
            m_eventInfoScene = m_randomInfoSceneObject.transform.GetComponent<RandomEventInfoScene>(); // ランダムイベントシーン作成

            if(m_questData != null)
            {
                timeLimit = m_questData.time;
                rank = m_questData.grade;
                isNew = m_questData.play_num == 0;
                message = m_questData.message;
            }

            m_eventInfoScene.SetData(m_randomEventData, ChangeScene, m_stageInfo, timeLimit, rank, isNew, message);
        }
        else
        {
            if (m_questData != null)
            {
                timeLimit = m_questData.time;
                rank = m_questData.grade;
                isNew = m_questData.play_num == 0;
                message = m_questData.message;
            }

            // データを再取得
            m_eventInfoScene.DataUpDate(m_randomEventData, ChangeScene, m_stageInfo, timeLimit, rank, isNew, message);
        }

        // With isChangeActive set, the info view becomes the current type but stays hidden until
        // ChangeType activates it and plays its animation.
        if(isChangeActive)
        {
            m_type = SCENE_TYPE.INFO;
            m_randomInfoSceneObject.SetActive(false);
        }            
    }

    private void ChangeScene(SCENE_TRANSISION transision)
    {
        // 共通のクエスト探索に戻すコールバック
        MenuScene.addCallback callback = () =>
        {
            ChangeType();
        };

        switch (transision)
        {
            case SCENE_TRANSISION.BACK:
                MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[] { new MainWindow(MenuScene.m_instance) });
                break;

            case SCENE_TRANSISION.BACK_INFO:
                m_type = SCENE_TYPE.INFO;

                // Without a built info view there is nothing to go back to, so the player returns
                // to the main window.
                if(m_randomInfoSceneObject == null)
                {
                    MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[] { new MainWindow(MenuScene.m_instance) });
                    break;
                }

                ChangeType();
                break;

            case SCENE_TRANSISION.NEXT:
                m_type = SCENE_TYPE.SEARCH;
                ChangeType();
                break;

            case SCENE_TRANSISION.SEARCH:
                // オブジェクト生成の前に実施
                RandomManagerNetwork.SuccessGetStageDataCallback callbackList =
                (excavation_random_event_quest_R r) =>
                {
                    // The reply handler takes the first returned quest, looks up its stage info
                    // and sets isSearch; main then plays the intro animation before either view is
                    // shown again.
                    m_questData = r.random_event_quest[0];
                    m_questId = m_questData.stage_id;
                    if (!string.IsNullOrEmpty(m_questId))
                    {
                        m_stageInfo = MenuScene.m_instance.GetStageData(m_questId);
                    }

                    isSearch = true;
                };

                // The stage request reads the saved ticket id when its setup runs and pays the
                // event's en cost.
                NetworkThreadObject[] threadList = {
                    LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_QUEST, null, false, string.Empty),
                    NetworkThread.createTimeThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_QUEST, null),
                    m_network.CreateRandomGetStageData(callbackList, m_randomEventData.en)
                };
                MenuScene.m_instance.connectStart(threadList);
                break;

            case SCENE_TRANSISION.QUEST:
                // Nothing opens when no stage info was found for the current quest.
                if (m_stageInfo != null)
                {
                    MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[]
                    {
                        new QuestDetailsScene(MenuScene.m_instance, m_stageInfo, m_questData.stage_clear_flag > 0, -1, false, false, GMenu_MainMenu.eventInfo.randomEventId, 0, m_questData)
                    });
                }
                break;

            case SCENE_TRANSISION.WEBMENU:
                // The three web menus differ only in the page constant, and each receives
                // callback, which restores the view named by m_type through ChangeType.
                MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[]
                {
                    new WebMenu(false, MenuScene.m_instance, NetworkConnectList.RANDOM_EVENT
                        , (int)GMenu_MainMenu.eventInfo.randomEventId, null, callback, false)
                });
                break;

            case SCENE_TRANSISION.INFO:
                MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[]
                {
                    new WebMenu(false, MenuScene.m_instance, NetworkConnectList.RANDOM_INFO
                        , (int)GMenu_MainMenu.eventInfo.randomEventId, null, callback, false)
                });
                break;

            case SCENE_TRANSISION.FRIEND:
                MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[]
                {
                    new WebMenu(false, MenuScene.m_instance, NetworkConnectList.RANDOM_FRIEND_INFO
                        , (int)GMenu_MainMenu.eventInfo.randomEventId, null, callback, false)
                });
                break;

            case SCENE_TRANSISION.SHOP:
                MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[]
                {
                    new ShopWindow2(MenuScene.m_instance)
                });
                break;

            case SCENE_TRANSISION.TIMEUP:
                // Time-up forces a reload on the next timed check instead of waiting for the
                // timer.
                isReload = true;
                break;
            default:
                break;
        }
    }

    public override void popFunc()
    {
        // Popping and exiting both destroy the view objects. Detaching them from the canvas first
        // takes them out of the hierarchy at once, since Unity's Destroy completes only at the end
        // of the frame.
        DestroyObject();
    }

    public override void exit()
    {
        DestroyObject();
    }

    private void DestroyObject()
    {
        if (m_randomSceneObject != null)
        {
            m_randomSceneObject.transform.SetParent(null);
            Object.Destroy(m_randomSceneObject);
            m_randomSceneObject = null;
        }

        if (m_randomInfoSceneObject != null)
        {
            m_randomInfoSceneObject.transform.SetParent(null);
            Object.Destroy(m_randomInfoSceneObject);
            m_randomInfoSceneObject = null;
        }
    }

    /// <summary>
    /// Leaving for another sub-scene hides the views but keeps them. It clears all event and quest
    /// state so that returnConnect reloads it, and clearing isStartQuest ends the repeated QUEST
    /// request in main.
    /// </summary>
    public override void nextScene()
    {
        if (m_randomSceneObject != null)
        {
            m_randomSceneObject.SetActive(false);
        }

        if (m_randomInfoSceneObject != null)
        {
            m_randomInfoSceneObject.SetActive(false);
        }

        m_questId = string.Empty;
        m_friendId = 0;
        isStartQuest = false;
        m_stageInfo = null;
        m_questData = null;

        m_randomEventData = null;
        m_friendQuestData = null;
    }

    /// <summary>
    /// Skipped while a quest start is pending. Otherwise it recreates the search view if it was
    /// destroyed and refreshes or builds the info view without changing m_type. It then shows
    /// whichever view m_type names.
    /// </summary>
    public override void restart()
    {
        if (isStartQuest)
            return;

        if (m_randomSceneObject == null)
        {
            SetupScene();
        }

        SetupInfo(false);
        ChangeType();
    }

    /// <summary>
    /// Shows the view named by m_type, hides the other and plays its entry animation; every branch
    /// that completes restarts the reload timer. INFO and SEARCH do nothing if their view is not
    /// built yet.
    /// </summary>
    private void ChangeType()
    {
        switch (m_type)
        {
            case SCENE_TYPE.INFO:
                if (m_randomInfoSceneObject == null)
                    return;

                if (m_randomSceneObject != null)
                {
                    m_randomSceneObject.SetActive(false);
                }

                m_randomInfoSceneObject.SetActive(true);
                m_eventInfoScene.AnimationPlay();
                m_elapsedTime = 0;
                break;

            case SCENE_TYPE.SEARCH:
                if (m_randomSceneObject == null)
                    return;

                if (m_randomInfoSceneObject != null)
                {
                    m_randomInfoSceneObject.SetActive(false);
                }

                m_randomSceneObject.SetActive(true);
                m_eventScene.AnimationPlay();
                m_elapsedTime = 0;

                break;

            case SCENE_TYPE.ANIM:
                if (m_randomSceneObject != null)
                {
                    m_randomSceneObject.SetActive(false);
                }

                if (m_randomInfoSceneObject != null)
                {
                    m_randomInfoSceneObject.SetActive(false);
                }

                m_elapsedTime = 0;
                break;
        }
    }

    /// <summary>
    /// Toggles the connecting indicator on the visible view only; in ANIM nothing is toggled.
    /// </summary>
    private void SetConnectAnimation(bool isConnect)
    {
        switch (m_type)
        {
            case SCENE_TYPE.INFO:
                if (m_eventInfoScene != null)
                {
                    m_eventInfoScene.SetConnectActive(isConnect);
                }
                break;

            case SCENE_TYPE.SEARCH:
                if (m_eventScene)
                {
                    m_eventScene.SetConnectActive(isConnect);
                }
                break;
        }
    }

    public override void draw()
    {
        // While the intro animation runs, it is drawn instead of the background.
        if (m_anim != null)
        {
            m_anim.draw();
            return;
        }

        IRes2DManager.drawSprite(
            GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png",
            0, 0, 360, 240, 0, MATRIX, 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1, 1);
    }
}
