/*
 * Keeps one shared copy of the server's raid-boss auto-sortie records and answers questions about
 * them by stage, by force and by state flag. createRaidBossAutoSortieDataThread fetches the
 * records and replaces the cache. When it is called from the base point and a record is running,
 * it also queues a ticket fetch and a raid-boss state check. A state check that finds a completed
 * mission builds a result scene and queues a chain: ticket, completion request, an optional friend
 * lookup, and a final step that fills the result parameters and sets m_canMoveResultScene.
 * IsMoveResultScene exposes that flag, and MoveResultSceneTo shows the scene and clears both
 * fields.
 */
using System;
using System.Linq;
using PrilaLio;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using UnityEngine;


public class AutoSortieManager
{
	/// <summary>
	/// 自動出撃状態：不可能
	/// </summary>
	public const int AUTO_SORTIE_IMPOSSIBLE = 0;
	/// <summary>
	/// 自動出撃状態：実行可能
	/// </summary>
	public const int CAN_AUTO_SORTIE_EXCECUTE = 1;
	/// <summary>
	/// 自動出撃状態：実行中
	/// </summary>
	public const int AUTO_SORTIE_RUNNING = 2;

	/// <summary>
	/// 自動出撃データ群
	/// </summary>
	private PrilaLio.GameConnectProt
		.raid_boss_sortie_data[] m_autoSortieDatas = new raid_boss_sortie_data[0];

	/// <summary>
	/// 自動出撃結果リザルトシーン
	/// </summary>
	private RaidBossAutoSortieResultScene m_resultScene;
	/// <summary>
	/// 自動出撃結果シーン移行可否
	/// </summary>
	private bool m_canMoveResultScene = false;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	AutoSortieManager()
	{
	}

	/// <summary>
	/// インスタンス生成
	/// </summary>
	private static AutoSortieManager m_instance = new AutoSortieManager();

	/// <summary>
	/// インスタンスの取得
	/// </summary>
	/// <returns>インスタンス</returns>
	public static AutoSortieManager GetInstance()
	{
		// The single instance is created once during type initialization. The constructor has no
		// access modifier, so it is private and this accessor is the only way to reach the
		// instance.
		return m_instance;
	}

	/// <summary>
	/// 自動出撃データ取得
	/// </summary>
	/// <param name="stageId">ステージID</param>
	public PrilaLio.GameConnectProt.raid_boss_sortie_data GetData(string stageId)
	{
		// Returns the first record with the same stage_id. Returns null when no record matches or
		// when the cache is still the empty initial array.
		return m_autoSortieDatas.FirstOrDefault(_data => _data.stage_id == stageId);
	}

	/// <summary>
	/// 自動出撃データ持つか
	/// </summary>
	/// <param name="stageId">ステージID</param>
	public bool HasAutoSortieData(string stageId)
	{
		// An empty cache makes this true for every stage, so before any fetch (or when the server
		// sent no records) all stages count as having data. Otherwise it is true only for a stage
		// with a matching record.
		return (m_autoSortieDatas.Count() == 0)
		       || m_autoSortieDatas.Any(_data => _data.stage_id == stageId);
	}

	/// <summary>
	/// 実行中の自動出撃データ群を取得
	/// </summary>
	public PrilaLio.GameConnectProt.raid_boss_sortie_data GetRunningData()
	{
		// Only the first running record is returned, even if several records carry the running
		// flag. Returns null when none is running.
		return m_autoSortieDatas.FirstOrDefault(_data => _data.flag == AUTO_SORTIE_RUNNING);
	}

	/// <summary>
	/// 対象部隊が自動出撃実行中か
	/// </summary>
	/// <param name="forceIndex">対象部隊</param>
	/// <returns>true:実行中</returns>
	public bool IsForceAutoSortieRunning(byte forceIndex)
	{
		// forceIndex is zero-based on the client, while the server's force_index is one-based,
		// hence the +1. For example, client force 0 matches force_index 1.
		return m_autoSortieDatas.Any(_data => _data.flag == AUTO_SORTIE_RUNNING && _data.force_index == forceIndex + 1);
	}

