/*
 * Encodes outgoing request packets and decodes reply packets for profile, bulletin, login bonus,
 * alert and mission commands, as static methods on the partial GameConnectProt class. Each Request
 * method casts the generic command to its concrete query type and writes its fields into pDat
 * through GameConnectUtil encoders. Writing starts at off, and the method returns the advanced
 * position. Each Response method builds a fresh reply object and reads fields in a fixed wire
 * order, moving off forward by each field's width and past every length-prefixed string. Variable
 * arrays are sized by make_ calls from a count read just before them, so each count must be
 * decoded before its elements. The methods share no state: the position flows only through the
 * local off, so a field read with the wrong width shifts everything after it.
 */
using UnityEngine;

namespace PrilaLio
{
    /** GameConnect通信プロトコルクラスを定義します. */
    public partial class GameConnectProt : MonoBehaviour
    {
		/** プロフィール参照処理 の後処理を実行します。
		 * @param[in] pDat		データ全体が格納されている byte型 配列
		 * @param[in] off		データの開始するインデックス
		 * @param[in] size		データの一部の配列サイズ
		 * @retval	null以外	処理成功
		 * @retval	null	処理失敗
		 */
		public static GameConnect.GssProtocolBase gameConnect_get_player_information_Response(byte[] pDat, int off, int size){
			// isSucceed is set true only after the last field is read, and the finally block uses
			// it to drop a partly filled reply.
			bool isSucceed = false;
			int str_size;

			get_player_information_R cmd = null;
			// There is no catch clause, so an exception thrown by a reader or by array indexing
			// still leaves the method after finally clears cmd; the caller sees the exception, not
			// a null return.
			try {
				cmd = new get_player_information_R();

				// off advances by the width of each reader: 4 after d_byte2int, 2 after
				// d_byte2short and 1 after d_byte2byte. If a width does not match its reader,
				// every later field is read from the wrong place.
				cmd.target_user_id 		= GameConnectUtil.d_byte2int( pDat,off, size );	off += 4;
				cmd.bases_level 		= GameConnectUtil.d_byte2short( pDat,off, size );	off += 2;
				cmd.colosseum_level 	= GameConnectUtil.d_byte2int( pDat,off, size );	off += 4;
				cmd.ms_num 				= GameConnectUtil.d_byte2short( pDat,off, size );	off += 2;
				cmd.ws_num 				= GameConnectUtil.d_byte2short( pDat,off, size );	off += 2;
				cmd.character_num 		= GameConnectUtil.d_byte2short( pDat,off, size );	off += 2;
				// friend_num and friend_max take one byte each, unlike the neighbouring short and
				// int counts.
				cmd.friend_num 			= GameConnectUtil.d_byte2byte( pDat,off, size );	    off ++;
				cmd.friend_max 			= GameConnectUtil.d_byte2byte( pDat,off, size );	    off ++;
				cmd.colosseum_win 		= GameConnectUtil.d_byte2int( pDat,off, size );	off += 4;
				cmd.background_id 		= GameConnectUtil.d_byte2short( pDat,off, size );	off += 2;
				cmd.operator_id 		= GameConnectUtil.d_byte2int( pDat,off, size );	    off += 4;
				
				// The loop counts 6 and 15 are fixed in code, not read from the packet. These
				// arrays are indexed without a make_ call, so they must already hold at least that
				// many entries once get_player_information_R is constructed, or indexing throws.
				for( int i = 0; i < 6; i++ ){
					cmd.unit_appli_item_ids[i] = GameConnectUtil.d_byte2int( pDat,off, size );          off += 4;
				}
				
				for( int i = 0; i < 15; i++ ){
					cmd.character_appli_item_ids[i] = GameConnectUtil.d_byte2int( pDat,off, size );     off += 4;
				}
				
				for( int i = 0; i < 6; i++ ){
					cmd.option_part_appli_item_ids[i] = GameConnectUtil.d_byte2int( pDat,off, size );   off += 4;
				}
				
				for( int i = 0; i < 6; i++ ){
					cmd.unit_levels[i] = GameConnectUtil.d_byte2byte( pDat,off, size );                 off ++;
				}
				
				for( int i = 0; i < 15; i++ ){
					cmd.character_levels[i] = GameConnectUtil.d_byte2byte( pDat,off, size );            off ++;
				}
				
				// The ship fields follow the fixed arrays, so they start 157 bytes after the
				// original off.
				cmd.ship_appli_item_id 			   = GameConnectUtil.d_byte2int( pDat,off, size );	off += 4;
				cmd.ship_character_appli_item_id   = GameConnectUtil.d_byte2int( pDat,off, size );	off += 4;
				cmd.ship_option_part_appli_item_id = GameConnectUtil.d_byte2int( pDat,off, size );	off += 4;
				cmd.ship_level 					   = GameConnectUtil.d_byte2byte( pDat,off, size );	    off ++;
				cmd.ship_character_level		   = GameConnectUtil.d_byte2byte( pDat,off, size );	    off ++;
                
                // gj_info is the last fixed-width field: everything through it takes 172 bytes
                // from the starting off.
                cmd.gj_info = GameConnectUtil.d_byte2byte(pDat, off, size); off++;

                // Worked offsets: the name length prefix sits at start+172 and the name bytes
                // begin at start+176. A 5-byte name therefore puts wakaba_mark at start+181, so
                // the whole reply is 177 bytes plus the name length.
                str_size = GameConnectUtil.d_byte2int( pDat,off, size );	off += 4;
				// A length of zero or less leaves nick_name at its default and consumes nothing
				// beyond the 4-byte prefix.
				if( str_size > 0 ){
					cmd.nick_name = GameConnectUtil.mekeString( pDat, off, str_size );
					off += str_size;
				}
                // wakaba_mark comes after the name, so its position is right only if str_size was
                // added to off above.
                cmd.wakaba_mark = GameConnectUtil.d_byte2byte(pDat, off, size); off++;

				isSucceed = true;
			}finally{
				if (isSucceed == false) {
					cmd = null;
				}
			}
			return cmd;
		}

