/*
 * Receive button in the present detail popup. Init stores the present. OnClick shows an error
 * popup when canReceive rejects one more of that type. Otherwise it adds four threads to
 * NetworkManager_V3's list: ticket, receive, save-data reload, and a callback that refreshes the
 * present popup at the current offset. It then starts the connection and closes the detail popup.
 */
using System.Collections.Generic;
using UnityEngine;
using static PrilaLio.GameConnectProt;

/// <summary>
/// 受け取りBOXの詳細ポップアップの受け取りボタン。表示中のプレゼントを受け取り、リストを読み直す。
/// </summary>
public class PresentStatusPopupReceiveButton_V3 : MonoBehaviour
{
	[SerializeField]
	private GameObject commonInformationPopup;

	private present_data presentData;

	public void Init(present_data data)
	{
		presentData = data;
	}

	public void OnClick()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		// 所持上限を超えるなら受け取れない
		if (!PresentSceneContent_V3.canReceive(presentData.type, 1))
		{
			// The panel is activated before the popup is placed under it, and because SetParent
			// keeps world scale by default, the local scale is reset to one.
			Transform commonPopupPanel = GameObject.Find("Canvas").transform.FindChild("CommonPopupPanel");
			commonPopupPanel.gameObject.SetActive(true);
			GameObject obj = Instantiate(commonInformationPopup);
			obj.transform.SetParent(commonPopupPanel);
			obj.transform.localScale = Vector3.one;
			obj.GetComponent<CommonPopup_V3>().Init(PresentSceneContent_V3.getPresentTypeName(presentData) + "が\n上限に達しているため受け取れません。");
			return;
		}

		PresentBoxSceneManager_V3 presentBoxSceneManager = GameObject.Find("PresentBoxSceneManager").GetComponent<PresentBoxSceneManager_V3>();
		List<string> list = new List<string> { presentData.id };
		// The threads are added in list order: ticket first, then the receive request, the
		// save-data reload and finally the refresh callback.
		NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_PRESENTS, false, string.Empty));
		NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createReceivePresentsThread(list, (int)getItemKind(), NetworkSetting.IS_DUMMY_CONNECT_PRESENTS));
		NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createLoadSaveDataThread(false));
		NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createCallBackThread(delegate() {
			// presentBoxSceneManager is looked up before the threads start, and the callback uses
			// that captured reference.
			presentBoxSceneManager.UpdatePresentPopup(presentBoxSceneManager.GetCurrentOffsetNum());
		}));
		NetworkManager_V3.Instance.StartConnet();

		transform.parent.GetComponent<StatusPopup_V3>().Disappear();
	}

	/// <summary>
	/// MS・戦艦・キャラ・OP・アイテム以外は etc. として受け取る
	/// </summary>
	private PresentBoxSceneManager_V3.ItemKind getItemKind()
	{
		// The range test treats every value from Unit through Item as a valid ItemKind and casts
		// it directly.
		if (presentData.type >= (int)PresentBoxSceneManager_V3.ItemKind.Unit && presentData.type <= (int)PresentBoxSceneManager_V3.ItemKind.Item)
		{
			return (PresentBoxSceneManager_V3.ItemKind)presentData.type;
		}
		return PresentBoxSceneManager_V3.ItemKind.etc;
	}
}