	/// <summary>
	/// いずれかでも自動出撃実行中か
	/// </summary>
	/// <returns>true:実行中</returns>
	public bool IsForceAutoSortieRunning()
	{
		// Checks the running flag on every record, whatever the force or stage.
		return m_autoSortieDatas.Any(_data => _data.flag == AUTO_SORTIE_RUNNING);
	}

	/// <summary>
	/// 指定部隊で自動出撃を実行出来るか
	/// </summary>
	/// <param name="forceIndex">指定部隊インデックス</param>
	/// <returns>true:実行出来る</returns>
	public bool CanForceRunAutoSortie(byte forceIndex)
	{
		// Uses the same one-based mapping as IsForceAutoSortieRunning, but tests for the
		// executable state (1) instead of running (2).
		return m_autoSortieDatas.Any(_data => _data.flag == CAN_AUTO_SORTIE_EXCECUTE && _data.force_index == forceIndex + 1);
	}

	/// <summary>
	/// 対象ステージで自動出撃が実行中か
	/// </summary>
	/// <param name="stageId">対象ステージ</param>
	/// <returns>true:実行中</returns>
	public bool IsAutoSortieRunning(string stageId)
	{
		// Both the stage and the running flag must match on the same record.
		return m_autoSortieDatas.Any(_data => _data.stage_id == stageId && _data.flag == AUTO_SORTIE_RUNNING);
	}

	/// <summary>
	/// 自動出撃データの更新
	/// </summary>
	/// <param name="autoSortieDatas">更新データ</param>
	/// <remarks>
	/// 未所持データは更新しない
	/// </remarks>
	public void Update(PrilaLio.GameConnectProt.raid_boss_sortie_data[] autoSortieDatas)
	{
		// Only records whose stage_id is already cached are replaced; unknown stages are skipped,
		// so the array never grows. For example, with cache {A,B} and input {B,C}, B is
		// overwritten and C is dropped. A null argument throws from the foreach.
		foreach(var data in autoSortieDatas)
		{
			// Each cached element is paired with its position so that a match yields the slot to
			// overwrite. The anonymous object is null when nothing matches.
			var index = m_autoSortieDatas
				.Select((_value, _index) => new
				            {
					            _value,
					            _index
				            })
				.FirstOrDefault(_data => _data._value.stage_id == data.stage_id);
			if(index == null)
			{
				continue;
			}
			// Writes into the existing array instance in place, so earlier references to
			// m_autoSortieDatas see the change.
			m_autoSortieDatas[index._index] = data;
		}
	}

	#region 部隊誘導
	/// <summary>
	/// 指定の部隊か
	/// </summary>
	/// <param name="forceIndex">指定部隊インデックス</param>
	/// <param name="targetForce">部隊情報</param>
	/// <returns>true:指定の部隊</returns>
	public bool IsSameForce(byte forceIndex, ForceInfo[] targetForce)
	{
		// First throws when no record has this one-based force index. Only the first force_data
		// entry of the record is compared.
		var autoSortie = m_autoSortieDatas.First(_data => _data.force_index == forceIndex + 1);
		var forceData = autoSortie.force_data[0];
		// Option rule: a local "0" means no option and matches only a server "0". Otherwise, if
		// the saved option item exists and the server value is non-empty, the parsed server id
		// must equal the item's id. Every other case counts as a match. int.Parse throws on a
		// non-numeric server value.
		Func<string, string, bool> checkOption = (_localOptionNumber, _serverOptionNumber) =>
		{
			if(_localOptionNumber == "0")
			{
				return _localOptionNumber == _serverOptionNumber;
			}

			var op = GlobalDatas.m_userdata.searchItemIDOpSaveData(_localOptionNumber);
			if(op != null && !String.IsNullOrEmpty(_serverOptionNumber))
			{
				return int.Parse(_serverOptionNumber) == op.id;
			}

			return true;
		};

		// Slots 0 to 5 are units. Each unit id and its option are compared position by position
		// with the server arrays.
		for(var i = 0; i < 6; i++)
		{
			if(forceData.unit_user_item_ids[i] != targetForce[i].UnitNumber)
			{
				return false;
			}

			if(!checkOption(targetForce[i].OpNumber, autoSortie.option_part_appli_item_ids[i]))
			{
				return false;
			}
		}

		// The 15 character ids map to targetForce slots as follows: i 0 to 5 map to the same slot,
		// i 6 to 8 map to 13 to 15, and i 9 to 14 map to 7 to 12 (for example, 9 maps to 7 and 14
		// maps to 12). targetForce therefore needs at least 16 entries.
		for(var i = 0; i < 15; i++)
		{
			var index = i > 8
				            ? 7 + i - 9
				            : i > 5
					            ? 7 + i
					            : i;
			if(forceData.character_user_item_ids[i] != targetForce[index].CharNumber)
			{
				return false;
			}
		}

		// Slot 6 holds the ship. Its unit, character and option are checked against the dedicated
		// ship fields rather than the arrays.
		var ship = targetForce[6];
		if(forceData.ship_user_item_id != ship.UnitNumber)
		{
			return false;
		}

		if(forceData.ship_character_user_item_id != ship.CharNumber)
		{
			return false;
		}

		if(!checkOption(ship.OpNumber, autoSortie.ship_option_part_appli_item_id))
		{
			return false;
		}

		//装備アイテムは考慮しない
		//全一致するなら不要だと思っている

		return true;
	}
	#endregion

