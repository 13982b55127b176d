/*
 * Converts between GameConnectProt request and response objects and a flat byte buffer for one
 * group of server calls. The calls cover the player record, per-kind and full lists of units,
 * ships, characters, option parts and items, loading and saving forces, and unit disposal. Each
 * *_Request method casts the incoming GssProtocolBase to its _Q type, appends fields at off
 * through GameConnectUtil encoders, and returns the offset after the last byte written. Each
 * *_Response method reads fields in a fixed order starting at off, advances off by the width of
 * each read, and returns a filled _R object. The methods share no state, so correctness rests only
 * on each side using the same field order and widths. Decoded strings are framed as a 4-byte
 * length followed by that many bytes.
 */
using UnityEngine;
using PrilaLio.GameConnect;

namespace PrilaLio
{
//: ユーザデータの取得
//: プロトコル　load_user_info
public partial class GameConnectProt : MonoBehaviour
{
	//***********************************
	//: プロトコル名：　load_user_info
	//: 	ユーザデータの取得
	//***********************************
	//サーバからのレスポンス応答
	public static GameConnect.GssProtocolBase gameConnect_load_user_info_Response( byte[] pDat, int off, int size)
	{
		// bActive becomes true only after the last field has been read. The finally block uses it
		// to tell a finished decode from one that a reader cut short.
		bool bActive = false;
		// idtmp holds each string's 4-byte length prefix. It is reused for every string field, so
		// it is meaningful only right after the prefix is read.
		int idtmp;
		GameConnectProt.load_user_info_R recv=null;

		// Every read sits inside try, so the finally below runs both when decoding finishes and
		// when a GameConnectUtil reader throws.
		try{
			// Reading starts at the caller's off with a 1-byte success flag. Let N, E and O be the
			// three string lengths; a complete response spans 77 + N + E + O bytes: 1 flag plus 76
			// fixed bytes in the single record plus the string bodies. For example, a 5-byte name
			// and two empty strings give 82 bytes.
			recv = new GameConnectProt.load_user_info_R();
			//: 成功(0 : 失敗、その他:成功)
			recv.success = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;

			// The loop runs exactly once and writes into info[0]. No array is built here, unlike
			// the list decoders below, so recv.info must already hold a usable element at index 0
			// after construction, or the first assignment throws.
			for(int i=0; i<1; i++){
				//: player_id
				recv.info[i].player_id = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				//: player_name-size
				idtmp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				// A length of zero or less leaves player_name unset and skips no body bytes, so
				// off moves only past the 4-byte prefix. A positive length hands exactly idtmp
				// bytes to mekeString and then skips them. Note that mekeString gets idtmp as its
				// size argument, while the fixed-width readers all get the unchanged size.
				if(idtmp>0){
					//: player_name-buff
					recv.info[i].player_name = GameConnectUtil.mekeString( pDat, off, idtmp ); off+=idtmp;
				}
				//: bases_level
				recv.info[i].bases_level = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
				//: bases_exp
				recv.info[i].bases_exp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				//: bases_next_exp
				recv.info[i].bases_next_exp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				//: action_en
				recv.info[i].action_en = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
				//: capital
				recv.info[i].capital = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				//: money
				recv.info[i].money = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				//: colosseum_ticket
				recv.info[i].colosseum_ticket = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
				//: free_ticket
				recv.info[i].free_ticket = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
				//: gold_ticket
				recv.info[i].gold_ticket = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
				//: design_num
				recv.info[i].design_num = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
				//: guild_id
				recv.info[i].guild_id = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				//: colosseum_level
				recv.info[i].colosseum_level = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				//: colosseum_exp
				recv.info[i].colosseum_exp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				//: colosseum_win
				recv.info[i].colosseum_win = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				//: gj_point
				recv.info[i].gj_point = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
				//: en_end_time-size
				idtmp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				// Same framing rule as player_name. When the prefix is zero or negative,
				// en_end_time keeps whatever value the new object was built with.
				if(idtmp>0){
					//: en_end_time-buff
					recv.info[i].en_end_time = GameConnectUtil.mekeString( pDat, off, idtmp ); off+=idtmp;
				}
				//: free_fm_ticket
				recv.info[i].free_fm_ticket = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
				//: paid_fm_ticket
				recv.info[i].paid_fm_ticket = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
				//: background_id
				recv.info[i].background_id = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
				//: operator_id
				recv.info[i].operator_id = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				//: operator_item_id-size
				idtmp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				// The three strings are the only variable-length parts of this record. Every field
				// read after each one sits later in pDat by that string's length.
				if(idtmp>0){
					//: operator_item_id-buff
					recv.info[i].operator_item_id = GameConnectUtil.mekeString( pDat, off, idtmp ); off+=idtmp;
				}
				//: platinum_ticket
				recv.info[i].platinum_ticket = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
				//: g_point
				recv.info[i].g_point = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
				//: g_challenge_storage
				recv.info[i].g_challenge_storage = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
			}

			// Reached only after g_challenge_storage, the last field, has been read without an
			// exception.
			bActive = true;
		}finally{
			// There is no catch, so an exception from any reader still leaves this method.
			// Clearing recv here changes only the local, and the return below is reached only when
			// every read completed.
			if(bActive==false){
				recv = null;
			}
		}
		// The final off is not returned, so this method does not tell the caller how many bytes
		// the response occupied.
		return recv;
	}


