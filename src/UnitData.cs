/**
 * ユーザーユニットデータクラス
 */
public class UnitData {

	/// <summary>
	/// The defaults describe a blank unit with item id "0" and level 1.
	/// </summary>
	int				m_id=0;
	public string   m_item_id = "0";
	short			m_level = 1;
	byte			m_lasting=0;
	int				m_exp=0;
	/// <summary>
	/// Level cap, the flags and status have no initializer and start at 0.
	/// </summary>
	byte			m_levelcap;
	byte			m_new_flag;
	byte			m_develop_flag;
	byte			m_lock_flag;
	short			m_status;

	public UnitData(){}
	/// <summary>
	/// Fixes lasting at 9 and status at 1. The lock flag keeps its default of 0.
	/// </summary>
	public static UnitData createObject(int id,short level,int exp,string item_id,byte level_cap = (byte)0,byte new_flag = (byte)0,byte develop_flag = (byte)0)
	{
		UnitData file = new UnitData();

		file.m_id = id;
		file.lasting = 9;
		file.level = level;
		file.m_exp = exp;
		file.item_id = item_id;
		file.m_levelcap = level_cap;
		file.m_new_flag = new_flag;
		file.m_develop_flag = develop_flag;
		file.m_status = (short)1;
			
		return file;
	}

	/// <summary>
	/// 製造番号の参照用
	/// </summary>
    public string item_id
	{
		get { return this.m_item_id; }
		set { this.m_item_id = value; }
	}
	
	/// <summary>
	/// ユニットIDの参照用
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
	public byte develop_flag
	{
		get { return this.m_develop_flag; }
		set { this.m_develop_flag = value; }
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
	/// Unlike the other save-data classes, this checks item id first, comparing the strings by
	/// value. It then checks id, level, lasting, exp, levelcap, lock flag and status. New flag and
	/// develop flag are not compared, and a null on either side returns false.
	/// </summary>
	public static bool comparing(ref UnitData val1,ref UnitData val2)
	{
		if (val1 == null || val2 == null) {
			return false;
		}
		if (val1.item_id != val2.item_id){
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
		if (val1.lock_flag != val2.lock_flag) {
			return false;
		}
		if (val1.status != val2.status){
			return false;
		}

		return true;
	}

	/// <summary>
	/// Copies all ten fields from val2 into the existing val1. Afterwards comparing(val1, val2)
	/// returns true.
	/// </summary>
	public static void copy(ref UnitData val1,ref UnitData val2) 
	{
		val1.m_id = val2.m_id;
		val1.m_level = val2.m_level;
		val1.m_lasting = val2.m_lasting;
		val1.m_exp = val2.m_exp;
		val1.m_levelcap = val2.m_levelcap;
		val1.item_id = val2.item_id;
		val1.m_new_flag = val2.m_new_flag;
		val1.m_develop_flag = val2.m_develop_flag;
		val1.m_lock_flag = val2.m_lock_flag;
		val1.m_status = val2.m_status;
	}

	
	//*****************************************************************************
	///	@summary	サーバーデータからユーザーデータ用の形式に変換
	///	@param		d	サーバーデータ
	//*****************************************************************************
	public static UnitData createObject(PrilaLio.GameConnectProt.unit_save_data d)
	{
		// Maps each unit_* field and the shared flags to the matching member. getServerData writes
		// the same ten fields back.
		UnitData uData = new UnitData();

		uData.m_id = d.unit_id;
		uData.m_lasting = d.unit_lasting;
		uData.m_level = d.unit_level;
		uData.m_levelcap = d.level_cap;
		uData.m_exp = d.unit_exp;
		uData.item_id = d.user_item_id;
		uData.m_new_flag = d.new_flag;
		uData.m_develop_flag = d.develop_flag;
		uData.lock_flag = d.lock_flag;		
		uData.status = d.status;
		
		return uData;
	}
	
	//*****************************************************************************
	///	@summary	ユーザーデータ用からサーバーデータの形式に変換
	///	@return		サーバーデータ
	//*****************************************************************************
	public PrilaLio.GameConnectProt.unit_save_data getServerData()
	{
		return new PrilaLio.GameConnectProt.unit_save_data {
			unit_id=this.m_id,
			unit_lasting=this.m_lasting,
			unit_level=this.m_level,
			level_cap=this.m_levelcap,
			unit_exp=this.m_exp,
			user_item_id=this.m_item_id,
			new_flag=this.m_new_flag,
			develop_flag=this.m_develop_flag,
			lock_flag=this.m_lock_flag,
			status=this.m_status};
	}
	
	/// <summary>
	/// デバッグ用の出力
	/// </summary>
	public void debug_dump(){
	}
	
	///<summary>
	///破壊関数
	///<summary>
	public void destroy(){		
		// Zeros every numeric field, including level, which the constructor defaults to 1, and
		// sets the item id to the text "0".
		this.id = 0;
		this.m_exp = 0;
		this.m_lasting = 0;
		this.m_level = 0;
		this.m_levelcap = 0;
    	this.m_item_id = "0";
		this.m_new_flag = 0;
		this.m_develop_flag = 0;
		this.m_lock_flag = 0;
		this.m_status = 0;
	}
}
