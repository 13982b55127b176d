/*
 * Encodes requests and decodes responses for a group of v3 server calls: player save data, the
 * tutorial end flag, tutorial progress, the task list, owned items and unit master data. Each call
 * has a pair of methods. The _Request method casts the generic protocol object to its query type
 * and writes its fields into pDat starting at off. The _Response method builds the matching result
 * object by reading fields from pDat in a fixed order. The only position tracking is the local
 * off, so fields must be written and read in exact wire order, and one wrong width shifts every
 * later field. Arrays are preceded by a count, and each array's make_ helper is called with that
 * count before the loop fills it.
 */
using UnityEngine;

namespace PrilaLio
{
    public partial class GameConnectProt : MonoBehaviour
    {
        // ユーザーステータス取得
        public static int gameConnect_v3_load_player_list_ace_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
        {
            // The cast throws InvalidCastException if the caller passes a different protocol
            // object. This query carries only user_id, written as an int.
            GameConnectProt.v3_load_player_list_ace_Q p = (GameConnectProt.v3_load_player_list_ace_Q)_c;
            // off grows by whatever e_int2byte returns, and size is passed through with it, so the
            // returned off is the position just past user_id.
            off += GameConnectUtil.e_int2byte(pDat, off, size, p.user_id);
            // These assignments clear only the local references; the caller's query object is
            // unchanged.
            p = null;
            _c = null;
            return off; //変更した所要サイズ（int）を返します
        }

