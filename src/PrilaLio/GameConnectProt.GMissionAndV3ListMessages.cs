/*
 * Defines paired request and response message types for a group of game server calls. Each request
 * type, suffixed _Q, passes its command id to GssProtocolBase, names its endpoint through
 * connect_getURL, and hands encoding of its own fields to a static gameConnect_*_Request method on
 * GameConnectProt, passing itself as the field source. Decoding a reply is handed to the matching
 * static gameConnect_*_Response method, which returns a GssProtocolBase, so a caller casts it to
 * the matching _R type. Response types are plain public field holders. Their make_* helpers size
 * an array and, for object elements, fill every slot with a fresh instance so the slots can be
 * written in place.
 */
using PrilaLio.GameConnect;
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.CompilerServices;

namespace PrilaLio
{
	public partial class GameConnectProt : MonoBehaviour
	{
		public partial class get_g_alert_Q : GssProtocolBase
		{
			/// <summary>
			/// Passing the request command id to the base constructor is what separates this
			/// request from every other request here, because all of them share the same base class
			/// and the same three overrides.
			/// </summary>
			public get_g_alert_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_G_ALERT_REQUEST)
			{
			}
			/// <summary>
			/// Returns the endpoint name as a bare string. Any host, path prefix or query
			/// parameters would come from whatever code calls this override.
			/// </summary>
			protected override string connect_getURL()
			{
				return "get_g_alert";
			}
			/// <summary>
			/// Passes the buffer, the start offset, the available size and this instance to the
			/// static writer, and returns that writer's int result unchanged. This type has no
			/// fields of its own here, so the writer gets nothing from it beyond the instance.
			/// </summary>
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_get_g_alert_Request(pDat, off, size, this);
			}
			/// <summary>
			/// Parsing is left entirely to the static reader, which receives the same buffer,
			/// offset and size triple. The result is typed as the base class, so callers cast it to
			/// get_g_alert_R to read the five flag bytes.
			/// </summary>
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_get_g_alert_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// Holds five single-byte values and no array, so unlike most responses in this group it
		/// needs no make_* helper before being filled. Each byte can range from 0 to 255.
		/// </summary>
		public class get_g_alert_R : GssProtocolBase
		{
			public byte gcm_mission_num;
			public byte gcm_close_limit_flag;
			public byte gcm_close_validity_flag;
			public byte gcm_over_limit_flag;
			public byte gcm_over_validity_flag;
			public get_g_alert_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_G_ALERT_RESPONSE)
			{
			}
		}

		/// <summary>
		/// Sends user_id and an int offset to the server. How offset shapes the reply is decided by
		/// the static writer and the server.
		/// </summary>
		public class get_g_mission_Q : GssProtocolBase
		{
			public int user_id;
			public int offset;
			public get_g_mission_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_G_MISSION_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "get_g_mission";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_get_g_mission_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_get_g_mission_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// gcm_card_num is a short here, while the history, challenge and info responses use a byte
		/// for the same field. This reply can therefore count up to 32767 entries, compared with
		/// 255 for the others. all_num and gcm_disposal_num are kept separately from the list
		/// length.
		/// </summary>
		public class get_g_mission_R : GssProtocolBase
		{
			public short gcm_card_num;
			public GameConnectProt.gcm_colosseum_data[] gcm_card_data_list;
			public int all_num;
			public short gcm_disposal_num;
			public get_g_mission_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_G_MISSION_RESPONSE)
			{
			}
			/// <summary>
			/// Replaces any earlier list with a new array of exactly count elements, each a new
			/// gcm_colosseum_data. For example, count 3 gives three distinct objects, count 0 gives
			/// an empty array, and a negative count throws OverflowException at the array creation.
			/// The count field is not updated here, so gcm_card_num and the array length agree only
			/// if the caller passes the same value.
			/// </summary>
			public void make_gcm_card_data_list(int count)
			{
				this.gcm_card_data_list = new GameConnectProt.gcm_colosseum_data[count];
				for (int i = 0; i < count; i++)
				{
					this.gcm_card_data_list[i] = new GameConnectProt.gcm_colosseum_data();
				}
			}
		}

		/// <summary>
		/// Carries user_id and a one-byte type selector to the history endpoint. The meaning of
		/// each type value is set by the server.
		/// </summary>
		public class get_g_mission_history_Q : GssProtocolBase
		{
			public int user_id;
			public byte type;
			public get_g_mission_history_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_G_MISSION_HISTORY_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "get_g_mission_history";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_get_g_mission_history_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_get_g_mission_history_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// The count is a byte, so a history reply can report at most 255 entries, even though
		/// make_gcm_card_data_list accepts any non-negative int.
		/// </summary>
		public class get_g_mission_history_R : GssProtocolBase
		{
			public byte gcm_card_num;
			public GameConnectProt.gcm_colosseum_data[] gcm_card_data_list;
			public get_g_mission_history_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_G_MISSION_HISTORY_RESPONSE)
			{
			}
			public void make_gcm_card_data_list(int count)
			{
				this.gcm_card_data_list = new GameConnectProt.gcm_colosseum_data[count];
				for (int i = 0; i < count; i++)
				{
					this.gcm_card_data_list[i] = new GameConnectProt.gcm_colosseum_data();
				}
			}
		}

		/// <summary>
		/// Carries a ticket_id string next to user_id, plus a count and a list of string ids. The
		/// count is a byte, so at most 255 ids can be declared, and it is not derived from the list
		/// length.
		/// </summary>
		public class discard_g_mission_Q : GssProtocolBase
		{
			public int user_id;
			public string ticket_id;
			public byte gcm_card_num;
			public string[] gcm_card_id_list;
			public discard_g_mission_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_DISCARD_G_MISSION_REQUEST)
			{
			}
			/// <summary>
			/// Allocates only the string array. Each element stays null until the caller assigns
			/// it, unlike the object lists in the response types, which are pre-filled.
			/// </summary>
			public void make_gcm_card_id_list(int count)
			{
				this.gcm_card_id_list = new string[count];
			}
			protected override string connect_getURL()
			{
				return "discard_g_mission";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_discard_g_mission_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_discard_g_mission_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// Three result values come back together: a success byte, a gcm_g_point byte and a
		/// gc_ticket short. The short allows values up to 32767, whereas the byte fields stop at
		/// 255.
		/// </summary>
		public class discard_g_mission_R : GssProtocolBase
		{
			public byte success;
			public byte gcm_g_point;
			public short gc_ticket;
			public discard_g_mission_R() : base(GAMECONNECT_CMDID.GAMECONNECT_DISCARD_G_MISSION_RESPONSE)
			{
			}
		}

		/// <summary>
		/// Has the same field layout as discard_g_mission_Q. Only the command id, the endpoint
		/// string and the static encoder and decoder pair differ, so changing one does not affect
		/// the other.
		/// </summary>
		public class challenge_g_mission_Q : GssProtocolBase
		{
			public int user_id;
			public string ticket_id;
			public byte gcm_card_num;
			public string[] gcm_card_id_list;
			public challenge_g_mission_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_CHALLENGE_G_MISSION_REQUEST)
			{
			}
			/// <summary>
			/// Sizes the id list to count and leaves every entry null, so ids have to be written by
			/// index after this call.
			/// </summary>
			public void make_gcm_card_id_list(int count)
			{
				this.gcm_card_id_list = new string[count];
			}
			protected override string connect_getURL()
			{
				return "challenge_g_mission";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_challenge_g_mission_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_challenge_g_mission_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// A single success byte is the only result of the challenge call. Interpreting it is up to
		/// the caller.
		/// </summary>
		public class challenge_g_mission_R : GssProtocolBase
		{
			public byte success;
			public challenge_g_mission_R() : base(GAMECONNECT_CMDID.GAMECONNECT_CHALLENGE_G_MISSION_RESPONSE)
			{
			}
		}

		/// <summary>
		/// Needs only user_id. Its reply carries a list of gcm_colosseum_data, the same element
		/// type used by the mission, history and info replies.
		/// </summary>
		public class get_g_challenge_Q : GssProtocolBase
		{
			public int user_id;
			public get_g_challenge_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_G_CHALLENGE_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "get_g_challenge";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_get_g_challenge_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_get_g_challenge_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// Shares the byte count and the gcm_colosseum_data list with the history response, so the
		/// same 255 limit on the count field applies here.
		/// </summary>
		public class get_g_challenge_R : GssProtocolBase
		{
			public byte gcm_card_num;
			public GameConnectProt.gcm_colosseum_data[] gcm_card_data_list;
			public get_g_challenge_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_G_CHALLENGE_RESPONSE)
			{
			}
			/// <summary>
			/// Each call builds a new array and drops the previous one, including anything the
			/// caller already wrote into its elements.
			/// </summary>
			public void make_gcm_card_data_list(int count)
			{
				this.gcm_card_data_list = new GameConnectProt.gcm_colosseum_data[count];
				for (int i = 0; i < count; i++)
				{
					this.gcm_card_data_list[i] = new GameConnectProt.gcm_colosseum_data();
				}
			}
		}

		/// <summary>
		/// Sends a byte count and a list of string ids, which bounds the declared count at 255. The
		/// reply echoes a count and a list of gcm_colosseum_data.
		/// </summary>
		public class get_g_mission_info_Q : GssProtocolBase
		{
			public int user_id;
			public byte gcm_card_num;
			public string[] gcm_card_id_list;
			public get_g_mission_info_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_G_MISSION_INFO_REQUEST)
			{
			}
			/// <summary>
			/// The string slots start as null. The count passed here and gcm_card_num are set
			/// independently.
			/// </summary>
			public void make_gcm_card_id_list(int count)
			{
				this.gcm_card_id_list = new string[count];
			}
			protected override string connect_getURL()
			{
				return "get_g_mission_info";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_get_g_mission_info_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_get_g_mission_info_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// Puts a success byte ahead of the count and list, unlike get_g_challenge_R, which has the
		/// same list without one.
		/// </summary>
		public class get_g_mission_info_R : GssProtocolBase
		{
			public byte success;
			public byte gcm_card_num;
			public GameConnectProt.gcm_colosseum_data[] gcm_card_data_list;
			public get_g_mission_info_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_G_MISSION_INFO_RESPONSE)
			{
			}
			public void make_gcm_card_data_list(int count)
			{
				this.gcm_card_data_list = new GameConnectProt.gcm_colosseum_data[count];
				for (int i = 0; i < count; i++)
				{
					this.gcm_card_data_list[i] = new GameConnectProt.gcm_colosseum_data();
				}
			}
		}

		/// <summary>
		/// Adds a one-byte os_type to user_id. The values it accepts are defined outside this type.
		/// </summary>
		public class get_all_payment_master_Q : GssProtocolBase
		{
			public int user_id;
			public byte os_type;
			public get_all_payment_master_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_PAYMENT_MASTER_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "get_all_payment_master";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_get_all_payment_master_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_get_all_payment_master_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// num is a byte, so the declared number of payment_data entries is capped at 255.
		/// </summary>
		public class get_all_payment_master_R : GssProtocolBase
		{
			public byte success;
			public byte num;
			public GameConnectProt.payment_data[] payment_master_list;
			public get_all_payment_master_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_PAYMENT_MASTER_RESPONSE)
			{
			}
			/// <summary>
			/// Fills every slot with a new payment_data, so a count of 2 gives two independent
			/// objects that can be edited without affecting each other.
			/// </summary>
			public void make_payment_master_list(int count)
			{
				this.payment_master_list = new GameConnectProt.payment_data[count];
				for (int i = 0; i < count; i++)
				{
					this.payment_master_list[i] = new GameConnectProt.payment_data();
				}
			}
		}

		/// <summary>
		/// Carries user_id and ticket_id, the same pair of identifying fields used by the discard,
		/// challenge, save and login bonus requests.
		/// </summary>
		public class gj_history_Q : GssProtocolBase
		{
			public int user_id;
			public string ticket_id;
			public gj_history_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GJ_HISTORY_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "gj_history";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_gj_history_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_gj_history_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// Holds two separate counts: gj_total_num and num, both shorts. Only the array length from
		/// make_gj_user_data_array decides how many gj_user_data slots exist.
		/// </summary>
		public class gj_history_R : GssProtocolBase
		{
			public byte flag;
			public short gj_total_num;
			public int appli_item_id;
			public short appli_item_num;
			public short num;
			public GameConnectProt.gj_user_data[] gj_user_data_array;
			public gj_history_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GJ_HISTORY_RESPONSE)
			{
			}
			/// <summary>
			/// Creates count new gj_user_data objects, and a count of zero leaves an empty but
			/// non-null array.
			/// </summary>
			public void make_gj_user_data_array(int count)
			{
				this.gj_user_data_array = new GameConnectProt.gj_user_data[count];
				for (int i = 0; i < count; i++)
				{
					this.gj_user_data_array[i] = new GameConnectProt.gj_user_data();
				}
			}
		}

		/// <summary>
		/// Sends seven independent one-byte values beside user_id and ticket_id. get_push_record_R
		/// has seven bytes with the same names, so a loaded record can be copied field by field
		/// into this request.
		/// </summary>
		public class send_push_record_Q : GssProtocolBase
		{
			public int user_id;
			public string ticket_id;
			public byte push_all;
			public byte push_info;
			public byte push_quest;
			public byte push_status;
			public byte push_market;
			public byte push_friend;
			public byte push_shop;
			public send_push_record_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_SEND_PUSH_RECORD_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "send_push_record";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_send_push_record_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_send_push_record_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// Only a success byte is returned after the push values are sent.
		/// </summary>
		public class send_push_record_R : GssProtocolBase
		{
			public byte success;
			public send_push_record_R() : base(GAMECONNECT_CMDID.GAMECONNECT_SEND_PUSH_RECORD_RESPONSE)
			{
			}
		}

		/// <summary>
		/// Only user_id is needed to read back the push values stored for that user.
		/// </summary>
		public class get_push_record_Q : GssProtocolBase
		{
			public int user_id;
			public get_push_record_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_PUSH_RECORD_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "get_push_record";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_get_push_record_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_get_push_record_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// A success byte comes before the seven push bytes, which share their names with the
		/// fields of send_push_record_Q.
		/// </summary>
		public class get_push_record_R : GssProtocolBase
		{
			public byte success;
			public byte push_all;
			public byte push_info;
			public byte push_quest;
			public byte push_status;
			public byte push_market;
			public byte push_friend;
			public byte push_shop;
			public get_push_record_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_PUSH_RECORD_RESPONSE)
			{
			}
		}

		/// <summary>
		/// Sends a short num and a list of string ids. num is limited to 32767 and is not derived
		/// from the list length.
		/// </summary>
		public class v3_load_unit_list_ace_Q : GssProtocolBase
		{
			public int user_id;
			public short num;
			public string[] user_item_ids;
			public v3_load_unit_list_ace_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_LOAD_UNIT_LIST_ACE_REQUEST)
			{
			}
			/// <summary>
			/// Leaves each id slot null, so every index up to count minus one has to be assigned
			/// before the list is complete.
			/// </summary>
			public void make_user_item_ids(int count)
			{
				this.user_item_ids = new string[count];
			}
			protected override string connect_getURL()
			{
				return "v3_load_unit_list_ace";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_load_unit_list_ace_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_load_unit_list_ace_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// The short num is declared separately from unit_array, whose length comes only from the
		/// count passed to make_unit_array.
		/// </summary>
		public class v3_load_unit_list_ace_R : GssProtocolBase
		{
			public byte success;
			public short num;
			public GameConnectProt.v3_unit_save_data_ace[] unit_array;
			public v3_load_unit_list_ace_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_LOAD_UNIT_LIST_ACE_RESPONSE)
			{
			}
			/// <summary>
			/// Creates new v3_unit_save_data_ace instances so that each slot can be filled in
			/// place. Calling it again discards the previous instances.
			/// </summary>
			public void make_unit_array(int count)
			{
				this.unit_array = new GameConnectProt.v3_unit_save_data_ace[count];
				for (int i = 0; i < count; i++)
				{
					this.unit_array[i] = new GameConnectProt.v3_unit_save_data_ace();
				}
			}
		}

		/// <summary>
		/// Matches the unit list request field for field, but is sent to its own endpoint with its
		/// own command id.
		/// </summary>
		public class v3_load_character_list_ace_Q : GssProtocolBase
		{
			public int user_id;
			public short num;
			public string[] user_item_ids;
			public v3_load_character_list_ace_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_LOAD_CHARACTER_LIST_ACE_REQUEST)
			{
			}
			/// <summary>
			/// Slots start null and are filled by the caller.
			/// </summary>
			public void make_user_item_ids(int count)
			{
				this.user_item_ids = new string[count];
			}
			protected override string connect_getURL()
			{
				return "v3_load_character_list_ace";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_load_character_list_ace_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_load_character_list_ace_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// Mirrors v3_load_unit_list_ace_R but holds v3_character_save_data_ace elements.
		/// </summary>
		public class v3_load_character_list_ace_R : GssProtocolBase
		{
			public byte success;
			public short num;
			public GameConnectProt.v3_character_save_data_ace[] character_array;
			public v3_load_character_list_ace_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_LOAD_CHARACTER_LIST_ACE_RESPONSE)
			{
			}
			/// <summary>
			/// Each of the count slots receives a new v3_character_save_data_ace. A count of 0
			/// gives an empty array.
			/// </summary>
			public void make_character_array(int count)
			{
				this.character_array = new GameConnectProt.v3_character_save_data_ace[count];
				for (int i = 0; i < count; i++)
				{
					this.character_array[i] = new GameConnectProt.v3_character_save_data_ace();
				}
			}
		}

		/// <summary>
		/// Needs only user_id. The reply is a list of v3_force_save_data_ace records.
		/// </summary>
		public class v3_load_force_ace_Q : GssProtocolBase
		{
			public int user_id;
			public v3_load_force_ace_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_LOAD_FORCE_ACE_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "v3_load_force_ace";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_load_force_ace_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_load_force_ace_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// The records arrive in force, and num is a short that is kept separately from the array
		/// length.
		/// </summary>
		public class v3_load_force_ace_R : GssProtocolBase
		{
			public byte success;
			public short num;
			public GameConnectProt.v3_force_save_data_ace[] force;
			public v3_load_force_ace_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_LOAD_FORCE_ACE_RESPONSE)
			{
			}
			/// <summary>
			/// Replaces force with count new v3_force_save_data_ace objects.
			/// </summary>
			public void make_force(int count)
			{
				this.force = new GameConnectProt.v3_force_save_data_ace[count];
				for (int i = 0; i < count; i++)
				{
					this.force[i] = new GameConnectProt.v3_force_save_data_ace();
				}
			}
		}

		/// <summary>
		/// Uses the same v3_force_save_data_ace element type as v3_load_force_ace_R, together with
		/// ticket_id and a short num. The saved and loaded records therefore share one shape.
		/// </summary>
		public class v3_save_force_ace_Q : GssProtocolBase
		{
			public int user_id;
			public string ticket_id;
			public short num;
			public GameConnectProt.v3_force_save_data_ace[] force;
			public v3_save_force_ace_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_SAVE_FORCE_ACE_REQUEST)
			{
			}
			/// <summary>
			/// Pre-fills force with new objects so the caller can set each record's fields
			/// directly. num has to be set to the same count separately.
			/// </summary>
			public void make_force(int count)
			{
				this.force = new GameConnectProt.v3_force_save_data_ace[count];
				for (int i = 0; i < count; i++)
				{
					this.force[i] = new GameConnectProt.v3_force_save_data_ace();
				}
			}
			protected override string connect_getURL()
			{
				return "v3_save_force_ace";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_save_force_ace_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_save_force_ace_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// A single success byte reports the result of the save.
		/// </summary>
		public class v3_save_force_ace_R : GssProtocolBase
		{
			public byte success;
			public v3_save_force_ace_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_SAVE_FORCE_ACE_RESPONSE)
			{
			}
		}

		/// <summary>
		/// Needs only user_id, with no id list, and the reply covers all stored scenario records.
		/// </summary>
		public class v3_load_all_scenario_state_Q : GssProtocolBase
		{
			public int user_id;
			public v3_load_all_scenario_state_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_LOAD_ALL_SCENARIO_STATE_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "v3_load_all_scenario_state";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_load_all_scenario_state_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_load_all_scenario_state_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// scenario_save_array holds v3_scenario_save_data entries, and num is a short that is set
		/// separately.
		/// </summary>
		public class v3_load_all_scenario_state_R : GssProtocolBase
		{
			public byte success;
			public short num;
			public GameConnectProt.v3_scenario_save_data[] scenario_save_array;
			public v3_load_all_scenario_state_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_LOAD_ALL_SCENARIO_STATE_RESPONSE)
			{
			}
			/// <summary>
			/// Builds count new v3_scenario_save_data entries, discarding any earlier array.
			/// </summary>
			public void make_scenario_save_array(int count)
			{
				this.scenario_save_array = new GameConnectProt.v3_scenario_save_data[count];
				for (int i = 0; i < count; i++)
				{
					this.scenario_save_array[i] = new GameConnectProt.v3_scenario_save_data();
				}
			}
		}

		/// <summary>
		/// Carries the user_id and ticket_id pair to the login bonus endpoint.
		/// </summary>
		public class v3_login_bonus_Q : GssProtocolBase
		{
			public int user_id;
			public string ticket_id;
			public v3_login_bonus_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_LOGIN_BONUS_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "v3_login_bonus";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_login_bonus_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_login_bonus_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// Holds two arrays with matching prefixes, c_app_id_array of strings and c_app_num_array
		/// of ints, along with an int c_num. Both arrays stay null until their own make method
		/// runs, and nothing here requires them to share a length or to equal c_num.
		/// </summary>
		public class v3_login_bonus_R : GssProtocolBase
		{
			public byte flag;
			public short continuation_num;
			public int c_num;
			public string[] c_app_id_array;
			public int[] c_app_num_array;
			public v3_login_bonus_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_LOGIN_BONUS_RESPONSE)
			{
			}
			/// <summary>
			/// Allocates only the id array, and its entries start null.
			/// </summary>
			public void make_c_app_id_array(int count)
			{
				this.c_app_id_array = new string[count];
			}
			/// <summary>
			/// Allocates only the number array, whose entries start at 0. This is separate from the
			/// id array, so the two can be given different sizes.
			/// </summary>
			public void make_c_app_num_array(int count)
			{
				this.c_app_num_array = new int[count];
			}
		}

		/// <summary>
		/// Sends only user_id. The reply carries the player save data.
		/// </summary>
		public class v3_load_player_list_ace_Q : GssProtocolBase
		{
			public int user_id;
			public v3_load_player_list_ace_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_LOAD_PLAYER_LIST_ACE_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "v3_load_player_list_ace";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_load_player_list_ace_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_load_player_list_ace_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// This is the only response here whose constructor pre-allocates its array, so
		/// player_save_data is never null on a fresh instance.
		/// </summary>
		public class v3_load_player_list_ace_R : GssProtocolBase
		{
			public byte success;
			public GameConnectProt.v3_player_save_data_ace[] player_save_data;
			public v3_load_player_list_ace_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_LOAD_PLAYER_LIST_ACE_RESPONSE)
			{
				// Gives a new instance one ready v3_player_save_data_ace, so a reader can write
				// into element 0 without calling the make method first.
				this.make_player_save_data(1);
			}
			/// <summary>
			/// Calling this again with a different count replaces the single default element. For
			/// example, make_player_save_data(0) leaves an empty array.
			/// </summary>
			public void make_player_save_data(int count)
			{
				this.player_save_data = new GameConnectProt.v3_player_save_data_ace[count];
				for (int i = 0; i < count; i++)
				{
					this.player_save_data[i] = new GameConnectProt.v3_player_save_data_ace();
				}
			}
		}

		/// <summary>
		/// Only user_id is sent. The reply is a success byte and a flag byte.
		/// </summary>
		public class v3_get_tutorial_end_Q : GssProtocolBase
		{
			public int user_id;
			public v3_get_tutorial_end_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_TUTORIAL_END_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "v3_get_tutorial_end";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_tutorial_end_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_tutorial_end_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// The success byte and the flag byte are separate fields, so they can be read
		/// independently.
		/// </summary>
		public class v3_get_tutorial_end_R : GssProtocolBase
		{
			public byte success;
			public byte flag;
			public v3_get_tutorial_end_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_TUTORIAL_END_RESPONSE)
			{
			}
		}

		/// <summary>
		/// Sends a one-byte flag along with the user_id and ticket_id pair.
		/// </summary>
		public class v3_tutorial_end_Q : GssProtocolBase
		{
			public int user_id;
			public string ticket_id;
			public byte flag;
			public v3_tutorial_end_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_TUTORIAL_END_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "v3_tutorial_end";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_tutorial_end_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_tutorial_end_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// A single success byte reports the result.
		/// </summary>
		public class v3_tutorial_end_R : GssProtocolBase
		{
			public byte success;
			public v3_tutorial_end_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_TUTORIAL_END_RESPONSE)
			{
			}
		}

		/// <summary>
		/// Needs only user_id. The reply lists v3_task_data entries.
		/// </summary>
		public class v3_load_task_list_Q : GssProtocolBase
		{
			public int user_id;
			public v3_load_task_list_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_LOAD_TASK_LIST_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "v3_load_task_list";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_load_task_list_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_load_task_list_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// task_num is a short that is set separately from the array length.
		/// </summary>
		public class v3_load_task_list_R : GssProtocolBase
		{
			public byte success;
			public short task_num;
			public GameConnectProt.v3_task_data[] v3_task_data_array;
			public v3_load_task_list_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_LOAD_TASK_LIST_RESPONSE)
			{
			}
			/// <summary>
			/// Allocates count new v3_task_data objects, replacing any previous array.
			/// </summary>
			public void make_v3_task_data_array(int count)
			{
				this.v3_task_data_array = new GameConnectProt.v3_task_data[count];
				for (int i = 0; i < count; i++)
				{
					this.v3_task_data_array[i] = new GameConnectProt.v3_task_data();
				}
			}
		}

		/// <summary>
		/// Shares its field layout with the unit and character list requests: a short num and a
		/// list of string ids.
		/// </summary>
		public class v3_load_item_list_Q : GssProtocolBase
		{
			public int user_id;
			public short num;
			public string[] user_item_ids;
			public v3_load_item_list_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_LOAD_ITEM_LIST_REQUEST)
			{
			}
			/// <summary>
			/// Id slots start null.
			/// </summary>
			public void make_user_item_ids(int count)
			{
				this.user_item_ids = new string[count];
			}
			protected override string connect_getURL()
			{
				return "v3_load_item_list";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_load_item_list_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_load_item_list_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// item_array uses v3_item_save_data, the same element type as v3_load_all_item_list_R, so
		/// code that reads one list can read the other.
		/// </summary>
		public class v3_load_item_list_R : GssProtocolBase
		{
			public byte success;
			public short num;
			public GameConnectProt.v3_item_save_data[] item_array;
			public v3_load_item_list_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_LOAD_ITEM_LIST_RESPONSE)
			{
			}
			/// <summary>
			/// Fills count slots with new v3_item_save_data objects.
			/// </summary>
			public void make_item_array(int count)
			{
				this.item_array = new GameConnectProt.v3_item_save_data[count];
				for (int i = 0; i < count; i++)
				{
					this.item_array[i] = new GameConnectProt.v3_item_save_data();
				}
			}
		}

		/// <summary>
		/// Unlike v3_load_item_list_Q, this request sends no id list, only user_id.
		/// </summary>
		public class v3_load_all_item_list_Q : GssProtocolBase
		{
			public int user_id;
			public v3_load_all_item_list_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_LOAD_ALL_ITEM_LIST_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "v3_load_all_item_list";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_load_all_item_list_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_load_all_item_list_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// Has the same layout as v3_load_item_list_R but is tied to its own response command id.
		/// </summary>
		public class v3_load_all_item_list_R : GssProtocolBase
		{
			public byte success;
			public short num;
			public GameConnectProt.v3_item_save_data[] item_array;
			public v3_load_all_item_list_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_LOAD_ALL_ITEM_LIST_RESPONSE)
			{
			}
			/// <summary>
			/// Behaves like the other item array helper: it creates a new array with a fresh object
			/// in each slot.
			/// </summary>
			public void make_item_array(int count)
			{
				this.item_array = new GameConnectProt.v3_item_save_data[count];
				for (int i = 0; i < count; i++)
				{
					this.item_array[i] = new GameConnectProt.v3_item_save_data();
				}
			}
		}

		/// <summary>
		/// Sends a short type along with user_id. The reply is a list of tutorial process records.
		/// </summary>
		public class v3_get_tutorial_process_Q : GssProtocolBase
		{
			public int user_id;
			public short type;
			public v3_get_tutorial_process_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_TUTORIAL_PROCESS_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "v3_get_tutorial_process";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_tutorial_process_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_tutorial_process_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// num is a short, and the array length comes from make_v3_tutorial_process_data_array.
		/// </summary>
		public class v3_get_tutorial_process_R : GssProtocolBase
		{
			public byte success;
			public short num;
			public GameConnectProt.v3_tutorial_process_data[] v3_tutorial_process_data_array;
			public v3_get_tutorial_process_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_TUTORIAL_PROCESS_RESPONSE)
			{
			}
			/// <summary>
			/// Creates count new v3_tutorial_process_data instances. A negative count throws
			/// OverflowException before anything is assigned.
			/// </summary>
			public void make_v3_tutorial_process_data_array(int count)
			{
				this.v3_tutorial_process_data_array = new GameConnectProt.v3_tutorial_process_data[count];
				for (int i = 0; i < count; i++)
				{
					this.v3_tutorial_process_data_array[i] = new GameConnectProt.v3_tutorial_process_data();
				}
			}
		}

		/// <summary>
		/// Sends a short type, a short tutorial_number and an int number, along with user_id and
		/// ticket_id.
		/// </summary>
		public class v3_tutorial_process_Q : GssProtocolBase
		{
			public int user_id;
			public string ticket_id;
			public short type;
			public short tutorial_number;
			public int number;
			public v3_tutorial_process_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_TUTORIAL_PROCESS_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "v3_tutorial_process";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_tutorial_process_Request(pDat, off, size, this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_tutorial_process_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// Only a success byte is returned.
		/// </summary>
		public class v3_tutorial_process_R : GssProtocolBase
		{
			public byte success;
			public v3_tutorial_process_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_TUTORIAL_PROCESS_RESPONSE)
			{
			}
		}

		public partial class v3_get_master_unit_ace_Q : GssProtocolBase
		{
			/// <summary>
			/// num is an int here, unlike the short num of the item, unit and character requests.
			/// No allocation helper for id_array is declared alongside these two fields.
			/// </summary>
			public int num;
			public string[] id_array;
		}
	}
}
