using UnityEngine;
using System.Collections.Generic;
using System;
using String = System.String;
using Int64 = System.Int64;
using System.Linq;
using ZenleVo;
using IRes;
using IRes.Math;
using PrilaLio;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

//アイテムリストのリスト管理用
public class ItemList2
{
	//アイテム使用ID
	public static int[] UseItem_id = new int[]
	{
		80000101,
		80000102,
		
		80000201,
		80000202,
		
		80000301,
		80000302,
		
		80000401,
		80000402,
		
		80000501,
		80000502,
		
		80000203,
		80000303,
		80000403,
		80000503
	};
	
	//クエストアイテムID
	public static int[] QuestItem_id = new int[]
	{
		80000601,	//資金稼ぎ
		80000602,
		80000603,
		
		80000701,	//装備素材
		80000702,
		80000703,
		
		80000801,	//ガチャチケット
		
		80000901,
		80000902,
		80000903,
		80000904,
		80000905,
		80000906
	};
		
	//ガチャチケットID
	public static int[] GCItem_id = new int[]
	{
		80000801,	//ガチャチケット
		

		80000901,	//ガチャ用
		80000902,
		80000903,
		80000904,
		80000905,
		80000906
	};
		
	//レイドアイテムID
	public static int[] RaidBossItem_id = new int[]
	{
		80000601,	//資金稼ぎ
		80000602,
		80000603,
		
		80000701,	//装備素材
		80000702,
		80000703,
		
		80000801,	//ガチャチケット
		
		80000901,
		80000902,
		80000903,
		80000904,
		80000905,
		80000906
	};
	
	//念装備強化孵化アイテムID
	public static int[] SuperLimitBreakItem_id = new int[]
	{
		80001132,
		80001133,
		80001134,
		80001135,
	};
	
	//連続ガチャチケットID
	public static int[] ContinueItem_id = new int[]
	{
		80001125
	};
	
