/*
 * Declares the message types that GameConnectProt exchanges, each nested inside it and derived
 * from GameConnect.GssProtocolBase. Every constructor hands one GAMECONNECT_CMDID value to the
 * base constructor, which ties the type to a command identifier. The classes are plain public
 * fields plus make_ helpers that allocate arrays before they are filled. Some constructors
 * pre-size arrays to 6 unit slots and 15 character slots, and container types such as
 * gcm_colosseum_data, raid_boss_sortie_data, build_event_stage_data and v3_player_save_data_ace
 * hold arrays of other types declared here. The v3 group near the end mostly uses string
 * identifiers where the older types use numbers.
 */
using UnityEngine;


namespace PrilaLio
{
	// 受取側　受信データ変換クラス
	public partial class GameConnectProt : MonoBehaviour
	{
		//=============================
		// unit_save_data
		//=============================
		public partial class unit_save_data : GameConnect.GssProtocolBase
		{
			/// <summary>
			/// Declares no fields of its own; the constructor only forwards the command identifier,
			/// the same pattern every class below follows.
			/// </summary>
			public unit_save_data() : base( GAMECONNECT_CMDID.GAMECONNECT_UNIT_SAVE_DATA_STRUCT ) {}
		}
		//=============================
		// battle_ship_save_data
		//=============================
		public class battle_ship_save_data : GameConnect.GssProtocolBase
		{
			/// <summary>
			/// user_item_id is a string naming the player's owned entry, while battle_ship_id is an
			/// int, so the two identifiers cannot be compared or swapped without conversion.
			/// </summary>
			public string	user_item_id;     // ユーザー管理ユニットID
			public int	battle_ship_id;   // 戦艦ID
			/// <summary>
			/// battle_ship_level is a short but level_cap is a byte, so a cap can be at most 255
			/// even though the level field itself can hold up to 32767.
			/// </summary>
			public short	battle_ship_level; // Lv
			public byte	battle_ship_lasting; // 継続年数
			public int    battle_ship_exp;    // 経験値
			public byte     level_cap;        // 最大Lv・・・戦艦専用
			public byte	new_flag;   // New時1.他0
			/// <summary>
			/// develop_flag and lock_flag are raw bytes with no named values in this file; a
			/// freshly constructed instance leaves them, like every numeric field, at 0.
			/// </summary>
			public byte    develop_flag; 	 // 改造可否
			public byte    lock_flag; 		 // ロックフラッグ
			/// <summary>
			/// A short, so a new instance starts with status 0 until a value is assigned.
			/// </summary>
			public short status; // 状態・・・負傷で利用。
			public battle_ship_save_data() : base( GAMECONNECT_CMDID.GAMECONNECT_BATTLE_SHIP_SAVE_DATA_STRUCT ) {}
		}
		//=============================
		// character_save_data
		//=============================
		public class character_save_data : GameConnect.GssProtocolBase
		{
			/// <summary>
			/// Same layout as battle_ship_save_data except that there is no develop_flag; level
			/// stays a short, experience an int and level_cap a byte.
			/// </summary>
			public string	user_item_id;     // ユーザー管理ユニットID
			public int	character_id;     // キャラクターID
			public short	character_level;  // Lv
			public byte	character_lasting; // 継続年数
			public int    character_exp;    // 経験値
			public byte     level_cap;        // 最大Lv・・・キャラクター専用
			public byte	 new_flag;   // New時1.他0
			public byte    lock_flag; 		 // ロックフラッグ
			public short status; // 状態・・・負傷で利用。
			public character_save_data() : base( GAMECONNECT_CMDID.GAMECONNECT_CHARACTER_SAVE_DATA_STRUCT ) {}
		}
		//=============================
		// option_part_save_data
		//=============================
		public class option_part_save_data : GameConnect.GssProtocolBase
		{
			/// <summary>
			/// Option parts carry no level, experience or cap fields, only the lasting byte, the
			/// new flag and the status short.
			/// </summary>
			public string	user_item_id;       // ユーザー管理ユニットID
			public int	option_part_id;        // オプションパーツID
			public byte	option_part_lasting; // 継続年数
			public byte	new_flag;   // New時1.他0
			public short status; // 状態・・・負傷で利用。
			public option_part_save_data() : base( GAMECONNECT_CMDID.GAMECONNECT_OPTION_PART_SAVE_DATA_STRUCT ) {}
		}
		//=============================
		// item_save_data
		//=============================
		public class item_save_data : GameConnect.GssProtocolBase
		{
			/// <summary>
			/// num is declared before item_id; both are ints and both default to 0 on a new
			/// instance.
			/// </summary>
			public int	num;  // アイテム数
			public int    item_id;     // アイテムID
			public byte new_flag;  // New時1.他0
			public item_save_data() : base( GAMECONNECT_CMDID.GAMECONNECT_ITEM_SAVE_DATA_STRUCT ) {}
		}
		//=============================
		// force_save_data
		//=============================
		public class force_save_data : GameConnect.GssProtocolBase
		{
			// ユニット上限数　初期化
			public string[] unit_user_item_ids;
			/// <summary>
			/// The three id arrays are filled slot by slot; a slot that is never assigned stays
			/// null.
			/// </summary>
			public string[] character_user_item_ids;
			public string[] option_part_user_item_ids;
			/// <summary>
			/// Allocates 6 unit slots, 15 character slots and 6 option part slots, so indexes 0 to
			/// 5, 0 to 14 and 0 to 5 are usable straight after construction.
			/// </summary>
			public force_save_data() : base( GAMECONNECT_CMDID.GAMECONNECT_FORCE_SAVE_DATA_STRUCT )
			{	// ユニット上限での初期化
				make_unit_user_item_ids( 6 );
				make_character_user_item_ids( 15 );
				make_option_part_user_item_ids( 6 );
			}
			// 配列を上限確保
			public void make_unit_user_item_ids( int count )
			{
				// Each make_ helper replaces the whole array: earlier entries are lost, a count of
				// 0 gives an empty array, and a negative count throws OverflowException.
				unit_user_item_ids = new string[ count ];
			}
			public void make_character_user_item_ids( int count )
			{
				character_user_item_ids = new string[ count ];
			}
			public void make_option_part_user_item_ids( int count )
			{
				option_part_user_item_ids = new string[ count ];
			}


			
			/// <summary>
			/// Ship and leader identifiers are single strings, kept separate from the per-slot
			/// arrays above.
			/// </summary>
			public string   ship_user_item_id;     // ユーザー管理ユニットID
			public string   ship_character_user_item_id;     // ユーザー管理ユニットID
			public string   ship_option_part_user_item_id;     // ユーザー管理ユニットID
			public string leader_id;  // リーダーＩＤ
			public string leader_character_id;  // リーダーＩＤ
			public string leader_option_part;  // リーダーＩＤ
			/// <summary>
			/// force_index is a byte, so it ranges from 0 to 255, while force_id is a free-form
			/// string.
			/// </summary>
			public byte 	   force_index;  // 部隊インデックス
			public string 	  force_id;  // 部隊ＩＤ

		}
		//=============================
		// stage_save_data
		//=============================
		public class stage_save_data : GameConnect.GssProtocolBase
		{
			/// <summary>
			/// stage_free_flag is a raw byte; no named values for it are given here.
			/// </summary>
			public string	stage_id;     // 戦局ステージＩＤ
			public byte    stage_free_flag; 	 // フリーフラッグ
			public stage_save_data() : base( GAMECONNECT_CMDID.GAMECONNECT_STAGE_SAVE_DATA_STRUCT ) {}
		}
		//=============================
		//	player_info_data
		//=============================
		public class player_info_data : GameConnect.GssProtocolBase
		{ //	プレイヤー情報
			/// <summary>
			/// player_id is an int, whereas bases_level is a short; the level can therefore go no
			/// higher than 32767.
			/// </summary>
			public int 		player_id;			// プレイヤーＩＤ
			public string 	player_name;		// プレイヤー名
			public short 	bases_level;		// プレイヤーレベル
			public int		bases_exp;			// プレイヤー経験値
			public int		bases_next_exp;		// プレイヤーレベルアップに必要な経験値
			/// <summary>
			/// action_en is a short, which caps the stored energy at 32767.
			/// </summary>
			public short	action_en;			// 行動力ＥＮ
			public int		capital;			// 軍資金
			public int		money;				// マネー
			/// <summary>
			/// All ticket counters in this class are shorts, each between -32768 and 32767.
			/// </summary>
			public short	colosseum_ticket;			// コロシアムチケット数
			public short	free_ticket;		// 無料チケット
			public short	gold_ticket;		// ゴールドチケット
			public short	design_num;			// デザイン枚数
			public int		guild_id;			// ギルドＩＤ
			public int		colosseum_level;			// コロシアムランク
			public int		colosseum_exp;			// コロシアム経験値
			public int		colosseum_win;			// コロシアム連勝数
			/// <summary>
			/// gj_point is a byte, so it can only hold 0 to 255.
			/// </summary>
			public byte		gj_point;			// ジャイアントジャパンポイント
			/// <summary>
			/// Stored as a string rather than a time type, so turning it into a time is left to the
			/// code that reads this field.
			/// </summary>
			public string 	en_end_time;	// 次回ＥＮ回復最終時間
			public short 	free_fm_ticket;		// 無料フルムーンチケット
			public short 	paid_fm_ticket;		// フルムーンチケット
			public short 	background_id;		// 戦局背景　プレイヤー選択ID
			public int 		operator_id;		// オペレータID
			public string 	operator_item_id;	// オペレータ管理ID
			public short 	platinum_ticket; 	// プラチナチケット数
			public short	g_point;			// ジーポイント
			/// <summary>
			/// A byte, limiting the stored count to 255.
			/// </summary>
			public byte g_challenge_storage;// G試練のチケット記憶数
			public player_info_data() : base( GAMECONNECT_CMDID.GAMECONNECT_PLAYER_INFO_DATA_STRUCT ) {}
		}
		//=============================
		//	present_data		プレゼント形式データ記述
		//=============================
		public class present_data : GameConnect.GssProtocolBase
		{	// プレゼント情報取得
			public string	id;				// プレゼントＩＤ
			public byte		type;			// 種別
			/// <summary>
			/// card_id is a long here, whereas v3_present_data declares card_id as a string, so
			/// code that handles both cannot share the field type.
			/// </summary>
			public long		card_id;			// アイテムＩＤ
			public short 	lv;				// アイテムレベル
			public int 		exp;			// 経験値
			public int 		value;			// 個数
			public string 	time;			// 送信時間
			public string 	text;			// 文言
			public byte 	level_cap;	// 最大レベル
			public present_data() : base( GAMECONNECT_CMDID.GAMECONNECT_PRESENT_DATA_STRUCT ) {}
		}
		//=============================
		public class matchup_user_info : GameConnect.GssProtocolBase
		{	// マッチアップ用　ユーザー情報
			/// <summary>
			/// level is an int in this type, while player_info_data keeps the level as a short.
			/// </summary>
			public int	level;			// プレイヤーレベル
			public int	user_id;		// プレイヤーＩＤ
			public string name;			// 名前
			public int 	attack;			// 出撃力
			public byte	unit_num;		// ユニット数
			public int leader_id;		// リーダー
			/// <summary>
			/// wakaba_mark is a raw byte with no named values in this file.
			/// </summary>
			public byte wakaba_mark;	// 若葉マーク
			public matchup_user_info() : base( GAMECONNECT_CMDID.GAMECONNECT_MATCHUP_USER_INFO_STRUCT ) {}
		}
		//=============================
		//unit_base_param
		//=============================
		public class unit_base_param : GameConnect.GssProtocolBase
		{ //　グループ強化共通マスタ情報
			/// <summary>
			/// Master data for a unit; ability slots are five separate fields rather than an array,
			/// so adding a slot means adding a field.
			/// </summary>
			public int		appli_item_id;		// アプリ限定商品ＩＤ
			public byte		series;				// 陣営
			public string 	name;				// 名前
			public int		disposal_price;		// 売却価格
			public byte		rarity;				// レアリティ
			public byte		lasting;			// 継続年数
			public string 	weapon_name;		// 武器名
			public short	weapon_range;		// 射程
			public short	weapon_category;	// 弾種ID
			/// <summary>
			/// weapon_effect is an int here but a short in ship_base_param, so the two masters are
			/// not interchangeable field for field.
			/// </summary>
			public int		weapon_effect;		// エフェクト
			public short	weapon_hit;			// 命中
			public byte		wake;				// 開放レベル
			public int		hp;					// ＨＰ
			public short	weapon_power;		// 攻撃
			public short	defense;			// 防御
			public short	response;			// 回避
			public byte		speed;				// 移動距離
			public short	cost;				// ユニットコスト
			public byte		rightness;			// 正統度
			/// <summary>
			/// Five fixed ability fields; an unused slot keeps its default of 0.
			/// </summary>
			public int		ability1;			// アビリティ　ＩＤ1
			public int		ability2;			// アビリティ　ＩＤ2
			public int		ability3;			// アビリティ　ＩＤ3
			public int		ability4;			// アビリティ　ＩＤ4
			public int		ability5;			// アビリティ　ＩＤ5
			public byte		size;				// ユニットサイズ
			public int		reference_id;		// 編成アイコンＩＤ	[graphic_text_icon]
			public int		suicide_id;			// 特攻グラフィックＩＤ	[graphic_suicide]
			public short	crash_effect;		// 撃沈時エフェクト	[effect_import_param]
			/// <summary>
			/// Like the other master types, all values arrive through the public fields; the
			/// constructor sets nothing but the command identifier.
			/// </summary>
			public unit_base_param() : base( GAMECONNECT_CMDID.GAMECONNECT_UNIT_BASE_PARAM_STRUCT ) {}
		}
		//=============================
		//ship_base_param
		//=============================
		public class ship_base_param : GameConnect.GssProtocolBase
		{ //　艦隊マスタ情報
			/// <summary>
			/// Ship master data repeats most of unit_base_param, adding deployment, crew and leader
			/// seat counts and the three develop pairs.
			/// </summary>
			public int		appli_item_id;		// アプリ限定商品ＩＤ
			public byte		series;				// 陣営
			public string 	name;				// 名前
			public int		disposal_price;		// 売却価格
			public byte		rarity;				// レアリティ
			public byte		lasting;			// 継続年数
			public string 	weapon_name;		// 武器名
			public short	weapon_range;		// 射程
			public short	weapon_category;	// 弾種ID
			public short	weapon_effect;		// エフェクト
			public short	weapon_hit;			// 命中
			public byte		wake;				// 開放レベル
			public int		hp;					// ＨＰ
			public short	weapon_power;		// 攻撃
			public short	defense;			// 防御
			public short	response;			// 回避
			public byte		speed;				// 移動距離
			public short	cost;				// ユニットコスト
			public byte		deployment;			// 編成数
			public byte		rightness;			// 正統度
			public int		ability1;			// アビリティ　ＩＤ1
			public int		ability2;			// アビリティ　ＩＤ2
			public int		ability3;			// アビリティ　ＩＤ3
			/// <summary>
			/// Each develop level byte pairs with the develop id that follows it, giving three
			/// fixed level and id pairs.
			/// </summary>
			public byte		develop_lv1;			// 改造所用レベル　１
			public int		develop_id1;			// 改造後　ＩＤ　１
			public byte		develop_lv2;			// 改造所用レベル　２
			public int		develop_id2;			// 改造後　ＩＤ　２
			public byte		develop_lv3;			// 改造所用レベル　３
			public int		develop_id3;			// 改造後　ＩＤ　３
			public byte		size;				// ユニットサイズ
			public int		reference_id;		// 編成アイコンＩＤ	[graphic_text_icon]
			public int		suicide_id;			// 特攻グラフィックＩＤ	[graphic_suicide]
			public short	crash_effect;		// 撃沈時エフェクト	[effect_import_param]
			/// <summary>
			/// subcrew_num, leader_num and leader_sub_seat are bytes, each 0 to 255.
			/// </summary>
			public byte		subcrew_num;			// クルー数
			public byte		leader_num;			// リーダー数
			public byte		leader_sub_seat;			// リーダー副官席数
			public ship_base_param() : base( GAMECONNECT_CMDID.GAMECONNECT_SHIP_BASE_PARAM_STRUCT ) {}
		}
		//=============================
		//character_base_param
		//=============================
		public class character_base_param : GameConnect.GssProtocolBase
		{ //　オフィサーマスタ情報
			/// <summary>
			/// Character master data keeps three separate attack values by distance instead of one
			/// weapon_power.
			/// </summary>
			public int		appli_item_id;		// アプリ限定商品ＩＤ
			public byte		series;				// 陣営
			public string 	name;				// 名前
			public int		disposal_price;		// 売却価格
			public byte		rarity;				// レアリティ
			public byte		lasting;			// 継続年数
			public short	short_power;		// 近距離攻撃
			public short	middle_power;		// 中距離攻撃
			public short	long_power;			// 遠距離攻撃
			public short	defense;			// 防御
			public short	response;			// 回避
			public byte		wake;				// 開放レベル
			/// <summary>
			/// cost is a byte here, whereas unit_base_param and ship_base_param store cost as a
			/// short.
			/// </summary>
			public byte		cost;				// ユニットコスト
			public byte		growth_type;			// 成長タイプ
			public byte		growth_rate;			// 成長補正率	[gss_skill_point]
			public byte		wake_growth;			// 開放成長率
			/// <summary>
			/// skill and subskill are shorts, the same width as skill_base_param.id.
			/// </summary>
			public short	skill;				// スキルＩＤ
			public short	subskill;			// サブスキルＩＤ
			public byte		sub_cost;			// SC
			public character_base_param() : base( GAMECONNECT_CMDID.GAMECONNECT_CHARACTER_BASE_PARAM_STRUCT ) {}
		}
		//=============================
		//stage_info_base_param
		//=============================
		public class stage_info_base_param : GameConnect.GssProtocolBase
		{ //　戦局情報共通マスタ情報
			/// <summary>
			/// Stage master data in which several reward lists come as a count field plus one or
			/// two arrays.
			/// </summary>
			public string 	id;							// ＩＤ
			public string 	name;		// 戦局名
			public string 	free_stage_id1;		// フリーステージＩＤ１
			public string 	free_stage_id2;		// フリーステージＩＤ２
			public short	en;							// ＥＮ
			public byte		location;					// 場所コード
			public int		exp;						// 獲得経験値
			public int		capital;					// 獲得資金
			public byte		type;						// 種類
			public short	level;						// 出現レベル
			/// <summary>
			/// remuneration_num is a byte, so up to 255 reward entries can be announced; nothing in
			/// this class ties it to remuneration_array's length.
			/// </summary>
			public byte		remuneration_num;		// 報酬アイテム数
			public int[] 	remuneration_array;	// 報酬アイテム
			public byte		container_num;		// 出現コンテナ数
			/// <summary>
			/// Paired with container_num; the length of this array is fixed only by the count
			/// passed to make_container_num_array.
			/// </summary>
			public int[] 	container_num_array;// 出現コンテナ数
			/// <summary>
			/// boss_level is a string, not a number.
			/// </summary>
			public string	boss_level;		// ボスレベル
			public string	end_time;		// 終了期間
			public string 	raid_boss_id;			// レイドボスID
			/// <summary>
			/// The first clear reward list uses two parallel arrays, ids as int and quantities as
			/// short, so index i in one matches index i in the other only if both were filled that
			/// way.
			/// </summary>
			public byte			first_clear_reward_num;		// 初回クリア報酬アイテム数
			public int[] 	first_clear_reward_array;	// 初回クリア報酬アイテム
			public short[] 	first_clear_reward_item_num_array;	// 初回クリア報酬アイテムの個数
			/// <summary>
			/// A raw byte flag; no named values are given for it here.
			/// </summary>
			public byte		first_clear_reward_flag;			// すでにクリート付き
			public byte		three_way_type;				// 3way排他パラメで使う
			public short	max_attack_power;			// シールド隊隊長限定
			public short	normal_attack_power;			// シールド隊隊長限定
			public short	max_dexterity;			// シールド隊隊長限定
			public short	normal_dexterity;			// シールド隊隊長限定
			public short	related_event_id;			// 関連イベントID
			public byte 	hard_mode_config_id;		// ハードモード設定ID
			/// <summary>
			/// The no-continue reward list repeats the count plus parallel id and quantity arrays
			/// pattern of the first clear reward list.
			/// </summary>
			public byte 	no_continue_reward_num;		// 無条件コンテニュー報酬アイテム数
			public int[] 	no_continue_reward_array;	// 無条件コンテニュー報酬アイテム
			public short[] 	no_continue_reward_item_num_array;// 無条件コンテニュー報酬アイテムの個数
			/// <summary>
			/// Acquisition count and maximum are shorts, each up to 32767.
			/// </summary>
			public short	no_continue_reward_acquisition_num;	// 無条件コンテニュー報酬獲得回数
			public short	no_continue_reward_acquisition_max;	// 無条件コンテニュー報酬獲得最大
			public short	continue_limit_num;	// コンテニュー制限回数