        /** お知らせ取得要求 前処理を実行します。
		 * @param[in,out] pDat		データを格納する領域
		 * @param[in] off			通信の開始位置
		 * @param[in] size			通信パケットの最大サイズ
		 * @param[in] _c			プロトコルコマンド
		 * @retval	0未満	処理失敗
		 * @retval	0以上	データレングス
		 */
		public static int gameConnect_get_bulletin_Request(byte[] pDat,int off, int size, GameConnect.GssProtocolBase _c){
			// The cast throws InvalidCastException if _c is not a get_bulletin_Q. Only user_id is
			// written, and off moves by the count that e_int2byte returns.
			get_bulletin_Q cmd = (get_bulletin_Q)_c;

            off += GameConnectUtil.e_int2byte(pDat, off, size, cmd.user_id);

			// Nulling cmd and _c clears only these locals. _c is passed by value, so the caller's
			// reference to the command is untouched.
			cmd = null;
			_c = null;

			// The returned value is the position just past the last written byte. It equals the
			// packet length only when off started at 0.
			return off;
		}

		/** お知らせ取得要求 の後処理を実行します。
		 * @param[in] pDat		データ全体が格納されている byte型 配列
		 * @param[in] off		データの開始するインデックス
		 * @param[in] size		データの一部の配列サイズ
		 * @retval	null以外	処理成功
		 * @retval	null	処理失敗
		 */
		public static GameConnect.GssProtocolBase gameConnect_get_bulletin_Response(byte[] pDat, int off, int size){
			bool isSucceed = false;

			int str_size;

			get_bulletin_R cmd = null;
			try {
				cmd = new get_bulletin_R();

				// The bulletin count is a single byte. It is read before make_bulletin_array so
				// that the array exists before the loop fills it.
				cmd.num = GameConnectUtil.d_byte2byte( pDat,off, size );	off ++;

				cmd.make_bulletin_array( cmd.num );

				// Each bulletin is a 4-byte length followed by that many bytes, and an entry with
				// length 0 or less stays at its default. Example: two entries of 10 and 0 bytes
				// take 4+10+4 = 18 bytes after the count byte, so time is read at start+19.
				for( int i = 0; i < cmd.num; i++ ){
					str_size = GameConnectUtil.d_byte2int( pDat,off, size );	off += 4;
					if( str_size > 0 ){
						cmd.bulletin_array[i] = GameConnectUtil.mekeString( pDat, off, str_size );
						off += str_size;
					}
				}
				// time follows the variable-length list, so its position depends on every str_size
				// added above.
				cmd.time = GameConnectUtil.d_byte2int( pDat,off, size );	off += 4;

				isSucceed = true;
			}finally{
				if (isSucceed == false) {
					cmd = null;
				}
			}
			return cmd;
		}

        /** ログインボーナス受取 前処理を実行します。
         * @param[in,out] pDat		データを格納する領域
         * @param[in] off			通信の開始位置
         * @param[in] size			通信パケットの最大サイズ
         * @param[in] _c			プロトコルコマンド
         * @retval	0未満	処理失敗
         * @retval	0以上	データレングス
         */
        public static int gameConnect_login_bonus_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c) {
            // The cast throws if _c is not a login_bonus_Q. user_id is written first, then
            // ticket_id through e_string2byte. Each encoder's returned count moves off, so the
            // string lands directly after the int.
            login_bonus_Q cmd = (login_bonus_Q)_c;

            off += GameConnectUtil.e_int2byte(pDat, off, size, cmd.user_id);
            off += GameConnectUtil.e_string2byte(pDat, off, size, cmd.ticket_id);

            cmd = null;
            _c = null;

            return off;
        }

