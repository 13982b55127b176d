/*
 * Drives the quest information screen. CreateQuestInfoConnect queues four network jobs: scenario
 * commands, user info, save data, and last a job built from CreateConnectFinishedCallBack, which
 * sets responseFlg. Update waits for that flag, an empty job list and the edit scene's finished
 * connection, then fills the mission texts, ace panels and force status once. The scenario command
 * response is parked in scenario_command_temp by its success callback and copied into
 * BattleData_V3 at that moment. A second branch of Update refreshes the same panels after the edit
 * panel raises questFlg. The chosen force leader is held locally and written back to user data and
 * saved before leaving through the submit button or MoveSceneTo.
 */
using UnityEngine;
using UnityEngine.UI;

using PrilaLio.GameConnect;
using GssProt = PrilaLio.GameConnectProt;

/// <summary>
/// クエスト情報シーンのそれぞれのイベントをつかさどるシーンマネージャ
/// </summary>
public class QuestInformationSceneManager_V3 : MonoBehaviour
{
	public const string LOAD_LEVEL_NAME = "QuestInformationScene_V3";

	#region 編集画面での使用を同一にしているもの

	[SerializeField]
	private SceneMoveManager_V3 sceneMoveManager;

	[SerializeField]
	private EditSceneManager_V3 editSceneManager;

	[SerializeField]
	private EditPanelPopup_V3 editPanel;

	[SerializeField]
	private ScenarioHeaderPanel_V3 headerPanel;

	[SerializeField]
	private Text questNameText;

	[SerializeField]
	private Text CarryingCountText;

	[SerializeField]
	private Text CarryingCostText;

	[SerializeField]
	private Text TotalAttackText;

	[SerializeField]
	private Text TotalDefenseText;

	[SerializeField]
	private Text MissonLevelText;

	[SerializeField]
	private Text MissonNeedENText;

	[SerializeField]
	private Image LocationIconImage;

	[SerializeField]
	private Sprite[] LocationSprite;

	[SerializeField]
	private EditSubmitButtonActiveCheck_V3 submitButtonCheck;

	[SerializeField]
	private GroupDragAnimation_V3 groupDragAnimation;

	/// <summary>
	/// Indexed by force offset 0 to 2; each panel needs the children ForceNGImage, SnepLockPanel,
	/// AceImage/AceUnit and CharacterImage/AceChar that ForceUpdate looks up by path.
	/// </summary>
	[SerializeField]
	private Transform[] AcePanel = new Transform[3];

	/// <summary>
	/// Filled by ResultManager_V3.UpdateScenarioText from the scenario command data.
	/// </summary>
	[SerializeField]
	private Text[] CommandMissionText = new Text[3];

	[SerializeField]
	private InformationPanel_V3 informationPanel;

	[SerializeField]
	private ModeSelectPopup_V3 modeSelectPanel;

	[SerializeField]
	private QuestInformationItemManager_V3 m_itemManager;

	/// <summary>
	/// Raised by CreateConnectFinishedCallBack and cleared at the start of the refresh in Update,
	/// so one callback triggers exactly one refresh.
	/// </summary>
	private bool responseFlg;

	/// <summary>
	/// Local copy of the leader index taken in Start and changed by SetForceLeader; it is cast to
	/// byte when saved, so only 0 to 255 survive unchanged.
	/// </summary>
	private int m_force_leader;

	#endregion

	#region スパースコンテンツの仕様によって出現した差分を記載したもの

	//ミッション進行サーバと通信して取得してくるシナリオコマンド情報
	private GssProt.v3_get_scenario_command_data_R scenario_command_temp;

	[SerializeField]
	private RawImage spaceImage;
	[SerializeField]
	private Texture spaceHardTexture;
	/// <summary>
	/// questInfoImage and questInfoSprite are paired by index, so questInfoSprite must be at least
	/// as long as questInfoImage.
	/// </summary>
	[SerializeField]
	private Image[] questInfoImage;
	[SerializeField]
	private Sprite[] questInfoSprite;

	private bool isHard;

	#endregion
	