	/// <summary>
	/// 自動出撃を実行しているのでイベントを進行出来ないと点メッセージを表示して
	/// Quest画面から戻すアラートの生成
	/// </summary>
	public static void CreateQuestProgressionNotCaution()
	{
		// Adds an OK caution holding one white message line. Closing it clears MenuScene's
		// m_cautionObject reference.
		CautionObjectOk.createAddObject(
			() =>
			{
				MenuScene.m_instance.m_cautionObject = null;
				return;
			},
			new IResFontSystem.IResStringData[]
			{
				IResFontSystem.IResStringData.createObject("自動出撃中の部隊では出撃できません",
				                                           1f,
				                                           Color.white)
			});


	}

	/// <param name="isDummyConnect">ダミーコネクトか</param>
	/// <returns>NetworkTHread</returns>
	public NetworkThreadObject createRaidBossAutoSortieDataThread(bool isDummyConnect, bool isCallFromBasePoint = false)
	{
		NetworkThreadObject.connectSetup setup_delegate = () =>
		                                                  {
			                                                  // The list request sends only the user id, with no
			                                                  // ticket.
			                                                  get_raid_boss_sortie_data_Q setup_packet =
				                                                  new get_raid_boss_sortie_data_Q();
			                                                  setup_packet.user_id = LocalSaveData.getUserID();
			                                                  return setup_packet;
		                                                  };

		NetworkThreadObject.connectSuccess success_delegate =
			(_result) =>
			{
				// A null or unsuccessful response returns early and leaves the previous cache
				// untouched.
				if(_result == null)
				{
					return;
				}

				var packet = (get_raid_boss_sortie_data_R) _result;
				if(packet.success != 1)
				{
					return;
				}

				// The cache is replaced wholesale by the server array, unlike Update, which only
				// overwrites known stages.
				m_autoSortieDatas = packet.raid_boss_sortie_data_array;

				//ベースポイントから戻ってきたとき
				//自動出撃ミッションが実行中ならデータを取得してストーリーへ移動する
				if(isCallFromBasePoint)
				{
					// Only the first running record is resumed.
					var runningData =
						packet.raid_boss_sortie_data_array.FirstOrDefault(_data => _data.flag
						                                                           == AUTO_SORTIE_RUNNING);
					if(runningData != null)
					{
						// The ticket request is queued ahead of the state check, whose setup reads
						// the stored ticket id.
						MenuScene.m_instance.addConnectObject(new[]
						                                      {
							                                      LocalSaveData.createGetTicketThread(
								                                      MenuScene.m_instance,
								                                      NetworkSetting.IS_DUMMY_CONNECT_QUEST),
							                                      CreateRaidBossInfoThread(
								                                      runningData.raid_boss_id),
						                                      });
					}
				}

			};

		MenuScene.addCallback error_delegate =
			() =>
			{
				// A failed list request discards the stored ticket id.
				LocalSaveData.deleteTicketID();
			};

		return new NetworkThreadObject(
			setup_delegate,
			MenuScene.m_instance.createSuccessCall(success_delegate),
			MenuScene.m_instance.createErrorCall(error_delegate),
			isDummyConnect);
	}

