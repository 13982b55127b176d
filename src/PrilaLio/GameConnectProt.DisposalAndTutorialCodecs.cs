/*
 * Builds and parses the binary messages for disposing of characters, ships, option parts and
 * items, for tutorial progress, for lock flags and for master-data lookups. Each Request method
 * casts the shared GssProtocolBase argument to its own _Q type and writes that type's fields into
 * pDat at off, in a fixed order, with GameConnectUtil's e_* writers. It returns the advanced
 * offset. Each Response method builds a new _R object and fills it from pDat with the d_* readers,
 * moving off by hand past each field. The static checkRemain is their one shared guard: it runs
 * before any count-driven allocation or length-prefixed string is read.
 */
using System.Net.Sockets;

using UnityEngine;


// プロトコル設定
namespace PrilaLio
{
	public partial class GameConnectProt : MonoBehaviour {

		/// <summary>
		/// Throws IndexOutOfRangeException unless off and len are non-negative and at least len
		/// bytes of pDat remain after off. Comparing len with pDat.Length - off avoids the int
		/// overflow that off + len could cause. Example: with a 10-byte array and off 8, len 2
		/// passes but len 3 throws. The check uses the array's full length, not the size argument
		/// the readers get.
		/// </summary>
		static private void checkRemain( byte[] pDat, int off, int len )
		{
			if ( len < 0 || off < 0 || len > pDat.Length - off ) {
				throw new System.IndexOutOfRangeException () ;
			}
		}

		/// <summary>
		/// Request layout: user_id as an int, ticket_id as a string, num as an int, then num
		/// strings from disposal_list, then capital as an int. Each writer's return is added to
		/// off, so the value returned is the offset just past capital. The caller can use it as the
		/// message length or as the start of the next field.
		/// </summary>
		static public int gameConnect_disposal_character_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			// A _c of any other concrete type makes this cast throw InvalidCastException before
			// anything is written.
			GameConnectProt.disposal_character_Q	work = (GameConnectProt.disposal_character_Q)_c ;

			off += GameConnectUtil.e_int2byte( pDat, off, size, work.user_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, work.ticket_id );
			off += GameConnectUtil.e_int2byte( pDat, off, size, work.num );
			// The loop is driven by num, not by the list's length, so disposal_list must hold at
			// least num entries or indexing throws partway through, after earlier fields are
			// already in pDat. A num of zero writes only the count.
			for ( int i = 0; i < work.num; i++ ) {
				off += GameConnectUtil.e_string2byte( pDat, off, size, work.disposal_list[i] );
			} // for
			// capital follows the variable-length list, so its position depends on the encoded
			// size of every preceding string.
			off += GameConnectUtil.e_int2byte( pDat, off, size, work.capital );

			work = null ;
			_c = null ;

			return	off ;
		}

		/// <summary>
		/// The response body is a single byte, success, read at off. The local off is advanced, but
		/// the new value is not returned, so the caller cannot learn from this method how many
		/// bytes were used.
		/// </summary>
		static public GameConnect.GssProtocolBase gameConnect_disposal_character_Response( byte[] pDat, int off, int size )
		{
			// flow becomes true only after every field is read. If a reader throws first, the
			// finally block clears work and the exception still propagates to the caller.
			bool	flow = false ;
			GameConnectProt.disposal_character_R	work = null;
			try {
			work = new GameConnectProt.disposal_character_R () ;

			work.success = GameConnectUtil.d_byte2byte( pDat, off, size );
			off += 1;

			flow = true ;
			} finally {
				if ( !flow ) {
					work = null ;
				}
			}

			return	work ;
		}

		/// <summary>
		/// Same wire layout as the character disposal request: user_id, ticket_id, int count, count
		/// strings, then capital. Only the _Q type differs.
		/// </summary>
		static public int gameConnect_disposal_ship_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			GameConnectProt.disposal_ship_Q	work = (GameConnectProt.disposal_ship_Q)_c ;

			off += GameConnectUtil.e_int2byte( pDat, off, size, work.user_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, work.ticket_id );
			off += GameConnectUtil.e_int2byte( pDat, off, size, work.num );
			for ( int i = 0; i < work.num; i++ ) {
				off += GameConnectUtil.e_string2byte( pDat, off, size, work.disposal_list[i] );
			} // for
			off += GameConnectUtil.e_int2byte( pDat, off, size, work.capital );

