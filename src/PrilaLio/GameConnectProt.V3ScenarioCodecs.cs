/*
 * Serializes request objects into a byte buffer and parses byte buffers into response objects for
 * the v3 calls: scenario end, continue, chance-item refresh, scenario command data, BP max
 * extension, multiplay room creation, friend and guest forces, and photon data. Each request
 * writer casts its GssProtocolBase to the matching _Q type and appends fields through
 * GameConnectUtil e_* helpers, each of which reports how many bytes it added. Each writer returns
 * the offset just past its last byte. Each response reader builds its _R type field by field,
 * moving off by 1 for a byte, 2 for a short and 4 for an int, and reads strings as a 4-byte length
 * followed by that many bytes. Counts read from the stream are passed to make_* calls before the
 * loops fill the arrays, so the field order here must match the peer's byte layout exactly.
 */
using UnityEngine;
using PrilaLio.GameConnect;


namespace PrilaLio {
    public partial class GameConnectProt : MonoBehaviour {
		/// <summary>
		/// Writes the scenario result starting at off and returns off plus the total bytes written,
		/// so the caller gets an end position rather than a length. Each variable-length list is
		/// written as a byte count followed by that many entries, and the loops use the same *_num
		/// field to decide how many array entries to send, so every array must hold at least that
		/// many elements. Example: update_unit_num 2 writes one count byte and then two unit
		/// records of ten fields each.
		/// </summary>
		public static int gameConnect_v3_scenario_end_Request(byte[] pDat, int off, int size, GssProtocolBase _c){
			int ret;
			// The explicit cast throws InvalidCastException if _c is another request type, so the
			// dispatcher must pair this writer with a v3_scenario_end_Q.
			v3_scenario_end_Q ss = (v3_scenario_end_Q)_c;
			// ret accumulates the bytes written; every call passes off+ret, so fields are laid out
			// back to back with no padding.
			ret=0;

			ret += GameConnectUtil.e_int2byte(pDat, off+ret, size, ss.user_id);
			ret += GameConnectUtil.e_string2byte(pDat, off+ret, size, ss.ticket_id);
			ret += GameConnectUtil.e_byte2byte(pDat, off+ret, size, ss.clear);
			ret += GameConnectUtil.e_string2byte(pDat, off+ret, size, ss.scenario_id);
			// The count goes out before its records, so on the wire each list is self-describing
			// and a reader can size its array first.
			ret += GameConnectUtil.e_byte2byte(pDat, off+ret, size, ss.update_unit_num);
			for(int i=0; i<ss.update_unit_num; i++){
				ret += GameConnectUtil.e_string2byte(pDat, off+ret, size, ss.update_unit_array[i].user_item_id);
				ret += GameConnectUtil.e_int2byte(pDat, off+ret, size, ss.update_unit_array[i].unit_id);
				ret += GameConnectUtil.e_short2byte(pDat, off+ret, size, ss.update_unit_array[i].unit_level);
				ret += GameConnectUtil.e_byte2byte(pDat, off+ret, size, ss.update_unit_array[i].unit_lasting);
				ret += GameConnectUtil.e_int2byte(pDat, off+ret, size, ss.update_unit_array[i].unit_exp);
				ret += GameConnectUtil.e_byte2byte(pDat, off+ret, size, ss.update_unit_array[i].level_cap);
				ret += GameConnectUtil.e_byte2byte(pDat, off+ret, size, ss.update_unit_array[i].new_flag);
				ret += GameConnectUtil.e_byte2byte(pDat, off+ret, size, ss.update_unit_array[i].develop_flag);
				ret += GameConnectUtil.e_byte2byte(pDat, off+ret, size, ss.update_unit_array[i].lock_flag);
				ret += GameConnectUtil.e_short2byte(pDat, off+ret, size, ss.update_unit_array[i].status);
			}
			// Ship records have the same ten-field shape and order as unit records, with
			// battle_ship_* values in place of unit_*.
			ret += GameConnectUtil.e_byte2byte(pDat, off+ret, size, ss.update_ship_num);
			for(int i=0; i<ss.update_ship_num; i++){
				ret += GameConnectUtil.e_string2byte(pDat, off+ret, size, ss.update_ship_array[i].user_item_id);
				ret += GameConnectUtil.e_int2byte(pDat, off+ret, size, ss.update_ship_array[i].battle_ship_id);
				ret += GameConnectUtil.e_short2byte(pDat, off+ret, size, ss.update_ship_array[i].battle_ship_level);
				ret += GameConnectUtil.e_byte2byte(pDat, off+ret, size, ss.update_ship_array[i].battle_ship_lasting);
				ret += GameConnectUtil.e_int2byte(pDat, off+ret, size, ss.update_ship_array[i].battle_ship_exp);
				ret += GameConnectUtil.e_byte2byte(pDat, off+ret, size, ss.update_ship_array[i].level_cap);
				ret += GameConnectUtil.e_byte2byte(pDat, off+ret, size, ss.update_ship_array[i].new_flag);
				ret += GameConnectUtil.e_byte2byte(pDat, off+ret, size, ss.update_ship_array[i].develop_flag);
				ret += GameConnectUtil.e_byte2byte(pDat, off+ret, size, ss.update_ship_array[i].lock_flag);
				ret += GameConnectUtil.e_short2byte(pDat, off+ret, size, ss.update_ship_array[i].status);
			}
			ret += GameConnectUtil.e_byte2byte(pDat, off+ret, size, ss.update_character_num);
			// Character records carry nine fields, one fewer than units and ships: there is no
			// develop_flag between new_flag and lock_flag.
			for(int i=0; i<ss.update_character_num; i++){
				ret += GameConnectUtil.e_string2byte(pDat, off+ret, size, ss.update_character_array[i].user_item_id);
				ret += GameConnectUtil.e_int2byte(pDat, off+ret, size, ss.update_character_array[i].character_id);
				ret += GameConnectUtil.e_short2byte(pDat, off+ret, size, ss.update_character_array[i].character_level);
				ret += GameConnectUtil.e_byte2byte(pDat, off+ret, size, ss.update_character_array[i].character_lasting);
				ret += GameConnectUtil.e_int2byte(pDat, off+ret, size, ss.update_character_array[i].character_exp);
				ret += GameConnectUtil.e_byte2byte(pDat, off+ret, size, ss.update_character_array[i].level_cap);
				ret += GameConnectUtil.e_byte2byte(pDat, off+ret, size, ss.update_character_array[i].new_flag);
				ret += GameConnectUtil.e_byte2byte(pDat, off+ret, size, ss.update_character_array[i].lock_flag);
				ret += GameConnectUtil.e_short2byte(pDat, off+ret, size, ss.update_character_array[i].status);
			}
			// Lost items are bare strings after a byte count, with no per-entry fields.
			ret += GameConnectUtil.e_byte2byte(pDat, off+ret, size, ss.lost_item_num);
			for(int i=0; i<ss.lost_item_num; i++){
				ret += GameConnectUtil.e_string2byte(pDat, off+ret, size, ss.lost_item_id[i]);
			}
			// item_id is written as exactly four strings with no count on the wire, so the array
			// must hold at least four entries and the reader must know the fixed length.
			for(int i=0; i<4; i++){
				ret += GameConnectUtil.e_string2byte(pDat, off+ret, size, ss.item_id[i]);
			}
			// Each force is a fixed block: 6 unit ids, 15 character ids and 6 option part ids,
			// then the ship, ship character, ship option part and three leader strings, the
			// force_index byte and force_id. This is the same per-force layout the friend and
			// guest force readers below parse.
			ret += GameConnectUtil.e_byte2byte(pDat, off+ret, size, ss.force_num);
			for(int i=0; i<ss.force_num; i++){
				for(int j=0; j<6; j++){
					ret += GameConnectUtil.e_string2byte(pDat, off+ret, size, ss.force[i].unit_user_item_ids[j]);
				}
				for(int j=0; j<15; j++){
					ret += GameConnectUtil.e_string2byte(pDat, off+ret, size, ss.force[i].character_user_item_ids[j]);
				}
				for(int j=0; j<6; j++){
					ret += GameConnectUtil.e_string2byte(pDat, off+ret, size, ss.force[i].option_part_user_item_ids[j]);
				}
				ret += GameConnectUtil.e_string2byte(pDat, off+ret, size, ss.force[i].ship_user_item_id);
				ret += GameConnectUtil.e_string2byte(pDat, off+ret, size, ss.force[i].ship_character_user_item_id);
				ret += GameConnectUtil.e_string2byte(pDat, off+ret, size, ss.force[i].ship_option_part_user_item_id);
				ret += GameConnectUtil.e_string2byte(pDat, off+ret, size, ss.force[i].leader_id);
				ret += GameConnectUtil.e_string2byte(pDat, off+ret, size, ss.force[i].leader_character_id);
				ret += GameConnectUtil.e_string2byte(pDat, off+ret, size, ss.force[i].leader_option_part);
				ret += GameConnectUtil.e_byte2byte(pDat, off+ret, size, ss.force[i].force_index);
				ret += GameConnectUtil.e_string2byte(pDat, off+ret, size, ss.force[i].force_id);
			}
			// Battle statistics follow as fixed-width fields with no count, so their widths alone
			// determine where the command list starts.
			ret += GameConnectUtil.e_int2byte(pDat, off+ret, size, ss.time);
			ret += GameConnectUtil.e_short2byte(pDat, off+ret, size, ss.break_num);
			ret += GameConnectUtil.e_int2byte(pDat, off+ret, size, ss.break_time);
			ret += GameConnectUtil.e_int2byte(pDat, off+ret, size, ss.damage);
			ret += GameConnectUtil.e_int2byte(pDat, off+ret, size, ss.damage_num);
			ret += GameConnectUtil.e_byte2byte(pDat, off+ret, size, ss.os_type);
			// Command ids are 4-byte ints after a 1-byte count.
			ret += GameConnectUtil.e_byte2byte(pDat, off+ret, size, ss.command_id_array_num);
			for(int i=0; i<ss.command_id_array_num; i++){
				ret += GameConnectUtil.e_int2byte(pDat, off+ret, size, ss.command_id_array[i]);
			}
			ret += GameConnectUtil.e_byte2byte(pDat, off+ret, size, ss.drop_trophy_pos_id_num);
			for(int i=0; i<ss.drop_trophy_pos_id_num; i++){
				ret += GameConnectUtil.e_string2byte(pDat, off+ret, size, ss.drop_trophy_pos_id[i]);
			}
			// check_sum is sent as a plain string after the lists; nothing in this writer computes
			// it.
			ret += GameConnectUtil.e_string2byte(pDat, off+ret, size, ss.check_sum);
			ret += GameConnectUtil.e_string2byte(pDat, off+ret, size, ss.multiplay_room_id);
			ret += GameConnectUtil.e_string2byte(pDat, off+ret, size, ss.multiplay_room_name);
			ret += GameConnectUtil.e_int2byte(pDat, off+ret, size, ss.multiplay_host_user_id);
			// The multiplayer section closes the message: room id, room name, host user id, then a
			// byte count and that many user ids as ints.
			ret += GameConnectUtil.e_byte2byte(pDat, off+ret, size, ss.multiplay_user_num);
			for(int i=0; i<ss.multiplay_user_num; i++){
				ret += GameConnectUtil.e_int2byte(pDat, off+ret, size, ss.multiplay_user_ids[i]);
			}
			// Clearing the locals leaves the caller's request object untouched; only the returned
			// offset reports progress.
			ss=null; _c=null;
			return off+ret;
		}
		/// <summary>
		/// Parses the scenario end result from off. After the success byte come three lists, each a
		/// byte count followed by records of one shape: a length-prefixed appli_item_id, a 2-byte
		/// item_type, a 4-byte num and a 1-byte new_flag. A record takes 11 bytes when its string
		/// length is 0 and 11 plus that length otherwise.
		/// </summary>
		public static GssProtocolBase gameConnect_v3_scenario_end_Response(byte[] pDat, int off, int size){
			bool fRet;
			int w;
			v3_scenario_end_R ret=null;
			fRet = false;
			// If any read throws, fRet stays false and the finally clears the local ret; the
			// exception itself still propagates to the caller.
			try{
				ret = new v3_scenario_end_R();
				ret.success = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				ret.first_clear_reward_num = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				// make_first_clear_reward_array receives the count just read and must provide that
				// many non-null records, because the loop writes into each record's fields
				// directly.
				ret.make_first_clear_reward_array(ret.first_clear_reward_num);
				for(int i=0; i<ret.first_clear_reward_num; i++){
					// The string length w is read first; when w is 0 or negative no string bytes
					// are consumed and appli_item_id keeps its default. Example: w = 5 moves off
					// by 4 + 5, then the short, int and byte move it 7 more, 16 bytes for the
					// record.
					w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					if(w > 0){
						ret.first_clear_reward_array[i].appli_item_id = GameConnectUtil.mekeString(pDat, off, w);
						off+=w;
					}
					ret.first_clear_reward_array[i].item_type = GameConnectUtil.d_byte2short(pDat, off, size);off += 2;
					ret.first_clear_reward_array[i].num = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					ret.first_clear_reward_array[i].new_flag = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				}
				// Trophies use the same record shape as the first clear rewards and start right
				// after the last reward record.
				ret.trophy_num = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				ret.make_trophy_array(ret.trophy_num);
				for(int i=0; i<ret.trophy_num; i++){
					w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					if(w > 0){
						ret.trophy_array[i].appli_item_id = GameConnectUtil.mekeString(pDat, off, w);
						off+=w;
					}
					ret.trophy_array[i].item_type = GameConnectUtil.d_byte2short(pDat, off, size);off += 2;
					ret.trophy_array[i].num = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					ret.trophy_array[i].new_flag = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				}
				// The command list is the last block; the reader does not compare the final off
				// with size.
				ret.command_num = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				ret.make_command_array(ret.command_num);
				for(int i=0; i<ret.command_num; i++){
					w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					if(w > 0){
						ret.command_array[i].appli_item_id = GameConnectUtil.mekeString(pDat, off, w);
						off+=w;
					}
					ret.command_array[i].item_type = GameConnectUtil.d_byte2short(pDat, off, size);off += 2;
					ret.command_array[i].num = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					ret.command_array[i].new_flag = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				}
				// fRet is set only after the last field is read, so a response built only partway
				// is never returned as a result.
				fRet = true;
			}finally{
				if(!fRet){ ret=null; }
			}
			return ret;
		}
		/// <summary>
		/// Writes user_id, ticket_id, the type byte and scenario_id in that order and returns the
		/// end offset.
		/// </summary>
		public static int gameConnect_v3_continue_Request(byte[] pDat, int off, int size, GssProtocolBase _c){
			int ret;
			v3_continue_Q ss = (v3_continue_Q)_c;
			ret=0;

			ret += GameConnectUtil.e_int2byte(pDat, off+ret, size, ss.user_id);
			ret += GameConnectUtil.e_string2byte(pDat, off+ret, size, ss.ticket_id);
			ret += GameConnectUtil.e_byte2byte(pDat, off+ret, size, ss.type);
			ret += GameConnectUtil.e_string2byte(pDat, off+ret, size, ss.scenario_id);
			ss=null; _c=null;
			return off+ret;
		}
		/// <summary>
		/// Reads a fixed 6-byte layout: the success byte, a 4-byte gp and a 1-byte num; there are
		/// no strings or lists.
		/// </summary>
		public static GssProtocolBase gameConnect_v3_continue_Response(byte[] pDat, int off, int size){
			bool fRet;
			v3_continue_R ret=null;
			fRet = false;
			try{
				ret = new v3_continue_R();
				ret.success = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				ret.gp = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
				ret.num = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				fRet = true;
			}finally{
				if(!fRet){ ret=null; }
			}
			return ret;
		}
		/// <summary>
		/// Writes only user_id and ticket_id.
		/// </summary>
		public static int gameConnect_v3_refresh_chance_item_Request(byte[] pDat, int off, int size, GssProtocolBase _c){
			int ret;
			v3_refresh_chance_item_Q ss = (v3_refresh_chance_item_Q)_c;
			ret=0;

			ret += GameConnectUtil.e_int2byte(pDat, off+ret, size, ss.user_id);
			ret += GameConnectUtil.e_string2byte(pDat, off+ret, size, ss.ticket_id);
			ss=null; _c=null;
			return off+ret;
		}
		/// <summary>
		/// Reads a byte-counted item list with the same record shape as the scenario end rewards,
		/// then one BP block.
		/// </summary>
		public static GssProtocolBase gameConnect_v3_refresh_chance_item_Response(byte[] pDat, int off, int size){
			bool fRet;
			int w;
			v3_refresh_chance_item_R ret=null;
			fRet = false;
			try{
				ret = new v3_refresh_chance_item_R();
				ret.success = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				ret.num = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				ret.make_item_data(ret.num);
				for(int i=0; i<ret.num; i++){
					w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					if(w > 0){
						ret.item_data[i].appli_item_id = GameConnectUtil.mekeString(pDat, off, w);
						off+=w;
					}
					ret.item_data[i].item_type = GameConnectUtil.d_byte2short(pDat, off, size);off += 2;
					ret.item_data[i].num = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					ret.item_data[i].new_flag = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				}
				// The loop runs exactly once and bp_data gets no make_ call here, so the response
				// object must already hold bp_data[0] when constructed. The BP block is bp_max and
				// bp_now as shorts followed by a length-prefixed bp_max_time string, 8 bytes in
				// total when the string is empty.
				for(int i=0; i<1; i++){
					ret.bp_data[i].bp_max = GameConnectUtil.d_byte2short(pDat, off, size);off += 2;
					ret.bp_data[i].bp_now = GameConnectUtil.d_byte2short(pDat, off, size);off += 2;
					w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					if(w > 0){
						ret.bp_data[i].bp_max_time = GameConnectUtil.mekeString(pDat, off, w);
						off+=w;
					}
				}
				fRet = true;
			}finally{
				if(!fRet){ ret=null; }
			}
			return ret;
		}
		/// <summary>
		/// Sends only appli_scenario_id; unlike the other writers here, no user_id or ticket_id is
		/// written.
		/// </summary>
		public static int gameConnect_v3_get_scenario_command_data_Request(byte[] pDat, int off, int size, GssProtocolBase _c){
			int ret;
			v3_get_scenario_command_data_Q ss = (v3_get_scenario_command_data_Q)_c;
			ret=0;

			ret += GameConnectUtil.e_string2byte(pDat, off+ret, size, ss.appli_scenario_id);
			ss=null; _c=null;
			return off+ret;
		}
		/// <summary>
		/// Unlike the byte counts elsewhere, the record count here is a 4-byte int, so it is
		/// checked before any array is allocated.
		/// </summary>
		public static GssProtocolBase gameConnect_v3_get_scenario_command_data_Response(byte[] pDat, int off, int size){
			bool fRet;
			int w;
			v3_get_scenario_command_data_R ret=null;
			fRet = false;
			try{
				ret = new v3_get_scenario_command_data_R();
				ret.success = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				ret.num = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
				// 37 is the smallest size a record can take: five 4-byte ints, five 4-byte string
				// lengths, two shorts and one byte, with every string empty. Example: with 100
				// bytes left after the count, 100 / 37 = 2, so num up to 2 passes and 3 or a
				// negative value returns null before allocation.
				if(ret.num < 0 || ret.num > (pDat.Length - off) / 37){
					return null;
				}
				ret.make_scenario_command_data(ret.num);
				for(int i=0; i<ret.num; i++){
					// Each record interleaves ints and shorts with five length-prefixed strings;
					// off moves past a string's bytes only when its length is positive.
					ret.scenario_command_data[i].scenario_command_id = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					if(w > 0){
						ret.scenario_command_data[i].appli_scenario_id = GameConnectUtil.mekeString(pDat, off, w);
						off+=w;
					}
					ret.scenario_command_data[i].command_id = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					if(w > 0){
						ret.scenario_command_data[i].command_description = GameConnectUtil.mekeString(pDat, off, w);
						off+=w;
					}
					w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					if(w > 0){
						ret.scenario_command_data[i].time_limit = GameConnectUtil.mekeString(pDat, off, w);
						off+=w;
					}
					w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					if(w > 0){
						ret.scenario_command_data[i].target_appli_item_id = GameConnectUtil.mekeString(pDat, off, w);
						off+=w;
					}
					// down_count is a 2-byte short placed between two strings, so its position
					// depends on the length of target_appli_item_id.
					ret.scenario_command_data[i].down_count = GameConnectUtil.d_byte2short(pDat, off, size);off += 2;
					w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					if(w > 0){
						ret.scenario_command_data[i].appli_item_id = GameConnectUtil.mekeString(pDat, off, w);
						off+=w;
					}
					ret.scenario_command_data[i].num = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					ret.scenario_command_data[i].order = GameConnectUtil.d_byte2short(pDat, off, size);off += 2;
					ret.scenario_command_data[i].active_flag = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				}
				fRet = true;
			}finally{
				if(!fRet){ ret=null; }
			}
			return ret;
		}
		/// <summary>
		/// Writes user_id and ticket_id, the same layout as the chance-item refresh request.
		/// </summary>
		public static int gameConnect_v3_extend_user_bp_max_Request(byte[] pDat, int off, int size, GssProtocolBase _c){
			int ret;
			v3_extend_user_bp_max_Q ss = (v3_extend_user_bp_max_Q)_c;
			ret=0;

			ret += GameConnectUtil.e_int2byte(pDat, off+ret, size, ss.user_id);
			ret += GameConnectUtil.e_string2byte(pDat, off+ret, size, ss.ticket_id);
			ss=null; _c=null;
			return off+ret;
		}
		/// <summary>
		/// Reads success, a 4-byte money value, then the same single BP block as the chance-item
		/// refresh; bp_data[0] must already exist after construction.
		/// </summary>
		public static GssProtocolBase gameConnect_v3_extend_user_bp_max_Response(byte[] pDat, int off, int size){
			bool fRet;
			int w;
			v3_extend_user_bp_max_R ret=null;
			fRet = false;
			try{
				ret = new v3_extend_user_bp_max_R();
				ret.success = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				ret.money = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
				for(int i=0; i<1; i++){
					ret.bp_data[i].bp_max = GameConnectUtil.d_byte2short(pDat, off, size);off += 2;
					ret.bp_data[i].bp_now = GameConnectUtil.d_byte2short(pDat, off, size);off += 2;
					w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					if(w > 0){
						ret.bp_data[i].bp_max_time = GameConnectUtil.mekeString(pDat, off, w);
						off+=w;
					}
				}
				fRet = true;
			}finally{
				if(!fRet){ ret=null; }
			}
			return ret;
		}
		/// <summary>
		/// Writes only user_id.
		/// </summary>
		public static int gameConnect_v3_create_multiplay_room_Request(byte[] pDat, int off, int size, GssProtocolBase _c){
			int ret;
			v3_create_multiplay_room_Q ss = (v3_create_multiplay_room_Q)_c;
			ret=0;

			ret += GameConnectUtil.e_int2byte(pDat, off+ret, size, ss.user_id);
			ss=null; _c=null;
			return off+ret;
		}
		/// <summary>
		/// Reads success and then one length-prefixed multiplay_room_id; a length of 0 or less
		/// leaves the id at its default.
		/// </summary>
		public static GssProtocolBase gameConnect_v3_create_multiplay_room_Response(byte[] pDat, int off, int size){
			bool fRet;
			int w;
			v3_create_multiplay_room_R ret=null;
			fRet = false;
			try{
				ret = new v3_create_multiplay_room_R();
				ret.success = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
				if(w > 0){
					ret.multiplay_room_id = GameConnectUtil.mekeString(pDat, off, w);
					off+=w;
				}
				fRet = true;
			}finally{
				if(!fRet){ ret=null; }
			}
			return ret;
		}
		/// <summary>
		/// Writes only user_id.
		/// </summary>
		public static int gameConnect_v3_get_friend_force_Request(byte[] pDat, int off, int size, GssProtocolBase _c){
			int ret;
			v3_get_friend_force_Q ss = (v3_get_friend_force_Q)_c;
			ret=0;

			ret += GameConnectUtil.e_int2byte(pDat, off+ret, size, ss.user_id);
			ss=null; _c=null;
			return off+ret;
		}
		/// <summary>
		/// Reads num friends as parallel arrays sent one column at a time: all ids, then all names,
		/// then all forces, then gj_info bytes, wakaba_mark bytes and login_time strings. Every
		/// column is built from the same num, so index i in each array refers to the same friend,
		/// and a column read out of order would shift off for every later read.
		/// </summary>
		public static GssProtocolBase gameConnect_v3_get_friend_force_Response(byte[] pDat, int off, int size){
			bool fRet;
			int w;
			v3_get_friend_force_R ret=null;
			fRet = false;
			try{
				ret = new v3_get_friend_force_R();
				ret.success = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				ret.num = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				ret.make_friend_id(ret.num);
				for(int i=0; i<ret.num; i++){
					ret.friend_id[i] = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
				}
				ret.make_friend_name(ret.num);
				for(int i=0; i<ret.num; i++){
					w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					if(w > 0){
						ret.friend_name[i] = GameConnectUtil.mekeString(pDat, off, w);
						off+=w;
					}
				}
				ret.make_force(ret.num);
				// Each force is 27 strings in three fixed groups, six more strings, the
				// force_index byte and force_id. That is 33 length fields of 4 bytes plus 1 byte,
				// so 133 bytes minimum when every string is empty.
				for(int i=0; i<ret.num; i++){
					for(int j=0; j<6; j++){
						w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
						if(w > 0){
							ret.force[i].unit_user_item_ids[j] = GameConnectUtil.mekeString(pDat, off, w);
							off+=w;
						}
					}
					for(int j=0; j<15; j++){
						w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
						if(w > 0){
							ret.force[i].character_user_item_ids[j] = GameConnectUtil.mekeString(pDat, off, w);
							off+=w;
						}
					}
					for(int j=0; j<6; j++){
						w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
						if(w > 0){
							ret.force[i].option_part_user_item_ids[j] = GameConnectUtil.mekeString(pDat, off, w);
							off+=w;
						}
					}
					w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					if(w > 0){
						ret.force[i].ship_user_item_id = GameConnectUtil.mekeString(pDat, off, w);
						off+=w;
					}
					w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					if(w > 0){
						ret.force[i].ship_character_user_item_id = GameConnectUtil.mekeString(pDat, off, w);
						off+=w;
					}
					w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					if(w > 0){
						ret.force[i].ship_option_part_user_item_id = GameConnectUtil.mekeString(pDat, off, w);
						off+=w;
					}
					w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					if(w > 0){
						ret.force[i].leader_id = GameConnectUtil.mekeString(pDat, off, w);
						off+=w;
					}
					w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					if(w > 0){
						ret.force[i].leader_character_id = GameConnectUtil.mekeString(pDat, off, w);
						off+=w;
					}
					w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					if(w > 0){
						ret.force[i].leader_option_part = GameConnectUtil.mekeString(pDat, off, w);
						off+=w;
					}
					ret.force[i].force_index = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
					w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					if(w > 0){
						ret.force[i].force_id = GameConnectUtil.mekeString(pDat, off, w);
						off+=w;
					}
				}
				// gj_info and wakaba_mark are one byte per friend and come after all forces.
				ret.make_gj_info(ret.num);
				for(int i=0; i<ret.num; i++){
					ret.gj_info[i] = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				}
				ret.make_wakaba_mark(ret.num);
				for(int i=0; i<ret.num; i++){
					ret.wakaba_mark[i] = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				}
				ret.make_login_time(ret.num);
				for(int i=0; i<ret.num; i++){
					w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					if(w > 0){
						ret.login_time[i] = GameConnectUtil.mekeString(pDat, off, w);
						off+=w;
					}
				}
				fRet = true;
			}finally{
				if(!fRet){ ret=null; }
			}
			return ret;
		}
		/// <summary>
		/// Writes only user_id.
		/// </summary>
		public static int gameConnect_v3_get_guest_force_Request(byte[] pDat, int off, int size, GssProtocolBase _c){
			int ret;
			v3_get_guest_force_Q ss = (v3_get_guest_force_Q)_c;
			ret=0;

			ret += GameConnectUtil.e_int2byte(pDat, off+ret, size, ss.user_id);
			ss=null; _c=null;
			return off+ret;
		}
		/// <summary>
		/// Uses the friend force reader's column-wise layout in a different order: ids, forces,
		/// names, sub_character_id_array as ints, wakaba_mark, then login_time. There is no gj_info
		/// column, so the two readers cannot share a block order.
		/// </summary>
		public static GssProtocolBase gameConnect_v3_get_guest_force_Response(byte[] pDat, int off, int size){
			bool fRet;
			int w;
			v3_get_guest_force_R ret=null;
			fRet = false;
			try{
				ret = new v3_get_guest_force_R();
				ret.success = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				ret.num = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				ret.make_guest_id(ret.num);
				for(int i=0; i<ret.num; i++){
					ret.guest_id[i] = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
				}
				// Each guest force has the same 133-byte-minimum layout as a friend force.
				ret.make_force(ret.num);
				for(int i=0; i<ret.num; i++){
					for(int j=0; j<6; j++){
						w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
						if(w > 0){
							ret.force[i].unit_user_item_ids[j] = GameConnectUtil.mekeString(pDat, off, w);
							off+=w;
						}
					}
					for(int j=0; j<15; j++){
						w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
						if(w > 0){
							ret.force[i].character_user_item_ids[j] = GameConnectUtil.mekeString(pDat, off, w);
							off+=w;
						}
					}
					for(int j=0; j<6; j++){
						w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
						if(w > 0){
							ret.force[i].option_part_user_item_ids[j] = GameConnectUtil.mekeString(pDat, off, w);
							off+=w;
						}
					}
					w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					if(w > 0){
						ret.force[i].ship_user_item_id = GameConnectUtil.mekeString(pDat, off, w);
						off+=w;
					}
					w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					if(w > 0){
						ret.force[i].ship_character_user_item_id = GameConnectUtil.mekeString(pDat, off, w);
						off+=w;
					}
					w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					if(w > 0){
						ret.force[i].ship_option_part_user_item_id = GameConnectUtil.mekeString(pDat, off, w);
						off+=w;
					}
					w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					if(w > 0){
						ret.force[i].leader_id = GameConnectUtil.mekeString(pDat, off, w);
						off+=w;
					}
					w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					if(w > 0){
						ret.force[i].leader_character_id = GameConnectUtil.mekeString(pDat, off, w);
						off+=w;
					}
					w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					if(w > 0){
						ret.force[i].leader_option_part = GameConnectUtil.mekeString(pDat, off, w);
						off+=w;
					}
					ret.force[i].force_index = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
					w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					if(w > 0){
						ret.force[i].force_id = GameConnectUtil.mekeString(pDat, off, w);
						off+=w;
					}
				}
				ret.make_guest_name(ret.num);
				for(int i=0; i<ret.num; i++){
					w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					if(w > 0){
						ret.guest_name[i] = GameConnectUtil.mekeString(pDat, off, w);
						off+=w;
					}
				}
				ret.make_sub_character_id_array(ret.num);
				for(int i=0; i<ret.num; i++){
					ret.sub_character_id_array[i] = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
				}
				ret.make_wakaba_mark(ret.num);
				for(int i=0; i<ret.num; i++){
					ret.wakaba_mark[i] = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				}
				ret.make_login_time(ret.num);
				for(int i=0; i<ret.num; i++){
					w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
					if(w > 0){
						ret.login_time[i] = GameConnectUtil.mekeString(pDat, off, w);
						off+=w;
					}
				}
				fRet = true;
			}finally{
				if(!fRet){ ret=null; }
			}
			return ret;
		}
		/// <summary>
		/// Writes only user_id.
		/// </summary>
		public static int gameConnect_v3_get_photon_data_Request(byte[] pDat, int off, int size, GssProtocolBase _c){
			int ret;
			v3_get_photon_data_Q ss = (v3_get_photon_data_Q)_c;
			ret=0;

			ret += GameConnectUtil.e_int2byte(pDat, off+ret, size, ss.user_id);
			ss=null; _c=null;
			return off+ret;
		}
		/// <summary>
		/// Reads the success and type bytes, then app_id and server_address as length-prefixed
		/// strings, a 2-byte port_number, a protocol byte and a length-prefixed text. Example: an
		/// app_id of length 10 and an empty server_address move off by 2 + 4 + 10 + 4 = 20 before
		/// the port is read.
		/// </summary>
		public static GssProtocolBase gameConnect_v3_get_photon_data_Response(byte[] pDat, int off, int size){
			bool fRet;
			int w;
			v3_get_photon_data_R ret=null;
			fRet = false;
			try{
				ret = new v3_get_photon_data_R();
				ret.success = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				ret.type = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
				if(w > 0){
					ret.app_id = GameConnectUtil.mekeString(pDat, off, w);
					off+=w;
				}
				w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
				if(w > 0){
					ret.server_address = GameConnectUtil.mekeString(pDat, off, w);
					off+=w;
				}
				ret.port_number = GameConnectUtil.d_byte2short(pDat, off, size);off += 2;
				ret.protocol = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				w = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
				if(w > 0){
					ret.text = GameConnectUtil.mekeString(pDat, off, w);
					off+=w;
				}
				fRet = true;
			}finally{
				if(!fRet){ ret=null; }
			}
			return ret;
		}
    }
}
