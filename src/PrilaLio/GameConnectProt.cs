/*
 * Converts game-server messages to and from a flat byte buffer, with one encoder/decoder pair per
 * message kind plus a lone encoder for load_user_info at the end. Each `_Request` method casts the
 * generic message to its concrete query type, writes its fields in a fixed order through the
 * GameConnectUtil `e_*` helpers starting at `off`, and returns the offset just past the last byte
 * written. Each `_Response` method reads fields in a fixed order through the `d_*` helpers and
 * `mekeString`, and returns a new reply object typed as GssProtocolBase. All methods are static
 * and share no state, so the field order and widths are the whole contract with the server.
 */
using UnityEngine;
using System;
using PrilaLio.GameConnect;

namespace PrilaLio {
	//-------------------------------------------------------------//
	public partial class GameConnectProt : MonoBehaviour {

	/*-----------------------------------------------------------------------------------
		gameConnect_app_version_check
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_app_version_check_Request( Byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// The cast throws InvalidCastException if `_c` is not an app_version_check_Q, so the
		// caller must pair each message object with its own encoder.
		app_version_check_Q q = (app_version_check_Q)_c;

		// Each `e_*` helper returns the number of bytes it wrote, and that count is added to
		// `off`. A field therefore starts exactly where the previous one ended, and swapping two
		// of these lines changes the wire layout.
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.current_version);
		// `os_type` goes out as a single byte after the version string.
		off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.os_type);

		// These assignments only clear the method's local copies of the references. The caller's
		// message object is not changed or released by them.
		q=null;
		_c=null;
		
		// The result is the absolute position after the body, not the body length. For example,
		// with `off` entering as 10 and 7 bytes written, this returns 17.
		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_app_version_check_Response( Byte[] pDat, int off, int size )
	{
		// `result` becomes true only after every field has been read, and the finally block below
		// checks it.
		bool result = false;
		int got_size;
		app_version_check_R r = null;

		try{
			r = new app_version_check_R();

			{
				// The flag takes one byte, so the cursor advances by 1. Integers advance by 4 and
				// shorts by 2 throughout this file.
				r.version_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				// Strings arrive as a 4-byte length followed by that many bytes.
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				// A length of zero or less reads no payload and leaves `app_version` at its
				// default, so the next field starts right after the 4-byte prefix.
				if ( got_size > 0 ) {
					r.app_version = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
			}

			result=true;
		}finally{
			// If a read throws, this clears the local `r`, but the exception still propagates to
			// the caller. A value returned from here has therefore always been read through to the
			// end.
			if( result==false){
				r=null;
			}
		}
		// The local `off` is not returned, so callers cannot learn from this method how many bytes
		// the reply used.
		return r;
	}


	/*-----------------------------------------------------------------------------------
		gameConnect_resource_version_check
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_resource_version_check_Request( Byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// The body is only the version string, with no os_type byte, unlike the app version check.
		resource_version_check_Q q = (resource_version_check_Q)_c;

		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.current_version);

		q=null;
		_c=null;
		
		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_resource_version_check_Response( Byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		resource_version_check_R r = null;

		try{
			r = new resource_version_check_R();

			{
				// `num` is read from one byte and later drives how many version strings follow.
				r.num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				// `url_list` is a single length-prefixed string that comes before the per-entry
				// versions.
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.url_list = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				// `version_list` must be sized before the loop writes into it by index. Entries
				// whose length is zero or less keep whatever `make_version_list` put there.
				r.make_version_list(r.num);
				// Each entry costs 4 bytes plus its text. With num = 2 and strings of 3 and 5
				// bytes, the loop consumes 4+3+4+5 = 16 bytes.
				for( int i=0 ; i<r.num ; i++ ) {
					got_size = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
					if ( got_size > 0 ) {
						r.version_list[i] = GameConnectUtil.mekeString( pDat, off,got_size );
						off+=got_size;
					}
				}
			}

			result=true;
		}finally{
			if( result==false){
				r=null;
			}
		}
		return r;
	}


	/*-----------------------------------------------------------------------------------
		gameConnect_data_version_check
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_data_version_check_Request( Byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// This request has the same layout as the resource version check: one string and nothing
		// else.
		data_version_check_Q q = (data_version_check_Q)_c;

		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.current_version);

		q=null;
		_c=null;
		
		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_data_version_check_Response( Byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		data_version_check_R r = null;

		try{
			r = new data_version_check_R();

			{
				// The layout matches the app version reply: a flag byte, then one length-prefixed
				// string, stored here as `latest_version`.
				r.version_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.latest_version = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
			}

			result=true;
		}finally{
			if( result==false){
				r=null;
			}
		}
		return r;
	}


	/*-----------------------------------------------------------------------------------
		gameConnect_server_information
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_server_information_Request( Byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// The body is a single `dummy` byte. The message kind alone selects the operation.
		server_information_Q q = (server_information_Q)_c;

		off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.dummy);

		q=null;
		_c=null;
		
		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_server_information_Response( Byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		server_information_R r = null;

		try{
			r = new server_information_R();

			{
				// This reads a flag byte, then `string_num` as a plain 4-byte integer, then the
				// length-prefixed `information` text. A reply with 20 bytes of text is therefore
				// 1+4+4+20 = 29 bytes.
				r.flag = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				// `string_num` is stored as data. It does not set the length of the string that
				// follows; that comes from the next 4-byte prefix.
				r.string_num = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.information = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
			}

			result=true;
		}finally{
			if( result==false){
				r=null;
			}
		}
		return r;
	}


	/*-----------------------------------------------------------------------------------
		gameConnect_term_id_check
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_term_id_check_Request( Byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// The field order is the terminal id string, then the os_type byte.
		term_id_check_Q q = (term_id_check_Q)_c;

		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.term_id);
		off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.os_type);

		q=null;
		_c=null;
		
		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_term_id_check_Response( Byte[] pDat, int off, int size )
	{
		bool result = false;
		term_id_check_R r = null;

		try{
			r = new term_id_check_R();

			{
				// The whole reply body is one 4-byte user id.
				r.user_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
			}

			result=true;
		}finally{
			if( result==false){
				r=null;
			}
		}
		return r;
	}


	/*-----------------------------------------------------------------------------------
		invitation_code
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_invitation_code_Request( Byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// The fields are a 4-byte user id followed by two strings, in the order invitation id,
		// then ticket id.
		invitation_code_Q q = (invitation_code_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.invitation_id);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.ticket_id);

		q=null;
		_c=null;
		
		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_invitation_code_Response( Byte[] pDat, int off, int size )
	{
		bool result = false;
		invitation_code_R r = null;

		try{
			r = new invitation_code_R();

			{
				// The reply carries one byte that is stored in `dummy`.
				r.dummy = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
			}

			result=true;
		}finally{
			if( result==false){
				r=null;
			}
		}
		return r;
	}


	/*-----------------------------------------------------------------------------------
		user_login
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_user_login_Request( Byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// The order is user id, password, terminal id, os_type byte, then `sec_id`. The
		// user_takeover encoder writes these same five fields in the same order.
		user_login_Q q = (user_login_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.password);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.term_id);
		off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.os_type);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.sec_id);

		q=null;
		_c=null;
		
		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_user_login_Response( Byte[] pDat, int off, int size )
	{
		bool result = false;
		user_login_R r = null;

		try{
			r = new user_login_R();

			{
				// The reply is 5 bytes: an OS check flag byte followed by a 4-byte money value.
				r.os_check_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.money = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
			}

			result=true;
		}finally{
			if( result==false){
				r=null;
			}
		}
		return r;
	}


	/*-----------------------------------------------------------------------------------
		user_login_check
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_user_login_check_Request( Byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// This request ends with `play_version`, written as a 2-byte short after the ticket
		// string.
		user_login_check_Q q = (user_login_check_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.term_id);
		off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.os_type);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.ticket_id);
		off+=GameConnectUtil.e_short2byte(pDat,off,size,q.play_version);

		q=null;
		_c=null;
		
		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_user_login_check_Response( Byte[] pDat, int off, int size )
	{
		bool result = false;
		user_login_check_R r = null;

		try{
			r = new user_login_check_R();

			{
				// The reply is a single flag byte.
				r.flag = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
			}

			result=true;
		}finally{
			if( result==false){
				r=null;
			}
		}
		return r;
	}


	/*-----------------------------------------------------------------------------------
		user_entry
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_user_entry_Request( Byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// Registration sends four strings and one byte. `os_type` sits between `term_id` and
		// `register_date`.
		user_entry_Q q = (user_entry_Q)_c;

		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.nick_name);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.password);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.term_id);
		off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.os_type);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.register_date);

		q=null;
		_c=null;
		
		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_user_entry_Response( Byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		user_entry_R r = null;

		try{
			r = new user_entry_R();

			{
				// This reads the new 4-byte user id first, then the length-prefixed `sec_id`.
				r.user_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.sec_id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
			}

			result=true;
		}finally{
			if( result==false){
				r=null;
			}
		}
		return r;
	}


	/*-----------------------------------------------------------------------------------
		update_login_bonus
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_update_login_bonus_Request( Byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// The fields are the user id integer, then the ticket string.
		update_login_bonus_Q q = (update_login_bonus_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.ticket_id);

		q=null;
		_c=null;
		
		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_update_login_bonus_Response( Byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		update_login_bonus_R r = null;

		try{
			r = new update_login_bonus_R();

			{
				// Five single-byte fields open the reply, so the bonus item starts at `off` + 5.
				r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.flag = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.pattern = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.bonus_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.get_bonus_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				{
					// Exactly one bonus item is read, whatever `bonus_num` or `get_bonus_num`
					// hold. `bonus_item_array` must already exist with at least one element from
					// the reply's constructor, or this loop throws.
					for( int i=0 ; i<1 ; i++ ) {
						// With every string empty, an item takes 28 bytes: four 4-byte length
						// prefixes, two 4-byte ints, one short and two bytes. Each non-empty
						// string adds its length on top.
						got_size = GameConnectUtil.d_byte2int( pDat,off,size );
						off+=4;
						if ( got_size > 0 ) {
							r.bonus_item_array[i].id = GameConnectUtil.mekeString( pDat, off,got_size );
							off+=got_size;
						}
						r.bonus_item_array[i].type = GameConnectUtil.d_byte2byte( pDat,off,size );
						off++;
						got_size = GameConnectUtil.d_byte2int( pDat,off,size );
						off+=4;
						if ( got_size > 0 ) {
							// `card_id` travels as text and is parsed into a 64-bit integer.
							// Unparsable text sets it to 0. An empty string skips the parse and
							// leaves the field as it was.
							Int64.TryParse(GameConnectUtil.mekeString( pDat, off,got_size ) , out r.bonus_item_array[i].card_id );
							off+=got_size;
						}
						// The level is a 2-byte short between the card id and the two 4-byte
						// counters.
						r.bonus_item_array[i].lv = GameConnectUtil.d_byte2short( pDat,off,size );
						off+=2;
						r.bonus_item_array[i].exp = GameConnectUtil.d_byte2int( pDat,off,size );
						off+=4;
						r.bonus_item_array[i].value = GameConnectUtil.d_byte2int( pDat,off,size );
						off+=4;
						got_size = GameConnectUtil.d_byte2int( pDat,off,size );
						off+=4;
						if ( got_size > 0 ) {
							r.bonus_item_array[i].time = GameConnectUtil.mekeString( pDat, off,got_size );
							off+=got_size;
						}
						got_size = GameConnectUtil.d_byte2int( pDat,off,size );
						off+=4;
						if ( got_size > 0 ) {
							r.bonus_item_array[i].text = GameConnectUtil.mekeString( pDat, off,got_size );
							off+=got_size;
						}
						r.bonus_item_array[i].level_cap = GameConnectUtil.d_byte2byte( pDat,off,size );
						off++;

					}
				}
				// After the item come two length-prefixed strings, year then month, and then a
				// final byte.
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.bonus_year = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.bonus_month = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				// `bonus_base_time` is the last byte of the reply.
				r.bonus_base_time = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
			}

			result=true;
		}finally{
			if( result==false){
				r=null;
			}
		}
		return r;
	}


	/*-----------------------------------------------------------------------------------
		get_time
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_time_Request( Byte[] pDat, int off, int size, GssProtocolBase _c ) {
		get_time_Q q = (get_time_Q)_c;

		// The body is only the 4-byte user id.
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);

		q=null;
		_c=null;
		
		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_time_Response( Byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		get_time_R r = null;

		try{
			r = new get_time_R();

			{
				// The reply is one length-prefixed string. A length of zero or less leaves `time`
				// unset.
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.time = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
			}

			result=true;
		}finally{
			if( result==false){
				r=null;
			}
		}
		return r;
	}


	/*-----------------------------------------------------------------------------------
		user_takeover
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_user_takeover_Request( Byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// The field layout is identical to the user_login request, so the two encoders must change
		// together if the server changes either message.
		user_takeover_Q q = (user_takeover_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.password);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.term_id);
		off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.os_type);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.sec_id);

		q=null;
		_c=null;
		
		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_user_takeover_Response( Byte[] pDat, int off, int size )
	{
		bool result = false;
		user_takeover_R r = null;

		try{
			r = new user_takeover_R();

			{
				// The reply is one byte stored in `dummy`.
				r.dummy = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
			}

			result=true;
		}finally{
			if( result==false){
				r=null;
			}
		}
		return r;
	}


	/*-----------------------------------------------------------------------------------
		load_save_data
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_load_save_data_Request( Byte[] pDat, int off, int size, GssProtocolBase _c ) {
		load_save_data_Q q = (load_save_data_Q)_c;

		// The body is only the 4-byte user id.
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);

		q=null;
		_c=null;
		
		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_load_save_data_Response( Byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		load_save_data_R r = null;

		try{
			r = new load_save_data_R();

			{
				// A success byte precedes the single save record.
				r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				{
					// Both loops run once, so exactly one save and one player record are read. The
					// `save_data` and `player_data` arrays must already be allocated by the
					// reply's constructor.
					for( int n=0 ; n<1 ; n++ ) {
						for( int i=0 ; i<1 ; i++ ) {
							// The player record is 76 bytes when its three strings are empty:
							// thirteen 4-byte values, eleven shorts and two bytes. The name,
							// energy end time and operator item id add their lengths on top.
							r.save_data[n].player_data[i].player_id = GameConnectUtil.d_byte2int( pDat,off,size );
							off+=4;
							got_size = GameConnectUtil.d_byte2int( pDat,off,size );
							off+=4;
							if ( got_size > 0 ) {
								r.save_data[n].player_data[i].player_name = GameConnectUtil.mekeString( pDat, off,got_size );
								off+=got_size;
							}
							r.save_data[n].player_data[i].bases_level = GameConnectUtil.d_byte2short( pDat,off,size );
							off+=2;
							r.save_data[n].player_data[i].bases_exp = GameConnectUtil.d_byte2int( pDat,off,size );
							off+=4;
							r.save_data[n].player_data[i].bases_next_exp = GameConnectUtil.d_byte2int( pDat,off,size );
							off+=4;
							r.save_data[n].player_data[i].action_en = GameConnectUtil.d_byte2short( pDat,off,size );
							off+=2;
							r.save_data[n].player_data[i].capital = GameConnectUtil.d_byte2int( pDat,off,size );
							off+=4;
							r.save_data[n].player_data[i].money = GameConnectUtil.d_byte2int( pDat,off,size );
							off+=4;
							r.save_data[n].player_data[i].colosseum_ticket = GameConnectUtil.d_byte2short( pDat,off,size );
							off+=2;
							r.save_data[n].player_data[i].free_ticket = GameConnectUtil.d_byte2short( pDat,off,size );
							off+=2;
							r.save_data[n].player_data[i].gold_ticket = GameConnectUtil.d_byte2short( pDat,off,size );
							off+=2;
							r.save_data[n].player_data[i].design_num = GameConnectUtil.d_byte2short( pDat,off,size );
							off+=2;
							r.save_data[n].player_data[i].guild_id = GameConnectUtil.d_byte2int( pDat,off,size );
							off+=4;
							r.save_data[n].player_data[i].colosseum_level = GameConnectUtil.d_byte2int( pDat,off,size );
							off+=4;
							r.save_data[n].player_data[i].colosseum_exp = GameConnectUtil.d_byte2int( pDat,off,size );
							off+=4;
							r.save_data[n].player_data[i].colosseum_win = GameConnectUtil.d_byte2int( pDat,off,size );
							off+=4;
							r.save_data[n].player_data[i].gj_point = GameConnectUtil.d_byte2byte( pDat,off,size );
							off++;
							got_size = GameConnectUtil.d_byte2int( pDat,off,size );
							off+=4;
							if ( got_size > 0 ) {
								r.save_data[n].player_data[i].en_end_time = GameConnectUtil.mekeString( pDat, off,got_size );
								off+=got_size;
							}
							r.save_data[n].player_data[i].free_fm_ticket = GameConnectUtil.d_byte2short( pDat,off,size );
							off+=2;
							r.save_data[n].player_data[i].paid_fm_ticket = GameConnectUtil.d_byte2short( pDat,off,size );
							off+=2;
							r.save_data[n].player_data[i].background_id = GameConnectUtil.d_byte2short( pDat,off,size );
							off+=2;
							r.save_data[n].player_data[i].operator_id = GameConnectUtil.d_byte2int( pDat,off,size );
							off+=4;
							got_size = GameConnectUtil.d_byte2int( pDat,off,size );
							off+=4;
							if ( got_size > 0 ) {
								r.save_data[n].player_data[i].operator_item_id = GameConnectUtil.mekeString( pDat, off,got_size );
								off+=got_size;
							}
							r.save_data[n].player_data[i].platinum_ticket = GameConnectUtil.d_byte2short( pDat,off,size );
							off+=2;
							r.save_data[n].player_data[i].g_point = GameConnectUtil.d_byte2short( pDat,off,size );
							off+=2;
							r.save_data[n].player_data[i].g_challenge_storage = GameConnectUtil.d_byte2byte( pDat,off,size );
							off++;

						}
					// This runs after the player loop closes but still inside the save loop. The
					// four collections below each start with a 2-byte count.
					r.save_data[n].unit_num = GameConnectUtil.d_byte2short( pDat,off,size );
					off+=2;
					// The array is sized from the count just read, before any element is written.
					// A count of 0 makes the loop skip and adds nothing after the 2-byte count.
					r.save_data[n].make_unit_save_array(r.save_data[n].unit_num);
					for( int i=0 ; i<r.save_data[n].unit_num ; i++ ) {
						// A unit entry is 21 bytes plus its item id text: length prefix, unit id,
						// level short, five single bytes and a status short.
						got_size = GameConnectUtil.d_byte2int( pDat,off,size );
						off+=4;
						if ( got_size > 0 ) {
							r.save_data[n].unit_save_array[i].user_item_id = GameConnectUtil.mekeString( pDat, off,got_size );
							off+=got_size;
						}
						r.save_data[n].unit_save_array[i].unit_id = GameConnectUtil.d_byte2int( pDat,off,size );
						off+=4;
						r.save_data[n].unit_save_array[i].unit_level = GameConnectUtil.d_byte2short( pDat,off,size );
						off+=2;
						r.save_data[n].unit_save_array[i].unit_lasting = GameConnectUtil.d_byte2byte( pDat,off,size );
						off++;
						r.save_data[n].unit_save_array[i].unit_exp = GameConnectUtil.d_byte2int( pDat,off,size );
						off+=4;
						r.save_data[n].unit_save_array[i].level_cap = GameConnectUtil.d_byte2byte( pDat,off,size );
						off++;
						r.save_data[n].unit_save_array[i].new_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
						off++;
						r.save_data[n].unit_save_array[i].develop_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
						off++;
						r.save_data[n].unit_save_array[i].lock_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
						off++;
						r.save_data[n].unit_save_array[i].status = GameConnectUtil.d_byte2short( pDat,off,size );
						off+=2;

					}
					// Ships use the same 21-byte entry layout as units, in the same field order.
					r.save_data[n].ship_num = GameConnectUtil.d_byte2short( pDat,off,size );
					off+=2;
					r.save_data[n].make_battle_ship_save_array(r.save_data[n].ship_num);
					for( int i=0 ; i<r.save_data[n].ship_num ; i++ ) {
						got_size = GameConnectUtil.d_byte2int( pDat,off,size );
						off+=4;
						if ( got_size > 0 ) {
							r.save_data[n].battle_ship_save_array[i].user_item_id = GameConnectUtil.mekeString( pDat, off,got_size );
							off+=got_size;
						}
						r.save_data[n].battle_ship_save_array[i].battle_ship_id = GameConnectUtil.d_byte2int( pDat,off,size );
						off+=4;
						r.save_data[n].battle_ship_save_array[i].battle_ship_level = GameConnectUtil.d_byte2short( pDat,off,size );
						off+=2;
						r.save_data[n].battle_ship_save_array[i].battle_ship_lasting = GameConnectUtil.d_byte2byte( pDat,off,size );
						off++;
						r.save_data[n].battle_ship_save_array[i].battle_ship_exp = GameConnectUtil.d_byte2int( pDat,off,size );
						off+=4;
						r.save_data[n].battle_ship_save_array[i].level_cap = GameConnectUtil.d_byte2byte( pDat,off,size );
						off++;
						r.save_data[n].battle_ship_save_array[i].new_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
						off++;
						r.save_data[n].battle_ship_save_array[i].develop_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
						off++;
						r.save_data[n].battle_ship_save_array[i].lock_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
						off++;
						r.save_data[n].battle_ship_save_array[i].status = GameConnectUtil.d_byte2short( pDat,off,size );
						off+=2;

					}
					// Character entries are 20 bytes plus text. They have no develop flag, so the
					// lock flag follows `new_flag` directly.
					r.save_data[n].character_num = GameConnectUtil.d_byte2short( pDat,off,size );
					off+=2;
					r.save_data[n].make_character_save_array(r.save_data[n].character_num);
					for( int i=0 ; i<r.save_data[n].character_num ; i++ ) {
						got_size = GameConnectUtil.d_byte2int( pDat,off,size );
						off+=4;
						if ( got_size > 0 ) {
							r.save_data[n].character_save_array[i].user_item_id = GameConnectUtil.mekeString( pDat, off,got_size );
							off+=got_size;
						}
						r.save_data[n].character_save_array[i].character_id = GameConnectUtil.d_byte2int( pDat,off,size );
						off+=4;
						r.save_data[n].character_save_array[i].character_level = GameConnectUtil.d_byte2short( pDat,off,size );
						off+=2;
						r.save_data[n].character_save_array[i].character_lasting = GameConnectUtil.d_byte2byte( pDat,off,size );
						off++;
						r.save_data[n].character_save_array[i].character_exp = GameConnectUtil.d_byte2int( pDat,off,size );
						off+=4;
						r.save_data[n].character_save_array[i].level_cap = GameConnectUtil.d_byte2byte( pDat,off,size );
						off++;
						r.save_data[n].character_save_array[i].new_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
						off++;
						r.save_data[n].character_save_array[i].lock_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
						off++;
						r.save_data[n].character_save_array[i].status = GameConnectUtil.d_byte2short( pDat,off,size );
						off+=2;

					}
					// Option part entries are 12 bytes plus text: length prefix, 4-byte id,
					// lasting byte, new flag byte and status short.
					r.save_data[n].option_part_num = GameConnectUtil.d_byte2short( pDat,off,size );
					off+=2;
					r.save_data[n].make_option_part_save_array(r.save_data[n].option_part_num);
					for( int i=0 ; i<r.save_data[n].option_part_num ; i++ ) {
						got_size = GameConnectUtil.d_byte2int( pDat,off,size );
						off+=4;
						if ( got_size > 0 ) {
							r.save_data[n].option_part_save_array[i].user_item_id = GameConnectUtil.mekeString( pDat, off,got_size );
							off+=got_size;
						}
						r.save_data[n].option_part_save_array[i].option_part_id = GameConnectUtil.d_byte2int( pDat,off,size );
						off+=4;
						r.save_data[n].option_part_save_array[i].option_part_lasting = GameConnectUtil.d_byte2byte( pDat,off,size );
						off++;
						r.save_data[n].option_part_save_array[i].new_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
						off++;
						r.save_data[n].option_part_save_array[i].status = GameConnectUtil.d_byte2short( pDat,off,size );
						off+=2;

					}
					// Unlike the other counts, this count is a single byte. It sizes two arrays
					// that are read one after the other, not interleaved.
					r.save_data[n].item_save_num = GameConnectUtil.d_byte2byte( pDat,off,size );
					off++;
					r.save_data[n].make_item_save_app_id_array(r.save_data[n].item_save_num);
					// All app ids come first at 4 bytes each. With `item_save_num` = 3, this loop
					// takes 12 bytes before the quantities start.
					for( int i=0 ; i<r.save_data[n].item_save_num ; i++ ) {
						 r.save_data[n].item_save_app_id_array[i] = GameConnectUtil.d_byte2int( pDat,off,size );
						off+=4;
					}
					// The second array reuses the same count and reads 2-byte shorts, so 3 items
					// add another 6 bytes.
					r.save_data[n].make_item_save_array(r.save_data[n].item_save_num);
					for( int i=0 ; i<r.save_data[n].item_save_num ; i++ ) {
						 r.save_data[n].item_save_array[i] = GameConnectUtil.d_byte2short( pDat,off,size );
						off+=2;
					}
					// Exactly three force entries are read. Each one holds 6 unit ids, 15
					// character ids and 6 option part ids, then six single strings, an index byte
					// and a force id. With every string empty, one force is 108+24+1+4 = 137
					// bytes, so all three take 411 bytes.
					for( int i=0 ; i<3 ; i++ ) {
						for( int j=0 ; j<6 ; j++ ) {
							got_size = GameConnectUtil.d_byte2int( pDat,off,size );
							off+=4;
							if ( got_size > 0 ) {
								r.save_data[n].force_data[i].unit_user_item_ids[j] = GameConnectUtil.mekeString( pDat, off,got_size );
								off+=got_size;
							}
						}
						for( int j=0 ; j<15 ; j++ ) {
							got_size = GameConnectUtil.d_byte2int( pDat,off,size );
							off+=4;
							if ( got_size > 0 ) {
								r.save_data[n].force_data[i].character_user_item_ids[j] = GameConnectUtil.mekeString( pDat, off,got_size );
								off+=got_size;
							}
						}
						for( int j=0 ; j<6 ; j++ ) {
							got_size = GameConnectUtil.d_byte2int( pDat,off,size );
							off+=4;
							if ( got_size > 0 ) {
								r.save_data[n].force_data[i].option_part_user_item_ids[j] = GameConnectUtil.mekeString( pDat, off,got_size );
								off+=got_size;
							}
						}
						got_size = GameConnectUtil.d_byte2int( pDat,off,size );
						off+=4;
						if ( got_size > 0 ) {
							r.save_data[n].force_data[i].ship_user_item_id = GameConnectUtil.mekeString( pDat, off,got_size );
							off+=got_size;
						}
						got_size = GameConnectUtil.d_byte2int( pDat,off,size );
						off+=4;
						if ( got_size > 0 ) {
							r.save_data[n].force_data[i].ship_character_user_item_id = GameConnectUtil.mekeString( pDat, off,got_size );
							off+=got_size;
						}
						got_size = GameConnectUtil.d_byte2int( pDat,off,size );
						off+=4;
						if ( got_size > 0 ) {
							r.save_data[n].force_data[i].ship_option_part_user_item_id = GameConnectUtil.mekeString( pDat, off,got_size );
							off+=got_size;
						}
						got_size = GameConnectUtil.d_byte2int( pDat,off,size );
						off+=4;
						if ( got_size > 0 ) {
							r.save_data[n].force_data[i].leader_id = GameConnectUtil.mekeString( pDat, off,got_size );
							off+=got_size;
						}
						got_size = GameConnectUtil.d_byte2int( pDat,off,size );
						off+=4;
						if ( got_size > 0 ) {
							r.save_data[n].force_data[i].leader_character_id = GameConnectUtil.mekeString( pDat, off,got_size );
							off+=got_size;
						}
						got_size = GameConnectUtil.d_byte2int( pDat,off,size );
						off+=4;
						if ( got_size > 0 ) {
							r.save_data[n].force_data[i].leader_option_part = GameConnectUtil.mekeString( pDat, off,got_size );
							off+=got_size;
						}
						// `force_index` is the only fixed-width field in a force and sits just
						// before the closing `force_id` string.
						r.save_data[n].force_data[i].force_index = GameConnectUtil.d_byte2byte( pDat,off,size );
						off++;
						got_size = GameConnectUtil.d_byte2int( pDat,off,size );
						off+=4;
						if ( got_size > 0 ) {
							r.save_data[n].force_data[i].force_id = GameConnectUtil.mekeString( pDat, off,got_size );
							off+=got_size;
						}

					}
					}
				}
			}

			// Reaching this line means every section, down to the last force, was read without an
			// exception.
			result=true;
		}finally{
			if( result==false){
				r=null;
			}
		}
		return r;
	}


	/*-----------------------------------------------------------------------------------
		load_user_info
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_load_user_info_Request( Byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// This request's body is only the 4-byte user id.
		load_user_info_Q q = (load_user_info_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);

		q=null;
		_c=null;
		
		return off;
	}
}//GameConnectProt
}//PrilaLio
