/*
 * Builds the end-of-sortie server request for a saved force and fills the inherited result scene
 * from the reply. CreateAutoSortieCompletedThread applies experience to each machine in the force
 * and rolls option-part losses. It then packs the changed units, ships, characters and force
 * layout, and its success callback stores the reply in m_result. startConnect copies that reply
 * into the display fields and present list, so m_result and autoSortieData must be set first.
 * PresentsDraw shows the present cards with the counts startConnect recorded.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using IRes;
using static IResFontSystem;
using ZenleVo.Text;
using PrilaLio;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

using Object = System.Object;

	public class RaidBossAutoSortieResultScene : RaidBossResultScene2 {
		
		private raid_boss_sortie_end_R m_result;
		/// <summary>
		/// Holds one count per distinct present card, in the same order as m_param.m_presentsList;
		/// PresentsDraw reads it by card index.
		/// </summary>
		private List<int> m_presetesCardNumList = new List<int>();
		
		/// <summary>
		/// Both base arguments are null; Ready supplies the manager and result parameters
		/// afterwards.
		/// </summary>
		public RaidBossAutoSortieResultScene() : base(null, null) {}

		/// <summary>
		/// Read by both the completion thread and startConnect, so it must be assigned before
		/// either runs.
		/// </summary>
		public raid_boss_sortie_data autoSortieData { private get; set; }
	
		public void Ready(MenuScene manager, ResultScene2.NextParam param) {
			this.m_manager = manager;
			this.m_param = param;
			IResSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(9));
		}
		
		public override NetworkThreadObject[] startConnect(){
			this.m_raid_boss_end_info = new raid_boss_end_R();
			// Each MVP and participation array gets five blank entries: empty names, zero IDs and
			// levels, and damage strings of "0".
			this.m_raid_boss_end_info.mvp_name = new string[]{string.Empty,string.Empty,string.Empty,string.Empty,string.Empty};
			this.m_raid_boss_end_info.mvp_unit_id = new int[5];
			this.m_raid_boss_end_info.mvp_user_id = new int[5];
			this.m_raid_boss_end_info.mvp_battle_num = new int[5];
			this.m_raid_boss_end_info.mvp_damage = Enumerable.Repeat("0", 5).ToArray();
			this.m_raid_boss_end_info.mvp_unit_level = new short[5];
			this.m_raid_boss_end_info.participation_name = new string[]{string.Empty,string.Empty,string.Empty,string.Empty,string.Empty};
			this.m_raid_boss_end_info.participation_unit_id = new int[5];
			this.m_raid_boss_end_info.participation_user_id = new int[5];
			this.m_raid_boss_end_info.participation_battle_num = new int[5];
			this.m_raid_boss_end_info.participation_damage = Enumerable.Repeat("0", 5).ToArray();
			this.m_raid_boss_end_info.participation_unit_level = new short[5];
			
			//完了イベントから、リザルトシーンで使用する情報を取り出す
			this.m_get_point = m_result.get_point;
			this.m_total_point = PsText.TryParseLong(m_result.total_point, 0);
			
			this.m_param.m_info.capital = m_result.capital;
			this.m_raid_boss_end_info.capital = m_result.capital;
			this.m_param.m_info.exp = m_result.exp;
			this.m_param.draw_exp = m_result.exp;
			
			// Present cards are reduced to distinct card IDs and capped at nine. For each kept ID,
			// the first matching entry is copied and the number of matching entries is recorded.
			// Card IDs 5, 5 and 7 give two presents with counts 2 and 1.
			long[] result = m_result.total_cord_array.Select(_card=>{ return _card.card_id; }).ToArray();
			result = result.Distinct().ToArray();
			if (9 < result.Length) {
				result = result.Take(9).ToArray();	
			}
			List<present_data> presents = new List<present_data>();
			foreach (var cardId in result) {
				present_data _result = m_result.total_cord_array.First(_card => _card.card_id == cardId);
				m_presetesCardNumList.Add(m_result.total_cord_array.Where(_card => _card.card_id == cardId).Count());
				//次回の画面で使用するため、最終的な個数は計算し直して保存しておかないといけない
				//（次回画面遷移時にはこのオブジェクトのデータは消えるから）
				present_data newPresentData = new present_data();
				newPresentData.type = _result.type;
				newPresentData.lv = _result.lv;
				newPresentData.text = _result.text;
				newPresentData.value = _result.value;
				newPresentData.time = _result.time;
				newPresentData.id = _result.id;
				newPresentData.card_id = _result.card_id;
				presents.Add(newPresentData);
			}
			this.m_param.m_presentsList = presents;
		
			var user_data = GlobalDatas.m_userdata;
		
			//アイテムを消してしまうので演出では使用しない
			this.m_raid_boss_end_info.mvp_num = 0;
		
			// The unit in slot 0 of force 0 supplies the discoverer's unit ID and level; both stay
			// at their defaults when it isn't found.
			UnitData unitData = user_data.searchItemIDUnitSaveData(user_data.m_force[0][0].UnitNumber);
			if (unitData != null) {
				this.m_raid_boss_end_info.discoverer_unit_id = unitData.id;
				this.m_raid_boss_end_info.discoverer_unit_level = unitData.level;
			}

			this.m_raid_boss_end_info.discoverer_user_id = (int) user_data.m_userID;
			this.m_raid_boss_end_info.discoverer_battle_num = autoSortieData.skip_battle_num;
			this.m_raid_boss_end_info.discoverer_name = user_data.m_userName;
		
			//空グッズ用の空文字列の代わりに、nullが入っているので、nullにする。
			this.m_raid_boss_end_info.discoverer_cord[0] = null;
			this.m_raid_boss_end_info.participation_cord[0] = null;
			this.m_raid_boss_end_info.mvp_cord[0] = null;
		
			// The state fields get fixed values here, and null is returned instead of any network
			// threads.
			this.m_event_id = m_result.event_id;
			this.m_connect_end = 1;
			this.m_event_end = 0;
			this.m_raid_state = 1;
			this.m_param.m_win = 1;
			this.m_relief = 1;
			this.m_connection = 0;
			
			return null;
		}

		/// <summary>
		/// 完了情報設定スレッド
		/// </summary>
		public NetworkThreadObject CreateAutoSortieCompletedThread(ResultScene2.NextParam param, bool dummy = true) {
			return new NetworkThreadObject (delegate {
			
				raid_boss_sortie_end_Q q = new raid_boss_sortie_end_Q();
			
				// force_index counts from 1, so it is turned into a 0-based index into the saved
				// forces.
				int index = autoSortieData.force_index - 1;
			
				//進軍してキャラの情報を入れる
				MachineParameter flagShip = MachineParameter.createObject(6, index);
				// The list starts with the machine at position 6, followed by positions 0 up to
				// the deployment count. param.m_force is read with the same index, so its entries
				// must follow that order.
				int deployment = flagShip.getDeployment();
				List<MachineParameter> forceInfo = new List<MachineParameter>();
				forceInfo.Add(flagShip);
				for(int pos=0;pos<deployment;++pos) {
				forceInfo.Add(MachineParameter.createObject(pos, index));
				}
				q.user_id = LocalSaveData.getUserID();
			q.ticket_id = LocalSaveData.getTicketID();	
			q.force_index = this.autoSortieData.force_index;

				List<String> lostItemsIds = new List<string>();
				List<unit_save_data> units = new List<unit_save_data>();
				List<battle_ship_save_data> ships = new List<battle_ship_save_data>();
				List<character_save_data> chars = new List<character_save_data>();
			
				int exp = autoSortieData.exp;
				for(int i =0; i < forceInfo.Count; ++i) {
					MachineParameter machine = forceInfo[i];
				if (machine == null) { continue; }
				UnitObject unit = machine.m_baseUnit != null ? machine.m_baseUnit : machine.m_unit;
					// Empty slots and unit ID 0 are skipped. A negative unit ID passes this check
					// but is left out of the unit and ship lists.
					if (unit.getID() == 0) { continue; }
					//経験値を付与する前のレベルをとっておく
					int unitLv = unit.getLevel();
					int charaLv = machine.m_chara.getLevel();
				// Levels are read before update applies the experience, so a level-up shows as a
				// higher level afterwards.
				machine.update(exp, new int[4]);
					ResultObject2.ResultObjectForce resultForce = param.m_force[i];
					if (unit.getID() > 0) {
						resultForce.unit_lv_up = unitLv < unit.getLevel();
						if (machine.m_unit.isShip()) {
							ships.Add(machine.getSeverWsSaveData());
						} else {
							units.Add(machine.getSeverMsSaveData());
						}	
					}
					if (machine.m_chara.getID() > 0) {
						resultForce.chara_lv_up = charaLv < machine.m_chara.getLevel();
						chars.Add(machine.getSeverCharaSaveData());	
					}

					OpObject op = machine.m_part;
					if (op.getID() > 0) {
						// The loss roll repeats once per skipped battle and stops at the first
						// loss. With skip_battle_num 3 and a loss on the second roll, one lost
						// entry is recorded, the part is removed from user data and unset, and no
						// third roll is made.
						for(int l = 0; l < autoSortieData.skip_battle_num; l++)	{
							if (op.IsOptionPartsLost(op.getUseNum())) {
								param.m_lost.Add(new ResultObject2.ResultObjectLostOp(op.getID()));						
								lostItemsIds.Add(op.getSeverItemID());
								GlobalDatas.m_userdata.m_ops.Remove(op.getSaveData());
								//一回でも消滅したらないものとして扱う
								machine.unSetOptionPart();
								break;
							}
						}
					}
				}

				//アイテム消去については、データ保存時など、サーバにデータ送信するときに消滅してしまう。
				lostItemsIds.Sort( (String p1, String p2) => { return (int) (long.Parse(p2) - long.Parse(p1)); } );
				units.Sort( (unit_save_data p1, unit_save_data p2) => { return (int) (long.Parse(p2.user_item_id) - long.Parse(p1.user_item_id)); } );
				chars.Sort( (character_save_data p1, character_save_data p2) => { return (int) (long.Parse(p2.user_item_id) - long.Parse(p1.user_item_id)); } );
				ships.Sort( (battle_ship_save_data p1, battle_ship_save_data p2) => { return (int) (long.Parse(p2.user_item_id) - long.Parse(p1.user_item_id)); } );

			//データの更新
				q.update_unit_array = units.ToArray();
				q.update_unit_num = (byte) q.update_unit_array.Length;
				q.update_ship_array = ships.ToArray();
				q.update_ship_num = (byte) q.update_ship_array.Length;
				q.update_character_array = chars.ToArray();
				q.update_character_num = (byte) q.update_character_array.Length;
				
				q.lost_item_num = (byte) lostItemsIds.Count;
				if (q.lost_item_num > 0) {
					q.lost_item_id =lostItemsIds.ToArray();
				}

				//部隊情報はすべて入っている前提
				//すべてUserDataオブジェクトに反映されている前提
				q.make_force(1);
				force_save_data forces = q.force[0];
				forces.force_id = GlobalDatas.m_userdata.m_force_item_id[index];
				forces.force_index = GlobalDatas.m_userdata.m_force_id[index];
				ForceInfo[] forceinfo = GlobalDatas.m_userdata.m_force[index];
				// Slots 0 to 5 carry unit, character and option part, and slot 6 is the ship. The
				// remaining character entries are mapped out of order: layout 13 to 15 go to
				// entries 6 to 8, layout 7 to 9 to entries 9 to 11, and layout 10 to 12 to entries
				// 12 to 14.
				for(int i=0; i< 6; ++i) {
					forces.unit_user_item_ids[i] = forceinfo[i].UnitNumber;
					forces.character_user_item_ids[i] = forceinfo[i].CharNumber;
					forces.option_part_user_item_ids[i] = forceinfo[i].OpNumber;
				}
				forces.ship_user_item_id = forceinfo[6].UnitNumber;
				forces.ship_character_user_item_id = forceinfo[6].CharNumber;
				forces.ship_option_part_user_item_id = forceinfo[6].OpNumber;
				forces.character_user_item_ids[6] = forceinfo[13].CharNumber;
				forces.character_user_item_ids[7] = forceinfo[14].CharNumber;
				forces.character_user_item_ids[8] = forceinfo[15].CharNumber;

				forces.character_user_item_ids[9] = forceinfo[7].CharNumber;
				forces.character_user_item_ids[10] = forceinfo[8].CharNumber;
				forces.character_user_item_ids[11] = forceinfo[9].CharNumber;

				forces.character_user_item_ids[12] = forceinfo[10].CharNumber;
				forces.character_user_item_ids[13] = forceinfo[11].CharNumber;
				forces.character_user_item_ids[14] = forceinfo[12].CharNumber;

				// The leader fields come from the machine at position 0, not the position 6
				// machine placed first above.
				MachineParameter flagShipInfo = MachineParameter.createObject(0, index);
				forces.leader_id = flagShipInfo.m_unit.getSeverItemID();
				forces.leader_character_id = flagShipInfo.m_chara.getSeverItemID();
				forces.leader_option_part = flagShipInfo.m_part.getSeverItemID();

				return q;
			} , MenuScene.m_instance.createSuccessCall (delegate(GssProtocolBase r) {
					// A null reply, or a success value other than 1, leaves m_result unset and
					// keeps the ticket ID.
					if (r == null) {
						return;
					}

					raid_boss_sortie_end_R res = (raid_boss_sortie_end_R)r;
					if (res.success != 1) {
						return;
					}
					this.m_result = res;
					LocalSaveData.deleteTicketID();
			}), MenuScene.m_instance.createErrorCall (delegate {
				LocalSaveData.deleteTicketID();
			}),dummy);
		}
		
		protected override void SetPresents()
		{
			SetPresentsList( m_param.m_presentsList.Count );
		}

		protected override void PresentsDraw()
		{
			float startX = Re_Booty.pos.x + this.reward_pos[0].x;
			float startY = Re_Booty.pos.y + this.reward_pos[0].y;
			for(int i = 0; i < m_specialCord.Count; i++)
			{
				float posX = startX + 60 * i;
				// Cards are spaced 60 apart; ship cards drop by 13.75, and every card rises by 5.
				this.m_specialCord[i].m_pos.Set(posX, startY + (m_specialCord[i].getisShip() ? 13.75f : 0f) - 5f);
				this.m_specialCord[i].draw();
				
				float size = IRes2DManager.getStringSafeSize_Width("xxx", 9f, (float) 105);
				// Each card's count comes from m_presetesCardNumList at the same index and is
				// padded to two digits, so 3 shows as "x03".
				IResStringData resourceString = IResStringData.createObject(string.Format("x{0:D2}", m_presetesCardNumList[i]), size *  0.1f, Color.white);
				IRes2DManager.drawText(
					resourceString.str, 
					posX + 27,
					startY + 69, 
					0.0f, Color.white, size, size, TextAnchor.LowerCenter
				);
			}
		}
	
		public void EventClosed() {
				// エントリーボタンを隠す
				m_botton_1.m_active = false ;
				m_botton_2.m_active = false ;
				m_botton_3.m_active = false ;
		}
	}
