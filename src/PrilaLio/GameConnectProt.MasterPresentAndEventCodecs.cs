/*
 * Converts between in-memory protocol objects and a flat byte buffer for server calls: presents,
 * master tables, friends, events, raid bosses and account data. The request writers cast the base
 * object to their concrete type, feed each field to a GameConnectUtil encoder, add the width it
 * returns to off, and return the final offset. The response readers build a new response object
 * and read each field with a GameConnectUtil decoder, stepping off by hand: one, two or four
 * bytes, or a four-byte length followed by that many string bytes. These static methods share no
 * fields; the only state is the offset carried from one call to the next.
 */
using UnityEngine;
using PrilaLio.GameConnect;

namespace PrilaLio
{
	// 通信プロトコル: the gameConnect_*_Request/_Response functions that the protocol classes call
	// and the other parts of GameConnectProt lack. Each writes or reads the fields of its class in
	// the order the class declares them; a count comes before the entries it counts, an array
	// without a count keeps the length its constructor gives it.
public partial class GameConnectProt : MonoBehaviour {

	/*-----------------------------------------------------------------------------------
		add_present_list
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_add_present_list_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// A direct cast throws InvalidCastException when _c is some other protocol type. When _c
		// is null the cast gives null, and the first field access throws NullReferenceException.
		// Every request writer below opens this way, so whatever dispatches them must pass each
		// writer the request type it names.
		add_present_list_Q q = (add_present_list_Q)_c;

		// Each encoder returns the number of bytes it used, and adding that to off puts the next
		// field right after this one. pDat and size are passed unchanged to every call, so all
		// fields go into one buffer in the order the calls appear.
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.ticket_id);
		// num goes out through the byte writer and then bounds the loop below. present_array must
		// hold at least num entries or the indexer throws IndexOutOfRangeException. Entries past
		// num are never sent.
		off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.num);
		for( int i=0 ; i<q.num ; i++ ) {
			// The fields of one present are written in sequence before the next present starts.
			// get_present_list_Response reads the same order back (id, type, card_id, lv, exp,
			// value, time, text, level_cap), except that it reads card_id as a length-prefixed
			// string.
			off+=GameConnectUtil.e_string2byte(pDat,off,size,q.present_array[i].id);
			off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.present_array[i].type);
			// card_id goes out as an int through an explicit cast. In an unchecked context a value
			// outside int range keeps only its low 32 bits and does not throw. The response
			// readers in this file instead receive card_id as text and parse it with
			// long.TryParse.
			off+=GameConnectUtil.e_int2byte(pDat,off,size,(int)q.present_array[i].card_id);
			off+=GameConnectUtil.e_short2byte(pDat,off,size,q.present_array[i].lv);
			off+=GameConnectUtil.e_int2byte(pDat,off,size,q.present_array[i].exp);
			off+=GameConnectUtil.e_int2byte(pDat,off,size,q.present_array[i].value);
			// time and text use the same string writer as the id at the start of the entry, so
			// each carries whatever length framing e_string2byte adds.
			off+=GameConnectUtil.e_string2byte(pDat,off,size,q.present_array[i].time);
			off+=GameConnectUtil.e_string2byte(pDat,off,size,q.present_array[i].text);
			// level_cap is the last field of each entry. The next entry's id starts right after
			// it, with no separator between entries.
			off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.present_array[i].level_cap);
		}

		// Setting q and _c to null clears only these local copies of the reference. The caller's
		// request object is untouched and stays reachable through whatever the caller holds.
		q=null;
		_c=null;

		// The return value is an absolute end offset, not a byte count. Called with off 16, a
		// writer that emits 40 bytes returns 56. The caller passes that position to the next
		// writer or uses it as the filled length of pDat.
		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_add_present_list_Response( byte[] pDat, int off, int size )
	{
		// result becomes true only after the last field has been read. If a decoder or a make_
		// call throws, finally sets r to null, but the exception keeps propagating. The caller
		// therefore gets the exception, not a null return.
		bool result = false;
		add_present_list_R r = null;

		try{
			// A new response object is built on every call. Any field that is not read stays at
			// the value the constructor gave it.
			r = new add_present_list_R();

			// success is the first byte. The d_ decoders take an offset but do not move it, so
			// every read is followed by a manual step equal to its width. Leaving out one step
			// shifts every later field.
			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;

			result=true;
		}finally{
			if( result==false){
				r=null;
			}
		}
		// off is a local copy, so the caller cannot learn how many bytes were consumed. Any bytes
		// after success are ignored.
		return r;
	}

	/*-----------------------------------------------------------------------------------
		birth_day
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_birth_day_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// Same cast rule as the other writers: only a birth_day_Q is accepted.
		birth_day_Q q = (birth_day_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.ticket_id);
		// code is the last field. The other end must take user_id, then ticket_id, then code, in
		// that order.
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.code);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_birth_day_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		birth_day_R r = null;

		try{
			r = new birth_day_R();

			// The reply carries only the success byte. The other fields of birth_day_R keep their
			// constructor values.
			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;

			result=true;
		}finally{
			if( result==false){
				r=null;
			}
		}
		return r;
	}

	/*-----------------------------------------------------------------------------------
		blacklist_cancel
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_blacklist_cancel_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// blacklist_cancel has only a request writer in this part of the class.
		blacklist_cancel_Q q = (blacklist_cancel_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.ticket_id);
		// cancel_user_id goes out through the int writer after the ticket string.
		// get_blacklist_Response reads each user_id with the four-byte decoder.
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.cancel_user_id);

		q=null;
		_c=null;

		return off;
	}

	/*-----------------------------------------------------------------------------------
		condition_of_use
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_condition_of_use_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// Same writer shape as birth_day, but the third field is a single flag byte instead of a
		// string.
		condition_of_use_Q q = (condition_of_use_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.ticket_id);
		// flag goes out through the byte writer, so only a value that fits one byte can be sent.
		off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.flag);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_condition_of_use_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		condition_of_use_R r = null;

		try{
			r = new condition_of_use_R();

			// success only. Everything else in condition_of_use_R is left as constructed.
			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;

			result=true;
		}finally{
			if( result==false){
				r=null;
			}
		}
		return r;
	}

	/*-----------------------------------------------------------------------------------
		continue
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_continue_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// continue writes user_id, ticket_id, a one-byte type and then stage_id as a string.
		continue_Q q = (continue_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.ticket_id);
		// type is written before stage_id. Swapping these two calls would change where stage_id
		// starts in the buffer.
		off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.type);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.stage_id);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_continue_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		// got_size is scratch space reused for every length prefix in this method. It holds one
		// string's length at a time and is overwritten by the next prefix read.
		int got_size;
		continue_R r = null;

		try{
			r = new continue_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// gp is a four-byte int. If success sits at off 0, gp fills bytes 1 to 4 and num is at
			// byte 5.
			r.gp = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			// num is read as one byte, which sets how many info records follow.
			r.num = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// checkRemain receives the buffer, the current offset and the count just read. It runs
			// before make_info sizes the array from that count.
			checkRemain( pDat, off, r.num );
			// make_info sizes info from num. The loop then fills exactly num records, so info[i]
			// is valid for every i it visits.
			r.make_info(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				// Strings are framed as a four-byte length followed by that many bytes, which go
				// to mekeString. With prefix 6, off moves 4 + 6 = 10. With prefix 0 or negative,
				// only the 4 prefix bytes are skipped and id keeps its constructor value. A record
				// whose strings are all empty and whose counts are all zero takes 65 bytes.
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.info[i].id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				// name, free_stage_id1 and free_stage_id2 follow with the same framing. A string's
				// position depends on the lengths of every string before it, so the record cannot
				// be read at fixed offsets.
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.info[i].name = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.info[i].free_stage_id1 = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.info[i].free_stage_id2 = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				// en is a two-byte short, location one byte, exp and capital four bytes each, type
				// one byte and level two. Together that block is 14 bytes.
				r.info[i].en = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.info[i].location = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.info[i].exp = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.info[i].capital = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.info[i].type = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.info[i].level = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				// remuneration_num is one byte and sizes the int array that follows it. With a
				// count of 3, this part of the record takes 1 + 3 × 4 = 13 bytes.
				r.info[i].remuneration_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				checkRemain( pDat, off, r.info[i].remuneration_num );
				r.info[i].make_remuneration_array(r.info[i].remuneration_num);
				for( int j=0 ; j<r.info[i].remuneration_num ; j++ ) {
					// Each remuneration entry is a four-byte int. j counts entries, not bytes.
					r.info[i].remuneration_array[j] = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
				}
				// container_num uses the same pattern as remuneration: a byte count, then that
				// many four-byte ints.
				r.info[i].container_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				checkRemain( pDat, off, r.info[i].container_num );
				r.info[i].make_container_num_array(r.info[i].container_num);
				for( int j=0 ; j<r.info[i].container_num ; j++ ) {
					r.info[i].container_num_array[j] = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					// boss_level arrives as a string, not a number. It is followed by end_time and
					// raid_boss_id, framed the same way.
					r.info[i].boss_level = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.info[i].end_time = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.info[i].raid_boss_id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				// One count, first_clear_reward_num, sizes two arrays in turn: the ids as
				// four-byte ints, then the item numbers as two-byte shorts. A count of 2 takes 1 +
				// 8 + 4 = 13 bytes.
				r.info[i].first_clear_reward_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				checkRemain( pDat, off, r.info[i].first_clear_reward_num );
				r.info[i].make_first_clear_reward_array(r.info[i].first_clear_reward_num);
				for( int j=0 ; j<r.info[i].first_clear_reward_num ; j++ ) {
					r.info[i].first_clear_reward_array[j] = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
				}
				// checkRemain and the make_ call repeat with the same count because the
				// item-number array is separate and must have one slot per reward id.
				checkRemain( pDat, off, r.info[i].first_clear_reward_num );
				r.info[i].make_first_clear_reward_item_num_array(r.info[i].first_clear_reward_num);
				for( int j=0 ; j<r.info[i].first_clear_reward_num ; j++ ) {
					r.info[i].first_clear_reward_item_num_array[j] = GameConnectUtil.d_byte2short( pDat,off,size );
					off+=2;
				}
				// From here on there are fixed-width scalars: flag and three_way_type as bytes,
				// four shorts of power and dexterity, related_event_id as a short and
				// hard_mode_config_id as a byte. That is 13 bytes.
				r.info[i].first_clear_reward_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.info[i].three_way_type = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.info[i].max_attack_power = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.info[i].normal_attack_power = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.info[i].max_dexterity = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.info[i].normal_dexterity = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.info[i].related_event_id = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.info[i].hard_mode_config_id = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				// no_continue_reward_num uses the same pairing as the first-clear rewards: ints
				// for ids, then shorts for item numbers, both sized by one count.
				r.info[i].no_continue_reward_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				checkRemain( pDat, off, r.info[i].no_continue_reward_num );
				r.info[i].make_no_continue_reward_array(r.info[i].no_continue_reward_num);
				for( int j=0 ; j<r.info[i].no_continue_reward_num ; j++ ) {
					r.info[i].no_continue_reward_array[j] = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
				}
				checkRemain( pDat, off, r.info[i].no_continue_reward_num );
				r.info[i].make_no_continue_reward_item_num_array(r.info[i].no_continue_reward_num);
				for( int j=0 ; j<r.info[i].no_continue_reward_num ; j++ ) {
					r.info[i].no_continue_reward_item_num_array[j] = GameConnectUtil.d_byte2short( pDat,off,size );
					off+=2;
				}
				// Three shorts close the record: acquisition num, acquisition max and
				// continue_limit_num. The next record's id length prefix starts right after them.
				r.info[i].no_continue_reward_acquisition_num = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.info[i].no_continue_reward_acquisition_max = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.info[i].continue_limit_num = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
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
		disposal_present
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_disposal_present_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// disposal_present writes a counted list of string ids and then a trailing capital value.
		disposal_present_Q q = (disposal_present_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.ticket_id);
		// Here num goes out through the int writer, not the byte writer used in add_present_list.
		// disposal_list must hold at least num strings or indexing throws.
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.num);
		for( int i=0 ; i<q.num ; i++ ) {
			off+=GameConnectUtil.e_string2byte(pDat,off,size,q.disposal_list[i]);
		}
		// capital is written after the whole list, so its position depends on how long every id
		// was.
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.capital);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_disposal_present_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		disposal_present_R r = null;

		try{
			r = new disposal_present_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// After success the reply holds one four-byte capital. The two fields take 5 bytes in
			// total.
			r.capital = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;

			result=true;
		}finally{
			if( result==false){
				r=null;
			}
		}
		return r;
	}

	/*-----------------------------------------------------------------------------------
		ex_raid_boss_check
	-----------------------------------------------------------------------------------*/
	public static GssProtocolBase gameConnect_ex_raid_boss_check_Response( byte[] pDat, int off, int size )
	{
		// ex_raid_boss_check has only a response reader in this part of the class.
		bool result = false;
		int got_size;
		ex_raid_boss_check_R r = null;

		try{
			r = new ex_raid_boss_check_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// flag is a single byte right after success. The id string starts at offset + 2.
			r.flag = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			got_size = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			if ( got_size > 0 ) {
				r.id = GameConnectUtil.mekeString( pDat, off,got_size );
				off+=got_size;
			}
			// effect_id is a two-byte short. It sits between the id string and the info records,
			// so it moves with the length of id.
			r.effect_id = GameConnectUtil.d_byte2short( pDat,off,size );
			off+=2;
			// The loop bound is info.Length as set by the constructor; no count is read. The
			// sender must send exactly that many records, each in the same layout
			// continue_Response reads, with a minimum of 65 bytes when strings and counts are
			// empty.
			for( int i=0 ; i<r.info.Length ; i++ ) {
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					// Inside each record the nested arrays still come with their own byte counts
					// and checkRemain calls, exactly as in continue_Response.
					r.info[i].id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.info[i].name = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.info[i].free_stage_id1 = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.info[i].free_stage_id2 = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.info[i].en = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.info[i].location = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.info[i].exp = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.info[i].capital = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.info[i].type = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.info[i].level = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.info[i].remuneration_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				checkRemain( pDat, off, r.info[i].remuneration_num );
				r.info[i].make_remuneration_array(r.info[i].remuneration_num);
				for( int j=0 ; j<r.info[i].remuneration_num ; j++ ) {
					r.info[i].remuneration_array[j] = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
				}
				r.info[i].container_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				checkRemain( pDat, off, r.info[i].container_num );
				r.info[i].make_container_num_array(r.info[i].container_num);
				for( int j=0 ; j<r.info[i].container_num ; j++ ) {
					r.info[i].container_num_array[j] = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.info[i].boss_level = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.info[i].end_time = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.info[i].raid_boss_id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.info[i].first_clear_reward_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				checkRemain( pDat, off, r.info[i].first_clear_reward_num );
				r.info[i].make_first_clear_reward_array(r.info[i].first_clear_reward_num);
				for( int j=0 ; j<r.info[i].first_clear_reward_num ; j++ ) {
					r.info[i].first_clear_reward_array[j] = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
				}
				checkRemain( pDat, off, r.info[i].first_clear_reward_num );
				r.info[i].make_first_clear_reward_item_num_array(r.info[i].first_clear_reward_num);
				for( int j=0 ; j<r.info[i].first_clear_reward_num ; j++ ) {
					r.info[i].first_clear_reward_item_num_array[j] = GameConnectUtil.d_byte2short( pDat,off,size );
					off+=2;
				}
				r.info[i].first_clear_reward_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.info[i].three_way_type = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.info[i].max_attack_power = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.info[i].normal_attack_power = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.info[i].max_dexterity = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.info[i].normal_dexterity = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.info[i].related_event_id = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.info[i].hard_mode_config_id = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.info[i].no_continue_reward_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				checkRemain( pDat, off, r.info[i].no_continue_reward_num );
				r.info[i].make_no_continue_reward_array(r.info[i].no_continue_reward_num);
				for( int j=0 ; j<r.info[i].no_continue_reward_num ; j++ ) {
					r.info[i].no_continue_reward_array[j] = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
				}
				checkRemain( pDat, off, r.info[i].no_continue_reward_num );
				r.info[i].make_no_continue_reward_item_num_array(r.info[i].no_continue_reward_num);
				for( int j=0 ; j<r.info[i].no_continue_reward_num ; j++ ) {
					r.info[i].no_continue_reward_item_num_array[j] = GameConnectUtil.d_byte2short( pDat,off,size );
					off+=2;
				}
				r.info[i].no_continue_reward_acquisition_num = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.info[i].no_continue_reward_acquisition_max = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.info[i].continue_limit_num = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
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
		excavation_random_event_quest
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_excavation_random_event_quest_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// The request carries a short event_id and two int values, use_en and now_en, after
		// user_id and ticket_id.
		excavation_random_event_quest_Q q = (excavation_random_event_quest_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.ticket_id);
		// event_id goes through the short writer. That matches the two-byte event_id the readers
		// in this file decode.
		off+=GameConnectUtil.e_short2byte(pDat,off,size,q.event_id);
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.use_en);
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.now_en);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_excavation_random_event_quest_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		excavation_random_event_quest_R r = null;

		try{
			r = new excavation_random_event_quest_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// random_event_quest keeps its constructed length. Each record takes at least 31
			// bytes: short event_id, byte type, stage_id string, short grade, time string, byte
			// clear_flag, two ints, message string, int gaining_excavation_num and byte
			// stage_clear_flag.
			for( int i=0 ; i<r.random_event_quest.Length ; i++ ) {
				r.random_event_quest[i].event_id = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.random_event_quest[i].type = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					// stage_id is length-prefixed. With an empty prefix the field keeps its
					// constructor value and only 4 bytes are consumed.
					r.random_event_quest[i].stage_id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.random_event_quest[i].grade = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.random_event_quest[i].time = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.random_event_quest[i].clear_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				// excavation_friend_id and play_num are two consecutive four-byte ints, 8 bytes in
				// all.
				r.random_event_quest[i].excavation_friend_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.random_event_quest[i].play_num = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.random_event_quest[i].message = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.random_event_quest[i].gaining_excavation_num = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				// stage_clear_flag is the last byte of a record. The next record's event_id short
				// starts immediately after it.
				r.random_event_quest[i].stage_clear_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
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
		friend_application
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_friend_application_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// The request ends with friend_application_token as a string. raid_boss_end_Response reads
		// a string field of the same name.
		friend_application_Q q = (friend_application_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.ticket_id);
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.friend_id);
		// The token goes through the string writer after the int friend_id, so its start position
		// is fixed only by what precedes it.
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.friend_application_token);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_friend_application_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		friend_application_R r = null;

		try{
			r = new friend_application_R();

			// Only the success byte is read back.
			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;

			result=true;
		}finally{
			if( result==false){
				r=null;
			}
		}
		return r;
	}

	/*-----------------------------------------------------------------------------------
		get_all_master_character
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_all_master_character_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// get_all_master_character sends a single int and no list follows it.
		get_all_master_character_Q q = (get_all_master_character_Q)_c;

		// q.num is the whole payload here. It is written through the int writer.
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.num);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_all_master_character_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		get_all_master_character_R r = null;

		try{
			r = new get_all_master_character_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// This count is a four-byte int, wider than the byte counts in continue_Response, so
			// success and count together take 5 bytes.
			r.num = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			// checkRemain is given the offset just after the count. make_character_master then
			// sizes the array to r.num before the loop fills it.
			checkRemain( pDat, off, r.num );
			r.make_character_master(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				// Each character record takes at least 35 bytes: int appli_item_id, byte series,
				// name string, int disposal_price, two bytes, five shorts of power, defense and
				// response, five bytes from wake to wake_growth, two short skills and byte
				// sub_cost.
				r.character_master[i].appli_item_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.character_master[i].series = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					// name is the only string in the record. Every other field has a fixed width.
					r.character_master[i].name = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.character_master[i].disposal_price = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.character_master[i].rarity = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.character_master[i].lasting = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.character_master[i].short_power = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.character_master[i].middle_power = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.character_master[i].long_power = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.character_master[i].defense = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.character_master[i].response = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.character_master[i].wake = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.character_master[i].cost = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				// growth_type, growth_rate and wake_growth are three separate bytes.
				// v3_get_master_character_ace_Response reads a single growth byte in their place.
				r.character_master[i].growth_type = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.character_master[i].growth_rate = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.character_master[i].wake_growth = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.character_master[i].skill = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.character_master[i].subskill = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				// sub_cost is the last byte of a character record.
				r.character_master[i].sub_cost = GameConnectUtil.d_byte2byte( pDat,off,size );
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
		get_all_master_design
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_all_master_design_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// The request is a single dummy byte. It is written even though no other field follows.
		get_all_master_design_Q q = (get_all_master_design_Q)_c;

		off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.dummy);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_all_master_design_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		get_all_master_design_R r = null;

		try{
			r = new get_all_master_design_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// The count is a four-byte int, as in the other get_all_master_* lists except the
			// skill list.
			r.num = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			checkRemain( pDat, off, r.num );
			r.make_design_master(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				// Four ints open each design record: id, unit_id_1, unit_id_2 and design_unit_id,
				// 16 bytes in all.
				r.design_master[i].id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.design_master[i].unit_id_1 = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.design_master[i].unit_id_2 = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.design_master[i].design_unit_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				// unit_lv_1, unit_lv_2 and design_num are single bytes.
				r.design_master[i].unit_lv_1 = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.design_master[i].unit_lv_2 = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.design_master[i].design_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					// end_time is framed before start_time on the wire. Swapping the two reads
					// would put each value in the other's field.
					r.design_master[i].end_time = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.design_master[i].start_time = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				// event_id is a short and stage_no a byte, both between the two time strings and
				// point.
				r.design_master[i].event_id = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.design_master[i].stage_no = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					// point arrives as a length-prefixed string, not as an int.
					r.design_master[i].point = GameConnectUtil.mekeString( pDat, off,got_size );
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
		get_all_master_develop
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_all_master_develop_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// As with design, the request carries only a dummy byte.
		get_all_master_develop_Q q = (get_all_master_develop_Q)_c;

		off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.dummy);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_all_master_develop_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		get_all_master_develop_R r = null;

		try{
			r = new get_all_master_develop_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			r.num = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			checkRemain( pDat, off, r.num );
			// The array here is called master. It is sized from the int count just read.
			r.make_master(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				// id, unit_id and target_id are ints (12 bytes), followed by a one-byte lv.
				r.master[i].id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.master[i].unit_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.master[i].target_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.master[i].lv = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					// The same end_time, start_time, event_id, stage_no and point tail as the
					// design records follows.
					r.master[i].end_time = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.master[i].start_time = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.master[i].event_id = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.master[i].stage_no = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.master[i].point = GameConnectUtil.mekeString( pDat, off,got_size );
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
		get_all_master_event_stage_info
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_all_master_event_stage_info_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// The event stage request sends just user_id.
		get_all_master_event_stage_info_Q q = (get_all_master_event_stage_info_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_all_master_event_stage_info_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		get_all_master_event_stage_info_R r = null;

		try{
			r = new get_all_master_event_stage_info_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// The count is an int, unlike the byte count in continue_Response. The records that
			// follow use the same layout.
			r.num = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			checkRemain( pDat, off, r.num );
			r.make_stage_info_master(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				// Each stage_info_master record matches continue_Response's info record field for
				// field. A change to one stage reader must be copied to every other one, or the
				// readers disagree on the wire format.
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.stage_info_master[i].id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.stage_info_master[i].name = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.stage_info_master[i].free_stage_id1 = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.stage_info_master[i].free_stage_id2 = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.stage_info_master[i].en = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].location = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.stage_info_master[i].exp = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.stage_info_master[i].capital = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.stage_info_master[i].type = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.stage_info_master[i].level = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].remuneration_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				// The nested remuneration count is still a single byte even though the outer count
				// is an int.
				checkRemain( pDat, off, r.stage_info_master[i].remuneration_num );
				r.stage_info_master[i].make_remuneration_array(r.stage_info_master[i].remuneration_num);
				for( int j=0 ; j<r.stage_info_master[i].remuneration_num ; j++ ) {
					r.stage_info_master[i].remuneration_array[j] = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
				}
				r.stage_info_master[i].container_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				checkRemain( pDat, off, r.stage_info_master[i].container_num );
				r.stage_info_master[i].make_container_num_array(r.stage_info_master[i].container_num);
				for( int j=0 ; j<r.stage_info_master[i].container_num ; j++ ) {
					r.stage_info_master[i].container_num_array[j] = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.stage_info_master[i].boss_level = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.stage_info_master[i].end_time = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.stage_info_master[i].raid_boss_id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				// The paired first-clear arrays use one count for both the int ids and the short
				// item numbers.
				r.stage_info_master[i].first_clear_reward_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				checkRemain( pDat, off, r.stage_info_master[i].first_clear_reward_num );
				r.stage_info_master[i].make_first_clear_reward_array(r.stage_info_master[i].first_clear_reward_num);
				for( int j=0 ; j<r.stage_info_master[i].first_clear_reward_num ; j++ ) {
					r.stage_info_master[i].first_clear_reward_array[j] = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
				}
				checkRemain( pDat, off, r.stage_info_master[i].first_clear_reward_num );
				r.stage_info_master[i].make_first_clear_reward_item_num_array(r.stage_info_master[i].first_clear_reward_num);
				for( int j=0 ; j<r.stage_info_master[i].first_clear_reward_num ; j++ ) {
					r.stage_info_master[i].first_clear_reward_item_num_array[j] = GameConnectUtil.d_byte2short( pDat,off,size );
					off+=2;
				}
				r.stage_info_master[i].first_clear_reward_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.stage_info_master[i].three_way_type = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.stage_info_master[i].max_attack_power = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].normal_attack_power = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].max_dexterity = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].normal_dexterity = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].related_event_id = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].hard_mode_config_id = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.stage_info_master[i].no_continue_reward_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				checkRemain( pDat, off, r.stage_info_master[i].no_continue_reward_num );
				r.stage_info_master[i].make_no_continue_reward_array(r.stage_info_master[i].no_continue_reward_num);
				for( int j=0 ; j<r.stage_info_master[i].no_continue_reward_num ; j++ ) {
					r.stage_info_master[i].no_continue_reward_array[j] = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
				}
				checkRemain( pDat, off, r.stage_info_master[i].no_continue_reward_num );
				r.stage_info_master[i].make_no_continue_reward_item_num_array(r.stage_info_master[i].no_continue_reward_num);
				for( int j=0 ; j<r.stage_info_master[i].no_continue_reward_num ; j++ ) {
					r.stage_info_master[i].no_continue_reward_item_num_array[j] = GameConnectUtil.d_byte2short( pDat,off,size );
					off+=2;
				}
				r.stage_info_master[i].no_continue_reward_acquisition_num = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].no_continue_reward_acquisition_max = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].continue_limit_num = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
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
		get_all_master_item
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_all_master_item_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// The item request is a single dummy byte.
		get_all_master_item_Q q = (get_all_master_item_Q)_c;

		off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.dummy);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_all_master_item_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		get_all_master_item_R r = null;

		try{
			r = new get_all_master_item_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// A four-byte count is followed by item records of at least 21 bytes each: int
			// appli_item_id, name and description strings, byte trade_flag, int disposal_price and
			// the ver_list string.
			r.num = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			checkRemain( pDat, off, r.num );
			r.make_item_master(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				r.item_master[i].appli_item_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.item_master[i].name = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					// description follows name directly. Both use the four-byte length framing.
					r.item_master[i].description = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				// trade_flag is one byte and disposal_price four bytes. Together they sit between
				// description and ver_list.
				r.item_master[i].trade_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.item_master[i].disposal_price = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					// ver_list is the last field of an item record and is read as plain text.
					r.item_master[i].ver_list = GameConnectUtil.mekeString( pDat, off,got_size );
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
		get_all_master_normal_stage_info
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_all_master_normal_stage_info_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// Normal stages are requested with only user_id, like event stages.
		get_all_master_normal_stage_info_Q q = (get_all_master_normal_stage_info_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_all_master_normal_stage_info_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		get_all_master_normal_stage_info_R r = null;

		try{
			r = new get_all_master_normal_stage_info_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// An int count and the same record layout as continue_Response follow.
			r.num = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			checkRemain( pDat, off, r.num );
			r.make_stage_info_master(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				// First string of each normal stage record. The other fields follow in the order
				// continue_Response uses.
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.stage_info_master[i].id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.stage_info_master[i].name = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.stage_info_master[i].free_stage_id1 = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.stage_info_master[i].free_stage_id2 = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.stage_info_master[i].en = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].location = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.stage_info_master[i].exp = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.stage_info_master[i].capital = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.stage_info_master[i].type = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.stage_info_master[i].level = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].remuneration_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				checkRemain( pDat, off, r.stage_info_master[i].remuneration_num );
				r.stage_info_master[i].make_remuneration_array(r.stage_info_master[i].remuneration_num);
				for( int j=0 ; j<r.stage_info_master[i].remuneration_num ; j++ ) {
					r.stage_info_master[i].remuneration_array[j] = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
				}
				r.stage_info_master[i].container_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				checkRemain( pDat, off, r.stage_info_master[i].container_num );
				r.stage_info_master[i].make_container_num_array(r.stage_info_master[i].container_num);
				for( int j=0 ; j<r.stage_info_master[i].container_num ; j++ ) {
					r.stage_info_master[i].container_num_array[j] = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.stage_info_master[i].boss_level = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.stage_info_master[i].end_time = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.stage_info_master[i].raid_boss_id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.stage_info_master[i].first_clear_reward_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				checkRemain( pDat, off, r.stage_info_master[i].first_clear_reward_num );
				r.stage_info_master[i].make_first_clear_reward_array(r.stage_info_master[i].first_clear_reward_num);
				for( int j=0 ; j<r.stage_info_master[i].first_clear_reward_num ; j++ ) {
					r.stage_info_master[i].first_clear_reward_array[j] = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
				}
				checkRemain( pDat, off, r.stage_info_master[i].first_clear_reward_num );
				r.stage_info_master[i].make_first_clear_reward_item_num_array(r.stage_info_master[i].first_clear_reward_num);
				for( int j=0 ; j<r.stage_info_master[i].first_clear_reward_num ; j++ ) {
					r.stage_info_master[i].first_clear_reward_item_num_array[j] = GameConnectUtil.d_byte2short( pDat,off,size );
					off+=2;
				}
				r.stage_info_master[i].first_clear_reward_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.stage_info_master[i].three_way_type = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.stage_info_master[i].max_attack_power = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].normal_attack_power = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].max_dexterity = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].normal_dexterity = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].related_event_id = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].hard_mode_config_id = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.stage_info_master[i].no_continue_reward_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				checkRemain( pDat, off, r.stage_info_master[i].no_continue_reward_num );
				r.stage_info_master[i].make_no_continue_reward_array(r.stage_info_master[i].no_continue_reward_num);
				for( int j=0 ; j<r.stage_info_master[i].no_continue_reward_num ; j++ ) {
					r.stage_info_master[i].no_continue_reward_array[j] = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
				}
				checkRemain( pDat, off, r.stage_info_master[i].no_continue_reward_num );
				r.stage_info_master[i].make_no_continue_reward_item_num_array(r.stage_info_master[i].no_continue_reward_num);
				for( int j=0 ; j<r.stage_info_master[i].no_continue_reward_num ; j++ ) {
					r.stage_info_master[i].no_continue_reward_item_num_array[j] = GameConnectUtil.d_byte2short( pDat,off,size );
					off+=2;
				}
				r.stage_info_master[i].no_continue_reward_acquisition_num = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].no_continue_reward_acquisition_max = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].continue_limit_num = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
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
		get_all_master_option_part
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_all_master_option_part_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// The option part request is a single dummy byte.
		get_all_master_option_part_Q q = (get_all_master_option_part_Q)_c;

		off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.dummy);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_all_master_option_part_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		get_all_master_option_part_R r = null;

		try{
			r = new get_all_master_option_part_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			r.num = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			checkRemain( pDat, off, r.num );
			r.make_option_part_master(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				// Each option part record starts like an item record (int id, two strings, byte
				// trade_flag, int disposal_price) and then carries extra fields.
				r.option_part_master[i].appli_item_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.option_part_master[i].name = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.option_part_master[i].description = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.option_part_master[i].trade_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.option_part_master[i].disposal_price = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				// destruction is a byte, exp an int, limitbreak a byte and ship_add_cost a short.
				// These 8 bytes come between disposal_price and parameter_csv.
				r.option_part_master[i].destruction = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.option_part_master[i].exp = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.option_part_master[i].limitbreak = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.option_part_master[i].ship_add_cost = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					// parameter_csv and ver_list are two more length-prefixed strings at the end
					// of the record.
					r.option_part_master[i].parameter_csv = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.option_part_master[i].ver_list = GameConnectUtil.mekeString( pDat, off,got_size );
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
		get_all_master_ship
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_all_master_ship_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// The ship request is a single dummy byte.
		get_all_master_ship_Q q = (get_all_master_ship_Q)_c;

		off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.dummy);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_all_master_ship_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		get_all_master_ship_R r = null;

		try{
			r = new get_all_master_ship_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// A four-byte count comes first, then one ship record per count.
			r.num = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			checkRemain( pDat, off, r.num );
			r.make_ship_master(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				// The ship record opens like the unit record: int appli_item_id, byte series, name
				// string, int disposal_price, rarity and lasting bytes, then weapon_name.
				r.ship_master[i].appli_item_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.ship_master[i].series = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.ship_master[i].name = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.ship_master[i].disposal_price = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.ship_master[i].rarity = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.ship_master[i].lasting = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.ship_master[i].weapon_name = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.ship_master[i].weapon_range = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.ship_master[i].weapon_category = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				// weapon_effect is a two-byte short in ship records. get_all_master_unit_Response
				// reads the field of the same name as four bytes.
				r.ship_master[i].weapon_effect = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.ship_master[i].weapon_hit = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.ship_master[i].wake = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.ship_master[i].hp = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.ship_master[i].weapon_power = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.ship_master[i].defense = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.ship_master[i].response = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.ship_master[i].speed = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.ship_master[i].cost = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				// deployment is a byte that unit records do not have. It sits between the short
				// cost and rightness.
				r.ship_master[i].deployment = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.ship_master[i].rightness = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				// Ships carry three four-byte ability values. Unit records carry five.
				r.ship_master[i].ability1 = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.ship_master[i].ability2 = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.ship_master[i].ability3 = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				// The develop fields alternate a one-byte level and a four-byte id three times, 15
				// bytes in all.
				r.ship_master[i].develop_lv1 = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.ship_master[i].develop_id1 = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.ship_master[i].develop_lv2 = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.ship_master[i].develop_id2 = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.ship_master[i].develop_lv3 = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.ship_master[i].develop_id3 = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.ship_master[i].size = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.ship_master[i].reference_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.ship_master[i].suicide_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.ship_master[i].crash_effect = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				// subcrew_num, leader_num and leader_sub_seat are three trailing bytes that only
				// ship records carry. They are plain values, not counts of anything that follows.
				r.ship_master[i].subcrew_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.ship_master[i].leader_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.ship_master[i].leader_sub_seat = GameConnectUtil.d_byte2byte( pDat,off,size );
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
		get_all_master_skill
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_all_master_skill_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// The skill request is a single dummy byte.
		get_all_master_skill_Q q = (get_all_master_skill_Q)_c;

		off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.dummy);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_all_master_skill_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		get_all_master_skill_R r = null;

		try{
			r = new get_all_master_skill_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// The count is a two-byte short here, so off steps 2, not the 4 that the other
			// get_all_master_* readers use.
			r.num = GameConnectUtil.d_byte2short( pDat,off,size );
			off+=2;
			checkRemain( pDat, off, r.num );
			r.make_skill_master(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				// Each skill record takes at least 14 bytes: a two-byte id and three length
				// prefixes for name, description and parameter_csv.
				r.skill_master[i].id = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.skill_master[i].name = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.skill_master[i].description = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.skill_master[i].parameter_csv = GameConnectUtil.mekeString( pDat, off,got_size );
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
		get_all_master_stage_info
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_all_master_stage_info_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// The stage info request sends only user_id.
		get_all_master_stage_info_Q q = (get_all_master_stage_info_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_all_master_stage_info_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		get_all_master_stage_info_R r = null;

		try{
			r = new get_all_master_stage_info_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// An int count is followed by continue_Response's stage record layout.
			r.num = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			checkRemain( pDat, off, r.num );
			r.make_stage_info_master(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				// Each record starts with the id string. Its length decides where the name prefix
				// sits.
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.stage_info_master[i].id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.stage_info_master[i].name = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.stage_info_master[i].free_stage_id1 = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.stage_info_master[i].free_stage_id2 = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.stage_info_master[i].en = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].location = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.stage_info_master[i].exp = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.stage_info_master[i].capital = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.stage_info_master[i].type = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.stage_info_master[i].level = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].remuneration_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				checkRemain( pDat, off, r.stage_info_master[i].remuneration_num );
				r.stage_info_master[i].make_remuneration_array(r.stage_info_master[i].remuneration_num);
				for( int j=0 ; j<r.stage_info_master[i].remuneration_num ; j++ ) {
					r.stage_info_master[i].remuneration_array[j] = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
				}
				r.stage_info_master[i].container_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				checkRemain( pDat, off, r.stage_info_master[i].container_num );
				r.stage_info_master[i].make_container_num_array(r.stage_info_master[i].container_num);
				for( int j=0 ; j<r.stage_info_master[i].container_num ; j++ ) {
					r.stage_info_master[i].container_num_array[j] = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.stage_info_master[i].boss_level = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.stage_info_master[i].end_time = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.stage_info_master[i].raid_boss_id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.stage_info_master[i].first_clear_reward_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				checkRemain( pDat, off, r.stage_info_master[i].first_clear_reward_num );
				r.stage_info_master[i].make_first_clear_reward_array(r.stage_info_master[i].first_clear_reward_num);
				for( int j=0 ; j<r.stage_info_master[i].first_clear_reward_num ; j++ ) {
					r.stage_info_master[i].first_clear_reward_array[j] = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
				}
				checkRemain( pDat, off, r.stage_info_master[i].first_clear_reward_num );
				r.stage_info_master[i].make_first_clear_reward_item_num_array(r.stage_info_master[i].first_clear_reward_num);
				for( int j=0 ; j<r.stage_info_master[i].first_clear_reward_num ; j++ ) {
					r.stage_info_master[i].first_clear_reward_item_num_array[j] = GameConnectUtil.d_byte2short( pDat,off,size );
					off+=2;
				}
				r.stage_info_master[i].first_clear_reward_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.stage_info_master[i].three_way_type = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.stage_info_master[i].max_attack_power = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].normal_attack_power = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].max_dexterity = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].normal_dexterity = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].related_event_id = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].hard_mode_config_id = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.stage_info_master[i].no_continue_reward_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				checkRemain( pDat, off, r.stage_info_master[i].no_continue_reward_num );
				r.stage_info_master[i].make_no_continue_reward_array(r.stage_info_master[i].no_continue_reward_num);
				for( int j=0 ; j<r.stage_info_master[i].no_continue_reward_num ; j++ ) {
					r.stage_info_master[i].no_continue_reward_array[j] = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
				}
				checkRemain( pDat, off, r.stage_info_master[i].no_continue_reward_num );
				r.stage_info_master[i].make_no_continue_reward_item_num_array(r.stage_info_master[i].no_continue_reward_num);
				for( int j=0 ; j<r.stage_info_master[i].no_continue_reward_num ; j++ ) {
					r.stage_info_master[i].no_continue_reward_item_num_array[j] = GameConnectUtil.d_byte2short( pDat,off,size );
					off+=2;
				}
				r.stage_info_master[i].no_continue_reward_acquisition_num = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].no_continue_reward_acquisition_max = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].continue_limit_num = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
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
		get_all_master_super_limit_break
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_all_master_super_limit_break_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// The super limit break request is a single dummy byte.
		get_all_master_super_limit_break_Q q = (get_all_master_super_limit_break_Q)_c;

		off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.dummy);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_all_master_super_limit_break_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		get_all_master_super_limit_break_R r = null;

		try{
			r = new get_all_master_super_limit_break_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			r.num = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			checkRemain( pDat, off, r.num );
			r.make_master(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				// id, target_id and capital are ints. exp is a two-byte short here, not the
				// four-byte exp of the stage records.
				r.master[i].id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.master[i].target_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.master[i].capital = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.master[i].exp = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				// The per-master num byte sizes three arrays in turn: id_list as ints, lv as
				// bytes, card_num as bytes. With num 2 that is 1 + 8 + 2 + 2 = 13 bytes.
				r.master[i].num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				checkRemain( pDat, off, r.master[i].num );
				r.master[i].make_id_list(r.master[i].num);
				for( int j=0 ; j<r.master[i].num ; j++ ) {
					r.master[i].id_list[j] = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
				}
				// Each of the three arrays gets its own checkRemain and make_ call with the same
				// count, because all three are filled to the same length.
				checkRemain( pDat, off, r.master[i].num );
				r.master[i].make_lv(r.master[i].num);
				for( int j=0 ; j<r.master[i].num ; j++ ) {
					r.master[i].lv[j] = GameConnectUtil.d_byte2byte( pDat,off,size );
					off++;
				}
				checkRemain( pDat, off, r.master[i].num );
				r.master[i].make_card_num(r.master[i].num);
				for( int j=0 ; j<r.master[i].num ; j++ ) {
					r.master[i].card_num[j] = GameConnectUtil.d_byte2byte( pDat,off,size );
					off++;
				}
				// As in the design and develop records, end_time comes before start_time.
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.master[i].end_time = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.master[i].start_time = GameConnectUtil.mekeString( pDat, off,got_size );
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
		get_all_master_unit
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_all_master_unit_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// The unit request is a single dummy byte.
		get_all_master_unit_Q q = (get_all_master_unit_Q)_c;

		off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.dummy);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_all_master_unit_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		get_all_master_unit_R r = null;

		try{
			r = new get_all_master_unit_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			r.num = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			checkRemain( pDat, off, r.num );
			r.make_unit_master(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				// A unit record takes at least 75 bytes when name and weapon_name are empty.
				r.unit_master[i].appli_item_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.unit_master[i].series = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.unit_master[i].name = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.unit_master[i].disposal_price = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.unit_master[i].rarity = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.unit_master[i].lasting = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.unit_master[i].weapon_name = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.unit_master[i].weapon_range = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.unit_master[i].weapon_category = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				// weapon_effect is a four-byte int here, while the ship reader takes two bytes for
				// the same name. Reading it as a short would shift every later field by two.
				r.unit_master[i].weapon_effect = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.unit_master[i].weapon_hit = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.unit_master[i].wake = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.unit_master[i].hp = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.unit_master[i].weapon_power = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.unit_master[i].defense = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.unit_master[i].response = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.unit_master[i].speed = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.unit_master[i].cost = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.unit_master[i].rightness = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				// Five four-byte ability values follow rightness, 20 bytes in all.
				r.unit_master[i].ability1 = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.unit_master[i].ability2 = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.unit_master[i].ability3 = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.unit_master[i].ability4 = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.unit_master[i].ability5 = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.unit_master[i].size = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.unit_master[i].reference_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.unit_master[i].suicide_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				// crash_effect is the last short of a unit record. get_exploit_event_Response
				// reads its unit list in exactly this order.
				r.unit_master[i].crash_effect = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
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
		get_app_version_fot_android
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_app_version_fot_android_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		get_app_version_fot_android_Q q = (get_app_version_fot_android_Q)_c;

		// This request uses the common user_id plus ticket_id opening, followed by term_id as a
		// string.
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.ticket_id);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.term_id);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_app_version_fot_android_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		get_app_version_fot_android_R r = null;

		try{
			r = new get_app_version_fot_android_R();

			// This reply has no success byte. It starts with the password length prefix at the
			// original offset.
			got_size = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			if ( got_size > 0 ) {
				r.password = GameConnectUtil.mekeString( pDat, off,got_size );
				off+=got_size;
			}
			// sec_id follows password directly. When both prefixes are 0, the reply takes 8 bytes
			// and both fields keep their constructor values.
			got_size = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			if ( got_size > 0 ) {
				r.sec_id = GameConnectUtil.mekeString( pDat, off,got_size );
				off+=got_size;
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
		get_bases_info
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_bases_info_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		get_bases_info_Q q = (get_bases_info_Q)_c;

		// get_bases_info sends user_id alone.
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_bases_info_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		get_bases_info_R r = null;

		try{
			r = new get_bases_info_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// new_flag, present_flag and reid_boss_flag are single bytes after success, so the
			// text prefix starts at offset + 4.
			r.new_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			r.present_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			r.reid_boss_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			got_size = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			if ( got_size > 0 ) {
				// text is the last field. load_user_data_Response reads the same first five fields
				// and then continues.
				r.text = GameConnectUtil.mekeString( pDat, off,got_size );
				off+=got_size;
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
		get_birth_day
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_birth_day_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		get_birth_day_Q q = (get_birth_day_Q)_c;

		// user_id and ticket_id are the whole request.
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.ticket_id);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_birth_day_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		get_birth_day_R r = null;

		try{
			r = new get_birth_day_R();

			// The reply is just the code string, with no success byte in front.
			got_size = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			if ( got_size > 0 ) {
				r.code = GameConnectUtil.mekeString( pDat, off,got_size );
				off+=got_size;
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
		get_blacklist
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_blacklist_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		get_blacklist_Q q = (get_blacklist_Q)_c;

		// get_blacklist sends only user_id.
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_blacklist_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		get_blacklist_R r = null;

		try{
			r = new get_blacklist_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// The count is a two-byte short. The entries that follow use the 31-byte minimum
			// friend record also read by get_friend_info and the search_friend readers.
			r.num = GameConnectUtil.d_byte2short( pDat,off,size );
			off+=2;
			checkRemain( pDat, off, r.num );
			r.make_blacklist_array(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				// The friend record is: int user_id, name string, short level, int class_level,
				// bytes friend_num and friend_max, int leader_id, login_time string, byte
				// has_board_update, board_url string, then gj_info and wakaba_mark bytes.
				r.blacklist_array[i].user_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.blacklist_array[i].name = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.blacklist_array[i].level = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.blacklist_array[i].class_level = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.blacklist_array[i].friend_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.blacklist_array[i].friend_max = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.blacklist_array[i].leader_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.blacklist_array[i].login_time = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				// has_board_update is a byte read between the two strings login_time and
				// board_url.
				r.blacklist_array[i].has_board_update = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.blacklist_array[i].board_url = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.blacklist_array[i].gj_info = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.blacklist_array[i].wakaba_mark = GameConnectUtil.d_byte2byte( pDat,off,size );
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
		get_build_event
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_build_event_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		get_build_event_Q q = (get_build_event_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		// event_id goes through the short writer after user_id. No ticket is sent.
		off+=GameConnectUtil.e_short2byte(pDat,off,size,q.event_id);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_build_event_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		get_build_event_R r = null;

		try{
			r = new get_build_event_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// A short count is followed by that many length-prefixed strings.
			r.num = GameConnectUtil.d_byte2short( pDat,off,size );
			off+=2;
			checkRemain( pDat, off, r.num );
			r.make_accum_point_list(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					// An entry whose prefix is 0 or negative stays at the value
					// make_accum_point_list gave it. Only the prefix's 4 bytes are skipped.
					r.accum_point_list[i] = GameConnectUtil.mekeString( pDat, off,got_size );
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
		get_build_event_detail
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_build_event_detail_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		get_build_event_detail_Q q = (get_build_event_detail_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		off+=GameConnectUtil.e_short2byte(pDat,off,size,q.event_id);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_build_event_detail_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		get_build_event_detail_R r = null;

		try{
			r = new get_build_event_detail_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// stage_num is a short. Each stage carries two nested short-counted lists, so no stage
			// can be located until every earlier stage has been read.
			r.stage_num = GameConnectUtil.d_byte2short( pDat,off,size );
			off+=2;
			checkRemain( pDat, off, r.stage_num );
			r.make_build_event_stage_data_list(r.stage_num);
			for( int i=0 ; i<r.stage_num ; i++ ) {
				// A stage whose strings are empty and whose two lists are empty takes 17 bytes:
				// short event_id, byte stage_no, accum_point prefix, byte next_stage_no,
				// next_open_border_point prefix, byte play_flag and two short counts.
				r.build_event_stage_data_list[i].event_id = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.build_event_stage_data_list[i].stage_no = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.build_event_stage_data_list[i].accum_point = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.build_event_stage_data_list[i].next_stage_no = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.build_event_stage_data_list[i].next_open_border_point = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.build_event_stage_data_list[i].play_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				// build_event_quest_data_num is a short count for this stage's quest list, read
				// after play_flag.
				r.build_event_stage_data_list[i].build_event_quest_data_num = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				checkRemain( pDat, off, r.build_event_stage_data_list[i].build_event_quest_data_num );
				r.build_event_stage_data_list[i].make_build_event_quest_data_list(r.build_event_stage_data_list[i].build_event_quest_data_num);
				for( int j=0 ; j<r.build_event_stage_data_list[i].build_event_quest_data_num ; j++ ) {
					got_size = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
					if ( got_size > 0 ) {
						// Each quest entry is stage_id string, byte type, gaining_point string,
						// time string and byte clear_flag, so at least 14 bytes.
						r.build_event_stage_data_list[i].build_event_quest_data_list[j].stage_id = GameConnectUtil.mekeString( pDat, off,got_size );
						off+=got_size;
					}
					r.build_event_stage_data_list[i].build_event_quest_data_list[j].type = GameConnectUtil.d_byte2byte( pDat,off,size );
					off++;
					got_size = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
					if ( got_size > 0 ) {
						r.build_event_stage_data_list[i].build_event_quest_data_list[j].gaining_point = GameConnectUtil.mekeString( pDat, off,got_size );
						off+=got_size;
					}
					got_size = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
					if ( got_size > 0 ) {
						r.build_event_stage_data_list[i].build_event_quest_data_list[j].time = GameConnectUtil.mekeString( pDat, off,got_size );
						off+=got_size;
					}
					r.build_event_stage_data_list[i].build_event_quest_data_list[j].clear_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
					off++;
				}
				// The rewards list has its own short count and comes after all of this stage's
				// quests.
				r.build_event_stage_data_list[i].build_event_rewards_data_num = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				checkRemain( pDat, off, r.build_event_stage_data_list[i].build_event_rewards_data_num );
				r.build_event_stage_data_list[i].make_build_event_rewards_data_list(r.build_event_stage_data_list[i].build_event_rewards_data_num);
				for( int j=0 ; j<r.build_event_stage_data_list[i].build_event_rewards_data_num ; j++ ) {
					r.build_event_stage_data_list[i].build_event_rewards_data_list[j].type = GameConnectUtil.d_byte2byte( pDat,off,size );
					off++;
					got_size = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
					if ( got_size > 0 ) {
						// appli_item_id is a string in build event rewards. num, right after it,
						// is a four-byte int.
						r.build_event_stage_data_list[i].build_event_rewards_data_list[j].appli_item_id = GameConnectUtil.mekeString( pDat, off,got_size );
						off+=got_size;
					}
					r.build_event_stage_data_list[i].build_event_rewards_data_list[j].num = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
					got_size = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
					if ( got_size > 0 ) {
						r.build_event_stage_data_list[i].build_event_rewards_data_list[j].point = GameConnectUtil.mekeString( pDat, off,got_size );
						off+=got_size;
					}
				}
			}
			// point_slayer_num comes only after the whole stage loop. Its list is a flat run of
			// 7-byte entries: byte type, short magnification and int appli_item_id.
			r.point_slayer_num = GameConnectUtil.d_byte2short( pDat,off,size );
			off+=2;
			checkRemain( pDat, off, r.point_slayer_num );
			r.make_build_event_point_slayer_data_list(r.point_slayer_num);
			for( int i=0 ; i<r.point_slayer_num ; i++ ) {
				r.build_event_point_slayer_data_list[i].type = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.build_event_point_slayer_data_list[i].magnification = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.build_event_point_slayer_data_list[i].appli_item_id = GameConnectUtil.d_byte2int( pDat,off,size );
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
		get_campaign_state
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_campaign_state_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		get_campaign_state_Q q = (get_campaign_state_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		// flag is written between user_id and ticket_id. Most requests here put ticket_id directly
		// after user_id.
		off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.flag);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.ticket_id);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_campaign_state_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		get_campaign_state_R r = null;

		try{
			r = new get_campaign_state_R();

			// No success byte: the count is the first byte and sizes seven parallel arrays.
			r.num = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// The arrays are sent one after another, column by column: every event_type, then
			// every condition, and so on. Each entry adds 9 bytes across the columns, so num 3
			// gives 1 + 27 + 2 = 30 bytes with the trailing short.
			checkRemain( pDat, off, r.num );
			r.make_event_type(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				r.event_type[i] = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
			}
			checkRemain( pDat, off, r.num );
			r.make_condition(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				r.condition[i] = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
			}
			checkRemain( pDat, off, r.num );
			r.make_complement_value(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				// complement_value and event_id are two-byte columns. The other five columns take
				// one byte per entry.
				r.complement_value[i] = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
			}
			checkRemain( pDat, off, r.num );
			r.make_event_id(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				r.event_id[i] = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
			}
			checkRemain( pDat, off, r.num );
			r.make_raid_boss_flag(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				r.raid_boss_flag[i] = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
			}
			checkRemain( pDat, off, r.num );
			r.make_receive_flag(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				r.receive_flag[i] = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
			}
			checkRemain( pDat, off, r.num );
			r.make_performance_flag(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				r.performance_flag[i] = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
			}
			// premium_point_event_id is a single short after all seven columns, not part of any of
			// them.
			r.premium_point_event_id = GameConnectUtil.d_byte2short( pDat,off,size );
			off+=2;

			result=true;
		}finally{
			if( result==false){
				r=null;
			}
		}
		return r;
	}

	/*-----------------------------------------------------------------------------------
		get_exploit_event
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_exploit_event_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		get_exploit_event_Q q = (get_exploit_event_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		// The exploit event request is user_id and a short event_id.
		off+=GameConnectUtil.e_short2byte(pDat,off,size,q.event_id);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_exploit_event_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		get_exploit_event_R r = null;

		try{
			r = new get_exploit_event_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// stage_id comes first after success, followed by the int play_num.
			got_size = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			if ( got_size > 0 ) {
				r.stage_id = GameConnectUtil.mekeString( pDat, off,got_size );
				off+=got_size;
			}
			r.play_num = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			got_size = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			if ( got_size > 0 ) {
				// accum_point and point arrive as strings.
				r.accum_point = GameConnectUtil.mekeString( pDat, off,got_size );
				off+=got_size;
			}
			got_size = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			if ( got_size > 0 ) {
				r.point = GameConnectUtil.mekeString( pDat, off,got_size );
				off+=got_size;
			}
			// last_unit_flag is a byte. The short count for the unit list follows it.
			r.last_unit_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			r.num = GameConnectUtil.d_byte2short( pDat,off,size );
			off+=2;
			checkRemain( pDat, off, r.num );
			r.make_unit_master(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				// Each unit entry uses the 75-byte minimum layout of get_all_master_unit_Response,
				// including the four-byte weapon_effect.
				r.unit_master[i].appli_item_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.unit_master[i].series = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.unit_master[i].name = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.unit_master[i].disposal_price = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.unit_master[i].rarity = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.unit_master[i].lasting = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.unit_master[i].weapon_name = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.unit_master[i].weapon_range = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.unit_master[i].weapon_category = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.unit_master[i].weapon_effect = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.unit_master[i].weapon_hit = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.unit_master[i].wake = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.unit_master[i].hp = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.unit_master[i].weapon_power = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.unit_master[i].defense = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.unit_master[i].response = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.unit_master[i].speed = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.unit_master[i].cost = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.unit_master[i].rightness = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.unit_master[i].ability1 = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.unit_master[i].ability2 = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.unit_master[i].ability3 = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.unit_master[i].ability4 = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.unit_master[i].ability5 = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.unit_master[i].size = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.unit_master[i].reference_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.unit_master[i].suicide_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.unit_master[i].crash_effect = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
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
		get_friend_info
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_friend_info_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		get_friend_info_Q q = (get_friend_info_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		// num goes out through the short writer. friend_id_array must hold at least num ints or
		// indexing throws.
		off+=GameConnectUtil.e_short2byte(pDat,off,size,q.num);
		for( int i=0 ; i<q.num ; i++ ) {
			off+=GameConnectUtil.e_int2byte(pDat,off,size,q.friend_id_array[i]);
		}

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_friend_info_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		get_friend_info_R r = null;

		try{
			r = new get_friend_info_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// A short count is followed by friend records in the 31-byte minimum layout described
			// for get_blacklist_Response.
			r.num = GameConnectUtil.d_byte2short( pDat,off,size );
			off+=2;
			checkRemain( pDat, off, r.num );
			r.make_friend_array(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				r.friend_array[i].user_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.friend_array[i].name = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.friend_array[i].level = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.friend_array[i].class_level = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.friend_array[i].friend_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.friend_array[i].friend_max = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.friend_array[i].leader_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.friend_array[i].login_time = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.friend_array[i].has_board_update = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.friend_array[i].board_url = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.friend_array[i].gj_info = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.friend_array[i].wakaba_mark = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
			}
			// After the list, has_board_update and board_url are read again at the reply level.
			// They have the same names as the per-friend fields but are separate values.
			r.has_board_update = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			got_size = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			if ( got_size > 0 ) {
				r.board_url = GameConnectUtil.mekeString( pDat, off,got_size );
				off+=got_size;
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
		get_friend_leader
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_friend_leader_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		get_friend_leader_Q q = (get_friend_leader_Q)_c;

		// The friend leader request is user_id alone.
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_friend_leader_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		get_friend_leader_R r = null;

		try{
			r = new get_friend_leader_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// A one-byte count sizes eleven parallel arrays, sent column by column. Each friend
			// adds 34 fixed bytes across them, so num 2 with empty strings takes 2 + 68 = 70
			// bytes.
			r.num = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			checkRemain( pDat, off, r.num );
			r.make_friend_id(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				// friend_id[i] lines up by index with unit_id_array[i], friend_name[i],
				// login_time[i] and the rest, because every column has the same length and order.
				r.friend_id[i] = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
			}
			checkRemain( pDat, off, r.num );
			r.make_unit_id_array(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				r.unit_id_array[i] = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
			}
			checkRemain( pDat, off, r.num );
			r.make_unit_level_array(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				// unit_level_array and character_level_array are shorts. The id columns are
				// four-byte ints.
				r.unit_level_array[i] = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
			}
			checkRemain( pDat, off, r.num );
			r.make_unit_op_array(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				r.unit_op_array[i] = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
			}
			checkRemain( pDat, off, r.num );
			r.make_character_id_array(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				r.character_id_array[i] = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
			}
			checkRemain( pDat, off, r.num );
			r.make_character_level_array(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				r.character_level_array[i] = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
			}
			checkRemain( pDat, off, r.num );
			r.make_friend_name(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				// friend_name is a column of length-prefixed strings. An empty prefix leaves that
				// slot as make_friend_name set it.
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.friend_name[i] = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
			}
			checkRemain( pDat, off, r.num );
			r.make_sub_character_id_array(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				r.sub_character_id_array[i] = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
			}
			checkRemain( pDat, off, r.num );
			r.make_gj_info(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				// gj_info and wakaba_mark are one-byte columns.
				r.gj_info[i] = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
			}
			checkRemain( pDat, off, r.num );
			r.make_wakaba_mark(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				r.wakaba_mark[i] = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
			}
			checkRemain( pDat, off, r.num );
			r.make_login_time(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				// login_time is the last column. Each of its strings has its own prefix.
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.login_time[i] = GameConnectUtil.mekeString( pDat, off,got_size );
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
		get_friend_num
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_friend_num_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		get_friend_num_Q q = (get_friend_num_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		// The friend count request sends user_id and term_id, with no ticket.
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.term_id);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_friend_num_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		get_friend_num_R r = null;

		try{
			r = new get_friend_num_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// friend_num is one byte after success, 2 bytes in all.
			r.friend_num = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;

			result=true;
		}finally{
			if( result==false){
				r=null;
			}
		}
		return r;
	}

	/*-----------------------------------------------------------------------------------
		get_friend_random_event_quest
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_friend_random_event_quest_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		get_friend_random_event_quest_Q q = (get_friend_random_event_quest_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		// The friend random event request is user_id and a short event_id.
		off+=GameConnectUtil.e_short2byte(pDat,off,size,q.event_id);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_friend_random_event_quest_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		get_friend_random_event_quest_R r = null;

		try{
			r = new get_friend_random_event_quest_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// A short count is followed by random quest records in the 31-byte minimum layout that
			// excavation_random_event_quest_Response reads.
			r.num = GameConnectUtil.d_byte2short( pDat,off,size );
			off+=2;
			checkRemain( pDat, off, r.num );
			r.make_random_event_quest(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				r.random_event_quest[i].event_id = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.random_event_quest[i].type = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.random_event_quest[i].stage_id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.random_event_quest[i].grade = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.random_event_quest[i].time = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.random_event_quest[i].clear_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.random_event_quest[i].excavation_friend_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.random_event_quest[i].play_num = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.random_event_quest[i].message = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.random_event_quest[i].gaining_excavation_num = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.random_event_quest[i].stage_clear_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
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
		get_gp
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_gp_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		get_gp_Q q = (get_gp_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		// The gp request sends user_id and term_id.
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.term_id);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_gp_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		get_gp_R r = null;

		try{
			r = new get_gp_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// gp is a four-byte int. The whole reply is 5 bytes.
			r.gp = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;

			result=true;
		}finally{
			if( result==false){
				r=null;
			}
		}
		return r;
	}

	/*-----------------------------------------------------------------------------------
		get_guerrilla_state
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_guerrilla_state_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		get_guerrilla_state_Q q = (get_guerrilla_state_Q)_c;

		// The guerrilla state request is user_id alone.
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_guerrilla_state_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		get_guerrilla_state_R r = null;

		try{
			r = new get_guerrilla_state_R();

			// No success byte. The one-byte count bounds two string columns: every stage_id first,
			// then every time.
			r.num = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			checkRemain( pDat, off, r.num );
			r.make_stage_id(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					// stage_id[i] pairs with time[i] by position only. Nothing else in the bytes
					// links them.
					r.stage_id[i] = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
			}
			checkRemain( pDat, off, r.num );
			r.make_time(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.time[i] = GameConnectUtil.mekeString( pDat, off,got_size );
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
		get_guest_leader
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_guest_leader_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		get_guest_leader_Q q = (get_guest_leader_Q)_c;

		// get_guest_leader has only a request writer in this part of the class. It sends user_id.
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);

		q=null;
		_c=null;

		return off;
	}

	/*-----------------------------------------------------------------------------------
		get_master_boss_parameter
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_master_boss_parameter_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		get_master_boss_parameter_Q q = (get_master_boss_parameter_Q)_c;

		// id and num are both single bytes. num then bounds two separate loops.
		off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.id);
		off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.num);
		for( int i=0 ; i<q.num ; i++ ) {
			off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.item_type_array[i]);
		}
		// All item type bytes are written before any level shorts, as two columns. level__array,
		// with its double underscore, must also hold at least num entries.
		for( int i=0 ; i<q.num ; i++ ) {
			off+=GameConnectUtil.e_short2byte(pDat,off,size,q.level__array[i]);
		}

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_master_boss_parameter_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		get_master_boss_parameter_R r = null;

		try{
			r = new get_master_boss_parameter_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// A one-byte count is followed by 10-byte records: int hp and three shorts. With num 4
			// the reply takes 2 + 40 = 42 bytes.
			r.num = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			checkRemain( pDat, off, r.num );
			r.make_master(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				r.master[i].hp = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.master[i].weapon_power = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.master[i].defense = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.master[i].response = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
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
		get_master_design
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_master_design_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		get_master_design_Q q = (get_master_design_Q)_c;

		// num is an int here. id_array needs at least num ints.
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.num);
		for( int i=0 ; i<q.num ; i++ ) {
			off+=GameConnectUtil.e_int2byte(pDat,off,size,q.id_array[i]);
		}

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_master_design_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		get_master_design_R r = null;

		try{
			r = new get_master_design_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// The reply layout is the same as get_all_master_design_Response: an int count and
			// design records with end_time before start_time.
			r.num = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			checkRemain( pDat, off, r.num );
			r.make_design_master(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				r.design_master[i].id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.design_master[i].unit_id_1 = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.design_master[i].unit_id_2 = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.design_master[i].design_unit_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.design_master[i].unit_lv_1 = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.design_master[i].unit_lv_2 = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.design_master[i].design_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.design_master[i].end_time = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.design_master[i].start_time = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.design_master[i].event_id = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.design_master[i].stage_no = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.design_master[i].point = GameConnectUtil.mekeString( pDat, off,got_size );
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
		get_master_item
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_master_item_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		get_master_item_Q q = (get_master_item_Q)_c;

		// Same shape as the design request: an int count and that many int ids.
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.num);
		for( int i=0 ; i<q.num ; i++ ) {
			off+=GameConnectUtil.e_int2byte(pDat,off,size,q.id_array[i]);
		}

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_master_item_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		get_master_item_R r = null;

		try{
			r = new get_master_item_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// The records match get_all_master_item_Response: int id, two strings, byte flag, int
			// price and ver_list.
			r.num = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			checkRemain( pDat, off, r.num );
			r.make_item_master(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				r.item_master[i].appli_item_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.item_master[i].name = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.item_master[i].description = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.item_master[i].trade_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.item_master[i].disposal_price = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.item_master[i].ver_list = GameConnectUtil.mekeString( pDat, off,got_size );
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
		get_master_option_part
	-----------------------------------------------------------------------------------*/
	public static GssProtocolBase gameConnect_get_master_option_part_Response( byte[] pDat, int off, int size )
	{
		// get_master_option_part has only a response reader in this part of the class. Its records
		// match get_all_master_option_part_Response.
		bool result = false;
		int got_size;
		get_master_option_part_R r = null;

		try{
			r = new get_master_option_part_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// An int count, then records with four extra fields after disposal_price.
			r.num = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			checkRemain( pDat, off, r.num );
			r.make_option_part_master(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				r.option_part_master[i].appli_item_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.option_part_master[i].name = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.option_part_master[i].description = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.option_part_master[i].trade_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.option_part_master[i].disposal_price = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.option_part_master[i].destruction = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.option_part_master[i].exp = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.option_part_master[i].limitbreak = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.option_part_master[i].ship_add_cost = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.option_part_master[i].parameter_csv = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.option_part_master[i].ver_list = GameConnectUtil.mekeString( pDat, off,got_size );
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
		get_master_stage_info
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_master_stage_info_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		get_master_stage_info_Q q = (get_master_stage_info_Q)_c;

		// The id list comes first and user_id is written after it. This is the reverse of most
		// requests here, which start with user_id.
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.num);
		for( int i=0 ; i<q.num ; i++ ) {
			// Stage ids are strings here. id_array must hold at least num of them.
			off+=GameConnectUtil.e_string2byte(pDat,off,size,q.id_array[i]);
		}
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_master_stage_info_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		get_master_stage_info_R r = null;

		try{
			r = new get_master_stage_info_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// An int count is followed by continue_Response's stage record.
			r.num = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			checkRemain( pDat, off, r.num );
			r.make_stage_info_master(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.stage_info_master[i].id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.stage_info_master[i].name = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.stage_info_master[i].free_stage_id1 = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.stage_info_master[i].free_stage_id2 = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.stage_info_master[i].en = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].location = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.stage_info_master[i].exp = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.stage_info_master[i].capital = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.stage_info_master[i].type = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.stage_info_master[i].level = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].remuneration_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				checkRemain( pDat, off, r.stage_info_master[i].remuneration_num );
				r.stage_info_master[i].make_remuneration_array(r.stage_info_master[i].remuneration_num);
				for( int j=0 ; j<r.stage_info_master[i].remuneration_num ; j++ ) {
					r.stage_info_master[i].remuneration_array[j] = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
				}
				r.stage_info_master[i].container_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				checkRemain( pDat, off, r.stage_info_master[i].container_num );
				r.stage_info_master[i].make_container_num_array(r.stage_info_master[i].container_num);
				for( int j=0 ; j<r.stage_info_master[i].container_num ; j++ ) {
					r.stage_info_master[i].container_num_array[j] = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.stage_info_master[i].boss_level = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.stage_info_master[i].end_time = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.stage_info_master[i].raid_boss_id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.stage_info_master[i].first_clear_reward_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				checkRemain( pDat, off, r.stage_info_master[i].first_clear_reward_num );
				r.stage_info_master[i].make_first_clear_reward_array(r.stage_info_master[i].first_clear_reward_num);
				for( int j=0 ; j<r.stage_info_master[i].first_clear_reward_num ; j++ ) {
					r.stage_info_master[i].first_clear_reward_array[j] = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
				}
				checkRemain( pDat, off, r.stage_info_master[i].first_clear_reward_num );
				r.stage_info_master[i].make_first_clear_reward_item_num_array(r.stage_info_master[i].first_clear_reward_num);
				for( int j=0 ; j<r.stage_info_master[i].first_clear_reward_num ; j++ ) {
					r.stage_info_master[i].first_clear_reward_item_num_array[j] = GameConnectUtil.d_byte2short( pDat,off,size );
					off+=2;
				}
				r.stage_info_master[i].first_clear_reward_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.stage_info_master[i].three_way_type = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.stage_info_master[i].max_attack_power = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].normal_attack_power = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].max_dexterity = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].normal_dexterity = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].related_event_id = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].hard_mode_config_id = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.stage_info_master[i].no_continue_reward_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				checkRemain( pDat, off, r.stage_info_master[i].no_continue_reward_num );
				r.stage_info_master[i].make_no_continue_reward_array(r.stage_info_master[i].no_continue_reward_num);
				for( int j=0 ; j<r.stage_info_master[i].no_continue_reward_num ; j++ ) {
					r.stage_info_master[i].no_continue_reward_array[j] = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
				}
				checkRemain( pDat, off, r.stage_info_master[i].no_continue_reward_num );
				r.stage_info_master[i].make_no_continue_reward_item_num_array(r.stage_info_master[i].no_continue_reward_num);
				for( int j=0 ; j<r.stage_info_master[i].no_continue_reward_num ; j++ ) {
					r.stage_info_master[i].no_continue_reward_item_num_array[j] = GameConnectUtil.d_byte2short( pDat,off,size );
					off+=2;
				}
				r.stage_info_master[i].no_continue_reward_acquisition_num = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].no_continue_reward_acquisition_max = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.stage_info_master[i].continue_limit_num = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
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
		get_password
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_password_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		get_password_Q q = (get_password_Q)_c;

		// The password request is user_id alone.
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_password_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		get_password_R r = null;

		try{
			r = new get_password_R();

			// No success byte. The reply is a single length-prefixed string and takes 4 bytes when
			// empty.
			got_size = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			if ( got_size > 0 ) {
				r.password = GameConnectUtil.mekeString( pDat, off,got_size );
				off+=got_size;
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
		get_present_list
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_present_list_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		get_present_list_Q q = (get_present_list_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		// q.offset is a request field sent as an int. It is separate from the buffer position off.
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.offset);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_present_list_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		get_present_list_R r = null;

		try{
			r = new get_present_list_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// A short count is followed by present records of at least 28 bytes: id string, byte
			// type, card_id string, short lv, ints exp and value, time and text strings, byte
			// level_cap.
			r.num = GameConnectUtil.d_byte2short( pDat,off,size );
			off+=2;
			checkRemain( pDat, off, r.num );
			r.make_present_list(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.present_list[i].id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.present_list[i].type = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					// card_id travels as text. long.TryParse sets it to 0 when the text does not
					// parse, and its result is not checked, yet off still advances by got_size.
					long.TryParse( GameConnectUtil.mekeString( pDat, off,got_size ), out r.present_list[i].card_id );
					off+=got_size;
				}
				r.present_list[i].lv = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.present_list[i].exp = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.present_list[i].value = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.present_list[i].time = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.present_list[i].text = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.present_list[i].level_cap = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
			}
			// all_num (int) and update_limit_num (short) follow the list. They can only be located
			// once every present has been read.
			r.all_num = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			r.update_limit_num = GameConnectUtil.d_byte2short( pDat,off,size );
			off+=2;

			result=true;
		}finally{
			if( result==false){
				r=null;
			}
		}
		return r;
	}

	/*-----------------------------------------------------------------------------------
		get_progressive_event
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_progressive_event_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		get_progressive_event_Q q = (get_progressive_event_Q)_c;

		// num is a byte and bounds a list of short event ids. event_ids must hold at least num
		// entries.
		off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.num);
		for( int i=0 ; i<q.num ; i++ ) {
			off+=GameConnectUtil.e_short2byte(pDat,off,size,q.event_ids[i]);
		}

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_progressive_event_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		get_progressive_event_R r = null;

		try{
			r = new get_progressive_event_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// A one-byte count is followed by records of at least 15 bytes: short event_id,
			// stage_id string, byte stage_step, int clear_num and int border_num.
			r.num = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			checkRemain( pDat, off, r.num );
			r.make_progressive_event_array(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				r.progressive_event_array[i].event_id = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.progressive_event_array[i].stage_id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.progressive_event_array[i].stage_step = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.progressive_event_array[i].clear_num = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.progressive_event_array[i].border_num = GameConnectUtil.d_byte2int( pDat,off,size );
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
		get_raid_boss_sortie_data
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_raid_boss_sortie_data_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		get_raid_boss_sortie_data_Q q = (get_raid_boss_sortie_data_Q)_c;

		// The sortie data request sends user_id alone.
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_raid_boss_sortie_data_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		get_raid_boss_sortie_data_R r = null;

		try{
			r = new get_raid_boss_sortie_data_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// A one-byte count sizes raid_boss_sortie_data_array. The force data inside each entry
			// uses constructed lengths.
			r.num = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			checkRemain( pDat, off, r.num );
			r.make_raid_boss_sortie_data_array(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				// Each entry opens with byte flag, short en_items_num, end_time string, short
				// skip_battle_num, int exp and two raid boss id strings, then byte force_index.
				r.raid_boss_sortie_data_array[i].flag = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.raid_boss_sortie_data_array[i].en_items_num = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.raid_boss_sortie_data_array[i].end_time = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.raid_boss_sortie_data_array[i].skip_battle_num = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.raid_boss_sortie_data_array[i].exp = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.raid_boss_sortie_data_array[i].raid_boss_id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.raid_boss_sortie_data_array[i].target_raid_boss_id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.raid_boss_sortie_data_array[i].force_index = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				// force_data and the three id arrays inside it keep their constructed lengths, so
				// the sender must send exactly that many strings for each. A force with all
				// strings empty takes 4 bytes per array slot plus 28 bytes for its seven single
				// strings and the index byte.
				for( int j=0 ; j<r.raid_boss_sortie_data_array[i].force_data.Length ; j++ ) {
					for( int k=0 ; k<r.raid_boss_sortie_data_array[i].force_data[j].unit_user_item_ids.Length ; k++ ) {
						got_size = GameConnectUtil.d_byte2int( pDat,off,size );
						off+=4;
						if ( got_size > 0 ) {
							r.raid_boss_sortie_data_array[i].force_data[j].unit_user_item_ids[k] = GameConnectUtil.mekeString( pDat, off,got_size );
							off+=got_size;
						}
					}
					for( int k=0 ; k<r.raid_boss_sortie_data_array[i].force_data[j].character_user_item_ids.Length ; k++ ) {
						got_size = GameConnectUtil.d_byte2int( pDat,off,size );
						off+=4;
						if ( got_size > 0 ) {
							r.raid_boss_sortie_data_array[i].force_data[j].character_user_item_ids[k] = GameConnectUtil.mekeString( pDat, off,got_size );
							off+=got_size;
						}
					}
					for( int k=0 ; k<r.raid_boss_sortie_data_array[i].force_data[j].option_part_user_item_ids.Length ; k++ ) {
						got_size = GameConnectUtil.d_byte2int( pDat,off,size );
						off+=4;
						if ( got_size > 0 ) {
							r.raid_boss_sortie_data_array[i].force_data[j].option_part_user_item_ids[k] = GameConnectUtil.mekeString( pDat, off,got_size );
							off+=got_size;
						}
					}
					got_size = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
					if ( got_size > 0 ) {
						r.raid_boss_sortie_data_array[i].force_data[j].ship_user_item_id = GameConnectUtil.mekeString( pDat, off,got_size );
						off+=got_size;
					}
					got_size = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
					if ( got_size > 0 ) {
						r.raid_boss_sortie_data_array[i].force_data[j].ship_character_user_item_id = GameConnectUtil.mekeString( pDat, off,got_size );
						off+=got_size;
					}
					got_size = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
					if ( got_size > 0 ) {
						r.raid_boss_sortie_data_array[i].force_data[j].ship_option_part_user_item_id = GameConnectUtil.mekeString( pDat, off,got_size );
						off+=got_size;
					}
					got_size = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
					if ( got_size > 0 ) {
						r.raid_boss_sortie_data_array[i].force_data[j].leader_id = GameConnectUtil.mekeString( pDat, off,got_size );
						off+=got_size;
					}
					got_size = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
					if ( got_size > 0 ) {
						r.raid_boss_sortie_data_array[i].force_data[j].leader_character_id = GameConnectUtil.mekeString( pDat, off,got_size );
						off+=got_size;
					}
					got_size = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
					if ( got_size > 0 ) {
						r.raid_boss_sortie_data_array[i].force_data[j].leader_option_part = GameConnectUtil.mekeString( pDat, off,got_size );
						off+=got_size;
					}
					// force_index is the only non-string field inside a force. It sits between
					// leader_option_part and force_id.
					r.raid_boss_sortie_data_array[i].force_data[j].force_index = GameConnectUtil.d_byte2byte( pDat,off,size );
					off++;
					got_size = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
					if ( got_size > 0 ) {
						r.raid_boss_sortie_data_array[i].force_data[j].force_id = GameConnectUtil.mekeString( pDat, off,got_size );
						off+=got_size;
					}
				}
				// option_part_appli_item_ids also keeps its constructed length and is read as
				// strings.
				for( int j=0 ; j<r.raid_boss_sortie_data_array[i].option_part_appli_item_ids.Length ; j++ ) {
					got_size = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
					if ( got_size > 0 ) {
						r.raid_boss_sortie_data_array[i].option_part_appli_item_ids[j] = GameConnectUtil.mekeString( pDat, off,got_size );
						off+=got_size;
					}
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.raid_boss_sortie_data_array[i].ship_option_part_appli_item_id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				// Six fields describe the friend's leader: int friend_id, int unit id, short unit
				// level, int character id, short character level and int sub character id,
				// followed by int op id and byte friend_flag.
				r.raid_boss_sortie_data_array[i].friend_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.raid_boss_sortie_data_array[i].friend_leader_unit_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.raid_boss_sortie_data_array[i].friend_leader_unit_level = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.raid_boss_sortie_data_array[i].friend_leader_character_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.raid_boss_sortie_data_array[i].friend_leader_character_level = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.raid_boss_sortie_data_array[i].friend_leader_sub_character_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.raid_boss_sortie_data_array[i].friend_leader_op_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.raid_boss_sortie_data_array[i].friend_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.raid_boss_sortie_data_array[i].stage_id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.raid_boss_sortie_data_array[i].name = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				// en is a short between the name and boss_level strings.
				r.raid_boss_sortie_data_array[i].en = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.raid_boss_sortie_data_array[i].boss_level = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				// related_event_id is a short. max_boss_level, after it, is the last field of the
				// entry.
				r.raid_boss_sortie_data_array[i].related_event_id = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.raid_boss_sortie_data_array[i].max_boss_level = GameConnectUtil.mekeString( pDat, off,got_size );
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
		get_random_event
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_random_event_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		get_random_event_Q q = (get_random_event_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		// The random event request is user_id and a short event_id.
		off+=GameConnectUtil.e_short2byte(pDat,off,size,q.event_id);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_random_event_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		get_random_event_R r = null;

		try{
			r = new get_random_event_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// en is a short and excavation_num an int. flag and message come between
			// excavation_num and the records it counts.
			r.en = GameConnectUtil.d_byte2short( pDat,off,size );
			off+=2;
			r.excavation_num = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			r.flag = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			got_size = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			if ( got_size > 0 ) {
				r.message = GameConnectUtil.mekeString( pDat, off,got_size );
				off+=got_size;
			}
			// The count read at offset + 3 is used only here, after flag and message. Moving the
			// checkRemain or the loop earlier would read message bytes as quest data.
			checkRemain( pDat, off, r.excavation_num );
			r.make_random_event_quest(r.excavation_num);
			for( int i=0 ; i<r.excavation_num ; i++ ) {
				// Each quest record uses the 31-byte minimum layout of
				// excavation_random_event_quest_Response.
				r.random_event_quest[i].event_id = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.random_event_quest[i].type = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.random_event_quest[i].stage_id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.random_event_quest[i].grade = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.random_event_quest[i].time = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.random_event_quest[i].clear_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.random_event_quest[i].excavation_friend_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.random_event_quest[i].play_num = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.random_event_quest[i].message = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.random_event_quest[i].gaining_excavation_num = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.random_event_quest[i].stage_clear_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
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
		get_storage_info
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_storage_info_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		get_storage_info_Q q = (get_storage_info_Q)_c;

		// The storage request is user_id alone.
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_storage_info_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		get_storage_info_R r = null;

		try{
			r = new get_storage_info_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// Four shorts follow success: unit, ship, character and option part storage. The reply
			// is 9 bytes.
			r.unit_storage = GameConnectUtil.d_byte2short( pDat,off,size );
			off+=2;
			r.ship_storage = GameConnectUtil.d_byte2short( pDat,off,size );
			off+=2;
			r.character_storage = GameConnectUtil.d_byte2short( pDat,off,size );
			off+=2;
			r.option_part_storage = GameConnectUtil.d_byte2short( pDat,off,size );
			off+=2;

			result=true;
		}finally{
			if( result==false){
				r=null;
			}
		}
		return r;
	}

	/*-----------------------------------------------------------------------------------
		get_top_info
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_get_top_info_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		get_top_info_Q q = (get_top_info_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.ticket_id);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.term_id);
		// os_type is a byte between term_id and the two version strings. play_version goes out
		// through the short writer as the last field.
		off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.os_type);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.current_app_version);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.current_master_version);
		off+=GameConnectUtil.e_short2byte(pDat,off,size,q.play_version);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_get_top_info_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		get_top_info_R r = null;

		try{
			r = new get_top_info_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			got_size = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			if ( got_size > 0 ) {
				// app_version is a string. version_flag, a byte, sits between it and
				// latest_version.
				r.app_version = GameConnectUtil.mekeString( pDat, off,got_size );
				off+=got_size;
			}
			r.version_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			got_size = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			if ( got_size > 0 ) {
				r.latest_version = GameConnectUtil.mekeString( pDat, off,got_size );
				off+=got_size;
			}
			got_size = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			if ( got_size > 0 ) {
				r.time = GameConnectUtil.mekeString( pDat, off,got_size );
				off+=got_size;
			}
			// string_num is a four-byte int that is only stored. The length of information comes
			// from its own prefix, not from string_num.
			r.string_num = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			got_size = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			if ( got_size > 0 ) {
				r.information = GameConnectUtil.mekeString( pDat, off,got_size );
				off+=got_size;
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
		load_user_data
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_load_user_data_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		load_user_data_Q q = (load_user_data_Q)_c;

		// load_user_data sends user_id and term_id.
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.term_id);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_load_user_data_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		load_user_data_R r = null;

		try{
			r = new load_user_data_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// The first five fields match get_bases_info_Response: success, three flag bytes and
			// the text string.
			r.new_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			r.present_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			r.reid_boss_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			got_size = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			if ( got_size > 0 ) {
				r.text = GameConnectUtil.mekeString( pDat, off,got_size );
				off+=got_size;
			}
			// Seven fixed fields follow text: byte friend_max, shorts gc_ticket, en_max and
			// en_num, byte base_lv, shorts quest_key and present_box_disposal_num. They take 12
			// bytes.
			r.friend_max = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			r.gc_ticket = GameConnectUtil.d_byte2short( pDat,off,size );
			off+=2;
			r.en_max = GameConnectUtil.d_byte2short( pDat,off,size );
			off+=2;
			r.en_num = GameConnectUtil.d_byte2short( pDat,off,size );
			off+=2;
			r.base_lv = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			r.quest_key = GameConnectUtil.d_byte2short( pDat,off,size );
			off+=2;
			r.present_box_disposal_num = GameConnectUtil.d_byte2short( pDat,off,size );
			off+=2;

			result=true;
		}finally{
			if( result==false){
				r=null;
			}
		}
		return r;
	}

	/*-----------------------------------------------------------------------------------
		money
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_money_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		money_Q q = (money_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.ticket_id);
		// device is a byte after ticket_id. Four strings follow, and the int money closes the
		// request.
		off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.device);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.os_version);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.transaction_id);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.receipt);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.key);
		// money is the last field, written through the int writer.
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.money);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_money_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		money_R r = null;

		try{
			r = new money_R();

			// The purchase reply is the success byte alone.
			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;

			result=true;
		}finally{
			if( result==false){
				r=null;
			}
		}
		return r;
	}

	/*-----------------------------------------------------------------------------------
		raid_boss_check
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_raid_boss_check_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		raid_boss_check_Q q = (raid_boss_check_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.ticket_id);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.stage_id);
		// result_flag is a byte after the stage_id string and ends the request.
		off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.result_flag);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_raid_boss_check_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		raid_boss_check_R r = null;

		try{
			r = new raid_boss_check_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// flag and the id string come before the records, as in ex_raid_boss_check_Response,
			// but no effect_id short is read here.
			r.flag = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			got_size = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			if ( got_size > 0 ) {
				r.id = GameConnectUtil.mekeString( pDat, off,got_size );
				off+=got_size;
			}
			// info keeps its constructed length. Each record uses continue_Response's 65-byte
			// minimum layout.
			for( int i=0 ; i<r.info.Length ; i++ ) {
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.info[i].id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.info[i].name = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.info[i].free_stage_id1 = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.info[i].free_stage_id2 = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.info[i].en = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.info[i].location = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.info[i].exp = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.info[i].capital = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.info[i].type = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.info[i].level = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.info[i].remuneration_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				checkRemain( pDat, off, r.info[i].remuneration_num );
				r.info[i].make_remuneration_array(r.info[i].remuneration_num);
				for( int j=0 ; j<r.info[i].remuneration_num ; j++ ) {
					r.info[i].remuneration_array[j] = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
				}
				r.info[i].container_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				checkRemain( pDat, off, r.info[i].container_num );
				r.info[i].make_container_num_array(r.info[i].container_num);
				for( int j=0 ; j<r.info[i].container_num ; j++ ) {
					r.info[i].container_num_array[j] = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.info[i].boss_level = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.info[i].end_time = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.info[i].raid_boss_id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.info[i].first_clear_reward_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				checkRemain( pDat, off, r.info[i].first_clear_reward_num );
				r.info[i].make_first_clear_reward_array(r.info[i].first_clear_reward_num);
				for( int j=0 ; j<r.info[i].first_clear_reward_num ; j++ ) {
					r.info[i].first_clear_reward_array[j] = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
				}
				checkRemain( pDat, off, r.info[i].first_clear_reward_num );
				r.info[i].make_first_clear_reward_item_num_array(r.info[i].first_clear_reward_num);
				for( int j=0 ; j<r.info[i].first_clear_reward_num ; j++ ) {
					r.info[i].first_clear_reward_item_num_array[j] = GameConnectUtil.d_byte2short( pDat,off,size );
					off+=2;
				}
				r.info[i].first_clear_reward_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.info[i].three_way_type = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.info[i].max_attack_power = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.info[i].normal_attack_power = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.info[i].max_dexterity = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.info[i].normal_dexterity = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.info[i].related_event_id = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.info[i].hard_mode_config_id = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.info[i].no_continue_reward_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				checkRemain( pDat, off, r.info[i].no_continue_reward_num );
				r.info[i].make_no_continue_reward_array(r.info[i].no_continue_reward_num);
				for( int j=0 ; j<r.info[i].no_continue_reward_num ; j++ ) {
					r.info[i].no_continue_reward_array[j] = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
				}
				checkRemain( pDat, off, r.info[i].no_continue_reward_num );
				r.info[i].make_no_continue_reward_item_num_array(r.info[i].no_continue_reward_num);
				for( int j=0 ; j<r.info[i].no_continue_reward_num ; j++ ) {
					r.info[i].no_continue_reward_item_num_array[j] = GameConnectUtil.d_byte2short( pDat,off,size );
					off+=2;
				}
				r.info[i].no_continue_reward_acquisition_num = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.info[i].no_continue_reward_acquisition_max = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.info[i].continue_limit_num = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
			}
			// ggene_flag is a single byte after the last info record. It cannot be located until
			// every record has been read.
			r.ggene_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;

			result=true;
		}finally{
			if( result==false){
				r=null;
			}
		}
		return r;
	}

	/*-----------------------------------------------------------------------------------
		raid_boss_end
	-----------------------------------------------------------------------------------*/
	public static GssProtocolBase gameConnect_raid_boss_end_Response( byte[] pDat, int off, int size )
	{
		// raid_boss_end has only a response reader in this part of the class. It reads header
		// counts up front and uses them much later.
		bool result = false;
		int got_size;
		raid_boss_end_R r = null;

		try{
			r = new raid_boss_end_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			r.state = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// mvp_num and participation_num are read here but first used after the discoverer
			// block. state, between success and mvp_num, is a byte.
			r.mvp_num = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			r.participation_num = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// The discoverer block is an int user id, name string, int unit id, short unit level,
			// int battle count and a damage string.
			r.discoverer_user_id = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			got_size = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			if ( got_size > 0 ) {
				r.discoverer_name = GameConnectUtil.mekeString( pDat, off,got_size );
				off+=got_size;
			}
			r.discoverer_unit_id = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			r.discoverer_unit_level = GameConnectUtil.d_byte2short( pDat,off,size );
			off+=2;
			r.discoverer_battle_num = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			got_size = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			if ( got_size > 0 ) {
				r.discoverer_damage = GameConnectUtil.mekeString( pDat, off,got_size );
				off+=got_size;
			}
			// Six mvp columns are sized by mvp_num and sent one after another. Each mvp adds 22
			// fixed bytes: int user id, name prefix, int unit id, short level, int battle count
			// and damage prefix.
			checkRemain( pDat, off, r.mvp_num );
			r.make_mvp_user_id(r.mvp_num);
			for( int i=0 ; i<r.mvp_num ; i++ ) {
				r.mvp_user_id[i] = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
			}
			checkRemain( pDat, off, r.mvp_num );
			r.make_mvp_name(r.mvp_num);
			for( int i=0 ; i<r.mvp_num ; i++ ) {
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.mvp_name[i] = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
			}
			checkRemain( pDat, off, r.mvp_num );
			r.make_mvp_unit_id(r.mvp_num);
			for( int i=0 ; i<r.mvp_num ; i++ ) {
				r.mvp_unit_id[i] = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
			}
			checkRemain( pDat, off, r.mvp_num );
			r.make_mvp_unit_level(r.mvp_num);
			for( int i=0 ; i<r.mvp_num ; i++ ) {
				r.mvp_unit_level[i] = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
			}
			checkRemain( pDat, off, r.mvp_num );
			r.make_mvp_battle_num(r.mvp_num);
			for( int i=0 ; i<r.mvp_num ; i++ ) {
				r.mvp_battle_num[i] = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
			}
			checkRemain( pDat, off, r.mvp_num );
			r.make_mvp_damage(r.mvp_num);
			for( int i=0 ; i<r.mvp_num ; i++ ) {
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					// damage values arrive as strings in every column.
					r.mvp_damage[i] = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
			}
			// Six participation columns follow in the same order and widths as the mvp columns,
			// sized by participation_num.
			checkRemain( pDat, off, r.participation_num );
			r.make_participation_user_id(r.participation_num);
			for( int i=0 ; i<r.participation_num ; i++ ) {
				r.participation_user_id[i] = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
			}
			checkRemain( pDat, off, r.participation_num );
			r.make_participation_name(r.participation_num);
			for( int i=0 ; i<r.participation_num ; i++ ) {
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.participation_name[i] = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
			}
			checkRemain( pDat, off, r.participation_num );
			r.make_participation_unit_id(r.participation_num);
			for( int i=0 ; i<r.participation_num ; i++ ) {
				r.participation_unit_id[i] = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
			}
			checkRemain( pDat, off, r.participation_num );
			r.make_participation_unit_level(r.participation_num);
			for( int i=0 ; i<r.participation_num ; i++ ) {
				r.participation_unit_level[i] = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
			}
			checkRemain( pDat, off, r.participation_num );
			r.make_participation_battle_num(r.participation_num);
			for( int i=0 ; i<r.participation_num ; i++ ) {
				r.participation_battle_num[i] = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
			}
			checkRemain( pDat, off, r.participation_num );
			r.make_participation_damage(r.participation_num);
			for( int i=0 ; i<r.participation_num ; i++ ) {
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.participation_damage[i] = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
			}
			// One reward each, in the slot that the constructor makes.
			for( int i=0 ; i<1 ; i++ ) {
				// Each cord uses the 28-byte minimum present layout, including card_id as text
				// parsed by long.TryParse.
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.discoverer_cord[i].id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.discoverer_cord[i].type = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					long.TryParse( GameConnectUtil.mekeString( pDat, off,got_size ), out r.discoverer_cord[i].card_id );
					off+=got_size;
				}
				r.discoverer_cord[i].lv = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.discoverer_cord[i].exp = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.discoverer_cord[i].value = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.discoverer_cord[i].time = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.discoverer_cord[i].text = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.discoverer_cord[i].level_cap = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
			}
			// participation_cord and mvp_cord follow in that order, one record each.
			for( int i=0 ; i<1 ; i++ ) {
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.participation_cord[i].id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.participation_cord[i].type = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					long.TryParse( GameConnectUtil.mekeString( pDat, off,got_size ), out r.participation_cord[i].card_id );
					off+=got_size;
				}
				r.participation_cord[i].lv = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.participation_cord[i].exp = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.participation_cord[i].value = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.participation_cord[i].time = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.participation_cord[i].text = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.participation_cord[i].level_cap = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
			}
			for( int i=0 ; i<1 ; i++ ) {
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.mvp_cord[i].id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.mvp_cord[i].type = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					long.TryParse( GameConnectUtil.mekeString( pDat, off,got_size ), out r.mvp_cord[i].card_id );
					off+=got_size;
				}
				r.mvp_cord[i].lv = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.mvp_cord[i].exp = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.mvp_cord[i].value = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.mvp_cord[i].time = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.mvp_cord[i].text = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.mvp_cord[i].level_cap = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
			}
			// update_unit_num is a byte. Each unit entry is a user_item_id string, int unit_id,
			// short level, byte lasting, int exp, four flag bytes and a short status: 21 bytes
			// when the id is empty.
			r.update_unit_num = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			checkRemain( pDat, off, r.update_unit_num );
			r.make_update_unit_array(r.update_unit_num);
			for( int i=0 ; i<r.update_unit_num ; i++ ) {
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.update_unit_array[i].user_item_id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.update_unit_array[i].unit_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				// The fields match, in the same order, what raid_boss_sortie_end_Request writes
				// for each update_unit entry.
				r.update_unit_array[i].unit_level = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.update_unit_array[i].unit_lasting = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.update_unit_array[i].unit_exp = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.update_unit_array[i].level_cap = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.update_unit_array[i].new_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.update_unit_array[i].develop_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.update_unit_array[i].lock_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.update_unit_array[i].status = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
			}
			// Ship entries have the same 21-byte shape as unit entries, with battle_ship_ field
			// names.
			r.update_ship_num = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			checkRemain( pDat, off, r.update_ship_num );
			r.make_update_ship_array(r.update_ship_num);
			for( int i=0 ; i<r.update_ship_num ; i++ ) {
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.update_ship_array[i].user_item_id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.update_ship_array[i].battle_ship_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.update_ship_array[i].battle_ship_level = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.update_ship_array[i].battle_ship_lasting = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.update_ship_array[i].battle_ship_exp = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.update_ship_array[i].level_cap = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.update_ship_array[i].new_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.update_ship_array[i].develop_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.update_ship_array[i].lock_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.update_ship_array[i].status = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
			}
			// Character entries have no develop_flag, so one is 20 bytes when its id is empty.
			r.update_character_num = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			checkRemain( pDat, off, r.update_character_num );
			r.make_update_character_array(r.update_character_num);
			for( int i=0 ; i<r.update_character_num ; i++ ) {
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.update_character_array[i].user_item_id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.update_character_array[i].character_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.update_character_array[i].character_level = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.update_character_array[i].character_lasting = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.update_character_array[i].character_exp = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.update_character_array[i].level_cap = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.update_character_array[i].new_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.update_character_array[i].lock_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.update_character_array[i].status = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
			}
			// lost_item_num is a byte bounding a list of id strings.
			r.lost_item_num = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			checkRemain( pDat, off, r.lost_item_num );
			r.make_lost_item_id(r.lost_item_num);
			for( int i=0 ; i<r.lost_item_num ; i++ ) {
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.lost_item_id[i] = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
			}
			// exp (int), capital (int), event_id (short), get_point (int) and total_point (string)
			// follow. raid_boss_sortie_end_Response ends with the same five fields.
			r.exp = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			r.capital = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			r.event_id = GameConnectUtil.d_byte2short( pDat,off,size );
			off+=2;
			r.get_point = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			got_size = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			if ( got_size > 0 ) {
				r.total_point = GameConnectUtil.mekeString( pDat, off,got_size );
				off+=got_size;
			}
			// Two item id and count pairs follow, each an int and a byte: get_gj and request.
			r.get_gj_item_id = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			r.get_gj_item_num = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			r.request_item_id = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			r.request_item_num = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			got_size = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			if ( got_size > 0 ) {
				// friend_application_token is a string. friend_application_Request sends a field
				// with the same name.
				r.friend_application_token = GameConnectUtil.mekeString( pDat, off,got_size );
				off+=got_size;
			}
			// The last list is a byte count of 28-byte minimum cord records, read like the present
			// list.
			r.first_clear_reward_num = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			checkRemain( pDat, off, r.first_clear_reward_num );
			r.make_first_clear_reward_array(r.first_clear_reward_num);
			for( int i=0 ; i<r.first_clear_reward_num ; i++ ) {
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.first_clear_reward_array[i].id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.first_clear_reward_array[i].type = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					long.TryParse( GameConnectUtil.mekeString( pDat, off,got_size ), out r.first_clear_reward_array[i].card_id );
					off+=got_size;
				}
				r.first_clear_reward_array[i].lv = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.first_clear_reward_array[i].exp = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.first_clear_reward_array[i].value = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.first_clear_reward_array[i].time = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.first_clear_reward_array[i].text = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.first_clear_reward_array[i].level_cap = GameConnectUtil.d_byte2byte( pDat,off,size );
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
		raid_boss_sortie_end
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_raid_boss_sortie_end_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		raid_boss_sortie_end_Q q = (raid_boss_sortie_end_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.ticket_id);
		// force_index is a byte after ticket_id. lost_item_num, also a byte, comes next and bounds
		// the list of id strings.
		off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.force_index);
		off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.lost_item_num);
		// lost_item_id must hold at least lost_item_num strings or indexing throws.
		for( int i=0 ; i<q.lost_item_num ; i++ ) {
			off+=GameConnectUtil.e_string2byte(pDat,off,size,q.lost_item_id[i]);
		}
		// Each counted list is written as its count byte followed by its entries. The entry field
		// order matches what raid_boss_end_Response reads for its update lists.
		off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.update_unit_num);
		for( int i=0 ; i<q.update_unit_num ; i++ ) {
			off+=GameConnectUtil.e_string2byte(pDat,off,size,q.update_unit_array[i].user_item_id);
			off+=GameConnectUtil.e_int2byte(pDat,off,size,q.update_unit_array[i].unit_id);
			off+=GameConnectUtil.e_short2byte(pDat,off,size,q.update_unit_array[i].unit_level);
			off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.update_unit_array[i].unit_lasting);
			off+=GameConnectUtil.e_int2byte(pDat,off,size,q.update_unit_array[i].unit_exp);
			off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.update_unit_array[i].level_cap);
			off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.update_unit_array[i].new_flag);
			off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.update_unit_array[i].develop_flag);
			off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.update_unit_array[i].lock_flag);
			off+=GameConnectUtil.e_short2byte(pDat,off,size,q.update_unit_array[i].status);
		}
		// Ship entries are written in the same shape as unit entries, with battle_ship_ fields.
		off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.update_ship_num);
		for( int i=0 ; i<q.update_ship_num ; i++ ) {
			off+=GameConnectUtil.e_string2byte(pDat,off,size,q.update_ship_array[i].user_item_id);
			off+=GameConnectUtil.e_int2byte(pDat,off,size,q.update_ship_array[i].battle_ship_id);
			off+=GameConnectUtil.e_short2byte(pDat,off,size,q.update_ship_array[i].battle_ship_level);
			off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.update_ship_array[i].battle_ship_lasting);
			off+=GameConnectUtil.e_int2byte(pDat,off,size,q.update_ship_array[i].battle_ship_exp);
			off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.update_ship_array[i].level_cap);
			off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.update_ship_array[i].new_flag);
			off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.update_ship_array[i].develop_flag);
			off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.update_ship_array[i].lock_flag);
			off+=GameConnectUtil.e_short2byte(pDat,off,size,q.update_ship_array[i].status);
		}
		// Character entries leave out develop_flag, in line with the character reader in
		// raid_boss_end_Response.
		off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.update_character_num);
		for( int i=0 ; i<q.update_character_num ; i++ ) {
			off+=GameConnectUtil.e_string2byte(pDat,off,size,q.update_character_array[i].user_item_id);
			off+=GameConnectUtil.e_int2byte(pDat,off,size,q.update_character_array[i].character_id);
			off+=GameConnectUtil.e_short2byte(pDat,off,size,q.update_character_array[i].character_level);
			off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.update_character_array[i].character_lasting);
			off+=GameConnectUtil.e_int2byte(pDat,off,size,q.update_character_array[i].character_exp);
			off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.update_character_array[i].level_cap);
			off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.update_character_array[i].new_flag);
			off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.update_character_array[i].lock_flag);
			off+=GameConnectUtil.e_short2byte(pDat,off,size,q.update_character_array[i].status);
		}
		for( int i=0 ; i<q.update_character_num ; i++ ) {
			// Each force's three id arrays are written at their own Length with no count in front.
			// The receiver has to know those lengths beforehand.
			for( int j=0 ; j<q.force[i].unit_user_item_ids.Length ; j++ ) {
				off+=GameConnectUtil.e_string2byte(pDat,off,size,q.force[i].unit_user_item_ids[j]);
			}
			for( int j=0 ; j<q.force[i].character_user_item_ids.Length ; j++ ) {
				off+=GameConnectUtil.e_string2byte(pDat,off,size,q.force[i].character_user_item_ids[j]);
			}
			for( int j=0 ; j<q.force[i].option_part_user_item_ids.Length ; j++ ) {
				off+=GameConnectUtil.e_string2byte(pDat,off,size,q.force[i].option_part_user_item_ids[j]);
			}
			// Six single strings and the force_index byte follow, then force_id, in the order
			// get_raid_boss_sortie_data_Response reads a force.
			off+=GameConnectUtil.e_string2byte(pDat,off,size,q.force[i].ship_user_item_id);
			off+=GameConnectUtil.e_string2byte(pDat,off,size,q.force[i].ship_character_user_item_id);
			off+=GameConnectUtil.e_string2byte(pDat,off,size,q.force[i].ship_option_part_user_item_id);
			off+=GameConnectUtil.e_string2byte(pDat,off,size,q.force[i].leader_id);
			off+=GameConnectUtil.e_string2byte(pDat,off,size,q.force[i].leader_character_id);
			off+=GameConnectUtil.e_string2byte(pDat,off,size,q.force[i].leader_option_part);
			off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.force[i].force_index);
			off+=GameConnectUtil.e_string2byte(pDat,off,size,q.force[i].force_id);
		}

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_raid_boss_sortie_end_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		raid_boss_sortie_end_R r = null;

		try{
			r = new raid_boss_sortie_end_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// total_cord_num is a short count of 28-byte minimum cord records.
			r.total_cord_num = GameConnectUtil.d_byte2short( pDat,off,size );
			off+=2;
			checkRemain( pDat, off, r.total_cord_num );
			r.make_total_cord_array(r.total_cord_num);
			for( int i=0 ; i<r.total_cord_num ; i++ ) {
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.total_cord_array[i].id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.total_cord_array[i].type = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					// card_id is parsed from text. On a parse failure it becomes 0 and the offset
					// still moves past the string.
					long.TryParse( GameConnectUtil.mekeString( pDat, off,got_size ), out r.total_cord_array[i].card_id );
					off+=got_size;
				}
				r.total_cord_array[i].lv = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.total_cord_array[i].exp = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.total_cord_array[i].value = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.total_cord_array[i].time = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.total_cord_array[i].text = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.total_cord_array[i].level_cap = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
			}
			// The five trailing fields match the tail of raid_boss_end_Response.
			r.exp = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			r.capital = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			r.event_id = GameConnectUtil.d_byte2short( pDat,off,size );
			off+=2;
			r.get_point = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			got_size = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			if ( got_size > 0 ) {
				r.total_point = GameConnectUtil.mekeString( pDat, off,got_size );
				off+=got_size;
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
		raid_boss_sortie_start
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_raid_boss_sortie_start_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		raid_boss_sortie_start_Q q = (raid_boss_sortie_start_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.ticket_id);
		// force_index is a byte. Three strings follow: raid_boss_id, sortie_raid_boss_id and
		// stage_id.
		off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.force_index);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.raid_boss_id);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.sortie_raid_boss_id);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.stage_id);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_raid_boss_sortie_start_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		raid_boss_sortie_start_R r = null;

		try{
			r = new raid_boss_sortie_start_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// The array keeps its constructed length; no count is read. Each entry matches the
			// layout get_raid_boss_sortie_data_Response reads.
			for( int i=0 ; i<r.raid_boss_sortie_data_array.Length ; i++ ) {
				r.raid_boss_sortie_data_array[i].flag = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.raid_boss_sortie_data_array[i].en_items_num = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.raid_boss_sortie_data_array[i].end_time = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.raid_boss_sortie_data_array[i].skip_battle_num = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.raid_boss_sortie_data_array[i].exp = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.raid_boss_sortie_data_array[i].raid_boss_id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.raid_boss_sortie_data_array[i].target_raid_boss_id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.raid_boss_sortie_data_array[i].force_index = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				// force_data and its inner id arrays are fixed by the constructor, as in the
				// sortie data reader.
				for( int j=0 ; j<r.raid_boss_sortie_data_array[i].force_data.Length ; j++ ) {
					for( int k=0 ; k<r.raid_boss_sortie_data_array[i].force_data[j].unit_user_item_ids.Length ; k++ ) {
						got_size = GameConnectUtil.d_byte2int( pDat,off,size );
						off+=4;
						if ( got_size > 0 ) {
							r.raid_boss_sortie_data_array[i].force_data[j].unit_user_item_ids[k] = GameConnectUtil.mekeString( pDat, off,got_size );
							off+=got_size;
						}
					}
					for( int k=0 ; k<r.raid_boss_sortie_data_array[i].force_data[j].character_user_item_ids.Length ; k++ ) {
						got_size = GameConnectUtil.d_byte2int( pDat,off,size );
						off+=4;
						if ( got_size > 0 ) {
							r.raid_boss_sortie_data_array[i].force_data[j].character_user_item_ids[k] = GameConnectUtil.mekeString( pDat, off,got_size );
							off+=got_size;
						}
					}
					for( int k=0 ; k<r.raid_boss_sortie_data_array[i].force_data[j].option_part_user_item_ids.Length ; k++ ) {
						got_size = GameConnectUtil.d_byte2int( pDat,off,size );
						off+=4;
						if ( got_size > 0 ) {
							r.raid_boss_sortie_data_array[i].force_data[j].option_part_user_item_ids[k] = GameConnectUtil.mekeString( pDat, off,got_size );
							off+=got_size;
						}
					}
					got_size = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
					if ( got_size > 0 ) {
						r.raid_boss_sortie_data_array[i].force_data[j].ship_user_item_id = GameConnectUtil.mekeString( pDat, off,got_size );
						off+=got_size;
					}
					got_size = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
					if ( got_size > 0 ) {
						r.raid_boss_sortie_data_array[i].force_data[j].ship_character_user_item_id = GameConnectUtil.mekeString( pDat, off,got_size );
						off+=got_size;
					}
					got_size = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
					if ( got_size > 0 ) {
						r.raid_boss_sortie_data_array[i].force_data[j].ship_option_part_user_item_id = GameConnectUtil.mekeString( pDat, off,got_size );
						off+=got_size;
					}
					got_size = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
					if ( got_size > 0 ) {
						r.raid_boss_sortie_data_array[i].force_data[j].leader_id = GameConnectUtil.mekeString( pDat, off,got_size );
						off+=got_size;
					}
					got_size = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
					if ( got_size > 0 ) {
						r.raid_boss_sortie_data_array[i].force_data[j].leader_character_id = GameConnectUtil.mekeString( pDat, off,got_size );
						off+=got_size;
					}
					got_size = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
					if ( got_size > 0 ) {
						r.raid_boss_sortie_data_array[i].force_data[j].leader_option_part = GameConnectUtil.mekeString( pDat, off,got_size );
						off+=got_size;
					}
					r.raid_boss_sortie_data_array[i].force_data[j].force_index = GameConnectUtil.d_byte2byte( pDat,off,size );
					off++;
					got_size = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
					if ( got_size > 0 ) {
						r.raid_boss_sortie_data_array[i].force_data[j].force_id = GameConnectUtil.mekeString( pDat, off,got_size );
						off+=got_size;
					}
				}
				for( int j=0 ; j<r.raid_boss_sortie_data_array[i].option_part_appli_item_ids.Length ; j++ ) {
					got_size = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
					if ( got_size > 0 ) {
						r.raid_boss_sortie_data_array[i].option_part_appli_item_ids[j] = GameConnectUtil.mekeString( pDat, off,got_size );
						off+=got_size;
					}
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.raid_boss_sortie_data_array[i].ship_option_part_appli_item_id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				// The friend leader block and the closing fields follow the same order as in
				// get_raid_boss_sortie_data_Response.
				r.raid_boss_sortie_data_array[i].friend_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.raid_boss_sortie_data_array[i].friend_leader_unit_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.raid_boss_sortie_data_array[i].friend_leader_unit_level = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.raid_boss_sortie_data_array[i].friend_leader_character_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.raid_boss_sortie_data_array[i].friend_leader_character_level = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.raid_boss_sortie_data_array[i].friend_leader_sub_character_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.raid_boss_sortie_data_array[i].friend_leader_op_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.raid_boss_sortie_data_array[i].friend_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.raid_boss_sortie_data_array[i].stage_id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.raid_boss_sortie_data_array[i].name = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.raid_boss_sortie_data_array[i].en = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.raid_boss_sortie_data_array[i].boss_level = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.raid_boss_sortie_data_array[i].related_event_id = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.raid_boss_sortie_data_array[i].max_boss_level = GameConnectUtil.mekeString( pDat, off,got_size );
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
		raid_boss_state_check
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_raid_boss_state_check_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		raid_boss_state_check_Q q = (raid_boss_state_check_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.ticket_id);
		// raid_boss_id is a string after ticket_id.
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.raid_boss_id);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_raid_boss_state_check_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		raid_boss_state_check_R r = null;

		try{
			r = new raid_boss_state_check_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// flag is one byte after success. The reply is 2 bytes.
			r.flag = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;

			result=true;
		}finally{
			if( result==false){
				r=null;
			}
		}
		return r;
	}

	/*-----------------------------------------------------------------------------------
		save_androidid_idfv
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_save_androidid_idfv_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		save_androidid_idfv_Q q = (save_androidid_idfv_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.ticket_id);
		// os_type is a byte. The string id after it closes the request.
		off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.os_type);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.id);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_save_androidid_idfv_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		save_androidid_idfv_R r = null;

		try{
			r = new save_androidid_idfv_R();

			// The reply is the success byte alone.
			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;

			result=true;
		}finally{
			if( result==false){
				r=null;
			}
		}
		return r;
	}

	/*-----------------------------------------------------------------------------------
		search_friend_id
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_search_friend_id_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		search_friend_id_Q q = (search_friend_id_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		// num goes through the short writer. friend_id_array needs at least num ints.
		off+=GameConnectUtil.e_short2byte(pDat,off,size,q.num);
		for( int i=0 ; i<q.num ; i++ ) {
			off+=GameConnectUtil.e_int2byte(pDat,off,size,q.friend_id_array[i]);
		}

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_search_friend_id_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		search_friend_id_R r = null;

		try{
			r = new search_friend_id_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// A short count is followed by friend records in the 31-byte minimum layout of
			// get_blacklist_Response.
			r.num = GameConnectUtil.d_byte2short( pDat,off,size );
			off+=2;
			checkRemain( pDat, off, r.num );
			r.make_friend_array(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				r.friend_array[i].user_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.friend_array[i].name = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.friend_array[i].level = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.friend_array[i].class_level = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.friend_array[i].friend_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.friend_array[i].friend_max = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.friend_array[i].leader_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.friend_array[i].login_time = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.friend_array[i].has_board_update = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.friend_array[i].board_url = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.friend_array[i].gj_info = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.friend_array[i].wakaba_mark = GameConnectUtil.d_byte2byte( pDat,off,size );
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
		search_friend_level
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_search_friend_level_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		search_friend_level_Q q = (search_friend_level_Q)_c;

		// search_friend_level sends only user_id. Its reply has the same layout as the other
		// friend searches.
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_search_friend_level_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		search_friend_level_R r = null;

		try{
			r = new search_friend_level_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// Same short count and friend records as search_friend_id_Response.
			r.num = GameConnectUtil.d_byte2short( pDat,off,size );
			off+=2;
			checkRemain( pDat, off, r.num );
			r.make_friend_array(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				r.friend_array[i].user_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.friend_array[i].name = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.friend_array[i].level = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.friend_array[i].class_level = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.friend_array[i].friend_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.friend_array[i].friend_max = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.friend_array[i].leader_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.friend_array[i].login_time = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.friend_array[i].has_board_update = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.friend_array[i].board_url = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.friend_array[i].gj_info = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.friend_array[i].wakaba_mark = GameConnectUtil.d_byte2byte( pDat,off,size );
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
		search_friend_name
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_search_friend_name_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		search_friend_name_Q q = (search_friend_name_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		// The name to search for goes out through the string writer after user_id.
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.name);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_search_friend_name_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		search_friend_name_R r = null;

		try{
			r = new search_friend_name_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// Same short count and friend records as the other search readers.
			r.num = GameConnectUtil.d_byte2short( pDat,off,size );
			off+=2;
			checkRemain( pDat, off, r.num );
			r.make_friend_array(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				r.friend_array[i].user_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.friend_array[i].name = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.friend_array[i].level = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.friend_array[i].class_level = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.friend_array[i].friend_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.friend_array[i].friend_max = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.friend_array[i].leader_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.friend_array[i].login_time = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.friend_array[i].has_board_update = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.friend_array[i].board_url = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.friend_array[i].gj_info = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.friend_array[i].wakaba_mark = GameConnectUtil.d_byte2byte( pDat,off,size );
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
		serial_code
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_serial_code_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		serial_code_Q q = (serial_code_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.ticket_id);
		// serial_code sends user_id, ticket_id and the code string.
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.code);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_serial_code_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		serial_code_R r = null;

		try{
			r = new serial_code_R();

			// No success byte. The first byte counts get_items records in the 28-byte minimum
			// present layout.
			r.num = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			checkRemain( pDat, off, r.num );
			r.make_get_items(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.get_items[i].id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.get_items[i].type = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					// card_id is parsed from text. On a parse failure it becomes 0.
					long.TryParse( GameConnectUtil.mekeString( pDat, off,got_size ), out r.get_items[i].card_id );
					off+=got_size;
				}
				r.get_items[i].lv = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.get_items[i].exp = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.get_items[i].value = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.get_items[i].time = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.get_items[i].text = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.get_items[i].level_cap = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
			}
			// text is read after the whole item list, so where it starts depends on every item's
			// strings.
			got_size = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			if ( got_size > 0 ) {
				r.text = GameConnectUtil.mekeString( pDat, off,got_size );
				off+=got_size;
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
		submenu_start
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_submenu_start_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		submenu_start_Q q = (submenu_start_Q)_c;

		// The submenu request is user_id alone.
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_submenu_start_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		submenu_start_R r = null;

		try{
			r = new submenu_start_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// present_flag, picture_book_flag and trade_flag are single bytes. The reply is 4
			// bytes.
			r.present_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			r.picture_book_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			r.trade_flag = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;

			result=true;
		}finally{
			if( result==false){
				r=null;
			}
		}
		return r;
	}

	/*-----------------------------------------------------------------------------------
		ticket
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_ticket_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		ticket_Q q = (ticket_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		// The ticket request sends user_id and term_id.
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.term_id);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_ticket_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		ticket_R r = null;

		try{
			r = new ticket_R();

			// The reply is only the ticket_id string, with no success byte. Many requests in this
			// file send a string field named ticket_id.
			got_size = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			if ( got_size > 0 ) {
				r.ticket_id = GameConnectUtil.mekeString( pDat, off,got_size );
				off+=got_size;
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
		update_present
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_update_present_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		update_present_Q q = (update_present_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		off+=GameConnectUtil.e_string2byte(pDat,off,size,q.ticket_id);
		// num goes through the short writer. catch_array must hold at least num strings.
		off+=GameConnectUtil.e_short2byte(pDat,off,size,q.num);
		for( int i=0 ; i<q.num ; i++ ) {
			off+=GameConnectUtil.e_string2byte(pDat,off,size,q.catch_array[i]);
		}

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_update_present_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		update_present_R r = null;

		try{
			r = new update_present_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// limit_num is a short after success. The reply is 3 bytes.
			r.limit_num = GameConnectUtil.d_byte2short( pDat,off,size );
			off+=2;

			result=true;
		}finally{
			if( result==false){
				r=null;
			}
		}
		return r;
	}

	/*-----------------------------------------------------------------------------------
		v3_get_all_master_character_ace
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_v3_get_all_master_character_ace_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		v3_get_all_master_character_ace_Q q = (v3_get_all_master_character_ace_Q)_c;

		// The v3 character request is a single int, as in get_all_master_character.
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.num);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_v3_get_all_master_character_ace_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		v3_get_all_master_character_ace_R r = null;

		try{
			r = new v3_get_all_master_character_ace_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// The count is an int, but each record differs from get_all_master_character_Response.
			r.num = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			checkRemain( pDat, off, r.num );
			r.make_character_master(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				// appli_item_id is a length-prefixed string here.
				// get_all_master_character_Response reads it as a four-byte int.
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.character_master[i].appli_item_id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.character_master[i].series = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.character_master[i].name = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				// wake_rank is a byte that the older character record does not have. It sits
				// between name and the power shorts.
				r.character_master[i].wake_rank = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.character_master[i].short_power = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.character_master[i].middle_power = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.character_master[i].long_power = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.character_master[i].defense = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.character_master[i].response = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.character_master[i].wake = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.character_master[i].cost = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				// A single growth byte stands where the older record has growth_type, growth_rate
				// and wake_growth. There is no sub_cost after subskill.
				r.character_master[i].growth = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.character_master[i].skill = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.character_master[i].subskill = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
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
		v3_get_all_master_core_ace
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_v3_get_all_master_core_ace_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		v3_get_all_master_core_ace_Q q = (v3_get_all_master_core_ace_Q)_c;

		// The v3 core request is a single int num.
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.num);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_v3_get_all_master_core_ace_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		v3_get_all_master_core_ace_R r = null;

		try{
			r = new v3_get_all_master_core_ace_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			r.num = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			checkRemain( pDat, off, r.num );
			// Each core record is a core_id string and two bytes, core_type and core_wake_rank: 6
			// bytes when the id is empty.
			r.make_core_master(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.core_master[i].core_id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.core_master[i].core_type = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.core_master[i].core_wake_rank = GameConnectUtil.d_byte2byte( pDat,off,size );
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
		v3_get_all_master_scenario_info
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_v3_get_all_master_scenario_info_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		v3_get_all_master_scenario_info_Q q = (v3_get_all_master_scenario_info_Q)_c;

		// The v3 scenario request is user_id alone.
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_v3_get_all_master_scenario_info_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		v3_get_all_master_scenario_info_R r = null;

		try{
			r = new v3_get_all_master_scenario_info_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			r.num = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			checkRemain( pDat, off, r.num );
			r.make_scenario_info_master(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.scenario_info_master[i].id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.scenario_info_master[i].name = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				// map_id is a short and series a byte, both between name and the coordinate array.
				r.scenario_info_master[i].map_id = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.scenario_info_master[i].series = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				// coordinate keeps its constructed length and is filled with two-byte shorts. No
				// count is read.
				for( int j=0 ; j<r.scenario_info_master[i].coordinate.Length ; j++ ) {
					r.scenario_info_master[i].coordinate[j] = GameConnectUtil.d_byte2short( pDat,off,size );
					off+=2;
				}
				r.scenario_info_master[i].button_type = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.scenario_info_master[i].free_scenario_id1 = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.scenario_info_master[i].free_scenario_id2 = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.scenario_info_master[i].en = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.scenario_info_master[i].location = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.scenario_info_master[i].type = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.scenario_info_master[i].level = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				// command_clear_reward_num is a byte that sizes two arrays: reward ids as strings,
				// then item numbers as shorts.
				r.scenario_info_master[i].command_clear_reward_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				checkRemain( pDat, off, r.scenario_info_master[i].command_clear_reward_num );
				r.scenario_info_master[i].make_command_clear_reward_array(r.scenario_info_master[i].command_clear_reward_num);
				for( int j=0 ; j<r.scenario_info_master[i].command_clear_reward_num ; j++ ) {
					got_size = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
					if ( got_size > 0 ) {
						r.scenario_info_master[i].command_clear_reward_array[j] = GameConnectUtil.mekeString( pDat, off,got_size );
						off+=got_size;
					}
				}
				checkRemain( pDat, off, r.scenario_info_master[i].command_clear_reward_num );
				r.scenario_info_master[i].make_command_clear_reward_item_num_array(r.scenario_info_master[i].command_clear_reward_num);
				for( int j=0 ; j<r.scenario_info_master[i].command_clear_reward_num ; j++ ) {
					r.scenario_info_master[i].command_clear_reward_item_num_array[j] = GameConnectUtil.d_byte2short( pDat,off,size );
					off+=2;
				}
				// command_clear_terms_array is read as one four-byte int, not as a counted list.
				r.scenario_info_master[i].command_clear_terms_array = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				// First-clear reward ids are strings here. The stage records read them as ints.
				r.scenario_info_master[i].first_clear_reward_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				checkRemain( pDat, off, r.scenario_info_master[i].first_clear_reward_num );
				r.scenario_info_master[i].make_first_clear_reward_array(r.scenario_info_master[i].first_clear_reward_num);
				for( int j=0 ; j<r.scenario_info_master[i].first_clear_reward_num ; j++ ) {
					got_size = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
					if ( got_size > 0 ) {
						r.scenario_info_master[i].first_clear_reward_array[j] = GameConnectUtil.mekeString( pDat, off,got_size );
						off+=got_size;
					}
				}
				checkRemain( pDat, off, r.scenario_info_master[i].first_clear_reward_num );
				r.scenario_info_master[i].make_first_clear_reward_item_num_array(r.scenario_info_master[i].first_clear_reward_num);
				for( int j=0 ; j<r.scenario_info_master[i].first_clear_reward_num ; j++ ) {
					r.scenario_info_master[i].first_clear_reward_item_num_array[j] = GameConnectUtil.d_byte2short( pDat,off,size );
					off+=2;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.scenario_info_master[i].end_time = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				// exp, exp_multi, capital and capital_multi are four consecutive ints, 16 bytes in
				// all.
				r.scenario_info_master[i].exp = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.scenario_info_master[i].exp_multi = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.scenario_info_master[i].capital = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.scenario_info_master[i].capital_multi = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				// three_way_type and the four shorts close the record. There is no
				// related_event_id or hard mode field as in the stage records.
				r.scenario_info_master[i].three_way_type = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.scenario_info_master[i].max_attack_power = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.scenario_info_master[i].normal_attack_power = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.scenario_info_master[i].max_dexterity = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.scenario_info_master[i].normal_dexterity = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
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
		v3_get_all_master_unit_ace
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_v3_get_all_master_unit_ace_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		v3_get_all_master_unit_ace_Q q = (v3_get_all_master_unit_ace_Q)_c;

		// The v3 unit request is a single dummy byte.
		off+=GameConnectUtil.e_byte2byte(pDat,off,size,q.dummy);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_v3_get_all_master_unit_ace_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		v3_get_all_master_unit_ace_R r = null;

		try{
			r = new v3_get_all_master_unit_ace_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			r.num = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			checkRemain( pDat, off, r.num );
			r.make_unit_master(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				// appli_item_id and group_appli_item_id are strings in this record.
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.unit_master[i].appli_item_id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.unit_master[i].series = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.unit_master[i].name = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.unit_master[i].group_appli_item_id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.unit_master[i].wake_rank = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.unit_master[i].hp = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				// Three power shorts, then defense, hit_score and response, also shorts. That is
				// 12 bytes.
				r.unit_master[i].short_power = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.unit_master[i].middle_power = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.unit_master[i].long_power = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.unit_master[i].defense = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.unit_master[i].hit_score = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.unit_master[i].response = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				// speed, cost, rightness, size and growth are five bytes. cost is one byte here,
				// while get_all_master_unit_Response reads it as a short.
				r.unit_master[i].speed = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.unit_master[i].cost = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.unit_master[i].rightness = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.unit_master[i].size = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.unit_master[i].growth = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				// reference_id and suicide_id are ints and crash_effect a short, ending the record
				// as in the older unit layout.
				r.unit_master[i].reference_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.unit_master[i].suicide_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.unit_master[i].crash_effect = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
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
		v3_get_arouse_data_ace
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_v3_get_arouse_data_ace_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		v3_get_arouse_data_ace_Q q = (v3_get_arouse_data_ace_Q)_c;

		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);
		// num goes through the int writer. appli_item_id must hold at least num strings.
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.num);
		for( int i=0 ; i<q.num ; i++ ) {
			off+=GameConnectUtil.e_string2byte(pDat,off,size,q.appli_item_id[i]);
		}

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_v3_get_arouse_data_ace_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		v3_get_arouse_data_ace_R r = null;

		try{
			r = new v3_get_arouse_data_ace_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// An int count of arouse records follows success.
			r.num = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			checkRemain( pDat, off, r.num );
			r.make_arouse_data(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				// Each record opens with an int cookbook id, byte ace_type and two item id
				// strings.
				r.arouse_data[i].ace_awaking_cookbook_id = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.arouse_data[i].ace_type = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.arouse_data[i].before_appli_item_id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.arouse_data[i].after_appli_item_id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				// material_array_num is a short that sizes three arrays in turn: id strings, type
				// bytes and count shorts.
				r.arouse_data[i].material_array_num = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				checkRemain( pDat, off, r.arouse_data[i].material_array_num );
				r.arouse_data[i].make_material_appli_item_id_array(r.arouse_data[i].material_array_num);
				for( int j=0 ; j<r.arouse_data[i].material_array_num ; j++ ) {
					got_size = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
					if ( got_size > 0 ) {
						r.arouse_data[i].material_appli_item_id_array[j] = GameConnectUtil.mekeString( pDat, off,got_size );
						off+=got_size;
					}
				}
				checkRemain( pDat, off, r.arouse_data[i].material_array_num );
				r.arouse_data[i].make_use_material_type_array(r.arouse_data[i].material_array_num);
				for( int j=0 ; j<r.arouse_data[i].material_array_num ; j++ ) {
					r.arouse_data[i].use_material_type_array[j] = GameConnectUtil.d_byte2byte( pDat,off,size );
					off++;
				}
				checkRemain( pDat, off, r.arouse_data[i].material_array_num );
				r.arouse_data[i].make_use_material_num_array(r.arouse_data[i].material_array_num);
				for( int j=0 ; j<r.arouse_data[i].material_array_num ; j++ ) {
					r.arouse_data[i].use_material_num_array[j] = GameConnectUtil.d_byte2short( pDat,off,size );
					off+=2;
				}
				// capital is a four-byte int after the three material arrays, ending the record.
				r.arouse_data[i].capital = GameConnectUtil.d_byte2int( pDat,off,size );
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
		v3_get_create_data_ace
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_v3_get_create_data_ace_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		v3_get_create_data_ace_Q q = (v3_get_create_data_ace_Q)_c;

		// v3_get_create_data_ace has only a request writer in this part of the class. It sends
		// user_id.
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);

		q=null;
		_c=null;

		return off;
	}

	/*-----------------------------------------------------------------------------------
		v3_get_master_character_ace
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_v3_get_master_character_ace_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		v3_get_master_character_ace_Q q = (v3_get_master_character_ace_Q)_c;

		// num goes through the int writer and is followed by that many id strings.
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.num);
		for( int i=0 ; i<q.num ; i++ ) {
			off+=GameConnectUtil.e_string2byte(pDat,off,size,q.id_array[i]);
		}

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_v3_get_master_character_ace_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		v3_get_master_character_ace_R r = null;

		try{
			r = new v3_get_master_character_ace_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// The reply uses the same record layout as v3_get_all_master_character_ace_Response.
			r.num = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			checkRemain( pDat, off, r.num );
			r.make_character_master(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.character_master[i].appli_item_id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.character_master[i].series = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.character_master[i].name = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.character_master[i].wake_rank = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.character_master[i].short_power = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.character_master[i].middle_power = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.character_master[i].long_power = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.character_master[i].defense = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.character_master[i].response = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.character_master[i].wake = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.character_master[i].cost = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.character_master[i].growth = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.character_master[i].skill = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.character_master[i].subskill = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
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
		v3_get_master_core_ace
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_v3_get_master_core_ace_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		v3_get_master_core_ace_Q q = (v3_get_master_core_ace_Q)_c;

		// Same request shape as the v3 character lookup: an int count and id strings.
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.num);
		for( int i=0 ; i<q.num ; i++ ) {
			off+=GameConnectUtil.e_string2byte(pDat,off,size,q.id_array[i]);
		}

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_v3_get_master_core_ace_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		v3_get_master_core_ace_R r = null;

		try{
			r = new v3_get_master_core_ace_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// The core records match v3_get_all_master_core_ace_Response.
			r.num = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			checkRemain( pDat, off, r.num );
			r.make_core_master(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.core_master[i].core_id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.core_master[i].core_type = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.core_master[i].core_wake_rank = GameConnectUtil.d_byte2byte( pDat,off,size );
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
		v3_get_master_scenario_info
	-----------------------------------------------------------------------------------*/
	public static int gameConnect_v3_get_master_scenario_info_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		v3_get_master_scenario_info_Q q = (v3_get_master_scenario_info_Q)_c;

		// Ids come first, then user_id, as in get_master_stage_info_Request.
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.num);
		for( int i=0 ; i<q.num ; i++ ) {
			off+=GameConnectUtil.e_string2byte(pDat,off,size,q.id_array[i]);
		}
		off+=GameConnectUtil.e_int2byte(pDat,off,size,q.user_id);

		q=null;
		_c=null;

		return off;
	}
	//-------------------------------------------------------------------//
	public static GssProtocolBase gameConnect_v3_get_master_scenario_info_Response( byte[] pDat, int off, int size )
	{
		bool result = false;
		int got_size;
		v3_get_master_scenario_info_R r = null;

		try{
			r = new v3_get_master_scenario_info_R();

			r.success = GameConnectUtil.d_byte2byte( pDat,off,size );
			off++;
			// The scenario records match v3_get_all_master_scenario_info_Response field for field,
			// including the constructed-length coordinate array.
			r.num = GameConnectUtil.d_byte2int( pDat,off,size );
			off+=4;
			checkRemain( pDat, off, r.num );
			r.make_scenario_info_master(r.num);
			for( int i=0 ; i<r.num ; i++ ) {
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.scenario_info_master[i].id = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.scenario_info_master[i].name = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.scenario_info_master[i].map_id = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.scenario_info_master[i].series = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				for( int j=0 ; j<r.scenario_info_master[i].coordinate.Length ; j++ ) {
					r.scenario_info_master[i].coordinate[j] = GameConnectUtil.d_byte2short( pDat,off,size );
					off+=2;
				}
				r.scenario_info_master[i].button_type = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.scenario_info_master[i].free_scenario_id1 = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.scenario_info_master[i].free_scenario_id2 = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.scenario_info_master[i].en = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.scenario_info_master[i].location = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.scenario_info_master[i].type = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.scenario_info_master[i].level = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.scenario_info_master[i].command_clear_reward_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				checkRemain( pDat, off, r.scenario_info_master[i].command_clear_reward_num );
				r.scenario_info_master[i].make_command_clear_reward_array(r.scenario_info_master[i].command_clear_reward_num);
				for( int j=0 ; j<r.scenario_info_master[i].command_clear_reward_num ; j++ ) {
					got_size = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
					if ( got_size > 0 ) {
						r.scenario_info_master[i].command_clear_reward_array[j] = GameConnectUtil.mekeString( pDat, off,got_size );
						off+=got_size;
					}
				}
				checkRemain( pDat, off, r.scenario_info_master[i].command_clear_reward_num );
				r.scenario_info_master[i].make_command_clear_reward_item_num_array(r.scenario_info_master[i].command_clear_reward_num);
				for( int j=0 ; j<r.scenario_info_master[i].command_clear_reward_num ; j++ ) {
					r.scenario_info_master[i].command_clear_reward_item_num_array[j] = GameConnectUtil.d_byte2short( pDat,off,size );
					off+=2;
				}
				r.scenario_info_master[i].command_clear_terms_array = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.scenario_info_master[i].first_clear_reward_num = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				checkRemain( pDat, off, r.scenario_info_master[i].first_clear_reward_num );
				r.scenario_info_master[i].make_first_clear_reward_array(r.scenario_info_master[i].first_clear_reward_num);
				for( int j=0 ; j<r.scenario_info_master[i].first_clear_reward_num ; j++ ) {
					got_size = GameConnectUtil.d_byte2int( pDat,off,size );
					off+=4;
					if ( got_size > 0 ) {
						r.scenario_info_master[i].first_clear_reward_array[j] = GameConnectUtil.mekeString( pDat, off,got_size );
						off+=got_size;
					}
				}
				checkRemain( pDat, off, r.scenario_info_master[i].first_clear_reward_num );
				r.scenario_info_master[i].make_first_clear_reward_item_num_array(r.scenario_info_master[i].first_clear_reward_num);
				for( int j=0 ; j<r.scenario_info_master[i].first_clear_reward_num ; j++ ) {
					r.scenario_info_master[i].first_clear_reward_item_num_array[j] = GameConnectUtil.d_byte2short( pDat,off,size );
					off+=2;
				}
				got_size = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				if ( got_size > 0 ) {
					r.scenario_info_master[i].end_time = GameConnectUtil.mekeString( pDat, off,got_size );
					off+=got_size;
				}
				r.scenario_info_master[i].exp = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.scenario_info_master[i].exp_multi = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.scenario_info_master[i].capital = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.scenario_info_master[i].capital_multi = GameConnectUtil.d_byte2int( pDat,off,size );
				off+=4;
				r.scenario_info_master[i].three_way_type = GameConnectUtil.d_byte2byte( pDat,off,size );
				off++;
				r.scenario_info_master[i].max_attack_power = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.scenario_info_master[i].normal_attack_power = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.scenario_info_master[i].max_dexterity = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
				r.scenario_info_master[i].normal_dexterity = GameConnectUtil.d_byte2short( pDat,off,size );
				off+=2;
			}

			result=true;
		}finally{
			if( result==false){
				r=null;
			}
		}
		return r;
	}
}//GameConnectProt
}//PrilaLio
