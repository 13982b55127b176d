/*
 * Sorts the user data lists in GlobalDatas and GlobalDatas_V3 in place and sets two header images
 * to show the sort kind and direction. SetCurrentSort reads the tab from PageListPageManager and
 * calls that tab's dispatcher. The dispatcher reads the saved kind and direction from
 * ListSortSaveData_V3 and calls one Set…Sort method. Apart from SetIDSort, every Set…Sort uses one
 * weighted-sum comparator: force search entries first, then entries passing isCheckForce_item_id,
 * then non-zero lock_flag, then the chosen value, then id and numeric item_id. Readers of these
 * shared lists see the new order, and SetCurrentSort ends with PageListSortSave.SavePlayerPrefs.
 */
using System;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Holds the header images and sprite tables used by the sorts, and derives from
/// SingletonMonoBehaviour&lt;PageListSort&gt;. In every stat sort, in_sortType 0 puts the larger
/// value first and any other value puts the smaller first; SetIDSort gives 0 a different sense per
/// list. The public Set…Sort methods sort whatever list the current tab selects and change the
/// header. The stat sorts never write the chosen kind or direction back to ListSortSaveData_V3;
/// only the dispatchers' default branches and SetIDSort's OP and ITEM cases write there.
/// </summary>
public class PageListSort : SingletonMonoBehaviour<PageListSort>
{
    /// <summary>
    /// Key strings come in pairs per list: ACEMS, ACECH, MS, CH and SHIP each have a KIND and an AC
    /// string. OP and ITEM have only an AC string, which matches SetIDSort sorting those two lists
    /// by direction alone.
    /// </summary>
    private const string ACEMSSORTKIND = "V3ACEMSKIND";
    private const string ACEMSSORTAC = "V3ACEMSAC";
    private const string ACECHSORTKIND = "V3ACECHKIND";
    private const string ACECHSORTAC = "V3ACECHAC";
    private const string MSSORTKIND = "V3MSKIND";
    private const string MSSORTAC = "V3MSAC";
    private const string CHSORTKIND = "V3CHKIND";
    private const string CHSORTAC = "V3CHAC";
    private const string SHIPSORTKIND = "V3SHIPKIND";
    private const string SHIPSORTAC = "V3SHIPAC";
    private const string OPSORTAC = "V3OPAC";
    private const string ITEMSORTAC = "V3ITEMAC";

    /// <summary>
    /// Two header images: index 0 shows the sort kind sprite and index 1 the direction sprite.
    /// SetCurrentSort turns both on before each sort. The CORE and DURING tabs turn both off again,
    /// and SetIDSort turns index 1 off, so the array needs at least two entries.
    /// </summary>
    [SerializeField]
    private Image[] sortTitles = null;
    /// <summary>
    /// Kind sprites, indexed by the number each sort writes: 0 level, 1 SetAtkSort, 2 SetDefSort, 3
    /// SetAvoidSort, 4 SetRareSort, 5 SetCostSort, 6 SetWakeSort, 7 SetNeedWakeSort, and 8 or 9 for
    /// SetIDSort with in_sortType 0 or otherwise. For the stat sorts the index equals the kind
    /// number the dispatchers switch on. For example, CharaSort kind 6 calls SetWakeSort, which
    /// shows sprite 6. Ten entries cover every index used.
    /// </summary>
    [SerializeField]
    private Sprite[] sortKindSp = null;
    /// <summary>
    /// Direction sprites, read as sortAccordingSp[in_sortType] by every stat sort, so each
    /// direction value passed in must be a valid index. With two entries, a saved direction of 2
    /// would throw IndexOutOfRangeException after the list had already been sorted. SetIDSort does
    /// not read this array.
    /// </summary>
    [SerializeField]
    private Sprite[] sortAccordingSp = null;
    /// <summary>
    /// Scroll content whose local position OnEnable resets. It may be left unassigned, since
    /// OnEnable checks it for null before use.
    /// </summary>
    [SerializeField]
    private Transform contentTransform = null;
    
    /// <summary>
    /// Runs each time the component is enabled: it moves the content back to its local origin, then
    /// calls LoadPlayerPrefs. It does not sort; sorting waits for a call to SetCurrentSort or one
    /// of the Set…Sort methods.
    /// </summary>
    void OnEnable()
    {
        if (contentTransform != null)
        {
            // Vector3.zero resets all three axes, so any offset left from the previous time the
            // component was enabled is dropped.
            contentTransform.localPosition = Vector3.zero;
        }
        LoadPlayerPrefs();
    }

    void LoadPlayerPrefs()
    {
    }

    void SavePlayerPrefs()
    {
    }

    /// <summary>
    /// Sorts the list for the tab held in PageListPageManager.Instance.currentType, using the kind
    /// and direction saved for that tab, then saves through PageListSortSave. ITEM and CORE first
    /// drop entries whose m_num is zero or negative, replacing the global list with a new one.
    /// CORE, EXECUTE and DURING do no sorting here, and an unknown tab value is rewritten to MS
    /// before sorting.
    /// </summary>
    public void SetCurrentSort()
    {
        // Both images are turned on first so that every branch starts from the same state. CORE
        // and DURING then turn them off again, and SetIDSort, reached from OP and ITEM, turns
        // index 1 back off.
        sortTitles[0].gameObject.SetActive(true);
        sortTitles[1].gameObject.SetActive(true);
        switch (PageListPageManager.Instance.currentType)
        {
            case PageListTab.TABTYPE.MS:
                UnitSort();
                break;
            case PageListTab.TABTYPE.CHARA:
                CharaSort();
                break;
            case PageListTab.TABTYPE.ACEMS:
                AceUnitSort();
                break;
            case PageListTab.TABTYPE.ACECHARA:
                AceCharaSort();
                break;
            case PageListTab.TABTYPE.SHIP:
                ShipSort();
                break;
            case PageListTab.TABTYPE.OP:
                OptionPartSort();
                break;
            case PageListTab.TABTYPE.ITEM:
                // Builds a new list rather than removing in place, so surviving entries keep their
                // order. For example, m_num values 3, 0, -1, 5 keep the first and last entries, in
                // that order.
                List<ItemData> newItems = new List<ItemData>();
                foreach (var data in GlobalDatas.m_userdata.m_items)
                {
                    if (data.m_num <= 0)
                        continue;
                    newItems.Add(data);
                }
                // The global field now points at the new list. Any other reference still held to
                // the old list keeps the zero-count entries.
                GlobalDatas.m_userdata.m_items = newItems;
                // Sorting after the filter means ItemSort only orders entries with a positive
                // m_num. Its direction comes from ItemSortData.Ascending.
                ItemSort();
                break;
            case PageListTab.TABTYPE.CORE:
                // Same filter for the V3 core item list: entries with m_num of zero or below are
                // left out, and the rest keep their order.
                List<V3ItemData> newCoreItems = new List<V3ItemData>();
                foreach (var data in GlobalDatas_V3.m_userdata.m_v3Items)
                {
                    if (data.m_num <= 0)
                        continue;
                    newCoreItems.Add(data); 
                }
                GlobalDatas_V3.m_userdata.m_v3Items = newCoreItems;
                // The CORE tab gets no kind or direction header, and this branch leaves the
                // filtered V3 list in its existing order.
                sortTitles[0].gameObject.SetActive(false);
                sortTitles[1].gameObject.SetActive(false);
                break;
            // EXECUTE leaves both images on with whatever sprites the last sort set, and it sorts
            // nothing.
            case PageListTab.TABTYPE.EXECUTE:
                break;
            case PageListTab.TABTYPE.DURING:
                // DURING hides the header and sorts nothing.
                sortTitles[0].gameObject.SetActive(false);
                sortTitles[1].gameObject.SetActive(false);
                break;
            default:
                // Any tab value not listed above is replaced by MS on the shared page manager, so
                // later reads of currentType also see MS. The unit list is then sorted with the MS
                // settings.
                PageListPageManager.Instance.currentType = PageListTab.TABTYPE.MS;
                UnitSort();
                break;
        }
        // This SavePlayerPrefs is called through the PageListSortSave type, not on this class's
        // private method of the same name. It runs after every branch, including those that sort
        // nothing.
        PageListSortSave.SavePlayerPrefs();
    }

