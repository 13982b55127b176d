/*
 * Declares the message types the game client sends and receives through GssProtocolBase. The first
 * group holds plain data records for scenario, battle, item, crafting, weapon, skill and tutorial
 * parameters. The second holds paired request (_Q) and response (_R) classes for version checks,
 * login, account setup and loading saved data. Every class passes its own GAMECONNECT_CMDID to the
 * base constructor. Each request class overrides three hooks: one returns a bare endpoint name,
 * and the other two hand the byte buffer to the matching gameConnect_*_Request or
 * gameConnect_*_Response method of the enclosing GameConnectProt. An array field stays null until
 * a constructor or a make_ method allocates it, and each make_ call replaces the whole array.
 */
using UnityEngine;
using System.Xml.Serialization;
using PrilaLio.GameConnect;

namespace PrilaLio {
public partial class GameConnectProt : MonoBehaviour {

    /// <summary>
    /// Scenario record whose constructor allocates coordinate with two slots. The four reward
    /// arrays stay null until their make_ methods run, and indexing them before that throws
    /// NullReferenceException.
    /// </summary>
    public class v3_scenario_info_base_param : GssProtocolBase {
        public v3_scenario_info_base_param() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_SCENARIO_INFO_BASE_PARAM_STRUCT ) {
			make_coordinate(2);

        }

		/// <summary>
		/// Replaces coordinate with a new zeroed array of count shorts, which discards any values
		/// set earlier. A count of 0 gives an empty array, and a negative count throws
		/// OverflowException, as with every make_ method here.
		/// </summary>
		public void make_coordinate( int count  ) {
			coordinate = new short[count];
		}

		/// <summary>
		/// New elements start as null, not as empty strings. The short arrays made by the
		/// neighbouring methods start at 0 instead.
		/// </summary>
		public void make_command_clear_reward_array( int count  ) {
			command_clear_reward_array = new string[count];
		}

		public void make_command_clear_reward_item_num_array( int count  ) {
			command_clear_reward_item_num_array = new short[count];
		}

		public void make_first_clear_reward_array( int count  ) {
			first_clear_reward_array = new string[count];
		}

		public void make_first_clear_reward_item_num_array( int count  ) {
			first_clear_reward_item_num_array = new short[count];
		}

		public string id;
		public string name;
		public short	map_id;
		public byte	series;
		/// <summary>
		/// After construction only indices 0 and 1 are valid, unless make_coordinate is called
		/// again with a different count.
		/// </summary>
		public short[] coordinate;
		public short	button_type;
		public string free_scenario_id1;
		public string free_scenario_id2;
		public short	en;
		public byte	location;
		public byte	type;
		public short	level;
		/// <summary>
		/// Plain byte: nothing in this class sets it from, or checks it against, the length of
		/// command_clear_reward_array or command_clear_reward_item_num_array. Those lengths come
		/// only from the counts the caller passes to the make_ methods. The same holds for
		/// first_clear_reward_num below.
		/// </summary>
		public byte	command_clear_reward_num;
		public string[] command_clear_reward_array;
		public short[] command_clear_reward_item_num_array;
		public int	command_clear_terms_array;
		public byte	first_clear_reward_num;
		public string[] first_clear_reward_array;
		public short[] first_clear_reward_item_num_array;
		public string end_time;
		public int	exp;
		public int	exp_multi;
		public int	capital;
		public int	capital_multi;
		public byte	three_way_type;
		public short	max_attack_power;
		public short	normal_attack_power;
		public short	max_dexterity;
		public short	normal_dexterity;
	}

    public class v3_option_part_base_param_ace : GssProtocolBase {
        public v3_option_part_base_param_ace() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_OPTION_PART_BASE_PARAM_ACE_STRUCT ) {
        }

