/*
 * Builds and runs a scrollable main-menu screen of animated buttons, each paired with a touch
 * region and a press effect. A completed tap opens another scene, a dialog or an outside link.
 * init wires the parent chain, creates the two slide animations and registers frame_main and
 * frame_draw with a window frame; main, draw and end_draw then do the per-frame work. main serves
 * m_cond first, then webview, then plays the slide while inoutWait holds, and only then updates
 * the frame. A tap sets a per-button flag and waitAnime, the effect plays out over later frames,
 * and the action runs when it ends. setEndMode replays the slide for leaving, and isEnd reports
 * when that pass has finished.
 */
using System;
using ZenleVo;
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// メインメニュー
/// </summary>
public class GMenu_MainMenu{
	// メニューデータ

	// 戻り値系
	public IRes_UnityTouchState em_helpTouch =
		new IRes_UnityTouchState (
			new IRes.Math.Vector3 (0, 0, 0),
			new IRes.Math.Vector3 (1, 1, 1),
			0f,
			new Vector2 (74, 35),
			-1,
			new Vector2 (0, 0),
			new Vector2 (148, 0),
			new Vector2 (148, 70),
			new Vector2 (0, 70));
	public bool	 em_codeTouchFlag;
	/// <summary>
	/// Every touch region in this class is built with identical arguments: a 148 by 70 rectangle
	/// given by its four corners, with (74, 35) being exactly half that size. Its screen position
	/// comes only from the button it is rooted to in init, so the same numbers serve every button.
	/// </summary>
	public IRes_UnityTouchState em_codeTouch =
		new IRes_UnityTouchState (
			new IRes.Math.Vector3 (0, 0, 0),
			new IRes.Math.Vector3 (1, 1, 1),
			0f,
			new Vector2 (74,35),
			-1,
			new Vector2 (0, 0),
			new Vector2 (148, 0),
			new Vector2 (148, 70),
			new Vector2 (0, 70));

	public IRes_UnityTouchState mm_eventTouch =
		new IRes_UnityTouchState (
			new IRes.Math.Vector3 (0, 0, 0),
			new IRes.Math.Vector3 (1, 1, 1),
			0f,
			new Vector2 (74,35),
			-1,
			new Vector2 (0, 0),
			new Vector2 (148, 0),
			new Vector2 (148, 70),
			new Vector2 (0, 70));
	
	public IRes_UnityTouchState em_appTouch =
		new IRes_UnityTouchState (
			new IRes.Math.Vector3 (0, 0, 0),
			new IRes.Math.Vector3 (1, 1, 1),
			0f,
			new Vector2 (74, 35),
			-1,
			new Vector2 (0, 0),
			new Vector2 (148, 0),
			new Vector2 (148, 70),
			new Vector2 (0, 70));
	public IRes_UnityTouchState em_telTouch =
		new IRes_UnityTouchState (
			new IRes.Math.Vector3 (0, 0, 0),
			new IRes.Math.Vector3 (1, 1, 1),
			0f,
			new Vector2 (74, 35),
			-1,
			new Vector2 (0, 0),
			new Vector2 (148, 0),
			new Vector2 (148, 70),
			new Vector2 (0, 70));

	public IRes_UnityTouchState em_takingTouch =
		new IRes_UnityTouchState (
			new IRes.Math.Vector3 (0, 0, 0),
			new IRes.Math.Vector3 (1, 1, 1),
			0f,
			new Vector2 (74,35),
			-1,
			new Vector2 (0, 0),
			new Vector2 (148, 0),
			new Vector2 (148, 70),
			new Vector2 (0, 70));
	public IRes_UnityTouchState em_treadTouch =
		new IRes_UnityTouchState (
			new IRes.Math.Vector3 (0, 0, 0),
			new IRes.Math.Vector3 (1, 1, 1),
			0f,
			new Vector2 (74,35),
			-1,
			new Vector2 (0, 0),
			new Vector2 (148, 0),
			new Vector2 (148, 70),
			new Vector2 (0, 70));
	public IRes_UnityTouchState em_kiyakuTouch =
		new IRes_UnityTouchState (
			new IRes.Math.Vector3 (0, 0, 0),
			new IRes.Math.Vector3 (1, 1, 1),
			0f,
			new Vector2 (74,35),
			-1,
			new Vector2 (0, 0),
			new Vector2 (148, 0),
			new Vector2 (148, 70),
			new Vector2 (0, 70));
	public IRes_UnityTouchState mm_treadTouch =
		new IRes_UnityTouchState (
			new IRes.Math.Vector3 (0, 0, 0),
			new IRes.Math.Vector3 (1, 1, 1),
			0f,
			new Vector2 (74,35),
			-1,
			new Vector2 (0, 0),
			new Vector2 (148, 0),
			new Vector2 (148, 70),
			new Vector2 (0, 70));
	public IRes_UnityTouchState mm_infoTouch =
		new IRes_UnityTouchState (
			new IRes.Math.Vector3 (0, 0, 0),
			new IRes.Math.Vector3 (1, 1, 1),
			0f,
			new Vector2 (74,35),
			-1,
			new Vector2 (0, 0),
			new Vector2 (148, 0),
			new Vector2 (148, 70),
			new Vector2 (0, 70));
	public IRes_UnityTouchState em_comTouch =
		new IRes_UnityTouchState (
			new IRes.Math.Vector3 (0, 0, 0),
			new IRes.Math.Vector3 (1, 1, 1),
			0f,
			new Vector2 (74,35),
			-1,
			new Vector2 (0, 0),
			new Vector2 (148, 0),
			new Vector2 (148, 70),
			new Vector2 (0, 70));
	public IRes_UnityTouchState em_opeTouch =
		new IRes_UnityTouchState (
			new IRes.Math.Vector3 (0, 0, 0),
			new IRes.Math.Vector3 (1, 1, 1),
			0f,
			new Vector2 (74,35),
			-1,
			new Vector2 (0, 0),
			new Vector2 (148, 0),
			new Vector2 (148, 70),
			new Vector2 (0, 70));
	public IRes_UnityTouchState em_userTouch =
		new IRes_UnityTouchState (
			new IRes.Math.Vector3 (0, 0, 0),
			new IRes.Math.Vector3 (1, 1, 1),
			0f,
			new Vector2 (74,35),
			-1,
			new Vector2 (0, 0),
			new Vector2 (148, 0),
			new Vector2 (148, 70),
			new Vector2 (0, 70));
	public IRes_UnityTouchState em_bookTouch =
		new IRes_UnityTouchState (
			new IRes.Math.Vector3 (0, 0, 0),
			new IRes.Math.Vector3 (1, 1, 1),
			0f,
			new Vector2 (74,35),
			-1,
			new Vector2 (0, 0),
			new Vector2 (148, 0),
			new Vector2 (148, 70),
			new Vector2 (0, 70));
	public IRes_UnityTouchState em_optionTouch =
		new IRes_UnityTouchState (
			new IRes.Math.Vector3 (0, 0, 0),
			new IRes.Math.Vector3 (1, 1, 1),
			0f,
			new Vector2 (74,35),
			-1,
			new Vector2 (0, 0),
			new Vector2 (148, 0),
			new Vector2 (148, 70),
			new Vector2 (0, 70));
	public IRes_UnityTouchState em_showTouch =
		new IRes_UnityTouchState (
			new IRes.Math.Vector3 (0, 0, 0),
			new IRes.Math.Vector3 (1, 1, 1),
			0f,
			new Vector2 (74,35),
			-1,
			new Vector2 (0, 0),
			new Vector2 (148, 0),
			new Vector2 (148, 70),
			new Vector2 (0, 70));
	public IRes_UnityTouchState mm_topTouch =
		new IRes_UnityTouchState (
			new IRes.Math.Vector3 (0, 0, 0),
			new IRes.Math.Vector3 (1, 1, 1),
			0f,
			new Vector2 (74,35),
			-1,
			new Vector2 (0, 0),
			new Vector2 (148, 0),
			new Vector2 (148, 70),
			new Vector2 (0, 70));
	public IRes_UnityTouchState mm_freeTouch =
		new IRes_UnityTouchState (
			new IRes.Math.Vector3 (0, 0, 0),
			new IRes.Math.Vector3 (1, 1, 1),
			0f,
			new Vector2 (74,35),
			-1,
			new Vector2 (0, 0),
			new Vector2 (148, 0),
			new Vector2 (148, 70),
			new Vector2 (0, 70));
	public IRes_UnityTouchState em_bgTouch =
		new IRes_UnityTouchState (
			new IRes.Math.Vector3 (0, 0, 0),
			new IRes.Math.Vector3 (1, 1, 1),
			0f,
			new Vector2 (74,35),
			-1,
			new Vector2 (0, 0),
			new Vector2 (148, 0),
			new Vector2 (148, 70),
			new Vector2 (0, 70));
	public IRes_UnityTouchState mm_boxTouch =
		new IRes_UnityTouchState (
			new IRes.Math.Vector3 (0, 0, 0),
			new IRes.Math.Vector3 (1, 1, 1),
			0f,
			new Vector2 (74,35),
			-1,
			new Vector2 (0, 0),
			new Vector2 (148, 0),
			new Vector2 (148, 70),
			new Vector2 (0, 70));
	
