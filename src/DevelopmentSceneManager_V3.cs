/*
 * Drives the development scene by queueing network requests for create data and the task list,
 * then waiting for a callback thread to raise a flag before any parsing happens. Network success
 * callbacks only store raw responses in fields. Once connectFlg is set, the next Update builds
 * per-series icon dictionaries and hands them to the page list UI on the main thread. The nested
 * ShowDataStructs pairs each master-data entry with its create or task record, and its static
 * paging helpers read the manager registered by SetManager, so SetManager must run first. Tutorial
 * mode seeds local items, skips most requests and narrows the lists to fixed entries, while
 * running task times schedule one local notification.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using static PrilaLio.GameConnectProt;

public class DevelopmentSceneManager_V3 : MonoBehaviour {
	/// <summary>
	/// Scene name reloaded when the app resumes from pause.
	/// </summary>
	public const string LOAD_LEVEL_NAME = "DevelopmentScene_V3";

	[SerializeField]
	private SceneMoveManager_V3 moveManager;
	[SerializeField]
	private DevelopListScroll_V3 developScroll;
	[SerializeField]
	private DevelopStatus_V3 developStatus;
	[SerializeField]
	private GameObject textPopup;
	[SerializeField]
	private Transform popupPanel;

	/// <summary>
	/// Raised by ConnectCallBack and cleared by Update in the same frame it is read, so each
	/// callback causes exactly one rebuild.
	/// </summary>
	private bool connectFlg = false;
	/// <summary>
	/// Raw create-data response written by the success callback of CreateloadDevelopAceDataThread
	/// and read only in Update.
	/// </summary>
	private v3_get_create_data_ace_R develop_data_temp;
	[SerializeField]
	private v3_load_task_list_R load_task_list_temp;
	[SerializeField]
	private InformationPanel_V3 information;
	/// <summary>
	/// Count of tasks whose type is 1, reset and recounted by every CheckTaskData call and shown
	/// through TabClickFunction and GetTaskCount.
	/// </summary>
	private int taskNum = 0;
	[SerializeField]
	private GameObject connectingCamera;
	[SerializeField]
	private GameObject connectingAnimObj;
	[SerializeField]
	private GameObject timePanel;

	public int unitIndex = 0;
	public int charaIndex = 0;
	public int taskUnitCount = 0;
	public int taskCharaCount = 0;
	public int currentAceUnitNum;
	public int currentAceCharaNum;

	[SerializeField]
	private GameObject networkmanager;
	[SerializeField]
	private DevelopScene_V3.SeriesLayout rootLayout = null;

	//利用可能なエース
	private List<string> userAceCreateList = new List<string>();



	//接続後取得したDevelopデータを格納
	public Dictionary<string, v3_create_data>	develop_Data = new Dictionary<string, v3_create_data>();
	//接続後取得したタスクデータを格納
	public Dictionary<string, v3_task_data>		task_Data = new Dictionary<string, v3_task_data>();

	/// <summary>
	/// Keeps the connecting camera and animation switched on every frame until the first rebuild
	/// finishes.
	/// </summary>
	private bool firstConnecting = true;

	//すでにタスク、開発スケジュールの各エースが存在するかまとめて保持するためのリスト操作
	public List<v3_task_data> taskUnitList = new List<v3_task_data>();
	public List<v3_task_data> taskCharList = new List<v3_task_data>();
	public string taskKey = string.Empty;

	/// <summary>
	/// Keyed by series; the Execute dictionary built in Update holds only key 0.
	/// </summary>
	public Dictionary<byte, List<ShowDataStructs>> dictionaryShowIconDataUnit = new Dictionary<byte, List<ShowDataStructs>>();
	public Dictionary<byte, List<ShowDataStructs>> dictionaryShowIconDataChara = new Dictionary<byte, List<ShowDataStructs>>();
	public Dictionary<byte, List<ShowDataStructs>> dictionaryShowIconDataExecute = new Dictionary<byte, List<ShowDataStructs>>();

	/// <summary>
	/// Wraps one master-data entry with its record: the series factories pass a create record and
	/// no task, the Execute factory passes a task and no create record. Only the unit or the
	/// character fields are filled, depending on which constructor ran.
	/// </summary>
	public class ShowDataStructs {
		public string appli_item_id;
		public AceUnitData unitData;
		public AceCharData charaData;

		public DataBaseAceUnit.AceUnitInfo unitInfo;
		public DataBaseAceChara.AceCharaInfo charaInfo;

		public v3_create_data developData;
		public v3_task_data taskData;

		/// <summary>
		/// Set by SetManager; the static helpers below use it without a null check, so they depend
		/// on Start having run.
		/// </summary>
		private static DevelopmentSceneManager_V3 manager;
		public ShowDataStructs(DataBaseAceUnit.AceUnitInfo info, v3_create_data developData, v3_task_data taskData) {
			this.developData = developData;
			this.taskData = taskData;
			this.unitInfo = info;

			this.unitData = AceUnitData.createObject(unitInfo);
			if (taskData != null) {
				// A negative end_time gives taskType 2 and any other value gives 1, so "-3" yields
				// 2 and "130" yields 1. item_id takes the first gaining user item id, which is
				// also the key Update uses for task_Data, letting TaskCallBack find the task again
				// from an icon.
				this.unitData.taskType = (int.Parse(this.taskData.end_time) < 0) ? 2 : 1;
				this.unitData.item_id = this.taskData.gaining_user_item_id_array[0];
			}
		}
		public ShowDataStructs(DataBaseAceChara.AceCharaInfo info, v3_create_data developData, v3_task_data taskData) {
			this.developData = developData;
			this.taskData = taskData;
			this.charaInfo = info;

			this.charaData = AceCharData.createObject(charaInfo);
			if (taskData != null) {
				this.charaData.taskType = (int.Parse(this.taskData.end_time) < 0) ? 2 : 1;
				this.charaData.item_id = this.taskData.gaining_user_item_id_array[0];
			}
		}

		public bool HasNeedMaterial {
			get {
				return DevelopStatus_V3.HasDevelopMaterialItem(developData);
			}
		}
		/// <summary>
		/// Each create record's appli_item_id is parsed and looked up in unit master data, and the
		/// record is added to the list for that entry's Series, creating the list the first time a
		/// series appears.
		/// </summary>
		public static Dictionary<byte, List<ShowDataStructs>> generateShowIconDataUnit(List<v3_create_data> datas) {
			Dictionary<byte, List<ShowDataStructs>> result = new Dictionary<byte, List<ShowDataStructs>>();
			foreach (var i in datas) {
				DataBaseAceUnit.AceUnitInfo info = DataBaseAceUnit.searchIDInfo(long.Parse(i.appli_item_id));

				if (!result.ContainsKey(info.Series)) {
					result.Add(info.Series, new List<ShowDataStructs>());
				}
				var array = result[info.Series];
				array.Add(new ShowDataStructs(info, i, null));
			}
			return result;
		}
		public static Dictionary<byte, List<ShowDataStructs>> generateShowIconDataChara(List<v3_create_data> datas) {
			Dictionary<byte, List<ShowDataStructs>> result = new Dictionary<byte, List<ShowDataStructs>>();
			foreach (var i in datas) {
				DataBaseAceChara.AceCharaInfo info = DataBaseAceChara.searchIDInfo(long.Parse(i.appli_item_id));

				if (!result.ContainsKey(info.Series)) {
					result.Add(info.Series, new List<ShowDataStructs>());
				}
				var array = result[info.Series];
				array.Add(new ShowDataStructs(info, i, null));
			}
			return result;
		}
		/// <summary>
		/// All tasks share one list under key 0, units first then characters; the key is added
		/// before the loops so it exists even with no tasks, which Update relies on when it reads
		/// dictionaryShowIconDataExecute[0].
		/// </summary>
		public static Dictionary<byte, List<ShowDataStructs>> generateShowIconData(List<v3_task_data> taskUnits, List<v3_task_data> taskCharas) {
			Dictionary<byte, List<ShowDataStructs>> result = new Dictionary<byte, List<ShowDataStructs>>();
			result.Add(0, new List<ShowDataStructs>());

			foreach (var i in taskUnits) {
				DataBaseAceUnit.AceUnitInfo info = DataBaseAceUnit.searchIDInfo(long.Parse(i.gaining_item_appli_item_id_array[0]));
				var array = result[0];
				array.Add(new ShowDataStructs(info, null, i));
			}
			foreach (var i in taskCharas) {
				DataBaseAceChara.AceCharaInfo info = DataBaseAceChara.searchIDInfo(long.Parse(i.gaining_item_appli_item_id_array[0]));
				var array = result[0];
				array.Add(new ShowDataStructs(info, null, i));
			}
			return result;
		}
		public static void SetManager(DevelopmentSceneManager_V3 manager) {
			if (manager != null) {
				DevelopmentSceneManager_V3.ShowDataStructs.manager = manager;
			}
		}

		/// <summary>
		/// seriesIndex is a position among the dictionary's keys, not a key: the enumerator
		/// advances seriesIndex + 1 times and its Current becomes the key. With keys 3, 5, 7 and
		/// seriesIndex 1, two MoveNext calls land on 5. pageNum arrives one-based and is
		/// decremented before SetUp, so page 1 becomes 0. A missing rootLayout is found once by
		/// hierarchy path and stored on the manager.
		/// </summary>
		public static void Rebuild(byte seriesIndex, int pageNum, Dictionary<byte, List<ShowDataStructs>> dictionary) {
			if (manager.rootLayout == null) {
				manager.rootLayout = UnityEngine.GameObject.Find("Canvas/ListPopupPanel/PageList/Scroll View/Viewport/Content/SeriesLayout").gameObject.GetComponent<DevelopScene_V3.SeriesLayout>();
			}

			manager.rootLayout.gameObject.SetActive(true);
			var iter = dictionary.Keys.GetEnumerator();
			for (int i = 0; i <= seriesIndex; ++i) {
				iter.MoveNext();
			}

			seriesIndex = iter.Current;
			--pageNum;
			manager.rootLayout.SetUp(seriesIndex, pageNum, dictionary[seriesIndex]);
		}

		/// <summary>
		/// Forward checks go to the layout. Backward returns true only when the layout sits at
		/// offset 0 and its current series is not the first key of the active tab's dictionary.
		/// Without a layout the answer is false.
		/// </summary>
		public static bool IsPageFinished(bool increment) {
			if (manager.rootLayout == null) {
				return false;
			} else if (increment) {
				return manager.rootLayout.IsPageFinished(increment);
			} else {
				bool firstPage = (manager.rootLayout.getCurrentOffset() == 0);

				bool isMs = (SingletonMonoBehaviour<PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.MS);
				Dictionary<byte, List<ShowDataStructs>> data = (isMs) ? manager.dictionaryShowIconDataUnit : manager.dictionaryShowIconDataChara;
				bool firstSeries = false;
				// Only the first key is compared; the loop breaks after one pass.
				foreach (byte tmp in data.Keys) {
					firstSeries = (tmp == manager.rootLayout.getLastSeriesIndex());
					break;
				}
				return (firstPage && !firstSeries);
			}
		}

		/// <summary>
		/// Pages hold 16 icons, rounded up: 33 items give 2 + 1 = 3 pages, 32 give 2, and an empty
		/// list gives 0.
		/// </summary>
		private static int CountSeriesLimitPage(List<ShowDataStructs> list) {
			return list.Count / 16 + ((list.Count % 16 > 0) ? 1 : 0);
		}

		/// <summary>
		/// Sums the page counts of every series of the tab's dictionary; the Execute tab always
		/// reports 1 page whatever the task count.
		/// </summary>
		public static int CountAllSeriesLimitPage(PageListTab.TABTYPE tab) {
			Dictionary<byte, List<ShowDataStructs>> dataDict = null;
			switch (tab) {
			case PageListTab.TABTYPE.ACEMS:
				dataDict = manager.dictionaryShowIconDataUnit;
				break;
			case PageListTab.TABTYPE.ACECHARA:
				dataDict = manager.dictionaryShowIconDataChara;
				break;
			case PageListTab.TABTYPE.EXECUTE:
				return 1;
			}

			int ret = 0;
			foreach (var list in dataDict.Values) {
				ret += CountSeriesLimitPage(list);
			}
			return ret;
		}
	}

	public DevelopStatus_V3 DevelopStatus { get { return developStatus; } }

	/// <summary>
	/// Pausing does nothing; resuming outside the tutorial reloads this scene so Start runs again
	/// and fetches fresh data.
	/// </summary>
	void OnApplicationPause(bool isPause) {
		if (TutorialProcessController_V3.INSTANCE != null) {
			return;
		}

		if (!isPause) {
			Application.LoadLevel(LOAD_LEVEL_NAME);
		}
	}

	void Start() {
		TutorialProcessController_V3.FindObjectInHierarchy();

		// The network manager is created from the prefab and registered as the singleton before
		// any request is queued below.
		if (SingletonMonoBehaviour<NetworkManager_V3>.Instance == null)
		{
			GameObject nui = Instantiate(networkmanager);
			nui.name = "NetworkManager";
			SingletonMonoBehaviour<NetworkManager_V3>.Instance = nui.GetComponent<NetworkManager_V3>();
		}

		// These lookups replace any serialized references with objects found by name under
		// CanvasPanel.
		connectingCamera = GameObject.Find("CanvasPanel").transform.FindChild("Camera").gameObject;
		connectingAnimObj = GameObject.Find("CanvasPanel").transform.FindChild("ConnectAnime").gameObject;

		// Must come before any ShowDataStructs static helper is used.
		ShowDataStructs.SetManager(this);
		
		//チュートリアルで生成するデータ
		if (TutorialProcessController_V3.INSTANCE != null) {
			// The tutorial replaces the item inventory with six fixed items so the material checks
			// see a known stock.
			GlobalDatas_V3.m_userdata.m_v3ItemDatas.Clear();
			
			// MS
			var aceUnitData = AceUnitData.createObject(3000016901, 1, 0, "3000016901", 0, 0, 0, 0, 0, 0, 0);
			var itemData = V3ItemData.createObject("1501", "8000002501", 2, 0);
			GlobalDatas_V3.m_userdata.m_v3ItemDatas.Add("8000002501",itemData);
			var itemData1 = V3ItemData.createObject("1301", "6000000301", 3, 0);
			GlobalDatas_V3.m_userdata.m_v3ItemDatas.Add("6000000301", itemData1);
			var itemData2 = V3ItemData.createObject("1601", "6000000601", 3, 0);
			GlobalDatas_V3.m_userdata.m_v3ItemDatas.Add("6000000601", itemData2);
			
			//ACECHARA
			var aceCharData = AceCharData.createObject(4000018401, 1, 0, "4000018401", 0, 0, 0, 0, 0);
			var itemData3 = V3ItemData.createObject("2501", "9000002501", 2, 0);
			GlobalDatas_V3.m_userdata.m_v3ItemDatas.Add("9000002501", itemData3);
			var itemData4 = V3ItemData.createObject("2301", "7000000301", 3, 0);
			GlobalDatas_V3.m_userdata.m_v3ItemDatas.Add("7000000301", itemData4);
			var itemData5 = V3ItemData.createObject("2501", "7000000501", 3, 0);
			GlobalDatas_V3.m_userdata.m_v3ItemDatas.Add("7000000501", itemData5);


		}
		// Passing false leaves out the item list request; StartConnet then runs the queue, whose
		// last entry calls ConnectCallBack.
		DevelopNetworkThread(false);

		SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();

		UpdateInformation();
	}

	/// <summary>
	/// Keeps create records whose ace_type equals type. For type 1 a record is dropped when its id
	/// has no unit master entry (the search returns m_dummy); type 0 runs the same check against
	/// character master data. Any other type keeps matching records without a lookup.
	/// </summary>
	private List<v3_create_data> CheckDevelopData(byte type) {
		List<v3_create_data> result = new List<v3_create_data>();
		foreach (v3_create_data devData in this.develop_Data.Values) {
			bool add = true;
			if (type == devData.ace_type) {
				if (type == 1 && DataBaseAceUnit.searchIDInfo(long.Parse(devData.appli_item_id)) == DataBaseAceUnit.m_dummy) {
					add = false;
				}
				else if (type == 0 && DataBaseAceChara.searchIDInfo(long.Parse(devData.appli_item_id)) == DataBaseAceChara.m_dummy) {
					add = false;
				}
				if (add) {
					result.Add(devData);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Only tasks of type 1 are counted and split, by their first gaining item id: below 4000000000
	/// for type 1, at or above it for type 2. Because taskNum is reset on entry, calling this twice
	/// in a row leaves the same count.
	/// </summary>
	private List<v3_task_data> CheckTaskData(byte type) {
		List<v3_task_data> result = new List<v3_task_data>();
		taskNum = 0;
		foreach (v3_task_data taskData in this.task_Data.Values) {
			if (taskData.type != 1) {
				continue;
			}
			taskNum ++;

			if (type == 1 && long.Parse(taskData.gaining_item_appli_item_id_array[0]) < 4000000000L) {
				result.Add(taskData);
			} else if (type == 2 && long.Parse(taskData.gaining_item_appli_item_id_array[0]) >= 4000000000L) {
				result.Add(taskData);
			}
		}
		return result;
	}

	void Update() {
		if (firstConnecting) {
			connectingCamera.SetActive(true);
			connectingAnimObj.SetActive(true);
		}

		if( connectFlg == true ){
			// Snapshots of the owned unit and character counts taken at rebuild time.
			currentAceUnitNum = GlobalDatas_V3.m_userdata.m_aceUnits.Count;
			currentAceCharaNum = GlobalDatas_V3.m_userdata.m_aceChars.Count;

			if (TutorialProcessController_V3.INSTANCE == null) {
				// 時刻ソース開始
				LocalTimeManager_V3.TimerStart();
			}

			connectFlg = false;

			develop_Data.Clear();
			// Keyed by appli_item_id, the key ItemCallBack uses; Dictionary.Add throws on a
			// duplicate id.
			foreach (var i in develop_data_temp.create_data) {
				develop_Data.Add(i.appli_item_id, i);
			}

			if (TutorialProcessController_V3.INSTANCE == null) {
				// Outside the tutorial, tasks are keyed by their first gaining user item id,
				// skipping entries whose id is "0".
				task_Data.Clear();
				foreach (var i in load_task_list_temp.v3_task_data_array) {
					if (!i.gaining_user_item_id_array[0].Equals("0")) {
						task_Data.Add(i.gaining_user_item_id_array[0], i);
					}
				}
			}

			//利用可能なエース作成リスト
			userAceCreateList.AddRange(develop_data_temp.user_ace_create_cookbook_id_array);

			//タスク、開発スケジュールのリスト
			taskUnitList = CheckTaskData(1);
			taskCharList = CheckTaskData(2);

			if (TutorialProcessController_V3.INSTANCE == null) {
				//デベロップ時間計算
				CalcTaskTime(taskUnitList, taskCharList);
			}

			List<v3_create_data> datas1 = CheckDevelopData(1);
			List<v3_create_data> datas2 = CheckDevelopData(2);

			// The tutorial narrows each list to the single unit and single character id matching
			// the items seeded in Start.
			if (TutorialProcessController_V3.INSTANCE != null) {
				v3_create_data data = new v3_create_data();
				data = datas1.Find(devData => devData.appli_item_id == "3000016901");
				datas1.Clear();
				datas1.Add(data);
				v3_create_data data2 = new v3_create_data();
				data2 = datas2.Find(devData => devData.appli_item_id == "4000018401");
				datas2.Clear();
				datas2.Add(data2);
			}
			dictionaryShowIconDataUnit = ShowDataStructs.generateShowIconDataUnit(datas1);
			dictionaryShowIconDataChara = ShowDataStructs.generateShowIconDataChara(datas2);
			dictionaryShowIconDataExecute = ShowDataStructs.generateShowIconData(taskUnitList, taskCharList);

			// When nothing can be developed and nothing is in progress, a popup is parented to
			// popupPanel to say so; the list UI is still built.
			int i1 = datas1.Count + datas2.Count + taskUnitList.Count + taskCharList.Count;
			if (i1 == 0) {
				var temp = Instantiate(textPopup);
				temp.transform.SetParent(popupPanel);
				temp.transform.localScale = new Vector3(1f, 1f, 1f);
				temp.GetComponent<RedTextPopup_V3>().Init("開発/招集可能なエースが存在しません。\n開発/招集中のエースが存在しません。", string.Empty);
			}


			// The first rebuild ends the connecting state, so the camera and animation stay hidden
			// from now on.
			firstConnecting = false;
			connectingCamera.SetActive(false);
			connectingAnimObj.SetActive(false);
			taskUnitCount = taskUnitList.Count;
			taskCharaCount = taskCharList.Count;

			GameObject.Find("Canvas").transform.FindChild("ListPopupPanel").gameObject.SetActive(true);
			GameObject.Find("Canvas").transform.FindChild("ListPopupPanel/PageList").gameObject.SetActive(true);

			// The three dictionaries go to the page manager, and TabClickFunction is registered
			// for tab clicks and run once so page counts show immediately.
			SingletonMonoBehaviour<PageListPageManager>.Instance.CreateListBySpecificData(dictionaryShowIconDataUnit, dictionaryShowIconDataChara, dictionaryShowIconDataExecute);
			SingletonMonoBehaviour<PageListTab>.Instance.clickFunction = TabClickFunction;
			TabClickFunction();

			SingletonMonoBehaviour<PageListPageManager>.Instance.haveFrontImage = false;
			// Starts from the last clicked tab, using ACEMS for any other value. The tutorial then
			// picks a tab or hides the status panel by progress step. Otherwise any running task
			// opens Execute, and a value of 0 or an empty Execute tab falls back to ACEMS.
			int openTab = PageListTab.LastClickTab;
			if (openTab != (int)PageListTab.TABTYPE.ACEMS && openTab != (int) PageListTab.TABTYPE.ACECHARA && openTab != (int)PageListTab.TABTYPE.EXECUTE) {
				openTab = (int) PageListTab.TABTYPE.ACEMS;
			}

			if (TutorialProcessController_V3.INSTANCE != null) {
				SingletonMonoBehaviour<PageListPageManager>.Instance.haveFrontImage = true;
				switch (TutorialProcessController_V3.INSTANCE.progress) {
				case TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_MS_ITEM1:
				case TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_CR_ITEM2:
					openTab = (int) PageListTab.TABTYPE.EXECUTE;
					break;
				case TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_CR_TAB:
				case TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_BACK:
					if (developStatus.transform.parent.gameObject.activeInHierarchy) {
						developStatus.transform.parent.gameObject.SetActive(false);
					}
					break;
				default:
					openTab = (int)PageListTab.TABTYPE.ACEMS;
					break;
				}

			} else if (dictionaryShowIconDataExecute[0].Count > 0) {
				openTab = (int) PageListTab.TABTYPE.EXECUTE;
			} else if (openTab == 0 || (openTab == (int) PageListTab.TABTYPE.EXECUTE && dictionaryShowIconDataExecute[0].Count == 0)) {
				openTab = (int) PageListTab.TABTYPE.ACEMS;
			}
			SingletonMonoBehaviour<PageListTab>.Instance.OnClickTab(openTab);



		} else if (TutorialProcessController_V3.INSTANCE != null) {
			// Runs every frame of the tutorial while no rebuild is pending.
			if (SingletonMonoBehaviour<PageListPageManager>.Instance != null) {
				SingletonMonoBehaviour<PageListPageManager>.Instance.haveFrontImage = true;
			}

			if (TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_MS_ITEM1 ||
			    TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_CR_ITEM2) {
				// If the status panel is open during the item steps, it is closed and
				// ConnectCallBack is called, so the next frame rebuilds the lists from the stored
				// responses without sending new requests.
				if (!connectFlg && developStatus.transform.parent.gameObject.activeSelf) {
					developStatus.GetComponent<ArousalStatusPopup_V3>().Close(false);
					ConnectCallBack();
				}
			} else if (TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_CR_TAB ||
				 TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_BACK) {
				if (developStatus.transform.parent.gameObject.activeInHierarchy) {
					developStatus.transform.parent.gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Refreshes the develop image with the task count and the page total for whichever tab is now
	/// current.
	/// </summary>
	public void TabClickFunction() {
		int limitPageOfAllSeries = ShowDataStructs.CountAllSeriesLimitPage(SingletonMonoBehaviour<PageListPageManager>.Instance.currentType);
		SingletonMonoBehaviour<PageListTab>.Instance.SetDevelopeImage(taskNum, 1, limitPageOfAllSeries);
	}

	public int GetTaskCount() {
		return taskNum;
	}

	public void ConnectCallBack()
	{//成功したらscrollパネル生成
		connectFlg = true;
	}

	/// <summary>
	/// itemID must be an appli_item_id key of develop_Data; the indexer throws KeyNotFoundException
	/// for any other value.
	/// </summary>
	public void ItemCallBack(string itemID)
	{
		timePanel.SetActive(false);
		SingletonMonoBehaviour<PageListPageManager>.Instance.haveFrontImage = true;
		developStatus.GetComponent<ArousalStatusPopup_V3>().Appear();
		developStatus.gameObject.SetActive(true);
		developStatus.InitStatusPanel(develop_Data[itemID],false);
	}

	/// <summary>
	/// A unit icon gives type 1 and a character icon type 0, and the key is the item_id that
	/// ShowDataStructs copied from the task. If the key is unknown the panel is opened but not
	/// filled, and the information text still switches to the developing message.
	/// </summary>
	public void TaskCallBack(ListIconData_V3 data)
	{
		timePanel.SetActive(true);
		SingletonMonoBehaviour<PageListPageManager>.Instance.haveFrontImage = true;
		developStatus.GetComponent<ArousalStatusPopup_V3>().Appear();
		developStatus.gameObject.SetActive(true);

		byte type = 0;
		string task_key = string.Empty;
		if (data.IconAceUnitObject != null) {
			type = 1;
			task_key = data.IconAceUnitObject.getSaveData().item_id;
		} else {
			type = 0;
			task_key = data.IconAceCaraObject.getSaveData().item_id;
		}

		if (task_Data.ContainsKey(task_key)) {
			taskKey = task_Data[task_key].task_id;
			developStatus.InitStatusPanel(task_Data[task_key], type, false);
		}
		UpdateInformation(2);
	}

	/// <summary>
	/// Unit, character, user and master data requests are skipped in the tutorial; exec adds the
	/// item list request on later calls.
	/// </summary>
	public void DevelopNetworkThread(bool exec = true)
	{
		if (TutorialProcessController_V3.INSTANCE == null) {
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createloadAceUnitListThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createloadAceCharacterListThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createLoadUserInfoThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetAllMasterItemThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createloadUnitListThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createloadCharcterListThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
			if (exec) {
				SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createV3LoadItemListThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
			}
		}
		// The create-data and task-list requests are queued in every mode, with the callback
		// thread added last, after both requests whose responses Update reads.
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(CreateloadDevelopAceDataThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createGetLoadTaskListThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createCallBackThread(ConnectCallBack));
	}

	private NetworkThreadObject CreateloadDevelopAceDataThread(bool dummy = true)
	{
		// The request builder runs when the thread object is executed, reading the user id at that
		// time.
		return new NetworkThreadObject(() => {
			v3_get_create_data_ace_Q sendData = new v3_get_create_data_ace_Q();
			sendData.user_id = LocalSaveData.getUserID();
			return sendData;
		}, SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((result) =>
		{
			// Only stores the response; the error callback is empty.
			develop_data_temp = (v3_get_create_data_ace_R)result;
		}), SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(() => { }), dummy);
	}

	public NetworkThreadObject createGetLoadTaskListThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => {
			v3_load_task_list_Q sendData = new v3_load_task_list_Q();
			sendData.user_id = LocalSaveData.getUserID();
			return sendData;
		}, SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((result) =>
		{
			load_task_list_temp = (v3_load_task_list_R)result;
		}), SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(() => { }), false);
	}

    public void OnClickHomeButton()
	{
		// Leaving at the DEVELOPMENT_BACK step advances the tutorial to HOME_SELECT before the
		// scene changes.
		if (TutorialProcessController_V3.INSTANCE != null && TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_BACK) {
			TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.HOME_SELECT;
		}
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_Off_SE);
        GlobalDatas_V3.isUnitTab = true;
		MoveSceneTo("HomeScene_V3");
	}

	/// <summary>
	/// The scene load is deferred into the callback handed to ConnectCanvas_V3.StartConnection.
	/// </summary>
	public void MoveSceneTo(string name) {
		SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.StartConnection(() => { 
			Application.LoadLevel(name);
		});
	}

	public void UpdateInformation()
	{
		information.SetText(information.DevelopScene_Target_Select);
	}

	/// <summary>
	/// 0 to 3 select the selection, confirm, developing and finished texts; any other value leaves
	/// the text unchanged.
	/// </summary>
	public void UpdateInformation(int in_num)
	{
		switch (in_num)
		{
			case 0:
				information.SetText(information.DevelopScene_Target_Select);
				break;
			case 1:
				information.SetText(information.DevelopScene_Status_Confirm);
				break;
			case 2:
				information.SetText(information.DevelopScene_Status_Developing);
				break;
			case 3:
				information.SetText(information.DevelopScene_Status_Develop_Finished);
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// in_time is read as an HHMMSS-packed number: 13005 gives hour 1, minute 30, second 5. Returns
	/// at once when pushes are disabled; otherwise every registered push is deleted first, so at
	/// most one notification is left pending. push_mode is 0, so the first title is used.
	/// </summary>
	private void  SetLocalPush( int in_time )
	{
        if (LocalSaveData.m_push_all == 0)
        {
            return;
        }
        //登録されているプッシュをすべて削除
        PushManager.deletePushObjects();
        int hour = in_time / 10000;
        int minute = in_time % 10000 / 100;
        int second = in_time % 100;
        int push_mode = 0;
        string i_str_title = "";
        switch (push_mode)
        {
            case 0://開発まとめモード
                i_str_title = "開発が終了しました！アプリを起動して確認してください！";
                break;
            case 1://再強化時
                i_str_title = "(仮)再強化終了";
                break;
            case 2://ジャンク時
                i_str_title = "(仮)ジャンク終了";
                break;
        }

		// The notification fires at the current local time plus the unpacked duration.
		var i_time = DateTime.Now;
		TimeSpan i_ts = new TimeSpan(0, hour, minute, second);
		i_time += i_ts;

		PushManager.pushLocal(i_str_title, i_time);
	}

	//自分が持っている全タスクから一番最初に終了するまでの時間を使って、ローカル開始用の時間を算出する
	//算出した情報はローカル通知（PushObject）として登録する
	private void CalcTaskTime(List<v3_task_data> unitTask, List<v3_task_data> charaTask) {
		int culc_time = 0;
		List<int> taskTimeList = new List<int>();
		for (int i = 0;i < unitTask.Count;i++) {
			taskTimeList.Add(int.Parse(unitTask[i].end_time));
		}
		for (int i = 0;i < charaTask.Count;i++) {
			taskTimeList.Add(int.Parse(charaTask[i].end_time));
		}
		taskTimeList.Sort();

        for (int i = 0; i < taskTimeList.Count; i++)
        {
            if (taskTimeList[i] < 60)
            {
                continue;
            }
            else
            {
                culc_time = taskTimeList[i];         
                break;
            }
        }

        if (culc_time > 59)
        {
            SetLocalPush(culc_time);
        }      
	}



	public void OnClickListButton()
	{
		// Sets the global flag before moving to the list scene.
		GlobalDatas_V3.isDevToList = true;
		MoveSceneTo ("ListScene_V3");
	}
}
