/*
 * Runs a menu button that opens and closes a GMenu_MainMenu when tapped or long-pressed and
 * flicked, and passes input on to an optional GMenu_MainWindow. init builds the button's
 * animations and touch regions under a root object. main runs every frame: it plays the button
 * animations, opens or closes the menu, and hands input to the menu and then the window. draw and
 * draw_mainmenu render the button and the menu layers. While a button animation plays, or the menu
 * or window is waiting, the input passed on is swapped for an empty IResInput so nothing else
 * reacts. The flick flag is cleared at the start of each main call and read afterwards through
 * isFlick.
 */
using System;
using UnityEngine;
using IRes;
using IRes.Math;
using Vector3 = IRes.Math.Vector3;
using Vector2 = UnityEngine.Vector2;


public class G_Menu
{
	public IRes_Object GMenu;

	private const float FLICK_TIME = 40.0f;
	private const float FLICK_LEN = 50.0f;

	/// <summary>
	/// True while the touch or back-effect animation plays. main swallows input during that time,
	/// and the animation's end clears the flag and acts on the menu.
	/// </summary>
	public bool gm_touchFlag;
	public IRes_UnityTouchState gm_touchState;
	public IRes_UnityTouchState gm_touchStateLong;
	public IRes_AnimeObject gm_Anime;
	public IRes_AnimeObject gm_TouchAnime;

	public IRes_AnimeObject gm_AnimeLong;
	public IRes_AnimeObject gm_AnimeLongEffect;

	private GMenu_MainWindow gm_mainWindow;

	/// <summary>
	/// True while the idle button animation should run and draw. Cleared when a touch animation
	/// starts.
	/// </summary>
	public bool gm_normal = true;

	private bool shadow;
	/// <summary>
	/// Set for one frame, either by the back key when no touch animation is playing or when the
	/// back-effect animation ends. Menu and window states can clear it again in the same call.
	/// </summary>
	private bool flick;

	/// <summary>
	/// Entered on a long touch on the button. While it is set, main waits for the release and tests
	/// it as a flick.
	/// </summary>
	private bool longMode;
	/// <summary>
	/// Selects the effect animation instead of the touch animation when a touch plays out, and the
	/// long idle animation in draw.
	/// </summary>
	public bool backMode;

	public delegate void EndModeCallback();
	public EndModeCallback m_endCallback;

	private GMenu_MainMenu gm_mainMenu;
	/// <summary>
	/// Static flags copied into each newly created main menu.
	/// </summary>
	public static bool isPresent;

	/// <summary>
	/// Set when main creates the menu. Cleared when it is closed, or when none exists while the
	/// window is active.
	/// </summary>
	public bool isgm_mainMenu_ON;

	private float touchTime = 0;
	private Vector2 touchPos;
	private bool flickMode = false;
	/// <summary>
	/// Direction used for flick tests. A value of (0,0) makes isFlickFunc use the plain drag
	/// distance.
	/// </summary>
	private Vector2 normal = new Vector2(0,0);

	public G_Menu()
	{
	}
	public static bool isFriendRequest = false;
	/// <summary>
	/// True if either the window or the menu is in its end mode.
	/// </summary>
	public bool isEndMode()
	{
		if(gm_mainWindow != null &&gm_mainWindow.isEndMode() == true)
		{
			return true;
		}
		if(gm_mainMenu != null && gm_mainMenu.isEndMode() == true)
		{
			return true;
		}
		return false;
	}
	
	public bool isWaitInput()
	{
		if(gm_touchFlag != false)
		{
			return true;
		}
		return false;
	}