        public static GameConnect.GssProtocolBase gameConnect_v3_load_player_list_ace_Response(byte[] pDat, int off, int size)
        {
            // success starts false and is set true only after the last field has been read. The
            // finally block uses it to decide whether p is cleared.
            bool success = false;
            int siz;
            GameConnectProt.v3_load_player_list_ace_R p = null;

            try
            {
                // The object is built before any read so that the make_ helpers and nested arrays
                // exist for the loops below.
                p = new GameConnectProt.v3_load_player_list_ace_R();
                // Every response here begins with a one-byte success value. off is then advanced
                // by hand after each read: 1 for a byte, 2 for a short, 4 for an int, matching the
                // widths the d_ readers consume.
                p.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1; 
		// The bound is a fixed 1, so only player_save_data[0] is filled. That element must already
		// exist on the freshly constructed response object before this loop runs.
		for(int i_player_save_data = 0; i_player_save_data < 1; i_player_save_data++){
			// The unit count is 2 bytes. It both sizes the array through make_unit_save_array_ace
			// and bounds the next loop, so the make call must come first.
			p.player_save_data[i_player_save_data].unit_num_ace = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
			p.player_save_data[i_player_save_data].make_unit_save_array_ace(p.player_save_data[i_player_save_data].unit_num_ace);
			for(int j_unit_save_array_ace = 0; j_unit_save_array_ace < p.player_save_data[i_player_save_data].unit_num_ace; j_unit_save_array_ace++){
				// Strings are length-prefixed: a 4-byte length, then that many bytes, which
				// mekeString turns into a string using siz rather than size. A length of 5
				// consumes 9 bytes in total. A length of 0 or less consumes only the 4-byte prefix
				// and leaves user_item_id at its default.
				siz = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
				if(siz > 0){
					// off moves by exactly siz after the string, so the next field starts right
					// after the string bytes.
					p.player_save_data[i_player_save_data].unit_save_array_ace[j_unit_save_array_ace].user_item_id = GameConnectUtil.mekeString(pDat, off, siz); off += siz;
				}
				siz = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
				if(siz > 0){
					p.player_save_data[i_player_save_data].unit_save_array_ace[j_unit_save_array_ace].unit_id = GameConnectUtil.mekeString(pDat, off, siz); off += siz;
				}
				// Fixed-width stats follow: a 2-byte level, a 4-byte core value, then eight 2-byte
				// add_ values from add_hp through add_speed, 22 bytes in all.
				p.player_save_data[i_player_save_data].unit_save_array_ace[j_unit_save_array_ace].unit_level = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
				p.player_save_data[i_player_save_data].unit_save_array_ace[j_unit_save_array_ace].unit_use_core = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; 
				p.player_save_data[i_player_save_data].unit_save_array_ace[j_unit_save_array_ace].add_hp = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
				p.player_save_data[i_player_save_data].unit_save_array_ace[j_unit_save_array_ace].add_short_power = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
				p.player_save_data[i_player_save_data].unit_save_array_ace[j_unit_save_array_ace].add_middle_power = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
				p.player_save_data[i_player_save_data].unit_save_array_ace[j_unit_save_array_ace].add_long_power = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
				p.player_save_data[i_player_save_data].unit_save_array_ace[j_unit_save_array_ace].add_defense = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
				p.player_save_data[i_player_save_data].unit_save_array_ace[j_unit_save_array_ace].add_hit_score = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
				p.player_save_data[i_player_save_data].unit_save_array_ace[j_unit_save_array_ace].add_response = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
				p.player_save_data[i_player_save_data].unit_save_array_ace[j_unit_save_array_ace].add_speed = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
				// The weapon count is one byte, so at most 255 weapon ids can follow, each a
				// length-prefixed string.
				p.player_save_data[i_player_save_data].unit_save_array_ace[j_unit_save_array_ace].default_weapon_num = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1; 
				// The helper is called with the count just read, before the inner loop writes into
				// default_weapon_appli_item_ids.
				p.player_save_data[i_player_save_data].unit_save_array_ace[j_unit_save_array_ace].make_default_weapon_appli_item_ids(p.player_save_data[i_player_save_data].unit_save_array_ace[j_unit_save_array_ace].default_weapon_num);
				for(int k_default_weapon_appli_item_ids = 0; k_default_weapon_appli_item_ids < p.player_save_data[i_player_save_data].unit_save_array_ace[j_unit_save_array_ace].default_weapon_num; k_default_weapon_appli_item_ids++){
					siz = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
					if(siz > 0){
						p.player_save_data[i_player_save_data].unit_save_array_ace[j_unit_save_array_ace].default_weapon_appli_item_ids[k_default_weapon_appli_item_ids] = GameConnectUtil.mekeString(pDat, off, siz); off += siz;
					}
				}
				// deathblow_id sits between the weapon list and the ability list. Moving this read
				// changes where every later unit field is taken from.
				p.player_save_data[i_player_save_data].unit_save_array_ace[j_unit_save_array_ace].deathblow_id = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; 
				// Ability ids use a different layout from the weapon ids: a one-byte count, then
				// plain 4-byte ints with no length prefix. Three abilities therefore take 1 + 12 =
				// 13 bytes.
				p.player_save_data[i_player_save_data].unit_save_array_ace[j_unit_save_array_ace].v3_ability_id_num = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1; 
				p.player_save_data[i_player_save_data].unit_save_array_ace[j_unit_save_array_ace].make_v3_ability_ids(p.player_save_data[i_player_save_data].unit_save_array_ace[j_unit_save_array_ace].v3_ability_id_num);
				for(int l_v3_ability_ids = 0; l_v3_ability_ids < p.player_save_data[i_player_save_data].unit_save_array_ace[j_unit_save_array_ace].v3_ability_id_num; l_v3_ability_ids++){
					p.player_save_data[i_player_save_data].unit_save_array_ace[j_unit_save_array_ace].v3_ability_ids[l_v3_ability_ids] = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; 
				}
				// Each unit entry ends with v3_suicide_id (4 bytes), level_cap, new_flag and
				// lock_flag (one byte each) and a 2-byte status, a 9-byte tail.
				p.player_save_data[i_player_save_data].unit_save_array_ace[j_unit_save_array_ace].v3_suicide_id = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; 
				p.player_save_data[i_player_save_data].unit_save_array_ace[j_unit_save_array_ace].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1; 
				p.player_save_data[i_player_save_data].unit_save_array_ace[j_unit_save_array_ace].new_flag = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1; 
				p.player_save_data[i_player_save_data].unit_save_array_ace[j_unit_save_array_ace].lock_flag = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1; 
				p.player_save_data[i_player_save_data].unit_save_array_ace[j_unit_save_array_ace].status = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
			}
			// The character count is read only after every unit entry has been consumed, so any
			// misread inside the unit loop also corrupts this count.
			p.player_save_data[i_player_save_data].character_num_ace = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
			p.player_save_data[i_player_save_data].make_character_save_array_ace(p.player_save_data[i_player_save_data].character_num_ace);
			// Each character entry starts, like a unit entry, with two length-prefixed strings:
			// user_item_id and character_id.
			for(int j_character_save_array_ace = 0; j_character_save_array_ace < p.player_save_data[i_player_save_data].character_num_ace; j_character_save_array_ace++){
				siz = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
				if(siz > 0){
					p.player_save_data[i_player_save_data].character_save_array_ace[j_character_save_array_ace].user_item_id = GameConnectUtil.mekeString(pDat, off, siz); off += siz;
				}
				siz = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
				if(siz > 0){
					p.player_save_data[i_player_save_data].character_save_array_ace[j_character_save_array_ace].character_id = GameConnectUtil.mekeString(pDat, off, siz); off += siz;
				}
				// Characters use a shorter stat layout than units: a 2-byte level, a 4-byte core
				// value and only five add_ shorts (short, middle, long, defense, response). There
				// is no add_hp, add_hit_score or add_speed, so the unit layout here would read 6
				// bytes too far.
				p.player_save_data[i_player_save_data].character_save_array_ace[j_character_save_array_ace].character_level = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
				p.player_save_data[i_player_save_data].character_save_array_ace[j_character_save_array_ace].character_use_core = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; 
				p.player_save_data[i_player_save_data].character_save_array_ace[j_character_save_array_ace].add_short_power = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
				p.player_save_data[i_player_save_data].character_save_array_ace[j_character_save_array_ace].add_middle_power = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
				p.player_save_data[i_player_save_data].character_save_array_ace[j_character_save_array_ace].add_long_power = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
				p.player_save_data[i_player_save_data].character_save_array_ace[j_character_save_array_ace].add_defense = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
				p.player_save_data[i_player_save_data].character_save_array_ace[j_character_save_array_ace].add_response = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
				// Skill combination ids and the full-time skill ids after them are both one-byte
				// counts of length-prefixed strings, each sized by its own make_ call.
				p.player_save_data[i_player_save_data].character_save_array_ace[j_character_save_array_ace].skill_combination_num = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1; 
				p.player_save_data[i_player_save_data].character_save_array_ace[j_character_save_array_ace].make_skill_combination_appli_item_ids(p.player_save_data[i_player_save_data].character_save_array_ace[j_character_save_array_ace].skill_combination_num);
				for(int k_skill_combination_appli_item_ids = 0; k_skill_combination_appli_item_ids < p.player_save_data[i_player_save_data].character_save_array_ace[j_character_save_array_ace].skill_combination_num; k_skill_combination_appli_item_ids++){
					siz = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
					if(siz > 0){
						p.player_save_data[i_player_save_data].character_save_array_ace[j_character_save_array_ace].skill_combination_appli_item_ids[k_skill_combination_appli_item_ids] = GameConnectUtil.mekeString(pDat, off, siz); off += siz;
					}
				}
				p.player_save_data[i_player_save_data].character_save_array_ace[j_character_save_array_ace].fulltime_skill_num = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1; 
				// Unlike the unit ability ids, full-time skills are strings, so each one costs 4
				// bytes plus its length.
				p.player_save_data[i_player_save_data].character_save_array_ace[j_character_save_array_ace].make_fulltime_skill_ids(p.player_save_data[i_player_save_data].character_save_array_ace[j_character_save_array_ace].fulltime_skill_num);
				for(int l_fulltime_skill_ids = 0; l_fulltime_skill_ids < p.player_save_data[i_player_save_data].character_save_array_ace[j_character_save_array_ace].fulltime_skill_num; l_fulltime_skill_ids++){
					siz = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
					if(siz > 0){
						p.player_save_data[i_player_save_data].character_save_array_ace[j_character_save_array_ace].fulltime_skill_ids[l_fulltime_skill_ids] = GameConnectUtil.mekeString(pDat, off, siz); off += siz;
					}
				}
				// Characters carry no deathblow_id. After the skill lists comes the same 9-byte
				// tail as units: suicide id, three flag bytes and status.
				p.player_save_data[i_player_save_data].character_save_array_ace[j_character_save_array_ace].v3_suicide_id = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; 
				p.player_save_data[i_player_save_data].character_save_array_ace[j_character_save_array_ace].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1; 
				p.player_save_data[i_player_save_data].character_save_array_ace[j_character_save_array_ace].new_flag = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1; 
				p.player_save_data[i_player_save_data].character_save_array_ace[j_character_save_array_ace].lock_flag = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1; 
				p.player_save_data[i_player_save_data].character_save_array_ace[j_character_save_array_ace].status = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
			}
			// This one-byte count sizes two parallel arrays. The wire carries all item app ids
			// first, then all 2-byte item values, not id/value pairs. With a count of 2 that is
			// two length-prefixed strings followed by 4 bytes of shorts.
			p.player_save_data[i_player_save_data].item_save_num_ace = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1; 
			p.player_save_data[i_player_save_data].make_item_save_app_id_array_ace(p.player_save_data[i_player_save_data].item_save_num_ace);
			for(int j_item_save_app_id_array_ace = 0; j_item_save_app_id_array_ace < p.player_save_data[i_player_save_data].item_save_num_ace; j_item_save_app_id_array_ace++){
				siz = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
				if(siz > 0){
					p.player_save_data[i_player_save_data].item_save_app_id_array_ace[j_item_save_app_id_array_ace] = GameConnectUtil.mekeString(pDat, off, siz); off += siz;
				}
			}
			// Uses the same item_save_num_ace as the id array above, so index j in both arrays
			// refers to the same item.
			p.player_save_data[i_player_save_data].make_item_save_array_ace(p.player_save_data[i_player_save_data].item_save_num_ace);
			for(int j_item_save_array_ace = 0; j_item_save_array_ace < p.player_save_data[i_player_save_data].item_save_num_ace; j_item_save_array_ace++){
				p.player_save_data[i_player_save_data].item_save_array_ace[j_item_save_array_ace] = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
			}
			// The force count is 2 bytes. Each force entry is built from fixed-size slot lists
			// that have no count on the wire.
			p.player_save_data[i_player_save_data].force_num_ace = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
			p.player_save_data[i_player_save_data].make_force_data_ace(p.player_save_data[i_player_save_data].force_num_ace);
			for(int j_force_data_ace = 0; j_force_data_ace < p.player_save_data[i_player_save_data].force_num_ace; j_force_data_ace++){
				// Each force has exactly 6 unit slot ids, then 15 character slot ids, then 6
				// option part ids, each a length-prefixed string. A zero-length slot still costs
				// its 4-byte prefix, so with every slot empty these lists take 27 × 4 = 108 bytes.
				for(int k_unit_user_item_ids = 0; k_unit_user_item_ids < 6; k_unit_user_item_ids++){
					siz = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
					if(siz > 0){
						p.player_save_data[i_player_save_data].force_data_ace[j_force_data_ace].unit_user_item_ids[k_unit_user_item_ids] = GameConnectUtil.mekeString(pDat, off, siz); off += siz;
					}
				}
				// The bound 15 is fixed in code and must match the wire layout. Changing it shifts
				// every later field of the force.
				for(int k_character_user_item_ids = 0; k_character_user_item_ids < 15; k_character_user_item_ids++){
					siz = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
					if(siz > 0){
						p.player_save_data[i_player_save_data].force_data_ace[j_force_data_ace].character_user_item_ids[k_character_user_item_ids] = GameConnectUtil.mekeString(pDat, off, siz); off += siz;
					}
				}
				for(int k_option_part_user_item_ids = 0; k_option_part_user_item_ids < 6; k_option_part_user_item_ids++){
					siz = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
					if(siz > 0){
						p.player_save_data[i_player_save_data].force_data_ace[j_force_data_ace].option_part_user_item_ids[k_option_part_user_item_ids] = GameConnectUtil.mekeString(pDat, off, siz); off += siz;
					}
				}
				// Six single length-prefixed strings follow: ship, ship character, ship option
				// part, leader id, leader character and leader option part.
				siz = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
				if(siz > 0){
					p.player_save_data[i_player_save_data].force_data_ace[j_force_data_ace].ship_user_item_id = GameConnectUtil.mekeString(pDat, off, siz); off += siz;
				}
				siz = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
				if(siz > 0){
					p.player_save_data[i_player_save_data].force_data_ace[j_force_data_ace].ship_character_user_item_id = GameConnectUtil.mekeString(pDat, off, siz); off += siz;
				}
				siz = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
				if(siz > 0){
					p.player_save_data[i_player_save_data].force_data_ace[j_force_data_ace].ship_option_part_user_item_id = GameConnectUtil.mekeString(pDat, off, siz); off += siz;
				}
				siz = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
				if(siz > 0){
					p.player_save_data[i_player_save_data].force_data_ace[j_force_data_ace].leader_id = GameConnectUtil.mekeString(pDat, off, siz); off += siz;
				}
				siz = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
				if(siz > 0){
					p.player_save_data[i_player_save_data].force_data_ace[j_force_data_ace].leader_character_id = GameConnectUtil.mekeString(pDat, off, siz); off += siz;
				}
				siz = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
				if(siz > 0){
					p.player_save_data[i_player_save_data].force_data_ace[j_force_data_ace].leader_option_part = GameConnectUtil.mekeString(pDat, off, siz); off += siz;
				}
				// force_index is a single byte placed between leader_option_part and force_id. It
				// is the only non-string field in a force entry.
				p.player_save_data[i_player_save_data].force_data_ace[j_force_data_ace].force_index = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1; 
				siz = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
				if(siz > 0){
					p.player_save_data[i_player_save_data].force_data_ace[j_force_data_ace].force_id = GameConnectUtil.mekeString(pDat, off, siz); off += siz;
				}
			}
			// Special weapons close the save block: a 2-byte count, then per entry two strings,
			// new_flag and lock_flag bytes, and a 2-byte status.
			p.player_save_data[i_player_save_data].special_weapon_num = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
			p.player_save_data[i_player_save_data].make_special_weapon_save_array(p.player_save_data[i_player_save_data].special_weapon_num);
			for(int j_special_weapon_save_array = 0; j_special_weapon_save_array < p.player_save_data[i_player_save_data].special_weapon_num; j_special_weapon_save_array++){
				siz = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
				if(siz > 0){
					p.player_save_data[i_player_save_data].special_weapon_save_array[j_special_weapon_save_array].user_item_id = GameConnectUtil.mekeString(pDat, off, siz); off += siz;
				}
				siz = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
				if(siz > 0){
					p.player_save_data[i_player_save_data].special_weapon_save_array[j_special_weapon_save_array].appli_item_id = GameConnectUtil.mekeString(pDat, off, siz); off += siz;
				}
				p.player_save_data[i_player_save_data].special_weapon_save_array[j_special_weapon_save_array].new_flag = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1; 
				p.player_save_data[i_player_save_data].special_weapon_save_array[j_special_weapon_save_array].lock_flag = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1; 
				p.player_save_data[i_player_save_data].special_weapon_save_array[j_special_weapon_save_array].status = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
			}
		}

                // This is reached only when every read above has returned. It is set last so that
                // an exception anywhere in the loops leaves it false.
                success = true;
            }
            finally
            {
                // If an exception escaped the try, p is cleared here and the exception continues
                // to the caller. On normal completion the decoded object is returned.
                if (success == false)
                {
                    p = null;
                }
            }
            return p;
        }