			/// <summary>
			/// The constructor allocates no arrays, so all six stay null until the matching make_
			/// helper is called with a count.
			/// </summary>
			public stage_info_base_param() : base( GAMECONNECT_CMDID.GAMECONNECT_STAGE_INFO_BASE_PARAM_STRUCT )
			{
			}
			// 配列を上限確保
			public void make_remuneration_array( int count ) { remuneration_array = new int[ count ]; }
			/// <summary>
			/// Each helper replaces its array with a new zeroed one of the given length; 0 gives an
			/// empty array and a negative count throws OverflowException.
			/// </summary>
			public void make_container_num_array( int count ) { container_num_array = new int[ count ]; }
			public void make_first_clear_reward_array( int count ) { first_clear_reward_array = new int[ count ]; }
			public void make_first_clear_reward_item_num_array( int count ) { first_clear_reward_item_num_array = new short[ count ]; }
			public void make_no_continue_reward_array( int count ) { no_continue_reward_array = new int[ count ]; }
			public void make_no_continue_reward_item_num_array( int count ) { no_continue_reward_item_num_array = new short[ count ]; }
			
			/// <summary>
			/// MemberwiseClone makes a shallow copy: scalars and strings are copied, but all six
			/// arrays are shared with the original, so writing to an element through the clone
			/// changes the original too.
			/// </summary>
			public stage_info_base_param Clone(){ return ( stage_info_base_param ) this.MemberwiseClone(); }
		}
		//=============================
		//option_part_base_param
		//=============================
		public class option_part_base_param : GameConnect.GssProtocolBase
		{ //　オプションパーツマスタ
			/// <summary>
			/// Option part master data; parameter_csv and ver_list are plain strings.
			/// </summary>
			public int		appli_item_id;		// アプリ限定商品ＩＤ
			public string 	name;				// 名称
			public string 	description;		// 説明
			public byte		trade_flag;			// 売却可能フラグ
			public int		disposal_price;		// 売却価格
			public byte		destruction;		// 破壊可能
			public int		exp;				// 経験値
			public byte		limitbreak;			// 限界突破時付与最大値
			public short	ship_add_cost;		// 艦隊コスト
			/// <summary>
			/// Kept as one string; splitting it into separate values is not done in this class.
			/// </summary>
			public string 	parameter_csv;		// 各効果
			public string	ver_list;	// 適用バージョン
			public option_part_base_param() : base( GAMECONNECT_CMDID.GAMECONNECT_OPTION_PART_BASE_PARAM_STRUCT ) {}
		}
		//=============================
		//item_base_param
		//=============================
		public class item_base_param : GameConnect.GssProtocolBase
		{ //　アイテムマスタ
			/// <summary>
			/// Item master data with the same appli_item_id, trade_flag, disposal_price and
			/// ver_list fields as option_part_base_param but no effects or experience.
			/// </summary>
			public int		appli_item_id;		// アプリ限定商品ＩＤ
			public string 	name;				// アイテム名
			public string 	description;		// アイテム説明
			public byte	trade_flag;			// 売却可能フラグ
			public int	disposal_price;		// 売却価格
			public string	ver_list;	// 適用バージョン
			public item_base_param() : base( GAMECONNECT_CMDID.GAMECONNECT_ITEM_BASE_PARAM_STRUCT ) {}
		}
		//=============================
		//　design_base_param	デザインマスタ
		//=============================
		public class design_base_param : GameConnect.GssProtocolBase
		{ //　デザインマスタ
			/// <summary>
			/// Two source units, each with an id and a level, pair into one design_unit_id.
			/// </summary>
			public int		id;					// 	id
			public int		unit_id_1;			// 	unit_id_1
			public int		unit_id_2;			// 	unit_id_2
			
