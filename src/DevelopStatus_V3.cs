/*
 * Drives the status panel for developing a unit or recruiting a character, in both the
 * before-start view and the running or finished task view. One InitStatusPanel overload fills the
 * pre-start view from creation data: cost, duration and material rows. The other fills the task
 * view from task data and picks a countdown or completion state. Button handlers queue request
 * objects on NetworkManager_V3 and start the connection, and their network callbacks only set
 * flags. Update consumes those flags each frame to reload the scene, rebuild the panel or open the
 * result popup. When TutorialProcessController_V3.INSTANCE exists, most requests are skipped and
 * task data is built or edited locally.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// 開発ステータス画面
/// </summary>
public class DevelopStatus_V3 : MonoBehaviour
{
	/// <summary>
	/// Set by OnFinishedRefresh once the post-completion refresh chain ends, and cleared by Update
	/// outside the tutorial when it opens the result popup.
	/// </summary>
	public bool IsRefreshFinished{ get { return isRefreshFinished; } }
	/// <summary>
	/// Callers set this to close the panel's popups; Update clears it and calls DisappearFunc on
	/// the next frame.
	/// </summary>
	public bool CloseFlag { get; set; }
	//現在時間とステータスパネルに表示するステートを比較し、対象の状態で表示させる
	//ステート管理（機能・項目）
	private enum DevelopState
	{
		/// <summary>
		/// Set by the creation-data InitStatusPanel; Update does no per-frame work in this state.
		/// </summary>
		WAIT = 1,       // 開発見た目のみ
		/// <summary>
		/// Set when the task still has time left; outside the tutorial, Update redraws the
		/// countdown every frame while in this state.
		/// </summary>
		DEVELOPMENT,    // 開発中（タスク）
		/// <summary>
		/// Set when the task time is zero or less; while isAnimFinished is false, Update closes
		/// open popups every frame.
		/// </summary>
		COMPLETION,     // 開発完了
	}
	private const int hourSecond = 3600;

	//DevelopmentSceneMangerクラス参照
	[SerializeField] private DevelopmentSceneManager_V3 developManager = null;

	//DevelopPlayAnimationControllerクラス参照
	[SerializeField] private DevelopPlayAnimationController_V3 playAnimeController = null;

	/// <summary>
	/// Instantiated once per material under materialListPanel; the prefab must carry
	/// DevelopMaterialPanel_V3.
	/// </summary>
	[SerializeField] private GameObject materialPrefab = null;
	/// <summary>
	/// Confirmation dialog used by OnClickDevelopmentButton; the prefab must carry
	/// DevelopDialogPopup_V3 and is parented under popupPanel.
	/// </summary>
	[SerializeField] private GameObject DialogPopupPrefab = null;
	[SerializeField] private Transform materialListPanel = null;
	[SerializeField] private GameObject materialPanel = null;
	/// <summary>
	/// Parent for error and confirmation popups; DisappearFunc cancels every CommonPopup_V3 child
	/// found here.
	/// </summary>
	[SerializeField] private Transform popupPanel = null;

	//基本情報パネル
	[SerializeField] private GameObject materialListBasePanel = null;
	/// <summary>
	/// The creation-data init shows the before panel. The task init shows the after panel while
	/// time remains and the completion panel otherwise.
	/// </summary>
	[SerializeField] private GameObject developmentBeforePanel = null;
	[SerializeField] private GameObject developmentAfterPanel = null;
	[SerializeField] private GameObject developmentCompletionPanel = null;

	//カードUI
	[SerializeField] private RawImage cardImage = null;
	//機体UI
	[SerializeField] private ArousalAceUnitStatus_V3 aceUnitStatusController = null;
	//キャラUI
	[SerializeField] private ArousalAceCharacterStatus_V3 aceCharStatusController = null;

	//素材リストポップアップ
	[SerializeField] private MaterialListPopup_V3 materialListController = null;

	/// <summary>
	/// Whether this object is active is also the check OnClickDevelopmentButton uses to refuse a
	/// start for lack of capital.
	/// </summary>
	[SerializeField] private GameObject needCapitalErrorText = null;
	[SerializeField] private Text needCapitalText = null;
	[SerializeField] private Text possessionCapitalText = null;
	/// <summary>
	/// Both InitStatusPanel overloads and Update write it as HH:MM:SS; in the tutorial its parent
	/// object is switched on by the task init.
	/// </summary>
	[SerializeField] private DevelopTimeLimit_V3 developmentTimeText = null;
	[SerializeField] private Button developmentTimeTutorialButton = null;
	/// <summary>
	/// Its sprite is swapped by ace_type (1 gives developImage, otherwise convocationImage), and
	/// CheckCallBack can disable it.
	/// </summary>
	[SerializeField] private Button developButton = null; // 開発・招集の切り分け
	[SerializeField] private Sprite developImage = null;
	[SerializeField] private Sprite convocationImage = null;

	/// <summary>
	/// Shown together with the disabled develop button and hidden again on each creation-data init.
	/// </summary>
	[SerializeField] private GameObject developButtonGrayPanel = null;

	/// <summary>
	/// Red error popup prefab; it must carry RedTextPopup_V3.
	/// </summary>
	[SerializeField] private GameObject textPopup = null;

	[SerializeField] private InformationPanel_V3 information = null;

	/// 統合AJAXプロトコルグローバルで使うので一時変数を用意しておく
	private PrilaLio.GameConnectProt.v3_develop_unit_ace_Q develop_unit_temp = new PrilaLio.GameConnectProt.v3_develop_unit_ace_Q ();
	/// <summary>
	/// These request objects are held in fields and reused: click handlers and request-builder
	/// lambdas write into them, and the same instance is returned on each send, so any field not
	/// overwritten keeps its value from the last use.
	/// </summary>
	private PrilaLio.GameConnectProt.v3_develop_character_ace_Q develop_character_temp = new PrilaLio.GameConnectProt.v3_develop_character_ace_Q ();
	private PrilaLio.GameConnectProt.v3_check_task_Q check_task_temp = new PrilaLio.GameConnectProt.v3_check_task_Q ();
	private PrilaLio.GameConnectProt.v3_time_shortcut_Q time_shortcut_temp = new PrilaLio.GameConnectProt.v3_time_shortcut_Q ();

	/// 親から受け取ったデータコンテナ
	private PrilaLio.GameConnectProt.v3_create_data dev_data;
	/// <summary>
	/// Assigned only by the task-data InitStatusPanel and null until then. OnClickTimeCrunch and
	/// the completion paths read its task_id.
	/// </summary>
	private PrilaLio.GameConnectProt.v3_task_data task_data;

	/// カウントダウン専用時間
	private TimeSpan timer;    // カウントダウン時間タイマー
	/// <summary>
	/// Seconds from SetEndTime on the task's end_time; Update subtracts
	/// LocalTimeManager_V3.localTime from it to get the remaining time.
	/// </summary>
	private int waitTime;

	// チュートリアルで必要な処理を行ってから次のステップに進めたかったので
	private bool tutorialWaitZero;

	/// パネル再表示専用処理用フラグ
	private bool checkResetFlg = false;

	/// 終了処理用フラグ
	private bool checkCloseFlg = false;

	//通信待ちフラグ
	private bool waitFlg = false;

	//現在のステータスパネルの状態
	private DevelopState state = DevelopState.WAIT;

	//初めのパネル
	//開始表示
	[SerializeField] private string selectAppliID = string.Empty;
	/// <summary>
	/// selectAppliID is the item ID of the shown card, used as the key into
	/// developManager.task_Data and parsed as a long to pick the type. selectUniqueID is the first
	/// gained user item ID, which CreateAfterDevelopPopup loads.
	/// </summary>
	[SerializeField] private string selectUniqueID = string.Empty;

	/// <summary>
	/// Index 0 is the unit result popup and index 1 the character result popup, chosen by
	/// isLastTypeUnit.
	/// </summary>
	[SerializeField] private GameObject[] afterPopupPrefab = new GameObject[2];
	[SerializeField] private Transform afterPopupParent = null; // このタイミングでしか使わないのでここに置いています

	/// <summary>
	/// Filled by CallBackDelegate from the material rows; only the latest value for each key is
	/// kept.
	/// </summary>
	private Dictionary<string, List<string>> v2ItemKeyValueData = new Dictionary<string, List<string>>();

	/// 開発完了フラグ
	private bool isDevelopFinished;
	/// ステータス更新完了フラグ
	private bool isRefreshFinished;

	private string endTime;

	/// ユニットタイプかどうか
	private bool isLastTypeUnit = false;

	/// 時短チケットポップアップパネルの参照
	[SerializeField] private GameObject ticketPopupPanel = null;
	/// <summary>
	/// When active in the hierarchy, Update calls Disappear on the component of each panel's first
	/// child during completion, so child 0 must carry DevelopUSEItemStatusPopup_V3 or
	/// EditPopupList_V3.
	/// </summary>
	[SerializeField] private GameObject ticketStatusPopupPanel = null;

	/// ポップアップ完了処理フラグ
	/// 外から呼んで使う
	public bool isAnimFinished = false;

	void OnDisable ()
	{
		
	}

	/// <summary>
	/// Started from Update when isDevelopFinished is seen. It waits two seconds, then starts the
	/// refresh request chain.
	/// </summary>
	IEnumerator DelayConnect ()
	{
		yield return new WaitForSeconds (2f);
		AfterDevelopFinishedDelegate ();
	}

	/// <summary>
	/// Network callbacks only raise flags, and each block below clears its flag before acting, so
	/// each raise triggers its action once on the main loop. Several flags can be handled in the
	/// same frame, in the order written here.
	/// </summary>
	void Update ()
	{
		//例）ステートが「機能してる」の場合、機能処理をすでに実地している間は毎フレーム実行しない
		if (this.state == DevelopState.DEVELOPMENT && TutorialProcessController_V3.INSTANCE == null) {
			// Remaining time is waitTime minus the local clock. For example, 3600 - 600 gives 3000
			// s, shown as "00:50:00". Only the Hours, Minutes and Seconds components are printed,
			// so whole days are not shown.
			timer = TimeSpan.FromSeconds (waitTime - LocalTimeManager_V3.localTime);

			developmentTimeText.text = string.Format ("{0:D2}:{1:D2}:{2:D2}", timer.Hours, timer.Minutes, timer.Seconds);
		}

		// Completion shows with isAnimFinished still false, for example before OnListTapCompletion
		// runs, so the status popup and both ticket popups are closed every frame until that
		// method sets the flag.
		if (this.state == DevelopState.COMPLETION && !isAnimFinished) {
			DisappearFunc ();

			if (ticketStatusPopupPanel.activeInHierarchy) {
				ticketStatusPopupPanel.transform.GetChild (0).GetComponent<DevelopUSEItemStatusPopup_V3> ().Disappear ();
			}
			if (ticketPopupPanel.activeInHierarchy) {
				ticketPopupPanel.transform.GetChild (0).GetComponent<EditPopupList_V3> ().Disappear ();

			}
		}

		// 通知が来たら
		if (isDevelopFinished) {
			// Raised by OnFinishedDevelop after the check-task request chain; DelayConnect then
			// waits two seconds before refreshing.
			isDevelopFinished = false;
			StartCoroutine (DelayConnect ());
		}

		// 通知が来たら
		if (isRefreshFinished && TutorialProcessController_V3.INSTANCE == null) {
			// Only handled outside the tutorial. It opens the result popup, then asks the manager
			// to update its information with 3.
			isRefreshFinished = false;
			CreateAfterDevelopPopup ();
			developManager.UpdateInformation (3);
		}

		// Raised by ResetStatusPanel. Outside the tutorial the whole DevelopmentScene_V3 scene is
		// reloaded so it is rebuilt from current data; inside it, a task is built locally instead.
		if (checkResetFlg) {
			checkResetFlg = false;
			if (TutorialProcessController_V3.INSTANCE == null) {
				Application.LoadLevel ("DevelopmentScene_V3");
			} else {
				Debug.Log ("ステータス更新 : " + selectAppliID);
				// IDs at or above 4000000000 give type 2 and all others type 1, and type 1 is
				// treated as a unit by the task init.
				byte type = (byte)(long.Parse (selectAppliID) >= 4000000000 ? 2 : 1);
				PrilaLio.GameConnectProt.v3_task_data temp = new PrilaLio.GameConnectProt.v3_task_data ();
				if (type == 1) {
					// The tutorial replaces the selection with a fixed ID per type. It then builds
					// a task with a single gained item whose item and user IDs are both that ID.
					selectAppliID = "3000016901";
					temp.task_id = "1";
				} else {
					selectAppliID = "4000018401";
					temp.task_id = "2";
				}
				temp.type = 1;
				temp.make_gaining_item_appli_item_id_array (1);
				temp.gaining_item_appli_item_id_array [0] = selectAppliID;
				temp.make_gaining_user_item_id_array (1);
				temp.gaining_user_item_id_array [0] = selectAppliID;
				// SetEndTime reads "010000" as 1 h 0 min 0 s, so waitTime becomes 3600 and the
				// task init enters DEVELOPMENT. Update's countdown is skipped in the tutorial, so
				// the display stays at 01:00:00.
				temp.end_time = "010000";
				developManager.task_Data.Add (selectAppliID, temp);
				InitStatusPanel (developManager.task_Data [selectAppliID], type);
			}
		}

		// Raised by DelayNetworkThread's success handler; it rebuilds the task view from the
		// manager's current task entry for selectAppliID.
		if (waitFlg) {
			waitFlg = false;
			Debug.Log ("check!key=" + this.selectAppliID);
			Debug.Log ("currentStatus:" + state.ToString ());
			// Same split as above: IDs at or above 4000000000 give type 2, others 1.
			byte type = (byte)(long.Parse (selectAppliID) >= 4000000000 ? 2 : 1);

			InitStatusPanel (developManager.task_Data [selectAppliID], type);
		}

		// Raised by TutorialFuncEndtimeZero. It edits the stored task entry in place to end at
		// "000000", which SetEndTime turns into 0 s, then notifies the manager. The panel state is
		// not changed here.
		if (tutorialWaitZero) {
			tutorialWaitZero = false;
			PrilaLio.GameConnectProt.v3_task_data temp = developManager.task_Data [selectAppliID];
			temp.end_time = "000000";
			waitTime = SetEndTime (temp.end_time);
            developmentTimeText.text = "00:00:00";

			developManager.ConnectCallBack ();
		}

		// Raised by CloseStatusPanel, the final callback of OnClickCompletion's request chain; it
		// plays the animation and then closes the popups.
		if (checkCloseFlg) {
			checkCloseFlg = false;
			playAnimeController.PlayAnimetion ();
			DisappearFunc ();
		}
		if (CloseFlag) {
			CloseFlag = false;
			DisappearFunc ();
		}
	}

	//=========================================================================================================================================================
	//INITIAL
	//=========================================================================================================================================================
	public void InitStatusPanel (PrilaLio.GameConnectProt.v3_create_data _dev_data, bool developFlg = false)
	{
		//開発情報、開発素材情報のデータを代入
		this.dev_data = _dev_data;
		#region Tutorial Function
		// In the tutorial the cost is zeroed on the passed object itself, since this field refers
		// to the caller's object, so the cost check below passes and 0 is displayed.
		if (TutorialProcessController_V3.INSTANCE != null) {
			this.dev_data.capital = 0;
		}
		#endregion
		// Resetting to WAIT stops Update's countdown and popup-closing branches for this view.
		this.selectAppliID = dev_data.appli_item_id;
		this.state = DevelopState.WAIT;

		//IDでリストから代入
		Debug.Log ("popupID" + this.selectAppliID);

		//出てくるテクスチャは複合型auセットIDが必要
		var aWork = GameResourcesRoot.TEXTURE_PATH + (dev_data.ace_type == 1 ? "card/unit/msl_" : "card/chara/cl_") + selectAppliID + ".png";
		// The path is TEXTURE_PATH plus "card/unit/msl_" for ace_type 1 or "card/chara/cl_"
		// otherwise, then the ID and ".png".
		var texture = IResTextureManager.getTexture (aWork);
		cardImage.texture = texture;

		// Kept for CreateAfterDevelopPopup, which picks the unit or character result popup from
		// it.
		this.isLastTypeUnit = this.dev_data.ace_type == 1;

		//タイプで制服するゲームオブジェクトを変更する
		if (isLastTypeUnit) {
			aceUnitStatusController.gameObject.SetActive (true);
			aceCharStatusController.gameObject.SetActive (false);
		} else {
			aceCharStatusController.gameObject.SetActive (true);
			aceUnitStatusController.gameObject.SetActive (false);
		}

		//===================================================================
		if (isLastTypeUnit) {
			// long.Parse throws if appli_item_id is not numeric, which would stop the rest of the
			// init.
			AceMSObject msObject = AceMSObject.createObjectNoSave(long.Parse(dev_data.appli_item_id),1,0,GameParameter.UNIT_TYPE.NORMAL_UNIT,0);
			aceUnitStatusController.SetStatus (msObject, string.Empty);
		} else {
			AceCharaObject charaObject = AceCharaObject.createObjectNoSave (long.Parse(dev_data.appli_item_id),1,0);
			aceCharStatusController.SetStatus (charaObject, string.Empty);
		}
		//===================================================================


		//===================================================================
		materialListBasePanel.SetActive (true);
		// Only the before panel is shown here; the after and completion panels belong to the task
		// view.
		developmentBeforePanel.SetActive (true);

		developmentAfterPanel.SetActive (false);
		developmentCompletionPanel.SetActive (false);

		/// 開発が不可能な場合表記を変更する
		if (dev_data.capital > GlobalDatas.m_userdata.m_capital) {
			// The error text is shown and the cost turns red only outside the tutorial; in the
			// tutorial the cost was already zeroed and the error text is kept hidden.
			if (TutorialProcessController_V3.INSTANCE == null) {
				needCapitalErrorText.SetActive (true);
				needCapitalText.color = Color.red;
			} else {
				needCapitalErrorText.SetActive (false);
				needCapitalText.color = Color.white;
			}
		} else {
			needCapitalErrorText.SetActive (false);
			needCapitalText.color = Color.white; 
		}


		//数字適用時 ネットワークから送られてきた保持数を表記させる
		this.needCapitalText.text = dev_data.capital.ToString ();
		// Shows the capital held at init time; it is not refreshed while the panel stays open.
		this.possessionCapitalText.text = GlobalDatas.m_userdata.m_capital.ToString ();

		//サーバーからの時間情報を画面に表記させる処理
		TimeSpan times = TimeSpan.FromSeconds (SetTimeSecond (dev_data.create_time_sec));
		// create_time_sec goes through SetTimeSecond unchanged. For example, 5400 shows
		// "01:30:00", and zero or negative values show "00:00:00".
		if (times.TotalSeconds <= 0) {
			//こっちのテキストには文字列をいれてない場合Inspector上で表示しても文字が登録されていないため項目の文字を入れ替える処理を追加
			developmentTimeText.text = "00:00:00";
		} else {
			developmentTimeText.text = string.Format ("{0:D2}:{1:D2}:{2:D2}", times.Hours, times.Minutes, times.Seconds);
		}

		//素材リストが残ってたら全て削除する処理
		foreach (Transform child in materialListPanel) {
			Destroy (child.gameObject);
		}
		//リストパネルで使われる素材情報
		developButton.GetComponent<Image> ().sprite = dev_data.ace_type == 1 ? developImage : convocationImage;
		// Re-enables the button on every init; any material row can disable it again through
		// CheckCallBack.
		developButton.interactable = true;
		developButtonGrayPanel.SetActive (false);

		// One row per material. material_appli_item_id_array and use_material_num_array must each
		// hold at least material_array_num entries, and each row gets the two callbacks below.
		for (int i = 0; i < dev_data.material_array_num; i++) {
			GameObject developMaterial = Instantiate (materialPrefab);
			developMaterial.transform.SetParent (materialListPanel);
			developMaterial.transform.localScale = Vector3.one;
			//目的が場所ではない　ボタンを押す　→　ポップアップのデータをの情報から作る  今回はそのポップアップの表示を制御している
			developMaterial.GetComponent<DevelopMaterialPanel_V3> ().InitMaterialFrame 
			(dev_data.material_appli_item_id_array [i], dev_data.use_material_num_array [i], materialListController, CallBackDelegate,CheckCallBack);
		}
	}


	//=========================================================================================================================================================
	//INITIAL【開発完了以降】
	//=========================================================================================================================================================
	public void InitStatusPanel (PrilaLio.GameConnectProt.v3_task_data _task_data, byte type, bool developFlg = false)
	{
		// Fills the task view. Only the first entries of the gained item arrays are read, so each
		// must hold at least one element.
		this.task_data = _task_data;

		//カードUIの画像付与
		//出てくるテクスチャは複合型auセットIDが必要

		string appliId = _task_data.gaining_item_appli_item_id_array [0];
		var aWork = GameResourcesRoot.TEXTURE_PATH + (type == 1 ? "card/unit/msl_" : "card/chara/cl_") + appliId + ".png";
		var texture = IResTextureManager.getTexture (aWork);
		this.selectAppliID = appliId;
		this.selectUniqueID = task_data.gaining_user_item_id_array [0];
		cardImage.texture = texture;

		// Here the unit or character choice comes from the type argument, not from creation data.
		this.isLastTypeUnit = type == 1;

		//タイプで制服するゲームオブジェクトを変更する
		if (isLastTypeUnit) {
			aceUnitStatusController.gameObject.SetActive (true);
			aceCharStatusController.gameObject.SetActive (false);
		} else {
			aceCharStatusController.gameObject.SetActive (true);
			aceUnitStatusController.gameObject.SetActive (false);
		}

		//===================================================================
		if (isLastTypeUnit) {
			AceMSObject msObject = AceMSObject.createObjectNoSave(long.Parse(appliId), 1, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
			aceUnitStatusController.SetStatus (msObject, string.Empty);
		} else {
			AceCharaObject charaObject = AceCharaObject.createObjectNoSave (long.Parse(appliId),1,0);
			aceCharStatusController.SetStatus (charaObject, string.Empty);
		}
		//===================================================================


		//===================================================================
		this.possessionCapitalText.text = GlobalDatas.m_userdata.m_capital.ToString ();

		//カウントダウン用
		waitTime = SetEndTime (_task_data.end_time);

		// waitTime is a second count, for example 5130 from "012530", shown as "01:25:30".
		TimeSpan times = TimeSpan.FromSeconds (waitTime);
		if (times.TotalSeconds <= 0) {
			//こっちのテキストには文字列をいれてない場合Inspector上で表示しても文字が登録されていないため項目の文字を入れ替える処理を追加
			developmentTimeText.text = "00:00:00";
		} else {
			developmentTimeText.text = string.Format ("{0:D2}:{1:D2}:{2:D2}", times.Hours, times.Minutes, times.Seconds);
		}


		// The material list and before panel are hidden in both the countdown and the completion
		// case.
		materialListBasePanel.SetActive (false);
		developmentBeforePanel.SetActive (false);

		// Time left selects DEVELOPMENT and the after panel. Zero or less selects COMPLETION and
		// immediately runs OnListTapCompletion, which starts the completion flow without waiting
		// for a tap.
		if (waitTime > 0) {
			//開発中の完了前用の判定を分ける用
			if (TutorialProcessController_V3.INSTANCE != null) {
				// The tutorial shows the timer's parent and writes the time once, because Update
				// skips its countdown while the tutorial runs.
				developmentTimeText.transform.parent.gameObject.SetActive (true);
				developmentTimeText.text = string.Format ("{0:D2}:{1:D2}:{2:D2}", times.Hours, times.Minutes, times.Seconds);
			}

			developmentAfterPanel.SetActive (true);
			developmentCompletionPanel.SetActive (false);
			state = DevelopState.DEVELOPMENT;
		} else {
			developmentAfterPanel.SetActive (false);
			developmentCompletionPanel.SetActive (true);
			state = DevelopState.COMPLETION;
			OnListTapCompletion ();
		}
	}

	/// 開発・招集でパネルが残ってしまうことへの対応
	/// とりあえず破棄を防ぎつつ非表示処理
	/// 間に通信入ってるので忍ばせておくことが出来ない
	public void ResetStatusPanel ()
	{
		// Only raises a flag, so this can be passed as a network callback and the reload or
		// rebuild still happens inside Update.
		this.checkResetFlg = true;
	}

	public void CloseStatusPanel ()
	{
		// Only raises a flag; Update plays the animation and closes the popups on the next frame.
		this.checkCloseFlg = true;
	}

	public PrilaLio.GameConnectProt.v3_task_data GetTaskData ()
	{
		// Returns the data from the last task-data init, or null if that init has not run.
		return task_data;
	}

	public PrilaLio.GameConnectProt.v3_create_data GetCreateData ()
	{
		// Returns the data from the last creation-data init, or null if it has not run.
		return dev_data;
	}

	//=========================================================================================================================================================
	//CallBack処理
	//=========================================================================================================================================================
	//機能呼び出し時に入れて、消す度に呼び出して状態を確認し、更新
	public void CallBackDelegate (KeyValuePair<string, List<string>> itemIDKeyValue)
	{
		// Removing and re-adding keeps one entry per key with the latest value, the same result as
		// setting through the indexer.
		if (v2ItemKeyValueData.ContainsKey (itemIDKeyValue.Key)) {
			//既にあるキーが来た時にも追加するとエラーになるので
			//値を置き換える意味合いで一旦削除して入れなおす処理
			v2ItemKeyValueData.Remove (itemIDKeyValue.Key);
			v2ItemKeyValueData.Add (itemIDKeyValue.Key, itemIDKeyValue.Value);
		} else {
			v2ItemKeyValueData.Add (itemIDKeyValue.Key, itemIDKeyValue.Value);
		}
	}

	//所持数が非表示の場合、ボタンも非表示にする
	public void CheckCallBack (bool checkBool)
	{
		// Only false has an effect: it disables the button and shows the gray panel. It is
		// re-enabled only by the next creation-data init.
		if (!checkBool) {
			developButton.interactable = false;
			developButtonGrayPanel.SetActive (true);
		}
	}

	//=========================================================================================================================================================
	//機能メソッド
	//=========================================================================================================================================================
	public void OnClickDevelopmentButton ()
	{
		// Checks run in order and the first failure shows an error popup and returns: capital,
		// concurrent task count, then storage for the unit or character type.
		SoundManager_V3.Instance.PlaySE (SoundManager_V3.Instance.Confirm_SE);

		//所持が足りない場合
		if (needCapitalErrorText.activeSelf) {
			// For example, a cost of 500 with 300 held shows a shortfall of 200.
			int errorCapital = dev_data.capital - GlobalDatas.m_userdata.m_capital;
			GameObject popup = Instantiate (textPopup);
			popup.transform.SetParent (popupPanel);
			popup.transform.localScale = Vector3.one;
			popup.GetComponent<RedTextPopup_V3> ().Init ("CAPITALが不足しています。", "不足CAPITAL (" + errorCapital + ")");
			return;
		}

		//同時開発数が上限値を超えた場合
		if (developManager.GetTaskCount () >= GlobalDatas_V3.m_userdata.m_ace_create_num) 
		{
			GameObject popup = Instantiate (textPopup);
			popup.transform.SetParent (popupPanel);
			popup.transform.localScale = Vector3.one;
			popup.GetComponent<RedTextPopup_V3> ().Init ("同時実行可能数が不足しています。", string.Format ("実行数 ({0}/{1})", developManager.GetTaskCount (), GlobalDatas_V3.m_userdata.m_ace_create_num));
			return;

		}

		//所持上限を超えて入る場合
		if (dev_data.ace_type == 1 && developManager.currentAceUnitNum + developManager.taskUnitCount >= GlobalDatas_V3.m_userdata.m_aceUnit_storage) 
		{
			GameObject popup = Instantiate (textPopup);
			popup.transform.SetParent (popupPanel);
			popup.transform.localScale = Vector3.one;
			popup.GetComponent<RedTextPopup_V3> ().Init ("所持上限を超えています。", string.Format ("所持数 ({0}+{1}/{2})", developManager.currentAceUnitNum, developManager.taskUnitCount, GlobalDatas_V3.m_userdata.m_aceUnit_storage));
			return;

		} else if (dev_data.ace_type != 1 && developManager.currentAceCharaNum + developManager.taskCharaCount >= GlobalDatas_V3.m_userdata.m_aceChar_storage) {
			GameObject popup = Instantiate (textPopup);
			popup.transform.SetParent (popupPanel);
			popup.transform.localScale = Vector3.one;
			popup.GetComponent<RedTextPopup_V3> ().Init ("所持上限を超えています。", string.Format ("所持数 ({0}+{1}/{2})", developManager.currentAceCharaNum, developManager.taskCharaCount, GlobalDatas_V3.m_userdata.m_aceChar_storage));
			return;
		}

		//OKコールを作る
		GameObject dialogDopup = Instantiate (DialogPopupPrefab);
		DevelopDialogPopup_V3 dialogDopupScript = dialogDopup.GetComponent<DevelopDialogPopup_V3> ();
		dialogDopup.transform.SetParent (popupPanel);
		dialogDopup.transform.localScale = Vector3.one;

		string str = "使用素材はなくなります。\n";
		str += dev_data.ace_type == 1 ? "開発しますか？\n" : "招集しますか？\n";
		str += "所持CAPITAL" + GlobalDatas.m_userdata.m_capital.ToString () + " → " +
		(GlobalDatas.m_userdata.m_capital - dev_data.capital);

		// チュートリアル用処理
		if ((TutorialProcessController_V3.INSTANCE != null) && (TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_MS_START)) {
			TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_MS_START_CHECK;
		}
		if ((TutorialProcessController_V3.INSTANCE != null) && (TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_CR_START)) {
			TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_CR_START_CHECK;
		}



		// OK handler: it switches to the after panel. In the tutorial it only raises the reset
		// flag, so Update builds a local task and no request is sent.
		dialogDopupScript.Init (str, delegate {
			//プレハブで設置してる素材一覧は完了するのでパネル画面を消す
			this.materialPanel.SetActive (false);
			this.developmentBeforePanel.SetActive (false);
			this.developmentAfterPanel.SetActive (true);

			//チュートリアルの場合
			if (TutorialProcessController_V3.INSTANCE != null) {
				ResetStatusPanel ();
				return;
			}

			/*EAでは下記を実施
			 * 00_開発・招集実行
			 * 01_イベント報酬受取
			 * 02_マスタチェック
			 * 
			 * 以下で実行
			 * 00_開発・招集実行
			 * 01_イベント報酬受取
			 * 03_ガチャロック、セールチェック
			 * 
			 * */
			SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.IntermediateConnect ();
	
			// Queue order: ticket fetch, the unit or character request, the manager's own threads,
			// and last the ResetStatusPanel callback, before the connection starts.
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add (SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread (NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));

			// The unit request is filled here, while the character request is filled inside its
			// builder lambda. Material user item IDs are looked up from each material's item ID.
			if (dev_data.ace_type == 1) {
				develop_unit_temp.ace_create_cookbook_id = dev_data.ace_create_cookbook_id;


				develop_unit_temp.material_num = dev_data.material_array_num;
				develop_unit_temp.make_ace_material_list (develop_unit_temp.material_num);
				for (int i = 0; i < develop_unit_temp.material_num; i++) {
					develop_unit_temp.ace_material_list [i].user_item_id = GlobalDatas_V3.m_userdata.searchAppliIDV3UserItemID (dev_data.material_appli_item_id_array [i]);
					develop_unit_temp.ace_material_list [i].num = dev_data.use_material_num_array [i];
				}

				develop_unit_temp.develop_after_unit_id = dev_data.appli_item_id;

				develop_unit_temp.capital = dev_data.capital;
				SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add (createDevelopUnitAceThread (NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
			

			} else {
				//キャラ開発（実行） 
				SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add (createDevelopCharacterAceThread (NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
			}

			developManager.DevelopNetworkThread (true);

			SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add (SingletonMonoBehaviour<NetworkManager_V3>.Instance.createCallBackThread (ResetStatusPanel));

			SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet ();
			
		}, delegate {
		});
	}

	/// <summary>
	/// appliID is the ticket item sent with the task's ID, so a task-data init must have run first.
	/// </summary>
	public void OnClickTimeCrunch (string appliID)
	{
		SoundManager_V3.Instance.PlaySE (SoundManager_V3.Instance.Confirm_SE);

		this.time_shortcut_temp.item_id = appliID;
		this.time_shortcut_temp.task_id = task_data.task_id;


		//チュートリアルの場合はサーバー通信を行わない
		if (TutorialProcessController_V3.INSTANCE != null) {
			if (developManager.task_Data.ContainsKey (selectAppliID)) {
				developManager.task_Data [selectAppliID].end_time = "000000";
			}

			developManager.ConnectCallBack ();
			DisappearFunc ();
			return;
		}



		SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.IntermediateConnect ();
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add (SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread (NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
		// The ResetStatusPanel callback is queued after the request and the manager's threads, so
		// the scene reload follows them.
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add (createDevelopTimeShortcutThread (NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
		/// チケット等の情報更新を受けた時にここに遷移する
		/// 通信確立フラグを叩く処理を一番最後へ
		developManager.DevelopNetworkThread (true);

		if (TutorialProcessController_V3.INSTANCE == null) {
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add (SingletonMonoBehaviour<NetworkManager_V3>.Instance.createCallBackThread (ResetStatusPanel));
		}
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet ();


	}

	public void OnClickCompletion ()
	{
		/// ここからタスク消化
		/// そのためのユーザデータの追加処理がいるので追加する

		if ((TutorialProcessController_V3.INSTANCE != null) && (TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_MS_COMPLETE)) {
			TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_MS_ANIME;
		}
		if ((TutorialProcessController_V3.INSTANCE != null) && (TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_CR_COMPLETE)) {
			TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_CR_ANIME;
		}

		SoundManager_V3.Instance.PlaySE (SoundManager_V3.Instance.Confirm_SE);

		//キャラクター招集時の開発物が残る処理
		check_task_temp.task_id_num = 1;
		check_task_temp.make_task_id_list (1);
		check_task_temp.task_id_list [0] = task_data.task_id;

		//チュートリアルで跳ばすば
		if (TutorialProcessController_V3.INSTANCE != null) {
			return;
		}

		SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.IntermediateConnect ();
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add (SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread (NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));

		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add (createDevelopCheckTaskThread (NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
		developManager.DevelopNetworkThread (true);

		// CloseStatusPanel is queued last, so the panel closes through Update after the requests.
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add (SingletonMonoBehaviour<NetworkManager_V3>.Instance.createCallBackThread (CloseStatusPanel));
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet ();
	}
	/// 救済追加
	/// 代わりに受け取るだけだった部分の開放処理が追加されているが、これは通信画面を被せるようにと壊すのに危ない処理になっているため
	/// 開発の終了を受け取る用のフラグを持っておき、次の破棄処理が来たら開放するようにする
	/// 流れとしては
	/// ◇開発スタート
	/// ◇コンボ画面作成
	/// ◇通信パネル作成
	/// ◇開発通信開始　＝　ここでパネルの開放が発生しない
	/// ◇終了コールバック　＝　ものぐさなので ● 開発終了コールバック ● にしておく　なので、この変数については別処理のフラグの受け取り口がいる
	/// ◇終了フラグが立ったら開放タイミングなのでアニメーション遷移開始
	/// ◇通信完了になり、通信パネルが消える
	/// ◇ポップアップ活性＆完了ボタン表記
	/// ◇演出終了で終了処理
	public void OnListTapCompletion ()
	{
		// Plays the completion animation and sets isAnimFinished, which stops Update's every-frame
		// popup closing for the completion state.
		playAnimeController.PlayAnimetion ();

		/// 開発終了ボタン入力を受け付けない
		/// DevelopmentSceneManager_V3.DevelopAnimPlayCompに使用
		isAnimFinished = true;

		//チュートリアルで跳ばすば
		if ((TutorialProcessController_V3.INSTANCE != null) && (TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_MS_COMPLETE)) {
			// The unit tutorial removes its fixed locally built task and advances the step.
			developManager.task_Data.Remove ("3000016901");
			TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_MS_ANIME;
		}

		/// キャラチュートリアルでここで突っ込みに入ってしまうのでチュートリアル用のすり替えを組み込む
		if ((TutorialProcessController_V3.INSTANCE != null) && (TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_CR_COMPLETE)) {
			// The character tutorial removes its fixed task, sends a tutorial process request with
			// 400, and sets the local tutorial process to the same value.
			developManager.task_Data.Remove ("4000018401");
			SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.IntermediateConnect ();
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add (SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread (NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));

			SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add (SingletonMonoBehaviour<NetworkManager_V3>.Instance.createTutorialProcessThread (NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, 400));
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet ();

			TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_CR_ANIME;
			GlobalDatas_V3.m_userdata.m_tutorialProcess = 400;
		}


		/// クリック時に取った音を流す
		SoundManager_V3.Instance.PlaySE (SoundManager_V3.Instance.Confirm_SE);


		//チュートリアルで跳ばすば
		if (TutorialProcessController_V3.INSTANCE != null) {
			//DevelopmentSceneManagerで終了処理
			developManager.ConnectCallBack ();
			DisappearFunc ();
			return;
		}



		//キャラクター招集時の開発物が残る処理
		check_task_temp.task_id_num = 1;
		check_task_temp.make_task_id_list (1);
		check_task_temp.task_id_list [0] = task_data.task_id;


		SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.IntermediateConnect ();
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add (SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread (NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));

		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add (createDevelopCheckTaskThread (NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
		developManager.DevelopNetworkThread (true);

		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add (SingletonMonoBehaviour<NetworkManager_V3>.Instance.createCallBackThread (OnFinishedDevelop));
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet ();
	}

	/// DevelopmentSceneMangerにフラグを立てる
	void OnFinishedDevelop ()
	{
		// Raised by the check-task callback and consumed by Update, which starts DelayConnect.
		isDevelopFinished = true;
	}

	/// 開発終了時のコールバック
	/// ガチャ、セールの再取得を行う
	void AfterDevelopFinishedDelegate ()
	{
		// Queues a ticket fetch, a master data fetch and the OnFinishedRefresh callback, in that
		// order, then starts the connection.
		SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.IntermediateConnect ();

		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add (SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread (NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));

		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add (SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetAllAceMasterWeaponThread (NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));

		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add (SingletonMonoBehaviour<NetworkManager_V3>.Instance.createCallBackThread (OnFinishedRefresh));

		/// チケット等の情報更新を受けた時にここに遷移する
		/// 通信確立フラグを叩く処理を一番最後へ
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet ();
	}

	void OnFinishedRefresh ()
	{
		// Consumed by Update, which opens the result popup outside the tutorial.
		isRefreshFinished = true;
	}

	//開発後のステータスウィンドウを生成
	void CreateAfterDevelopPopup ()
	{
		// Loads the gained item by selectUniqueID and instantiates the prefab for its type. Each
		// prefab needs a "CloseButton" child, whose click updates the manager's information with
		// 0. It then closes this panel's popups.
		afterPopupParent.gameObject.SetActive (true);
		ListIconData_V3 data = new ListIconData_V3 ();
		if (isLastTypeUnit) {
			data.IconAceUnitObject = AceMSObject.createObject (selectUniqueID);
			GameObject popup = Instantiate (afterPopupPrefab [0]);
			popup.transform.SetParent (afterPopupParent);
			popup.transform.localPosition = Vector3.zero;
			popup.transform.localScale = Vector3.one;
			ListAceUnitStatusPopup_V3 aceUnitStatusPopup = popup.GetComponent<ListAceUnitStatusPopup_V3> ();
			aceUnitStatusPopup.SetIconData (data);
			popup.transform.FindChild ("CloseButton").GetComponent<Button> ().onClick.AddListener (() => {
				developManager.UpdateInformation (0);
			});
			aceUnitStatusPopup.Appear (true);
		} else {
			data.IconAceCaraObject = AceCharaObject.createObject (selectUniqueID);
			GameObject popup = Instantiate (afterPopupPrefab [1]);
			popup.transform.SetParent (afterPopupParent);
			popup.transform.localPosition = Vector3.zero;
			popup.transform.localScale = Vector3.one;
			ListAceCharacterStatusPopup_V3 characterStatus = popup.GetComponent<ListAceCharacterStatusPopup_V3> ();
			characterStatus.SetIconData (data);
			popup.transform.FindChild ("CloseButton").GetComponent<Button> ().onClick.AddListener (() => {
				developManager.UpdateInformation (0);
			});
			characterStatus.Appear (true);
		}

		DisappearFunc ();
	}

	//=========================================================================================================================================================
	//ネットワークメソッド
	//=========================================================================================================================================================
	//ユニット開発通信
	public NetworkThreadObject createDevelopUnitAceThread (bool dummy = true)
	{
		// The first lambda fills the user and ticket IDs and returns the shared request. It also
		// copies each material's item ID, so ace_material_list must already have been built by the
		// OK handler. The success and error handlers do no further work.
		return new NetworkThreadObject (
			() =>
			{
				this.develop_unit_temp.user_id = LocalSaveData.getUserID ();
				this.develop_unit_temp.ticket_id = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID ();

				for (int i = 0; i < this.develop_unit_temp.ace_material_list.Length; i++) {
					this.develop_unit_temp.ace_material_list [i].appli_item_id = dev_data.material_appli_item_id_array [i];
				}

				//送ったデータをログで確認
				string str = string.Empty;

				str += "user_id=" + this.develop_unit_temp.user_id + "\n";
				str += "ticket_id=" + this.develop_unit_temp.ticket_id + "\n";

				str += "ace_create_cookbook_id=" + this.develop_unit_temp.ace_create_cookbook_id + "\n";
				str += "material_num=" + this.develop_unit_temp.material_num + "\n";

				for (int i = 0; i < this.develop_unit_temp.material_num; i++) {


					str += "ace_material_list[" + i + "].user_item_id=" + this.develop_unit_temp.ace_material_list [i].user_item_id + "\n";
					str += "ace_material_list[" + i + "].appli_item_id=" + this.develop_unit_temp.ace_material_list [i].appli_item_id + "\n";
				}
				str += "develop_after_unit_id=" + this.develop_unit_temp.develop_after_unit_id + "\n";

				str += "capital=" + this.develop_unit_temp.capital + "\n";
				Debug.Log (str);
				return this.develop_unit_temp;
			},
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall (
				(PrilaLio.GameConnect.GssProtocolBase r) =>
				{
					PrilaLio.GameConnectProt.v3_develop_unit_ace_R data = (PrilaLio.GameConnectProt.v3_develop_unit_ace_R)r;
				}),
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall (
				() =>
				{
				}), dummy);
	}

	//キャラクター開発通信
	public NetworkThreadObject createDevelopCharacterAceThread (bool dummy = true)
	{
		// Unlike the unit request, the whole character request is filled at send time from
		// dev_data: cookbook ID, materials with looked-up user item IDs and counts, target ID and
		// cost.
		return new NetworkThreadObject (
			() =>
			{
				this.develop_character_temp.user_id = LocalSaveData.getUserID ();
				this.develop_character_temp.ticket_id = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID ();

				//キャラ開発個別
				develop_character_temp.ace_create_cookbook_id = dev_data.ace_create_cookbook_id;


				develop_character_temp.material_num = dev_data.material_array_num;
				develop_character_temp.make_ace_material_list (develop_character_temp.material_num);

				for (int i = 0; i < develop_character_temp.material_num; i++) {
					develop_character_temp.ace_material_list [i].user_item_id = GlobalDatas_V3.m_userdata.searchAppliIDV3UserItemID (dev_data.material_appli_item_id_array [i]);
					develop_character_temp.ace_material_list [i].appli_item_id = dev_data.material_appli_item_id_array [i];
					develop_character_temp.ace_material_list [i].num = dev_data.use_material_num_array [i];
				}

				develop_character_temp.develop_after_character_id = dev_data.appli_item_id;

				develop_character_temp.capital = dev_data.capital;

				//送ったデータをログで確認
				string str = string.Empty;
				str += "user_id:" + this.develop_character_temp.user_id + "\n";
				str += "ticket_id:" + this.develop_character_temp.ticket_id + "\n";

				str += "ace_create_cookbook_id:" + develop_character_temp.ace_create_cookbook_id + "\n";
				str += "material_num:" + develop_character_temp.material_num + "\n";

				for (int i = 0; i < develop_character_temp.material_num; i++) {
					str += "ace_material_list[" + i + "].user_item_id:" + develop_character_temp.ace_material_list [i].user_item_id + "\n";
					str += "ace_material_list[" + i + "].appli_item_id:" + develop_character_temp.ace_material_list [i].appli_item_id + "\n";
					str += "ace_material_list[" + i + "].num:" + develop_character_temp.ace_material_list [i].num + "\n";
				}

				str += "develop_after_character_id:" + develop_character_temp.develop_after_character_id + "\n";

				str += "capital:" + develop_character_temp.capital + "\n";
				Debug.Log (str);
				return this.develop_character_temp;

			},
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall (
				(PrilaLio.GameConnect.GssProtocolBase r) =>
				{
					PrilaLio.GameConnectProt.v3_develop_character_ace_R data = (PrilaLio.GameConnectProt.v3_develop_character_ace_R)r;
				}),
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall (
				() =>
				{
				}), dummy);
	}

	//開発完了確認用
	public NetworkThreadObject createDevelopCheckTaskThread (bool dummy = true)
	{
		// Sends the shared check-task request whose task ID list was prepared by the completion
		// handlers; only user and ticket IDs are set here.
		return new NetworkThreadObject (
			() =>
			{
				check_task_temp.user_id = LocalSaveData.getUserID ();
				check_task_temp.ticket_id = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID ();
				return check_task_temp;
			},
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall (
				(PrilaLio.GameConnect.GssProtocolBase r) =>
				{
					PrilaLio.GameConnectProt.v3_check_task_R data = (PrilaLio.GameConnectProt.v3_check_task_R)r;
					
				}),
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall (
				() =>
				{
				}), dummy);
	}

	//時短チケット確認用
	public NetworkThreadObject createDevelopTimeShortcutThread (bool dummy = true)
	{
		// Sends the shared time-shortcut request whose item and task IDs were set by
		// OnClickTimeCrunch.
		return new NetworkThreadObject (
			() =>
			{
				time_shortcut_temp.user_id = LocalSaveData.getUserID ();
				time_shortcut_temp.ticket_id = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID ();
				return time_shortcut_temp;
			},
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall (
				(PrilaLio.GameConnect.GssProtocolBase r) =>
				{
					PrilaLio.GameConnectProt.v3_time_shortcut_R data = (PrilaLio.GameConnectProt.v3_time_shortcut_R)r;
					
				}),
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall (
				() =>
				{
				}), dummy);

	}

	//=========================================================================================================================================================

	//EndtimeをStringからint（TimeSpan）に変換
	public static int SetEndTime (string end_time)
	{
		//タイマー時間変換
		double time = 0;
		// Reads end_time as HHMMSS. For example, "012530" gives 3600 + 1500 + 30 = 5130. The
		// string needs at least six leading digits, or Substring or int.Parse throws.
		time += TimeSpan.FromHours (int.Parse (end_time.Substring (0, 2))).TotalSeconds;
		time += TimeSpan.FromMinutes (int.Parse (end_time.Substring (2, 2))).TotalSeconds;
		time += TimeSpan.FromSeconds (int.Parse (end_time.Substring (4, 2))).TotalSeconds;
		return (int)time;
	}

	//初期化
	private int SetTimeSecond (int timeSeconds)
	{
		// Returns its argument unchanged, so create_time_sec is displayed as is.
		return timeSeconds;
	}

	public void UpdateInformation ()
	{
		// Switches the information panel to its develop-status confirmation text.
		information.SetText (information.DevelopScene_Status_Confirm);
	}

	/// 開発が完了しているか未完了かを調べる
	/// のでそようのデータ送信が必須なので送っている
	/// 2秒後に送る
	IEnumerator CreateDelayConnect ()
	{
		// Waits two seconds, then queues a ticket fetch and the manager's threads and starts the
		// connection.
		yield return new WaitForSeconds (2f);

		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add (SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread (NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
		DelayNetworkThread (NetworkSetting.IS_DUMMY_CONNECT_DEVELOP);

		/// チケット等の情報更新を受けた時にここに遷移する
		/// 通信確立フラグを叩く処理を一番最後へ
		developManager.DevelopNetworkThread (true);
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet ();
	}

	//開発完了確認用（完了後にパネルを更新）
	public NetworkThreadObject DelayNetworkThread (bool dummy = true)
	{
		// Same request as the check-task builder, but its success handler raises waitFlg so that
		// Update rebuilds the task view from the manager's data.
		return new NetworkThreadObject (
			() =>
			{
				check_task_temp.user_id = LocalSaveData.getUserID ();
				check_task_temp.ticket_id = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID ();
				return check_task_temp;
			},
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall (
				(PrilaLio.GameConnect.GssProtocolBase r) =>
				{
					PrilaLio.GameConnectProt.v3_check_task_R data = (PrilaLio.GameConnectProt.v3_check_task_R)r;
					waitFlg = true;
				}),
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall (
				() =>
				{
				}), dummy);

	}

	//チケットパネルの機能
	public void CreateSkipChicketErrorDialog ()
	{
		// Red popup telling the user they hold no time-shortcut ticket.
		GameObject popup = Instantiate (textPopup);
		popup.transform.SetParent (popupPanel);
		popup.transform.localScale = Vector3.one;
		popup.GetComponent<RedTextPopup_V3> ().Init ("時短チケットを所持していません。");
	}

	public void TutorialFuncEndtimeZero ()
	{
		// Only raises a flag; Update zeroes the task's end time on the next frame.
		tutorialWaitZero = true;
	}

	//ポップアップが開いてる状態で終了した場合のバグ対応
	//途中で終わった場合はポップアップを全て閉じる
	private void DisappearFunc ()
	{
		// Closes the ArousalStatusPopup_V3 on this same GameObject, then cancels each
		// CommonPopup_V3 child of popupPanel. Children without that component are skipped.
		GetComponent<ArousalStatusPopup_V3> ().Close (false);
		if (popupPanel.transform.childCount > 0) {
			foreach (Transform child in popupPanel) {
				CommonPopup_V3 test = child.gameObject.GetComponent<CommonPopup_V3> ();
				if (test != null) {
					test.CancelButton ();
				}
			}
		}
	}

	/// <summary>
	/// Returns false for null data. Otherwise it is true only if each material's required count is
	/// no more than the count held. For example, needing 3 while holding 2 gives false, and zero
	/// materials give true.
	/// </summary>
	public static bool HasDevelopMaterialItem (PrilaLio.GameConnectProt.v3_create_data _dev_data)
	{
		if (_dev_data == null) {
			Debug.LogWarning ("_dev_data is null");
			return false;
		}

		bool ret = true;
		string itemAppliId = string.Empty;
		int num = 0;
		for (int i = 0; i < _dev_data.material_array_num; i++) {
			itemAppliId = _dev_data.material_appli_item_id_array [i];
			num = _dev_data.use_material_num_array [i];

			int hasNum = GlobalDatas_V3.m_userdata.searchAppliIDV3ItemSaveData (itemAppliId);
			// Each material is ANDed in, so one shortfall makes the result false even though the
			// loop continues.
			ret &= !(num > hasNum);
		}
		return ret;
	}
}
