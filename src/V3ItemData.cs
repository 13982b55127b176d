/*
 * Holds one owned item as a count, two string ids and a new flag. It is built from explicit values
 * or from server save data and turned back into save data with getServerData.
 */
using UnityEngine;

public class V3ItemData {
	// アイテム数
	public int m_num;
	/// <summary>
	/// Holds the server's user_item_id, while m_id holds the server's item_id. getServerData maps
	/// them back the same way, so a round trip keeps both.
	/// </summary>
	private string m_item_id;
	private string m_id;
	private byte m_new_flag;

	public static V3ItemData createObject(string item_id, string id, int num, byte new_flag = 0)
    {
        V3ItemData d = new V3ItemData();
        d.m_item_id = item_id;
        d.m_id = id;
        d.m_num = num;
        d.m_new_flag = new_flag;

        return d;
    }

	// アイテムID
	public string item_id
	{
		get
		{
			return this.m_item_id;
		}

		set
		{
            this.m_item_id = value;
		}
	}

	// ID
	public string id
    {
		get
		{
			return this.m_id;
		}

		set
		{
            this.m_id = value;
		}
	}
	
	// 新規取得フラグ
	public byte new_flag
	{
		get
		{
			return this.m_new_flag;
		}
		
		set
		{
            this.m_new_flag = value;
        }
	}

    // 比較
    public static bool comparing(ref V3ItemData val1, ref V3ItemData val2)
    {
        // Equality covers item_id, id and count but ignores new_flag, and a null on either side
        // gives false.
        if (val1 == null || val2 == null) {
            return false;
        }

        if (val1.item_id != val2.item_id) {
            return false;
        }

        if (val1.id != val2.id) {
            return false;
        }

        if (val1.m_num != val2.m_num) {
            return false;
        }

        return true;
    }

    // コピー
    public static void copy(ref V3ItemData val1, ref V3ItemData val2)
    {
        // val1 must be non-null and receives all four fields from val2.
        val1.m_item_id = val2.item_id;
        val1.m_id = val2.m_id;
        val1.m_num = val2.m_num;
        val1.m_new_flag = val2.m_new_flag;
    }

    // サーバーデータを指定
    public static V3ItemData createObject(PrilaLio.GameConnectProt.v3_item_save_data d)
    {
        V3ItemData val = new V3ItemData();
        val.item_id = d.user_item_id;
        val.id = d.item_id;
        val.m_id = d.item_id;
        val.new_flag = d.new_flag;
        val.m_num = d.num;

        return val;
    }

    // サーバー送信用のデータを取得
    public PrilaLio.GameConnectProt.v3_item_save_data getServerData()
    {
        PrilaLio.GameConnectProt.v3_item_save_data val = new PrilaLio.GameConnectProt.v3_item_save_data();

        val.user_item_id = m_item_id;
        val.item_id = m_id;
        val.num = m_num;
        val.new_flag = m_new_flag;

        return val;
    }

    public void destroy()
    {
        // Only id and new_flag are reset, so the count and item_id keep their values.
        this.id = "0";
        this.m_new_flag = 0;
    }
}
