/*
 * Manages the optional parts slot of a force entry: it lists the user's parts in the shared popup,
 * writes the choice to OpNumber of GlobalDatas_V3.m_userdata.m_force[force_offset][force_index]
 * and tracks placed IDs in the scene manager's optionPartsData. CreateIconList builds the list
 * with a removal icon, SetIconInfo refreshes it, and DelaySet hands the laid-out content to
 * EditIconController. A pick goes through OnPushIconDelegate to SetIconItemID and then closes the
 * popup, and checkFlag repeats the group check in LateUpdate. Both list paths replace a parts sort
 * kind of 0 with 8.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class EditOptionalPartsIcon_V3 : EditPopupIcon_V3
{
	GameObject listPopup;
	private EditSceneManager_V3 sceneManager;
	[SerializeField]
	private EditListScroll_V3.ListMember unitType;

	/// <summary>
	/// Set only by CreateIconList; SetIconInfo touches the removal icon only after that.
	/// </summary>
	private GameObject listRemoveGrayObj;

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
			// On refresh the removal icon is always made active, given ID "0" and wired to
			// OnPushIconDelegate, regardless of the slot's contents.
			listRemoveGrayObj.SetActive(false);
			listRemoveGrayObj.transform.parent.GetComponent<EditIcon_V3>().itemID = "0";
			listRemoveGrayObj.transform.parent.GetComponent<EditIcon_V3>().getItemID = OnPushIconDelegate;
		}

		OpObject optionObj = OpObject.createObject(GlobalDatas_V3.m_userdata.m_force [force_offset][force_index].OpNumber);
		
		// Budget given to the list: free cost plus the current part's cost. Example: max 100,
		// total 90, part cost 5 gives 15. An empty slot passes OpNumber "0" to
		// OpObject.createObject.
		int totalOpCost = groupCom.m_MaxCost - groupCom.m_TotalCost + optionObj.getCost();

		listPopupObj.GetComponent<EditListScroll_V3>().setScrollView(GlobalDatas.m_userdata.m_ops,
		                                                           OnPushIconDelegate,
		                                                           unitType,
		                                                           totalOpCost,
		                                                           false);

		// Layout groups skip inactive children, so culled icons are reactivated before the new
		// layout pass.
		contentTF.GetComponent<GridLayoutGroup>().enabled = true;

		foreach (Transform child in contentTF){
			if(!child.gameObject.activeInHierarchy){
				child.gameObject.SetActive (true);
			}
		}

		// Runs after setScrollView; a stored sort kind of 0 is replaced with 8.
		if (ListSortSaveData_V3.OpSortData.kind == 0) {
			ListSortSaveData_V3.OpSortData.kind = 8;
		}

		StartCoroutine(DelaySet(contentTF));
	}

	/// <summary>
	/// Waits 0.1 s, resets the scrollbar to value 1, freezes the grid and flags EditIconController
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
			// The removal icon is greyed with no handler when the slot is empty; otherwise tapping
			// it clears the slot through OnPushIconDelegate.
			if(itemID == "0"){
				listRemoveIconObjInstance.transform.FindChild("GrayPanel").gameObject.SetActive(true);
			}else{
				listRemoveIconObjInstance.transform.FindChild("GrayPanel").gameObject.SetActive(false);
				editIcon.getItemID = OnPushIconDelegate;
			}			
		}
		
		// カードリスト生成
		OpObject optionObj = OpObject.createObject(GlobalDatas_V3.m_userdata.m_force [force_offset][force_index].OpNumber);
		
		int totalOpCost = groupCom.m_MaxCost - groupCom.m_TotalCost + optionObj.getCost();
		
		listPopupObj.GetComponent<EditListScroll_V3>().setScrollView(GlobalDatas.m_userdata.m_ops,
		                                                           OnPushIconDelegate,
		                                                           unitType,
		                                                           totalOpCost, 
		                                                           true);
		
		if (ListSortSaveData_V3.OpSortData.kind == 0) {
			ListSortSaveData_V3.OpSortData.kind = 8;
		}
	}
	
	/// <summary>
	/// The default "0" makes the removal icon clear the slot through SetIconItemID.
	/// </summary>
	public void OnPushIconDelegate(string iconID = "0")
	{
		SetIconItemID(iconID);
		listPopup.GetComponent<EditPopupList_V3>().Disappear ();
	}
	
	protected override void openStatusPopup()
	{
		var machineData = MachineParameter_V3.createObject (force_index,force_offset);

		ListIconData_V3 iconData = new ListIconData_V3();
		iconData.iconOpData = GlobalDatas.m_userdata.searchItemIDOpSaveData(itemID);
		iconData.kind = ListIconData_V3.Kind.OP;
		// The popup texture path is built from the part's master id, with the same naming as the
		// slot image in SetIconItemID.
		iconData.ID = iconData.iconOpData.id;
		
		string nullPath = GameResourcesRoot.TEXTURE_PATH + "tip/op/op_" + iconData.ID + ".png";
		iconData.texture = IResTextureManager.getTexture(nullPath);
		
		var statusPopupPanel = GameObject.Find("Canvas").transform.FindChild("StatusPopupPanel").gameObject;
		statusPopupPanel.SetActive(true);
		
		var statusPopup = Instantiate(statusPopupObj);
		
		statusPopup.transform.SetParent(statusPopupPanel.transform);
		
		statusPopup.transform.localScale = new Vector3(1f, 1f, 1f);
		
		statusPopup.GetComponent<ListOpStatusPopup_V3>().SetIconData(iconData);
		statusPopup.GetComponent<ListOpStatusPopup_V3>().Appear(true);
	}
	
	// アイコンに関する情報設定
	public override void SetIconItemID(string iconID = "0")
	{
		// Fetched again on every call, so Start need not have run. The previous part ID is
		// released from optionPartsData before the new one is claimed, with null values since only
		// keys are used.
		sceneManager = GameObject.Find("EditSceneManager_V3").GetComponent<EditSceneManager_V3>();
		if (itemID != string.Empty && itemID != "0") {
			sceneManager.optionPartsData.Remove(itemID);
		}
		
		// Empty, "0" and null all show the placeholder texture; unlike the character slot there is
		// no cost or level to reset.
		if(iconID == string.Empty || iconID == "0" || iconID == null){
			targetImage.texture = akiSprite;
		}else{
			if(!sceneManager.optionPartsData.ContainsKey(iconID)){
				sceneManager.optionPartsData.Add(iconID,null);
			}
			int op_name = GlobalDatas.m_userdata.searchItemIDOpSaveData(iconID).id;
			string tempPath = GameResourcesRoot.TEXTURE_PATH + "tip/op/op_" + op_name + ".png";
			targetImage.texture = IResTextureManager.getTexture(tempPath);
		}
		
		itemID = iconID;
		// Stored in the force data before CheckGroupError so the recount sees the new part;
		// checkFlag then repeats the check in LateUpdate.
		GlobalDatas_V3.m_userdata.m_force [force_offset][force_index].OpNumber = itemID;
		// 所持コスト計算,エラー処理
		groupCom.CheckGroupError();

		checkFlag = true;
	}
	
	// アイコン削除
	public override void RemoveIconItemID()
	{
		// Clears the slot without a group check and without setting checkFlag.
		sceneManager = GameObject.Find("EditSceneManager_V3").GetComponent<EditSceneManager_V3>();
		sceneManager.optionPartsData.Remove(itemID);
		targetImage.texture = akiSprite;
		itemID = "0";
		GlobalDatas_V3.m_userdata.m_force [force_offset][force_index].OpNumber = itemID;
	}
}
