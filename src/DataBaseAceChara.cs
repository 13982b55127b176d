/**
 * 2014/08/20
 * エースキャラマスタ管理クラス
*/
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZenleVo;
using static PrilaLio.GameConnectProt;

/// <summary>
/// Static store for the ace character master: a list kept in ID order for binary search, plus three
/// append-only skill master lists that are searched linearly.
/// </summary>
public class DataBaseAceChara
{
	
	
	/**
	 * エースキャラ情報クラス
	 */
	public class AceCharaInfo : DBAccess.DataBaseStructInterface
	{
		public long m_id; 	// ID
		/// <summary>
		/// The shared m_dummy keeps this default name and is returned for any ID not found.
		/// </summary>
		public string m_name = "キャラダミー"; 	// 名前
		public byte m_series; 	// 作品ID
		public byte m_wake_rank; 	// 覚醒ランク
		public short m_short_power; 	// 近距離表示位置
		public short m_middle_power; 	// 中距離表示位置
		public short m_long_power;		// 遠距離表示位置
		public short m_defense; 		// 防御表示位置
		public short m_response; 	// 反応速度表示位置
		public byte m_wake; 	// 覚醒レベル
		public byte m_cost; 	// 初期コスト
		public byte m_growth; 	// 成長タイプ
		public short m_skill; 	// スキルA
		public short m_subskill; 	// スキルB
		//2015/11/09 追加
		public PrilaLio.GameConnectProt.v3_fulltime_skill_data[] m_passiveSkill; // パッシブスキル
		public bool[] m_passiveCanUse;				// パッシブ発動可能か
		public PrilaLio.GameConnectProt.v3_suicide_data m_specificAtk;	// 自爆スキル
		public bool m_specificAtkCanUse;			// 自爆攻撃できるか


		/**
		 * ID
		 */
		public long ID {
						get {
								return m_id; 
						}
						set {
								m_id = value;
						}
		}

		/**
		 *アイコンのインデックス値
		 */
		public short Icon
		{
			get
			{
				// For example, ID 400012345 gives 12345 after the modulo and 123 after division.
				// The cast to short keeps only the low 16 bits, so a quotient above 32767 wraps.
				return (short)((ID%400000000) / 100L);
			}
		}

		/**
		 * 作品
		 */
		public byte Series {
			get {
				return m_series; 
			}
			set {
				m_series = value;
			}
		}
		
		/**
		 * 名前
		 */
		public string Name {
			get {
				return m_name; 
			}
			set {
				m_name = value;
			}
		}

		/**
		 * 覚醒ランク
		 */
		public byte Wake_rank {
			get {
				return m_wake_rank; 
			}
			set {
				m_wake_rank = value;
			}
		}

		/**
		 * 近距離表示位置
		 */
		public short Short_power {
			get {
				return m_short_power; 
			}
			set {
				m_short_power = value;
			}
		}

		/**
		 * 中距離表示位置
		 */
		public short Middle_power {
			get {
				return m_middle_power; 
			}
			set {
				m_middle_power = value;
			}
		}
		
		/**
		 * 遠距離表示位置
		 */
		public short Long_power {
			get {
				return m_long_power; 
			}
			set {
				m_long_power = value;
			}
		}

		/**
		 * 防御表示位置
		 */
		public short Defense {
			get {
				return m_defense; 
			}
			set {
				m_defense = value;
			}
		}

		/**
		 * 反応速度表示位置
		 */
		public short Response {
			get {
				return m_response; 
			}
			set {
				m_response = value;
			}
		}

		/**
		 * 初期コスト
		 */
		public byte Cost {
			get {
				return m_cost; 
			}
			set {
				m_cost = value;
			}
		}

		/**
		 * 成長タイプ
		 */
		public byte Growth {
			get {
				return m_growth; 
			}
			set {
				m_growth = value;
			}
		}

		/**
		 * 覚醒レベル
		 */
		public byte Wake {
			get {
				return m_wake; 
			}
			set {
				m_wake = value;
			}
		}
		
		/**
		 * アビリティA
		 */
		public short Skill {
			get {
				return m_skill; 
			}
			set {
				m_skill = value;
			}
		}

		/**
		 * アビリティB
		 */
		public short Subskill {
			get {
				return m_subskill; 
			}
			set {
				m_subskill = value;
			}
		}

	
		/** 
		 * バイナリ変換用生成
		 */
		public static object createObject()
		{
			return new AceCharaInfo();
		}

