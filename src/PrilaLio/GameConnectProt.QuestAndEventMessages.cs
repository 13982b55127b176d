/*
 * Defines the request and response message types for quest start and end, raid support, force
 * checks, continues, campaigns, account data and top-screen queries, all nested in GameConnectProt
 * and derived from GssProtocolBase. Each request type ending in _Q pairs with a response type
 * ending in _R that has the same stem, and every constructor passes the base a matching command
 * id. A request returns a fixed string from connect_getURL. It hands the encoding of itself into a
 * byte buffer to a static gameConnect_<stem>_Request helper, and hands the decoding of reply bytes
 * to gameConnect_<stem>_Response, which returns a new GssProtocolBase. Response types only hold
 * fields. Their array fields stay null until a make_ method sizes them, so that call must come
 * before any element is written.
 */
namespace PrilaLio
{
	using UnityEngine;
	using System.Text.RegularExpressions;	// 正規表現.
	using UnityEngine.UI;
	using GameConnect;

	public partial class GameConnectProt : MonoBehaviour
    {
        //------------------------
        // ■アクエスト開始
        //------------------------
        public class quest_start_R : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// One byte at offset 0. Together with the two-byte master_num that follows, it
            /// accounts for the first three bytes of the reply.
            /// </summary>
            public byte	success;	// オフセット[0][Fix:1byte]
	        /// <summary>
	        /// Kept separate from battle_master. The length that make_battle_master receives is
	        /// chosen by its caller, and nothing in this class checks it against this value, so
	        /// keep the two equal when filling the message.
	        /// </summary>
	        public short		master_num;	// オフセット[1][Fix:2byte]
	        /// <summary>
	        /// Starts at offset 3 because success takes one byte at 0 and master_num takes two
	        /// bytes at 1 (1 + 2 = 3). Fields after this array are placed by its encoded length,
	        /// which is why their offsets are written relative to x.
	        /// </summary>
	        public battle_base_param[]	battle_master;	// オフセット[3]
	        /// <summary>
	        /// The count byte for container_index can describe at most 255 entries, since a byte
	        /// holds 0 to 255.
	        /// </summary>
	        public byte	container_num;	// オフセット[x][Fix:1byte]
	        public byte	flag;	// オフセット[x][Fix:1byte]
	        public int[]	container_index;	// オフセット[x+1]

	        /// <summary>
	        /// Replaces battle_master with a new array of count elements and fills every slot with
	        /// a freshly constructed battle_base_param, so the decoder can write element fields at
	        /// once. A count of 0 gives an empty array, a negative count throws OverflowException,
	        /// and any array already held is discarded.
	        /// </summary>
	        public void make_battle_master( int count)
            {
                battle_master = new battle_base_param[count];
                for ( int i = 0; i < count; i++)
                {
                    battle_master[i] = new battle_base_param();
                }
            }
            /// <summary>
            /// Allocates count ints, all zero. Unlike make_battle_master, no per-element
            /// construction is needed. Calling it again discards whatever indices were stored
            /// before.
            /// </summary>
            public void make_container_index( int count)
            {
                container_index = new int[count];
            }

            /// <summary>
            /// Sets only the command id and leaves battle_master and container_index null, so both
            /// make methods must run before elements are stored.
            /// </summary>
            public quest_start_R()
                : base (GAMECONNECT_CMDID.GAMECONNECT_QUEST_START_RESPONSE)
            {
            }

	        /// <summary>
	        /// Declared below the constructor, but its offset comment places it after flag and
	        /// container_index, at the end of the reply.
	        /// </summary>
	        public short		magnification;	// オフセット[x+3][Fix:2byte]
        };
        //------------------------
        // ■クエスト終了
        //------------------------
        public class quest_end_Q : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// Four bytes at offset 0, which is why ticket_id begins at offset 4.
            /// </summary>
            public int		user_id;	// オフセット[0][Fix:4byte]
	        public string		ticket_id;	// オフセット[4]
	        public byte	clear;	// オフセット[19+x][Fix:1byte]
	        public string		stage_id;	// オフセット[x+20]
	        public int		friend_id;	// オフセット[x+21][Fix:4byte]
	        /// <summary>
	        /// A one-byte count, so it can announce at most 255 updated units. The same limit
	        /// applies to the other *_num byte counts in this request.
	        /// </summary>
	        public byte	update_unit_num;	// オフセット[x+25][Fix:1byte]
	        /// <summary>
	        /// Filled through make_update_unit_array. It stays null until that call, because the
	        /// constructor does not size it.
	        /// </summary>
	        public unit_save_data[]	update_unit_array;	// オフセット[x+26]
	        public byte	update_ship_num;	// オフセット[+17][Fix:1byte]
	        public battle_ship_save_data[]	update_ship_array;	// オフセット[+18]
	        public byte	update_character_num;	// オフセット[+20][Fix:1byte]
	        public character_save_data[]	update_character_array;	// オフセット[+21]
	        public byte	update_option_part_num;	// オフセット[+23][Fix:1byte]
	        public option_part_save_data[]	update_option_part_array;	// オフセット[+24]
	        public byte	lost_item_num;	// オフセット[+26][Fix:1byte]
	        /// <summary>
	        /// String slots created by make_lost_item_id start as null references until assigned.
	        /// </summary>
	        public string[]		lost_item_id;	// オフセット[+27]
	        /// <summary>
	        /// The constructor presizes this to four zeroed ints, so indices 0 to 3 can be written
	        /// without a make call.
	        /// </summary>
	        public int[]		item_id;	// オフセット[+28]
	        /// <summary>
	        /// Allocates count unit_save_data slots and constructs each one, so callers can set
	        /// members per element right away. A negative count throws OverflowException, and a
	        /// repeat call drops the earlier array with its contents.
	        /// </summary>
	        public void make_update_unit_array(int count)
            {
                update_unit_array = new unit_save_data[count];
                for (int i = 0; i < count; i++)
                {
                    update_unit_array[i] = new unit_save_data();
                }
            }
            /// <summary>
            /// Same allocate-then-construct pattern as make_update_unit_array, applied to
            /// battle_ship_save_data entries.
            /// </summary>
            public void make_update_ship_array(int count)
            {
                update_ship_array = new battle_ship_save_data[count];
                for (int i = 0; i < count; i++)
                {
                    update_ship_array[i] = new battle_ship_save_data();
                }
            }
            /// <summary>
            /// Builds count character_save_data entries, each constructed so that no slot is null
            /// after the call.
            /// </summary>
            public void make_update_character_array(int count)
            {
                update_character_array = new character_save_data[count];
                for (int i = 0; i < count; i++)
                {
                    update_character_array[i] = new character_save_data();
                }
            }
            /// <summary>
            /// Builds count option_part_save_data entries in the same allocate-then-construct way.
            /// </summary>
            public void make_update_option_part_array(int count)
            {
                update_option_part_array = new option_part_save_data[count];
                for (int i = 0; i < count; i++)
                {
                    update_option_part_array[i] = new option_part_save_data();
                }
            }
            /// <summary>
            /// Only allocates the array. Entries remain null strings until the caller assigns them.
            /// </summary>
            public void make_lost_item_id(int count)
            {
                lost_item_id = new string[count];
            }
            /// <summary>
            /// Allocates count zeroed ints. The constructor uses it with 4, and a later call with
            /// another count replaces that presized array.
            /// </summary>
            public void make_item_id(int count)
            {
                item_id = new int[count];
            }
	        /// <summary>
	        /// Presized by the constructor to a single constructed force_save_data, so force[0] is
	        /// usable immediately.
	        /// </summary>
	        public force_save_data[]	force;	// オフセット[+31]
	        /// <summary>
	        /// A four-byte field at x+34, so break_num follows at x+38 (34 + 4). The two-byte
	        /// break_num then puts break_time at x+40, and the four-byte break_time puts damage at
	        /// x+44.
	        /// </summary>
	        public int		time;	// オフセット[x+34][Fix:4byte]
	        public short		break_num;	// オフセット[x+38][Fix:2byte]
	        public int		break_time;	// オフセット[x+40][Fix:4byte]
	        /// <summary>
	        /// Variable-length string. The four-byte damage_num after it is listed at x+45.
	        /// </summary>
	        public string		damage;	// オフセット[x+44]
	        public int		damage_num;	// オフセット[x+45][Fix:4byte]
	        /// <summary>
	        /// One byte at x+49, followed by the force_id string at x+50.
	        /// </summary>
	        public byte	skill_num;	// オフセット[x+49][Fix:1byte]
	        public string		force_id;	// オフセット[x+50]
	        public byte	os_type;	// オフセット[x+51][Fix:1byte]
	        public byte	ggene_flag;	// オフセット[x+52][Fix:1byte]
	        /// <summary>
	        /// One-byte count for container_index, so it can describe 0 to 255 entries.
	        /// </summary>
	        public byte	container_num;	// オフセット[x+53][Fix:1byte]
	        public int[]		container_index;	// オフセット[x+54]
	        /// <summary>
	        /// Allocates count force_save_data entries and constructs each one. Calling it after
	        /// the constructor replaces the one-element array set up there, along with anything
	        /// written to it.
	        /// </summary>
	        public void make_force(int count)
            {
                force = new force_save_data[count];
                for (int i = 0; i < count; i++)
                {
                    force[i] = new force_save_data();
                }
            }
            /// <summary>
            /// Allocates count zeroed ints for container_index. The array is null until this runs,
            /// because the constructor does not size it.
            /// </summary>
            public void make_container_index(int count)
            {   
                container_index = new int[count];
            }
	        /// <summary>
	        /// Two bytes at x+66, so event_id follows at x+68 and the first four-byte friend field
	        /// at x+70.
	        /// </summary>
	        public short		continue_num;	// オフセット[x+66][Fix:2byte]
	        public short		event_id;	// オフセット[x+68][Fix:2byte]
	        /// <summary>
	        /// Starts a run of five four-byte ints at x+70, x+74, x+78, x+82 and x+86, each offset
	        /// four past the previous one.
	        /// </summary>
	        public int		excavation_friend_id;	// オフセット[x+70][Fix:4byte]
	        public int		friend_leader_unit_id;	// オフセット[x+74][Fix:4byte]
	        public int		friend_leader_character_id;	// オフセット[x+78][Fix:4byte]
	        public int		friend_leader_sub_character_id;	// オフセット[x+82][Fix:4byte]
	        public int		friend_leader_op_id;	// オフセット[x+86][Fix:4byte]