	//: ユニット一覧の取得
	//: プロトコル　load_unit_list
	//***********************************
	//: プロトコル名：　load_unit_list
	//: 	ユニット一覧の取得
	//***********************************
	//サーバへのリクエスト出力
	public static int gameConnect_load_unit_list_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
	{
		// Callers must pass a load_unit_list_Q. Any other GssProtocolBase makes this cast throw
		// InvalidCastException before anything is written to pDat.
		GameConnectProt.load_unit_list_Q rpc = (GameConnectProt.load_unit_list_Q)_c;
		//: 会員ID
		off += GameConnectUtil.e_int2byte( pDat, off, size, rpc.user_id);
		//: データ数
		off += GameConnectUtil.e_short2byte( pDat, off, size, rpc.num);
		//: ユニット一意キー
		off += GameConnectUtil.e_string2byte( pDat, off, size, rpc.user_item_ids);
		// Setting rpc and _c to null changes only these local references. The object the caller
		// passed in is untouched and still usable afterwards. The same holds for every encoder
		// below.
		rpc = null;
		_c = null;
		// The returned value is the starting off plus every count the encoders reported, so it is
		// the next free position in pDat for whatever the caller writes next.
		return off;
	}
	//サーバからのレスポンス応答
	public static GameConnect.GssProtocolBase gameConnect_load_unit_list_Response( byte[] pDat, int off, int size)
	{
		bool bActive = false;
		int idtmp;
		GameConnectProt.load_unit_list_R recv=null;

		try{
			// The header is a 1-byte success flag followed by a 2-byte entry count, so the first
			// entry begins 3 bytes after the starting off.
			recv = new GameConnectProt.load_unit_list_R();
			//: 成功(0 : 失敗、その他:成功)
			recv.success = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
			//: データ数
			recv.num = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;

			// make_unit_array must run with the decoded count before the loop, because the loop
			// indexes unit_array[i] for i from 0 to num - 1. A num of zero or below skips the loop
			// entirely, leaving only the 3 header bytes consumed.
			recv.make_unit_array(recv.num);
			// Each unit entry takes 21 bytes plus its key length: 4 prefix, 4 unit_id, 2 level, 1
			// lasting, 4 exp, 1 level_cap, 1 new_flag, 1 develop_flag, 1 lock_flag and 2 status.
			// For example, two entries with 8-byte keys occupy 3 + 2 × 29 = 61 bytes after the
			// starting off.
			for(int i=0; i<recv.num; i++){
				//: ユニットユーザ一意キー-size
				idtmp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				// An empty or negative key length leaves user_item_id unset for this entry. The
				// fixed fields that follow are still read at the next position.
				if(idtmp>0){
					//: ユニットユーザ一意キー-buff
					recv.unit_array[i].user_item_id = GameConnectUtil.mekeString( pDat, off, idtmp ); off+=idtmp;
				}
				//: ユニットID
				recv.unit_array[i].unit_id = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				//: ユニットLv
				recv.unit_array[i].unit_level = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
				//: ユニット耐久値
				recv.unit_array[i].unit_lasting = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
				//: 所持経験値
				recv.unit_array[i].unit_exp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				//: 最大到達Lv
				recv.unit_array[i].level_cap = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
				//: 新着
				recv.unit_array[i].new_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
				//: 育成フラグ
				recv.unit_array[i].develop_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
				//: 鍵使用フラグ
				recv.unit_array[i].lock_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
				//: お気に入り
				recv.unit_array[i].status = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
			}

			// Set only after all num entries have been read in order.
			bActive = true;
		}finally{
			if(bActive==false){
				recv = null;
			}
		}
		// The declared return type is GssProtocolBase, so the concrete load_unit_list_R has to be
		// recovered by a cast on the receiving side.
		return recv;
	}


