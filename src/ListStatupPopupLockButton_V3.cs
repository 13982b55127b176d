/*
 * Shows or hides a lock button on a card's status popup, and when it is pressed asks for
 * confirmation before sending the held icon data to ListSceneManager_V3 as a lock request. Init
 * records the icon and decides whether the button is visible. OnClick builds a CommonPopup_V3
 * under the canvas's CommonPopupPanel. That popup's confirm callback picks the request from the
 * current page tab, then closes the status popup.
 */
using UnityEngine;
using System.Collections.Generic;


public class ListStatupPopupLockButton_V3 : MonoBehaviour
{

	[SerializeField]
	private GameObject commonPopup;
	[SerializeField]
	private GameObject commonInformationPopup;
	/// <summary>
	/// Filled by Init, and the whole list goes with the lock request; entry 0 is the one marked as
	/// selected.
	/// </summary>
	List<ListIconData_V3> listIconDataList = new List<ListIconData_V3> ();

	void Start ()
	{
		// Outside ListScene_V3 the button is hidden.
		if (Application.loadedLevelName == "ListScene_V3") {
			gameObject.SetActive (true);
		} else {
			gameObject.SetActive (false);
		}
	}

	public void Init (ListIconData_V3 iconData)
	{
		listIconDataList.Add (iconData);
		if (Application.loadedLevelName == "ListScene_V3") {
			if (iconData.Lock) {
				listIconDataList.Add (iconData);
				gameObject.SetActive (false);
			} else {
				gameObject.SetActive (true);
			}
			Debug.Log ("アイコンステータス:" + iconData.Status);
			// Status codes 4, 11, 31 and 32 hide the button even for an unlocked icon, overriding
			// the branch above.
			if (iconData.Status == 4 || iconData.Status == 11 || iconData.Status == 31 || iconData.Status == 32) 
			{
				gameObject.SetActive (false);
			}
		} else {
			gameObject.SetActive (false);
		}
	}

	public void OnClick ()
	{
		disposalLockIcon ();
	}

	void disposalLockIcon ()
	{
		// Both the panel and the manager are found by name when the button is clicked, so if
		// either is missing from the loaded scene these lines throw.
		Transform parent = GameObject.Find ("Canvas").transform.FindChild ("CommonPopupPanel");
		ListSceneManager_V3 _managegr = GameObject.Find ("ListSceneManager").GetComponent<ListSceneManager_V3> ();
		string message = "選択したカードをロックしますが\nよろしいですか？";
		
		parent.gameObject.SetActive (true);
		GameObject obj = Instantiate (commonPopup);
		obj.transform.SetParent (parent);
		obj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		obj.transform.localPosition = new Vector3 (0f, 0f, 0f);
		// Needs Init to have run first, since it reads entry 0.
		listIconDataList [0].OnSelect = true;
		obj.GetComponent<CommonPopup_V3> ().Init (message,
		                                             () => {

			// The tab is read when the user confirms, not when the popup opens; any other tab type
			// sends nothing, yet the popup below still closes.
			PageListTab.TABTYPE type = SingletonMonoBehaviour<PageListPageManager>.Instance.currentType;
			if (type == PageListTab.TABTYPE.MS) {
				_managegr.StartUnitLockConnet (listIconDataList, ListButtonView_V3.LockType.Lock);
			} else if (type == PageListTab.TABTYPE.CHARA) {
				_managegr.StartCharacterLockConnet (listIconDataList, ListButtonView_V3.LockType.Lock);
			} else if (type == PageListTab.TABTYPE.SHIP) {
				_managegr.StartShipLockConnet (listIconDataList, ListButtonView_V3.LockType.Lock);
			}
			
			// Unity defers Destroy until the end of the frame, so transform.parent is still valid
			// on the next line, which hides its parent.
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
