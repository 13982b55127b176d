/*
 * Fills a scroll view with selectable icons for units, characters, ace units or ace characters.
 * Each setScrollView overload turns its own data type into ListIconData_V3 entries plus a parallel
 * list of item IDs, fixes the grid cell size and hands both to init. init sets the sort popup and
 * information text for the list kind and instantiates one icon per entry. It masks entries that
 * are locked, already in a force or not in status 1, and wires the selection delegate only on
 * unmasked icons. IconSort and the two information-text methods are called later to re-sort and to
 * switch the panel message.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JunkListScroll_V3 : MonoBehaviour
{

    /// <summary>
    /// Cell size for the GridLayoutGroup on content, applied by every setScrollView overload before
    /// any icons are created.
    /// </summary>
    private const float SmallIconCellWidth = 75.0f;
    private const float SmallIconCellHeight = 75.0f;

    [SerializeField]
    Transform content;
    [SerializeField]
    GameObject popupPanel;
    [SerializeField]
    GameObject listIconObj;
    [SerializeField]
    GameObject UnitListTab;
    [SerializeField]
    GameObject CharListTab;
    [SerializeField]
    JunkListSortPopup_V3 sortComponent;
    /// <summary>
    /// Looked up lazily under Canvas by InfomationTextUpdate; InfomationSortText does nothing until
    /// that has happened.
    /// </summary>
    private InformationPanel_V3 informationPanel;
    [SerializeField]
    Sprite v3Used;
    [SerializeField]
    Sprite v2Used;

    [SerializeField]
    public EditListScroll_V3.ListMember viewName;

    /// <summary>
    /// スクロールビューをセットする。
    /// </summary>
    public void setScrollView(List<UnitData> datas, EditIcon_V3.GetItemID closeDelegate)
    {
        List<ListIconData_V3> iconDatas = new List<ListIconData_V3>();
        List<string> setMasterDatas = new List<string>();

        // The two lists are built in lockstep: entry i of iconDatas matches item ID i of
        // setMasterDatas, and init relies on that pairing.
        foreach (UnitData data in datas)
        {
            ListIconData_V3 iconData = new ListIconData_V3();
            string texture_path = GameResourcesRoot.TEXTURE_PATH + "tip/unit/mst_" + data.id + ".png";
            Texture texture = IResTextureManager.getTexture(texture_path);

            iconData.texture = texture;
            iconData.Level = data.level;
            // Locked entries are masked from the start, so init never gives them the selection
            // delegate.
            if (data.lock_flag == 0)
            {
                iconData.Lock = false;
            }
            else
            {
                iconData.Mask = true;
                iconData.Lock = true;
            }
            // Status is copied as is; init masks any entry whose Status is not 1.
            iconData.Status = data.status;

            // Combat values come from the master object for item_id, not from the saved unit
            // record.
            MSObject MS = MSObject.createObject(data.item_id);

            iconData.ID = data.id;
            iconData.Level = data.level;
            iconData.WeaponAttack = MS.getWeaponPower();
            iconData.Defense = MS.getDefence();
            iconData.Avoid = MS.getAbs();
            iconData.Reality = MS.getRarity();
            iconData.Cost = MS.getCost();
            iconData.NeedWake = MS.getNeedWake();
            iconData.IconUnitData = data;
            iconData.kind = ListIconData_V3.Kind.Unit;
            iconData.SeriesNum = MS.getSeries();
            iconDatas.Add(iconData);
            setMasterDatas.Add(data.item_id);
        }
        // Set before init so the new icons are laid out in 75 by 75 cells.
        content.GetComponent<UnityEngine.UI.GridLayoutGroup>().cellSize = new Vector2(SmallIconCellWidth, SmallIconCellHeight);

        init(iconDatas, setMasterDatas, closeDelegate, EditListScroll_V3.ListMember.Unit);
    }

    /// <summary>
    /// スクロールビューをセットする。
    /// </summary>
    public void setScrollView(List<CharData> datas, EditIcon_V3.GetItemID closeDelegate)
    {
        List<ListIconData_V3> iconDatas = new List<ListIconData_V3>();
        List<string> setMasterDatas = new List<string>();

        foreach (CharData data in datas)
        {
            ListIconData_V3 iconData = new ListIconData_V3();
            string texture_path = GameResourcesRoot.TEXTURE_PATH + "tip/chara/ct_" + data.id + ".png";
            Texture texture = IResTextureManager.getTexture(texture_path);

            iconData.texture = texture;
            iconData.Level = data.level;
            if (data.lock_flag == 0)
            {
                iconData.Lock = false;
            }
            else
            {
                iconData.Mask = true;
                iconData.Lock = true;
            }
            iconData.Status = data.status;

            CharaObject character = CharaObject.createObject(data.item_id);
            MachineParameter_V3 MachineParameter = MachineParameter_V3.createObjectItemID(data.item_id);

            iconData.ID = data.id;
            iconData.Level = data.level;
            iconData.Cost = character.getCost();
            // The attack shown is the sum of the three range powers, e.g. 100 + 200 + 300 gives
            // 600.
            iconData.WeaponAttack = character.getPower_Close() + character.getPower_Middle() + character.getPower_Far();
            iconData.Defense = character.getDefence();
            iconData.Avoid = character.getAbs();
            iconData.Wake = character.getArousal();
            iconData.Reality = character.getRarity();
            iconData.IconCaraData = data;
            iconData.kind = ListIconData_V3.Kind.Character;
            iconData.SeriesNum = character.getSeries();
            // Operator is true only when LocalSaveData.isOpratorCheck accepts the item_id.
            iconData.Operator = (LocalSaveData.isOpratorCheck(data.item_id)) ? true : false;
            iconDatas.Add(iconData);
            setMasterDatas.Add(data.item_id);
        }
        content.GetComponent<UnityEngine.UI.GridLayoutGroup>().cellSize = new Vector2(SmallIconCellWidth, SmallIconCellHeight);

        init(iconDatas, setMasterDatas, closeDelegate, EditListScroll_V3.ListMember.Char);
    }

    public void setScrollView(List<AceUnitData> datas, EditIcon_V3.GetItemID closeDelegate)
    {
        List<ListIconData_V3> iconDatas = new List<ListIconData_V3>();
        List<string> setMasterDatas = new List<string>();

        foreach (AceUnitData data in datas)
        {
            ListIconData_V3 iconData = new ListIconData_V3();
            string texture_path = GameResourcesRoot.TEXTURE_PATH + "tip/unit/mst_" + data.id + ".png";
            Texture texture = IResTextureManager.getTexture(texture_path);

            iconData.texture = texture;
            iconData.Level = data.level;
            if (data.lock_flag == 0)
            {
                iconData.Lock = false;
            }
            else
            {
                iconData.Mask = true;
                iconData.Lock = true;
            }
            iconData.Status = data.status;

            AceMSObject MS = AceMSObject.createObject(data.item_id);

            iconData.ID = data.id;
            iconData.Level = data.level;
            iconData.WeaponAttack = MS.getWeaponPower();
            iconData.Defense = MS.getDefence();
            iconData.Avoid = MS.getAbs();
            iconData.Reality = MS.getRarity();
            iconData.Cost = MS.getCost();
            iconData.NeedWake = MS.getNeedWake();
            // Ace units keep the master object itself rather than the saved record; isUsing reads
            // its item ID through getItemID.
            iconData.IconAceUnitObject = MS;
            iconData.kind = ListIconData_V3.Kind.AceUnit;
            iconData.SeriesNum = MS.getSeries();
            iconDatas.Add(iconData);
            setMasterDatas.Add(data.item_id);
        }
        content.GetComponent<UnityEngine.UI.GridLayoutGroup>().cellSize = new Vector2(SmallIconCellWidth, SmallIconCellHeight);

        init(iconDatas, setMasterDatas, closeDelegate, EditListScroll_V3.ListMember.AceUnit);
    }

    /// <summary>
    /// スクロールビューをセットする。
    /// </summary>
    public void setScrollView(List<AceCharData> datas, EditIcon_V3.GetItemID closeDelegate)
    {
        List<ListIconData_V3> iconDatas = new List<ListIconData_V3>();
        List<string> setMasterDatas = new List<string>();

        foreach (AceCharData data in datas)
        {
            ListIconData_V3 iconData = new ListIconData_V3();
            string texture_path = GameResourcesRoot.TEXTURE_PATH + "tip/chara/ct_" + data.id + ".png";
            Texture texture = IResTextureManager.getTexture(texture_path);

            iconData.texture = texture;
            iconData.Level = data.level;
            if (data.lock_flag == 0)
            {
                iconData.Lock = false;
            }
            else
            {
                iconData.Mask = true;
                iconData.Lock = true;
            }
            iconData.Status = data.status;

            AceCharaObject character = AceCharaObject.createObject(data.item_id);
            MachineParameter_V3 MachineParameter = MachineParameter_V3.createObjectItemID(data.item_id);

            iconData.ID = data.id;
            // Only this overload sets ItemID, and isUsing checks ace characters by it.
            iconData.ItemID = data.item_id;
            iconData.Level = data.level;
            iconData.Cost = character.getCost();
            iconData.WeaponAttack = character.getShortPower() + character.getMiddlePower() + character.getLongPower();
            iconData.Defense = character.getDefence();
            iconData.Avoid = character.getAbs();
            iconData.Wake = character.getWakeRank();
            iconData.IconAceCaraObject = character;
            iconData.kind = ListIconData_V3.Kind.AceCharacter;
            iconData.SeriesNum = character.getSeries();
            iconData.Operator = (LocalSaveData.isOpratorCheck(data.item_id)) ? true : false;
            iconDatas.Add(iconData);
            setMasterDatas.Add(data.item_id);
        }
        content.GetComponent<UnityEngine.UI.GridLayoutGroup>().cellSize = new Vector2(SmallIconCellWidth, SmallIconCellHeight);

        // Ace characters are passed as ListMember.Char, so the sort popup and information text use
        // the character settings.
        init(iconDatas, setMasterDatas, closeDelegate, EditListScroll_V3.ListMember.Char);
    }

    /// <summary>
    /// インスタンスの初期化
    /// </summary>
    /// <param name="iconDatas"></param>
    public void init(List<ListIconData_V3> iconDatas, List<string> itemIDDatas, EditIcon_V3.GetItemID closeDelegate, EditListScroll_V3.ListMember name)
    {
        UnityEngine.Object obj = new UnityEngine.Object();
        viewName = name;
        // viewName has to be assigned first because InfomationTextUpdate chooses its message from
        // it.
        InfomationTextUpdate();
        ListTabController(name);

        obj = listIconObj;
        // Icons are appended under content; existing children are not removed here. itemIDDatas
        // needs at least as many entries as iconDatas.
        for (int i = 0; i < iconDatas.Count; i++)
        {
            GameObject GOobj = (GameObject)Instantiate(obj);
            GOobj.transform.SetParent(content);
            // SetParent keeps world values, so position and scale are reset and the grid layout
            // controls placement.
            GOobj.transform.localPosition = new Vector3(0, 0, 0);
            GOobj.transform.localScale = new Vector3(1, 1, 1);
            GOobj.gameObject.name = "ListIcon";
            GOobj.GetComponent<EditIcon_V3>().itemID = itemIDDatas[i];

            ListIcon_V3 icon = GOobj.GetComponent<ListIcon_V3>();
            byte isUsingCheck = isUsing(iconDatas[i]);
            // EditUsed is true for any isUsing result other than 1, i.e. whenever one of the force
            // checks matched.
            iconDatas[i].EditUsed = isUsingCheck == 1 ? false : true;

            // Masking also covers entries whose Status is not 1. A used badge sprite is set only
            // for results 2 and 3; otherwise the prefab's sprite stays.
            if (iconDatas[i].EditUsed || iconDatas[i].Status != 1)
            {
                iconDatas[i].Mask = true;

                if (isUsingCheck == 2)
                {
                    GOobj.transform.FindChild("UsingPanel/Using").GetComponent<Image>().sprite = v2Used;
                }
                else if (isUsingCheck == 3)
                {
                    GOobj.transform.FindChild("UsingPanel/Using").GetComponent<Image>().sprite = v3Used;
                }
            }

            // Only unmasked icons get closeDelegate, so locked, used or non-status-1 entries get
            // no selection callback from here.
            if (!iconDatas[i].Mask)
            {
                GOobj.GetComponent<EditIcon_V3>().getItemID = closeDelegate;
            }
            icon.SetMaskActive(iconDatas[i].Mask);
            icon.data = iconDatas[i];
            icon.UpdateIcon();
        }
    }

    /// <summary>
    /// リストをソートする。
    /// </summary>
    /// <param name="kindIndex"></param>
    /// <param name="accordingIndex"></param>
    public void IconSort(int kindIndex, int accordingIndex)
    {
        // Sorting is skipped entirely while a tutorial controller instance exists.
        if (TutorialProcessController_V3.INSTANCE == null)
        {
            sortComponent.SelectSort(kindIndex, accordingIndex);
        }
    }

    /// <summary>
    /// 選択した任務に応じてソートの管理をする
    /// </summary>
    /// <param name="listMember"></param>
    private void ListTabController(EditListScroll_V3.ListMember listMember)
    {
        sortComponent.init(listMember);
    }

    /// <summary>
    /// 使用中のメカかのチェック
    /// </summary>
    /// <param name="data">アイコンリストの情報</param>
    /// <returns></returns>
    private byte isUsing(ListIconData_V3 data)
    {
        // Returns 1 when the item is not in use, 3 when its item ID is in the GlobalDatas_V3 force
        // lists, and 2 when only the GlobalDatas force check matches. The V3 lists are checked
        // first, so an item found by both checks gives 3.
        switch (data.kind)
        {
            case ListIconData_V3.Kind.Unit:
                List<string> unitList = GlobalDatas_V3.m_userdata.forceSearchUnit();
                if (unitList.Contains(data.IconUnitData.item_id))
                {
                    return 3;
                }
                if (GlobalDatas.m_userdata.isCheckForce_item_id(data.IconUnitData.item_id))
                {
                    return 2;
                }
                break;
            case ListIconData_V3.Kind.Character:
                List<string> charaList = GlobalDatas_V3.m_userdata.forceSearchChar();
                if (charaList.Contains(data.IconCaraData.item_id))
                {
                    return 3;
                }
                if (GlobalDatas.m_userdata.isCheckForce_item_id(data.IconCaraData.item_id))
                {
                    return 2;
                }
                break;
            // Ace units and ace characters are checked against the V3 lists only, so they never
            // return 2.
            case ListIconData_V3.Kind.AceUnit:
                List<string> aceUnitList = GlobalDatas_V3.m_userdata.forceSearchUnit();
                if (aceUnitList.Contains(data.IconAceUnitObject.getItemID()))
                {
                    return 3;
                }
                break;
            case ListIconData_V3.Kind.AceCharacter:
                List<string> aceCharaList = GlobalDatas_V3.m_userdata.forceSearchChar();
                if (aceCharaList.Contains(data.ItemID))
                {
                    return 3;
                }
                break;
        }
        return 1;
    }

    //表示メッセージ用
    public void InfomationTextUpdate()
    {
        // The panel is resolved once and cached, so later calls reuse it.
        if (informationPanel == null) { informationPanel = GameObject.Find("Canvas/InformationPanel").GetComponent<InformationPanel_V3>(); }
        // Only Unit and Char set a message; for any other list kind the panel text is left
        // unchanged.
        switch (viewName)
        {
            case EditListScroll_V3.ListMember.Unit:
                if (informationPanel != null)
                {
                    informationPanel.SetText(informationPanel.JunkScene_TarSelect);
                }
                break;
            case EditListScroll_V3.ListMember.Char:
                if (informationPanel != null)
                {
                    informationPanel.SetText(informationPanel.JunkScene_TarSelect);
                }
                break;
        }
    }
    //表示メッセージ用
    public void InfomationSortText(bool activeFlg)
    {
        // This has no effect until InfomationTextUpdate has found the panel, which init triggers
        // on each call.
        if (informationPanel != null)
        {
            if (activeFlg)
            {
                informationPanel.SetText(informationPanel.ListScene_Text_SortPopup);
            }
            else
            {
                // Closing the sort popup restores the message for the current viewName.
                InfomationTextUpdate();
            }
        }
    }
}
