/*
 * Drives the main menu home screen, which shows counters, a scrolling comment ticker and tappable
 * panels that each open a sub-scene. `init` builds every sprite, text and touch area and links
 * them into a parent tree through `root`, so moving a parent moves its children. Each frame,
 * `main` copies user data into the texts, plays the slide animations, scrolls the ticker and turns
 * taps into a short effect; when the effect ends it pushes a sub-scene onto `MenuScene`. `draw`
 * renders in a fixed order. The comment lists are static, so all instances share them; they are
 * filled by `setComments` or by the bulletin request from `createTimeThread`.
 */
using System;
using System.Collections.Generic;

public class GMenu_MainWindow
{
	/// <summary>
	/// Top of the parent tree: `init` hangs `mw_GP_CAP`, `mw_Comment` and `mw_BaseLv01` under this
	/// node, so the rest of the window is placed relative to it.
	/// </summary>
	public IRes_Object MainWindow = new IRes_Object(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f);
	public bool mw_gcoloTouchFlag;
	public bool mw_openTouchFlag;
	public IRes_TransAnimeObject mw_lowerAnime;
	public bool mw_ForceTouchFlag;
	public bool mw_questTouchFlag;
	public bool mw_MenuCloseFlag;
	/// <summary>
	/// Starts true, but `init` sets it false and sets `mw_MenuCloseFlag` true, so after `init` the
	/// close button is the one shown. The two flags decide which button `main` updates, `draw`
	/// shows and taps can reach.
	/// </summary>
	public bool mw_MenuOpenFlag = true;
	public bool mw_DevelopTouchFlag;
	public bool mw_closeTouchFlag;
	public bool mw_baseTouchFlag;
	public IRes_TransAnimeObject mw_gpAnime;
	public bool mw_gpTouchFlag;
	public bool mw_GashaTouchFlag;
	public bool mw_ShopTouchFlag;
	public IRes_TransAnimeObject mw_baseAnime;
	public IRes_AnimeObject mw_MenuClose;
	public IRes_AnimeObject mainWindow_Tiket;
	public IRes_AnimeObject mw_MenuOpen;
	public IRes_AnimeObject mw_openTouchEffect;
	public IRes_AnimeObject mw_closeTouchEffect;
	public IRes_AnimeObject mw_Gasha;
	public IRes_AnimeObject mw_Quest;
	public IRes_AnimeObject mw_GP_CAP;
	public IRes_AnimeObject mw_CommentBer;
	public IRes_AnimeObject mw_Develop;
	public IRes_AnimeObject mw_Gcolo;
	public IRes_AnimeObject mw_Comment;
	public IRes_AnimeObject mw_BaseLv01;
	public IRes_AnimeObject mw_Force;
	public IRes_AnimeObject mainWindow_Gauge;
	public IRes_AnimeObject mainWindow_BaseLv02;
	public IRes_AnimeObject mw_EN;
	public IRes_AnimeObject mw_CommentBase;
	public IRes_AnimeObject mw_SpeedInfo;
	public IRes_TextObject mw_lvtext;
	public IRes_AnimeObject mw_DevelopTouchEffect;
	public IRes_AnimeObject mw_baseTouchEffect;
	public IRes_AnimeObject mw_ForceTouchEffect;
	public IRes_AnimeObject mw_gashaTouchEffect;
	public IRes_AnimeObject mw_gcoloTouchEffect;
	public IRes_AnimeObject mw_questTouchEffect;
	public IRes_AnimeObject mw_shopTouchEffect;
	/// <summary>
	/// Slides `closeOpenNode` (parent of the Force, Develop and Gasha panels) between x 720 and 0.
	/// While it runs, `main` blanks the input. `main` sets mode 0 when the open effect finishes and
	/// mode 1 when the close effect finishes.
	/// </summary>
	private IRes_TransAnimeObject mw_closeOpenAnime;
	public IRes_TextObject mw_gcoloNum = new IRes_TextObject(new IRes.Math.Vector3(65f, 127f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "99", new UnityEngine.Color(1f, 1f, 1f, 1f), new UnityEngine.Vector2(10f, 10f), UnityEngine.TextAnchor.MiddleCenter);
	public IRes_TextObject mw_gp = new IRes_TextObject(new IRes.Math.Vector3(121f, 80f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "99999999", new UnityEngine.Color(1f, 1f, 1f, 1f), new UnityEngine.Vector2(9f, 9f), UnityEngine.TextAnchor.MiddleLeft);
	public IRes_TextObject mw_capital = new IRes_TextObject(new IRes.Math.Vector3(121f, 60f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "99999999", new UnityEngine.Color(1f, 1f, 1f, 1f), new UnityEngine.Vector2(9f, 9f), UnityEngine.TextAnchor.MiddleLeft);
	public IRes_TextObject mw_FreeTiket = new IRes_TextObject(new IRes.Math.Vector3(71f, 22f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "999", new UnityEngine.Color(1f, 1f, 1f, 1f), new UnityEngine.Vector2(10f, 10f), UnityEngine.TextAnchor.MiddleCenter);
	public IRes_TextObject mw_GoldTiket = new IRes_TextObject(new IRes.Math.Vector3(137f, 22f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "999", new UnityEngine.Color(1f, 1f, 1f, 1f), new UnityEngine.Vector2(10f, 10f), UnityEngine.TextAnchor.MiddleCenter);
	public IRes_TextObject mw_PraTiket = new IRes_TextObject(new IRes.Math.Vector3(203f, 22f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "999", new UnityEngine.Color(1f, 1f, 1f, 1f), new UnityEngine.Vector2(10f, 10f), UnityEngine.TextAnchor.MiddleCenter);
	/// <summary>
	/// Touch areas are polygons with vertices relative to the area's position, which is itself
	/// relative to the parent set in `init`. This one is a 130 by 50 rectangle centred on (70, 40)
	/// inside `mw_Gasha`; the Develop and Force areas use the same shape.
	/// </summary>
	public IRes_UnityTouchState mw_GashaTouch = new IRes_UnityTouchState(new IRes.Math.Vector3(70f, 40f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new UnityEngine.Vector2(0f, 0f), 0 - 1, new UnityEngine.Vector2[]
		{
			new UnityEngine.Vector2(-65f, -25f),
			new UnityEngine.Vector2(65f, -25f),
			new UnityEngine.Vector2(65f, 25f),
			new UnityEngine.Vector2(-65f, 25f)
		});
	public IRes_UnityTouchState mw_GpTouch = new IRes_UnityTouchState(new IRes.Math.Vector3(60f, 73f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new UnityEngine.Vector2(0f, 0f), 0 - 1, new UnityEngine.Vector2[]
		{
			new UnityEngine.Vector2(-30f, -25f),
			new UnityEngine.Vector2(30f, -25f),
			new UnityEngine.Vector2(60f, -2f),
			new UnityEngine.Vector2(32f, 20f),
			new UnityEngine.Vector2(-32f, 20f),
			new UnityEngine.Vector2(-60f, -2f)
		});
	public IRes_UnityTouchState mw_gcoloTouch = new IRes_UnityTouchState(new IRes.Math.Vector3(50f, 80f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new UnityEngine.Vector2(0f, 0f), 0 - 1, new UnityEngine.Vector2[]
		{
			new UnityEngine.Vector2(-50f, -60f),
			new UnityEngine.Vector2(12f, -60f),
			new UnityEngine.Vector2(80f, 10f),
			new UnityEngine.Vector2(80f, 65f),
			new UnityEngine.Vector2(-50f, 65f)
		});
	public IRes_UnityTouchState mw_openTouch = new IRes_UnityTouchState(new IRes.Math.Vector3(62f, 14f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new UnityEngine.Vector2(0f, 0f), 0 - 1, new UnityEngine.Vector2[]
		{
			new UnityEngine.Vector2(-45f, -15f),
			new UnityEngine.Vector2(80f, -15f),
			new UnityEngine.Vector2(50f, 15f),
			new UnityEngine.Vector2(-45f, 15f),
			new UnityEngine.Vector2(-60f, 0f)
		});
	public IRes_UnityTouchState mw_DevelopTouch = new IRes_UnityTouchState(new IRes.Math.Vector3(70f, 40f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new UnityEngine.Vector2(0f, 0f), 0 - 1, new UnityEngine.Vector2[]
		{
			new UnityEngine.Vector2(-65f, -25f),
			new UnityEngine.Vector2(65f, -25f),
			new UnityEngine.Vector2(65f, 25f),
			new UnityEngine.Vector2(-65f, 25f)
		});
	public IRes_UnityTouchState mw_ForceTouch = new IRes_UnityTouchState(new IRes.Math.Vector3(70f, 40f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new UnityEngine.Vector2(0f, 0f), 0 - 1, new UnityEngine.Vector2[]
		{
			new UnityEngine.Vector2(-65f, -25f),
			new UnityEngine.Vector2(65f, -25f),
			new UnityEngine.Vector2(65f, 25f),
			new UnityEngine.Vector2(-65f, 25f)
		});
	public IRes_UnityTouchState mw_closeTouch = new IRes_UnityTouchState(new IRes.Math.Vector3(62f, 14f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new UnityEngine.Vector2(0f, 0f), 0 - 1, new UnityEngine.Vector2[]
		{
			new UnityEngine.Vector2(-60f, -15f),
			new UnityEngine.Vector2(80f, -15f),
			new UnityEngine.Vector2(50f, 15f),
			new UnityEngine.Vector2(-60f, 15f),
			new UnityEngine.Vector2(-45f, 0f)
		});
	public IRes_UnityTouchState mw_questTouch = new IRes_UnityTouchState(new IRes.Math.Vector3(100f, 80f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new UnityEngine.Vector2(0f, 0f), 0 - 1, new UnityEngine.Vector2[]
		{
			new UnityEngine.Vector2(-20f, -60f),
			new UnityEngine.Vector2(43f, -60f),
			new UnityEngine.Vector2(43f, 68f),
			new UnityEngine.Vector2(-88f, 68f),
			new UnityEngine.Vector2(-88f, 10f)
		});
	/// <summary>
	/// Unlike the other areas, this polygon starts at its own origin (0,0) and extends to positive
	/// x and y rather than being centred, and it passes a non-zero Vector2 where the others pass
	/// (0,0).
	/// </summary>
	public IRes_UnityTouchState mw_baseTouch = new IRes_UnityTouchState(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new UnityEngine.Vector2(50f, 40f), 0 - 1, new UnityEngine.Vector2[]
		{
			new UnityEngine.Vector2(0f, 0f),
			new UnityEngine.Vector2(82f, 0f),
			new UnityEngine.Vector2(105f, 45f),
			new UnityEngine.Vector2(85f, 80f),
			new UnityEngine.Vector2(0f, 80f)
		});
	/// <summary>
	/// Black copy of the energy text. The white `mw_questENText` is parented to it at (-1,-1) and
	/// drawn after it, so the black copy shows as a one-unit shadow. `main` copies the same string
	/// into both each frame.
	/// </summary>
	public IRes_TextObject mw_questENText_BG = new IRes_TextObject(new IRes.Math.Vector3(92f, 128f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "999/999", new UnityEngine.Color(0f, 0f, 0f, 1f), new UnityEngine.Vector2(8f, 8f), UnityEngine.TextAnchor.MiddleCenter);
	public IRes_TextObject mw_questENText = new IRes_TextObject(new IRes.Math.Vector3(-1f, -1f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "999/999", new UnityEngine.Color(1f, 1f, 1f, 1f), new UnityEngine.Vector2(8f, 8f), UnityEngine.TextAnchor.MiddleCenter);
	/// <summary>
	/// Extra node between `mw_Comment` and the three lower panels, so `mw_closeOpenAnime` can slide
	/// those panels as a group without moving the rest of the comment branch.
	/// </summary>
	public IRes_Object closeOpenNode = new IRes_Object(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f);
	/// <summary>
	/// True while the slide-in or slide-out animations play. In that state `main` ignores taps and
	/// holds the ticker still, and `draw` skips the ticker text. Starts true so a new window always
	/// slides in first.
	/// </summary>
	public bool inoutWait = true;
	public bool waitAnime;
	public bool m_endMode;
	/// <summary>
	/// When true, `main` updates `mw_Comment` and `draw` draws it; otherwise that node only acts as
	/// a parent for positioning.
	/// </summary>
	public bool opeWindow;

	public GMenu_MainWindow(bool ope = false)
	{
		this.opeWindow = ope;
	}

	/// <summary>
	/// Ticker text. `commentName` and `commentID` are parallel lists in which each index refers to
	/// the same entry. All are static, so every instance and both loaders share them.
	/// </summary>
	public static List<string> commentList = new List<string>();
	
	public static List<string> commentName = new List<string>();
	
	public static List<int> commentID = new List<int>();
	
	/// <summary>
	/// Copies of the last bulletin that `createTimeThread` received. `setComments` appends these
	/// after its own strings, so local messages and server bulletins scroll together.
	/// </summary>
	public static List<string> commentListBackup = new List<string>();
	
	public static List<string> commentNameBackup = new List<string>();
	
	public static List<int> commentIDBackup = new List<int>();
	
	/// <summary>
	/// Index of the ticker entry being shown. `commentUpdate` advances it and wraps it to 0.
	/// </summary>
	public static int commentIndex = 0;
	
	/// <summary>
	/// X coordinate of the right edge of the ticker text, because `draw` uses a MiddleRight anchor.
	/// It drops by 2 per frame.
	/// </summary>
	public static float commentOffset = 0f;
	
	/// <summary>
	/// With f true, restarts the panel slide in mode 0 and hides both the open and the close
	/// button, so neither can be tapped. With f false, shows only the close button. Needs `init`
	/// first, because `mw_closeOpenAnime` is created there.
	/// </summary>
	public void FGDcomannd(bool f)
	{
		if (f)
		{
			this.mw_closeOpenAnime.mode = 0;
			this.mw_closeOpenAnime.end = false;
			this.mw_MenuOpenFlag = false;
			this.mw_MenuCloseFlag = false;
		}
		else
		{
			this.mw_MenuOpenFlag = false;
			this.mw_MenuCloseFlag = true;
		}
	}

	/// <summary>
	/// True while any of the four slide animations is still running, during the slide-in/out wait,
	/// or while a tap effect plays. Callers can use it to hold off other input. Needs `init` first,
	/// because the animations are null until then.
	/// </summary>
	public bool isWaitInput()
	{
		return !this.mw_baseAnime.isEnd() || !this.mw_closeOpenAnime.isEnd() || !this.mw_gpAnime.isEnd() || !this.mw_lowerAnime.isEnd() || this.inoutWait || this.waitAnime;
	}

	/// <summary>
	/// Every sprite comes from the same animation file and differs only in the index argument. Tap
	/// effects use `button_effect_speed`, while the panels run at 1.
	/// </summary>
	public void init()
	{
		this.mw_MenuClose = new IRes_AnimeObject(new IRes.Math.Vector3(-111f, 56f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 21, 1f, true);
		this.mainWindow_Tiket = new IRes_AnimeObject(new IRes.Math.Vector3(90f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 3, 1f, true);
		this.mw_MenuOpen = new IRes_AnimeObject(new IRes.Math.Vector3(-111f, 56f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 20, 1f, true);
		this.mw_openTouchEffect = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 22, GameParameter.button_effect_speed, true);
		this.mw_closeTouchEffect = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 23, GameParameter.button_effect_speed, true);
		this.mw_Gasha = new IRes_AnimeObject(new IRes.Math.Vector3(289f, 374f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 5, 1f, true);
		this.mw_Quest = new IRes_AnimeObject(new IRes.Math.Vector3(576f, 294f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 10, 1f, true);
		this.mw_GP_CAP = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 8, 1f, true);
		this.mw_CommentBer = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 14, 1f, true);
		this.mw_Develop = new IRes_AnimeObject(new IRes.Math.Vector3(432f, 374f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 4, 1f, true);
		this.mw_Gcolo = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 294f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 9, 1f, true);
		this.mw_Comment = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 15, 1f, true);
		this.mw_BaseLv01 = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 0, 1f, true);
		this.mw_Force = new IRes_AnimeObject(new IRes.Math.Vector3(146f, 374f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 6, 1f, true);
		// The gauge is built as `IRes_ReAnimeObject`. `draw` also uses its matrix to place the
		// experience circle.
		this.mainWindow_Gauge = new IRes_ReAnimeObject(new IRes.Math.Vector3(26f, 8f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 17, 1f, true);
		this.mainWindow_BaseLv02 = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 2, 1f, true);
		this.mw_EN = new IRes_AnimeObject(new IRes.Math.Vector3(50f, 120f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 18, 1f, true);
		this.mw_CommentBase = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 13, 1f, true);
		this.mw_SpeedInfo = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 19, 1f, true);
		this.mw_lvtext = new IRes_TextObject(new IRes.Math.Vector3(34f, 60f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "99", new UnityEngine.Color(1f, 1f, 1f, 1f), new UnityEngine.Vector2(12f, 12f), UnityEngine.TextAnchor.MiddleCenter);
		this.mw_DevelopTouchEffect = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 7, GameParameter.button_effect_speed, true);
		this.mw_baseTouchEffect = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 1, GameParameter.button_effect_speed, true);
		this.mw_ForceTouchEffect = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 7, GameParameter.button_effect_speed, true);
		this.mw_gashaTouchEffect = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 7, GameParameter.button_effect_speed, true);
		this.mw_gcoloTouchEffect = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 11, GameParameter.button_effect_speed, true);
		this.mw_questTouchEffect = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 12, GameParameter.button_effect_speed, true);
		// Slide-in tracks. Each moves its target from the first vector to the second across keys 0
		// and 30 at `move_speed`: the comment branch from y 300 to 0, the money panel from x -309
		// to 91, and the base panel from x -400 to 0.
		this.mw_lowerAnime = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, this.mw_Comment, 0, new float[]
		{
			0f,
			30f
		}, new UnityEngine.Vector3[]
		{
			new UnityEngine.Vector3(0f, 300f, 0f),
			new UnityEngine.Vector3(0f, 0f, 0f)
		});
		this.mw_gpAnime = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, this.mw_GP_CAP, 0, new float[]
		{
			0f,
			30f
		}, new UnityEngine.Vector3[]
		{
			new UnityEngine.Vector3(-309f, 0f, 0f),
			new UnityEngine.Vector3(91f, 0f, 0f)
		});
		this.mw_baseAnime = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, this.mw_BaseLv01, 0, new float[]
		{
			0f,
			30f
		}, new UnityEngine.Vector3[]
		{
			new UnityEngine.Vector3(-400f, 0f, 0f),
			new UnityEngine.Vector3(0f, 0f, 0f)
		});
		// Shorter track, keys 0 to 20, that moves `closeOpenNode` from x 720 (past the right edge
		// of the 720-wide area that `draw` clears) to 0.
		this.mw_closeOpenAnime = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, this.closeOpenNode, 0, new float[]
		{
			0f,
			20f
		}, new UnityEngine.Vector3[]
		{
			new UnityEngine.Vector3(720f, 0f, 0f),
			new UnityEngine.Vector3(0f, 0f, 0f)
		});
		this.mw_shopTouchEffect = new IRes_AnimeObject(new IRes.Math.Vector3(15f, 48f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 73, GameParameter.button_effect_speed, true);
		// Builds the parent tree. Texts, touch areas and effects hang under the sprite they belong
		// to, so a slide applied to `mw_Comment`, `mw_GP_CAP` or `mw_BaseLv01` carries every
		// descendant, touch areas included.
		this.mw_gcoloNum.root = this.mw_Gcolo;
		this.mw_MenuClose.root = this.mw_Quest;
		this.mainWindow_Tiket.root = this.mainWindow_BaseLv02;
		this.mw_MenuOpen.root = this.mw_Quest;
		this.mw_openTouchEffect.root = this.mw_MenuOpen;
		this.mw_closeTouchEffect.root = this.mw_MenuClose;
		this.mw_Quest.root = this.mw_Comment;
		this.mw_gp.root = this.mw_GP_CAP;
		this.mw_GP_CAP.root = this.MainWindow;
		this.mw_capital.root = this.mw_GP_CAP;
		this.mw_CommentBer.root = this.mw_CommentBase;
		this.mw_FreeTiket.root = this.mainWindow_Tiket;
		this.mw_GoldTiket.root = this.mainWindow_Tiket;
		this.mw_PraTiket.root = this.mainWindow_Tiket;
		this.mw_Gcolo.root = this.mw_Comment;
		this.mw_Comment.root = this.MainWindow;
		this.mw_BaseLv01.root = this.MainWindow;
		this.mainWindow_Gauge.root = this.mainWindow_BaseLv02;
		this.mainWindow_BaseLv02.root = this.mw_BaseLv01;
		this.mw_EN.root = this.mw_Quest;
		this.mw_CommentBase.root = this.mw_Comment;
		this.mw_GashaTouch.root = this.mw_Gasha;
		this.mw_SpeedInfo.root = this.mw_CommentBase;
		this.mw_lvtext.root = this.mw_BaseLv01;
		this.mw_GpTouch.root = this.mw_GP_CAP;
		this.mw_gcoloTouch.root = this.mw_Gcolo;
		this.mw_openTouch.root = this.mw_MenuOpen;
		this.mw_DevelopTouch.root = this.mw_Develop;
		this.mw_ForceTouch.root = this.mw_Force;
		this.mw_closeTouch.root = this.mw_MenuClose;
		this.mw_questTouch.root = this.mw_Quest;
		this.mw_DevelopTouchEffect.root = this.mw_Develop;
		this.mw_baseTouchEffect.root = this.mw_BaseLv01;
		this.mw_ForceTouchEffect.root = this.mw_Force;
		this.mw_baseTouch.root = this.mw_BaseLv01;
		this.mw_gashaTouchEffect.root = this.mw_Gasha;
		this.mw_gcoloTouchEffect.root = this.mw_Gcolo;
		this.mw_questTouchEffect.root = this.mw_Quest;
		this.mw_shopTouchEffect.root = this.mw_GP_CAP;
		this.mw_questENText.root = this.mw_questENText_BG;
		this.mw_questENText_BG.root = this.mw_Quest;
		this.closeOpenNode.root = this.mw_Comment;
		this.mw_Force.root = this.closeOpenNode;
		this.mw_Develop.root = this.closeOpenNode;
		this.mw_Gasha.root = this.closeOpenNode;
		// Resets the shared ticker. With offset 0, the first `commentUpdate` after the slide-in
		// drops it to -2 and moves the index on. With three comments it shows entry 1 first, and
		// the new offset is 720 plus that entry's width.
		GMenu_MainWindow.commentIndex = 0;
		GMenu_MainWindow.commentOffset = 0f;
		this.mw_MenuCloseFlag = true;
		this.mw_MenuOpenFlag = false;
	}

	/// <summary>
	/// Per-frame update. The order matters: the texts are refreshed, the input is blanked during
	/// the panel slide, the slide-in wait or the ticker runs, and tap effects are finished off
	/// before any new taps are read. An open or close effect that finishes returns early and skips
	/// the rest of the frame.
	/// </summary>
	public virtual void main(IResInput input)
	{
		bool flag = true;
		// Counters are re-read from `GlobalDatas.m_userdata` every frame, so changes made
		// elsewhere show without any extra call.
		this.mw_lvtext.text = GlobalDatas.m_userdata.m_colonyLevel.ToString();
		this.mw_gp.text = GlobalDatas.m_userdata.m_money.ToString();
		this.mw_capital.text = GlobalDatas.m_userdata.m_capital.ToString();
		this.mw_gcoloNum.text = GlobalDatas.m_userdata.m_coliseum.ToString();
		this.mw_FreeTiket.text = GlobalDatas.m_userdata.m_free_ticket.ToString();
		this.mw_GoldTiket.text = GlobalDatas.m_userdata.m_gold_ticket.ToString();
		this.mw_PraTiket.text = GlobalDatas.m_userdata.m_platinum_ticket.ToString();
		// The current energy is cast to int for display; for example 12.7 with a max of 50 shows
		// "12/50".
		this.mw_questENText.text = (int)GlobalDatas.m_userdata.LoaclPoint + "/" + GlobalDatas.m_userdata.m_maxEN;
		this.mw_questENText_BG.text = this.mw_questENText.text;
		// While the panel slide runs, `input` is replaced with a fresh `IResInput`, so no
		// `isTouchUp` below can fire during the slide.
		if (!this.mw_closeOpenAnime.isEnd())
		{
			this.mw_closeOpenAnime.update();
			input = new IResInput();
		}
		// The three slide tracks run together, and input and ticker are released only once all
		// three have ended. The ticker does not move on the frame `inoutWait` is cleared, only
		// from the next one.
		if (this.inoutWait)
		{
			this.mw_gpAnime.update();
			this.mw_baseAnime.update();
			this.mw_lowerAnime.update();
			if (this.mw_gpAnime.isEnd() && this.mw_baseAnime.isEnd() && this.mw_lowerAnime.isEnd())
			{
				this.inoutWait = false;
			}
		}
		else
		{
			this.commentUpdate();
		}
		if (this.mw_MenuOpenFlag)
		{
			this.mw_MenuOpen.main(null);
		}
		if (this.mw_MenuCloseFlag)
		{
			this.mw_MenuClose.main(null);
		}
		// When the open effect ends, swap to the close button, allow taps again and start the
		// panel slide in mode 0. The return skips the rest of this frame's updates and touch
		// checks.
		if (this.mw_openTouchFlag)
		{
			this.mw_openTouchEffect.main(null);
			if (this.mw_openTouchEffect.isEnd())
			{
				this.mw_openTouchFlag = false;
				this.mw_MenuCloseFlag = true;
				this.mw_MenuOpenFlag = false;
				this.waitAnime = false;
				this.mw_closeOpenAnime.mode = 0;
				this.mw_closeOpenAnime.end = false;
				return;
			}
		}
		// Mirror of the open case: show the open button and start the panel slide in mode 1.
		if (this.mw_closeTouchFlag)
		{
			this.mw_closeTouchEffect.main(null);
			if (this.mw_closeTouchEffect.isEnd())
			{
				this.mw_closeTouchFlag = false;
				this.mw_MenuOpenFlag = true;
				this.mw_MenuCloseFlag = false;
				this.waitAnime = false;
				this.mw_closeOpenAnime.mode = 1;
				this.mw_closeOpenAnime.end = false;
				return;
			}
		}
		this.mainWindow_Tiket.main(null);
		this.mw_Gasha.main(null);
		this.mw_Gcolo.main(null);
		this.mw_Force.main(null);
		this.mw_Develop.main(null);
		this.mw_CommentBer.main(null);
		this.mw_Quest.main(null);
		this.mw_BaseLv01.main(null);
		this.mw_GP_CAP.main(null);
		if (this.opeWindow)
		{
			this.mw_Comment.main(null);
		}
		this.mainWindow_Gauge.main(null);
		this.mainWindow_BaseLv02.main(null);
		// Width of the energy bar is current over max; for example 25 of 50 gives a scale of 0.5.
		// It is set before `mw_EN.main` so the new value applies this frame.
		this.mw_EN.scale.x = GlobalDatas.m_userdata.LoaclPoint / GlobalDatas.m_userdata.m_maxEN;
		this.mw_EN.main(null);
		this.mw_CommentBase.main(null);
		this.mw_SpeedInfo.main(null);
		// Each tap effect follows the same pattern: play it until it ends, then clear its flag and
		// `waitAnime` and push the matching sub-scene. Only after the effect ends does the
		// sub-scene open.
		if (this.mw_GashaTouchFlag)
		{
			this.mw_gashaTouchEffect.main(null);
			if (this.mw_gashaTouchEffect.isEnd())
			{
				this.mw_GashaTouchFlag = false;
				this.waitAnime = false;
				MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[]
				{
					new WebMenu(false, MenuScene.m_instance, NetworkConnectList.GASHA, 0, null, null, false)
				});
			}
		}
		if (this.mw_baseTouchFlag)
		{
			this.mw_baseTouchEffect.main(null);
			if (this.mw_baseTouchEffect.isEnd())
			{
				this.mw_baseTouchFlag = false;
				this.waitAnime = false;
				MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[]
				{
					new PerformanceWindow2()
				});
			}
		}
		if (this.mw_gcoloTouchFlag)
		{
			this.mw_gcoloTouchEffect.main(null);
			if (this.mw_gcoloTouchEffect.isEnd())
			{
				this.mw_gcoloTouchFlag = false;
				this.waitAnime = false;
				MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[]
				{
					new ColiseumScene(MenuScene.m_instance, true, true)
				});
			}
		}
		if (this.mw_questTouchFlag)
		{
			this.mw_questTouchEffect.main(null);
			if (this.mw_questTouchEffect.isEnd())
			{
				this.mw_questTouchFlag = false;
				this.waitAnime = false;
				MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[]
				{
					new QuestSelectScene(MenuScene.m_instance)
				});
			}
		}
		if (this.mw_ForceTouchFlag)
		{
			this.mw_ForceTouchEffect.main(null);
			if (this.mw_ForceTouchEffect.isEnd())
			{
				this.mw_ForceTouchFlag = false;
				this.waitAnime = false;
				MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[]
				{
					new ForceBrigade(MenuScene.m_instance, false, 0, false, 0, true)
				});
			}
		}
		if (this.mw_DevelopTouchFlag)
		{
			this.mw_DevelopTouchEffect.main(null);
			if (this.mw_DevelopTouchEffect.isEnd())
			{
				this.mw_DevelopTouchFlag = false;
				this.waitAnime = false;
				MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[]
				{
					new DevelopMainWindow(false, true)
				});
			}
		}
		if (this.mw_ShopTouchFlag)
		{
			this.mw_shopTouchEffect.main(null);
			if (this.mw_shopTouchEffect.isEnd())
			{
				this.mw_ShopTouchFlag = false;
				this.waitAnime = false;
				MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[]
				{
					new ShopWindow2(MenuScene.m_instance)
				});
			}
		}
		// Taps are read only when no effect is playing and the slide-in/out has finished. The
		// checks are separate ifs, not else-ifs, so one release inside two overlapping areas sets
		// both flags.
		if (!this.waitAnime && !this.inoutWait && flag)
		{
			if (this.mw_baseTouch.isTouchUp(input))
			{
				// Restarts the effect from its beginning. `waitAnime` blocks further taps until
				// the completion block above clears it.
				this.mw_baseTouchEffect.reset();
				this.mw_baseTouchFlag = true;
				this.waitAnime = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				// Gives `IResInput` a callback that reports when this effect has finished, tying
				// the input lock to the effect's lifetime.
				IResInput.addLockWait(new IResInput.keyWaitCallback[]
				{
					() => this.mw_baseTouchEffect.isEnd()
				});
			}
			// The money panel area opens the shop, through `mw_shopTouchEffect`.
			if (this.mw_GpTouch.isTouchUp(input))
			{
				this.mw_shopTouchEffect.reset();
				this.mw_ShopTouchFlag = true;
				this.waitAnime = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				IResInput.addLockWait(new IResInput.keyWaitCallback[]
				{
					() => this.mw_shopTouchEffect.isEnd()
				});
			}
			if (this.mw_gcoloTouch.isTouchUp(input))
			{
				this.mw_gcoloTouchEffect.reset();
				this.mw_gcoloTouchFlag = true;
				this.waitAnime = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				IResInput.addLockWait(new IResInput.keyWaitCallback[]
				{
					() => this.mw_gcoloTouchEffect.isEnd()
				});
			}
			if (this.mw_DevelopTouch.isTouchUp(input))
			{
				this.mw_DevelopTouchEffect.reset();
				this.mw_DevelopTouchFlag = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				this.waitAnime = true;
				IResInput.addLockWait(new IResInput.keyWaitCallback[]
				{
					() => this.mw_DevelopTouchEffect.isEnd()
				});
			}
			// The close tap counts only while the close button is shown. Because the open button
			// appears only after this effect ends, one release cannot trigger both.
			if (this.mw_closeTouch.isTouchUp(input) && this.mw_MenuCloseFlag)
			{
				this.mw_closeTouchEffect.reset();
				this.mw_closeTouchFlag = true;
				this.waitAnime = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				IResInput.addLockWait(new IResInput.keyWaitCallback[]
				{
					() => this.mw_closeTouchEffect.isEnd()
				});
			}
			if (this.mw_questTouch.isTouchUp(input))
			{
				this.mw_questTouchEffect.reset();
				this.mw_questTouchFlag = true;
				this.waitAnime = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				IResInput.addLockWait(new IResInput.keyWaitCallback[]
				{
					() => this.mw_questTouchEffect.isEnd()
				});
			}
			// The open tap counts only while the open button is shown.
			if (this.mw_openTouch.isTouchUp(input) && this.mw_MenuOpenFlag)
			{
				this.mw_openTouchEffect.reset();
				this.mw_openTouchFlag = true;
				this.waitAnime = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				IResInput.addLockWait(new IResInput.keyWaitCallback[]
				{
					() => this.mw_openTouchEffect.isEnd()
				});
			}
			if (this.mw_ForceTouch.isTouchUp(input))
			{
				this.mw_ForceTouchEffect.reset();
				this.mw_ForceTouchFlag = true;
				this.waitAnime = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				IResInput.addLockWait(new IResInput.keyWaitCallback[]
				{
					() => this.mw_ForceTouchEffect.isEnd()
				});
			}
			if (this.mw_GashaTouch.isTouchUp(input))
			{
				this.mw_gashaTouchEffect.reset();
				this.mw_GashaTouchFlag = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				this.waitAnime = true;
				IResInput.addLockWait(new IResInput.keyWaitCallback[]
				{
					() => this.mw_gashaTouchEffect.isEnd()
				});
			}
		}
	}

