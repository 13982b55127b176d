/*
 * Runs the junk screen. It loads the user's tasks from the server, lists the user's units,
 * characters and their ace variants by tab, and, when an item or a running task is tapped, opens a
 * status popup fed with one row of a rate table. Start queues network threads: the task-list
 * success callback stores the response, and a last callback raises a flag that the next Update
 * consumes to rebuild the task dictionary, the page tabs and the in-progress tab. Tab clicks
 * destroy and recreate the task icons under the content transform. Every frame, Update keeps the
 * bulk-complete button in step with the last clicked tab and the task end times.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.SceneManagement;
public class JunkSceneManager_V3 : MonoBehaviour {
    public const string LOAD_LEVEL_NAME = "JunkScene_V3";
    [SerializeField]
    private SceneMoveManager_V3 moveManager = null;
    [SerializeField]
    private JunkListScroll_V3 junkScroll = null;
    [SerializeField]
    private JunkListSortPopup_V3 junkSort = null;
    [SerializeField]
    private ListSeriesFilter_V3 seriesFilter = null;
    [SerializeField]
    private JunkStatus_V3 junkStatus = null;
    [SerializeField]
    private ArousalStatusPopup_V3 statusPopup = null;
    [SerializeField]
    private GameObject msTabGrayObj = null, charTabGrayObj = null, aceMSTabGrayObj = null, aceCharaTabGrayObj = null;
    [SerializeField]
    private Transform content = null;
    [SerializeField]
    private GameObject junkIconObj = null;
    [SerializeField]
    private ListLimit_V3 listLimit = null;
    public int currentTab = 0;
    private Scrollbar scrollBar = null;
    [SerializeField]
    private DuringExecutionTab duringTab = null;
    [SerializeField]
    private GameObject pageListObj;
    public int currentRarityNum = 0;
    [SerializeField]
    private GameObject selectSRarePanel;
    [SerializeField]
    private Image changeImage;
    [SerializeField]
    private Sprite[] rareImages = null;
    [SerializeField]
    private Button m_bulkCompleteButton = null;
    [SerializeField]
    private Image m_bulkCompleteText = null;
    /// <summary>
    /// Rate table keyed by item grade: keys 1 to 7 take a unit or character rarity as is, and keys
    /// 10 to 15 take an ace wake rank plus 10. Any other key makes the dictionary indexer throw
    /// KeyNotFoundException, so a new rarity or wake rank needs its own row here.
    /// </summary>
    [SerializeField]
    public Dictionary<int, JunkData> junkData = new Dictionary<int, JunkData>()
	{
		{ 1, new JunkData(3, 1, 94, 5, 0, 0, 0, 0, 1000, 60 * 60) },
		{ 2, new JunkData(4, 2, 83, 15, 0, 0, 0, 1, 2000, 60 * 60) },
		{ 3, new JunkData(5, 5, 60, 25, 10, 0, 0, 2, 5000, 60 * 60) },
		{ 4, new JunkData(7, 8, 30, 30, 32, 0, 0, 5, 10000, 60 * 60) },
		{ 5, new JunkData(10, 10, 30, 40, 20, 0, 0, 5, 30000, 60 * 60) },
		{ 6, new JunkData(20, 20, 10, 30, 20, 20, 0, 10, 50000, 60 * 60) },
		{ 7, new JunkData(50, 20, 0, 0, 30, 50, 0, 15, 100000, 60 * 60) },
        { 10, new JunkData(1, 0, 0, 0, 0, 0, 100, 0, 10000, 60 * 60) },
        { 11, new JunkData(5, 2, 83, 15, 0, 0, 0, 1, 2000, 60 * 60) },
        { 12, new JunkData(60, 10, 55, 35, 0, 0, 0, 3, 5000, 60 * 60) },
        { 13, new JunkData(100, 20, 30, 30, 20, 0, 0, 10, 10000, 60 * 60) },
        { 14, new JunkData(150, 20, 20, 30, 20, 10, 0, 15, 30000, 60 * 60) },
        { 15, new JunkData(180, 20, 20, 20, 20, 10, 10, 20, 50000, 60 * 60) }
    };
    /// <summary>
    /// Set by ConnectCallBack once the queued network threads reach the callback thread, and
    /// cleared by the next Update, so the list rebuild runs once per load in Update.
    /// </summary>
    private bool connectFlg = false;
    /// <summary>
    /// One row of the rate table, holding the ten constructor arguments in order; nothing in this
    /// class checks or changes them.
    /// </summary>
    public class JunkData
    {
        public int core_num;
        public int series_rate;
        public int l1_rate;
        public int l2_rate;
        public int l3_rate;
        public int l4_rate;
        public int l5_rate;
        public int bonus_rate;
        public int capital;
        public int complete_time_sec;

        public JunkData(int _core_num, int _series_rate, int _l1_rate, int _l2_rate, int _l3_rate, int _l4_rate, int _l5_rate, int _bonus_rate, int _capital, int _complete_time_sec)
        {
            core_num = _core_num;
            series_rate = _series_rate;
            l1_rate = _l1_rate;
            l2_rate = _l2_rate;
            l3_rate = _l3_rate;
            l4_rate = _l4_rate;
            l5_rate = _l5_rate;
            bonus_rate = _bonus_rate;
            capital = _capital;
            complete_time_sec = _complete_time_sec;
        }
    }
	/// <summary>
	/// Count of every junk-type task, across all tabs, found by the latest CheckTaskData call;
	/// listLimit shows it against the user's junk limit.
	/// </summary>
	private int taskNum = 0;
    /// <summary>
    /// Kind of list last shown or picked: 0 is unit, 1 is character, 2 is ace unit, 3 is ace
    /// character. ItemCallBack overwrites it from the current page type.
    /// </summary>
    private int tabNum = 0;
    /// <summary>
    /// Last task-list response. It stays an empty instance until the request succeeds, and the
    /// error callback leaves it unchanged.
    /// </summary>
    v3_load_task_list_R load_task_list_temp = new v3_load_task_list_R();
    List<string> userAceCreateList = new List<string>();
    /// <summary>
    /// Tasks keyed by task_id. Update rebuilds it from the stored response, so a repeated task_id
    /// there makes Add throw ArgumentException.
    /// </summary>
    public Dictionary<string, v3_task_data> task_Data = new Dictionary<string, v3_task_data>();
    [SerializeField]
    private InformationPanel_V3 information = null;
    [SerializeField]
    private GameObject networkmanager = null;
    private int userID;
    [SerializeField]
    private int ticket_id = 0;
    [SerializeField]
    private int task_id = 0;
    /// <summary>
    /// Resuming from pause reloads this scene, which runs Start again and fetches fresh data.
    /// </summary>
    private void OnApplicationPause(bool isPause)
    {
        if (!isPause)
        {
            SceneManager.LoadScene(LOAD_LEVEL_NAME);
        }
    }
	// Use this for initialization
	void Start () {
        //ネットワークマネージャーの初期化
        if (SingletonMonoBehaviour<NetworkManager_V3>.Instance == null)
        {
            // Creates the network manager from the prefab only when no singleton exists yet, so
            // returning to this scene reuses the existing one.
            GameObject networkObject = Instantiate(networkmanager);
            networkObject.name = "NetworkManager";
            SingletonMonoBehaviour<NetworkManager_V3>.Instance = networkObject.GetComponent<NetworkManager_V3>();
        }
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        // スレッドの開始
        JunkNetworkThread(false);
        // Starts the queued threads: the ticket thread, then the threads added by
        // JunkNetworkThread(false), which end with the callback that raises connectFlg.
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
        UpdateInformation();

	}

    void Update()
    {
        if (connectFlg == true)
        {
			
            //開発タイム計測開始
            LocalTimeManager_V3.TimerStart();
            connectFlg = false;

            var data_list = new List<v3_task_data>();
            // Clearing first means a reload never keeps tasks from an earlier response.
            task_Data.Clear();
            foreach (var d in load_task_list_temp.v3_task_data_array)
            {
                task_Data.Add(d.task_id, d);

                // Only tasks whose material_array_num is 1 go to the in-progress tab; every task
                // still goes into task_Data.
                if (d.material_array_num == 1)
                {
                    data_list.Add(d);
                }
            }

            //ページリスト表示
            pageListObj.SetActive(true);

            // Tab初期化
            SingletonMonoBehaviour<PageListTab>.Instance.RemoveAllTab();
            // Page初期化
            SingletonMonoBehaviour<PageListTab>.Instance.SetTab(PageListTab.TABTYPE.ACEMS);
            // Four list tabs are added first; the in-progress tab below is added only when it has
            // tasks.
            SingletonMonoBehaviour<PageListTab>.Instance.SetTab(PageListTab.TABTYPE.ACECHARA);
            SingletonMonoBehaviour<PageListTab>.Instance.SetTab(PageListTab.TABTYPE.MS);
            SingletonMonoBehaviour<PageListTab>.Instance.SetTab(PageListTab.TABTYPE.CHARA);
            // Page表示
            SingletonMonoBehaviour<PageListTab>.Instance.AppearList();
            // 初期Page設定
            SingletonMonoBehaviour<PageListTab>.Instance.SetPrimaryPage(PageListTab.TABTYPE.ACEMS);

            // The in-progress tab must get its tasks before GetTaskNum is asked whether to show
            // it.
            duringTab.SetTaskInfo(data_list);
            // 進行中のタスクがあった時のみ「素材完成依頼」のタブを表示する
            if (duringTab.GetTaskNum() > 0)
            {
                SingletonMonoBehaviour<PageListTab>.Instance.SetTab(PageListTab.TABTYPE.DURING);
                // Opening the in-progress tab makes LastClickTab equal DURING, so the
                // UpdateBulkCompleteButton call below shows the button on this frame.
                SingletonMonoBehaviour<PageListTab>.Instance.OnClickTab((int)PageListTab.TABTYPE.DURING);
            }
            else
            {
                // With no running tasks the bulk button is hidden; UpdateBulkCompleteButton shows
                // it again whenever the last clicked tab is DURING.
                m_bulkCompleteButton.gameObject.SetActive(false);
            }
        }

        // Runs every frame, whether or not new data arrived, so the button reacts to tab clicks
        // and to tasks reaching their end times.
        UpdateBulkCompleteButton();
    }

    /// <summary>
    /// Shows the bulk-complete button only while the in-progress tab is the last clicked tab, and
    /// enables it when at least one junk task has passed its end time.
    /// </summary>
    private void UpdateBulkCompleteButton()
    {
        if (PageListTab.LastClickTab == (int)PageListTab.TABTYPE.DURING)
        {
            if (!m_bulkCompleteButton.gameObject.activeSelf)
            {
                m_bulkCompleteButton.gameObject.SetActive(true);
            }

            var isAnyComplete = GetAllRewardDatas().Any(_reward => IsJunkComplete(_reward));

            // Disabling the Button component, rather than hiding it, keeps the button visible but
            // ignores clicks.
            m_bulkCompleteButton.enabled = isAnyComplete;

            float alpha = isAnyComplete ? 1.0f : 0.5f;
            // Comparing the red channel avoids setting the color every frame. For example, when
            // the first task finishes, alpha changes from 0.5 to 1 and the text is recolored to
            // full white once.
            if (m_bulkCompleteText.color.r != alpha)
            {
                // All three channels take the alpha value, so the text dims to gray; the color's
                // alpha channel stays 1.
                m_bulkCompleteText.color = new Color(alpha, alpha, alpha);
            }
        }
        else
        {
            if (m_bulkCompleteButton.gameObject.activeSelf)
            {
                m_bulkCompleteButton.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Rebuilds the list for one tab: 0 is units, 1 is characters, 2 is ace units, and any other
    /// value is ace characters.
    /// </summary>
    public void OnClickListTab(int _tabNum)
    {
        if (scrollBar == null)
        {
            // The scrollbar is looked up by object name on the first click only and then cached.
            scrollBar = GameObject.Find("Scrollbar Vertical").GetComponent<Scrollbar>();
        }
        // Resets the scroll position before the old icons are destroyed and the new ones are
        // created.
        scrollBar.value = 1;
        currentTab = _tabNum;
		foreach (Transform child in content) {
			GameObject.Destroy(child.gameObject);
		}
        tabNum = _tabNum;
		// Creates the running-task icons for this tab ahead of the item list, and recounts taskNum
		// over all junk tasks as it does so.
		CreateTaskIcon((byte)_tabNum);
        if (_tabNum == 0)
        {
            junkScroll.setScrollView (GlobalDatas.m_userdata.m_units, ItemCallBack);
            //指定しているのはソート条件のjsonのタグ
            junkSort.init(EditListScroll_V3.ListMember.Unit);
            seriesFilter.ListTabCheck("MS");
            // Restores the saved sort kind and direction for units after init has set up the sort
            // options for that member type.
            junkSort.SelectSort (ListSortSaveData_V3.MSSortData.kind, ListSortSaveData_V3.MSSortData.Ascending);

            // Each branch hides the gray overlay of the chosen tab only, so the other three tabs
            // look inactive.
            msTabGrayObj.SetActive(false);
            charTabGrayObj.SetActive(true);
            aceMSTabGrayObj.SetActive(true);
            aceCharaTabGrayObj.SetActive(true);
        }
        else if(_tabNum == 1)
        {
            junkScroll.setScrollView (GlobalDatas.m_userdata.m_chars, ItemCallBack);
            //指定しているのはソート条件のjsonのタグ
            junkSort.init(EditListScroll_V3.ListMember.Char);
            seriesFilter.ListTabCheck("Character");
            junkSort.SelectSort (ListSortSaveData_V3.CharacterSortData.kind, ListSortSaveData_V3.CharacterSortData.Ascending);

            msTabGrayObj.SetActive(true);
            charTabGrayObj.SetActive(false);
            aceMSTabGrayObj.SetActive(true);
            aceCharaTabGrayObj.SetActive(true);
        }
        else if (_tabNum == 2)
        {
            junkScroll.setScrollView(GlobalDatas_V3.m_userdata.m_aceUnits, ItemCallBack);
            //指定しているのはソート条件のjsonのタグ
            junkSort.init(EditListScroll_V3.ListMember.AceUnit);
            seriesFilter.ListTabCheck("AceMS");
            junkSort.SelectSort(ListSortSaveData_V3.AceMSSortData.kind, ListSortSaveData_V3.AceMSSortData.Ascending);

            msTabGrayObj.SetActive(true);
            charTabGrayObj.SetActive(true);
            aceMSTabGrayObj.SetActive(false);
            aceCharaTabGrayObj.SetActive(true);
        }
        else
        {
            junkScroll.setScrollView(GlobalDatas_V3.m_userdata.m_aceChars, ItemCallBack);
            //指定しているのはソート条件のjsonのタグ
            junkSort.init(EditListScroll_V3.ListMember.AceChar);
            seriesFilter.ListTabCheck("AceCharacter");
            junkSort.SelectSort(ListSortSaveData_V3.AceCharacterSortData.kind, ListSortSaveData_V3.AceCharacterSortData.Ascending);

            msTabGrayObj.SetActive(true);
            charTabGrayObj.SetActive(true);
            aceMSTabGrayObj.SetActive(true);
            aceCharaTabGrayObj.SetActive(false);
        }

        // Shows the count of running junk tasks from all tabs against the user's junk limit.
        listLimit.Set(taskNum.ToString(), GlobalDatas_V3.m_userdata.m_junk_num.ToString());
    }

    // タスクアイコン作成
    private void CreateTaskIcon(byte type)
    {
        // This local list shadows the task_Data field and holds only the tasks that belong to this
        // tab.
        List<v3_task_data> task_Data = CheckTaskData(type);
        foreach (var task in task_Data)
        {
            // アイコンの生成
			GameObject iconObj = GameObject.Instantiate(junkIconObj);
            iconObj.transform.SetParent(content);
            iconObj.transform.localScale = Vector3.one;
            // Tapping the icon passes its task_id to TaskCallBack, which uses it as the key into
            // task_Data.
            iconObj.GetComponent<EditIcon_V3>().getItemID = TaskCallBack;
            iconObj.GetComponent<EditIcon_V3>().itemID = task.task_id;
            iconObj.GetComponent<JunkIconController_V3>().SetEndTime(task.end_time);
            iconObj.GetComponent<JunkIconController_V3>().SetInit(type);
            // アイコンロードs
            byte tipsType = (byte)(type % 2);
            string image_path = GameResourcesRoot.TEXTURE_PATH + ((tipsType == 0) ? "tip/unit/mst_" : "tip/chara/ct_") + task.material_appli_item_id_array[0] + ".png";
            Texture texture = IResTextureManager.getTexture(image_path);
            iconObj.transform.FindChild("Icon").GetComponent<RawImage>().texture = texture;
        }
    }


    // タスク情報チェック
    private List<v3_task_data> CheckTaskData(byte type)
    {
        // Sorts junk tasks into the four tabs by the numeric range of their first material id.
        List<v3_task_data> workTaskData = new List<v3_task_data>();
        taskNum = 0;
        foreach (var reward in task_Data.Values)
        {
            // Tasks of any other type neither count toward taskNum nor appear in any tab.
            if (!IsJunkReward(reward))continue;

            // The count goes up before the tab test, so taskNum covers junk tasks from all tabs.
            taskNum++;
            // long.Parse throws if the first material id is not numeric. An id from 50000000 up
            // to, but not including, 3000000000 matches none of these branches.
            if (type == 0 && long.Parse(reward.material_appli_item_id_array[0]) < 40000000)
            {
                workTaskData.Add(reward);
            }
            else if (type == 1 && (long.Parse(reward.material_appli_item_id_array[0]) >= 40000000) && (long.Parse(reward.material_appli_item_id_array[0]) < 50000000))
            {
                workTaskData.Add(reward);
            }
            else if (type == 2 && long.Parse(reward.material_appli_item_id_array[0]) < 4000000000 && long.Parse(reward.material_appli_item_id_array[0]) >= 3000000000)
            {
                workTaskData.Add(reward);
            }
            else if (type == 3 && long.Parse(reward.material_appli_item_id_array[0]) >= 4000000000)
            {
                workTaskData.Add(reward);
            }
        }
        return workTaskData;
    }

    public int GetTaskCount()
    {
        return duringTab.GetTaskNum();
    }

    // 初回情報受領
    public void ConnectCallBack()
    {
        // Only raises the flag; Update does the actual list rebuild.
        connectFlg = true;
    }

    // アイテム詳細表示
    public void ItemCallBack(string itemID)
    {
        // Handles a tap on an item in the list. It shows the status popup, flags high grades, and
        // passes the matching table row to the status panel.
        statusPopup.Appear();
        switch (SingletonMonoBehaviour<PageListPageManager>.Instance.currentType)
        {
            case PageListTab.TABTYPE.MS:
                tabNum = 0;
				// A rarity of 5 or more shows the high-grade panel with the first sprite; for the
				// ace kinds below, a wake rank of 2 or more uses the second sprite.
				if (MSObject.createObject(itemID).getRarity() >= 5 ) {
					selectSRarePanel.SetActive (true);
                    changeImage.sprite = rareImages[0];
				}
                break;
            case PageListTab.TABTYPE.CHARA:
                if (CharaObject.createObject(itemID).getRarity() >= 5)
                {
                    selectSRarePanel.SetActive(true);
                    changeImage.sprite = rareImages[0];
                }
                tabNum = 1;
                break;
            case PageListTab.TABTYPE.ACEMS:
                if (AceMSObject.createObject(itemID).getWakeRank() >= 2)
                {
                    selectSRarePanel.SetActive(true);
                    changeImage.sprite = rareImages[1];
                }
                tabNum = 2;
                break;
            case PageListTab.TABTYPE.ACECHARA:
                if (AceCharaObject.createObject(itemID).getWakeRank() >= 2)
                {
                    selectSRarePanel.SetActive(true);
                    changeImage.sprite = rareImages[1];
                }
                tabNum = 3;
                break;
        }
        // If the page type matched no case, tabNum keeps its earlier value from a tab click or a
        // previous pick.
        if (tabNum == 0)
        {
            MSObject ms = MSObject.createObject(itemID);
            junkStatus.InitStatusPanel(ms, junkData[ms.getRarity() + 0]);
            currentRarityNum = ms.getRarity(); ;
        }
        else if (tabNum == 1)
        {
            CharaObject chara = CharaObject.createObject(itemID);
            junkStatus.InitStatusPanel(chara, junkData[chara.getRarity() + 0]);
            currentRarityNum = chara.getRarity();
        }
        else if (tabNum == 2)
        {
            AceMSObject ace = AceMSObject.createObject(itemID);
            // Ace rows are offset by 10. For example, wake rank 3 gives key 13. currentRarityNum
            // still stores the plain wake rank.
            junkStatus.InitStatusPanel(ace, junkData[ace.getWakeRank() + 10]);
            currentRarityNum = ace.getWakeRank();
        }
        else
        {
            AceCharaObject ace = AceCharaObject.createObject(itemID);
            junkStatus.InitStatusPanel(ace, junkData[ace.getWakeRank() + 10]);
            currentRarityNum = ace.getWakeRank();
        }
    }

    // タスクアイコン情報受領
    public void TaskCallBack(string itemID)
    {
        // itemID is a task_id here. A key not in task_Data throws, and the first material id must
        // parse as a number.
        long appliID = long.Parse(task_Data[itemID].material_appli_item_id_array[0]);
        statusPopup.Appear();
        // GetType numbers kinds 1 to 4, unlike the tab numbers 0 to 3 used elsewhere in this
        // class.
        byte type = GetType(appliID);
        UpdateRarity(appliID, type);
        // For ace kinds, UpdateRarity has already added 10. For example, an ace unit with wake
        // rank 2 sets currentRarityNum to 12 and reads junkData[12].
        junkStatus.InitStatusPanel(task_Data[itemID], junkData[currentRarityNum + 0], type);
    }

    /// <summary>
    /// Looks up the item's master record by id and stores its rarity, or its wake rank plus 10 for
    /// ace kinds, in currentRarityNum.
    /// </summary>
    public void UpdateRarity(long appliID, byte type)
    {
        switch (type)
        {
            case 1:
                currentRarityNum = DataBaseUnit.searchIDInfo(appliID).Rarity;
                break;
            case 2:
                currentRarityNum = DataBaseChara.searchIDInfo(appliID).Rarity;
                break;
            case 3:
                currentRarityNum = DataBaseAceUnit.searchIDInfo(appliID).Wake_rank + 10;
                break;
            // Kind 4, and any value other than 1, 2 or 3, is read as an ace character.
            default:
                currentRarityNum = DataBaseAceChara.searchIDInfo(appliID).Wake_rank + 10;
                break;
        }
    }

    // アイテムIDで種別判断
    public byte GetType(long appliID)
    {
        // MS
        if (appliID < 40000000)
        {
            // The checks run in order, so each later range only sees ids the earlier checks let
            // through. For example, 45000000 returns 2, and any id from 50000000 up to, but not
            // including, 4000000000 returns 3.
            return 1;
        }
        // 仲間
        else if ((appliID >= 40000000) && (appliID < 50000000))
        {
            return 2;
        }
        // エースMS
        else if (appliID < 4000000000)
        {
            return 3;
        }
        // エース仲間
        else
        {
            return 4;
        }
    }


    #region V3 networkThread
    /// <summary>
    /// Returns a new list of every junk-type task; the bulk button checks these tasks for
    /// completion.
    /// </summary>
    public List<v3_task_data> GetAllRewardDatas()
    {
        return task_Data.Values.Where(_reward => IsJunkReward(_reward)).ToList();
    }


    /// <summary>
    /// Queues the scene's loading threads in order. With exec false, as Start passes, the
    /// save-data, player-list and item-list threads are skipped. The callback thread is added last,
    /// after the task-list thread.
    /// </summary>
    public void JunkNetworkThread(bool exec = true)
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createLoadUserInfoThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));

        if (exec)
        {
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(
				SingletonMonoBehaviour<NetworkManager_V3>.Instance.createLoadSaveDataThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
			//フレンド申請ボタンのオレンジ色判定に使用している。
			//オレンジ色判定は、同じスレッドからだと取れないから呼ぶスレッドを分けている。
			//取り直すのは、１度しか呼ばないので呼ぶスレッド
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(
				SingletonMonoBehaviour<NetworkManager_V3>.Instance.createLoadPlayerListThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
	        
        }

        // MasterDataの取得
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetAllMasterItemThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));

		// ユーザ所持アイテム情報の取得
        if (exec)
        {
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(
				SingletonMonoBehaviour<NetworkManager_V3>.Instance.createV3LoadItemListThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
		}

        // タスク情報の取得
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(
        createGetLoadTaskListThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));

        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.createCallBackThread(ConnectCallBack));
    }
    /**
	 * タスク情報の取得
	 */
    public NetworkThreadObject createGetLoadTaskListThread(bool dummy = true)
    {
        // 通信設定
        NetworkThreadObject.connectSetup setup = delegate ()
        {
            // The request carries only the user id from local save data.
            v3_load_task_list_Q queue = new v3_load_task_list_Q();
            queue.user_id = LocalSaveData.getUserID();

            return queue;
        };
        // 通信成功時
        NetworkThreadObject.connectSuccess successCallback = delegate (GssProtocolBase responses)
        {
            v3_load_task_list_R r = (v3_load_task_list_R)responses;
            // The response is only stored here; Update copies it into task_Data once
            // ConnectCallBack has raised connectFlg.
            load_task_list_temp = r;
        };
        // エラー時
        NetworkManager_V3.addCallback errorCallback = delegate ()
        {
        };

        return new NetworkThreadObject(setup, SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall(successCallback)
            , SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(errorCallback), false);
    }
    #endregion

	
    // ホームボタン
    public void OnClickHomeButton()
    {
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_Off_SE);
        MoveSceneTo("HomeScene_V3");
    }
    public void MoveSceneTo(string name) {
        // The scene load runs inside the delegate passed to StartConnection, not straight away.
        SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.StartConnection(delegate () {
            SceneManager.LoadScene(name);
        });
    }
    // お知らせのアップデート
    public void UpdateInformation()
    {

    }
    #region ConnectProt
    [ContextMenu("Test_ShortcutCheck")]
    public void Test_ShortcutCheck()
    {

        // Editor context-menu action that sends only a task-list request. No callback thread is
        // queued, so connectFlg is not raised and the list is not rebuilt.
        userID = LocalSaveData.getUserID();

        // タスク情報の取得
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(
        createGetLoadTaskListThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }

    [ContextMenu("Test_PutLogTaskID")]
    public void Test_PutLogTaskID()
    {
        // Builds a text summary for each task; nothing is written out.
        foreach (var card in task_Data.Values)
        {
            string message = string.Empty;
            message += "\n task_id : " + card.task_id;
            message += "\n gaining_item_array_num : " + card.gaining_item_array_num;
            message += "\n material_array_num : " + card.material_array_num;
            message += "\n end_time : " + card.end_time;
        }
    }

    /// <summary>
    /// Shows or hides the high-grade panel that ItemCallBack opens.
    /// </summary>
    public void SelectSRarePanelActive(bool flg)
    {
        selectSRarePanel.SetActive(flg);
    }
    #endregion

    //v3_task_dataのtypeがJUNKかどうか
    private bool IsJunkReward(v3_task_data reward)
    {
        // The task's type byte must equal the junk status value.
        return reward.type == (byte)STATUS_TYPE.STATUS_TYPE_JUNK;
    }

    //フィラー量産機完成済みかどうか
    public bool IsJunkComplete(v3_task_data reward)
    {
        // A task counts as complete when its converted end time is at or before the local clock,
        // so a difference of exactly 0 also counts as complete.
        return (DevelopStatus_V3.SetEndTime(reward.end_time) - LocalTimeManager_V3.localTime) <= 0;
    }
}