	public IRes_UnityTouchState mm_friendTouch =
		new IRes_UnityTouchState (
			new IRes.Math.Vector3 (0, 0, 0),
			new IRes.Math.Vector3 (1, 1, 1),
			0f,
			new Vector2 (74,35),
			-1,
			new Vector2 (0, 0),
			new Vector2 (148, 0),
			new Vector2 (148, 70),
			new Vector2 (0, 70));
	public IRes_UnityTouchState em_siteTouch =
		new IRes_UnityTouchState (
			new IRes.Math.Vector3 (0, 0, 0),
			new IRes.Math.Vector3 (1, 1, 1),
			0f,
			new Vector2 (74,35),
			-1,
			new Vector2 (0, 0),
			new Vector2 (148, 0),
			new Vector2 (148, 70),
			new Vector2 (0, 70));
	public IRes_UnityTouchState em_ComLinkTouch =
		new IRes_UnityTouchState (
			new IRes.Math.Vector3 (0, 0, 0),
			new IRes.Math.Vector3 (1, 1, 1),
			0f,
			new Vector2 (74,35),
			-1,
			new Vector2 (0, 0),
			new Vector2 (148, 0),
			new Vector2 (148, 70),
			new Vector2 (0, 70));

	/// <summary>
	/// Created in init to slide mm_Window between y 480 and y 0 over keys 0 and 30; main flips its
	/// mode after each finished pass, so one object serves both entering and leaving.
	/// </summary>
	public IRes_TransAnimeObject			mm_Anime;					//メニュー画面の移動
	/// <summary>
	/// Slides the name bar mm_Name from x -500 to x 90 at y 48; it is updated and flipped in step
	/// with mm_Anime, and isEnd requires both to agree.
	/// </summary>
	private IRes_TransAnimeObject			m_userIDAnime;				//名前ふりがな移動
	/// <summary>
	/// Non-null only while the dialog created when the terms effect ends is up; main then passes
	/// input to it alone and returns, and end_draw draws it on top.
	/// </summary>
	private ALVEDEXCondition.ALVEDEXConditionAgeDraw m_cond = null;
	private	bool				waitAnime = false;	//入力をまたせる(出すときTRUE、リザルトでオフ)

	/// <summary>
	/// Top of the parent chain: mm_Window roots here and mm_Node roots to mm_Window, so every
	/// button and label moves with the window slide.
	/// </summary>
	public IRes_Object				MainMenu = new IRes_Object(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0);			//背景

	public bool			 			mm_chengeFlag = true;	//メニュー移動するか
	public IRes_Object 				mm_Node = new IRes_Object(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0);				//メニュー画面

