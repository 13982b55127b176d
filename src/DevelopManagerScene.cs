/*
 * Runs a development-event menu sub-scene. It builds a prefab view from event data fetched over
 * the network, refreshes that data every 60 seconds while nothing else is pending, and starts the
 * event's quest. startConnect and returnConnect queue the stage masters, save data and event info.
 * init then either shows the view or, when a stage id was passed in and plays remain, goes
 * straight to StartQuest. StartQuest's reply raises flags that main reads on a later frame to open
 * the top popup or a raid boss details scene, while DestroyObject and restart tear down and
 * rebuild the shared view object.
 */
using PrilaLio;
using IRes.Math;
using UnityEngine;

public class DevelopManagerScene : MenuScene.MenuSubScene
{
    private GameObject m_developEventSceneObject;
    private DevelopManagerNetwork m_network;
    private DevelopEventScene m_eventScene;
    private string m_stageId;
    /// <summary>
    /// Seconds counted toward the next refresh; it only grows on frames where main gets past its
    /// waiting checks, and restart sets it back to zero.
    /// </summary>
    private float m_elapsedTime = 0;
    /// <summary>
    /// Set by SuccessCallback when a refresh returns; main then pushes the new data into the view
    /// and clears it.
    /// </summary>
    private bool isConnection = false;
    /// <summary>
    /// True from the moment StartQuest queues its requests until the stage info callback runs or
    /// main sees the request list empty.
    /// </summary>
    private bool isQuestStartConnect = false;
    /// <summary>
    /// Raised by the stage info callback and handled once at the start of the next main call.
    /// </summary>
    private bool isQuestStart = false;
    /// <summary>
    /// Id from the first entry of the stage info reply; when it is empty, main shows the event's
    /// top popup instead of a raid boss scene.
    /// </summary>
    private string questId;
    private string raidId;

    private GameConnectProt.get_exploit_event_R m_developEventData = new GameConnectProt.get_exploit_event_R();

    /// <summary>
    /// Scales by 2 on x and y; the zero translation leaves the scale unchanged.
    /// </summary>
    private static readonly IRes.Math.Matrix44 MATRIX = IRes.Math.Matrix44.createScale(2, 2, 1) * IRes.Math.Matrix44.createTranslate(0, 0, 0);

    public DevelopManagerScene(string stageId = null)
    {
        m_network = new DevelopManagerNetwork();
        m_stageId = stageId;
    }

    private void SuccessCallback(GameConnectProt.get_exploit_event_R _result)
    {
        // Stores the refreshed data and tells main to apply it to the view on its next pass.
        m_developEventData = _result;
        isConnection = true;
    }

    //通信
    private NetworkThreadObject[] Connect()
    {
        // Four requests: normal and event stage masters, save data, and the event info, whose
        // callback only stores the data for init to read.
        return new NetworkThreadObject[]
        {
            QuestSelectScene.createNormalStageMasterThread(false,true),
            QuestSelectScene.createEventStageMasterThread(false,true),
            NetworkThread.createLoadSaveDataThread(MenuScene.m_instance, false), 
            m_network.CreateLoadDevelopEventInfo(new DevelopManagerNetwork.SuccessEventDataCallback((GameConnectProt.get_exploit_event_R _result) => { m_developEventData = _result; }))
        };
    }

	public override void main(IResInput input)
	{
        //クエスト開始
        if(isQuestStart)
        {
            isQuestStart = false;
            // An empty quest id shows the event's top popup; restart first builds the view when
            // init went straight to StartQuest and never created it.
            if (string.IsNullOrEmpty(questId))
            {
                if (m_eventScene == null)
                {
                    restart();
                }
                m_eventScene.CreateTopPopup();
            }
            else
            {
                MenuScene.m_instance.addSubScene(new RaidBossDetailsScene(MenuScene.m_instance, questId, raidId, false,true)); 
            }
            return;
        }

        // The stage info request ended without its callback (an error, a null or refused reply):
        // the scene is shown again instead of waiting for the quest.
        if (isQuestStartConnect && MenuScene.m_instance.ntObjects.Count == 0)
        {
            isQuestStartConnect = false;
            restart();
        }

        NetworkManager_V3 nm = NetworkManager_V3.Instance;

        //データ受信中
        if (nm.networkThreadObjectList.Count > 0 ||
            (m_eventScene != null && m_eventScene.isSceneEnd) ||
            nm.isError || 
            (m_eventScene != null && m_eventScene.IsPopupShow() 
            || isQuestStartConnect))
        {
			return;
        }

        if (isConnection)
        {
            InitEventScene();
            m_eventScene.SetConnectActive(false);
            isConnection = false;
        }

        if (input.isBackKey())
        {
            m_eventScene.GoToHome();
            return;
        }

        // Time only accumulates here, so frames spent waiting do not count toward the refresh.
        m_elapsedTime += Time.deltaTime;

        //再通信制御
        if (m_elapsedTime < 60)
        {
            return;
        }
        // Subtracting 60 rather than zeroing keeps the remainder, e.g. 60.3 becomes 0.3; the
        // offline check runs after this, so an offline minute is skipped rather than retried on
        // the next frame.
        m_elapsedTime -= 60f;

        //インターネット接続なし
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }

