/*
 * Shows a two-button choice panel that slides in and lets the player pick one of the buttons or
 * close the panel. The choice is reported through the callback as 0, 1, or -1 if the panel was
 * closed. _main only reads touches and raises a button flag. _updateNomralAnime then plays that
 * button's effect to its end, records index and text, and starts the return animation, after which
 * endFunc hands index to the callback. Every visible part hangs from ListCallSave, so moving it
 * with lc_anime moves the whole panel, and _init must run before _main or _draw because it creates
 * lc_anime and close.
 */
using UnityEngine;

using IRes;
using IRes.Math;

using Vector3 = IRes.Math.Vector3;
using Vector2 = UnityEngine.Vector2;

public class ListCallSaveObject:GGeneObjectInterface
{
	public delegate void setup(int id);
	/// <summary>
	/// Receives index in endFunc; when it is null the result is dropped.
	/// </summary>
	protected setup callback;
	/// <summary>
	/// Set on touch-up and cleared when that button's effect finishes; while a flag is true its
	/// effect is advanced and drawn.
	/// </summary>
	public bool lc_button_01_flag = false;
	public bool lc_button_02_flag = false;
	private CloseButtonObject close = null;
	
	public IRes_TransAnimeObject lc_anime;
	
	public IRes_Object ListCallSave	= new IRes_Object(new Vector3(0.0f,0.0f,0.0f),new Vector3(1.0f,1.0f,1.0f),0);
	
	public IRes_AnimeObject lc_base	= new IRes_AnimeObject(new Vector3(0.0f,0.0f,0.0f),new Vector3(1.0f,1.0f,1.0f),0,"menu/data/anim/hensei2.bytes",Color.white,30,1,true);
	public IRes_AnimeObject lc_title  = new IRes_AnimeObject(new Vector3(165.0f,85.0f,0.0f),new Vector3(1.0f,1.0f,1.0f),0,"menu/data/anim/hensei2.bytes",Color.white,61,1,true);
	public IRes_AnimeObject lc_button_01 = new IRes_AnimeObject(new Vector3(190.0f,200.0f,0.0f),new Vector3(1.0f,1.0f,1.0f),0,"menu/data/anim/hensei2.bytes",Color.white,46,1,true);
	public IRes_AnimeObject lc_button_02 = new IRes_AnimeObject(new Vector3(380.0f,200.0f,0.0f),new Vector3(1.0f,1.0f,1.0f),0,"menu/data/anim/hensei2.bytes",Color.white,46,1,true);
	public IRes_AnimeObject lc_button_01_text = new IRes_AnimeObject(new Vector3(50.0f,10.0f,0.0f),new Vector3(1.0f,1.0f,1.0f),0,"menu/data/anim/hensei2.bytes",Color.white,65,1,true);
	public IRes_AnimeObject lc_button_02_text= new IRes_AnimeObject(new Vector3(50.0f,10.0f,0.0f),new Vector3(1.0f,1.0f,1.0f),0,"menu/data/anim/hensei2.bytes",Color.white,66,1,true);
	
	
	public IRes_AnimeObject lc_button_02_effect   = new IRes_AnimeObject(new Vector3(0.0f,0.0f,0.0f),new Vector3(1.0f,1.0f,1.0f),0,"menu/data/anim/hensei2.bytes",Color.white,47,GameParameter.button_effect_speed,true);
	public IRes_AnimeObject lc_button_01_effect   = new IRes_AnimeObject(new Vector3(0.0f,0.0f,0.0f),new Vector3(1.0f,1.0f,1.0f),0,"menu/data/anim/hensei2.bytes",Color.white,47,GameParameter.button_effect_speed,true);
	
	/// <summary>
	/// The touch area is a six-point outline spanning 0 to 140 by 0 to 40, relative to the button
	/// it is parented to in _init.
	/// </summary>
	public IRes_UnityTouchState lc_button_02_touch= new IRes_UnityTouchState(new Vector3(0.0f,0.0f,0.0f),new Vector3(1.0f,1.0f,1.0f),0,new Vector2(70.0f,20.0f),-1,
	                                                                         new Vector2(10.0f, 0.0f),new Vector2(130.0f, 0.0f),new Vector2(140.0f,20.0f),
	                                                                         new Vector2(130.0f,40.0f),new Vector2(10.0f,40.0f),new Vector2(0.0f,20.0f));
	
	public IRes_UnityTouchState lc_button_01_touch= new IRes_UnityTouchState(new Vector3(0.0f,0.0f,0.0f),new Vector3(1.0f,1.0f,1.0f),0,new Vector2(70.0f,20.0f),-1,
	                                                                         new Vector2(10.0f, 0.0f),new Vector2(130.0f, 0.0f),new Vector2(140.0f,20.0f),
	                                                                         new Vector2(130.0f,40.0f),new Vector2(10.0f,40.0f),new Vector2(0.0f,20.0f));
	
	
	/// <summary>
	/// Set only when a choice completes; nothing in this class reads it.
	/// </summary>
	protected string endtext=string.Empty;
	/// <summary>
	/// Stays -1 unless a button's effect finishes, so leaving through the close button reports -1.
	/// </summary>
	protected int index=-1;
	public ListCallSaveObject(setup s)
	{
		callback=s;
	}
	
