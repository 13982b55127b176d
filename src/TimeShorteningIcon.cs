/*
 * Sets up a ticket icon and opens a status popup for it when clicked. SetTickeIconData stores the
 * data, ticket ID, count and callback, fills the item ID and name from DataBaseV3Item, and adds
 * OnClickIcon to the button. OnClickIcon creates the popup under TicketStatusPopupPanel in Canvas,
 * copies the count and the current RawImage texture into the data, and passes it on with the
 * callback.
 */
using UnityEngine;
using UnityEngine.UI;
using Constants;

/// <summary>
/// 種別毎のスクリプトを記載する場合は、このクラスに記載せず、
/// 種別毎のクラスを作成して継承してください。
/// </summary>
public class TimeShorteningIcon : MonoBehaviour {
	[SerializeField]private GameObject statusPopupPrefab;
	ListIconData_V3 iconData;
	string ticketID;
	int itemCount;
	DevelopUSEItemStatusPopup_V3.USEButtonDelegate CallBackDelegate;


	void Start () {
	}


	void Update () {
	
	}
	public void SetTickeIconData(ListIconData_V3 in_data,string in_ticketID,DevelopUSEItemStatusPopup_V3.USEButtonDelegate in_callBackDelegate,int count=0,Texture in_texture=null){
		iconData=in_data;
		ticketID=in_ticketID;
		CallBackDelegate=in_callBackDelegate;
		DataBaseV3Item.V3ItemInfo itemInfo=DataBaseV3Item.searchIDInfo(in_ticketID);
		iconData.ItemID=itemInfo.ID;
		itemCount=count;
		iconData.ItemInformation=itemInfo.name;
		iconData.texture=in_texture;
		// Each call adds one more listener; a single call per icon gives one popup per click.
		GetComponent<UnityEngine.UI.Button>().onClick.AddListener( OnClickIcon );
	}
	/// <summary>
	/// クリックイベント
	/// </summary>
	public void OnClickIcon() {
		Transform canvasTransform = GameObject.Find("Canvas").transform;
		Transform lisTransform = canvasTransform.FindChild("TicketStatusPopupPanel");
		lisTransform.gameObject.SetActive(true);
		GameObject go = Instantiate(statusPopupPrefab);
		// Setting parent this way keeps the world position, so the local position and scale are
		// reset to zero and one right after.
		go.transform.parent = lisTransform;
		go.transform.localPosition=new Vector3(0f,0f,0f);
		go.transform.localScale = new Vector3(1f,1f,1f);
		iconData.ItemCount=itemCount;
		// The texture is read from the RawImage at click time and replaces the one set in
		// SetTickeIconData.
		iconData.texture = this.gameObject.GetComponent<RawImage>().texture;
		go.GetComponent<DevelopUSEItemStatusPopup_V3>().SetIconData(iconData,CallBackDelegate,ticketID);
		go.GetComponent<DevelopUSEItemStatusPopup_V3>().Appear();
	}
}
