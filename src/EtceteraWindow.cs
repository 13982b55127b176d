/*
 * Shows a grid of menu tiles inside a scrollable frame, with a separate back button, and sends a
 * tapped tile to another menu sub-scene, an external URL or an overlay. init builds every button
 * from Texts, m_poss and a local sequence table, all indexed in step. main gives input first to an
 * open app-link view, then to the caution box, then to the ALVEDEX overlay, and only then to the
 * frame. The frame's frame_main and frame_draw callbacks run the tiles. A tap only records
 * m_nextIndex and starts a highlight animation; the action runs on a later call, once that
 * animation has ended. startConnect fetches flags that decide which of three badge sprites
 * frame_draw shows.
 */
using System;
using UnityEngine;

internal class EtceteraWindow : MenuScene.MenuSubScene
{
	/// <summary>
	/// Values 0 to 18 run parallel to the button indices, and Max is 19, the size of the button
	/// arrays.
	/// </summary>
	public enum ListTopTable
	{
		Invitation,
		User,
		Presentsbox,
		Tutorial,
		Collection,
		Performance,
		Base,
		Operator,
		Trade,
		Serial,
		Option,
		Recommend,
		Norvenor,
		Inheriting,
		Question,
		Rule,
		Capture,
		Debug,
		Return,
		Max
	}

	private MenuScene m_manager;

	/// <summary>
	/// Captions for buttons 0 to 18. init assigns Texts[i] to button i, so reordering entries here
	/// moves labels between actions.
	/// </summary>
	public string[] Texts = new string[]{ "招待", "ユーザー情報", "受取ＢＯＸ", "遊び方", "図鑑", "実績リスト", "拠点変更", "オペレーター変更", "トレード", "シリアルコード", "オプション", "オススメアプリ一覧", "バナフェス", "引き継ぎ", "お問い合わせ", "攻略サイト", "利用規約", "デバック", "戻る" };

	/// <summary>
	/// Positions of buttons 0 to 18 in frame coordinates. The grid has four columns 150 apart
	/// starting at x 20, and rows 110 apart starting at y 10. Index 18, the back button, sits apart
	/// at (625, 360). The badge sprites reuse entries 2, 4 and 8.
	/// </summary>
	public Vector3[] m_poss = new Vector3[]
	{
		new Vector3 (20f, 10f, 0f),
		new Vector3 (170f, 10f, 0f),
		new Vector3 (320f, 10f, 0f),
		new Vector3 (470f, 10f, 0f),
		new Vector3 (20f, 120f, 0f),
		new Vector3 (170f, 120f, 0f),
		new Vector3 (320f, 120f, 0f),
		new Vector3 (470f, 120f, 0f),
		new Vector3 (20f, 230f, 0f),
		new Vector3 (170f, 230f, 0f),
		new Vector3 (320f, 230f, 0f),
		new Vector3 (470f, 230f, 0f),
		new Vector3 (20f, 340f, 0f),
		new Vector3 (170f, 340f, 0f),
		new Vector3 (320f, 340f, 0f),
		new Vector3 (470f, 340f, 0f),
		new Vector3 (20f, 450f, 0f),
		new Vector3 (170f, 450f, 0f),
		new Vector3 (625f, 360f, 0f)
	};

	protected SpriteAnimeObject m_obj = new SpriteAnimeObject();

	/// <summary>
	/// Badge sprites drawn over tiles 2, 4 and 8 whenever the matching m_new_flag is set.
	/// </summary>
	private SpriteAnimeObject m_new_01 = new SpriteAnimeObject();

	private SpriteAnimeObject m_new_02 = new SpriteAnimeObject();

	private SpriteAnimeObject m_new_03 = new SpriteAnimeObject();

	/// <summary>
	/// Non-null while an app-link view is open; main and draw then skip everything else.
	/// </summary>
	private EtceteraWindow.GARRIREXAppLinkWebview webview;

	/// <summary>
	/// Set from the server's present, picture book and trade flags; each flag gates one badge
	/// sprite in frame_draw.
	/// </summary>
	private bool m_new_flag_01;

	private bool m_new_flag_02;

	private bool m_new_flag_03;
	
