/*
 * Holds one player's profile as received in a get_player_information_R response; createObject
 * fills it field by field.
 */
using PrilaLio;

public class PlayerInformation
{
	//データ初期化
	public int target_user_id;      //ユーザーID
	public int bases_level;         //基地無しならば0 レベル;
	public int colosseum_level;     //コロセウム無しならば0 レベル;
	public int ms_num;              //保有ユニット;
	public int ws_num;              //保有隊員;
	public short character_num;        //保有キャラクター;
	public int friend_num;          //現在のフレンド数
	/// <summary>
	/// A byte, so the received maximum lies in 0 to 255.
	/// </summary>
	public byte friend_max;          //現在のフレンド最大数
	public int colosseum_win;       //合計勝利数
	public int background_id;       //背景ID
	public int operator_id;         //オペレーターID

	//ユニットアプリケーションNo;
	public long[] unit_appli_item_ids;
	//キャラクターアプリケーションNo;
    public long[] character_appli_item_ids;
    
    //パーツイベント;
    public int[] option_part_appli_item_ids;

	//ユニットのレベル;
	public byte[] unit_levels;
	//キャラクターのレベル;
	public byte[] character_levels;

	//戦艦アプリケーションNo;
	public int ship_appli_item_id;
	//船内隊員_キャラクターアプリケーションNo;
	public int ship_character_appli_item_id;
    //船内パーツ
    public int ship_option_part_appli_item_id;
	//戦艦のレベル;
	public int ship_level;
	//船内隊員のレベル;
	public int ship_character_level;
	//ギルドJG情報
    public int gj_info;
    //ニックネーム;
    public string nick_name;
    /// <summary>
    /// Filled from the response's wakaba_mark field.
    /// </summary>
    public byte wakaba;


	public PlayerInformation()
	{
	}

    /// <summary>
    /// Every field is assigned directly, with no checks or conversion; the array fields refer to
    /// the response's own arrays, so changes through either object are seen by both.
    /// </summary>
    public static PlayerInformation createObject(GameConnectProt.get_player_information_R d) {
        PlayerInformation inf = new PlayerInformation();

        inf.target_user_id = d.target_user_id;
        inf.bases_level = d.bases_level;
        inf.colosseum_level = d.colosseum_level;
        inf.ms_num = d.ms_num;
        inf.ws_num = d.ws_num;
        inf.character_num = d.character_num;
        inf.friend_num = d.friend_num;
        inf.friend_max = d.friend_max;
        inf.colosseum_win = d.colosseum_win;
        inf.background_id = d.background_id;
        inf.operator_id = d.operator_id;
        inf.unit_appli_item_ids = d.unit_appli_item_ids;
        inf.character_appli_item_ids = d.character_appli_item_ids;
        inf.option_part_appli_item_ids = d.option_part_appli_item_ids;
        inf.unit_levels = d.unit_levels;
        inf.character_levels = d.character_levels;
        inf.ship_appli_item_id = d.ship_appli_item_id;
        inf.ship_character_appli_item_id = d.ship_character_appli_item_id;
        inf.ship_option_part_appli_item_id = d.ship_option_part_appli_item_id;
        inf.ship_level = d.ship_level;
        inf.ship_character_level = d.ship_character_level;
        inf.gj_info = d.gj_info;
        inf.nick_name = d.nick_name;
        inf.wakaba = d.wakaba_mark;

        return inf;
    }
}
