/*
 * Runs a scrollable mission screen that shows two server-fed lists: challenge cards and ordinary
 * mission cards, each drawn as a row inside an IResWindowFrame. The first connection chains three
 * requests: a time request, a paged mission request, and then a full challenge request. Later, the
 * load-more button repeats that chain, and m_crete_list makes _main rebuild the rows once the
 * challenge reply lands. Each frame, _main turns taps on five bottom buttons into flags; frameMain
 * and frameDraw update and draw only rows inside the scrolled view; _updateNomralAnime plays tap
 * effects and acts when each ends. A multi-select mode marks cards for a disposal dialog, whose
 * result callback removes them and lays the lists out again.
 */
using System.Collections.Generic;
using System;
using IRes;
using IRes.Math;
using UnityEngine;
using PrilaLio;
using System.Security.Cryptography;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

/// <summary>
/// Holds the row lists, sort settings, mode flags and layout cursor that the engine overrides, the
/// frame callbacks and the network callbacks all read and write.
/// </summary>
public class MissionListObject : GGeneObjectInterface
{
	/// <summary>
	/// All display objects come from field initializers; the layout itself is built later in _init.
	/// </summary>
	public MissionListObject()
	{
	}
	
	/// <summary>
	/// Returns the time thread and the mission-list thread only while m_fast_connect is still true,
	/// and null afterwards. The challenge thread is not listed here because the mission thread
	/// queues it on success.
	/// </summary>
	public override NetworkThreadObject[] startConnect()
	{
		if(!m_fast_connect)
		{
			return null;
		}
		return new NetworkThreadObject[]{createTimeThread(false),createMissionListThread(false)};
	}
	