	public string com_url;

	/// <summary>
	/// Overlay created by tile 16. While it is set, main sends input only to it until its end flag
	/// clears it.
	/// </summary>
	private ALVEDEXCondition.ALVEDEXConditionAgeDraw m_cond;

	/// <summary>
	/// Highlight played over a tapped tile. While it is non-null, frame_main ignores input and
	/// holds back the pending action.
	/// </summary>
	protected SpriteAnimeObject m_touch_select_anim;

	protected IResTouchButton[] m_buttonObjects = new IResTouchButton[19];

	private IResWindowFrame m_frame = new IResWindowFrame();

	/// <summary>
	/// Tile index chosen on tap, or -1 for none. frame_main consumes it after the highlight
	/// finishes.
	/// </summary>
	public int m_nextIndex = -1;

	/// <summary>
	/// Modal message box. While it is set it takes all input in main, and it is drawn last, on top.
	/// </summary>
	private CautionObject m_caution;

	/// <summary>
	/// Returned by isDrawGuide. It is cleared while the trade caution is shown and set again when
	/// that caution is dismissed.
	/// </summary>
	private bool m_guide_onoff = true;

	public EtceteraWindow(MenuScene scene)
	{
		this.m_manager = scene;
	}

	public override void init()
	{
		// restart loads the link setting and sets the manager's guide text, so init repeats that
		// work before it builds the buttons.
		this.restart();
		// Animation sequence for each button index in menu.bytes. Entry 18 is overridden later,
		// when the back button gets its own sprite.
		short[] array = new short[]
		{
			0,
			1,
			2,
			3,
			4,
			5,
			6,
			7,
			12,
			11,
			8,
			9,
			10,
			16,
			17,
			20,
			18,
			13,
			0
		};
		for (int i = 0; i < 19; i++)
		{
			SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
			spriteAnimeObject.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/menu.bytes");
			// Tiles 0 and 9 show sequence 15 instead of their own while LocalSaveData.m_codeOpen
			// is false, and tile 8 shows sequence 19 below colony level 5. frame_main tests the
			// same conditions to decide which tiles react to taps.
			if (i == 0 || i == 9)
			{
				if (LocalSaveData.m_codeOpen)
				{
					if (i == 9)
					{
						if (LocalSaveData.m_codeOpen)
						{
							spriteAnimeObject.ChangeSeq(array[i]);
						}
						else
						{
							spriteAnimeObject.ChangeSeq(15);
						}
					}
					else
					{
						spriteAnimeObject.ChangeSeq(array[i]);
					}
				}
				else
				{
					spriteAnimeObject.ChangeSeq(15);
				}
			}
			else if (i == 8)
			{
				if (GlobalDatas.m_userdata.m_colonyLevel < 5)
				{
					spriteAnimeObject.ChangeSeq(19);
				}
				else
				{
					spriteAnimeObject.ChangeSeq(array[i]);
				}
			}
			else
			{
				spriteAnimeObject.ChangeSeq(array[i]);
			}
			this.m_buttonObjects[i] = new IResTouchButton();
			this.m_buttonObjects[i].setSpriteAnime(spriteAnimeObject, 0f, 0f, false, false);
			this.m_buttonObjects[i].Text = this.Texts[i];
			this.m_buttonObjects[i].Width = 130f;
			this.m_buttonObjects[i].Height = 100f;
			this.m_buttonObjects[i].Pos = this.m_poss[i];
			this.m_buttonObjects[i].m_type = IResTouchButton.Type.Solid;
			this.m_buttonObjects[i].noTouchIndex = (short)i;
			this.m_buttonObjects[i].onTouchIndex = (short)i;
			this.m_buttonObjects[i].m_touchSe = 4;
		}
		// Button 18 becomes the back button. It is reloaded from halo2.bytes with its own size,
		// touch indices and sound, replacing the menu sprite set in the loop.
		SpriteAnimeObject spriteAnimeObject2 = new SpriteAnimeObject();
		spriteAnimeObject2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		spriteAnimeObject2.ChangeSeq(4);
		this.m_buttonObjects[18].setSpriteAnime(spriteAnimeObject2, 0f, 0f, false, false);
		this.m_buttonObjects[18].Width = 80f;
		this.m_buttonObjects[18].Height = 80f;
		this.m_buttonObjects[18].noTouchIndex = 4;
		this.m_buttonObjects[18].onTouchIndex = 5;
		this.m_buttonObjects[18].m_touchSe = 3;
		// The frame gets a transparent color and no scroll bars. The tiles are updated and drawn
		// only through the frame_main and frame_draw callbacks registered here, while main and
		// draw handle the back button directly.
		this.m_frame.setWindowSize(720f, 480f, 720f, 590f);
		this.m_frame.m_frameColor = new Color(1f, 1f, 1f, 0f);
		this.m_frame.drawScrollBerHeight = false;
		this.m_frame.drawScrollBerWidth = false;
		this.m_frame.addObject(new IResCallBackObject(new IResCallBackObject.MainCallBack(this.frame_main), new IResCallBackObject.DrawCallBack(this.frame_draw)));
		// Each badge sprite uses sequence 14 of lv_num.bytes and sits at the position of the tile
		// it marks.
		this.m_new_01 = new SpriteAnimeObject();
		this.m_new_01.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/lv_num.bytes");
		this.m_new_01.ChangeSeq(14);
		this.m_new_01.m_pos = this.m_poss[2];
		this.m_new_02 = new SpriteAnimeObject();
		this.m_new_02.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/lv_num.bytes");
		this.m_new_02.ChangeSeq(14);
		this.m_new_02.m_pos = this.m_poss[4];
		this.m_new_03 = new SpriteAnimeObject();
		this.m_new_03.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/lv_num.bytes");
		this.m_new_03.ChangeSeq(14);
		this.m_new_03.m_pos = this.m_poss[8];
		this.dni = 0;
	}