        // 家庭用split_v3_Chapter全クリアメッセージ表示
        public static int gameConnect_v3_get_tutorial_end_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
        {
            // Same shape as the player list request: the query's user_id written as one int.
            GameConnectProt.v3_get_tutorial_end_Q p = (GameConnectProt.v3_get_tutorial_end_Q)_c;
            off += GameConnectUtil.e_int2byte(pDat, off, size, p.user_id);
            p = null;
            _c = null;
            return off; //変更した所要サイズ（int）を返します
        }

        public static GameConnect.GssProtocolBase gameConnect_v3_get_tutorial_end_Response(byte[] pDat, int off, int size)
        {
            bool success = false;
            GameConnectProt.v3_get_tutorial_end_R p = null;

            try
            {
                p = new GameConnectProt.v3_get_tutorial_end_R();
                // The whole response is 2 bytes: a success byte followed by a one-byte flag.
                p.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1; 
		p.flag = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1; 

                success = true;
            }
            finally
            {
                if (success == false)
                {
                    p = null;
                }
            }
            return p;
        }

        // 家庭用split_v3_Chapter全クリアフラグ設定
        public static int gameConnect_v3_tutorial_end_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
        {
            GameConnectProt.v3_tutorial_end_Q p = (GameConnectProt.v3_tutorial_end_Q)_c;
            off += GameConnectUtil.e_int2byte(pDat, off, size, p.user_id);
            // Fields are written strictly in the order user_id, ticket_id, flag, each call
            // starting where the previous one stopped. The string width is whatever e_string2byte
            // reports through its return value.
            off += GameConnectUtil.e_string2byte(pDat, off, size, p.ticket_id);
            off += GameConnectUtil.e_byte2byte(pDat, off, size, p.flag);
            p = null;
            _c = null;
            return off; //変更した所要サイズ（int）を返します
        }

