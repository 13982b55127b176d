using System;
using System.Collections.Generic;
using IRes;
using UnityEngine;
using PrilaLio.GameConnect;
#if UNITY_EDITOR
using static PrilaLio.GameConnectProt;
#endif

public class ChallengeListObject : GGeneObjectInterface
{

	private const float move_hit_size = 200.0f;
	
	public IRes_Object challenge_list_under_button = new IRes_Object( new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0);
	public IRes_TransAnimeObject challenge_list_under_button_move;

	public IRes_UnityTouchState challenge_list_under_button_2_touch = new IRes_UnityTouchState( new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,new Vector2(45,20),-1
	                                                                                           ,new Vector2[]{new Vector2(0,0),new Vector2(90,0),new Vector2(90,40),new Vector2(0,40)});
	public bool challenge_list_under_button_2_flag;
	public IRes_UnityTouchState challenge_list_under_button_1_touch = new IRes_UnityTouchState( new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,new Vector2(45,20),-1
	                                                                                           ,new Vector2[]{new Vector2(0,0),new Vector2(90,0),new Vector2(90,40),new Vector2(0,40)});
	public bool challenge_list_under_button_1_flag;
	public IRes_UnityTouchState challenge_list_under_button_5_touch = new IRes_UnityTouchState( new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,new Vector2(45,20),-1
	                                                                                           ,new Vector2[]{new Vector2(0,0),new Vector2(90,0),new Vector2(90,40),new Vector2(0,40)});
	public bool challenge_list_under_button_5_flag;
	public bool challenge_list_under_button_3_flag;
	public bool challenge_list_under_button_4_flag;
	public IRes_TransAnimeObject mission_detaile_no_data_move;
	public IRes_TransAnimeObject Gcolo_gasha_result_button_move;
	public bool Gcolo_button_mision_list_bool;
	public bool Gcolo_button_gasha_bool;