			public int		design_unit_id;		// 	design_unit_id
			/// <summary>
			/// Unit levels here are bytes, 0 to 255.
			/// </summary>
			public byte		unit_lv_1;			// 	unit_lv_1
			public byte		unit_lv_2;			// 	unit_lv_2
			public byte		design_num;			// 	design_num
			/// <summary>
			/// end_time and start_time are strings, so any comparison of the dates happens in code
			/// that reads them.
			/// </summary>
			public string	end_time;		// 表示最終日
			public string 	start_time;		// 有効開始日
			public short	event_id;			// 関連イベントID
			public byte 	stage_no;			// 関連イベント用設定ステ
			public string 	point;	// 関連イベント用設定ポイント

			public design_base_param() : base( GAMECONNECT_CMDID.GAMECONNECT_DESIGN_BASE_PARAM_STRUCT ) {}
		}
		//=============================
		//raid_boss_data
		//=============================
		public class raid_boss_data : GameConnect.GssProtocolBase
		{ //　レイドボス
			/// <summary>
			/// Carries only an int id.
			/// </summary>
			public int 	id;
			public raid_boss_data() : base( GAMECONNECT_CMDID.GAMECONNECT_RAID_BOSS_DATA_STRUCT ) {}
		}
		//=============================
		//	friend_info
		//=============================
		public class friend_info : GameConnect.GssProtocolBase
		{ //　友達情報
			/// <summary>
			/// friend_num and friend_max are bytes, so both are at most 255.
			/// </summary>
			public int	user_id;		// プレイヤーＩＤ
			public string name;		// プレイヤー名
			public short level;		// プレイヤーレベル
			public int class_level;		// クラスレベル
			public byte friend_num;		// フレンド数
			public byte friend_max;		// フレンド最大数
			public int leader_id;		// リーダー戦艦ＩＤ
			/// <summary>
			/// login_time is a string, like the other time fields in this file.
			/// </summary>
			public string login_time;		// ログイン時間
			public byte has_board_update;		// 掲示板面会有無状態
			public string board_url;		// お知らせのURLMが変更された
			public byte gj_info;		// ＧＪ情報
			public byte wakaba_mark;		// 若葉マーク情報
			public friend_info() : base( GAMECONNECT_CMDID.GAMECONNECT_FRIEND_INFO_STRUCT ) {}
		}
		//=============================
		//matchup_force_info
		//=============================
		public class matchup_force_info : GameConnect.GssProtocolBase
		{ //　マッチアップ時　部隊情報
			/// <summary>
			/// Ship values are single fields, while the unit and character values are arrays sized
			/// by the constructor.
			/// </summary>
			public int ship_id;
			public int ship_level;
			public int ship_character_id_array;
			public int ship_character_exp_array;
			public int	ship_option_part_id;
			
