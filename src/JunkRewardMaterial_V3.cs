/*
 * An icon for one reward material. Its setters show an icon, a name and counts, and a tap or long
 * tap opens an item status popup for appliItemID. The popup takes its details from the item
 * database and the user's save data, and builds its texture path the same way as the reward
 * animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class JunkRewardMaterial_V3 : TouchStatusPopup_V3
{
	public string appliItemID;

	//アイテムステータスポップアップ.
	[SerializeField]
	GameObject itemStatusPrefab;

	[SerializeField]
	private Transform m_myTransform;

	[SerializeField]
	private RawImage m_rewardIcon;

	[SerializeField]
	private Text m_rewardName;

	[SerializeField]
	private Text m_rewardNum;

	[SerializeField]
	private Text m_materialNum;

	/// <summary>
	/// Resetting scale and position after reparenting puts the icon at the parent's origin at unit
	/// size.
	/// </summary>
	public void Initialize( Transform parent )
	{
		m_myTransform.SetParent(parent);
		m_myTransform.localScale = Vector3.one;
		m_myTransform.localPosition = Vector3.zero;
	}

    /// <summary>
    /// A plain tap does the same as a long tap.
    /// </summary>
    protected override void TapEvent()
    {
        LongTapEvent();
    }

	//ロングタップでアイテムステータスポップアップ.
	protected override void LongTapEvent()
	{
		// This needs an object named Canvas with a child named ListStatusPopupPanel. The panel is
		// turned on before the new popup is placed under it.
		Transform parentTransform = GameObject.Find("Canvas").transform.FindChild("ListStatusPopupPanel");
		ListIconData_V3 listData = new ListIconData_V3();

		parentTransform.gameObject.SetActive(true);

		GameObject popup = Instantiate(itemStatusPrefab);
		popup.transform.SetParent(parentTransform);
		popup.transform.localScale = Vector3.one;
		popup.transform.localPosition = Vector3.zero;

		//IDからアイテム情報を検索
		DataBaseV3Item.V3ItemInfo itemInfo = DataBaseV3Item.searchIDInfo(appliItemID);
		listData.ItemTitle = itemInfo.Name;
		listData.ItemCount = GlobalDatas_V3.m_userdata.searchAppliIDV3ItemSaveData( appliItemID );
		listData.ItemInformation = itemInfo.description;
		
		//イメージ.
		string path = GameResourcesRoot.TEXTURE_PATH +  "tip/item/it_" + appliItemID + ".png";
		listData.texture = IResTextureManager.getTexture (path);
		
		//出現させる
		popup.GetComponent<ListItemStatusPopup_V3>().SetIconData(listData);
		popup.GetComponent<ListItemStatusPopup_V3>().Appear(false);
	}

	public void SetImage( Texture texture )
	{
		m_rewardIcon.texture = texture;
	}

	public void SetRewardName( string name )
	{
		m_rewardName.text = name;
	}

	public void SetRewardNum( string num )
	{
		m_rewardNum.text = num;
	}

	public void SetMaterial( string material )
	{
		m_materialNum.text = material;
	}
}
