/**
 * ユーザーオプションパーツデータクラス
 */
public class OpData {
	
	int				m_id;
	byte			m_lasting = 0;
	public string	m_item_id;
	byte			m_new_flag = 0;
	/// <summary>
	/// Has no initializer, so status starts at 0. Only the server overload of createObject assigns
	/// it.
	/// </summary>
	short			m_status;

	public OpData(){}
	/// <summary>
	/// Starts lasting at 9. Unlike the server overload, this does not assign status, so it stays 0.
	/// </summary>
	public static OpData createObject(int id,string item_id,byte new_flag = 0)
	{
		OpData file = new OpData();

		file.m_id = id;
		file.lasting = 9;
		file.item_id = item_id;
		file.m_new_flag = new_flag;
			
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
	/// オプションパーツIDの参照用
	/// </summary>
	public int id
	{
		get { return this.m_id; }
		set { this.m_id = value; }
	}
	public byte lasting
    {
		get { return this.m_lasting; }
		set { this.m_lasting = value; }
	}
	public byte new_flag
	{
		get { return this.m_new_flag; }
		set { this.m_new_flag = value; }
	}
	public short status
    {
		get { return this.m_status; }
		set { this.m_status = value; }
	}

	/// <summary>
	/// Returns true when both sides exist and id and lasting match. Item id, new flag and status
	/// are not compared, and a null on either side gives false.
	/// </summary>
	public static bool comparing(ref OpData val1,ref OpData val2)
	{
		if (val1 == null || val2 == null) {
			return false;
		}
		if (val1.id != val2.id) {
			return false;
		}
		if (val1.lasting != val2.lasting){
			return false;
		}
		return true;
	}

	/// <summary>
	/// Copies id, lasting, item id and new flag from val2 into val1, which must already be
	/// allocated.
	/// </summary>
	public static void copy(ref OpData val1,ref OpData val2) 
	{
		val1.m_id = val2.m_id;
		val1.m_lasting = val2.m_lasting;
		val1.m_item_id = val2.m_item_id;
		val1.m_new_flag = val2.m_new_flag;
	}

	
	//*****************************************************************************
	///	@summary	サーバーデータからユーザーデータ用の形式に変換
	///	@param		d	サーバーデータ
	//*****************************************************************************
	public static OpData createObject(PrilaLio.GameConnectProt.option_part_save_data d)
	{
		OpData uData = new OpData();

		// Maps the five server fields one for one. getServerData writes the same five back.
		uData.m_id = d.option_part_id;
		uData.m_lasting = d.option_part_lasting;
		uData.m_item_id = d.user_item_id;
		uData.m_new_flag = d.new_flag;
		uData.m_status = d.status;
		
		return uData;
	}
	
	//*****************************************************************************
	///	@summary	ユーザーデータ用からサーバーデータの形式に変換
	///	@return		サーバーデータ
	//*****************************************************************************
	public PrilaLio.GameConnectProt.option_part_save_data getServerData()
	{
		return new PrilaLio.GameConnectProt.option_part_save_data {
			option_part_id=this.m_id,
			option_part_lasting=this.m_lasting,
			user_item_id=this.m_item_id,
			new_flag=this.m_new_flag,
			status=this.m_status};
	}
	///<summary>
	///破壊関数
	///<summary>
	public void destroy(){		
		// Zeros id, lasting, new flag and status. The item id keeps its current value.
		this.id = 0;
		m_lasting = 0;
		m_new_flag = 0;
		m_status = 0;
	}
}
