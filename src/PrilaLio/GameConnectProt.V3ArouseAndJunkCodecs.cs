/*
 * Builds the byte payloads for a set of v3 server requests and turns v3 server replies back into
 * result objects, and defines two save-data containers. Each Request method casts the generic
 * GssProtocolBase argument to its own Q type. It then writes that type's fields in a fixed order
 * through GameConnectUtil encoders starting at off, and returns the advanced offset so the caller
 * can keep writing after it. Each Response method reads its fields in the matching fixed order,
 * starting with a one-byte success value, and returns a new R object. Length-prefixed strings and
 * counted lists in replies pass through checkPacketRange before bytes are read or arrays are
 * sized.
 */
using UnityEngine;

namespace PrilaLio
{
	/// <summary>
	/// 通信プロトコルクラス
	/// このプロトコルにしか無い割り当て用の構造体を定義します
	/// </summary>
	public partial class GameConnectProt : MonoBehaviour
	{
		/// <summary>
		/// 'v3エース覚醒'のリクエスト処理
		/// </summary>
		/// <param name="pDat">パケット格納バッファ</param>
		/// <param name="off">バッファ格納位置</param>
		/// <param name="size">格納バッファサイズ</param>
		/// <param name="_c">格納クラス</param>
		/// <returns>処理後の格納位置</returns>
		public static int gameConnect_v3_arouse_character_ace_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			// The cast throws InvalidCastException if any other protocol type is passed in, so
			// callers must hand this method a v3_arouse_character_ace_Q.
			GameConnectProt.v3_arouse_character_ace_Q c = (GameConnectProt.v3_arouse_character_ace_Q)( _c );

			// Each encoder's return value is added to off, so off always points just past the last
			// field written. The receiver reads fields in exactly this order, so moving or
			// removing any line shifts every field after it.
			off += GameConnectUtil.e_int2byte( pDat, off, size, c.user_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, c.ticket_id );
			off += GameConnectUtil.e_int2byte( pDat, off, size, c.ace_awaking_cookbook_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, c.arouse_user_item_id );
			// The count is written before its entries and also bounds the loop below.
			// ace_material_list must therefore hold at least material_num elements, or indexing
			// throws. Any extra elements beyond the count are not sent.
			off += GameConnectUtil.e_int2byte( pDat, off, size, c.material_num );
			for( int index = 0; index < c.material_num; index++ )
			{
				// Each material entry is written as two strings followed by an int, the same
				// three-field shape the recipe response decodes for its materials.
				off += GameConnectUtil.e_string2byte( pDat, off, size, c.ace_material_list[index].user_item_id );
				off += GameConnectUtil.e_string2byte( pDat, off, size, c.ace_material_list[index].appli_item_id );
				off += GameConnectUtil.e_int2byte( pDat, off, size, c.ace_material_list[index].num );
			}
			// A second counted list follows, with one string per entry.
			// v3_v2_ace_material_data_list needs at least v3_v2_material_num elements.
			off += GameConnectUtil.e_int2byte( pDat, off, size, c.v3_v2_material_num );
			for( int index = 0; index < c.v3_v2_material_num; index++ )
			{
				off += GameConnectUtil.e_string2byte( pDat, off, size, c.v3_v2_ace_material_data_list[index].user_item_id );
			}
			off += GameConnectUtil.e_int2byte( pDat, off, size, c.capital );
			// Exactly one character record is written and no count precedes it, so character_data
			// must have an element at index 0. The reader has to know that a single record follows
			// capital.
			for( int index = 0; index < 1; index++ )
			{
				off += GameConnectUtil.e_string2byte( pDat, off, size, c.character_data[index].user_item_id );
				off += GameConnectUtil.e_string2byte( pDat, off, size, c.character_data[index].character_id );
				off += GameConnectUtil.e_short2byte( pDat, off, size, c.character_data[index].character_level );
				off += GameConnectUtil.e_int2byte( pDat, off, size, c.character_data[index].character_use_core );
				off += GameConnectUtil.e_short2byte( pDat, off, size, c.character_data[index].add_short_power );
				off += GameConnectUtil.e_short2byte( pDat, off, size, c.character_data[index].add_middle_power );
				off += GameConnectUtil.e_short2byte( pDat, off, size, c.character_data[index].add_long_power );
				off += GameConnectUtil.e_short2byte( pDat, off, size, c.character_data[index].add_defense );
				off += GameConnectUtil.e_short2byte( pDat, off, size, c.character_data[index].add_response );
				// The skill count goes through e_byte2byte, so it is a single byte.
				// skill_combination_appli_item_ids must hold at least that many entries for the
				// inner loop.
				off += GameConnectUtil.e_byte2byte( pDat, off, size, c.character_data[index].skill_combination_num );
				for( int count = 0; count < c.character_data[index].skill_combination_num; count++ )
				{
					off += GameConnectUtil.e_string2byte( pDat, off, size, c.character_data[index].skill_combination_appli_item_ids[count] );
				}
				// The full-time skill list uses the same byte-count-then-strings shape, bounded by
				// fulltime_skill_num rather than by the array length.
				off += GameConnectUtil.e_byte2byte( pDat, off, size, c.character_data[index].fulltime_skill_num );
				for( int count = 0; count < c.character_data[index].fulltime_skill_num; count++ )
				{
					off += GameConnectUtil.e_string2byte( pDat, off, size, c.character_data[index].fulltime_skill_ids[count] );
				}
				// The fields after the two inner lists have fixed types, but their byte positions
				// depend on every string and list count written above them.
				off += GameConnectUtil.e_int2byte( pDat, off, size, c.character_data[index].v3_suicide_id );
				off += GameConnectUtil.e_byte2byte( pDat, off, size, c.character_data[index].level_cap );
				off += GameConnectUtil.e_byte2byte( pDat, off, size, c.character_data[index].new_flag );
				off += GameConnectUtil.e_byte2byte( pDat, off, size, c.character_data[index].lock_flag );
				off += GameConnectUtil.e_short2byte( pDat, off, size, c.character_data[index].status );
			}