	//: 戦艦一覧の取得
	//: プロトコル　load_ship_list
	//***********************************
	//: プロトコル名：　load_ship_list
	//: 	戦艦一覧の取得
	//***********************************
	//サーバへのリクエスト出力
	public static int gameConnect_load_ship_list_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
	{
		// Wire order is user_id, then num through e_short2byte, then num strings from
		// user_item_ids in index order.
		GameConnectProt.load_ship_list_Q rpc = (GameConnectProt.load_ship_list_Q)_c;
		//: 会員ID
		off += GameConnectUtil.e_int2byte( pDat, off, size, rpc.user_id);
		//: データ数
		off += GameConnectUtil.e_short2byte( pDat, off, size, rpc.num);
		//: 戦艦一意キー
		for(int i=0; i<rpc.num; i++){
			// Indexes user_item_ids from 0 to num - 1, so the array must hold at least num
			// entries. A shorter array throws IndexOutOfRangeException after user_id and num are
			// already in pDat.
			off += GameConnectUtil.e_string2byte( pDat, off, size, rpc.user_item_ids[i]);
		}
		rpc = null;
		_c = null;
		return off;
	}
	//サーバからのレスポンス応答
	public static GameConnect.GssProtocolBase gameConnect_load_ship_list_Response( byte[] pDat, int off, int size)
	{
		bool bActive = false;
		int idtmp;
		GameConnectProt.load_ship_list_R recv=null;

		try{
			recv = new GameConnectProt.load_ship_list_R();
			//: 成功(0 : 失敗、その他:成功)
			recv.success = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
			//: データ数
			recv.num = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;

			// Ship entries match the unit layout field for field, including develop_flag, so each
			// entry takes the same 21 bytes plus key length.
			recv.make_ship_array(recv.num);
			for(int i=0; i<recv.num; i++){
				//: 戦艦ユーザ一意キー-size
				idtmp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				// A zero-length key advances off by 4 only. An entry with an empty key therefore
				// uses exactly 21 bytes.
				if(idtmp>0){
					//: 戦艦ユーザ一意キー-buff
					recv.ship_array[i].user_item_id = GameConnectUtil.mekeString( pDat, off, idtmp ); off+=idtmp;
				}
				//: 戦艦ID
				recv.ship_array[i].battle_ship_id = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				//: 戦艦Lv
				recv.ship_array[i].battle_ship_level = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
				//: 戦艦耐久値
				recv.ship_array[i].battle_ship_lasting = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
				//: 所持経験値
				recv.ship_array[i].battle_ship_exp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				//: 最大到達Lv
				recv.ship_array[i].level_cap = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
				//: 新着
				recv.ship_array[i].new_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
				//: 育成フラグ
				recv.ship_array[i].develop_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
				//: 鍵使用フラグ
				recv.ship_array[i].lock_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
				//: お気に入り
				recv.ship_array[i].status = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
			}

			// Reached only when every ship entry was read.
			bActive = true;
		}finally{
			if(bActive==false){
				recv = null;
			}
		}
		return recv;
	}


	//: キャラ一覧の取得
	//: プロトコル　load_character_list
	//***********************************
	//: プロトコル名：　load_character_list
	//: 	キャラ一覧の取得
	//***********************************
	//サーバへのリクエスト出力
	public static int gameConnect_load_character_list_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
	{
		// Same wire order as the ship request: user_id, num as a short, then num strings from
		// user_item_ids. user_item_ids must hold at least num entries.
		GameConnectProt.load_character_list_Q rpc = (GameConnectProt.load_character_list_Q)_c;
		//: 会員ID
		off += GameConnectUtil.e_int2byte( pDat, off, size, rpc.user_id);
		//: データ数
		off += GameConnectUtil.e_short2byte( pDat, off, size, rpc.num);
		//: キャラ一意キー
		for(int i=0; i<rpc.num; i++){
			off += GameConnectUtil.e_string2byte( pDat, off, size, rpc.user_item_ids[i]);
		}
		rpc = null;
		_c = null;
		return off;
	}
	//サーバからのレスポンス応答
	public static GameConnect.GssProtocolBase gameConnect_load_character_list_Response( byte[] pDat, int off, int size)
	{
		bool bActive = false;
		int idtmp;
		GameConnectProt.load_character_list_R recv=null;

		try{
			recv = new GameConnectProt.load_character_list_R();
			//: 成功(0 : 失敗、その他:成功)
			recv.success = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
			//: データ数
			recv.num = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;

			// Character entries lack the develop_flag byte that unit and ship entries carry, so
			// each takes 20 bytes plus key length. Reading a character response with the unit
			// layout would shift every field after the first lock_flag.
			recv.make_character_array(recv.num);
			for(int i=0; i<recv.num; i++){
				//: キャラユーザ一意キー-size
				idtmp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				// Same framing rule: zero or negative length leaves user_item_id unset and
				// consumes only the prefix.
				if(idtmp>0){
					//: キャラユーザ一意キー-buff
					recv.character_array[i].user_item_id = GameConnectUtil.mekeString( pDat, off, idtmp ); off+=idtmp;
				}
				//: キャラID
				recv.character_array[i].character_id = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				//: キャラLv
				recv.character_array[i].character_level = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
				//: キャラ耐久値
				recv.character_array[i].character_lasting = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
				//: 所持経験値
				recv.character_array[i].character_exp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				//: 最大到達Lv
				recv.character_array[i].level_cap = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
				//: 新着
				recv.character_array[i].new_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
				//: 鍵使用フラグ
				recv.character_array[i].lock_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
				//: お気に入り
				recv.character_array[i].status = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
			}

			// Reached only after all character entries were decoded.
			bActive = true;
		}finally{
			if(bActive==false){
				recv = null;
			}
		}
		return recv;
	}


