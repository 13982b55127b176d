/*
 * Runs the colosseum opponent-selection screen: it fetches a list of matchup opponents, their
 * forces and the current challenge count, then shows one clickable row per opponent inside a
 * scrolling frame. startConnect sets m_connect and isneedremake and returns three requests. Their
 * responses fill tempplayer, matchup_info and the challenge count, and only the third success
 * handler clears m_connect. Once m_connect is false, _main pairs each opponent with its force info
 * to build the OpponetObject rows. Each row sums attack and defence from the force, shows leader
 * thumbnails and a terrain label, and opens either a force viewer or a confirmation screen when
 * tapped. The shared waitanime flag blocks every tap while any row's effect or the search effect
 * is playing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ColiseumOpponent : GGeneObjectInterface
{
	/// <summary>
	/// Opponent data for one row. CreateObj fills the basic fields from the matchup user, then
	/// SetLeaderInfo fills the force arrays, the stat totals and the terrain code from the force
	/// info.
	/// </summary>
	public class OpponentUserInfo:ColiseumObject.UserInfo
	{
		public int m_attack=0;
		public int m_def=0;
		public string m_classname=string.Empty;
		public long m_leader_ms;
		public long m_leader_chr;
		public int m_leader_op;
		public long m_leader_sub;
		/// <summary>
		/// Terrain code from getRightness: 1 to 3 index the traintype label arrays used by the row
		/// and the force viewer, and 0 picks the empty label.
		/// </summary>
		public int m_rightness;

		public PrilaLio.GameConnectProt.matchup_force_info m_force=new PrilaLio.GameConnectProt.matchup_force_info();

		public long[] unit_appli_item_ids;
		public byte[] unit_levels;
		public long[] character_appli_item_ids;
		public byte[] character_levels;
		public long ship_appli_item_id;
		public int ship_level;
		public int ship_option_part_appli_item_id;
		public long ship_character_appli_item_id;
		public int ship_character_level;
		public int[] option_part_appli_item_ids;
		public bool wakaba_mark;

		public OpponentUserInfo()
		{
		}


		public static OpponentUserInfo CreateObj(PrilaLio.GameConnectProt.matchup_user_info p)
		{
			OpponentUserInfo optemp=new OpponentUserInfo();
			optemp.m_id=p.user_id;
			optemp.m_name=p.name;
			optemp.m_num=p.unit_num;
			optemp.m_leader_ms=p.leader_id;
			optemp.m_leader=optemp.m_leader_ms;
			optemp.m_class=ColosseumParam.getClassLevel(p.level);
			optemp.m_classname=ColosseumParam.getClassName(p.level);
			// The server sends the beginner flag as a number, and only the value 1 counts as set.
			optemp.wakaba_mark = p.wakaba_mark == 1? true:false;
			return optemp;
		}
		/// <summary>
		/// Builds seven MachineParameter slots, six units plus the ship in the last slot, to total
		/// attack and defence. It also keeps the raw arrays for ForceViewer. The character array is
		/// laid out as pilots 0-5 for the units, 6-8 passed to the ship, and 9-14 as the second
		/// character of units 0-5. Reading index 9 here, outside the try, needs at least ten
		/// entries.
		/// </summary>
		public void SetLeaderInfo(PrilaLio.GameConnectProt.matchup_force_info force)
		{
			MachineParameter[] mp=new MachineParameter[7];
			unit_appli_item_ids=force.unit_id_array;
			// Levels and experience values are narrowed to byte, so any value above 255 keeps only
			// its low 8 bits.
			unit_levels=new byte[force.unit_level_array.Length];
			for(int i=0;i<force.unit_level_array.Length;i++)
			{
				unit_levels[i]=(byte)force.unit_level_array[i];
			}
			character_appli_item_ids=force.character_id_array;
			character_levels=new byte[force.character_exp_array.Length];
			for(int i=0;i<force.character_exp_array.Length;i++)
			{
				character_levels[i]=(byte)force.character_exp_array[i];
			}
			ship_appli_item_id=force.ship_id;
			ship_level=force.ship_level;
			ship_option_part_appli_item_id=force.ship_option_part_id;
			ship_character_appli_item_id=force.ship_character_id_array;
			ship_character_level=force.ship_character_exp_array;
			option_part_appli_item_ids=force.unit_option_part_id_array;
			// The row thumbnails come from unit slot 0: its pilot at index 0, its second character
			// at index 9 and its option part at index 0.
			m_leader_chr=force.character_id_array[0];
			m_leader_sub=force.character_id_array[9];
			m_leader_op=force.unit_option_part_id_array[0];

			// If creating a unit throws, that slot and the later unit slots stay null, and the
			// total loop below skips them.
			try{
				for(int i=0;i<6;i++)
				{
					mp[i]=MachineParameter.createObjectNormal(force.unit_id_array[i],
					                                          force.unit_level_array[i],
					                                          false,
					                                          force.character_id_array[i],
					                                          force.character_exp_array[i],
					                                          force.character_id_array[i+9],
					                                          0,
					                                          0,
					                                          force.unit_option_part_id_array[i],
					                                          GameParameter.UNIT_TYPE.NORMAL_UNIT,0,0);
				}
			}catch(Exception e)
			{
			}
			// The ship goes into slot 6 (mp.Length-1). It uses the ship character as pilot and
			// character indices 6, 7 and 8 as its extra characters.
			mp[mp.Length-1]
				=MachineParameter.createObjectNormal(force.ship_id,
				                                     (short)force.ship_level,
				                                     true,
				                                     force.ship_character_id_array,
				                                     (short)force.ship_character_exp_array,
				                                     force.character_id_array[6],
				                                     force.character_id_array[7],
				                                     force.character_id_array[8],
				                                     force.ship_option_part_id,
				                                     GameParameter.UNIT_TYPE.NORMAL_UNIT,0,0);

			m_attack=0;
			m_def=0;
			for(int i=0;i<mp.Length;i++)
			{
				if(mp[i]!=null)
				{
					// A slot whose unit ID and character ID are both 0 is an empty position and
					// adds nothing to the totals.
					if(mp[i].m_unit.getID()!=0||mp[i].m_chara.getID()!=0)
					{
						m_attack+=mp[i].getPower((BattleUnit)null);
						m_def+=mp[i].getDefence(null);
					}
				}
			}
			// The terrain is derived from unit slot 0 only. It is drawn once here and stored, so
			// the row label and the force viewer show the same value.
			m_rightness=getRightness(mp[0].getRightness());
		}
		/// <summary>
		/// Maps a code from 1 to 26 to a terrain index of 1, 2 or 3, either fixed or picked at
		/// random; any other code returns 0. Random.Next has an exclusive upper bound. For example,
		/// code 4 gives Next(2,4), which is 2 or 3, code 5 gives 1 or 2, and code 6 gives 1, 2 or
		/// 3.
		/// </summary>
		byte getRightness(byte no)
		{
			System.Random ra=new System.Random();
			if(no==1){
				return 2;
			}
			if(no==2){
				return 1;
			}
			if(no==3){
				return 3;
			}
			if(no==4){
				return (byte)ra.Next(2,4);
			}
			if(no==5){
				return (byte)ra.Next(1,3);
			}
			if(no==6){
				return (byte)ra.Next(1,4);
			}
			// Codes 7, 19 and 25 choose between 1 and 3 only, never 2, by mapping a 1-or-2 draw
			// onto those two values.
			if(no==7){
				int i=ra.Next(1,3);
				if(i==1)
				{
					return 1;
				}
				else
				{
					return 3;
				}
			}
			if(no==8){
				return 2;
			}
			if(no==9){
				return 1;
			}
			if(no==10){
				return 3;
			}
			if(no==11){
				return 2;
			}
			if(no==12){
				return 1;
			}
			if(no==13){
				return 3;
			}
			if(no==14){
				return 2;
			}
			if(no==15){
				return 3;
			}
			if(no==16){
				return 1;
			}
			if(no==17){
				return (byte)ra.Next(2,4);
			}
			if(no==18){
				return (byte)ra.Next(1,3);
			}
			if(no==19){
				int i=ra.Next(1,3);
				if(i==1)
				{
					return 1;
				}
				else
				{
					return 3;
				}
			}
			if(no==20){
				return 2;
			}
			if(no==21){
				return 1;
			}
			if(no==22){
				return 3;
			}
			if(no==23){
				return 2;
			}
			if(no==24){
				return (byte)ra.Next(1,3);
			}
			if(no==25){
				int i=ra.Next(1,3);
				if(i==1)
				{
					return 1;
				}
				else
				{
					return 3;
				}
			}
			if(no==26){
				return (byte)ra.Next(1,4);
			}
			return 0;
		}
	}
	/// <summary>
	/// One on-screen opponent row. Every widget hangs under gc_userinfo_base, which hangs under
	/// NewColiseumOpponentObject, so moving that root moves the whole row.
	/// </summary>
	public class OpponetObject
	{
		private MenuScene m_manager;
		public IRes_Object NewColiseumOpponentObject=new IRes_Object(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0);
		
		public IRes_TextObject    gc_userinfo_def_t		=new IRes_TextObject (new IRes.Math.Vector3(566,84,0),	new IRes.Math.Vector3(1,1,1),0,"999999",Color.white,new Vector2(8,8),TextAnchor.UpperCenter);
		
		public IRes_TextObject    gc_userinfo_userid_t	=new IRes_TextObject (new IRes.Math.Vector3(315,10,0),	new IRes.Math.Vector3(1,1,1),0,"123456789",Color.white,new Vector2(10,10),TextAnchor.UpperLeft);
		
		public IRes_TextObject    gc_userinfo_att_t		=new IRes_TextObject (new IRes.Math.Vector3(566,60,0),	new IRes.Math.Vector3(1,1,1),0,"999999",Color.white,new Vector2(8,8),TextAnchor.UpperCenter);
		
		public IRes_TextObject    gc_userinfo_lv_t		=new IRes_TextObject (new IRes.Math.Vector3(391,60,0),	new IRes.Math.Vector3(1,1,1),0,"999",		Color.white,new Vector2(8,8),TextAnchor.UpperCenter);
		
		public IRes_TextObject    gc_userinfo_name_t	=new IRes_TextObject (new IRes.Math.Vector3(100,10,0),	new IRes.Math.Vector3(1,1,1),0,"ああああああああ",Color.white,new Vector2(10,10),TextAnchor.UpperLeft);
		
		public IRes_TextObject    gc_userinfo_fighttype_t=new IRes_TextObject(new IRes.Math.Vector3(560,8,0),	new IRes.Math.Vector3(1,1,1),0,"対戦地形；地上",Color.white,new Vector2(10,10),TextAnchor.UpperCenter);

		public IRes_AnimeObject   gc_userinfo_base		=new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0), new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/gcolo2.bytes",new Color(1,1,1,1),2,1,true);
		public IRes_AnimeObject   gc_userinfo_wakaba	=new IRes_AnimeObject(new IRes.Math.Vector3(640,15,0), new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/beginner.bytes",new Color(1,1,1,1),1,1,true);

		public IRes_TextObject    gc_userinfo_lvname_t	=new IRes_TextObject (new IRes.Math.Vector3(391,36,0),	new IRes.Math.Vector3(1,1,1),0,"一等兵",Color.white,new Vector2(8,8),TextAnchor.UpperCenter);
		
		public IRes_TextObject    gc_userinfo_msnum_t	=new IRes_TextObject (new IRes.Math.Vector3(566,36,0),	new IRes.Math.Vector3(1,1,1),0,"6",Color.white,new Vector2(8,8),TextAnchor.UpperCenter);
		public IResTouchButton gc_userinfo_hensei_button;
		public IResTouchButton gc_userinfo_base_button;

		public IRes_AnimeObject gc_userinfo_hensei_effect=new IRes_AnimeObject(new IRes.Math.Vector3(610,47,0), new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/gcolo2.bytes",new Color(1,1,1,1),13,GameParameter.button_effect_speed,true);

		public IRes_Sprite  gc_userinfo_ms		=new IRes_Sprite(new IRes.Math.Vector3(10,41,0), new IRes.Math.Vector3(1,1,1),0,"tex/tip/unit/mst_0.png",55,55,new Color(1,1,1,1),new Vector2(0,0),new Vector2(0,0),new Vector2(1,1),true);
		public IRes_Sprite  gc_userinfo_ch		=new IRes_Sprite(new IRes.Math.Vector3(69,41,0), new IRes.Math.Vector3(1,1,1),0,"tex/tip/chara/ct_0.png",55,55,new Color(1,1,1,1),new Vector2(0,0),new Vector2(0,0),new Vector2(1,1),true);
		public IRes_Sprite  gc_userinfo_sub		=new IRes_Sprite(new IRes.Math.Vector3(135,41,0), new IRes.Math.Vector3(1,1,1),0,"tex/tip/chara/ct_4.png",55,55,new Color(1,1,1,1),new Vector2(0,0),new Vector2(0,0),new Vector2(1,1),true);
		public IRes_Sprite  gc_userinfo_op		=new IRes_Sprite(new IRes.Math.Vector3(193,41,0), new IRes.Math.Vector3(1,1,1),0,"tex/tip/op/op_0.png",55,55,new Color(1,1,1,1),new Vector2(0,0),new Vector2(0,0),new Vector2(1,1),true);

		public OpponentUserInfo m_userinfo;
		public bool waitanime=false;
		/// <summary>
		/// Positions the row root at m_pos, builds its user info and wires the widgets. Any
		/// exception returns null instead of a row.
		/// </summary>
		public static OpponetObject CreateObj(MenuScene _manager, Vector3 m_pos,PrilaLio.GameConnectProt.matchup_user_info _userinf)
		{
			try
			{
				OpponetObject opobj=new OpponetObject();
				opobj.m_manager=_manager;
				opobj.NewColiseumOpponentObject.pos=new IRes.Math.Vector3(m_pos.x,m_pos.y,m_pos.z);

				opobj.m_userinfo=OpponentUserInfo.CreateObj(_userinf);

				opobj.init();
				return opobj;
			}catch(Exception e)
			{
				return null;
			}	
		}
		/// <summary>
		/// Sets the parent links for the display tree and creates the two hit areas. The buttons
		/// take the row's y at this moment, so they must be created after the root position is set.
		/// </summary>
		public void init()
		{
			gc_userinfo_def_t.root=gc_userinfo_base;
			
			gc_userinfo_userid_t.root=gc_userinfo_base;
			
			gc_userinfo_att_t.root=gc_userinfo_base;
			
			gc_userinfo_lv_t.root=gc_userinfo_base;
			
			gc_userinfo_name_t.root=gc_userinfo_base;
			
			gc_userinfo_fighttype_t.root=gc_userinfo_base;
			
			gc_userinfo_base.root=NewColiseumOpponentObject;
			
			gc_userinfo_lvname_t.root=gc_userinfo_base;
			
			gc_userinfo_msnum_t.root=gc_userinfo_base;
			
			gc_userinfo_hensei_effect.root=gc_userinfo_base;
			
			gc_userinfo_ms.root=gc_userinfo_base;
			gc_userinfo_ch.root=gc_userinfo_base;
			gc_userinfo_op.root=gc_userinfo_base;
			gc_userinfo_sub.root=gc_userinfo_base;
			
			gc_userinfo_base_button=new IResTouchButton();
			
			// The x of 360 and the offset of 108/2 are half of the 720x108 size, so this hit area
			// covers the whole row measured from its centre.
			gc_userinfo_base_button.Pos=new Vector3(360,NewColiseumOpponentObject.pos.y+108/2,0);
			gc_userinfo_base_button.m_touchSe=(byte)ButtonSE.MAIN;
			gc_userinfo_base_button.isSpriteAnime=false;
			gc_userinfo_base_button.Height=108;
			gc_userinfo_base_button.Width=720;
			
			gc_userinfo_hensei_button=new IResTouchButton();
			// The centre is 610+50 by 47+38/2, which puts the 100x38 hit area over the hensei
			// effect drawn at (610,47).
			gc_userinfo_hensei_button.Pos=new Vector3(610+50,NewColiseumOpponentObject.pos.y+47+38/2,0);
			gc_userinfo_hensei_button.m_touchSe=(byte)ButtonSE.MAIN;
			gc_userinfo_hensei_button.isSpriteAnime=false;
			gc_userinfo_hensei_button.Width=100;
			gc_userinfo_hensei_button.Height=38;

			gc_userinfo_wakaba.root = gc_userinfo_base;
		}
		/// <summary>
		/// Called each frame with iswait set when any row or the search button is animating. A
		/// hensei tap only starts the effect, and the force viewer opens once the effect ends.
		/// </summary>
		public void main(IResInput input,bool iswait)
		{
			gc_userinfo_wakaba.main();
			gc_userinfo_base.main();
			

			if(waitanime)
			{
				gc_userinfo_hensei_effect.main();
				if(gc_userinfo_hensei_effect.isEnd())
				{
					waitanime=false;
					//編成チップの表示

					gc_userinfo_hensei_effect.reset();
					// The index is m_rightness: 0 gives an empty label, and 1 to 3 give the three
					// terrain names.
					string[] traintype=new string[]
					{
						string.Empty,
						"宇宙",
						"地上",
						"水中"
					};
					ForceViewer view=ForceViewer.createObject(m_userinfo.unit_appli_item_ids
					                                          ,m_userinfo.unit_levels
					                                          ,m_userinfo.character_appli_item_ids
					                                          ,m_userinfo.character_levels
					                                          ,m_userinfo.ship_appli_item_id
					                                          ,m_userinfo.ship_level
					                                          ,m_userinfo.ship_option_part_appli_item_id
					                                          ,m_userinfo.ship_character_appli_item_id
					                                          ,m_userinfo.ship_character_level
					                                          ,m_userinfo.option_part_appli_item_ids
					                                          ,ForceViewer.FROMTYPE.FROMCOLISEUM
					                                          ,m_userinfo.m_name
					                                          ,m_userinfo.m_id.ToString()
					                                          ,traintype[m_userinfo.m_rightness]
					                                          ,m_userinfo.wakaba_mark
					                                          ,0
					                                          ,0
					                                          ,0
					                                          );
					// If the viewer reports true, it opens the same confirmation screen as tapping
					// the row itself.
					view.set_gcCallback((s)=>{
						if(s)
						{
							m_manager.addGGeneObject(new ColiseumConform(m_manager,m_userinfo));
						}
					});
					MenuScene.m_instance.addGGeneObject(view);
				}
			}

			// The hensei area lies inside the full-row area, so one tap hits both. Returning here
			// stops that tap from also opening the confirmation screen in the same frame.
			if(gc_userinfo_hensei_button.isTouchUp(input)&&(!waitanime)&&(!iswait))
			{
				waitanime=true;
				return;
			}
			if(gc_userinfo_base_button.isTouchUp(input)&&(!waitanime)&&(!iswait))
			{
				m_manager.addGGeneObject(new ColiseumConform(m_manager,m_userinfo));
			}
		}
		/// <summary>
		/// Copies the user info into the widgets, so it must run after SetLeaderInfo has set the
		/// totals and terrain. Each font call passes a base size and a pixel width: 8 and 70 for
		/// the small stats, 10 and 170 for the name, and 10 and 110 for the id.
		/// </summary>
		public void Set_userinf()
		{
			
			gc_userinfo_lv_t.text=m_userinfo.m_class.ToString();
			gc_userinfo_lvname_t.text=m_userinfo.m_classname;
			gc_userinfo_lvname_t.font.Set(IRes2DManager.getStringSafeSize_Width(gc_userinfo_lvname_t.text,8,70),8);

			gc_userinfo_msnum_t.text=m_userinfo.m_num.ToString();
			gc_userinfo_def_t.text=m_userinfo.m_def.ToString();
			gc_userinfo_def_t.font.Set(IRes2DManager.getStringSafeSize_Width(gc_userinfo_def_t.text,8,70),8);
			gc_userinfo_att_t.text=m_userinfo.m_attack.ToString();
			gc_userinfo_att_t.font.Set(IRes2DManager.getStringSafeSize_Width(gc_userinfo_att_t.text,8,70),8);
			gc_userinfo_name_t.text=m_userinfo.m_name;
			gc_userinfo_name_t.font.Set(IRes2DManager.getStringSafeSize_Width(gc_userinfo_name_t.text,10,170),10);
			gc_userinfo_userid_t.text=m_userinfo.m_id.ToString();
			gc_userinfo_userid_t.font.Set(IRes2DManager.getStringSafeSize_Width(gc_userinfo_userid_t.text,10,110),10);
			gc_userinfo_ms.path		=GameParameter.createUnitThumbnailPath(m_userinfo.m_leader_ms,true);
			gc_userinfo_op.path		=GameParameter.createOptionPartThumbnailPath(m_userinfo.m_leader_op,true);
			gc_userinfo_ch.path		=GameParameter.createCharaThumbnailPath(m_userinfo.m_leader_chr,true,false);
			gc_userinfo_sub.path	=GameParameter.createCharaThumbnailPath(m_userinfo.m_leader_sub,true,true);


			string[] traintype=new string[]
			{
				string.Empty,
				"宇宙",
				"地上",
				"水中"
			};
			gc_userinfo_fighttype_t.text=traintype[m_userinfo.m_rightness];
		}
		public void draw()
		{
			gc_userinfo_def_t.draw();
			
			gc_userinfo_userid_t.draw();
			
			gc_userinfo_att_t.draw();
			
			gc_userinfo_lv_t.draw();
			
			gc_userinfo_name_t.draw();
			
			gc_userinfo_fighttype_t.draw();
			
			gc_userinfo_base.draw();
			
			gc_userinfo_lvname_t.draw();
			
			gc_userinfo_msnum_t.draw();
			
			gc_userinfo_ch.draw();
			gc_userinfo_ms.draw();
			gc_userinfo_op.draw();
			// An ID of 0 means unit slot 0 has no second character, so that thumbnail is left out.
			if(m_userinfo.m_leader_sub!=0)
			{
				gc_userinfo_sub.draw();
			}

			
			
			if(waitanime)
			{
				gc_userinfo_hensei_effect.draw();
			}
			// The beginner mark is drawn only for opponents whose flag was 1.
			if(m_userinfo.wakaba_mark){
				gc_userinfo_wakaba.draw();
			}
		}
	}
	public MenuScene m_manager;
	public IRes_Object Opponent=new IRes_Object(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0);
	public IRes_TransAnimeObject gc_o_titlebase;

	public IRes_AnimeObject gc_o_title= new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0), new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/gcolo2.bytes",new Color(1,1,1,1),(int)COLIGIUMSEQNO.TITLE,1,true);

	public IRes_AnimeObject gc_o_chanligtitle =new IRes_AnimeObject(new IRes.Math.Vector3(420,73,0), new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/gcolo2.bytes",new Color(1,1,1,1),(int)COLIGIUMSEQNO.CHALLINGETITLE,1,true);

	public IRes_AnimeObject gc_o_subtitle =new IRes_AnimeObject(new IRes.Math.Vector3(0,77,0), new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/gcolo2.bytes",new Color(1,1,1,1),(int)COLIGIUMSEQNO.SUBTITLE,1,true);

	public IRes_AnimeObject gc_o_num2 =new IRes_AnimeObject(new IRes.Math.Vector3(610,67,0), new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/gcolo2.bytes",new Color(1,1,1,1),(int)COLIGIUMSEQNO.NUM0,1,true);

	public IRes_AnimeObject gc_o_num1 =new IRes_AnimeObject(new IRes.Math.Vector3(595,67,0), new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/gcolo2.bytes",new Color(1,1,1,1),(int)COLIGIUMSEQNO.NUM0,1,true);

	public IRes_AnimeObject gc_o_backgroud= new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0), new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/gcolo2.bytes",Color.white,(int)COLIGIUMSEQNO.BACKGROUND,1,true);

	public IResWindowFrame m_frame;


	public IResTouchButton m_reserch_button;
	/// <summary>
	/// True while any row or the search button is animating. It is passed to every row as iswait,
	/// so no tap is accepted until the animation finishes.
	/// </summary>
	public bool waitanime=false;
	public SpriteAnimeObject m_reserch_effect;
	public bool m_reserch_flage=false;
	/// <summary>
	/// Set while requests are in flight. _main, list_drawMain and _inOutAnimetion do nothing until
	/// the alert response or an error clears it.
	/// </summary>
	public bool m_connect;

	
	/// <summary>
	/// Set by startConnect so that _main rebuilds the rows once the connection finishes. tempplayer
	/// is only read during that rebuild, after startConnect has given it a value.
	/// </summary>
	public bool isneedremake=false;
	public List<OpponetObject> m_list=new List<OpponetObject>();
	PrilaLio.GameConnectProt.search_matchup_user_R tempplayer;
	/// <summary>
	/// Starts as an empty array, so the rebuild loop makes no rows until a successful force
	/// response replaces it.
	/// </summary>
	public PrilaLio.GameConnectProt.matchup_force_info[] matchup_info=new PrilaLio.GameConnectProt.matchup_force_info[0];
	public ColiseumOpponent(MenuScene _manager)
	{
		m_manager=_manager;
	}

	public override void _init ()
	{
		// Slides the Opponent root, and everything under gc_o_title with it, from x -800 to 0
		// between keyframes 0 and 20.
		gc_o_titlebase	 =new IRes_TransAnimeObject( IRes_Animetion.PlayType.Normal
		                                            ,GameParameter.move_speed
		                                            ,Opponent,0
		                                            ,new float[]{0,20}
		                                            ,new Vector3[]{new Vector3(-800,0,0),Vector3.zero});


		m_frame=new IResWindowFrame();
		m_frame.addObject(new IResCallBackObject(
			new IResCallBackObject.MainCallBack(list_callMain),
			new IResCallBackObject.DrawCallBack(list_drawMain)
			));
		// The frame starts off-screen and is then moved each frame by _inOutAnimetion to follow
		// the title's x, so it slides in with the title.
		m_frame.m_pos=new IRes.Math.Vector3(-(RenderHelper.vwidth-40),110,0);
		m_frame.WidthMax=RenderHelper.vwidth-40;
		m_frame.Width=RenderHelper.vwidth-40;
		m_frame.HeightMax=350;
		m_frame.Height=350;
		m_frame.drawScrollBerHeight=false;
		m_frame.drawScrollBerWidth=false;
		m_frame.m_frameColor=new Color(1,1,1,0);
		SpriteAnimeObject sprite=new SpriteAnimeObject();
		sprite.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/gcolo3.bytes");
		sprite.ChangeSeq((int)COLIGIUMSEQNO.SEARCHPLAYER);
		m_reserch_button=new IResTouchButton();
		m_reserch_button.setSpriteAnime(sprite,000,0,false,false);
		m_reserch_button.noTouchIndex	=m_reserch_button.onTouchIndex	=(int)COLIGIUMSEQNO.SEARCHPLAYER;
		m_reserch_button.Width=165;
		m_reserch_button.Height=60;
		m_reserch_button.Pos=new Vector3(280,0,0);
		m_reserch_button.m_touchSe=(byte)ButtonSE.MAIN;


		gc_o_title.root=Opponent;
		gc_o_chanligtitle.root=gc_o_title;
		gc_o_subtitle.root=gc_o_title;
		gc_o_num2.root=gc_o_title;
		gc_o_num1.root=gc_o_title;
		// The single update places the title at its start pose before the first draw.
		gc_o_titlebase.update();

	}
	public override void _main (IResInput input)
	{
		if(m_connect)return;

		gc_o_backgroud.main();
		gc_o_title.main();
		gc_o_chanligtitle.main();
		gc_o_subtitle.main();
		gc_o_num2.main();
		gc_o_num1.main();



		// Rows are built only for indices present in both responses. Each row sits 120 pixels
		// below the last, 108 for the row plus a 12-pixel gap.
		if(isneedremake)
		{
			m_list.Clear();
			for(int i=0;i<tempplayer.matchup_user.Length&&i<matchup_info.Length;i++)
			{
				OpponetObject op=OpponetObject.CreateObj(m_manager,new Vector3(0,i*(108+12),0),tempplayer.matchup_user[i]);
				// If the force request failed, matchup_info is still empty and no rows are built.
				op.m_userinfo.SetLeaderInfo(matchup_info[i]);
				op.Set_userinf();
				m_list.Add(op);
			}
			// The scroll is reset to the top so the new list is not shown at the old list's
			// offset.
			m_frame.m_scroll.set(0,0,0);

			// Layout uses the reported count: for num=3 the search button goes to y 350 and the
			// scroll height becomes 430. For num=2 the height would be 310, so it is raised to the
			// minimum of 350.
			m_reserch_button.Pos=new Vector3(280,tempplayer.num*(/*108+12*/120)-10,0);
			m_frame.HeightMax=(tempplayer.num*(/*108+12*/120)+70)<350? 350:(tempplayer.num*(/*108+12*/120)+70);
			isneedremake=false;
		}
		// While the search effect plays, its own waitanime=true is left in place. Otherwise the
		// flag is recomputed each frame as whether any row is animating.
		if(!m_reserch_flage)
		{
			waitanime=false;
			foreach(OpponetObject c in m_list)
			{
				if(c.waitanime)
				{
					waitanime=true;
					break;
				}
			}
		}
		m_frame.main(input);
	}
	/// <summary>
	/// Frame main callback. It updates rows first, then finishes or starts the search effect. It
	/// returns 0 in every case.
	/// </summary>
	public int list_callMain(IResInput input)
	{
		foreach(OpponetObject c in m_list)
		{
			c.main(input,waitanime);
		}
		if(m_reserch_flage)
		{
			// When the search effect ends, the flags are cleared and a fresh search starts.
			// startConnect empties the old data and marks the list for rebuilding.
			if(m_reserch_effect.isEnd())
			{
				waitanime=false;
				m_reserch_flage=false;
				m_reserch_effect=null;
				
				m_connect=true;
				m_manager.connectStart(startConnect());

			}
		}

		if(m_reserch_button.isTouchUp(input)&&(!waitanime))
		{
			waitanime=true;
			m_reserch_flage=true;
			m_reserch_effect=new SpriteAnimeObject();
			m_reserch_effect.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/gcolo3.bytes");
			m_reserch_effect.ChangeSeq((int)COLIGIUMSEQNO.TOUCH);
			// The effect is drawn 4 pixels right of and below the button's position.
			m_reserch_effect.m_pos=m_reserch_button.Pos+new Vector3(4,4,0);
			m_reserch_effect.m_speed=GameParameter.button_effect_speed;
		}
		return 0;

	}
	/// <summary>
	/// Frame draw callback. Nothing is drawn while connecting or while a rebuild is pending, so
	/// rows from the previous search are never shown.
	/// </summary>
	public void list_drawMain(IRes.Math.Vector3 scroll)
	{
		if(m_connect)return;


		if(isneedremake)return;


		foreach(OpponetObject c in m_list)
		{
			c.draw();
		}
		m_reserch_button.draw();
		if(m_reserch_effect!=null)
		{
			// The search effect only advances here, when it is drawn. isEnd is checked in
			// list_callMain.
			m_reserch_effect.Update();
			m_reserch_effect.Draw();
		}
		
	}
	public override void _draw ()
	{

		gc_o_backgroud.draw();

		gc_o_title.draw();
		gc_o_chanligtitle.draw();
		gc_o_subtitle.draw();

		// The challenge count is formatted with two digits: 7 becomes "07" and 12 becomes "12".
		// Each digit selects sequence NUM0 plus that digit, and a sequence is only changed when it
		// differs, so it does not restart every frame.
		char[] numtop=GlobalDatas.m_userdata.m_chaliging.ToString("D2").ToCharArray();
		if(gc_o_num1.anim.GetSeqIndex()!=int.Parse(numtop[0].ToString())+(int)COLIGIUMSEQNO.NUM0)
		{
			gc_o_num1.anim.ChangeSeq((short)(int.Parse(numtop[0].ToString())+(int)COLIGIUMSEQNO.NUM0));
			gc_o_num1.anim.Update();
		}

		if(gc_o_num2.anim.GetSeqIndex()!=int.Parse(numtop[1].ToString())+(int)COLIGIUMSEQNO.NUM0)
		{
			gc_o_num2.anim.ChangeSeq((short)(int.Parse(numtop[1].ToString())+(int)COLIGIUMSEQNO.NUM0));
			gc_o_num2.anim.Update();
		}

		// A leading zero is hidden: only the second digit is drawn, moved to x 602. With two
		// digits they sit at 595 and 610.
		if(gc_o_num1.anim.GetSeqIndex()==(int)COLIGIUMSEQNO.NUM0)
		{
			if(gc_o_num2.pos.x!=602)
			{
				gc_o_num2.pos=new IRes.Math.Vector3(602,67,0);
			}
			gc_o_num2.draw();
		}
		else
		{
			if(gc_o_num2.pos.x!=610)
			{
				gc_o_num2.pos=new IRes.Math.Vector3(610,67,0);
			}
			gc_o_num1.draw();
			gc_o_num2.draw();
		}

		m_frame.draw();
	}


	#region inoutanimetion
	public override void _inOutAnimetion ()
	{
		if(m_connect)return;
		gc_o_titlebase.update();
		// The frame follows the x of the title's root, the object moved by gc_o_titlebase.
		m_frame.m_pos=new IRes.Math.Vector3(gc_o_title.root.pos.x,110,0);
	}
	public override bool _isInOutAnimetionEnd ()
	{
		return gc_o_titlebase.isEnd();
	}
	/// <summary>
	/// Rearms the title transition in mode 1, so _isInOutAnimetionEnd reports false until that run
	/// completes.
	/// </summary>
	public override void _returnAnimeStartFunc()
	{
		gc_o_titlebase.end=false;
		gc_o_titlebase.mode=1;
		base._returnAnimeStartFunc();
		
	}
	#endregion
	public override string getGuidanceText()
	{
		return "対戦相手を選択してください。";
	}
	#region conect
	/// <summary>
	/// Clears the previous results before sending, so old opponents and forces cannot be paired
	/// with new ones. The second request's setup reads tempplayer, so it relies on the match-up
	/// response having been stored before it runs.
	/// </summary>
	public override NetworkThreadObject[] startConnect ()
	{
		m_connect = true;
		isneedremake = true;
		tempplayer=new PrilaLio.GameConnectProt.search_matchup_user_R();
		matchup_info=new PrilaLio.GameConnectProt.matchup_force_info[0];

		return new NetworkThreadObject[]{
			createMatchUpThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),
			createMatchupForceThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),
			getalertinformation(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),
		};
	}
	private NetworkThreadObject createMatchUpThread(bool dummy=true)
	{
		return new NetworkThreadObject(
			setup:()=>
			{
				return new PrilaLio.GameConnectProt.search_matchup_user_Q(){user_id=LocalSaveData.getUserID()};
			},
			success:m_manager.createSuccessCall((e)=>{
				if(e==null){
					Debug.LogError("null");
					return;
				}
				// If the response is not a search_matchup_user_R, the exception is discarded and
				// tempplayer stays as the empty response set in startConnect.
				try{
					PrilaLio.GameConnectProt.search_matchup_user_R r;
					r=(PrilaLio.GameConnectProt.search_matchup_user_R)e;		
					tempplayer=r;
				}catch(Exception ex){}
				return;
			}),
			error:m_manager.createErrorCall(
				()=>{
					// On failure m_connect is cleared so the screen resumes. isneedremake stays
					// set, so the rebuild runs with whatever data was received.
					m_connect=false;return;
				}
				),
			dummy:dummy,
			dummytime:200,
			dummycode:0,
			isonly:true,
			message:string.Empty
		);
	}
	private NetworkThreadObject createMatchupForceThread(bool dummy=true)
	{
		return new NetworkThreadObject(
			setup:()=>
			{
				PrilaLio.GameConnectProt.get_matchup_force_Q ret=new PrilaLio.GameConnectProt.get_matchup_force_Q();
				// The force request asks for exactly the users returned by the match-up search, in
				// the same order. That order lets the rebuild pair matchup_user[i] with
				// force_info_array[i].
				ret.num=tempplayer.num;
				ret.make_user_id_array(tempplayer.num);
				for(int i=0; i<tempplayer.num; i++)
				{
					ret.user_id_array[i]=tempplayer.matchup_user[i].user_id;
				}
				return ret;
			},
			success:m_manager.createSuccessCall((e)=>{
				if(e==null)return;
				PrilaLio.GameConnectProt.get_matchup_force_R r=(PrilaLio.GameConnectProt.get_matchup_force_R)e;
				// A response whose success value is not 1 leaves matchup_info empty, so no rows
				// are built.
				if(r.success!=1)return;
				matchup_info=r.force_info_array;
				return;
			}),
			error:m_manager.createErrorCall(
				()=>{
					m_connect=false;return;
				}
				),
			dummy:dummy,
			dummytime:200,
			dummycode:0,
			isonly:true,
			message:string.Empty
		);
	}
	private NetworkThreadObject getalertinformation(bool dummy=true)
	{
		return new NetworkThreadObject(
			setup:()=>
			{
				return new PrilaLio.GameConnectProt.get_g_alert_Q(){user_id=(int)GlobalDatas.m_userdata.m_userID};
			},
			success:m_manager.createSuccessCall((e)=>{
				if(e==null)return;
				PrilaLio.GameConnectProt.get_g_alert_R r=(PrilaLio.GameConnectProt.get_g_alert_R)e;	
				// Updates the challenge count that _draw shows as two digits.
				GlobalDatas.m_userdata.m_chaliging=r.gcm_mission_num;
				Debug.Log("MISSION-------------------> "+r.gcm_mission_num);
				LocalSaveData.deleteTicketID();
				// Only this success handler ends the connecting state. The row rebuild in _main
				// therefore waits for the alert response even when the other two have arrived.
				m_connect=false;
				return;
			}),
			error:m_manager.createErrorCall(
				()=>{
					m_connect=false;return;
				}
				),
			dummy:dummy,
			dummytime:200,
			dummycode:0,
			isonly:true,
			message:string.Empty
		);
	}
#endregion
}
