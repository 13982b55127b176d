/*
 * Lists the player's time-shortening tickets and lets the player use one on the development status
 * panel. CreateIconList fetches the saved items matching three fixed IDs and fills the scroll
 * list. If the list is empty, it asks the status panel for an error dialog. Tapping an icon builds
 * its display data and opens a status popup. That popup's use callback closes the list and hands
 * the item ID to statusPanel.OnClickTimeCrunch.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 短縮チケットのリスト表示クラス
/// </summary>
public class DevelopItemListPopup_V3 : EditPopupIcon_V3
{
    GameObject listPopup;
    [SerializeField] EditListScroll_V3.ListMember unitType;
    [SerializeField] DevelopStatus_V3 statusPanel;

    List<string> m_TimeShortCatTicket = new List<string>
    {
        "12000000101",
        "12000000102",
        "12000000103"
    };

    private void Start()
    {

    }

    public override void SetIconInfo(GameObject listPopupObj)
    {
    }

    public override void CreateIconList(GameObject listPopupObj)
    {
        // Kept so USEItemCallBack can close this list later. The callback would fail if
        // CreateIconList had not run first.
        listPopup = listPopupObj;
        Transform content = listPopupObj.transform.FindChild("Scroll View/Viewport/Content");


        List<V3ItemData> myDatas = GlobalDatas_V3.m_userdata.searchAppliIDV3ItemGetSaveDatas(m_TimeShortCatTicket);

        listPopupObj.GetComponent<EditListScroll_V3>().setScrollView(myDatas, OnPushIconDelegate, unitType, true);

        if (listPopup.GetComponent<EditListScroll_V3>().itemListNum <= 0)
        {
            statusPanel.CreateSkipChicketErrorDialog();
        }
    }

    public void OnPushIconDelegate(string iconID = "0")
    {
        openStatusPopup(iconID);
    }

    private void openStatusPopup(string itemID = "0")
    {
        ListIconData_V3 data = new ListIconData_V3();

        V3ItemData myData = GlobalDatas_V3.m_userdata.searchAppliIDV3ItemGetSaveData(itemID);

        // long.Parse throws if the saved ID is not numeric. The name and description both come
        // from the item master data, looked up by the same ID.
        data.ID = long.Parse(myData.id);
        data.ItemID = myData.item_id;
        data.ItemCount = myData.m_num;
        data.ItemTitle = DataBaseV3Item.searchIDInfo( myData.id ).name;
        data.ItemInformation = DataBaseV3Item.searchIDInfo(myData.id).description;
        data.Lock = false;
        data.Status = 1;
        data.kind = ListIconData_V3.Kind.Item;

        // For ID "12000000101" this gives TEXTURE_PATH followed by "tip/item/it_12000000101.png".
        string path = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + myData.id + ".png";
        Texture tex = IResTextureManager.getTexture(path);
        data.texture = tex;

        // The popup parent is found by name under the object named "Canvas" and is switched on
        // before the new popup is added under it.
        GameObject statusPopupPanel = GameObject.Find("Canvas").transform.FindChild("StatusPopupPanel").gameObject;
        statusPopupPanel.SetActive(true);
        GameObject status = Instantiate(statusPopupObj);
        status.transform.SetParent(statusPopupPanel.transform);
        status.transform.localScale = new Vector3(1, 1, 1);
        status.GetComponent<DevelopUSEItemStatusPopup_V3>().SetIconData(data, USEItemCallBack, string.Empty);
        status.GetComponent<DevelopUSEItemStatusPopup_V3>().Appear();
    }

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
        //ListPopupを非表示にする
        listPopup.GetComponent<EditPopupList_V3>().Disappear();

        //開発リストのクリアと再取得
        statusPanel.OnClickTimeCrunch(itemID);
    }
}
