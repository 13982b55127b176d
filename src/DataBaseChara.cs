/*
 * Holds the static character table and the lookups over it. The table is filled either from game
 * data rows via createFromDB, which sorts them by ID, or from a binary file via create, which
 * decodes fixed-length records through CharaInfo.create and drops rows of rarity 0 not named ダミー.
 * searchIDInfo binary-searches the list by ID and returns a shared default CharaInfo on a miss, so
 * the list must be in ascending ID order before any lookup. The develop-data methods write up to
 * three slots per character into the same objects that the lookups return.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Text;
using ZenleVo;
using static PrilaLio.GameConnectProt;

/// <summary>
/// キャラクターデータベースの管理
/// </summary>
public class DataBaseChara
{
    // キャラクター
    public static List<CharaInfo> m_charaInfoList = new List<CharaInfo>();

    // ダミーキャラクター
    private static CharaInfo m_dummy = new CharaInfo();

    // キャラクターのバイトサイズ
    public static int m_byteSize = 0;

    //二分探索器
    private static BinarySearcher<CharaInfo> c_searcher = new BinarySearcher<CharaInfo>((x, y) => {
        // Orders CharaInfo by ID alone, so two entries with the same ID compare equal whatever
        // their other fields hold.
        return x.ID.CompareTo(y.ID);
    });

    //検索用
    private static CharaInfo c_searchDummy = new CharaInfo();


    /// <summary>
    /// ダミーデータ取得
    /// </summary>
    /// <returns></returns>
    public static CharaInfo GetDummy()
    {
        // Returns the shared instance itself, not a copy, so any change a caller makes to it is
        // also seen by later lookup misses in searchIDInfo.
        return m_dummy;
    }

    /// <summary>
    /// ダミーデータの作成
    /// </summary>
    public static void CreateDummy()
    {
        // Replaces the shared instance; references already handed out by GetDummy or searchIDInfo
        // keep pointing at the previous object.
        m_dummy = new CharaInfo();
    }


    /// <summary>
    /// DBからのデータ生成
    /// </summary>
    /// <param name="src"></param>
    public static void createFromDB(IEnumerable<character_base_param> src)
    {
        // Clearing and refilling keeps the same list instance, unlike create(), which swaps in a
        // new list.
        m_charaInfoList.Clear();
        // Sorting by ID here is what lets searchIDInfo use a binary search; OrderBy is stable, so
        // records with an equal ID keep their source order.
        m_charaInfoList.AddRange(src.Select(v => CharaInfo.createObject(v)).OrderBy(v => v.ID));
    }

    // 読み込む
    public static CharaInfo[] create(string path)
    {
        // Returns the decoded records without storing them in m_charaInfoList and without the
        // rarity filter.
        return DBAccess.loadDataBase<CharaInfo>(path, CharaInfo.createObject);
    }

    // 読み込む
    public static void create()
    {
        // Assigns a new list object, so code holding the previous list keeps the old data. The
        // list keeps file order, and searchIDInfo relies on that order being ascending by ID.
        m_charaInfoList = new List<CharaInfo>(DBAccess.loadDataBase<CharaInfo>(GameResourcesRoot.DATA_BASE_PATH + "chara.bytes", CharaInfo.createObject));

        // 無効データの削除
        // Rarity == 0 のデータ削除
        m_charaInfoList.RemoveAll(checkLine);
    }

    // 削除判定
    private static bool checkLine( CharaInfo info )
    {
        // Example: Rarity 0 with Name ダミー is kept, Rarity 0 with any other name is removed, and
        // any nonzero Rarity is kept. A default CharaInfo has Rarity 1, so it always survives this
        // filter.
        if( info.Rarity == 0 && info.Name != "ダミー" ) {
            return true;
        }

        return false;
    }

    // 指定したIDの情報を探す
    public static CharaInfo searchIDInfo( long id )
    {
        // The probe object is shared and its ID is overwritten on every call; only the ID matters,
        // because the comparer reads nothing else.
        c_searchDummy.ID = id;
        var searchIndex = m_charaInfoList.BinarySearch(c_searchDummy, c_searcher);
        // A negative index means not found, and the shared dummy is returned instead of null, so
        // callers never get null here but may receive the placeholder. With duplicate IDs, any one
        // of the matching entries may be returned.
        return searchIndex < 0 ? m_dummy : m_charaInfoList[searchIndex];
    }

    //指定したIDの情報をリストから探す
    public static CharaInfo FindUnitInfoValue(List<CharaInfo> InfoList, int id)
    {
        // Linear scan of the given list, which need not be sorted; returns null when no entry
        // matches. The int id is widened to long for the comparison.
        return InfoList.Find(info => info.ID == id);
    }

    public static int InfoNum()
    {
        // Gives 0 rather than throwing when the list is null.
        if(m_charaInfoList != null)
        {
            return m_charaInfoList.Count;
        }

        return 0;
    }

    // 削除
    public static void clear()
    {
        if( m_charaInfoList != null ) {
            m_charaInfoList.Clear();
            // Forces a full garbage collection right after emptying the list, which can stall a
            // frame.
            GC.Collect();
        }
    }

    // ユニット開発データの初期化
    // 引数 index が -1 の場合すべてのキャラをリセット
    public static void developdata_reset( int index = -1 )
    {
        // データベースが存在しなかったら飛ばす
        if ( m_charaInfoList.Count == 0 ) return;

        // -1 の場合すべてのキャラをリセット
        if( index == -1 ) {
            // Clears both the ids and the levels of all three slots, so developdata_set sees every
            // slot as empty again.
            for( int i = 0; i < m_charaInfoList.Count; i++ ){
                m_charaInfoList[ i ].m_developId1 = 0;
                m_charaInfoList[ i ].m_developId2 = 0;
                m_charaInfoList[ i ].m_developId3 = 0;
                m_charaInfoList[ i ].DevlopLv1 = 0;
                m_charaInfoList[ i ].DevlopLv2 = 0;
                m_charaInfoList[ i ].DevlopLv3 = 0;
            }
        }
        // 指定番しかキャラをリセットしない
        else if( index >= 0 && index < m_charaInfoList.Count) {
            // Any index other than -1 that lies outside 0..Count-1, such as -2, falls through and
            // resets nothing.
            m_charaInfoList[ index ].m_developId1 = 0;
            m_charaInfoList[ index ].m_developId2 = 0;
            m_charaInfoList[ index ].m_developId3 = 0;
            m_charaInfoList[ index ].DevlopLv1 = 0;
            m_charaInfoList[ index ].DevlopLv2 = 0;
            m_charaInfoList[ index ].DevlopLv3 = 0;
        }
    }

    // ユニット開発データの設定
    // 引数 data の中身を参照先のキャラユニットデータに設定
    public static void developdata_set( develop_data data )
    {
        // Scans the whole list instead of binary-searching, so every entry with a matching ID is
        // updated. Each call fills only the first slot whose id and level are both 0, and once all
        // three slots are used the data is dropped. Example: slot 1 holds id 5 lv 2 and slot 2
        // holds id 0 lv 0, so the new data goes into slot 2. Calling twice with the same data
        // fills two slots.
        for( int i = 0; i < m_charaInfoList.Count; i++ ) {
            // ユニットIDが一致した場合
            if( data.unit_id == m_charaInfoList[ i ].ID ) {
                // 開発データが空っぽの場合
                if( m_charaInfoList[ i ].DevlopId1 == 0 && m_charaInfoList[ i ].DevlopLv1 == 0 ) {
                    // A slot with id 0 but a nonzero level counts as occupied and is skipped.
                    m_charaInfoList[ i ].DevlopId1 = data.target_id;
                    m_charaInfoList[ i ].DevlopLv1 = data.lv;
                }
                // 開発データが空っぽの場合
                else if( m_charaInfoList[ i ].DevlopId2 == 0 && m_charaInfoList[ i ].DevlopLv2 == 0 ) {
                    m_charaInfoList[ i ].DevlopId2 = data.target_id;
                    m_charaInfoList[ i ].DevlopLv2 = data.lv;
                }
                // 開発データが空っぽの場合
                else if( m_charaInfoList[ i ].DevlopId3 == 0 && m_charaInfoList[ i ].DevlopLv3 == 0 ) {
                    m_charaInfoList[ i ].DevlopId3 = data.target_id;
                    m_charaInfoList[ i ].DevlopLv3 = data.lv;
                }
            }
        }
    }


    /// <summary>
    /// キャラクターの情報
    /// </summary>
    public class CharaInfo : DBAccess.DataBaseStructInterface
    {
        // ID
        private long appli_item_id;

        // 作品
        public byte series;

        // ユニット名
        public string name = "キャラダミー";

        // 廃棄価格
        public int disaposal_price = 100;

        // レアリティ
        public byte rarity = 1;

        // 難易度耐久
        public byte lasting;

        // 能力ショート
        public short short_power;

        // 能力ミドル
        public short middle_power;

        // 能力ロング
        public short long_power;

        // 防御力
        public short defense;

        // 反応力
        public short response;

        // 覚醒レベル
        public byte wake;

        // コスト
        public byte cost;

        // 成長タイプ
        public byte growth_type;

        // 成長率
        public byte growth_rate;

        // 覚醒成長率
        public byte wake_growth;

        // 特殊技能ID
        public short skil;

        // 自動技能ID
        public short sub_skill;

        // 自動技能コスト
        public byte sub_cost;

        // 開発情報
        public byte m_developLv1;
        /// <summary>
        /// Three development slots; a slot counts as free only while both its id and its level are
        /// 0. developdata_set fills them and developdata_reset clears them, and neither the binary
        /// record nor the DB row supplies them.
        /// </summary>
        public int m_developId1;
        public byte m_developLv2;
        public int m_developId2;
        public byte m_developLv3;
        public int m_developId3;

        /// <summary>
        /// ID取得
        /// </summary>
        public long ID { get{ return appli_item_id; } set{ appli_item_id = value; } }

        //アイコン
        public short Icon { get { return (short)(ID % 40000000 / 100); } }

        /// <summary>
        /// シリーズ取得
        /// </summary>
        public byte Series{ get{ return series; } set{ series = value; } }

        /// <summary>
        /// キャラクター名取得
        /// </summary>
        public string Name{ get{ return name; } set{ name = value; } }

        /// <summary>
        /// レアリティ取得
        /// </summary>
        public byte Rarity{ get{ return rarity; } set{ rarity = value; } }

        /// <summary>
        /// 難易度耐久取得
        /// </summary>
        public byte Endurance{ get{ return lasting; } set{ lasting = value; } }

        /// <summary>
        /// 能力ショート取得
        /// </summary>
        public short ShortPower{ get{ return short_power; } set{ short_power = value; } }

        /// <summary>
        /// 能力ミドル取得
        /// </summary>
        public short MiddlePower{ get{ return middle_power; } set{ middle_power = value; } }

        /// <summary>
        /// 能力ロング取得
        /// </summary>
        public short LongPower{ get{ return long_power; } set{ long_power = value; } }

        /// <summary>
        /// 覚醒レベル取得
        /// </summary>
        public byte Arousal{ get{ return wake; } set{ wake = value; } }

        /// <summary>
        /// 反応力取得
        /// </summary>
        public short Abs{ get{ return response; } set{ response = value; } }

        /// <summary>
        /// 防御取得
        /// </summary>
        public short Defense { get { return defense; } set { defense = value; } }

        /// <summary>
        /// コスト取得
        /// </summary>
        public byte Cost{ get{ return cost; } set{ cost = value; } }

        /// <summary>
        /// 廃棄価格取得
        /// </summary>
        public int Disposal{ get{ return disaposal_price; } set{ disaposal_price = value; } }

        /// <summary>
        /// 成長タイプ取得
        /// </summary>
        public byte GrowthType{ get{ return growth_type; } set{ growth_type = value; } }

        /// <summary>
        /// 成長率取得
        /// </summary>
        public byte GrowthRate{ get{ return growth_rate; } set{ growth_rate = value; } }

        /// <summary>
        /// 覚醒成長率取得
        /// </summary>
        public byte GrowthArousal{ get{ return wake_growth; } set{ wake_growth = value; } }

        /// <summary>
        /// アビリティID取得
        /// </summary>
        public short AbilityId{ get{ return skil; } set{ skil = value; } }

        /// <summary>
        /// サブスキル取得
        /// </summary>
        public short SubSkill{ get{ return sub_skill; } set{ sub_skill = value; } }

        /// <summary>
        /// サブコスト取得
        /// </summary>
        public byte SubCost{ get{ return sub_cost; } set{ sub_cost = value; } }

        /// <summary>
        /// 開発レベル
        /// </summary>
        public byte DevlopLv1 { get { return m_developLv1; } set { m_developLv1 = value; } }
        public byte DevlopLv2 { get { return m_developLv2; } set { m_developLv2 = value; } }
        public byte DevlopLv3 { get { return m_developLv3; } set { m_developLv3 = value; } }

        public int DevlopId1 { get { return m_developId1; } set { m_developId1 = value; } }
        public int DevlopId2 { get { return m_developId2; } set { m_developId2 = value; } }
        public int DevlopId3 { get { return m_developId3; } set { m_developId3 = value; } }

        private static int s_indexTemp = 1;

        /// <summary>
        /// キャラ生成処理
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="offset"></param>
        public void create(byte[] buffer, int offset)
        {
            //1ID
            ID = System.BitConverter.ToInt32(buffer, offset);
            // Fields are read back to back in the machine's byte order with no padding: ID 4
            // bytes, Series 1, Name 50, Disposal 4, Rarity 1, Endurance 1, five 2-byte stats, five
            // 1-byte values and AbilityId 2, for 78 bytes in total. The ID is stored as a 32-bit
            // value and widened to long.
            offset += 4;
            //2Series
            Series = buffer[offset];
            offset++;
            //3Name
            Name = (UnicodeEncoding.Unicode.GetString(buffer, offset, 50) + "\0").TrimEnd('\0');
            offset += 50;
            //4Disposal
            Disposal = System.BitConverter.ToInt32(buffer, offset);
            offset += 4;
            //5Rarity
            Rarity = buffer[offset];
            offset++;
            //6Endurance
            Endurance = buffer[offset];
            offset++;
            //7ShortPower
            ShortPower = System.BitConverter.ToInt16(buffer, offset);
            offset += 2;
            //8MiddlePower
            MiddlePower = System.BitConverter.ToInt16(buffer, offset);
            offset += 2;
            //9LongPower
            LongPower = System.BitConverter.ToInt16(buffer, offset);
            offset += 2;
            //10Defense
            Defense = System.BitConverter.ToInt16(buffer, offset);
            offset += 2;
            //11Abs
            Abs = System.BitConverter.ToInt16(buffer, offset);
            offset += 2;
            //12Arousal
            Arousal = buffer[offset];
            offset++;
            //13Cost
            Cost = buffer[offset];
            offset++;
            //14GrowthType
            GrowthType = buffer[offset];
            offset++;
            //15GrowthRate
            GrowthRate = buffer[offset];
            offset++;
            //16GrowthArousal
            GrowthArousal = buffer[offset];
            offset++;
            //17AbilityId
            AbilityId = System.BitConverter.ToInt16(buffer, offset);
            // After this step offset is the start offset plus 78, and that value goes into the
            // shared static m_byteSize; it is 78 for a record that starts at 0, and each call
            // overwrites it. Sub skill, sub cost and the development slots are not part of this
            // layout and keep their defaults.
            offset += 2;
            //全長
            m_byteSize = offset;
        }
        
        /// <summary>
        /// Parameterless factory handed to DBAccess.loadDataBase; the new object carries the field
        /// defaults (name キャラダミー, disposal 100, rarity 1) until create fills it.
        /// </summary>
        public static object createObject()
        {
            return new CharaInfo();
        }

        /// <summary>
        /// p情報から生成
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public static CharaInfo createObject( character_base_param p )
        {
            CharaInfo info = new CharaInfo();

            info.ID = p.appli_item_id;
            info.Series = p.series;
            // Keeps only the text before the first full-width ［, so "ABC［X］" becomes "ABC"; a name
            // without that bracket stays whole, and a null name stays null.
            info.Name = p.name; if (info.Name != null) { info.Name = info.Name.Split('［')[0]; }      //仕方ないね
            info.Disposal = p.disposal_price;
            info.Rarity = p.rarity;
            info.Endurance = p.lasting;
            info.ShortPower = p.short_power;
            info.MiddlePower = p.middle_power;
            info.LongPower = p.long_power;
            info.Defense = p.defense;
            info.Abs = p.response;
            info.Arousal = p.wake;
            info.Cost = p.cost;
            info.GrowthType = p.growth_type;
            info.GrowthRate = p.growth_rate;
            info.GrowthArousal = p.wake_growth;
            info.AbilityId = p.skill;
            // Sub skill and sub cost are set through their fields here, and this is the only shown
            // path that fills them; the development slots are left at 0.
            info.sub_skill = p.subskill;
            info.sub_cost = p.sub_cost;

            return info;
        }

        /// <summary>
        /// キャラデータ比較用関数
        /// </summary>
        /// <param name="info1"></param>
        /// <param name="info2"></param>
        /// <returns></returns>
        public static bool comp(CharaInfo info1, CharaInfo info2)
        {
            //例外処理
            if (info1 == null || info2 == null) { return false; }

            //比較
            if (info1.ID != info2.ID) { return false; }
            // Name and the development slots are not compared, so two records that differ only
            // there count as equal; a null on either side, even on both, yields false.
            if (info1.Series != info2.Series) { return false; }
            if (info1.Rarity != info2.Rarity) { return false; }
            if (info1.Endurance != info2.Endurance) { return false; }
            if (info1.Arousal != info2.Arousal) { return false; }
            if (info1.ShortPower != info2.ShortPower) { return false; }
            if (info1.MiddlePower != info2.MiddlePower) { return false; }
            if (info1.LongPower != info2.LongPower) { return false; }
            if (info1.Abs != info2.Abs) { return false; }
            if (info1.Defense != info2.Defense) { return false; }
            if (info1.Cost != info2.Cost) { return false; }
            if (info1.Disposal != info2.Disposal) { return false; }
            if (info1.GrowthType != info2.GrowthType) { return false; }
            if (info1.GrowthRate != info2.GrowthRate) { return false; }
            if (info1.GrowthArousal != info2.GrowthArousal) { return false; }
            if (info1.AbilityId != info2.AbilityId) { return false; }
            if (info1.SubSkill != info2.SubSkill) { return false; }
            if (info1.SubCost != info2.SubCost) { return false; }

            //終了
            return true;
        }

        public int getSize()
        {
            return 0;
        }

        public byte[] getBytes()
        {
            return null;
        }
    }
}