	//: オプションパーツ一覧の取得
	//: プロトコル　load_option_part_list
	//***********************************
	//: プロトコル名：　load_option_part_list
	//: 	オプションパーツ一覧の取得
	//***********************************
	//サーバへのリクエスト出力
	public static int gameConnect_load_option_part_list_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
	{
		// Wire order is user_id, num as a short, then num option part keys. The loop below reads
		// num entries from user_item_ids.
		GameConnectProt.load_option_part_list_Q rpc = (GameConnectProt.load_option_part_list_Q)_c;
		//: 会員ID
		off += GameConnectUtil.e_int2byte( pDat, off, size, rpc.user_id);
		//: データ数
		off += GameConnectUtil.e_short2byte( pDat, off, size, rpc.num);
		//: オプションパーツ一意キー
		for(int i=0; i<rpc.num; i++){
			off += GameConnectUtil.e_string2byte( pDat, off, size, rpc.user_item_ids[i]);
		}
		rpc = null;
		_c = null;
		return off;
	}
	//サーバからのレスポンス応答
	public static GameConnect.GssProtocolBase gameConnect_load_option_part_list_Response( byte[] pDat, int off, int size)
	{
		bool bActive = false;
		int idtmp;
		GameConnectProt.load_option_part_list_R recv=null;

		try{
			recv = new GameConnectProt.load_option_part_list_R();
			//: 成功(0 : 失敗、その他:成功)
			recv.success = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
			//: データ数
			recv.num = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;

			// Option part entries are the shortest framed records. Each is a 4-byte prefix, 4-byte
			// option_part_id, 1 lasting byte, 1 new_flag byte and 2-byte status, 12 bytes plus key
			// length, with no level, exp or lock fields.
			recv.make_option_part_array(recv.num);
			for(int i=0; i<recv.num; i++){
				//: OPユーザ一意キー-size
				idtmp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				// An unset key still leaves the 8 fixed bytes of this entry to be read.
				if(idtmp>0){
					//: OPユーザ一意キー-buff
					recv.option_part_array[i].user_item_id = GameConnectUtil.mekeString( pDat, off, idtmp ); off+=idtmp;
				}
				//: OPID
				recv.option_part_array[i].option_part_id = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				//: OP耐久値
				recv.option_part_array[i].option_part_lasting = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
				//: 新着
				recv.option_part_array[i].new_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
				//: お気に入り
				recv.option_part_array[i].status = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
			}

			bActive = true;
		}finally{
			if(bActive==false){
				recv = null;
			}
		}
		return recv;
	}


	//: アイテム一覧の取得
	//: プロトコル　load_item_list
	//***********************************
	//: プロトコル名：　load_item_list
	//: 	アイテム一覧の取得
	//***********************************
	//サーバへのリクエスト出力
	public static int gameConnect_load_item_list_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
	{
		// Same request shape as the other per-kind lists: user_id, num as a short, then num
		// strings from user_item_ids.
		GameConnectProt.load_item_list_Q rpc = (GameConnectProt.load_item_list_Q)_c;
		//: 会員ID
		off += GameConnectUtil.e_int2byte( pDat, off, size, rpc.user_id);
		//: データ数
		off += GameConnectUtil.e_short2byte( pDat, off, size, rpc.num);
		//: アイテム一意キー
		for(int i=0; i<rpc.num; i++){
			off += GameConnectUtil.e_string2byte( pDat, off, size, rpc.user_item_ids[i]);
		}
		rpc = null;
		_c = null;
		return off;
	}
	//サーバからのレスポンス応答
	public static GameConnect.GssProtocolBase gameConnect_load_item_list_Response( byte[] pDat, int off, int size)
	{
		// No idtmp is declared because item entries carry no strings.
		bool bActive = false;
		GameConnectProt.load_item_list_R recv=null;

		try{
			recv = new GameConnectProt.load_item_list_R();
			//: 成功(0 : 失敗、その他:成功)
			recv.success = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
			//: データ数
			recv.num = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;

			// Each item entry is a fixed 9 bytes: 4 num, 4 item_id and 1 new_flag. A response with
			// num entries is therefore exactly 3 + 9 × num bytes; num = 2 gives 21.
			// item_array[i].num is the entry's own field, separate from the header count recv.num.
			recv.make_item_array(recv.num);
			for(int i=0; i<recv.num; i++){
				//: 所持数
				recv.item_array[i].num = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				//: アイテムID
				recv.item_array[i].item_id = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				//: 新着
				recv.item_array[i].new_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
			}

			bActive = true;
		}finally{
			if(bActive==false){
				recv = null;
			}
		}
		return recv;
	}


