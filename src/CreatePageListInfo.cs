/*
 * Builds the ListIconData_V3 entries that list pages display. The sources are owned units,
 * characters, ships, options, items, cores, joint-exercise ace units and characters, and task
 * records. Each factory loads an icon texture from a path built from the record's id and copies
 * level, lock and status from the record. Where the record has a master object, that object
 * supplies the stats. Each factory then sets the kind and returns a new instance. The unit,
 * character, ship and OP factories set kind and the matching record field before calling
 * isUsingInVer2, because that check branches on kind and reads that field. The task factory also
 * writes a flag on the PageListPageManager singleton.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CreatePageListInfo
{
    // 編成データかどうか検査
    private static bool isUsingInVer2(ListIconData_V3 data)
    {
        if (data.kind == ListIconData_V3.Kind.Unit)
        {
            List<string> datalist = GlobalDatas_V3.m_userdata.forceSearchUnit();
            if (GlobalDatas.m_userdata.isCheckForce_item_id(data.IconUnitData.item_id))
            {
                return true;
            }
        }
        else if (data.kind == ListIconData_V3.Kind.Character)
        {
            List<string> datalist = GlobalDatas_V3.m_userdata.forceSearchChar();
            if (GlobalDatas.m_userdata.isCheckForce_item_id(data.IconCaraData.item_id))
            {
                return true;
            }
        }
        else if (data.kind == ListIconData_V3.Kind.Ship)
        {
            List<string> datalist = GlobalDatas_V3.m_userdata.forceSearchUnit();
            if (GlobalDatas.m_userdata.isCheckForce_item_id(data.IconShipData.item_id))
            {
                return true;
            }
        }
        else if (data.kind == ListIconData_V3.Kind.OP)
        {
            List<string> datalist = GlobalDatas_V3.m_userdata.forceSearchOption();
            if (GlobalDatas.m_userdata.isCheckForce_item_id(data.iconOpData.item_id))
            {
                return true;
            }
        }
        // Any other kind, such as Item, Core, AceUnit or AceCharacter, is reported as not in use.
        return false;
    }

    // 基地共通 艦船除く
    public static ListIconData_V3 CreateCurrentIconData(UnitData in_listData, bool isUsing = false)
    {
        // 戻りで渡すやつ
        ListIconData_V3 data = new ListIconData_V3();

        // アイコンのテクスチャを指定
        string TextureFilePath = GameResourcesRoot.TEXTURE_PATH + "tip/unit/mst_";
        // The icon is chosen by the record's id, not by item_id. For id 123 the path ends in
        // "tip/unit/mst_123.png".
        TextureFilePath += in_listData.id;
        TextureFilePath += ".png";
		
        Texture texture = IResTextureManager.getTexture(TextureFilePath);
		
	
       
        data.texture = texture;


        data.Level = in_listData.level;

        // Any nonzero lock_flag counts as locked, not only 1.
        if (in_listData.lock_flag == 0)
        {
            data.Lock = false;
        }
        else
        {
            data.Lock = true;
        }

        data.Status = (int)in_listData.status;

        // Only status 1 leaves the icon unmasked; 0 or any other value masks it.
        if (data.Status == 1)
        {
            data.Mask = false;
        }
        else
        {
            data.Mask = true;
        }

        // The master object built from item_id supplies the stats, rarity, cost, series and
        // disposal price. The record itself supplies only id, level, lock and status.
        MSObject msObj = MSObject.createObject(in_listData.item_id);



        data.ID = in_listData.id;

        data.Level = in_listData.level;

        data.WeaponAttack = msObj.getWeaponPower();

        data.Defense = msObj.getDefence();


        data.Avoid = msObj.getAbs();

        data.Reality = msObj.getRarity();

        data.Cost = msObj.getCost();

        data.NeedWake = msObj.getNeedWake();

        // IconUnitData and kind must both be set before isUsingInVer2 runs below, since that check
        // switches on kind and reads this field.
        data.IconUnitData = in_listData;

        data.kind = ListIconData_V3.Kind.Unit;

        // 番号を沿えて返す
        data.SeriesNum = msObj.getSeries();
        // EditUsed simply echoes the caller's flag. isVer2Using is computed independently from the
        // user data's force check.
        data.EditUsed = isUsing;

        data.isVer2Using = isUsingInVer2(data);


        // 処分代を取得
        data.DisaposalPrice = msObj.getDisposalCapital();
		// Nothing in this class computes an over-cost state; every full path sets it false.
		data.CostOver = false;


        return data;
    }

    // 基地共通キャラ用
    public static ListIconData_V3 CreateCurrentIconData(CharData in_listData, bool isUsing = false)
    {
        // 戻りで渡すやつ
        ListIconData_V3 data = new ListIconData_V3();

        //STAR: キャラ画像ロード（tipフォルダから持ってくる）
        string TextureFilePath = GameResourcesRoot.TEXTURE_PATH + "tip/chara/ct_";
        // Character icons come from the chara folder with the ct_ prefix, again keyed by the
        // record id.
        TextureFilePath += in_listData.id;
        TextureFilePath += ".png";
        Texture texture = IResTextureManager.getTexture(TextureFilePath);

        data.texture = texture;


        data.Level = in_listData.level;

        // Same lock rule as units: any nonzero lock_flag locks the icon.
        if (in_listData.lock_flag == 0)
        {
            data.Lock = false;
        }
        else
        {
            data.Lock = true;
        }

        data.Status = (int)in_listData.status;

        if (data.Status == 1)
        {
            data.Mask = false;
        }
        else
        {
            data.Mask = true;
        }



        // Characters get no WeaponAttack or NeedWake. Wake is filled from getArousal instead.
        CharaObject charaObj = CharaObject.createObject(in_listData.item_id);
        data.ID = in_listData.id;


        data.Level = in_listData.level;

        data.Defense = charaObj.getDefence();


        data.Avoid = charaObj.getAbs();


        data.Reality = charaObj.getRarity();

        data.Cost = charaObj.getCost();

        data.Wake = charaObj.getArousal();

        // Set together with kind before the in-use check, which reads IconCaraData for the
        // Character kind.
        data.IconCaraData = in_listData;

        data.kind = ListIconData_V3.Kind.Character;

        // 番号を沿えて返す
        data.SeriesNum = charaObj.getSeries();
        data.EditUsed = isUsing;
        data.isVer2Using = isUsingInVer2(data);

        // 処分代
        data.DisaposalPrice = charaObj.getDisposalCapital();
		data.CostOver = false;



        return data;
    }

    // 合同演習版個別生成
    // アビリティ付きユニットのパラメータは戻す
    public static ListIconData_V3 CreateCurrentIconData(AceUnitData in_listData, bool isUsing = false)
    {
        // 戻りで渡すやつ
        ListIconData_V3 data = new ListIconData_V3();

        // アイコンのテクスチャを指定
        string TextureFilePath = GameResourcesRoot.TEXTURE_PATH + "tip/unit/mst_";
        TextureFilePath += in_listData.id;
        TextureFilePath += ".png";
        Texture texture = IResTextureManager.getTexture(TextureFilePath);

        data.texture = texture;

        // taskType is copied from the ace record; the base-common factories leave it untouched.
        data.taskType = in_listData.taskType;

        data.Level = in_listData.level;

        // Ace icons are never shown as locked or masked, whatever the record holds.
        data.Lock = false;
        data.Mask = false;

        AceMSObject msObj = AceMSObject.createObject(in_listData.item_id);

        // msObj.getSaveData()でNULLが返ってくる時があるので分岐
        // ID, LEVEL, sortieOrderだけあれば、使われて無いユニットとして描画する
        if (msObj.getSaveData() == null)
        {
            // On this fallback path kind, SeriesNum, EditUsed and CostOver stay at the new
            // instance's defaults, and isUsing is ignored. Level is forced to 1, and defense and
            // response come straight from the record.
            data.ID = in_listData.id;

            data.Level = 1;
            data.Defense = in_listData.defense;
            data.Avoid = in_listData.response;
            return data;
        }

        data.ID = in_listData.id;


        data.Level = in_listData.level;

        data.WeaponAttack = msObj.getWeaponPower();

        data.Defense = msObj.getDefence();

        data.Avoid = msObj.getAbs();

        // The ace factories keep the master object itself rather than the raw record and never
        // call isUsingInVer2.
        data.IconAceUnitObject = msObj;

        data.kind = ListIconData_V3.Kind.AceUnit;

        // 番号を沿えて返す
        data.SeriesNum = msObj.getSeries();
        data.EditUsed = isUsing;
		data.CostOver = false;

        return data;
    }

    // 合同演習版個別生成
    // アビリティ付きユニットのパラメータは戻す
    // ※DevelopmentSceneManager_V3.ShowDataStructsを受け取るバージョン
    public static ListIconData_V3 CreateCurrentUnitIconData(DevelopmentSceneManager_V3.ShowDataStructs data, bool isUsing = false)
    {
        // 戻りで渡すやつ
        ListIconData_V3 outData = new ListIconData_V3();

        // アイコンのテクスチャを指定
        string TextureFilePath = GameResourcesRoot.TEXTURE_PATH + "tip/unit/mst_";
        TextureFilePath += data.unitData.id;
        TextureFilePath += ".png";
        Texture texture = IResTextureManager.getTexture(TextureFilePath);

        outData.texture = texture;

        outData.taskType = data.unitData.taskType;

        outData.Level = data.unitData.level;





        outData.Lock = false;
        outData.Mask = false;

        // The master object is built from the ShowDataStructs pair unitInfo and unitData rather
        // than from an item_id.
        AceMSObject msObj = AceMSObject.createObject(data.unitInfo, data.unitData);

        // msObj.getSaveData()でNULLが返ってくる時があるので分岐
        // ID, LEVEL, sortieOrderだけあれば、使われて無いユニットとして描画する
        if (msObj.getSaveData() == null)
        {
            // Same fallback as the AceUnitData version: level 1 with defense and response taken
            // from unitData.
            outData.ID = data.unitData.id;

            outData.Level = 1;
            outData.Defense = data.unitData.defense;
            outData.Avoid = data.unitData.response;
            return outData;
        }

        outData.ID = data.unitData.id;


        outData.Level = data.unitData.level;

        outData.WeaponAttack = msObj.getWeaponPower();

        outData.Defense = msObj.getDefence();

        outData.Avoid = msObj.getAbs();

        outData.IconAceUnitObject = msObj;

        outData.kind = ListIconData_V3.Kind.AceUnit;

        // 番号を沿えて返す
        outData.SeriesNum = msObj.getSeries();
        outData.EditUsed = isUsing;
		outData.CostOver = false;

        return outData;
    }

    // 合同演習版個別生成
    public static ListIconData_V3 CreateCurrentCharaIconData(DevelopmentSceneManager_V3.ShowDataStructs data, bool isUsing = false)
    {
        // 戻りで渡すやつ
        ListIconData_V3 outData = new ListIconData_V3();

        // アイコンのテクスチャを指定
        string TextureFilePath = GameResourcesRoot.TEXTURE_PATH + "tip/chara/ct_";
        TextureFilePath += data.charaData.id;
        TextureFilePath += ".png";
        Texture texture = IResTextureManager.getTexture(TextureFilePath);

        outData.texture = texture;

        outData.taskType = data.charaData.taskType;

        outData.Level = data.charaData.level;

        outData.Lock = false;
        outData.Mask = false;

        // Unlike the unit version, there is no save-data check here, so the stats always come from
        // charaObj.
        AceCharaObject charaObj = AceCharaObject.createObject(data.charaInfo, data.charaData);
        outData.ID = data.charaData.id;

        outData.Level = data.charaData.level;

        outData.Defense = charaObj.getDefence();

        outData.Avoid = charaObj.getAbs();

        outData.IconAceCaraObject = charaObj;

        outData.kind = ListIconData_V3.Kind.AceCharacter;
        outData.SeriesNum = charaObj.getSeries();
        outData.EditUsed = isUsing;
		outData.CostOver = false;

        return outData;
    }

    // 合同演習版個別生成
    // アビリティ付きユニットのパラメータは戻す
    public static ListIconData_V3 CreateCurrentIconData(AceCharData in_listData, bool isUsing = false)
    {
        // 戻りで渡すやつ
        ListIconData_V3 data = new ListIconData_V3();

        // アイコンのテクスチャを指定
        string TextureFilePath = GameResourcesRoot.TEXTURE_PATH + "tip/chara/ct_";
        TextureFilePath += in_listData.id;
        TextureFilePath += ".png";
        Texture texture = IResTextureManager.getTexture(TextureFilePath);

        data.texture = texture;

        data.taskType = in_listData.taskType;

        data.Level = in_listData.level;

        data.Lock = false;
        data.Mask = false;

        // The master object is looked up by item_id, while the texture and ID above use id.
        AceCharaObject charaObj = AceCharaObject.createObject(in_listData.item_id);
        data.ID = in_listData.id;


        data.Level = in_listData.level;

        data.Defense = charaObj.getDefence();

        data.Avoid = charaObj.getAbs();

        data.IconAceCaraObject = charaObj;

        data.kind = ListIconData_V3.Kind.AceCharacter;

        // 番号を沿えて返す
        data.SeriesNum = charaObj.getSeries();
        data.EditUsed = isUsing;

		data.CostOver = false;

        return data;
    }

    // 基地共通艦船用
    public static ListIconData_V3 CreateCurrentIconData(ShipData in_listData, bool isUsing = false)
    {
        // 戻りで渡すやつ
        ListIconData_V3 data = new ListIconData_V3();

        //STAR: 艦船画像ロード(tipフォルダから持ってくる)
        string TextureFilePath = GameResourcesRoot.TEXTURE_PATH + "tip/ship/wst_";
        // Ship icons use the ship folder with the wst_ prefix.
        TextureFilePath += in_listData.id;
        TextureFilePath += ".png";
        Texture texture = IResTextureManager.getTexture(TextureFilePath);

        data.texture = texture;


        data.Level = in_listData.level;

        if (in_listData.lock_flag == 0)
        {
            data.Lock = false;
        }
        else
        {
            data.Lock = true;
        }

        data.Status = (int)in_listData.status;

        if (data.Status == 1)
        {
            data.Mask = false;
        }
        else
        {
            data.Mask = true;
        }


        // Ships fill Defense, Avoid, Rarity and Cost but no WeaponAttack.
        WSObject msObj = WSObject.createObject(in_listData.item_id);
        data.ID = in_listData.id;


        data.Level = in_listData.level;

        // 基地用は管理艦艇で回避と装甲が表示されていて計算が合わないので、そっちに任せる
        data.Defense = msObj.getDefence();
        data.Avoid = msObj.getAbs();
        data.Reality = msObj.getRarity();

        data.Cost = msObj.getCost();

        // Must precede isUsingInVer2, which reads IconShipData for the Ship kind.
        data.IconShipData = in_listData;

        data.kind = ListIconData_V3.Kind.Ship;

        // 番号を沿えて返す
        data.SeriesNum = msObj.getSeries();
        data.EditUsed = isUsing;

        data.isVer2Using = isUsingInVer2(data);

		data.CostOver = false;

        // 処分代
        data.DisaposalPrice = msObj.getDisposalCapital();

        return data;
    }

    // 基地共通OP用
    public static ListIconData_V3 CreateCurrentIconData(OpData in_listData, bool isUsing = false)
    {
        // 戻りで渡すやつ
        ListIconData_V3 data = new ListIconData_V3();

        //STAR: OP画像ロード(tipフォルダから持ってくる)
        string TextureFilePath = GameResourcesRoot.TEXTURE_PATH + "tip/op/op_";
        // Option icons use the op folder with the op_ prefix. No Level is set for options.
        TextureFilePath += in_listData.id;
        TextureFilePath += ".png";
        Texture texture = IResTextureManager.getTexture(TextureFilePath);

        data.texture = texture;

        // Options are never locked, but Mask still follows status, with only status 1 unmasked.
        data.Lock = false;

        data.Status = (int)in_listData.status;

        if (data.Status == 1)
        {
            data.Mask = false;
        }
        else
        {
            data.Mask = true;
        }


        // The option master object is used only for the disposal price, through getDisposal.
        OpObject msObj = OpObject.createObject(in_listData.item_id);
        data.ID = in_listData.id;

        data.iconOpData = in_listData;

        data.kind = ListIconData_V3.Kind.OP;
        data.EditUsed = isUsing;

        // Reads iconOpData, which was assigned just above.
        data.isVer2Using = isUsingInVer2(data);

		data.CostOver = false;

        // 処分代
        data.DisaposalPrice = msObj.getDisposal();

        return data;
    }



    //アイテム用
    public static ListIconData_V3 CreateCurrentIconData(ItemData in_listData, bool isUsing = false)
    {
        // 戻りで渡すやつ
        ListIconData_V3 data = new ListIconData_V3();

        //STAR: RPアイテム画像ロード（tipフォルダから持ってくる）
        string TextureFilePath = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_";
        TextureFilePath += in_listData.id;
        TextureFilePath += ".png";
        Texture texture = IResTextureManager.getTexture(TextureFilePath);

        data.texture = texture;

        // Items get fixed level 0 and status 1. Mask is not set here, and isUsing is ignored.
        data.Level = 0;

        data.Status = 1;

        data.Lock = false;

        data.ID = in_listData.id;


        // A linear scan with no break, so the last entry whose ID matches wins. If none matches,
        // the default-constructed ItemInfo is used for title, description and price.
        DataBaseItem.ItemInfo itemInfo = new DataBaseItem.ItemInfo();

        foreach (DataBaseItem.ItemInfo item in DataBaseItem.m_itemInfoList)
        {
            if (item.ID == in_listData.id)
            {
                itemInfo = item;
            }
        }
        data.ItemTitle = itemInfo.Name;

        data.ItemInformation = itemInfo.Description;

        // This value is overwritten further down by disaposal_price, so only that later field
        // reaches the caller.
        data.DisaposalPrice = itemInfo.DisaposalPrice;

        // m_num from the owned record becomes the stack count shown on the icon.
        data.ItemCount = in_listData.m_num;

        data.kind = ListIconData_V3.Kind.Item;
        data.IsBlank = false;

        data.CostOver = false;


        // 処分代
        data.DisaposalPrice = itemInfo.disaposal_price;

        return data;
    }

    //コア用
    public static ListIconData_V3 CreateCurrentIconData(V3ItemData in_listData, bool isUsing = false)
    {
        // 戻りで渡すやつ
        ListIconData_V3 data = new ListIconData_V3();

        //STAR: RPアイテム画像ロード（tipフォルダから持ってくる）
        string TextureFilePath = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_";
        TextureFilePath += in_listData.id;
        TextureFilePath += ".png";
        Texture texture = IResTextureManager.getTexture(TextureFilePath);

        data.texture = texture;

        data.Level = 0;

        data.Lock = false;

        data.Status = 1;
		
		data.EditUsed = false;
		

        // The core id is a string. long.Parse throws FormatException on non-digits and
        // OverflowException beyond the long range.
        data.ID = long.Parse(in_listData.id);

        // item_id is kept separately in ItemID, while ID holds the parsed instance id.
        data.ItemID = in_listData.item_id;

        // The lookup uses the string id, matching the texture path. Whatever searchIDInfo returns
        // is dereferenced directly.
        DataBaseV3Item.V3ItemInfo itemInfo = DataBaseV3Item.searchIDInfo(in_listData.id);


        data.ItemTitle = itemInfo.Name;

        data.ItemInformation = itemInfo.Description;

        data.DisaposalPrice = itemInfo.DisaposalPrice;

        data.ItemCount = in_listData.m_num;

        data.kind = ListIconData_V3.Kind.Core;
        data.IsBlank = false;

        data.CostOver = false;

        return data;
    }

    //合同演習依頼子供情報設定
    public static ListIconData_V3 CreateCurrentIconData(PrilaLio.GameConnectProt.v3_task_data in_listData, bool isUsing = false)
    {
        // 戻りで渡すやつ
        ListIconData_V3 data = new ListIconData_V3();

        //STAR: HOMEキャラクター画像ロード（tipフォルダから持ってくる）
        string TextureFilePath;
        // The first material id decides unit versus character. The array must have at least one
        // numeric element. Example: 12345678 is below 40000000 and counts as a unit; 50000000
        // counts as a character; 3500000000 lies strictly between 3000000000 and 4000000000 and
        // counts as a unit.
        if (long.Parse(in_listData.material_appli_item_id_array[0]) < 40000000
            || (long.Parse(in_listData.material_appli_item_id_array[0]) > 3000000000 && long.Parse(in_listData.material_appli_item_id_array[0]) < 4000000000))
        {
            TextureFilePath = GameResourcesRoot.TEXTURE_PATH + "tip/unit/mst_" + in_listData.material_appli_item_id_array[0] + ".png";
            // This flag is a side effect on the shared page manager. When several tasks are built
            // in a row, the last one decides the flag's value.
            SingletonMonoBehaviour<PageListPageManager>.Instance.isUnitInDuringTab = true;
        }
        else
        {
            TextureFilePath = GameResourcesRoot.TEXTURE_PATH + "tip/chara/ct_" + in_listData.material_appli_item_id_array[0] + ".png";
            SingletonMonoBehaviour<PageListPageManager>.Instance.isUnitInDuringTab = false;
        }


        Texture texture = IResTextureManager.getTexture(TextureFilePath);

        data.texture = texture;

        data.taskId = in_listData.task_id;

        // Task icons show a fixed level 1, never locked or masked.
        data.Level = 1;

        data.Lock = false;
        data.Mask = false;
		
		data.EditUsed = false;
		

        // An end_time of exactly "000000" gives taskType 2. Any other string, including an empty
        // one, gives taskType 1.
        if (in_listData.end_time == "000000")
        {
            data.taskType = 2;
        }
        else
        {
            data.taskType = 1;
        }


        // The task id is kept both as the raw string in taskId and parsed as ID. A non-numeric
        // task_id makes this parse throw.
        data.ID = long.Parse(in_listData.task_id);


		data.CostOver = false;

        return data;
    }
}
