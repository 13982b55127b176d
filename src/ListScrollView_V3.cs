/*
 * Builds a scrollable grid of inventory icons for one kind of owned record at a time: units, ace
 * units, characters, ace characters, ships, option parts (OP), items or cores. Each setScrollView
 * overload turns raw records into ListIconData_V3 entries, filling in the texture, stats, series
 * number and formation flags. It also sets the grid cell size, writes the owned/capacity counter
 * and records a numeric iconKind. Then it hands the list to init. init clears the grid, spawns
 * formation-used icons before unused ones, sorts each group by the per-kind settings saved in
 * ListSortSaveData_V3, pads the grid with blank cells up to storage capacity, and finally applies
 * the series filter.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using System.Xml.Serialization;

/// <summary>
/// コピペして修正したやつ
/// </summary>
public class ListScrollView_V3 : MonoBehaviour
{
    /// <summary>
    /// Square 75x75 cells used by every list except ships.
    /// </summary>
    const float SmallIconCellWidth = 75;
    const float SmallIconCellHeight = 75;

    /// <summary>
    /// Wider 123x56 cells, applied only by the ShipData overload.
    /// </summary>
    const float BigIconCellWidth = 123;
    const float BigIconCellHeight = 56;

    /// <summary>
    /// Parent of every spawned icon. It must carry a GridLayoutGroup, because each overload sets
    /// its cellSize, and all of its children are destroyed at the start of each init.
    /// </summary>
    [SerializeField]
    Transform content;

    /// <summary>
    /// Icon prefab. showNodes and showNoneNodes expect a ListIcon_V3 component on it, and showNodes
    /// also expects an Image at the child path MutualPanel/UsingPanel/Using.
    /// </summary>
    [SerializeField]
    GameObject listIconObj;

    /// <summary>
    /// Shows the owned/capacity counter. Each overload overwrites it, for example "012 / 150".
    /// </summary>
    [SerializeField]
    Text limiteText;

    /// <summary>
    /// One header object per TitleKind, indexed by the enum's ordinal value. SetTitle activates
    /// exactly one of them.
    /// </summary>
    [SerializeField]
    GameObject[] title;

    /// <summary>
    /// 並び順
    /// </summary>
    [SerializeField]
    Image sortAccording;

    /// <summary>
    /// 並び順種類
    /// </summary>
    [SerializeField]
    Image sortKind;

    /// <summary>
    /// Sort-direction sprites indexed by the saved Ascending value, which setSortTitle uses as
    /// accordingIndex.
    /// </summary>
    [SerializeField]
    Sprite[] sortAccordingSp;

    /// <summary>
    /// Sort-kind sprites. Indices 0-7 come from the saved sort kind, and 8 and 9 are the two-way
    /// variants chosen by setSortTitle, so the array needs at least ten entries.
    /// </summary>
    [SerializeField]
    Sprite[] sortKindSp;

    /// <summary>
    /// Receives the owned and capacity strings from every overload through Set.
    /// </summary>
    [SerializeField]
    ListLimit_V3 listLimit;

    /// <summary>
    /// m_FilterNumber 0 means no series filter. Any other value hides icons whose SeriesNum differs
    /// from it at the end of init.
    /// </summary>
    [SerializeField]
    ListSeriesFilter_V3 setiesFilter;

    /// <summary>
    /// Replaces the "in formation" badge on icons that are only in an old-style formation
    /// (isVer2Using true, EditUsed false).
    /// </summary>
    [SerializeField]
    Sprite usingSpriteInVer2;

    /// <summary>
    /// Running count of selected icons. Only SetSelectedNum and InitSelectedNum change it, and each
    /// change is pushed to limit.
    /// </summary>
    int selectedNum = 0;

    /// <summary>
    /// Separate ListLimit_V3 reference that only receives the selected-count string through
    /// SetSelected.
    /// </summary>
    [SerializeField]
    ListLimit_V3 limit;

    /// <summary>
    /// Numeric list-kind code set by each overload and read by showNoneNodes: 0 character, 1 ship,
    /// 2 unit, 3 OP, 4 item, 5 ace unit, 6 ace character, 7 core. The codes do not follow
    /// TitleKind's order.
    /// </summary>
    int iconKind;

    /// <summary>
    /// Unit list: builds one icon per UnitData, taking stats from the MSObject created from
    /// item_id, then shows the list with small cells and the unit storage counter.
    /// </summary>
    public void setScrollView(List<UnitData> datas)
    {
        List<ListIconData_V3> iconDatas = new List<ListIconData_V3>();
        foreach(UnitData data in datas)
        {
            ListIconData_V3 iconData = new ListIconData_V3();

            //アイコンの画像をセット
            string pass = GameResourcesRoot.TEXTURE_PATH+"tip/unit/mst_"+data.id+".png";
            // The texture path is built from the record id, for example id 1203 gives
            // tip/unit/mst_1203.png under TEXTURE_PATH.
            Texture texture = IResTextureManager.getTexture(pass);
            iconData.texture = texture;
            
            //ロック状態を登録
            if(data.lock_flag==0)
            {
                // Any non-zero lock_flag counts as locked; for example 2 gives Lock true.
                iconData.Lock = false;
            }
            else
            {
                iconData.Lock = true;
            }

            iconData.Status = data.status;

            // Linear scan of the unit master list. If several entries share the ID, the last one
            // wins. If none matches, the freshly constructed UnitInfo supplies SeriesNum.
            DataBaseUnit.UnitInfo unitInfo = new DataBaseUnit.UnitInfo();
            foreach(DataBaseUnit.UnitInfo info in DataBaseUnit.m_unitInfoList)
            {
                if(info.ID == data.id)
                {
                    unitInfo = info;
                }
            }

            // Stats are read through item_id (the owned instance), while the texture and the
            // master lookup use id.
            MSObject ms_obj = MSObject.createObject(data.item_id);

            //ID登録
            iconData.ID = data.id;

            //統計の数値登録
            iconData.Level = ms_obj.getLevel();
            iconData.WeaponAttack = ms_obj.getWeaponPower();
            iconData.Defense = ms_obj.getDefence();
            iconData.Avoid = ms_obj.getAbs();
            iconData.Reality = ms_obj.getRarity();
            iconData.Cost = ms_obj.getCost();
            iconData.NeedWake = ms_obj.getNeedWake();
            iconData.DisaposalPrice = ms_obj.getDisposalCapital();

            //フィルター検索用のシリーズ番号を登録
            iconData.IconUnitData = data;

            // kind picks the branch in isUsing, isUsingInVer2, sorting and blank-cell creation. It
            // and IconUnitData must be set before the two formation checks below, which read
            // IconUnitData.item_id.
            iconData.kind = ListIconData_V3.Kind.Unit;
            iconData.SeriesNum = unitInfo.Series;

            //編成中！のパネルを初期化
            iconData.EditUsed = isUsing(iconData);
            iconData.isVer2Using = isUsingInVer2(iconData);
            iconData.IsBlank = false;

            iconDatas.Add(iconData);
        }

        //セルサイズの変更
        content.GetComponent<GridLayoutGroup>().cellSize = new Vector2(SmallIconCellWidth,SmallIconCellHeight);

        // Both numbers are zero-padded to at least three digits: 12 owned of 150 storage gives
        // "012 / 150".
        limiteText.text = string.Format("{0:000} / {1:000}",GlobalDatas.m_userdata.m_units.Count,GlobalDatas.m_userdata.m_unit_storage);

        string needMSnum = string.Format("{0:000}",GlobalDatas.m_userdata.m_units.Count);
        string limitMSnum = string.Format("{0:000}",GlobalDatas.m_userdata.m_unit_storage);
        listLimit.Set(needMSnum,limitMSnum);

        // Code 2 makes showNoneNodes pad the grid up to m_unit_storage.
        iconKind = 2;

        init(iconDatas);
    }

    /// <summary>
    /// Ace unit list: like the unit overload, but counts come from GlobalDatas_V3, no disposal
    /// price is set, and the AceMSObject itself is stored instead of the save record.
    /// </summary>
    public void setScrollView(List<AceUnitData> datas)
    {
        List<ListIconData_V3> iconDatas = new List<ListIconData_V3>();
        foreach(AceUnitData data in datas)
        {
            ListIconData_V3 iconData = new ListIconData_V3();
            
            //アイコンの画像をセット
            string pass = GameResourcesRoot.TEXTURE_PATH+"tip/unit/mst_"+data.id+".png";
            Texture texture = IResTextureManager.getTexture(pass);
            iconData.texture = texture;
            
            //ロック状態を登録
            if(data.lock_flag==0)
            {
                iconData.Lock = false;
            }
            else
            {
                iconData.Lock = true;
            }

            iconData.Status = data.status;

            DataBaseAceUnit.AceUnitInfo aceUnitInfo = new DataBaseAceUnit.AceUnitInfo();
            foreach(DataBaseAceUnit.AceUnitInfo info in DataBaseAceUnit.m_aceUnitInfoList)
            {
                if(info.ID == data.id)
                {
                    aceUnitInfo = info;
                }
            }

            AceMSObject ms_obj = AceMSObject.createObject(data.item_id);

            //ID登録
            iconData.ID = (int)data.id;

            //統計の数値登録
            iconData.Level = ms_obj.getLevel();
            iconData.WeaponAttack = ms_obj.getWeaponPower();
            iconData.Defense = ms_obj.getDefence();
            iconData.Avoid = ms_obj.getAbs();
            iconData.Reality = ms_obj.getRarity();
            iconData.Cost = ms_obj.getCost();
            iconData.NeedWake = ms_obj.getNeedWake();

            //フィルター検索用のシリーズ番号を登録
            iconData.IconAceUnitObject = ms_obj;

            // isUsing reads IconAceUnitObject.getSaveData().item_id for this kind. isUsingInVer2
            // has no AceUnit branch, so isVer2Using stays false.
            iconData.kind = ListIconData_V3.Kind.AceUnit;
            iconData.SeriesNum = aceUnitInfo.Series;

            //編成中！のパネルを初期化
            iconData.EditUsed = isUsing(iconData);
            iconData.isVer2Using = isUsingInVer2(iconData);
            iconData.IsBlank = false;

            iconDatas.Add(iconData);
        }

        //セルサイズの変更
        content.GetComponent<GridLayoutGroup>().cellSize = new Vector2(SmallIconCellWidth,SmallIconCellHeight);

        // Owned count and storage both come from the V3 user data, formatted the same way as the
        // other lists.
        limiteText.text = string.Format("{0:000} / {1:000}",GlobalDatas_V3.m_userdata.m_aceUnits.Count,GlobalDatas_V3.m_userdata.m_aceUnit_storage);

        string needMSnum = string.Format("{0:000}",GlobalDatas_V3.m_userdata.m_aceUnits.Count);
        string limitMSnum = string.Format("{0:000}",GlobalDatas_V3.m_userdata.m_aceUnit_storage);
        listLimit.Set(needMSnum,limitMSnum);
        
        // Code 5 makes showNoneNodes pad up to m_aceUnit_storage.
        iconKind = 5;

        init(iconDatas);
    }

    /// <summary>
    /// Character list: uses the chara texture folder, marks operators from local save data, and
    /// sums the three range powers into one attack value.
    /// </summary>
    public void setScrollView(List<CharData> datas)
    {
        List<ListIconData_V3> iconDatas = new List<ListIconData_V3>();

        foreach(CharData data in datas)
        {
            ListIconData_V3 iconData = new ListIconData_V3();

            //アイコンの画像をセット
            string pass = GameResourcesRoot.TEXTURE_PATH+"tip/chara/ct_"+data.id+".png";
            Texture texture = IResTextureManager.getTexture(pass);
            iconData.texture = texture;
            
            //ロック状態を登録
            if(data.lock_flag==0)
            {
                iconData.Lock = false;
            }
            else
            {
                iconData.Lock = true;
            }

            //オペレーター登録
            iconData.Operator = LocalSaveData.isOpratorCheck(data.item_id) ? true : false;

            iconData.Status = data.status;

            DataBaseChara.CharaInfo charaInfo = new DataBaseChara.CharaInfo();
            foreach(DataBaseChara.CharaInfo _charaInfo in DataBaseChara.m_charaInfoList)
            {
                if(_charaInfo.ID == data.id)
                {
                    charaInfo = _charaInfo;
                }
            }

            // The CharaObject created from item_id supplies every stat below.
            CharaObject chara_obj = CharaObject.createObject(data.item_id);

            //ID登録
            iconData.ID = data.id;

            //統計の数値登録
            iconData.Level = chara_obj.getLevel();
            // Attack is the sum of close, middle and far power; for example 30 + 20 + 10 gives 60.
            iconData.WeaponAttack = chara_obj.getPower_Close() + chara_obj.getPower_Middle() + chara_obj.getPower_Far();
            iconData.Defense = chara_obj.getDefence();
            iconData.Avoid = chara_obj.getAbs();
            iconData.Reality = chara_obj.getRarity();
            iconData.Cost = chara_obj.getCost();
            // Characters fill Wake from getArousal rather than NeedWake.
            iconData.Wake = chara_obj.getArousal();
            iconData.DisaposalPrice = chara_obj.getDisposalCapital();

            //フィルター検索用のシリーズ番号を登録
            iconData.IconCaraData = data;

            iconData.kind = ListIconData_V3.Kind.Character;
            iconData.SeriesNum = charaInfo.Series;

            //編成中！のパネルを初期化
            iconData.EditUsed = isUsing(iconData);
            iconData.isVer2Using = isUsingInVer2(iconData);
            iconData.IsBlank = false;

            iconDatas.Add(iconData);
        }

        //セルサイズの変更
        content.GetComponent<GridLayoutGroup>().cellSize = new Vector2(SmallIconCellWidth,SmallIconCellHeight);

        limiteText.text = string.Format("{0:000} / {1:000}",GlobalDatas.m_userdata.m_chars.Count,GlobalDatas.m_userdata.m_char_storage);

        string needMSnum = string.Format("{0:000}",GlobalDatas.m_userdata.m_chars.Count);
        string limitMSnum = string.Format("{0:000}",GlobalDatas.m_userdata.m_char_storage);
        listLimit.Set(needMSnum,limitMSnum);
        
        // Code 0 makes showNoneNodes pad up to m_char_storage.
        iconKind = 0;

        init(iconDatas);
    }

    /// <summary>
    /// Ace character list: same flow as characters, but with V3 counts, no rarity and no disposal
    /// price, and the AceCharaObject is stored for the formation check.
    /// </summary>
    public void setScrollView(List<AceCharData> datas)
    {
        List<ListIconData_V3> iconDatas = new List<ListIconData_V3>();
        foreach(AceCharData data in datas)
        {
            ListIconData_V3 iconData = new ListIconData_V3();

            //アイコンの画像をセット
            string pass = GameResourcesRoot.TEXTURE_PATH+"tip/chara/ct_"+data.id+".png";
            Texture texture = IResTextureManager.getTexture(pass);
            iconData.texture = texture;
            
            //ロック状態を登録
            if(data.lock_flag==0)
            {
                iconData.Lock = false;
            }
            else
            {
                iconData.Lock = true;
            }

            //オペレーター登録
            iconData.Operator = LocalSaveData.isOpratorCheck(data.item_id) ? true : false;

            iconData.Status = data.status;

            DataBaseAceChara.AceCharaInfo aceCharaInfo = new DataBaseAceChara.AceCharaInfo();
            foreach(DataBaseAceChara.AceCharaInfo _charaInfo in DataBaseAceChara.m_aceCharaInfoList)
            {
                if(_charaInfo.ID == data.id)
                {
                    aceCharaInfo = _charaInfo;
                }
            }

            AceCharaObject aceChara_obj = AceCharaObject.createObject(data.item_id);

            //ID登録
            iconData.ID = (int)data.id;

            //統計の数値登録
            iconData.Level = aceChara_obj.getLevel();
            // Attack is again the sum of short, middle and long power.
            iconData.WeaponAttack = aceChara_obj.getShortPower() + aceChara_obj.getMiddlePower() + aceChara_obj.getLongPower();
            iconData.Defense = aceChara_obj.getDefence();
            iconData.Avoid = aceChara_obj.getAbs();
            iconData.Cost = aceChara_obj.getCost();
            // Wake comes from the wake rank here.
            iconData.Wake = aceChara_obj.getWakeRank();

            //フィルター検索用のシリーズ番号を登録
            iconData.IconAceCaraObject = aceChara_obj;

            iconData.kind = ListIconData_V3.Kind.AceCharacter;
            iconData.SeriesNum = aceCharaInfo.Series;

            //編成中！のパネルを初期化
            iconData.EditUsed = isUsing(iconData);
            // isUsingInVer2 has no AceCharacter branch, so this is always false for this kind.
            iconData.isVer2Using = isUsingInVer2(iconData);
            iconData.IsBlank = false;

            iconDatas.Add(iconData);
        }

        //セルサイズの変更
        content.GetComponent<GridLayoutGroup>().cellSize = new Vector2(SmallIconCellWidth,SmallIconCellHeight);

        limiteText.text = string.Format("{0:000} / {1:000}",GlobalDatas_V3.m_userdata.m_aceChars.Count,GlobalDatas_V3.m_userdata.m_aceChar_storage);

        string needMSnum = string.Format("{0:000}",GlobalDatas_V3.m_userdata.m_aceChars.Count);
        string limitMSnum = string.Format("{0:000}",GlobalDatas_V3.m_userdata.m_aceChar_storage);
        listLimit.Set(needMSnum,limitMSnum);
        
        // Code 6 makes showNoneNodes pad up to m_aceChar_storage.
        iconKind = 6;

        init(iconDatas);
    }

    /// <summary>
    /// Ship list: uses the ship texture folder and stats from WSObject, and is the only list that
    /// switches the grid to the wider BigIcon cells.
    /// </summary>
    public void setScrollView(List<ShipData> datas)
    {
        List<ListIconData_V3> iconDatas = new List<ListIconData_V3>();
        foreach(ShipData data in datas)
        {
            ListIconData_V3 iconData = new ListIconData_V3();
            
            //アイコンの画像をセット
            string pass = GameResourcesRoot.TEXTURE_PATH+"tip/ship/wst_"+data.id+".png";
            Texture texture = IResTextureManager.getTexture(pass);
            iconData.texture = texture;

            iconData.Level = data.level;
            
            //ロック状態を登録
            if(data.lock_flag==0)
            {
                iconData.Lock = false;
            }
            else
            {
                iconData.Lock = true;
            }

            iconData.Status = data.status;

            DataBaseWarShip.WarShipInfo shipinfo = new DataBaseWarShip.WarShipInfo();
            foreach(DataBaseWarShip.WarShipInfo info in DataBaseWarShip.m_warshipInfoList)
            {
                if(info.ID == data.id)
                {
                    shipinfo = info;
                }
            }

            WSObject ws_obj = WSObject.createObject(data.item_id);

            //ID登録
            iconData.ID = data.id;

            //統計の数値登録
            iconData.Level = ws_obj.getLevel();
            iconData.WeaponAttack = ws_obj.getWeaponPower();
            iconData.Defense = ws_obj.getDefence();
            iconData.Avoid = ws_obj.getAbs();
            iconData.Reality = ws_obj.getRarity();
            iconData.Cost = ws_obj.getCost();
            iconData.DisaposalPrice = ws_obj.getDisposalCapital();

            // IconShipData is what isUsing and isUsingInVer2 read item_id from.
            iconData.kind = ListIconData_V3.Kind.Ship;
            iconData.IconShipData = data;
            iconData.SeriesNum = shipinfo.Series;

            //編成中！のパネルを初期化
            iconData.EditUsed = isUsing(iconData);
            iconData.isVer2Using = isUsingInVer2(iconData);
            iconData.IsBlank = false;

            iconDatas.Add(iconData);
        }

        //セルサイズの変更
        content.GetComponent<GridLayoutGroup>().cellSize = new Vector2(BigIconCellWidth,BigIconCellHeight);

        limiteText.text = string.Format("{0:000} / {1:000}",GlobalDatas.m_userdata.m_ships.Count,GlobalDatas.m_userdata.m_ship_storage);


        string needMSnum = string.Format("{0:000}",GlobalDatas.m_userdata.m_ships.Count);
        string limitMSnum = string.Format("{0:000}",GlobalDatas.m_userdata.m_ship_storage);
        listLimit.Set(needMSnum,limitMSnum);
        
        // Code 1 makes showNoneNodes pad up to m_ship_storage.
        iconKind = 1;

        init(iconDatas);
    }
    
    /// <summary>
    /// Option-part list: level is fixed at 0 and the icon is never locked. The name and description
    /// come from the OP master list, and only a disposal price is taken from the OpObject; no
    /// series number is set.
    /// </summary>
    public void setScrollView(List<OpData> datas)
    {
        List<ListIconData_V3> iconDatas = new List<ListIconData_V3>();
        
        foreach(OpData data in datas)
        {
            ListIconData_V3 iconData = new ListIconData_V3();

            //アイコンの画像をセット
            string pass = GameResourcesRoot.TEXTURE_PATH+"tip/op/op_"+data.id+".png";
            Texture texture = IResTextureManager.getTexture(pass);
            iconData.texture = texture;

            //OPは必ずレベル0として表示する
            iconData.Level = 0;

            //ロック状態を登録
            iconData.Lock = false;

            iconData.Status = data.status;

            DataBaseOptionParts.OptionPartsInfo opInfo = new DataBaseOptionParts.OptionPartsInfo();
            foreach(DataBaseOptionParts.OptionPartsInfo info in DataBaseOptionParts.m_opInfoList)
            {
                // The master lookup compares the numeric master ID as text against item_id, not
                // id; for example ID 45 matches item_id "45".
                if(info.ID.ToString() == data.item_id)
                {
                    opInfo = info;
                }
            }

            //ID登録
            iconData.ID = data.id;

            //アイテムID登録
            iconData.ItemID = data.item_id;

            //一覧に表示するアイコンの画像を登録
            iconData.texture = texture;

            // If no master entry matched, these come from the default-constructed info.
            iconData.OpTitle = opInfo.Name;
            iconData.OpInformation = opInfo.Description;

            OpObject op_obj = OpObject.createObject(data.item_id);

            iconData.DisaposalPrice = op_obj.getDisposal();

            iconData.kind = ListIconData_V3.Kind.OP;
            // iconOpData supplies item_id to both formation checks.
            iconData.iconOpData = data;

            //編成中！のパネルを初期化
            iconData.EditUsed = isUsing(iconData);
            iconData.isVer2Using = isUsingInVer2(iconData);
            iconData.IsBlank = false;

            iconDatas.Add(iconData);
        }

        //セルサイズの変更
        content.GetComponent<GridLayoutGroup>().cellSize = new Vector2(SmallIconCellWidth,SmallIconCellHeight);

        limiteText.text = string.Format("{0:000} / {1:000}",GlobalDatas.m_userdata.m_ops.Count,GlobalDatas.m_userdata.m_op_storage);

        string needMSnum = string.Format("{0:000}",GlobalDatas.m_userdata.m_ops.Count);
        string limitMSnum = string.Format("{0:000}",GlobalDatas.m_userdata.m_op_storage);
        listLimit.Set(needMSnum,limitMSnum);
        
        // Code 3 makes showNoneNodes pad up to m_op_storage.
        iconKind = 3;

        init(iconDatas);
    }

    /// <summary>
    /// Item list: skips records with a count of 0, fills name, description and price from the item
    /// master, and totals the item counts for the counter.
    /// </summary>
    public void setScrollView(List<ItemData> datas)
    {
        List<ListIconData_V3> iconDatas = new List<ListIconData_V3>();
        int allItemnum = 0;
        foreach(ItemData data in datas)
        {
            ListIconData_V3 iconData = new ListIconData_V3();

            // Zero-count records get no icon, but they still count toward datas.Count in the
            // capacity below.
            if(data.m_num == 0){continue;}
            //アイコンの画像をセット
            string pass = GameResourcesRoot.TEXTURE_PATH+"tip/item/it_"+data.id+".png";
            Texture texture = IResTextureManager.getTexture(pass);
            iconData.texture = texture;

            //IDとデータベースから複数の数値を登録
            iconData.Level = 0;
            iconData.Lock = false;
            iconData.Status = 1;
            iconData.ID = data.id;

            DataBaseItem.ItemInfo info = new DataBaseItem.ItemInfo();
            foreach(DataBaseItem.ItemInfo _info in DataBaseItem.m_itemInfoList)
            {
                if(_info.ID == data.id)
                {
                    info = _info;
                }
            }
            iconData.ItemTitle = info.Name;
            iconData.ItemInformation = info.Description;
            iconData.DisaposalPrice = info.DisaposalPrice;
            //一覧に表示するアイコンの画像を登録
            iconData.texture = texture;

            iconData.ItemCount = data.m_num;
            iconData.kind = ListIconData_V3.Kind.Item;
            iconData.IsBlank = false;

            // Only counts of displayed records are summed.
            allItemnum += data.m_num;

            iconDatas.Add(iconData);
        }
        
        limiteText.text = datas.Count.ToString();

        // Capacity is 999 per record. For example, records with counts 40, 80 and 0 give "00120 /
        // 02997": the 0 record is skipped but still adds 999.
        limiteText.text = string.Format("{0:00000} / {1:00000}",allItemnum,datas.Count*999);

        string needitemnum = string.Format("{0:00000}",allItemnum);
        string limititemnum = string.Format("{0:00000}",datas.Count*999);
        listLimit.Set(needitemnum,limititemnum);

        //セルサイズの変更
        content.GetComponent<GridLayoutGroup>().cellSize = new Vector2(SmallIconCellWidth,SmallIconCellHeight);
        
        // Code 4 makes showNoneNodes pad up to m_items.Count instead of a storage value.
        iconKind = 4;

        init(iconDatas);
    }

    /// <summary>
    /// Core list: same shape as the item list, but with a string id, a master lookup through
    /// searchIDInfo, kind Core, and a per-record cap of 99999.
    /// </summary>
    public void setScrollView(List<V3ItemData> datas)
    {
        List<ListIconData_V3> iconDatas = new List<ListIconData_V3>();
        int allItemnum = 0;
        foreach(V3ItemData data in datas)
        {
            ListIconData_V3 iconData = new ListIconData_V3();

            if(data.m_num == 0)
            {
                continue;
            }
            //アイコンの画像をセット
            string pass = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + data.id + ".png";
            Texture texture = IResTextureManager.getTexture(pass);
            iconData.texture = texture;

            //IDとデータベースから複数の数値を登録
            iconData.Level = 0;
            iconData.Lock = false;
            iconData.Status = 1;
            iconData.EditUsed = false;
            // long.Parse throws a FormatException on a non-numeric id and an OverflowException if
            // it is out of range, which aborts the whole list.
            iconData.ID = long.Parse(data.id);
            iconData.ItemID = data.item_id;

            DataBaseV3Item.V3ItemInfo info = DataBaseV3Item.searchIDInfo(data.id);
            iconData.ItemTitle = info.Name;
            iconData.ItemInformation = info.Description;
            iconData.DisaposalPrice = info.DisaposalPrice;
            iconData.ItemCount = data.m_num;
            iconData.kind = ListIconData_V3.Kind.Core;
            iconData.IsBlank = false;
            
            // Each record adds at most 99999 to the total; a count of 120000 adds 99999.
            if( data.m_num > 99999)
            {
               allItemnum += 99999;
            }
            else
            {
                allItemnum += data.m_num;
            }
            iconDatas.Add(iconData);
        }
        
        limiteText.text = datas.Count.ToString();

        // The 00000 format pads but never truncates: two records give a capacity of 199998, shown
        // as six digits.
        limiteText.text = string.Format("{0:00000} / {1:00000}",allItemnum,datas.Count*99999);

        string needitemnum = string.Format("{0:00000}",allItemnum);
        string limititemnum = string.Format("{0:00000}",datas.Count*99999);
        listLimit.Set(needitemnum,limititemnum);
        
        //セルサイズの変更
        content.GetComponent<GridLayoutGroup>().cellSize = new Vector2(SmallIconCellWidth,SmallIconCellHeight);
        
        // No showNoneNodes branch matches code 7, so the core list gets no blank cells.
        iconKind = 7;

        init(iconDatas);
    }

    /// <summary>
    /// Rebuilds the grid from prepared icon data. Callers can use it directly, but showNoneNodes
    /// still relies on the iconKind left by the last setScrollView call.
    /// </summary>
    public void init(List<ListIconData_V3> iconDatas)
    {
        //今あるオブジェクトを消そう
        foreach(Transform item in content)
        {
            // Every existing child of content is destroyed, including the blank cells from the
            // previous build.
            GameObject.Destroy(item.gameObject);
        }

        // An empty list skips sorting and the sort title, and only blank cells are spawned.
        if(iconDatas.Count >0)
        {
            //編成中かどうかをチェックして表示用のデータを分ける
            //ここでデータにデータを登録
            List<ListIconData_V3> usingData = getUsingData(iconDatas);
            // Formation-used icons are sorted and spawned first, so they always sit before unused
            // ones in the grid.
            if(usingData.Count >0)
            {
                //ここで選択ソートの処理
                //IconDatasの中を並び変える処理
                List<ListIconData_V3> showData = getSortShowDatas(usingData);

                //編成中のデータを表示
                showNodes(showData);
            }

            // Unused icons are sorted separately and appended after the used group.
            List<ListIconData_V3> unusingData = getUnusingData(iconDatas);
            if(unusingData.Count >0)
            {
                //ここで選択ソートの処理
                //IconDatasの中を並び変える処理
                List<ListIconData_V3> showData = getSortShowDatas(unusingData);

                //編成中でないデータを表示
                showNodes(showData);
            }

            // The sort header follows the first entry's kind, since each overload produces a
            // single kind. Blank cells are then counted from the full list length; for example 100
            // storage with 37 records gives 63 blanks.
            setSortTitleFormSaveData(iconDatas[0].kind);

            //何も情報がないやつを埋める
            showNoneNodes(iconDatas.Count);
        }
        else
        {
            //何も情報がないやつを埋める
            showNoneNodes(0);
        }

        //位置を初期化
        content.localPosition = new Vector3(content.localPosition.x,0f,0f);

        // With filter 0 every icon stays visible and the method ends here.
        if(setiesFilter.m_FilterNumber==0){return;}

        // GetComponentsInChildren without includeInactive skips already inactive icons.
        ListIcon_V3[] listicons = content.GetComponentsInChildren<ListIcon_V3>();
        foreach(ListIcon_V3 icon in listicons)
        {
            // With a filter active, icons with series 0 are always hidden.
            if(icon.data.SeriesNum == 0)
            {
                icon.gameObject.SetActive(false);
            }
            else
            {
                // Only icons whose series equals the filter number stay active.
                icon.gameObject.SetActive(icon.data.SeriesNum == setiesFilter.m_FilterNumber ? true:false);
            }
        }
    }

    /// <summary>
    /// Spawns one prefab per entry in list order under content. It assigns the data before calling
    /// UpdateIcon, because UpdateIcon reads that data.
    /// </summary>
    private void showNodes(List<ListIconData_V3> iconDatas)
    {
        foreach(ListIconData_V3 iconData in iconDatas)
        {
            //スクロールビューの子としてアイコンのオブジェクトを作る
            GameObject prefab = Instantiate(listIconObj);
            // SetParent keeps the world position by default, so the local position and scale are
            // reset right after.
            prefab.transform.SetParent(content);

            //localScaleを1,1,1にすると変な方向に向いてしまうことがあるみたいだ...
            prefab.transform.localPosition = new Vector3(0f,0f,0f);
            prefab.transform.localScale = new Vector3(1f,1f,1f);
            prefab.gameObject.name = "ListIcon";

            // This child path must exist in the prefab, because the ver2 branch calls GetComponent
            // on the result.
            Transform usingPanel = prefab.transform.FindChild("MutualPanel/UsingPanel/Using");

            //バージョン変更によるアイコンに対してのみ変更
            if(iconData.isVer2Using && !iconData.EditUsed)
            {
                // The old-formation badge applies only when the icon is not also in a V3
                // formation.
                usingPanel.GetComponent<Image>().sprite = usingSpriteInVer2;
            }

            //アイコンのデータをセット
            prefab.GetComponent<ListIcon_V3>().data = iconData;

            //データを元にしたパラメータをUIに反映させる
            prefab.GetComponent<ListIcon_V3>().UpdateIcon();
        }
    }

    /// <summary>
    /// Pads the grid with placeholder icons whose count is the capacity for iconKind minus
    /// showNodeCount.
    /// </summary>
    private void showNoneNodes(int showNodeCount)
    {
        // This stays 0 when iconKind matches no branch, as with code 7, so no blanks are added.
        int noneIconCount = 0;
        
        // A single data object marked IsBlank is shared by every placeholder created below.
        ListIconData_V3 iconData = new ListIconData_V3();
        iconData.IsBlank = true;

        if(iconKind == 2)
        {
            // For example, 150 unit storage and 12 records gives 138 blanks.
            noneIconCount = GlobalDatas.m_userdata.m_unit_storage - showNodeCount;
            iconData.kind = ListIconData_V3.Kind.Unit;
        }

        if(iconKind == 5)
        {
            noneIconCount = GlobalDatas_V3.m_userdata.m_aceUnit_storage - showNodeCount;
            iconData.kind = ListIconData_V3.Kind.AceUnit;
        }

        if(iconKind == 0)
        {
            noneIconCount = GlobalDatas.m_userdata.m_char_storage - showNodeCount;
            iconData.kind = ListIconData_V3.Kind.Character;
        }

        if(iconKind == 6)
        {
            noneIconCount = GlobalDatas_V3.m_userdata.m_aceChar_storage - showNodeCount;
            iconData.kind = ListIconData_V3.Kind.AceCharacter;
        }

        if(iconKind == 1)
        {
            noneIconCount = GlobalDatas.m_userdata.m_ship_storage - showNodeCount;
            iconData.kind = ListIconData_V3.Kind.Ship;
        }

        if(iconKind == 3)
        {
            noneIconCount = GlobalDatas.m_userdata.m_op_storage - showNodeCount;
            iconData.kind = ListIconData_V3.Kind.OP;
        }

        if(iconKind == 4)
        {
            // For items the limit is the number of item records, not a storage value.
            noneIconCount = GlobalDatas.m_userdata.m_items.Count - showNodeCount;
            iconData.kind = ListIconData_V3.Kind.Item;
        }
        // If there are more records than capacity, the count is negative and the loop does not
        // run.
        for(int i=0;i<noneIconCount;i++)
        {
            //スクロールビューの子としてアイコンのオブジェクトを作る
            GameObject prefab = Instantiate(listIconObj);
            prefab.transform.SetParent(content);

            //localScaleを1,1,1にすると変な方向に向いてしまうことがあるみたいだ...
            prefab.transform.localPosition = new Vector3(0f,0f,0f);
            prefab.transform.localScale = new Vector3(1f,1f,1f);
            // Placeholders call SetIconToNone instead of UpdateIcon and get their own object name.
            prefab.gameObject.name = "ListNoneIcon";

            //アイコンのデータをセット

            prefab.GetComponent<ListIcon_V3>().data = iconData;

            //データを元にしたパラメータをUIに反映させる
            prefab.GetComponent<ListIcon_V3>().SetIconToNone();
        }
    }

    //IconDataからleavedなどを元に編成中のデータのみを表示するListにして出力
    private List<ListIconData_V3> getUsingData(List<ListIconData_V3> iconDatas)
    {
        List<ListIconData_V3> usingDatas = new List<ListIconData_V3>();

        // An entry counts as in use if either the V3 check or the old-formation check flagged it.
        foreach(ListIconData_V3 data in iconDatas)
        {
            if(data.EditUsed || data.isVer2Using)
            {
                usingDatas.Add(data);
            }
        }

        return usingDatas;
    }

    //IconDataからleavedなどを元に編成中ではないデータのみを表示
    private List<ListIconData_V3> getUnusingData(List<ListIconData_V3> iconDatas)
    {
        List<ListIconData_V3> unusingDatas = new List<ListIconData_V3>();

        foreach (ListIconData_V3 data in iconDatas)
        {
            // This is the exact complement of getUsingData, so every entry lands in one of the two
            // groups.
            if(!data.EditUsed && !data.isVer2Using)
            {
                unusingDatas.Add(data);
            }
        }

        return unusingDatas;
    }

    /// <summary>
    /// Sorts with the saved sort kind and direction for the list's kind through
    /// ListContent_V3.getSortData. The list must be non-empty, since the kind is read from element
    /// 0; init only calls it with non-empty lists.
    /// </summary>
    private List<ListIconData_V3> getSortShowDatas(List<ListIconData_V3> iconDatas)
    {
        List<ListIconData_V3> returnData = new List<ListIconData_V3>();

        ListIconData_V3.Kind kind = iconDatas[0].kind;

        if(kind == ListIconData_V3.Kind.Unit)
        {
            returnData = ListContent_V3.getSortData(iconDatas,ListSortSaveData_V3.MSSortData.kind,ListSortSaveData_V3.MSSortData.Ascending);
        }

        if(kind == ListIconData_V3.Kind.AceUnit)
        {
            returnData = ListContent_V3.getSortData(iconDatas,ListSortSaveData_V3.AceMSSortData.kind,ListSortSaveData_V3.AceMSSortData.Ascending);
        }

        if(kind == ListIconData_V3.Kind.Character)
        {
            returnData = ListContent_V3.getSortData(iconDatas,ListSortSaveData_V3.CharacterSortData.kind,ListSortSaveData_V3.CharacterSortData.Ascending);
        }

        if(kind == ListIconData_V3.Kind.AceCharacter)
        {
            returnData = ListContent_V3.getSortData(iconDatas,ListSortSaveData_V3.AceCharacterSortData.kind,ListSortSaveData_V3.AceCharacterSortData.Ascending);
        }

        if(kind == ListIconData_V3.Kind.Ship)
        {
            returnData = ListContent_V3.getSortData(iconDatas,ListSortSaveData_V3.ShipSortData.kind,ListSortSaveData_V3.ShipSortData.Ascending);
        }
        if(kind == ListIconData_V3.Kind.OP)
        {
            returnData = ListContent_V3.getSortData(iconDatas,ListSortSaveData_V3.OpSortData.kind,ListSortSaveData_V3.OpSortData.Ascending);
        }
        if(kind == ListIconData_V3.Kind.Item)
        {
            returnData = ListContent_V3.getSortData(iconDatas,ListSortSaveData_V3.ItemSortData.kind,ListSortSaveData_V3.ItemSortData.Ascending);
        }
        if(kind == ListIconData_V3.Kind.Core)
        {
            returnData = ListContent_V3.getSortData(iconDatas,ListSortSaveData_V3.CoreSortData.kind,ListSortSaveData_V3.CoreSortData.Ascending);
        }

        // If no branch matches the kind, an empty list is returned and showNodes spawns nothing
        // for that group.
        return returnData;
    }

    /// <summary>
    /// Updates the sort header from the same saved settings used for sorting.
    /// </summary>
    private void setSortTitleFormSaveData(ListIconData_V3.Kind kind)
    {
        if(kind == ListIconData_V3.Kind.Unit)
        {
            setSortTitle(ListSortSaveData_V3.MSSortData.kind,ListSortSaveData_V3.MSSortData.Ascending);
        }

        if(kind == ListIconData_V3.Kind.AceUnit)
        {
            setSortTitle(ListSortSaveData_V3.AceMSSortData.kind,ListSortSaveData_V3.AceMSSortData.Ascending);
        }

        if(kind == ListIconData_V3.Kind.Character)
        {
            setSortTitle(ListSortSaveData_V3.CharacterSortData.kind,ListSortSaveData_V3.CharacterSortData.Ascending);
        }

        if(kind == ListIconData_V3.Kind.AceCharacter)
        {
            setSortTitle(ListSortSaveData_V3.AceCharacterSortData.kind,ListSortSaveData_V3.AceCharacterSortData.Ascending);
        }

        if(kind == ListIconData_V3.Kind.Ship)
        {
            setSortTitle(ListSortSaveData_V3.ShipSortData.kind,ListSortSaveData_V3.ShipSortData.Ascending);
        }

        if(kind == ListIconData_V3.Kind.OP)
        {
            // A saved kind of 0 becomes 8 and is written back to the shared save data. init sorts
            // before calling this, so the first build sorts with 0 and later builds use 8.
            if(ListSortSaveData_V3.OpSortData.kind==0){ListSortSaveData_V3.OpSortData.kind=8;}
            setSortTitle(ListSortSaveData_V3.OpSortData.kind,ListSortSaveData_V3.OpSortData.Ascending);
        }

        if(kind == ListIconData_V3.Kind.Item)
        {
            // Same 0-to-8 replacement for items.
            if(ListSortSaveData_V3.ItemSortData.kind==0){ListSortSaveData_V3.ItemSortData.kind=8;}
            setSortTitle(ListSortSaveData_V3.ItemSortData.kind,ListSortSaveData_V3.ItemSortData.Ascending);
        }

        if(kind == ListIconData_V3.Kind.Core)
        {
            // Same 0-to-8 replacement for cores.
            if(ListSortSaveData_V3.CoreSortData.kind==0){ListSortSaveData_V3.CoreSortData.kind=8;}
            setSortTitle(ListSortSaveData_V3.CoreSortData.kind,ListSortSaveData_V3.CoreSortData.Ascending);
        }
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////////////
    //ここから編成中かどうか判別するためのコード
    /////////////////////////////////////////////////////////////////////////////////////////////////////////////

    private bool isUsing(ListIconData_V3 data)
    {
        // Units are checked against the V3 unit formation list by item_id.
        if(data.kind == ListIconData_V3.Kind.Unit)
        {
            List<string> forceDatas = GlobalDatas_V3.m_userdata.forceSearchUnit();
            if(forceDatas.Contains(data.IconUnitData.item_id))
            {
                return true;
            }
        }

        // Ace units use the same unit formation list, but read item_id through the object's save
        // data.
        if(data.kind == ListIconData_V3.Kind.AceUnit)
        {
            List<string> forceDatas = GlobalDatas_V3.m_userdata.forceSearchUnit();
            if(forceDatas.Contains(data.IconAceUnitObject.getSaveData().item_id))
            {
                return true;
            }
        }

        // Characters and ace characters are checked against the character formation list.
        if(data.kind == ListIconData_V3.Kind.Character)
        {
            List<string> forceDatas = GlobalDatas_V3.m_userdata.forceSearchChar();
            if(forceDatas.Contains(data.IconCaraData.item_id))
            {
                return true;
            }
        }

        if(data.kind == ListIconData_V3.Kind.AceCharacter)
        {
            List<string> forceDatas = GlobalDatas_V3.m_userdata.forceSearchChar();
            if(forceDatas.Contains(data.IconAceCaraObject.getSaveData().item_id))
            {
                return true;
            }
        }

        // Ships are looked up in the unit formation list, not a separate ship list.
        if(data.kind == ListIconData_V3.Kind.Ship)
        {
            List<string> forceDatas = GlobalDatas_V3.m_userdata.forceSearchUnit();
            if(forceDatas.Contains(data.IconShipData.item_id))
            {
                return true;
            }
        }

        // Option parts use the option formation list. Items and cores reach the final return
        // false.
        if(data.kind == ListIconData_V3.Kind.OP)
        {
            List<string> forceDatas = GlobalDatas_V3.m_userdata.forceSearchOption();
            if(forceDatas.Contains(data.iconOpData.item_id))
            {
                return true;
            }
        }

        return false;
    }

    private bool isUsingInVer2(ListIconData_V3 data)
    {
        // Asks the older GlobalDatas user data whether the item_id is in a formation. Only units,
        // characters, ships and OPs are checked here.
        if(data.kind == ListIconData_V3.Kind.Unit)
        {
            List<string> forceDatas = GlobalDatas_V3.m_userdata.forceSearchUnit();
            if(GlobalDatas.m_userdata.isCheckForce_item_id(data.IconUnitData.item_id))
            {
                return true;
            }
        }

        if(data.kind == ListIconData_V3.Kind.Character)
        {
            List<string> forceDatas = GlobalDatas_V3.m_userdata.forceSearchChar();
            if(GlobalDatas.m_userdata.isCheckForce_item_id(data.IconCaraData.item_id))
            {
                return true;
            }
        }


        if(data.kind == ListIconData_V3.Kind.Ship)
        {
            List<string> forceDatas = GlobalDatas_V3.m_userdata.forceSearchUnit();
            if(GlobalDatas.m_userdata.isCheckForce_item_id(data.IconShipData.item_id))
            {
                return true;
            }
        }

        if(data.kind == ListIconData_V3.Kind.OP)
        {
            List<string> forceDatas = GlobalDatas_V3.m_userdata.forceSearchOption();
            if(GlobalDatas.m_userdata.isCheckForce_item_id(data.iconOpData.item_id))
            {
                return true;
            }
        }

        // Ace units, ace characters, items and cores always end here.
        return false;
    }

    /// <summary>
    /// Ordinal values 0-7 index the title array, so reordering these members changes which header
    /// SetTitle shows.
    /// </summary>
    public enum TitleKind
    {
        AceUnit,
        AceChara,
        Unit,
        Character,
        Ship,
        OP,
        Item,
        Core
    }

    /// <summary>
    /// Activates the header whose index equals the enum value and deactivates all the others; for
    /// example Ship (4) shows title[4].
    /// </summary>
    public void SetTitle(TitleKind kind)
    {
        for(int i=0;i<this.title.Length;i++)
        {
            if(i==(int)kind)
            {
                this.title[i].SetActive(true);
            }
            else
            {
                this.title[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows the sort header. Kinds 0-7 show their own sprite plus the direction arrow; kinds 8 and
    /// above pick sprite 8 or 9 by direction and hide the arrow.
    /// </summary>
    public void setSortTitle(int kindIndex,int accordingIndex)
    {
        if(kindIndex < 8)
        {
            sortKind.sprite = sortKindSp[kindIndex];
            sortAccording.gameObject.SetActive(true);
            sortAccording.sprite = sortAccordingSp[accordingIndex];
            sortKind.SetNativeSize();
        }
        else
        {
            // For example, kind 8 with accordingIndex 0 shows sprite 8, and with any other
            // direction it shows sprite 9.
            int index = 0;
            if(accordingIndex==0)
            {
                index = 8;
            }
            else
            {
                index = 9;
            }

            sortKind.sprite = sortKindSp[index];
            sortAccording.gameObject.SetActive(false);
            // SetNativeSize resizes the image to the newly chosen sprite.
            sortKind.SetNativeSize();
        }
    }

    /// <summary>
    /// Adds one to the selection count for true and subtracts one for false, then updates the
    /// display.
    /// </summary>
    public void SetSelectedNum(bool in_bool)
    {
        if(in_bool)
        {
            selectedNum++;
        }
        else
        {
            selectedNum--;
        }

        // D3 pads to three digits, so 7 shows as "007".
        limit.SetSelected(string.Format("{0:D3}", selectedNum));
    }

    /// <summary>
    /// Returns the current selection count.
    /// </summary>
    public int GetSelectedNum(){ return selectedNum; }

    /// <summary>
    /// Resets the selection count to zero and shows "000".
    /// </summary>
    public void InitSelectedNum()
    {
        selectedNum = 0;
        limit.SetSelected(string.Format("{0:D3}", selectedNum));
    }
}
