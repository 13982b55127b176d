/**
 * ユーザーキャラクターデータクラス
 */
public class CharData {

	int				m_id;
	short			m_level;
	byte			m_lasting = 0;
	int				m_exp = 0;
	public string   m_item_id;
	byte			m_levelcap = 0;
	byte			m_new_flag = 0;
	byte			m_lock_flag = 0;
	short			m_status = 0;

	public CharData(){}
	/// <summary>
	/// Builds a local record with lasting fixed at 9 and status at 1. The lock flag keeps its
	/// default of 0.
	/// </summary>
	public static CharData createObject(int id,short level,int exp, string item_id,byte level_cap = (byte)0,byte new_flag = (byte)0)
	{
		CharData file = new CharData();

		file.m_id = id;
		file.lasting = 9;
		file.level = level;
		file.m_exp = exp;
		file.m_item_id = item_id;
		file.levelcap = level_cap;
		file.m_new_flag = new_flag;
		file.m_status = (short)1;
			
		return file;
	}

	/// <summary>
	/// 製造番号の参照用
	/// </summary>
    public string item_id
	{
		get { return this.m_item_id; }
		set { m_item_id = value; }
	}

	/// <summary>
	/// キャラクターIDの参照用
	/// </summary>
	public int id
	{
		get { return this.m_id; }
		set { this.m_id = value; }
	}

	public short level
	{
		get { return this.m_level; }
		set { this.m_level = value; }
	}
	public byte lasting
    {
		get { return this.m_lasting; }
		set { this.m_lasting = value; }
	}
	public int exp
	{
		get { return this.m_exp; }
		set { this.m_exp = value; }
	}
	public byte levelcap
	{
		get { return this.m_levelcap; }
		set { this.m_levelcap = value; }
	}
	
	public byte new_flag
	{
		get { return this.m_new_flag; }
		set { this.m_new_flag = value; }
	}
	public byte lock_flag
	{
		get { return this.m_lock_flag; }
		set { this.m_lock_flag = value; }
	}
	public short status
    {
		get { return this.m_status; }
		set { this.m_status = value; }
	}

	/// <summary>
	/// Returns true only when both sides are non-null and id, level, lasting, exp and levelcap all
	/// match. Item id, the flags and status do not affect the result, and two nulls compare
	/// unequal. The ref parameters are never reassigned.
	/// </summary>
	public static bool comparing(ref CharData val1,ref CharData val2)
	{
		if (val1 == null || val2 == null) {
			return false;
		}
		if (val1.id != val2.id) {
			return false;
		}
		if (val1.level != val2.level) {
			return false;
		}
		if (val1.lasting != val2.lasting){
			return false;
		}
		if (val1.exp != val2.exp){
			return false;
		}
		if (val1.levelcap != val2.levelcap) {
			return false;
		}

		return true;
	}

	/// <summary>
	/// Overwrites all nine fields of val1 with val2's values, including item id, flags and status.
	/// val1 must already be allocated, because nothing is created here.
	/// </summary>
	public static void copy(ref CharData val1,ref CharData val2) 
	{
		val1.m_id = val2.m_id;
		val1.m_level = val2.m_level;
		val1.m_lasting = val2.m_lasting;
		val1.m_exp = val2.m_exp;
		val1.m_levelcap = val2.m_levelcap;
		val1.item_id = val2.m_item_id;
		val1.m_new_flag = val2.m_new_flag;
		val1.m_lock_flag = val2.m_lock_flag;
		val1.m_status = val2.m_status;
	}

	//*****************************************************************************
	///	@summary	サーバーデータからユーザーデータ用の形式に変換
	///	@param		d	サーバーデータ
	//*****************************************************************************
	public static CharData createObject(PrilaLio.GameConnectProt.character_save_data d)
	{
		// Maps the server fields one for one. getServerData writes the same nine fields back, so a
		// round trip keeps every value.
		CharData uData = new CharData();

		uData.m_id = d.character_id;
		uData.m_lasting = d.character_lasting;
		uData.m_level = d.character_level;
		uData.m_levelcap = d.level_cap;
		uData.m_exp = d.character_exp;
		uData.m_item_id = d.user_item_id;
		uData.m_new_flag = d.new_flag;
		uData.m_lock_flag = d.lock_flag;	
		uData.m_status = d.status;

		return uData;
	}
	
	//*****************************************************************************
	///	@summary	ユーザーデータ用からサーバーデータの形式に変換
	///	@return		サーバーデータ
	//*****************************************************************************
	public PrilaLio.GameConnectProt.character_save_data getServerData()
	{
		return new PrilaLio.GameConnectProt.character_save_data {
			character_id=this.m_id,
			character_lasting=this.m_lasting,
			character_level=this.m_level,
			level_cap=this.m_levelcap,
			character_exp=this.m_exp,
			user_item_id=this.m_item_id,
			new_flag=this.m_new_flag,
			lock_flag=this.m_lock_flag,
			status=this.m_status};
	}

	///<summary>
	///破壊関数
	///<summary>
	public void destroy(){		
		// Returns the record to an empty state. Every number becomes zero, and the item id becomes
		// the text "0" rather than null.
		this.id = 0;
		m_exp = 0;
		m_lasting = 0;
		m_level = 0;
		m_levelcap = 0;
    	m_item_id = "0";
		m_new_flag = 0;
		m_lock_flag = 0;
		m_status = 0;
	}
}
