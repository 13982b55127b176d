/*
 * Loads fixed-size text records, each a 2-byte ID followed by a 100-byte UTF-16 string, into a
 * static list through DBAccess.loadDataBase, with ExternalInfo.create decoding each record.
 * getInfo reads that list by position rather than by ID and falls back to the shared m_dummy
 * record.
 */
using System;
using System.Collections.Generic;
using System.Text;

class DataLoadExternal
{
	//==========================================================
	public class ExternalInfo : DBAccess.DataBaseStructInterface
	{
		public short ID
		{
			set { m_id = value; }
			get { return m_id; }
		}
		public string Text
		{
			set { m_text = value; }
			get { return m_text; }
		}

		short			m_id;
		string			m_text = "ダミー";

		//--------------------------------------------------------------
		public void create(byte[] buffer, int offset)
		{
			ID = BitConverter.ToInt16(buffer, offset);
			offset += 2;

			// 100 bytes hold 50 UTF-16 characters; the trailing NUL padding is trimmed.
			Text = (System.Text.Encoding.Unicode.GetString(buffer, offset, 100) + "\0").TrimEnd('\0');
			offset += 100;
		}
		public int getSize()
		{
			return 0;
		}
		public byte[] getBytes()
		{
			return null;
		}

		// オブジェクト生成
		public static object createObject()
		{
			return new ExternalInfo();
		}
	}

	//==========================================================
	public static List<ExternalInfo>	m_externalInfo	= new List<ExternalInfo>();
	public static ExternalInfo			m_dummy			= new ExternalInfo();		// データなしの際に

	//--------------------------------------------------------------
	// マスターデータテーブル作成
	public static ExternalInfo[] create( string path )
	{
		return DBAccess.loadDataBase<ExternalInfo>(path, ExternalInfo.createObject);
	}
	// マスターデータテーブル作成
	public static void create()
	{
		// ゲームとツールの連携時(Assetbundle化はない時は読み込まないように)
		if (DBAccess.loadDataBase<ExternalInfo>(GameResourcesRoot.DATA_BASE_PATH + "external.bytes", ExternalInfo.createObject) != null)
		{
			// The table is loaded a second time to fill the list; if the first load returned null,
			// the previous list is kept.
			m_externalInfo = new List<ExternalInfo>(DBAccess.loadDataBase<ExternalInfo>(GameResourcesRoot.DATA_BASE_PATH + "external.bytes", ExternalInfo.createObject));
		}
	}

	/// <summary>
	///  番号から取得
	/// </summary>
	public static ExternalInfo getInfo( int index )
	{
		// Looks up by list position, not by the ID field; a position at or past Count, or a null
		// entry, gives m_dummy.
		if( index >= m_externalInfo.Count ) {
			return m_dummy;
		}
		ExternalInfo	info = m_externalInfo[index];
		if( info == null ) {
			return m_dummy;
		}
		return info;
	}

	/// <summary>
	//  登録数
	/// </summary>
	public static int InfoNum()
	{
		if( ( object )m_externalInfo != null ) {
			return m_externalInfo.Count;
		} else {
			return 0;
		}
	}
	/// <summary>
	//  クリア
	/// </summary>
	public static void clear()
	{
		if( ( object )m_externalInfo != null ) {
			m_externalInfo.Clear();
			GC.Collect();
		}
	}
}