	/// <summary>
	/// Draw order is the layering: later calls appear over earlier ones, so the tap effects at the
	/// end sit on top of everything.
	/// </summary>
	public void draw()
	{
		if (this.opeWindow)
		{
			this.mw_Comment.draw();
		}
		this.mw_gcoloNum.draw();
		if (this.mw_MenuOpenFlag)
		{
			this.mw_MenuOpen.draw();
		}
		if (this.mw_MenuCloseFlag)
		{
			this.mw_MenuClose.draw();
		}
		if (this.mw_openTouchFlag)
		{
			this.mw_openTouchEffect.draw();
		}
		if (this.mw_closeTouchFlag)
		{
			this.mw_closeTouchEffect.draw();
		}
		this.mw_CommentBer.draw();
		this.mainWindow_Tiket.draw();
		this.mw_Gasha.draw();
		this.mw_Gcolo.draw();
		this.mw_FreeTiket.draw();
		this.mw_GoldTiket.draw();
		this.mw_PraTiket.draw();
		this.mw_Force.draw();
		this.mw_Develop.draw();
		this.mw_Quest.draw();
		this.mw_gp.draw();
		this.mw_BaseLv01.draw();
		this.mw_capital.draw();
		this.mw_GP_CAP.draw();
		// Clears depth over the full 720 by 480 area before the circle, so the circle and what
		// follows are not hidden by depth from earlier draws.
		IRes2DManager.clearDepth(0f, 0f, 720f, 480f, 100f);
		// The experience circle is scaled by 40, turned -90 degrees, placed with the gauge's
		// matrix and then shifted by 35,35. The last argument is 290 times exp over next exp; for
		// example 30 of 60 gives 145. Both values are cast to float, so the ratio is not
		// truncated.
		IRes2DManager.drawCircle(string.Empty, new UnityEngine.Color(0f, 0f, 0f, 0f), IRes.Math.Matrix44.createScale(40f, 40f, 1f) * IRes.Math.Matrix44.createRotationZDeg(-90f) * this.mainWindow_Gauge.getMatrix() * IRes.Math.Matrix44.createTranslate(35f, 35f, 0f), 290f * ((float)GlobalDatas.m_userdata.m_colonyExp / (float)GlobalDatas.m_userdata.m_colonyNextExp));
		this.mainWindow_Gauge.draw();
		this.mainWindow_BaseLv02.draw();
		this.mw_EN.draw();
		this.mw_questENText_BG.draw();
		this.mw_questENText.draw();
		this.mw_CommentBase.draw();
		this.mw_lvtext.draw();
		// The ticker is hidden during slides. The bounds check also covers an empty list or an
		// index left over from a longer list.
		if (!this.inoutWait && GMenu_MainWindow.commentList.Count > GMenu_MainWindow.commentIndex)
		{
			IRes2DManager.drawText(GMenu_MainWindow.commentList[GMenu_MainWindow.commentIndex], GMenu_MainWindow.commentOffset, 463f, 0f, UnityEngine.Color.white, 10f, 10f, UnityEngine.TextAnchor.MiddleRight);
			// Flushes the text queued by `drawText` so the ticker appears before the sprites drawn
			// after it.
			IRes2DManager.textBufferDraw();
		}
		this.mw_SpeedInfo.draw();
		if (this.mw_GashaTouchFlag)
		{
			this.mw_gashaTouchEffect.draw();
		}
		if (this.mw_baseTouchFlag)
		{
			this.mw_baseTouchEffect.draw();
		}
		if (this.mw_gcoloTouchFlag)
		{
			this.mw_gcoloTouchEffect.draw();
		}
		if (this.mw_questTouchFlag)
		{
			this.mw_questTouchEffect.draw();
		}
		if (this.mw_ForceTouchFlag)
		{
			this.mw_ForceTouchEffect.draw();
		}
		if (this.mw_DevelopTouchFlag)
		{
			this.mw_DevelopTouchEffect.draw();
		}
		if (this.mw_ShopTouchFlag)
		{
			this.mw_shopTouchEffect.draw();
		}
	}

