/*
 * Builds and runs a menu panel for one super limit break recipe of a unit, character or warship.
 * It shows the target's thumbnail, texts and rarity label, plus one thumbnail and one owned/needed
 * count for each required material copy. createObject picks the data tables by the range of
 * targetID, fills the parallel lists and registers listMain/listDraw with m_dataFrame, so the
 * scrolled contents get input and drawing through the frame. _init must run first, as it creates
 * m_base_move and links the roots. _main then animates, watches the close button and sets m_end
 * when the mode 1 slide ends; taps in listMain can start that slide too.
 */
using UnityEngine;
using System.Collections.Generic;
using IRes;
using IRes.Math;
using Vector3 = IRes.Math.Vector3;
using Vector2 = UnityEngine.Vector2;

public class SuperLimitBreakInfoObject : GGeneObjectInterface
{
	public enum CreateType 
	{          
		DUMMY	    = 0,
		SHIP        = 1,
		MS       	= 2,
		CHARA       = 1,
	}

	/// <summary>
	/// Set by a touch-up on the close button; while set, _main plays and _draw shows the close
	/// effect, and once the effect ends _main starts the mode 1 slide and clears this flag.
	/// </summary>
	public bool m_close_botton_flag = false;
	/// <summary>
	/// Null until _init builds it; it moves m_base_anim, which is the root of the down bar and the
	/// close button, so they slide with it.
	/// </summary>
	public IRes_TransAnimeObject	m_base_move			= null;
	public IRes_Object				m_superlimitbreak	= new IRes_Object( new Vector3(40f,110f,0f), new Vector3(1f,1f,1f), 0f );
	
	/// <summary>
	/// Root of the down bar and the close button; _main copies its position into m_dataFrame every
	/// frame so the scrolled contents follow the slide.
	/// </summary>
	public IRes_AnimeObject			m_base_anim				= new IRes_AnimeObject( new Vector3(0f,0f,0f), new Vector3(1f,1f,1f), 0f, "menu/data/anim/recipe.bytes", new Color(1f,1f,1f,1f), 4, 1f, true );
	public IRes_AnimeObject			m_down_anim				= new IRes_AnimeObject( new Vector3(0f,116f,0f), new Vector3(1f,1f,1f), 0f, "menu/data/anim/recipe.bytes", new Color(1f,1f,1f,1f), 5, 1f, true );
	
	/// <summary>
	/// Its sequence is switched in createObject when m_slbNum.m_practicable is above zero; the
	/// warship branch also moves it to (53.5, 80).
	/// </summary>
	public IRes_AnimeObject			m_practicable_anim		= new IRes_AnimeObject( new Vector3(50f,92.5f,0f), new Vector3(1f,1f,1f), 0f, "menu/data/anim/recipe.bytes", new Color(1f,1f,1f,1f), 6, 1f, true );
	/// <summary>
	/// createObject picks its sequence from the target's rarity.
	/// </summary>
	public IRes_AnimeObject			m_label_anim			= new IRes_AnimeObject( new Vector3(99.5f,10f,0f), new Vector3(1f,1f,1f), 0f, "menu/data/anim/recipe.bytes", new Color(1f,1f,1f,1f), 21, 1f, true );
	/// <summary>
	/// listDraw draws it only when m_new_flag is set.
	/// </summary>
	public IRes_AnimeObject			m_new_anim				= new IRes_AnimeObject( new Vector3(15f,10f,0f), new Vector3(1f,1f,1f), 0f, "menu/data/anim/recipe.bytes", new Color(1f,1f,1f,1f), 9, 1f, true );
	public IRes_AnimeObject			m_arrow_anim			= new IRes_AnimeObject( new Vector3(50f,130f,0f), new Vector3(1f,1f,1f), 0f, "menu/data/anim/recipe.bytes", new Color(1f,1f,1f,1f), 12, 1f, true );
	
	
	/// <summary>
	/// One entry per material thumbnail, at the same x as that copy's count text and 6 units lower.
	/// </summary>
	public List<IRes_AnimeObject>	m_num_anim				= new List<IRes_AnimeObject>();
	
	public IRes_AnimeObject			m_close_botton_anim		= new IRes_AnimeObject( new Vector3(591f,0f,0f), new Vector3(0.75f,0.75f,1f), 0f, "menu/data/anim/close.bytes", new Color(1f,1f,1f,1f), 0, 1f, true );
	public IRes_AnimeObject			m_close_botton_effect	= new IRes_AnimeObject( new Vector3(0f,0f,0f), new Vector3(1f,1f,1f), 0f, "menu/data/anim/close.bytes", new Color(1f,1f,1f,1f), 1, 1f, true );
	