        /** ログインボーナス受取 の後処理を実行します。
		 * @param[in] pDat		データ全体が格納されている byte型 配列
		 * @param[in] off		データの開始するインデックス
		 * @param[in] size		データの一部の配列サイズ
		 * @retval	null以外	処理成功
		 * @retval	null	処理失敗
		 */
		public static GameConnect.GssProtocolBase gameConnect_login_bonus_Response( byte[] pDat,int off, int size ){
			bool isSucceed = false;

			login_bonus_R cmd = null;
			try {
				cmd = new login_bonus_R();

				// The header is 1+2+4+4 = 11 bytes: flag, continuation_num, total_num and c_num.
				// Only after it do the counted blocks begin.
				cmd.flag 					= GameConnectUtil.d_byte2byte( pDat,off, size );	off ++;
				cmd.continuation_num		= GameConnectUtil.d_byte2short( pDat,off, size );	off += 2;
				cmd.total_num				= GameConnectUtil.d_byte2int( pDat,off, size );	    off += 4;
				cmd.c_num					= GameConnectUtil.d_byte2int( pDat,off, size );	    off += 4;

				// Ids and amounts are sent as two separate blocks of c_num ints, not as
				// interleaved pairs. With c_num = 3, the ids take 12 bytes and the amounts another
				// 12, so next_t_num is read 24 bytes after c_num.
				cmd.make_c_app_id_array( cmd.c_num );
				for( int i = 0; i < cmd.c_num; i ++ ){
					cmd.c_app_id_array[i] = GameConnectUtil.d_byte2int( pDat,off, size );	off += 4;
				}

				cmd.make_c_app_num_array( cmd.c_num );
				for( int i = 0; i < cmd.c_num; i ++ ){
					cmd.c_app_num_array[i] = GameConnectUtil.d_byte2int( pDat,off, size );	off += 4;
				}

				// The same pattern repeats for next_t: a count, then a block of ids, then a block
				// of amounts, each array sized by its make_ call from the count just read.
				cmd.next_t_num				= GameConnectUtil.d_byte2int( pDat,off, size );	    off += 4;

				cmd.make_next_t_appid_array( cmd.next_t_num );
				for( int i = 0; i < cmd.next_t_num; i ++ ){
					cmd.next_t_appid_array[i] = GameConnectUtil.d_byte2int( pDat,off, size );	off += 4;
				}

				cmd.make_next_t_num_array( cmd.next_t_num );
				for( int i = 0; i < cmd.next_t_num; i ++ ){
					cmd.next_t_num_array[i] = GameConnectUtil.d_byte2int( pDat,off, size );	off += 4;
				}

				// next_t_login_num sits between the next_t blocks and get_t_num, so it must be
				// read exactly here to keep later offsets right.
				cmd.next_t_login_num		= GameConnectUtil.d_byte2int( pDat,off, size );	    off += 4;
				cmd.get_t_num				= GameConnectUtil.d_byte2int( pDat,off, size );	    off += 4;

				// Like the pairs above, get_t ids and amounts are two consecutive blocks of
				// get_t_num ints. A count of zero or less makes both loops run zero times and
				// consumes no bytes.
				cmd.make_get_t_appid_aray( cmd.get_t_num );
				for( int i = 0; i < cmd.get_t_num; i ++ ){
					cmd.get_t_appid_aray[i] = GameConnectUtil.d_byte2int( pDat,off, size );	off += 4;
				}

				cmd.make_get_t_num_array( cmd.get_t_num );
				for( int i = 0; i < cmd.get_t_num; i ++ ){
					cmd.get_t_num_array[i] = GameConnectUtil.d_byte2int( pDat,off, size );	off += 4;
				}

                isSucceed = true;
			}finally{
				if (isSucceed == false) {
					cmd = null;
				}
			}

			return cmd;
		}

        /** アラートチェック要求 前処理を実行します。
		 * @param[in,out] pDat		データを格納する領域
		 * @param[in] off			通信の開始位置
		 * @param[in] size			通信パケットの最大サイズ
		 * @param[in] _c			プロトコルコマンド
		 * @retval	0未満	処理失敗
		 * @retval	0以上	データレングス
		 */
		public static int gameConnect_get_g_alert_Request(byte[] pDat,int off, int size, GameConnect.GssProtocolBase _c){
			// The cast throws if _c is not a get_g_alert_Q. Only user_id is written.
			get_g_alert_Q cmd = (get_g_alert_Q)_c;

            off += GameConnectUtil.e_int2byte(pDat, off, size, cmd.user_id);

			cmd = null;
			_c = null;

			return off;
		}

		/** アラートチェック要求 の後処理を実行します。
		 * @param[in] pDat		データ全体が格納されている byte型 配列
		 * @param[in] off		データの開始するインデックス
		 * @param[in] size		データの一部の配列サイズ
		 * @retval	null以外	処理成功
		 * @retval	null	処理失敗
		 */
		public static GameConnect.GssProtocolBase gameConnect_get_g_alert_Response(byte[] pDat, int off, int size){
			bool isSucceed = false;

			get_g_alert_R cmd = null;
			try {
				cmd = new get_g_alert_R();

				// The reply is exactly five consecutive single-byte fields, so off ends five past
				// where it began.
				cmd.gcm_mission_num				= GameConnectUtil.d_byte2byte( pDat,off, size );	off ++;
				cmd.gcm_close_limit_flag 		= GameConnectUtil.d_byte2byte( pDat,off, size );	off ++;
				cmd.gcm_close_validity_flag 	= GameConnectUtil.d_byte2byte( pDat,off, size );	off ++;
				cmd.gcm_over_limit_flag 		= GameConnectUtil.d_byte2byte( pDat,off, size );	off ++;
				cmd.gcm_over_validity_flag 		= GameConnectUtil.d_byte2byte( pDat,off, size );	off ++;

				isSucceed = true;
			}finally{
				if (isSucceed == false) {
					cmd = null;
				}
			}

			return cmd;
		}

        /** スキルミッション取得要求 前処理を実行します。
		 * @param[in,out] pDat		データを格納する領域
		 * @param[in] off			通信の開始位置
		 * @param[in] size			通信パケットの最大サイズ
		 * @param[in] _c			プロトコルコマンド
		 * @retval	0未満	処理失敗
		 * @retval	0以上	データレングス
		 */
		public static int gameConnect_get_g_mission_Request(byte[] pDat,int off, int size, GameConnect.GssProtocolBase _c){
			// user_id is written first, then cmd.offset. cmd.offset is a field of the query sent
			// to the server, separate from the buffer position off.
			get_g_mission_Q cmd = (get_g_mission_Q)_c;

            off += GameConnectUtil.e_int2byte(pDat, off, size, cmd.user_id);
			off += GameConnectUtil.e_int2byte( pDat,off, size, cmd.offset );

			cmd = null;
			_c = null;

			return off;
		}

