/*
 * Builds operator icon objects from a table of ID ranges. createObject loads the table the first
 * time it is needed and finds the row whose range holds the operator's ID. That row supplies a
 * main icon and a sub icon. It may also supply a number, given either as a literal or as the name
 * of a getter read from the operator by reflection. The number is then split into decimal digits
 * for a sprite animation.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ZenleVo.Text;
using IRes;
using IRes.Math;
using System.Text;

public class OpIconObjectV3 : OpIconObject
{

	public string m_mainIcon;
	public string m_subIcon;
	public List<int> m_valueNum;
	public SpriteAnimeObject m_number;

	/// <summary>
	/// Shared by every instance. It stays null if the file can't be loaded, so createObject retries
	/// the load on each call.
	/// </summary>
	static List<Table> m_records = null;

	private class Table
	{
		public int m_startId;
		public int m_endId;
		public string m_mainIcon;
		public string m_subIcon;
		public string m_value;
	}

	public static void createDB()
	{
		byte[] buf = FileLoader.load(GameResourcesRoot.DATA_BASE_PATH+"op_icon_table.bytes");
		if (buf == null) {	
			return;
		}

		// The bytes are decoded as UTF-16. The first line is skipped as a header, and rows with
		// fewer than five columns are dropped. IDs that can't be parsed become 0, and empty icon
		// or value columns leave those fields null.
		string str = Encoding.Unicode.GetString(buf);
		str = str.Replace( "\r", string.Empty );	//\rを除外

		m_records = new List<Table>();
		string[] val = str.Split ('\n');
		string path = "Resource/tex/battle/";
		for (int i = 1; i < val.Length; ++i) {
			string[] val2 = val[i].Split(',');
			if( val2.Length < 5 ){
				continue;
			}

			Table tmp = new Table();
			tmp.m_startId = PsText.TryParseInt( val2[0], 0 );
			tmp.m_endId = PsText.TryParseInt( val2[1], 0 );
			if( val2[2] != string.Empty ){
				tmp.m_mainIcon = path + val2[2];
			}
			if( val2[3] != string.Empty ){
				tmp.m_subIcon = path + val2[3];
			}
			if( val2[4] != string.Empty ){
				tmp.m_value =val2[4];
			}
			m_records.Add (tmp);
		}

		//IDの小さい順にならべる
		m_records.Sort( delegate(Table v1, Table v2) {
			return v1.m_startId.CompareTo( v2.m_startId );
		});

	}

	/// <summary>
	/// オペレーターアイコンオブジェクトの作成
	/// </summary>
	public static OpIconObjectV3 createObject( OpObject_V3 obj )
	{
		int id = obj.getID();
		if( id == 0 ){
			return null;
		}

		if( m_records == null ){
			createDB();
			if( m_records == null ){
				return null;
			}
		}
		
		OpIconObjectV3 ret = null;

		//該当データを検索
		for (int i = 0; i < m_records.Count; ++i) {
			Table tmp = m_records[i];
			if( tmp.m_startId > id ){
				return null;
			}
			// Any row that reaches this test starts at or below the ID, so a match means the ID is
			// within the row's range or equals its start.
			if( tmp.m_startId == id || id <= tmp.m_endId ){
				ret = new OpIconObjectV3();
				ret.m_mainIcon = tmp.m_mainIcon;
				ret.m_subIcon = tmp.m_subIcon;
				if( tmp.m_value != null ){
					//数値データ
					int num = PsText.TryParseInt( tmp.m_value, 0 );
					// A value of "0" or a non-numeric value is treated as a name. "get" plus that
					// name is invoked with no arguments, and its result must be an int. If no such
					// method exists, num stays 0 and no number is made.
					if( num == 0 ){
						//文字列
						string funcname = "get"+tmp.m_value;
						var method = typeof(OpObject_V3).GetMethod(funcname);
						if( method != null ){
							num = (int)method.Invoke( obj, new object[] {} );
						}
					}
					if( num > 0 ){
						//ナンバーを生成
						ret.m_number = new SpriteAnimeObject();
						ret.m_number.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes" );
						ret.m_valueNum = new List<int>();
						// 305 adds 5, 0, 3 in that order, and reversing gives 3, 0, 5, most
						// significant digit first.
						while( num != 0 ){
							ret.m_valueNum.Add( num%10 );
							num = num / 10;
						}
						ret.m_valueNum.Reverse();
					}
				}
				return ret;
			}
		}
		return null;
	}
}
