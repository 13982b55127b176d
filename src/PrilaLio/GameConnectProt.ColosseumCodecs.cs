/*
 * Encodes colosseum, trade and matchup request messages into a byte buffer and decodes the
 * matching replies back into message objects, as static members of the partial GameConnectProt
 * class. Each Request method casts the generic GssProtocolBase to its own _Q type. It writes the
 * fields in a fixed order through the GameConnectUtil encoders, adds each returned count to off,
 * and returns the offset just past the last field. Each Response method walks the buffer from off
 * in the same fixed way. A byte field moves off by 1, a short by 2, an int by 4, and a string by a
 * 4-byte length prefix plus that many bytes. The field order is the wire format itself: moving,
 * adding or dropping one read or write shifts every field after it. The methods share no state, so
 * each call depends only on its arguments.
 */
using PrilaLio.GameConnect;
using System;
using UnityEngine;

using UnityEngine.UI;

namespace PrilaLio
{
  public partial class GameConnectProt : MonoBehaviour 
    {
        /// <summary>
        /// Decodes a trade detail reply: one success byte, then exactly one application record and
        /// one reply record. Both records use the same item layout that the other replies here use.
        /// An item record takes 28 bytes plus the lengths of its four strings. For example, an id
        /// of "ab", a card id of "123" and empty time and text take 28 + 2 + 3 = 33 bytes, so with
        /// two such records the whole reply is 1 + 33 + 33 = 67 bytes.
        /// </summary>
        public static GssProtocolBase gameConnect_get_trade_detail_Response(byte[] pDat, int off, int size)
        {
            get_trade_detail_R _c = null;
            // Starts false and becomes true only after the last field has been read, so despite
            // its name it marks a complete decode.
            Boolean error_flag = false;
            // Reused for every string length prefix in the method; it holds only the most recent
            // one.
            int s_length;
            try
            {
                _c = new get_trade_detail_R();
                // Nothing checks the success byte, so the remaining fields are decoded whatever
                // its value.
                _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
                off++;
                // Runs exactly once, so i is always 0. The method never allocates
                // application_cord, so element 0 must already exist on a freshly built
                // get_trade_detail_R or this line fails.
                for (int i = 0; i < 1; i++)
                {
                    // A string travels as a 4-byte length followed by its bytes; the payload is
                    // only consumed when the length is positive.
                    s_length = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    // With a zero or negative length, off has moved only past the 4-byte prefix
                    // and id keeps the value it had before this call.
                    if (s_length > 0)
                    {
                        _c.application_cord[i].id = GameConnectUtil.mekeString(pDat, off, s_length);
                        off += s_length;
                    }
                    _c.application_cord[i].type = GameConnectUtil.d_byte2byte(pDat, off, size);
                    off++;
                    s_length = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    if (s_length > 0)
                    {
                        // The card id is sent as text and turned into a 64-bit number. For
                        // example, "123" gives 123, while text that does not parse stores 0
                        // through TryParse. When the length is not positive, card_id is left
                        // untouched.
                        Int64.TryParse(GameConnectUtil.mekeString(pDat, off, s_length), out _c.application_cord[i].card_id);
                        off += s_length;
                    }
                    // lv is a 2-byte field, unlike exp and value that follow, which take 4 bytes
                    // each.
                    _c.application_cord[i].lv = GameConnectUtil.d_byte2short(pDat, off, size);
                    off+=2;
                    _c.application_cord[i].exp = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    _c.application_cord[i].value = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    s_length = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    if (s_length > 0)
                    {
                        _c.application_cord[i].time = GameConnectUtil.mekeString(pDat, off, s_length);
                        off += s_length;
                    }
                    s_length = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    if (s_length > 0)
                    {
                        _c.application_cord[i].text = GameConnectUtil.mekeString(pDat, off, s_length);
                        off += s_length;
                    }
                    // level_cap is the final byte of the record, so the next record or field
                    // begins right after it.
                    _c.application_cord[i].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size);
                    off++;
                }
                // The reply record follows immediately in the identical layout. Any extra or
                // missing byte in the application record therefore misaligns every field read
                // here.
                for (int i = 0; i < 1; i++)
                {
                    // Same length-prefixed id as the application record; the two loops differ only
                    // in the target array.
                    s_length = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    if (s_length > 0)
                    {
                        _c.reply_cord[i].id = GameConnectUtil.mekeString(pDat, off, s_length);
                        off += s_length;
                    }
                    _c.reply_cord[i].type = GameConnectUtil.d_byte2byte(pDat, off, size);
                    off++;
                    s_length = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    if (s_length > 0)
                    {
                        Int64.TryParse(GameConnectUtil.mekeString(pDat, off, s_length), out _c.reply_cord[i].card_id);
                        off += s_length;
                    }
                    _c.reply_cord[i].lv = GameConnectUtil.d_byte2short(pDat, off, size);
                    off+=2;
                    _c.reply_cord[i].exp = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    _c.reply_cord[i].value = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    s_length = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    if (s_length > 0)
                    {
                        _c.reply_cord[i].time = GameConnectUtil.mekeString(pDat, off, s_length);
                        off += s_length;
                    }
                    s_length = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    if (s_length > 0)
                    {
                        _c.reply_cord[i].text = GameConnectUtil.mekeString(pDat, off, s_length);
                        off += s_length;
                    }
                    _c.reply_cord[i].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size);
                    off++;
                }
                // Reached only if no read above threw.
                error_flag = true;
            }
            finally
            {
                // The local result is dropped in the finally block when the flag was never set.
                if (!error_flag)
                {
                    _c = null;
                }
            }
            return _c;
        }

		/// <summary>
		/// Encodes a trade count query, which carries only the user id. The returned offset is the
		/// incoming off plus whatever count e_int2byte reports, so the caller can chain the next
		/// write or measure the message.
		/// </summary>
		public static int gameConnect_get_trade_count_Request(byte[] pDat, int off, int size, GssProtocolBase _c)
        {
            // The direct cast throws InvalidCastException if _c is not a get_trade_count_Q, so
            // callers must pass the matching query type.
            get_trade_count_Q _p = (get_trade_count_Q)_c;

            off += GameConnectUtil.e_int2byte(pDat, off, size, _p.user_id);
            _p = null;
            _c = null;
            return off;
        }
        /// <summary>
        /// Decodes the trade count reply: five single-byte fields and nothing variable, so the
        /// reply is always exactly 5 bytes from off.
        /// </summary>
        public static GssProtocolBase gameConnect_get_trade_count_Response(byte[] pDat, int off, int size)
        {
            get_trade_count_R _c = null;
            Boolean error_flag = false;
            try
            {
                _c = new get_trade_count_R();
                _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
                off++;
                // now/max and send_now/send_max are read as two pairs of one byte each, so each
                // value fits in a single byte on the wire.
                _c.now = GameConnectUtil.d_byte2byte(pDat, off, size);
                off++;
                _c.max = GameConnectUtil.d_byte2byte(pDat, off, size);
                off++;
                _c.send_now = GameConnectUtil.d_byte2byte(pDat, off, size);
                off++;
                _c.send_max = GameConnectUtil.d_byte2byte(pDat, off, size);
                off++;
                error_flag = true;
            }
            finally
            {
                if (!error_flag)
                {
                    _c = null;
                }
            }
            return _c;
        }

		/// <summary>
		/// Encodes the colosseum info query, which like the trade count query carries only user_id.
		/// </summary>
		public static int gameConnect_get_colosseum_info_Request(byte[] pDat, int off, int size, GssProtocolBase _c)
        {
            get_colosseum_info_Q _p = (get_colosseum_info_Q)_c;

            off += GameConnectUtil.e_int2byte(pDat, off, size, _p.user_id);
            _p = null;
            _c = null;
            return off;
        }
        /// <summary>
        /// Decodes colosseum info. It reads a fixed 7-byte header (success 1, win 4, next_win 2),
        /// then exactly one next_item record in the shared item layout, then a trailing time
        /// string.
        /// </summary>
        public static GssProtocolBase gameConnect_get_colosseum_info_Response(byte[] pDat, int off, int size)
        {
            get_colosseum_info_R _c = null;
            Boolean error_flag = false;
            int s_length;
            try
            {
                _c = new get_colosseum_info_R();
                _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
                off++;
                _c.win = GameConnectUtil.d_byte2int(pDat, off, size);
                off+=4;
                // next_win is a 2-byte value even though win before it is 4 bytes; the widths must
                // match the sender exactly.
                _c.next_win = GameConnectUtil.d_byte2short(pDat, off, size);
                off+=2;
                // Single pass into element 0 of next_item, which this method does not allocate and
                // so must already exist.
                for (int i = 0; i < 1; i++)
                {
                    s_length = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    if (s_length > 0)
                    {
                        _c.next_item[i].id = GameConnectUtil.mekeString(pDat, off, s_length);
                        off += s_length;
                    }
                    _c.next_item[i].type = GameConnectUtil.d_byte2byte(pDat, off, size);
                    off++;
                    s_length = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    if (s_length > 0)
                    {
                        Int64.TryParse(GameConnectUtil.mekeString(pDat, off, s_length), out _c.next_item[i].card_id);
                        off += s_length;
                    }
                    _c.next_item[i].lv = GameConnectUtil.d_byte2short(pDat, off, size);
                    off+=2;
                    _c.next_item[i].exp = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    _c.next_item[i].value = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    s_length = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    if (s_length > 0)
                    {
                        _c.next_item[i].time = GameConnectUtil.mekeString(pDat, off, s_length);
                        off += s_length;
                    }
                    s_length = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    if (s_length > 0)
                    {
                        _c.next_item[i].text = GameConnectUtil.mekeString(pDat, off, s_length);
                        off += s_length;
                    }
                    _c.next_item[i].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size);
                    off++;
                }
                // The trailing time belongs to the reply itself, not to next_item. It comes after
                // the item's level_cap byte and uses the same length-prefix rule.
                s_length = GameConnectUtil.d_byte2int(pDat, off, size);
                off+=4;
                if (s_length > 0)
                {
                    _c.time = GameConnectUtil.mekeString(pDat, off, s_length);
                    off += s_length;
                }
                error_flag = true;
            }
            finally
            {
                if (!error_flag)
                {
                    _c = null;
                }
            }
            return _c;
        }

		/// <summary>
		/// Encodes the matchup search query: the user id only.
		/// </summary>
		public static int gameConnect_search_matchup_user_Request(byte[] pDat, int off, int size, GssProtocolBase _c)
        {
            search_matchup_user_Q _p = (search_matchup_user_Q)_c;

            off += GameConnectUtil.e_int2byte(pDat, off, size, _p.user_id);
            _p = null;
            _c = null;
            return off;
        }
        /// <summary>
        /// Decodes candidate opponents. A count byte is followed first by count flag ints and then
        /// by count user records, so flag_array[i] and matchup_user[i] correspond by index even
        /// though they sit apart in the buffer.
        /// </summary>
        public static GssProtocolBase gameConnect_search_matchup_user_Response(byte[] pDat, int off, int size)
        {
            search_matchup_user_R _c = null;
            Boolean error_flag = false;
            int s_length;
            try
            {
                _c = new search_matchup_user_R();
                _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
                off++;
                // The count is one byte, so the reply can list at most 255 candidates, and a count
                // of 0 leaves both loops empty.
                _c.num = GameConnectUtil.d_byte2byte(pDat, off, size);
                off++;
                // The array must be sized before the loop below writes into it; make_flag_array
                // takes the count just read.
                _c.make_flag_array(_c.num);
                for (int i = 0; i < _c.num; i++)
                {
                    // All flags come as one block of 4-byte ints ahead of every user record.
                    _c.flag_array[i] = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                }
                // Allocated separately from the flags, again from num, so both arrays have the
                // same length.
                _c.make_matchup_user(_c.num);
                // Each user record is 22 bytes plus the name length. For example, num 2 with names
                // "abc" and empty takes 2 + 8 + 25 + 22 = 57 bytes in all.
                for (int i = 0; i < _c.num; i++)
                {
                    _c.matchup_user[i].level = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    _c.matchup_user[i].user_id = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    s_length = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    if (s_length > 0)
                    {
                        _c.matchup_user[i].name = GameConnectUtil.mekeString(pDat, off, s_length);
                        off += s_length;
                    }
                    _c.matchup_user[i].attack = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    // unit_num and wakaba_mark are single bytes between 4-byte fields; reading
                    // either with the wrong width would shift leader_id and every later record.
                    _c.matchup_user[i].unit_num = GameConnectUtil.d_byte2byte(pDat, off, size);
                    off++;
                    _c.matchup_user[i].leader_id = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    _c.matchup_user[i].wakaba_mark = GameConnectUtil.d_byte2byte(pDat, off, size);
                    off++;
                }
                error_flag = true;
            }
            finally
            {
                if (!error_flag)
                {
                    _c = null;
                }
            }
            return _c;
        }

		/// <summary>
		/// Encodes the start of a matchup: the two user ids, a ticket string, one force block, then
		/// force_id and user_force_id. The force block holds fixed-length arrays, so its length
		/// does not depend on the data except for the strings outside it.
		/// </summary>
		public static int gameConnect_matchup_start_Request(byte[] pDat, int off, int size, GssProtocolBase _c)
        {
            matchup_start_Q _p = (matchup_start_Q)_c;

            off += GameConnectUtil.e_int2byte(pDat, off, size, _p.user_id);
            off += GameConnectUtil.e_int2byte(pDat, off, size, _p.matchup_user_id);
            // ticket_id goes through the string encoder, whose returned count covers whatever
            // prefix and payload it writes.
            off += GameConnectUtil.e_string2byte(pDat, off, size, _p.ticket_id);
            // Single pass over force[0]; force must hold at least one element.
            for (int i = 0; i < 1; i++)
            {
                // Exactly 6 unit ids are always written, so unit_ids must have at least 6 entries;
                // shorter arrays throw before anything later is written.
                for (int j = 0; j < 6; j++)
                {
                    // The value is cast to int before encoding, so the wire form is the int
                    // encoding whatever the field's declared type.
                    off += GameConnectUtil.e_int2byte(pDat, off, size, (int)_p.force[i].unit_ids[j]);
                }
                // Levels follow the ids as a separate block of 6 byte values, matched to unit_ids
                // by index.
                for (int j = 0; j < 6; j++)
                {
                    off += GameConnectUtil.e_byte2byte(pDat, off, size, _p.force[i].unit_level[j]);
                }
                // 15 character ids and then 15 character levels, the same
                // id-block-then-level-block pattern as the units.
                for (int j = 0; j < 15; j++)
                {
                    off += GameConnectUtil.e_int2byte(pDat, off, size, (int)_p.force[i].character_ids[j]);
                }
                for (int j = 0; j < 15; j++)
                {
                    off += GameConnectUtil.e_byte2byte(pDat, off, size, _p.force[i].character_level[j]);
                }
                // Six option part ids, one per unit slot, written without a cast.
                for (int j = 0; j < 6; j++)
                {
                    off += GameConnectUtil.e_int2byte(pDat, off, size, _p.force[i].option_part_ids[j]);
                }
                // The ship part mirrors the unit part: an id as int, its level as byte, its
                // character id and level, then its option part.
                off += GameConnectUtil.e_int2byte(pDat, off, size, (int)_p.force[i].ship_id);
                off += GameConnectUtil.e_byte2byte(pDat, off, size, _p.force[i].ship_level);
                off += GameConnectUtil.e_int2byte(pDat, off, size, (int)_p.force[i].ship_character_id);
                off += GameConnectUtil.e_byte2byte(pDat, off, size, _p.force[i].ship_character_level);
                off += GameConnectUtil.e_int2byte(pDat, off, size, _p.force[i].ship_option_part_id);
                off += GameConnectUtil.e_int2byte(pDat, off, size, _p.force[i].attack);
                // attack, unit_num and leader_id close the force block in this order.
                off += GameConnectUtil.e_byte2byte(pDat, off, size, _p.force[i].unit_num);
                off += GameConnectUtil.e_int2byte(pDat, off, size, (int)_p.force[i].leader_id);
            }
            // force_id and user_force_id are written after the force block, not inside it.
            off += GameConnectUtil.e_byte2byte(pDat, off, size, _p.force_id);
            off += GameConnectUtil.e_string2byte(pDat, off, size, _p.user_force_id);
            _p = null;
            _c = null;
            return off;
        }
        /// <summary>
        /// Decodes the matchup start reply, which consists of the success byte only.
        /// </summary>
        public static GssProtocolBase gameConnect_matchup_start_Response(byte[] pDat, int off, int size)
        {
            matchup_start_R _c = null;
            Boolean error_flag = false;
            try
            {
                _c = new matchup_start_R();
                _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
                off++;
                error_flag = true;
            }
            finally
            {
                if (!error_flag)
                {
                    _c = null;
                }
            }
            return _c;
        }

		/// <summary>
		/// Encodes a finished match. It writes ids and ticket, the result byte, a counted list of
		/// lost item ids, one force block given as user item id strings, the user force id, four
		/// item ids, then time and three closing byte stats.
		/// </summary>
		public static int gameConnect_matchup_result_Request(byte[] pDat, int off, int size, GssProtocolBase _c)
        {
            matchup_result_Q _p = (matchup_result_Q)_c;

            off += GameConnectUtil.e_int2byte(pDat, off, size, _p.user_id);
            off += GameConnectUtil.e_int2byte(pDat, off, size, _p.matchup_user_id);
            off += GameConnectUtil.e_string2byte(pDat, off, size, _p.ticket_id);
            // result is written as one byte directly after the ticket string.
            off += GameConnectUtil.e_byte2byte(pDat, off, size, _p.result);
            // The count byte is written before the list it describes. lost_item_id must hold at
            // least lost_item_num entries, and a count of 0 writes nothing more.
            off += GameConnectUtil.e_byte2byte(pDat, off, size, _p.lost_item_num);
            for (int i = 0; i < _p.lost_item_num; i++)
            {
                off += GameConnectUtil.e_string2byte(pDat, off, size, _p.lost_item_id[i]);
            }
            // Unlike the start message, this force block identifies every unit, character and
            // option part by a string id, so its encoded length depends on those strings.
            for (int i = 0; i < 1; i++)
            {
                for (int j = 0; j < 6; j++)
                {
                    // Fixed 6 unit, 15 character and 6 option part string ids, so the arrays need
                    // at least those lengths.
                    off += GameConnectUtil.e_string2byte(pDat, off, size, _p.force[i].unit_user_item_ids[j]);
                }
                for (int j = 0; j < 15; j++)
                {
                    off += GameConnectUtil.e_string2byte(pDat, off, size, _p.force[i].character_user_item_ids[j]);
                }
                for (int j = 0; j < 6; j++)
                {
                    off += GameConnectUtil.e_string2byte(pDat, off, size, _p.force[i].option_part_user_item_ids[j]);
                }
                off += GameConnectUtil.e_string2byte(pDat, off, size, _p.force[i].ship_user_item_id);
                off += GameConnectUtil.e_string2byte(pDat, off, size, _p.force[i].ship_character_user_item_id);
                off += GameConnectUtil.e_string2byte(pDat, off, size, _p.force[i].ship_option_part_user_item_id);
                off += GameConnectUtil.e_string2byte(pDat, off, size, _p.force[i].leader_id);
                off += GameConnectUtil.e_string2byte(pDat, off, size, _p.force[i].leader_character_id);
                off += GameConnectUtil.e_string2byte(pDat, off, size, _p.force[i].leader_option_part);
                // force_index is the only byte-sized field inside this force block; all others
                // here are strings.
                off += GameConnectUtil.e_byte2byte(pDat, off, size, _p.force[i].force_index);
                off += GameConnectUtil.e_string2byte(pDat, off, size, _p.force[i].force_id);
            }
            off += GameConnectUtil.e_string2byte(pDat, off, size, _p.user_force_id);
            // Always four item ids, so item_id needs at least four entries.
            for (int i = 0; i < 4; i++)
            {
                off += GameConnectUtil.e_int2byte(pDat, off, size, _p.item_id[i]);
            }
            // time is written as an int here, while replies above carry times as strings.
            off += GameConnectUtil.e_int2byte(pDat, off, size, _p.time);
            // skill_num, rightness and break_num end the message as three single bytes.
            off += GameConnectUtil.e_byte2byte(pDat, off, size, _p.skill_num);
            off += GameConnectUtil.e_byte2byte(pDat, off, size, _p.rightness);
            off += GameConnectUtil.e_byte2byte(pDat, off, size, _p.break_num);
            _p = null;
            _c = null;
            return off;
        }
        /// <summary>
        /// Decodes the match result reply. It reads a 15-byte fixed header, then a counted list of
        /// item records, then a counted list of card records whose reward and designation lists are
        /// counted inside each card.
        /// </summary>
        public static GssProtocolBase gameConnect_matchup_result_Response(byte[] pDat, int off, int size)
        {
            matchup_result_R _c = null;
            Boolean error_flag = false;
            int s_length;
            try
            {
                _c = new matchup_result_R();
                _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
                off++;
                _c.friend_flag = GameConnectUtil.d_byte2byte(pDat, off, size);
                off++;
                // class_point and class_point_add are 2-byte values; class_next_point and base_exp
                // that follow are 4 bytes each.
                _c.class_point = GameConnectUtil.d_byte2short(pDat, off, size);
                off+=2;
                _c.class_point_add = GameConnectUtil.d_byte2short(pDat, off, size);
                off+=2;
                _c.class_next_point = GameConnectUtil.d_byte2int(pDat, off, size);
                off+=4;
                _c.base_exp = GameConnectUtil.d_byte2int(pDat, off, size);
                off+=4;
                // One-byte item count, so at most 255 items; 0 skips straight to the card count.
                _c.num = GameConnectUtil.d_byte2byte(pDat, off, size);
                off++;
                // Sized before the loop fills it; each element is then read in the shared item
                // layout.
                _c.make_item_array(_c.num);
                for (int i = 0; i < _c.num; i++)
                {
                    s_length = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    if (s_length > 0)
                    {
                        _c.item_array[i].id = GameConnectUtil.mekeString(pDat, off, s_length);
                        off += s_length;
                    }
                    _c.item_array[i].type = GameConnectUtil.d_byte2byte(pDat, off, size);
                    off++;
                    s_length = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    if (s_length > 0)
                    {
                        Int64.TryParse(GameConnectUtil.mekeString(pDat, off, s_length), out _c.item_array[i].card_id);
                        off += s_length;
                    }
                    _c.item_array[i].lv = GameConnectUtil.d_byte2short(pDat, off, size);
                    off+=2;
                    _c.item_array[i].exp = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    _c.item_array[i].value = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    s_length = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    if (s_length > 0)
                    {
                        _c.item_array[i].time = GameConnectUtil.mekeString(pDat, off, s_length);
                        off += s_length;
                    }
                    s_length = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    if (s_length > 0)
                    {
                        _c.item_array[i].text = GameConnectUtil.mekeString(pDat, off, s_length);
                        off += s_length;
                    }
                    _c.item_array[i].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size);
                    off++;
                }
                // The card count byte comes directly after the last item's level_cap byte.
                _c.gcm_card_num = GameConnectUtil.d_byte2byte(pDat, off, size);
                off++;
                // Sizes the card list; every element is then filled field by field, including its
                // own inner arrays.
                _c.make_gcm_card_data_list(_c.gcm_card_num);
                for (int i = 0; i < _c.gcm_card_num; i++)
                {
                    s_length = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    if (s_length > 0)
                    {
                        _c.gcm_card_data_list[i].gcm_user_card_id = GameConnectUtil.mekeString(pDat, off, s_length);
                        off += s_length;
                    }
                    // state and gcm_rank_id are single bytes, followed by three length-prefixed
                    // time strings.
                    _c.gcm_card_data_list[i].state = GameConnectUtil.d_byte2byte(pDat, off, size);
                    off++;
                    _c.gcm_card_data_list[i].gcm_rank_id = GameConnectUtil.d_byte2byte(pDat, off, size);
                    off++;
                    s_length = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    if (s_length > 0)
                    {
                        _c.gcm_card_data_list[i].validity_time = GameConnectUtil.mekeString(pDat, off, s_length);
                        off += s_length;
                    }
                    s_length = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    if (s_length > 0)
                    {
                        _c.gcm_card_data_list[i].limit_time = GameConnectUtil.mekeString(pDat, off, s_length);
                        off += s_length;
                    }
                    s_length = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    if (s_length > 0)
                    {
                        _c.gcm_card_data_list[i].end_time = GameConnectUtil.mekeString(pDat, off, s_length);
                        off += s_length;
                    }
                    _c.gcm_card_data_list[i].max_retry_num = GameConnectUtil.d_byte2byte(pDat, off, size);
                    off++;
                    _c.gcm_card_data_list[i].retry_num = GameConnectUtil.d_byte2byte(pDat, off, size);
                    off++;
                    // r_num sizes three parallel reward lists, each read as a whole block. Entry j
                    // of reward_appli_item_id, reward_item_name and reward_item_num describes the
                    // same reward.
                    _c.gcm_card_data_list[i].r_num = GameConnectUtil.d_byte2byte(pDat, off, size);
                    off++;
                    // Each inner list is allocated from the count just read, immediately before
                    // its own loop.
                    _c.gcm_card_data_list[i].make_reward_appli_item_id(_c.gcm_card_data_list[i].r_num);
                    for (int j = 0; j < _c.gcm_card_data_list[i].r_num; j++)
                    {
                        _c.gcm_card_data_list[i].reward_appli_item_id[j] = GameConnectUtil.d_byte2int(pDat, off, size);
                        off+=4;
                    }
                    _c.gcm_card_data_list[i].make_reward_item_name(_c.gcm_card_data_list[i].r_num);
                    // Names can be empty. An empty name consumes only its 4-byte prefix and leaves
                    // reward_item_name[j] as allocated.
                    for (int j = 0; j < _c.gcm_card_data_list[i].r_num; j++)
                    {
                        s_length = GameConnectUtil.d_byte2int(pDat, off, size);
                        off+=4;
                        if (s_length > 0)
                        {
                            _c.gcm_card_data_list[i].reward_item_name[j] = GameConnectUtil.mekeString(pDat, off, s_length);
                            off += s_length;
                        }
                    }
                    // Reward quantities are single bytes.
                    _c.gcm_card_data_list[i].make_reward_item_num(_c.gcm_card_data_list[i].r_num);
                    for (int j = 0; j < _c.gcm_card_data_list[i].r_num; j++)
                    {
                        _c.gcm_card_data_list[i].reward_item_num[j] = GameConnectUtil.d_byte2byte(pDat, off, size);
                        off++;
                    }
                    // d_num sizes four more parallel lists: max_win, win, text and
                    // designation_array. With d_num 0, all four loops are skipped and the next
                    // card starts at the following byte.
                    _c.gcm_card_data_list[i].d_num = GameConnectUtil.d_byte2byte(pDat, off, size);
                    off++;
                    // max_win and win are one byte per entry, read as two separate blocks.
                    _c.gcm_card_data_list[i].make_max_win(_c.gcm_card_data_list[i].d_num);
                    for (int j = 0; j < _c.gcm_card_data_list[i].d_num; j++)
                    {
                        _c.gcm_card_data_list[i].max_win[j] = GameConnectUtil.d_byte2byte(pDat, off, size);
                        off++;
                    }
                    _c.gcm_card_data_list[i].make_win(_c.gcm_card_data_list[i].d_num);
                    for (int j = 0; j < _c.gcm_card_data_list[i].d_num; j++)
                    {
                        _c.gcm_card_data_list[i].win[j] = GameConnectUtil.d_byte2byte(pDat, off, size);
                        off++;
                    }
                    // One length-prefixed text per entry.
                    _c.gcm_card_data_list[i].make_text(_c.gcm_card_data_list[i].d_num);
                    for (int j = 0; j < _c.gcm_card_data_list[i].d_num; j++)
                    {
                        s_length = GameConnectUtil.d_byte2int(pDat, off, size);
                        off+=4;
                        if (s_length > 0)
                        {
                            _c.gcm_card_data_list[i].text[j] = GameConnectUtil.mekeString(pDat, off, s_length);
                            off += s_length;
                        }
                    }
                    // Each designation carries its own count byte followed by that many 4-byte
                    // ids. For example, a card with r_num 2, d_num 1, one designation with num 3
                    // and all strings empty takes 21 + 18 + 1 + 6 + 13 = 59 bytes.
                    _c.gcm_card_data_list[i].make_designation_array(_c.gcm_card_data_list[i].d_num);
                    for (int j = 0; j < _c.gcm_card_data_list[i].d_num; j++)
                    {
                        _c.gcm_card_data_list[i].designation_array[j].num = GameConnectUtil.d_byte2byte(pDat, off, size);
                        off++;
                        // Allocation uses the designation's own num, which is read just before, so
                        // the innermost loop writes into a correctly sized array.
                        _c.gcm_card_data_list[i].designation_array[j].make_appli_item_id(_c.gcm_card_data_list[i].designation_array[j].num);
                        for (int k = 0; k < _c.gcm_card_data_list[i].designation_array[j].num; k++)
                        {
                            _c.gcm_card_data_list[i].designation_array[j].appli_item_id[k] = GameConnectUtil.d_byte2int(pDat, off, size);
                            off+=4;
                        }
                    }
                }
                error_flag = true;
            }
            finally
            {
                if (!error_flag)
                {
                    _c = null;
                }
            }
            return _c;
        }

		/// <summary>
		/// Encodes a force lookup for several users: a count byte followed by that many user ids.
		/// user_id_array must hold at least num entries, and num 0 sends the count alone.
		/// </summary>
		public static int gameConnect_get_matchup_force_Request(byte[] pDat, int off, int size, GssProtocolBase _c)
        {
            get_matchup_force_Q _p = (get_matchup_force_Q)_c;

            off += GameConnectUtil.e_byte2byte(pDat, off, size, _p.num);
            for (int i = 0; i < _p.num; i++)
            {
                off += GameConnectUtil.e_int2byte(pDat, off, size, _p.user_id_array[i]);
            }
            _p = null;
            _c = null;
            return off;
        }
        /// <summary>
        /// Decodes one force record per requested user. Each record has a fixed size of 171 bytes,
        /// so a reply with num 2 is 2 + 342 = 344 bytes.
        /// </summary>
        public static GssProtocolBase gameConnect_get_matchup_force_Response(byte[] pDat, int off, int size)
        {
            get_matchup_force_R _c = null;
            Boolean error_flag = false;
            try
            {
                _c = new get_matchup_force_R();
                _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
                off++;
                _c.num = GameConnectUtil.d_byte2byte(pDat, off, size);
                off++;
                // Sizes force_info_array from the count; the fixed inner arrays of 6 and 15
                // entries are indexed below without being allocated here, so they must already
                // exist on each element.
                _c.make_force_info_array(_c.num);
                for (int i = 0; i < _c.num; i++)
                {
                    // Five 4-byte ship fields open each record: id, level, character id, character
                    // exp and option part.
                    _c.force_info_array[i].ship_id = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    _c.force_info_array[i].ship_level = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    _c.force_info_array[i].ship_character_id_array = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    _c.force_info_array[i].ship_character_exp_array = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    _c.force_info_array[i].ship_option_part_id = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    // Unit ids are 4 bytes each, but unit levels in the next loop are 2 bytes
                    // each.
                    for (int j = 0; j < 6; j++)
                    {
                        _c.force_info_array[i].unit_id_array[j] = GameConnectUtil.d_byte2int(pDat, off, size);
                        off+=4;
                    }
                    for (int j = 0; j < 6; j++)
                    {
                        _c.force_info_array[i].unit_level_array[j] = GameConnectUtil.d_byte2short(pDat, off, size);
                        off+=2;
                    }
                    for (int j = 0; j < 6; j++)
                    {
                        _c.force_info_array[i].unit_option_part_id_array[j] = GameConnectUtil.d_byte2int(pDat, off, size);
                        off+=4;
                    }
                    // 15 character ids as ints, then 15 character exp values as 2-byte shorts.
                    for (int j = 0; j < 15; j++)
                    {
                        _c.force_info_array[i].character_id_array[j] = GameConnectUtil.d_byte2int(pDat, off, size);
                        off+=4;
                    }
                    for (int j = 0; j < 15; j++)
                    {
                        _c.force_info_array[i].character_exp_array[j] = GameConnectUtil.d_byte2short(pDat, off, size);
                        off+=2;
                    }
                    // rightness is the single closing byte. It brings the record to 20 + 24 + 12 +
                    // 24 + 60 + 30 + 1 = 171 bytes.
                    _c.force_info_array[i].rightness = GameConnectUtil.d_byte2byte(pDat, off, size);
                    off++;
                }
                error_flag = true;
            }
            finally
            {
                if (!error_flag)
                {
                    _c = null;
                }
            }
            return _c;
        }

		/// <summary>
		/// Encodes the base level-up check: user id, then ticket string.
		/// </summary>
		public static int gameConnect_check_base_levelup_Request(byte[] pDat, int off, int size, GssProtocolBase _c)
        {
            check_base_levelup_Q _p = (check_base_levelup_Q)_c;

            off += GameConnectUtil.e_int2byte(pDat, off, size, _p.user_id);
            off += GameConnectUtil.e_string2byte(pDat, off, size, _p.ticket_id);
            _p = null;
            _c = null;
            return off;
        }
        /// <summary>
        /// Decodes the level-up check reply: success, a level_up byte, a 2-byte list count, then
        /// that many item records in the shared layout.
        /// </summary>
        public static GssProtocolBase gameConnect_check_base_levelup_Response(byte[] pDat, int off, int size)
        {
            check_base_levelup_R _c = null;
            Boolean error_flag = false;
            int s_length;
            try
            {
                _c = new check_base_levelup_R();
                _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
                off++;
                _c.level_up = GameConnectUtil.d_byte2byte(pDat, off, size);
                off++;
                // The list count is 2 bytes here, whereas most other counts in this file are 1
                // byte.
                _c.list_num = GameConnectUtil.d_byte2short(pDat, off, size);
                off+=2;
                // The list is allocated before any record is read; the loop below assumes one
                // element per index.
                _c.make_list_array(_c.list_num);
                for (int i = 0; i < _c.list_num; i++)
                {
                    s_length = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    if (s_length > 0)
                    {
                        _c.list_array[i].id = GameConnectUtil.mekeString(pDat, off, s_length);
                        off += s_length;
                    }
                    _c.list_array[i].type = GameConnectUtil.d_byte2byte(pDat, off, size);
                    off++;
                    s_length = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    if (s_length > 0)
                    {
                        Int64.TryParse(GameConnectUtil.mekeString(pDat, off, s_length), out _c.list_array[i].card_id);
                        off += s_length;
                    }
                    _c.list_array[i].lv = GameConnectUtil.d_byte2short(pDat, off, size);
                    off+=2;
                    _c.list_array[i].exp = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    _c.list_array[i].value = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    s_length = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    if (s_length > 0)
                    {
                        _c.list_array[i].time = GameConnectUtil.mekeString(pDat, off, s_length);
                        off += s_length;
                    }
                    s_length = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    if (s_length > 0)
                    {
                        _c.list_array[i].text = GameConnectUtil.mekeString(pDat, off, s_length);
                        off += s_length;
                    }
                    _c.list_array[i].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size);
                    off++;
                }
                error_flag = true;
            }
            finally
            {
                if (!error_flag)
                {
                    _c = null;
                }
            }
            return _c;
        }

		/// <summary>
		/// Encodes the performance check query with the same user id and ticket layout as the
		/// level-up check.
		/// </summary>
		public static int gameConnect_check_performance_Request(byte[] pDat, int off, int size, GssProtocolBase _c)
        {
            check_performance_Q _p = (check_performance_Q)_c;

            off += GameConnectUtil.e_int2byte(pDat, off, size, _p.user_id);
            off += GameConnectUtil.e_string2byte(pDat, off, size, _p.ticket_id);
            _p = null;
            _c = null;
            return off;
        }
        /// <summary>
        /// Decodes performance results. It reads a 2-byte count, then that many names, that many
        /// exp ints and that many capital ints as three separate columns. The level-up block
        /// follows in the same shape as the level-up check reply.
        /// </summary>
        public static GssProtocolBase gameConnect_check_performance_Response(byte[] pDat, int off, int size)
        {
            check_performance_R _c = null;
            Boolean error_flag = false;
            int s_length;
            try
            {
                _c = new check_performance_R();
                _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
                off++;
                // Counts the name, exp and capital entries alike; all three columns share it.
                _c.num = GameConnectUtil.d_byte2short(pDat, off, size);
                off+=2;
                // The columns are parallel, so name[i], exp[i] and capital[i] describe one entry.
                // For example, num 2 with names "a" and "bc" puts level_up at 1 + 2 + 11 + 8 + 8 =
                // 30 bytes past off.
                _c.make_name(_c.num);
                for (int i = 0; i < _c.num; i++)
                {
                    s_length = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    if (s_length > 0)
                    {
                        _c.name[i] = GameConnectUtil.mekeString(pDat, off, s_length);
                        off += s_length;
                    }
                }
                // The exp column starts only after every name has been read.
                _c.make_exp(_c.num);
                for (int i = 0; i < _c.num; i++)
                {
                    _c.exp[i] = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                }
                // The capital column follows all exp values.
                _c.make_capital(_c.num);
                for (int i = 0; i < _c.num; i++)
                {
                    _c.capital[i] = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                }
                // From here the layout equals the level-up check reply minus its success byte.
                _c.level_up = GameConnectUtil.d_byte2byte(pDat, off, size);
                off++;
                // list_num is read separately from num and can differ from it.
                _c.list_num = GameConnectUtil.d_byte2short(pDat, off, size);
                off+=2;
                _c.make_list_array(_c.list_num);
                for (int i = 0; i < _c.list_num; i++)
                {
                    s_length = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    if (s_length > 0)
                    {
                        _c.list_array[i].id = GameConnectUtil.mekeString(pDat, off, s_length);
                        off += s_length;
                    }
                    _c.list_array[i].type = GameConnectUtil.d_byte2byte(pDat, off, size);
                    off++;
                    s_length = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    if (s_length > 0)
                    {
                        Int64.TryParse(GameConnectUtil.mekeString(pDat, off, s_length), out _c.list_array[i].card_id);
                        off += s_length;
                    }
                    _c.list_array[i].lv = GameConnectUtil.d_byte2short(pDat, off, size);
                    off+=2;
                    _c.list_array[i].exp = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    _c.list_array[i].value = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    s_length = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    if (s_length > 0)
                    {
                        _c.list_array[i].time = GameConnectUtil.mekeString(pDat, off, s_length);
                        off += s_length;
                    }
                    s_length = GameConnectUtil.d_byte2int(pDat, off, size);
                    off+=4;
                    if (s_length > 0)
                    {
                        _c.list_array[i].text = GameConnectUtil.mekeString(pDat, off, s_length);
                        off += s_length;
                    }
                    _c.list_array[i].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size);
                    off++;
                }
                error_flag = true;
            }
            finally
            {
                if (!error_flag)
                {
                    _c = null;
                }
            }
            return _c;
        }

}
}
