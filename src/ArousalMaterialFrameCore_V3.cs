/*
 * Sets up one material slot on the training screen's material selection. InitMaterialFrame finds
 * child UI components by path and looks up the item's name and icon. It reads the owned count from
 * user save data and compares it with the required count. The result is reported once through the
 * CheckDelegate callback and shown by a gray overlay plus white or red need/possession texts. A
 * long tap builds a status popup from the stored item ID, so InitMaterialFrame must run first; a
 * plain tap does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

/*
 * 育成画面の育成素材選択のフレーム核
 */
public class ArousalMaterialFrameCore_V3 : TouchStatusPopup_V3 {

	//育成画面マネージャ 
	public ArousalSceneManager_V3 sceneManager {get; set;}

	//素材ステータスのプレファブ
	[SerializeField]
	private GameObject itemStatusPrefab;

	//素材名
	private string nameText = string.Empty;

	//適応するアイテムのID
	private string appliItemID;

	//必要素材数
	private int needMaterial;

	//所持素材数
	private int possessionMaterial;

	//素材の種類
	private byte materialType;

	//素材アイコンテクスチャのゲームオブジェクト
	private RawImage materialIconComponent;

	//素材名テキストのゲームオブジェクト
	private Text nameTextComponent;

	//必要素材数テキストのゲームオブジェクト
	private Text needMaterialTextComponent;

	/// <summary>
	/// Title and number texts under the Need and Possession children, recolored together to show
	/// whether the requirement is met.
	/// </summary>
	private Text needTitle;
	private Text needNum;
	private Text possessionTitle;
	private Text possessionNum;

	private CheckDelegate checkCallBack;

	/// <summary>
	/// 素材フレームを初期化
	/// </summary>
	public void InitMaterialFrame(string _appliItemID, int _needMaterial ,CheckDelegate checkCall)
	{
		appliItemID = _appliItemID;
		needMaterial = _needMaterial;

		// These child paths must match the prefab hierarchy; if FindChild finds nothing, the
		// following .gameObject access throws before any state is shown.
		materialIconComponent = this.transform.FindChild("MaterialIcon").gameObject.GetComponent<RawImage>();
		nameTextComponent = this.transform.FindChild("MaterialName").gameObject.GetComponent<Text>();
		needMaterialTextComponent = this.transform.FindChild("MaterialName/NeedMaterialLabel").gameObject.GetComponent<Text>();

		needTitle = this.transform.FindChild("Need/Title").gameObject.GetComponent<Text>();
		needNum = this.transform.FindChild("Need/Number").gameObject.GetComponent<Text>();
		possessionNum = this.transform.FindChild("Possession/Number").gameObject.GetComponent<Text>();
		possessionTitle = this.transform.FindChild("Possession/Title").gameObject.GetComponent<Text>();


		// 素材ID->素材名をItemテーブルから検索
		nameText = DataBaseV3Item.searchIDInfo(appliItemID).Name;

		//画像をtip/itemフォルダから取得
		string txFileName = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + appliItemID + ".png";
		materialIconComponent.texture = IResTextureManager.getTexture (txFileName);

		// The owned count is read once here and not refreshed, so the frame shows the count from
		// the moment of initialization.
		possessionMaterial = GlobalDatas_V3.m_userdata.searchAppliIDV3ItemSaveData(appliItemID);

        // Equal counts are enough. Need 3 with 3 owned hides the gray panel, turns the texts white
        // and reports true; 2 owned keeps it grayed and red and reports false.
        if (possessionMaterial >= _needMaterial)
        {
            transform.FindChild("GrayPanel").gameObject.SetActive(false);
            checkCall(true);


            needTitle.color = Color.white;
            needNum.color = Color.white;
            possessionTitle.color = Color.white;
            possessionNum.color = Color.white;
        }
        else
        {
            transform.FindChild("GrayPanel").gameObject.SetActive(true);
            checkCall(false);

            needTitle.color = Color.red;
            needNum.color = Color.red;
            possessionTitle.color = Color.red;
            possessionNum.color = Color.red;
        }

        nameTextComponent.text = nameText;
		// The name label shows the requirement as "×" plus the count, e.g. "×3", alongside the
		// separate Need number.
		needMaterialTextComponent.text = "×" + needMaterial.ToString();

		needNum.text = needMaterial.ToString();
		possessionNum.text = possessionMaterial.ToString();
	}

	/// <summary>
	/// 素材ステータスを表示
	/// </summary>
	protected override void LongTapEvent ()
	{
		// Finds the scene object named "Canvas" and its ListStatusPopupPanel child; the panel is
		// activated before the popup is parented under it.
		Transform popupPanelTransform = GameObject.Find("Canvas").transform.FindChild("ListStatusPopupPanel");
		ListIconData_V3 iconData = new ListIconData_V3();

		//インスタンスを親にセットし親のサイズからスケール、ポジションを設定
		popupPanelTransform.gameObject.SetActive(true);
		GameObject t_instObject = Instantiate(itemStatusPrefab);
		// Scale and position are reset after parenting so the popup sits at unit scale at the
		// panel's origin.
		t_instObject.transform.SetParent(popupPanelTransform);
		t_instObject.transform.localScale = Vector3.one;
		t_instObject.transform.localPosition = Vector3.zero;
	
		DataBaseV3Item.V3ItemInfo t_itemInfo = DataBaseV3Item.searchIDInfo(appliItemID);
		iconData.ItemTitle = t_itemInfo.Name;
		// The popup reads the owned count again instead of using possessionMaterial, so it
		// reflects save data at the time of the long tap.
		iconData.ItemCount = GlobalDatas_V3.m_userdata.searchAppliIDV3ItemSaveData(appliItemID);
		iconData.ItemInformation = t_itemInfo.description;

		string txFileName = string.Empty;
		txFileName = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + appliItemID + ".png";
		iconData.texture = IResTextureManager.getTexture (txFileName);
		t_instObject.GetComponent<ListItemStatusPopup_V3> ().SetIconData (iconData);
		t_instObject.GetComponent<ListItemStatusPopup_V3> ().Appear (false);
	}

	/// <summary>
	/// A plain tap has no effect on this frame; only the long tap opens the status popup.
	/// </summary>
	protected override void TapEvent ()
	{
	}


    /// <summary>
    /// Receives true when the owned count is at least the required count, otherwise false.
    /// </summary>
    public delegate void CheckDelegate(bool checkFlg);

}
