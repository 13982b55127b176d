/*
 * Unit slot of a team member. SetIconItemID stores the chosen unit in the scene manager's unitData
 * and in the force entry, refreshes the texture, cost and level, and checks group errors at once
 * and again in LateUpdate. CreateIconList builds the list the first time with a remove icon, and
 * SetIconInfo refreshes an existing list. Both pass the cost left for this slot. Choosing a unit
 * calls OnPushIconDelegate, which may empty the second character slot, sets the unit and closes
 * the popup.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class EditUnitIcon_V3 : EditPopupIcon_V3 {

	[SerializeField]
	private LevelImage_V3 levelText;
	
	private GameObject listPopup;
	
	private EditSceneManager_V3 sceneManager;
	
	[SerializeField]
	private EditCharcterIcon_V3[] charactersComponent;
	
	private GameObject listRemoveGrayObj;

	/// <summary>
	/// Set by SetIconItemID so the group error check runs once more in LateUpdate, after every
	/// Update of that frame.
	/// </summary>
	private bool checkFlag = false;

	void LateUpdate(){
		if (checkFlag){
			groupCom.CheckGroupError();
			checkFlag = false;
		}
	}

	void Start()
	{
		sceneManager = GameObject.Find("EditSceneManager_V3").GetComponent<EditSceneManager_V3>();
		// Default list target; CreateIconList and SetIconInfo replace it with the list they
		// receive.
		listPopup = GameObject.Find("Canvas").transform.FindChild("ListPopupPanel/UnitListScrollView").gameObject;
	}
	
	public override void SetIconInfo(GameObject listPopupObj)
	{
		listPopup = listPopupObj;
		var contentObj = listPopupObj.transform.FindChild("Scroll View/Viewport/Content");
		
		// Reuses the remove icon made in CreateIconList: its gray panel is hidden, its itemID is
		// set to "0" and its callback is wired to OnPushIconDelegate.
		if(listRemoveGrayObj != null){
			listRemoveGrayObj.SetActive(false);
			listRemoveGrayObj.transform.parent.GetComponent<EditIcon_V3>().itemID = "0";
			listRemoveGrayObj.transform.parent.GetComponent<EditIcon_V3>().getItemID = OnPushIconDelegate;
		}
		
		// Despite its name, unitNumber holds the entry's CharNumber.
		var unitNumber = GlobalDatas_V3.m_userdata.m_force[force_offset][force_index].CharNumber;
		var ms = MSObject.createObject(GlobalDatas_V3.m_userdata.m_force[force_offset][force_index].UnitNumber);
		// Budget if the current unit is swapped out: with max 100, total 90 and a current unit
		// costing 15, overCost is 25.
		var overCost = groupCom.m_MaxCost - groupCom.m_TotalCost + ms.getCost();

		// The grid is enabled and all children activated so the layout can place them; DelaySet
		// turns the grid off again.
		contentObj.GetComponent<UnityEngine.UI.GridLayoutGroup>().enabled = true;
		for( var i = 0;i < contentObj.childCount;i++ )
		{
			if(!contentObj.GetChild(i).gameObject.activeInHierarchy){
				contentObj.GetChild(i).gameObject.SetActive( true );
			}
		}
		
		listPopupObj.GetComponent<EditListScroll_V3>().setScrollView(GlobalDatas.m_userdata.m_units, OnPushIconDelegate, wake, unitNumber, overCost, false);
	
		StartCoroutine(DelaySet(contentObj));
	}
	
	private IEnumerator DelaySet (Transform contentTF)
	{
		// Waits 0.1 s so the layout has run, then sets the vertical scrollbar to 1, freezes the
		// grid and marks the icons as built.
		yield return new WaitForSeconds(0.1f);
		
		contentTF.parent.parent.FindChild("Scrollbar Vertical").GetComponent<Scrollbar>().value = 1;
		contentTF.GetComponent<UnityEngine.UI.GridLayoutGroup>().enabled = false;
		contentTF.GetComponent<EditIconController>().isMakeFinished = true;
	} 
	
	public override void CreateIconList(GameObject listPopupObj)
	{
#region チュートリアル用
		// The tutorial step for choosing a team unit moves to its decision step when the list is
		// built.
		if(TutorialProcessController_V3.INSTANCE != null
			&& TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.EDIT_TEAM_SELECT_UNIT) {
			TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.EDIT_TEAM_DECISION_UNIT;
		}
#endregion
		listPopup = listPopupObj;
		var contentObj = listPopupObj.transform.FindChild("Scroll View/Viewport/Content");
		
		if(listRemoveIconObj != null)
		{
			var removeObj = GameObject.Instantiate(listRemoveIconObj);
			var removeComp = removeObj.GetComponent<EditIcon_V3>();
			removeObj.transform.parent = contentObj;
			removeObj.transform.localScale = Vector3.one;
			listRemoveGrayObj = removeObj.transform.FindChild("GrayPanel").gameObject;	
			
			
			// For an empty slot the remove icon stays grayed and gets no callback.
			if(itemID == "0"){
				removeObj.transform.FindChild("GrayPanel").gameObject.SetActive(true);
			}else{
				removeObj.transform.FindChild("GrayPanel").gameObject.SetActive(false);
				removeComp.getItemID = OnPushIconDelegate;
			}
		}
		
		var unitNumber = GlobalDatas_V3.m_userdata.m_force[force_offset][force_index].CharNumber;
		var ms = MSObject.createObject(GlobalDatas_V3.m_userdata.m_force[force_offset][force_index].UnitNumber);
		var overCost = groupCom.m_MaxCost - groupCom.m_TotalCost + ms.getCost();
		
		listPopupObj.GetComponent<EditListScroll_V3>().setScrollView(GlobalDatas.m_userdata.m_units, OnPushIconDelegate, wake, unitNumber, overCost, true);
	}
	
	public void OnPushIconDelegate(string iconID = "0")
	{		
		// CheckSubSheet reads the sibling optional part before the new unit is set.
		CheckSubSheet();
		SetIconItemID(iconID);
		listPopup.GetComponent<EditPopupList_V3>().Disappear();
	}
	
	protected override void openStatusPopup()
	{
		MachineParameter_V3 mp = MachineParameter_V3.createObject( force_index, force_offset );
		ListIconData_V3 data = new ListIconData_V3();

		data.IconUnitData = GlobalDatas.m_userdata.searchItemIDUnitSaveData(itemID);
		data.kind = ListIconData_V3.Kind.Unit;

		GameObject canvasObj = GameObject.Find("Canvas").transform.FindChild("StatusPopupPanel").gameObject;
		canvasObj.SetActive(true);
		GameObject popupObj = GameObject.Instantiate(statusPopupObj);
		popupObj.transform.SetParent(canvasObj.transform);
		popupObj.transform.localScale = new Vector3(1f, 1f, 1f);
		popupObj.GetComponent<ListStatusPopup_V3>().SetIconData(data);
		popupObj.GetComponent<ListStatusPopup_V3>().Appear(true);
	}
	
	public override void SetIconItemID(string iconID = "0")
	{
		sceneManager = GameObject.Find("EditSceneManager_V3").GetComponent<EditSceneManager_V3>();
		// The old unit is released from unitData before the new one is claimed, so the map tracks
		// only what slots hold.
		if(itemID != string.Empty && itemID != "0")
		{
			sceneManager.unitData.Remove(itemID);	
		}
		
		// An empty or null id shows the placeholder texture, sets the cost to zero and hides the
		// level.
		if(iconID == string.Empty || iconID == "0"|| iconID == null)
		{
			targetImage.texture = akiSprite;		
			itemCost = 0;
			levelText.gameObject.SetActive(false);
		}else{
			
			// Guarded so the same unit id is never added twice.
			if (!sceneManager.unitData.ContainsKey(iconID))
			{
				sceneManager.unitData.Add(iconID, null);
			}
			
			string url = GameResourcesRoot.TEXTURE_PATH + "tip/unit/mst_" + GlobalDatas.m_userdata.searchItemIDUnitSaveData(iconID).id + ".png";
			targetImage.texture = IResTextureManager.getTexture(url);
			
			itemCost = DataBaseUnit.searchIDInfo(GlobalDatas.m_userdata.searchItemIDUnitSaveData(iconID).id).Cost;
			levelText.gameObject.SetActive(true);
			levelText.text = GlobalDatas.m_userdata.searchItemIDUnitSaveData(iconID).level.ToString();
		}
		
		// itemID changes only now, because the Remove above needed the old value.
		itemID = iconID;
		GlobalDatas_V3.m_userdata.m_force[force_offset][force_index].UnitNumber = itemID;

		groupCom.CheckGroupError();

		checkFlag = true;
		
		
	}
	
	/// <summary>
	/// Same result as SetIconItemID with "0", but no group error check runs and checkFlag stays
	/// unchanged.
	/// </summary>
	public override void RemoveIconItemID()
	{
		sceneManager = GameObject.Find("EditSceneManager_V3").GetComponent<EditSceneManager_V3>();
		
		sceneManager.unitData.Remove(itemID);
		
		targetImage.texture = akiSprite;
		itemCost = 0;
		levelText.gameObject.SetActive(false);
		
		itemID = "0";
		GlobalDatas_V3.m_userdata.m_force[force_offset][force_index].UnitNumber = itemID;
	}
	
	private void CheckSubSheet()
	{
		var opUniqueID = transform.parent.FindChild("OptionalParts").GetComponent<EditOptionalPartsIcon_V3>().itemID;
		var opObj = OpObject.createObject(opUniqueID);
		// An optional part whose ID lies between 12000000 and 12000005 inclusive empties the
		// second character slot.
		if(opObj.getID() >= 12000000 && opObj.getID() <= 12000005)
		{
			charactersComponent[1].RemoveIconItemID();
		}
	}

}