	public void init()
	{
		// Root object at (675,45). The idle animation hangs off it, and the touch animation and
		// touch regions hang off the idle animation, so they all move together.
		GMenu = new IRes_Object(
			new Vector3(675.0f, 45.0f, 0.0f),
			new Vector3(1.0f, 1.0f, 1.0f),
			0.0f);
		gm_touchFlag = false;
		gm_normal = true;
		// Touch region of six points. gm_touchStateLong uses the same points.
		gm_touchState = new IRes_UnityTouchState(
			new Vector3(0.0f , 0.0f, 0.0f),
			new Vector3(1.0f, 1.0f, 1.0f),
			0.0f, 
			new Vector2(0.0f, 0.0f), 
			-1,
			new Vector2[6] {
				new Vector2(-20, -40),
				new Vector2(20, -40),
				new Vector2(FLICK_TIME, 0),
				new Vector2(20, FLICK_TIME),
				new Vector2(-20, FLICK_TIME),
				new Vector2(-40, 0)
			}
			);//つまみ部分
		gm_touchStateLong = new IRes_UnityTouchState(
			new Vector3(0.0f , 0.0f, 0.0f),
			new Vector3(1.0f, 1.0f, 1.0f),
			0.0f,
			new Vector2(0.0f, 0.0f),
			-1,
			new Vector2[6] {
				new Vector2(-20, -40),
				new Vector2(20, -40),
				new Vector2(FLICK_TIME, 0),
				new Vector2(20, FLICK_TIME),
				new Vector2(-20, FLICK_TIME),
				new Vector2(-40, 0)
			}
		);//つまみ部分
		
		// All four animations load the same file and differ only in the sequence number passed.
		gm_Anime = new IRes_AnimeObject(
			new Vector3(0.0f, 0.0f, 0.0f),
			new Vector3(1.0f, 1.0f, 1.0f),
			0.0f,
			"menu/data/anim/gmenu.bytes",
			new Color(1.0f, 1.0f, 1.0f, 1.0f),
			0,
			1.0f,
			true);
		gm_TouchAnime = new IRes_AnimeObject(
			new Vector3(0.0f, 0.0f, 0.0f),
			new Vector3(1.0f, 1.0f, 1.0f),
			0.0f,
			"menu/data/anim/gmenu.bytes",
			new Color(1.0f, 1.0f, 1.0f, 1.0f),
			1,
			1.0f,
			true);

		gm_AnimeLong = new IRes_AnimeObject(
			new Vector3(0.0f, 0.0f, 0.0f),
			new Vector3(1.0f, 1.0f, 1.0f),
			0.0f,
			"menu/data/anim/gmenu.bytes",
			new Color(1.0f, 1.0f, 1.0f, 1.0f),
			4,
			1.0f,
			true);
		
		gm_AnimeLongEffect = new IRes_AnimeObject(
			new Vector3(0.0f, 0.0f, 0.0f),
			new Vector3(1.0f, 1.0f, 1.0f),
			0.0f,
			"menu/data/anim/gmenu.bytes",
			new Color(1.0f, 1.0f, 1.0f, 1.0f),
			5,
			1.0f,
			true);
		gm_touchState.root = gm_Anime;
		gm_touchStateLong.root = gm_Anime;
		gm_Anime.root = GMenu;
		gm_TouchAnime.root = gm_Anime;

		gm_AnimeLong.root = GMenu;
		gm_AnimeLongEffect.root = GMenu;
	}
	
