/*
 * Turns request objects for several game server APIs into bytes, and turns response bytes back
 * into result objects. Every API has a static Request method and a Response method. The Request
 * method casts the shared protocol base to its own request type, writes its fields at off in a
 * fixed order and returns the offset just past the last byte written. The Response method builds a
 * new result object, reads fields in a fixed order while moving off by each field's width, and
 * returns that object. The methods keep no state of their own. The field order in each pair is the
 * wire layout, so reordering, adding or dropping a step shifts every later field.
 */
using UnityEngine;

namespace PrilaLio
{
    public partial class GameConnectProt : MonoBehaviour
    {

        // APIコード[v3_get_bases_info] : お引っ越し処理初期化
        // シーケンサー側送信
        public static int gameConnect_v3_get_bases_info_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
        {
            // The cast throws InvalidCastException if the caller passes a request object of
            // another type, so the dispatcher must pair this encoder with a v3_get_bases_info_Q
            // instance.
            v3_get_bases_info_Q c = (v3_get_bases_info_Q)_c;

            // base(｢お引越し｣ユーザーリクエスト)

            // GXユーザーID
            off += GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);


            // Nulling c and _c only clears these local copies of the reference; the caller's
            // request object and its fields are left as they were.
            c = null;
            _c = null;
            // The result is an absolute offset, not a length. Starting at off = 10 and writing
            // user_id returns 10 plus the byte count e_int2byte reports, so the caller can use it
            // as the next starting point, or subtract its own start to get the message size.
            return off;
        }

        // シーケンサー側受信
        public static GameConnect.GssProtocolBase gameConnect_v3_get_bases_info_Response(byte[] pDat, int off, int size)
        {
            // success becomes true only after every read below has finished, which lets the
            // finally block tell a full parse from one cut short by an exception.
            bool	success = false;
            int		len;
            v3_get_bases_info_R	c = null;

            // There is no catch clause, so an exception raised by any read still leaves the method
            // after the finally block runs; only a normal completion reaches the return.
            try
            {
                c = new v3_get_bases_info_R();

            // base(｢お引越し｣ユーザーレスポンス)
 
                // 処理結果
                c.success = GameConnectUtil.d_byte2byte(pDat , off, size);
                // The d_ readers return only the value, not how many bytes they used, so every
                // read is followed by a manual advance that matches its width: 1 for a byte, 2 for
                // a short, 4 for an int.
                off++;

                // 新規フラグ
                c.new_flag = GameConnectUtil.d_byte2byte(pDat , off, size);
                off++;

                // 受け取りフラグ
                c.present_flag = GameConnectUtil.d_byte2byte(pDat , off, size);
                off++;

                // メッセージ
                len = GameConnectUtil.d_byte2int(pDat, off, size);
                // Strings arrive as a 4-byte length followed by that many bytes. With a length of
                // 6 the text takes 4 + 6 = 10 bytes, and the whole response here takes 3 flag
                // bytes plus those 10, so off ends 13 past where it started.
                off += 4;
                // A length of zero or below reads no text bytes, leaves c.text at whatever the new
                // object holds, and moves off only past the 4-byte length.
                if( len > 0 )
                {
                    // mekeString gets the string length as its limit instead of the buffer size,
                    // so the prefix alone decides how many bytes become text.
                    c.text = GameConnectUtil.mekeString(pDat , off, len);
                    off += len;
                }

                success = true;
            }
            finally{
                if(!success){
                    // Reached only when an exception is already propagating, so the cleared local
                    // is never returned; a caller sees either the exception or a fully read
                    // object.
                    c = null;
                }
            }
            // Unlike the Request methods, the final offset is not passed back, so a caller holding
            // several messages in one buffer cannot learn from this method where the next one
            // starts.
            return c;
        }

        // APIコード[v3_get_maintenance] : メンテナンス情報取得
        // シーケンサー側送信
        public static int gameConnect_v3_get_maintenance_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
        {
            // The request body for this API holds just one field, c.dummy, written with the
            // single-byte encoder; the returned offset is the start plus whatever e_byte2byte
            // reports.
            v3_get_maintenance_Q c = (v3_get_maintenance_Q)_c;

            // ダミー
            off += GameConnectUtil.e_byte2byte( pDat, off, size, c.dummy );


            c = null;
            _c = null;
            return off;
        }

        // シーケンサー側受信
        public static GameConnect.GssProtocolBase gameConnect_v3_get_maintenance_Response(byte[] pDat, int off, int size)
        {
            bool	success = false;
            int		len;
            v3_get_maintenance_R	c = null;

            try
            {
                // A new result object is made on each call, so nothing from an earlier response
                // carries over into this one.
                c = new v3_get_maintenance_R();

                // モード
                len = GameConnectUtil.d_byte2int(pDat, off, size);
                off += 4;
                // For a mode string of 5 bytes the prefix holds 5 and off moves 4 + 5 = 9; for a
                // prefix of 0 it moves 4 and c.mode keeps its initial value.
                if( len > 0 )
                {
                    c.mode = GameConnectUtil.mekeString(pDat , off, len);
                    off += len;
                }

                success = true;
            }
            finally{
                if(!success){
                    c = null;
                }
            }
            return c;
        }

        // APIコード[v3_develop_unit_ace] : ユニット開発
        // シーケンサー側送信
        public static int gameConnect_v3_develop_unit_ace_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
        {
            // Fields go out in this order: user_id, ticket_id, recipe id, material count, the
            // material entries, develop_after_unit_id and capital; the receiving side depends on
            // the same order.
            v3_develop_unit_ace_Q c = (v3_develop_unit_ace_Q)_c;

            // base(｢エース機能｣ユーザーリクエスト)

            // GXユーザーID
            off += GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);