	//: 小隊一覧の取得
	//: プロトコル　load_force
	//***********************************
	//: プロトコル名：　load_force
	//: 	小隊一覧の取得
	//***********************************
	//サーバへのリクエスト出力
	public static int gameConnect_load_force_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
	{
		// Only user_id is sent. This request carries no count or keys.
		GameConnectProt.load_force_Q rpc = (GameConnectProt.load_force_Q)_c;
		//: 会員ID
		off += GameConnectUtil.e_int2byte( pDat, off, size, rpc.user_id);
		rpc = null;
		_c = null;
		return off;
	}
	//サーバからのレスポンス応答
	public static GameConnect.GssProtocolBase gameConnect_load_force_Response( byte[] pDat, int off, int size)
	{
		bool bActive = false;
		int idtmp;
		GameConnectProt.load_force_R recv=null;

		try{
			// The response header is the same 1-byte flag and 2-byte count used by the list
			// decoders.
			recv = new GameConnectProt.load_force_R();
			//: 成功(0 : 失敗、その他:成功)
			recv.success = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
			//: データ数
			recv.num = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;

			// make_force sizes force to num before the loop. Each force entry must already carry
			// arrays with at least 6, 15 and 6 slots, because the nested loops below write into
			// them by index.
			recv.make_force(recv.num);
			// Each force entry is 34 length-framed strings plus one byte. In order: 6 unit keys,
			// 15 character keys, 6 option part keys, then the ship key, ship character, ship
			// option part, leader unit, leader character and leader option part, then the
			// force_index byte and force_id. With every string empty, an entry is 34 × 4 + 1 = 137
			// bytes.
			for(int i=0; i<recv.num; i++){
				//: ユニットユーザ一意キー
				for(int k=0; k<6; k++){
					//: w-size
					idtmp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
					// Slots whose length is zero or less keep their prior value, so a partly
					// filled force comes back with gaps at those indexes rather than with later
					// keys moved forward.
					if(idtmp>0){
						//: w-buff
						recv.force[i].unit_user_item_ids[k] = GameConnectUtil.mekeString( pDat, off, idtmp ); off+=idtmp;
					}
				}
				//: キャラユーザ一意キー
				for(int k=0; k<15; k++){
					//: w-size
					idtmp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
					// The 15 character slots follow directly after the 6 unit slots. Their count
					// must match the sender's exactly, or every later field is read from the wrong
					// place.
					if(idtmp>0){
						//: w-buff
						recv.force[i].character_user_item_ids[k] = GameConnectUtil.mekeString( pDat, off, idtmp ); off+=idtmp;
					}
				}
				//: オプションパーツユーザ一意キー
				for(int k=0; k<6; k++){
					//: w-size
					idtmp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
					// Six option part slots, with the same gap rule as the unit and character
					// slots.
					if(idtmp>0){
						//: w-buff
						recv.force[i].option_part_user_item_ids[k] = GameConnectUtil.mekeString( pDat, off, idtmp ); off+=idtmp;
					}
				}
				//: 戦艦ユーザ一意キー-size
				idtmp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				// The six single keys from here to leader_option_part are read one after another,
				// each with its own 4-byte prefix.
				if(idtmp>0){
					//: 戦艦ユーザ一意キー-buff
					recv.force[i].ship_user_item_id = GameConnectUtil.mekeString( pDat, off, idtmp ); off+=idtmp;
				}
				//: 旗艦搭乗キャラユーザ一意キー-size
				idtmp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				if(idtmp>0){
					//: 旗艦搭乗キャラユーザ一意キー-buff
					recv.force[i].ship_character_user_item_id = GameConnectUtil.mekeString( pDat, off, idtmp ); off+=idtmp;
				}
				//: 旗艦装備OPパーツユーザ一意キー-size
				idtmp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				if(idtmp>0){
					//: 旗艦装備OPパーツユーザ一意キー-buff
					recv.force[i].ship_option_part_user_item_id = GameConnectUtil.mekeString( pDat, off, idtmp ); off+=idtmp;
				}
				//: リーダーユニットID-size
				idtmp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				// leader_id, leader_character_id and leader_option_part are decoded as strings,
				// not as fixed-width integers.
				if(idtmp>0){
					//: リーダーユニットID-buff
					recv.force[i].leader_id = GameConnectUtil.mekeString( pDat, off, idtmp ); off+=idtmp;
				}
				//: リーダー搭乗キャラID-size
				idtmp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				if(idtmp>0){
					//: リーダー搭乗キャラID-buff
					recv.force[i].leader_character_id = GameConnectUtil.mekeString( pDat, off, idtmp ); off+=idtmp;
				}
				//: リーダー装備OPパーツID-size
				idtmp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				if(idtmp>0){
					//: リーダー装備OPパーツID-buff
					recv.force[i].leader_option_part = GameConnectUtil.mekeString( pDat, off, idtmp ); off+=idtmp;
				}
				//: 小隊のインデックス
				recv.force[i].force_index = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
				//: 小隊ID-size
				idtmp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				// force_id is the last field, read after the 1-byte force_index. An offset error
				// anywhere earlier in the entry surfaces here or in the next entry's unit keys.
				if(idtmp>0){
					//: 小隊ID-buff
					recv.force[i].force_id = GameConnectUtil.mekeString( pDat, off, idtmp ); off+=idtmp;
				}
			}

			// Reached only after every force entry was read.
			bActive = true;
		}finally{
			if(bActive==false){
				recv = null;
			}
		}
		return recv;
	}