        public static GameConnect.GssProtocolBase gameConnect_v3_tutorial_end_Response(byte[] pDat, int off, int size)
        {
            bool success = false;
            GameConnectProt.v3_tutorial_end_R p = null;

            try
            {
                p = new GameConnectProt.v3_tutorial_end_R();
                // Only the success byte is decoded for this call.
                p.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1; 

                success = true;
            }
            finally
            {
                if (success == false)
                {
                    p = null;
                }
            }
            return p;
        }

        // v3_tasks取得
        public static int gameConnect_v3_load_task_list_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
        {
            GameConnectProt.v3_load_task_list_Q p = (GameConnectProt.v3_load_task_list_Q)_c;
            // The task list request sends just the 4-byte user id.
            off += GameConnectUtil.e_int2byte(pDat, off, size, p.user_id);
            p = null;
            _c = null;
            return off; //変更した所要サイズ（int）を返します
        }

        public static GameConnect.GssProtocolBase gameConnect_v3_load_task_list_Response(byte[] pDat, int off, int size)
        {
            bool success = false;
            int siz;
            GameConnectProt.v3_load_task_list_R p = null;

            try
            {
                p = new GameConnectProt.v3_load_task_list_R();
                p.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1; 
		// The task count is 2 bytes. Each task starts with a length-prefixed task_id and a
		// one-byte type.
		p.task_num = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
		p.make_v3_task_data_array(p.task_num);
		for(int i_v3_task_data_array = 0; i_v3_task_data_array < p.task_num; i_v3_task_data_array++){
			siz = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
			if(siz > 0){
				p.v3_task_data_array[i_v3_task_data_array].task_id = GameConnectUtil.mekeString(pDat, off, siz); off += siz;
			}
			p.v3_task_data_array[i_v3_task_data_array].type = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1; 
			// material_array_num sizes two arrays read back to back: all material ids as strings,
			// then all use counts as 2-byte values. Index j in each array describes the same
			// material.
			p.v3_task_data_array[i_v3_task_data_array].material_array_num = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
			p.v3_task_data_array[i_v3_task_data_array].make_material_appli_item_id_array(p.v3_task_data_array[i_v3_task_data_array].material_array_num);
			for(int j_material_appli_item_id_array = 0; j_material_appli_item_id_array < p.v3_task_data_array[i_v3_task_data_array].material_array_num; j_material_appli_item_id_array++){
				siz = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
				if(siz > 0){
					p.v3_task_data_array[i_v3_task_data_array].material_appli_item_id_array[j_material_appli_item_id_array] = GameConnectUtil.mekeString(pDat, off, siz); off += siz;
				}
			}
			// The second make_ call reuses the material count, so both arrays have the same
			// length.
			p.v3_task_data_array[i_v3_task_data_array].make_use_material_num_array(p.v3_task_data_array[i_v3_task_data_array].material_array_num);
			for(int j_use_material_num_array = 0; j_use_material_num_array < p.v3_task_data_array[i_v3_task_data_array].material_array_num; j_use_material_num_array++){
				p.v3_task_data_array[i_v3_task_data_array].use_material_num_array[j_use_material_num_array] = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
			}
			// gaining_item_array_num sizes three arrays, each read in full before the next: item
			// app ids (strings), item counts (shorts) and user item ids (strings). With a count of
			// 2 and every id 4 characters long, the three runs take 16, 4 and 16 bytes.
			p.v3_task_data_array[i_v3_task_data_array].gaining_item_array_num = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
			p.v3_task_data_array[i_v3_task_data_array].make_gaining_item_appli_item_id_array(p.v3_task_data_array[i_v3_task_data_array].gaining_item_array_num);
			for(int j_gaining_item_appli_item_id_array = 0; j_gaining_item_appli_item_id_array < p.v3_task_data_array[i_v3_task_data_array].gaining_item_array_num; j_gaining_item_appli_item_id_array++){
				siz = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
				if(siz > 0){
					p.v3_task_data_array[i_v3_task_data_array].gaining_item_appli_item_id_array[j_gaining_item_appli_item_id_array] = GameConnectUtil.mekeString(pDat, off, siz); off += siz;
				}
			}
			p.v3_task_data_array[i_v3_task_data_array].make_gaining_item_num_array(p.v3_task_data_array[i_v3_task_data_array].gaining_item_array_num);
			for(int j_gaining_item_num_array = 0; j_gaining_item_num_array < p.v3_task_data_array[i_v3_task_data_array].gaining_item_array_num; j_gaining_item_num_array++){
				p.v3_task_data_array[i_v3_task_data_array].gaining_item_num_array[j_gaining_item_num_array] = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
			}
			p.v3_task_data_array[i_v3_task_data_array].make_gaining_user_item_id_array(p.v3_task_data_array[i_v3_task_data_array].gaining_item_array_num);
			for(int j_gaining_user_item_id_array = 0; j_gaining_user_item_id_array < p.v3_task_data_array[i_v3_task_data_array].gaining_item_array_num; j_gaining_user_item_id_array++){
				siz = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
				if(siz > 0){
					p.v3_task_data_array[i_v3_task_data_array].gaining_user_item_id_array[j_gaining_user_item_id_array] = GameConnectUtil.mekeString(pDat, off, siz); off += siz;
				}
			}
			// end_time arrives as a length-prefixed string rather than a number. It keeps its
			// default when the length is 0.
			siz = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
			if(siz > 0){
				p.v3_task_data_array[i_v3_task_data_array].end_time = GameConnectUtil.mekeString(pDat, off, siz); off += siz;
			}
		}

                success = true;
            }
            finally
            {
                if (success == false)
                {
                    p = null;
                }
            }
            return p;
        }

