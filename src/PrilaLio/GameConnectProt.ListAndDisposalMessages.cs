/*
 * Defines one pair of nested message classes per server call: a _Q class for the request and an _R
 * class for the response, each passing its own command id to GssProtocolBase. Each _Q class gives
 * its endpoint path segment through connect_getURL. Its connectParam_req hands the class itself,
 * with a byte buffer, an offset and a size, to a matching gameConnect_*_Request helper that writes
 * its fields. Its connectParam_res passes the incoming buffer to the matching
 * gameConnect_*_Response helper and returns whatever message that helper builds. The _R classes
 * hold only decoded fields: a success byte and, for list results, a count and an array. The make_*
 * methods size those arrays before they are filled, and nothing here ties a count field to an
 * array length.
 */
using UnityEngine;
using PrilaLio.GameConnect;

namespace PrilaLio {
	public partial class GameConnectProt : MonoBehaviour{

		public partial class load_option_part_list_Q : GssProtocolBase		{
			/// <summary>
			/// The request and response types share GssProtocolBase, so the command id passed here
			/// is what sets this message apart from load_option_part_list_R, which passes the
			/// matching response id.
			/// </summary>
			public load_option_part_list_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_OPTION_PART_LIST_REQUEST) {}
			/// <summary>
			/// Replaces any existing array with count entries that all start null, unlike the
			/// object arrays on the _R types, which are pre-filled. A count of 0 gives an empty
			/// array, and a negative count throws OverflowException.
			/// </summary>
			public void make_user_item_ids(int count) {
				user_item_ids = new string[count];
			}
			/// <summary>
			/// Returns a bare path segment with no host or slash. Every _Q class in this file
			/// returns its own segment, equal to its type name without the _Q suffix.
			/// </summary>
			protected override string connect_getURL() { return "load_option_part_list"; }
			/// <summary>
			/// Serializes this request by passing itself, the target buffer, the start offset and
			/// the available size to this endpoint's request writer, and returns that writer's int
			/// result unchanged.
			/// </summary>
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_load_option_part_list_Request(pDat, off, size, this);
			}
			/// <summary>
			/// Decoding is delegated the same way: the response reader parses pDat from off within
			/// size bytes and returns the message it builds, typed as the shared base class.
			/// </summary>
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_load_option_part_list_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// Decoded result of the option-part list call. success is a one-byte status, and num is a
		/// short, so it can hold counts only up to 32767.
		/// </summary>
		public class load_option_part_list_R : GssProtocolBase	{
			public load_option_part_list_R() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_OPTION_PART_LIST_RESPONSE) {}
			public byte success;
			public short num;
			public option_part_save_data[] option_part_array;
			/// <summary>
			/// Every slot gets a new option_part_save_data, so a reader can write fields straight
			/// into option_part_array[i] without a null check. Calling it again discards the
			/// earlier array and everything in it.
			/// </summary>
			public void make_option_part_array(int count) {
				option_part_array = new option_part_save_data[count];
				for(int i = 0; i < count; i ++) {
					option_part_array[i] = new option_part_save_data();
				}
			}
		}
		/// <summary>
		/// Asks for specific items by id. num is a separate field that nothing here derives from
		/// the array: after make_user_item_ids(3) on a fresh instance, user_item_ids.Length is 3
		/// but num is still 0 until assigned.
		/// </summary>
		public class load_item_list_Q : GssProtocolBase		{
			public load_item_list_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_ITEM_LIST_REQUEST) {}
			public int user_id;
			public short num;
			public string[] user_item_ids;
			/// <summary>
			/// Entries start null and must each be given an id string. Calling it again drops the
			/// earlier ids.
			/// </summary>
			public void make_user_item_ids(int count) {
				user_item_ids = new string[count];
			}
			protected override string connect_getURL() { return "load_item_list"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_load_item_list_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_load_item_list_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// Result of load_item_list. It uses the same item_save_data element type as
		/// load_all_item_list_R, so code that handles one array can handle the other.
		/// </summary>
		public class load_item_list_R : GssProtocolBase	{
			public load_item_list_R() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_ITEM_LIST_RESPONSE) {}
			public byte success;
			public short num;
			public item_save_data[] item_array;
			/// <summary>
			/// make_item_array(2), for example, leaves item_array.Length == 2 with both elements
			/// non-null, and does not change num.
			/// </summary>
			public void make_item_array(int count) {
				item_array = new item_save_data[count];
				for(int i = 0; i < count; i ++) {
					item_array[i] = new item_save_data();
				}
			}
		}
		/// <summary>
		/// Sends only user_id. Unlike the item and option-part list requests, it carries no count
		/// or id array.
		/// </summary>
		public class load_force_Q : GssProtocolBase		{
			public load_force_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_FORCE_REQUEST) {}
			public int user_id;
			protected override string connect_getURL() { return "load_force"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_load_force_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_load_force_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// force uses the same force_save_data element type that save_force_Q sends, so elements
		/// loaded here can be placed straight into a save request's array.
		/// </summary>
		public class load_force_R : GssProtocolBase	{
			public load_force_R() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_FORCE_RESPONSE) {}
			public byte success;
			public short num;
			public force_save_data[] force;
			/// <summary>
			/// Builds count empty force_save_data objects. make_force(2), for example, gives
			/// force[0] and force[1] as distinct non-null instances, and num keeps its old value.
			/// </summary>
			public void make_force(int count) {
				force = new force_save_data[count];
				for(int i = 0; i < count; i ++) {
					force[i] = new force_save_data();
				}
			}
		}
		/// <summary>
		/// Sends num entries of force data together with user_id and ticket_id. The paired response
		/// holds only a success byte, so the saved data is not sent back.
		/// </summary>
		public class save_force_Q : GssProtocolBase		{
			public save_force_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_SAVE_FORCE_REQUEST) {}
			public int user_id;
			public string ticket_id;
			public short num;
			public force_save_data[] force;
			/// <summary>
			/// Fills the array with fresh objects, not copies of loaded data. To resend loaded
			/// entries, either assign the loaded elements into the array or copy their fields into
			/// these new instances.
			/// </summary>
			public void make_force(int count) {
				force = new force_save_data[count];
				for(int i = 0; i < count; i ++) {
					force[i] = new force_save_data();
				}
			}
			protected override string connect_getURL() { return "save_force"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_save_force_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_save_force_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// Holds only a status byte. The other _R types that have just a success field follow the
		/// same pattern.
		/// </summary>
		public class save_force_R : GssProtocolBase	{
			public save_force_R() : base(GAMECONNECT_CMDID.GAMECONNECT_SAVE_FORCE_RESPONSE) {}
			public byte success;
		}

		/// <summary>
		/// This request and the other load_all_* requests take only user_id and no id filter,
		/// unlike load_item_list_Q, which carries an id array.
		/// </summary>
		public class load_all_unit_list_Q : GssProtocolBase		{
			public load_all_unit_list_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_ALL_UNIT_LIST_REQUEST) {}
			public int user_id;
			protected override string connect_getURL() { return "load_all_unit_list"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_load_all_unit_list_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_load_all_unit_list_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// The unit list comes back as num entries in unit_array. As elsewhere, num is a short and
		/// is set apart from the array.
		/// </summary>
		public class load_all_unit_list_R : GssProtocolBase	{
			public load_all_unit_list_R() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_ALL_UNIT_LIST_RESPONSE) {}
			public byte success;
			public short num;
			public unit_save_data[] unit_array;
			/// <summary>
			/// Each unit_save_data slot is created up front, so a reader can fill unit_array[i] in
			/// place. A count of 0 gives an empty, non-null array.
			/// </summary>
			public void make_unit_array(int count) {
				unit_array = new unit_save_data[count];
				for(int i = 0; i < count; i ++) {
					unit_array[i] = new unit_save_data();
				}
			}
		}
		/// <summary>
		/// Same shape as load_all_unit_list_Q: one user_id, with its own command id and endpoint
		/// segment.
		/// </summary>
		public class load_all_ship_list_Q : GssProtocolBase		{
			public load_all_ship_list_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_ALL_SHIP_LIST_REQUEST) {}
			public int user_id;
			protected override string connect_getURL() { return "load_all_ship_list"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_load_all_ship_list_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_load_all_ship_list_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// The ship list element type is battle_ship_save_data, not the ship_base_param used by
		/// get_master_ship_R, so the two arrays are not interchangeable.
		/// </summary>
		public class load_all_ship_list_R : GssProtocolBase	{
			public load_all_ship_list_R() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_ALL_SHIP_LIST_RESPONSE) {}
			public byte success;
			public short num;
			public battle_ship_save_data[] ship_array;
			/// <summary>
			/// Creates count fresh battle_ship_save_data instances. Calling it again replaces the
			/// array and drops any elements filled before.
			/// </summary>
			public void make_ship_array(int count) {
				ship_array = new battle_ship_save_data[count];
				for(int i = 0; i < count; i ++) {
					ship_array[i] = new battle_ship_save_data();
				}
			}
		}
		/// <summary>
		/// Another user_id-only load request, with its own command id and its own segment,
		/// load_all_character_list.
		/// </summary>
		public class load_all_character_list_Q : GssProtocolBase		{
			public load_all_character_list_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_ALL_CHARACTER_LIST_REQUEST) {}
			public int user_id;
			protected override string connect_getURL() { return "load_all_character_list"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_load_all_character_list_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_load_all_character_list_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// Holds the character list as character_save_data, which is a different element type from
		/// the character_base_param records in get_master_character_R.
		/// </summary>
		public class load_all_character_list_R : GssProtocolBase	{
			public load_all_character_list_R() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_ALL_CHARACTER_LIST_RESPONSE) {}
			public byte success;
			public short num;
			public character_save_data[] character_array;
			/// <summary>
			/// make_character_array(0) gives an empty array rather than null, so code that loops
			/// over character_array needs no null check after this call.
			/// </summary>
			public void make_character_array(int count) {
				character_array = new character_save_data[count];
				for(int i = 0; i < count; i ++) {
					character_array[i] = new character_save_data();
				}
			}
		}
		/// <summary>
		/// Loads every option part of user_id, whereas load_option_part_list_Q selects parts by the
		/// user_item_ids array it carries.
		/// </summary>
		public class load_all_option_part_list_Q : GssProtocolBase		{
			public load_all_option_part_list_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_ALL_OPTION_PART_LIST_REQUEST) {}
			public int user_id;
			protected override string connect_getURL() { return "load_all_option_part_list"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_load_all_option_part_list_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_load_all_option_part_list_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// Same fields and element type as load_option_part_list_R, but it is a separate class with
		/// its own response command id, so an instance of one is not an instance of the other.
		/// </summary>
		public class load_all_option_part_list_R : GssProtocolBase	{
			public load_all_option_part_list_R() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_ALL_OPTION_PART_LIST_RESPONSE) {}
			public byte success;
			public short num;
			public option_part_save_data[] option_part_array;
			/// <summary>
			/// Pre-fills every slot with an option_part_save_data, exactly as
			/// load_option_part_list_R does.
			/// </summary>
			public void make_option_part_array(int count) {
				option_part_array = new option_part_save_data[count];
				for(int i = 0; i < count; i ++) {
					option_part_array[i] = new option_part_save_data();
				}
			}
		}
		/// <summary>
		/// The unfiltered counterpart of load_item_list_Q: it sends only user_id, with no num or id
		/// array.
		/// </summary>
		public class load_all_item_list_Q : GssProtocolBase		{
			public load_all_item_list_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_ALL_ITEM_LIST_REQUEST) {}
			public int user_id;
			protected override string connect_getURL() { return "load_all_item_list"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_load_all_item_list_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_load_all_item_list_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// Shares item_save_data and its field layout with load_item_list_R.
		/// </summary>
		public class load_all_item_list_R : GssProtocolBase	{
			public load_all_item_list_R() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_ALL_ITEM_LIST_RESPONSE) {}
			public byte success;
			public short num;
			public item_save_data[] item_array;
			/// <summary>
			/// Each call allocates count new item_save_data objects and replaces item_array.
			/// </summary>
			public void make_item_array(int count) {
				item_array = new item_save_data[count];
				for(int i = 0; i < count; i ++) {
					item_array[i] = new item_save_data();
				}
			}
		}
		/// <summary>
		/// In the disposal requests, num is an int rather than the short used by the list types.
		/// disposal_list holds string ids, and capital is a separate int sent with them.
		/// </summary>
		public class disposal_unit_Q : GssProtocolBase		{
			public disposal_unit_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_DISPOSAL_UNIT_REQUEST) {}
			public int user_id;
			public string ticket_id;
			public int num;
			public string[] disposal_list;
			public int capital;
			/// <summary>
			/// Allocates count null strings. make_disposal_list(2), for example, gives
			/// disposal_list = {null, null}, and num must still be set to 2 on its own.
			/// </summary>
			public void make_disposal_list(int count) {
				disposal_list = new string[count];
			}
			protected override string connect_getURL() { return "disposal_unit"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_disposal_unit_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_disposal_unit_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// A status-only response, identical in shape to the other disposal results.
		/// </summary>
		public class disposal_unit_R : GssProtocolBase	{
			public disposal_unit_R() : base(GAMECONNECT_CMDID.GAMECONNECT_DISPOSAL_UNIT_RESPONSE) {}
			public byte success;
		}
		/// <summary>
		/// Same field layout as disposal_unit_Q, differing only in its command id, endpoint segment
		/// and helper pair, so a layout change made to one class is not carried over to the others.
		/// </summary>
		public class disposal_character_Q : GssProtocolBase		{
			public disposal_character_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_DISPOSAL_CHARACTER_REQUEST) {}
			public int user_id;
			public string ticket_id;
			public int num;
			public string[] disposal_list;
			public int capital;
			/// <summary>
			/// Entries start null, as in disposal_unit_Q, and the caller fills each slot with an id
			/// string.
			/// </summary>
			public void make_disposal_list(int count) {
				disposal_list = new string[count];
			}
			protected override string connect_getURL() { return "disposal_character"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_disposal_character_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_disposal_character_Response(pDat, off, size);
			}
		}
		public class disposal_character_R : GssProtocolBase	{
			public disposal_character_R() : base(GAMECONNECT_CMDID.GAMECONNECT_DISPOSAL_CHARACTER_RESPONSE) {}
			public byte success;
		}
		/// <summary>
		/// Ship disposal request with the same fields as disposal_unit_Q: user_id, ticket_id, int
		/// num, string ids and capital.
		/// </summary>
		public class disposal_ship_Q : GssProtocolBase		{
			public disposal_ship_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_DISPOSAL_SHIP_REQUEST) {}
			public int user_id;
			public string ticket_id;
			public int num;
			public string[] disposal_list;
			public int capital;
			public void make_disposal_list(int count) {
				disposal_list = new string[count];
			}
			protected override string connect_getURL() { return "disposal_ship"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_disposal_ship_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_disposal_ship_Response(pDat, off, size);
			}
		}
		public class disposal_ship_R : GssProtocolBase	{
			public disposal_ship_R() : base(GAMECONNECT_CMDID.GAMECONNECT_DISPOSAL_SHIP_RESPONSE) {}
			public byte success;
		}
		/// <summary>
		/// Option-part disposal request, laid out like the other string-id disposal requests.
		/// </summary>
		public class disposal_option_part_Q : GssProtocolBase		{
			public disposal_option_part_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_DISPOSAL_OPTION_PART_REQUEST) {}
			public int user_id;
			public string ticket_id;
			public int num;
			public string[] disposal_list;
			public int capital;
			public void make_disposal_list(int count) {
				disposal_list = new string[count];
			}
			protected override string connect_getURL() { return "disposal_option_part"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_disposal_option_part_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_disposal_option_part_Response(pDat, off, size);
			}
		}
		public class disposal_option_part_R : GssProtocolBase	{
			public disposal_option_part_R() : base(GAMECONNECT_CMDID.GAMECONNECT_DISPOSAL_OPTION_PART_RESPONSE) {}
			public byte success;
		}
		/// <summary>
		/// Differs from the other disposal requests in that disposal_list holds disposal_item_data
		/// objects instead of string ids, so its make method pre-fills objects rather than leaving
		/// null strings.
		/// </summary>
		public class disposal_item_Q : GssProtocolBase		{
			public disposal_item_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_DISPOSAL_ITEM_REQUEST) {}
			public int user_id;
			public string ticket_id;
			public int num;
			public disposal_item_data[] disposal_list;
			public int capital;
			/// <summary>
			/// make_disposal_list(3), for example, creates three distinct disposal_item_data
			/// instances, and num is still 0 on a fresh instance until set to 3.
			/// </summary>
			public void make_disposal_list(int count) {
				disposal_list = new disposal_item_data[count];
				for(int i = 0; i < count; i ++) {
					disposal_list[i] = new disposal_item_data();
				}
			}
			protected override string connect_getURL() { return "disposal_item"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_disposal_item_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_disposal_item_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// Status-only result for item disposal.
		/// </summary>
		public class disposal_item_R : GssProtocolBase	{
			public disposal_item_R() : base(GAMECONNECT_CMDID.GAMECONNECT_DISPOSAL_ITEM_RESPONSE) {}
			public byte success;
		}
		/// <summary>
		/// Loads all stage states for user_id, and like the other load_all_* requests it sends
		/// nothing else.
		/// </summary>
		public class load_all_stage_state_Q : GssProtocolBase		{
			public load_all_stage_state_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_ALL_STAGE_STATE_REQUEST) {}
			public int user_id;
			protected override string connect_getURL() { return "load_all_stage_state"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_load_all_stage_state_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_load_all_stage_state_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// stage_save_array holds num stage_save_data entries. num is a short, as in the other list
		/// responses.
		/// </summary>
		public class load_all_stage_state_R : GssProtocolBase	{
			public load_all_stage_state_R() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_ALL_STAGE_STATE_RESPONSE) {}
			public byte success;
			public short num;
			public stage_save_data[] stage_save_array;
			/// <summary>
			/// Every slot gets a fresh stage_save_data, so a reader can write into
			/// stage_save_array[i] directly.
			/// </summary>
			public void make_stage_save_array(int count) {
				stage_save_array = new stage_save_data[count];
				for(int i = 0; i < count; i ++) {
					stage_save_array[i] = new stage_save_data();
				}
			}
		}

		/// <summary>
		/// Sends a single int, number, along with user_id and ticket_id, and the response reports
		/// only success.
		/// </summary>
		public class tutorial_process_Q : GssProtocolBase		{
			public tutorial_process_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_TUTORIAL_PROCESS_REQUEST) {}
			public int user_id;
			public string ticket_id;
			public int number;
			protected override string connect_getURL() { return "tutorial_process"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_tutorial_process_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_tutorial_process_Response(pDat, off, size);
			}
		}
		public class tutorial_process_R : GssProtocolBase	{
			public tutorial_process_R() : base(GAMECONNECT_CMDID.GAMECONNECT_TUTORIAL_PROCESS_RESPONSE) {}
			public byte success;
		}
		/// <summary>
		/// flag is one byte. tutorial_end and tutorial_end_colosseum share this layout but are
		/// separate messages with different command ids and endpoint segments.
		/// </summary>
		public class tutorial_end_Q : GssProtocolBase		{
			public tutorial_end_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_TUTORIAL_END_REQUEST) {}
			public int user_id;
			public string ticket_id;
			public byte flag;
			protected override string connect_getURL() { return "tutorial_end"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_tutorial_end_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_tutorial_end_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// Status-only response, with nothing echoed back from the request.
		/// </summary>
		public class tutorial_end_R : GssProtocolBase	{
			public tutorial_end_R() : base(GAMECONNECT_CMDID.GAMECONNECT_TUTORIAL_END_RESPONSE) {}
			public byte success;
		}
		/// <summary>
		/// Same fields as tutorial_end_Q, sent to the tutorial_end_colosseum segment under its own
		/// command id.
		/// </summary>
		public class tutorial_end_colosseum_Q : GssProtocolBase		{
			public tutorial_end_colosseum_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_TUTORIAL_END_COLOSSEUM_REQUEST) {}
			public int user_id;
			public string ticket_id;
			public byte flag;
			protected override string connect_getURL() { return "tutorial_end_colosseum"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_tutorial_end_colosseum_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_tutorial_end_colosseum_Response(pDat, off, size);
			}
		}
		public class tutorial_end_colosseum_R : GssProtocolBase	{
			public tutorial_end_colosseum_R() : base(GAMECONNECT_CMDID.GAMECONNECT_TUTORIAL_END_COLOSSEUM_RESPONSE) {}
			public byte success;
		}
		/// <summary>
		/// A read counterpart that takes only user_id, with no ticket_id or flag.
		/// </summary>
		public class get_tutorial_end_Q : GssProtocolBase		{
			public get_tutorial_end_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_TUTORIAL_END_REQUEST) {}
			public int user_id;
			protected override string connect_getURL() { return "get_tutorial_end"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_get_tutorial_end_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_get_tutorial_end_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// Returns a flag byte of the same type that tutorial_end_Q sends, next to the success
		/// status.
		/// </summary>
		public class get_tutorial_end_R : GssProtocolBase	{
			public get_tutorial_end_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_TUTORIAL_END_RESPONSE) {}
			public byte success;
			public byte flag;
		}
		/// <summary>
		/// Reads the colosseum flag and takes only user_id, just as get_tutorial_end_Q does.
		/// </summary>
		public class get_tutorial_end_colosseum_Q : GssProtocolBase		{
			public get_tutorial_end_colosseum_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_TUTORIAL_END_COLOSSEUM_REQUEST) {}
			public int user_id;
			protected override string connect_getURL() { return "get_tutorial_end_colosseum"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_get_tutorial_end_colosseum_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_get_tutorial_end_colosseum_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// Same two bytes as get_tutorial_end_R, under the colosseum response command id.
		/// </summary>
		public class get_tutorial_end_colosseum_R : GssProtocolBase	{
			public get_tutorial_end_colosseum_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_TUTORIAL_END_COLOSSEUM_RESPONSE) {}
			public byte success;
			public byte flag;
		}
		/// <summary>
		/// Holds three arrays next to num, and each array has its own make method. Nothing here
		/// checks that their lengths match each other or num, so make_user_item_id_array(2)
		/// followed by make_flag_array(3) is accepted.
		/// </summary>
		public class save_ms_lock_flag_Q : GssProtocolBase		{
			public save_ms_lock_flag_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_SAVE_MS_LOCK_FLAG_REQUEST) {}
			public int user_id;
			public string ticket_id;
			public short num;
			public string[] user_item_id_array;
			public long[] appli_item_id_array;
			public byte[] flag_array;
			/// <summary>
			/// String entries start null.
			/// </summary>
			public void make_user_item_id_array(int count) {
				user_item_id_array = new string[count];
			}
			/// <summary>
			/// long entries start at 0, so an unset slot carries 0 rather than null.
			/// </summary>
			public void make_appli_item_id_array(int count) {
				appli_item_id_array = new long[count];
			}
			/// <summary>
			/// Flag bytes start at 0 until assigned.
			/// </summary>
			public void make_flag_array(int count) {
				flag_array = new byte[count];
			}
			protected override string connect_getURL() { return "save_ms_lock_flag"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_save_ms_lock_flag_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_save_ms_lock_flag_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// Status-only response for the lock-flag save.
		/// </summary>
		public class save_ms_lock_flag_R : GssProtocolBase	{
			public save_ms_lock_flag_R() : base(GAMECONNECT_CMDID.GAMECONNECT_SAVE_MS_LOCK_FLAG_RESPONSE) {}
			public byte success;
		}
		/// <summary>
		/// Same three-array layout as save_ms_lock_flag_Q, sent to the save_ws_lock_flag segment.
		/// </summary>
		public class save_ws_lock_flag_Q : GssProtocolBase		{
			public save_ws_lock_flag_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_SAVE_WS_LOCK_FLAG_REQUEST) {}
			public int user_id;
			public string ticket_id;
			public short num;
			public string[] user_item_id_array;
			public long[] appli_item_id_array;
			public byte[] flag_array;
			/// <summary>
			/// The string ids start null and are sized apart from the other two arrays.
			/// </summary>
			public void make_user_item_id_array(int count) {
				user_item_id_array = new string[count];
			}
			public void make_appli_item_id_array(int count) {
				appli_item_id_array = new long[count];
			}
			public void make_flag_array(int count) {
				flag_array = new byte[count];
			}
			protected override string connect_getURL() { return "save_ws_lock_flag"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_save_ws_lock_flag_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_save_ws_lock_flag_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// Status-only response for the ws lock-flag save.
		/// </summary>
		public class save_ws_lock_flag_R : GssProtocolBase	{
			public save_ws_lock_flag_R() : base(GAMECONNECT_CMDID.GAMECONNECT_SAVE_WS_LOCK_FLAG_RESPONSE) {}
			public byte success;
		}
		/// <summary>
		/// Third lock-flag request with the same layout, so its arrays also need matching counts
		/// set one by one.
		/// </summary>
		public class save_character_lock_flag_Q : GssProtocolBase		{
			public save_character_lock_flag_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_SAVE_CHARACTER_LOCK_FLAG_REQUEST) {}
			public int user_id;
			public string ticket_id;
			public short num;
			public string[] user_item_id_array;
			public long[] appli_item_id_array;
			public byte[] flag_array;
			/// <summary>
			/// Each make call in this class resets only its own array, and the other two are left
			/// as they were.
			/// </summary>
			public void make_user_item_id_array(int count) {
				user_item_id_array = new string[count];
			}
			public void make_appli_item_id_array(int count) {
				appli_item_id_array = new long[count];
			}
			public void make_flag_array(int count) {
				flag_array = new byte[count];
			}
			protected override string connect_getURL() { return "save_character_lock_flag"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_save_character_lock_flag_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_save_character_lock_flag_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// Status-only response for the character lock-flag save.
		/// </summary>
		public class save_character_lock_flag_R : GssProtocolBase	{
			public save_character_lock_flag_R() : base(GAMECONNECT_CMDID.GAMECONNECT_SAVE_CHARACTER_LOCK_FLAG_RESPONSE) {}
			public byte success;
		}

		/// <summary>
		/// Requests master records by id, with num and the ids both int here. The response array is
		/// sized by its own make call, not by this request.
		/// </summary>
		public class get_master_unit_Q : GssProtocolBase		{
			public get_master_unit_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_MASTER_UNIT_REQUEST) {}
			public int num;
			public int[] id_array;
			/// <summary>
			/// Ids start at 0. make_id_array(2), for example, gives id_array = {0, 0}, and num must
			/// be set to 2 separately.
			/// </summary>
			public void make_id_array(int count) {
				id_array = new int[count];
			}
			protected override string connect_getURL() { return "get_master_unit"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_get_master_unit_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_get_master_unit_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// unit_master holds unit_base_param records, and num is an int here, unlike the short
		/// counts of the save-data lists.
		/// </summary>
		public class get_master_unit_R : GssProtocolBase	{
			public get_master_unit_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_MASTER_UNIT_RESPONSE) {}
			public byte success;
			public int num;
			public unit_base_param[] unit_master;
			/// <summary>
			/// Pre-fills count unit_base_param objects so each record can be filled in place.
			/// </summary>
			public void make_unit_master(int count) {
				unit_master = new unit_base_param[count];
				for(int i = 0; i < count; i ++) {
					unit_master[i] = new unit_base_param();
				}
			}
		}
		/// <summary>
		/// Same int-id request shape as get_master_unit_Q, sent to the get_master_ship segment.
		/// </summary>
		public class get_master_ship_Q : GssProtocolBase		{
			public get_master_ship_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_MASTER_SHIP_REQUEST) {}
			public int num;
			public int[] id_array;
			public void make_id_array(int count) {
				id_array = new int[count];
			}
			protected override string connect_getURL() { return "get_master_ship"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_get_master_ship_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_get_master_ship_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// ship_master uses ship_base_param, a different element type from the
		/// battle_ship_save_data in load_all_ship_list_R.
		/// </summary>
		public class get_master_ship_R : GssProtocolBase	{
			public get_master_ship_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_MASTER_SHIP_RESPONSE) {}
			public byte success;
			public int num;
			public ship_base_param[] ship_master;
			/// <summary>
			/// Creates count new ship_base_param instances and replaces any earlier array.
			/// </summary>
			public void make_ship_master(int count) {
				ship_master = new ship_base_param[count];
				for(int i = 0; i < count; i ++) {
					ship_master[i] = new ship_base_param();
				}
			}
		}
		/// <summary>
		/// Master character lookup by int ids, with the same shape as the other get_master_*_Q
		/// requests.
		/// </summary>
		public class get_master_character_Q : GssProtocolBase		{
			public get_master_character_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_MASTER_CHARACTER_REQUEST) {}
			public int num;
			public int[] id_array;
			public void make_id_array(int count) {
				id_array = new int[count];
			}
			protected override string connect_getURL() { return "get_master_character"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_get_master_character_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_get_master_character_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// character_master holds character_base_param records, and num is an int count.
		/// </summary>
		public class get_master_character_R : GssProtocolBase	{
			public get_master_character_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_MASTER_CHARACTER_RESPONSE) {}
			public byte success;
			public int num;
			public character_base_param[] character_master;
			/// <summary>
			/// Each slot gets a new character_base_param, so no element is left null.
			/// </summary>
			public void make_character_master(int count) {
				character_master = new character_base_param[count];
				for(int i = 0; i < count; i ++) {
					character_master[i] = new character_base_param();
				}
			}
		}
		/// <summary>
		/// Master option-part lookup, laid out like the other get_master_*_Q requests.
		/// </summary>
		public class get_master_option_part_Q : GssProtocolBase		{
			public get_master_option_part_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_MASTER_OPTION_PART_REQUEST) {}
			public int num;
			public int[] id_array;
			public void make_id_array(int count) {
				id_array = new int[count];
			}
			protected override string connect_getURL() { return "get_master_option_part"; }
			protected override int connectParam_req(byte[] pDat, int off, int size) {
				return gameConnect_get_master_option_part_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size) {
				return gameConnect_get_master_option_part_Response(pDat, off, size);
			}
		}
		public partial class get_master_option_part_R : GssProtocolBase	{
			/// <summary>
			/// Same status byte, int count and array layout as the other get_master_*_R types.
			/// </summary>
			public byte success;
			public int num;
			/// <summary>
			/// An array of option_part_base_param master records, kept apart from the
			/// option_part_save_data arrays of the list responses.
			/// </summary>
			public option_part_base_param[] option_part_master;
		}
	}
}
