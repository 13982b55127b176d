/// <summary>
/// Holds one player's V3-mode state: owned ace units and ace characters, V3 items, BP data and
/// three force lineups in m_force, where each force is an array of ForceInfo_V3 slots whose
/// UnitNumber, CharNumber and OpNumber hold user item ids, with "0" meaning empty. The
/// createDataToServer overloads rebuild these containers from server responses. setForceToGSS and
/// createForceItemID turn the lineups back into server records, using the slot-to-array mapping the
/// full loader reads. Many other methods scan m_force to find, list, clear or validate entries,
/// resolving ids through the ace lists here or the standard data in GlobalDatas.m_userdata, and
/// several read or write GlobalDatas_V3.m_userdata rather than this object. isForceError chains
/// these checks and records the outcome in m_sortie_flag.
/// </summary>
public class UserData_V3
{
    
    /// <summary>
    /// Zero-based force number; GetLeaderForceItemID compares m_force_leader + 1 with the 1-based
    /// entries of m_force_id to pick the matching server force id.
    /// </summary>
    public byte m_force_leader;
    /// <summary>
    /// Owned ace units; both unit loaders replace this list and drop entries whose ids are "0" or
    /// unknown to DataBaseAceUnit.
    /// </summary>
    public System.Collections.Generic.List<AceUnitData> m_aceUnits = new System.Collections.Generic.List<AceUnitData>();
    /// <summary>
    /// Owned ace characters; replaced by the full save load and the character-list load, with the
    /// same kind of filtering as the units.
    /// </summary>
    public System.Collections.Generic.List<AceCharData> m_aceChars = new System.Collections.Generic.List<AceCharData>();
    /// <summary>
    /// V3 items in response order; rebuilt together with m_v3ItemDatas by the item-list loader so
    /// the two containers describe the same items.
    /// </summary>
    public System.Collections.Generic.List<V3ItemData> m_v3Items = new System.Collections.Generic.List<V3ItemData>();


	//編成データ
    public System.Collections.Generic.List<ForceInfo_V3[]> m_force = new System.Collections.Generic.List<ForceInfo_V3[]>();
    //m_forceの並び番
    public System.Collections.Generic.List< string> m_force_item_id = new System.Collections.Generic.List<string>();
    //m_forceの並び番
    public System.Collections.Generic.List<byte> m_force_id = new System.Collections.Generic.List<byte>();

    //出撃可能フラグ
    public System.Collections.Generic.List<bool> m_sortie_flag = new System.Collections.Generic.List<bool> { false, false, false };
    public int m_tutorialProcess;



    public short m_ace_create_num;//エース職業作成枠最大数
    public short m_junk_num;       //ジャンク屋作成枠最大数

    public short m_aceUnit_storage = 20;
    public short m_aceChar_storage = 20;



    /// <summary>部隊A〜C(m_force の添字)</summary>
    public enum FORCE_OFFSET { A = 0, B, C, MAX }

    /// <summary>isForceError の結果</summary>
    public enum ERROR_STAT { OK = 0, NG = 1 }

    /// <summary>
    /// Created in the constructor; the user-data loader writes into this instance field by field
    /// instead of replacing it, so references taken earlier see the new BP values.
    /// </summary>
    public BpData m_bpData;
    public byte m_tutorialFlg;

    public short[] m_voiceNumbers = new [] { (short)-1, (short)-1, (short)-1 };
    

	public byte m_battle_operation; //戦闘中の操作モード
	public byte m_battle_menu;      //戦闘中のメニュー表示状態

    /// <summary>
    /// Lookup by item_id for the entries of m_v3Items; the searchAppliIDV3 methods read only this
    /// dictionary.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, V3ItemData> m_v3ItemDatas = new System.Collections.Generic.Dictionary<string, V3ItemData>();

    public int[] m_questItemId = new int[4];

    /// <summary> 保持してるBP回復アイテムの数 </summary>
    private int[] currentBPItemNum = new int[3];
    /// <summary> 保持してるBP回復アイテムの数 </summary>
    public int[] CurrentBPItemNum { get { return currentBPItemNum; } }

    public UserData_V3()
	{
        // Builds the three forces that the force methods index with offsets 0 to 2; each slot
        // array has UserDef_V3.ForceCharacterMainSub entries.
        for (int i = 0; i < 3; i++)
        {
            m_force.Add(new ForceInfo_V3[UserDef_V3.ForceCharacterMainSub]);
            for (int j = 0; j < UserDef_V3.ForceCharacterMainSub; ++j)
            {
                // Every slot gets its own ForceInfo_V3 object, so later code reads its fields
                // without null checks, and forceSearchPart can hand out a slot that is part of the
                // lineup itself.
                m_force[i][j] = new ForceInfo_V3();
            }
        }
        m_bpData = new BpData();
        m_tutorialFlg = 9;
        m_battle_menu = 1;
	}

    /// <summary>
    /// AceUnit情報を格納
    /// </summary>
    /// <param name="data">GSS受取り用データ</param>
    public void createDataToServer(PrilaLio.GameConnectProt.v3_player_save_data_ace data)
    {
        // Full save load: the ace unit list is rebuilt from scratch, so units from an earlier load
        // are dropped rather than merged.
        m_aceUnits = new System.Collections.Generic.List<AceUnitData>();

        //ユーザー保持MS
        for (short i = 0; i < data.unit_num_ace; ++i)
        {
            // A unit is skipped when its user item id or unit id is "0", or when DataBaseAceUnit
            // has no master entry for it (ID 0); long.Parse throws if unit_id is not numeric. Only
            // the first unit_num_ace array entries are read.
            if (data.unit_save_array_ace[i].user_item_id == "0" ||
                data.unit_save_array_ace[i].unit_id == "0" ||
                DataBaseAceUnit.searchIDInfo(long.Parse(data.unit_save_array_ace[i].unit_id)).ID == 0)
                continue;

            m_aceUnits.Add(AceUnitData.createObject(data.unit_save_array_ace[i]));
        }

        //ユーザー保持キャラ
        m_aceChars = new System.Collections.Generic.List<AceCharData>();
        // Characters follow the same rebuild-and-filter rule as units, using character_num_ace and
        // DataBaseAceChara for the master check.
        for (short i = 0; i < data.character_num_ace; ++i)
        {
            if (data.character_save_array_ace[i].user_item_id == "0" ||
                data.character_save_array_ace[i].character_id == "0" ||
                DataBaseAceChara.searchIDInfo(long.Parse(data.character_save_array_ace[i].character_id)).ID == 0)
                continue;

            m_aceChars.Add(AceCharData.createObject(data.character_save_array_ace[i]));

        }


        // 保持編成情報
        m_force_id.Clear();
        // These clears act on this object, while the rebuilt force lists below are assigned to the
        // global instance.
        m_force_item_id.Clear();

        // Only the first force_num_ace entries of force_data_ace are read; each entry carries its
        // own force_index, so the order in which forces arrive does not matter.
        int forceNum = data.force_num_ace;

        PrilaLio.GameConnectProt.v3_force_save_data_ace[] force = data.force_data_ace;

        GlobalDatas_V3.m_userdata.m_force_id.Clear();
        GlobalDatas_V3.m_userdata.m_force_item_id.Clear();
        // m_force_id is reset to the 1-based force numbers 1, 2, 3, which GetLeaderForceItemID
        // matches against m_force_leader + 1.
        GlobalDatas_V3.m_userdata.m_force_id = new System.Collections.Generic.List<byte> { 1, 2, 3 };

        // A list of three nulls; a force absent from the response keeps a null force id rather
        // than "0".
        GlobalDatas_V3.m_userdata.m_force_item_id = new System.Collections.Generic.List<string>(new string[3]);

        //編成データをUserDataに保持
        for (int i = 0; i < forceNum; ++i)
        {
            // force_index is 1-based; values outside 1 to 3 are ignored, and a repeated index lets
            // the later entry overwrite the earlier one. Example: force_index 2 writes m_force[1]
            // and m_force_item_id[1].
            if (force[i].force_index > 0 && force[i].force_index <= 3)
            {
                int forceIndex = force[i].force_index - 1;
                GlobalDatas_V3.m_userdata.m_force_item_id[forceIndex] = force[i].force_id;
                // Main slots 0 to ForceCharacterStd - 1: unit, pilot and option part are resolved
                // against the standard user data, and any id that cannot be found there is stored
                // as "0", so the slots keep only items the player still owns.
                for (int j = 0; j < UserDef_V3.ForceCharacterStd; ++j)
                {
                    UnitData unit = GlobalDatas.m_userdata.searchItemIDUnitSaveData(force[i].unit_user_item_ids[j]);
                    CharData op = GlobalDatas.m_userdata.searchItemIDCharaSaveData(force[i].character_user_item_ids[j]);
                    OpData part = GlobalDatas.m_userdata.searchItemIDOpSaveData(force[i].option_part_user_item_ids[j]);

                    GlobalDatas_V3.m_userdata.m_force[forceIndex][j].UnitNumber = unit == null ? "0" : unit.item_id;
                    GlobalDatas_V3.m_userdata.m_force[forceIndex][j].CharNumber = op == null ? "0" : op.item_id;
                    GlobalDatas_V3.m_userdata.m_force[forceIndex][j].OpNumber = part == null ? "0" : part.item_id;
                }
                // Sub-pilots: server entry j + ForceCharacterStd goes to slot j + 8 for nine
                // entries. Only CharNumber is written; UnitNumber and OpNumber of these slots keep
                // whatever they held before.
                for (int j = 0; j < 9; ++j)
                {
                    CharData subop = GlobalDatas.m_userdata.searchItemIDCharaSaveData(force[i].character_user_item_ids[j + UserDef_V3.ForceCharacterStd]);
                    GlobalDatas_V3.m_userdata.m_force[forceIndex][j + 8].CharNumber = subop == null ? "0" : subop.item_id;
                }
            }
        }

        // A second pass over the same forces fills the ship slot; the ship is looked up among
        // standard ships, while its pilot and option part use the standard character and option
        // data.
        for (int i = 0; i < forceNum; ++i)
        {
            if (force[i].force_index > 0 && force[i].force_index <= 3)
            {
                int forceIndex = force[i].force_index - 1;
                ShipData unit = GlobalDatas.m_userdata.searchItemIDShipSaveData(force[i].ship_user_item_id);
                CharData op = GlobalDatas.m_userdata.searchItemIDCharaSaveData(force[i].ship_character_user_item_id);
                OpData part = GlobalDatas.m_userdata.searchItemIDOpSaveData(force[i].ship_option_part_user_item_id);

                GlobalDatas_V3.m_userdata.m_force[forceIndex][UserDef_V3.ForceSeqIndexShip].UnitNumber = unit == null ? "0" : unit.item_id;
                GlobalDatas_V3.m_userdata.m_force[forceIndex][UserDef_V3.ForceSeqIndexShip].CharNumber = op == null ? "0" : op.item_id;
                GlobalDatas_V3.m_userdata.m_force[forceIndex][UserDef_V3.ForceSeqIndexShip].OpNumber = part == null ? "0" : part.item_id;
            }
        }

        // Leader pass: unit and pilot come from the ace lists of the global instance, so when that
        // instance is this object, the ace lists rebuilt at the start of this method must already
        // be in place. The option part still comes from the standard option data.
        for (int i = 0; i < forceNum; ++i)
        {
            if (force[i].force_index > 0 && force[i].force_index <= 3)
            {
                int forceIndex = force[i].force_index - 1;
                AceUnitData unit = GlobalDatas_V3.m_userdata.searchItemIDAceUnitSaveData(force[i].leader_id);
                AceCharData op = GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData(force[i].leader_character_id);
                OpData part = GlobalDatas.m_userdata.searchItemIDOpSaveData(force[i].leader_option_part);

                GlobalDatas_V3.m_userdata.m_force[forceIndex][UserDef_V3.ForceSeqIndexLeader].UnitNumber = unit == null ? "0" : unit.item_id;
                GlobalDatas_V3.m_userdata.m_force[forceIndex][UserDef_V3.ForceSeqIndexLeader].CharNumber = op == null ? "0" : op.item_id;
                GlobalDatas_V3.m_userdata.m_force[forceIndex][UserDef_V3.ForceSeqIndexLeader].OpNumber = part == null ? "0" : part.item_id;
            }
        }
    }
    /// <summary>
    /// AceUnit情報を格納
    /// </summary>
    /// <param name="data">GSS受取り用データ</param>
    public void createDataToServer(PrilaLio.GameConnectProt.v3_load_unit_list_ace_R data)
    {
        // Refreshes only the ace unit list with the full load's filter; forces and ace characters
        // are left as they are.
        m_aceUnits = new System.Collections.Generic.List<AceUnitData>();

        for (short i = 0; i < data.unit_array.Length; ++i)
        {
            if (data.unit_array[i].user_item_id == "0" ||
                data.unit_array[i].unit_id == "0" ||
                DataBaseAceUnit.searchIDInfo(long.Parse(data.unit_array[i].unit_id)).ID == 0)
                continue;

            m_aceUnits.Add(AceUnitData.createObject(data.unit_array[i]));
        }
    }