	public virtual void main(IResInput input)
	{
		// Cleared every frame so the flag reports only events from this call.
		flick  = false;
		

		if(gm_normal)
		{
			if(longMode)
			{
				gm_AnimeLong.main();
			}
			else 
			{
				gm_Anime.main();
			}
		}
		if(gm_touchFlag != false)
		{
			// An empty input replaces the real one, so the menu and window ignore touches while
			// the animation plays.
			input = new IResInput();
			if(backMode)
			{
				gm_AnimeLongEffect.main();
				// When the back effect ends, the button returns to idle and flick is set instead
				// of toggling the menu.
				if(gm_AnimeLongEffect.isEnd() == true)
				{
					gm_AnimeLongEffect.reset();
					gm_touchFlag = false;
					gm_normal = true;
					flick = true;
					IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(3), 0);
				}
			}
			else
			{
				gm_TouchAnime.main();
				if(gm_TouchAnime.isEnd() == true)
				{
					gm_TouchAnime.reset();
					gm_touchFlag = false;
					gm_normal = true;
					// The finished touch animation toggles the menu. With no menu it creates,
					// initialises and opens one and calls FGDcomannd(true) on the window. With a
					// menu open it starts that menu's end mode, and the window gets false only
					// after the menu has finished.
					if(gm_mainMenu == null)
					{
						gm_Anime.anim.ChangeSeq(2);
						IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
						gm_mainMenu = new GMenu_MainMenu();
						gm_mainMenu.init();
						gm_mainMenu.setFriendRequest(isFriendRequest);						
						gm_mainMenu.setPresent(isPresent);
						
						if(gm_mainWindow != null)
						{
							gm_mainWindow.FGDcomannd(true);
						}
						isgm_mainMenu_ON = true;
					}
					else
					{
						gm_Anime.anim.ChangeSeq(0);
						gm_mainMenu.setEndMode();
						IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(3), 0);
						isgm_mainMenu_ON = false;
					}
				}
			}
		}
		else
		{
			if (input.isBackKey())
			{
				flick = true;
				// Clears the back key on the shared input, so code called later with that input
				// does not see it again.
				input.backKey = false;
			}
		}


		if(gm_mainMenu != null)
		{
			// A closing menu keeps getting main calls until isEnd. It is then dropped and the
			// window gets FGDcomannd(false).
			if(gm_mainMenu.isEndMode() == true)
			{
				if(gm_mainMenu.isEnd() == false)
				{
					gm_mainMenu.main(input);
				}
				else
				{
					gm_mainMenu = null;
					if(gm_mainWindow != null)
					{
						gm_mainWindow.FGDcomannd(false);
					}
				}
			}
			else
			{
				// An open menu receives empty input while the window is ending or waiting for
				// input.
				if(gm_mainWindow != null)
				{
					//フィニッシュメニューが開いていたら触らない
					if(gm_mainWindow.isEndMode() == true)
					{
						input = new IResInput();
					}
					else if(gm_mainWindow.isWaitInput() == true)
					{
						input = new IResInput();
					}
				}

				gm_mainMenu.main(input);
			}

			if(gm_mainMenu != null)
			{
				// A menu waiting for input takes the rest of this frame's input away from the
				// window and cancels any flick. A menu that is animating only cancels the flick.
				if(gm_mainMenu.isInputWait() == true)
				{
					input = new IResInput();
					flick = false;
				}
				else if(gm_mainMenu.isAnimetion() == true)
				{
					flick = false;
				}
			}
		}
		else
		{
			// With no menu open, sequence 2 of the idle animation, which is set when a menu opens,
			// is put back to 0.
			if(gm_Anime.anim.GetSeqIndex() == 2)
			{
				gm_Anime.anim.ChangeSeq(0);
			}
		}

		if(gm_mainWindow != null)
		{
			// The window receives whatever input is left after the button and the menu.
			gm_mainWindow.main(input);
			if(gm_mainWindow.isWaitInput() == true)
			{
				flick = false;
			}
			if(gm_mainWindow.isEndMode() == true)
			{
				if(gm_mainWindow.isEnd() == true)
				{
					gm_mainWindow = null;
				}
			}
			else
			{
				// In long mode, a release that counts as a flick starts the touch animation. Any
				// other release just leaves long mode and returns, skipping the isgm_mainMenu_ON
				// update below.
				if(longMode)
				{
					if(isFlickFunc(input))
					{
						gm_normal = false;
						gm_touchFlag = true;
						longMode = false;
					}
					else if(input.m_state == IResInput.InputTouchState.INPUT_STATE_UP)
					{
						longMode = false;
						return;
					}
				}
				else if(gm_touchState.isTouchUp(input) == true)
				{
					gm_normal = false;
					gm_touchFlag = true;
				}
				else if(gm_touchState.isLongTouch(input,20.0f) == true)
				{//長押しで起動
					longMode = true;
					flickMode = true;
					touchTime = 0;
					touchPos = input.getTouchPos();
				}
				if(gm_mainMenu == null)
				{
					isgm_mainMenu_ON = false;
				}
			}
		}
		else
		{
			// Without a window, only a tap on the button is checked; long presses and flicks are
			// handled only in the window branch.
			if(gm_touchFlag == false && gm_touchState.isTouchUp(input) == true)
			{
				gm_normal = false;
				gm_touchFlag = true;
			}
		}
	}

	public void draw()
	{
		// Depth is cleared over the 720x480 area before each button layer, so depth written by
		// earlier drawing does not hide it.
		if(gm_normal == true)
		{
			IRes2DManager.clearDepth(0,0, 720,480, 100);
			if(backMode)
			{
				gm_AnimeLong.draw();
			}
			else
			{
				gm_Anime.draw();
			}
		}
		if(gm_touchFlag != false)
		{
			IRes2DManager.clearDepth(0,0, 720,480, 100);
			if(backMode)
			{
				gm_AnimeLongEffect.draw();
			}
			else
			{
				gm_TouchAnime.draw();
			}
		}
	}

	public bool isFlick()
	{
		return flick;
	}

	public void setFlick(bool f)
	{
		flick = f;
	}

	public void draw_mainmenu()
	{
		if(gm_mainWindow != null)
		{
			// With shadow set, pending text is flushed, depth is cleared, and a 720x480 sprite is
			// drawn before the menu and window.
			if(shadow)
			{
				IRes2DManager.textBufferDraw();
				IRes2DManager.clearDepth(0,0, 720,480, 100);
				IRes2DManager.drawSprite(string.Empty,
				                         0.0f,0.0f, 720,480,
				                         0,
				                         IRes.Math.Matrix44.identity(),
				                         0.0f,0.0f,0.0f, 0.75f,
				                         0,0, 1.0f,1.0f);
			}
			// Menu draw, window draw and menu end_draw run in that order, so the window's drawing
			// sits between the menu's two calls.
			if(gm_mainMenu != null)
			{
				gm_mainMenu.draw();
			}
			gm_mainWindow.draw();
			if(gm_mainMenu != null)
			{
				gm_mainMenu.end_draw();
			}
		}
	}

	public void setup_mainwindow()
	{
		// Creates the window and runs one main call with empty input so it reacts to no touch,
		// then resets the idle sequence to 0.
		gm_mainWindow = new GMenu_MainWindow(false);
		gm_mainWindow.init();
		gm_mainWindow.main(new IResInput());

		gm_Anime.anim.ChangeSeq(0);
	}
	

	public void setup_endMode()
	{

		if(gm_mainWindow != null)
		{
			gm_mainWindow.setEndMode();
		}

		if(gm_mainMenu != null)
		{
			gm_mainMenu.setEndMode();
		}

		// The end callback runs at most once and is then cleared.
		if(m_endCallback != null)
		{
			m_endCallback();
			m_endCallback = null;
		}
	}
	
	public bool isEndModeEnd()
	{
		// Any remaining menu means not finished. Otherwise the window decides, and with neither
		// present it counts as finished.
		if(gm_mainMenu != null)
		{
			return false;
		}
		if(gm_mainWindow != null)
		{
			return gm_mainWindow.isEnd();
		}
		return true;
	}

	public void setShadowFlag(bool flag)
	{
		shadow = flag;
	}

	public bool isMenuObject()
	{
		return (gm_mainMenu != null);
	}
	
	public bool isMainWindow()
	{
		return (gm_mainWindow != null);
	}

	public bool isFlickFunc(IResInput input)
	{
		// Acts only on the release that ends a tracked long press. It stops tracking and, with
		// normal at (0,0), reports a flick when the squared drag distance exceeds FLICK_LEN. For
		// example, a drag of (6,5) gives 61 and counts, while (5,5) gives exactly 50 and does not.
		if(input.m_state == IResInput.InputTouchState.INPUT_STATE_UP && flickMode)
		{
			flickMode = false;
			touchTime = 0;
			if(normal.x == 0 && normal.y == 0)
			{
				if(touchTime <= FLICK_TIME)
				{
					if((input.getTouchPos() - touchPos).sqrMagnitude > FLICK_LEN)
					{
						return true;
					}
				}
			}
			else
			{
				if(touchTime <= FLICK_TIME)
				{
					if(Vector2.Dot(input.getTouchPos() - touchPos, normal) > FLICK_LEN)
					{
						return true;
					}
				}
			}
		}
		// Each call while tracking adds one to touchTime.
		if(flickMode == true)
		{
			touchTime++;
		}
		return false;
	}
}