	public override void restart()
	{
		// Reloads BNGIDLinkSetting.url_path every time the window is entered or returned to.
		EtceteraWindow.BNGIDLinkSetting.load();
		this.m_manager.test = "各種メニュー一覧です。";
		this.dni = 0;
	}

	public override void main(IResInput input)
	{
		// Each earlier handler returns early, so the handlers after it get no input that frame.
		if (this.webview != null)
		{
			// isend always returns true, so the view is closed and dropped on the first update
			// after it opens.
			if (this.webview.isend())
			{
				this.webview.close();
				this.webview = null;
			}
			else
			{
				this.webview.update();
			}
			return;
		}
		if (this.m_caution != null)
		{
			this.m_caution.main(input);
			return;
		}
		if (this.m_cond != null)
		{
			this.m_cond.main(input);
			if (this.m_cond.end)
			{
				this.m_cond = null;
			}
			return;
		}
		this.m_frame.main(input);
		// The back button and the device back key both pop this scene. The check runs after the
		// frame has handled the same input.
		if (this.m_buttonObjects[18].isTouchUp(input) || input.isBackKey())
		{
			this.m_manager.popScene(1);
		}
	}

	public override void fiexdMain()
	{
	}

	public override void draw()
	{
		// Nothing is drawn while an app-link view is active.
		if (this.webview != null)
		{
			return;
		}
		IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_etc.png", 0f, 0f, 720f, 480f, 10f, IRes.Math.Matrix44.createTranslate(0f, 0f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f);
		this.m_frame.draw();
		if (this.m_buttonObjects[18] != null)
		{
			this.m_buttonObjects[18].draw();
		}
		if (this.m_cond != null)
		{
			this.m_cond.draw();
		}
		if (this.m_caution != null)
		{
			this.m_caution.draw();
		}
	}

	public override void exit()
	{
	}

