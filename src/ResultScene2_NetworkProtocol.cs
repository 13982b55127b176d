/*
 * Builds the network threads that the result screen uses. Each NetworkThreadObject combines a
 * request builder with success and error callbacks, which write into m_param, the global user data
 * and the scene's connection flags that main polls. The quest-end callback is the main data step:
 * it turns the response into the lists init displays and splits the earned capital between the
 * player and the silver containers. The raid boss check either chains a save data reload or lets
 * main continue, and scene changes are queued through the scene manager's callback list.
 */
using ALVEDEX.Scene.Building;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using UnityEngine;
using System.Collections.Generic;

public partial class ResultScene2 : MenuScene.MenuSubScene
{
	private NetworkThreadObject createEndThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => { // connect
			
			// Reuses the request object from m_param, filling in the current user and ticket ids.
			var quest_end_Q = m_param.m_request;
			quest_end_Q.user_id = LocalSaveData.getUserID();
			quest_end_Q.ticket_id = LocalSaveData.getTicketID();
			
			return quest_end_Q;
			
		}, m_manager.createSuccessCall((GssProtocolBase r) => { // success
			
			LocalSaveData.deleteTicketID();
			
			var quest_end_R = (quest_end_R)r;
			if (m_param.m_presentsList == null) {
				m_param.m_presentsList = new List<present_data>();
			}
			// A nonzero flag marks a rare building quest, which routes leaving to
			// RaidBossAppearance.
			m_isAppearanceBuildingRareQuest = quest_end_R.build_event_limited_flag != 0;

			
			// First クリア報酬.
			m_param.m_first_clear_reward.Clear();
			if (m_param.m_win == 1) {
				for (var i = 0; i < quest_end_R.first_clear_reward_num; i++) {
					m_param.m_first_clear_reward.Add(quest_end_R.first_clear_reward_array[i]);
				}
			}
			
			// No Continueクリア報酬.
			m_param.m_no_continue_clear_reward.Clear();
			if (m_param.m_win == 1) {
				for (var i = 0; i < quest_end_R.no_continue_reward_num; i++) {
					m_param.m_no_continue_clear_reward.Add(quest_end_R.no_continue_reward_array[i]);
				}
			}
			
			// The display list starts with main_cord[0] as the main reward, so main_cord must not
			// be empty.
			var cord_list = new List<present_data>();
			cord_list.Add(quest_end_R.main_cord[0]);
			if (quest_end_R.sub_cord != null) {
				byte type = 0;
				var silver_container_ticket = 0;
				// Silver and gold tickets are counted by entry, using card ids 60000001 and
				// 60000003. The three later groups sum the values of entries with types 13, 8 and
				// 12. type carries the type of the last matching entry, and an aggregate is added
				// only when its count is above zero.
				for (var i = 0; i < quest_end_R.sub_cord.Length; i++) {
					if (quest_end_R.sub_cord[i].card_id == 60000001) {
						type = quest_end_R.sub_cord[i].type;
						silver_container_ticket++;
					}
				}
				var silver_container_cord = new present_data();
				silver_container_cord.type = type;
				silver_container_cord.card_id = 60000001;
				silver_container_cord.value = silver_container_ticket;
				if (silver_container_ticket > 0) cord_list.Add(silver_container_cord);
				
				var gold_container_ticket = 0;
				for (var i = 0; i < quest_end_R.sub_cord.Length; i++) {
					if (quest_end_R.sub_cord[i].card_id == 60000003) {
						type = quest_end_R.sub_cord[i].type;
						gold_container_ticket++;
					}
				}
				var gold_container_cord = new present_data();
				gold_container_cord.type = type;
				gold_container_cord.card_id = 60000003;
				gold_container_cord.value = gold_container_ticket;
				if (gold_container_ticket > 0) cord_list.Add(gold_container_cord);
				
				var haro_iron_ticket = 0;
				for (var i = 0; i < quest_end_R.sub_cord.Length; i++) {
					if (quest_end_R.sub_cord[i].type == 13) {
						type = quest_end_R.sub_cord[i].type;
						haro_iron_ticket += quest_end_R.sub_cord[i].value;
					}
				}
				var haro_iron_cord = new present_data();
				haro_iron_cord.type = type;
				haro_iron_cord.card_id = 50020001;
				haro_iron_cord.value = haro_iron_ticket;
				if (haro_iron_ticket > 0) cord_list.Add(haro_iron_cord);
				
				var haro_silver_ticket = 0;
				for (var i = 0; i < quest_end_R.sub_cord.Length; i++) {
					if (quest_end_R.sub_cord[i].type == 8) {
						type = quest_end_R.sub_cord[i].type;
						haro_silver_ticket += quest_end_R.sub_cord[i].value;
					}
				}
				var haro_silver_cord = new present_data();
				haro_silver_cord.type = type;
				haro_silver_cord.card_id = 50010001;
				haro_silver_cord.value = haro_silver_ticket;
				if (haro_silver_ticket > 0) cord_list.Add(haro_silver_cord);

				var haro_bronze_ticket = 0;
				for (var i = 0; i < quest_end_R.sub_cord.Length; i++) {
					if (quest_end_R.sub_cord[i].type == 12) {
						type = quest_end_R.sub_cord[i].type;
						haro_bronze_ticket += quest_end_R.sub_cord[i].value;
					}
				}
				var haro_bronze_cord = new present_data();
				haro_bronze_cord.type = type;
				haro_bronze_cord.card_id = 50030001;
				haro_bronze_cord.value = haro_bronze_ticket;
				if (haro_bronze_ticket > 0) cord_list.Add(haro_bronze_cord);
				
			}
			
			
			// main_cord is split in place: index 0 is the main reward, gold containers take ids
			// from index 1 upward, rainbow containers take them from the end downward, and the
			// rest in between become normal containers. For example, length 6 with codes 1, 3, 0,
			// 1 gives gold indexes 1 and 2, rainbow 5, one silver container, and normal 3 and 4.
			var max_reward_cord = 0;
			if (quest_end_R.main_cord != null) max_reward_cord = quest_end_R.main_cord.Length - 1;
			var current_index = 1;
			for (var i = 0; i < m_param.m_get_container.Count; i++) {
				if (m_param.m_get_container[i] == 0) {
					m_param.m_silver_container++;
				} else if (  m_param.m_get_container[i] == 1) {
					m_param.m_gold_container.Add(quest_end_R.main_cord[current_index].card_id);
					current_index++;
				} else if (  m_param.m_get_container[i] == 3) {
					m_param.m_rainbow_haro.Add(quest_end_R.main_cord[max_reward_cord].card_id);
					max_reward_cord--;
				}
			}
			for (var i = current_index; i < max_reward_cord+1; i++) {
				m_param.m_normal_haro.Add(quest_end_R.main_cord[i].card_id);
			}
			
			
			
			m_param.m_info.capital = quest_end_R.capital;
			
			// The previous capital is saved before the quest's capital is added.
			GlobalDatas.m_userdata.m_capital_before = GlobalDatas.m_userdata.m_capital;
			
			if (m_param.m_silver_container == 0) {
				GlobalDatas.m_userdata.m_capital += m_param.m_info.capital;
				m_param.m_silver_container_capital = 0;
			} else {
				// With n silver containers, the capital is split into 10 + n equal shares using
				// integer division, and each container keeps one. For example, 1200 with n = 2
				// gives 100 per share: 200 goes to the containers and 1000 is added to the player.
				var pool_silver_container = 10 + m_param.m_silver_container;
				var haro_capital = m_param.m_info.capital / pool_silver_container;
				haro_capital = haro_capital * m_param.m_silver_container;
				GlobalDatas.m_userdata.m_capital += (m_param.m_info.capital - haro_capital);
				m_param.m_info.capital = (m_param.m_info.capital - haro_capital);
				m_param.m_silver_container_capital = haro_capital;
			}
			
			m_param.m_presentsList = cord_list;

			// Each owned item whose id appears in m_itemID loses one; the inner break means it
			// loses one at most, even if its id appears more than once.
			for (int i=0; i<GlobalDatas.m_userdata.m_items.Count; i++){
				for (int j=0; j<m_param.m_itemID.Length; j++){
					if (GlobalDatas.m_userdata.m_items[i].id==m_param.m_itemID[j]){
						GlobalDatas.m_userdata.m_items[i].m_num -= 1;
						break;
					}
				}
			}
			
			m_get_gj_item_id = quest_end_R.get_gj_item_id;
			m_get_gj_item_num = quest_end_R.get_gj_item_num;
			m_request_item_id = quest_end_R.request_item_id;
			m_request_item_num = quest_end_R.request_item_num;
			m_friend_application_token = quest_end_R.friend_application_token;

			// long.Parse throws when either point string is not a number.
			m_param.buildingGetPoint = long.Parse(quest_end_R.get_point);
			m_param.buildingTotalPoint = long.Parse(quest_end_R.total_point);
			
		}), m_manager.createErrorCall(() => { // error
			
		}), dummy, 200, 0, true, "※クエストの結果が反映しない可能性があります。");
	}

	private NetworkThreadObject createLoadFriendInfo(bool dummy = true)
	{
		return new NetworkThreadObject(() => { // connect
			// Looks up the player's own user id to refresh the friend count and maximum.
			return new search_friend_id_Q { user_id = LocalSaveData.getUserID(), friend_id_array = new int[] { LocalSaveData.getUserID() }, num = 1 };
		}, m_manager.createSuccessCall((GssProtocolBase r) => { // success
			
			try {
				// A null or empty response leaves the stored counts unchanged, and exceptions are
				// only printed.
				if (r == null) {
					return;
				}
				var search_friend_id_R = (search_friend_id_R)r;
				if (search_friend_id_R.friend_array.Length == 0) {
					return;
				}
				var friend_data = search_friend_id_R.friend_array[0];
				GlobalDatas.m_userdata.m_friend_max = friend_data.friend_max;
				GlobalDatas.m_userdata.m_friend_num = friend_data.friend_num;
				
			} catch (System.Exception e) {
				ZenleVo.PsUtility.PrintStackTrace(e);
			}
			
		}), m_manager.createErrorCall(() => { // error
			
		}), dummy, 200, 0, true, "※クエストの結果が反映しない可能性があります。");
	}
	
	
	
	private NetworkThreadObject createfriendRequestThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => { // connect
			return new friend_application_Q {
				user_id = (int)GlobalDatas.m_userdata.m_userID,
				ticket_id = LocalSaveData.getTicketID(),
				friend_id = m_param.m_friend[0].user_id,
				friend_application_token = m_friend_application_token
			};
		}, MenuScene.m_instance.createSuccessCall((GssProtocolBase r) => { // success
																	   
			// Every path through the success and error callbacks clears both the request flag and
			// the dialog flag. The ticket is deleted only after a successful application and on
			// error.
			if (r == null) {
				m_friend_request_connect = false;
				m_caution_obj_flag = false;
				return;
			}
			
			var r2 = (friend_application_R)r;
			if (r2.success == 0) {
				m_friend_request_connect = false;
				m_caution_obj_flag = false;
				return;
			}
			
			LocalSaveData.deleteTicketID();
			
			m_friend_request_connect = false;
			m_caution_obj_flag = false;
			
		}), MenuScene.m_instance.createErrorCall(() => { // error
			LocalSaveData.deleteTicketID();
			m_friend_request_connect = false;
			m_caution_obj_flag = false;
		}), dummy, 200, 0, false, string.Empty);
	}
	
	
	
	private NetworkThreadObject createRaidBossCheckThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => { // connect
			return new raid_boss_check_Q { user_id = LocalSaveData.getUserID(), ticket_id = LocalSaveData.getTicketID(), stage_id = m_param.m_info.id, result_flag = 1 };
		}, MenuScene.m_instance.createSuccessCall((GssProtocolBase r) => { // success

			// A null response is replaced by a new raid_boss_check_R and then handled by its flag
			// like any other response.
			if (r == null) {
				r = new raid_boss_check_R();
			}

			var r2 = (raid_boss_check_R)r;

			LocalSaveData.deleteTicketID();
			// Flag 1 keeps the response and swaps the raid boss flag for the save data flag,
			// queuing the reload as a further connection.
			if (r2.flag == 1) {
				raid_boss_check_data = r2;
				m_raidboss_connect = false;
				MenuScene.m_instance.addConnectObject(new NetworkThreadObject[]{createLoadSaveDataThread(dummy)});
				m_loadsavedata_connect = true;
			} else {
				// With no boss, a rare building quest queues RaidBossAppearance through the scene
				// manager's callback list; otherwise main is told to run NextSceneTo.
				if (m_isAppearanceBuildingRareQuest) {
					IResSceneManager.m_callBack.Add(() => {
						MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[]{
							new RaidBossAppearance(MenuScene.m_instance),
						});
					});
					IResSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(2));
				} else {
					m_raidboss_skip_scene = true;
					m_raidboss_connect = false;
				}
			}
			
		}), MenuScene.m_instance.createErrorCall(() => { // error
			LocalSaveData.deleteTicketID();
			m_raidboss_connect = false;
		}), dummy, 200, 0, true, string.Empty);
	}
	
	private NetworkThreadObject createLoadSaveDataThread(bool dummy = true)
	{
		return new NetworkThreadObject(
			() => { // connect
				return new load_save_data_Q { user_id = LocalSaveData.getUserID() };
			},
			MenuScene.m_instance.createSuccessCall((GssProtocolBase r) => { // success
				if (r == null) {
					m_loadsavedata_connect = false;
					return;
				}
				var r2 = (load_save_data_R)r;
				if (r2.success == 0) {
					m_loadsavedata_connect = false;
					return;
				}
				// Rebuilds the user data from the first save data record, then records the raid
				// boss stage under the boss id, the event group (quest id divided by 1000) and the
				// quest id.
				GlobalDatas.m_userdata.createDataToServer(r2.save_data[0]);
				m_loadsavedata_connect = false;
				LocalSaveData.deleteTicketID();

				LocalSaveData.sortRaidbossStage_ver2();
				LocalSaveData.setRaidbossStage_ver2(raid_boss_check_data.id, (int.Parse(m_param.m_info.id) / 1000).ToString(), m_param.m_info.id);
				// A failed local save is ignored, so the scene change is queued either way.
				try {
					LocalSaveData.save_file();
				} catch (System.Exception) {}
			
				IResSceneManager.m_callBack.Add(() => {
					MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[]{
						new RaidBossAppearance(MenuScene.m_instance, raid_boss_check_data),
					});
				});
				IResSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(2));
			}),
			MenuScene.m_instance.createErrorCall(() => { // error
				m_loadsavedata_connect = false;
			}),
			dummy, 200, 0, true, string.Empty
		);
	}

}
