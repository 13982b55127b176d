/*
 * Keeps three limit-break tables, one each for the unit, character and ship card types, loaded
 * from three optional archive files. searchInfo selects the table by card type and finds the entry
 * for a target card. isMaterialCardCheack and getExpValue build on that lookup. getMaterialList
 * scans the player's owned cards in GlobalDatas to pick material candidates that match a required
 * card id and level. It skips any card that is the main card, marked by forceCheck, locked, or
 * flagged by GameParameter.isItemStatus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static PrilaLio.GameConnectProt;

/// <summary>
/// 導入制限解除DB.
/// </summary>
internal class DataBaseLimitBreak {

	public class LimitBreakInfo : DBAccess.DataBaseStructInterface { 
		public Int32			m_id;
		public Int32			m_target_id;
		public List<Int32>		m_id_list = new List<Int32>();
		public List<byte>		m_lv_list = new List<byte>();
		public List<byte>		m_num_list = new List<byte>();
		public Int32			m_capital;
		public Int16			m_exp_value;
		public string			m_end_time = string.Empty;
		public string			m_start_time = string.Empty;
		public byte				m_num;

		public void create(byte[] buffer, int offset){
			
			m_byteSize = offset;
		}
		
		public static object createObject(){
			return new LimitBreakInfo();
		}
		
		// サーバーからのデータをセットする.
		public static LimitBreakInfo createObject(super_limit_break_data r){
			LimitBreakInfo info = new LimitBreakInfo();
			info.m_id = r.id;
			info.m_target_id = r.target_id;
			info.m_capital	= r.capital;
			info.m_exp_value = r.exp;
			info.m_num = r.num;
			info.m_end_time = r.end_time;
			info.m_start_time = r.start_time;
			info.m_id_list.Clear();
			info.m_lv_list.Clear();
			info.m_num_list.Clear();
			// Pads short arrays with 0 and drops entries beyond the sixth. For example, a
			// 4-element id_list gives its 4 ids followed by 0, 0.
			for(int i = 0; i < 6; i++){
				if(i < r.id_list.Length) info.m_id_list.Add(r.id_list[i]);
				else info.m_id_list.Add(0);
			}
			for(int i = 0; i < 6; i++){
				if(i < r.lv.Length) info.m_lv_list.Add(r.lv[i]);
				else info.m_lv_list.Add(0);
			}
			for(int i = 0; i < 6; i++){
				if(i < r.card_num.Length) info.m_num_list.Add(r.card_num[i]);
				else info.m_num_list.Add(0);
			}
			return info;
		}

		// データ比較.
		public static bool comp(LimitBreakInfo info1, LimitBreakInfo info2){
			return true;
		}

		public int getSize()
		{
			return 0;
		}

		public byte[] getBytes()
		{
			return null;
		}
	}

	public static List<LimitBreakInfo> m_limitBreakInfoListMS	= new List<LimitBreakInfo>();
	public static List<LimitBreakInfo> m_limitBreakInfoListCHAR	= new List<LimitBreakInfo>();
	public static List<LimitBreakInfo> m_limitBreakInfoListSHIP	= new List<LimitBreakInfo>();
	public static LimitBreakInfo m_dummy					= new LimitBreakInfo();
	public static int m_byteSize							= 0;

	public static LimitBreakInfo[] create(string path){
		return DBAccess.loadDataBase<LimitBreakInfo>(path, LimitBreakInfo.createObject);
	}

	public static void create(){
		// Each file is loaded only when it exists in the archive. When it is absent, the matching
		// list keeps whatever it held before.
		if(FileLoader.isFileInArchive(GameResourcesRoot.DATA_BASE_PATH + "limitbreak.bytes") == true){
			m_limitBreakInfoListMS = DBAccess.loadDataBase<LimitBreakInfo>(GameResourcesRoot.DATA_BASE_PATH + "limitbreak.bytes", LimitBreakInfo.createObject).ToList();
			m_limitBreakInfoListMS.RemoveAll(checkLine);
		}
		if(FileLoader.isFileInArchive(GameResourcesRoot.DATA_BASE_PATH + "limitbreak2.bytes") == true){
			m_limitBreakInfoListCHAR = DBAccess.loadDataBase<LimitBreakInfo>(GameResourcesRoot.DATA_BASE_PATH + "limitbreak2.bytes", LimitBreakInfo.createObject).ToList();
			m_limitBreakInfoListCHAR.RemoveAll(checkLine);
		}
		if(FileLoader.isFileInArchive(GameResourcesRoot.DATA_BASE_PATH + "limitbreak3.bytes") == true){
			m_limitBreakInfoListSHIP = DBAccess.loadDataBase<LimitBreakInfo>(GameResourcesRoot.DATA_BASE_PATH + "limitbreak3.bytes", LimitBreakInfo.createObject).ToList();
			m_limitBreakInfoListSHIP.RemoveAll(checkLine);
		}
	}

	/// <summary>
	/// RemoveAll predicate: discards every entry whose m_id is 0.
	/// </summary>
	private static bool checkLine(LimitBreakInfo info){
		if(info.m_id == 0) return true;
		return false;
	}

	public static void clear(){
		if(m_limitBreakInfoListMS != null){
			m_limitBreakInfoListMS.Clear();
			System.GC.Collect();
		}
		if(m_limitBreakInfoListCHAR != null){
			m_limitBreakInfoListCHAR.Clear();
			System.GC.Collect();
		}
		if(m_limitBreakInfoListSHIP != null){
			m_limitBreakInfoListSHIP.Clear();
			System.GC.Collect();
		}
	}

	// 狭めて情報探る
	public static LimitBreakInfo searchInfo(int type, long id){
		// Returns the first entry in the table for the given type whose m_target_id equals id.
		// Returns null when nothing matches or when type is none of the three card types.
		if(type == (int)GlobalDefine.CardType.CARD_UNIT){
			for(int i = 0; i < m_limitBreakInfoListMS.Count; i++ ){
				if(m_limitBreakInfoListMS[i].m_target_id == id) return m_limitBreakInfoListMS[i];
			}
		}
		else if(type == (int)GlobalDefine.CardType.CARD_CHARA){
			for(int i = 0; i < m_limitBreakInfoListCHAR.Count; i++){
				if(m_limitBreakInfoListCHAR[i].m_target_id == id) return m_limitBreakInfoListCHAR[i];
			}
		}
		else if(type == (int)GlobalDefine.CardType.CARD_SHIP){
			for(int i = 0; i < m_limitBreakInfoListSHIP.Count; i++){
				if(m_limitBreakInfoListSHIP[i].m_target_id == id) return m_limitBreakInfoListSHIP[i];
			}
		}
		return null;
	}

	//素材リストを返す.
	public static List<string> getMaterialList(int type, string main_id, int material_id, int level, int num_max){
		// Builds a list of exactly num_max owned-card item ids for the given type, or an empty
		// list for any other type or when num_max is 0 or less. A card qualifies when its id
		// equals material_id, its level is at least level, it is not main_id, neither user-data
		// set's forceCheck reports it, lock_flag is 0 and isItemStatus is false. Characters must
		// also fail LocalSaveData.isOpratorCheck.
		List<string> list = new List<string>();
		if(type == (int)GlobalDefine.CardType.CARD_UNIT){
			for(int i = 0; i < GlobalDatas.m_userdata.m_units.Count; i++){
				if( material_id == GlobalDatas.m_userdata.m_units[i].id &&
				    level <= GlobalDatas.m_userdata.m_units[i].level &&
				    main_id != GlobalDatas.m_userdata.m_units[i].m_item_id &&
					GlobalDatas.m_userdata.forceCheck(GlobalDatas.m_userdata.m_units[i].m_item_id, -1) == false &&
					GlobalDatas_V3.m_userdata.forceCheck(GlobalDatas.m_userdata.m_units[i].m_item_id, -1) == false &&
					GlobalDatas.m_userdata.m_units[i].lock_flag == 0 &&
				    GameParameter.isItemStatus((int)GameParameter.ItemStatus.kind.UNIT, GlobalDatas.m_userdata.m_units[i].m_item_id) == false &&
				    num_max > list.Count){
					list.Add(GlobalDatas.m_userdata.m_units[i].m_item_id);
				}
			}
			// Fills the remaining slots with "-1". With num_max 3 and one match, the result is
			// [that id, "-1", "-1"].
			for(int i = list.Count; i < num_max; i++){
				list.Add("-1");
			}
			return list;
		}
		else if(type == (int)GlobalDefine.CardType.CARD_CHARA){
			for(int i = 0; i < GlobalDatas.m_userdata.m_chars.Count; i++){
				if( material_id == GlobalDatas.m_userdata.m_chars[i].id &&
				    level <= GlobalDatas.m_userdata.m_chars[i].level &&
				    main_id != GlobalDatas.m_userdata.m_chars[i].m_item_id &&
					LocalSaveData.isOpratorCheck(GlobalDatas.m_userdata.m_chars[i].m_item_id) == false &&
					GlobalDatas.m_userdata.forceCheck(GlobalDatas.m_userdata.m_chars[i].m_item_id, -1) == false &&
					GlobalDatas_V3.m_userdata.forceCheck(GlobalDatas.m_userdata.m_chars[i].m_item_id, -1) == false &&
					GlobalDatas.m_userdata.m_chars[i].lock_flag == 0 &&
				    GameParameter.isItemStatus((int)GameParameter.ItemStatus.kind.CHARACTER, GlobalDatas.m_userdata.m_chars[i].m_item_id) == false &&
				    num_max > list.Count){
					list.Add(GlobalDatas.m_userdata.m_chars[i].m_item_id);
				}
			}
			for(int i = list.Count; i < num_max; i++){
				list.Add("-1");
			}
			return list;
		}
		else if(type == (int)GlobalDefine.CardType.CARD_SHIP){
			for(int i = 0; i < GlobalDatas.m_userdata.m_ships.Count; i++){
				if( material_id == GlobalDatas.m_userdata.m_ships[i].id &&
				    level <= GlobalDatas.m_userdata.m_ships[i].level &&
				    main_id != GlobalDatas.m_userdata.m_ships[i].m_item_id &&
					GlobalDatas.m_userdata.forceCheck(GlobalDatas.m_userdata.m_ships[i].m_item_id, -1) == false &&
					GlobalDatas_V3.m_userdata.forceCheck(GlobalDatas.m_userdata.m_ships[i].m_item_id, -1) == false &&
					GlobalDatas.m_userdata.m_ships[i].lock_flag == 0 &&
				    GameParameter.isItemStatus((int)GameParameter.ItemStatus.kind.SHIP, GlobalDatas.m_userdata.m_ships[i].m_item_id) == false &&
				    num_max > list.Count){
					list.Add(GlobalDatas.m_userdata.m_ships[i].m_item_id);
				}
			}
			for(int i = list.Count; i < num_max; i++){
				list.Add("-1");
			}
			return list;
		}
		return list;
	}

	// 素材になるカードか
	public static bool isMaterialCardCheack(int main_card_id, int sub_card_id){
		int type = (int)GlobalDefine.CardType.CARD_UNIT;
		// Derives the card type from the range of main_card_id. For example, 35000000 is a unit
		// and 45000000 is a character. Values of 20000000 or less return false at once, because
		// each test is strictly greater.
		if(main_card_id > 40000000) type = (int)GlobalDefine.CardType.CARD_CHARA;
		else if(main_card_id > 30000000) type = (int)GlobalDefine.CardType.CARD_UNIT;
		else if(main_card_id > 20000000) type = (int)GlobalDefine.CardType.CARD_SHIP;
		else return false;

		// The int id is passed to searchInfo's long parameter, so the lookup matches on
		// m_target_id.
		LimitBreakInfo info = searchInfo(type, main_card_id);
		if(info == null) return false;
		// Checks all 6 id slots. Because short server lists are padded with 0, a sub_card_id of 0
		// matches any padded slot.
		for(int j = 0; j < info.m_id_list.Count; j++){
			if(sub_card_id == info.m_id_list[j]){
				return true;
			}
		}
		return false;
	}

	public static float getExpValue(int type, long target_card_id){
		// The stored value is in hundredths, so 150 gives 1.5f. A missing entry or a stored 0
		// gives 0.05f.
		LimitBreakInfo info = searchInfo(type, target_card_id);
        if( info != null )
        {
            short val = searchInfo(type, target_card_id).m_exp_value;

            if (val != 0)
            {
                return shortToFloat_100_1(val);
            }
        }
		return 0.05f;
	}

	// short型を100で割った値を返す
	public static float shortToFloat_100_1( short param ){
		// Multiplies by 0.01f. For example, 250 gives 2.5f and -250 gives -2.5f.
		return (float)param * 0.01f;
	}

	// データベースまるごとbyte配列にして返す
	public static byte[] getDataBase(){
		List<byte> l = new List<byte>();
		return l.ToArray();
	}
	// データベースをbyte配列から復元
	public static void setDataBase(byte[] buffer, int offset){
	}
}