	/// <summary>
	/// A 60 by 60 touch area rooted on the close button animation, so it moves with the button.
	/// </summary>
	public IRes_UnityTouchState 	m_close_botton_touch	= new IRes_UnityTouchState( new Vector3(0f,0f,0f), new Vector3(1f,1f,1f), 0f, new Vector2(30f,30f), -1, new Vector2[] { new Vector2(  0f,   0f),
																																																			new Vector2( 60f,   0f),
																																																			new Vector2( 60f,  60f),
																																																			new Vector2(  0f,  60f)} );
	
	/// <summary>
	/// Rooted on m_practicable_anim, so the 75 by 26 area follows that animation, including the
	/// warship offset.
	/// </summary>
	public IRes_UnityTouchState		m_practicable_touch		= new IRes_UnityTouchState( new Vector3(-36f,-15f,0f), new Vector3(1f,1f,1f), 0f, new Vector2(36f,15f), -1, new Vector2[] { new Vector2(  0f,   2f),
																																																			new Vector2( 75f,   2f),
																																																			new Vector2( 75f,  28f),
																																																			new Vector2(  0f,  28f)} );
	
	public bool						m_wait					= true;

	
	
	
	
	
	/// <summary>
	/// Target thumbnail; a touch-up on it works like one on m_practicable_touch, and a long press
	/// opens the target's detail view.
	/// </summary>
	public ThumbnailObject 				m_thumbnailObjTarget	= null;
	/// <summary>
	/// One thumbnail per required copy, filled in lockstep with m_id_list, m_num_anim and the
	/// trailing count texts; listMain looks up m_id_list with this list's index.
	/// </summary>
	public List<ThumbnailObject> 		m_thumbnailObjMate		= new List<ThumbnailObject>();
	public DetaileObject3				m_detaileObj			= null;
	
	public string m_item_ID = string.Empty;
	
	public List<int>					m_id_list				= new List<int>();
	/// <summary>
	/// The target ID; listMain checks its range again to choose the detail view type.
	/// </summary>
	public int 							m_id 					= 0;

	/// <summary>
	/// Filled in order: name, second line, period, practicable count, then one owned/needed text
	/// per material copy.
	/// </summary>
	public List<IRes_TextObject> 		m_textObj				= new List<IRes_TextObject>();

	/// <summary>
	/// Counts supplied by the caller: m_practicable gates the tap action, and m_meetNum/m_Num hold
	/// one entry per material slot with a nonzero count.
	/// </summary>
	public SuperLimitBreakRecipes.SuperLimitBreakNum	m_slbNum;
	
	public IResWindowFrame m_dataFrame=new IResWindowFrame();
	
	/// <summary>
	/// Set in createObject when RecipesListObject.checkRecipesNew accepts the recipe's start time.
	/// </summary>
	public bool	m_new_flag = false;
	
	/// <summary>
	/// m_index and m_type are copied from createObject's arguments.
	/// </summary>
	public int	m_index = 0;
	public int	m_type = 0;
	
	/// <summary>
	/// Set when the exit slide was started by a tap on the target or practicable area rather than
	/// by the close button.
	/// </summary>
	public bool	m_end_tap = false;
	
	public SuperLimitBreakInfoObject()
	{
		
	}
	/// <summary>
	/// The slide runs from keyframe 0 to 20 and moves m_base_anim from x 720 to 0; the root links
	/// below make the children draw relative to their parents.
	/// </summary>
	public override void _init()
	{
		//表示と同時にZoomInが完了するのは違和感が大きくなるのでスピードダウン
		m_base_move = new IRes_TransAnimeObject( IRes_Animetion.PlayType.Normal, 1f, m_base_anim, 0, new float[] { 0f, 20f }, new UnityEngine.Vector3[] { new UnityEngine.Vector3( 720.0f, 0f, 0f ),
																																		new UnityEngine.Vector3( 0f, 0f, 0f ) } );
		
		m_base_anim.root			= m_superlimitbreak;
		m_down_anim.root			= m_base_anim;
		
		m_close_botton_anim.root	= m_base_anim;
		m_close_botton_effect.root	= m_close_botton_anim;
		m_close_botton_touch.root	= m_close_botton_anim;
		
		m_practicable_touch.root	= m_practicable_anim;
	}
	
	/// <summary>
	/// Advances only the panel slide.
	/// </summary>
	public override void _inOutAnimetion()
	{
		m_base_move.update();
	}
	