	//: 小隊の保存
	//: プロトコル　save_force
	//***********************************
	//: プロトコル名：　save_force
	//: 	小隊の保存
	//***********************************
	//サーバへのリクエスト出力
	public static int gameConnect_save_force_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
	{
		// Wire order is user_id, the ticket_id string, num as a short, then one force per index.
		// Each force is written in the same field order that load_force_Response reads.
		GameConnectProt.save_force_Q rpc = (GameConnectProt.save_force_Q)_c;
		//: 会員ID
		off += GameConnectUtil.e_int2byte( pDat, off, size, rpc.user_id);
		//: チケットID
		off += GameConnectUtil.e_string2byte( pDat, off, size, rpc.ticket_id);
		//: データ数
		off += GameConnectUtil.e_short2byte( pDat, off, size, rpc.num);
		// Loops over num, so force must hold at least num entries. Each entry needs 6, 15 and 6
		// elements in its three key arrays. A shorter array throws partway through, after earlier
		// bytes are already in pDat.
		for(int i=0; i<rpc.num; i++){
			//: ユニットユーザ一意キー
			for(int k=0; k<6; k++){
				// Unit keys are written in slot order 0 to 5, matching the read loop.
				off += GameConnectUtil.e_string2byte( pDat, off, size, rpc.force[i].unit_user_item_ids[k]);
			}
			//: キャラユーザ一意キー
			for(int k=0; k<15; k++){
				// All 15 character slots are written even when some are unset. Their values go to
				// e_string2byte as they are.
				off += GameConnectUtil.e_string2byte( pDat, off, size, rpc.force[i].character_user_item_ids[k]);
			}
			//: オプションパーツユーザ一意キー
			for(int k=0; k<6; k++){
				// Six option part slots, then the single keys below.
				off += GameConnectUtil.e_string2byte( pDat, off, size, rpc.force[i].option_part_user_item_ids[k]);
			}
			//: 戦艦ユーザ一意キー
			off += GameConnectUtil.e_string2byte( pDat, off, size, rpc.force[i].ship_user_item_id);
			//: 旗艦搭乗キャラユーザ一意キー
			off += GameConnectUtil.e_string2byte( pDat, off, size, rpc.force[i].ship_character_user_item_id);
			//: 旗艦装備OPパーツユーザ一意キー
			off += GameConnectUtil.e_string2byte( pDat, off, size, rpc.force[i].ship_option_part_user_item_id);
			//: リーダーユニットID
			off += GameConnectUtil.e_string2byte( pDat, off, size, rpc.force[i].leader_id);
			//: リーダー搭乗キャラID
			off += GameConnectUtil.e_string2byte( pDat, off, size, rpc.force[i].leader_character_id);
			//: リーダー装備OPパーツID
			off += GameConnectUtil.e_string2byte( pDat, off, size, rpc.force[i].leader_option_part);
			//: 小隊のインデックス
			off += GameConnectUtil.e_byte2byte( pDat, off, size, rpc.force[i].force_index);
			//: 小隊ID
			off += GameConnectUtil.e_string2byte( pDat, off, size, rpc.force[i].force_id);
		}
		// Locals are cleared as in the other encoders, and the caller's save_force_Q is left as it
		// was.
		rpc = null;
		_c = null;
		return off;
	}
	//サーバからのレスポンス応答
	public static GameConnect.GssProtocolBase gameConnect_save_force_Response( byte[] pDat, int off, int size)
	{
		// The response is only the success byte, so no idtmp is declared.
		bool bActive = false;
		GameConnectProt.save_force_R recv=null;

		try{
			recv = new GameConnectProt.save_force_R();
			//: 成功(0 : 失敗、その他:成功)
			recv.success = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;

			// Reached once the single success byte has been read.
			bActive = true;
		}finally{
			if(bActive==false){
				recv = null;
			}
		}
		return recv;
	}


	//: 全ユニット一覧の取得
	//: プロトコル　load_all_unit_list
	//***********************************
	//: プロトコル名：　load_all_unit_list
	//: 	全ユニット一覧の取得
	//***********************************
	//サーバへのリクエスト出力
	public static int gameConnect_load_all_unit_list_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
	{
		// Only user_id is sent, so the request is the same fixed size regardless of how many units
		// come back.
		GameConnectProt.load_all_unit_list_Q rpc = (GameConnectProt.load_all_unit_list_Q)_c;
		//: 会員ID
		off += GameConnectUtil.e_int2byte( pDat, off, size, rpc.user_id);
		rpc = null;
		_c = null;
		return off;
	}
	//サーバからのレスポンス応答
	public static GameConnect.GssProtocolBase gameConnect_load_all_unit_list_Response( byte[] pDat, int off, int size)
	{
		bool bActive = false;
		int idtmp;
		GameConnectProt.load_all_unit_list_R recv=null;

		try{
			recv = new GameConnectProt.load_all_unit_list_R();
			//: 成功(0 : 失敗、その他:成功)
			recv.success = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
			//: データ数
			recv.num = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;

			// The load_all_* decoders read the same entry layouts as their per-kind counterparts
			// above. Only the request differs, carrying user_id alone. Here each entry is again 21
			// bytes plus key length.
			recv.make_unit_array(recv.num);
			for(int i=0; i<recv.num; i++){
				//: ユニットユーザ一意キー-size
				idtmp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				if(idtmp>0){
					//: ユニットユーザ一意キー-buff
					recv.unit_array[i].user_item_id = GameConnectUtil.mekeString( pDat, off, idtmp ); off+=idtmp;
				}
				//: ユニットID
				recv.unit_array[i].unit_id = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				//: ユニットLv
				recv.unit_array[i].unit_level = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
				//: ユニット耐久値
				recv.unit_array[i].unit_lasting = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
				//: 所持経験値
				recv.unit_array[i].unit_exp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				//: 最大到達Lv
				recv.unit_array[i].level_cap = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
				//: 新着
				recv.unit_array[i].new_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
				//: 育成フラグ
				recv.unit_array[i].develop_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
				//: 鍵使用フラグ
				recv.unit_array[i].lock_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
				//: お気に入り
				recv.unit_array[i].status = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
			}

			// Reached only when every unit entry was read.
			bActive = true;
		}finally{
			if(bActive==false){
				recv = null;
			}
		}
		return recv;
	}


