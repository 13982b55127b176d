/*
 * Holds the request and response message classes for a group of game server calls, nested inside
 * GameConnectProt. Request classes named _Q pass a command ID to GssProtocolBase and return a
 * fixed endpoint name from connect_getURL. They hand byte-level encoding and decoding to static
 * gameConnect_..._Request and gameConnect_..._Response methods of GameConnectProt, passing
 * themselves on the request side. Response classes named _R are plain field holders bound to their
 * own response command ID. make_ helpers allocate arrays before they are filled: arrays of message
 * objects get a fresh instance in every slot, while string and number arrays keep default values.
 * Count fields such as num or material_num sit beside the arrays and are not tied to their
 * lengths.
 */
using UnityEngine;
using System;
using PrilaLio.GameConnect;
using ProtSString = System.String;
using ProtUString = System.String;

namespace PrilaLio
{
    public partial class GameConnectProt : UnityEngine.MonoBehaviour
    {
        //--------------------------------------------------------------------------------------------------
        // ゲームサービスシナリオ終了
        //--------------------------------------------------------------------------------------------------
        public partial class v3_scenario_end_Q : GssProtocolBase
        {
            /// <summary>
            /// Replaces update_character_array with a new array of count entries and puts a
            /// separate character_save_data in every slot, so code filling the request can set
            /// fields on update_character_array[i] without a null check. With count 3 there are
            /// three distinct objects; with 0 the array is empty and the loop is skipped; a
            /// negative count makes the array creation throw OverflowException. Calling it again
            /// discards the earlier entries and anything set on them.
            /// </summary>
            public void make_update_character_array(int count)
            {
                update_character_array = new character_save_data[count];
                for(int i = 0; i < count; i++)
                    update_character_array[i] = new character_save_data();
            }
            /// <summary>
            /// Only allocates. The count slots of a string array start as null, unlike the object
            /// arrays this class pre-fills, so make_lost_item_id(2) yields {null, null} until each
            /// entry is assigned.
            /// </summary>
            public void make_lost_item_id(int count)
            {
                lost_item_id = new string[count];
            }
            /// <summary>
            /// Same shape as make_lost_item_id: count null strings, replacing any previous item_id
            /// array.
            /// </summary>
            public void make_item_id(int count)
            {
                item_id = new string[count];
            }
            /// <summary>
            /// Fills each slot with its own new v3_force_save_data_ace, as
            /// make_update_character_array does. The instances are independent, so changing
            /// force[0] leaves force[1] unchanged.
            /// </summary>
            public void make_force(int count)
            {
                force = new v3_force_save_data_ace[count];
                for (int i = 0; i < count; i++)
                    force[i] = new v3_force_save_data_ace();
            }
            /// <summary>
            /// Int arrays start zero-filled rather than null, so after make_command_id_array(4)
            /// every unassigned entry reads as 0.
            /// </summary>
            public void make_command_id_array(int count)
            {
                command_id_array = new int[count];
            }
            /// <summary>
            /// Allocates count null strings, which need assigning one by one.
            /// </summary>
            public void make_drop_trophy_pos_id(int count)
            {
                drop_trophy_pos_id = new string[count];
            }
            /// <summary>
            /// Allocates count ints, all starting at 0.
            /// </summary>
            public void make_multiplay_user_ids(int count)
            {
                multiplay_user_ids = new int[count];
            }
            /// <summary>
            /// Override of the GssProtocolBase hook that names this message's endpoint. The string
            /// pairs with the gameConnect_v3_scenario_end_ codec methods used below, so a change
            /// here should stay consistent with them.
            /// </summary>
            protected override string connect_getURL()
            {
                return "v3_scenario_end";
            }
            /// <summary>
            /// Delegates writing to the static gameConnect_v3_scenario_end_Request. The buffer,
            /// offset and size pass through unchanged along with this instance, so the values and
            /// arrays set up through the make_ helpers are read from here. The int result is
            /// returned as is.
            /// </summary>
            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_v3_scenario_end_Request(pDat, off, size, this);
            }
            /// <summary>
            /// Delegates reading to gameConnect_v3_scenario_end_Response and passes no instance
            /// state. The result is typed only as GssProtocolBase, so reading the fields of a
            /// specific response class takes a cast.
            /// </summary>
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_v3_scenario_end_Response(pDat, off, size);
            }
        }
        //--------------------------------------------------------------------------------------------------
        // v3_scenario_end_R
        //--------------------------------------------------------------------------------------------------
        public class v3_scenario_end_R : GssProtocolBase
        {
            /// <summary>
            /// Response data for the scenario end call. Each of the three reward lists has a byte
            /// count beside it (first_clear_reward_num, trophy_num, command_num), so a count can
            /// only range from 0 to 255. Nothing in this class keeps a count equal to its array's
            /// length, so whoever fills it sets both.
            /// </summary>
            public byte success;
            public byte first_clear_reward_num;
            /// <summary>
            /// Stays null until make_first_clear_reward_array runs, because the constructor
            /// allocates no arrays.
            /// </summary>
            public v3_item_data[] first_clear_reward_array;
            public byte trophy_num;
            public v3_item_data[] trophy_array;
            public byte command_num;
            public v3_item_data[] command_array;

            /// <summary>
            /// Only binds GAMECONNECT_V3_SCENARIO_END_RESPONSE through the base constructor. All
            /// three arrays are still null after construction.
            /// </summary>
            public v3_scenario_end_R()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_SCENARIO_END_RESPONSE)
            {
            }
            /// <summary>
            /// Allocates count entries, each a new v3_item_data. For example, with
            /// first_clear_reward_num set to 2, make_first_clear_reward_array(2) gives indexes 0
            /// and 1, both ready for field assignment. A negative count throws OverflowException.
            /// </summary>
            public void make_first_clear_reward_array(int count)
            {
                first_clear_reward_array = new v3_item_data[count];
                for (int i = 0; i < count; i++)
                    first_clear_reward_array[i] = new v3_item_data();
            }
            /// <summary>
            /// Same pattern for trophies: a fresh v3_item_data in each of the count slots,
            /// replacing any earlier trophy_array.
            /// </summary>
            public void make_trophy_array(int count)
            {
                trophy_array = new v3_item_data[count];
                for (int i = 0; i < count; i++)
                    trophy_array[i] = new v3_item_data();
            }
            /// <summary>
            /// Same pattern for command_array; calling it twice drops the first set of objects.
            /// </summary>
            public void make_command_array(int count)
            {
                command_array = new v3_item_data[count];
                for (int i = 0; i < count; i++)
                    command_array[i] = new v3_item_data();
            }
        }
        //--------------------------------------------------------------------------------------------------
        // v3_continue_Q
        //--------------------------------------------------------------------------------------------------
        public class v3_continue_Q : GssProtocolBase
        {
            /// <summary>
            /// Flat request with four scalar or string fields and no arrays, so it needs no make_
            /// call before sending. type is a byte and holds 0 to 255.
            /// </summary>
            public Int32 user_id;
            public ProtSString ticket_id;
            public byte type;
            public ProtSString scenario_id;

            /// <summary>
            /// Binds the continue request command ID; the fields keep their defaults (0 and null)
            /// until set.
            /// </summary>
            public v3_continue_Q()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_CONTINUE_REQUEST)
            {
            }
            /// <summary>
            /// Endpoint name for this request, matching the gameConnect_v3_continue_ codec pair
            /// below.
            /// </summary>
            protected override string connect_getURL()
            {
                return "v3_continue";
            }
            /// <summary>
            /// Passes the buffer arguments unchanged plus this instance to the static request
            /// encoder.
            /// </summary>
            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_v3_continue_Request(pDat, off, size, this);
            }
            /// <summary>
            /// Decoding needs no request state, so only the buffer arguments are forwarded.
            /// </summary>
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_v3_continue_Response(pDat, off, size);
            }
        }
        //--------------------------------------------------------------------------------------------------
        // v3_continue_R
        //--------------------------------------------------------------------------------------------------
        public class v3_continue_R : GssProtocolBase
        {
            /// <summary>
            /// Flat response with only value fields. num is a byte here and sizes no array in this
            /// class.
            /// </summary>
            public byte success;
            public Int32 gp;
            public byte num;

            public v3_continue_R()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_CONTINUE_RESPONSE)
            {
            }
        }
        //--------------------------------------------------------------------------------------------------
        // v3_refresh_chance_item_Q
        //--------------------------------------------------------------------------------------------------
        public class v3_refresh_chance_item_Q : GssProtocolBase
        {
            /// <summary>
            /// Request carrying only user_id and ticket_id. ProtSString is an alias of
            /// System.String, and aliases disappear at compile time, so the codec methods see a
            /// plain string.
            /// </summary>
            public Int32 user_id;
            public ProtSString ticket_id;

            /// <summary>
            /// Binds the refresh chance item request command ID.
            /// </summary>
            public v3_refresh_chance_item_Q()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_REFRESH_CHANCE_ITEM_REQUEST)
            {
            }
            /// <summary>
            /// Endpoint name paired with the gameConnect_v3_refresh_chance_item_ codec methods.
            /// </summary>
            protected override string connect_getURL()
            {
                return "v3_refresh_chance_item";
            }
            /// <summary>
            /// Forwards buffer, offset, size and this instance to the static encoder and returns
            /// its int.
            /// </summary>
            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_v3_refresh_chance_item_Request(pDat, off, size, this);
            }
            /// <summary>
            /// Forwards only the buffer arguments to the static decoder.
            /// </summary>
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_v3_refresh_chance_item_Response(pDat, off, size);
            }
        }


        //--------------------------------------------------------------------------------------------------
        // v3_refresh_chance_item_R
        //--------------------------------------------------------------------------------------------------
        public class v3_refresh_chance_item_R : GssProtocolBase
        {
            /// <summary>
            /// num is a byte beside item_data, so it can describe at most 255 items. The class does
            /// not tie it to item_data.Length.
            /// </summary>
            public byte success;
            public byte num;
            /// <summary>
            /// Null after construction; make_item_data must run before any element is touched.
            /// </summary>
            public v3_item_data[] item_data;
            public v3_bp_data[] bp_data;

            public v3_refresh_chance_item_R()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_REFRESH_CHANCE_ITEM_RESPONSE)
            {
                // Gives bp_data a single entry at construction, so bp_data[0] can be written
                // straight away. item_data gets no such treatment.
                make_bp_data(1);
            }
            /// <summary>
            /// Allocates count v3_item_data objects, one per slot; count 0 yields an empty array
            /// rather than null.
            /// </summary>
            public void make_item_data(int count)
            {
                item_data = new v3_item_data[count];
                for (int i = 0; i < count; i++)
                    item_data[i] = new v3_item_data();
            }
            /// <summary>
            /// Public, so a caller can resize bp_data later. Doing so replaces the one-entry array
            /// the constructor made, along with any values already written to it.
            /// </summary>
            public void make_bp_data(int count)
            {
                bp_data = new v3_bp_data[count];
                for (int i = 0; i < count; i++)
                    bp_data[i] = new v3_bp_data();
            }
        }
        //--------------------------------------------------------------------------------------------------
        // v3_get_scenario_command_data_Q
        //--------------------------------------------------------------------------------------------------
        public class v3_get_scenario_command_data_Q : GssProtocolBase
        {
            /// <summary>
            /// The only field is appli_scenario_id; unlike most requests here, it carries no
            /// user_id or ticket_id.
            /// </summary>
            public ProtSString appli_scenario_id;

            /// <summary>
            /// Binds the scenario command data request command ID.
            /// </summary>
            public v3_get_scenario_command_data_Q()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_SCENARIO_COMMAND_DATA_REQUEST)
            {
            }
            /// <summary>
            /// Endpoint name paired with the gameConnect_v3_get_scenario_command_data_ codec
            /// methods.
            /// </summary>
            protected override string connect_getURL()
            {
                return "v3_get_scenario_command_data";
            }
            /// <summary>
            /// Forwards the buffer arguments and this instance to the static encoder.
            /// </summary>
            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_v3_get_scenario_command_data_Request(pDat, off, size, this);
            }
            /// <summary>
            /// Forwards only the buffer arguments to the static decoder.
            /// </summary>
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_v3_get_scenario_command_data_Response(pDat, off, size);
            }
        }
        //--------------------------------------------------------------------------------------------------
        // v3_get_scenario_command_data_R
        //--------------------------------------------------------------------------------------------------
        public class v3_get_scenario_command_data_R : GssProtocolBase
        {
            public byte success;
            /// <summary>
            /// num is an Int32 here, wider than the byte counts in most other responses in this
            /// class group, but it is still not linked to scenario_command_data.Length.
            /// </summary>
            public Int32 num;
            public v3_scenario_command_data[] scenario_command_data;

            public v3_get_scenario_command_data_R()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_SCENARIO_COMMAND_DATA_RESPONSE)
            {
            }
            /// <summary>
            /// Creates count separate v3_scenario_command_data objects; with count 5, indexes 0
            /// through 4 are usable and index 5 throws IndexOutOfRangeException.
            /// </summary>
            public void make_scenario_command_data(int count)
            {
                scenario_command_data = new v3_scenario_command_data[count];
                for (int i = 0; i < count; i++)
                    scenario_command_data[i] = new v3_scenario_command_data();
            }
        }
        //--------------------------------------------------------------------------------------------------
        // v3_extend_user_bp_max_Q
        //--------------------------------------------------------------------------------------------------
        public class v3_extend_user_bp_max_Q : GssProtocolBase
        {
            /// <summary>
            /// Same two identifying fields as v3_refresh_chance_item_Q, with no payload beyond
            /// them.
            /// </summary>
            public Int32 user_id;
            public ProtSString ticket_id;

            public v3_extend_user_bp_max_Q()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_EXTEND_USER_BP_MAX_REQUEST)
            {
            }
            /// <summary>
            /// Endpoint name paired with the gameConnect_v3_extend_user_bp_max_ codec methods.
            /// </summary>
            protected override string connect_getURL()
            {
                return "v3_extend_user_bp_max";
            }
            /// <summary>
            /// Forwards the buffer arguments and this instance to the static encoder.
            /// </summary>
            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_v3_extend_user_bp_max_Request(pDat, off, size, this);
            }
            /// <summary>
            /// Forwards only the buffer arguments to the static decoder.
            /// </summary>
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_v3_extend_user_bp_max_Response(pDat, off, size);
            }
        }

        //--------------------------------------------------------------------------------------------------
        // v3_extend_user_bp_max_R
        //--------------------------------------------------------------------------------------------------
        public class v3_extend_user_bp_max_R : GssProtocolBase
        {
            /// <summary>
            /// Response with a success byte, a money value and a single bp_data entry made at
            /// construction.
            /// </summary>
            public byte success;
            public Int32 money;
            public v3_bp_data[] bp_data;

            public v3_extend_user_bp_max_R()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_EXTEND_USER_BP_MAX_RESPONSE)
            {
                // Pre-creates exactly one v3_bp_data, so bp_data[0] is non-null as soon as the
                // object exists.
                make_bp_data(1);
            }
            /// <summary>
            /// Replaces bp_data wholesale. With count 1 it recreates the constructor's layout with
            /// a fresh object; with 0 it leaves an empty array, and bp_data[0] then throws.
            /// </summary>
            public void make_bp_data(int count)
            {
                bp_data = new v3_bp_data[count];
                for (int i = 0; i < count; i++)
                    bp_data[i] = new v3_bp_data();
            }
        }
        //--------------------------------------------------------------------------------------------------
        // v3_create_multiplay_room_Q
        //--------------------------------------------------------------------------------------------------
        public class v3_create_multiplay_room_Q : GssProtocolBase
        {
            /// <summary>
            /// Request carrying only user_id.
            /// </summary>
            public Int32 user_id;

            public v3_create_multiplay_room_Q()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_CREATE_MULTIPLAY_ROOM_REQUEST)
            {
            }
            /// <summary>
            /// Endpoint name paired with the gameConnect_v3_create_multiplay_room_ codec methods.
            /// </summary>
            protected override string connect_getURL()
            {
                return "v3_create_multiplay_room";
            }
            /// <summary>
            /// Forwards the buffer arguments and this instance to the static encoder.
            /// </summary>
            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_v3_create_multiplay_room_Request(pDat, off, size, this);
            }
            /// <summary>
            /// Forwards only the buffer arguments to the static decoder.
            /// </summary>
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_v3_create_multiplay_room_Response(pDat, off, size);
            }
        }
        //--------------------------------------------------------------------------------------------------
        // v3_create_multiplay_room_R
        //--------------------------------------------------------------------------------------------------
        public class v3_create_multiplay_room_R : GssProtocolBase
        {
            /// <summary>
            /// Response with a success byte and multiplay_room_id, which stays null until set.
            /// </summary>
            public byte success;
            public ProtSString multiplay_room_id;

            public v3_create_multiplay_room_R()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_CREATE_MULTIPLAY_ROOM_RESPONSE)
            {
            }
        }
        //--------------------------------------------------------------------------------------------------
        // v3_get_friend_force_Q
        //--------------------------------------------------------------------------------------------------
        public class v3_get_friend_force_Q : GssProtocolBase
        {
            /// <summary>
            /// Request carrying only user_id.
            /// </summary>
            public Int32 user_id;

            public v3_get_friend_force_Q()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_FRIEND_FORCE_REQUEST)
            {
            }
            /// <summary>
            /// Endpoint name paired with the gameConnect_v3_get_friend_force_ codec methods.
            /// </summary>
            protected override string connect_getURL()
            {
                return "v3_get_friend_force";
            }
            /// <summary>
            /// Forwards the buffer arguments and this instance to the static encoder.
            /// </summary>
            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_v3_get_friend_force_Request(pDat, off, size, this);
            }
            /// <summary>
            /// Forwards only the buffer arguments to the static decoder.
            /// </summary>
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_v3_get_friend_force_Response(pDat, off, size);
            }
        }


        //--------------------------------------------------------------------------------------------------
        // v3_get_friend_force_R
        //--------------------------------------------------------------------------------------------------
        public class v3_get_friend_force_R : GssProtocolBase
        {
            /// <summary>
            /// Six arrays, each sized by its own make_ call, sit next to a byte num that can count
            /// at most 255. The class does not keep the six lengths equal to each other or to num,
            /// so fill them with one matching count.
            /// </summary>
            public byte success;
            public byte num;
            public Int32[] friend_id;
            public ProtUString[] friend_name;
            public v3_force_save_data_ace[] force;
            public byte[] gj_info;
            public byte[] wakaba_mark;
            public ProtSString[] login_time;

            public v3_get_friend_force_R()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_FRIEND_FORCE_RESPONSE)
            {
            }
            /// <summary>
            /// Int32 slots start at 0.
            /// </summary>
            public void make_friend_id(int count)
            {
                friend_id = new Int32[count];
            }
            /// <summary>
            /// ProtUString aliases System.String, so these slots start as null like any string
            /// array.
            /// </summary>
            public void make_friend_name(int count)
            {
                friend_name = new ProtUString[count];
            }
            /// <summary>
            /// The only array in this response whose slots get objects up front: count new
            /// v3_force_save_data_ace instances.
            /// </summary>
            public void make_force(int count)
            {
                force = new v3_force_save_data_ace[count];
                for (int i = 0; i < count; i++)
                    force[i] = new v3_force_save_data_ace();
            }
            /// <summary>
            /// Byte slots start at 0.
            /// </summary>
            public void make_gj_info(int count)
            {
                gj_info = new byte[count];
            }
            /// <summary>
            /// Byte slots start at 0; the name is used as it stands.
            /// </summary>
            public void make_wakaba_mark(int count)
            {
                wakaba_mark = new byte[count];
            }
            /// <summary>
            /// Null string slots, one per count.
            /// </summary>
            public void make_login_time(int count)
            {
                login_time = new ProtSString[count];
            }
        }
        //--------------------------------------------------------------------------------------------------
        // v3_get_guest_force_Q
        //--------------------------------------------------------------------------------------------------
        public class v3_get_guest_force_Q : GssProtocolBase
        {
            /// <summary>
            /// Request carrying only user_id.
            /// </summary>
            public Int32 user_id;

            public v3_get_guest_force_Q()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_GUEST_FORCE_REQUEST)
            {
            }
            /// <summary>
            /// Endpoint name paired with the gameConnect_v3_get_guest_force_ codec methods.
            /// </summary>
            protected override string connect_getURL()
            {
                return "v3_get_guest_force";
            }
            /// <summary>
            /// Forwards the buffer arguments and this instance to the static encoder.
            /// </summary>
            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_v3_get_guest_force_Request(pDat, off, size, this);
            }
            /// <summary>
            /// Forwards only the buffer arguments to the static decoder.
            /// </summary>
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_v3_get_guest_force_Response(pDat, off, size);
            }
        }


        //--------------------------------------------------------------------------------------------------
        // v3_get_guest_force_R
        //--------------------------------------------------------------------------------------------------
        public class v3_get_guest_force_R : GssProtocolBase
        {
            /// <summary>
            /// Laid out like v3_get_friend_force_R, but sub_character_id_array takes the place of
            /// gj_info, and force comes second among the arrays. Each of the six arrays is sized by
            /// its own make_ helper, and none is linked to the byte num.
            /// </summary>
            public byte success;
            public byte num;
            public Int32[] guest_id;
            public v3_force_save_data_ace[] force;
            public ProtUString[] guest_name;
            public Int32[] sub_character_id_array;
            public byte[] wakaba_mark;
            public ProtSString[] login_time;

            public v3_get_guest_force_R()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_GUEST_FORCE_RESPONSE)
            {
            }
            public void make_guest_id(int count)
            {
                guest_id = new Int32[count];
            }
            /// <summary>
            /// Pre-fills count v3_force_save_data_ace objects; the other five helpers here only
            /// allocate.
            /// </summary>
            public void make_force(int count)
            {
                force = new v3_force_save_data_ace[count];
                for (int i = 0; i < count; i++)
                    force[i] = new v3_force_save_data_ace();
            }
            public void make_guest_name(int count)
            {
                guest_name = new ProtUString[count];
            }
            /// <summary>
            /// Int32 slots start at 0.
            /// </summary>
            public void make_sub_character_id_array(int count)
            {
                sub_character_id_array = new Int32[count];
            }
            public void make_wakaba_mark(int count)
            {
                wakaba_mark = new byte[count];
            }
            public void make_login_time(int count)
            {
                login_time = new ProtSString[count];
            }
        }
        //--------------------------------------------------------------------------------------------------
        // v3_get_photon_data_Q
        //--------------------------------------------------------------------------------------------------
        public class v3_get_photon_data_Q : GssProtocolBase
        {
            /// <summary>
            /// Request carrying only user_id.
            /// </summary>
            public Int32 user_id;

            public v3_get_photon_data_Q(  )
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_PHOTON_DATA_REQUEST)
            {
            }
            /// <summary>
            /// Endpoint name paired with the gameConnect_v3_get_photon_data_ codec methods.
            /// </summary>
            protected override string connect_getURL()
            {
                return "v3_get_photon_data";
            }
            /// <summary>
            /// Forwards the buffer arguments and this instance to the static encoder.
            /// </summary>
            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_v3_get_photon_data_Request(pDat, off, size, this);
            }
            /// <summary>
            /// Forwards only the buffer arguments to the static decoder.
            /// </summary>
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_v3_get_photon_data_Response(pDat, off, size);
            }
        }


        //--------------------------------------------------------------------------------------------------
        // v3_get_photon_data_R
        //--------------------------------------------------------------------------------------------------
        public class v3_get_photon_data_R : GssProtocolBase
        {
            /// <summary>
            /// Flat response with no arrays. app_id, server_address and text use the ProtUString
            /// alias, which is plain string at runtime. port_number is an Int16, range -32768 to
            /// 32767.
            /// </summary>
            public byte success;
            public byte type;
            public ProtUString app_id;
            public ProtUString server_address;
            public Int16 port_number;
            public byte protocol;
            public ProtUString text;

            public v3_get_photon_data_R()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_PHOTON_DATA_RESPONSE)
            {
            }
        }
        //--------------------------------------------------------------------------------------------------
        // v3_get_bases_info_Q
        //--------------------------------------------------------------------------------------------------
        public class v3_get_bases_info_Q : GssProtocolBase
        {
            /// <summary>
            /// Request carrying only user_id.
            /// </summary>
            public Int32 user_id;

            public v3_get_bases_info_Q(  )
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_BASES_INFO_REQUEST)
            {
            }
            /// <summary>
            /// Endpoint name paired with the gameConnect_v3_get_bases_info_ codec methods.
            /// </summary>
            protected override string connect_getURL()
            {
                return "v3_get_bases_info";
            }
            /// <summary>
            /// Forwards the buffer arguments and this instance to the static encoder.
            /// </summary>
            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_v3_get_bases_info_Request(pDat, off, size, this);
            }
            /// <summary>
            /// Forwards only the buffer arguments to the static decoder.
            /// </summary>
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_v3_get_bases_info_Response(pDat, off, size);
            }
        }


        //--------------------------------------------------------------------------------------------------
        // v3_get_bases_info_R
        //--------------------------------------------------------------------------------------------------
        public class v3_get_bases_info_R : GssProtocolBase
        {
            /// <summary>
            /// Flat response: two byte flags and a text string, with no arrays to allocate.
            /// </summary>
            public byte success;
            public byte new_flag;
            public byte present_flag;
            public ProtUString text;

            public v3_get_bases_info_R()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_BASES_INFO_RESPONSE)
            {
            }
        }
        //--------------------------------------------------------------------------------------------------
        // v3_get_maintenance_Q
        //--------------------------------------------------------------------------------------------------
        public class v3_get_maintenance_Q : GssProtocolBase
        {
            /// <summary>
            /// dummy is the request's only field, so the encoder receives an instance whose one
            /// value defaults to 0 unless set.
            /// </summary>
            public byte dummy;

            public v3_get_maintenance_Q(  )
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_MAINTENANCE_REQUEST)
            {
            }
            /// <summary>
            /// Endpoint name paired with the gameConnect_v3_get_maintenance_ codec methods.
            /// </summary>
            protected override string connect_getURL()
            {
                return "v3_get_maintenance";
            }
            /// <summary>
            /// Forwards the buffer arguments and this instance to the static encoder.
            /// </summary>
            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_v3_get_maintenance_Request(pDat, off, size, this);
            }
            /// <summary>
            /// Forwards only the buffer arguments to the static decoder.
            /// </summary>
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_v3_get_maintenance_Response(pDat, off, size);
            }
        }
        /// <summary>
        /// Unlike the other responses here, this one has no success byte; mode is its only field
        /// and stays null until set.
        /// </summary>
        public class v3_get_maintenance_R : GssProtocolBase
        {
            public ProtSString mode;

            public v3_get_maintenance_R()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_MAINTENANCE_RESPONSE)
            {
            }
        }
        //--------------------------------------------------------------------------------------------------
        // v3_develop_unit_ace_Q
        //--------------------------------------------------------------------------------------------------
        public class v3_develop_unit_ace_Q : GssProtocolBase
        {
            /// <summary>
            /// ticket_id is declared as string rather than ProtSString, but both are System.String,
            /// so the types are identical. material_num is a separate Int32 that this class does
            /// not sync with ace_material_list.Length.
            /// </summary>
            public Int32 user_id;
            public string ticket_id;
            public Int32 ace_create_cookbook_id;
            public Int32 material_num;
            public v3_ace_material_data[] ace_material_list;
            public ProtSString develop_after_unit_id;
            public Int32 capital;

            public v3_develop_unit_ace_Q()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_DEVELOP_UNIT_ACE_REQUEST)
            {
            }
            /// <summary>
            /// Allocates count v3_ace_material_data objects, one per slot. The constructor does not
            /// call this, so ace_material_list is null until it runs.
            /// </summary>
            public void make_ace_material_list(int count)
            {
                ace_material_list = new v3_ace_material_data[count];
                for(int i = 0; i < count; i++)
                    ace_material_list[i] = new v3_ace_material_data();
            }
            protected override string connect_getURL()
            {
                return "v3_develop_unit_ace";
            }
            /// <summary>
            /// Forwards the buffer arguments and this instance, including ace_material_list, to the
            /// static encoder.
            /// </summary>
            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_v3_develop_unit_ace_Request(pDat, off, size, this);
            }
            /// <summary>
            /// Forwards only the buffer arguments to the static decoder.
            /// </summary>
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_v3_develop_unit_ace_Response(pDat, off, size);
            }
        }

        //--------------------------------------------------------------------------------------------------
        // v3_develop_unit_ace_R
        //--------------------------------------------------------------------------------------------------
        public class v3_develop_unit_ace_R : GssProtocolBase
        {
            public byte success;
            /// <summary>
            /// The field has the same name as its element type. Inside make_v3_task_data, this.
            /// marks the field, while new v3_task_data[...] and new v3_task_data() still name the
            /// type.
            /// </summary>
            public v3_task_data[] v3_task_data;

            public v3_develop_unit_ace_R()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_DEVELOP_UNIT_ACE_RESPONSE)
            {
                // Creates one task entry at construction, so v3_task_data[0] exists before any
                // decoding or reading.
                make_v3_task_data(1);
            }
            /// <summary>
            /// Replaces the one-entry array with count fresh v3_task_data objects; count 0 leaves
            /// an empty array.
            /// </summary>
            public void make_v3_task_data(int count)
            {
                this.v3_task_data = new v3_task_data[count];
                for (int i = 0; i < count; i++)
                    this.v3_task_data[i] = new v3_task_data();
            }
        }
        //--------------------------------------------------------------------------------------------------
        // v3_check_task_Q
        //--------------------------------------------------------------------------------------------------
        public class v3_check_task_Q : GssProtocolBase
        {
            public Int32 user_id;
            public string ticket_id;
            /// <summary>
            /// task_id_num is a byte, so it can state at most 255 ids. make_task_id_list sets the
            /// real length, and nothing here keeps the two equal.
            /// </summary>
            public byte task_id_num;
            public ProtSString[] task_id_list;

            public v3_check_task_Q()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_CHECK_TASK_REQUEST)
            {
            }
            /// <summary>
            /// Allocates count null strings; each id is assigned afterward.
            /// </summary>
            public void make_task_id_list(int count)
            {
                task_id_list = new ProtSString[count];
            }
            protected override string connect_getURL()
            {
                return "v3_check_task";
            }
            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                // Forwards the buffer arguments and this instance, with its task id list, to the
                // static encoder.
                return GameConnectProt.gameConnect_v3_check_task_Request(pDat, off, size, this);
            }
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_v3_check_task_Response(pDat, off, size);
            }
        }

        //--------------------------------------------------------------------------------------------------
        // v3_check_task_R
        //--------------------------------------------------------------------------------------------------
        public class v3_check_task_R : GssProtocolBase
        {
            public byte success;
            /// <summary>
            /// task_num is an Int16, range up to 32767, and it is not tied to
            /// v3_task_data_array.Length.
            /// </summary>
            public Int16 task_num;
            public v3_task_data[] v3_task_data_array;

            public v3_check_task_R()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_CHECK_TASK_RESPONSE)
            {
            }
            /// <summary>
            /// Creates count separate v3_task_data objects. The constructor leaves this array null,
            /// unlike the single-entry field in the develop responses.
            /// </summary>
            public void make_v3_task_data_array(int count)
            {
                v3_task_data_array = new v3_task_data[count];
                for (int i = 0; i < count; i++)
                    v3_task_data_array[i] = new v3_task_data();
            }
        }
        //--------------------------------------------------------------------------------------------------
        // v3_develop_character_ace_Q
        //--------------------------------------------------------------------------------------------------
        public class v3_develop_character_ace_Q : GssProtocolBase
        {
            /// <summary>
            /// Same field layout as v3_develop_unit_ace_Q, with develop_after_character_id in place
            /// of develop_after_unit_id.
            /// </summary>
            public Int32 user_id;
            public string ticket_id;
            public Int32 ace_create_cookbook_id;
            public Int32 material_num;
            public v3_ace_material_data[] ace_material_list;
            public ProtSString develop_after_character_id;
            public Int32 capital;

            public v3_develop_character_ace_Q()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_DEVELOP_CHARACTER_ACE_REQUEST)
            {
            }
            /// <summary>
            /// Allocates count material entries, each a new v3_ace_material_data; it stays null
            /// until called.
            /// </summary>
            public void make_ace_material_list(int count)
            {
                ace_material_list = new v3_ace_material_data[count];
                for(int i = 0; i < count; i++)
                    ace_material_list[i] = new v3_ace_material_data();
            }
            protected override string connect_getURL()
            {
                return "v3_develop_character_ace";
            }
            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                // Forwards the buffer arguments and this instance to the static encoder.
                return GameConnectProt.gameConnect_v3_develop_character_ace_Request(pDat, off, size, this);
            }
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                // Forwards only the buffer arguments to the static decoder.
                return GameConnectProt.gameConnect_v3_develop_character_ace_Response(pDat, off, size);
            }
        }

        //--------------------------------------------------------------------------------------------------
        // v3_develop_character_ace_R
        //--------------------------------------------------------------------------------------------------
        public class v3_develop_character_ace_R : GssProtocolBase
        {
            public byte success;
            /// <summary>
            /// The field again shares its name with its type; the this. qualifier below picks the
            /// field.
            /// </summary>
            public v3_task_data[] v3_task_data;

            public v3_develop_character_ace_R()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_DEVELOP_CHARACTER_ACE_RESPONSE)
            {
                // Pre-creates one v3_task_data so index 0 is available right after construction.
                make_v3_task_data(1);
            }
            /// <summary>
            /// Replaces the array with count new v3_task_data objects.
            /// </summary>
            public void make_v3_task_data(int count)
            {
                this.v3_task_data = new v3_task_data[count];
                for (int i = 0; i < count; i++)
                    this.v3_task_data[i] = new v3_task_data();
            }
        }
        //--------------------------------------------------------------------------------------------------
        // v3_strengthen_unit_ace_Q
        //--------------------------------------------------------------------------------------------------
        public class v3_strengthen_unit_ace_Q : GssProtocolBase
        {
            /// <summary>
            /// The constructor pre-creates a single unit_data entry. ace_material_list is not
            /// pre-created and stays null until make_ace_material_list runs.
            /// </summary>
            public Int32 user_id;
            public string ticket_id;
            public Int32 material_num;
            public v3_ace_material_data[] ace_material_list;
            public Int32 capital;
            public v3_unit_save_data_ace[] unit_data;

            public v3_strengthen_unit_ace_Q()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_STRENGTHEN_UNIT_ACE_REQUEST)
            {
                // After construction unit_data[0] is ready for field assignment; calling
                // make_unit_data later replaces it.
                make_unit_data(1);
            }
            /// <summary>
            /// Creates count independent v3_ace_material_data entries.
            /// </summary>
            public void make_ace_material_list(int count)
            {
                ace_material_list = new v3_ace_material_data[count];
                for(int i = 0; i < count; i++)
                    ace_material_list[i] = new v3_ace_material_data();
            }
            /// <summary>
            /// Creates count v3_unit_save_data_ace entries. The constructor's call with 1 is the
            /// default shape.
            /// </summary>
            public void make_unit_data(int count)
            {
                unit_data = new v3_unit_save_data_ace[count];
                for(int i = 0; i < count; i++)
                    unit_data[i] = new v3_unit_save_data_ace();
            }
            protected override string connect_getURL()
            {
                return "v3_strengthen_unit_ace";
            }
            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                // Forwards the buffer arguments and this instance to the static encoder.
                return GameConnectProt.gameConnect_v3_strengthen_unit_ace_Request(pDat, off, size, this);
            }
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_v3_strengthen_unit_ace_Response(pDat, off, size);
            }
        }


        //--------------------------------------------------------------------------------------------------
        // v3_strengthen_unit_ace_R
        //--------------------------------------------------------------------------------------------------
        public class v3_strengthen_unit_ace_R : GssProtocolBase
        {
            /// <summary>
            /// success is the only field this response exposes.
            /// </summary>
            public byte success;

            public v3_strengthen_unit_ace_R()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_STRENGTHEN_UNIT_ACE_RESPONSE)
            {
            }
        }
        //--------------------------------------------------------------------------------------------------
        // v3_strengthen_character_ace_Q
        //--------------------------------------------------------------------------------------------------
        public class v3_strengthen_character_ace_Q : GssProtocolBase
        {
            /// <summary>
            /// Mirrors v3_strengthen_unit_ace_Q, with one pre-created v3_character_save_data_ace in
            /// character_data instead of a unit entry.
            /// </summary>
            public Int32 user_id;
            public string ticket_id;
            public Int32 material_num;
            public v3_ace_material_data[] ace_material_list;
            public Int32 capital;
            public v3_character_save_data_ace[] character_data;

            public v3_strengthen_character_ace_Q()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_STRENGTHEN_CHARACTER_ACE_REQUEST)
            {
                // Makes character_data[0] usable immediately after construction.
                make_character_data(1);
            }
            public void make_ace_material_list(int count)
            {
                ace_material_list = new v3_ace_material_data[count];
                for(int i = 0; i < count; i++)
                    ace_material_list[i] = new v3_ace_material_data();
            }
            /// <summary>
            /// Replaces character_data with count fresh objects, discarding whatever the
            /// constructor's entry held.
            /// </summary>
            public void make_character_data(int count)
            {
                character_data = new v3_character_save_data_ace[count];
                for(int i = 0; i < count; i++)
                    character_data[i] = new v3_character_save_data_ace();
            }
            protected override string connect_getURL()
            {
                return "v3_strengthen_character_ace";
            }
            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                // Forwards the buffer arguments and this instance to the static encoder.
                return GameConnectProt.gameConnect_v3_strengthen_character_ace_Request(pDat, off, size, this);
            }
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_v3_strengthen_character_ace_Response(pDat, off, size);
            }
        }


        //--------------------------------------------------------------------------------------------------
        // v3_strengthen_character_ace_R
        //--------------------------------------------------------------------------------------------------
        public class v3_strengthen_character_ace_R : GssProtocolBase
        {
            /// <summary>
            /// success is the only field this response exposes.
            /// </summary>
            public byte success;

            public v3_strengthen_character_ace_R()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_STRENGTHEN_CHARACTER_ACE_RESPONSE)
            {
            }
        }
        //--------------------------------------------------------------------------------------------------
        // v3_arouse_unit_ace_Q
        //--------------------------------------------------------------------------------------------------
        public class v3_arouse_unit_ace_Q : GssProtocolBase
        {
            /// <summary>
            /// Carries two material lists, each with its own Int32 count: material_num for
            /// ace_material_list and v3_v2_material_num for v3_v2_ace_material_data_list. Neither
            /// count is checked against its list here. unit_data is pre-created with one entry,
            /// while both lists start null.
            /// </summary>
            public Int32 user_id;
            public string ticket_id;
            public Int32 ace_awaking_cookbook_id;
            public ProtSString arouse_user_item_id;
            public Int32 material_num;
            public v3_ace_material_data[] ace_material_list;
            public Int32 v3_v2_material_num;
            public v3_v2_ace_material_data[] v3_v2_ace_material_data_list;
            public Int32 capital;
            public v3_unit_save_data_ace[] unit_data;

            public v3_arouse_unit_ace_Q()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_AROUSE_UNIT_ACE_REQUEST)
            {
                // Only unit_data is allocated at construction; both material lists need their
                // make_ helpers.
                make_unit_data(1);
            }
            public void make_ace_material_list(int count)
            {
                ace_material_list = new v3_ace_material_data[count];
                for(int i = 0; i < count; i++)
                    ace_material_list[i] = new v3_ace_material_data();
            }
            /// <summary>
            /// Creates count v3_v2_ace_material_data objects. For example, v3_v2_material_num 0
            /// pairs with make_v3_v2_ace_material_data_list(0), an empty but non-null list.
            /// </summary>
            public void make_v3_v2_ace_material_data_list(int count)
            {
                v3_v2_ace_material_data_list = new v3_v2_ace_material_data[count];
                for(int i = 0; i < count; i++)
                    v3_v2_ace_material_data_list[i] = new v3_v2_ace_material_data();
            }
            public void make_unit_data(int count)
            {
                unit_data = new v3_unit_save_data_ace[count];
                for(int i = 0; i < count; i++)
                    unit_data[i] = new v3_unit_save_data_ace();
            }
            protected override string connect_getURL()
            {
                return "v3_arouse_unit_ace";
            }
            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                // Forwards the buffer arguments and this instance, including both material lists,
                // to the static encoder.
                return GameConnectProt.gameConnect_v3_arouse_unit_ace_Request(pDat, off, size, this);
            }
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_v3_arouse_unit_ace_Response(pDat, off, size);
            }
        }

        //--------------------------------------------------------------------------------------------------
        // v3_arouse_unit_ace_R
        //--------------------------------------------------------------------------------------------------
        public class v3_arouse_unit_ace_R : GssProtocolBase
        {
            /// <summary>
            /// success is the only field this response exposes.
            /// </summary>
            public byte success;

            public v3_arouse_unit_ace_R()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_AROUSE_UNIT_ACE_RESPONSE)
            {
            }
        }
        //--------------------------------------------------------------------------------------------------
        // v3_arouse_character_ace_Q
        //--------------------------------------------------------------------------------------------------
        public class v3_arouse_character_ace_Q : GssProtocolBase
        {
            /// <summary>
            /// Character version of v3_arouse_unit_ace_Q: the same two counted material lists and
            /// capital, with one pre-created character_data entry.
            /// </summary>
            public Int32 user_id;
            public string ticket_id;
            public Int32 ace_awaking_cookbook_id;
            public ProtSString arouse_user_item_id;
            public Int32 material_num;
            public v3_ace_material_data[] ace_material_list;
            public Int32 v3_v2_material_num;
            public v3_v2_ace_material_data[] v3_v2_ace_material_data_list;
            public Int32 capital;
            public v3_character_save_data_ace[] character_data;

            public v3_arouse_character_ace_Q()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_AROUSE_CHARACTER_ACE_REQUEST)
            {
                // character_data[0] exists after construction; both material lists remain null.
                make_character_data(1);
            }
            public void make_ace_material_list(int count)
            {
                ace_material_list = new v3_ace_material_data[count];
                for(int i = 0; i < count; i++)
                    ace_material_list[i] = new v3_ace_material_data();
            }
            /// <summary>
            /// Creates count v3_v2_ace_material_data objects, independent of ace_material_list's
            /// size.
            /// </summary>
            public void make_v3_v2_ace_material_data_list(int count)
            {
                v3_v2_ace_material_data_list = new v3_v2_ace_material_data[count];
                for(int i = 0; i < count; i++)
                    v3_v2_ace_material_data_list[i] = new v3_v2_ace_material_data();
            }
            public void make_character_data(int count)
            {
                character_data = new v3_character_save_data_ace[count];
                for(int i = 0; i < count; i++)
                    character_data[i] = new v3_character_save_data_ace();
            }
            protected override string connect_getURL()
            {
                return "v3_arouse_character_ace";
            }
            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                // Forwards the buffer arguments and this instance to the static encoder.
                return GameConnectProt.gameConnect_v3_arouse_character_ace_Request(pDat, off, size, this);
            }
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_v3_arouse_character_ace_Response(pDat, off, size);
            }
        }

        //--------------------------------------------------------------------------------------------------
        // v3_arouse_character_ace_R
        //--------------------------------------------------------------------------------------------------
        public class v3_arouse_character_ace_R : GssProtocolBase
        {
            public byte success;

            public v3_arouse_character_ace_R()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_AROUSE_CHARACTER_ACE_RESPONSE)
            {
            }
        }
        //--------------------------------------------------------------------------------------------------
        // v3_arouse_recipe_ace_Q
        //--------------------------------------------------------------------------------------------------
        public class v3_arouse_recipe_ace_Q : GssProtocolBase
        {
            public Int32 user_id;
            public string ticket_id;
            /// <summary>
            /// The only payload beyond user_id and ticket_id is appli_item_id, with no arrays.
            /// </summary>
            public ProtSString appli_item_id;

            public v3_arouse_recipe_ace_Q()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_AROUSE_RECIPE_ACE_REQUEST)
            {
            }
            protected override string connect_getURL()
            {
                return "v3_arouse_recipe_ace";
            }
            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                // Forwards the buffer arguments and this instance to the static encoder.
                return GameConnectProt.gameConnect_v3_arouse_recipe_ace_Request(pDat, off, size, this);
            }
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_v3_arouse_recipe_ace_Response(pDat, off, size);
            }
        }
        //--------------------------------------------------------------------------------------------------
        // v3_arouse_recipe_ace_R
        //--------------------------------------------------------------------------------------------------
        public class v3_arouse_recipe_ace_R : GssProtocolBase
        {
            /// <summary>
            /// Returns the same material_num/ace_material_list,
            /// v3_v2_material_num/v3_v2_ace_material_data_list and capital groups that the arouse
            /// requests carry. Both lists are null until their make_ helpers run with the decoded
            /// counts.
            /// </summary>
            public byte success;
            public Int32 material_num;
            public v3_ace_material_data[] ace_material_list;
            public Int32 v3_v2_material_num;
            public v3_v2_ace_material_data[] v3_v2_ace_material_data_list;
            public Int32 capital;

            public v3_arouse_recipe_ace_R()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_AROUSE_RECIPE_ACE_RESPONSE)
            {
            }
            /// <summary>
            /// Creates count v3_ace_material_data objects; a negative count throws
            /// OverflowException.
            /// </summary>
            public void make_ace_material_list(int count)
            {
                ace_material_list = new v3_ace_material_data[count];
                for(int i = 0; i < count; i++)
                    ace_material_list[i] = new v3_ace_material_data();
            }
            /// <summary>
            /// Creates count v3_v2_ace_material_data objects, sized independently of
            /// ace_material_list.
            /// </summary>
            public void make_v3_v2_ace_material_data_list(int count)
            {
                v3_v2_ace_material_data_list = new v3_v2_ace_material_data[count];
                for(int i = 0; i < count; i++)
                    v3_v2_ace_material_data_list[i] = new v3_v2_ace_material_data();
            }
        }
        //--------------------------------------------------------------------------------------------------
        // v3_user_data_Q
        //--------------------------------------------------------------------------------------------------
        public class v3_user_data_Q : GssProtocolBase
        {
            public Int32 user_id;
            /// <summary>
            /// The request sends term_id instead of the ticket_id that most other requests here
            /// use.
            /// </summary>
            public ProtSString term_id;

            public v3_user_data_Q()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_USER_DATA_REQUEST)
            {
            }
            protected override string connect_getURL()
            {
                return "v3_user_data";
            }
            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                // Forwards the buffer arguments and this instance to the static encoder.
                return GameConnectProt.gameConnect_v3_user_data_Request(pDat, off, size, this);
            }
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                // Forwards only the buffer arguments to the static decoder.
                return GameConnectProt.gameConnect_v3_user_data_Response(pDat, off, size);
            }
        }


        //--------------------------------------------------------------------------------------------------
        // v3_user_data_R
        //--------------------------------------------------------------------------------------------------
        public partial class v3_user_data_R : GssProtocolBase
        {
            public byte success;
            public v3_bp_data[] bp_data;
            /// <summary>
            /// ace_create_num and junk_num are Int16 values, range -32768 to 32767, and size no
            /// array in this class.
            /// </summary>
            public Int16 ace_create_num;
            public Int16 junk_num;

            public v3_user_data_R()
            : base(GAMECONNECT_CMDID.GAMECONNECT_V3_USER_DATA_RESPONSE)
            {
                // Calls make_bp_data with a count of 1 during construction, as
                // v3_refresh_chance_item_R and v3_extend_user_bp_max_R do for their single bp_data
                // entry.
                make_bp_data(1);
            }
        }
    }
}
