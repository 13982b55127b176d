/*
 * Drives one selection toggle in a scrolling list of icons, keeping a shared selection count and a
 * shared dictionary on PageListTab.Instance in step with the toggle's state. Start picks one of
 * two handlers from the loaded scene and tab, and caches two highlight objects and the popup
 * object found under Canvas. Turning a toggle on raises the count, shows the highlights, disables
 * the unselected toggles once a limit is reached, and adds the icon's entry; turning it off
 * reverses each step. Adding or removing entries can show or hide the popup, depending on whether
 * any selected key's object has rarity 5 or more.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PageListToggle : MonoBehaviour {
	[SerializeField]
	private bool m_flag = false;
	private GameObject okButton=null;
	/// <summary>
	/// Holds the first child and that child's own first child, which are switched together to mark
	/// the toggle as selected.
	/// </summary>
	GameObject[] selectingImages =new GameObject[2];
	[SerializeField]
	private GameObject selectSRareObj;
	bool maxFlag;
#region INIT
	void Start() {
		// The hierarchy needs at least one child that has a child of its own, or GetChild throws.
		selectingImages [0] = transform.GetChild(0).gameObject;
		selectingImages [1] = transform.GetChild(0).GetChild (0).gameObject;

		// Outside these two cases no listener is added, so changing the toggle changes no shared
		// state.
		if(Application.loadedLevelName == Constants.SceneName.StepUpScene_V3 &&
			StepUpSceneManager_V3.CurrentTabType == StepUpSceneManager_V3.StepUpTabType.Arousal) {
			GetComponent<Toggle>().onValueChanged.AddListener((bool flag)=>{ OnToggleMaterialPageList(flag);});
		}else if(Application.loadedLevelName == Constants.SceneName.ListScene_V3) {
			GetComponent<Toggle>().onValueChanged.AddListener((bool flag)=>{ OnToggleListScene(flag);});
			// okButton is looked up only in the list scene, and OnToggleListScene dereferences it
			// at its end.
			okButton = GameObject.Find("ListButtonView (1)").transform.FindChild("SubButtonPanel/OKButton").gameObject;
		}
		// This lookup runs in every scene and expects a Canvas object with a SelectSRarePopup
		// child, so that OnDisable and the rarity checks can hide or show it.
		selectSRareObj = GameObject.Find("Canvas").transform.FindChild("SelectSRarePopup").gameObject;
	}
#endregion
	/// <summary>
	/// Hides the popup whenever this toggle is disabled, including when a parent object is
	/// deactivated.
	/// </summary>
	void OnDisable(){
		if(selectSRareObj!=null){
			if(selectSRareObj.activeInHierarchy){
				selectSRareObj.SetActive(false);
			}
		}
	}
    void Update() {
    }
    public void OnToggleMaterialPageList(bool flag) {
		m_flag = flag;
		if(m_flag) {
			// Every toggle in the list shares this count, so each one's on and off moves the same
			// number.
			PageListTab.Instance.selectedNum++;
			// Passes true only when the current tab type casts to 0.
			PageListTab.Instance.SetArousalMaterial((int)PageListPageManager.Instance.currentType == 0 ? true : false);

			for( int i = 0; i < selectingImages.Length; i++ ) {
				selectingImages [i].SetActive( true );
			}

			// Example: with needNum 3, the third selection makes selectedNum 3, so every toggle
			// not yet on is disabled and no fourth can be picked.
			if(PageListTab.Instance.selectedNum >= PageListTab.Instance.needNum) {
				SetToggleActive(false);
			}
            AddSelectedDic();
		} else {
			PageListTab.Instance.selectedNum--;
			// Clamped so that a turn-off without a matching turn-on cannot push the count below
			// zero.
			if (PageListTab.Instance.selectedNum <= 0) {
				PageListTab.Instance.selectedNum = 0;
			}

			PageListTab.Instance.SetArousalMaterial((int)PageListPageManager.Instance.currentType == 0 ? true : false);
			for (int i = 0; i < selectingImages.Length; i++) {
				selectingImages [i].SetActive (false);
			}
			// Re-enables every toggle unconditionally, lifting any block set by an earlier
			// selection that reached the limit.
			SetToggleActive (true);
            RemoveSelectedDic();
		}
	}

	public void OnToggleListScene(bool flag) {
		m_flag = flag;
		if(m_flag) {
			PageListTab.Instance.selectedNum++;

			for( int i = 0; i < selectingImages.Length; i++ ) {
				selectingImages [i].SetActive( true );
			}
			// The list scene uses a fixed cap of 100 instead of needNum.
			if(PageListTab.Instance.selectedNum >= 100) {
				SetToggleActive(false);
			}
			// On a script-driven change the count and highlights still update, but this return
			// skips the dictionary, the count label and the OK button.
			if(PageListPageManager.Instance.isToggleChangedByScript){return;}
			AddSelectedDic();
		}else{
			PageListTab.Instance.selectedNum--;
			if (PageListTab.Instance.selectedNum <= 0) {
				PageListTab.Instance.selectedNum = 0;
			}

			for (int i = 0; i < selectingImages.Length; i++) {
				selectingImages [i].SetActive (false);
			}
			SetToggleActive (true);
			if(PageListPageManager.Instance.isToggleChangedByScript){return;}
			RemoveSelectedDic();
		}
		// Refreshes the count display, then makes the OK button usable and white with its first
		// child shown while anything is selected, or disables it and turns it gray at zero.
		PageListTab.Instance.SetListSelectedNum();
		if(PageListTab.Instance.selectedNum>0){
			okButton.GetComponent<Button>().enabled=true;
			okButton.GetComponent<Image>().color=Color.white;
			okButton.transform.GetChild(0).gameObject.SetActive(true);
			okButton.transform.GetChild(1).GetComponent<Image>().color=Color.white;
		}else{
			okButton.GetComponent<Button>().enabled=false;
			okButton.GetComponent<Image>().color=Color.gray;
			okButton.transform.GetChild(0).gameObject.SetActive(false);
			okButton.transform.GetChild(1).GetComponent<Image>().color=Color.gray;
		}
	}
		

	/// <summary>
	/// すべてのトグルを有効化/無効化
	/// </summary>
	/// <param name="isActive">If set to <c>true</c> all toggles are activated.</param>
	public void SetToggleActive (bool isActive) {
		// Each child of the grandparent must hold a child named Toggle with a Toggle component;
		// these are the sibling toggles of the list.
		Transform content = transform.parent.parent;
		if (isActive) {
			for (int i = 0; i < content.childCount; i++) {
				// Sets both enabled and interactable, while the disabling branch below changes
				// only enabled.
				content.GetChild (i).FindChild("Toggle").GetComponent<Toggle> ().enabled = isActive;
				content.GetChild (i).FindChild("Toggle").GetComponent<Toggle> ().interactable = isActive;
			}
		} else {
			for (int i = 0; i < content.childCount; i++) {
				//選択中のトグルは無視
				Toggle toggle =content.GetChild (i).FindChild("Toggle").GetComponent<Toggle> ();
				// Toggles that are on stay enabled so they can still be turned off.
				if(!toggle.isOn){
					toggle.enabled = isActive;
				}
			}
		}
	}


	/// <summary>
	/// 選択中辞書へ追加
	/// </summary>
	private void AddSelectedDic() {
		// The parent's icon component supplies the unique ID used as the dictionary key.
		ListIcon_V3 data = transform.parent.GetComponent<ListIcon_V3>();
		var keys = new List<string>(PageListTab.Instance.toggleSelectedDic.Keys);
		// A duplicate ID is not added again, which avoids the exception Dictionary.Add throws on
		// an existing key.
		if (!keys.Contains(data.GetUniqueID())) {
			PageListTab.Instance.toggleSelectedDic.Add(data.GetUniqueID(), data.data);
        }
        Debug.Log("辞書追加count" + PageListTab.Instance.toggleSelectedDic.Count+"\n登録ID:"+data.GetUniqueID());
		// Refreshed after the add so that the rarity scan below includes the new entry.
		keys = new List<string>(PageListTab.Instance.toggleSelectedDic.Keys);
		// In the list scene the popup check runs only while isDisposalSell is set.
		if(!PageListTab.Instance.isDisposalSell&&Application.loadedLevelName == Constants.SceneName.ListScene_V3){
			return;
		}
        if (Application.loadedLevelName == Constants.SceneName.StepUpScene_V3 &&
            StepUpSceneManager_V3.CurrentTabType == StepUpSceneManager_V3.StepUpTabType.Arousal) {
            // Ace tabs inside the step-up arousal tab skip the rarity check.
            if( PageListPageManager.Instance.currentType == PageListTab.TABTYPE.ACECHARA ||
                PageListPageManager.Instance.currentType == PageListTab.TABTYPE.ACEMS )
            {
                return;
            }
        }



		// Rebuilds an object from each key with the factory for the current tab and shows the
		// popup at the first one with rarity 5 or more; other tab types check nothing.
		foreach(var d in keys){
			if((int)PageListPageManager.Instance.currentType == 0){
				MSObject ms = MSObject.createObject(d);
				if (ms.getRarity() >= 5) {
					selectSRareObj.SetActive (true);
					break;
				}
	        }else if(PageListPageManager.Instance.currentType == PageListTab.TABTYPE.CHARA){
				CharaObject chara=CharaObject.createObject(d);
				if (chara.getRarity() >= 5) {
					selectSRareObj.SetActive (true);
					break;
				}
	        }else if(PageListPageManager.Instance.currentType == PageListTab.TABTYPE.SHIP){
				WSObject ship=WSObject.createObject(d);
				if (ship.getRarity() >= 5) {
					selectSRareObj.SetActive (true);
					break;
				}
	        }
		}
    }
    /// <summary>
    /// 選択中辞書から削除
    /// </summary>
    private void RemoveSelectedDic() {
		ListIcon_V3 data = transform.parent.GetComponent<ListIcon_V3>();
			// Removal uses the item_id of the tab's own data type, or the unique ID on ace tabs;
			// other tabs remove nothing.
			switch( PageListPageManager.Instance.currentType ) {
						case PageListTab.TABTYPE.MS:
				PageListTab.Instance.toggleSelectedDic.Remove(data.data.IconUnitData.item_id);
							break;
						case PageListTab.TABTYPE.CHARA:
				PageListTab.Instance.toggleSelectedDic.Remove(data.data.IconCaraData.item_id);
							break;
						case PageListTab.TABTYPE.SHIP:
				PageListTab.Instance.toggleSelectedDic.Remove(data.data.IconShipData.item_id);
							break;
						case PageListTab.TABTYPE.OP:
				PageListTab.Instance.toggleSelectedDic.Remove( data.data.iconOpData.item_id );
							break;
						case PageListTab.TABTYPE.ACECHARA:
						case PageListTab.TABTYPE.ACEMS:
				PageListTab.Instance.toggleSelectedDic.Remove( data.GetUniqueID() );
							break;
						default:
							break;
					}
        Debug.Log("辞書削除count"+PageListTab.Instance.toggleSelectedDic.Count);
		// Outside disposal sell the popup is left as it is.
		if(!PageListTab.Instance.isDisposalSell){
			return;
		}

		var keys = new List<string>(PageListTab.Instance.toggleSelectedDic.Keys);

		// Any remaining key with rarity 5 or more keeps the popup open by returning early; only
		// when none is found does the last line hide it.
		foreach(var d in keys){
			if((int)PageListPageManager.Instance.currentType == 0){
				MSObject ms = MSObject.createObject(d);
				if (ms.getRarity() >= 5) {
					return;
				}
	        }else if(PageListPageManager.Instance.currentType == PageListTab.TABTYPE.CHARA){
				CharaObject chara=CharaObject.createObject(d);
				if (chara.getRarity() >= 5) {
					return;
				}
	        }else if(PageListPageManager.Instance.currentType == PageListTab.TABTYPE.SHIP){
				WSObject ship=WSObject.createObject(d);
				if (ship.getRarity() >= 5) {
					return;
				}
	        }
		}
		selectSRareObj.SetActive(false);
    }
}
