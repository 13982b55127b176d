/*
 * Static codecs that turn quest and raid messages into bytes and back, all working on one byte
 * array and a running offset. Each Request encoder casts the generic protocol object to its
 * concrete type and appends its fields in a fixed order. It returns the offset just past the last
 * byte it wrote. Each Response decoder builds a new result object and reads fields in the same
 * kind of fixed order, where a byte takes 1, a short 2 and an int 4 bytes, and a string is a
 * 4-byte length followed by its bytes. The field order in every method is the wire format, so
 * reordering, adding or changing the width of any field breaks decoding of everything after it.
 */
using System;
using System.Net.Sockets;


using UnityEngine;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;


namespace PrilaLio
{
public partial class GameConnectProt : MonoBehaviour
{
    ////////////////////////////////////////////////////////////////////
    // get_guest_leader
    public static GameConnect.GssProtocolBase gameConnect_get_guest_leader_Response(
         byte []pDat, int off, int size)
    {
        // ok turns true only after the last field has been read, so the finally block can tell a
        // complete decode from one cut short by an exception.
        bool ok = false;
        get_guest_leader_R _c = null;
        int name_len;
        try{
            _c = new get_guest_leader_R();
            
            // The first byte of every response decoded here is the success flag.
            _c.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            
            // A one-byte count; the lists that follow are stored column by column, not record by
            // record. With num = 2 and off starting at 0, guest_id starts at 2, unit_id_array at
            // 10, unit_level_array at 18, unit_op_array at 22, character_id_array at 30,
            // character_level_array at 38 and the guest names at 42.
            _c.num = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            // Each make_ call gets the count before its loop writes indices 0 to num-1, so
            // whatever it prepares must hold at least num entries.
            _c.make_guest_id(_c.num);
            for( int i=0; i < _c.num; i++ ){
                _c.guest_id[i] = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
            
            }
            _c.make_unit_id_array(_c.num);
            for( int i=0; i < _c.num; i++ ){
                _c.unit_id_array[i] = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
            
            }
            _c.make_unit_level_array(_c.num);
            for( int i=0; i < _c.num; i++ ){
                // Levels are 2-byte shorts here, so this column takes 2 * num bytes rather than 4
                // * num.
                _c.unit_level_array[i] = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
            
            }
            _c.make_unit_op_array(_c.num);
            for( int i=0; i < _c.num; i++ ){
                _c.unit_op_array[i] = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
            
            }
            _c.make_character_id_array(_c.num);
            for( int i=0; i < _c.num; i++ ){
                _c.character_id_array[i] = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
            
            }
            _c.make_character_level_array(_c.num);
            for( int i=0; i < _c.num; i++ ){
                _c.character_level_array[i] = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
            
            }
            _c.make_guest_name(_c.num);
            for( int i=0; i < _c.num; i++ ){
                {   
                    // Strings are a 4-byte length followed by that many bytes. When the length is
                    // 0 or negative, no bytes are read, off moves only past the prefix, and the
                    // entry keeps whatever value it already had.
                    name_len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; if( name_len > 0 ) {
                    // mekeString is given the string's own length, and off then moves past exactly
                    // that many bytes.
                    _c.guest_name[i] = GameConnectUtil.mekeString(pDat, off, name_len);
                    off += name_len;} else  {}}
            }
            _c.make_sub_character_id_array(_c.num);
            for( int i=0; i < _c.num; i++ ){
                _c.sub_character_id_array[i] = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
            
            }
            _c.make_wakaba_mark(_c.num);
            for( int i=0; i < _c.num; i++ ){
                // One byte per entry, read like the other columns.
                _c.wakaba_mark[i] = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            
            }
            _c.make_login_time(_c.num);
            for( int i=0; i < _c.num; i++ ){
                {   
                    // login_time is the last column and uses the same length-prefixed string
                    // format as guest_name.
                    name_len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; if( name_len > 0 ) {
                    _c.login_time[i] = GameConnectUtil.mekeString(pDat, off, name_len);
                    off += name_len;} else  {}}
            }
            
            // Set only once every field has been read, so a partial object is never marked
            // complete.
            ok = true;
        }
        finally{
            // On an exception this clears _c, but the exception still propagates, so the return
            // below is not reached in that case. On success the fully filled object is returned.
            if(! ok ) _c = null;
        }
        return _c;
    }