	/// <summary>
	/// Scrolls the ticker 2 units left per frame. When the right edge passes below 0, it moves to
	/// the next entry and restarts at 720 plus that entry's width. For example, a width of 200
	/// starts at 920, with the text's left edge at 720, and reaches -2 after 461 calls, by which
	/// point the text has fully left the screen.
	/// </summary>
	private void commentUpdate()
	{
		// With no comments there is nothing to index, so the offset and index stay untouched.
		if (GMenu_MainWindow.commentList.Count == 0)
		{
			return;
		}
		GMenu_MainWindow.commentOffset -= 2f;
		if (GMenu_MainWindow.commentOffset < 0f)
		{
			GMenu_MainWindow.commentIndex++;
			if (GMenu_MainWindow.commentIndex >= GMenu_MainWindow.commentList.Count)
			{
				GMenu_MainWindow.commentIndex = 0;
			}
			GMenu_MainWindow.commentOffset = 720f + IRes2DManager.getStringWidth(GMenu_MainWindow.commentList[GMenu_MainWindow.commentIndex], 10f);
		}
	}

	/// <summary>
	/// Finished once `setEndMode` has switched the money panel track to mode 1 and it has run to
	/// its end, and `main` has cleared `inoutWait` after all three tracks ended. This needs `main`
	/// to keep being called after `setEndMode`.
	/// </summary>
	public virtual bool isEnd()
	{
		return !this.inoutWait && this.mw_gpAnime.mode == 1 && this.mw_gpAnime.end;
	}

