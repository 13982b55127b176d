/*
 * Drives a paged icon grid for choosing units, characters, ace units, ace characters, ships,
 * option parts or items on an edit screen. CreateCurrentTypeList first sorts the user-data list
 * for currentType in place, then takes the working list from it, narrows it by series and filter,
 * and sets maxPage and the stock counter. GoToIndexPage then fills the child icons through SetPage
 * and SetIcons. SetIcons writes the shared index field before CreateCurrentIconData and CheckUsing
 * read the entry through it. Pages turn on vertical swipes in Update, arrow taps and arrow long
 * presses, and icon taps are forwarded to the component matching currentType.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

/// <summary>
/// Derives from SingletonMonoBehaviour, so code elsewhere can reach the active manager the same way
/// this class reaches SoundManager_V3 through SingletonMonoBehaviour&lt;T&gt;.Instance.
/// </summary>
public class EditPageManager : SingletonMonoBehaviour<EditPageManager>
{
    /// <summary>
    /// Page arrow images, whose colour is the only thing changed. UpdatePageButton treats index 0
    /// as the up arrow that goes back a page and index 1 as the down arrow that goes forward. White
    /// marks a usable direction and gray an unusable one.
    /// </summary>
    [SerializeField]
    private Image[] buttons;

    /// <summary>
    /// One-based page shown now. OnClickBackPage clamps it at 1 and OnClickNextPage stops at
    /// maxPage. CreateCurrentTypeList leaves it unchanged, so a rebuild keeps the previous page
    /// number.
    /// </summary>
    [SerializeField]
    private int currentPage = 1;

    /// <summary>
    /// Page count set in CreateCurrentTypeList as count / perPage + 1 with integer division, so it
    /// is at least 1 even for an empty list. For example, 25 units give 25 / 24 + 1 = 2.
    /// </summary>
    [SerializeField]
    private int maxPage = 1;

    /// <summary>
    /// List index of the first entry on the page, computed in SetPage as (page - 1) * perPage - 1.
    /// It is -1 on page 1, and SetIcons clamps that to 0.
    /// </summary>
    [SerializeField]
    private int topIndex;

    /// <summary>
    /// Cleared at the start of each CreateCurrentTypeList rebuild. The icons get fresh data objects
    /// from CreateCurrentIconData when a page is laid out.
    /// </summary>
    public List<ListIconData_V3> iconDatas = new List<ListIconData_V3>();

    //データリスト
    public List<ShipData> shipList = new List<ShipData>();
    /// <summary>
    /// Working lists filled by CreateCurrentTypeList after the user data has been sorted. SetPage
    /// and CreateCurrentIconData read them by position, so their order is the order shown in the
    /// grid.
    /// </summary>
    public List<OpData> optionPartList = new List<OpData>();
    public List<UnitData> unitList = new List<UnitData>();
    public List<CharData> charaList = new List<CharData>();
    public List<AceUnitData> aceUnitList = new List<AceUnitData>();
    public List<AceCharData> aceCharaList = new List<AceCharData>();

    /// <summary>
    /// Reloaded from the user data each time SetIcons lays out a page, before any icon data for
    /// that page is built.
    /// </summary>
    public List<long> aceCharList = new List<long>();
    public List<long> charList = new List<long>();

    //アイテムリスト
    private List<ItemData> m_itemList;

    /// <summary>
    /// The numeric values are not used as positions into the tab arrays. SetCurrentListInfo picks
    /// tab and title positions in its own order: UNIT 0, CHARA 1, SHIP 2, OP 3, ACEUNIT 4, ACECHARA
    /// 5, ITEM 6.
    /// </summary>
    public enum EDITPAGETYPE
    {
        SHIP = 0,
        OP = 1,
        UNIT = 2,
        CHARA = 3,
        ACEUNIT = 4,
        ACECHARA = 5,
        ITEM = 6,
    }

    public enum SELECTEDOPPANEL
    {
        ACE = 0,
        SHIP = 1,
        MEMBER = 2,
    }

    /// <summary>
    /// Chooses the list, sort, cell size, sort buttons and tap receiver used by every switch in
    /// this class. SetCurrentSort resets it to UNIT when it holds a value outside the enum.
    /// </summary>
    public EDITPAGETYPE currentType = EDITPAGETYPE.UNIT;

    /// <summary>
    /// Tap receivers. OnClickListIcon and OnClickRemoveIcon forward to the one matching
    /// currentType, so the component for any type that is shown must be assigned.
    /// </summary>
    public EditUnitIcon_V3 unitComponent;

    public EditCharcterIcon_V3 charaComponent;

    public EditAceUnitIcon_V3 aceUnitComponent;

    public EditAceCharIcon_V3 aceCharaComponent;

    public EditOptionalPartsIcon_V3 optionComponent;

    public EditMotherShipIcon_V3 shipComponent;

    public QuestInformationItem_V3 m_itemComponent;

    /// <summary>
    /// Index 0 shows the held count against the storage limit, set per type in
    /// CreateCurrentTypeList. Index 1 shows the current page against maxPage, set in SetPageNumber.
    /// </summary>
    [SerializeField]
    private ListLimit_V3[] listLimitComponent;

    /// <summary>
    /// SetSprite switches the cell size between square cells for most types and wider, shorter
    /// cells for ships.
    /// </summary>
    [SerializeField]
    private GridLayoutGroup gridLayout;

    [SerializeField]
    private Image removeImage;

    /// <summary>
    /// Index 0 is used for every type except SHIP, and index 1 for SHIP.
    /// </summary>
    [SerializeField]
    private Sprite[] removeSprites;

    /// <summary>
    /// Found in Start by name and child path under UnitListScrollView.
    /// </summary>
    private GameObject sortComponent;

    /// <summary>
    /// Series filter number kept per list type, so each tab remembers its own choice. OnDisable
    /// replaces the whole dictionary, which drops every entry.
    /// </summary>
    private Dictionary<EDITPAGETYPE, int> seriesFilters = new Dictionary<EDITPAGETYPE, int>();

    /// <summary>
    /// Reads and writes only the entry for currentType, so setting it on one tab leaves the others
    /// alone. A type with no entry reads as 0, which CreateCurrentTypeList treats as no series
    /// filter.
    /// </summary>
    public int seriesFilterNum
    {
        get
        {
            // Uses ContainsKey first because the dictionary indexer throws for a missing key.
            if (seriesFilters.ContainsKey(currentType))
            {
                return seriesFilters[currentType];
            }
            else
            {
                return 0;
            }
        }
        set
        {
            // Adds or overwrites the entry for the current type. Writing 0 stores 0 rather than
            // removing the entry, and both read back the same way.
            seriesFilters[currentType] = value;
        }
    }

    public bool isSubChara;

    public SELECTEDOPPANEL selectedPanel;

    /// <summary>
    /// Needs an active object named UnitListScrollView with the child path
    /// ListSortPopupPanel/SortFilterPopup, because the lookup goes through GameObject.Find and then
    /// the transform path.
    /// </summary>
    private void Start()
    {
        sortComponent = GameObject.Find("UnitListScrollView").transform.FindChild("ListSortPopupPanel/SortFilterPopup").gameObject;
        // ChangeSP runs on the popup's SortFilterPopup_V3 only when the object reference is not
        // null.
        if (sortComponent != null) sortComponent.GetComponent<SortFilterPopup_V3>().ChangeSP();
    }

    /// <summary>
    /// While true, Update keeps pressedY at the current pointer height every frame and turns no
    /// pages. A release made after the front image goes away is therefore compared against a recent
    /// height rather than an old press.
    /// </summary>
    public bool haveFrontImage;

    /// <summary>
    /// Treats a vertical drag as a page turn by storing the pointer height on press and comparing
    /// it on release. Heights are in screen pixels. A release more than 30 below the press goes
    /// back a page, one more than 30 above goes forward, and a move of 30 or less does nothing. For
    /// example, a press at 400 and a release at 350 give -50, so OnClickBackPage runs.
    /// </summary>
    private void Update()
    {
        if (haveFrontImage)
        {
            // The early return skips the press and release checks entirely while the front image
            // is up.
            pressedY = Input.mousePosition.y;
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            pressedY = Input.mousePosition.y;
        }
        if (Input.GetMouseButtonUp(0))
        {

            // Only one of the two checks can pass for a given release, because the difference
            // cannot be both below -30 and above 30.
            if (Input.mousePosition.y - pressedY < -30)
            {
                OnClickBackPage();
            }
            if (Input.mousePosition.y - pressedY > 30)
            {
                OnClickNextPage();
            }
        }
    }

    /// <summary>
    /// When set, character icons add the chara_awake of its three sub skills to their Wake value.
    /// ResetMachineParameter clears it.
    /// </summary>
    public MachineParameter_V3 currentMachineParam;

    /// <summary>
    /// Filter criteria passed to FilterObject.Filter, or to FilterObject_V3.Filter for the ace
    /// types. Null skips that stage, so only the series filter applies.
    /// </summary>
    public UnitFilterMenu.UnitFilterContent unitFilter;
    public CharaFilterMenu.CharaFilterContent charaFilter;
    public FilterObject_V3.AceUnitFilterContent aceUnitFilter;
    public FilterObject_V3.AceCharaFilterContent aceCharaFilter;
    public ShipFilterMenu.ShipFilterContent shipFilter;

    /// <summary>
    /// Parallel to tabObjects by position. SetCurrentListInfo enables exactly one title and
    /// activates the tab at the same position.
    /// </summary>
    [SerializeField]
    private Image[] titleImages;

    [SerializeField]
    private GameObject[] tabObjects;

    /// <summary>
    /// Sort buttons selected by position. SetCurrentListInfo hides them all and then shows the set
    /// for the current type, so the array needs at least 10 entries.
    /// </summary>
    [SerializeField]
    private GameObject[] sortObjects;

    /// <summary>
    /// Pointer height at the last press, or at the last frame while haveFrontImage is true. Update
    /// reads it on release.
    /// </summary>
    private float pressedY;

    /// <summary>
    /// Kept inactive between uses. DelaySortTitle activates it only long enough to refresh the
    /// title.
    /// </summary>
    [SerializeField]
    private GameObject sortPopupPanel;

    /// <summary>
    /// Answers, for item icons, whether an item is already selected and whether it can be used.
    /// </summary>
    [SerializeField]
    private QuestInformationItemManager_V3 m_itemManager;

    /// <summary>
    /// Shown with the series name only while a series filter is set for the current type.
    /// </summary>
    [SerializeField]
    private GameObject seriesFilterObj;

    /// <summary>
    /// Hides every sort button, then shows the set for the current type: the first 7 plus index 8
    /// for units, the first 8 for characters, the first 7 for ships, only index 9 for option parts
    /// and items, and the first 5 for both ace types. It then turns on the title image and tab at
    /// the type's position, so tabObjects must hold at least as many entries as titleImages.
    /// </summary>
    public void SetCurrentListInfo()
    {
        int index = 0;

        for (int i = 0; i < sortObjects.Length; i++)
        {
            sortObjects[i].SetActive(false);
        }

        switch (currentType)
        {
            case EDITPAGETYPE.UNIT:
                for (int i = 0; i < 7; i++)
                {
                    sortObjects[i].SetActive(true);
                }

                // Index 7 stays hidden for units, so the unit set is 0 to 6 plus 8.
                sortObjects[8].SetActive(true);

                index = 0;
                break;

            case EDITPAGETYPE.CHARA:
                for (int i = 0; i < 8; i++)
                {
                    sortObjects[i].SetActive(true);
                }
                index = 1;
                break;

            case EDITPAGETYPE.SHIP:
                for (int i = 0; i < 7; i++)
                {
                    sortObjects[i].SetActive(true);
                }
                index = 2;
                break;
            case EDITPAGETYPE.OP:
                // Option parts and items share index 9 and show no other sort button.
                sortObjects[9].SetActive(true);
                index = 3;
                break;
            case EDITPAGETYPE.ACEUNIT:
                for (int i = 0; i < 5; i++)
                {
                    sortObjects[i].SetActive(true);
                }
                index = 4;
                break;
            case EDITPAGETYPE.ACECHARA:
                for (int i = 0; i < 5; i++)
                {
                    sortObjects[i].SetActive(true);
                }
                index = 5;
                break;
            case EDITPAGETYPE.ITEM:
                sortObjects[9].SetActive(true);
                index = 6;
                break;
        }
        // The loop is bounded by titleImages. The tab's active state copies the title's enabled
        // flag, so exactly the tab at the chosen position is active.
        for (int i = 0; i < titleImages.Length; i++)
        {
            titleImages[i].enabled = i == index;
            tabObjects[i].SetActive(titleImages[i].enabled);
        }
    }

    /// <summary>
    /// Runs the title refresh in a coroutine so it happens after a short wait instead of in the
    /// current call.
    /// </summary>
    public void SetCurrentSortTitle()
    {
        StartCoroutine(DelaySortTitle());
    }

    /// <summary>
    /// Waits about 10 ms, turns the popup on so the EditListSortPopup_V3 on its first child can
    /// refresh the title, then turns it off. The popup ends inactive whatever its state was before
    /// the call.
    /// </summary>
    private IEnumerator DelaySortTitle()
    {
        yield return new WaitForSeconds(0.01f);
        sortPopupPanel.SetActive(true);
        sortPopupPanel.transform.GetChild(0).GetComponent<EditListSortPopup_V3>().SetCurrentSortTitle();
        sortPopupPanel.SetActive(false);
    }

    public string unitUniqueID;
    public string charaUniqueID;
    public string opUniqueID;
    public bool isShipCrew;

    /// <summary>
    /// Series name table, loaded from SeriesList.xml on the first series-filtered rebuild and
    /// reused after that.
    /// </summary>
    private IResXmlReader.ReadData data;

    /// <summary>
    /// Rebuilds the working list for currentType. The sort runs first because SetCurrentSort
    /// reorders the user-data lists in place, and the working list taken from them afterwards keeps
    /// that order through the series and filter stages. Each case sets maxPage and the stock
    /// counter, and then SetPageNumber and SetSprite update the page counter, arrows and cell size.
    /// No icons are laid out here; GoToIndexPage does that.
    /// </summary>
    public void CreateCurrentTypeList()
    {
        //一旦データ削除
        iconDatas.Clear();
        SetCurrentSort();


        // With a series set, the name shown is looked up under SL/ID followed by the number, so
        // series 3 reads the key SL/ID3.
        if (seriesFilterNum == 0)
        {
            seriesFilterObj.SetActive(false);
        }
        else
        {
            // The table is loaded lazily and cached in data, so only the first series-filtered
            // rebuild reads the file.
            if (data == null)
            {
                this.data = IResXmlReader.loadGetDataList(GameResourcesRoot.DATA_BASE_PATH + "SeriesList.xml", false);
            }
            string str = data.getData("SL/ID" + seriesFilterNum);
            seriesFilterObj.SetActive(true);
            seriesFilterObj.transform.GetComponent<FitTextScroll_V3>().SetText(str);
        }


        // Each list case builds its working list in the same three stages: all entries or a series
        // match, then the optional filter object, then the page count and counter.
        switch (currentType)
        {
            // Ships show 20 per page, with maxPage = Count / 20 + 1. Page 1 holds 19 because its
            // first slot is the fixed first child, so 39 ships fit in 2 pages and 40 need 3. The
            // counter shows the count against m_ship_storage.
            case EDITPAGETYPE.SHIP:
                if (seriesFilterNum == 0)
                {
                    shipList = GlobalDatas.m_userdata.m_ships;
                }
                else
                {
                    // Series filtering builds a new list, in sorted order, of the ships whose
                    // WSObject reports the chosen series.
                    List<ShipData> filterList = new List<ShipData>();
                    for (int i = 0; i < GlobalDatas.m_userdata.m_ships.Count; i++)
                    {
                        WSObject obj = WSObject.createObject(GlobalDatas.m_userdata.m_ships[i].item_id);
                        if (obj.getSeries() == seriesFilterNum)
                        {
                            filterList.Add(GlobalDatas.m_userdata.m_ships[i]);
                        }
                    }
                    shipList = filterList;
                }
                // Each entry is turned into its master object, those objects are filtered, and the
                // survivors are mapped back through getSaveData. The list afterwards holds what
                // getSaveData returns for the surviving entries.
                if (shipFilter != null)
                {
                    var tmp = shipList.Select(data => WSObject.createObject(data.item_id)).ToList();
                    shipList = FilterObject.Filter(tmp, shipFilter).Select(data => data.getSaveData()).ToList();
                }
                //1ページ当たり20個
                maxPage = (shipList.Count / 20) + 1;
                //保持数の設定
                listLimitComponent[0].Set(shipList.Count.ToString(), GlobalDatas.m_userdata.m_ship_storage.ToString());
                break;

            // Option parts skip the series and filter stages and use m_ops as sorted, at 24 per
            // page, with the counter against m_op_storage.
            case EDITPAGETYPE.OP:
                optionPartList = GlobalDatas.m_userdata.m_ops;
                //1ページ当たり24個
                maxPage = (optionPartList.Count / 24) + 1;
                //保持数の設定
                listLimitComponent[0].Set(optionPartList.Count.ToString(), GlobalDatas.m_userdata.m_op_storage.ToString());
                break;

            // Units follow the same stages as ships but use MSObject and 24 per page. Page 1 shows
            // 23, so 23 units fit on 1 page and 24 need 2. The counter is against m_unit_storage.
            case EDITPAGETYPE.UNIT:
                if (seriesFilterNum == 0)
                {
                    unitList = GlobalDatas.m_userdata.m_units;
                }
                else
                {
                    List<UnitData> filterList = new List<UnitData>();
                    for (int i = 0; i < GlobalDatas.m_userdata.m_units.Count; i++)
                    {
                        MSObject obj = MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id);
                        if (obj.getSeries() == seriesFilterNum)
                        {
                            filterList.Add(GlobalDatas.m_userdata.m_units[i]);
                        }
                    }
                    unitList = filterList;
                }
                // With a unit filter set, the series-filtered or full list goes through
                // FilterObject.Filter as MSObject entries and comes back through getSaveData.
                if (unitFilter != null)
                {
                    var tmp = unitList.Select(data => MSObject.createObject(data.item_id)).ToList();
                    unitList = FilterObject.Filter(tmp, unitFilter).Select(data => data.getSaveData()).ToList();
                }
                //1ページ当たり24個
                maxPage = (unitList.Count / 24) + 1;
                //保持数の設定
                listLimitComponent[0].Set(unitList.Count.ToString(), GlobalDatas.m_userdata.m_unit_storage.ToString());
                break;

            // Characters use CharaObject for both the series test and the filter, 24 per page,
            // with the counter against m_char_storage.
            case EDITPAGETYPE.CHARA:
                if (seriesFilterNum == 0)
                {
                    charaList = GlobalDatas.m_userdata.m_chars;
                }
                else
                {
                    List<CharData> filterList = new List<CharData>();
                    for (int i = 0; i < GlobalDatas.m_userdata.m_chars.Count; i++)
                    {
                        CharaObject obj = CharaObject.createObject(GlobalDatas.m_userdata.m_chars[i].item_id);
                        if (obj.getSeries() == seriesFilterNum)
                        {
                            filterList.Add(GlobalDatas.m_userdata.m_chars[i]);
                        }
                    }
                    charaList = filterList;
                }
                if (charaFilter != null)
                {
                    var tmp = charaList.Select(data => CharaObject.createObject(data.item_id)).ToList();
                    charaList = FilterObject.Filter(tmp, charaFilter).Select(data => data.getSaveData()).ToList();
                }
                //1ページ当たり24個
                maxPage = (charaList.Count / 24) + 1;
                //保持数の設定
                listLimitComponent[0].Set(charaList.Count.ToString(), GlobalDatas.m_userdata.m_char_storage.ToString());
                break;

            // Ace units come from GlobalDatas_V3 rather than GlobalDatas and use AceMSObject with
            // FilterObject_V3. They use 24 per page, with the counter against m_aceUnit_storage.
            case EDITPAGETYPE.ACEUNIT:
                if (seriesFilterNum == 0)
                {
                    aceUnitList = GlobalDatas_V3.m_userdata.m_aceUnits;
                }
                else
                {
                    List<AceUnitData> filterList = new List<AceUnitData>();
                    for (int i = 0; i < GlobalDatas_V3.m_userdata.m_aceUnits.Count; i++)
                    {
                        AceMSObject obj = AceMSObject.createObject(GlobalDatas_V3.m_userdata.m_aceUnits[i].item_id);
                        if (obj.getSeries() == seriesFilterNum)
                        {
                            filterList.Add(GlobalDatas_V3.m_userdata.m_aceUnits[i]);
                        }
                    }
                    aceUnitList = filterList;
                }
                if (aceUnitFilter != null)
                {
                    var tmp = aceUnitList.Select(data => AceMSObject.createObject(data.item_id)).ToList();
                    aceUnitList = FilterObject_V3.Filter(tmp, aceUnitFilter).Select(data => data.getSaveData()).ToList();
                }
                //1ページ当たり24個
                maxPage = (aceUnitList.Count / 24) + 1;
                //保持数の設定
                listLimitComponent[0].Set(aceUnitList.Count.ToString(), GlobalDatas_V3.m_userdata.m_aceUnit_storage.ToString());
                break;

            // Ace characters also come from GlobalDatas_V3 and use AceCharaObject with
            // FilterObject_V3. They use 24 per page, with the counter against m_aceChar_storage.
            case EDITPAGETYPE.ACECHARA:
                if (seriesFilterNum == 0)
                {
                    aceCharaList = GlobalDatas_V3.m_userdata.m_aceChars;
                }
                else
                {
                    List<AceCharData> filterList = new List<AceCharData>();
                    for (int i = 0; i < GlobalDatas_V3.m_userdata.m_aceChars.Count; i++)
                    {
                        AceCharaObject obj = AceCharaObject.createObject(GlobalDatas_V3.m_userdata.m_aceChars[i].item_id);
                        if (obj.getSeries() == seriesFilterNum)
                        {
                            filterList.Add(GlobalDatas_V3.m_userdata.m_aceChars[i]);
                        }
                    }
                    aceCharaList = filterList;
                }
                if (aceCharaFilter != null)
                {
                    var tmp = aceCharaList.Select(data => AceCharaObject.createObject(data.item_id)).ToList();
                    aceCharaList = FilterObject_V3.Filter(tmp, aceCharaFilter).Select(data => data.getSaveData()).ToList();
                }

                //1ページ当たり24個
                maxPage = (aceCharaList.Count / 24) + 1;
                //保持数の設定
                listLimitComponent[0].Set(aceCharaList.Count.ToString(), GlobalDatas_V3.m_userdata.m_aceChar_storage.ToString());
                break;
            // Items keep only entries with m_num above 0. Pages count held entries, while the
            // counter shows the sum of m_num against 999 per entry in the full list. For example,
            // counts 3, 0 and 5 give 2 held entries and 1 page, and the counter reads 8 against
            // 2997.
            case EDITPAGETYPE.ITEM:
                //アイテムリストを取得
                m_itemList = GlobalDatas.m_userdata.m_items;
                //アイテム展開数を計算
                var exacItemList = m_itemList.Where(_item => _item.m_num > 0);
                // Counts the held entries by running the deferred Where query once, for the page
                // count.
                int cntItemStock = exacItemList.Count();
                //1ページ当たり24個
                maxPage = (cntItemStock / 24) + 1;
                //保持数の設定
                cntItemStock = exacItemList.Sum(_item => _item.m_num);
                // The limit is computed from the full list before it is narrowed, so entries with
                // m_num 0 still add 999 each.
                listLimitComponent[0].Set(string.Format("{0}", cntItemStock), string.Format("{0}", m_itemList.Count * 999));
                // Turns the held entries into a list and replaces m_itemList with it, so SetPage
                // and CreateCurrentIconData see only items with m_num above 0.
                m_itemList = exacItemList.ToList();
                break;
        }
        // Runs after the switch so the page counter and arrow colours use the new maxPage.
        SetPageNumber();
        // Cell size and remove sprite follow currentType and are set on every rebuild.
        SetSprite();
    }

    /// <summary>
    /// アイコンの大きさを装備かパーツで切り替えるためのメソッド.
    /// 装備は横長なので, id:0の て相当画像の大きさにも合わせて変更を施す
    /// </summary>
    private void SetSprite()
    {
        // Ship icons get 123 by 56 cells and the second remove sprite. Every other type gets 75 by
        // 75 cells and the first.
        if (currentType != EDITPAGETYPE.SHIP)
        {
            gridLayout.cellSize = new Vector2(75f, 75f);
            removeImage.sprite = removeSprites[0];
        }
        else
        {
            gridLayout.cellSize = new Vector2(123f, 56f);
            removeImage.sprite = removeSprites[1];
        }
    }

    /// <summary>
    /// ページ情報を更新する
    /// </summary>
    private void SetPageNumber()
    {
        // Writes the current page and maxPage to the second counter, then colours the arrows from
        // maxPage alone. GoToIndexPage follows this with UpdatePageButton to colour each direction
        // separately.
        listLimitComponent[1].Set(currentPage.ToString(), maxPage.ToString());
        CheckButtonGray();
    }

    /// <summary>
    /// Colours every arrow gray when there is only one page and white otherwise, without looking at
    /// the current page.
    /// </summary>
    private void CheckButtonGray()
    {
        // With no arrows assigned there is nothing to colour, so it returns before the loop.
        if (buttons == null)
        {
            return;
        }
        for (int i = 0; i < buttons.Length; i++)
        {
            if (maxPage == 1)
            {
                buttons[i].color = Color.gray;
            }
            else
            {
                buttons[i].color = Color.white;
            }
        }
    }

    /// <summary>
    /// Sets the two arrows separately: isActiveUp colours buttons[0] and isActiveDown colours
    /// buttons[1]. It needs at least two entries and has no null check, unlike the parameterless
    /// overload.
    /// </summary>
    public void CheckButtonGray(bool isActiveUp, bool isActiveDown)
    {
        if (isActiveUp)
        {
            buttons[0].color = Color.white;
        }
        else
        {
            buttons[0].color = Color.gray;
        }
        if (isActiveDown)
        {
            buttons[1].color = Color.white;
        }
        else
        {
            buttons[1].color = Color.gray;
        }
    }

    /// <summary>
    /// Picks arrow states from the page position. The first of several pages enables only down, the
    /// last of several enables only up, a single page disables both, and any other page enables
    /// both. The single-page test comes third because the first two both require maxPage other than
    /// 1. For example, page 2 of 3 reaches the last branch.
    /// </summary>
    private void UpdatePageButton()
    {
        if (currentPage == 1 && maxPage != 1)
        {
            CheckButtonGray(false, true);
        }
        else if (currentPage == maxPage && maxPage != 1)
        {
            CheckButtonGray(true, false);
        }
        else if (currentPage == 1 && maxPage == 1)
        {
            CheckButtonGray(false, false);
        }
        else
        {
            CheckButtonGray(true, true);
        }
    }

    /// <summary>
    /// そのIndexのListを出力する
    /// </summary>
    /// <param name="in_page"></param>
    public void GoToIndexPage(int in_page)
    {
        // Pages below 1 are ignored. There is no upper check here; OnClickNextPage stops at
        // maxPage before calling.
        if (in_page < 1)
        {
            return;
        }
        currentPage = in_page;
        SetPageNumber();
        UpdatePageButton();

        // Page 1 shows the first child and hides the last one, and later pages do the reverse.
        // SetIcons relies on this, laying out one fewer entry on page 1 because the first child
        // takes that slot.
        if (in_page == 1)
        {
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(transform.childCount - 1).gameObject.SetActive(false);
        }
        else
        {
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(transform.childCount - 1).gameObject.SetActive(true);
        }

        // Runs after the counter and arrows have been updated, so the labels and the icons change
        // in the same call.
        SetPage(in_page);
    }

    /// <summary>
    /// 指定ページを出す
    /// </summary>
    /// <param name="in_page">出したいページ</param>
    private void SetPage(int in_page)
    {
        // Uses 24 entries per page, replaced by 20 for ships. The trailing -1 makes up for page 1
        // starting one slot late, so page 2 of units starts at index 23 and page 3 at 47.
        topIndex = ((in_page - 1) * 24) - 1;

        switch (currentType)
        {
            case EDITPAGETYPE.SHIP:
                topIndex = ((in_page - 1) * 20) - 1;
                SetIcons(shipList.Count);
                break;
            case EDITPAGETYPE.OP:
                SetIcons(optionPartList.Count);
                break;
            case EDITPAGETYPE.UNIT:
                SetIcons(unitList.Count);
                break;
            case EDITPAGETYPE.CHARA:
                SetIcons(charaList.Count);
                break;
            case EDITPAGETYPE.ACEUNIT:
                SetIcons(aceUnitList.Count);
                break;
            case EDITPAGETYPE.ACECHARA:
                SetIcons(aceCharaList.Count);
                break;
            case EDITPAGETYPE.ITEM:
                // Items use m_itemList, which CreateCurrentTypeList has already narrowed to held
                // entries.
                SetIcons(m_itemList.Count);
                break;
        }
    }

    /// <summary>
    /// アイコンを展開する
    /// </summary>
    /// <param name="in_count"></param>
    private void SetIcons(int in_count)
    {
        // Set to 1 only on page 1, where topIndex was -1. It shortens the non-ship loop by one
        // slot and moves the ship hide range down by one.
        int in_missCnt = 0;

        if (topIndex < 0)
        {
            topIndex = 0;
            in_missCnt = 1;
        }

        // Both id lists are refreshed before any icon on the page is built.
        aceCharList = GlobalDatas_V3.m_userdata.forceAllAceCharacterCheck();
        charList = GlobalDatas_V3.m_userdata.forceAllCharacterCheck(-1);
        ListIcon_V3 child;

        // Ships fill children 1 to 20 with entries topIndex to topIndex + 19 and then hide four
        // children after them. On page 1 the hidden range is children 20 to 23, so child 20 is
        // hidden again and 19 ships show. On page 2, with topIndex 19, children 21 to 24 are
        // hidden and entries 19 to 38 fill children 1 to 20.
        if (currentType == EDITPAGETYPE.SHIP)
        {
            for (int i = 0; i < 20; i++)
            {
                child = transform.GetChild(i + 1).GetComponent<ListIcon_V3>();
                // The shared index must be set before ExchangeIconData, because
                // CreateCurrentIconData and CheckUsing read the entry through this field rather
                // than through a parameter.
                index = topIndex + i;
                if (index < in_count)
                {
                    if (!child.gameObject.activeInHierarchy)
                    {
                        child.gameObject.SetActive(true);
                    }
                    ExchangeIconData(child);
                }
                else
                {
                    // Slots past the end of the list are hidden, so icons left from a fuller page
                    // do not stay visible on a shorter one.
                    child.gameObject.SetActive(false);
                }
            }
            for (int i = 0; i < 4; i++)
            {
                // Child positions 20 + 1 + i - in_missCnt cover 20 to 23 on page 1 and 21 to 24 on
                // later pages, so the hierarchy needs at least 25 children.
                transform.GetChild(20 + 1 + i - in_missCnt).gameObject.SetActive(false);
            }
        }
        else
        {
            // Other types fill children 1 to 24 starting at topIndex. On page 1 the loop runs 23
            // times, so entries 0 to 22 go into children 1 to 23.
            for (int i = 0; i < 24 - in_missCnt; i++)
            {
                child = transform.GetChild(i + 1).GetComponent<ListIcon_V3>();
                index = topIndex + i;
                if (index < in_count)
                {
                    if (!child.gameObject.activeInHierarchy)
                    {
                        child.gameObject.SetActive(true);
                    }
                    ExchangeIconData(child);
                }
                else
                {
                    child.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Empties the working list for currentType only; the other lists keep their contents.
    /// </summary>
    private void ClearList()
    {
        switch (currentType)
        {
            case EDITPAGETYPE.SHIP:
                shipList.Clear();
                break;
            case EDITPAGETYPE.OP:
                optionPartList.Clear();
                break;
            case EDITPAGETYPE.UNIT:
                unitList.Clear();
                break;
            case EDITPAGETYPE.CHARA:
                charaList.Clear();
                break;
            case EDITPAGETYPE.ACEUNIT:
                aceUnitList.Clear();
                break;
            case EDITPAGETYPE.ACECHARA:
                aceCharaList.Clear();
                break;
            case EDITPAGETYPE.ITEM:
                m_itemList.Clear();
                break;
        }
    }

    //マイナス方向への処理の共通部分
    public void OnClickNextPage()
    {
        // The system sound plays on every call, even at the last page, before the bound check.
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_SE);

        // At or past maxPage it returns without changing the page, so repeated long-press calls at
        // the end only play the sound.
        if (maxPage <= currentPage)
        {
            return;
        }
        currentPage += 1;
        GoToIndexPage(currentPage);
    }

    /// <summary>
    /// プラス方向への処理の共通部分
    /// </summary>
    public void OnClickBackPage()
    {
        // The sound plays before the bound check, as in OnClickNextPage.
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_SE);

        // The page is decremented first and set back to 1 when it drops below 1. At page 1 the
        // call therefore redraws nothing.
        currentPage -= 1;
        if (currentPage < 1)
        {
            currentPage = 1;
            return;
        }

        GoToIndexPage(currentPage);
    }

    /// <summary>
    /// Builds the data for the entry at the shared index, copies its ID as a string to the
    /// EditIcon_V3 on the same object, then redraws the icon.
    /// </summary>
    private void ExchangeIconData(ListIcon_V3 target)
    {
        target.data = CreateCurrentIconData();
        // The string ID is written after target.data is assigned, because it is read from that new
        // data.
        target.GetComponent<EditIcon_V3>().itemID = target.data.ID.ToString();
        target.UpdateIcon();
    }

    public void ResetMachineParameter()
    {
        currentMachineParam = null;
    }

    /// <summary>
    /// Reports whether the entry at the shared index appears in the id list the user-data search
    /// returns for its group. Units, ace units and ships are matched against forceSearchUnit,
    /// characters and ace characters against forceSearchChar, and option parts against
    /// forceSearchOption. Items, and any type not listed, fall through to false.
    /// </summary>
    private bool CheckUsing()
    {
        // All three lists are fetched on each call, before the type is checked.
        List<string> TgUnitID = GlobalDatas_V3.m_userdata.forceSearchUnit();
        List<string> TgCharID = GlobalDatas_V3.m_userdata.forceSearchChar();
        List<string> TgOpID = GlobalDatas_V3.m_userdata.forceSearchOption();

        switch (currentType)
        {
            case EDITPAGETYPE.UNIT:
                if (unitList != null)
                {
                    if (TgUnitID.Contains(unitList[index].item_id))
                    {
                        return true;
                    }
                }
                break;
            case EDITPAGETYPE.CHARA:
                if (charaList != null)
                {
                    if (TgCharID.Contains(charaList[index].item_id))
                    {
                        return true;
                    }
                }
                break;
            case EDITPAGETYPE.ACEUNIT:
                if (aceUnitList != null)
                {
                    if (TgUnitID.Contains(aceUnitList[index].item_id))
                    {
                        return true;
                    }
                }
                break;
            case EDITPAGETYPE.ACECHARA:
                if (aceCharaList != null)
                {
                    if (TgCharID.Contains(aceCharaList[index].item_id))
                    {
                        return true;
                    }
                }
                break;
            case EDITPAGETYPE.SHIP:
                if (shipList != null)
                {
                    if (TgUnitID.Contains(shipList[index].item_id))
                    {
                        return true;
                    }
                }
                break;
            case EDITPAGETYPE.OP:
                if (optionPartList != null)
                {
                    if (TgOpID.Contains(optionPartList[index].item_id))
                    {
                        return true;
                    }
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// Listアイコンがタップされたときの分岐処理
    /// </summary>
    /// <param name="in_id"></param>
    public void OnClickListIcon(string in_id)
    {
        // Forwards the tapped id unchanged to the component for currentType. A value outside the
        // enum reaches no component.
        switch (currentType)
        {
            case EDITPAGETYPE.SHIP:
                shipComponent.OnPushIconDelegate(in_id);
                break;
            case EDITPAGETYPE.OP:
                optionComponent.OnPushIconDelegate(in_id);
                break;
            case EDITPAGETYPE.UNIT:
                unitComponent.OnPushIconDelegate(in_id);
                break;
            case EDITPAGETYPE.CHARA:
                charaComponent.OnPushIconDelegate(in_id);
                break;
            case EDITPAGETYPE.ACEUNIT:
                aceUnitComponent.OnPushIconDelegate(in_id);
                break;
            case EDITPAGETYPE.ACECHARA:
                aceCharaComponent.OnPushIconDelegate(in_id);
                break;
            case EDITPAGETYPE.ITEM:
                m_itemComponent.OnPushIconDelegate(in_id);
                break;
        }
    }

    /// <summary>
    /// 外すがタップされたときの分岐処理
    /// </summary>
    public void OnClickRemoveIcon()
    {
        // Sends the string 0 through the same delegate a tap uses, so the receiving component
        // decides what that id does.
        switch (currentType)
        {
            case EDITPAGETYPE.SHIP:
                shipComponent.OnPushIconDelegate("0");
                break;
            case EDITPAGETYPE.OP:
                optionComponent.OnPushIconDelegate("0");
                break;
            case EDITPAGETYPE.UNIT:
                unitComponent.OnPushIconDelegate("0");
                break;
            case EDITPAGETYPE.CHARA:
                charaComponent.OnPushIconDelegate("0");
                break;
            case EDITPAGETYPE.ACEUNIT:
                aceUnitComponent.OnPushIconDelegate("0");
                break;
            case EDITPAGETYPE.ACECHARA:
                aceCharaComponent.OnPushIconDelegate("0");
                break;
            case EDITPAGETYPE.ITEM:
                m_itemComponent.OnPushIconDelegate("0");
                break;
        }
    }

    /// <summary>
    /// Builds display data for the entry at the shared index by combining the saved record (level,
    /// lock, status, ids) with values read from its master object. Each texture path is
    /// TEXTURE_PATH plus a per-type folder and file prefix plus the entry's id, such as
    /// tip/unit/mst_ followed by the id for units. For records with these fields, Lock is true for
    /// any nonzero lock_flag and Mask is true for any status other than 1. A type outside the enum
    /// returns an empty object.
    /// </summary>
    private ListIconData_V3 CreateCurrentIconData()
    {
        ListIconData_V3 tgData = new ListIconData_V3();

        switch (currentType)
        {
            case EDITPAGETYPE.UNIT:
                List<UnitData> DataUnit = unitList;

                //ユニットIDからアイコン画像を取得
                string tPath1 = GameResourcesRoot.TEXTURE_PATH + "tip/unit/mst_" + DataUnit[index].id + ".png";
                // Units and ace units share the tip/unit/mst_ texture prefix, so both look up
                // textures by the record's id.
                Texture tTexture1 = IResTextureManager.getTexture(tPath1);

                tgData.texture = tTexture1;
                tgData.Level = DataUnit[index].level;

                // Any nonzero lock_flag counts as locked, so flag values 1 and 2 both give true.
                if (DataUnit[index].lock_flag == 0)
                {
                    tgData.Lock = false;
                }
                else
                {
                    tgData.Lock = true;
                }

                // Status 1 is the only value that leaves the icon unmasked.
                tgData.Status = DataUnit[index].status;
                if (tgData.Status == 1)
                {
                    tgData.Mask = false;
                }
                else
                {
                    tgData.Mask = true;
                }

                // The master object is created from item_id, while the texture and tgData.ID use
                // the record's id.
                MSObject sO1 = MSObject.createObject(DataUnit[index].item_id);
                tgData.ID = DataUnit[index].id;
                tgData.Level = DataUnit[index].level;
                tgData.WeaponAttack = sO1.getWeaponPower();
                tgData.Defense = sO1.getDefence();
                tgData.Avoid = sO1.getAbs();
                tgData.Reality = sO1.getRarity();
                tgData.Cost = sO1.getCost();
                tgData.NeedWake = sO1.getNeedWake();
                tgData.IconUnitData = DataUnit[index];
                tgData.kind = ListIconData_V3.Kind.Unit;
                tgData.SeriesNum = sO1.getSeries();

                // EditUsed reads the entry again through the shared index, so index must still
                // point at this entry here.
                tgData.EditUsed = CheckUsing();
                tgData.CostOver = false;
                break;
            case EDITPAGETYPE.CHARA:
                List<CharData> DataChara = charaList;

                //キャラIDからアイコン画像を取得
                string tPath2 = GameResourcesRoot.TEXTURE_PATH + "tip/chara/ct_" + DataChara[index].id + ".png";
                Texture tTexture2 = IResTextureManager.getTexture(tPath2);

                tgData.texture = tTexture2;
                tgData.Level = DataChara[index].level;
                if (DataChara[index].lock_flag == 0)
                {
                    tgData.Lock = false;
                }
                else
                {
                    tgData.Lock = true;
                }

                tgData.Status = DataChara[index].status;
                if (tgData.Status == 1)
                {
                    tgData.Mask = false;
                }
                else
                {
                    tgData.Mask = true;
                }

                // Characters carry no weapon power or wake requirement. Instead they carry Wake
                // from getArousal.
                CharaObject cO = CharaObject.createObject(DataChara[index].item_id);
                tgData.ID = DataChara[index].id;
                tgData.Level = DataChara[index].level;
                tgData.Defense = cO.getDefence();
                tgData.Avoid = cO.getAbs();
                tgData.Reality = cO.getRarity();
                tgData.Cost = cO.getCost();
                tgData.Wake = cO.getArousal();
                // Wake adds the chara_awake of each of the three sub skills. For example, a base
                // of 2 with sub skills giving 1, 0 and 1 shows 4. Without a machine parameter the
                // base value is shown unchanged.
                if (currentMachineParam != null)
                {
                    tgData.Wake += currentMachineParam.sub1_skill.chara_awake;
                    tgData.Wake += currentMachineParam.sub2_skill.chara_awake;
                    tgData.Wake += currentMachineParam.sub3_skill.chara_awake;
                }
                // Characters keep the saved record, as units and ships do.
                tgData.IconCaraData = DataChara[index];
                tgData.kind = ListIconData_V3.Kind.Character;
                tgData.SeriesNum = cO.getSeries();

                tgData.EditUsed = CheckUsing();
                tgData.CostOver = false;
                break;
            case EDITPAGETYPE.ACEUNIT:
                List<AceUnitData> DataAUnit = aceUnitList;

                //ユニットIDからアイコン画像を取得
                string tPath3 = GameResourcesRoot.TEXTURE_PATH + "tip/unit/mst_" + DataAUnit[index].id + ".png";
                Texture tTexture3 = IResTextureManager.getTexture(tPath3);

                tgData.texture = tTexture3;
                tgData.Level = DataAUnit[index].level;

                if (DataAUnit[index].lock_flag == 0)
                {
                    tgData.Lock = false;
                }
                else
                {
                    tgData.Lock = true;
                }

                tgData.Status = DataAUnit[index].status;
                if (tgData.Status == 1)
                {
                    tgData.Mask = false;
                }
                else
                {
                    tgData.Mask = true;
                }

                AceMSObject sO2 = AceMSObject.createObject(DataAUnit[index].item_id);
                tgData.ID = DataAUnit[index].id;
                tgData.Level = DataAUnit[index].level;
                tgData.WeaponAttack = sO2.getWeaponPower();
                tgData.Defense = sO2.getDefence();
                tgData.Avoid = sO2.getAbs();
                tgData.Reality = sO2.getRarity();
                tgData.Cost = sO2.getCost();
                tgData.NeedWake = sO2.getNeedWake();
                // Ace units store the AceMSObject master object in the icon data instead of the
                // saved record.
                tgData.IconAceUnitObject = sO2;
                tgData.kind = ListIconData_V3.Kind.AceUnit;
                tgData.SeriesNum = sO2.getSeries();

                tgData.EditUsed = CheckUsing();
                tgData.CostOver = false;
                break;
            case EDITPAGETYPE.ACECHARA:
                List<AceCharData> DataACha = aceCharaList;

                //キャラIDからアイコン画像を取得
                string tPath4 = GameResourcesRoot.TEXTURE_PATH + "tip/chara/ct_" + DataACha[index].id + ".png";
                Texture tTexture4 = IResTextureManager.getTexture(tPath4);

                tgData.texture = tTexture4;
                tgData.Level = DataACha[index].level;
                if (DataACha[index].lock_flag == 0)
                {
                    tgData.Lock = false;
                }
                else
                {
                    tgData.Lock = true;
                }

                tgData.Status = DataACha[index].status;
                if (tgData.Status == 1)
                {
                    tgData.Mask = false;
                }
                else
                {
                    tgData.Mask = true;
                }

                AceCharaObject cO2 = AceCharaObject.createObject(DataACha[index].item_id);
                tgData.ID = DataACha[index].id;
                tgData.Level = DataACha[index].level;
                tgData.Defense = cO2.getDefence();
                tgData.Avoid = cO2.getAbs();
                tgData.Cost = cO2.getCost();
                // Ace characters store the AceCharaObject and set no rarity, weapon power or wake
                // fields.
                tgData.IconAceCaraObject = cO2;
                tgData.kind = ListIconData_V3.Kind.AceCharacter;
                tgData.SeriesNum = cO2.getSeries();

                tgData.EditUsed = CheckUsing();
                tgData.CostOver = false;
                break;
            case EDITPAGETYPE.OP:
                List<OpData> DataOp = optionPartList;

                // Option parts set no level or lock fields; only texture, status, id and the saved
                // record are filled.
                string tPath5 = GameResourcesRoot.TEXTURE_PATH + "tip/op/op_" + DataOp[index].id + ".png";
                Texture tTexture5 = IResTextureManager.getTexture(tPath5);

                tgData.texture = tTexture5;

                tgData.Status = DataOp[index].status;
                if (tgData.Status == 1)
                {
                    tgData.Mask = false;
                }
                else
                {
                    tgData.Mask = true;
                }

                OpObject oO = OpObject.createObject(DataOp[index].item_id);
                tgData.ID = DataOp[index].id;
                tgData.iconOpData = DataOp[index];
                tgData.kind = ListIconData_V3.Kind.OP;

                tgData.EditUsed = CheckUsing();
                // Option parts are the only icons built here that fill isVer2Using.
                tgData.isVer2Using = isUsingInVer2(tgData);
                tgData.CostOver = false;
                break;

            case EDITPAGETYPE.SHIP:
                List<ShipData> DataSh = shipList;

                //ユニットIDからアイコン画像を取得
                string tPath6 = GameResourcesRoot.TEXTURE_PATH + "tip/ship/wst_" + DataSh[index].id + ".png";
                Texture tTexture6 = IResTextureManager.getTexture(tPath6);

                tgData.texture = tTexture6;
                tgData.Level = DataSh[index].level;

                if (DataSh[index].lock_flag == 0)
                {
                    tgData.Lock = false;
                }
                else
                {
                    tgData.Lock = true;
                }

                tgData.Status = DataSh[index].status;
                if (tgData.Status == 1)
                {
                    tgData.Mask = false;
                }
                else
                {
                    tgData.Mask = true;
                }

                // Ships set no weapon power, but SetAtkSort still ranks them by WSObject weapon
                // power.
                WSObject sO3 = WSObject.createObject(DataSh[index].item_id);
                tgData.ID = DataSh[index].id;
                tgData.Level = DataSh[index].level;
                tgData.Defense = sO3.getDefence();
                tgData.Avoid = sO3.getAbs();
                tgData.Reality = sO3.getRarity();
                tgData.Cost = sO3.getCost();
                tgData.IconShipData = DataSh[index];
                tgData.kind = ListIconData_V3.Kind.Ship;
                tgData.SeriesNum = sO3.getSeries();

                tgData.EditUsed = CheckUsing();
                tgData.CostOver = false;
                break;

            // An entry holding none returns an empty data object. After CreateCurrentTypeList,
            // m_itemList holds only entries with m_num above 0.
            case EDITPAGETYPE.ITEM:
                //空白アイコンの場合アイコン有は生成しない
                if (m_itemList[index].m_num == 0)
                {
                    break;
                }

                // Item textures use the tip/item/it_ prefix followed by the item's id.
                string tPath7 = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + m_itemList[index].id + ".png";
                tgData.texture = IResTextureManager.getTexture(tPath7);
                tgData.Level = 0;
                tgData.Lock = false;
                tgData.Status = 1;                                                                                         //常にマスク無し
                tgData.ID = m_itemList[index].id;
                tgData.ItemID = tgData.ID.ToString();
                // EditUsed for items comes from the item manager's selection rather than
                // CheckUsing.
                tgData.EditUsed = m_itemManager.IsSelectItem((int)tgData.ID);

                //+++++++++++++++++++++++++++++++++++++++++++++++
                //アイテム情報取得
                DataBaseItem.ItemInfo itemInfo = new DataBaseItem.ItemInfo();
                // Linear search over the item database. When several entries share the ID the last
                // one wins, and when none matches the newly constructed ItemInfo is kept.
                foreach (DataBaseItem.ItemInfo info in DataBaseItem.m_itemInfoList)
                {
                    if (info.ID == m_itemList[index].id)
                    {
                        itemInfo = info;
                    }
                }

                //タイトルと情報を作成
                tgData.ItemTitle = itemInfo.Name;
                tgData.ItemInformation = itemInfo.Description;
                tgData.DisaposalPrice = itemInfo.DisaposalPrice;
                tgData.ItemCount = m_itemList[index].m_num;
                //+++++++++++++++++++++++++++++++++++++++++++++++
                tgData.kind = ListIconData_V3.Kind.Item;
                tgData.IsBlank = false;
                // Mask is set from usability alone: the item is masked whenever
                // CanVer3BatteUseItem returns false, whatever Status says.
                tgData.Mask = !m_itemManager.CanVer3BatteUseItem((int)tgData.ID);
                break;
        }

        return tgData;
    }

    /// <summary>
    /// Ver2で使用されているかどうかをチェックするメソッド
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    private static bool isUsingInVer2(ListIconData_V3 data)
    {
        // For unit, character, ship and option-part icons, checks the item_id of the stored record
        // with isCheckForce_item_id on the GlobalDatas user data. Any other kind returns false. In
        // this class it is called only for option-part icons.
        if (data.kind == ListIconData_V3.Kind.Unit)
        {
            List<string> TgUnit = GlobalDatas_V3.m_userdata.forceSearchUnit();
            if (GlobalDatas.m_userdata.isCheckForce_item_id(data.IconUnitData.item_id))
            {
                return true;
            }
        }
        else if (data.kind == ListIconData_V3.Kind.Character)
        {
            List<string> TgChar = GlobalDatas_V3.m_userdata.forceSearchChar();
            if (GlobalDatas.m_userdata.isCheckForce_item_id(data.IconCaraData.item_id))
            {
                return true;
            }
        }
        else if (data.kind == ListIconData_V3.Kind.Ship)
        {
            List<string> TgUnit = GlobalDatas_V3.m_userdata.forceSearchUnit();
            if (GlobalDatas.m_userdata.isCheckForce_item_id(data.IconShipData.item_id))
            {
                return true;
            }
        }
        else if (data.kind == ListIconData_V3.Kind.OP)
        {
            List<string> TgOp = GlobalDatas_V3.m_userdata.forceSearchOption();
            if (GlobalDatas.m_userdata.isCheckForce_item_id(data.iconOpData.item_id))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Applies the saved sort choice for currentType to the user-data lists, then saves the sort
    /// settings through PageListSortSave, including any reset made by the per-type method.
    /// </summary>
    public void SetCurrentSort()
    {
        switch (currentType)
        {
            case EDITPAGETYPE.UNIT:
                UnitSort();
                break;

            case EDITPAGETYPE.CHARA:
                CharaSort();
                break;

            case EDITPAGETYPE.ACEUNIT:
                AceUnitSort();
                break;

            case EDITPAGETYPE.ACECHARA:
                AceCharaSort();
                break;

            case EDITPAGETYPE.SHIP:
                ShipSort();
                break;

            case EDITPAGETYPE.OP:
                OptionPartSort();
                break;
            case EDITPAGETYPE.ITEM:
                ItemPartSort();
                break;
            // A type outside the enum is reset to UNIT and sorted with the unit rules.
            default:
                currentType = EDITPAGETYPE.UNIT;
                UnitSort();
                break;
        }

        PageListSortSave.SavePlayerPrefs();
    }

    /// <summary>
    /// Maps the saved MSSortData kind to a sort: 0 level, 1 attack, 2 defence, 3 avoid, 4 rarity, 5
    /// cost, 7 wake requirement. Kind 6 and any other value go to the default case.
    /// </summary>
    private void UnitSort()
    {
        switch (ListSortSaveData_V3.MSSortData.kind)
        {
            case 0:
                SetLevelSort(ListSortSaveData_V3.MSSortData.Ascending);
                break;
            case 1:
                SetAtkSort(ListSortSaveData_V3.MSSortData.Ascending);
                break;
            case 2:
                SetDefSort(ListSortSaveData_V3.MSSortData.Ascending);
                break;
            case 3:
                SetAvoidSort(ListSortSaveData_V3.MSSortData.Ascending);
                break;
            case 4:
                SetRareSort(ListSortSaveData_V3.MSSortData.Ascending);
                break;
            case 5:
                SetCostSort(ListSortSaveData_V3.MSSortData.Ascending);
                break;
            case 7:
                SetNeedWakeSort(ListSortSaveData_V3.MSSortData.Ascending);
                break;
            default:
                // An unknown kind is reset to level with Ascending 0 before sorting, and
                // SetCurrentSort then saves that reset.
                ListSortSaveData_V3.MSSortData.kind = 0;
                ListSortSaveData_V3.MSSortData.Ascending = 0;
                SetLevelSort(ListSortSaveData_V3.MSSortData.Ascending);
                break;
        }
    }

    /// <summary>
    /// For characters: 0 level, 1 attack, 2 defence, 3 avoid, 4 rarity, 5 cost and 6 wake. Anything
    /// else is reset to level with Ascending 0.
    /// </summary>
    private void CharaSort()
    {
        switch (ListSortSaveData_V3.CharacterSortData.kind)
        {
            case 0:
                SetLevelSort(ListSortSaveData_V3.CharacterSortData.Ascending);
                break;
            case 1:
                SetAtkSort(ListSortSaveData_V3.CharacterSortData.Ascending);
                break;
            case 2:
                SetDefSort(ListSortSaveData_V3.CharacterSortData.Ascending);
                break;
            case 3:
                SetAvoidSort(ListSortSaveData_V3.CharacterSortData.Ascending);
                break;
            case 4:
                SetRareSort(ListSortSaveData_V3.CharacterSortData.Ascending);
                break;
            case 5:
                SetCostSort(ListSortSaveData_V3.CharacterSortData.Ascending);
                break;
            case 6:
                SetWakeSort(ListSortSaveData_V3.CharacterSortData.Ascending);
                break;
            default:
                ListSortSaveData_V3.CharacterSortData.kind = 0;
                ListSortSaveData_V3.CharacterSortData.Ascending = 0;
                SetLevelSort(ListSortSaveData_V3.CharacterSortData.Ascending);
                break;
        }
    }

    /// <summary>
    /// Ace units handle only kinds 0 to 3. Any other kind is reset to level with Ascending 0.
    /// </summary>
    private void AceUnitSort()
    {
        switch (ListSortSaveData_V3.AceMSSortData.kind)
        {
            case 0:
                SetLevelSort(ListSortSaveData_V3.AceMSSortData.Ascending);
                break;
            case 1:
                SetAtkSort(ListSortSaveData_V3.AceMSSortData.Ascending);
                break;
            case 2:
                SetDefSort(ListSortSaveData_V3.AceMSSortData.Ascending);
                break;
            case 3:
                SetAvoidSort(ListSortSaveData_V3.AceMSSortData.Ascending);
                break;

            default:
                ListSortSaveData_V3.AceMSSortData.kind = 0;
                ListSortSaveData_V3.AceMSSortData.Ascending = 0;
                SetLevelSort(ListSortSaveData_V3.AceMSSortData.Ascending);
                break;
        }
    }

    /// <summary>
    /// Ace characters handle only kinds 0 to 3, with the same reset to level for any other kind.
    /// </summary>
    private void AceCharaSort()
    {
        switch (ListSortSaveData_V3.AceCharacterSortData.kind)
        {
            case 0:
                SetLevelSort(ListSortSaveData_V3.AceCharacterSortData.Ascending);
                break;
            case 1:
                SetAtkSort(ListSortSaveData_V3.AceCharacterSortData.Ascending);
                break;
            case 2:
                SetDefSort(ListSortSaveData_V3.AceCharacterSortData.Ascending);
                break;
            case 3:
                SetAvoidSort(ListSortSaveData_V3.AceCharacterSortData.Ascending);
                break;

            default:
                ListSortSaveData_V3.AceCharacterSortData.kind = 0;
                ListSortSaveData_V3.AceCharacterSortData.Ascending = 0;
                SetLevelSort(ListSortSaveData_V3.AceCharacterSortData.Ascending);
                break;
        }
    }

    /// <summary>
    /// Ships handle kinds 0 to 5, with the same reset to level for any other kind.
    /// </summary>
    private void ShipSort()
    {
        switch (ListSortSaveData_V3.ShipSortData.kind)
        {
            case 0:
                SetLevelSort(ListSortSaveData_V3.ShipSortData.Ascending);
                break;
            case 1:
                SetAtkSort(ListSortSaveData_V3.ShipSortData.Ascending);
                break;
            case 2:
                SetDefSort(ListSortSaveData_V3.ShipSortData.Ascending);
                break;
            case 3:
                SetAvoidSort(ListSortSaveData_V3.ShipSortData.Ascending);
                break;
            case 4:
                SetRareSort(ListSortSaveData_V3.ShipSortData.Ascending);
                break;
            case 5:
                SetCostSort(ListSortSaveData_V3.ShipSortData.Ascending);
                break;

            default:
                ListSortSaveData_V3.ShipSortData.kind = 0;
                ListSortSaveData_V3.ShipSortData.Ascending = 0;
                SetLevelSort(ListSortSaveData_V3.ShipSortData.Ascending);
                break;
        }
    }

    /// <summary>
    /// Option parts have one ordering, by usage and id, so only the saved direction is read.
    /// </summary>
    private void OptionPartSort()
    {
        SetIDSort(ListSortSaveData_V3.OpSortData.Ascending);
    }
    /// <summary>
    /// Items are ordered by id alone in the saved direction.
    /// </summary>
    private void ItemPartSort()
    {
        SetIDSort(ListSortSaveData_V3.ItemSortData.Ascending);
    }

    /// <summary>
    /// Every comparator in the sort methods below adds weighted terms and uses only the sign of the
    /// sum. Being in the force-search list weighs 100000, unlocked weighs 1000 toward the back, the
    /// sort key 100, id 10 and item_id parsed as a long 1. Each term moves at most one step either
    /// way, so a lower weight can never outvote a higher one: 1000 exceeds 100 + 10 + 1. Ties on
    /// the key fall back to id ascending, then item_id ascending.
    /// </summary>
    public void SetLevelSort(int in_sortType)
    {
        // The lists are fetched once per call and captured by the comparators, so each comparison
        // checks membership without searching again.
        List<string> TgUnitID = GlobalDatas_V3.m_userdata.forceSearchUnit();
        List<string> TgCharID = GlobalDatas_V3.m_userdata.forceSearchChar();
        List<string> TgOpID = GlobalDatas_V3.m_userdata.forceSearchOption();

        switch (currentType)
        {
            case EDITPAGETYPE.UNIT:
                // In_sortType 0 puts higher levels first. For example, with a unlocked at level 30
                // and b locked at level 10, neither in use, chk is 1000 - 100 plus the id terms,
                // which is positive, so b sorts ahead. If both are locked, a's higher level gives
                // -100 and a comes first.
                if (in_sortType == 0)
                {
                    // Sorts the user-data list itself with List.Sort, which is not stable, so only
                    // entries equal on every term can change places. Each comparison runs
                    // long.Parse on both item_id values, so every item_id must be a decimal number
                    // within the long range.
                    GlobalDatas.m_userdata.m_units.Sort(delegate (UnitData a, UnitData b)
                    {
                        //ロック、使用中 上段にソート
                        int chk = (TgUnitID.Contains(b.item_id) ? 100000 : 0) - (TgUnitID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((b.level > a.level) ? 100 : 0) - ((a.level > b.level) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                else
                {
                    // Uses the same weights with the level term reversed, so lower levels come
                    // first. Usage, lock and the id tie-breaks keep their direction.
                    GlobalDatas.m_userdata.m_units.Sort(delegate (UnitData a, UnitData b)
                    {
                        //ロック、使用中 上段にソート
                        int chk = (TgUnitID.Contains(b.item_id) ? 100000 : 0) - (TgUnitID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((a.level > b.level) ? 100 : 0) - ((b.level > a.level) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                break;

            // Characters use the same level weighting, with the character id list deciding the
            // in-use term.
            case EDITPAGETYPE.CHARA:
                if (in_sortType == 0)
                {
                    GlobalDatas.m_userdata.m_chars.Sort(delegate (CharData a, CharData b)
                    {
                        //ロック、使用中 上段にソート
                        int chk = (TgCharID.Contains(b.item_id) ? 100000 : 0) - (TgCharID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((b.level > a.level) ? 100 : 0) - ((a.level > b.level) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                else
                {
                    GlobalDatas.m_userdata.m_chars.Sort(delegate (CharData a, CharData b)
                    {
                        //ロック、使用中 上段にソート
                        int chk = (TgCharID.Contains(b.item_id) ? 100000 : 0) - (TgCharID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((a.level > b.level) ? 100 : 0) - ((b.level > a.level) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) + ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                break;

            case EDITPAGETYPE.ACEUNIT:
                if (in_sortType == 0)
                {
                    GlobalDatas_V3.m_userdata.m_aceUnits.Sort(delegate (AceUnitData a, AceUnitData b)
                    {
                        //ロック、使用中 上段にソート
                        int chk = (TgUnitID.Contains(b.item_id) ? 100000 : 0) - (TgUnitID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((b.level > a.level) ? 100 : 0) - ((a.level > b.level) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                else
                {
                    GlobalDatas_V3.m_userdata.m_aceUnits.Sort(delegate (AceUnitData a, AceUnitData b)
                    {
                        //ロック、使用中 上段にソート
                        int chk = (TgUnitID.Contains(b.item_id) ? 100000 : 0) - (TgUnitID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((a.level > b.level) ? 100 : 0) - ((b.level > a.level) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                break;

            case EDITPAGETYPE.ACECHARA:
                if (in_sortType == 0)
                {
                    GlobalDatas_V3.m_userdata.m_aceChars.Sort(delegate (AceCharData a, AceCharData b)
                    {
                        //ロック、使用中 「上段にソート」
                        int chk = (TgCharID.Contains(b.item_id) ? 100000 : 0) - (TgCharID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((b.level > a.level) ? 100 : 0) - ((a.level > b.level) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                else
                {
                    GlobalDatas_V3.m_userdata.m_aceChars.Sort(delegate (AceCharData a, AceCharData b)
                    {
                        //ロック、使用中 「上段にソート」
                        int chk = (TgCharID.Contains(b.item_id) ? 100000 : 0) - (TgCharID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((a.level > b.level) ? 100 : 0) - ((b.level > a.level) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                break;

            case EDITPAGETYPE.SHIP:
                if (in_sortType == 0)
                {
                    GlobalDatas.m_userdata.m_ships.Sort(delegate (ShipData a, ShipData b)
                    {
                        //ロック、使用中 上段にソート
                        int chk = (TgUnitID.Contains(b.item_id) ? 100000 : 0) - (TgUnitID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((b.level > a.level) ? 100 : 0) - ((a.level > b.level) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                else
                {
                    GlobalDatas.m_userdata.m_ships.Sort(delegate (ShipData a, ShipData b)
                    {
                        //ロック、使用中 上段にソート
                        int chk = (TgUnitID.Contains(b.item_id) ? 100000 : 0) - (TgUnitID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((a.level > b.level) ? 100 : 0) - ((b.level > a.level) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                break;

            // Option parts are not level-sorted. Their order comes from SetIDSort through
            // OptionPartSort.
            case EDITPAGETYPE.OP:
                break;
        }
    }

    /// <summary>
    /// Uses the same weighting as SetLevelSort, with the key term taken from master objects. Units
    /// and ships use weapon power, characters and ace units use getTotalPower, and ace characters
    /// use getPower. Each comparison creates four master objects, two for each entry.
    /// </summary>
    public void SetAtkSort(int in_sortType)
    {
        List<string> TgUnitID = GlobalDatas_V3.m_userdata.forceSearchUnit();
        List<string> TgCharID = GlobalDatas_V3.m_userdata.forceSearchChar();
        List<string> TgOpID = GlobalDatas_V3.m_userdata.forceSearchOption();

        switch (currentType)
        {
            case EDITPAGETYPE.UNIT:
                if (in_sortType == 0)
                {
                    // In_sortType 0 places the higher weapon power first, with the usual in-use,
                    // locked and id ordering around it.
                    GlobalDatas.m_userdata.m_units.Sort(delegate (UnitData a, UnitData b)
                    {
                        //ロック、使用中 「上段にソート」
                        int chk = (TgUnitID.Contains(b.item_id) ? 100000 : 0) - (TgUnitID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((MSObject.createObject(b.item_id).getWeaponPower() > MSObject.createObject(a.item_id).getWeaponPower()) ? 100 : 0) - ((MSObject.createObject(a.item_id).getWeaponPower() > MSObject.createObject(b.item_id).getWeaponPower()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                else
                {
                    GlobalDatas.m_userdata.m_units.Sort(delegate (UnitData a, UnitData b)
                    {
                        //ロック、使用中 上段にソート
                        int chk = (TgUnitID.Contains(b.item_id) ? 100000 : 0) - (TgUnitID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((MSObject.createObject(a.item_id).getWeaponPower() > MSObject.createObject(b.item_id).getWeaponPower()) ? 100 : 0) - ((MSObject.createObject(b.item_id).getWeaponPower() > MSObject.createObject(a.item_id).getWeaponPower()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                break;

            // Characters are ranked by getTotalPower here, not by a weapon stat.
            case EDITPAGETYPE.CHARA:
                if (in_sortType == 0)
                {
                    GlobalDatas.m_userdata.m_chars.Sort(delegate (CharData a, CharData b)
                    {
                        //ロック、使用中 「上段にソート」
                        int chk = (TgCharID.Contains(b.item_id) ? 100000 : 0) - (TgCharID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((CharaObject.createObject(b.item_id).getTotalPower() > CharaObject.createObject(a.item_id).getTotalPower()) ? 100 : 0) - ((CharaObject.createObject(a.item_id).getTotalPower() > CharaObject.createObject(b.item_id).getTotalPower()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                else
                {
                    GlobalDatas.m_userdata.m_chars.Sort(delegate (CharData a, CharData b)
                    {
                        //ロック、使用中 「上段にソート」
                        int chk = (TgCharID.Contains(b.item_id) ? 100000 : 0) - (TgCharID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((CharaObject.createObject(a.item_id).getTotalPower() > CharaObject.createObject(b.item_id).getTotalPower()) ? 100 : 0) - ((CharaObject.createObject(b.item_id).getTotalPower() > CharaObject.createObject(a.item_id).getTotalPower()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                break;

            case EDITPAGETYPE.ACEUNIT:
                if (in_sortType == 0)
                {
                    GlobalDatas_V3.m_userdata.m_aceUnits.Sort(delegate (AceUnitData a, AceUnitData b)
                    {
                        //ロック、使用中 「上段にソート」
                        int chk = (TgUnitID.Contains(b.item_id) ? 100000 : 0) - (TgUnitID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((AceMSObject.createObject(b.item_id).getTotalPower() > AceMSObject.createObject(a.item_id).getTotalPower()) ? 100 : 0) - ((AceMSObject.createObject(a.item_id).getTotalPower() > AceMSObject.createObject(b.item_id).getTotalPower()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                else
                {
                    GlobalDatas_V3.m_userdata.m_aceUnits.Sort(delegate (AceUnitData a, AceUnitData b)
                    {
                        //ロック、使用中 「上段にソート」
                        int chk = (TgUnitID.Contains(b.item_id) ? 100000 : 0) - (TgUnitID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((AceMSObject.createObject(a.item_id).getTotalPower() > AceMSObject.createObject(b.item_id).getTotalPower()) ? 100 : 0) - ((AceMSObject.createObject(b.item_id).getTotalPower() > AceMSObject.createObject(a.item_id).getTotalPower()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                break;

            case EDITPAGETYPE.ACECHARA:
                if (in_sortType == 0)
                {
                    // Ace characters are ranked by getPower, with the character id list deciding
                    // the in-use term.
                    GlobalDatas_V3.m_userdata.m_aceChars.Sort(delegate (AceCharData a, AceCharData b)
                    {
                        //ロック、使用中 「上段にソート」
                        int chk = (TgCharID.Contains(b.item_id) ? 100000 : 0) - (TgCharID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((AceCharaObject.createObject(b.item_id).getPower() > AceCharaObject.createObject(a.item_id).getPower()) ? 100 : 0) - ((AceCharaObject.createObject(a.item_id).getPower() > AceCharaObject.createObject(b.item_id).getPower()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) -
                                  ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                else
                {
                    GlobalDatas_V3.m_userdata.m_aceChars.Sort(delegate (AceCharData a, AceCharData b)
                    {
                        //ロック、使用中 「上段にソート」
                        int chk = (TgCharID.Contains(b.item_id) ? 100000 : 0) - (TgCharID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((AceCharaObject.createObject(a.item_id).getPower() > AceCharaObject.createObject(b.item_id).getPower()) ? 100 : 0) - ((AceCharaObject.createObject(b.item_id).getPower() > AceCharaObject.createObject(a.item_id).getPower()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) -
                                  ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                break;

            // Ships are ranked by WSObject weapon power, with the unit id list deciding the in-use
            // term.
            case EDITPAGETYPE.SHIP:
                if (in_sortType == 0)
                {
                    GlobalDatas.m_userdata.m_ships.Sort(delegate (ShipData a, ShipData b)
                    {
                        //ロック、使用中 上段にソート
                        int chk = (TgUnitID.Contains(b.item_id) ? 100000 : 0) - (TgUnitID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((WSObject.createObject(b.item_id).getWeaponPower() > WSObject.createObject(a.item_id).getWeaponPower()) ? 100 : 0) - ((WSObject.createObject(a.item_id).getWeaponPower() > WSObject.createObject(b.item_id).getWeaponPower()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                else
                {
                    GlobalDatas.m_userdata.m_ships.Sort(delegate (ShipData a, ShipData b)
                    {
                        //ロック、使用中 上段にソート
                        int chk = (TgUnitID.Contains(b.item_id) ? 100000 : 0) - (TgUnitID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((WSObject.createObject(a.item_id).getWeaponPower() > WSObject.createObject(b.item_id).getWeaponPower()) ? 100 : 0) - ((WSObject.createObject(b.item_id).getWeaponPower() > WSObject.createObject(a.item_id).getWeaponPower()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                break;

            case EDITPAGETYPE.OP:
                break;
        }
    }

    /// <summary>
    /// Uses the same weighting as SetLevelSort, with getDefence from each type's master object as
    /// the key. In_sortType 0 places higher values first.
    /// </summary>
    public void SetDefSort(int in_sortType)
    {
        List<string> TgUnitID = GlobalDatas_V3.m_userdata.forceSearchUnit();
        List<string> TgCharID = GlobalDatas_V3.m_userdata.forceSearchChar();
        List<string> TgOpID = GlobalDatas_V3.m_userdata.forceSearchOption();

        switch (currentType)
        {
            case EDITPAGETYPE.UNIT:
                if (in_sortType == 0)
                {
                    GlobalDatas.m_userdata.m_units.Sort(delegate (UnitData a, UnitData b)
                    {
                        //ロック、使用中 「上段にソート」
                        int chk = (TgUnitID.Contains(b.item_id) ? 100000 : 0) - (TgUnitID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((MSObject.createObject(b.item_id).getDefence() > MSObject.createObject(a.item_id).getDefence()) ? 100 : 0) -
                                  ((MSObject.createObject(a.item_id).getDefence() > MSObject.createObject(b.item_id).getDefence()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                else
                {
                    GlobalDatas.m_userdata.m_units.Sort(delegate (UnitData a, UnitData b)
                    {
                        //ロック、使用中 「上段にソート」
                        int chk = (TgUnitID.Contains(b.item_id) ? 100000 : 0) - (TgUnitID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((MSObject.createObject(a.item_id).getDefence() > MSObject.createObject(b.item_id).getDefence()) ? 100 : 0) -
                                  ((MSObject.createObject(b.item_id).getDefence() > MSObject.createObject(a.item_id).getDefence()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                break;

            case EDITPAGETYPE.CHARA:
                if (in_sortType == 0)
                {
                    GlobalDatas.m_userdata.m_chars.Sort(delegate (CharData a, CharData b)
                    {
                        //ロック、使用中 上段にソート
                        int chk = (TgCharID.Contains(b.item_id) ? 100000 : 0) - (TgCharID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((CharaObject.createObject(b.item_id).getDefence() > CharaObject.createObject(a.item_id).getDefence()) ? 100 : 0) - ((CharaObject.createObject(a.item_id).getDefence() > CharaObject.createObject(b.item_id).getDefence()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                else
                {
                    GlobalDatas.m_userdata.m_chars.Sort(delegate (CharData a, CharData b)
                    {
                        //ロック、使用中 上段にソート
                        int chk = (TgCharID.Contains(b.item_id) ? 100000 : 0) - (TgCharID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((CharaObject.createObject(a.item_id).getDefence() > CharaObject.createObject(b.item_id).getDefence()) ? 100 : 0) - ((CharaObject.createObject(b.item_id).getDefence() > CharaObject.createObject(a.item_id).getDefence()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                break;

            case EDITPAGETYPE.ACEUNIT:
                if (in_sortType == 0)
                {
                    GlobalDatas_V3.m_userdata.m_aceUnits.Sort(delegate (AceUnitData a, AceUnitData b)
                    {
                        //ロック、使用中 上段にソート
                        int chk = (TgUnitID.Contains(b.item_id) ? 100000 : 0) - (TgUnitID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((AceMSObject.createObject(b.item_id).getDefence() > AceMSObject.createObject(a.item_id).getDefence()) ? 100 : 0) - ((AceMSObject.createObject(a.item_id).getDefence() > AceMSObject.createObject(b.item_id).getDefence()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                else
                {
                    GlobalDatas_V3.m_userdata.m_aceUnits.Sort(delegate (AceUnitData a, AceUnitData b)
                    {
                        //ロック、使用中 上段にソート
                        int chk = (TgUnitID.Contains(b.item_id) ? 100000 : 0) - (TgUnitID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((AceMSObject.createObject(a.item_id).getDefence() > AceMSObject.createObject(b.item_id).getDefence()) ? 100 : 0) - ((AceMSObject.createObject(b.item_id).getDefence() > AceMSObject.createObject(a.item_id).getDefence()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                break;

            case EDITPAGETYPE.ACECHARA:
                if (in_sortType == 0)
                {
                    GlobalDatas_V3.m_userdata.m_aceChars.Sort(delegate (AceCharData a, AceCharData b)
                    {
                        //ロック、使用中 上段にソート
                        int chk = (TgCharID.Contains(b.item_id) ? 100000 : 0) - (TgCharID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((AceCharaObject.createObject(b.item_id).getDefence() > AceCharaObject.createObject(a.item_id).getDefence()) ? 100 : 0) - ((AceCharaObject.createObject(a.item_id).getDefence() > AceCharaObject.createObject(b.item_id).getDefence()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                else
                {
                    GlobalDatas_V3.m_userdata.m_aceChars.Sort(delegate (AceCharData a, AceCharData b)
                    {
                        //ロック、使用中 上段にソート
                        int chk = (TgCharID.Contains(b.item_id) ? 100000 : 0) - (TgCharID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((AceCharaObject.createObject(a.item_id).getDefence() > AceCharaObject.createObject(b.item_id).getDefence()) ? 100 : 0) - ((AceCharaObject.createObject(b.item_id).getDefence() > AceCharaObject.createObject(a.item_id).getDefence()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                break;

            case EDITPAGETYPE.SHIP:
                if (in_sortType == 0)
                {
                    GlobalDatas.m_userdata.m_ships.Sort(delegate (ShipData a, ShipData b)
                    {
                        //ロック、使用中 上段にソート
                        int chk = (TgUnitID.Contains(b.item_id) ? 100000 : 0) - (TgUnitID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((WSObject.createObject(b.item_id).getDefence() > WSObject.createObject(a.item_id).getDefence()) ? 100 : 0) - ((WSObject.createObject(a.item_id).getDefence() > WSObject.createObject(b.item_id).getDefence()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                else
                {
                    GlobalDatas.m_userdata.m_ships.Sort(delegate (ShipData a, ShipData b)
                    {
                        //ロック、使用中 上段にソート
                        int chk = (TgUnitID.Contains(b.item_id) ? 100000 : 0) - (TgUnitID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((WSObject.createObject(a.item_id).getDefence() > WSObject.createObject(b.item_id).getDefence()) ? 100 : 0) - ((WSObject.createObject(b.item_id).getDefence() > WSObject.createObject(a.item_id).getDefence()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                break;

            case EDITPAGETYPE.OP:
                break;
        }
    }

    /// <summary>
    /// Uses the same weighting as SetLevelSort, with getAbs from each type's master object as the
    /// key. In_sortType 0 places higher values first.
    /// </summary>
    public void SetAvoidSort(int in_sortType)
    {
        List<string> TgUnitID = GlobalDatas_V3.m_userdata.forceSearchUnit();
        List<string> TgCharID = GlobalDatas_V3.m_userdata.forceSearchChar();
        List<string> TgOpID = GlobalDatas_V3.m_userdata.forceSearchOption();

        switch (currentType)
        {
            case EDITPAGETYPE.UNIT:
                if (in_sortType == 0)
                {
                    GlobalDatas.m_userdata.m_units.Sort(delegate (UnitData a, UnitData b)
                    {
                        //ロック、使用中 上段にソート
                        int chk = (TgUnitID.Contains(b.item_id) ? 100000 : 0) - (TgUnitID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((MSObject.createObject(b.item_id).getAbs() > MSObject.createObject(a.item_id).getAbs()) ? 100 : 0) - ((MSObject.createObject(a.item_id).getAbs() > MSObject.createObject(b.item_id).getAbs()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                else
                {
                    GlobalDatas.m_userdata.m_units.Sort(delegate (UnitData a, UnitData b)
                    {
                        //ロック、使用中 上段にソート
                        int chk = (TgUnitID.Contains(b.item_id) ? 100000 : 0) - (TgUnitID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((MSObject.createObject(a.item_id).getAbs() > MSObject.createObject(b.item_id).getAbs()) ? 100 : 0) - ((MSObject.createObject(b.item_id).getAbs() > MSObject.createObject(a.item_id).getAbs()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                break;

            case EDITPAGETYPE.CHARA:
                if (in_sortType == 0)
                {
                    GlobalDatas.m_userdata.m_chars.Sort(delegate (CharData a, CharData b)
                    {
                        //ロック、使用中 上段にソート
                        int chk = (TgCharID.Contains(b.item_id) ? 100000 : 0) - (TgCharID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((CharaObject.createObject(b.item_id).getAbs() > CharaObject.createObject(a.item_id).getAbs()) ? 100 : 0) - ((CharaObject.createObject(a.item_id).getAbs() > CharaObject.createObject(b.item_id).getAbs()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                else
                {
                    GlobalDatas.m_userdata.m_chars.Sort(delegate (CharData a, CharData b)
                    {
                        int chk = (TgCharID.Contains(b.item_id) ? 100000 : 0) - (TgCharID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((CharaObject.createObject(a.item_id).getAbs() > CharaObject.createObject(b.item_id).getAbs()) ? 100 : 0) - ((CharaObject.createObject(b.item_id).getAbs() > CharaObject.createObject(a.item_id).getAbs()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                break;

            case EDITPAGETYPE.ACEUNIT:
                if (in_sortType == 0)
                {
                    GlobalDatas_V3.m_userdata.m_aceUnits.Sort(delegate (AceUnitData a, AceUnitData b)
                    {
                        //ロック、使用中 上段にソート
                        int chk = (TgUnitID.Contains(b.item_id) ? 100000 : 0) - (TgUnitID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((AceMSObject.createObject(b.item_id).getAbs() > AceMSObject.createObject(a.item_id).getAbs()) ? 100 : 0) - ((AceMSObject.createObject(a.item_id).getAbs() > AceMSObject.createObject(b.item_id).getAbs()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                else
                {
                    GlobalDatas_V3.m_userdata.m_aceUnits.Sort(delegate (AceUnitData a, AceUnitData b)
                    {
                        //ロック、使用中 上段にソート
                        int chk = (TgUnitID.Contains(b.item_id) ? 100000 : 0) - (TgUnitID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((AceMSObject.createObject(a.item_id).getAbs() > AceMSObject.createObject(b.item_id).getAbs()) ? 100 : 0) - ((AceMSObject.createObject(b.item_id).getAbs() > AceMSObject.createObject(a.item_id).getAbs()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                break;

            case EDITPAGETYPE.ACECHARA:
                if (in_sortType == 0)
                {
                    GlobalDatas_V3.m_userdata.m_aceChars.Sort(delegate (AceCharData a, AceCharData b)
                    {
                        //ロック、使用中 「上段にソート」
                        int chk = (TgCharID.Contains(b.item_id) ? 100000 : 0) - (TgCharID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((AceCharaObject.createObject(b.item_id).getAbs() > AceCharaObject.createObject(a.item_id).getAbs()) ? 100 : 0) -
                                  ((AceCharaObject.createObject(a.item_id).getAbs() > AceCharaObject.createObject(b.item_id).getAbs()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) -
                                  ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                else
                {
                    GlobalDatas_V3.m_userdata.m_aceChars.Sort(delegate (AceCharData a, AceCharData b)
                    {
                        //ロック、使用中 「上段にソート」
                        int chk = (TgCharID.Contains(b.item_id) ? 100000 : 0) - (TgCharID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((AceCharaObject.createObject(a.item_id).getAbs() > AceCharaObject.createObject(b.item_id).getAbs()) ? 100 : 0) - ((AceCharaObject.createObject(b.item_id).getAbs() > AceCharaObject.createObject(a.item_id).getAbs()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) -
                                  ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                break;

            case EDITPAGETYPE.SHIP:
                if (in_sortType == 0)
                {
                    GlobalDatas.m_userdata.m_ships.Sort(delegate (ShipData a, ShipData b)
                    {
                        //ロック、使用中 上段にソート
                        int chk = (TgUnitID.Contains(b.item_id) ? 100000 : 0) - (TgUnitID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((WSObject.createObject(b.item_id).getAbs() > WSObject.createObject(a.item_id).getAbs()) ? 100 : 0) - ((WSObject.createObject(a.item_id).getAbs() > WSObject.createObject(b.item_id).getAbs()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                else
                {
                    GlobalDatas.m_userdata.m_ships.Sort(delegate (ShipData a, ShipData b)
                    {
                        //ロック、使用中 上段にソート
                        int chk = (TgUnitID.Contains(b.item_id) ? 100000 : 0) - (TgUnitID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((WSObject.createObject(a.item_id).getAbs() > WSObject.createObject(b.item_id).getAbs()) ? 100 : 0) - ((WSObject.createObject(b.item_id).getAbs() > WSObject.createObject(a.item_id).getAbs()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                break;

            case EDITPAGETYPE.OP:
                break;
        }
    }

    /// <summary>
    /// Ranks by getRarity for units, characters and ships. The ace cases leave the order unchanged,
    /// and AceUnitSort and AceCharaSort never ask for rarity.
    /// </summary>
    public void SetRareSort(int in_sortType)
    {
        List<string> TgUnitID = GlobalDatas_V3.m_userdata.forceSearchUnit();
        List<string> TgCharID = GlobalDatas_V3.m_userdata.forceSearchChar();
        List<string> TgOpID = GlobalDatas_V3.m_userdata.forceSearchOption();

        switch (currentType)
        {
            case EDITPAGETYPE.UNIT:
                if (in_sortType == 0)
                {
                    GlobalDatas.m_userdata.m_units.Sort(delegate (UnitData a, UnitData b)
                    {
                        //ロック、使用中 「上段にソート」
                        int chk = (TgUnitID.Contains(b.item_id) ? 100000 : 0) - (TgUnitID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((MSObject.createObject(b.item_id).getRarity() > MSObject.createObject(a.item_id).getRarity()) ? 100 : 0) - ((MSObject.createObject(a.item_id).getRarity() > MSObject.createObject(b.item_id).getRarity()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                else
                {
                    GlobalDatas.m_userdata.m_units.Sort(delegate (UnitData a, UnitData b)
                    {
                        //ロック、使用中 「上段にソート」
                        int chk = (TgUnitID.Contains(b.item_id) ? 100000 : 0) - (TgUnitID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((MSObject.createObject(a.item_id).getRarity() > MSObject.createObject(b.item_id).getRarity()) ? 100 : 0) - ((MSObject.createObject(b.item_id).getRarity() > MSObject.createObject(a.item_id).getRarity()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                break;

            case EDITPAGETYPE.CHARA:
                if (in_sortType == 0)
                {
                    GlobalDatas.m_userdata.m_chars.Sort(delegate (CharData a, CharData b)
                    {
                        //ロック、使用中 「上段にソート」
                        int chk = (TgCharID.Contains(b.item_id) ? 100000 : 0) - (TgCharID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((CharaObject.createObject(b.item_id).getRarity() > CharaObject.createObject(a.item_id).getRarity()) ? 100 : 0) - ((CharaObject.createObject(a.item_id).getRarity() > CharaObject.createObject(b.item_id).getRarity()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                else
                {
                    GlobalDatas.m_userdata.m_chars.Sort(delegate (CharData a, CharData b)
                    {
                        //ロック、使用中 「上段にソート」
                        int chk = (TgCharID.Contains(b.item_id) ? 100000 : 0) - (TgCharID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((CharaObject.createObject(a.item_id).getRarity() > CharaObject.createObject(b.item_id).getRarity()) ? 100 : 0) - ((CharaObject.createObject(b.item_id).getRarity() > CharaObject.createObject(a.item_id).getRarity()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                break;

            // This case does nothing, so ace lists keep whatever order they had.
            case EDITPAGETYPE.ACEUNIT:
                break;

            case EDITPAGETYPE.ACECHARA:
                break;

            case EDITPAGETYPE.SHIP:
                if (in_sortType == 0)
                {
                    GlobalDatas.m_userdata.m_ships.Sort(delegate (ShipData a, ShipData b)
                    {
                        //ロック、使用中 「上段にソート」
                        int chk = (TgUnitID.Contains(b.item_id) ? 100000 : 0) - (TgUnitID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((WSObject.createObject(b.item_id).getRarity() > WSObject.createObject(a.item_id).getRarity()) ? 100 : 0) - ((WSObject.createObject(a.item_id).getRarity() > WSObject.createObject(b.item_id).getRarity()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                else
                {
                    GlobalDatas.m_userdata.m_ships.Sort(delegate (ShipData a, ShipData b)
                    {
                        //ロック、使用中 「上段にソート」
                        int chk = (TgUnitID.Contains(b.item_id) ? 100000 : 0) - (TgUnitID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((WSObject.createObject(a.item_id).getRarity() > WSObject.createObject(b.item_id).getRarity()) ? 100 : 0) - ((WSObject.createObject(b.item_id).getRarity() > WSObject.createObject(a.item_id).getRarity()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                break;

            case EDITPAGETYPE.OP:
                break;
        }
    }

    /// <summary>
    /// Ranks by getCost for units, characters and ships, with the same weighting. The ace cases
    /// leave the order unchanged.
    /// </summary>
    public void SetCostSort(int in_sortType)
    {
        List<string> TgUnitID = GlobalDatas_V3.m_userdata.forceSearchUnit();
        List<string> TgCharID = GlobalDatas_V3.m_userdata.forceSearchChar();
        List<string> TgOpID = GlobalDatas_V3.m_userdata.forceSearchOption();

        switch (currentType)
        {
            case EDITPAGETYPE.UNIT:
                if (in_sortType == 0)
                {
                    GlobalDatas.m_userdata.m_units.Sort(delegate (UnitData a, UnitData b)
                    {
                        //ロック、使用中 「上段にソート」
                        int chk = (TgUnitID.Contains(b.item_id) ? 100000 : 0) - (TgUnitID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((MSObject.createObject(b.item_id).getCost() > MSObject.createObject(a.item_id).getCost()) ? 100 : 0) - ((MSObject.createObject(a.item_id).getCost() > MSObject.createObject(b.item_id).getCost()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                else
                {
                    GlobalDatas.m_userdata.m_units.Sort(delegate (UnitData a, UnitData b)
                    {
                        //ロック、使用中 「上段にソート」
                        int chk = (TgUnitID.Contains(b.item_id) ? 100000 : 0) - (TgUnitID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((MSObject.createObject(a.item_id).getCost() > MSObject.createObject(b.item_id).getCost()) ? 100 : 0) - ((MSObject.createObject(b.item_id).getCost() > MSObject.createObject(a.item_id).getCost()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                break;

            case EDITPAGETYPE.CHARA:
                if (in_sortType == 0)
                {
                    GlobalDatas.m_userdata.m_chars.Sort(delegate (CharData a, CharData b)
                    {
                        //ロック、使用中 「上段にソート」
                        int chk = (TgCharID.Contains(b.item_id) ? 100000 : 0) - (TgCharID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((CharaObject.createObject(b.item_id).getCost() > CharaObject.createObject(a.item_id).getCost()) ? 100 : 0) - ((CharaObject.createObject(a.item_id).getCost() > CharaObject.createObject(b.item_id).getCost()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                else
                {
                    GlobalDatas.m_userdata.m_chars.Sort(delegate (CharData a, CharData b)
                    {
                        //ロック、使用中 「上段にソート」
                        int chk = (TgCharID.Contains(b.item_id) ? 100000 : 0) - (TgCharID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((CharaObject.createObject(a.item_id).getCost() > CharaObject.createObject(b.item_id).getCost()) ? 100 : 0) - ((CharaObject.createObject(b.item_id).getCost() > CharaObject.createObject(a.item_id).getCost()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                break;

            // This case does nothing, so ace lists keep whatever order they had.
            case EDITPAGETYPE.ACEUNIT:
                break;

            case EDITPAGETYPE.ACECHARA:
                break;

            case EDITPAGETYPE.SHIP:
                if (in_sortType == 0)
                {
                    GlobalDatas.m_userdata.m_ships.Sort(delegate (ShipData a, ShipData b)
                    {
                        //ロック、使用中 「上段にソート」
                        int chk = (TgUnitID.Contains(b.item_id) ? 100000 : 0) - (TgUnitID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((WSObject.createObject(b.item_id).getCost() > WSObject.createObject(a.item_id).getCost()) ? 100 : 0) - ((WSObject.createObject(a.item_id).getCost() > WSObject.createObject(b.item_id).getCost()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                else
                {
                    GlobalDatas.m_userdata.m_ships.Sort(delegate (ShipData a, ShipData b)
                    {
                        //ロック、使用中 「上段にソート」
                        int chk = (TgUnitID.Contains(b.item_id) ? 100000 : 0) - (TgUnitID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((WSObject.createObject(a.item_id).getCost() > WSObject.createObject(b.item_id).getCost()) ? 100 : 0) - ((WSObject.createObject(b.item_id).getCost() > WSObject.createObject(a.item_id).getCost()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                break;

            case EDITPAGETYPE.OP:
                break;
        }
    }

    /// <summary>
    /// Ranks units by getNeedWake. Every other type, characters included, is left as it was.
    /// </summary>
    public void SetNeedWakeSort(int in_sortType)
    {
        List<string> TgUnitID = GlobalDatas_V3.m_userdata.forceSearchUnit();

        switch (currentType)
        {
            case EDITPAGETYPE.UNIT:
                if (in_sortType == 0)
                {
                    GlobalDatas.m_userdata.m_units.Sort(delegate (UnitData a, UnitData b)
                    {
                        //ロック、使用中 「上段にソート」
                        int chk = (TgUnitID.Contains(b.item_id) ? 100000 : 0) - (TgUnitID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((MSObject.createObject(b.item_id).getNeedWake() > MSObject.createObject(a.item_id).getNeedWake()) ? 100 : 0) - ((MSObject.createObject(a.item_id).getNeedWake() > MSObject.createObject(b.item_id).getNeedWake()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                else
                {
                    GlobalDatas.m_userdata.m_units.Sort(delegate (UnitData a, UnitData b)
                    {
                        //ロック、使用中 「上段にソート」
                        int chk = (TgUnitID.Contains(b.item_id) ? 100000 : 0) - (TgUnitID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((MSObject.createObject(a.item_id).getNeedWake() > MSObject.createObject(b.item_id).getNeedWake()) ? 100 : 0) - ((MSObject.createObject(b.item_id).getNeedWake() > MSObject.createObject(a.item_id).getNeedWake()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                break;

            // The character case is empty; characters are ranked by wake through SetWakeSort
            // instead.
            case EDITPAGETYPE.CHARA:

                break;
        }
    }

    /// <summary>
    /// Ranks characters by getArousal, the same value CreateCurrentIconData shows as the base Wake.
    /// Other types are left as they are.
    /// </summary>
    public void SetWakeSort(int in_sortType)
    {
        List<string> TgCharID = GlobalDatas_V3.m_userdata.forceSearchChar();

        switch (currentType)
        {
            case EDITPAGETYPE.CHARA:
                if (in_sortType == 0)
                {
                    GlobalDatas.m_userdata.m_chars.Sort(delegate (CharData a, CharData b)
                    {
                        //ロック、使用中 「上段にソート」
                        int chk = (TgCharID.Contains(b.item_id) ? 100000 : 0) - (TgCharID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((CharaObject.createObject(b.item_id).getArousal() > CharaObject.createObject(a.item_id).getArousal()) ? 100 : 0) - ((CharaObject.createObject(a.item_id).getArousal() > CharaObject.createObject(b.item_id).getArousal()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                else
                {
                    GlobalDatas.m_userdata.m_chars.Sort(delegate (CharData a, CharData b)
                    {
                        //ロック、使用中 「上段にソート」
                        int chk = (TgCharID.Contains(b.item_id) ? 100000 : 0) - (TgCharID.Contains(a.item_id) ? 100000 : 0) +
                                  (a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0) +
                                  ((CharaObject.createObject(a.item_id).getArousal() > CharaObject.createObject(b.item_id).getArousal()) ? 100 : 0) - ((CharaObject.createObject(b.item_id).getArousal() > CharaObject.createObject(a.item_id).getArousal()) ? 100 : 0) +
                                  ((a.id > b.id) ? 10 : 0) - ((b.id > a.id) ? 10 : 0) +
                                  ((long.Parse(a.item_id) > long.Parse(b.item_id)) ? 1 : 0) - ((long.Parse(b.item_id) > long.Parse(a.item_id)) ? 1 : 0);
                        return chk;
                    });
                }
                break;
        }
    }

    /// <summary>
    /// For option parts, in-use entries come first with weight 10000, then id ascending when
    /// in_sortType is 0 and descending otherwise. The first term comes from the force-search list,
    /// and lock_flag is not consulted. Items are ordered by id alone through subtraction.
    /// </summary>
    public void SetIDSort(int in_sortType)
    {
        switch (currentType)
        {
            case EDITPAGETYPE.OP:
                // Fetched only in the option-part case, since items have no usage term.
                List<string> TgOpID = GlobalDatas_V3.m_userdata.forceSearchOption();
                if (in_sortType == 0)
                {
                    // With in_sortType 0, a larger a.id gives +1, so a moves after b and ids
                    // ascend.
                    GlobalDatas.m_userdata.m_ops.Sort(delegate (OpData a, OpData b)
                    {
                        //ロックを上段にソート
                        int chk = (TgOpID.Contains(b.item_id) ? 10000 : 0) - (TgOpID.Contains(a.item_id) ? 10000 : 0) +
                                  ((a.id > b.id) ? 1 : 0) - ((b.id > a.id) ? 1 : 0);
                        return chk;
                    });
                }
                else
                {
                    // The id test is reversed here, so larger ids come first while in-use entries
                    // still lead.
                    GlobalDatas.m_userdata.m_ops.Sort(delegate (OpData a, OpData b)
                    {
                        //ロックを上段にソート
                        int chk = (TgOpID.Contains(b.item_id) ? 10000 : 0) - (TgOpID.Contains(a.item_id) ? 10000 : 0) +
                                  ((a.id < b.id) ? 1 : 0) - ((b.id < a.id) ? 1 : 0);
                        return chk;
                    });
                }
                break;
            case EDITPAGETYPE.ITEM:
                if (in_sortType == 0)
                {
                    GlobalDatas.m_userdata.m_items.Sort(delegate (ItemData a, ItemData b)
                    {
                        // The result is positive when b has the larger id, so larger ids come
                        // first for in_sortType 0.
                        return b.id - a.id;
                    });
                }
                else
                {
                    // Smaller ids come first in this direction.
                    GlobalDatas.m_userdata.m_items.Sort(delegate (ItemData a, ItemData b)
                    {
                        return a.id - b.id;
                    });
                }
                break;
        }
    }

    /// <summary>
    /// 長押し▲の生存確認をするメソッド
    /// 長押し▲の処理を短押し▲と並行に処理を行うと
    /// フリックと長押し▲の処理の区別が付かないため
    /// 長押し▲が起こる可能性が完全に途絶えてから短押し▲を処理する
    /// </summary>
    public void OnPressStartedUp()
    {
        // Marks the up arrow as held and starts a new LongPressCor for it, keeping the handle so
        // the release can stop it.
        isPressingUp = true;
        upCor = LongPressCor(true);
        StartCoroutine(upCor);
    }

    /// <summary>
    /// A release before the long press begins counts as one tap and goes back one page. After a
    /// long press the repeat has already turned the pages, so no extra page is turned.
    /// </summary>
    public void OnPressReleasedUp()
    {
        if (!isLongPress)
        {
            OnClickBackPage();
        }
        isPressingUp = false;
        isLongPress = false;
        // Clearing isLongPress above ends the repeat loop at its next check, and StopCoroutine
        // ends a coroutine still in its one-second wait.
        StopCoroutine(upCor);
    }

    /// <summary>
    /// Set when an arrow is pressed, cleared on release, and also cleared by LongPressCor once the
    /// one-second hold is confirmed.
    /// </summary>
    private bool isPressingUp;
    private bool isPressingDown;

    /// <summary>
    /// Handles of the running long-press coroutines, so each release can stop the one its press
    /// started.
    /// </summary>
    private IEnumerator upCor;
    private IEnumerator downCor;

    /// <summary>
    /// 長押し▼の生存確認をするメソッド
    /// 長押し▼の処理を短押し▼と並行に処理を行うと
    /// フリックと長押し▼の処理の区別が付かないため
    /// 長押し▼が起こる可能性が完全に途絶えてから短押し▼を処理する
    /// </summary>
    public void OnPressStartedDown()
    {
        // Mirrors OnPressStartedUp for the down arrow, which pages forward.
        isPressingDown = true;
        downCor = LongPressCor(false);
        StartCoroutine(downCor);
    }

    /// <summary>
    /// A short press turns one page forward. After a long press the repeat has already done the
    /// paging.
    /// </summary>
    public void OnPressReleasedDown()
    {
        if (!isLongPress)
        {
            OnClickNextPage();
        }
        isPressingDown = false;
        isLongPress = false;
        StopCoroutine(downCor);
    }

    /// <summary>
    /// Position in the current list shared by SetIcons, which sets it per slot, and by
    /// CreateCurrentIconData and CheckUsing, which read the entry through it. SerializeField lets
    /// the private field appear in the inspector.
    /// </summary>
    [SerializeField]
    private int index;

    /// <summary>
    /// Shared by both arrows: set when either hold passes one second, and cleared by either
    /// release.
    /// </summary>
    private bool isLongPress;

    /// <summary>
    /// Waits one second. If the arrow was released in that time its pressing flag is false and the
    /// coroutine ends without paging. Otherwise it clears the pressing flag, sets isLongPress and
    /// turns a page every 0.08 seconds until a release clears isLongPress. For example, holding
    /// down for 2 seconds turns about 12 pages, and at the last page further calls only play the
    /// sound.
    /// </summary>
    private IEnumerator LongPressCor(bool isUp)
    {
        //1秒の間に入力を受付
        yield return new WaitForSeconds(1f);
        //処理的にここで1秒を消化している
        if (isUp)
        {
            //一時停止の場合処理を終了
            if (!isPressingUp)
            {
                // A release within the first second reaches this point, and the release handler
                // has already turned the single page.
                yield break;
            }
            //仕様的に1秒経過をもって長押し状態と判断するのでフラグを折る
            isPressingUp = false;
        }
        else
        {
            if (!isPressingDown)
            {
                yield break;
            }
            // The pressing flag is cleared once the hold is confirmed, the same as for the up
            // arrow.
            isPressingDown = false;
        }
        //この時点で長押し状態が成立しているのでフラグを立てておく
        isLongPress = true;
        // The loop checks isLongPress only after each wait, so one more page can turn after a
        // release if the coroutine is not stopped first.
        while (isLongPress)
        {
            yield return new WaitForSeconds(0.08f);
            if (isUp)
            {
                OnClickBackPage();
            }
            else
            {
                OnClickNextPage();
            }
        }

        yield break;
    }

    /// <summary>
    /// Drops every per-type series filter, so the next rebuild reads seriesFilterNum as 0 on all
    /// tabs.
    /// </summary>
    private void OnDisable()
    {
        seriesFilters = new Dictionary<EDITPAGETYPE, int>();
    }
}
