using UnityEngine;
using UnityEngine.UI;

public class MaintenancePopup_V3 : MonoBehaviour {
	public static string m_MaintenanceURL = string.Empty;
	
	/// <summary>
	/// Raises the re communication button event.
	/// </summary>
	public void ReCommunicationButton() {
		// Both flags are cleared before any reconnect so the restarted connection does not begin
		// in maintenance or error state; with no queued thread objects nothing reconnects.
		NetworkManager_V3.Instance.maintenanceFlg = false;
		NetworkManager_V3.Instance.isError = false;

        //エラー時
        //回線切れ→繋ぎ直し
        //通常時
		//メンテナンス通知の時に次の処理がなかったら繋がずにメッセージチェッカーに戻るように
        if (NetworkManager_V3.Instance.networkThreadObjectList.Count != 0) {
			if(ConnectCanvas_V3.Instance != null) {
				ConnectCanvas_V3.Instance.StartConnection (null);
			}
			NetworkManager_V3.Instance.StartConnet ();
		}
		
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Raises the detail button event.
	/// </summary>
	public void DetailButton(){
		if( m_MaintenanceURL!= null ){
			Application.OpenURL(m_MaintenanceURL);
		}
	}


	public Text codeText;
	public Text qNameText;
}
