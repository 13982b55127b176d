/// <summary>
/// アイテムデータ
/// </summary>
public class ItemData {

	/// <summary>
	/// Quantity held. It is the only public field and is one of the two values that comparing
	/// checks.
	/// </summary>
	public int m_num;
	int	m_id;
	byte m_new_flag = 0;

	public ItemData(){}
	public static ItemData createObject(int id,int num,byte new_flag = 0)
	{
		ItemData file = new ItemData();

		file.m_id = id;
		file.m_num = num;
		file.m_new_flag = new_flag;
			
		return file;
	}

	/// <summary>
	/// アイテムIDの参照用
	/// </summary>
	public int id{
		get { return this.m_id; }
		set { this.m_id = value; }
	}
	public byte new_flag
	{
		get { return this.m_new_flag; }
		set { this.m_new_flag = value; }
	}

	/// <summary>
	/// Returns true only when both sides exist and both id and quantity match. The new flag is not
	/// compared, and two nulls compare unequal.
	/// </summary>
	public static bool comparing(ref ItemData val1,ref ItemData val2)
	{
		if (val1 == null || val2 == null){
			return false;
		}
		if (val1.id != val2.id){
			return false;
		}
		if (val1.m_num != val2.m_num){
			return false;
		}

		return true;
	}

	/// <summary>
	/// Copies id, quantity and new flag from val2 into val1, which must already exist.
	/// </summary>
	public static void copy(ref ItemData val1,ref ItemData val2) 
	{
		val1.m_id = val2.m_id;
		val1.m_num = val2.m_num;
		val1.m_new_flag = val2.m_new_flag;
	}	
	
	//*****************************************************************************
	///	@summary	サーバーデータからユーザーデータ用の形式に変換
	///	@param		d	サーバーデータ
	//*****************************************************************************
	public static ItemData createObject(PrilaLio.GameConnectProt.item_save_data d)
	{
		ItemData uData = new ItemData();

		uData.id = d.item_id;
		uData.m_num = d.num;
		uData.new_flag = d.new_flag;
		
		return uData;
	}
	
	//*****************************************************************************
	///	@summary	ユーザーデータ用からサーバーデータの形式に変換
	///	@return		サーバーデータ
	//*****************************************************************************
	public PrilaLio.GameConnectProt.item_save_data getServerData()
	{
		// Inverse of the server overload of createObject, so id, quantity and new flag survive a
		// round trip.
		return new PrilaLio.GameConnectProt.item_save_data {
			item_id=this.m_id,
			num=this.m_num,
			new_flag=this.m_new_flag};
	}
	
	///<summary>
	///破壊関数
	///<summary>
	public void destroy(){		
		// Clears the id and the new flag only. m_num keeps whatever quantity it held.
		this.id = 0;
		m_new_flag = 0;
	}
}
