/*
 * Runs the quest result screen as a menu sub-scene. startConnect sends the quest-end and
 * friend-info requests. init turns the filled NextParam into thumbnails, buttons and an ordered
 * list of rows stacked down a scrolling frame. main then advances m_effect_mode each frame: stage
 * 0 waits on the win animation or special reward effect, stage 1 slides rows in one by one with
 * auto-scroll and pauses for the container window, and stage 2 handles dialogs, long-press details
 * and buttons. A pressed button plays its animation, after which main starts the raid boss check
 * or calls NextSceneTo to replace the scene stack.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static PrilaLio.GameConnectProt;
using ALVEDEX.Scene.Building;

public partial class ResultScene2 : MenuScene.MenuSubScene
{
	/// <summary>
	/// Created only for progressive and building events; it stays null otherwise, and every use
	/// checks for that.
	/// </summary>
	protected IResTouchButton m_remunerationBotton;

	/// <summary>
	/// Which result button was pressed. main reads it after the press animation, and NextSceneTo
	/// reads it to pick the destination.
	/// </summary>
	private enum ButtonKind
	{
		QuestSelect,
		PlayAgainQuest,
		GoToHome,
		Remuneration,
	}
	private ButtonKind m_buttonKind;

	/// <summary>
	/// 0 while the opening animations run, 1 while rows slide in, 2 when the screen is interactive.
	/// A loss starts at 1.
	/// </summary>
	protected int m_effect_mode = 0;
	/// <summary>
	/// True while the special reward effect owns the screen; the skip touch is ignored during that
	/// time.
	/// </summary>
	protected bool m_specialCord_effect_mode;
	/// <summary>
	/// True from the end of the main reward row until the container window reports m_effect_end;
	/// stage 1 waits during this time.
	/// </summary>
	protected bool m_container_effect_mode;
	/// <summary>
	/// Only stores the manager and parameters; all building happens in init.
	/// </summary>
	public ResultScene2(MenuScene manager, NextParam param)
	{
		m_manager = manager;
		m_param = param;
	}

	/// <summary>
	/// 通信接続が必要か
	/// </summary>
	/// <returns></returns>
	public override NetworkThreadObject[] startConnect()
	{
		// Ticket, quest end and friend info run in that order. The quest-end thread fills the
		// reward data init uses, and the friend-info thread fills the friend counts that decide
		// whether the friend application is offered.
		return new NetworkThreadObject[]{
			LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_QUEST, null, true, "※クエストの結果が反映されません。"),
			createEndThread(NetworkSetting.IS_DUMMY_CONNECT_QUEST),
			createLoadFriendInfo(NetworkSetting.IS_DUMMY_CONNECT_QUEST),
		};
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public override void init()
	{
		// 2D depth is turned on only when it is currently off.
		if (!IRes2DManager.getDepthEnable()) {
			IRes2DManager.setDepthEnable(true);
		}

		// スキップボタンを作成.
		m_skip_push = new IResTouchButton();
		m_skip_push.Text = string.Empty;
		m_skip_push.Width = 720;
		m_skip_push.Height = 480;
		m_skip_push.EnableTexture = false;
		m_skip_push.Pos = new Vector3(m_skip_push.Width/2, m_skip_push.Height/2, -10);
		m_skip_push.ImageColor = new Color(0, 0, 0, 1);

		// 取得したストーンの数.
		if (m_param.questData != null) {
			// Stays -1 when there is no quest data, so the gained-point row is not built.
			m_get_point = m_param.questData.gaining_excavation_num;
		}
		// Only wins with a known point count show the gained-point row, without the total row.
		if (m_get_point != -1 && m_param.m_win == 1) {
			CreatePointAnimation(false);
		
			// The width comes from getStringSafeSize_Width with 12 as the size and 110 as the
			// limit, and is written before the text itself.
			m_getPointText.font.x = IRes2DManager.getStringSafeSize_Width(m_get_point.ToString(), 12f, 110);
			m_getPointText.text = m_get_point.ToString();
		}

		// The quest id is a decimal string; dividing by 1000 gives the event group. For example
		// "83012" gives 83, a building event, and draw shows the remainder 12 as the quest number.
		// int.Parse throws on an id that is not a number.
		int q_main_id = int.Parse(m_param.m_info.id) / 1000;
		switch (q_main_id) {
			// 国家事業イベント.
			case 88:
				{
					m_isProgressiveEvent = true;
					break;
				}
			// 復活再建イベント.
			case 83:
				{
					m_isBuildingEvent = true;

					// Builds fresh point objects, replacing any gained-point row made above, and
					// fills both rows from the building points in the quest-end response.
					CreatePointAnimation(true);
					{
						string point = m_param.buildingGetPoint.ToString();
						m_getPointText.font.x = IRes2DManager.getStringSafeSize_Width(point, 12f, 110f);
						m_getPointText.text = point;
					}
					{
						string point = m_param.buildingTotalPoint.ToString();
						m_totalPointText.font.x = IRes2DManager.getStringSafeSize_Width(point, 12f, 110f);
						m_totalPointText.text = point;
					}
					break;
				}
		}

		// ランダムクエスト判定.
		if (m_param.m_request.event_id > 0) {
			// A positive event id marks a random event, which changes the buttons and the
			// destinations in NextSceneTo.
			m_isRandomEvent = true;
		}

		// get_container.
		{
			// Two parallel lists, one entry per container: silver containers first, then gold,
			// normal and rainbow, with types 0 to 3 matching the animations in
			// ContainerData.create.
			var container_type_list = new List<int>();
			var id_list = new List<long>();
			for (int i = 0; i < m_param.m_silver_container; i++) {
				container_type_list.Add(0);
				// A silver container always shows special id 7.
				id_list.Add(7);
			}
			for (int i = 0; i < m_param.m_gold_container.Count; i++) {
				container_type_list.Add(1);
				// Known reward ids are mapped to small special ids so ContainerData.create shows a
				// special thumbnail. For example 50020005 becomes 1 and 60000001 becomes 3.
				// Unmatched ids pass through and pick their thumbnail by range.
				if (m_param.m_gold_container[i] >= 50010001 && m_param.m_gold_container[i] <= 50010010) {
					id_list.Add(2);
				} else if (m_param.m_gold_container[i] >= 50020001 && m_param.m_gold_container[i] <= 50020010) {
					id_list.Add(1);
				} else if (m_param.m_gold_container[i] >= 50030001 && m_param.m_gold_container[i] <= 50030010) {
					id_list.Add(5);
				} else if (m_param.m_gold_container[i] >= 50040001 && m_param.m_gold_container[i] <= 50040010) {
					id_list.Add(9);
				} else if (m_param.m_gold_container[i] >= 50050001 && m_param.m_gold_container[i] <= 50050010) {
					id_list.Add(10);
				} else if (m_param.m_gold_container[i] == 60000001) {
					id_list.Add(3);
				} else if (m_param.m_gold_container[i] == 60000003) {
					id_list.Add(4);
				} else if (m_param.m_gold_container[i] == 60000004) {
					id_list.Add(6);
				} else if (m_param.m_gold_container[i] == 60000005) {
					id_list.Add(9);
				} else {
					id_list.Add(m_param.m_gold_container[i]);
				}
			}
			// Same id mapping as for gold containers, with type 2.
			for (int i = 0; i < m_param.m_normal_haro.Count; i++) {
				container_type_list.Add(2);
				if (m_param.m_normal_haro[i] >= 50010001 && m_param.m_normal_haro[i] <= 50010010) {
					id_list.Add(2);
				} else if (m_param.m_normal_haro[i] >= 50020001 && m_param.m_normal_haro[i] <= 50020010) {
					id_list.Add(1);
				} else if (m_param.m_normal_haro[i] >= 50030001 && m_param.m_normal_haro[i] <= 50030010) {
					id_list.Add(5);
				} else if (m_param.m_normal_haro[i] >= 50040001 && m_param.m_normal_haro[i] <= 50040010) {
					id_list.Add(9);
				} else if (m_param.m_normal_haro[i] >= 50050001 && m_param.m_normal_haro[i] <= 50050010) {
					id_list.Add(10);
				} else if (m_param.m_normal_haro[i] == 60000001) {
					id_list.Add(3);
				} else if (m_param.m_normal_haro[i] == 60000003) {
					id_list.Add(4);
				} else if (m_param.m_normal_haro[i] == 60000004) {
					id_list.Add(6);
				} else if (m_param.m_normal_haro[i] == 60000005) {
					id_list.Add(9);
				} else {
					id_list.Add(m_param.m_normal_haro[i]);
				}
			}
			// Same id mapping again, with type 3.
			for (int i = 0; i < m_param.m_rainbow_haro.Count; i++) {
				container_type_list.Add(3);
				if (m_param.m_rainbow_haro[i] >= 50010001 && m_param.m_rainbow_haro[i] <= 50010010) {
					id_list.Add(2);
				} else if (m_param.m_rainbow_haro[i] >= 50020001 && m_param.m_rainbow_haro[i] <= 50020010) {
					id_list.Add(1);
				} else if (m_param.m_rainbow_haro[i] >= 50030001 && m_param.m_rainbow_haro[i] <= 50030010) {
					id_list.Add(5);
				} else if (m_param.m_rainbow_haro[i] >= 50040001 && m_param.m_rainbow_haro[i] <= 50040010) {
					id_list.Add(9);
				} else if (m_param.m_rainbow_haro[i] >= 50050001 && m_param.m_rainbow_haro[i] <= 50050010) {
					id_list.Add(10);
				} else if (m_param.m_rainbow_haro[i] == 60000001) {
					id_list.Add(3);
				} else if (m_param.m_rainbow_haro[i] == 60000003) {
					id_list.Add(4);
				} else if (m_param.m_rainbow_haro[i] == 60000004) {
					id_list.Add(6);
				} else if (m_param.m_rainbow_haro[i] == 60000005) {
					id_list.Add(9);
				} else {
					id_list.Add(m_param.m_rainbow_haro[i]);
				}
			}
			// Both lists get one entry per container, so the window is built exactly when any
			// container was won.
			if (container_type_list.Count > 0 && id_list.Count > 0 && container_type_list.Count == id_list.Count) {
				m_containerWindowObj = ContainerWindow.create(container_type_list, id_list);
			}
		}
		
		// First報酬.
		int j = 0;
		for (int i = 0; i < m_param.m_first_clear_reward.Count; i++) {
			// Reward type picks the thumbnail: 3 chara, 1 unit, 2 ship (half size with the ship
			// flag), 4 option, 5 item, 6 to 19 special, 20 premium, anything else generic. A type
			// 3, 1 or 2 with an id below its threshold falls through to the generic case.
			if (m_param.m_first_clear_reward[i].type == 3 && m_param.m_first_clear_reward[i].card_id >= 40000000) {
				m_firstRewardCord.Add(ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(m_param.m_first_clear_reward[i].card_id, false), false));
				m_firstRewardCord[j].setImageSize(55, 55);
				m_firstRewardCord[j].m_button.m_touchSe = 1;
				m_firstRewardCord[j].addNumIcon(m_param.m_first_clear_reward[i].value, false);
				j++;
			} else if (m_param.m_first_clear_reward[i].type == 1 && m_param.m_first_clear_reward[i].card_id >= 30000000) {
				m_firstRewardCord.Add(ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(m_param.m_first_clear_reward[i].card_id, false), false));
				m_firstRewardCord[j].setImageSize(55, 55);
				m_firstRewardCord[j].m_button.m_touchSe = 1;
				m_firstRewardCord[j].addNumIcon(m_param.m_first_clear_reward[i].value, false);
				j++;
			} else if (m_param.m_first_clear_reward[i].type == 2 && m_param.m_first_clear_reward[i].card_id >= 20000000) {
				m_firstRewardCord.Add(ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(m_param.m_first_clear_reward[i].card_id, false), true));
				m_firstRewardCord[j].setImageSize(27.5f, 27.5f);
				m_firstRewardCord[j].m_button.m_touchSe = 1;
				m_firstRewardCord[j].addNumIcon(m_param.m_first_clear_reward[i].value, false);
				j++;
			} else if (m_param.m_first_clear_reward[i].type == 4) {
				m_firstRewardCord.Add(ThumbnailObject.createObject(GameParameter.createOptionPartThumbnailPath(m_param.m_first_clear_reward[i].card_id, false), false));
				m_firstRewardCord[j].setImageSize(55, 55);
				m_firstRewardCord[j].m_button.m_touchSe = 1;
				m_firstRewardCord[j].addNumIcon(m_param.m_first_clear_reward[i].value, false);
				j++;
			} else if (m_param.m_first_clear_reward[i].type == 5) {
				m_firstRewardCord.Add(ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(m_param.m_first_clear_reward[i].card_id), false));
				m_firstRewardCord[j].setImageSize(55, 55);
				m_firstRewardCord[j].m_button.m_touchSe = 1;
				m_firstRewardCord[j].addNumIcon(m_param.m_first_clear_reward[i].value, false);
				j++;
			} else if (m_param.m_first_clear_reward[i].type >= 6 && m_param.m_first_clear_reward[i].type <= 19) {
				// Maps the reward type to a special thumbnail index, for example type 8 gives 2
				// and type 13 gives 1. These icons get a count but no active button.
				int type = 0;
				if (m_param.m_first_clear_reward[i].type==6) type=7;
				if (m_param.m_first_clear_reward[i].type==7) type=8;
				if (m_param.m_first_clear_reward[i].type==8) type=2;
				if (m_param.m_first_clear_reward[i].type==9) type=3;
				if (m_param.m_first_clear_reward[i].type==10) type=0;
				if (m_param.m_first_clear_reward[i].type==11) type=4;
				if (m_param.m_first_clear_reward[i].type==12) type=5;
				if (m_param.m_first_clear_reward[i].type==13) type=1;
				if (m_param.m_first_clear_reward[i].type==14) type=6;
				if (m_param.m_first_clear_reward[i].type==15) type=5;
				if (m_param.m_first_clear_reward[i].type==16) type=9;
				if (m_param.m_first_clear_reward[i].type==17) type=10;
				if (m_param.m_first_clear_reward[i].type==18) type=12;
				if (m_param.m_first_clear_reward[i].type==19) type=11;
				m_firstRewardCord.Add(ThumbnailObject.createObject(GameParameter.createSpecialThumbnailPath(type), false));
				m_firstRewardCord[j].setImageSize(55, 55);
				m_firstRewardCord[j].m_button.m_active = false;
				m_firstRewardCord[j].addNumIcon(m_param.m_first_clear_reward[i].value, false);
				j++;
			} else if (m_param.m_first_clear_reward[i].type == 20) {
				// The premium range is exclusive at both ends; a type-20 reward outside it adds no
				// thumbnail.
				if (m_param.m_first_clear_reward[i].card_id >120000000 && m_param.m_first_clear_reward[i].card_id < 130000000) {
					m_firstRewardCord.Add(ThumbnailObject.createObject(GameParameter.createPremiumPointItemThumbnailPath(m_param.m_first_clear_reward[i].card_id), false));
					m_firstRewardCord[j].setImageSize(55, 55);
					m_firstRewardCord[j].m_button.m_active = false;
					m_firstRewardCord[j].addNumIcon(m_param.m_first_clear_reward[i].value, false);
					j++;
				}
			} else {
				// Generic thumbnail by card id, with no count icon and the button disabled.
				m_firstRewardCord.Add(ThumbnailObject.createObject(GameParameter.getThumbnailPath(m_param.m_first_clear_reward[i].card_id), false));
				m_firstRewardCord[j].setImageSize(55, 55);
				m_firstRewardCord[j].m_button.m_active = false;
				j++;
			}
		}

		// No Continue報酬.
		int k = 0;
		// Same type rules as the first-clear list, with k as the running index.
		for (int i = 0; i < m_param.m_no_continue_clear_reward.Count; i++) {
			if (m_param.m_no_continue_clear_reward[i].type == 3 && m_param.m_no_continue_clear_reward[i].card_id >= 40000000) {
				m_noContinueRewardCord.Add(ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(m_param.m_no_continue_clear_reward[i].card_id, false), false));
				m_noContinueRewardCord[k].setImageSize(55, 55);
				m_noContinueRewardCord[k].m_button.m_touchSe = 1;
				m_noContinueRewardCord[k].addNumIcon(m_param.m_no_continue_clear_reward[i].value, false);
				k++;
			} else if (m_param.m_no_continue_clear_reward[i].type == 1 && m_param.m_no_continue_clear_reward[i].card_id >= 30000000) {
				m_noContinueRewardCord.Add(ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(m_param.m_no_continue_clear_reward[i].card_id, false), false));
				m_noContinueRewardCord[k].setImageSize(55, 55);
				m_noContinueRewardCord[k].m_button.m_touchSe = 1;
				m_noContinueRewardCord[k].addNumIcon(m_param.m_no_continue_clear_reward[i].value, false);
				k++;
			} else if (m_param.m_no_continue_clear_reward[i].type == 2 && m_param.m_no_continue_clear_reward[i].card_id >= 20000000) {
				m_noContinueRewardCord.Add(ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(m_param.m_no_continue_clear_reward[i].card_id, false), true));
				m_noContinueRewardCord[k].setImageSize(27.5f, 27.5f);
				m_noContinueRewardCord[k].m_button.m_touchSe = 1;
				m_noContinueRewardCord[k].addNumIcon(m_param.m_no_continue_clear_reward[i].value, false);
				k++;
			} else if (m_param.m_no_continue_clear_reward[i].type == 4) {
				m_noContinueRewardCord.Add(ThumbnailObject.createObject(GameParameter.createOptionPartThumbnailPath(m_param.m_no_continue_clear_reward[i].card_id, false), false));
				m_noContinueRewardCord[k].setImageSize(55, 55);
				m_noContinueRewardCord[k].m_button.m_touchSe = 1;
				m_noContinueRewardCord[k].addNumIcon(m_param.m_no_continue_clear_reward[i].value, false);
				k++;
			} else if (m_param.m_no_continue_clear_reward[i].type == 5) {
				m_noContinueRewardCord.Add(ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(m_param.m_no_continue_clear_reward[i].card_id), false));
				m_noContinueRewardCord[k].setImageSize(55, 55);
				m_noContinueRewardCord[k].m_button.m_touchSe = 1;
				m_noContinueRewardCord[k].addNumIcon(m_param.m_no_continue_clear_reward[i].value, false);
				k++;
			} else if (m_param.m_no_continue_clear_reward[i].type >= 6 && m_param.m_no_continue_clear_reward[i].type <= 19) {
				int type = 0;
				if (m_param.m_no_continue_clear_reward[i].type==6) type=7;
				if (m_param.m_no_continue_clear_reward[i].type==7) type=8;
				if (m_param.m_no_continue_clear_reward[i].type==8) type=2;
				if (m_param.m_no_continue_clear_reward[i].type==9) type=3;
				if (m_param.m_no_continue_clear_reward[i].type==10) type=0;
				if (m_param.m_no_continue_clear_reward[i].type==11) type=4;
				if (m_param.m_no_continue_clear_reward[i].type==12) type=5;
				if (m_param.m_no_continue_clear_reward[i].type==13) type=1;
				if (m_param.m_no_continue_clear_reward[i].type==14) type=6;
				if (m_param.m_no_continue_clear_reward[i].type==15) type=5;
				if (m_param.m_no_continue_clear_reward[i].type==16) type=9;
				if (m_param.m_no_continue_clear_reward[i].type==17) type=10;
				if (m_param.m_no_continue_clear_reward[i].type==18) type=12;
				if (m_param.m_no_continue_clear_reward[i].type==19) type=11;
				m_noContinueRewardCord.Add(ThumbnailObject.createObject(GameParameter.createSpecialThumbnailPath(type), false));
				m_noContinueRewardCord[k].setImageSize(55, 55);
				m_noContinueRewardCord[k].m_button.m_active = false;
				m_noContinueRewardCord[k].addNumIcon(m_param.m_no_continue_clear_reward[i].value, false);
				k++;

			} else if (m_param.m_no_continue_clear_reward[i].type == 20) {
				if (m_param.m_no_continue_clear_reward[i].card_id >120000000 && m_param.m_no_continue_clear_reward[i].card_id < 130000000) {
					m_noContinueRewardCord.Add(ThumbnailObject.createObject(GameParameter.createPremiumPointItemThumbnailPath(m_param.m_no_continue_clear_reward[i].card_id), false));
					m_noContinueRewardCord[k].setImageSize(55, 55);
					m_noContinueRewardCord[k].m_button.m_active = false;
					m_noContinueRewardCord[k].addNumIcon(m_param.m_no_continue_clear_reward[i].value, false);
					k++;
				}
			} else {
				m_noContinueRewardCord.Add(ThumbnailObject.createObject(GameParameter.getThumbnailPath(m_param.m_no_continue_clear_reward[i].card_id), false));
				m_noContinueRewardCord[k].setImageSize(55, 55);
				m_noContinueRewardCord[k].m_button.m_active = false;
				k++;
			}
		}

		// 推奨報酬.
		{
			// Reads index 0 without a length check, so m_presentsList needs at least one entry;
			// the quest-end callback always puts the main reward there.
			if (m_param.m_presentsList[0].type == 3 && m_param.m_presentsList[0].card_id >= 40000000) {
				m_specialCord.Add(ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(m_param.m_presentsList[0].card_id, false), false));
				m_specialCord[0].setImageSize(55, 55);
				m_specialCord[0].m_button.m_touchSe = 1;
			} else if (m_param.m_presentsList[0].type == 1 && m_param.m_presentsList[0].card_id >= 30000000) {
				m_specialCord.Add(ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(m_param.m_presentsList[0].card_id, false), false));
				m_specialCord[0].setImageSize(55, 55);
				m_specialCord[0].m_button.m_touchSe = 1;
			} else if (m_param.m_presentsList[0].type == 2 && m_param.m_presentsList[0].card_id >= 20000000) {
				m_specialCord.Add(ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(m_param.m_presentsList[0].card_id, false), true));
				m_specialCord[0].setImageSize(27.5f, 27.5f);
				m_specialCord[0].m_button.m_touchSe = 1;
			} else if (m_param.m_presentsList[0].type == 4) {
				m_specialCord.Add(ThumbnailObject.createObject(GameParameter.createOptionPartThumbnailPath(m_param.m_presentsList[0].card_id, false), false));
				m_specialCord[0].setImageSize(55, 55);
				m_specialCord[0].m_button.m_touchSe = 1;
			} else if (m_param.m_presentsList[0].type == 5) {
				m_specialCord.Add(ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(m_param.m_presentsList[0].card_id), false));
				m_specialCord[0].setImageSize(55, 55);
				m_specialCord[0].m_button.m_touchSe = 1;
			} else if (m_param.m_presentsList[0].type >= 6 && m_param.m_presentsList[0].type <= 19) {
				int type = 0;
				if (m_param.m_presentsList[0].type==6) type=7;
				if (m_param.m_presentsList[0].type==7) type=8;
				if (m_param.m_presentsList[0].type==8) type=2;
				if (m_param.m_presentsList[0].type==9) type=3;
				if (m_param.m_presentsList[0].type==10) type=0;
				if (m_param.m_presentsList[0].type==11) type=4;
				if (m_param.m_presentsList[0].type==12) type=5;
				if (m_param.m_presentsList[0].type==13) type=1;
				if (m_param.m_presentsList[0].type==14) type=6;
				if (m_param.m_presentsList[0].type==15) type=5;
				if (m_param.m_presentsList[0].type==16) type=9;
				if (m_param.m_presentsList[0].type==17) type=10;
				if (m_param.m_presentsList[0].type==18) type=12;
				if (m_param.m_presentsList[0].type==19) type=11;
				m_specialCord.Add(ThumbnailObject.createObject(GameParameter.createSpecialThumbnailPath(type), false));
				m_specialCord[0].setImageSize(55, 55);
				m_specialCord[0].m_button.m_active = false;
			} else if (m_param.m_presentsList[0].type == 20) {
				// Unlike the reward lists above, type 20 here has no id range check.
				m_specialCord.Add(ThumbnailObject.createObject(GameParameter.createPremiumPointItemThumbnailPath(m_param.m_presentsList[0].card_id), false));
				m_specialCord[0].setImageSize(55, 55);
				m_specialCord[0].m_button.m_active = false;
			} else {
				m_specialCord.Add(ThumbnailObject.createObject(GameParameter.getThumbnailPath(m_param.m_presentsList[0].card_id), false));
				m_specialCord[0].setImageSize(55, 55);
				m_specialCord[0].m_button.m_active = false;
			}

			j = 0;
			// The remaining presents from index 1 on add an icon with a count only for types 8, 9,
			// 13 and 11; other types add nothing here.
			for (int i = 1; i < m_param.m_presentsList.Count; i++) {
				// 迷子の仔虫.
				if (m_param.m_presentsList[i].type == 8) {
					m_specialCord2.Add(ThumbnailObject.createObject(GameParameter.createSpecialThumbnailPath(2), false));
					m_specialCord2[j].setImageSize(55, 55);
					m_specialCord2[j].addNumIcon(m_param.m_presentsList[i].value, false);
					m_specialCord2[j].m_button.m_active = false;
					j++;
				}
				// オレンジ仔虫.
				if (m_param.m_presentsList[i].type == 9) {
					m_specialCord2.Add(ThumbnailObject.createObject(GameParameter.createSpecialThumbnailPath(3), false));
					m_specialCord2[j].setImageSize(55, 55);
					m_specialCord2[j].addNumIcon(m_param.m_presentsList[i].value, false);
					m_specialCord2[j].m_button.m_active = false;
					j++;
				}
				// フレンド推薦.
				if (m_param.m_presentsList[i].type == 13) {
					m_specialCord2.Add(ThumbnailObject.createObject(GameParameter.createSpecialThumbnailPath(1), false));
					m_specialCord2[j].setImageSize(55, 55);
					m_specialCord2[j].addNumIcon(m_param.m_presentsList[i].value, false);
					m_specialCord2[j].m_button.m_active = false;
					j++;
				}
				// 虎徹の刃.
				if (m_param.m_presentsList[i].type == 11) {
					m_specialCord2.Add(ThumbnailObject.createObject(GameParameter.createSpecialThumbnailPath(4), false));
					m_specialCord2[j].setImageSize(55, 55);
					m_specialCord2[j].addNumIcon(m_param.m_presentsList[i].value, false);
					m_specialCord2[j].m_button.m_active = false;
					j++;
				}
			}
			// 特殊報酬が有れば専用エフェクト判定.
			if (m_specialCord.Count > 0 && m_param.m_win == 1) {
				long card_id = m_param.m_presentsList[0].card_id;
				long rarity = (long)PresentsList.PresentsObject.createObject(PresentsList.PresentData.createObject(m_param.m_presentsList[0])).m_rarity;
				if (m_param.m_presentsList[0].card_id > 120000000 && m_param.m_presentsList[0].card_id < 130000000) {
					rarity = 5;
				}
				m_resultAnimObj = new ResultAnimetionObject(card_id, (rarity >= 5) ? true : false);
				m_specialCord_effect_mode = true;
			}
		}
		
		// 戦力ユニット-
		m_leader_num = 0;
		// Counts the force entries flagged as leader.
		for (int i = 0; i < m_param.m_force.Count; i++) {
			if (m_param.m_force[i].leader == true) {
				m_leader_num++;
			}
		}
		
		// Fourteen level-up animations on sequence 66, one per force_pos slot, so draw_frame can
		// index them by thumbnail slot.
		for (int i = 0; i < 14; i++) {
			var lvup_anim = new SpriteAnimeObject();
			lvup_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/result.bytes");
			lvup_anim.ChangeSeq(66);
			m_lvup_list.Add(lvup_anim);
		}

		// Each force entry adds up to two thumbnails, unit (ship for entry 0, 110×55) then chara.
		// For non-tutorial entries the item ids are looked up in the user's save data; when a
		// lookup returns null, no thumbnail is added for that half. An id of "0" adds a
		// placeholder created with the second argument true.
		for (int i = 0; i < m_param.m_force.Count; i++) {
			if (m_param.m_force[i].tutorial == false) {
				if (i == 0) {
					ThumbnailObject thumbnail = null;
					if (m_param.m_force[i].unit_item_id != "0") {
						ShipData item_boat = GlobalDatas.m_userdata.searchItemIDShipSaveData(m_param.m_force[i].unit_item_id);
						if (item_boat != null) {
							thumbnail = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(item_boat.id, false), false);
							thumbnail.setImageSize(110, 55);
							thumbnail.addLvIcon(item_boat.level);
							thumbnail.m_button.m_touchSe = 1;
							m_thumbnailObj_force.Add(thumbnail);
						}
					} else if (m_param.m_force[i].unit_item_id == "0") {
						thumbnail = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(0, true), false);
						thumbnail.setImageSize(110, 55);
						thumbnail.m_button.m_touchSe = 1;
						m_thumbnailObj_force.Add(thumbnail);
					}
					if (m_param.m_force[i].chara_item_id != "0") {
						CharData item_char = GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_param.m_force[i].chara_item_id);
						if (item_char != null) {
							thumbnail = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(item_char.id, false), false);
							thumbnail.setImageSize(55, 55);
							thumbnail.addLvIcon(item_char.level);
							thumbnail.m_button.m_touchSe = 1;
							m_thumbnailObj_force.Add(thumbnail);
						}
					} else if (m_param.m_force[i].chara_item_id == "0") {
						thumbnail = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(0, true), false);
						thumbnail.setImageSize(55, 55);
						thumbnail.m_button.m_touchSe = 1;
						m_thumbnailObj_force.Add(thumbnail);
					}
				} else {
					ThumbnailObject thumbnail = null;
					if (m_param.m_force[i].unit_item_id != "0") {
						UnitData item_unit = GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_param.m_force[i].unit_item_id);
						if (item_unit != null) {
							thumbnail = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(item_unit.id, false), false);
							thumbnail.setImageSize(55, 55);
							thumbnail.addLvIcon(item_unit.level);
							thumbnail.m_button.m_touchSe = 1;
							m_thumbnailObj_force.Add(thumbnail);
						}
					} else if (m_param.m_force[i].unit_item_id == "0") {
						thumbnail = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(0, true), false);
						thumbnail.setImageSize(55, 55);
						thumbnail.m_button.m_touchSe = 1;
						m_thumbnailObj_force.Add(thumbnail);
					}
					if (m_param.m_force[i].chara_item_id != "0") {
						CharData item_char = GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_param.m_force[i].chara_item_id);
						if (item_char != null) {
							thumbnail = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(item_char.id, false), false);
							thumbnail.setImageSize(55, 55);
							thumbnail.addLvIcon(item_char.level);
							thumbnail.m_button.m_touchSe = 1;
							m_thumbnailObj_force.Add(thumbnail);
						}
					} else if (m_param.m_force[i].chara_item_id == "0") {
						thumbnail = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(0, true), false);
						thumbnail.setImageSize(55, 55);
						thumbnail.m_button.m_touchSe = 1;
						m_thumbnailObj_force.Add(thumbnail);
					}
				}
			} else {
				// Tutorial entries parse the item ids directly as card ids, take levels from the
				// force entry, and get no touch sound.
				if (i == 0) {
					ThumbnailObject thumbnail = null;
					if (m_param.m_force[i].unit_item_id != "0") {
						thumbnail = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(int.Parse(m_param.m_force[i].unit_item_id), false), false);
						thumbnail.setImageSize(110, 55);
						thumbnail.addLvIcon(m_param.m_force[i].unit_lv);
						m_thumbnailObj_force.Add(thumbnail);
					} else if (m_param.m_force[i].unit_item_id == "0") {
						thumbnail = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(0, true), false);
						thumbnail.setImageSize(110, 55);
						m_thumbnailObj_force.Add(thumbnail);
					}
					if (m_param.m_force[i].chara_item_id != "0") {
						thumbnail = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(int.Parse(m_param.m_force[i].chara_item_id), false), false);
						thumbnail.setImageSize(55, 55);
						thumbnail.addLvIcon(m_param.m_force[i].chara_lv);
						m_thumbnailObj_force.Add(thumbnail);
					} else if (m_param.m_force[i].chara_item_id == "0") {
						thumbnail = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(0, true), false);
						thumbnail.setImageSize(55, 55);
						m_thumbnailObj_force.Add(thumbnail);
					}
				} else {
					ThumbnailObject thumbnail = null;
					if (m_param.m_force[i].unit_item_id != "0") {
						thumbnail = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(int.Parse(m_param.m_force[i].unit_item_id), false), false);
						thumbnail.setImageSize(55, 55);
						thumbnail.addLvIcon(m_param.m_force[i].unit_lv);
						m_thumbnailObj_force.Add(thumbnail);
					} else if (m_param.m_force[i].unit_item_id == "0") {
						thumbnail = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(0, true), false);
						thumbnail.setImageSize(55, 55);
						m_thumbnailObj_force.Add(thumbnail);
					}
					if (m_param.m_force[i].chara_item_id != "0") {
						thumbnail = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(int.Parse(m_param.m_force[i].chara_item_id), false), false);
						thumbnail.setImageSize(55, 55);
						thumbnail.addLvIcon(m_param.m_force[i].chara_lv);
						m_thumbnailObj_force.Add(thumbnail);
					} else if (m_param.m_force[i].chara_item_id == "0") {
						thumbnail = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(0, true), false);
						thumbnail.setImageSize(55, 55);
						m_thumbnailObj_force.Add(thumbnail);
					}
				}
			}
		}
		
		// フレンド-
		if (m_param.m_friend != null && m_param.m_friend.Count > 0) {
			ThumbnailObject thumbnail;
			//ユニット-
			thumbnail = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(m_param.m_friend[0].unit_id, false), false);
			thumbnail.setImageSize(55,55);
			thumbnail.addLvIcon(m_param.m_friend[0].unit_lv);
			m_thumbnailObj_friend.Add(thumbnail);
			//キャラ-
			thumbnail = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(m_param.m_friend[0].chara_id, true), false);
			thumbnail.setImageSize(55,55);
			if (m_param.m_friend[0].chara_lv > 0) {
				thumbnail.addLvIcon(m_param.m_friend[0].chara_lv);
			}
			m_thumbnailObj_friend.Add(thumbnail);

			// キャラ - サブシート.
			if (m_param.m_friend[0].subseat_chara_id > 40000000 && m_param.m_friend[0].subseat_chara_id < 50000000) {
				thumbnail = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(m_param.m_friend[0].subseat_chara_id, false), false);
				thumbnail.setImageSize(55,55);
				m_thumbnailObj_friend.Add(thumbnail);
			}
		}
		
		// 失ったオプション-
		for (int i = 0; i < m_param.m_lost.Count; i++) {
			ThumbnailObject thumbnail;
			thumbnail = ThumbnailObject.createObject(GameParameter.createOptionPartThumbnailPath(m_param.m_lost[i].op_id, false), false);
			thumbnail.setImageSize(55,55);
			m_thumbnailObj_break_op.Add(thumbnail);
		}
		
		//ボタン生成-
		Func<short, float, IResTouchButton> create_sp_button = (short _index, float _x) =>
		{
			var sp_anim = new SpriteAnimeObject();
			sp_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/result.bytes");
			sp_anim.ChangeSeq(_index);
			var button = new IResTouchButton()
			{
				Width = 90,
				Height = 40,
			};
			button.setSpriteAnime(sp_anim, 0, 0, false, false);
			button.noTouchIndex = _index;
			button.onTouchIndex = _index;
			button.Pos = new Vector3(_x, 405, 0);
			button.m_touchSe = 1;
			return button;
		};
		// Replay button, sequence 26, at x 470.
		m_botton_2 = create_sp_button(26, 470);

		// After a random event win, button 1 moves to x 480 and the replay button is disabled, and
		// draw hides it too. On a loss, button 1 sits at x 350 and replay stays usable. Other
		// quests put button 1 (sequence 25) at x 340.
		if (m_isRandomEvent) {
			if (m_param.m_win == 1) {
				m_botton_1 = create_sp_button(82, 480);
				m_botton_2.m_active = false;
			} else {
				m_botton_1 = create_sp_button(82, 350);
				m_botton_2.m_active = true;
			}
		} else {
			m_botton_1 = create_sp_button(25, 340);
		}
		
		// Home button, sequence 24, at x 600.
		m_botton_3 = create_sp_button(24, 600);
		
		if (m_isProgressiveEvent || m_isBuildingEvent) {
			// Remuneration button at x 210, only for progressive and building events.
			m_remunerationBotton = create_sp_button(27, 210);
		}

		// アニメーション設定.
		
		m_animIndex = 0;

		m_animList.Clear();
		
		m_effect_mode = 0;
		
		// Running y inside the frame. Each row is placed at this value, and the value is then
		// advanced by the row's height. For example, a win with a clear time and no optional rows
		// gives economy 5, time 50, main reward 95, force 195, and a final height of 430, or 530
		// if options were lost.
		var current_height = 5;

		//economy
		Re_Cap_Exp_text1.text = (m_param.m_info.capital + (m_param.m_silver_container_capital)).ToString();
		Re_Cap_Exp_text2.text = m_param.m_info.exp.ToString();
		// Each row follows the same pattern. An anime object is placed at x 735, off-screen, and a
		// trans animation moves it from x 720 to x 15 at the row's y between key times 0 and 30.
		// AnimObj records the y and height that main uses for auto-scroll.
		Re_Cap_Exp = new IRes_AnimeObject(new IRes.Math.Vector3(735, current_height,  0), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new Color(1f, 1f, 1f, 1f), 3, 1f, true);
		var transAnim = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1.0f, Re_Cap_Exp, 0, new float[] { 0 ,30}, new Vector3[] { new Vector3(720, 5,  0), new Vector3(15, current_height,  0) });
		m_animList.Add(new AnimObj(transAnim, transAnim.target.pos.y, 45));
		current_height+=45;

		// ガチャポイント.
		if (m_getPointBackground != null) {
			// Gained-point row, 45 high, present only when init built the point objects.
			transAnim = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1.0f, m_getPointBackground, 0, new float[] { 0 ,30}, new Vector3[] { new Vector3(720, current_height,  0), new Vector3(15, current_height,  0) });
			m_animList.Add(new AnimObj(transAnim, transAnim.target.pos.y, 45));
			current_height+=45;
		}
		
		// タイム-
		if (m_param.m_win == 1 && m_param.m_clearTime != null) {
			// The time is truncated to hundredths: 12.345 seconds becomes 1234 and is shown as
			// 12.34 with the seconds suffix.
			int clear_time = (int)(m_param.m_clearTime.time * 100);
			Re_Time_text1.text = ((float)clear_time / 100f) + "秒";
			Re_Time = new IRes_AnimeObject(new IRes.Math.Vector3(735, current_height, 0), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new Color(1f, 1f, 1f, 1f), 3, 1f, true);
			transAnim = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1.0f, Re_Time, 0, new float[] { 0 ,30}, new Vector3[] { new Vector3(720, current_height,  0), new Vector3(15, current_height,  0) });
			m_animList.Add(new AnimObj(transAnim, transAnim.target.pos.y, 45));
			current_height+=45;
		}

		// First報酬.
		if (m_param.m_win == 1) {
			// First-clear reward row, 100 high, only when there is at least one reward.
			if (m_param.m_first_clear_reward.Count >= 1) {
				Re_first = new IRes_AnimeObject(new IRes.Math.Vector3(735, current_height,  0), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new Color(1f, 1f, 1f, 1f), 4, 1f, true);
				transAnim = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1.0f, Re_first, 0, new float[] { 0 ,30}, new Vector3[] { new Vector3(720, current_height,  0), new Vector3(15, current_height,  0) });
				m_animList.Add(new AnimObj(transAnim, transAnim.target.pos.y, 100));
				current_height+=100;
			}

			// No Continue報酬.
			if (m_param.m_no_continue_clear_reward.Count >= 1) {
				Re_no_con = new IRes_AnimeObject(new IRes.Math.Vector3(735, current_height,  0), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new Color(1f, 1f, 1f, 1f), 4, 1f, true);
				transAnim = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1.0f, Re_no_con, 0, new float[] { 0 ,30}, new Vector3[] { new Vector3(720, current_height,  0), new Vector3(15, current_height,  0) });
				m_animList.Add(new AnimObj(transAnim, transAnim.target.pos.y, 100));
				current_height +=100;
			}
			
			// 推奨報酬.
			Re_Booty = new IRes_AnimeObject(new IRes.Math.Vector3(735, current_height,  0), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new Color(1f, 1f, 1f, 1f), 4, 1f, true);
			transAnim = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1.0f, Re_Booty, 0, new float[] { 0 ,30}, new Vector3[] { new Vector3(720, current_height,  0), new Vector3(15, current_height,  0) });
			// The main reward row is marked with type 6. When it finishes sliding in, main starts
			// the container window reveal.
			m_animList.Add(new AnimObj(transAnim, transAnim.target.pos.y, 100, 6));
			current_height+=100;
			
			// 勝利アニメーション-
			m_victory_anim = new SpriteAnimeObject();
			m_victory_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/result.bytes");
			m_victory_anim.ChangeSeq(67);
			m_victory_anim.m_speed = 1.5f;

			// 追加報酬アニメーション (迷子の仔虫等)
			if (m_specialCord2.Count > 0) {
				Re_Booty2 = new IRes_AnimeObject(new IRes.Math.Vector3(735, current_height,  0), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new Color(1f, 1f, 1f, 1f), 4, 1f, true);
				transAnim = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1.0f, Re_Booty2, 0, new float[] { 0 ,30}, new Vector3[] { new Vector3(720, current_height,  0), new Vector3(15, current_height,  0) });
				m_animList.Add(new AnimObj(transAnim, transAnim.target.pos.y, 100));
				current_height +=100;
			}

		} else {
			// A loss switches the result banner to sequence 2 and starts at stage 1, skipping the
			// win animation and every reward row.
			Re_Result.anim.ChangeSeq(2);
			m_effect_mode = (1);
		}

		// 戦力ユニット-
		Re_Force = new IRes_AnimeObject(new IRes.Math.Vector3(735, current_height,  0), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new Color(1f, 1f, 1f, 1f), 6, 1f, true);
		transAnim = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1.0f, Re_Force, 0, new float[] { 0 ,30}, new Vector3[] { new Vector3(720, current_height,  0), new Vector3(15, current_height,  0) });
		// The force row records a height of 225 for the scroll check, while the next row starts
		// 235 lower.
		m_animList.Add(new AnimObj(transAnim, transAnim.target.pos.y, 225));
		current_height+=235;

		// フレンド-
		if (m_param.m_friend != null && m_param.m_friend.Count > 0) {
			// The friend panel shares the force row's area at force y plus 103 and slides in from
			// x -720. It is recorded with height 0 and does not advance current_height.
			Re_Friend = new IRes_AnimeObject(new IRes.Math.Vector3(-705, Re_Force.pos.y+103,  0), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new Color(1f, 1f, 1f, 1f), 5, 1f, true);
			transAnim = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1.0f, Re_Friend, 0, new float[] { 0 ,30}, new Vector3[] { new Vector3(-720, Re_Force.pos.y+103,  0), new Vector3(15, Re_Force.pos.y+103,  0) });
			m_animList.Add(new AnimObj(transAnim, transAnim.target.pos.y, 0));
		}

		// 失ったオプション-
		if (m_param.m_lost.Count > 0) {
			// Lost option row, 100 high, only when options were lost.
			Re_Break_Op = new IRes_AnimeObject(new IRes.Math.Vector3(735, current_height,  0), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new Color(1f, 1f, 1f, 1f), 4, 1f, true);
			transAnim = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1.0f, Re_Break_Op, 0, new float[] { 0 ,30}, new Vector3[] { new Vector3(720, current_height,  0), new Vector3(15, current_height,  0) });
			m_animList.Add(new AnimObj(transAnim, transAnim.target.pos.y, 100));
			current_height+=100;
		}
		
		// 実態生成
		m_frame.m_pos.set(0, 55, 0);
		m_frame.setWindowSize(720, 350, 720, current_height);
		m_frame.addObject(new IResCallBackObject(main_frame, draw_frame));
		m_frame.drawBackSprite = false;
		m_frame.drawScrollBerHeight = false;
		m_frame.drawScrollBerWidth = false;

		// The GJ count is shown as two digit sprites at sequence 55 plus the digit: 23 gives
		// sequences 57 and 58. For a count of 7 the tens digit is 0, so Re_GJ_zyuu is set to null
		// and every later use checks for that.
		if (m_get_gj_item_id != 0 && m_get_gj_item_num > 0 && m_param.m_friend != null && m_param.m_friend.Count > 0) {
			int ten = m_get_gj_item_num / 10;
			int one = m_get_gj_item_num % 10;
			if (ten == 0) {
				Re_GJ_zyuu = null;
			} else {
				Re_GJ_zyuu.anim.ChangeSeq((short)(55 + ten));
			}
			Re_GJ_iti.anim.ChangeSeq((short)(55 + one));
			// The width comes from getStringSafeSize_Width with 11 as the size and 190 as the
			// limit.
			Re_GJ_text.font.x = (IRes2DManager.getStringSafeSize_Width("フレンドにＧＪしました！", 11f, 190));
		}
		
		//貴族決戦キャンペーン
		if (m_param.m_exp_campaign == true) {
			m_campaign_anim = new SpriteAnimeObject();
			m_campaign_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/campaign07.bytes");
			m_campaign_anim.ChangeSeq(0);
			m_campaign_anim.m_pos = new Vector3(0, 407, 0);
		}

		// Roots are assigned after the rows above were replaced, so the children attach to the new
		// objects. Each child's position is an offset from its root, so it follows that row's
		// slide-in.
		Re_StageInfo.root = Result;
		Re_Result.root = Result;
		Re_Cap_Exp.root = Result;
		Re_Cap_Exp_2.root = Re_Cap_Exp;
		Re_Cap_Exp_1.root = Re_Cap_Exp;
		Re_Cap_Exp_2_1.root = Re_Cap_Exp_2;
		Re_Cap_Exp_Bonce_1.root = Re_Cap_Exp;
		Re_Cap_Exp_Bonce_2.root = Re_Cap_Exp;
		if (m_getPointBackground != null) {
			m_getPointBackground.root = Result;
			m_getPointLabel.root = m_getPointBackground;
			m_getPointText.root = m_getPointBackground;

			if (m_totalPointBackground != null) {
				m_totalPointBackground.root = m_getPointBackground;
				m_totalPointLabel.root = m_totalPointBackground;
				// This x of 595 is 315 (the total background) plus 280 (the gained text's offset),
				// so rooting under the gained background puts it inside the second half.
				m_totalPointText.root = m_getPointBackground;
			}
		}

		Re_Booty.root = Result;
		Re_BOTTON.root = Result;
		Re_Booty_1.root = Re_Booty;
		Re_first.root = Result;
		Re_first_1.root = Re_first;
		Re_no_con.root = Result;
		Re_no_con_1.root = Re_no_con;
		Re_Force.root = Result;
		Re_Force_3.root = Re_Force;
		Re_Force_4.root = Re_Force;
		Re_Force_10.root = Re_Force;
		Re_Force_6.root = Re_Force;
		Re_Force_5.root = Re_Force;
		Re_Force_2.root = Re_Force;
		Re_Force_1.root = Re_Force;
		Re_Force_0.root = Re_Force;
		Re_Friend_1.root = Re_Friend;
		Re_Friend.root = Result;
		Re_Friend_2_3.root = Re_Friend;
		Re_Cap_Exp_text1.root = Re_Cap_Exp;
		Re_Cap_Exp_text2.root = Re_Cap_Exp;
		Re_Break_Op_1.root = Re_Break_Op;
		Re_Break_Op.root = Result;
		Re_Time.root = Result;
		Re_Time_text1.root = Re_Time;
		Re_Time_1.root = Re_Time;
		Re_Force_1_1.root = Re_Force_1;
		Re_Force_5_1.root = Re_Force_5;
		Re_Force_6_1.root = Re_Force_6;
		Re_Force_3_1.root = Re_Force_3;
		Re_Force_2_1.root = Re_Force_2;
		Re_Force_4_1.root = Re_Force_4;
		Re_Force_0_1.root = Re_Force_0;
		Re_Booty2.root = Result;
		Re_Booty2_1.root = Re_Booty2;
		// The GJ notice hangs under the force row, so it moves with that row.
		Re_GJ_base.root = Re_Force;
		Re_GJ_text.root = Re_GJ_base;
		Re_GJ_icon.root = Re_GJ_base;
		Re_GJ_pulas.root = Re_GJ_base;
		if (Re_GJ_zyuu != null) {
			Re_GJ_zyuu.root = Re_GJ_base;
		}
		Re_GJ_iti.root = Re_GJ_base;
		Re_GJ_get.root = Re_GJ_base;
	}

	/// <summary>
	/// メイン処理
	/// </summary>
	public override void main(IResInput input)
	{
		// While any request is running, main does nothing until the request's callback clears its
		// flag.
		if (m_friend_request_connect) {
			return;
		}
		if (m_raidboss_connect) {
			return;
		}
		if (m_loadsavedata_connect) {
			return;
		}
		// Consumed once, so NextSceneTo runs on a single frame.
		if (m_raidboss_skip_scene) {
			m_raidboss_skip_scene = false;
			NextSceneTo();
			return;
		}
		// The special effect has priority and takes the whole frame until it reports its end,
		// which also clears the effect flag used by draw and skip.
		if (m_resultAnimObj != null) {
			m_resultAnimObj.main(input);
			if (m_resultAnimObj.isEnd()) {
				m_resultAnimObj = null;
				m_specialCord_effect_mode = false;
			}
			return;
		}
		// Only the end is checked here; draw advances the animation. Its end moves the screen to
		// stage 1.
		if (m_victory_anim != null) {
			if (m_victory_anim.isEnd()) {
				m_victory_anim = null;
				m_effect_mode = (1);
			}
			return;
		}
		// Once the press animation ends, a win on the quest, replay or home buttons first starts
		// the ticket and raid boss check requests, and the callbacks decide the next scene. A
		// loss, and the remuneration button in every case, go straight to NextSceneTo.
		if (m_botton_anim != null) {
			if (m_botton_anim.isEnd()) {
				m_botton_anim = null;
				
				Action next_call = () => {
					
					if (m_param.m_win == 1) {
						m_raidboss_connect = true;
						MenuScene.m_instance.connectStart(new NetworkThreadObject[]{
							LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND,null,false, string.Empty),
							createRaidBossCheckThread(false)
						});
					} else {
						NextSceneTo();
					}
				};
				
				switch (m_buttonKind) {
				case ButtonKind.QuestSelect:
					//次のクエストへ押下.
					next_call();
					break;
				case ButtonKind.PlayAgainQuest:
					//再戦へ押下.
					next_call();
					break;
				case ButtonKind.GoToHome:
					//HOMEへ押下.
					next_call();
					break;
				case ButtonKind.Remuneration:
					//報水箱へ押下.
					NextSceneTo();
					break;
				}
			}
			return;
		}

		
		// スキップ.
		if (m_skip_push.isTouchUp(input)) {
			// Skip works only in stage 1 with no special effect. It finishes every row in one call
			// and marks all container reveals as done.
			if (m_effect_mode == 1) {
				// Skip=>1.
				if (!m_specialCord_effect_mode) {
					if (m_resultAnimObj == null) {
						skipMode_secondHalf();

						// ハロ2機目スキップ対応.
						if (m_containerWindowObj != null) {
							m_containerWindowObj.skipEffectEnd();
						}
					}
				}
			}
		}

		
		// origin.
		if (m_effect_mode == 1) {
			// While the container window reveals, stage 1 waits and ends the wait when the window
			// sets m_effect_end.
			if (m_container_effect_mode == true && m_containerWindowObj != null) {
				if (m_containerWindowObj.m_effect_end) {
					m_container_effect_mode = false;
				}
				return;
			}
			
			// An active scroll takes the whole frame, so a row starts sliding only after the
			// previous scroll has finished.
			if (frame_scroll_move()) {
				return;
			}
			
			// Advances the current row. When it ends, its mode is set to 1 and the main reward row
			// (type 6) starts the container reveal. If the next row's bottom lies below the
			// visible bottom (350 plus the scroll), a scroll by the difference is requested: a row
			// at 430 with height 100 and scroll 0 needs 180.
			if (m_animList.Count > 0 && m_animIndex < m_animList.Count) {
				m_animList[m_animIndex].m_obj.update();
				if (m_animList[m_animIndex].m_obj.isEnd()) {
					
					m_animList[m_animIndex].m_obj.mode = (1);
					
					if (m_animList[m_animIndex].type == 6) {
						if (m_containerWindowObj != null) {
							m_containerWindowObj.m_play_start = true;
							m_container_effect_mode = true;
						}
					}
					
					m_animIndex++;
					
					if (m_animList.Count > m_animIndex && (m_animList[m_animIndex].m_pos_y + m_animList[m_animIndex].m_size_y) > (350 + m_frame.m_scroll.y)) {
						m_scroll_offset = (m_animList[m_animIndex].m_pos_y + m_animList[m_animIndex].m_size_y) - (350 + (m_frame.m_scroll.y));
						m_scroll_mode = (1);
					}
				}
			} else {
				// With every row shown, the content height is cut to the current scroll plus 350,
				// and the screen enters stage 2.
				m_frame.setWindowSize(720, 350, 720, m_frame.m_scroll.y + 350);
				m_animIndex = 0;
				m_effect_mode = (2);
			}
		}
		
		// Detail viewers are modal: while one is open it gets all input and nothing below runs.
		if (m_detaileObj3 != null)
		{
			m_detaileObj3.exec(input, false);
			if (m_detaileObj3.endCheck())
			{
				m_detaileObj3 = null;
				return;
			}
			return;
		}
		if (m_detaileObj4 != null)
		{
			m_detaileObj4.exec(input, false);
			if (m_detaileObj4.endCheck())
			{
				m_detaileObj4 = null;
				return;
			}
			return;
		}






		if (m_effect_mode == 2)//origin.
		{
			if (m_caution_obj_flag) return;

			// Shown once for the first hard mode win. The count shown is the gold tickets held
			// plus the value of the first present with id 60000003, capped at 999.
			if (m_param.m_firsttime_hardmode_win) {
				m_param.m_firsttime_hardmode_win = false;
				int now_gold_ticket = 0;
				int add_gold_ticket = 0;
				if (m_param.m_presentsList != null) {
					for (int i=0; i<m_param.m_presentsList.Count; i++) {
						if (m_param.m_presentsList[i].card_id == 60000003) {
							add_gold_ticket = m_param.m_presentsList[i].value;
							break;
						}
					}
				}
				now_gold_ticket = GlobalDatas.m_userdata.m_gold_ticket + add_gold_ticket;
				if (now_gold_ticket >= 999) {
					now_gold_ticket = 999;
				}

				IResFontSystem.IResStringData[] messege = new IResFontSystem.IResStringData[]
				{
					GameParameter.T("HARD MODE初クリア！\n", 1f, Color.white),
					GameParameter.T("ゴールドガシャ券", 1f, Color.white),
					GameParameter.T(add_gold_ticket+"枚", 1f, Color.yellow),
					GameParameter.T("獲得！\n", 1f, Color.white),
					GameParameter.T("所持枚数：", 1f, Color.white),
					GameParameter.T(now_gold_ticket+"\n", 1f, Color.yellow),
					GameParameter.T("\n", 1f, Color.white),
					GameParameter.T("※所持枚数が"+(short)999+"枚を超えた場合、\n", 1f, Color.red),
					GameParameter.T("受け取りBOXへ送られます。", 1f, Color.red),
				};
				
				// The flag blocks stage 2 until the dialog's close callback clears it.
				m_caution_obj_flag = true;
				CautionObjectOk.createAddObject(
					() => {
						MenuScene.m_instance.m_cautionObject = null;
						m_caution_obj_flag = false;
					}
					, messege);


				return;
			}

			// A guest friend is offered a friend application once, and only while the player's
			// friend count is below the maximum. Confirming starts the request; closing clears the
			// dialog.
			if (m_param.m_friend != null && m_param.m_friend.Count > 0 && m_param.m_friend[0].guest == 1 && GlobalDatas.m_userdata.m_friend_max > GlobalDatas.m_userdata.m_friend_num) {
				m_param.m_friend[0].guest = 0;
				
				IResFontSystem.IResStringData[] messege = new IResFontSystem.IResStringData[]
				{
					GameParameter.T(m_param.m_friend[0].name, 1f, Color.yellow),
					GameParameter.T("さんに\n", 1f, Color.white),
					GameParameter.T("フレンド申請しますか？\n", 1f, Color.white),
					GameParameter.T("\n\n\nフレンド申請承認から７日後にゲット！", 1f, Color.yellow),
				};
				
				m_caution_obj_flag = true;
				CautionObjectOk2.createAddObject(
					() => {
						m_friend_request_connect = true;
						MenuScene.m_instance.connectStart(new NetworkThreadObject[]{
							LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, null, false, string.Empty),
							createfriendRequestThread(false)
						});
					},() => {
						MenuScene.m_instance.m_cautionObject = null;
						m_caution_obj_flag = false;
					}
					, messege, m_request_item_id, m_request_item_num, m_param.m_friend[0].wakaba, false);

				return;
			}
			
			{
				
				// A press starts the button's animation at its position and records the kind. If
				// several buttons report a touch-up on the same frame, the last one wins.
				Action<ButtonKind, short, Vector3> create_button_anim = delegate(ButtonKind _buttonKind, short _animationIndex, Vector3 _position) {
					m_botton_anim = new SpriteAnimeObject();
					m_botton_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/result.bytes");
					m_botton_anim.ChangeSeq(_animationIndex);
					m_botton_anim.m_pos.Set(_position.x, _position.y, 0);
					m_buttonKind = _buttonKind;
				};

				if (m_botton_1.isTouchUp(input)) {
					if(m_isRandomEvent){
						create_button_anim(ButtonKind.QuestSelect, 28, m_botton_1.Pos);
					}else{
						create_button_anim(ButtonKind.QuestSelect, 29, m_botton_1.Pos);
					}
				}
				if (m_botton_2.isTouchUp(input)) {
					create_button_anim(ButtonKind.PlayAgainQuest, 29, m_botton_2.Pos);
				}
				if (m_botton_3.isTouchUp(input)) {
					create_button_anim(ButtonKind.GoToHome, 28, m_botton_3.Pos);
				}
				if (m_remunerationBotton != null && m_remunerationBotton.isTouchUp(input)) {
					create_button_anim(ButtonKind.Remuneration, 29, m_remunerationBotton.Pos);
				}
				
			}

			// Frame input, which includes main_frame's long-press details, runs only in stage 2.
			m_frame.main(input);
		}

		// Every layout object is updated on each frame that reaches here; the GJ objects only when
		// the GJ row applies.
		Re_StageInfo.main(null);
		Re_Result.main(null);
		Re_Cap_Exp.main(null);
		Re_Cap_Exp_2.main(null);
		Re_Cap_Exp_1.main(null);
		Re_Cap_Exp_2_1.main(null);
		Re_Cap_Exp_Bonce_1.main(null);
		Re_Cap_Exp_Bonce_2.main(null);
		if (m_getPointBackground != null) {
			m_getPointBackground.main(null);
			m_getPointLabel.main(null);
			m_getPointText.main(null);

			if (m_totalPointBackground != null) {
				m_totalPointBackground.main(null);
				m_totalPointLabel.main(null);
				m_totalPointText.main(null);
			}
		}
		Re_Booty.main(null);
		Re_BOTTON.main(null);
		Re_Booty_1.main(null);
		Re_first.main(null);
		Re_first_1.main(null);
		Re_no_con.main(null);
		Re_no_con_1.main(null);
		Re_Force.main(null);
		Re_Force_3.main(null);
		Re_Force_4.main(null);
		Re_Force_10.main(null);
		Re_Force_6.main(null);
		Re_Force_5.main(null);
		Re_Time.main(null);
		Re_Force_2.main(null);
		Re_Force_1.main(null);
		Re_Force_0.main(null);
		Re_Friend.main(null);
		Re_Time_1.main(null);
		Re_Friend_1.main(null);
		Re_Friend_2_3.main(null);
		Re_Break_Op.main(null);
		Re_Break_Op_1.main(null);
		Re_Force_1_1.main(null);
		Re_Force_5_1.main(null);
		Re_Force_6_1.main(null);
		Re_Force_3_1.main(null);
		Re_Force_2_1.main(null);
		Re_Force_4_1.main(null);
		Re_Force_0_1.main(null);
		Re_Booty2.main(null);
		Re_Booty2_1.main(null);
		if (m_get_gj_item_id != 0 && m_get_gj_item_num > 0 && m_param.m_friend != null && m_param.m_friend.Count > 0) {
			Re_GJ_base.main(null);
			Re_GJ_icon.main(null);
			Re_GJ_pulas.main(null);
			if (Re_GJ_zyuu != null) {
				Re_GJ_zyuu.main(null);
			}
			Re_GJ_iti.main(null);
			Re_GJ_get.main(null);
		}
	}

	public override void fiexdMain()
	{
	}
	
	/// <summary>
	/// 描画
	/// </summary>
	public override void draw()
	{
		// While the special reward effect is shown, it replaces the whole screen.
		if (m_specialCord_effect_mode) {
			if (m_resultAnimObj != null) {
				m_resultAnimObj.draw();
				return;
			}
		}
		//背景
		IRes2DManager.drawSprite(GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png", 0, 0, 720, 480, 0.0f, IRes.Math.Matrix44.identity(), 1f, 1f, 1f, 1f, 0f, 0f, 1f, 1f);
		//クエスト名
		float x_size = IRes2DManager.getStringSafeSize_Width("クエスト " + int.Parse(m_param.m_info.id) % 1000, 10f, 70);
		// The quest number is the id modulo 1000, so "83012" is shown as 12.
		IRes2DManager.drawText("クエスト " + int.Parse(m_param.m_info.id) % 1000, 320f, 20f + 5f, 0, new UnityEngine.Color(1f, 1f, 1f, 1f), x_size, 10f, UnityEngine.TextAnchor.UpperCenter);
		//クエスト名
		x_size = IRes2DManager.getStringSafeSize_Width(m_param.m_info.name, 10f, 320);
		IRes2DManager.drawText(m_param.m_info.name, 385f, 20f + 5f, 0, new UnityEngine.Color(1f, 1f, 1f, 1f), x_size, 10f, UnityEngine.TextAnchor.UpperLeft);
		Re_StageInfo.draw();
		// The result banner is hidden during stage 0.
		if (m_effect_mode != 0) {
			Re_Result.draw();
		}
		Re_BOTTON.draw();
		m_botton_1.draw();
		// Matches init: after a random event win the replay button is not drawn.
		if (m_isRandomEvent && m_param.m_win == 1) {
			// ランダムイベント成功時は再戦が無い.
		} else {
			m_botton_2.draw();
		}
		m_botton_3.draw();
		if (m_remunerationBotton != null) {
			m_remunerationBotton.draw();
		}
		// Drawing the frame calls draw_frame for the scrolling content.
		m_frame.draw();
		if (m_victory_anim != null) {
			// The win animation is advanced here, in draw; main only checks whether it has ended.
			m_victory_anim.Update();
			m_victory_anim.Draw();
		}
		if (m_botton_anim != null) {
			m_botton_anim.Update();
			m_botton_anim.Draw();
		}
		if (m_detaileObj3 != null)
		{
			m_detaileObj3.draw(0);
		}
		if (m_detaileObj4 != null)
		{
			m_detaileObj4.draw();
		}
		//貴族決戦エフェクト
		if (m_param.m_exp_campaign == true && m_campaign_anim != null) {
			m_campaign_anim.Update();
			m_campaign_anim.Draw();
		}
	}

	/// <summary>
	/// 終了処理
	/// </summary>
	public override void exit()
	{
		// Clears SpriteAnimetion when the scene exits.
		SpriteAnimetion.clear();
	}

	public override bool isDrawGuide()
	{
		return false;
	}
	
	/// <summary>
	/// Opens a detail view on a long touch (threshold 20) once the screen is in stage 2. Each
	/// thumbnail's list index is used to read the id from the matching source list. Only the first
	/// thumbnail hit in a frame is handled.
	/// </summary>
	public int main_frame(IResInput input)
	{
		if (m_effect_mode >= 2) {
			for (int j = 0; j < m_firstRewardCord.Count; j++) {
				if (m_firstRewardCord[j].isLongTouchUp(input, 20)) {
					long tmp_id = m_param.m_first_clear_reward[j].card_id;
					setDataileObj(0, tmp_id.ToString());
					return 0;
				}
			}
			for (int j = 0; j < m_noContinueRewardCord.Count; j++) {
				if (m_noContinueRewardCord[j].isLongTouchUp(input, 20)) {
					long tmp_id = m_param.m_no_continue_clear_reward[j].card_id;
					setDataileObj(0, tmp_id.ToString());
					return 0;
				}
			}
		}
		if (m_effect_mode >= 2) {
			if (m_specialCord[0].isLongTouchUp(input, 20)) {
				long tmp_id = m_param.m_presentsList[0].card_id;
				setDataileObj(0, tmp_id.ToString());
				return 0;
			}
		}
		if (m_effect_mode >= 2) {
			for (int i = 0; i < m_thumbnailObj_force.Count; i++) {
				if (m_thumbnailObj_force[i].isLongTouchUp(input, 20)) {
					int selectnum = 0;
					// Maps the slot to its force entry, which is the same as i / 2: slot 5 is
					// entry 2. Even slots open the unit, odd slots the chara.
					if (i == 0 || i == 1) selectnum = 0;
					if (i == 2 || i == 3) selectnum = 1;
					if (i == 4 || i == 5) selectnum = 2;
					if (i == 6 || i == 7) selectnum = 3;
					if (i == 8 || i == 9) selectnum = 4;
					if (i == 10 || i == 11) selectnum = 5;
					if (i == 12 || i == 13) selectnum = 6;
					string tmp_id = (i % 2 == 0 ? m_param.m_force[selectnum].unit_item_id : m_param.m_force[selectnum].chara_item_id);
					setDataileObj(1, tmp_id);
					return 0;
				}
			}
		}
		if (m_effect_mode >= 2) {
			if (m_containerWindowObj != null) {
				long tmp_id = 0;
				// This returns 0 when nothing was pressed, and 0 matches none of setDataileObj's
				// ranges, so no view opens.
				tmp_id = m_containerWindowObj.main(input);
				setDataileObj(0, tmp_id.ToString());
			}
		}
		return 0;
	}
	public void draw_frame(IRes.Math.Vector3 pos)
	{
		Re_Cap_Exp.draw();
		Re_Cap_Exp_2.draw();
		Re_Cap_Exp_1.draw();
		Re_Cap_Exp_2_1.draw();
		// The bonus overlays are drawn only when m_gbreak is set.
		if (m_param.m_gbreak) {
			Re_Cap_Exp_Bonce_1.draw();
			Re_Cap_Exp_Bonce_2.draw();
		}
		Re_Booty.draw();
		Re_Booty_1.draw();
		Re_Booty2.draw();
		Re_Booty2_1.draw();
		Re_first.draw();
		Re_first_1.draw();
		Re_no_con.draw();
		Re_no_con_1.draw();
		Re_Force.draw();
		Re_Force_3.draw();
		Re_Force_4.draw();
		Re_Force_10.draw();
		Re_Force_6.draw();
		Re_Force_5.draw();
		Re_Time.draw();
		Re_Time_text1.draw();
		Re_Force_2.draw();
		Re_Force_1.draw();
		Re_Force_0.draw();
		Re_Time_1.draw();
		Re_Cap_Exp_text1.draw();
		Re_Cap_Exp_text2.draw();
		Re_Break_Op.draw();
		Re_Break_Op_1.draw();
		if (m_get_gj_item_id != 0 && m_get_gj_item_num > 0 && m_param.m_friend != null && m_param.m_friend.Count > 0) {
			Re_GJ_base.draw();
			Re_GJ_text.draw();
			Re_GJ_icon.draw();
			Re_GJ_pulas.draw();
			if (Re_GJ_zyuu != null) {
				Re_GJ_zyuu.draw();
			}
			Re_GJ_iti.draw();
			Re_GJ_get.draw();
		}
		
		if (m_getPointBackground != null) {
			m_getPointBackground.draw();
			m_getPointLabel.draw();
			m_getPointText.draw();

			if (m_totalPointBackground != null) {
				m_totalPointBackground.draw();
				m_totalPointLabel.draw();
				m_totalPointText.draw();
			}
		}

		// First報酬.
		for (int i = 0; i < m_firstRewardCord.Count; i++) {
			// Reward icons sit at the row position plus (100, 15) and step 60 per icon; ship icons
			// are moved 13.75 lower.
			m_firstRewardCord[i].m_pos.Set(Re_first.pos.x + reward_pos[0].x + 60 * i, Re_first.pos.y + reward_pos[0].y + (m_firstRewardCord[i].getisShip() ? 13.75f : 0));
			m_firstRewardCord[i].draw();
			m_firstRewardCord[i].drawIcon();
		}

		// No Continue報酬.
		for (int i = 0; i < m_noContinueRewardCord.Count; i++) {
			m_noContinueRewardCord[i].m_pos.Set(Re_no_con.pos.x + reward_pos[0].x + 60 * i, Re_no_con.pos.y + reward_pos[0].y + (m_noContinueRewardCord[i].getisShip() ? 13.75f : 0));
			m_noContinueRewardCord[i].draw();
			m_noContinueRewardCord[i].drawIcon();
		}

		// 推奨報酬-
		for (int i = 0; i < m_specialCord.Count; i++) {
			m_specialCord[i].m_pos.Set(Re_Booty.pos.x + reward_pos[0].x + 60 * i, Re_Booty.pos.y + reward_pos[0].y + (m_specialCord[i].getisShip() ? 13.75f : 0));
			m_specialCord[i].draw();
		}

		// Containerウインドウ.
		if (m_containerWindowObj != null) {
			// Container slots are placed from the main reward row on every frame, starting 160
			// right of it, after the main reward icon at 100.
			m_containerWindowObj.update(Re_Booty.pos);
			m_containerWindowObj.draw(0);
		}
		

		// 追加報酬アイコン.
		for (int i = 0; i < m_specialCord2.Count; i++) {
			m_specialCord2[i].m_pos.Set(Re_Booty2.pos.x + reward_pos[0].x + 60 * i, Re_Booty2.pos.y + reward_pos[0].y);
			m_specialCord2[i].draw();
			m_specialCord2[i].drawIcon();
		}

		// 戦力ユニットアイコン-
		for (int i = 0; i < m_thumbnailObj_force.Count; i++) {
			// Each slot draws its level-up mark 40 below the slot. Even slots check the unit flag
			// and odd slots the chara flag. Slot 0 is moved 30 right because of its wider ship
			// image.
			m_thumbnailObj_force[i].m_pos.Set(Re_Force.pos.x + force_pos[i].x, Re_Force.pos.y + force_pos[i].y);
			m_thumbnailObj_force[i].draw();
			m_thumbnailObj_force[i].drawIcon();
			//Lv.UP
			int selectnum = 0;
			if(i==0 || i==1) selectnum=0;
			if(i==2 || i==3) selectnum=1;
			if(i==4 || i==5) selectnum=2;
			if(i==6 || i==7) selectnum=3;
			if(i==8 || i==9) selectnum=4;
			if(i==10 || i==11) selectnum=5;
			if(i==12 || i==13) selectnum=6;
			
			if(i%2 == 0 && m_param.m_force[selectnum].unit_lv_up){
				m_lvup_list[i].m_pos.Set(Re_Force.pos.x + force_pos[i].x+(i == 0 ? SPEED : 0), Re_Force.pos.y + force_pos[i].y+40, 0);
				m_lvup_list[i].Update();
				m_lvup_list[i].Draw();
			}
			if(i%2 != 0 && m_param.m_force[selectnum].chara_lv_up){
				m_lvup_list[i].m_pos.Set(Re_Force.pos.x + force_pos[i].x+(i == 0 ? SPEED : 0), Re_Force.pos.y + force_pos[i].y+40, 0);
				m_lvup_list[i].Update();
				m_lvup_list[i].Draw();
			}
		}
		
		// 戦力-
		for (int i = 0; i < m_param.m_force.Count; i++) {
			// One MVP marker per force index from 0 to 6.
			if (m_param.m_force[i].mvp == true) {
				if (i == 0) {
					Re_Force_0_1.draw();
				}
				if (i == 1) {
					Re_Force_1_1.draw();
				}
				if (i == 2) {
					Re_Force_2_1.draw();
				}
				if (i == 3) {
					Re_Force_3_1.draw();
				}
				if (i == 4) {
					Re_Force_4_1.draw();
				}
				if (i == 5) {
					Re_Force_5_1.draw();
				}
				if (i == 6) {
					Re_Force_6_1.draw();
				}
			}
		}
		
		// フレンド-
		if (m_thumbnailObj_friend.Count > 0) {
			Re_Friend.draw();
			Re_Friend_1.draw();
			// The beginner marker is shown only when the friend's wakaba value is 1.
			if (m_param.m_friend != null && m_param.m_friend.Count > 0 && m_param.m_friend[0].wakaba == 1) {
				Re_Friend_2_3.draw();
			}
			for (int i = 0; i < m_thumbnailObj_friend.Count; i++) {
				m_thumbnailObj_friend[i].m_pos.Set(Re_Friend.pos.x + friend_pos[i].x, Re_Friend.pos.y + friend_pos[i].y);
				m_thumbnailObj_friend[i].draw();
				m_thumbnailObj_friend[i].drawIcon();
			}
		}
		
		// 失ったオプション-
		for (int i = 0; i < m_thumbnailObj_break_op.Count; i++) {
			// Lost options sit 130 right of the row and step 60 per icon.
			m_thumbnailObj_break_op[i].m_pos.Set(Re_Break_Op.pos.x + break_op_pos[0].x + 60 * i, Re_Break_Op.pos.y + break_op_pos[0].y);
			m_thumbnailObj_break_op[i].draw();
		}
	}

	/// <summary>
	/// スクロール移動に関する処理
	/// </summary>
	public bool frame_scroll_move()
	{
		// Mode 1 turns the requested distance into a per-call step, for example 180 / 30 = 6,
		// resets progress, stores the start y and enters mode 2. Mode 2 adds the step, clamps the
		// progress with CLAMP between 0 and the end distance, and applies it, returning to mode 0
		// once the end is reached. It returns true whenever it did work, so callers wait on that
		// frame.
		if (m_scroll_mode == 1) {
			m_scroll_offset_end = m_scroll_offset;
			m_scroll_addY = m_scroll_offset / SPEED;
			m_scroll_offset = (0);
			m_scroll_mode = 2;
			m_scroll_saveY = (m_frame.m_scroll.y);
			return true;
		} else if (m_scroll_mode == 2) {
			m_scroll_offset = IRes.Math.Common.CLAMP(m_scroll_offset_end, 0, m_scroll_offset + (m_scroll_addY));
			m_frame.m_scroll.set(0, m_scroll_saveY + m_scroll_offset, 0);
			if (m_scroll_offset >= (m_scroll_offset_end)) {
				m_frame.m_scroll.set(0, m_scroll_saveY + m_scroll_offset, 0);
				m_scroll_mode = (0);
			}
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Datatype 0 treats id as a card id: exclusive ranges pick a chara, unit or warship view, or
	/// an option or item view. Ids outside those ranges, including 0, open nothing. Any other
	/// datatype treats id as an owned item id and looks it up as unit, ship and chara, in that
	/// order, opening the view for the first match. int.Parse throws on an id that is not a number.
	/// </summary>
	public void setDataileObj(byte datatype, string id)
	{
		// カード.
		if (datatype == 0) {
			if (int.Parse(id) > 40000000 && int.Parse(id) < 50000000) {
				MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(new Vector3(0, 0, 0), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.ID_CHARA, id, DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.DECIDE, null, null, null, 0, 1, 0, 0, false, true, true));
			} else if (int.Parse(id) > 30000000 && int.Parse(id) < 40000000) {
				MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(new Vector3(0, 0, 0), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.ID_UNIT, id, DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.DECIDE, null, null, null, 0, 1, 0, 0, false, true, true));
			} else if (int.Parse(id) > 20000000 && int.Parse(id) < 30000000) {
				MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(new Vector3(0, 0, 0), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.ID_WARSHIP, id, DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.DECIDE, null, null, null, 0, 1, 0, 0, false, true, true));
			} else if (int.Parse(id) > 10000000 && int.Parse(id) < 20000000) {
				MenuScene.m_instance.addGGeneObject(new DetaileTest4(new Vector3(0, 0, 0), DetaileObject4.START.SLIDE_RIGHT, DetaileObject4.DATATYPE.INDEX_OP, id, DetaileObject4.LEFT_BUTTON.END, DetaileObject4.CENTER_BUTTON.END, DetaileObject4.RIGHT_BUTTON.END, null, null, null));
				return;
			} else if (int.Parse(id) > 80000000 && int.Parse(id) < 90000000) {
				MenuScene.m_instance.addGGeneObject(new DetaileTest4(new Vector3(0, 0, 0), DetaileObject4.START.SLIDE_RIGHT, DetaileObject4.DATATYPE.INDEX_ITEM_NO_NUM, id, DetaileObject4.LEFT_BUTTON.END, DetaileObject4.CENTER_BUTTON.END, DetaileObject4.RIGHT_BUTTON.END, null, null, null));
			}
		}  else {//  スペック.
			UnitData itm01 = GlobalDatas.m_userdata.searchItemIDUnitSaveData(id);
			ShipData itm02 = GlobalDatas.m_userdata.searchItemIDShipSaveData(id);
			CharData itm03 = GlobalDatas.m_userdata.searchItemIDCharaSaveData(id);

			if (itm01 != null) {
				MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(new Vector3(0, 0, 0), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.INDEX_UNIT, id, DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.DECIDE, null, null, null, 0, 1, 0, 0, false, true, true));
			} else if (itm02 != null) {
				MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(new Vector3(0, 0, 0), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.INDEX_WARSHIP, id, DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.DECIDE, null, null, null, 0, 1, 0, 0, false, true, true));
			} else if (itm03 != null) {
				MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(new Vector3(0, 0, 0), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.INDEX_CHARA, id, DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.DECIDE, null, null, null, 0, 1, 0, 0, false, true, true));
			}
		}
	}
	
	public void skipMode_firstHalf()
	{
		while (true) {
			if (frame_scroll_move()) {
				continue;
			}
			if (m_animList.Count > 0 && m_animIndex < m_animList.Count) {
				m_animList[m_animIndex].m_obj.update();
				if (m_animList[m_animIndex].m_obj.isEnd()) {
					m_animList[m_animIndex].m_obj.mode = (1);
					m_animIndex++;
					if (m_animList.Count > m_animIndex && (m_animList[m_animIndex].m_pos_y + m_animList[m_animIndex].m_size_y) > (350 + m_frame.m_scroll.y)) {
						m_scroll_offset = (m_animList[m_animIndex].m_pos_y + m_animList[m_animIndex].m_size_y) - (350 + (m_frame.m_scroll.y));
						m_scroll_mode = (1);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Runs the rest of the slide-in sequence in one call. Pending scrolls finish inside the loop,
	/// each row is updated until it ends, and the main reward row still flags the container reveal.
	/// It exits only after the last row, leaving the screen in stage 2.
	/// </summary>
	public void skipMode_secondHalf()
	{
		while (true) {
			if (frame_scroll_move()) {
				continue;
			}
			if (m_animList.Count > 0 && m_animIndex < m_animList.Count) {
				m_animList[m_animIndex].m_obj.update();
				if (m_animList[m_animIndex].m_obj.isEnd()) {
					m_animList[m_animIndex].m_obj.mode = (1);
					if (m_animList[m_animIndex].type == 6) {
						if (m_containerWindowObj != null) {
							m_containerWindowObj.m_play_start = true;
							m_container_effect_mode = true;
						}
					}
					m_animIndex++;
					if (m_animList.Count > m_animIndex && (m_animList[m_animIndex].m_pos_y + m_animList[m_animIndex].m_size_y) > (350 + m_frame.m_scroll.y)) {
						m_scroll_offset = (m_animList[m_animIndex].m_pos_y + m_animList[m_animIndex].m_size_y) - (350 + (m_frame.m_scroll.y));
						m_scroll_mode = (1);
					}
				}
			} else {
				m_frame.setWindowSize(720, 350, 720, m_frame.m_scroll.y + 350);
				m_animIndex = 0;
				m_effect_mode = (2);
				break;
			}
		}
	}

	/// <summary>
	/// When LocalSaveData.ReturnHome is set, it shows a dialog whose OK clears all objects and
	/// returns to the home window, and returns true so the caller stops.
	/// </summary>
	private bool CheckDay()
	{
		// 実行日が変わっている場合.
		if (LocalSaveData.ReturnHome) {
			CautionObjectOk.createAddObject(
				() => {
					MenuScene.m_instance.m_ggeneObjManager.removeObjectAll(0);
					MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[]{
						new MainWindow(MenuScene.m_instance, false, true),
					});
				},
				new IResFontSystem.IResStringData[]{ IResFontSystem.IResStringData.createObject("日付が変わりました。", 1f, Color.white), }
			);
			return true;
		}
		return false;
	}

	private void NextSceneTo()
	{
		// Quest select and replay check the day first; home and remuneration do not. The event
		// flags are tested in the order progressive, random, building, otherwise a plain quest.
		// When the day check stops the switch, the BGM call is skipped too.
		switch (m_buttonKind) {
		case ButtonKind.QuestSelect:
			//次のクエストへ押下.
			{
				if (CheckDay()) {
					break;
				}
				if (m_isProgressiveEvent) {
					m_manager.clearAddScene(new MenuScene.MenuSubScene[]{
						new ProgressiveManagerScene(),
					});
				} else if (m_isRandomEvent) {
					m_manager.clearAddScene(new MenuScene.MenuSubScene[]{
						new RandomManagerScene(),
					});
				} else if (m_isBuildingEvent) {
					m_manager.clearAddScene(new MenuScene.MenuSubScene[]{
						new BuildingManagerScene(),
					});
				} else {
					m_manager.clearAddScene(new MenuScene.MenuSubScene[]{
						new GameStateCheck(m_manager, true, true, true, () => {
							return new MenuScene.MenuSubScene[]{
								new QuestSelectScene(m_manager),
							};
						}),
					});
				}
				IResSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(2));
			}
			break;
		case ButtonKind.PlayAgainQuest:
			//再戦へ押下.
			{
				if (CheckDay()) {
					break;
				}
				// Replay passes the quest id to the matching event scene, and for random events
				// also the friend id from the request.
				if (m_stageInfo != null) {
					m_stageInfo.setnotupdate(true);
				}
				if (m_isProgressiveEvent) {
					m_manager.clearAddScene(new MenuScene.MenuSubScene[]{
						new ProgressiveManagerScene(m_param.m_info.id),
					});
				} else if (m_isRandomEvent) {
					m_manager.clearAddScene(new MenuScene.MenuSubScene[]{
						new RandomManagerScene(m_param.m_info.id, m_param.m_request.excavation_friend_id),
					});
				} else if (m_isBuildingEvent) {
					m_manager.clearAddScene(new MenuScene.MenuSubScene[]{
						new BuildingManagerScene(m_param.m_info.id),
					});
				} else {
					m_manager.clearAddScene(new MenuScene.MenuSubScene[]{
						new GameStateCheck(m_manager, true, true, true, () => {
							return new MenuScene.MenuSubScene[]{
								new QuestSelectScene(MenuScene.m_instance, m_param.m_info.id),
							};
						}),
					});
				}
				IResSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(2));
			}
			break;
		case ButtonKind.GoToHome:
			//HOMEへ押下.
			{
				if (m_stageInfo != null) {
					m_stageInfo.setnotupdate(true);
				}
				m_manager.clearAddScene(new MenuScene.MenuSubScene[]{
					new MainWindow(m_manager, false, true),
				});
				IResSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(2));
			}
			break;
		case ButtonKind.Remuneration:
			//報水箱へ押下.
			{
				if (m_stageInfo != null) {
					m_stageInfo.setnotupdate(true);
				}
				// Progressive events open the event page over the home window. Building events
				// open RaidBossAppearance when the quest-end response flagged a rare quest, and
				// the event page otherwise.
				if (m_isProgressiveEvent) {
					m_manager.clearAddScene(new MenuScene.MenuSubScene[]{
						new MainWindow(m_manager, false, true),
						new WebMenu(false, m_manager, NetworkConnectList.PROGRESSIVE_EVENT, (int)GMenu_MainMenu.eventInfo.progressiveEventId),
					});
				} else if (m_isBuildingEvent) {
					if (m_isAppearanceBuildingRareQuest) {
						m_manager.clearAddScene(new MenuScene.MenuSubScene[] {
							new RaidBossAppearance(m_manager),
						});
					} else {
						m_manager.clearAddScene(new MenuScene.MenuSubScene[]{
							new MainWindow(m_manager, false, true),
							new WebMenu(false, m_manager, NetworkConnectList.BUILDING_EVENT, (int)GMenu_MainMenu.eventInfo.buildingEventId),
						});
					}
				}
				IResSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(2));
			}
			break;
		}
	}
}