        // 所持アイテムデータ－リストロード
        public static int gameConnect_v3_load_item_list_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
        {
            GameConnectProt.v3_load_item_list_Q p = (GameConnectProt.v3_load_item_list_Q)_c;
            off += GameConnectUtil.e_int2byte(pDat, off, size, p.user_id);
            // num is written as 2 bytes and decides how many ids follow. user_item_ids needs at
            // least num entries, or indexing it throws.
            off += GameConnectUtil.e_short2byte(pDat, off, size, p.num);
            for(int l_user_item_ids = 0; l_user_item_ids < p.num; l_user_item_ids++){
                off += GameConnectUtil.e_string2byte(pDat, off, size, p.user_item_ids[l_user_item_ids]);
            }
            p = null;
            _c = null;
            return off; //変更した所要サイズ（int）を返します
        }

        public static GameConnect.GssProtocolBase gameConnect_v3_load_item_list_Response(byte[] pDat, int off, int size)
        {
            bool success = false;
            int siz;
            GameConnectProt.v3_load_item_list_R p = null;

            try
            {
                p = new GameConnectProt.v3_load_item_list_R();
                p.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1; 
		// The item count is 2 bytes. Each entry is a length-prefixed user_item_id, a 4-byte num, a
		// length-prefixed item_id and a one-byte new_flag. For ids of 3 and 5 characters, one
		// entry takes 4+3+4+4+5+1 = 21 bytes.
		p.num = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
		p.make_item_array(p.num);
		for(int i_item_array = 0; i_item_array < p.num; i_item_array++){
			siz = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
			if(siz > 0){
				p.item_array[i_item_array].user_item_id = GameConnectUtil.mekeString(pDat, off, siz); off += siz;
			}
			p.item_array[i_item_array].num = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; 
			siz = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
			if(siz > 0){
				p.item_array[i_item_array].item_id = GameConnectUtil.mekeString(pDat, off, siz); off += siz;
			}
			p.item_array[i_item_array].new_flag = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1; 
		}

                success = true;
            }
            finally
            {
                if (success == false)
                {
                    p = null;
                }
            }
            return p;
        }

