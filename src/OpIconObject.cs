/*
 * Builds small status icons for battle option objects and draws them, using a master table loaded
 * once from a comma-separated UTF-16 file. createDB fills a static list sorted by start ID.
 * createObject builds that list on first use, finds the first row whose range covers the object's
 * ID, and copies its icon paths. A row's value column either gives a number directly or names a
 * getter on OpObject that is called by reflection, and positive numbers are split into decimal
 * digits for draw. createBuffIconObject makes a plain icon with no table lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using UnityEngine;

/// <summary>
/// オプションによるイコン表示クラス
/// </summary>
public class OpIconObject
{
	/// <summary>
	/// OP情報構造体
	/// </summary>
	private class Table
	{
		/// <summary>
		/// 開始ID
		/// </summary>
		public int m_startId;
		/// <summary>
		/// 終了ID
		/// </summary>
		public int m_endId;
		/// <summary>
		/// メインアイコンパス
		/// </summary>
		public string m_mainIcon;
		/// <summary>
		/// サブアイコンパス
		/// </summary>
		public string m_subIcon;
		/// <summary>
		/// stringなら関数参照。intなら直接数値取得。
		/// </summary>
		public string m_value;
	}
	/// <summary>
	/// メインアイコンパス
	/// </summary>
	public string m_mainIcon;
	/// <summary>
	/// サブアイコンパス
	/// </summary>
	public string m_subIcon;
	/// <summary>
	/// 侵食度とか状態異常効果時間とかの数値
	/// </summary>
	public List<int> m_valueNum;
	/// <summary>
	/// 数値表示用
	/// </summary>
	public SpriteAnimeObject m_number;
	/// <summary>
	/// マスターデータテーブル
	/// </summary>
	static List<Table> m_records = null;
	/// <summary>
	/// マスターデータベース作成
	/// </summary>
	public static void createDB()
	{
		byte[] data = FileLoader.load( GameResourcesRoot.DATA_BASE_PATH + "op_icon_table.bytes" );
		if( data == null ){
			// Leaving m_records null lets createObject retry the load on its next call.
			return;
		}
		
		// The bytes are decoded as UTF-16 and carriage returns are dropped, so rows split cleanly
		// on line feeds.
		string text = System.Text.Encoding.Unicode.GetString( data ).Replace( "\r", string.Empty );
		m_records = new List<Table>();
		string[] lines = text.Split( '\n' );
		string resPath = "Resource/tex/battle/";
		// Row 0 is skipped as a header, rows with fewer than five columns are ignored, and empty
		// columns leave their fields null.
		for( int i = 1; i < lines.Length; i++ ){
			string[] datas = lines[i].Split( ',' );
			if( datas.Length < 5 ){ continue; }
			Table t = new Table();
			t.m_startId = ZenleVo.Text.PsText.TryParseInt( datas[0], 0 );
			t.m_endId = ZenleVo.Text.PsText.TryParseInt( datas[1], 0 );
			if( datas[2] != string.Empty ){ t.m_mainIcon = resPath + datas[2]; }
			if( datas[3] != string.Empty ){ t.m_subIcon = resPath + datas[3]; }
			if( datas[4] != string.Empty ){ t.m_value = datas[4]; }
			m_records.Add( t );
		}
		// Sorting by start ID lets createObject stop scanning early.
		m_records.Sort( (v1, v2)=>{
			return v1.m_startId.CompareTo( v2.m_startId );
		} );
	}
	/// <summary>
	/// OpIconObjectを作成
	/// </summary>
	/// <param name="obj">OP情報</param>
	public static OpIconObject createObject( OpObject obj )
	{
		int id = obj.getID();
		if( id == 0 ){ return null; }
		if( m_records == null ){
			createDB();
			if( m_records == null ){ return null; }
		}
		OpIconObject ret = null;
		for( int i = 0; i < m_records.Count; i++ ){
			Table t = m_records[i];
			// Records are sorted, so once a start ID passes the ID, no later row can match.
			if( t.m_startId > id ){ return null; }
			// A row matches on its exact start ID, or when the ID is no larger than its end ID,
			// and the first match wins.
			if( t.m_startId == id || id <= t.m_endId ){
				ret = new OpIconObject();
				ret.m_mainIcon = t.m_mainIcon;
				ret.m_subIcon = t.m_subIcon;
				if( t.m_value != null ){
					// A value that does not parse, or parses to 0, is treated as a name: "Foo"
					// calls OpObject.getFoo() with no arguments.
					int n = ZenleVo.Text.PsText.TryParseInt( t.m_value, 0 );
					if( n == 0 ){
						string funcName = "get" + t.m_value;
						MethodInfo mi = typeof( OpObject ).GetMethod( funcName );
						if( mi != null ){
							n = (int)mi.Invoke( obj, new object[]{} );
						}
					}
					if( n > 0 ){
						ret.m_number = new SpriteAnimeObject();
						ret.m_number.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes" );
						ret.m_valueNum = new List<int>();
						// Digits come out least significant first, so 305 gives 5,0,3, and Reverse
						// then yields 3,0,5.
						for( ; n != 0; n /= 10 ){
							ret.m_valueNum.Add( n % 10 );
						}
						ret.m_valueNum.Reverse();
					}
				}
				break;
			}
		}
		return ret;
	}
	/// <summary>
	/// バフアイコンを生成
	/// </summary>
	/// <param name="arrys">バフの種類</param>
	public static OpIconObject createBuffIconObject( byte arrys ){
		OpIconObject ret = new OpIconObject();
		if( arrys == 0 ){
			ret.m_mainIcon = "Resource/tex/battle/buff_icon.png";
		}else{
			ret.m_mainIcon = "Resource/tex/battle/debuff_icon.png";
		}
		return ret;
	}
	/// <summary>
	/// 描画
	/// </summary>
	/// <param name="x">X座標</param>
	/// <param name="y">Y座標</param>
	public void draw( float x, float y )
	{
		// The main icon fills a 20x20 box up and to the left of the given point, and the sub icon
		// overlaps its lower-right corner.
		x -= 38f; y -= 38f;
		//MAIN
		IRes2DManager.drawSprite( m_mainIcon, x, y, x + 20f, y + 20f, 0f, 1f, 1f, 1f, 1f, 0, 0f, 1f, 1f );
		//SUB
		if( m_subIcon != null ){
			IRes2DManager.drawSprite( m_subIcon, x + 18f, y + 8f, x + 30f, y + 20f, 0f, 1f, 1f, 1f, 1f, 0f, 0f, 1f, 1f );
		}
		//NUMBER
		if( m_valueNum != null ){
			// Digits are 8 wide and centred under the icon using integer division, so three digits
			// give (20-24)/2 = -2.
			x += ( 20 - m_valueNum.Count * 8 ) / 2;
			y += 20f;
			foreach( int n in m_valueNum ){
				IRes.Math.Matrix44 matrix = IRes.Math.Matrix44.createTranslate( x, y, 0f );
				// Digit n is drawn with animation sequence 50+n.
				m_number.drawSetSequenceAndTime( (short)(50 + n), 0f, matrix );
				x += 8f;
			}
		}
	}
}
