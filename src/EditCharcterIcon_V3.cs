/*
 * Manages one character slot of a force entry: it fills the shared list popup with the user's
 * characters, then writes the choice to the slot's CharNumber in
 * GlobalDatas_V3.m_userdata.m_force[force_offset][force_index] and records it in the scene
 * manager's charData. CreateIconList builds the list and a removal icon the first time.
 * SetIconInfo refreshes an existing list, lays it out again and, through DelaySet, hands it to
 * EditIconController for culling. Tapping a list icon or the removal icon runs OnPushIconDelegate,
 * which applies the ID through SetIconItemID and closes the popup. The ID "0" marks an empty slot
 * throughout.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using CharaList = DataBaseChara;

public class EditCharcterIcon_V3 : EditPopupIcon_V3
{
	[SerializeField]
	private LevelImage_V3 levelText;
	[SerializeField]
	private Image Voice;
	/// <summary>
	/// Popup that OnPushIconDelegate closes; Start sets a default found by path, and each list call
	/// replaces it with the object passed in.
	/// </summary>
	GameObject listPopup;
	private EditSceneManager_V3 sceneManager;

	/// <summary>
	/// Chooses which captain cost counts as freed when the list opens: getSubCost when set, getCost
	/// otherwise.
	/// </summary>
	[SerializeField]
	private bool subFlag;

	/// <summary>
	/// GrayPanel child of the removal icon in the list; its parent carries the EditIcon_V3 that
	/// receives the removal tap.
	/// </summary>
	private GameObject listRemoveGrayObj;

	// Use this for initialization
	void Start()
	{
		sceneManager = GameObject.Find("EditSceneManager_V3").GetComponent<EditSceneManager_V3>();
		listPopup = GameObject.Find("Canvas").transform.FindChild("ListPopupPanel/UnitListScrollView").gameObject;
	}
	
	// リスト設定系
	public override void SetIconInfo(GameObject listPopupObj)
	{
		listPopup = listPopupObj;
		
		Transform contentTF = listPopupObj.transform.FindChild("Scroll View/Viewport/Content");
		
		// 削除アイコンは重ねたままにする
		listRemoveGrayObj = contentTF.FindChild("EdiitRemoveIcon(Clone)/GrayPanel").gameObject;
		if(listRemoveGrayObj != null){
			listRemoveGrayObj.SetActive(false);
			listRemoveGrayObj.transform.parent.GetComponent<EditIcon_V3>().itemID = "0";
			listRemoveGrayObj.transform.parent.GetComponent<EditIcon_V3>().getItemID = OnPushIconDelegate;
			Debug.Log("照りゲートセットObjName:" + name);
		}

		string ships = GlobalDatas_V3.m_userdata.m_force [force_offset][force_index].UnitNumber;

		var captain = CharaObject.createObject (GlobalDatas_V3.m_userdata.m_force [force_offset][force_index].CharNumber);
		
		// Cost budget given to the list: free cost plus what the current captain already uses, so
		// a swap is judged as if that captain were gone. Example: max 100, total 80, captain cost
		// 15 gives 35.
		var cost = groupCom.m_MaxCost - groupCom.m_TotalCost + (subFlag? captain.getSubCost():captain.getCost());

		// The last argument is false here, where the list already exists, and true in
		// CreateIconList, where it is built.
		listPopupObj.GetComponent<EditListScroll_V3>().setScrollView(GlobalDatas.m_userdata.m_chars,
		                                                           OnPushIconDelegate,
		                                                           itemID,
		                                                           wake,
		                                                           ships,
		                                                           cost, 
		                                                           force_offset, 
		                                                           force_index, 
		                                                           subFlag,
		                                                           false);

		// Layout groups skip inactive children, so the grid is switched on and every icon hidden
		// by EditIconController's culling is reactivated before the new layout pass.
		contentTF.GetComponent<GridLayoutGroup>().enabled = true;
		
		foreach (Transform child in contentTF){
			if(!child.gameObject.activeInHierarchy){
				child.gameObject.SetActive (true);
			}
		}

		StartCoroutine(DelaySet(contentTF));
	}
	
	/// <summary>
	/// Waits 0.1 s for the layout pass, moves the scrollbar to value 1 and freezes the grid so
	/// icons keep their positions. It then sets isMakeFinished so EditIconController re-collects
	/// the children and resumes culling on its next Update.
	/// </summary>
	IEnumerator DelaySet(Transform contentTF)
	{
		yield return new WaitForSeconds(0.1f);
		contentTF.parent.parent.FindChild("Scrollbar Vertical").GetComponent<Scrollbar>().value = 1;
		contentTF.GetComponent<GridLayoutGroup>().enabled = false;
		// ディレイ実行処理終了
		contentTF.GetComponent<EditIconController>().isMakeFinished = true;
	}
	
	// リスト生成系
	public override void CreateIconList(GameObject listPopupObj)
	{
		// Advances the tutorial only from the character-select step to the decision step; other
		// steps are left unchanged.
		if (TutorialProcessController_V3.INSTANCE != null) {
			if (TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.EDIT_TEAM_SELECT_CHAR) {
				TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.EDIT_TEAM_DECISION_CHAR;
			}
		}
		listPopup = listPopupObj;
		
		// カードリストを所持
		Transform contentTF = listPopupObj.transform.FindChild("Scroll View/Viewport/Content");
		
		// 削除アイコン生成
		if(listRemoveIconObj != null){
			GameObject listRemoveIconObjInstance = Instantiate(listRemoveIconObj);
			EditIcon_V3 editIcon = listRemoveIconObjInstance.GetComponent<EditIcon_V3>();
			listRemoveIconObjInstance.transform.parent = contentTF;
			listRemoveIconObjInstance.transform.localScale = Vector3.one;

			// 削除アイコンは重ねたままにする
			listRemoveGrayObj = listRemoveIconObjInstance.transform.FindChild("GrayPanel").gameObject;
			// An empty slot shows the removal icon greyed out and gives it no handler; a filled
			// slot leaves it active and wired to OnPushIconDelegate.
			if(itemID == "0"){
				listRemoveIconObjInstance.transform.FindChild("GrayPanel").gameObject.SetActive(true);
			}else{
				listRemoveIconObjInstance.transform.FindChild("GrayPanel").gameObject.SetActive(false);
				editIcon.getItemID = OnPushIconDelegate;
			}			
		}

		// カードリスト生成
		string ships = GlobalDatas_V3.m_userdata.m_force [force_offset][force_index].UnitNumber;

		var captain = CharaObject.createObject (GlobalDatas_V3.m_userdata.m_force [force_offset][force_index].CharNumber);

		var cost = groupCom.m_MaxCost - groupCom.m_TotalCost + (subFlag? captain.getSubCost():captain.getCost());

		listPopupObj.GetComponent<EditListScroll_V3>().setScrollView(GlobalDatas.m_userdata.m_chars,
		                                                           OnPushIconDelegate,
		                                                           itemID,
		                                                           wake,
		                                                           ships,
		                                                           cost, 
		                                                           force_offset, 
		                                                           force_index, 
		                                                           subFlag,
		                                                           true);
	}
	
	/// <summary>
	/// The default "0" lets the removal icon empty the slot through the same path as picking a
	/// character.
	/// </summary>
	public void OnPushIconDelegate(string iconID = "0")
	{
		SetIconItemID(iconID);
		
		listPopup.GetComponent<EditPopupList_V3>().Disappear ();
	}
	
	
	protected override void openStatusPopup()
	{
		ListIconData_V3 iconData = new ListIconData_V3();
		iconData.IconCaraData = GlobalDatas.m_userdata.searchItemIDCharaSaveData(itemID);
		iconData.kind = ListIconData_V3.Kind.Character;
		
		var statusPopupPanel = GameObject.Find("Canvas").transform.FindChild("StatusPopupPanel").gameObject;
		statusPopupPanel.SetActive(true);
		
		var statusPopup = Instantiate(statusPopupObj);
		
		statusPopup.transform.SetParent(statusPopupPanel.transform);
		
		statusPopup.transform.localScale = new Vector3(1f, 1f, 1f);
		
		// Builds the machine parameters for this force entry and applies group member abilities
		// before handing them to the status panel.
		var machineData = MachineParameter_V3.createObject (force_index,force_offset);
		machineData.UpdateSubSkillForGroupMemberAbility (groupCom.GetGroupParams());
		
		var panel = statusPopup.GetComponent<ListCharacterStatusPopup_V3>();
		panel.MachineV3 = machineData;
		
		panel.SetIconData(iconData);
		panel.Appear(true);
	}
	
	// アイコンに関する情報設定
	public override void SetIconItemID(string iconID = "0")
	{
		// Fetched again on every call, so this method does not depend on Start having run.
		sceneManager = GameObject.Find("EditSceneManager_V3").GetComponent<EditSceneManager_V3>();
		// charData serves as the set of character IDs placed across slots: only keys matter,
		// values stay null. The old ID is released before the new one is claimed.
		if (itemID != string.Empty && itemID != "0") {
			sceneManager.charData.Remove(itemID);
		}
		
		// Empty string, "0" and null all mean an empty slot: placeholder texture, zero cost, level
		// hidden.
		if(iconID == string.Empty || iconID == "0" || iconID == null){
			targetImage.texture = akiSprite;
			itemCost = 0;
			levelText.gameObject.SetActive(false);
		}else{
			if(!sceneManager.charData.ContainsKey(iconID)){
				sceneManager.charData.Add(iconID,null);
			}
			string tempPath = GameResourcesRoot.TEXTURE_PATH + "tip/chara/ct_" + GlobalDatas.m_userdata.searchItemIDCharaSaveData(iconID).id + ".png";
			targetImage.texture = IResTextureManager.getTexture(tempPath);
			// The cost comes from the character master data, looked up by the saved character's
			// id, not from the save record itself.
			itemCost = CharaList.searchIDInfo(GlobalDatas.m_userdata.searchItemIDCharaSaveData(iconID).id).Cost;
			
			levelText.gameObject.SetActive(true);
			levelText.text = GlobalDatas.m_userdata.searchItemIDCharaSaveData(iconID).level.ToString();
		}

		itemID = iconID;
		
		// The force data is written first, so CheckGroupError's totals include the new choice.
		GlobalDatas_V3.m_userdata.m_force [force_offset][force_index].CharNumber = itemID;
		// 所持コスト計算,エラー処理
		groupCom.CheckGroupError();
	}

	
	// アイコン削除
	public override void RemoveIconItemID()
	{
		// Clears the slot like SetIconItemID("0") but without calling CheckGroupError.
		sceneManager = GameObject.Find("EditSceneManager_V3").GetComponent<EditSceneManager_V3>();
		sceneManager.charData.Remove(itemID);
		targetImage.texture = akiSprite;
		itemCost = 0;
		levelText.gameObject.SetActive(false);
		itemID = "0";
		GlobalDatas_V3.m_userdata.m_force [force_offset][force_index].CharNumber = itemID;
	}
	
	public void SetVoiceActive(bool active)
	{
		Voice.gameObject.SetActive(active);
	}
}