        // 所持アイテムデータ－リストロード(上限関係なく全て)
        public static int gameConnect_v3_load_all_item_list_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
        {
            // Unlike v3_load_item_list, this request sends only the user id and no list of item
            // ids.
            GameConnectProt.v3_load_all_item_list_Q p = (GameConnectProt.v3_load_all_item_list_Q)_c;
            off += GameConnectUtil.e_int2byte(pDat, off, size, p.user_id);
            p = null;
            _c = null;
            return off; //変更した所要サイズ（int）を返します
        }

        public static GameConnect.GssProtocolBase gameConnect_v3_load_all_item_list_Response(byte[] pDat, int off, int size)
        {
            bool success = false;
            int siz;
            GameConnectProt.v3_load_all_item_list_R p = null;

            try
            {
                p = new GameConnectProt.v3_load_all_item_list_R();
                p.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1; 
		// Reads the same entry layout as gameConnect_v3_load_item_list_Response, field for field.
		p.num = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
		p.make_item_array(p.num);
		for(int i_item_array = 0; i_item_array < p.num; i_item_array++){
			siz = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
			if(siz > 0){
				p.item_array[i_item_array].user_item_id = GameConnectUtil.mekeString(pDat, off, siz); off += siz;
			}
			p.item_array[i_item_array].num = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; 
			siz = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
			if(siz > 0){
				p.item_array[i_item_array].item_id = GameConnectUtil.mekeString(pDat, off, siz); off += siz;
			}
			p.item_array[i_item_array].new_flag = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1; 
		}

                success = true;
            }
            finally
            {
                if (success == false)
                {
                    p = null;
                }
            }
            return p;
        }

