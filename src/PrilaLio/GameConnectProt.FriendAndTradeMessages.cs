/*
 * Defines the request and response message classes for friend, blacklist, trade and colosseum
 * calls, nested in GameConnectProt and derived from GameConnect.GssProtocolBase. Every class
 * passes its own command ID to the base constructor. Request classes (suffix _Q) name an endpoint
 * through connect_getURL and pass the buffer, offset and size to a matching gameConnect_*_Request
 * method, handing over themselves so that method can read their public fields. Most also hand
 * response parsing to gameConnect_*_Response. Response classes (suffix _R) hold fields, and their
 * make_* helpers allocate arrays of a given length, filling object-typed slots with new instances
 * so each entry can be written into directly.
 */
using UnityEngine;

namespace PrilaLio
{
	/////////////////////
	// クラス定義

	//処理系メインクラス
	public partial class GameConnectProt : MonoBehaviour
	{
	}
	public partial class GameConnectProt
	{
		//友タメフレンドの検索レスポンス（フレンドレベル）
		public partial class search_friend_level_R :GameConnect.GssProtocolBase
		{
			/// <summary>
			/// Replaces friend_array with count new friend_info entries and drops any earlier
			/// array. A count of 0 gives an empty array, and a negative count makes the array
			/// creation throw OverflowException. The loop matters because a new array of a
			/// reference type starts with null slots, and code writing into friend_array[i] needs
			/// an object in every slot.
			/// </summary>
			public void make_friend_array(int count)
			{
				friend_array = new friend_info[count];
				for(int i=0; i<count; i++) {
					friend_array[i] = new friend_info();
				}
			}
		}

		//友タメフレンドの承認リクエスト
		public class friend_application_Q :GameConnect.GssProtocolBase
		{
			/// <summary>
			/// These public fields are the only input to gameConnect_friend_application_Request,
			/// which receives this object. Nothing in the class checks or defaults them, so unset
			/// strings reach that method as null and unset ints as 0.
			/// </summary>
			public int user_id;
			public string ticket_id;
			public int friend_id;
			public string friend_application_token;

