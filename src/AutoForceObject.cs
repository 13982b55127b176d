/*
 * Runs a menu panel with six choice buttons that report the chosen index through a callback and
 * then show a confirmation popup. _init links every sprite, effect and touch area into a tree
 * rooted at AutoForce and builds af_anime, a two-key transition on that root. Each frame _main
 * reads touches and sets a per-button flag. While a flag is set, _updateNomralAnime plays that
 * button's effect; when the effect ends it stores index and endtext and starts the return
 * animation. endFunc later passes index to the callback and, when index is not -1, shows endtext
 * in a popup.
 */
using System.Xml.Serialization;
using IRes;
using IRes.Math;
using UnityEngine.UI;
using static IResFontSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using Vector3 = IRes.Math.Vector3;
using Vector2 = UnityEngine.Vector2;

public class AutoForceObject : GGeneObjectInterface
{
	/// <summary>
	/// Per-button state: set on touch-up in _main, cleared in _updateNomralAnime when the button's
	/// effect finishes. While set, _draw shows the effect and _isNormalAnime returns true.
	/// </summary>
	public bool af_button_01_flag = false;
	public bool af_button_03_flag = false;
	public bool af_button_05_flag = false;
	public bool af_button_02_flag = false;
	public bool af_button_04_flag = false;
	public bool af_button_06_flag = false;
	/// <summary>
	/// Created in _init, so _main and _draw need _init to have run first.
	/// </summary>
	private CloseButtonObject close;
	/// <summary>
	/// Receives the chosen index (0 to 5), or -1 when the panel closes with no button chosen; may
	/// be null.
	/// </summary>
	protected setup callback = null;
	public delegate void setup(int id);