    ////////////////////////////////////////////////////////////////////
    // quest_start
    public static int gameConnect_quest_start_Request(
        byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
    {
        // The caller must pass a quest_start_Q; any other type makes this cast throw before
        // anything is written.
        GameConnectProt.quest_start_Q _q = (GameConnectProt.quest_start_Q)_c;
        // Each e_ helper returns the number of bytes it wrote, and adding that to off places the
        // next field directly after it.
        off += GameConnectUtil.e_int2byte(pDat, off, size, _q.user_id);
        // The width a string takes depends on e_string2byte and on the text itself, so later
        // offsets shift with the ticket's length.
        off += GameConnectUtil.e_string2byte(pDat, off, size, _q.ticket_id);
        off += GameConnectUtil.e_int2byte(pDat, off, size, _q.use_en);
        off += GameConnectUtil.e_string2byte(pDat, off, size, _q.stage_id);
        // now_en goes out as a 2-byte short while use_en above is a 4-byte int. The server's
        // reader must use the same widths.
        off += GameConnectUtil.e_short2byte(pDat, off, size, _q.now_en);
        off += GameConnectUtil.e_byte2byte(pDat, off, size, _q.hardmode);
        off += GameConnectUtil.e_short2byte(pDat, off, size, _q.event_id);
        off += GameConnectUtil.e_int2byte(pDat, off, size, _q.excavation_friend_id);
        // These assignments clear only the local references. The caller's object is untouched,
        // because parameters are passed by value.
        _q = null;
        _c = null;
        // Returns the end offset, which is the starting offset plus the bytes written. It equals
        // the message length only when encoding started at 0.
        return off;
    }

    public static GameConnect.GssProtocolBase gameConnect_quest_start_Response(
         byte []pDat, int off, int size)
    {
        bool ok = false;
        quest_start_R _c = null;
        int name_len;
        try{
            _c = new quest_start_R();
            
            _c.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            
            // Unlike the other counts in this file, master_num is a 2-byte short.
            _c.master_num = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
            _c.make_battle_master(_c.master_num);
            // Each battle_master record is read field by field. Its three length prefixes plus its
            // fixed fields come to 44 bytes when all three strings are empty, and each non-empty
            // string adds its own length.
            for( int i=0; i < _c.master_num; i++ ){
                {   
                    // pos_id and camp lead the record as two back-to-back length-prefixed strings.
                    name_len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; if( name_len > 0 ) {
                    _c.battle_master[i].pos_id = GameConnectUtil.mekeString(pDat, off, name_len);
                    off += name_len;} else  {}}{   
                    name_len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; if( name_len > 0 ) {
                    _c.battle_master[i].camp = GameConnectUtil.mekeString(pDat, off, name_len);
                    off += name_len;} else  {}}
                // Fixed-width fields follow: bytes for flags and positions, shorts for arg1, arg2
                // and levels, and ints for the ids and enemy_wait_time.
                _c.battle_master[i].reinforcement = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            
                _c.battle_master[i].arg1 = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
            
                _c.battle_master[i].arg2 = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
            
                _c.battle_master[i].pos_x = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            
                _c.battle_master[i].pos_y = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            
                _c.battle_master[i].way = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            
                _c.battle_master[i].aggress = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            
                _c.battle_master[i].unit_id = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
            
                _c.battle_master[i].unit_level = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
            
                _c.battle_master[i].option_part_id = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
            
                _c.battle_master[i].character_id = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
            
                _c.battle_master[i].character_level = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
            
                _c.battle_master[i].enemy_wait_time = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
            
                _c.battle_master[i].enemy_follow_target = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            
                {   
                    // A third string sits in the middle of the record, so the offset of
                    // container_appearance_rate depends on that string's length.
                    name_len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; if( name_len > 0 ) {
                    _c.battle_master[i].friendly_appli_pos_id = GameConnectUtil.mekeString(pDat, off, name_len);
                    off += name_len;} else  {}}
                _c.battle_master[i].container_appearance_rate = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            
                _c.battle_master[i].raid_boss_flag = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            
            }
            // The flag byte comes between container_num and the container_index list it counts, so
            // it must be read in this exact place.
            _c.container_num = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            _c.flag = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            // container_index is filled with container_num 4-byte ints, so a count of 3 covers 12
            // bytes.
            _c.make_container_index(_c.container_num);
            for( int i=0; i < _c.container_num; i++ ){
                _c.container_index[i] = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
            
            }
            // magnification is the last field, a 2-byte short read after the container list.
            _c.magnification = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
            
            ok = true;
        }
        finally{
            if(! ok ) _c = null;
        }
        return _c;
    }

    ////////////////////////////////////////////////////////////////////
    // quest_end
    public static int gameConnect_quest_end_Request(
        byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
    {
        // The caller must pass a quest_end_Q. Each update list below is written as a one-byte
        // count followed by that many records.
        GameConnectProt.quest_end_Q _q = (GameConnectProt.quest_end_Q)_c;
        off += GameConnectUtil.e_int2byte(pDat, off, size, _q.user_id);
        off += GameConnectUtil.e_string2byte(pDat, off, size, _q.ticket_id);
        off += GameConnectUtil.e_byte2byte(pDat, off, size, _q.clear);
        off += GameConnectUtil.e_string2byte(pDat, off, size, _q.stage_id);
        off += GameConnectUtil.e_int2byte(pDat, off, size, _q.friend_id);
        // The count is written first and the loop reads update_unit_array up to it, so the array
        // must hold at least update_unit_num entries.
        off += GameConnectUtil.e_byte2byte(pDat, off, size, _q.update_unit_num);
        for( int i=0; i<_q.update_unit_num; i++){
            off += GameConnectUtil.e_string2byte(pDat, off, size, _q.update_unit_array[i].user_item_id);
            off += GameConnectUtil.e_int2byte(pDat, off, size, _q.update_unit_array[i].unit_id);
            off += GameConnectUtil.e_short2byte(pDat, off, size, _q.update_unit_array[i].unit_level);
            off += GameConnectUtil.e_byte2byte(pDat, off, size, _q.update_unit_array[i].unit_lasting);
            off += GameConnectUtil.e_int2byte(pDat, off, size, _q.update_unit_array[i].unit_exp);
            off += GameConnectUtil.e_byte2byte(pDat, off, size, _q.update_unit_array[i].level_cap);
            off += GameConnectUtil.e_byte2byte(pDat, off, size, _q.update_unit_array[i].new_flag);
            // develop_flag is part of unit and ship records only.
            off += GameConnectUtil.e_byte2byte(pDat, off, size, _q.update_unit_array[i].develop_flag);
            off += GameConnectUtil.e_byte2byte(pDat, off, size, _q.update_unit_array[i].lock_flag);
            off += GameConnectUtil.e_short2byte(pDat, off, size, _q.update_unit_array[i].status);
        }
        off += GameConnectUtil.e_byte2byte(pDat, off, size, _q.update_ship_num);
        for( int i=0; i<_q.update_ship_num; i++){
            off += GameConnectUtil.e_string2byte(pDat, off, size, _q.update_ship_array[i].user_item_id);
            off += GameConnectUtil.e_int2byte(pDat, off, size, _q.update_ship_array[i].battle_ship_id);
            off += GameConnectUtil.e_short2byte(pDat, off, size, _q.update_ship_array[i].battle_ship_level);
            off += GameConnectUtil.e_byte2byte(pDat, off, size, _q.update_ship_array[i].battle_ship_lasting);
            off += GameConnectUtil.e_int2byte(pDat, off, size, _q.update_ship_array[i].battle_ship_exp);
            off += GameConnectUtil.e_byte2byte(pDat, off, size, _q.update_ship_array[i].level_cap);
            off += GameConnectUtil.e_byte2byte(pDat, off, size, _q.update_ship_array[i].new_flag);
            off += GameConnectUtil.e_byte2byte(pDat, off, size, _q.update_ship_array[i].develop_flag);
            off += GameConnectUtil.e_byte2byte(pDat, off, size, _q.update_ship_array[i].lock_flag);
            off += GameConnectUtil.e_short2byte(pDat, off, size, _q.update_ship_array[i].status);
        }
        // Character records have the same shape as unit records but without develop_flag, so they
        // are one byte shorter when user_item_id is the same.
        off += GameConnectUtil.e_byte2byte(pDat, off, size, _q.update_character_num);
        for( int i=0; i<_q.update_character_num; i++){
            off += GameConnectUtil.e_string2byte(pDat, off, size, _q.update_character_array[i].user_item_id);
            off += GameConnectUtil.e_int2byte(pDat, off, size, _q.update_character_array[i].character_id);
            off += GameConnectUtil.e_short2byte(pDat, off, size, _q.update_character_array[i].character_level);
            off += GameConnectUtil.e_byte2byte(pDat, off, size, _q.update_character_array[i].character_lasting);
            off += GameConnectUtil.e_int2byte(pDat, off, size, _q.update_character_array[i].character_exp);
            off += GameConnectUtil.e_byte2byte(pDat, off, size, _q.update_character_array[i].level_cap);
            off += GameConnectUtil.e_byte2byte(pDat, off, size, _q.update_character_array[i].new_flag);
            off += GameConnectUtil.e_byte2byte(pDat, off, size, _q.update_character_array[i].lock_flag);
            off += GameConnectUtil.e_short2byte(pDat, off, size, _q.update_character_array[i].status);
        }
        // Option part records carry only id, lasting, new_flag and status after the user item id.
        off += GameConnectUtil.e_byte2byte(pDat, off, size, _q.update_option_part_num);
        for( int i=0; i<_q.update_option_part_num; i++){
            off += GameConnectUtil.e_string2byte(pDat, off, size, _q.update_option_part_array[i].user_item_id);
            off += GameConnectUtil.e_int2byte(pDat, off, size, _q.update_option_part_array[i].option_part_id);
            off += GameConnectUtil.e_byte2byte(pDat, off, size, _q.update_option_part_array[i].option_part_lasting);
            off += GameConnectUtil.e_byte2byte(pDat, off, size, _q.update_option_part_array[i].new_flag);
            off += GameConnectUtil.e_short2byte(pDat, off, size, _q.update_option_part_array[i].status);
        }
        // Lost items are written as a byte count followed by that many strings.
        off += GameConnectUtil.e_byte2byte(pDat, off, size, _q.lost_item_num);
        for( int i=0; i<_q.lost_item_num; i++){
            off += GameConnectUtil.e_string2byte(pDat, off, size, _q.lost_item_id[i]);
        }
        // Exactly four item ids are always written, whatever their values, so item_id must have at
        // least four entries.
        for( int i=0; i<4; i++){
            off += GameConnectUtil.e_int2byte(pDat, off, size, _q.item_id[i]);
        }
        // The outer loop runs only for m = 0, so only force[0] is encoded.
        for( int m=0; m<1; m++){
            for( int i=0; i<6; i++){
                // Fixed slot counts are used: 6 unit ids, 15 character ids and 6 option part ids.
                // Each is written as a string, empty slots included.
                off += GameConnectUtil.e_string2byte(pDat, off, size, _q.force[m].unit_user_item_ids[i]);
            }
            for( int i=0; i<15; i++){
                off += GameConnectUtil.e_string2byte(pDat, off, size, _q.force[m].character_user_item_ids[i]);
            }
            for( int i=0; i<6; i++){
                off += GameConnectUtil.e_string2byte(pDat, off, size, _q.force[m].option_part_user_item_ids[i]);
            }
            off += GameConnectUtil.e_string2byte(pDat, off, size, _q.force[m].ship_user_item_id);
            off += GameConnectUtil.e_string2byte(pDat, off, size, _q.force[m].ship_character_user_item_id);
            off += GameConnectUtil.e_string2byte(pDat, off, size, _q.force[m].ship_option_part_user_item_id);
            off += GameConnectUtil.e_string2byte(pDat, off, size, _q.force[m].leader_id);
            off += GameConnectUtil.e_string2byte(pDat, off, size, _q.force[m].leader_character_id);
            off += GameConnectUtil.e_string2byte(pDat, off, size, _q.force[m].leader_option_part);
            // force_index is a single byte placed between the leader strings and force_id.
            off += GameConnectUtil.e_byte2byte(pDat, off, size, _q.force[m].force_index);
            off += GameConnectUtil.e_string2byte(pDat, off, size, _q.force[m].force_id);
        }
        // After the force block come fixed-order scalars. time and break_time are ints and
        // break_num is a short.
        off += GameConnectUtil.e_int2byte(pDat, off, size, _q.time);
        off += GameConnectUtil.e_short2byte(pDat, off, size, _q.break_num);
        off += GameConnectUtil.e_int2byte(pDat, off, size, _q.break_time);
        // damage is sent as a string, while damage_num just below is a 4-byte int.
        off += GameConnectUtil.e_string2byte(pDat, off, size, _q.damage);
        off += GameConnectUtil.e_int2byte(pDat, off, size, _q.damage_num);
        off += GameConnectUtil.e_byte2byte(pDat, off, size, _q.skill_num);
        off += GameConnectUtil.e_string2byte(pDat, off, size, _q.force_id);
        off += GameConnectUtil.e_byte2byte(pDat, off, size, _q.os_type);
        off += GameConnectUtil.e_byte2byte(pDat, off, size, _q.ggene_flag);
        // container_num is a byte count, followed by that many 4-byte container indexes.
        off += GameConnectUtil.e_byte2byte(pDat, off, size, _q.container_num);
        for( int i=0; i<_q.container_num; i++){
            off += GameConnectUtil.e_int2byte(pDat, off, size, _q.container_index[i]);
        }
        // continue_num and event_id are 2-byte shorts.
        off += GameConnectUtil.e_short2byte(pDat, off, size, _q.continue_num);
        off += GameConnectUtil.e_short2byte(pDat, off, size, _q.event_id);
        // The message ends with five 4-byte ints for the excavation friend and the friend leader's
        // unit, character, sub character and option part.
        off += GameConnectUtil.e_int2byte(pDat, off, size, _q.excavation_friend_id);
        off += GameConnectUtil.e_int2byte(pDat, off, size, _q.friend_leader_unit_id);
        off += GameConnectUtil.e_int2byte(pDat, off, size, _q.friend_leader_character_id);
        off += GameConnectUtil.e_int2byte(pDat, off, size, _q.friend_leader_sub_character_id);
        off += GameConnectUtil.e_int2byte(pDat, off, size, _q.friend_leader_op_id);
        _q = null;
        _c = null;
        return off;
    }

    public static GameConnect.GssProtocolBase gameConnect_quest_end_Response(
         byte []pDat, int off, int size)
    {
        bool ok = false;
        quest_end_R _c = null;
        int name_len;
        try{
            _c = new quest_end_R();
            
            _c.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            
            // main_num is a one-byte count of main_cord records. Each record is read in full
            // before the next one starts.
            _c.main_num = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            _c.make_main_cord(_c.main_num);
            for( int i=0; i < _c.main_num; i++ ){
                {   
                    // main_cord, sub_cord and both reward lists share one record layout. It is
                    // string id, byte type, string card_id, short lv, int exp, int value, string
                    // time, string text, and byte level_cap.
                    name_len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; if( name_len > 0 ) {
                    _c.main_cord[i].id = GameConnectUtil.mekeString(pDat, off, name_len);
                    off += name_len;} else  {}}
                _c.main_cord[i].type = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
                {   
                    name_len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; if( name_len > 0 ) {
                    // card_id arrives as text and is parsed into an Int64. If the text is not a
                    // valid integer, TryParse sets card_id to 0 and decoding carries on, because
                    // off still moves past name_len bytes.
                    Int64.TryParse(GameConnectUtil.mekeString(pDat, off, name_len) , out _c.main_cord[i].card_id);
                    off += name_len;} else  {}}
                _c.main_cord[i].lv = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
            
                _c.main_cord[i].exp = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
            
                _c.main_cord[i].value = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
            
                {   
                    name_len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; if( name_len > 0 ) {
                    // time and text are plain strings. Either one is left unset when its length
                    // prefix is 0.
                    _c.main_cord[i].time = GameConnectUtil.mekeString(pDat, off, name_len);
                    off += name_len;} else  {}}{   
                    name_len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; if( name_len > 0 ) {
                    _c.main_cord[i].text = GameConnectUtil.mekeString(pDat, off, name_len);
                    off += name_len;} else  {}}
                _c.main_cord[i].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            
            }
            // sub_cord uses its own one-byte count, read only after every main_cord record has
            // been consumed.
            _c.num = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            _c.make_sub_cord(_c.num);
            for( int i=0; i < _c.num; i++ ){
                {   
                    name_len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; if( name_len > 0 ) {
                    _c.sub_cord[i].id = GameConnectUtil.mekeString(pDat, off, name_len);
                    off += name_len;} else  {}}
                _c.sub_cord[i].type = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
                {   
                    name_len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; if( name_len > 0 ) {
                    Int64.TryParse(GameConnectUtil.mekeString(pDat, off, name_len) , out _c.sub_cord[i].card_id);
                    off += name_len;} else  {}}
                _c.sub_cord[i].lv = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
            
                _c.sub_cord[i].exp = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
            
                _c.sub_cord[i].value = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
            
                {   
                    name_len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; if( name_len > 0 ) {
                    _c.sub_cord[i].time = GameConnectUtil.mekeString(pDat, off, name_len);
                    off += name_len;} else  {}}{   
                    name_len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; if( name_len > 0 ) {
                    _c.sub_cord[i].text = GameConnectUtil.mekeString(pDat, off, name_len);
                    off += name_len;} else  {}}
                _c.sub_cord[i].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            
            }
            // Scalars follow the two lists: capital and the two item ids are ints, and both item
            // counts are single bytes.
            _c.capital = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
            
            _c.get_gj_item_id = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
            
            _c.get_gj_item_num = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            
            _c.request_item_id = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
            
            _c.request_item_num = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            
            {   
                name_len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; if( name_len > 0 ) {
                // friend_application_token is a single length-prefixed string and stays unset when
                // the length is 0.
                _c.friend_application_token = GameConnectUtil.mekeString(pDat, off, name_len);
                off += name_len;} else  {}}
            // The first clear reward list has a byte count and records in the same layout as
            // main_cord.
            _c.first_clear_reward_num = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            _c.make_first_clear_reward_array(_c.first_clear_reward_num);
            for( int i=0; i < _c.first_clear_reward_num; i++ ){
                {   
                    name_len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; if( name_len > 0 ) {
                    _c.first_clear_reward_array[i].id = GameConnectUtil.mekeString(pDat, off, name_len);
                    off += name_len;} else  {}}
                _c.first_clear_reward_array[i].type = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
                {   
                    name_len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; if( name_len > 0 ) {
                    Int64.TryParse(GameConnectUtil.mekeString(pDat, off, name_len) , out _c.first_clear_reward_array[i].card_id);
                    off += name_len;} else  {}}
                _c.first_clear_reward_array[i].lv = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
            
                _c.first_clear_reward_array[i].exp = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
            
                _c.first_clear_reward_array[i].value = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
            
                {   
                    name_len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; if( name_len > 0 ) {
                    _c.first_clear_reward_array[i].time = GameConnectUtil.mekeString(pDat, off, name_len);
                    off += name_len;} else  {}}{   
                    name_len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; if( name_len > 0 ) {
                    _c.first_clear_reward_array[i].text = GameConnectUtil.mekeString(pDat, off, name_len);
                    off += name_len;} else  {}}
                _c.first_clear_reward_array[i].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            
            }
            // The no continue reward list repeats the same count-and-record layout.
            _c.no_continue_reward_num = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            _c.make_no_continue_reward_array(_c.no_continue_reward_num);
            for( int i=0; i < _c.no_continue_reward_num; i++ ){
                {   
                    name_len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; if( name_len > 0 ) {
                    _c.no_continue_reward_array[i].id = GameConnectUtil.mekeString(pDat, off, name_len);
                    off += name_len;} else  {}}
                _c.no_continue_reward_array[i].type = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
                {   
                    name_len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; if( name_len > 0 ) {
                    Int64.TryParse(GameConnectUtil.mekeString(pDat, off, name_len) , out _c.no_continue_reward_array[i].card_id);
                    off += name_len;} else  {}}
                _c.no_continue_reward_array[i].lv = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
            
                _c.no_continue_reward_array[i].exp = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
            
                _c.no_continue_reward_array[i].value = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
            
                {   
                    name_len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; if( name_len > 0 ) {
                    _c.no_continue_reward_array[i].time = GameConnectUtil.mekeString(pDat, off, name_len);
                    off += name_len;} else  {}}{   
                    name_len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; if( name_len > 0 ) {
                    _c.no_continue_reward_array[i].text = GameConnectUtil.mekeString(pDat, off, name_len);
                    off += name_len;} else  {}}
                _c.no_continue_reward_array[i].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            
            }
            {   
                // get_point and total_point arrive as strings, not as numbers.
                name_len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; if( name_len > 0 ) {
                _c.get_point = GameConnectUtil.mekeString(pDat, off, name_len);
                off += name_len;} else  {}}{   
                name_len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; if( name_len > 0 ) {
                _c.total_point = GameConnectUtil.mekeString(pDat, off, name_len);
                off += name_len;} else  {}}
            // The final byte. Nothing after it is read, and the decoder does not report how many
            // bytes it consumed.
            _c.build_event_limited_flag = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            
            ok = true;
        }
        finally{
            if(! ok ) _c = null;
        }
        return _c;
    }

    ////////////////////////////////////////////////////////////////////
    // relief_request
    public static int gameConnect_relief_request_Request(
        byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
    {
        // The relief request carries an int user id followed by two strings, ticket_id and
        // raid_boss_id.
        GameConnectProt.relief_request_Q _q = (GameConnectProt.relief_request_Q)_c;
        off += GameConnectUtil.e_int2byte(pDat, off, size, _q.user_id);
        off += GameConnectUtil.e_string2byte(pDat, off, size, _q.ticket_id);
        off += GameConnectUtil.e_string2byte(pDat, off, size, _q.raid_boss_id);
        _q = null;
        _c = null;
        return off;
    }

    public static GameConnect.GssProtocolBase gameConnect_relief_request_Response(
         byte []pDat, int off, int size)
    {
        bool ok = false;
        relief_request_R _c = null;
        int name_len;
        try{
            _c = new relief_request_R();
            
            _c.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            
            // A one-byte count, followed by columns of that length. With num = 3 and off starting
            // at 0, unit_id covers 2 to 13, level covers 14 to 19, and the names start at 20.
            _c.num = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            _c.make_unit_id(_c.num);
            for( int i=0; i < _c.num; i++ ){
                _c.unit_id[i] = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
            
            }
            _c.make_level(_c.num);
            for( int i=0; i < _c.num; i++ ){
                _c.level[i] = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
            
            }
            _c.make_name(_c.num);
            for( int i=0; i < _c.num; i++ ){
                {   
                    // Each name uses the same length-prefixed format. An empty name keeps its
                    // existing value.
                    name_len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4; if( name_len > 0 ) {
                    _c.name[i] = GameConnectUtil.mekeString(pDat, off, name_len);
                    off += name_len;} else  {}}
            }
            _c.make_colosseum_level(_c.num);
            for( int i=0; i < _c.num; i++ ){
                // colosseum_level and break_num are 4-byte ints per entry.
                _c.colosseum_level[i] = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
            
            }
            _c.make_break_num(_c.num);
            for( int i=0; i < _c.num; i++ ){
                _c.break_num[i] = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
            
            }
            _c.make_force_num(_c.num);
            for( int i=0; i < _c.num; i++ ){
                // force_num is a 2-byte short per entry, followed by attack as 4-byte ints.
                _c.force_num[i] = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
            
            }
            _c.make_attack(_c.num);
            for( int i=0; i < _c.num; i++ ){
                _c.attack[i] = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
            
            }
            
            // Reached only after the attack column, the last one, has been read.
            ok = true;
        }
        finally{
            if(! ok ) _c = null;
        }
        return _c;
    }

    ////////////////////////////////////////////////////////////////////
    // raid_connection
    public static int gameConnect_raid_connection_Request(
        byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
    {
        // Encodes an int user id followed by the raid_boss_id string.
        GameConnectProt.raid_connection_Q _q = (GameConnectProt.raid_connection_Q)_c;
        off += GameConnectUtil.e_int2byte(pDat, off, size, _q.user_id);
        off += GameConnectUtil.e_string2byte(pDat, off, size, _q.raid_boss_id);
        _q = null;
        _c = null;
        return off;
    }

    public static GameConnect.GssProtocolBase gameConnect_raid_connection_Response(
         byte []pDat, int off, int size)
    {
        bool ok = false;
        raid_connection_R _c = null;
        try{
            _c = new raid_connection_R();
            
            // The response is three single bytes, success, connection and check, so it takes
            // exactly 3 bytes from off.
            _c.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            
            _c.connection = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            
            _c.check = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            
            ok = true;
        }
        finally{
            if(! ok ) _c = null;
        }
        return _c;
    }

    ////////////////////////////////////////////////////////////////////
    // get_force
    public static int gameConnect_get_force_Request(
        byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
    {
        // Both ids are 4-byte ints, the requesting user first and tagrte_user_id second.
        GameConnectProt.get_force_Q _q = (GameConnectProt.get_force_Q)_c;
        off += GameConnectUtil.e_int2byte(pDat, off, size, _q.user_id);
        off += GameConnectUtil.e_int2byte(pDat, off, size, _q.tagrte_user_id);
        _q = null;
        _c = null;
        return off;
    }

    public static GameConnect.GssProtocolBase gameConnect_get_force_Response(
         byte []pDat, int off, int size)
    {
        bool ok = false;
        get_force_R _c = null;
        try{
            _c = new get_force_R();
            
            // Every field here has a fixed width, so the whole response is always 144 bytes after
            // off.
            _c.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            
            // No make_ calls are made, so unit_ids and the other arrays must already exist with at
            // least 6 or 15 entries when get_force_R is created.
            for( int i=0; i < 6; i++ ){
                _c.unit_ids[i] = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
            
            }
            for( int i=0; i < 6; i++ ){
                // Levels are single bytes in this message, unlike the 2-byte levels in the guest
                // leader response.
                _c.unit_level[i] = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            
            }
            for( int i=0; i < 15; i++ ){
                _c.character_ids[i] = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
            
            }
            for( int i=0; i < 15; i++ ){
                _c.character_level[i] = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            
            }
            for( int i=0; i < 6; i++ ){
                _c.option_part_ids[i] = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
            
            }
            // The ship block is the ship id, ship level byte, ship character id, ship character
            // level byte and ship option part id.
            _c.ship_id = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
            
            _c.ship_level = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            
            _c.ship_character_id = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
            
            _c.ship_character_level = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
            
            _c.ship_option_part_id = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
            
            ok = true;
        }
        finally{
            if(! ok ) _c = null;
        }
        return _c;
    }

    ////////////////////////////////////////////////////////////////////
    // ex_raid_boss_check
    public static int gameConnect_ex_raid_boss_check_Request(
        byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
    {
        // The caller must pass an ex_raid_boss_check_Q. Only the int user id and the ticket_id
        // string are written.
        GameConnectProt.ex_raid_boss_check_Q _q = (GameConnectProt.ex_raid_boss_check_Q)_c;
        off += GameConnectUtil.e_int2byte(pDat, off, size, _q.user_id);
        off += GameConnectUtil.e_string2byte(pDat, off, size, _q.ticket_id);
        _q = null;
        _c = null;
        return off;
    }

}}
