/*
 * Sell button in the present detail popup. OnClick prices the present through the scroll view and
 * opens a confirmation popup showing capital before and after the sale. Confirming adds ticket,
 * dispose, save-data reload and refresh-callback threads, starts them and closes the detail popup.
 * Cancelling runs an empty callback.
 */
using System.Collections.Generic;
using UnityEngine;
using static PrilaLio.GameConnectProt;

/// <summary>
/// 受け取りBOXの詳細ポップアップの売却ボタン。確認の後、表示中のプレゼントを売却してリストを読み直す。
/// </summary>
public class PresentStatusPopupSellButton_V3 : MonoBehaviour
{
	[SerializeField]
	private GameObject commonPopup;

	private present_data presentData;

	public void Init(present_data data)
	{
		presentData = data;
	}

	public void OnClick()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		PresentBoxSceneManager_V3 presentBoxSceneManager = GameObject.Find("PresentBoxSceneManager").GetComponent<PresentBoxSceneManager_V3>();
		PresentScrollView_V3 presentScrollView = GameObject.Find("Canvas").transform.FindChild("PresentPopup/PresentListScrollView").GetComponent<PresentScrollView_V3>();
		List<present_data> sellList = new List<present_data> { presentData };
		// The price comes from the scroll view found by its path under Canvas, for a list that
		// holds only this present.
		int sellAmount = presentScrollView.getPresentSellPrice(sellList);

		Transform commonPopupPanel = GameObject.Find("Canvas").transform.FindChild("CommonPopupPanel");
		commonPopupPanel.gameObject.SetActive(true);
		GameObject obj = Instantiate(commonPopup);
		obj.transform.SetParent(commonPopupPanel);
		obj.transform.localScale = Vector3.one;

		string text = "プレゼントを売却しますが\nよろしいですか？\n";
		// Example: capital 1000 and a price of 250 show 1000CAPITAL → 1250CAPITAL, with 1250 in
		// red rich-text color.
		text += GlobalDatas.m_userdata.m_capital + "CAPITAL → ";
		text += "<color=red>" + (sellAmount + GlobalDatas.m_userdata.m_capital) + "</color>CAPITAL";
		obj.GetComponent<CommonPopup_V3>().Init(text,
			() =>
			{
				NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_PRESENTS));
				// sellAmount was computed before the popup opened and is captured here, so the
				// amount sent is the same one that was shown.
				NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createPresentDisposelThread(new List<string> { presentData.id }, sellAmount, NetworkSetting.IS_DUMMY_CONNECT_PRESENTS));
				NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createLoadSaveDataThread());
				NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createCallBackThread(delegate() {
					presentBoxSceneManager.UpdatePresentPopup(presentBoxSceneManager.GetCurrentOffsetNum());
				}));
				NetworkManager_V3.Instance.StartConnet();
				// The detail popup closes only on confirm, because the cancel callback is empty.
				transform.parent.GetComponent<StatusPopup_V3>().Disappear();
			},
			() =>
			{
			});
	}
}
