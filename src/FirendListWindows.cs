/*
 * Drives a multi-tab friend-management popup: a friend list, a search form with its results,
 * received requests, sent requests and a blacklist. It also handles the buttons that open web
 * pages and the account counter shown in the header. startConnect loads the first data and moves
 * the window to SETUP, after which _init builds the popup; SetupObj rebuilds the tab chrome every
 * time the tab changes. Network threads fill m_friendInfoList and clear m_connect when they
 * finish. Each frame, _main waits for m_connect to drop, rebuilds the rows in m_list from that
 * data through reset_Mlist, and then routes touches. Destructive actions fetch a ticket, check the
 * server list, then chain the real request and redraw the tab when the user dismisses the result
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenleVo;
using UnityEngine;

/// <summary>
/// Popup window object run by the menu scene through the GGeneObjectInterface hooks: startConnect,
/// _init, _main and draw each frame, plus the in/out animation callbacks. Its state lives in
/// instance fields shared between the per-frame methods and the network callbacks, so every field
/// change in a callback is seen on the next _main.
/// </summary>
public class FirendListWindows : GGeneObjectInterface
{
	/// <summary>
	/// Owns every control of the window. Buttons are indexed by build order: 0 to 4 are the tabs
	/// from Set_Tag, and 5 onward are added by the per-tab Set_ methods. Sprites: 0 is the
	/// background, 1 to 5 are the counter digits, 6 is the tab header, and 7 is the optional
	/// board-update badge.
	/// </summary>
	private GGenePopObject popup;

	/// <summary>
	/// Built fresh by SetupObj on each rebuild and then handed to popup.buttons; _main reaches the
	/// controls only through popup, not through these lists.
	/// </summary>
	private List<GGenePopObject.PopupButton> ButtonObj;

	private List<GGenePopObject.PopupSprite> SpriteObj;

	private List<GGenePopObject.PopTextInf> TextObj;

	/// <summary>
	/// Scratch builder reused for every sprite made in SetupObj and the Set_ helpers; each use
	/// replaces it with a new instance before configuring it.
	/// </summary>
	private SpriteAnimeObject tempsb = new SpriteAnimeObject();

	private GGenePopObject.PopupSprite temppopupsprite = new GGenePopObject.PopupSprite();

	private GGenePopObject.PopupButton tempbutton = new GGenePopObject.PopupButton();

	private GGenePopObject.PopTextInf temptextinf;

	/// <summary>
	/// True while a request chain is running. _main returns early while it is set, and every
	/// success or error path of the chains resets it, so a chain that ends without clearing it
	/// freezes input.
	/// </summary>
	private bool m_connect;

	/// <summary>
	/// Asks _main to rebuild m_list from m_friendInfoList on the first frame after m_connect drops,
	/// which is the point when the network data has arrived.
	/// </summary>
	private bool is_reset_mlist;

	/// <summary>
	/// Raw user records for the current tab, filled by the list and search callbacks; reset_Mlist
	/// turns each entry into one row.
	/// </summary>
	private List<ALVEDEX_FriendInfo> m_friendInfoList = new List<ALVEDEX_FriendInfo>();

	/// <summary>
	/// One row object per visible entry, positioned 115 units apart; the network callbacks also
	/// search it by user_id to find the row they act on.
	/// </summary>
	private List<FriendListBaseObject2> m_list = new List<FriendListBaseObject2>();

	/// <summary>
	/// Users who must not appear in search results: current friends and pending outgoing requests.
	/// It is filled only while the tag is SRECHRESULT and is cleared each time a friend-list thread
	/// is created.
	/// </summary>
	private List<ALVEDEX_FriendInfo> m_exclusion_friendInfoList = new List<ALVEDEX_FriendInfo>();

	/// <summary>
	/// Parallel lists in the server's order: entry j of the comment list belongs to the id at entry
	/// j, and createLoadFriendInfoThread relies on that pairing.
	/// </summary>
	private List<int> m_friend_id_list = new List<int>();

	private List<int> m_friend_comment_list = new List<int>();

	/// <summary>
	/// On-screen keyboard session for a search field. While it exists, _main only drives the
	/// keyboard and ignores all other input.
	/// </summary>
	private KeyInputManager_friend m_keyInputManager;

	private byte m_notice_num;

	private int m_listSelectNoNow;

	/// <summary>
	/// User id reported by UserWinPopup as changed; userinf_callback uses it only on the
	/// search-result tab and then resets it to 0.
	/// </summary>
	private int changedID;

	/// <summary>
	/// Guidance text that overrides the per-tab text in getGuidanceText. Callbacks set it while a
	/// caution dialog is open and clear it again in the dialog's close delegate.
	/// </summary>
	private string extraText = string.Empty;

	/// <summary>
	/// Press animation of the last tapped popup button. draw advances and renders it, and _main
	/// performs the pending action once isEnd reports it finished.
	/// </summary>
	private SpriteAnimeObject buttoneffect;

	/// <summary>
	/// Each flag marks which popup button's action is waiting for buttoneffect to end, so only the
	/// action of the button that started the animation runs.
	/// </summary>
	private bool button_allgj_flage;

	private bool button_commit_flage;

	private bool button_mybo_flage;

	private bool button_invite_flage;

	private bool button_id_serch_flage;

	private bool button_name_serch_flage;

	private bool button_serch_flage;

	/// <summary>
	/// Set from a tap until its action fires. It blocks further taps on popup buttons and list rows
	/// so that only one animation and action is pending at a time.
	/// </summary>
	private bool waitanime;

	/// <summary>
	/// Board page and its update marker, both taken from the friend-info response. A marker value
	/// of 1 adds the badge sprite in Set_FreindList and lets draw render sprites[7].
	/// </summary>
	private string myboard_url = string.Empty;

	private byte myboard_have_update;

	private bool iswebview;

	/// <summary>
	/// Current tab. Values 0 to 4 equal the tab button index, which _main and Set_Tag compare
	/// directly.
	/// </summary>
	private  FirendListWindows.TAG m_tag;

	/// <summary>
	/// Only INI lets startConnect run, SETUP lets _init build the popup, and SETUPFINISH lets _main
	/// handle input.
	/// </summary>
	private  FirendListWindows.STATE view_state;

	private  FirendListWindows.SERCHTYPE m_serchtype;

	/// <summary>
	/// Index of the list row whose button was tapped, or -1 when none. Paired with frame_on_action
	/// so that list_callMain fires the action once that row's button effect is gone.
	/// </summary>
	private int frameindex = -1;

	private FirendListWindows.FRAME_BUTTON_ON_ACTION frame_on_action = FirendListWindows.FRAME_BUTTON_ON_ACTION.NOACTION;

	/// <summary>
	/// Starts on the friend-list tab in INI state, so the first startConnect call is accepted.
	/// </summary>
	public FirendListWindows()
	{
		this.m_tag = FirendListWindows.TAG.FREINDLIST;
		this.view_state = FirendListWindows.STATE.INI;
		this.m_connect = false;
	}

	/// <summary>
	/// Builds the popup only after startConnect has moved the state to SETUP and the initial load
	/// has finished. Otherwise it sets m_init_flag, which makes _isInOutAnimetionEnd report false
	/// and _startAnimeStartFunc skip the popup.
	/// </summary>
	public override void _init()
	{
		if (this.view_state == FirendListWindows.STATE.SETUP && !this.m_connect)
		{
			// The popup slides in left-to-right and out right-to-left at speed 1.5. It must exist
			// before reset_Mlist and SetupObj, which both write into it.
			this.popup = GGenePopObject.createObject(GGenePopObject.SLIDETYPE.LtoR, GGenePopObject.SLIDETYPE.RtoL, 1.5f, null, null, null, null, null);
			this.reset_Mlist();
			this.SetupObj();
		}
		else
		{
			this.m_init_flag = true;
			return;
		}
	}

	/// <summary>
	/// Rebuilds the row objects from m_friendInfoList. On the search-result tab it first strips
	/// excluded users, and when nothing is left it opens a dialog whose close returns to the search
	/// form.
	/// </summary>
	private void reset_Mlist()
	{
		this.m_list.Clear();
		if (this.m_tag == FirendListWindows.TAG.SRECHRESULT)
		{
			// For each excluded user, removes the first matching entry from the results and then
			// breaks to the next excluded user. Inside the same scan, the first entry whose id
			// equals the local user is also removed.
			for (int i = 0; i < this.m_exclusion_friendInfoList.Count; i++)
			{
				for (int j = 0; j < this.m_friendInfoList.Count; j++)
				{
					if (this.m_exclusion_friendInfoList[i].user_id == this.m_friendInfoList[j].user_id || LocalSaveData.getUserID() == this.m_friendInfoList[j].user_id)
					{
						this.m_friendInfoList.RemoveAt(j);
						break;
					}
				}
			}
			// An empty result list shows a "no matching user" caution. Closing it switches back to
			// the SRECH tab and rebuilds through SetupObj, and the next _main rebuilds the empty
			// list.
			if (this.m_friendInfoList.Count == 0)
			{
				this.extraText = "画面をタッチしてください。";
				CautionObjectOk.createAddObject(delegate
				{
					this.extraText = string.Empty;
					this.m_tag = FirendListWindows.TAG.SRECH;
					this.m_list.Clear();
					this.m_friendInfoList.Clear();
					this.is_reset_mlist = true;
					this.SetupObj();
				}, new IResFontSystem.IResStringData[]
				{
					IResFontSystem.IResStringData.createObject("該当ユーザー無し", 1f, Color.white)
				});
			}
		}
		// Stacks rows from y = 5 at a 115-unit pitch. For example, the third row (k = 2) sits at y
		// = 235.
		for (int k = 0; k < this.m_friendInfoList.Count; k++)
		{
			FriendListBaseObject2 friendListBaseObject = new FriendListBaseObject2();
			friendListBaseObject = FriendListBaseObject2.createObject(this.m_friendInfoList[k], this.m_tag);
			friendListBaseObject.m_pos = new Vector2(5f, (float)(k * 115 + 5));
			friendListBaseObject.upDate();
			this.m_list.Add(friendListBaseObject);
		}
		// The scroll height covers every row plus the top margin: with 3 rows, HeightMax = 5 + 3 *
		// 115 = 350. The search form has no list frame, so it is skipped there.
		if (this.popup.m_listFrame != null)
		{
			this.popup.m_listFrame.HeightMax = (float)(5 + this.m_list.Count * 115);
		}
		this.is_reset_mlist = false;
	}

	/// <summary>
	/// Per-frame input handler. Order matters: it waits for animations, for the network and for the
	/// keyboard, then rebuilds pending rows, then handles the buttons of the current tab, and
	/// finally refreshes the counter and lets the popup process input.
	/// </summary>
	public override void _main(IResInput input)
	{
		// Fires the start-animation end hook whenever the popup's in/out motion is done and the
		// window is initialised.
		if (this._isInOutAnimetionEnd())
		{
			this._startAnimeEndFunc();
		}
		// Nothing below runs until the popup is built and no request chain is in flight.
		if (this.m_connect || this.view_state != FirendListWindows.STATE.SETUPFINISH)
		{
			return;
		}
		if (!this.popup.isInOutEnd())
		{
			return;
		}
		// This is where rows catch up with data set by a finished request; m_connect is already
		// false here because of the early return above.
		if (this.is_reset_mlist && !this.m_connect)
		{
			this.reset_Mlist();
		}
		if (this.m_keyInputManager != null)
		{
			this.m_keyInputManager.main();
			if (this.m_keyInputManager.isEnd())
			{
				this.m_keyInputManager = null;
			}
			return;
		}
		if (this.m_tag == FirendListWindows.TAG.FREINDLIST)
		{
			// Second half of the button-5 press on the friend-list tab: once the press animation
			// ends, it opens the community page in a WebMenu sub-scene. Closing that page replaces
			// the added scenes with a new FriendNewList, so this window is rebuilt from scratch.
			if (this.button_commit_flage && this.buttoneffect.isEnd())
			{
				this.waitanime = false;
				this.button_commit_flage = false;
				this.buttoneffect = null;
				this.iswebview = true;
				MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[]
				{
					new WebMenu(true, MenuScene.m_instance, true, NetworkConnectList.LANDALIN_COMMUNITY, delegate
					{
						MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[]
						{
							new FriendNewList()
						});
					})
				});
				return;
			}
			// First half of a button press: it locks input with waitanime, records which action is
			// pending, and starts a press animation at the button's position. The action itself
			// runs on a later frame in the block above.
			if (this.popup.buttons[5].button.isTouchUp(input) && !waitanime)
			{
				this.waitanime = true;
				this.button_commit_flage = true;
				this.buttoneffect = new SpriteAnimeObject();
				this.buttoneffect.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "friend3"));
				this.buttoneffect.ChangeSeq(36);
				this.buttoneffect.m_speed = GameParameter.button_effect_speed;
				this.buttoneffect.m_pos = this.popup.buttons[5].button.Pos;
				this.buttoneffect.m_scale = new Vector3(1f, 1f, 1f);
				this.buttoneffect.Update();
			}
			// Opens the user's own board page with the URL from the last friend-info response,
			// using the same two-step press handling as button 5.
			if (this.button_mybo_flage && this.buttoneffect.isEnd())
			{
				this.button_mybo_flage = false;
				this.waitanime = false;
				this.buttoneffect = null;
				MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[]
				{
					new WebMenu(true, MenuScene.m_instance, true, this.myboard_url, delegate
					{
						MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[]
						{
							new FriendNewList()
						});
					})
				});
				return;
			}
			if (this.popup.buttons[6].button.isTouchUp(input) && !waitanime)
			{
				this.button_mybo_flage = true;
				this.waitanime = true;
				this.buttoneffect = new SpriteAnimeObject();
				this.buttoneffect.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "friend3"));
				this.buttoneffect.ChangeSeq(36);
				this.buttoneffect.m_speed = GameParameter.button_effect_speed;
				this.buttoneffect.m_pos = this.popup.buttons[6].button.Pos;
				this.buttoneffect.m_scale = new Vector3(1f, 1f, 1f);
				this.buttoneffect.Update();
			}
			// Chooses the invite host by testing which environment marker substring the current
			// API base URL contains, keeping the first host when none matches. It then opens the
			// invite page with the local user id appended as a query parameter in the device
			// browser through Application.OpenURL.
			if (this.button_invite_flage && this.buttoneffect.isEnd())
			{
				this.button_invite_flage = false;
				this.waitanime = false;
				this.buttoneffect = null;
				string empty = "https://invite.portal.example";
				if (IResSceneManager.getInstance().http_base.IndexOf("api-dev.game.example") > 0)
				{
					empty = "https://invite-dev.portal.example";
				}
				else if (IResSceneManager.getInstance().http_base.IndexOf("api-sb.game.example") > 0)
				{
					empty = "https://invite-sb.portal.example";
				}
				else if (IResSceneManager.getInstance().http_base.IndexOf("api-sb2.game.example") > 0)
				{
					empty = "https://invite-sb2.portal.example";
				}
				else if (IResSceneManager.getInstance().http_base.IndexOf("api-sb3.game.example") > 0)
				{
					empty = "https://invite-sb3.portal.example";
				}
				else if (IResSceneManager.getInstance().http_base.IndexOf("api-stg.game.example") > 0)
				{
					empty = "https://invite-stg.portal.example";
				}
				else if (IResSceneManager.getInstance().http_base.IndexOf("check2.test.example") > 0)
				{
					empty = "https://invite-check2.test.example";
				}
				else if (IResSceneManager.getInstance().http_base.IndexOf("check3.test.example") > 0)
				{
					empty = "https://invite-check3.test.example";
				}
				else if (IResSceneManager.getInstance().http_base.IndexOf("check4.test.example") > 0)
				{
					empty = "https://invite-check4.test.example";
				}
				else if (IResSceneManager.getInstance().http_base.IndexOf("check5.test.example") > 0)
				{
					empty = "https://invite-check5.test.example";
				}
				else if (IResSceneManager.getInstance().http_base.IndexOf("check6.test.example") > 0)
				{
					empty = "https://invite-check6.test.example";
				}
				else if (IResSceneManager.getInstance().http_base.IndexOf("check7.test.example") > 0)
				{
					empty = "https://invite-check7.test.example";
				}
				string url = string.Format("{0}/site/invite/?user_id={1}", empty, LocalSaveData.getUserID());
				Application.OpenURL(url);
			}
		}
		// Tab buttons 0 to 4. Tapping the active tab does nothing. From search results (tag 5) no
		// index equals the tag, so tapping the search tab returns to the search form.
		for (int i = 0; i < 5; i++)
		{
			if (this.popup.buttons[i].button.isTouchUp(input) && !waitanime)
			{
				// Returning here also skips the popup.main call at the end of this frame.
				if (i == (int)this.m_tag)
				{
					return;
				}
				// Starts the matching list request first, which sets m_connect. Then it clears the
				// old data and rebuilds the chrome at once, and the rows are rebuilt by _main once
				// the reply has arrived. The search tab starts no request.
				this.m_tag = (FirendListWindows.TAG)i;
				this.frameindex = -1;
				this.frame_on_action = FirendListWindows.FRAME_BUTTON_ON_ACTION.NOACTION;
				switch (this.m_tag)
				{
				case FirendListWindows.TAG.FREINDLIST:
					this.friendList_Access();
					break;
				case FirendListWindows.TAG.REPLY:
					this.noticeList_Access();
					break;
				case FirendListWindows.TAG.APPLY:
					this.requestList_Access();
					break;
				case FirendListWindows.TAG.BLACKLIST:
					this.blackListl_Access();
					break;
				}
				this.m_list.Clear();
				this.m_friendInfoList.Clear();
				this.is_reset_mlist = true;
				this.SetupObj();
				return;
			}
		}
		// Search form: buttons 5 and 6 are the name and id text fields, and 7, 8 and 9 are the
		// name-search, id-search and search-without-input buttons built by Set_Serch.
		if (this.m_tag == FirendListWindows.TAG.SRECH)
		{
			if (this.popup.buttons[5].button.isTouchUp(input))
			{
				// Opens the keyboard preset with the current field text. The result is filtered
				// through convertFriendName, and if filtering dropped any characters a caution
				// tells the user so.
				this.m_keyInputManager = new KeyInputManager_friend(this.popup.buttons[5].button.Text, TouchScreenKeyboardType.Default, delegate(string str)
				{
					int length = str.Length;
					this.popup.buttons[5].button.Text = KeyInputManager_friend.convertFriendName(str);
					if (length != this.popup.buttons[5].button.Text.Length)
					{
						this.extraText = "画面をタッチしてください。";
						CautionObjectOk.createAddObject(delegate
						{
							this.extraText = string.Empty;
						}, new IResFontSystem.IResStringData[]
						{
							IResFontSystem.IResStringData.createObject("使用できない文字を削除しました。\nひらがな、カタカナ、漢字、アルファベットが使用できます。", 1f, Color.white)
						});
					}
					// A name longer than 12 characters is cut to 12 with a second caution. For
					// example, a 15-character entry keeps its first 12 characters.
					if (this.popup.buttons[5].button.Text.Length > 12)
					{
						this.popup.buttons[5].button.Text = this.popup.buttons[5].button.Text.Remove(12);
						this.extraText = "画面をタッチしてください。";
						CautionObjectOk.createAddObject(delegate
						{
							this.extraText = string.Empty;
						}, new IResFontSystem.IResStringData[]
						{
							IResFontSystem.IResStringData.createObject("１２文字を超えた分は削除しました。\nニックネームは、１２文字以内で入力してください。", 1f, Color.white)
						});
					}
				});
				// Returning here keeps the same tap from also reaching the id field or the search
				// buttons this frame.
				return;
			}
			if (this.popup.buttons[6].button.isTouchUp(input))
			{
				// Same flow for the id field through convertFriendId. The 10-digit limit is
				// applied only when filtering removed nothing, so an input with bad characters
				// that is still longer than 10 keeps its length this time.
				this.m_keyInputManager = new KeyInputManager_friend(this.popup.buttons[6].button.Text, TouchScreenKeyboardType.Default, delegate(string str)
				{
					int length = str.Length;
					this.popup.buttons[6].button.Text = KeyInputManager_friend.convertFriendId(str);
					if (length != this.popup.buttons[6].button.Text.Length)
					{
						this.extraText = "画面をタッチしてください。";
						CautionObjectOk.createAddObject(delegate
						{
							this.extraText = string.Empty;
						}, new IResFontSystem.IResStringData[]
						{
							IResFontSystem.IResStringData.createObject("使用できない文字を削除しました。\nIDは半角数字のみで入力してください。", 1f, Color.white)
						});
					}
					else if (this.popup.buttons[6].button.Text.Length > 10)
					{
						this.popup.buttons[6].button.Text = this.popup.buttons[6].button.Text.Remove(10);
						this.extraText = "画面をタッチしてください。";
						CautionObjectOk.createAddObject(delegate
						{
							this.extraText = string.Empty;
						}, new IResFontSystem.IResStringData[]
						{
							IResFontSystem.IResStringData.createObject("１０ケタを超えた分は削除しました。\nIDは、１０ケタ以内で入力してください。", 1f, Color.white)
						});
					}
				});
			}
			else if (this.button_name_serch_flage && this.buttoneffect.isEnd())
			{
				// Name search once its press animation ends: an empty name falls back to the
				// level-based search, otherwise it searches by the entered name. Both paths reset
				// the FriendNewList search statics before starting.
				this.buttoneffect = null;
				this.waitanime = false;
				this.button_name_serch_flage = false;
				if (this.popup.buttons[5].button.Text == string.Empty)
				{
					FriendNewList.isOnSrech = false;
					FriendNewList.name_input = (FriendNewList.id_input = string.Empty);
					this.m_serchtype = FirendListWindows.SERCHTYPE.BYLV;
					this.m_list.Clear();
					this.searchLevelAccess();
					return;
				}
				else
				{
					FriendNewList.isOnSrech = false;
					FriendNewList.name_input = (FriendNewList.id_input = string.Empty);
					this.m_serchtype = FirendListWindows.SERCHTYPE.BYNAME;
					this.m_list.Clear();
					this.searchNameAccess(this.popup.buttons[5].button.Text);
				}
			}
			else
			{
				// Id search once its animation ends. It is handled only when no keyboard was
				// opened and no name search fired this frame.
				if (this.button_id_serch_flage && this.buttoneffect.isEnd())
				{
					this.buttoneffect = null;
					this.waitanime = false;
					this.button_id_serch_flage = false;
					// Parses as long first so that ids above int.MaxValue (2147483647) show a
					// "cannot use this ID" caution instead of failing in the int.Parse below; the
					// id field holds at most 10 digits.
					if (this.popup.buttons[6].button.Text.Count<char>() >= 1 && (long)int.MaxValue < long.Parse(this.popup.buttons[6].button.Text))
					{
						CautionObjectOk.createAddObject(delegate
						{
							this.extraText = string.Empty;
						}, new IResFontSystem.IResStringData[]
						{
							IResFontSystem.IResStringData.createObject("このIDは使用できません。", 1f, Color.white)
						});
						return;
					}
					// An empty id field behaves like the plain search button and runs the level
					// search.
					if (this.popup.buttons[6].button.Text == string.Empty)
					{
						FriendNewList.isOnSrech = false;
						FriendNewList.name_input = (FriendNewList.id_input = string.Empty);
						this.m_serchtype = FirendListWindows.SERCHTYPE.BYLV;
						this.m_list.Clear();
						this.searchLevelAccess();
					}
					else
					{
						FriendNewList.isOnSrech = false;
						FriendNewList.name_input = (FriendNewList.id_input = string.Empty);
						this.m_serchtype = FirendListWindows.SERCHTYPE.BYID;
						this.m_list.Clear();
						this.searchIdAccess(int.Parse(this.popup.buttons[6].button.Text));
					}
					return;
				}
				else
				{
					// The search-without-input button always runs the level search.
					if (this.button_serch_flage && this.buttoneffect.isEnd())
					{
						this.buttoneffect = null;
						this.waitanime = false;
						this.button_serch_flage = false;
						FriendNewList.isOnSrech = false;
						FriendNewList.name_input = (FriendNewList.id_input = string.Empty);
						this.m_serchtype = FirendListWindows.SERCHTYPE.BYLV;
						this.m_list.Clear();
						this.searchLevelAccess();
						return;
					}
					// The three search buttons start press animation 17 and set their own flag.
					// The else chain means at most one of them starts per frame.
					if (this.popup.buttons[7].button.isTouchUp(input) && !waitanime)
					{
						this.button_name_serch_flage = true;
						this.waitanime = true;
						this.buttoneffect = new SpriteAnimeObject();
						this.buttoneffect.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "friend3"));
						this.buttoneffect.ChangeSeq(17);
						this.buttoneffect.m_speed = GameParameter.button_effect_speed;
						this.buttoneffect.m_pos = this.popup.buttons[7].button.Pos;
						this.buttoneffect.m_scale = new Vector3(1f, 1f, 1f);
						this.buttoneffect.Update();
					}
					else
					{
						if (this.popup.buttons[8].button.isTouchUp(input) && !waitanime)
						{
							this.button_id_serch_flage = true;
							this.waitanime = true;
							this.buttoneffect = new SpriteAnimeObject();
							this.buttoneffect.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "friend3"));
							this.buttoneffect.ChangeSeq(17);
							this.buttoneffect.m_speed = GameParameter.button_effect_speed;
							this.buttoneffect.m_pos = this.popup.buttons[8].button.Pos;
							this.buttoneffect.m_scale = new Vector3(1f, 1f, 1f);
							this.buttoneffect.Update();
						}
						else if (this.popup.buttons[9].button.isTouchUp(input) && !waitanime)
						{
							this.button_serch_flage = true;
							this.waitanime = true;
							this.buttoneffect = new SpriteAnimeObject();
							this.buttoneffect.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "friend3"));
							this.buttoneffect.ChangeSeq(17);
							this.buttoneffect.m_speed = GameParameter.button_effect_speed;
							this.buttoneffect.m_pos = this.popup.buttons[9].button.Pos;
							this.buttoneffect.m_scale = new Vector3(1f, 1f, 1f);
							this.buttoneffect.Update();
						}
					}
				}
			}
		}
		// Refreshes the five counter sprites 1 to 5 from the user's friend count and limit. Slot 2
		// always uses sequence 19, and each digit d maps to sequence 20 + d. For example, a count
		// of 7 formats as "07" and gives sequences 20 and 27, and a limit of 50 gives 25 and 20.
		string text = string.Format("{0:00}", GlobalDatas.m_userdata.m_friend_num);
		string text2 = string.Format("{0:00}", GlobalDatas.m_userdata.m_friend_max);
		for (int i = 0; i < 5; i++)
		{
			if (i == 2)
			{
				this.popup.sprites[i + 1].sprites.ChangeSeq(19);
			}
			else if (i < 2)
			{
				// Slots 0 and 1 take the first and second characters of the two-digit count; slots
				// 3 and 4 take characters 0 and 1 of the limit through i - 3.
				this.popup.sprites[i + 1].sprites.ChangeSeq(short.Parse((int.Parse(text[i].ToString()) + 20).ToString()));
			}
			else
			{
				this.popup.sprites[i + 1].sprites.ChangeSeq(short.Parse((int.Parse(text2[i - 3].ToString()) + 20).ToString()));
			}
			this.popup.sprites[i].sprites.Update();
		}
		// Popup input and animation run last, after this class has handled its own buttons, and
		// only on frames that reach this line.
		this.popup.main(input);
	}

	/// <summary>
	/// Called from the user-detail popup when it reports a changed user. List tabs reload from the
	/// server and rebuild; on search results only the affected row's middle button is greyed and
	/// disabled, and no request is made.
	/// </summary>
	public void userinf_callback()
	{
		switch (this.m_tag)
		{
		case FirendListWindows.TAG.FREINDLIST:
			this.friendList_Access();
			break;
		case FirendListWindows.TAG.REPLY:
			this.noticeList_Access();
			break;
		case FirendListWindows.TAG.APPLY:
			this.requestList_Access();
			break;
		case FirendListWindows.TAG.BLACKLIST:
			this.blackListl_Access();
			break;
		// Search results are not reloaded: the row matching changedID gets the same grey inactive
		// middle button that a sent friend request produces.
		case FirendListWindows.TAG.SRECHRESULT:
			using (List<FriendListBaseObject2>.Enumerator enumerator = this.m_list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					FriendListBaseObject2 current = enumerator.Current;
					if (current.m_friendData.user_id == this.changedID)
					{
						current.m_midbutton.m_active = false;
						current.m_midbutton.m_object.color = new SpriteAnimetion.Color(64f, 64f, 64f, 255f);
						break;
					}
				}
			}
			this.changedID = 0;
			return;
		}
		// The list tabs reach this point after their reload has started; the old rows are dropped
		// and rebuilt by _main once m_connect clears.
		this.m_list.Clear();
		this.m_friendInfoList.Clear();
		this.is_reset_mlist = true;
		this.changedID = 0;
		this.SetupObj();
	}

	/// <summary>
	/// Draws the popup, then the badge, then the button press animation on top. The press animation
	/// is advanced here rather than in _main, so its isEnd progresses only while the window is
	/// drawn.
	/// </summary>
	public override void draw()
	{
		this.popup.draw();
		// The board-update badge is drawn separately and only when it exists, which needs the
		// friend-list tab, a marker of 1 and more than seven sprites.
		if (this.m_tag == FirendListWindows.TAG.FREINDLIST && this.myboard_have_update == 1 && this.popup.sprites.Count > 7)
		{
			this.popup.sprites[7].sprites.Draw();
		}
		if (this.buttoneffect != null)
		{
			this.buttoneffect.Update();
			this.buttoneffect.Draw();
		}
	}

	/// <summary>
	/// When m_init_flag is set, the popup may not exist, so the slide-in is skipped.
	/// </summary>
	public override void _startAnimeStartFunc()
	{
		if (this.m_init_flag)
		{
			return;
		}
		this.popup.startPopUP();
		base._startAnimeStartFunc();
	}

	/// <summary>
	/// Closes any open keyboard before the popup slides out, so no keyboard callback writes into a
	/// closing window; the end delegate hands control back through _returnAnimeEndFunc.
	/// </summary>
	public override void _returnAnimeStartFunc()
	{
		if (this.m_keyInputManager != null)
		{
			this.m_keyInputManager.close();
			this.m_keyInputManager = null;
		}
		this.popup.setEndMode(delegate
		{
			this._returnAnimeEndFunc();
		});
		base._returnAnimeStartFunc();
	}

	/// <summary>
	/// Lets the popup slide out before a sub-scene is added on top, then reports the end through
	/// _addSceneAnimeEndFunc.
	/// </summary>
	public override void _addSceneAnimeStartFunc()
	{
		this.popup.setEndMode(delegate
		{
			this._addSceneAnimeEndFunc();
		});
		base._addSceneAnimeStartFunc();
	}

	/// <summary>
	/// False while m_init_flag is set, so _main and the base class never treat a popup that was
	/// never built as finished.
	/// </summary>
	public override bool _isInOutAnimetionEnd()
	{
		return !this.m_init_flag && this.popup.isInOutEnd();
	}

	/// <summary>
	/// extraText wins over the tab text whenever it is not empty. The SRECHRESULT text explains the
	/// request button, and an unknown tag yields an empty string.
	/// </summary>
	public override string getGuidanceText()
	{
		if (this.extraText != string.Empty)
		{
			return this.extraText;
		}
		switch (this.m_tag)
		{
		case FirendListWindows.TAG.FREINDLIST:
			return "フレンドの一覧です。";
		case FirendListWindows.TAG.SRECH:
			return "「ニックネーム」または「ID」を入力して[検索]を選択してください。入力せずに検索する事も可能です。";
		case FirendListWindows.TAG.REPLY:
			return "あなたにフレンド申請しているユーザー一覧です。[承認]または[拒否]を選択してください。50件まで表示されます。";
		case FirendListWindows.TAG.APPLY:
			return "あなたがフレンド申請しているユーザー一覧です。[申請取下]を選択する事で、申請を取消す事ができます。50件まで表示されます。";
		case FirendListWindows.TAG.BLACKLIST:
			return "ブラックリストに登録したユーザー一覧です。ブラックリストに登録するとフレンドから外れて検索できなくなります。解除する場合は[解除]を選択してください。";
		case FirendListWindows.TAG.SRECHRESULT:
			return "[フレンド申請]を選択する事で、そのユーザーにフレンド申請が行えます。";
		default:
			return string.Empty;
		}
	}

	public override void endFunc()
	{
		base.endFunc();
	}

	/// <summary>
	/// Accepted only once, from INI, and moves the state to SETUP so that _init builds the popup
	/// afterwards. The three threads load the friend list, received requests and user info.
	/// </summary>
	public override NetworkThreadObject[] startConnect()
	{
		if (this.view_state != FirendListWindows.STATE.INI)
		{
			return null;
		}
		this.view_state = FirendListWindows.STATE.SETUP;
		return new NetworkThreadObject[]
		{
			this.createLoadFriendListThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND),
			this.createNoticeFriendListThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND),
			NetworkThread.createLoadUserInfoThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
		};
	}

	/// <summary>
	/// Each tab loader marks a chain in flight and starts one list request; the request's callbacks
	/// clear m_connect.
	/// </summary>
	private void friendList_Access()
	{
		this.m_connect = true;
		MenuScene.m_instance.connectStart(new NetworkThreadObject[]
		{
			this.createLoadFriendListThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
		});
	}

	private void noticeList_Access()
	{
		this.m_connect = true;
		MenuScene.m_instance.connectStart(new NetworkThreadObject[]
		{
			this.createNoticeFriendListThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
		});
	}

	private void requestList_Access()
	{
		this.m_connect = true;
		MenuScene.m_instance.connectStart(new NetworkThreadObject[]
		{
			this.createRequestFriendListThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
		});
	}

	private void blackListl_Access()
	{
		this.m_connect = true;
		MenuScene.m_instance.connectStart(new NetworkThreadObject[]
		{
			this.createBlackFriendListThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
		});
	}

	/// <summary>
	/// Approve chain: get a ticket, check the received-request list, and if the check passes, check
	/// capacity and then approve (button code 0).
	/// </summary>
	private void permission_Access(int friendID)
	{
		this.m_connect = true;
		MenuScene.m_instance.connectStart(new NetworkThreadObject[]
		{
			LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, delegate
			{
				this.m_connect = false;
			}, false, string.Empty),
			this.createNoticeFriendCheckThread(friendID, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, 0)
		});
	}

	/// <summary>
	/// Reject chain: get a ticket, check the received-request list, then reject (button code 1).
	/// </summary>
	private void denial_Access(int friendID)
	{
		this.m_connect = true;
		MenuScene.m_instance.connectStart(new NetworkThreadObject[]
		{
			LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, null, false, string.Empty),
			this.createNoticeFriendCheckThread(friendID, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, 1)
		});
	}

	private void requestCancel_Access(int friendID)
	{
		this.m_connect = true;
		MenuScene.m_instance.connectStart(new NetworkThreadObject[]
		{
			LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, null, false, string.Empty),
			this.createRequestFriendCheckThread(friendID, NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
		});
	}

	private void blackListlCancel_Access(int friendID)
	{
		this.m_connect = true;
		MenuScene.m_instance.connectStart(new NetworkThreadObject[]
		{
			LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, null, false, string.Empty),
			this.createBlackFriendCheckThread(friendID, NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
		});
	}

	/// <summary>
	/// Sends a friend request from search results after a ticket has been fetched; the ticket
	/// thread's callback also clears m_connect.
	/// </summary>
	private void friendRequestAccess(int id)
	{
		MenuScene.m_instance.connectStart(new NetworkThreadObject[]
		{
			LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, delegate
			{
				this.m_connect = false;
			}, false, string.Empty),
			this.createLoadSearchfriendRequestThread(id, NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
		});
	}

	/// <summary>
	/// Sends the request with the fresh ticket. On success it deletes the ticket, greys and
	/// disables the row's middle button, and shows a confirmation with the user's name. On failure
	/// it deletes the ticket.
	/// </summary>
	private NetworkThreadObject createLoadSearchfriendRequestThread(int id, bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.friend_application_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID,
			ticket_id = LocalSaveData.getTicketID(),
			friend_id = id,
			friend_application_token = string.Empty
		}, MenuScene.m_instance.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			PrilaLio.GameConnectProt.friend_application_R friend_application_R = (PrilaLio.GameConnectProt.friend_application_R)r;
			// A reply with success 0 returns without clearing m_connect or deleting the ticket.
			if (friend_application_R.success == 0)
			{
				return;
			}
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
			this.extraText = "画面をタッチしてください。";
			// The row is found by user_id. If it is not in m_list, no dialog is shown, but the
			// ticket is already deleted and m_connect cleared.
			using (List<FriendListBaseObject2>.Enumerator enumerator = this.m_list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					FriendListBaseObject2 current = enumerator.Current;
					if (current.m_friendData.user_id == id)
					{
						current.m_midbutton.m_active = false;
						current.m_midbutton.m_object.color = new SpriteAnimetion.Color(64f, 64f, 64f, 255f);
						CautionObjectOk.createAddObject(delegate
						{
							this.extraText = string.Empty;
						}, new IResFontSystem.IResStringData[]
						{
							IResFontSystem.IResStringData.createObject(current.m_friendData.name, 1f, Color.yellow),
							IResFontSystem.IResStringData.createObject("さんに\nフレンド申請しました。", 1f, Color.white)
						});
						break;
					}
				}
			}
		}), MenuScene.m_instance.createErrorCall(delegate
		{
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Fetches the received-request list again before acting. Button code 0 chains the capacity
	/// check and approval, and any other code chains the rejection; both take the same friendID.
	/// </summary>
	private NetworkThreadObject createNoticeFriendCheckThread(int friendID, bool dummy = true, byte button = 0)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.get_friend_info_list_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID
		}, MenuScene.m_instance.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			PrilaLio.GameConnectProt.get_friend_info_list_R get_friend_info_list_R = (PrilaLio.GameConnectProt.get_friend_info_list_R)r;
			if (get_friend_info_list_R.success == 0)
			{
				return;
			}
			// Walks the server list and m_list side by side up to the shorter length, and acts at
			// the first position where the row's user_id equals the server entry at that same
			// index.
			for (int i = 0; i < get_friend_info_list_R.num && i < this.m_list.Count; i++)
			{
				if (this.m_list[i].m_friendData.user_id == get_friend_info_list_R.friend_info_array[i].user_id)
				{
					if (button == 0)
					{
						MenuScene.m_instance.addConnectObject(new NetworkThreadObject[]
						{
							this.createLoadFriendInfo2(friendID, dummy)
						});
					}
					else
					{
						MenuScene.m_instance.addConnectObject(new NetworkThreadObject[]
						{
							this.createDenialFriendListThread(friendID, dummy)
						});
					}
					return;
				}
			}
			// When no position matches, the ticket is deleted and the chain ends without acting or
			// showing a dialog.
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
		}), MenuScene.m_instance.createErrorCall(delegate
		{
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Clears the exclusion list when the thread object is created, before any reply. A search
	/// callback that chains this thread therefore starts a fresh exclusion list for the new
	/// results.
	/// </summary>
	private NetworkThreadObject createLoadFriendListThread(bool dummy = true)
	{
		this.m_exclusion_friendInfoList.Clear();
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.get_friend_list_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID
		}, MenuScene.m_instance.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			PrilaLio.GameConnectProt.get_friend_list_R get_friend_list_R = (PrilaLio.GameConnectProt.get_friend_list_R)r;
			if (get_friend_list_R.success == 0)
			{
				return;
			}
			// Refills the parallel id and comment lists from the reply; the chained info thread
			// reads them when it builds its request.
			this.m_friend_id_list.Clear();
			this.m_friend_comment_list.Clear();
			for (int i = 0; i < get_friend_list_R.num; i++)
			{
				this.m_friend_id_list.Add(get_friend_list_R.friend_array[i]);
				this.m_friend_comment_list.Add((int)get_friend_list_R.comment_array[i]);
			}
			MenuScene.m_instance.addConnectObject(new NetworkThreadObject[]
			{
				this.createLoadFriendInfoThread(dummy)
			});
		}), MenuScene.m_instance.createErrorCall(delegate
		{
			this.m_connect = false;
		}), dummy, 200, 0, true, string.Empty);
	}

	/// <summary>
	/// Requests details for every id in m_friend_id_list. What happens with the reply depends on
	/// the tag at the time the reply arrives.
	/// </summary>
	private NetworkThreadObject createLoadFriendInfoThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.get_friend_info_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID,
			num = (short)this.m_friend_id_list.Count,
			friend_id_array = this.m_friend_id_list.ToArray()
		}, MenuScene.m_instance.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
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
			// Friend-list tab: keeps only returned users whose id is in m_friend_id_list, attaches
			// the comment value stored at the same position, saves the board data, and stores the
			// count as the friend number.
			if (this.m_tag == FirendListWindows.TAG.FREINDLIST)
			{
				this.m_friendInfoList.Clear();
				for (int i = 0; i < get_friend_info_R.num; i++)
				{
					for (int j = 0; j < this.m_friend_id_list.Count; j++)
					{
						if (this.m_friend_id_list[j] == get_friend_info_R.friend_array[i].user_id)
						{
							ALVEDEX_FriendInfo alveDex_FriendInfo = ALVEDEX_FriendInfo.createObject(get_friend_info_R.friend_array[i]);
							alveDex_FriendInfo.comment_info = (byte)this.m_friend_comment_list[j];
							this.m_friendInfoList.Add(alveDex_FriendInfo);
							break;
						}
					}
				}
				this.myboard_url = get_friend_info_R.board_url;
				this.myboard_have_update = get_friend_info_R.has_board_update;
				GlobalDatas.m_userdata.m_friend_num = (byte)get_friend_info_R.num;
				this.m_connect = false;
				return;
			}
			// Search results: every current friend is added to the exclusion list, then pending
			// outgoing requests are loaded, and that request ends the chain and clears m_connect.
			if (this.m_tag == FirendListWindows.TAG.SRECHRESULT)
			{
				for (int k = 0; k < get_friend_info_R.num; k++)
				{
					ALVEDEX_FriendInfo item = ALVEDEX_FriendInfo.createObject(get_friend_info_R.friend_array[k]);
					this.m_exclusion_friendInfoList.Add(item);
				}
				MenuScene.m_instance.addConnectObject(new NetworkThreadObject[]
				{
					this.createRequestFriendListThread(dummy)
				});
			}
		}), MenuScene.m_instance.createErrorCall(delegate
		{
			this.m_connect = false;
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Loads received requests with their times. It also runs during startConnect, which fills
	/// m_friendInfoList on the first load.
	/// </summary>
	private NetworkThreadObject createNoticeFriendListThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.get_friend_info_list_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID
		}, MenuScene.m_instance.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			PrilaLio.GameConnectProt.get_friend_info_list_R get_friend_info_list_R = (PrilaLio.GameConnectProt.get_friend_info_list_R)r;
			if (get_friend_info_list_R.success == 0)
			{
				return;
			}
			this.m_friendInfoList.Clear();
			for (int i = 0; i < get_friend_info_list_R.num; i++)
			{
				ALVEDEX_FriendInfo alveDex_FriendInfo = ALVEDEX_FriendInfo.createObject(get_friend_info_list_R.friend_info_array[i]);
				alveDex_FriendInfo.time = get_friend_info_list_R.time_array[i];
				this.m_friendInfoList.Add(alveDex_FriendInfo);
			}
			this.m_notice_num = (byte)get_friend_info_list_R.num;
			this.m_connect = false;
		}), MenuScene.m_instance.createErrorCall(delegate
		{
			this.m_connect = false;
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Capacity check before approving: it requests details for both the local user and the
	/// requester in one call.
	/// </summary>
	private NetworkThreadObject createLoadFriendInfo2(int friendID, bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.get_friend_info_Q
		{
			user_id = LocalSaveData.getUserID(),
			friend_id_array = new int[]
			{
				LocalSaveData.getUserID(),
				friendID
			},
			num = 2
		}, MenuScene.m_instance.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			try
			{
				if (r != null)
				{
					PrilaLio.GameConnectProt.get_friend_info_R get_friend_info_R = (PrilaLio.GameConnectProt.get_friend_info_R)r;
					if (get_friend_info_R.friend_array.Length != 0)
					{
						// After the loop, num points to the local user's entry and num2 to the
						// last other entry; both default to 0 when absent.
						int num = 0;
						int num2 = 0;
						for (int i = 0; i < get_friend_info_R.num; i++)
						{
							if (LocalSaveData.getUserID() == get_friend_info_R.friend_array[i].user_id)
							{
								num = i;
							}
							else
							{
								num2 = i;
							}
						}
						this.extraText = "画面をタッチしてください。";
						// If either side already has friend_num at or above friend_max, the ticket
						// is deleted and a "friend list full" caution is shown; closing it clears
						// m_connect. Only when both have room is the approval chained.
						if (get_friend_info_R.friend_array[num].friend_num >= get_friend_info_R.friend_array[num].friend_max)
						{
							LocalSaveData.deleteTicketID();
							CautionObjectOk.createAddObject(delegate
							{
								this.m_connect = false;
								this.extraText = string.Empty;
							}, new IResFontSystem.IResStringData[]
							{
								IResFontSystem.IResStringData.createObject("フレンド登録数が一杯で、これ以上フレンドを増やせません。", 1f, Color.white)
							});
						}
						else if (get_friend_info_R.friend_array[num2].friend_num >= get_friend_info_R.friend_array[num2].friend_max)
						{
							LocalSaveData.deleteTicketID();
							CautionObjectOk.createAddObject(delegate
							{
								this.m_connect = false;
								this.extraText = string.Empty;
							}, new IResFontSystem.IResStringData[]
							{
								IResFontSystem.IResStringData.createObject("フレンド登録数が一杯で、これ以上フレンドを増やせません。", 1f, Color.white)
							});
						}
						else
						{
							MenuScene.m_instance.addConnectObject(new NetworkThreadObject[]
							{
								this.createPermissionFriendListThread(friendID, dummy)
							});
						}
					}
				}
			}
			catch (Exception exception)
			{
				PsUtility.PrintStackTrace(exception);
			}
		}), MenuScene.m_instance.createErrorCall(delegate
		{
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Approves a request with the ticket. On success it raises the local friend count, capped at
	/// friend_max, drops cached friend lists elsewhere, and offers a dialog whose close reloads the
	/// received-request tab.
	/// </summary>
	private NetworkThreadObject createPermissionFriendListThread(int friendID, bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.friend_admission_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID,
			ticket_id = LocalSaveData.getTicketID(),
			friend_id = friendID
		}, MenuScene.m_instance.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			PrilaLio.GameConnectProt.friend_admission_R friend_admission_R = (PrilaLio.GameConnectProt.friend_admission_R)r;
			if (friend_admission_R.success == 0)
			{
				return;
			}
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
			GlobalDatas.m_userdata.m_friend_num += 1;
			if (GlobalDatas.m_userdata.m_friend_num >= GlobalDatas.m_userdata.m_friend_max)
			{
				GlobalDatas.m_userdata.m_friend_num = GlobalDatas.m_userdata.m_friend_max;
			}
			// Clearing these cached lists and resetting the update flag makes the other screens
			// reload friends after the new friendship.
			if (FriendSelect.m_friendList != null)
			{
				FriendSelect.m_friendList.Clear();
				FriendSelect.m_friendList = null;
				QuestDetailsObject.m_friend_list_up_date = false;
			}
			if (QuestDetailsObject.m_friendList != null)
			{
				QuestDetailsObject.m_friendList.Clear();
				QuestDetailsObject.m_friendList = null;
				QuestDetailsObject.m_friend_list_up_date = false;
			}
			// The dialog is built inside the row search, so a missing row means no dialog and no
			// reload, although m_connect is already cleared.
			using (List<FriendListBaseObject2>.Enumerator enumerator = this.m_list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					FriendListBaseObject2 current = enumerator.Current;
					if (current.m_friendData.user_id == friendID)
					{
						CautionObjectOk.createAddObject(delegate
						{
							this.extraText = string.Empty;
							this.noticeList_Access();
							this.m_list.Clear();
							this.m_friendInfoList.Clear();
							this.is_reset_mlist = true;
							this.SetupObj();
						}, new IResFontSystem.IResStringData[]
						{
							IResFontSystem.IResStringData.createObject(current.m_friendData.name, 1f, Color.yellow),
							IResFontSystem.IResStringData.createObject("さんの\nフレンド申請を承認しました。", 1f, Color.white)
						});
						break;
					}
				}
			}
		}), MenuScene.m_instance.createErrorCall(delegate
		{
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Confirms that the outgoing request still exists before cancelling it. If it is gone, it
	/// deletes the ticket and shows a caution that the request may already have been accepted or
	/// rejected.
	/// </summary>
	private NetworkThreadObject createRequestFriendCheckThread(int freindID, bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.get_friend_application_list_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID
		}, MenuScene.m_instance.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			PrilaLio.GameConnectProt.get_friend_application_list_R get_friend_application_list_R = (PrilaLio.GameConnectProt.get_friend_application_list_R)r;
			if (get_friend_application_list_R.success == 0)
			{
				return;
			}
			for (int i = 0; i < get_friend_application_list_R.num; i++)
			{
				if (freindID == get_friend_application_list_R.friend_application_array[i].user_id)
				{
					MenuScene.m_instance.addConnectObject(new NetworkThreadObject[]
					{
						this.createRequestCancelFriendListThread(freindID, dummy)
					});
					return;
				}
			}
			LocalSaveData.deleteTicketID();
			CautionObjectOk.createAddObject(null, new IResFontSystem.IResStringData[]
			{
				IResFontSystem.IResStringData.createObject("フレンドが見つかりませんでした。\n既に許可・拒否されている可能性があります。", 1f, Color.white)
			});
			this.m_connect = false;
		}), MenuScene.m_instance.createErrorCall(delegate
		{
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Rejects the request with the ticket. Closing the result dialog reloads the received-request
	/// tab and rebuilds it.
	/// </summary>
	private NetworkThreadObject createDenialFriendListThread(int friendID, bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.friend_reject_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID,
			ticket_id = LocalSaveData.getTicketID(),
			friend_id = friendID
		}, MenuScene.m_instance.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			PrilaLio.GameConnectProt.friend_reject_R friend_reject_R = (PrilaLio.GameConnectProt.friend_reject_R)r;
			if (friend_reject_R.success == 0)
			{
				return;
			}
			this.extraText = "画面をタッチしてください。";
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
			using (List<FriendListBaseObject2>.Enumerator enumerator = this.m_list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					FriendListBaseObject2 current = enumerator.Current;
					if (current.m_friendData.user_id == friendID)
					{
						CautionObjectOk.createAddObject(delegate
						{
							this.extraText = string.Empty;
							this.noticeList_Access();
							this.m_list.Clear();
							this.m_friendInfoList.Clear();
							this.is_reset_mlist = true;
							this.SetupObj();
						}, new IResFontSystem.IResStringData[]
						{
							IResFontSystem.IResStringData.createObject(current.m_friendData.name, 1f, Color.yellow),
							IResFontSystem.IResStringData.createObject("さんの\nフレンド申請を拒否しました。", 1f, Color.white)
						});
						break;
					}
				}
			}
		}), MenuScene.m_instance.createErrorCall(delegate
		{
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Cancels an outgoing request with the ticket. Unlike the other action threads, it deletes the
	/// ticket and clears m_connect without reading the success field. Closing the dialog reloads
	/// the outgoing-request tab.
	/// </summary>
	private NetworkThreadObject createRequestCancelFriendListThread(int friendID, bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.friend_application_cancel_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID,
			ticket_id = LocalSaveData.getTicketID(),
			cancel_user_id = friendID
		}, MenuScene.m_instance.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			PrilaLio.GameConnectProt.friend_application_cancel_R friend_application_cancel_R = (PrilaLio.GameConnectProt.friend_application_cancel_R)r;
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
			this.extraText = "画面をタッチしてください。";
			using (List<FriendListBaseObject2>.Enumerator enumerator = this.m_list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					FriendListBaseObject2 current = enumerator.Current;
					if (current.m_friendData.user_id == friendID)
					{
						CautionObjectOk.createAddObject(delegate
						{
							this.extraText = string.Empty;
							this.requestList_Access();
							this.m_list.Clear();
							this.m_friendInfoList.Clear();
							this.is_reset_mlist = true;
							this.SetupObj();
						}, new IResFontSystem.IResStringData[]
						{
							IResFontSystem.IResStringData.createObject(current.m_friendData.name, 1f, Color.yellow),
							IResFontSystem.IResStringData.createObject("さんへの\nフレンド申請を取り下げました。", 1f, Color.white)
						});
						break;
					}
				}
			}
		}), MenuScene.m_instance.createErrorCall(delegate
		{
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Loads the blacklist into m_friendInfoList for the blacklist tab.
	/// </summary>
	private NetworkThreadObject createBlackFriendListThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.get_blacklist_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID
		}, MenuScene.m_instance.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			PrilaLio.GameConnectProt.get_blacklist_R get_blacklist_R = (PrilaLio.GameConnectProt.get_blacklist_R)r;
			if (get_blacklist_R.success == 0)
			{
				return;
			}
			this.m_friendInfoList.Clear();
			for (int i = 0; i < get_blacklist_R.num; i++)
			{
				ALVEDEX_FriendInfo item = ALVEDEX_FriendInfo.createObject(get_blacklist_R.blacklist_array[i]);
				this.m_friendInfoList.Add(item);
			}
			this.m_connect = false;
		}), MenuScene.m_instance.createErrorCall(delegate
		{
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Loads outgoing requests. On the request tab they become the rows; during a search they are
	/// added to the exclusion list after the friend ids, and the ticket is deleted. Any other tag
	/// only clears m_connect.
	/// </summary>
	private NetworkThreadObject createRequestFriendListThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.get_friend_application_list_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID
		}, MenuScene.m_instance.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			PrilaLio.GameConnectProt.get_friend_application_list_R get_friend_application_list_R = (PrilaLio.GameConnectProt.get_friend_application_list_R)r;
			if (get_friend_application_list_R.success == 0)
			{
				return;
			}
			if (this.m_tag == FirendListWindows.TAG.APPLY)
			{
				this.m_friendInfoList.Clear();
				for (int i = 0; i < get_friend_application_list_R.num; i++)
				{
					ALVEDEX_FriendInfo alveDex_FriendInfo = ALVEDEX_FriendInfo.createObject(get_friend_application_list_R.friend_application_array[i]);
					alveDex_FriendInfo.time = get_friend_application_list_R.time_array[i];
					this.m_friendInfoList.Add(alveDex_FriendInfo);
				}
			}
			else if (this.m_tag == FirendListWindows.TAG.SRECHRESULT)
			{
				LocalSaveData.deleteTicketID();
				for (int j = 0; j < get_friend_application_list_R.num; j++)
				{
					ALVEDEX_FriendInfo alveDex_FriendInfo2 = ALVEDEX_FriendInfo.createObject(get_friend_application_list_R.friend_application_array[j]);
					alveDex_FriendInfo2.time = get_friend_application_list_R.time_array[j];
					this.m_exclusion_friendInfoList.Add(alveDex_FriendInfo2);
				}
			}
			this.m_connect = false;
		}), MenuScene.m_instance.createErrorCall(delegate
		{
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Confirms that the user is still on the blacklist before removing them; otherwise it deletes
	/// the ticket and shows a "not found" caution.
	/// </summary>
	private NetworkThreadObject createBlackFriendCheckThread(int friendID, bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.get_blacklist_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID
		}, MenuScene.m_instance.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			PrilaLio.GameConnectProt.get_blacklist_R get_blacklist_R = (PrilaLio.GameConnectProt.get_blacklist_R)r;
			if (get_blacklist_R.success == 0)
			{
				return;
			}
			for (int i = 0; i < get_blacklist_R.num; i++)
			{
				if (friendID == get_blacklist_R.blacklist_array[i].user_id)
				{
					MenuScene.m_instance.addConnectObject(new NetworkThreadObject[]
					{
						this.createBlackCancelFriendListThread(friendID, dummy)
					});
					return;
				}
			}
			LocalSaveData.deleteTicketID();
			CautionObjectOk.createAddObject(null, new IResFontSystem.IResStringData[]
			{
				IResFontSystem.IResStringData.createObject("フレンドが見つかりませんでした。", 1f, Color.white)
			});
			this.m_connect = false;
		}), MenuScene.m_instance.createErrorCall(delegate
		{
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Removes the user from the blacklist. Closing the result dialog reloads and rebuilds the
	/// blacklist tab.
	/// </summary>
	private NetworkThreadObject createBlackCancelFriendListThread(int friendID, bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.blacklist_cancel_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID,
			ticket_id = LocalSaveData.getTicketID(),
			cancel_user_id = friendID
		}, MenuScene.m_instance.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			PrilaLio.GameConnectProt.blacklist_cancel_R blacklist_cancel_R = (PrilaLio.GameConnectProt.blacklist_cancel_R)r;
			if (blacklist_cancel_R.success == 0)
			{
				return;
			}
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
			this.extraText = "画面をタッチしてください。";
			using (List<FriendListBaseObject2>.Enumerator enumerator = this.m_list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					FriendListBaseObject2 current = enumerator.Current;
					if (current.m_friendData.user_id == friendID)
					{
						CautionObjectOk.createAddObject(delegate
						{
							this.extraText = string.Empty;
							this.blackListl_Access();
							this.m_list.Clear();
							this.m_friendInfoList.Clear();
							this.is_reset_mlist = true;
							this.SetupObj();
						}, new IResFontSystem.IResStringData[]
						{
							IResFontSystem.IResStringData.createObject(current.m_friendData.name, 1f, Color.yellow),
							IResFontSystem.IResStringData.createObject("さんを\nブラックリストから解除しました。", 1f, Color.white)
						});
						break;
					}
				}
			}
		}), MenuScene.m_instance.createErrorCall(delegate
		{
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Name search: stores the hits as the result list, then chains the friend-list load. Through
	/// createLoadFriendInfoThread and createRequestFriendListThread that load builds the exclusion
	/// list used by reset_Mlist.
	/// </summary>
	private NetworkThreadObject createLoadSearchListNameThread(string name, bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.search_friend_name_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID,
			name = name
		}, MenuScene.m_instance.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			PrilaLio.GameConnectProt.search_friend_name_R search_friend_name_R = (PrilaLio.GameConnectProt.search_friend_name_R)r;
			if (search_friend_name_R.success == 0)
			{
				return;
			}
			this.m_friendInfoList.Clear();
			for (int i = 0; i < search_friend_name_R.num; i++)
			{
				ALVEDEX_FriendInfo item = ALVEDEX_FriendInfo.createObject(search_friend_name_R.friend_array[i]);
				this.m_friendInfoList.Add(item);
			}
			MenuScene.m_instance.addConnectObject(new NetworkThreadObject[]
			{
				this.createLoadFriendListThread(dummy)
			});
		}), MenuScene.m_instance.createErrorCall(delegate
		{
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Id search always sends a single-element array holding the parsed id.
	/// </summary>
	private NetworkThreadObject createLoadSearchListIdThread(int id, bool dummy = true)
	{
		List<int> ids = new List<int>();
		ids.Add(id);
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.search_friend_id_Q
		{
			num = (short)ids.Count,
			friend_id_array = ids.ToArray()
		}, MenuScene.m_instance.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			PrilaLio.GameConnectProt.search_friend_id_R search_friend_id_R = (PrilaLio.GameConnectProt.search_friend_id_R)r;
			if (search_friend_id_R.success == 0)
			{
				return;
			}
			this.m_friendInfoList.Clear();
			for (int i = 0; i < search_friend_id_R.num; i++)
			{
				// The local user's own id is dropped here, before the exclusion pass.
				if (search_friend_id_R.friend_array[i].user_id != GlobalDatas.m_userdata.m_userID)
				{
					ALVEDEX_FriendInfo item = ALVEDEX_FriendInfo.createObject(search_friend_id_R.friend_array[i]);
					this.m_friendInfoList.Add(item);
				}
			}
			MenuScene.m_instance.addConnectObject(new NetworkThreadObject[]
			{
				this.createLoadFriendListThread(dummy)
			});
		}), MenuScene.m_instance.createErrorCall(delegate
		{
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Search without input: the server chooses the users, and the exclusion chain follows as for
	/// the other searches.
	/// </summary>
	private NetworkThreadObject createLoadSearchListLevelThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.search_friend_level_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID
		}, MenuScene.m_instance.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			PrilaLio.GameConnectProt.search_friend_level_R search_friend_level_R = (PrilaLio.GameConnectProt.search_friend_level_R)r;
			if (search_friend_level_R.success == 0)
			{
				return;
			}
			this.m_friendInfoList.Clear();
			for (int i = 0; i < search_friend_level_R.num; i++)
			{
				ALVEDEX_FriendInfo item = ALVEDEX_FriendInfo.createObject(search_friend_level_R.friend_array[i]);
				this.m_friendInfoList.Add(item);
			}
			MenuScene.m_instance.addConnectObject(new NetworkThreadObject[]
			{
				this.createLoadFriendListThread(dummy)
			});
		}), MenuScene.m_instance.createErrorCall(delegate
		{
			LocalSaveData.deleteTicketID();
			this.m_connect = false;
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Builds the scrolling list frame that calls list_callMain and list_drawMain. The default is
	/// 640 by 305 at (40, 90); the friend-list tab is 285 high, and the search form gets no frame
	/// at all.
	/// </summary>
	private IResWindowFrame adjust_Frame()
	{
		IResWindowFrame iResWindowFrame = new IResWindowFrame();
		iResWindowFrame.addObject(new IResCallBackObject(new IResCallBackObject.MainCallBack(this.list_callMain), new IResCallBackObject.DrawCallBack(this.list_drawMain)));
		iResWindowFrame.m_pos = new IRes.Math.Vector3(40f, 90f, 0f);
		iResWindowFrame.WidthMax = 640f;
		iResWindowFrame.Width = 640f;
		iResWindowFrame.HeightMax = 305f;
		iResWindowFrame.Height = 305f;
		iResWindowFrame.drawScrollBerWidth = false;
		iResWindowFrame.drawScrollBerHeight = true;
		iResWindowFrame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0f);
		switch (this.m_tag)
		{
		case FirendListWindows.TAG.FREINDLIST:
			iResWindowFrame.Height = 285f;
			iResWindowFrame.HeightMax = 285f;
			break;
		case FirendListWindows.TAG.SRECH:
			return null;
		}
		return iResWindowFrame;
	}

	/// <summary>
	/// Per-frame row input, called by the list frame. Row buttons use the same two steps as popup
	/// buttons: a tap records frameindex and frame_on_action, and a later frame runs the action
	/// once that row's buttoneffect is null. The return value is always 0.
	/// </summary>
	public int list_callMain(IResInput input)
	{
		for (int i = 0; i < this.m_list.Count; i++)
		{
			IResFontSystem.IResStringData[] array = new IResFontSystem.IResStringData[]
			{
				IResFontSystem.IResStringData.createObject(this.m_list[i].m_friendData.name, 1f, Color.yellow),
				null
			};
			switch (this.m_tag)
			{
			case FirendListWindows.TAG.FREINDLIST:
				// Friend rows: after the upper-button tap has finished animating, it clears the
				// row's board-update marker and opens that friend's board in a WebMenu.
				if (this.waitanime && this.m_list[i].buttoneffect == null && i == this.frameindex && this.frame_on_action == FirendListWindows.FRAME_BUTTON_ON_ACTION.UPACTION)
				{
					this.waitanime = false;
					this.frameindex = -1;
					this.frame_on_action = FirendListWindows.FRAME_BUTTON_ON_ACTION.NOACTION;
					this.m_list[i].m_friendData.has_board_update = 0;
					MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[]
					{
						new WebMenu(true, MenuScene.m_instance, true, this.m_list[i].m_friendData.board_url, delegate
						{
							MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[]
							{
								new FriendNewList()
							});
						})
					});
					return 0;
				}
				if (this.m_list[i].is_U_Button_TouchUP(input) && !this.waitanime)
				{
					this.waitanime = true;
					this.frameindex = i;
					this.frame_on_action = FirendListWindows.FRAME_BUTTON_ON_ACTION.UPACTION;
					return 0;
				}
				break;
			case FirendListWindows.TAG.SRECHRESULT:
				// Search-result rows: the middle button asks for confirmation, and confirming
				// sends a friend request to that row's user.
				if (this.waitanime && this.m_list[i].buttoneffect == null && i == this.frameindex && this.frame_on_action == FirendListWindows.FRAME_BUTTON_ON_ACTION.MIDACTION)
				{
					this.waitanime = false;
					this.frameindex = -1;
					this.frame_on_action = FirendListWindows.FRAME_BUTTON_ON_ACTION.NOACTION;
					this.extraText = "フレンド申請する場合は[決定]を、しない場合は[キャンセル]を選択してください。";
					array[1] = IResFontSystem.IResStringData.createObject("さんに\nフレンド申請しますか？", 1f, Color.white);
					CautionObjectYesNo.createAddObject(delegate
					{
						// The delegate reads i when it runs; i still holds this row's index
						// because the method returns straight after creating the dialog.
						this.friendRequestAccess(this.m_list[i].m_friendData.user_id);
					}, delegate
					{
						this.extraText = string.Empty;
					}, array);
					return 0;
				}
				if (this.m_list[i].is_M_Button_TouchUP(input) && !this.waitanime)
				{
					this.waitanime = true;
					this.frameindex = i;
					this.frame_on_action = FirendListWindows.FRAME_BUTTON_ON_ACTION.MIDACTION;
					return 0;
				}
				break;
			case FirendListWindows.TAG.REPLY:
				// Received-request rows have two actions: the upper button approves and the lower
				// button rejects, each after a yes/no dialog.
				if (this.waitanime && this.m_list[i].buttoneffect == null && i == this.frameindex && this.frame_on_action == FirendListWindows.FRAME_BUTTON_ON_ACTION.UPACTION)
				{
					this.waitanime = false;
					this.frameindex = -1;
					this.frame_on_action = FirendListWindows.FRAME_BUTTON_ON_ACTION.NOACTION;
					this.extraText = "承認する場合は[決定]を、今承認しない場合は[キャンセル]を選択してください。";
					array[1] = IResFontSystem.IResStringData.createObject("さんの\nフレンド申請を承認しますか？", 1f, Color.white);
					CautionObjectYesNo.createAddObject(delegate
					{
						this.permission_Access(this.m_list[i].m_friendData.user_id);
					}, delegate
					{
						this.extraText = string.Empty;
					}, array);
					return 0;
				}
				if (this.m_list[i].is_U_Button_TouchUP(input) && !this.waitanime)
				{
					this.waitanime = true;
					this.frameindex = i;
					this.frame_on_action = FirendListWindows.FRAME_BUTTON_ON_ACTION.UPACTION;
					return 0;
				}
				if (this.frameindex != -1 && this.frameindex == i)
				{
					Debug.LogWarning(string.Format("waitanime = {0} frame_on_action = {1} buttonefeect = {2}", this.waitanime, this.frame_on_action, this.m_list[i].buttoneffect == null));
				}
				// The reject check is reached only when the approve paths above did not return
				// this frame.
				if (this.waitanime && this.m_list[i].buttoneffect == null && i == this.frameindex && this.frame_on_action == FirendListWindows.FRAME_BUTTON_ON_ACTION.DOWNACTION)
				{
					this.waitanime = false;
					this.frameindex = -1;
					this.frame_on_action = FirendListWindows.FRAME_BUTTON_ON_ACTION.NOACTION;
					this.extraText = "拒否する場合は[決定]を、今拒否しない場合は[キャンセル]を選択してください。";
					array[1] = IResFontSystem.IResStringData.createObject("さんの\nフレンド申請を拒否しますか？", 1f, Color.white);
					CautionObjectYesNo.createAddObject(delegate
					{
						this.denial_Access(this.m_list[i].m_friendData.user_id);
					}, delegate
					{
						this.extraText = string.Empty;
					}, array);
					return 0;
				}
				if (this.m_list[i].is_D_Button_TouchUP(input) && !this.waitanime)
				{
					Debug.LogWarning("D click");
					this.waitanime = true;
					this.frameindex = i;
					this.frame_on_action = FirendListWindows.FRAME_BUTTON_ON_ACTION.DOWNACTION;
					return 0;
				}
				break;
			case FirendListWindows.TAG.APPLY:
				// Outgoing-request rows: the middle button offers to withdraw the request.
				if (this.waitanime && this.m_list[i].buttoneffect == null && i == this.frameindex && this.frame_on_action == FirendListWindows.FRAME_BUTTON_ON_ACTION.MIDACTION)
				{
					this.waitanime = false;
					this.frameindex = -1;
					this.frame_on_action = FirendListWindows.FRAME_BUTTON_ON_ACTION.NOACTION;
					this.extraText = "フレンド申請を取り下げる場合は[決定]を、取り下げない場合は[キャンセル]を選択してください。";
					array[1] = IResFontSystem.IResStringData.createObject("さんへの\nフレンド申請を取り下げますか？", 1f, Color.white);
					CautionObjectYesNo.createAddObject(delegate
					{
						this.requestCancel_Access(this.m_list[i].m_friendData.user_id);
					}, delegate
					{
						this.extraText = string.Empty;
					}, array);
					return 0;
				}
				if (this.m_list[i].is_M_Button_TouchUP(input) && !this.waitanime)
				{
					this.waitanime = true;
					this.frameindex = i;
					this.frame_on_action = FirendListWindows.FRAME_BUTTON_ON_ACTION.MIDACTION;
					return 0;
				}
				break;
			case FirendListWindows.TAG.BLACKLIST:
				// Blacklist rows: the middle button offers removal from the blacklist.
				if (this.waitanime && this.m_list[i].buttoneffect == null && i == this.frameindex && this.frame_on_action == FirendListWindows.FRAME_BUTTON_ON_ACTION.MIDACTION)
				{
					this.waitanime = false;
					this.frameindex = -1;
					this.frame_on_action = FirendListWindows.FRAME_BUTTON_ON_ACTION.NOACTION;
					this.extraText = "ブラックリストに登録したユーザー一覧です。ブラックリストに登録するとフレンドから外れて検索できなくなります。解除する場合は[解除]を選択してください。";
					array[1] = IResFontSystem.IResStringData.createObject("さんを\nブラックリストから解除しますか？", 1f, Color.white);
					CautionObjectYesNo.createAddObject(delegate
					{
						this.blackListlCancel_Access(this.m_list[i].m_friendData.user_id);
					}, delegate
					{
						this.extraText = string.Empty;
					}, array);
					return 0;
				}
				if (this.m_list[i].is_M_Button_TouchUP(input) && !this.waitanime)
				{
					this.waitanime = true;
					this.frameindex = i;
					this.frame_on_action = FirendListWindows.FRAME_BUTTON_ON_ACTION.MIDACTION;
					return 0;
				}
				break;
			}
			// Tapping the row body, when no button action is pending, opens the user-detail popup.
			// That popup reports a positive changed id to refresh, or -1 to end this window's
			// return animation.
			if (this.m_list[i].is_Base_TouchUp(input) && !this.waitanime)
			{
				MenuScene.m_instance.addGGeneObject(new UserWinPopup(this.m_list[i].m_friendData, this.m_tag, GGenePopObject.SLIDETYPE.RtoL, GGenePopObject.SLIDETYPE.LtoR, 1.5f, delegate(int changedid)
				{
					if (changedid > 0)
					{
						this.changedID = changedid;
						this.userinf_callback();
					}
					if (changedid == -1)
					{
						base._returnAnimeEndFunc();
					}
				}));
				return 0;
			}
		}
		return 0;
	}

	/// <summary>
	/// Draws only the rows whose 115-unit band is inside the visible part of the frame. Each tab
	/// has its own row drawing method, and the search form draws nothing.
	/// </summary>
	public void list_drawMain(IRes.Math.Vector3 scroll)
	{
		using (List<FriendListBaseObject2>.Enumerator enumerator = this.m_list.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				FriendListBaseObject2 current = enumerator.Current;
				if (this.popup.m_listFrame.drawScope(current.m_pos.y, current.m_pos.y + 115f))
				{
					switch (this.m_tag)
					{
					case FirendListWindows.TAG.FREINDLIST:
						current.draw();
						break;
					case FirendListWindows.TAG.SRECH:
						break;
					case FirendListWindows.TAG.REPLY:
						if (GlobalDatas.m_userdata.m_friend_num >= GlobalDatas.m_userdata.m_friend_max)
						{
							current.m_upbutton.m_active = false;
						}
						current.m_upbutton.m_object.color = new SpriteAnimetion.Color(64f, 64f, 64f, 255f);
						if (current.m_friendData.friend_num >= current.m_friendData.friend_max)
						{
							current.m_upbutton.m_active = false;
						}
						current.m_upbutton.m_object.color = new SpriteAnimetion.Color(64f, 64f, 64f, 255f);
						current.m_upbutton.m_active = true;
						current.m_upbutton.m_object.color = new SpriteAnimetion.Color(255f, 255f, 255f, 255f);
						current.draw_REPLY();
						break;
					case FirendListWindows.TAG.APPLY:
						current.draw_APPLY();
						break;
					case FirendListWindows.TAG.BLACKLIST:
						current.draw_black();
						break;
					case FirendListWindows.TAG.SRECHRESULT:
						current.draw_serchresult();
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds the popup contents for the current tab: list frame, background, tabs, counter
	/// digits and header, then the tab's own controls. It then sizes the list, re-inits the popup
	/// and marks the state SETUPFINISH. It does not touch the row data.
	/// </summary>
	private void SetupObj()
	{
		this.popup.m_listFrame = this.adjust_Frame();
		this.ButtonObj = new List<GGenePopObject.PopupButton>();
		this.SpriteObj = new List<GGenePopObject.PopupSprite>();
		this.TextObj = new List<GGenePopObject.PopTextInf>();
		this.tempsb = new SpriteAnimeObject();
		this.tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "friend3"));
		this.tempsb.ChangeSeq(0);
		this.tempsb.m_scale = new Vector3(1f, 1f, 1f);
		this.tempsb.m_pos = new Vector3(0f, 0f, 0f);
		this.temppopupsprite = new GGenePopObject.PopupSprite();
		this.temppopupsprite.sprites = this.tempsb;
		this.temppopupsprite.isInForm = false;
		this.SpriteObj.Add(this.temppopupsprite);
		// Tabs must be added first so that they occupy button indices 0 to 4, and the digits
		// sprites 1 to 5, as _main expects.
		this.Set_Tag();
		switch (this.m_tag)
		{
		case FirendListWindows.TAG.FREINDLIST:
			this.Set_FreindList();
			break;
		case FirendListWindows.TAG.SRECH:
			this.Set_Serch();
			break;
		case FirendListWindows.TAG.REPLY:
			this.Set_Reply();
			break;
		case FirendListWindows.TAG.APPLY:
			this.Set_Apply();
			break;
		case FirendListWindows.TAG.BLACKLIST:
			this.Set_Blacklist();
			break;
		}
		// The new lists replace the popup's previous ones, so the controls of the previous tab are
		// dropped.
		this.popup.sprites = this.SpriteObj;
		this.popup.buttons = this.ButtonObj;
		this.popup.texts = this.TextObj;
		if (this.m_list != null && this.popup.m_listFrame != null)
		{
			this.popup.m_listFrame.HeightMax = (float)(5 + this.m_list.Count * 115);
		}
		this.popup.init();
		this.view_state = FirendListWindows.STATE.SETUPFINISH;
	}

	/// <summary>
	/// Adds the five tab buttons, the five counter sprites and the header sprite for the current
	/// tag.
	/// </summary>
	private void Set_Tag()
	{
		for (int i = 0; i < 5; i++)
		{
			// The selected tab uses sequence i*2+37 and the others i*2+38. For example, tab 2
			// selected gives 41, otherwise 42. On search results tab 1 is forced to 39, its
			// selected look, although it stays touchable because no tab index equals 5.
			short newSeq = (short)((i == (int)this.m_tag) ? (i * 2 + 37) : (i * 2 + 38));
			if (this.m_tag == FirendListWindows.TAG.SRECHRESULT && i == 1)
			{
				newSeq = 39;
			}
			this.tempsb = new SpriteAnimeObject();
			this.tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "friend3"));
			this.tempsb.m_scale = new Vector3(1f, 1f, 1f);
			this.tempsb.ChangeSeq(newSeq);
			this.tempbutton = new GGenePopObject.PopupButton();
			this.tempbutton.button.setSpriteAnime(this.tempsb, 0f, 0f, false, false);
			this.tempbutton.button.Width = 100f;
			this.tempbutton.button.Height = 40f;
			// Tabs are 100 wide and laid left to right from x = 15, so tab 3 sits at x = 315; the
			// active tab is disabled.
			this.tempbutton.button.Pos = new Vector3((float)(i * 100 + 15), 2f, 0f);
			this.tempbutton.button.noTouchIndex = (this.tempbutton.button.onTouchIndex = newSeq);
			this.tempbutton.button.m_touchSe = 4;
			this.tempbutton.isInForm = false;
			if (i == (int)this.m_tag)
			{
				this.tempbutton.button.m_active = false;
			}
			else
			{
				this.tempbutton.button.m_active = true;
			}
			this.ButtonObj.Add(this.tempbutton);
		}
		// Same digit mapping as in _main. The sprites are spaced 11 units apart from x = 510, so x
		// = 510, 521, 532, 543 and 554.
		string text = string.Format("{0:00}", GlobalDatas.m_userdata.m_friend_num);
		string text2 = string.Format("{0:00}", GlobalDatas.m_userdata.m_friend_max);
		for (int j = 0; j < 5; j++)
		{
			this.tempsb = new SpriteAnimeObject();
			this.tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "friend3"));
			if (j == 2)
			{
				this.tempsb.ChangeSeq(19);
			}
			else if (j < 2)
			{
				this.tempsb.ChangeSeq(short.Parse((int.Parse(text[j].ToString()) + 20).ToString()));
			}
			else
			{
				this.tempsb.ChangeSeq(short.Parse((int.Parse(text2[j - 3].ToString()) + 20).ToString()));
			}
			this.tempsb.m_scale = new Vector3(1f, 1f, 1f);
			this.tempsb.m_pos = new Vector3((float)(j * 11 + 510), 65f, 0f);
			this.temppopupsprite = new GGenePopObject.PopupSprite();
			this.temppopupsprite.sprites = this.tempsb;
			this.temppopupsprite.isInForm = false;
			this.SpriteObj.Add(this.temppopupsprite);
		}
		this.tempsb = new SpriteAnimeObject();
		this.tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "friend3"));
		// Header sequence per tab; search results reuse the search header (31).
		switch (this.m_tag)
		{
		case FirendListWindows.TAG.FREINDLIST:
			this.tempsb.ChangeSeq(30);
			break;
		case FirendListWindows.TAG.SRECH:
			this.tempsb.ChangeSeq(31);
			break;
		case FirendListWindows.TAG.REPLY:
			this.tempsb.ChangeSeq(32);
			break;
		case FirendListWindows.TAG.APPLY:
			this.tempsb.ChangeSeq(33);
			break;
		case FirendListWindows.TAG.BLACKLIST:
			this.tempsb.ChangeSeq(34);
			break;
		case FirendListWindows.TAG.SRECHRESULT:
			this.tempsb.ChangeSeq(31);
			break;
		}
		this.tempsb.m_scale = new Vector3(1f, 1f, 1f);
		this.tempsb.m_pos = new Vector3(40f, 55f, 0f);
		this.temppopupsprite = new GGenePopObject.PopupSprite();
		this.temppopupsprite.sprites = this.tempsb;
		this.temppopupsprite.isInForm = false;
		this.SpriteObj.Add(this.temppopupsprite);
	}

	/// <summary>
	/// Friend-list extras: button 5 at x = 435 and button 6 at x = 560 for the two web pages, and
	/// the update badge (sprites[7]) only when the board marker is 1.
	/// </summary>
	private void Set_FreindList()
	{
		this.tempsb = new SpriteAnimeObject();
		this.tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "friend3"));
		this.tempsb.ChangeSeq(35);
		this.tempbutton = new GGenePopObject.PopupButton();
		this.tempbutton.button.setSpriteAnime(this.tempsb, 0f, 0f, false, false);
		this.tempbutton.button.Width = 110f;
		this.tempbutton.button.Height = 40f;
		this.tempbutton.button.noTouchIndex = (this.tempbutton.button.onTouchIndex = 20);
		this.tempbutton.button.Pos = new Vector3(435f, 390f, 0f);
		this.tempbutton.button.noTouchIndex = 35;
		this.tempbutton.button.onTouchIndex = 35;
		this.tempbutton.button.m_touchSe = 4;
		this.tempbutton.isInForm = false;
		this.ButtonObj.Add(this.tempbutton);
		this.tempsb = new SpriteAnimeObject();
		this.tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "friend3"));
		this.tempsb.ChangeSeq(47);
		this.tempbutton = new GGenePopObject.PopupButton();
		this.tempbutton.button.setSpriteAnime(this.tempsb, 0f, 0f, false, false);
		this.tempbutton.button.Width = 110f;
		this.tempbutton.button.Height = 40f;
		this.tempbutton.button.noTouchIndex = (this.tempbutton.button.onTouchIndex = 20);
		this.tempbutton.button.Pos = new Vector3(560f, 390f, 0f);
		this.tempbutton.button.noTouchIndex = 47;
		this.tempbutton.button.onTouchIndex = 47;
		this.tempbutton.button.m_touchSe = 4;
		this.tempbutton.isInForm = false;
		this.ButtonObj.Add(this.tempbutton);
		if (this.myboard_have_update == 1)
		{
			this.tempsb = new SpriteAnimeObject();
			this.tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "friend3"));
			this.tempsb.ChangeSeq(49);
			this.tempsb.m_scale = new Vector3(1f, 1f, 1f);
			this.tempsb.m_pos = new Vector3(560f, 380f, 0f);
			this.temppopupsprite = new GGenePopObject.PopupSprite();
			this.temppopupsprite.sprites = this.tempsb;
			this.temppopupsprite.isInForm = false;
			this.SpriteObj.Add(this.temppopupsprite);
		}
	}

	/// <summary>
	/// Search form: a label sprite, two text-only field buttons (index 5 for the name, 6 for the
	/// id), and three action buttons (7, 8 and 9).
	/// </summary>
	private void Set_Serch()
	{
		this.tempsb = new SpriteAnimeObject();
		this.tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "friend3"));
		this.tempsb.ChangeSeq(5);
		this.tempsb.m_scale = new Vector3(1f, 1f, 1f);
		this.tempsb.m_pos = new Vector3(80f, 120f, 0f);
		this.temppopupsprite = new GGenePopObject.PopupSprite();
		this.temppopupsprite.sprites = this.tempsb;
		this.temppopupsprite.isInForm = false;
		this.SpriteObj.Add(this.temppopupsprite);
		for (int i = 0; i < 2; i++)
		{
			this.tempbutton = new GGenePopObject.PopupButton();
			this.tempbutton.button.Text = string.Empty;
			this.tempbutton.button.Height = 37f;
			this.tempbutton.button.Width = 286f;
			this.tempbutton.button.isTextClamp2 = true;
			// The fields are 286 by 37, and Pos places their centre, so x = 143 + 213 = 356, with
			// y = 156.5 for the name field and 241.5 for the id field.
			this.tempbutton.button.Pos = new Vector3(this.tempbutton.button.Width / 2f + 213f, this.tempbutton.button.Height / 2f + 138f + (float)(i * 85), 0f);
			this.tempbutton.button.TextColor = new Color(0f, 0f, 0f, 1f);
			this.tempbutton.button.EnableTexture = false;
			this.tempbutton.button.EnableText = true;
			this.tempbutton.button.m_anchor = TextAnchor.MiddleCenter;
			this.tempbutton.button.m_touchSe = 4;
			this.tempbutton.isInForm = false;
			this.tempbutton.button.m_callback = null;
			this.ButtonObj.Add(this.tempbutton);
		}
		// The action buttons stand 85 units apart at x = 515: y = 138, 223 and 308.
		for (int j = 0; j < 3; j++)
		{
			this.tempsb = new SpriteAnimeObject();
			this.tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "friend3"));
			this.tempsb.ChangeSeq(7);
			this.tempbutton = new GGenePopObject.PopupButton();
			this.tempbutton.button.setSpriteAnime(this.tempsb, 0f, 0f, false, false);
			this.tempbutton.button.Width = 115f;
			this.tempbutton.button.Height = 35f;
			this.tempbutton.button.Pos = new Vector3(515f, (float)(j * 85 + 138), 0f);
			this.tempbutton.button.m_touchSe = 4;
			this.tempbutton.isInForm = false;
			this.tempbutton.button.noTouchIndex = 7;
			this.tempbutton.button.onTouchIndex = 7;
			this.ButtonObj.Add(this.tempbutton);
		}
	}

	/// <summary>
	/// The request and blacklist tabs add no controls beyond the tabs; their actions live on the
	/// list rows.
	/// </summary>
	private void Set_Reply()
	{
	}

	private void Set_Apply()
	{
	}

	private void Set_Blacklist()
	{
	}

	/// <summary>
	/// Name search: gets a ticket and runs the search chain, then switches to the result tab at
	/// once. The rows appear once m_connect clears and _main sees is_reset_mlist.
	/// </summary>
	private void searchNameAccess(string name)
	{
		this.m_connect = true;
		MenuScene.m_instance.connectStart(new NetworkThreadObject[]
		{
			LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, delegate
			{
				this.m_connect = false;
			}, false, string.Empty),
			this.createLoadSearchListNameThread(name, NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
		});
		// The tag changes only after the threads are created, while they are still running; the
		// later callbacks rely on SRECHRESULT to fill the exclusion list.
		this.m_tag = FirendListWindows.TAG.SRECHRESULT;
		this.is_reset_mlist = true;
		this.SetupObj();
	}

	private void searchIdAccess(int id)
	{
		this.m_connect = true;
		MenuScene.m_instance.connectStart(new NetworkThreadObject[]
		{
			LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, delegate
			{
				this.m_connect = false;
			}, false, string.Empty),
			this.createLoadSearchListIdThread(id, NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
		});
		this.m_tag = FirendListWindows.TAG.SRECHRESULT;
		this.is_reset_mlist = true;
		this.SetupObj();
	}

	private void searchLevelAccess()
	{
		this.m_connect = true;
		MenuScene.m_instance.connectStart(new NetworkThreadObject[]
		{
			LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, delegate
			{
				this.m_connect = false;
			}, false, string.Empty),
			this.createLoadSearchListLevelThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
		});
		this.m_tag = FirendListWindows.TAG.SRECHRESULT;
		this.is_reset_mlist = true;
		this.SetupObj();
	}

	/// <summary>
	/// Tab identifiers. FREINDLIST to BLACKLIST match tab button indices 0 to 4; SRECHRESULT has no
	/// tab of its own.
	/// </summary>
	public enum TAG
	{
		FREINDLIST,
		SRECH,
		REPLY,
		APPLY,
		BLACKLIST,
		SRECHRESULT
	}

	/// <summary>
	/// Window life-cycle stages set by the constructor, startConnect and SetupObj.
	/// </summary>
	private enum STATE
	{
		INI,
		SETUP,
		RESETUP,
		SETUPFINISH
	}

	/// <summary>
	/// Records which kind of search was started last.
	/// </summary>
	private enum SERCHTYPE
	{
		BYNAME,
		BYID,
		BYLV
	}

	/// <summary>
	/// Which row button started the pending row action: upper, middle or lower.
	/// </summary>
	private enum FRAME_BUTTON_ON_ACTION
	{
		NOACTION,
		UPACTION,
		MIDACTION,
		DOWNACTION
	}
}