	public override bool _isInOutAnimetionEnd()
	{
		return m_base_move.isEnd();
	}
	
	/// <summary>
	/// Resets the slide to mode 0 after the base hook; mode 0 is the state isEnd waits for.
	/// </summary>
	public override void _restoreAnimeStartFunc()
	{
		base._restoreAnimeStartFunc();
				m_base_move.end	= false;
		m_base_move.mode	= 0;
	}
	
	/// <summary>
	/// Arms the slide in mode 1, the mode whose end _main treats as closing the panel.
	/// </summary>
	public override void _addSceneAnimeStartFunc()
	{
		m_base_move.end	= false;
		m_base_move.mode = 1;		
		base._addSceneAnimeStartFunc();
	}
	
	public override void _returnAnimeStartFunc()
	{
		m_base_move.end	= false;
		m_base_move.mode = 1;		
		base._returnAnimeStartFunc();
	}
	
	/// <summary>
	/// True only once m_wait is false and the slide is back in mode 0.
	/// </summary>
	public bool isEnd()
	{
		return ( !m_wait &&
				m_base_move.mode == 0 );
	}
	
	/// <summary>
	/// The animations advance every frame before any input check, so they keep playing while the
	/// close effect runs.
	/// </summary>
	public override void _main( IResInput input )
	{
		m_base_anim.main( null );
		m_down_anim.main( null );
		m_practicable_anim.main( null );

		m_label_anim.main( null );
		m_new_anim.main( null );
		
		m_arrow_anim.main( null );
		
		m_close_botton_anim.main( null );
		
		if( m_close_botton_touch.isTouchUp(input) )
		{
			m_close_botton_flag	= true;
		}
		
		
		// The effect is advanced only while the flag holds; when it finishes, the exit slide
		// starts and the flag clears, which also stops _draw from showing the effect.
		if( m_close_botton_flag )
		{
			m_close_botton_effect.main( null );
			
			if( m_close_botton_effect.isEnd() )
			{
				m_base_move.end	= false;
				m_base_move.mode = 1;
				m_close_botton_flag		= false;
			}
		}
		
		// Returns before updating m_dataFrame, so once the exit slide has ended the contents get
		// no more input.
		if( m_base_move.mode == 1 && m_base_move.isEnd() )
		{
			m_end = true;
			return;
		}
		

		// Rebuilt from the getPos components each frame, so the frame, and through it listMain and
		// listDraw, follow the slide.
		m_dataFrame.m_pos = new Vector3( m_base_anim.getPos().x, m_base_anim.getPos().y, m_base_anim.getPos().z );
		
		m_dataFrame.main(input);
		
		
		
		
			
		
	}
	
	/// <summary>
	/// Drawn back to front: base, down bar, frame contents through listDraw, close button, then the
	/// close effect on top.
	/// </summary>
	public override void _draw()
	{
		m_base_anim.draw();
		m_down_anim.draw();

	
		m_dataFrame.draw();
		
		
		m_close_botton_anim.draw();

		if( m_close_botton_flag )
		{
			m_close_botton_effect.draw();
		}
	}
	