	#region 汎指向なネットワーク情報

	[SerializeField]
	private GameObject networkmanager;

	[SerializeField]
	private GameObject errorPopup;

	#endregion

	/// <summary>
	/// ハードモード用の画像に切り替える
	/// </summary>
	void ChangeHardSprites()
	{
		// Swaps the space background and every quest info image to their alternate assets; Update
		// calls this only when isHard is true.
		spaceImage.texture = spaceHardTexture;
		for (int i = 0; i < questInfoImage.Length; i++)
		{
			questInfoImage[i].sprite = questInfoSprite[i];
		}
	}

	/// <summary>
	/// 現在選択してるミッションがハードかどうかを返す
	/// </summary>
	/// <returns></returns>
	bool CheckIsHard()
	{
		return false;
	}

	void Start()
	{
		m_force_leader = GlobalDatas_V3.m_userdata.m_force_leader;

		// BattleData_V3 is created fresh for this scene; the response branch in Update later
		// writes scenario command data through BattleData_V3.Instance.
		new GameObject() { name = typeof(BattleData_V3).Name }.AddComponent<BattleData_V3>();

		// The tutorial controller is looked up once here; its presence later decides which force
		// the panels show.
		TutorialProcessController_V3.FindObjectInHierarchy();
		if (TutorialProcessController_V3.INSTANCE != null)
		{
			TutorialProcessController_V3.INSTANCE.ShowTutorialMask();
		}
	}

	void Update()
	{
		#region 汎指向なネットワーク処理

		// Checked every frame: if no network manager exists, one is instantiated from the prefab,
		// renamed and registered as the instance before any job list is read below.
		if (NetworkManager_V3.Instance == null)
		{
			Debug.Log("-----------------------------Netoworkmanager == null");
			GameObject networkmanagerObject = GameObject.Instantiate(networkmanager);
			networkmanagerObject.name = "NetworkManager";

			NetworkManager_V3.Instance = networkmanagerObject.GetComponent<NetworkManager_V3>();
		}

		#endregion

		#region 情報のアップデート

		// All three conditions must hold: the callback has fired, every queued job is gone, and
		// the edit scene has finished its own connection. Clearing responseFlg first keeps this
		// block to a single run.
		if (responseFlg && NetworkManager_V3.Instance.networkThreadObjectList.Count == 0 && editSceneManager.isEditConnectFinished)
		{
			responseFlg = false;

			UpdateText();
			// The command count is narrowed to byte, so a num of 300 would be stored as 44.
			BattleData_V3.Instance.scenario_command_num = (byte)scenario_command_temp.num;
			BattleData_V3.Instance.scenario_command_data = scenario_command_temp.scenario_command_data;
			UpdateScenarioText();

			// Offsets 0, 1 and 2 are the three forces; activeCheck decides for each one whether
			// the NG overlay and lock panel appear.
			ForceUpdate(0, submitButtonCheck.activeCheck[0]);
			ForceUpdate(1, submitButtonCheck.activeCheck[1]);
			ForceUpdate(2, submitButtonCheck.activeCheck[2]);

			informationPanel.SetText(informationPanel.QuestInformationScene_Text_Commond);

			groupDragAnimation.activeCheck = submitButtonCheck.activeCheck;
			// Outside the tutorial the saved leader force is shown. During the tutorial force 0 is
			// used regardless of the saved leader.
			if (TutorialProcessController_V3.INSTANCE == null) 
			{
				groupDragAnimation.SkipMoveGroupPanel(GlobalDatas_V3.m_userdata.m_force_leader);
				ForceStatusUpdate(GlobalDatas_V3.m_userdata.m_force_leader);
			}
			else 
			{
				groupDragAnimation.SkipMoveGroupPanel (0);
				ForceStatusUpdate(0);
			}
			isHard = CheckIsHard();
			if (isHard)
			{
				// 画像をハード用に変える
				ChangeHardSprites();
			}

			// Item images are refreshed last, after the force and mission data are in place.
			m_itemManager.SetImages();
		}

		#endregion

		#region 編集パネルから戻ってきた時のアップデート

		// Runs once each time the edit panel sets questFlg, but only after queued jobs have
		// drained. Unlike the first refresh it always uses the saved leader, and during the
		// tutorial it also calls TutoorialOnActive(0).
		if (editSceneManager.questFlg && NetworkManager_V3.Instance.networkThreadObjectList.Count == 0)
		{
			editSceneManager.questFlg = false;
			editPanel.Disappear();

			ForceUpdate(0, submitButtonCheck.activeCheck[0]);
			ForceUpdate(1, submitButtonCheck.activeCheck[1]);
			ForceUpdate(2, submitButtonCheck.activeCheck[2]);
			groupDragAnimation.activeCheck = submitButtonCheck.activeCheck;
			groupDragAnimation.SkipMoveGroupPanel(GlobalDatas_V3.m_userdata.m_force_leader);
			ForceStatusUpdate(GlobalDatas_V3.m_userdata.m_force_leader);

			if (TutorialProcessController_V3.INSTANCE != null)
			{
				groupDragAnimation.TutoorialOnActive(0);
			}
		}

		#endregion
	}