			work = null ;
			_c = null ;

			return	off ;
		}

		/// <summary>
		/// Reads only the one-byte success field into a new disposal_ship_R.
		/// </summary>
		static public GameConnect.GssProtocolBase gameConnect_disposal_ship_Response( byte[] pDat, int off, int size )
		{
			bool	flow = false ;
			GameConnectProt.disposal_ship_R	work = null;
			try {
			work = new GameConnectProt.disposal_ship_R () ;

			work.success = GameConnectUtil.d_byte2byte( pDat, off, size );
			off += 1;

			flow = true ;
			} finally {
				if ( !flow ) {
					work = null ;
				}
			}

			return	work ;
		}

		/// <summary>
		/// Option parts use the same layout as the character and ship disposal requests.
		/// disposal_list must again hold at least num strings.
		/// </summary>
		static public int gameConnect_disposal_option_part_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			GameConnectProt.disposal_option_part_Q	work = (GameConnectProt.disposal_option_part_Q)_c ;

			off += GameConnectUtil.e_int2byte( pDat, off, size, work.user_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, work.ticket_id );
			off += GameConnectUtil.e_int2byte( pDat, off, size, work.num );
			for ( int i = 0; i < work.num; i++ ) {
				off += GameConnectUtil.e_string2byte( pDat, off, size, work.disposal_list[i] );
			} // for
			off += GameConnectUtil.e_int2byte( pDat, off, size, work.capital );

			work = null ;
			_c = null ;

			return	off ;
		}

		/// <summary>
		/// Reads the one-byte success result for option-part disposal.
		/// </summary>
		static public GameConnect.GssProtocolBase gameConnect_disposal_option_part_Response( byte[] pDat, int off, int size )
		{
			bool	flow = false ;
			GameConnectProt.disposal_option_part_R	work = null;
			try {
			work = new GameConnectProt.disposal_option_part_R () ;

			work.success = GameConnectUtil.d_byte2byte( pDat, off, size );
			off += 1;

			flow = true ;
			} finally {
				if ( !flow ) {
					work = null ;
				}
			}

			return	work ;
		}

		/// <summary>
		/// Item disposal differs from the other disposal requests: each list entry is a pair, an
		/// appli_item_id string followed by an int quantity. Example: num 2 writes id, quantity,
		/// id, quantity before capital.
		/// </summary>
		static public int gameConnect_disposal_item_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			GameConnectProt.disposal_item_Q	work = (GameConnectProt.disposal_item_Q)_c ;

			off += GameConnectUtil.e_int2byte( pDat, off, size, work.user_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, work.ticket_id );
			off += GameConnectUtil.e_int2byte( pDat, off, size, work.num );
			// Each entry's id and quantity are written back to back, interleaved rather than as
			// two separate arrays.
			for ( int i = 0; i < work.num; i++ ) {
				off += GameConnectUtil.e_string2byte( pDat, off, size, work.disposal_list[i].appli_item_id );
				off += GameConnectUtil.e_int2byte( pDat, off, size, work.disposal_list[i].num );
			} // for
			off += GameConnectUtil.e_int2byte( pDat, off, size, work.capital );

			work = null ;
			_c = null ;

			return	off ;
		}

		/// <summary>
		/// Reads the one-byte success result for item disposal.
		/// </summary>
		static public GameConnect.GssProtocolBase gameConnect_disposal_item_Response( byte[] pDat, int off, int size )
		{
			bool	flow = false ;
			GameConnectProt.disposal_item_R	work = null;
			try {
			work = new GameConnectProt.disposal_item_R () ;

			work.success = GameConnectUtil.d_byte2byte( pDat, off, size );
			off += 1;

			flow = true ;
			} finally {
				if ( !flow ) {
					work = null ;
				}
			}

			return	work ;
		}

		/// <summary>
		/// Sends only user_id as an int, with no ticket_id, unlike the disposal and tutorial_end
		/// requests.
		/// </summary>
		static public int gameConnect_load_all_stage_state_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			GameConnectProt.load_all_stage_state_Q	work = (GameConnectProt.load_all_stage_state_Q)_c ;

			off += GameConnectUtil.e_int2byte( pDat, off, size, work.user_id );

			work = null ;
			_c = null ;

			return	off ;
		}

		/// <summary>
		/// Parses success, a two-byte count, then count entries. Each entry is an int length, that
		/// many bytes of stage_id text, then a one-byte stage_free_flag.
		/// </summary>
		static public GameConnect.GssProtocolBase gameConnect_load_all_stage_state_Response( byte[] pDat, int off, int size )
		{
			bool	flow = false ;
			int		bud ;
			GameConnectProt.load_all_stage_state_R	work = null;
			try {
			work = new GameConnectProt.load_all_stage_state_R () ;

			work.success = GameConnectUtil.d_byte2byte( pDat, off, size );
			off += 1;
			// The count here is read as a short (2 bytes), while the master-data responses below
			// use a 4-byte int count.
			work.num = GameConnectUtil.d_byte2short( pDat, off, size );
			off += 2;
			// Each entry takes at least 5 bytes (a 4-byte length and a 1-byte flag), so requiring
			// num bytes left is a loose lower bound. It rejects a negative count or one larger
			// than the buffer before make_stage_save_array allocates for it.
			checkRemain( pDat, off, work.num );
			work.make_stage_save_array ( work.num );
			for ( int i = 0; i < work.num; i++ ) {
				// bud is reused for every length prefix and is read before the string it
				// describes.
				bud = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				// Rejects a negative length or one longer than the remaining bytes. A zero length
				// passes and skips the string.
				checkRemain( pDat, off, bud );
				// With length 0 no bytes are consumed and stage_id keeps whatever
				// make_stage_save_array gave it. Example: length 3 takes 4 + 3 + 1 = 8 bytes for
				// the entry.
				if ( bud > 0 ) {
					work.stage_save_array[i].stage_id = GameConnectUtil.mekeString( pDat, off, bud );
					off += bud;
				}
				// The flag is read after the optional string, so a wrong length shifts every
				// following field and entry.
				work.stage_save_array[i].stage_free_flag = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
			}

			flow = true ;
			} finally {
				if ( !flow ) {
					work = null ;
				}
			}

			return	work ;
		}

		/// <summary>
		/// Request: user_id, ticket_id, then number as an int.
		/// </summary>
		static public int gameConnect_tutorial_process_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			GameConnectProt.tutorial_process_Q	work = (GameConnectProt.tutorial_process_Q)_c ;

			off += GameConnectUtil.e_int2byte( pDat, off, size, work.user_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, work.ticket_id );
			off += GameConnectUtil.e_int2byte( pDat, off, size, work.number );

			work = null ;
			_c = null ;

			return	off ;
		}

		/// <summary>
		/// Reads only the one-byte success field for the tutorial-process call.
		/// </summary>
		static public GameConnect.GssProtocolBase gameConnect_tutorial_process_Response( byte[] pDat, int off, int size )
		{
			bool	flow = false ;
			GameConnectProt.tutorial_process_R	work = null;
			try {
			work = new GameConnectProt.tutorial_process_R () ;

			work.success = GameConnectUtil.d_byte2byte( pDat, off, size );
			off += 1;

			flow = true ;
			} finally {
				if ( !flow ) {
					work = null ;
				}
			}

			return	work ;
		}

		/// <summary>
		/// Request: user_id, ticket_id, then flag as a single byte via e_byte2byte rather than an
		/// int.
		/// </summary>
		static public int gameConnect_tutorial_end_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			GameConnectProt.tutorial_end_Q	work = (GameConnectProt.tutorial_end_Q)_c ;

			off += GameConnectUtil.e_int2byte( pDat, off, size, work.user_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, work.ticket_id );
			// flag takes one byte, so the returned offset is one past the end of the encoded
			// ticket_id.
			off += GameConnectUtil.e_byte2byte( pDat, off, size, work.flag );

			work = null ;
			_c = null ;

			return	off ;
		}

		/// <summary>
		/// Reads only the one-byte success field for tutorial_end.
		/// </summary>
		static public GameConnect.GssProtocolBase gameConnect_tutorial_end_Response( byte[] pDat, int off, int size )
		{
			bool	flow = false ;
			GameConnectProt.tutorial_end_R	work = null;
			try {
			work = new GameConnectProt.tutorial_end_R () ;

			work.success = GameConnectUtil.d_byte2byte( pDat, off, size );
			off += 1;

			flow = true ;
			} finally {
				if ( !flow ) {
					work = null ;
				}
			}

			return	work ;
		}

		/// <summary>
		/// Same layout as tutorial_end: user_id, ticket_id, one-byte flag. Only the _Q type
		/// differs.
		/// </summary>
		static public int gameConnect_tutorial_end_colosseum_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			GameConnectProt.tutorial_end_colosseum_Q	work = (GameConnectProt.tutorial_end_colosseum_Q)_c ;

			off += GameConnectUtil.e_int2byte( pDat, off, size, work.user_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, work.ticket_id );
			off += GameConnectUtil.e_byte2byte( pDat, off, size, work.flag );

			work = null ;
			_c = null ;

			return	off ;
		}

		/// <summary>
		/// Reads only the one-byte success field for the colosseum variant.
		/// </summary>
		static public GameConnect.GssProtocolBase gameConnect_tutorial_end_colosseum_Response( byte[] pDat, int off, int size )
		{
			bool	flow = false ;
			GameConnectProt.tutorial_end_colosseum_R	work = null;
			try {
			work = new GameConnectProt.tutorial_end_colosseum_R () ;

			work.success = GameConnectUtil.d_byte2byte( pDat, off, size );
			off += 1;

			flow = true ;
			} finally {
				if ( !flow ) {
					work = null ;
				}
			}

			return	work ;
		}

		/// <summary>
		/// Query request carrying only user_id as an int.
		/// </summary>
		static public int gameConnect_get_tutorial_end_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			GameConnectProt.get_tutorial_end_Q	work = (GameConnectProt.get_tutorial_end_Q)_c ;

			off += GameConnectUtil.e_int2byte( pDat, off, size, work.user_id );

			work = null ;
			_c = null ;

			return	off ;
		}

		/// <summary>
		/// Two consecutive single bytes: success, then flag. The whole body is 2 bytes.
		/// </summary>
		static public GameConnect.GssProtocolBase gameConnect_get_tutorial_end_Response( byte[] pDat, int off, int size )
		{
			bool	flow = false ;
			GameConnectProt.get_tutorial_end_R	work = null;
			try {
			work = new GameConnectProt.get_tutorial_end_R () ;

			work.success = GameConnectUtil.d_byte2byte( pDat, off, size );
			off += 1;
			// flag is read even when success indicates failure; nothing here branches on success.
			work.flag = GameConnectUtil.d_byte2byte( pDat, off, size );
			off += 1;

			flow = true ;
			} finally {
				if ( !flow ) {
					work = null ;
				}
			}

			return	work ;
		}

		/// <summary>
		/// Same single-int request as get_tutorial_end, for the colosseum variant.
		/// </summary>
		static public int gameConnect_get_tutorial_end_colosseum_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			GameConnectProt.get_tutorial_end_colosseum_Q	work = (GameConnectProt.get_tutorial_end_colosseum_Q)_c ;

			off += GameConnectUtil.e_int2byte( pDat, off, size, work.user_id );

			work = null ;
			_c = null ;

			return	off ;
		}

		/// <summary>
		/// Same two-byte body as get_tutorial_end_Response: success, then flag.
		/// </summary>
		static public GameConnect.GssProtocolBase gameConnect_get_tutorial_end_colosseum_Response( byte[] pDat, int off, int size )
		{
			bool	flow = false ;
			GameConnectProt.get_tutorial_end_colosseum_R	work = null;
			try {
			work = new GameConnectProt.get_tutorial_end_colosseum_R () ;

			work.success = GameConnectUtil.d_byte2byte( pDat, off, size );
			off += 1;
			work.flag = GameConnectUtil.d_byte2byte( pDat, off, size );
			off += 1;

			flow = true ;
			} finally {
				if ( !flow ) {
					work = null ;
				}
			}

			return	work ;
		}

		/// <summary>
		/// Request: user_id, ticket_id, a count written as a short, then three arrays written
		/// column by column, not as per-item records.
		/// </summary>
		static public int gameConnect_save_ms_lock_flag_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			GameConnectProt.save_ms_lock_flag_Q	work = (GameConnectProt.save_ms_lock_flag_Q)_c ;

			off += GameConnectUtil.e_int2byte( pDat, off, size, work.user_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, work.ticket_id );
			// The count goes out as a two-byte short via e_short2byte, while the disposal requests
			// write theirs as an int.
			off += GameConnectUtil.e_short2byte( pDat, off, size, work.num );
			// All user_item_id strings come first. Example: num 2 writes s0, s1, then two ints,
			// then two flag bytes.
			for ( int i = 0; i < work.num; i++ ) {
				off += GameConnectUtil.e_string2byte( pDat, off, size, work.user_item_id_array[i] );
			} // for
			// appli_item_id values are cast to int before encoding, so each takes the int writer's
			// width whatever the array's element type.
			for ( int i = 0; i < work.num; i++ ) {
				off += GameConnectUtil.e_int2byte( pDat, off, size, (int)work.appli_item_id_array[i] );
			} // for
			// All three arrays must hold at least num entries. A shorter flag_array throws only
			// after the ids are already written.
			for ( int i = 0; i < work.num; i++ ) {
				off += GameConnectUtil.e_byte2byte( pDat, off, size, work.flag_array[i] );
			} // for

			work = null ;
			_c = null ;

			return	off ;
		}

		/// <summary>
		/// Reads only the one-byte success result for this lock-flag save.
		/// </summary>
		static public GameConnect.GssProtocolBase gameConnect_save_ms_lock_flag_Response( byte[] pDat, int off, int size )
		{
			bool	flow = false ;
			GameConnectProt.save_ms_lock_flag_R	work = null;
			try {
			work = new GameConnectProt.save_ms_lock_flag_R () ;

			work.success = GameConnectUtil.d_byte2byte( pDat, off, size );
			off += 1;

			flow = true ;
			} finally {
				if ( !flow ) {
					work = null ;
				}
			}

			return	work ;
		}

		/// <summary>
		/// Identical wire layout to save_ms_lock_flag: short count, then the id strings, int ids
		/// and flag bytes as three blocks.
		/// </summary>
		static public int gameConnect_save_ws_lock_flag_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			GameConnectProt.save_ws_lock_flag_Q	work = (GameConnectProt.save_ws_lock_flag_Q)_c ;

			off += GameConnectUtil.e_int2byte( pDat, off, size, work.user_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, work.ticket_id );
			off += GameConnectUtil.e_short2byte( pDat, off, size, work.num );
			for ( int i = 0; i < work.num; i++ ) {
				off += GameConnectUtil.e_string2byte( pDat, off, size, work.user_item_id_array[i] );
			} // for
			for ( int i = 0; i < work.num; i++ ) {
				off += GameConnectUtil.e_int2byte( pDat, off, size, (int)work.appli_item_id_array[i] );
			} // for
			for ( int i = 0; i < work.num; i++ ) {
				off += GameConnectUtil.e_byte2byte( pDat, off, size, work.flag_array[i] );
			} // for

			work = null ;
			_c = null ;

			return	off ;
		}

		/// <summary>
		/// Reads only the one-byte success result.
		/// </summary>
		static public GameConnect.GssProtocolBase gameConnect_save_ws_lock_flag_Response( byte[] pDat, int off, int size )
		{
			bool	flow = false ;
			GameConnectProt.save_ws_lock_flag_R	work = null;
			try {
			work = new GameConnectProt.save_ws_lock_flag_R () ;

			work.success = GameConnectUtil.d_byte2byte( pDat, off, size );
			off += 1;

			flow = true ;
			} finally {
				if ( !flow ) {
					work = null ;
				}
			}

			return	work ;
		}

		/// <summary>
		/// Identical wire layout to the other two lock-flag saves, using the character _Q type.
		/// </summary>
		static public int gameConnect_save_character_lock_flag_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			GameConnectProt.save_character_lock_flag_Q	work = (GameConnectProt.save_character_lock_flag_Q)_c ;

			off += GameConnectUtil.e_int2byte( pDat, off, size, work.user_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, work.ticket_id );
			off += GameConnectUtil.e_short2byte( pDat, off, size, work.num );
			for ( int i = 0; i < work.num; i++ ) {
				off += GameConnectUtil.e_string2byte( pDat, off, size, work.user_item_id_array[i] );
			} // for
			for ( int i = 0; i < work.num; i++ ) {
				off += GameConnectUtil.e_int2byte( pDat, off, size, (int)work.appli_item_id_array[i] );
			} // for
			for ( int i = 0; i < work.num; i++ ) {
				off += GameConnectUtil.e_byte2byte( pDat, off, size, work.flag_array[i] );
			} // for

			work = null ;
			_c = null ;

			return	off ;
		}

		/// <summary>
		/// Reads only the one-byte success result.
		/// </summary>
		static public GameConnect.GssProtocolBase gameConnect_save_character_lock_flag_Response( byte[] pDat, int off, int size )
		{
			bool	flow = false ;
			GameConnectProt.save_character_lock_flag_R	work = null;
			try {
			work = new GameConnectProt.save_character_lock_flag_R () ;

			work.success = GameConnectUtil.d_byte2byte( pDat, off, size );
			off += 1;

			flow = true ;
			} finally {
				if ( !flow ) {
					work = null ;
				}
			}

			return	work ;
		}

		/// <summary>
		/// Master-data request with no user_id: an int count followed by that many int ids from
		/// id_array.
		/// </summary>
		static public int gameConnect_get_master_unit_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			GameConnectProt.get_master_unit_Q	work = (GameConnectProt.get_master_unit_Q)_c ;

			off += GameConnectUtil.e_int2byte( pDat, off, size, work.num );
			for ( int i = 0; i < work.num; i++ ) {
				off += GameConnectUtil.e_int2byte( pDat, off, size, work.id_array[i] );
			} // for

			work = null ;
			_c = null ;

			return	off ;
		}

		/// <summary>
		/// Parses success, an int count and count unit records. Each record has 75 bytes of
		/// fixed-width fields plus two length-prefixed strings, name and weapon_name. Example: a
		/// name of 6 bytes and an empty weapon_name make a 75 + 6 = 81-byte record.
		/// </summary>
		static public GameConnect.GssProtocolBase gameConnect_get_master_unit_Response( byte[] pDat, int off, int size )
		{
			bool	flow = false ;
			int		bud ;
			GameConnectProt.get_master_unit_R	work = null;
			try {
			work = new GameConnectProt.get_master_unit_R () ;

			work.success = GameConnectUtil.d_byte2byte( pDat, off, size );
			off += 1;
			// The count is a 4-byte int here, unlike the short used by load_all_stage_state.
			work.num = GameConnectUtil.d_byte2int( pDat, off, size );
			off += 4;
			// Requires num bytes left before allocating, though each record needs at least 75.
			// This rejects negative counts and counts larger than the buffer, but not every
			// truncated body.
			checkRemain( pDat, off, work.num );
			work.make_unit_master ( work.num );
			for ( int i = 0; i < work.num; i++ ) {
				work.unit_master[i].appli_item_id = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				work.unit_master[i].series = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				// First length prefix, for name. The same check-then-skip pattern is repeated for
				// weapon_name below.
				bud = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				checkRemain( pDat, off, bud );
				// A zero length skips the string and leaves name as make_unit_master set it. The
				// next field starts right after the prefix.
				if ( bud > 0 ) {
					work.unit_master[i].name = GameConnectUtil.mekeString( pDat, off, bud );
					off += bud;
				}
				work.unit_master[i].disposal_price = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				work.unit_master[i].rarity = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				work.unit_master[i].lasting = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				bud = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				checkRemain( pDat, off, bud );
				if ( bud > 0 ) {
					work.unit_master[i].weapon_name = GameConnectUtil.mekeString( pDat, off, bud );
					off += bud;
				}
				work.unit_master[i].weapon_range = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;
				work.unit_master[i].weapon_category = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;
				// weapon_effect is a 4-byte int for units, whereas the ship record reads it as a
				// 2-byte short. The offsets differ between the two parsers from here on.
				work.unit_master[i].weapon_effect = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				work.unit_master[i].weapon_hit = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;
				work.unit_master[i].wake = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				work.unit_master[i].hp = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				work.unit_master[i].weapon_power = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;
				work.unit_master[i].defense = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;
				work.unit_master[i].response = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;
				work.unit_master[i].speed = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				work.unit_master[i].cost = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;
				work.unit_master[i].rightness = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				// Units carry five abilities of 4 bytes each (20 bytes). Ships carry three.
				work.unit_master[i].ability1 = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				work.unit_master[i].ability2 = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				work.unit_master[i].ability3 = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				work.unit_master[i].ability4 = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				work.unit_master[i].ability5 = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				work.unit_master[i].size = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				work.unit_master[i].reference_id = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				work.unit_master[i].suicide_id = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				work.unit_master[i].crash_effect = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;
			}

			flow = true ;
			} finally {
				if ( !flow ) {
					work = null ;
				}
			}

			return	work ;
		}

		static public int gameConnect_get_master_ship_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			GameConnectProt.get_master_ship_Q	work = (GameConnectProt.get_master_ship_Q)_c ;

			off += GameConnectUtil.e_int2byte( pDat, off, size, work.num );
			for ( int i = 0; i < work.num; i++ ) {
				off += GameConnectUtil.e_int2byte( pDat, off, size, work.id_array[i] );
			} // for

			work = null ;
			_c = null ;

			return	off ;
		}

		/// <summary>
		/// Parses ship records. Each has 84 bytes of fixed-width fields plus name and weapon_name
		/// strings. It adds deployment, three develop level and id pairs, and three crew bytes to
		/// the unit layout, and has fewer abilities.
		/// </summary>
		static public GameConnect.GssProtocolBase gameConnect_get_master_ship_Response( byte[] pDat, int off, int size )
		{
			bool	flow = false ;
			int		bud ;
			GameConnectProt.get_master_ship_R	work = null;
			try {
			work = new GameConnectProt.get_master_ship_R () ;

			work.success = GameConnectUtil.d_byte2byte( pDat, off, size );
			off += 1;
			// Count is a 4-byte int, checked by checkRemain against the remaining bytes before
			// make_ship_master allocates.
			work.num = GameConnectUtil.d_byte2int( pDat, off, size );
			off += 4;
			checkRemain( pDat, off, work.num );
			work.make_ship_master ( work.num );
			for ( int i = 0; i < work.num; i++ ) {
				work.ship_master[i].appli_item_id = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				work.ship_master[i].series = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				bud = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				checkRemain( pDat, off, bud );
				if ( bud > 0 ) {
					work.ship_master[i].name = GameConnectUtil.mekeString( pDat, off, bud );
					off += bud;
				}
				work.ship_master[i].disposal_price = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				work.ship_master[i].rarity = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				work.ship_master[i].lasting = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				bud = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				checkRemain( pDat, off, bud );
				if ( bud > 0 ) {
					work.ship_master[i].weapon_name = GameConnectUtil.mekeString( pDat, off, bud );
					off += bud;
				}
				work.ship_master[i].weapon_range = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;
				work.ship_master[i].weapon_category = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;
				// Here weapon_effect is a 2-byte short; in the unit parser the same field is 4
				// bytes.
				work.ship_master[i].weapon_effect = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;
				work.ship_master[i].weapon_hit = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;
				work.ship_master[i].wake = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				work.ship_master[i].hp = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				work.ship_master[i].weapon_power = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;
				work.ship_master[i].defense = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;
				work.ship_master[i].response = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;
				work.ship_master[i].speed = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				work.ship_master[i].cost = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;
				// deployment is a ship-only byte between cost and rightness. Dropping it would
				// shift every later field by one.
				work.ship_master[i].deployment = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				work.ship_master[i].rightness = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				work.ship_master[i].ability1 = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				work.ship_master[i].ability2 = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				work.ship_master[i].ability3 = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				// Each develop pair is a 1-byte level then a 4-byte id, 15 bytes for the three
				// pairs.
				work.ship_master[i].develop_lv1 = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				work.ship_master[i].develop_id1 = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				work.ship_master[i].develop_lv2 = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				work.ship_master[i].develop_id2 = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				work.ship_master[i].develop_lv3 = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				work.ship_master[i].develop_id3 = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				work.ship_master[i].size = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				work.ship_master[i].reference_id = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				work.ship_master[i].suicide_id = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				work.ship_master[i].crash_effect = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;
				// The three trailing crew bytes close the record; the next record's appli_item_id
				// starts right after leader_sub_seat.
				work.ship_master[i].subcrew_num = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				work.ship_master[i].leader_num = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				work.ship_master[i].leader_sub_seat = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
			}

			flow = true ;
			} finally {
				if ( !flow ) {
					work = null ;
				}
			}

			return	work ;
		}

		/// <summary>
		/// Same request layout as the unit and ship lookups: int count, then int ids.
		/// </summary>
		static public int gameConnect_get_master_character_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			GameConnectProt.get_master_character_Q	work = (GameConnectProt.get_master_character_Q)_c ;

			off += GameConnectUtil.e_int2byte( pDat, off, size, work.num );
			for ( int i = 0; i < work.num; i++ ) {
				off += GameConnectUtil.e_int2byte( pDat, off, size, work.id_array[i] );
			} // for

			work = null ;
			_c = null ;

			return	off ;
		}

		/// <summary>
		/// Parses character records: 35 fixed-width bytes plus a single length-prefixed name. There
		/// is no weapon section. Example: a 4-byte name gives a 39-byte record.
		/// </summary>
		static public GameConnect.GssProtocolBase gameConnect_get_master_character_Response( byte[] pDat, int off, int size )
		{
			bool	flow = false ;
			int		bud ;
			GameConnectProt.get_master_character_R	work = null;
			try {
			work = new GameConnectProt.get_master_character_R () ;

			work.success = GameConnectUtil.d_byte2byte( pDat, off, size );
			off += 1;
			work.num = GameConnectUtil.d_byte2int( pDat, off, size );
			off += 4;
			checkRemain( pDat, off, work.num );
			work.make_character_master ( work.num );
			for ( int i = 0; i < work.num; i++ ) {
				work.character_master[i].appli_item_id = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				work.character_master[i].series = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				bud = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				checkRemain( pDat, off, bud );
				if ( bud > 0 ) {
					work.character_master[i].name = GameConnectUtil.mekeString( pDat, off, bud );
					off += bud;
				}
				work.character_master[i].disposal_price = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				work.character_master[i].rarity = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				work.character_master[i].lasting = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				// Three 2-byte power values (short, middle, long) take the place of the weapon
				// fields of units and ships.
				work.character_master[i].short_power = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;
				work.character_master[i].middle_power = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;
				work.character_master[i].long_power = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;
				work.character_master[i].defense = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;
				work.character_master[i].response = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;
				work.character_master[i].wake = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				// cost is one byte for characters, while the unit and ship parsers read cost as a
				// 2-byte short.
				work.character_master[i].cost = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				work.character_master[i].growth_type = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				work.character_master[i].growth_rate = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				work.character_master[i].wake_growth = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
				work.character_master[i].skill = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;
				work.character_master[i].subskill = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;
				work.character_master[i].sub_cost = GameConnectUtil.d_byte2byte( pDat, off, size );
				off += 1;
			}

			flow = true ;
			} finally {
				if ( !flow ) {
					work = null ;
				}
			}

			return	work ;
		}

		/// <summary>
		/// Same request layout as the other master lookups: int count, then that many int ids from
		/// id_array.
		/// </summary>
		static public int gameConnect_get_master_option_part_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			GameConnectProt.get_master_option_part_Q	work = (GameConnectProt.get_master_option_part_Q)_c ;

			off += GameConnectUtil.e_int2byte( pDat, off, size, work.num );
			for ( int i = 0; i < work.num; i++ ) {
				off += GameConnectUtil.e_int2byte( pDat, off, size, work.id_array[i] );
			} // for

			work = null ;
			_c = null ;

			return	off ;
		}

	} // end of class

} // end of namespace
