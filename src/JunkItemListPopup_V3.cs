/*
 * Lists the user's saved items whose IDs are in a fixed list, shown in an EditListScroll_V3 popup.
 * Tapping one opens a DevelopUSEItemStatusPopup_V3 for that item. Confirming use there closes the
 * list and passes the item ID to the status panel's OnClickTimeCrunch. CreateIconList has to run
 * first, because it stores the list popup that the callback closes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class JunkItemListPopup_V3 : EditPopupIcon_V3
{
   
    /// <summary>
    /// Set by CreateIconList; USEItemCallBack calls Disappear on it.
    /// </summary>
    private GameObject listPopup;
    
    [SerializeField]EditListScroll_V3.ListMember unitType;

    [SerializeField] private JunkStatus_V3 statusPanel;

    //short時間の完成リスト
    private List<string> m_TimeShortCatTicket = new List<string>
    {"12000000101","12000000102","12000000103",};

    void Start()
    {
    }

    public override void SetIconInfo(GameObject listPopupObj)
    {
    }

    /// <summary>
    /// カテゴリごとのアイコンを作り、ポップアップに値をセットする
    /// </summary>
    /// <param name="listPopupObj">ポップアップのオブジェクト</param>
    public override void CreateIconList(GameObject listPopupObj)
    {
        listPopup = listPopupObj;

        Transform contentPanel = listPopupObj.transform.FindChild("Scroll View/Viewport/Content");
        // Only saved items whose IDs appear in m_TimeShortCatTicket are shown.
        List<V3ItemData> cat = GlobalDatas_V3.m_userdata.searchAppliIDV3ItemGetSaveDatas(m_TimeShortCatTicket);
        // OnPushIconDelegate is passed in as the tap handler for the icons.
        listPopupObj.GetComponent<EditListScroll_V3>().setScrollView(cat, OnPushIconDelegate, unitType,true);
    }

    /// <summary>
    /// 編成完了ボタンのイベント
    /// </summary>
    /// <param name="iconID"></param>
    public void OnPushIconDelegate(string iconID = "0")
    {
        openStatusPopup(iconID);
    }

    /// <summary>
    /// アイテム詳細画面を開く
    /// </summary>
    private void openStatusPopup(string itemID = "0")
    {
        ListIconData_V3 data = new ListIconData_V3();
        // The tapped ID is looked up again in save data; the title and description come from the
        // DataBaseV3Item master entry for the same id.
        V3ItemData TIcketData = GlobalDatas_V3.m_userdata.searchAppliIDV3ItemGetSaveData(itemID);
        data.ID = long.Parse(TIcketData.id);
        data.ItemID = TIcketData.item_id;
        data.ItemCount = TIcketData.m_num;
        data.ItemTitle = DataBaseV3Item.searchIDInfo(TIcketData.id).name;
        data.ItemInformation = DataBaseV3Item.searchIDInfo(TIcketData.id).description;
        
        data.Lock = false;
        data.Status = 1;
        data.kind = ListIconData_V3.Kind.Item;

        string path = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + TIcketData.id + ".png";
        Texture texture = IResTextureManager.getTexture(path);
        data.texture = texture;
        
        // The panel under Canvas is activated before the popup instance is parented to it.
        GameObject parent_obj = GameObject.Find("Canvas").transform.FindChild("StatusPopupPanel").gameObject;
        parent_obj.SetActive(true);
        
            GameObject obj = Instantiate(statusPopupObj);
            
            obj.transform.SetParent(parent_obj.transform);
            // SetParent keeps world scale by default, so local scale is reset to 1 under the
            // panel.
            obj.transform.localScale = new Vector3(1, 1, 1);
            // USEItemCallBack is passed so that confirming in the popup returns control to this
            // class.
            obj.GetComponent<DevelopUSEItemStatusPopup_V3>().SetIconData(data, USEItemCallBack, string.Empty);
            obj.GetComponent<DevelopUSEItemStatusPopup_V3>().Appear();        
    }

    /// <summary>
    /// アイテム詳細ボタンのイベント
    /// </summary>
    protected override void openStatusPopup()
    {
    }

    public override void SetIconItemID(string iconID = "0")
    {
    }

    public override void RemoveIconItemID()
    {
    }

    private void USEItemCallBack(string itemID)
    {
        // The list popup is closed before the status panel acts on the chosen item.
        listPopup.GetComponent<EditPopupList_V3>().Disappear();
        statusPanel.OnClickTimeCrunch(itemID);        
    }
}