		/** スキルミッション取得要求 の後処理を実行します。
		 * @param[in] pDat		データ全体が格納されている byte型 配列
		 * @param[in] off		データの開始するインデックス
		 * @param[in] size		データの一部の配列サイズ
		 * @retval	null以外	処理成功
		 * @retval	null	処理失敗
		 */
		public static GameConnect.GssProtocolBase gameConnect_get_g_mission_Response(byte[] pDat, int off, int size){
			bool isSucceed = false;
            
			int str_size;

			get_g_mission_R cmd = null;
			try {
				cmd = new get_g_mission_R();

				// This reply reads the card count as a 2-byte short, while the history and
				// challenge replies read it as one byte. The per-card parsing otherwise follows
				// the same sequence.
				cmd.gcm_card_num   = GameConnectUtil.d_byte2short( pDat,off, size ); off += 2;
				
				cmd.make_gcm_card_data_list( cmd.gcm_card_num );
				// Each card holds an id string, state and rank bytes, then validity, limit and end
				// time strings, then max and current retry bytes. Each string is a 4-byte length
				// and that many bytes, and a length of zero or less reads no bytes.
				for( int i = 0; i < cmd.gcm_card_num; i ++ ){
					str_size							  = GameConnectUtil.d_byte2int( pDat,off, size );                        	off += 4;
					if( str_size > 0 ){
						cmd.gcm_card_data_list[i].gcm_user_card_id 	  = GameConnectUtil.mekeString( pDat, off, str_size );
						off += str_size;
					}
					cmd.gcm_card_data_list[i].state                 = GameConnectUtil.d_byte2byte( pDat,off, size );                 off ++;
					cmd.gcm_card_data_list[i].gcm_rank_id           = GameConnectUtil.d_byte2byte( pDat,off, size );                 off ++;
					str_size							  = GameConnectUtil.d_byte2int( pDat,off, size );                      	off += 4;
					if( str_size > 0 ){
						cmd.gcm_card_data_list[i].validity_time         = GameConnectUtil.mekeString( pDat, off, str_size );
						off += str_size;
					}
					str_size							  = GameConnectUtil.d_byte2int( pDat,off, size );                      	off += 4;
					if( str_size > 0 ){
						cmd.gcm_card_data_list[i].limit_time            = GameConnectUtil.mekeString( pDat, off, str_size );
						off += str_size;
					}
					str_size							  = GameConnectUtil.d_byte2int( pDat,off, size );                      	off += 4;
					if( str_size > 0 ){
						cmd.gcm_card_data_list[i].end_time              = GameConnectUtil.mekeString( pDat, off, str_size );
						off += str_size;
					}
					cmd.gcm_card_data_list[i].max_retry_num			= GameConnectUtil.d_byte2byte( pDat,off, size );                 off ++;
					cmd.gcm_card_data_list[i].retry_num				= GameConnectUtil.d_byte2byte( pDat,off, size );                 off ++;
					
					// r_num sizes three parallel blocks read one after another: r_num ints of item
					// ids, r_num length-prefixed names, then r_num one-byte amounts. With r_num =
					// 2 and names of 3 and 4 bytes, that is 8 + 15 + 2 = 25 bytes after the r_num
					// byte.
					cmd.gcm_card_data_list[i].r_num				  = GameConnectUtil.d_byte2byte( pDat,off, size );				 off ++;
					cmd.gcm_card_data_list[i].make_reward_appli_item_id( cmd.gcm_card_data_list[i].r_num );
					for( int j = 0; j < cmd.gcm_card_data_list[i].r_num; j ++ ){
						cmd.gcm_card_data_list[i].reward_appli_item_id[j] = GameConnectUtil.d_byte2int( pDat,off, size );                 off += 4;
					}
					cmd.gcm_card_data_list[i].make_reward_item_name( cmd.gcm_card_data_list[i].r_num );
					for( int j = 0; j < cmd.gcm_card_data_list[i].r_num; j ++ ){
						str_size									= GameConnectUtil.d_byte2int( pDat,off, size );			off += 4;
						if( str_size > 0 ){
							cmd.gcm_card_data_list[i].reward_item_name[j] = GameConnectUtil.mekeString( pDat, off, str_size );
							off += str_size;
						}
					}
					cmd.gcm_card_data_list[i].make_reward_item_num( cmd.gcm_card_data_list[i].r_num );
					for( int j = 0; j < cmd.gcm_card_data_list[i].r_num; j ++ ){
						cmd.gcm_card_data_list[i].reward_item_num[j] = GameConnectUtil.d_byte2byte( pDat,off, size );                 off ++;
					}

					// d_num sizes four consecutive blocks: max_win bytes, win bytes, text strings
					// and designation groups. Each array gets d_num entries, all filled by the
					// same index j.
					cmd.gcm_card_data_list[i].d_num				  = GameConnectUtil.d_byte2byte( pDat,off, size );				 off ++;
					cmd.gcm_card_data_list[i].make_max_win( cmd.gcm_card_data_list[i].d_num );
					for( int j = 0; j < cmd.gcm_card_data_list[i].d_num; j ++ ){
						cmd.gcm_card_data_list[i].max_win[j] = GameConnectUtil.d_byte2byte( pDat,off, size );                 		off ++;
					}
					cmd.gcm_card_data_list[i].make_win( cmd.gcm_card_data_list[i].d_num );
					for( int j = 0; j < cmd.gcm_card_data_list[i].d_num; j ++ ){
						cmd.gcm_card_data_list[i].win[j] = GameConnectUtil.d_byte2byte( pDat,off, size );				 off ++;
					}
					cmd.gcm_card_data_list[i].make_text( cmd.gcm_card_data_list[i].d_num );
					for( int j = 0; j < cmd.gcm_card_data_list[i].d_num; j ++ ){
						str_size									= GameConnectUtil.d_byte2int( pDat,off, size );			off += 4;
						if( str_size > 0 ){
							cmd.gcm_card_data_list[i].text[j] = GameConnectUtil.mekeString( pDat, off, str_size );
							off += str_size;
						}
					}

					// Each designation group is its own count byte followed by that many 4-byte
					// ids, so group sizes vary. Counts of 1 and 3 take (1+4) + (1+12) = 18 bytes
					// in all.
					cmd.gcm_card_data_list[i].make_designation_array( cmd.gcm_card_data_list[i].d_num );
					for( int j = 0; j < cmd.gcm_card_data_list[i].d_num; j ++ ){
						cmd.gcm_card_data_list[i].designation_array[j].num = GameConnectUtil.d_byte2byte( pDat,off, size );	off ++;
						cmd.gcm_card_data_list[i].designation_array[j].make_appli_item_id( cmd.gcm_card_data_list[i].designation_array[j].num );
						for( int k = 0; k < cmd.gcm_card_data_list[i].designation_array[j].num; k ++ ){
							cmd.gcm_card_data_list[i].designation_array[j].appli_item_id[k] = GameConnectUtil.d_byte2int( pDat,off, size );	off += 4;
						}
					}
				}
				// all_num and gcm_disposal_num follow the whole card list. They are read only
				// after every card's variable-length data has moved off past it.
				cmd.all_num		= GameConnectUtil.d_byte2int( pDat,off, size );	off += 4;
				cmd.gcm_disposal_num		= GameConnectUtil.d_byte2short( pDat,off, size );	off += 2;

				isSucceed = true;
			}finally{
				if (isSucceed == false) {
					cmd = null;
				}
			}

			return cmd;
		}