	/// <summary>
	/// 対象レイドボスの情報を取得する
	/// </summary>
	/// <param name="raidBossId">レイドボスID</param>
	/// <returns>Thread</returns>
	/// <remarks>
	/// サーバー的に自動出撃ミッションを終了させる
	/// </remarks>
	private NetworkThreadObject CreateRaidBossInfoThread(string raidBossId)
	{
		NetworkThreadObject.connectSetup setup_delegate =
			() =>
			{
				// The state check sends the ticket id stored at the moment the setup runs,
				// together with the raid boss id captured from the caller.
				raid_boss_state_check_Q param = new raid_boss_state_check_Q();
				param.user_id = LocalSaveData.getUserID();
				param.ticket_id = LocalSaveData.getTicketID();
				param.raid_boss_id = raidBossId;
				return param;
			};

		NetworkThreadObject.connectSuccess success_delegate =
			(_result) =>
			{
				if(_result == null) return;

				raid_boss_state_check_R check_result = (raid_boss_state_check_R) _result;

				if(check_result.success != 1) return;

				// The ticket is deleted on every successful check, before the flag test, so it is
				// used up even when no mission follow-up happens.
				LocalSaveData.deleteTicketID();

				// The mission follow-up runs only when the server's flag is exactly 4.
				if(check_result.flag != 4) return; //ミッション情報でないなら後処理しない

				// First throws if the cache has no record with this raid boss id.
				var data =
					m_autoSortieDatas.First(_data => _data.raid_boss_id == raidBossId);
				
				// Only a record that passes IsAutoSortieCompleted leads to the result chain;
				// otherwise nothing more is queued.
				if(IsAutoSortieCompleted(data))
				{
					// The same param object goes to both the completion request and the final end
					// step, which later fills in the win flag, the stage info, the level and the
					// friend in place.
					var param = GetAutoSortieParam(data);
					m_resultScene = new RaidBossAutoSortieResultScene();
					m_resultScene.autoSortieData = data;
					m_resultScene.EventClosed();

					// With a friend, a lookup is placed before the end step. Both share
					// friendInfo, which the lookup fills and the end step reads. Without a friend,
					// null is passed, so no name or wakaba flag is set.
					if(data.friend_id != 0)
					{
						friend_info friendInfo = new friend_info();
						MenuScene.m_instance.addConnectObject(new[]
						                                      {
							                                      LocalSaveData.createGetTicketThread(
								                                      MenuScene.m_instance,
								                                      NetworkSetting.IS_DUMMY_CONNECT_QUEST),
							                                      m_resultScene.CreateAutoSortieCompletedThread(
								                                      param,
								                                      NetworkSetting.IS_DUMMY_CONNECT_QUEST),
							                                      CreateLoadFriendInfo(
								                                      data.friend_id,
								                                      friendInfo),
							                                      CreateResultSceneEndCall(
								                                      param,
								                                      data,
								                                      friendInfo),
						                                      });
					}
					else
					{
						MenuScene.m_instance.addConnectObject(new[]
						                                      {
							                                      LocalSaveData.createGetTicketThread(
								                                      MenuScene.m_instance,
								                                      NetworkSetting.IS_DUMMY_CONNECT_QUEST),
							                                      m_resultScene.CreateAutoSortieCompletedThread(
								                                      param,
								                                      NetworkSetting.IS_DUMMY_CONNECT_QUEST),
							                                      CreateResultSceneEndCall(
								                                      param,
								                                      data,
								                                      null),
						                                      });
					}
				}

			};

		MenuScene.addCallback error_delegate =
			() =>
			{
				LocalSaveData.deleteTicketID();
			};

		return new NetworkThreadObject(
			setup_delegate,
			MenuScene.m_instance.createSuccessCall(success_delegate),
			MenuScene.m_instance.createErrorCall(error_delegate));
	}

