/*
 * Packs client requests into byte buffers and unpacks server replies from them, one encode or
 * decode method per message. The messages cover mission cards, payment items, gacha history,
 * push-notification settings, ace unit and character lists, force formations, scenario progress
 * and login bonuses. Request encoders write each field through GameConnectUtil.e_* helpers, add
 * the returned byte count to the offset, and return the offset just past the last byte. Response
 * decoders read fields through GameConnectUtil.d_* helpers and advance the offset by hand: 1 for a
 * byte, 2 for a short, 4 for an int, and 4 plus the length for a length-prefixed string. The field
 * order in each method is the wire layout, so the reads and writes must stay in exactly this
 * sequence.
 */
using System.Xml.Serialization;
using UnityEngine;
using System.IO.Compression;
using System.Security.Cryptography;
using PrilaLio.GameConnect;

namespace PrilaLio {
    public partial class GameConnectProt : MonoBehaviour {

/// <summary>
/// Builds a get_g_mission_info_R from a success byte, a one-byte card count and then one
/// variable-length record per card. Every step adds to the local off, so any change to one field's
/// width shifts every later field. Example: a gcm_user_card_id of length 5 uses 4 bytes of length
/// plus 5 bytes of text, which is 9 bytes in all, before the state byte is read.
/// </summary>
public static GssProtocolBase gameConnect_get_g_mission_info_Response(byte[] pDat, int off, int size){
	bool isCreation = false;
	int str_len;
	
	get_g_mission_info_R	_c = null ;
	try{
		_c = new get_g_mission_info_R();
		
		//成否
		_c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
		off += 1;
		//GCMカード数
		_c.gcm_card_num = GameConnectUtil.d_byte2byte(pDat, off, size);
		off += 1;
		// The list is sized from the count just read, before any card data, so the loop below can
		// fill each slot by index.
		_c.make_gcm_card_data_list(_c.gcm_card_num);
		for(int i=0; i < _c.gcm_card_num; i++){
			//GCM user card id
			str_len = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			if(str_len > 0){
				_c.gcm_card_data_list[i].gcm_user_card_id =GameConnectUtil.mekeString(pDat, off, str_len);
				off += str_len;
			}
			
			//状態
			_c.gcm_card_data_list[i].state = GameConnectUtil.d_byte2byte(pDat, off, size);
			off += 1;
			
			//GCMランク
			_c.gcm_card_data_list[i].gcm_rank_id = GameConnectUtil.d_byte2byte(pDat, off, size);
			off += 1;
			
			//有効期限
			str_len = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			if(str_len > 0){
				_c.gcm_card_data_list[i].validity_time =GameConnectUtil.mekeString(pDat, off, str_len);
				off += str_len;
			}
			
			//limit_time
			str_len = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			if(str_len > 0){
				_c.gcm_card_data_list[i].limit_time =GameConnectUtil.mekeString(pDat, off, str_len);
				off += str_len;
			}
			
			//最終日
			str_len = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			if(str_len > 0){
				_c.gcm_card_data_list[i].end_time =GameConnectUtil.mekeString(pDat, off, str_len);
				off += str_len;
			}
			
			//１つのカードの最大リトライ可能回数
			_c.gcm_card_data_list[i].max_retry_num = GameConnectUtil.d_byte2byte(pDat, off, size);
			off += 1;
			
			//リトライ可能残り回数
			_c.gcm_card_data_list[i].retry_num = GameConnectUtil.d_byte2byte(pDat, off, size);
			off += 1;
			
			//報酬数
			_c.gcm_card_data_list[i].r_num = GameConnectUtil.d_byte2byte(pDat, off, size);
			off += 1;
			// Rewards are stored as columns, not as per-reward records: first all r_num item ids
			// (4 bytes each), then all r_num names, then all r_num counts (1 byte each). Example:
			// r_num = 2 with names of 3 and 4 bytes takes 8 + (7 + 8) + 2 = 25 bytes.
			_c.gcm_card_data_list[i].make_reward_appli_item_id(_c.gcm_card_data_list[i].r_num );
			for(int j=0; j < _c.gcm_card_data_list[i].r_num; j++){
				//Appli Item ID
				_c.gcm_card_data_list[i].reward_appli_item_id[j] = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
			}
			_c.gcm_card_data_list[i].make_reward_item_name(_c.gcm_card_data_list[i].r_num );
			for(int j=0; j < _c.gcm_card_data_list[i].r_num; j++){
				//Item Name
				str_len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				if(str_len > 0){
					_c.gcm_card_data_list[i].reward_item_name[j] =GameConnectUtil.mekeString(pDat, off, str_len);
					off += str_len;
				}
			}
			_c.gcm_card_data_list[i].make_reward_item_num(_c.gcm_card_data_list[i].r_num );
			for(int j=0; j < _c.gcm_card_data_list[i].r_num; j++){
				//報酬数
				_c.gcm_card_data_list[i].reward_item_num[j] = GameConnectUtil.d_byte2byte(pDat, off, size);
				off += 1;
			}
			
			//当選数
			_c.gcm_card_data_list[i].d_num = GameConnectUtil.d_byte2byte(pDat, off, size);
			off += 1;
			// d_num sets the size of four parallel columns in this order: max_win bytes, win
			// bytes, text strings, and then designation entries.
			_c.gcm_card_data_list[i].make_max_win(_c.gcm_card_data_list[i].d_num );
			for(int j=0; j < _c.gcm_card_data_list[i].d_num; j++){
				//max_win
				_c.gcm_card_data_list[i].max_win[j] = GameConnectUtil.d_byte2byte(pDat, off, size);
				off += 1;
			}
			
			_c.gcm_card_data_list[i].make_win(_c.gcm_card_data_list[i].d_num );
			for(int j=0; j < _c.gcm_card_data_list[i].d_num; j++){
				//win
				_c.gcm_card_data_list[i].win[j] = GameConnectUtil.d_byte2byte(pDat, off, size);
				off += 1;
			}
			
			//テキスト
			_c.gcm_card_data_list[i].make_text(_c.gcm_card_data_list[i].d_num );
			for(int j=0; j < _c.gcm_card_data_list[i].d_num; j++){
				//text
				str_len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				if(str_len > 0){
					_c.gcm_card_data_list[i].text[j] =GameConnectUtil.mekeString(pDat, off, str_len);
					off += str_len;
				}
			}
			
			//肩書き用配列
			_c.gcm_card_data_list[i].make_designation_array(_c.gcm_card_data_list[i].d_num);
			for(int j=0; j < _c.gcm_card_data_list[i].d_num; j++){
				//data_num
				_c.gcm_card_data_list[i].designation_array[j].num = GameConnectUtil.d_byte2byte(pDat, off, size);
				off += 1;
				_c.gcm_card_data_list[i].designation_array[j].make_appli_item_id(_c.gcm_card_data_list[i].designation_array[j].num);
				for(int k=0; k < _c.gcm_card_data_list[i].designation_array[j].num; k++){
					//appli_item_id
					_c.gcm_card_data_list[i].designation_array[j].appli_item_id[k] = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
				}
			}
		}
		
		// isCreation becomes true only after the last field has been read. If a helper throws
		// earlier, the finally block clears the local, and the exception still reaches the caller,
		// so no partly filled reply is returned.
		isCreation = true;
		return _c;
	} finally{
		if(isCreation == false){
			_c = null ;
		}
	}
}
/// <summary>
/// Encodes the user id as an int and then the OS type as a byte. The return value is the offset
/// just past the OS type, so the caller can see how much of pDat was written.
/// </summary>
public static int gameConnect_get_all_payment_master_Request(byte[] pDat, int off, int size, GssProtocolBase _c){
			get_all_payment_master_Q q = (get_all_payment_master_Q)_c;
			
			//ユーザーID
			off += GameConnectUtil.e_int2byte(pDat, off, size, q.user_id) ;
			//OS種別
			off += GameConnectUtil.e_byte2byte(pDat, off, size, q.os_type) ;
	
			q = null;
			_c = null;
			
			return off;
}
/// <summary>
/// Decodes the payment item list. A success byte and a one-byte count come first, then each item in
/// the fixed order id short, item id string, display price short, amount short.
/// </summary>
public static GssProtocolBase gameConnect_get_all_payment_master_Response(byte[] pDat, int off, int size){
	bool isCreation = false;
	int str_len;
	
	get_all_payment_master_R	_c = null ;
	try{
		_c = new get_all_payment_master_R();
		
		//成否
		_c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
		off += 1;
		//件数
		_c.num = GameConnectUtil.d_byte2byte(pDat, off, size);
		off += 1;
		_c.make_payment_master_list(_c.num);
		for(int i=0; i < _c.num; i++){
			//決済商品ID
			_c.payment_master_list[i].payment_item_id = GameConnectUtil.d_byte2short(pDat, off, size);
			off += 2;
			//Appli Item ID
			str_len = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			if(str_len > 0){
				_c.payment_master_list[i].item_id =GameConnectUtil.mekeString(pDat, off, str_len);
				off += str_len;
			}
			
			//表示価格
			_c.payment_master_list[i].display_price = GameConnectUtil.d_byte2short(pDat, off, size);
			off += 2;
			//配布有料石数
			_c.payment_master_list[i].amount = GameConnectUtil.d_byte2short(pDat, off, size);
			off += 2;
		}
		
		isCreation = true;
		return _c;
	} finally{
		if(isCreation == false){
			_c = null ;
		}
	}
}
/// <summary>
/// Writes the user id and then the ticket id string. The helper's return value includes whatever
/// framing it puts around the string.
/// </summary>
public static int gameConnect_gj_history_Request(byte[] pDat, int off, int size, GssProtocolBase _c){
			gj_history_Q q = (gj_history_Q)_c;
			
			//ユーザーID
			off += GameConnectUtil.e_int2byte(pDat, off, size, q.user_id) ;
			//完全なチケットＩＤ
			off += GameConnectUtil.e_string2byte(pDat, off, size, q.ticket_id) ;
	
			q = null;
			_c = null;
			
			return off;
}
/// <summary>
/// The header is a flag byte, a total-count short, a reward item id int, a reward count short and
/// an entry-count short. That is 11 bytes before the first user entry.
/// </summary>
public static GssProtocolBase gameConnect_gj_history_Response(byte[] pDat, int off, int size){
	bool isCreation = false;
	int str_len;
	
	gj_history_R	_c = null ;
	try{
		_c = new gj_history_R();
		
		//成否
		_c.flag = GameConnectUtil.d_byte2byte(pDat, off, size);
		off += 1;
		//GJ総回数
		_c.gj_total_num = GameConnectUtil.d_byte2short(pDat, off, size);
		off += 2;
		//当選した報酬のappli_item_id
		_c.appli_item_id = GameConnectUtil.d_byte2int(pDat, off, size);
		off += 4;
		//当選した報酬のappli_item_num
		_c.appli_item_num = GameConnectUtil.d_byte2short(pDat, off, size);
		off += 2;
		//配列数
		_c.num = GameConnectUtil.d_byte2short(pDat, off, size);
		off += 2;
		_c.make_gj_user_data_array(_c.num);
		// Each entry is read in this order: id, name, unit id, unit level, option part, character
		// id, character level, own gacha count, items received, last login string and a mark byte.
		// With an empty name and an empty login time, one entry takes 4+4+4+2+4+4+2+2+2+4+1 = 33
		// bytes.
		for(int i=0; i < _c.num; i++){
			//ユーザーＩＤ
			_c.gj_user_data_array[i].id = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			//ユーザー名
			str_len = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			if(str_len > 0){
				_c.gj_user_data_array[i].name =GameConnectUtil.mekeString(pDat, off, str_len);
				off += str_len;
			}
			
			//部隊ＩＤ
			_c.gj_user_data_array[i].unit_id = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			//部隊レベル
			_c.gj_user_data_array[i].unit_level = GameConnectUtil.d_byte2short(pDat, off, size);
			off += 2;
			//部隊オプションパーツＩＤ
			_c.gj_user_data_array[i].unit_op = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			//キャラクタＩＤ
			_c.gj_user_data_array[i].character_id = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			//キャラクタレベル
			_c.gj_user_data_array[i].character_level = GameConnectUtil.d_byte2short(pDat, off, size);
			off += 2;
			//自分がガチャを引いた回数
			_c.gj_user_data_array[i].gj_num = GameConnectUtil.d_byte2short(pDat, off, size);
			off += 2;
			//GJで配布された報酬数
			_c.gj_user_data_array[i].get_item_num = GameConnectUtil.d_byte2short(pDat, off, size);
			off += 2;
			//最終ログイン時間
			str_len = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			if(str_len > 0){
				_c.gj_user_data_array[i].login_time =GameConnectUtil.mekeString(pDat, off, str_len);
				off += str_len;
			}
			
			//若葉マーク付与済みかフラグ
			_c.gj_user_data_array[i].wakaba_mark = GameConnectUtil.d_byte2byte(pDat, off, size);
			off += 1;
		}
		
		isCreation = true;
		return _c;
	} finally{
		if(isCreation == false){
			_c = null ;
		}
	}
}
/// <summary>
/// After the user id and ticket id, the seven push flags are written one byte each. They go in the
/// same order that gameConnect_get_push_record_Response reads them back: all, info, quest, status,
/// market, friend, shop.
/// </summary>
public static int gameConnect_send_push_record_Request(byte[] pDat, int off, int size, GssProtocolBase _c){
			send_push_record_Q q = (send_push_record_Q)_c;
			
			//ユーザーID
			off += GameConnectUtil.e_int2byte(pDat, off, size, q.user_id) ;
			//完全なチケットＩＤ
			off += GameConnectUtil.e_string2byte(pDat, off, size, q.ticket_id) ;
			//PUSH通知可否
			off += GameConnectUtil.e_byte2byte(pDat, off, size, q.push_all) ;
			//push_info
			off += GameConnectUtil.e_byte2byte(pDat, off, size, q.push_info) ;
			//クエスト関連のpush可否
			off += GameConnectUtil.e_byte2byte(pDat, off, size, q.push_quest) ;
			//スタミナ回復のpush可否
			off += GameConnectUtil.e_byte2byte(pDat, off, size, q.push_status) ;
			//push_market
			off += GameConnectUtil.e_byte2byte(pDat, off, size, q.push_market) ;
			//push_friend
			off += GameConnectUtil.e_byte2byte(pDat, off, size, q.push_friend) ;
			//push_shop
			off += GameConnectUtil.e_byte2byte(pDat, off, size, q.push_shop) ;
	
			q = null;
			_c = null;
			
			return off;
}
/// <summary>
/// The reply holds only a success byte.
/// </summary>
public static GssProtocolBase gameConnect_send_push_record_Response(byte[] pDat, int off, int size){
	bool isCreation = false;
	
	send_push_record_R	_c = null ;
	try{
		_c = new send_push_record_R();
		
		//成否
		_c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
		off += 1;
		
		isCreation = true;
		return _c;
	} finally{
		if(isCreation == false){
			_c = null ;
		}
	}
}
/// <summary>
/// The request body is just the user id int.
/// </summary>
public static int gameConnect_get_push_record_Request(byte[] pDat, int off, int size, GssProtocolBase _c){
			get_push_record_Q q = (get_push_record_Q)_c;
			
			//ユーザーID
			off += GameConnectUtil.e_int2byte(pDat, off, size, q.user_id) ;
	
			q = null;
			_c = null;
			
			return off;
}
/// <summary>
/// Reads the success byte and then the seven push flags, one byte each, for 8 bytes in total.
/// </summary>
public static GssProtocolBase gameConnect_get_push_record_Response(byte[] pDat, int off, int size){
	bool isCreation = false;
	
	get_push_record_R	_c = null ;
	try{
		_c = new get_push_record_R();
		
		//成否
		_c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
		off += 1;
		//PUSH通知可否
		_c.push_all = GameConnectUtil.d_byte2byte(pDat, off, size);
		off += 1;
		//push_info
		_c.push_info = GameConnectUtil.d_byte2byte(pDat, off, size);
		off += 1;
		//クエスト関連のpush可否
		_c.push_quest = GameConnectUtil.d_byte2byte(pDat, off, size);
		off += 1;
		//スタミナ回復のpush可否
		_c.push_status = GameConnectUtil.d_byte2byte(pDat, off, size);
		off += 1;
		//push_market
		_c.push_market = GameConnectUtil.d_byte2byte(pDat, off, size);
		off += 1;
		//push_friend
		_c.push_friend = GameConnectUtil.d_byte2byte(pDat, off, size);
		off += 1;
		//push_shop
		_c.push_shop = GameConnectUtil.d_byte2byte(pDat, off, size);
		off += 1;
		
		isCreation = true;
		return _c;
	} finally{
		if(isCreation == false){
			_c = null ;
		}
	}
}
/// <summary>
/// Writes the user id, a short count, and then that many user_item_id strings. q.user_item_ids must
/// hold at least num entries, because the loop indexes it up to num - 1.
/// </summary>
public static int gameConnect_v3_load_unit_list_ace_Request(byte[] pDat, int off, int size, GssProtocolBase _c){
			v3_load_unit_list_ace_Q q = (v3_load_unit_list_ace_Q)_c;
			
			//ユーザーID
			off += GameConnectUtil.e_int2byte(pDat, off, size, q.user_id) ;
			//user_item_id取得件数
			off += GameConnectUtil.e_short2byte(pDat, off, size, q.num) ;
			for(int i=0; i < q.num; i++){
				/* set user_item_ids */
				off += GameConnectUtil.e_string2byte(pDat, off, size, q.user_item_ids[i]) ;
			}
	
			q = null;
			_c = null;
			
			return off;
}
/// <summary>
/// Decodes the ace unit list: a success byte, a short count, then one record per unit. Each record
/// holds two strings, a level short, a core-use int, eight stat shorts, and then two counted
/// sub-lists before the trailing ids and flags.
/// </summary>
public static GssProtocolBase gameConnect_v3_load_unit_list_ace_Response(byte[] pDat, int off, int size){
	bool isCreation = false;
	int str_len;
	
	v3_load_unit_list_ace_R	_c = null ;
	try{
		_c = new v3_load_unit_list_ace_R();
		
		//成否
		_c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
		off += 1;
		//部隊数
		_c.num = GameConnectUtil.d_byte2short(pDat, off, size);
		off += 2;
		_c.make_unit_array(_c.num);
		for(int i=0; i < _c.num; i++){
			//user_item_id
			str_len = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			if(str_len > 0){
				_c.unit_array[i].user_item_id =GameConnectUtil.mekeString(pDat, off, str_len);
				off += str_len;
			}
			
			//部隊ＩＤ
			str_len = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			if(str_len > 0){
				_c.unit_array[i].unit_id =GameConnectUtil.mekeString(pDat, off, str_len);
				off += str_len;
			}
			
			//部隊レベル
			_c.unit_array[i].unit_level = GameConnectUtil.d_byte2short(pDat, off, size);
			off += 2;
			//部隊消費コア効率
			_c.unit_array[i].unit_use_core = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			//追加耐久値
			_c.unit_array[i].add_hp = GameConnectUtil.d_byte2short(pDat, off, size);
			off += 2;
			//追加格闘攻撃力
			_c.unit_array[i].add_short_power = GameConnectUtil.d_byte2short(pDat, off, size);
			off += 2;
			//追加射撃攻撃力
			_c.unit_array[i].add_middle_power = GameConnectUtil.d_byte2short(pDat, off, size);
			off += 2;
			//追加砲撃攻撃力
			_c.unit_array[i].add_long_power = GameConnectUtil.d_byte2short(pDat, off, size);
			off += 2;
			//追加防御力
			_c.unit_array[i].add_defense = GameConnectUtil.d_byte2short(pDat, off, size);
			off += 2;
			//追加命中力
			_c.unit_array[i].add_hit_score = GameConnectUtil.d_byte2short(pDat, off, size);
			off += 2;
			//追加反応
			_c.unit_array[i].add_response = GameConnectUtil.d_byte2short(pDat, off, size);
			off += 2;
			//追加機動
			_c.unit_array[i].add_speed = GameConnectUtil.d_byte2short(pDat, off, size);
			off += 2;
			//デフォルト武器
			_c.unit_array[i].default_weapon_num = GameConnectUtil.d_byte2byte(pDat, off, size);
			off += 1;
			// The one-byte weapon count sizes the array, and each weapon id is then read as a
			// length-prefixed string rather than as an int.
			_c.unit_array[i].make_default_weapon_appli_item_ids(_c.unit_array[i].default_weapon_num );
			for(int j=0; j < _c.unit_array[i].default_weapon_num; j++){
				//Appli Item ID
				str_len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				if(str_len > 0){
					_c.unit_array[i].default_weapon_appli_item_ids[j] =GameConnectUtil.mekeString(pDat, off, str_len);
					off += str_len;
				}
			}
			
			//必殺ＩＤ
			_c.unit_array[i].deathblow_id = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			//アビリティＩＤ
			_c.unit_array[i].v3_ability_id_num = GameConnectUtil.d_byte2byte(pDat, off, size);
			off += 1;
			// Ability ids are fixed 4-byte ints, so this block always takes 1 + 4 × count bytes.
			// Example: 3 abilities take 13 bytes.
			_c.unit_array[i].make_v3_ability_ids(_c.unit_array[i].v3_ability_id_num );
			for(int j=0; j < _c.unit_array[i].v3_ability_id_num; j++){
				//v3アビリティＩＤ
				_c.unit_array[i].v3_ability_ids[j] = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
			}
			
			//自殺ＩＤ
			_c.unit_array[i].v3_suicide_id = GameConnectUtil.d_byte2int(pDat, off, size);
			// The record ends with level_cap, new_flag and lock_flag at one byte each, then a
			// status short. That is 5 bytes after the suicide id.
			off += 4;
			//部隊レベルキャップ
			_c.unit_array[i].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size);
			off += 1;
			//部隊new?フラグ
			_c.unit_array[i].new_flag = GameConnectUtil.d_byte2byte(pDat, off, size);
			off += 1;
			//部隊ロックフラグ
			_c.unit_array[i].lock_flag = GameConnectUtil.d_byte2byte(pDat, off, size);
			off += 1;
			//部隊個体状態
			_c.unit_array[i].status = GameConnectUtil.d_byte2short(pDat, off, size);
			off += 2;
		}
		
		isCreation = true;
		return _c;
	} finally{
		if(isCreation == false){
			_c = null ;
		}
	}
}
/// <summary>
/// Uses the same layout as the unit list request: user id, short count, then count strings taken
/// from q.user_item_ids.
/// </summary>
public static int gameConnect_v3_load_character_list_ace_Request(byte[] pDat, int off, int size, GssProtocolBase _c){
			v3_load_character_list_ace_Q q = (v3_load_character_list_ace_Q)_c;
			
			//ユーザーID
			off += GameConnectUtil.e_int2byte(pDat, off, size, q.user_id) ;
			//user_item_id取得件数
			off += GameConnectUtil.e_short2byte(pDat, off, size, q.num) ;
			for(int i=0; i < q.num; i++){
				/* set user_item_ids */
				off += GameConnectUtil.e_string2byte(pDat, off, size, q.user_item_ids[i]) ;
			}
	
			q = null;
			_c = null;
			
			return off;
}
/// <summary>
/// Decodes the character list. The records look like the unit records, but with only five stat
/// shorts (short, middle and long power, defense, response), and with two string sub-lists in place
/// of the weapon and ability lists.
/// </summary>
public static GssProtocolBase gameConnect_v3_load_character_list_ace_Response(byte[] pDat, int off, int size){
	bool isCreation = false;
	int str_len;
	
	v3_load_character_list_ace_R	_c = null ;
	try{
		_c = new v3_load_character_list_ace_R();
		
		//成否
		_c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
		off += 1;
		//キャラクター数
		_c.num = GameConnectUtil.d_byte2short(pDat, off, size);
		off += 2;
		_c.make_character_array(_c.num);
		for(int i=0; i < _c.num; i++){
			//user_item_id
			str_len = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			if(str_len > 0){
				_c.character_array[i].user_item_id =GameConnectUtil.mekeString(pDat, off, str_len);
				off += str_len;
			}
			
			//キャラクタＩＤ
			str_len = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			if(str_len > 0){
				_c.character_array[i].character_id =GameConnectUtil.mekeString(pDat, off, str_len);
				off += str_len;
			}
			
			//キャラクタレベル
			_c.character_array[i].character_level = GameConnectUtil.d_byte2short(pDat, off, size);
			off += 2;
			//キャラクター消費コア効率
			_c.character_array[i].character_use_core = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			//キャラクター格闘攻撃力
			_c.character_array[i].add_short_power = GameConnectUtil.d_byte2short(pDat, off, size);
			off += 2;
			//キャラクター射撃攻撃力
			_c.character_array[i].add_middle_power = GameConnectUtil.d_byte2short(pDat, off, size);
			off += 2;
			//キャラクター砲撃攻撃力
			_c.character_array[i].add_long_power = GameConnectUtil.d_byte2short(pDat, off, size);
			off += 2;
			//キャラクター防御力
			_c.character_array[i].add_defense = GameConnectUtil.d_byte2short(pDat, off, size);
			off += 2;
			//キャラクター反応
			_c.character_array[i].add_response = GameConnectUtil.d_byte2short(pDat, off, size);
			off += 2;
			//継続スキル組合せ数
			_c.character_array[i].skill_combination_num = GameConnectUtil.d_byte2byte(pDat, off, size);
			off += 1;
			// The skill combination ids and the fulltime skill ids each have their own one-byte
			// count. Both lists are read as length-prefixed strings.
			_c.character_array[i].make_skill_combination_appli_item_ids(_c.character_array[i].skill_combination_num );
			for(int j=0; j < _c.character_array[i].skill_combination_num; j++){
				//Appli Item ID
				str_len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				if(str_len > 0){
					_c.character_array[i].skill_combination_appli_item_ids[j] =GameConnectUtil.mekeString(pDat, off, str_len);
					off += str_len;
				}
			}
			
			//全時スキル数
			_c.character_array[i].fulltime_skill_num = GameConnectUtil.d_byte2byte(pDat, off, size);
			off += 1;
			_c.character_array[i].make_fulltime_skill_ids(_c.character_array[i].fulltime_skill_num );
			for(int j=0; j < _c.character_array[i].fulltime_skill_num; j++){
				//Appli Item ID
				str_len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				if(str_len > 0){
					_c.character_array[i].fulltime_skill_ids[j] =GameConnectUtil.mekeString(pDat, off, str_len);
					off += str_len;
				}
			}
			
			//自殺ＩＤ
			_c.character_array[i].v3_suicide_id = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			//キャラクターレベルキャップ
			_c.character_array[i].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size);
			off += 1;
			//キャラクターnew?フラグ
			_c.character_array[i].new_flag = GameConnectUtil.d_byte2byte(pDat, off, size);
			off += 1;
			//キャラクターロックフラグ
			_c.character_array[i].lock_flag = GameConnectUtil.d_byte2byte(pDat, off, size);
			off += 1;
			//キャラクター個体状態
			_c.character_array[i].status = GameConnectUtil.d_byte2short(pDat, off, size);
			off += 2;
		}
		
		isCreation = true;
		return _c;
	} finally{
		if(isCreation == false){
			_c = null ;
		}
	}
}
/// <summary>
/// The request body is just the user id int.
/// </summary>
public static int gameConnect_v3_load_force_ace_Request(byte[] pDat, int off, int size, GssProtocolBase _c){
			v3_load_force_ace_Q q = (v3_load_force_ace_Q)_c;
			
			//ユーザーID
			off += GameConnectUtil.e_int2byte(pDat, off, size, q.user_id) ;
	
			q = null;
			_c = null;
			
			return off;
}
/// <summary>
/// Decodes the saved force formations. After a success byte and a short count, each force is a
/// fixed series of length-prefixed strings with a single force_index byte near the end.
/// </summary>
public static GssProtocolBase gameConnect_v3_load_force_ace_Response(byte[] pDat, int off, int size){
	bool isCreation = false;
	int str_len;
	
	v3_load_force_ace_R	_c = null ;
	try{
		_c = new v3_load_force_ace_R();
		
		//成否
		_c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
		off += 1;
		//編成数
		_c.num = GameConnectUtil.d_byte2short(pDat, off, size);
		off += 2;
		_c.make_force(_c.num);
		for(int i=0; i < _c.num; i++){
			//unit_user_item_ids
			for(int j=0; j < 6; j++){
				str_len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				if(str_len > 0){
					_c.force[i].unit_user_item_ids[j] =GameConnectUtil.mekeString(pDat, off, str_len);
					off += str_len;
				}
			}
			
			//character_user_item_ids
			for(int j=0; j < 15; j++){
				str_len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				if(str_len > 0){
					_c.force[i].character_user_item_ids[j] =GameConnectUtil.mekeString(pDat, off, str_len);
					off += str_len;
				}
			}
			
			//option_part_user_item_ids
			for(int j=0; j < 6; j++){
				str_len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				if(str_len > 0){
					_c.force[i].option_part_user_item_ids[j] =GameConnectUtil.mekeString(pDat, off, str_len);
					off += str_len;
				}
			}
			
			//ship_user_item_id
			str_len = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			if(str_len > 0){
				_c.force[i].ship_user_item_id =GameConnectUtil.mekeString(pDat, off, str_len);
				off += str_len;
			}
			
			//ship_character_user_item_id
			str_len = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			if(str_len > 0){
				_c.force[i].ship_character_user_item_id =GameConnectUtil.mekeString(pDat, off, str_len);
				off += str_len;
			}
			
			//ship_option_part_user_item_id
			str_len = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			if(str_len > 0){
				_c.force[i].ship_option_part_user_item_id =GameConnectUtil.mekeString(pDat, off, str_len);
				off += str_len;
			}
			
			//リーダー部隊ＩＤ
			str_len = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			if(str_len > 0){
				_c.force[i].leader_id =GameConnectUtil.mekeString(pDat, off, str_len);
				off += str_len;
			}
			
			//リーダーキャラクタＩＤ
			str_len = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			if(str_len > 0){
				_c.force[i].leader_character_id =GameConnectUtil.mekeString(pDat, off, str_len);
				off += str_len;
			}
			
			//leader_option_part
			str_len = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			if(str_len > 0){
				_c.force[i].leader_option_part =GameConnectUtil.mekeString(pDat, off, str_len);
				off += str_len;
			}
			
			//force_index
			_c.force[i].force_index = GameConnectUtil.d_byte2byte(pDat, off, size);
			off += 1;
			//編成ＩＤ
			str_len = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			if(str_len > 0){
				_c.force[i].force_id =GameConnectUtil.mekeString(pDat, off, str_len);
				off += str_len;
			}
		}
		
		isCreation = true;
		return _c;
	} finally{
		if(isCreation == false){
			_c = null ;
		}
	}
}
/// <summary>
/// Writes forces in the same field order that gameConnect_v3_load_force_ace_Response reads them,
/// with a user id, a ticket id and a short count in front. Any change to one of the two layouts has
/// to be made to the other as well.
/// </summary>
public static int gameConnect_v3_save_force_ace_Request(byte[] pDat, int off, int size, GssProtocolBase _c){
			v3_save_force_ace_Q q = (v3_save_force_ace_Q)_c;
			
			//ユーザーID
			off += GameConnectUtil.e_int2byte(pDat, off, size, q.user_id) ;
			//完全なチケットＩＤ
			off += GameConnectUtil.e_string2byte(pDat, off, size, q.ticket_id) ;
			//編成数
			off += GameConnectUtil.e_short2byte(pDat, off, size, q.num) ;
			// Writes exactly num forces. Each one must supply at least 6 unit ids, 15 character
			// ids and 6 option-part ids, because those loops use fixed bounds instead of the array
			// lengths.
			for(int i=0; i < q.num; i++){
				for(int j=0; j < 6; j++){
					/* set unit_user_item_ids */
					off += GameConnectUtil.e_string2byte(pDat, off, size, q.force[i].unit_user_item_ids[j]) ;
				}
				
				for(int j=0; j < 15; j++){
					/* set character_user_item_ids */
					off += GameConnectUtil.e_string2byte(pDat, off, size, q.force[i].character_user_item_ids[j]) ;
				}
				
				for(int j=0; j < 6; j++){
					/* set option_part_user_item_ids */
					off += GameConnectUtil.e_string2byte(pDat, off, size, q.force[i].option_part_user_item_ids[j]) ;
				}
				
				/* set ship_user_item_id */
				off += GameConnectUtil.e_string2byte(pDat, off, size, q.force[i].ship_user_item_id) ;
				/* set ship_character_user_item_id */
				off += GameConnectUtil.e_string2byte(pDat, off, size, q.force[i].ship_character_user_item_id) ;
				/* set ship_option_part_user_item_id */
				off += GameConnectUtil.e_string2byte(pDat, off, size, q.force[i].ship_option_part_user_item_id) ;
				/* set leader_id */
				off += GameConnectUtil.e_string2byte(pDat, off, size, q.force[i].leader_id) ;
				/* set leader_character_id */
				off += GameConnectUtil.e_string2byte(pDat, off, size, q.force[i].leader_character_id) ;
				/* set leader_option_part */
				off += GameConnectUtil.e_string2byte(pDat, off, size, q.force[i].leader_option_part) ;
				/* set force_index */
				off += GameConnectUtil.e_byte2byte(pDat, off, size, q.force[i].force_index) ;
				/* set force_id */
				off += GameConnectUtil.e_string2byte(pDat, off, size, q.force[i].force_id) ;
			}
	
			q = null;
			_c = null;
			
			return off;
}
/// <summary>
/// The reply holds only a success byte.
/// </summary>
public static GssProtocolBase gameConnect_v3_save_force_ace_Response(byte[] pDat, int off, int size){
	bool isCreation = false;
	
	v3_save_force_ace_R	_c = null ;
	try{
		_c = new v3_save_force_ace_R();
		
		//成否
		_c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
		off += 1;
		
		isCreation = true;
		return _c;
	} finally{
		if(isCreation == false){
			_c = null ;
		}
	}
}
/// <summary>
/// The request body is just the user id int.
/// </summary>
public static int gameConnect_v3_load_all_scenario_state_Request(byte[] pDat, int off, int size, GssProtocolBase _c){
			v3_load_all_scenario_state_Q q = (v3_load_all_scenario_state_Q)_c;
			
			//ユーザーID
			off += GameConnectUtil.e_int2byte(pDat, off, size, q.user_id) ;
	
			q = null;
			_c = null;
			
			return off;
}
/// <summary>
/// Reads a success byte and a short stage count, then for each stage a scenario id string, a
/// clear-flag byte, a short command count and that many 4-byte command ids.
/// </summary>
public static GssProtocolBase gameConnect_v3_load_all_scenario_state_Response(byte[] pDat, int off, int size){
	bool isCreation = false;
	int str_len;
	
	v3_load_all_scenario_state_R	_c = null ;
	try{
		_c = new v3_load_all_scenario_state_R();
		
		//成否
		_c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
		off += 1;
		//ステージ数
		_c.num = GameConnectUtil.d_byte2short(pDat, off, size);
		off += 2;
		_c.make_scenario_save_array(_c.num);
		for(int i=0; i < _c.num; i++){
			//scenario_id
			str_len = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			if(str_len > 0){
				_c.scenario_save_array[i].scenario_id =GameConnectUtil.mekeString(pDat, off, str_len);
				off += str_len;
			}
			
			//基本クリアフラグ
			_c.scenario_save_array[i].scenario_free_flag = GameConnectUtil.d_byte2byte(pDat, off, size);
			off += 1;
			//コマンドＩＤ数
			_c.scenario_save_array[i].scenario_command_id_num = GameConnectUtil.d_byte2short(pDat, off, size);
			off += 2;
			// The command id array is sized from the short just read, so a stage with 2 commands
			// takes 2 + 8 bytes after its flag byte.
			_c.scenario_save_array[i].make_scenario_command_id_array(_c.scenario_save_array[i].scenario_command_id_num );
			for(int j=0; j < _c.scenario_save_array[i].scenario_command_id_num; j++){
				//コマンドＩＤ情報
				_c.scenario_save_array[i].scenario_command_id_array[j] = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
			}
		}
		
		isCreation = true;
		return _c;
	} finally{
		if(isCreation == false){
			_c = null ;
		}
	}
}
/// <summary>
/// Writes the user id and then the ticket id string.
/// </summary>
public static int gameConnect_v3_login_bonus_Request(byte[] pDat, int off, int size, GssProtocolBase _c){
			v3_login_bonus_Q q = (v3_login_bonus_Q)_c;
			
			//ユーザーID
			off += GameConnectUtil.e_int2byte(pDat, off, size, q.user_id) ;
			//完全なチケットＩＤ
			off += GameConnectUtil.e_string2byte(pDat, off, size, q.ticket_id) ;
	
			q = null;
			_c = null;
			
			return off;
}
/// <summary>
/// Reads a flag byte, a continuation-day short and a 4-byte count. It then reads the count attr
/// strings, followed by the count attr quantities as ints, so the two arrays match by index.
/// </summary>
public static GssProtocolBase gameConnect_v3_login_bonus_Response(byte[] pDat, int off, int size){
	bool isCreation = false;
	int str_len;
	
	v3_login_bonus_R	_c = null ;
	try{
		_c = new v3_login_bonus_R();
		
		//成否
		_c.flag = GameConnectUtil.d_byte2byte(pDat, off, size);
		off += 1;
		//継続ログイン日数
		_c.continuation_num = GameConnectUtil.d_byte2short(pDat, off, size);
		off += 2;
		//個数
		_c.c_num = GameConnectUtil.d_byte2int(pDat, off, size);
		off += 4;
		//各要素は最低でも文字列長4バイトと個数4バイトを持つ
		if(_c.c_num > (pDat.Length - off) / 8){
			throw new System.ArgumentOutOfRangeException("c_num");
		}
		_c.make_c_app_id_array(_c.c_num );
		for(int i=0; i < _c.c_num; i++){
			//報酬付与attr
			str_len = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			if(str_len > 0){
				_c.c_app_id_array[i] =GameConnectUtil.mekeString(pDat, off, str_len);
				off += str_len;
			}
			
		}
		// The quantities come only after every string has been read, so c_app_num_array[i] pairs
		// with c_app_id_array[i] by position, not by being next to it on the wire.
		_c.make_c_app_num_array(_c.c_num );
		for(int i=0; i < _c.c_num; i++){
			//付与attrの個数
			_c.c_app_num_array[i] = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
		}
		
		isCreation = true;
		return _c;
	} finally{
		if(isCreation == false){
			_c = null ;
		}
	}
}

    }
}