		public int	appli_item_id;
		public string name;
		public string description;
		public byte	trade_flag;
		public int	disposal_price;
		public byte	destruction;
		public int	exp;
		public byte	limitbreak;
	}

    /// <summary>
    /// Record with no make_ methods. Its unit_id_array and item_id_array fields are declared as
    /// single strings, not arrays.
    /// </summary>
    public class v3_wake_base_param_ace : GssProtocolBase {
        public v3_wake_base_param_ace() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_WAKE_BASE_PARAM_ACE_STRUCT ) {
        }

		public int	appli_item_id;
		public string unit_id_array;
		public string item_id_array;
		public int	wake_unit_id;
		public byte	unit_lv;
	}

    /// <summary>
    /// Force record whose constructor pre-sizes all five of its array fields.
    /// </summary>
    public class v3_multi_force_info_ace : GssProtocolBase {
        public v3_multi_force_info_ace() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_MULTI_FORCE_INFO_ACE_STRUCT ) {
			// The three unit arrays get six slots each and the two character arrays get fifteen.
			// For example, index 5 is valid in unit_id_array, unit_level_array and
			// unit_option_part_id_array, and index 14 in both character arrays. This stays true
			// only until a make_ call resizes one array on its own.
			make_unit_id_array(6);
			make_unit_level_array(6);
			make_unit_option_part_id_array(6);
			make_character_id_array(15);
			make_character_exp_array(15);
        }

		/// <summary>
		/// Each of these make_ methods reallocates one array on its own. Resizing unit_id_array to
		/// 4 leaves unit_level_array at 6, so loops should bound by each array's own Length.
		/// </summary>
		public void make_unit_id_array( int count  ) {
			unit_id_array = new string[count];
		}

		public void make_unit_level_array( int count  ) {
			unit_level_array = new short[count];
		}

		public void make_unit_option_part_id_array( int count  ) {
			unit_option_part_id_array = new string[count];
		}

		public void make_character_id_array( int count  ) {
			character_id_array = new string[count];
		}

		public void make_character_exp_array( int count  ) {
			character_exp_array = new short[count];
		}

		public int	ship_id;
		public int	ship_level;
		/// <summary>
		/// Despite their names, ship_character_id_array and ship_character_exp_array are single
		/// values, a string and an int. Neither is touched by any make_ method.
		/// </summary>
		public string ship_character_id_array;
		public int	ship_character_exp_array;
		public int	ship_option_part_id;
		public string unit_id_ace;
		public string character_id_ace;
		public string[] unit_id_array;
		public short[] unit_level_array;
		public string[] unit_option_part_id_array;
		public string[] character_id_array;
		public short[] character_exp_array;
		public byte	rightness;
	}

    /// <summary>
    /// Battle placement record that carries both pos_id and appli_pos_id, plus enemy timing, a
    /// friendly position id and trophy settings.
    /// </summary>
    public class v3_battle_base_param : GssProtocolBase {
        public v3_battle_base_param() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_BATTLE_BASE_PARAM_STRUCT ) {
        }

		public string pos_id;
		public string appli_pos_id;
		public string camp;
		public byte	reinforcement;
		public short	arg1;
		public short	arg2;
		public byte	pos_x;
		public byte	pos_y;
		public byte	way;
		public byte	aggress;
		public string unit_id;
		public short	unit_level;
		public string option_part_id;
		public string character_id;
		public short	character_level;
		public int	enemy_wait_time;
		public byte	enemy_follow_target;
		public string friendly_appli_pos_id;
		public byte	trophy_type;
		public byte	trophy_appearance_rate;
	}

    /// <summary>
    /// Same layout as v3_battle_base_param, minus appli_pos_id, friendly_appli_pos_id and the two
    /// trophy fields. enemy_wait_time and enemy_follow_target appear here as npc_wait_time and
    /// npc_follow_target, under a different command id.
    /// </summary>
    public class v3_battle_base_npc_param : GssProtocolBase {
        public v3_battle_base_npc_param() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_BATTLE_BASE_NPC_PARAM_STRUCT ) {
        }

		public string pos_id;
		public string camp;
		public byte	reinforcement;
		public short	arg1;
		public short	arg2;
		public byte	pos_x;
		public byte	pos_y;
		public byte	way;
		public byte	aggress;
		public string unit_id;
		public short	unit_level;
		public string option_part_id;
		public string character_id;
		public short	character_level;
		public int	npc_wait_time;
		public byte	npc_follow_target;
	}

    public class v3_core_base_param : GssProtocolBase {
        public v3_core_base_param() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_CORE_BASE_PARAM_STRUCT ) {
        }

		public string core_id;
		public byte	core_type;
		public byte	core_wake_rank;
	}

    /// <summary>
    /// Item record with a string appli_item_id and an int num. v3_option_part_base_param_ace above
    /// holds appli_item_id as an int, so the two are not interchangeable without conversion.
    /// </summary>
    public class v3_item_data : GssProtocolBase {
        public v3_item_data() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_ITEM_DATA_STRUCT ) {
        }

		public string appli_item_id;
		public short	item_type;
		public int	num;
		public byte	new_flag;
	}

    public class v3_ace_material_data : GssProtocolBase {
        public v3_ace_material_data() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_ACE_MATERIAL_DATA_STRUCT ) {
        }

		public string user_item_id;
		public string appli_item_id;
		public int	num;
	}

    /// <summary>
    /// Carries only user_item_id, a subset of v3_ace_material_data's fields, under its own command
    /// id.
    /// </summary>
    public class v3_v2_ace_material_data : GssProtocolBase {
        public v3_v2_ace_material_data() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_V2_ACE_MATERIAL_DATA_STRUCT ) {
        }

		public string user_item_id;
	}

    /// <summary>
    /// Task record with two independently sized groups of arrays: materials (ids and use counts)
    /// and gains (ids, counts and user item ids). None of them is allocated by the constructor.
    /// </summary>
    public class v3_task_data : GssProtocolBase {
        public v3_task_data() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_TASK_DATA_STRUCT ) {
        }

		public void make_material_appli_item_id_array( int count  ) {
			material_appli_item_id_array = new string[count];
		}

		public void make_use_material_num_array( int count  ) {
			use_material_num_array = new short[count];
		}

		public void make_gaining_item_appli_item_id_array( int count  ) {
			gaining_item_appli_item_id_array = new string[count];
		}

		public void make_gaining_item_num_array( int count  ) {
			gaining_item_num_array = new short[count];
		}

		public void make_gaining_user_item_id_array( int count  ) {
			gaining_user_item_id_array = new string[count];
		}

		public string task_id;
		public byte	type;
		/// <summary>
		/// No code here ties material_array_num to the length of material_appli_item_id_array or
		/// use_material_num_array. A caller that sets it to 3 must still call both make_ methods
		/// with 3 for the arrays to match.
		/// </summary>
		public short	material_array_num;
		public string[] material_appli_item_id_array;
		public short[] use_material_num_array;
		/// <summary>
		/// Also a separate count: the three gaining arrays are each sized by their own make_ call,
		/// and nothing stops them from getting different lengths.
		/// </summary>
		public short	gaining_item_array_num;
		public string[] gaining_item_appli_item_id_array;
		public short[] gaining_item_num_array;
		public string[] gaining_user_item_id_array;
		public string end_time;
	}

    public class v3_bp_data : GssProtocolBase {
        public v3_bp_data() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_BP_DATA_STRUCT ) {
        }

		public short	bp_max;
		public short	bp_now;
		public string bp_max_time;
	}

    public class v3_scenario_command_data : GssProtocolBase {
        public v3_scenario_command_data() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_SCENARIO_COMMAND_DATA_STRUCT ) {
        }

		public int	scenario_command_id;
		public string appli_scenario_id;
		public int	command_id;
		public string command_description;
		public string time_limit;
		public string target_appli_item_id;
		public short	down_count;
		public string appli_item_id;
		public int	num;
		public short	order;
		public byte	active_flag;
	}

    /// <summary>
    /// Awakening recipe that maps before_appli_item_id to after_appli_item_id. It uses the same
    /// three-array material layout as v3_create_data, with material types held as bytes.
    /// </summary>
    public class v3_arouse_data : GssProtocolBase {
        public v3_arouse_data() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_AROUSE_DATA_STRUCT ) {
        }

		public void make_material_appli_item_id_array( int count  ) {
			material_appli_item_id_array = new string[count];
		}

		public void make_use_material_type_array( int count  ) {
			use_material_type_array = new byte[count];
		}

		public void make_use_material_num_array( int count  ) {
			use_material_num_array = new short[count];
		}

		public int	ace_awaking_cookbook_id;
		public byte	ace_type;
		public string before_appli_item_id;
		public string after_appli_item_id;
		public short	material_array_num;
		public string[] material_appli_item_id_array;
		public byte[] use_material_type_array;
		public short[] use_material_num_array;
		public int	capital;
	}

    /// <summary>
    /// Creation recipe with a single result appli_item_id and a create_time_sec duration field. Its
    /// material arrays behave like those in v3_arouse_data and stay null until allocated.
    /// </summary>
    public class v3_create_data : GssProtocolBase {
        public v3_create_data() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_CREATE_DATA_STRUCT ) {
        }

		public void make_material_appli_item_id_array( int count  ) {
			material_appli_item_id_array = new string[count];
		}

		public void make_use_material_type_array( int count  ) {
			use_material_type_array = new byte[count];
		}

		public void make_use_material_num_array( int count  ) {
			use_material_num_array = new short[count];
		}

		public int	ace_create_cookbook_id;
		public byte	ace_type;
		public string appli_item_id;
		public short	material_array_num;
		public string[] material_appli_item_id_array;
		public byte[] use_material_type_array;
		public short[] use_material_num_array;
		public int	create_time_sec;
		public int	capital;
	}

    /// <summary>
    /// Base item record whose ver_list is one string, not an array.
    /// </summary>
    public class v3_item_base_param : GssProtocolBase {
        public v3_item_base_param() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_ITEM_BASE_PARAM_STRUCT ) {
        }

		public string appli_item_id;
		public string name;
		public string description;
		public byte	trade_flag;
		public int	disposal_price;
		public string ver_list;
	}

    /// <summary>
    /// Banner record with start_time and end_time kept as strings. No parsing or ordering check
    /// happens in this class.
    /// </summary>
    public class v3_base_banner_data : GssProtocolBase {
        public v3_base_banner_data() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_BASE_BANNER_DATA_STRUCT ) {
        }

		public string bases_banner_id;
		public string appli_bases_banner_id;
		public short	banner_type;
		public string relation_id;
		public string add_path;
		public string url;
		public string end_time;
		public string start_time;
	}

    /// <summary>
    /// Weapon record whose only array, support_param_array, is an int array allocated by
    /// make_support_param_array.
    /// </summary>
    public class v3_special_weapon_data : GssProtocolBase {
        public v3_special_weapon_data() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_SPECIAL_WEAPON_DATA_STRUCT ) {
        }

		public void make_support_param_array( int count  ) {
			support_param_array = new int[count];
		}

		public string appli_item_id;
		public byte	series;
		public string weapon_name;
		public short	weapon_range;
		public short	weapon_category;
		public int	weapon_effect;
		public short	weapon_hit;
		public short	weapon_power;
		public short	weapon_reload;
		public byte	weapon_rank_id;
		public short	level;
		public int	support_type_id;
		public short	support_target_id;
		/// <summary>
		/// support_num and use_support_param are plain bytes. Neither is checked against
		/// support_param_array.Length, which comes only from the count passed to
		/// make_support_param_array.
		/// </summary>
		public byte	support_num;
		public byte	use_support_param;
		public int[] support_param_array;
		public string target_group_appli_item_id;
		public string weapon_group_appli_item_id;
	}

    public class v3_special_weapon_save_data : GssProtocolBase {
        public v3_special_weapon_save_data() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_SPECIAL_WEAPON_SAVE_DATA_STRUCT ) {
        }

		public string user_item_id;
		public string appli_item_id;
		public byte	new_flag;
		public byte	lock_flag;
		public short	status;
	}

    public class v3_weapon_animation_data : GssProtocolBase {
        public v3_weapon_animation_data() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_WEAPON_ANIMATION_DATA_STRUCT ) {
        }

		public string ace_unit_appli_item_id;
		public string weapon_appli_item_id;
		public string animation_id;
	}

    /// <summary>
    /// Special-attack record that keeps exactly three support parameters as fixed int fields, where
    /// v3_special_weapon_data uses a sized array.
    /// </summary>
    public class v3_deathblow_data : GssProtocolBase {
        public v3_deathblow_data() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_DEATHBLOW_DATA_STRUCT ) {
        }

		public int	deathblow_id;
		public string name;
		public int	weapon_effect;
		public int	weapon_hit;
		public int	attack_boost;
		public int	weapon_power;
		public int	support_type_id;
		public int	support_target_id;
		public int	support_param_1;
		public int	support_param_2;
		public int	support_param_3;
		public string description;
	}

    public class v3_ability_data : GssProtocolBase {
        public v3_ability_data() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_ABILITY_DATA_STRUCT ) {
        }

		public int	v3_ability_id;
		public string name;
		public int	ability_type_id;
		public int	ability_param_1;
		public int	ability_param_2;
		public int	ability_param_3;
		public string description;
    }

    public class v3_suicide_data : GssProtocolBase {
        public v3_suicide_data() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_SUICIDE_DATA_STRUCT ) {
        }

        public int v3_suicide_id;
        public int magnification;
        public string description;
		public int	series_id;
    }

    /// <summary>
    /// Skill record whose param is a single string, left as received or assigned.
    /// </summary>
    public class v3_fulltime_skill_data : GssProtocolBase {
        public v3_fulltime_skill_data() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_FULLTIME_SKILL_DATA_STRUCT ) {
        }

        public int fulltime_skill_id;
        public string name;
        public string description;
        public string param;
    }

    public class v3_tutorial_process_data : GssProtocolBase {
        public v3_tutorial_process_data() : base( GAMECONNECT_CMDID.GAMECONNECT_V3_TUTORIAL_PROCESS_DATA_STRUCT ) {
        }

        public short tutorial_number;
        public int number;
    }

	/// <summary>
	/// Request for the app version check. Its three overrides show the pattern every _Q class in
	/// this group follows: a bare endpoint name plus a request and a response hook tied to one
	/// gameConnect_* method pair.
	/// </summary>
	public class app_version_check_Q : GssProtocolBase {
		public app_version_check_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_APP_VERSION_CHECK_REQUEST)
    {}

		public string current_version;
		public byte					os_type;

		/// <summary>
		/// Returns a bare name with no host or slash. Each request class returns a name that
		/// matches its class name without the _Q suffix.
		/// </summary>
		protected override string connect_getURL() {
			return "app_version_check";
		}

		/// <summary>
		/// Passes the buffer, the offset, the size and this object to
		/// gameConnect_app_version_check_Request, and returns that method's int unchanged.
		/// </summary>
		protected override int connectParam_req( byte[] pDat, int off, int size ) {
			return gameConnect_app_version_check_Request( pDat, off, size, this );
		}

		/// <summary>
		/// Builds no object itself. The decoder's result comes back typed as GssProtocolBase, so
		/// reading fields such as version_flag requires a cast to the concrete type the decoder
		/// returns.
		/// </summary>
		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size ) {
			return gameConnect_app_version_check_Response( pDat, off, size );
		}
	};

	public class app_version_check_R : GssProtocolBase {
		public app_version_check_R() : base(GAMECONNECT_CMDID.GAMECONNECT_APP_VERSION_CHECK_RESPONSE)
    {}

		public byte		version_flag;
		public string app_version;
	};

	public class resource_version_check_Q : GssProtocolBase {
		public resource_version_check_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_RESOURCE_VERSION_CHECK_REQUEST)
    {}

		public string current_version;

		protected override string connect_getURL() {
			return "resource_version_check";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size ) {
			return gameConnect_resource_version_check_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size ) {
			return gameConnect_resource_version_check_Response( pDat, off, size );
		}
	};

	/// <summary>
	/// Resource version response whose version_list starts null, unlike the pre-sized arrays in
	/// some other _R classes.
	/// </summary>
	public class resource_version_check_R : GssProtocolBase {
		public resource_version_check_R() : base(GAMECONNECT_CMDID.GAMECONNECT_RESOURCE_VERSION_CHECK_RESPONSE)
    {}

		/// <summary>
		/// Allocates null string slots. num is a separate byte, and nothing here keeps it equal to
		/// version_list.Length.
		/// </summary>
		public void make_version_list( int count  ) {
			version_list = new string[count];
		}

		public byte		num;
		public string url_list;
		public string[] version_list;
	};

	public class data_version_check_Q : GssProtocolBase {
		public data_version_check_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_DATA_VERSION_CHECK_REQUEST)
    {}

		public string current_version;

		protected override string connect_getURL() {
			return "data_version_check";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size ) {
			return gameConnect_data_version_check_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size ) {
			return gameConnect_data_version_check_Response( pDat, off, size );
		}
	};

	public class data_version_check_R : GssProtocolBase {
		public data_version_check_R() : base(GAMECONNECT_CMDID.GAMECONNECT_DATA_VERSION_CHECK_RESPONSE)
    {}

		public byte		version_flag;
		public string latest_version;
	};

	/// <summary>
	/// dummy is this request's only field. The request carries no user data.
	/// </summary>
	public class server_information_Q : GssProtocolBase {
		public server_information_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_SERVER_INFORMATION_REQUEST)
    {}

		public byte		dummy;

		protected override string connect_getURL() {
			return "server_information";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size ) {
			return gameConnect_server_information_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size ) {
			return gameConnect_server_information_Response( pDat, off, size );
		}
	};

	/// <summary>
	/// string_num is an int held alongside information. This class does not derive it from, or
	/// check it against, the string's length.
	/// </summary>
	public class server_information_R : GssProtocolBase {
		public server_information_R() : base(GAMECONNECT_CMDID.GAMECONNECT_SERVER_INFORMATION_RESPONSE)
    {}

		public byte		flag;
		public int		string_num;
		public string information;
	};

	/// <summary>
	/// Request pairing a term_id with os_type. Its response, term_id_check_R, holds a single
	/// user_id.
	/// </summary>
	public class term_id_check_Q : GssProtocolBase {
		public term_id_check_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_TERM_ID_CHECK_REQUEST)
    {}

		public string term_id;
		public byte					os_type;

		protected override string connect_getURL() {
			return "term_id_check";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size ) {
			return gameConnect_term_id_check_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size ) {
			return gameConnect_term_id_check_Response( pDat, off, size );
		}
	};

	public class term_id_check_R : GssProtocolBase {
		public term_id_check_R() : base(GAMECONNECT_CMDID.GAMECONNECT_TERM_ID_CHECK_RESPONSE)
    {}

		public int		user_id;
	};

	/// <summary>
	/// Request that sends user_id together with invitation_id and ticket_id. Its response,
	/// invitation_code_R, holds only a dummy byte.
	/// </summary>
	public class invitation_code_Q : GssProtocolBase {
		public invitation_code_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_INVITATION_CODE_REQUEST)
    {}

		public int		user_id;
		public string invitation_id;
		public string ticket_id;

		protected override string connect_getURL() {
			return "invitation_code";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size ) {
			return gameConnect_invitation_code_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size ) {
			return gameConnect_invitation_code_Response( pDat, off, size );
		}
	};

	public class invitation_code_R : GssProtocolBase {
		public invitation_code_R() : base(GAMECONNECT_CMDID.GAMECONNECT_INVITATION_CODE_RESPONSE)
    {}

		public byte		dummy;
	};

	/// <summary>
	/// Login request carrying user_id, password, term_id, os_type and sec_id. user_entry_R below
	/// returns a user_id and a sec_id with the same names and types.
	/// </summary>
	public class user_login_Q : GssProtocolBase {
		public user_login_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_USER_LOGIN_REQUEST)
    {}

		public int		user_id;
		public string password;
		public string term_id;
		public byte					os_type;
		public string sec_id;

		protected override string connect_getURL() {
			return "user_login";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size ) {
			return gameConnect_user_login_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size ) {
			return gameConnect_user_login_Response( pDat, off, size );
		}
	};

	public class user_login_R : GssProtocolBase {
		public user_login_R() : base(GAMECONNECT_CMDID.GAMECONNECT_USER_LOGIN_RESPONSE)
    {}

		public byte		os_check_flag;
		public int		money;
	};

	/// <summary>
	/// Login check that adds ticket_id and play_version to user_id, term_id and os_type. It carries
	/// no password.
	/// </summary>
	public class user_login_check_Q : GssProtocolBase {
		public user_login_check_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_USER_LOGIN_CHECK_REQUEST)
    {}

		public int		user_id;
		public string term_id;
		public byte					os_type;
		public string ticket_id;
		public short			play_version;

		protected override string connect_getURL() {
			return "user_login_check";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size ) {
			return gameConnect_user_login_check_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size ) {
			return gameConnect_user_login_check_Response( pDat, off, size );
		}
	};

	public class user_login_check_R : GssProtocolBase {
		public user_login_check_R() : base(GAMECONNECT_CMDID.GAMECONNECT_USER_LOGIN_CHECK_RESPONSE)
    {}

		public byte		flag;
	};

	/// <summary>
	/// Account creation request: it sends nick_name, password, term_id, os_type and register_date,
	/// but no user_id. user_entry_R holds the user_id and sec_id of the reply.
	/// </summary>
	public class user_entry_Q : GssProtocolBase {
		public user_entry_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_USER_ENTRY_REQUEST)
    {}

		public string nick_name;
		public string password;
		public string term_id;
		public byte					os_type;
		public string register_date;

		protected override string connect_getURL() {
			return "user_entry";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size ) {
			return gameConnect_user_entry_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size ) {
			return gameConnect_user_entry_Response( pDat, off, size );
		}
	};

	public class user_entry_R : GssProtocolBase {
		public user_entry_R() : base(GAMECONNECT_CMDID.GAMECONNECT_USER_ENTRY_RESPONSE)
    {}

		public int		user_id;
		public string sec_id;
	};

	public class update_login_bonus_Q : GssProtocolBase {
		public update_login_bonus_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_UPDATE_LOGIN_BONUS_REQUEST)
    {}

		public int		user_id;
		public string ticket_id;

		protected override string connect_getURL() {
			return "update_login_bonus";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size ) {
			return gameConnect_update_login_bonus_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size ) {
			return gameConnect_update_login_bonus_Response( pDat, off, size );
		}
	};

	/// <summary>
	/// Login bonus response whose constructor pre-allocates one populated bonus entry.
	/// </summary>
	public class update_login_bonus_R : GssProtocolBase {
		public update_login_bonus_R() : base(GAMECONNECT_CMDID.GAMECONNECT_UPDATE_LOGIN_BONUS_RESPONSE)
    {
			// bonus_item_array[0] is a real present_data right after construction. A later
			// make_bonus_item_array call discards it and builds a new set.
			make_bonus_item_array(1);

        }

		/// <summary>
		/// Unlike the primitive make_ methods, this fills every slot with a new present_data, so no
		/// element is null. With count 0 the array is empty and the loop body never runs.
		/// </summary>
		public void make_bonus_item_array( int count  ) {
			bonus_item_array = new present_data[count];
			for( int _tmp = 0; _tmp < count; ++_tmp ) {
				bonus_item_array[_tmp] = new present_data();
			}
		}

		public byte					success;
		public byte					flag;
		public byte					pattern;
		/// <summary>
		/// bonus_num and get_bonus_num are plain bytes. Neither is compared with
		/// bonus_item_array.Length in this class.
		/// </summary>
		public byte					bonus_num;
		public byte					get_bonus_num;
		public present_data[] bonus_item_array;
		public string bonus_year;
		public string bonus_month;
		public byte					bonus_base_time;
	};

	public class get_time_Q : GssProtocolBase {
		public get_time_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_TIME_REQUEST)
    {}

		public int		user_id;

		protected override string connect_getURL() {
			return "get_time";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size ) {
			return gameConnect_get_time_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size ) {
			return gameConnect_get_time_Response( pDat, off, size );
		}
	};

	public class get_time_R : GssProtocolBase {
		public get_time_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_TIME_RESPONSE)
    {}

		public string time;
	};

	/// <summary>
	/// Account takeover request with the same five fields, names and types as user_login_Q, sent
	/// under its own command id and endpoint name.
	/// </summary>
	public class user_takeover_Q : GssProtocolBase {
		public user_takeover_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_USER_TAKEOVER_REQUEST)
    {}

		public int		user_id;
		public string password;
		public string term_id;
		public byte					os_type;
		public string sec_id;

		protected override string connect_getURL() {
			return "user_takeover";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size ) {
			return gameConnect_user_takeover_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size ) {
			return gameConnect_user_takeover_Response( pDat, off, size );
		}
	};

	public class user_takeover_R : GssProtocolBase {
		public user_takeover_R() : base(GAMECONNECT_CMDID.GAMECONNECT_USER_TAKEOVER_RESPONSE)
    {}

		public byte		dummy;
	};

	public class load_save_data_Q : GssProtocolBase {
		public load_save_data_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_SAVE_DATA_REQUEST)
    {}

		public int		user_id;

		protected override string connect_getURL() {
			return "load_save_data";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size ) {
			return gameConnect_load_save_data_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size ) {
			return gameConnect_load_save_data_Response( pDat, off, size );
		}
	};

	/// <summary>
	/// Save data response that starts with one populated player_save_data, so save_data[0] can be
	/// read before any resize.
	/// </summary>
	public class load_save_data_R : GssProtocolBase {
		public load_save_data_R() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_SAVE_DATA_RESPONSE)
    {
			make_save_data(1);

        }

		/// <summary>
		/// Fills each slot with a new player_save_data. For example, make_save_data(3) gives three
		/// distinct non-null objects, and the element created by the constructor is dropped.
		/// </summary>
		public void make_save_data( int count  ) {
			save_data = new player_save_data[count];
			for( int _tmp = 0; _tmp < count; ++_tmp ) {
				save_data[_tmp] = new player_save_data();
			}
		}

		public byte					success;
		public player_save_data[] save_data;
	};

	public class load_user_info_Q : GssProtocolBase {
		public load_user_info_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_USER_INFO_REQUEST)
    {}

		public int		user_id;

		protected override string connect_getURL() {
			return "load_user_info";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size ) {
			return gameConnect_load_user_info_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size ) {
			return gameConnect_load_user_info_Response( pDat, off, size );
		}
	};

	/// <summary>
	/// Same one-element pre-allocation pattern as load_save_data_R, here for player_info_data.
	/// </summary>
	public class load_user_info_R : GssProtocolBase {
		public load_user_info_R() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_USER_INFO_RESPONSE)
    {
			make_info(1);

        }

		/// <summary>
		/// Every slot gets a fresh player_info_data, so indexing info never yields null for an
		/// index below count.
		/// </summary>
		public void make_info( int count  ) {
			info = new player_info_data[count];
			for( int _tmp = 0; _tmp < count; ++_tmp ) {
				info[_tmp] = new player_info_data();
			}
		}

		public byte					success;
		public player_info_data[] info;
	};

	/// <summary>
	/// Unit list request whose user_item_ids is a single string. The ship and character list
	/// requests below use a string array under the same name.
	/// </summary>
	public class load_unit_list_Q : GssProtocolBase {
		public load_unit_list_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_UNIT_LIST_REQUEST)
    {}

		public int		user_id;
		/// <summary>
		/// num is a separate short. Nothing in this class derives it from user_item_ids.
		/// </summary>
		public short	num;
		public string user_item_ids;

		protected override string connect_getURL() {
			return "load_unit_list";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size ) {
			return gameConnect_load_unit_list_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size ) {
			return gameConnect_load_unit_list_Response( pDat, off, size );
		}
	};

	/// <summary>
	/// The constructor does not allocate unit_array, so it stays null until make_unit_array runs,
	/// unlike the pre-sized arrays in load_save_data_R.
	/// </summary>
	public class load_unit_list_R : GssProtocolBase {
		public load_unit_list_R() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_UNIT_LIST_RESPONSE)
    {}

		/// <summary>
		/// Each call builds a new array of distinct unit_save_data objects, with no null slots. num
		/// is not updated to match.
		/// </summary>
		public void make_unit_array( int count  ) {
			unit_array = new unit_save_data[count];
			for( int _tmp = 0; _tmp < count; ++_tmp ) {
				unit_array[_tmp] = new unit_save_data();
			}
		}

		public byte					success;
		public short	num;
		public unit_save_data[] unit_array;
	};

	public class load_ship_list_Q : GssProtocolBase {
		public load_ship_list_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_SHIP_LIST_REQUEST)
    {}

		/// <summary>
		/// Allocates count null string slots. The caller fills them and sets num; num is never set
		/// from the array length here.
		/// </summary>
		public void make_user_item_ids( int count  ) {
			user_item_ids = new string[count];
		}

		public int		user_id;
		public short	num;
		public string[] user_item_ids;

		protected override string connect_getURL() {
			return "load_ship_list";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size ) {
			return gameConnect_load_ship_list_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size ) {
			return gameConnect_load_ship_list_Response( pDat, off, size );
		}
	};

	/// <summary>
	/// Ship list response whose ship_array stays null until make_ship_array is called.
	/// </summary>
	public class load_ship_list_R : GssProtocolBase {
		public load_ship_list_R() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_SHIP_LIST_RESPONSE)
    {}

		/// <summary>
		/// Populates every element with a new battle_ship_save_data, so the array holds no null
		/// entries.
		/// </summary>
		public void make_ship_array( int count  ) {
			ship_array = new battle_ship_save_data[count];
			for( int _tmp = 0; _tmp < count; ++_tmp ) {
				ship_array[_tmp] = new battle_ship_save_data();
			}
		}

		public byte					success;
		public short	num;
		public battle_ship_save_data[] ship_array;
	};

	/// <summary>
	/// Character list request whose fields match load_ship_list_Q's: a user id, a short count and a
	/// string array of item ids sized by make_user_item_ids.
	/// </summary>
	public class load_character_list_Q : GssProtocolBase {
		public load_character_list_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_CHARACTER_LIST_REQUEST)
    {}

		public void make_user_item_ids( int count  ) {
			user_item_ids = new string[count];
		}

		public int		user_id;
		public short	num;
		public string[] user_item_ids;

		protected override string connect_getURL() {
			return "load_character_list";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size ) {
			return gameConnect_load_character_list_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size ) {
			return gameConnect_load_character_list_Response( pDat, off, size );
		}
	};

	public class load_character_list_R : GssProtocolBase {
		public load_character_list_R() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_CHARACTER_LIST_RESPONSE)
    {}

		/// <summary>
		/// Fills each slot with a new character_save_data, replacing any earlier array. num stays
		/// whatever was last assigned.
		/// </summary>
		public void make_character_array( int count  ) {
			character_array = new character_save_data[count];
			for( int _tmp = 0; _tmp < count; ++_tmp ) {
				character_array[_tmp] = new character_save_data();
			}
		}

		public byte					success;
		public short	num;
		public character_save_data[] character_array;
	};

	public partial class load_option_part_list_Q : GssProtocolBase {
		/// <summary>
		/// The three fields match load_character_list_Q's request fields in name and type.
		/// user_item_ids is a string array that stays null until assigned.
		/// </summary>
		public int		user_id;
		public short	num;
		public string[] user_item_ids;
	};
}
}