    /// <summary>
    /// 専用武装情報の取得
    /// </summary>
    public PrilaLio.GameConnectProt.v3_weapon_data_ace[] SearchWeaponDataByID(string in_uniqueID)
    {
        // With no matching unit the three ids stay null, and each null is passed to the weapon
        // lookup.
        string[] noralWeaponIDList = new string[3];
        // The loop does not stop at a match, so if two units share in_uniqueID the last one wins.
        for (int i = 0; i < m_aceUnits.Count; i++)
        {
            if (m_aceUnits[i].m_item_id == in_uniqueID)
            {
                noralWeaponIDList = m_aceUnits[i].normal_weapon_appli_item_ids;
            }
        }
        // The result has three entries; the matched unit's normal_weapon_appli_item_ids must have
        // at least three elements, or indexing past its end throws.
        PrilaLio.GameConnectProt.v3_weapon_data_ace[] dataArray = new PrilaLio.GameConnectProt.v3_weapon_data_ace[3];
        for (int i = 0; i < dataArray.Length; i++)
        {
            dataArray[i] = DataBaseAceUnit.AceUnitInfo.GetWeaponDataByID(noralWeaponIDList[i]);
        }
        return dataArray;
    }
    /// <summary>
    /// 特殊効果情報の取得
    /// </summary>
    public PrilaLio.GameConnectProt.v3_ability_data[] SearchAbilityDataByID(string in_uniqueID)
    {
        // No match leaves three zeros, so each of the three ability lookups is made with id 0.
        int[] abilityIDList = new int[3];
        for (int i = 0; i < m_aceUnits.Count; i++)
        {
            if (m_aceUnits[i].m_item_id == in_uniqueID)
            {
                abilityIDList = m_aceUnits[i].ability_appli_item_ids;
            }
        }
        // Pads or truncates to exactly three ids: an array [5, 7] becomes [5, 7, 0], and entries
        // after the third are dropped.
        int[] tmpAbilityArray = new int[3];
        for (int i = 0; i < 3; i++)
        {
            if (i < abilityIDList.Length)
            {
                tmpAbilityArray[i] = abilityIDList[i];
            }
            else
            {
                tmpAbilityArray[i] = 0;
            }
        }
        PrilaLio.GameConnectProt.v3_ability_data[] dataArray = new PrilaLio.GameConnectProt.v3_ability_data[3];
        for (int i = 0; i < dataArray.Length; i++)
        {
            dataArray[i] = DataBaseAceUnit.AceUnitInfo.GetAbilityDataByID(tmpAbilityArray[i]);
        }
        return dataArray;
    }

    /// <summary>
    /// 必殺スキル情報の取得
    /// </summary>
    public PrilaLio.GameConnectProt.v3_suicide_data SearchAceMSSpecificAtkDataByID(string in_uniqueID)
    {
        // Returns at the first unit whose m_item_id matches; with no match the special-attack
        // lookup is made with id 0.
        for (int i = 0; i < m_aceUnits.Count; i++)
        {
            AceUnitData data = m_aceUnits[i];
            if (data.m_item_id == in_uniqueID)
            {
                return DataBaseAceUnit.AceUnitInfo.SearchSpecificAtkDataByID(data.specificAtk_id);
            }
        }
        return DataBaseAceUnit.AceUnitInfo.SearchSpecificAtkDataByID(0);
    }

    /// <summary>
    /// AceChar情報を格納
    /// </summary>
    /// <param name="data">GSS受取り用データ</param>
    public void createDataToServer(PrilaLio.GameConnectProt.v3_load_character_list_ace_R data)
    {
        // Refreshes only the ace character list, filtered like the characters in the full load.
        m_aceChars = new System.Collections.Generic.List<AceCharData>();

        for (short i = 0; i < data.character_array.Length; ++i)
        {
            if (data.character_array[i].user_item_id == "0" ||
                data.character_array[i].character_id == "0" ||
                DataBaseAceChara.searchIDInfo(long.Parse(data.character_array[i].character_id)).ID == 0)
                continue;

            m_aceChars.Add(AceCharData.createObject(data.character_array[i]));
        }
    }
    /// <summary>
    /// キャラパッシブスキル情報の取得
    /// </summary>
    public PrilaLio.GameConnectProt.v3_fulltime_skill_data[] SearchPassiveSkillDataByID(string in_uniqueID)
    {
        // Three nulls remain when no character matches; they pass through the padding unchanged
        // and produce null result entries.
        string[] passiveSkillList = new string[3];
        for (int i = 0; i < m_aceChars.Count; i++)
        {
            if (m_aceChars[i].m_item_id == in_uniqueID)
            {
                passiveSkillList = m_aceChars[i].passiveSkillIDs;
                // A matched character with no passive list ends the search with null instead of an
                // array, so callers must handle both a null array and null entries.
                if (passiveSkillList == null)
                    return null;
            }
        }
        // Short lists are padded with "0": ["12", "34"] becomes ["12", "34", "0"], and the padded
        // entry is looked up as skill 0.
        string[] tmpPassiveArray = new string[3];
        for (int i = 0; i < 3; i++)
        {
            if (i < passiveSkillList.Length)
            {
                tmpPassiveArray[i] = passiveSkillList[i];
            }
            else
            {
                tmpPassiveArray[i] = "0";
            }
        }
        PrilaLio.GameConnectProt.v3_fulltime_skill_data[] dataArray = new PrilaLio.GameConnectProt.v3_fulltime_skill_data[3];
        for (int i = 0; i < dataArray.Length; i++)
        {
            // Null ids are skipped and leave a null entry; the other ids go through int.Parse,
            // which throws on non-numeric text.
            if (tmpPassiveArray[i] != null)
                dataArray[i] = DataBaseAceChara.SearchPassiveSkillDataByID(int.Parse(tmpPassiveArray[i]));
        }
        return dataArray;
    }
    /// <summary>
    /// 必殺スキル情報の取得
    /// </summary>
    public PrilaLio.GameConnectProt.v3_suicide_data SearchSpecificAtkDataByID(string in_uniqueID)
    {
        // Unlike the unit version, the loop runs to the end, so the last matching character wins;
        // no match looks up id 0.
        int specificAtkID = 0;
        for (int i = 0; i < m_aceChars.Count; i++)
        {
            if (m_aceChars[i].m_item_id == in_uniqueID)
            {
                specificAtkID = m_aceChars[i].specificID;
            }
        }
        return DataBaseAceChara.SearchSpecificAtkDataByID(specificAtkID);
    }