	/// <summary>
	/// Rooted to mm_Name in init, and the user ID text roots here, so both move with the name bar
	/// rather than with the window.
	/// </summary>
	public IRes_AnimeObject			mm_ID = new IRes_AnimeObject (new IRes.Math.Vector3 (288f, 0f, 0f), new IRes.Math.Vector3 (1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x19, 1f, true);
	/// <summary>
	/// Its root is set to null in init, so it is placed on its own; the starting x of -500 equals
	/// the first key of m_userIDAnime, which keeps it off-screen until the slide runs.
	/// </summary>
	public IRes_AnimeObject			mm_Name = new IRes_AnimeObject (new IRes.Math.Vector3 (-500f, 48f, 0f), new IRes.Math.Vector3 (1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x18, 1f, true);	//ユーザ名(横移動)

	/// <summary>
	/// This is the object mm_Anime moves; the buttons inherit that movement through mm_Node.
	/// </summary>
	public IRes_AnimeObject			mm_Window = new IRes_AnimeObject (new IRes.Math.Vector3 (0, 0, 0), new IRes.Math.Vector3 (1, 1, 1), 0f, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x24, 1f, true);			//ウインドウ背景
	public IRes_AnimeObject			mm_Gamelabel = new IRes_AnimeObject (new IRes.Math.Vector3 (0, 0, 0), new IRes.Math.Vector3 (1, 1, 1), 0f, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x58, 1f, true);	//ゲームニュースラベル

	/// <summary>
	/// Button grid: three columns at x 1, 164 and 325, rows 77 apart (26, 103, 180). The 77 matches
	/// the band height frame_draw tests, so each row is culled as one strip.
	/// </summary>
	public IRes_AnimeObject			mm_Tread = new IRes_AnimeObject (new IRes.Math.Vector3 (1f, 26f, 0f), new IRes.Math.Vector3 (1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x22, 1f, true);
	public IRes_AnimeObject			em_Tread = new IRes_AnimeObject (new IRes.Math.Vector3 (164f, 26f, 0f), new IRes.Math.Vector3 (1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x2d, 1f, true);
	public IRes_AnimeObject			mm_Free = new IRes_AnimeObject (new IRes.Math.Vector3 (325f, 26f, 0f), new IRes.Math.Vector3 (1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x1f, 1f, true);
	public IRes_AnimeObject			mm_Box = new IRes_AnimeObject (new IRes.Math.Vector3 (1f, 103f, 0f), new IRes.Math.Vector3 (1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x1a, 1f, true);
	public IRes_AnimeObject			mm_Top = new IRes_AnimeObject (new IRes.Math.Vector3 (164f, 103f, 0f), new IRes.Math.Vector3 (1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 30, 1f, true);
	public IRes_AnimeObject			mm_Friend = new IRes_AnimeObject (new IRes.Math.Vector3 (325f, 103f, 0f), new IRes.Math.Vector3 (1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x1d, 1f, true);

	public IRes_AnimeObject			em_Book = new IRes_AnimeObject (new IRes.Math.Vector3 (1f, 180f, 0f), new IRes.Math.Vector3 (1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x29, 1f, true);
	public IRes_AnimeObject			em_Help = new IRes_AnimeObject (new IRes.Math.Vector3 (164f, 180f, 0f), new IRes.Math.Vector3 (1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 40, 1f, true);

	/// <summary>
	/// Section labels sit 26 above the row they head, for example 266 for the row at 292, and 455
	/// for the row at 481.
	/// </summary>
	public IRes_AnimeObject			mm_Infolabel = new IRes_AnimeObject (new IRes.Math.Vector3 (0, 266, 0), new IRes.Math.Vector3 (1, 1, 1), 0f, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x57, 1f, true);

	public IRes_AnimeObject			mm_Info = new IRes_AnimeObject (new IRes.Math.Vector3 (1f, 292f, 0f), new IRes.Math.Vector3 (1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x1b, 1f, true);
	public IRes_AnimeObject			mm_Event = new IRes_AnimeObject (new IRes.Math.Vector3 (164f, 292f, 0f), new IRes.Math.Vector3 (1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x20, 1f, true);
	public IRes_AnimeObject			em_site = new IRes_AnimeObject (new IRes.Math.Vector3 (325f, 292f, 0f), new IRes.Math.Vector3 (1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x34, 1f, true);

	public IRes_AnimeObject			em_Community = new IRes_AnimeObject(new IRes.Math.Vector3(1, 369, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x31, 1f, true);				//公式コミュニティ
	public IRes_AnimeObject			em_CommunityLink = new IRes_AnimeObject(new IRes.Math.Vector3(164, 369, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x40, 1f, true);

	public IRes_AnimeObject			mm_Userlabel = new IRes_AnimeObject (new IRes.Math.Vector3 (0, 455, 0), new IRes.Math.Vector3 (1, 1, 1), 0f, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x59, 1f, true);	//ユーザーラベル
	public IRes_AnimeObject			em_UserInfo = new IRes_AnimeObject (new IRes.Math.Vector3 (1f, 481f, 0f), new IRes.Math.Vector3 (1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x27, 1f, true);
	public IRes_AnimeObject			em_TakingOver = new IRes_AnimeObject (new IRes.Math.Vector3 (164f, 481f, 0f), new IRes.Math.Vector3 (1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 50, 1f, true);

	public IRes_AnimeObject			mm_Collectionlabel = new IRes_AnimeObject (new IRes.Math.Vector3 (0, 567, 0), new IRes.Math.Vector3 (1, 1, 1), 0f, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x56, 1f, true);	//図鑑ラベル
	public IRes_AnimeObject			em_Operator = new IRes_AnimeObject(new IRes.Math.Vector3(1, 593, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x2c, 1f, true);				//オペレーター
	public IRes_AnimeObject			em_BGChenge = new IRes_AnimeObject(new IRes.Math.Vector3(164, 593, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x2b, 1f, true);					//バックグランド
	public IRes_AnimeObject			em_Option = new IRes_AnimeObject(new IRes.Math.Vector3(325, 593, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x2f, 1f, true);				//オプション

	public IRes_AnimeObject			mm_Otherlabel = new IRes_AnimeObject (new IRes.Math.Vector3 (0, 679, 0), new IRes.Math.Vector3 (1, 1, 1), 0f, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 90, 1f, true);
	public IRes_AnimeObject			em_Kiyaku = new IRes_AnimeObject(new IRes.Math.Vector3(1, 705, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x25, 1f, true);				//約款
	public IRes_AnimeObject			em_Tel = new IRes_AnimeObject(new IRes.Math.Vector3(164, 705, 0), new IRes.Math.Vector3(1f, 1, 1), 0f, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x33, 1f, true);					//電話をかける
	/// <summary>
	/// 0x145 is 325 and 0x2c1 is 705, so this button takes the third column of the row at 705,
	/// beside em_Kiyaku and em_Tel.
	/// </summary>
	public IRes_AnimeObject			em_App = new IRes_AnimeObject(new IRes.Math.Vector3(0x145, 0x2c1, 0), new IRes.Math.Vector3(1, 1, 1), 0f, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x30, 1f, true);				//アプリリンク

	/// <summary>
	/// 0x30e is 782, which is 705 plus 77, the next row in the grid.
	/// </summary>
	public IRes_AnimeObject			em_code = new IRes_AnimeObject(new IRes.Math.Vector3(1, 0x30e, 0), new IRes.Math.Vector3(1, 1, 1), 0f, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x2e, 1f, true);				//シリアルコード
	public IRes_AnimeObject			em_Show = new IRes_AnimeObject(new IRes.Math.Vector3(164, 0x30e, 0), new IRes.Math.Vector3(1, 1, 1), 0f, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x26, 1f, true);					//プレイガイド


	/// <summary>
	/// Positioned relative to mm_ID, which itself follows mm_Name, so the offset (70, 21) is inside
	/// the name bar.
	/// </summary>
	public IRes_TextObject			mm_userID = new IRes_TextObject(new IRes.Math.Vector3(70, 21, 0), new IRes.Math.Vector3(1, 1, 1), 0f, "12345678", new Color (1f, 1f, 1f, 1f), new Vector2(10, 10), TextAnchor.MiddleLeft);	//ユーザID
	public IRes_TextObject			mm_nameText = new IRes_TextObject(new IRes.Math.Vector3(145, 22, 0), new IRes.Math.Vector3(1, 1, 1), 0f, "名前を入力", new Color (1f, 1f, 1f, 1f), new Vector2(8, 8), TextAnchor.MiddleLeft);	//ユーザ名

	/// <summary>
	/// Every press effect starts at the origin and gets its place from the button it is rooted to
	/// in init; all play at GameParameter.button_effect_speed.
	/// </summary>
	public IRes_AnimeObject			em_optionEffect = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x35, GameParameter.button_effect_speed, true);	//オプションエフェクト
	public IRes_AnimeObject			mm_infoEffect = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x23, GameParameter.button_effect_speed, true);				//インフォメーションエフェクト
	public IRes_AnimeObject			mm_freeEffect = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x23, GameParameter.button_effect_speed, true);					//フリーエフェクト
	public IRes_AnimeObject			em_bgEffect = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x35, GameParameter.button_effect_speed, true);					//backグランドエフェクト
	public IRes_AnimeObject			em_telEffect = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x35, GameParameter.button_effect_speed, true);					//電話をかけるエフェクト
	public IRes_AnimeObject			em_kiyakuEffect = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x35, GameParameter.button_effect_speed, true);				//約款エフェクト
	public IRes_AnimeObject			mm_eventEffect = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x23, GameParameter.button_effect_speed, true);				//イベントエフェクト
	public IRes_AnimeObject			em_comEffect = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x35, GameParameter.button_effect_speed, true);					//公式コミュニティエフェクト
	public IRes_AnimeObject			mm_friendEffect = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x23, GameParameter.button_effect_speed, true);				//フレンドエフェクト
	public IRes_AnimeObject			mm_topEffect = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x23, GameParameter.button_effect_speed, true);				//トップエフェクト
	public IRes_AnimeObject			em_appEffect = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x35, GameParameter.button_effect_speed, true);					//アプリエフェクト
	public IRes_AnimeObject			em_helpEffect = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x35, GameParameter.button_effect_speed, true);					//ヘルプエフェクト
	public IRes_AnimeObject			em_siteEffect = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x35, GameParameter.button_effect_speed, true);					//サイトエフェクト
	public IRes_AnimeObject			em_showEffect = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x35, GameParameter.button_effect_speed, true);					//ショーエフェクト
	public IRes_AnimeObject			em_codeEffect = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x35, GameParameter.button_effect_speed, true);					//シリアルエフェクト
	public IRes_AnimeObject			em_takingEffect = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x35, GameParameter.button_effect_speed, true);			//引継ぎ・復元エフェクト
	public IRes_AnimeObject			em_opeEffect = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x35, GameParameter.button_effect_speed, true);						//オペレータエフェクト
	public IRes_AnimeObject			em_treadEffect = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x23, GameParameter.button_effect_speed, true);					//エフェクト
	public IRes_AnimeObject			mm_BoxEffect = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x23, GameParameter.button_effect_speed, true);					//BOXエフェクト
	public IRes_AnimeObject			em_bookEffect = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x35, GameParameter.button_effect_speed, true);					//図鑑エフェクト
	public IRes_AnimeObject			mm_treadEffect = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x23, GameParameter.button_effect_speed, true);					//商人の一団エフェクト
	public IRes_AnimeObject			em_userEffect = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x35, GameParameter.button_effect_speed, true);					//ユーザー情報エフェクト
	public IRes_AnimeObject			em_CommunityLinkEffect = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x35, GameParameter.button_effect_speed, true);		//公式リンク


	/// <summary>
	/// Notice badges rooted to the friend and box buttons; frame_main updates them only while
	/// firendRequest or presentFlag is set, and frame_draw also hides them while isInputWait is
	/// true.
	/// </summary>
	public IRes_AnimeObject			em_firend_event = new IRes_AnimeObject (new IRes.Math.Vector3 (0, 0, 0), new IRes.Math.Vector3 (1, 1, 1), 0, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x10, 1f, true);		//フレンドへの通知
	public IRes_AnimeObject			em_present_event = new IRes_AnimeObject (new IRes.Math.Vector3 (0, 0, 0), new IRes.Math.Vector3 (1, 1, 1), 0, "menu/data/anim/main2.bytes", new Color (1f, 1f, 1f, 1f), 0x10, 1f, true);	//BOXへの通知

	/// <summary>
	/// Starts true so the entry slide runs in main before any tap is accepted; main clears it when
	/// both slides finish, and setEndMode sets it again to run the exit slide.
	/// </summary>
	private bool			inoutWait = true;		//戻りウエイト
	/// <summary>
	/// Static, so it is shared by every instance; read only when the event effect ends, and null
	/// there leads straight to the no-event popup.
	/// </summary>
	public static GameEventObject eventInfo = null;
	/// <summary>
	/// Each touch flag is set by an accepted tap in frame_main and cleared on the frame its effect
	/// reports isEnd; while set, the effect is updated in frame_main and drawn in frame_draw.
	/// </summary>
	public bool 			em_treadTouchFlag;
	public bool 			em_takingTouchFlag;
	public bool 			em_siteTouchFlag;
	public bool			em_comTouchFlag;
	public bool			em_comLinkTouchFlag;
	public bool			em_comSupTouchFlag;
	public bool			em_kiyakuTouchFlag;
	public bool			em_helpTouchFlag;
	public bool			em_userTouchFlag;
	public bool			em_bgTouchFlag;

	public bool 			mm_eventTouchFlag;
	public bool 			mm_topTouchFlag;
	public bool 			mm_friendTouchFlag;
	public bool 			mm_treadTouchFlag;
	public bool 			mm_boxTouchFlag;
	public bool 			mm_infoTouchFlag;
	public bool 			mm_freeTouchFlag;
	public bool 			em_telTouchFlag;
	public bool 			em_appTouchFlag;
	public bool			em_showTouchFlag;
	public bool			em_bookTouchFlag;
	public bool			em_opeTouchFlag;
	public bool			em_optionTouchFlag;
	public bool			em_DebugTouchFlag;

	private	bool				m_endMode = false;
	
	/// <summary>
	/// Time.time when the current press began, or -1 when no press is recorded. A tap needs
	/// Time.time minus this below 1, so a -1 never passes because Time.time plus 1 is at least 1.
	/// </summary>
	private	float				touchtime = -1f;
	/// <summary>
	/// Non-null from the app-link tap until the next main call closes it; while set, main and draw
	/// return early.
	/// </summary>
	private	GARRIREXAppLinkWebview	webview = null;
	/// <summary>
	/// Scrolling window holding all buttons and labels; created in init, and its callbacks are
	/// frame_main and frame_draw.
	/// </summary>
	private	IResWindowFrame	frame = null;
	private	bool				firendRequest = false;
	private	bool				presentFlag = false;

	/// <summary>
	/// Toggles the friend badge; frame_main and frame_draw read it every frame, so a change shows
	/// on the next frame.
	/// </summary>
	public void setFriendRequest(bool f){
		firendRequest = f;
	}
	/// <summary>
	/// Toggles the box badge in the same way as setFriendRequest.
	/// </summary>
	public void setPresent(bool f){
		presentFlag = f;
	}

	/// <summary>
	/// 画面構築
	/// </summary>
	public void init(){
		// Two keys at 0 and 30: the window travels from (0, 480) to (0, 0) at
		// GameParameter.move_speed. main reverses the direction after each pass by flipping mode.
		mm_Anime			= new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, mm_Window, 0, new float[]{ 0, 30 }, new Vector3[]{ new Vector3(0, 480, 0), new Vector3(0, 0, 0)});
		// Same two-key timing as mm_Anime so the name bar and the window finish together; x goes
		// from -500 to 90 with y held at 48.
		m_userIDAnime		= new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, mm_Name, 0, new float[]{ 0, 30 }, new Vector3[]{ new Vector3(-500, 48, 0), new Vector3(90, 48, 0)});

		//ルート
		mm_Node.root					= mm_Window;
		// Window to MainMenu, node to window: the two-step chain that lets one animation move the
		// whole grid.
		mm_Window.root					= MainMenu;
		mm_ID.root						= mm_Name;
		// The name bar stays unparented; m_userIDAnime gives it its absolute position.
		mm_Name.root					= null;
		// All buttons and labels root to mm_Node, so their grid coordinates are relative to the
		// sliding window.
		em_Option.root					= mm_Node;
		em_Book.root					= mm_Node;
		em_Show.root					= mm_Node;
		em_Operator.root				= mm_Node;
		em_App.root						= mm_Node;
		em_Tel.root						= mm_Node;
		em_Kiyaku.root					= mm_Node;
		em_Community.root				= mm_Node;
		em_BGChenge.root				= mm_Node;
		mm_nameText.root				= mm_Name;
		em_UserInfo.root				= mm_Node;
		em_Help.root					= mm_Node;
		em_TakingOver.root				= mm_Node;
		em_Tread.root					= mm_Node;
		mm_userID.root					= mm_ID;
		mm_Box.root						= mm_Node;
		em_code.root					= mm_Node;
		mm_Tread.root					= mm_Node;
		mm_Free.root					= mm_Node;
		mm_Info.root					= mm_Node;
		mm_Friend.root					= mm_Node;
		mm_Top.root						= mm_Node;
		mm_Event.root					= mm_Node;
		em_site.root					= mm_Node;


		// Each effect roots to its own button so it plays at that button's position and scrolls
		// with it.
		em_treadEffect.root				= em_Tread;
		em_takingEffect.root			= em_TakingOver;
		mm_BoxEffect.root				= mm_Box;
		em_kiyakuEffect.root			= em_Kiyaku;
		em_telEffect.root				= em_Tel;
		em_comEffect.root				= em_Community;
		mm_eventEffect.root				= mm_Event;
		mm_friendEffect.root			= mm_Friend;
		em_bgEffect.root				= em_BGChenge;
		em_appEffect.root				= em_App;
		mm_infoEffect.root				= mm_Info;
		mm_topEffect.root				= mm_Top;
		em_codeEffect.root				= em_code;
		em_helpEffect.root				= em_Help;
		em_siteEffect.root				= em_site;
		em_optionEffect.root			= em_Option;
		em_showEffect.root				= em_Show;
		mm_freeEffect.root				= mm_Free;
		em_opeEffect.root				= em_Operator;
		em_userEffect.root				= em_UserInfo;
		em_bookEffect.root				= em_Book;
		mm_treadEffect.root				= mm_Tread;

		// 戻り値系
		em_codeTouch.root							= em_code;
		// Each touch region roots to its button, so hit testing follows the button as the frame
		// scrolls or the window slides.
		em_siteTouch.root							= em_site;
		mm_friendTouch.root							= mm_Friend;
		em_optionTouch.root							= em_Option;
		mm_eventTouch.root							= mm_Event;
		em_telTouch.root							= em_Tel;
		em_bookTouch.root							= em_Book;
		em_comTouch.root							= em_Community;
		em_takingTouch.root							= em_TakingOver;
		em_helpTouch.root							= em_Help;
		em_kiyakuTouch.root							= em_Kiyaku;
		mm_boxTouch.root							= mm_Box;
		mm_topTouch.root							= mm_Top;
		em_treadTouch.root							= em_Tread;
		em_userTouch.root							= em_UserInfo;
		em_bgTouch.root								= em_BGChenge;
		mm_freeTouch.root							= mm_Free;
		em_showTouch.root							= em_Show;
		mm_infoTouch.root							= mm_Info;
		mm_treadTouch.root							= mm_Tread;
		em_opeTouch.root							= em_Operator;
		em_appTouch.root							= em_App;
		// The friend badge roots to the friend button, and the box badge roots to the box button
		// below.
		em_firend_event.root						= mm_Friend;
		em_CommunityLink.root						= mm_Node;
		em_ComLinkTouch.root						= em_CommunityLink;
		em_CommunityLinkEffect.root					= em_CommunityLink;

		em_present_event.root						= mm_Box;
		mm_Collectionlabel.root						= mm_Node;
		mm_Infolabel.root							= mm_Node;
		mm_Gamelabel.root							= mm_Node;
		mm_Userlabel.root							= mm_Node;
		mm_Otherlabel.root							= mm_Node;
		//フレーム
		frame								= new IResWindowFrame();	
		// Sets the scroll window's size values and then its position (120, 123).
		frame.setWindowSize (475, 230, 470, 775);
		frame.m_pos.set(120, 123, 0);
		// Hands frame_main and frame_draw to the frame as one callback object; the button update
		// and touch code runs from there.
		frame.addObject(new IResCallBackObject(frame_main, frame_draw));
		// The back sprite and both scroll bars start hidden; main turns the vertical bar on only
		// after a pass that finished in mode 0.
		frame.drawBackSprite = false;
		frame.drawScrollBerHeight = false;
		frame.drawScrollBerWidth = false;
		//シリアルコード
		em_code.anim.ChangeSeq(67);//常に変化
		em_Show.anim.ChangeSeq(67);//常に変化
		//商人団の一団
		if (GlobalDatas.m_userdata.m_colonyLevel < 5) {
			// The trade button gets a different sequence only below colony level 5; at those
			// levels frame_main also ignores taps on it.
			em_Tread.anim.ChangeSeq(70);//常に変化
		}
	}

	/// <summary>
	/// フレームメイン
	/// </summary>
	int frame_main(IResInput input)
	{
		// With no touch held, the press start is forgotten, so the next press records a fresh time
		// at the end of this method.
		if(input.isTouch(0) == false){
			touchtime = -1;
		}
		//===============================================================================================================
		//アニメーション主処理
		mm_Event.main(null);
		mm_Tread.main(null);
		mm_Free.main(null);
		mm_Info.main(null);
		mm_Friend.main(null);
		mm_Top.main(null);
		mm_Box.main(null);
		em_Tel.main(null);
		em_Option.main(null);
		em_App.main(null);
		em_code.main(null);
		em_Tread.main(null);
		em_Operator.main(null);
		em_BGChenge.main(null);
		em_Show.main(null);
		em_Book.main(null);
		em_Kiyaku.main(null);
		em_TakingOver.main(null);
		em_site.main(null);
		em_Community.main(null);
		em_UserInfo.main(null);
		em_Help.main(null);
		em_CommunityLink.main(null);
		mm_Collectionlabel.main(null);
		mm_Infolabel.main(null);
		mm_Gamelabel.main(null);
		mm_Userlabel.main(null);
		mm_Otherlabel.main(null);

		// Each block below follows one pattern: while the flag is set, advance the effect; on the
		// frame it ends, clear the flag and waitAnime, then run the button's action.
		if(em_treadTouchFlag == true){
			em_treadEffect.main(null);
			if(em_treadEffect.isEnd()){
				em_treadTouchFlag = false;
				waitAnime = false;
				// The trade list opens only at colony level 5 or higher, the same level the tap
				// check requires.
				if(GlobalDatas.m_userdata.m_colonyLevel >= 5){
					MenuScene.m_instance.addSubScene(new NewTradeListScene(true));
				}
			}
		}

		if(em_takingTouchFlag == true){
			em_takingEffect.main(null);
			
			if(em_takingEffect.isEnd()){
				em_takingTouchFlag = false;
				waitAnime = false;
				// A new sub-scene is added through the shared MenuScene instance; this menu keeps
				// running underneath.
				MenuScene.m_instance.addSubScene(new InheritingWinBridge());
			}
		}

		if(em_kiyakuTouchFlag == true){
			em_kiyakuEffect.main(null);
			if(em_kiyakuEffect.isEnd()){
				em_kiyakuTouchFlag = false;
				waitAnime = false;
				// Creating this dialog makes main route input only to it, and end_draw draws it,
				// until its end flag is set.
				m_cond = ALVEDEXCondition.ALVEDEXConditionAgeDraw.createObject();
			}
		}
		if(em_telTouchFlag == true){
			em_telEffect.main(null);
			if(em_telEffect.isEnd()){
				// When this effect ends, a fixed support page is opened through
				// Application.OpenURL, outside the game.
				em_telTouchFlag = false;
				waitAnime = false;
				//テレホン 
				Application.OpenURL("https://support.example/contact/faq_list/567");
			}
		}
		if(em_comTouchFlag == true){
			em_comEffect.main(null);
			if(em_comEffect.isEnd()){
				em_comTouchFlag = false;
				waitAnime = false;
				// The two community buttons open the same WebMenu form and differ only in the
				// NetworkConnectList entry passed.
				MenuScene.m_instance.addSubScene(new WebMenu(true, MenuScene.m_instance, true, NetworkConnectList.LANDALIN_COMMUNITY, null));
			}
		}
		if(em_comLinkTouchFlag == true){
			em_CommunityLinkEffect.main(null);
			if(em_CommunityLinkEffect.isEnd()){
				em_comLinkTouchFlag = false;
				waitAnime = false;
				MenuScene.m_instance.addSubScene(new WebMenu(true, MenuScene.m_instance, true, NetworkConnectList.LANDALIN_LINKAGE, null));
			}
		}
		if(em_bgTouchFlag == true){
			em_bgEffect.main(null);
			if(em_bgEffect.isEnd()){
				em_bgTouchFlag = false;
				waitAnime = false;
				// Opens the homebase list scene once the background button's effect ends.
				MenuScene.m_instance.addSubScene(new HomebaseListScene());
			}
		}
		if(em_appTouchFlag == true){
			em_appEffect.main(null);
			if(em_appEffect.isEnd()){
				em_appTouchFlag = false;
				waitAnime = false;
				// The app-link object is created and opened here; main closes and drops it on its
				// next call.
				webview = new GARRIREXAppLinkWebview();
				webview.open(0,0, 720, 480);
			}
		}

		if(em_codeTouchFlag == true){
			em_codeEffect.main(null);
			if(em_codeEffect.isEnd()){
				em_codeTouchFlag = false;
				waitAnime = false;
				MenuScene.m_instance.addSubScene(new SerialCodeWindow(MenuScene.m_instance));
			}
		}
		if(em_helpTouchFlag == true){
			em_helpEffect.main(null);
			if(em_helpEffect.isEnd()){
				em_helpTouchFlag = false;
				waitAnime = false;
				// Help, play guide, picture book and information open WebMenu with the same
				// argument shape and a different NetworkConnectList entry.
				MenuScene.m_instance.addSubScene(new WebMenu(false, MenuScene.m_instance, NetworkConnectList.HELP, 0, null));
			}
		}
		if(em_siteTouchFlag == true){
			em_siteEffect.main(null);
			if(em_siteEffect.isEnd()){
				em_siteTouchFlag = false;
				waitAnime = false;
				//サイト
				try{
					// The link text comes from external info entry 1 and is opened unless it
					// equals the fixed text compared here. Any exception from the lookup or open
					// is printed and swallowed, so the menu stays usable.
					if(DataLoadExternal.getInfo(1).Text != "ダミー"){
						Application.OpenURL(DataLoadExternal.getInfo(1).Text);
					}
				}catch(System.Exception e){
					PsUtility.PrintStackTrace(e);
				}
			}
		}	
		if(em_optionTouchFlag == true){
			em_optionEffect.main(null);
			if(em_optionEffect.isEnd()){
				em_optionTouchFlag = false;
				waitAnime = false;
				// Opens the options window after the option effect.
				MenuScene.m_instance.addSubScene(new OptionNewWin());
			}
		}
		if(em_showTouchFlag == true){
			em_showEffect.main(null);
			if(em_showEffect.isEnd()){
				em_showTouchFlag = false;
				waitAnime = false;
				MenuScene.m_instance.addSubScene(new WebMenu(false, MenuScene.m_instance, NetworkConnectList.INVITE, 0, null));
			}
		}		
		if(em_opeTouchFlag == true){
			em_opeEffect.main(null);
			if(em_opeEffect.isEnd()){
				em_opeTouchFlag = false;
				waitAnime = false;
				MenuScene.m_instance.addSubScene(new OperatorList2());
			}
		}

		if(em_userTouchFlag == true){
			em_userEffect.main(null);
			if(em_userEffect.isEnd()){
				em_userTouchFlag = false;
				waitAnime = false;
				MenuScene.m_instance.addSubScene(new UserinfScene());
			}
		}

		if(em_bookTouchFlag == true){
			em_bookEffect.main(null);
			if(em_bookEffect.isEnd()){
				em_bookTouchFlag = false;
				waitAnime = false;
				MenuScene.m_instance.addSubScene(new WebMenu(false, MenuScene.m_instance, NetworkConnectList.PICTURE_BOOK, 0, null));
			}
		}

		// Badges animate only while their setter flag is on; no tap is needed.
		if(firendRequest){
			em_firend_event.main(null);
		}
		if(presentFlag){
			em_present_event.main(null);
		}

		if(mm_topTouchFlag == true){
			mm_topEffect.main(null);
			if(mm_topEffect.isEnd()){
				mm_topTouchFlag = false;
				waitAnime = false;
				// The top button does not open a scene; it starts the exit slide by calling
				// setEndMode, which sets inoutWait and blocks further taps.
				setEndMode();
			}
		}
		if(mm_treadTouchFlag == true){
			mm_treadEffect.main(null);
			if(mm_treadEffect.isEnd()){
				mm_treadTouchFlag = false;
				waitAnime = false;
				MenuScene.m_instance.addSubScene(new ListSence(MenuScene.m_instance, true));
			}
		}
		if(mm_infoTouchFlag == true){
			mm_infoEffect.main(null);
			if(mm_infoEffect.isEnd()){
				mm_infoTouchFlag = false;
				waitAnime = false;
				MenuScene.m_instance.addSubScene(new WebMenu(false, MenuScene.m_instance, NetworkConnectList.INFORMATION, 0, null));
			}
		}
		if(mm_freeTouchFlag == true){
			mm_freeEffect.main(null);
			if(mm_freeEffect.isEnd()){
				mm_freeTouchFlag = false;
				waitAnime = false;
				// The free-market button passes an extra query string to WebMenu instead of an id.
				MenuScene.m_instance.addSubScene(new WebMenu(false, MenuScene.m_instance, NetworkConnectList.FRAE_MARKET, "&to=fm"));
			}
		}
		if(mm_boxTouchFlag == true){
			mm_BoxEffect.main(null);
			if(mm_BoxEffect.isEnd()){
				mm_boxTouchFlag = false;
				waitAnime = false;
				// Only this branch uses clearAddScene instead of addSubScene, passing two slide
				// types and 1.5f.
				MenuScene.m_instance.clearAddScene(new PresentsListScene(GGenePopObject.SLIDETYPE.UtoD,GGenePopObject.SLIDETYPE.DtoU,1.5f));
			}
		}
		if(mm_friendTouchFlag == true){
			mm_friendEffect.main(null);
			if(mm_friendEffect.isEnd()){
				mm_friendTouchFlag = false;
				waitAnime = false;
				MenuScene.m_instance.addSubScene(new FriendNewList());
			}
		}
		if(mm_eventTouchFlag == true){
			mm_eventEffect.main(null);
			if(mm_eventEffect.isEnd()){
				mm_eventTouchFlag = false;
				waitAnime = false;
				// The first positive event id wins, in this order: raid boss, progressive, random,
				// building, develop, quest. For example, with raid id 0 and random id 12, the
				// random event page opens. The returns end this frame early, skipping the
				// remaining touch checks and the press-time capture.
				if (eventInfo != null) {
					if(eventInfo.getRaidBossEventID(0) > 0){
						MenuScene.m_instance.addSubScene(new WebMenu(false, MenuScene.m_instance, NetworkConnectList.RAID_BOSS, eventInfo.getRaidBossEventID(0), null));
						return 0;
					}else if(eventInfo.progressiveEventId > 0){
						MenuScene.m_instance.addSubScene(new WebMenu(false, MenuScene.m_instance, NetworkConnectList.PROGRESSIVE_EVENT, (int)eventInfo.progressiveEventId, null));
						return 0;
					}else if(eventInfo.randomEventId > 0){
						MenuScene.m_instance.addSubScene(new WebMenu(false, MenuScene.m_instance, NetworkConnectList.RANDOM_EVENT, (int)eventInfo.randomEventId, null));
						return 0;
					}else if(eventInfo.buildingEventId > 0){
						MenuScene.m_instance.addSubScene(new WebMenu(false, MenuScene.m_instance, NetworkConnectList.BUILDING_EVENT, (int)eventInfo.buildingEventId, null));
						return 0;
					}else if(eventInfo.developEventId > 0){
						MenuScene.m_instance.addSubScene(new WebMenu(false, MenuScene.m_instance, NetworkConnectList.EXPLOIT_EVENT, (int)eventInfo.developEventId, null));
						return 0;
					}else if(eventInfo.getQuestEventID() > 0){
						MenuScene.m_instance.addSubScene(new WebMenu(false, MenuScene.m_instance, NetworkConnectList.SP_QUEST, eventInfo.getQuestEventID(), null));
						return 0;
					}
				}
				// Reached when eventInfo is null or every id is zero or less; shows an OK popup
				// saying no event is being held, with an empty callback.
				CautionObjectOk.createAddObject(
					new CautionObjectOk.CallBack(() => { }),
					IResFontSystem.IResStringData.createObject ("現在開催されているイベントはございません。", 1f, Color.white)
					);
			}
		}

		//タッチ判定
		if(!waitAnime && !inoutWait){
			// A tap counts when the region reports touch-up and the press began less than one
			// second before: a press at 10.0 released at 10.6 gives 0.6 and is accepted, while
			// release at 11.2 gives 1.2 and is ignored. Every tap check in this block uses this
			// same test.
			if(mm_boxTouch.isTouchUp(input) && Time.time - touchtime < 1){
				mm_boxTouchFlag = true;
				mm_BoxEffect.reset();
				waitAnime = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				// Each accepted tap resets its effect, sets waitAnime so no tap is accepted until
				// the effect ends, plays the same sound, and hands IResInput a callback that
				// reports that effect's end.
				IResInput.addLockWait(new IResInput.keyWaitCallback(() => {return mm_BoxEffect.isEnd();}));
			}
			if(mm_friendTouch.isTouchUp(input) && Time.time - touchtime < 1){
				mm_friendTouchFlag = true;
				mm_friendEffect.reset();
				waitAnime = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				IResInput.addLockWait(new IResInput.keyWaitCallback(() => {return mm_friendEffect.isEnd();}));
			}
			if(mm_topTouch.isTouchUp(input)	&& Time.time - touchtime < 1){
				mm_topTouchFlag = true;
				mm_topEffect.reset();
				waitAnime = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				IResInput.addLockWait(new IResInput.keyWaitCallback(() => {return mm_topEffect.isEnd();}));
			}
			if(mm_freeTouch.isTouchUp(input) && Time.time - touchtime < 1){
				mm_freeTouchFlag = true;
				mm_freeEffect.reset();
				waitAnime = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				IResInput.addLockWait(new IResInput.keyWaitCallback(() => {return mm_freeEffect.isEnd();}));
			}
			if(mm_treadTouch.isTouchUp(input) && Time.time - touchtime < 1){
				mm_treadTouchFlag = true;
				mm_treadEffect.reset();
				waitAnime = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				IResInput.addLockWait(new IResInput.keyWaitCallback(() => {return mm_treadEffect.isEnd();}));
			}
			if(mm_eventTouch.isTouchUp(input) && Time.time - touchtime < 1){
				mm_eventTouchFlag = true;
				mm_eventEffect.reset();
				waitAnime = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				IResInput.addLockWait(new IResInput.keyWaitCallback(() => {return mm_eventEffect.isEnd();}));
			}
			if(mm_infoTouch.isTouchUp(input)&& Time.time - touchtime < 1){
				mm_infoTouchFlag = true;
				mm_infoEffect.reset();
				waitAnime = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				IResInput.addLockWait(new IResInput.keyWaitCallback(() => {return mm_infoEffect.isEnd();}));
			}
			if(em_siteTouch.isTouchUp(input)&& Time.time - touchtime < 1){
				em_siteTouchFlag = true;
				em_siteEffect.reset();
				waitAnime = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				IResInput.addLockWait(new IResInput.keyWaitCallback(() => {return em_siteEffect.isEnd();}));
			}
			if(em_optionTouch.isTouchUp(input)&& Time.time - touchtime < 1){
				em_optionTouchFlag = true;
				em_optionEffect.reset();
				waitAnime = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				IResInput.addLockWait(new IResInput.keyWaitCallback(() => {return em_optionEffect.isEnd();}));
			}
			if(em_telTouch.isTouchUp(input) && Time.time - touchtime < 1){
				em_telTouchFlag = true;
				em_telEffect.reset();
				waitAnime = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				IResInput.addLockWait(new IResInput.keyWaitCallback(() => {return em_telEffect.isEnd();}));
			}
			if(em_bookTouch.isTouchUp(input) && Time.time - touchtime < 1){
				em_bookTouchFlag = true;
				em_bookEffect.reset();
				waitAnime = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				IResInput.addLockWait(new IResInput.keyWaitCallback(() => {return em_bookEffect.isEnd();}));
			}
			if(em_comTouch.isTouchUp(input) && Time.time - touchtime < 1){
				em_comTouchFlag = true;
				em_comEffect.reset();
				waitAnime = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				IResInput.addLockWait(new IResInput.keyWaitCallback(() => {return em_comEffect.isEnd();}));
			}
			if(em_takingTouch.isTouchUp(input) && Time.time - touchtime < 1){
				em_takingTouchFlag = true;
				em_takingEffect.reset();
				waitAnime = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				IResInput.addLockWait(new IResInput.keyWaitCallback(() => {return em_takingEffect.isEnd();}));
			}
			if(em_helpTouch.isTouchUp(input) && Time.time - touchtime < 1){
				em_helpTouchFlag = true;
				em_helpEffect.reset();
				waitAnime = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				IResInput.addLockWait(new IResInput.keyWaitCallback(() => {return em_helpEffect.isEnd();}));
			}
			if(em_kiyakuTouch.isTouchUp(input) && Time.time - touchtime < 1){
				em_kiyakuTouchFlag = true;
				em_kiyakuEffect.reset();
				waitAnime = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				IResInput.addLockWait(new IResInput.keyWaitCallback(() => {return em_kiyakuEffect.isEnd();}));
			}
			// Trade taps are checked only from colony level 5 up, matching init's sequence choice
			// and the level check when the effect ends.
			if(GlobalDatas.m_userdata.m_colonyLevel >= 5){
				if(em_treadTouch.isTouchUp(input) && Time.time - touchtime < 1){
					em_treadTouchFlag = true;
					em_treadEffect.reset();
					waitAnime = true;
					IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
					IResInput.addLockWait(new IResInput.keyWaitCallback(() => {return em_treadEffect.isEnd();}));
				}
			}
			if(em_userTouch.isTouchUp(input) && Time.time - touchtime < 1){
				em_userTouchFlag = true;
				em_userEffect.reset();
				waitAnime = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				IResInput.addLockWait(new IResInput.keyWaitCallback(() => {return em_userEffect.isEnd();}));
			}
			if(em_bgTouch.isTouchUp(input) && Time.time - touchtime < 1){
				em_bgTouchFlag = true;
				em_bgEffect.reset();
				waitAnime = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				IResInput.addLockWait(new IResInput.keyWaitCallback(() => {return em_bgEffect.isEnd();}));
			}
			if(em_opeTouch.isTouchUp(input) && Time.time - touchtime < 1){
				em_opeTouchFlag = true;
				em_opeEffect.reset();
				waitAnime = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				IResInput.addLockWait(new IResInput.keyWaitCallback(() => {return em_opeEffect.isEnd();}));
			}
			if(em_ComLinkTouch.isTouchUp(input) && Time.time - touchtime < 1){
				em_comLinkTouchFlag = true;
				em_CommunityLinkEffect.reset();
				waitAnime = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				IResInput.addLockWait(new IResInput.keyWaitCallback(() => {return em_CommunityLinkEffect.isEnd();}));
			}
		}
		// Records the press start only on a touch frame with no time stored, so holding a finger
		// keeps the first time and the under-one-second test measures the whole press.
		if(input.getState(0) == IResInput.InputTouchState.INPUT_STATE_TOUCH && touchtime < 0){
			touchtime = Time.time;
		}

		// Always returns 0, as do the early returns in the event branch.
		return 0;
	}
	
	void frame_draw(IRes.Math.Vector3 s)
	{
		// drawScope gets the row's band from its y to y plus 77; with mm_Box at y 103 that is 103
		// to 180. A button is drawn only when its band is within the frame's visible scope.
		if (frame.drawScope(mm_Box.pos.y, mm_Box.pos.y + 77f))
		{
			mm_Box.draw();
		}
		if (frame.drawScope(mm_Tread.pos.y, mm_Tread.pos.y + 77f))
		{
			mm_Tread.draw();
		}
		if (frame.drawScope(mm_Free.pos.y, mm_Free.pos.y + 77f))
		{
			mm_Free.draw();
		}
		if (frame.drawScope(mm_Top.pos.y, mm_Top.pos.y + 77f))
		{
			mm_Top.draw();
		}
		if (frame.drawScope(mm_Info.pos.y, mm_Info.pos.y + 77f))
		{
			mm_Info.draw();
		}
		if (frame.drawScope(mm_Event.pos.y, mm_Event.pos.y + 77f))
		{
			mm_Event.draw();
		}		
		if (frame.drawScope(mm_Friend.pos.y, mm_Friend.pos.y + 77f))
		{
			mm_Friend.draw();
		}
		if (frame.drawScope(em_Tel.pos.y, em_Tel.pos.y + 77f))
		{
			em_Tel.draw();
		}
		if (frame.drawScope(em_Option.pos.y, em_Option.pos.y + 77f))
		{
			em_Option.draw();
		}
		if (frame.drawScope(em_Tread.pos.y, em_Tread.pos.y + 77f))
		{
			em_Tread.draw();
		}
		if (frame.drawScope(em_Operator.pos.y, em_Operator.pos.y + 77f))
		{
			em_Operator.draw();
		}
		if (frame.drawScope(em_Kiyaku.pos.y, em_Kiyaku.pos.y + 77f))
		{
			em_Kiyaku.draw();
		}
		if (frame.drawScope(em_BGChenge.pos.y, em_BGChenge.pos.y + 77f))
		{
			em_BGChenge.draw();
		}
		if (frame.drawScope(em_Book.pos.y, em_Book.pos.y + 77f))
		{
			em_Book.draw();
		}
		if (frame.drawScope(em_TakingOver.pos.y, em_TakingOver.pos.y + 77f))
		{
			em_TakingOver.draw();
		}
		if (frame.drawScope(em_site.pos.y, em_site.pos.y + 77f))
		{
			em_site.draw();
		}
		if (frame.drawScope(em_Community.pos.y, em_Community.pos.y + 77f))
		{
			em_Community.draw();
		}
		if (frame.drawScope(em_UserInfo.pos.y, em_UserInfo.pos.y + 77f))
		{
			em_UserInfo.draw();
		}
		if (frame.drawScope(em_Help.pos.y, em_Help.pos.y + 77f))
		{
			em_Help.draw();
		}
		if(frame.drawScope(em_CommunityLink.pos.y, em_CommunityLink.pos.y + 77f)){
			em_CommunityLink.draw();
		}

		// Badges are hidden while a dialog is up or a slide is running, and they use their parent
		// button's band for culling.
		if(firendRequest && !isInputWait()){
			if(frame.drawScope(mm_Friend.pos.y, mm_Friend.pos.y + 77f)){
				em_firend_event.draw();
			}
		}
		if(presentFlag && !isInputWait()){
			if(frame.drawScope(mm_Box.pos.y, mm_Box.pos.y + 77f)){
				em_present_event.draw();
			}
		}

		// Effects draw after the buttons so they appear on top, and only while their flag is set.
		if(mm_eventTouchFlag == true){mm_eventEffect.draw();}

		if(mm_freeTouchFlag == true){mm_freeEffect.draw();}

		if(mm_infoTouchFlag == true){mm_infoEffect.draw();}

		if(mm_topTouchFlag == true){mm_topEffect.draw();}

		if(mm_friendTouchFlag == true){mm_friendEffect.draw();}

		if(mm_boxTouchFlag == true){mm_BoxEffect.draw();}

		if(mm_treadTouchFlag == true){mm_treadEffect.draw();}

		if(em_treadTouchFlag == true){em_treadEffect.draw();}

		if(em_takingTouchFlag == true){em_takingEffect.draw();}

		if(em_kiyakuTouchFlag == true){em_kiyakuEffect.draw();}

		if(em_telTouchFlag == true){em_telEffect.draw();}

		if(em_comTouchFlag == true){em_comEffect.draw();}

		if(em_bgTouchFlag == true){em_bgEffect.draw();}

		if(em_appTouchFlag == true){em_appEffect.draw();}

		if(em_codeTouchFlag == true){em_codeEffect.draw();}

		if(em_helpTouchFlag == true){em_helpEffect.draw();}

		if(em_siteTouchFlag == true){em_siteEffect.draw();}

		if(em_optionTouchFlag == true){em_optionEffect.draw();}

		if(em_showTouchFlag == true){em_showEffect.draw();}

		if(em_opeTouchFlag == true){em_opeEffect.draw();}

		if(em_userTouchFlag == true){em_userEffect.draw();}

		if(em_bookTouchFlag == true){em_bookEffect.draw();}

		if(em_comLinkTouchFlag == true){
			em_CommunityLinkEffect.draw();
		}

		// Labels draw last, over the buttons and effects, each culled by the same 77-high band
		// test.
		if(frame.drawScope(mm_Collectionlabel.pos.y, mm_Collectionlabel.pos.y + 77f))
		{
			mm_Collectionlabel.draw();
		}
		if (frame.drawScope(mm_Infolabel.pos.y, mm_Infolabel.pos.y + 77f))
		{
			mm_Infolabel.draw();
		}
		if (frame.drawScope(mm_Gamelabel.pos.y, mm_Gamelabel.pos.y + 77f))
		{
			mm_Gamelabel.draw();
		}
		if (frame.drawScope(mm_Userlabel.pos.y, mm_Userlabel.pos.y + 77f))
		{
			mm_Userlabel.draw();
		}
		if (frame.drawScope(mm_Otherlabel.pos.y, mm_Otherlabel.pos.y + 77f))
		{
			mm_Otherlabel.draw();
		}
	}

	/// <summary>
	/// initで生成したデータの主処理をする
	/// </summary>
	/// <param name="input">Input.</param>
	public virtual void main(IResInput input){
		//---------------------description------------------------
		//アニメーション再生、イベント操作
		//※追加したアニメーションの主処理
		//--------------------------------------------------------

		if (m_cond != null) {
			// While the dialog exists it alone gets input and nothing else in main runs, so the
			// menu neither slides nor accepts taps.
			m_cond.main (input);
			// m_cond is checked again before reading end, and once end is set the dialog is
			// dropped so the next call falls through to the menu.
			if (m_cond != null && m_cond.end) {
				m_cond = null;
			}
			return;
		}
		//アプリリンク
		
		if(webview != null){
			// In GARRIREXAppLinkWebview, isend always returns true, so the object is closed and
			// dropped on the first main call after it opens. While it exists, draw returns early
			// and nothing else in main runs.
			if(webview.isend()){
				webview.close();
				webview = null;
			}else{
				webview.update();
			}
			return;
		}
		
		//戻りのウエイト
		if(inoutWait){
			// Both slide animations advance together, and the vertical scroll bar stays hidden
			// while they move.
			mm_Anime.update();
			m_userIDAnime.update();
			frame.drawScrollBerHeight = false;
			// Waits for both animations so neither the window nor the name bar is left mid-slide
			// when taps are re-enabled.
			if(mm_Anime.isEnd() && m_userIDAnime.isEnd()){
				// The scroll bar comes back only when the finished pass was in mode 0.
				if(mm_Anime.mode == 0){
					frame.drawScrollBerHeight = true;
				}
				mm_Anime.end			= false;			//Mode 0はup , Mode 1はdown 
				// Flipping the mode makes the next pass run the other way; two passes bring the
				// mode back to where it started.
				mm_Anime.mode			= mm_Anime.mode == 0 ? 1 : 0; 
				m_userIDAnime.end		= false;
				m_userIDAnime.mode		= m_userIDAnime.mode == 0 ? 1 : 0; 
				// Clearing this re-enables tap checks in frame_main and badge drawing in
				// frame_draw.
				inoutWait				= false;
			}
		}

		// The name bar, window and ID animations run every frame, including during the slide.
		mm_Name.main(null);
		mm_Window.main(null);
		mm_ID.main(null);

		// The frame runs last; it gets the same input and carries the frame_main callback.
		frame.main(input);
	}
	
	public void draw(){
		// While the app-link object exists nothing is drawn, matching the early return in main.
		if(webview != null){
			return;
		}
		mm_Window.draw();
		frame.draw();
	}
	public void end_draw(){
		// Only when the dialog exists: buffered text is flushed and depth cleared before drawing
		// m_cond, so the dialog comes after everything drawn before this call.
		if (m_cond != null) {			
			IRes2DManager.textBufferDraw ();
			IRes2DManager.clearDepth (0f, 0f, 720f, 480f, 100f);
			m_cond.draw ();
		}
	}

	//UIの処理正のとき終わる
	public bool isAnimetion(){
		// True from an accepted tap until that button's effect ends.
		return waitAnime;
	}

	//ここが終わらないと次のシーンに遷移しない
	public bool isEnd(){
		// True only when no slide is pending and both animations are in mode 0 with end cleared.
		// That holds after main finishes a pass whose flip restored mode 0, such as the exit pass
		// started by setEndMode.
		if(!inoutWait && mm_Anime.mode == 0 && !mm_Anime.end && !m_userIDAnime.end && m_userIDAnime.mode == 0){
			return true;
		}
		return false;
	}

	//TRUEのとき入力できない
	public bool isInputWait(){
		// True while the dialog is open or a slide is running; frame_draw uses it to hide the
		// badges.
		return m_cond != null || inoutWait == true;
	}

	/// <summary>
	/// Starts the exit: inoutWait makes main replay the slide in the flipped direction, m_endMode
	/// records the request, and any open dialog is dropped so it cannot block the slide.
	/// </summary>
	public void setEndMode(){
		inoutWait	= true;
		m_endMode	= true;
		m_cond = null;
	}

	/// <summary>
	/// Reports whether setEndMode has been called; nothing in this class clears the flag once set.
	/// </summary>
	public bool isEndMode(){
		return m_endMode;
	}


	/// <summary>
	/// Stands in for an in-game web view: open sends the player out through Application.OpenURL,
	/// and isend always returns true, so main drops it on the next call.
	/// </summary>
	class GARRIREXAppLinkWebview{
		

		public GARRIREXAppLinkWebview(){}
		
		public void open(float x, float y, float width, float height){
			// The position and size arguments are not used; a fixed store search link is opened
			// instead.
			Application.OpenURL("market://search?q=pub:Example+Publisher");
		}
		
		public void close(){

		}

		/// <summary>
		/// Returning true makes main close and drop the object on its next call, so update is never
		/// reached.
		/// </summary>
		public bool isend(){
			return true;
		}
		
		public void update(){
		}
	}

	/// <summary>
	/// Opens a community page, as an installed app when the configured path is found and otherwise
	/// in the browser; load fills url_path from an XML setting file.
	/// </summary>
	public class BNGIDLinkSetting{
		/// <summary>
		/// Static, so it is shared; it stays null if load never runs, finds no file, or fails
		/// before reading the element.
		/// </summary>
		public static string url_path		= null;

		/// <summary>
		/// With no path loaded, the web page opens directly without asking UnitySocialPlugin.
		/// </summary>
		public static void open(){
			if(url_path != null){
				// The app link is used only when UnitySocialPlugin reports the loaded path as an
				// installed application; otherwise the same community page opens in the browser.
				if(UnitySocialPlugin.isApplcation(url_path)){
					UnitySocialPlugin.openApplaction("communityapp://?LaunchMode=Community&cid=9293");
				}else{
					Application.OpenURL("https://community.example/community/index?id=9293");
				}
			}else{
				Application.OpenURL("https://community.example/community/index?id=9293");
			}
		}

		/// <summary>
		/// Reads the setting file from the resource archive and stores the text of a path_android
		/// element. Every exception is swallowed, so a broken file leaves url_path as it was before
		/// the failure.
		/// </summary>
		public static void load(){
			System.Xml.XmlReader serializer = null;

			try{
				// A missing file returns early and leaves url_path unchanged, so open falls back
				// to the browser.
				if(FileLoader.isFileInArchive (GameResourcesRoot.DATA_BASE_PATH + "bngid_setting.xml") == false){
					return;
				}
				// The bytes are wrapped in a MemoryStream so XmlReader can parse them in memory,
				// with default reader settings.
				byte[] buf = FileLoader.load (GameResourcesRoot.DATA_BASE_PATH + "bngid_setting.xml");
				System.IO.MemoryStream ms	= new System.IO.MemoryStream (buf);
				System.Xml.XmlReaderSettings xmlSetting		= new System.Xml.XmlReaderSettings();
				serializer									= System.Xml.XmlReader.Create (ms, xmlSetting);
				
				// Reads every node to the end; if path_android appears more than once, the last
				// one wins.
				while(serializer.Read ()){
					if (serializer.NodeType == System.Xml.XmlNodeType.Element) {
						switch(serializer.LocalName){
						// Only this element name is read; any other element is skipped.
						case "path_android":
							url_path			= serializer.ReadString ();
							break;
						}
					}
				}
			}catch(System.Exception){
				
			}
		}
	}
}