        // チュートリアル関連の情報取得
        public static int gameConnect_v3_get_tutorial_process_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
        {
            GameConnectProt.v3_get_tutorial_process_Q p = (GameConnectProt.v3_get_tutorial_process_Q)_c;
            off += GameConnectUtil.e_int2byte(pDat, off, size, p.user_id);
            // type is written as 2 bytes directly after the 4-byte user id.
            off += GameConnectUtil.e_short2byte(pDat, off, size, p.type);
            p = null;
            _c = null;
            return off; //変更した所要サイズ（int）を返します
        }

        public static GameConnect.GssProtocolBase gameConnect_v3_get_tutorial_process_Response(byte[] pDat, int off, int size)
        {
            bool success = false;
            GameConnectProt.v3_get_tutorial_process_R p = null;

            try
            {
                p = new GameConnectProt.v3_get_tutorial_process_R();
                p.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1; 
		// Each progress entry is a 2-byte tutorial_number followed by a 4-byte number, 6 bytes.
		// Three entries make a 1 + 2 + 18 = 21-byte response.
		p.num = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
		p.make_v3_tutorial_process_data_array(p.num);
		for(int i_v3_tutorial_process_data_array = 0; i_v3_tutorial_process_data_array < p.num; i_v3_tutorial_process_data_array++){
			p.v3_tutorial_process_data_array[i_v3_tutorial_process_data_array].tutorial_number = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
			p.v3_tutorial_process_data_array[i_v3_tutorial_process_data_array].number = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; 
		}

                success = true;
            }
            finally
            {
                if (success == false)
                {
                    p = null;
                }
            }
            return p;
        }

