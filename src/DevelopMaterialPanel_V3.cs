/*
 * Shows one required material for a development recipe. The caller passes an ID and a required
 * count to InitMaterialFrame, which sorts the ID with GroupCheck, loads its icon, name and owned
 * count, and colours the text through UpdateText. The four core item groups are counted straight
 * from save data and reported to the check callback at once. Character and unit cards must be
 * picked instead: a tap fills the shared MaterialListPopup_V3 with owned cards, and the selection
 * comes back through GetSelectMaterialCardList to the list callback. A long tap builds a status
 * popup under the canvas, chosen by the material's group.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 純粋に素材を表示するためのクラス。本来ならコンポーネントごとに分けた方がいいかも。
/// 1個選択してリストに値を返すのがipackageListInCanvasの役目。
/// リストの値を足して必要な個数があるか、リストを空にしたらその分表示を増やしたらよろし。
/// </summary>
public class DevelopMaterialPanel_V3 : TouchStatusPopup_V3
{
    /// <summary>
    /// 必要アイテムのAppliID
    /// </summary>
    [SerializeField]
    private string appliItemID;
    /// <summary>
    /// 必要素材数
    /// </summary>
    [SerializeField]
    private int needMaterial = 0;
    /// <summary>
    /// 所持している素材数
    /// </summary>
    [SerializeField]
    private int possessionMaterial = 0;
    /// <summary>
    /// 素材種類 0;item 1;MS 2;Chara
    /// </summary>
    [SerializeField]
    private byte materialType = 0;
    /// <summary>
    /// 名前
    /// </summary>
    [SerializeField]
    private string nameText = string.Empty;
    /// <summary>
    /// 素材画像
    /// </summary>
    [SerializeField]
    private RawImage materialIconComponent;
    /// <summary>
    /// 必要素材を表示するテキスト
    /// </summary>
    [SerializeField]
    private Text needMaterialTextComponent;
    /// <summary>
    /// 所持素材を表示するテキスト
    /// </summary>
    [SerializeField]
    private Text possessionTextComponent;
    /// <summary>
    /// Itemのステータス表示Prefab
    /// </summary>
    [SerializeField]
    private GameObject itemStatusPrefab;
    /// <summary>
    /// MSのステータス表示Prefab
    /// </summary>
    [SerializeField]
    private GameObject msStatusPrefab;
    /// <summary>
    /// Charのステータス表示Prefab
    /// </summary>
    [SerializeField]
    private GameObject charStatusPrefab;
    /// <summary>
    /// 素材を選択させるポップアップ
    /// </summary>
    private MaterialListPopup_V3 materialListPopup;
    /// <summary>
    /// 素材選択後にフレームに返す処理
    /// </summary>
    private CallBackDelegate listCallBack;

    /// <summary>
    /// チェック用コールバック
    /// </summary>
    private CheckCallBackDelegate checkCallBack;
    /// <summary>
    /// 紐付いている強化素材群
    /// </summary>
    private ArousalMaterialGroup materialGroup;

    /// <summary>
    /// Shown as the icon by InitMaterialFrame when GroupCheck returns NULL.
    /// </summary>
    [SerializeField]
    private Texture testTexture;

    /// <summary>
    /// 再構成用
    /// </summary>
    public enum ArousalMaterialGroup
    {
        /// <summary>
        /// The members take the values 0 to 6, matching the numbers in these comments; GroupCheck
        /// returns NULL for any ID below its lowest range.
        /// </summary>
        NULL,                       // 例外参照
        CHAR_SERIES_CORE,           // 1;キャラシリーズコア
        UNIT_SERIES_CORE,           // 2;機体シリーズコア
        CHAR_ADD_CORE,              // 3;キャラ追加コア
        UNIT_ADD_CORE,              // 4;機体追加コア
        CHAR_MATERIAL_CARD,         // 5;キャラ強化用
        UNIT_MATERIAL_CARD,         // 6;機体強化用
    }

    /// <summary>
    /// 強化素材選択コールバック
    /// </summary>
    public delegate void CallBackDelegate(KeyValuePair<string, List<string>> itemIDPair);

    /// <summary>
    /// 強化素材が足りているかどうか返すコールバック。
    /// これで開発ボタンのActivebilityを弄る
    /// </summary>
    public delegate void CheckCallBackDelegate(bool checkBool);

    /// <summary>
    /// 強化素材帯初期化
    /// </summary>
    /// <param name="_appliItemID">アプリケーションが識別するID</param>
    /// <param name="_needMaterial">必要素材数</param>
    public void InitMaterialFrame(string _appliItemID, int _needMaterial, MaterialListPopup_V3 materialList, CallBackDelegate callBack, CheckCallBackDelegate checkDelegate)
    {
        // Both delegates are stored before the switch. The core branches call checkCallBack during
        // this call, and GetSelectMaterialCardList calls listCallBack later. Neither is checked
        // for null, so callers must pass real delegates.
        listCallBack = callBack;                // 並び帯に選択したカードデータを渡すコールバックを登録
        checkCallBack = checkDelegate;          // チェック用コールバック

        appliItemID = _appliItemID;             // 設定
        needMaterial = _needMaterial;           // 設定
        // Cleared so a re-init starts from zero and without the overlay before the branch fills in
        // the owned count and the type.
        possessionMaterial = 0;
        materialType = 0;
        // Children are found by name, so GrayPanel and CardSelectAnime must sit directly under
        // this transform; the card branches below switch them back on.
        transform.FindChild("GrayPanel").gameObject.SetActive(false);
        transform.FindChild("CardSelectAnime").gameObject.SetActive(false);
        possessionTextComponent.gameObject.SetActive(true);
        materialListPopup = materialList;       // 設定

        string textureUrl = string.Empty;
        // GroupCheck parses the ID as a long, so a non-numeric appliItemID throws here, after the
        // fields above are already set but before the icon or text change.
        materialGroup = GroupCheck(appliItemID);
        switch (materialGroup)
        {
            // The four core groups share one path. Each takes the item name, the icon under
            // tip/item/it_<ID>.png and the owned count from V3 item save data, then reports at
            // once whether it is enough. For example, need 3 and own 2 calls checkCallBack(false).
            // materialType stays 0, so TapEvent ignores these groups.
            case ArousalMaterialGroup.CHAR_SERIES_CORE:
                nameText = DataBaseV3Item.searchIDInfo(appliItemID).Name;
                textureUrl = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + appliItemID + ".png";
                materialIconComponent.texture = IResTextureManager.getTexture(textureUrl);
                possessionMaterial = GlobalDatas_V3.m_userdata.searchAppliIDV3ItemSaveData(appliItemID);
                checkCallBack(needMaterial <= possessionMaterial);
                break;
            case ArousalMaterialGroup.UNIT_SERIES_CORE:
                nameText = DataBaseV3Item.searchIDInfo(appliItemID).Name;
                textureUrl = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + appliItemID + ".png";
                materialIconComponent.texture = IResTextureManager.getTexture(textureUrl);
                possessionMaterial = GlobalDatas_V3.m_userdata.searchAppliIDV3ItemSaveData(appliItemID);
                checkCallBack(needMaterial <= possessionMaterial);
                break;
            case ArousalMaterialGroup.CHAR_ADD_CORE:
                nameText = DataBaseV3Item.searchIDInfo(appliItemID).Name;
                textureUrl = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + appliItemID + ".png";
                materialIconComponent.texture = IResTextureManager.getTexture(textureUrl);
                possessionMaterial = GlobalDatas_V3.m_userdata.searchAppliIDV3ItemSaveData(appliItemID);
                checkCallBack(needMaterial <= possessionMaterial);
                break;
            case ArousalMaterialGroup.UNIT_ADD_CORE:
                nameText = DataBaseV3Item.searchIDInfo(appliItemID).Name;
                textureUrl = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + appliItemID + ".png";
                materialIconComponent.texture = IResTextureManager.getTexture(textureUrl);
                possessionMaterial = GlobalDatas_V3.m_userdata.searchAppliIDV3ItemSaveData(appliItemID);
                checkCallBack(needMaterial <= possessionMaterial);
                break;
            // Card materials show the overlay and hide the owned text until enough cards are
            // chosen in the popup. checkCallBack is not called in this branch. int.Parse requires
            // the ID to fit in an int, while LongTapEvent parses the same ID as a long.
            case ArousalMaterialGroup.CHAR_MATERIAL_CARD:
                textureUrl = GameResourcesRoot.TEXTURE_PATH + "tip/chara/ct_" + appliItemID + ".png";
                materialIconComponent.texture = IResTextureManager.getTexture(textureUrl);
                nameText = DataBaseChara.searchIDInfo(int.Parse(appliItemID)).Name;
                possessionMaterial = GlobalDatas_V3.m_userdata.searchAppliIDCharaSaveData(appliItemID);

                transform.FindChild("GrayPanel").gameObject.SetActive(true);
                transform.FindChild("CardSelectAnime").gameObject.SetActive(true);
                possessionTextComponent.gameObject.SetActive(false);
                // Only the two card branches make the Button interactable; the core branches leave
                // it unchanged, even after a re-init from a card ID.
                GetComponent<Button>().interactable = true;
                // In TapEvent, value 2 selects the character list and value 1, set in the unit
                // branch, selects the unit list.
                materialType = 2;
                break;
            case ArousalMaterialGroup.UNIT_MATERIAL_CARD:
                textureUrl = GameResourcesRoot.TEXTURE_PATH + "tip/unit/mst_" + appliItemID + ".png";
                materialIconComponent.texture = IResTextureManager.getTexture(textureUrl);
                nameText = DataBaseUnit.searchIDInfo(int.Parse(appliItemID)).Name;
                possessionMaterial = GlobalDatas_V3.m_userdata.searchAppliIDUnitSaveData(appliItemID);

                transform.FindChild("GrayPanel").gameObject.SetActive(true);
                transform.FindChild("CardSelectAnime").gameObject.SetActive(true);
                possessionTextComponent.gameObject.SetActive(false);
                GetComponent<Button>().interactable = true;
                materialType = 1;
                break;
            // NULL group, for example ID 12345. testTexture is shown, nameText keeps its value
            // from any earlier init, no callback fires, and materialType 0 makes taps do nothing.
            default:
                materialIconComponent.texture = testTexture;
                possessionMaterial = 0;
                break;
        }

        // Runs after the switch so the colours match the count just loaded.
        UpdateText();
    }

    /// <summary>
    /// タップしたとき
    /// </summary>
    protected override void TapEvent()
    {
        // Only card materials respond to a tap; materialType 0 (core items or NULL) falls through
        // both branches.
        if (materialType == 1)
        {
            List<UnitData> dataList = new List<UnitData>();
            // The IDs listed under this appliItemID are turned into UnitData one at a time through
            // GlobalDatas, not GlobalDatas_V3.
            foreach (string itemIDString in GlobalDatas_V3.m_userdata.searchAppliIDUnitListData(appliItemID))
            {
                dataList.Add(GlobalDatas.m_userdata.searchItemIDUnitSaveData(itemIDString));
            }
            // The popup receives needMaterial as the number to pick and GetSelectMaterialCardList
            // as the callback, which takes the list of chosen ID strings.
            materialListPopup.setScrollView(dataList, needMaterial, GetSelectMaterialCardList);
        }
        else if (materialType == 2)
        {
            // Same flow as the unit branch, but it builds CharData from the character lists.
            List<CharData> dataList = new List<CharData>();
            foreach (string itemIDString in GlobalDatas_V3.m_userdata.searchAppliIDCharaListData(appliItemID))
            {
                dataList.Add(GlobalDatas.m_userdata.searchItemIDCharaSaveData(itemIDString));
            }
            materialListPopup.setScrollView(dataList, needMaterial, GetSelectMaterialCardList);
        }
    }

    /// <summary>
    ///   ロングタップステータスポップアップ
    /// </summary>
    protected override void LongTapEvent()
    {
        // CanvasのStatusPopupPanel取得
        Transform canvasStatusPopupPanelTransform = GameObject.Find("Canvas").transform.FindChild("StatusPopupPanel");
        // One ListIconData_V3 is filled in per group. Core items get a title, owned count,
        // description and texture; card popups get only the ID.
        ListIconData_V3 data = new ListIconData_V3();
        // 独自生成するポップアップなのでGameObject型
        GameObject statusPopup;
        switch (materialGroup)
        {
            case ArousalMaterialGroup.CHAR_SERIES_CORE:
            case ArousalMaterialGroup.UNIT_SERIES_CORE:
            case ArousalMaterialGroup.CHAR_ADD_CORE:
            case ArousalMaterialGroup.UNIT_ADD_CORE:
                // Activeにしてから処理(ンカーブレット教典)
                canvasStatusPopupPanelTransform.gameObject.SetActive(true);
                // The new popup is parented to StatusPopupPanel, and its scale and local position
                // are then reset. This places it at the panel centre at unit scale, whatever world
                // transform SetParent kept.
                statusPopup = Instantiate(itemStatusPrefab);
                statusPopup.transform.SetParent(canvasStatusPopupPanelTransform);
                statusPopup.transform.localScale = Vector3.one;
                statusPopup.transform.localPosition = Vector3.zero;
                DataBaseV3Item.V3ItemInfo item = DataBaseV3Item.searchIDInfo(appliItemID);
                data.ItemTitle = item.Name;
                // The owned count is read fresh here, so it can differ from possessionMaterial if
                // save data changed after InitMaterialFrame.
                data.ItemCount = GlobalDatas_V3.m_userdata.searchAppliIDV3ItemSaveData(appliItemID);
                data.ItemInformation = item.description;
                string textureURL = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + appliItemID + ".png";
                /*  アイテム系画像は何故か再構成する問題が未確認なためJumpWhenDisable1_5fは未使用  */
                data.texture = IResTextureManager.getTexture(textureURL);
                statusPopup.GetComponent<ListItemStatusPopup_V3>().SetIconData(data);
                statusPopup.GetComponent<ListItemStatusPopup_V3>().Appear(false);
                break;
            case ArousalMaterialGroup.CHAR_MATERIAL_CARD:
                // Activeにしてから処理(ンカーブレット教典)
                canvasStatusPopupPanelTransform.gameObject.SetActive(true);
                statusPopup = Instantiate(charStatusPrefab);
                statusPopup.transform.SetParent(canvasStatusPopupPanelTransform);
                statusPopup.transform.localScale = Vector3.one;
                statusPopup.transform.localPosition = Vector3.zero;
                DataBaseChara.CharaInfo character = DataBaseChara.searchIDInfo(long.Parse(appliItemID));
                // The ID is parsed as a long here, unlike the int.Parse used for the same ID in
                // InitMaterialFrame.
                data.ID = long.Parse(appliItemID);

                statusPopup.GetComponent<ListCharacterStatusPopup_V3>().SetIconData(data);
                statusPopup.GetComponent<ListCharacterStatusPopup_V3>().Appear(false);
                break;
            case ArousalMaterialGroup.UNIT_MATERIAL_CARD:
                // Activeにしてから処理(ンカーブレット教典)
                canvasStatusPopupPanelTransform.gameObject.SetActive(true);
                statusPopup = Instantiate(msStatusPrefab);
                statusPopup.transform.SetParent(canvasStatusPopupPanelTransform);
                statusPopup.transform.localScale = Vector3.one;
                statusPopup.transform.localPosition = Vector3.zero;
                DataBaseUnit.UnitInfo unit = DataBaseUnit.searchIDInfo(long.Parse(appliItemID));
                data.ID = long.Parse(appliItemID);
                statusPopup.GetComponent<ListStatusPopup_V3>().SetIconData(data);
                statusPopup.GetComponent<ListStatusPopup_V3>().Appear(false);
                break;
            // NULL group: no popup is created and the panel is left as it was.
            default:
                break;
        }
    }

    /// <summary>
    /// 素材を取得したらコールバック
    /// </summary>
    /// <param name="materialCardList"></param>
    private void GetSelectMaterialCardList(List<string> materialCardList)
    {
        // This compares the number of selected cards with the need, not the owned count. For
        // example, with a need of 2, choosing 2 cards clears the overlay and shows the owned text,
        // while choosing 1 brings the overlay back. An empty list with needMaterial 0 also counts
        // as enough.
        if (materialCardList.Count >= needMaterial)
        {
            transform.FindChild("GrayPanel").gameObject.SetActive(false);
            transform.FindChild("CardSelectAnime").gameObject.SetActive(false);
            possessionTextComponent.gameObject.SetActive(true);
        }
        else
        {
            transform.FindChild("GrayPanel").gameObject.SetActive(true);
            transform.FindChild("CardSelectAnime").gameObject.SetActive(true);
            possessionTextComponent.gameObject.SetActive(false);
        }

        // The list is passed on whether or not it is enough. It is keyed by appliItemID, so frames
        // that share one callback can be told apart.
        listCallBack(new KeyValuePair<string, List<string>>(appliItemID, materialCardList));   // 渡す
    }

    /// <summary>
    /// ここで種類を分類
    /// </summary>
    /// <param name="appliID"></param>
    /// <returns></returns>
    public static ArousalMaterialGroup GroupCheck(string appliID)
    {
        // The checks run from the highest bound down, so each ID falls into the first range it
        // reaches. IDs of 9000000000 and up are CHAR_SERIES_CORE, and 8000000000 to 8999999999 are
        // UNIT_SERIES_CORE. For example, 35000000 is UNIT_MATERIAL_CARD, while 45000000 and even
        // 5000000000 are CHAR_MATERIAL_CARD. The long type holds these ten-digit IDs; null or
        // non-numeric input throws.
        long id = long.Parse(appliID);
        if (id >= 9000000000)
        {
            return ArousalMaterialGroup.CHAR_SERIES_CORE;
        }
        else if (id >= 8000000000)
        {
            return ArousalMaterialGroup.UNIT_SERIES_CORE;
        }
        else if (id >= 7000000000)
        {
            return ArousalMaterialGroup.CHAR_ADD_CORE;
        }
        else if (id >= 6000000000)
        {
            return ArousalMaterialGroup.UNIT_ADD_CORE;
        }
        else if (id >= 40000000)
        {
            return ArousalMaterialGroup.CHAR_MATERIAL_CARD;
        }
        else if (id >= 30000000)
        {
            return ArousalMaterialGroup.UNIT_MATERIAL_CARD;
        }
        else
        {
            // Negative IDs and anything below 30000000 end here.
            return ArousalMaterialGroup.NULL;
        }
    }

    /// <summary>
    /// テキスト更新
    /// </summary>
    private void UpdateText()
    {
        // For example, need 3 and own 1 display "×3" and "所持:1".
        needMaterialTextComponent.text = "×" + needMaterial.ToString();
        possessionTextComponent.text = "所持:" + possessionMaterial.ToString();

        // 足りなかったら
        if (needMaterial > possessionMaterial)
        {
            // A shortfall, such as need 3 and own 1, turns both texts red and greys the icon.
            // Equal counts, such as 3 and 3, take the white branch, which also resets colours left
            // by an earlier init.
            needMaterialTextComponent.color = Color.red;
            possessionTextComponent.color = Color.red;
            materialIconComponent.color = Color.gray;
        }
        else
        {
            needMaterialTextComponent.color = Color.white;
            possessionTextComponent.color = Color.white;
            materialIconComponent.color = Color.white;
        }
    }
}