	/// <summary>
	/// Linear scan of the 14 ids in UseItem_id that returns on the first match and gives false for
	/// any id not listed. fonc_list_main uses the result to decide whether the detail panel offers
	/// a USE button on its left or only END.
	/// </summary>
	public bool UseItemSearch(int id)
	{
		for(int i = 0; i < UseItem_id.Length; i++)
		{
			if(UseItem_id[i] == id)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Linear scan of the 13 ids in QuestItem_id. This array and RaidBossItem_id list the same ids
	/// in the same order, and all 7 ids of GCItem_id are among them, so one id can pass several of
	/// these checks at once.
	/// </summary>
	public bool QuestItemSearch(int id)
	{
		for(int i = 0; i < QuestItem_id.Length; i++)
		{
			if(QuestItem_id[i] == id)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Same linear scan over RaidBossItem_id: true at the first equal entry, false when none
	/// matches.
	/// </summary>
	public bool RaidBossItemSearch(int id)
	{
		for(int i = 0; i < RaidBossItem_id.Length; i++)
		{
			if(RaidBossItem_id[i] == id)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Checks the 4 ids in SuperLimitBreakItem_id, the same set that create and listUpdate use to
	/// filter the list when the call type is SLB.
	/// </summary>
	public bool SuperLimitBreakItemSearch(int id)
	{
		for(int i = 0; i < SuperLimitBreakItem_id.Length; i++)
		{
			if(SuperLimitBreakItem_id[i] == id)
			{
				return true;
			}
		}
		return false;
	}	
	/// <summary>
	/// ContinueItem_id holds one id, so this loop makes a single comparison; adding ids to the
	/// array extends the check with no other change.
	/// </summary>
	public bool ContinueItemSearch(int id)
	{
		for(int i = 0; i < ContinueItem_id.Length; i++)
		{
			if(ContinueItem_id[i] == id)
			{
				return true;
			}
		}
		return false;
	}	

	/// <summary>
	/// メインリストが使われていないのか調べる
	/// </summary>
	public bool isListEnd()
	{
		// True only when the detail, caution, sort-menu and bulk-sale sub-objects are all null;
		// any one still held means the list is busy. m_dataileObject is not part of this check.
		if(m_detaileObj != null)return false;
		if(m_caution != null)return false;
		if(m_sortMenu != null)return false;
		if(m_blockSale2 != null)return false;
		
		return true;
	}

	/// <summary>
	/// Scans the already-chosen ids in m_itemIdlist and returns 1 for an exact match, 2 when an
	/// entry has the same id with the last two digits dropped, and 0 otherwise. It returns at the
	/// first entry that meets either test. With the list {80000602, 80000601} and id 80000601, the
	/// first entry gives 800006 == 800006, so the result is 2. Callers here only test for 1, which
	/// dims the thumbnail and marks it used.
	/// </summary>
	public int isNotSelectItem(int id)
	{
		for(int i = 0; i < m_itemIdlist.Count; i++)
		{
			if(m_itemIdlist[i] == id)
				return 1;
			if(m_itemIdlist[i] / 100 == id / 100)
				return 2;
		}
		return 0;
	}
	
	/// <summary>
	/// 保管所の最大数を数える
	/// </summary>
	public int GetMaxItemNum()
	{
		// Sums QuestItemController.GetMaxItemNumber over every entry in m_items, including kinds
		// whose count is zero, since the loop does not filter on m_num. draw prints the result as
		// the five-digit capacity next to the current total.
		int ret = 0;
		
		foreach(ItemData data in GlobalDatas.m_userdata.m_items)
		{
			ret += ALVEDEX.Scene.Common.Quest.QuestItemController.GetMaxItemNumber(data.id);
		}
		
		return (ret);
	}
	
	public bool isNoChange()
	{
		// True when m_mode equals the value of CALL.TRADE2 (5); main then closes the list as soon
		// as the menu is flicked.
		if(m_mode == (int)CALL.TRADE2)return true;
		return false;
	}
	
	/// <summary>
	/// Stores the ids already picked for each slot and the index of the slot being edited, then
	/// calls pageReset2 to restyle the existing thumbnails. pageReset must already have built
	/// m_thumbnailObj, with the cancel entry at index 0 in selection modes, because pageReset2 only
	/// indexes into that list and never adds entries.
	/// </summary>
	public void setUpItemSetting(List<int> itemIdlist, int itemIdIndex)
	{
		m_itemIdlist = itemIdlist;
		m_itemIdIndex = itemIdIndex;
		pageReset2();
	}
	
	/// <summary>
	/// Receives the chosen item id as a string; Call2 passes "0" when the slot-0 cancel thumbnail
	/// is tapped.
	/// </summary>
	public delegate void Callback(string id);
	
	/// <summary>
	/// Call types passed to create and kept in m_startWork. The values are also stored in m_mode,
	/// where FORCE (0) is the idle list state and QUEST (2) is what some error callbacks write. The
	/// values run from FORCE 0 to END 8 in declaration order.
	/// </summary>
	enum CALL
	{
		FORCE,
		LIST,
		QUEST,
		TRADE,
		
		BOSS,
		
		TRADE2,
		
		SLB,	//強化孵化用
		
		GC,		//ガチャチケット
		
		END,
	}
	
	/// <summary>
	/// Parameterless void delegate type used for the m_main and m_draw fields.
	/// </summary>
	private delegate void CallMain();			//関数を入れるためのデリゲート
	
	/// <summary>
	/// Queues two requests on m_manager: a ticket fetch, then a disposal of one unit of the current
	/// selection. If the ticket step fails, its callback puts m_mode back to 10, the detail-dialog
	/// state. main's case 30 calls this after setting mode 99, so the chain starts once.
	/// </summary>
	private void connect_Disposel()
	{
		m_manager.connectStart(new NetworkThreadObject[]
		{
			//チケット取得
			LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST,
				delegate() {m_mode = 10;},
				false),
			//チケット消費してアイテム売却
			createDisposelThread(NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST)
		});
	}
	
	/// <summary>
	/// Builds the sale request for one unit of m_itemList[m_listSelectNoNow]. The item list and
	/// capital are fixed when the object is built, while the user id and ticket id are read inside
	/// the request delegate, so the ticket is looked up when the request is made rather than now.
	/// </summary>
	private NetworkThreadObject createDisposelThread(bool dummy = true)
	{
		List<disposal_item_data> itemDatas = new List<disposal_item_data>();
		disposal_item_data b = new disposal_item_data();
		int capital = new int();
		
		// The server entry carries the id as a string with a count of 1. The request's num is the
		// number of list entries, which is 1 here, not the number of units.
		b.appli_item_id = m_itemList[m_listSelectNoNow].id.ToString();
		b.num = 1;
		itemDatas.Add(b);
		// capital is the item's database disaposal_price for a single unit, sent alongside the
		// list.
		capital = DataBaseItem.searchIDInfo(m_itemList[m_listSelectNoNow].id).disaposal_price;
		return (new NetworkThreadObject
			(
				delegate()
				{
					return	new disposal_item_Q()
						{
							user_id			= (int)GlobalDatas.m_userdata.m_userID,
							ticket_id		= LocalSaveData.getTicketID(),
							num				= itemDatas.Count,
							disposal_list	= itemDatas.ToArray(),
							capital			= capital
						};
				},
				
				m_manager.createSuccessCall
				(
					delegate(GssProtocolBase r)
					{
						// A null response, or a success value other than 1, leaves the ticket
						// stored and m_mode unchanged at 99, so main idles until something else
						// sets the mode.
						if(r == null)
							return;

						disposal_item_R success = (disposal_item_R)r;
						if(success.success != 1)
							return;
						
						// On success the ticket is consumed, and mode 31 makes main add the price
						// to capital and take one unit off the held count on the next frame.
						LocalSaveData.deleteTicketID();
						m_mode = 31;
					}
				),
				
				m_manager.createErrorCall
				(
					delegate()
					{
						// A transport error returns to mode 10 so that the detail-dialog handling
						// resumes.
						m_mode = 10;
					}
				),
				dummy, 200
			)
		);
	}
	
	/// <summary>
	/// Same two-step chain as connect_Disposel, but the second request sells every held unit of the
	/// selected item; main's case 32 starts it.
	/// </summary>
	private void connect_Disposel_ALL()
	{
		m_manager.connectStart(new NetworkThreadObject[]
		{
			//チケット取得
			LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST,
				delegate() {m_mode = 10;},
				false),
			//チケット消費してアイテム売却
			createDisposelALLThread(NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST)
		});
	}
	
	private NetworkThreadObject createDisposelALLThread(bool dummy = true)
	{
		List<disposal_item_data> itemDatas = new List<disposal_item_data>();
		disposal_item_data b = new disposal_item_data();
		int capital = new int();
		
		b.appli_item_id = m_itemList[m_listSelectNoNow].id.ToString();
		b.num = m_itemList[m_listSelectNoNow].m_num;
		itemDatas.Add(b);
		// The total price is the unit price times the held count: a price of 300 with 4 held sends
		// 1200. The entry's num is the full count, while the request's num stays 1 for the single
		// list entry.
		capital = (DataBaseItem.searchIDInfo(m_itemList[m_listSelectNoNow].id).disaposal_price * m_itemList[m_listSelectNoNow].m_num);
		return (new NetworkThreadObject
			(
				delegate()
				{
					return	new disposal_item_Q()
						{
							user_id			= (int)GlobalDatas.m_userdata.m_userID,
							ticket_id		= LocalSaveData.getTicketID(),
							num				= itemDatas.Count,
							disposal_list	= itemDatas.ToArray(),
							capital			= capital
						};
				},
				
				m_manager.createSuccessCall
				(
					delegate(GssProtocolBase r)
					{
						if(r == null)
							return;

						disposal_item_R success = (disposal_item_R)r;
						if(success.success != 1)
							return;
						
						LocalSaveData.deleteTicketID();
						// Mode 33 makes main credit the full total and set the held count to 0.
						m_mode = 33;
					}
				),
				
				m_manager.createErrorCall
				(
					delegate()
					{
						m_mode = 10;
					}
				),
				dummy, 200
			)
		);
	}
		
	/// <summary>
	/// Queues four steps: ticket, server time, the item-use request and a user-info reload. The use
	/// request's success handler appends a storage reload, whose success appends a save-data reload
	/// that shows the result dialog. main's case 40 starts this chain after setting mode 99.
	/// </summary>
	private void connect_UseItem()
	{
		m_manager.connectStart(new NetworkThreadObject[]
		{
			//チケット取得
			LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST,
				null,
				false),
			//時間取得
			NetworkThread.createTimeThread
			(
				m_manager,
				NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST,
				null
			),
			//ストレージの確認
			createUseItemThread(NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST),
			//ユーザー情報の取得
			NetworkThread.createLoadUserInfoThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_QUEST)
		});
	}
	
	private NetworkThreadObject createUseItemThread(bool dummy = true)
	{
		// For the two EN items, the current LoaclPoint is copied into localpoint before the
		// request so that the result dialog can print the old value next to the new one.
		if(m_itemList[m_listSelectNoNow].id == 80000101 || m_itemList[m_listSelectNoNow].id == 80000102)
		{
			localpoint = GlobalDatas.m_userdata.LoaclPoint;
		}
		
		return new NetworkThreadObject(
			// 送信するプロトコルを作って返す処理
			delegate() {
				// This object is built when the manager runs the delegate, so the ticket id,
				// UpdateActionEn and the selected item_id are read at send time.
				return new use_item_one_Q
				{
					user_id				= LocalSaveData.getUserID(),
					ticket_id			= LocalSaveData.getTicketID(),
					now_en				= GlobalDatas.m_userdata.UpdateActionEn,
					item_id				= m_itemList[m_listSelectNoNow].id,
				};
			},
			// 成功時のコールバック
			m_manager.createSuccessCall(
				delegate(GssProtocolBase r) {
					if (r == null) { return; }
					use_item_one_R connectResult = (use_item_one_R)r;
					
					// The cast result is not read further. The storage reload is appended to the
					// running chain rather than started on its own.
					m_manager.addConnectObject(new NetworkThreadObject[]
					{
						createLoadStorage(dummy),
					}
					);
				}
			),
			// エラー時のコールバック
			m_manager.createErrorCall(
				delegate() {
					// On error the ticket is discarded and m_mode becomes QUEST's value 2. Mode 2
					// has no case in main's switch, so the list stays idle apart from its title
					// animations.
					LocalSaveData.deleteTicketID();
					m_mode = (int)CALL.QUEST;
				}
			)
		, dummy);
	}

	/// <summary>
	/// Fetches the storage sizes, writes the four capacities into the shared user data, then
	/// appends the save-data reload. An exception while reading the response is printed, and the
	/// chain stops at this step because the append is skipped.
	/// </summary>
	private NetworkThreadObject createLoadStorage(bool dummy = true)
	{
		return new NetworkThreadObject(
			// 送信するプロトコルを作って返す処理
			delegate() {
				return new get_storage_info_Q
				{
					user_id				= LocalSaveData.getUserID()
				};
			},
			// 成功時のコールバック
			m_manager.createSuccessCall(
				delegate(GssProtocolBase r) {
					try
					{
						if (r == null) { return; }
						get_storage_info_R connectResult = (get_storage_info_R)r;
						//MSリスト枠確認
						GlobalDatas.m_userdata.m_unit_storage      = connectResult.unit_storage;
						//戦艦リスト枠確認
						GlobalDatas.m_userdata.m_ship_storage      = connectResult.ship_storage;
						//キャラクターリスト枠確認
						GlobalDatas.m_userdata.m_char_storage      = connectResult.character_storage;
						//オプションパーツ枠確認
						GlobalDatas.m_userdata.m_op_storage        = connectResult.option_part_storage;
						
						// The save-data step is appended only after the storage values are
						// written, so its dialog reads the new capacities.
						m_manager.addConnectObject(new NetworkThreadObject[]
						{
							createLoadSaveDataThread(dummy)
						}
						);
					}
					catch (System.Exception e)
					{
						PsUtility.PrintStackTrace(e);
					}
				}
			),
			// エラー時のコールバック
			m_manager.createErrorCall(
				delegate() {
					m_mode = (int)CALL.QUEST;
				}
			)
		, dummy);
	}
	
	
	
	
	
	/// <summary>
	/// Reloads the save data into GlobalDatas, discards the ticket and shows a result dialog built
	/// from the refreshed values; this is the last step of the connect_UseItem chain.
	/// </summary>
	private NetworkThreadObject createLoadSaveDataThread(bool dummy = true)
	{
		return new NetworkThreadObject(
			// 送信するプロトコルを作って返す処理
			delegate() {
				return new load_save_data_Q
				{
					user_id				= LocalSaveData.getUserID()
				};
			},
			// 成功時のコールバック
			m_manager.createSuccessCall(
				delegate(GssProtocolBase r) {
					try
					{
						if (r == null) { return; }
   					// A null response returns from the whole callback, skipping the dialog below.
   					// An exception is printed instead, and execution continues below.
   					load_save_data_R connectResult = (load_save_data_R)r;
						
						//セーブデータ展開
						GlobalDatas.m_userdata.createDataToServer(connectResult.save_data[0]);

					}
					catch (System.Exception e)
					{
						PsUtility.PrintStackTrace(e);
					}
					
					// The ticket is discarded here regardless of what happened inside the try
					// block.
					LocalSaveData.deleteTicketID();
					
					IResFontSystem.IResStringData[] message = null;
					// Each branch rebuilds the old value by subtracting a fixed step from the new
					// one. The x01 and x03 ids use 5 and the x02 ids use 2, except in the ship
					// branch, which uses 2 and 1. Ids outside these groups leave message null, and
					// null is passed on as is.
					if(m_itemList[m_listSelectNoNow].id == 80000101 || m_itemList[m_listSelectNoNow].id == 80000102)
					{
						message = new IResFontSystem.IResStringData[]{GameParameter.T("EN回復を使用しました。\n",1,Color.white),
							GameParameter.T("\n" + (int)localpoint + "/ " + GlobalDatas.m_userdata.m_maxEN + " → " ,1,Color.white),						
							GameParameter.T((int)GlobalDatas.m_userdata.LoaclPoint + "/ " + GlobalDatas.m_userdata.m_maxEN + "\n" ,1,Color.blue)};
					}
					else if(m_itemList[m_listSelectNoNow].id == 80000201 || m_itemList[m_listSelectNoNow].id == 80000202 || m_itemList[m_listSelectNoNow].id == 80000203)
					{
						// With m_unit_storage now 105 after using 80000201, the dialog reads 100 →
						// 105; after 80000202 with 105, it reads 103 → 105.
						int storage0 = m_itemList[m_listSelectNoNow].id == 80000201 || m_itemList[m_listSelectNoNow].id == 80000203 ? 5 : 2;
						message = new IResFontSystem.IResStringData[]{GameParameter.T("MSリスト枠を拡張しました。\n",1,Color.white),
							GameParameter.T("\n" + (GlobalDatas.m_userdata.m_unit_storage- storage0) + " → " ,1,Color.white),
							GameParameter.T(GlobalDatas.m_userdata.m_unit_storage.ToString() ,1,Color.blue)};
					}					
					else if(m_itemList[m_listSelectNoNow].id == 80000301 || m_itemList[m_listSelectNoNow].id == 80000302 || m_itemList[m_listSelectNoNow].id == 80000303)
					{
						int storage1 = m_itemList[m_listSelectNoNow].id == 80000301 || m_itemList[m_listSelectNoNow].id == 80000303 ? 5 : 2;
						message = new IResFontSystem.IResStringData[]{GameParameter.T("キャラクターリスト枠を拡張しました。\n",1,Color.white),
							GameParameter.T("\n" + (GlobalDatas.m_userdata.m_char_storage- storage1) + " → " ,1,Color.white),
							GameParameter.T(GlobalDatas.m_userdata.m_char_storage.ToString() ,1,Color.blue)};
					}					
					else if(m_itemList[m_listSelectNoNow].id == 80000401 || m_itemList[m_listSelectNoNow].id == 80000402 || m_itemList[m_listSelectNoNow].id == 80000403)
					{
						int storage2 = m_itemList[m_listSelectNoNow].id == 80000401 || m_itemList[m_listSelectNoNow].id == 80000403 ? 2 : 1;
						message = new IResFontSystem.IResStringData[]{GameParameter.T("戦艦リスト枠を拡張しました。\n",1,Color.white),
							GameParameter.T("\n" + (GlobalDatas.m_userdata.m_ship_storage- storage2 ) + " → " ,1,Color.white),
							GameParameter.T(GlobalDatas.m_userdata.m_ship_storage.ToString() ,1,Color.blue)};
					}				
					else if(m_itemList[m_listSelectNoNow].id == 80000501 || m_itemList[m_listSelectNoNow].id == 80000502 || m_itemList[m_listSelectNoNow].id == 80000503)
					{
						int storage3 = m_itemList[m_listSelectNoNow].id == 80000501 || m_itemList[m_listSelectNoNow].id == 80000503 ? 5 : 2;
						message = new IResFontSystem.IResStringData[]{GameParameter.T("オプションパーツリスト枠を拡張しました。\n",1,Color.white),
							GameParameter.T("\n" + (GlobalDatas.m_userdata.m_op_storage- storage3 ) + " → " ,1,Color.white),
							GameParameter.T(GlobalDatas.m_userdata.m_op_storage.ToString() ,1,Color.blue)};
					}									
					// 42 is the mode written when the dialog's OK is pressed; main's switch has no
					// case for 42.
					setCautionSingle(message, 42);
					
					// In mode 20, main runs only m_caution while the dialog is open.
					m_mode = 20;
				}
			),
			// エラー時のコールバック
			m_manager.createErrorCall(
				delegate() {
					m_mode = (int)CALL.QUEST;
				}
			)
		, dummy);
	}

	
	/// <summary>
	/// Shows a yes/no dialog. Both answers clear MenuScene's caution reference, and only yes starts
	/// the sale: one unit, or the whole stack when all is true.
	/// </summary>
	public void object_setCautionSell(IResFontSystem.IResStringData[] message, bool all)
	{	
		CautionObjectYesNo.createAddObject(
			delegate() { MenuScene.m_instance.m_cautionObject = null; object_connect_Disposel2(all); },
			delegate() { MenuScene.m_instance.m_cautionObject = null; },
			message
		);
	}
	
	/// <summary>
	/// Chooses the single or all-units request and queues it behind a ticket fetch; a failed ticket
	/// fetch sets mode 10. These requests use the unit-list dummy flag, unlike connect_Disposel.
	/// </summary>
	private void object_connect_Disposel2(bool all)
	{
		if(!all)
		{
			m_manager.connectStart(new NetworkThreadObject[]
			{
				//チケット取得
				LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_UNITLIST,
					delegate() {m_mode = 10;},
					false),
				//チケット消費してアイテム売却
				createDisposelThread2(NetworkSetting.IS_DUMMY_CONNECT_UNITLIST)
			});
		}
		else
		{
			m_manager.connectStart(new NetworkThreadObject[]
			{
				//チケット取得
				LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_UNITLIST,
					delegate() {m_mode = 10;},
					false),
				//チケット消費してアイテム売却
				createDisposelThread2_ALL(NetworkSetting.IS_DUMMY_CONNECT_UNITLIST)
			});
		}
	}
	