	/// <summary>
	/// Requests info for exactly one id. On success, copies the name and wakaba_mark of the first
	/// returned entry into the caller's friend_info object. A failure, an empty array or an error
	/// leaves that object unchanged.
	/// </summary>
	public NetworkThreadObject CreateLoadFriendInfo(int userId, friend_info friend)
	{
		NetworkThreadObject.connectSetup setup_delegate =
			() =>
			{
				var param = new get_friend_info_Q();
				param.user_id = LocalSaveData.getUserID();
				param.friend_id_array=new int[]{userId};
				param.num = 1;
				return param;
			};

		NetworkThreadObject.connectSuccess success_delegate =
			(_result) =>
			{
				if(_result == null) return;

				get_friend_info_R friend_result = _result as get_friend_info_R;

				if(friend_result.success != 1) return;

				if(friend_result.friend_array.Length > 0)
				{
					friend.name = friend_result.friend_array[0].name;
					friend.wakaba_mark = friend_result.friend_array[0].wakaba_mark;
				}
			};

		MenuScene.addCallback error_delegate =
			() =>
			{
				return;
			};

		return new NetworkThreadObject(
			setup_delegate,
			MenuScene.m_instance.createSuccessCall(success_delegate),
			MenuScene.m_instance.createErrorCall(error_delegate));
	}

	/// <summary>
	/// 結果リザルトでパラメータに必要な情報を取得
	/// </summary>
	/// <returns>パラメータ</returns>
	/// <remarks>
	/// 想定の部隊編成を行ったと仮定する
	/// </remarks>
	public ResultScene2.NextParam GetAutoSortieParam(raid_boss_sortie_data autoSortieData)
	{
		// Builds the result force from the client's saved force, assuming it matches the server's
		// formation. The ship comes first, then one entry per deployment slot. For example, with a
		// deployment of 3 and slot 1 empty, the list is ship, slot 0, a zeroed entry, slot 2.
		var param = new ResultScene2.NextParam();
		// Converts the server's one-based force index to a client index in the range 0 to 2 before
		// indexing m_force.
		var forceIndex = ConvertToServerForClientForceIndex(autoSortieData);
		var force = GlobalDatas.m_userdata.m_force[forceIndex];
		var mp = MachineParameter.createObject(6, forceIndex);
		var deploymentShip = force[6];
		var deelyment = mp.getDeployment();

		param.m_force.Add(new ResultObject2.ResultObjectForce(
			                  deploymentShip.UnitNumber,
			                  1,
			                  deploymentShip.CharNumber,
			                  1,
			                  false,
			                  false,
			                  false,
			                  false,
			                  0,
			                  false));
		// The loop runs up to the machine parameter's deployment count, not a fixed six.
		for(var i = 0; i < deelyment; i++)
		{
			var member = force[i];
			if(member.UnitNumber != "0")
			{
				param.m_force.Add(new ResultObject2.ResultObjectForce(
					                  member.UnitNumber,
					                  1,
					                  member.CharNumber,
					                  1,
					                  false,
					                  false,
					                  false,
					                  false,
					                  0,
					                  false));
			}
			else
			{
				// An empty slot (unit "0") still adds an entry with zero ids and numbers, so list
				// positions stay aligned with force slots.
				param.m_force.Add(new ResultObject2.ResultObjectForce(
					                  "0",
					                  0,
					                  "0",
					                  0,
					                  false,
					                  false,
					                  false,
					                  false,
					                  0,
					                  false));
			}
		}

		return param;
	}

	/// <summary>
	/// リザルトシーン終了時の処理
	/// </summary>
	/// <param name="param">遷移パラメータ</param>
	private NetworkThreadObject CreateResultSceneEndCall(ResultScene2.NextParam param, raid_boss_sortie_data autoSortieData, friend_info friendInfo)
	{
		// The end step sends no request (the setup returns null). Its success callback runs once
		// this object is processed, as the last one in the queued chain.
		NetworkThreadObject.connectSetup setup_delegate =
			() =>
			{
				return null;
			};

		NetworkThreadObject.connectSuccess success_delegate =
			(_dummy) =>
			{
				MoveSceneToAutoSortieAfterResult(param, autoSortieData, friendInfo);
			};

		MenuScene.addCallback error_delegate =
			() =>
			{
				return;
			};

		return new NetworkThreadObject(
			setup_delegate,
			MenuScene
				.m_instance.createSuccessCall(success_delegate),
			MenuScene
				.m_instance.createErrorCall(error_delegate),
			true,
			0);
	}