			c = null;
			_c = null;

			// The returned value is the starting offset plus every encoder return, which lets the
			// caller append more data or compute the written length.
			return off;
		}

		/// <summary>
		/// 'v3エース覚醒'のレスポンス処理
		/// </summary>
		/// <param name="pDat">パケットバッファ</param>
		/// <param name="off">バッファ格納位置</param>
		/// <param name="size">格納バッファサイズ</param>
		/// <returns>プロトコル構造体</returns>
		public static GameConnect.GssProtocolBase gameConnect_v3_arouse_character_ace_Response( byte[] pDat, int off, int size )
		{
			// createflg becomes true only after every field has been read. If any read throws, the
			// finally block clears res and the exception still propagates to the caller, so no
			// partly filled result is returned.
			bool createflg = false;

			GameConnectProt.v3_arouse_character_ace_R res = null;

			try
			{
				res = new GameConnectProt.v3_arouse_character_ace_R();

				// Every reply in this protocol group starts with a one-byte success value. This
				// reply carries nothing after it.
				res.success = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;

				createflg = true;
			}
			finally
			{
				if( !createflg )
				{
					res = null;
				}
			}

			return res;
		}

		/// <summary>
		/// 'v3レシピ使用ブルージャンク覚醒'のリクエスト処理
		/// </summary>
		/// <param name="pDat">パケット格納バッファ</param>
		/// <param name="off">バッファ格納位置</param>
		/// <param name="size">格納バッファサイズ</param>
		/// <param name="_c">格納クラス</param>
		/// <returns>処理後の格納位置</returns>
		public static int gameConnect_v3_arouse_recipe_ace_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			GameConnectProt.v3_arouse_recipe_ace_Q c = (GameConnectProt.v3_arouse_recipe_ace_Q)( _c );

			off += GameConnectUtil.e_int2byte( pDat, off, size, c.user_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, c.ticket_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, c.appli_item_id );

			c = null;
			_c = null;