		/** スキルミッション(既読リスト)取得要求 前処理を実行します。
		 * @param[in,out] pDat		データを格納する領域
		 * @param[in] off			通信の開始位置
		 * @param[in] size			通信パケットの最大サイズ
		 * @param[in] _c			プロトコルコマンド
		 * @retval	0未満	処理失敗
		 * @retval	0以上	データレングス
		 */
		public static int gameConnect_get_g_mission_history_Request(byte[] pDat,int off, int size, GameConnect.GssProtocolBase _c){
			// The cast throws if _c is not a get_g_mission_history_Q. user_id is followed by type,
			// which is written through the one-byte encoder.
			get_g_mission_history_Q cmd = (get_g_mission_history_Q)_c;

            off += GameConnectUtil.e_int2byte(pDat, off, size, cmd.user_id);
			off += GameConnectUtil.e_byte2byte( pDat,off, size, cmd.type );

			cmd = null;
			_c = null;

			return off;
		}

		/** スキルミッション(既読リスト)取得要求 の後処理を実行します。
		 * @param[in] pDat		データ全体が格納されている byte型 配列
		 * @param[in] off		データの開始するインデックス
		 * @param[in] size		データの一部の配列サイズ
		 * @retval	null以外	処理成功
		 * @retval	null	処理失敗
		 */
		public static GameConnect.GssProtocolBase gameConnect_get_g_mission_history_Response(byte[] pDat, int off, int size){
			bool isSucceed = false;

			int str_size;

			get_g_mission_history_R cmd = null;
			try {
				cmd = new get_g_mission_history_R();

				// Here the card count is a single byte. The per-card parsing below is the same
				// sequence as in gameConnect_get_g_mission_Response, so offsets within each card
				// line up the same way.
				cmd.gcm_card_num   = GameConnectUtil.d_byte2byte( pDat,off, size ); off ++;
				
				cmd.make_gcm_card_data_list( cmd.gcm_card_num );
				for( int i = 0; i < cmd.gcm_card_num; i ++ ){
					str_size							  = GameConnectUtil.d_byte2int( pDat,off, size );                        	off += 4;
					if( str_size > 0 ){
						cmd.gcm_card_data_list[i].gcm_user_card_id 	  = GameConnectUtil.mekeString( pDat, off, str_size );
						off += str_size;
					}
					cmd.gcm_card_data_list[i].state                 = GameConnectUtil.d_byte2byte( pDat,off, size );                 off ++;
					cmd.gcm_card_data_list[i].gcm_rank_id           = GameConnectUtil.d_byte2byte( pDat,off, size );                 off ++;
					str_size							  = GameConnectUtil.d_byte2int( pDat,off, size );                      	off += 4;
					if( str_size > 0 ){
						cmd.gcm_card_data_list[i].validity_time         = GameConnectUtil.mekeString( pDat, off, str_size );
						off += str_size;
					}
					str_size							  = GameConnectUtil.d_byte2int( pDat,off, size );                      	off += 4;
					if( str_size > 0 ){
						cmd.gcm_card_data_list[i].limit_time            = GameConnectUtil.mekeString( pDat, off, str_size );
						off += str_size;
					}
					str_size							  = GameConnectUtil.d_byte2int( pDat,off, size );                      	off += 4;
					if( str_size > 0 ){
						cmd.gcm_card_data_list[i].end_time              = GameConnectUtil.mekeString( pDat, off, str_size );
						off += str_size;
					}
					cmd.gcm_card_data_list[i].max_retry_num			= GameConnectUtil.d_byte2byte( pDat,off, size );                 off ++;
					cmd.gcm_card_data_list[i].retry_num				= GameConnectUtil.d_byte2byte( pDat,off, size );                 off ++;
					
					// As in the mission reply, rewards are three blocks sized by r_num (ids,
					// names, amounts), and conditions are four blocks sized by d_num.
					cmd.gcm_card_data_list[i].r_num				  = GameConnectUtil.d_byte2byte( pDat,off, size );				 off ++;
					cmd.gcm_card_data_list[i].make_reward_appli_item_id( cmd.gcm_card_data_list[i].r_num );
					for( int j = 0; j < cmd.gcm_card_data_list[i].r_num; j ++ ){
						cmd.gcm_card_data_list[i].reward_appli_item_id[j] = GameConnectUtil.d_byte2int( pDat,off, size );                 off += 4;
					}
					cmd.gcm_card_data_list[i].make_reward_item_name( cmd.gcm_card_data_list[i].r_num );
					for( int j = 0; j < cmd.gcm_card_data_list[i].r_num; j ++ ){
						str_size									= GameConnectUtil.d_byte2int( pDat,off, size );			off += 4;
						if( str_size > 0 ){
							cmd.gcm_card_data_list[i].reward_item_name[j] = GameConnectUtil.mekeString( pDat, off, str_size );
							off += str_size;
						}
					}
					cmd.gcm_card_data_list[i].make_reward_item_num( cmd.gcm_card_data_list[i].r_num );
					for( int j = 0; j < cmd.gcm_card_data_list[i].r_num; j ++ ){
						cmd.gcm_card_data_list[i].reward_item_num[j] = GameConnectUtil.d_byte2byte( pDat,off, size );                 off ++;
					}

					cmd.gcm_card_data_list[i].d_num				  = GameConnectUtil.d_byte2byte( pDat,off, size );				 off ++;
					cmd.gcm_card_data_list[i].make_max_win( cmd.gcm_card_data_list[i].d_num );
					for( int j = 0; j < cmd.gcm_card_data_list[i].d_num; j ++ ){
						cmd.gcm_card_data_list[i].max_win[j] = GameConnectUtil.d_byte2byte( pDat,off, size );                 		off ++;
					}
					cmd.gcm_card_data_list[i].make_win( cmd.gcm_card_data_list[i].d_num );
					for( int j = 0; j < cmd.gcm_card_data_list[i].d_num; j ++ ){
						cmd.gcm_card_data_list[i].win[j] = GameConnectUtil.d_byte2byte( pDat,off, size );				 off ++;
					}
					cmd.gcm_card_data_list[i].make_text( cmd.gcm_card_data_list[i].d_num );
					for( int j = 0; j < cmd.gcm_card_data_list[i].d_num; j ++ ){
						str_size									= GameConnectUtil.d_byte2int( pDat,off, size );			off += 4;
						if( str_size > 0 ){
							cmd.gcm_card_data_list[i].text[j] = GameConnectUtil.mekeString( pDat, off, str_size );
							off += str_size;
						}
					}

					cmd.gcm_card_data_list[i].make_designation_array( cmd.gcm_card_data_list[i].d_num );
					for( int j = 0; j < cmd.gcm_card_data_list[i].d_num; j ++ ){
						cmd.gcm_card_data_list[i].designation_array[j].num = GameConnectUtil.d_byte2byte( pDat,off, size );	off ++;
						cmd.gcm_card_data_list[i].designation_array[j].make_appli_item_id( cmd.gcm_card_data_list[i].designation_array[j].num );
						for( int k = 0; k < cmd.gcm_card_data_list[i].designation_array[j].num; k ++ ){
							cmd.gcm_card_data_list[i].designation_array[j].appli_item_id[k] = GameConnectUtil.d_byte2int( pDat,off, size );	off += 4;
						}
					}
				}
				
				// No totals follow the card list here, unlike gameConnect_get_g_mission_Response.
				isSucceed = true;
			}finally{
				if (isSucceed == false) {
					cmd = null;
				}
			}

			return cmd;
		}

