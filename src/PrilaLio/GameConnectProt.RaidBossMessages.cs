/*
 * Defines the request/response message pairs for a game server protocol: base level-up and
 * battle-record checks, base state, friend and guest leaders, quest start, and the raid boss flow
 * (start, check, state check, end, reinforcement sorties, details and participants). Each *_Q
 * request class holds the fields to send, names its endpoint through connect_getURL, and hands
 * encoding and decoding to the matching gameConnect_*_Request and gameConnect_*_Response helpers
 * of the enclosing GameConnectProt. Each *_R response class is tagged with a response command id
 * through its base constructor and holds the decoded fields. Variable-length data lives in arrays
 * that make_* methods allocate at a size the caller chooses. Arrays of class elements get a fresh
 * object in every slot, and a few constructors pre-allocate fixed-size arrays before any decoding
 * happens.
 */
using UnityEngine;

//----------------------------------------------------------
// プロトコル定義
//----------------------------------------------------------
namespace PrilaLio
{
	public partial class GameConnectProt : MonoBehaviour
	{
		//======================================================
		// check_base_levelup
		//======================================================
	//----------------------------------------------
		//ベースレベルアップチェック処理
		//----------------------------------------------

		//----------------------------------------------
		//ベースレベルアップチェック処理　リクエスト
		//----------------------------------------------
		public partial class check_base_levelup_Q : GameConnect.GssProtocolBase
		{
			/// <summary>
			/// This part of the partial class overrides only response decoding. It passes the reply
			/// buffer, the start offset and the size straight to
			/// gameConnect_check_base_levelup_Response and returns whatever object that builds,
			/// typed only as GssProtocolBase.
			/// </summary>
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return (gameConnect_check_base_levelup_Response(pDat, off, size));
			}
		}

		//----------------------------------------------
		//ベースレベルアップチェック処理　レスポンス
		//----------------------------------------------
		public class check_base_levelup_R : GameConnect.GssProtocolBase
		{
			/// <summary>
			/// Filled from the server reply. Like every scalar field here, it keeps its default of
			/// zero until a decoder writes it.
			/// </summary>
			public byte success;						//サーバ処理判定
			public byte level_up;						//0:レベルアップしていない 1:レベルアップした
			/// <summary>
			/// Nothing in this class ties list_num to list_array. The array's length comes only
			/// from the count passed to make_list_array, so a decoder has to pass the same value to
			/// keep the two in step.
			/// </summary>
			public short list_num;						//返却する贈り物の数
			public present_data[] list_array;			//贈り物のリスト構造体
			/// <summary>
			/// The only work here is to hand the base class the check_base_levelup response command
			/// id. No array is allocated, so list_array stays null until make_list_array runs.
			/// </summary>
			public check_base_levelup_R() : base(GAMECONNECT_CMDID.GAMECONNECT_CHECK_BASE_LEVELUP_RESPONSE)
			{
			}

			/// <summary>
			/// Replaces list_array with a new array of count present_data objects, dropping
			/// anything it held before. A count of 0 gives an empty array, and a negative count
			/// makes the array creation throw OverflowException.
			/// </summary>
			public void make_list_array(int count)
			{
				list_array = new present_data[count];
				for(int i = 0; i < count; i++)
				{
					// Every slot gets its own instance so a decoder can write list_array[i]'s
					// fields directly. Without this loop every slot would be null and the first
					// field write would throw.
					list_array[i] = new present_data();
				}
			}
		}
		//======================================================
		// check_performance
		//======================================================
	//----------------------------------------------
		//戦績チェック処理
		//----------------------------------------------

		//----------------------------------------------
		//戦績チェック処理　リクエスト
		//----------------------------------------------
		public class check_performance_Q : GameConnect.GssProtocolBase
		{
			/// <summary>
			/// Scalar request fields are read when connectParam_req passes this object to the
			/// request helper, so they must be set before the request is encoded.
			/// </summary>
			public int user_id;							//ユーザid本部コンソールからもらうID
			public string ticket_id;					//チケットid
			/// <summary>
			/// Tags the object with the check_performance request command id. ticket_id stays null
			/// until the caller assigns it.
			/// </summary>
			public check_performance_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_CHECK_PERFORMANCE_REQUEST)
			{
			}

			/// <summary>
			/// Returns the fixed endpoint name for this request. It matches the protocol section
			/// name, and changing it sends the request to a different name.
			/// </summary>
			protected override string connect_getURL()
			{
				return ("check_performance");
			}

