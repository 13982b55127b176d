/*
 * Holds one player's profile, currencies, owned units, ships, characters, option parts and items,
 * plus a list of force formations. The data is filled from server replies: the full-save overload
 * of createDataToServer replaces every inventory list first and then resolves each force's item
 * ids against those lists, so that order must be kept. The smaller load overloads and loadUserData
 * each refresh just one part. Action energy is not stored as a live value; it is worked out on
 * each read from a saved value, the server timestamps and the device clock. Force queries, lock
 * helpers and possession checks scan these lists by string item id, where "0" marks an empty slot,
 * and many of them go through GlobalDatas.m_userdata rather than this instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UserData
{
/********************************************
	パブリック変数
********************************************/
	public long m_userID;
	public int data_version = 4;
	
	/// <summary>
	/// Energy value at m_baseTime. It is written only through updateTime or the LoaclPoint setter,
	/// and read back with regeneration added.
	/// </summary>
	float m_actionEN;
	public float m_maxEN = 40f;
	public short m_coin;
	
	public short m_colonyLevel;
	public int m_colonyExp;
	public int m_colonyNextExp;
	
	public string m_userName = string.Empty;
	public int m_capital;
	public int m_capital_before;
	public int m_money;
	public short m_coliseum;
	public short m_free_ticket; //フリーガチャチケット
	public short m_gold_ticket; //ゴールドガチャチケット
	public short m_design_num; //チーム編成変更権
	public short m_flea_market_free;
	public short m_flea_market_pay;
	public short m_platinum_ticket; //プラチナガチャチケット

	public int m_colosseum_level;
	public int m_colosseum_exp;
	public int m_colosseum_win;
	public byte m_friend_num;	// フレンド枠解放
	public byte m_friend_max;	// フレンド登録限界数
	public short m_unit_storage;
	public short m_ship_storage;
	public short m_char_storage;
	public short m_op_storage;
	public byte m_gj_point;
	public short m_background_id;
	public int m_operator_id;
	/// <summary>
	/// Item ids are kept as strings throughout, and "0" means none.
	/// </summary>
	public string m_operator_item_id = "0";
	
	public short m_gpoint;
	public byte m_chaligeMax = 3;
	public short m_chaliging;
	public short m_challengMissionNum;
	
	public List<UnitData> m_units = new List<UnitData>();
	public List<CharData> m_chars = new List<CharData>();
	public List<OpData> m_ops = new List<OpData>();
	public List<ShipData> m_ships = new List<ShipData>();
	public List<ItemData> m_items = new List<ItemData>();

	/// <summary>
	/// Each entry is one force of 16 slots. The full-save load fills slots 0 to 5 with unit
	/// entries, slot 6 with the ship (its ship id in UnitNumber) and slots 7 to 15 with extra
	/// characters.
	/// </summary>
	public List<ForceInfo[]> m_force = new List<ForceInfo[]>();
	/// <summary>
	/// Parallel to m_force_id. Both are cleared and refilled in server order by the full-save load.
	/// </summary>
	public List<string> m_force_item_id = new List<string>();
	public List<byte> m_force_id = new List<byte>();

	public List<StageState> m_stageOpenFlag = new List<StageState>();
	
	/// <summary>
	/// Server time that the saved energy in m_actionEN refers to.
	/// </summary>
	public DateTime m_baseTime = DateTime.Now;
	/// <summary>
	/// Server time at the last sync. m_localTime records the device clock at that same moment, so
	/// the difference gives the time elapsed since then.
	/// </summary>
	public DateTime m_baseMathTime = DateTime.Now;
	public DateTime m_localTime = DateTime.Now;
	
	public DateTime endTime = DateTime.Now;
	
	public byte m_multi_user_num;
	
	public int shortcutTime = 0;
	public int needGP = 0;
	
	/// <summary>
	/// Builds three empty forces of 16 slots each, then sets starting values for a new player.
	/// </summary>
	public UserData(){
		for(int i = 0; i < 3; i++){
			m_force.Add(new ForceInfo[16]);
			for(int j = 0;j < 16; j++){
				m_force[i][j] = new ForceInfo();
			}
		}
		m_stageOpenFlag = new List<StageState>();
		
		m_coin = 10;

		// Goes through the setter, so the 50 is clamped against m_maxEN. The field initializer has
		// already set m_maxEN to 40 by this point.
		LoaclPoint = 50f;
		m_maxEN = 40f;
		m_colonyLevel = 1;
		m_colonyExp = 0;
		m_colonyNextExp = 1000;
		m_friend_max = 5;
		m_unit_storage = 30;
		m_ship_storage = 3;
		m_char_storage = 30;
		m_op_storage = 20;
		m_friend_num = 1;
		m_multi_user_num = 0;
	}
	
		/// <summary>
		/// Same as the default constructor, but the caller chooses how many 16-slot forces to
		/// create. With 0 there are no forces, and any force index then throws.
		/// </summary>
		public UserData(int forcelist){
		for(int i = 0; i < forcelist; i++){
			m_force.Add(new ForceInfo[16]);
			for(int j = 0;j < 16; j++){
				m_force[i][j] = new ForceInfo();
			}
		}
		m_stageOpenFlag = new List<StageState>();
		
		m_coin = 10;

		LoaclPoint = 50f;
		m_maxEN = 40f;
		m_colonyLevel = 1;
		m_colonyExp = 0;
		m_colonyNextExp = 1000;
		m_friend_max = 5;
		m_unit_storage = 30;
		m_ship_storage = 3;
		m_char_storage = 30;
		m_op_storage = 20;
		m_friend_num = 1;
		m_multi_user_num = 0;
	}
	
	/// <summary>
	/// Current energy, regenerating one point per three minutes since m_baseTime. The elapsed time
	/// is the server gap plus the device time since the last sync. For example, a saved 10 with 90
	/// minutes elapsed gives 10 + 30 = 40, which is then bounded by m_maxEN and 0. Negative elapsed
	/// time adds nothing.
	/// </summary>
	public float LoaclPoint{
		get{
			double now = m_actionEN;
			double min = (m_baseMathTime - m_baseTime).TotalMinutes + (DateTime.Now - m_localTime).TotalMinutes;
			if(min > 0){
				now += min/3;
			}
			
			return (float)IRes.Math.Common.CLAMP(m_maxEN,0.0,now);
		}
		// Writing sets the saved value, bounded by m_maxEN and 0. The timestamps stay unchanged,
		// so regeneration still counts from the old m_baseTime.
		set{
			m_actionEN = IRes.Math.Common.CLAMP(m_maxEN,0f,value);
		}
	}
	
	/// <summary>
	/// Like LoaclPoint but counts only the server-side gap, ignoring device time since the sync,
	/// and truncates the result to short.
	/// </summary>
	public short UpdateActionEn{
		get{
			double now = m_actionEN;
			double min = (m_baseMathTime - m_baseTime).TotalMinutes;
			if(min > 0){
				now += min/3;
			}
			return (short) IRes.Math.Common.CLAMP(m_maxEN,0.0,now);
		}
	}
	
	/// <summary>
	/// Sets the energy baseline. If m_baseMathTime is not later than the new base time, no
	/// regeneration is added until updateMathTime moves it forward.
	/// </summary>
	public void updateTime(int en, DateTime time){
		m_actionEN = en;
		m_baseTime = time;
	}
	/// <summary>
	/// Records the server's current time and the matching device time. Later elapsed-time sums
	/// depend on this pair.
	/// </summary>
	public void updateMathTime(DateTime time){
		m_baseMathTime = time;
		m_localTime = DateTime.Now;
	}
	
	public DateTime getTimeDate(){
		return m_baseMathTime;
	}
	
	/// <summary>
	/// Estimates the current server time as m_baseMathTime plus device time elapsed since the sync.
	/// For example, a sync at 12:00 server time followed by 5 device minutes gives 12:05.
	/// </summary>
	public DateTime getTimeNow(){
		double a = (m_baseMathTime - m_baseTime).TotalMinutes + (DateTime.Now - m_localTime).TotalMinutes;
		return m_baseTime + TimeSpan.FromMinutes(a);
	}

	/// <summary>
	/// Loads a full save. Only player_data[0] is read for the profile. m_capital_before keeps the
	/// capital held before this load.
	/// </summary>
	public void createDataToServer(PrilaLio.GameConnectProt.player_save_data data) {
		// プレイヤー情報.
		m_userName = data.player_data[0].player_name;
		m_userID = data.player_data[0].player_id;
		m_capital_before = m_capital;
		m_capital = data.player_data[0].capital;
		
		m_coin = 0;
		m_coliseum = data.player_data[0].colosseum_ticket;
		
		m_colonyExp = data.player_data[0].bases_exp;
 		m_colonyNextExp = data.player_data[0].bases_next_exp;
		// The value is cast through byte before being stored, so only its low 8 bits are kept.
		m_colonyLevel = (byte) data.player_data[0].bases_level;
		
		m_free_ticket = data.player_data[0].free_ticket;
		m_gold_ticket = data.player_data[0].gold_ticket;
		m_design_num = data.player_data[0].design_num;		
		m_money = data.player_data[0].money;
		
		m_colosseum_level = data.player_data[0].colosseum_level;
		m_colosseum_exp = data.player_data[0].colosseum_exp;
		m_colosseum_win = data.player_data[0].colosseum_win;
		m_gj_point = data.player_data[0].gj_point;
		m_background_id = data.player_data[0].background_id;
		m_operator_id = data.player_data[0].operator_id;
		m_operator_item_id = data.player_data[0].operator_item_id;
		
		m_gpoint = data.player_data[0].g_point;

		m_chaligeMax = data.player_data[0].g_challenge_storage;

		m_platinum_ticket = data.player_data[0].platinum_ticket;
		m_flea_market_free = data.player_data[0].free_fm_ticket;
		m_flea_market_pay = data.player_data[0].paid_fm_ticket;
		
		// MAX with 1 turns a zero or negative operator id into 1 before it is stored locally; the
		// background id is treated the same way below.
		LocalSaveData.setOperator((short) IRes.Math.Common.MAX(1, data.player_data[0].operator_id));
		LocalSaveData.operator_itemid = data.player_data[0].operator_item_id;
		LocalSaveData.homebase_id = (byte) IRes.Math.Common.MAX(1, (int) data.player_data[0].background_id);
		
		// AP
		updateTime(data.player_data[0].action_en, GameParameter.createTime(data.player_data[0].en_end_time));
		
		// ユニット情報.
		m_units = new List<UnitData>();
        for(short i = 0; i < data.unit_save_array.Length; i++) {
			// Skips placeholder entries whose user item id is "0" or whose master id is 0. The
			// same filter is used in every load loop below.
			if(data.unit_save_array[i].user_item_id == "0" || data.unit_save_array[i].unit_id == 0) continue;

			m_units.Add(UnitData.createObject(data.unit_save_array[i]));
        }

		// 戦艦情報.
		m_ships = new List<ShipData>();
        for(short i = 0; i < data.battle_ship_save_array.Length; i++) {
			if(data.battle_ship_save_array[i].user_item_id == "0" || data.battle_ship_save_array[i].battle_ship_id == 0) continue;

			m_ships.Add(ShipData.createObject(data.battle_ship_save_array[i]));
        }
		
		// キャラクター情報.
		m_chars = new List<CharData>();
		string str = "★charcter_log\n";
        for(short i = 0; i < data.character_save_array.Length; i++) {
			if(data.character_save_array[i].user_item_id == "0" || data.character_save_array[i].character_id == 0) continue;
			m_chars.Add(CharData.createObject(data.character_save_array[i]));
			CharData added = m_chars[m_chars.Count - 1];
			str += "\nid：" + added.id + "/" + "   item_id：" + added.item_id + "/" + "   status：" + added.status;
			if (i % 20 == 0){
				str = string.Empty;
			}
		}
		
		// OP情報.
		m_ops = new List<OpData>();
		for(short i = 0; i < data.option_part_save_array.Length; i++) {
			if(data.option_part_save_array[i].user_item_id == "0" || data.option_part_save_array[i].option_part_id == 0) continue;

			m_ops.Add(OpData.createObject(data.option_part_save_array[i]));
		}

		// アイテム情報.
		int[] items= new int[]{
			80000101,
			80000102,

			80000201,
			80000202,

			80000301,
			80000302,
			
			80000401,
			80000402,
			
			80000501,
			80000502,
			
			80000601,
			80000602,
			80000603,
			
			80000701,
			80000702,
			80000703,
			
			80000801,
			
			80000901,
			80000902,
			80000903,
			
			80001125,
			
			80001132,
			80001133,
			80001134,
			80001135,
			
			80000203,
			80000303,
			80000403,
			
			80000503,
			80000904,
			80000905,
			80000906
		};

		// Every catalog id gets an entry with count 0, so lookups such as getContinueItemNum find
		// 80001125 even when the server sends nothing for it.
		m_items = new List<ItemData>();
		for(short i = 0; i < items.Length; i++) {
			m_items.Add(ItemData.createObject(items[i],0,0));
		}
		// Copies the counts of the first item_save_num server pairs onto matching catalog entries.
		// Server ids not in the catalog are dropped.
		for(short i = 0; i < data.item_save_num; i++){
			for(int j = 0;j < m_items.Count; j++){
				if (m_items[j].id == data.item_save_app_id_array[i]){
					m_items[j].m_num = data.item_save_array[i];
				}
			}
		}
		
		int len = 1;
		len = data.force_data.Length;
		m_force_id.Clear();
		m_force_item_id.Clear();
		
        // 部隊情報.
        for(int i = 0; i < len; i++) {
			m_force_id.Add(data.force_data[i].force_index);
			m_force_item_id.Add(data.force_data[i].force_id);
			
			for(int j = 0; j < 6; j++) {
				UnitData u = GlobalDatas.m_userdata.searchItemIDUnitSaveData(data.force_data[i].unit_user_item_ids[j]);
				CharData c = GlobalDatas.m_userdata.searchItemIDCharaSaveData(data.force_data[i].character_user_item_ids[j]);
				OpData o = GlobalDatas.m_userdata.searchItemIDOpSaveData(data.force_data[i].option_part_user_item_ids[j]);
		
				// An id that does not resolve to an owned unit, character or part is stored as
				// "0", leaving the slot empty.
				GlobalDatas.m_userdata.m_force[i][j].UnitNumber = u == null ? "0" : u.item_id;
				GlobalDatas.m_userdata.m_force[i][j].CharNumber = c == null ? "0" : c.item_id;
				GlobalDatas.m_userdata.m_force[i][j].OpNumber = o == null ? "0" : o.item_id;
			}
			try{
				// Maps slot 7+k to source index 7+index[k]. For example, k=0 reads index 9 into
				// slot 7, k=6 reads index 6 into slot 13, and k=8 reads index 8 into slot 15. Any
				// exception, such as a shorter source array, stops the remaining slots of that
				// force and is ignored.
				int[] index = new int[]{2,3,4,5,6,7,-1,0,1};
				for(int k = 0; k < 9; k++){
					CharData c = GlobalDatas.m_userdata.searchItemIDCharaSaveData(data.force_data[i].character_user_item_ids[7+index[k]]);
					GlobalDatas.m_userdata.m_force[i][7+k].CharNumber = c == null ? "0" : c.item_id;
				}
			}catch(Exception){
			}
		}
		// Slot 6 takes the ship together with its own character and option part. It is filled in a
		// separate pass after all the unit slots.
		for(int i = 0; i < len; i++) {	
			ShipData shipUnit = GlobalDatas.m_userdata.searchItemIDShipSaveData(data.force_data[i].ship_user_item_id);
			CharData c = GlobalDatas.m_userdata.searchItemIDCharaSaveData(data.force_data[i].ship_character_user_item_id);
			OpData o = GlobalDatas.m_userdata.searchItemIDOpSaveData(data.force_data[i].ship_option_part_user_item_id);
			
			GlobalDatas.m_userdata.m_force[i][6].UnitNumber =  shipUnit == null ? "0" : shipUnit.item_id;
			GlobalDatas.m_userdata.m_force[i][6].CharNumber = c == null ? "0" : c.item_id;
			GlobalDatas.m_userdata.m_force[i][6].OpNumber = o == null ? "0" : o.item_id;			
		}
		// Checks every owned unit, and then characters and ships, against
		// GameParameter.getLimitLevel for its rarity and level cap. The first one over the limit
		// shows a dialog that quits the app when confirmed, and the method returns without
		// checking the rest.
		for (int i = 0; i < m_units.Count; i++){
			if (m_units[i].item_id == "0"){
				continue;
			}
			MSObject ms = MSObject.createObject(m_units[i].item_id);
			if (GameParameter.getLimitLevel(ms.getRarity(), ms.getLevelcap()) < ms.getLevel()){
				MenuScene.m_instance.m_cautionObject = CautionObject.createCheckBoxObject("異常なデータを検知したためアプリを終了します。\n", string.Empty, ()=>{
				MenuScene.m_instance.m_cautionObject = null;
				UnityEngine.Application.Quit();
				return;
			});
				return;
			}
		}
		for (int i = 0; i < m_chars.Count; i++){
			if (m_chars[i].item_id == "0"){
				continue;
			}
			CharaObject ms = CharaObject.createObject(m_chars[i].item_id);
			if (GameParameter.getLimitLevel(ms.getRarity(), ms.getLevelcap()) < ms.getLevel()){
				MenuScene.m_instance.m_cautionObject = CautionObject.createCheckBoxObject("異常なデータを検知したためアプリを終了します。", string.Empty, ()=>{
				MenuScene.m_instance.m_cautionObject = null;
				UnityEngine.Application.Quit();
				return;
			});
				return;
			}
		}
		for (int i = 0; i < m_ships.Count; i++){
			if (m_ships[i].item_id == "0"){
				continue;
			}
			WSObject ms = WSObject.createObject(m_ships[i].item_id);
			if (GameParameter.getLimitLevel(ms.getRarity(), ms.getLevelcap()) < ms.getLevel()){
				MenuScene.m_instance.m_cautionObject = CautionObject.createCheckBoxObject("異常なデータを検知したためアプリを終了します。", string.Empty, ()=>{ 
				MenuScene.m_instance.m_cautionObject = null;
				UnityEngine.Application.Quit();
				return;
			});
				return;
			}
		}
	}
	
	/// <summary>
	/// Swaps two forces' ids in m_force_item_id and the unit, character and part of slots 0 to 6.
	/// Slots 7 to 15 and m_force_id stay where they are.
	/// </summary>
	public void swap_force(int idx1,int idx2){
		string t = m_force_item_id[idx1];
		m_force_item_id[idx1] = m_force_item_id[idx2];
		m_force_item_id[idx2] = t;
		for (int i = 0; i < 7; i++){
			string item_id = GlobalDatas.m_userdata.m_force[idx1][i].UnitNumber;
			GlobalDatas.m_userdata.m_force[idx1][i].UnitNumber = GlobalDatas.m_userdata.m_force[idx2][i].UnitNumber;
			GlobalDatas.m_userdata.m_force[idx2][i].UnitNumber = item_id;
			
			item_id = GlobalDatas.m_userdata.m_force[idx1][i].CharNumber;
			GlobalDatas.m_userdata.m_force[idx1][i].CharNumber = GlobalDatas.m_userdata.m_force[idx2][i].CharNumber;
			GlobalDatas.m_userdata.m_force[idx2][i].CharNumber = item_id;
			
			item_id = GlobalDatas.m_userdata.m_force[idx1][i].OpNumber;
			GlobalDatas.m_userdata.m_force[idx1][i].OpNumber = GlobalDatas.m_userdata.m_force[idx2][i].OpNumber;
			GlobalDatas.m_userdata.m_force[idx2][i].OpNumber = item_id;
		}

	}

	// ロードコマンドに対応.
	public void createDataToServer(PrilaLio.GameConnectProt.load_unit_list_R data) {
		// ユニット情報.
		m_units = new List<UnitData>();
        for(short i = 0; i < data.unit_array.Length; i++) {
			if(data.unit_array[i].user_item_id == "0" || data.unit_array[i].unit_id == 0) continue;

			m_units.Add(UnitData.createObject(data.unit_array[i]));
        }
	}
	public void createDataToServer(PrilaLio.GameConnectProt.load_ship_list_R data) {
		// 戦艦情報.
		m_ships = new List<ShipData>();
        for(short i = 0; i < data.ship_array.Length; i++) {
			if(data.ship_array[i].user_item_id == "0" || data.ship_array[i].battle_ship_id == 0) continue;

			m_ships.Add(ShipData.createObject(data.ship_array[i]));
        }
	}
	public void createDataToServer(PrilaLio.GameConnectProt.load_character_list_R data) {
		// キャラクター情報.
		m_chars = new List<CharData>();
        for(short i = 0; i < data.character_array.Length; i++) {
			if(data.character_array[i].user_item_id == "0" || data.character_array[i].character_id == 0) continue;
			m_chars.Add(CharData.createObject(data.character_array[i]));
		}
	}
	public void createDataToServer(PrilaLio.GameConnectProt.load_option_part_list_R data) {
		// OP情報.
		m_ops = new List<OpData>();
		for(short i = 0; i < data.option_part_array.Length; i++) {
			if(data.option_part_array[i].user_item_id == "0" || data.option_part_array[i].option_part_id == 0) continue;

			m_ops.Add(OpData.createObject(data.option_part_array[i]));
		}
	}
	/// <summary>
	/// Pairs server entries with catalog ids by position, so the i-th count goes to the i-th
	/// catalog id. An item_array longer than the 32-entry catalog throws.
	/// </summary>
	public void createDataToServer(PrilaLio.GameConnectProt.load_item_list_R data) {
		// アイテム情報.
		int[] items= new int[]{
			80000101,
			80000102,

			80000201,
			80000202,

			80000301,
			80000302,
			
			80000401,
			80000402,
			
			80000501,
			80000502,
			
			80000601,
			80000602,
			80000603,
			
			80000701,
			80000702,
			80000703,
			
			80000801,
			
			80000901,
			80000902,
			80000903,
			
			80001125,
			
			80001132,
			80001133,
			80001134,
			80001135,
			
			80000203,
			80000303,
			80000403,
			
			80000503,
			80000904,
			80000905,
			80000906
		};
		
		m_items = new List<ItemData>();
		for(short i = 0; i < data.item_array.Length; i++) {
			m_items.Add(ItemData.createObject(items[i],data.item_array[i].num,0));
		}
	}
	public void createDataToServer(PrilaLio.GameConnectProt.load_all_unit_list_R data) {
		// ユニット情報.
		m_units = new List<UnitData>();
        for(short i = 0; i < data.unit_array.Length; i++) {
			if(data.unit_array[i].user_item_id == "0" || data.unit_array[i].unit_id == 0) continue;

			m_units.Add(UnitData.createObject(data.unit_array[i]));
        }
	}
	public void createDataToServer(PrilaLio.GameConnectProt.load_all_ship_list_R data) {
		// 戦艦情報.
		m_ships = new List<ShipData>();
        for(short i = 0; i < data.ship_array.Length; i++) {
			if(data.ship_array[i].user_item_id == "0" || data.ship_array[i].battle_ship_id == 0) continue;

			m_ships.Add(ShipData.createObject(data.ship_array[i]));
        }
	}
	public void createDataToServer(PrilaLio.GameConnectProt.load_all_character_list_R data) {
		// キャラクター情報.
		m_chars = new List<CharData>();
        for(short i = 0; i < data.character_array.Length; i++) {
			if(data.character_array[i].user_item_id == "0" || data.character_array[i].character_id == 0) continue;
			m_chars.Add(CharData.createObject(data.character_array[i]));
		}
	}
	public void createDataToServer(PrilaLio.GameConnectProt.load_all_option_part_list_R data) {
		// OP情報.
		m_ops = new List<OpData>();
		for(short i = 0; i < data.option_part_array.Length; i++) {
			if(data.option_part_array[i].user_item_id == "0" || data.option_part_array[i].option_part_id == 0) continue;

			m_ops.Add(OpData.createObject(data.option_part_array[i]));
		}
	}
	/// <summary>
	/// Same positional pairing, but this catalog has 26 ids, so more than 26 server entries throws.
	/// </summary>
	public void createDataToServer(PrilaLio.GameConnectProt.load_all_item_list_R data) {
		// アイテム情報.
		int[] items= new int[]{
			80000101,
			80000102,

			80000201,
			80000202,

			80000301,
			80000302,
			
			80000401,
			80000402,
			
			80000501,
			80000502,
			
			80000601,
			80000602,
			80000603,
			
			80000701,
			80000702,
			80000703,
			
			80000801,
			
			80001125,
			
			80001132,
			80001133,
			80001134,
			80001135,
			
			80000203,
			80000303,
			80000403,
			
			80000503
		};
		
		m_items = new List<ItemData>();
		for(short i = 0; i < data.item_array.Length; i++) {
			m_items.Add(ItemData.createObject(items[i],data.item_array[i].num,0));
		}
	}
	/// <summary>
	/// Refreshes the profile and energy from info[0] only. Unlike the full save, it leaves the g
	/// point, challenge, platinum ticket and local operator settings untouched.
	/// </summary>
	public void loadUserData(PrilaLio.GameConnectProt.load_user_info_R save) {
		// プレイヤー情報.
		m_userName = save.info[0].player_name;
		m_userID = save.info[0].player_id;
		m_capital_before = m_capital;
		m_capital = save.info[0].capital;
		
		m_coin = 0;
		m_coliseum = save.info[0].colosseum_ticket;
		
		m_colonyExp = save.info[0].bases_exp;
 		m_colonyNextExp = save.info[0].bases_next_exp;
		m_colonyLevel = save.info[0].bases_level;
		
		m_free_ticket = save.info[0].free_ticket;
		m_gold_ticket = save.info[0].gold_ticket;
		m_design_num = save.info[0].design_num;		
		m_money = save.info[0].money;

		m_flea_market_free = save.info[0].free_fm_ticket;
		m_flea_market_pay = save.info[0].paid_fm_ticket;
		
		m_colosseum_level = save.info[0].colosseum_level;
		m_colosseum_exp = save.info[0].colosseum_exp;
		m_colosseum_win = save.info[0].colosseum_win;
		m_gj_point = save.info[0].gj_point;
		m_background_id = save.info[0].background_id;
		m_operator_id = save.info[0].operator_id;
		m_operator_item_id = save.info[0].operator_item_id;
		// AP
		updateTime(save.info[0].action_en, GameParameter.createTime(save.info[0].en_end_time));
	}
	
	public void checkForce(){
	}
	
	/// <summary>
	/// Reports whether an item id sits in any of a slot's three fields. With offset -1 it searches
	/// every force, otherwise just that one. Passing "0" matches any empty field.
	/// </summary>
	public bool forceCheck(string itemId, int offset = -1){
		if (offset == -1){
			for(int i = 0; i < m_force.Count; i++){
				for(int j = 0;j < m_force[i].Length; j++){
					if(m_force[i][j].UnitNumber == itemId||
		   		 		m_force[i][j].CharNumber == itemId||
		   		 		m_force[i][j].OpNumber == itemId){
						return true;
					}
				}
			}
		}else{
			for(int i = 0;i < m_force[offset].Length; i++){
				if(m_force[offset][i].UnitNumber == itemId||
	   		 		m_force[offset][i].CharNumber == itemId||
	   		 		m_force[offset][i].OpNumber == itemId){
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Reports whether force offset already holds a character with the same id/100 as cardid. For
	/// example, 40012301 and 40012305 both give 400123. If index names a filled slot whose
	/// character shares that value, the check is skipped and false is returned. Every filled
	/// CharNumber must resolve to an owned character.
	/// </summary>
	public bool forceCheck_chara(long cardid, int offset, int index = -1){
		int num = 0;
		if (index != -1){
			num = (m_force[offset][index].CharNumber != "0")? GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_force[offset][index].CharNumber).id / 100 : 0;
		}
		for(int i = 0;i < m_force[offset].Length; i++){
			if(m_force[offset][i].CharNumber == "0"){
				continue;
			}
			if ( num == cardid / 100){
				continue;
			}
   		 	if(GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_force[offset][i].CharNumber).id / 100 == cardid / 100){
				return true;
   		 	}
		}
		return false;
	}

	/// <summary>
	/// The leader is slot 0. Type 0 compares its unit and type 1 its character. An empty leader or
	/// any other type gives false. Offset -1 repeats the check for each force.
	/// </summary>
	public bool forceLeaderCheck(string itemId, int type = 0, int offset = -1){
		if (offset == -1){
			for(int i = 0; i < m_force.Count; i++){
				if (forceLeaderCheck(itemId,type,i)){
					return true;
				}
			}
			return false;
		}else{
			if (type == 0 && m_force[offset][0].UnitNumber != "0"){
				if (m_force[offset][0].UnitNumber == itemId){
					return true;
				}
				return false;
			}else if(type == 1 && m_force[offset][0].CharNumber != "0"){
				if (m_force[offset][0].CharNumber == itemId){
					return true;
				}
				return false;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Returns the first matching slot object itself, so changes to it change the force. Returns
	/// null if none matches.
	/// </summary>
	public ForceInfo forceSearchPart(string itemId, int offset){
		if (offset == -1){
			for(int i = 0; i < m_force.Count; i++){
				for(int j = 0;j < m_force[i].Length; j++){
					if(m_force[i][j].UnitNumber == itemId ||
		   		 		m_force[i][j].CharNumber == itemId ||
		   		 		m_force[i][j].OpNumber == itemId){
						return m_force[i][j];
					}
				}
			}
		}else{
			for(int i = 0;i < m_force[offset].Length; i++){
				if(m_force[offset][i].UnitNumber == itemId||
	   		 		m_force[offset][i].CharNumber == itemId||
	   		 		m_force[offset][i].OpNumber == itemId){
					return m_force[offset][i];
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Builds a MachineParameter from the slot and force index of the first match. Returns null if
	/// none matches.
	/// </summary>
	public MachineParameter forceSearchMachine(string itemId, int offset = -1){
		if (offset == -1){
			for(int i = 0; i < m_force.Count; i++){
				for(int j = 0;j < m_force[i].Length; j++){
					if(m_force[i][j].UnitNumber == itemId ||
		   		 		m_force[i][j].CharNumber == itemId ||
		   		 		m_force[i][j].OpNumber == itemId){
						return MachineParameter.createObject(j,i);
					}
				}
			}
		}else{
			for(int i = 0;i < m_force[offset].Length; i++){
				if(m_force[offset][i].UnitNumber == itemId||
	   		 		m_force[offset][i].CharNumber == itemId||
	   		 		m_force[offset][i].OpNumber == itemId){
					return MachineParameter.createObject(i,offset);
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// Clears only the first match in the force. Within each slot it checks the unit, then the
	/// character, then the part. Removing a unit also clears that slot's option part but keeps its
	/// character.
	/// </summary>
	public void forceRemove(string itemId, int offset){
		for(int i = 0; i < m_force[offset].Length; i++){
			if(m_force[offset][i].UnitNumber == itemId) {
				m_force[offset][i].UnitNumber = "0";
				m_force[offset][i].OpNumber = "0";
				break;
			}else if(m_force[offset][i].CharNumber == itemId) {
				m_force[offset][i].CharNumber = "0";
				break;
			}else if(m_force[offset][i].OpNumber == itemId) {
				m_force[offset][i].OpNumber = "0";
				break;
			}
		}
	}
	
	/// <summary>
	/// Empties all 16 slots of one force.
	/// </summary>
	public void forceAllRemove(int offset) {
		for (int i = 0; i < m_force[offset].Length; i++){
			m_force[offset][i].UnitNumber = "0";
			m_force[offset][i].CharNumber = "0";
			m_force[offset][i].OpNumber = "0";
		}
	}

	/// <summary>
	/// Exports only force 0 from GlobalDatas.m_userdata: slots 0 to 5 as arrays and slot 6 as the
	/// ship fields.
	/// </summary>
	public PrilaLio.GameConnectProt.force_save_data createForceItemID() {
		PrilaLio.GameConnectProt.force_save_data data = new PrilaLio.GameConnectProt.force_save_data();
		for(int i = 0; i < 6; i++) {
			data.unit_user_item_ids[i] = GlobalDatas.m_userdata.m_force[0][i].UnitNumber;
			data.character_user_item_ids[i] = GlobalDatas.m_userdata.m_force[0][i].CharNumber;
			data.option_part_user_item_ids[i] = GlobalDatas.m_userdata.m_force[0][i].OpNumber;
		}
		data.ship_user_item_id = GlobalDatas.m_userdata.m_force[0][6].UnitNumber;
		data.ship_character_user_item_id = GlobalDatas.m_userdata.m_force[0][6].CharNumber;
		data.ship_option_part_user_item_id = GlobalDatas.m_userdata.m_force[0][6].OpNumber;
		return data;
	}
	
	/// <summary>
	/// "0" returns null at once. Null list entries are skipped, and the first match is returned.
	/// The three lookups below work the same way.
	/// </summary>
	public UnitData searchItemIDUnitSaveData(string item_id) {
		UnitData target = null;
		if (item_id == "0"){
			return null;
		}
		for(int i = 0; i < m_units.Count; i++) {
			if(m_units[i] == null) continue; 
			if(m_units[i].item_id == item_id){
				return m_units[i];
			}
		}
		return target;
	}
	
	public ShipData searchItemIDShipSaveData(string item_id) {
		ShipData target = null;
		if (item_id == "0"){
			return null;
		}
		for(int i = 0; i < m_ships.Count; i++) {
			if(m_ships[i] == null) continue; 
			if(m_ships[i].item_id == item_id){
				return m_ships[i];
			}
		}
		return target;
	}
	
	public CharData searchItemIDCharaSaveData(string item_id) {
		CharData target = null;
		if (item_id == "0"){
			return null;
		}
		for(int i = 0; i < m_chars.Count; i++) {
			if(m_chars[i] == null) continue; 
			if(m_chars[i].item_id == item_id){
				return m_chars[i];
			}
		}
		return target;
	}
	
	public OpData searchItemIDOpSaveData(string item_id) {
		OpData target = null;
		if (item_id == "0"){
			return null;
		}
		for(int i = 0; i < m_ops.Count; i++) {
			if(m_ops[i] == null) continue;
			if(m_ops[i].item_id == item_id){
				return m_ops[i];
			}
		}
		return target;
	}
	
	/// <summary>
	/// Matches by numeric id, and id 0 returns null.
	/// </summary>
	public ItemData searchItemIDItemSaveData(int id) {
		ItemData target = null;
		if (id == 0){
			return null;
		}
		for(int i = 0; i < m_items.Count; i++) {
			if(m_items[i] == null) continue;
			if(m_items[i].id == id){
				return m_items[i];
			}
		}
		return target;
	}
	
	/// <summary>
	/// True if force offset cannot be used. Slot 6 and slot 0 both need a unit; long.Parse throws
	/// on a non-numeric id. The force also fails if the total cost exceeds the ship's capacity, if
	/// any machine's wake is below its required wake, or if a slot has a character but no unit.
	/// </summary>
	public bool isForceError(int offset){
		if (long.Parse(GlobalDatas.m_userdata.m_force[offset][6].UnitNumber) <= 0){
			return true;
		}
		if (long.Parse(GlobalDatas.m_userdata.m_force[offset][0].UnitNumber) <= 0){
			return true;
		}
		MachineParameter[] mac = new MachineParameter[7];
		for(int i = 0; i < 7; i++){
			mac[i] = MachineParameter.createObject(i,offset);
		}
		// Sub-skills are updated only after all seven machines exist, since each update receives
		// the whole array.
		for(int i = 0; i < 7; i++){
			mac[i].updateSubSkill(mac);
		}
		
		short cost = 0;
		foreach(MachineParameter m in mac){
			cost += m.getCost();
		}
		if (cost > mac[6].getShipCost()){
			return true;
		}
		
		for (int i = 0; i < mac.Length; i++){
			if (mac[i].m_unit.getNeedWake() > mac[i].getWake()){
				return true;
			}
		}

		
		for (int i = 0; i < 7; i++){
			if (GlobalDatas.m_userdata.m_force[offset][i].UnitNumber == "0" && GlobalDatas.m_userdata.m_force[offset][i].CharNumber != "0"){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True if any owned unit has lock_flag 1. This and the other lock helpers act on
	/// GlobalDatas.m_userdata's lists.
	/// </summary>
	public bool lock_mslist_check(){
		for (int i = 0; i < GlobalDatas.m_userdata.m_units.Count; i++){
			if (GlobalDatas.m_userdata.m_units[i].lock_flag == 1){
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Clears the lock on the first unit whose m_item_id matches; the ship and character release
	/// helpers work the same way.
	/// </summary>
	public void lock_release_ms(string item_id){
		for (int i = 0; i < GlobalDatas.m_userdata.m_units.Count; i++){
			if (GlobalDatas.m_userdata.m_units[i].m_item_id == item_id){
				GlobalDatas.m_userdata.m_units[i].lock_flag = 0;
				break;
			}
		}
	}

	public void lock_allRelease_ms(){
		for (int i = 0; i < GlobalDatas.m_userdata.m_units.Count; i++){
			GlobalDatas.m_userdata.m_units[i].lock_flag = 0;
		}
	}
	
	/// <summary>
	/// Characters for which LocalSaveData.isOpratorCheck returns true do not count as locked here.
	/// </summary>
	public bool lock_charlist_check(){
		for (int i = 0; i < GlobalDatas.m_userdata.m_chars.Count; i++){
			if (GlobalDatas.m_userdata.m_chars[i].lock_flag == 1 && !LocalSaveData.isOpratorCheck(GlobalDatas.m_userdata.m_chars[i].item_id)){
				return true;
			}
		}
		return false;
	}
	
	public void lock_release_char(string item_id){
		for (int i = 0; i < GlobalDatas.m_userdata.m_chars.Count; i++){
			if (GlobalDatas.m_userdata.m_chars[i].m_item_id == item_id){
				GlobalDatas.m_userdata.m_chars[i].lock_flag = 0;
				break;
			}
		}
	}
	
	public void lock_allRelease_char(){
		for (int i = 0; i < GlobalDatas.m_userdata.m_chars.Count; i++){
			GlobalDatas.m_userdata.m_chars[i].lock_flag = 0;
		}
	}

	public bool lock_shiplist_check(){
		for (int i = 0; i < GlobalDatas.m_userdata.m_ships.Count; i++){
			if (GlobalDatas.m_userdata.m_ships[i].lock_flag == 1){
				return true;
			}
		}
		return false;
	}
	
	public void lock_release_ship(string item_id){
		for (int i = 0; i < GlobalDatas.m_userdata.m_ships.Count; i++){
			if (GlobalDatas.m_userdata.m_ships[i].m_item_id == item_id){
				GlobalDatas.m_userdata.m_ships[i].lock_flag = 0;
				break;
			}
		}
	}
	
	public void lock_allRelease_ship(){
		for (int i = 0; i < GlobalDatas.m_userdata.m_ships.Count; i++){
			GlobalDatas.m_userdata.m_ships[i].lock_flag = 0;
		}
	}
	
	/// <summary>
	/// 継続プレイチケットの枚数取得
	/// </summary>
	/// <returns>
	/// The continue item number.
	/// </returns>
	public int getContinueItemNum(){
		// Returns 0 when the list has no entry for 80001125.
		for(int i = 0;i < m_items.Count;i++){
			if (m_items[i].id == 80001125){
				return m_items[i].m_num;
			}
		}
		return 0;
	}
	
	/// <summary>
	/// 継続プレイチケットの枚数減少
	/// </summary>
	public void subContinueItemNum(){
		// Decrements the first matching entry and returns. Nothing changes if there is no entry.
		for(int i = 0;i < m_items.Count;i++){
			if (m_items[i].id == 80001125){
				m_items[i].m_num--;
				return;
			}
		}
	}
	/// <summary>
	/// Returns 0 for "0" or for an unknown item id.
	/// </summary>
	public int getItemIDToCharID(string item_id){
		CharData cd = searchItemIDCharaSaveData(item_id);
		if (cd == null){
			return 0;
		}
		return cd.id;
	}
	
	/// <summary>
	/// Same search as forceCheck with offset -1.
	/// </summary>
	public bool isCheckForce_item_id(string item_id){
        for (int i = 0; i < m_force.Count; i++){
		    for(int j = 0;j < m_force[i].Length; j++){
				if(m_force[i][j].UnitNumber == item_id||
		   		 		m_force[i][j].CharNumber == item_id||
		   		 		m_force[i][j].OpNumber == item_id){
					return true;
				}
		    }
        }
        return false;
	}
	
	/// <summary>
	/// Compares master ids rather than item ids. UnitNumber is looked up as both a ship and a unit,
	/// because slot 6 stores a ship there.
	/// </summary>
	public bool isCheckForce_app_id(int app_id){
        for (int i = 0; i < m_force.Count; i++){
		    for(int j = 0;j < m_force[i].Length; j++){
				ShipData shipData = GlobalDatas.m_userdata.searchItemIDShipSaveData(m_force[i][j].UnitNumber);
				if (shipData != null && shipData.id == app_id) {
					return true;
				}
				UnitData msData = GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_force[i][j].UnitNumber);
				if (msData != null && msData.id == app_id) {
					return true;
				}
				CharData charData = GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_force[i][j].CharNumber);
				if (charData != null && charData.id == app_id) {
					return true;
				}
				OpData opData = GlobalDatas.m_userdata.searchItemIDOpSaveData(m_force[i][j].OpNumber);
				if (opData != null && opData.id == app_id) {
					return true;
				}
		    }
        }
        return false;
	}
	
	/// <summary>
	/// The id range picks the list to search: above 80000000 items, then characters, units, ships
	/// and option parts at each lower ten-million step. For example, 40000001 searches characters,
	/// and ids at or below 10000000 always give false.
	/// </summary>
	public bool isCheckPossession_app_id(int app_id){
		if(app_id > 80000000) {
			for(int i = 0; i < GlobalDatas.m_userdata.m_items.Count; i++) {
				if(GlobalDatas.m_userdata.m_items[i].id == app_id) {
					return true;
				}
			}
		} else if(app_id > 40000000) {
        	for(int i = 0; i < GlobalDatas.m_userdata.m_chars.Count; i++) {
				if(GlobalDatas.m_userdata.m_chars[i].id == app_id) {
					return true;
				}
			}
		} else if(app_id > 30000000) {
			for(int i = 0; i < GlobalDatas.m_userdata.m_units.Count; i++) {
				if(GlobalDatas.m_userdata.m_units[i].id == app_id) {
					return true;
				}
			}
		} else if(app_id > 20000000) {
			for(int i = 0; i < GlobalDatas.m_userdata.m_ships.Count; i++) {
				if(GlobalDatas.m_userdata.m_ships[i].id == app_id) {
					return true;
				}
			}
		} else if(app_id > 10000000) {
			for(int i = 0; i < GlobalDatas.m_userdata.m_ops.Count; i++) {
				if(GlobalDatas.m_userdata.m_ops[i].id == app_id) {
					return true;
				}
			}
		}
		
        return false;
	}
}