        // チュートリアル状況更新ステータス
        public static int gameConnect_v3_tutorial_process_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
        {
            GameConnectProt.v3_tutorial_process_Q p = (GameConnectProt.v3_tutorial_process_Q)_c;
            off += GameConnectUtil.e_int2byte(pDat, off, size, p.user_id);
            // Five fields are written in order: user_id int, ticket_id string, type short,
            // tutorial_number short, number int. tutorial_number and number use the same widths
            // that the get_tutorial_process response reads them with.
            off += GameConnectUtil.e_string2byte(pDat, off, size, p.ticket_id);
            off += GameConnectUtil.e_short2byte(pDat, off, size, p.type);
            off += GameConnectUtil.e_short2byte(pDat, off, size, p.tutorial_number);
            off += GameConnectUtil.e_int2byte(pDat, off, size, p.number);
            p = null;
            _c = null;
            return off; //変更した所要サイズ（int）を返します
        }

        public static GameConnect.GssProtocolBase gameConnect_v3_tutorial_process_Response(byte[] pDat, int off, int size)
        {
            bool success = false;
            GameConnectProt.v3_tutorial_process_R p = null;

            try
            {
                p = new GameConnectProt.v3_tutorial_process_R();
                // As with tutorial_end, only the success byte comes back.
                p.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1; 

                success = true;
            }
            finally
            {
                if (success == false)
                {
                    p = null;
                }
            }
            return p;
        }

        // ユニットマスタ-の取得
        public static int gameConnect_v3_get_master_unit_ace_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
        {
            GameConnectProt.v3_get_master_unit_ace_Q p = (GameConnectProt.v3_get_master_unit_ace_Q)_c;
            // Here num is written with e_int2byte as 4 bytes, unlike the 2-byte count in the item
            // list request. The loop then writes num strings from id_array.
            off += GameConnectUtil.e_int2byte(pDat, off, size, p.num);
            for(int l_id_array = 0; l_id_array < p.num; l_id_array++){
                off += GameConnectUtil.e_string2byte(pDat, off, size, p.id_array[l_id_array]);
            }
            p = null;
            _c = null;
            return off; //変更した所要サイズ（int）を返します
        }

        public static GameConnect.GssProtocolBase gameConnect_v3_get_master_unit_ace_Response(byte[] pDat, int off, int size)
        {
            bool success = false;
            int siz;
            GameConnectProt.v3_get_master_unit_ace_R p = null;

            try
            {
                p = new GameConnectProt.v3_get_master_unit_ace_R();
                p.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1; 
		// The count is a 4-byte int here, matching the request side, while the other lists in this
		// file use 1- or 2-byte counts.
		p.num = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; 
		p.make_unit_master(p.num);
		for(int i_unit_master = 0; i_unit_master < p.num; i_unit_master++){
			siz = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
			if(siz > 0){
				p.unit_master[i_unit_master].appli_item_id = GameConnectUtil.mekeString(pDat, off, siz); off += siz;
			}
			// Each unit master entry has three length-prefixed strings (appli_item_id, name,
			// group_appli_item_id) and 33 bytes of fixed fields. These are series and wake_rank
			// bytes, a 4-byte hp, six 2-byte stats, five one-byte values from speed to growth, two
			// 4-byte ids and a 2-byte crash_effect. With empty strings an entry is 45 bytes.
			p.unit_master[i_unit_master].series = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1; 
			siz = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
			if(siz > 0){
				p.unit_master[i_unit_master].name = GameConnectUtil.mekeString(pDat, off, siz); off += siz;
			}
			siz = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
			if(siz > 0){
				p.unit_master[i_unit_master].group_appli_item_id = GameConnectUtil.mekeString(pDat, off, siz); off += siz;
			}
			p.unit_master[i_unit_master].wake_rank = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1; 
			p.unit_master[i_unit_master].hp = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; 
			p.unit_master[i_unit_master].short_power = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
			p.unit_master[i_unit_master].middle_power = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
			p.unit_master[i_unit_master].long_power = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
			p.unit_master[i_unit_master].defense = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
			p.unit_master[i_unit_master].hit_score = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
			p.unit_master[i_unit_master].response = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
			// speed is one byte in master data, whereas the unit save record's add_speed is read
			// as 2 bytes.
			p.unit_master[i_unit_master].speed = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1; 
			p.unit_master[i_unit_master].cost = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1; 
			p.unit_master[i_unit_master].rightness = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1; 
			p.unit_master[i_unit_master].size = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1; 
			p.unit_master[i_unit_master].growth = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1; 
			// reference_id and suicide_id are 4-byte ints, read back to back before the final
			// 2-byte crash_effect.
			p.unit_master[i_unit_master].reference_id = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; 
			p.unit_master[i_unit_master].suicide_id = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; 
			p.unit_master[i_unit_master].crash_effect = GameConnectUtil.d_byte2short(pDat, off, size); off += 2; 
		}

                success = true;
            }
            finally
            {
                if (success == false)
                {
                    p = null;
                }
            }
            return p;
        }

    }
}