		/**
		 * WEBAPI用生成
		 */
		public static AceCharaInfo createObject(v3_character_base_param_ace r)
		{
			AceCharaInfo ret = new AceCharaInfo();
			// long.Parse throws if appli_item_id is not a plain integer string.
			ret.m_id = long.Parse(r.appli_item_id);
			ret.m_series = r.series;
			ret.m_name = r.name;
			if(ret.m_name != null){
				// Keeps only the text before the first full-width bracket, so "Name［X］" becomes
				// "Name"; a name without the bracket is kept whole.
				ret.m_name = ret.m_name.Split('［')[0];
			}
			ret.m_wake_rank = r.wake_rank; 
			ret.m_short_power = r.short_power; 
			ret.m_middle_power = r.middle_power;	
			ret.m_long_power = r.long_power;	
			ret.m_defense = r.defense; 	
			ret.m_response = r.response; 
			ret.m_cost = r.cost; 		
			ret.m_growth = r.growth;	
			ret.m_wake = r.wake; 			
			ret.m_skill = r.skill; 	
			ret.m_subskill = r.subskill; 
			return ret;
		}

		/** 
		 *	比較
		 */
		public static bool comp(AceCharaInfo info1 , AceCharaInfo info2) 
		{
			// Two null arguments also count as unequal. The name check uses string ==, so it
			// compares content rather than references.
			if(info1 == null || info2 == null) return false;
			
			if(info1.m_id != info2.m_id ) return false;
			
			if(info1.m_series != info2.m_series ) return false;
			
			if(info1.m_name != info2.m_name ) return false;
			
			if(info1.m_wake_rank != info2.m_wake_rank ) return false;
			
			if(info1.m_short_power != info2.m_short_power ) return false;
			
			if(info1.m_middle_power != info2.m_middle_power ) return false;
			
			if(info1.m_long_power != info2.m_long_power ) return false;
			
			if(info1.m_defense != info2.m_defense ) return false;
			
			if(info1.m_response != info2.m_response ) return false;
			
			if(info1.m_cost != info2.m_cost ) return false;
			
			if(info1.m_growth != info2.m_growth ) return false;
			
			if(info1.m_wake != info2.m_wake ) return false;
			
			if(info1.m_skill != info2.m_skill ) return false;
			
			if(info1.m_subskill != info2.m_subskill ) return false;
			
			return true;

		}
		/**バイナリデータに変換時に必要
		 * いろんなメンバ変数のバッファサイズを足す
		 * */
		public int getSize()
		{
			return 0;
		}
		
		/**バイナリデータに変換するメソッド
		 * メンバ変数のバイト配列（byte[]）を返すメソッド
		 * */
		public byte[] getBytes()
		{
			return null;
		}
		
		/**バイナリデータを変数化するメソッド
		 * offsetから先の読み込む対象にする
		 * 渡された引数からそれぞれのメンバ変数に読み込む
		 * */
		public void create(byte[] buffer,int offset)
		{
		}
		
	}
	
	/**
	 * WebAPIで受け取ったデータを保存する
	 */
	public static List<AceCharaInfo> m_aceCharaInfoList = new List<AceCharaInfo>();

	/**
	 * ダミー情報
	 */
	public static AceCharaInfo m_dummy = new AceCharaInfo();

	/**
	 * バイナリデータの全体サイズ
	 */
	public static int m_byteSize = 0;

	// 捜査クラス
	private static BinarySearcher<AceCharaInfo> c_searcher = new BinarySearcher<AceCharaInfo>((AceCharaInfo x, AceCharaInfo y)=>{
				//　検索したい要素
				return x.ID.CompareTo(y.ID);
	});

	// 検索要素のダミー
	private static AceCharaInfo c_searchDummy = new AceCharaInfo();

	/**
	 * 追加
	 */
	public static void createFromDB(IEnumerable<v3_character_base_param_ace> src)
	{
		// Replaces the whole list. The sort by ID is what searchIDInfo's binary search relies on.
		m_aceCharaInfoList.Clear ();
		m_aceCharaInfoList.AddRange (
			from v in src
		    select AceCharaInfo.createObject(v) into cf
		    orderby cf.ID
		    select cf
		);
	}


	/** 
	 * バイナリデータの作成
	 */
	public static AceCharaInfo[] create(string path)
	{
			// Returns the loaded array without storing it in m_aceCharaInfoList.
			return DBAccess.loadDataBase<AceCharaInfo>(path,AceCharaInfo.createObject);
	}

	/** 
	 * Start文から呼ばれるデータベース生成メソッド
	 */
	public static void create()
	{
			// バイナリデータのアクセス
			m_aceCharaInfoList = new List<AceCharaInfo>(DBAccess.loadDataBase<AceCharaInfo>(GameResourcesRoot.DATA_BASE_PATH + "aceChara.bytes",AceCharaInfo.createObject));
	}

