/*
 * Manages the ship slot of a force entry: it lists the user's ships in the shared popup, writes
 * the choice to UnitNumber of GlobalDatas_V3.m_userdata.m_force[force_offset][force_index] and
 * tracks placed IDs in the scene manager's motherShipData. CreateIconList builds the list with a
 * removal icon, SetIconInfo refreshes it, and DelaySet hands the laid-out content to
 * EditIconController. A pick runs OnPushIconDelegate, which applies the ID, resets the scene
 * manager's voice number and closes the popup. Emptying the ship also empties the sibling Captain
 * slot, and checkFlag makes the group check run again in LateUpdate.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class EditMotherShipIcon_V3 : EditPopupIcon_V3
{
	[SerializeField]
	private LevelImage_V3 levelText;
	GameObject listPopup;
	private EditSceneManager_V3 sceneManager;

	/// <summary>
	/// Set only by CreateIconList, so until a list has been built on this instance SetIconInfo
	/// leaves the removal icon alone.
	/// </summary>
	private GameObject listRemoveGrayObj;

	/// <summary>
	/// Set by SetIconItemID; LateUpdate then reruns CheckGroupError once and clears it, so the
	/// check repeats after the frame's Update calls.
	/// </summary>
	private bool checkFlag=false;

	void LateUpdate()
	{
		if(checkFlag)
		{
			groupCom.CheckGroupError ();
			checkFlag = false;
		}
	}

	void Start()
	{
		sceneManager = GameObject.Find("EditSceneManager_V3").GetComponent<EditSceneManager_V3>();
		listPopup = GameObject.Find("Canvas").transform.FindChild("ListPopupPanel/UnitListScrollView").gameObject;
	}

	public override void SetIconInfo(GameObject listPopupObj)
	{
		listPopup = listPopupObj;
		Transform contentTF = listPopupObj.transform.FindChild("Scroll View/Viewport/Content");
		
		// 削除アイコンは重ねたままにする
		if(listRemoveGrayObj != null){
			// An empty slot greys the removal icon out; a filled slot makes it active.
			if(itemID == "0"){
				listRemoveGrayObj.SetActive(true);
			}
			else{
				listRemoveGrayObj.SetActive(false);
				// The list may have been built while the slot was empty, with no handler on it.
				listRemoveGrayObj.transform.parent.GetComponent<EditIcon_V3>().getItemID = OnPushIconDelegate;
			}
		}
		
		// Unlike the character and option slots, the ship list receives the group total cost
		// rather than a remaining budget.
		int totalCost = groupCom.m_TotalCost;
		
		listPopupObj.GetComponent<EditListScroll_V3>().setScrollView(GlobalDatas.m_userdata.m_ships,
		                                                           OnPushIconDelegate,
		                                                           totalCost,
		                                                           false);
		
		// Layout groups skip inactive children, so icons culled by EditIconController are
		// reactivated before the grid lays them out again.
		contentTF.GetComponent<GridLayoutGroup>().enabled = true;
		
		foreach (Transform child in contentTF){
			if(!child.gameObject.activeInHierarchy){
				child.gameObject.SetActive (true);
			}
		}

		StartCoroutine(DelaySet(contentTF));
	}
	
	/// <summary>
	/// After 0.1 s, resets the scrollbar to value 1, freezes the grid and flags EditIconController
	/// to re-collect and cull the icons.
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
		if (TutorialProcessController_V3.INSTANCE != null) {
			// Moves the tutorial from the ship-select step to the decision step only when it is at
			// that step.
			if (TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.EDIT_SHIP_SELECT_UNIT) {
				TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.EDIT_SHIP_DECISION_UNIT;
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
			// The removal icon is greyed with no handler when the slot is empty; otherwise it is
			// wired to OnPushIconDelegate so it can clear the slot.
			if(itemID == "0"){
				listRemoveIconObjInstance.transform.FindChild("GrayPanel").gameObject.SetActive(true);
			}else{
				listRemoveIconObjInstance.transform.FindChild("GrayPanel").gameObject.SetActive(false);
				editIcon.getItemID = OnPushIconDelegate;
			}			
		}
		
		// カードリスト生成
		int totalCost = groupCom.m_TotalCost;
		
		listPopupObj.GetComponent<EditListScroll_V3>().setScrollView(GlobalDatas.m_userdata.m_ships,
		                                                           OnPushIconDelegate,
		                                                           totalCost, 
		                                                           true);
	}
	
	/// <summary>
	/// The default "0" lets the removal icon clear the slot through the same path as picking a
	/// ship.
	/// </summary>
	public void OnPushIconDelegate(string iconID = "0")
	{
		SetIconItemID(iconID);
		sceneManager.ResetVoiceNum();
		listPopup.GetComponent<EditPopupList_V3>().Disappear ();
	}
	
	protected override void openStatusPopup()
	{
		var machineData = MachineParameter_V3.createObject (force_index,force_offset);
		
		ListIconData_V3 iconData = new ListIconData_V3();
		iconData.IconShipData = GlobalDatas.m_userdata.searchItemIDShipSaveData(itemID);
		iconData.kind = ListIconData_V3.Kind.Ship;
		
		var statusPopupPanel = GameObject.Find("Canvas").transform.FindChild("StatusPopupPanel").gameObject;
		statusPopupPanel.SetActive(true);
		
		var statusPopup = Instantiate(statusPopupObj);
		
		statusPopup.transform.SetParent(statusPopupPanel.transform);
		
		statusPopup.transform.localScale = new Vector3(1f, 1f, 1f);
		
		statusPopup.GetComponent<ListShipStatusPopup_V3>().SetIconData(iconData);
		statusPopup.GetComponent<ListShipStatusPopup_V3>().Appear(true);
	}
	
	// アイコンに関する情報設定
	public override void SetIconItemID(string iconID = "0")
	{
		// Fetched again on each call, so this does not depend on Start. The previous ship ID is
		// released from motherShipData before the new one is added.
		sceneManager = GameObject.Find("EditSceneManager_V3").GetComponent<EditSceneManager_V3>();
		if (itemID != string.Empty && itemID != "0") {
			sceneManager.motherShipData.Remove(itemID);
		}
		
		if(iconID == string.Empty || iconID == "0" || iconID == null){
			targetImage.texture = akiSprite;
			levelText.gameObject.SetActive(false);

			// 指揮官も消す
			var captainPopup = transform.parent.FindChild("Captain").GetComponent<EditCharcterIcon_V3> ();
			captainPopup.SetIconItemID ("0");
		}else{
			if(!sceneManager.motherShipData.ContainsKey(iconID)){
				sceneManager.motherShipData.Add(iconID,null);
			}
			string tempPath = GameResourcesRoot.TEXTURE_PATH + "tip/ship/wst_" + GlobalDatas.m_userdata.searchItemIDShipSaveData(iconID).id + ".png";
			targetImage.texture = IResTextureManager.getTexture(tempPath);
			levelText.gameObject.SetActive(true);
			levelText.text = GlobalDatas.m_userdata.searchItemIDShipSaveData(iconID).level.ToString();
		}
		
		// Written to the force data before the cost check, so the check sees the new ship.
		itemID = iconID;
		GlobalDatas_V3.m_userdata.m_force [force_offset][force_index].UnitNumber = itemID;
		// 所持コスト計算,エラー処理
		groupCom.CheckGroupError();

		checkFlag = true;
    }
	
	// アイコン削除
	public override void RemoveIconItemID()
	{
		// Resets the ship slot only: no captain clearing and no CheckGroupError call here.
		sceneManager = GameObject.Find("EditSceneManager_V3").GetComponent<EditSceneManager_V3>();
		sceneManager.motherShipData.Remove(itemID);
		targetImage.texture = akiSprite;
		levelText.gameObject.SetActive(false);
		itemID = "0";
		GlobalDatas_V3.m_userdata.m_force [force_offset][force_index].UnitNumber = itemID;
	}


}
