/*
 * Encodes and decodes request and response pairs for a binary protocol: each Request method writes
 * a Q object into a byte buffer, and each Response method builds an R object from one. Request
 * methods cast the GssProtocolBase argument to their own Q type, write its fields in a fixed order
 * through GameConnectUtil e_* helpers, add each helper's return value to the offset, and return
 * the offset reached. Response methods walk the buffer with a running offset. They read bytes,
 * shorts and ints as 1, 2 and 4 bytes, and strings as a 4-byte length followed by that many bytes.
 * Each repeated group is sized from a count read just before it. Fields must be read in exactly
 * the order and widths they were written, because each later offset depends on all the reads
 * before it.
 */
using UnityEngine;
using System.IO.Compression;
using PrilaLio.GameConnect;

namespace PrilaLio {
    public partial class GameConnectProt : MonoBehaviour {
        /// <summary>
        /// Decodes two lists: cookbook id strings, then create entries whose material data is held
        /// as three parallel arrays of equal length. Returns the filled R object. The offset
        /// reached is not returned, so the caller cannot learn from this method how many bytes were
        /// consumed.
        /// </summary>
        public static GssProtocolBase gameConnect_v3_get_create_data_ace_Response(byte[] pDat, int off, int size) {
            int str_size;
            // Stays false until every field has been read; the finally block checks it to drop the
            // partly built result.
            bool isSuccess = false;
            GameConnectProt.v3_get_create_data_ace_R res = null;
            try {
                res = new v3_get_create_data_ace_R();
                // The first byte is the success flag. It is stored as read and not checked here,
                // so the later fields are decoded whatever its value.
                res.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
                // The 4-byte count of id strings; the array is allocated to this size before the
                // loop fills it by index.
                res.user_ace_create_cookbook_id_num = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                res.make_user_ace_create_cookbook_id_array(res.user_ace_create_cookbook_id_num);
                // str_size is read fresh for every element, so if the count and the number of
                // strings sent disagree, every field after this loop is misaligned.
                for (int i = 0; i<res.user_ace_create_cookbook_id_num; i++) {
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    // A length of zero or less leaves the slot at its default and consumes only
                    // the 4-byte prefix, so an empty string and a missing one decode alike.
                    // mekeString is given the string length, not the buffer size.
                    if (str_size>0) { res.user_ace_create_cookbook_id_array[i] = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                }
                // The second count can only be found after all id strings are consumed, since its
                // position depends on their total length.
                res.create_num = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                res.make_create_data(res.create_num);
                // A create_num of 0 skips this loop, so the id list is the last data read.
                for (int i = 0; i<res.create_num; i++) {
                    res.create_data[i].ace_create_cookbook_id = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    res.create_data[i].ace_type = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.create_data[i].appli_item_id = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                    // The material count is a 2-byte short, unlike the 4-byte top-level counts,
                    // and it sizes all three material arrays below.
                    res.create_data[i].material_array_num = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
                    // Materials are laid out column by column: all ids, then all types, then all
                    // quantities, not one record per material. For 2 materials with ids of 2 and 1
                    // bytes, this is 4+2+4+1 = 11 bytes of ids, 2 bytes of types and 4 bytes of
                    // quantities.
                    res.create_data[i].make_material_appli_item_id_array(res.create_data[i].material_array_num);
                    for (int j = 0; j<res.create_data[i].material_array_num; j++) {
                        str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                        if (str_size>0) { res.create_data[i].material_appli_item_id_array[j] = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                    }
                    // Each type is one byte, so this block is exactly material_array_num bytes
                    // long.
                    res.create_data[i].make_use_material_type_array(res.create_data[i].material_array_num);
                    for (int j = 0; j<res.create_data[i].material_array_num; j++) {
                        res.create_data[i].use_material_type_array[j] = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
                    }
                    // Quantities are 2 bytes each, so this block takes twice the material count.
                    res.create_data[i].make_use_material_num_array(res.create_data[i].material_array_num);
                    for (int j = 0; j<res.create_data[i].material_array_num; j++) {
                        res.create_data[i].use_material_num_array[j] = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
                    }
                    // Two 4-byte ints close each create entry, and the next entry's cookbook id
                    // follows immediately after them.
                    res.create_data[i].create_time_sec = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    res.create_data[i].capital = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                }
                // Reached only when no read threw.
                isSuccess = true;
            } finally {
                // If a read threw, this clears the local result, but with no catch the exception
                // still leaves the method, so no null value is returned from that path. On success
                // the object is returned unchanged.
                if (!isSuccess) {
                    res = null;
                }
            }
            return res;
        }

        /// <summary>
        /// Writes a 4-byte count followed by that many length-prefixed strings from id_array, the
        /// same string form the Response methods read. q.num drives the loop, so id_array must hold
        /// at least num entries, and a count of 0 writes only the count. Returns the absolute
        /// offset after the last byte, which equals the bytes written only when off starts at 0.
        /// </summary>
        public static int gameConnect_v3_get_master_item_Request(byte[] pDat, int off, int size, GssProtocolBase _c) {
            // The cast throws InvalidCastException if _c holds a different message type.
            GameConnectProt.v3_get_master_item_Q q = (GameConnectProt.v3_get_master_item_Q)_c;
            off += GameConnectUtil.e_int2byte(pDat, off, size, q.num);
            for (int i = 0; i<q.num; i++) {
                off += GameConnectUtil.e_string2byte(pDat, off, size, q.id_array[i]);
            }
            // Clearing these locals does not change the caller's reference to the query object.
            q = null;
            _c = null;
            return off;
        }

        /// <summary>
        /// Each item record is three strings, a 1-byte trade flag, a 4-byte disposal price and a
        /// final string, in that order. With all strings empty, a record takes 4+4+4+1+4+4 = 21
        /// bytes.
        /// </summary>
        public static GssProtocolBase gameConnect_v3_get_master_item_Response(byte[] pDat, int off, int size) {
            int str_size;
            bool isSuccess = false;
            GameConnectProt.v3_get_master_item_R res = null;
            try {
                res = new v3_get_master_item_R();
                res.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
                // Top-level counts in this decoder are 4-byte ints.
                res.num = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                // Allocates item_master to num entries before the loop writes into them by index.
                res.make_item_master(res.num);
                for (int i = 0; i<res.num; i++) {
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.item_master[i].appli_item_id = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.item_master[i].name = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.item_master[i].description = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                    res.item_master[i].trade_flag = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
                    res.item_master[i].disposal_price = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    // ver_list is the last field of a record, so the next record's appli_item_id
                    // length starts right after it.
                    if (str_size>0) { res.item_master[i].ver_list = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                }
                isSuccess = true;
            } finally {
                if (!isSuccess) {
                    res = null;
                }
            }
            return res;
        }

        /// <summary>
        /// The payload is a single dummy byte; no other query field is sent.
        /// </summary>
        public static int gameConnect_v3_get_all_master_item_Request(byte[] pDat, int off, int size, GssProtocolBase _c) {
            GameConnectProt.v3_get_all_master_item_Q q = (GameConnectProt.v3_get_all_master_item_Q)_c;
            off += GameConnectUtil.e_byte2byte(pDat, off, size, q.dummy);
            q = null;
            _c = null;
            return off;
        }

        /// <summary>
        /// Reads the same item record layout as gameConnect_v3_get_master_item_Response. The two
        /// share no code, so a change to the record format must be made in both for them to stay
        /// matching.
        /// </summary>
        public static GssProtocolBase gameConnect_v3_get_all_master_item_Response(byte[] pDat, int off, int size) {
            int str_size;
            bool isSuccess = false;
            GameConnectProt.v3_get_all_master_item_R res = null;
            try {
                res = new v3_get_all_master_item_R();
                res.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
                res.num = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                res.make_item_master(res.num);
                for (int i = 0; i<res.num; i++) {
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.item_master[i].appli_item_id = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.item_master[i].name = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.item_master[i].description = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                    res.item_master[i].trade_flag = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
                    res.item_master[i].disposal_price = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.item_master[i].ver_list = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                }
                isSuccess = true;
            } finally {
                if (!isSuccess) {
                    res = null;
                }
            }
            return res;
        }

        /// <summary>
        /// The payload is one dummy byte.
        /// </summary>
        public static int gameConnect_v3_get_base_banner_data_Request(byte[] pDat, int off, int size, GssProtocolBase _c) {
            GameConnectProt.v3_get_base_banner_data_Q q = (GameConnectProt.v3_get_base_banner_data_Q)_c;
            off += GameConnectUtil.e_byte2byte(pDat, off, size, q.dummy);
            q = null;
            _c = null;
            return off;
        }

        /// <summary>
        /// Each banner record is seven length-prefixed strings, with a 2-byte banner_type between
        /// the second and third. With all strings empty, a record is 7×4+2 = 30 bytes.
        /// </summary>
        public static GssProtocolBase gameConnect_v3_get_base_banner_data_Response(byte[] pDat, int off, int size) {
            int str_size;
            bool isSuccess = false;
            GameConnectProt.v3_get_base_banner_data_R res = null;
            try {
                res = new v3_get_base_banner_data_R();
                res.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
                res.num = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                res.make_base_banner_data(res.num);
                for (int i = 0; i<res.num; i++) {
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.base_banner_data[i].bases_banner_id = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.base_banner_data[i].appli_bases_banner_id = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                    // banner_type is the only fixed-width field in the record; reading it as 4
                    // bytes would shift every following string.
                    res.base_banner_data[i].banner_type = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.base_banner_data[i].relation_id = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.base_banner_data[i].add_path = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.base_banner_data[i].url = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    // end_time comes before start_time in the stream. Swapping these two reads
                    // would put each value in the other field without any error.
                    if (str_size>0) { res.base_banner_data[i].end_time = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.base_banner_data[i].start_time = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                }
                isSuccess = true;
            } finally {
                if (!isSuccess) {
                    res = null;
                }
            }
            return res;
        }

        /// <summary>
        /// Uses the same wire form as the master item query: a 4-byte count, then that many strings
        /// from id_array.
        /// </summary>
        public static int gameConnect_v3_get_master_weapon_animation_Request(byte[] pDat, int off, int size, GssProtocolBase _c) {
            GameConnectProt.v3_get_master_weapon_animation_Q q = (GameConnectProt.v3_get_master_weapon_animation_Q)_c;
            off += GameConnectUtil.e_int2byte(pDat, off, size, q.num);
            for (int i = 0; i<q.num; i++) {
                off += GameConnectUtil.e_string2byte(pDat, off, size, q.id_array[i]);
            }
            q = null;
            _c = null;
            return off;
        }

        /// <summary>
        /// Each record is three strings only, so it is 12 bytes when all are empty; the string
        /// lengths alone decide where the next record starts.
        /// </summary>
        public static GssProtocolBase gameConnect_v3_get_master_weapon_animation_Response(byte[] pDat, int off, int size) {
            int str_size;
            bool isSuccess = false;
            GameConnectProt.v3_get_master_weapon_animation_R res = null;
            try {
                res = new v3_get_master_weapon_animation_R();
                res.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
                res.num = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                res.make_special_weapon_master(res.num);
                for (int i = 0; i<res.num; i++) {
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.special_weapon_master[i].ace_unit_appli_item_id = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.special_weapon_master[i].weapon_appli_item_id = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.special_weapon_master[i].animation_id = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                }
                isSuccess = true;
            } finally {
                if (!isSuccess) {
                    res = null;
                }
            }
            return res;
        }

        /// <summary>
        /// The payload is one dummy byte.
        /// </summary>
        public static int gameConnect_v3_get_app_data_check_Request(byte[] pDat, int off, int size, GssProtocolBase _c) {
            GameConnectProt.v3_get_app_data_check_Q q = (GameConnectProt.v3_get_app_data_check_Q)_c;
            off += GameConnectUtil.e_byte2byte(pDat, off, size, q.dummy);
            q = null;
            _c = null;
            return off;
        }

        /// <summary>
        /// The shortest decoder: a success byte and a 4-byte revision, 5 bytes in all, with no
        /// counts or strings, so str_size is not declared.
        /// </summary>
        public static GssProtocolBase gameConnect_v3_get_app_data_check_Response(byte[] pDat, int off, int size) {
            bool isSuccess = false;
            GameConnectProt.v3_get_app_data_check_R res = null;
            try {
                res = new v3_get_app_data_check_R();
                res.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
                res.revision = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                isSuccess = true;
            } finally {
                if (!isSuccess) {
                    res = null;
                }
            }
            return res;
        }

        /// <summary>
        /// The payload is one dummy byte.
        /// </summary>
        public static int gameConnect_v3_get_all_deathblow_data_Request(byte[] pDat, int off, int size, GssProtocolBase _c) {
            GameConnectProt.v3_get_all_deathblow_data_Q q = (GameConnectProt.v3_get_all_deathblow_data_Q)_c;
            off += GameConnectUtil.e_byte2byte(pDat, off, size, q.dummy);
            q = null;
            _c = null;
            return off;
        }

        /// <summary>
        /// Each record is a 4-byte id, a name string, nine 4-byte ints and a description string.
        /// With empty strings, that is 10×4+2×4 = 48 bytes.
        /// </summary>
        public static GssProtocolBase gameConnect_v3_get_all_deathblow_data_Response(byte[] pDat, int off, int size) {
            int str_size;
            bool isSuccess = false;
            GameConnectProt.v3_get_all_deathblow_data_R res = null;
            try {
                res = new v3_get_all_deathblow_data_R();
                res.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
                res.num = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                res.make_deathblow_data(res.num);
                for (int i = 0; i<res.num; i++) {
                    res.deathblow_data[i].deathblow_id = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.deathblow_data[i].name = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                    // The nine ints from weapon_effect to support_param_3 are read back to back,
                    // so their order here is the only thing that maps each value to its field.
                    res.deathblow_data[i].weapon_effect = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    res.deathblow_data[i].weapon_hit = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    res.deathblow_data[i].attack_boost = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    res.deathblow_data[i].weapon_power = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    res.deathblow_data[i].support_type_id = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    res.deathblow_data[i].support_target_id = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    res.deathblow_data[i].support_param_1 = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    res.deathblow_data[i].support_param_2 = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    res.deathblow_data[i].support_param_3 = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.deathblow_data[i].description = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                }
                isSuccess = true;
            } finally {
                if (!isSuccess) {
                    res = null;
                }
            }
            return res;
        }

        /// <summary>
        /// The payload is one dummy byte.
        /// </summary>
        public static int gameConnect_v3_get_all_ability_data_Request(byte[] pDat, int off, int size, GssProtocolBase _c) {
            GameConnectProt.v3_get_all_ability_data_Q q = (GameConnectProt.v3_get_all_ability_data_Q)_c;
            off += GameConnectUtil.e_byte2byte(pDat, off, size, q.dummy);
            q = null;
            _c = null;
            return off;
        }

        /// <summary>
        /// Each record is a 4-byte id, a name string, four 4-byte ints and a description string: 28
        /// bytes with empty strings.
        /// </summary>
        public static GssProtocolBase gameConnect_v3_get_all_ability_data_Response(byte[] pDat, int off, int size) {
            int str_size;
            bool isSuccess = false;
            GameConnectProt.v3_get_all_ability_data_R res = null;
            try {
                res = new v3_get_all_ability_data_R();
                res.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
                res.num = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                res.make_ability_data(res.num);
                for (int i = 0; i<res.num; i++) {
                    res.ability_data[i].v3_ability_id = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.ability_data[i].name = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                    res.ability_data[i].ability_type_id = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    res.ability_data[i].ability_param_1 = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    res.ability_data[i].ability_param_2 = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    res.ability_data[i].ability_param_3 = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.ability_data[i].description = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                }
                isSuccess = true;
            } finally {
                if (!isSuccess) {
                    res = null;
                }
            }
            return res;
        }

        /// <summary>
        /// The payload is one dummy byte.
        /// </summary>
        public static int gameConnect_v3_get_all_suicide_data_Request(byte[] pDat, int off, int size, GssProtocolBase _c) {
            GameConnectProt.v3_get_all_suicide_data_Q q = (GameConnectProt.v3_get_all_suicide_data_Q)_c;
            off += GameConnectUtil.e_byte2byte(pDat, off, size, q.dummy);
            q = null;
            _c = null;
            return off;
        }

        /// <summary>
        /// Each record is two 4-byte ints, a description string and a trailing 4-byte series_id: 16
        /// bytes with an empty description. series_id follows the string, so it can only be located
        /// once the description length is known.
        /// </summary>
        public static GssProtocolBase gameConnect_v3_get_all_suicide_data_Response(byte[] pDat, int off, int size) {
            int str_size;
            bool isSuccess = false;
            GameConnectProt.v3_get_all_suicide_data_R res = null;
            try {
                res = new v3_get_all_suicide_data_R();
                res.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
                res.num = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                res.make_suicide_data(res.num);
                for (int i = 0; i<res.num; i++) {
                    res.suicide_data[i].v3_suicide_id = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    res.suicide_data[i].magnification = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.suicide_data[i].description = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                    res.suicide_data[i].series_id = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                }
                isSuccess = true;
            } finally {
                if (!isSuccess) {
                    res = null;
                }
            }
            return res;
        }

        /// <summary>
        /// The payload is one dummy byte.
        /// </summary>
        public static int gameConnect_v3_get_all_fulltime_skill_data_Request(byte[] pDat, int off, int size, GssProtocolBase _c) {
            GameConnectProt.v3_get_all_fulltime_skill_data_Q q = (GameConnectProt.v3_get_all_fulltime_skill_data_Q)_c;
            off += GameConnectUtil.e_byte2byte(pDat, off, size, q.dummy);
            q = null;
            _c = null;
            return off;
        }

        /// <summary>
        /// Each record is a 4-byte id and three strings, and param is read as a string, not a
        /// number. With empty strings, a record is 16 bytes.
        /// </summary>
        public static GssProtocolBase gameConnect_v3_get_all_fulltime_skill_data_Response(byte[] pDat, int off, int size) {
            int str_size;
            bool isSuccess = false;
            GameConnectProt.v3_get_all_fulltime_skill_data_R res = null;
            try {
                res = new v3_get_all_fulltime_skill_data_R();
                res.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
                res.num = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                res.make_fulltime_skill_data(res.num);
                for (int i = 0; i<res.num; i++) {
                    res.fulltime_skill_data[i].fulltime_skill_id = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.fulltime_skill_data[i].name = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.fulltime_skill_data[i].description = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.fulltime_skill_data[i].param = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                }
                isSuccess = true;
            } finally {
                if (!isSuccess) {
                    res = null;
                }
            }
            return res;
        }

        /// <summary>
        /// Unlike the other bulk queries in this file, the payload is a 4-byte user_id instead of a
        /// dummy byte.
        /// </summary>
        public static int gameConnect_v3_get_all_weapon_data_Request(byte[] pDat, int off, int size, GssProtocolBase _c) {
            GameConnectProt.v3_get_all_weapon_data_Q q = (GameConnectProt.v3_get_all_weapon_data_Q)_c;
            off += GameConnectUtil.e_int2byte(pDat, off, size, q.user_id);
            q = null;
            _c = null;
            return off;
        }

        /// <summary>
        /// Each record mixes widths: a string, a 1-byte series, a string, two 2-byte shorts, a
        /// 4-byte weapon_effect, then three 2-byte shorts. The fixed parts come to 1+2+2+4+2+2+2 =
        /// 15 bytes, plus two 4-byte prefixes, so a record is 23 bytes with empty strings.
        /// </summary>
        public static GssProtocolBase gameConnect_v3_get_all_weapon_data_Response(byte[] pDat, int off, int size) {
            int str_size;
            bool isSuccess = false;
            GameConnectProt.v3_get_all_weapon_data_R res = null;
            try {
                res = new v3_get_all_weapon_data_R();
                res.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
                res.num = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                res.make_weapon_data_ace(res.num);
                for (int i = 0; i<res.num; i++) {
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.weapon_data_ace[i].appli_item_id = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                    res.weapon_data_ace[i].series = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.weapon_data_ace[i].weapon_name = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                    res.weapon_data_ace[i].weapon_range = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
                    res.weapon_data_ace[i].weapon_category = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
                    // weapon_effect is the only 4-byte value in the record; reading it as 2 bytes
                    // would shift hit, power and reload and every later record.
                    res.weapon_data_ace[i].weapon_effect = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    res.weapon_data_ace[i].weapon_hit = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
                    res.weapon_data_ace[i].weapon_power = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
                    res.weapon_data_ace[i].weapon_reload = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
                }
                isSuccess = true;
            } finally {
                if (!isSuccess) {
                    res = null;
                }
            }
            return res;
        }

        /// <summary>
        /// Writes the fields in a fixed order that mixes ints, strings, a short and bytes, then the
        /// multiplayer user ids. The user count is written as one byte, followed by that many
        /// 4-byte ids, so 3 users add 1+12 = 13 bytes. multiplay_user_ids must hold at least
        /// multiplay_user_num entries.
        /// </summary>
        public static int gameConnect_v3_scenario_start_Request(byte[] pDat, int off, int size, GssProtocolBase _c) {
            GameConnectProt.v3_scenario_start_Q q = (GameConnectProt.v3_scenario_start_Q)_c;
            off += GameConnectUtil.e_int2byte(pDat, off, size, q.user_id);
            off += GameConnectUtil.e_string2byte(pDat, off, size, q.ticket_id);
            off += GameConnectUtil.e_int2byte(pDat, off, size, q.use_en);
            off += GameConnectUtil.e_string2byte(pDat, off, size, q.scenario_id);
            // now_en is written as a 2-byte short, although use_en above is written as a 4-byte
            // int.
            off += GameConnectUtil.e_short2byte(pDat, off, size, q.now_en);
            off += GameConnectUtil.e_int2byte(pDat, off, size, q.friend_id);
            off += GameConnectUtil.e_byte2byte(pDat, off, size, q.play_mode);
            off += GameConnectUtil.e_string2byte(pDat, off, size, q.force_id);
            off += GameConnectUtil.e_string2byte(pDat, off, size, q.multiplay_room_id);
            off += GameConnectUtil.e_string2byte(pDat, off, size, q.multiplay_room_name);
            off += GameConnectUtil.e_int2byte(pDat, off, size, q.multiplay_host_user_id);
            // Because the count goes out as a single byte, the loop below must run the same number
            // of times as that byte says, or the reader loses alignment.
            off += GameConnectUtil.e_byte2byte(pDat, off, size, q.multiplay_user_num);
            for (int i = 0; i<q.multiplay_user_num; i++) {
                off += GameConnectUtil.e_int2byte(pDat, off, size, q.multiplay_user_ids[i]);
            }
            q = null;
            _c = null;
            return off;
        }

        /// <summary>
        /// Decodes a battle master list followed by one bp_data entry. The master count here is a
        /// 2-byte short, not the 4-byte count used by the other list decoders in this file.
        /// </summary>
        public static GssProtocolBase gameConnect_v3_scenario_start_Response(byte[] pDat, int off, int size) {
            int str_size;
            bool isSuccess = false;
            GameConnectProt.v3_scenario_start_R res = null;
            try {
                res = new v3_scenario_start_R();
                res.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
                res.master_num = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
                res.make_battle_master(res.master_num);
                for (int i = 0; i<res.master_num; i++) {
                    // Each battle master record holds seven strings and 20 bytes of fixed fields,
                    // so with all strings empty it takes 7×4+20 = 48 bytes.
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.battle_master[i].pos_id = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.battle_master[i].appli_pos_id = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.battle_master[i].camp = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                    // reinforcement, the two 2-byte args and the four following single bytes sit
                    // between the camp string and the unit_id string.
                    res.battle_master[i].reinforcement = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
                    res.battle_master[i].arg1 = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
                    res.battle_master[i].arg2 = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
                    // Grid position and facing are single bytes each.
                    res.battle_master[i].pos_x = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
                    res.battle_master[i].pos_y = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
                    res.battle_master[i].way = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
                    res.battle_master[i].aggress = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.battle_master[i].unit_id = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                    res.battle_master[i].unit_level = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.battle_master[i].option_part_id = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.battle_master[i].character_id = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                    res.battle_master[i].character_level = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
                    // enemy_wait_time is the one 4-byte int in the record.
                    res.battle_master[i].enemy_wait_time = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    res.battle_master[i].enemy_follow_target = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.battle_master[i].friendly_appli_pos_id = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                    // The two trailing single bytes end the record, and the next record's pos_id
                    // length follows directly.
                    res.battle_master[i].trophy_type = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
                    res.battle_master[i].trophy_appearance_rate = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
                }
                // The loop bound of 1 reads exactly one bp_data entry: 2+2+4 bytes plus its
                // string. No make_ call sizes bp_data in this method, so it must already hold
                // element 0 after construction or this access throws.
                for (int i = 0; i<1; i++) {
                    res.bp_data[i].bp_max = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
                    res.bp_data[i].bp_now = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
                    str_size = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
                    if (str_size>0) { res.bp_data[i].bp_max_time = GameConnectUtil.mekeString(pDat, off, str_size); off += str_size; }
                }
                isSuccess = true;
            } finally {
                if (!isSuccess) {
                    res = null;
                }
            }
            return res;
        }
    }
}