		/** スキルミッション破棄要求 前処理を実行します。
		 * @param[in,out] pDat		データを格納する領域
		 * @param[in] off			通信の開始位置
		 * @param[in] size			通信パケットの最大サイズ
		 * @param[in] _c			プロトコルコマンド
		 * @retval	0未満	処理失敗
		 * @retval	0以上	データレングス
		 */
		public static int gameConnect_discard_g_mission_Request(byte[] pDat,int off, int size, GameConnect.GssProtocolBase _c){
			// The cast throws if _c is not a discard_g_mission_Q. The layout is user_id, the
			// ticket_id string, a one-byte card count, then that many id strings.
			discard_g_mission_Q cmd = (discard_g_mission_Q)_c;

            off += GameConnectUtil.e_int2byte(pDat, off, size, cmd.user_id);
			off += GameConnectUtil.e_string2byte( pDat,off, size, cmd.ticket_id );
			off += GameConnectUtil.e_byte2byte( pDat,off, size, cmd.gcm_card_num );
			// gcm_card_id_list is indexed up to gcm_card_num - 1, so it must hold at least that
			// many entries or indexing throws. A count of zero writes no ids.
			for( int i = 0; i < cmd.gcm_card_num; i ++ ){
				off += GameConnectUtil.e_string2byte( pDat,off, size, cmd.gcm_card_id_list[i] );
			}

			cmd = null;
			_c = null;

			return off;
		}