	/// <summary>
	/// Sale request for the detail panel's SALE button. Unlike createDisposelThread, it applies the
	/// result itself on success: capital is credited here, and the count is reduced only when the
	/// player closes the sold dialog.
	/// </summary>
	private NetworkThreadObject createDisposelThread2(bool dummy = true)
	{
		List<disposal_item_data> itemDatas = new List<disposal_item_data>();
		disposal_item_data b = new disposal_item_data();
		int capital = new int();
		
		b.appli_item_id = m_itemList[m_listSelectNoNow].id.ToString();
		b.num = 1;
		itemDatas.Add(b);
		capital = DataBaseItem.searchIDInfo(m_itemList[m_listSelectNoNow].id).disaposal_price;
		return (new NetworkThreadObject
			(
				delegate()
				{
					return	new disposal_item_Q()
						{
							user_id			= (int)GlobalDatas.m_userdata.m_userID,
							ticket_id		= LocalSaveData.getTicketID(),
							num				= itemDatas.Count,
							disposal_list	= itemDatas.ToArray(),
							capital			= capital
						};
				},
				
				m_manager.createSuccessCall
				(
					delegate(GssProtocolBase r)
					{
						if(r == null)
							return;

						disposal_item_R success = (disposal_item_R)r;
						if(success.success != 1)
							return;
						
						LocalSaveData.deleteTicketID();

						// The price is looked up again at response time from the current
						// selection. The new total is then passed through Common.CLAMP with
						// 999999999 and 0, the same call the confirmation preview used.
						GlobalDatas.m_userdata.m_capital += DataBaseItem.searchIDInfo(m_itemList[m_listSelectNoNow].id).disaposal_price;
						GlobalDatas.m_userdata.m_capital = Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital);
						// The dialog's OK button calls object_saleEntry, which takes the unit off
						// the held count and rebuilds the list.
						setCautionSingleCapital();
						
					}
				),
				
				m_manager.createErrorCall
				(
					delegate()
					{
					}
				),
				dummy, 200, 0, true
			)
		);
	}

		/// <summary>
		/// All-units variant: it sends the full held count with its total price and credits price ×
		/// count on success. Through setCautionSingleCapital_ALL, it zeroes the held count once the
		/// dialog is closed. A price of 300 with 4 held credits 1200.
		/// </summary>
		private NetworkThreadObject createDisposelThread2_ALL(bool dummy = true)
	{
		List<disposal_item_data> itemDatas = new List<disposal_item_data>();
		disposal_item_data b = new disposal_item_data();
		int capital = new int();
		
		b.appli_item_id = m_itemList[m_listSelectNoNow].id.ToString();
		b.num = m_itemList[m_listSelectNoNow].m_num;
		itemDatas.Add(b);
		capital = (DataBaseItem.searchIDInfo(m_itemList[m_listSelectNoNow].id).disaposal_price * m_itemList[m_listSelectNoNow].m_num);
		return (new NetworkThreadObject
			(
				delegate()
				{
					return	new disposal_item_Q()
						{
							user_id			= (int)GlobalDatas.m_userdata.m_userID,
							ticket_id		= LocalSaveData.getTicketID(),
							num				= itemDatas.Count,
							disposal_list	= itemDatas.ToArray(),
							capital			= capital
						};
				},
				
				m_manager.createSuccessCall
				(
					delegate(GssProtocolBase r)
					{
						if(r == null)
							return;

						disposal_item_R success = (disposal_item_R)r;
						if(success.success != 1)
							return;
						
						LocalSaveData.deleteTicketID();

						// m_num is read again here, so the credit uses the count at response time,
						// which equals the count sent as long as nothing changed it in between.
						GlobalDatas.m_userdata.m_capital += DataBaseItem.searchIDInfo(m_itemList[m_listSelectNoNow].id).disaposal_price * m_itemList[m_listSelectNoNow].m_num;
						GlobalDatas.m_userdata.m_capital = Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital);
						setCautionSingleCapital_ALL();
						
					}
				),
				
				m_manager.createErrorCall
				(
					delegate()
					{
					}
				),
				dummy, 200, 0, false
			)
		);
	}
	
	/// <summary>
	/// Finds the first m_items entry with the selected id, lowers its count by one and rebuilds
	/// m_itemList. If the id is no longer present, no count changes, but the list is still rebuilt.
	/// When a count reaches 0, listUpdate drops the item from the list.
	/// </summary>
	public void object_saleEntry()
	{		
		int index = -1;
					
		for(int j = 0 ; j < GlobalDatas.m_userdata.m_items.Count; j++)
		{
			if(GlobalDatas.m_userdata.m_items[j].id == m_itemList[m_listSelectNoNow].id)
			{
				index = j;
				break;
			}
		}
		if(index != -1)
		{
			GlobalDatas.m_userdata.m_items[index].m_num -= 1;										
		}	
		
		listUpdate();
	}
	
	/// <summary>
	/// Same lookup as object_saleEntry, but it sets the count to 0, so listUpdate removes the item
	/// from m_itemList.
	/// </summary>
	public void object_saleEntry_ALL()
	{		
		int index = -1;
					
		for(int j = 0 ; j < GlobalDatas.m_userdata.m_items.Count; j++)
		{
			if(GlobalDatas.m_userdata.m_items[j].id == m_itemList[m_listSelectNoNow].id)
			{
				index = j;
				break;
			}
		}
		if(index != -1)
		{
			GlobalDatas.m_userdata.m_items[index].m_num = 0;										
		}	
		
		listUpdate();
	}

	/// <summary>
	/// OK-only dialog showing the capital after the sale. Its callback first starts the detail
	/// panel's return animation, then object_saleEntry changes the count, so m_listSelectNoNow must
	/// still point at the sold item at that moment.
	/// </summary>
	public void setCautionSingleCapital()
	{
		IResFontSystem.IResStringData[] message = new IResFontSystem.IResStringData[]{GameParameter.T("売却しました。\n" ,1,Color.white),
			GameParameter.T( GlobalDatas.m_userdata.m_capital.ToString() ,1,Color.red),
			GameParameter.T("CAPITAL" ,1,Color.white)};
		
		CautionObjectOk.createAddObject(
			delegate() {
				MenuScene.m_instance.m_cautionObject = null;
				m_dataileObject._returnAnimeStartFunc();
				object_saleEntry();
		},
			message
		);
	}
	
	/// <summary>
	/// All-units counterpart: the same dialog, followed by object_saleEntry_ALL.
	/// </summary>
	public void setCautionSingleCapital_ALL()
	{
		IResFontSystem.IResStringData[] message = new IResFontSystem.IResStringData[]{GameParameter.T("売却しました。\n" ,1,Color.white),
			GameParameter.T( GlobalDatas.m_userdata.m_capital.ToString() ,1,Color.red),
			GameParameter.T("CAPITAL" ,1,Color.white)};
		
		CautionObjectOk.createAddObject(
			delegate() {
				MenuScene.m_instance.m_cautionObject = null;
				m_dataileObject._returnAnimeStartFunc();
				object_saleEntry_ALL();
		},
			message
		);
	}

	
	/// <summary>
	/// Yes/no dialog for using the selected item: yes clears the caution reference and starts
	/// object_connect_USE, no only clears the reference.
	/// </summary>
	public void object_setCautionUSE(IResFontSystem.IResStringData[] message)
	{	
		CautionObjectYesNo.createAddObject(
			delegate() { MenuScene.m_instance.m_cautionObject = null; object_connect_USE(); },
			delegate() { MenuScene.m_instance.m_cautionObject = null; },
			message
		);
	}
	
	/// <summary>
	/// Four-step chain like connect_UseItem, but its use step leads to createLoadStorage_USE, which
	/// shows the result itself, and no step in it changes m_mode.
	/// </summary>
	private void object_connect_USE()
	{
		m_manager.connectStart(new NetworkThreadObject[]
		{
			//チケット取得
			LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST,
				null,
				false),
			//時間取得
			NetworkThread.createTimeThread
			(
				m_manager,
				NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST,
				null
			),
			//ストレージの確認
			createUseItemThread_USE(NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST),
			//ユーザー情報の取得
			NetworkThread.createLoadUserInfoThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_QUEST)
		});
	}
	
	/// <summary>
	/// Use request for the detail-panel path. It sends the same request as createUseItemThread, but
	/// on error it only discards the ticket and leaves m_mode unchanged.
	/// </summary>
	private NetworkThreadObject createUseItemThread_USE(bool dummy = true)
	{
		if(m_itemList[m_listSelectNoNow].id == 80000101 || m_itemList[m_listSelectNoNow].id == 80000102)
		{
			localpoint = GlobalDatas.m_userdata.LoaclPoint;
		}
		
		return new NetworkThreadObject(
			// 送信するプロトコルを作って返す処理
			delegate() {
				return new use_item_one_Q
				{
					user_id				= LocalSaveData.getUserID(),
					ticket_id			= LocalSaveData.getTicketID(),
					now_en				= GlobalDatas.m_userdata.UpdateActionEn,
					item_id				= m_itemList[m_listSelectNoNow].id,
				};
			},
			// 成功時のコールバック
			m_manager.createSuccessCall(
				delegate(GssProtocolBase r) {
					if (r == null) { return; }
					use_item_one_R connectResult = (use_item_one_R)r;
					
					m_manager.addConnectObject(new NetworkThreadObject[]
					{
						createLoadStorage_USE(dummy),
					}
					);
				}
			),
			// エラー時のコールバック
			m_manager.createErrorCall(
				delegate() {
					LocalSaveData.deleteTicketID();
				}
			)
		, dummy, 200, 0, true);
	}

	/// <summary>
	/// Stores the four storage capacities, discards the ticket and shows the result dialog
	/// directly, without a save-data reload; the held count is lowered locally when the dialog's OK
	/// is pressed. A null response returns before the ticket is discarded.
	/// </summary>
	private NetworkThreadObject createLoadStorage_USE(bool dummy = true)
	{
		return new NetworkThreadObject(
			// 送信するプロトコルを作って返す処理
			delegate() {
				return new get_storage_info_Q
				{
					user_id				= LocalSaveData.getUserID()
				};
			},
			// 成功時のコールバック
			m_manager.createSuccessCall(
				delegate(GssProtocolBase r) {
					try
					{
						if (r == null) { return; }
						get_storage_info_R connectResult = (get_storage_info_R)r;
						//MSリスト枠確認
						GlobalDatas.m_userdata.m_unit_storage      = connectResult.unit_storage;
						//戦艦リスト枠確認
						GlobalDatas.m_userdata.m_ship_storage      = connectResult.ship_storage;
						//キャラクターリスト枠確認
						GlobalDatas.m_userdata.m_char_storage      = connectResult.character_storage;
						//オプションパーツ枠確認
						GlobalDatas.m_userdata.m_op_storage        = connectResult.option_part_storage;
	
	
						// The ticket is discarded only after the capacities are written and inside
						// the try block, so an exception above leaves it stored.
						LocalSaveData.deleteTicketID();
						
						IResFontSystem.IResStringData[] message = null;
						if(m_itemList[m_listSelectNoNow].id == 80000101 || m_itemList[m_listSelectNoNow].id == 80000102)
						{
							message = new IResFontSystem.IResStringData[]{GameParameter.T("EN回復を使用しました。\n",1,Color.white),
								GameParameter.T("\n" + (int)localpoint + "/ " + GlobalDatas.m_userdata.m_maxEN + " → " ,1,Color.white),
								GameParameter.T((int)GlobalDatas.m_userdata.LoaclPoint + "/ " + GlobalDatas.m_userdata.m_maxEN + "\n" ,1,Color.blue)};
						}
						else if(m_itemList[m_listSelectNoNow].id == 80000201 || m_itemList[m_listSelectNoNow].id == 80000202 || m_itemList[m_listSelectNoNow].id == 80000203)
						{
							int storage0 = m_itemList[m_listSelectNoNow].id == 80000201 || m_itemList[m_listSelectNoNow].id == 80000203 ? 5 : 2;
							message = new IResFontSystem.IResStringData[]{GameParameter.T("MSリスト枠を拡張しました。\n",1,Color.white),
								GameParameter.T("\n" + (GlobalDatas.m_userdata.m_unit_storage- storage0) + " → " ,1,Color.white),
								GameParameter.T(GlobalDatas.m_userdata.m_unit_storage.ToString() ,1,Color.blue)};
						}					
						else if(m_itemList[m_listSelectNoNow].id == 80000301 || m_itemList[m_listSelectNoNow].id == 80000302 || m_itemList[m_listSelectNoNow].id == 80000303)
						{
							int storage1 = m_itemList[m_listSelectNoNow].id == 80000301 || m_itemList[m_listSelectNoNow].id == 80000303 ? 5 : 2;
							message = new IResFontSystem.IResStringData[]{GameParameter.T("キャラクターリスト枠を拡張しました。\n",1,Color.white),
								GameParameter.T("\n" + (GlobalDatas.m_userdata.m_char_storage- storage1) + " → " ,1,Color.white),
								GameParameter.T(GlobalDatas.m_userdata.m_char_storage.ToString() ,1,Color.blue)};
						}					
						else if(m_itemList[m_listSelectNoNow].id == 80000401 || m_itemList[m_listSelectNoNow].id == 80000402 || m_itemList[m_listSelectNoNow].id == 80000403)
						{
							int storage2 = m_itemList[m_listSelectNoNow].id == 80000401 || m_itemList[m_listSelectNoNow].id == 80000403 ? 2 : 1;
							message = new IResFontSystem.IResStringData[]{GameParameter.T("戦艦リスト枠を拡張しました。\n",1,Color.white),
								GameParameter.T("\n" + (GlobalDatas.m_userdata.m_ship_storage- storage2 ) + " → " ,1,Color.white),
								GameParameter.T(GlobalDatas.m_userdata.m_ship_storage.ToString() ,1,Color.blue)};
						}				
						else if(m_itemList[m_listSelectNoNow].id == 80000501 || m_itemList[m_listSelectNoNow].id == 80000502 || m_itemList[m_listSelectNoNow].id == 80000503)
						{
							int storage3 = m_itemList[m_listSelectNoNow].id == 80000501 || m_itemList[m_listSelectNoNow].id == 80000503 ? 5 : 2;
							message = new IResFontSystem.IResStringData[]{GameParameter.T("オプションパーツリスト枠を拡張しました。\n",1,Color.white),
								GameParameter.T("\n" + (GlobalDatas.m_userdata.m_op_storage- storage3 ) + " → " ,1,Color.white),
								GameParameter.T(GlobalDatas.m_userdata.m_op_storage.ToString() ,1,Color.blue)};
						}										
						// The message rules match createLoadSaveDataThread: the old value is the
						// new one minus a fixed step, and ids outside the groups pass null.
						setCautionSingle_USE(message);

					}
					catch (System.Exception e)
					{
						PsUtility.PrintStackTrace(e);
					}
				}
			),
			// エラー時のコールバック
			m_manager.createErrorCall(
				delegate() {
				}
			)
		, dummy, 200, 0, true);
	}

	/// <summary>
	/// Array.IndexOf on a copy of m_items locates the selected entry by Equals. When it is found,
	/// that entry's count in m_items drops by one, and the list is then rebuilt.
	/// </summary>
	public void object_USE()
	{
		int index = System.Array.IndexOf(GlobalDatas.m_userdata.m_items.ToArray() , m_itemList[m_listSelectNoNow]);
		if( index != -1 )
		{
			GlobalDatas.m_userdata.m_items[index].m_num -= 1;
		}
		
		listUpdate();
	}

	/// <summary>
	/// OK-only dialog. On OK, the count is lowered and the list rebuilt before the caution
	/// reference is cleared and the detail panel's return animation starts.
	/// </summary>
	public void setCautionSingle_USE(IResFontSystem.IResStringData[] message)
	{	
		CautionObjectOk.createAddObject(
			delegate() {
			object_USE();
			MenuScene.m_instance.m_cautionObject = null;
			m_dataileObject._returnAnimeStartFunc();
			
		},
			message
		);
	}
	
