/*
 * A leader-unit slot icon, built the same way as the leader-pilot icon but backed by the user's
 * ace units. CreateIconList instantiates the "remove" entry, keeps its gray panel and fills the
 * scroll view from m_aceUnits. SetIconInfo refreshes that popup and reuses the stored gray panel.
 * Presses go to OnPushIconDelegate, which calls SetIconItemID and closes the popup. SetIconItemID
 * moves the ID between keys of aceUnitData, sets the unit texture and level, writes UnitNumber of
 * the force entry and then re-runs the group check.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using static PrilaLio.GameConnectProt;

public class EditAceUnitIcon_V3 : EditPopupIcon_V3 {



	//自分の画像も変わるので
	[SerializeField]
	private LevelImage_V3 levelText;

	//理由は分かりませんが、プレハブ生成時にInspectorからScrollViewを設定できない可能性があるので
	private GameObject listPopup;
	/// <summary>
	/// Fetched again by name at the start of SetIconItemID and RemoveIconItemID, so neither method
	/// depends on Start having run.
	/// </summary>
	private EditSceneManager_V3 sceneManager;

	/// <summary>
	/// Stays null until CreateIconList creates the remove entry. SetIconInfo skips its refresh
	/// while it is null.
	/// </summary>
	private GameObject listRemoveGrayObj;

	// Use this for initialization
	void Start () {
		sceneManager = GameObject.Find("EditSceneManager_V3").GetComponent<EditSceneManager_V3>();
		listPopup = GameObject.Find("Canvas").transform.FindChild("ListPopupPanel/UnitListScrollView").gameObject;
	}

	/// <summary>
	/// 隊長機のアイコリストを作成
	/// </summary>
	/// <param name="listPopupObj">List popup object.</param>
	public override void SetIconInfo(GameObject listPopupObj) {
		listPopup = listPopupObj;
		Transform content = listPopupObj.transform.FindChild("Scroll View/Viewport/Content");

		// The gray panel is shown for an empty slot ("0"). Otherwise it is hidden and a press
		// handler is attached to the remove entry that owns the panel.
		if(listRemoveGrayObj!=null) {
			if(itemID=="0") {
				listRemoveGrayObj.SetActive(true);
			} else {
				listRemoveGrayObj.SetActive(false);
				// The list may have been built while the slot was empty, with no handler on it.
				listRemoveGrayObj.transform.parent.GetComponent<EditIcon_V3>().getItemID = OnPushIconDelegate;
			}
		}

		// No current itemID is passed to setScrollView here, and the last argument is false.
		// CreateIconList passes true.
		listPopupObj.GetComponent<EditListScroll_V3>().setScrollView(GlobalDatas_V3.m_userdata.m_aceUnits,
		                                                             new EditIcon_V3.GetItemID(OnPushIconDelegate),
		                                                             false);

		// The layout runs while the entries are built and is switched off in DelaySet.
		content.GetComponent<GridLayoutGroup>().enabled = true;

		foreach(Transform child in content) {
			//一部の機体が、非表示になってしまうので表示
			if(!child.gameObject.activeInHierarchy) child.gameObject.SetActive(true);
		}

		// The wait in DelaySet uses scaled time.
		StartCoroutine(DelaySet(content));
	}

	private IEnumerator DelaySet(Transform contentTF) {

		yield return new WaitForSeconds(0.1f);

		// Goes from Content up two levels to the Scroll View to reach its vertical scrollbar, then
		// sets its value to 1.
		contentTF.parent.parent.FindChild("Scrollbar Vertical").GetComponent<Scrollbar>().value = 1;
		contentTF.GetComponent<GridLayoutGroup>().enabled = false;

		// The finished flag is raised only after the layout is frozen.
		contentTF.GetComponent<EditIconController>().isMakeFinished = true;

	}

	/// <summary>
	/// 隊長機のアイコリストに、削除リストとプレイヤーのアイコを作成
	/// </summary>
	/// <param name="listPopupObj">List popup object.</param>
	public override void CreateIconList(GameObject listPopupObj) {
		//チュートリアル時の強制進行
		if(TutorialProcessController_V3.INSTANCE != null) {
			// Moves the tutorial from the select step to the decision step. Other tutorial steps
			// are left unchanged.
			if(TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.EDIT_ACE_SELECT_UNIT) {
				TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.EDIT_ACE_DECISION_UNIT;
			}
		}

		listPopup = listPopupObj;
		Transform content = listPopupObj.transform.FindChild("Scroll View/Viewport/Content");
		//解除アイコン作成用
		if( listRemoveIconObj != null ) {
			GameObject removeIconObject = Instantiate(listRemoveIconObj);
			EditIcon_V3 editIcon = removeIconObject.GetComponent<EditIcon_V3>();
			// Setting transform.parent keeps the world transform, so the scale is reset to one.
			removeIconObject.transform.parent = content;
			removeIconObject.transform.localScale = Vector3.one;

			//削除ボタンプレハブを親スクロールビューの最初において、かぶせてるグレーのパネルを参照
			listRemoveGrayObj = removeIconObject.transform.FindChild("GrayPanel").gameObject;
			// An empty slot gets the gray panel and no handler on the remove entry.
			if(itemID=="0") {
				removeIconObject.transform.FindChild("GrayPanel").gameObject.SetActive(true);
			} else {
				removeIconObject.transform.FindChild("GrayPanel").gameObject.SetActive(false);
				editIcon.getItemID = OnPushIconDelegate;
			}
		}

		listPopupObj.GetComponent<EditListScroll_V3>().setScrollView(GlobalDatas_V3.m_userdata.m_aceUnits,
		                                                             new EditIcon_V3.GetItemID(OnPushIconDelegate),
		                                                             true);
	}
	
	/// <summary>
	/// アイコンボタンが押された時にアイコンを渡す
	/// </summary>
	/// <param name="iconID">Icon I.</param>
	public void OnPushIconDelegate(string iconID="0") {
		// Without an argument iconID is "0", which clears the slot.
		SetIconItemID(iconID);

		//リストを閉じる
		listPopup.GetComponent<EditPopupList_V3>().Disappear();
	}

	/// <summary>
	/// ステータスポップアップダイアログを開く
	/// </summary>
	protected override void openStatusPopup() {
		// The popup gets an AceMSObject built from itemID and is placed under StatusPopupPanel,
		// which is activated first.
		MachineParameter_V3 mp = MachineParameter_V3.createObject(force_index, force_offset);
		
		ListIconData_V3 icon = new ListIconData_V3();
		icon.IconAceUnitObject = AceMSObject.createObject(itemID);
        icon.kind = ListIconData_V3.Kind.AceUnit;
		
		GameObject StatusPopupPanel =
			GameObject.Find("Canvas").transform.FindChild("StatusPopupPanel").gameObject;
		StatusPopupPanel.SetActive(true);
		GameObject popup_Im = Instantiate(statusPopupObj);
		popup_Im.transform.SetParent(StatusPopupPanel.transform);
		popup_Im.transform.localScale = new Vector3(1.0f,1.0f,1.0f);

		popup_Im.GetComponent<ListAceUnitStatusPopup_V3>().SetIconData(icon);
		popup_Im.GetComponent<ListAceUnitStatusPopup_V3>().Appear(true);
	}

	/// <summary>
	/// アイコンの更新
	/// </summary>
	/// <param name="iconID">Icon I.</param>
	public override void SetIconItemID(string iconID="0") {
		sceneManager = GameObject.Find("EditSceneManager_V3").GetComponent<EditSceneManager_V3>();

		//編集管理データの解除 Unitなので解除するデータがない場合（=>キャンセル処理）は何もしない
		if(itemID!=string.Empty && itemID!="0") {
			// Releases the previous ID before the new one is registered.
			sceneManager.aceUnitData.Remove(itemID);
		}

		// "", "0" or null reset the icon to the placeholder and hide the level.
		if(iconID == string.Empty || iconID == "0" || iconID==null) {
			targetImage.texture = akiSprite;
			levelText.gameObject.SetActive(false);
		} else {
			//編集管理データのセットアップ
			if( !sceneManager.aceUnitData.ContainsKey(iconID) ) {
				sceneManager.aceUnitData.Add(iconID, null);
			}

			// When no save data matches, the image and level keep their old values, while itemID
			// and UnitNumber still change.
			if(GlobalDatas_V3.m_userdata.searchItemIDAceUnitSaveData(iconID)!=null) {
				// For example, id 45 gives TEXTURE_PATH + "tip/unit/mst_45.png".
				string targetName = GameResourcesRoot.TEXTURE_PATH + "tip/unit/mst_" +
					GlobalDatas_V3.m_userdata.searchItemIDAceUnitSaveData(iconID).id + ".png";
				targetImage.texture = IResTextureManager.getTexture(targetName);
				levelText.gameObject.SetActive(true);
				levelText.text = GlobalDatas_V3.m_userdata.searchItemIDAceUnitSaveData(iconID).level.ToString();
			}
		}

		// Assigned after the removal above, which needs the old ID.
		itemID = iconID;

		//部隊編成オブジェクトに占のItemIDを保持しておく
		GlobalDatas_V3.m_userdata.m_force[force_offset][force_index].UnitNumber = itemID;

		// Runs after UnitNumber is written, so the check reads the updated force entry.
		groupCom.CheckGroupError();
	}

	/// <summary>
	/// アイコンの解除
	/// </summary>
	public override void RemoveIconItemID() {
		sceneManager = GameObject.Find("EditSceneManager_V3").GetComponent<EditSceneManager_V3>();

		// Removes whatever itemID holds and does not call CheckGroupError.
		sceneManager.aceUnitData.Remove(itemID);
		targetImage.texture = akiSprite;
		levelText.gameObject.SetActive(false);

		itemID = "0";

		//部隊編成オブジェクトに占のItemIDを保持しておく
		GlobalDatas_V3.m_userdata.m_force[force_offset][force_index].UnitNumber = itemID;
	}
}