	public IRes_AnimeObject challenge_list_under_button_base = new IRes_AnimeObject( new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/gcolo3.bytes",new Color(1,1,1,1),21,1f,true);
	public IRes_AnimeObject challenge_list_under_button_4 = new IRes_AnimeObject( new IRes.Math.Vector3(455,15,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/gcolo3.bytes",new Color(1,1,1,1),79,1f,true);
	public IRes_AnimeObject challenge_list_under_button_5 = new IRes_AnimeObject( new IRes.Math.Vector3(590,15,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/gcolo4.bytes",new Color(1,1,1,1),36,1f,true);
	public IRes_AnimeObject challenge_list_under_button_3 = new IRes_AnimeObject( new IRes.Math.Vector3(274,5,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/gcolo3.bytes",new Color(1,1,1,1),20,1f,true);
	public IRes_AnimeObject challenge_list_under_button_2 = new IRes_AnimeObject( new IRes.Math.Vector3(148,15,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/gcolo3.bytes",new Color(1,1,1,1),78,1f,true);
	public IRes_AnimeObject challenge_list_under_button_1 = new IRes_AnimeObject( new IRes.Math.Vector3(40,15,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/gcolo3.bytes",new Color(1,1,1,1),75,1f,true);
	
	public IRes_AnimeObject challenge_list_under_button_1_effect = new IRes_AnimeObject( new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/gcolo3.bytes",new Color(1,1,1,1),92,GameParameter.button_effect_speed,true);	
	public IRes_UnityTouchState challenge_list_under_button_3_touch = new IRes_UnityTouchState( new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,new Vector2(83,30),-1
	                                                                                           ,new Vector2[]{new Vector2(0,0),new Vector2(166,0),new Vector2(166,60),new Vector2(0,60)});
	public IRes_AnimeObject challenge_list_under_button_5_effect = new IRes_AnimeObject( new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/gcolo3.bytes",new Color(1,1,1,1),92,GameParameter.button_effect_speed,true);
	public IRes_AnimeObject challenge_list_under_button_2_effect = new IRes_AnimeObject( new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/gcolo3.bytes",new Color(1,1,1,1),93,GameParameter.button_effect_speed,true);
	public IRes_AnimeObject challenge_list_under_button_3_effect = new IRes_AnimeObject( new IRes.Math.Vector3(5,5,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/gcolo3.bytes",new Color(1,1,1,1),97,GameParameter.button_effect_speed,true);
	public IRes_AnimeObject challenge_list_under_button_4_effect = new IRes_AnimeObject( new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/gcolo3.bytes",new Color(1,1,1,1),93,GameParameter.button_effect_speed,true);
	public IRes_UnityTouchState challenge_list_under_button_4_touch = new IRes_UnityTouchState( new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,new Vector2(55,20),-1
	                                                                                           ,new Vector2[]{new Vector2(0,0),new Vector2(110,0),new Vector2(110,40),new Vector2(0,40)});

	public IRes_AnimeObject challenge_list_slide = new IRes_AnimeObject( new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/gcolo3.bytes",new Color(1,1,1,1),63,1f,true);
	
	const string mission_detaile_noData_path = "";
	public IRes_AnimeObject mission_detaile_no_data_base = new IRes_AnimeObject( new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0, mission_detaile_noData_path,new Color(1,1,1,1),0,1f,true);
	public IRes_AnimeObject mission_detaile_no_data_1 = new IRes_AnimeObject( new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/gcolo3.bytes",new Color(1,1,1,1),0,1f,true);
	public IRes_AnimeObject mission_detaile_no_data_2 = new IRes_AnimeObject( new IRes.Math.Vector3(48,150,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/gcolo4.bytes",new Color(1,1,1,1),1,1f,true);
	
	public IRes_Object Gcolo_gasha_result_button = new IRes_Object( new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0);
	public IRes_AnimeObject Gcolo_gasha_result_under_button = new IRes_AnimeObject( new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/gcolo3.bytes",new Color(1,1,1,1),21,1f,true);
	public IRes_AnimeObject Gcolo_button_mision_list = new IRes_AnimeObject( new IRes.Math.Vector3(295,15,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/gcolo3.bytes",new Color(1,1,1,1),78,1f,true);
	public IRes_AnimeObject Gcolo_button_gasha = new IRes_AnimeObject( new IRes.Math.Vector3(425,15,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/gcolo3.bytes",new Color(1,1,1,1),79,1f,true);
	public IRes_UnityTouchState Gcolo_button_mision_list_touch = new IRes_UnityTouchState( new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,new Vector2(55,20),-1
	                                                                                           ,new Vector2[]{new Vector2(0,0),new Vector2(110,0),new Vector2(110,40),new Vector2(0,40)});
	public IRes_UnityTouchState Gcolo_button_gasha_touch = new IRes_UnityTouchState( new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,new Vector2(55,20),-1
	                                                                                           ,new Vector2[]{new Vector2(0,0),new Vector2(110,0),new Vector2(110,40),new Vector2(0,40)});
	public IRes_AnimeObject Gcolo_button_mision_list_effect = new IRes_AnimeObject( new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/gcolo3.bytes",new Color(1,1,1,1),93,GameParameter.button_effect_speed,true);
	public IRes_AnimeObject Gcolo_button_gasha_effect = new IRes_AnimeObject( new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/gcolo3.bytes",new Color(1,1,1,1),93,GameParameter.button_effect_speed,true);
	
	public List<MissionDetaileDataCharenge> m_challenge_data = new List<MissionDetaileDataCharenge>();
	
	private MenuScene m_manager;
	public int m_index;
	public bool m_return_call;
	public bool m_connect;
	
	public bool m_fast_connect = true;

	public ChallengeListObject( MenuScene manager = null)
	{
		m_manager = manager;
	}

	public override NetworkThreadObject[] startConnect()
	{
		if(!m_fast_connect)
			return null;
		return new NetworkThreadObject[]{createTimeThread(false),createChallengeListThread(false)};
	}
	
	public override void _init()
	{
		if(m_fast_connect)
		{
			m_init_flag = true;
			return;
		}
		
		challenge_list_under_button_move = new IRes_TransAnimeObject(
			IRes_Animetion.PlayType.Normal,
			GameParameter.move_speed,
			challenge_list_under_button_base,
			0,
			new float[]{0f,20f},
			new UnityEngine.Vector3[]{new Vector3(0,480,0),new Vector3(0,375,0)});
		mission_detaile_no_data_move = new IRes_TransAnimeObject(
			IRes_Animetion.PlayType.Normal,
			GameParameter.move_speed,
			mission_detaile_no_data_base,
			0,
			new float[]{0f,20f},
			new UnityEngine.Vector3[]{new Vector3(720,0,0),new Vector3(0,0,0)});
		Gcolo_gasha_result_button_move = new IRes_TransAnimeObject(
			IRes_Animetion.PlayType.Normal,
			GameParameter.move_speed,
			Gcolo_gasha_result_under_button,
			0,
			new float[]{0f,20f},
			new UnityEngine.Vector3[]{new Vector3(0,480,0),new Vector3(0,375,0)});
		
		challenge_list_under_button_2_touch.root = challenge_list_under_button_2;
		challenge_list_under_button_1_touch.root = challenge_list_under_button_1;
		challenge_list_under_button_5_touch.root = challenge_list_under_button_5;
		challenge_list_under_button_base.root = challenge_list_under_button ; 	
		
		challenge_list_under_button_4.root = challenge_list_under_button_base;
		challenge_list_under_button_5.root = challenge_list_under_button_base;
		challenge_list_under_button_3.root = challenge_list_under_button_base;
		challenge_list_under_button_2.root = challenge_list_under_button_base;
		challenge_list_under_button_1.root = challenge_list_under_button_base;
		
		challenge_list_under_button_1_effect.root = challenge_list_under_button_1 ;
		challenge_list_under_button_3_touch.root = challenge_list_under_button_3 ;
		challenge_list_under_button_5_effect.root = challenge_list_under_button_5 ;
		challenge_list_under_button_2_effect.root = challenge_list_under_button_2 ;
		challenge_list_under_button_3_effect.root = challenge_list_under_button_3 ;
		challenge_list_under_button_4_effect.root = challenge_list_under_button_4 ;
		challenge_list_under_button_4_touch.root = challenge_list_under_button_4 ;
		
		mission_detaile_no_data_1.root = mission_detaile_no_data_base;
		mission_detaile_no_data_2.root = mission_detaile_no_data_base;
		
		Gcolo_gasha_result_under_button.root = Gcolo_gasha_result_button;
		Gcolo_button_gasha.root = Gcolo_gasha_result_under_button;
		Gcolo_button_gasha_touch.root = Gcolo_button_gasha;
		Gcolo_button_gasha_effect.root = Gcolo_button_gasha;
		Gcolo_button_mision_list.root = Gcolo_gasha_result_under_button;
		Gcolo_button_mision_list_touch.root = Gcolo_button_mision_list;
		Gcolo_button_mision_list_effect.root = Gcolo_button_mision_list;
		
		for(int i = 0 ; i < m_challenge_data.Count ; i++)
		{
			m_challenge_data[i].create();
			m_challenge_data[i].mission_detaile_info_charenge_base.pos.set(720*i,0,0);
			m_challenge_data[i].init();
			m_challenge_data[i].mission_detaile_info_charenge_kakutyou_num.text = (m_index + 1) + "/" + GlobalDatas.m_userdata.m_chaligeMax;
		}
		if(m_challenge_data.Count == 0)
		{
			m_return_call = true;
		}
	}
	
	public override void _main(IResInput input)
	{
		
		if(m_connect)
		{
			return;
		}
		
		if( m_delete_flag )
		{
			deleteMode();
			return;
		}
		
		if(m_return_call && _isInOutAnimetionEnd())
		{
			if(m_return_call)
			{
				mission_detaile_no_data_1.main(null);
				mission_detaile_no_data_2.main(null);
				Gcolo_gasha_result_under_button.main(null);
				Gcolo_button_gasha.main(null);
				Gcolo_button_mision_list.main(null);
				
				if(Gcolo_button_mision_list_touch.isTouchUp(input))
				{
					Gcolo_button_mision_list_bool = true;
					IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(GameParameter.SE.SE_MENU_BUTTON));
				}
				
				
				if(Gcolo_button_gasha_touch.isTouchUp(input))
				{
					Gcolo_button_gasha_bool = true;
					IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(GameParameter.SE.SE_MENU_BUTTON));
				}
			}
			return;
		}
		
		byte slideFlag = 0;
		
		if(m_challenge_data.Count > 1)
			slideFlag = onTouchcheck(input);
		
		if(slideFlag == 1)
		{
			m_index--;
			
			if(m_index < 0)
			{
				m_index = m_challenge_data.Count-1;
				m_challenge_data[m_challenge_data.Count-1].mission_detaile_info_charenge_base.pos.x = -720;
			}
			
			
			if(m_challenge_data[0].mission_detaile_info_charenge_base.pos.x >= 720)
			{
				for(int i = m_challenge_data.Count-1 ; i > 0 ; i--)
				{
					int t = m_challenge_data.Count-1 - i;
					m_challenge_data[t].mission_detaile_info_charenge_base.pos.x = -(i*720);
				}
				
			}
			
			for(int i = 0 ; i < m_challenge_data.Count ; i++ )
			{
				float posX = m_challenge_data[i].mission_detaile_info_charenge_base.pos.x;
				m_challenge_data[i].mission_detaile_base_move = new IRes_TransAnimeObject(
					IRes_Animetion.PlayType.Normal,
					GameParameter.move_speed,
					m_challenge_data[i].mission_detaile_info_charenge_base,
					0,
					new float[]{0f,20f},
					new UnityEngine.Vector3[]{new Vector3(posX,0,0),new Vector3(posX+720,0,0)});
				m_challenge_data[i].mission_detaile_base_move.end = false;
				m_challenge_data[i].mission_detaile_base_move.mode = 0;
				m_challenge_data[i].m_move_slide = true;
				m_challenge_data[i].mission_detaile_info_charenge_kakutyou_num.text = (m_index + 1) + "/" + GlobalDatas.m_userdata.m_chaligeMax;
			}
		}
		else if(slideFlag == 2)
		{
			m_index++;
			
			if(m_index > m_challenge_data.Count-1)
			{
				m_index = 0;
				m_challenge_data[0].mission_detaile_info_charenge_base.pos.x = 720;
			}
			
			if(m_challenge_data[m_challenge_data.Count-1].mission_detaile_info_charenge_base.pos.x < 0)
			{
				for(int i = 1 ; i < m_challenge_data.Count ; i++)
				{
					m_challenge_data[i].mission_detaile_info_charenge_base.pos.x = i*720;
					
				}
				
			}
			
			for(int i = 0 ; i < m_challenge_data.Count ; i++ )
			{
				float posX = m_challenge_data[i].mission_detaile_info_charenge_base.pos.x;
				m_challenge_data[i].mission_detaile_base_move = new IRes_TransAnimeObject(
					IRes_Animetion.PlayType.Normal,
					GameParameter.move_speed,
					m_challenge_data[i].mission_detaile_info_charenge_base,
					0,
					new float[]{0f,20f},
					new UnityEngine.Vector3[]{new Vector3(posX,0,0),new Vector3(posX-720,0,0)});
				m_challenge_data[i].mission_detaile_base_move.end = false;
				m_challenge_data[i].mission_detaile_base_move.mode = 0;
				m_challenge_data[i].m_move_slide = true;
				m_challenge_data[i].mission_detaile_info_charenge_kakutyou_num.text = (m_index + 1) + "/" + GlobalDatas.m_userdata.m_chaligeMax;
			}
		}
		
		if(challenge_list_under_button_2_touch.isTouchUp(input))
		{

			challenge_list_under_button_2_flag = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(GameParameter.SE.SE_MENU_BUTTON));
		}		
		
		if(challenge_list_under_button_1_touch.isTouchUp(input))
		{
			challenge_list_under_button_1_flag = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(GameParameter.SE.SE_MENU_BUTTON));
			MenuScene.m_instance.connectStart( new NetworkThreadObject[]{LocalSaveData.createGetTicketThread(MenuScene.m_instance, false),ColiseumDefine.createCampaignStateThread( false )} );
		}
		if(challenge_list_under_button_5_touch.isTouchUp(input))
		{
			challenge_list_under_button_5_flag = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(GameParameter.SE.SE_MENU_BUTTON));
		}
		
		if(challenge_list_under_button_3_touch.isTouchUp(input))
		{
			challenge_list_under_button_3_flag = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(GameParameter.SE.SE_MENU_BUTTON));
		}		
		
		if(challenge_list_under_button_4_touch.isTouchUp(input))
		{
			challenge_list_under_button_4_flag = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(GameParameter.SE.SE_MENU_BUTTON));
		}
		
		challenge_list_under_button_base.main(null);	

		challenge_list_under_button_4.main(null);
		challenge_list_under_button_5.main(null);
		challenge_list_under_button_3.main(null);
		challenge_list_under_button_2.main(null);
		challenge_list_under_button_1.main(null);
		
		challenge_list_slide.main(null);

		for (int i = 0 ; i < m_challenge_data.Count ; i++ ) {
			if(m_challenge_data[i].mission_detaile_info_charenge_base.pos.x >= -720 && m_challenge_data[i].mission_detaile_info_charenge_base.pos.x <= (720*2))
			{
					m_challenge_data[i].main(input);
			}
		}
	}
	
	public override void _draw()
	{
		for(int i = 0 ; i < m_challenge_data.Count ; i++)
		{
			if(m_challenge_data[i].mission_detaile_info_charenge_base.pos.x >= -720 && m_challenge_data[i].mission_detaile_info_charenge_base.pos.x <= (720*2))
			{
				m_challenge_data[i].draw();
			}
		}
		if(m_return_call)
		{
			mission_detaile_no_data_1.draw();
			mission_detaile_no_data_2.draw();
			Gcolo_button_gasha.draw();
			Gcolo_button_mision_list.draw();
			
			if(Gcolo_button_gasha_bool)
			{
				Gcolo_button_gasha_effect.draw();
			}
			if(Gcolo_button_mision_list_bool)
			{
				Gcolo_button_mision_list_effect.draw();
			}
			return;
		}
		challenge_list_under_button_4.draw();
		challenge_list_under_button_5.draw();
		challenge_list_under_button_3.draw();
		challenge_list_under_button_2.draw();
		challenge_list_under_button_1.draw();
		
		if(challenge_list_under_button_1_flag)
		{
			challenge_list_under_button_1_effect.draw();
		}
		if(challenge_list_under_button_5_flag)
		{
			challenge_list_under_button_5_effect.draw();
		}
		if(challenge_list_under_button_2_flag)
		{
			challenge_list_under_button_2_effect.draw();
		}
		if(challenge_list_under_button_3_flag)
		{
			challenge_list_under_button_3_effect.draw();
		}
		if(challenge_list_under_button_4_flag)
		{
			challenge_list_under_button_4_effect.draw();
		}
		
		if(_isInOutAnimetionEnd() && m_challenge_data.Count > 1)
			challenge_list_slide.draw();
		
	}
	
	public override bool _isNormalAnime()
	{
		bool check = true;
		bool mission_detaile_box_button = false;
		bool mission_detaile_kakytyou_button = false;
		bool mission_detaile_slide_button = false;
		
		if(m_challenge_data.Count > 0 && m_index < m_challenge_data.Count)
		{
			mission_detaile_box_button = m_challenge_data[m_index].mission_detaile_info_charenge_top_button_bool;
			mission_detaile_kakytyou_button = m_challenge_data[m_index].mission_detaile_info_charenge_kakutyou_button_bool;
			
			for(int i = 0 ; i < m_challenge_data.Count ; i++)
			{
				mission_detaile_slide_button = m_challenge_data[i].m_move_slide;
			}
		}
		return challenge_list_under_button_1_flag
			|| challenge_list_under_button_2_flag
				|| challenge_list_under_button_3_flag
				|| challenge_list_under_button_4_flag
					|| challenge_list_under_button_5_flag
					|| Gcolo_button_gasha_bool
					|| Gcolo_button_mision_list_bool
					|| mission_detaile_box_button
					|| mission_detaile_kakytyou_button
					|| mission_detaile_slide_button == check;
	}
	
	public override void _updateNomralAnime()
	{
		if(challenge_list_under_button_1_flag) {
			challenge_list_under_button_1_effect.main(null);
			if(challenge_list_under_button_1_effect.isEnd()){
				challenge_list_under_button_1_effect.reset();
				challenge_list_under_button_1_flag = false;
				
				bool egg_check = false;
				
				if(m_challenge_data[m_index].m_data.gcm_rank_id >= 3)
				{
					egg_check = true;
				}
				
				IResFontSystem.IResStringData[] message_detaile = {
					GameParameter.T("「ミッションカード」と引き換えにGポイントを獲得できます。\n",1.0f,Color.yellow),
					GameParameter.T("Gポイントが１０たまると、Gコロチケットを獲得できます。\n",1.0f,Color.yellow),
					m_challenge_data[m_index].m_data.state == 2 ? GameParameter.T("\nチャレンジ中のミッションカードですが破棄しますか？\n",1.0f,Color.white) : GameParameter.T("\nこのミッションカードを破棄しますか？\n",1.0f,Color.white),
					GameParameter.T("\nGポイント ",1.0f,Color.white),
					GameParameter.T(""+ GlobalDatas.m_userdata.m_gpoint ,1.0f,Color.yellow),
					GameParameter.T(" → ",1.0f,Color.white),
					GameParameter.T(""+ (GlobalDatas.m_userdata.m_gpoint + (1 * ColiseumDefine.m_gpointEventParam) ),1.0f,Color.red)
				};
				
				MissionCardCautionObjectYesNo2.createAddObject(
					()=>{
					
						if(ColiseumDefine.setCaution_validityTimeLimit(m_challenge_data[m_index].m_data.validity_time,
					                                               		m_challenge_data[m_index].m_data.state , 
					                                               		m_challenge_data[m_index].m_time ,"有効期限が過ぎています。"))
						{
							return;
						}
					
						int retry = m_challenge_data[m_index].m_data.max_retry_num - m_challenge_data[m_index].m_data.retry_num;
						if(ColiseumDefine.setCaution_retryOver(retry,m_challenge_data[m_index].m_time,"このミッションカードは失敗しています。"))
						{	
							return;
						}
					
						m_connect = true;
						MenuScene.m_instance.connectStart( new NetworkThreadObject[]{LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND),createDestructionThread( false)} );
						
					}
					,()=>{}
					,message_detaile
				,ColiseumDefine.m_gpointEvent,
				egg_check);
			}
		}
		
		if(challenge_list_under_button_2_flag) {
			challenge_list_under_button_2_effect.main(null);
			if(challenge_list_under_button_2_effect.isEnd()){
				challenge_list_under_button_2_effect.reset();
				challenge_list_under_button_2_flag = false;
				MenuScene.m_instance.addSubScene( new MissionListScene(MenuScene.m_instance) );
			}
		}
		
		if(challenge_list_under_button_3_flag) {
			challenge_list_under_button_3_effect.main(null);
			if(challenge_list_under_button_3_effect.isEnd()){
				challenge_list_under_button_3_effect.reset();
				challenge_list_under_button_3_flag = false;
				ColiseumDefine.setCaution_timeLimit(m_challenge_data[m_index].m_time , "ミッションの制限時間が過ぎています。" ,new ChallengeListScene(MenuScene.m_instance),new ColiseumOpponentScene(MenuScene.m_instance) );
			}
		}
		
		if(challenge_list_under_button_4_flag) {
			challenge_list_under_button_4_effect.main(null);
			if(challenge_list_under_button_4_effect.isEnd()){
				challenge_list_under_button_4_effect.reset();
				challenge_list_under_button_4_flag = false;
				
				m_manager.addSubScene( new WebMenu(false, m_manager, NetworkConnectList.MISSION_GASHA ) );
			}
		}
		
		if(challenge_list_under_button_5_flag) {
			challenge_list_under_button_5_effect.main(null);
			if(challenge_list_under_button_5_effect.isEnd()){
				challenge_list_under_button_5_effect.reset();
				challenge_list_under_button_5_flag = false;
				MenuScene.m_instance.addGGeneObject( new ForceEidt(LocalSaveData.m_selectForceOffset, true));
			}
		}
		
		if(Gcolo_button_mision_list_bool) {
			Gcolo_button_mision_list_effect.main(null);
			if(Gcolo_button_mision_list_effect.isEnd()){
				Gcolo_button_mision_list_effect.reset();
				Gcolo_button_mision_list_bool = false;
				MenuScene.m_instance.addSubScene( new MissionListScene(MenuScene.m_instance) );
			}
		}
		
		if(Gcolo_button_gasha_bool) {
			Gcolo_button_gasha_effect.main(null);
			if(Gcolo_button_gasha_effect.isEnd()){
				Gcolo_button_gasha_effect.reset();
				Gcolo_button_gasha_bool = false;
				MenuScene.m_instance.addSubScene( new WebMenu(false, MenuScene.m_instance, NetworkConnectList.MISSION_GASHA ) );
			}
		}
		
			bool slideflag = true;
			for(int i = 0 ; i < m_challenge_data.Count ; i++)
			if(m_challenge_data[i].m_move_slide)
			{
					
					m_challenge_data[i].mission_detaile_base_move.update();
					
					
					if(!m_challenge_data[i].mission_detaile_base_move.isEnd())
					{
						slideflag = false;
					}
				
			}
		if(slideflag== true)
		{
			
			for(int i = 0 ; i < m_challenge_data.Count ; i++){
				m_challenge_data[i].m_move_slide = false;
			}
			
			if(m_delete_index > -1)
			{
				m_challenge_data.Remove(m_challenge_data[m_delete_index]);
				
				m_delete_index = -1;
				
				m_index -- ;
				
				if(m_index < 0 )
				{
					m_index = 0;
				}
				
				for(int i = m_index ; i < m_challenge_data.Count ; i++)
				{
					m_challenge_data[i].mission_detaile_info_charenge_base.pos.x = i == m_index ? 0 : (i-m_index)*720;
					m_challenge_data[i].mission_detaile_info_charenge_kakutyou_num.text = (i+1) + "/" + GlobalDatas.m_userdata.m_chaligeMax;
				}
				
				for(int i = 0 ; i < m_index ; i++)
				{
					m_challenge_data[i].mission_detaile_info_charenge_base.pos.x = (m_index - i)*-720;
					m_challenge_data[i].mission_detaile_info_charenge_kakutyou_num.text = (i+1) + "/" + GlobalDatas.m_userdata.m_chaligeMax;
				}
				
				if(m_challenge_data.Count == 0)
				{
					m_return_call = true;
				}
			}
		}
	}
	
	public override string getGuidanceText()
	{
		string nomalText = "チャレンジしているミッションカードの詳細です。";
		
		if(m_challenge_data.Count <= 0)
		{
			return nomalText;
		}
		
		if(m_challenge_data.Count <= m_index)
		{
			return nomalText;
		}
		
		if(m_challenge_data[m_index].m_data.state == 2)
		{
			return nomalText;
		}
		
		return "【再チャレンジする】をタップすると、このミッションを開始します。";
	}
	
	public override bool _isInOutAnimetionEnd()
	{
		bool challenge_list_end_flag = true;
		
		bool challenge_detaile_end_flag = false;
		
		if(m_challenge_data.Count > 0 && m_index < m_challenge_data.Count && m_challenge_data[m_index].mission_detaile_base_move != null)
			challenge_detaile_end_flag = m_challenge_data[m_index].mission_detaile_base_move.isEnd();
		
		return (challenge_list_under_button_move != null && challenge_list_under_button_move.isEnd()) 
			|| challenge_detaile_end_flag
			|| (mission_detaile_no_data_move != null && mission_detaile_no_data_move.isEnd())
			|| (Gcolo_gasha_result_button_move != null && Gcolo_gasha_result_button_move.isEnd() == challenge_list_end_flag);
		
	}
	
	public override void _inOutAnimetion()
	{
		if(challenge_list_under_button_move == null)
		{
			return;
		}
		
		if(mission_detaile_no_data_move == null)
		{
			return;
		}
		
		if(Gcolo_gasha_result_button_move == null)
		{
			return;
		}
		
		
		challenge_list_under_button_move.update();
		mission_detaile_no_data_move.update();
		Gcolo_gasha_result_button_move.update();
		
		if(m_challenge_data.Count > 0 && m_index < m_challenge_data.Count && m_challenge_data[m_index].mission_detaile_base_move != null)
		m_challenge_data[m_index].mission_detaile_base_move.update();
		
	}
	
	public override void _returnAnimeStartFunc()
	{
		base._returnAnimeStartFunc();
		
		challenge_list_under_button_move.end = false;
		challenge_list_under_button_move.mode = 1;
		mission_detaile_no_data_move.end = false;
		mission_detaile_no_data_move.mode = 1;
		Gcolo_gasha_result_button_move.end = false;
		Gcolo_gasha_result_button_move.mode = 1;
		
		if(m_challenge_data.Count > 0 && m_index < m_challenge_data.Count)
		{
			m_challenge_data[m_index].mission_detaile_base_move.end = false;
			m_challenge_data[m_index].mission_detaile_base_move.mode = 1;
		}
	}
	
	bool fasetTouch;
	float lastTouchX;
	float currentX;
	
	public byte onTouchcheck(IResInput input)
	{
		byte ret = 0;
		
		switch(input.getState(0))
		{
			case IResInput.InputTouchState.INPUT_STATE_TOUCH:
				lastTouchX = input.getTouchPos().x;
				fasetTouch = true;
				break;
			case IResInput.InputTouchState.INPUT_STATE_UP:
				if(fasetTouch == false)
					break;
				currentX = input.getTouchPos().x;
			
			if(lastTouchX - currentX < -move_hit_size)
			{
				lastTouchX = currentX;
				fasetTouch = false;
				return 1;
			}
			else if(lastTouchX - currentX > move_hit_size)
			{
				lastTouchX = currentX;
				fasetTouch = false;
				return 2;
			}
			
			break;
			
			case IResInput.InputTouchState.INPUT_STATE_MOVE:
			
			if(input.getTouchPos().x < 0  || input.getTouchPos().x > 720)
			{
				currentX = input.getTouchPos().x;
				
				if(lastTouchX - currentX < -move_hit_size)
				{
					lastTouchX = currentX;
					fasetTouch = false;
					return 1;
				}
				else if(lastTouchX - currentX > move_hit_size)
				{
					lastTouchX = currentX;
					fasetTouch = false;
					return 2;
				}
				
			}
			else
			{
				if(fasetTouch == true)
					break;
				else
					lastTouchX = input.getTouchPos().x;
				
				fasetTouch = true;
			}
			break;
		}
		
		return ret;
	}
	
	private NetworkThreadObject createTimeThread( bool dummy = true)
	{
		return new NetworkThreadObject( 
			()=>{
				return new PrilaLio.GameConnectProt.get_time_Q(){
					user_id = LocalSaveData.getUserID()};},
			MenuScene.m_instance.createSuccessCall(
			(r)=>{
				PrilaLio.GameConnectProt.get_time_R res = (PrilaLio.GameConnectProt.get_time_R)r;
				
				System.DateTime dt = GameParameter.createTime(res.time);
				
				
				GlobalDatas.m_userdata.updateMathTime( dt);
				
			}),
			MenuScene.m_instance.createErrorCall(()=>{
			m_fast_connect = false;
		}),dummy);
	}
	
	public int m_delete_index = -1;
	
	private NetworkThreadObject createChallengeListThread( bool dummy = true)
	{
		return new NetworkThreadObject( 
			()=>{
				return new PrilaLio.GameConnectProt.get_g_challenge_Q(){
					user_id = LocalSaveData.getUserID()};},
			MenuScene.m_instance.createSuccessCall(
			(r)=>{
				if(r == null)
				{
					return;}
				
				PrilaLio.GameConnectProt.get_g_challenge_R res = (PrilaLio.GameConnectProt.get_g_challenge_R)r;
				
				GlobalDatas.m_userdata.m_challengMissionNum = res.gcm_card_num;
				GlobalDatas.m_userdata.m_chaliging = 0;
				
				m_challenge_data.Clear();
				
				for(int i = 0 ; i < res.gcm_card_num ; i++)
				{
					MissionDetaileDataCharenge a = new MissionDetaileDataCharenge(
					res.gcm_card_data_list[i],MissionDetaile.MISSION_DETAILE.MISSION_LIST,false);
					
					m_challenge_data.Add(a);
					if(res.gcm_card_data_list[i].state == 2)
					{
						GlobalDatas.m_userdata.m_chaliging++;
					}
					
					string text = string.Empty;
					text = "i:"+ i +
						"\ngcm_user_card_id:" + res.gcm_card_data_list[i].gcm_user_card_id +
						"\nstate:"+res.gcm_card_data_list[i].state +
						"\ngcm_rank_id:"+res.gcm_card_data_list[i].gcm_rank_id +
						"\nvalidity_time:"+res.gcm_card_data_list[i].validity_time +
						"\nlimit_time:"+res.gcm_card_data_list[i].limit_time +
						"\nend_time:"+res.gcm_card_data_list[i].end_time +
						"\nmax_retry_num:"+res.gcm_card_data_list[i].max_retry_num +
						"\nretry_num:"+res.gcm_card_data_list[i].retry_num +
						"\n-----r_num:"+res.gcm_card_data_list[i].r_num +
						"\n";
					
					for(int j = 0 ; j < res.gcm_card_data_list[i].r_num ; j++)
					{
						text += "reward_appli_item_id["+ j +"]:"+res.gcm_card_data_list[i].reward_appli_item_id[j] +
						"\nreward_item_num["+ j +"]:"+res.gcm_card_data_list[i].reward_item_num[j] +
						"\nreward_item_name["+ j +"]:"+res.gcm_card_data_list[i].reward_item_name[j] +
						"\n";
					}
					
					text += "-----d_num:"+res.gcm_card_data_list[i].d_num +"\n";
					
					for(int j = 0 ; j < res.gcm_card_data_list[i].d_num ; j++)
					{
						text += 
						"max_win["+ j +"]:"+res.gcm_card_data_list[i].max_win[j] +
							"\nwin["+ j +"]:"+res.gcm_card_data_list[i].win[j] +
							"\ntext["+ j +"]:"+res.gcm_card_data_list[i].text[j] +
							"\n";
						
						text += "-----designation_array["+j+"].num:"+res.gcm_card_data_list[i].designation_array[j].num+"\n";
						
						for(int ii = 0 ; ii < res.gcm_card_data_list[i].designation_array[j].num ; ii++)
						{
							text += "designation_array["+j+"].appli_item_id:"+res.gcm_card_data_list[i].designation_array[j].appli_item_id[ii] +"\n";
						}
					}
				}
				m_fast_connect = false;
				
			}),MenuScene.m_instance.createErrorCall(()=>{
				
				m_fast_connect = false;
			
			}),dummy);
	}
	private bool m_delete_flag = false;
	private NetworkThreadObject createDestructionThread( bool dummy = true)
	{
		System.Collections.Generic.List<string> ids = new System.Collections.Generic.List<string>();
		
		ids.Add( m_challenge_data[m_index].m_data.gcm_user_card_id );
		string text = string.Empty;
		text = "【discard_g_mission】通信 ------------------------\n";
		
		text += "[gcm_card_num]:"+ ids.Count +"\n";
		
		for(int i = 0 ; i < ids.Count ; i++)
		{
			text += "---"+ i +"[gcm_card_id_list]:"+ ids[i] +"\n";
		}
		
		return new NetworkThreadObject( 
			()=>{
				return new PrilaLio.GameConnectProt.discard_g_mission_Q(){
					user_id = LocalSaveData.getUserID(),
					ticket_id = LocalSaveData.getTicketID(),
					gcm_card_num = (byte)ids.Count,
					gcm_card_id_list = ids.ToArray()
				};},
			MenuScene.m_instance.createSuccessCall(
			(r)=>{
				if(r == null)
				{
					return;}
				
				PrilaLio.GameConnectProt.discard_g_mission_R res = (PrilaLio.GameConnectProt.discard_g_mission_R)r;
				
				if(GlobalDatas.m_userdata.m_gpoint > res.gcm_g_point)
				{
					m_g_point_flag = true;
				}
				
				m_coliseum_work = GlobalDatas.m_userdata.m_coliseum;
				
				GlobalDatas.m_userdata.m_coliseum = res.gc_ticket;
				
				GlobalDatas.m_userdata.m_gpoint = res.gcm_g_point;
				
				GlobalDatas.m_userdata.m_chaliging--;
				
				if(GlobalDatas.m_userdata.m_chaliging < 0)
				{
					GlobalDatas.m_userdata.m_chaliging = 0;
				}
				
				LocalSaveData.deleteTicketID();
				m_connect = false;
				m_delete_flag = true;
				m_delete_index = m_index;
			
			
			}),MenuScene.m_instance.createErrorCall(()=>{
				LocalSaveData.deleteTicketID();
				m_connect = false;
			}),dummy);
	}
	
	private bool m_g_point_flag;
	
	private short m_coliseum_work;
	
	public void deleteMode()
	{
		m_delete_flag = false;
		if( m_g_point_flag == true)
		{
			m_g_point_flag = false;
			
			int pre_suu = m_coliseum_work;
			int tura_suu = pre_suu >= 9999 ? 9999 : pre_suu + 1;
        	
			string[] mMessage = {
       	   		"Gポイント "
	        	,"10"
				," 獲得！\n"
				,"Gコロシアムチケット "
				,"1"
				," 枚と交換しました！\n"
				, "Gコロシアムチケット\n"
				,"" + pre_suu
				, " → "
				,"" + tura_suu +"\n"
				, ((Int16)9999).ToString()+ "枚を超えた場合は、受取BOXへ送られます。"};
			
			IResFontSystem.IResStringData[] a = new IResFontSystem.IResStringData[mMessage.Length]; 
			
			a[0] = GameParameter.T(mMessage[0],1.0f,Color.yellow);
			a[1] = GameParameter.T(mMessage[1],1.0f,new Color(0,1,1,1));
			a[2] = GameParameter.T(mMessage[2],1.0f,Color.yellow);
			
			a[3] = GameParameter.T(mMessage[3],1.0f,Color.yellow);
			a[4] = GameParameter.T(mMessage[4],1.0f,new Color(0,1,1,1));
			a[5] = GameParameter.T(mMessage[5],1.0f,Color.yellow);
			
			a[6] = GameParameter.T(mMessage[6],1.0f,Color.white);
			a[7] = GameParameter.T(mMessage[7],1.0f,Color.yellow);
			a[8] = GameParameter.T(mMessage[8],1.0f,Color.white);
			a[9] = GameParameter.T(mMessage[9],1.0f,Color.red);
			
			a[10] = GameParameter.T(mMessage[10],1.0f,Color.white);
			
			MissionCardCautionObjectOk.createAddObject(
				()=>{
					
				delete_move();

			},a);
		}
		else
		{
			delete_move();


		}
	}
	
	public void delete_move()
	{
		m_index ++;
		
		if(m_index > m_challenge_data.Count-1)
		{
			m_index = 0;
			m_challenge_data[0].mission_detaile_info_charenge_base.pos.x = 720;
			
			if(m_challenge_data.Count == 1)
			{
				m_challenge_data[0].mission_detaile_info_charenge_base.pos.x = 0;
			}
		}
		if(m_challenge_data[m_challenge_data.Count-1].mission_detaile_info_charenge_base.pos.x < 0)
		{
			for(int i = 1 ; i < m_challenge_data.Count ; i++)
			{
				m_challenge_data[i].mission_detaile_info_charenge_base.pos.x = i*720;
				
			}
			
			if(m_challenge_data.Count == 1)
			{
				m_challenge_data[0].mission_detaile_info_charenge_base.pos.x = 0;
			}
			
		}
		for(int i = 0 ; i < m_challenge_data.Count ; i++ )
		{
			float posX = m_challenge_data[i].mission_detaile_info_charenge_base.pos.x;
			m_challenge_data[i].mission_detaile_base_move = new IRes_TransAnimeObject(
				IRes_Animetion.PlayType.Normal,
				GameParameter.move_speed,
				m_challenge_data[i].mission_detaile_info_charenge_base,
				0,
				new float[]{0f,20f},
				new UnityEngine.Vector3[]{new Vector3(posX,0,0),new Vector3(posX-720,0,0)});
			
			m_challenge_data[i].mission_detaile_base_move.end = false;
			m_challenge_data[i].mission_detaile_base_move.mode = 0;
			m_challenge_data[i].m_move_slide = true;
			
			
			m_challenge_data[i].mission_detaile_info_charenge_kakutyou_num.text = (m_index + 1) + "/" + GlobalDatas.m_userdata.m_chaligeMax;
		}	
	}
}