	/**
	 * 二分探索
	 */
	public static AceCharaInfo searchIDInfo(long id)
	{
			// Reuses one shared probe object and sets only its ID, since the comparer reads
			// nothing else.
			c_searchDummy.ID = id;
			// BinarySearch gives a non-negative index on a hit and a negative value on a miss; if
			// IDs repeat, any one of the matches may be returned.
			int result = m_aceCharaInfoList.BinarySearch(c_searchDummy,c_searcher);
			// A miss returns the shared m_dummy rather than null. An empty list, for example,
			// returns m_dummy for any id.
			return result >= 0 ? m_aceCharaInfoList[result] : m_dummy;		
	}

	/**
	 * データベースの情報の数を返す
	 */
	public static int InfoNum()
	{
			// The list field is public and can be set to null, in which case the count reported is
			// 0.
			if((m_aceCharaInfoList != null)){
					return m_aceCharaInfoList.Count;
			}

			return 0;
	}		

	/** 
	 * ガベコレ処理とリストクリア
	 */
	public static void clear()
	{
			// ガベコレを明示的に実行してメモリを開放する

			if(m_aceCharaInfoList != null){
					m_aceCharaInfoList.Clear();
					// Collection runs only when the list exists, and the emptied list object is
					// kept.
					System.GC.Collect();	
			}
	}

	//==============================================================================
	//2015/11/09 追加
	// 技合成表マスターデータ用
	public static List<PrilaLio.GameConnectProt.skill_base_param> skillCombinationMaster = new List<PrilaLio.GameConnectProt.skill_base_param>();
	public static void SetSkillCombinationMaster(PrilaLio.GameConnectProt.skill_base_param[] in_data){
		// 受け取ったデータを末尾に追加する
		for(int i = 0; i < in_data.Length; i++){
				// Appends without clearing or checking for duplicates, so calling twice with the
				// same data doubles the list. A null array throws.
				skillCombinationMaster.Add(in_data[i]);
		}
	}

	public static PrilaLio.GameConnectProt.skill_base_param SearchSkillDataByID(int in_id){
		PrilaLio.GameConnectProt.skill_base_param dateMasterTemp = new PrilaLio.GameConnectProt.skill_base_param();
		for(int i = 0; i < skillCombinationMaster.Count; i++){
			// Linear scan in which the earliest added match wins.
			if(in_id == skillCombinationMaster[i].id){
				dateMasterTemp = skillCombinationMaster[i];
				break;
			}
		}
		// When nothing matches, this returns a new default skill_base_param rather than null.
		return dateMasterTemp;
	}


	// パッシブスキルマスターデータ用
	public static List<PrilaLio.GameConnectProt.v3_fulltime_skill_data> passiveSkillMaster = new List<PrilaLio.GameConnectProt.v3_fulltime_skill_data>();
	public static void SetPassiveSkillMaster(PrilaLio.GameConnectProt.v3_fulltime_skill_data[] in_data){
		// 受け取ったデータを末尾に追加する
		for(int i = 0; i < in_data.Length; i++){
			// Appends the same way as the combination master: no clearing and no duplicate check.
			passiveSkillMaster.Add(in_data[i]);
		}
	}
	
	public static PrilaLio.GameConnectProt.v3_fulltime_skill_data SearchPassiveSkillDataByID(int in_id){
		PrilaLio.GameConnectProt.v3_fulltime_skill_data dateMasterTemp = new PrilaLio.GameConnectProt.v3_fulltime_skill_data();
		for(int i = 0; i < passiveSkillMaster.Count; i++){
			// Matches on fulltime_skill_id, and the first match wins.
			if(in_id == passiveSkillMaster[i].fulltime_skill_id){
				dateMasterTemp = passiveSkillMaster[i];
				break;
			}
		}
		// When no entry matches, this returns a new default instance.
		return dateMasterTemp;
	}

	// 自爆スキルマスターデータ用
	public static List<PrilaLio.GameConnectProt.v3_suicide_data> specificAtkMaster = new List<PrilaLio.GameConnectProt.v3_suicide_data>();
	public static void SetSpecificAtkMaster(PrilaLio.GameConnectProt.v3_suicide_data[] in_data){
		// 受け取ったデータを末尾に追加する
		for(int i = 0; i < in_data.Length; i++){
			// Appends without clearing, so repeated calls accumulate entries.
			specificAtkMaster.Add(in_data[i]);
		}
	}
	
	public static PrilaLio.GameConnectProt.v3_suicide_data SearchSpecificAtkDataByID(int in_id){
		PrilaLio.GameConnectProt.v3_suicide_data dateMasterTemp = new PrilaLio.GameConnectProt.v3_suicide_data();
		for(int i = 0; i < specificAtkMaster.Count; i++){
			// Matches on v3_suicide_id, and the first match wins.
			if(in_id == specificAtkMaster[i].v3_suicide_id){
				dateMasterTemp = specificAtkMaster[i];
				break;
			}
		}
		// When no entry matches, this returns a new default v3_suicide_data rather than null.
		return dateMasterTemp;
	}
}