	/// <summary>
	/// Runs the two-phase tap as a frame callback. On a tap it records m_nextIndex and starts a
	/// highlight; while the highlight plays it returns at once. After the highlight ends and is
	/// cleared, the next call dispatches the recorded index and resets it to -1. For example,
	/// tapping tile 5 sets m_nextIndex to 5, and once the highlight ends, case 5 adds a
	/// PerformanceWindow. Every path returns 0.
	/// </summary>
	private int frame_main(IResInput input)
	{
		if (this.m_touch_select_anim != null)
		{
			if (this.m_touch_select_anim.isEnd())
			{
				// Clearing the highlight and returning here means dispatch happens one call after
				// the animation ends.
				this.m_touch_select_anim = null;
			}
			return 0;
		}
		if (this.m_nextIndex != -1)
		{
			switch (this.m_nextIndex)
			{
			case 0:
				this.m_manager.addSubScene(new MenuScene.MenuSubScene[]
				{
					new WebMenu(false, this.m_manager, NetworkConnectList.INVITE, 0, null, null, false)
				});
				break;
			case 1:
				this.m_manager.addSubScene(new MenuScene.MenuSubScene[]
				{
					new UserWindow(this.m_manager)
				});
				break;
			case 2:
				this.m_manager.addSubScene(new MenuScene.MenuSubScene[]
				{
					new PresentsListScene(GGenePopObject.SLIDETYPE.NOthing, GGenePopObject.SLIDETYPE.NOthing, 1.5f)
				});
				break;
			case 3:
				this.m_manager.addSubScene(new MenuScene.MenuSubScene[]
				{
					new WebMenu(false, this.m_manager, NetworkConnectList.HELP, 0, null, null, false)
				});
				break;
			case 4:
				this.m_manager.addSubScene(new MenuScene.MenuSubScene[]
				{
					new WebMenu(false, this.m_manager, NetworkConnectList.PICTURE_BOOK, 0, null, null, false)
				});
				break;
			case 5:
				this.m_manager.addSubScene(new MenuScene.MenuSubScene[]
				{
					new PerformanceWindow(this.m_manager)
				});
				break;
			case 6:
				MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[]
				{
					new HomebaseListScene()
				});
				break;
			case 7:
				this.m_manager.addSubScene(new MenuScene.MenuSubScene[]
				{
					new OperatorList2()
				});
				break;
			case 8:
				// Tile 8 has the same colony-level gate as the tap check, so below level 5 nothing
				// opens.
				if (GlobalDatas.m_userdata.m_colonyLevel >= 5)
				{
					this.m_manager.addSubScene(new MenuScene.MenuSubScene[]
					{
						new TradeListTop(this.m_manager)
					});
				}
				break;
			case 9:
				// Tile 9 has the same m_codeOpen gate as the tap check.
				if (LocalSaveData.m_codeOpen)
				{
					this.m_manager.addSubScene(new MenuScene.MenuSubScene[]
					{
						new SerialCodeWindow(this.m_manager)
					});
				}
				break;
			case 10:
				this.m_manager.addSubScene(new MenuScene.MenuSubScene[]
				{
					new OptionNewWin()
				});
				break;
			case 11:
				// Tile 11 opens the app-link view, which launches a store search at once; main
				// closes it on the next update.
				this.webview = new EtceteraWindow.GARRIREXAppLinkWebview();
				this.webview.open(0f, 0f, 720f, 480f);
				break;
			case 12:
				// Tile 12 opens the community link, as a native app when url_path names an
				// installed application and otherwise in the browser.
				EtceteraWindow.BNGIDLinkSetting.open();
				break;
			case 13:
				this.m_manager.addSubScene(new MenuScene.MenuSubScene[]
				{
					new InheritingWinBridge()
				});
				break;
			case 14:
				Application.OpenURL("http://support.example/contact/faq_list/567");
				break;
			case 15:
				// Tile 15 opens the URL stored in external info entry 1 unless that entry holds
				// the placeholder text. Any exception is swallowed, so the tap then does nothing.
				try
				{
					if (DataLoadExternal.getInfo(1).Text != "ダミー")
					{
						Application.OpenURL(DataLoadExternal.getInfo(1).Text);
					}
				}
				catch (Exception)
				{
				}
				break;
			case 16:
				// Tile 16 creates the overlay that main then serves until it ends.
				this.m_cond = ALVEDEXCondition.ALVEDEXConditionAgeDraw.createObject();
				break;
			// Tile 17 has no action.
			case 17:
				break;
			}
			this.m_nextIndex = -1;
		}
		// Only tiles 0 to 17 are tested here, because button 18 is handled in main. The first tile
		// that reports a touch-up wins, and the method returns.
		if (input.isTouch(0))
		{
			for (int i = 0; i < 18; i++)
			{
				if (i != 17)
				{
					if ((i != 0 && i != 9) || LocalSaveData.m_codeOpen)
					{
						if (i != 8 || GlobalDatas.m_userdata.m_colonyLevel >= 5)
						{
							if (this.m_buttonObjects[i].isTouchUp(input))
							{
								this.m_touch_select_anim = new SpriteAnimeObject();
								this.m_touch_select_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/menu.bytes");
								this.m_touch_select_anim.ChangeSeq(14);
								this.m_touch_select_anim.m_pos.Set(this.m_buttonObjects[i].Pos.x + 4f, this.m_buttonObjects[i].Pos.y + 4f, 0f);
								this.m_nextIndex = i;
								// Trade with no friends shows a caution instead. m_nextIndex is
								// reset so nothing opens, but the highlight still plays, and the
								// guide stays hidden until the caution's OK handler restores it.
								if (i == 8 && GlobalDatas.m_userdata.m_friend_num == 0)
								{
									this.m_guide_onoff = false;
									this.setCautionSingle("トレードはフレンドとのみ行えます。\nまずはフレンドを探して来ましょう。");
									this.m_nextIndex = -1;
								}
								if (i == 17)
								{
									this.m_nextIndex = -1;
									this.m_touch_select_anim = null;
								}
								return 0;
							}
						}
					}
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// Draws tiles 0 to 16, skipping 17, then the highlight and any badges on top. Those animations
	/// advance only here, through Update, so they progress only while the frame draws.
	/// </summary>
	private void frame_draw(IRes.Math.Vector3 scroll)
	{
		for (int i = 0; i < 18; i++)
		{
			if (i != 17)
			{
				this.m_buttonObjects[i].draw();
			}
		}
		if (this.m_touch_select_anim != null)
		{
			this.m_touch_select_anim.Update();
			this.m_touch_select_anim.Draw();
		}
		if (this.m_new_flag_01)
		{
			this.m_new_01.Update();
			this.m_new_01.Draw();
		}
		if (this.m_new_flag_02)
		{
			this.m_new_02.Update();
			this.m_new_02.Draw();
		}
		if (this.m_new_flag_03)
		{
			this.m_new_03.Update();
			this.m_new_03.Draw();
		}
	}

	/// <summary>
	/// Caution with a single button. Its OK callback clears m_caution, which gives input back to
	/// the frame, and turns the guide back on.
	/// </summary>
	public void setCautionSingle(string message)
	{
		this.m_caution = CautionObject.createCheckBoxObject(message, "ＯＫ", delegate
		{
			this.m_caution = null;
			this.m_guide_onoff = true;
		}, string.Empty);
	}

	public override bool isDrawGuide()
	{
		return this.m_guide_onoff;
	}

	/// <summary>
	/// Both entering and returning to the window fetch the submenu flags again.
	/// </summary>
	public override NetworkThreadObject[] startConnect()
	{
		return new NetworkThreadObject[]
		{
			this.createSubmenuThread(NetworkSetting.IS_DUMMY_CONNECT_SUBMENU)
		};
	}

	public override NetworkThreadObject[] returnConnect()
	{
		return this.startConnect();
	}

	/// <summary>
	/// With dummy submenu connections enabled, all three badges are forced on and no thread is
	/// returned. Otherwise the response's present_flag, picture_book_flag and trade_flag set flags
	/// 01, 02 and 03, and only the value 1 turns a badge on; a null response leaves them unchanged.
	/// </summary>
	private NetworkThreadObject createSubmenuThread(bool dummy = true)
	{
		if (NetworkSetting.IS_DUMMY_CONNECT_SUBMENU)
		{
			this.m_new_flag_01 = true;
			this.m_new_flag_02 = true;
			this.m_new_flag_03 = true;
			return null;
		}
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.submenu_start_Q
		{
			user_id = LocalSaveData.getUserID()
		}, this.m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			PrilaLio.GameConnectProt.submenu_start_R submenu_start_R = (PrilaLio.GameConnectProt.submenu_start_R)r;
			if (submenu_start_R.present_flag == 1)
			{
				this.m_new_flag_01 = true;
			}
			else
			{
				this.m_new_flag_01 = false;
			}
			if (submenu_start_R.picture_book_flag == 1)
			{
				this.m_new_flag_02 = true;
			}
			else
			{
				this.m_new_flag_02 = false;
			}
			if (submenu_start_R.trade_flag == 1)
			{
				this.m_new_flag_03 = true;
			}
			else
			{
				this.m_new_flag_03 = false;
			}
		}), this.m_manager.createErrorCall(delegate
		{
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Requests friend info with a one-element id array. When success is nonzero it copies
	/// friend_num and friend_max from the first entry into the user data; the trade tap reads
	/// m_friend_num.
	/// </summary>
	private NetworkThreadObject createLoadFriendInfoThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.get_friend_info_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID,
			num = 1,
			friend_id_array = new int[]
			{
				LocalSaveData.getUserID()
			}
		}, this.m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			PrilaLio.GameConnectProt.get_friend_info_R get_friend_info_R = (PrilaLio.GameConnectProt.get_friend_info_R)r;
			if (get_friend_info_R.success == 0)
			{
				return;
			}
			GlobalDatas.m_userdata.m_friend_num = get_friend_info_R.friend_array[0].friend_num;
			GlobalDatas.m_userdata.m_friend_max = get_friend_info_R.friend_array[0].friend_max;
		}), this.m_manager.createErrorCall(delegate
		{
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// open launches a store search with Application.OpenURL; the other members do nothing, and
	/// isend always returns true.
	/// </summary>
	private class GARRIREXAppLinkWebview
	{
		public GARRIREXAppLinkWebview()
		{
		}

		public void open(float x, float y, float width, float height)
		{
			Application.OpenURL("market://search?q=pub:Example+Publisher");
		}

		public void close()
		{
		}

		public bool isend()
		{
			return true;
		}

		public void update()
		{
		}
	}

	/// <summary>
	/// Holds the optional application path read from bngid_setting.xml, which open uses to choose
	/// between a native app launch and a browser link.
	/// </summary>
	public class BNGIDLinkSetting
	{
		public static string url_path = null;

		public BNGIDLinkSetting()
		{
		}

		public static void open()
		{
			// A null path falls back to the browser link. url_path is null by default and stays
			// null when the XML has no path_android element.
			if (EtceteraWindow.BNGIDLinkSetting.url_path != null)
			{
				if (UnitySocialPlugin.isApplcation(EtceteraWindow.BNGIDLinkSetting.url_path))
				{
					UnitySocialPlugin.openApplaction("exampleid://?LaunchMode=Community&cid=9293");
				}
				else
				{
					Application.OpenURL("https://community.example/community/index?id=9293");
				}
			}
			else
			{
				Application.OpenURL("https://community.example/community/index?id=9293");
			}
		}

		/// <summary>
		/// Scans every element and copies the text of each path_android element into url_path, so
		/// the last one wins. If the file is not in the archive, url_path is left as it was. A
		/// parse error is swallowed and keeps whatever was read before it.
		/// </summary>
		public static void load()
		{
			System.Xml.XmlTextReader xmlTextReader = null;
			try
			{
				if (!FileLoader.isFileInArchive(GameResourcesRoot.DATA_BASE_PATH + "bngid_setting.xml"))
				{
					return;
				}
				byte[] buffer = FileLoader.load(GameResourcesRoot.DATA_BASE_PATH + "bngid_setting.xml");
				System.IO.MemoryStream input = new System.IO.MemoryStream(buffer);
				System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
				xmlTextReader = (System.Xml.XmlTextReader)System.Xml.XmlReader.Create(input, settings);
				while (xmlTextReader.Read())
				{
					if (xmlTextReader.NodeType == System.Xml.XmlNodeType.Element)
					{
						string localName;
						switch (localName = xmlTextReader.LocalName)
						{
						case "path_android":
							EtceteraWindow.BNGIDLinkSetting.url_path = xmlTextReader.ReadString();
							break;
						}
					}
				}
			}
			catch (System.Exception)
			{
			}
		}
	}
}
