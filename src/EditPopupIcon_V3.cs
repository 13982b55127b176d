/*
 * Base class for edit-screen slot icons. A short tap opens the selection list popup, and a press
 * held for 0.5 s on a filled slot opens the status popup. Before showing the list, openListPopup
 * fills the shared EditPageManager singleton with the cost, the list type, the selected panel and
 * related unique IDs. It takes these from this icon's component type, its name and its place in
 * the hierarchy. Subclasses supply list building, the status popup and slot writes through the
 * abstract methods.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public abstract class EditPopupIcon_V3 : MonoBehaviour, IEventSystemHandler,
IPointerUpHandler,
IPointerDownHandler,
IPointerExitHandler
{
	
	[SerializeField]
	protected EditGroupPanelController_V3 groupCom;
	[SerializeField]
	private GameObject listPopupObj;
	[SerializeField]
	protected GameObject statusPopupObj;
	[SerializeField]
	protected GameObject listRemoveIconObj;
	[SerializeField]
	protected GameObject listEmptyCaseIconObj;
	[SerializeField]
	protected Texture akiSprite;
	[SerializeField]
	protected RawImage targetImage;
	
	/// <summary>
	/// "0" or an empty string means the slot holds nothing; the long press and the remove icon both
	/// test for this.
	/// </summary>
	public string itemID = "0";
	
	public int itemCost = 0;
	
	public int wake = 0;
	
	/// <summary>
	/// force_offset and force_index together address an entry in GlobalDatas_V3.m_userdata.m_force
	/// and feed MachineParameter_V3.createObject.
	/// </summary>
	public int force_offset;
	
	public int force_index;
	
	private bool onPressed = false;
	
	private float pressTime = 0.0f;
	
	void Start()
	{
	}

	void Update()
	{
		// Without a status popup prefab, a long press does nothing and only the tap path remains.
		if(onPressed == true && statusPopupObj != null)
		{
			pressTime += Time.deltaTime;
			if(pressTime >= 0.5f)
			{
				if(itemID != string.Empty && itemID != "0")
				{
					SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_SE);
					openStatusPopup();
				}
				// The press is cleared even for an empty slot, so the later OnPointerUp does not
				// open the list.
				onPressed = false;
				pressTime = 0f;
			}
		}
	}
	
	protected abstract void openStatusPopup();
	
	public abstract void CreateIconList(GameObject listPopupObj);
	
	public abstract void SetIconItemID(string iconID = "0");
	
	public abstract void RemoveIconItemID();

	public abstract void SetIconInfo(GameObject listPopupObj);
	
	private void openListPopup()
	{
		EditSceneManager_V3 sceneManager = GameObject.Find("EditSceneManager_V3").GetComponent<EditSceneManager_V3>();
		// The cost freed by replacing this slot is set before CalcCanUseCost. For SubCharacter or
		// CostIcon objects, the character's sub cost replaces itemCost.
		sceneManager.selectedIconCost = itemCost;

		if(name.Contains("SubCharacter") || name.Contains("CostIcon")){
			sceneManager.selectedIconCost = CharaObject.createObject(itemID).getSubCost();
		}

		sceneManager.CalcCanUseCost();

		GameObject popup = GameObject.Find("Canvas").transform.FindChild("ListPopupPanel").gameObject;
		popup.SetActive(true);
		popup.transform.GetChild(0).gameObject.SetActive(true);
		
		// GetTargetComponent sets currentType, which the CHARA check further down reads, so it
		// must run first.
		GetTargetComponent();
		string listTitle = name;
		if(listTitle.Contains("SubCharacter")|| listTitle.Contains("CostIcon"))
		{
			listTitle = "Character";
			SingletonMonoBehaviour<EditPageManager>.Instance.isSubChara = true;
		}else{
			SingletonMonoBehaviour<EditPageManager>.Instance.isSubChara = false;
		}
	
		// The panel is chosen by name: a grandparent named LeaderView gives ACE, a parent
		// containing Member gives MEMBER, and anything else gives SHIP.
		if (transform.parent.parent.name.Contains("LeaderView"))
		{
			SingletonMonoBehaviour<EditPageManager>.Instance.selectedPanel = EditPageManager.SELECTEDOPPANEL.ACE;
		}else if(transform.parent.name.Contains("Member"))
		{
			SingletonMonoBehaviour<EditPageManager>.Instance.selectedPanel = EditPageManager.SELECTEDOPPANEL.MEMBER;
		}else{
			SingletonMonoBehaviour<EditPageManager>.Instance.selectedPanel = EditPageManager.SELECTEDOPPANEL.SHIP;
		}
		
		SingletonMonoBehaviour<EditPageManager>.Instance.isShipCrew = false;
		SingletonMonoBehaviour<EditPageManager>.Instance.opUniqueID = string.Empty;
		SingletonMonoBehaviour<EditPageManager>.Instance.unitUniqueID = string.Empty;
		if(SingletonMonoBehaviour<EditPageManager>.Instance.currentType == EditPageManager.EDITPAGETYPE.CHARA)
		{
			if(transform.parent.name.Contains("Member"))
			{
				// Relies on sibling order: child 0 holds the unit icon and child 3 the
				// optional-parts icon of the same member.
				SingletonMonoBehaviour<EditPageManager>.Instance.unitUniqueID = transform.parent.GetChild(0).GetComponent<EditUnitIcon_V3>().itemID;
				SingletonMonoBehaviour<EditPageManager>.Instance.opUniqueID = transform.parent.GetChild(3).GetComponent<EditOptionalPartsIcon_V3>().itemID;
			}else if (gameObject.name.Equals("Captain"))
			{
				SingletonMonoBehaviour<EditPageManager>.Instance.unitUniqueID = transform.parent.GetChild(0).GetComponent<EditMotherShipIcon_V3>().itemID;
				// The Captain's part is read from the grandparent's child 2, child 3, and the
				// selection is flagged as ship crew.
				SingletonMonoBehaviour<EditPageManager>.Instance.opUniqueID = transform.parent.parent.GetChild(2).GetChild(3).GetComponent<EditOptionalPartsIcon_V3>().itemID;
				SingletonMonoBehaviour<EditPageManager>.Instance.isShipCrew = true;
			}else if (gameObject.name.Equals("SubCharacter"))
			{
				
			}else
			{
				SingletonMonoBehaviour<EditPageManager>.Instance.isShipCrew = true;
			}
		}
		
		SingletonMonoBehaviour<EditPageManager>.Instance.SetCurrentListInfo();
		SingletonMonoBehaviour<EditPageManager>.Instance.GoToIndexPage(1);

		popup.transform.GetChild(0).GetComponent<EditPopupList_V3>().Appear();
		
		SingletonMonoBehaviour<EditPageManager>.Instance.SetCurrentSortTitle();

		// listTitle only names the list instantiated below, so the Ace prefix matters only in the
		// Development and Junk scenes.
		if (transform.parent.name.Contains("Leader"))
		{
			listTitle = "Ace" + listTitle;
		}
		
		// The remove icon is located by object name; for an empty slot its button is disabled and
		// its gray panel shown.
		var listRemoveObj = GameObject.Find("EdiitRemoveIcon(Clone)");
		if(listRemoveObj != null)
		{
			if(itemID == string.Empty || itemID =="0")
			{
				listRemoveObj.GetComponent<Button>().enabled = false;
				listRemoveObj.transform.FindChild("GrayPanel").gameObject.SetActive(true);
			}else{
				listRemoveObj.GetComponent<Button>().enabled = true;
				listRemoveObj.transform.FindChild("GrayPanel").gameObject.SetActive(false);				
			}
		}
			
		// Only these two scenes build a fresh list from the prefab; elsewhere the existing
		// ListPopupPanel child is used.
		if (Application.loadedLevelName == "DevelopmentScene_V3" || Application.loadedLevelName == "JunkScene_V3")
		{
			var listObj = GameObject.Instantiate(listPopupObj);
			listObj.name = listTitle +"ListScrollView";
			
			CreateIconList(listObj);
			
			listObj.transform.SetParent(popup.transform);
			listObj.transform.localScale = new Vector3(1f, 1f, 1f);
			
			listObj.GetComponent<EditPopupList_V3>().Appear();
		}
	}
	
	/// <summary>
	/// Checks the slot components in a fixed order and uses the first one found. If none is
	/// present, currentType keeps its previous value and the list is still built from it.
	/// </summary>
	private void GetTargetComponent(){
		
		if(GetComponent<EditUnitIcon_V3>() != null)
		{
			SingletonMonoBehaviour<EditPageManager>.Instance.unitComponent = GetComponent<EditUnitIcon_V3>();
			SingletonMonoBehaviour<EditPageManager>.Instance.currentType = EditPageManager.EDITPAGETYPE.UNIT;
		}else if (GetComponent<EditCharcterIcon_V3>() != null)
		{
			SingletonMonoBehaviour<EditPageManager>.Instance.charaComponent = GetComponent<EditCharcterIcon_V3>();
			SingletonMonoBehaviour<EditPageManager>.Instance.currentType = EditPageManager.EDITPAGETYPE.CHARA;
			
			EditCharcterIcon_V3 charComp = GetComponent<EditCharcterIcon_V3>();
			SingletonMonoBehaviour<EditPageManager>.Instance.charaUniqueID = charComp.itemID;

			// The character's machine parameters get the group's member abilities applied before
			// the list uses them.
			MachineParameter_V3 mp = MachineParameter_V3.createObject( charComp.force_index, charComp.force_offset );
			mp.UpdateSubSkillForGroupMemberAbility( groupCom.GetGroupParams() );
			
			SingletonMonoBehaviour<EditPageManager>.Instance.currentMachineParam = mp;
			
		}else if (GetComponent<EditAceUnitIcon_V3>() != null)
		{
			SingletonMonoBehaviour<EditPageManager>.Instance.aceUnitComponent = GetComponent<EditAceUnitIcon_V3>();
			SingletonMonoBehaviour<EditPageManager>.Instance.currentType = EditPageManager.EDITPAGETYPE.ACEUNIT;
		}else if (GetComponent<EditAceCharIcon_V3>() != null)
		{
			SingletonMonoBehaviour<EditPageManager>.Instance.aceCharaComponent = GetComponent<EditAceCharIcon_V3>();
			SingletonMonoBehaviour<EditPageManager>.Instance.currentType = EditPageManager.EDITPAGETYPE.ACECHARA;
			SingletonMonoBehaviour<EditPageManager>.Instance.charaUniqueID = GetComponent<EditAceCharIcon_V3>().itemID;
		}else if(GetComponent<EditOptionalPartsIcon_V3>() != null)
		{
			SingletonMonoBehaviour<EditPageManager>.Instance.optionComponent = GetComponent<EditOptionalPartsIcon_V3>();
			SingletonMonoBehaviour<EditPageManager>.Instance.currentType = EditPageManager.EDITPAGETYPE.OP;
		}else if(GetComponent<EditMotherShipIcon_V3>() != null)
		{
			SingletonMonoBehaviour<EditPageManager>.Instance.shipComponent = GetComponent<EditMotherShipIcon_V3>();
			SingletonMonoBehaviour<EditPageManager>.Instance.currentType = EditPageManager.EDITPAGETYPE.SHIP;
		}

		SingletonMonoBehaviour<EditPageManager>.Instance.CreateCurrentTypeList();
	}
	
	public virtual void OnPointerUp(PointerEventData ped)
    {
		// Counts as a tap only if the press survived, meaning no exit and no long press, and a
		// list prefab is assigned.
		if(onPressed == true && listPopupObj != null)
		{
			openListPopup();
			SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_SE);
			if(TutorialProcessController_V3.INSTANCE != null) {
				// Tutorial steps that wait for the ace slot to be opened move on to their decision
				// step.
				switch (TutorialProcessController_V3.INSTANCE.progress) {
				case TutorialProcessController_V3.TutorialProgress.EDIT_ACE_SELECT_UNIT:
					TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.EDIT_ACE_DECISION_UNIT;
					break;
					
				case TutorialProcessController_V3.TutorialProgress.EDIT_ACE_SELECT_CHAR:
					TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.EDIT_ACE_DECISION_CHAR;
					break;
				}
			}
		}
		// Reset on every release, whether or not the popup opened.
		onPressed = false;
		pressTime = 0;
    }

	public void OnPointerDown(PointerEventData ped)
	{
		onPressed = true;
	}

	
	public virtual void OnPointerExit(PointerEventData ped)
	{
		onPressed = false;
		pressTime = 0;
	}

}