        // The view shows its connecting state until the reply sets isConnection and main turns it
        // off.
        nm.networkThreadObjectList.Add(m_network.CreateLoadDevelopEventInfoV3(SuccessCallback));
        nm.StartConnet();
        m_eventScene.SetConnectActive(true);
	}

    public override NetworkThreadObject[] startConnect()
    {
        return Connect();
    }

    public override NetworkThreadObject[] returnConnect()
    {
        return Connect();
    }

    public override void init()
    {
        GameObject gameObject = Resources.Load("Prefabs/Develop/DevelopEventScene") as GameObject;

        //クエストスキップ
        if (!string.IsNullOrEmpty(m_stageId) && m_developEventData.play_num > 0)
        {
            StartQuest();
        }
        else
        {
            //リソース読み込み
            m_developEventSceneObject = GameObject.Instantiate(gameObject);
            m_developEventSceneObject.transform.SetParent(IResSceneManager.getInstance().mainCanvas);
            m_eventScene = m_developEventSceneObject.transform.GetComponent<DevelopEventScene>();
            InitEventScene();
        }
    }

    private void StartQuest()
    {
        //ダイレクト挑戦対応
        if (string.IsNullOrEmpty(m_stageId))
        {
            // With no stage id given, the event data's own stage id is used.
            m_stageId = m_developEventData.stage_id;
        }

        MenuScene.m_instance.connectStart(new NetworkThreadObject[]
        {
            LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_QUEST),
            NetworkThread.createTimeThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_TITLE),
            m_network.CreateDevelopStageInfo(new DevelopManagerNetwork.SuccessStageInfoCallback((GameConnectProt.raid_boss_check_R _result) => { 
                // Only the first entry of the reply is read.
                questId = _result.info[0].id;
                raidId = _result.info[0].raid_boss_id;
                isQuestStartConnect = false;
                isQuestStart = true;
            }), m_stageId)
        });
        // Set after queuing so main() waits until the stage info callback clears it and raises
        // isQuestStart, or until the requests end without it.
        isQuestStartConnect = true;
    }

    private void InitEventScene()
    {
        if (m_developEventData != null)
        {
            // Passes the points, the unit, whether last_unit_flag equals 1, whether any plays
            // remain and the play count, with StartQuest as the action the view calls to start the
            // quest.
            m_eventScene.SetUnitData(m_developEventData.accum_point, m_developEventData.point,m_developEventData.unit_master, m_developEventData.last_unit_flag == 1,m_developEventData.play_num > 0, m_developEventData.play_num,() => StartQuest());
        }
    }

    public override void popFunc()
    {   
        DestroyObject();
    }

    public override void exit()
    {
        DestroyObject();
    }

    public void QuestStart()
    {
    }

    private void DestroyObject()
    {
        if (m_developEventSceneObject == null)
        {
            return;
        }

        // Detaching before Destroy takes it off the canvas at once; nulling the field lets restart
        // rebuild it and makes later calls return early.
        m_developEventSceneObject.transform.SetParent(null);
        GameObject.Destroy(m_developEventSceneObject);
        m_developEventSceneObject = null;
    }

    public override void nextScene()
    {
        if (m_developEventSceneObject == null)
        {
            return;
        }

        // Hides rather than destroys, so restart can show the same object again.
        m_developEventSceneObject.SetActive(false);
    }

    public override void restart()
    {
        // The view is rebuilt here after popFunc or exit destroyed it, or when init skipped
        // creating it.
        if (m_developEventSceneObject == null)
        {
            GameObject gameObject = Resources.Load("Prefabs/Develop/DevelopEventScene") as GameObject;

            m_developEventSceneObject = GameObject.Instantiate(gameObject);
            m_developEventSceneObject.transform.SetParent(IResSceneManager.getInstance().mainCanvas);
            m_eventScene = m_developEventSceneObject.transform.GetComponent<DevelopEventScene>();
        }

        InitEventScene();
        m_developEventSceneObject.SetActive(true);
        
        m_eventScene.AnimationPlay();
        m_elapsedTime = 0;
        // Clearing the stage id makes a later StartQuest use the event's stage id.
        m_stageId = null;
    }

    public override void draw()
    {
		IRes2DManager.drawSprite( GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png", 0, 0, 360, 240, 0, MATRIX, 0.5f, 0.5f, 0.5f, 1, 0.0f, 0.0f, 1f, 1f);
	}
}