	/// <summary>
	/// 決定ボタンを押した時のシーン遷移メソッド ロードシーン経由でシーン遷移を行う
	/// </summary>
	/// <param name="name"></param>
	public void MoveSceneTo(string name)
	{
		// The leader is written back and saved before the scene load starts, so the next scene
		// reads the updated value.
		GlobalDatas_V3.m_userdata.m_force_leader = (byte)m_force_leader;
		LocalSaveData_V3.save_file();
		ConnectCanvas_V3.Instance.StartConnection(delegate() { Application.LoadLevel(name); });
	}

	/// <summary>
	/// 決定ボタンを押した時のイベント
	/// </summary>
	public void OnClickSubmitButton()
	{
		// Opens the mode selection popup and saves the leader. The tutorial advances from
		// COMMAND_SELECT to PLAY_MODE_SELECT only when it is at that exact step.
		modeSelectPanel.Appear();

		GlobalDatas_V3.m_userdata.m_force_leader = (byte)m_force_leader;
		LocalSaveData_V3.save_file();

		if (TutorialProcessController_V3.INSTANCE != null && TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.COMMAND_SELECT) 
		{
			TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.PLAY_MODE_SELECT;
			TutorialProcessController_V3.INSTANCE.ShowTutorialMask ();
		}

		Debug.Log("出撃判定 :A=" + GlobalDatas_V3.m_userdata.m_sortie_flag[0] + "/B=" + GlobalDatas_V3.m_userdata.m_sortie_flag[1] + "/C=" + GlobalDatas_V3.m_userdata.m_sortie_flag[2]);
	}

	/// <summary>
	/// 表示してるミッションの情報をアップデートする
	/// </summary>
	public void UpdateText()
	{
		headerPanel.Init(true);
		questNameText.text = ScenarioData_V3.selectedInfo.name;
	}

	/// <summary>
	/// ミッション情報をアップデートする
	/// </summary>
	void UpdateScenarioText()
	{
		MissonLevelText.text = ScenarioData_V3.selectedInfo.level.ToString();
		MissonNeedENText.text = ScenarioData_V3.selectedInfo.en.ToString();
		Debug.Log("ScenarioData_V3.selectedInfo.location : " + ScenarioData_V3.selectedInfo.location);
		// The selected quest's location is used directly as an index into LocationSprite, so it
		// must be within that array.
		LocationIconImage.sprite = LocationSprite[ScenarioData_V3.selectedInfo.location];

		//ミッション目的の文字更新
		ResultManager_V3.UpdateScenarioText(BattleData_V3.Instance.scenario_command_data, CommandMissionText);
	}