	/// <summary>
	/// Root of the whole tree; af_anime and the close button are both attached to it.
	/// </summary>
	public IRes_Object AutoForce = new IRes_Object(new Vector3(0.0f, 0.0f, 0.0f),new Vector3(1.0f,1.0f,1.0f),0f);
	public IRes_AnimeObject af_base = new IRes_AnimeObject(new Vector3(0.0f, 0.0f, 0.0f),new Vector3(1.0f,1.0f,1.0f),0f,"menu/data/anim/hensei2.bytes",new Color(1.0f,1.0f,1.0f,1.0f),30,1.0f,true);
	public IRes_AnimeObject af_button_03 = new IRes_AnimeObject(new Vector3(190.0f, 200.0f, 0.0f),new Vector3(1.0f,1.0f,1.0f),0f,"menu/data/anim/hensei2.bytes",new Color(1.0f,1.0f,1.0f,1.0f),46,1.0f,true);
	public IRes_AnimeObject af_button_05 = new IRes_AnimeObject(new Vector3(190.0f, 270.0f, 0.0f),new Vector3(1.0f,1.0f,1.0f),0f,"menu/data/anim/hensei2.bytes",new Color(1.0f,1.0f,1.0f,1.0f),46,1.0f,true);
	public IRes_AnimeObject af_button_04 = new IRes_AnimeObject(new Vector3(380.0f, 200.0f, 0.0f),new Vector3(1.0f,1.0f,1.0f),0f,"menu/data/anim/hensei2.bytes",new Color(1.0f,1.0f,1.0f,1.0f),46,1.0f,true);
	public IRes_AnimeObject af_button_06 = new IRes_AnimeObject(new Vector3(380.0f, 270.0f, 0.0f),new Vector3(1.0f,1.0f,1.0f),0f,"menu/data/anim/hensei2.bytes",new Color(1.0f,1.0f,1.0f,1.0f),46,1.0f,true);
	public IRes_AnimeObject af_title = new IRes_AnimeObject(new Vector3(165.0f, 85.0f, 0.0f),new Vector3(1.0f,1.0f,1.0f),0f,"menu/data/anim/hensei2.bytes",new Color(1.0f,1.0f,1.0f,1.0f),33,1.0f,true);
	/// <summary>
	/// The buttons form two columns at x 190 and 380 and three rows at y 130, 200 and 270, pairing
	/// 01/02, 03/04 and 05/06 row by row.
	/// </summary>
	public IRes_AnimeObject af_button_01 = new IRes_AnimeObject(new Vector3(190.0f, 130.0f, 0.0f),new Vector3(1.0f,1.0f,1.0f),0f,"menu/data/anim/hensei2.bytes",new Color(1.0f,1.0f,1.0f,1.0f),46,1.0f,true);
	public IRes_AnimeObject af_button_02 = new IRes_AnimeObject(new Vector3(380.0f, 130.0f, 0.0f),new Vector3(1.0f,1.0f,1.0f),0f,"menu/data/anim/hensei2.bytes",new Color(1.0f,1.0f,1.0f,1.0f),46,1.0f,true);
	/// <summary>
	/// Each text object is parented to its button in _init, so this position is set under that
	/// button.
	/// </summary>
	public IRes_AnimeObject af_button_01_text = new IRes_AnimeObject(new Vector3(35.0f, 10.0f, 0.0f),new Vector3(1.0f,1.0f,1.0f),0f,"menu/data/anim/hensei2.bytes",new Color(1.0f,1.0f,1.0f,1.0f),34,1.0f,true);
	public IRes_AnimeObject af_button_05_text = new IRes_AnimeObject(new Vector3(30.0f, 10.0f, 0.0f),new Vector3(1.0f,1.0f,1.0f),0f,"menu/data/anim/hensei2.bytes",new Color(1.0f,1.0f,1.0f,1.0f),38,1.0f,true);
	public IRes_AnimeObject af_button_04_text = new IRes_AnimeObject(new Vector3(25.0f, 10.0f, 0.0f),new Vector3(1.0f,1.0f,1.0f),0f,"menu/data/anim/hensei2.bytes",new Color(1.0f,1.0f,1.0f,1.0f),37,1.0f,true);
	public IRes_AnimeObject af_button_03_text = new IRes_AnimeObject(new Vector3(35.0f, 10.0f, 0.0f),new Vector3(1.0f,1.0f,1.0f),0f,"menu/data/anim/hensei2.bytes",new Color(1.0f,1.0f,1.0f,1.0f),36,1.0f,true);
	public IRes_AnimeObject af_button_02_text = new IRes_AnimeObject(new Vector3(30.0f, 10.0f, 0.0f),new Vector3(1.0f,1.0f,1.0f),0f,"menu/data/anim/hensei2.bytes",new Color(1.0f,1.0f,1.0f,1.0f),35,1.0f,true);
	public IRes_AnimeObject af_button_06_text = new IRes_AnimeObject(new Vector3(30.0f, 10.0f, 0.0f),new Vector3(1.0f,1.0f,1.0f),0f,"menu/data/anim/hensei2.bytes",new Color(1.0f,1.0f,1.0f,1.0f),39,1.0f,true);
	/// <summary>
	/// Effects sit at the button origin and run at GameParameter.button_effect_speed. _main does
	/// not update them; only _updateNomralAnime advances one, and only while its flag is set.
	/// </summary>
	public IRes_AnimeObject af_button_05_effect = new IRes_AnimeObject(new Vector3(0.0f, 0.0f, 0.0f),new Vector3(1.0f,1.0f,1.0f),0f,"menu/data/anim/hensei2.bytes",new Color(1.0f,1.0f,1.0f,1.0f),47,GameParameter.button_effect_speed,true);
	public IRes_AnimeObject af_button_06_effect = new IRes_AnimeObject(new Vector3(0.0f, 0.0f, 0.0f),new Vector3(1.0f,1.0f,1.0f),0f,"menu/data/anim/hensei2.bytes",new Color(1.0f,1.0f,1.0f,1.0f),47,GameParameter.button_effect_speed,true);
	public IRes_AnimeObject af_button_03_effect = new IRes_AnimeObject(new Vector3(0.0f, 0.0f, 0.0f),new Vector3(1.0f,1.0f,1.0f),0f,"menu/data/anim/hensei2.bytes",new Color(1.0f,1.0f,1.0f,1.0f),47,GameParameter.button_effect_speed,true);
	public IRes_AnimeObject af_button_02_effect = new IRes_AnimeObject(new Vector3(0.0f, 0.0f, 0.0f),new Vector3(1.0f,1.0f,1.0f),0f,"menu/data/anim/hensei2.bytes",new Color(1.0f,1.0f,1.0f,1.0f),47,GameParameter.button_effect_speed,true);
	public IRes_AnimeObject af_button_01_effect = new IRes_AnimeObject(new Vector3(0.0f, 0.0f, 0.0f),new Vector3(1.0f,1.0f,1.0f),0f,"menu/data/anim/hensei2.bytes",new Color(1.0f,1.0f,1.0f,1.0f),47,GameParameter.button_effect_speed,true);
	public IRes_AnimeObject af_button_04_effect = new IRes_AnimeObject(new Vector3(0.0f, 0.0f, 0.0f),new Vector3(1.0f,1.0f,1.0f),0f,"menu/data/anim/hensei2.bytes",new Color(1.0f,1.0f,1.0f,1.0f),47,GameParameter.button_effect_speed,true);
	/// <summary>
	/// Every touch area uses the same six-point outline, spanning 0 to 140 across and 0 to 40 down,
	/// with pointed left and right ends at y 20.
	/// </summary>
	public IRes_UnityTouchState af_button_02_touch = new IRes_UnityTouchState(new Vector3(0.0f, 0.0f, 0.0f),new Vector3(1.0f,1.0f,1.0f),0f,new Vector2(70.0f, 20.0f),-1,new Vector2[]{new Vector2(10.0f, 0.0f),new Vector2(130.0f, 0.0f),new Vector2(140.0f, 20.0f),new Vector2(130.0f, 40.0f),new Vector2(10.0f, 40.0f),new Vector2(0.0f, 20.0f)});
	public IRes_UnityTouchState af_button_01_touch = new IRes_UnityTouchState(new Vector3(0.0f, 0.0f, 0.0f),new Vector3(1.0f,1.0f,1.0f),0f,new Vector2(70.0f, 20.0f),-1,new Vector2[]{new Vector2(10.0f, 0.0f),new Vector2(130.0f, 0.0f),new Vector2(140.0f, 20.0f),new Vector2(130.0f, 40.0f),new Vector2(10.0f, 40.0f),new Vector2(0.0f, 20.0f)});
	public IRes_UnityTouchState af_button_06_touch = new IRes_UnityTouchState(new Vector3(0.0f, 0.0f, 0.0f),new Vector3(1.0f,1.0f,1.0f),0f,new Vector2(70.0f, 20.0f),-1,new Vector2[]{new Vector2(10.0f, 0.0f),new Vector2(130.0f, 0.0f),new Vector2(140.0f, 20.0f),new Vector2(130.0f, 40.0f),new Vector2(10.0f, 40.0f),new Vector2(0.0f, 20.0f)});
	public IRes_UnityTouchState af_button_05_touch = new IRes_UnityTouchState(new Vector3(0.0f, 0.0f, 0.0f),new Vector3(1.0f,1.0f,1.0f),0f,new Vector2(70.0f, 20.0f),-1,new Vector2[]{new Vector2(10.0f, 0.0f),new Vector2(130.0f, 0.0f),new Vector2(140.0f, 20.0f),new Vector2(130.0f, 40.0f),new Vector2(10.0f, 40.0f),new Vector2(0.0f, 20.0f)});
	public IRes_UnityTouchState af_button_04_touch = new IRes_UnityTouchState(new Vector3(0.0f, 0.0f, 0.0f),new Vector3(1.0f,1.0f,1.0f),0f,new Vector2(70.0f, 20.0f),-1,new Vector2[]{new Vector2(10.0f, 0.0f),new Vector2(130.0f, 0.0f),new Vector2(140.0f, 20.0f),new Vector2(130.0f, 40.0f),new Vector2(10.0f, 40.0f),new Vector2(0.0f, 20.0f)});
	public IRes_UnityTouchState af_button_03_touch = new IRes_UnityTouchState(new Vector3(0.0f, 0.0f, 0.0f),new Vector3(1.0f,1.0f,1.0f),0f,new Vector2(70.0f, 20.0f),-1,new Vector2[]{new Vector2(10.0f, 0.0f),new Vector2(130.0f, 0.0f),new Vector2(140.0f, 20.0f),new Vector2(130.0f, 40.0f),new Vector2(10.0f, 40.0f),new Vector2(0.0f, 20.0f)});
	/// <summary>
	/// Empty until an effect finishes. endFunc only shows it when index is not -1.
	/// </summary>
	protected string endtext = string.Empty;
	/// <summary>
	/// -1 means no choice was made. Otherwise it holds the button number minus one, as set in
	/// _updateNomralAnime.
	/// </summary>
	protected int index = -1;
	public IRes_TransAnimeObject af_anime;

