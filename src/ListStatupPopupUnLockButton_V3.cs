/*
 * Shows an unlock button for locked icons, and after a confirmation popup sends an AllUnlock
 * request to ListSceneManager_V3 for the icons it holds. OnClick first refuses characters whose ID
 * matches the saved operator item ID. Otherwise it plays a sound and opens a CommonPopup_V3 under
 * CommonPopupPanel. That popup's confirm callback picks the call by the current tab and then
 * closes the status popup.
 */
using UnityEngine;
using System.Collections.Generic;


public class ListStatupPopupUnLockButton_V3 : MonoBehaviour
{

	[SerializeField]
	private GameObject commonPopup;
	[SerializeField]
	private GameObject commonInformationPopup;
	List<ListIconData_V3> listIconDataList = new List<ListIconData_V3> ();

	void Start ()
	{
		if (Application.loadedLevelName == "ListScene_V3") {
			gameObject.SetActive (true);
		} else {
			gameObject.SetActive (false);
		}
	}

	public void Init (ListIconData_V3 iconData)
	{
		if (Application.loadedLevelName == "ListScene_V3") {
			// Only locked icons enter the list, so the request holds just entries the unlock
			// applies to; an unlocked icon hides the button.
			if (iconData.Lock) {
				listIconDataList.Add (iconData);
				gameObject.SetActive (true);
			} else {
				gameObject.SetActive (false);
			}
		} else {
			gameObject.SetActive (false);
		}
	}

	public void OnClick ()
	{
		// If the button sits under a ListCharacterStatusPopup_V3 whose unique ID equals
		// LocalSaveData.operator_itemid, an error popup is shown and no confirmation opens.
		if (transform.parent.GetComponent<ListCharacterStatusPopup_V3> () != null) {
			if (transform.parent.GetComponent<ListCharacterStatusPopup_V3> ().GetUniqueID () == LocalSaveData.operator_itemid) {
				SingletonMonoBehaviour<PageListTab>.Instance.CreateErrorPopupText ("オペレーターに設定されているため\nロック解除できません。");
				return;
			}	
		}

		UnLockIcon ();
	}

	void UnLockIcon ()
	{
		Debug.Log ("ロック全解除");

		// The sound plays as the confirmation opens, before the user decides.
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE (SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_Off_SE);
		
		Transform parent = GameObject.Find ("Canvas").transform.FindChild ("CommonPopupPanel");
		ListSceneManager_V3 _managegr = GameObject.Find ("ListSceneManager").GetComponent<ListSceneManager_V3> ();
		string message = "選択したカードを解除しますが\nよろしいですか？";

				
		parent.gameObject.SetActive (true);
		GameObject obj = Instantiate (commonPopup);
		obj.transform.SetParent (parent);
		obj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		obj.transform.localPosition = new Vector3 (0f, 0f, 0f);
		obj.GetComponent<CommonPopup_V3> ().Init (message,
		                                             () => {

			PageListTab.TABTYPE type = SingletonMonoBehaviour<PageListPageManager>.Instance.currentType;
			// MS is tested by a separate if, but because the tab has only one value, at most one
			// request is sent.
			if (type == PageListTab.TABTYPE.MS) {
				_managegr.StartUnitLockConnet (listIconDataList, ListButtonView_V3.LockType.AllUnlock);
			}
			if (type == PageListTab.TABTYPE.CHARA) {
				_managegr.StartCharacterLockConnet (listIconDataList, ListButtonView_V3.LockType.AllUnlock);
			} else if (type == PageListTab.TABTYPE.SHIP) {
				_managegr.StartShipLockConnet (listIconDataList, ListButtonView_V3.LockType.AllUnlock);
			}
			
			// Unity defers Destroy to the end of the frame, so the next line can still reach
			// transform.parent.
			Destroy (transform.parent.gameObject);
			//popupの背景削除
			transform.parent.parent.gameObject.SetActive (false);
			return;
		},
		                                             () => {
			return;
		}
		);
	}
}
