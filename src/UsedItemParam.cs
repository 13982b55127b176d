/*
 * Holds per-item stat rows in the static m_list, plus parse helpers for reading them from text.
 * Each c_ helper parses its string, with floats read in the invariant culture so a dot is the
 * decimal mark, and returns true on success or false with the out value set to 0 on any parse
 * failure.
 */
using System;
using System.Collections.Generic;

class UsedItemParam{
	public struct Database{
		public int id;
		public int atk;
		public int def;
		public int abs;
		public int hit;
		public float asp;
		public float mov;
		public float eadp;
		public float emov;
		public int skil;
		public float exp_u;
		public float exp_c;
		public int gspd;
	}
	public static bool c_int(string t,out int p){try{p=int.Parse(t);return true;}catch(Exception e){p=0;return false;}}
	public static bool c_short(string t,out short p){try{p=short.Parse(t);return true;}catch(Exception e){p=0;return false;}}
	public static bool c_byte(string t,out byte p){try{p=byte.Parse(t);return true;}catch(Exception e){p=0;return false;}}
	public static bool c_float(string t,out float p){try{p=float.Parse(t,System.Globalization.CultureInfo.InvariantCulture);return true;}catch(Exception e){p=0;return false;}}
	public static List<Database> m_list = new List<Database>();
	public static void load(){
		// When used_item.xml is not in the archive, load returns and m_list keeps its current
		// contents.
		if(!FileLoader.isFileInArchive(GameResourcesRoot.DATA_BASE_PATH + "used_item.xml")){
			return;
		}
		IResXmlReader.ReadData l_task = IResXmlReader.loadGetDataList(GameResourcesRoot.DATA_BASE_PATH + "used_item.xml");
		m_list = new List<Database>();
	}
}