	/// <summary>
	/// 結果リザルトシーンが遷移できる状態になる
	/// </summary>
	/// <param name="param">遷移パラメータ</param>
	private void MoveSceneToAutoSortieAfterResult(ResultScene2.NextParam param, raid_boss_sortie_data autoSortieData, friend_info friendInfo)
	{
		// Only the stage name is copied into the stage info. The win flag is always set to 1.
		var info = new stage_info_base_param();
		info.name = autoSortieData.name;
		param.m_win = 1;
		param.m_info = info;
		// boss_level arrives as a string; int.Parse throws if it is not numeric.
		param.m_raidboss_level = int.Parse(autoSortieData.boss_level);

		// A friend entry is added only for a non-zero friend_id. Name and wakaba flag are filled
		// only when a lookup object was supplied.
		if(autoSortieData.friend_id != 0)
		{
			FriendData_Quest data = new FriendData_Quest();
			data.m_leader_id = autoSortieData.friend_leader_unit_id;
			data.m_leader_level = autoSortieData.friend_leader_unit_level;
			data.m_chara_id = autoSortieData.friend_leader_character_id;
			data.m_chara_level = autoSortieData.friend_leader_character_level;
			data.m_subseat_chara_id = autoSortieData.friend_leader_sub_character_id;
			data.m_guest = 0;
			data.m_friend_id = autoSortieData.friend_id;

			if(friendInfo != null)
			{
				data.m_friend_name = friendInfo.name;
				data.m_wakaba_flag = friendInfo.wakaba_mark; 
			}

			param.m_friend.Add(new ResultObject2.ResultObjectFriend(data));
		}

		// The scene is readied before the flag is raised, so IsMoveResultScene never reports true
		// for a scene that has not been readied.
		m_resultScene.Ready(MenuScene.m_instance, param);

		m_canMoveResultScene = true;
	}

	/// <summary>
	/// 結果リザルトシーンへの遷移許可を外部へ伝達して
	/// シーンを管理しているMenuSceneへココマで遷移してきたら
	/// での直接的な遷移を要求する形にした
	/// </summary>
	public bool IsMoveResultScene()
	{
		return m_canMoveResultScene;
	}

	/// <summary>
	/// 結果リザルトシーンへの遷移
	/// </summary>
	public void MoveResultSceneTo()
	{
		// Calling this before the chain has finished does nothing, so the scene is never shown
		// while m_resultScene is unprepared.
		if(!m_canMoveResultScene)
		{
			return;
		}

		// Replaces the added scenes with the result scene. Both fields are then reset, so each
		// completed result is shown once.
		MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[] {m_resultScene});
		m_resultScene = null;
		m_canMoveResultScene = false; //遷移したら遷移許可を外す
	}

	/// <summary>
	/// サーバーー受信データから実行している部隊の番号を返す
	/// </summary>
	/// <param name="autoSortieData">自動出撃データ</param>
	/// <returns>データがあれば対象部隊番号</returns>
	public static int ConvertToServerForClientForceIndex(raid_boss_sortie_data autoSortieData)
	{
		// A null record maps to force 0.
		if(autoSortieData == null) return 0;

		// Subtracts one and clamps: 1 gives 0, 3 gives 2, 5 gives 2, and 0 gives 0.
		return Mathf.Clamp(autoSortieData.force_index - 1, 0, 2);
	}

	/// <summary>
	/// 自動出撃が完了しているか
	/// </summary>
	/// <param name="autoSortieData">自動出撃データ</param>
	/// <returns>true:完了している</returns>
	/// <remarks>
	/// flag
	/// 0x0000 … 自動出撃未起動
	/// 0x0001 … 自動出撃起動
	/// 0x0002 … 自動出撃完了
	/// </remarks>
	public static bool IsAutoSortieCompleted(PrilaLio.GameConnectProt.raid_boss_sortie_data autoSortieData)
	{
		// A null record is never completed.
		if(autoSortieData == null) return false;

		// Completion requires both flag 2 and an end_time exactly equal to "000000". Any other
		// end_time string means not completed.
		return autoSortieData.flag == 2 && 
		       autoSortieData.end_time == "000000";
	}
}