		/** スキルミッション破棄要求 の後処理を実行します。
		 * @param[in] pDat		データ全体が格納されている byte型 配列
		 * @param[in] off		データの開始するインデックス
		 * @param[in] size		データの一部の配列サイズ
		 * @retval	null以外	処理成功
		 * @retval	null	処理失敗
		 */
		public static GameConnect.GssProtocolBase gameConnect_discard_g_mission_Response(byte[] pDat, int off, int size){
			bool isSucceed = false;

			discard_g_mission_R cmd = null;
			try {
				cmd = new discard_g_mission_R();

				// The reply has a fixed size of 4 bytes: success byte, gcm_g_point byte and
				// gc_ticket short.
				cmd.success   = GameConnectUtil.d_byte2byte( pDat,off, size ); off ++;
				cmd.gcm_g_point		= GameConnectUtil.d_byte2byte( pDat,off, size );	off ++;
				cmd.gc_ticket		= GameConnectUtil.d_byte2short( pDat,off, size );	off += 2;
				
				isSucceed = true;
			}finally{
				if (isSucceed == false) {
					cmd = null;
				}
			}

			return cmd;
		}
        /** スキルミッションチャレンジ要求 前処理を実行します。
		 * @param[in,out] pDat		データを格納する領域
		 * @param[in] off			通信の開始位置
		 * @param[in] size			通信パケットの最大サイズ
		 * @param[in] _c			プロトコルコマンド
		 * @retval	0未満	処理失敗
		 * @retval	0以上	データレングス
		 */
		public static int gameConnect_challenge_g_mission_Request(byte[] pDat,int off, int size, GameConnect.GssProtocolBase _c){
			// Uses the same layout as the discard request (user_id, ticket_id, one-byte count, id
			// strings), and the same rule that gcm_card_id_list must hold gcm_card_num entries.
			challenge_g_mission_Q cmd = (challenge_g_mission_Q)_c;

            off += GameConnectUtil.e_int2byte(pDat, off, size, cmd.user_id);
			off += GameConnectUtil.e_string2byte( pDat,off, size, cmd.ticket_id );
			off += GameConnectUtil.e_byte2byte( pDat,off, size, cmd.gcm_card_num );
			for( int i = 0; i < cmd.gcm_card_num; i ++ ){
				off += GameConnectUtil.e_string2byte( pDat,off, size, cmd.gcm_card_id_list[i] );
			}

			cmd = null;
			_c = null;

			return off;
		}

		/** スキルミッションチャレンジ要求 の後処理を実行します。
		 * @param[in] pDat		データ全体が格納されている byte型 配列
		 * @param[in] off		データの開始するインデックス
		 * @param[in] size		データの一部の配列サイズ
		 * @retval	null以外	処理成功
		 * @retval	null	処理失敗
		 */
		public static GameConnect.GssProtocolBase gameConnect_challenge_g_mission_Response(byte[] pDat, int off, int size){
			bool isSucceed = false;

			challenge_g_mission_R cmd = null;
			try {
				cmd = new challenge_g_mission_R();

				// The reply is a single success byte.
				cmd.success   = GameConnectUtil.d_byte2byte( pDat,off, size ); off ++;
				
				isSucceed = true;
			}finally{
				if (isSucceed == false) {
					cmd = null;
				}
			}

			return cmd;
		}

		/** スキルミッションチャレンジ確認要求 前処理を実行します。
		 * @param[in,out] pDat		データを格納する領域
		 * @param[in] off			通信の開始位置
		 * @param[in] size			通信パケットの最大サイズ
		 * @param[in] _c			プロトコルコマンド
		 * @retval	0未満	処理失敗
		 * @retval	0以上	データレングス
		 */
		public static int gameConnect_get_g_challenge_Request(byte[] pDat,int off, int size, GameConnect.GssProtocolBase _c){
			// The cast throws if _c is not a get_g_challenge_Q. Only user_id is written.
			get_g_challenge_Q cmd = (get_g_challenge_Q)_c;

            off += GameConnectUtil.e_int2byte(pDat, off, size, cmd.user_id);

			cmd = null;
			_c = null;

			return off;
		}