	/// <summary>
	/// 左上の部隊情報・エース画像を更新する
	/// </summary>
	/// <param name="offset"></param>
	public void ForceUpdate(int offset = 0, bool activeFlg = true)
	{
		// Slot 7 of the force supplies the ace unit and ace character ids shown in the panel.
		string unit_id = GlobalDatas_V3.m_userdata.m_force[offset][7].UnitNumber;
		string char_id = GlobalDatas_V3.m_userdata.m_force[offset][7].CharNumber;

		AceUnitData unitData = GlobalDatas_V3.m_userdata.searchItemIDAceUnitSaveData(unit_id);
		AceCharData charData = GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData(char_id);

		// The NG overlay follows activeFlg both ways, but the lock panel is only ever switched on
		// here; once shown, this method never hides it.
		AcePanel[offset].FindChild("ForceNGImage").gameObject.SetActive(!activeFlg);
		if (!activeFlg)
		{
			AcePanel[offset].FindChild("SnepLockPanel").gameObject.SetActive(true);
		}

		RawImage unitPic = AcePanel[offset].FindChild("AceImage/AceUnit").GetComponent<RawImage>();
		if (unitData != null)
		{
			unitPic.enabled = true;
			// For example, a unit id of 12 gives TEXTURE_PATH + "card/unit/msl_12.png".
			string unitPath = GameResourcesRoot.TEXTURE_PATH + "card/unit/msl_" + unitData.id + ".png";
			unitPic.texture = IResTextureManager.getTexture (unitPath);
		}
		else
		{
			// When the id has no saved data, the image is disabled instead of keeping a previous
			// texture.
			unitPic.enabled = false;
		}

		RawImage charPic = AcePanel[offset].FindChild("CharacterImage/AceChar").GetComponent<RawImage>();
		if (charData != null)
		{
			charPic.enabled = true;
			string charPath = GameResourcesRoot.TEXTURE_PATH + "card/chara/cl_" + charData.id + ".png";
			charPic.texture = IResTextureManager.getTexture (charPath);
		}
		else
		{
			charPic.enabled = false;
		}
	}

	/// <summary>
	/// 左上の部隊編成ステータスを更新する
	/// </summary>
	/// <param name="offset"></param>
	public void ForceStatusUpdate(int offset = 0)
	{
		CarryingCountText.text = GlobalDatas_V3.m_userdata.froreTotalDeployment ( offset ) + "/" + GlobalDatas_V3.m_userdata.froreMaxDeployment ( offset );
		CarryingCostText.text = GlobalDatas_V3.m_userdata.froreTotalCost ( offset ) + "/" + GlobalDatas_V3.m_userdata.froreMaxCost ( offset );
		// The location penalty is computed for the selected quest's location. If it is non-zero,
		// it is appended to the total in red rich-text markup. For example, power 1200 with
		// penalty 150 becomes "1200<color=#f70000>(-150)</color>". Defense below follows the same
		// pattern.
		int decValue = GlobalDatas_V3.m_userdata.forceTotalDecPower ( offset , ScenarioData_V3.selectedInfo.location );

		if ( decValue != 0 ) {
			TotalAttackText.text = GlobalDatas_V3.m_userdata.froreTotalPower ( offset ) + string.Format ( "<color=#f70000>(-{0})</color>" , decValue );
		} else {
			TotalAttackText.text = GlobalDatas_V3.m_userdata.froreTotalPower ( offset ).ToString ();
		}
		decValue = GlobalDatas_V3.m_userdata.forceTotalDecDefense ( offset , ScenarioData_V3.selectedInfo.location );

		if ( decValue != 0 ) {
			TotalDefenseText.text = GlobalDatas_V3.m_userdata.froreTotalDefence ( offset ) + string.Format ( "<color=#f70000>(-{0})</color>" , decValue );
		} else {
			TotalDefenseText.text = GlobalDatas_V3.m_userdata.froreTotalDefence ( offset ).ToString ();
		}
	}