	/// <summary>
	/// Starts the exit: all three slide tracks switch to mode 1 and are restarted. `inoutWait`
	/// blocks taps and the ticker until `main` sees them end.
	/// </summary>
	public virtual void setEndMode()
	{
		this.inoutWait = true;
		this.m_endMode = true;
		this.mw_gpAnime.mode = (this.mw_baseAnime.mode = (this.mw_lowerAnime.mode = 1));
		this.mw_gpAnime.end = (this.mw_baseAnime.end = (this.mw_lowerAnime.end = false));
	}

	public bool isEndMode()
	{
		return this.m_endMode;
	}

	/// <summary>
	/// Rebuilds the ticker from the given strings, each with ID 0 and an empty name, then appends
	/// the last bulletin from the backups. Null array entries and a null array are skipped. New
	/// list objects replace the old ones, and the backups are not changed here, so repeated calls
	/// do not pile up copies. Index and offset are not reset.
	/// </summary>
	public static void setComments(params string[] strs)
	{
		GMenu_MainWindow.commentList = new List<string>();
		GMenu_MainWindow.commentID = new List<int>();
		GMenu_MainWindow.commentName = new List<string>();
		if (strs != null)
		{
			for (int i = 0; i < strs.Length; i++)
			{
				if (strs[i] != null)
				{
					GMenu_MainWindow.commentList.Add(strs[i]);
					GMenu_MainWindow.commentID.Add(0);
					GMenu_MainWindow.commentName.Add(string.Empty);
				}
			}
		}
		for (int i = 0; i < GMenu_MainWindow.commentListBackup.Count; i++)
		{
			GMenu_MainWindow.commentList.Add(GMenu_MainWindow.commentListBackup[i]);
			GMenu_MainWindow.commentID.Add(GMenu_MainWindow.commentIDBackup[i]);
			GMenu_MainWindow.commentName.Add(GMenu_MainWindow.commentNameBackup[i]);
		}
	}

