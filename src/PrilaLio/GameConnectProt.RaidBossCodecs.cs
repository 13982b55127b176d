/*
 * Encodes several game requests into a byte buffer and decodes the matching responses from one, as
 * static members of a partial MonoBehaviour class: performance list, base state, raid boss detail,
 * raid boss participation and raid boss start, plus a raid boss end request. Each _Request method
 * casts the generic protocol object to its own request type, writes fields in a fixed order
 * through GameConnectUtil encoders, and returns the offset just past the last byte written. Each
 * _Response method moves a running cursor forward from off. It reads a success byte first, then
 * fixed one-, two- or four-byte values, or a four-byte length followed by that many string bytes.
 * Repeated data is read count first, then either column by column across all entries or record by
 * record, so the read order must match the sender's byte order exactly. If a read throws, the
 * exception leaves the method and no partially filled object is returned.
 */
using UnityEngine;
using PrilaLio;
namespace PrilaLio
{
	public partial class GameConnectProt : MonoBehaviour
	{
		/**
		 *	@brief		パフォーマンスリスト取得_リクエスト
		 */
		public static int gameConnect_get_performance_list_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			// The cast expects the caller to pass a get_performance_list_Q. Any other subtype
			// throws InvalidCastException here, before anything is written.
			get_performance_list_Q prot = (get_performance_list_Q)_c;
			// The encoder returns the number of bytes it wrote, so adding it moves off to the next
			// free position. The method's result is therefore the end offset, not a length.
			off += GameConnectUtil.e_int2byte(pDat, off, size, prot.user_id);
			// Clearing prot and _c only drops these local references; the caller's request object
			// is left as it was.
			prot = null;
			_c = null;
			return off; 
		}
		/**
		 *	@brief		パフォーマンスリスト取得_レスポンス
		 */
		public static GameConnect.GssProtocolBase gameConnect_get_performance_list_Response(byte[] pDat, int off, int size)
		{
			// success becomes true only after the last field is read. The finally block uses it to
			// drop the object if any read threw.
			bool success = false;
			int wk_len;
			get_performance_list_R wk = null;
			try{
				// A new response object is built on every call, and the method keeps no state in
				// the class between calls.
				wk = new get_performance_list_R();
				// Every response in this class starts with this success byte. It is stored as read
				// and not checked, so decoding goes on whatever its value.
				wk.success = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;
				// The entry count here is two bytes, unlike the one-byte counts in the raid boss
				// responses, and it sizes every per-entry array below.
				wk.num = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;
				// The data is laid out column by column: all names, then all ranks, and so on.
				// With num = 2 the order is name0, name1, rank0, rank1, flag0, flag1, and on
				// through info1.
				wk.make_name( wk.num );
				for( int i = 0; i < wk.num; i++ )
				{
					// Each string is a four-byte length followed by that many bytes. With a length
					// of 0 or less the slot is not assigned and only the four length bytes are
					// consumed.
					wk_len = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if( wk_len > 0 )
					{
						wk.name[i] = GameConnectUtil.mekeString( pDat, off, wk_len );
						off += wk_len;
					}
				}
				// rank, flag and new_flag are one byte per entry, so with num = 3 these three
				// columns take 9 bytes together.
				wk.make_rank( wk.num );
				for( int i = 0; i < wk.num; i++ )
				{
					wk.rank[i] = GameConnectUtil.d_byte2byte( pDat, off, size );
					off++;
				}
				wk.make_flag( wk.num );
				for( int i = 0; i < wk.num; i++ )
				{
					wk.flag[i] = GameConnectUtil.d_byte2byte( pDat, off, size );
					off++;
				}
				wk.make_new_flag( wk.num );
				for( int i = 0; i < wk.num; i++ )
				{
					wk.new_flag[i] = GameConnectUtil.d_byte2byte( pDat, off, size );
					off++;
				}
				// exp, capital and appli_item_id are four bytes per entry and appli_item_num is
				// two. Reading any column at the wrong width shifts every later field.
				wk.make_exp( wk.num );
				for( int i = 0; i < wk.num; i++ )
				{
					wk.exp[i] = GameConnectUtil.d_byte2int( pDat, off, size );
					off += 4;
				}
				wk.make_capital( wk.num );
				for( int i = 0; i < wk.num; i++ )
				{
					wk.capital[i] = GameConnectUtil.d_byte2int( pDat, off, size );
					off += 4;
				}
				wk.make_appli_item_id( wk.num );
				for( int i = 0; i < wk.num; i++ )
				{
					wk.appli_item_id[i] = GameConnectUtil.d_byte2int( pDat, off, size );
					off += 4;
				}
				wk.make_appli_item_num( wk.num );
				for( int i = 0; i < wk.num; i++ )
				{
					wk.appli_item_num[i] = GameConnectUtil.d_byte2short( pDat, off, size );
					off += 2;
				}
				// info strings close the body and use the same length-prefixed form as name.
				wk.make_info( wk.num );
				for( int i = 0; i < wk.num; i++ )
				{
					wk_len = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if( wk_len > 0 )
					{
						wk.info[i] = GameConnectUtil.mekeString( pDat, off, wk_len );
						off += wk_len;
					}
				}
				// Reaching this line means every column was read, and only then is the object
				// kept.
				success = true;
				
			}
			finally
			{
				// There is no catch, so an exception from any read still leaves the method.
				// Nulling wk here only ensures that a half-built object is never handed back.
				if( success == false ) wk = null;
			}
			return wk;
		}
		/**
		 *	@brief		ユーザ基本絵状態取得_リクエスト
		 */
		public static int gameConnect_get_base_state_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			// The layout matches the performance list request: only the four-byte user id is sent.
			get_base_state_Q prot = (get_base_state_Q)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, prot.user_id);
			prot = null;
			_c = null;
			return off; 
		}
		/**
		 *	@brief		ユーザ基本絵状態取得_レスポンス
		 */
		public static GameConnect.GssProtocolBase gameConnect_get_base_state_Response(byte[] pDat, int off, int size)
		{
			bool success = false;
			get_base_state_R wk = null;
			try{
				// The body has a fixed size: one success byte, six two-byte fields and a one-byte
				// friend_max, 14 bytes in all.
				wk = new get_base_state_R();
				wk.success = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;
				wk.base_level = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;
				wk.unit_storage = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;
				wk.ship_storage = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;
				wk.character_storage = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;
				wk.option_part_storage = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;
				wk.en_max = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;
				// friend_max is a single byte, unlike the two-byte storage and EN fields above it.
				wk.friend_max = GameConnectUtil.d_byte2byte( pDat, off, size );
				off++;
				success = true;
				
			}
			finally
			{
				if( success == false ) wk = null;
			}
			return wk;
		}
		
		/**
		 *	@brief		BOSS詳細情報取得_リクエスト
		 */
		public static int gameConnect_get_raid_boss_detail_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			get_raid_boss_detail_Q prot = (get_raid_boss_detail_Q)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, prot.user_id);
			// raid_boss_id follows user_id. The string encoder's return value, like the int
			// encoder's, advances off by the number of bytes it produced.
			off += GameConnectUtil.e_string2byte(pDat, off, size, prot.raid_boss_id);
			prot = null;
			_c = null;
			return off; 
		}
		/**
		 *	@brief		BOSS詳細情報取得_レスポンス
		 */
		public static GameConnect.GssProtocolBase gameConnect_get_raid_boss_detail_Response(byte[] pDat, int off, int size)
		{
			bool success = false;
			int wk_len;
			get_raid_boss_detail_R wk = null;
			try{
				wk = new get_raid_boss_detail_R();
				wk.success = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;
				// time arrives as a length-prefixed string, not a number. A length of 0 or less
				// leaves it unassigned.
				wk_len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				if( wk_len > 0 )
				{
					wk.time = GameConnectUtil.mekeString( pDat, off, wk_len );
					off += wk_len;
				}
				wk.raid_boss_type = GameConnectUtil.d_byte2byte( pDat, off, size );
				off++;
				
				// This one-byte count sizes the seven per-entry arrays that follow, read column by
				// column: all unit ids, then all charcter ids, and so on.
				wk.num = GameConnectUtil.d_byte2byte( pDat, off, size );
				off++;
				wk.make_unit_id( wk.num );
				for( int i = 0; i < wk.num; i++ )
				{
					wk.unit_id[i] = GameConnectUtil.d_byte2int( pDat, off, size );
					off += 4;
				}
				wk.make_charcter_id( wk.num );
				for( int i = 0; i < wk.num; i++ )
				{
					wk.charcter_id[i] = GameConnectUtil.d_byte2int( pDat, off, size );
					off += 4;
				}
				wk.make_option_part_id( wk.num );
				for( int i = 0; i < wk.num; i++ )
				{
					wk.option_part_id[i] = GameConnectUtil.d_byte2int( pDat, off, size );
					off += 4;
				}
				wk.make_hp_max( wk.num );
				for( int i = 0; i < wk.num; i++ )
				{
					// hp_max and hp_now are length-prefixed strings for each entry, so each entry
					// takes four bytes plus its string length rather than a fixed width.
					wk_len = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if( wk_len > 0 )
					{
						wk.hp_max[i] = GameConnectUtil.mekeString( pDat, off, wk_len );
						off += wk_len;
					}
				}
				wk.make_hp_now( wk.num );
				for( int i = 0; i < wk.num; i++ )
				{
					wk_len = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if( wk_len > 0 )
					{
						wk.hp_now[i] = GameConnectUtil.mekeString( pDat, off, wk_len );
						off += wk_len;
					}
				}
				wk.make_unit_level( wk.num );
				for( int i = 0; i < wk.num; i++ )
				{
					wk.unit_level[i] = GameConnectUtil.d_byte2short( pDat, off, size );
					off += 2;
				}
				wk.make_charcter_level( wk.num );
				for( int i = 0; i < wk.num; i++ )
				{
					wk.charcter_level[i] = GameConnectUtil.d_byte2short( pDat, off, size );
					off += 2;
				}
				
				// A second, separate count sizes the point slayer records. Each record is read
				// whole, 1 + 2 + 4 = 7 bytes, before the next one starts.
				wk.point_slayer_num = GameConnectUtil.d_byte2byte( pDat, off, size );
				off++;
				wk.make_point_slayer_array( wk.point_slayer_num );
				for( int i = 0; i < wk.point_slayer_num; i++ )
				{
					wk.point_slayer_array[i].type = GameConnectUtil.d_byte2byte( pDat, off, size );
					off++;
					wk.point_slayer_array[i].magnification = GameConnectUtil.d_byte2short(pDat, off, size );
					off += 2;
					wk.point_slayer_array[i].appli_item_id = GameConnectUtil.d_byte2int( pDat, off, size );
					off += 4;
				}
				// Boss slayer records follow straight after, each 1 + 2 + 2 + 2 + 4 = 11 bytes.
				// With both slayer counts at 0, the body ends two count bytes after the last
				// charcter_level.
				wk.boss_slayer_num = GameConnectUtil.d_byte2byte( pDat, off, size );
				off++;
				wk.make_boss_slayer_array( wk.boss_slayer_num );
				for( int i = 0; i < wk.boss_slayer_num; i++ )
				{
					wk.boss_slayer_array[i].type = GameConnectUtil.d_byte2byte( pDat, off, size );
					off++;
					wk.boss_slayer_array[i].atk_pow = GameConnectUtil.d_byte2short(pDat, off, size );
					off += 2;
					wk.boss_slayer_array[i].def_pow = GameConnectUtil.d_byte2short(pDat, off, size );
					off += 2;
					wk.boss_slayer_array[i].abs_pow = GameConnectUtil.d_byte2short(pDat, off, size );
					off += 2;
					wk.boss_slayer_array[i].appli_item_id = GameConnectUtil.d_byte2int( pDat, off, size );
					off += 4;
				}
				success = true;
				
			}
			finally
			{
				if( success == false ) wk = null;
			}
			return wk;
		}
		
		/**
		 *	@brief		BOSS参加情報取得_リクエスト
		 */
		public static int gameConnect_get_raid_boss_participation_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			get_raid_boss_participation_Q prot = (get_raid_boss_participation_Q)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, prot.user_id);
			// The byte layout matches the detail request: the user id, then raid_boss_id.
			off += GameConnectUtil.e_string2byte(pDat, off, size, prot.raid_boss_id);
			prot = null;
			_c = null;
			return off; 
		}
		/**
		 *	@brief		BOSS参加情報取得_レスポンス
		 */
		public static GameConnect.GssProtocolBase gameConnect_get_raid_boss_participation_Response(byte[] pDat, int off, int size)
		{
			bool success = false;
			int wk_len;
			get_raid_boss_participation_R wk = null;
			try{
				wk = new get_raid_boss_participation_R();
				wk.success = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;
				// This one-byte count sizes six columns of num entries each: names, unit ids,
				// levels, damege strings, battle counts and break counts.
				wk.num = GameConnectUtil.d_byte2byte( pDat, off, size );
				off ++;
				wk.make_name( wk.num );
				for( int i = 0; i < wk.num; i++ )
				{
					wk_len = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if( wk_len > 0 )
					{
						wk.name[i] = GameConnectUtil.mekeString( pDat, off, wk_len );
						off += wk_len;
					}
				}
				wk.make_unit_id( wk.num );
				for( int i = 0; i < wk.num; i++ )
				{
					wk.unit_id[i] = GameConnectUtil.d_byte2int( pDat, off, size );
					off += 4;
				}
				wk.make_level( wk.num );
				for( int i = 0; i < wk.num; i++ )
				{
					wk.level[i] = GameConnectUtil.d_byte2short( pDat, off, size );
					off += 2;
				}
				wk.make_damege( wk.num );
				for( int i = 0; i < wk.num; i++ )
				{
					// damege is a length-prefixed string per entry, so its width varies, while
					// battle_num and break_num that follow are fixed four-byte values.
					wk_len = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if( wk_len > 0 )
					{
						wk.damege[i] = GameConnectUtil.mekeString( pDat, off, wk_len );
						off += wk_len;
					}
				}
				wk.make_battle_num( wk.num );
				for( int i = 0; i < wk.num; i++ )
				{
					wk.battle_num[i] = GameConnectUtil.d_byte2int( pDat, off, size );
					off += 4;
				}
				wk.make_break_num( wk.num );
				for( int i = 0; i < wk.num; i++ )
				{
					wk.break_num[i] = GameConnectUtil.d_byte2int( pDat, off, size );
					off += 4;
				}
				success = true;
				
			}
			finally
			{
				if( success == false ) wk = null;
			}
			return wk;
		}
		
		/**
		 *	@brief		BOSS戦開始_リクエスト
		 */
		public static int gameConnect_raid_boss_start_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			raid_boss_start_Q prot = (raid_boss_start_Q)_c;
			// Fields are written in exactly this order, mixing ints, strings and one short. now_en
			// goes through the two-byte encoder, while use_en uses the four-byte one.
			off += GameConnectUtil.e_int2byte(pDat, off, size, prot.user_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, prot.ticket_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, prot.raid_boss_id);
			off += GameConnectUtil.e_int2byte(pDat, off, size, prot.use_en);
			off += GameConnectUtil.e_string2byte(pDat, off, size, prot.stage_id);
			off += GameConnectUtil.e_int2byte(pDat, off, size, prot.item_id);
			off += GameConnectUtil.e_short2byte(pDat, off, size, prot.now_en);
			off += GameConnectUtil.e_int2byte(pDat, off, size, prot.friend_id);
			prot = null;
			_c = null;
			return off; 
		}
		/**
		 *	@brief		BOSS戦開始_レスポンス
		 */
		public static GameConnect.GssProtocolBase gameConnect_raid_boss_start_Response(byte[] pDat, int off, int size)
		{
			bool success = false;
			int wk_len;
			raid_boss_start_R wk = null;
			try{
				wk = new raid_boss_start_R();
				wk.success = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;
				// num is read before the hp strings and is reused below to size parameter_master,
				// so the two lists share one count.
				wk.num = GameConnectUtil.d_byte2byte( pDat, off, size );
				off++;
				wk.make_hp( wk.num );
				for( int i = 0; i < wk.num; i++ )
				{
					wk_len = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if( wk_len > 0 )
					{
						wk.hp[i] = GameConnectUtil.mekeString( pDat, off, wk_len );
						off += wk_len;
					}
				}
				
				// master_num is two bytes, while num above is one byte, and it is read only after
				// all the hp strings.
				wk.master_num = GameConnectUtil.d_byte2short( pDat, off, size );
				off += 2;
				
				// container_num and rera_flag sit between master_num and the battle master
				// records. They must be read here for the records to start at the right offset.
				wk.container_num = GameConnectUtil.d_byte2byte( pDat, off, size );
				off ++;
				
				wk.rera_flag = GameConnectUtil.d_byte2byte( pDat, off, size );
				off++;
				
				// Each battle master record is read whole. It has 44 fixed bytes, including three
				// four-byte length prefixes, plus the lengths of pos_id, camp and
				// friendly_appli_pos_id. For example, strings of 3, 1 and 0 bytes make the record
				// 48 bytes.
				wk.make_battle_master( wk.master_num );
				for( int i = 0; i < wk.master_num; i++ )
				{
					wk_len = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if( wk_len > 0 )
					{
						wk.battle_master[i].pos_id = GameConnectUtil.mekeString( pDat, off, wk_len );
						off += wk_len;
					}
					wk_len = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if( wk_len > 0 )
					{
						wk.battle_master[i].camp = GameConnectUtil.mekeString( pDat, off, wk_len );
						off += wk_len;
					}
					wk.battle_master[i].reinforcement = GameConnectUtil.d_byte2byte( pDat, off, size );
					off ++;
					wk.battle_master[i].arg1 = GameConnectUtil.d_byte2short( pDat, off, size );
					off += 2;
					wk.battle_master[i].arg2 = GameConnectUtil.d_byte2short( pDat, off, size );
					off += 2;
					wk.battle_master[i].pos_x = GameConnectUtil.d_byte2byte( pDat, off, size );
					off ++;
					wk.battle_master[i].pos_y = GameConnectUtil.d_byte2byte( pDat, off, size );
					off ++;
					wk.battle_master[i].way = GameConnectUtil.d_byte2byte( pDat, off, size );
					off ++;
					wk.battle_master[i].aggress = GameConnectUtil.d_byte2byte( pDat, off, size );
					off ++;
					wk.battle_master[i].unit_id = GameConnectUtil.d_byte2int( pDat, off, size );
					off += 4;
					wk.battle_master[i].unit_level = GameConnectUtil.d_byte2short(pDat, off, size );
					off += 2;
					wk.battle_master[i].option_part_id = GameConnectUtil.d_byte2int( pDat, off, size );
					off += 4;
					wk.battle_master[i].character_id = GameConnectUtil.d_byte2int( pDat, off, size );
					off += 4;
					wk.battle_master[i].character_level = GameConnectUtil.d_byte2short(pDat, off, size );
					off += 2;
					wk.battle_master[i].enemy_wait_time = GameConnectUtil.d_byte2int(pDat, off, size );
					off += 4;
					wk.battle_master[i].enemy_follow_target = GameConnectUtil.d_byte2byte( pDat, off, size );
					off ++;
					// The third string sits in the middle of the record, after
					// enemy_follow_target. Its length prefix is consumed even when the length is
					// 0.
					wk_len = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if( wk_len > 0 )
					{
						wk.battle_master[i].friendly_appli_pos_id = GameConnectUtil.mekeString( pDat, off, wk_len );
						off += wk_len;
					}
					wk.battle_master[i].container_appearance_rate = GameConnectUtil.d_byte2byte( pDat, off, size );
					off ++;
					wk.battle_master[i].raid_boss_flag = GameConnectUtil.d_byte2byte( pDat, off, size );
					off ++;
				}
				// parameter_master is sized by num, not master_num. Each record is a four-byte hp
				// followed by three two-byte values, 10 bytes in all.
				wk.make_parameter_master( wk.num );
				for( int i = 0; i < wk.num; i++ )
				{
					wk.parameter_master[i].hp = GameConnectUtil.d_byte2int(pDat, off, size );
					off += 4;
					wk.parameter_master[i].weapon_power = GameConnectUtil.d_byte2short(pDat, off, size );
					off += 2;
					wk.parameter_master[i].defense = GameConnectUtil.d_byte2short(pDat, off, size );
					off += 2;
					wk.parameter_master[i].response = GameConnectUtil.d_byte2short(pDat, off, size );
					off += 2;
				}
				// A two-byte magnification closes the body, after every record.
				wk.magnification = GameConnectUtil.d_byte2short(pDat, off, size );
				off += 2;
				
				success = true;
				
			}
			finally
			{
				if( success == false ) wk = null;
			}
			return wk;
		}
		
		/**
		 *	@brief		BOSS戦終了_リクエスト
		 */
		public static int gameConnect_raid_boss_end_Request( byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c )
		{
			raid_boss_end_Q prot = (raid_boss_end_Q)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, prot.user_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, prot.ticket_id);
			off += GameConnectUtil.e_byte2byte(pDat, off, size, prot.clear);
			off += GameConnectUtil.e_int2byte(pDat, off, size, prot.capital);
			// Each variable list is written as a one-byte count followed by its entries. Each loop
			// is bounded by the same field that was written as the count.
			off += GameConnectUtil.e_byte2byte(pDat, off, size, prot.raid_boss_num);
			// raid_boss_num bounds both the position id list and the damage list, so both arrays
			// need at least that many elements. All position ids are written before any damage
			// value.
			for (int i=0; i <prot.raid_boss_num; i++){
				off += GameConnectUtil.e_string2byte(pDat, off, size, prot.raid_boss_pos_id[i]);
			}
			for (int i=0; i <prot.raid_boss_num; i++){
				off += GameConnectUtil.e_string2byte(pDat, off, size, prot.damage[i]);
			}
			off += GameConnectUtil.e_string2byte(pDat, off, size, prot.stage_id);
			off += GameConnectUtil.e_int2byte(pDat, off, size, prot.friend_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, prot.raid_boss_id);
			// lost_item_num prefixes a list of string ids, written in array order.
			off += GameConnectUtil.e_byte2byte(pDat, off, size, prot.lost_item_num);
			for (int i=0; i <prot.lost_item_num; i++){
				off += GameConnectUtil.e_string2byte(pDat, off, size, prot.lost_item_id[i]);
			}
			// num counts sub_cord records. Each is written field by field: id, type, card_id, lv,
			// exp, value, time, text, level_cap.
			off += GameConnectUtil.e_byte2byte(pDat, off, size, prot.num);
			for (int i=0; i <prot.num; i++){
				off += GameConnectUtil.e_string2byte(pDat, off, size, prot.sub_cord[i].id);
				off += GameConnectUtil.e_byte2byte(pDat, off, size, prot.sub_cord[i].type);
				// card_id goes through the string encoder after ToString, so its value is sent as
				// text.
				off += GameConnectUtil.e_string2byte(pDat, off, size, prot.sub_cord[i].card_id.ToString());
				off += GameConnectUtil.e_short2byte(pDat, off, size, prot.sub_cord[i].lv);
				off += GameConnectUtil.e_int2byte(pDat, off, size, prot.sub_cord[i].exp);
				off += GameConnectUtil.e_int2byte(pDat, off, size, prot.sub_cord[i].value);
				off += GameConnectUtil.e_string2byte(pDat, off, size, prot.sub_cord[i].time);
				off += GameConnectUtil.e_string2byte(pDat, off, size, prot.sub_cord[i].text);
				off += GameConnectUtil.e_byte2byte(pDat, off, size, prot.sub_cord[i].level_cap);
			}
			// Only force[0] is written. Its three id lists have fixed lengths of 6, 15 and 6 with
			// no count prefix, so those arrays need at least that many elements and the stream
			// carries exactly 27 strings before the ship fields.
			for (int i=0; i <1; i++){					
				for (int j=0; j <6; j++){
					off += GameConnectUtil.e_string2byte(pDat, off, size, prot.force[i].unit_user_item_ids[j]);
				}
				for (int j=0; j <15; j++){
					off += GameConnectUtil.e_string2byte(pDat, off, size, prot.force[i].character_user_item_ids[j]);
				}
				for (int j=0; j <6; j++){
					off += GameConnectUtil.e_string2byte(pDat, off, size, prot.force[i].option_part_user_item_ids[j]);
				}
				off += GameConnectUtil.e_string2byte(pDat, off, size, prot.force[i].ship_user_item_id);
				off += GameConnectUtil.e_string2byte(pDat, off, size, prot.force[i].ship_character_user_item_id);
				off += GameConnectUtil.e_string2byte(pDat, off, size, prot.force[i].ship_option_part_user_item_id);
				off += GameConnectUtil.e_string2byte(pDat, off, size, prot.force[i].leader_id);
				off += GameConnectUtil.e_string2byte(pDat, off, size, prot.force[i].leader_character_id);
				off += GameConnectUtil.e_string2byte(pDat, off, size, prot.force[i].leader_option_part);
				off += GameConnectUtil.e_byte2byte(pDat, off, size, prot.force[i].force_index);
				off += GameConnectUtil.e_string2byte(pDat, off, size, prot.force[i].force_id);
			}
			// use_item is exactly four ints with no count, so the array needs at least four
			// elements.
			for (int i=0; i <4; i++){				
				off += GameConnectUtil.e_int2byte(pDat, off, size, prot.use_item[i]);
			}
			// Updated units, ships and characters each follow as a count and then records. Unit
			// and ship records share one shape, while character records carry no develop_flag.
			off += GameConnectUtil.e_byte2byte(pDat, off, size, prot.update_unit_num);
			for (int i=0; i <prot.update_unit_num; i++){				
				off += GameConnectUtil.e_string2byte(pDat, off, size, prot.update_unit_array[i].user_item_id);
				off += GameConnectUtil.e_int2byte(pDat, off, size, prot.update_unit_array[i].unit_id);
				off += GameConnectUtil.e_short2byte(pDat, off, size, prot.update_unit_array[i].unit_level);
				off += GameConnectUtil.e_byte2byte(pDat, off, size, prot.update_unit_array[i].unit_lasting);
				off += GameConnectUtil.e_int2byte(pDat, off, size, prot.update_unit_array[i].unit_exp);
				off += GameConnectUtil.e_byte2byte(pDat, off, size, prot.update_unit_array[i].level_cap);
				off += GameConnectUtil.e_byte2byte(pDat, off, size, prot.update_unit_array[i].new_flag);
				off += GameConnectUtil.e_byte2byte(pDat, off, size, prot.update_unit_array[i].develop_flag);
				off += GameConnectUtil.e_byte2byte(pDat, off, size, prot.update_unit_array[i].lock_flag);
				off += GameConnectUtil.e_short2byte(pDat, off, size, prot.update_unit_array[i].status);
			}
			off += GameConnectUtil.e_byte2byte(pDat, off, size, prot.update_ship_num);
			for (int i=0; i <prot.update_ship_num; i++){				
				off += GameConnectUtil.e_string2byte(pDat, off, size, prot.update_ship_array[i].user_item_id);
				off += GameConnectUtil.e_int2byte(pDat, off, size, prot.update_ship_array[i].battle_ship_id);
				off += GameConnectUtil.e_short2byte(pDat, off, size, prot.update_ship_array[i].battle_ship_level);
				off += GameConnectUtil.e_byte2byte(pDat, off, size, prot.update_ship_array[i].battle_ship_lasting);
				off += GameConnectUtil.e_int2byte(pDat, off, size, prot.update_ship_array[i].battle_ship_exp);
				off += GameConnectUtil.e_byte2byte(pDat, off, size, prot.update_ship_array[i].level_cap);
				off += GameConnectUtil.e_byte2byte(pDat, off, size, prot.update_ship_array[i].new_flag);
				off += GameConnectUtil.e_byte2byte(pDat, off, size, prot.update_ship_array[i].develop_flag);
				off += GameConnectUtil.e_byte2byte(pDat, off, size, prot.update_ship_array[i].lock_flag);
				off += GameConnectUtil.e_short2byte(pDat, off, size, prot.update_ship_array[i].status);
			}
			off += GameConnectUtil.e_byte2byte(pDat, off, size, prot.update_character_num);
			for (int i=0; i <prot.update_character_num; i++){				
				off += GameConnectUtil.e_string2byte(pDat, off, size, prot.update_character_array[i].user_item_id);
				off += GameConnectUtil.e_int2byte(pDat, off, size, prot.update_character_array[i].character_id);
				off += GameConnectUtil.e_short2byte(pDat, off, size, prot.update_character_array[i].character_level);
				off += GameConnectUtil.e_byte2byte(pDat, off, size, prot.update_character_array[i].character_lasting);
				off += GameConnectUtil.e_int2byte(pDat, off, size, prot.update_character_array[i].character_exp);
				off += GameConnectUtil.e_byte2byte(pDat, off, size, prot.update_character_array[i].level_cap);
				off += GameConnectUtil.e_byte2byte(pDat, off, size, prot.update_character_array[i].new_flag);
				off += GameConnectUtil.e_byte2byte(pDat, off, size, prot.update_character_array[i].lock_flag);
				off += GameConnectUtil.e_short2byte(pDat, off, size, prot.update_character_array[i].status);
			}
			// The friend leader fields have a fixed width, with four-byte ids and two-byte levels
			// and no count or length prefix.
			off += GameConnectUtil.e_int2byte(pDat, off, size, prot.friend_leader_unit_id);
			off += GameConnectUtil.e_short2byte(pDat, off, size, prot.friend_leader_unit_level);
			off += GameConnectUtil.e_int2byte(pDat, off, size, prot.friend_leader_character_id);
			off += GameConnectUtil.e_short2byte(pDat, off, size, prot.friend_leader_character_level);
			off += GameConnectUtil.e_int2byte(pDat, off, size, prot.friend_leader_sub_character_id);
			off += GameConnectUtil.e_int2byte(pDat, off, size, prot.friend_leader_op_id);

			// The last field is a four-byte time value, and the returned off points just past it.
			off += GameConnectUtil.e_int2byte(pDat, off, size, prot.time);

			prot = null;
			_c = null;
			return off; 
		}
		
	}
}
