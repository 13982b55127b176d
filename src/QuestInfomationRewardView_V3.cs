/*
 * Turns a reward icon on the quest information screen into a clickable entry that opens the
 * matching status popup. The quest information button calls init with a drop type and an ID
 * string. A click reaches openStatusPopup, which may work out the type again on the result scene
 * and then hands off to one of the proc methods. Each proc method parses itemID as a number and
 * fills a ListIconData_V3. It then makes sure statusPopupObj is active, instantiates the chosen
 * prefab under it and passes the data over. The icon-setup, list and pointer-up overrides are
 * empty or reduced here.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;
/// <summary>
/// ver3.0 クエスト情報画面の報酬アイコン用のクラス
/// </summary>
public class QuestInfomationRewardView_V3 : EditPopupIcon_V3 {

    //このオブジェクトを作ったものを覚えておく
    private QuestInformationSceneManager_V3 sceneManager;

    //ステータスポップアップの参照用
    [SerializeField]
    private UnityEngine.Object listUnitPopup;
    [SerializeField]
    private UnityEngine.Object listCharaPopup;
    [SerializeField]
    private UnityEngine.Object listItemPopup;
    [SerializeField]
    private UnityEngine.Object listAceUnitPopup;
    [SerializeField]
    private UnityEngine.Object listAceCharaPopup;
    [SerializeField]
    private UnityEngine.Object listShipPopup;

    /// <summary>
    /// Set by init or SetDropTypeAndID and read by the switch in openStatusPopup; on the result
    /// scene that method overwrites it before use.
    /// </summary>
    private QuestInformationButton_V3.DROPTYPE dropType;

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="manager"></param>
    public new void init(QuestInformationSceneManager_V3 manager, GameObject parentUI, QuestInformationButton_V3.DROPTYPE type,string itemID=""){
        sceneManager = manager;
        statusPopupObj = parentUI;

        Button addComponentcomp = this.gameObject.AddComponent<Button>() as Button;
        this.itemID = itemID;
        this.dropType = type;
    }

    /// <summary>
    /// Unlike init, this leaves the popup parent and the components as they are.
    /// </summary>
    public void SetDropTypeAndID(QuestInformationButton_V3.DROPTYPE type,string id){
        this.dropType = type;
        this.itemID = id;
    }

    /// <summary>
    /// Left empty, so setting an icon ID or icon info does nothing for reward icons.
    /// </summary>
    public override void SetIconItemID(string iconID = "0"){
    }

    public override void SetIconInfo(GameObject listPopupObj)
    {
    }

    /// <summary>
    /// IDに対しての画像情報のリストをとってきて、その情報を取得し、ポップアップを開く処理
    /// </summary>
    protected override void openStatusPopup()
    {
        // On the result scene, if an ItemGetButton exists, its ChanceRewardControlle_V3 works out
        // the drop type again from itemID, and the result is cast to DROPTYPE, replacing what init
        // stored.
        if(Application.loadedLevelName == "ResultScene_V3"
            && GameObject.Find("ItemGetButton") != null)
        {
            dropType = (QuestInformationButton_V3.DROPTYPE)GameObject.Find("ItemGetButton").GetComponent<ChanceRewardControlle_V3>().SetDropType(itemID);
        }
        // VER2OP and TICKETS open no popup; any type without its own case, such as ELSE, falls
        // through to the item popup.
        switch (dropType)
        {
            case QuestInformationButton_V3.DROPTYPE.VER2MS:
                procUnitPopup();
                break;
            case QuestInformationButton_V3.DROPTYPE.VER2OP:
                break;
            case QuestInformationButton_V3.DROPTYPE.WARSHIP:
                procWarShip();
                break;
            case QuestInformationButton_V3.DROPTYPE.VER2CHAR:
                procCharaPopup();
                break;
            case QuestInformationButton_V3.DROPTYPE.TICKETS:
                break;
            default:
                procItemPopup();
                break;
        }
    }

    /// <summary>
    /// A non-numeric itemID makes TryParse fail and nothing is shown. An entry counts as an ace
    /// when its DataBaseAceUnit lookup is non-null with an ID above zero; it then gets the ace
    /// prefab and kind AceUnit, otherwise the plain prefab and kind Unit.
    /// </summary>
    private void procUnitPopup()
    {
        //エース機の場合はエース用のステータスポップアップを開く
        var listIconData = new ListIconData_V3();
        long intID;
        if(Int64.TryParse(itemID,out intID)){
            DataBaseAceUnit.AceUnitInfo aceInfo = DataBaseAceUnit.searchIDInfo(intID);
            listIconData.ID = intID;
            // On the result scene the parent is looked up again as Canvas/StatusPopupPanel instead
            // of using the object passed to init.
            if(Application.loadedLevelName == "ResultScene_V3"){
                statusPopupObj = GameObject.Find("Canvas").transform.FindChild("StatusPopupPanel").gameObject;
            }
            // The parent is activated before the popup is placed under it and told to appear.
            statusPopupObj.SetActive(true);
            if (aceInfo != null && aceInfo.ID > 0)//エース機
            {
                listIconData.kind = ListIconData_V3.Kind.AceUnit;
                GameObject listPopup = Instantiate(listAceUnitPopup) as GameObject;
                // Assigning transform.parent keeps the world transform, so the local scale is
                // reset to one right after.
                listPopup.transform.parent = statusPopupObj.transform;
                listPopup.transform.localScale = new Vector3(1, 1, 1);
                listPopup.GetComponent<ListAceUnitStatusPopup_V3>().SetIconData(listIconData);
                listPopup.GetComponent<ListAceUnitStatusPopup_V3>().Appear(true);
            }
            else
            {
                listIconData.kind = ListIconData_V3.Kind.Unit;
                GameObject listPopup = Instantiate(listUnitPopup) as GameObject;
                listPopup.transform.parent = statusPopupObj.transform;
                listPopup.transform.localScale = new Vector3(1, 1, 1);
                listPopup.GetComponent<ListStatusPopup_V3>().SetIconData(listIconData);
                listPopup.GetComponent<ListStatusPopup_V3>().Appear(true);
            }
        }
    }

    /// <summary>
    /// Same flow as the unit popup without an ace split: any numeric ID opens the ship prefab with
    /// kind Ship.
    /// </summary>
    private void procWarShip()
    {
        long intID;
        var listIconData = new ListIconData_V3();
        if(Int64.TryParse(itemID,out intID)){
            DataBaseWarShip.WarShipInfo itemInfo = DataBaseWarShip.searchIDInfo(intID);
            listIconData.ID = intID;

            if(Application.loadedLevelName == "ResultScene_V3"){
                statusPopupObj = GameObject.Find("Canvas").transform.FindChild("StatusPopupPanel").gameObject;
            }
            statusPopupObj.SetActive(true);
            listIconData.kind = ListIconData_V3.Kind.Ship;
            GameObject listPopup = Instantiate(listShipPopup) as GameObject;
            listPopup.transform.parent = statusPopupObj.transform;
            listPopup.transform.localScale = new Vector3(1, 1, 1);
            listPopup.GetComponent<ListShipStatusPopup_V3>().SetIconData(listIconData);
            listPopup.GetComponent<ListShipStatusPopup_V3>().Appear(true);
        }
    }

    /// <summary>
    /// キャラのステータスポップアップを開く
    /// </summary>
    private void procCharaPopup(){
        ListIconData_V3 listIconData = new ListIconData_V3();
        long intID;
        if (Int64.TryParse(itemID, out intID))
        {
            CharaObject dataObj = CharaObject.createObjectNoSave(intID, 1, 0);
            DataBaseAceChara.AceCharaInfo aceInfo = DataBaseAceChara.searchIDInfo(intID);
            listIconData.ID = intID;
            // Kind is Unit for both character prefabs; only the DataBaseAceChara lookup below
            // decides which prefab is used.
            listIconData.kind = ListIconData_V3.Kind.Unit;
            if(Application.loadedLevelName == "ResultScene_V3"){
                statusPopupObj = GameObject.Find("Canvas").transform.FindChild("StatusPopupPanel").gameObject;
            }
            statusPopupObj.SetActive(true);
            if (aceInfo != null && aceInfo.ID > 0)//エースキャラ
            {
                GameObject listPopup = Instantiate(listAceCharaPopup) as GameObject;
                listPopup.transform.parent = statusPopupObj.transform;
                listPopup.transform.localScale = new Vector3(1, 1, 1);
                listPopup.GetComponent<ListAceCharacterStatusPopup_V3>().SetIconData(listIconData);
                listPopup.GetComponent<ListAceCharacterStatusPopup_V3>().Appear(true);
            }
            else
            {
                GameObject listPopup = Instantiate(listCharaPopup) as GameObject;
                listPopup.transform.parent = statusPopupObj.transform;
                listPopup.transform.localScale = new Vector3(1, 1, 1);
                listPopup.GetComponent<ListCharacterStatusPopup_V3>().SetIconData(listIconData);
                listPopup.GetComponent<ListCharacterStatusPopup_V3>().Appear(true);
            }
        }
    }

    /// <summary>
    /// アイテムのステータスポップアップを開く
    /// </summary>
    private void procItemPopup(){
        long intID;
        // Title, description, count and texture come from DataBaseItem when its entry has a Name,
        // otherwise from DataBaseV3Item with the count set to 0. If neither source matches, only
        // ID and kind are set and the popup still opens.
        if(Int64.TryParse(itemID,out intID)){
            var itemObj = new ListIconData_V3();
            itemObj.ID = intID;
            DataBaseItem.ItemInfo changeInfo = DataBaseItem.searchIDInfo(intID);
            if (changeInfo.Name != null)
            {
                itemObj.ItemTitle = changeInfo.Name;
                // The count is the player's saved V3 holding for this ID.
                itemObj.ItemCount = GlobalDatas_V3.m_userdata.searchAppliIDV3ItemSaveData(itemID);
                itemObj.ItemInformation = changeInfo.description;
                // The path is built straight from the ID; for example, ID 123 gives TEXTURE_PATH +
                // tip/item/it_123.png.
                string path = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + itemID + ".png";
                itemObj.texture = IResTextureManager.getTexture(path);
            }
            else
            {
                DataBaseV3Item.V3ItemInfo info = DataBaseV3Item.searchIDInfo(itemID);
                if (info != null)
                {
                    itemObj.ItemTitle = info.Name;
                    itemObj.ItemCount = 0;
                    itemObj.ItemInformation = info.description;
                    string path = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + itemID + ".png";
                    itemObj.texture = IResTextureManager.getTexture(path);
                }
            }
            itemObj.kind = ListIconData_V3.Kind.Item;

            if(Application.loadedLevelName == "ResultScene_V3"){
                statusPopupObj = GameObject.Find("Canvas").transform.FindChild("StatusPopupPanel").gameObject;
            }
            statusPopupObj.SetActive(true);
            GameObject listPopup = Instantiate(listItemPopup) as GameObject;
            listPopup.transform.parent = statusPopupObj.transform;
            listPopup.transform.localScale = new Vector3(1, 1, 1);
            listPopup.GetComponent<ListItemStatusPopup_V3>().SetIconData(itemObj);
            listPopup.GetComponent<ListItemStatusPopup_V3>().Appear(true);
        }
    }

    private void procPopup(){
    }

    /// <summary>
    /// アイコンのIDを外して編成データに反映する
    /// </summary>
    public override void RemoveIconItemID()
    {
        // Sets the icon to "0" and writes that into the force slot selected by force_offset and
        // force_index.
        itemID = "0";
        GlobalDatas_V3.m_userdata.m_force[force_offset][force_index].UnitNumber = itemID;
    }

    /// <summary>
    /// Builds no list; it only moves the tutorial from EDIT_TEAM_SELECT_UNIT to
    /// EDIT_TEAM_DECISION_UNIT, and only when a controller exists and is at that step.
    /// </summary>
    public override void CreateIconList(GameObject listPopupObj)
    {
        if(TutorialProcessController_V3.INSTANCE != null)
        {
            if(TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.EDIT_TEAM_SELECT_UNIT)
            {
				TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.EDIT_TEAM_DECISION_UNIT;
			}
        }
    }
    /// <summary>
    /// The empty override means the base implementation does not run on pointer-up.
    /// </summary>
    public override void OnPointerUp(PointerEventData ped){
    }
}
