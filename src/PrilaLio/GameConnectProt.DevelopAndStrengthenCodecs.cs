/*
 * Encodes request messages and decodes reply messages for developing, designing and strengthening
 * units, ships and characters, and for limit breaks, item use, billing checks, background and
 * operator settings, and quest and player queries. Each Request method casts the generic message
 * to its concrete type and writes its fields in a fixed order into pDat, starting at off, through
 * GameConnectUtil encoders. It returns the offset just past what it wrote, so a caller can keep
 * appending after it. Each Response method builds a new result object and reads fields from off in
 * the same fixed order, advancing off by each field's byte width; it returns the object, or null
 * when a length or count would overrun the buffer. Field order and widths are the wire format, so
 * changing one side without the other shifts every later field. All methods are static and share
 * no state.
 */
using UnityEngine;
using PrilaLio.GameConnect;

namespace PrilaLio {
    public partial class GameConnectProt : MonoBehaviour {

	/// <summary>
	/// Writes the header fields, then the short count c.num, then c.num force records. Each record
	/// holds 6 unit item ids, 15 character item ids and 6 option part ids, followed by the ship,
	/// leader and force fields. c.force must hold at least c.num entries, and each entry's inner
	/// arrays at least 6, 15 and 6 elements, or indexing throws. With num 0, only the header and
	/// the count are written.
	/// </summary>
	public static int gameConnect_develop_unit_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// The cast throws InvalidCastException if _c is any other message type, so each message
		// must be passed to its own encoder.
		develop_unit_Q c = (develop_unit_Q)_c ;

		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.user_id );
		off += GameConnectUtil.e_string2byte( pDat, off, size,	c.ticket_id );
		off += GameConnectUtil.e_string2byte( pDat, off, size,	c.develop_before_unit_id );
		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.develop_after_unit_id );
		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.capital );
		off += GameConnectUtil.e_short2byte( pDat, off, size,	c.num );
		// The bound is c.num, not c.force.Length, so any entries past num are silently left out of
		// the message.
		for ( int array_i=0; array_i<c.num; array_i++ ) {
			// The inner counts 6, 15 and 6 are fixed and never sent, so the receiver must assume
			// the same counts to find where each record ends.
			for ( int array_j=0; array_j<6; array_j++ ) {
				off += GameConnectUtil.e_string2byte( pDat, off, size, c.force[array_i].unit_user_item_ids[array_j] );
			}
			for ( int array_j=0; array_j<15; array_j++ ) {
				off += GameConnectUtil.e_string2byte( pDat, off, size, c.force[array_i].character_user_item_ids[array_j] );
			}
			for ( int array_j=0; array_j<6; array_j++ ) {
				off += GameConnectUtil.e_string2byte( pDat, off, size, c.force[array_i].option_part_user_item_ids[array_j] );
			}
			off += GameConnectUtil.e_string2byte( pDat, off, size,	c.force[array_i].ship_user_item_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size,	c.force[array_i].ship_character_user_item_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size,	c.force[array_i].ship_option_part_user_item_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size,	c.force[array_i].leader_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size,	c.force[array_i].leader_character_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size,	c.force[array_i].leader_option_part );
			// force_index is a single byte between the string fields; it is the only non-string
			// field in a force record.
			off += GameConnectUtil.e_byte2byte( pDat, off, size,	c.force[array_i].force_index );
			off += GameConnectUtil.e_string2byte( pDat, off, size,	c.force[array_i].force_id );
		}
		c = null;
		_c = null ;
		// The returned off is an absolute position, not a byte count, so it can be passed straight
		// into the next encoder as its start offset.
		return off ;
	}
	
	/// <summary>
	/// Reads a success byte and then exactly one unit record. The record starts with a
	/// length-prefixed user_item_id, followed by 17 fixed bytes: unit_id 4, unit_level 2,
	/// unit_lasting 1, unit_exp 4, level_cap, new_flag, develop_flag and lock_flag 1 each, and
	/// status 2. For a 5-byte id, the reply spans 1 + 4 + 5 + 17 = 27 bytes from off. The final
	/// offset is not returned, so the caller cannot learn from this method how much was consumed.
	/// </summary>
	public static GssProtocolBase gameConnect_develop_unit_Response( byte[] pDat, int off, int size ) {
		bool bret = false;
		develop_unit_R c = null;
		try {
		c = new develop_unit_R() ;
		int nTmpSize;
		// off is an int passed by value, so the d_byte2* helpers cannot move it. Each read is
		// therefore followed by an explicit off += sizeof(...), which must match the width just
		// read.
		c.success = GameConnectUtil.d_byte2byte( pDat, off, size	 );
		off += sizeof( byte );
		// The loop runs once and indexes unit_data[0], so develop_unit_R must already hold a
		// unit_data array with at least one element when it is constructed.
		for ( int array_i=0; array_i<1; array_i++ ) {
			// A 4-byte length prefix comes before the string. If it is zero or negative, no string
			// bytes follow: only the prefix is consumed, and user_item_id keeps whatever value the
			// constructor gave it.
			nTmpSize = GameConnectUtil.d_byte2int( pDat, off, size );
			off += sizeof( int );
			if ( nTmpSize > 0 ) {
				// The length is checked against the bytes left in the whole array (pDat.Length -
				// off), not against size. For example, at off 10 in a 20-byte array, 10 is
				// accepted and 11 returns null, discarding the partly filled object.
				if ( nTmpSize > pDat.Length - off ) {
					return null;
				}
				c.unit_data[array_i].user_item_id = GameConnectUtil.mekeString( pDat, off, nTmpSize );
				off += nTmpSize;
			}
			c.unit_data[array_i].unit_id = GameConnectUtil.d_byte2int( pDat, off, size	 );
			off += sizeof( int );
			c.unit_data[array_i].unit_level = GameConnectUtil.d_byte2short( pDat, off, size	 );
			off += sizeof( short );
			c.unit_data[array_i].unit_lasting = GameConnectUtil.d_byte2byte( pDat, off, size	 );
			off += sizeof( byte );
			c.unit_data[array_i].unit_exp = GameConnectUtil.d_byte2int( pDat, off, size	 );
			off += sizeof( int );
			c.unit_data[array_i].level_cap = GameConnectUtil.d_byte2byte( pDat, off, size	 );
			off += sizeof( byte );
			c.unit_data[array_i].new_flag = GameConnectUtil.d_byte2byte( pDat, off, size	 );
			off += sizeof( byte );
			c.unit_data[array_i].develop_flag = GameConnectUtil.d_byte2byte( pDat, off, size	 );
			off += sizeof( byte );
			c.unit_data[array_i].lock_flag = GameConnectUtil.d_byte2byte( pDat, off, size	 );
			off += sizeof( byte );
			c.unit_data[array_i].status = GameConnectUtil.d_byte2short( pDat, off, size	 );
			off += sizeof( short );
		}
		// bret becomes true only after every field is read; the finally clears c whenever the try
		// is left before this point.
		bret = true;
		} finally { 
			if ( bret == false ) {
				c = null ;
			}
		}
		return c ;
	}
	
	/// <summary>
	/// Same layout as the unit develop request. The before id is a string and the after id an int
	/// here too, and the force records use the same 6, 15 and 6 inner counts, so both sides must
	/// agree on those counts.
	/// </summary>
	public static int gameConnect_develop_ship_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		develop_ship_Q c = (develop_ship_Q)_c ;

		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.user_id );
		off += GameConnectUtil.e_string2byte( pDat, off, size,	c.ticket_id );
		off += GameConnectUtil.e_string2byte( pDat, off, size,	c.develop_before_ship_id );
		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.develop_after_ship_id );
		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.capital );
		off += GameConnectUtil.e_short2byte( pDat, off, size,	c.num );
		for ( int array_i=0; array_i<c.num; array_i++ ) {
			for ( int array_j=0; array_j<6; array_j++ ) {
				off += GameConnectUtil.e_string2byte( pDat, off, size, c.force[array_i].unit_user_item_ids[array_j] );
			}
			for ( int array_j=0; array_j<15; array_j++ ) {
				off += GameConnectUtil.e_string2byte( pDat, off, size, c.force[array_i].character_user_item_ids[array_j] );
			}
			for ( int array_j=0; array_j<6; array_j++ ) {
				off += GameConnectUtil.e_string2byte( pDat, off, size, c.force[array_i].option_part_user_item_ids[array_j] );
			}
			off += GameConnectUtil.e_string2byte( pDat, off, size,	c.force[array_i].ship_user_item_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size,	c.force[array_i].ship_character_user_item_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size,	c.force[array_i].ship_option_part_user_item_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size,	c.force[array_i].leader_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size,	c.force[array_i].leader_character_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size,	c.force[array_i].leader_option_part );
			off += GameConnectUtil.e_byte2byte( pDat, off, size,	c.force[array_i].force_index );
			off += GameConnectUtil.e_string2byte( pDat, off, size,	c.force[array_i].force_id );
		}
		c = null;
		_c = null ;
		return off ;
	}
	
	/// <summary>
	/// Same shape as the unit develop reply, with ship fields at the same widths: after the
	/// prefixed user_item_id come 4 + 2 + 1 + 4 + 1 + 1 + 1 + 1 + 2 = 17 bytes.
	/// </summary>
	public static GssProtocolBase gameConnect_develop_ship_Response( byte[] pDat, int off, int size ) {
		bool bret = false;
		develop_ship_R c = null;
		try {
		c = new develop_ship_R() ;
		int nTmpSize;
		c.success = GameConnectUtil.d_byte2byte( pDat, off, size	 );
		off += sizeof( byte );
		// ship_data[0] is indexed directly, so develop_ship_R must come with at least one
		// ship_data element.
		for ( int array_i=0; array_i<1; array_i++ ) {
			nTmpSize = GameConnectUtil.d_byte2int( pDat, off, size );
			off += sizeof( int );
			if ( nTmpSize > 0 ) {
				// Same bound as the other string prefixes: the string must fit in the bytes left
				// in pDat, or the method returns null.
				if ( nTmpSize > pDat.Length - off ) {
					return null;
				}
				c.ship_data[array_i].user_item_id = GameConnectUtil.mekeString( pDat, off, nTmpSize );
				off += nTmpSize;
			}
			c.ship_data[array_i].battle_ship_id = GameConnectUtil.d_byte2int( pDat, off, size	 );
			off += sizeof( int );
			c.ship_data[array_i].battle_ship_level = GameConnectUtil.d_byte2short( pDat, off, size	 );
			off += sizeof( short );
			c.ship_data[array_i].battle_ship_lasting = GameConnectUtil.d_byte2byte( pDat, off, size	 );
			off += sizeof( byte );
			c.ship_data[array_i].battle_ship_exp = GameConnectUtil.d_byte2int( pDat, off, size	 );
			off += sizeof( int );
			c.ship_data[array_i].level_cap = GameConnectUtil.d_byte2byte( pDat, off, size	 );
			off += sizeof( byte );
			c.ship_data[array_i].new_flag = GameConnectUtil.d_byte2byte( pDat, off, size	 );
			off += sizeof( byte );
			c.ship_data[array_i].develop_flag = GameConnectUtil.d_byte2byte( pDat, off, size	 );
			off += sizeof( byte );
			c.ship_data[array_i].lock_flag = GameConnectUtil.d_byte2byte( pDat, off, size	 );
			off += sizeof( byte );
			c.ship_data[array_i].status = GameConnectUtil.d_byte2short( pDat, off, size	 );
			off += sizeof( short );
		}
		bret = true;
		} finally { 
			if ( bret == false ) {
				c = null ;
			}
		}
		return c ;
	}
	
	/// <summary>
	/// Writes user_id, ticket_id and design_num, then exactly two material strings, then
	/// completion_id and design_id. The material count is fixed at two and is not sent, so
	/// material_list needs at least two entries, and any entries past the second are never sent.
	/// </summary>
	public static int gameConnect_design_unit_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		design_unit_Q c = (design_unit_Q)_c ;

		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.user_id );
		off += GameConnectUtil.e_string2byte( pDat, off, size,	c.ticket_id );
		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.design_num );
		for ( int array_i=0; array_i<2; array_i++ ) {
			off += GameConnectUtil.e_string2byte( pDat, off, size, c.material_list[array_i] );
		}
		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.completion_id );
		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.design_id );
		c = null;
		_c = null ;
		return off ;
	}
	
	/// <summary>
	/// Decodes a success byte plus one unit record, exactly as the unit develop reply does, so the
	/// two replies are byte-identical in layout.
	/// </summary>
	public static GssProtocolBase gameConnect_design_unit_Response( byte[] pDat, int off, int size ) {
		bool bret = false;
		design_unit_R c = null;
		try {
		c = new design_unit_R() ;
		int nTmpSize;
		c.success = GameConnectUtil.d_byte2byte( pDat, off, size	 );
		off += sizeof( byte );
		for ( int array_i=0; array_i<1; array_i++ ) {
			nTmpSize = GameConnectUtil.d_byte2int( pDat, off, size );
			off += sizeof( int );
			if ( nTmpSize > 0 ) {
				if ( nTmpSize > pDat.Length - off ) {
					return null;
				}
				// A prefix of zero or less consumes only its 4 bytes and leaves user_item_id
				// unset.
				c.unit_data[array_i].user_item_id = GameConnectUtil.mekeString( pDat, off, nTmpSize );
				off += nTmpSize;
			}
			c.unit_data[array_i].unit_id = GameConnectUtil.d_byte2int( pDat, off, size	 );
			off += sizeof( int );
			c.unit_data[array_i].unit_level = GameConnectUtil.d_byte2short( pDat, off, size	 );
			off += sizeof( short );
			c.unit_data[array_i].unit_lasting = GameConnectUtil.d_byte2byte( pDat, off, size	 );
			off += sizeof( byte );
			c.unit_data[array_i].unit_exp = GameConnectUtil.d_byte2int( pDat, off, size	 );
			off += sizeof( int );
			c.unit_data[array_i].level_cap = GameConnectUtil.d_byte2byte( pDat, off, size	 );
			off += sizeof( byte );
			c.unit_data[array_i].new_flag = GameConnectUtil.d_byte2byte( pDat, off, size	 );
			off += sizeof( byte );
			c.unit_data[array_i].develop_flag = GameConnectUtil.d_byte2byte( pDat, off, size	 );
			off += sizeof( byte );
			c.unit_data[array_i].lock_flag = GameConnectUtil.d_byte2byte( pDat, off, size	 );
			off += sizeof( byte );
			c.unit_data[array_i].status = GameConnectUtil.d_byte2short( pDat, off, size	 );
			off += sizeof( short );
		}
		bret = true;
		} finally { 
			if ( bret == false ) {
				c = null ;
			}
		}
		return c ;
	}
	
	/// <summary>
	/// Same layout as the unit design request.
	/// </summary>
	public static int gameConnect_design_ship_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		design_ship_Q c = (design_ship_Q)_c ;

		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.user_id );
		off += GameConnectUtil.e_string2byte( pDat, off, size,	c.ticket_id );
		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.design_num );
		for ( int array_i=0; array_i<2; array_i++ ) {
			off += GameConnectUtil.e_string2byte( pDat, off, size, c.material_list[array_i] );
		}
		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.completion_id );
		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.design_id );
		c = null;
		_c = null ;
		return off ;
	}
	
	/// <summary>
	/// Byte-identical in layout to the ship develop reply: a success byte, a prefixed user_item_id,
	/// then 17 fixed bytes.
	/// </summary>
	public static GssProtocolBase gameConnect_design_ship_Response( byte[] pDat, int off, int size ) {
		bool bret = false;
		design_ship_R c = null;
		try {
		c = new design_ship_R() ;
		int nTmpSize;
		c.success = GameConnectUtil.d_byte2byte( pDat, off, size	 );
		off += sizeof( byte );
		for ( int array_i=0; array_i<1; array_i++ ) {
			nTmpSize = GameConnectUtil.d_byte2int( pDat, off, size );
			off += sizeof( int );
			if ( nTmpSize > 0 ) {
				if ( nTmpSize > pDat.Length - off ) {
					return null;
				}
				c.ship_data[array_i].user_item_id = GameConnectUtil.mekeString( pDat, off, nTmpSize );
				off += nTmpSize;
			}
			c.ship_data[array_i].battle_ship_id = GameConnectUtil.d_byte2int( pDat, off, size	 );
			off += sizeof( int );
			c.ship_data[array_i].battle_ship_level = GameConnectUtil.d_byte2short( pDat, off, size	 );
			off += sizeof( short );
			c.ship_data[array_i].battle_ship_lasting = GameConnectUtil.d_byte2byte( pDat, off, size	 );
			off += sizeof( byte );
			c.ship_data[array_i].battle_ship_exp = GameConnectUtil.d_byte2int( pDat, off, size	 );
			off += sizeof( int );
			c.ship_data[array_i].level_cap = GameConnectUtil.d_byte2byte( pDat, off, size	 );
			off += sizeof( byte );
			c.ship_data[array_i].new_flag = GameConnectUtil.d_byte2byte( pDat, off, size	 );
			off += sizeof( byte );
			c.ship_data[array_i].develop_flag = GameConnectUtil.d_byte2byte( pDat, off, size	 );
			off += sizeof( byte );
			c.ship_data[array_i].lock_flag = GameConnectUtil.d_byte2byte( pDat, off, size	 );
			off += sizeof( byte );
			c.ship_data[array_i].status = GameConnectUtil.d_byte2short( pDat, off, size	 );
			off += sizeof( short );
		}
		bret = true;
		} finally { 
			if ( bret == false ) {
				c = null ;
			}
		}
		return c ;
	}
	
	/// <summary>
	/// Writes a counted list of material strings, then capital and break_num, then one full unit
	/// record. That record has the same field order and widths the unit develop reply decodes, led
	/// by its user_item_id string. Here num goes out through e_int2byte, not the short used by the
	/// develop requests, so the receiver must read the count as an int.
	/// </summary>
	public static int gameConnect_strengthening_unit_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		strengthening_unit_Q c = (strengthening_unit_Q)_c ;

		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.user_id );
		off += GameConnectUtil.e_string2byte( pDat, off, size,	c.ticket_id );
		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.num );
		// c.num sets how many entries are written, so material_list must be at least that long;
		// num 0 writes no materials.
		for ( int array_i=0; array_i<c.num; array_i++ ) {
			off += GameConnectUtil.e_string2byte( pDat, off, size, c.material_list[array_i] );
		}
		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.capital );
		off += GameConnectUtil.e_byte2byte( pDat, off, size,	c.break_num );
		// A single record is written from unit_data[0]; the array must have that element.
		for ( int array_i=0; array_i<1; array_i++ ) {
			off += GameConnectUtil.e_string2byte( pDat, off, size,	c.unit_data[array_i].user_item_id );
			off += GameConnectUtil.e_int2byte( pDat, off, size,	c.unit_data[array_i].unit_id );
			off += GameConnectUtil.e_short2byte( pDat, off, size,	c.unit_data[array_i].unit_level );
			off += GameConnectUtil.e_byte2byte( pDat, off, size,	c.unit_data[array_i].unit_lasting );
			off += GameConnectUtil.e_int2byte( pDat, off, size,	c.unit_data[array_i].unit_exp );
			off += GameConnectUtil.e_byte2byte( pDat, off, size,	c.unit_data[array_i].level_cap );
			off += GameConnectUtil.e_byte2byte( pDat, off, size,	c.unit_data[array_i].new_flag );
			off += GameConnectUtil.e_byte2byte( pDat, off, size,	c.unit_data[array_i].develop_flag );
			off += GameConnectUtil.e_byte2byte( pDat, off, size,	c.unit_data[array_i].lock_flag );
			off += GameConnectUtil.e_short2byte( pDat, off, size,	c.unit_data[array_i].status );
		}
		c = null;
		_c = null ;
		return off ;
	}
	
	/// <summary>
	/// Only a success byte is decoded; no updated unit record comes back in this reply.
	/// </summary>
	public static GssProtocolBase gameConnect_strengthening_unit_Response( byte[] pDat, int off, int size ) {
		bool bret = false;
		strengthening_unit_R c = null;
		try {
		c = new strengthening_unit_R() ;
		c.success = GameConnectUtil.d_byte2byte( pDat, off, size	 );
		off += sizeof( byte );
		bret = true;
		} finally { 
			if ( bret == false ) {
				c = null ;
			}
		}
		return c ;
	}
	
	/// <summary>
	/// Same frame as the unit version, but the record is a character record with no develop_flag.
	/// After the string come character_id 4, character_level 2, character_lasting 1, character_exp
	/// 4, level_cap, new_flag and lock_flag 1 each, and status 2.
	/// </summary>
	public static int gameConnect_strengthening_character_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		strengthening_character_Q c = (strengthening_character_Q)_c ;

		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.user_id );
		off += GameConnectUtil.e_string2byte( pDat, off, size,	c.ticket_id );
		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.num );
		for ( int array_i=0; array_i<c.num; array_i++ ) {
			off += GameConnectUtil.e_string2byte( pDat, off, size, c.material_list[array_i] );
		}
		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.capital );
		off += GameConnectUtil.e_byte2byte( pDat, off, size,	c.break_num );
		for ( int array_i=0; array_i<1; array_i++ ) {
			off += GameConnectUtil.e_string2byte( pDat, off, size,	c.character_data[array_i].user_item_id );
			off += GameConnectUtil.e_int2byte( pDat, off, size,	c.character_data[array_i].character_id );
			off += GameConnectUtil.e_short2byte( pDat, off, size,	c.character_data[array_i].character_level );
			off += GameConnectUtil.e_byte2byte( pDat, off, size,	c.character_data[array_i].character_lasting );
			off += GameConnectUtil.e_int2byte( pDat, off, size,	c.character_data[array_i].character_exp );
			off += GameConnectUtil.e_byte2byte( pDat, off, size,	c.character_data[array_i].level_cap );
			off += GameConnectUtil.e_byte2byte( pDat, off, size,	c.character_data[array_i].new_flag );
			off += GameConnectUtil.e_byte2byte( pDat, off, size,	c.character_data[array_i].lock_flag );
			off += GameConnectUtil.e_short2byte( pDat, off, size,	c.character_data[array_i].status );
		}
		c = null;
		_c = null ;
		return off ;
	}
	
	/// <summary>
	/// Decodes only a success byte, like the other strengthening replies.
	/// </summary>
	public static GssProtocolBase gameConnect_strengthening_character_Response( byte[] pDat, int off, int size ) {
		bool bret = false;
		strengthening_character_R c = null;
		try {
		c = new strengthening_character_R() ;
		c.success = GameConnectUtil.d_byte2byte( pDat, off, size	 );
		off += sizeof( byte );
		bret = true;
		} finally { 
			if ( bret == false ) {
				c = null ;
			}
		}
		return c ;
	}
	
	/// <summary>
	/// Same frame as the unit version, with a ship record that, like the unit record, includes
	/// develop_flag between new_flag and lock_flag.
	/// </summary>
	public static int gameConnect_strengthening_ship_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		strengthening_ship_Q c = (strengthening_ship_Q)_c ;

		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.user_id );
		off += GameConnectUtil.e_string2byte( pDat, off, size,	c.ticket_id );
		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.num );
		for ( int array_i=0; array_i<c.num; array_i++ ) {
			off += GameConnectUtil.e_string2byte( pDat, off, size, c.material_list[array_i] );
		}
		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.capital );
		off += GameConnectUtil.e_byte2byte( pDat, off, size,	c.break_num );
		for ( int array_i=0; array_i<1; array_i++ ) {
			off += GameConnectUtil.e_string2byte( pDat, off, size,	c.ship_data[array_i].user_item_id );
			off += GameConnectUtil.e_int2byte( pDat, off, size,	c.ship_data[array_i].battle_ship_id );
			off += GameConnectUtil.e_short2byte( pDat, off, size,	c.ship_data[array_i].battle_ship_level );
			off += GameConnectUtil.e_byte2byte( pDat, off, size,	c.ship_data[array_i].battle_ship_lasting );
			off += GameConnectUtil.e_int2byte( pDat, off, size,	c.ship_data[array_i].battle_ship_exp );
			off += GameConnectUtil.e_byte2byte( pDat, off, size,	c.ship_data[array_i].level_cap );
			off += GameConnectUtil.e_byte2byte( pDat, off, size,	c.ship_data[array_i].new_flag );
			off += GameConnectUtil.e_byte2byte( pDat, off, size,	c.ship_data[array_i].develop_flag );
			off += GameConnectUtil.e_byte2byte( pDat, off, size,	c.ship_data[array_i].lock_flag );
			off += GameConnectUtil.e_short2byte( pDat, off, size,	c.ship_data[array_i].status );
		}
		c = null;
		_c = null ;
		return off ;
	}
	
	/// <summary>
	/// Decodes only a success byte.
	/// </summary>
	public static GssProtocolBase gameConnect_strengthening_ship_Response( byte[] pDat, int off, int size ) {
		bool bret = false;
		strengthening_ship_R c = null;
		try {
		c = new strengthening_ship_R() ;
		c.success = GameConnectUtil.d_byte2byte( pDat, off, size	 );
		off += sizeof( byte );
		bret = true;
		} finally { 
			if ( bret == false ) {
				c = null ;
			}
		}
		return c ;
	}
	
	/// <summary>
	/// Sends two independently counted lists, each preceded by its own short count: first num user
	/// item id strings, then item_num integer item ids. Both counts come from message fields, not
	/// array lengths, so each array must be at least that long. No ticket_id is written. For
	/// example, num 2 and item_num 1 writes target_item_id, count 2, two strings, count 1, one int,
	/// then use_capital and id.
	/// </summary>
	public static int gameConnect_super_limit_break_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		super_limit_break_Q c = (super_limit_break_Q)_c ;

		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.user_id );
		off += GameConnectUtil.e_string2byte( pDat, off, size,	c.target_item_id );
		off += GameConnectUtil.e_short2byte( pDat, off, size,	c.num );
		for ( int array_i=0; array_i<c.num; array_i++ ) {
			off += GameConnectUtil.e_string2byte( pDat, off, size, c.use_user_item_id[array_i] );
		}
		// The second count comes right after the first list, so the receiver can only find it
		// after skipping every string in that list.
		off += GameConnectUtil.e_short2byte( pDat, off, size,	c.item_num );
		for ( int array_i=0; array_i<c.item_num; array_i++ ) {
			off += GameConnectUtil.e_int2byte( pDat, off, size, c.use_item_id[array_i] );
		}
		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.use_capital );
		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.id );
		c = null;
		_c = null ;
		return off ;
	}
	
	/// <summary>
	/// Reads two bytes in order: success, then up_level.
	/// </summary>
	public static GssProtocolBase gameConnect_super_limit_break_Response( byte[] pDat, int off, int size ) {
		bool bret = false;
		super_limit_break_R c = null;
		try {
		c = new super_limit_break_R() ;
		c.success = GameConnectUtil.d_byte2byte( pDat, off, size	 );
		off += sizeof( byte );
		c.up_level = GameConnectUtil.d_byte2byte( pDat, off, size	 );
		off += sizeof( byte );
		bret = true;
		} finally { 
			if ( bret == false ) {
				c = null ;
			}
		}
		return c ;
	}
	
	/// <summary>
	/// Same layout as the unit develop request, with a string before id and an int after id,
	/// followed by force records using the 6, 15 and 6 inner counts.
	/// </summary>
	public static int gameConnect_develop_character_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		develop_character_Q c = (develop_character_Q)_c ;

		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.user_id );
		off += GameConnectUtil.e_string2byte( pDat, off, size,	c.ticket_id );
		off += GameConnectUtil.e_string2byte( pDat, off, size,	c.develop_before_character_id );
		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.develop_after_character_id );
		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.capital );
		off += GameConnectUtil.e_short2byte( pDat, off, size,	c.num );
		for ( int array_i=0; array_i<c.num; array_i++ ) {
			for ( int array_j=0; array_j<6; array_j++ ) {
				off += GameConnectUtil.e_string2byte( pDat, off, size, c.force[array_i].unit_user_item_ids[array_j] );
			}
			for ( int array_j=0; array_j<15; array_j++ ) {
				off += GameConnectUtil.e_string2byte( pDat, off, size, c.force[array_i].character_user_item_ids[array_j] );
			}
			for ( int array_j=0; array_j<6; array_j++ ) {
				off += GameConnectUtil.e_string2byte( pDat, off, size, c.force[array_i].option_part_user_item_ids[array_j] );
			}
			off += GameConnectUtil.e_string2byte( pDat, off, size,	c.force[array_i].ship_user_item_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size,	c.force[array_i].ship_character_user_item_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size,	c.force[array_i].ship_option_part_user_item_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size,	c.force[array_i].leader_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size,	c.force[array_i].leader_character_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size,	c.force[array_i].leader_option_part );
			off += GameConnectUtil.e_byte2byte( pDat, off, size,	c.force[array_i].force_index );
			off += GameConnectUtil.e_string2byte( pDat, off, size,	c.force[array_i].force_id );
		}
		c = null;
		_c = null ;
		return off ;
	}
	
	/// <summary>
	/// Reads success and one character record. After the string come 16 fixed bytes, since there is
	/// no develop_flag: 4 + 2 + 1 + 4 + 1 + 1 + 1 + 2. For a 3-byte id, the reply is 1 + 4 + 3 + 16
	/// = 24 bytes.
	/// </summary>
	public static GssProtocolBase gameConnect_develop_character_Response( byte[] pDat, int off, int size ) {
		bool bret = false;
		develop_character_R c = null;
		try {
		c = new develop_character_R() ;
		int nTmpSize;
		c.success = GameConnectUtil.d_byte2byte( pDat, off, size	 );
		off += sizeof( byte );
		// character_data[0] is indexed directly, so develop_character_R must come with at least
		// one element.
		for ( int array_i=0; array_i<1; array_i++ ) {
			nTmpSize = GameConnectUtil.d_byte2int( pDat, off, size );
			off += sizeof( int );
			if ( nTmpSize > 0 ) {
				if ( nTmpSize > pDat.Length - off ) {
					return null;
				}
				c.character_data[array_i].user_item_id = GameConnectUtil.mekeString( pDat, off, nTmpSize );
				off += nTmpSize;
			}
			c.character_data[array_i].character_id = GameConnectUtil.d_byte2int( pDat, off, size	 );
			off += sizeof( int );
			c.character_data[array_i].character_level = GameConnectUtil.d_byte2short( pDat, off, size	 );
			off += sizeof( short );
			c.character_data[array_i].character_lasting = GameConnectUtil.d_byte2byte( pDat, off, size	 );
			off += sizeof( byte );
			c.character_data[array_i].character_exp = GameConnectUtil.d_byte2int( pDat, off, size	 );
			off += sizeof( int );
			c.character_data[array_i].level_cap = GameConnectUtil.d_byte2byte( pDat, off, size	 );
			off += sizeof( byte );
			c.character_data[array_i].new_flag = GameConnectUtil.d_byte2byte( pDat, off, size	 );
			off += sizeof( byte );
			c.character_data[array_i].lock_flag = GameConnectUtil.d_byte2byte( pDat, off, size	 );
			off += sizeof( byte );
			c.character_data[array_i].status = GameConnectUtil.d_byte2short( pDat, off, size	 );
			off += sizeof( short );
		}
		bret = true;
		} finally { 
			if ( bret == false ) {
				c = null ;
			}
		}
		return c ;
	}
	
	/// <summary>
	/// Writes user_id, ticket_id, item_id as an int, and now_en as a short.
	/// </summary>
	public static int gameConnect_use_item_one_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		use_item_one_Q c = (use_item_one_Q)_c ;

		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.user_id );
		off += GameConnectUtil.e_string2byte( pDat, off, size,	c.ticket_id );
		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.item_id );
		off += GameConnectUtil.e_short2byte( pDat, off, size,	c.now_en );
		c = null;
		_c = null ;
		return off ;
	}
	
	public static GssProtocolBase gameConnect_use_item_one_Response( byte[] pDat, int off, int size ) {
		bool bret = false;
		use_item_one_R c = null;
		try {
		c = new use_item_one_R() ;
		c.success = GameConnectUtil.d_byte2byte( pDat, off, size	 );
		off += sizeof( byte );
		bret = true;
		} finally { 
			if ( bret == false ) {
				c = null ;
			}
		}
		return c ;
	}
	
	/// <summary>
	/// This body has no ticket_id: it is user_id, then os_type as a single byte, then
	/// payment_item_id as a short.
	/// </summary>
	public static int gameConnect_is_accounting_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		is_accounting_Q c = (is_accounting_Q)_c ;

		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.user_id );
		off += GameConnectUtil.e_byte2byte( pDat, off, size,	c.os_type );
		off += GameConnectUtil.e_short2byte( pDat, off, size,	c.payment_item_id );
		c = null;
		_c = null ;
		return off ;
	}
	
	/// <summary>
	/// Reads two bytes, flag and then age_billing_limit_flag. There is no success field in this
	/// reply; the first byte goes into flag.
	/// </summary>
	public static GssProtocolBase gameConnect_is_accounting_Response( byte[] pDat, int off, int size ) {
		bool bret = false;
		is_accounting_R c = null;
		try {
		c = new is_accounting_R() ;
		c.flag = GameConnectUtil.d_byte2byte( pDat, off, size	 );
		off += sizeof( byte );
		c.age_billing_limit_flag = GameConnectUtil.d_byte2byte( pDat, off, size	 );
		off += sizeof( byte );
		bret = true;
		} finally { 
			if ( bret == false ) {
				c = null ;
			}
		}
		return c ;
	}
	
	public static int gameConnect_set_background_id_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		set_background_id_Q c = (set_background_id_Q)_c ;

		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.user_id );
		off += GameConnectUtil.e_string2byte( pDat, off, size,	c.ticket_id );
		off += GameConnectUtil.e_short2byte( pDat, off, size,	c.background_id );
		c = null;
		_c = null ;
		return off ;
	}
	
	/// <summary>
	/// Reads a single byte into dummy; no other field is decoded.
	/// </summary>
	public static GssProtocolBase gameConnect_set_background_id_Response( byte[] pDat, int off, int size ) {
		bool bret = false;
		set_background_id_R c = null;
		try {
		c = new set_background_id_R() ;
		c.dummy = GameConnectUtil.d_byte2byte( pDat, off, size	 );
		off += sizeof( byte );
		bret = true;
		} finally { 
			if ( bret == false ) {
				c = null ;
			}
		}
		return c ;
	}
	
	/// <summary>
	/// operator_id goes out as an int and operator_item_id as a string, both after the ticket.
	/// </summary>
	public static int gameConnect_set_operator_id_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		set_operator_id_Q c = (set_operator_id_Q)_c ;

		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.user_id );
		off += GameConnectUtil.e_string2byte( pDat, off, size,	c.ticket_id );
		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.operator_id );
		off += GameConnectUtil.e_string2byte( pDat, off, size,	c.operator_item_id );
		c = null;
		_c = null ;
		return off ;
	}
	
	/// <summary>
	/// Like the background reply, this decodes one byte into dummy and nothing more.
	/// </summary>
	public static GssProtocolBase gameConnect_set_operator_id_Response( byte[] pDat, int off, int size ) {
		bool bret = false;
		set_operator_id_R c = null;
		try {
		c = new set_operator_id_R() ;
		c.dummy = GameConnectUtil.d_byte2byte( pDat, off, size	 );
		off += sizeof( byte );
		bret = true;
		} finally { 
			if ( bret == false ) {
				c = null ;
			}
		}
		return c ;
	}
	
	/// <summary>
	/// The request body is only user_id.
	/// </summary>
	public static int gameConnect_get_quest_player_num_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		get_quest_player_num_Q c = (get_quest_player_num_Q)_c ;

		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.user_id );
		c = null;
		_c = null ;
		return off ;
	}
	
	/// <summary>
	/// Decodes num, then num length-prefixed quest strings, then num ints into player_num. The two
	/// lists follow one another rather than being interleaved, so quest[i] pairs with player_num[i]
	/// by index only.
	/// </summary>
	public static GssProtocolBase gameConnect_get_quest_player_num_Response( byte[] pDat, int off, int size ) {
		bool bret = false;
		get_quest_player_num_R c = null;
		try {
		c = new get_quest_player_num_R() ;
		int nTmpSize;
		c.num = GameConnectUtil.d_byte2int( pDat, off, size	 );
		off += sizeof( int );
		// Each entry needs at least 8 bytes: a 4-byte string prefix and a 4-byte player count. So
		// num is rejected when it is negative or larger than the remaining bytes divided by 8. For
		// example, 44 bytes left allows 44 / 8 = 5 entries, and num 6 returns null before anything
		// is sized from it.
		if ( c.num < 0 || c.num > ( pDat.Length - off ) / ( sizeof( int ) * 2 ) ) {
			return null;
		}
		// make_quest and make_player_num are each called with the checked count before their loop
		// indexes quest or player_num, from 0 to num - 1.
		c.make_quest(c.num);
		for ( int array_i=0; array_i<c.num; array_i++ ) {
			nTmpSize = GameConnectUtil.d_byte2int( pDat, off, size );
			off += sizeof( int );
			// An entry whose prefix is zero or less consumes only its 4 bytes and leaves quest[i]
			// as make_quest left it.
			if ( nTmpSize > 0 ) {
				// The count check reserved only the minimum 8 bytes per entry, so each longer
				// string is checked here; one that overruns the array returns null.
				if ( nTmpSize > pDat.Length - off ) {
					return null;
				}
				c.quest[array_i] = GameConnectUtil.mekeString( pDat, off, nTmpSize );
				off += nTmpSize;
			}
		}
		c.make_player_num(c.num);
		// These reads start after the last string, so their offsets depend on every string length
		// read above.
		for ( int array_i=0; array_i<c.num; array_i++ ) {
			c.player_num[array_i] = GameConnectUtil.d_byte2int( pDat, off, size	 );
			off += sizeof( int );
		}
		bret = true;
		} finally { 
			if ( bret == false ) {
				c = null ;
			}
		}
		return c ;
	}
	
	/// <summary>
	/// Writes the requesting user_id, then target_user_id, both as ints.
	/// </summary>
	public static int gameConnect_get_player_information_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		get_player_information_Q c = (get_player_information_Q)_c ;

		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.user_id );
		off += GameConnectUtil.e_int2byte( pDat, off, size,	c.target_user_id );
		c = null;
		_c = null ;
		return off ;
	}
	
    }//class
}//namespace
