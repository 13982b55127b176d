/*
 * Converts friend, blacklist, gift and trade messages between request and response objects and a
 * flat byte buffer for the GameConnect connection. Each request encoder casts the shared
 * GssProtocolBase argument to its own query type, writes fields in a fixed order through
 * GameConnectUtil's e_* helpers, and returns the offset just past the last byte written. Each
 * response decoder reads a one-byte success flag, then any counts, fixed-width numbers and
 * length-prefixed strings in wire order, and returns a new response object. List responses read
 * one short count and then several blocks of that many entries each, one block after another.
 */
using PrilaLio.GameConnect;
using UnityEngine;
namespace PrilaLio
{
	public partial class GameConnectProt : MonoBehaviour
	{
		/// <summary>
		/// Decodes the one-byte reply to a blacklist cancel: only the success byte is read,
		/// starting at off. A buffer holding that byte at off yields a blacklist_cancel_R whose
		/// success is that byte value.
		/// </summary>
		public static GssProtocolBase gameConnect_blacklist_cancel_Response(byte[] pDat, int off, int size)
		{
			// The flag is set only after every read has finished, so the finally block can tell a
			// complete decode from one that an exception cut short.
			bool flag = false;
			GameConnectProt.blacklist_cancel_R blacklist_cancel_R = null;
			GssProtocolBase result;
			try
			{
				blacklist_cancel_R = new GameConnectProt.blacklist_cancel_R();
				// Every response in this file starts with this success byte, read before any other
				// field.
				blacklist_cancel_R.success = GameConnectUtil.d_byte2byte(pDat, off, size);
				// off is a by-value parameter, so this advance and every later one stay inside the
				// method; the caller gets the object but not the number of bytes consumed.
				off++;
				flag = true;
				result = blacklist_cancel_R;
			}
			finally
			{
				// Runs on both paths. With no catch clause, an exception from a read still
				// propagates after the local is cleared, so the caller never receives a partly
				// filled object.
				if (!flag)
				{
					blacklist_cancel_R = null;
				}
			}
			return result;
		}
		/// <summary>
		/// Writes a gj_trans query as user_id, ticket_id, a short count, then that many friend ids
		/// as ints. It returns the absolute end offset, not the byte count: starting at 10, it
		/// returns 10 plus everything written.
		/// </summary>
		public static int gameConnect_gj_trans_Request(byte[] pDat, int off, int size, GssProtocolBase _c)
		{
			GameConnectProt.gj_trans_Q gj_trans_Q = (GameConnectProt.gj_trans_Q)_c;
			// Each e_* helper returns the bytes it wrote, so adding it to off keeps the next field
			// right after this one.
			off += GameConnectUtil.e_int2byte(pDat, off, size, gj_trans_Q.user_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, gj_trans_Q.ticket_id);
			// The count goes out as a short. The receiver has to read it before the id list so it
			// knows how many ints follow.
			off += GameConnectUtil.e_short2byte(pDat, off, size, gj_trans_Q.num);
			// friend_id_array must hold at least num entries. With num 3, three ints (12 bytes)
			// follow the 2-byte count; with num 0 nothing follows it.
			for (int i = 0; i < gj_trans_Q.num; i++)
			{
				off += GameConnectUtil.e_int2byte(pDat, off, size, gj_trans_Q.friend_id_array[i]);
			}
			// Clearing the locals only drops these references; the caller's query object is
			// untouched.
			gj_trans_Q = null;
			_c = null;
			// Callers can use this end offset as the start of whatever they write next into the
			// same buffer.
			return off;
		}
		/// <summary>
		/// Same single-success-byte layout as the other action replies; no other fields follow.
		/// </summary>
		public static GssProtocolBase gameConnect_gj_trans_Response(byte[] pDat, int off, int size)
		{
			bool flag = false;
			GameConnectProt.gj_trans_R gj_trans_R = null;
			GssProtocolBase result;
			try
			{
				gj_trans_R = new GameConnectProt.gj_trans_R();
				gj_trans_R.success = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;
				flag = true;
				result = gj_trans_R;
			}
			finally
			{
				if (!flag)
				{
					gj_trans_R = null;
				}
			}
			return result;
		}
		/// <summary>
		/// Writes user_id, ticket_id and then cancel_user_id, the id of the friend to remove, in
		/// that fixed order.
		/// </summary>
		public static int gameConnect_friend_delete_Request(byte[] pDat, int off, int size, GssProtocolBase _c)
		{
			GameConnectProt.friend_delete_Q friend_delete_Q = (GameConnectProt.friend_delete_Q)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, friend_delete_Q.user_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, friend_delete_Q.ticket_id);
			off += GameConnectUtil.e_int2byte(pDat, off, size, friend_delete_Q.cancel_user_id);
			friend_delete_Q = null;
			_c = null;
			return off;
		}
		/// <summary>
		/// Reads only the success byte for a friend delete reply.
		/// </summary>
		public static GssProtocolBase gameConnect_friend_delete_Response(byte[] pDat, int off, int size)
		{
			bool flag = false;
			GameConnectProt.friend_delete_R friend_delete_R = null;
			GssProtocolBase result;
			try
			{
				friend_delete_R = new GameConnectProt.friend_delete_R();
				friend_delete_R.success = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;
				flag = true;
				result = friend_delete_R;
			}
			finally
			{
				if (!flag)
				{
					friend_delete_R = null;
				}
			}
			return result;
		}
		/// <summary>
		/// The list query carries only the user id; it has no ticket, unlike the action requests
		/// that change state.
		/// </summary>
		public static int gameConnect_get_friend_info_list_Request(byte[] pDat, int off, int size, GssProtocolBase _c)
		{
			GameConnectProt.get_friend_info_list_Q get_friend_info_list_Q = (GameConnectProt.get_friend_info_list_Q)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, get_friend_info_list_Q.user_id);
			get_friend_info_list_Q = null;
			_c = null;
			return off;
		}
		/// <summary>
		/// Reads a list of friend profiles: success byte, a short count, count profile records,
		/// then count time strings as a separate block. Both blocks use the same count, so
		/// time_array[i] matches friend_info_array[i] by index only.
		/// </summary>
		public static GssProtocolBase gameConnect_get_friend_info_list_Response(byte[] pDat, int off, int size)
		{
			bool flag = false;
			GameConnectProt.get_friend_info_list_R get_friend_info_list_R = null;
			GssProtocolBase result;
			try
			{
				get_friend_info_list_R = new GameConnectProt.get_friend_info_list_R();
				get_friend_info_list_R.success = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;
				// The count is two bytes, so off moves by 2. A count of 0 makes both loops skip
				// and leaves only these three header bytes read.
				get_friend_info_list_R.num = GameConnectUtil.d_byte2short(pDat, off, size);
				off += 2;
				// The array has to exist at size num before the loop writes fields into its
				// elements by index.
				get_friend_info_list_R.make_friend_info_array(get_friend_info_list_R.num);
				for (int i = 0; i < get_friend_info_list_R.num; i++)
				{
					get_friend_info_list_R.friend_info_array[i].user_id = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					// A 4-byte length prefix comes before each string. Example: with off at 7 and
					// a name length of 5, the prefix fills 7 to 10 and the name 11 to 15, and
					// level starts at 16.
					int num = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					// A length of 0 or less means no string bytes follow, so off does not move and
					// the field keeps whatever value make_friend_info_array left there.
					if (num > 0)
					{
						// mekeString takes the string length as its third argument, not the buffer
						// size that the numeric readers take.
						get_friend_info_list_R.friend_info_array[i].name = GameConnectUtil.mekeString(pDat, off, num);
						off += num;
					}
					// Fixed widths after the name: level is 2 bytes, class_level 4, friend_num and
					// friend_max 1 each, leader_id 4. Each off step must equal the width just
					// read, or every later field shifts.
					get_friend_info_list_R.friend_info_array[i].level = GameConnectUtil.d_byte2short(pDat, off, size);
					off += 2;
					get_friend_info_list_R.friend_info_array[i].class_level = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					get_friend_info_list_R.friend_info_array[i].friend_num = GameConnectUtil.d_byte2byte(pDat, off, size);
					off++;
					get_friend_info_list_R.friend_info_array[i].friend_max = GameConnectUtil.d_byte2byte(pDat, off, size);
					off++;
					get_friend_info_list_R.friend_info_array[i].leader_id = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					// num is reused as the length prefix for login_time; the name length it held
					// before is no longer needed.
					num = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if (num > 0)
					{
						get_friend_info_list_R.friend_info_array[i].login_time = GameConnectUtil.mekeString(pDat, off, num);
						off += num;
					}
					get_friend_info_list_R.friend_info_array[i].has_board_update = GameConnectUtil.d_byte2byte(pDat, off, size);
					off++;
					// board_url follows the one-byte has_board_update flag, with its own length
					// prefix.
					num = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if (num > 0)
					{
						get_friend_info_list_R.friend_info_array[i].board_url = GameConnectUtil.mekeString(pDat, off, num);
						off += num;
					}
					// Two single bytes close each profile record. With a 5-byte name and empty
					// login_time and board_url, one record takes 4+4+5+2+4+1+1+4+4+1+4+1+1 = 36
					// bytes.
					get_friend_info_list_R.friend_info_array[i].gj_info = GameConnectUtil.d_byte2byte(pDat, off, size);
					off++;
					get_friend_info_list_R.friend_info_array[i].wakaba_mark = GameConnectUtil.d_byte2byte(pDat, off, size);
					off++;
				}
				// The time block starts only after all num profile records. Merging it into the
				// profile loop would read times from the wrong offsets.
				get_friend_info_list_R.make_time_array(get_friend_info_list_R.num);
				for (int j = 0; j < get_friend_info_list_R.num; j++)
				{
					// An entry with length 0 or less leaves time_array[j] at the default set by
					// make_time_array and uses only its 4 prefix bytes.
					int num = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if (num > 0)
					{
						get_friend_info_list_R.time_array[j] = GameConnectUtil.mekeString(pDat, off, num);
						off += num;
					}
				}
				// Reached only if every record decoded without throwing.
				flag = true;
				result = get_friend_info_list_R;
			}
			finally
			{
				if (!flag)
				{
					get_friend_info_list_R = null;
				}
			}
			return result;
		}
		/// <summary>
		/// Writes user_id, ticket_id and friend_id, the applicant being accepted, in that order.
		/// </summary>
		public static int gameConnect_friend_admission_Request(byte[] pDat, int off, int size, GssProtocolBase _c)
		{
			GameConnectProt.friend_admission_Q friend_admission_Q = (GameConnectProt.friend_admission_Q)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, friend_admission_Q.user_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, friend_admission_Q.ticket_id);
			off += GameConnectUtil.e_int2byte(pDat, off, size, friend_admission_Q.friend_id);
			friend_admission_Q = null;
			_c = null;
			return off;
		}
		/// <summary>
		/// Reads only the success byte for an accept reply.
		/// </summary>
		public static GssProtocolBase gameConnect_friend_admission_Response(byte[] pDat, int off, int size)
		{
			bool flag = false;
			GameConnectProt.friend_admission_R friend_admission_R = null;
			GssProtocolBase result;
			try
			{
				friend_admission_R = new GameConnectProt.friend_admission_R();
				friend_admission_R.success = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;
				flag = true;
				result = friend_admission_R;
			}
			finally
			{
				if (!flag)
				{
					friend_admission_R = null;
				}
			}
			return result;
		}
		/// <summary>
		/// Same field order as the admission request: user_id, ticket_id, friend_id.
		/// </summary>
		public static int gameConnect_friend_reject_Request(byte[] pDat, int off, int size, GssProtocolBase _c)
		{
			GameConnectProt.friend_reject_Q friend_reject_Q = (GameConnectProt.friend_reject_Q)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, friend_reject_Q.user_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, friend_reject_Q.ticket_id);
			off += GameConnectUtil.e_int2byte(pDat, off, size, friend_reject_Q.friend_id);
			friend_reject_Q = null;
			_c = null;
			return off;
		}
		/// <summary>
		/// Reads only the success byte for a reject reply.
		/// </summary>
		public static GssProtocolBase gameConnect_friend_reject_Response(byte[] pDat, int off, int size)
		{
			bool flag = false;
			GameConnectProt.friend_reject_R friend_reject_R = null;
			GssProtocolBase result;
			try
			{
				friend_reject_R = new GameConnectProt.friend_reject_R();
				friend_reject_R.success = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;
				flag = true;
				result = friend_reject_R;
			}
			finally
			{
				if (!flag)
				{
					friend_reject_R = null;
				}
			}
			return result;
		}
		/// <summary>
		/// The application list query carries only the user id.
		/// </summary>
		public static int gameConnect_get_friend_application_list_Request(byte[] pDat, int off, int size, GssProtocolBase _c)
		{
			GameConnectProt.get_friend_application_list_Q get_friend_application_list_Q = (GameConnectProt.get_friend_application_list_Q)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, get_friend_application_list_Q.user_id);
			get_friend_application_list_Q = null;
			_c = null;
			return off;
		}
		/// <summary>
		/// Uses the same wire layout as the friend info list reply: header, count profile records
		/// of the same shape, then count time strings. Only the target arrays differ.
		/// </summary>
		public static GssProtocolBase gameConnect_get_friend_application_list_Response(byte[] pDat, int off, int size)
		{
			bool flag = false;
			GameConnectProt.get_friend_application_list_R get_friend_application_list_R = null;
			GssProtocolBase result;
			try
			{
				get_friend_application_list_R = new GameConnectProt.get_friend_application_list_R();
				get_friend_application_list_R.success = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;
				get_friend_application_list_R.num = GameConnectUtil.d_byte2short(pDat, off, size);
				off += 2;
				// Sized by num before the loop indexes into it.
				get_friend_application_list_R.make_friend_application_array(get_friend_application_list_R.num);
				for (int i = 0; i < get_friend_application_list_R.num; i++)
				{
					get_friend_application_list_R.friend_application_array[i].user_id = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					// Same 4-byte length prefix and skip-on-zero rule for the name as in the
					// friend info list.
					int num = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if (num > 0)
					{
						get_friend_application_list_R.friend_application_array[i].name = GameConnectUtil.mekeString(pDat, off, num);
						off += num;
					}
					get_friend_application_list_R.friend_application_array[i].level = GameConnectUtil.d_byte2short(pDat, off, size);
					off += 2;
					get_friend_application_list_R.friend_application_array[i].class_level = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					get_friend_application_list_R.friend_application_array[i].friend_num = GameConnectUtil.d_byte2byte(pDat, off, size);
					off++;
					get_friend_application_list_R.friend_application_array[i].friend_max = GameConnectUtil.d_byte2byte(pDat, off, size);
					off++;
					get_friend_application_list_R.friend_application_array[i].leader_id = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					num = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if (num > 0)
					{
						get_friend_application_list_R.friend_application_array[i].login_time = GameConnectUtil.mekeString(pDat, off, num);
						off += num;
					}
					get_friend_application_list_R.friend_application_array[i].has_board_update = GameConnectUtil.d_byte2byte(pDat, off, size);
					off++;
					num = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if (num > 0)
					{
						get_friend_application_list_R.friend_application_array[i].board_url = GameConnectUtil.mekeString(pDat, off, num);
						off += num;
					}
					get_friend_application_list_R.friend_application_array[i].gj_info = GameConnectUtil.d_byte2byte(pDat, off, size);
					off++;
					get_friend_application_list_R.friend_application_array[i].wakaba_mark = GameConnectUtil.d_byte2byte(pDat, off, size);
					off++;
				}
				// Times follow as a separate block after all application records, one per record.
				get_friend_application_list_R.make_time_array(get_friend_application_list_R.num);
				for (int j = 0; j < get_friend_application_list_R.num; j++)
				{
					int num = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if (num > 0)
					{
						get_friend_application_list_R.time_array[j] = GameConnectUtil.mekeString(pDat, off, num);
						off += num;
					}
				}
				flag = true;
				result = get_friend_application_list_R;
			}
			finally
			{
				if (!flag)
				{
					get_friend_application_list_R = null;
				}
			}
			return result;
		}
		/// <summary>
		/// Writes user_id, ticket_id and cancel_user_id in that order to withdraw an application.
		/// </summary>
		public static int gameConnect_friend_application_cancel_Request(byte[] pDat, int off, int size, GssProtocolBase _c)
		{
			GameConnectProt.friend_application_cancel_Q friend_application_cancel_Q = (GameConnectProt.friend_application_cancel_Q)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, friend_application_cancel_Q.user_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, friend_application_cancel_Q.ticket_id);
			off += GameConnectUtil.e_int2byte(pDat, off, size, friend_application_cancel_Q.cancel_user_id);
			friend_application_cancel_Q = null;
			_c = null;
			return off;
		}
		/// <summary>
		/// Reads only the success byte.
		/// </summary>
		public static GssProtocolBase gameConnect_friend_application_cancel_Response(byte[] pDat, int off, int size)
		{
			bool flag = false;
			GameConnectProt.friend_application_cancel_R friend_application_cancel_R = null;
			GssProtocolBase result;
			try
			{
				friend_application_cancel_R = new GameConnectProt.friend_application_cancel_R();
				friend_application_cancel_R.success = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;
				flag = true;
				result = friend_application_cancel_R;
			}
			finally
			{
				if (!flag)
				{
					friend_application_cancel_R = null;
				}
			}
			return result;
		}
		/// <summary>
		/// The friend id list query carries only the user id.
		/// </summary>
		public static int gameConnect_get_friend_list_Request(byte[] pDat, int off, int size, GssProtocolBase _c)
		{
			GameConnectProt.get_friend_list_Q get_friend_list_Q = (GameConnectProt.get_friend_list_Q)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, get_friend_list_Q.user_id);
			get_friend_list_Q = null;
			_c = null;
			return off;
		}
		/// <summary>
		/// Decodes two parallel blocks of num entries: first num ints of friend ids, then num
		/// single-byte comment values. With num 2 the body after the header is 8 bytes of ids
		/// followed by 2 bytes of comment values.
		/// </summary>
		public static GssProtocolBase gameConnect_get_friend_list_Response(byte[] pDat, int off, int size)
		{
			bool flag = false;
			GameConnectProt.get_friend_list_R get_friend_list_R = null;
			GssProtocolBase result;
			try
			{
				get_friend_list_R = new GameConnectProt.get_friend_list_R();
				get_friend_list_R.success = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;
				get_friend_list_R.num = GameConnectUtil.d_byte2short(pDat, off, size);
				off += 2;
				// Sized by num before the id loop writes into it.
				get_friend_list_R.make_friend_array(get_friend_list_R.num);
				for (int i = 0; i < get_friend_list_R.num; i++)
				{
					get_friend_list_R.friend_array[i] = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
				}
				// The comment block starts only after all ids; comment_array[j] belongs to
				// friend_array[j].
				get_friend_list_R.make_comment_array(get_friend_list_R.num);
				for (int j = 0; j < get_friend_list_R.num; j++)
				{
					get_friend_list_R.comment_array[j] = GameConnectUtil.d_byte2byte(pDat, off, size);
					off++;
				}
				flag = true;
				result = get_friend_list_R;
			}
			finally
			{
				if (!flag)
				{
					get_friend_list_R = null;
				}
			}
			return result;
		}
		/// <summary>
		/// Writes user_id, ticket_id and entry_user_id, the user to add to the blacklist.
		/// </summary>
		public static int gameConnect_blacklist_entry_Request(byte[] pDat, int off, int size, GssProtocolBase _c)
		{
			GameConnectProt.blacklist_entry_Q blacklist_entry_Q = (GameConnectProt.blacklist_entry_Q)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, blacklist_entry_Q.user_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, blacklist_entry_Q.ticket_id);
			off += GameConnectUtil.e_int2byte(pDat, off, size, blacklist_entry_Q.entry_user_id);
			blacklist_entry_Q = null;
			_c = null;
			return off;
		}
		/// <summary>
		/// Reads only the success byte.
		/// </summary>
		public static GssProtocolBase gameConnect_blacklist_entry_Response(byte[] pDat, int off, int size)
		{
			bool flag = false;
			GameConnectProt.blacklist_entry_R blacklist_entry_R = null;
			GssProtocolBase result;
			try
			{
				blacklist_entry_R = new GameConnectProt.blacklist_entry_R();
				blacklist_entry_R.success = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;
				flag = true;
				result = blacklist_entry_R;
			}
			finally
			{
				if (!flag)
				{
					blacklist_entry_R = null;
				}
			}
			return result;
		}
		/// <summary>
		/// Writes a trade proposal: user_id, ticket_id, the partner's friend_id, a one-byte type,
		/// then user_item_id as a string. The receiver depends on this order.
		/// </summary>
		public static int gameConnect_trade_Request(byte[] pDat, int off, int size, GssProtocolBase _c)
		{
			GameConnectProt.trade_Q trade_Q = (GameConnectProt.trade_Q)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, trade_Q.user_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, trade_Q.ticket_id);
			off += GameConnectUtil.e_int2byte(pDat, off, size, trade_Q.friend_id);
			// type is written as a single byte with e_byte2byte, so only byte-sized values fit
			// this field.
			off += GameConnectUtil.e_byte2byte(pDat, off, size, trade_Q.type);
			// user_item_id is sent as a string, not a number.
			off += GameConnectUtil.e_string2byte(pDat, off, size, trade_Q.user_item_id);
			trade_Q = null;
			_c = null;
			return off;
		}
		/// <summary>
		/// Reads only the success byte.
		/// </summary>
		public static GssProtocolBase gameConnect_trade_Response(byte[] pDat, int off, int size)
		{
			bool flag = false;
			GameConnectProt.trade_R trade_R = null;
			GssProtocolBase result;
			try
			{
				trade_R = new GameConnectProt.trade_R();
				trade_R.success = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;
				flag = true;
				result = trade_R;
			}
			finally
			{
				if (!flag)
				{
					trade_R = null;
				}
			}
			return result;
		}
		/// <summary>
		/// Trade actions after the proposal identify the trade by admin_id instead of a friend id.
		/// </summary>
		public static int gameConnect_trade_cancel_Request(byte[] pDat, int off, int size, GssProtocolBase _c)
		{
			GameConnectProt.trade_cancel_Q trade_cancel_Q = (GameConnectProt.trade_cancel_Q)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, trade_cancel_Q.user_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, trade_cancel_Q.ticket_id);
			off += GameConnectUtil.e_int2byte(pDat, off, size, trade_cancel_Q.admin_id);
			trade_cancel_Q = null;
			_c = null;
			return off;
		}
		/// <summary>
		/// Reads only the success byte.
		/// </summary>
		public static GssProtocolBase gameConnect_trade_cancel_Response(byte[] pDat, int off, int size)
		{
			bool flag = false;
			GameConnectProt.trade_cancel_R trade_cancel_R = null;
			GssProtocolBase result;
			try
			{
				trade_cancel_R = new GameConnectProt.trade_cancel_R();
				trade_cancel_R.success = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;
				flag = true;
				result = trade_cancel_R;
			}
			finally
			{
				if (!flag)
				{
					trade_cancel_R = null;
				}
			}
			return result;
		}
		/// <summary>
		/// A reply to a trade uses the proposal's layout, but admin_id takes the place of
		/// friend_id: user_id, ticket_id, admin_id, type byte, user_item_id string.
		/// </summary>
		public static int gameConnect_trade_reply_Request(byte[] pDat, int off, int size, GssProtocolBase _c)
		{
			GameConnectProt.trade_reply_Q trade_reply_Q = (GameConnectProt.trade_reply_Q)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, trade_reply_Q.user_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, trade_reply_Q.ticket_id);
			off += GameConnectUtil.e_int2byte(pDat, off, size, trade_reply_Q.admin_id);
			off += GameConnectUtil.e_byte2byte(pDat, off, size, trade_reply_Q.type);
			off += GameConnectUtil.e_string2byte(pDat, off, size, trade_reply_Q.user_item_id);
			trade_reply_Q = null;
			_c = null;
			return off;
		}
		/// <summary>
		/// Reads only the success byte.
		/// </summary>
		public static GssProtocolBase gameConnect_trade_reply_Response(byte[] pDat, int off, int size)
		{
			bool flag = false;
			GameConnectProt.trade_reply_R trade_reply_R = null;
			GssProtocolBase result;
			try
			{
				trade_reply_R = new GameConnectProt.trade_reply_R();
				trade_reply_R.success = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;
				flag = true;
				result = trade_reply_R;
			}
			finally
			{
				if (!flag)
				{
					trade_reply_R = null;
				}
			}
			return result;
		}
		/// <summary>
		/// Writes user_id, ticket_id and admin_id to delete a trade.
		/// </summary>
		public static int gameConnect_trade_delete_Request(byte[] pDat, int off, int size, GssProtocolBase _c)
		{
			GameConnectProt.trade_delete_Q trade_delete_Q = (GameConnectProt.trade_delete_Q)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, trade_delete_Q.user_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, trade_delete_Q.ticket_id);
			off += GameConnectUtil.e_int2byte(pDat, off, size, trade_delete_Q.admin_id);
			trade_delete_Q = null;
			_c = null;
			return off;
		}
		/// <summary>
		/// Reads only the success byte.
		/// </summary>
		public static GssProtocolBase gameConnect_trade_delete_Response(byte[] pDat, int off, int size)
		{
			bool flag = false;
			GameConnectProt.trade_delete_R trade_delete_R = null;
			GssProtocolBase result;
			try
			{
				trade_delete_R = new GameConnectProt.trade_delete_R();
				trade_delete_R.success = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;
				flag = true;
				result = trade_delete_R;
			}
			finally
			{
				if (!flag)
				{
					trade_delete_R = null;
				}
			}
			return result;
		}
		/// <summary>
		/// Writes user_id, ticket_id and admin_id to complete a trade.
		/// </summary>
		public static int gameConnect_trade_complete_Request(byte[] pDat, int off, int size, GssProtocolBase _c)
		{
			GameConnectProt.trade_complete_Q trade_complete_Q = (GameConnectProt.trade_complete_Q)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, trade_complete_Q.user_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, trade_complete_Q.ticket_id);
			off += GameConnectUtil.e_int2byte(pDat, off, size, trade_complete_Q.admin_id);
			trade_complete_Q = null;
			_c = null;
			return off;
		}
		/// <summary>
		/// Reads only the success byte.
		/// </summary>
		public static GssProtocolBase gameConnect_trade_complete_Response(byte[] pDat, int off, int size)
		{
			bool flag = false;
			GameConnectProt.trade_complete_R trade_complete_R = null;
			GssProtocolBase result;
			try
			{
				trade_complete_R = new GameConnectProt.trade_complete_R();
				trade_complete_R.success = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;
				flag = true;
				result = trade_complete_R;
			}
			finally
			{
				if (!flag)
				{
					trade_complete_R = null;
				}
			}
			return result;
		}
		/// <summary>
		/// The trade info list query carries only the user id.
		/// </summary>
		public static int gameConnect_get_trade_info_list_Request(byte[] pDat, int off, int size, GssProtocolBase _c)
		{
			GameConnectProt.get_trade_info_list_Q get_trade_info_list_Q = (GameConnectProt.get_trade_info_list_Q)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, get_trade_info_list_Q.user_id);
			get_trade_info_list_Q = null;
			_c = null;
			return off;
		}
		/// <summary>
		/// Decodes three blocks of num entries each: partner profiles (same record shape as the
		/// friend lists), then card records, then admin ids as ints. Entry i of each block
		/// describes the same trade.
		/// </summary>
		public static GssProtocolBase gameConnect_get_trade_info_list_Response(byte[] pDat, int off, int size)
		{
			bool flag = false;
			GameConnectProt.get_trade_info_list_R get_trade_info_list_R = null;
			GssProtocolBase result;
			try
			{
				get_trade_info_list_R = new GameConnectProt.get_trade_info_list_R();
				get_trade_info_list_R.success = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;
				get_trade_info_list_R.num = GameConnectUtil.d_byte2short(pDat, off, size);
				off += 2;
				// Sized by num before the profile loop; the record layout matches the friend info
				// list.
				get_trade_info_list_R.make_friend_array(get_trade_info_list_R.num);
				for (int i = 0; i < get_trade_info_list_R.num; i++)
				{
					get_trade_info_list_R.friend_array[i].user_id = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					int num = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if (num > 0)
					{
						get_trade_info_list_R.friend_array[i].name = GameConnectUtil.mekeString(pDat, off, num);
						off += num;
					}
					get_trade_info_list_R.friend_array[i].level = GameConnectUtil.d_byte2short(pDat, off, size);
					off += 2;
					get_trade_info_list_R.friend_array[i].class_level = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					get_trade_info_list_R.friend_array[i].friend_num = GameConnectUtil.d_byte2byte(pDat, off, size);
					off++;
					get_trade_info_list_R.friend_array[i].friend_max = GameConnectUtil.d_byte2byte(pDat, off, size);
					off++;
					get_trade_info_list_R.friend_array[i].leader_id = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					num = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if (num > 0)
					{
						get_trade_info_list_R.friend_array[i].login_time = GameConnectUtil.mekeString(pDat, off, num);
						off += num;
					}
					get_trade_info_list_R.friend_array[i].has_board_update = GameConnectUtil.d_byte2byte(pDat, off, size);
					off++;
					num = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if (num > 0)
					{
						get_trade_info_list_R.friend_array[i].board_url = GameConnectUtil.mekeString(pDat, off, num);
						off += num;
					}
					get_trade_info_list_R.friend_array[i].gj_info = GameConnectUtil.d_byte2byte(pDat, off, size);
					off++;
					get_trade_info_list_R.friend_array[i].wakaba_mark = GameConnectUtil.d_byte2byte(pDat, off, size);
					off++;
				}
				// The card block starts only after all num profiles have been read.
				get_trade_info_list_R.make_trade_cord_array(get_trade_info_list_R.num);
				for (int j = 0; j < get_trade_info_list_R.num; j++)
				{
					int num = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if (num > 0)
					{
						// The card id string comes first in each card record, with the same
						// length-prefix rule as the other strings.
						get_trade_info_list_R.trade_cord_array[j].id = GameConnectUtil.mekeString(pDat, off, num);
						off += num;
					}
					get_trade_info_list_R.trade_cord_array[j].type = GameConnectUtil.d_byte2byte(pDat, off, size);
					off++;
					num = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if (num > 0)
					{
						// card_id comes as text and is parsed to a long. If the text isn't a valid
						// number, long.TryParse stores 0; if the length is 0 or less, card_id
						// keeps its prior value. off advances by the string length either way.
						long.TryParse(GameConnectUtil.mekeString(pDat, off, num), out get_trade_info_list_R.trade_cord_array[j].card_id);
						off += num;
					}
					// After card_id: lv is 2 bytes, exp and value 4 each, then time and text
					// strings, then one level_cap byte.
					get_trade_info_list_R.trade_cord_array[j].lv = GameConnectUtil.d_byte2short(pDat, off, size);
					off += 2;
					get_trade_info_list_R.trade_cord_array[j].exp = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					get_trade_info_list_R.trade_cord_array[j].value = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					num = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if (num > 0)
					{
						get_trade_info_list_R.trade_cord_array[j].time = GameConnectUtil.mekeString(pDat, off, num);
						off += num;
					}
					num = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if (num > 0)
					{
						get_trade_info_list_R.trade_cord_array[j].text = GameConnectUtil.mekeString(pDat, off, num);
						off += num;
					}
					get_trade_info_list_R.trade_cord_array[j].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size);
					off++;
				}
				// Admin ids come last, one 4-byte int per trade; these are the ids the cancel,
				// reply, delete, complete and detail requests send.
				get_trade_info_list_R.make_admin_id_array(get_trade_info_list_R.num);
				for (int k = 0; k < get_trade_info_list_R.num; k++)
				{
					get_trade_info_list_R.admin_id_array[k] = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
				}
				flag = true;
				result = get_trade_info_list_R;
			}
			finally
			{
				if (!flag)
				{
					get_trade_info_list_R = null;
				}
			}
			return result;
		}
		/// <summary>
		/// Writes user_id, a one-byte type, a short page_number and a one-byte one_num, in that
		/// order.
		/// </summary>
		public static int gameConnect_get_trade_state_list_Request(byte[] pDat, int off, int size, GssProtocolBase _c)
		{
			GameConnectProt.get_trade_state_list_Q get_trade_state_list_Q = (GameConnectProt.get_trade_state_list_Q)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, get_trade_state_list_Q.user_id);
			off += GameConnectUtil.e_byte2byte(pDat, off, size, get_trade_state_list_Q.type);
			off += GameConnectUtil.e_short2byte(pDat, off, size, get_trade_state_list_Q.page_number);
			off += GameConnectUtil.e_byte2byte(pDat, off, size, get_trade_state_list_Q.one_num);
			get_trade_state_list_Q = null;
			_c = null;
			return off;
		}
		/// <summary>
		/// Decodes five blocks of num entries in a fixed order: state bytes, admin id ints, time
		/// strings, friend profiles and request profiles. A 4-byte all_num follows at the end.
		/// Reading any block out of order misplaces every later field.
		/// </summary>
		public static GssProtocolBase gameConnect_get_trade_state_list_Response(byte[] pDat, int off, int size)
		{
			bool flag = false;
			GameConnectProt.get_trade_state_list_R get_trade_state_list_R = null;
			GssProtocolBase result;
			try
			{
				get_trade_state_list_R = new GameConnectProt.get_trade_state_list_R();
				get_trade_state_list_R.success = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;
				get_trade_state_list_R.num = GameConnectUtil.d_byte2short(pDat, off, size);
				off += 2;
				// Each state is a single byte, so this block takes exactly num bytes.
				get_trade_state_list_R.make_state_array(get_trade_state_list_R.num);
				for (int i = 0; i < get_trade_state_list_R.num; i++)
				{
					get_trade_state_list_R.state_array[i] = GameConnectUtil.d_byte2byte(pDat, off, size);
					off++;
				}
				// Admin ids follow the states, 4 bytes each.
				get_trade_state_list_R.make_admin_id_array(get_trade_state_list_R.num);
				for (int j = 0; j < get_trade_state_list_R.num; j++)
				{
					get_trade_state_list_R.admin_id_array[j] = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
				}
				// Times are length-prefixed; an entry of length 0 or less takes only its 4 prefix
				// bytes.
				get_trade_state_list_R.make_time_array(get_trade_state_list_R.num);
				for (int k = 0; k < get_trade_state_list_R.num; k++)
				{
					int num = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if (num > 0)
					{
						get_trade_state_list_R.time_array[k] = GameConnectUtil.mekeString(pDat, off, num);
						off += num;
					}
				}
				// The friend profile records use the same shape as in the friend info list.
				get_trade_state_list_R.make_friend_array(get_trade_state_list_R.num);
				for (int l = 0; l < get_trade_state_list_R.num; l++)
				{
					get_trade_state_list_R.friend_array[l].user_id = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					int num = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if (num > 0)
					{
						get_trade_state_list_R.friend_array[l].name = GameConnectUtil.mekeString(pDat, off, num);
						off += num;
					}
					get_trade_state_list_R.friend_array[l].level = GameConnectUtil.d_byte2short(pDat, off, size);
					off += 2;
					get_trade_state_list_R.friend_array[l].class_level = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					get_trade_state_list_R.friend_array[l].friend_num = GameConnectUtil.d_byte2byte(pDat, off, size);
					off++;
					get_trade_state_list_R.friend_array[l].friend_max = GameConnectUtil.d_byte2byte(pDat, off, size);
					off++;
					get_trade_state_list_R.friend_array[l].leader_id = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					num = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if (num > 0)
					{
						get_trade_state_list_R.friend_array[l].login_time = GameConnectUtil.mekeString(pDat, off, num);
						off += num;
					}
					get_trade_state_list_R.friend_array[l].has_board_update = GameConnectUtil.d_byte2byte(pDat, off, size);
					off++;
					num = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if (num > 0)
					{
						get_trade_state_list_R.friend_array[l].board_url = GameConnectUtil.mekeString(pDat, off, num);
						off += num;
					}
					get_trade_state_list_R.friend_array[l].gj_info = GameConnectUtil.d_byte2byte(pDat, off, size);
					off++;
					get_trade_state_list_R.friend_array[l].wakaba_mark = GameConnectUtil.d_byte2byte(pDat, off, size);
					off++;
				}
				// request_array uses the same profile record shape as friend_array and comes right
				// after the whole friend block.
				get_trade_state_list_R.make_request_array(get_trade_state_list_R.num);
				for (int m = 0; m < get_trade_state_list_R.num; m++)
				{
					get_trade_state_list_R.request_array[m].user_id = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					int num = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if (num > 0)
					{
						get_trade_state_list_R.request_array[m].name = GameConnectUtil.mekeString(pDat, off, num);
						off += num;
					}
					get_trade_state_list_R.request_array[m].level = GameConnectUtil.d_byte2short(pDat, off, size);
					off += 2;
					get_trade_state_list_R.request_array[m].class_level = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					get_trade_state_list_R.request_array[m].friend_num = GameConnectUtil.d_byte2byte(pDat, off, size);
					off++;
					get_trade_state_list_R.request_array[m].friend_max = GameConnectUtil.d_byte2byte(pDat, off, size);
					off++;
					get_trade_state_list_R.request_array[m].leader_id = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					num = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if (num > 0)
					{
						get_trade_state_list_R.request_array[m].login_time = GameConnectUtil.mekeString(pDat, off, num);
						off += num;
					}
					get_trade_state_list_R.request_array[m].has_board_update = GameConnectUtil.d_byte2byte(pDat, off, size);
					off++;
					num = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if (num > 0)
					{
						get_trade_state_list_R.request_array[m].board_url = GameConnectUtil.mekeString(pDat, off, num);
						off += num;
					}
					get_trade_state_list_R.request_array[m].gj_info = GameConnectUtil.d_byte2byte(pDat, off, size);
					off++;
					get_trade_state_list_R.request_array[m].wakaba_mark = GameConnectUtil.d_byte2byte(pDat, off, size);
					off++;
				}
				// all_num is read after every block, so its offset depends on all the string
				// lengths before it.
				get_trade_state_list_R.all_num = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				flag = true;
				result = get_trade_state_list_R;
			}
			finally
			{
				if (!flag)
				{
					get_trade_state_list_R = null;
				}
			}
			return result;
		}
		/// <summary>
		/// Writes user_id and then admin_id, both as ints, to ask for one trade's details; the
		/// reply decoder is not part of this code.
		/// </summary>
		public static int gameConnect_get_trade_detail_Request(byte[] pDat, int off, int size, GssProtocolBase _c)
		{
			GameConnectProt.get_trade_detail_Q get_trade_detail_Q = (GameConnectProt.get_trade_detail_Q)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, get_trade_detail_Q.user_id);
			off += GameConnectUtil.e_int2byte(pDat, off, size, get_trade_detail_Q.admin_id);
			get_trade_detail_Q = null;
			_c = null;
			return off;
		}
	}
}