    /// <summary>
    /// Maps the saved MS kind to a sort: 0 level, 1 SetAtkSort, 2 SetDefSort, 3 SetAvoidSort, 4
    /// SetRareSort, 5 SetCostSort, 7 SetNeedWakeSort. Kind 6 has no case here, so a saved 6 falls
    /// to the default branch.
    /// </summary>
    void UnitSort()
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
                // An unhandled kind, for example 6 or -1, resets both the saved kind and direction
                // to 0 before sorting. The saved data is corrected as a side effect, and the list
                // ends up ordered by level with the highest first.
                ListSortSaveData_V3.MSSortData.kind = 0;
                ListSortSaveData_V3.MSSortData.Ascending = 0;
                SetLevelSort(ListSortSaveData_V3.MSSortData.Ascending);
                break;
        }

    }

    /// <summary>
    /// Character dispatcher: kinds 0 to 5 behave as for MS, plus kind 6 for SetWakeSort. Kind 7,
    /// which MS accepts, is not accepted here and resets to level.
    /// </summary>
    void CharaSort()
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
                // The reset writes only CharacterSortData, so a bad character setting does not
                // touch the MS, ace or ship settings.
                ListSortSaveData_V3.CharacterSortData.kind = 0;
                ListSortSaveData_V3.CharacterSortData.Ascending = 0;
                SetLevelSort(ListSortSaveData_V3.CharacterSortData.Ascending);
                break;
        }
    }

    /// <summary>
    /// Ace unit dispatcher accepts only kinds 0 to 3: level, attack, defence and avoid. A saved 4
    /// or 5 resets to level with direction 0, so SetRareSort and SetCostSort, whose ACEMS cases
    /// sort nothing, are not reached through here.
    /// </summary>
    void AceUnitSort()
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
                // Writes 0 to both AceMSSortData fields before calling SetLevelSort with the new
                // 0.
                ListSortSaveData_V3.AceMSSortData.kind = 0;
                ListSortSaveData_V3.AceMSSortData.Ascending = 0;
                SetLevelSort(ListSortSaveData_V3.AceMSSortData.Ascending);
                break;
        }
    }

    /// <summary>
    /// Accepts the same four kinds for ace characters, read from AceCharacterSortData; anything
    /// else resets to kind 0 and direction 0.
    /// </summary>
    void AceCharaSort()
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
    /// Ship dispatcher accepts kinds 0 to 5. Kinds 6 and 7 are not ship sorts and fall to the reset
    /// branch, which writes only ShipSortData.
    /// </summary>
    void ShipSort()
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
    /// Option parts have no kind; only the saved OpSortData direction is passed on, and SetIDSort
    /// writes that same value back.
    /// </summary>
    void OptionPartSort()
    {
        SetIDSort(ListSortSaveData_V3.OpSortData.Ascending);
    }

    /// <summary>
    /// Items likewise sort by id only, and SetIDSort stores the direction back into ItemSortData.
    /// </summary>
    void ItemSort()
    {
        SetIDSort(ListSortSaveData_V3.ItemSortData.Ascending);
    }

    /// <summary>
    /// Passes CoreSortData's direction to SetIDSort's CORE case, which sorts by numeric id but does
    /// not write the direction back.
    /// </summary>
    void CoreSort()
    {
        SetIDSort(ListSortSaveData_V3.CoreSortData.Ascending);
    }

    /// <summary>
    /// Sorts the current tab's list by level and sets kind sprite 0. The comparator adds weighted
    /// terms, each +w when b should go first and -w when a should, and a negative total keeps a
    /// ahead of b. Since 100000 exceeds 10000+1000+100+10+1 = 11111, and each lower weight likewise
    /// exceeds the sum of those below it, a term only matters when all heavier terms are zero. The
    /// resulting order is: force list, isCheckForce_item_id, lock, level, id ascending, item_id
    /// ascending.
    /// </summary>
    public void SetLevelSort(int in_sortType)
    {
        //ForceFilterで設定したIDリストを持つ
        List<string> forceDataList = GlobalDatas_V3.m_userdata.forceSearchUnit();
        // forceDataList (forceSearchUnit) is used for units, ace units and ships, and
        // forceDataList1 (forceSearchChar) for characters and ace characters. Fetching them before
        // Sort means every comparison checks the same lists with Contains.
        List<string> forceDataList1 = GlobalDatas_V3.m_userdata.forceSearchChar();
        List<string> forceDataList2 = GlobalDatas_V3.m_userdata.forceSearchOption();
        // Only the list for the current tab is sorted; the other lists keep their order.
        switch (PageListPageManager.Instance.currentType)
        {
            case PageListTab.TABTYPE.MS:
                // 0 puts the higher level first. The else branch reverses only the level term and
                // leaves the force, lock and tie-break order unchanged.
                if (in_sortType == 0)
                {
                    // Example: a is unlocked (lock_flag 0) at level 30 with id 5, and b has
                    // lock_flag 1 at level 10 with id 2; neither is forced or checked. The total
                    // is 1000 - 100 + 10 plus an item_id term of -1, 0 or 1, so 909 to 911. That
                    // is positive, so b goes first: a lock outweighs any level gap.
                    GlobalDatas.m_userdata.m_units.Sort((UnitData a, UnitData b) =>
                                 ((forceDataList.Contains(b.item_id) ? 100000 : 0) - (forceDataList.Contains(a.item_id) ? 100000 : 0))
                                 + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                                 + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                                 + (b.level > a.level ? 100 : 0) - (a.level > b.level ? 100 : 0)
                                 + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                 + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                 );
                }
                else
                {
                    // Example with both entries unlocked and unforced: a at level 12, b at level
                    // 40. The level term is 0 - 100 = -100, and the id and item_id terms add at
                    // most ±11, so the total is negative and a, the lower level, comes first.
                    GlobalDatas.m_userdata.m_units.Sort((UnitData a, UnitData b) =>
                                     (forceDataList.Contains(b.item_id) ? 100000 : 0) - (forceDataList.Contains(a.item_id) ? 100000 : 0)
                                     + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                                    + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                                    + (a.level > b.level ? 100 : 0) - (b.level > a.level ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                break;
            case PageListTab.TABTYPE.CHARA:
                if (in_sortType == 0)
                {
                    // Characters use forceDataList1, while isCheckForce_item_id still comes from
                    // GlobalDatas.m_userdata, as for every list type. If both a and b are in the
                    // force list, the two 100000 terms cancel to 0 and the lower terms decide.
                    GlobalDatas.m_userdata.m_chars.Sort((CharData a, CharData b) =>
                           (forceDataList1.Contains(b.item_id) ? 100000 : 0) - (forceDataList1.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (b.level > a.level ? 100 : 0) - (a.level > b.level ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                else
                {
                    // Ascending level for characters. Equal levels fall through to the smaller id
                    // first, then the smaller numeric item_id.
                    GlobalDatas.m_userdata.m_chars.Sort((CharData a, CharData b) =>
                            (forceDataList1.Contains(b.item_id) ? 100000 : 0) - (forceDataList1.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (a.level > b.level ? 100 : 0) - (b.level > a.level ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                break;
            case PageListTab.TABTYPE.ACEMS:
                if (in_sortType == 0)
                {
                    // Ace units are stored in GlobalDatas_V3 but share the unit force list and the
                    // same weights. Level comes straight from AceUnitData.level, so no object is
                    // created.
                    GlobalDatas_V3.m_userdata.m_aceUnits.Sort((AceUnitData a, AceUnitData b) =>
                            (forceDataList.Contains(b.item_id) ? 100000 : 0) - (forceDataList.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                            + (b.level > a.level ? 100 : 0) - (a.level > b.level ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                else
                {
                    // Reverses only the level term of the branch above: for levels 5 and 9, the 9
                    // goes after the 5, while a forced entry at level 1 still leads both.
                    GlobalDatas_V3.m_userdata.m_aceUnits.Sort((AceUnitData a, AceUnitData b) =>
                            (forceDataList.Contains(b.item_id) ? 100000 : 0) - (forceDataList.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                                    + (a.level > b.level ? 100 : 0) - (b.level > a.level ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                break;
            case PageListTab.TABTYPE.ACECHARA:
                if (in_sortType == 0)
                {
                    // Ace characters are checked against forceDataList1, like characters, and
                    // sorted with the highest level first.
                    GlobalDatas_V3.m_userdata.m_aceChars.Sort((AceCharData a, AceCharData b) =>
                            (forceDataList1.Contains(b.item_id) ? 100000 : 0) - (forceDataList1.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                            + (b.level > a.level ? 100 : 0) - (a.level > b.level ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                else
                {
                    // Ascending level for ace characters. Entries with a non-zero lock_flag still
                    // come before unlocked ones, whatever their level.
                    GlobalDatas_V3.m_userdata.m_aceChars.Sort((AceCharData a, AceCharData b) =>
                            (forceDataList1.Contains(b.item_id) ? 100000 : 0) - (forceDataList1.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                            + (a.level > b.level ? 100 : 0) - (b.level > a.level ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                break;
            case PageListTab.TABTYPE.SHIP:
                if (in_sortType == 0)
                {
                    // Ships use forceDataList from forceSearchUnit, the same force list as units.
                    GlobalDatas.m_userdata.m_ships.Sort((ShipData a, ShipData b) =>
                            (forceDataList.Contains(b.item_id) ? 100000 : 0) - (forceDataList.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                            + (b.level > a.level ? 100 : 0) - (a.level > b.level ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                    );
                }
                else
                {
                    // Ascending ship level. item_id is parsed as long in every comparison, so a
                    // non-numeric item_id makes long.Parse throw during the sort.
                    GlobalDatas.m_userdata.m_ships.Sort((ShipData a, ShipData b) =>
                            (forceDataList.Contains(b.item_id) ? 100000 : 0) - (forceDataList.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                            + (a.level > b.level ? 100 : 0) - (b.level > a.level ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                    );
                }
                break;
            // OP is matched but nothing is reordered; the header below still switches to the level
            // sprites.
            case PageListTab.TABTYPE.OP:
                break;
            default:
                break;
        }

        // The guard tests the array and its first image. When it passes, index 0 gets kind sprite
        // 0 and index 1 gets the direction sprite for in_sortType. The sprites change even for
        // tabs where the switch sorted nothing.
        if (sortTitles != null && sortTitles[0] != null)
        {
			sortTitles[0].sprite = sortKindSp[0];
			sortTitles[1].sprite = sortAccordingSp[in_sortType];
        }
    }

    /// <summary>
    /// Sorts by an attack-type value read from an object created per item_id:
    /// MSObject.getWeaponPower for units, CharaObject.getTotalPower for characters,
    /// AceMSObject.getTotalPower for ace units, AceCharaObject.getPower for ace characters, and
    /// WSObject.getWeaponPower for ships. Weights, tie-breaks and force lists match SetLevelSort,
    /// and the header shows kind sprite 1.
    /// </summary>
    public void SetAtkSort(int in_sortType)
    {
        //ForceFilterで設定したIDリストを持つ
        List<string> forceDataList = GlobalDatas_V3.m_userdata.forceSearchUnit();
        List<string> forceDataList1 = GlobalDatas_V3.m_userdata.forceSearchChar();
        List<string> forceDataList2 = GlobalDatas_V3.m_userdata.forceSearchOption();
        switch (PageListPageManager.Instance.currentType)
        {
            case PageListTab.TABTYPE.MS:
                if (in_sortType == 0)
                {
                    // Each comparison calls createObject four times to read getWeaponPower. With a
                    // at 100 and b at 80, the term is 0 - 100 = -100, so the stronger unit comes
                    // first.
                    GlobalDatas.m_userdata.m_units.Sort((UnitData a, UnitData b) =>
                           ((forceDataList.Contains(b.item_id) ? 100000 : 0) - (forceDataList.Contains(a.item_id) ? 100000 : 0))
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                             + (MSObject.createObject(b.item_id).getWeaponPower() > MSObject.createObject(a.item_id).getWeaponPower() ? 100 : 0) - (MSObject.createObject(a.item_id).getWeaponPower() > MSObject.createObject(b.item_id).getWeaponPower() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                           );
                }
                else
                {
                    // Ascending weapon power: a at 80 and b at 100 give (80 > 100 ? 100 : 0) -
                    // (100 > 80 ? 100 : 0) = -100, so the weaker unit comes first unless a force
                    // or lock term outweighs it.
                    GlobalDatas.m_userdata.m_units.Sort((UnitData a, UnitData b) =>
                            (forceDataList.Contains(b.item_id) ? 100000 : 0) - (forceDataList.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (MSObject.createObject(a.item_id).getWeaponPower() > MSObject.createObject(b.item_id).getWeaponPower() ? 100 : 0) - (MSObject.createObject(b.item_id).getWeaponPower() > MSObject.createObject(a.item_id).getWeaponPower() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                break;
            case PageListTab.TABTYPE.CHARA:
                if (in_sortType == 0)
                {
                    // Characters are compared on CharaObject.getTotalPower, highest first. Equal
                    // totals make this term zero, and id decides.
                    GlobalDatas.m_userdata.m_chars.Sort((CharData a, CharData b) =>
                           (forceDataList1.Contains(b.item_id) ? 100000 : 0) - (forceDataList1.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (CharaObject.createObject(b.item_id).getTotalPower() > CharaObject.createObject(a.item_id).getTotalPower() ? 100 : 0) - (CharaObject.createObject(a.item_id).getTotalPower() > CharaObject.createObject(b.item_id).getTotalPower() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                else
                {
                    // Lowest CharaObject total power first for characters, with the same force,
                    // check and lock precedence.
                    GlobalDatas.m_userdata.m_chars.Sort((CharData a, CharData b) =>
                            (forceDataList1.Contains(b.item_id) ? 100000 : 0) - (forceDataList1.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (CharaObject.createObject(a.item_id).getTotalPower() > CharaObject.createObject(b.item_id).getTotalPower() ? 100 : 0) - (CharaObject.createObject(b.item_id).getTotalPower() > CharaObject.createObject(a.item_id).getTotalPower() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                break;
            case PageListTab.TABTYPE.ACEMS:
                if (in_sortType == 0)
                {
                    // Ace units use AceMSObject.getTotalPower, highest first, while the force list
                    // is still forceSearchUnit.
                    GlobalDatas_V3.m_userdata.m_aceUnits.Sort((AceUnitData a, AceUnitData b) =>
                            (forceDataList.Contains(b.item_id) ? 100000 : 0) - (forceDataList.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (AceMSObject.createObject(b.item_id).getTotalPower() > AceMSObject.createObject(a.item_id).getTotalPower() ? 100 : 0) - (AceMSObject.createObject(a.item_id).getTotalPower() > AceMSObject.createObject(b.item_id).getTotalPower() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                else
                {
                    // Lowest ace unit total power first.
                    GlobalDatas_V3.m_userdata.m_aceUnits.Sort((AceUnitData a, AceUnitData b) =>
                            (forceDataList.Contains(b.item_id) ? 100000 : 0) - (forceDataList.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                                    + (AceMSObject.createObject(a.item_id).getTotalPower() > AceMSObject.createObject(b.item_id).getTotalPower() ? 100 : 0) - (AceMSObject.createObject(b.item_id).getTotalPower() > AceMSObject.createObject(a.item_id).getTotalPower() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                break;
            case PageListTab.TABTYPE.ACECHARA:
                if (in_sortType == 0)
                {
                    // Ace characters are compared on AceCharaObject.getPower rather than a total,
                    // highest first.
                    GlobalDatas_V3.m_userdata.m_aceChars.Sort((AceCharData a, AceCharData b) =>
                            (forceDataList1.Contains(b.item_id) ? 100000 : 0) - (forceDataList1.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (AceCharaObject.createObject(b.item_id).getPower() > AceCharaObject.createObject(a.item_id).getPower() ? 100 : 0) - (AceCharaObject.createObject(a.item_id).getPower() > AceCharaObject.createObject(b.item_id).getPower() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                else
                {
                    // Lowest AceCharaObject power first.
                    GlobalDatas_V3.m_userdata.m_aceChars.Sort((AceCharData a, AceCharData b) =>
                            (forceDataList1.Contains(b.item_id) ? 100000 : 0) - (forceDataList1.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (AceCharaObject.createObject(a.item_id).getPower() > AceCharaObject.createObject(b.item_id).getPower() ? 100 : 0) - (AceCharaObject.createObject(b.item_id).getPower() > AceCharaObject.createObject(a.item_id).getPower() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                break;
            case PageListTab.TABTYPE.SHIP:
                if (in_sortType == 0)
                {
                    // Ships read WSObject.getWeaponPower, highest first.
                    GlobalDatas.m_userdata.m_ships.Sort((ShipData a, ShipData b) =>
                            (forceDataList.Contains(b.item_id) ? 100000 : 0) - (forceDataList.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (WSObject.createObject(b.item_id).getWeaponPower() > WSObject.createObject(a.item_id).getWeaponPower() ? 100 : 0) - (WSObject.createObject(a.item_id).getWeaponPower() > WSObject.createObject(b.item_id).getWeaponPower() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                    );
                }
                else
                {
                    // Lowest ship weapon power first; ties fall to id, then item_id.
                    GlobalDatas.m_userdata.m_ships.Sort((ShipData a, ShipData b) =>
                            (forceDataList.Contains(b.item_id) ? 100000 : 0) - (forceDataList.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (WSObject.createObject(a.item_id).getWeaponPower() > WSObject.createObject(b.item_id).getWeaponPower() ? 100 : 0) - (WSObject.createObject(b.item_id).getWeaponPower() > WSObject.createObject(a.item_id).getWeaponPower() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                    );
                }
                break;
            // OP sorts nothing here, but the header still switches to kind sprite 1.
            case PageListTab.TABTYPE.OP:
                break;
            default:
                break;
        }

        // Kind sprite 1 marks the attack sort, and the direction sprite follows in_sortType.
        if (sortTitles != null && sortTitles[0] != null)
        {
			sortTitles[0].sprite = sortKindSp[1];
			sortTitles[1].sprite = sortAccordingSp[in_sortType];
        }
    }

    /// <summary>
    /// Uses the same comparator layout, keyed on getDefence from the matching object type for all
    /// five list types: MSObject, CharaObject, AceMSObject, AceCharaObject and WSObject. The
    /// dispatchers reach it as kind 2, and the header shows kind sprite 2.
    /// </summary>
    public void SetDefSort(int in_sortType)
    {
        //ForceFilterで設定したIDリストを持つ
        List<string> forceDataList = GlobalDatas_V3.m_userdata.forceSearchUnit();
        List<string> forceDataList1 = GlobalDatas_V3.m_userdata.forceSearchChar();
        List<string> forceDataList2 = GlobalDatas_V3.m_userdata.forceSearchOption();
        switch (PageListPageManager.Instance.currentType)
        {
            case PageListTab.TABTYPE.MS:
                if (in_sortType == 0)
                {
                    // Highest unit defence first. For example, defences of 50 and 50 make this
                    // term 0, and the smaller id leads.
                    GlobalDatas.m_userdata.m_units.Sort((UnitData a, UnitData b) =>
                        (forceDataList.Contains(b.item_id) ? 100000 : 0) - (forceDataList.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (MSObject.createObject(b.item_id).getDefence() > MSObject.createObject(a.item_id).getDefence() ? 100 : 0) - (MSObject.createObject(a.item_id).getDefence() > MSObject.createObject(b.item_id).getDefence() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                else
                {
                    // Lowest unit defence first.
                    GlobalDatas.m_userdata.m_units.Sort((UnitData a, UnitData b) =>
                            (forceDataList.Contains(b.item_id) ? 100000 : 0) - (forceDataList.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (MSObject.createObject(a.item_id).getDefence() > MSObject.createObject(b.item_id).getDefence() ? 100 : 0) - (MSObject.createObject(b.item_id).getDefence() > MSObject.createObject(a.item_id).getDefence() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                break;
            case PageListTab.TABTYPE.CHARA:
                if (in_sortType == 0)
                {
                    // Character defence from CharaObject, highest first.
                    GlobalDatas.m_userdata.m_chars.Sort((CharData a, CharData b) =>
                            (forceDataList1.Contains(b.item_id) ? 100000 : 0) - (forceDataList1.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (CharaObject.createObject(b.item_id).getDefence() > CharaObject.createObject(a.item_id).getDefence() ? 100 : 0) - (CharaObject.createObject(a.item_id).getDefence() > CharaObject.createObject(b.item_id).getDefence() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                else
                {
                    // Character defence, lowest first.
                    GlobalDatas.m_userdata.m_chars.Sort((CharData a, CharData b) =>
                            (forceDataList1.Contains(b.item_id) ? 100000 : 0) - (forceDataList1.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (CharaObject.createObject(a.item_id).getDefence() > CharaObject.createObject(b.item_id).getDefence() ? 100 : 0) - (CharaObject.createObject(b.item_id).getDefence() > CharaObject.createObject(a.item_id).getDefence() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                break;
            case PageListTab.TABTYPE.ACEMS:
                if (in_sortType == 0)
                {
                    // Ace unit defence from AceMSObject, highest first.
                    GlobalDatas_V3.m_userdata.m_aceUnits.Sort((AceUnitData a, AceUnitData b) =>
                            (forceDataList.Contains(b.item_id) ? 100000 : 0) - (forceDataList.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (AceMSObject.createObject(b.item_id).getDefence() > AceMSObject.createObject(a.item_id).getDefence() ? 100 : 0) - (AceMSObject.createObject(a.item_id).getDefence() > AceMSObject.createObject(b.item_id).getDefence() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                else
                {
                    // Ace unit defence, lowest first.
                    GlobalDatas_V3.m_userdata.m_aceUnits.Sort((AceUnitData a, AceUnitData b) =>
                            (forceDataList.Contains(b.item_id) ? 100000 : 0) - (forceDataList.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (AceMSObject.createObject(a.item_id).getDefence() > AceMSObject.createObject(b.item_id).getDefence() ? 100 : 0) - (AceMSObject.createObject(b.item_id).getDefence() > AceMSObject.createObject(a.item_id).getDefence() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                break;
            case PageListTab.TABTYPE.ACECHARA:
                if (in_sortType == 0)
                {
                    // Ace character defence from AceCharaObject, highest first.
                    GlobalDatas_V3.m_userdata.m_aceChars.Sort((AceCharData a, AceCharData b) =>
                            (forceDataList1.Contains(b.item_id) ? 100000 : 0) - (forceDataList1.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (AceCharaObject.createObject(b.item_id).getDefence() > AceCharaObject.createObject(a.item_id).getDefence() ? 100 : 0) - (AceCharaObject.createObject(a.item_id).getDefence() > AceCharaObject.createObject(b.item_id).getDefence() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                else
                {
                    // Ace character defence, lowest first.
                    GlobalDatas_V3.m_userdata.m_aceChars.Sort((AceCharData a, AceCharData b) =>
                            (forceDataList1.Contains(b.item_id) ? 100000 : 0) - (forceDataList1.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (AceCharaObject.createObject(a.item_id).getDefence() > AceCharaObject.createObject(b.item_id).getDefence() ? 100 : 0) - (AceCharaObject.createObject(b.item_id).getDefence() > AceCharaObject.createObject(a.item_id).getDefence() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                break;
            case PageListTab.TABTYPE.SHIP:
                if (in_sortType == 0)
                {
                    // Ship defence from WSObject, highest first.
                    GlobalDatas.m_userdata.m_ships.Sort((ShipData a, ShipData b) =>
                            (forceDataList.Contains(b.item_id) ? 100000 : 0) - (forceDataList.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (WSObject.createObject(b.item_id).getDefence() > WSObject.createObject(a.item_id).getDefence() ? 100 : 0) - (WSObject.createObject(a.item_id).getDefence() > WSObject.createObject(b.item_id).getDefence() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                    );
                }
                else
                {
                    // Ship defence, lowest first.
                    GlobalDatas.m_userdata.m_ships.Sort((ShipData a, ShipData b) =>
                            (forceDataList.Contains(b.item_id) ? 100000 : 0) - (forceDataList.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (WSObject.createObject(a.item_id).getDefence() > WSObject.createObject(b.item_id).getDefence() ? 100 : 0) - (WSObject.createObject(b.item_id).getDefence() > WSObject.createObject(a.item_id).getDefence() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                    );
                }
                break;
            case PageListTab.TABTYPE.OP:
                break;
            default:
                break;
        }
        // Kind sprite 2 marks the defence sort.
        if (sortTitles != null && sortTitles[0] != null)
        {
			sortTitles[0].sprite = sortKindSp[2];
			sortTitles[1].sprite = sortAccordingSp[in_sortType];
        }
    }

    /// <summary>
    /// Uses the same layout, keyed on getAbs of each object type; the dispatchers reach it as kind
    /// 3, and the header shows kind sprite 3.
    /// </summary>
    public void SetAvoidSort(int in_sortType)
    {
        //ForceFilterで設定したIDリストを持つ
        List<string> forceDataList = GlobalDatas_V3.m_userdata.forceSearchUnit();
        List<string> forceDataList1 = GlobalDatas_V3.m_userdata.forceSearchChar();
        List<string> forceDataList2 = GlobalDatas_V3.m_userdata.forceSearchOption();
        switch (PageListPageManager.Instance.currentType)
        {
            case PageListTab.TABTYPE.MS:
                if (in_sortType == 0)
                {
                    // Highest getAbs first for units. With values 7 and 3 and no force, check or
                    // lock difference, the 7 is placed first.
                    GlobalDatas.m_userdata.m_units.Sort((UnitData a, UnitData b) =>
                        (forceDataList.Contains(b.item_id) ? 100000 : 0) - (forceDataList.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (MSObject.createObject(b.item_id).getAbs() > MSObject.createObject(a.item_id).getAbs() ? 100 : 0) - (MSObject.createObject(a.item_id).getAbs() > MSObject.createObject(b.item_id).getAbs() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                else
                {
                    // Ascending getAbs: values 3, 7 and 5, with no force, check or lock
                    // differences, end up ordered 3, 5, 7.
                    GlobalDatas.m_userdata.m_units.Sort((UnitData a, UnitData b) =>
                        (forceDataList.Contains(b.item_id) ? 100000 : 0) - (forceDataList.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (MSObject.createObject(a.item_id).getAbs() > MSObject.createObject(b.item_id).getAbs() ? 100 : 0) - (MSObject.createObject(b.item_id).getAbs() > MSObject.createObject(a.item_id).getAbs() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                break;
            case PageListTab.TABTYPE.CHARA:
                if (in_sortType == 0)
                {
                    // CharaObject.getAbs, highest first.
                    GlobalDatas.m_userdata.m_chars.Sort((CharData a, CharData b) =>
                            (forceDataList1.Contains(b.item_id) ? 100000 : 0) - (forceDataList1.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (CharaObject.createObject(b.item_id).getAbs() > CharaObject.createObject(a.item_id).getAbs() ? 100 : 0) - (CharaObject.createObject(a.item_id).getAbs() > CharaObject.createObject(b.item_id).getAbs() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                else
                {
                    // CharaObject.getAbs, lowest first.
                    GlobalDatas.m_userdata.m_chars.Sort((CharData a, CharData b) =>
                            (forceDataList1.Contains(b.item_id) ? 100000 : 0) - (forceDataList1.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (CharaObject.createObject(a.item_id).getAbs() > CharaObject.createObject(b.item_id).getAbs() ? 100 : 0) - (CharaObject.createObject(b.item_id).getAbs() > CharaObject.createObject(a.item_id).getAbs() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                break;
            case PageListTab.TABTYPE.ACEMS:
                if (in_sortType == 0)
                {
                    // AceMSObject.getAbs, highest first, checked against the unit force list.
                    GlobalDatas_V3.m_userdata.m_aceUnits.Sort((AceUnitData a, AceUnitData b) =>
                            (forceDataList.Contains(b.item_id) ? 100000 : 0) - (forceDataList.Contains(a.item_id) ? 100000 : 0)
                        + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                        + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (AceMSObject.createObject(b.item_id).getAbs() > AceMSObject.createObject(a.item_id).getAbs() ? 100 : 0) - (AceMSObject.createObject(a.item_id).getAbs() > AceMSObject.createObject(b.item_id).getAbs() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                else
                {
                    // AceMSObject.getAbs, lowest first.
                    GlobalDatas_V3.m_userdata.m_aceUnits.Sort((AceUnitData a, AceUnitData b) =>
                            (forceDataList.Contains(b.item_id) ? 100000 : 0) - (forceDataList.Contains(a.item_id) ? 100000 : 0)
                        + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                        + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (AceMSObject.createObject(a.item_id).getAbs() > AceMSObject.createObject(b.item_id).getAbs() ? 100 : 0) - (AceMSObject.createObject(b.item_id).getAbs() > AceMSObject.createObject(a.item_id).getAbs() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                break;
            case PageListTab.TABTYPE.ACECHARA:
                if (in_sortType == 0)
                {
                    // AceCharaObject.getAbs, highest first, checked against the character force
                    // list.
                    GlobalDatas_V3.m_userdata.m_aceChars.Sort((AceCharData a, AceCharData b) =>
                            (forceDataList1.Contains(b.item_id) ? 100000 : 0) - (forceDataList1.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (AceCharaObject.createObject(b.item_id).getAbs() > AceCharaObject.createObject(a.item_id).getAbs() ? 100 : 0) - (AceCharaObject.createObject(a.item_id).getAbs() > AceCharaObject.createObject(b.item_id).getAbs() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                else
                {
                    // AceCharaObject.getAbs, lowest first.
                    GlobalDatas_V3.m_userdata.m_aceChars.Sort((AceCharData a, AceCharData b) =>
                            (forceDataList1.Contains(b.item_id) ? 100000 : 0) - (forceDataList1.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (AceCharaObject.createObject(a.item_id).getAbs() > AceCharaObject.createObject(b.item_id).getAbs() ? 100 : 0) - (AceCharaObject.createObject(b.item_id).getAbs() > AceCharaObject.createObject(a.item_id).getAbs() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                break;
            case PageListTab.TABTYPE.SHIP:
                if (in_sortType == 0)
                {
                    // WSObject.getAbs for ships, highest first.
                    GlobalDatas.m_userdata.m_ships.Sort((ShipData a, ShipData b) =>
                            (forceDataList.Contains(b.item_id) ? 100000 : 0) - (forceDataList.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (WSObject.createObject(b.item_id).getAbs() > WSObject.createObject(a.item_id).getAbs() ? 100 : 0) - (WSObject.createObject(a.item_id).getAbs() > WSObject.createObject(b.item_id).getAbs() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                    );
                }
                else
                {
                    // WSObject.getAbs for ships, lowest first.
                    GlobalDatas.m_userdata.m_ships.Sort((ShipData a, ShipData b) =>
                            (forceDataList.Contains(b.item_id) ? 100000 : 0) - (forceDataList.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (WSObject.createObject(a.item_id).getAbs() > WSObject.createObject(b.item_id).getAbs() ? 100 : 0) - (WSObject.createObject(b.item_id).getAbs() > WSObject.createObject(a.item_id).getAbs() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                    );
                }
                break;
            case PageListTab.TABTYPE.OP:
                break;
            default:
                break;
        }
        // Kind sprite 3 marks the getAbs sort.
        if (sortTitles != null && sortTitles[0] != null)
        {
			sortTitles[0].sprite = sortKindSp[3];
			sortTitles[1].sprite = sortAccordingSp[in_sortType];
        } 
    }

    /// <summary>
    /// Sorts by getRarity for units, characters and ships only. The ACEMS and ACECHARA cases sort
    /// nothing, yet the header still switches to kind sprite 4.
    /// </summary>
    public void SetRareSort(int in_sortType)
    {
        //ForceFilterで設定したIDリストを持つ
        List<string> forceDataList = GlobalDatas_V3.m_userdata.forceSearchUnit();
        List<string> forceDataList1 = GlobalDatas_V3.m_userdata.forceSearchChar();
        List<string> forceDataList2 = GlobalDatas_V3.m_userdata.forceSearchOption();
        string bbb = string.Empty;
        foreach (var data in GlobalDatas.m_userdata.m_units)
        {
            bbb += MSObject.createObject(data.item_id).getRarity().ToString() + "\n";
        }
        switch (PageListPageManager.Instance.currentType)
        {
            case PageListTab.TABTYPE.MS:
                if (in_sortType == 0)
                {
                    // Highest MSObject rarity first; entries of equal rarity fall to id order.
                    GlobalDatas.m_userdata.m_units.Sort((UnitData a, UnitData b) =>
                        (forceDataList.Contains(b.item_id) ? 100000 : 0) - (forceDataList.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (MSObject.createObject(b.item_id).getRarity() > MSObject.createObject(a.item_id).getRarity() ? 100 : 0) - (MSObject.createObject(a.item_id).getRarity() > MSObject.createObject(b.item_id).getRarity() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                else
                {
                    // Lowest MSObject rarity first.
                    GlobalDatas.m_userdata.m_units.Sort((UnitData a, UnitData b) =>
                        (forceDataList.Contains(b.item_id) ? 100000 : 0) - (forceDataList.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (MSObject.createObject(a.item_id).getRarity() > MSObject.createObject(b.item_id).getRarity() ? 100 : 0) - (MSObject.createObject(b.item_id).getRarity() > MSObject.createObject(a.item_id).getRarity() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                break;
            case PageListTab.TABTYPE.CHARA:
                if (in_sortType == 0)
                {
                    // Highest CharaObject rarity first.
                    GlobalDatas.m_userdata.m_chars.Sort((CharData a, CharData b) =>
                            (forceDataList1.Contains(b.item_id) ? 100000 : 0) - (forceDataList1.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (CharaObject.createObject(b.item_id).getRarity() > CharaObject.createObject(a.item_id).getRarity() ? 100 : 0) - (CharaObject.createObject(a.item_id).getRarity() > CharaObject.createObject(b.item_id).getRarity() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                else
                {
                    // Lowest CharaObject rarity first.
                    GlobalDatas.m_userdata.m_chars.Sort((CharData a, CharData b) =>
                            (forceDataList1.Contains(b.item_id) ? 100000 : 0) - (forceDataList1.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (CharaObject.createObject(a.item_id).getRarity() > CharaObject.createObject(b.item_id).getRarity() ? 100 : 0) - (CharaObject.createObject(b.item_id).getRarity() > CharaObject.createObject(a.item_id).getRarity() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                break;
            // The ace lists are matched here but left in their current order.
            case PageListTab.TABTYPE.ACEMS:
                break;
            case PageListTab.TABTYPE.ACECHARA:
                break;
            case PageListTab.TABTYPE.SHIP:
                if (in_sortType == 0)
                {
                    // Highest WSObject rarity first for ships.
                    GlobalDatas.m_userdata.m_ships.Sort((ShipData a, ShipData b) =>
                            (forceDataList.Contains(b.item_id) ? 100000 : 0) - (forceDataList.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (WSObject.createObject(b.item_id).getRarity() > WSObject.createObject(a.item_id).getRarity() ? 100 : 0) - (WSObject.createObject(a.item_id).getRarity() > WSObject.createObject(b.item_id).getRarity() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                    );
                }
                else
                {
                    // Lowest WSObject rarity first for ships.
                    GlobalDatas.m_userdata.m_ships.Sort((ShipData a, ShipData b) =>
                            (forceDataList.Contains(b.item_id) ? 100000 : 0) - (forceDataList.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (WSObject.createObject(a.item_id).getRarity() > WSObject.createObject(b.item_id).getRarity() ? 100 : 0) - (WSObject.createObject(b.item_id).getRarity() > WSObject.createObject(a.item_id).getRarity() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                    );
                }
                break;
            case PageListTab.TABTYPE.OP:
                break;
            default:
                break;
        }
        // Kind sprite 4 marks the rarity sort.
        if (sortTitles != null && sortTitles[0] != null)
        {
			sortTitles[0].sprite = sortKindSp[4];
			sortTitles[1].sprite = sortAccordingSp[in_sortType];
        }
        bbb = string.Empty;
        foreach (var data in GlobalDatas.m_userdata.m_units)
        {
            bbb += MSObject.createObject(data.item_id).getRarity().ToString() + "\n";
        }
    }

    /// <summary>
    /// Sorts by getCost for units, characters and ships, with the same weights; the ace tabs are
    /// left unsorted, and the header shows kind sprite 5.
    /// </summary>
    public void SetCostSort(int in_sortType)
    {
        //ForceFilterで設定したIDリストを持つ
        List<string> forceDataList = GlobalDatas_V3.m_userdata.forceSearchUnit();
        List<string> forceDataList1 = GlobalDatas_V3.m_userdata.forceSearchChar();
        List<string> forceDataList2 = GlobalDatas_V3.m_userdata.forceSearchOption();
        switch (PageListPageManager.Instance.currentType)
        {
            case PageListTab.TABTYPE.MS:
                if (in_sortType == 0)
                {
                    // Highest MSObject cost first. For example, costs of 8 and 5 put the 8 ahead
                    // when neither is forced, checked or locked.
                    GlobalDatas.m_userdata.m_units.Sort((UnitData a, UnitData b) =>
                        (forceDataList.Contains(b.item_id) ? 100000 : 0) - (forceDataList.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (MSObject.createObject(b.item_id).getCost() > MSObject.createObject(a.item_id).getCost() ? 100 : 0) - (MSObject.createObject(a.item_id).getCost() > MSObject.createObject(b.item_id).getCost() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                else
                {
                    // Lowest MSObject cost first.
                    GlobalDatas.m_userdata.m_units.Sort((UnitData a, UnitData b) =>
                        (forceDataList.Contains(b.item_id) ? 100000 : 0) - (forceDataList.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (MSObject.createObject(a.item_id).getCost() > MSObject.createObject(b.item_id).getCost() ? 100 : 0) - (MSObject.createObject(b.item_id).getCost() > MSObject.createObject(a.item_id).getCost() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                break;
            case PageListTab.TABTYPE.CHARA:
                if (in_sortType == 0)
                {
                    // Highest CharaObject cost first.
                    GlobalDatas.m_userdata.m_chars.Sort((CharData a, CharData b) =>
                            (forceDataList1.Contains(b.item_id) ? 100000 : 0) - (forceDataList1.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (CharaObject.createObject(b.item_id).getCost() > CharaObject.createObject(a.item_id).getCost() ? 100 : 0) - (CharaObject.createObject(a.item_id).getCost() > CharaObject.createObject(b.item_id).getCost() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                else
                {
                    // Lowest CharaObject cost first.
                    GlobalDatas.m_userdata.m_chars.Sort((CharData a, CharData b) =>
                            (forceDataList1.Contains(b.item_id) ? 100000 : 0) - (forceDataList1.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (CharaObject.createObject(a.item_id).getCost() > CharaObject.createObject(b.item_id).getCost() ? 100 : 0) - (CharaObject.createObject(b.item_id).getCost() > CharaObject.createObject(a.item_id).getCost() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                break;
            // The ace lists keep their current order under a cost sort.
            case PageListTab.TABTYPE.ACEMS:
                break;
            case PageListTab.TABTYPE.ACECHARA:
                break;
            case PageListTab.TABTYPE.SHIP:
                if (in_sortType == 0)
                {
                    // Highest WSObject cost first for ships.
                    GlobalDatas.m_userdata.m_ships.Sort((ShipData a, ShipData b) =>
                            (forceDataList.Contains(b.item_id) ? 100000 : 0) - (forceDataList.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (WSObject.createObject(b.item_id).getCost() > WSObject.createObject(a.item_id).getCost() ? 100 : 0) - (WSObject.createObject(a.item_id).getCost() > WSObject.createObject(b.item_id).getCost() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                    );
                }
                else
                {
                    // Lowest WSObject cost first for ships.
                    GlobalDatas.m_userdata.m_ships.Sort((ShipData a, ShipData b) =>
                            (forceDataList.Contains(b.item_id) ? 100000 : 0) - (forceDataList.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (WSObject.createObject(a.item_id).getCost() > WSObject.createObject(b.item_id).getCost() ? 100 : 0) - (WSObject.createObject(b.item_id).getCost() > WSObject.createObject(a.item_id).getCost() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                    );
                }
                break;
            case PageListTab.TABTYPE.OP:
                break;
            default:
                break;
        }
        // Kind sprite 5 marks the cost sort.
        if (sortTitles != null && sortTitles[0] != null)
        {
			sortTitles[0].sprite = sortKindSp[5];
			sortTitles[1].sprite = sortAccordingSp[in_sortType];
        }
    }

    /// <summary>
    /// Sorts only the MS list, on MSObject.getNeedWake, and fetches only forceSearchUnit. Other
    /// tabs fall to the default case and only the header changes, to kind sprite 7.
    /// </summary>
    public void SetNeedWakeSort(int in_sortType)
    {
        //ForceFilterで設定したIDリストを持つ
        List<string> forceDataList = GlobalDatas_V3.m_userdata.forceSearchUnit();
        switch (PageListPageManager.Instance.currentType)
        {
            case PageListTab.TABTYPE.MS:
                if (in_sortType == 0)
                {
                    // Highest getNeedWake first, behind the force, check and lock terms.
                    GlobalDatas.m_userdata.m_units.Sort((UnitData a, UnitData b) =>
                        (forceDataList.Contains(b.item_id) ? 100000 : 0) - (forceDataList.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (MSObject.createObject(b.item_id).getNeedWake() > MSObject.createObject(a.item_id).getNeedWake() ? 100 : 0) - (MSObject.createObject(a.item_id).getNeedWake() > MSObject.createObject(b.item_id).getNeedWake() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                else
                {
                    // Lowest getNeedWake first.
                    GlobalDatas.m_userdata.m_units.Sort((UnitData a, UnitData b) =>
                        (forceDataList.Contains(b.item_id) ? 100000 : 0) - (forceDataList.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (MSObject.createObject(a.item_id).getNeedWake() > MSObject.createObject(b.item_id).getNeedWake() ? 100 : 0) - (MSObject.createObject(b.item_id).getNeedWake() > MSObject.createObject(a.item_id).getNeedWake() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                break;
            // Any tab but MS leaves every list unchanged.
            default:
                break;
        }
        // Kind sprite 7, matching MS kind 7 in UnitSort.
        if (sortTitles != null && sortTitles[0] != null)
        {
			sortTitles[0].sprite = sortKindSp[7];
			sortTitles[1].sprite = sortAccordingSp[in_sortType];
        }
    }

    /// <summary>
    /// Sorts only the CHARA list, on CharaObject.getArousal, and fetches only forceSearchChar.
    /// Other tabs change only the header, to kind sprite 6.
    /// </summary>
    public void SetWakeSort(int in_sortType)
    {
        //ForceFilterで設定したIDリストを持つ
        List<string> forceDataList1 = GlobalDatas_V3.m_userdata.forceSearchChar();
        switch (PageListPageManager.Instance.currentType)
        {
            case PageListTab.TABTYPE.CHARA:
                if (in_sortType == 0)
                {
                    // Highest getArousal first for characters.
                    GlobalDatas.m_userdata.m_chars.Sort((CharData a, CharData b) =>
                        (forceDataList1.Contains(b.item_id) ? 100000 : 0) - (forceDataList1.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (CharaObject.createObject(b.item_id).getArousal() > CharaObject.createObject(a.item_id).getArousal() ? 100 : 0) - (CharaObject.createObject(a.item_id).getArousal() > CharaObject.createObject(b.item_id).getArousal() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                else
                {
                    // Lowest getArousal first for characters.
                    GlobalDatas.m_userdata.m_chars.Sort((CharData a, CharData b) =>
                            (forceDataList1.Contains(b.item_id) ? 100000 : 0) - (forceDataList1.Contains(a.item_id) ? 100000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                            + ((a.lock_flag == 0 ? 1000 : 0) - (b.lock_flag == 0 ? 1000 : 0))
                        + (CharaObject.createObject(a.item_id).getArousal() > CharaObject.createObject(b.item_id).getArousal() ? 100 : 0) - (CharaObject.createObject(b.item_id).getArousal() > CharaObject.createObject(a.item_id).getArousal() ? 100 : 0)
                                    + (a.id > b.id ? 10 : 0) - (b.id > a.id ? 10 : 0)
                                    + (long.Parse(a.item_id) > long.Parse(b.item_id) ? 1 : 0) - (long.Parse(b.item_id) > long.Parse(a.item_id) ? 1 : 0)
                                    );
                }
                break;
            // Any tab but CHARA leaves every list unchanged.
            default:
                break;
        }
        // Kind sprite 6, matching character kind 6 in CharaSort.
        if (sortTitles != null && sortTitles[0] != null)
        {
			sortTitles[0].sprite = sortKindSp[6];
			sortTitles[1].sprite = sortAccordingSp[in_sortType];
        }
    }

    /// <summary>
    /// Direction-only sort for option parts, items and core items. For OP and ITEM it also stores
    /// in_sortType in the matching ListSortSaveData_V3 entry; for CORE it does not. Instead of a
    /// direction sprite, it shows kind sprite 8 for 0 or 9 for any other value, and hides image 1.
    /// </summary>
    public void SetIDSort(int in_sortType)
    {
        //ForceFilterで設定したIDリストを持つ
        List<string> forceDataList2 = GlobalDatas_V3.m_userdata.forceSearchOption();
        switch (PageListPageManager.Instance.currentType)
        {
            case PageListTab.TABTYPE.OP:
                // For OP, 0 puts the smaller id first and the else branch the larger. This is the
                // opposite sense from ITEM and CORE, where 0 puts the larger id first.
                if (in_sortType == 0)
                {
                    // Option parts have no lock or stat term, and the force list and
                    // isCheckForce_item_id carry the same 10000 weight. An entry in only one of
                    // them against an entry in only the other scores -10000 + 10000 = 0, so id
                    // decides. An entry in both leads an entry in neither by 20000.
                    GlobalDatas.m_userdata.m_ops.Sort((OpData a, OpData b) =>
                            (forceDataList2.Contains(b.item_id) ? 10000 : 0) - (forceDataList2.Contains(a.item_id) ? 10000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                                + (a.id > b.id ? 1 : 0) - (b.id > a.id ? 1 : 0)
                                    );
                }
                else
                {
                    // Reversed id term: a.id 4 against b.id 9 gives (4 < 9 ? 1 : 0) - 0 = 1, so b,
                    // the larger id, comes first.
                    GlobalDatas.m_userdata.m_ops.Sort((OpData a, OpData b) =>
                            (forceDataList2.Contains(b.item_id) ? 10000 : 0) - (forceDataList2.Contains(a.item_id) ? 10000 : 0)
                            + ((GlobalDatas.m_userdata.isCheckForce_item_id(b.item_id) ? 10000 : 0) - (GlobalDatas.m_userdata.isCheckForce_item_id(a.item_id) ? 10000 : 0))
                                + (a.id < b.id ? 1 : 0) - (b.id < a.id ? 1 : 0)
                                    );
                }
                // Stored for OP only after sorting, so OptionPartSort later passes back the same
                // value.
                ListSortSaveData_V3.OpSortData.Ascending = in_sortType;
                break;
            case PageListTab.TABTYPE.ITEM:
                if (in_sortType == 0)
                {
                    // Items sort by id alone, with no force or lock terms. For a.id 3 and b.id 7,
                    // b.id - a.id = 4, so 7 is placed first. The subtraction is int arithmetic and
                    // gives the right sign only while the difference stays within the int range.
                    GlobalDatas.m_userdata.m_items.Sort((ItemData a, ItemData b) =>
                        b.id - a.id
                    );
                }
                else
                {
                    // Smaller item id first: a.id 3 and b.id 7 give -4, keeping 3 ahead.
                    GlobalDatas.m_userdata.m_items.Sort((ItemData a, ItemData b) =>
                        a.id - b.id
                    );
                }
                // Writes the item direction back; ItemSort reads this same field.
                ListSortSaveData_V3.ItemSortData.Ascending = in_sortType;
                break;
            case PageListTab.TABTYPE.CORE:
                List<V3ItemData> itemdatalist = new List<V3ItemData>();
                itemdatalist = ListContent_V3.getAllUserCoreItemDataList();

                if (in_sortType == 0)
                {
                    // Core item ids are strings parsed as long in every comparison, so a
                    // non-numeric id makes long.Parse throw. Putting b on the left of CompareTo
                    // puts the larger id first. Comparing numerically, "10" ranks above "9", which
                    // a string comparison would not do.
                    GlobalDatas_V3.m_userdata.m_v3Items.Sort((V3ItemData a, V3ItemData b) =>
                        long.Parse(b.id).CompareTo(long.Parse(a.id))
                    );
                }
                else
                {
                    // Smaller numeric core id first.
                    GlobalDatas_V3.m_userdata.m_v3Items.Sort((V3ItemData a, V3ItemData b) =>
                        long.Parse(a.id).CompareTo(long.Parse(b.id))
                    );
                }
                // Nothing is written to ListSortSaveData_V3 here, so CoreSortData keeps whatever
                // direction it held.
                break;

            // Other tabs sort nothing but still change the header below.
            default:
                break;
        }

        // Uses the same guard as the stat sorts. Image 0 shows sprite 8 for 0 and sprite 9 for any
        // other value, so no in_sortType value can index past sortKindSp here.
        if (sortTitles != null && sortTitles[0] != null)
        {
            if (in_sortType == 0)
            {
                sortTitles[0].sprite = sortKindSp[8];
            }
            else
            {
                sortTitles[0].sprite = sortKindSp[9];
            }
            // The direction image is hidden because sprite 8 or 9 already shows the direction;
            // SetCurrentSort turns it back on at the start of its next call.
            sortTitles[1].gameObject.SetActive(false);
        }
    }

}