            // 開発チケットID
            off += GameConnectUtil.e_string2byte(pDat, off, size, c.ticket_id);


            // エース開発レシピID
            off += GameConnectUtil.e_int2byte(pDat, off, size, c.ace_create_cookbook_id);


            // エース素材数
            off += GameConnectUtil.e_int2byte(pDat, off, size, c.material_num);

            // The loop runs material_num times and indexes ace_material_list directly, so the list
            // must hold at least that many entries, or an IndexOutOfRangeException stops encoding
            // with the buffer only partly written.
            for (int i0 = 0; i0 < c.material_num; i0++)
            {// ユーザーアイテムID
                // Each entry is written whole before the next one starts: user_item_id,
                // appli_item_id, then num. With two entries the sequence is id1, item1, num1, id2,
                // item2, num2.
                off += GameConnectUtil.e_string2byte(pDat, off, size, c.ace_material_list[i0].user_item_id);


                // アイテムID
                off += GameConnectUtil.e_string2byte(pDat, off, size, c.ace_material_list[i0].appli_item_id);


                // 数
                off += GameConnectUtil.e_int2byte(pDat, off, size, c.ace_material_list[i0].num);
            }


            // 開発後のユニットまたはキャラクターのアプリケーションIDまたは、開発後のユニットまたはキャラクターのGXIDを指定。
            off += GameConnectUtil.e_string2byte(pDat, off, size, c.develop_after_unit_id);


            // capital has no field comment but is the last value of this request; moving it ahead
            // of develop_after_unit_id would change which bytes the server reads as which field.
            off += GameConnectUtil.e_int2byte(pDat, off, size, c.capital);


