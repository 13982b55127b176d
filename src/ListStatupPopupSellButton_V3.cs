/*
 * Shows a sell button only for icons that may be sold, and when it is pressed confirms the sale
 * before sending a disposal request to ListSceneManager_V3. Init records the icon and sets
 * visibility. OnClick sells the recorded entries. OnClickAllSell sells the whole stack of the
 * first entry. Both paths build a CommonPopup_V3 message showing the price and the capital before
 * and after the sale. The confirm callback then picks a disposal call by page tab and closes the
 * status popup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class ListStatupPopupSellButton_V3 : MonoBehaviour
{

	[SerializeField]
	private GameObject commonPopup;
	[SerializeField]
	private GameObject commonInformationPopup;
	/// <summary>
	/// Holds the entries from Init, or ItemCount copies of one entry after OnClickAllSell; the full
	/// list is sent with the disposal request.
	/// </summary>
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
		listIconDataList.Add (iconData);
		if (Application.loadedLevelName == "ListScene_V3") {
			// Selling is offered only when the icon has status 1, a nonzero price and a kind other
			// than Core, and is unlocked, not in edit use and not flagged isVer2Using.
			if (iconData.Lock || iconData.EditUsed || iconData.isVer2Using || iconData.Status != 1 || iconData.DisaposalPrice == 0 || iconData.kind == ListIconData_V3.Kind.Core) {
				gameObject.SetActive (false);
			} else {
				gameObject.SetActive (true);
			}
		} else {
			gameObject.SetActive (false);
		}
	}

	public void OnClick ()
	{
		disposalSellIcon ();
	}

	public void OnClickAllSell ()
	{
		// Needs Init first. Replaces the list with ItemCount references to entry 0, so the request
		// carries one element per unit sold.
		ListIconData_V3 data = listIconDataList [0];
		int count = data.ItemCount;
		listIconDataList = new List<ListIconData_V3> ();
		for (int i = 0; i < count; i++) {
			listIconDataList.Add (data);
		}
		disposalSellIcon (true, count);
	}

	void disposalSellIcon (bool isAll = false, int count = 1)
	{
		Transform parent = GameObject.Find ("Canvas").transform.FindChild ("CommonPopupPanel");
		ListSceneManager_V3 _managegr = GameObject.Find ("ListSceneManager").GetComponent<ListSceneManager_V3> ();
		listIconDataList [0].OnSelect = true;
		// Price and rarity come only from entry 0. Example: a price of 100 with isAll and count 5
		// gives 500, and with capital 1000 the message reads 1000 → 1500.
		int disposalAmount = listIconDataList [0].DisaposalPrice;
		if (isAll) {
			disposalAmount *= count;
		}
		int capital = GlobalDatas.m_userdata.m_capital;
		int result = disposalAmount + capital;
		string message = String.Empty;
		// A Reality of 3 or more puts a warning first, wrapped in a rich-text red color tag.
		if (listIconDataList [0].Reality >= 3) {
			message += "<color=red>＊＊注意＊＊\nRARE以上のカードを選択中です。\n</color>";
		}
		message += disposalAmount + "CAPITALで、売却しますか？\n" + capital + "CAPITAL → " + result + "CAPITAL";
		parent.gameObject.SetActive (true);
		GameObject obj = Instantiate (commonPopup);
		obj.transform.SetParent (parent);
		obj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		obj.transform.localPosition = new Vector3 (0f, 0f, 0f);
		obj.GetComponent<CommonPopup_V3> ().Init (message,
		                                          () => {

			// Handles five tab types, including OP and ITEM, which the lock buttons do not; any
			// other tab sends nothing.
			PageListTab.TABTYPE type = SingletonMonoBehaviour<PageListPageManager>.Instance.currentType;
			if (type == PageListTab.TABTYPE.MS) {
				_managegr.StartDisposelUnitConnet (listIconDataList);
			} else if (type == PageListTab.TABTYPE.CHARA) {
				_managegr.StartDisposelCharacterConnet (listIconDataList);
			} else if (type == PageListTab.TABTYPE.SHIP) {
				_managegr.StartDisposelShipConnet (listIconDataList);
			} else if (type == PageListTab.TABTYPE.OP) {
				_managegr.StartDisposelOPConnet (listIconDataList);
			} else if (type == PageListTab.TABTYPE.ITEM) {
				_managegr.StartDisposelItemConnet (listIconDataList);
			}

			// Destroy is deferred to the end of the frame, so transform.parent can still be
			// reached on the next line.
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