	/// <summary>
	/// Builds the transitions, the parent tree, the row layout and the scroll frame. While the
	/// first connection chain is still pending, it only sets the inherited m_init_flag and returns,
	/// leaving the transitions null.
	/// </summary>
	public override void _init()
	{
		if(m_fast_connect)
		{
			m_init_flag = true;
			return;
		}
		
		// The scene base slides on x from 720 to 0 over keyframes 0 to 20. The bottom-button base
		// slides on y from 480 to 375 over the same keyframes.
		mission_list_scene_move = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal,GameParameter.move_speed,mission_list_scene_base,0,new float[] {0,20f},new UnityEngine.Vector3[]{new UnityEngine.Vector3(720f,0f,0f),new UnityEngine.Vector3(0f,0f,0f)});
		mission_list_under_button_move = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal,GameParameter.move_speed,mission_list_under_button_base,0,new float[] {0,20f},new UnityEngine.Vector3[]{new UnityEngine.Vector3(0f,480f,0f),new UnityEngine.Vector3(0f,375f,0f)});
		
		// Builds the parent tree. Headers and the no-challenge placeholder hang under the scene;
		// the sort and select badges hang under the scene base; the five buttons hang under the
		// button base; each button's touch area and effect hang under that button.
		mission_list_scene_top1.root = mission_list_scene;
		mission_list_scene_top2.root = mission_list_scene;
		mission_list_scene_top1_num.root = mission_list_scene_top1;
		mission_list_scene_top2_num.root = mission_list_scene_top2;
		mission_list_scene_base.root = mission_list_scene;
		mission_list_scene_top2_card.root = mission_list_scene_top2;
		mission_list_scene_top1_card.root = mission_list_scene_top1;
		mission_list_scene_no_challenge.root = mission_list_scene;
		mission_list_scene_sort.root = mission_list_scene_base;
		mission_list_scene_select.root = mission_list_scene_base;
		mission_list_under_button_1_touch.root = mission_list_under_button_1;
		mission_list_under_button_base.root = mission_list_under_button;
		mission_list_under_button_2.root = mission_list_under_button_base;
		mission_list_under_button_3.root = mission_list_under_button_base;
		mission_list_under_button_1.root = mission_list_under_button_base;
		mission_list_under_button_4.root = mission_list_under_button_base;
		mission_list_under_button_5.root = mission_list_under_button_base;
		mission_list_under_button_3_touch.root = mission_list_under_button_3;
		mission_list_under_button_4_effect.root = mission_list_under_button_4;
		mission_list_under_button_4_touch.root = mission_list_under_button_4;
		mission_list_under_button_2_effect.root = mission_list_under_button_2;
		mission_list_under_button_1_effect.root = mission_list_under_button_1;
		mission_list_under_button_3_effect.root = mission_list_under_button_3;
		mission_list_under_button_2_touch.root = mission_list_under_button_2;
		mission_list_under_button_5_effect.root = mission_list_under_button_5;
		mission_list_under_button_5_touch.root = mission_list_under_button_5;
		// Sequence 69 is the one create_menu_data_base uses for sort type 0. It is replaced a few
		// lines below once the saved sort type is applied.
		mission_list_scene_sort.anim.ChangeSeq(69);
		
		
		// Vertical layout cursor. The header takes 30 px, each row takes 80 px (70 px drawn plus a
		// gap), and a 10 px gap separates the sections. Example with 2 challenges and 3 missions:
		// header at 10; rows at 40 and 120; gap moves the cursor to 210 for the second header;
		// missions at 240, 320 and 400; total height 480.
		m_offset_y = 10;
		mission_list_scene_top1.pos.set(10,m_offset_y,0f);
		m_offset_y += 30;
		
		// Order matters here. create() replaces the row's root object, so its position must be set
		// after create() and before init() parents the children to it.
		for(int i = 0 ; m_challenge_data.Count > i ; i++)
		{
			m_challenge_data[i].create();
			m_challenge_data[i].mission_list_charenge_obj.pos.set(0,m_offset_y,0);
			m_challenge_data[i].init();
			m_offset_y += 80;
		}
		
		// When there are no challenges, the placeholder takes one row height so the mission
		// section still starts below it.
		if(m_challenge_data.Count == 0)
		{
			m_no_challenge_flag = true;
			mission_list_scene_no_challenge.pos.set(25f,m_offset_y,0f);
			m_offset_y += 80;
		}
		
		m_offset_y += 10;
		mission_list_scene_top2.pos.set(10,m_offset_y,0);
		m_offset_y += 30;
		
		for(int i = 0 ; m_mission_data.Count > i ; i++)
		{
			m_mission_data[i].create();
			m_mission_data[i].mission_list_normal_obj.pos.set(0,m_offset_y,0);
			m_mission_data[i].init();
			m_offset_y += 80;
		}
		
		// The challenge counter reads loaded challenges over the user's maximum. The mission
		// counter reads loaded missions over the server's total.
		mission_list_scene_top1_num.text = m_challenge_data.Count + "/" + GlobalDatas.m_userdata.m_chaligeMax;
		// A total of zero falls back to the loaded count, so the counter never reads as n/0 before
		// the server total is known.
		if(m_mission_all_num == 0)
		{
			m_mission_all_num = m_mission_data.Count;
		}
		// Fits the counter text width into 80 px at size 10 before the text is set.
		mission_list_scene_top2_num.font.x = IRes2DManager.getStringSafeSize_Width(m_mission_data.Count + "/" + m_mission_all_num,10f,80f);
		mission_list_scene_top2_num.text = m_mission_data.Count + "/" + m_mission_all_num;
		
		// The frame calls frameMain and frameDraw for the content inside its scroll region.
		m_frame.addObject(new IResCallBackObject(frameMain,frameDraw));
		
		// The viewport is 650×280 at (30,90). HeightMax is the content height, but never below
		// 280, so a short list fills the view without scrolling. Only the vertical scroll bar is
		// drawn.
		m_frame.m_pos = new IRes.Math.Vector3(30f,90f,0f);
		m_frame.WidthMax = 650f;
		m_frame.HeightMax = m_offset_y > 280f ? m_offset_y : 280f;
		m_frame.Width = 650f;
		m_frame.Height = 280f;
		m_frame.drawScrollBerWidth = false;
		m_frame.drawScrollBerHeight = true;
		m_frame.m_frameColor = new UnityEngine.Color(0.5f,0.5f,0.5f,0f);
		
		// Restores the saved sort order and type. create_menu_data_base only sorts, so
		// create_menu_data must run after it to reposition the rows, and its true argument also
		// resets the scroll. Both orders add up to the same total height, so the HeightMax set
		// above stays correct.
		m_sort_up_down = LocalSaveData.m_gc_missionSort_ud;
		m_sort_type = LocalSaveData.m_gc_missionSort_type;
		create_menu_data_base(m_sort_type);
		if(m_sort_up_down == 0)
		{
			create_menu_data(true,true);
		}else
		{
			create_menu_data(false,true);
		}
	}
	
	/// <summary>
	/// Runs once per frame for the screen's own controls. The early returns make it idle during a
	/// campaign connection, a pending disposal dialog, or a pending list rebuild.
	/// </summary>
	public override void _main( IResInput input )
	{
		// While this shared flag is set (button 3 sets it before the disposal connection), the
		// screen ignores all input.
		if(ColiseumDefine.m_gpointCampaignConnect)
		{
			return;
		}
		
		// Deferred from _updateNomralAnime. The disposal dialog is created only after the campaign
		// flag is clear. It receives both lists, the rare-selection flag, and destructionresult as
		// its result callback.
		if(m_multi_destruction_create == 1)
		{
			m_multi_destruction_create = 0;
			MenuScene.m_instance.addGGeneObject(new MissionCardDestruction(m_challenge_data,m_mission_data,destructionresult,m_mult_select_rare));
			return ;
		}
		
		// A non-zero value means a reload is in flight. At 1 this frame just waits; at 2,
		// createListData rebuilds the rows.
		if(m_crete_list != 0)
		{
			createListData();
			return ;
		}
		
		// While any row is playing a tap animation, the frame gets an empty IResInput. This stops
		// scrolling or a second tap from landing mid-effect.
		bool input_null = false;
		for(int i = 0 ; m_mission_data.Count > i ; i++)
		{
			if(m_mission_data[i].isNormalAnime())
			{
				input_null = true;
				break;
			}
		}
		for(int i = 0 ; m_challenge_data.Count > i ; i++)
		{
			if(m_challenge_data[i].isNormalAnime())
			{
				input_null = true;
				break;
			}
		}
		m_frame.main(input_null ? new IResInput() : input);
		// The scene base, sort badge and select badge animate in every mode. The rare warning
		// animates only in multi-select mode while a card of rank 3 or higher is selected.
		mission_list_scene_base.main(null);
		mission_list_scene_sort.main(null);
		mission_list_scene_select.main(null);
		if(m_mult_destruction_flag == 1 && m_mult_select_rare)
		{
			mission_list_scene_select_rare.main(null);
		}
		
		// Buttons 1 (sort) and 2 (load more) take touches only outside multi-select mode.
		if(m_mult_destruction_flag == 0)
		{
			if(mission_list_under_button_1_touch.isTouchUp(input))
			{
				mission_list_under_button_1_flag = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
			}
			// Once everything is loaded, the load-more button turns grey and its taps are ignored.
			// Example: 20 loaded with a total of 20 means grey; 20 of 35 means active.
			if(m_mission_data.Count >= m_mission_all_num)
			{
				mission_list_under_button_2.setColor(0.25f,0.25f,0.25f,1);
			}else
			{
				mission_list_under_button_2.setColor(1,1,1,1);
			}
			if(m_mission_data.Count < m_mission_all_num && mission_list_under_button_2_touch.isTouchUp(input))
			{
				mission_list_under_button_2_flag = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
			}
		}
		// Buttons 1 and 2 animate only outside multi-select mode, matching _draw, which hides them
		// there.
		mission_list_under_button_base.main(null);
		if(m_mult_destruction_flag == 0)
		{
			mission_list_under_button_1.main(null);
			mission_list_under_button_2.main(null);
		}
		mission_list_under_button_3.main(null);
		mission_list_under_button_4.main(null);
		mission_list_under_button_5.main(null);
		// Inside multi-select mode, button 3 accepts a tap only when frameMain has found at least
		// one selected card.
		if(m_mult_destruction_flag == 0)
		{
			if(mission_list_under_button_3_touch.isTouchUp(input))
			{
				mission_list_under_button_3_flag = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
			}
		}else
		{
			if(mission_list_under_button_3_touch.isTouchUp(input) && m_mult_select_action)
			{
				mission_list_under_button_3_flag = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
			}
		}
		// Button 4 takes taps in both modes; _updateNomralAnime decides whether it leaves the
		// screen or leaves multi-select mode.
		if(mission_list_under_button_4_touch.isTouchUp(input))
		{
			mission_list_under_button_4_flag = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
		}
		// Button 5 turns grey and ignores taps when both lists are empty. In multi-select mode it
		// is neither checked nor drawn.
		if(m_mult_destruction_flag == 0)
		{
			if(m_challenge_data.Count == 0 && m_mission_data.Count == 0)
			{
				mission_list_under_button_5.setColor(0.25f,0.25f,0.25f,1);
			}else
			{
				mission_list_under_button_5.setColor(1,1,1,1);
			}
			
			if(mission_list_under_button_5_touch.isTouchUp(input))
			{
				if(m_challenge_data.Count > 0 || m_mission_data.Count > 0)
				{
					mission_list_under_button_5_flag = true;
					IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
				}
			}
		}
		
		// The scroll frame follows the scene base's horizontal slide; 30 is its resting x.
		m_frame.m_pos.set(30f+mission_list_scene_base.pos.x,90f,0f);
	}
	
	/// <summary>
	/// Draws the screen's own elements. Tap effects come after the buttons so they overlay them,
	/// and the scroll frame is drawn last.
	/// </summary>
	public override void _draw()
	{
		mission_list_scene_base.draw();
		mission_list_scene_sort.draw();
		// The selection badge and its counter appear only in multi-select mode; the rare warning
		// appears only when a rare card is selected.
		if(m_mult_destruction_flag == 1)
		{
			mission_list_scene_select.draw();
			mission_list_scene_select_num.draw();
			if(m_mult_select_rare)
			{
				mission_list_scene_select_rare.draw();
			}
		}
		
		if(m_mult_destruction_flag == 0)
		{
			mission_list_under_button_1.draw();
			mission_list_under_button_2.draw();
		}
		mission_list_under_button_3.draw();
		mission_list_under_button_4.draw();
		if(m_mult_destruction_flag == 0)
		{
			mission_list_under_button_5.draw();
		}
		
		if(mission_list_under_button_4_flag)
		{
			mission_list_under_button_4_effect.draw();
		}
		if(mission_list_under_button_2_flag)
		{
			mission_list_under_button_2_effect.draw();
		}
		if(mission_list_under_button_1_flag)
		{
			mission_list_under_button_1_effect.draw();
		}
		if(mission_list_under_button_3_flag)
		{
			mission_list_under_button_3_effect.draw();
		}
		if(mission_list_under_button_5_flag)
		{
			mission_list_under_button_5_effect.draw();
		}
		
		m_frame.draw();
	}
	
	/// <summary>
	/// Called by the scroll frame for its content. It animates the headers, refreshes the selection
	/// state in multi-select mode, passes input to visible rows, and shows a caution when a row
	/// refuses a selection.
	/// </summary>
	public int frameMain(IResInput input)
	{
		mission_list_scene_top2_card.main(null);
		mission_list_scene_top1.main(null);
		mission_list_scene_top2.main(null);
		mission_list_scene_top1_card.main(null);
		if(m_no_challenge_flag)
		{
			mission_list_scene_no_challenge.main(null);
		}
		
		bool max_num_at = false;
		
		// Selection state is recomputed from every row's m_select_now each frame, so _main and
		// _updateNomralAnime always see current values for m_mult_select_action and
		// m_mult_select_rare.
		if(m_mult_destruction_flag == 1)
		{
			int selectnum = 0;
			m_mult_select_action = false;
			m_mult_select_rare = false;
			for(int i = 0 ; m_challenge_data.Count > i ; i++)
			{
				if(m_challenge_data[i].m_select_now)
				{
					m_mult_select_action = true;
					selectnum++;
					// Any selected card with rank id 3 or more raises m_mult_select_rare, which
					// shows the rare warning and is passed to the disposal dialog.
					if(m_challenge_data[i].m_data.gcm_rank_id >= 3)
					{
						m_mult_select_rare = true;
					}
				}
			}
			for(int i = 0 ; m_mission_data.Count > i ; i++)
			{
				if(m_mission_data[i].m_select_now)
				{
					m_mult_select_action = true;
					selectnum++;
					if(m_mission_data[i].m_data.gcm_rank_id >= 3)
					{
						m_mult_select_rare = true;
					}
				}
			}
			
			// Button 3 goes grey when nothing is selected, in step with _main refusing its tap.
			if(!m_mult_select_action)
			{
				mission_list_under_button_3.setColor(0.25f,0.25f,0.25f,1);
			}else
			{
				mission_list_under_button_3.setColor(1,1,1,1);
			}
			
			// Selection is capped by the server's disposal limit. Example: with a limit of 10 and
			// 10 selected, max_num_at is true and rows refuse any new selection.
			if(selectnum >= LocalSaveData.m_gcm_disposal_num)
			{
				max_num_at = true;
			}
			
			// Shows the selection count against the limit, for example 3/10.
			mission_list_scene_select_num.text = string.Format("{0}/{1}",selectnum,LocalSaveData.m_gcm_disposal_num);
		}
		
		bool caution_flag = false;
		// Only rows whose 70 px band falls in the visible scope get input and updates. A row's
		// main returns true when it refused a new selection because the cap was reached.
		for(int i = 0 ; m_challenge_data.Count > i ; i++)
		{
			if(m_frame.drawScope(m_challenge_data[i].mission_list_charenge_obj.pos.y,m_challenge_data[i].mission_list_charenge_obj.pos.y + 70f) && m_challenge_data[i].main(input,m_mult_destruction_flag == 1,max_num_at))
			{
				caution_flag = true;
			}
		}
		for(int i = 0 ; m_mission_data.Count > i ; i++)
		{
			if(m_frame.drawScope(m_mission_data[i].mission_list_normal_obj.pos.y,m_mission_data[i].mission_list_normal_obj.pos.y + 70f) && m_mission_data[i].main(input,m_mult_destruction_flag == 1,max_num_at))
			{
				caution_flag = true;
			}
		}
		// Builds the caution from three colored parts, with the limit count in red. The close
		// callback clears MenuScene's m_cautionObject.
		if(caution_flag)
		{
			IResFontSystem.IResStringData[] caution_string = new IResFontSystem.IResStringData[]{GameParameter.T("一度に破棄できるのは",1f,Color.white),
																								GameParameter.T(LocalSaveData.m_gcm_disposal_num + "件",1f,Color.red),
																								GameParameter.T("までです。\n",1f,Color.white)};
			
			CautionObjectOk.createAddObject(()=>{ MenuScene.m_instance.m_cautionObject = null;},caution_string);
		}
		
		return 0;
	}
	
	/// <summary>
	/// Draws headers and counters every time. Rows are drawn only when no rebuild is pending,
	/// because createListData replaces their display objects.
	/// </summary>
	public void frameDraw(IRes.Math.Vector3 scroll)
	{
		mission_list_scene_top1_num.draw();
		mission_list_scene_top2_num.draw();
		mission_list_scene_top2_card.draw();
		mission_list_scene_top1.draw();
		mission_list_scene_top2.draw();
		mission_list_scene_top1_card.draw();
		if(m_no_challenge_flag)
		{
			mission_list_scene_no_challenge.draw();
		}
		
		if(m_crete_list == 0)
		{
			// Rows are laid out with y increasing in list order. So once a visible row has been
			// drawn, the first row found outside the view ends the loop and skips the rest of the
			// list.
			bool draw_end = true;
			for(int i = 0 ; m_challenge_data.Count > i ; i++)
			{
				if (i >= m_challenge_data.Count) break;
				if(m_frame.drawScope(m_challenge_data[i].mission_list_charenge_obj.pos.y,m_challenge_data[i].mission_list_charenge_obj.pos.y + 70f))
				{
					draw_end = false;
					m_challenge_data[i].draw();
				}else if(!draw_end)
				{
					break;
				}
			}
			// The flag is reset so the mission list starts its own visible run independently of
			// the challenge list.
			draw_end = true;
			for(int i = 0 ; m_mission_data.Count > i ; i++)
			{
				if (i >= m_mission_data.Count) break;
				if(m_frame.drawScope(m_mission_data[i].mission_list_normal_obj.pos.y,m_mission_data[i].mission_list_normal_obj.pos.y + 70f))
				{
					draw_end = false;
					m_mission_data[i].draw();
				}else if(!draw_end)
				{
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Reports true while any bottom button flag or any row's detail, reward or select flag is
	/// still set, meaning a tap effect or a pending action has not finished.
	/// </summary>
	public override bool _isNormalAnime()
	{
		bool m_data_button = false;
		for(int i = 0 ; m_mission_data.Count > i ; i++)
		{
			if(m_mission_data[i].mission_list_normal_obj_button_bool || m_mission_data[i].mission_list_normal_obj_reword_button_bool || m_mission_data[i].mission_list_normal_obj_selectmode_button_bool)
			{
				m_data_button = true;
				break;
			}
		}
		
		bool m_challenge_button = false;
		for(int i = 0 ;m_challenge_data.Count > i; i++)
		{
			if(m_challenge_data[i].mission_list_charenge_obj_button_bool || m_challenge_data[i].mission_list_charenge_obj_reword_button_bool || m_challenge_data[i].mission_list_charenge_obj_selectmode_button_bool)
			{
				m_challenge_button = true;
				break;
			}
		}
		
		// All five bottom flags are covered, so a tap on any of them counts until
		// _updateNomralAnime clears it.
		return mission_list_under_button_1_flag || mission_list_under_button_2_flag || mission_list_under_button_3_flag || mission_list_under_button_4_flag || mission_list_under_button_5_flag || m_data_button || m_challenge_button == true;
	}
	
	/// <summary>
	/// Advances each flagged tap effect and runs its button's action only when the effect ends. The
	/// effect is reset and the flag cleared first, so each action runs once per tap.
	/// </summary>
	public override void _updateNomralAnime()
	{
		// Button 1 opens the sort dialog with the current order and type.
		if(mission_list_under_button_1_flag)
		{
			mission_list_under_button_1_effect.main(null);
			if(mission_list_under_button_1_effect.isEnd())
			{
				mission_list_under_button_1_effect.reset();
				mission_list_under_button_1_flag = false;
				// The dialog reports -1 for a value it did not change. A new type re-sorts both
				// lists. Rows are repositioned, with the scroll reset to the top, only when an
				// order value comes back.
				MenuScene.m_instance.addGGeneObject(new MissionListSortObject(m_sort_up_down,m_sort_type,(int up_down,int index)=>{
					if(index != -1)
					{
						m_sort_type = index;
						create_menu_data_base(index);
					}
					
					if(up_down != -1)
					{
						m_sort_up_down = up_down;
						if(m_sort_up_down == 0)
						{
							create_menu_data(true,true);
						}else
						{
							create_menu_data(false,true);
						}
					}
					
					return ;
				}));
			}
		}
		// Button 2 loads the next page. Setting m_crete_list to 1 before the connection makes
		// _main wait; the challenge reply raises it to 2 to trigger the rebuild, and any error
		// resets it to 0.
		if(mission_list_under_button_2_flag)
		{
			mission_list_under_button_2_effect.main(null);
			if(mission_list_under_button_2_effect.isEnd())
			{
				mission_list_under_button_2_effect.reset();
				mission_list_under_button_2_flag = false;
				
				m_crete_list = 1;
				MenuScene.m_instance.connectStart(createTimeThread(false),createMissionListThread(false));
			}
		}
		// Button 3 opens a web sub-scene in normal mode. In multi-select mode it starts the
		// disposal flow.
		if(mission_list_under_button_3_flag)
		{
			mission_list_under_button_3_effect.main(null);
			if(mission_list_under_button_3_effect.isEnd())
			{
				mission_list_under_button_3_effect.reset();
				mission_list_under_button_3_flag = false;
				if(m_mult_destruction_flag == 0)
				{
					MenuScene.m_instance.addSubScene(new WebMenu(false,MenuScene.m_instance,NetworkConnectList.MISSION_GASHA,0));
				}else
				if(m_mult_destruction_flag == 1)
				{
					// Collects the card ids of every selected row, challenges first.
					m_mult_destruction_list.Clear();
					for(int i = 0 ; m_challenge_data.Count > i ; i++)
					{
						if(m_challenge_data[i].m_select_now)
						{
							m_mult_destruction_list.Add(m_challenge_data[i].m_data.gcm_user_card_id);
						}
					}
					for(int i = 0 ; m_mission_data.Count > i ; i++)
					{
						if(m_mission_data[i].m_select_now)
						{
							m_mult_destruction_list.Add(m_mission_data[i].m_data.gcm_user_card_id);
						}
					}
					string ch = "破棄選択カード：";
					for(int i = 0 ; m_mult_destruction_list.Count > i ; i++)
					{
						ch += m_mult_destruction_list[i] + "\n";
					}
					// Sets the shared campaign flag and marks the dialog as pending before
					// starting the ticket and campaign-state requests. _main stays idle while the
					// flag is set, then opens the disposal dialog.
					ColiseumDefine.m_gpointCampaignConnect = true;
					m_multi_destruction_create = 1;
					MenuScene.m_instance.connectStart(LocalSaveData.createGetTicketThread(MenuScene.m_instance,false),ColiseumDefine.createCampaignStateThread(false));
					
					
				}
			}
		}
		// Button 4 replaces the scene with ColiseumScene in normal mode. In multi-select mode it
		// cancels selection instead.
		if(mission_list_under_button_4_flag)
		{
			mission_list_under_button_4_effect.main(null);
			if(mission_list_under_button_4_effect.isEnd())
			{
				mission_list_under_button_4_effect.reset();
				mission_list_under_button_4_flag = false;
				if(m_mult_destruction_flag == 0)
				{
					MenuScene.m_instance.clearAddScene(new ColiseumScene(MenuScene.m_instance));
				}else
				if(m_mult_destruction_flag == 1)
				{
					// Leaving multi-select mode restores the normal animations for buttons 3, 4
					// and 5, then clears every selection. destructionresult repeats these same
					// steps.
					m_mult_destruction_flag = 0;
					mission_list_under_button_5.anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/gcolo4.bytes");
					mission_list_under_button_5.anim.ChangeSeq(41);
					mission_list_under_button_3.anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/gcolo3.bytes");
					mission_list_under_button_3.anim.ChangeSeq(79);
					mission_list_under_button_3.setColor(1,1,1,1);
					mission_list_under_button_4.anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/gcolo3.bytes");
					mission_list_under_button_4.anim.ChangeSeq(81);
					m_mult_select_action = false;
					m_mult_destruction_list.Clear();
					for(int i = 0 ; m_challenge_data.Count > i ; i++)
					{
						m_challenge_data[i].m_select_now = false;
					}
					for(int i = 0 ; m_mission_data.Count > i ; i++)
					{
						m_mission_data[i].m_select_now = false;
					}
				}
			}
		}
		// Button 5 enters multi-select mode and swaps buttons 3, 4 and 5 to their multi-select
		// sequences. A second press does nothing because _main ignores button 5 in that mode.
		if(mission_list_under_button_5_flag)
		{
			mission_list_under_button_5_effect.main(null);
			if(mission_list_under_button_5_effect.isEnd())
			{
				mission_list_under_button_5_effect.reset();
				mission_list_under_button_5_flag = false;
				if(m_mult_destruction_flag == 0)
				{
					m_mult_destruction_flag = 1;
					mission_list_under_button_5.anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/gcolo4.bytes");
					mission_list_under_button_5.anim.ChangeSeq(42);
					mission_list_under_button_3.anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/gcolo4.bytes");
					mission_list_under_button_3.anim.ChangeSeq(43);
					mission_list_under_button_4.anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/gcolo4.bytes");
					mission_list_under_button_4.anim.ChangeSeq(44);
				}else if(m_mult_destruction_flag == 1)
				{
					
				}
			}
		}
		
		// A row returns its data only when its detail-button effect has just ended. The first such
		// row opens MissionDetaile, and the break means rows after it are not advanced this frame.
		for(int i = 0 ; m_challenge_data.Count > i ; i++)
		{
			PrilaLio.GameConnectProt.gcm_colosseum_data push_data = null;
			push_data = m_challenge_data[i].updateNomralAnime();
			if(push_data != null)
			{
				// The index is stored in a field because the detail callback runs later and uses
				// it to remove the row.
				m_index_challenge = i;
				// When the detail screen reports a delete, the row is removed and the rows are
				// relaid out without resetting the scroll. The counters and frame settings are
				// then refreshed.
				MenuScene.m_instance.addGGeneObject(new MissionDetaile(push_data,MissionDetaile.MISSION_DETAILE.MISSION_LIST,true,(delete)=>{ 
					if (delete)
					{
						m_challenge_data.RemoveAt(m_index_challenge);
						if(m_sort_up_down == 0)
						{
							create_menu_data(true,false);
						}else
						{
							create_menu_data(false,false);
						}
						mission_list_scene_top1_num.text = m_challenge_data.Count + "/" + GlobalDatas.m_userdata.m_chaligeMax;
						mission_list_scene_top2_num.font.x = IRes2DManager.getStringSafeSize_Width(m_mission_data.Count + "/" + m_mission_all_num,10f,80f);
						mission_list_scene_top2_num.text = m_mission_data.Count + "/" + m_mission_all_num;
						m_frame.m_pos = new IRes.Math.Vector3(30f,90f,0f);
						m_frame.WidthMax = 650f;
						m_frame.HeightMax = m_offset_y > 280f ? m_offset_y : 280f;
						m_frame.Width = 650f;
						m_frame.Height = 280f;
						m_frame.drawScrollBerWidth = false;
						m_frame.drawScrollBerHeight = true;
						m_frame.m_frameColor = new UnityEngine.Color(0.5f,0.5f,0.5f,0f);
					}
					return ; 
				},false));
				break;
			}
		}
		for(int i = 0 ; m_mission_data.Count > i ; i++)
		{
			PrilaLio.GameConnectProt.gcm_colosseum_data push_data = null;
			push_data = m_mission_data[i].updateNomralAnime();
			if(push_data != null)
			{
				m_index = i;
				// Same flow as for challenges, but uses m_index and the mission list.
				MenuScene.m_instance.addGGeneObject(new MissionDetaile(push_data,MissionDetaile.MISSION_DETAILE.MISSION_LIST,false,(delete)=>{ 
					if (delete)
					{
						m_mission_data.RemoveAt(m_index);
						
						/////枠が一個増えちゃうから
						m_mission_all_num--;
						// The total is clamped at zero so the counter and the load-more check
						// never see a negative number.
						if(m_mission_all_num < 0)
						{
							m_mission_all_num = 0;
						}
						/////
						
						if(m_sort_up_down == 0)
						{
							create_menu_data(true,false);
						}else
						{
							create_menu_data(false,false);
						}
						mission_list_scene_top1_num.text = m_challenge_data.Count + "/" + GlobalDatas.m_userdata.m_chaligeMax;
						mission_list_scene_top2_num.font.x = IRes2DManager.getStringSafeSize_Width(m_mission_data.Count + "/" + m_mission_all_num,10f,80f);
						mission_list_scene_top2_num.text = m_mission_data.Count + "/" + m_mission_all_num;
						m_frame.m_pos = new IRes.Math.Vector3(30f,90f,0f);
						m_frame.WidthMax = 650f;
						// HeightMax is recomputed from the m_offset_y just produced by
						// create_menu_data, never below 280.
						m_frame.HeightMax = m_offset_y > 280f ? m_offset_y : 280f;
						m_frame.Width = 650f;
						m_frame.Height = 280f;
						m_frame.drawScrollBerWidth = false;
						m_frame.drawScrollBerHeight = true;
						m_frame.m_frameColor = new UnityEngine.Color(0.5f,0.5f,0.5f,0f);
					}
					return ; 
				},false));
				break;
			}
		}
	}
	
	/// <summary>
	/// Returns a fixed help text describing the list and how tapping a row's detail button or body
	/// behaves.
	/// </summary>
	public override string getGuidanceText()
	{
		return "ミッションの一覧です。各項目の詳細ボタンをタッチすると詳細画面へ、それ以外の場所をタッチすると報酬・指定・制限時間と表示が切り替わります。";
	}
	
	/// <summary>
	/// True only when both transitions exist and have ended. They stay null when _init took its
	/// early return.
	/// </summary>
	public override bool _isInOutAnimetionEnd()
	{
		bool flag = true;
		return mission_list_scene_move != null && mission_list_scene_move.isEnd() && mission_list_under_button_move != null && mission_list_under_button_move.isEnd() == flag;
	}
	
	/// <summary>
	/// Each transition is advanced only if _init has built it.
	/// </summary>
	public override void _inOutAnimetion()
	{
		if(mission_list_scene_move != null)
		{
			mission_list_scene_move.update();
		}
		if(mission_list_under_button_move != null)
		{
			mission_list_under_button_move.update();
		}
	}
	
	/// <summary>
	/// Restarts both transitions in mode 1 after the base class has run. This relies on _init
	/// having created them.
	/// </summary>
	public override void _returnAnimeStartFunc()
	{
		base._returnAnimeStartFunc();
		mission_list_scene_move.end = false;
		mission_list_scene_move.mode = 1;
		mission_list_under_button_move.end = false;
		mission_list_under_button_move.mode = 1;
	}
	
	/// <summary>
	/// Counts missions whose server base time is later than three days before their m_time_extra.
	/// Example: m_time_extra on day 10 at 12:00 gives a threshold of day 7 at 12:00, so a base time
	/// of day 8 is counted.
	/// </summary>
	private void checkTimeLimit()
	{
		m_timelimit_num = 0;
		for(int i = 0 ; m_mission_data.Count > i ; i++)
		{
			if(GlobalDatas.m_userdata.m_baseTime.CompareTo(m_mission_data[i].m_time_extra.AddDays(-3)) > 0)
			{
				m_timelimit_num++;
			}
		}
	}
	
	/// <summary>
	/// Sorts both lists in place and sets the sort badge for types 0 to 3. Row positions are not
	/// touched, so callers must call create_menu_data afterwards.
	/// </summary>
	void create_menu_data_base(int sort_type)
	{
		switch(sort_type)
		{
			case 0:
			mission_list_scene_sort.anim.ChangeSeq(69);
			// Type 0 compares validity_time strings ascending. Empty or wrong-length values are
			// overwritten in the data with a fixed 12-character placeholder, so every compared
			// string has the same length.
			m_challenge_data.Sort(delegate(ListData_Challenge x,ListData_Challenge y)
			{
				int id = 0;
				if(x.m_data.validity_time == string.Empty || x.m_data.validity_time.Length != 12)
				{
					x.m_data.validity_time = "000000000000";
				}
				if(y.m_data.validity_time == string.Empty || y.m_data.validity_time.Length != 12)
				{
					y.m_data.validity_time = "000000000000";
				}
				id = string.Compare(x.m_data.validity_time, y.m_data.validity_time);
				if (id == 0)
				{
					// On equal times, the larger numeric card id comes first. ulong.Parse throws
					// if an id is not a plain number.
					if(ulong.Parse(x.m_data.gcm_user_card_id) < ulong.Parse(y.m_data.gcm_user_card_id))
			        {
			            return 1;
			        }
			        else if(ulong.Parse(x.m_data.gcm_user_card_id) > ulong.Parse(y.m_data.gcm_user_card_id))
			        {
			            return -1;
			        }else
					{
						return 0;
					}
				}
				return id;
			});
			m_mission_data.Sort(delegate(ListData_Mission x,ListData_Mission y)
			{
				int id = 0;
				if(x.m_data.validity_time == string.Empty || x.m_data.validity_time.Length != 12)
				{
					x.m_data.validity_time = "000000000000";
				}
				if(y.m_data.validity_time == string.Empty || y.m_data.validity_time.Length != 12)
				{
					y.m_data.validity_time = "000000000000";
				}
				id = string.Compare(x.m_data.validity_time, y.m_data.validity_time);
				if (id == 0)
				{
					if(ulong.Parse(x.m_data.gcm_user_card_id) < ulong.Parse(y.m_data.gcm_user_card_id))
			        {
			            return 1;
			        }
			        else if(ulong.Parse(x.m_data.gcm_user_card_id) > ulong.Parse(y.m_data.gcm_user_card_id))
			        {
			            return -1;
			        }else
					{
						return 0;
					}
				}
				return id;
			});
			break;
			
			case 1:
			// Type 1 is type 0 with the time comparison reversed; the card-id tie-break keeps the
			// same direction.
			mission_list_scene_sort.anim.ChangeSeq(70);
			m_challenge_data.Sort(delegate(ListData_Challenge x,ListData_Challenge y)
			{
				int id = 0;
				if(x.m_data.validity_time == string.Empty || x.m_data.validity_time.Length != 12)
				{
					x.m_data.validity_time = "000000000000";
				}
				if(y.m_data.validity_time == string.Empty || y.m_data.validity_time.Length != 12)
				{
					y.m_data.validity_time = "000000000000";
				}
				id = string.Compare(y.m_data.validity_time, x.m_data.validity_time);
				if (id == 0)
				{
					if(ulong.Parse(x.m_data.gcm_user_card_id) < ulong.Parse(y.m_data.gcm_user_card_id))
			        {
			            return 1;
			        }
			        else if(ulong.Parse(x.m_data.gcm_user_card_id) > ulong.Parse(y.m_data.gcm_user_card_id))
			        {
			            return -1;
			        }else
					{
						return 0;
					}
				}
				return id;
			});
			m_mission_data.Sort(delegate(ListData_Mission x,ListData_Mission y)
			{
				int id = 0;
				if(x.m_data.validity_time == string.Empty || x.m_data.validity_time.Length != 12)
				{
					x.m_data.validity_time = "000000000000";
				}
				if(y.m_data.validity_time == string.Empty || y.m_data.validity_time.Length != 12)
				{
					y.m_data.validity_time = "000000000000";
				}
				id = string.Compare(y.m_data.validity_time, x.m_data.validity_time);
				if (id == 0)
				{
					if(ulong.Parse(x.m_data.gcm_user_card_id) < ulong.Parse(y.m_data.gcm_user_card_id))
			        {
			            return 1;
			        }
			        else if(ulong.Parse(x.m_data.gcm_user_card_id) > ulong.Parse(y.m_data.gcm_user_card_id))
			        {
			            return -1;
			        }else
					{
						return 0;
					}
				}
				return id;
			});
			break;
			
			case 2:
			// Type 2 puts higher gcm_rank_id first; equal ranks fall back to the larger card id
			// first.
			mission_list_scene_sort.anim.ChangeSeq(71);
			m_challenge_data.Sort(delegate(ListData_Challenge x,ListData_Challenge y)
			{
				if(x.m_data.gcm_rank_id < y.m_data.gcm_rank_id)
		        {
		            return 1;
		        }
		        else if(x.m_data.gcm_rank_id > y.m_data.gcm_rank_id)
		        {
		            return -1;
		        }
		        else if(x.m_data.gcm_rank_id == y.m_data.gcm_rank_id)
		        {
					if(ulong.Parse(x.m_data.gcm_user_card_id) < ulong.Parse(y.m_data.gcm_user_card_id))
			        {
			            return 1;
			        }
			        else if(ulong.Parse(x.m_data.gcm_user_card_id) > ulong.Parse(y.m_data.gcm_user_card_id))
			        {
			            return -1;
			        }else
					{
						return 0;
					}
		        }
		        return 0;
			});
			m_mission_data.Sort(delegate(ListData_Mission x,ListData_Mission y)
			{
				if(x.m_data.gcm_rank_id < y.m_data.gcm_rank_id)
		        {
		            return 1;
		        }
		        else if(x.m_data.gcm_rank_id > y.m_data.gcm_rank_id)
		        {
		            return -1;
		        }
		        else if(x.m_data.gcm_rank_id == y.m_data.gcm_rank_id)
		        {
					if(ulong.Parse(x.m_data.gcm_user_card_id) < ulong.Parse(y.m_data.gcm_user_card_id))
			        {
			            return 1;
			        }
			        else if(ulong.Parse(x.m_data.gcm_user_card_id) > ulong.Parse(y.m_data.gcm_user_card_id))
			        {
			            return -1;
			        }else
					{
						return 0;
					}
		        }
		        return 0;
			});
			break;
			
			case 3:
			// Type 3 puts lower rank first, while the card-id tie-break still puts larger ids
			// first.
			mission_list_scene_sort.anim.ChangeSeq(72);
			m_challenge_data.Sort(delegate(ListData_Challenge x,ListData_Challenge y)
			{
				if(x.m_data.gcm_rank_id > y.m_data.gcm_rank_id)
		        {
		            return 1;
		        }
		        else if(x.m_data.gcm_rank_id < y.m_data.gcm_rank_id)
		        {
		            return -1;
		        }
		        else if(x.m_data.gcm_rank_id == y.m_data.gcm_rank_id)
		        {
		            if(ulong.Parse(x.m_data.gcm_user_card_id) < ulong.Parse(y.m_data.gcm_user_card_id))
			        {
			            return 1;
			        }
			        else if(ulong.Parse(x.m_data.gcm_user_card_id) > ulong.Parse(y.m_data.gcm_user_card_id))
			        {
			            return -1;
			        }else
					{
						return 0;
					}
		        }
		        return 0;
			});
			m_mission_data.Sort(delegate(ListData_Mission x,ListData_Mission y)
			{
				if(x.m_data.gcm_rank_id > y.m_data.gcm_rank_id)
		        {
		            return 1;
		        }
		        else if(x.m_data.gcm_rank_id < y.m_data.gcm_rank_id)
		        {
		            return -1;
		        }
		        else if(x.m_data.gcm_rank_id == y.m_data.gcm_rank_id)
		        {
		            if(ulong.Parse(x.m_data.gcm_user_card_id) < ulong.Parse(y.m_data.gcm_user_card_id))
			        {
			            return 1;
			        }
			        else if(ulong.Parse(x.m_data.gcm_user_card_id) > ulong.Parse(y.m_data.gcm_user_card_id))
			        {
			            return -1;
			        }else
					{
						return 0;
					}
		        }
		        return 0;
			});
			break;
		}
	}
	
	/// <summary>
	/// Repositions existing rows without rebuilding them. head_challenge chooses whether the
	/// challenge section comes first. scroll_resrt snaps the frame back to the top. m_offset_y ends
	/// as the total content height, but HeightMax is left for the caller to set.
	/// </summary>
	void create_menu_data(bool head_challenge,bool scroll_resrt)
	{
		if(head_challenge)
		{
			m_offset_y = 10;
			mission_list_scene_top1.pos.set(10,m_offset_y,0f);
			m_offset_y += 30;
			
			for(int i = 0 ; m_challenge_data.Count > i ; i++)
			{
				m_challenge_data[i].mission_list_charenge_obj.pos.set(0,m_offset_y,0);
				m_offset_y += 80;
			}
			
			// The placeholder takes one 80 px row when the challenge list is empty, in either
			// section order.
			if(m_challenge_data.Count == 0)
			{
				m_no_challenge_flag = true;
				mission_list_scene_no_challenge.pos.set(25f,m_offset_y,0f);
				m_offset_y += 80;
			}
			
			m_offset_y += 10;
			mission_list_scene_top2.pos.set(10,m_offset_y,0);
			m_offset_y += 30;
			
			for(int i = 0 ; m_mission_data.Count > i ; i++)
			{
				m_mission_data[i].mission_list_normal_obj.pos.set(0,m_offset_y,0);
				m_offset_y += 80;
			}
			
			if(scroll_resrt)
			{
				m_frame.m_scroll.y = 0;
			}
		}else
		{
			// Missions-first order uses the same spacing. Example with 2 challenges and 3
			// missions: mission header at 10; missions at 40, 120 and 200; challenge header at
			// 290; challenges at 320 and 400; total 480, the same as challenges-first.
			m_offset_y = 10;
			mission_list_scene_top2.pos.set(10,m_offset_y,0);
			m_offset_y += 30;
			
			for(int i = 0 ; m_mission_data.Count > i ; i++)
			{
				m_mission_data[i].mission_list_normal_obj.pos.set(0,m_offset_y,0);
				m_offset_y += 80;
			}
			
			m_offset_y += 10;
			mission_list_scene_top1.pos.set(10,m_offset_y,0f);
			m_offset_y += 30;
			for(int i = 0 ; m_challenge_data.Count > i ; i++)
			{
				m_challenge_data[i].mission_list_charenge_obj.pos.set(0,m_offset_y,0);
				m_offset_y += 80;
			}
			if(m_challenge_data.Count == 0)
			{
				m_no_challenge_flag = true;
				mission_list_scene_no_challenge.pos.set(25f,m_offset_y,0f);
				m_offset_y += 80;
			}
			
			if(scroll_resrt)
			{
				m_frame.m_scroll.y = 0;
			}
		}
	}
	
	/// <summary>
	/// Runs only when the challenge reply has set m_crete_list to 2. It recreates and reparents
	/// every row's display objects, lays the rows out in the lists' current order, updates
	/// HeightMax and the mission counter, and returns the flag to 0.
	/// </summary>
	void createListData()//もう一度リストを作る
	{
		if(m_crete_list == 2)
		{
			for(int i = 0 ; m_mission_data.Count > i ; i++)
			{
				m_mission_data[i].create();
				m_mission_data[i].init();
			}
			for(int i = 0 ; m_challenge_data.Count > i ; i++)
			{
				m_challenge_data[i].create();
				m_challenge_data[i].init();
			}
			if(m_sort_up_down == 0)
			{
				create_menu_data(true,true);
			}else
			{
				create_menu_data(false,true);
			}
			// Needed because create_menu_data never touches HeightMax; the minimum stays 280.
			m_frame.HeightMax = m_offset_y > 280f ? m_offset_y : 280f;
			
			// Same zero fallback as in _init, for when the server total is still zero.
			if(m_mission_all_num == 0)
			{
				m_mission_all_num = m_mission_data.Count;
			}
			mission_list_scene_top2_num.font.x = IRes2DManager.getStringSafeSize_Width(m_mission_data.Count + "/" + m_mission_all_num,10f,80f);
			mission_list_scene_top2_num.text = m_mission_data.Count + "/" + m_mission_all_num;
			
			m_crete_list = 0;
		}
	}
	
	/// <summary>
	/// Result callback of the disposal dialog. A value of 1 removes the selected cards; 2 removes
	/// cards that fail the validity-time check and clears all selections. Any other value changes
	/// nothing.
	/// </summary>
	void destructionresult(byte _issell)
	{
		if(_issell == 1)
		{
			// Updates the user counters for each selected challenge before removal; a state-2 card
			// also lowers m_challengMissionNum.
			for(int i = 0 ; m_challenge_data.Count > i ; i++)
			{
				if(m_challenge_data[i].m_select_now)
				{
					
					if(m_challenge_data[i].m_data.state == 2)
					{
						GlobalDatas.m_userdata.m_challengMissionNum-=1;
						if(GlobalDatas.m_userdata.m_chaliging < 0)
						{
							GlobalDatas.m_userdata.m_chaliging = 0;
						}
					}
					
					// m_chaliging goes down once per selected challenge but never below zero.
					GlobalDatas.m_userdata.m_chaliging--;
					if(GlobalDatas.m_userdata.m_chaliging < 0)
					{
						GlobalDatas.m_userdata.m_chaliging = 0;
					}
				}
			}
			
			// After each RemoveAt, i is set to -1 so the loop's increment restarts the scan at 0.
			// Example: with selected rows at 1 and 3, row 1 is removed, the scan restarts, and the
			// former row 3, now at index 2, is removed.
			int selectnum = 0;
			for(int i = 0 ; m_challenge_data.Count > i ; i++)
			{
				if(m_challenge_data[i].m_select_now)
				{
		        	m_challenge_data.RemoveAt(i);
					i = -1;
				}
			}
			for(int i = 0 ; m_mission_data.Count > i ; i++)
			{
				if(m_mission_data[i].m_select_now)
				{
		        	m_mission_data.RemoveAt(i);
					i = -1;
					selectnum++;
				}
			}
			// Only removed missions lower the server total; it is clamped at zero, and challenge
			// removals never change it.
			m_mission_all_num -= selectnum;
			if(m_mission_all_num <= 0)
			{
				m_mission_all_num = 0;
			}
			
			// Leaves multi-select mode with the same steps as button 4. The rows are then relaid
			// out with the scroll reset and the counters refreshed.
			m_mult_destruction_flag = 0;
			m_mult_destruction_list.Clear();
			mission_list_under_button_5.anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/gcolo4.bytes");
			mission_list_under_button_5.anim.ChangeSeq(41);
			mission_list_under_button_3.anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/gcolo3.bytes");
			mission_list_under_button_3.anim.ChangeSeq(79);
			mission_list_under_button_4.anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/gcolo3.bytes");
			mission_list_under_button_4.anim.ChangeSeq(81);
			m_mult_select_action = false;
			
			if(m_sort_up_down == 0)
			{
				create_menu_data(true,true);
			}else
			{
				create_menu_data(false,true);
			}
			m_frame.HeightMax = m_offset_y > 280f ? m_offset_y : 280f;
			
			mission_list_scene_top1_num.text = m_challenge_data.Count + "/" + GlobalDatas.m_userdata.m_chaligeMax;
			mission_list_scene_top2_num.font.x = IRes2DManager.getStringSafeSize_Width(m_mission_data.Count + "/" + m_mission_all_num,10f,80f);
			mission_list_scene_top2_num.text = m_mission_data.Count + "/" + m_mission_all_num;
		}else if(_issell == 2)
		{
			for(int i = 0 ; m_challenge_data.Count > i ; i++)
			{
				m_challenge_data[i].m_select_now = false;
				
				if(ColiseumDefine.setCaution_validityTimeLimit(m_challenge_data[i].m_data.validity_time,string.Empty,true))
				{
					if(m_challenge_data[i].m_data.state == 2)
					{
						GlobalDatas.m_userdata.m_challengMissionNum-=1;
						if(GlobalDatas.m_userdata.m_chaliging < 0)
						{
							GlobalDatas.m_userdata.m_chaliging = 0;
						}
					}
					
					GlobalDatas.m_userdata.m_chaliging--;
					if(GlobalDatas.m_userdata.m_chaliging < 0)
					{
						GlobalDatas.m_userdata.m_chaliging = 0;
					}
					
					m_challenge_data.RemoveAt(i);
					i = -1;
				}
			}
			
			int selectnum = 0;
			// Missions get the same treatment; removed ones are counted and subtracted from the
			// total.
			for(int i = 0 ; m_mission_data.Count > i ; i++)
			{
				m_mission_data[i].m_select_now = false;
				if(ColiseumDefine.setCaution_validityTimeLimit(m_mission_data[i].m_data.validity_time,string.Empty,true))
				{
		        	m_mission_data.RemoveAt(i);
					i = -1;
					selectnum++;
				}
			}
			
			m_mission_all_num -= selectnum;
			if(m_mission_all_num <= 0)
			{
				m_mission_all_num = 0;
			}
			
			m_mult_destruction_flag = 0;
			m_mult_destruction_list.Clear();
			mission_list_under_button_5.anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/gcolo4.bytes");
			mission_list_under_button_5.anim.ChangeSeq(41);
			mission_list_under_button_3.anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/gcolo3.bytes");
			mission_list_under_button_3.anim.ChangeSeq(79);
			mission_list_under_button_4.anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/gcolo3.bytes");
			mission_list_under_button_4.anim.ChangeSeq(81);
			m_mult_select_action = false;
			
			if(m_sort_up_down == 0)
			{
				create_menu_data(true,true);
			}else
			{
				create_menu_data(false,true);
			}
			m_frame.HeightMax = m_offset_y > 280f ? m_offset_y : 280f;
			
			mission_list_scene_top1_num.text = m_challenge_data.Count + "/" + GlobalDatas.m_userdata.m_chaligeMax;
			mission_list_scene_top2_num.font.x = IRes2DManager.getStringSafeSize_Width(m_mission_data.Count + "/" + m_mission_all_num,10f,80f);
			mission_list_scene_top2_num.text = m_mission_data.Count + "/" + m_mission_all_num;
		}
	}
	
	/// <summary>
	/// Builds the server-time request. On success the reply time becomes the user's base time,
	/// which checkTimeLimit compares against. On error, m_fast_connect and m_crete_list are both
	/// reset, so the screen stops waiting.
	/// </summary>
	NetworkThreadObject createTimeThread(bool dummy = true)
	{
		return new NetworkThreadObject(
        ()=>
        {
			get_time_Q get_t_q = new get_time_Q(){user_id = LocalSaveData.getUserID()};
			return get_t_q;
		},
        MenuScene.m_instance.createSuccessCall((r)=>
       	{
			get_time_R get_t_r = (get_time_R)r;
			System.DateTime now = GameParameter.createTime(get_t_r.time);
			GlobalDatas.m_userdata.updateMathTime(now);
		}),
        MenuScene.m_instance.createErrorCall(()=>
        {
			m_fast_connect = false;
			m_crete_list = 0;
		}),
		dummy,200,0,true,string.Empty);
	}
	
	/// <summary>
	/// Builds the paged mission request. The offset is the number of missions already loaded, so
	/// each call fetches the next page and appends it.
	/// </summary>
	NetworkThreadObject createMissionListThread(bool dummy = true)
	{
		m_offset_num = m_mission_data.Count;
		string debug_text = string.Empty;
		debug_text = "【get_g_mission】通信 ----------------------------\n" + "[m_offset_num] :" + m_offset_num;
		return new NetworkThreadObject(()=>
		{
			get_g_mission_Q quest = new get_g_mission_Q(){user_id = LocalSaveData.getUserID(),offset = m_offset_num};
			return quest;
		},MenuScene.m_instance.createSuccessCall(
		(r)=>{ 
			// A null reply is ignored, which also means the challenge request is never queued.
			if(r == null)
			{
				return ;
			}
			get_g_mission_R rank = (get_g_mission_R)r;
			// Stores the disposal limit used by frameMain and the server total shown in the
			// mission counter.
			LocalSaveData.m_gcm_disposal_num = rank.gcm_disposal_num;
			m_mission_all_num = rank.all_num;
			
			m_beforeItem_num = m_mission_data.Count;
			
			// The set is seeded with the ids already loaded, so a card returned twice across pages
			// is added only once.
			HashSet<string> hs = new HashSet<string>();
			
			for(int i = 0 ; m_mission_data.Count > i ; i++)
			{
				hs.Add(m_mission_data[i].m_data.gcm_user_card_id);
			}
			
			// Walks the reply's gcm_card_num entries and builds one ListData_Mission per card. Its
			// constructor normalizes the time strings.
			for(int i = 0 ; rank.gcm_card_num > i ; i++)
			{
				ListData_Mission card = new ListData_Mission(rank.gcm_card_data_list[i]);
				debug_text = string.Empty;
				debug_text = "i:" + i +
				"\ngcm_user_card_id:" + rank.gcm_card_data_list[i].gcm_user_card_id +
				"\nstate:" + rank.gcm_card_data_list[i].state +
				"\ngcm_rank_id:" + rank.gcm_card_data_list[i].gcm_rank_id +
				"\nvalidity_time:" + rank.gcm_card_data_list[i].validity_time +
				"\nlimit_time:" + rank.gcm_card_data_list[i].limit_time +
				"\nend_time:" + rank.gcm_card_data_list[i].end_time +
				"\nmax_retry_num:" + rank.gcm_card_data_list[i].max_retry_num +
				"\nretry_num:" + rank.gcm_card_data_list[i].retry_num +
				"\n-----r_num:" + rank.gcm_card_data_list[i].r_num +
				"\n";
				for(int ii = 0 ; rank.gcm_card_data_list[i].r_num > ii ; ii++)
				{
					debug_text += "reward_appli_item_id[" + ii + "]:" + rank.gcm_card_data_list[i].reward_appli_item_id[ii] + "\n";
					debug_text += "reward_item_num[" + ii + "]:" + rank.gcm_card_data_list[i].reward_item_num[ii] + "\n";
					debug_text += "reward_item_name[" + ii + "]:" + rank.gcm_card_data_list[i].reward_item_name[ii] + "\n";
				}
				debug_text += "-----d_num:" + rank.gcm_card_data_list[i].d_num + "\n";
				for(int ii = 0 ; rank.gcm_card_data_list[i].d_num > ii ; ii++)
				{
					debug_text += "max_win[" + ii + "]:" + rank.gcm_card_data_list[i].max_win[ii] + "\n";
					debug_text += "win[" + ii + "]:" + rank.gcm_card_data_list[i].win[ii] + "\n";
					debug_text += "text[" + ii + "]:" + rank.gcm_card_data_list[i].text[ii] + "\n";
					debug_text += "-----designation_array[" + ii + "].num:" + rank.gcm_card_data_list[i].designation_array[ii].num + "\n";
					for(int iii = 0 ; rank.gcm_card_data_list[i].designation_array[ii].num > iii ; iii++)
					{
						debug_text += "designation_array[" + ii + "].appli_item_id:" + rank.gcm_card_data_list[i].designation_array[ii].appli_item_id[iii] + "\n";
					}
				}
				///一応重複を防ぐ
				if(!hs.Add(card.m_data.gcm_user_card_id))
				{
					// A duplicate is skipped and the total is lowered by one, so the counter and
					// the load-more check still match what can really be loaded.
					m_mission_all_num--;
					continue;
				}
				
				
				// Reads two-digit fields from the adjusted validity time at character positions 2,
				// 4, 6, 8 and 10 as year, month, day, hour and minute. int.Parse or the DateTime
				// constructor throws if the string is shorter or a field is out of range.
				string ttmp_time = GameParameter.time_adjustment(rank.gcm_card_data_list[i].validity_time);
				char[] ctpm = ttmp_time.ToCharArray();
				int year = int.Parse(new string(ctpm,2,2));
				int months = int.Parse(new string(ctpm,4,2));
				int days = int.Parse(new string(ctpm,6,2));
				int hours = int.Parse(new string(ctpm,8,2));
				int minutes = int.Parse(new string(ctpm,10,2));
				
				System.DateTime p_time = new System.DateTime(year,months,days,hours,minutes,0);
				card.m_time_extra = p_time;
				
				m_mission_data.Add(card);
			}
			
			// Recounts near-deadline missions, moves the offset past the new rows, and then queues
			// the challenge request as the last step of the chain.
			checkTimeLimit();
			LocalSaveData.deleteTicketID();
			m_offset_num = m_mission_data.Count;
			
			MenuScene.m_instance.addConnectObject(createChallengeListThread(false));
		}),MenuScene.m_instance.createErrorCall(()=>
        {
			m_fast_connect = false;
			m_crete_list = 0;
		}),
		dummy,200,0,true,string.Empty);
	}
	
	/// <summary>
	/// Builds the challenge request, which always returns the full list rather than a page.
	/// </summary>
	NetworkThreadObject createChallengeListThread(bool dummy = true)
	{
		return new NetworkThreadObject(()=>
		{
			get_g_challenge_Q quest = new get_g_challenge_Q(){user_id = LocalSaveData.getUserID()};
			return quest;
		},MenuScene.m_instance.createSuccessCall(
		(r)=>{ 
			if(r == null)
			{
				return ;
			}
			get_g_challenge_R rank = (get_g_challenge_R)r;
			// Resets the user's challenge counters from the reply, counting state-2 cards into
			// m_chaliging.
			GlobalDatas.m_userdata.m_challengMissionNum = rank.gcm_card_num;
			
			GlobalDatas.m_userdata.m_chaliging = 0;
			// The challenge list is replaced, not appended. Challenge rows are rebuilt from
			// scratch on every chain.
			m_challenge_data.Clear();
			for(int i = 0 ; rank.gcm_card_num > i ; i++)
			{
				ListData_Challenge challenge_card = new ListData_Challenge(rank.gcm_card_data_list[i]);
				m_challenge_data.Add(challenge_card);
				if(rank.gcm_card_data_list[i].state == 2)
				{
					GlobalDatas.m_userdata.m_chaliging++;
				}
				string debug_text = string.Empty;
				debug_text = "i:" + i +
				"\ngcm_user_card_id:" + rank.gcm_card_data_list[i].gcm_user_card_id +
				"\nstate:" + rank.gcm_card_data_list[i].state +
				"\ngcm_rank_id:" + rank.gcm_card_data_list[i].gcm_rank_id +
				"\nvalidity_time:" + rank.gcm_card_data_list[i].validity_time +
				"\nlimit_time:" + rank.gcm_card_data_list[i].limit_time +
				"\nend_time:" + rank.gcm_card_data_list[i].end_time +
				"\nmax_retry_num:" + rank.gcm_card_data_list[i].max_retry_num +
				"\nretry_num:" + rank.gcm_card_data_list[i].retry_num +
				"\n-----r_num:" + rank.gcm_card_data_list[i].r_num +
				"\n";
				for(int ii = 0 ; rank.gcm_card_data_list[i].r_num > ii ; ii++)
				{
					debug_text += "reward_appli_item_id[" + ii + "]:" + rank.gcm_card_data_list[i].reward_appli_item_id[ii] + "\n";
					debug_text += "reward_item_num[" + ii + "]:" + rank.gcm_card_data_list[i].reward_item_num[ii] + "\n";
					debug_text += "reward_item_name[" + ii + "]:" + rank.gcm_card_data_list[i].reward_item_name[ii] + "\n";
				}
				debug_text += "-----d_num:" + rank.gcm_card_data_list[i].d_num + "\n";
				for(int ii = 0 ; rank.gcm_card_data_list[i].d_num > ii ; ii++)
				{
					debug_text += "max_win[" + ii + "]:" + rank.gcm_card_data_list[i].max_win[ii] + "\n";
					debug_text += "win[" + ii + "]:" + rank.gcm_card_data_list[i].win[ii] + "\n";
					debug_text += "text[" + ii + "]:" + rank.gcm_card_data_list[i].text[ii] + "\n";
					debug_text += "-----designation_array[" + ii + "].num:" + rank.gcm_card_data_list[i].designation_array[ii].num + "\n";
					for(int iii = 0 ; rank.gcm_card_data_list[i].designation_array[ii].num > iii ; iii++)
					{
						debug_text += "designation_array[" + ii + "].appli_item_id:" + rank.gcm_card_data_list[i].designation_array[ii].appli_item_id[iii] + "\n";
					}
				}
			}
			// On the first chain, this only clears m_fast_connect, which switches startConnect and
			// _init to their non-connecting paths. On later chains it requests the rebuild that
			// _main performs.
			if(m_fast_connect)
			{
				m_fast_connect = false;
			}else
			{
				m_crete_list = 2;
			}
		}),MenuScene.m_instance.createErrorCall(()=>
        {
			m_fast_connect = false;
			m_crete_list = 0;
		}),
		dummy,200,0,true,string.Empty);
	}
	
	/// <summary>
	/// Invisible root for the headers and the scroll content.
	/// </summary>
	public IRes_Object mission_list_scene = new IRes_Object(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1f,1f,1f),0f);
	
	/// <summary>
	/// Counter texts; their placeholder text is replaced in _init.
	/// </summary>
	public IRes_TextObject mission_list_scene_top1_num = new IRes_TextObject(new IRes.Math.Vector3(265f,-1,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"01/10",new Color(1f,1f,1f,1f),new UnityEngine.Vector2(10f,10f),TextAnchor.UpperCenter);
	public IRes_TextObject mission_list_scene_top2_num = new IRes_TextObject(new IRes.Math.Vector3(280f,-1,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"9999/9999",new Color(1f,1f,1f,1f),new UnityEngine.Vector2(9f,9f),TextAnchor.UpperCenter);
	public IRes_AnimeObject mission_list_scene_base = new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/gcolo3.bytes",new Color(1f,1f,1f,1f),53,1f,true);
	public IRes_AnimeObject mission_list_scene_top2_card = new IRes_AnimeObject(new IRes.Math.Vector3(200f,-8,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo3.bytes",new Color(1f,1f,1f,1f),43,1f,true);
	public IRes_AnimeObject mission_list_scene_top1 = new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/gcolo3.bytes",new Color(1f,1f,1f,1f),54,1f,true);
	public IRes_AnimeObject mission_list_scene_top2 = new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/gcolo3.bytes",new Color(1f,1f,1f,1f),55,1f,true);
	public IRes_AnimeObject mission_list_scene_top1_card = new IRes_AnimeObject(new IRes.Math.Vector3(200f,-8,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo3.bytes",new Color(1f,1f,1f,1f),42,1f,true);
	public IRes_AnimeObject mission_list_scene_no_challenge = new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/gcolo4.bytes",new Color(1f,1f,1f,1f),1,1f,true);
	/// <summary>
	/// Sort badge. Its sequence follows the sort type: 69 to 72 for types 0 to 3.
	/// </summary>
	public IRes_AnimeObject mission_list_scene_sort = new IRes_AnimeObject(new IRes.Math.Vector3(140f,380f,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo3.bytes",new Color(1f,1f,1f,1f),69,1f,true);
	
	/// <summary>
	/// Multi-select badge, selection counter and rare warning, drawn only in multi-select mode.
	/// </summary>
	public IRes_AnimeObject mission_list_scene_select = new IRes_AnimeObject(new IRes.Math.Vector3(430,64,0),new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/gcolo4.bytes",new Color(1f,1f,1f,1f),45,1.0f,true);
	public IRes_TextObject mission_list_scene_select_num = new IRes_TextObject(new IRes.Math.Vector3(520f,68,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"0/0",new Color(1f,1f,1f,1f),new UnityEngine.Vector2(9f,9f),TextAnchor.UpperLeft);
	public IRes_AnimeObject mission_list_scene_select_rare = new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/gcolo4.bytes",new Color(1f,1f,1f,1f),49,1f,true);
	
	public IRes_Object mission_list_under_button = new IRes_Object(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1f,1f,1f),0f);
	/// <summary>
	/// Button touch areas are rectangles: 90×40 for button 1 and 110×40 for the others, placed
	/// through their parent buttons.
	/// </summary>
	public IRes_UnityTouchState mission_list_under_button_1_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,new UnityEngine.Vector2(45f,20f),-1,new UnityEngine.Vector2[] {new UnityEngine.Vector2(0,0),new UnityEngine.Vector2(90f,0),new UnityEngine.Vector2(90f,40f),new UnityEngine.Vector2(0,40f)});
	public IRes_AnimeObject mission_list_under_button_base = new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/gcolo3.bytes",new Color(1f,1f,1f,1f),21,1f,true);
	public IRes_AnimeObject mission_list_under_button_2 = new IRes_AnimeObject(new IRes.Math.Vector3(270,15,0),new IRes.Math.Vector3(0.89f,1f,1f),0f,"menu/data/anim/gcolo3.bytes",new Color(1f,1f,1f,1f),82,1f,true);
	public IRes_AnimeObject mission_list_under_button_3 = new IRes_AnimeObject(new IRes.Math.Vector3(480,15,0),new IRes.Math.Vector3(0.89f,1f,1f),0f,"menu/data/anim/gcolo3.bytes",new Color(1f,1f,1f,1f),79,1f,true);
	public IRes_AnimeObject mission_list_under_button_1 = new IRes_AnimeObject(new IRes.Math.Vector3(40,15,0),new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/gcolo3.bytes",new Color(1f,1f,1f,1f),76,1f,true);
	public IRes_AnimeObject mission_list_under_button_4 = new IRes_AnimeObject(new IRes.Math.Vector3(585,15,0),new IRes.Math.Vector3(0.89f,1f,1f),0f,"menu/data/anim/gcolo3.bytes",new Color(1f,1f,1f,1f),81,1f,true);
	public IRes_UnityTouchState mission_list_under_button_3_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,new UnityEngine.Vector2(55f,20f),-1,new UnityEngine.Vector2[] {new UnityEngine.Vector2(0,0),new UnityEngine.Vector2(110f,0),new UnityEngine.Vector2(110f,40f),new UnityEngine.Vector2(0,40f)});
	public IRes_AnimeObject mission_list_under_button_4_effect = new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/gcolo3.bytes",new Color(1f,1f,1f,1f),93,GameParameter.button_effect_speed,true);
	public IRes_UnityTouchState mission_list_under_button_4_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,new UnityEngine.Vector2(55f,20f),-1,new UnityEngine.Vector2[] {new UnityEngine.Vector2(0,0),new UnityEngine.Vector2(110f,0),new UnityEngine.Vector2(110f,40f),new UnityEngine.Vector2(0,40f)});
	public IRes_AnimeObject mission_list_under_button_2_effect = new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/gcolo3.bytes",new Color(1f,1f,1f,1f),93,GameParameter.button_effect_speed,true);
	public IRes_AnimeObject mission_list_under_button_1_effect = new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/gcolo3.bytes",new Color(1f,1f,1f,1f),92,GameParameter.button_effect_speed,true);
	public IRes_AnimeObject mission_list_under_button_3_effect = new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/gcolo3.bytes",new Color(1f,1f,1f,1f),93,GameParameter.button_effect_speed,true);
	public IRes_UnityTouchState mission_list_under_button_2_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,new UnityEngine.Vector2(55f,20f),-1,new UnityEngine.Vector2[] {new UnityEngine.Vector2(0,0),new UnityEngine.Vector2(110f,0),new UnityEngine.Vector2(110f,40f),new UnityEngine.Vector2(0,40f)});
	public IRes_AnimeObject mission_list_under_button_5 = new IRes_AnimeObject(new IRes.Math.Vector3(375,15,0),new IRes.Math.Vector3(0.89f,1f,1f),0f,"menu/data/anim/gcolo4.bytes",new Color(1f,1f,1f,1f),41,1f,true);
	public IRes_AnimeObject mission_list_under_button_5_effect = new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/gcolo3.bytes",new Color(1f,1f,1f,1f),93,GameParameter.button_effect_speed,true);
	public IRes_UnityTouchState mission_list_under_button_5_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,new UnityEngine.Vector2(55f,20f),-1,new UnityEngine.Vector2[] {new UnityEngine.Vector2(0,0),new UnityEngine.Vector2(110f,0),new UnityEngine.Vector2(110f,40f),new UnityEngine.Vector2(0,40f)});

	/// <summary>
	/// Each flag is set on a tap release and cleared when the button's effect ends in
	/// _updateNomralAnime. While any is set, _isNormalAnime reports true and _draw shows that
	/// effect.
	/// </summary>
	public bool mission_list_under_button_1_flag = false;
	public bool mission_list_under_button_2_flag = false;
	public bool mission_list_under_button_3_flag = false;
	public bool mission_list_under_button_4_flag = false;
	public bool mission_list_under_button_5_flag = false;
	
	/// <summary>
	/// Stay null until _init runs its full path.
	/// </summary>
	public IRes_TransAnimeObject mission_list_scene_move;
	public IRes_TransAnimeObject mission_list_under_button_move;
	
	/// <summary>
	/// Rows shown in the challenge and mission sections. Their list order is the display order.
	/// </summary>
	List<ListData_Challenge> m_challenge_data = new List<ListData_Challenge>();
	public List<ListData_Mission> m_mission_data = new List<ListData_Mission>();
	
	/// <summary>
	/// Row indices captured for the detail-screen delete callbacks.
	/// </summary>
	int m_index = 0;
	int m_index_challenge = 0;
	protected IResWindowFrame m_frame = new IResWindowFrame();
	
	/// <summary>
	/// Layout cursor. After create_menu_data it holds the total content height.
	/// </summary>
	float m_offset_y = 0;
	
	bool m_timelimit_draw = true;
	
	/// <summary>
	/// True until the first challenge reply, or any error, clears it.
	/// </summary>
	public bool m_fast_connect = true;
	/// <summary>
	/// Once set, the placeholder is updated and drawn under the challenge header.
	/// </summary>
	bool m_no_challenge_flag = false;
	
	/// <summary>
	/// Sort order (0 means challenges first) and sort type (0 to 3), loaded from LocalSaveData.
	/// </summary>
	int m_sort_up_down = 0;
	int m_sort_type = 0;
	int m_offset_num = 0;//offset用
	int m_mission_all_num = 0;//最大値
	int m_beforeItem_num = 0;
	int m_timelimit_num = 0;
	
	bool m_connect = false;
	
	/// <summary>
	/// Reload state: 0 idle, 1 waiting for the reply, 2 ready to rebuild.
	/// </summary>
	byte m_crete_list = 0;
	/// <summary>
	/// Set to 1 when the disposal dialog is pending; _main consumes it once the campaign flag
	/// clears.
	/// </summary>
	byte m_multi_destruction_create = 0;
	/// <summary>
	/// 0 is normal mode, 1 is multi-select mode.
	/// </summary>
	public byte m_mult_destruction_flag = 0;
	/// <summary>
	/// Recomputed in frameMain on every frame of multi-select mode.
	/// </summary>
	public bool m_mult_select_action = false;
	public bool m_mult_select_rare = false;
	/// <summary>
	/// Card ids gathered when button 3 is pressed in multi-select mode.
	/// </summary>
	List<string> m_mult_destruction_list = new List<string>();
	
	/// <summary>
	/// One challenge row: its server data, its display objects, a countdown for in-progress cards,
	/// and a display mode cycled by tapping the row body.
	/// </summary>
	public class ListData_Challenge
	{
		/// <summary>
		/// Tap flags for the detail button, the row body and selection. Each is cleared by
		/// updateNomralAnime.
		/// </summary>
		public bool mission_list_charenge_obj_button_bool = false;
		public bool mission_list_charenge_obj_reword_button_bool = false;
		public bool mission_list_charenge_obj_selectmode_button_bool = false;
		
		/// <summary>
		/// The initializers use an empty path; create() replaces every object with a file-backed
		/// one, so create() must run before draw().
		/// </summary>
		public IRes_AnimeObject mission_list_charenge_obj = new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1f,1f,1f),0f,string.Empty,new Color(1f,1f,1f,1f),41,1f,true);
		public IRes_AnimeObject mission_list_charenge_obj_zi_100 = new IRes_AnimeObject(new IRes.Math.Vector3(-60f,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,string.Empty,new Color(1f,1f,1f,1f),2,1f,true);
		public IRes_AnimeObject mission_list_charenge_obj_limit = new IRes_AnimeObject(new IRes.Math.Vector3(400,5,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,string.Empty,new Color(1f,1f,1f,1f),0,1f,true);
		public IRes_AnimeObject mission_list_charenge_obj_byou_10 = new IRes_AnimeObject(new IRes.Math.Vector3(80,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,string.Empty,new Color(1f,1f,1f,1f),2,1f,true);
		public IRes_AnimeObject mission_list_charenge_obj_space_1 = new IRes_AnimeObject(new IRes.Math.Vector3(0,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,string.Empty,new Color(1f,1f,1f,1f),12,1f,true);
		public IRes_AnimeObject mission_list_charenge_obj_rank = new IRes_AnimeObject(new IRes.Math.Vector3(80,3,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,string.Empty,new Color(1f,1f,1f,1f),26,1f,true);
		public IRes_TextObject mission_list_charenge_obj_retry_num = new IRes_TextObject(new IRes.Math.Vector3(555,47,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"3/3回",new Color(1f,1f,1f,1f),new UnityEngine.Vector2(9f,9f),TextAnchor.UpperLeft);
		public IRes_AnimeObject mission_list_charenge_obj_top_button = new IRes_AnimeObject(new IRes.Math.Vector3(1,1,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,string.Empty,new Color(1f,1f,1f,1f),86,1f,true);
		public IRes_TextObject mission_list_charenge_obj_time_validity = new IRes_TextObject(new IRes.Math.Vector3(107f,47,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"2015年12月31日 23時59分",new Color(1f,1f,1f,1f),new UnityEngine.Vector2(8f,8f),TextAnchor.UpperLeft);
		public IRes_AnimeObject mission_list_charenge_obj_hun_1 = new IRes_AnimeObject(new IRes.Math.Vector3(40,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,string.Empty,new Color(1f,1f,1f,1f),2,1f,true);
		public IRes_AnimeObject mission_list_charenge_obj_zi_1 = new IRes_AnimeObject(new IRes.Math.Vector3(-20f,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,string.Empty,new Color(1f,1f,1f,1f),2,1f,true);
		public IRes_AnimeObject mission_list_charenge_obj_rank_num = new IRes_AnimeObject(new IRes.Math.Vector3(265f,5,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,string.Empty,new Color(1f,1f,1f,1f),0,1f,true);
		public IRes_AnimeObject mission_list_charenge_obj_icon = new IRes_AnimeObject(new IRes.Math.Vector3(-45f,-5,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,string.Empty,new Color(1f,1f,1f,1f),1,1f,true);
		public IRes_AnimeObject mission_list_charenge_obj_zi_10 = new IRes_AnimeObject(new IRes.Math.Vector3(-40f,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,string.Empty,new Color(1f,1f,1f,1f),2,1f,true);
		public IRes_AnimeObject mission_list_charenge_obj_space_2 = new IRes_AnimeObject(new IRes.Math.Vector3(60,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,string.Empty,new Color(1f,1f,1f,1f),12,1f,true);
		public IRes_AnimeObject mission_list_charenge_obj_byou_1 = new IRes_AnimeObject(new IRes.Math.Vector3(100,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,string.Empty,new Color(1f,1f,1f,1f),2,1f,true);
		public IRes_AnimeObject mission_list_charenge_obj_hun_10 = new IRes_AnimeObject(new IRes.Math.Vector3(20,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,string.Empty,new Color(1f,1f,1f,1f),2,1f,true);
		public IRes_AnimeObject mission_list_charenge_obj_top_button_effect = new IRes_AnimeObject(new IRes.Math.Vector3(4f,4,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,string.Empty,new Color(1f,1f,1f,1f),99,GameParameter.button_effect_speed,true);
		/// <summary>
		/// Touch areas: the detail button is 70×65 at the row's left edge, the body area is 570×65
		/// starting at x 75, and the select area is 640×65 covering the whole row.
		/// </summary>
		public IRes_UnityTouchState mission_list_charenge_obj_top_button_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,new UnityEngine.Vector2(35f,32.5f),-1,new UnityEngine.Vector2[] {new UnityEngine.Vector2(0,0),new UnityEngine.Vector2(70f,0),new UnityEngine.Vector2(70f,65f),new UnityEngine.Vector2(0,65f)});
		public IRes_UnityTouchState mission_list_charenge_obj_reword_button_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(75f,0,0),new IRes.Math.Vector3(1,1,1),0,new UnityEngine.Vector2(285f,32.5f),-1,new UnityEngine.Vector2[] {new UnityEngine.Vector2(0,0),new UnityEngine.Vector2(570f,0),new UnityEngine.Vector2(570f,65f),new UnityEngine.Vector2(0,65f)});
		
		
		public List<IRes_Sprite> mission_list_charenge_obj_reward_1 = new List<IRes_Sprite>();
		public List<IRes_Sprite> mission_list_charenge_obj_sitei_1 = new List<IRes_Sprite>();
		public List<IRes_AnimeObject> mission_list_charenge_obj_sitei_1_help = new List<IRes_AnimeObject>();
		
		
		public IRes_AnimeObject mission_list_select_obj = new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1f,1f,1f),0f,string.Empty,new Color(1f,1f,1f,1f),0,1f,true);
		public IRes_UnityTouchState mission_list_charenge_obj_selectmode_button_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,new UnityEngine.Vector2(320f,32.5f),-1,new UnityEngine.Vector2[] {new UnityEngine.Vector2(0,0),new UnityEngine.Vector2(640f,0),new UnityEngine.Vector2(640f,65f),new UnityEngine.Vector2(0,65f)});
		
		/// <summary>
		/// m_time holds three hours until init() parses m_limit_time.
		/// </summary>
		public PrilaLio.GameConnectProt.gcm_colosseum_data m_data = new PrilaLio.GameConnectProt.gcm_colosseum_data();
		public System.TimeSpan m_time = new System.TimeSpan(3,0,0);
		public string m_limit_time = string.Empty;
		/// <summary>
		/// Wall-clock time of the last countdown step.
		/// </summary>
		public DateTime m_startTime;
		public bool m_time_start_flag = false;
		/// <summary>
		/// Cycled 0, 1, 2 by body taps; selects which part of the row draw() shows.
		/// </summary>
		public byte m_draw_mode = 0;
		/// <summary>
		/// Toggled by select taps in multi-select mode; read by the list screen for counting and
		/// disposal.
		/// </summary>
		public bool m_select_now = false;
		
		/// <summary>
		/// Keeps the server data and normalizes its three time strings. States 4 and 6 get an
		/// all-zero limit, so their timer shows zero.
		/// </summary>
		public ListData_Challenge(PrilaLio.GameConnectProt.gcm_colosseum_data d)
		{
			m_data = d;
			m_data.validity_time = GameParameter.time_adjustment(m_data.validity_time);
			m_data.limit_time = GameParameter.time_adjustment(m_data.limit_time);
			m_data.end_time = GameParameter.time_adjustment(m_data.end_time);
			if(m_data.state == 4 || m_data.state == 6)
			{
				m_data.limit_time = "00000000";
			}
		}
		
		/// <summary>
		/// Rebuilds all display objects, so it can run again when the list is reloaded. It fills
		/// the validity text, the limit string, the rank and retry labels, and the reward and
		/// designation icon rows. init() must follow to parent them.
		/// </summary>
		public void create()
		{
			// Only the detail and body flags are cleared here; the select flag is cleared further
			// down.
			mission_list_charenge_obj_button_bool = false;
			mission_list_charenge_obj_reword_button_bool = false;
			mission_list_charenge_obj = new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/gcolo3.bytes",new Color(1f,1f,1f,1f),41,1f,true);
			mission_list_charenge_obj_zi_100 = new IRes_AnimeObject(new IRes.Math.Vector3(-60f,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),2,1f,true);
			mission_list_charenge_obj_limit = new IRes_AnimeObject(new IRes.Math.Vector3(400,5,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),0,1f,true);
			mission_list_charenge_obj_byou_10 = new IRes_AnimeObject(new IRes.Math.Vector3(80,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),2,1f,true);
			mission_list_charenge_obj_space_1 = new IRes_AnimeObject(new IRes.Math.Vector3(0,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),12,1f,true);
			mission_list_charenge_obj_rank = new IRes_AnimeObject(new IRes.Math.Vector3(80,3,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo3.bytes",new Color(1f,1f,1f,1f),26,1f,true);
			mission_list_charenge_obj_retry_num = new IRes_TextObject(new IRes.Math.Vector3(555,47,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"3/3回",new Color(1f,1f,1f,1f),new UnityEngine.Vector2(9f,9f),TextAnchor.UpperLeft);
			mission_list_charenge_obj_top_button = new IRes_AnimeObject(new IRes.Math.Vector3(1,1,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo3.bytes",new Color(1f,1f,1f,1f),86,1f,true);
			mission_list_charenge_obj_time_validity = new IRes_TextObject(new IRes.Math.Vector3(107f,47,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"2015年12月31日 23時59分",new Color(1f,1f,1f,1f),new UnityEngine.Vector2(8f,8f),TextAnchor.UpperLeft);
			mission_list_charenge_obj_hun_1 = new IRes_AnimeObject(new IRes.Math.Vector3(40,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),2,1f,true);
			mission_list_charenge_obj_zi_1 = new IRes_AnimeObject(new IRes.Math.Vector3(-20f,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),2,1f,true);
			mission_list_charenge_obj_rank_num = new IRes_AnimeObject(new IRes.Math.Vector3(265f,5,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_rank.bytes",new Color(1f,1f,1f,1f),0,1f,true);
			mission_list_charenge_obj_icon = new IRes_AnimeObject(new IRes.Math.Vector3(-45f,-5,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),1,1f,true);
			mission_list_charenge_obj_zi_10 = new IRes_AnimeObject(new IRes.Math.Vector3(-40f,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),2,1f,true);
			mission_list_charenge_obj_space_2 = new IRes_AnimeObject(new IRes.Math.Vector3(60f,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),12,1f,true);
			mission_list_charenge_obj_byou_1 = new IRes_AnimeObject(new IRes.Math.Vector3(100,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),2,1f,true);
			mission_list_charenge_obj_hun_10 = new IRes_AnimeObject(new IRes.Math.Vector3(20,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),2,1f,true);
			
			mission_list_charenge_obj_top_button_effect = new IRes_AnimeObject(new IRes.Math.Vector3(4f,4,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo3.bytes",new Color(1f,1f,1f,1f),99,GameParameter.button_effect_speed,true);
			mission_list_charenge_obj_top_button_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,new UnityEngine.Vector2(35f,32.5f),-1,new UnityEngine.Vector2[] {new UnityEngine.Vector2(0,0),new UnityEngine.Vector2(70f,0),new UnityEngine.Vector2(70f,65f),new UnityEngine.Vector2(0,65f)});
			mission_list_charenge_obj_reword_button_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(75f,0,0),new IRes.Math.Vector3(1,1,1),0,new UnityEngine.Vector2(285f,32.5f),-1,new UnityEngine.Vector2[] {new UnityEngine.Vector2(0,0),new UnityEngine.Vector2(570f,0),new UnityEngine.Vector2(570f,65f),new UnityEngine.Vector2(0,65f)});
			
			mission_list_charenge_obj_reward_1 = new List<IRes_Sprite>();
			mission_list_charenge_obj_sitei_1 = new List<IRes_Sprite>();
			mission_list_charenge_obj_sitei_1_help = new List<IRes_AnimeObject>();
			
			mission_list_select_obj = new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/misson_sel.bytes",new Color(1f,1f,1f,1f),0,1f,true);
			mission_list_charenge_obj_selectmode_button_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,new UnityEngine.Vector2(320f,32.5f),-1,new UnityEngine.Vector2[] {new UnityEngine.Vector2(0,0),new UnityEngine.Vector2(640f,0),new UnityEngine.Vector2(640f,65f),new UnityEngine.Vector2(0,65f)});
			mission_list_charenge_obj_selectmode_button_bool = false;
			
			// An empty validity time is replaced by a fixed 12-character placeholder before
			// MissionInfo.AnnoDomini formats it.
			if(m_data.validity_time == string.Empty)
			{
				m_data.validity_time = "000000000000";
			}
			string ch = MissionInfo.AnnoDomini(m_data.validity_time);
			mission_list_charenge_obj_time_validity.font.x=IRes2DManager.getStringSafeSize_Width(ch,8f,190f);
			mission_list_charenge_obj_time_validity.text = ch;
			
			// The limit is read as four two-digit fields (days, hours, minutes, seconds), with
			// days folded into hours as a three-digit field. Example: 01023045 gives day 1, hour
			// 2, minute 30, second 45; hour becomes 26, and m_limit_time becomes 0263045.
			if(m_data.limit_time == string.Empty)
			{
				m_data.limit_time = "00000000";
			}
			char[] v = m_data.limit_time.ToCharArray();
			int day = int.Parse(new string(v,0,2));
			int hour = int.Parse(new string(v,2,2));
			int minute = int.Parse(new string(v,4,2));
			int second = int.Parse(new string(v,6,2));
			
			hour += day*24;
			m_limit_time = string.Format("{0:000}",hour) + string.Format("{0:00}",minute) + string.Format("{0:00}",second);
			// The rank label's sequence is rank id minus 1.
			mission_list_charenge_obj_rank_num.anim.ChangeSeq( (short) (m_data.gcm_rank_id - 1) );
			// Shows remaining tries over the maximum. Example: max 3 with 1 used shows 2/3.
			mission_list_charenge_obj_retry_num.text = (m_data.max_retry_num - m_data.retry_num) + "/" + m_data.max_retry_num + "回";
			
			// Only state 2 runs the countdown and uses base sequence 40. State 5 stops it and uses
			// 41. Other states keep the base from the top of create() and leave m_time_start_flag
			// unchanged.
			if(m_data.state == 2)
			{
				//チャレンジ中
				m_time_start_flag = true;
				mission_list_charenge_obj = new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/gcolo3.bytes",new Color(1f,1f,1f,1f),40,1f,true);
				mission_list_charenge_obj_zi_100 = new IRes_AnimeObject(new IRes.Math.Vector3(-60f,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),2,1f,true);
				mission_list_charenge_obj_zi_10 = new IRes_AnimeObject(new IRes.Math.Vector3(-40f,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),2,1f,true);
				mission_list_charenge_obj_zi_1 = new IRes_AnimeObject(new IRes.Math.Vector3(-20f,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),2,1f,true);
				mission_list_charenge_obj_space_1 = new IRes_AnimeObject(new IRes.Math.Vector3(0,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),12,1f,true);
				mission_list_charenge_obj_hun_10 = new IRes_AnimeObject(new IRes.Math.Vector3(20f,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),2,1f,true);
				mission_list_charenge_obj_hun_1 = new IRes_AnimeObject(new IRes.Math.Vector3(40,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),2,1f,true);
				mission_list_charenge_obj_space_2 = new IRes_AnimeObject(new IRes.Math.Vector3(60,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),12,1f,true);
				mission_list_charenge_obj_byou_10 = new IRes_AnimeObject(new IRes.Math.Vector3(80,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),2,1f,true);
				mission_list_charenge_obj_byou_1 = new IRes_AnimeObject(new IRes.Math.Vector3(100,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),2,1f,true);
			}else if(m_data.state == 5)
			{
				//達成
				m_time_start_flag = false;
				mission_list_charenge_obj = new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/gcolo3.bytes",new Color(1f,1f,1f,1f),41,1f,true);
				mission_list_charenge_obj_zi_100 = new IRes_AnimeObject(new IRes.Math.Vector3(-60f,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),2,1f,true);
				mission_list_charenge_obj_zi_10 = new IRes_AnimeObject(new IRes.Math.Vector3(-40f,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),2,1f,true);
				mission_list_charenge_obj_zi_1 = new IRes_AnimeObject(new IRes.Math.Vector3(-20f,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),2,1f,true);
				mission_list_charenge_obj_space_1 = new IRes_AnimeObject(new IRes.Math.Vector3(0,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),12,1f,true);
				mission_list_charenge_obj_hun_10 = new IRes_AnimeObject(new IRes.Math.Vector3(20f,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),2,1f,true);
				mission_list_charenge_obj_hun_1 = new IRes_AnimeObject(new IRes.Math.Vector3(40,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),2,1f,true);
				mission_list_charenge_obj_space_2 = new IRes_AnimeObject(new IRes.Math.Vector3(60,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),12,1f,true);
				mission_list_charenge_obj_byou_10 = new IRes_AnimeObject(new IRes.Math.Vector3(80,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),2,1f,true);
				mission_list_charenge_obj_byou_1 = new IRes_AnimeObject(new IRes.Math.Vector3(100,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),2,1f,true);
			}
			
			// Classifies each reward by id range with exclusive bounds. Character, mobile suit and
			// weapon ids also get a rarity, or 0 if the object cannot be built. Example: 25000000
			// is type 4 with the weapon's rarity; 20000000 itself falls through to type 1.
			List<local_data> m_reward_list = new List<local_data>();
			for(int i = 0 ; m_data.r_num > i ; i++)
			{
				local_data ldata = new local_data();
				
				ldata.appli_item_id = m_data.reward_appli_item_id[i];
				if(m_data.reward_appli_item_id[i] > 80000000 && m_data.reward_appli_item_id[i] < 90000000)
				{
					ldata.type = 2;//アイテム
					ldata.rank = 0;
				}else if(m_data.reward_appli_item_id[i] > 40000000 && m_data.reward_appli_item_id[i] < 50000000)
				{
					ldata.type = 5;//チャラ
					CharaObject charaobj = CharaObject.createObjectNoSave(m_data.reward_appli_item_id[i],1,0);
					if(charaobj != null)
					{
						ldata.rank = charaobj.getRarity();
					}else
					{
						ldata.rank = 0;
					}
				}else if(m_data.reward_appli_item_id[i] > 30000000 && m_data.reward_appli_item_id[i] < 40000000)
				{
					ldata.type = 6;//機体
					MSObject msobj = MSObject.createObjectNoSave(m_data.reward_appli_item_id[i],1,0);
					if(msobj != null)
					{
						ldata.rank = msobj.getRarity();
					}else
					{
						ldata.rank = 0;
					}
				}else if(m_data.reward_appli_item_id[i] > 20000000 && m_data.reward_appli_item_id[i] < 30000000)
				{
					ldata.type = 4;//武装
					WSObject wsobj = WSObject.createObjectNoSave(m_data.reward_appli_item_id[i],1,0);
					if(wsobj != null)
					{
						ldata.rank = wsobj.getRarity();
					}else
					{
						ldata.rank = 0;
					}
				}else if(m_data.reward_appli_item_id[i] > 10000000 && m_data.reward_appli_item_id[i] < 20000000)
				{
					ldata.type = 3;//BPアイテム
					ldata.rank = 0;
				}else
				{
					ldata.type = 1;//通貨
					ldata.rank = 0;
				}
				
				m_reward_list.Add(ldata);
			}
			
			// Orders rewards by rank descending, then by type descending.
			m_reward_list.Sort(delegate(local_data x,local_data y)//脳筋ソート
			{
				if(x.rank < y.rank)
		        {
		            return 1;
		        }
		        else if(x.rank > y.rank)
		        {
		            return -1;
		        }
		        else if(x.rank == y.rank)
		        {
		            if(x.type < y.type)
			        {
			            return 1;
			        }
			        else if(x.type > y.type)
			        {
			            return -1;
			        }
		        }
		        return 0;
			});

			// Lays icons out from x 385. Weapon icons are 130 wide, advance 135 and take two
			// slots; others advance 65 and take one. The icon that pushes the slot count past 4 is
			// not added. Example: two weapons fill four slots, so a third item is dropped.
			float ofset = 0;
			int roop = 0;
			for(int i = 0 ; m_reward_list.Count > i ; i++)
			{
				IRes_Sprite t1 = new IRes_Sprite(new IRes.Math.Vector3(385+ofset,4f,0f),new IRes.Math.Vector3(1f,1f,1f),0f,string.Empty,
				60f,60f,new Color(1f,1f,1f,1f),new UnityEngine.Vector2(0f,0f),new UnityEngine.Vector2(0f,0f),new UnityEngine.Vector2(1f,1f),true);
				if(m_reward_list[i].appli_item_id > 20000000 && m_reward_list[i].appli_item_id < 30000000)
				{
					t1.width = 130;//武装アイコン
					t1.path = GameParameter.getThumbnailPath(m_reward_list[i].appli_item_id);
					ofset+=135;
					roop += 2;
					if(roop > 4)
					{
						break;
					}
				}else
				{
					t1.path = GameParameter.getThumbnailPath(m_reward_list[i].appli_item_id);
					ofset+=65;
					roop++;
					if(roop > 4)
					{
						break;
					}
				}
				mission_list_charenge_obj_reward_1.Add(t1);
			}
			
			// Flattens every designation group's non-zero item ids into one list, keeping their
			// order.
			List<local_data> m_nessesary = new List<local_data>();
			List<int> m_nessesary_int = new List<int>();
			for(int i = 0 ; m_data.designation_array.Length > i ; i++)
			{
				for(int ii = 0 ; m_data.designation_array[i].num > ii ; ii++)
				{
					if(m_data.designation_array[i].appli_item_id[ii] != 0)
					{
						m_nessesary_int.Add(m_data.designation_array[i].appli_item_id[ii]);
					}
				}
			}
			
			for(int i = 0 ; m_nessesary_int.Count > i ; i++)
			{
				local_data ldata = new local_data();
				
				ldata.appli_item_id = m_nessesary_int[i];
				ldata.rank = 0;
				ldata.type = 0;
				
				m_nessesary.Add(ldata);
			}
			
			ofset = 0;
			roop = 0;
			for(int i = 0 ; m_nessesary.Count > i ; i++)
			{
				IRes_Sprite t1 = new IRes_Sprite(new IRes.Math.Vector3(385+ofset,4f,0f),new IRes.Math.Vector3(1f,1f,1f),0f,string.Empty,
				60f,60f,new Color(1f,1f,1f,1f),new UnityEngine.Vector2(0f,0f),new UnityEngine.Vector2(0f,0f),new UnityEngine.Vector2(1f,1f),true);
				// Places each marker relative to its icon: 320 + the advanced offset + 9. Example:
				// the first normal icon sits at 385, the offset becomes 65, and the marker lands
				// at 394. For a weapon, the offset becomes 135 and the -35 shift puts the marker
				// at 429.
				float good_override = 0;
				if(m_nessesary[i].appli_item_id > 20000000 && m_nessesary[i].appli_item_id < 30000000)
				{
					t1.width = 130;//武装アイコン
					t1.path = GameParameter.getThumbnailPath(m_nessesary[i].appli_item_id);
					ofset+=135;
					good_override-=35;
					roop += 2;
					if(roop > 4)
					{
						break;
					}
				}else
				{
					t1.path = GameParameter.getThumbnailPath(m_nessesary[i].appli_item_id);
					ofset+=65;
					roop++;
					if(roop > 4)
					{
						break;
					}
				}
				mission_list_charenge_obj_sitei_1.Add(t1);
				
				IRes_AnimeObject help = new IRes_AnimeObject(new IRes.Math.Vector3(320+ofset + 9f + good_override,43f,0),new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/gcolo4.bytes",new Color(1f,1f,1f,1f),30,1f,true);
				// A marker is added only when one of the user-data checks matches, with sequence
				// 30 for the first check and 31 for the second. Otherwise the icon shows with no
				// marker.
				if(GlobalDatas.m_userdata.isCheckForce_app_id(m_nessesary[i].appli_item_id))
				{
					help.anim.ChangeSeq(30);
					mission_list_charenge_obj_sitei_1_help.Add(help);
				}else if(GlobalDatas.m_userdata.isCheckPossession_app_id(m_nessesary[i].appli_item_id))
				{
					help.anim.ChangeSeq(31);
					mission_list_charenge_obj_sitei_1_help.Add(help);
				}
			}
		}
		
		/// <summary>
		/// Parents every display object to the row root. The digits and the icon go under the limit
		/// object, which also sits under the root. It then starts the countdown from m_limit_time.
		/// </summary>
		public void init()
		{
			mission_list_charenge_obj_zi_100.root = mission_list_charenge_obj_limit;
			mission_list_charenge_obj_limit.root = mission_list_charenge_obj;
			mission_list_charenge_obj_byou_10.root = mission_list_charenge_obj_limit;
			mission_list_charenge_obj_space_1.root = mission_list_charenge_obj_limit;
			mission_list_charenge_obj_rank.root = mission_list_charenge_obj;
			mission_list_charenge_obj_retry_num.root = mission_list_charenge_obj;
			mission_list_charenge_obj_top_button.root = mission_list_charenge_obj;
			mission_list_charenge_obj_time_validity.root = mission_list_charenge_obj;
			mission_list_charenge_obj_hun_1.root = mission_list_charenge_obj_limit;
			mission_list_charenge_obj_zi_1.root = mission_list_charenge_obj_limit;
			mission_list_charenge_obj_rank_num.root = mission_list_charenge_obj;
			mission_list_charenge_obj_icon.root = mission_list_charenge_obj_limit;
			mission_list_charenge_obj_zi_10.root = mission_list_charenge_obj_limit;
			mission_list_charenge_obj_space_2.root = mission_list_charenge_obj_limit;
			mission_list_charenge_obj_byou_1.root = mission_list_charenge_obj_limit;
			mission_list_charenge_obj_hun_10.root = mission_list_charenge_obj_limit;
			mission_list_charenge_obj_top_button_effect.root = mission_list_charenge_obj;
			mission_list_charenge_obj_top_button_touch.root = mission_list_charenge_obj;
			mission_list_charenge_obj_reword_button_touch.root = mission_list_charenge_obj;
			mission_list_select_obj.root = mission_list_charenge_obj;
			mission_list_charenge_obj_selectmode_button_touch.root = mission_list_charenge_obj;
			
			for(int i = 0 ; mission_list_charenge_obj_reward_1.Count > i ; i++)
			{
				mission_list_charenge_obj_reward_1[i].root = mission_list_charenge_obj;
			}
			for(int i = 0 ; mission_list_charenge_obj_sitei_1.Count > i ; i++)
			{
				mission_list_charenge_obj_sitei_1[i].root = mission_list_charenge_obj;
			}
			for(int i = 0 ; mission_list_charenge_obj_sitei_1_help.Count > i ; i++)
			{
				mission_list_charenge_obj_sitei_1_help[i].root = mission_list_charenge_obj;
			}
			
			// Resets the wall-clock reference so the first countdown step measures from now.
			m_startTime = DateTime.Now;
			char[] v = m_limit_time.ToCharArray();
			// TimeSpan's three-argument constructor takes hours, minutes and seconds, so the
			// three-digit part is hours. Example: 0263045 gives 26:30:45, which is 1 day 2:30:45.
			int day = int.Parse(new string(v,0,3));
			int hour = int.Parse(new string(v,3,2));
			int minute = int.Parse(new string(v,5,2));
			m_time = new System.TimeSpan(day,hour,minute);
			limitTimeChangeAnim();
		}
		
		/// <summary>
		/// Counts down and animates the row, then reads taps. It returns true only when
		/// multi-select mode has hit the cap and the tapped row is not already selected.
		/// </summary>
		public bool main(IResInput input,bool mult_mode = false,bool not_select = false)
		{
			if(m_time_start_flag)
			{
				// Subtracts the real time elapsed since the last call. Once every component has
				// reached zero or below, the remaining time is held at zero.
				m_time -= DateTime.Now - m_startTime;
				m_startTime = DateTime.Now;
				if(m_time.Days <= 0 && m_time.Hours <= 0 && m_time.Minutes <= 0 && m_time.Seconds <= 0)
				{
					m_time = new System.TimeSpan(0,0,0);
				}
				limitTimeChangeAnim();
			}
			
			mission_list_charenge_obj.main(null);
			mission_list_charenge_obj_zi_100.main(null);
			mission_list_charenge_obj_limit.main(null);
			mission_list_charenge_obj_byou_10.main(null);
			mission_list_charenge_obj_space_1.main(null);
			mission_list_charenge_obj_rank.main(null);
			mission_list_charenge_obj_top_button.main(null);
			mission_list_charenge_obj_hun_1.main(null);
			mission_list_charenge_obj_zi_1.main(null);
			mission_list_charenge_obj_rank_num.main(null);
			mission_list_charenge_obj_icon.main(null);
			mission_list_charenge_obj_zi_10.main(null);
			mission_list_charenge_obj_space_2.main(null);
			mission_list_charenge_obj_byou_1.main(null);
			mission_list_charenge_obj_hun_10.main(null);
			if(m_select_now)
			{
				mission_list_select_obj.main(null);
			}
			// Normal mode reads the detail button and the body area, the latter through
			// isTouchUp_move with tolerances 30 and 30. Multi-select mode reads only the whole-row
			// select area.
			if(!mult_mode)
			{
				if(mission_list_charenge_obj_top_button_touch.isTouchUp(input))
				{
					mission_list_charenge_obj_button_bool = true;
					IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
				}
				if(mission_list_charenge_obj_reword_button_touch.isTouchUp_move(input,30f,30f))
				{
					mission_list_charenge_obj_reword_button_bool = true;
					IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
				}
			}else
			{
				if(mission_list_charenge_obj_selectmode_button_touch.isTouchUp(input))
				{
					// At the cap, a tap on an unselected row is refused and reported to the
					// caller. A tap on a selected row still goes through, so it can be deselected.
					if(not_select && !m_select_now)
					{
						return true;
					}
					mission_list_charenge_obj_selectmode_button_bool = true;
					IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
				}
			}
			return false;
		}
		
		/// <summary>
		/// Draws the frame, rank and validity text, then the part chosen by m_draw_mode. The detail
		/// effect and the selection overlay are drawn on top.
		/// </summary>
		public void draw()
		{
			mission_list_charenge_obj.draw();
			mission_list_charenge_obj_rank.draw();
			mission_list_charenge_obj_top_button.draw();
			mission_list_charenge_obj_time_validity.draw();
			mission_list_charenge_obj_rank_num.draw();
			if(m_draw_mode == 0)//0制限時間１報酬２指定
			{
				mission_list_charenge_obj_zi_100.draw();
				mission_list_charenge_obj_icon.draw();
				mission_list_charenge_obj_zi_10.draw();
				mission_list_charenge_obj_space_2.draw();
				mission_list_charenge_obj_byou_1.draw();
				mission_list_charenge_obj_hun_10.draw();
				mission_list_charenge_obj_byou_10.draw();
				mission_list_charenge_obj_space_1.draw();
				mission_list_charenge_obj_hun_1.draw();
				mission_list_charenge_obj_zi_1.draw();
				mission_list_charenge_obj_retry_num.draw();
				mission_list_charenge_obj_limit.draw();
			}else if(m_draw_mode == 1)
			{
				for(int i = 0 ; i < mission_list_charenge_obj_reward_1.Count ; i++)
				{
					mission_list_charenge_obj_reward_1[i].draw();
				}
			}else if(m_draw_mode == 2)
			{
				for(int i = 0 ; i < mission_list_charenge_obj_sitei_1.Count ; i++)
				{
					mission_list_charenge_obj_sitei_1[i].draw();
				}
				for(int i = 0 ; i < mission_list_charenge_obj_sitei_1_help.Count ; i++)
				{
					mission_list_charenge_obj_sitei_1_help[i].draw();
				}
			}
			if(mission_list_charenge_obj_button_bool)
			{
				mission_list_charenge_obj_top_button_effect.draw();
			}
			if(m_select_now)
			{
				mission_list_select_obj.draw();
			}
		}
		
		/// <summary>
		/// True while any of the row's three tap flags is set.
		/// </summary>
		public bool isNormalAnime()
		{
			return mission_list_charenge_obj_button_bool || mission_list_charenge_obj_reword_button_bool || mission_list_charenge_obj_selectmode_button_bool == true;
		}
		
		/// <summary>
		/// Handles the row's pending taps. It returns the data when the detail effect ends, and
		/// null otherwise, including after a body or select tap.
		/// </summary>
		public PrilaLio.GameConnectProt.gcm_colosseum_data updateNomralAnime()
		{
			if(mission_list_charenge_obj_button_bool)
			{
				mission_list_charenge_obj_top_button_effect.main(null);
				if(mission_list_charenge_obj_top_button_effect.isEnd())
				{
					mission_list_charenge_obj_top_button_effect.reset();
					mission_list_charenge_obj_button_bool = false;
					
					// Before returning, writes the remaining time back into the data as
					// DD:HH:MM:SS, for example 01:02:30:45, so the caller receives the live
					// countdown.
					m_data.limit_time = string.Format("{0:00}",m_time.Days) + ":" + string.Format("{0:00}",m_time.Hours) + ":" + string.Format("{0:00}",m_time.Minutes) + ":" + string.Format("{0:00}",m_time.Seconds);
					
					return m_data;
				}
			}
			// Each body tap advances the mode, wrapping 2 back to 0, and reloads the row
			// background. State 2 and other states use different sequences.
			if(mission_list_charenge_obj_reword_button_bool)
			{
				mission_list_charenge_obj_reword_button_bool = false;
				m_draw_mode++;
				if(m_draw_mode > 2)
				{
					m_draw_mode = 0;
				}
				if(m_draw_mode == 0)//0制限時間１報酬２指定
				{
					mission_list_charenge_obj.anim.LoadFromFile("Resource/menu/data/anim/gcolo3.bytes");
					if(m_data.state == 2)//チャレンジ
					{
						mission_list_charenge_obj.anim.ChangeSeq(40);
					}else//ミッション
					{
						mission_list_charenge_obj.anim.ChangeSeq(41);
					}
					mission_list_charenge_obj.anim.Update();
				}else if(m_draw_mode == 1)
				{
					mission_list_charenge_obj.anim.LoadFromFile("Resource/menu/data/anim/gcolo3.bytes");
					if(m_data.state == 2)//チャレンジ
					{
						mission_list_charenge_obj.anim.ChangeSeq(60);
					}else//ミッション
					{
						mission_list_charenge_obj.anim.ChangeSeq(36);
					}
					mission_list_charenge_obj.anim.Update();
				}else
				{
					mission_list_charenge_obj.anim.LoadFromFile("Resource/menu/data/anim/gcolo4.bytes");
					if(m_data.state == 2)//チャレンジ
					{
						mission_list_charenge_obj.anim.ChangeSeq(40);
					}else//ミッション
					{
						mission_list_charenge_obj.anim.ChangeSeq(39);
					}
					mission_list_charenge_obj.anim.Update();
				}
			}
			// Flips the selection; the list screen recounts it on the next frameMain.
			if(mission_list_charenge_obj_selectmode_button_bool)
			{
				mission_list_charenge_obj_selectmode_button_bool = false;
				if(!m_select_now)
				{
					m_select_now = true;
				}else
				if(m_select_now)
				{
					m_select_now = false;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Reapplies the background for the current mode without advancing it, first clamping a
		/// mode above 2 back to 0.
		/// </summary>
		public void reword_change()
		{
			if(m_draw_mode > 2)
			{
				m_draw_mode = 0;
			}
			if(m_draw_mode == 0)//0制限時間１報酬２指定
			{
				mission_list_charenge_obj.anim.LoadFromFile("Resource/menu/data/anim/gcolo3.bytes");
				if(m_data.state == 2)//チャレンジ
				{
					mission_list_charenge_obj.anim.ChangeSeq(40);
				}else//ミッション
				{
					mission_list_charenge_obj.anim.ChangeSeq(41);
				}
				mission_list_charenge_obj.anim.Update();
			}else if(m_draw_mode == 1)
			{
				mission_list_charenge_obj.anim.LoadFromFile("Resource/menu/data/anim/gcolo3.bytes");
				if(m_data.state == 2)//チャレンジ
				{
					mission_list_charenge_obj.anim.ChangeSeq(60);
				}else//ミッション
				{
					mission_list_charenge_obj.anim.ChangeSeq(36);
				}
				mission_list_charenge_obj.anim.Update();
			}else
			{
				mission_list_charenge_obj.anim.LoadFromFile("Resource/menu/data/anim/gcolo4.bytes");
				if(m_data.state == 2)//チャレンジ
				{
					mission_list_charenge_obj.anim.ChangeSeq(40);
				}else//ミッション
				{
					mission_list_charenge_obj.anim.ChangeSeq(39);
				}
				mission_list_charenge_obj.anim.Update();
			}
		}
		
		/// <summary>
		/// Shows the remaining time as HHH:MM:SS digits. Each digit's sequence is 2 + the digit,
		/// and each spacer's is 12. State 2 adds an offset of 11, or 22 when under 3 hours remain.
		/// Example: 26:30:45 in state 2 gives hour digits 13, 15, 19, minutes 16, 13, and seconds
		/// 17, 18.
		/// </summary>
		public void limitTimeChangeAnim()
		{
			int bufi_time = (m_time.Days*24)+m_time.Hours;
			int bufi_min = m_time.Minutes;
			int bufi_sec = m_time.Seconds;
			short zoff = 0;
			if(bufi_time < 3 && m_data.state == 2)
			{
				zoff = 22;
			}else
			if(m_data.state == 2)
			{
				zoff = 11;
			}
			mission_list_charenge_obj_zi_100.anim.ChangeSeq((short)(2+(bufi_time/100)+zoff));
			bufi_time %= 100;
			
			mission_list_charenge_obj_zi_10.anim.ChangeSeq((short)(2+(bufi_time/10)+zoff));
			bufi_time %= 10;
			
			mission_list_charenge_obj_zi_1.anim.ChangeSeq((short)(2+(bufi_time)+zoff));
			
			mission_list_charenge_obj_space_1.anim.ChangeSeq((short)(12+zoff));
			
			mission_list_charenge_obj_hun_10.anim.ChangeSeq((short)(2+(bufi_min/10)+zoff));
			bufi_min %= 10;
			mission_list_charenge_obj_hun_1.anim.ChangeSeq((short)(2+(bufi_min)+zoff));
			
			mission_list_charenge_obj_space_2.anim.ChangeSeq((short)(12+zoff));
			
			mission_list_charenge_obj_byou_10.anim.ChangeSeq((short)(2+(bufi_sec/10)+zoff));
			bufi_sec %= 10;
			mission_list_charenge_obj_byou_1.anim.ChangeSeq((short)(2+(bufi_sec)+zoff));
		}
		
		/// <summary>
		/// Sort record for one reward or designation icon: its id, rarity and type.
		/// </summary>
		private class local_data
		{
			public int appli_item_id;
			public int rank;
			public int type;
		}
	}
	
	/// <summary>
	/// One mission row. It is built like a challenge row, but its timer is set once in create() and
	/// never counted down, and its display modes run rewards, then designations, then the timer.
	/// </summary>
	public class ListData_Mission
	{
		public bool mission_list_normal_obj_button_bool = false;
		public bool mission_list_normal_obj_reword_button_bool = false;
		public bool mission_list_normal_obj_selectmode_button_bool = false;
		
		public IRes_AnimeObject mission_list_normal_obj = new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1f,1f,1f),0f,string.Empty,new Color(1f,1f,1f,1f),36,1f,true);
		public IRes_AnimeObject mission_list_normal_obj_rank_num = new IRes_AnimeObject(new IRes.Math.Vector3(265f,5,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,string.Empty,new Color(1f,1f,1f,1f),0,1f,true);
		public IRes_AnimeObject mission_list_normal_obj_top_button = new IRes_AnimeObject(new IRes.Math.Vector3(1,1,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,string.Empty,new Color(1f,1f,1f,1f),86,1f,true);
		public IRes_TextObject mission_list_normal_obj_time_validity = new IRes_TextObject(new IRes.Math.Vector3(107f,47,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"2015年12月31日 23時59分",new Color(1f,1f,1f,1f),new UnityEngine.Vector2(8f,8f),TextAnchor.UpperLeft);
		public IRes_AnimeObject mission_list_normal_obj_rank = new IRes_AnimeObject(new IRes.Math.Vector3(80,3,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,string.Empty,new Color(1f,1f,1f,1f),26,1f,true);
		public List<IRes_Sprite> mission_list_normal_obj_reward_1 = new List<IRes_Sprite>();
		public List<IRes_Sprite> mission_list_normal_obj_sitei_1 = new List<IRes_Sprite>();
		public List<IRes_AnimeObject> mission_list_normal_obj_sitei_1_help = new List<IRes_AnimeObject>();
		public IRes_AnimeObject mission_list_normal_obj_top_button_effect = new IRes_AnimeObject(new IRes.Math.Vector3(4f,4,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,string.Empty,new Color(1f,1f,1f,1f),99,GameParameter.button_effect_speed,true);
		public IRes_UnityTouchState mission_list_normal_obj_top_button_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,new UnityEngine.Vector2(35f,32.5f),-1,new UnityEngine.Vector2[] {new UnityEngine.Vector2(0,0),new UnityEngine.Vector2(70f,0),new UnityEngine.Vector2(70f,65f),new UnityEngine.Vector2(0,65f)});
		public IRes_UnityTouchState mission_list_normal_obj_reword_button_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(75f,0,0),new IRes.Math.Vector3(1,1,1),0,new UnityEngine.Vector2(285f,32.5f),-1,new UnityEngine.Vector2[] {new UnityEngine.Vector2(0,0),new UnityEngine.Vector2(570f,0),new UnityEngine.Vector2(570f,65f),new UnityEngine.Vector2(0,65f)});
		public IRes_UnityTouchState mission_list_normal_selectmode_button_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,new UnityEngine.Vector2(320f,32.5f),-1,new UnityEngine.Vector2[] {new UnityEngine.Vector2(0,0),new UnityEngine.Vector2(640f,0),new UnityEngine.Vector2(640f,65f),new UnityEngine.Vector2(0,65f)});
		
		public IRes_AnimeObject mission_list_charenge_obj_zi_100 = new IRes_AnimeObject(new IRes.Math.Vector3(-60f,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,string.Empty,new Color(1f,1f,1f,1f),2,1f,true);
		public IRes_AnimeObject mission_list_charenge_obj_limit = new IRes_AnimeObject(new IRes.Math.Vector3(400,5,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,string.Empty,new Color(1f,1f,1f,1f),0,1f,true);
		public IRes_AnimeObject mission_list_charenge_obj_byou_10 = new IRes_AnimeObject(new IRes.Math.Vector3(80,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,string.Empty,new Color(1f,1f,1f,1f),2,1f,true);
		public IRes_AnimeObject mission_list_charenge_obj_space_1 = new IRes_AnimeObject(new IRes.Math.Vector3(0,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,string.Empty,new Color(1f,1f,1f,1f),12,1f,true);
		public IRes_AnimeObject mission_list_charenge_obj_hun_1 = new IRes_AnimeObject(new IRes.Math.Vector3(40,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,string.Empty,new Color(1f,1f,1f,1f),2,1f,true);
		public IRes_AnimeObject mission_list_charenge_obj_zi_1 = new IRes_AnimeObject(new IRes.Math.Vector3(-20f,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,string.Empty,new Color(1f,1f,1f,1f),2,1f,true);
		public IRes_AnimeObject mission_list_charenge_obj_icon = new IRes_AnimeObject(new IRes.Math.Vector3(-45f,-5,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,string.Empty,new Color(1f,1f,1f,1f),1,1f,true);
		public IRes_AnimeObject mission_list_charenge_obj_zi_10 = new IRes_AnimeObject(new IRes.Math.Vector3(-40f,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,string.Empty,new Color(1f,1f,1f,1f),2,1f,true);
		public IRes_AnimeObject mission_list_charenge_obj_space_2 = new IRes_AnimeObject(new IRes.Math.Vector3(60,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,string.Empty,new Color(1f,1f,1f,1f),12,1f,true);
		public IRes_AnimeObject mission_list_charenge_obj_byou_1 = new IRes_AnimeObject(new IRes.Math.Vector3(100,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,string.Empty,new Color(1f,1f,1f,1f),2,1f,true);
		public IRes_AnimeObject mission_list_charenge_obj_hun_10 = new IRes_AnimeObject(new IRes.Math.Vector3(20,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,string.Empty,new Color(1f,1f,1f,1f),2,1f,true);
		public IRes_TextObject mission_list_charenge_obj_retry_num = new IRes_TextObject(new IRes.Math.Vector3(555,47,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"3/3回",new Color(1f,1f,1f,1f),new UnityEngine.Vector2(9f,9f),TextAnchor.UpperLeft);
		
		public IRes_AnimeObject mission_list_select_obj = new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1f,1f,1f),0f,string.Empty,new Color(1f,1f,1f,1f),0,1f,true);
		
		public PrilaLio.GameConnectProt.gcm_colosseum_data m_data = new PrilaLio.GameConnectProt.gcm_colosseum_data();
		/// <summary>
		/// Private, set only in create(), and never decremented.
		/// </summary>
		System.TimeSpan m_time = new System.TimeSpan(3,0,0);
		public string m_limit_time = string.Empty;
		public byte m_draw_mode = 0;
		public bool m_select_now = false;
		/// <summary>
		/// Validity deadline parsed by the mission request callback and read by checkTimeLimit.
		/// </summary>
		public DateTime m_time_extra;
		
		/// <summary>
		/// Same normalization as the challenge row: the time strings are adjusted, and states 4 and
		/// 6 get a zero limit.
		/// </summary>
		public ListData_Mission(PrilaLio.GameConnectProt.gcm_colosseum_data d)
		{
			m_data = d;
			m_data.validity_time = GameParameter.time_adjustment(m_data.validity_time);
			m_data.limit_time = GameParameter.time_adjustment(m_data.limit_time);
			m_data.end_time = GameParameter.time_adjustment(m_data.end_time);
			if(m_data.state == 4 || m_data.state == 6)
			{
				m_data.limit_time = "00000000";
			}
		}
		
		/// <summary>
		/// Rebuilds the row's display objects, labels and icon rows the same way as the challenge
		/// row, but without a state-specific background. It also converts the limit into m_time
		/// here rather than in init().
		/// </summary>
		public void create()
		{
			
			// Only the detail flag is cleared here; the body and select flags keep their values
			// across rebuilds.
			mission_list_normal_obj_button_bool = false;
			mission_list_normal_obj = new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/gcolo3.bytes",new Color(1f,1f,1f,1f),36,1f,true);
			mission_list_normal_obj_rank_num = new IRes_AnimeObject(new IRes.Math.Vector3(265f,5,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_rank.bytes",new Color(1f,1f,1f,1f),0,1f,true);
			mission_list_normal_obj_top_button = new IRes_AnimeObject(new IRes.Math.Vector3(1,1,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo3.bytes",new Color(1f,1f,1f,1f),86,1f,true);
			mission_list_normal_obj_time_validity = new IRes_TextObject(new IRes.Math.Vector3(107f,47,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"2015年12月31日 23時59分",new Color(1f,1f,1f,1f),new UnityEngine.Vector2(8f,8f),TextAnchor.UpperLeft);
			mission_list_normal_obj_rank = new IRes_AnimeObject(new IRes.Math.Vector3(80,3,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo3.bytes",new Color(1f,1f,1f,1f),26,1f,true);
			mission_list_normal_obj_reward_1 = new List<IRes_Sprite>();
			mission_list_normal_obj_sitei_1 = new List<IRes_Sprite>();
			mission_list_normal_obj_sitei_1_help = new List<IRes_AnimeObject>();
			mission_list_normal_obj_top_button_effect = new IRes_AnimeObject(new IRes.Math.Vector3(4f,4,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo3.bytes",new Color(1f,1f,1f,1f),99,GameParameter.button_effect_speed,true);
			mission_list_normal_obj_top_button_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,new UnityEngine.Vector2(35f,32.5f),-1,new UnityEngine.Vector2[] {new UnityEngine.Vector2(0,0),new UnityEngine.Vector2(70f,0),new UnityEngine.Vector2(70f,65f),new UnityEngine.Vector2(0,65f)});
			mission_list_normal_obj_reword_button_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(75f,0,0),new IRes.Math.Vector3(1,1,1),0,new UnityEngine.Vector2(285f,32.5f),-1,new UnityEngine.Vector2[] {new UnityEngine.Vector2(0,0),new UnityEngine.Vector2(570f,0),new UnityEngine.Vector2(570f,65f),new UnityEngine.Vector2(0,65f)});
			mission_list_normal_selectmode_button_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,new UnityEngine.Vector2(320f,32.5f),-1,new UnityEngine.Vector2[] {new UnityEngine.Vector2(0,0),new UnityEngine.Vector2(640f,0),new UnityEngine.Vector2(640f,65f),new UnityEngine.Vector2(0,65f)});
			
			mission_list_charenge_obj_zi_100 = new IRes_AnimeObject(new IRes.Math.Vector3(-60f,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),2,1f,true);
			mission_list_charenge_obj_limit = new IRes_AnimeObject(new IRes.Math.Vector3(400,5,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),0,1f,true);
			mission_list_charenge_obj_byou_10 = new IRes_AnimeObject(new IRes.Math.Vector3(80,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),2,1f,true);
			mission_list_charenge_obj_space_1 = new IRes_AnimeObject(new IRes.Math.Vector3(0,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),12,1f,true);
			mission_list_charenge_obj_hun_1 = new IRes_AnimeObject(new IRes.Math.Vector3(40,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),2,1f,true);
			mission_list_charenge_obj_zi_1 = new IRes_AnimeObject(new IRes.Math.Vector3(-20f,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),2,1f,true);
			mission_list_charenge_obj_icon = new IRes_AnimeObject(new IRes.Math.Vector3(-45f,-5,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),1,1f,true);
			mission_list_charenge_obj_zi_10 = new IRes_AnimeObject(new IRes.Math.Vector3(-40f,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),2,1f,true);
			mission_list_charenge_obj_space_2 = new IRes_AnimeObject(new IRes.Math.Vector3(60,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),12,1f,true);
			mission_list_charenge_obj_byou_1 = new IRes_AnimeObject(new IRes.Math.Vector3(100,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),2,1f,true);
			mission_list_charenge_obj_hun_10 = new IRes_AnimeObject(new IRes.Math.Vector3(20,24,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"menu/data/anim/gcolo_time.bytes",new Color(1f,1f,1f,1f),2,1f,true);
			mission_list_charenge_obj_retry_num = new IRes_TextObject(new IRes.Math.Vector3(555,47,0.0f),new IRes.Math.Vector3(1,1,1),0.0f,"3/3回",new Color(1f,1f,1f,1f),new UnityEngine.Vector2(9f,9f),TextAnchor.UpperLeft);
			
			mission_list_select_obj = new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/misson_sel.bytes",new Color(1f,1f,1f,1f),0,1f,true);
			
			if(m_data.validity_time == string.Empty)
			{
				m_data.validity_time = "000000000000";
			}
			string ch = MissionInfo.AnnoDomini(m_data.validity_time);
			mission_list_normal_obj_time_validity.font.x=IRes2DManager.getStringSafeSize_Width(ch,8f,190f);
			mission_list_normal_obj_time_validity.text = ch;
			
			// Same fixed-width limit parse as in the challenge row: DDHHMMSS becomes HHHMMSS, with
			// days folded into hours.
			if(m_data.limit_time == string.Empty)
			{
				m_data.limit_time = "00000000";
			}
			char[] v = m_data.limit_time.ToCharArray();
			int day = int.Parse(new string(v,0,2));
			int hour = int.Parse(new string(v,2,2));
			int minute = int.Parse(new string(v,4,2));
			int second = int.Parse(new string(v,6,2));
			
			hour += day*24;
			m_limit_time = string.Format("{0:000}",hour) + string.Format("{0:00}",minute) + string.Format("{0:00}",second);
			mission_list_normal_obj_rank_num.anim.ChangeSeq( (short) (m_data.gcm_rank_id - 1) );
			mission_list_charenge_obj_retry_num.text = (m_data.max_retry_num - m_data.retry_num) + "/" + m_data.max_retry_num + "回";
			
			// Same id-range classification and rarity lookup as in the challenge row.
			List<local_data> m_reward_list = new List<local_data>();
			for(int i = 0 ; m_data.r_num > i ; i++)
			{
				local_data ldata = new local_data();
				
				ldata.appli_item_id = m_data.reward_appli_item_id[i];
				if(m_data.reward_appli_item_id[i] > 80000000 && m_data.reward_appli_item_id[i] < 90000000)
				{
					ldata.type = 2;//アイテム
					ldata.rank = 0;
				}else if(m_data.reward_appli_item_id[i] > 40000000 && m_data.reward_appli_item_id[i] < 50000000)
				{
					ldata.type = 5;//チャラ
					CharaObject charaobj = CharaObject.createObjectNoSave(m_data.reward_appli_item_id[i],1,0);
					if(charaobj != null)
					{
						ldata.rank = charaobj.getRarity();
					}else
					{
						ldata.rank = 0;
					}
				}else if(m_data.reward_appli_item_id[i] > 30000000 && m_data.reward_appli_item_id[i] < 40000000)
				{
					ldata.type = 6;//機体
					MSObject msobj = MSObject.createObjectNoSave(m_data.reward_appli_item_id[i],1,0);
					if(msobj != null)
					{
						ldata.rank = msobj.getRarity();
					}else
					{
						ldata.rank = 0;
					}
				}else if(m_data.reward_appli_item_id[i] > 20000000 && m_data.reward_appli_item_id[i] < 30000000)
				{
					ldata.type = 4;//武装
					WSObject wsobj = WSObject.createObjectNoSave(m_data.reward_appli_item_id[i],1,0);
					if(wsobj != null)
					{
						ldata.rank = wsobj.getRarity();
					}else
					{
						ldata.rank = 0;
					}
				}else if(m_data.reward_appli_item_id[i] > 10000000 && m_data.reward_appli_item_id[i] < 20000000)
				{
					ldata.type = 3;//BPアイテム
					ldata.rank = 0;
				}else
				{
					ldata.type = 1;//通貨
					ldata.rank = 0;
				}
				
				m_reward_list.Add(ldata);
			}
			
			m_reward_list.Sort(delegate(local_data x,local_data y)//脳筋ソート
			{
				if(x.rank < y.rank)
		        {
		            return 1;
		        }
		        else if(x.rank > y.rank)
		        {
		            return -1;
		        }
		        else if(x.rank == y.rank)
		        {
		            if(x.type < y.type)
			        {
			            return 1;
			        }
			        else if(x.type > y.type)
			        {
			            return -1;
			        }
		        }
		        return 0;
			});


			// Same slot rule as in the challenge row: weapons take two slots, others one, and the
			// icon that passes four slots is dropped.
			float ofset = 0;
			int roop = 0;
			for(int i = 0 ; m_reward_list.Count > i ; i++)
			{
				IRes_Sprite t1 = new IRes_Sprite(new IRes.Math.Vector3(385+ofset,4f,0f),new IRes.Math.Vector3(1f,1f,1f),0f,string.Empty,
				60f,60f,new Color(1f,1f,1f,1f),new UnityEngine.Vector2(0f,0f),new UnityEngine.Vector2(0f,0f),new UnityEngine.Vector2(1f,1f),true);
				if(m_reward_list[i].appli_item_id > 20000000 && m_reward_list[i].appli_item_id < 30000000)
				{
					t1.width = 130;//武装アイコン
					t1.path = GameParameter.getThumbnailPath(m_reward_list[i].appli_item_id);
					ofset+=135;
					roop += 2;
					if(roop > 4)
					{
						break;
					}
				}else
				{
					t1.path = GameParameter.getThumbnailPath(m_reward_list[i].appli_item_id);
					ofset+=65;
					roop++;
					if(roop > 4)
					{
						break;
					}
				}
				mission_list_normal_obj_reward_1.Add(t1);
			}
			
			List<local_data> m_nessesary = new List<local_data>();
			List<int> m_nessesary_int = new List<int>();
			for(int i = 0 ; m_data.designation_array.Length > i ; i++)
			{
				for(int ii = 0 ; m_data.designation_array[i].num > ii ; ii++)
				{
					if(m_data.designation_array[i].appli_item_id[ii] != 0)
					{
						m_nessesary_int.Add(m_data.designation_array[i].appli_item_id[ii]);
					}
				}
			}
			
			for(int i = 0 ; m_nessesary_int.Count > i ; i++)
			{
				local_data ldata = new local_data();
				
				ldata.appli_item_id = m_nessesary_int[i];
				ldata.rank = 0;
				ldata.type = 0;
				
				m_nessesary.Add(ldata);
			}
			
			ofset = 0;
			roop = 0;
			// Designation icons and their markers use the same offsets as the challenge row.
			for(int i = 0 ; m_nessesary.Count > i ; i++)
			{
				IRes_Sprite t1 = new IRes_Sprite(new IRes.Math.Vector3(385+ofset,4f,0f),new IRes.Math.Vector3(1f,1f,1f),0f,string.Empty,
				60f,60f,new Color(1f,1f,1f,1f),new UnityEngine.Vector2(0f,0f),new UnityEngine.Vector2(0f,0f),new UnityEngine.Vector2(1f,1f),true);
				float good_override = 0;
				if(m_nessesary[i].appli_item_id > 20000000 && m_nessesary[i].appli_item_id < 30000000)
				{
					t1.width = 130;//武装アイコン
					t1.path = GameParameter.getThumbnailPath(m_nessesary[i].appli_item_id);
					ofset+=135;
					good_override-=35;
					roop += 2;
					if(roop > 4)
					{
						break;
					}
				}else
				{
					t1.path = GameParameter.getThumbnailPath(m_nessesary[i].appli_item_id);
					ofset+=65;
					roop++;
					if(roop > 4)
					{
						break;
					}
				}
				mission_list_normal_obj_sitei_1.Add(t1);
				
				IRes_AnimeObject help = new IRes_AnimeObject(new IRes.Math.Vector3(320+ofset + 9f + good_override,43f,0),new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/gcolo4.bytes",new Color(1f,1f,1f,1f),30,1f,true);
				if(GlobalDatas.m_userdata.isCheckForce_app_id(m_nessesary[i].appli_item_id))
				{
					help.anim.ChangeSeq(30);
					mission_list_normal_obj_sitei_1_help.Add(help);
				}else if(GlobalDatas.m_userdata.isCheckPossession_app_id(m_nessesary[i].appli_item_id))
				{
					help.anim.ChangeSeq(31);
					mission_list_normal_obj_sitei_1_help.Add(help);
				}
			}
			
			// The three parsed parts are hours, minutes and seconds, because that is what
			// TimeSpan's three-argument constructor takes. The digits are set once here.
			char[] vtemp = m_limit_time.ToCharArray();
			int dayt = int.Parse(new string(vtemp,0,3));
			int hourt = int.Parse(new string(vtemp,3,2));
			int minutet = int.Parse(new string(vtemp,5,2));
			m_time = new System.TimeSpan(dayt,hourt,minutet);
			
			limitTimeChangeAnim();
		}
		
		/// <summary>
		/// Parents the labels, icons, touch areas and selection overlay to the row root, and the
		/// timer digits to the limit object under it.
		/// </summary>
		public void init()
		{
			mission_list_normal_obj_rank_num.root = mission_list_normal_obj;
			mission_list_normal_obj_top_button.root = mission_list_normal_obj;
			mission_list_normal_obj_time_validity.root = mission_list_normal_obj;
			mission_list_normal_obj_rank.root = mission_list_normal_obj;
			for(int i = 0 ; mission_list_normal_obj_reward_1.Count > i ; i++)
			{
				mission_list_normal_obj_reward_1[i].root = mission_list_normal_obj;
			}
			for(int i = 0 ; mission_list_normal_obj_sitei_1.Count > i ; i++)
			{
				mission_list_normal_obj_sitei_1[i].root = mission_list_normal_obj;
			}
			for(int i = 0 ; mission_list_normal_obj_sitei_1_help.Count > i ; i++)
			{
				mission_list_normal_obj_sitei_1_help[i].root = mission_list_normal_obj;
			}
			mission_list_normal_obj_top_button_effect.root = mission_list_normal_obj;
			mission_list_normal_obj_top_button_touch.root = mission_list_normal_obj;
			mission_list_normal_obj_reword_button_touch.root = mission_list_normal_obj;
			mission_list_normal_selectmode_button_touch.root = mission_list_normal_obj;
			
			mission_list_charenge_obj_zi_100.root = mission_list_charenge_obj_limit;
			mission_list_charenge_obj_limit.root = mission_list_normal_obj;
			mission_list_charenge_obj_byou_10.root = mission_list_charenge_obj_limit;
			mission_list_charenge_obj_space_1.root = mission_list_charenge_obj_limit;
			mission_list_charenge_obj_hun_1.root = mission_list_charenge_obj_limit;
			mission_list_charenge_obj_zi_1.root = mission_list_charenge_obj_limit;
			mission_list_charenge_obj_icon.root = mission_list_charenge_obj_limit;
			mission_list_charenge_obj_zi_10.root = mission_list_charenge_obj_limit;
			mission_list_charenge_obj_space_2.root = mission_list_charenge_obj_limit;
			mission_list_charenge_obj_byou_1.root = mission_list_charenge_obj_limit;
			mission_list_charenge_obj_hun_10.root = mission_list_charenge_obj_limit;
			
			mission_list_charenge_obj_retry_num.root = mission_list_normal_obj;
			mission_list_select_obj.root = mission_list_normal_obj;
		}
		
		/// <summary>
		/// Animates the row and reads taps with the same rules as the challenge row, but has no
		/// countdown step.
		/// </summary>
		public bool main(IResInput input,bool mult_mode = false,bool not_select = false)
		{
			mission_list_normal_obj.main(null);
			mission_list_normal_obj_rank_num.main(null);
			mission_list_normal_obj_top_button.main(null);
			mission_list_normal_obj_rank.main(null);
			
			mission_list_charenge_obj_zi_100.main(null);
			mission_list_charenge_obj_limit.main(null);
			mission_list_charenge_obj_byou_10.main(null);
			mission_list_charenge_obj_space_1.main(null);
			mission_list_charenge_obj_hun_1.main(null);
			mission_list_charenge_obj_zi_1.main(null);
			mission_list_charenge_obj_icon.main(null);
			mission_list_charenge_obj_zi_10.main(null);
			mission_list_charenge_obj_space_2.main(null);
			mission_list_charenge_obj_byou_1.main(null);
			mission_list_charenge_obj_hun_10.main(null);
			
			mission_list_charenge_obj_retry_num.main(null);
			
			if(m_select_now)
			{
				mission_list_select_obj.main(null);
			}
			
			if(!mult_mode)
			{
				if(mission_list_normal_obj_top_button_touch.isTouchUp(input))
				{
					mission_list_normal_obj_button_bool = true;
					IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
				}
				if(mission_list_normal_obj_reword_button_touch.isTouchUp_move(input,30f,30f))
				{
					mission_list_normal_obj_reword_button_bool = true;
					IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
				}
			}else
			{
				if(mission_list_normal_selectmode_button_touch.isTouchUp(input))
				{
					if(not_select && !m_select_now)
					{
						return true;
					}
					mission_list_normal_obj_selectmode_button_bool = true;
					IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
				}
			}
			return false;
		}
		
		/// <summary>
		/// Mode 0 shows rewards, mode 1 shows designation icons and markers, and mode 2 shows the
		/// static timer and retry count.
		/// </summary>
		public void draw()
		{
			mission_list_normal_obj.draw();
			mission_list_normal_obj_rank_num.draw();
			mission_list_normal_obj_top_button.draw();
			mission_list_normal_obj_time_validity.draw();
			mission_list_normal_obj_rank.draw();
			if(m_draw_mode == 0)
			{
				for(int i = 0 ; i < mission_list_normal_obj_reward_1.Count ; i++)
				{
					mission_list_normal_obj_reward_1[i].draw();
				}
			}else if(m_draw_mode == 1)
			{
				for(int i = 0 ; i < mission_list_normal_obj_sitei_1.Count ; i++)
				{
					mission_list_normal_obj_sitei_1[i].draw();
				}
				for(int i = 0 ; i < mission_list_normal_obj_sitei_1_help.Count ; i++)
				{
					mission_list_normal_obj_sitei_1_help[i].draw();
				}
			}else
			{
				mission_list_charenge_obj_zi_100.draw();
				mission_list_charenge_obj_icon.draw();
				mission_list_charenge_obj_zi_10.draw();
				mission_list_charenge_obj_space_2.draw();
				mission_list_charenge_obj_byou_1.draw();
				mission_list_charenge_obj_hun_10.draw();
				mission_list_charenge_obj_byou_10.draw();
				mission_list_charenge_obj_space_1.draw();
				mission_list_charenge_obj_hun_1.draw();
				mission_list_charenge_obj_zi_1.draw();
				mission_list_charenge_obj_retry_num.draw();
				mission_list_charenge_obj_limit.draw();
			}
			if(mission_list_normal_obj_button_bool)
			{
				mission_list_normal_obj_top_button_effect.draw();
			}
			if(m_select_now)
			{
				mission_list_select_obj.draw();
			}
		}
		
		public bool isNormalAnime()
		{
			return mission_list_normal_obj_button_bool || mission_list_normal_obj_reword_button_bool || mission_list_normal_obj_selectmode_button_bool == true;
		}
		
		/// <summary>
		/// When the detail effect ends, it returns the data unchanged. Body taps cycle the mode
		/// with backgrounds 36, 39 and 41. Select taps toggle selection.
		/// </summary>
		public PrilaLio.GameConnectProt.gcm_colosseum_data updateNomralAnime()
		{
			if(mission_list_normal_obj_button_bool)
			{
				mission_list_normal_obj_top_button_effect.main(null);
				if(mission_list_normal_obj_top_button_effect.isEnd())
				{
					mission_list_normal_obj_top_button_effect.reset();
					mission_list_normal_obj_button_bool = false;
					return m_data;
				}
			}
			if(mission_list_normal_obj_reword_button_bool)
			{
				mission_list_normal_obj_reword_button_bool = false;
				m_draw_mode++;
				if(m_draw_mode > 2)
				{
					m_draw_mode = 0;
				}
				if(m_draw_mode == 0)
				{
					mission_list_normal_obj.anim.LoadFromFile("Resource/menu/data/anim/gcolo3.bytes");
					mission_list_normal_obj.anim.ChangeSeq(36);
					mission_list_normal_obj.anim.Update();
				}else if(m_draw_mode == 1)
				{
					mission_list_normal_obj.anim.LoadFromFile("Resource/menu/data/anim/gcolo4.bytes");
					mission_list_normal_obj.anim.ChangeSeq(39);
					mission_list_normal_obj.anim.Update();
				}else
				{
					mission_list_normal_obj.anim.LoadFromFile("Resource/menu/data/anim/gcolo3.bytes");
					mission_list_normal_obj.anim.ChangeSeq(41);
					mission_list_normal_obj.anim.Update();
				}
			}
			if(mission_list_normal_obj_selectmode_button_bool)
			{
				mission_list_normal_obj_selectmode_button_bool = false;
				if(!m_select_now)
				{
					m_select_now = true;
				}else
				if(m_select_now)
				{
					m_select_now = false;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Same digit-to-sequence mapping as in the challenge row. The state-2 offsets apply only
		/// if a mission row carries state 2; otherwise the offset is 0.
		/// </summary>
		public void limitTimeChangeAnim()
		{
			int bufi_time = (m_time.Days*24)+m_time.Hours;
			int bufi_min = m_time.Minutes;
			int bufi_sec = m_time.Seconds;
			short zoff = 0;
			if(bufi_time < 3 && m_data.state == 2)
			{
				zoff = 22;
			}else
			if(m_data.state == 2)
			{
				zoff = 11;
			}
			mission_list_charenge_obj_zi_100.anim.ChangeSeq((short)(2+(bufi_time/100)+zoff));
			bufi_time %= 100;
			
			mission_list_charenge_obj_zi_10.anim.ChangeSeq((short)(2+(bufi_time/10)+zoff));
			bufi_time %= 10;
			
			mission_list_charenge_obj_zi_1.anim.ChangeSeq((short)(2+(bufi_time)+zoff));
			
			mission_list_charenge_obj_space_1.anim.ChangeSeq((short)(12+zoff));
			
			mission_list_charenge_obj_hun_10.anim.ChangeSeq((short)(2+(bufi_min/10)+zoff));
			bufi_min %= 10;
			mission_list_charenge_obj_hun_1.anim.ChangeSeq((short)(2+(bufi_min)+zoff));
			
			mission_list_charenge_obj_space_2.anim.ChangeSeq((short)(12+zoff));
			
			mission_list_charenge_obj_byou_10.anim.ChangeSeq((short)(2+(bufi_sec/10)+zoff));
			bufi_sec %= 10;
			mission_list_charenge_obj_byou_1.anim.ChangeSeq((short)(2+(bufi_sec)+zoff));
		}
		
		private class local_data
		{
			public int appli_item_id;
			public int rank;
			public int type;
		}
	}
}