            /// <summary>
            /// Presizes only item_id (four zeroed ints) and force (one constructed entry). Every
            /// other array in this request stays null until its make method runs.
            /// </summary>
            public quest_end_Q()
                : base(GAMECONNECT_CMDID.GAMECONNECT_QUEST_END_REQUEST)
            {
                make_item_id(4);
                make_force(1);
            }
            /// <summary>
            /// Returns the constant "quest_end", the same stem as the class name and the
            /// gameConnect_quest_end_* helpers. The base class obtains it through this override.
            /// </summary>
            protected override string connect_getURL()
            {
                return "quest_end";
            }

            /// <summary>
            /// Passes the target buffer, the start offset and the size, together with this
            /// instance, to the static encoder, and returns the encoder's int result unchanged.
            /// </summary>
            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_quest_end_Request(pDat, off, size, this);
            }
            /// <summary>
            /// Decodes a reply by calling the static response helper with the buffer, offset and
            /// size. It returns the object the helper builds rather than filling this request, so
            /// the reply arrives as a separate GssProtocolBase.
            /// </summary>
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_quest_end_Response(pDat, off, size);
            }
        };
        //------------------------
        // ■クエスト終了
        //------------------------
        public class quest_end_R : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// One byte at offset 0. With the one-byte main_num at 1, this puts main_cord at offset
            /// 2.
            /// </summary>
            public byte	success;	// オフセット[0][Fix:1byte]
	        public byte	main_num;	// オフセット[1][Fix:1byte]
	        public present_data[]	main_cord;	// オフセット[2]
	        /// <summary>
	        /// Allocates count present_data entries and constructs each one. main_cord stays null
	        /// until this is called, because the constructor leaves it unset.
	        /// </summary>
	        public void make_main_cord(int count)
            {
                main_cord = new present_data[count];
                for (int i = 0; i < count; i++)
                {
                    main_cord[i] = new present_data();
                }
            }
	        /// <summary>
	        /// One-byte count for sub_cord, allowing 0 to 255 entries.
	        /// </summary>
	        public byte	num;	// オフセット[x+1][Fix:1byte]
	        public present_data[]	sub_cord;	// オフセット[x+2]
	        /// <summary>
	        /// Same allocate-then-construct pattern as make_main_cord, for sub_cord.
	        /// </summary>
	        public void make_sub_cord(int count)
            {
                sub_cord = new present_data[count];
                for (int i = 0; i < count; i++)
                {
                    sub_cord[i] = new present_data();
                }
            }
	        /// <summary>
	        /// Four bytes at x+4, so get_gj_item_id is at x+8. After that come get_gj_item_num (one
	        /// byte) at x+12, request_item_id (four bytes) at x+13 and request_item_num (one byte)
	        /// at x+17, which puts friend_application_token at x+18.
	        /// </summary>
	        public int		capital;	// オフセット[x+4][Fix:4byte]
	        public int		get_gj_item_id;	// オフセット[x+8][Fix:4byte]
	        public byte	get_gj_item_num;	// オフセット[x+12][Fix:1byte]
	        public int		request_item_id;	// オフセット[x+13][Fix:4byte]
	        public byte	request_item_num;	// オフセット[x+17][Fix:1byte]
	        public string		friend_application_token;	// オフセット[x+18]
	        /// <summary>
	        /// One-byte count for first_clear_reward_array, capping it at 255 entries.
	        /// </summary>
	        public byte	first_clear_reward_num;	// オフセット[x+20][Fix:1byte]
	        public present_data[]	first_clear_reward_array;	// オフセット[x+21]
	        /// <summary>
	        /// Builds count constructed present_data entries for first-clear rewards. A repeat call
	        /// drops the previous array.
	        /// </summary>
	        public void make_first_clear_reward_array(int count)
            {
                first_clear_reward_array = new present_data[count];
                for (int i = 0; i < count; i++)
                {
                    first_clear_reward_array[i] = new present_data();
                }
            }
	        /// <summary>
	        /// One-byte count for no_continue_reward_array.
	        /// </summary>
	        public byte	no_continue_reward_num;	// オフセット[x+23][Fix:1byte]
	        public present_data[]	no_continue_reward_array;	// オフセット[x+24]
	        /// <summary>
	        /// Builds count constructed present_data entries for no_continue_reward_array in the
	        /// same way as make_first_clear_reward_array.
	        /// </summary>
	        public void make_no_continue_reward_array(int count)
            {
                no_continue_reward_array = new present_data[count];
                for (int i = 0; i < count; i++)
                {
                    no_continue_reward_array[i] = new present_data();
                }
            }
	        /// <summary>
	        /// Carried as a string, not a number, as is total_point.
	        /// </summary>
	        public string		get_point;	// オフセット[x+26]
	        public string		total_point;	// オフセット[x+27]
	        public byte	build_event_limited_flag;	// オフセット[x+28][Fix:1byte]

            /// <summary>
            /// Leaves all four present_data arrays null. The decoder must call the matching make
            /// methods before storing entries.
            /// </summary>
            public quest_end_R()
                : base(GAMECONNECT_CMDID.GAMECONNECT_QUEST_END_RESPONSE)
            {
            }
        };
        //------------------------
        // ■助っ人要請
        //------------------------
        public class relief_request_Q : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// Four bytes at offset 0, so ticket_id starts at 4.
            /// </summary>
            public int		user_id;	// オフセット[0][Fix:4byte]
	        public string		ticket_id;	// オフセット[4]
	        public string		raid_boss_id;	// オフセット[19+x]

            public relief_request_Q()
                : base(GAMECONNECT_CMDID.GAMECONNECT_RELIEF_REQUEST_REQUEST)
            {
            }
            /// <summary>
            /// Returns the constant "relief_request", matching the class stem and its encoder and
            /// decoder helpers.
            /// </summary>
            protected override string connect_getURL()
            {
                return "relief_request";
            }

            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                // The encoder receives this instance, so user_id, ticket_id and raid_boss_id must
                // be set before encoding.
                return GameConnectProt.gameConnect_relief_request_Request(pDat, off, size, this);
            }
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                // Returns whatever object the static decoder builds, separate from this request.
                return GameConnectProt.gameConnect_relief_request_Response(pDat, off, size);
            }
        };
        //------------------------
        // ■助っ人要請
        //------------------------
        public class relief_request_R : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// One byte at offset 0, followed by the one-byte num at 1, so unit_id starts at 2.
            /// </summary>
            public byte	success;	// オフセット[0][Fix:1byte]
	        public byte	num;	// オフセット[1][Fix:1byte]
	        /// <summary>
	        /// First of seven per-entry arrays, from unit_id through attack. Each has its own make
	        /// method, and nothing in this class keeps their lengths equal, so size them all with
	        /// the same count if index i is to describe one entry across them.
	        /// </summary>
	        public int[]		unit_id;	// オフセット[2]
	        /// <summary>
	        /// Allocates count zeroed ints. A negative count throws OverflowException.
	        /// </summary>
	        public void make_unit_id(int count)
            {   
                unit_id = new int[count];
            }
	        /// <summary>
	        /// Two-byte values, unlike the four-byte unit_id and colosseum_level entries.
	        /// </summary>
	        public short[]	level;	// オフセット[x+2]
	        public void make_level(int count)
            {   
                level = new short[count];
            }
	        public string[]		name;	// オフセット[x+4]
	        /// <summary>
	        /// Entries start as null strings until the decoder assigns them.
	        /// </summary>
	        public void make_name(int count)
            {
                name = new string[count];
            }
	        public int[]		colosseum_level;	// オフセット[x+6]
	        public void make_colosseum_level(int count)
            {   
                colosseum_level = new int[count];
            }
	        public int[]		break_num;	// オフセット[x+8]
	        public void make_break_num(int count)
            {   
                break_num = new int[count];
            }
	        /// <summary>
	        /// Two-byte values. With one short per entry, this array keeps the same index scheme as
	        /// the others.
	        /// </summary>
	        public short[]	force_num;	// オフセット[x+10]
	        public void make_force_num(int count)
            {
                force_num = new short[count];
            }
	        public int[]		attack;	// オフセット[x+12]
	        public void make_attack(int count)
            {
                attack = new int[count];
            }

            /// <summary>
            /// Leaves all seven arrays null, so each make method must run before its array is
            /// indexed.
            /// </summary>
            public relief_request_R()
                : base(GAMECONNECT_CMDID.GAMECONNECT_RELIEF_REQUEST_RESPONSE)
            {
            }
        };
        //------------------------
        // ■レイド接続
        //------------------------
        public class raid_connection_Q : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// Four bytes at offset 0, followed directly by raid_boss_id at 4. Unlike
            /// relief_request_Q, this request has no ticket_id.
            /// </summary>
            public int		user_id;	// オフセット[0][Fix:4byte]
	        public string		raid_boss_id;	// オフセット[4]

            public raid_connection_Q()
                : base(GAMECONNECT_CMDID.GAMECONNECT_RAID_CONNECTION_REQUEST)
            {
            }
            protected override string connect_getURL()
            {
                // Returns the constant "raid_connection", the stem shared by the class and its
                // helpers.
                return "raid_connection";
            }

            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_raid_connection_Request(pDat, off, size, this);
            }
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_raid_connection_Response(pDat, off, size);
            }
        };
        //------------------------
        // ■レイド接続
        //------------------------
        public class raid_connection_R : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// The reply is three one-byte fields at offsets 0, 1 and 2, with no variable-length
            /// part.
            /// </summary>
            public byte	success;	// オフセット[0][Fix:1byte]
	        public byte	connection;	// オフセット[1][Fix:1byte]
	        public byte	check;	// オフセット[2][Fix:1byte]

            public raid_connection_R()
                : base(GAMECONNECT_CMDID.GAMECONNECT_RAID_CONNECTION_RESPONSE)
            {
            }
        };
        //------------------------
        // ■戦力チェック
        //------------------------
        public class get_force_Q : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// Two four-byte ints at offsets 0 and 4 make this an eight-byte request. The second
            /// one keeps its name tagrte_user_id as declared.
            /// </summary>
            public int		user_id;	// オフセット[0][Fix:4byte]
	        public int		tagrte_user_id;	// オフセット[4][Fix:4byte]

            public get_force_Q()
                : base(GAMECONNECT_CMDID.GAMECONNECT_GET_FORCE_REQUEST)
            {
            }
            protected override string connect_getURL()
            {
                // Returns the constant "get_force", matching the class stem.
                return "get_force";
            }

            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_get_force_Request(pDat, off, size, this);
            }
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_get_force_Response(pDat, off, size);
            }
        };
        //------------------------
        // ■戦力チェック
        //------------------------
        public class get_force_R : GameConnect.GssProtocolBase
        {
            public byte	success;	// オフセット[0][Fix:1byte]
	        /// <summary>
	        /// Starts at offset 1, directly after the one-byte success.
	        /// </summary>
	        public int[]		unit_ids;	// オフセット[1]
	        /// <summary>
	        /// Allocates count zeroed ints. The constructor calls it with 6.
	        /// </summary>
	        public void make_unit_ids(int count)
            {
                unit_ids = new int[count];
            }
	        /// <summary>
	        /// One byte per entry, so each level lies in 0 to 255.
	        /// </summary>
	        public byte[]	unit_level;	// オフセット[x+1]
	        public void make_unit_level(int count)
            {
                unit_level = new byte[count];
            }
	        /// <summary>
	        /// Presized to 15 entries by the constructor, while the unit and option part arrays get
	        /// 6.
	        /// </summary>
	        public int[]		character_ids;	// オフセット[x+2]
	        public void make_character_ids(int count)
            {
                character_ids = new int[count];
            }
	        public byte[]	character_level;	// オフセット[x+4]
	        public void make_character_level(int count)
            {
                character_level = new byte[count];
            }
	        public int[]		option_part_ids;	// オフセット[x+6]
	        public void make_option_part_ids(int count)
            {
                option_part_ids = new int[count];
            }
	        /// <summary>
	        /// Four bytes at x+8, so ship_level is at x+12. After that come ship_character_id (four
	        /// bytes) at x+13 and ship_character_level (one byte) at x+17, which ends the message
	        /// with ship_option_part_id at x+18.
	        /// </summary>
	        public int		ship_id;	// オフセット[x+8][Fix:4byte]
	        public byte	ship_level;	// オフセット[x+12][Fix:1byte]
	        public int		ship_character_id;	// オフセット[x+13][Fix:4byte]
	        public byte	ship_character_level;	// オフセット[x+17][Fix:1byte]
	        public int		ship_option_part_id;	// オフセット[x+18][Fix:4byte]

            /// <summary>
            /// Presizes every array with fixed lengths of 6, 6, 15, 15 and 6, so the decoder can
            /// write into them without its own make calls. Calling a make method later replaces the
            /// presized array.
            /// </summary>
            public get_force_R()
                : base(GAMECONNECT_CMDID.GAMECONNECT_GET_FORCE_RESPONSE)
            {
                make_unit_ids(6);
                make_unit_level(6);
                make_character_ids(15);
                make_character_level(15);
                make_option_part_ids(6);
            }
        };
        //------------------------
        // ■EXレイドボスチェック
        //------------------------
        public class ex_raid_boss_check_Q : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// Four bytes at 0, then ticket_id at 4.
            /// </summary>
            public int		user_id;	// オフセット[0][Fix:4byte]
	        public string		ticket_id;	// オフセット[4]

            public ex_raid_boss_check_Q()
                : base(GAMECONNECT_CMDID.GAMECONNECT_EX_RAID_BOSS_CHECK_REQUEST)
            {
            }
            protected override string connect_getURL()
            {
                // Returns the constant "ex_raid_boss_check".
                return "ex_raid_boss_check";
            }

            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_ex_raid_boss_check_Request(pDat, off, size, this);
            }
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_ex_raid_boss_check_Response(pDat, off, size);
            }
        };
        //------------------------
        // ■EXレイドボスチェック
        //------------------------
        public class ex_raid_boss_check_R : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// One byte at 0 and one byte of flag at 1 put the id string at offset 2.
            /// </summary>
            public byte	success;	// オフセット[0][Fix:1byte]
	        public byte	flag;	// オフセット[1][Fix:1byte]
	        public string		id;	// オフセット[2]
	        /// <summary>
	        /// Two bytes at x+2, so info begins at x+4.
	        /// </summary>
	        public short		effect_id;	// オフセット[x+2][Fix:2byte]
	        public stage_info_base_param[]	info;	// オフセット[x+4]
	        /// <summary>
	        /// Allocates count stage_info_base_param entries and constructs each one. Calling it
	        /// replaces the one-element array the constructor set up.
	        /// </summary>
	        public void make_info(int count)
            {   
                info = new stage_info_base_param[count];
                for (int i = 0; i < count; i++)
                {
                    info[i] = new stage_info_base_param();
                }
            }

            /// <summary>
            /// Presizes info to a single constructed entry, so info[0] can be filled without a make
            /// call.
            /// </summary>
            public ex_raid_boss_check_R()
                : base(GAMECONNECT_CMDID.GAMECONNECT_EX_RAID_BOSS_CHECK_RESPONSE)
            {
                make_info(1);
            }
        };
        //------------------------
        // ■コンティニュー
        //------------------------
        public class continue_Q : GameConnect.GssProtocolBase
        {
            public int		user_id;	// オフセット[0][Fix:4byte]
	        public string		ticket_id;	// オフセット[4]
	        /// <summary>
	        /// One-byte field that follows the variable-length ticket_id, then stage_id at x+20.
	        /// </summary>
	        public byte	type;	// オフセット[19+x][Fix:1byte]
	        public string		stage_id;	// オフセット[x+20]

            public continue_Q()
                : base(GAMECONNECT_CMDID.GAMECONNECT_CONTINUE_REQUEST)
            {
            }
            protected override string connect_getURL()
            {
                // Returns the constant "continue", matching the class stem.
                return "continue";
            }

            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_continue_Request(pDat, off, size, this);
            }
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_continue_Response(pDat, off, size);
            }
        };
        //------------------------
        // ■コンティニュー
        //------------------------
        public class continue_R : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// The reply starts with success at 0 (one byte), then gp at 1 (four bytes), then num
            /// at 5 (one byte), then info at 6: 1 + 4 = 5 and 5 + 1 = 6.
            /// </summary>
            public byte	success;	// オフセット[0][Fix:1byte]
	        public int		gp;	// オフセット[1][Fix:4byte]
	        /// <summary>
	        /// One-byte count for info. The constructor does not read it, so it does not change the
	        /// presized length.
	        /// </summary>
	        public byte	num;	// オフセット[5][Fix:1byte]
	        public stage_info_base_param[]	info;	// オフセット[6]
	        /// <summary>
	        /// Allocates count constructed stage_info_base_param entries, replacing the current
	        /// array.
	        /// </summary>
	        public void make_info(int count)
            {   
                info = new stage_info_base_param[count];
                for (int i = 0; i < count; i++)
                {
                    info[i] = new stage_info_base_param();
                }
            }

            /// <summary>
            /// Presizes info to one entry. To store more entries, first call make_info with the
            /// larger count, which replaces this array.
            /// </summary>
            public continue_R()
                : base(GAMECONNECT_CMDID.GAMECONNECT_CONTINUE_RESPONSE)
            {
                make_info(1);
            }
        };
        //------------------------
        // ■救援要請で使用する建造物情報の取得
        //------------------------
        public class get_bases_info_Q : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// The only field, four bytes at offset 0.
            /// </summary>
            public int		user_id;	// オフセット[0][Fix:4byte]

            public get_bases_info_Q()
                : base(GAMECONNECT_CMDID.GAMECONNECT_GET_BASES_INFO_REQUEST)
            {
            }
            protected override string connect_getURL()
            {
                // Returns the constant "get_bases_info".
                return "get_bases_info";
            }

            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_get_bases_info_Request(pDat, off, size, this);
            }
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_get_bases_info_Response(pDat, off, size);
            }
        };
        //------------------------
        // ■救援要請で使用する建造物情報の取得
        //------------------------
        public class get_bases_info_R : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// Four one-byte fields occupy offsets 0 to 3, so the text string begins at 4.
            /// </summary>
            public byte	success;	// オフセット[0][Fix:1byte]
	        public byte	new_flag;	// オフセット[1][Fix:1byte]
	        public byte	present_flag;	// オフセット[2][Fix:1byte]
	        public byte	reid_boss_flag;	// オフセット[3][Fix:1byte]
	        public string		text;	// オフセット[4]

            public get_bases_info_R()
                : base(GAMECONNECT_CMDID.GAMECONNECT_GET_BASES_INFO_RESPONSE)
            {
            }
        };
        //------------------------
        // ■サブメニューTOP表示開始
        //------------------------
        public class submenu_start_Q : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// The only field, a four-byte int at 0.
            /// </summary>
            public int		user_id;	// オフセット[0][Fix:4byte]

            public submenu_start_Q()
                : base(GAMECONNECT_CMDID.GAMECONNECT_SUBMENU_START_REQUEST)
            {
            }
            protected override string connect_getURL()
            {
                // Returns the constant "submenu_start".
                return "submenu_start";
            }

            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_submenu_start_Request(pDat, off, size, this);
            }
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_submenu_start_Response(pDat, off, size);
            }
        };
        //------------------------
        // ■サブメニューTOP表示開始
        //------------------------
        public class submenu_start_R : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// The reply is four one-byte fields at offsets 0 to 3, with nothing variable-length.
            /// </summary>
            public byte	success;	// オフセット[0][Fix:1byte]
	        public byte	present_flag;	// オフセット[1][Fix:1byte]
	        public byte	picture_book_flag;	// オフセット[2][Fix:1byte]
	        public byte	trade_flag;	// オフセット[3][Fix:1byte]

            public submenu_start_R()
                : base(GAMECONNECT_CMDID.GAMECONNECT_SUBMENU_START_RESPONSE)
            {
            }
        };
        //------------------------
        // ■開催中キャンペーンの取得
        //------------------------
        public class get_campaign_state_Q : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// Four bytes at 0, then the one-byte flag at 4, so ticket_id starts at 4 + 1 = 5.
            /// </summary>
            public int		user_id;	// オフセット[0][Fix:4byte]
	        public byte	flag;	// オフセット[4][Fix:1byte]
	        public string		ticket_id;	// オフセット[5]

            public get_campaign_state_Q()
                : base(GAMECONNECT_CMDID.GAMECONNECT_GET_CAMPAIGN_STATE_REQUEST)
            {
            }
            protected override string connect_getURL()
            {
                // Returns the constant "get_campaign_state".
                return "get_campaign_state";
            }

            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_get_campaign_state_Request(pDat, off, size, this);
            }
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_get_campaign_state_Response(pDat, off, size);
            }
        };
        //------------------------
        // ■開催中キャンペーンの取得
        //------------------------
        public class get_campaign_state_R : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// This reply has no success byte. num sits at offset 0 and the first array starts at
            /// 1.
            /// </summary>
            public byte	num;	// オフセット[0][Fix:1byte]
	        /// <summary>
	        /// First of seven per-campaign arrays, from event_type through performance_flag. They
	        /// are allocated independently, so give every make method the same count to keep index
	        /// i consistent across them.
	        /// </summary>
	        public byte[]	event_type;	// オフセット[1]
	        public void make_event_type(int count)
            {
                event_type = new byte[count];
            }
	        public byte[]	condition;	// オフセット[x+1]
	        public void make_condition(int count)
            {   
                condition = new byte[count];
            }
	        /// <summary>
	        /// Two bytes per entry, as is event_id, while the flag arrays use one byte per entry.
	        /// </summary>
	        public short[]	complement_value;	// オフセット[x+2]
	        public void make_complement_value(int count)
            {   
                complement_value = new short[count];
            }
	        public short[]	event_id;	// オフセット[x+4]
	        public void make_event_id(int count)
            {   
                event_id = new short[count];
            }
	        public byte[]	raid_boss_flag;	// オフセット[x+6]
	        public void make_raid_boss_flag(int count)
            {   
                raid_boss_flag = new byte[count];
            }
	        public byte[]	receive_flag;	// オフセット[x+8]
	        public void make_receive_flag(int count)
            {   
                receive_flag = new byte[count];
            }
	        public byte[]	performance_flag;	// オフセット[x+10]
	        public void make_performance_flag(int count)
            {
                performance_flag = new byte[count];
            }
	        /// <summary>
	        /// A single two-byte value after all seven arrays.
	        /// </summary>
	        public short	premium_point_event_id;	// オフセット[x+12][Fix:2byte]

            /// <summary>
            /// Leaves all seven arrays null until their make methods run.
            /// </summary>
            public get_campaign_state_R()
                : base(GAMECONNECT_CMDID.GAMECONNECT_GET_CAMPAIGN_STATE_RESPONSE)
            {
            }
        };
        //------------------------
        // ■シリアルコード受取
        //------------------------
        public class serial_code_Q : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// Four bytes at 0, then ticket_id at 4, then the code string.
            /// </summary>
            public int		user_id;	// オフセット[0][Fix:4byte]
	        public string		ticket_id;	// オフセット[4]
	        public string		code;	// オフセット[19+x]

            public serial_code_Q()
                : base(GAMECONNECT_CMDID.GAMECONNECT_SERIAL_CODE_REQUEST)
            {
            }

            protected override string connect_getURL()
            {
                // Returns the constant "serial_code".
                return "serial_code";
            }

            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_serial_code_Request(pDat, off, size, this);
            }
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_serial_code_Response(pDat, off, size);
            }
        };
        //------------------------
        // ■シリアルコード受取
        //------------------------
        public class serial_code_R : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// No success byte. num is at offset 0 and get_items starts at 1.
            /// </summary>
            public byte	num;	// オフセット[0][Fix:1byte]
	        public present_data[]	get_items;	// オフセット[1]
	        /// <summary>
	        /// Builds count constructed present_data entries. get_items is null until this runs,
	        /// because the constructor does not size it.
	        /// </summary>
	        public void make_get_items(int count)
            {
                get_items = new present_data[count];
                for (int i = 0; i < count; i++)
                {
                    get_items[i] = new present_data();
                }
            }
	        /// <summary>
	        /// Variable-length string placed after the get_items array.
	        /// </summary>
	        public string		text;	// オフセット[x+1]

            public serial_code_R()
                : base(GAMECONNECT_CMDID.GAMECONNECT_SERIAL_CODE_RESPONSE)
            {
            }
        };
        //------------------------
        // ■ユーザパスワード
        //------------------------
        public class get_password_Q : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// The only field, four bytes at offset 0.
            /// </summary>
            public int		user_id;	// オフセット[0][Fix:4byte]

            public get_password_Q()
                : base(GAMECONNECT_CMDID.GAMECONNECT_GET_PASSWORD_REQUEST)
            {
            }

            protected override string connect_getURL()
            {
                // Returns the constant "get_password".
                return "get_password";
            }

            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_get_password_Request(pDat, off, size, this);
            }
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_get_password_Response(pDat, off, size);
            }
        };
        //------------------------
        // ■ユーザパスワード
        //------------------------
        public class get_password_R : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// The whole reply is this one string, starting at offset 0 with no success byte before
            /// it.
            /// </summary>
            public string		password;	// オフセット[0]

            public get_password_R()
                : base(GAMECONNECT_CMDID.GAMECONNECT_GET_PASSWORD_RESPONSE)
            {
            }
        };
        //------------------------
        // ■ユーザパスワードAndroid用
        //------------------------
        public class get_app_version_fot_android_Q : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// Four bytes at 0, then the ticket_id and term_id strings.
            /// </summary>
            public int		user_id;	// オフセット[0][Fix:4byte]
	        public string		ticket_id;	// オフセット[4]
	        public string		term_id;	// オフセット[19+x]

            public get_app_version_fot_android_Q()
                : base(GAMECONNECT_CMDID.GAMECONNECT_GET_APP_VERSION_FOT_ANDROID_REQUEST)
            {
            }

            protected override string connect_getURL()
            {
                // Returns the constant "get_app_version_fot_android", spelled exactly as the class
                // stem.
                return "get_app_version_fot_android";
            }

            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_get_app_version_fot_android_Request(pDat, off, size, this);
            }
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_get_app_version_fot_android_Response(pDat, off, size);
            }
        };
        //------------------------
        // ■ユーザパスワードAndroid用
        //------------------------
        public class get_app_version_fot_android_R : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// The reply holds two strings, password first and sec_id after it, with no success
            /// byte.
            /// </summary>
            public string		password;	// オフセット[0]
	        public string		sec_id;	// オフセット[x+1]

            public get_app_version_fot_android_R()
                : base(GAMECONNECT_CMDID.GAMECONNECT_GET_APP_VERSION_FOT_ANDROID_RESPONSE)
            {
            }
        };
        //------------------------
        // ■TOPで表示する情報を取得
        //------------------------
        public class get_top_info_Q : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// Four bytes at 0, followed by ticket_id and term_id strings and then the one-byte
            /// os_type.
            /// </summary>
            public int		user_id;	// オフセット[0][Fix:4byte]
	        public string		ticket_id;	// オフセット[4]
	        public string		term_id;	// オフセット[19+x]
	        public byte	os_type;	// オフセット[20+x][Fix:1byte]
	        public string		current_app_version;	// オフセット[x+21]
	        public string		current_master_version;	// オフセット[x+22]
	        /// <summary>
	        /// Two bytes placed after the two version strings.
	        /// </summary>
	        public short		play_version;	// オフセット[x+23][Fix:2byte]

            public get_top_info_Q()
                : base(GAMECONNECT_CMDID.GAMECONNECT_GET_TOP_INFO_REQUEST)
            {
            }

            protected override string connect_getURL()
            {
                // Returns the constant "get_top_info".
                return "get_top_info";
            }

            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_get_top_info_Request(pDat, off, size, this);
            }
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_get_top_info_Response(pDat, off, size);
            }
        };
        //------------------------
        // ■TOPで表示する情報を取得
        //------------------------
        public class get_top_info_R : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// One byte at 0, so app_version starts at offset 1.
            /// </summary>
            public byte	success;	// オフセット[0][Fix:1byte]
	        public string		app_version;	// オフセット[1]
	        public byte	version_flag;	// オフセット[x+1][Fix:1byte]
	        public string		latest_version;	// オフセット[x+2]
	        public string		time;	// オフセット[x+3]
	        /// <summary>
	        /// Four bytes at x+4, which puts information at x+8 (4 + 4).
	        /// </summary>
	        public int		string_num;	// オフセット[x+4][Fix:4byte]
	        public string		information;	// オフセット[x+8]

            public get_top_info_R()
                : base(GAMECONNECT_CMDID.GAMECONNECT_GET_TOP_INFO_RESPONSE)
            {
            }
        };
        //------------------------
        // ■TOPでデータ更新をするか確認する
        //------------------------
        public class load_user_data_Q : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// Four bytes at 0, then term_id at 4.
            /// </summary>
            public int		user_id;	// オフセット[0][Fix:4byte]
	        public string		term_id;	// オフセット[4]

            public load_user_data_Q()
                : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_USER_DATA_REQUEST)
            {
            }

            protected override string connect_getURL()
            {
                // Returns the constant "load_user_data".
                return "load_user_data";
            }

            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_load_user_data_Request(pDat, off, size, this);
            }
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_load_user_data_Response(pDat, off, size);
            }
        };
        //------------------------
        // ■TOPでデータ更新をするか確認する
        //------------------------
        public class load_user_data_R : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// Four one-byte fields at offsets 0 to 3 put the text string at 4.
            /// </summary>
            public byte	success;	// オフセット[0][Fix:1byte]
	        public byte	new_flag;	// オフセット[1][Fix:1byte]
	        public byte	present_flag;	// オフセット[2][Fix:1byte]
	        public byte	reid_boss_flag;	// オフセット[3][Fix:1byte]
	        public string		text;	// オフセット[4]
	        /// <summary>
	        /// From here the fields are fixed-size: friend_max is one byte at x+4, gc_ticket two
	        /// bytes at x+5, en_max two at x+7, en_num two at x+9, base_lv one at x+11 and
	        /// quest_key two at x+12, which places present_box_disposal_num at x+14.
	        /// </summary>
	        public byte	friend_max;	// オフセット[x+4][Fix:1byte]
	        public short		gc_ticket;	// オフセット[x+5][Fix:2byte]
	        public short		en_max;	// オフセット[x+7][Fix:2byte]
	        public short		en_num;	// オフセット[x+9][Fix:2byte]
	        public byte	base_lv;	// オフセット[x+11][Fix:1byte]
	        public short		quest_key;	// オフセット[x+12][Fix:2byte]
	        public short		present_box_disposal_num;	// オフセット[x+14][Fix:2byte]

            public load_user_data_R()
                : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_USER_DATA_RESPONSE)
            {
            }
        };
        //------------------------
        // ■フレンド数取得
        //------------------------
        public class get_friend_num_Q : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// Four bytes at 0, then term_id at 4.
            /// </summary>
            public int		user_id;	// オフセット[0][Fix:4byte]
	        public string		term_id;	// オフセット[4]

            public get_friend_num_Q()
                : base(GAMECONNECT_CMDID.GAMECONNECT_GET_FRIEND_NUM_REQUEST)
            {
            }

            protected override string connect_getURL()
            {
                // Returns the constant "get_friend_num".
                return "get_friend_num";
            }

            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_get_friend_num_Request(pDat, off, size, this);
            }
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_get_friend_num_Response(pDat, off, size);
            }
        };
        //------------------------
        // ■フレンド数取得
        //------------------------
        public class get_friend_num_R : GameConnect.GssProtocolBase
        {
            public byte	success;	// オフセット[0][Fix:1byte]
	        /// <summary>
	        /// One byte, so the reported count lies in 0 to 255.
	        /// </summary>
	        public byte	friend_num;	// オフセット[1][Fix:1byte]

            public get_friend_num_R()
                : base(GAMECONNECT_CMDID.GAMECONNECT_GET_FRIEND_NUM_RESPONSE)
            {
            }
        };
        //------------------------
        // ■GP取得
        //------------------------
        public class get_gp_Q : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// Four bytes at 0, then term_id at 4.
            /// </summary>
            public int		user_id;	// オフセット[0][Fix:4byte]
	        public string		term_id;	// オフセット[4]

            public get_gp_Q()
                : base(GAMECONNECT_CMDID.GAMECONNECT_GET_GP_REQUEST)
            {
            }

            protected override string connect_getURL()
            {
                // Returns the constant "get_gp".
                return "get_gp";
            }

            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_get_gp_Request(pDat, off, size, this);
            }
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_get_gp_Response(pDat, off, size);
            }
        };
        //------------------------
        // ■GP取得
        //------------------------
        public class get_gp_R : GameConnect.GssProtocolBase
        {
            public byte	success;	// オフセット[0][Fix:1byte]
	        /// <summary>
	        /// Four bytes at offset 1, after the one-byte success, making the reply five bytes
	        /// long.
	        /// </summary>
	        public int		gp;	// オフセット[1][Fix:4byte]

            public get_gp_R()
                : base(GAMECONNECT_CMDID.GAMECONNECT_GET_GP_RESPONSE)
            {
            }
        };
        //------------------------
        // ■ゲリラ開始
        //------------------------
        public class get_guerrilla_state_Q : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// The only field, four bytes at offset 0.
            /// </summary>
            public int		user_id;	// オフセット[0][Fix:4byte]

            public get_guerrilla_state_Q()
                : base(GAMECONNECT_CMDID.GAMECONNECT_GET_GUERRILLA_STATE_REQUEST)
            {
            }

            protected override string connect_getURL()
            {
                // Returns the constant "get_guerrilla_state".
                return "get_guerrilla_state";
            }

            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_get_guerrilla_state_Request(pDat, off, size, this);
            }
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_get_guerrilla_state_Response(pDat, off, size);
            }
        };
        //------------------------
        // ■ゲリラ開始
        //------------------------
        public class get_guerrilla_state_R : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// No success byte. num is at 0 and stage_id starts at 1.
            /// </summary>
            public byte	num;	// オフセット[0][Fix:1byte]
	        /// <summary>
	        /// Paired by index with time. The two arrays are sized by separate calls, so pass both
	        /// the same count.
	        /// </summary>
	        public string[]		stage_id;	// オフセット[1]
	        /// <summary>
	        /// Only allocates the array. Entries stay null until assigned.
	        /// </summary>
	        public void make_stage_id(int count)
            {
                stage_id = new string[count];
            }
	        public string[]		time;	// オフセット[x+1]
	        public void make_time(int count)
            {
                time = new string[count];
            }

            /// <summary>
            /// Leaves stage_id and time null until their make methods run.
            /// </summary>
            public get_guerrilla_state_R()
                : base(GAMECONNECT_CMDID.GAMECONNECT_GET_GUERRILLA_STATE_RESPONSE)
            {
            }
        };
        //------------------------
        // ■生年月日登録
        //------------------------
        public class birth_day_Q : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// Four bytes at 0, then the ticket_id and code strings.
            /// </summary>
            public int		user_id;	// オフセット[0][Fix:4byte]
	        public string		ticket_id;	// オフセット[4]
	        public string		code;	// オフセット[19+x]

            public birth_day_Q()
                : base(GAMECONNECT_CMDID.GAMECONNECT_BIRTH_DAY_REQUEST)
            {
            }

            protected override string connect_getURL()
            {
                // Returns the constant "birth_day".
                return "birth_day";
            }

            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_birth_day_Request(pDat, off, size, this);
            }
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_birth_day_Response(pDat, off, size);
            }
        };
        //------------------------
        // ■生年月日登録
        //------------------------
        public class birth_day_R : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// A one-byte success is the entire reply.
            /// </summary>
            public byte	success;	// オフセット[0][Fix:1byte]

            public birth_day_R()
                : base(GAMECONNECT_CMDID.GAMECONNECT_BIRTH_DAY_RESPONSE)
            {
            }
        };
        //------------------------
        // ■生年月日取得
        //------------------------
        public class get_birth_day_Q : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// Four bytes at 0, then ticket_id at 4.
            /// </summary>
            public int		user_id;	// オフセット[0][Fix:4byte]
	        public string		ticket_id;	// オフセット[4]

            public get_birth_day_Q()
                : base(GAMECONNECT_CMDID.GAMECONNECT_GET_BIRTH_DAY_REQUEST)
            {
            }

            protected override string connect_getURL()
            {
                // Returns the constant "get_birth_day".
                return "get_birth_day";
            }

            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_get_birth_day_Request(pDat, off, size, this);
            }
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_get_birth_day_Response(pDat, off, size);
            }
        };
        //------------------------
        // ■生年月日取得
        //------------------------
        public class get_birth_day_R : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// The whole reply is this one string at offset 0, with no success byte.
            /// </summary>
            public string		code;	// オフセット[0]

            public get_birth_day_R()
                : base(GAMECONNECT_CMDID.GAMECONNECT_GET_BIRTH_DAY_RESPONSE)
            {
            }
        };
        //------------------------
        // ■利用用約が変わった時に送る
        //------------------------
        public class condition_of_use_Q : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// Four bytes at 0, then ticket_id, then the one-byte flag.
            /// </summary>
            public int		user_id;	// オフセット[0][Fix:4byte]
	        public string		ticket_id;	// オフセット[4]
	        public byte	flag;	// オフセット[19+x][Fix:1byte]

            public condition_of_use_Q()
                : base(GAMECONNECT_CMDID.GAMECONNECT_CONDITION_OF_USE_REQUEST)
            {
            }

            protected override string connect_getURL()
            {
                // Returns the constant "condition_of_use".
                return "condition_of_use";
            }

            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_condition_of_use_Request(pDat, off, size, this);
            }
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_condition_of_use_Response(pDat, off, size);
            }
        };
        //------------------------
        // ■利用用約が変わった時に送る
        //------------------------
        public class condition_of_use_R : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// A one-byte success is the entire reply.
            /// </summary>
            public byte	success;	// オフセット[0][Fix:1byte]

            public condition_of_use_R()
                : base(GAMECONNECT_CMDID.GAMECONNECT_CONDITION_OF_USE_RESPONSE)
            {
            }
        };
        //------------------------
        // ■アカウント引き継ぎ用パスワード受け取り
        //------------------------
        public class save_androidid_idfv_Q : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// Four bytes at 0, then ticket_id, then the one-byte os_type and the id string.
            /// </summary>
            public int		user_id;	// オフセット[0][Fix:4byte]
	        public string		ticket_id;	// オフセット[4]
	        public byte	os_type;	// オフセット[19+x][Fix:1byte]
	        public string		id;	// オフセット[20+x]

            public save_androidid_idfv_Q()
                : base(GAMECONNECT_CMDID.GAMECONNECT_SAVE_ANDROIDID_IDFV_REQUEST)
            {
            }

            protected override string connect_getURL()
            {
                // Returns the constant "save_androidid_idfv".
                return "save_androidid_idfv";
            }

            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_save_androidid_idfv_Request(pDat, off, size, this);
            }
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_save_androidid_idfv_Response(pDat, off, size);
            }
        };
        //------------------------
        // ■アカウント引き継ぎ用パスワード受け取り
        //------------------------
        public class save_androidid_idfv_R : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// A one-byte success is the entire reply.
            /// </summary>
            public byte	success;	// オフセット[0][Fix:1byte]

            public save_androidid_idfv_R()
                : base(GAMECONNECT_CMDID.GAMECONNECT_SAVE_ANDROIDID_IDFV_RESPONSE)
            {
            }
        };
        //------------------------
        // ■累積クエストイベント取得
        //------------------------
        public class get_progressive_event_Q : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// This request carries no user_id. It starts with the one-byte num at 0, so it can
            /// list at most 255 event ids.
            /// </summary>
            public byte	num;	// オフセット[0][Fix:1byte]
	        public short[]		event_ids;	// オフセット[1]
	        /// <summary>
	        /// Allocates count zeroed shorts. event_ids stays null until this runs, so call it
	        /// before assigning ids.
	        /// </summary>
	        public void make_event_ids( int count)
            {
                event_ids = new short[count];
            }

            public get_progressive_event_Q()
                : base(GAMECONNECT_CMDID.GAMECONNECT_GET_PROGRESSIVE_EVENT_REQUEST)
            {
            }
            protected override string connect_getURL()
            {
                // Returns the constant "get_progressive_event".
                return "get_progressive_event";
            }

            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_get_progressive_event_Request(pDat, off, size, this);
            }
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_get_progressive_event_Response(pDat, off, size);
            }
        };
        //------------------------
        // ■累積クエストイベント取得
        //------------------------
        public class get_progressive_event_R : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// One byte at 0 and the one-byte num at 1 put progressive_event_array at offset 2.
            /// </summary>
            public byte	success;	// オフセット[0][Fix:1byte]
	        public byte	num;	// オフセット[1][Fix:1byte]
	        public progressive_event_data[]	progressive_event_array;	// オフセット[2]
	        /// <summary>
	        /// Builds count constructed progressive_event_data entries, replacing any previous
	        /// array.
	        /// </summary>
	        public void make_progressive_event_array(int count)
            {
                progressive_event_array = new progressive_event_data[count];
                for (int i = 0; i < count; i++)
                {
                    progressive_event_array[i] = new progressive_event_data();
                }
            }

            /// <summary>
            /// Leaves progressive_event_array null until make_progressive_event_array is called.
            /// </summary>
            public get_progressive_event_R()
                : base(GAMECONNECT_CMDID.GAMECONNECT_GET_PROGRESSIVE_EVENT_RESPONSE)
            {
            }
        };
        //------------------------
        // ■ランダムイベント発生確認
        //------------------------
        public class get_random_event_Q : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// Four bytes at 0 and a two-byte event_id at 4 make this a six-byte request.
            /// </summary>
            public int		user_id;	// オフセット[0][Fix:4byte]
	        public short		event_id;	// オフセット[4][Fix:2byte]

            public get_random_event_Q()
                : base(GAMECONNECT_CMDID.GAMECONNECT_GET_RANDOM_EVENT_REQUEST)
            {
            }
            protected override string connect_getURL()
            {
                // Returns the constant "get_random_event".
                return "get_random_event";
            }

            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_get_random_event_Request(pDat, off, size, this);
            }
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_get_random_event_Response(pDat, off, size);
            }
        };
        //------------------------
        // ■ランダムイベント発生確認
        //------------------------
        public class get_random_event_R : GameConnect.GssProtocolBase
        {
            public byte	success;	// オフセット[0][Fix:1byte]
	        /// <summary>
	        /// Two bytes at offset 1, right after the one-byte success.
	        /// </summary>
	        public short		en;	// オフセット[1][Fix:2byte]
	        public int		excavation_num;	// オフセット[x+1][Fix:4byte]
	        public byte	flag;	// オフセット[x+5][Fix:1byte]
	        public string		message;	// オフセット[x+6]
	        public random_event_quest_data[]	random_event_quest;	// オフセット[x+7]
	        /// <summary>
	        /// Allocates count random_event_quest_data entries and constructs each one. Calling it
	        /// replaces the one-element array the constructor set up.
	        /// </summary>
	        public void make_random_event_quest(int count)
            {
                random_event_quest = new random_event_quest_data[count];
                for (int i = 0; i < count; i++)
                {
                    random_event_quest[i] = new random_event_quest_data();
                }
            }

            /// <summary>
            /// Presizes random_event_quest to one constructed entry, so index 0 can be written
            /// without a make call.
            /// </summary>
            public get_random_event_R()
                : base(GAMECONNECT_CMDID.GAMECONNECT_GET_RANDOM_EVENT_RESPONSE)
            {
	            make_random_event_quest(1);
            }
        };
        //------------------------
        // ■ランダムクエスト開始
        //------------------------
        public class excavation_random_event_quest_Q : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// Four bytes at 0, then ticket_id at 4.
            /// </summary>
            public int		user_id;	// オフセット[0][Fix:4byte]
	        public string		ticket_id;	// オフセット[4]
	        /// <summary>
	        /// Two bytes at 19+x, so use_en is at x+21 (19 + 2) and now_en at x+25 (21 + 4).
	        /// </summary>
	        public short		event_id;	// オフセット[19+x][Fix:2byte]
	        public int		use_en;	// オフセット[x+21][Fix:4byte]
	        public int		now_en;	// オフセット[x+25][Fix:4byte]

            public excavation_random_event_quest_Q()
                : base(GAMECONNECT_CMDID.GAMECONNECT_EXCAVATION_RANDOM_EVENT_QUEST_REQUEST)
            {
            }
            protected override string connect_getURL()
            {
                // Returns the constant "excavation_random_event_quest".
                return "excavation_random_event_quest";
            }

            protected override int connectParam_req(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_excavation_random_event_quest_Request(pDat, off, size, this);
            }
            protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
            {
                return GameConnectProt.gameConnect_excavation_random_event_quest_Response(pDat, off, size);
            }
        };
        //------------------------
        // ■ランダムクエスト開始
        //------------------------
        public partial class excavation_random_event_quest_R : GameConnect.GssProtocolBase
        {
            /// <summary>
            /// One byte at 0, so random_event_quest starts at offset 1.
            /// </summary>
            public byte	success;	// オフセット[0][Fix:1byte]
	        public random_event_quest_data[]	random_event_quest;	// オフセット[1]

            /// <summary>
            /// Unlike the other types here, this class is declared partial. Besides setting the
            /// command id, its constructor calls make_random_event_quest with a count of 1, as
            /// get_random_event_R's constructor does.
            /// </summary>
            public excavation_random_event_quest_R()
                : base(GAMECONNECT_CMDID.GAMECONNECT_EXCAVATION_RANDOM_EVENT_QUEST_RESPONSE)
            {
	        make_random_event_quest(1);
            }
        };
    };
}
