/*
 * Holds the item master as a static list of V3ItemInfo, and a core list of V3CoreInfo, with
 * lookups, an upsert and a byte export. Items come either from the bundled item.bytes file or from
 * server records via createObject(v3_item_base_param). addInfo inserts or replaces an item by ID,
 * and getDataBase writes the current list out as one flat buffer. Item lookups fall back to a
 * shared dummy, while core lookups return null.
 */
using System.Collections.Generic;
using ZenleVo;
using static PrilaLio.GameConnectProt;

public class DataBaseV3Item
{
	public class V3ItemInfo : DBAccess.DataBaseStructInterface
	{
		public string appli_item_id;
		public string name;
		public string description;
		public byte trade_flag;
		public int disaposal_price;

		public string ID {
			get { return appli_item_id; }
			set { appli_item_id = value; }
		}

		public string Name {
			get { return name; }
			set { name = value; }
		}

		public string Description {
			get { return description; }
			set { description = value; }
		}

		public byte TradeFlag {
			get { return trade_flag; }
			set { trade_flag = value; }
		}

		public int DisaposalPrice {
			get { return disaposal_price; }
			set { disaposal_price = value; }
		}

		public static object createObject()
		{
			return new V3ItemInfo();
		}
		
		public void create(byte[] buffer, int offset )
		{}
		
		public static V3ItemInfo createObject( v3_item_base_param r )
		{
			// Assigning ID sets appli_item_id, so the record's key is the server's appli_item_id.
			return new V3ItemInfo(){ 
				ID = r.appli_item_id,
				name = r.name,
				trade_flag = r.trade_flag,
				description = r.description,
				disaposal_price = r.disposal_price,
			};
		}

		/// <summary>
		/// Equality is by ID alone. Other fields are ignored, and a null argument gives false.
		/// </summary>
		public static bool comp(V3ItemInfo info1, V3ItemInfo info2 )
		{
			if( info1 == null || info2 == null)
				return false;
			if( info1.ID != info2.ID )
				return false;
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
	
	public class V3CoreInfo : DBAccess.DataBaseStructInterface
	{
		public string core_id;
		public int core_type;
		public int wakeRank;

		public string ID {
			get { return core_id; }
			set { core_id = value; }
		}
		public int WakeRank {
			get { return wakeRank; }
			set { wakeRank = value; }
		}
		public int CoreType {
			get { return core_type; }
			set { core_type = value; }
		}

		public static object createObject()
		{
			return new V3CoreInfo();
		}

		public void create(byte[] buffer, int offset)
		{}

		public static V3CoreInfo createObject(v3_core_base_param r)
		{
			return new V3CoreInfo()
			{
				ID = r.core_id,
				WakeRank = r.core_wake_rank,
				CoreType = r.core_type
			};
		}

		public static bool comp(V3CoreInfo info1, V3CoreInfo info2)
		{
			if (info1 == null || info2 == null)
				return false;
			if (info1.ID != info2.ID)
				return false;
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
	
	public static List<V3ItemInfo> m_itemInfoList = new List<V3ItemInfo>();
	public static List<V3CoreInfo> m_coreInfoList = new List<V3CoreInfo>();

	public static V3ItemInfo m_dummy = new V3ItemInfo();
	public static int	m_byteSize = 0;

	
	public static V3ItemInfo[] create( string path )
	{
		return DBAccess.loadDataBase<V3ItemInfo>( path, V3ItemInfo.createObject );
	}
	
 	public static void create()
	{
		m_itemInfoList = new List<V3ItemInfo>( DBAccess.loadDataBase<V3ItemInfo>( GameResourcesRoot.DATA_BASE_PATH + "item.bytes", V3ItemInfo.createObject ) );
		// Drops records whose ID is "0" unless their name is exactly "ダミー". Records with any other
		// ID are all kept.
		m_itemInfoList.RemoveAll((info) =>
		{
			if (info.ID == "0" && info.Name != "ダミー")
				return true;
			return false;
		});
	}
	
	public static V3ItemInfo searchIDInfo( string id )
	{
		// Linear search for the first item with an equal ID. A miss returns the shared m_dummy
		// rather than null, so writes to it affect later misses.
		V3ItemInfo info = m_itemInfoList.Find( ( i ) => i.ID == id );

		return info != null ? info : m_dummy;
	}

	public static V3CoreInfo searchIDCoreInfo(string id)
	{
		// Unlike the item lookup, a missing core yields null, so callers must check the result.
		V3CoreInfo info = m_coreInfoList.Find((i) => i.ID == id);

		return info != null ? info : null;
	}

	public static int InfoNum()
	{
		if( m_itemInfoList != null )
		{
			return m_itemInfoList.Count;
		}
		return 0;
	}

	public static void addInfo( V3ItemInfo info )
	{
		if( m_itemInfoList != null )
		{
			// A new ID is appended, and an existing one is overwritten in place, which keeps list
			// order. info must be non-null or the ID access throws.
			int index = m_itemInfoList.FindIndex(i => i.ID == info.ID );
			if (index == -1)
			{
				m_itemInfoList.Add(info);
			}
			else
			{
				m_itemInfoList[index] = info;
			}
		}
	}

	public static void clear()
	{
		if( m_itemInfoList != null )
		{
			m_itemInfoList.Clear();
			System.GC.Collect();
		}
	}

	/// <summary>
	/// Serializes items in list order, each as id, name, description, trade flag and disposal
	/// price. Name and description get widths 40 and 90 and the rest get -1, and the two numeric
	/// fields are cast to object before the call.
	/// </summary>
	public static byte[] getDataBase()
	{
		var ret = new List<byte>();
		for (int i = 0; i < m_itemInfoList.Count; i++) {
			ret.AddRange(CacheCommon.createBuffer(m_itemInfoList[i].appli_item_id, -1));
			ret.AddRange(CacheCommon.createBuffer(m_itemInfoList[i].name, 40));
			ret.AddRange(CacheCommon.createBuffer(m_itemInfoList[i].description, 90));
			ret.AddRange(CacheCommon.createBuffer((object)m_itemInfoList[i].trade_flag, -1));
			ret.AddRange(CacheCommon.createBuffer((object)m_itemInfoList[i].disaposal_price, -1));
		}
		return ret.ToArray();
	}
}
