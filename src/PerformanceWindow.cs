/*
 * Shows the player's performance list in a scrolling menu sub-scene, first playing any pending
 * popups for newly cleared performances and for a base level-up. startConnect builds the network
 * jobs in a fixed order. They fetch a ticket, snapshot the current base stats, run the performance
 * check, load the list, fetch the post-level-up base stats and reload user info. The check's reply
 * creates the achievement popup and the level-up sequence, and later request builders read those
 * fields to decide whether to send anything. init then hands the loaded rows and popups a few
 * shared sprite animations. main and draw serve the achievement popup first, then the level-up
 * sequence, and only then the list itself.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static PrilaLio.GameConnectProt;
using PrilaLio.GameConnect;

internal class PerformanceWindow : MenuScene.MenuSubScene
{
		/// <summary>
		/// Owning menu scene: supplies the success and error wrappers for network callbacks, queues
		/// extra connections and is asked to pop this window.
		/// </summary>
		private MenuScene m_manager = null;
		/// <summary>
		/// Scrolling window for the list; init registers frame_main/frame_draw on it and sizes its
		/// content from the visible row count.
		/// </summary>
		private IResWindowFrame m_frame = new IResWindowFrame();
		private SpriteAnimeObject m_ber = new SpriteAnimeObject();
		private SpriteAnimeObject m_berText = new SpriteAnimeObject();
		private IResTouchButton m_return = new IResTouchButton();
		private GuideObject m_guide = null;
		private AchievementFrame m_achievement = null;
		/// <summary>
		/// A single animation instance shared by every list row, the achievement popup and the
		/// level-up sequence, so each user picks its own sequence when drawing.
		/// </summary>
		private SpriteAnimeObject objectBase = new SpriteAnimeObject();
		/// <summary>
		/// "New" marker animation shared by all rows; main advances it once per frame while no
		/// popup is open.
		/// </summary>
		private SpriteAnimeObject newAnim = new SpriteAnimeObject();
		/// <summary>
		/// Base stats copied from local user data before the check runs, used as the "before" side
		/// of the level-up screen.
		/// </summary>
		private get_base_state_R m_baseInfo1 = null;
		/// <summary>
		/// Base stats from the server after the check, used as the "after" side; stays null when no
		/// level-up is pending.
		/// </summary>
		private get_base_state_R m_baseInfo2 = null;
		private BaseLevelupObject m_levelUp = null;
		private SpriteAnimeObject baseLevelup = new SpriteAnimeObject();
		/// <summary>
		/// Static, so a loaded list is shared by every instance of this window and outlives any one
		/// of them.
		/// </summary>
		private static List<PerformanceListObject> m_list = null;

		public PerformanceWindow (MenuScene manager)
		{
				m_manager = manager;
				return;
		}

		/// <summary>
		/// Order matters: each check's success callback sets m_achievement and m_levelUp, which the
		/// list, second base-state and user-info request builders read when deciding whether to
		/// send a request.
		/// </summary>
		public override NetworkThreadObject[] startConnect ()
		{
				NetworkThreadObject[] la_object;

				la_object = new NetworkThreadObject[] {
						LocalSaveData.createGetTicketThread (m_manager, NetworkSetting.IS_DUMMY_CONNECT_PERFORMANCE),
						createBaseInfoThread (NetworkSetting.IS_DUMMY_CONNECT_PERFORMANCE),
						createPerfomanseCheckThread (NetworkSetting.IS_DUMMY_CONNECT_PERFORMANCE),
						createPerfomanseListThread (NetworkSetting.IS_DUMMY_CONNECT_PERFORMANCE),
						createBaseInfoThread2 (NetworkSetting.IS_DUMMY_CONNECT_PERFORMANCE),
						createLoadUserInfoThread (m_manager, NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),
            NetworkThread.createDummeyThread (m_manager),
				};
				return la_object;
		}

		public override bool isDrawGuide ()
		{
				return false;
		}

		/// <summary>
		/// Runs after the connections; it reads m_list.Count with no null check, so the list thread
		/// must already have filled m_list.
		/// </summary>
		public override void init ()
		{
				SpriteAnimeObject la_button = new SpriteAnimeObject ();

				la_button.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
				la_button.ChangeSeq (4);
				// The return button uses sequence 4 of the halo animation, with frame 4 for idle
				// and frame 5 while touched.
				m_return.setSpriteAnime (la_button, 0, 0);
				m_return.Pos.Set (630, 360, 0);
				m_return.noTouchIndex = 4;
				m_return.onTouchIndex = 5;
				m_return.Width = 80;
				m_return.Height = 80;
				m_return.m_touchSe = 3;
        
				m_frame.addObject (new IResCallBackObject (frame_main, frame_draw));
				// Only rows left visible by reCrateList count toward the scroll height.
				int li_count = 0;
				for (int i = 0; i < m_list.Count; i++) {
						if (m_list [i].m_hide == false) {
								li_count ++;
						}
				}
				
				// Content height is 100 plus 42 per visible row; for example 10 visible rows give
				// 520, so a 480-high view scrolls by 40.
				m_frame.setWindowSize (720, 480, 720, 100 + li_count * 42);
				m_frame.m_pos.set (0, 0, 0);
				m_frame.drawBackSprite = false;
				m_frame.drawScrollBerHeight = false;
				m_frame.drawScrollBerWidth = false;

				m_ber.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
				m_berText.copy (m_ber);
				m_ber.ChangeSeq (0);
				m_berText.ChangeSeq (11);
				m_ber.m_pos.Set (0, 0, -1);
				m_berText.m_pos.Set (0, 0, -1);
				m_ber.Update ();
				m_berText.Update ();
				objectBase.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/jisseki.bytes");
				newAnim.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/jisseki.bytes");
				newAnim.ChangeSeq (2);
				baseLevelup.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/kyoten_lvup.bytes");
				baseLevelup.ChangeSeq (0);
				m_guide = GuideObject.createObject ("実績の確認ができます", 440+120);
				m_guide.m_pos.set (0, 60, 0);
				// Every row draws through the same two animation objects rather than owning its
				// own.
				for (int i = 0; i < m_list.Count; i++) {
						m_list [i].m_anim = objectBase;
						
						m_list [i].m_newAnim = newAnim;
						
				}
				// Popups that exist get the shared animation; the level-up object also receives
				// both base snapshots, which its init step needs to compute the level range.
				if (m_achievement != null) {
						m_achievement.m_anim = objectBase;
						m_achievement.idSetPerformance (m_list);
				}

				if (m_levelUp != null) {
						m_levelUp.m_befor = m_baseInfo1;
						m_levelUp.m_after = m_baseInfo2;
						m_levelUp.m_anim = objectBase;
						m_levelUp.m_levelup = baseLevelup;
				}
		}

		/// <summary>
		/// Hides part of the list and lays the rest out. The first seven rows always stay visible.
		/// Past them, an unreached row is hidden only when the row before it is also unreached, so
		/// the first unreached row after a reached one is still shown as the next goal.
		/// </summary>
		private void reCrateList ()
		{
				for (int i = 0; i < m_list.Count; i++) {
						// Indices 0 through 6 are never hidden.
						if (i <= 6) {
								continue;
						}
						if (m_list [i].m_flag == false) {
								if (i > 0) {
										// This compares the previous row's m_flag, not its m_hide.
										// For example, with row 6 reached and rows 7, 8 and 9 not
										// reached, row 7 stays visible and rows 8 and 9 are
										// hidden.
										if (m_list [i - 1].m_flag == false) {
												m_list[i].m_hide = true;
										}
								} else {
										m_list[i].m_hide = true;
								}
						}
				}

				int li_count = 0;
				short li_index = 0;
				// Visible rows are packed from y = 100 in 42-pixel steps, so the third visible row
				// sits at 184 whatever its list index.
				for (int i = 0; i < m_list.Count; i++) {
						if (m_list [i].m_hide == true) {
								continue;
						}
						m_list [i].m_pos.set (0,100 + li_count * 42, 0);
						m_list [i].index = li_index;
						// Alternates 0/1 across visible rows only, so the striped background stays
						// regular even after hidden rows are removed.
						li_index = li_index == 0 ? (short)1 : (short)0;
						li_count++;
				}
		}

		/// <summary>
		/// The popups are modal. While either exists, only it gets input and the list, guide and
		/// return button are frozen.
		/// </summary>
		public override void main (IResInput input)
		{
				if (m_achievement != null) {
						m_achievement.main (input);
						if (m_achievement.isEnd ()) {
								// Once the popup reports it is closed it is dropped, so the
								// level-up sequence, if any, takes over on the next frame.
								m_achievement = null;
						}
						return;
				} else if (m_levelUp != null) {
						// BaseLevelupObject.main returns non-zero only when its last stage
						// finishes.
						if (m_levelUp.main (input) != 0) {
								m_levelUp = null;
						}
						return;
				}
				m_guide.main ();
				newAnim.Update ();
				m_frame.main (input);
				// The return button or the device back key leaves the window; popups consume input
				// first, so this is reachable only after they close.
				if (m_return.isTouchUp (input) || input.isBackKey ()) {
						m_manager.popScene ();
						return;
				}
		}

		/// <summary>
		/// The background, list frame and return button are always drawn; the active popup is drawn
		/// last so its dimming layer covers them.
		/// </summary>
		public override void draw ()
		{
				
				IRes2DManager.drawSprite (GameResourcesRoot.TEXTURE_PATH + "bg/bg_etc.png", 0, 0, 720, 480, 
				0.0f, IRes2DManager.IDENTITY, 1, 1, 1, 1, 0, 0, 1, 1);
				m_frame.draw ();
				m_return.draw ();
				if (m_achievement != null) {
						m_achievement.draw ();
				} else if (m_levelUp != null) {
						m_levelUp.draw ();
				}
		}
    
		private int frame_main (IResInput input)
		{
				return 0;
		}

		/// <summary>
		/// Called by the window frame with its scroll offset; draws the title bar and guide, then
		/// only the rows on screen.
		/// </summary>
		private void frame_draw (IRes.Math.Vector3 scroll)
		{
				m_ber.Draw ();
				m_ber.drawSetSequenceAndTime (45, 0, IRes.Math.Matrix44.identity ());
				m_guide.draw ();
				for (int i = 0; i < m_list.Count; i++) {
						// A row is drawn when its scrolled y lies between -42 and 480; for example
						// a row at y 142 with scroll.y -200 gives -58 and is skipped.
						if (m_list [i].m_pos.y + scroll.y > -42 && m_list [i].m_pos.y + scroll.y < 480) {
								m_list [i].draw ();
						}
				}
		}

    /// <summary>
    /// Does its work immediately when startConnect builds the job array, copying base stats from
    /// local user data into m_baseInfo1. It returns null, so that slot of the array holds null.
    /// </summary>
    private NetworkThreadObject createBaseInfoThread(bool dummy = true)
    {
	  m_baseInfo1 = new get_base_state_R();
	  
	  m_baseInfo1.base_level =GlobalDatas.m_userdata.m_colonyLevel;
	  m_baseInfo1.character_storage = GlobalDatas.m_userdata.m_char_storage;
	  m_baseInfo1.unit_storage = GlobalDatas.m_userdata.m_unit_storage;
	  m_baseInfo1.ship_storage = GlobalDatas.m_userdata.m_ship_storage;
	  m_baseInfo1.option_part_storage = GlobalDatas.m_userdata.m_op_storage;
	  m_baseInfo1.friend_max = GlobalDatas.m_userdata.m_friend_max;
	  // maxEN is narrowed to short to match the response field's type.
	  m_baseInfo1.en_max = ((short)GlobalDatas.m_userdata.m_maxEN);
	  return null;
    }

	/// <summary>
	/// Fetches base state after the check so the level-up screen can show the new values.
	/// </summary>
	private NetworkThreadObject createBaseInfoThread2(bool dummy = true)
	{
				return new NetworkThreadObject (
						() => {
								// No request is built unless the check reply created a level-up
								// sequence.
								if (m_levelUp == null)
										return null;

								get_base_state_Q req = new get_base_state_Q ();
								req.user_id = LocalSaveData.getUserID ();
								return req;
						}, 
						m_manager.createSuccessCall ((r) => {
								// When the callback receives null, fixed sample stats stand in for
								// a response.
								if (r == null) {
										get_base_state_R dummy1 = new get_base_state_R ();
										dummy1.base_level = 12;
										dummy1.en_max = 120;
										dummy1.friend_max = 12;
										dummy1.unit_storage = 35;
										dummy1.ship_storage = 12;
										dummy1.option_part_storage = 32;
										dummy1.character_storage = 21;
										r = dummy1;

								}
								
								m_baseInfo2 = (get_base_state_R)r;
								// A higher base level than in the local snapshot queues one more
								// connection to reload save data.
								if(m_baseInfo2.base_level > m_baseInfo1.base_level) {
									m_manager.addConnectObject(NetworkThread.createLoadSaveDataThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_PERFORMANCE));
								}
						}), m_manager.createErrorCall (() => {
							
						}),
						dummy);
	}
	
	/// <summary>
	/// Sends the user and ticket IDs and turns the reply into the achievement popup and the
	/// level-up sequence; the thread is given a 2048 buffer size.
	/// </summary>
	private NetworkThreadObject createPerfomanseCheckThread(bool dummy = true)
    {
		return new NetworkThreadObject (
				() => {
							check_performance_Q req = new check_performance_Q();
							req.user_id = LocalSaveData.getUserID();
							req.ticket_id = LocalSaveData.getTicketID();
                    		return req;
                  	},
				m_manager.createSuccessCall ((r) => {
							// A null reply is replaced by a sample with five cleared entries, a
							// level-up flag and two present entries.
							if (r == null) {
								check_performance_R dummy1 = new check_performance_R();
								dummy1.capital = new int[]{1000,2000,3000,4000,5000};
								dummy1.exp = new int[]{10,20,30,40,50};
								dummy1.name = new string[]{"クエストを1回クリアaaaaaaaaaaaa","Ｇコロシアムで1勝する","トレードを1回行った","1人フレンドを作った","開発を1回行った"};
								dummy1.num = 5;
								dummy1.level_up = 1;
								dummy1.list_num = 2;
								dummy1.list_array = new present_data[] { new present_data () , new present_data () };
								dummy1.list_array[0].type = 6;
								dummy1.list_array[0].value = 1000;
								dummy1.list_array[1].type = 4;
								dummy1.list_array[1].card_id = 10000001;
								r = dummy1;

							}
                    		// createObject returns null when the reply lists zero entries, so no
                    		// popup appears.
                    		m_achievement = AchievementFrame.createObject ((check_performance_R)r);
							if (m_achievement != null) {
									if(m_achievement.m_list != null && m_achievement.m_list.Count > 0) {
										// This static flag is raised only when the popup actually
										// has rows.
										MainWindow.m_loadPerformanceFlag = true;
									}
							}
							// Null unless the reply's level_up is non-zero.
							m_levelUp = BaseLevelupObject.createObject ((check_performance_R)r);
							
							// The ticket is cleared once the check reply has been handled.
							LocalSaveData.deleteTicketID();
		              	}), 
				m_manager.createErrorCall (() => {

			            }),
				dummy){m_bytesize = 2048};
    }
    
    /// <summary>
    /// Loads the full performance list, then hides and lays it out with reCrateList.
    /// </summary>
    private NetworkThreadObject createPerfomanseListThread(bool dummy = true)
    {
		return new NetworkThreadObject (
				() => {
							// With nothing new cleared and a list already held, no request is
							// built, so the cached list stays in place.
							if (m_achievement == null && m_list != null)
									return null;
							get_performance_list_Q req = new get_performance_list_Q ();
							req.user_id = LocalSaveData.getUserID ();
							return req;
						},
				m_manager.createSuccessCall ((r) => {
							if(r == null) {
								
								// Null replies get randomly flagged sample rows instead.
								m_list = PerformanceListObject.createDummeyObjects();
								reCrateList();
								return;
							}

							get_performance_list_R req = (get_performance_list_R)r;
							m_list = PerformanceListObject.createObjects (req);
							reCrateList ();
							
		              	}), 
				m_manager.createErrorCall (() => {

			            }),
				dummy);
    }
    
    /// <summary>
    /// Reloads the player's user data into GlobalDatas after performances were cleared.
    /// </summary>
    public NetworkThreadObject createLoadUserInfoThread(MenuScene manager, bool dummy)
    {
            return new NetworkThreadObject(()=> {
										// Skipped when the check produced no achievement popup.
										if (m_achievement == null)
												return null;
                                          load_user_info_Q req = new load_user_info_Q ();
                                          req.user_id = LocalSaveData.getUserID();

                                          return req;
                                      },
                                      manager.createSuccessCall((r) => {
										if (r == null)
												return;
                                          load_user_info_R req = (load_user_info_R)r;
                                          GlobalDatas.m_userdata.loadUserData(req);
                                          return;
                                      }),
                                      manager.createErrorCall(() => {
					                  }),
                                      dummy);
    }


		/// <summary>
		/// One 92-pixel row of the achievement popup, showing the cleared task and its base-EXP and
		/// capital rewards.
		/// </summary>
		private class PerformanceObject : AchievementFrame.DrawBaseObject
		{
				public float size = 0.0f;
				public string m_name = "Ｇコロシアムで階級を学徒兵にする";
				public int m_id = 1;
				public int m_exp = 100;
				public int m_capital = 10000;

				public PerformanceObject ()
				{
						return;
				}

				public override void draw ()
				{
						base.draw ();
						// The fitted text width is measured on the first draw and cached; size
						// stays 0 until then.
						if (size <= 0) {
								size = IRes2DManager.getStringSafeSize_Width ("\n" + m_name + "\nをクリアしました", 8, 250);
						}
						IRes2DManager.drawText ("\n" + m_name + "\nをクリアしました", m_pos.x + 5, m_pos.y + 20, 0, Color.black, size, 8, TextAnchor.UpperLeft);
                    	IRes2DManager.drawText ("拠点EXP +" + m_exp + "\ncapital +" + m_capital, m_pos.x + 280, m_pos.y + 40, 0, Color.red, 7, 7, TextAnchor.UpperLeft);
                    	if (m_anim != null) {
                        		// Reward badge drawn from sequence 7 of the shared animation, just
                        		// left of the reward text.
                        		m_anim.drawSetSequenceAndTime (7, 0, IRes.Math.Matrix44.createTranslate (m_pos.x + 260, m_pos.y + 25, 0));
                    	}
				}
		}

		/// <summary>
		/// One 92-pixel row of the level-up bonus popup, showing a single reward item.
		/// </summary>
		private class BaseLevelupBounsObject : AchievementFrame.DrawBaseObject
		{
				public PresentsList.PresentsObject m_object = null;
				/// <summary>
				/// Indexed by the reward's m_value for operator rewards; entry 0 holds no file name
				/// and the table covers values 0 to 18.
				/// </summary>
				string[] operator_path = { "", "ope_ct_001.png", "ope_ct_002.png", "ope_ct_003.png", "ope_ct_004.png", "ope_ct_005.png", "ope_ct_006.png", "ope_ct_007.png", "ope_ct_008.png", "ope_ct_009.png", "ope_ct_010.png", "ope_ct_011.png", "ope_ct_012.png", "ope_ct_013.png", "ope_ct_014.png", "ope_ct_015.png", "ope_ct_016.png", "ope_ct_017.png", "ope_ct_018.png" };

				public BaseLevelupBounsObject ()
				{
						return;
				}

				public override void draw ()
				{
						base.draw ();
						if (m_object == null) {
								return;
						}
						// Type 0 uses the operator image and name tables; types 4 and 5 use the
						// reward object's texture and card name; type 6 prints only an amount. Any
						// other type draws just the row separators.
						switch (m_object.getType ()) {
						case 0:
								IRes2DManager.drawSprite (GameResourcesRoot.TEXTURE_PATH + "menu/operator/" + operator_path[m_object.m_value], -44, -44, 44, 44, 0.0f, IRes.Math.Matrix44.createTranslate (m_pos.x + 370, m_pos.y + 48, m_pos.z), 1f, 1, 1, 1, 0, 0, 1, 1);
                    		IRes2DManager.drawText ("[オペレータ] ", m_pos.x + 5, m_pos.y + 15, 0, Color.black, 10, 10, TextAnchor.UpperLeft);
								IRes2DManager.drawText (DataBaseOperator.m_operatorInfo [m_object.m_value].Name, m_pos.x + 5, m_pos.y + 35, 0, Color.black, 10, 10, TextAnchor.UpperLeft);
								break;
						case 4:
								IRes2DManager.drawSprite (m_object.m_texpath, -44, -44, 44, 44, 0.0f, IRes.Math.Matrix44.createTranslate (m_pos.x + 370, m_pos.y + 48, m_pos.z), 1f, 1, 1, 1, 0, 0, 1, 1);
                    		IRes2DManager.drawText ("[オプションパーツ]", m_pos.x + 5, m_pos.y + 15, 0, Color.black, 10, 10, TextAnchor.UpperLeft);
								IRes2DManager.drawText (m_object.m_cardName, m_pos.x + 5, m_pos.y + 35, 0, Color.black, 10, 10, TextAnchor.UpperLeft);
								break;
						case 5:
								IRes2DManager.drawSprite (m_object.m_texpath, -44, -44, 44, 44, 0.0f, IRes.Math.Matrix44.createTranslate (m_pos.x + 370, m_pos.y + 48, m_pos.z), 1f, 1, 1, 1, 0, 0, 1, 1);
                    		IRes2DManager.drawText ("[アイテム]", m_pos.x + 5, m_pos.y + 15, 0, Color.black, 10, 10, TextAnchor.UpperLeft);
								IRes2DManager.drawText (m_object.m_cardName, m_pos.x + 5, m_pos.y + 35, 0, Color.black, 10, 10, TextAnchor.UpperLeft);
								break;
						case 6:
								IRes2DManager.drawSprite (m_object.m_texpath, -44, -44, 44, 44, 0.0f, IRes.Math.Matrix44.createTranslate (m_pos.x + 370, m_pos.y + 48, m_pos.z), 1f, 1, 1, 1, 0, 0, 1, 1);
                    		IRes2DManager.drawText ("" + m_object.m_value + "キャピタル", m_pos.x + 5, m_pos.y + 35, 0, Color.black, 10, 10, TextAnchor.UpperLeft);
								break;
						}
				}
		}

		/// <summary>
		/// One row of the main performance list with its name, rank letter, reached flag and "new"
		/// marker.
		/// </summary>
		public class PerformanceListObject
		{
				public string m_name = "";
				public int m_id = 0;
				public IRes.Math.Vector3 m_pos = new IRes.Math.Vector3 ();
				public string m_rank = "";
				public bool m_new = false;
				public SpriteAnimeObject m_anim = new SpriteAnimeObject ();
                public SpriteAnimeObject m_newAnim = null;
				public bool m_flag = false;
				public bool m_hide = false;
				public short index = 0;

				public PerformanceListObject ()
				{
				}

				/// <summary>
				/// Builds 26 sample rows from the first 26 names, with random "new" and reached
				/// flags.
				/// </summary>
				public static List<PerformanceListObject> createDummeyObjects ()
				{
						List<PerformanceListObject> list = new List<PerformanceListObject> ();
						string[] names = { "クエストを1回クリア", "Ｇコロシアムで1勝する", "トレードを1回行った", "1人フレンドを作った",
				"開発を1回行った","設計を1回行った", "強化を1回行った", "ＧＪを1回行った", 
				"クエストを2回クリア", "Ｇコロシアムで2勝する", "Ｇコロシアムで階級を学徒兵にする", "トレードを2回行った", 
				"2人フレンドを作った", "開発を2回行った", "設計を2回行った", "強化を2回行った", "ＧＪを2回行った",
				"ＭＳ図鑑が10体埋まった", "キャラクター図鑑が10体埋まった", "戦艦図鑑が10体埋まった", "緊急クエストを1回行った",
				"ギルドに入った", "イベントで500位までにランク入りした", "ガシャを1回まわした", "リビルドガシャを1回まわした",
				"ＭＳのレベルが10に達した", "キャラクターのレベルが10に達した", "戦艦のレベルが10に達した", "限界突破を5回発生した"};
						for (int i = 0; i < 26; i++) {
								PerformanceListObject obj = new PerformanceListObject ();
								obj.m_name = names [i];
								obj.m_id = i + 1;
								obj.m_new = (GameParameter.getRandum (2) == 0);
								obj.m_pos.set (0, 115 + i * 42, 0);
								obj.m_rank = "D";
								obj.m_flag = (GameParameter.getRandum (2) == 0);
								obj.index = (short)(i % 2);
								list.Add (obj);
						}
						return list;
				}

				/// <summary>
				/// Builds one row per entry of the list reply, using parallel arrays indexed by i.
				/// </summary>
				public static List<PerformanceListObject> createObjects (get_performance_list_R r)
				{
						List<PerformanceListObject> list = new List<PerformanceListObject> ();
						// Maps the reply's rank number to a letter; for example 3 gives "B", 0
						// gives an empty string and 8 gives "?".
						string[] rank = { "", "D", "C", "B", "A", "S", "SS", "SSS", "?" };
						for (int i = 0; i < r.num; i++) {
								PerformanceListObject obj = new PerformanceListObject ();
								obj.m_name = r.name [i];
								obj.m_id = i + 1;
								obj.m_new = (r.new_flag [i] == 1);
								// This position is provisional; reCrateList re-lays visible rows
								// from y = 100.
								obj.m_pos.set (0, 115 + i * 42, 0);
								obj.m_rank = rank [r.rank [i]];
								obj.m_flag = (r.flag [i] == 1);
								obj.index = (short)(i % 2);
								list.Add (obj);
						}
						return list;
				}

				public void main ()
				{
						return;
				}

				/// <summary>
				/// Unreached rows draw grey with dark-grey text. The shared animation's color is
				/// reset to white afterwards because every row draws through the same object.
				/// </summary>
				public void draw ()
				{
						if (m_hide) 
							return;


						Color tcolor = Color.black;
						if (!m_flag) {
								m_anim.color.setR (100);
								m_anim.color.setG (100);
								m_anim.color.setB (100);
								tcolor.r = 0.25f;
								tcolor.g = 0.25f;
								tcolor.b = 0.25f;
						}
						// index picks sequence 0 or 1 of the shared animation, alternating the row
						// background.
						m_anim.drawSetSequenceAndTime (index, 0, IRes.Math.Matrix44.createTranslate (m_pos));
						IRes2DManager.drawText (m_name, m_pos.x + 7, m_pos.y + 10, 0, tcolor, 10, 10, TextAnchor.UpperLeft);
                    	IRes2DManager.drawText (m_rank, m_pos.x + 495, m_pos.y + 8, 0, tcolor, 14, 14, TextAnchor.UpperCenter);
                    	if (m_new) {
                        		m_newAnim.Draw (IRes.Math.Matrix44.createTranslate (m_pos.x + 535, m_pos.y + 5, 0));
                    	}
						m_anim.color.setR (255);
						m_anim.color.setG (255);
						m_anim.color.setB (255);
				}
		}

		/// <summary>
		/// Modal popup listing rows in a scrolling 92-pixel-per-row frame with an OK button; used
		/// both for cleared performances and for level-up bonuses.
		/// </summary>
		public class AchievementFrame
		{
				public List<DrawBaseObject> m_list = new List<DrawBaseObject> ();
				private IResWindowFrame m_frame = new IResWindowFrame ();
				private IResTouchButton m_button = new IResTouchButton ();
				private bool m_isEnd = false;
				public SpriteAnimeObject m_anim = null;
				public SpriteAnimeObject m_anim2 = null;
				public SpriteAnimeObject m_anim3 = null;
				public IRes.Math.Vector3 m_pos = new IRes.Math.Vector3 ();
				/// <summary>
				/// Sequence of m_anim used as the popup background: 3 as built, and levelup_main
				/// switches it to 4.
				/// </summary>
				public short index = 3;

				public AchievementFrame ()
				{
						return;
				}

				public static AchievementFrame createTest ()
				{
						string[] names = { "クエストを1回クリア", "Ｇコロシアムで1勝する", "トレードを1回行った", "1人フレンドを作った",
				"開発を1回行った","設計を1回行った", "強化を1回行った", "ＧＪを1回行った", 
				"クエストを2回クリア", "Ｇコロシアムで2勝する", "Ｇコロシアムで階級を学徒兵にする", "トレードを2回行った", 
				"2人フレンドを作った", "開発を2回行った", "設計を2回行った", "強化を2回行った", "ＧＪを2回行った",
				"ＭＳ図鑑が10体埋まった", "キャラクター図鑑が10体埋まった", "戦艦図鑑が10体埋まった", "緊急クエストを1回行った",
				"ギルドに入った", "イベントで500位までにランク入りした", "ガシャを1回まわした", "リビルドガシャを1回まわした",
				"ＭＳのレベルが10に達した", "キャラクターのレベルが10に達した", "戦艦のレベルが10に達した", "限界突破を5回発生した"}; ;
						AchievementFrame frame = new AchievementFrame ();
						for (int i = 0; i < 10; i++) {
								PerformanceObject obj = new PerformanceObject ();
								obj.m_name = names [i];
								obj.m_id = i + 1;
								// Random values are made non-negative and cast to short before
								// being stored in the int fields.
								obj.m_exp = (short)IRes.Math.Common.ABS (GameParameter.getRandum (1000));
								obj.m_capital = (short)IRes.Math.Common.ABS (GameParameter.getRandum (100000));
								obj.m_pos.set (0, i * 92, 0);
								frame.m_list.Add (obj);
						}
						frame.m_frame.setWindowSize (500, 300, 500, frame.m_list.Count * 92);
						frame.m_frame.drawBackSprite = false;
						frame.m_frame.drawScrollBerHeight = false;
						frame.m_frame.drawScrollBerWidth = false;
						frame.m_frame.addObject (new IResCallBackObject (frame.frame_main, frame.frame_draw));
						frame.m_frame.m_pos.set (110, 50, 0);
						frame.m_button.Pos.Set (360, 400, 0);
						frame.m_button.Width = 200;
						frame.m_button.Height = 50;
						frame.m_button.Text = "OK";
						return frame;
				}

				/// <summary>
				/// Returns null for an empty reply. The view is 280 high and the content is 92 per
				/// row, so for example 4 rows (368) scroll while 3 rows (276) fit.
				/// </summary>
				public static AchievementFrame createObject (check_performance_R r)
				{
						if (r.num == 0) {
								return null;
						}
						AchievementFrame frame = new AchievementFrame ();
						for (int i = 0; i < r.num; i++) {
								PerformanceObject obj = new PerformanceObject ();
								obj.m_name = r.name [i];
								obj.m_id = 0;
								obj.m_exp = r.exp [i];
								obj.m_capital = r.capital [i];
								obj.m_pos.set (0, i * 92, 0);
								frame.m_list.Add (obj);
						}
						frame.m_frame.setWindowSize (419, 280, 419, frame.m_list.Count * 92);
						frame.m_frame.drawBackSprite = false;
						frame.m_frame.drawScrollBerHeight = false;
						frame.m_frame.drawScrollBerWidth = false;
						frame.m_frame.addObject (new IResCallBackObject (frame.frame_main, frame.frame_draw));
						frame.m_frame.m_pos.set (155, 110, 0);
						frame.m_button.Pos.Set (360, 425, 0);
						frame.m_button.Width = 115;
						frame.m_button.Height = 45;
						frame.m_button.Text = "OK";
						frame.m_button.m_touchSe = 4;
						frame.index = 3;
						return frame;
				}

				/// <summary>
				/// Builds the bonus popup from present entries; returns null for an empty list,
				/// which lets the level-up sequence end without a bonus screen.
				/// </summary>
				public static AchievementFrame createObjectBase (List<present_data> r)
				{
						if (r.Count == 0) {
								return null;
						}
						AchievementFrame frame = new AchievementFrame ();
						for (int i = 0; i < r.Count; i++) {
								BaseLevelupBounsObject obj = new BaseLevelupBounsObject ();
								obj.m_object = PresentsList.PresentsObject.createObject (PresentsList.PresentData.createObject (r [i]));
								// The entry's raw value is copied over after conversion, since
								// type 0 and type 6 rows draw from m_value.
								obj.m_object.m_value = r [i].value;

								obj.m_pos.set (0, i * 92, 0);
								frame.m_list.Add (obj);
						}
						frame.m_frame.setWindowSize (419, 280, 419, frame.m_list.Count * 92);
						frame.m_frame.drawBackSprite = false;
						frame.m_frame.drawScrollBerHeight = false;
						frame.m_frame.drawScrollBerWidth = false;
						frame.m_frame.addObject (new IResCallBackObject (frame.frame_main, frame.frame_draw));
						frame.m_frame.m_pos.set (155, 110, 0);
						frame.m_button.Pos.Set (360, 422.5f, 0);
						frame.m_button.Width = 114;
						frame.m_button.Height = 45;
						frame.m_button.Text = "OK";
						frame.m_button.m_touchSe = 4;
						frame.index = 3;
						return frame;
				}

				/// <summary>
				/// Keeps the background sequence in step with index and advances the animations;
				/// nothing animates until a caller assigns m_anim.
				/// </summary>
				public void main (IResInput input)
				{
						if (m_anim != null) {
								if (m_anim.GetSeqIndex () != index) {
										m_anim.ChangeSeq (index);
								}
								m_anim.Update ();
								// Two copies of the shared animation are made once, on sequences 9
								// and 10, placed near the top and bottom of the frame.
								if (m_anim2 == null) {
										m_anim2 = new SpriteAnimeObject ();
										m_anim2.copy (m_anim);
										m_anim2.ChangeSeq (9);
										m_anim2.m_pos.Set (360, 130, -1);
										m_anim2.Update ();
								} else {
										m_anim2.Update ();
								}
								if (m_anim3 == null) {
										m_anim3 = new SpriteAnimeObject ();
										m_anim3.copy (m_anim);
										m_anim3.ChangeSeq (10);
										m_anim3.m_pos.Set (360, 370, -1);
										m_anim3.Update ();
								} else {
										m_anim3.Update ();
								}
								
						}
						m_frame.main (input);
						// OK or the back key only marks the popup ended; the owner checks isEnd
						// and discards it.
						if (m_button.isTouchUp (input) || input.isBackKey ()) {
								m_isEnd = true;
								return;
						}
				}

				/// <summary>
				/// m_anim is used without a null check here, so it must be assigned before the
				/// first draw; PerformanceWindow.init and levelup_main do this.
				/// </summary>
				public void draw ()
				{
						if (m_anim.GetSeqIndex () != index) {
								m_anim.ChangeSeq (index);
								m_anim.Update ();
						}
						// Clears depth and lays a half-transparent black layer over the whole
						// screen before drawing the popup.
						IRes2DManager.clearDepth (0, 0, 720, 480, 100);
						IRes2DManager.drawSprite ("", 0, 0, 720, 480, 1, IRes2DManager.IDENTITY, 0, 0, 0, 0.5f, 0, 0, 1, 1);
						m_anim.Draw (IRes.Math.Matrix44.createTranslate (0, 0, 0));
						m_frame.draw ();
						m_anim.drawSetSequenceAndTime (5, 0, IRes.Math.Matrix44.createTranslate (303, 400, 0));
						// The top marker shows when the list is scrolled away from the top; the
						// bottom marker shows while content remains below the visible area.
						if (m_anim2 != null && m_frame.m_scroll.y != 0) {
								m_anim2.Draw ();
						}
						if (m_anim3 != null && m_frame.m_scroll.y + m_frame.Height < m_frame.HeightMax) {
								m_anim3.Draw ();
						}
				}

				private int frame_main (IResInput input)
				{
						return 0;
				}

				private void frame_draw (IRes.Math.Vector3 scroll)
				{
						for (int i = 0; i < m_list.Count; i++) {
								// Only rows whose scrolled y lies between -92 and 380 are drawn,
								// and each receives the current shared animation first.
								if (m_list [i].m_pos.y + scroll.y >= -92 && m_list [i].m_pos.y + scroll.y <= 380) {
										m_list [i].m_anim = m_anim;
										m_list [i].draw ();
								}
						}
				}

				public bool isEnd ()
				{
						return m_isEnd;
				}

				public void idSetPerformance (List<PerformanceListObject> list)
				{
				}

				/// <summary>
				/// Base row type: holds a position and an animation, and draws a separator at the
				/// row's top and bottom edge.
				/// </summary>
				public class DrawBaseObject
				{
						public IRes.Math.Vector3 m_pos = new IRes.Math.Vector3 ();
						public SpriteAnimeObject m_anim = null;

						public DrawBaseObject ()
						{
						}

						public virtual void main ()
						{
								return;
						}

						public virtual void draw ()
						{
								if (m_anim != null) {
										m_anim.drawSetSequenceAndTime (6, 0, IRes.Math.Matrix44.createTranslate (4, m_pos.y, 0));
										m_anim.drawSetSequenceAndTime (6, 0, IRes.Math.Matrix44.createTranslate (4, m_pos.y + 92, 0));
								}
						}
				}
		}

		/// <summary>
		/// Runs the base level-up as a staged sequence by swapping the m_main and m_draw delegates.
		/// The stages go init, then levelup_effect (the animation), then levelup_main (the stat
		/// comparison), then bonus_main (the reward popup), whose non-zero return ends it.
		/// </summary>
		public class BaseLevelupObject
		{
				public get_base_state_R m_befor;
				public get_base_state_R m_after;
				public delegate int CallMain (IResInput input);

				public delegate void CallDraw ();

				private CallMain m_main = null;
				private CallDraw m_draw = null;
				private AchievementFrame m_frame = null;
				private IResTouchButton m_button = new IResTouchButton ();
				public SpriteAnimeObject m_anim = null;
				public SpriteAnimeObject m_levelup = null;
				private List<present_data> m_presents = new List<present_data> ();
				private float fontsize = 10;

				public BaseLevelupObject ()
				{
						return;
				}

				public static BaseLevelupObject createObject (check_performance_R r)
				{
						if (r.level_up == 0) {
								return null;
						}
						BaseLevelupObject obj = new BaseLevelupObject ();
						obj.m_presents = new List<present_data> (r.list_array);
						obj.m_button.Pos.Set (360, 422.5f, 0);
						obj.m_button.Width = 114;
						obj.m_button.Height = 45;
						obj.m_button.Text = "OK";
						obj.m_button.m_touchSe = 4;
						// The first main call runs init; m_draw is null until then, so draw shows
						// nothing on the first frame.
						obj.m_main = obj.init;
						return obj;
				}

				public static BaseLevelupObject createObject (check_base_levelup_R r)
				{
						if (r.level_up == 0) {
								return null;
						}
						BaseLevelupObject obj = new BaseLevelupObject ();
						obj.m_presents = new List<present_data> (r.list_array);
						for (int i = 0; i < obj.m_presents.Count; i++) {
							
						}
						obj.m_button.Pos.Set (360, 422.5f, 0);
						obj.m_button.Width = 114;
						obj.m_button.Height = 45;
						obj.m_button.Text = "OK";
						obj.m_button.m_touchSe = 4;
						obj.m_main = obj.init;
						return obj;
				}

				/// <summary>
				/// Returns 0 while the sequence continues and 1 once the bonus stage is done or
				/// absent.
				/// </summary>
				public int main (IResInput input)
				{
						if (m_main != null) {
								return m_main (input);
						}
						return 0;
				}

				public void draw ()
				{
						if (m_draw != null) {
								m_draw ();
						}
				}

				/// <summary>
				/// Moves the sequence to the effect stage and adds every operator unlocked at each
				/// newly reached level to the reward list. It needs m_befor and m_after to be set.
				/// </summary>
				public int init (IResInput input)
				{
						m_main = levelup_effect;
						m_draw = levelup_effect_draw;
						// Covers levels after the old one up to and including the new one; for
						// example, from level 5 to 7 it checks levels 6 and 7.
						for (int i = m_befor.base_level + 1; i < m_after.base_level + 1; i ++) {
								for (int k = 0; k < DataBaseOperator.InfoNum(); k ++) {
										if (DataBaseOperator.m_operatorInfo[k].Lv == i) {
												present_data obj = new present_data ();
												obj.type = 0;
												obj.value = k;
												m_presents.Add (obj);
										}
								}
						}

						m_frame = AchievementFrame.createObjectBase (m_presents);
						// Plays sound effect 33 as the level-up begins.
						IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(33),0);
						// Measures a font size that fits the level-up message within 410 pixels;
						// levelup_draw uses it.
						fontsize = IRes2DManager.getStringSafeSize_Width("拠点レベルが" + m_befor.base_level + "→" + m_after.base_level + "にアップいたしました。", 10, 410);
						return 0;
				}

				public int levelup_main (IResInput input)
				{
						// Hands the shared animation to the bonus popup and sets its background
						// sequence before the bonus stage starts.
						if (m_frame != null) {
								m_frame.m_anim = m_anim;
								m_frame.index = 4;
						}
						if (m_button.isTouchUp (input) || input.isBackKey ()) {
								m_main = bonus_main;
								m_draw = bouns_draw;
								return 0;
						}

						return 0;
				}

				/// <summary>
				/// Shows the level change and each base stat as "before → after", with labels
				/// right-aligned at x 360 and values left-aligned at x 380.
				/// </summary>
				public void levelup_draw ()
				{
						IRes2DManager.clearDepth (0, 0, 720, 480, 100);
						IRes2DManager.drawSprite ("", 0, 0, 720, 480, 1, IRes2DManager.IDENTITY, 0, 0, 0, 0.5f, 0, 0, 1, 1);
						m_anim.drawSetSequenceAndTime (4, 0, IRes.Math.Matrix44.identity ());
						IRes2DManager.drawText ("拠点レベルが" + m_befor.base_level + "→" + m_after.base_level + "にアップいたしました。", 360, 150, 0, Color.black, fontsize, fontsize, TextAnchor.MiddleCenter);

						IRes2DManager.drawText ("クエストＥＮ", 360, 190, 0, Color.black, 10, 10, TextAnchor.UpperRight);
						IRes2DManager.drawText ("" + m_befor.en_max + " → " + m_after.en_max, 380, 190, 0, Color.black, 10, 10, TextAnchor.UpperLeft);
						IRes2DManager.drawText ("フレンド枠", 360, 210, 0, Color.black, 10, 10, TextAnchor.UpperRight);
						IRes2DManager.drawText ("" + m_befor.friend_max + " → " + m_after.friend_max , 380, 210, 0, Color.black, 10, 10, TextAnchor.UpperLeft);
						IRes2DManager.drawText ("戦艦倉庫", 360, 230, 0, Color.black, 10, 10, TextAnchor.UpperRight);
						IRes2DManager.drawText ("" + m_befor.ship_storage + " → " + m_after.ship_storage, 380, 230, 0, Color.black, 10, 10, TextAnchor.UpperLeft);
						IRes2DManager.drawText ("ＭＳ倉庫", 360, 250, 0, Color.black, 10, 10, TextAnchor.UpperRight);
						IRes2DManager.drawText ("" + m_befor.unit_storage + " → " + m_after.unit_storage, 380, 250, 0, Color.black, 10, 10, TextAnchor.UpperLeft);
						IRes2DManager.drawText ("キャラクター倉庫", 360, 270, 0, Color.black, 10, 10, TextAnchor.UpperRight);
						IRes2DManager.drawText ("" + m_befor.character_storage + " → " + m_after.character_storage, 380, 270, 0, Color.black, 10, 10, TextAnchor.UpperLeft);
						IRes2DManager.drawText ("オプション倉庫", 360, 290, 0, Color.black, 10, 10, TextAnchor.UpperRight);
						IRes2DManager.drawText ("" + m_befor.option_part_storage + " → " + m_after.option_part_storage, 380, 290, 0, Color.black, 10, 10, TextAnchor.UpperLeft);
						m_anim.drawSetSequenceAndTime (5, 0, IRes.Math.Matrix44.createTranslate (303, 400, 0));
				}

				/// <summary>
				/// Without a bonus popup the sequence ends at once; otherwise it ends when the
				/// popup is closed.
				/// </summary>
				public int bonus_main (IResInput input)
				{
						if (m_frame == null) {
								return 1;
						}
						m_frame.main (input);
						if (m_frame.isEnd ()) {
								return 1;
						}
						return 0;
				}

				public void bouns_draw ()
				{
						if (m_frame != null) {
								m_frame.draw ();
						}
				}

				/// <summary>
				/// Advances the level-up animation and moves on only after the animation has ended
				/// and the screen is touched.
				/// </summary>
				public int levelup_effect (IResInput input)
				{
						m_levelup.Update ();
						if (m_levelup.isEnd() && input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH)
                        {
								m_main = levelup_main;
								m_draw = levelup_draw;
							
						}
						return 0;
				}

				public void levelup_effect_draw ()
				{
						IRes2DManager.clearDepth (0, 0, 720, 480, 100);
						m_levelup.Draw ();
				}

		}
}