	/// <summary>
	/// ユーザー情報通信用のスレッド生成
	/// </summary>
	/// <param name="dummy"></param>
	/// <returns></returns>
	public NetworkThreadObject createLoadUserInfoThread(bool dummy = true)
	{
		// The request carries only the locally stored user id.
		NetworkThreadObject.connectSetup s = () =>
		{
			GssProt.load_user_info_Q q = new GssProt.load_user_info_Q();
			q.user_id = LocalSaveData.getUserID();
			return q;
		};

		// The error callback does nothing of its own; error handling is whatever createErrorCall
		// wraps around it.
		NetworkManager_V3.addCallback bCallback = () => { };

		NetworkThreadObject.connectSuccess c = (GssProtocolBase r) =>
		{
			try
			{
				// A null response is ignored, and any exception from the cast or from loadUserData
				// is caught and discarded.
				if (r == null) return;
				GssProt.load_user_info_R userinfo = (GssProt.load_user_info_R)r;
				GlobalDatas.m_userdata.loadUserData(userinfo);
			}
			catch (System.Exception)
			{
			}
		};

		return new NetworkThreadObject(s, NetworkManager_V3.Instance.createSuccessCall(c), NetworkManager_V3.Instance.createErrorCall(bCallback), false);
	}

	/// <summary>
	/// ミッション進行サーバと通信し、ミッションのシナリオデータを取得するスレッドを生成する
	/// </summary>
	/// <param name="scenario_id"></param>
	/// <param name="dummy"></param>
	/// <returns></returns>
	public NetworkThreadObject createGetScenarioCommandThread(string scenario_id, bool dummy = true)
	{
		NetworkThreadObject.connectSetup s = () =>
		{
			GssProt.v3_get_scenario_command_data_Q q = new GssProt.v3_get_scenario_command_data_Q();
			Debug.Log("scenario_id : " + scenario_id);
			q.appli_scenario_id = scenario_id;
			return q;
		};

		NetworkManager_V3.addCallback bCallback = () => { };

		NetworkThreadObject.connectSuccess ns = (GssProtocolBase r) =>
		{
			// Only stores the response; Update copies it into BattleData_V3 once responseFlg is
			// set.
			GssProt.v3_get_scenario_command_data_R data = (GssProt.v3_get_scenario_command_data_R)r;
			scenario_command_temp = data;
		};

		// Passes dummy through, so NetworkSetting.IS_DUMMY_CONNECT_DEVELOP controls this job.
		return new NetworkThreadObject(s, NetworkManager_V3.Instance.createSuccessCall(ns), NetworkManager_V3.Instance.createErrorCall(bCallback), dummy);
	}

	/// <summary>
	/// 情報パネルのテキストを編集する
	/// </summary>
	/// <param name="activeFlg"></param>
	public void InformationTextUpdate(bool activeFlg)
	{
		// true selects the information text, false the command text.
		informationPanel.SetText(activeFlg ? informationPanel.QuestInformationScene_Text_Information : informationPanel.QuestInformationScene_Text_Commond);
	}

	public void ModeSelectTextUpdate(bool activeFlg)
	{
		// true selects the mode select text, false falls back to the command text.
		informationPanel.SetText(activeFlg ? informationPanel.ModeSelectScene_Text : informationPanel.QuestInformationScene_Text_Commond);
	}

	/// <summary>
	/// フォースリーダーを設定する
	/// </summary>
	/// <param name="leaderIndex"></param>
	public void SetForceLeader(int leaderIndex)
	{
		// Only the local copy changes; it reaches user data and storage when MoveSceneTo or
		// OnClickSubmitButton saves it.
		m_force_leader = leaderIndex;
	}

	/// <summary>
	/// つながれているコネクトが終了したのを告知する処理
	/// </summary>
	void CreateConnectFinishedCallBack()
	{
		// The only place that raises responseFlg.
		responseFlg = true;
	}

	/// <summary>
	/// サーバーコネクトのスレッドを一度に登録する
	/// </summary>
	public void CreateQuestInfoConnect()
	{
		// The finished callback job is appended last, after the scenario command, user info and
		// save data jobs.
		NetworkManager_V3.Instance.networkThreadObjectList.Add(createGetScenarioCommandThread(ScenarioData_V3.selectedInfo.id, NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
		NetworkManager_V3.Instance.networkThreadObjectList.Add(createLoadUserInfoThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
		NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createLoadSaveDataThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
		NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createCallBackThread(CreateConnectFinishedCallBack));
	}
}