public int ALL_SALE_MAX = 50;
	#region -- ACCESSOR --
	/// <summary>
	/// Set by the selection, cancel and flick paths; nothing in this class sets it back to false.
	/// </summary>
	public bool m_isEnd = false;
	/// <summary>
	/// When set, the detail-dialog state (mode 10) turns the dialog's end into m_isEnd, then clears
	/// this flag.
	/// </summary>
	public bool m_idEndWait = false;
	
	private MenuScene m_manager = null;
	public UnityEngine.Vector3 m_pos;
	public UnityEngine.Vector2 m_anim_offset;
	/// <summary>
	/// Per-frame state for main's switch. Values include 0 idle list, 5 sort menu, 10 detail
	/// dialog, 15 bulk sale, 20 dialog wait, 30/32 start a sale, 31/33 apply it, 35 show the
	/// result, 40 start a use, and 99, which has no case and waits for a network callback.
	/// </summary>
	public int m_mode;
	/// <summary>
	/// Pending action that runs when the button press animation ends; 7 opens the sort menu.
	/// </summary>
	private int m_mode2;
	/// <summary>
	/// Index into m_itemList of the item being acted on. In selection modes it is the thumbnail
	/// index minus one because of the cancel slot. Dialog and network callbacks read it when they
	/// fire, not when they are created.
	/// </summary>
	private int m_listSelectNoNow;
	private bool m_selectable;		// 使用可能か
	/// <summary>
	/// Sort order saved in LocalSaveData. Values 0 and 1 choose the SortId argument, and the value
	/// also indexes sortType2animNo for the sort title.
	/// </summary>
	private byte m_sortNo;
	
	/// <summary>
	/// One thumbnail per m_items entry, blank past the end of m_itemList, plus a leading cancel
	/// thumbnail in selection modes. The order is the on-screen order: row by row, eight per row.
	/// </summary>
	private List<ThumbnailObject> m_thumbnailObj = new List<ThumbnailObject>();
	private CallMain m_main;
	private CallMain m_draw;
	
	//配列に格納したメインボタンは基本表示させる。
	private IResTouchButton m_botton_1;
	private IResTouchButton m_botton_2;
	private IResTouchButton m_botton_3;
	
	private IResWindowFrame m_listFrame = new IResWindowFrame();
	
	private SpriteAnimeObject m_storage_num  = new SpriteAnimeObject();
	
	private SpriteAnimeObject m_title = new SpriteAnimeObject();
	private SpriteAnimeObject m_title_sort = new SpriteAnimeObject();
	
	/// <summary>
	/// m_detaileObj, used in mode 10, and m_dataileObject, the detail panel added to MenuScene, are
	/// separate objects.
	/// </summary>
	public DetaileObject4 m_detaileObj = null;
	private CautionObject m_caution = null;
	private SortMenuObject2 m_sortMenu = null;
	private BlockSale2 m_blockSale2 = null;
	/// <summary>
	/// While this is non-null, main only polls it and clears it once isEnd or m_end is set.
	/// </summary>
	public DetaileTest4 m_dataileObject = null;
	
	private IResTouchButton m_botton_sort = new IResTouchButton();
	
	/// <summary>
	/// main returns early every frame while this is non-null, so the list takes input only after
	/// the animation finishes and is cleared.
	/// </summary>
	private SpriteAnimeObject m_push_anim= new SpriteAnimeObject();
			
	/// <summary>
	/// Call type from create. It decides the filtering, the dimming rules, whether a cancel slot
	/// exists and how taps are handled.
	/// </summary>
	private int m_startWork;
	private int m_startWork_save;
	private List<ItemData> m_itemList = new List<ItemData>();
	/// <summary>
	/// Ids already chosen per slot, set by setUpItemSetting; m_itemIdIndex picks the slot being
	/// edited. When that entry is 0, the cancel thumbnail is dimmed and made inactive.
	/// </summary>
	private List<int> m_itemIdlist = new List<int>();
	private int m_itemIdIndex;
	private byte m_detaile_flag;
	/// <summary>
	/// EN value captured just before a use request so that the result dialog can show the before
	/// and after values.
	/// </summary>
	private float localpoint;
	
	/// <summary>
	/// Receives the chosen id string; when it is null, UseCall and Call2 do nothing.
	/// </summary>
	public Callback m_callId;
	#endregion
	
	#region -- CREATE OBJECT --
	/// <summary>
	/// Builds the list: it filters the held items (only the 4 SLB ids when calltype is SLB),
	/// restores the saved sort, and sorts and builds thumbnails through SortManager. It then
	/// creates the buttons, titles and scroll frame. The frame's height is sized from the thumbnail
	/// count, so the sort and thumbnail build must come first.
	/// </summary>
	public static ItemList2 create(MenuScene manager, int calltype)
	{
		ItemList2 watchRoot			= new ItemList2();
		watchRoot.m_manager				= manager;
		
		watchRoot.m_startWork = calltype;
		watchRoot.m_startWork_save = watchRoot.m_startWork;	
		
		//=== アイテムの作成2 ===
		
		for(int i = 0; i < GlobalDatas.m_userdata.m_items.Count; i++)
		{
			// Kinds with a count of 0 are left out here, although pageReset still gives each
			// m_items entry a slot.
			if(GlobalDatas.m_userdata.m_items[i].m_num != 0)
			{
				if(watchRoot.m_startWork == (int)CALL.SLB)	//強化チケットの時は強化用アイテムしか表示しない
				{
					bool flag = false;
					for(int j = 0; j < ItemList2.SuperLimitBreakItem_id.Length; j++)
					{
						if(GlobalDatas.m_userdata.m_items[i].id == ItemList2.SuperLimitBreakItem_id[j])
						{
							flag = true;
						}
					}
					if(flag)
					{
						watchRoot.m_itemList.Add(GlobalDatas.m_userdata.m_items[i]);
					}
				}
				else
				{
					watchRoot.m_itemList.Add(GlobalDatas.m_userdata.m_items[i]);
				}
			}
		}
				
		//アイテム並べ替え
		watchRoot.m_sortNo = LocalSaveData.itemListSortNo;
		if(watchRoot.m_sortNo < 0)
			watchRoot.m_sortNo = 0;
		
		watchRoot.SortManager();
		
		//=== オブジェクトの設定2 ===
		
		SpriteAnimeObject s0 = new SpriteAnimeObject();
		s0.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		// Each button loads its own copy of list2.bytes and sets both touch indices to one
		// sequence, so it shows the same frame whether pressed or not.
		s0.ChangeSeq(56);

		watchRoot.m_botton_1	= new IResTouchButton();
		watchRoot.m_botton_1.Width	= 90;
		watchRoot.m_botton_1.Height= 40;
		watchRoot.m_botton_1.setSpriteAnime(s0,0,0,false,false);
		watchRoot.m_botton_1.noTouchIndex = 56;
		watchRoot.m_botton_1.onTouchIndex = 56;
		watchRoot.m_botton_1.Pos	= new UnityEngine.Vector3(385,390,0);
		watchRoot.m_botton_1.m_touchSe = 1;
		
		// Buttons 1 to 3 start inactive and greyed; only the sort button is left active.
		watchRoot.m_botton_1.m_active = false;
		watchRoot.m_botton_1.m_object.color = new SpriteAnimetion.Color(64,64,64,255);	

		SpriteAnimeObject s1 = new SpriteAnimeObject();
		s1.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		s1.ChangeSeq(55);

		watchRoot.m_botton_2	= new IResTouchButton();
		watchRoot.m_botton_2.Width	= 90;
		watchRoot.m_botton_2.Height= 40;
		watchRoot.m_botton_2.setSpriteAnime(s1,0,0,false,false);
		watchRoot.m_botton_2.noTouchIndex = 55;
		watchRoot.m_botton_2.onTouchIndex = 55;
		watchRoot.m_botton_2.Pos	= new UnityEngine.Vector3(485,390,0);
		watchRoot.m_botton_2.m_touchSe = 1;
		
		watchRoot.m_botton_2.m_active = false;
		watchRoot.m_botton_2.m_object.color = new SpriteAnimetion.Color(64,64,64,255);	

		SpriteAnimeObject s2 = new SpriteAnimeObject();
		s2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		s2.ChangeSeq(54);

		watchRoot.m_botton_3	= new IResTouchButton();
		watchRoot.m_botton_3.Width	= 90;
		watchRoot.m_botton_3.Height= 40;
		watchRoot.m_botton_3.setSpriteAnime(s2,0,0,false,false);
		watchRoot.m_botton_3.noTouchIndex = 54;
		watchRoot.m_botton_3.onTouchIndex = 54;
		watchRoot.m_botton_3.Pos	= new UnityEngine.Vector3(585,390,0);
		watchRoot.m_botton_3.m_touchSe = 1;
		
		watchRoot.m_botton_3.m_active = false;
		watchRoot.m_botton_3.m_object.color = new SpriteAnimetion.Color(64,64,64,255);	
		
		SpriteAnimeObject s5 = new SpriteAnimeObject();
		s5.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		s5.ChangeSeq(53);
		
		watchRoot.m_botton_sort	= new IResTouchButton();
		watchRoot.m_botton_sort.Width	= 90;
		watchRoot.m_botton_sort.Height= 40;
		watchRoot.m_botton_sort.setSpriteAnime(s5,0,0,false,false);
		watchRoot.m_botton_sort.noTouchIndex = 53;
		watchRoot.m_botton_sort.onTouchIndex = 53;
		watchRoot.m_botton_sort.Pos	= new UnityEngine.Vector3(45,390,0);
		watchRoot.m_botton_sort.m_touchSe = 1;
		
		watchRoot.m_title_sort = new SpriteAnimeObject();
		watchRoot.m_title_sort.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes");	
		// m_sortNo indexes sortType2animNo directly, so it must be a valid row of that table.
		watchRoot.m_title_sort.ChangeSeq(SortMenuObject2.sortType2animNo[watchRoot.m_sortNo, 0]);
		watchRoot.m_title_sort.m_pos.Set(140,380,0);	
		
		watchRoot.m_title = new SpriteAnimeObject();
		watchRoot.m_title.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");	
		watchRoot.m_title.ChangeSeq(23);
		watchRoot.m_title.m_pos.Set(40,55,0);	
		
		watchRoot.m_storage_num = new SpriteAnimeObject();
		watchRoot.m_storage_num.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");	
		
		// Row count by ceiling division: 17 thumbnails gives 17 / 8 = 2 with remainder 1, so 3
		// rows.
		int totalThumbnailNumberOnTurn = watchRoot.m_thumbnailObj.Count % 8 == 0 ? watchRoot.m_thumbnailObj.Count / 8 : watchRoot.m_thumbnailObj.Count / 8 + 1;

		//ウィンドウの設定
		watchRoot.m_listFrame.addObject(new IResCallBackObject(
				new IResCallBackObject.MainCallBack(watchRoot.listMain) ,
				new IResCallBackObject.DrawCallBack(watchRoot.listDraw)
		));
		watchRoot.m_listFrame.m_pos		= new IRes.Math.Vector3(30+watchRoot.m_anim_offset.x, 100+watchRoot.m_anim_offset.y, watchRoot.m_pos.z);
		watchRoot.m_listFrame.WidthMax	= 650;
		// The scroll height is rows × 75 plus 5.5 between rows, with a minimum of 316.5. With 3
		// rows, 225 + 11 = 236, so 316.5 is used; with 5 rows, 375 + 22 = 397.
		watchRoot.m_listFrame.HeightMax	= (totalThumbnailNumberOnTurn * 75 + (totalThumbnailNumberOnTurn - 1) * 5.5f) > 316.5f ? (totalThumbnailNumberOnTurn * 75 + (totalThumbnailNumberOnTurn - 1) * 5.5f) : 316.5f;
		watchRoot.m_listFrame.Width		= 650;
		watchRoot.m_listFrame.Height	= 270;
		watchRoot.m_listFrame.drawScrollBerWidth	= false;
		watchRoot.m_listFrame.drawScrollBerHeight	= true;
		watchRoot.m_listFrame.m_frameColor			= new UnityEngine.Color(0.5f,0.5f,0.5f,0);
		
		// Outside LIST mode the three action buttons stay inactive and get alpha 0, so they are
		// hidden rather than greyed.
		if(watchRoot.m_startWork != (int)CALL.LIST)
		{
			watchRoot.m_botton_1.m_active = false;
			watchRoot.m_botton_1.m_object.color = new SpriteAnimetion.Color(0,0,0,0);	
			watchRoot.m_botton_2.m_active = false;
			watchRoot.m_botton_2.m_object.color = new SpriteAnimetion.Color(0,0,0,0);	
			watchRoot.m_botton_3.m_active = false;
			watchRoot.m_botton_3.m_object.color = new SpriteAnimetion.Color(0,0,0,0);	
		}
		
		return watchRoot;
	}
		
	#endregion
	
	/// <summary>
	/// リスト更新用
	/// </summary>
	public void listUpdate()
	{
		// Rebuilds m_itemList from m_items with the same filter as create, then re-sorts and
		// rebuilds the thumbnails; it is called after local count changes.
		m_itemList.Clear();
		
		for(int i = 0 ; i < GlobalDatas.m_userdata.m_items.Count; i++)
		{
			if(GlobalDatas.m_userdata.m_items[i].m_num != 0)
			{
				if(this.m_startWork == (int)CALL.SLB)	//強化チケットの時は強化用アイテムしか表示しない
				{
					bool flag = false;
					for(int j = 0; j < ItemList2.SuperLimitBreakItem_id.Length; j++)
					{
						if(GlobalDatas.m_userdata.m_items[i].id == ItemList2.SuperLimitBreakItem_id[j])
						{
							flag = true;
						}
					}
					if(flag)
					{
						m_itemList.Add(GlobalDatas.m_userdata.m_items[i]);
					}
				}
				else
				{
					m_itemList.Add(GlobalDatas.m_userdata.m_items[i]);
				}
			}
		}
		
		//アイテムの並び替え
		
		SortManager();
		
						
	}
	
	/// <summary>
	/// Sorts m_itemList in place by the saved order and always rebuilds the thumbnails, even when
	/// the list is empty, so the grid still shows its blank slots.
	/// </summary>
	public void SortManager()
	{
		if(m_itemList.Count == 0)
		{
			pageReset();
			return;
		}
		
		switch(m_sortNo)
		{
		// Sort 0 passes 1 and sort 1 passes 0 to SortId; any other m_sortNo leaves the order as
		// built.
		case 0: SortObject.SortId(m_itemList,(byte)1); break;
		case 1: SortObject.SortId(m_itemList,(byte)0); break;
		}
		
		pageReset();
	}
	
	/// <summary>
	/// Discards all thumbnails and rebuilds them: one per m_items entry, with content taken from
	/// m_itemList, so extra slots become blank, inactive placeholders. Styling depends on
	/// m_startWork. In selection modes a cancel thumbnail is inserted at 0 and every position is
	/// recomputed.
	/// </summary>
	public void pageReset()
	{
		m_thumbnailObj.Clear();
		
		ThumbnailObject.setAnimetionTime();
		// The bound is m_items.Count, not m_itemList.Count; in SLB mode, or when some kinds have a
		// count of zero, this leaves blank slots at the end.
		for(int i = GlobalDatas.m_userdata.m_items.Count, j = 0; j < i; j++)
		{
			ThumbnailObject to = new ThumbnailObject();
			
			if(m_itemList.Count == 0 || j >= m_itemList.Count || m_itemList[j].m_num == 0)
			{
				//空白部分に入れるもの
				to = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(0,false), false);
				to.setImageSize(75, 75);	
				// Grid position: column j % 8 and row j / 8, spaced 80.5 apart. For j = 10 that
				// gives column 2, row 1, an offset of (161, 80.5) from m_pos plus m_anim_offset.
				to.m_pos	= (UnityEngine.Vector2)new UnityEngine.Vector3(0 + m_pos.x + m_anim_offset.x + 80.5f * (j % 8),0 + m_pos.y + m_anim_offset.y + 80.5f * (j/8), m_pos.z);
				
				to.m_button.m_active = false;
			}
			else
			{
				to = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(m_itemList[j].id), false);
				to.m_pos	= (UnityEngine.Vector2)new UnityEngine.Vector3(0 + m_pos.x + m_anim_offset.x + 80.5f * (j % 8),0 + m_pos.y + m_anim_offset.y + 80.5f * (j/8), m_pos.z);
				to.setImageSize(75, 75);	
				to.m_button.m_touchSe = 1;
				// Quest selection: the thumbnail is dimmed unless its id is in QuestItem_id. An id
				// already chosen (isNotSelectItem == 1) gets the used icon, stays dimmed and has
				// its button disabled. The count badge is added in every case.
				if(m_startWork == (int)CALL.QUEST)
				{
					to.setDim(true);
					for(int k = 0; k < ItemList2.QuestItem_id.Length; k++)
					{
						if(m_itemList[j].id == ItemList2.QuestItem_id[k])
						{
							to.setDim(false);
							break;
						}
					}
					
					if(this.isNotSelectItem(m_itemList[j].id) == 1)
					{
						to.addUseIcon();
						to.setDim(true);
						to.m_button.m_active = false;
					}
					to.addNumIcon(m_itemList[j].m_num);
				}
				else if(m_startWork == (int)CALL.GC)	//ガチャチケットチケット
				{
					// Gacha-ticket selection uses the same rule with GCItem_id.
					to.setDim(true);
					for(int k = 0; k < ItemList2.GCItem_id.Length; k++)
					{
						if(m_itemList[j].id == ItemList2.GCItem_id[k])
						{
							to.setDim(false);
							break;
						}
					}
					
					if(this.isNotSelectItem(m_itemList[j].id) == 1)
					{
						to.addUseIcon();
						to.setDim(true);
						to.m_button.m_active = false;
					}
					to.addNumIcon(m_itemList[j].m_num);
				}
				else if(m_startWork == (int)CALL.BOSS)	//レイドアイテム
				{
					// Raid selection follows the same dim, used-icon and count steps.
					to.setDim(true);
					for(int k = 0; k < ItemList2.RaidBossItem_id.Length; k++)
					{
						if(m_itemList[j].id == ItemList2.QuestItem_id[k])
						{
							to.setDim(false);
							break;
						}
					}
					
					if(this.isNotSelectItem(m_itemList[j].id) == 1)
					{
						to.addUseIcon();
						to.setDim(true);
						to.m_button.m_active = false;
					}
					to.addNumIcon(m_itemList[j].m_num);
				}
				else if(m_startWork == (int)CALL.TRADE || m_startWork == (int)CALL.TRADE2)
				{
					// Trade modes dim items whose database TradeFlag is 0 but leave their buttons
					// active here; fonc_trade_main reads the dim state to refuse them.
					if(DataBaseItem.searchIDInfo(m_itemList[j].id).TradeFlag == 0)
					{
						to.setDim(true);
					}
					to.addNumIcon(m_itemList[j].m_num);
				}	
				else if(m_startWork == (int)CALL.SLB)
				{
					// SLB items are already filtered to the four SLB ids, so only the count badge
					// is added; LIST mode adds no badge.
					to.addNumIcon(m_itemList[j].m_num);
				}						
			}
			
			
			m_thumbnailObj.Add(to);
		}
		
		//最初にキャンセルボタンを挿入
		if(m_startWork == (int)CALL.QUEST || m_startWork == (int)CALL.BOSS || m_startWork == (int)CALL.GC || m_startWork == (int)CALL.SLB)
		{
			ThumbnailObject to2 = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(2,false), false);
			to2.setImageSize(75, 75);
			to2.m_button.m_touchSe = 1;
			// The cancel thumbnail is disabled when the slot being edited has id 0.
			if(m_itemIdlist.Count > 0 && m_itemIdlist[m_itemIdIndex] == 0)
			{
				to2.setDim(true);
				to2.m_button.m_active = false;
			}
			// Inserting at 0 shifts every item thumbnail by one, which is why selection-mode taps
			// and pageReset2 use index + 1.
			m_thumbnailObj.Insert(0,to2);
			
			// Positions are recomputed because the insert moved every thumbnail one cell along.
			for(int i = 0; i < m_thumbnailObj.Count; i++)
			{
				m_thumbnailObj[i].m_pos	= (UnityEngine.Vector2)new UnityEngine.Vector3(0 + m_pos.x + m_anim_offset.x + 80.5f * (i % 8),0 + m_pos.y + m_anim_offset.y + 80.5f * (i/8), m_pos.z);
			}
		}
	}	
	
	/// <summary>
	/// Reapplies selection styling to the thumbnails built by pageReset without recreating them.
	/// Selection modes read index j + 1 to skip the cancel slot; trade modes read j because they
	/// have no cancel slot. The cancel thumbnail is also set back to undimmed and active when the
	/// edited slot's id is nonzero.
	/// </summary>
	public void pageReset2()
	{
		for(int i = GlobalDatas.m_userdata.m_items.Count, j = 0; j < i; j++)
		{
			if(m_itemList.Count == 0 || j >= m_itemList.Count || m_itemList[j].m_num == 0)
			{
				continue;
			}
			
			if(m_startWork == (int)CALL.QUEST)
			{
				m_thumbnailObj[j + 1].setDim(true);
				for(int k = 0; k < ItemList2.QuestItem_id.Length; k++)
				{
					if(m_itemList[j].id == ItemList2.QuestItem_id[k])
					{
						m_thumbnailObj[j + 1].setDim(false);
						break;
					}
				}
				
				if(this.isNotSelectItem(m_itemList[j].id) == 1)
				{
					m_thumbnailObj[j + 1].addUseIcon();
					m_thumbnailObj[j + 1].setDim(true);
					m_thumbnailObj[j + 1].m_button.m_active = false;
				}
				m_thumbnailObj[j + 1].addNumIcon(m_itemList[j].m_num);
			}
			
			if(m_startWork == (int)CALL.GC)	//ガチャチケットチケットチケット
			{
				m_thumbnailObj[j + 1].setDim(true);
				for(int k = 0; k < ItemList2.GCItem_id.Length; k++)
				{
					if(m_itemList[j].id == ItemList2.GCItem_id[k])
					{
						m_thumbnailObj[j + 1].setDim(false);
						break;
					}
				}
				
				if(this.isNotSelectItem(m_itemList[j].id) == 1)
				{
					m_thumbnailObj[j + 1].addUseIcon();
					m_thumbnailObj[j + 1].setDim(true);
					m_thumbnailObj[j + 1].m_button.m_active = false;
				}
				m_thumbnailObj[j + 1].addNumIcon(m_itemList[j].m_num);
			}
				
			if(m_startWork == (int)CALL.BOSS)
			{
				m_thumbnailObj[j + 1].setDim(true);
				for(int k = 0; k < ItemList2.RaidBossItem_id.Length; k++)
				{
					if(m_itemList[j].id == ItemList2.QuestItem_id[k])
					{
						m_thumbnailObj[j + 1].setDim(false);
						break;
					}
				}
				
				if(this.isNotSelectItem(m_itemList[j].id) == 1)
				{
					m_thumbnailObj[j + 1].addUseIcon();
					m_thumbnailObj[j + 1].setDim(true);
					m_thumbnailObj[j + 1].m_button.m_active = false;
				}
				m_thumbnailObj[j + 1].addNumIcon(m_itemList[j].m_num);
			}	
				
			if(m_startWork == (int)CALL.TRADE || m_startWork == (int)CALL.TRADE2)
			{
				if(DataBaseItem.searchIDInfo(m_itemList[j].id).TradeFlag == 0)
				{
					// Here the trade buttons are also made inactive, which pageReset does not do.
					m_thumbnailObj[j].setDim(true);
					m_thumbnailObj[j].m_button.m_active = false;
				}
			}		
			
		}
		
		//最初にキャンセルボタンを挿入
		if(m_startWork == (int)CALL.QUEST || m_startWork == (int)CALL.BOSS || m_startWork == (int)CALL.GC || m_startWork == (int)CALL.SLB)
		{
			if(m_itemIdlist.Count > 0 && m_itemIdlist[m_itemIdIndex] == 0)
			{
				m_thumbnailObj[0].setDim(true);
				m_thumbnailObj[0].m_button.m_active = false;
			}
			else
			{
				m_thumbnailObj[0].setDim(false);
				m_thumbnailObj[0].m_button.m_active = true;
			}
		}
	}
	
	/// <summary>
	/// メイン処理
	/// </summary>
	/// <param name="input"></param>
	public void main(IResInput input)
	{
		// While a detail panel is open nothing else runs, not even the title updates. The panel is
		// dropped once it reports isEnd or m_end, and the list resumes on the next frame.
		if(m_dataileObject != null)
		{
			if(m_dataileObject.isEnd() || m_dataileObject.m_end)
			{
				m_dataileObject = null;
			}
			return;
		}
		
		// When isNoChange holds, a menu flick closes the list immediately.
		if(isNoChange() && MenuScene.m_instance.isFlickMenu())
		{
			m_isEnd = true;
			return;
		}
		
		// Waits for the button press animation. When it ends, the stored m_mode2 action runs once
		// and m_push_anim becomes null.
		if(m_push_anim != null)
		{
			if(m_push_anim.isEnd())
			{
				m_push_anim = null;
				switch(m_mode2)
				{
				case 7:
					MenuScene.m_instance.addGGeneObject(
					new SortMenuObject2_overlap((int)m_sortNo, 0,
						delegate(int no, int series)
						{
							// Sort menu callback: it stores the choice, swaps the sort title,
							// saves the choice to local storage and re-sorts, which also rebuilds
							// the thumbnails.
							m_sortNo = (byte)no;
							m_title_sort.ChangeSeq(SortMenuObject2.sortType2animNo[m_sortNo, 0]);
							LocalSaveData.itemListSortNo = m_sortNo;
							LocalSaveData.save_file();
							
							SortManager();
						}
						, 1, 0, false
					)
					);
					// The sort menu is added to MenuScene rather than held in m_sortMenu, so the
					// mode goes straight back to 0.
					m_mode = (int)CALL.FORCE;
					break;
				}
			}
			return;
		}
		
		switch(m_mode)
		{
		case (int)CALL.FORCE:		//リスト内処理
			// Mode 0 passes input to the scroll frame, which holds the listMain and listDraw
			// callbacks. A tap on the sort button starts the press animation and defers the menu
			// to m_mode2 7.
			m_listFrame.main(input);
			if(m_botton_sort != null && m_botton_sort.isTouchUp(input))
			{
				m_push_anim = new SpriteAnimeObject();
				m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");	
				m_push_anim.ChangeSeq(1);
				m_push_anim.m_speed	= GameParameter.button_effect_speed;
				m_push_anim.m_pos.Set(45,390,0);
				m_mode2 = 7;
			}
				
			break;
			
		// Runs the held sort menu until it ends; with none held, the case breaks out to the title
		// updates.
		case 5:	//SORTメニュー
			{
				if(m_sortMenu != null)
				{
					m_sortMenu.main(input);
					if(m_sortMenu.isEnd())
					{
						m_sortMenu = null;
						m_mode = (int)CALL.FORCE;
					}
					return;
				}
				break;
			}
		// Runs the detail object, forcing it to exit on a flick. When it ends, the mode returns to
		// 0 and a pending m_idEndWait becomes m_isEnd.
		case 10: //ダイアログ表示用test
			{
				if(m_detaileObj == null)
				{
					break;
				}
				
				
				m_detaileObj.exec(input,false);
				
				if(MenuScene.m_instance.isFlickMenu())
				{
					m_detaileObj.exitForcing();
				}
				if(m_detaileObj.endCheck())
				{
					m_detaileObj = null;
					m_mode = (int)CALL.FORCE;

					if(m_idEndWait)
					{
						m_idEndWait = false;
						m_isEnd = true;
					}
				}
				break;
			}
		// Runs the bulk-sale object until it ends, then the mode returns to 0.
		case 15:	//全売却ディテイル
			if(m_blockSale2 == null)
				break;
			
			m_blockSale2.main(input);
			
			if(m_blockSale2.isEnd())
			{
				m_blockSale2 = null;
				m_mode = (int)CALL.FORCE;
			}
			
			break;
		// Only m_caution runs here; the mode changes only when a callback sets it.
		case 20:	//使用してはいけないアイテム使用確認ダイアログ
			{
				if(m_caution != null)
				{
					m_caution.main(input);
				}
			break;
			}
		// Moves on to mode 10 on the next frame; setCautionSingle uses 22 as its default follow-up
		// mode.
		case 22:	//使用してはいけないアイテム使用確認ダイアログ
			{
				m_mode = 10;
			break;
			}
		// Forces the detail object to exit, then waits in mode 10 for its end check.
		case 24:
			{
				if(m_detaileObj != null)
				{
					m_detaileObj.exitForcing();
				}
				m_mode = 10;
			break;
			}			
		case 30:
			{
				// Mode 99 is set before the request starts so that this case runs once; 99 has no
				// case, so main waits for a callback.
				m_mode = 99;
				connect_Disposel();
				break;
			}
		case 31:
			{
				
					// Applies the sale reported by mode 31: it adds one unit's price, passes the
					// total through Common.CLAMP with 999999999 and 0, and lowers the held count
					// by one.
					GlobalDatas.m_userdata.m_capital += DataBaseItem.searchIDInfo(m_itemList[m_listSelectNoNow].id).disaposal_price;
					GlobalDatas.m_userdata.m_capital = Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital);
					
					int index = System.Array.IndexOf(GlobalDatas.m_userdata.m_items.ToArray() , m_itemList[m_listSelectNoNow]);
					if( index != -1 )
					{
						GlobalDatas.m_userdata.m_items[index].m_num -= 1;
					}
					
					// SortManager is used rather than listUpdate, so an item left at 0 stays in
					// m_itemList and pageReset draws its slot blank.
					SortManager();
					m_mode = 35;
				break;
			}
		case 32:
			{
			m_mode = 99;
			connect_Disposel_ALL();
				break;
			}
		case 33:
			{
				
					// Mode 33 credits price × held count (300 × 4 → 1200) before the count is
					// zeroed, so these two steps must stay in this order.
					GlobalDatas.m_userdata.m_capital += DataBaseItem.searchIDInfo(m_itemList[m_listSelectNoNow].id).disaposal_price * m_itemList[m_listSelectNoNow].m_num;
					GlobalDatas.m_userdata.m_capital = Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital);
					
					int index = System.Array.IndexOf(GlobalDatas.m_userdata.m_items.ToArray() , m_itemList[m_listSelectNoNow]);
					if( index != -1 )
					{
						GlobalDatas.m_userdata.m_items[index].m_num = 0;
					}
					
					SortManager();
				m_mode = 35;
				break;
			}
		case 35:
			{
				// Shows the sold dialog, then waits in mode 20.
				setCautionSingleCapital();
				m_mode = 20;
				break;
			}
		case 40:
			{
				m_mode = 99;
				connect_UseItem();
				break;
			}
		// In mode 41 the thumbnails are rebuilt every frame until another mode is set.
		case 41:
			{
				pageReset();
				break;
			}
		}
		
		// The titles animate on every frame that reaches this point, including idle and waiting
		// modes; draw also updates them.
		if(m_title != null)
			m_title.Update();
		if(m_title_sort != null)
			m_title_sort.Update();
		
		ThumbnailObject.updateAnimetion();
	}
	
	/// <summary>
	/// 描画処理
	/// </summary>
	public void draw()
	{
		//ウィンドウの設定
		m_listFrame.m_pos.set(30+m_anim_offset.x, 100+m_anim_offset.y, 0);
		// Positions are reset every frame from m_anim_offset, so sliding the offset moves the
		// frame, buttons, counters and titles together.
		m_listFrame.draw();		//リスト枠
		
		if(m_botton_sort != null)
		{
			m_botton_sort.Pos.Set(45 + m_anim_offset.x,390,0);
			m_botton_sort.draw();
		}
		
		if(m_botton_1 != null)
		{
			m_botton_1.Pos.Set(385 + m_anim_offset.x,390,0);
			m_botton_1.draw();
		}
		
		if(m_botton_2 != null)
		{
			m_botton_2.Pos.Set(485 + m_anim_offset.x,390,0);
			m_botton_2.draw();
		}
		
		if(m_botton_3 != null)
		{
			m_botton_3.Pos.Set(585 + m_anim_offset.x,390,0);
			m_botton_3.draw();
		}
		
		//上部画像描画テスト
		if(m_storage_num != null)
		{
			// Two fixed sprites frame the counters: sequence 72 at x 440 and sequence 8 at x 540.
			m_storage_num.drawSetSequenceAndTime(72,0,
				IRes.Math.Matrix44.createTranslate(440 + m_anim_offset.x, 65, 0));
					
			m_storage_num.drawSetSequenceAndTime( 8 ,0,
				IRes.Math.Matrix44.createTranslate(540 + m_anim_offset.x, 65, 0));
				
			//現在用
			int storage = 0;
			// The current total is the sum of m_num over m_itemList, so only listed items are
			// counted.
			for(int i = 0; i < m_itemList.Count; i++)
			{
				storage += m_itemList[i].m_num;
			}
			
			// Each of the five digits d is drawn as sequence d + 9, left to right, 15 pixels
			// apart. For 1234: 0 → 9, 1 → 10, 2 → 11, 3 → 12, 4 → 13. A total of 100000 or more
			// makes the first digit exceed 9.
			m_storage_num.drawSetSequenceAndTime( (short)(storage / 10000 + 9) ,0,
				IRes.Math.Matrix44.createTranslate(465 + m_anim_offset.x, 65, 0));
			storage %= 10000;
			
			m_storage_num.drawSetSequenceAndTime( (short)(storage / 1000 + 9) ,0,
				IRes.Math.Matrix44.createTranslate(480 + m_anim_offset.x, 65, 0));
			storage %= 1000;
				
			m_storage_num.drawSetSequenceAndTime( (short)(storage / 100 + 9) ,0,
				IRes.Math.Matrix44.createTranslate(495 + m_anim_offset.x, 65, 0));
			storage %= 100;
				
			m_storage_num.drawSetSequenceAndTime( (short)(storage / 10 + 9) ,0,
				IRes.Math.Matrix44.createTranslate(510 + m_anim_offset.x, 65, 0));
			storage %= 10;
		
			m_storage_num.drawSetSequenceAndTime((short)(storage + 9),0,
				IRes.Math.Matrix44.createTranslate(525 + m_anim_offset.x, 65, 0));
			
			//最大ストレージ表示
			int maxItemNum = GetMaxItemNum();
			
			// The capacity from GetMaxItemNum uses the same five-digit scheme, from x 555 to x
			// 615.
			m_storage_num.drawSetSequenceAndTime( (short)(maxItemNum / 10000 + 9) ,0,
				IRes.Math.Matrix44.createTranslate(555 + m_anim_offset.x, 65, 0));
			maxItemNum %= 10000;
				
			m_storage_num.drawSetSequenceAndTime( (short)(maxItemNum / 1000 + 9) ,0,
				IRes.Math.Matrix44.createTranslate(570 + m_anim_offset.x, 65, 0));
			maxItemNum %= 1000;
				
			m_storage_num.drawSetSequenceAndTime( (short)(maxItemNum / 100 + 9) ,0,
				IRes.Math.Matrix44.createTranslate(585 + m_anim_offset.x, 65, 0));
			maxItemNum %= 100;
				
			m_storage_num.drawSetSequenceAndTime( (short)(maxItemNum / 10 + 9) ,0,
				IRes.Math.Matrix44.createTranslate(600 + m_anim_offset.x, 65, 0));
			maxItemNum %= 10;
		
			m_storage_num.drawSetSequenceAndTime((short)(maxItemNum+ 9),0,
				IRes.Math.Matrix44.createTranslate(615 + m_anim_offset.x, 65, 0));
		}
		
		// The press animation is advanced here in draw, not in main; main only checks whether it
		// has ended.
		if(m_push_anim != null)
		{
			m_push_anim.Update();
			m_push_anim.Draw();
		}
		
		if(m_title != null)
		{
			m_title.m_pos.Set(40 + m_anim_offset.x,55,0);
			m_title.Update();
			m_title.Draw();
		}
		
		if(m_title_sort != null)
		{
			m_title_sort.m_pos.Set(140 + m_anim_offset.x,380,0);
			m_title_sort.Update();
			m_title_sort.Draw();
		}
		
		//詳細描画
		if(m_detaileObj != null)
		{
			// Overlays are drawn after the list so they appear on top: detail, bulk sale, sort
			// menu, then caution last.
			m_detaileObj.draw();
		}
		
		if(m_blockSale2 != null)
		{
			m_blockSale2.draw();
		}
		
		//sort描画
		if(m_sortMenu != null)
		{
			m_sortMenu.draw();
		}
		
		//却下詳細描画
		if(m_caution != null)
		{
			m_caution.draw();
		}
	}
	
	
	/// <summary>
	/// Opens the LIST-mode detail panel for the tapped item. Items in UseItem_id get USE, SALE and
	/// ALL_SALE callbacks; other items get END in place of USE and only the two sale callbacks. The
	/// panel is stored in m_dataileObject, which pauses main until it ends. Always returns false.
	/// </summary>
	public bool fonc_list_main()
	{
		if(UseItemSearch(m_itemList[m_listSelectNoNow].id))
		{
			m_dataileObject = new DetaileTest4(
				new UnityEngine.Vector3(0,0,-5),
				DetaileObject4.START.SLIDE_RIGHT,
				DetaileObject4.DATATYPE.INDEX_ITEM, m_itemList[m_listSelectNoNow].id.ToString(),
				DetaileObject4.LEFT_BUTTON.USE,
				DetaileObject4.CENTER_BUTTON.SALE,
				DetaileObject4.RIGHT_BUTTON.ALL_SALE,
			new DetaileObject4.Callback(() =>
				{
					// USE is refused with a message when the count is 0, and for the two EN items
					// when the current EN already meets maxEN; otherwise a yes/no confirmation
					// leads to object_connect_USE.
					if(m_itemList[m_listSelectNoNow].m_num <= 0)	//0個時のメッセージ
					{
						IResFontSystem.IResStringData[] message =
						{
							GameParameter.T("所持数がありません。",1,Color.white)
						};
		
						CautionObjectOk.createAddObject(
							delegate()
							{
								m_mode = (int)CALL.FORCE;
								MenuScene.m_instance.m_cautionObject = null;
							}
							,
							message
						);
					}
					else if(m_itemList[m_listSelectNoNow].id == 80000101 || m_itemList[m_listSelectNoNow].id == 80000102)
					{
						if(GlobalDatas.m_userdata.m_maxEN <= GlobalDatas.m_userdata.LoaclPoint)
						{
						IResFontSystem.IResStringData[] message =
						{
							GameParameter.T("クエストＥＮは最大値なので使用できません。",1,Color.white)
						};
		
						CautionObjectOk.createAddObject(
							delegate()
							{
								m_mode = (int)CALL.FORCE;
								MenuScene.m_instance.m_cautionObject = null;
							}
							,
							message
						);
						}
						else
						{
							IResFontSystem.IResStringData[] message =
							{
								GameParameter.T("使用すると無くなりますがよろしいですか？",1,Color.white)
							};
	
							object_setCautionUSE(message);
						}
						
						
					}
					else
					{
						IResFontSystem.IResStringData[] message =
						{
							GameParameter.T("使用すると無くなりますがよろしいですか？",1,Color.white)
						};
						
						object_setCautionUSE(message);
					}
				}
				),
			new DetaileObject4.Callback(() =>
					{
						// The confirmation previews one unit's price and the capital after the
						// sale, using the same Common.CLAMP call the success path applies.
						IResFontSystem.IResStringData[] message =
						{
							GameParameter.T(DataBaseItem.searchIDInfo(m_itemList[m_listSelectNoNow].id).disaposal_price + "CAPITALで、売却しますか？\n" ,1,Color.white),
							GameParameter.T( GlobalDatas.m_userdata.m_capital.ToString() ,1,new Color(0,1,1,1)),
							GameParameter.T("CAPITAL → " ,1,Color.white),
							GameParameter.T( Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital + DataBaseItem.searchIDInfo(m_itemList[m_listSelectNoNow].id).disaposal_price).ToString() ,1,Color.red),
							GameParameter.T("CAPITAL" ,1,Color.white)};
						
						object_setCautionSell(message, false);
					}
				),
					new DetaileObject4.Callback(() =>
					{
						// The sell-all preview uses price × count: with a price of 300, 4 held and
						// capital 5000, it shows 1200 and 5000 → 6200.
						IResFontSystem.IResStringData[] message =
						{
							GameParameter.T(DataBaseItem.searchIDInfo(m_itemList[m_listSelectNoNow].id).disaposal_price * m_itemList[m_listSelectNoNow].m_num + "CAPITALで、売却しますか？\n" ,1,Color.white),
							GameParameter.T( GlobalDatas.m_userdata.m_capital.ToString() ,1,new Color(0,1,1,1)),
							GameParameter.T("CAPITAL → " ,1,Color.white),
							GameParameter.T( Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital + DataBaseItem.searchIDInfo(m_itemList[m_listSelectNoNow].id).disaposal_price * m_itemList[m_listSelectNoNow].m_num).ToString() ,1,Color.red),
							GameParameter.T("CAPITAL" ,1,Color.white)
						};
						
						object_setCautionSell(message, true);
					}
				)
			);
			MenuScene.m_instance.addGGeneObject(m_dataileObject);
		}
		else
		{
			m_dataileObject = new DetaileTest4(
				new UnityEngine.Vector3(0,0,-5),
				DetaileObject4.START.SLIDE_RIGHT,
				DetaileObject4.DATATYPE.INDEX_ITEM, m_itemList[m_listSelectNoNow].id.ToString(),
				DetaileObject4.LEFT_BUTTON.END,
				DetaileObject4.CENTER_BUTTON.SALE,
				DetaileObject4.RIGHT_BUTTON.ALL_SALE,
				null,
					new DetaileObject4.Callback(() =>
					{
						IResFontSystem.IResStringData[] message =
						{
							GameParameter.T(DataBaseItem.searchIDInfo(m_itemList[m_listSelectNoNow].id).disaposal_price + "CAPITALで、売却しますか？\n" ,1,Color.white),
							GameParameter.T( GlobalDatas.m_userdata.m_capital.ToString() ,1,new Color(0,1,1,1)),
							GameParameter.T("CAPITAL → " ,1,Color.white),
							GameParameter.T( Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital + DataBaseItem.searchIDInfo(m_itemList[m_listSelectNoNow].id).disaposal_price).ToString() ,1,Color.red),
							GameParameter.T("CAPITAL" ,1,Color.white)};
						
						object_setCautionSell(message, false);
					}
					),
					new DetaileObject4.Callback(() =>
					{
						IResFontSystem.IResStringData[] message =
						{
							GameParameter.T(DataBaseItem.searchIDInfo(m_itemList[m_listSelectNoNow].id).disaposal_price * m_itemList[m_listSelectNoNow].m_num + "CAPITALで、売却しますか？\n" ,1,Color.white),
							GameParameter.T( GlobalDatas.m_userdata.m_capital.ToString() ,1,new Color(0,1,1,1)),
							GameParameter.T("CAPITAL → " ,1,Color.white),
							GameParameter.T( Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital + DataBaseItem.searchIDInfo(m_itemList[m_listSelectNoNow].id).disaposal_price * m_itemList[m_listSelectNoNow].m_num).ToString() ,1,Color.red),
							GameParameter.T("CAPITAL" ,1,Color.white)
						};
						
						object_setCautionSell(message, true);
					}
				)
			);
			MenuScene.m_instance.addGGeneObject(m_dataileObject);
		}
		
		return false;
		
	}
	
	
	/// <summary>
	/// Opens a read-only detail panel with a DECISION button that reports the selected id, sets
	/// MenuScene's flick flag and ends the list.
	/// </summary>
	public bool fonc_foce_main_1()	//強制詳細
	{
		MenuScene.m_instance.addGGeneObject(
			new DetaileTest4(
				new UnityEngine.Vector3(0, 0, 0),
				DetaileObject4.START.SLIDE_RIGHT,
				DetaileObject4.DATATYPE.INDEX_ITEM, m_itemList[m_listSelectNoNow].id.ToString(),
				DetaileObject4.LEFT_BUTTON.END,
				DetaileObject4.CENTER_BUTTON.END,
				DetaileObject4.RIGHT_BUTTON.DECISION,
				null,
				null,
				new DetaileObject4.Callback(() => { UseCall(m_itemList[m_listSelectNoNow].id.ToString());  MenuScene.m_instance.setFlickFlag(true); m_isEnd = true; })
			)
		);
		return false;
	}
	
	/// <summary>
	/// Selection check with the cancel offset. A dimmed thumbnail at index + 1 returns true without
	/// choosing anything, showing the trade-rule message only in trade modes; otherwise the id is
	/// reported, the list ends and false is returned. The Count guard keeps an out-of-range index
	/// away from getDim.
	/// </summary>
	public bool fonc_foce_main_2()
	{
		if(m_thumbnailObj.Count > m_listSelectNoNow + 1 && m_thumbnailObj[m_listSelectNoNow + 1].getDim())
		{
			if(m_startWork == (int)CALL.TRADE || m_startWork == (int)CALL.TRADE2)
			{
				IResFontSystem.IResStringData[] message =
				{
					GameParameter.T("部隊編成に登録済みのカード\nＵＲＡＲＥ以上のカード\n一部の特別なカード\n超限界突破しているカードはトレード不可となります。",1,Color.white)
				};
				
				CautionObjectOk.createAddObject(
					delegate()
					{
						m_mode = (int)CALL.FORCE;
						MenuScene.m_instance.m_cautionObject = null;
					}
					,
					message
				);
			}
			return true;
		}
		else
		{
			UseCall(m_itemList[m_listSelectNoNow].id.ToString());
			
			m_isEnd = true;
			return false;
		}
	}
	
	public void fonc_trade_main()
	{
		// Trade modes have no cancel slot, so the thumbnail index equals m_listSelectNoNow. A
		// dimmed item shows the trade-rule message and nothing is chosen.
		if(m_thumbnailObj[m_listSelectNoNow].getDim())
		{
			if(m_startWork == (int)CALL.TRADE || m_startWork == (int)CALL.TRADE2)
			{
				IResFontSystem.IResStringData[] message =
				{
					GameParameter.T("部隊編成に登録済みのカード\nＵＲＡＲＥ以上のカード\n一部の特別なカード\n超限界突破しているカードはトレード不可となります。",1,Color.white)
				};
				CautionObjectOk.createAddObject(
					delegate()
					{
						m_mode = (int)CALL.FORCE;
						MenuScene.m_instance.m_cautionObject = null;
					}
					,
					message
				);
			}
			return;
		}
		else
		{
			UseCall(m_itemList[m_listSelectNoNow].id.ToString());
			
			m_isEnd = true;
		}
	}
	
	/// <summary>
	/// Long press in trade modes: dimmed items get a detail panel with only END buttons, and other
	/// items also get DECISION, which reports the id and ends the list.
	/// </summary>
	public void fonc_trade_main2()	//長押し詳細
	{
		if(m_thumbnailObj[m_listSelectNoNow].getDim())
		{
			MenuScene.m_instance.addGGeneObject(
				new DetaileTest4(
					new UnityEngine.Vector3(0, 0, 0),
					DetaileObject4.START.SLIDE_RIGHT,
					DetaileObject4.DATATYPE.INDEX_ITEM, m_itemList[m_listSelectNoNow].id.ToString(),
					DetaileObject4.LEFT_BUTTON.END,
					DetaileObject4.CENTER_BUTTON.END,
					DetaileObject4.RIGHT_BUTTON.END,
					null,
					null,
					null
				)
			);
		}
		else
		{
			MenuScene.m_instance.addGGeneObject(
				new DetaileTest4(
					new UnityEngine.Vector3(0, 0, 0),
					DetaileObject4.START.SLIDE_RIGHT,
					DetaileObject4.DATATYPE.INDEX_ITEM, m_itemList[m_listSelectNoNow].id.ToString(),
					DetaileObject4.LEFT_BUTTON.END,
					DetaileObject4.CENTER_BUTTON.END,
					DetaileObject4.RIGHT_BUTTON.DECISION,
					null,
					null,
					new DetaileObject4.Callback(() => { UseCall(m_itemList[m_listSelectNoNow].id.ToString());  MenuScene.m_instance.setFlickFlag(true); m_isEnd = true; })
				)
			);
		}
	}
	
	
	/// <summary>
	/// Tap in selection modes: a dimmed item (not in the mode's id list, or already chosen) is
	/// ignored; otherwise its id is reported and the list ends.
	/// </summary>
	public void fonc_foce_main()
	{

		if(m_thumbnailObj[m_listSelectNoNow + 1].getDim())
		{
			return;
		}
		else
		{
			UseCall(m_itemList[m_listSelectNoNow].id.ToString());
			
			m_isEnd = true;
		}
	}
	
	/// <summary>
	/// Long press in selection modes: the same split as fonc_trade_main2, but reading the thumbnail
	/// one past the item index.
	/// </summary>
	public void fonc_foce_main2()	//長押し詳細
	{
		if(m_thumbnailObj[m_listSelectNoNow + 1].getDim())
		{
			MenuScene.m_instance.addGGeneObject(
				new DetaileTest4(
					new UnityEngine.Vector3(0, 0, 0),
					DetaileObject4.START.SLIDE_RIGHT,
					DetaileObject4.DATATYPE.INDEX_ITEM, m_itemList[m_listSelectNoNow].id.ToString(),
					DetaileObject4.LEFT_BUTTON.END,
					DetaileObject4.CENTER_BUTTON.END,
					DetaileObject4.RIGHT_BUTTON.END,
					null,
					null,
					null
				)
			);
		}
		else
		{
			MenuScene.m_instance.addGGeneObject(
				new DetaileTest4(
					new UnityEngine.Vector3(0, 0, 0),
					DetaileObject4.START.SLIDE_RIGHT,
					DetaileObject4.DATATYPE.INDEX_ITEM, m_itemList[m_listSelectNoNow].id.ToString(),
					DetaileObject4.LEFT_BUTTON.END,
					DetaileObject4.CENTER_BUTTON.END,
					DetaileObject4.RIGHT_BUTTON.DECISION,
					null,
					null,
					new DetaileObject4.Callback(() => { UseCall(m_itemList[m_listSelectNoNow].id.ToString());  MenuScene.m_instance.setFlickFlag(true); m_isEnd = true; })
				)
			);
		}
	}

	/// <summary>
	/// リスト内処理
	/// </summary>
	/// <param name="input"></param>
	/// <returns></returns>
	public int listMain(IResInput input)
	{
		// Registered with the scroll frame in create as its main callback. It checks the
		// thumbnails in order and handles at most one tap or long press per call, breaking after
		// the first hit. Which tests apply depends on the mode; the return value is always 0.
		for(int i = 0; i < m_thumbnailObj.Count; i++)
		{
			// In LIST mode the thumbnail index and the m_itemList index are the same, because
			// there is no cancel slot.
			if(m_startWork == (int)CALL.LIST && m_thumbnailObj[i].isTouchUp(input))
			{
				// An index greater than the item count stops the scan without selecting anything.
				if(i > m_itemList.Count)
				{
					break;
				}
				
				m_listSelectNoNow = i;
				
				fonc_list_main();
				break;
			}
			if(m_startWork == (int)CALL.TRADE || m_startWork == (int)CALL.TRADE2)
			{
				if(m_thumbnailObj[i].isTouchUp(input))
				{
					if(i > m_itemList.Count)
					{
						break;
					}
					
					m_listSelectNoNow = i;
					
					fonc_trade_main();
					break;
				}
			}
			// In trade modes a long press, tested with isLongTouchUp and 20, opens the detail
			// panel through fonc_trade_main2.
			if(m_startWork == (int)CALL.TRADE || m_startWork == (int)CALL.TRADE2)
			{
				if(m_thumbnailObj[i].isLongTouchUp(input, 20))
				{
					if(i > m_itemList.Count)
					{
						break;
					}
					
					m_listSelectNoNow = i;

					fonc_trade_main2();
					break;
				}
			}
			if(m_startWork == (int)CALL.QUEST || m_startWork == (int)CALL.BOSS || m_startWork == (int)CALL.GC || m_startWork == (int)CALL.SLB)
			{
				if(m_thumbnailObj[i].isTouchUp(input))
				{
					// Slot 0 is the cancel thumbnail: it reports "0" through Call2 and ends the
					// list.
					if(i == 0)
					{
						Call2();
						
						m_isEnd = true;
						break;
					}
					
					if(i > m_itemList.Count)
					{
						break;
					}
					
					// Other slots map to the item one position earlier.
					m_listSelectNoNow = i - 1;
					
					fonc_foce_main();
					break;
				}
			}
			if(m_startWork == (int)CALL.QUEST || m_startWork == (int)CALL.BOSS || m_startWork == (int)CALL.GC || m_startWork == (int)CALL.SLB)
			{
				// Long press in selection modes: slot 0 also cancels, and other slots open a
				// detail panel through fonc_foce_main2.
				if(m_thumbnailObj[i].isLongTouchUp(input, 20))
				{
					if(i == 0)
					{
						Call2();
						
						m_isEnd = true;
						break;
					}
					
					if(i > m_itemList.Count)
					{
						break;
					}
					
					m_listSelectNoNow = i - 1;
					
					fonc_foce_main2();
					break;
				}
			}
		}
		return 0;
	}
	
	/// <summary>
	/// リスト内描画
	/// </summary>
	/// <param name="input"></param>
	public void listDraw(IRes.Math.Vector3 scroll)
	{
		// Skips thumbnails above the visible range, draws those inside it and stops at the first
		// one below it; this depends on m_thumbnailObj being ordered by row, as pageReset builds
		// it.
		bool flag = true;
		for(int i = 0; i < m_thumbnailObj.Count; i ++)
		{
			if(i >= m_thumbnailObj.Count)
				break;
			
			// A thumbnail counts as visible when the range from its y to y + 70 passes drawScope.
			if (m_listFrame.drawScope(m_thumbnailObj[i].m_pos.y,m_thumbnailObj[i].m_pos.y+70))
			{
				//描画処理
				flag = false;
				m_thumbnailObj[i].draw();
				m_thumbnailObj[i].drawIcon();	//アイコンを上に表示するには必要。
			}
			else if (!flag)
			{
			    // 一回でも描画した時にここに到達した場合、それ以降のオブジェクトはスクロールしても描画対象外になるので
				// ループする必要なし
				break;
			}
		}
	}
	
	/// <summary>
	/// OK-only dialog whose OK sets m_mode to next_mode (22 by default, which leads on to mode 10)
	/// and clears MenuScene's caution reference.
	/// </summary>
	public void setCautionSingle(IResFontSystem.IResStringData[] message, byte next_mode = 22)
	{
		CautionObjectOk.createAddObject(
			delegate() {m_mode = next_mode; MenuScene.m_instance.m_cautionObject = null;},
			message
		);
	}
	
	/// <summary>
	/// Replaces any earlier callback; only one receiver is kept.
	/// </summary>
	public void setCallBack(Callback call)
	{
		m_callId = call;
	}
	
	/// <summary>
	/// Does nothing when no callback is set.
	/// </summary>
	public void UseCall(string id)
	{
		if(m_callId != null)
		m_callId.Invoke(id);
	}	
	
	/// <summary>
	/// Sends "0" through the same callback; the cancel thumbnail uses this.
	/// </summary>
	public void Call2()
	{
		if(m_callId != null)
		m_callId.Invoke("0");
	}
}