			/// <summary>
			/// Unit ids are longs here, while ship_id is an int.
			/// </summary>
			public long[] unit_id_array;
			public short[] unit_level_array;
			public int[] unit_option_part_id_array;
			
			public long[] character_id_array;
			/// <summary>
			/// Character experience is a short in the array but ship_character_exp_array is an int.
			/// </summary>
			public short[] character_exp_array;

			public byte		rightness;			// 正統度		v3艦隊では、艦隊正統規絵で使う

			/// <summary>
			/// Allocates 6 entries for each unit array and 15 for each character array, all zeroed,
			/// so indexes 0 to 5 and 0 to 14 can be written at once.
			/// </summary>
			public matchup_force_info() : base( GAMECONNECT_CMDID.GAMECONNECT_MATCHUP_FORCE_INFO_STRUCT )
			{	// ユニット上限での初期化
				make_unit_id_array( 6 );
				make_unit_level_array( 6 );
				make_unit_option_part_id_array( 6 );
				make_character_id_array( 15 );
				make_character_exp_array( 15 );
			}
			// 配列を上限確保
			public void make_unit_id_array( int count )
			{
				// Replaces the array; earlier contents are lost and a negative count throws
				// OverflowException.
				unit_id_array = new long[ count ];
			}
			public void make_unit_level_array( int count )
			{
				unit_level_array = new short[ count ];
			}
			public void make_unit_option_part_id_array( int count )
			{
				unit_option_part_id_array = new int[ count ];
			}
			public void make_character_id_array( int count )
			{
				character_id_array = new long[ count ];
			}
			public void make_character_exp_array( int count )
			{
				character_exp_array = new short[ count ];
			}
		}
		//=============================
		//battle_base_param
		//=============================
		public class battle_base_param : GameConnect.GssProtocolBase
		{
			/// <summary>
			/// One placed object in a battle; pos_id and camp are strings.
			/// </summary>
			public string	pos_id;   	// 配置オブジェクトＩＤ
			public string	camp;					// 攻撃対象陣営
			public byte	reinforcement;		// 増援フラグ
			/// <summary>
			/// arg1 and arg2 are both shorts whose meaning changes with the pattern, so they cannot
			/// be read without knowing it.
			/// </summary>
			public short	arg1;				// パターンによって意味が異なる引数
			public short	arg2;					// パターンによって意味が異なる引数
			/// <summary>
			/// pos_x and pos_y are bytes, so positions run from 0 to 255 on each axis.
			/// </summary>
			public byte	pos_x;	// 配置Ｘ
			public byte	pos_y;		// 配置Ｙ
			public byte	way;			// 方角
			public byte	aggress;		// 攻撃性
			/// <summary>
			/// unit_id and character_id are longs, while option_part_id is an int.
			/// </summary>
			public long	unit_id;		// ユニットＩＤ
			public short	unit_level;		// ユニットＬＶ
			public int	option_part_id;			// オプションパーツＩＤ
			public long	character_id;			// キャラクターＩＤ
			public short	character_level;			// キャラクターＬＶ
			/// <summary>
			/// enemy_wait_time is an int; the unit of the wait is not stated here.
			/// </summary>
			public int	enemy_wait_time;			// 敵待機時間
			public byte	enemy_follow_target;			// 敵追従対象
			public string	friendly_appli_pos_id;	// 配置オブジェクトＩＤ
			public byte	container_appearance_rate;	// コンテナ出現率
			public byte	raid_boss_flag;               // レイドボス判定フラグ
			public battle_base_param() : base( GAMECONNECT_CMDID.GAMECONNECT_BATTLE_BASE_PARAM_STRUCT ) {}
		}
		//=============================
		//colosseum_force_data
		//=============================
		public class colosseum_force_data : GameConnect.GssProtocolBase
		{ //　コロシアム部隊情報
			/// <summary>
			/// Levels are bytes here, 0 to 255, where matchup_force_info keeps unit levels as
			/// shorts.
			/// </summary>
			public long[] 	unit_ids;
			public byte[] 	unit_level;
			public long[]	character_ids;
			public byte[] 	character_level;

			public int[] 	option_part_ids;
			/// <summary>
			/// ship_id and ship_character_id are longs and ship_option_part_id an int.
			/// </summary>
			public long		ship_id;
			public byte		ship_level;
			public long		ship_character_id;
			public byte		ship_character_level;
			public int 		ship_option_part_id;
			public int 		attack;
			public byte 	unit_num;	// ユニット数
			public long 	leader_id;

			/// <summary>
			/// Allocates 6 slots for unit ids, unit levels and option parts and 15 for character
			/// ids and levels, all zeroed.
			/// </summary>
			public colosseum_force_data() : base( GAMECONNECT_CMDID.GAMECONNECT_COLOSSEUM_FORCE_DATA_STRUCT )
			{
				make_unit_ids(6);
				make_unit_level(6);
				make_character_ids(15);
				make_character_level(15);
				make_option_part_ids(6);
			}
			public void make_unit_ids( int count )
			{
				// Replaces the array; a count of 0 gives an empty array and a negative count
				// throws OverflowException.
				unit_ids = new long[ count ];
			}
			public void make_unit_level( int count )
			{
				unit_level = new byte[ count ];
			}
			public void make_character_ids( int count )
			{
				character_ids = new long[ count ];
			}
			public void make_character_level( int count )
			{
				character_level = new byte[ count ];
			}
			public void make_option_part_ids( int count )
			{
				option_part_ids = new int[ count ];
			}
		}
		//=============================
		//super_limit_break_data
		//=============================
		public class super_limit_break_data : GameConnect.GssProtocolBase
		{
			/// <summary>
			/// id_list, lv and card_num are three separate arrays, filled through their own make_
			/// helpers.
			/// </summary>
			public int		id;			// ＩＤ
			public int		target_id;			// 強化先ＩＤ
			public int		capital;			// チップ量（ゴールド型）
			/// <summary>
			/// exp is a short here, unlike the int experience fields in most other types.
			/// </summary>
			public short		exp;				// チップ量（赤猫型）
			/// <summary>
			/// num is a byte, so it can announce up to 255 materials; nothing in this class ties it
			/// to the array lengths.
			/// </summary>
			public byte		num;				// 素材数
			public int[]	id_list;	// ＩＤ群
			public byte[] 	lv;		// Ｌｖ設定	[体力限界突破JE素材LV]
			public byte[] 	card_num;		// 枚数設定	[体力限界突破JE素材枚数]
			public string	end_time;		// 最終日
			public string	start_time;		// 開始日