	/// <summary>
	/// Each branch fills the lists the same way but with its own database, thumbnail path and
	/// layout. The bounds are exclusive: 30000001 to 39999999 are units, 40000001 to 49999999
	/// characters, 20000001 to 29999999 warships.
	/// </summary>
	public static SuperLimitBreakInfoObject createObject( SuperLimitBreakRecipes.SuperLimitBreakNum num, int targetID, int type, int index )
	{
		SuperLimitBreakInfoObject 					obj = new SuperLimitBreakInfoObject();
		DataBaseLimitBreak.LimitBreakInfo			slbInfo = null;
		
		ThumbnailObject								thumb;
		
		IRes_TextObject								textObj;
		
		// Units and characters keep 70 and 0; the warship branch changes both, and the target
		// thumbnail after the branches uses them too.
		float										thumbSize	= 70f;
		float										addHeight	= 0f;
		
		//制限解除アイテムのレシピ
		
		int	j = 0;
		int	m = 0;
		
		obj.m_slbNum	= num;
		
		obj.m_type		= type;
		obj.m_index		= index;
		
		if( targetID > 30000000 &&
			targetID < 40000000 )	//UNIT
		{
			// searchInfo gets 0 here, 1 for characters and 2 for warships.
			slbInfo	= DataBaseLimitBreak.searchInfo( 0, targetID );
			
			obj.m_thumbnailObjTarget	= ThumbnailObject.createObject( GameParameter.createUnitThumbnailPath(targetID,false), false );
			
			if( RecipesListObject.checkRecipesNew(slbInfo.m_start_time) ) { obj.m_new_flag = true; }
			
			// Rarity 8 selects sequence 45; any other rarity r selects 21 + (r - 1), so rarity 3
			// gives 23.
			short sindex = (DataBaseUnit.searchIDInfo( targetID ).m_rarity==8)?(short)45:(short)(21+(DataBaseUnit.searchIDInfo( targetID ).m_rarity-1));
			obj.m_label_anim.anim.ChangeSeq(  sindex );
			
			// The period text is built from the year, month and day of this converted end time.
			System.DateTime date = RecipesListObject.convertTime(slbInfo.m_end_time);
			
			// Name and second line go through resizeTextObject; the period and count texts are
			// created directly.
			textObj = RecipesListObject.resizeTextObject( new IRes_TextObject( new Vector3(  146.5f, 16f, 0f ), new Vector3( 1f, 1f, 1f), 0f, DataBaseUnit.searchIDInfo( targetID ).m_name,  new Color(1f,1f,1f,1f), new Vector2(9f,9f), TextAnchor.UpperLeft ) );
			obj.m_textObj.Add( textObj );
			
			textObj = RecipesListObject.resizeTextObject( new IRes_TextObject( new Vector3(  146.5f, 40f, 0f ), new Vector3( 1f, 1f, 1f), 0f, DataBaseUnit.searchIDInfo( targetID ).m_weaponName, new Color(1f,1f,1f,1f), new Vector2(9f,9f), TextAnchor.UpperLeft ) );
			obj.m_textObj.Add( textObj );
			
			textObj = new IRes_TextObject( new Vector3(   146.5f, 64f, 0f ), new Vector3( 1f, 1f, 1f), 0f,RecipesListObject.getPeriod(date.Year,date.Month,date.Day), new Color(1f,1f,1f,1f), new Vector2(9f,9f), TextAnchor.UpperLeft );
			obj.m_textObj.Add( textObj );
			
			textObj = new IRes_TextObject( new Vector3(   50f, 86f, 0f ), new Vector3( 1f, 1f, 1f), 0f, obj.m_slbNum.m_practicable.ToString(), new Color(1f,1f,1f,1f), new Vector2(8f,8f), TextAnchor.UpperCenter );
			obj.m_textObj.Add( textObj );
			
			// Example: slots with counts {2, 0, 1} and nonzero IDs place three copies at j = 0, 1,
			// 2, so x is 15, 91.5 and 168; the first two read count entry 0 and the third reads
			// entry 1.
			for( int i=0; i<slbInfo.m_id_list.Count; ++i )
			{
				// A zero ID ends the recipe; no later slot is read.
				if( slbInfo.m_id_list[i]==0 ) { break; }
				for( int k=0; k<slbInfo.m_num_list[i]; ++k )
				{
					thumb	= ThumbnailObject.createObject( GameParameter.createUnitThumbnailPath(slbInfo.m_id_list[i],false), false );
					
					
					thumb.setImageSize( thumbSize, thumbSize );
					thumb.m_pos	= new UnityEngine.Vector2( (float)(j*76.5f)+15f, 135f+addHeight );
					
					thumb.addLvIcon( slbInfo.m_lv_list[i] );
					
					obj.m_thumbnailObjMate.Add( thumb );
					obj.m_id_list.Add( slbInfo.m_id_list[i] );
					
					// The owned/needed text uses the material index m, not j, so every copy of one
					// material shows the same count pair. m counts only the slots that ask for
					// some, as m_meetNum and m_Num hold one entry for each of those.
					textObj = new IRes_TextObject( new Vector3(   (float)(j*76.5f)+50f, 214f, 0f ), new Vector3( 1f, 1f, 1f), 0f, obj.m_slbNum.m_meetNum[m].ToString()+"/"+obj.m_slbNum.m_Num[m].ToString(), new Color(1f,1f,1f,1f), new Vector2(8f,8f), TextAnchor.UpperCenter );
					obj.m_textObj.Add( textObj );
					
					// Count background for the copy, at the text's x and 6 units below its y of
					// 214.
					obj.m_num_anim.Add( new IRes_AnimeObject( new Vector3( (float)(j*76.5f)+50f, 220f, 0f ), new Vector3(1f,1f,1f), 0f, "menu/data/anim/recipe.bytes", new Color(1f,1f,1f,1f), 8, 1f, true ) );
					
					j++;
				}
				// A slot with count zero places no copy and does not advance m.
				if( slbInfo.m_num_list[i]!=0 ) { ++m; }
			}
		}
		else
		if( targetID > 40000000 &&
			targetID < 50000000 )	//CHARA
		{
			slbInfo	= DataBaseLimitBreak.searchInfo( 1, targetID );
			
			obj.m_thumbnailObjTarget	= ThumbnailObject.createObject( GameParameter.createCharaThumbnailPath(targetID,false,false), false );
			
			if( RecipesListObject.checkRecipesNew(slbInfo.m_start_time) ) { obj.m_new_flag = true; }
			
			

			short sindex = (DataBaseChara.searchIDInfo( targetID ).rarity==8)?(short)45:(short)(21+(DataBaseChara.searchIDInfo( targetID ).rarity-1));
			obj.m_label_anim.anim.ChangeSeq(  sindex );
			
			System.DateTime date = RecipesListObject.convertTime(slbInfo.m_end_time);
			
			textObj = RecipesListObject.resizeTextObject( new IRes_TextObject( new Vector3(  146.5f, 16f, 0f ), new Vector3( 1f, 1f, 1f), 0f, DataBaseChara.searchIDInfo( targetID ).name,  new Color(1f,1f,1f,1f), new Vector2(9f,9f), TextAnchor.UpperLeft ) );
			obj.m_textObj.Add( textObj );
			
			// For characters the second line is the skill text from CharaSkillData.charaSkill,
			// indexed by the character's skil value with column 0.
			textObj = RecipesListObject.resizeTextObject( new IRes_TextObject( new Vector3(  146.5f, 40f, 0f ), new Vector3( 1f, 1f, 1f), 0f, CharaSkillData.charaSkill[ DataBaseChara.searchIDInfo( targetID ).skil,0], new Color(1f,1f,1f,1f), new Vector2(9f,9f), TextAnchor.UpperLeft ) );
			obj.m_textObj.Add( textObj );
			
			textObj = new IRes_TextObject( new Vector3(   146.5f, 64f, 0f ), new Vector3( 1f, 1f, 1f), 0f,RecipesListObject.getPeriod(date.Year,date.Month,date.Day), new Color(1f,1f,1f,1f), new Vector2(9f,9f), TextAnchor.UpperLeft );
			obj.m_textObj.Add( textObj );
			
			textObj = new IRes_TextObject( new Vector3(   50f, 86f, 0f ), new Vector3( 1f, 1f, 1f), 0f, obj.m_slbNum.m_practicable.ToString(), new Color(1f,1f,1f,1f), new Vector2(8f,8f), TextAnchor.UpperCenter );
			obj.m_textObj.Add( textObj );
			
			for( int i=0; i<slbInfo.m_id_list.Count; ++i )
			{
				if( slbInfo.m_id_list[i]==0 ) { break; }
				for( int k=0; k<slbInfo.m_num_list[i]; ++k )
				{
					thumb	= ThumbnailObject.createObject( GameParameter.createCharaThumbnailPath(slbInfo.m_id_list[i],false,false), false );
					thumb.setImageSize( thumbSize, thumbSize );
					thumb.m_pos	= new UnityEngine.Vector2( (float)(j*76.5f)+15f, 135f+addHeight );
					
					thumb.addLvIcon( slbInfo.m_lv_list[i] );
					
					obj.m_thumbnailObjMate.Add( thumb );
					obj.m_id_list.Add( slbInfo.m_id_list[i] );
					
					textObj = new IRes_TextObject( new Vector3(   (float)(j*76.5f)+50f, 214f, 0f ), new Vector3( 1f, 1f, 1f), 0f, obj.m_slbNum.m_meetNum[m].ToString()+"/"+obj.m_slbNum.m_Num[m].ToString(), new Color(1f,1f,1f,1f), new Vector2(8f,8f), TextAnchor.UpperCenter );
					obj.m_textObj.Add( textObj );
					obj.m_num_anim.Add( new IRes_AnimeObject( new Vector3( (float)(j*76.5f)+50f, 220f, 0f ), new Vector3(1f,1f,1f), 0f, "menu/data/anim/recipe.bytes", new Color(1f,1f,1f,1f), 8, 1f, true ) );
					
					j++;
				}
				if( slbInfo.m_num_list[i]!=0 ) { ++m; }
			}
		}
		else
		if( targetID > 20000000 &&
			targetID < 30000000 )	//WAR SHIP
		{
			// Warships use smaller thumbnails and shift every thumbnail down by 19; the material
			// step is 80.5 instead of 76.5.
			thumbSize	= 37.5f;
			addHeight	= 19f;
			
			slbInfo	= DataBaseLimitBreak.searchInfo( 2, targetID );
			
			// The second argument to ThumbnailObject.createObject is true only for warship
			// thumbnails.
			obj.m_thumbnailObjTarget	= ThumbnailObject.createObject( GameParameter.createShipThumbnailPath(targetID,false), true );
			
			if( RecipesListObject.checkRecipesNew(slbInfo.m_start_time) ) { obj.m_new_flag = true; }
			
			short sindex = (DataBaseWarShip.searchIDInfo( targetID ).m_rarity==8)?(short)45:(short)(21+(DataBaseWarShip.searchIDInfo( targetID ).m_rarity-1));
			obj.m_label_anim.anim.ChangeSeq(  sindex );
			
			System.DateTime date = RecipesListObject.convertTime(slbInfo.m_end_time);
			// Moved together with the practicable count text below, which sits at the same x of
			// 53.5.
			obj.m_practicable_anim.pos	= new IRes.Math.Vector3(53.5f,80f,0f);
			
			textObj = RecipesListObject.resizeTextObject( new IRes_TextObject( new Vector3(  146.5f, 16f, 0f ), new Vector3( 1f, 1f, 1f), 0f, DataBaseWarShip.searchIDInfo( targetID ).m_name,  new Color(1f,1f,1f,1f), new Vector2(9f,9f), TextAnchor.UpperLeft ) );
			obj.m_textObj.Add( textObj );
			
			textObj = RecipesListObject.resizeTextObject( new IRes_TextObject( new Vector3(  146.5f, 40f, 0f ), new Vector3( 1f, 1f, 1f), 0f, DataBaseWarShip.searchIDInfo( targetID ).m_weaponName, new Color(1f,1f,1f,1f), new Vector2(9f,9f), TextAnchor.UpperLeft ) );
			obj.m_textObj.Add( textObj );
			
			textObj = new IRes_TextObject( new Vector3(   146.5f, 64f, 0f ), new Vector3( 1f, 1f, 1f), 0f,RecipesListObject.getPeriod(date.Year,date.Month,date.Day), new Color(1f,1f,1f,1f), new Vector2(9f,9f), TextAnchor.UpperLeft );
			obj.m_textObj.Add( textObj );
			
			textObj = new IRes_TextObject( new Vector3(   53.5f, 74f, 0f ), new Vector3( 1f, 1f, 1f), 0f, obj.m_slbNum.m_practicable.ToString(), new Color(1f,1f,1f,1f), new Vector2(8f,8f), TextAnchor.UpperCenter );
			obj.m_textObj.Add( textObj );
			
			for( int i=0; i<slbInfo.m_id_list.Count; ++i )
			{
				if( slbInfo.m_id_list[i]==0 ) { break; }
				for( int k=0; k<slbInfo.m_num_list[i]; ++k )
				{
					thumb	= ThumbnailObject.createObject( GameParameter.createShipThumbnailPath(slbInfo.m_id_list[i],false), true );
					
					thumb.setImageSize( thumbSize, thumbSize );
					// With the 80.5 step, copies sit at x 15, 95.5, 176 and so on, at y 154.
					thumb.m_pos	= new UnityEngine.Vector2( (float)(j*80.5f)+15f, 135f+addHeight );
					
					thumb.addLvIcon( slbInfo.m_lv_list[i] );
					
					obj.m_thumbnailObjMate.Add( thumb );
					obj.m_id_list.Add( slbInfo.m_id_list[i] );
					
					// Count text at y 199 and its background at 205, both shifted right to x +
					// 53.5.
					textObj = new IRes_TextObject( new Vector3(   (float)(j*80.5f)+53.5f, 199f, 0f ), new Vector3( 1f, 1f, 1f), 0f, obj.m_slbNum.m_meetNum[m].ToString()+"/"+obj.m_slbNum.m_Num[m].ToString(), new Color(1f,1f,1f,1f), new Vector2(8f,8f), TextAnchor.UpperCenter );
					obj.m_textObj.Add( textObj );
					
					obj.m_num_anim.Add( new IRes_AnimeObject( new Vector3( (float)(j*80.5f)+53.5f, 205f, 0f ), new Vector3(1f,1f,1f), 0f, "menu/data/anim/recipe.bytes", new Color(1f,1f,1f,1f), 8, 1f, true ) );
					
					j++;
				}
				if( slbInfo.m_num_list[i]!=0 ) { ++m; }
			}
		}
		
		// Runs after the branches, so all three target types get the same sequence switch.
		if( obj.m_slbNum.m_practicable > 0 )
		{
			obj.m_practicable_anim.anim.ChangeSeq(  7 );
		}
		
		// Sized after the branches because thumbSize and addHeight depend on the branch; a warship
		// target lands at y 29, others at y 10.
		obj.m_thumbnailObjTarget.setImageSize( thumbSize, thumbSize );
		obj.m_thumbnailObjTarget.m_pos	= new UnityEngine.Vector2( 16f, 10f+addHeight );
		

		
		obj.m_id	= targetID;

		
		// The frame is cleared, its scroll reset, and this object's listMain/listDraw pair
		// registered as its single callback object.
		obj.m_dataFrame.clear();
		
		obj.m_dataFrame.m_scroll = new Vector3(0f,0f,0f);
		
		obj.m_dataFrame.addObject(new IResCallBackObject(obj.listMain,obj.listDraw));
		
		// Placed at the same (40, 110) as m_superlimitbreak; _main replaces this position every
		// frame with m_base_anim's.
		obj.m_dataFrame.m_pos     = new Vector3(  40f, 110f, 0f );
		// The size equals the maximum size and both scroll bars are hidden; the frame color has
		// zero alpha.
		obj.m_dataFrame.WidthMax  = 635f;
		obj.m_dataFrame.HeightMax = 240f;
		obj.m_dataFrame.Width     = 635f;     
		obj.m_dataFrame.Height    = 240f;
		obj.m_dataFrame.drawScrollBerWidth = false;
		obj.m_dataFrame.drawScrollBerHeight = false;
		obj.m_dataFrame.m_frameColor = new Color( 0.5f, 0.5f, 0.5f, 0f );
		
		for( int i=0; i<slbInfo.m_id_list.Count; ++i )
		{
			if( slbInfo.m_id_list[i]==0 ) { break; }
		}
		
		return obj;
	}
	