	/// <summary>
	/// Throttle for the bulletin request. The server sets it to the wait, in minutes, that it
	/// returns.
	/// </summary>
	private static TimeSpan waitTime;

	/// <summary>
	/// Time of the last successful bulletin fetch. Before any fetch it holds `DateTime`'s default,
	/// so the first `createTimeThread` call always passes the throttle check.
	/// </summary>
	private static DateTime bulletinTime;

	/// <summary>
	/// Returns null while the server-given wait since the last successful fetch has not passed, so
	/// callers must handle null. Otherwise it returns a request object whose success handler
	/// replaces the shared ticker lists.
	/// </summary>
	public static NetworkThreadObject createTimeThread(bool dummy = true)
	{
		if (DateTime.Now - GMenu_MainWindow.bulletinTime < GMenu_MainWindow.waitTime)
		{
			return null;
		}
		// The request is built lazily through the setup delegate and carries only the saved user
		// ID.
		NetworkThreadObject.connectSetup setup = new NetworkThreadObject.connectSetup(() => new PrilaLio.GameConnectProt.get_bulletin_Q
		{
			user_id = LocalSaveData.getUserID()
		});
		NetworkThreadObject.connectSuccess success = new NetworkThreadObject.connectSuccess(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			PrilaLio.GameConnectProt.get_bulletin_R get_bulletin_R = (PrilaLio.GameConnectProt.get_bulletin_R)r;
			// A successful reply clears the current ticker, including entries added by
			// `setComments`, before loading the new bulletin.
			GMenu_MainWindow.commentIndex = 0;
			GMenu_MainWindow.commentList.Clear();
			GMenu_MainWindow.commentOffset = 0f;
			GMenu_MainWindow.commentID.Clear();
			GMenu_MainWindow.commentName.Clear();
			for (int i = 0; i < get_bulletin_R.bulletin_array.Length; i++)
			{
				// A tagged entry has its opening tag removed, and the tag's closing `">` and
				// `</user>` become commas. It is then split into at most three parts: ID, name and
				// the rest of the message. For example, `<user user-id="42">abc</user> hi` becomes
				// `42,abc, hi`, which gives ID 42, name "abc" and text "abc hi". Any text before
				// the tag ends up in the ID part.
				if (get_bulletin_R.bulletin_array[i].IndexOf("<user user-id=\"") >= 0)
				{
					string text = get_bulletin_R.bulletin_array[i].Replace("<user user-id=\"", string.Empty);
					text = text.Replace("\">", ",");
					text = text.Replace("</user>", ",");
					string[] array = text.Split(new char[]
					{
						','
					}, 3);
					// Each Add has its own try, so a failed int parse or a missing part skips only
					// that one Add while the others still run.
					try
					{
						GMenu_MainWindow.commentID.Add(int.Parse(array[0]));
					}
					catch (Exception)
					{
					}
					try
					{
						GMenu_MainWindow.commentName.Add(array[1]);
					}
					catch (Exception)
					{
					}
					try
					{
						GMenu_MainWindow.commentList.Add(array[1] + array[2]);
					}
					catch (Exception)
					{
					}
				}
				else
				{
					GMenu_MainWindow.commentID.Add(0);
					GMenu_MainWindow.commentName.Add(string.Empty);
					GMenu_MainWindow.commentList.Add(get_bulletin_R.bulletin_array[i]);
				}
			}
			// Copies are kept so a later `setComments` can add its own strings in front and still
			// keep this bulletin.
			GMenu_MainWindow.commentListBackup = new List<string>(GMenu_MainWindow.commentList);
			GMenu_MainWindow.commentIDBackup = new List<int>(GMenu_MainWindow.commentID);
			GMenu_MainWindow.commentNameBackup = new List<string>(GMenu_MainWindow.commentName);
			// Starts the first entry just off the right edge, at 720 plus its width, so it scrolls
			// in rather than appearing mid-screen. When the list is empty, the offset stays 0.
			if (GMenu_MainWindow.commentList.Count > 0)
			{
				GMenu_MainWindow.commentOffset = 720f + IRes2DManager.getStringWidth(GMenu_MainWindow.commentList[GMenu_MainWindow.commentIndex], 10f);
			}
			// The throttle is updated only on success, so a failed request leaves the next call
			// free to try again.
			GMenu_MainWindow.bulletinTime = DateTime.Now;
			GMenu_MainWindow.waitTime = TimeSpan.FromMinutes((double)get_bulletin_R.time);
		});
		// The local handlers are passed through `MenuScene`'s wrappers before use; the local error
		// handler itself does nothing.
		NetworkThreadObject.connectSuccess success2 = MenuScene.m_instance.createSuccessCall(success);
		MenuScene.addCallback error = new MenuScene.addCallback(delegate()
		{
		});
		NetworkThreadObject.connectError error2 = MenuScene.m_instance.createErrorCall(error);
		// `dummy` is passed straight through to the request object.
		return new NetworkThreadObject(setup, success2, error2, dummy, 200, 0, false, string.Empty);
	}
}