			/// <summary>
			/// The constructor allocates no arrays; id_list, lv and card_num stay null until a
			/// make_ helper runs.
			/// </summary>
			public super_limit_break_data() : base( GAMECONNECT_CMDID.GAMECONNECT_SUPER_LIMIT_BREAK_DATA_STRUCT ) {}
			public void make_id_list(int count)
			{
				// Each helper here replaces its array; a negative count throws OverflowException.
				id_list = new int[ count ];
			}
			public void make_lv(int count)
			{
				lv = new byte[ count ];
			}
			public void make_card_num(int count)
			{
				card_num = new byte[ count ];
			}
		}
		//=============================
		//develop_data
		//=============================
		public class develop_data : GameConnect.GssProtocolBase
		{	//　艦隊改造
			/// <summary>
			/// A develop rule: unit_id turns into target_id once level lv is reached.
			/// </summary>
			public int		id;			// ＩＤ
			public int		unit_id;			// ユニットＩＤ
			public int		target_id;			// 変化先ＩＤ
			public byte	lv;			// Lv
			public string	end_time;	// 最終日
			public string	start_time;	// 開始日
			public short	event_id;			// イベントID
			/// <summary>
			/// stage_no is a byte, 0 to 255, and point is a string.
			/// </summary>
			public byte	stage_no;			// ステージ No.
			public string point;			// ポイント名
			public develop_data() : base( GAMECONNECT_CMDID.GAMECONNECT_DEVELOP_DATA_STRUCT ) {}
		}
		//=============================
		//	gcm_colosseum_data
		//=============================
		public class gcm_colosseum_data : GameConnect.GssProtocolBase
		{ // 	ＧＣＭ情報　コロシアム情報
			// state の値 (the screens name them both ways)
			public enum GCM_COLOSSEUM_STATE
			{
				/// <summary>
				/// Numbering starts at 1, so RUN is 1, CLEAR 2, RECEIVE 3, FAILURE 4, TIMEOVER 5,
				/// TIMEOUT 6 and DISABLE 7; a state of 0 matches no member.
				/// </summary>
				GCM_COLOSSEUM_STATE_RUN = 1,		// 受注中
				GCM_COLOSSEUM_STATE_CLEAR,		// 達成
				GCM_COLOSSEUM_STATE_RECEIVE,		// 報酬受取済み
				GCM_COLOSSEUM_STATE_FAILURE,		// 失敗
				GCM_COLOSSEUM_STATE_TIMEOVER,		// 期限切れ（未確定）
				GCM_COLOSSEUM_STATE_TIMEOUT,		// 期限切れ
				GCM_COLOSSEUM_STATE_DISABLE,		// 無効
			}
			/// <summary>
			/// Byte aliases let the state byte be compared without casting: EMPLOY is 1, COMPLETION
			/// 2, RECEIVE 3 and TIMEOVER 5. FAILURE, TIMEOUT and DISABLE get no alias.
			/// </summary>
			public const byte GCMSTATE_EMPLOY = (byte)GCM_COLOSSEUM_STATE.GCM_COLOSSEUM_STATE_RUN;
			public const byte GCMSTATE_COMPLETION = (byte)GCM_COLOSSEUM_STATE.GCM_COLOSSEUM_STATE_CLEAR;
			public const byte GCMSTATE_RECEIVE = (byte)GCM_COLOSSEUM_STATE.GCM_COLOSSEUM_STATE_RECEIVE;
			public const byte GCMSTATE_TIMEOVER = (byte)GCM_COLOSSEUM_STATE.GCM_COLOSSEUM_STATE_TIMEOVER;
			public string gcm_user_card_id;		// ＧＣＭユーザーカードＩＤ
			/// <summary>
			/// state is a byte holding one of the enum values above; a new instance starts at 0.
			/// </summary>
			public byte state;			// 状態
			public byte gcm_rank_id;		// ＧＣＭ登録時のランクＩＤ
			/// <summary>
			/// validity_time, limit_time and end_time are all strings.
			/// </summary>
			public string validity_time;		// 表示期間・・is_validと制限時間がくるまで表示させるため必ず内包させる
			public string limit_time;
			public string end_time;			// GCM有効期限
			public byte max_retry_num;		// コロシアム最大挑戦回数
			public byte retry_num;		// コロシアム挑戦回数
			/// <summary>
			/// r_num counts rewards; the three reward arrays are parallel and get their lengths
			/// only from their make_ helpers.
			/// </summary>
			public byte r_num;	// 報酬数
			public int[] reward_appli_item_id;	// 報酬ＩＤ
			public string[] reward_item_name;	// 報酬名
			public byte[] reward_item_num;	// 報酬アイテム数
			/// <summary>
			/// d_num counts titles; max_win, win and text are parallel arrays in the same way.
			/// </summary>
			public byte d_num;	// 称号数
			public byte[] max_win;		// 最大連勝数
			public byte[] win;			// 連勝数
			public string[] text;			// 称号文字列
			/// <summary>
			/// An array of nested title records, filled by make_designation_array.
			/// </summary>
			public	designation_data[] designation_array;
			/// <summary>
			/// The constructor allocates no arrays, so each one stays null until its make_ helper
			/// is called.
			/// </summary>
			public gcm_colosseum_data() : base( GAMECONNECT_CMDID.GAMECONNECT_GCM_COLOSSEUM_DATA_STRUCT ) {}
			public void make_reward_appli_item_id( int count )	// 報酬ＩＤ配列作成
			{
				// Each make_ helper in this class replaces its array; a negative count throws
				// OverflowException.
				reward_appli_item_id = new int[ count ];
			}
			public void make_reward_item_name( int count )	// 報酬名配列作成
			{
				reward_item_name = new string[ count ];
			}
			public void make_reward_item_num( int count )	// 報酬アイテム数配列作成
			{
				reward_item_num = new byte[ count ];
			}
			public void make_max_win( int count )	// 最大連勝数配列作成
			{
				max_win = new byte[ count ];
			}
			public void make_win( int count )	// 連勝数配列作成
			{
				win = new byte[ count ];
			}
			public void make_text( int count )	// 称号文字列配列作成
			{
				text = new string[ count ];
			}
			public void make_designation_array( int count )
			{
				// Unlike the other helpers, this one also puts a new designation_data in every
				// slot, so make_designation_array(3) yields three non-null records.
				designation_array = new designation_data[ count ];
				for ( int i=0; i<count; i++ )
				{
					// The new record's appli_item_id array is still null; make_appli_item_id must
					// run on it before ids are stored.
					designation_array[i] = new designation_data();
				}
			}
		}
		//=============================
		//	designation_data
		//=============================
		public class designation_data : GameConnect.GssProtocolBase
		{ // 	獲得称号情報
			/// <summary>
			/// num is a byte, up to 255; the array length comes only from make_appli_item_id.
			/// </summary>
			public byte num;		// 獲得数
			public int[] appli_item_id;
			public designation_data() : base( GAMECONNECT_CMDID.GAMECONNECT_DESIGNATION_DATA_STRUCT ) {}
			public void make_appli_item_id( int count )	// ＩＤ配列作成
			{
				// Replaces the id array; a count of 0 gives an empty array.
				appli_item_id = new int[ count ];
			}
		}
		//=============================
		//payment_data
		//=============================
		public class payment_data : GameConnect.GssProtocolBase
		{ //　リアルマネー決済用info
			/// <summary>
			/// payment_item_id and display_price are shorts, so both are at most 32767, while
			/// item_id is a string.
			/// </summary>
			public short 	payment_item_id;		// 課金アイテムＩＤ
			public string 	item_id;				// 商品ＩＤ
			public short 	display_price;			// 価格
			public short	amount;					// 個数
			public payment_data() : base( GAMECONNECT_CMDID.GAMECONNECT_PAYMENT_DATA_STRUCT ) {}
		}
		//=============================
		//level_magnification_data
		//=============================
		public class level_magnification_data : GameConnect.GssProtocolBase
		{ //　レベル倍率
			/// <summary>
			/// hp is an int while the other three are shorts, matching the widths of the same
			/// fields in unit_base_param.
			/// </summary>
			public int hp;
			public short weapon_power;
			public short defense;
			public short response;
			public level_magnification_data() : base( GAMECONNECT_CMDID.GAMECONNECT_LEVEL_MAGNIFICATION_DATA_STRUCT ) {}
		}
		//=============================
		//point_slayer_data
		//=============================
		public class point_slayer_data : GameConnect.GssProtocolBase
		{	// ポイントスレイヤー
			/// <summary>
			/// type is a raw byte and magnification a short, up to 32767.
			/// </summary>
			public byte type;
			public short magnification;
			public int appli_item_id;	// アイテムＩＤ
			public point_slayer_data() : base( GAMECONNECT_CMDID.GAMECONNECT_POINT_SLAYER_DATA_STRUCT ) {}
		}
		//=============================
		//gj_user_data
		//=============================
		public class gj_user_data : GameConnect.GssProtocolBase
		{	// ジャイアントジャパン　対戦履歴要
			/// <summary>
			/// A single unit and character pair with ids as ints and levels as shorts.
			/// </summary>
			public int id;		// プレイヤーＩＤ
			public string name;		// プレイヤー名
			public int unit_id;			// ユニットID
			public short unit_level;		// ユニットLv
			public int unit_op;			// オプションパーツID
			public int character_id;		// キャラID
			public short character_level;		// キャラLv
			/// <summary>
			/// gj_num and get_item_num are shorts, up to 32767.
			/// </summary>
			public short gj_num;		// ＧＪ進入回数
			public short get_item_num;	// 獲得ポイント
			public string login_time;		// ログイン時間
			public byte wakaba_mark;	// 若葉マーク
			public gj_user_data() : base( GAMECONNECT_CMDID.GAMECONNECT_GJ_USER_DATA_STRUCT ) {}
		}
		//=============================
		//skill_base_param
		//=============================
		public class skill_base_param : GameConnect.GssProtocolBase
		{	// スキルマスタ
			/// <summary>
			/// id is a short, matching the width of character_base_param.skill.
			/// </summary>
			public short id;
			public string name;
			public string description;
			/// <summary>
			/// parameter_csv is one string; splitting it is not done here.
			/// </summary>
			public string parameter_csv;
			public skill_base_param() : base( GAMECONNECT_CMDID.GAMECONNECT_SKILL_BASE_PARAM_STRUCT ) {}
		}
		//=============================
		//boss_slayer_data
		//=============================
		public class boss_slayer_data : GameConnect.GssProtocolBase
		{	// ボススレイヤー
			/// <summary>
			/// Three separate power values as shorts plus the item they apply to.
			/// </summary>
			public byte type;
			public short atk_pow;
			public short def_pow;
			public short abs_pow;
			public int appli_item_id;	// アイテムＩＤ
			public boss_slayer_data() : base( GAMECONNECT_CMDID.GAMECONNECT_BOSS_SLAYER_DATA_STRUCT ) {}
		}
		
		
		//=============================
		//raid_boss_sortie_data
		//=============================
		public class raid_boss_sortie_data : GameConnect.GssProtocolBase
		{	// レイドボス出撃情報
			/// <summary>
			/// flag is a raw byte; 755 and 757 keep counters as shorts.
			/// </summary>
			public byte flag;           //出撃判定フラグ
			public short en_items_num;  //レイドボス出撃EN補充の回数
			public string	end_time;	// 終了時間
			public short skip_battle_num;   //スキップ戦闘回数
			public int exp;                  //獲得経験値
			public string raid_boss_id;         //レイドボスID
			public string target_raid_boss_id;         //次回戦闘（出撃終了時に参照）のレイドボスID
			public byte force_index;        //部隊のインデックス
			/// <summary>
			/// Filled by make_force_data, which also creates each force_save_data.
			/// </summary>
			public	force_save_data[]	force_data;
			
