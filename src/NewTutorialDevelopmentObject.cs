/*
 * Runs a scripted tutorial version of the unit development screen. CreateObj adds one unit to the
 * user's list, loads ten fixed development entries, then builds and initializes the object. init
 * wires the screen parts, starts the connection threads and shows the first navigator text. main
 * steps through m_mode 0 to 8, alternating navigator text with waits for one specific touch while
 * a finger pointer marks the spot. set_developer fills the source panel from selectedMS and builds
 * m_se_dev_objs, which list_callMain reads to move from mode 3 to mode 4.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using static PrilaLio.GameConnectProt;
using static MissionListObjectTutorial.MissonDetailTutorial;
using IRes;
using static IResFontSystem;
public class NewTutorialDevelopmentObject : DevelopmentObject
{
	TutorialNaviObject m_navi;
	FingerAnimObject m_finger;
	int m_mode = 0;

	public static NewTutorialDevelopmentObject CreateObj()
	{		
		// Puts a unit with ID 30016601 at level 10 into the user's list; the source-selection
		// callback in main later builds selectedMS from that same ID and level.
		GlobalDatas.m_userdata.m_units.Add(UnitData.createObject(30016601, 10, 0, "1", 0, 0, 0));

		List<develop_data> datas = new List<develop_data>();
		//初期開発情報
		develop_data data = new develop_data();	
		data.id = 1;					
		data.unit_id = 30000125;
		data.lv = 10;
		data.target_id = 30000104;
		datas.Add(data);

		// A new develop_data is created for each entry because the list stores references; reusing
		// one object would add the same instance ten times, all holding the last values.
		data = new develop_data();	
		data.id = 2;						    							
		data.unit_id = 30009319;	
		data.lv = 10;
		data.target_id = 30009304;
		datas.Add(data);

		data = new develop_data();	
		data.id = 3;						    							
		data.unit_id = 30016601;	
		data.lv = 10;
		data.target_id = 30016603;
		datas.Add(data);

		data = new develop_data();	
		data.id = 4;						    							
		data.unit_id = 30016601;	
		data.lv = 25;
		data.target_id = 30016604;
		datas.Add(data);

		data = new develop_data();	
		data.id = 5;						    							
		data.unit_id = 30016602;	
		data.lv = 20;
		data.target_id = 30016601;
		datas.Add(data);

		data = new develop_data();	
		data.id = 6;						    							
		data.unit_id = 30016602;	
		data.lv = 20;
		data.target_id = 30016603;
		datas.Add(data);

		data = new develop_data();	
		data.id = 7;						    							
		data.unit_id = 30016603;	
		data.lv = 10;
		data.target_id = 30016601;
		datas.Add(data);

		data = new develop_data();	
		data.id = 8;						    							
		data.unit_id = 30016603;	
		data.lv = 25;
		data.target_id = 30016604;
		datas.Add(data);

		data = new develop_data();	
		data.id = 9;						    							
		data.unit_id = 30016703;	
		data.lv = 10;
		data.target_id = 30016701;
		datas.Add(data);

		data = new develop_data();	
		data.id = 10;						    							
		data.unit_id = 30016703;	
		data.lv = 25;
		data.target_id = 30016704;
		datas.Add(data);

		// The table is reset before the loop sets the entries; reversing the order would reset the
		// table after filling it.
		DataBaseUnit.developdata_reset(- 1);
		for(int i = 0 ; i < datas.Count ; i ++)
		{
		DataBaseUnit.developdata_set(datas[i]);
		}
		NewTutorialDevelopmentObject obj = new NewTutorialDevelopmentObject();
		obj.init();
		return obj;
	}
	
	/// <summary>
	/// 初期化
	/// </summary>
	public override void init()
	{
		//　親ノードの登録
		DE_Capital_t.root = Developobj;
		// Target texts hang from DE_T_Name_t and source texts from DE_S_Name_t; the development
		// animation and effect hang from DE_DEV_Button, and the rest hang from Developobj.
		DE_BASE.root = Developobj;
		DE_T_Weapen_t.root = DE_T_Name_t;
		DE_T_Raea_t.root = DE_T_Name_t;
		DE_T_LV_t.root = DE_T_Name_t;
		DE_T_Name_t.root = Developobj;
		DE_S_LV_t.root = DE_S_Name_t;
		DE_SRara_La.root = Developobj;
		DE_DEV_Button.root = Developobj;
		DE_S_Name_t.root = Developobj;
		DE_S_Weapen_t.root = DE_S_Name_t;
		DE_S_Raea_t.root = DE_S_Name_t;
		DE_T_Rara.root = DE_T_Name_t;
		DE_DEV_Anime.root = DE_DEV_Button;
		DE_S_Rara.root = DE_S_Name_t;
		DE_DEV_Effect.root = DE_DEV_Button;
		DE_Down.root = Developobj;
		DE_SourceSprite.root = Developobj;
		DE_TargetSprite.root = Developobj;

		//　Connectパケットの登録   
		MenuScene.m_instance.connectStart(LocalSaveData.createGetTicketThread (MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_TITLE, null, false, string.Empty),
		                                  TutorialMenuScene.createNextTutorialThread(MenuScene.m_instance, 17, NetworkSetting.IS_DUMMY_CONNECT_TITLE)
		                                  );
		//　素材ユニットボタンの設定
		DE_Source_Button = new IResTouchButton();
		// The source button is a bare 60x60 touch area with no text or texture; set_developer and
		// the confirm callback in main set the same size and position again.
		DE_Source_Button.Pos = new Vector3(110, 140, 0);
		DE_Source_Button.Width = 60;
		DE_Source_Button.Height = 60;
		DE_Source_Button.EnableText = false;
		DE_Source_Button.EnableTexture = false;
		DE_Source_Button.m_touchSe = 4;
		// ターゲットユニットボタンの設定
		DE_Target_Button = new IResTouchButton();
		DE_Target_Button.Pos = new Vector3(110, 275, 0);
		DE_Target_Button.Width = 60;
		DE_Target_Button.Height = 60;
		DE_Target_Button.m_touchSe = 4;
		// The target button starts inactive, so only the source button responds at first.
		DE_Target_Button.m_active = false;
		//　リストボタンの初期化
		m_frame = new IResWindowFrame();
		// The frame's contents are handled by the list_callMain and list_drawMain callbacks; in
		// this tutorial main only forwards input to the frame in mode 3.
		m_frame.addObject(new IResCallBackObject(list_callMain, list_drawMain));
		m_frame.m_pos = new IRes.Math.Vector3(495,105,0);
		m_frame.WidthMax = 190;
		m_frame.Width = 190;
		m_frame.HeightMax = 225;
		m_frame.Height = 225;
		m_frame.drawScrollBerHeight = false;
		m_frame.drawScrollBerWidth = false;
		// An alpha of 0 makes the frame border invisible, leaving only its contents on screen.
		m_frame.m_frameColor = new Color(1, 1, 1, 0);

		DE_DEV_Anime.anim.color = UnableColor;

		//　下段ボタンの生成
		Create_Capital();
		//　インアウト設定
		inoutTrans = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1f, Developobj, 0, new float[]{0,18}, new Vector3[]{Vector3.zero, new Vector3(740,0,0)});

		//　ナビゲータの初期化
		m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText2(new int[]{16,17}), false, false);

		// m_step is the base screen's state; the tutorial's own progress is tracked separately in
		// m_mode.
		m_step = STEP.SELECTMAIN;
	}

	public override void main(IResInput input)
	{
		// These parts update every frame before the mode switch, whatever the mode.
		DE_BASE.main();
		DE_SRara_La.main();
		DE_T_Rara.main();
		DE_DEV_Anime.main();
		DE_S_Rara.main();
		DE_SourceSprite.main();
		DE_TargetSprite.main();
		DE_Down.main();

		switch(m_mode)
		{
		case 0: //	ナビゲータが表示完了を待つ
			if(!m_navi.getEndCheck())
			{
				m_navi.main(input);
			}
			else
			{
				// Clearing m_navi stops draw from showing the finished navigator, and the new
				// finger points at the source button.
				m_navi = null;
				m_mode = 1;
				m_finger = new FingerAnimObject(120,150,135);
			}
			break;

		case 1: // 素材ボタンを触るまで待機
			// In mode 1 only the source button is checked; nothing else moves the tutorial
			// forward.
			if(DE_Source_Button.isTouchUp(input))
			{
				m_finger =null;
				string tagstring = "";
				foreach(UnitData data in GlobalDatas.m_userdata.m_units)
				{
					tagstring += data.id+",";
				}
				List<string> idlist = new List<string>();
				
				DevelopSelect  overlap = new DevelopSelect(MenuScene.m_instance, true, 0, idlist, 0, 5, false);
				overlap.setCBBaseCard(delegate(int tag,string id)
				                      {
					// If the overlay returns "-1", m_mode stays at 1, so the source button can be
					// tapped again.
					if(id != "-1")
					{
						m_step = STEP.CONFORM;
						m_tag = 0;
						// The chosen id is not read here: selectedMS is always built as unit
						// 30016601 at level 10, matching the unit added in CreateObj.
						selectedMS = MSObject.createObjectNoSave((long)30016601,10,0,GameParameter.UNIT_TYPE.NORMAL_UNIT,0);
						
						
						// set_developer reads selectedMS, so it must run after the assignment
						// above.
						set_developer();
						m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText2(new int[]{19,20,21}), false, false);
						m_mode = 2;
					}
				});
				MenuScene.m_instance.addGGeneObject(overlap);
			}
			break;
		case 2://　ナビゲータの完了を待つ
			if(!m_navi.getEndCheck())
			{
				m_navi.main(input);
			}
			else
			{
				// The finger now points into the list frame, where mode 3 waits for a touch.
				m_finger = new FingerAnimObject(520,130,45);
				m_mode = 3;
			}
			break;

		case 3://　ターゲットボタンを触るまで待機
			// Mode 3 ends inside list_callMain, which sets m_mode to 4 when an entry is touched.
			m_frame.main(input);
			break;

		case 4: // 開発ボタンを触るまで待機
			if(DE_DEV_Button.isTouchUp(input))
			{
				// m_develop_flage lets mode 5 run the development effect; it is cleared when the
				// effect ends.
				m_develop_flage = true;
				m_finger = null;
				m_mode = 5;
			}
			break;

		case 5: //　開発演出中
			if(m_develop_flage) 
			{
				// While the confirm dialog is open, m_develop_flage is false and m_mode is still
				// 5, so this case does nothing until the callback runs.
				DE_DEV_Effect.main();
				if(DE_DEV_Effect.isEnd())
				{	
					m_develop_flage = false;
					DE_DEV_Effect.reset();

					// The capital shown after development is the current capital minus the number
					// in DE_Capital_t, with commas removed first. For example, "1,500" becomes
					// 1500, so 3000 capital shows as 1500; int.Parse throws if the text is not
					// numeric.
					IResStringData[] strings = null;
					strings = new IResStringData[]{
						GameParameter.T("開発を行うと元のユニットは無くなります。", 1, Color.red),
						GameParameter.T("\n開発しますか？",1,Color.white), GameParameter.T("\n所持CAPITAL：",1,Color.white), GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(),1,Color.white),								
						GameParameter.T(" → ",1,Color.white),
						GameParameter.T((GlobalDatas.m_userdata.m_capital-int.Parse(DE_Capital_t.text.Replace(",", "")  )).ToString(),1,Color.white)};

					// On confirmation the source panel goes back to its empty state ("不明" texts,
					// thumbnail 0) and the list is cleared. Then the development animation starts
					// with fixed unit IDs and m_mode moves to 6.
					CautionYN.CallBack m_develop_callback = new CautionYN.CallBack(delegate () 
					                                                               {
						m_step = STEP.SELECTMAIN;
						selectedMS = null;
						m_tag = 0;
						
						DE_Target_Button.Width = 60;
						DE_Target_Button.Height = 60;
						DE_Target_Button.Pos = new Vector3(110, 275, 0);
						
						DE_Source_Button.Width = 60;
						DE_Source_Button.Height = 60;
						DE_Source_Button.Pos = new Vector3(110, 140, 0);
						
						DE_SourceSprite.path = GameParameter.createUnitThumbnailPath(0 , false);
						DE_SourceSprite.width = 60;
						DE_SourceSprite.height = 60;
						DE_SourceSprite.pos = new IRes.Math.Vector3(80,110,0);
						
						
						DE_S_Name_t.text = "不明";
						DE_S_Name_t.font.Set(IRes2DManager.getStringSafeSize_Width(DE_S_Name_t.text, 10, 270), 10);
						
						
						DE_S_Weapen_t.text = "不明";
						DE_S_Weapen_t.font.Set(IRes2DManager.getStringSafeSize_Width(DE_S_Weapen_t.text, 10, 210), 10);
						
						DE_S_LV_t.text = "不明";
						DE_S_Raea_t.text = "-";
						
						m_se_dev_objs.Clear();
						
						Create_Target(0);

						m_develop_animObj = new DevelopAnimObject(30016601, 30016603);
						
						m_mode = 6;

						
					}
					);
					CautionYN.createAddObject(m_develop_callback, strings);
				}
			}
			break;

		case 6: //開発アニメ中
			if(m_develop_animObj != null)
			{
				// Each early return below keeps the tutorial in mode 6 and also skips the finger
				// update at the end of main.
				m_develop_animObj.main(input);
				if(!m_develop_animObj.isEnd())
				{
					return;
				}
				m_develop_animObj = null;
			}
			
			// After the animation ends, the tutorial also waits until GlobalDatas reports its
			// processing finished before showing the next navigator text.
			if (!GlobalDatas.isProcessEnd())
			{
				return;
			}
			
			IResSceneManager.m_loadingEnable = false;
			m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText2(new int[]{22,23,24,25,26}), false, false);
			m_mode = 7;
			break;
		case 7://　ナビゲータ完了待ち
			if(!m_navi.getEndCheck())
			{
				m_navi.main(input);
			}
			else
			{	
				m_mode = 8;
				// m_mode is set to 8 before the scene change, so later frames run the slide-out
				// branch instead of reopening the navigator.
				MenuScene.m_instance.clearAddScene(new TutorialTopWindowEnd(MenuScene.m_instance,0));
			}
			break;
		case 8:
			if(isreturn)
			{
				inoutTrans.update();
				// The list frame is not a child of Developobj, so its position is set from
				// Developobj's x plus 495 each frame to keep it sliding with the panel.
				m_frame.m_pos = new IRes.Math.Vector3(Developobj.pos.x + 495, 105, 0);
				return;
			}
			break;
		}


		if(m_finger != null)
		{
			m_finger.main();
		}
	}



	/// <summary>
	/// Only index 0 is tested, so the first candidate entry is the one that moves the tutorial on.
	/// Touching it points the finger at the develop button, sets mode 4, fills the target panel
	/// from the entry's ID and turns off selection on all other entries.
	/// </summary>
	public override int list_callMain(IResInput input)
	{
		if( m_se_dev_objs != null )
		{
			for( int i = 0 ; i < 1 ; i ++ )
			{
				if(m_se_dev_objs[i].isTouchUP(input))
				{
					m_finger = new FingerAnimObject(540,400,315);
					m_mode = 4;
					m_targetindex = i;
					Create_Target(m_se_dev_objs[i].getID());
					
					for(int j = 0 ; j < m_se_dev_objs.Count ; j ++)
					{
						if(i != j)
						{
							m_se_dev_objs[j].setSell(false);
						}
					}
					break;
				}
			}
		}
		// The return value is always 0 in this override.
		return 0;
	}

	
	/// <summary>
	/// 描画
	/// </summary>	
	public override void draw()
	{
		
		// The base screen draws first, so the navigator and finger appear on top of it.
		base.draw();
		
		//　ナビゲータ
		if(m_navi != null && !m_navi.getEndCheck())
		{
			// Buffered 2D drawing is sent before the navigator draws, so the navigator sits above
			// what was queued.
			IRes2DManager.sendBuffer();
			m_navi.draw();
		}
		
		if(m_finger != null)
		{
			m_finger.draw();
		}
	}
	
	/// <summary>
	/// Shows selectedMS on the source panel and builds the candidate list from its up to three
	/// development slots (0 to 2).
	/// </summary>
	public override void set_developer()
	{		
		DE_Target_Button.Width = 60;
		DE_Target_Button.Height = 60;
		DE_Target_Button.Pos = new Vector3(110, 275, 0);
		
		DE_Source_Button.Width = 60;
		DE_Source_Button.Height = 60;
		DE_Source_Button.Pos = new Vector3(110, 140, 0);
		
		DE_SourceSprite.path = GameParameter.createUnitThumbnailPath(selectedMS.getID() , false);
		DE_SourceSprite.width = 60;
		DE_SourceSprite.height = 60;
		DE_SourceSprite.pos = new IRes.Math.Vector3(80,110,0);
		
		
		DE_S_Name_t.text = selectedMS.getName();
		DE_S_Name_t.font.Set(IRes2DManager.getStringSafeSize_Width(DE_S_Name_t.text, 10, 270), 10);
		
		
		DE_S_Weapen_t.text = selectedMS.getWeaponName();
		DE_S_Weapen_t.font.Set(IRes2DManager.getStringSafeSize_Width(DE_S_Weapen_t.text, 10, 210), 10);
		
		
		DE_S_LV_t.text = selectedMS.getLevel().ToString();
		DE_S_Raea_t.text = selectedMS.getRarity().ToString();
		
		
		// A new list replaces the old one here; the confirm callback in main clears it instead.
		m_se_dev_objs = new System.Collections.Generic.List<DeveloporObject>();
		
		Create_Target(0);
		
		// A slot is listed only when both its develop level and develop ID are non-zero. If the
		// unit's level has reached that develop level, the entry gets the ID of a level-1 object
		// built from the develop ID; otherwise it gets ID 0. The entry always shows the required
		// level as text.
		if(selectedMS.getDevelopLevel(0) != 0 && selectedMS.getDevelopID(0) != 0 )
		{
			if(selectedMS.getLevel() >= selectedMS.getDevelopLevel(0))
			{					
				MSObject m_prev_obj = MSObject.createObjectNoSave(selectedMS.getDevelopID(0),1,0,GameParameter.UNIT_TYPE.NORMAL_UNIT,0);
				m_se_dev_objs.Add(new DeveloporObject(new UnityEngine.Vector3(0,5, 0),m_tag, m_prev_obj.getID(), selectedMS.getDevelopLevel(0).ToString()));
			}
			else
			{
				m_se_dev_objs.Add(new DeveloporObject(new UnityEngine.Vector3(0,5, 0),m_tag, 0, selectedMS.getDevelopLevel(0).ToString()));
			}
		}		
		if(selectedMS.getDevelopLevel(1) != 0 && selectedMS.getDevelopID(1) != 0)
		{
			if(selectedMS.getLevel() >= selectedMS.getDevelopLevel(1))
			{
				
				MSObject m_prev_obj = MSObject.createObjectNoSave(selectedMS.getDevelopID(1),1,0,GameParameter.UNIT_TYPE.NORMAL_UNIT,0);
				// Entries stack 65 units apart from the number already added, so their y values
				// run 5, 70 and 135. A skipped slot leaves no gap.
				m_se_dev_objs.Add(new DeveloporObject(new Vector3(0, (65*m_se_dev_objs.Count)+5, 0),m_tag, m_prev_obj.getID(), selectedMS.getDevelopLevel(1).ToString()));
			}
			else
			{
				m_se_dev_objs.Add(new DeveloporObject(new Vector3(0, (65*m_se_dev_objs.Count)+5, 0),m_tag, 0, selectedMS.getDevelopLevel(1).ToString()));
			}
		}
		if(selectedMS.getDevelopLevel(2) != 0 && selectedMS.getDevelopID(2) != 0)
		{
			if(selectedMS.getLevel() >= selectedMS.getDevelopLevel(2))
			{
				
				MSObject m_prev_obj = MSObject.createObjectNoSave(selectedMS.getDevelopID(2),1,0,GameParameter.UNIT_TYPE.NORMAL_UNIT,0);
				m_se_dev_objs.Add(new DeveloporObject(new Vector3(0, (65*m_se_dev_objs.Count)+5, 0),m_tag, m_prev_obj.getID(), selectedMS.getDevelopLevel(2).ToString()));
			}
			else
			{
				m_se_dev_objs.Add(new DeveloporObject(new Vector3(0, (65*m_se_dev_objs.Count)+5, 0),m_tag, 0, selectedMS.getDevelopLevel(2).ToString()));
			}
		}
	}

}
