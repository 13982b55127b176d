/*
 * Keeps the item table as a static list that can be filled three ways: from "item.bytes" through
 * DBAccess.loadDataBase, from server item_base_param records merged in by addInfo, or from a cache
 * buffer through setDataBase. getDataBase and setDataBase use the same field order and widths
 * through CacheCommon, so a buffer written by one can be read back by the other. Lookups by ID
 * return the shared m_dummy when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static PrilaLio.GameConnectProt;

// アイテムDB.
public class DataBaseItem
{
	public class ItemInfo : DBAccess.DataBaseStructInterface
	{
		public Int32 appli_item_id;
		public string name;
		public string description;
		public byte trade_flag;
		public Int32 disaposal_price;

        public int ID{
            get{ return appli_item_id; }
            set{	appli_item_id = value;}
        }
        public string Name{
            get{ return name; }
            set{	name = value;}
        }
        public string Description{
            get{ return description; }
            set{	description = value;}
        }
        public byte TradeFlag{
            get{ return trade_flag; }
            set{	trade_flag = value;}
        }
        public Int32 DisaposalPrice{
            get{ return disaposal_price; }
            set{	disaposal_price = value;}
        }

		/// <summary>
		/// Reads one 139-byte record: a 4-byte ID, a 40-byte UTF-16 name (20 characters), a 90-byte
		/// UTF-16 description (45 characters), a 1-byte trade flag and a 4-byte price. Trailing
		/// zero padding is trimmed from both strings.
		/// </summary>
		public void create(byte[] buffer, int offset){
			ID				= BitConverter.ToInt32(buffer, offset);
			offset += 4;
			Name			= (Encoding.Unicode.GetString(buffer, offset, 40) + "\0").TrimEnd('\0');
			offset += 40;
			Description		= (Encoding.Unicode.GetString(buffer, offset, 90) + "\0").TrimEnd('\0');
			offset += 90;
			TradeFlag		= buffer[offset];
			offset += 1;
			DisaposalPrice	= BitConverter.ToInt32(buffer, offset);
			offset += 4;

			// Sets the outer static DataBaseItem.m_byteSize to the end offset of the record just
			// read. A record starting at offset 0 leaves 139.
			m_byteSize = offset;
		}

		public static object createObject(){
			return new ItemInfo();
		}
		/// <summary>
		/// Builds an item from a server record without going through the byte layout, so m_byteSize
		/// stays unchanged.
		/// </summary>
		public static ItemInfo createObject(item_base_param r){
			ItemInfo info			= new ItemInfo();
			info.ID					= r.appli_item_id;
			info.name				= r.name;
			info.trade_flag			= r.trade_flag;
			info.description 		= r.description;
			info.disaposal_price 	= r.disposal_price;
			return info;
		}

		// データ比較.
		public static bool comp(ItemInfo info1, ItemInfo info2){
			// Two items count as equal when their IDs match. The other fields are ignored, and a
			// null on either side gives false.
			if(info1 == null || info2 == null) return false;
			if(info1.ID != info2.ID) return false;
		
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

	public static List<ItemInfo> m_itemInfoList		= new List<ItemInfo>();
	public static ItemInfo m_dummy					= new ItemInfo();
	public static int m_byteSize					= 0;
	
	public static ItemInfo[] create(string path){
		return DBAccess.loadDataBase<ItemInfo>(path, ItemInfo.createObject);
	}

	public static void create(){
		m_itemInfoList = DBAccess.loadDataBase<ItemInfo>(GameResourcesRoot.DATA_BASE_PATH + "item.bytes", ItemInfo.createObject).ToList();
		// Drops every record with ID 0 except those whose Name equals the same literal that
		// HomeBaseInfo uses as its default name.
		m_itemInfoList.RemoveAll((ItemInfo info)=>{
									 if(info.ID == 0 && info.Name != "ダミー") return true;
									 return false;
								 });
	}
	
	public static ItemInfo searchIDInfo(int id){
		ItemInfo found = m_itemInfoList.Find((ItemInfo info)=>{
												return info.ID == id;
											});
		if(found != null) return found;
		return m_dummy;
	}

	/// <summary>
	/// The int ID is widened to long for the comparison, so an id outside the int range never
	/// matches and returns m_dummy.
	/// </summary>
	public static ItemInfo searchIDInfo(long id){
		ItemInfo found = m_itemInfoList.Find((ItemInfo info)=>{
												return info.ID == id;
											});
		if(found != null) return found;
		return m_dummy;
	}

	public static int InfoNum(){
		if(m_itemInfoList != null) return m_itemInfoList.Count;
		return 0;
	}

	/// <summary>
	/// Upserts by ID: the first entry with the same ID is replaced in place, and otherwise the item
	/// is appended. Nothing happens while the list is null.
	/// </summary>
	public static void addInfo(ItemInfo info){
		if(m_itemInfoList != null){
			int idx = m_itemInfoList.FindIndex((ItemInfo i)=>{
												   return i.ID == info.ID;
											   });
			
			if(idx == -1) m_itemInfoList.Add(info);
			else m_itemInfoList[idx] = info;
		}
	}
	
	public static void clear(){
		if(m_itemInfoList != null){
			m_itemInfoList.Clear();
			System.GC.Collect();
		}
	}

	// データベースまるごとbyte配列にして返す.
	public static byte[] getDataBase(){
		// Writes each record as ID, name (40), description (90), trade flag, then price. The -1
		// width is passed for the numeric fields. setDataBase must read in exactly this order.
		List<byte> l = new List<byte>();
		for(int i = 0; i < m_itemInfoList.Count; i++){
			l.AddRange(CacheCommon.createBuffer(m_itemInfoList[i].appli_item_id, -1));
			l.AddRange(CacheCommon.createBuffer(m_itemInfoList[i].name, 40));
			l.AddRange(CacheCommon.createBuffer(m_itemInfoList[i].description, 90));
			l.AddRange(CacheCommon.createBuffer(m_itemInfoList[i].trade_flag, -1));
			l.AddRange(CacheCommon.createBuffer(m_itemInfoList[i].disaposal_price, -1));
		}
		return l.ToArray();
	}
	// データベースをbyte配列から復元.
	public static void setDataBase(byte[] buffer, int offset){
		// Discards the current list first, then reads records until offset reaches the buffer end.
		// Each loadBuffer call returns the next offset through its out parameter.
		m_itemInfoList.Clear();
		while(true){
			if(offset >= buffer.Length) break;
			ItemInfo info = new ItemInfo();
			info.appli_item_id		= CacheCommon.loadBuffer(buffer, offset, -1, out offset, info.appli_item_id);
			info.name				= CacheCommon.loadBuffer(buffer, offset, 40, out offset, info.name);
			info.description		= CacheCommon.loadBuffer(buffer, offset, 90, out offset, info.description);
			info.trade_flag			= CacheCommon.loadBuffer(buffer, offset, -1, out offset, info.trade_flag);
			info.disaposal_price	= CacheCommon.loadBuffer(buffer, offset, -1, out offset, info.disaposal_price);
			m_itemInfoList.Add(info);
		}

		string str = string.Empty;
		for(int i = 0; i < m_itemInfoList.Count; i++){
			str += m_itemInfoList[i].name + "\n";
		}
	}
}
