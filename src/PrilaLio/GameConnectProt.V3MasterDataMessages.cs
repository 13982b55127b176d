/*
 * Defines paired request and response message classes for master data, player data, banner data
 * and scenario start and end calls. Each request class passes its command id to GssProtocolBase
 * and returns a fixed endpoint string from connect_getURL. It hands the buffer, offset and size to
 * a static GameConnectProt codec. connectParam_req passes this request instance to the codec, and
 * connectParam_res gets a new response object back from it. Response classes hold a success byte,
 * a count and arrays sized through make_ methods that construct every slot. Counts and arrays are
 * separate fields, and no make_ method writes a count.
 */
using UnityEngine;
namespace PrilaLio
{
	public partial class GameConnectProt : MonoBehaviour
	{
		public partial class v3_get_master_unit_ace_Q : GameConnect.GssProtocolBase
		{
			/// <summary>
			/// Binds this request to the unit-ace request command id. The response class below
			/// passes the matching _RESPONSE id, and every other request and response pair here
			/// follows the same rule.
			/// </summary>
			public v3_get_master_unit_ace_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_MASTER_UNIT_ACE_REQUEST)
			{
			}
			/// <summary>
			/// Allocates id_array with count entries that all start null; nothing here fills them.
			/// Calling it again replaces the earlier array rather than resizing it. A count of 0
			/// gives an empty, non-null array, and a negative count makes the array creation throw
			/// OverflowException.
			/// </summary>
			public void make_id_array(int count)
			{
				this.id_array = new string[count];
			}
			/// <summary>
			/// Endpoint name for this call. Each request class here returns its own literal, which
			/// matches the lower-case form of its command id.
			/// </summary>
			protected override string connect_getURL()
			{
				return "v3_get_master_unit_ace";
			}
			/// <summary>
			/// The static codec gets the buffer, offset and size unchanged, together with this
			/// instance, so every field set on the request is visible to it. Its int result goes
			/// straight back to the base class.
			/// </summary>
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_master_unit_ace_Request(pDat, off, size, this);
			}
			/// <summary>
			/// The static codec builds and returns the response object, and this request is not
			/// filled in. Callers get the parsed data from the return value, typed as
			/// GssProtocolBase.
			/// </summary>
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_master_unit_ace_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// Result holder for the unit-ace lookup. make_unit_master sizes unit_master but leaves num
		/// alone, so num and unit_master.Length can differ unless whoever fills this object sets
		/// both.
		/// </summary>
		public class v3_get_master_unit_ace_R : GameConnect.GssProtocolBase
		{
			public byte success;
			public int num;
			public GameConnectProt.v3_unit_base_param_ace[] unit_master;
			public v3_get_master_unit_ace_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_MASTER_UNIT_ACE_RESPONSE)
			{
			}
			/// <summary>
			/// Allocates the array and then constructs each element, so code that fills
			/// unit_master[i] never meets a null slot. For count 3, the array holds three distinct
			/// default objects. A second call drops the earlier objects along with the old array.
			/// </summary>
			public void make_unit_master(int count)
			{
				this.unit_master = new GameConnectProt.v3_unit_base_param_ace[count];
				for (int i = 0; i < count; i++)
				{
					this.unit_master[i] = new GameConnectProt.v3_unit_base_param_ace();
				}
			}
		}
		/// <summary>
		/// Follows the unit-ace request pattern. num and id_array are declared in this class and
		/// set independently, since make_id_array does not touch num.
		/// </summary>
		public class v3_get_master_character_ace_Q : GameConnect.GssProtocolBase
		{
			public int num;
			public string[] id_array;
			public v3_get_master_character_ace_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_MASTER_CHARACTER_ACE_REQUEST)
			{
			}
			/// <summary>
			/// Entries start null. The array length comes only from count and is not checked
			/// against num.
			/// </summary>
			public void make_id_array(int count)
			{
				this.id_array = new string[count];
			}
			protected override string connect_getURL()
			{
				return "v3_get_master_character_ace";
			}
			/// <summary>
			/// Serialization sees num and id_array exactly as the caller left them.
			/// </summary>
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_master_character_ace_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_master_character_ace_Response(pDat, off, size);
			}
		}
		public class v3_get_master_character_ace_R : GameConnect.GssProtocolBase
		{
			public byte success;
			public int num;
			public GameConnectProt.v3_character_base_param_ace[] character_master;
			public v3_get_master_character_ace_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_MASTER_CHARACTER_ACE_RESPONSE)
			{
			}
			/// <summary>
			/// Every slot gets its own new instance, so changing one entry never affects another.
			/// </summary>
			public void make_character_master(int count)
			{
				this.character_master = new GameConnectProt.v3_character_base_param_ace[count];
				for (int i = 0; i < count; i++)
				{
					this.character_master[i] = new GameConnectProt.v3_character_base_param_ace();
				}
			}
		}
		/// <summary>
		/// Requests core master data by id. The response element type is v3_core_base_param, which
		/// has no ace suffix, unlike the unit and character responses.
		/// </summary>
		public class v3_get_master_core_ace_Q : GameConnect.GssProtocolBase
		{
			public int num;
			public string[] id_array;
			public v3_get_master_core_ace_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_MASTER_CORE_ACE_REQUEST)
			{
			}
			public void make_id_array(int count)
			{
				this.id_array = new string[count];
			}
			protected override string connect_getURL()
			{
				return "v3_get_master_core_ace";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_master_core_ace_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_master_core_ace_Response(pDat, off, size);
			}
		}
		public class v3_get_master_core_ace_R : GameConnect.GssProtocolBase
		{
			public byte success;
			public int num;
			public GameConnectProt.v3_core_base_param[] core_master;
			public v3_get_master_core_ace_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_MASTER_CORE_ACE_RESPONSE)
			{
			}
			/// <summary>
			/// A count of 0 yields an empty, non-null core_master, so a response with no entries
			/// can still be looped over without a null check.
			/// </summary>
			public void make_core_master(int count)
			{
				this.core_master = new GameConnectProt.v3_core_base_param[count];
				for (int i = 0; i < count; i++)
				{
					this.core_master[i] = new GameConnectProt.v3_core_base_param();
				}
			}
		}
		/// <summary>
		/// Carries user_id in addition to num and id_array. The codec reads all three from this
		/// instance.
		/// </summary>
		public class v3_get_master_scenario_info_Q : GameConnect.GssProtocolBase
		{
			public int num;
			public string[] id_array;
			public int user_id;
			public v3_get_master_scenario_info_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_MASTER_SCENARIO_INFO_REQUEST)
			{
			}
			public void make_id_array(int count)
			{
				this.id_array = new string[count];
			}
			protected override string connect_getURL()
			{
				return "v3_get_master_scenario_info";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_master_scenario_info_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_master_scenario_info_Response(pDat, off, size);
			}
		}
		public class v3_get_master_scenario_info_R : GameConnect.GssProtocolBase
		{
			public byte success;
			public int num;
			public GameConnectProt.v3_scenario_info_base_param[] scenario_info_master;
			public v3_get_master_scenario_info_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_MASTER_SCENARIO_INFO_RESPONSE)
			{
			}
			/// <summary>
			/// Constructs each v3_scenario_info_base_param up front. The same element type is used
			/// by the all-scenario response further down.
			/// </summary>
			public void make_scenario_info_master(int count)
			{
				this.scenario_info_master = new GameConnectProt.v3_scenario_info_base_param[count];
				for (int i = 0; i < count; i++)
				{
					this.scenario_info_master[i] = new GameConnectProt.v3_scenario_info_base_param();
				}
			}
		}
		/// <summary>
		/// Requests the full unit-ace list without ids. dummy is this class's only field and
		/// reaches the codec through this instance.
		/// </summary>
		public class v3_get_all_master_unit_ace_Q : GameConnect.GssProtocolBase
		{
			public byte dummy;
			public v3_get_all_master_unit_ace_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_ALL_MASTER_UNIT_ACE_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "v3_get_all_master_unit_ace";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_all_master_unit_ace_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_all_master_unit_ace_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// Uses the same element type as the per-id unit-ace response, so entries from either call
		/// have the same shape.
		/// </summary>
		public class v3_get_all_master_unit_ace_R : GameConnect.GssProtocolBase
		{
			public byte success;
			public int num;
			public GameConnectProt.v3_unit_base_param_ace[] unit_master;
			public v3_get_all_master_unit_ace_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_ALL_MASTER_UNIT_ACE_RESPONSE)
			{
			}
			public void make_unit_master(int count)
			{
				this.unit_master = new GameConnectProt.v3_unit_base_param_ace[count];
				for (int i = 0; i < count; i++)
				{
					this.unit_master[i] = new GameConnectProt.v3_unit_base_param_ace();
				}
			}
		}
		/// <summary>
		/// Declares num but no id list, and nothing in this class assigns num, so it stays 0 unless
		/// a caller sets it.
		/// </summary>
		public class v3_get_all_master_character_ace_Q : GameConnect.GssProtocolBase
		{
			public int num;
			public v3_get_all_master_character_ace_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_ALL_MASTER_CHARACTER_ACE_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "v3_get_all_master_character_ace";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_all_master_character_ace_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_all_master_character_ace_Response(pDat, off, size);
			}
		}
		public class v3_get_all_master_character_ace_R : GameConnect.GssProtocolBase
		{
			public byte success;
			public int num;
			public GameConnectProt.v3_character_base_param_ace[] character_master;
			public v3_get_all_master_character_ace_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_ALL_MASTER_CHARACTER_ACE_RESPONSE)
			{
			}
			/// <summary>
			/// Same allocation rule as the per-id character response: count fresh elements, and num
			/// stays untouched.
			/// </summary>
			public void make_character_master(int count)
			{
				this.character_master = new GameConnectProt.v3_character_base_param_ace[count];
				for (int i = 0; i < count; i++)
				{
					this.character_master[i] = new GameConnectProt.v3_character_base_param_ace();
				}
			}
		}
		/// <summary>
		/// Like the all-character request, num is the only field and is left for the caller to set.
		/// </summary>
		public class v3_get_all_master_core_ace_Q : GameConnect.GssProtocolBase
		{
			public int num;
			public v3_get_all_master_core_ace_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_ALL_MASTER_CORE_ACE_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "v3_get_all_master_core_ace";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_all_master_core_ace_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_all_master_core_ace_Response(pDat, off, size);
			}
		}
		public class v3_get_all_master_core_ace_R : GameConnect.GssProtocolBase
		{
			public byte success;
			public int num;
			public GameConnectProt.v3_core_base_param[] core_master;
			public v3_get_all_master_core_ace_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_ALL_MASTER_CORE_ACE_RESPONSE)
			{
			}
			/// <summary>
			/// A negative count makes the array creation throw before any element is built.
			/// </summary>
			public void make_core_master(int count)
			{
				this.core_master = new GameConnectProt.v3_core_base_param[count];
				for (int i = 0; i < count; i++)
				{
					this.core_master[i] = new GameConnectProt.v3_core_base_param();
				}
			}
		}
		/// <summary>
		/// The only request data is user_id. The response element type matches the per-id scenario
		/// info response.
		/// </summary>
		public class v3_get_all_master_scenario_info_Q : GameConnect.GssProtocolBase
		{
			public int user_id;
			public v3_get_all_master_scenario_info_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_ALL_MASTER_SCENARIO_INFO_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "v3_get_all_master_scenario_info";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_all_master_scenario_info_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_all_master_scenario_info_Response(pDat, off, size);
			}
		}
		public class v3_get_all_master_scenario_info_R : GameConnect.GssProtocolBase
		{
			public byte success;
			public int num;
			public GameConnectProt.v3_scenario_info_base_param[] scenario_info_master;
			public v3_get_all_master_scenario_info_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_ALL_MASTER_SCENARIO_INFO_RESPONSE)
			{
			}
			/// <summary>
			/// Replaces scenario_info_master and constructs each slot. num is not updated.
			/// </summary>
			public void make_scenario_info_master(int count)
			{
				this.scenario_info_master = new GameConnectProt.v3_scenario_info_base_param[count];
				for (int i = 0; i < count; i++)
				{
					this.scenario_info_master[i] = new GameConnectProt.v3_scenario_info_base_param();
				}
			}
		}
		/// <summary>
		/// Sends ids as appli_item_id rather than id_array, together with user_id and num.
		/// </summary>
		public class v3_get_arouse_data_ace_Q : GameConnect.GssProtocolBase
		{
			public int user_id;
			public int num;
			public string[] appli_item_id;
			public v3_get_arouse_data_ace_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_AROUSE_DATA_ACE_REQUEST)
			{
			}
			/// <summary>
			/// Allocates appli_item_id with null entries. The count is independent of num.
			/// </summary>
			public void make_appli_item_id(int count)
			{
				this.appli_item_id = new string[count];
			}
			protected override string connect_getURL()
			{
				return "v3_get_arouse_data_ace";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_arouse_data_ace_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_arouse_data_ace_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// The arouse response uses the same success, num and array layout as the master-data
		/// responses, with v3_arouse_data elements.
		/// </summary>
		public class v3_get_arouse_data_ace_R : GameConnect.GssProtocolBase
		{
			public byte success;
			public int num;
			public GameConnectProt.v3_arouse_data[] arouse_data;
			public v3_get_arouse_data_ace_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_AROUSE_DATA_ACE_RESPONSE)
			{
			}
			/// <summary>
			/// Fills every arouse_data slot with a new v3_arouse_data, so indexed writes never hit
			/// null.
			/// </summary>
			public void make_arouse_data(int count)
			{
				this.arouse_data = new GameConnectProt.v3_arouse_data[count];
				for (int i = 0; i < count; i++)
				{
					this.arouse_data[i] = new GameConnectProt.v3_arouse_data();
				}
			}
		}
		/// <summary>
		/// user_id is the only request field.
		/// </summary>
		public class v3_get_create_data_ace_Q : GameConnect.GssProtocolBase
		{
			public int user_id;
			public v3_get_create_data_ace_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_CREATE_DATA_ACE_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "v3_get_create_data_ace";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_create_data_ace_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_create_data_ace_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// Holds two independent lists with separate counts: user_ace_create_cookbook_id_num pairs
		/// with the id strings, and create_num pairs with create_data.
		/// </summary>
		public class v3_get_create_data_ace_R : GameConnect.GssProtocolBase
		{
			public byte success;
			public int user_ace_create_cookbook_id_num;
			public string[] user_ace_create_cookbook_id_array;
			public int create_num;
			public GameConnectProt.v3_create_data[] create_data;
			public v3_get_create_data_ace_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_CREATE_DATA_ACE_RESPONSE)
			{
			}
			/// <summary>
			/// These entries start null, unlike create_data, whose elements make_create_data
			/// constructs. Neither method writes its matching count field.
			/// </summary>
			public void make_user_ace_create_cookbook_id_array(int count)
			{
				this.user_ace_create_cookbook_id_array = new string[count];
			}
			/// <summary>
			/// For count 2, create_data holds two new v3_create_data objects. The cookbook id array
			/// is left as it was.
			/// </summary>
			public void make_create_data(int count)
			{
				this.create_data = new GameConnectProt.v3_create_data[count];
				for (int i = 0; i < count; i++)
				{
					this.create_data[i] = new GameConnectProt.v3_create_data();
				}
			}
		}
		/// <summary>
		/// Looks up item master entries by id with the same num and id_array pairing as the other
		/// per-id requests.
		/// </summary>
		public class v3_get_master_item_Q : GameConnect.GssProtocolBase
		{
			public int num;
			public string[] id_array;
			public v3_get_master_item_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_MASTER_ITEM_REQUEST)
			{
			}
			public void make_id_array(int count)
			{
				this.id_array = new string[count];
			}
			protected override string connect_getURL()
			{
				return "v3_get_master_item";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_master_item_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_master_item_Response(pDat, off, size);
			}
		}
		public class v3_get_master_item_R : GameConnect.GssProtocolBase
		{
			public byte success;
			public int num;
			public GameConnectProt.v3_item_base_param[] item_master;
			public v3_get_master_item_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_MASTER_ITEM_RESPONSE)
			{
			}
			/// <summary>
			/// Builds count new v3_item_base_param objects. The all-item response below uses the
			/// same element type.
			/// </summary>
			public void make_item_master(int count)
			{
				this.item_master = new GameConnectProt.v3_item_base_param[count];
				for (int i = 0; i < count; i++)
				{
					this.item_master[i] = new GameConnectProt.v3_item_base_param();
				}
			}
		}
		/// <summary>
		/// Parameterless all-item request. dummy is the only field the codec can read.
		/// </summary>
		public class v3_get_all_master_item_Q : GameConnect.GssProtocolBase
		{
			public byte dummy;
			public v3_get_all_master_item_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_ALL_MASTER_ITEM_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "v3_get_all_master_item";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_all_master_item_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_all_master_item_Response(pDat, off, size);
			}
		}
		public class v3_get_all_master_item_R : GameConnect.GssProtocolBase
		{
			public byte success;
			public int num;
			public GameConnectProt.v3_item_base_param[] item_master;
			public v3_get_all_master_item_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_ALL_MASTER_ITEM_RESPONSE)
			{
			}
			/// <summary>
			/// Same allocation as the per-id item response, so both paths give item_master with no
			/// null slots.
			/// </summary>
			public void make_item_master(int count)
			{
				this.item_master = new GameConnectProt.v3_item_base_param[count];
				for (int i = 0; i < count; i++)
				{
					this.item_master[i] = new GameConnectProt.v3_item_base_param();
				}
			}
		}
		/// <summary>
		/// Banner request with no input beyond dummy.
		/// </summary>
		public class v3_get_base_banner_data_Q : GameConnect.GssProtocolBase
		{
			public byte dummy;
			public v3_get_base_banner_data_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_BASE_BANNER_DATA_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "v3_get_base_banner_data";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_base_banner_data_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_base_banner_data_Response(pDat, off, size);
			}
		}
		public class v3_get_base_banner_data_R : GameConnect.GssProtocolBase
		{
			public byte success;
			public int num;
			public GameConnectProt.v3_base_banner_data[] base_banner_data;
			public v3_get_base_banner_data_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_BASE_BANNER_DATA_RESPONSE)
			{
			}
			/// <summary>
			/// Each v3_base_banner_data slot is constructed at allocation time.
			/// base_banner_data.Length matches count, not num.
			/// </summary>
			public void make_base_banner_data(int count)
			{
				this.base_banner_data = new GameConnectProt.v3_base_banner_data[count];
				for (int i = 0; i < count; i++)
				{
					this.base_banner_data[i] = new GameConnectProt.v3_base_banner_data();
				}
			}
		}
		/// <summary>
		/// Requests weapon animation data by id, following the per-id request pattern.
		/// </summary>
		public class v3_get_master_weapon_animation_Q : GameConnect.GssProtocolBase
		{
			public int num;
			public string[] id_array;
			public v3_get_master_weapon_animation_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_MASTER_WEAPON_ANIMATION_REQUEST)
			{
			}
			public void make_id_array(int count)
			{
				this.id_array = new string[count];
			}
			protected override string connect_getURL()
			{
				return "v3_get_master_weapon_animation";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_master_weapon_animation_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_master_weapon_animation_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// Elements are v3_weapon_animation_data, held in the field special_weapon_master.
		/// </summary>
		public class v3_get_master_weapon_animation_R : GameConnect.GssProtocolBase
		{
			public byte success;
			public int num;
			public GameConnectProt.v3_weapon_animation_data[] special_weapon_master;
			public v3_get_master_weapon_animation_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_MASTER_WEAPON_ANIMATION_RESPONSE)
			{
			}
			/// <summary>
			/// Allocates and constructs count animation entries, replacing any earlier array.
			/// </summary>
			public void make_special_weapon_master(int count)
			{
				this.special_weapon_master = new GameConnectProt.v3_weapon_animation_data[count];
				for (int i = 0; i < count; i++)
				{
					this.special_weapon_master[i] = new GameConnectProt.v3_weapon_animation_data();
				}
			}
		}
		/// <summary>
		/// Parameterless request whose response carries no list.
		/// </summary>
		public class v3_get_app_data_check_Q : GameConnect.GssProtocolBase
		{
			public byte dummy;
			public v3_get_app_data_check_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_APP_DATA_CHECK_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "v3_get_app_data_check";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_app_data_check_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_app_data_check_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// Returns only success and an int revision. There is no count or array, so no make_ method
		/// exists here.
		/// </summary>
		public class v3_get_app_data_check_R : GameConnect.GssProtocolBase
		{
			public byte success;
			public int revision;
			public v3_get_app_data_check_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_APP_DATA_CHECK_RESPONSE)
			{
			}
		}
		/// <summary>
		/// dummy is the only field. The response gets its list through make_deathblow_data.
		/// </summary>
		public class v3_get_all_deathblow_data_Q : GameConnect.GssProtocolBase
		{
			public byte dummy;
			public v3_get_all_deathblow_data_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_ALL_DEATHBLOW_DATA_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "v3_get_all_deathblow_data";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_all_deathblow_data_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_all_deathblow_data_Response(pDat, off, size);
			}
		}
		public class v3_get_all_deathblow_data_R : GameConnect.GssProtocolBase
		{
			public byte success;
			public int num;
			public GameConnectProt.v3_deathblow_data[] deathblow_data;
			public v3_get_all_deathblow_data_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_ALL_DEATHBLOW_DATA_RESPONSE)
			{
			}
			/// <summary>
			/// Every deathblow_data slot is a new instance. num stays as set by whoever fills the
			/// object.
			/// </summary>
			public void make_deathblow_data(int count)
			{
				this.deathblow_data = new GameConnectProt.v3_deathblow_data[count];
				for (int i = 0; i < count; i++)
				{
					this.deathblow_data[i] = new GameConnectProt.v3_deathblow_data();
				}
			}
		}
		/// <summary>
		/// Same dummy-only request shape as the deathblow request, with its own endpoint and
		/// command id.
		/// </summary>
		public class v3_get_all_ability_data_Q : GameConnect.GssProtocolBase
		{
			public byte dummy;
			public v3_get_all_ability_data_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_ALL_ABILITY_DATA_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "v3_get_all_ability_data";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_all_ability_data_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_all_ability_data_Response(pDat, off, size);
			}
		}
		public class v3_get_all_ability_data_R : GameConnect.GssProtocolBase
		{
			public byte success;
			public int num;
			public GameConnectProt.v3_ability_data[] ability_data;
			public v3_get_all_ability_data_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_ALL_ABILITY_DATA_RESPONSE)
			{
			}
			/// <summary>
			/// Allocates ability_data and constructs each element. A count of 0 gives an empty
			/// array.
			/// </summary>
			public void make_ability_data(int count)
			{
				this.ability_data = new GameConnectProt.v3_ability_data[count];
				for (int i = 0; i < count; i++)
				{
					this.ability_data[i] = new GameConnectProt.v3_ability_data();
				}
			}
		}
		/// <summary>
		/// dummy-only request with its own endpoint and command id.
		/// </summary>
		public class v3_get_all_suicide_data_Q : GameConnect.GssProtocolBase
		{
			public byte dummy;
			public v3_get_all_suicide_data_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_ALL_SUICIDE_DATA_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "v3_get_all_suicide_data";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_all_suicide_data_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_all_suicide_data_Response(pDat, off, size);
			}
		}
		public class v3_get_all_suicide_data_R : GameConnect.GssProtocolBase
		{
			public byte success;
			public int num;
			public GameConnectProt.v3_suicide_data[] suicide_data;
			public v3_get_all_suicide_data_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_ALL_SUICIDE_DATA_RESPONSE)
			{
			}
			/// <summary>
			/// Constructs each v3_suicide_data slot up front, so every index is usable after the
			/// call.
			/// </summary>
			public void make_suicide_data(int count)
			{
				this.suicide_data = new GameConnectProt.v3_suicide_data[count];
				for (int i = 0; i < count; i++)
				{
					this.suicide_data[i] = new GameConnectProt.v3_suicide_data();
				}
			}
		}
		/// <summary>
		/// dummy-only request for the fulltime skill list.
		/// </summary>
		public class v3_get_all_fulltime_skill_data_Q : GameConnect.GssProtocolBase
		{
			public byte dummy;
			public v3_get_all_fulltime_skill_data_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_ALL_FULLTIME_SKILL_DATA_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "v3_get_all_fulltime_skill_data";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_all_fulltime_skill_data_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_all_fulltime_skill_data_Response(pDat, off, size);
			}
		}
		public class v3_get_all_fulltime_skill_data_R : GameConnect.GssProtocolBase
		{
			public byte success;
			public int num;
			public GameConnectProt.v3_fulltime_skill_data[] fulltime_skill_data;
			public v3_get_all_fulltime_skill_data_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_ALL_FULLTIME_SKILL_DATA_RESPONSE)
			{
			}
			/// <summary>
			/// Fills fulltime_skill_data with count new elements and leaves num unchanged.
			/// </summary>
			public void make_fulltime_skill_data(int count)
			{
				this.fulltime_skill_data = new GameConnectProt.v3_fulltime_skill_data[count];
				for (int i = 0; i < count; i++)
				{
					this.fulltime_skill_data[i] = new GameConnectProt.v3_fulltime_skill_data();
				}
			}
		}
		/// <summary>
		/// Unlike the other all-data requests, this one sends user_id instead of dummy.
		/// </summary>
		public class v3_get_all_weapon_data_Q : GameConnect.GssProtocolBase
		{
			public int user_id;
			public v3_get_all_weapon_data_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_ALL_WEAPON_DATA_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "v3_get_all_weapon_data";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_all_weapon_data_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_get_all_weapon_data_Response(pDat, off, size);
			}
		}
		public class v3_get_all_weapon_data_R : GameConnect.GssProtocolBase
		{
			public byte success;
			public int num;
			public GameConnectProt.v3_weapon_data_ace[] weapon_data_ace;
			public v3_get_all_weapon_data_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_GET_ALL_WEAPON_DATA_RESPONSE)
			{
			}
			/// <summary>
			/// Elements are v3_weapon_data_ace. Each slot is a new object, and num is not written.
			/// </summary>
			public void make_weapon_data_ace(int count)
			{
				this.weapon_data_ace = new GameConnectProt.v3_weapon_data_ace[count];
				for (int i = 0; i < count; i++)
				{
					this.weapon_data_ace[i] = new GameConnectProt.v3_weapon_data_ace();
				}
			}
		}
		/// <summary>
		/// Sends player, cost and multiplay details in one request. use_en is an int while now_en
		/// is a short, so values stored in now_en are limited to the short range.
		/// </summary>
		public class v3_scenario_start_Q : GameConnect.GssProtocolBase
		{
			public int user_id;
			public string ticket_id;
			public int use_en;
			public string scenario_id;
			public short now_en;
			public int friend_id;
			public byte play_mode;
			public string force_id;
			public string multiplay_room_id;
			public string multiplay_room_name;
			public int multiplay_host_user_id;
			/// <summary>
			/// A byte count, so it can describe 0 to 255 ids. multiplay_user_ids is sized
			/// separately.
			/// </summary>
			public byte multiplay_user_num;
			public int[] multiplay_user_ids;
			public v3_scenario_start_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_SCENARIO_START_REQUEST)
			{
			}
			/// <summary>
			/// Creates an int array whose entries start at 0 rather than null. multiplay_user_num
			/// is not updated, so the caller sets both.
			/// </summary>
			public void make_multiplay_user_ids(int count)
			{
				this.multiplay_user_ids = new int[count];
			}
			protected override string connect_getURL()
			{
				return "v3_scenario_start";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_scenario_start_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return GameConnectProt.gameConnect_v3_scenario_start_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// master_num is a short and pairs only with battle_master. bp_data has no count field.
		/// </summary>
		public class v3_scenario_start_R : GameConnect.GssProtocolBase
		{
			public byte success;
			public short master_num;
			public GameConnectProt.v3_battle_base_param[] battle_master;
			public GameConnectProt.v3_bp_data[] bp_data;
			/// <summary>
			/// Construction always builds bp_data with one element, so bp_data[0] exists before any
			/// decoding. A later make_bp_data call replaces that array.
			/// </summary>
			public v3_scenario_start_R() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_SCENARIO_START_RESPONSE)
			{
				this.make_bp_data(1);
			}
			/// <summary>
			/// Creates count new v3_battle_base_param objects. master_num is not written, so it can
			/// differ from battle_master.Length.
			/// </summary>
			public void make_battle_master(int count)
			{
				this.battle_master = new GameConnectProt.v3_battle_base_param[count];
				for (int i = 0; i < count; i++)
				{
					this.battle_master[i] = new GameConnectProt.v3_battle_base_param();
				}
			}
			/// <summary>
			/// The constructor calls this with 1. Calling it with another count swaps in a fresh
			/// array and discards the original element.
			/// </summary>
			public void make_bp_data(int count)
			{
				this.bp_data = new GameConnectProt.v3_bp_data[count];
				for (int i = 0; i < count; i++)
				{
					this.bp_data[i] = new GameConnectProt.v3_bp_data();
				}
			}
		}
		public partial class v3_scenario_end_Q : GameConnect.GssProtocolBase
		{
			public int user_id;
			public string ticket_id;
			public byte clear;
			public string scenario_id;
			/// <summary>
			/// Each list in this request is preceded by a byte count holding 0 to 255, so an array
			/// longer than 255 entries cannot be matched by its count.
			/// </summary>
			public byte update_unit_num;
			public GameConnectProt.unit_save_data[] update_unit_array;
			public byte update_ship_num;
			public GameConnectProt.battle_ship_save_data[] update_ship_array;
			public byte update_character_num;
			public GameConnectProt.character_save_data[] update_character_array;
			public byte lost_item_num;
			public string[] lost_item_id;
			/// <summary>
			/// item_id has no count field of its own. The constructor sets it up through
			/// make_item_id.
			/// </summary>
			public string[] item_id;
			public byte force_num;
			public GameConnectProt.v3_force_save_data_ace[] force;
			public int time;
			public short break_num;
			public int break_time;
			public int damage;
			public int damage_num;
			public byte os_type;
			public byte command_id_array_num;
			public int[] command_id_array;
			public byte drop_trophy_pos_id_num;
			public string[] drop_trophy_pos_id;
			public string check_sum;
			public string multiplay_room_id;
			public string multiplay_room_name;
			public int multiplay_host_user_id;
			public byte multiplay_user_num;
			public int[] multiplay_user_ids;
			/// <summary>
			/// Calls make_item_id with a count of 4 during construction. The other arrays declared
			/// here have no initializers and stay null until assigned.
			/// </summary>
			public v3_scenario_end_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_V3_SCENARIO_END_REQUEST)
			{
				this.make_item_id(4);
			}
			/// <summary>
			/// Constructs each unit_save_data slot. update_unit_num is not written, and a count
			/// above 255 still builds the array even though the byte count cannot represent it.
			/// </summary>
			public void make_update_unit_array(int count)
			{
				this.update_unit_array = new GameConnectProt.unit_save_data[count];
				for (int i = 0; i < count; i++)
				{
					this.update_unit_array[i] = new GameConnectProt.unit_save_data();
				}
			}
			/// <summary>
			/// Same rule for ships: count new battle_ship_save_data objects, with update_ship_num
			/// left for the caller to set.
			/// </summary>
			public void make_update_ship_array(int count)
			{
				this.update_ship_array = new GameConnectProt.battle_ship_save_data[count];
				for (int i = 0; i < count; i++)
				{
					this.update_ship_array[i] = new GameConnectProt.battle_ship_save_data();
				}
			}
		}
	}
}
