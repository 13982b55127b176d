/*
 * Loads the mission list from "missionlist.bytes" into a static array of fixed-layout records and
 * serves lookups by index or by ID. Every lookup miss falls back to element 0 instead of failing,
 * so the array must be loaded and non-empty before any lookup. getDataBase writes the records back
 * out in the same 40-byte layout that create reads.
 */
using System;
using System.Text;
using static PrilaLio.GameConnectProt;

/// <summary>
/// ミッションリストDB.
/// </summary>
internal class DataBaseMissionList {

	public class MissonListInfo : DBAccess.DataBaseStructInterface
	{
		private Int16 m_id;
		private string m_name;
		private Int16 m_capital;
		private Int16 m_itemId;
		private Int16 m_opId;

		public Int16 ID{
			get{ return m_id; }
			set{	m_id = value;}
		}
		public string Name{
			get{ return m_name; }
			set{	m_name = value;}
		}
		public Int16 Capital{	// 章番号
			get{ return m_capital; }
			set{	m_capital = value;}
		}
		public Int16 ItemId{	// 先導アイテムID
			get{ return m_itemId; }
			set{	m_itemId = value;}
		}
		public Int16 OpId{
			get{ return m_opId; }
			set{	m_opId = value;}
		}
		
		/// <summary>
		/// Reads one 40-byte record: a 2-byte ID, a 32-byte UTF-16 name (16 characters, with
		/// trailing zero padding trimmed), then three 2-byte values for Capital, ItemId and OpId.
		/// </summary>
		public void create(byte[] buffer, int offset){
			ID = BitConverter.ToInt16(buffer, offset);
			offset += 2;
			Name = (Encoding.Unicode.GetString(buffer, offset, 32) + "\0").TrimEnd('\0');
			offset += 32;
			Capital = BitConverter.ToInt16(buffer, offset);
			offset += 2;
			ItemId = BitConverter.ToInt16(buffer, offset);
			offset += 2;
			OpId = BitConverter.ToInt16(buffer, offset);
			offset += 2;
			
			// Stores the end offset of this record in the outer static m_byteSize. getDataBase
			// uses it as the size of each record.
			m_byteSize = offset;
		}

        public int getSize()
        {
            return 0;
        }

        public byte[] getBytes()
        {
            return null;
        }

		public static object createObject(){
			return new MissonListInfo();
		}
	}

	public static MissonListInfo[] m_missonListInfo = null;
	public static int m_byteSize;

	public static MissonListInfo[] create(string path){
		return DBAccess.loadDataBase<MissonListInfo>(path, MissonListInfo.createObject);
	}
	
	public static void create(){
		m_missonListInfo = DBAccess.loadDataBase<MissonListInfo>(GameResourcesRoot.DATA_BASE_PATH + "missionlist.bytes", MissonListInfo.createObject);
	}
	
	public static MissonListInfo getInfo(int index){
		// An index past either end, such as -1 or Length, returns the first record.
		if(index >= m_missonListInfo.Length || index < 0) return m_missonListInfo[0];
		return m_missonListInfo[index];
	}

	public static MissonListInfo searchIDInfo(int id){
		for(int i = 0; i < m_missonListInfo.Length; i++){
			if(id == m_missonListInfo[i].ID) return m_missonListInfo[i];
		}
		// An unknown id returns the first record rather than null.
		return m_missonListInfo[0];
	}

	public static int getIndexInfo(int id){
		for(int i = 0; i < m_missonListInfo.Length; i++){
			if(id == m_missonListInfo[i].ID) return i;
		}
		// Returns 0 when not found, so a miss cannot be told apart from a match at index 0.
		return 0;
	}

	public static int InfoNum(){
		if(m_missonListInfo != null) return m_missonListInfo.Length;
		return 0;
	}
	
	public static byte[] getDataBase(){
		// Returns null until some record has been parsed and has set m_byteSize.
		if(m_byteSize == 0) return null;
		// A new array is zero-filled, so name bytes left unwritten become padding that create
		// trims on read-back.
		byte[] buffer = new byte[m_byteSize * m_missonListInfo.Length];
		int offset = 0;
		for(int i = 0; i < m_missonListInfo.Length; i++){
			byte[] work = BitConverter.GetBytes(m_missonListInfo[i].ID);
			Array.Copy(work, 0, buffer, offset, work.Length);
			offset += work.Length;
			work = Encoding.Unicode.GetBytes(m_missonListInfo[i].Name);
			Array.Copy(work, 0, buffer, offset, work.Length);
			// Advances by the fixed 32-byte name slot whatever the encoded length, keeping the
			// following fields aligned with create's layout.
			offset += 32;
			work = BitConverter.GetBytes(m_missonListInfo[i].Capital);
			Array.Copy(work, 0, buffer, offset, work.Length);
			offset += work.Length;
			work = BitConverter.GetBytes(m_missonListInfo[i].ItemId);
			Array.Copy(work, 0, buffer, offset, work.Length);
			offset += work.Length;
			work = BitConverter.GetBytes(m_missonListInfo[i].OpId);
			Array.Copy(work, 0, buffer, offset, work.Length);
			offset += work.Length;
		}
		return buffer;
	}
}