	/// <summary>
	/// Called through m_dataFrame's callback during _main; it returns 0 on every path.
	/// </summary>
	public int			listMain( IResInput input )
	{
		// Vertical scrolling is unlocked only while the input lies inside the frame area.
		if( m_dataFrame.isArea(input) )
		{
			m_dataFrame.scroll_lock_y( false );
		}
		else
		{
			m_dataFrame.scroll_lock_y( true );
		}
		
		// A touch-up on the target or the practicable area starts the exit slide only when at
		// least one break is practicable; otherwise nothing happens.
		if( m_thumbnailObjTarget.isTouchUp(input) ||
			m_practicable_touch.isTouchUp(input) )
		{
			if( m_slbNum.m_practicable > 0 )
			{
				m_base_move.end	= false;
				m_base_move.mode = 1;
				m_end_tap = true;
			
				IResSceneManager.m_soundManager.playSe( GameParameter.createSePath(1), 0 );
				
				// Returning here skips the long press checks for this frame.
				return 0;
			}
		}
		
		
		// Long presses open a detail view whose data type is chosen by the same ID ranges as
		// createObject, passing the ID as a string.
		if( m_thumbnailObjTarget.isLongTouchUp(input,20) )
		{
			
			if( m_id > 30000000 &&
				m_id < 40000000 )	//UNIT
			{
				MenuScene.m_instance.addGGeneObject( new DetaileTest3_ID(	new UnityEngine.Vector3(0f,0f,0f),
												DetaileObject3.START.SLIDE_RIGHT,
																			DetaileObject3.DATATYPE.ID_UNIT,
																			m_id.ToString(),
																			DetaileObject3.UP_BUTTON.END,
																			DetaileObject3.CENTER_BUTTON.DECIDE,
																			null,
																			null,
																			null,
																			0,
																			1,
																			0,
																			0,
																			false,
																			true,
																			true ) );
			
				IResSceneManager.m_soundManager.playSe( GameParameter.createSePath(1), 0 );
			}
			else
			if( m_id > 40000000 &&
				m_id < 50000000 )	//CHARA
			{
				MenuScene.m_instance.addGGeneObject( new DetaileTest3_ID(	new UnityEngine.Vector3(0f,0f,0f),
												DetaileObject3.START.SLIDE_RIGHT,
																			DetaileObject3.DATATYPE.ID_CHARA,
																			m_id.ToString(),
																			DetaileObject3.UP_BUTTON.END,
																			DetaileObject3.CENTER_BUTTON.DECIDE,
																			null,
																			null,
																			null,
																			0,
																			1,
																			0,
																			0,
																			false,
																			true,
																			true ) );
			
				IResSceneManager.m_soundManager.playSe( GameParameter.createSePath(1), 0 );
			}
			else
			if( m_id > 20000000 &&
				m_id < 30000000 )	//WAR SHIP
			{
				MenuScene.m_instance.addGGeneObject( new DetaileTest3_ID(	new UnityEngine.Vector3(0f,0f,0f),
												DetaileObject3.START.SLIDE_RIGHT,
																			DetaileObject3.DATATYPE.ID_WARSHIP,
																			m_id.ToString(),
																			DetaileObject3.UP_BUTTON.END,
																			DetaileObject3.CENTER_BUTTON.DECIDE,
																			null,
																			null,
																			null,
																			0,
																			1,
																			0,
																			0,
																			false,
																			true,
																			true ) );
			
				IResSceneManager.m_soundManager.playSe( GameParameter.createSePath(1), 0 );
			}
		}
		
		// Index i is valid for m_id_list because both lists gain one entry per placed copy.
		for( int i=0; i<m_thumbnailObjMate.Count; ++i )
		{
			if( m_thumbnailObjMate[i].isLongTouchUp( input,20 ) )
			{
				if( m_id_list[i] > 30000000 &&
					m_id_list[i] < 40000000 )	//UNIT
				{
					MenuScene.m_instance.addGGeneObject( new DetaileTest3_ID(	new UnityEngine.Vector3(0f,0f,0f),
													DetaileObject3.START.SLIDE_RIGHT,
													DetaileObject3.DATATYPE.ID_UNIT,
													m_id_list[i].ToString(),
													DetaileObject3.UP_BUTTON.END,
													DetaileObject3.CENTER_BUTTON.DECIDE,
													null,
													null,
													null,
													0,
													1,
													0,
													0,
													false,
													true,
													true ) );
			
					IResSceneManager.m_soundManager.playSe( GameParameter.createSePath(1), 0 );
				}
				else
				if( m_id_list[i] > 40000000 &&
					m_id_list[i] < 50000000 )	//CHARA
				{
					MenuScene.m_instance.addGGeneObject( new DetaileTest3_ID(	new UnityEngine.Vector3(0f,0f,0f),
													DetaileObject3.START.SLIDE_RIGHT,
													DetaileObject3.DATATYPE.ID_CHARA,
													m_id_list[i].ToString(),
													DetaileObject3.UP_BUTTON.END,
													DetaileObject3.CENTER_BUTTON.DECIDE,
													null,
													null,
													null,
													0,
													1,
													0,
													0,
													false,
													true,
													true ) );
			
					IResSceneManager.m_soundManager.playSe( GameParameter.createSePath(1), 0 );
				}
				else
				if( m_id_list[i] > 20000000 &&
					m_id_list[i] < 30000000 )	//WAR SHIP
				{
					MenuScene.m_instance.addGGeneObject( new DetaileTest3_ID(	new UnityEngine.Vector3(0f,0f,0f),
													DetaileObject3.START.SLIDE_RIGHT,
													DetaileObject3.DATATYPE.ID_WARSHIP,
													m_id_list[i].ToString(),
													DetaileObject3.UP_BUTTON.END,
													DetaileObject3.CENTER_BUTTON.DECIDE,
													null,
													null,
													null,
													0,
													1,
													0,
													0,
													false,
													true,
													true ) );
			
					IResSceneManager.m_soundManager.playSe( GameParameter.createSePath(1), 0 );
				}
			}
		}
		
		
		return 0;
	}
	
	/// <summary>
	/// Drawn back to front: practicable and label, target thumbnail with its icon, material
	/// thumbnails with icons, count backgrounds, all texts over them, the new mark, then the arrow.
	/// </summary>
	public void			listDraw( Vector3 scroll )
	{
		m_practicable_anim.draw();

		m_label_anim.draw();
		
		m_thumbnailObjTarget.draw();
		m_thumbnailObjTarget.drawIcon();
		
		for( int i=0; i<m_thumbnailObjMate.Count; ++i )
		{
			m_thumbnailObjMate[i].draw();
			m_thumbnailObjMate[i].drawIcon();
		}
		
		
		for( int i=0; i<m_num_anim.Count; ++i )
		{
			m_num_anim[i].draw();
		}
		
		for( int i=0; i<m_textObj.Count; ++i )
		{
			m_textObj[i].draw();
		}
		
		if( m_new_flag ) { m_new_anim.draw(); }
		
		m_arrow_anim.draw();
		
		
	}
}
