/*
 * Drives the shop scene. On start it queues a ticket-fetch network thread, starts the purchase
 * connection and network processing, initializes purchasing, shows the user's money and opens the
 * shop view. The button view and the shop/possession panels are toggled against each other. The
 * item shop, exchange and settlement buttons check reachability first: offline, they set error
 * fields on NetworkManager_V3; online, they open a web view at a URL.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopSceneManager_V3 : MonoBehaviour {
	[SerializeField]
	private GPShopController_V3 gpController;

	[SerializeField]
	private GameObject buttonViewPanel;

	[SerializeField]
	private GameObject shopViewPanel;
    [SerializeField]
    private GameObject possessionPanel;
    public Text moneyText;

	// Use this for initialization
	void Start () {
		// The ticket thread is added to the list before StartConnet is called, so it is in the
		// list when connections start.
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add( SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE, false, string.Empty) );
		gpController.startBuyConnet ();
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
		gpController.initPurchase ();

        // Money is read once at start; nothing in this class updates the text afterwards.
        moneyText.text = GlobalDatas.m_userdata.m_money.ToString();

		// OnClickShop also plays the confirm sound, so the scene opens with it.
		OnClickShop();
	}

	public void OnClickHomeButton(){
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_Off_SE);
		// Home acts as back. From the shop view it restores the button view, and only from the
		// button view does it leave the scene.
		if(shopViewPanel.activeSelf == true){
			buttonViewPanel.SetActive(true);
			shopViewPanel.SetActive(false);
            possessionPanel.SetActive(false);
		}
		else{
			// The scene load runs inside the callback handed to StartConnection, not immediately.
			SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.StartConnection(delegate
			{
				Application.LoadLevel("QuestInformationScene_V3");
			});
		}
	}

	public void OnClickItemShop(){
		// Offline, this method only sets the error flag, message and popup kind on
		// NetworkManager_V3; no web view is opened and no sound plays.
		if (Application.internetReachability == NetworkReachability.NotReachable){
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.showErrorPopup = true;
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.errorMessage = "サーバーへの通信エラーが発生しました。\n再度通信を行いますか？\n(電波の良い場所で、再度通信を行ってください。)";
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.errorPopupType = ErrorPopup_V3.Kind.Type2;
		}else {
			SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);

			PrilaLio.GameConnectUrlmake make = new PrilaLio.GameConnectUrlmake();
			// The shop URL combines the SHOP endpoint with the stored user ID and TermID.
			string view_url = make.makeURI(NetworkConnectList.SHOP ,LocalSaveData.getUserID() ,LocalSaveData.getTermID());
			SingletonMonoBehaviour<WebViewManager_V3>.Instance.Init (view_url);	
		}
	}

	public void OnClickExchange(){
		if (Application.internetReachability == NetworkReachability.NotReachable){
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.showErrorPopup = true;
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.errorMessage = "サーバーへの通信エラーが発生しました。\n再度通信を行いますか？\n(電波の良い場所で、再度通信を行ってください。)";
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.errorPopupType = ErrorPopup_V3.Kind.Type2;
		}else{
			SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);


			PrilaLio.GameConnectUrlmake make = new PrilaLio.GameConnectUrlmake();
			// The same as the item shop, but built from the EXCHANGE endpoint.
			string view_url = make.makeURI(NetworkConnectList.EXCHANGE ,LocalSaveData.getUserID(), LocalSaveData.getTermID());
			SingletonMonoBehaviour<WebViewManager_V3>.Instance.Init (view_url);
		}
	}

	public void OnClickShop(){
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);		
		buttonViewPanel.SetActive(false);
		shopViewPanel.SetActive(true);
        possessionPanel.SetActive(true);
	}

	public void OnClickSettlement(){
		// Unlike the item shop and exchange buttons, settlement plays the confirm sound before the
		// reachability check, so it sounds even when offline.
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);		
		if (Application.internetReachability == NetworkReachability.NotReachable){
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.showErrorPopup = true;
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.errorMessage = "サーバーへの通信エラーが発生しました。\n再度通信を行いますか？\n(電波の良い場所で、再度通信を行ってください。)";
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.errorPopupType = ErrorPopup_V3.Kind.Type2;
		}else {
		PrilaLio.GameConnectUrlmake make = new PrilaLio.GameConnectUrlmake();
		// The SETTLEMENT constant is passed to the web view as it stands, without the user ID or
		// TermID.
		string view_url = NetworkConnectList.SETTLEMENT;
		SingletonMonoBehaviour<WebViewManager_V3>.Instance.Init (view_url);
		}
	}

}