            c = null;
            _c = null;
            // The returned offset covers the whole request. With material_num = 0 the loop writes
            // nothing, and only the count itself sits between the recipe id and
            // develop_after_unit_id.
            return off;
        }

        // シーケンサー側受信
        public static GameConnect.GssProtocolBase gameConnect_v3_develop_unit_ace_Response(byte[] pDat, int off, int size)
        {
            bool	success = false;
            int		len;
            v3_develop_unit_ace_R	c = null;

            try
            {
                c = new v3_develop_unit_ace_R();

            // base(｢エース機能｣ユーザーレスポンス)

                // 処理結果
                c.success = GameConnectUtil.d_byte2byte(pDat , off, size);
                // The success byte always comes first, ahead of the task record, in each ace
                // response here.
                off++;

                // This loop runs exactly once, for index 0, and no make_ call comes before it, so
                // v3_task_data must already hold an element at index 0 after construction or the
                // first access throws.
                for (int i0 = 0; i0 < 1; i0++)
                {// タスクID
                    len = GameConnectUtil.d_byte2int(pDat, off, size);
                    off += 4;
                    if( len > 0 )
                    {
                        // As with every string field here, a non-positive length leaves task_id
                        // untouched and only the 4-byte prefix is consumed.
                        c.v3_task_data[i0].task_id = GameConnectUtil.mekeString(pDat , off, len);
                        off += len;
                    }


                    // タイプ
                    c.v3_task_data[i0].type = GameConnectUtil.d_byte2byte(pDat , off, size);
                    off++;


                    // 素材数
                    c.v3_task_data[i0].material_array_num = GameConnectUtil.d_byte2short(pDat , off, size);
                    off += 2;
                    // make_material_appli_item_id_array gets the count just read, and the loop
                    // below writes indices 0 to count minus 1, so it has to leave an array at
                    // least that long in place before any element is stored.
                    c.v3_task_data[i0].make_material_appli_item_id_array(c.v3_task_data[i0].material_array_num);
                    for (int i1 = 0; i1 < c.v3_task_data[i0].material_array_num; i1++)
                    {// 素材アプリケーションアイテムID
                        len = GameConnectUtil.d_byte2int(pDat, off, size);
                        off += 4;
                        if( len > 0 )
                        {
                            c.v3_task_data[i0].material_appli_item_id_array[i1] = GameConnectUtil.mekeString(pDat , off, len);
                            off += len;
                        }
                    }

                    // 使用数
                    c.v3_task_data[i0].make_use_material_num_array(c.v3_task_data[i0].material_array_num);
                    // The usage counts follow only after every material id has been read, forming
                    // a second array parallel to the ids rather than interleaved with them. With 2
                    // materials whose ids are 1 and 2 bytes long, the ids take (4+1) + (4+2) = 11
                    // bytes and the counts then take 2 × 2 = 4 bytes.
                    for (int i1 = 0; i1 < c.v3_task_data[i0].material_array_num; i1++)
                    {
                        c.v3_task_data[i0].use_material_num_array[i1] = GameConnectUtil.d_byte2short(pDat , off, size);
                        off += 2;
                    }


                    // 獲得アイテム数
                    c.v3_task_data[i0].gaining_item_array_num = GameConnectUtil.d_byte2short(pDat , off, size);
                    off += 2;
                    // gaining_item_array_num sizes three parallel arrays read one after another:
                    // all item ids, then all item counts, then all user item ids. Index i in each
                    // array describes the same gained item.
                    c.v3_task_data[i0].make_gaining_item_appli_item_id_array(c.v3_task_data[i0].gaining_item_array_num);
                    for (int i1 = 0; i1 < c.v3_task_data[i0].gaining_item_array_num; i1++)
                    {// 獲得アイテムアプリケーションアイテムID
                        len = GameConnectUtil.d_byte2int(pDat, off, size);
                        off += 4;
                        if( len > 0 )
                        {
                            c.v3_task_data[i0].gaining_item_appli_item_id_array[i1] = GameConnectUtil.mekeString(pDat , off, len);
                            off += len;
                        }
                    }
                    // The count array is sized from the same gaining_item_array_num as the id
                    // array above, keeping the indices of the two aligned.
                    c.v3_task_data[i0].make_gaining_item_num_array(c.v3_task_data[i0].gaining_item_array_num);
                    for (int i1 = 0; i1 < c.v3_task_data[i0].gaining_item_array_num; i1++)
                    {// 獲得アイテム個数
                        c.v3_task_data[i0].gaining_item_num_array[i1] = GameConnectUtil.d_byte2short(pDat , off, size);
                        off += 2;
                    }
                    // The third parallel array is prepared with the same count; a short count
                    // would leave later indices unwritable.
                    c.v3_task_data[i0].make_gaining_user_item_id_array(c.v3_task_data[i0].gaining_item_array_num);
                    for (int i1 = 0; i1 < c.v3_task_data[i0].gaining_item_array_num; i1++)
                    {// 獲得アイテムGXユーザーアイテムID
                        len = GameConnectUtil.d_byte2int(pDat, off, size);
                        off += 4;
                        if( len > 0 )
                        {
                            c.v3_task_data[i0].gaining_user_item_id_array[i1] = GameConnectUtil.mekeString(pDat , off, len);
                            off += len;
                        }
                    }

// YYYY-MM-DD hh:mm:ss 形
                    len = GameConnectUtil.d_byte2int(pDat, off, size);
                    // end_time closes the task record and is read like the other strings. A record
                    // with no materials, no gained items, and empty task_id and end_time takes 4 +
                    // 1 + 2 + 2 + 4 = 13 bytes after the success byte.
                    off += 4;
                    if( len > 0 )
                    {
                        c.v3_task_data[i0].end_time = GameConnectUtil.mekeString(pDat , off, len);
                        off += len;
                    }

                }

                success = true;
            }
            finally{
                if(!success){
                    c = null;
                }
            }
            return c;
        }

        // APIコード[v3_check_task] : 開発アイテム受け取り
        // シーケンサー側送信
        public static int gameConnect_v3_check_task_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
        {
            // The check request sends the user id, the ticket id and then a counted list of task
            // ids.
            v3_check_task_Q c = (v3_check_task_Q)_c;

            // base(｢エース機能｣ユーザーリクエスト)

            // GXユーザーID
            off += GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);

            // チケットID
            off += GameConnectUtil.e_string2byte(pDat, off, size, c.ticket_id);


            // タスクID数
            off += GameConnectUtil.e_byte2byte(pDat, off, size, c.task_id_num);

            // The count is written with the single-byte encoder, and the loop runs task_id_num
            // times over task_id_list. The list must therefore hold at least that many entries;
            // the ids are written one after another.
            for (int i0 = 0; i0 < c.task_id_num; i0++)
            {// タスクID
                off += GameConnectUtil.e_string2byte(pDat, off, size, c.task_id_list[i0]);
            }


            c = null;
            _c = null;
            // With task_id_num = 0, only the user id, ticket id and the count are written before
            // this offset is returned.
            return off;
        }

        // シーケンサー側受信
        public static GameConnect.GssProtocolBase gameConnect_v3_check_task_Response(byte[] pDat, int off, int size)
        {
            bool	success = false;
            int		len;
            v3_check_task_R	c = null;

            try
            {
                c = new v3_check_task_R();

            // base(｢エース機能｣ユーザーレスポンス)

                // 処理結果
                c.success = GameConnectUtil.d_byte2byte(pDat , off, size);
                off++;


                // タスク数
                c.task_num = GameConnectUtil.d_byte2short(pDat , off, size);
                off += 2;
                // The number of task records comes from the response as a 2-byte count, and
                // make_v3_task_data_array prepares v3_task_data_array for it. The develop
                // responses instead read one record into an existing v3_task_data. A count of 0
                // skips the loop, leaving success and the count as the only fields read.
                c.make_v3_task_data_array(c.task_num);
                // Each record uses the same layout as the single-record reader in the develop
                // responses, and records sit back to back, so a length read wrongly in one record
                // misaligns every later record.
                for (int i0 = 0; i0 < c.task_num; i0++)
                {// タスクID
                    len = GameConnectUtil.d_byte2int(pDat, off, size);
                    off += 4;
                    if( len > 0 )
                    {
                        c.v3_task_data_array[i0].task_id = GameConnectUtil.mekeString(pDat , off, len);
                        off += len;
                    }


                    // タイプ
                    c.v3_task_data_array[i0].type = GameConnectUtil.d_byte2byte(pDat , off, size);
                    off++;


                    // 素材数
                    c.v3_task_data_array[i0].material_array_num = GameConnectUtil.d_byte2short(pDat , off, size);
                    off += 2;
                    // As in the develop responses, the array is prepared from the count just read
                    // before any element is stored.
                    c.v3_task_data_array[i0].make_material_appli_item_id_array(c.v3_task_data_array[i0].material_array_num);
                    for (int i1 = 0; i1 < c.v3_task_data_array[i0].material_array_num; i1++)
                    {// 素材アプリケーションアイテムID
                        len = GameConnectUtil.d_byte2int(pDat, off, size);
                        off += 4;
                        if( len > 0 )
                        {
                            c.v3_task_data_array[i0].material_appli_item_id_array[i1] = GameConnectUtil.mekeString(pDat , off, len);
                            off += len;
                        }
                    }

                    // 使用数
                    c.v3_task_data_array[i0].make_use_material_num_array(c.v3_task_data_array[i0].material_array_num);
                    for (int i1 = 0; i1 < c.v3_task_data_array[i0].material_array_num; i1++)
                    {
                        c.v3_task_data_array[i0].use_material_num_array[i1] = GameConnectUtil.d_byte2short(pDat , off, size);
                        off += 2;
                    }


                    // 獲得アイテム数
                    c.v3_task_data_array[i0].gaining_item_array_num = GameConnectUtil.d_byte2short(pDat , off, size);
                    off += 2;
                    c.v3_task_data_array[i0].make_gaining_item_appli_item_id_array(c.v3_task_data_array[i0].gaining_item_array_num);
                    for (int i1 = 0; i1 < c.v3_task_data_array[i0].gaining_item_array_num; i1++)
                    {// 獲得アイテムアプリケーションアイテムID
                        len = GameConnectUtil.d_byte2int(pDat, off, size);
                        off += 4;
                        if( len > 0 )
                        {
                            c.v3_task_data_array[i0].gaining_item_appli_item_id_array[i1] = GameConnectUtil.mekeString(pDat , off, len);
                            off += len;
                        }
                    }
                    c.v3_task_data_array[i0].make_gaining_item_num_array(c.v3_task_data_array[i0].gaining_item_array_num);
                    for (int i1 = 0; i1 < c.v3_task_data_array[i0].gaining_item_array_num; i1++)
                    {// 獲得アイテム個数
                        c.v3_task_data_array[i0].gaining_item_num_array[i1] = GameConnectUtil.d_byte2short(pDat , off, size);
                        off += 2;
                    }
                    c.v3_task_data_array[i0].make_gaining_user_item_id_array(c.v3_task_data_array[i0].gaining_item_array_num);
                    // The user item id list is the last of the three gained-item arrays; all three
                    // share gaining_item_array_num as their length.
                    for (int i1 = 0; i1 < c.v3_task_data_array[i0].gaining_item_array_num; i1++)
                    {// 獲得アイテムGXユーザーアイテムID
                        len = GameConnectUtil.d_byte2int(pDat, off, size);
                        off += 4;
                        if( len > 0 )
                        {
                            c.v3_task_data_array[i0].gaining_user_item_id_array[i1] = GameConnectUtil.mekeString(pDat , off, len);
                            off += len;
                        }
                    }

// YYYY-MM-DD hh:mm:ss 形
                    len = GameConnectUtil.d_byte2int(pDat, off, size);
                    off += 4;
                    if( len > 0 )
                    {
                        c.v3_task_data_array[i0].end_time = GameConnectUtil.mekeString(pDat , off, len);
                        off += len;
                    }

                }

                success = true;
            }
            finally{
                if(!success){
                    c = null;
                }
            }
            return c;
        }

        // APIコード[v3_develop_character_ace] : キャラクター開発
        // シーケンサー側送信
        public static int gameConnect_v3_develop_character_ace_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
        {
            // This encoder writes the same sequence as the unit development request, with
            // develop_after_character_id in place of develop_after_unit_id.
            v3_develop_character_ace_Q c = (v3_develop_character_ace_Q)_c;

            // base(｢エース機能｣ユーザーリクエスト)

            // GXユーザーID
            off += GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);



            // 開発チケットID
            off += GameConnectUtil.e_string2byte(pDat, off, size, c.ticket_id);


            // エース開発レシピID
            off += GameConnectUtil.e_int2byte(pDat, off, size, c.ace_create_cookbook_id);


            // エース素材数
            off += GameConnectUtil.e_int2byte(pDat, off, size, c.material_num);

            // Same precondition as the unit request: ace_material_list needs at least material_num
            // entries.
            for (int i0 = 0; i0 < c.material_num; i0++)
            {// ユーザーアイテムID
                off += GameConnectUtil.e_string2byte(pDat, off, size, c.ace_material_list[i0].user_item_id);


                // アイテムID
                off += GameConnectUtil.e_string2byte(pDat, off, size, c.ace_material_list[i0].appli_item_id);


                // 数
                off += GameConnectUtil.e_int2byte(pDat, off, size, c.ace_material_list[i0].num);
            }


            // 開発後のユニットまたはキャラクターのアプリケーションIDまたは、開発後のユニットまたはキャラクターのGXIDを指定。
            off += GameConnectUtil.e_string2byte(pDat, off, size, c.develop_after_character_id);


            // capital is again the final field, after the character id.
            off += GameConnectUtil.e_int2byte(pDat, off, size, c.capital);


            c = null;
            _c = null;
            return off;
        }

        // シーケンサー側受信
        public static GameConnect.GssProtocolBase gameConnect_v3_develop_character_ace_Response(byte[] pDat, int off, int size)
        {
            bool	success = false;
            int		len;
            v3_develop_character_ace_R	c = null;

            try
            {
                c = new v3_develop_character_ace_R();

            // base(｢エース機能｣ユーザーレスポンス)

                // 処理結果
                c.success = GameConnectUtil.d_byte2byte(pDat , off, size);
                off++;

                // Exactly one task record is read into v3_task_data[0], which must already exist
                // on the new object.
                for (int i0 = 0; i0 < 1; i0++)
                {// タスクID
                    len = GameConnectUtil.d_byte2int(pDat, off, size);
                    off += 4;
                    if( len > 0 )
                    {
                        c.v3_task_data[i0].task_id = GameConnectUtil.mekeString(pDat , off, len);
                        off += len;
                    }


                    // タイプ
                    c.v3_task_data[i0].type = GameConnectUtil.d_byte2byte(pDat , off, size);
                    off++;


                    // 素材数
                    c.v3_task_data[i0].material_array_num = GameConnectUtil.d_byte2short(pDat , off, size);
                    off += 2;
                    c.v3_task_data[i0].make_material_appli_item_id_array(c.v3_task_data[i0].material_array_num);
                    for (int i1 = 0; i1 < c.v3_task_data[i0].material_array_num; i1++)
                    {// 素材アプリケーションアイテムID
                        len = GameConnectUtil.d_byte2int(pDat, off, size);
                        off += 4;
                        if( len > 0 )
                        {
                            c.v3_task_data[i0].material_appli_item_id_array[i1] = GameConnectUtil.mekeString(pDat , off, len);
                            off += len;
                        }
                    }

                    // 使用数
                    c.v3_task_data[i0].make_use_material_num_array(c.v3_task_data[i0].material_array_num);
                    for (int i1 = 0; i1 < c.v3_task_data[i0].material_array_num; i1++)
                    {
                        c.v3_task_data[i0].use_material_num_array[i1] = GameConnectUtil.d_byte2short(pDat , off, size);
                        off += 2;
                    }


                    // 獲得アイテム数
                    c.v3_task_data[i0].gaining_item_array_num = GameConnectUtil.d_byte2short(pDat , off, size);
                    off += 2;
                    c.v3_task_data[i0].make_gaining_item_appli_item_id_array(c.v3_task_data[i0].gaining_item_array_num);
                    for (int i1 = 0; i1 < c.v3_task_data[i0].gaining_item_array_num; i1++)
                    {// 獲得アイテムアプリケーションアイテムID
                        len = GameConnectUtil.d_byte2int(pDat, off, size);
                        off += 4;
                        if( len > 0 )
                        {
                            c.v3_task_data[i0].gaining_item_appli_item_id_array[i1] = GameConnectUtil.mekeString(pDat , off, len);
                            off += len;
                        }
                    }
                    c.v3_task_data[i0].make_gaining_item_num_array(c.v3_task_data[i0].gaining_item_array_num);
                    for (int i1 = 0; i1 < c.v3_task_data[i0].gaining_item_array_num; i1++)
                    {// 獲得アイテム個数
                        c.v3_task_data[i0].gaining_item_num_array[i1] = GameConnectUtil.d_byte2short(pDat , off, size);
                        off += 2;
                    }
                    c.v3_task_data[i0].make_gaining_user_item_id_array(c.v3_task_data[i0].gaining_item_array_num);
                    for (int i1 = 0; i1 < c.v3_task_data[i0].gaining_item_array_num; i1++)
                    {// 獲得アイテムGXユーザーアイテムID
                        len = GameConnectUtil.d_byte2int(pDat, off, size);
                        off += 4;
                        if( len > 0 )
                        {
                            c.v3_task_data[i0].gaining_user_item_id_array[i1] = GameConnectUtil.mekeString(pDat , off, len);
                            off += len;
                        }
                    }

// YYYY-MM-DD hh:mm:ss 形
                    len = GameConnectUtil.d_byte2int(pDat, off, size);
                    off += 4;
                    if( len > 0 )
                    {
                        c.v3_task_data[i0].end_time = GameConnectUtil.mekeString(pDat , off, len);
                        off += len;
                    }

                }

                success = true;
            }
            finally{
                if(!success){
                    c = null;
                }
            }
            return c;
        }

        // APIコード[v3_strengthen_unit_ace] : ユニット強化
        // シーケンサー側送信
        public static int gameConnect_v3_strengthen_unit_ace_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
        {
            // This request has no recipe id. It puts capital between the material entries and a
            // full unit record, so the unit record is sent along with the materials.
            v3_strengthen_unit_ace_Q c = (v3_strengthen_unit_ace_Q)_c;

            // base(｢エース機能｣ユーザーリクエスト)

            // GXユーザーID
            off += GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);


            // 開発チケットID
            off += GameConnectUtil.e_string2byte(pDat, off, size, c.ticket_id);


            // エース素材数
            off += GameConnectUtil.e_int2byte(pDat, off, size, c.material_num);

            for (int i0 = 0; i0 < c.material_num; i0++)
            {// ユーザーアイテムID
                off += GameConnectUtil.e_string2byte(pDat, off, size, c.ace_material_list[i0].user_item_id);


                // アイテムID
                off += GameConnectUtil.e_string2byte(pDat, off, size, c.ace_material_list[i0].appli_item_id);


                // 数
                off += GameConnectUtil.e_int2byte(pDat, off, size, c.ace_material_list[i0].num);
            }


            // Here capital precedes the unit record, whereas in the development requests it is the
            // final field.
            off += GameConnectUtil.e_int2byte(pDat, off, size, c.capital);

            // Exactly one unit record is written, from unit_data[0]; unit_data must be non-null
            // and hold at least one element.
            for (int i0 = 0; i0 < 1; i0++)
            {// ユニットユーザーアイテムID(アプリユーザーユニット)
                off += GameConnectUtil.e_string2byte(pDat, off, size, c.unit_data[i0].user_item_id);


                // ユニットID(アプリユーザーユニット)
                off += GameConnectUtil.e_string2byte(pDat, off, size, c.unit_data[i0].unit_id);


                // レベル
                off += GameConnectUtil.e_short2byte(pDat, off, size, c.unit_data[i0].unit_level);


                // 使用コア数(本計算では初期コア数も含む)
                off += GameConnectUtil.e_int2byte(pDat, off, size, c.unit_data[i0].unit_use_core);


                // 装甲値増分
                off += GameConnectUtil.e_short2byte(pDat, off, size, c.unit_data[i0].add_hp);


                // 格闘攻撃値増分
                off += GameConnectUtil.e_short2byte(pDat, off, size, c.unit_data[i0].add_short_power);


                // 射撃攻撃値増分
                off += GameConnectUtil.e_short2byte(pDat, off, size, c.unit_data[i0].add_middle_power);


                // 実弾攻撃値増分
                off += GameConnectUtil.e_short2byte(pDat, off, size, c.unit_data[i0].add_long_power);


                // 防御値増分
                off += GameConnectUtil.e_short2byte(pDat, off, size, c.unit_data[i0].add_defense);


                // 命中値増分
                off += GameConnectUtil.e_short2byte(pDat, off, size, c.unit_data[i0].add_hit_score);


                // 反応値増分
                off += GameConnectUtil.e_short2byte(pDat, off, size, c.unit_data[i0].add_response);


                // 機動値増分
                off += GameConnectUtil.e_short2byte(pDat, off, size, c.unit_data[i0].add_speed);


                // 初期装備個数
                off += GameConnectUtil.e_byte2byte(pDat, off, size, c.unit_data[i0].default_weapon_num);

                // The weapon count goes out through the single-byte encoder. The loop then writes
                // that many item-id strings from default_weapon_appli_item_ids, which must be at
                // least that long.
                for (int i1 = 0; i1 < c.unit_data[i0].default_weapon_num; i1++)
                {// 初期装備アプリケーションアイテムID
                    off += GameConnectUtil.e_string2byte(pDat, off, size, c.unit_data[i0].default_weapon_appli_item_ids[i1]);
                }


                // 必殺技ID
                off += GameConnectUtil.e_int2byte(pDat, off, size, c.unit_data[i0].deathblow_id);


                // 特性スキルの数
                off += GameConnectUtil.e_byte2byte(pDat, off, size, c.unit_data[i0].v3_ability_id_num);

                // Ability ids are written as ints, unlike the weapon ids above, which are strings;
                // the count before them again uses the byte encoder.
                for (int i1 = 0; i1 < c.unit_data[i0].v3_ability_id_num; i1++)
                {// 特性スキルID
                    off += GameConnectUtil.e_int2byte(pDat, off, size, c.unit_data[i0].v3_ability_ids[i1]);
                }


                // 自爆特殊戦法ID
                off += GameConnectUtil.e_int2byte(pDat, off, size, c.unit_data[i0].v3_suicide_id);


                // キャラクターレベル上限
                off += GameConnectUtil.e_byte2byte(pDat, off, size, c.unit_data[i0].level_cap);


                // 新規フラグ
                off += GameConnectUtil.e_byte2byte(pDat, off, size, c.unit_data[i0].new_flag);


                // 解禁フラグ(True=解禁済み,False=ロック中)
                off += GameConnectUtil.e_byte2byte(pDat, off, size, c.unit_data[i0].lock_flag);


                // アプリケーションで使用する変数
                off += GameConnectUtil.e_short2byte(pDat, off, size, c.unit_data[i0].status);
            }


            c = null;
            _c = null;
            return off;
        }

        // シーケンサー側受信
        public static GameConnect.GssProtocolBase gameConnect_v3_strengthen_unit_ace_Response(byte[] pDat, int off, int size)
        {
            bool	success = false;
            v3_strengthen_unit_ace_R	c = null;

            try
            {
                c = new v3_strengthen_unit_ace_R();

            // base(｢エース機能｣ユーザーレスポンス)

                // 処理結果
                c.success = GameConnectUtil.d_byte2byte(pDat , off, size);
                // The response for this API holds only the success byte. off is advanced past it
                // though the new offset is not used afterwards, and any bytes after it are not
                // read.
                off++;




                success = true;
            }
            finally{
                if(!success){
                    c = null;
                }
            }
            return c;
        }

        // APIコード[v3_strengthen_character_ace] : キャラクター強化
        // シーケンサー側送信
        public static int gameConnect_v3_strengthen_character_ace_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
        {
            // Same header as the unit strengthen request (user id, ticket id, materials, capital),
            // followed by a single character record instead of a unit record.
            v3_strengthen_character_ace_Q c = (v3_strengthen_character_ace_Q)_c;

            // base(｢エース機能｣ユーザーリクエスト)

            // GXユーザーID
            off += GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);


            // 開発チケットID
            off += GameConnectUtil.e_string2byte(pDat, off, size, c.ticket_id);


            // エース素材数
            off += GameConnectUtil.e_int2byte(pDat, off, size, c.material_num);

            for (int i0 = 0; i0 < c.material_num; i0++)
            {// ユーザーアイテムID
                off += GameConnectUtil.e_string2byte(pDat, off, size, c.ace_material_list[i0].user_item_id);


                // アイテムID
                off += GameConnectUtil.e_string2byte(pDat, off, size, c.ace_material_list[i0].appli_item_id);


                // 数
                off += GameConnectUtil.e_int2byte(pDat, off, size, c.ace_material_list[i0].num);
            }


            off += GameConnectUtil.e_int2byte(pDat, off, size, c.capital);

            // The character record differs from the unit record. After level and core count come
            // five stat increments instead of eight, then two counted string lists, where the unit
            // has weapon strings, a deathblow id and int ability ids.
            for (int i0 = 0; i0 < 1; i0++)
            {// キャラクターユーザーアイテムID(アプリユーザーユニット)
                off += GameConnectUtil.e_string2byte(pDat, off, size, c.character_data[i0].user_item_id);


                // キャラクターID(アプリユーザーユニット)
                off += GameConnectUtil.e_string2byte(pDat, off, size, c.character_data[i0].character_id);


                // レベル
                off += GameConnectUtil.e_short2byte(pDat, off, size, c.character_data[i0].character_level);


                // 使用コア数(計算では初期コア数も含む)
                off += GameConnectUtil.e_int2byte(pDat, off, size, c.character_data[i0].character_use_core);


                // 格闘力パラメーター増分
                off += GameConnectUtil.e_short2byte(pDat, off, size, c.character_data[i0].add_short_power);


                // 射撃力パラメーター増分
                off += GameConnectUtil.e_short2byte(pDat, off, size, c.character_data[i0].add_middle_power);


                // 実弾力パラメーター増分
                off += GameConnectUtil.e_short2byte(pDat, off, size, c.character_data[i0].add_long_power);


                // 防御力パラメーター増分
                off += GameConnectUtil.e_short2byte(pDat, off, size, c.character_data[i0].add_defense);


                // 反応力パラメーター増分
                off += GameConnectUtil.e_short2byte(pDat, off, size, c.character_data[i0].add_response);


                // 初期スキルコンビネーション個数
                off += GameConnectUtil.e_byte2byte(pDat, off, size, c.character_data[i0].skill_combination_num);

                // The skill combination count uses the byte encoder, and
                // skill_combination_appli_item_ids must hold at least that many strings.
                for (int i1 = 0; i1 < c.character_data[i0].skill_combination_num; i1++)
                {// 初期スキルコンビネーションID
                    off += GameConnectUtil.e_string2byte(pDat, off, size, c.character_data[i0].skill_combination_appli_item_ids[i1]);
                }


                // 全域スキルの数
                off += GameConnectUtil.e_byte2byte(pDat, off, size, c.character_data[i0].fulltime_skill_num);

                // fulltime_skill_ids likewise must hold at least fulltime_skill_num entries; its
                // strings follow directly after the combination list.
                for (int i1 = 0; i1 < c.character_data[i0].fulltime_skill_num; i1++)
                {// キャラクター全域スキルID
                    off += GameConnectUtil.e_string2byte(pDat, off, size, c.character_data[i0].fulltime_skill_ids[i1]);
                }


                // 自爆特殊戦法ID
                off += GameConnectUtil.e_int2byte(pDat, off, size, c.character_data[i0].v3_suicide_id);


                // キャラクターレベル上限
                off += GameConnectUtil.e_byte2byte(pDat, off, size, c.character_data[i0].level_cap);


                // 新規フラグ
                off += GameConnectUtil.e_byte2byte(pDat, off, size, c.character_data[i0].new_flag);


                // 解禁フラグ
                off += GameConnectUtil.e_byte2byte(pDat, off, size, c.character_data[i0].lock_flag);


                // アプリケーションで使用する変数
                off += GameConnectUtil.e_short2byte(pDat, off, size, c.character_data[i0].status);
            }


            c = null;
            _c = null;
            return off;
        }

        // シーケンサー側受信
        public static GameConnect.GssProtocolBase gameConnect_v3_strengthen_character_ace_Response(byte[] pDat, int off, int size)
        {
            bool	success = false;
            v3_strengthen_character_ace_R	c = null;

            try
            {
                c = new v3_strengthen_character_ace_R();

            // base(｢エース機能｣ユーザーレスポンス)

                // 処理結果
                c.success = GameConnectUtil.d_byte2byte(pDat , off, size);
                // Only the success byte is read here as well.
                off++;




                success = true;
            }
            finally{
                if(!success){
                    c = null;
                }
            }
            return c;
        }

        // APIコード[v3_arouse_unit_ace] : ユニット覚醒
        // シーケンサー側送信
        public static int gameConnect_v3_arouse_unit_ace_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
        {
            // Compared with the unit strengthen request, this one adds an awakening recipe id and
            // arouse_user_item_id before the materials and a second material list after them. The
            // unit record at the end has the same layout.
            v3_arouse_unit_ace_Q c = (v3_arouse_unit_ace_Q)_c;

            // base(｢エース機能｣ユーザーリクエスト)

            off += GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);


            // ticket_id follows user_id directly, as in the other ace requests; neither field has
            // a comment here, so only its position fixes its meaning on the wire.
            off += GameConnectUtil.e_string2byte(pDat, off, size, c.ticket_id);


            // GX覚醒レシピID
            off += GameConnectUtil.e_int2byte(pDat, off, size, c.ace_awaking_cookbook_id);


            // 覚醒同調ユーザーアイテムID
            off += GameConnectUtil.e_string2byte(pDat, off, size, c.arouse_user_item_id);


            // エース素材数
            off += GameConnectUtil.e_int2byte(pDat, off, size, c.material_num);

            for (int i0 = 0; i0 < c.material_num; i0++)
            {// ユーザーアイテムID
                off += GameConnectUtil.e_string2byte(pDat, off, size, c.ace_material_list[i0].user_item_id);


                // アイテムID
                off += GameConnectUtil.e_string2byte(pDat, off, size, c.ace_material_list[i0].appli_item_id);


                // 数
                off += GameConnectUtil.e_int2byte(pDat, off, size, c.ace_material_list[i0].num);
            }


            // V2資材数
            off += GameConnectUtil.e_int2byte(pDat, off, size, c.v3_v2_material_num);

            // Entries of this second list carry only user_item_id. The loop bound is
            // v3_v2_material_num, so v3_v2_ace_material_data_list must hold at least that many
            // entries.
            for (int i0 = 0; i0 < c.v3_v2_material_num; i0++)
            {// ユーザーアイテムID(交換済み)
                off += GameConnectUtil.e_string2byte(pDat, off, size, c.v3_v2_ace_material_data_list[i0].user_item_id);
            }


            // capital again comes after both material lists and before the unit record.
            off += GameConnectUtil.e_int2byte(pDat, off, size, c.capital);

            // As in the strengthen request, exactly one unit record is taken from unit_data[0].
            for (int i0 = 0; i0 < 1; i0++)
            {// ユニットユーザーアイテムID(アプリユーザーユニット)
                off += GameConnectUtil.e_string2byte(pDat, off, size, c.unit_data[i0].user_item_id);


                // ユニットID(アプリユーザーユニット)
                off += GameConnectUtil.e_string2byte(pDat, off, size, c.unit_data[i0].unit_id);


                // レベル
                off += GameConnectUtil.e_short2byte(pDat, off, size, c.unit_data[i0].unit_level);


                // 使用コア数(本計算では初期コア数も含む)
                off += GameConnectUtil.e_int2byte(pDat, off, size, c.unit_data[i0].unit_use_core);


                // 装甲値増分
                off += GameConnectUtil.e_short2byte(pDat, off, size, c.unit_data[i0].add_hp);


                // 格闘攻撃値増分
                off += GameConnectUtil.e_short2byte(pDat, off, size, c.unit_data[i0].add_short_power);


                // 射撃攻撃値増分
                off += GameConnectUtil.e_short2byte(pDat, off, size, c.unit_data[i0].add_middle_power);


                // 実弾攻撃値増分
                off += GameConnectUtil.e_short2byte(pDat, off, size, c.unit_data[i0].add_long_power);


                // 防御値増分
                off += GameConnectUtil.e_short2byte(pDat, off, size, c.unit_data[i0].add_defense);


                // 命中値増分
                off += GameConnectUtil.e_short2byte(pDat, off, size, c.unit_data[i0].add_hit_score);


                // 反応値増分
                off += GameConnectUtil.e_short2byte(pDat, off, size, c.unit_data[i0].add_response);


                // 機動値増分
                off += GameConnectUtil.e_short2byte(pDat, off, size, c.unit_data[i0].add_speed);


                // 初期装備個数
                off += GameConnectUtil.e_byte2byte(pDat, off, size, c.unit_data[i0].default_weapon_num);

                for (int i1 = 0; i1 < c.unit_data[i0].default_weapon_num; i1++)
                {// 初期装備アプリケーションアイテムID
                    off += GameConnectUtil.e_string2byte(pDat, off, size, c.unit_data[i0].default_weapon_appli_item_ids[i1]);
                }


                // 必殺技ID
                off += GameConnectUtil.e_int2byte(pDat, off, size, c.unit_data[i0].deathblow_id);


                // 特性スキルの数
                off += GameConnectUtil.e_byte2byte(pDat, off, size, c.unit_data[i0].v3_ability_id_num);

                // The ability ids are ints here too, counted by the byte written just before.
                for (int i1 = 0; i1 < c.unit_data[i0].v3_ability_id_num; i1++)
                {// 特性スキルID
                    off += GameConnectUtil.e_int2byte(pDat, off, size, c.unit_data[i0].v3_ability_ids[i1]);
                }


                // 自爆特殊戦法ID
                off += GameConnectUtil.e_int2byte(pDat, off, size, c.unit_data[i0].v3_suicide_id);


                // キャラクターレベル上限
                off += GameConnectUtil.e_byte2byte(pDat, off, size, c.unit_data[i0].level_cap);


                // 新規フラグ
                off += GameConnectUtil.e_byte2byte(pDat, off, size, c.unit_data[i0].new_flag);


                // 解禁フラグ(True=解禁済み,False=ロック中)
                off += GameConnectUtil.e_byte2byte(pDat, off, size, c.unit_data[i0].lock_flag);


                // アプリケーションで使用する変数
                off += GameConnectUtil.e_short2byte(pDat, off, size, c.unit_data[i0].status);
            }


            c = null;
            _c = null;
            return off;
        }

        // シーケンサー側受信
        public static GameConnect.GssProtocolBase gameConnect_v3_arouse_unit_ace_Response(byte[] pDat, int off, int size)
        {
            bool	success = false;
            v3_arouse_unit_ace_R	c = null;

            try
            {
                c = new v3_arouse_unit_ace_R();

            // base(｢エース機能｣ユーザーレスポンス)

                // 処理結果
                c.success = GameConnectUtil.d_byte2byte(pDat , off, size);
                // The awakening response, like the two strengthen responses, is just the success
                // byte.
                off++;




                success = true;
            }
            finally{
                if(!success){
                    c = null;
                }
            }
            // c is never null on this path, because an exception would have skipped the return.
            return c;
        }
    }
}