			/// <summary>
			/// Six slots by default from the constructor, each null until assigned.
			/// </summary>
			public string[] option_part_appli_item_ids;	// オプションパーツＩＤ
			public string ship_option_part_appli_item_id;  // オプションパーツＩＤ
			
			/// <summary>
			/// Friend leader values are a separate group from force_data.
			/// </summary>
			public int friend_id;			// 友達ユーザーＩＤ
			public int friend_leader_unit_id;			// 調達リーダーユニットＩＤ
			public short friend_leader_unit_level;		// 調達リーダーユニットＬＶ
			public int friend_leader_character_id;		// 調達リーダーキャラＩＤ
			public short friend_leader_character_level;	// 調達リーダーキャラＬＶ
			public int friend_leader_sub_character_id;	// 調達リーダーサブキャラＩＤ
			public int friend_leader_op_id;				// 調達リーダーオプションパーツＩＤ
			/// <summary>
			/// friend_flag of 1 means arrival at the stage through a friend; other values get no
			/// meaning here.
			/// </summary>
			public byte friend_flag;					// 出撃前調達判定フラグ(1:調達にて戦局到着)

		   /// <summary>
		   /// stage_id, name and boss_level are strings; en is a short.
		   /// </summary>
		   public string stage_id;             //戦局ステージＩＤ
		   public string name;             	//戦局名
		   public short en;                    //EN		
            public string boss_level;		// ボスレベル
			public short related_event_id;				// イベントＩＤ
			public string max_boss_level;	// 最大ボスレベル
			/// <summary>
			/// Builds one force entry, which allocates its own 6, 15 and 6 id arrays, and 6 option
			/// part id slots, so force_data[0] is usable at once.
			/// </summary>
			public raid_boss_sortie_data() : base( GAMECONNECT_CMDID.GAMECONNECT_RAID_BOSS_SORTIE_DATA_STRUCT )
			{
				make_force_data(1);
				make_option_part_appli_item_ids(6);
			}
			
			// 配列を上限確保
			public void make_force_data( int count )
			{
				// Replaces the array and fills every slot with a new force_save_data, so
				// make_force_data(2) yields two entries, each with its own 6, 15 and 6 slot
				// arrays.
				force_data = new force_save_data[ count ];
				for ( int i=0; i<count; i++ )
				{
					force_data[i] = new force_save_data();
				}
			}
			public void make_option_part_appli_item_ids( int count )
			{
				// Replaces the array with count null slots; a negative count throws
				// OverflowException.
				option_part_appli_item_ids = new string[ count ];
			}
		}
		//=============================
		//	progressive_event_data			右回り共有情報
		//=============================
		public class progressive_event_data : GameConnect.GssProtocolBase
		{
			/// <summary>
			/// clear_num and border_num are ints; stage_step is a byte, 0 to 255.
			/// </summary>
			public short	event_id;			//	イベントID
			public string	stage_id;			//	ステージID
			public byte		stage_step;			//	難易度（アドバンス対応用）
			public int		clear_num;			//	現在のクリア人数
			public int		border_num;			//	到達クリアボーダー
			public progressive_event_data() : base( GAMECONNECT_CMDID.GAMECONNECT_PROGRESSIVE_EVENT_DATA_STRUCT ) {}
		}
		//=============================
		//	random_event_quest_data			ランダムで生成される掘りクエスト情報
		//=============================
		public class random_event_quest_data : GameConnect.GssProtocolBase
		{	//右回りイベント用のクエスト情報を囲う構造体（点数制じゃないから意味ないような気もしますが）
			/// <summary>
			/// grade is a short and time a string; clear_flag and stage_clear_flag are two separate
			/// raw bytes.
			/// </summary>
			public short	event_id;			//	イベントID
			public byte		type;				//	タイプ
			public string	stage_id;			//	ステージID
			public short	grade;				//	ステージ回転回数
			public string	time;				//	終了までの時間
			public byte		clear_flag;			//	クリア済みか
			/// <summary>
			/// Holds an int user id, 0 on a new instance.
			/// </summary>
			public int		excavation_friend_id;	//	誰が発掘しに行ったか
			public int		play_num;			//	戦闘回数
			public string	message;			//	広場に流れるメッセージ
			public int		gaining_excavation_num;		//	たまる発掘ポイント
			public byte		stage_clear_flag;	//	ステージクリアを確認できているか
			public random_event_quest_data() : base( GAMECONNECT_CMDID.GAMECONNECT_RANDOM_EVENT_QUEST_DATA_STRUCT ) {}
		}
		//=============================
		//	build_event_stage_data			右回りイベント、ステージ毎の情報
		//=============================
		public class build_event_stage_data : GameConnect.GssProtocolBase
		{	//右回りイベント、ステージ毎のマスタ情報
			public short event_id;							//	イベントID
			public byte stage_no;							//	ステージのログイン時だけ送られる値です
			/// <summary>
			/// accum_point and next_open_border_point are strings, so comparing them as amounts
			/// requires conversion first.
			/// </summary>
			public string accum_point;						//	溜めた建造ポイント
			public byte next_stage_no;						//	次のステージへ行くために必要なportal_stage_noの値（默ってれば見つけられるので何かのキーの確認用に使ってください）
			public string next_open_border_point;			//	portalの値が更新される建造 ポイント
			public byte play_flag;							//	サイド移動の為のサイドで開いてる戦局と閉じている戦局を見分ける
			/// <summary>
			/// Each count field is a short, up to 32767, paired with a list whose length comes only
			/// from its make_ helper.
			/// </summary>
			public short build_event_quest_data_num;		//	右回りイベント、クエスト情報の要素数
			public build_event_quest_data[] build_event_quest_data_list;	//	右回りイベント、クエスト情報
			public short build_event_rewards_data_num;		//	右回りイベント、報酬一覧の要素数
			public build_event_rewards_data[] build_event_rewards_data_list;	//	右回りイベント、報酬一覧

			/// <summary>
			/// The constructor allocates neither list; both stay null until their make_ helpers
			/// run.
			/// </summary>
			public build_event_stage_data() : base( GAMECONNECT_CMDID.GAMECONNECT_BUILD_EVENT_STAGE_DATA_STRUCT ) { }

			public void make_build_event_quest_data_list(int count)
			{
				// Replaces the list and creates a new build_event_quest_data in every slot.
				build_event_quest_data_list = new build_event_quest_data[count];
				for (int i = 0; i < count; i++)
				{
					build_event_quest_data_list[i] = new build_event_quest_data();
				}
			}

			public void make_build_event_rewards_data_list(int count)
			{
				// Replaces the list and creates a new build_event_rewards_data in every slot; 0
				// gives an empty list.
				build_event_rewards_data_list = new build_event_rewards_data[count];
				for (int i = 0; i < count; i++)
				{
					build_event_rewards_data_list[i] = new build_event_rewards_data();
				}
			}
		}
		//=============================
		//	build_event_quest_data			右回りイベント、クエスト情報
		//=============================
		public class build_event_quest_data : GameConnect.GssProtocolBase
		{	//建造出来るクエストの情報なの
			/// <summary>
			/// stage_id, gaining_point and time are strings.
			/// </summary>
			public string stage_id;							//	堀れる戦局のステージID
			public byte type;								//	堀れるクエストの種別（0：発掘可、1：本日分発掘済み、2：クリア済み、3：発掘不可（条件不一致））
			public string gaining_point;					//	堀ったら貰えるポイント
			public string time;								//	終了までの時間
			public byte clear_flag;							//	クリア済み