	/// <summary>
	/// Only stores the callback. A null callback makes endFunc do nothing at all, including the
	/// popup.
	/// </summary>
	public AutoForceObject(setup s)
	{
		this.callback = s;
	}

	/// <summary>
	/// The callback always runs, with -1 or a choice. The popup follows only for a real choice, so
	/// closing through the close button (index still -1) reports -1 silently.
	/// </summary>
	public override void endFunc()
	{
		if(this.callback != null){
			this.callback(index);

			if(index != -1){
				CautionObjectOk.createAddObject(null,new IResStringData[]{IResStringData.createObject(endtext,1.0f,Color.white)});
			}
		}
	}

	/// <summary>
	/// Sets root links from the outside in: base under AutoForce, buttons and title under base,
	/// then each button's text, effect and touch area under that button. It also builds af_anime
	/// and the close button, which _main and _draw use without null checks.
	/// </summary>
	public override void _init ()
	{	
		this.af_base.root = this.AutoForce;
		
		this.af_button_03.root = this.af_base;
		this.af_button_05.root = this.af_base;
		this.af_button_04.root = this.af_base;
		this.af_button_06.root = this.af_base;
		this.af_title.root = this.af_base;
		this.af_button_01.root = this.af_base;
		this.af_button_02.root = this.af_base;
		
		this.af_button_01_text.root = this.af_button_01;
		this.af_button_05_text.root = this.af_button_05;
		this.af_button_04_text.root = this.af_button_04;
		this.af_button_03_text.root = this.af_button_03;
		this.af_button_02_text.root = this.af_button_02;
		this.af_button_06_text.root = this.af_button_06;
		this.af_button_05_effect.root = this.af_button_05;
		this.af_button_06_effect.root = this.af_button_06;
		this.af_button_03_effect.root = this.af_button_03;
		this.af_button_02_effect.root = this.af_button_02;
		this.af_button_01_effect.root = this.af_button_01;
		this.af_button_04_effect.root = this.af_button_04;
		this.af_button_02_touch.root = this.af_button_02;
		this.af_button_01_touch.root = this.af_button_01;
		this.af_button_06_touch.root = this.af_button_06;
		this.af_button_05_touch.root = this.af_button_05;
		this.af_button_04_touch.root = this.af_button_04;
		this.af_button_03_touch.root = this.af_button_03;
		
		// Plays sound effect 1 each time the panel is initialised; button presses use sound 4.
		IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1),0);

		// Two keys at times 0 and 20 move AutoForce between x 720 and the origin at
		// GameParameter.move_speed. Which direction plays depends on the mode set by the four
		// *AnimeStartFunc overrides.
		this.af_anime = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal
											      ,GameParameter.move_speed
											      ,AutoForce
											      ,0
											      ,new float[]{0f,20f}
											      ,new UnityEngine.Vector3[]{new UnityEngine.Vector3(720f,0f,0f),new UnityEngine.Vector3(0,0,0)});

		// Closing starts the same return animation as a finished choice, but leaves index
		// unchanged.
		this.close = CloseButtonObject.createObject (delegate () {
			this._returnAnimeStartFunc();
		});
		this.close.CloseButton.root = AutoForce;
		// Placed relative to AutoForce, so it moves with the panel during af_anime.
		this.close.CloseButton.pos.set (547, 70, 0);
		this.close.CloseButton.scale.set (0.75f, 0.75f, 0);
	}

	/// <summary>
	/// The == binds tighter than ||, so the last term is just af_button_06_flag. The result is true
	/// while any button flag is set, which keeps effect playback going.
	/// </summary>
	public override bool _isNormalAnime ()
	{	
		bool isEnd = true;
		return af_button_01_flag || af_button_02_flag || af_button_03_flag || af_button_04_flag || af_button_05_flag || af_button_06_flag == isEnd;
	}

	/// <summary>
	/// Updates base, buttons, title and texts each frame with no input, then the close button with
	/// the real input. Touches are read only afterwards.
	/// </summary>
	public override void _main (IResInput input)
	{
		this.af_base.main(null);
		this.af_button_03.main(null);
		this.af_button_05.main(null);
		this.af_button_04.main(null);
		this.af_button_06.main(null);
		this.af_title.main(null);
		this.af_button_01.main(null);
		this.af_button_02.main(null);
		this.af_button_01_text.main(null);
		this.af_button_05_text.main(null);
		this.af_button_04_text.main(null);
		this.af_button_03_text.main(null);
		this.af_button_02_text.main(null);
		this.af_button_06_text.main(null);
		this.close.main (input);
		// While the close button's effect is running, no choice touch is read that frame.
		if(this.close.isEffect())
			return;

		// Checks are independent, so several touch-ups in one frame can set several flags at once.
		// A button whose flag is already set can also be touched again.
		if(af_button_02_touch.isTouchUp(input))
		{			
			this.af_button_02_flag = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4),0);
		}
		if(af_button_01_touch.isTouchUp(input))
		{			
			this.af_button_01_flag = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4),0);
		}
		if(af_button_06_touch.isTouchUp(input))
		{			
			this.af_button_06_flag = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4),0);
		}
		if(af_button_05_touch.isTouchUp(input))
		{			
			this.af_button_05_flag = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4),0);
		}
		if(af_button_04_touch.isTouchUp(input))
		{			
			this.af_button_04_flag = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4),0);
		}
		if(af_button_03_touch.isTouchUp(input))
		{			
			this.af_button_03_flag = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4),0);
		}
	}

	/// <summary>
	/// Fixed order: base, buttons, title, texts, then effects only for flagged buttons, and the
	/// close button last.
	/// </summary>
	public override void _draw ()
	{
		this.af_base.draw();
		this.af_button_03.draw();
		this.af_button_05.draw();
		this.af_button_04.draw();
		this.af_button_06.draw();
		this.af_title.draw();
		this.af_button_01.draw();
		this.af_button_02.draw();
		this.af_button_01_text.draw();
		this.af_button_05_text.draw();
		this.af_button_04_text.draw();
		this.af_button_03_text.draw();
		this.af_button_02_text.draw();
		this.af_button_06_text.draw();

		if(this.af_button_05_flag)
			this.af_button_05_effect.draw();
		if(this.af_button_06_flag)
			this.af_button_06_effect.draw();
		if(this.af_button_03_flag)
			this.af_button_03_effect.draw();
		if(this.af_button_02_flag)
			this.af_button_02_effect.draw();
		if(this.af_button_01_flag)
			this.af_button_01_effect.draw();
		if(this.af_button_04_flag)
			this.af_button_04_effect.draw();

		this.close.draw ();
	}

	/// <summary>
	/// Each block is handled the same way: advance the effect, and when it ends reset it, clear the
	/// flag, record the index and text, and start the return animation. Blocks run in the order 05,
	/// 06, 03, 02, 01, 04. If two effects end in the same frame, the later block's index and
	/// endtext are the ones kept.
	/// </summary>
	public override void _updateNomralAnime ()
	{	
		if(this.af_button_05_flag)
		{			
			this.af_button_05_effect.main(null);
			if(this.af_button_05_effect.isEnd())
			{						
				this.af_button_05_effect.reset();
				this.af_button_05_flag = false;
				// Button 05 maps to index 4; in every block the index is the button number minus
				// one.
				index = 4;
				// endtext is assigned after this call, so the return start itself must not read
				// endtext; endFunc reads it later.
				this._returnAnimeStartFunc();
				endtext = "速度重視\nオート編成しました。";
			}
		}
		if(this.af_button_06_flag)
		{			
			this.af_button_06_effect.main(null);
			if(this.af_button_06_effect.isEnd())
			{
				this.af_button_06_effect.reset();
				this.af_button_06_flag = false;
				index = 5;
				this._returnAnimeStartFunc();
				endtext = "防御重視\nオート編成しました。";
			}
		}
		if(this.af_button_03_flag)
		{			
			this.af_button_03_effect.main(null);
			if(this.af_button_03_effect.isEnd())
			{						
				this.af_button_03_effect.reset();
				this.af_button_03_flag = false;
				index = 2;
				this._returnAnimeStartFunc();
				endtext = "ＨＰ重視\nオート編成しました。";
			}
		}
		if(this.af_button_02_flag)
		{			
			this.af_button_02_effect.main(null);
			if(this.af_button_02_effect.isEnd())
			{						
				this.af_button_02_effect.reset();
				this.af_button_02_flag = false;
				index = 1;
				this._returnAnimeStartFunc();
				endtext = "攻撃重視\nオート編成しました。";
			}
		}
		if(this.af_button_01_flag)
		{			
			this.af_button_01_effect.main(null);
			if(this.af_button_01_effect.isEnd())
			{						
				this.af_button_01_effect.reset();
				this.af_button_01_flag = false;
				index = 0;
				this._returnAnimeStartFunc();
				endtext = "おまかせ\nオート編成しました。";
			}
		}
		if(this.af_button_04_flag)
		{			
			this.af_button_04_effect.main(null);
			if(this.af_button_04_effect.isEnd())
			{						
				this.af_button_04_effect.reset();
				this.af_button_04_flag = false;
				index = 3;
				this._returnAnimeStartFunc();
				endtext = "レベル重視\nオート編成しました。";
			}
		}
	}

	/// <summary>
	/// True once af_anime reports it has finished.
	/// </summary>
	public override bool _isInOutAnimetionEnd ()
	{
		bool isEnd = true;
		return af_anime.isEnd () == isEnd;
	}

	/// <summary>
	/// Advances af_anime one step per call.
	/// </summary>
	public override void _inOutAnimetion ()
	{
		this.af_anime.update();
	}

	/// <summary>
	/// Before the transition starts, each override clears af_anime.end so _isInOutAnimetionEnd goes
	/// false again. Add and return use mode 1; start and restore use mode 0.
	/// </summary>
	public override void _addSceneAnimeStartFunc ()
	{
		base._addSceneAnimeStartFunc ();
		this.af_anime.end = false;
		this.af_anime.mode = 1;
	}	
	
	public override void _restoreAnimeStartFunc ()
	{
		base._restoreAnimeStartFunc ();
		this.af_anime.end = false;
		this.af_anime.mode = 0;
	}
	
	public override void _returnAnimeStartFunc ()
	{
		base._returnAnimeStartFunc ();
		this.af_anime.end = false;
		this.af_anime.mode = 1;
	}
	
	public override void _startAnimeStartFunc ()
	{
		base._startAnimeStartFunc ();
		this.af_anime.end = false;
		this.af_anime.mode = 0;
	}
	
	/// <summary>
	/// Returns a fixed draw-state value, the same for every instance.
	/// </summary>
	public override int getDrawState ()
	{
		return 16;		
	}

	/// <summary>
	/// Fixed text meaning "Performs auto formation according to the chosen condition."
	/// </summary>
	public override string getGuidanceText ()
	{
		return "指定した条件に従って、オート編成を行います。";
	}
}