	//: 全戦艦一覧の取得
	//: プロトコル　load_all_ship_list
	//***********************************
	//: プロトコル名：　load_all_ship_list
	//: 	全戦艦一覧の取得
	//***********************************
	//サーバへのリクエスト出力
	public static int gameConnect_load_all_ship_list_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
	{
		// Only user_id is sent, with no count or keys.
		GameConnectProt.load_all_ship_list_Q rpc = (GameConnectProt.load_all_ship_list_Q)_c;
		//: 会員ID
		off += GameConnectUtil.e_int2byte( pDat, off, size, rpc.user_id);
		rpc = null;
		_c = null;
		return off;
	}
	//サーバからのレスポンス応答
	public static GameConnect.GssProtocolBase gameConnect_load_all_ship_list_Response( byte[] pDat, int off, int size)
	{
		bool bActive = false;
		int idtmp;
		GameConnectProt.load_all_ship_list_R recv=null;

		try{
			recv = new GameConnectProt.load_all_ship_list_R();
			//: 成功(0 : 失敗、その他:成功)
			recv.success = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
			//: データ数
			recv.num = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;

			// Same 21-byte-plus-key ship layout as load_ship_list, including develop_flag.
			recv.make_ship_array(recv.num);
			for(int i=0; i<recv.num; i++){
				//: 戦艦ユーザ一意キー-size
				idtmp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				if(idtmp>0){
					//: 戦艦ユーザ一意キー-buff
					recv.ship_array[i].user_item_id = GameConnectUtil.mekeString( pDat, off, idtmp ); off+=idtmp;
				}
				//: 戦艦ID
				recv.ship_array[i].battle_ship_id = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				//: 戦艦Lv
				recv.ship_array[i].battle_ship_level = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
				//: 戦艦耐久値
				recv.ship_array[i].battle_ship_lasting = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
				//: 所持経験値
				recv.ship_array[i].battle_ship_exp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				//: 最大到達Lv
				recv.ship_array[i].level_cap = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
				//: 新着
				recv.ship_array[i].new_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
				//: 育成フラグ
				recv.ship_array[i].develop_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
				//: 鍵使用フラグ
				recv.ship_array[i].lock_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
				//: お気に入り
				recv.ship_array[i].status = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
			}

			bActive = true;
		}finally{
			if(bActive==false){
				recv = null;
			}
		}
		return recv;
	}


	//: 全キャラ一覧の取得
	//: プロトコル　load_all_character_list
	//***********************************
	//: プロトコル名：　load_all_character_list
	//: 	全キャラ一覧の取得
	//***********************************
	//サーバへのリクエスト出力
	public static int gameConnect_load_all_character_list_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
	{
		// Only user_id is sent.
		GameConnectProt.load_all_character_list_Q rpc = (GameConnectProt.load_all_character_list_Q)_c;
		//: 会員ID
		off += GameConnectUtil.e_int2byte( pDat, off, size, rpc.user_id);
		rpc = null;
		_c = null;
		return off;
	}
	//サーバからのレスポンス応答
	public static GameConnect.GssProtocolBase gameConnect_load_all_character_list_Response( byte[] pDat, int off, int size)
	{
		bool bActive = false;
		int idtmp;
		GameConnectProt.load_all_character_list_R recv=null;

		try{
			recv = new GameConnectProt.load_all_character_list_R();
			//: 成功(0 : 失敗、その他:成功)
			recv.success = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
			//: データ数
			recv.num = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;

			// Same 20-byte-plus-key character layout as load_character_list, without develop_flag.
			recv.make_character_array(recv.num);
			for(int i=0; i<recv.num; i++){
				//: キャラユーザ一意キー-size
				idtmp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				if(idtmp>0){
					//: キャラユーザ一意キー-buff
					recv.character_array[i].user_item_id = GameConnectUtil.mekeString( pDat, off, idtmp ); off+=idtmp;
				}
				//: キャラID
				recv.character_array[i].character_id = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				//: キャラLv
				recv.character_array[i].character_level = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
				//: キャラ耐久値
				recv.character_array[i].character_lasting = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
				//: 所持経験値
				recv.character_array[i].character_exp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				//: 最大到達Lv
				recv.character_array[i].level_cap = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
				//: 新着
				recv.character_array[i].new_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
				//: 鍵使用フラグ
				recv.character_array[i].lock_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
				//: お気に入り
				recv.character_array[i].status = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
			}

			bActive = true;
		}finally{
			if(bActive==false){
				recv = null;
			}
		}
		return recv;
	}