			/// <summary>
			/// Returns only the bare endpoint name for this message. Each request class returns its
			/// own fixed string, which pairs that class with one server action.
			/// </summary>
			protected override string connect_getURL()
			{
				return "friend_application";
			}
			/// <summary>
			/// No serialization happens in the class itself. pDat, the offset off and size go
			/// unchanged to gameConnect_friend_application_Request together with this request, and
			/// that method's int result is returned as is.
			/// </summary>
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_friend_application_Request(pDat,off,size,this);
			}
			/// <summary>
			/// Parsing is delegated the same way, but the request object is not passed. The reply
			/// therefore comes back as a separate GssProtocolBase instance built from the given
			/// slice of pDat, not as fields on this request.
			/// </summary>
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_friend_application_Response(pDat,off,size);
			}
			/// <summary>
			/// The base receives the _REQUEST command ID, while the paired response class uses the
			/// matching _RESPONSE ID. The two directions of one call stay distinguishable only by
			/// these IDs.
			/// </summary>
			public friend_application_Q()
				:base(GAMECONNECT_CMDID.GAMECONNECT_FRIEND_APPLICATION_REQUEST)
			{
			}
		}

		//友タメフレンドの承認レスポンス
		public class friend_application_R :GameConnect.GssProtocolBase
		{
			/// <summary>
			/// Raw status byte, stored as received. This class gives its values no meaning; the
			/// same single-byte success field recurs in every response here.
			/// </summary>
			public byte success;

			public friend_application_R()
				:base(GAMECONNECT_CMDID.GAMECONNECT_FRIEND_APPLICATION_RESPONSE)
			{
			}
		}

		//ブラック一覧取得リクエスト
		public class get_blacklist_Q :GameConnect.GssProtocolBase
		{
			/// <summary>
			/// A read-only list query carries only the user id. Unlike the changing requests below,
			/// it has no ticket_id field.
			/// </summary>
			public int user_id;

			protected override string connect_getURL()
			{
				return "get_blacklist";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_get_blacklist_Request(pDat,off,size,this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_get_blacklist_Response(pDat,off,size);
			}
			public get_blacklist_Q()
				:base(GAMECONNECT_CMDID.GAMECONNECT_GET_BLACKLIST_REQUEST)
			{
			}
		}

		//ブラック一覧取得レスポンス
		public class get_blacklist_R :GameConnect.GssProtocolBase
		{
			public byte success;
			/// <summary>
			/// num and blacklist_array are set independently. make_blacklist_array does not write
			/// num, so whatever fills this object has to keep the count and the array length in
			/// step. Because num is a short, it can state at most 32767 entries.
			/// </summary>
			public short num;
			public friend_info[] blacklist_array;

			public get_blacklist_R()
				:base(GAMECONNECT_CMDID.GAMECONNECT_GET_BLACKLIST_RESPONSE)
			{
			}
			/// <summary>
			/// Allocates count new friend_info objects, dropping any earlier array. Count 0 gives
			/// an empty array, and a negative count throws OverflowException when the array is
			/// created.
			/// </summary>
			public void make_blacklist_array(int count)
			{
				blacklist_array = new friend_info[count];
				for(int i=0; i<count; i++) {
					blacklist_array[i] = new friend_info();
				}
			}
		}

		//ブラック解除リクエスト
		public class blacklist_cancel_Q :GameConnect.GssProtocolBase
		{
			public int user_id;
			public string ticket_id;
			/// <summary>
			/// The user id the cancel applies to is kept apart from user_id, which is the sender.
			/// Mixing up the two fields would send the wrong id.
			/// </summary>
			public int cancel_user_id;

			protected override string connect_getURL()
			{
				return "blacklist_cancel";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_blacklist_cancel_Request(pDat,off,size,this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_blacklist_cancel_Response(pDat,off,size);
			}
			public blacklist_cancel_Q()
				:base(GAMECONNECT_CMDID.GAMECONNECT_BLACKLIST_CANCEL_REQUEST)
			{
			}
		}

		//ブラック解除レスポンス
		public class blacklist_cancel_R :GameConnect.GssProtocolBase
		{
			public byte success;

			public blacklist_cancel_R()
				:base(GAMECONNECT_CMDID.GAMECONNECT_BLACKLIST_CANCEL_RESPONSE)
			{
			}
		}

		//グランジと交換リクエスト
		public class gj_trans_Q :GameConnect.GssProtocolBase
		{
			public int user_id;
			public string ticket_id;
			/// <summary>
			/// num is a short and friend_id_array an int array allocated separately. Neither
			/// make_friend_id_array nor the constructor sets num, so it stays 0 until assigned.
			/// </summary>
			public short num;
			public int[] friend_id_array;

			public gj_trans_Q()
				:base(GAMECONNECT_CMDID.GAMECONNECT_GJ_TRANS_REQUEST)
			{
			}
			/// <summary>
			/// Only allocates: ints are value types, so new int[count] already holds count zeros
			/// and needs no per-slot loop. For example, count 3 gives {0, 0, 0}, ready for ids to
			/// be written in.
			/// </summary>
			public void make_friend_id_array(int count)
			{
				friend_id_array = new int[count];
			}
			protected override string connect_getURL()
			{
				return "gj_trans";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_gj_trans_Request(pDat,off,size,this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_gj_trans_Response(pDat,off,size);
			}
		}

		//グランジと交換レスポンス
		public class gj_trans_R :GameConnect.GssProtocolBase
		{
			public byte success;

			public gj_trans_R()
				:base(GAMECONNECT_CMDID.GAMECONNECT_GJ_TRANS_RESPONSE)
			{
			}
		}

		//フレンド解除リクエスト
		public class friend_delete_Q :GameConnect.GssProtocolBase
		{
			/// <summary>
			/// Same field layout as blacklist_cancel_Q (user_id, ticket_id, cancel_user_id). Only
			/// the endpoint name and command ID set the two apart.
			/// </summary>
			public int user_id;
			public string ticket_id;
			public int cancel_user_id;

			protected override string connect_getURL()
			{
				return "friend_delete";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_friend_delete_Request(pDat,off,size,this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_friend_delete_Response(pDat,off,size);
			}
			public friend_delete_Q()
				:base(GAMECONNECT_CMDID.GAMECONNECT_FRIEND_DELETE_REQUEST)
			{
			}
		}

		//フレンド解除レスポンス
		public class friend_delete_R :GameConnect.GssProtocolBase
		{
			public byte success;

			public friend_delete_R()
				:base(GAMECONNECT_CMDID.GAMECONNECT_FRIEND_DELETE_RESPONSE)
			{
			}
		}

		//フレンド情報リストの取得リクエスト
		public class get_friend_info_list_Q :GameConnect.GssProtocolBase
		{
			public int user_id;

			public get_friend_info_list_Q()
				:base(GAMECONNECT_CMDID.GAMECONNECT_GET_FRIEND_INFO_LIST_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "get_friend_info_list";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_get_friend_info_list_Request(pDat,off,size,this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_get_friend_info_list_Response(pDat,off,size);
			}
		}

		//フレンド情報リストの取得レスポンス
		public class get_friend_info_list_R :GameConnect.GssProtocolBase
		{
			/// <summary>
			/// friend_info_array and time_array are built by separate make_* calls and can end up
			/// with different lengths. Nothing here links them to each other or to num.
			/// </summary>
			public byte success;
			public short num;
			public friend_info[] friend_info_array;
			public string[] time_array;

			public get_friend_info_list_R()
				:base(GAMECONNECT_CMDID.GAMECONNECT_GET_FRIEND_INFO_LIST_RESPONSE)
			{
			}
			/// <summary>
			/// Fills each slot with a new friend_info, so entries can be written field by field.
			/// Calling it again discards the earlier entries.
			/// </summary>
			public void make_friend_info_array(int count)
			{
				friend_info_array = new friend_info[count];
				for(int i=0; i<count; i++) {
					friend_info_array[i] = new friend_info();
				}
			}
			/// <summary>
			/// Strings are references, so the new array holds count null entries until they are
			/// assigned. Callers reading time_array[i] before it is filled get null.
			/// </summary>
			public void make_time_array(int count)
			{
				time_array = new string[count];
			}
		}

		//アプリ認証リクエスト
		public class friend_admission_Q :GameConnect.GssProtocolBase
		{
			/// <summary>
			/// Same shape as friend_reject_Q below. The endpoint name and command ID alone decide
			/// which action the server receives.
			/// </summary>
			public int user_id;
			public string ticket_id;
			public int friend_id;

			protected override string connect_getURL()
			{
				return "friend_admission";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_friend_admission_Request(pDat,off,size,this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_friend_admission_Response(pDat,off,size);
			}
			public friend_admission_Q()
				:base(GAMECONNECT_CMDID.GAMECONNECT_FRIEND_ADMISSION_REQUEST)
			{
			}
		}

		//アプリ認証レスポンス
		public class friend_admission_R :GameConnect.GssProtocolBase
		{
			public byte success;

			public friend_admission_R()
				:base(GAMECONNECT_CMDID.GAMECONNECT_FRIEND_ADMISSION_RESPONSE)
			{
			}
		}

		//アプリ不認証リクエスト
		public class friend_reject_Q :GameConnect.GssProtocolBase
		{
			public int user_id;
			public string ticket_id;
			public int friend_id;

			protected override string connect_getURL()
			{
				return "friend_reject";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_friend_reject_Request(pDat,off,size,this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_friend_reject_Response(pDat,off,size);
			}
			public friend_reject_Q()
				:base(GAMECONNECT_CMDID.GAMECONNECT_FRIEND_REJECT_REQUEST)
			{
			}
		}

		//アプリ不認証レスポンス
		public class friend_reject_R :GameConnect.GssProtocolBase
		{
			public byte success;

			public friend_reject_R()
				:base(GAMECONNECT_CMDID.GAMECONNECT_FRIEND_REJECT_RESPONSE)
			{
			}
		}

		//承認リストの取得リクエスト
		public class get_friend_application_list_Q :GameConnect.GssProtocolBase
		{
			/// <summary>
			/// Only user_id is sent. The response class below returns the list with a time entry
			/// per slot in a separate array.
			/// </summary>
			public int user_id;

			public get_friend_application_list_Q()
				:base(GAMECONNECT_CMDID.GAMECONNECT_GET_FRIEND_APPLICATION_LIST_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "get_friend_application_list";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_get_friend_application_list_Request(pDat,off,size,this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_get_friend_application_list_Response(pDat,off,size);
			}
		}

		//承認リストの取得レスポンス
		public class get_friend_application_list_R :GameConnect.GssProtocolBase
		{
			public byte success;
			public short num;
			/// <summary>
			/// Parallel storage: friend_application_array and time_array are separate arrays with
			/// no shared length check. num is also stored independently of both.
			/// </summary>
			public friend_info[] friend_application_array;
			public string[] time_array;

			public get_friend_application_list_R()
				:base(GAMECONNECT_CMDID.GAMECONNECT_GET_FRIEND_APPLICATION_LIST_RESPONSE)
			{
			}
			/// <summary>
			/// A fresh friend_info is created for every index, so a count of 5 yields five distinct
			/// objects rather than five references to one.
			/// </summary>
			public void make_friend_application_array(int count)
			{
				friend_application_array = new friend_info[count];
				for(int i=0; i<count; i++) {
					friend_application_array[i] = new friend_info();
				}
			}
			public void make_time_array(int count)
			{
				time_array = new string[count];
			}
		}

		//承認キャンセルリクエスト
		public class friend_application_cancel_Q :GameConnect.GssProtocolBase
		{
			public int user_id;
			public string ticket_id;
			public int cancel_user_id;

			protected override string connect_getURL()
			{
				return "friend_application_cancel";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_friend_application_cancel_Request(pDat,off,size,this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_friend_application_cancel_Response(pDat,off,size);
			}
			public friend_application_cancel_Q()
				:base(GAMECONNECT_CMDID.GAMECONNECT_FRIEND_APPLICATION_CANCEL_REQUEST)
			{
			}
		}

		//承認キャンセルレスポンス
		public class friend_application_cancel_R :GameConnect.GssProtocolBase
		{
			public byte success;

			public friend_application_cancel_R()
				:base(GAMECONNECT_CMDID.GAMECONNECT_FRIEND_APPLICATION_CANCEL_RESPONSE)
			{
			}
		}

		//フレンドリストの取得リクエスト
		public class get_friend_list_Q :GameConnect.GssProtocolBase
		{
			public int user_id;

			public get_friend_list_Q()
				:base(GAMECONNECT_CMDID.GAMECONNECT_GET_FRIEND_LIST_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "get_friend_list";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_get_friend_list_Request(pDat,off,size,this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_get_friend_list_Response(pDat,off,size);
			}
		}

		//フレンドリストの取得レスポンス
		public class get_friend_list_R :GameConnect.GssProtocolBase
		{
			public byte success;
			public short num;
			/// <summary>
			/// Unlike the other list responses, friend_array here holds plain ints and
			/// comment_array raw bytes. Their make_* methods therefore only allocate zero-filled
			/// arrays.
			/// </summary>
			public int[] friend_array;
			public byte[] comment_array;

			public get_friend_list_R()
				:base(GAMECONNECT_CMDID.GAMECONNECT_GET_FRIEND_LIST_RESPONSE)
			{
			}
			public void make_friend_array(int count)
			{
				friend_array = new int[count];
			}
			/// <summary>
			/// comment_array is sized independently of friend_array. For example,
			/// make_friend_array(3) and make_comment_array(2) are both accepted.
			/// </summary>
			public void make_comment_array(int count)
			{
				comment_array = new byte[count];
			}
		}

		//ブラックの追加リクエスト
		public class blacklist_entry_Q :GameConnect.GssProtocolBase
		{
			public int user_id;
			public string ticket_id;
			/// <summary>
			/// entry_user_id is the user being added, and user_id is the sender. The naming follows
			/// the cancel requests, which use cancel_user_id.
			/// </summary>
			public int entry_user_id;

			protected override string connect_getURL()
			{
				return "blacklist_entry";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_blacklist_entry_Request(pDat,off,size,this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_blacklist_entry_Response(pDat,off,size);
			}
			public blacklist_entry_Q()
				:base(GAMECONNECT_CMDID.GAMECONNECT_BLACKLIST_ENTRY_REQUEST)
			{
			}
		}

		//ブラックの追加レスポンス
		public class blacklist_entry_R :GameConnect.GssProtocolBase
		{
			public byte success;

			public blacklist_entry_R()
				:base(GAMECONNECT_CMDID.GAMECONNECT_BLACKLIST_ENTRY_RESPONSE)
			{
			}
		}

		//トレードリクエスト
		public class trade_Q :GameConnect.GssProtocolBase
		{
			public int user_id;
			public string ticket_id;
			public int friend_id;
			/// <summary>
			/// type is a single byte and user_item_id a string. Both go to
			/// gameConnect_trade_Request unchanged and unchecked; user_item_id may be null if never
			/// assigned.
			/// </summary>
			public byte type;
			public string user_item_id;

			protected override string connect_getURL()
			{
				return "trade";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_trade_Request(pDat,off,size,this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_trade_Response(pDat,off,size);
			}
			public trade_Q()
				:base(GAMECONNECT_CMDID.GAMECONNECT_TRADE_REQUEST)
			{
			}
		}

		//トレードレスポンス
		public class trade_R :GameConnect.GssProtocolBase
		{
			public byte success;

			public trade_R()
				:base(GAMECONNECT_CMDID.GAMECONNECT_TRADE_RESPONSE)
			{
			}
		}

		//トレードキャンセルリクエスト
		public class trade_cancel_Q :GameConnect.GssProtocolBase
		{
			public int user_id;
			public string ticket_id;
			/// <summary>
			/// Trade requests after the first one identify the trade by admin_id rather than by
			/// friend_id. The same field is used by the reply, delete and complete requests.
			/// </summary>
			public int admin_id;

			protected override string connect_getURL()
			{
				return "trade_cancel";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_trade_cancel_Request(pDat,off,size,this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_trade_cancel_Response(pDat,off,size);
			}
			public trade_cancel_Q()
				:base(GAMECONNECT_CMDID.GAMECONNECT_TRADE_CANCEL_REQUEST)
			{
			}
		}

		//トレードキャンセルレスポンス
		public class trade_cancel_R :GameConnect.GssProtocolBase
		{
			public byte success;

			public trade_cancel_R()
				:base(GAMECONNECT_CMDID.GAMECONNECT_TRADE_CANCEL_RESPONSE)
			{
			}
		}

		//トレード返信リクエスト
		public class trade_reply_Q :GameConnect.GssProtocolBase
		{
			/// <summary>
			/// trade_reply_Q mirrors trade_Q but names the trade by admin_id instead of naming a
			/// friend. It carries its own type and user_item_id.
			/// </summary>
			public int user_id;
			public string ticket_id;
			public int admin_id;
			public byte type;
			public string user_item_id;

			protected override string connect_getURL()
			{
				return "trade_reply";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_trade_reply_Request(pDat,off,size,this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_trade_reply_Response(pDat,off,size);
			}
			public trade_reply_Q()
				:base(GAMECONNECT_CMDID.GAMECONNECT_TRADE_REPLY_REQUEST)
			{
			}
		}

		//トレード返信レスポンス
		public class trade_reply_R :GameConnect.GssProtocolBase
		{
			public byte success;

			public trade_reply_R()
				:base(GAMECONNECT_CMDID.GAMECONNECT_TRADE_REPLY_RESPONSE)
			{
			}
		}

		//トレード削除リクエスト
		public class trade_delete_Q :GameConnect.GssProtocolBase
		{
			/// <summary>
			/// Same three fields as trade_cancel_Q and trade_complete_Q. Only the endpoint and
			/// command ID decide the action taken on that admin_id.
			/// </summary>
			public int user_id;
			public string ticket_id;
			public int admin_id;

			protected override string connect_getURL()
			{
				return "trade_delete";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_trade_delete_Request(pDat,off,size,this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_trade_delete_Response(pDat,off,size);
			}
			public trade_delete_Q()
				:base(GAMECONNECT_CMDID.GAMECONNECT_TRADE_DELETE_REQUEST)
			{
			}
		}

		//トレード削除レスポンス
		public class trade_delete_R :GameConnect.GssProtocolBase
		{
			public byte success;

			public trade_delete_R()
				:base(GAMECONNECT_CMDID.GAMECONNECT_TRADE_DELETE_RESPONSE)
			{
			}
		}

		//トレード完了リクエスト
		public class trade_complete_Q :GameConnect.GssProtocolBase
		{
			/// <summary>
			/// An admin_id of 0, the default when the field is never assigned, is sent as is;
			/// nothing here rejects it.
			/// </summary>
			public int user_id;
			public string ticket_id;
			public int admin_id;

			protected override string connect_getURL()
			{
				return "trade_complete";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_trade_complete_Request(pDat,off,size,this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_trade_complete_Response(pDat,off,size);
			}
			public trade_complete_Q()
				:base(GAMECONNECT_CMDID.GAMECONNECT_TRADE_COMPLETE_REQUEST)
			{
			}
		}

		//トレード完了レスポンス
		public class trade_complete_R :GameConnect.GssProtocolBase
		{
			public byte success;

			public trade_complete_R()
				:base(GAMECONNECT_CMDID.GAMECONNECT_TRADE_COMPLETE_RESPONSE)
			{
			}
		}

		//トレード情報リストの取得リクエスト
		public class get_trade_info_list_Q :GameConnect.GssProtocolBase
		{
			public int user_id;

			public get_trade_info_list_Q()
				:base(GAMECONNECT_CMDID.GAMECONNECT_GET_TRADE_INFO_LIST_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "get_trade_info_list";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_get_trade_info_list_Request(pDat,off,size,this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_get_trade_info_list_Response(pDat,off,size);
			}
		}

		//トレード情報リストの取得レスポンス
		public class get_trade_info_list_R :GameConnect.GssProtocolBase
		{
			public byte success;
			public short num;
			/// <summary>
			/// friend_array, trade_cord_array and admin_id_array are three independently sized
			/// arrays. Reading index i across all three assumes they were made with the same count.
			/// </summary>
			public friend_info[] friend_array;
			public present_data[] trade_cord_array;
			public int[] admin_id_array;

			public get_trade_info_list_R()
				:base(GAMECONNECT_CMDID.GAMECONNECT_GET_TRADE_INFO_LIST_RESPONSE)
			{
			}
			/// <summary>
			/// Each slot gets a new friend_info. A later call replaces the array and drops the
			/// earlier objects.
			/// </summary>
			public void make_friend_array(int count)
			{
				friend_array = new friend_info[count];
				for(int i=0; i<count; i++) {
					friend_array[i] = new friend_info();
				}
			}
			/// <summary>
			/// Allocates count present_data objects so every trade entry can be filled in place.
			/// Count 0 leaves an empty, non-null array.
			/// </summary>
			public void make_trade_cord_array(int count)
			{
				trade_cord_array = new present_data[count];
				for(int i=0; i<count; i++) {
					trade_cord_array[i] = new present_data();
				}
			}
			/// <summary>
			/// Plain ints, zero-filled on allocation, so no loop is needed.
			/// </summary>
			public void make_admin_id_array(int count)
			{
				admin_id_array = new int[count];
			}
		}

		//トレード状態リストの取得リクエスト
		public class get_trade_state_list_Q :GameConnect.GssProtocolBase
		{
			public int user_id;
			/// <summary>
			/// type and one_num are bytes, so each is limited to 0–255. page_number is a short,
			/// limited to 32767.
			/// </summary>
			public byte type;
			public short page_number;
			public byte one_num;

			public get_trade_state_list_Q()
				:base(GAMECONNECT_CMDID.GAMECONNECT_GET_TRADE_STATE_LIST_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "get_trade_state_list";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_get_trade_state_list_Request(pDat,off,size,this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_get_trade_state_list_Response(pDat,off,size);
			}
		}

		//トレード状態リストの取得レスポンス
		public class get_trade_state_list_R :GameConnect.GssProtocolBase
		{
			public byte success;
			/// <summary>
			/// num is a short and all_num an int, stored separately. Nothing here derives either
			/// one from the other or from any array length.
			/// </summary>
			public short num;
			public byte[] state_array;
			public int[] admin_id_array;
			public string[] time_array;
			public friend_info[] friend_array;
			public friend_info[] request_array;
			public int all_num;

			public get_trade_state_list_R()
				:base(GAMECONNECT_CMDID.GAMECONNECT_GET_TRADE_STATE_LIST_RESPONSE)
			{
			}
			/// <summary>
			/// state_array starts all zeros, so an entry never written reads as state 0.
			/// </summary>
			public void make_state_array(int count)
			{
				state_array = new byte[count];
			}
			public void make_admin_id_array(int count)
			{
				admin_id_array = new int[count];
			}
			/// <summary>
			/// Every string slot starts as null.
			/// </summary>
			public void make_time_array(int count)
			{
				time_array = new string[count];
			}
			public void make_friend_array(int count)
			{
				friend_array = new friend_info[count];
				for(int i=0; i<count; i++) {
					friend_array[i] = new friend_info();
				}
			}
			/// <summary>
			/// request_array is filled exactly like friend_array but is a separate array, so the
			/// two lists can be sized differently.
			/// </summary>
			public void make_request_array(int count)
			{
				request_array = new friend_info[count];
				for(int i=0; i<count; i++) {
					request_array[i] = new friend_info();
				}
			}
		}

		//トレード情報詳細の取得リクエスト
		public class get_trade_detail_Q :GameConnect.GssProtocolBase
		{
			/// <summary>
			/// The only request in this group that identifies a trade by admin_id without sending
			/// ticket_id.
			/// </summary>
			public int user_id;
			public int admin_id;

			public get_trade_detail_Q()
				:base(GAMECONNECT_CMDID.GAMECONNECT_GET_TRADE_DETAIL_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "get_trade_detail";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_get_trade_detail_Request(pDat,off,size,this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_get_trade_detail_Response(pDat,off,size);
			}
		}

		//トレード情報詳細の取得レスポンス
		public class get_trade_detail_R :GameConnect.GssProtocolBase
		{
			public byte success;
			/// <summary>
			/// Each of the two present_data arrays starts with one entry, made by the constructor.
			/// </summary>
			public present_data[] application_cord;
			public present_data[] reply_cord;

			/// <summary>
			/// After construction, application_cord and reply_cord are never null and each hold one
			/// present_data. Calling a make_* method again replaces that entry with a new array of
			/// the given size.
			/// </summary>
			public get_trade_detail_R()
				:base(GAMECONNECT_CMDID.GAMECONNECT_GET_TRADE_DETAIL_RESPONSE)
			{
				//１つ分準備
				make_application_cord(1);
				make_reply_cord(1);
			}
			/// <summary>
			/// A count of 0 leaves an empty array, so application_cord[0] would then throw
			/// IndexOutOfRangeException.
			/// </summary>
			public void make_application_cord(int count)
			{
				application_cord = new present_data[count];
				for(int i=0; i<count; i++) {
					application_cord[i] = new present_data();
				}
			}
			public void make_reply_cord(int count)
			{
				reply_cord = new present_data[count];
				for(int i=0; i<count; i++) {
					reply_cord[i] = new present_data();
				}
			}
		}

		//トレード件数の取得リクエスト
		public class get_trade_count_Q :GameConnect.GssProtocolBase
		{
			public int user_id;

			public get_trade_count_Q()
				:base(GAMECONNECT_CMDID.GAMECONNECT_GET_TRADE_COUNT_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "get_trade_count";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_get_trade_count_Request(pDat,off,size,this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_get_trade_count_Response(pDat,off,size);
			}
		}

		//トレード件数の取得レスポンス
		public class get_trade_count_R :GameConnect.GssProtocolBase
		{
			/// <summary>
			/// Four counters, each a byte, so each can hold only 0–255. The class imposes no
			/// relation between now and max, or between send_now and send_max.
			/// </summary>
			public byte success;
			public byte now;
			public byte max;
			public byte send_now;
			public byte send_max;

			public get_trade_count_R()
				:base(GAMECONNECT_CMDID.GAMECONNECT_GET_TRADE_COUNT_RESPONSE)
			{
			}
		}

		//コロシアム情報の取得リクエスト
		public class get_colosseum_info_Q :GameConnect.GssProtocolBase
		{
			public int user_id;

			public get_colosseum_info_Q()
				:base(GAMECONNECT_CMDID.GAMECONNECT_GET_COLOSSEUM_INFO_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "get_colosseum_info";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_get_colosseum_info_Request(pDat,off,size,this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_get_colosseum_info_Response(pDat,off,size);
			}
		}

		//コロシアム情報の取得レスポンス
		public class get_colosseum_info_R :GameConnect.GssProtocolBase
		{
			public byte success;
			public int win;
			public short next_win;
			/// <summary>
			/// next_item is an array even though the constructor gives it only one slot.
			/// make_next_item can resize it later, discarding the earlier entry.
			/// </summary>
			public present_data[] next_item;
			public string time;

			/// <summary>
			/// Pre-allocating one present_data means next_item[0] exists right after construction.
			/// </summary>
			public get_colosseum_info_R()
				:base(GAMECONNECT_CMDID.GAMECONNECT_GET_COLOSSEUM_INFO_RESPONSE)
			{
				//１つ分準備
				make_next_item(1);
			}
			public void make_next_item(int count)
			{
				next_item = new present_data[count];
				for(int i=0; i<count; i++) {
					next_item[i] = new present_data();
				}
			}
		}

		//コロシアム対戦者検索リクエスト
		public class search_matchup_user_Q :GameConnect.GssProtocolBase
		{
			public int user_id;

			public search_matchup_user_Q()
				:base(GAMECONNECT_CMDID.GAMECONNECT_SEARCH_MATCHUP_USER_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "search_matchup_user";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_search_matchup_user_Request(pDat,off,size,this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_search_matchup_user_Response(pDat,off,size);
			}
		}

		//コロシアム対戦者検索レスポンス
		public class search_matchup_user_R :GameConnect.GssProtocolBase
		{
			public byte success;
			/// <summary>
			/// num is a byte (0–255) and is not tied to flag_array or matchup_user, which are each
			/// sized by their own make_* call.
			/// </summary>
			public byte num;
			public int[] flag_array;
			public matchup_user_info[] matchup_user;

			public search_matchup_user_R()
				:base(GAMECONNECT_CMDID.GAMECONNECT_SEARCH_MATCHUP_USER_RESPONSE)
			{
			}
			/// <summary>
			/// Zero-filled ints; every flag starts at 0.
			/// </summary>
			public void make_flag_array(int count)
			{
				flag_array = new int[count];
			}
			/// <summary>
			/// Each matchup_user_info slot is constructed, so entries can be filled field by field
			/// without null checks.
			/// </summary>
			public void make_matchup_user(int count)
			{
				matchup_user = new matchup_user_info[count];
				for(int i=0; i<count; i++) {
					matchup_user[i] = new matchup_user_info();
				}
			}
		}

		//マッチアップスタートリクエスト
		public class matchup_start_Q :GameConnect.GssProtocolBase
		{
			public int user_id;					//< ユーザーID
			public int matchup_user_id;			//< 対戦者のユーザーID
			public string ticket_id;			//< チケットID
			public colosseum_force_data[] force;//< 攻防陣形の構成ID
			public byte force_id;				//< 使用した陣形
			public string user_force_id;		//< 使用した陣形ID

			/// <summary>
			/// force starts with exactly one colosseum_force_data. To send a different number, call
			/// make_force again, which discards the first entry and anything written into it.
			/// </summary>
			public matchup_start_Q()
				:base(GAMECONNECT_CMDID.GAMECONNECT_MATCHUP_START_REQUEST)
			{
				//攻防分用意する
				make_force(1);
			}
			/// <summary>
			/// Replaces force with count new colosseum_force_data objects. A negative count throws
			/// OverflowException when the array is created.
			/// </summary>
			public void make_force(int count)
			{
				force = new colosseum_force_data[count];
				for(int i=0; i<count; i++) {
					force[i] = new colosseum_force_data();
				}
			}
			protected override string connect_getURL()
			{
				return "matchup_start";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_matchup_start_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_matchup_start_Response(pDat, off, size);
			}
		}

		//マッチアップスタートレスポンス
		public class matchup_start_R :GameConnect.GssProtocolBase
		{
			public byte success;

			public matchup_start_R()
				:base(GAMECONNECT_CMDID.GAMECONNECT_MATCHUP_START_RESPONSE)
			{
			}
		}

		//マッチアップリザルトリクエスト
		public class matchup_result_Q :GameConnect.GssProtocolBase
		{
			public int user_id;				//< ユーザーID
			public int matchup_user_id;		//< 対戦者のユーザーID
			public string ticket_id;		//< チケットID
			public byte result;				//< 勝敗(0:負け, 1:勝ち)
			/// <summary>
			/// lost_item_num is a byte held apart from lost_item_id. make_lost_item_id does not set
			/// it, so the two stay consistent only if assigned together.
			/// </summary>
			public byte lost_item_num;		//< 敗北時に喪失したアイテム数
			public string[] lost_item_id;	//< 敗北時に喪失したアイテムID(不要な場合はNULL)
			
			public force_save_data[] force;	//< 攻防陣形の構成ID
			public string user_force_id;	//< 使用した陣形ID
			
			public int[] item_id;			//< クリア時に取得したアイテム一覧(未取得の場合はNULL)
			public int time;				//< クリア時間
			/// <summary>
			/// skill_num, rightness and break_num are bytes, so each caps at 255. time is an int.
			/// </summary>
			public byte skill_num;			//< スキル発生数
			public byte rightness;			//< 使用したスキルの使用数
			public byte break_num;			//< 破壊した数
			
			/// <summary>
			/// After construction, force holds one force_save_data and item_id holds four zeros.
			/// lost_item_id stays null until make_lost_item_id is called.
			/// </summary>
			public matchup_result_Q()
				:base(GAMECONNECT_CMDID.GAMECONNECT_MATCHUP_RESULT_REQUEST)
			{
				//攻防用意
				make_force(1);
				
				//４つアイテム用意しておく
				make_item_id(4);
			}
			/// <summary>
			/// Creates count null strings. It does not touch lost_item_num.
			/// </summary>
			public void make_lost_item_id(int count)
			{
				lost_item_id = new string[count];
			}
			/// <summary>
			/// One new force_save_data per slot. Calling it again discards the earlier objects.
			/// </summary>
			public void make_force(int count)
			{
				force = new force_save_data[count];
				for(int i=0; i<count; i++) {
					force[i] = new force_save_data();
				}
			}
			/// <summary>
			/// Resizes item_id to count zeros, discarding the four entries the constructor made and
			/// any values written into them.
			/// </summary>
			public void make_item_id(int count)
			{
				item_id = new int[count];
			}
			protected override string connect_getURL()
			{
				return "matchup_result";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_matchup_result_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_matchup_result_Response(pDat, off, size);
			}
		}

		//マッチアップリザルトレスポンス
		public class matchup_result_R :GameConnect.GssProtocolBase
		{
			public byte success;					//< 結果
			public byte friend_flag;				//< フレンド申請を送る(0送らない 1送る) 
			/// <summary>
			/// class_point and class_point_add are shorts (range −32768 to 32767), while
			/// class_next_point and base_exp are ints.
			/// </summary>
			public short class_point;				//< 所持クラスポイント
			public short class_point_add;			//< クラスポイント増減量
			public int class_next_point;			//< 経験値
			public int base_exp;					//< 経験値加算
			/// <summary>
			/// num and gcm_card_num are bytes set separately from item_array and
			/// gcm_card_data_list. The make_* methods change only the arrays.
			/// </summary>
			public byte num;						//< 入手アイテム数
			public present_data[] item_array;		//< 入手アイテム一覧
			public byte gcm_card_num;				//< グランジ・キャラ数
			public gcm_colosseum_data[] gcm_card_data_list;	//< グランジ・キャラ情報

			public matchup_result_R()
				:base(GAMECONNECT_CMDID.GAMECONNECT_MATCHUP_RESULT_RESPONSE)
			{
			}
			/// <summary>
			/// Allocates count new present_data objects, so each received item can be written into
			/// its own slot.
			/// </summary>
			public void make_item_array(int count)
			{
				item_array = new present_data[count];
				for(int i=0; i<count; i++) {
					item_array[i] = new present_data();
				}
			}
			/// <summary>
			/// Each slot gets a new gcm_colosseum_data. Count 0 gives an empty list.
			/// </summary>
			public void make_gcm_card_data_list(int count)
			{
				gcm_card_data_list = new gcm_colosseum_data[count];
				for(int i=0; i<count; i++) {
					gcm_card_data_list[i] = new gcm_colosseum_data();
				}
			}
		}

		//コロシアム対戦者の陣形取得リクエスト
		public class get_matchup_force_Q :GameConnect.GssProtocolBase
		{
			/// <summary>
			/// The only request here with no user_id field. It sends just the count and the array
			/// of ids, which are sized separately.
			/// </summary>
			public byte num;					//< 対戦者数
			public int[] user_id_array;			//< 対戦者のユーザIDのバッファ

			public get_matchup_force_Q()
				:base(GAMECONNECT_CMDID.GAMECONNECT_GET_MATCHUP_FORCE_REQUEST)
			{
			}
			/// <summary>
			/// Zero-filled ints. An id never assigned is sent as 0.
			/// </summary>
			public void make_user_id_array(int count)
			{
				user_id_array = new int[count];
			}
			protected override string connect_getURL()
			{
				return "get_matchup_force";
			}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_get_matchup_force_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_get_matchup_force_Response(pDat, off, size);
			}
		}

		//コロシアム対戦者の陣形取得レスポンス
		public class get_matchup_force_R :GameConnect.GssProtocolBase
		{
			public byte success;
			/// <summary>
			/// num is a byte held apart from force_info_array. make_force_info_array does not set
			/// it.
			/// </summary>
			public byte num;					//< 対戦者数
			public matchup_force_info[] force_info_array;	//< 対戦者の陣形情報
			
			public get_matchup_force_R()
				:base(GAMECONNECT_CMDID.GAMECONNECT_GET_MATCHUP_FORCE_RESPONSE)
			{
			}
			/// <summary>
			/// Builds count new matchup_force_info objects, replacing any earlier array.
			/// </summary>
			public void make_force_info_array(int count)
			{
				force_info_array = new matchup_force_info[count];
				for(int i=0; i<count; i++) {
					force_info_array[i] = new matchup_force_info();
				}
			}
		}

		//拠点レベルアップ確認リクエスト
		public partial class check_base_levelup_Q :GameConnect.GssProtocolBase
		{
			/// <summary>
			/// A partial class: only the fields, constructor, endpoint and request hook appear in
			/// this part.
			/// </summary>
			public int user_id;
			public string ticket_id;

			public check_base_levelup_Q()
				:base(GAMECONNECT_CMDID.GAMECONNECT_CHECK_BASE_LEVELUP_REQUEST)
			{
			}
			protected override string connect_getURL()
			{
				return "check_base_levelup";
			}
			/// <summary>
			/// As in the other requests, pDat, off and size go unchanged to
			/// gameConnect_check_base_levelup_Request along with this object, and its int result is
			/// returned directly.
			/// </summary>
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_check_base_levelup_Request(pDat,off,size,this);
			}
		}
	}
}
