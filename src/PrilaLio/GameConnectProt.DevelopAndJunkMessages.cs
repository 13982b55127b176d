/*
 * Declares request (_Q) and response (_R) message classes nested in GameConnectProt, plus a size
 * enum and array helpers added to two partial classes. Each request class passes its command id to
 * the GssProtocolBase constructor, names its endpoint through connect_getURL, and hands encoding
 * and decoding to the matching gameConnect_*_Request and _Response functions. Response classes
 * only pass their command id and hold public fields. Their make_* helpers allocate arrays of a
 * given length, and object arrays are filled with fresh instances instead of nulls.
 */
using UnityEngine;
using PrilaLio.GameConnect;

namespace PrilaLio
{
	// 通信プロトコル: the request and response classes that the callers name and the other parts
	// of GameConnectProt lack (their gameConnect_*_Request/_Response functions are in
	// GameConnectProt.DevelopAndStrengthenCodecs.cs, .GMissionCodecs.cs, .V3ArouseAndJunkCodecs.cs
	// and .MasterPresentAndEventCodecs.cs).
	public partial class GameConnectProt : MonoBehaviour
	{
		//=============================
		// CampData
		//=============================
		public class CampData
		{
			/// <summary>
			/// 機体サイズ (UnitObject.getSize)
			/// </summary>
			public enum SIZE
			{
				/// <summary>
				/// Members count up from 0, so SIZE_M is 1, SIZE_L is 2 and SIZE_XL is 3; casting
				/// an int outside 0 to 3 gives an unnamed value rather than an error, so a switch
				/// over SIZE reaches its default case for such input.
				/// </summary>
				SIZE_S = 0,
				SIZE_M,
				SIZE_L,
				SIZE_XL,
			}
		}
		public partial class get_g_alert_Q
		{
			public int user_id;
		}
		public partial class v3_user_data_R
		{
			/// <summary>
			/// Discards whatever bp_data held and builds an array of count new v3_bp_data objects,
			/// so no element is null; count 0 gives an empty array, and a negative count throws
			/// OverflowException when the array is created.
			/// </summary>
			public void make_bp_data(int count) {
				bp_data = new v3_bp_data[count];
				for(int i = 0; i < count; i ++) {
					bp_data[i] = new v3_bp_data();
				}
			}
		}
		public partial class excavation_random_event_quest_R
		{
			/// <summary>
			/// Same replace-and-fill pattern for random_event_quest: for count 3, three separate
			/// random_event_quest_data objects are created, so writing into one element never
			/// affects another.
			/// </summary>
			public void make_random_event_quest(int count) {
				random_event_quest = new random_event_quest_data[count];
				for(int i = 0; i < count; i ++) {
					random_event_quest[i] = new random_event_quest_data();
				}
			}
		}
		//=============================
		// design_unit
		//=============================
		public class design_unit_Q : GssProtocolBase {
			/// <summary>
			/// The command id given to the base constructor is what identifies this message; each
			/// request and response class passes its own REQUEST or RESPONSE id.
			/// </summary>
			public design_unit_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_DESIGN_UNIT_REQUEST) {}
			public int user_id;
			public string ticket_id;
			public int design_num;
			/// <summary>
			/// material_list has no make helper and is not set by the constructor, so it stays null
			/// until the caller assigns a string array.
			/// </summary>
			public string[] material_list;
			public int completion_id;
			public int design_id;
			/// <summary>
			/// Returns the fixed name design_unit; every request class here that overrides
			/// connect_getURL returns its own class name without the _Q suffix.
			/// </summary>
			protected override string connect_getURL() { return "design_unit"; }
			/// <summary>
			/// Passes the byte buffer, start offset and size together with this object to
			/// gameConnect_design_unit_Request, and returns that function's int unchanged; each
			/// request class below repeats this one-line delegation with its own function name.
			/// </summary>
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_design_unit_Request(pDat, off, size, this);
			}
			/// <summary>
			/// Decoding is delegated the same way: the bytes at off with length size go to
			/// gameConnect_design_unit_Response, and whatever object it returns becomes the result,
			/// with no check or cast here.
			/// </summary>
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_design_unit_Response(pDat, off, size);
			}
		}
		public class design_unit_R : GssProtocolBase {
			public design_unit_R() : base(GAMECONNECT_CMDID.GAMECONNECT_DESIGN_UNIT_RESPONSE) {
				// One unit_save_data is created up front, so unit_data has length 1 and a non-null
				// first element straight after construction.
				make_unit_data(1);
			}
			public byte success;
			public unit_save_data[] unit_data;
			/// <summary>
			/// Each call builds new objects, so make_unit_data(0) leaves an empty array and drops
			/// the default element, and references to old elements no longer point into unit_data.
			/// </summary>
			public void make_unit_data(int count) {
				unit_data = new unit_save_data[count];
				for(int i = 0; i < count; i ++) {
					unit_data[i] = new unit_save_data();
				}
			}
		}
		//=============================
		// design_ship
		//=============================
		public class design_ship_Q : GssProtocolBase {
			/// <summary>
			/// Same layout as design_unit_Q, differing only in its command ids, endpoint name and
			/// the encoder and decoder it calls; material_list again starts null.
			/// </summary>
			public design_ship_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_DESIGN_SHIP_REQUEST) {}
			public int user_id;
			public string ticket_id;
			public int design_num;
			public string[] material_list;
			public int completion_id;
			public int design_id;
			protected override string connect_getURL() { return "design_ship"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_design_ship_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_design_ship_Response(pDat, off, size);
			}
		}
		public class design_ship_R : GssProtocolBase {
			public design_ship_R() : base(GAMECONNECT_CMDID.GAMECONNECT_DESIGN_SHIP_RESPONSE) {
				// Like design_unit_R, one battle_ship_save_data is preallocated so ship_data[0]
				// exists before anything fills it.
				make_ship_data(1);
			}
			public byte success;
			public battle_ship_save_data[] ship_data;
			/// <summary>
			/// For count 2, two separate battle_ship_save_data objects are made, and the one from
			/// the constructor is discarded.
			/// </summary>
			public void make_ship_data(int count) {
				ship_data = new battle_ship_save_data[count];
				for(int i = 0; i < count; i ++) {
					ship_data[i] = new battle_ship_save_data();
				}
			}
		}
		//=============================
		// develop_unit
		//=============================
		public class develop_unit_Q : GssProtocolBase {
			public develop_unit_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_DEVELOP_UNIT_REQUEST) {}
			public int user_id;
			public string ticket_id;
			/// <summary>
			/// The unit before the change is named by a string id and the one after by an int id,
			/// so the two fields are not interchangeable.
			/// </summary>
			public string develop_before_unit_id;
			public int develop_after_unit_id;
			public int capital;
			public short num;
			public force_save_data[] force;
			/// <summary>
			/// The constructor does not call make_force, so force is null until this helper runs or
			/// the caller assigns it; make_force(2) gives two new force_save_data objects.
			/// </summary>
			public void make_force(int count) {
				force = new force_save_data[count];
				for(int i = 0; i < count; i ++) {
					force[i] = new force_save_data();
				}
			}
			protected override string connect_getURL() { return "develop_unit"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_develop_unit_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_develop_unit_Response(pDat, off, size);
			}
		}
		public class develop_unit_R : GssProtocolBase {
			/// <summary>
			/// Preallocates one unit_data entry, exactly as design_unit_R does.
			/// </summary>
			public develop_unit_R() : base(GAMECONNECT_CMDID.GAMECONNECT_DEVELOP_UNIT_RESPONSE) {
				make_unit_data(1);
			}
			public byte success;
			public unit_save_data[] unit_data;
			public void make_unit_data(int count) {
				unit_data = new unit_save_data[count];
				for(int i = 0; i < count; i ++) {
					unit_data[i] = new unit_save_data();
				}
			}
		}
		//=============================
		// develop_ship
		//=============================
		public class develop_ship_Q : GssProtocolBase {
			public develop_ship_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_DEVELOP_SHIP_REQUEST) {}
			public int user_id;
			public string ticket_id;
			/// <summary>
			/// Ship counterpart of develop_unit_Q: string id before, int id after, plus capital,
			/// num and force with the same make_force helper.
			/// </summary>
			public string develop_before_ship_id;
			public int develop_after_ship_id;
			public int capital;
			public short num;
			public force_save_data[] force;
			public void make_force(int count) {
				force = new force_save_data[count];
				for(int i = 0; i < count; i ++) {
					force[i] = new force_save_data();
				}
			}
			protected override string connect_getURL() { return "develop_ship"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_develop_ship_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_develop_ship_Response(pDat, off, size);
			}
		}
		public class develop_ship_R : GssProtocolBase {
			public develop_ship_R() : base(GAMECONNECT_CMDID.GAMECONNECT_DEVELOP_SHIP_RESPONSE) {
				// One battle_ship_save_data is ready after construction, matching design_ship_R.
				make_ship_data(1);
			}
			public byte success;
			public battle_ship_save_data[] ship_data;
			public void make_ship_data(int count) {
				ship_data = new battle_ship_save_data[count];
				for(int i = 0; i < count; i ++) {
					ship_data[i] = new battle_ship_save_data();
				}
			}
		}
		//=============================
		// develop_character
		//=============================
		public class develop_character_Q : GssProtocolBase {
			public develop_character_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_DEVELOP_CHARACTER_REQUEST) {}
			public int user_id;
			public string ticket_id;
			public string develop_before_character_id;
			public int develop_after_character_id;
			public int capital;
			public short num;
			/// <summary>
			/// This class has no make_force, unlike the unit and ship develop requests, so force
			/// can only be filled by assigning an array directly.
			/// </summary>
			public force_save_data[] force;
			protected override string connect_getURL() { return "develop_character"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_develop_character_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_develop_character_Response(pDat, off, size);
			}
		}
		public class develop_character_R : GssProtocolBase {
			public develop_character_R() : base(GAMECONNECT_CMDID.GAMECONNECT_DEVELOP_CHARACTER_RESPONSE) {
				// Starts with one empty character_save_data, the same one-element default used by
				// the unit and ship develop responses.
				make_character_data(1);
			}
			public byte success;
			public character_save_data[] character_data;
			/// <summary>
			/// Replacing the array is the only way to change its length, and any later call drops
			/// the character_data[0] made by the constructor.
			/// </summary>
			public void make_character_data(int count) {
				character_data = new character_save_data[count];
				for(int i = 0; i < count; i ++) {
					character_data[i] = new character_save_data();
				}
			}
		}
		//=============================
		// strengthening_unit
		//=============================
		public class strengthening_unit_Q : GssProtocolBase {
			public strengthening_unit_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_STRENGTHENING_UNIT_REQUEST) {}
			public int user_id;
			public string ticket_id;
			public short num;
			/// <summary>
			/// material_list and unit_data both start null: the class has neither a constructor
			/// body nor make helpers, so the caller assigns every array.
			/// </summary>
			public string[] material_list;
			public int capital;
			/// <summary>
			/// break_num is a byte, so only 0 to 255 fit; casting a larger int in an unchecked
			/// context wraps, for example 256 becomes 0.
			/// </summary>
			public byte break_num;
			public unit_save_data[] unit_data;
			protected override string connect_getURL() { return "strengthening_unit"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_strengthening_unit_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_strengthening_unit_Response(pDat, off, size);
			}
		}
		public class strengthening_unit_R : GssProtocolBase {
			/// <summary>
			/// The response holds only a success byte, and the constructor does nothing beyond
			/// passing the command id.
			/// </summary>
			public strengthening_unit_R() : base(GAMECONNECT_CMDID.GAMECONNECT_STRENGTHENING_UNIT_RESPONSE) {}
			public byte success;
		}
		//=============================
		// strengthening_ship
		//=============================
		public class strengthening_ship_Q : GssProtocolBase {
			/// <summary>
			/// Same shape as strengthening_unit_Q, with ship_data of battle_ship_save_data in place
			/// of unit_data; its arrays also start null.
			/// </summary>
			public strengthening_ship_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_STRENGTHENING_SHIP_REQUEST) {}
			public int user_id;
			public string ticket_id;
			public short num;
			public string[] material_list;
			public int capital;
			public byte break_num;
			public battle_ship_save_data[] ship_data;
			protected override string connect_getURL() { return "strengthening_ship"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_strengthening_ship_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_strengthening_ship_Response(pDat, off, size);
			}
		}
		public class strengthening_ship_R : GssProtocolBase {
			public strengthening_ship_R() : base(GAMECONNECT_CMDID.GAMECONNECT_STRENGTHENING_SHIP_RESPONSE) {}
			public byte success;
		}
		//=============================
		// strengthening_character
		//=============================
		public class strengthening_character_Q : GssProtocolBase {
			/// <summary>
			/// Character version of the strengthening request; character_data, like material_list,
			/// is null until assigned.
			/// </summary>
			public strengthening_character_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_STRENGTHENING_CHARACTER_REQUEST) {}
			public int user_id;
			public string ticket_id;
			public short num;
			public string[] material_list;
			public int capital;
			public byte break_num;
			public character_save_data[] character_data;
			protected override string connect_getURL() { return "strengthening_character"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_strengthening_character_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_strengthening_character_Response(pDat, off, size);
			}
		}
		public class strengthening_character_R : GssProtocolBase {
			public strengthening_character_R() : base(GAMECONNECT_CMDID.GAMECONNECT_STRENGTHENING_CHARACTER_RESPONSE) {}
			public byte success;
		}
		//=============================
		// super_limit_break
		//=============================
		public class super_limit_break_Q : GssProtocolBase {
			/// <summary>
			/// Unlike design_unit_Q or the strengthening requests, this carries no ticket_id; it
			/// names the target by the string target_item_id and takes two separate lists, string
			/// user item ids and int item ids, next to the short fields num and item_num.
			/// </summary>
			public super_limit_break_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_SUPER_LIMIT_BREAK_REQUEST) {}
			public int user_id;
			public string target_item_id;
			public short num;
			public string[] use_user_item_id;
			public short item_num;
			public int[] use_item_id;
			public int use_capital;
			public int id;
			protected override string connect_getURL() { return "super_limit_break"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_super_limit_break_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_super_limit_break_Response(pDat, off, size);
			}
		}
		public class super_limit_break_R : GssProtocolBase {
			public super_limit_break_R() : base(GAMECONNECT_CMDID.GAMECONNECT_SUPER_LIMIT_BREAK_RESPONSE) {}
			public byte success;
			/// <summary>
			/// Returns up_level as a byte beside success, and the constructor allocates nothing.
			/// </summary>
			public byte up_level;
		}
		//=============================
		// use_item_one
		//=============================
		public class use_item_one_Q : GssProtocolBase {
			public use_item_one_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_USE_ITEM_ONE_REQUEST) {}
			public int user_id;
			public string ticket_id;
			public int item_id;
			/// <summary>
			/// now_en is sent as a short alongside a single int item_id, so one call covers one
			/// item id.
			/// </summary>
			public short now_en;
			protected override string connect_getURL() { return "use_item_one"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_use_item_one_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_use_item_one_Response(pDat, off, size);
			}
		}
		public class use_item_one_R : GssProtocolBase {
			/// <summary>
			/// Only success comes back, and the constructor allocates nothing.
			/// </summary>
			public use_item_one_R() : base(GAMECONNECT_CMDID.GAMECONNECT_USE_ITEM_ONE_RESPONSE) {}
			public byte success;
		}
		//=============================
		// is_accounting
		//=============================
		public class is_accounting_Q : GssProtocolBase {
			public is_accounting_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_IS_ACCOUNTING_REQUEST) {}
			public int user_id;
			/// <summary>
			/// os_type is a byte and payment_item_id a short, and no ticket_id is sent.
			/// </summary>
			public byte os_type;
			public short payment_item_id;
			protected override string connect_getURL() { return "is_accounting"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_is_accounting_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_is_accounting_Response(pDat, off, size);
			}
		}
		public class is_accounting_R : GssProtocolBase {
			public is_accounting_R() : base(GAMECONNECT_CMDID.GAMECONNECT_IS_ACCOUNTING_RESPONSE) {}
			/// <summary>
			/// The answer is two byte fields, flag and age_billing_limit_flag, with no success
			/// field.
			/// </summary>
			public byte flag;
			public byte age_billing_limit_flag;
		}
		//=============================
		// set_background_id
		//=============================
		public class set_background_id_Q : GssProtocolBase {
			public set_background_id_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_SET_BACKGROUND_ID_REQUEST) {}
			public int user_id;
			public string ticket_id;
			/// <summary>
			/// background_id is a short here and in get_player_information_R, so values above 32767
			/// cannot be carried in this field.
			/// </summary>
			public short background_id;
			protected override string connect_getURL() { return "set_background_id"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_set_background_id_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_set_background_id_Response(pDat, off, size);
			}
		}
		public class set_background_id_R : GssProtocolBase {
			public set_background_id_R() : base(GAMECONNECT_CMDID.GAMECONNECT_SET_BACKGROUND_ID_RESPONSE) {}
			/// <summary>
			/// The only field is a byte named dummy; this response has no success byte.
			/// </summary>
			public byte dummy;
		}
		//=============================
		// set_operator_id
		//=============================
		public class set_operator_id_Q : GssProtocolBase {
			public set_operator_id_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_SET_OPERATOR_ID_REQUEST) {}
			public int user_id;
			public string ticket_id;
			/// <summary>
			/// operator_id is an int, the same type as get_player_information_R.operator_id, and is
			/// sent together with the string operator_item_id.
			/// </summary>
			public int operator_id;
			public string operator_item_id;
			protected override string connect_getURL() { return "set_operator_id"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_set_operator_id_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_set_operator_id_Response(pDat, off, size);
			}
		}
		public class set_operator_id_R : GssProtocolBase {
			public set_operator_id_R() : base(GAMECONNECT_CMDID.GAMECONNECT_SET_OPERATOR_ID_RESPONSE) {}
			public byte dummy;
		}
		//=============================
		// get_quest_player_num
		//=============================
		public class get_quest_player_num_Q : GssProtocolBase {
			public get_quest_player_num_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_QUEST_PLAYER_NUM_REQUEST) {}
			public int user_id;
			protected override string connect_getURL() { return "get_quest_player_num"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_get_quest_player_num_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_get_quest_player_num_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// quest and player_num are allocated by separate helpers, and nothing here ties their
		/// lengths to num or to each other; after make_quest(3) the strings are null, and after
		/// make_player_num(3) the ints are 0.
		/// </summary>
		public class get_quest_player_num_R : GssProtocolBase {
			public get_quest_player_num_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_QUEST_PLAYER_NUM_RESPONSE) {}
			public int num;
			public string[] quest;
			public int[] player_num;
			public void make_quest(int count) {
				quest = new string[count];
			}
			public void make_player_num(int count) {
				player_num = new int[count];
			}
		}
		//=============================
		// get_player_information
		//=============================
		public class get_player_information_Q : GssProtocolBase {
			public get_player_information_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_PLAYER_INFORMATION_REQUEST) {}
			public int user_id;
			/// <summary>
			/// Two user ids are sent, the sender's user_id and target_user_id; the response also
			/// has its own target_user_id field.
			/// </summary>
			public int target_user_id;
			protected override string connect_getURL() { return "get_player_information"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_get_player_information_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_get_player_information_Response(pDat, off, size);
			}
		}
		public class get_player_information_R : GssProtocolBase {
			public get_player_information_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_PLAYER_INFORMATION_RESPONSE) {
				// The constructor sizes five arrays up front: 6 unit item ids and 6 unit levels,
				// 15 character item ids and 15 character levels, and 6 option part item ids; any
				// later make helper call replaces that array with a new zeroed one of the given
				// length.
				make_unit_appli_item_ids(6);
				make_character_appli_item_ids(15);
				make_option_part_appli_item_ids(6);
				make_unit_levels(6);
				make_character_levels(15);
			}
			public int target_user_id;
			public short bases_level;
			public int colosseum_level;
			public short ms_num;
			public short ws_num;
			public short character_num;
			public byte friend_num;
			public byte friend_max;
			public int colosseum_win;
			public short background_id;
			public int operator_id;
			/// <summary>
			/// Item ids for units and characters are long, while option parts and the three ship
			/// item id fields are int.
			/// </summary>
			public long[] unit_appli_item_ids;
			public long[] character_appli_item_ids;
			public int[] option_part_appli_item_ids;
			/// <summary>
			/// Levels are bytes, so each entry holds 0 to 255, and the ship levels are single bytes
			/// rather than arrays.
			/// </summary>
			public byte[] unit_levels;
			public byte[] character_levels;
			public int ship_appli_item_id;
			public int ship_character_appli_item_id;
			public int ship_option_part_appli_item_id;
			public byte ship_level;
			public byte ship_character_level;
			public byte gj_info;
			public string nick_name;
			public byte wakaba_mark;
			/// <summary>
			/// These helpers build arrays of value types, so elements start at 0 and need no
			/// per-element construction, unlike the object-array helpers such as make_unit_data.
			/// </summary>
			public void make_unit_appli_item_ids(int count) {
				unit_appli_item_ids = new long[count];
			}
			public void make_character_appli_item_ids(int count) {
				character_appli_item_ids = new long[count];
			}
			public void make_option_part_appli_item_ids(int count) {
				option_part_appli_item_ids = new int[count];
			}
			public void make_unit_levels(int count) {
				unit_levels = new byte[count];
			}
			public void make_character_levels(int count) {
				character_levels = new byte[count];
			}
		}
		//=============================
		// get_bulletin
		//=============================
		public class get_bulletin_Q : GssProtocolBase {
			public get_bulletin_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_BULLETIN_REQUEST) {}
			public int user_id;
			protected override string connect_getURL() { return "get_bulletin"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_get_bulletin_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_get_bulletin_Response(pDat, off, size);
			}
		}
		public class get_bulletin_R : GssProtocolBase {
			public get_bulletin_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_BULLETIN_RESPONSE) {}
			/// <summary>
			/// num is a byte, so it can express at most 255; bulletin_array is null until
			/// make_bulletin_array runs, and its strings start null.
			/// </summary>
			public byte num;
			public string[] bulletin_array;
			public int time;
			public void make_bulletin_array(int count) {
				bulletin_array = new string[count];
			}
		}
		//=============================
		// login_bonus
		//=============================
		public class login_bonus_Q : GssProtocolBase {
			public login_bonus_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_LOGIN_BONUS_REQUEST) {}
			public int user_id;
			public string ticket_id;
			protected override string connect_getURL() { return "login_bonus"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_login_bonus_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_login_bonus_Response(pDat, off, size);
			}
		}
		public class login_bonus_R : GssProtocolBase {
			/// <summary>
			/// All six int arrays start null after construction; each has its own make helper, and
			/// a helper allocates only its own array, so make_c_app_id_array(4) leaves
			/// c_app_num_array untouched.
			/// </summary>
			public login_bonus_R() : base(GAMECONNECT_CMDID.GAMECONNECT_LOGIN_BONUS_RESPONSE) {}
			public byte flag;
			public short continuation_num;
			public int total_num;
			public int c_num;
			public int[] c_app_id_array;
			public int[] c_app_num_array;
			public int next_t_num;
			public int[] next_t_appid_array;
			public int[] next_t_num_array;
			public int next_t_login_num;
			public int get_t_num;
			public int[] get_t_appid_aray;
			public int[] get_t_num_array;
			public void make_c_app_id_array(int count) {
				c_app_id_array = new int[count];
			}
			public void make_c_app_num_array(int count) {
				c_app_num_array = new int[count];
			}
			public void make_next_t_appid_array(int count) {
				next_t_appid_array = new int[count];
			}
			public void make_next_t_num_array(int count) {
				next_t_num_array = new int[count];
			}
			public void make_get_t_appid_aray(int count) {
				get_t_appid_aray = new int[count];
			}
			public void make_get_t_num_array(int count) {
				get_t_num_array = new int[count];
			}
		}
		//=============================
		// ticket
		//=============================
		public class ticket_Q : GssProtocolBase {
			public ticket_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_TICKET_REQUEST) {}
			public int user_id;
			/// <summary>
			/// The ticket request sends user_id and term_id but, unlike the requests that carry a
			/// ticket, has no ticket_id field of its own.
			/// </summary>
			public string term_id;
			protected override string connect_getURL() { return "ticket"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_ticket_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_ticket_Response(pDat, off, size);
			}
		}
		public class ticket_R : GssProtocolBase {
			public ticket_R() : base(GAMECONNECT_CMDID.GAMECONNECT_TICKET_RESPONSE) {}
			/// <summary>
			/// ticket_id comes back as a string, the same type carried by the ticket_id fields of
			/// the other requests.
			/// </summary>
			public string ticket_id;
		}
		//=============================
		// money
		//=============================
		public class money_Q : GssProtocolBase {
			public money_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_MONEY_REQUEST) {}
			public int user_id;
			public string ticket_id;
			/// <summary>
			/// Sends device as a byte, os_version, transaction_id, receipt and key as strings, and
			/// money as an int; the response is only a success byte.
			/// </summary>
			public byte device;
			public string os_version;
			public string transaction_id;
			public string receipt;
			public string key;
			public int money;
			protected override string connect_getURL() { return "money"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_money_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_money_Response(pDat, off, size);
			}
		}
		public class money_R : GssProtocolBase {
			public money_R() : base(GAMECONNECT_CMDID.GAMECONNECT_MONEY_RESPONSE) {}
			public byte success;
		}
		//=============================
		// get_exploit_event
		//=============================
		public class get_exploit_event_Q : GssProtocolBase {
			public get_exploit_event_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_EXPLOIT_EVENT_REQUEST) {}
			public int user_id;
			/// <summary>
			/// event_id is a short here, as in the build event and friend random event requests.
			/// </summary>
			public short event_id;
			protected override string connect_getURL() { return "get_exploit_event"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_get_exploit_event_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_get_exploit_event_Response(pDat, off, size);
			}
		}
		public class get_exploit_event_R : GssProtocolBase {
			public get_exploit_event_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_EXPLOIT_EVENT_RESPONSE) {}
			public byte success;
			public string stage_id;
			public int play_num;
			/// <summary>
			/// accum_point and point arrive as strings, not numbers, so any arithmetic on them
			/// needs a parse first; stage_id is also a string.
			/// </summary>
			public string accum_point;
			public string point;
			public byte last_unit_flag;
			public short num;
			public unit_base_param[] unit_master;
			/// <summary>
			/// unit_master is null until this runs; make_unit_master(n) gives n distinct
			/// unit_base_param objects, and no length check against num is made here.
			/// </summary>
			public void make_unit_master(int count) {
				unit_master = new unit_base_param[count];
				for(int i = 0; i < count; i ++) {
					unit_master[i] = new unit_base_param();
				}
			}
		}
		//=============================
		// get_build_event_detail
		//=============================
		public class get_build_event_detail_Q : GssProtocolBase {
			public get_build_event_detail_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_BUILD_EVENT_DETAIL_REQUEST) {}
			public int user_id;
			public short event_id;
			protected override string connect_getURL() { return "get_build_event_detail"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_get_build_event_detail_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_get_build_event_detail_Response(pDat, off, size);
			}
		}
		public class get_build_event_detail_R : GssProtocolBase {
			public get_build_event_detail_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_BUILD_EVENT_DETAIL_RESPONSE) {}
			/// <summary>
			/// Holds two object lists with separate make helpers; the constructor allocates
			/// neither, and their lengths are not tied to stage_num or point_slayer_num in this
			/// class.
			/// </summary>
			public byte success;
			public short stage_num;
			public build_event_stage_data[] build_event_stage_data_list;
			public short point_slayer_num;
			public build_event_point_slayer_data[] build_event_point_slayer_data_list;
			/// <summary>
			/// make_build_event_stage_data_list(n) creates n new build_event_stage_data, and
			/// calling it again discards the earlier elements.
			/// </summary>
			public void make_build_event_stage_data_list(int count) {
				build_event_stage_data_list = new build_event_stage_data[count];
				for(int i = 0; i < count; i ++) {
					build_event_stage_data_list[i] = new build_event_stage_data();
				}
			}
			/// <summary>
			/// Each call builds a fresh list of count new build_event_point_slayer_data objects,
			/// independent of the stage list helper above.
			/// </summary>
			public void make_build_event_point_slayer_data_list(int count) {
				build_event_point_slayer_data_list = new build_event_point_slayer_data[count];
				for(int i = 0; i < count; i ++) {
					build_event_point_slayer_data_list[i] = new build_event_point_slayer_data();
				}
			}
		}
		//=============================
		// get_build_event
		//=============================
		public class get_build_event_Q : GssProtocolBase {
			public get_build_event_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_BUILD_EVENT_REQUEST) {}
			public int user_id;
			public short event_id;
			protected override string connect_getURL() { return "get_build_event"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_get_build_event_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_get_build_event_Response(pDat, off, size);
			}
		}
		public class get_build_event_R : GssProtocolBase {
			public get_build_event_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_BUILD_EVENT_RESPONSE) {}
			public byte success;
			public short num;
			public string[] accum_point_list;
			/// <summary>
			/// Creates count null strings; make_accum_point_list(0) gives an empty but non-null
			/// array.
			/// </summary>
			public void make_accum_point_list(int count) {
				accum_point_list = new string[count];
			}
		}
		//=============================
		// get_friend_random_event_quest
		//=============================
		public class get_friend_random_event_quest_Q : GssProtocolBase {
			public get_friend_random_event_quest_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_FRIEND_RANDOM_EVENT_QUEST_REQUEST) {}
			public int user_id;
			public short event_id;
			protected override string connect_getURL() { return "get_friend_random_event_quest"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_get_friend_random_event_quest_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_get_friend_random_event_quest_Response(pDat, off, size);
			}
		}
		public class get_friend_random_event_quest_R : GssProtocolBase {
			public get_friend_random_event_quest_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_FRIEND_RANDOM_EVENT_QUEST_RESPONSE) {}
			public byte success;
			public short num;
			public random_event_quest_data[] random_event_quest;
			/// <summary>
			/// Same helper as the one added to excavation_random_event_quest_R, but this
			/// constructor does not call it, so random_event_quest starts null.
			/// </summary>
			public void make_random_event_quest(int count) {
				random_event_quest = new random_event_quest_data[count];
				for(int i = 0; i < count; i ++) {
					random_event_quest[i] = new random_event_quest_data();
				}
			}
		}
		//=============================
		// v3_junk
		//=============================
		public class v3_junk_Q : GssProtocolBase {
			public v3_junk_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_JUNK_REQUEST) {}
			public int user_id;
			public string ticket_id;
			/// <summary>
			/// A single user_item_id string is sent, and the reply carries success and a task_id
			/// string.
			/// </summary>
			public string user_item_id;
			protected override string connect_getURL() { return "v3_junk"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_v3_junk_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_v3_junk_Response(pDat, off, size);
			}
		}
		public class v3_junk_R : GssProtocolBase {
			public v3_junk_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_JUNK_RESPONSE) {}
			public byte success;
			public string task_id;
		}
		//=============================
		// v3_ace_junk
		//=============================
		public class v3_ace_junk_Q : GssProtocolBase {
			public v3_ace_junk_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_ACE_JUNK_REQUEST) {}
			public int user_id;
			public string ticket_id;
			public string user_item_id;
			/// <summary>
			/// Identical to v3_junk_Q apart from the extra short item_type and its own command ids
			/// and endpoint.
			/// </summary>
			public short item_type;
			protected override string connect_getURL() { return "v3_ace_junk"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_v3_ace_junk_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_v3_ace_junk_Response(pDat, off, size);
			}
		}
		public class v3_ace_junk_R : GssProtocolBase {
			public v3_ace_junk_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_ACE_JUNK_RESPONSE) {}
			/// <summary>
			/// Like v3_junk_R, the reply pairs success with a task_id string.
			/// </summary>
			public byte success;
			public string task_id;
		}
		//=============================
		// v3_time_shortcut
		//=============================
		public class v3_time_shortcut_Q : GssProtocolBase {
			public v3_time_shortcut_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_TIME_SHORTCUT_REQUEST) {}
			public int user_id;
			public string ticket_id;
			public string task_id;
			public string item_id;
			/// <summary>
			/// required_time is a string, as in v3_restrengthen_character_ace_Q, and task_id and
			/// item_id are strings too.
			/// </summary>
			public string required_time;
			protected override string connect_getURL() { return "v3_time_shortcut"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_v3_time_shortcut_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_v3_time_shortcut_Response(pDat, off, size);
			}
		}
		public class v3_time_shortcut_R : GssProtocolBase {
			public v3_time_shortcut_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_TIME_SHORTCUT_RESPONSE) {}
			/// <summary>
			/// The response is only a success byte.
			/// </summary>
			public byte success;
		}
		//=============================
		// v3_use_bp_recovery_item
		//=============================
		public class v3_use_bp_recovery_item_Q : GssProtocolBase {
			public v3_use_bp_recovery_item_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_USE_BP_RECOVERY_ITEM_REQUEST) {}
			public int user_id;
			public string ticket_id;
			/// <summary>
			/// The item is named by a string item_id, unlike use_item_one_Q, whose item_id is an
			/// int.
			/// </summary>
			public string item_id;
			protected override string connect_getURL() { return "v3_use_bp_recovery_item"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_v3_use_bp_recovery_item_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_v3_use_bp_recovery_item_Response(pDat, off, size);
			}
		}
		public class v3_use_bp_recovery_item_R : GssProtocolBase {
			public v3_use_bp_recovery_item_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_USE_BP_RECOVERY_ITEM_RESPONSE) {
				// One v3_bp_data is ready after construction; this helper matches the one added to
				// v3_user_data_R.
				make_bp_data(1);
			}
			public byte success;
			public v3_bp_data[] bp_data;
			public void make_bp_data(int count) {
				bp_data = new v3_bp_data[count];
				for(int i = 0; i < count; i ++) {
					bp_data[i] = new v3_bp_data();
				}
			}
		}
		//=============================
		// v3_extend_user_ace_create_num
		//=============================
		public class v3_extend_user_ace_create_num_Q : GssProtocolBase {
			public v3_extend_user_ace_create_num_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_EXTEND_USER_ACE_CREATE_NUM_REQUEST) {}
			public int user_id;
			public string ticket_id;
			protected override string connect_getURL() { return "v3_extend_user_ace_create_num"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_v3_extend_user_ace_create_num_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_v3_extend_user_ace_create_num_Response(pDat, off, size);
			}
		}
		public class v3_extend_user_ace_create_num_R : GssProtocolBase {
			public v3_extend_user_ace_create_num_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_EXTEND_USER_ACE_CREATE_NUM_RESPONSE) {}
			public byte success;
			/// <summary>
			/// Returns money as an int and ace_create_num as a short next to success.
			/// </summary>
			public int money;
			public short ace_create_num;
		}
		//=============================
		// v3_extend_user_junk_num
		//=============================
		public class v3_extend_user_junk_num_Q : GssProtocolBase {
			public v3_extend_user_junk_num_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_EXTEND_USER_JUNK_NUM_REQUEST) {}
			public int user_id;
			public string ticket_id;
			protected override string connect_getURL() { return "v3_extend_user_junk_num"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_v3_extend_user_junk_num_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_v3_extend_user_junk_num_Response(pDat, off, size);
			}
		}
		public class v3_extend_user_junk_num_R : GssProtocolBase {
			public v3_extend_user_junk_num_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_EXTEND_USER_JUNK_NUM_RESPONSE) {}
			public byte success;
			/// <summary>
			/// Same shape as v3_extend_user_ace_create_num_R, with junk_num in place of
			/// ace_create_num.
			/// </summary>
			public int money;
			public short junk_num;
		}
		//=============================
		// v3_change_weapon_unit_ace
		//=============================
		public class v3_change_weapon_unit_ace_Q : GssProtocolBase {
			public v3_change_weapon_unit_ace_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_CHANGE_WEAPON_UNIT_ACE_REQUEST) {
				// Apart from the two restrengthen ace requests, this is the only request
				// constructor here that preallocates data: one v3_unit_save_data_ace, so
				// unit_data[0] can be filled without a make call.
				make_unit_data(1);
			}
			public int user_id;
			public string ticket_id;
			public v3_unit_save_data_ace[] unit_data;
			/// <summary>
			/// make_unit_data(n) replaces the constructor's single element with n new
			/// v3_unit_save_data_ace objects.
			/// </summary>
			public void make_unit_data(int count) {
				unit_data = new v3_unit_save_data_ace[count];
				for(int i = 0; i < count; i ++) {
					unit_data[i] = new v3_unit_save_data_ace();
				}
			}
			protected override string connect_getURL() { return "v3_change_weapon_unit_ace"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_v3_change_weapon_unit_ace_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_v3_change_weapon_unit_ace_Response(pDat, off, size);
			}
		}
		public class v3_change_weapon_unit_ace_R : GssProtocolBase {
			public v3_change_weapon_unit_ace_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_CHANGE_WEAPON_UNIT_ACE_RESPONSE) {}
			public byte success;
		}
		//=============================
		// v3_restrengthen_unit_ace
		//=============================
		public class v3_restrengthen_unit_ace_Q : GssProtocolBase {
			public v3_restrengthen_unit_ace_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_RESTRENGTHEN_UNIT_ACE_REQUEST) {
				// Same one-element unit_data preallocation as v3_change_weapon_unit_ace_Q; the two
				// ace ids are strings and capital is an int.
				make_unit_data(1);
			}
			public int user_id;
			public string ticket_id;
			public string restrengthen_ace_user_item_id;
			public string material_ace_user_item_id;
			public v3_unit_save_data_ace[] unit_data;
			public int capital;
			public void make_unit_data(int count) {
				unit_data = new v3_unit_save_data_ace[count];
				for(int i = 0; i < count; i ++) {
					unit_data[i] = new v3_unit_save_data_ace();
				}
			}
			protected override string connect_getURL() { return "v3_restrengthen_unit_ace"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_v3_restrengthen_unit_ace_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_v3_restrengthen_unit_ace_Response(pDat, off, size);
			}
		}
		public class v3_restrengthen_unit_ace_R : GssProtocolBase {
			public v3_restrengthen_unit_ace_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_RESTRENGTHEN_UNIT_ACE_RESPONSE) {}
			public byte success;
		}
		//=============================
		// v3_restrengthen_character_ace
		//=============================
		public class v3_restrengthen_character_ace_Q : GssProtocolBase {
			public v3_restrengthen_character_ace_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_RESTRENGTHEN_CHARACTER_ACE_REQUEST) {
				// Preallocates one v3_character_save_data_ace, and besides the unit version's
				// fields it sends required_time as a string.
				make_character_data(1);
			}
			public int user_id;
			public string ticket_id;
			public string restrengthen_ace_user_item_id;
			public string material_ace_user_item_id;
			public v3_character_save_data_ace[] character_data;
			public int capital;
			public string required_time;
			/// <summary>
			/// make_character_data(n) swaps in n new v3_character_save_data_ace, dropping the
			/// preallocated one.
			/// </summary>
			public void make_character_data(int count) {
				character_data = new v3_character_save_data_ace[count];
				for(int i = 0; i < count; i ++) {
					character_data[i] = new v3_character_save_data_ace();
				}
			}
			protected override string connect_getURL() { return "v3_restrengthen_character_ace"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_v3_restrengthen_character_ace_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_v3_restrengthen_character_ace_Response(pDat, off, size);
			}
		}
		public class v3_restrengthen_character_ace_R : GssProtocolBase {
			public v3_restrengthen_character_ace_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_RESTRENGTHEN_CHARACTER_ACE_RESPONSE) {}
			public byte success;
		}
		//=============================
		// v3_task_shortcut_check
		//=============================
		public class v3_task_shortcut_check_Q : GssProtocolBase {
			public v3_task_shortcut_check_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_TASK_SHORTCUT_CHECK_REQUEST) {}
			/// <summary>
			/// Sends only user_id and task_id, with no ticket_id; the response gives hour as a
			/// short and gp as an int.
			/// </summary>
			public int user_id;
			public string task_id;
			protected override string connect_getURL() { return "v3_task_shortcut_check"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_v3_task_shortcut_check_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_v3_task_shortcut_check_Response(pDat, off, size);
			}
		}
		public class v3_task_shortcut_check_R : GssProtocolBase {
			public v3_task_shortcut_check_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_TASK_SHORTCUT_CHECK_RESPONSE) {}
			public byte success;
			public short hour;
			public int gp;
		}
		//=============================
		// v3_task_shortcut
		//=============================
		public class v3_task_shortcut_Q : GssProtocolBase {
			public v3_task_shortcut_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_TASK_SHORTCUT_REQUEST) {}
			public int user_id;
			public string ticket_id;
			public string task_id;
			/// <summary>
			/// hour is a short, the same type v3_task_shortcut_check_R returns, and the reply
			/// carries gp as an int.
			/// </summary>
			public short hour;
			protected override string connect_getURL() { return "v3_task_shortcut"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_v3_task_shortcut_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_v3_task_shortcut_Response(pDat, off, size);
			}
		}
		public class v3_task_shortcut_R : GssProtocolBase {
			public v3_task_shortcut_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_TASK_SHORTCUT_RESPONSE) {}
			public byte success;
			public int gp;
		}
	}
}