    /// <summary>
    /// V3ItemData情報を格納
    /// </summary>
    /// <param name="data">GSS受取り用データ</param>
    public void createDataToServer(PrilaLio.GameConnectProt.v3_load_all_item_list_R data)
    {
        // Both containers are replaced before filling, so items from an earlier load disappear.
        m_v3Items = new System.Collections.Generic.List<V3ItemData>();
        m_v3ItemDatas = new System.Collections.Generic.Dictionary<string, V3ItemData>();
        foreach (PrilaLio.GameConnectProt.v3_item_save_data itemData in data.item_array)
        {
            if (itemData.item_id == "0" || itemData.item_id == "0")
                continue;

            V3ItemData v3ItemData = V3ItemData.createObject(itemData);

            m_v3Items.Add(v3ItemData);
            // Dictionary.Add throws if the response holds the same item_id twice, leaving both
            // containers partly filled.
            m_v3ItemDatas.Add(itemData.item_id, v3ItemData);

            //BP回復アイテムが保持してる数を保存する
            if(v3ItemData.item_id == 13000000101.ToString())
            {
                // The three BP recovery counters are set only when their item appears. This method
                // never resets them, so a counter keeps its earlier value when its item is missing
                // from the response.
                currentBPItemNum[0] = v3ItemData.m_num;
            }
            else if (v3ItemData.item_id == 13000000102.ToString())
            {
                currentBPItemNum[1] = v3ItemData.m_num;
            }
            else if (v3ItemData.item_id == 13000000103.ToString())
            {
                currentBPItemNum[2] = v3ItemData.m_num;
            }
        }
    }
    /// <summary>
    /// BpData情報を格納
    /// </summary>
    /// <param name="data">GSS受取り用データ</param>
    public void createDataToServer(PrilaLio.GameConnectProt.v3_user_data_R data)
    {
        // Only the first bp_data entry is used, so the array must hold at least one element.
        m_bpData.bp_max = data.bp_data[0].bp_max;
        m_bpData.bp_max_time = data.bp_data[0].bp_max_time;
        m_bpData.bp_now = data.bp_data[0].bp_now;
        
        // Stamped with the local clock at load time rather than a time taken from the response.
        m_bpData.lastConnectedTime = System.DateTime.Now;
        
        m_ace_create_num = data.ace_create_num;
        m_junk_num = data.junk_num;
    }

    public void checkBrokenParts()
    {
        // Resets to "0" every option part id that the standard user data no longer knows, across
        // all slots of all forces; unit and character ids are not checked.
        for (int a = 0; a < m_force.Count; a++)
        {
            for (int b = 0; b < m_force[a].Length; b++)
            {
                if (m_force[a][b].OpNumber != "0" && GlobalDatas.m_userdata.searchItemIDOpSaveData(m_force[a][b].OpNumber) == null)
                {
                    m_force[a][b].OpNumber = "0";
                }
            }
        }
    }

    /// <summary>
    /// 引っ掛かったら編成に居る
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="offset"></param>
    /// <returns></returns>
    public bool forceCheck(string itemId, int offset = -1)
    {
        // offset -1 searches every force; any other value searches only m_force[offset]. Passing
        // "0" matches an empty field, so the check then reports true whenever some field is empty.
        if (offset == -1)
        {
            for (int a = 0; a < m_force.Count; a++)
            {
                for (int b = 0; b < m_force[a].Length; b++)
                {
                    if (m_force[a][b].UnitNumber == itemId)
                        return true;
                    if (m_force[a][b].CharNumber == itemId)
                        return true;
                    if (m_force[a][b].OpNumber == itemId)
                        return true;
                }
            }
        }
        else
        {
            for (int b = 0; b < m_force[offset].Length; b++)
            {
                if (m_force[offset][b].UnitNumber == itemId)
                    return true;
                if (m_force[offset][b].CharNumber == itemId)
                    return true;
                if (m_force[offset][b].OpNumber == itemId)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// ユニークIDから編成中かチェックする
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="offset"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public bool forceDataCheck(string itemId, out int offset, out int index)
    {
        // The outputs are overwritten while scanning, so on a match they give the force and slot
        // of the first hit, checked unit, then character, then option. With no match and three
        // forces they end as 2 and the last slot index, not 0.
        offset = 0;
        index = 0;
        for (int a = 0; a < m_force.Count; a++)
        {
            offset = a;
            for (int b = 0; b < m_force[a].Length; b++)
            {
                index = b;
                if (m_force[a][b].UnitNumber == itemId)
                    return true;
                if (m_force[a][b].CharNumber == itemId)
                    return true;
                if (m_force[a][b].OpNumber == itemId)
                    return true;
            }
        }
        return false;
    }
    public System.Collections.Generic.List<long> forceAllAceCharacterCheck()
    {
        // Only the leader slot counts. The ace character id becomes a string, its second and third
        // digits are removed, and the rest is divided by 100: id 123456789 gives "1456789", then
        // 14567. Each value is added once.
        var retList = new System.Collections.Generic.List<long>();
        for (int forceIndex = 0; forceIndex < m_force.Count; forceIndex++)
        {
            for (var i = 0; i < m_force[forceIndex].Length; ++i)
            {
                if (m_force[forceIndex][i].CharNumber != "0" && i == UserDef_V3.ForceSeqIndexLeader)
                {
                    // The leader's CharNumber must name a character in m_aceChars, and the
                    // shortened id must fit in an int for int.Parse.
                    var tmp = int.Parse(GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData(m_force[forceIndex][i].CharNumber).id.ToString().Remove(1, 2));
                    var ln = tmp / 100;
                    if (!retList.Contains(ln))
                        retList.Add(ln);
                }
            }
        }
        return retList;
    }

    /// <summary>
    /// 編成内に含まれるキャラクターをリストアップする
    /// </summary>
    /// <returns>The all character check.</returns>
    /// <param name="offset">Offset.</param>
    public System.Collections.Generic.List<long> forceAllCharacterCheck(int offset = -1)
    {
        // Builds a de-duplicated list of character base values for all forces (offset -1) or one
        // force. The leader slot uses the shortened ace id as above; other slots divide the
        // standard character id by 100, so 40123456 gives 401234.
        var retList = new System.Collections.Generic.List<long>();
        if (offset == -1)
        {
            for (int forceIndex = 0; forceIndex < m_force.Count; forceIndex++)
            {
                for (var i = 0; i < m_force[forceIndex].Length; ++i)
                {
                    if (m_force[forceIndex][i].CharNumber != "0" && i == UserDef_V3.ForceSeqIndexLeader)
                    {
                        var tmp = int.Parse(GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData(m_force[forceIndex][i].CharNumber).id.ToString().Remove(1, 2));
                        var ln = tmp / 100;
                        if (!retList.Contains(ln))
                            retList.Add(ln);
                    }
                    else if (m_force[forceIndex][i].CharNumber != "0")
                    {
                        // Non-leader pilots, including the sub-pilots in slots 8 and up, are
                        // resolved against the standard characters and must exist there.
                        var ln = GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_force[forceIndex][i].CharNumber).id / 100;
                        if (!retList.Contains(ln))
                            retList.Add(ln);
                    }
                }
            }
        }
        else
        {
            for (var i = 0; i < m_force[offset].Length; ++i)
            {
                if (m_force[offset][i].CharNumber != "0" && i == UserDef_V3.ForceSeqIndexLeader)
                {
                    var tmp = int.Parse(GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData(m_force[offset][i].CharNumber).id.ToString().Remove(1, 2));
                    var ln = tmp / 100;
                    if (!retList.Contains(ln))
                        retList.Add(ln);
                }
                else if (m_force[offset][i].CharNumber != "0")
                {
                    var ln = GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_force[offset][i].CharNumber).id / 100;
                    if (!retList.Contains(ln))
                        retList.Add(ln);
                }
            }
        }
        return retList;
    }

    /// <summary>
    /// キャラが編成されてるか調べる
    /// </summary>
    /// <param name="charID"></param>
    /// <param name="offset"></param>
    /// <returns></returns>
    public bool forceCharacterCheck(int charID, int offset = -1)
    {
        // charID is reduced by the same division by 100 applied to lineup entries, so ids that
        // agree once the last two digits are dropped count as the same: 4012345 and 4012399 both
        // become 40123.
        var tmpID = charID / 100;
        System.Collections.Generic.List<long> charList = new System.Collections.Generic.List<long>();
        if (offset == -1)
        {
            for (int forceIndex = 0; forceIndex < m_force.Count; forceIndex++)
            {
                for (var i = 0; i < m_force[forceIndex].Length; ++i)
                {
                    if (m_force[forceIndex][i].CharNumber != "0" && i == UserDef_V3.ForceSeqIndexLeader)
                    {
                        // Uses long.Parse rather than the int.Parse of the list methods, so a
                        // shortened ace id beyond int range is accepted here.
                        var tmp = long.Parse(GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData(m_force[forceIndex][i].CharNumber).id.ToString().Remove(1, 2));
                        var ln = tmp / 100;
                        if (!charList.Contains(ln))
                            charList.Add(ln);
                    }
                    else if (m_force[forceIndex][i].CharNumber != "0")
                    {
                        var ln = GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_force[forceIndex][i].CharNumber).id / 100;
                        if (!charList.Contains(ln))
                            charList.Add(ln);
                    }
                }
            }
        }
        else
        {
            for (var i = 0; i < m_force[offset].Length; ++i)
            {
                if (m_force[offset][i].CharNumber != "0" && i == UserDef_V3.ForceSeqIndexLeader)
                {
                    // For a single force the leader pilot is fetched by force index rather than by
                    // CharNumber; both read the same leader slot.
                    var tmp = long.Parse(GlobalDatas_V3.m_userdata.searchForceIndexAceCharaSaveData(offset).id.ToString().Remove(1, 2));
                    var ln = tmp / 100;
                    if (!charList.Contains(ln))
                        charList.Add(ln);
                }
                else if (m_force[offset][i].CharNumber != "0")
                {
                    var ln = GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_force[offset][i].CharNumber).id / 100;
                    if (!charList.Contains(ln))
                        charList.Add(ln);
                }
            }
        }