		/** スキルミッションチャレンジ確認要求 の後処理を実行します。
		 * @param[in] pDat		データ全体が格納されている byte型 配列
		 * @param[in] off		データの開始するインデックス
		 * @param[in] size		データの一部の配列サイズ
		 * @retval	null以外	処理成功
		 * @retval	null	処理失敗
		 */
		public static GameConnect.GssProtocolBase gameConnect_get_g_challenge_Response(byte[] pDat, int off, int size){
			bool isSucceed = false;

			int str_size;

			get_g_challenge_R cmd = null;
			try {
				cmd = new get_g_challenge_R();

				// The card count is one byte, and each card is parsed in the same sequence as in
				// the history reply, with no trailing totals.
				cmd.gcm_card_num   = GameConnectUtil.d_byte2byte( pDat,off, size ); off ++;
				
				cmd.make_gcm_card_data_list( cmd.gcm_card_num );
				for( int i = 0; i < cmd.gcm_card_num; i ++ ){
					str_size							  = GameConnectUtil.d_byte2int( pDat,off, size );                        	off += 4;
					if( str_size > 0 ){
						cmd.gcm_card_data_list[i].gcm_user_card_id 	  = GameConnectUtil.mekeString( pDat, off, str_size );
						off += str_size;
					}
					cmd.gcm_card_data_list[i].state                 = GameConnectUtil.d_byte2byte( pDat,off, size );                 off ++;
					cmd.gcm_card_data_list[i].gcm_rank_id           = GameConnectUtil.d_byte2byte( pDat,off, size );                 off ++;
					str_size							  = GameConnectUtil.d_byte2int( pDat,off, size );                      	off += 4;
					if( str_size > 0 ){
						cmd.gcm_card_data_list[i].validity_time         = GameConnectUtil.mekeString( pDat, off, str_size );
						off += str_size;
					}
					str_size							  = GameConnectUtil.d_byte2int( pDat,off, size );                      	off += 4;
					if( str_size > 0 ){
						cmd.gcm_card_data_list[i].limit_time            = GameConnectUtil.mekeString( pDat, off, str_size );
						off += str_size;
					}
					str_size							  = GameConnectUtil.d_byte2int( pDat,off, size );                      	off += 4;
					if( str_size > 0 ){
						cmd.gcm_card_data_list[i].end_time              = GameConnectUtil.mekeString( pDat, off, str_size );
						off += str_size;
					}
					cmd.gcm_card_data_list[i].max_retry_num			= GameConnectUtil.d_byte2byte( pDat,off, size );                 off ++;
					cmd.gcm_card_data_list[i].retry_num				= GameConnectUtil.d_byte2byte( pDat,off, size );                 off ++;
					
					cmd.gcm_card_data_list[i].r_num				  = GameConnectUtil.d_byte2byte( pDat,off, size );				 off ++;
					cmd.gcm_card_data_list[i].make_reward_appli_item_id( cmd.gcm_card_data_list[i].r_num );
					for( int j = 0; j < cmd.gcm_card_data_list[i].r_num; j ++ ){
						cmd.gcm_card_data_list[i].reward_appli_item_id[j] = GameConnectUtil.d_byte2int( pDat,off, size );                 off += 4;
					}
					cmd.gcm_card_data_list[i].make_reward_item_name( cmd.gcm_card_data_list[i].r_num );
					for( int j = 0; j < cmd.gcm_card_data_list[i].r_num; j ++ ){
						str_size									= GameConnectUtil.d_byte2int( pDat,off, size );			off += 4;
						if( str_size > 0 ){
							cmd.gcm_card_data_list[i].reward_item_name[j] = GameConnectUtil.mekeString( pDat, off, str_size );
							off += str_size;
						}
					}
					cmd.gcm_card_data_list[i].make_reward_item_num( cmd.gcm_card_data_list[i].r_num );
					for( int j = 0; j < cmd.gcm_card_data_list[i].r_num; j ++ ){
						cmd.gcm_card_data_list[i].reward_item_num[j] = GameConnectUtil.d_byte2byte( pDat,off, size );                 off ++;
					}

					cmd.gcm_card_data_list[i].d_num				  = GameConnectUtil.d_byte2byte( pDat,off, size );				 off ++;
					cmd.gcm_card_data_list[i].make_max_win( cmd.gcm_card_data_list[i].d_num );
					for( int j = 0; j < cmd.gcm_card_data_list[i].d_num; j ++ ){
						cmd.gcm_card_data_list[i].max_win[j] = GameConnectUtil.d_byte2byte( pDat,off, size );                 		off ++;
					}
					cmd.gcm_card_data_list[i].make_win( cmd.gcm_card_data_list[i].d_num );
					for( int j = 0; j < cmd.gcm_card_data_list[i].d_num; j ++ ){
						cmd.gcm_card_data_list[i].win[j] = GameConnectUtil.d_byte2byte( pDat,off, size );				 off ++;
					}
					cmd.gcm_card_data_list[i].make_text( cmd.gcm_card_data_list[i].d_num );
					for( int j = 0; j < cmd.gcm_card_data_list[i].d_num; j ++ ){
						str_size									= GameConnectUtil.d_byte2int( pDat,off, size );			off += 4;
						if( str_size > 0 ){
							cmd.gcm_card_data_list[i].text[j] = GameConnectUtil.mekeString( pDat, off, str_size );
							off += str_size;
						}
					}

					// Designation groups come last in each card, so the next card's id length is
					// read right after the final group's ids.
					cmd.gcm_card_data_list[i].make_designation_array( cmd.gcm_card_data_list[i].d_num );
					for( int j = 0; j < cmd.gcm_card_data_list[i].d_num; j ++ ){
						cmd.gcm_card_data_list[i].designation_array[j].num = GameConnectUtil.d_byte2byte( pDat,off, size );	off ++;
						cmd.gcm_card_data_list[i].designation_array[j].make_appli_item_id( cmd.gcm_card_data_list[i].designation_array[j].num );
						for( int k = 0; k < cmd.gcm_card_data_list[i].designation_array[j].num; k ++ ){
							cmd.gcm_card_data_list[i].designation_array[j].appli_item_id[k] = GameConnectUtil.d_byte2int( pDat,off, size );	off += 4;
						}
					}
				}
				
				isSucceed = true;
			}finally{
				if (isSucceed == false) {
					cmd = null;
				}
			}

			return cmd;
		}

		/** スキルミッション情報要求 前処理を実行します。
		 * @param[in,out] pDat		データを格納する領域
		 * @param[in] off			通信の開始位置
		 * @param[in] size			通信パケットの最大サイズ
		 * @param[in] _c			プロトコルコマンド
		 * @retval	0未満	処理失敗
		 * @retval	0以上	データレングス
		 */
		public static int gameConnect_get_g_mission_info_Request(byte[] pDat,int off, int size, GameConnect.GssProtocolBase _c){
			// Writes user_id, a one-byte card count and that many id strings, with no ticket_id,
			// unlike the discard and challenge requests. gcm_card_id_list must hold at least
			// gcm_card_num entries.
			get_g_mission_info_Q cmd = (get_g_mission_info_Q)_c;

            off += GameConnectUtil.e_int2byte(pDat, off, size, cmd.user_id);
			off += GameConnectUtil.e_byte2byte( pDat,off, size, cmd.gcm_card_num );
			for( int i = 0; i < cmd.gcm_card_num; i ++ ){
				off += GameConnectUtil.e_string2byte( pDat,off, size, cmd.gcm_card_id_list[i] );
			}

			cmd = null;
			_c = null;

			return off;
		}

	}
}
