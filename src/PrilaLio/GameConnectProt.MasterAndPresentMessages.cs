/*
 * Declares the request and response message classes for master-data lookups, presents, storage
 * info and friend searches, all nested in GameConnectProt and derived from GssProtocolBase. Each
 * class passes its command id to the base constructor. Each request class overrides three hooks:
 * connect_getURL returns a fixed path string, connectParam_req hands a byte buffer window plus the
 * request itself to a static GameConnectProt encoder, and connectParam_res hands a buffer window
 * to a static decoder that returns a GssProtocolBase. Response classes hold a success byte, a
 * count and an array, and their make_ methods allocate that array before it is filled. The num
 * fields and array lengths are separate fields, and no code here keeps them equal.
 */
using UnityEngine;
using PrilaLio.GameConnect ;

namespace PrilaLio
{
	public partial class GameConnectProt : MonoBehaviour {
		public partial class get_master_option_part_R : GssProtocolBase
		{
			/// <summary>
			/// Binds this instance to the option-part response command id through the base
			/// constructor. The class does no other setup here.
			/// </summary>
			public get_master_option_part_R() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_MASTER_OPTION_PART_RESPONSE ) {
			}
			/// <summary>
			/// Replaces option_part_master with a new array of count entries and puts a fresh
			/// option_part_base_param in every slot, so later code can write element fields without
			/// null checks. For count 3 the result holds three distinct objects. A count of 0 gives
			/// an empty array, and a negative count makes the array creation throw
			/// OverflowException. Any earlier array is dropped, not resized.
			/// </summary>
			public void make_option_part_master(int count){
				option_part_master = new option_part_base_param[count];
				// Each slot gets its own instance; if one object were reused, every entry would
				// alias the same data.
				for(int i=0;i<count;++i){
					option_part_master[i] = new option_part_base_param();
				}
			}
		}
		/// <summary>
		/// Asks for item master rows by id. Its payload is num and id_array, and the three
		/// overrides route encoding and decoding through the static get_master_item functions of
		/// GameConnectProt.
		/// </summary>
		public class get_master_item_Q : GssProtocolBase
		{
			/// <summary>
			/// Count sent alongside id_array. make_id_array does not touch it, so it stays at
			/// whatever was last assigned, which is 0 on a new instance.
			/// </summary>
			public int num;
			public int[] id_array;
			public get_master_item_Q() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_MASTER_ITEM_REQUEST ) {
			}
			/// <summary>
			/// Allocates id_array with count zeros, so make_id_array(2) gives {0, 0}. Unlike the
			/// response make_ methods, there are no objects to create, and the ids must be written
			/// in afterwards.
			/// </summary>
			public void make_id_array(int count){
				id_array = new int[count];
			}
			/// <summary>
			/// Returns the fixed string get_master_item, which is the class name without its _Q
			/// suffix. Every request class in this file follows that pattern.
			/// </summary>
			protected override string connect_getURL(){
				return "get_master_item";
			}
			/// <summary>
			/// Passes pDat, off and size together with this instance to the static request function
			/// and returns its int result unchanged.
			/// </summary>
			protected override int connectParam_req(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_master_item_Request(pDat,off,size,this);
			}
			/// <summary>
			/// The static response function receives no instance, so the object it returns is
			/// separate from this request.
			/// </summary>
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_master_item_Response(pDat,off,size);
			}

		}
		/// <summary>
		/// Result counterpart of get_master_item_Q: a success byte, the num count and the
		/// item_master rows, with make_item_master preparing the rows.
		/// </summary>
		public class get_master_item_R : GssProtocolBase
		{
			public byte success;
			public int num;
			public item_base_param[] item_master;
			public get_master_item_R() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_MASTER_ITEM_RESPONSE ) {
			}
			/// <summary>
			/// Same allocate-then-fill pattern as make_option_part_master, using item_base_param.
			/// For example, count 2 yields two separate objects.
			/// </summary>
			public void make_item_master(int count){
				item_master = new item_base_param[count];
				for(int i=0;i<count;++i){
					item_master[i] = new item_base_param();
				}
			}
		}
		/// <summary>
		/// Design counterpart of get_master_item_Q, with the same int id list and the same style of
		/// delegation to static GameConnectProt functions.
		/// </summary>
		public class get_master_design_Q : GssProtocolBase
		{
			public int num;
			public int[] id_array;
			public get_master_design_Q() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_MASTER_DESIGN_REQUEST ) {
			}
			public void make_id_array(int count){
				id_array = new int[count];
			}
			protected override string connect_getURL(){
				return "get_master_design";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_master_design_Request(pDat,off,size,this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_master_design_Response(pDat,off,size);
			}

		}
		/// <summary>
		/// Holds design_base_param rows; make_design_master must run before any element is
		/// accessed, since the array starts out null.
		/// </summary>
		public class get_master_design_R : GssProtocolBase
		{
			public byte success;
			public int num;
			public design_base_param[] design_master;
			public get_master_design_R() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_MASTER_DESIGN_RESPONSE ) {
			}
			public void make_design_master(int count){
				design_master = new design_base_param[count];
				for(int i=0;i<count;++i){
					design_master[i] = new design_base_param();
				}
			}
		}
		/// <summary>
		/// Differs from the item and design requests in two ways: its ids are strings, and it also
		/// sends user_id.
		/// </summary>
		public class get_master_stage_info_Q : GssProtocolBase
		{
			public int num;
			public string[] id_array;
			public int user_id;
			public get_master_stage_info_Q() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_MASTER_STAGE_INFO_REQUEST ) {
			}
			/// <summary>
			/// Allocates count string slots that stay null until assigned, so count 2 gives {null,
			/// null}.
			/// </summary>
			public void make_id_array(int count){
				id_array = new string[count];
			}
			protected override string connect_getURL(){
				return "get_master_stage_info";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_master_stage_info_Request(pDat,off,size,this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_master_stage_info_Response(pDat,off,size);
			}

		}
		/// <summary>
		/// Same shape as the other stage-info responses: success, num and stage_info_master.
		/// </summary>
		public class get_master_stage_info_R : GssProtocolBase
		{
			public byte success;
			public int num;
			public stage_info_base_param[] stage_info_master;
			public get_master_stage_info_R() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_MASTER_STAGE_INFO_RESPONSE ) {
			}
			/// <summary>
			/// Fills each of the count slots with a new stage_info_base_param; for count 0 it
			/// leaves an empty, non-null array.
			/// </summary>
			public void make_stage_info_master(int count){
				stage_info_master = new stage_info_base_param[count];
				for(int i=0;i<count;++i){
					stage_info_master[i] = new stage_info_base_param();
				}
			}
		}
		/// <summary>
		/// Fetch-all request with no id list. Its only data field is the dummy byte, unlike the
		/// get_master_ requests above.
		/// </summary>
		public class get_all_master_unit_Q : GssProtocolBase
		{
			/// <summary>
			/// Nothing in this class assigns this field, so it is 0 unless a caller sets it.
			/// </summary>
			public byte dummy;
			public get_all_master_unit_Q() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_UNIT_REQUEST ) {
			}
			protected override string connect_getURL(){
				return "get_all_master_unit";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_all_master_unit_Request(pDat,off,size,this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_all_master_unit_Response(pDat,off,size);
			}

		}
		/// <summary>
		/// Holds unit_base_param rows; num is an int and is set independently of
		/// unit_master.Length.
		/// </summary>
		public class get_all_master_unit_R : GssProtocolBase
		{
			public byte success;
			public int num;
			public unit_base_param[] unit_master;
			public get_all_master_unit_R() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_UNIT_RESPONSE ) {
			}
			/// <summary>
			/// Allocates count entries and creates one unit_base_param per entry, replacing any
			/// earlier array.
			/// </summary>
			public void make_unit_master(int count){
				unit_master = new unit_base_param[count];
				for(int i=0;i<count;++i){
					unit_master[i] = new unit_base_param();
				}
			}
		}
		/// <summary>
		/// Ship counterpart of get_all_master_unit_Q, with the same single dummy byte.
		/// </summary>
		public class get_all_master_ship_Q : GssProtocolBase
		{
			public byte dummy;
			public get_all_master_ship_Q() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_SHIP_REQUEST ) {
			}
			protected override string connect_getURL(){
				return "get_all_master_ship";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_all_master_ship_Request(pDat,off,size,this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_all_master_ship_Response(pDat,off,size);
			}

		}
		/// <summary>
		/// Holds ship_base_param rows in the same success, num and array layout as the unit
		/// response.
		/// </summary>
		public class get_all_master_ship_R : GssProtocolBase
		{
			public byte success;
			public int num;
			public ship_base_param[] ship_master;
			public get_all_master_ship_R() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_SHIP_RESPONSE ) {
			}
			public void make_ship_master(int count){
				ship_master = new ship_base_param[count];
				for(int i=0;i<count;++i){
					ship_master[i] = new ship_base_param();
				}
			}
		}
		/// <summary>
		/// Unlike the other get_all_master_ requests that carry a dummy byte, this one holds an int
		/// num, and there is no array alongside it.
		/// </summary>
		public class get_all_master_character_Q : GssProtocolBase
		{
			public int num;
			public get_all_master_character_Q() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_CHARACTER_REQUEST ) {
			}
			protected override string connect_getURL(){
				return "get_all_master_character";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_all_master_character_Request(pDat,off,size,this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_all_master_character_Response(pDat,off,size);
			}

		}
		/// <summary>
		/// Holds character_base_param rows; make_character_master gives every slot its own object.
		/// </summary>
		public class get_all_master_character_R : GssProtocolBase
		{
			public byte success;
			public int num;
			public character_base_param[] character_master;
			public get_all_master_character_R() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_CHARACTER_RESPONSE ) {
			}
			public void make_character_master(int count){
				character_master = new character_base_param[count];
				for(int i=0;i<count;++i){
					character_master[i] = new character_base_param();
				}
			}
		}
		/// <summary>
		/// Fetch-all option-part request with a single dummy byte.
		/// </summary>
		public class get_all_master_option_part_Q : GssProtocolBase
		{
			public byte dummy;
			public get_all_master_option_part_Q() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_OPTION_PART_REQUEST ) {
			}
			protected override string connect_getURL(){
				return "get_all_master_option_part";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_all_master_option_part_Request(pDat,off,size,this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_all_master_option_part_Response(pDat,off,size);
			}

		}
		/// <summary>
		/// Uses the same option_part_base_param rows as get_master_option_part_R, and its
		/// make_option_part_master works the same way.
		/// </summary>
		public class get_all_master_option_part_R : GssProtocolBase
		{
			public byte success;
			public int num;
			public option_part_base_param[] option_part_master;
			public get_all_master_option_part_R() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_OPTION_PART_RESPONSE ) {
			}
			public void make_option_part_master(int count){
				option_part_master = new option_part_base_param[count];
				for(int i=0;i<count;++i){
					option_part_master[i] = new option_part_base_param();
				}
			}
		}
		/// <summary>
		/// Fetch-all version of get_master_item_Q: it sends no ids, only a dummy byte.
		/// </summary>
		public class get_all_master_item_Q : GssProtocolBase
		{
			public byte dummy;
			public get_all_master_item_Q() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_ITEM_REQUEST ) {
			}
			protected override string connect_getURL(){
				return "get_all_master_item";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_all_master_item_Request(pDat,off,size,this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_all_master_item_Response(pDat,off,size);
			}

		}
		/// <summary>
		/// Same fields and make_item_master behaviour as get_master_item_R.
		/// </summary>
		public class get_all_master_item_R : GssProtocolBase
		{
			public byte success;
			public int num;
			public item_base_param[] item_master;
			public get_all_master_item_R() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_ITEM_RESPONSE ) {
			}
			public void make_item_master(int count){
				item_master = new item_base_param[count];
				for(int i=0;i<count;++i){
					item_master[i] = new item_base_param();
				}
			}
		}
		/// <summary>
		/// Fetch-all version of get_master_design_Q, with only a dummy byte.
		/// </summary>
		public class get_all_master_design_Q : GssProtocolBase
		{
			public byte dummy;
			public get_all_master_design_Q() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_DESIGN_REQUEST ) {
			}
			protected override string connect_getURL(){
				return "get_all_master_design";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_all_master_design_Request(pDat,off,size,this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_all_master_design_Response(pDat,off,size);
			}

		}
		/// <summary>
		/// Same fields and make_design_master behaviour as get_master_design_R.
		/// </summary>
		public class get_all_master_design_R : GssProtocolBase
		{
			public byte success;
			public int num;
			public design_base_param[] design_master;
			public get_all_master_design_R() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_DESIGN_RESPONSE ) {
			}
			public void make_design_master(int count){
				design_master = new design_base_param[count];
				for(int i=0;i<count;++i){
					design_master[i] = new design_base_param();
				}
			}
		}
		/// <summary>
		/// Fetch-all stage-info request that carries user_id in place of a dummy byte.
		/// </summary>
		public class get_all_master_stage_info_Q : GssProtocolBase
		{
			public int user_id;
			public get_all_master_stage_info_Q() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_STAGE_INFO_REQUEST ) {
			}
			protected override string connect_getURL(){
				return "get_all_master_stage_info";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_all_master_stage_info_Request(pDat,off,size,this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_all_master_stage_info_Response(pDat,off,size);
			}

		}
		/// <summary>
		/// Same stage_info_base_param layout as get_master_stage_info_R.
		/// </summary>
		public class get_all_master_stage_info_R : GssProtocolBase
		{
			public byte success;
			public int num;
			public stage_info_base_param[] stage_info_master;
			public get_all_master_stage_info_R() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_STAGE_INFO_RESPONSE ) {
			}
			public void make_stage_info_master(int count){
				stage_info_master = new stage_info_base_param[count];
				for(int i=0;i<count;++i){
					stage_info_master[i] = new stage_info_base_param();
				}
			}
		}
		/// <summary>
		/// Fetch-all request whose only field is a dummy byte.
		/// </summary>
		public class get_all_master_super_limit_break_Q : GssProtocolBase
		{
			public byte dummy;
			public get_all_master_super_limit_break_Q() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_SUPER_LIMIT_BREAK_REQUEST ) {
			}
			protected override string connect_getURL(){
				return "get_all_master_super_limit_break";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_all_master_super_limit_break_Request(pDat,off,size,this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_all_master_super_limit_break_Response(pDat,off,size);
			}

		}
		/// <summary>
		/// Here the row array is named master and holds super_limit_break_data entries.
		/// </summary>
		public class get_all_master_super_limit_break_R : GssProtocolBase
		{
			public byte success;
			public int num;
			public super_limit_break_data[] master;
			public get_all_master_super_limit_break_R() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_SUPER_LIMIT_BREAK_RESPONSE ) {
			}
			/// <summary>
			/// Creates count super_limit_break_data objects in a new master array; a negative count
			/// throws before any element is made.
			/// </summary>
			public void make_master(int count){
				master = new super_limit_break_data[count];
				for(int i=0;i<count;++i){
					master[i] = new super_limit_break_data();
				}
			}
		}
		/// <summary>
		/// Fetch-all develop request with a single dummy byte.
		/// </summary>
		public class get_all_master_develop_Q : GssProtocolBase
		{
			public byte dummy;
			public get_all_master_develop_Q() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_DEVELOP_REQUEST ) {
			}
			protected override string connect_getURL(){
				return "get_all_master_develop";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_all_master_develop_Request(pDat,off,size,this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_all_master_develop_Response(pDat,off,size);
			}

		}
		/// <summary>
		/// Holds develop_data rows in master, sized by make_master.
		/// </summary>
		public class get_all_master_develop_R : GssProtocolBase
		{
			public byte success;
			public int num;
			public develop_data[] master;
			public get_all_master_develop_R() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_DEVELOP_RESPONSE ) {
			}
			/// <summary>
			/// For count 4 this leaves four distinct develop_data objects at indexes 0 to 3.
			/// </summary>
			public void make_master(int count){
				master = new develop_data[count];
				for(int i=0;i<count;++i){
					master[i] = new develop_data();
				}
			}
		}
		/// <summary>
		/// Request with an id byte, a byte num and two arrays. Each make_ method takes its own
		/// count, so nothing here forces the arrays to the same length, and no code links index i
		/// of one array to index i of the other.
		/// </summary>
		public class get_master_boss_parameter_Q : GssProtocolBase
		{
			public byte id;
			/// <summary>
			/// A byte, so it can state only 0 to 255, while the make_ methods accept any int count.
			/// </summary>
			public byte num;
			public byte[] item_type_array;
			public short[] level__array;
			public get_master_boss_parameter_Q() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_MASTER_BOSS_PARAMETER_REQUEST ) {
			}
			/// <summary>
			/// Zero-filled byte array of count entries, for example {0, 0, 0} for count 3.
			/// </summary>
			public void make_item_type_array(int count){
				item_type_array = new byte[count];
			}
			/// <summary>
			/// Zero-filled short array; sizing it is independent of item_type_array.
			/// </summary>
			public void make_level__array(int count){
				level__array = new short[count];
			}
			protected override string connect_getURL(){
				return "get_master_boss_parameter";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_master_boss_parameter_Request(pDat,off,size,this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_master_boss_parameter_Response(pDat,off,size);
			}

		}
		/// <summary>
		/// Its num is a byte, unlike the int counts of most responses here; master holds
		/// level_magnification_data rows.
		/// </summary>
		public class get_master_boss_parameter_R : GssProtocolBase
		{
			public byte success;
			public byte num;
			public level_magnification_data[] master;
			public get_master_boss_parameter_R() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_MASTER_BOSS_PARAMETER_RESPONSE ) {
			}
			/// <summary>
			/// Allocates count level_magnification_data objects, which may be more than num can
			/// record.
			/// </summary>
			public void make_master(int count){
				master = new level_magnification_data[count];
				for(int i=0;i<count;++i){
					master[i] = new level_magnification_data();
				}
			}
		}
		/// <summary>
		/// Fetch-all skill request with a single dummy byte.
		/// </summary>
		public class get_all_master_skill_Q : GssProtocolBase
		{
			public byte dummy;
			public get_all_master_skill_Q() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_SKILL_REQUEST ) {
			}
			protected override string connect_getURL(){
				return "get_all_master_skill";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_all_master_skill_Request(pDat,off,size,this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_all_master_skill_Response(pDat,off,size);
			}

		}
		public class get_all_master_skill_R : GssProtocolBase
		{
			public byte success;
			/// <summary>
			/// A short, so at most 32767, while make_skill_master takes an int count.
			/// </summary>
			public short num;
			public skill_base_param[] skill_master;
			public get_all_master_skill_R() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_SKILL_RESPONSE ) {
			}
			/// <summary>
			/// Fills skill_master with count new skill_base_param objects.
			/// </summary>
			public void make_skill_master(int count){
				skill_master = new skill_base_param[count];
				for(int i=0;i<count;++i){
					skill_master[i] = new skill_base_param();
				}
			}
		}
		/// <summary>
		/// Same user_id-only payload as get_all_master_stage_info_Q, with its own command id and
		/// path string.
		/// </summary>
		public class get_all_master_normal_stage_info_Q : GssProtocolBase
		{
			public int user_id;
			public get_all_master_normal_stage_info_Q() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_NORMAL_STAGE_INFO_REQUEST ) {
			}
			protected override string connect_getURL(){
				return "get_all_master_normal_stage_info";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_all_master_normal_stage_info_Request(pDat,off,size,this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_all_master_normal_stage_info_Response(pDat,off,size);
			}

		}
		/// <summary>
		/// Same stage_info_base_param layout as the other stage-info responses.
		/// </summary>
		public class get_all_master_normal_stage_info_R : GssProtocolBase
		{
			public byte success;
			public int num;
			public stage_info_base_param[] stage_info_master;
			public get_all_master_normal_stage_info_R() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_NORMAL_STAGE_INFO_RESPONSE ) {
			}
			public void make_stage_info_master(int count){
				stage_info_master = new stage_info_base_param[count];
				for(int i=0;i<count;++i){
					stage_info_master[i] = new stage_info_base_param();
				}
			}
		}
		/// <summary>
		/// Same user_id-only payload as the normal-stage request, sent under a different command id
		/// and path.
		/// </summary>
		public class get_all_master_event_stage_info_Q : GssProtocolBase
		{
			public int user_id;
			public get_all_master_event_stage_info_Q() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_EVENT_STAGE_INFO_REQUEST ) {
			}
			protected override string connect_getURL(){
				return "get_all_master_event_stage_info";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_all_master_event_stage_info_Request(pDat,off,size,this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_all_master_event_stage_info_Response(pDat,off,size);
			}

		}
		/// <summary>
		/// Same stage_info_base_param layout as the other stage-info responses.
		/// </summary>
		public class get_all_master_event_stage_info_R : GssProtocolBase
		{
			public byte success;
			public int num;
			public stage_info_base_param[] stage_info_master;
			public get_all_master_event_stage_info_R() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_EVENT_STAGE_INFO_RESPONSE ) {
			}
			public void make_stage_info_master(int count){
				stage_info_master = new stage_info_base_param[count];
				for(int i=0;i<count;++i){
					stage_info_master[i] = new stage_info_base_param();
				}
			}
		}
		/// <summary>
		/// Sends user_id and an int offset.
		/// </summary>
		public class get_present_list_Q : GssProtocolBase
		{
			public int user_id;
			/// <summary>
			/// Sent as it is; nothing here checks it against zero or relates it to all_num in the
			/// response.
			/// </summary>
			public int offset;
			public get_present_list_Q() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_PRESENT_LIST_REQUEST ) {
			}
			protected override string connect_getURL(){
				return "get_present_list";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_present_list_Request(pDat,off,size,this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_present_list_Response(pDat,off,size);
			}

		}
		/// <summary>
		/// num is a short that counts present_list entries, all_num is a separate int, and
		/// update_limit_num is a short. make_present_list sizes only the array.
		/// </summary>
		public class get_present_list_R : GssProtocolBase
		{
			public byte success;
			public short num;
			public present_data[] present_list;
			public int all_num;
			public short update_limit_num;
			public get_present_list_R() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_PRESENT_LIST_RESPONSE ) {
			}
			/// <summary>
			/// Creates count present_data objects, so each entry can be filled in by index.
			/// </summary>
			public void make_present_list(int count){
				present_list = new present_data[count];
				for(int i=0;i<count;++i){
					present_list[i] = new present_data();
				}
			}
		}
		/// <summary>
		/// Carries user_id, a string, a short num and a string array.
		/// </summary>
		public class update_present_Q : GssProtocolBase
		{
			public int user_id;
			public string ticket_id;
			public short num;
			public string[] catch_array;
			public update_present_Q() : base ( GAMECONNECT_CMDID.GAMECONNECT_UPDATE_PRESENT_REQUEST ) {
			}
			/// <summary>
			/// Allocates count null strings; each entry must be assigned before use.
			/// </summary>
			public void make_catch_array(int count){
				catch_array = new string[count];
			}
			protected override string connect_getURL(){
				return "update_present";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_update_present_Request(pDat,off,size,this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_update_present_Response(pDat,off,size);
			}

		}
		/// <summary>
		/// Returns only success and a short limit_num.
		/// </summary>
		public class update_present_R : GssProtocolBase
		{
			public byte success;
			public short limit_num;
			public update_present_R() : base ( GAMECONNECT_CMDID.GAMECONNECT_UPDATE_PRESENT_RESPONSE ) {
			}
		}
		/// <summary>
		/// Unlike most requests here, this one carries objects. make_present_array fills
		/// present_array with present_data instances ready for field assignment, and num is a byte.
		/// </summary>
		public class add_present_list_Q : GssProtocolBase
		{
			public int user_id;
			public string ticket_id;
			public byte num;
			public present_data[] present_array;
			public add_present_list_Q() : base ( GAMECONNECT_CMDID.GAMECONNECT_ADD_PRESENT_LIST_REQUEST ) {
			}
			/// <summary>
			/// For count 2 this gives two separate present_data objects; writing to one does not
			/// change the other.
			/// </summary>
			public void make_present_array(int count){
				present_array = new present_data[count];
				for(int i=0;i<count;++i){
					present_array[i] = new present_data();
				}
			}
			protected override string connect_getURL(){
				return "add_present_list";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_add_present_list_Request(pDat,off,size,this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_add_present_list_Response(pDat,off,size);
			}

		}
		/// <summary>
		/// Its only field is the success byte.
		/// </summary>
		public class add_present_list_R : GssProtocolBase
		{
			public byte success;
			public add_present_list_R() : base ( GAMECONNECT_CMDID.GAMECONNECT_ADD_PRESENT_LIST_RESPONSE ) {
			}
		}
		/// <summary>
		/// Asks for storage figures with only user_id.
		/// </summary>
		public class get_storage_info_Q : GssProtocolBase
		{
			public int user_id;
			public get_storage_info_Q() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_STORAGE_INFO_REQUEST ) {
			}
			protected override string connect_getURL(){
				return "get_storage_info";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_storage_info_Request(pDat,off,size,this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_storage_info_Response(pDat,off,size);
			}

		}
		/// <summary>
		/// Four short storage counts, one per category, each within -32768 to 32767; there is no
		/// array and no make_ method.
		/// </summary>
		public class get_storage_info_R : GssProtocolBase
		{
			public byte success;
			public short unit_storage;
			public short ship_storage;
			public short character_storage;
			public short option_part_storage;
			public get_storage_info_R() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_STORAGE_INFO_RESPONSE ) {
			}
		}
		/// <summary>
		/// Sends an int num with a string array and an int capital; capital also appears in the
		/// response.
		/// </summary>
		public class disposal_present_Q : GssProtocolBase
		{
			public int user_id;
			public string ticket_id;
			public int num;
			public string[] disposal_list;
			public int capital;
			public disposal_present_Q() : base ( GAMECONNECT_CMDID.GAMECONNECT_DISPOSAL_PRESENT_REQUEST ) {
			}
			/// <summary>
			/// Allocates count null strings for disposal_list without changing num.
			/// </summary>
			public void make_disposal_list(int count){
				disposal_list = new string[count];
			}
			protected override string connect_getURL(){
				return "disposal_present";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_disposal_present_Request(pDat,off,size,this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_disposal_present_Response(pDat,off,size);
			}

		}
		/// <summary>
		/// Returns success plus an int capital.
		/// </summary>
		public class disposal_present_R : GssProtocolBase
		{
			public byte success;
			public int capital;
			public disposal_present_R() : base ( GAMECONNECT_CMDID.GAMECONNECT_DISPOSAL_PRESENT_RESPONSE ) {
			}
		}
		/// <summary>
		/// Sends user_id, a short num and an int id array.
		/// </summary>
		public class get_friend_info_Q : GssProtocolBase
		{
			public int user_id;
			public short num;
			public int[] friend_id_array;
			public get_friend_info_Q() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_FRIEND_INFO_REQUEST ) {
			}
			/// <summary>
			/// Zero-filled int array of count entries.
			/// </summary>
			public void make_friend_id_array(int count){
				friend_id_array = new int[count];
			}
			protected override string connect_getURL(){
				return "get_friend_info";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_friend_info_Request(pDat,off,size,this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_get_friend_info_Response(pDat,off,size);
			}

		}
		/// <summary>
		/// Besides the friend_array rows, it carries a has_board_update byte and a board_url
		/// string.
		/// </summary>
		public class get_friend_info_R : GssProtocolBase
		{
			public byte success;
			public short num;
			public friend_info[] friend_array;
			public byte has_board_update;
			public string board_url;
			public get_friend_info_R() : base ( GAMECONNECT_CMDID.GAMECONNECT_GET_FRIEND_INFO_RESPONSE ) {
			}
			/// <summary>
			/// Allocates count friend_info objects so each row can be written by index.
			/// </summary>
			public void make_friend_array(int count){
				friend_array = new friend_info[count];
				for(int i=0;i<count;++i){
					friend_array[i] = new friend_info();
				}
			}
		}
		/// <summary>
		/// Same payload layout as get_friend_info_Q: user_id, a short num and int ids.
		/// </summary>
		public class search_friend_id_Q : GssProtocolBase
		{
			public int user_id;
			public short num;
			public int[] friend_id_array;
			public search_friend_id_Q() : base ( GAMECONNECT_CMDID.GAMECONNECT_SEARCH_FRIEND_ID_REQUEST ) {
			}
			public void make_friend_id_array(int count){
				friend_id_array = new int[count];
			}
			protected override string connect_getURL(){
				return "search_friend_id";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_search_friend_id_Request(pDat,off,size,this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_search_friend_id_Response(pDat,off,size);
			}

		}
		/// <summary>
		/// Same success, num and friend_array layout as search_friend_name_R.
		/// </summary>
		public class search_friend_id_R : GssProtocolBase
		{
			public byte success;
			public short num;
			public friend_info[] friend_array;
			public search_friend_id_R() : base ( GAMECONNECT_CMDID.GAMECONNECT_SEARCH_FRIEND_ID_RESPONSE ) {
			}
			public void make_friend_array(int count){
				friend_array = new friend_info[count];
				for(int i=0;i<count;++i){
					friend_array[i] = new friend_info();
				}
			}
		}
		/// <summary>
		/// Sends user_id and a single name string.
		/// </summary>
		public class search_friend_name_Q : GssProtocolBase
		{
			public int user_id;
			public string name;
			public search_friend_name_Q() : base ( GAMECONNECT_CMDID.GAMECONNECT_SEARCH_FRIEND_NAME_REQUEST ) {
			}
			protected override string connect_getURL(){
				return "search_friend_name";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_search_friend_name_Request(pDat,off,size,this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_search_friend_name_Response(pDat,off,size);
			}

		}
		public class search_friend_name_R : GssProtocolBase
		{
			public byte success;
			public short num;
			public friend_info[] friend_array;
			public search_friend_name_R() : base ( GAMECONNECT_CMDID.GAMECONNECT_SEARCH_FRIEND_NAME_RESPONSE ) {
			}
			/// <summary>
			/// Same fill pattern; for count 0, friend_array becomes an empty array rather than
			/// null.
			/// </summary>
			public void make_friend_array(int count){
				friend_array = new friend_info[count];
				for(int i=0;i<count;++i){
					friend_array[i] = new friend_info();
				}
			}
		}
		/// <summary>
		/// Sends only user_id.
		/// </summary>
		public class search_friend_level_Q : GssProtocolBase
		{
			public int user_id;
			public search_friend_level_Q() : base ( GAMECONNECT_CMDID.GAMECONNECT_SEARCH_FRIEND_LEVEL_REQUEST ) {
			}
			protected override string connect_getURL(){
				return "search_friend_level";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_search_friend_level_Request(pDat,off,size,this);
			}
			protected override GssProtocolBase connectParam_res(byte[] pDat, int off, int size){
				return GameConnectProt.gameConnect_search_friend_level_Response(pDat,off,size);
			}

		}
		public partial class search_friend_level_R : GssProtocolBase
		{
			/// <summary>
			/// success, num and friend_array match the fields of the other friend search responses.
			/// </summary>
			public byte success;
			public short num;
			public friend_info[] friend_array;
			public search_friend_level_R() : base ( GAMECONNECT_CMDID.GAMECONNECT_SEARCH_FRIEND_LEVEL_RESPONSE ) {
			}
		}
	}
}