			return off;
		}

		/// <summary>
		/// 'v3レシピ使用ブルージャンク覚醒'のレスポンス処理
		/// </summary>
		/// <param name="pDat">パケットバッファ</param>
		/// <param name="off">バッファ格納位置</param>
		/// <param name="size">格納バッファサイズ</param>
		/// <returns>プロトコル構造体</returns>
		public static GameConnect.GssProtocolBase gameConnect_v3_arouse_recipe_ace_Response( byte[] pDat, int off, int size )
		{
			// l holds each string's length prefix, which is read as a 4-byte int just before the
			// string bytes.
			bool createflg = false;
			int l;
			GameConnectProt.v3_arouse_recipe_ace_R res = null;

			try
			{
				// The result object is created before any read, so its list fields exist only
				// after the make_ calls below run.
				res = new GameConnectProt.v3_arouse_recipe_ace_R();

				res.success = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				// material_num comes straight from the packet as a 4-byte int. It is range-checked
				// before it is used to size the list.
				res.material_num = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				// Each material entry needs at least 12 bytes: a 4-byte user_item_id length, a
				// 4-byte appli_item_id length and a 4-byte num. A count that cannot fit in the
				// rest of the buffer is rejected before any allocation. Example: size 100, off 9
				// and material_num 8 give 96 > 91, which throws; a negative count also throws. The
				// long cast keeps count*12 from overflowing int.
				checkPacketRange( off, size, (long)res.material_num * 12 );
				// The loop below indexes ace_material_list from 0 to material_num-1, so the list
				// built here must contain that many usable elements.
				res.make_ace_material_list( res.material_num );
				for( int index = 0; index < res.material_num; index++ )
				{
					// Length prefix of user_item_id. A zero or negative length skips the string
					// read and leaves the field as the list creation set it, and off moves only
					// past the prefix.
					l = GameConnectUtil.d_byte2int( pDat, off, size );
					off += 4;
					if( l > 0 )
					{
						// The actual string length is checked against the remaining bytes, because
						// the 12-byte minimum above counted only the prefixes and num.
						checkPacketRange( off, size, l );
						res.ace_material_list[index].user_item_id = GameConnectUtil.mekeString( pDat, off, l );
						off += l;
					}
					// appli_item_id uses the same prefix-then-bytes layout and the same skip rule
					// for non-positive lengths.
					l = GameConnectUtil.d_byte2int( pDat, off, size );
					off += 4;
					if( l > 0 )
					{
						checkPacketRange( off, size, l );
						res.ace_material_list[index].appli_item_id = GameConnectUtil.mekeString( pDat, off, l );
						off += l;
					}
					// num is a fixed 4-byte field; the next entry's first length prefix starts
					// right after it.
					res.ace_material_list[index].num = GameConnectUtil.d_byte2int( pDat, off, size );
					off += 4;
				}
				res.v3_v2_material_num = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				// Each v3_v2 entry holds at least its 4-byte length prefix, hence count*4 is
				// checked against the remaining bytes. Example: 5 entries need at least 20 bytes
				// left after the count.
				checkPacketRange( off, size, (long)res.v3_v2_material_num * 4 );
				res.make_v3_v2_ace_material_data_list( res.v3_v2_material_num );
				for( int index = 0; index < res.v3_v2_material_num; index++ )
				{
					// Only user_item_id is decoded per v3_v2 entry, matching the single string the
					// awakening request writes for this list.
					l = GameConnectUtil.d_byte2int( pDat, off, size );
					off += 4;
					if( l > 0 )
					{
						checkPacketRange( off, size, l );
						res.v3_v2_ace_material_data_list[index].user_item_id = GameConnectUtil.mekeString( pDat, off, l );
						off += l;
					}
				}
				// capital sits after both variable-length lists, so its position moves with every
				// string length read above.
				res.capital = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;

				createflg = true;
			}
			finally
			{
				if( !createflg )
				{
					res = null;
				}
			}

			return res;
		}

		/// <summary>
		/// 'v3ユーザーデータ取得'のリクエスト処理
		/// </summary>
		/// <param name="pDat">パケット格納バッファ</param>
		/// <param name="off">バッファ格納位置</param>
		/// <param name="size">格納バッファサイズ</param>
		/// <param name="_c">格納クラス</param>
		/// <returns>処理後の格納位置</returns>
		public static int gameConnect_v3_user_data_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			// This request sends term_id rather than ticket_id as its second field.
			GameConnectProt.v3_user_data_Q c = (GameConnectProt.v3_user_data_Q)( _c );

			off += GameConnectUtil.e_int2byte( pDat, off, size, c.user_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, c.term_id );

			c = null;
			_c = null;

			return off;
		}

		/// <summary>
		/// 'v3ユーザーデータ取得'のレスポンス処理
		/// </summary>
		/// <param name="pDat">パケットバッファ</param>
		/// <param name="off">バッファ格納位置</param>
		/// <param name="size">格納バッファサイズ</param>
		/// <returns>プロトコル構造体</returns>
		public static GameConnect.GssProtocolBase gameConnect_v3_user_data_Response( byte[] pDat, int off, int size )
		{
			bool createflg = false;
			int l;
			GameConnectProt.v3_user_data_R res = null;

			try
			{
				res = new GameConnectProt.v3_user_data_R();

				res.success = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				// Exactly one bp_data record is read and no count precedes it, so res.bp_data must
				// already have an element at index 0 when this loop runs.
				for( int index = 0; index < 1; index++ )
				{
					// The BP record is bp_max and bp_now as 2-byte shorts, followed by bp_max_time
					// as a length-prefixed string. That gives 8 bytes plus the string length.
					res.bp_data[index].bp_max = GameConnectUtil.d_byte2short( pDat, off, size );
					off += 2;
					res.bp_data[index].bp_now = GameConnectUtil.d_byte2short( pDat, off, size );
					off += 2;
					l = GameConnectUtil.d_byte2int( pDat, off, size );
					off += 4;
					// A non-positive length leaves bp_max_time unassigned by this method and
					// consumes only the 4-byte prefix.
					if( l > 0 )
					{
						checkPacketRange( off, size, l );
						res.bp_data[index].bp_max_time = GameConnectUtil.mekeString( pDat, off, l );
						off += l;
					}
				}
				// ace_create_num and junk_num follow the BP record as two shorts, 4 bytes in
				// total. Their position depends on the bp_max_time length.
				res.ace_create_num = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;
				res.junk_num = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;

				createflg = true;
			}
			finally
			{
				if( !createflg )
				{
					res = null;
				}
			}

			return res;
		}

		/// <summary>
		/// 'v3ジャンク取得'のリクエスト処理
		/// </summary>
		/// <param name="pDat">パケット格納バッファ</param>
		/// <param name="off">バッファ格納位置</param>
		/// <param name="size">格納バッファサイズ</param>
		/// <param name="_c">格納クラス</param>
		/// <returns>処理後の格納位置</returns>
		public static int gameConnect_v3_junk_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			GameConnectProt.v3_junk_Q c = (GameConnectProt.v3_junk_Q)( _c );

			// The request is the user id, then the ticket and the item id as two strings.
			off += GameConnectUtil.e_int2byte( pDat, off, size, c.user_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, c.ticket_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, c.user_item_id );

			c = null;
			_c = null;

			return off;
		}

		/// <summary>
		/// 'v3ジャンク取得'のレスポンス処理
		/// </summary>
		/// <param name="pDat">パケットバッファ</param>
		/// <param name="off">バッファ格納位置</param>
		/// <param name="size">格納バッファサイズ</param>
		/// <returns>プロトコル構造体</returns>
		public static GameConnect.GssProtocolBase gameConnect_v3_junk_Response( byte[] pDat, int off, int size )
		{
			bool createflg = false;
			int l;
			GameConnectProt.v3_junk_R res = null;

			try
			{
				res = new GameConnectProt.v3_junk_R();

				res.success = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				// task_id is the only field after success. When the server sends a length of 0 or
				// less, the field is not assigned and only the prefix is consumed.
				l = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				if( l > 0 )
				{
					checkPacketRange( off, size, l );
					res.task_id = GameConnectUtil.mekeString( pDat, off, l );
					off += l;
				}

				createflg = true;
			}
			finally
			{
				if( !createflg )
				{
					res = null;
				}
			}

			return res;
		}

		/// <summary>
		/// 'v3タイムショートカット'のリクエスト処理
		/// </summary>
		/// <param name="pDat">パケット格納バッファ</param>
		/// <param name="off">バッファ格納位置</param>
		/// <param name="size">格納バッファサイズ</param>
		/// <param name="_c">格納クラス</param>
		/// <returns>処理後の格納位置</returns>
		public static int gameConnect_v3_time_shortcut_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			GameConnectProt.v3_time_shortcut_Q c = (GameConnectProt.v3_time_shortcut_Q)( _c );

			// All four fields after user_id are strings, including required_time, so no numeric
			// time encoding is involved.
			off += GameConnectUtil.e_int2byte( pDat, off, size, c.user_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, c.ticket_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, c.task_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, c.item_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, c.required_time );

			c = null;
			_c = null;

			return off;
		}

		/// <summary>
		/// 'v3タイムショートカット'のレスポンス処理
		/// </summary>
		/// <param name="pDat">パケットバッファ</param>
		/// <param name="off">バッファ格納位置</param>
		/// <param name="size">格納バッファサイズ</param>
		/// <returns>プロトコル構造体</returns>
		public static GameConnect.GssProtocolBase gameConnect_v3_time_shortcut_Response( byte[] pDat, int off, int size )
		{
			bool createflg = false;

			GameConnectProt.v3_time_shortcut_R res = null;

			try
			{
				res = new GameConnectProt.v3_time_shortcut_R();

				// The reply is just the success byte.
				res.success = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;

				createflg = true;
			}
			finally
			{
				if( !createflg )
				{
					res = null;
				}
			}

			return res;
		}

		/// <summary>
		/// 'v3 BP回復アイテム使用'のリクエスト処理
		/// </summary>
		/// <param name="pDat">パケット格納バッファ</param>
		/// <param name="off">バッファ格納位置</param>
		/// <param name="size">格納バッファサイズ</param>
		/// <param name="_c">格納クラス</param>
		/// <returns>処理後の格納位置</returns>
		public static int gameConnect_v3_use_bp_recovery_item_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			GameConnectProt.v3_use_bp_recovery_item_Q c = (GameConnectProt.v3_use_bp_recovery_item_Q)( _c );

			// The request is the user id followed by ticket_id and item_id strings.
			off += GameConnectUtil.e_int2byte( pDat, off, size, c.user_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, c.ticket_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, c.item_id );

			c = null;
			_c = null;

			return off;
		}

		/// <summary>
		/// 'v3 BP回復アイテム使用'のレスポンス処理
		/// </summary>
		/// <param name="pDat">パケットバッファ</param>
		/// <param name="off">バッファ格納位置</param>
		/// <param name="size">格納バッファサイズ</param>
		/// <returns>プロトコル構造体</returns>
		public static GameConnect.GssProtocolBase gameConnect_v3_use_bp_recovery_item_Response( byte[] pDat, int off, int size )
		{
			bool createflg = false;
			int l;
			GameConnectProt.v3_use_bp_recovery_item_R res = null;

			try
			{
				res = new GameConnectProt.v3_use_bp_recovery_item_R();

				res.success = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				// This is the same single BP record layout as in the user-data reply, but without
				// the trailing ace and junk counts.
				for( int index = 0; index < 1; index++ )
				{
					res.bp_data[index].bp_max = GameConnectUtil.d_byte2short( pDat, off, size );
					off += 2;
					res.bp_data[index].bp_now = GameConnectUtil.d_byte2short( pDat, off, size );
					off += 2;
					l = GameConnectUtil.d_byte2int( pDat, off, size );
					off += 4;
					if( l > 0 )
					{
						checkPacketRange( off, size, l );
						res.bp_data[index].bp_max_time = GameConnectUtil.mekeString( pDat, off, l );
						off += l;
					}
				}

				createflg = true;
			}
			finally
			{
				if( !createflg )
				{
					res = null;
				}
			}

			return res;
		}

		/// <summary>
		/// 'v3エース作成可能数増加'のリクエスト処理
		/// </summary>
		/// <param name="pDat">パケット格納バッファ</param>
		/// <param name="off">バッファ格納位置</param>
		/// <param name="size">格納バッファサイズ</param>
		/// <param name="_c">格納クラス</param>
		/// <returns>処理後の格納位置</returns>
		public static int gameConnect_v3_extend_user_ace_create_num_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			GameConnectProt.v3_extend_user_ace_create_num_Q c = (GameConnectProt.v3_extend_user_ace_create_num_Q)( _c );

			// Only the user id and ticket are encoded; no amount or count is sent.
			off += GameConnectUtil.e_int2byte( pDat, off, size, c.user_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, c.ticket_id );

			c = null;
			_c = null;

			return off;
		}

		/// <summary>
		/// 'v3エース作成可能数増加'のレスポンス処理
		/// </summary>
		/// <param name="pDat">パケットバッファ</param>
		/// <param name="off">バッファ格納位置</param>
		/// <param name="size">格納バッファサイズ</param>
		/// <returns>プロトコル構造体</returns>
		public static GameConnect.GssProtocolBase gameConnect_v3_extend_user_ace_create_num_Response( byte[] pDat, int off, int size )
		{
			bool createflg = false;

			GameConnectProt.v3_extend_user_ace_create_num_R res = null;

			try
			{
				res = new GameConnectProt.v3_extend_user_ace_create_num_R();

				// The layout is success (1 byte), money (4 bytes) and ace_create_num (2 bytes), 7
				// bytes in total with no variable-length parts, so no range check is made here.
				res.success = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				res.money = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				res.ace_create_num = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;

				createflg = true;
			}
			finally
			{
				if( !createflg )
				{
					res = null;
				}
			}

			return res;
		}

		/// <summary>
		/// 'v3ジャンク取得総数増加'のリクエスト処理
		/// </summary>
		/// <param name="pDat">パケット格納バッファ</param>
		/// <param name="off">バッファ格納位置</param>
		/// <param name="size">格納バッファサイズ</param>
		/// <param name="_c">格納クラス</param>
		/// <returns>処理後の格納位置</returns>
		public static int gameConnect_v3_extend_user_junk_num_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			GameConnectProt.v3_extend_user_junk_num_Q c = (GameConnectProt.v3_extend_user_junk_num_Q)( _c );

			// The request is the user id and the ticket, the same layout as the ace-create-num
			// extension request.
			off += GameConnectUtil.e_int2byte( pDat, off, size, c.user_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, c.ticket_id );

			c = null;
			_c = null;

			return off;
		}

		/// <summary>
		/// 'v3ジャンク取得総数増加'のレスポンス処理
		/// </summary>
		/// <param name="pDat">パケットバッファ</param>
		/// <param name="off">バッファ格納位置</param>
		/// <param name="size">格納バッファサイズ</param>
		/// <returns>プロトコル構造体</returns>
		public static GameConnect.GssProtocolBase gameConnect_v3_extend_user_junk_num_Response( byte[] pDat, int off, int size )
		{
			bool createflg = false;

			GameConnectProt.v3_extend_user_junk_num_R res = null;

			try
			{
				res = new GameConnectProt.v3_extend_user_junk_num_R();

				// The layout mirrors the ace-create-num reply but ends with junk_num instead: 1 +
				// 4 + 2 bytes.
				res.success = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				res.money = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				res.junk_num = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;

				createflg = true;
			}
			finally
			{
				if( !createflg )
				{
					res = null;
				}
			}

			return res;
		}

		/// <summary>
		/// 'v3武器変更'のリクエスト処理
		/// </summary>
		/// <param name="pDat">パケット格納バッファ</param>
		/// <param name="off">バッファ格納位置</param>
		/// <param name="size">格納バッファサイズ</param>
		/// <param name="_c">格納クラス</param>
		/// <returns>処理後の格納位置</returns>
		public static int gameConnect_v3_change_weapon_unit_ace_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			GameConnectProt.v3_change_weapon_unit_ace_Q c = (GameConnectProt.v3_change_weapon_unit_ace_Q)( _c );

			// The request is the user id and the ticket, then a single unit record.
			off += GameConnectUtil.e_int2byte( pDat, off, size, c.user_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, c.ticket_id );
			// One unit record follows with no count before it, so unit_data must have an element
			// at index 0.
			for( int index = 0; index < 1; index++ )
			{
				off += GameConnectUtil.e_string2byte( pDat, off, size, c.unit_data[index].user_item_id );
				off += GameConnectUtil.e_string2byte( pDat, off, size, c.unit_data[index].unit_id );
				off += GameConnectUtil.e_short2byte( pDat, off, size, c.unit_data[index].unit_level );
				off += GameConnectUtil.e_int2byte( pDat, off, size, c.unit_data[index].unit_use_core );
				off += GameConnectUtil.e_short2byte( pDat, off, size, c.unit_data[index].add_hp );
				off += GameConnectUtil.e_short2byte( pDat, off, size, c.unit_data[index].add_short_power );
				off += GameConnectUtil.e_short2byte( pDat, off, size, c.unit_data[index].add_middle_power );
				off += GameConnectUtil.e_short2byte( pDat, off, size, c.unit_data[index].add_long_power );
				off += GameConnectUtil.e_short2byte( pDat, off, size, c.unit_data[index].add_defense );
				off += GameConnectUtil.e_short2byte( pDat, off, size, c.unit_data[index].add_hit_score );
				off += GameConnectUtil.e_short2byte( pDat, off, size, c.unit_data[index].add_response );
				off += GameConnectUtil.e_short2byte( pDat, off, size, c.unit_data[index].add_speed );
				// default_weapon_num is a one-byte count that controls how many weapon id strings
				// follow. default_weapon_appli_item_ids must hold at least that many entries.
				off += GameConnectUtil.e_byte2byte( pDat, off, size, c.unit_data[index].default_weapon_num );
				for( int count = 0; count < c.unit_data[index].default_weapon_num; count++ )
				{
					off += GameConnectUtil.e_string2byte( pDat, off, size, c.unit_data[index].default_weapon_appli_item_ids[count] );
				}
				off += GameConnectUtil.e_int2byte( pDat, off, size, c.unit_data[index].deathblow_id );
				// The ability list is written with e_int2byte for each id rather than as strings,
				// after its own one-byte count.
				off += GameConnectUtil.e_byte2byte( pDat, off, size, c.unit_data[index].v3_ability_id_num );
				for( int count = 0; count < c.unit_data[index].v3_ability_id_num; count++ )
				{
					off += GameConnectUtil.e_int2byte( pDat, off, size, c.unit_data[index].v3_ability_ids[count] );
				}
				// Unlike the character record, the unit record has add_hp, add_hit_score and
				// add_speed and no skill lists, but it ends with the same five trailing fields.
				off += GameConnectUtil.e_int2byte( pDat, off, size, c.unit_data[index].v3_suicide_id );
				off += GameConnectUtil.e_byte2byte( pDat, off, size, c.unit_data[index].level_cap );
				off += GameConnectUtil.e_byte2byte( pDat, off, size, c.unit_data[index].new_flag );
				off += GameConnectUtil.e_byte2byte( pDat, off, size, c.unit_data[index].lock_flag );
				off += GameConnectUtil.e_short2byte( pDat, off, size, c.unit_data[index].status );
			}

			c = null;
			_c = null;

			return off;
		}

		/// <summary>
		/// 'v3武器変更'のレスポンス処理
		/// </summary>
		/// <param name="pDat">パケットバッファ</param>
		/// <param name="off">バッファ格納位置</param>
		/// <param name="size">格納バッファサイズ</param>
		/// <returns>プロトコル構造体</returns>
		public static GameConnect.GssProtocolBase gameConnect_v3_change_weapon_unit_ace_Response( byte[] pDat, int off, int size )
		{
			bool createflg = false;

			GameConnectProt.v3_change_weapon_unit_ace_R res = null;

			try
			{
				res = new GameConnectProt.v3_change_weapon_unit_ace_R();

				// The reply is just the success byte.
				res.success = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;

				createflg = true;
			}
			finally
			{
				if( !createflg )
				{
					res = null;
				}
			}

			return res;
		}

		/// <summary>
		/// 'v3武器ブルージャンク強化'のリクエスト処理
		/// </summary>
		/// <param name="pDat">パケット格納バッファ</param>
		/// <param name="off">バッファ格納位置</param>
		/// <param name="size">格納バッファサイズ</param>
		/// <param name="_c">格納クラス</param>
		/// <returns>処理後の格納位置</returns>
		public static int gameConnect_v3_restrengthen_unit_ace_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			GameConnectProt.v3_restrengthen_unit_ace_Q c = (GameConnectProt.v3_restrengthen_unit_ace_Q)( _c );

			off += GameConnectUtil.e_int2byte( pDat, off, size, c.user_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, c.ticket_id );
			// The target and the material are identified by two item id strings written before the
			// unit record. The unit record's layout is identical to the one in the weapon-change
			// request.
			off += GameConnectUtil.e_string2byte( pDat, off, size, c.restrengthen_ace_user_item_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, c.material_ace_user_item_id );
			// As in the other requests, exactly one record is written, taken from index 0.
			for( int index = 0; index < 1; index++ )
			{
				off += GameConnectUtil.e_string2byte( pDat, off, size, c.unit_data[index].user_item_id );
				off += GameConnectUtil.e_string2byte( pDat, off, size, c.unit_data[index].unit_id );
				off += GameConnectUtil.e_short2byte( pDat, off, size, c.unit_data[index].unit_level );
				off += GameConnectUtil.e_int2byte( pDat, off, size, c.unit_data[index].unit_use_core );
				off += GameConnectUtil.e_short2byte( pDat, off, size, c.unit_data[index].add_hp );
				off += GameConnectUtil.e_short2byte( pDat, off, size, c.unit_data[index].add_short_power );
				off += GameConnectUtil.e_short2byte( pDat, off, size, c.unit_data[index].add_middle_power );
				off += GameConnectUtil.e_short2byte( pDat, off, size, c.unit_data[index].add_long_power );
				off += GameConnectUtil.e_short2byte( pDat, off, size, c.unit_data[index].add_defense );
				off += GameConnectUtil.e_short2byte( pDat, off, size, c.unit_data[index].add_hit_score );
				off += GameConnectUtil.e_short2byte( pDat, off, size, c.unit_data[index].add_response );
				off += GameConnectUtil.e_short2byte( pDat, off, size, c.unit_data[index].add_speed );
				off += GameConnectUtil.e_byte2byte( pDat, off, size, c.unit_data[index].default_weapon_num );
				for( int count = 0; count < c.unit_data[index].default_weapon_num; count++ )
				{
					off += GameConnectUtil.e_string2byte( pDat, off, size, c.unit_data[index].default_weapon_appli_item_ids[count] );
				}
				off += GameConnectUtil.e_int2byte( pDat, off, size, c.unit_data[index].deathblow_id );
				off += GameConnectUtil.e_byte2byte( pDat, off, size, c.unit_data[index].v3_ability_id_num );
				for( int count = 0; count < c.unit_data[index].v3_ability_id_num; count++ )
				{
					off += GameConnectUtil.e_int2byte( pDat, off, size, c.unit_data[index].v3_ability_ids[count] );
				}
				off += GameConnectUtil.e_int2byte( pDat, off, size, c.unit_data[index].v3_suicide_id );
				off += GameConnectUtil.e_byte2byte( pDat, off, size, c.unit_data[index].level_cap );
				off += GameConnectUtil.e_byte2byte( pDat, off, size, c.unit_data[index].new_flag );
				off += GameConnectUtil.e_byte2byte( pDat, off, size, c.unit_data[index].lock_flag );
				off += GameConnectUtil.e_short2byte( pDat, off, size, c.unit_data[index].status );
			}
			// capital comes after the variable-length unit record, so the receiver must parse the
			// whole record to reach it.
			off += GameConnectUtil.e_int2byte( pDat, off, size, c.capital );

			c = null;
			_c = null;

			return off;
		}

		/// <summary>
		/// 'v3武器ブルージャンク強化'のレスポンス処理
		/// </summary>
		/// <param name="pDat">パケットバッファ</param>
		/// <param name="off">バッファ格納位置</param>
		/// <param name="size">格納バッファサイズ</param>
		/// <returns>プロトコル構造体</returns>
		public static GameConnect.GssProtocolBase gameConnect_v3_restrengthen_unit_ace_Response( byte[] pDat, int off, int size )
		{
			bool createflg = false;

			GameConnectProt.v3_restrengthen_unit_ace_R res = null;

			try
			{
				res = new GameConnectProt.v3_restrengthen_unit_ace_R();

				// The reply is only the success byte; no updated unit data is returned in this
				// message.
				res.success = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;

				createflg = true;
			}
			finally
			{
				if( !createflg )
				{
					res = null;
				}
			}

			return res;
		}

		/// <summary>
		/// 'v3キャラ強化'のリクエスト処理
		/// </summary>
		/// <param name="pDat">パケット格納バッファ</param>
		/// <param name="off">バッファ格納位置</param>
		/// <param name="size">格納バッファサイズ</param>
		/// <param name="_c">格納クラス</param>
		/// <returns>処理後の格納位置</returns>
		public static int gameConnect_v3_restrengthen_character_ace_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			GameConnectProt.v3_restrengthen_character_ace_Q c = (GameConnectProt.v3_restrengthen_character_ace_Q)( _c );

			off += GameConnectUtil.e_int2byte( pDat, off, size, c.user_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, c.ticket_id );
			// The character record's layout matches the awakening request. Here it follows two
			// item ids and is followed by capital and required_time.
			off += GameConnectUtil.e_string2byte( pDat, off, size, c.restrengthen_ace_user_item_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, c.material_ace_user_item_id );
			for( int index = 0; index < 1; index++ )
			{
				off += GameConnectUtil.e_string2byte( pDat, off, size, c.character_data[index].user_item_id );
				off += GameConnectUtil.e_string2byte( pDat, off, size, c.character_data[index].character_id );
				off += GameConnectUtil.e_short2byte( pDat, off, size, c.character_data[index].character_level );
				off += GameConnectUtil.e_int2byte( pDat, off, size, c.character_data[index].character_use_core );
				off += GameConnectUtil.e_short2byte( pDat, off, size, c.character_data[index].add_short_power );
				off += GameConnectUtil.e_short2byte( pDat, off, size, c.character_data[index].add_middle_power );
				off += GameConnectUtil.e_short2byte( pDat, off, size, c.character_data[index].add_long_power );
				off += GameConnectUtil.e_short2byte( pDat, off, size, c.character_data[index].add_defense );
				off += GameConnectUtil.e_short2byte( pDat, off, size, c.character_data[index].add_response );
				// The skill count is a single byte that bounds the loop, so
				// skill_combination_appli_item_ids needs at least that many entries.
				off += GameConnectUtil.e_byte2byte( pDat, off, size, c.character_data[index].skill_combination_num );
				for( int count = 0; count < c.character_data[index].skill_combination_num; count++ )
				{
					off += GameConnectUtil.e_string2byte( pDat, off, size, c.character_data[index].skill_combination_appli_item_ids[count] );
				}
				off += GameConnectUtil.e_byte2byte( pDat, off, size, c.character_data[index].fulltime_skill_num );
				for( int count = 0; count < c.character_data[index].fulltime_skill_num; count++ )
				{
					off += GameConnectUtil.e_string2byte( pDat, off, size, c.character_data[index].fulltime_skill_ids[count] );
				}
				off += GameConnectUtil.e_int2byte( pDat, off, size, c.character_data[index].v3_suicide_id );
				off += GameConnectUtil.e_byte2byte( pDat, off, size, c.character_data[index].level_cap );
				off += GameConnectUtil.e_byte2byte( pDat, off, size, c.character_data[index].new_flag );
				off += GameConnectUtil.e_byte2byte( pDat, off, size, c.character_data[index].lock_flag );
				off += GameConnectUtil.e_short2byte( pDat, off, size, c.character_data[index].status );
			}
			off += GameConnectUtil.e_int2byte( pDat, off, size, c.capital );
			// required_time is the last field and, as in the time-shortcut request, is sent as a
			// string.
			off += GameConnectUtil.e_string2byte( pDat, off, size, c.required_time );

			c = null;
			_c = null;

			return off;
		}

		/// <summary>
		/// 'v3キャラ強化'のレスポンス処理
		/// </summary>
		/// <param name="pDat">パケットバッファ</param>
		/// <param name="off">バッファ格納位置</param>
		/// <param name="size">格納バッファサイズ</param>
		/// <returns>プロトコル構造体</returns>
		public static GameConnect.GssProtocolBase gameConnect_v3_restrengthen_character_ace_Response( byte[] pDat, int off, int size )
		{
			bool createflg = false;

			GameConnectProt.v3_restrengthen_character_ace_R res = null;

			try
			{
				res = new GameConnectProt.v3_restrengthen_character_ace_R();

				// The reply is just the success byte.
				res.success = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;

				createflg = true;
			}
			finally
			{
				if( !createflg )
				{
					res = null;
				}
			}

			return res;
		}

		/// <summary>
		/// 'v3ブルージャンク使用'のリクエスト処理
		/// </summary>
		/// <param name="pDat">パケット格納バッファ</param>
		/// <param name="off">バッファ格納位置</param>
		/// <param name="size">格納バッファサイズ</param>
		/// <param name="_c">格納クラス</param>
		/// <returns>処理後の格納位置</returns>
		public static int gameConnect_v3_ace_junk_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			GameConnectProt.v3_ace_junk_Q c = (GameConnectProt.v3_ace_junk_Q)( _c );

			off += GameConnectUtil.e_int2byte( pDat, off, size, c.user_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, c.ticket_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, c.user_item_id );
			// item_type closes the request as a short, after the two id strings.
			off += GameConnectUtil.e_short2byte( pDat, off, size, c.item_type );

			c = null;
			_c = null;

			return off;
		}

		/// <summary>
		/// 'v3ブルージャンク使用'のレスポンス処理
		/// </summary>
		/// <param name="pDat">パケットバッファ</param>
		/// <param name="off">バッファ格納位置</param>
		/// <param name="size">格納バッファサイズ</param>
		/// <returns>プロトコル構造体</returns>
		public static GameConnect.GssProtocolBase gameConnect_v3_ace_junk_Response( byte[] pDat, int off, int size )
		{
			bool createflg = false;
			int l;
			GameConnectProt.v3_ace_junk_R res = null;

			try
			{
				res = new GameConnectProt.v3_ace_junk_R();

				res.success = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				// task_id is decoded with the same prefix rules as the junk reply: a non-positive
				// length leaves it unassigned.
				l = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				if( l > 0 )
				{
					checkPacketRange( off, size, l );
					res.task_id = GameConnectUtil.mekeString( pDat, off, l );
					off += l;
				}

				createflg = true;
			}
			finally
			{
				if( !createflg )
				{
					res = null;
				}
			}

			return res;
		}

		/// <summary>
		/// 'v3タスクショートカット確認'のリクエスト処理
		/// </summary>
		/// <param name="pDat">パケット格納バッファ</param>
		/// <param name="off">バッファ格納位置</param>
		/// <param name="size">格納バッファサイズ</param>
		/// <param name="_c">格納クラス</param>
		/// <returns>処理後の格納位置</returns>
		public static int gameConnect_v3_task_shortcut_check_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			GameConnectProt.v3_task_shortcut_check_Q c = (GameConnectProt.v3_task_shortcut_check_Q)( _c );

			off += GameConnectUtil.e_int2byte( pDat, off, size, c.user_id );
			// Unlike most requests here, no ticket_id is sent; the payload is only the user id and
			// task_id.
			off += GameConnectUtil.e_string2byte( pDat, off, size, c.task_id );

			c = null;
			_c = null;

			return off;
		}

		/// <summary>
		/// 'v3タスクショートカット確認'のレスポンス処理
		/// </summary>
		/// <param name="pDat">パケットバッファ</param>
		/// <param name="off">バッファ格納位置</param>
		/// <param name="size">格納バッファサイズ</param>
		/// <returns>プロトコル構造体</returns>
		public static GameConnect.GssProtocolBase gameConnect_v3_task_shortcut_check_Response( byte[] pDat, int off, int size )
		{
			bool createflg = false;

			GameConnectProt.v3_task_shortcut_check_R res = null;

			try
			{
				res = new GameConnectProt.v3_task_shortcut_check_R();

				// The layout is success, then hour as a 2-byte short and gp as a 4-byte int, 7
				// bytes in total.
				res.success = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				res.hour = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;
				res.gp = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;

				createflg = true;
			}
			finally
			{
				if( !createflg )
				{
					res = null;
				}
			}

			return res;
		}

		/// <summary>
		/// 'v3タスクショートカット'のリクエスト処理
		/// </summary>
		/// <param name="pDat">パケット格納バッファ</param>
		/// <param name="off">バッファ格納位置</param>
		/// <param name="size">格納バッファサイズ</param>
		/// <param name="_c">格納クラス</param>
		/// <returns>処理後の格納位置</returns>
		public static int gameConnect_v3_task_shortcut_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			GameConnectProt.v3_task_shortcut_Q c = (GameConnectProt.v3_task_shortcut_Q)( _c );

			off += GameConnectUtil.e_int2byte( pDat, off, size, c.user_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, c.ticket_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, c.task_id );
			// hour uses the same short encoding as the hour field decoded by the shortcut check
			// reply.
			off += GameConnectUtil.e_short2byte( pDat, off, size, c.hour );

			c = null;
			_c = null;

			return off;
		}

		/// <summary>
		/// 'v3タスクショートカット'のレスポンス処理
		/// </summary>
		/// <param name="pDat">パケットバッファ</param>
		/// <param name="off">バッファ格納位置</param>
		/// <param name="size">格納バッファサイズ</param>
		/// <returns>プロトコル構造体</returns>
		public static GameConnect.GssProtocolBase gameConnect_v3_task_shortcut_Response( byte[] pDat, int off, int size )
		{
			bool createflg = false;

			GameConnectProt.v3_task_shortcut_R res = null;

			try
			{
				res = new GameConnectProt.v3_task_shortcut_R();

				// The reply is success followed by gp as a 4-byte int.
				res.success = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				res.gp = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;

				createflg = true;
			}
			finally
			{
				if( !createflg )
				{
					res = null;
				}
			}

			return res;
		}

		/// <summary>
		/// 読み出す長さがバッファの残りに収まるか確認します
		/// </summary>
		/// <param name="off">バッファ格納位置</param>
		/// <param name="size">格納バッファサイズ</param>
		/// <param name="length">読み出すバイト数</param>
		private static void checkPacketRange( int off, int size, long length )
		{
			// The remaining space is computed in long so that size minus off cannot wrap, and
			// length must lie in 0..size-off. Example: size 50 and off 40 accept length 10 and
			// reject 11. If off already exceeds size, even length 0 throws. The exception
			// propagates through the callers' finally blocks, which then discard their result.
			if( length < 0 || length > (long)size - off )
			{
				throw new System.ArgumentOutOfRangeException( "length" );
			}
		}

		/// <summary>
		/// Holds a save snapshot. The constructor fills player_data with one entry and force_data
		/// with three. The unit, ship, character, option-part and item arrays stay null until the
		/// matching make_ method is called with a count. The short and byte count fields are
		/// separate from the arrays and are not updated by the make_ methods.
		/// </summary>
		public class player_save_data : GameConnect.GssProtocolBase
		{
			public GameConnectProt.player_info_data[] player_data;
			public short unit_num;
			public GameConnectProt.unit_save_data[] unit_save_array;
			public short ship_num;
			public GameConnectProt.battle_ship_save_data[] battle_ship_save_array;
			public short character_num;
			public GameConnectProt.character_save_data[] character_save_array;
			public short option_part_num;
			public GameConnectProt.option_part_save_data[] option_part_save_array;
			public byte item_save_num;
			public int[] item_save_app_id_array;
			public short[] item_save_array;
			public GameConnectProt.force_save_data[] force_data;
			/// <summary>
			/// The struct command id is passed to the base, which tags this object as player save
			/// data.
			/// </summary>
			public player_save_data()
				: base( GAMECONNECT_CMDID.GAMECONNECT_PLAYER_SAVE_DATA_STRUCT )
			{
				make_player_data( 1 );
				make_force_data( 3 );
			}
			/// <summary>
			/// Replaces any existing array with count new entries, each created up front. A count
			/// of 0 gives an empty array and a negative count throws OverflowException.
			/// </summary>
			public void make_player_data( int count )
			{
				player_data = new GameConnectProt.player_info_data[count];
				for( int i = 0; i < count; i++ )
				{
					player_data[i] = new GameConnectProt.player_info_data();
				}
			}
			/// <summary>
			/// Follows the same pattern as make_player_data: the old array is discarded and every
			/// slot gets a new unit_save_data.
			/// </summary>
			public void make_unit_save_array( int count )
			{
				unit_save_array = new GameConnectProt.unit_save_data[count];
				for( int i = 0; i < count; i++ )
				{
					unit_save_array[i] = new GameConnectProt.unit_save_data();
				}
			}
			public void make_battle_ship_save_array( int count )
			{
				battle_ship_save_array = new GameConnectProt.battle_ship_save_data[count];
				for( int i = 0; i < count; i++ )
				{
					battle_ship_save_array[i] = new GameConnectProt.battle_ship_save_data();
				}
			}
			public void make_character_save_array( int count )
			{
				character_save_array = new GameConnectProt.character_save_data[count];
				for( int i = 0; i < count; i++ )
				{
					character_save_array[i] = new GameConnectProt.character_save_data();
				}
			}
			public void make_option_part_save_array( int count )
			{
				option_part_save_array = new GameConnectProt.option_part_save_data[count];
				for( int i = 0; i < count; i++ )
				{
					option_part_save_array[i] = new GameConnectProt.option_part_save_data();
				}
			}
			/// <summary>
			/// The two item arrays hold ints and shorts without element objects, and each is sized
			/// by its own call. Nothing here keeps their lengths equal to each other or to
			/// item_save_num.
			/// </summary>
			public void make_item_save_app_id_array( int count )
			{
				item_save_app_id_array = new int[count];
			}
			public void make_item_save_array( int count )
			{
				item_save_array = new short[count];
			}
			/// <summary>
			/// The constructor calls this with 3; calling it again discards the previous force
			/// entries.
			/// </summary>
			public void make_force_data( int count )
			{
				force_data = new GameConnectProt.force_save_data[count];
				for( int i = 0; i < count; i++ )
				{
					force_data[i] = new GameConnectProt.force_save_data();
				}
			}
		};
		public partial class unit_save_data : GameConnect.GssProtocolBase
		{
			/// <summary>
			/// A flat record of one unit's saved values with no arrays, so it needs no make_
			/// helpers and every field starts at its type's default.
			/// </summary>
			public string user_item_id;
			public int unit_id;
			public short unit_level;
			public byte unit_lasting;
			public int unit_exp;
			public byte level_cap;
			public byte new_flag;
			public byte develop_flag;
			public byte lock_flag;
			public short status;
		};
	}
}