			public build_event_quest_data() : base( GAMECONNECT_CMDID.GAMECONNECT_BUILD_EVENT_QUEST_DATA_STRUCT ) { }
		}
		//=============================
		//	build_event_rewards_data			右回りイベント、報酬情報
		//=============================
		public class build_event_rewards_data : GameConnect.GssProtocolBase
		{	//貰える報酬の種類と発生する建造ポイント
			/// <summary>
			/// appli_item_id is a string here, while num is an int.
			/// </summary>
			public byte type;								//	アイテムの種類（0：ユニット、1：キャラクター、2：一般アイテム）
			public string appli_item_id;					//	アイテムのID
			public int num;									//	アイテム個数
			/// <summary>
			/// point is a string, in the same way as develop_data.point.
			/// </summary>
			public string point;							//	ポイント名

			public build_event_rewards_data() : base( GAMECONNECT_CMDID.GAMECONNECT_BUILD_EVENT_REWARDS_DATA_STRUCT ) { }
		}
		//=============================
		//	build_event_point_slayer_data			点数スレイヤーの情報
		//=============================
		public class build_event_point_slayer_data : GameConnect.GssProtocolBase
		{	//倍率
			/// <summary>
			/// Same three fields and types as point_slayer_data.
			/// </summary>
			public byte type;								//	種別
			public short magnification;						//	倍率
			public int appli_item_id;						//	付与ID

			public build_event_point_slayer_data() : base( GAMECONNECT_CMDID.GAMECONNECT_BUILD_EVENT_POINT_SLAYER_DATA_STRUCT ) { }
		}
		//=============================
		//	disposal_item_data			アイテムの売却情報
		//=============================
		public class disposal_item_data : GameConnect.GssProtocolBase
		{	//アイテムのID
			/// <summary>
			/// appli_item_id is a string and num an int, 0 on a new instance.
			/// </summary>
			public string appli_item_id;
			//アイテムの個数
			public int num;

			public disposal_item_data() : base( GAMECONNECT_CMDID.GAMECONNECT_DISPOSAL_ITEM_DATA_STRUCT ) { }
		}






//--- v3 ------------------------


//=============================
// v3_player_save_data_ace
//=============================
public class v3_player_save_data_ace : GameConnect.GssProtocolBase
{
	/// <summary>
	/// Counts are shorts here, except item_save_num_ace, which is a byte; each list gets its length
	/// only from its make_ helper.
	/// </summary>
	public short unit_num_ace;//ユニットの数
	public v3_unit_save_data_ace[] unit_save_array_ace;//所持ユニット情報
	
	public short character_num_ace;//キャラクター数
	public v3_character_save_data_ace[] character_save_array_ace;//所持キャラクター情報
	
	/// <summary>
	/// As a byte the item count can be at most 255, whereas unit, character and force counts can
	/// reach 32767.
	/// </summary>
	public byte item_save_num_ace;//アイテム数
	/// <summary>
	/// Items are kept as two parallel arrays, ids as strings and amounts as shorts, rather than as
	/// v3_item_save_data instances.
	/// </summary>
	public string[] item_save_app_id_array_ace;//アイテム管理ID
	public short[] item_save_array_ace;//所持アイテム情報
	
	public short force_num_ace;//部隊数
	public v3_force_save_data_ace[] force_data_ace;	// 部隊リスト
	
	public short special_weapon_num;//特殊武器数
	public v3_special_weapon_save_data[] special_weapon_save_array;//特殊武器情報
	
	/// <summary>
	/// No array is allocated in the constructor; all five stay null until their make_ helpers run.
	/// </summary>
	public v3_player_save_data_ace() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_PLAYER_SAVE_DATA_ACE_STRUCT ) {}
	
	public void make_unit_save_array_ace( int count )
	{
		// Replaces the array and creates a new unit record in each slot; those records' own arrays
		// stay null.
		unit_save_array_ace = new v3_unit_save_data_ace[ count ];
		for ( int i=0; i<count; i++ ) { unit_save_array_ace[i] = new v3_unit_save_data_ace(); }
	}
	public void make_character_save_array_ace( int count )
	{
		// Replaces the array and creates a new character record in each slot.
		character_save_array_ace = new v3_character_save_data_ace[ count ];
		for ( int i=0; i<count; i++ ) { character_save_array_ace[i] = new v3_character_save_data_ace(); }
	}
	/// <summary>
	/// Both item helpers leave the slots empty: null strings and zero amounts.
	/// </summary>
	public void make_item_save_app_id_array_ace( int count ){ item_save_app_id_array_ace = new string[ count ]; }
	public void make_item_save_array_ace( int count ){ item_save_array_ace = new short[ count ]; }
	
	public void make_force_data_ace( int count )
	{
		// Each new v3_force_save_data_ace allocates its own 6, 15 and 6 slot id arrays in its
		// constructor.
		force_data_ace = new v3_force_save_data_ace[ count ];
		for ( int i=0; i<count; i++ ) { force_data_ace[i] = new v3_force_save_data_ace(); }
	}
	
	public void make_special_weapon_save_array( int count )
	{
		// Replaces the array and creates a new special weapon record in every slot.
		special_weapon_save_array = new v3_special_weapon_save_data[ count ];
		for ( int i=0; i<count; i++ ) { special_weapon_save_array[i] = new v3_special_weapon_save_data(); }
	}
}
//=============================
// v3_unit_save_data_ace
//=============================
public class v3_unit_save_data_ace : GameConnect.GssProtocolBase
{
	/// <summary>
	/// unit_id is a string in v3, not a number as in the older types.
	/// </summary>
	public string	user_item_id;//ユニット管理ID
	public string	unit_id;//ユニットID
	public short	unit_level;//レベル
	public int		unit_use_core;//使用済コア数
	
	/// <summary>
	/// Eight added stat values, each a short.
	/// </summary>
	public short add_hp;	//ユニット追加ＨＰ
	public short add_short_power;	//ユニット追加機関砲
	public short add_middle_power;	//ユニット追加機関砲
	public short add_long_power;		//ユニット追加電磁加速砲
	public short add_defense;		//ユニット追加装甲
	public short add_hit_score;	//ユニット追加見切り
	public short add_response;		//ユニット追加応戦
	public short add_speed;	//ユニット追加機動

	/// <summary>
	/// default_weapon_num is a byte; the array length comes from
	/// make_default_weapon_appli_item_ids.
	/// </summary>
	public byte default_weapon_num;//デフォルト武器配列数
	public string[] default_weapon_appli_item_ids;//デフォルト武器配列
	
	public int deathblow_id;//必殺技ID

	/// <summary>
	/// v3_ability_id_num is a byte paired with v3_ability_ids; nothing here keeps the two in step.
	/// </summary>
	public byte v3_ability_id_num;//アビリティID数
	public int[] v3_ability_ids;//アビリティID

	public int v3_suicide_id;//特攻グラフィックID
	
	public byte level_cap;//最大レベル
	public byte new_flag;		// NEWフラグ
	public byte lock_flag;		// ロックフラッグ
	public short status; // 状態

	/// <summary>
	/// The constructor allocates neither array, so both stay null until their make_ helpers run.
	/// </summary>
	public v3_unit_save_data_ace() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_UNIT_SAVE_DATA_ACE_STRUCT ) {}
	public void make_default_weapon_appli_item_ids( int count )
	{
		// Replaces the array; a count of 0 gives an empty array and a negative count throws
		// OverflowException.
		default_weapon_appli_item_ids = new string[ count ];
	}
	public void make_v3_ability_ids( int count )
	{
		v3_ability_ids = new int[ count ];
	}
}
//=============================
//v3_weapon_data_ace
//=============================
public class v3_weapon_data_ace : GameConnect.GssProtocolBase
{ //　武器マスタ v3
	/// <summary>
	/// appli_item_id is a string; weapon_effect is an int, as in unit_base_param.
	/// </summary>
	public string 	appli_item_id;		// ＩＤ
	public byte 	series;			// 陣営
	public string 	weapon_name;	// 武器名
	public short	weapon_range;	// 射程
	public short	weapon_category;	// 弾種
	public int	weapon_effect;	// エフェクト
	public short	weapon_hit;	// 命中
	public short	weapon_power;	// 攻撃
	/// <summary>
	/// weapon_reload is a short; the unit of time is not stated here.
	/// </summary>
	public short	weapon_reload;	// リロード時間
	public v3_weapon_data_ace() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_WEAPON_DATA_ACE_STRUCT ) {}
}
//=============================
//v3_character_save_data_ace
//=============================
public class v3_character_save_data_ace : GameConnect.GssProtocolBase
{
	/// <summary>
	/// character_id is a string in v3; character_use_core is an int.
	/// </summary>
	public string	user_item_id;//キャラクター管理ID
	public string	character_id;//キャラクターID
	public short	character_level;//レベル
	public int		character_use_core;//使用済コア数
	