	public override void endFunc ()
	{

		if(callback!=null)
		{
			callback(index);
		}
	}
	public override void _init ()
	{
		// Each child's position follows its root, so the slide animation applied to ListCallSave
		// carries every part of the panel.
		lc_base.root=ListCallSave;
		lc_title.root=lc_base;
		
		lc_button_01.root=lc_base;
		lc_button_02.root=lc_base;
		
		lc_button_01_text.root=lc_button_01;
		lc_button_02_text.root=lc_button_02;
		
		lc_button_02_effect.root=lc_button_02;
		lc_button_01_effect.root=lc_button_01;
		
		lc_button_02_touch.root=lc_button_02;
		lc_button_01_touch.root=lc_button_01;
		
		
		IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1),0);
		


		
		// Two keyframes at times 0 and 20 move ListCallSave between x=720 and x=0; which way it
		// runs depends on the mode set by the *AnimeStartFunc overrides.
		lc_anime =new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal,GameParameter.move_speed,ListCallSave,0,new float[]{0.0f,20.0f},new UnityEngine.Vector3[]{new UnityEngine.Vector3(720.0f,0.0f,0.0f),new UnityEngine.Vector3(000.0f,0.0f,0.0f)});
		// Closing skips the button effects and starts the return animation directly, leaving index
		// at -1.
		close = CloseButtonObject.createObject(()=>
		{
			_returnAnimeStartFunc();
		});
		close.CloseButton.root = ListCallSave;
		close.CloseButton.pos.set(547.0f,70.0f,0.0f);
		close.CloseButton.scale.set(0.75f,0.75f,0.0f);	
		
	}
	
	public override bool _isNormalAnime ()
	{
		bool a=true;
		// == binds tighter than ||, so this is true whenever either flag is set.
		return lc_button_01_flag||lc_button_02_flag==a;
	}
	
	
	public override void _main (IResInput input)
	{
		lc_base.main();
		lc_title.main();
		lc_button_01.main();
		lc_button_02.main();
		
		lc_button_01_text.main();
		lc_button_02_text.main();
		
		close.main(input);
		// While the close button's effect plays, button touches are ignored, so a close and a
		// choice cannot start together.
		if(close.isEffect())return;
		
		// Both buttons are checked in the same frame, so both flags can be set at once.
		if(lc_button_02_touch.isTouchUp(input))
		{
			lc_button_02_flag=true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4),0);
		}
		
		if(lc_button_01_touch.isTouchUp(input))
		{
			lc_button_01_flag=true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4),0);
		}	
		
	}


	
	public override void _draw ()
	{
		lc_base.draw();
		lc_title.draw();
		lc_button_01.draw();
		lc_button_02.draw();
		
		lc_button_01_text.draw();
		lc_button_02_text.draw();
		
		// Effects are drawn only while their flag is set, from touch-up until _updateNomralAnime
		// sees them end.
		if(lc_button_02_flag)
		{
			lc_button_02_effect.draw();
		}
		
		if(lc_button_01_flag)
		{
			lc_button_01_effect.draw();
		}
		
		close.draw();
	}

	public override void _updateNomralAnime ()
	{
		if(lc_button_01_flag)
		{
			lc_button_01_effect.main();
			
			if(lc_button_01_effect.isEnd())
			{
				// Reset so the effect starts again from its first frame if it is shown again.
				lc_button_01_effect.reset();
				lc_button_01_flag=false;
				
				// If both effects end in the same update, the second block runs later and index
				// ends at 1.
				index = 0;
				_returnAnimeStartFunc();	
				endtext = "保存する編成リストを選んでください\n(リストに保存されただけのユニットは\n編成扱いになりません)";
			}
		}
		
		if(lc_button_02_flag)
		{
			lc_button_02_effect.main();
			
			if(lc_button_02_effect.isEnd())
			{
				lc_button_02_effect.reset();
				lc_button_02_flag=false;
					
				index=1;
				_returnAnimeStartFunc();
				endtext = "呼び出したい編成リストを選んでください\n他の部隊で使用中のユニットがいる場合\n呼び出せません。";
			}
		}

	}
	
	
	public override bool _isInOutAnimetionEnd ()
	{
		bool a=true;
		return lc_anime.isEnd()==a;
	}
	public override void _inOutAnimetion ()
	{
		lc_anime.update();
	}
	public override void _addSceneAnimeStartFunc ()
	{
		base._addSceneAnimeStartFunc();			
		// Clearing end makes _isInOutAnimetionEnd report false until this run completes; return
		// and add-scene use mode 1, start and restore use mode 0.
		lc_anime.end =false;
		lc_anime.mode=1;
	}
	public override void _restoreAnimeStartFunc ()
	{	
		base._restoreAnimeStartFunc();
		lc_anime.end =false;
		lc_anime.mode=0;
	}
	public override void _returnAnimeStartFunc ()
	{		
		base._returnAnimeStartFunc();
		lc_anime.end =false;
		lc_anime.mode=1;
	}
	public override void _startAnimeStartFunc ()
	{		
		base._startAnimeStartFunc();		
		lc_anime.end =false;
		lc_anime.mode=0;
	}
	public override int getDrawState ()
	{
		return 16;
	}
	
	public override string getGuidanceText()
	{	
		return "「保存」「呼出」どちらか選んでください。";
	}
}
