/*
 * Holds the item ID and kind for one result icon and opens a status popup for it. Taps and long
 * taps both go to LongTapEvent, which skips "0" or empty IDs. It builds ListIconData_V3 through
 * SetIconData according to icon_date, and places a new status prefab under
 * Canvas/ListStatusPopupPanel.
 */
using UnityEngine;
using PrilaLio.GameConnect;

//==============================================================
/**
 * リザルト用リストアイテムのデータを保持するクラス.
 * 
 * @date    2014/11/11
 */
//------------------------------------------------------
/** 変更履歴
 * 2014/11/11 リリース用に新規作成.
 */
//==============================================================
public class ResultIconController_V3 : TouchStatusPopup_V3 {

	/// <summary>
	/// アイテムID.
	/// </summary>
	public string itemID;

	/// <summary>
	/// アイテムデータ種別.
	/// </summary>
	public ICON_DATE icon_date;

	/// <summary>
	/// ステータスポップアッププレファブ.
	/// </summary>
	[SerializeField]
	private GameObject statusPrefab;

	/// <summary>
	/// タップイベント.
	/// </summary>
	protected override void TapEvent()
	{
		// A short tap opens the same popup as a long tap.
		LongTapEvent ();
	}
	
	/// <summary>
	/// ロングタップイベント.
	/// </summary>
	protected override void LongTapEvent()
	{
		if ( itemID == "0" || string.IsNullOrEmpty(itemID) == true )
			return;

		// The scene needs an object named Canvas with a ListStatusPopupPanel child, and the panel
		// is activated before the popup is attached to it.
		Transform panel = GameObject.Find ( "Canvas" ).transform.FindChild ( "ListStatusPopupPanel" );
		ListIconData_V3 data = this.SetIconData( icon_date, itemID );
		panel.gameObject.SetActive(true);
		
		GameObject prefab = Instantiate( statusPrefab );
		prefab.transform.SetParent(panel);
		prefab.transform.localScale = Vector3.one;
		prefab.transform.localPosition = Vector3.zero;
		
		// This is set after SetIconData, so it replaces any ID set there, and long.Parse throws on
		// an ID that is not a number.
		data.ID = long.Parse ( itemID );
		prefab.GetComponent<StatusPopup_V3>().SetIconData(data);
		prefab.GetComponent<StatusPopup_V3>().Appear( false );
	}

	private ListIconData_V3 SetIconData( ICON_DATE data, string item_id )
	{
		ListIconData_V3 temp = new ListIconData_V3();
		// The ace kinds build objects from the item ID, while the other kinds look up existing
		// save data. A kind not listed here leaves the data empty.
		switch ( data )
		{
		case ICON_DATE.ACE_CHARCTER:
			temp.IconAceCaraObject = AceCharaObject.createObject(item_id);
			break;
		case ICON_DATE.ACE_UNIT:
			temp.IconAceUnitObject = AceMSObject.createObject(item_id);
			break;
		case ICON_DATE.CHARCTER:
			temp.IconCaraData = GlobalDatas.m_userdata.searchItemIDCharaSaveData(item_id);
			break;
		case ICON_DATE.UNIT:
			temp.IconUnitData = GlobalDatas.m_userdata.searchItemIDUnitSaveData(item_id);
			break;
		case ICON_DATE.WARSHIP:
			temp.IconShipData = GlobalDatas.m_userdata.searchItemIDShipSaveData(item_id);
			break;
		case ICON_DATE.OP:
			temp.iconOpData = GlobalDatas.m_userdata.searchItemIDOpSaveData(item_id);
			temp.ID = temp.iconOpData.id;
			break;
		}
		return temp;
	}

	/// <summary>
	/// アイコンデータ種別.
	/// </summary>
	public enum ICON_DATE
	{
		/// <summary>
		/// Unity stores enum fields as their numbers, so renumbering these values changes what
		/// existing prefabs select.
		/// </summary>
		ACE_CHARCTER = 0,		//エースキャラ.
		ACE_UNIT = 1,			//エースユニット.
		CHARCTER = 2,			//通常キャラ.
		UNIT = 3,				//通常ユニット.
		WARSHIP = 4,			//母艦.
		OP = 5,					//オプション.
	};
}