	/// <summary>
	/// Five added stat values, all shorts; there is no added hp field for characters.
	/// </summary>
	public short add_short_power;	//キャラクター追加地上制圧
	public short add_middle_power;	//キャラクター追加航空制圧
	public short add_long_power;	//キャラクター追加対艦
	public short add_defense;		//キャラクター追加耐久
	public short add_response;		//キャラクター追加回避
	
	/// <summary>
	/// Both skill lists are byte counts paired with string arrays sized by the make_ helpers.
	/// </summary>
	public byte skill_combination_num;//スキルコンビネーション配列数
	public string[] skill_combination_appli_item_ids;//スキルコンビネーション配列
	
	public byte fulltime_skill_num;//スキル配列数
	public string[] fulltime_skill_ids;//スキルID
	
	public int v3_suicide_id;//特攻グラフィックID
	
	public byte level_cap;//最大レベル
	public byte new_flag;		// NEWフラグ
	public byte lock_flag; 		// ロックフラッグ
	public short status; // 状態
	/// <summary>
	/// Neither array is allocated here; both stay null until their make_ helpers run.
	/// </summary>
	public v3_character_save_data_ace() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_CHARACTER_SAVE_DATA_ACE_STRUCT ) {}
	public void make_skill_combination_appli_item_ids( int count )
	{
		// Replaces the array; each slot starts null.
		skill_combination_appli_item_ids = new string[ count ];
	}
	public void make_fulltime_skill_ids( int count )
	{
		fulltime_skill_ids = new string[ count ];
	}
}
//=============================
// v3_option_part_save_data_ace
//=============================
public class v3_option_part_save_data_ace : GameConnect.GssProtocolBase
{
	/// <summary>
	/// option_part_id is a string in v3, unlike the int used in option_part_save_data.
	/// </summary>
	public string	user_item_id;//オプションパーツ管理ID
	public string	option_part_id;//アプリ限定商品ID
	public byte	option_part_lasting;//継続年数
	public byte	new_flag;//new時１それ以外は０
	public short status; // 状態
	public v3_option_part_save_data_ace() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_OPTION_PART_SAVE_DATA_ACE_STRUCT ) {}
}
//=============================
// v3_item_save_data
//=============================
public class v3_item_save_data : GameConnect.GssProtocolBase
{
	/// <summary>
	/// user_item_id and item_id are strings; num is an int.
	/// </summary>
	public string	user_item_id;//アイテム管理ID
	public int	num;//アイテム数
	public string	item_id;//アプリ限定ID
	public byte new_flag;//new時１それ以外は０
	public v3_item_save_data() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_ITEM_SAVE_DATA_STRUCT ) {}
}
//=============================
// v3_force_save_data_ace
//=============================
public class v3_force_save_data_ace : GameConnect.GssProtocolBase
{
	/// <summary>
	/// Sized by the constructor to 6, 15 and 6 slots, the same as force_save_data.
	/// </summary>
	public string[] unit_user_item_ids;//ユニット管理ID
	public string[] character_user_item_ids;//キャラクター管理ID
	public string[] option_part_user_item_ids;//オプションパーツ管理ID
	public string   ship_user_item_id;			//戦艦　ユーザー管理ユニットID
	public string   ship_character_user_item_id;//戦艦　ユーザー管理キャラID
	public string   ship_option_part_user_item_id; //戦艦　パーツアイテムID
	public string leader_id;  // リーダーのユニットＩＤ
	public string leader_character_id;  // リーダーのキャラＩＤ
	public string leader_option_part;  // リーダーのオプションパーツＩＤ
	/// <summary>
	/// force_index is a byte, 0 to 255.
	/// </summary>
	public byte force_index;  // 部隊インデックス
	public string force_id;  // 部隊ＩＤ
	
	/// <summary>
	/// Allocates 6 unit slots, 15 character slots and 6 option part slots, all null until assigned.
	/// </summary>
	public v3_force_save_data_ace() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_FORCE_SAVE_DATA_ACE_STRUCT )
	{
		make_unit_user_item_ids( 6 );
		make_character_user_item_ids( 15 );
		make_option_part_user_item_ids( 6 );
	}
	
	public void make_unit_user_item_ids( int count )
	{
		// Replaces the array; a negative count throws OverflowException.
		unit_user_item_ids = new string[ count ];
	}
	public void make_character_user_item_ids( int count )
	{
		character_user_item_ids = new string[ count ];
	}
	public void make_option_part_user_item_ids( int count )
	{
		option_part_user_item_ids = new string[ count ];
	}
}
//=============================
//v3_scenario_save_data
//=============================
public class v3_scenario_save_data : GameConnect.GssProtocolBase
{
	public string	scenario_id;//シナリオID
	public byte		scenario_free_flag;//フリーフラグ
	/// <summary>
	/// The count is a short while the array length comes only from make_scenario_command_id_array.
	/// </summary>
	public short	scenario_command_id_num;//コマンドIDリストの要素数
	public int[] scenario_command_id_array;//シナリオフラグ状態送信用のコマンドIDリスト
	
	public v3_scenario_save_data() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_SCENARIO_SAVE_DATA_STRUCT ) {}
	
	public void make_scenario_command_id_array(int count)
	{
		// Replaces the array with zeroed entries.
		scenario_command_id_array = new int[ count ];
	}
}
//=============================
//v3_command_flag_data
//=============================
public class v3_command_flag_data : GameConnect.GssProtocolBase
{
	/// <summary>
	/// command_id, command_type and clear_flag are raw bytes, each 0 to 255.
	/// </summary>
	public byte 	command_id;//コマンドID
	public byte		command_type;//コマンドタイプ
	public byte		clear_flag;//フラグ状態
	
	public v3_command_flag_data() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_COMMAND_FLAG_DATA_STRUCT ) {}
}
//=============================
//	v3_present_data		プレゼント形式データ記述
//=============================
public class v3_present_data : GameConnect.GssProtocolBase
{	// プレゼント情報取得
	public string	id;				// プレゼントＩＤ
	public byte		type;			// 種別
	/// <summary>
	/// card_id is a string, unlike the long in present_data.
	/// </summary>
	public string	card_id;		// アイテムＩＤ
	public short 	lv;				// アイテムレベル
	public int 		exp;			// 経験値
	public int 		value;			// 個数
	public string 	time;			// 送信時間
	public string 	text;			// 文言
	public byte level_cap;	// 最大レベル
	public v3_present_data() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_PRESENT_DATA_STRUCT ) {} 
}
//=============================
//v3_unit_base_param_ace
//=============================
public class v3_unit_base_param_ace : GameConnect.GssProtocolBase
{ //　ユニットマスタ v3
	/// <summary>
	/// appli_item_id and group_appli_item_id are strings; hp is an int and the other stats are
	/// shorts.
	/// </summary>
	public string		appli_item_id;		// 管理ＩＤ
	public byte			series;			// 陣営
	public string 		name;		// 名称
	public string		group_appli_item_id;	// グループ強化ＩＤ
	public byte			wake_rank;	// 開放ランク
	
	public int		hp;	// ＨＰ
	public short	short_power;	// 機関砲
	public short	middle_power;	// 機関砲
	public short	long_power;	// 電磁加速砲
	public short	defense;	// 装甲
	public short	hit_score;	// 見切り
	public short	response;	// 応戦
	
	/// <summary>
	/// speed, cost, rightness, size and growth are bytes, each 0 to 255.
	/// </summary>
	public byte		speed;		// 機動
	public byte		cost;			// 消費コスト
	public byte		rightness;		// 正統度
	public byte		size;			// サイズ
	public byte		growth;		// 成長率
	public int		reference_id;	// 参照ＩＤ
	public int		suicide_id;		// スーサイドＩＤ
	public short	crash_effect;		// 撃沈時エフェクト
	public v3_unit_base_param_ace() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_UNIT_BASE_PARAM_ACE_STRUCT ) {}
}
//=============================
//v3_character_base_param_ace
//=============================
public class v3_character_base_param_ace : GameConnect.GssProtocolBase
{ //　キャラマスタ v3
	/// <summary>
	/// Character master for v3 with string ids, short stats and byte cost and growth.
	/// </summary>
	public string		appli_item_id;	// 管理ＩＤ
	public byte			series;			// 陣営
	public string		name;	// 名称
	public byte			wake_rank;		// 開放ランク
	
	public short	short_power;	// 機関砲
	public short	middle_power;	// 機関砲
	public short	long_power;	// 電磁加速砲
	public short	defense;	// 装甲
	public short	response;	// 応戦
	
	public byte		wake;		// 開放レベル
	public byte		cost;			// 消費コスト
	public byte		growth;		// 成長率
	/// <summary>
	/// skill and subskill are shorts, as in character_base_param.
	/// </summary>
	public short	skill;		//スキル
	public short	subskill;//サブスキル
	public v3_character_base_param_ace() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_CHARACTER_BASE_PARAM_ACE_STRUCT ) {}
}
	}
}