        if (charList.Contains(tmpID))
            return true;

        return false;
    }

    /// <summary>
    /// リーダーチェック
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="type"></param>
    /// <param name="offset"></param>
    /// <returns></returns>
    public bool forceLeaderCheck(string itemId, int type, int offset)
    {
        // With offset -1 each force is tested through a recursive call with that force's index.
        if (offset == -1)
        {
            for (int a = 0; a < m_force.Count; a++)
            {
                if (forceLeaderCheck(itemId, type, a))
                    return true;
            }
            return false;
        }
        else
        {
            // Tests slot 0 of the force: type 0 compares its UnitNumber and type 1 its CharNumber.
            // An empty field or any other type gives false, so "0" never matches here.
            if (type == 0 && m_force[offset][0].UnitNumber != "0")
            {
                if (m_force[offset][0].UnitNumber == itemId) return true;
                return false;
            }
            else if (type == 1 && m_force[offset][0].CharNumber != "0")
            {
                if (m_force[offset][0].CharNumber == itemId) return true;
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// 使われてるインスタンスを取得する
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="offset"></param>
    /// <returns></returns>
    public ForceInfo_V3 forceSearchPart(string itemId, int offset)
    {
        // Returns the first slot holding itemId in any field. The returned object is the one
        // stored in m_force, so changes the caller makes to it change the lineup. Returns null
        // when nothing matches.
        if (offset == -1)
        {
            for (int a = 0; a < m_force.Count; a++)
            {
                for (int b = 0; b < m_force[a].Length; b++)
                {
                    if (m_force[a][b].UnitNumber == itemId)
                        return m_force[a][b];
                    if (m_force[a][b].CharNumber == itemId)
                        return m_force[a][b];
                    if (m_force[a][b].OpNumber == itemId)
                        return m_force[a][b];
                }
            }
        }
        else
        {
            for (int b = 0; b < m_force[offset].Length; b++)
            {
                if (m_force[offset][b].UnitNumber == itemId)
                    return m_force[offset][b];
                if (m_force[offset][b].CharNumber == itemId)
                    return m_force[offset][b];
                if (m_force[offset][b].OpNumber == itemId)
                    return m_force[offset][b];
            }
        }
        return null;
    }
	/// <param name="itemId"></param>
	/// <param name="offset"></param>
	/// <returns></returns>
	public MachineParameter_V3 forceSearchMachine(string itemId, int offset = -1)
    {
        // Same search as forceSearchPart, but returns a new MachineParameter_V3 built from slot
        // index and force index instead of the slot object.
        if (offset == -1)
        {
            for (int a = 0; a < m_force.Count; a++)
            {
                for (int b = 0; b < m_force[a].Length; b++)
                {
                    if (m_force[a][b].UnitNumber == itemId)
                        return MachineParameter_V3.createObject(b, a);
                    if (m_force[a][b].CharNumber == itemId)
                        return MachineParameter_V3.createObject(b, a);
                    if (m_force[a][b].OpNumber == itemId)
                        return MachineParameter_V3.createObject(b, a);
                }
            }
        }
        else
        {
            for (int b = 0; b < m_force[offset].Length; b++)
            {
                if (m_force[offset][b].UnitNumber == itemId)
                    return MachineParameter_V3.createObject(b, offset);
                if (m_force[offset][b].CharNumber == itemId)
                    return MachineParameter_V3.createObject(b, offset);
                if (m_force[offset][b].OpNumber == itemId)
                    return MachineParameter_V3.createObject(b, offset);
            }
        }
        return null;
    }

    /// <summary>
    /// 編成した部隊の総計パワー
    /// </summary>
    /// <returns>The total power.</returns>
    /// <param name="offset">Offset.</param>
    public int froreTotalPower(int offset)
    {
        // Sums getPower(null) over slots 0 to ForceSeqIndexMax - 1 that hold a unit, reading the
        // global instance's lineup rather than this object's.
        int count = 0;
        for (int a = 0; a < UserDef_V3.ForceSeqIndexMax; a++)
        {
            if (GlobalDatas_V3.m_userdata.m_force[offset][a].UnitNumber != "0")
            {
                count += MachineParameter_V3.createObject(a, offset).getPower(null);
            }
        }
        return count;
    }

    /// <summary>
    /// 指定した編成部隊のうち、指定位置で戦った場合に優位性が不利となる機体のPower合計
    /// 優位・不利・その他　のうち、不利となる機体は半減で計算
    /// </summary>
    /// <returns>The total power.</returns>
    /// <param name="offset">Offset.</param>
    public int forceTotalDecPower(int offset, byte in_location)
    {
        // Only units at a disadvantage at in_location contribute, each at half power with integer
        // division: a unit of power 301 adds 150. Units with neutral or positive rightness add
        // nothing.
        int power = 0;
        for (int a = 0; a < UserDef_V3.ForceSeqIndexMax; a++)
        {
            //機体が存在しない場合、加算なし
            if (GlobalDatas_V3.m_userdata.m_force[offset][a].UnitNumber == "0")
                continue;

            //優位性がマイナスの場合は戦力を半減させる
            if (getRightnessIncOrDec(in_location, MachineParameter_V3.createObject(a, offset).getRightness()) < 0)
            {
                // A second MachineParameter_V3 is built for the power read, separate from the one
                // used for the rightness test.
                power += MachineParameter_V3.createObject(a, offset).getPower(null) / 2;
            }
        }
        return power;
    }

    /// <summary>
    /// 指定した編成部隊のうち、指定位置で戦った場合に優位性が不利となる機体のDefence合計
    /// 優位・不利・その他　のうち、不利となる機体は半減で計算
    /// </summary>
    /// <returns>The total power.</returns>
    /// <param name="offset">Offset.</param>
    public int forceTotalDecDefense(int offset, byte in_location)
    {
        // Mirror of forceTotalDecPower using getDefence(null): disadvantaged units add half their
        // defence, rounded down, and the rest add nothing.
        int defense = 0;
        for (int a = 0; a < UserDef_V3.ForceSeqIndexMax; a++)
        {
            //機体が存在しない場合、加算なし
            if (GlobalDatas_V3.m_userdata.m_force[offset][a].UnitNumber == "0")
                continue;

            //優位性がマイナスの場合はディフェンスを半減させる
            if (getRightnessIncOrDec(in_location, MachineParameter_V3.createObject(a, offset).getRightness()) < 0)
            {
                defense += MachineParameter_V3.createObject(a, offset).getDefence(null) / 2;
            }
        }
        return defense;
    }

    /// <summary>
    /// 指定ロケーションで特定のロケーションには優位
    /// </summary>
    /// <param name="in_location"></param>
    /// <param name="in_rightnessType"></param>
    /// <returns></returns>
    int getRightnessIncOrDec(byte in_location, int in_rightnessType)
    {
        int result = 0;
        // BattleMath.Aptitude turns the rightness type into a bit mask. For each location one low
        // bit gives 0 and one high bit gives 1, tested in that order; when neither bit is set the
        // result is -1.
        int rightness = BattleMath.Aptitude[in_rightnessType];

        //陸
        if (in_location == 1)
        {
            // Location 1 reads bits 0 and 3, location 2 bits 1 and 4, and any other value bits 2
            // and 5. For location 1: mask 8 has only bit 3 and gives 1; mask 9 has both bits, bit
            // 0 is tested first, and the result is 0; mask 2 gives -1.
            if ((rightness & (1 << 0)) != 0)
            {
                result = 0;
            }
            else if ((rightness & (1 << 3)) != 0)
            {
                result = 1;
            }
            else
            {
                result = -1;
            }
        }
        //海
        else if (in_location == 2)
        {
            if ((rightness & (1 << 1)) != 0)
            {
                result = 0;
            }
            else if ((rightness & (1 << 4)) != 0)
            {
                result = 1;
            }
            else
            {
                result = -1;
            }
        }
        //その他
        else
        {
            if ((rightness & (1 << 2)) != 0)
            {
                result = 0;
            }
            else if ((rightness & (1 << 5)) != 0)
            {
                result = 1;
            }
            else
            {
                result = -1;
            }
        }

        return result;
    }
    /// <summary>
    /// 編成した部隊の総計ディフェンス
    /// </summary>
    /// <returns>The total defence.</returns>
    /// <param name="offset">Offset.</param>
    public int froreTotalDefence(int offset)
    {
        // Sums getDefence(null) over occupied slots, again reading the global instance's lineup.
        int count = 0;
        for (int a = 0; a < UserDef_V3.ForceSeqIndexMax; a++)
        {
            if (GlobalDatas_V3.m_userdata.m_force[offset][a].UnitNumber != "0")
            {
                count += MachineParameter_V3.createObject(a, offset).getDefence(null);
            }
        }
        return count;
    }
    /// <summary>
    /// 編成した部隊の総計コスト
    /// </summary>
    /// <returns>The total cost.</returns>
    /// <param name="offset">Offset.</param>
    public int froreTotalCost(int offset)
    {
        // Each of the fixed slots 0 to 6 is passed to getCost, whether it holds a unit or not.
        int count = 0;
        for (int a = 0; a < 7; a++)
        {
            count += MachineParameter_V3.createObject(a, offset).getCost();
        }
        return count;
    }
    /// <summary>
    /// 編成した部隊の総計ユニット
    /// </summary>
    /// <returns>The total deployment.</returns>
    /// <param name="offset">Offset.</param>
    public int froreTotalDeployment(int offset)
    {
        // Counts slots 0 to 5 for which isUnit is true; slot 6 is not counted.
        int count = 0;
        for (int a = 0; a < 6; a++)
        {
            count += MachineParameter_V3.createObject(a, offset).isUnit() ? 1 : 0;
        }
        return count;
    }
    /// <summary>
    /// 編成した部隊の最大コスト
    /// </summary>
    /// <returns>The max cost.</returns>
    /// <param name="offset">Offset.</param>
    public int froreMaxCost(int offset)
    {
        int count = 0;
        // The capacity comes from the machine built for slot 6, the same slot whose cost
        // froreTotalCost also includes.
        count = MachineParameter_V3.createObject(6, offset).getShipCost();
        return count;
    }
    /// <summary>
    /// 編成した部隊の最大ユニット
    /// </summary>
    /// <returns>The max deployment.</returns>
    /// <param name="offset">Offset.</param>
    public int froreMaxDeployment(int offset)
    {
        int count = 0;
        count = MachineParameter_V3.createObject(6, offset).getDeployment();
        return count;
    }
    /// <summary>
    /// 編成から対象のユニットを消す
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="offset"></param>
    public void forceRemove(string itemId, int offset)
    {
        // Clears only the first matching field, scanning slots in order and checking unit, then
        // character, then option in each slot; later matches are left alone.
        for (int a = 0; a < m_force[offset].Length; a++)
        {
            if (m_force[offset][a].UnitNumber == itemId)
            {
                // Removing a unit also clears the option part in that slot, while the slot's pilot
                // stays.
                m_force[offset][a].UnitNumber = "0";
                m_force[offset][a].OpNumber = "0";

                break;
            }
            if (m_force[offset][a].CharNumber == itemId)
            {
                m_force[offset][a].CharNumber = "0";
                break;
            }
            if (m_force[offset][a].OpNumber == itemId)
            {
                m_force[offset][a].OpNumber = "0";
                break;
            }
        }
    }
    /// <summary>
    /// forceInfoに登録されてる機体のIDを取得する
    /// </summary>
    public string GetLeaderForceItemID()
    {
        // m_force_id holds 1-based force numbers, so m_force_leader 1 matches entry 2 at position
        // 1 and returns m_force_item_id[1]. Returns "0" when no entry matches; an entry the loader
        // never filled comes back as null.
        for(int i = 0; i < m_force_id.Count; i++)
        {
            if(m_force_id[i] == m_force_leader + 1)
            {
                return m_force_item_id[i];
            }
        }
        return "0";
    }

    /// <summary>
    /// 編成情報を一気に削除する
    /// </summary>
    /// <param name="offset"></param>
    public void forceAllRemove(int offset)
    {
        // Empties every slot of one force, including OrderNumber, which the other removal methods
        // do not touch.
        for (int a = 0; a < m_force[offset].Length; a++)
        {
            m_force[offset][a].UnitNumber = "0";
            m_force[offset][a].CharNumber = "0";
            m_force[offset][a].OpNumber = "0";
            m_force[offset][a].OrderNumber = "0";
        }
    }
    /// <summary>
    /// 編成情報に空がないかチェックする
    /// </summary>
    /// <param name="offset"></param>
    /// <returns></returns>
    public bool forceCheckEmpty(int offset)
    {
        // Returns true only when every slot of the force has all four fields at "0"; the first
        // non-empty field returns false.
        for (int a = 0; a < m_force[offset].Length; a++)
        {
            // For offset 7 the field checks are skipped and the method returns true once the loop
            // ends.
            if (offset != 7)
            {
                if (m_force[offset][a].UnitNumber != "0")
                    return false;
                if (m_force[offset][a].CharNumber != "0")
                    return false;
                if (m_force[offset][a].OpNumber != "0")
                    return false;
                if (m_force[offset][a].OrderNumber != "0")
                    return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 編成に使われてるユニット名のみ検索する
    /// </summary>
    /// <returns></returns>
    public System.Collections.Generic.List<string> forceSearchUnit()
    {
        // Distinct non-empty unit ids from all forces in first-seen order, scanning forces and
        // then slots.
        System.Collections.Generic.List<string> retList = new System.Collections.Generic.List<string>();

        for (int a = 0; a < m_force.Count; a++)
        {
            foreach (ForceInfo_V3 forceInfo in m_force[a])
            {
                if (!retList.Contains(forceInfo.UnitNumber) && forceInfo.UnitNumber != "0")
                {
                    retList.Add(forceInfo.UnitNumber);
                }
            }
        }

        return retList;
    }

    /// <summary>
    /// 編成に使われてるキャラ名のみ検索する
    /// </summary>
    /// <returns></returns>
    public System.Collections.Generic.List<string> forceSearchChar()
    {
        // Same as forceSearchUnit for CharNumber, so leader, ship and sub-pilot slots are all
        // included.
        System.Collections.Generic.List<string> retList = new System.Collections.Generic.List<string>();

        for (int a = 0; a < m_force.Count; a++)
        {
            foreach (ForceInfo_V3 forceInfo in m_force[a])
            {
                if (!retList.Contains(forceInfo.CharNumber) && forceInfo.CharNumber != "0")
                {
                    retList.Add(forceInfo.CharNumber);
                }
            }
        }

        return retList;
    }

    /// <summary>
    /// 編成に使われてるオプションパーツ名のみ検索する
    /// </summary>
    /// <returns></returns>
    public System.Collections.Generic.List<string> forceSearchOption()
    {
        // Same as forceSearchUnit for OpNumber.
        System.Collections.Generic.List<string> retList = new System.Collections.Generic.List<string>();

        for (int a = 0; a < m_force.Count; a++)
        {
            foreach (ForceInfo_V3 forceInfo in m_force[a])
            {
                if (!retList.Contains(forceInfo.OpNumber) && forceInfo.OpNumber != "0")
                {
                    retList.Add(forceInfo.OpNumber);
                }
            }
        }

        return retList;
    }


    /// <summary>
    /// 編成情報をサーバに送るためにデータを作る
    /// </summary>
    /// <returns></returns>
    public PrilaLio.GameConnectProt.v3_force_save_data_ace setForceToGSS(int index)
    {
        // Builds the save record for one force. index is zero-based and is sent as force_index
        // index + 1; the id arrays of the new record are written by position, so they must already
        // exist at full length.
        PrilaLio.GameConnectProt.v3_force_save_data_ace result = new PrilaLio.GameConnectProt.v3_force_save_data_ace();
		result.force_index = (byte)(index + 1);
        // force_id comes from m_force_item_id and is null for a force the loader never received.
        result.force_id = GlobalDatas_V3.m_userdata.m_force_item_id[index];
        // Slots 0 to 5 copy unit, pilot and option part into the first six positions of the
        // matching arrays.
        for (int subIndex = 0; subIndex < 6; subIndex++)
        {
            result.unit_user_item_ids[subIndex] = GlobalDatas_V3.m_userdata.m_force[index][subIndex].UnitNumber;
            result.character_user_item_ids[subIndex] = GlobalDatas_V3.m_userdata.m_force[index][subIndex].CharNumber;
            result.option_part_user_item_ids[subIndex] = GlobalDatas_V3.m_userdata.m_force[index][subIndex].OpNumber;
        }
        // Ship and leader slots go into their own fields, matching the ship and leader passes of
        // the full load.
        result.ship_user_item_id = GlobalDatas_V3.m_userdata.m_force[index][UserDef_V3.ForceSeqIndexShip].UnitNumber;
        result.ship_character_user_item_id = GlobalDatas_V3.m_userdata.m_force[index][UserDef_V3.ForceSeqIndexShip].CharNumber;
        result.ship_option_part_user_item_id = GlobalDatas_V3.m_userdata.m_force[index][UserDef_V3.ForceSeqIndexShip].OpNumber;
        result.leader_id = GlobalDatas_V3.m_userdata.m_force[index][UserDef_V3.ForceSeqIndexLeader].UnitNumber;
        result.leader_character_id = GlobalDatas_V3.m_userdata.m_force[index][UserDef_V3.ForceSeqIndexLeader].CharNumber;
        result.leader_option_part = GlobalDatas_V3.m_userdata.m_force[index][UserDef_V3.ForceSeqIndexLeader].OpNumber;
        // The server array stores the sub-pilots of slots 8–16 at positions 6–14 (slot i at
        // i - 2), and this mapping must stay in step with createForceItemID and the loader.
        result.character_user_item_ids[6] = GlobalDatas_V3.m_userdata.m_force[index][8].CharNumber;
        result.character_user_item_ids[7] = GlobalDatas_V3.m_userdata.m_force[index][9].CharNumber;
        result.character_user_item_ids[8] = GlobalDatas_V3.m_userdata.m_force[index][10].CharNumber;
        result.character_user_item_ids[9] = GlobalDatas_V3.m_userdata.m_force[index][11].CharNumber;
        result.character_user_item_ids[10] = GlobalDatas_V3.m_userdata.m_force[index][12].CharNumber;
        result.character_user_item_ids[11] = GlobalDatas_V3.m_userdata.m_force[index][13].CharNumber;
        result.character_user_item_ids[12] = GlobalDatas_V3.m_userdata.m_force[index][14].CharNumber;
        result.character_user_item_ids[13] = GlobalDatas_V3.m_userdata.m_force[index][15].CharNumber;
        result.character_user_item_ids[14] = GlobalDatas_V3.m_userdata.m_force[index][16].CharNumber;

        return result;
    }
    /// <summary>
    /// 編成情報をサーバに送るためにデータを作る
    /// </summary>
    /// <returns></returns>
    public PrilaLio.GameConnectProt.v3_save_force_ace_Q createForceItemID(System.Collections.Generic.List<bool> checkBool = null)
    {
        // checkBool selects which of the three forces to include, and null means all three. It
        // must hold at least three entries, because positions 0, 1 and 2 are read.
        if (checkBool == null)
            checkBool = new System.Collections.Generic.List<bool> { true, true, true };

        PrilaLio.GameConnectProt.v3_save_force_ace_Q result = new PrilaLio.GameConnectProt.v3_save_force_ace_Q();

        // The request is prepared for as many records as there are true entries, and
        // forceIndexCount packs the chosen forces without gaps: {false, true, true} makes two
        // records, force 2 at position 0 and force 3 at position 1.
        int checkCount = 0;
        for (int aCount = 0; aCount < checkBool.Count; aCount++)
        {
            if (checkBool[aCount])
                checkCount++;
        }
        result.make_force(checkCount);

        int forceIndexCount = 0;

        if (checkBool[0])
        {
            result.force[forceIndexCount].force_index = 1;
            for (int i = 0; i < UserDef_V3.ForceCharacterStd; i++)
            {
                result.force[forceIndexCount].unit_user_item_ids[i] = GlobalDatas_V3.m_userdata.m_force[0][i].UnitNumber;
                result.force[forceIndexCount].character_user_item_ids[i] = GlobalDatas_V3.m_userdata.m_force[0][i].CharNumber;
                result.force[forceIndexCount].option_part_user_item_ids[i] = GlobalDatas_V3.m_userdata.m_force[0][i].OpNumber;
            }
            // Sub-pilot slots from 8 on are written at position i - 2. For force 0 the slot is
            // chosen through UserDef_V3.ForceSubCharacter[i], while forces 1 and 2 read slot i
            // directly.
            for (int i = 8; i < GlobalDatas_V3.m_userdata.m_force[0].Length; i++)
            {
                result.force[forceIndexCount].character_user_item_ids[i - 2] = GlobalDatas_V3.m_userdata.m_force[0][UserDef_V3.ForceSubCharacter[i]].CharNumber;
            }
            result.force[forceIndexCount].ship_user_item_id = GlobalDatas_V3.m_userdata.m_force[0][UserDef_V3.ForceSeqIndexShip].UnitNumber;
            result.force[forceIndexCount].ship_character_user_item_id = GlobalDatas_V3.m_userdata.m_force[0][UserDef_V3.ForceSeqIndexShip].CharNumber;
            result.force[forceIndexCount].ship_option_part_user_item_id = GlobalDatas_V3.m_userdata.m_force[0][UserDef_V3.ForceSeqIndexShip].OpNumber;
            result.force[forceIndexCount].leader_id = GlobalDatas_V3.m_userdata.m_force[0][UserDef_V3.ForceSeqIndexLeader].UnitNumber;
            result.force[forceIndexCount].leader_character_id = GlobalDatas_V3.m_userdata.m_force[0][UserDef_V3.ForceSeqIndexLeader].CharNumber;
            result.force[forceIndexCount].leader_option_part = GlobalDatas_V3.m_userdata.m_force[0][UserDef_V3.ForceSeqIndexLeader].OpNumber;
            forceIndexCount++;
        }
        // Second force, same layout with force_index 2.
        if (checkBool[1])
        {
            result.force[forceIndexCount].force_index = 2;
            for (int i = 0; i < UserDef_V3.ForceCharacterStd; i++)
            {
                result.force[forceIndexCount].unit_user_item_ids[i] = GlobalDatas_V3.m_userdata.m_force[1][i].UnitNumber;
                result.force[forceIndexCount].character_user_item_ids[i] = GlobalDatas_V3.m_userdata.m_force[1][i].CharNumber;
                result.force[forceIndexCount].option_part_user_item_ids[i] = GlobalDatas_V3.m_userdata.m_force[1][i].OpNumber;
            }
            for (int i = 8; i < GlobalDatas_V3.m_userdata.m_force[1].Length; i++)
            {
                result.force[forceIndexCount].character_user_item_ids[i - 2] = GlobalDatas_V3.m_userdata.m_force[1][i].CharNumber;
            }
            result.force[forceIndexCount].ship_user_item_id = GlobalDatas_V3.m_userdata.m_force[1][UserDef_V3.ForceSeqIndexShip].UnitNumber;
            result.force[forceIndexCount].ship_character_user_item_id = GlobalDatas_V3.m_userdata.m_force[1][UserDef_V3.ForceSeqIndexShip].CharNumber;
            result.force[forceIndexCount].ship_option_part_user_item_id = GlobalDatas_V3.m_userdata.m_force[1][UserDef_V3.ForceSeqIndexShip].OpNumber;
            result.force[forceIndexCount].leader_id = GlobalDatas_V3.m_userdata.m_force[1][UserDef_V3.ForceSeqIndexLeader].UnitNumber;
            result.force[forceIndexCount].leader_character_id = GlobalDatas_V3.m_userdata.m_force[1][UserDef_V3.ForceSeqIndexLeader].CharNumber;
            result.force[forceIndexCount].leader_option_part = GlobalDatas_V3.m_userdata.m_force[1][UserDef_V3.ForceSeqIndexLeader].OpNumber;
            forceIndexCount++;
        }
        // Third force, same layout with force_index 3.
        if (checkBool[2])
        {
            result.force[forceIndexCount].force_index = 3;
            for (int i = 0; i < UserDef_V3.ForceCharacterStd; i++)
            {
                result.force[forceIndexCount].unit_user_item_ids[i] = GlobalDatas_V3.m_userdata.m_force[2][i].UnitNumber;
                result.force[forceIndexCount].character_user_item_ids[i] = GlobalDatas_V3.m_userdata.m_force[2][i].CharNumber;
                result.force[forceIndexCount].option_part_user_item_ids[i] = GlobalDatas_V3.m_userdata.m_force[2][i].OpNumber;
            }
            for (int i = 8; i < GlobalDatas_V3.m_userdata.m_force[2].Length; i++)
            {
                result.force[forceIndexCount].character_user_item_ids[i - 2] = GlobalDatas_V3.m_userdata.m_force[2][i].CharNumber;
            }
            result.force[forceIndexCount].ship_user_item_id = GlobalDatas_V3.m_userdata.m_force[2][UserDef_V3.ForceSeqIndexShip].UnitNumber;
            result.force[forceIndexCount].ship_character_user_item_id = GlobalDatas_V3.m_userdata.m_force[2][UserDef_V3.ForceSeqIndexShip].CharNumber;
            result.force[forceIndexCount].ship_option_part_user_item_id = GlobalDatas_V3.m_userdata.m_force[2][UserDef_V3.ForceSeqIndexShip].OpNumber;
            result.force[forceIndexCount].leader_id = GlobalDatas_V3.m_userdata.m_force[2][UserDef_V3.ForceSeqIndexLeader].UnitNumber;
            result.force[forceIndexCount].leader_character_id = GlobalDatas_V3.m_userdata.m_force[2][UserDef_V3.ForceSeqIndexLeader].CharNumber;
            result.force[forceIndexCount].leader_option_part = GlobalDatas_V3.m_userdata.m_force[2][UserDef_V3.ForceSeqIndexLeader].OpNumber;
            forceIndexCount++;
        }
        return result;
    }

    public AceUnitData searchItemIDAceUnitSaveData(string item_id)
    {
        // Returns null for "0" or when nothing matches; null list entries are skipped and the
        // first matching item_id wins.
        if (item_id == "0")
            return null;
        for (int a = 0; a < m_aceUnits.Count; a++)
        {
            AceUnitData total = m_aceUnits[a];
            if (total == null)
                continue;
            if (total.item_id == item_id)
                return total;
        }
        return null;
    }

    public AceCharData searchItemIDAceCharaSaveData(string item_id)
    {
        // Same lookup over m_aceChars: null for "0" or no match, null entries skipped, first match
        // returned.
        if (item_id == "0")
            return null;
        for (int a = 0; a < m_aceChars.Count; a++)
        {
            AceCharData total = m_aceChars[a];
            if (total == null)
                continue;
            if (total.item_id == item_id)
                return total;
        }
        return null;
    }


    public System.Collections.Generic.List<string> searchItemIDAceUnitList()
    {
        // Distinct ids of owned ace units divided by 10, as strings: ids 3012345 and 3012349 both
        // give "301234", which appears once.
        System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
        foreach (AceUnitData value in m_aceUnits)
        {
            if (value == null)
                continue;
            string ss = (value.id / 10).ToString();
            if (!result.Contains(ss))
                result.Add(ss);
        }
        return result;
    }

    public System.Collections.Generic.List<string> searchItemIDAceCharaList()
    {
        // Same reduction for ace characters: id divided by 10, stored as a string, each value
        // once.
        System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
        foreach (AceCharData value in m_aceChars)
        {
            if (value == null)
                continue;
            string ss = (value.id / 10).ToString();
            if (!result.Contains(ss))
                result.Add(ss);
        }
        return result;
    }

    //ForceNo
    public AceUnitData searchForceIndexAceUnitSaveData(byte force_index)
    {
        AceUnitData ret = null;
        // Reads the leader slot of the given force; returns null for an empty slot or a unit that
        // is not in m_aceUnits.
        string item_id = m_force[force_index][UserDef_V3.ForceSeqIndexLeader].UnitNumber;
        if (item_id == "0")
            return null;
        for (int a = 0; a < m_aceUnits.Count; a++)
        {
            if (m_aceUnits[a] == null)
                continue;
            if (m_aceUnits[a].item_id == item_id)
                return m_aceUnits[a];
        }
        return ret;
    }

    //ForceNo
    public AceCharData searchForceIndexAceCharaSaveData(int force_index)
    {
        AceCharData ret = null;
        // Same lookup for the leader pilot; forceCharacterCheck uses it when checking a single
        // force.
        string item_id = m_force[force_index][UserDef_V3.ForceSeqIndexLeader].CharNumber;
        if (item_id == "0")
            return null;
        for (int a = 0; a < m_aceChars.Count; a++)
        {
            if (m_aceChars[a] == null)
                continue;
            if (m_aceChars[a].item_id == item_id)
                return m_aceChars[a];
        }
        return ret;
    }

    /// <summary>
    /// 現在保持してるMSの数を参照する
    /// </summary>
    public int searchAppliIDUnitSaveData(string appli_item_id)
    {
        // Counts owned standard units whose master id equals the parsed appli_item_id, and "0"
        // gives 0 without scanning. int.Parse runs for every entry and throws on non-numeric text.
        int OwnedNum = 0;
        if (appli_item_id == "0")
            return 0;
        for (int a = 0; a < GlobalDatas.m_userdata.m_units.Count; a++)
        {
            if (GlobalDatas.m_userdata.m_units[a] == null)
                continue;
            if (GlobalDatas.m_userdata.m_units[a].id == int.Parse(appli_item_id))
                OwnedNum += 1;
        }
        return OwnedNum;
    }

    /// <summary>
    /// 現在保持してるキャラの数を参照する
    /// </summary>
    public int searchAppliIDCharaSaveData(string appli_item_id)
    {
        // Same count over standard characters: "0" gives 0, and each entry compares its id with
        // the parsed value.
        int OwnedNum = 0;
        if (appli_item_id == "0")
            return 0;

        for (int a = 0; a < GlobalDatas.m_userdata.m_chars.Count; a++)
        {
            if(GlobalDatas.m_userdata.m_chars[a] == null)
                continue;
            if (GlobalDatas.m_userdata.m_chars[a].id == int.Parse(appli_item_id))
                OwnedNum += 1;

        }
        return OwnedNum;
    }

    /// <summary>
    /// 現在保持してるMSを参照する
    /// </summary>
    public System.Collections.Generic.List<string> searchAppliIDUnitListData(string appli_item_id)
    {
        // "0" returns null rather than an empty list, so callers must test for null; otherwise the
        // user item ids of all matching units are returned.
        if (appli_item_id == "0")
            return null;

        System.Collections.Generic.List<string> OwnedList = new System.Collections.Generic.List<string>();
        for (int a = 0; a < GlobalDatas.m_userdata.m_units.Count; a++)
        {
            if (GlobalDatas.m_userdata.m_units[a] == null)
                continue;
            if (GlobalDatas.m_userdata.m_units[a].id == int.Parse(appli_item_id))
                OwnedList.Add(GlobalDatas.m_userdata.m_units[a].item_id);
        }
        return OwnedList;
    }

    /// <summary>
    /// 現在保持してるキャラを参照する
    /// </summary>
    public System.Collections.Generic.List<string> searchAppliIDCharaListData(string appli_item_id)
    {
        // Same as the unit version: null for "0", otherwise the user item ids of every matching
        // standard character.
        if (appli_item_id == "0")
            return null;

        System.Collections.Generic.List<string> OwnedList = new System.Collections.Generic.List<string>();
        for (int a = 0; a < GlobalDatas.m_userdata.m_chars.Count; a++)
        {
            if (GlobalDatas.m_userdata.m_chars[a] == null)
                continue;
            if (GlobalDatas.m_userdata.m_chars[a].id == int.Parse(appli_item_id))
                OwnedList.Add(GlobalDatas.m_userdata.m_chars[a].item_id);
        }
        return OwnedList;
    }



    public string searchAppliIDV3UserItemID(string appli_item_id)
    {
        // Returns the stored item's item_id when the key exists and "0" otherwise.
        if (appli_item_id == "0")
            return "0";
        if (!m_v3ItemDatas.ContainsKey(appli_item_id))
            return "0";
        return m_v3ItemDatas[appli_item_id].item_id;
    }
    public int searchAppliIDV3ItemSaveData(string appli_item_id)
    {
        // Quantity held; 0 for "0" or an id not in m_v3ItemDatas.
        if (appli_item_id == "0")
            return 0;
        if (!m_v3ItemDatas.ContainsKey(appli_item_id))
            return 0;
        return m_v3ItemDatas[appli_item_id].m_num;
    }
    public V3ItemData searchAppliIDV3ItemGetSaveData(string appli_item_id)
    {
        if (appli_item_id == "0")
            return null;
        if (!m_v3ItemDatas.ContainsKey(appli_item_id))
            return null;
        return m_v3ItemDatas[appli_item_id];
    }
	//ForceNo
	public System.Collections.Generic.List<V3ItemData> searchAppliIDV3ItemGetSaveDatas(System.Collections.Generic.List<string> appli_item_ids)
    {
        // Keeps input order and repeats, skipping "0" and any id that is not held.
        System.Collections.Generic.List<V3ItemData> list = new System.Collections.Generic.List<V3ItemData>();
        foreach (string appli_item_id in appli_item_ids)
        {
            if (appli_item_id == "0")
                continue;
            if (!m_v3ItemDatas.ContainsKey(appli_item_id))
                continue;
            list.Add(m_v3ItemDatas[appli_item_id]);
        }
        return list;
    }


    //ResultCheck専用
    public byte isForceError(int offset)
    {
        // Checks run in sequence and each failing check overwrites result, so the last failing one
        // decides. An empty force gives 6 (or 9 when it has a force id) even if earlier checks
        // failed, and a missing ship (2) outranks a missing leader (1).
        byte result = 0;

        //無しが含まれる
        for (int a = 0; a < 7; a++)
        {
            //MSは空で、キャラが入ってる所
            if (GlobalDatas_V3.m_userdata.m_force[offset][a].UnitNumber == "0" &&
                GlobalDatas_V3.m_userdata.m_force[offset][a].CharNumber != "0")
            {
                // Code 5: some slot among 0 to 6 has a pilot but no unit.
                result = 5;
            }
        }
        // GetCurrentForceParams must return at least seven machine parameters; the first seven are
        // used for the cost and wake checks.
        var pMs = EditGroupPanelController_V3.GetCurrentForceParams(offset);
        var pShip = new MachineParameter_V3[7];
        for (int i = 0; i < 7; ++i)
        {
            pShip[i] = pMs[i];
        }

        
        //コスト使用量

        short addUnitCost = 0;
        // The total cost is summed in a short over all seven machines, the ship slot included.
        foreach (var v in pShip)
        {
            addUnitCost += v.getCost();
        }
        
        // Code 4: some machine needs more wake than it has.
        for(int i=0;i<pShip.Length;++i)
        {
            if (pShip[i].m_unit.getNeedWake() > pShip[i].getWake(null)) // 必要WAKE > WAKE
            {
                result = 4;
            }
        }

        // Code 3: total cost above the ship's cost limit. This check is skipped while the loaded
        // scene is ResultScene_V3.
        if (addUnitCost > pShip[UserDef_V3.ForceSeqIndexShip].getShipCost() && UnityEngine.Application.loadedLevelName != "ResultScene_V3")
        {
            result = 3;
        }

        //凡ミス防止のチェック
        //リーダー
        if (long.Parse(GlobalDatas_V3.m_userdata.m_force[offset][UserDef_V3.ForceSeqIndexLeader].UnitNumber) <= 0)
        {
            // Code 1: the leader unit or leader pilot field parses to 0 or less. Both fields must
            // be numeric strings, or long.Parse throws.
            result = 1;
        }
        //オペ
        if (long.Parse(GlobalDatas_V3.m_userdata.m_force[offset][UserDef_V3.ForceSeqIndexLeader].CharNumber) <= 0)
        {
            result = 1;
        }
        //シップ
        if (long.Parse(GlobalDatas_V3.m_userdata.m_force[offset][UserDef_V3.ForceSeqIndexShip].UnitNumber) <= 0)
        {
            result = 2;
        }

        // An empty force with a force id other than "0" gives 9, and any other empty force gives
        // 6; a null force id compares unequal to "0" and so gives 9.
        if (GlobalDatas_V3.m_userdata.forceCheckEmpty(offset) && GlobalDatas_V3.m_userdata.m_force_item_id[offset] != "0")
        {
            result = 9;
        }
        else if (GlobalDatas_V3.m_userdata.forceCheckEmpty(offset))
        {
            result = 6;
        }
        
        // The force's sortie flag is set only when no check failed. The return value is 1 for no
        // error and 0 otherwise, so the specific code in result is not returned to the caller.
        GlobalDatas_V3.m_userdata.m_sortie_flag[offset] = result == 0 ? true : false;
        return (byte)(result == 0 ? 1 : 0);
    }
    /// <summary>
    /// MSリストに入れているかチェックする
    /// </summary>
    /// <returns></returns>
    public bool lock_mslist_check()
    {
        // True when any standard unit has lock_flag MS_SLOT_ON.
        for (int a = 0; a < GlobalDatas.m_userdata.m_units.Count; a++)
        {
            if (GlobalDatas.m_userdata.m_units[a].lock_flag == UserDef.MS_SLOT_ON)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// MSリストから削除する
    /// </summary>
    /// <param name="item_id"></param>
    public void lock_release_ms(string item_id)
    {
        // Clears the lock flag of the first unit with this m_item_id only; any later unit with the
        // same id keeps its flag.
        for (int a = 0; a < GlobalDatas.m_userdata.m_units.Count; a++)
        {
            if (GlobalDatas.m_userdata.m_units[a].m_item_id == item_id)
            {
                GlobalDatas.m_userdata.m_units[a].lock_flag = UserDef.MS_SLOT_OFF;
                break;
            }
        }
    }
    /// <summary>
    /// MSリストからまとめて削除する
    /// </summary>
    public void lock_allRelease_ms()
    {
        for (int a = 0; a < GlobalDatas.m_userdata.m_units.Count; a++)
        {
            GlobalDatas.m_userdata.m_units[a].lock_flag = UserDef.MS_SLOT_OFF;
        }
    }
    /// <summary>
    /// キャラリストに入れているかチェックする
    /// </summary>
    /// <returns></returns>
    public bool lock_charlist_check()
    {
        // Characters for which LocalSaveData.isOpratorCheck returns true are ignored even when
        // locked.
        for (int a = 0; a < GlobalDatas.m_userdata.m_chars.Count; a++)
        {
            if (GlobalDatas.m_userdata.m_chars[a].lock_flag == UserDef.MS_SLOT_ON && !LocalSaveData.isOpratorCheck(GlobalDatas.m_userdata.m_chars[a].item_id))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// キャラリストから削除する
    /// </summary>
    /// <param name="item_id"></param>
    public void lock_release_char(string item_id)
    {
        // Clears the lock flag of the first matching character only, like the unit version.
        for (int a = 0; a < GlobalDatas.m_userdata.m_chars.Count; a++)
        {
            if (GlobalDatas.m_userdata.m_chars[a].m_item_id == item_id)
            {
                GlobalDatas.m_userdata.m_chars[a].lock_flag = UserDef.MS_SLOT_OFF;
                break;
            }
        }
    }
    /// <summary>
    /// キャラリストからまとめて削除する
    /// </summary>
    public void lock_allRelease_char()
    {
        for (int a = 0; a < GlobalDatas.m_userdata.m_chars.Count; a++)
        {
            GlobalDatas.m_userdata.m_chars[a].lock_flag = UserDef.MS_SLOT_OFF;
        }
    }

    /// <summary>
    /// 指定したユーザーアイテムIDから出撃用機体IDを取得する
    /// </summary>
    /// <param name="item_id">ユーザーアイテムID</param>
    /// <returns>出撃用機体ID</returns>
    public long getItemIDToAceCharID(string item_id)
    {
        // Returns 0 when item_id is "0" or is not among the ace characters.
        AceCharData data = searchItemIDAceCharaSaveData(item_id);
        if (data == null)
            return 0;
        return data.id;
    }


    /// <summary>
    /// 指定したユーザアイテムIDが編成に使われているかチェックする
    /// </summary>
    /// <param name="item_id">ユーザーアイテムID</param>
    /// <returns></returns>
    public bool isCheckForce_item_id(string item_id)
    {
        // Same scan as forceCheck with offset -1, so "0" matches any empty field.
        for (int a = 0; a < m_force.Count; a++)
        {
            for (int b = 0; b < m_force[a].Length; b++)
            {
                if (m_force[a][b].UnitNumber == item_id)
                    return true;
                if (m_force[a][b].CharNumber == item_id)
                    return true;
                if (m_force[a][b].OpNumber == item_id)
                    return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 指定したアイテムIDが編成に使われているかチェックする
    /// </summary>
    /// <param name="app_id">IDが最低8ケタ以上必要</param>
    /// <returns></returns>
    public bool isCheckForce_app_id(int app_id)
    {
        // Compares master ids rather than user item ids: each slot's ids are resolved through the
        // ace lists and the standard ship, unit, character and option data, and any resolved id
        // equal to app_id returns true.
        for (int o = 0; o < m_force.Count; o++)
        {
            for (int a = 0; a < m_force[o].Length; a++)
            {
                AceUnitData AceUnitsaveData = GlobalDatas_V3.m_userdata.searchItemIDAceUnitSaveData(m_force[o][a].UnitNumber);
                if (AceUnitsaveData != null && AceUnitsaveData.id == app_id)
                    return true;
                // The ace pilot lookup is given CharNumber, so it matches a pilot placed in the
                // slot's pilot field.
                AceCharData AceCharsaveData = GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData(m_force[o][a].CharNumber);
                if (AceCharsaveData != null && AceCharsaveData.id == app_id)
                    return true;


                // UnitNumber is tried both as a ship and as a standard unit, so one check covers
                // the ship slot and the unit slots.
                ShipData shipsaveData = GlobalDatas.m_userdata.searchItemIDShipSaveData(m_force[o][a].UnitNumber);
                if (shipsaveData != null && shipsaveData.id == app_id)
                    return true;
                UnitData unitsaveData = GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_force[o][a].UnitNumber);
                if (unitsaveData != null && unitsaveData.id == app_id)
                    return true;
                CharData charsaveData = GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_force[o][a].CharNumber);
                if (charsaveData != null && charsaveData.id == app_id)
                    return true;
                OpData opsaveData = GlobalDatas.m_userdata.searchItemIDOpSaveData(m_force[o][a].OpNumber);
                if (opsaveData != null && opsaveData.id == app_id)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 指定したアイテムIDを所持しているかチェックする
    /// </summary>
    /// <param name="app_id">IDが最低8ケタ以上必要</param>
    /// <returns></returns>
    public bool isCheckPossession_app_id(int app_id)
    {
        // The size of app_id picks the list to scan, with exclusive lower bounds: 35000000 scans
        // units, 80000000 itself falls into the character range, and anything at or below 10000000
        // returns false without scanning.
        if (app_id > 80000000)
        {
            //所持アイテム
            for (int i = 0; i < GlobalDatas.m_userdata.m_items.Count; i++)
            {
                if (GlobalDatas.m_userdata.m_items[i].id == app_id)
                    return true;
            }
        }
        else if (app_id > 40000000)
        {
            //所持キャラクター
            for (int i = 0; i < GlobalDatas.m_userdata.m_chars.Count; i++)
            {
                if (GlobalDatas.m_userdata.m_chars[i].id == app_id)
                    return true;
            }
        }
        else if (app_id > 30000000)
        {
            //所持機体
            for (int i = 0; i < GlobalDatas.m_userdata.m_units.Count; i++)
            {
                if (GlobalDatas.m_userdata.m_units[i].id == app_id)
                    return true;
            }

        }
        else if (app_id > 20000000)
        {
            //所持母艦
            for (int i = 0; i < GlobalDatas.m_userdata.m_ships.Count; i++)
            {
                if (GlobalDatas.m_userdata.m_ships[i].id == app_id)
                    return true;
            }

        }
        else if (app_id > 10000000)
        {
            //所持オプション
            for (int i = 0; i < GlobalDatas.m_userdata.m_ops.Count; i++)
            {
                if (GlobalDatas.m_userdata.m_ops[i].id == app_id)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 保持している消費BP回復アイテムの総数を返す
    /// </summary>
    /// <returns>保有数</returns>
    public int GetBPItemTotalNum()
    {
        // Sum of the three counters as last set by the item-list loader; a counter its item never
        // set stays 0.
        return currentBPItemNum[0] + currentBPItemNum[1] + currentBPItemNum[2];
    }
}