	//: 全オプションパーツ一覧の取得
	//: プロトコル　load_all_option_part_list
	//***********************************
	//: プロトコル名：　load_all_option_part_list
	//: 	全オプションパーツ一覧の取得
	//***********************************
	//サーバへのリクエスト出力
	public static int gameConnect_load_all_option_part_list_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
	{
		// Only user_id is sent.
		GameConnectProt.load_all_option_part_list_Q rpc = (GameConnectProt.load_all_option_part_list_Q)_c;
		//: 会員ID
		off += GameConnectUtil.e_int2byte( pDat, off, size, rpc.user_id);
		rpc = null;
		_c = null;
		return off;
	}
	//サーバからのレスポンス応答
	public static GameConnect.GssProtocolBase gameConnect_load_all_option_part_list_Response( byte[] pDat, int off, int size)
	{
		bool bActive = false;
		int idtmp;
		GameConnectProt.load_all_option_part_list_R recv=null;

		try{
			recv = new GameConnectProt.load_all_option_part_list_R();
			//: 成功(0 : 失敗、その他:成功)
			recv.success = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
			//: データ数
			recv.num = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;

			// Same 12-byte-plus-key option part layout as load_option_part_list.
			recv.make_option_part_array(recv.num);
			for(int i=0; i<recv.num; i++){
				//: OPユーザ一意キー-size
				idtmp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				if(idtmp>0){
					//: OPユーザ一意キー-buff
					recv.option_part_array[i].user_item_id = GameConnectUtil.mekeString( pDat, off, idtmp ); off+=idtmp;
				}
				//: OPID
				recv.option_part_array[i].option_part_id = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				//: OP耐久値
				recv.option_part_array[i].option_part_lasting = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
				//: 新着
				recv.option_part_array[i].new_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
				//: お気に入り
				recv.option_part_array[i].status = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
			}

			bActive = true;
		}finally{
			if(bActive==false){
				recv = null;
			}
		}
		return recv;
	}


	//: 全アイテム一覧の取得
	//: プロトコル　load_all_item_list
	//***********************************
	//: プロトコル名：　load_all_item_list
	//: 	全アイテム一覧の取得
	//***********************************
	//サーバへのリクエスト出力
	public static int gameConnect_load_all_item_list_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
	{
		// Only user_id is sent.
		GameConnectProt.load_all_item_list_Q rpc = (GameConnectProt.load_all_item_list_Q)_c;
		//: 会員ID
		off += GameConnectUtil.e_int2byte( pDat, off, size, rpc.user_id);
		rpc = null;
		_c = null;
		return off;
	}
	//サーバからのレスポンス応答
	public static GameConnect.GssProtocolBase gameConnect_load_all_item_list_Response( byte[] pDat, int off, int size)
	{
		bool bActive = false;
		GameConnectProt.load_all_item_list_R recv=null;

		try{
			recv = new GameConnectProt.load_all_item_list_R();
			//: 成功(0 : 失敗、その他:成功)
			recv.success = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
			//: データ数
			recv.num = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;

			// Same fixed 9-byte item entries, so the response is 3 + 9 × num bytes.
			recv.make_item_array(recv.num);
			for(int i=0; i<recv.num; i++){
				//: 所持数
				recv.item_array[i].num = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				//: アイテムID
				recv.item_array[i].item_id = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				//: 新着
				recv.item_array[i].new_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;
			}

			bActive = true;
		}finally{
			if(bActive==false){
				recv = null;
			}
		}
		return recv;
	}


	//: ユニットの破棄
	//: プロトコル　disposal_unit
	//***********************************
	//: プロトコル名：　disposal_unit
	//: 	ユニットの破棄
	//***********************************
	//サーバへのリクエスト出力
	public static int gameConnect_disposal_unit_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
	{
		// Wire order is user_id, ticket_id, num, num keys from disposal_list, then capital. Unlike
		// the list requests, num is written with e_int2byte rather than e_short2byte, so its width
		// matches the int encoder's.
		GameConnectProt.disposal_unit_Q rpc = (GameConnectProt.disposal_unit_Q)_c;
		//: 会員ID
		off += GameConnectUtil.e_int2byte( pDat, off, size, rpc.user_id);
		//: チケットID
		off += GameConnectUtil.e_string2byte( pDat, off, size, rpc.ticket_id);
		//: データ数
		off += GameConnectUtil.e_int2byte( pDat, off, size, rpc.num);
		//: 破棄一意キー
		for(int i=0; i<rpc.num; i++){
			// disposal_list must hold at least num entries. capital is written only after the
			// loop, so it follows a variable-length run of keys.
			off += GameConnectUtil.e_string2byte( pDat, off, size, rpc.disposal_list[i]);
		}
		//: 所持資金
		off += GameConnectUtil.e_int2byte( pDat, off, size, rpc.capital);
		// Only the local references are cleared.
		rpc = null;
		_c = null;
		return off;
	}
	//サーバからのレスポンス応答
	public static GameConnect.GssProtocolBase gameConnect_disposal_unit_Response( byte[] pDat, int off, int size)
	{
		bool bActive = false;
		GameConnectProt.disposal_unit_R recv=null;

		try{
			// As with save_force, the response is a single success byte with nothing after it.
			recv = new GameConnectProt.disposal_unit_R();
			//: 成功(0 : 失敗、その他:成功)
			recv.success = GameConnectUtil.d_byte2byte( pDat, off, size ); off ++;

			bActive = true;
		}finally{
			if(bActive==false){
				recv = null;
			}
		}
		// Null is never produced here on the normal path, because the success byte is the only
		// read.
		return recv;
	}
};

}; // end of namespace