			/// <summary>
			/// Passes this object to the helper so it can read user_id and ticket_id and encode
			/// them into pDat from offset off within size. The int result is whatever the helper
			/// reports back.
			/// </summary>
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return (gameConnect_check_performance_Request(pDat, off, size, this));
			}

			/// <summary>
			/// Decoding is delegated in the same way as the other requests. The caller receives the
			/// reply object typed as GssProtocolBase.
			/// </summary>
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return (gameConnect_check_performance_Response(pDat, off, size));
			}
		}

		//----------------------------------------------
		//戦績チェック処理　レスポンス
		//----------------------------------------------
		public class check_performance_R : GameConnect.GssProtocolBase
		{
			public byte success;						//サーバ処理判定
			/// <summary>
			/// num is a short, so it can carry up to 32767. The name, exp and capital arrays are
			/// each sized by a separate make_ call, so they only line up by index if all three get
			/// the same count.
			/// </summary>
			public short num;							//ＤＢから取得した戦績数
			public string[] name;						//機体名
			public int[] exp;							//取得経験値
			public int[] capital;						//gj取得数
			/// <summary>
			/// level_up, list_num and list_array carry the same kind of level-up and present data
			/// as check_base_levelup_R, attached to this battle-record reply.
			/// </summary>
			public byte level_up;						//0:レベルアップしていないかった 1:レベルアップした
			public short list_num;						//返却する贈り物の数
			public present_data[] list_array;			//贈り物のリスト構造体
			public check_performance_R() : base(GAMECONNECT_CMDID.GAMECONNECT_CHECK_PERFORMANCE_RESPONSE)
			{
			}

			/// <summary>
			/// Creates count slots, each starting as null, so the decoder has to assign every name
			/// itself.
			/// </summary>
			public void make_name(int count)
			{
				name = new string[count];
			}

			/// <summary>
			/// Creates count integers, each starting at 0. Any previous exp array is discarded.
			/// </summary>
			public void make_exp(int count)
			{
				exp = new int[count];
			}

			/// <summary>
			/// Like make_exp, this replaces capital with a zero-filled array of length count.
			/// </summary>
			public void make_capital(int count)
			{
				capital = new int[count];
			}

			/// <summary>
			/// Same allocation pattern as check_base_levelup_R.make_list_array: count fresh
			/// present_data objects, with the old array dropped.
			/// </summary>
			public void make_list_array(int count)
			{
				list_array = new present_data[count];
				for(int i = 0; i < count; i++)
				{
					// Pre-creating each element lets decoding fill fields in place instead of
					// constructing objects itself.
					list_array[i] = new present_data();
				}
			}
		}

		//======================================================
		// get_performance_list
		//======================================================
	//----------------------------------------------
		// 戦績データ一式取得処理
		//----------------------------------------------

		//----------------------------------------------
		//戦績データ一式取得処理　リクエスト
		//----------------------------------------------
		public class get_performance_list_Q : GameConnect.GssProtocolBase
		{
			/// <summary>
			/// get_performance_list only sends the user id. The matching reply carries every record
			/// field as a separate parallel array.
			/// </summary>
			public int user_id;							//ユーザid本部コンソールからもらうID
			public get_performance_list_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_PERFORMANCE_LIST_REQUEST)
			{
			}

			protected override string connect_getURL()
			{
				return ("get_performance_list");
			}

			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				// The helper gets this object so it can encode user_id into pDat starting at off.
				return (gameConnect_get_performance_list_Request(pDat, off, size, this));
			}

			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return (gameConnect_get_performance_list_Response(pDat, off, size));
			}
		}

		//----------------------------------------------
		//戦績データ一式取得処理　レスポンス
		//----------------------------------------------
		public class get_performance_list_R : GameConnect.GssProtocolBase
		{
			public byte success;						//サーバ処理判定
			/// <summary>
			/// num is the record count. The nine arrays below are each allocated by their own make_
			/// method, and index i refers to one record only when all nine are sized with the same
			/// count.
			/// </summary>
			public short num;							//ＤＢから取得した戦績数
			public string[] name;						//機体名
			public byte[] rank;							//0:Ｄ 1:Ｃ 2:Ｂ 3:Ａ 4:Ｓ
			/// <summary>
			/// flag and new_flag are separate byte arrays, each holding one 0/1 value per record.
			/// Neither is allocated until its make_ method runs.
			/// </summary>
			public byte[] flag;							//0:performance_listにはまだ表示してない情報 1:すでに表示してる情報
			public byte[] new_flag;						//0:新着情報ではない 1:新着情報
			public int[] exp;							//取得経験値
			public int[] capital;						//gj取得数
			public int[] appli_item_id;					//申請されているアイテムid
			public short[] appli_item_num;				//申請されているアイテムの数
			public string[] info;						//コメント
			public get_performance_list_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_PERFORMANCE_LIST_RESPONSE)
			{
			}

			/// <summary>
			/// Allocates the per-record name slots as nulls. Like all the make_ methods here, a
			/// count of 0 gives an empty array and a negative count throws.
			/// </summary>
			public void make_name(int count)
			{
				name = new string[count];
			}

			/// <summary>
			/// rank values start at 0 for every record until the decoder overwrites them.
			/// </summary>
			public void make_rank(int count)
			{
				rank = new byte[count];
			}

			public void make_flag(int count)
			{
				flag = new byte[count];
			}

			public void make_new_flag(int count)
			{
				new_flag = new byte[count];
			}

			/// <summary>
			/// exp and capital each get a zero-filled int array of length count.
			/// </summary>
			public void make_exp(int count)
			{
				exp = new int[count];
			}

			public void make_capital(int count)
			{
				capital = new int[count];
			}

			/// <summary>
			/// appli_item_id and appli_item_num are paired per record, so both should be allocated
			/// with the same count.
			/// </summary>
			public void make_appli_item_id(int count)
			{
				appli_item_id = new int[count];
			}

			public void make_appli_item_num(int count)
			{
				appli_item_num = new short[count];
			}

			/// <summary>
			/// info slots start as null strings until decoded.
			/// </summary>
			public void make_info(int count)
			{
				info = new string[count];
			}
		}

		//======================================================
		// get_base_state
		//======================================================
	//----------------------------------------------
		//母艦情報取得処理
		//----------------------------------------------

		//----------------------------------------------
		//母艦情報取得処理　リクエスト
		//----------------------------------------------
		public class get_base_state_Q : GameConnect.GssProtocolBase
		{
			/// <summary>
			/// Holds only the user id. The reply carries scalar fields and no lists.
			/// </summary>
			public int user_id;							//ユーザid本部コンソールからもらうID
			public get_base_state_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_BASE_STATE_REQUEST)
			{
			}

			protected override string connect_getURL()
			{
				return ("get_base_state");
			}

			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				// Encodes user_id into pDat through the shared helper, starting at off.
				return (gameConnect_get_base_state_Request(pDat, off, size, this));
			}

			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return (gameConnect_get_base_state_Response(pDat, off, size));
			}
		}

		//----------------------------------------------
		//母艦情報取得処理　レスポンス
		//----------------------------------------------
		public class get_base_state_R : GameConnect.GssProtocolBase
		{
			/// <summary>
			/// get_base_state_R has no arrays and no make_ methods. Every field stays at zero until
			/// the response helper fills it.
			/// </summary>
			public byte success;						//サーバ処理判定
			public short base_level;					//軍位の取得
			public short unit_storage;					//ユニットストレージ
			public short ship_storage;					//母艦ストレージ
			public short character_storage;				//キャラクターストレージ
			public short option_part_storage;			//オプションパーツストレージ
			public short en_max;						//ENmaxストレージ
			/// <summary>
			/// friend_max is a byte while the other storage limits are shorts, so it can carry only
			/// 0 to 255, against up to 32767 for the others.
			/// </summary>
			public byte friend_max;						//フレンドmaxストレージ
			public get_base_state_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_BASE_STATE_RESPONSE)
			{
			}
		}
		//======================================================
		// get_raid_boss_detail
		//======================================================
	//----------------------------------------------
		//レイドボス撃墜者名前取得処理
		//----------------------------------------------

		//----------------------------------------------
		//レイドボス撃墜者名前取得処理　リクエスト
		//----------------------------------------------
		public class get_raid_boss_detail_Q : GameConnect.GssProtocolBase
		{
			/// <summary>
			/// Both fields are read by the request helper. raid_boss_id must come from an earlier
			/// raid boss reply.
			/// </summary>
			public int user_id;							//ユーザid本部コンソールからもらうID
			public string raid_boss_id;					//レイドボス質問時に返されたID
			public get_raid_boss_detail_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_RAID_BOSS_DETAIL_REQUEST)
			{
			}

			protected override string connect_getURL()
			{
				return ("get_raid_boss_detail");
			}

			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				// Passes this object so the helper can encode user_id and raid_boss_id.
				return (gameConnect_get_raid_boss_detail_Request(pDat, off, size, this));
			}

			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return (gameConnect_get_raid_boss_detail_Response(pDat, off, size));
			}
		}

		//----------------------------------------------
		//レイドボス撃墜者名前取得処理　レスポンス
		//----------------------------------------------
		public class get_raid_boss_detail_R : GameConnect.GssProtocolBase
		{
			public byte success;						//サーバ処理判定
			public string time;							//発見時刻
			/// <summary>
			/// num is a byte, so at most 255 units can be described. The seven per-unit arrays
			/// below are sized independently by their make_ methods.
			/// </summary>
			public byte raid_boss_type;					//レイドボスの種類
			public byte num;							//戦闘時に使用した機体の数
			public int[] unit_id;						//機体のID
			public int[] charcter_id;					//キャラクターのID
			public int[] option_part_id;				//オプションパーツのID
			/// <summary>
			/// Hit point totals and remaining values are carried as strings rather than numbers, so
			/// any arithmetic on them needs a parse first.
			/// </summary>
			public string[] hp_max;						//戦闘時に使用した機体のトータル耐久力(HP)
			public string[] hp_now;						//戦闘時に使用した機体の残り耐久力(HP)
			public short[] unit_level;					//使用した機体のレベル
			public short[] charcter_level;				//使用したキャラクターのレベル
			/// <summary>
			/// point_slayer_num and boss_slayer_num are byte counts paired with the two object
			/// arrays below. The arrays' lengths are set only by the count passed to their make_
			/// methods.
			/// </summary>
			public byte point_slayer_num;				//撃墜したポイントの数
			public point_slayer_data[] point_slayer_array;//撃墜したポイントの情報
			public byte boss_slayer_num;				//撃墜した機体の数
			public boss_slayer_data[] boss_slayer_array;//撃墜した機体の情報
			/// <summary>
			/// Only tags the reply with its command id. Every array starts as null.
			/// </summary>
			public get_raid_boss_detail_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_RAID_BOSS_DETAIL_RESPONSE)
			{
			}

			/// <summary>
			/// make_unit_id, make_charcter_id and make_option_part_id each allocate a zero-filled
			/// int array. Calling them with num keeps index i pointing at the same unit across all
			/// three.
			/// </summary>
			public void make_unit_id(int count)
			{
				unit_id = new int[count];
			}

			public void make_charcter_id(int count)
			{
				charcter_id = new int[count];
			}

			public void make_option_part_id(int count)
			{
				option_part_id = new int[count];
			}

			/// <summary>
			/// The hp_max and hp_now slots start as null strings.
			/// </summary>
			public void make_hp_max(int count)
			{
				hp_max = new string[count];
			}

			public void make_hp_now(int count)
			{
				hp_now = new string[count];
			}

			/// <summary>
			/// The unit and character level arrays start at zero for every entry.
			/// </summary>
			public void make_unit_level(int count)
			{
				unit_level = new short[count];
			}

			public void make_charcter_level(int count)
			{
				charcter_level = new short[count];
			}

			/// <summary>
			/// Fills every slot with a new point_slayer_data so decoded values can be written into
			/// existing objects.
			/// </summary>
			public void make_point_slayer_array(int count)
			{
				point_slayer_array = new point_slayer_data[count];
				for(int i = 0; i < count; i++)
				{
					point_slayer_array[i] = new point_slayer_data();
				}
			}

			/// <summary>
			/// Same pattern for boss_slayer_array: one fresh boss_slayer_data per index, with any
			/// earlier array replaced.
			/// </summary>
			public void make_boss_slayer_array(int count)
			{
				boss_slayer_array = new boss_slayer_data[count];
				for(int i = 0; i < count; i++)
				{
					boss_slayer_array[i] = new boss_slayer_data();
				}
			}
		}
		//======================================================
		// get_raid_boss_participation
		//======================================================
	//----------------------------------------------
		//レイドボス参加者チェック処理
		//----------------------------------------------

		//----------------------------------------------
		//レイドボス参加者チェック処理　リクエスト
		//----------------------------------------------
		public class get_raid_boss_participation_Q : GameConnect.GssProtocolBase
		{
			/// <summary>
			/// Same inputs as get_raid_boss_detail_Q: the user id plus a raid boss id taken from an
			/// earlier reply.
			/// </summary>
			public int user_id;							//ユーザid本部コンソールからもらうID
			public string raid_boss_id;					//レイドボス質問時に返されたID
			public get_raid_boss_participation_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_RAID_BOSS_PARTICIPATION_REQUEST)
			{
			}

			protected override string connect_getURL()
			{
				return ("get_raid_boss_participation");
			}

			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				// The helper encodes user_id and raid_boss_id from this object.
				return (gameConnect_get_raid_boss_participation_Request(pDat, off, size, this));
			}

			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return (gameConnect_get_raid_boss_participation_Response(pDat, off, size));
			}
		}

		//----------------------------------------------
		//レイドボス参加者チェック処理　レスポンス
		//----------------------------------------------
		public class get_raid_boss_participation_R : GameConnect.GssProtocolBase
		{
			public byte success;						//サーバ処理判定
			/// <summary>
			/// num is a byte user count for the six per-user arrays below, each created by its own
			/// make_ call.
			/// </summary>
			public byte num;							//ユーザ数
			public string[] name;						//ユーザ名
			public int[] unit_id;						//使用機体
			public short[] level;						//使用軍位
			/// <summary>
			/// Damage values per user are strings, like the hit point fields elsewhere.
			/// </summary>
			public string[] damege;						//あたえたダメージ
			public int[] battle_num;					//戦った回数
			public int[] break_num;						//うち撃墜した回数
			public get_raid_boss_participation_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_RAID_BOSS_PARTICIPATION_RESPONSE)
			{
			}

			/// <summary>
			/// name and damege are string arrays whose slots start as null.
			/// </summary>
			public void make_name(int count)
			{
				name = new string[count];
			}

			public void make_unit_id(int count)
			{
				unit_id = new int[count];
			}

			/// <summary>
			/// level holds one short per user, zero until decoded.
			/// </summary>
			public void make_level(int count)
			{
				level = new short[count];
			}

			public void make_damege(int count)
			{
				damege = new string[count];
			}

			/// <summary>
			/// battle_num and break_num are allocated separately, so sizing both from num keeps
			/// each user's two counters aligned.
			/// </summary>
			public void make_battle_num(int count)
			{
				battle_num = new int[count];
			}

			public void make_break_num(int count)
			{
				break_num = new int[count];
			}
		}
		//======================================================
		// raid_boss_start
		//======================================================
	//----------------------------------------------
		//レイドボス開始処理
		//----------------------------------------------

		//----------------------------------------------
		//レイドボス開始処理　リクエスト
		//----------------------------------------------
		public class raid_boss_start_Q : GameConnect.GssProtocolBase
		{
			/// <summary>
			/// Every field below is encoded by gameConnect_raid_boss_start_Request. They need to be
			/// set before the request is sent, since strings left unset stay null.
			/// </summary>
			public int user_id;							//ユーザid本部コンソールからもらうID
			public string ticket_id;					//チケットid
			public string raid_boss_id;					//レイドボス質問時に返されたID
			public int use_en;							//使用EN
			public string stage_id;						//ステージ質問時に返されたID
			public int item_id;							//消費アイテムのid
			/// <summary>
			/// now_en is a short while use_en is an int, so now_en can carry at most 32767.
			/// </summary>
			public short now_en;						//EN回復の時に使用
			public int friend_id;						//フレンドのユーザid（ゲストだったら０を入れて）
			public raid_boss_start_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_RAID_BOSS_START_REQUEST)
			{
			}

			protected override string connect_getURL()
			{
				return ("raid_boss_start");
			}

			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				// Passes the whole request object, so the helper can read all eight fields.
				return (gameConnect_raid_boss_start_Request(pDat, off, size, this));
			}

			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return (gameConnect_raid_boss_start_Response(pDat, off, size));
			}
		}

		//----------------------------------------------
		//レイドボス開始処理　レスポンス
		//----------------------------------------------
		public class raid_boss_start_R : GameConnect.GssProtocolBase
		{
			public byte success;						//サーバ処理判定
			/// <summary>
			/// num is a byte count for the hp array. master_num and container_num are separate
			/// counts, and the two object arrays below are sized only by their make_ calls.
			/// </summary>
			public byte num;							//hpの数
			public string[] hp;							//各パターンhpの量
			public short master_num;					//難易度変動情報の数
			public byte container_num;					//貸し出しマスタの数
			public byte rera_flag;						//判定フラグ
			public battle_base_param[] battle_master;	//貸し出しマスタの情報
			public level_magnification_data[] parameter_master;//敵機体リストとレベル倍率を格納する構造体
			public short magnification;					//レベル倍率
			/// <summary>
			/// No array is pre-allocated. hp, battle_master and parameter_master stay null until
			/// sized.
			/// </summary>
			public raid_boss_start_R() : base(GAMECONNECT_CMDID.GAMECONNECT_RAID_BOSS_START_RESPONSE)
			{
			}

			/// <summary>
			/// hp entries start as null strings, one per value to be decoded.
			/// </summary>
			public void make_hp(int count)
			{
				hp = new string[count];
			}

			/// <summary>
			/// Each battle_master slot gets a new battle_base_param so its fields can be filled in
			/// place.
			/// </summary>
			public void make_battle_master(int count)
			{
				battle_master = new battle_base_param[count];
				for(int i = 0; i < count; i++)
				{
					battle_master[i] = new battle_base_param();
				}
			}

			/// <summary>
			/// Each parameter_master slot gets a new level_magnification_data. Calling this again
			/// discards the previous entries.
			/// </summary>
			public void make_parameter_master(int count)
			{
				parameter_master = new level_magnification_data[count];
				for(int i = 0; i < count; i++)
				{
					parameter_master[i] = new level_magnification_data();
				}
			}
		}
		//======================================================
		// raid_boss_end
		//======================================================
	//----------------------------------------------
		//レイドボス終了処理
		//----------------------------------------------

		//----------------------------------------------
		//レイドボス終了処理　リクエスト
		//----------------------------------------------
		public class raid_boss_end_Q : GameConnect.GssProtocolBase
		{
			public int user_id;							//ユーザid本部コンソールからもらうID
			public string ticket_id;					//チケットid
			/// <summary>
			/// clear is a single byte. raid_boss_num, lost_item_num, num and the update_*_num
			/// fields are byte counts, so each can describe at most 255 entries.
			/// </summary>
			public byte clear;							//クリアした時
			public int capital;							//獲得GJ
			public byte raid_boss_num;					//レイドボスアイテムの数（クリアした時）
			/// <summary>
			/// raid_boss_pos_id and damage are string arrays allocated by their own make_ methods
			/// and start with null slots.
			/// </summary>
			public string[] raid_boss_pos_id;			//エリアMASTERのPOS ID
			public string[] damage;						//ダメージ
			public string stage_id;						//ステージ質問時に返されたID
			public int friend_id;						//フレンドのユーザid
			public string raid_boss_id;					//クリアしていた時の調査目標ID
			public byte lost_item_num;					//減ったアイテムの数
			public string[] lost_item_id;				//減ったアイテムのID
			public byte num;							//道中のドロップの数
			/// <summary>
			/// sub_cord holds the drops collected along the way and is sized by make_sub_cord. Its
			/// length is independent of num unless the caller passes num.
			/// </summary>
			public present_data[] sub_cord;				//道中のドロップ情報
			/// <summary>
			/// force and use_item are the only arrays that exist right after construction.
			/// </summary>
			public force_save_data[] force;				//入力情報
			public int[] use_item;						//使用したアイテム（※経験値増加系です）
			public byte update_unit_num;				//更新した機体の数
			public unit_save_data[] update_unit_array;	//更新した機体の情報
			public byte update_ship_num;				//更新した母艦の数
			public battle_ship_save_data[] update_ship_array;//更新した母艦の情報
			public byte update_character_num;			//更新したキャラクターの数
			public character_save_data[] update_character_array;//更新したキャラクターの情報
			public int friend_leader_unit_id;			//使用したフレンドリーダー機体ID
			public short friend_leader_unit_level;		//使用したフレンドリーダー機体レベル
			public int friend_leader_character_id;		//使用したフレンドリーダーメインキャラクターID
			public short friend_leader_character_level;	//使用したフレンドリーダーメインキャラクターレベル
			public int friend_leader_sub_character_id;	//使用したフレンドリーダーサブキャラクターID
			public int friend_leader_op_id;				//使用したオプションパーツID
			public int time;							//タイム
			/// <summary>
			/// The constructor tags the object as a raid_boss_end request and pre-allocates two
			/// arrays. All other arrays stay null until their make_ methods are called.
			/// </summary>
			public raid_boss_end_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_RAID_BOSS_END_REQUEST)
			{
				// Creates exactly one force_save_data, so force[0] can be filled without an extra
				// allocation step.
				make_force(1);
				// use_item starts as four zeros. Code that fills it can write indexes 0 to 3
				// without allocating first.
				make_use_item(4);
			}

			/// <summary>
			/// raid_boss_pos_id gets count null slots, which are meant to be filled alongside
			/// damage.
			/// </summary>
			public void make_raid_boss_pos_id(int count)
			{
				raid_boss_pos_id = new string[count];
			}

			/// <summary>
			/// damage is a string array of the same shape. Giving it the same count as
			/// raid_boss_pos_id keeps entries paired by index.
			/// </summary>
			public void make_damage(int count)
			{
				damage = new string[count];
			}

			public void make_lost_item_id(int count)
			{
				// lost_item_id slots start as null strings.
				lost_item_id = new string[count];
			}

			public void make_sub_cord(int count)
			{
				// Replaces sub_cord with count fresh present_data objects.
				sub_cord = new present_data[count];
				for(int i = 0; i < count; i++)
				{
					sub_cord[i] = new present_data();
				}
			}

			/// <summary>
			/// Calling this again replaces the single entry made in the constructor with count new
			/// objects, and any data already written to the old entry is lost.
			/// </summary>
			public void make_force(int count)
			{
				force = new force_save_data[count];
				for(int i = 0; i < count; i++)
				{
					force[i] = new force_save_data();
				}
			}

			/// <summary>
			/// Calling this with a count other than 4 changes the fixed size set in the
			/// constructor.
			/// </summary>
			public void make_use_item(int count)
			{
				use_item = new int[count];
			}

			/// <summary>
			/// The three update_* make methods each fill their array with new save-data objects,
			/// one per index.
			/// </summary>
			public void make_update_unit_array(int count)
			{
				update_unit_array = new unit_save_data[count];
				for(int i = 0; i < count; i++)
				{
					update_unit_array[i] = new unit_save_data();
				}
			}

			public void make_update_ship_array(int count)
			{
				update_ship_array = new battle_ship_save_data[count];
				for(int i = 0; i < count; i++)
				{
					update_ship_array[i] = new battle_ship_save_data();
				}
			}

			public void make_update_character_array(int count)
			{
				update_character_array = new character_save_data[count];
				for(int i = 0; i < count; i++)
				{
					update_character_array[i] = new character_save_data();
				}
			}

			/// <summary>
			/// The endpoint for this request is raid_boss_end.
			/// </summary>
			protected override string connect_getURL()
			{
				return ("raid_boss_end");
			}

			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				// The helper reads this whole object, including every array, so each array it uses
				// must already be allocated and filled.
				return (gameConnect_raid_boss_end_Request(pDat, off, size, this));
			}

			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return (gameConnect_raid_boss_end_Response(pDat, off, size));
			}
		}

		//----------------------------------------------
		//レイドボス終了処理　レスポンス
		//----------------------------------------------
		public class raid_boss_end_R : GameConnect.GssProtocolBase
		{
			public byte success;						//サーバ処理判定
			/// <summary>
			/// state is a single byte whose meaning is given by the values listed beside it, and
			/// success is a separate byte.
			/// </summary>
			public byte state;							//状態（0:TIME_OVER 1:SUCCESS 2:ALREADY 3:FAILURE 4:CMDID 5:DB_ERROR 6:NO_USER 7:TICKET 8:FIRST_CLEAR）
			/// <summary>
			/// mvp_num and participation_num are byte counts for the mvp_* and participation_*
			/// parallel arrays, each of which is allocated separately.
			/// </summary>
			public byte mvp_num;						//ＭＶＰの人数
			public byte participation_num;				//ＭＶＰ以外の撃墜者達
			public int discoverer_user_id;				//発見者ユーザーid
			public string discoverer_name;				//発見者名前
			public int discoverer_unit_id;				//使ったユニットのid
			public short discoverer_unit_level;			//使ったユニットのレベル
			public int discoverer_battle_num;			//撃破した機体の数
			public string discoverer_damage;			//与えたダメージ量
			public int[] mvp_user_id;					//撃破者ユーザーid
			public string[] mvp_name;					//撃破者名前
			public int[] mvp_unit_id;					//使ったユニットのid（このIDを元にクライアント側で画像を表示）
			public short[] mvp_unit_level;				//使ったユニットのレベル
			public int[] mvp_battle_num;				//撃破した機体の数
			public string[] mvp_damage;					//与えたダメージ量
			public int[] participation_user_id;			//撃破者ユーザーid
			public string[] participation_name;			//撃破者名前
			public int[] participation_unit_id;			//使ったユニットのid（このIDを元にクライアント側で画像を表示）
			public short[] participation_unit_level;	//使ったユニットのレベル
			public int[] participation_battle_num;		//撃破した機体の数
			public string[] participation_damage;		//与えたダメージ量
			/// <summary>
			/// The three cord arrays are the only arrays allocated at construction, with one
			/// element each.
			/// </summary>
			public present_data[] discoverer_cord;		//発見者贈呈物
			public present_data[] participation_cord;	//参加者贈呈物
			public present_data[] mvp_cord;				//MVP贈呈物
			public byte update_unit_num;				//更新した機体の数
			public unit_save_data[] update_unit_array;	//更新した機体の情報
			public byte update_ship_num;				//更新した母艦の数
			public battle_ship_save_data[] update_ship_array;//更新した母艦の情報
			public byte update_character_num;			//更新したキャラクターの数
			public character_save_data[] update_character_array;//更新したキャラクターの情報
			/// <summary>
			/// The explicit 0 here matches the default every other numeric field already has.
			/// </summary>
			public byte lost_item_num = 0;				//減ったアイテムの数
			public string[] lost_item_id;				//減ったアイテムのID
			public int exp;								//メインキャラの経験値
			public int capital;							//獲得GJ
			public short event_id;						//イベントのID
			public int get_point;						//今回ラストアタックのユーザが獲得したポイント
			public string total_point;					//今回ラストアタックのユーザが獲得した全ての合計ポイント
			public int get_gj_item_id;					//獲得GJアイテムのID
			public byte get_gj_item_num;				//獲得GJアイテムの数
			public int request_item_id;					//依頼アイテムのID
			public byte request_item_num;				//依頼アイテムの数
			public string friend_application_token;		//使用したフレンドリーダのユーザトークン
			public byte first_clear_reward_num;			//初クリアボーナスの数
			public present_data[] first_clear_reward_array;//初クリアボーナスの情報
			/// <summary>
			/// Pre-allocates one present_data each for the discoverer, participation and MVP reward
			/// arrays, so [0] is usable without a make_ call.
			/// </summary>
			public raid_boss_end_R() : base(GAMECONNECT_CMDID.GAMECONNECT_RAID_BOSS_END_RESPONSE)
			{
				make_discoverer_cord(1);
				make_participation_cord(1);
				make_mvp_cord(1);
			}

			/// <summary>
			/// The six mvp_* allocators size their arrays independently. Calling all of them with
			/// mvp_num keeps index i pointing at the same MVP user.
			/// </summary>
			public void make_mvp_user_id(int count)
			{
				mvp_user_id = new int[count];
			}

			public void make_mvp_name(int count)
			{
				// mvp_name slots start as null strings, while the numeric mvp_* arrays start at
				// zero.
				mvp_name = new string[count];
			}

			public void make_mvp_unit_id(int count)
			{
				mvp_unit_id = new int[count];
			}

			public void make_mvp_unit_level(int count)
			{
				mvp_unit_level = new short[count];
			}

			public void make_mvp_battle_num(int count)
			{
				mvp_battle_num = new int[count];
			}

			public void make_mvp_damage(int count)
			{
				mvp_damage = new string[count];
			}

			/// <summary>
			/// The participation_* allocators mirror the mvp_* ones and are usually sized from
			/// participation_num so the arrays stay aligned.
			/// </summary>
			public void make_participation_user_id(int count)
			{
				participation_user_id = new int[count];
			}

			public void make_participation_name(int count)
			{
				participation_name = new string[count];
			}

			public void make_participation_unit_id(int count)
			{
				participation_unit_id = new int[count];
			}

			public void make_participation_unit_level(int count)
			{
				participation_unit_level = new short[count];
			}

			public void make_participation_battle_num(int count)
			{
				participation_battle_num = new int[count];
			}

			public void make_participation_damage(int count)
			{
				participation_damage = new string[count];
			}

			/// <summary>
			/// Calling this with a count other than 1 replaces the single entry created in the
			/// constructor.
			/// </summary>
			public void make_discoverer_cord(int count)
			{
				discoverer_cord = new present_data[count];
				for(int i = 0; i < count; i++)
				{
					discoverer_cord[i] = new present_data();
				}
			}

			/// <summary>
			/// Same pattern for participation_cord: a new array of count fresh present_data
			/// objects.
			/// </summary>
			public void make_participation_cord(int count)
			{
				participation_cord = new present_data[count];
				for(int i = 0; i < count; i++)
				{
					participation_cord[i] = new present_data();
				}
			}

			/// <summary>
			/// Same pattern for mvp_cord, replacing the constructor's one-element array.
			/// </summary>
			public void make_mvp_cord(int count)
			{
				mvp_cord = new present_data[count];
				for(int i = 0; i < count; i++)
				{
					mvp_cord[i] = new present_data();
				}
			}

			/// <summary>
			/// Each update_unit_array slot gets its own unit_save_data.
			/// </summary>
			public void make_update_unit_array(int count)
			{
				update_unit_array = new unit_save_data[count];
				for(int i = 0; i < count; i++)
				{
					update_unit_array[i] = new unit_save_data();
				}
			}

			/// <summary>
			/// Each update_ship_array slot gets a new battle_ship_save_data.
			/// </summary>
			public void make_update_ship_array(int count)
			{
				update_ship_array = new battle_ship_save_data[count];
				for(int i = 0; i < count; i++)
				{
					update_ship_array[i] = new battle_ship_save_data();
				}
			}

			/// <summary>
			/// Each update_character_array slot gets a new character_save_data.
			/// </summary>
			public void make_update_character_array(int count)
			{
				update_character_array = new character_save_data[count];
				for(int i = 0; i < count; i++)
				{
					update_character_array[i] = new character_save_data();
				}
			}

			/// <summary>
			/// lost_item_id slots start as null strings. The field initializer sets lost_item_num
			/// to 0, but it does not allocate this array.
			/// </summary>
			public void make_lost_item_id(int count)
			{
				lost_item_id = new string[count];
			}

			/// <summary>
			/// first_clear_reward_array is sized by its own count, separate from
			/// first_clear_reward_num.
			/// </summary>
			public void make_first_clear_reward_array(int count)
			{
				first_clear_reward_array = new present_data[count];
				for(int i = 0; i < count; i++)
				{
					first_clear_reward_array[i] = new present_data();
				}
			}
		}
		//======================================================
		// raid_boss_check
		//======================================================
	//----------------------------------------------
		//レイドボスチェック処理
		//----------------------------------------------

		//----------------------------------------------
		//レイドボスチェック処理　リクエスト
		//----------------------------------------------
		public class raid_boss_check_Q : GameConnect.GssProtocolBase
		{
			public int user_id;							//ユーザid本部コンソールからもらうID
			public string ticket_id;					//チケットid
			public string stage_id;						//ステージ質問時に返されたID
			/// <summary>
			/// result_flag is a single byte sent along with the ticket and stage ids.
			/// </summary>
			public byte result_flag;					//戦闘が終了したか判定
			public raid_boss_check_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_RAID_BOSS_CHECK_REQUEST)
			{
			}

			protected override string connect_getURL()
			{
				return ("raid_boss_check");
			}

			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				// Encodes all four request fields from this object into pDat.
				return (gameConnect_raid_boss_check_Request(pDat, off, size, this));
			}

			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return (gameConnect_raid_boss_check_Response(pDat, off, size));
			}
		}

		//----------------------------------------------
		//レイドボスチェック処理　レスポンス
		//----------------------------------------------
		public class raid_boss_check_R : GameConnect.GssProtocolBase
		{
			public byte success;										//サーバ処理判定
			public byte flag;											//フラグ
			public string id;											//ランダム値質問時に返されたID
			public stage_info_base_param[] info;						//ゲーム情報を格納する構造体（戦闘に必要な情報を格納している）
			public byte ggene_flag;										//gジーン発生判定
			/// <summary>
			/// Pre-allocates info with a single stage_info_base_param so info[0] exists before
			/// decoding.
			/// </summary>
			public raid_boss_check_R() : base(GAMECONNECT_CMDID.GAMECONNECT_RAID_BOSS_CHECK_RESPONSE)
			{
				make_info(1);
			}

			/// <summary>
			/// Replaces info with count fresh stage_info_base_param objects. A count of 0 would
			/// leave info[0] out of range.
			/// </summary>
			public void make_info(int count)
			{
				info = new stage_info_base_param[count];
				for(int i = 0; i < count; i++)
				{
					info[i] = new stage_info_base_param();
				}
			}
		}
		//======================================================
		// raid_boss_state_check
		//======================================================
	//----------------------------------------------
		//レイドボス状態チェック処理
		//----------------------------------------------

		//----------------------------------------------
		//レイドボス状態チェック処理　リクエスト
		//----------------------------------------------
		public class raid_boss_state_check_Q : GameConnect.GssProtocolBase
		{
			public int user_id;							//ユーザid本部コンソールからもらうID
			public string ticket_id;					//チケットid
			public string raid_boss_id;					//レイドボス質問時に返されたID
			/// <summary>
			/// The request sends the user, ticket and raid boss ids. The reply is only two bytes of
			/// status.
			/// </summary>
			public raid_boss_state_check_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_RAID_BOSS_STATE_CHECK_REQUEST)
			{
			}

			protected override string connect_getURL()
			{
				return ("raid_boss_state_check");
			}

			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return (gameConnect_raid_boss_state_check_Request(pDat, off, size, this));
			}

			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return (gameConnect_raid_boss_state_check_Response(pDat, off, size));
			}
		}

		//----------------------------------------------
		//レイドボス状態チェック処理　レスポンス
		//----------------------------------------------
		public class raid_boss_state_check_R : GameConnect.GssProtocolBase
		{
			/// <summary>
			/// Both reply fields are scalars with no arrays to allocate.
			/// </summary>
			public byte success;						//サーバ処理判定
			public byte flag;							//フラグ(0=クリア処理途中1=クリア済み2=出撃不可3=生存)
			public raid_boss_state_check_R() : base(GAMECONNECT_CMDID.GAMECONNECT_RAID_BOSS_STATE_CHECK_RESPONSE)
			{
			}
		}
		//======================================================
		// get_raid_boss_sortie_data
		//======================================================
	//----------------------------------------------
		//レイドボス増援情報取得処理
		//----------------------------------------------

		//----------------------------------------------
		//レイドボス増援情報取得処理　リクエスト
		//----------------------------------------------
		public class get_raid_boss_sortie_data_Q : GameConnect.GssProtocolBase
		{
			/// <summary>
			/// Only the user id is sent. The reply carries a counted list of sortie entries.
			/// </summary>
			public int user_id;							//ユーザid本部コンソールからもらうID
			public get_raid_boss_sortie_data_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_RAID_BOSS_SORTIE_DATA_REQUEST)
			{
			}

			protected override string connect_getURL()
			{
				return ("get_raid_boss_sortie_data");
			}

			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return (gameConnect_get_raid_boss_sortie_data_Request(pDat, off, size, this));
			}

			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return (gameConnect_get_raid_boss_sortie_data_Response(pDat, off, size));
			}
		}

		//----------------------------------------------
		//レイドボス増援情報取得処理　レスポンス
		//----------------------------------------------
		public class get_raid_boss_sortie_data_R : GameConnect.GssProtocolBase
		{
			public byte success;						//サーバ処理判定
			/// <summary>
			/// num is a byte, so the list is capped at 255 entries, and the array's length comes
			/// only from make_raid_boss_sortie_data_array.
			/// </summary>
			public byte num;							//返却する増援情報の数
			public raid_boss_sortie_data[] raid_boss_sortie_data_array;//増援情報を返却
			public get_raid_boss_sortie_data_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_RAID_BOSS_SORTIE_DATA_RESPONSE)
			{
			}

			/// <summary>
			/// Each slot gets its own raid_boss_sortie_data so decoding can fill fields directly.
			/// </summary>
			public void make_raid_boss_sortie_data_array(int count)
			{
				raid_boss_sortie_data_array = new raid_boss_sortie_data[count];
				for(int i = 0; i < count; i++)
				{
					raid_boss_sortie_data_array[i] = new raid_boss_sortie_data();
				}
			}
		}
		//======================================================
		// raid_boss_sortie_start
		//======================================================
	//----------------------------------------------
		//レイドボス増援開始処理
		//----------------------------------------------

		//----------------------------------------------
		//レイドボス増援開始処理　リクエスト
		//----------------------------------------------
		public class raid_boss_sortie_start_Q : GameConnect.GssProtocolBase
		{
			public int user_id;							//ユーザid本部コンソールからもらうID
			public string ticket_id;					//チケットid
			/// <summary>
			/// force_index is a byte. The helper encodes it together with the ticket, raid boss,
			/// sortie and stage ids.
			/// </summary>
			public byte force_index;					//編成番号（１・２・３・４・５・６）
			public string raid_boss_id;					//レイドボスid
			public string sortie_raid_boss_id;			//レイドボス増援id
			public string stage_id;						//ステージ質問時に返されたID
			public raid_boss_sortie_start_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_RAID_BOSS_SORTIE_START_REQUEST)
			{
			}

			protected override string connect_getURL()
			{
				return ("raid_boss_sortie_start");
			}

			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				// The helper reads all six request fields from this object.
				return (gameConnect_raid_boss_sortie_start_Request(pDat, off, size, this));
			}

			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return (gameConnect_raid_boss_sortie_start_Response(pDat, off, size));
			}
		}

		//----------------------------------------------
		//レイドボス増援開始処理　レスポンス
		//----------------------------------------------
		public class raid_boss_sortie_start_R : GameConnect.GssProtocolBase
		{
			public byte success;						//サーバ処理判定
			public raid_boss_sortie_data[] raid_boss_sortie_data_array;//増援情報を返却
			/// <summary>
			/// Unlike get_raid_boss_sortie_data_R, this reply has no count field, and the
			/// constructor allocates exactly one sortie entry.
			/// </summary>
			public raid_boss_sortie_start_R() : base(GAMECONNECT_CMDID.GAMECONNECT_RAID_BOSS_SORTIE_START_RESPONSE)
			{
				make_raid_boss_sortie_data_array(1);
			}

			/// <summary>
			/// A later call replaces the single entry made in the constructor.
			/// </summary>
			public void make_raid_boss_sortie_data_array(int count)
			{
				raid_boss_sortie_data_array = new raid_boss_sortie_data[count];
				for(int i = 0; i < count; i++)
				{
					raid_boss_sortie_data_array[i] = new raid_boss_sortie_data();
				}
			}
		}
		//======================================================
		// raid_boss_sortie_end
		//======================================================
	//----------------------------------------------
		//レイドボス増援終了処理
		//----------------------------------------------

		//----------------------------------------------
		//レイドボス増援終了処理　リクエスト
		//----------------------------------------------
		public class raid_boss_sortie_end_Q : GameConnect.GssProtocolBase
		{
			public int user_id;							//ユーザid本部コンソールからもらうID
			public string ticket_id;					//チケットid
			public byte force_index;					//編成番号（１・２・３・４・５・６）
			/// <summary>
			/// The lost-item and update_* counts are bytes, each paired with an array that a
			/// separate make_ method sizes.
			/// </summary>
			public byte lost_item_num;					//減ったアイテムの数
			public string[] lost_item_id;				//減ったアイテムのID
			public byte update_unit_num;				//更新した機体の数
			public unit_save_data[] update_unit_array;	//更新した機体の情報
			public byte update_ship_num;				//更新した母艦の数
			public battle_ship_save_data[] update_ship_array;//更新した母艦の情報
			public byte update_character_num;			//更新したキャラクターの数
			public character_save_data[] update_character_array;//更新したキャラクターの情報
			public force_save_data[] force;				//入力情報

			/// <summary>
			/// Pre-allocates one force entry. The other arrays stay null until sized.
			/// </summary>
			public raid_boss_sortie_end_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_RAID_BOSS_SORTIE_END_REQUEST)
			{
				make_force(1);
			}

			public void make_lost_item_id(int count)
			{
				lost_item_id = new string[count];
			}

			/// <summary>
			/// The update_* allocators each fill their array with new save-data objects, one per
			/// index.
			/// </summary>
			public void make_update_unit_array(int count)
			{
				update_unit_array = new unit_save_data[count];
				for(int i = 0; i < count; i++)
				{
					update_unit_array[i] = new unit_save_data();
				}
			}

			public void make_update_ship_array(int count)
			{
				update_ship_array = new battle_ship_save_data[count];
				for(int i = 0; i < count; i++)
				{
					update_ship_array[i] = new battle_ship_save_data();
				}
			}

			public void make_update_character_array(int count)
			{
				update_character_array = new character_save_data[count];
				for(int i = 0; i < count; i++)
				{
					update_character_array[i] = new character_save_data();
				}
			}

			/// <summary>
			/// Replaces the constructor's single force entry when it is called again.
			/// </summary>
			public void make_force(int count)
			{
				force = new force_save_data[count];
				for(int i = 0; i < count; i++)
				{
					force[i] = new force_save_data();
				}
			}

			protected override string connect_getURL()
			{
				return ("raid_boss_sortie_end");
			}

			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				// The helper encodes this whole object, so any array it reads must be allocated
				// first.
				return (gameConnect_raid_boss_sortie_end_Request(pDat, off, size, this));
			}

			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return (gameConnect_raid_boss_sortie_end_Response(pDat, off, size));
			}
		}

		//----------------------------------------------
		//レイドボス増援終了処理　レスポンス
		//----------------------------------------------
		public class raid_boss_sortie_end_R : GameConnect.GssProtocolBase
		{
			public byte success;						//サーバ処理判定
			/// <summary>
			/// total_cord_num is a short. total_cord_array is sized separately by
			/// make_total_cord_array.
			/// </summary>
			public short total_cord_num;				//合計の贈り物の数
			public present_data[] total_cord_array;		//合計の贈り物の情報
			public int exp;								//メインキャラの経験値
			public int capital;							//獲得GJ
			public short event_id;						//イベントのID
			public int get_point;						//今回ラストアタックのユーザが獲得したポイント
			public string total_point;					//今回ラストアタックのユーザが獲得した全ての合計ポイント
			/// <summary>
			/// Nothing is pre-allocated, so total_cord_array stays null until sized.
			/// </summary>
			public raid_boss_sortie_end_R() : base(GAMECONNECT_CMDID.GAMECONNECT_RAID_BOSS_SORTIE_END_RESPONSE)
			{
			}
			
			/// <summary>
			/// Fills each slot with a new present_data, replacing any earlier array.
			/// </summary>
			public void make_total_cord_array(int count)
			{
				total_cord_array = new present_data[count];
				for(int i = 0; i < count; i++)
				{
					total_cord_array[i] = new present_data();
				}
			}
		}
		//======================================================
		// get_friend_leader
		//======================================================
	//----------------------------------------------
		//フレンドリーダー情報取得処理
		//----------------------------------------------

		//----------------------------------------------
		//フレンドリーダー情報取得処理　リクエスト
		//----------------------------------------------
		public class get_friend_leader_Q : GameConnect.GssProtocolBase
		{
			public int user_id;							//ユーザid本部コンソールからもらうID
			public get_friend_leader_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_FRIEND_LEADER_REQUEST)
			{
			}

			protected override string connect_getURL()
			{
				return ("get_friend_leader");
			}

			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return (gameConnect_get_friend_leader_Request(pDat, off, size, this));
			}

			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return (gameConnect_get_friend_leader_Response(pDat, off, size));
			}
		}

		//----------------------------------------------
		//フレンドリーダー情報取得処理　レスポンス
		//----------------------------------------------
		public class get_friend_leader_R : GameConnect.GssProtocolBase
		{
			public byte success;						//サーバ処理判定
			/// <summary>
			/// num is a byte count for the eleven per-friend arrays below, each allocated by its
			/// own make_ method.
			/// </summary>
			public byte num;							//ＤＢから取得したフレンドリーダー数
			public int[] friend_id;						//フレンドのユーザーid
			public int[] unit_id_array;					//フレンドリーダー機体ID
			public short[] unit_level_array;			//フレンドリーダー機体レベル
			public int[] unit_op_array;					//フレンドリーダー機体のオプションパーツ情報
			public int[] character_id_array;			//フレンドリーダーメインキャラクターID
			public short[] character_level_array;		//フレンドリーダーメインキャラクターレベル
			public string[] friend_name;				//フレンド名
			public int[] sub_character_id_array;		//フレンドリーダーサブキャラクターID
			public byte[] gj_info;						//gジーンセット情報
			public byte[] wakaba_mark;					//わかばマーク(0:オフ 1:オン)
			public string[] login_time;					//最終ログイン時間
			public get_friend_leader_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_FRIEND_LEADER_RESPONSE)
			{
			}

			/// <summary>
			/// friend_id and the other int arrays start at zero for every entry.
			/// </summary>
			public void make_friend_id(int count)
			{
				friend_id = new int[count];
			}

			public void make_unit_id_array(int count)
			{
				unit_id_array = new int[count];
			}

			public void make_unit_level_array(int count)
			{
				unit_level_array = new short[count];
			}

			public void make_unit_op_array(int count)
			{
				unit_op_array = new int[count];
			}

			public void make_character_id_array(int count)
			{
				character_id_array = new int[count];
			}

			public void make_character_level_array(int count)
			{
				character_level_array = new short[count];
			}

			/// <summary>
			/// friend_name and login_time are string arrays whose slots start as null.
			/// </summary>
			public void make_friend_name(int count)
			{
				friend_name = new string[count];
			}

			public void make_sub_character_id_array(int count)
			{
				sub_character_id_array = new int[count];
			}

			/// <summary>
			/// gj_info and wakaba_mark each hold one byte per friend. Sizing them from num keeps
			/// each friend's index lined up with the other arrays.
			/// </summary>
			public void make_gj_info(int count)
			{
				gj_info = new byte[count];
			}

			public void make_wakaba_mark(int count)
			{
				wakaba_mark = new byte[count];
			}

			public void make_login_time(int count)
			{
				login_time = new string[count];
			}
			
		}
		//======================================================
		// get_guest_leader
		//======================================================
	//----------------------------------------------
		//ゲストリーダー情報取得処理
		//----------------------------------------------

		//----------------------------------------------
		//ゲストリーダー情報取得処理　リクエスト
		//----------------------------------------------
		public class get_guest_leader_Q : GameConnect.GssProtocolBase
		{
			public int user_id;							//ユーザid本部コンソールからもらうID
			public get_guest_leader_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_GUEST_LEADER_REQUEST)
			{
			}

			protected override string connect_getURL()
			{
				return ("get_guest_leader");
			}

			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return (gameConnect_get_guest_leader_Request(pDat, off, size, this));
			}

			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return (gameConnect_get_guest_leader_Response(pDat, off, size));
			}
		}

		//----------------------------------------------
		//ゲストリーダー情報取得処理　レスポンス
		//----------------------------------------------
		public class get_guest_leader_R : GameConnect.GssProtocolBase
		{
			public byte success;						//サーバ処理判定
			/// <summary>
			/// Same layout as get_friend_leader_R but without gj_info, so it has ten parallel
			/// arrays sized independently.
			/// </summary>
			public byte num;							//ＤＢから取得したゲストリーダー数
			public int[] guest_id;						//ゲストのユーザーid
			public int[] unit_id_array;					//ゲストリーダー機体ID
			public short[] unit_level_array;			//ゲストリーダーの機体レベル
			public int[] unit_op_array;					//ゲストリーダー機体のオプションパーツ情報
			public int[] character_id_array;			//ゲストリーダーメインキャラクターID
			public short[] character_level_array;		//ゲストリーダーメインキャラクターレベル
			public string[] guest_name;					//ゲスト名
			public int[] sub_character_id_array;		//ゲストリーダーサブキャラクターID
			public byte[] wakaba_mark;					//(0:非表示 1:表示　)
			public string[] login_time;					//最終ログイン時間
			public get_guest_leader_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_GUEST_LEADER_RESPONSE)
			{
			}

			/// <summary>
			/// guest_id replaces friend_id. The other allocators match the friend leader reply one
			/// for one.
			/// </summary>
			public void make_guest_id(int count)
			{
				guest_id = new int[count];
			}

			public void make_unit_id_array(int count)
			{
				unit_id_array = new int[count];
			}

			public void make_unit_level_array(int count)
			{
				unit_level_array = new short[count];
			}

			public void make_unit_op_array(int count)
			{
				unit_op_array = new int[count];
			}

			public void make_character_id_array(int count)
			{
				character_id_array = new int[count];
			}

			public void make_character_level_array(int count)
			{
				character_level_array = new short[count];
			}

			/// <summary>
			/// guest_name slots start as null strings until decoded.
			/// </summary>
			public void make_guest_name(int count)
			{
				guest_name = new string[count];
			}

			public void make_sub_character_id_array(int count)
			{
				sub_character_id_array = new int[count];
			}

			/// <summary>
			/// wakaba_mark holds one byte per guest, zero until decoded.
			/// </summary>
			public void make_wakaba_mark(int count)
			{
				wakaba_mark = new byte[count];
			}

			public void make_login_time(int count)
			{
				login_time = new string[count];
			}
		}
		//======================================================
		// quest_start
		//======================================================
	//----------------------------------------------
		//クエスト開始処理
		//----------------------------------------------

		//----------------------------------------------
		//クエスト開始処理　リクエスト
		//----------------------------------------------
		public class quest_start_Q : GameConnect.GssProtocolBase
		{
			public int user_id;							//ユーザid本部コンソールからもらうID
			public string ticket_id;					//チケットid
			public int use_en;							//使用EN
			public string stage_id;						//ステージ質問時に返されたID（この情報で不正チェックする）
			/// <summary>
			/// now_en and event_id are shorts and hardmode is a byte, which limits the range of
			/// values each can carry.
			/// </summary>
			public short now_en;						//EN回復の時に使用
			public byte hardmode;						//出撃する難易度
			public short event_id;						//イベントのID
			public int excavation_friend_id;			//発掘ミッションで利用するフレンドのユーザid
			public quest_start_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_QUEST_START_REQUEST)
			{
			}

			protected override string connect_getURL()
			{
				return ("quest_start");
			}

			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				// Passes this object so the helper can encode all eight quest start fields into
				// pDat from off.
				return (gameConnect_quest_start_Request(pDat, off, size, this));
			}

			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				// The decoded reply comes back typed only as GssProtocolBase.
				return (gameConnect_quest_start_Response(pDat, off, size));
			}
		}
	}
}
