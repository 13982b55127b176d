/*
 * A leader-pilot slot icon on the force edit screen: it fills a popup list with the user's ace
 * characters and stores the chosen item ID in the slot. CreateIconList adds a "remove" entry at
 * the top of the list, keeps that entry's gray panel and fills the scroll view. SetIconInfo
 * refreshes the same popup, and it only updates the gray panel once CreateIconList has created it.
 * Both lists send presses to OnPushIconDelegate, which calls SetIconItemID and closes the popup.
 * SetIconItemID keeps three things in step: the aceCharData keys on the scene manager, the icon's
 * texture and level label, and CharNumber of the force entry at force_offset/force_index.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using static PrilaLio.GameConnectProt;

public class EditAceCharIcon_V3 : EditPopupIcon_V3 {
	//自分の画像も変わるので
	[SerializeField]
	private LevelImage_V3 levelText;

	//理由は分かりませんが、プレハブ生成時にInspectorからScrollViewを設定できない可能性があるので
	private GameObject listPopup;
	/// <summary>
	/// Looked up by name in Start and again inside SetIconItemID and RemoveIconItemID, so those two
	/// work even if they run before Start.
	/// </summary>
	private EditSceneManager_V3 sceneManager;

	/// <summary>
	/// Gray panel on the instantiated remove entry. It stays null until CreateIconList runs. It is
	/// shown while itemID is "0", and in that case the remove entry gets no press handler here.
	/// </summary>
	private GameObject listRemoveGrayObj;
		
	// Use this for initialization
	void Start () {
		sceneManager = GameObject.Find("EditSceneManager_V3").GetComponent<EditSceneManager_V3>();
		// Default popup path. Each call to SetIconInfo or CreateIconList replaces it with the
		// popup object that was passed in.
		listPopup = GameObject.Find("Canvas").transform.FindChild("ListPopupPanel/UnitListScrollView").gameObject;
	}

	/// <summary>
	/// 子キャラクターのアイコリストを作成
	/// </summary>
	/// <param name="listPopupObj">List popup object.</param>
	public override void SetIconInfo(GameObject listPopupObj) {
		listPopup = listPopupObj;
		Transform content = listPopupObj.transform.FindChild("Scroll View/Viewport/Content");

		// Null when CreateIconList has not run yet, so the gray-panel refresh is skipped.
		if(listRemoveGrayObj!=null) {
			if(itemID=="0") {
				listRemoveGrayObj.SetActive(true);
			} else {
				listRemoveGrayObj.SetActive(false);
				// The list may have been built while the slot was empty, with no handler on it.
				listRemoveGrayObj.transform.parent.GetComponent<EditIcon_V3>().getItemID = OnPushIconDelegate;
			}
		}

		// Unlike CreateIconList, this call passes false as the last argument to setScrollView.
		listPopupObj.GetComponent<EditListScroll_V3>().setScrollView(GlobalDatas_V3.m_userdata.m_aceChars,
		                                                             new EditIcon_V3.GetItemID(OnPushIconDelegate),
		                                                             itemID,
		                                                             false);

		// The grid is switched on so the entries get laid out, and DelaySet switches it off again
		// after 0.1 s.
		content.GetComponent<GridLayoutGroup>().enabled = true;

		// activeInHierarchy is also false when a parent is inactive, but SetActive(true) only sets
		// the child's own flag.
		foreach(Transform child in content) {
			//一部の機体が、非表示になってしまうので表示
			if(!child.gameObject.activeInHierarchy) child.gameObject.SetActive(true);
		}

		StartCoroutine(DelaySet(content));
	}

	private IEnumerator DelaySet(Transform contentTF) {

		// WaitForSeconds uses scaled time, so the wait does not finish while Time.timeScale is 0.
		yield return new WaitForSeconds(0.1f);

		// Content's parent is Viewport and Viewport's parent is the Scroll View, so the scrollbar
		// is looked up as a child of the Scroll View.
		contentTF.parent.parent.FindChild("Scrollbar Vertical").GetComponent<Scrollbar>().value = 1;
		// Freezing the grid after the wait keeps the entries where the layout put them.
		contentTF.GetComponent<GridLayoutGroup>().enabled = false;

		// Set last, only after the scrollbar has been reset and the layout frozen.
		contentTF.GetComponent<EditIconController>().isMakeFinished = true;

	}

	/// <summary>
	/// 子キャラクターのアイコリストに、削除リストとプレイヤーのアイコを作成
	/// </summary>
	/// <param name="listPopupObj">List popup object.</param>
	public override void CreateIconList(GameObject listPopupObj) {
		//チュートリアル時の強制進行
		if(TutorialProcessController_V3.INSTANCE != null) {
			// The tutorial only advances from the select step. Any other tutorial step is left
			// unchanged.
			if(TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.EDIT_ACE_SELECT_CHAR) {
				TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.EDIT_ACE_DECISION_CHAR;
			}
		}


		listPopup = listPopupObj;
		Transform content = listPopupObj.transform.FindChild("Scroll View/Viewport/Content");
		//解除アイコン作成用
		if( listRemoveIconObj != null ) {
			// Created without a parent and then attached to content. Assigning transform.parent
			// keeps the world transform, so localScale is reset to one afterwards.
			GameObject removeIconObject = Instantiate(listRemoveIconObj);
			EditIcon_V3 editIcon = removeIconObject.GetComponent<EditIcon_V3>();
			removeIconObject.transform.parent = content;
			removeIconObject.transform.localScale = Vector3.one;

			//削除ボタンプレハブを親スクロールビューの最初において、かぶせてるグレーのパネルを参照
			listRemoveGrayObj = removeIconObject.transform.FindChild("GrayPanel").gameObject;
			// When the slot is empty ("0") the gray panel is shown and no handler is assigned to
			// the remove entry.
			if(itemID=="0") {
				removeIconObject.transform.FindChild("GrayPanel").gameObject.SetActive(true);
			} else {
				removeIconObject.transform.FindChild("GrayPanel").gameObject.SetActive(false);
				editIcon.getItemID = OnPushIconDelegate;
			}
		}

		listPopupObj.GetComponent<EditListScroll_V3>().setScrollView(GlobalDatas_V3.m_userdata.m_aceChars,
		                                                             new EditIcon_V3.GetItemID(OnPushIconDelegate),
		                                                             itemID, 
		                                                             true);
	}
	
	/// <summary>
	/// アイコンボタンが押された時にアイコンを渡す
	/// </summary>
	/// <param name="iconID">Icon I.</param>
	public void OnPushIconDelegate(string iconID="0") {
		// The slot is updated before the popup closes. When no ID is passed, the default "0"
		// clears the slot in SetIconItemID.
		SetIconItemID(iconID);
		//リストを閉じる
		listPopup.GetComponent<EditPopupList_V3>().Disappear();
	}

	protected override void openStatusPopup() {
		// Builds the status data for the current itemID. The popup is instantiated under
		// StatusPopupPanel, which is activated first.
		MachineParameter_V3 mp = MachineParameter_V3.createObject(force_index, force_offset);
		
		ListIconData_V3 icon = new ListIconData_V3();
		icon.IconAceCaraObject = AceCharaObject.createObject(itemID);
        icon.kind = ListIconData_V3.Kind.AceCharacter;
		
		GameObject StatusPopupPanel =
			(GameObject.Find("Canvas").transform.FindChild("StatusPopupPanel")).gameObject;
		StatusPopupPanel.SetActive(true);
		
		GameObject popup_Im = Instantiate(statusPopupObj);
		// SetParent keeps the world position by default, and the scale is then reset to one.
		popup_Im.transform.SetParent(StatusPopupPanel.transform);
		popup_Im.transform.localScale = new Vector3(1.0f,1.0f,1.0f);

		popup_Im.GetComponent<ListAceCharacterStatusPopup_V3>().SetIconData(icon);
		popup_Im.GetComponent<ListAceCharacterStatusPopup_V3>().Appear(true);
	}

	/// <summary>
	/// アイコンの更新
	/// </summary>
	/// <param name="iconID">Icon I.</param>
	public override void SetIconItemID(string iconID="0") {
		sceneManager = GameObject.Find("EditSceneManager_V3").GetComponent<EditSceneManager_V3>();

		//編集管理データの解除
		if(itemID!=string.Empty && itemID!="0") {
			// The previous ID is released before the new one is registered. Reselecting the same
			// ID therefore removes it and adds it back.
			sceneManager.aceCharData.Remove(itemID);
		}
		
		// "", "0" and null all count as an empty slot: the placeholder texture is shown and the
		// level label is hidden.
		if(iconID == string.Empty || iconID == "0" || iconID==null) {
			targetImage.texture = akiSprite;
			levelText.gameObject.SetActive(false);
		} else {
			//編集管理データのセットアップ
			if( sceneManager!=null && !sceneManager.aceCharData.ContainsKey(iconID) ) {
				sceneManager.aceCharData.Add(iconID, null);
			}

			// If no save data matches the ID, the texture and level label keep their earlier
			// values, but itemID and CharNumber are still updated.
			if(GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData(iconID)!=null) {
				// For example, a save entry with id 123 gives TEXTURE_PATH +
				// "tip/chara/ct_123.png".
				string targetName = GameResourcesRoot.TEXTURE_PATH + "tip/chara/ct_" +
					GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData(iconID).id + ".png";
				targetImage.texture = IResTextureManager.getTexture(targetName);
				levelText.gameObject.SetActive(true);
				levelText.text = GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData(iconID).level.ToString();
			}
		}
		
		// Assigned only after the removal above, which needs the previous value.
		itemID = iconID;
		
		//部隊編成オブジェクトに占のItemIDを保持しておく
		GlobalDatas_V3.m_userdata.m_force[force_offset][force_index].CharNumber = itemID;
		
		// Runs after m_force has been written, so a check that reads the force data sees the new
		// ID.
		groupCom.CheckGroupError();
	}

	/// <summary>
	/// アイコンの解除
	/// </summary>
	public override void RemoveIconItemID() {
		sceneManager = GameObject.Find("EditSceneManager_V3").GetComponent<EditSceneManager_V3>();

		// No "0" guard here: Remove is called with whatever itemID holds. Unlike SetIconItemID,
		// this method does not call CheckGroupError.
		sceneManager.aceCharData.Remove(itemID);
		targetImage.texture = akiSprite;
		levelText.gameObject.SetActive(false);

		itemID = "0";

		//部隊編成オブジェクトに占のItemIDを保持しておく
		GlobalDatas_V3.m_userdata.m_force[force_offset][force_index].CharNumber = itemID;
	}
}
