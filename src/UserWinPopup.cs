/*
 * Shows a profile popup for either the local player or another player, and for another player
 * offers actions on that player. For another player, startConnect first fetches the profile. While
 * m_connect is set, _init only sets m_init_flag and _main ignores input; a successful reply stores
 * playerinformation and clears the flag. _init then builds the panel, the buttons chosen by m_tag
 * and the text rows. _main plays a touch effect and dispatches the touched button once the effect
 * ends, and _draw paints the base and operator images behind the popup. Each action confirms in a
 * yes/no dialog, sends a ticket request plus the action request, and on success records changedID
 * and slides the popup out; endFunc hands changedID to endcall.
 */
using System.Collections.Generic;
using static PrilaLio.GameConnectProt;
using PrilaLio.GameConnect;
using PrilaLio;

/// <summary>
/// Popup object driven through the GGeneObjectInterface overrides below. It wraps one
/// GGenePopObject and forwards init, main and draw to it after adding its own behaviour.
/// </summary>
class UserWinPopup : GGeneObjectInterface {

    //ウインドウ
    public GGenePopObject popup;
    /// <summary>
    /// True when the popup shows the local player's own data. Decides whether buttons, network
    /// requests and the friend-specific drawing are used at all.
    /// </summary>
    private bool isself;
    /// <summary>
    /// Set while the player-information request is pending. _init and _main return early as long as
    /// it is true.
    /// </summary>
    private bool m_connect;
    /// <summary>
    /// Overrides the guidance line while a confirmation or result dialog is open. Each dialog's
    /// close handler resets it to empty, which restores the default line.
    /// </summary>
    private string extraText = string.Empty;
    /// <summary>
    /// Result passed to endcall from endFunc. It stays 0 if nothing changed and becomes the other
    /// player's user_id after a successful action. It is set to -1 when the web board was opened.
    /// </summary>
    private int changedID;
    private FirendListWindows.TAG m_tag;
    /// <summary>
    /// Friend-list entry the popup was opened from. Only assigned for another player, so code that
    /// reads it is reached only when isself is false.
    /// </summary>
    private ALVEDEX_FriendInfo friendinfo;
    /// <summary>
    /// Profile received from get_player_information; null until that request succeeds.
    /// </summary>
    private PlayerInformation playerinformation;
    /// <summary>
    /// Dialog text pair shared by the action methods. Entry 0 holds the player's name in yellow
    /// (set in _init) and entry 1 the message each action writes before opening its dialog.
    /// </summary>
    IResFontSystem.IResStringData[] texts = new IResFontSystem.IResStringData[2];
    private EndCall endcall;
	private WebMenu webmenu;
	/// <summary>
	/// One pending flag per button index. The flag marks which button's action runs once the touch
	/// effect has finished.
	/// </summary>
	private List<bool> button_flage  = new List<bool>();
	/// <summary>
	/// True from a button touch until its effect ends, so a second touch cannot start another
	/// effect or action.
	/// </summary>
	private bool waitanime = false;
    /// <summary>
    /// Touch effect currently playing; null when none is running. _draw advances and draws it, and
    /// _main polls isEnd on it.
    /// </summary>
    private SpriteAnimeObject buttoneffect;

	/// <summary>
	/// Local-player constructor: no friend info and no network request. m_connect stays false, so
	/// _init builds the popup directly.
	/// </summary>
	public UserWinPopup(
		GGenePopObject.SLIDETYPE _strAmin = GGenePopObject.SLIDETYPE.RtoL, GGenePopObject.SLIDETYPE _endAmin = GGenePopObject.SLIDETYPE.LtoR, float _speed = 1.5f
		) {
		isself = true;
		// The five null arguments leave buttons, sprites and texts empty here; _init fills them
		// later.
		popup = GGenePopObject.createObject(_strAmin, _endAmin, _speed,null,null,null,null,null);

	}

	/// <summary>
	/// Friend constructor. If the entry's user_id equals the logged-in user, it behaves like the
	/// local-player popup and ignores the tag and friend info.
	/// </summary>
	public UserWinPopup(
		ALVEDEX_FriendInfo _friendInfo,FirendListWindows.TAG _tag ,GGenePopObject.SLIDETYPE _strAmin = GGenePopObject.SLIDETYPE.RtoL, GGenePopObject.SLIDETYPE _endAmin = GGenePopObject.SLIDETYPE.LtoR, float _speed = 1.5f,
		EndCall _endcall = null
		) {
        if (GlobalDatas.m_userdata.m_userID == _friendInfo.user_id)
        {
            isself = true;
        }
        else
        {
            isself = false;
            // Blocks _init and _main until get_playerinformation has answered.
            m_connect = true;
            m_tag = _tag;
            friendinfo = _friendInfo;
        }
        changedID = 0;
        endcall = _endcall;
        popup = GGenePopObject.createObject(_strAmin, _endAmin, _speed, null, null, null, null, null);
    }
    /// <summary>
    /// Assembles the popup contents. It collects sprites, buttons and text rows into three lists
    /// and assigns them to popup before calling popup.init.
    /// </summary>
    public override void _init()
    {
        // The profile is not loaded yet, so nothing is built here.
        if (m_connect) {
            m_init_flag = true;
            return;
        }

        List<GGenePopObject.PopupButton> buttons = new List<GGenePopObject.PopupButton>();
        List<GGenePopObject.PopupSprite> sprites = new List<GGenePopObject.PopupSprite>();
        List<GGenePopObject.PopTextInf> popinf = new List<GGenePopObject.PopTextInf>();

        SpriteAnimeObject sprite = new SpriteAnimeObject();
        GGenePopObject.PopupSprite popsprite = new GGenePopObject.PopupSprite();
        GGenePopObject.PopupButton popbutton = new GGenePopObject.PopupButton();

        // The background panel is always sprites[0]; the sequence differs between self (2) and
        // other (3).
        sprite.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "userinfo2" + ".bytes");
        sprite.ChangeSeq((short)(isself ? 2 : 3));
        sprite.m_scale = new UnityEngine.Vector3(0.90f, 1, 1);
        sprite.m_pos = new UnityEngine.Vector3(250, 70, 0);
        popsprite = new GGenePopObject.PopupSprite();
        popsprite.sprites = sprite;
        // Every sprite and button reuses the same animation file. A fresh SpriteAnimeObject is
        // loaded for each so each can sit on its own sequence.
        popsprite.isInForm = false;
        sprites.Add(popsprite);


		if (isself){
		}else{
            // Button 0, at x=10, opens ForceViewer for the other player's units.
            sprite = new SpriteAnimeObject();
            sprite.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "userinfo2" + ".bytes");
            sprite.ChangeSeq(4);

			popbutton = new GGenePopObject.PopupButton();
			popbutton.button.setSpriteAnime(sprite);
			popbutton.button.Width = 100;
			popbutton.button.Height = 60;
			popbutton.button.Pos = new UnityEngine.Vector3(10, 5, 0);
            popbutton.button.noTouchIndex = 4;
            popbutton.button.onTouchIndex = 4;
			popbutton.button.m_touchSe = 4;
			buttons.Add(popbutton);

            // Button 1's sequence depends on the tag, and the same value is used for both touch
            // states. A tag outside the cases leaves it at 0.
            short spritetype = 0;
            switch(m_tag){
                case FirendListWindows.TAG.FREINDLIST:
                spritetype = 6;
                break;
                case FirendListWindows.TAG.SRECHRESULT:
                spritetype = 10;
                break;
                case FirendListWindows.TAG.REPLY:
                spritetype = 11;
                break;
                case FirendListWindows.TAG.APPLY:
                spritetype = 12;
                break;
                case FirendListWindows.TAG.BLACKLIST:
                spritetype = 6;
                break;
            }


			sprite = new SpriteAnimeObject();
            sprite.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "userinfo2" + ".bytes");
			sprite.ChangeSeq(spritetype);

			popbutton = new GGenePopObject.PopupButton();
			popbutton.button.setSpriteAnime(sprite);
			popbutton.button.Width = 100;
			popbutton.button.Height = 60;
			// Button 1, at x=110: the tag-dependent friend action dispatched in _main case 1.
			popbutton.button.Pos = new UnityEngine.Vector3(110, 5, 0);
            popbutton.button.noTouchIndex = spritetype;
            popbutton.button.onTouchIndex = spritetype;
			popbutton.button.m_touchSe = 4;
            // From the blacklist tab, button 1 is drawn greyed out with alpha 180 and has its
            // callback removed. Every other tab shows it in full colour.
            if (m_tag == FirendListWindows.TAG.BLACKLIST)
            {
                popbutton.button.m_active = false;
                popbutton.button.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 180);
                popbutton.button.m_callback = null;
            }
            else
            {
                popbutton.button.m_active = true;
                popbutton.button.m_object.color = new SpriteAnimetion.Color(255, 255, 255, 255);
            }
			buttons.Add(popbutton);

            sprite = new SpriteAnimeObject();
            sprite.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "userinfo2" + ".bytes");
            sprite.ChangeSeq(7);

            // Button 2, at x=210, triggers blacklist_Access. It is only enabled in the friend-list
            // tab and greyed out elsewhere.
            popbutton = new GGenePopObject.PopupButton();
            popbutton.button.setSpriteAnime(sprite);
            popbutton.button.Width = 100;
            popbutton.button.Height = 60;
            popbutton.button.Pos = new UnityEngine.Vector3(210, 5, 0);
            popbutton.button.noTouchIndex = 7;
            popbutton.button.onTouchIndex = 7;
            popbutton.button.m_touchSe = 4;
            if (m_tag == FirendListWindows.TAG.FREINDLIST)
            {
                popbutton.button.m_active = true;
                popbutton.button.m_object.color = new SpriteAnimetion.Color(255, 255, 255, 255);
            }
            else
            {
                popbutton.button.m_active = false;
                popbutton.button.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 180);
                popbutton.button.m_callback = null;

            }
            buttons.Add(popbutton);

            // Button 3, at x=320, opens the friend's board page. It exists only in the friend-list
            // tab, which is why _main checks popup.buttons.Count > 3.
            if (m_tag == FirendListWindows.TAG.FREINDLIST)
            {
                sprite = new SpriteAnimeObject();
                sprite.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "userinfo2" + ".bytes");
                sprite.ChangeSeq(14);

                popbutton = new GGenePopObject.PopupButton();
                popbutton.button.setSpriteAnime(sprite);
                popbutton.button.Width = 150;
                popbutton.button.Height = 50;
                popbutton.button.Pos = new UnityEngine.Vector3(320, 11, 0);
                popbutton.button.noTouchIndex = 14;
                popbutton.button.onTouchIndex = 14;
                popbutton.button.m_touchSe = 4;
                buttons.Add(popbutton);
            }

            // The board-update badge becomes sprites[1] and sits at almost the same spot as button
            // 3. _draw redraws it after the popup so it appears on top.
            if (friendinfo.has_board_update == 1 && m_tag == FirendListWindows.TAG.FREINDLIST)
            {
                sprite = new SpriteAnimeObject();
                sprite.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "friend3" + ".bytes");
                sprite.ChangeSeq(49);
                sprite.m_scale = new UnityEngine.Vector3(1, 1, 1);
                sprite.m_pos = new UnityEngine.Vector3(320, 6, 0);
                popsprite = new GGenePopObject.PopupSprite();
                popsprite.sprites = sprite;
                popsprite.isInForm = false;
                sprites.Add(popsprite);
            }

			// _main reads button_flage by button index up to popup.buttons.Count. There are four
			// entries here, or five in the friend-list tab where the fourth button exists.
			for (int i = 0; i < 4; i++) {
				button_flage.Add(false);
			}

            if (m_tag == FirendListWindows.TAG.FREINDLIST)
            {
                button_flage.Add(false);
            }


		}


        // Local array that shadows the texts field. The self case fills 11 rows, the other-player
        // case 10, because the EXP row exists only for self.
        string[] texts = new string[11];
        if (isself)
        {
            texts[0] = GlobalDatas.m_userdata.m_userName;
            texts[1] = GlobalDatas.m_userdata.m_userID.ToString();
            texts[2] = string.Format("Lv{0}", GlobalDatas.m_userdata.m_colonyLevel);
			// A next-level EXP of 0 is shown as the max-level text. Otherwise the remaining EXP is
			// shown: e.g. next 1200, current 950 gives "あと 250 EXP".
			if (GlobalDatas.m_userdata.m_colonyNextExp == 0) {
				texts[3] = "拠点レベルMAX!";
			} else {
				texts[3] = string.Format("あと {0} EXP", GlobalDatas.m_userdata.m_colonyNextExp - GlobalDatas.m_userdata.m_colonyExp);
			}
            texts[4] = ColosseumParam.getClassName(GlobalDatas.m_userdata.m_colosseum_level);
            texts[5] = ColosseumParam.getClassLevel(GlobalDatas.m_userdata.m_colosseum_level).ToString();
            texts[6] = string.Format("{0} 勝", GlobalDatas.m_userdata.m_colosseum_win);
            texts[7] = GlobalDatas.m_userdata.m_units.Count.ToString();
            texts[8] = GlobalDatas.m_userdata.m_chars.Count.ToString();
            texts[9] = GlobalDatas.m_userdata.m_ships.Count.ToString();
            texts[10] = string.Format("{0} / {1}", GlobalDatas.m_userdata.m_friend_num, GlobalDatas.m_userdata.m_friend_max);

        }
        else if(playerinformation != null)
        {
            texts[0] = playerinformation.nick_name;
            texts[1] = playerinformation.target_user_id.ToString();
            texts[2] = string.Format("Lv{0}",playerinformation.bases_level);
            texts[3] = ColosseumParam.getClassName(playerinformation.colosseum_level);
            texts[4] = ColosseumParam.getClassLevel(playerinformation.colosseum_level).ToString();
            texts[5] = string.Format("{0} 勝", playerinformation.colosseum_win);
            texts[6] = playerinformation.ms_num.ToString();
            texts[7] = playerinformation.character_num.ToString();
            texts[8] = playerinformation.ws_num.ToString();
            texts[9] = string.Format("{0} / {1}", playerinformation.friend_num, playerinformation.friend_max);
            // this.texts, not the local array: stores the name the confirmation dialogs show
            // before the message in texts[1].
            this.texts[0] = IResFontSystem.IResStringData.createObject(playerinformation.nick_name, 1f, UnityEngine.Color.yellow);
        }

        // 文字列
        for (int i = 0; i < (isself ? 11 : 10); i++)
        {
            // Rows are stacked 34 px apart from y=87: row 0 at 87, row 9 at 393, and the self-only
            // row 10 at 427. Each row is centred at x=530 with font size 11.
            popinf.Add(new GGenePopObject.PopTextInf(texts[i],
                new UnityEngine.Vector3(530,87 + i * 34,0),
                UnityEngine.Color.white,
                IRes2DManager.getStringSafeSize_Width(texts[i], 11f, 200f),
                11f,
                UnityEngine.TextAnchor.MiddleCenter));
        }
        // ポップアップにセットする
        popup.buttons = buttons;
        popup.sprites = sprites;
        popup.texts = popinf;
        // popup.init runs only after buttons, sprites and texts are assigned, so it sees the
        // finished lists.
        popup.init();
    }

    /// <summary>
    /// Per-frame input. For another player, a touch first plays an effect, and the button's action
    /// runs on the first frame where that effect has ended.
    /// </summary>
    public override void _main(IResInput input)
    {
        // No input at all, not even popup.main, while the profile request is pending.
        if (m_connect) return;

        // Covers frames before _init has assigned the button list.
        if(popup.buttons == null) {
            return;
        }

		if (!isself) {
			if (buttoneffect != null) {

				for (int i = 0; i < popup.buttons.Count; i++) {
					// Only the flagged button fires, and only once its effect reports isEnd.
					// Clearing the flag, waitanime and buttoneffect first allows new touches
					// again.
					if (button_flage [i] && buttoneffect.isEnd ()) {

						waitanime = false;
						button_flage [i] = false;
						buttoneffect = null;

						switch (i) {
						case 0: {
								// Passes the fetched profile's unit, character, ship and
								// option-part arrays, so this relies on playerinformation having
								// been loaded.
								ForceViewer fv = ForceViewer.createObject(playerinformation.unit_appli_item_ids, 
									playerinformation.unit_levels, playerinformation.character_appli_item_ids, 
									playerinformation.character_levels, playerinformation.ship_appli_item_id, 
                                    playerinformation.ship_level, playerinformation.ship_option_part_appli_item_id,                                                          playerinformation.ship_character_appli_item_id, playerinformation.ship_character_level,
                                    playerinformation.option_part_appli_item_ids,
									ForceViewer.FROMTYPE.FROMFRIEND,string.Empty,
									string.Empty,string.Empty,false,0f);
								MenuScene.m_instance.addGGeneObject(fv);
							}
							// Each dispatched action returns before popup.main, so the touch that
							// finished the effect is not also forwarded to the popup.
							return;
						case 1:
                            {
                                // Same tag-to-action mapping as button 1's sprite in _init.
                                // BLACKLIST has no case, so nothing runs for it.
                                switch (m_tag)
                                {
                                    case FirendListWindows.TAG.FREINDLIST:
                                        friendCancel_Access();
                                        break;

                                    case FirendListWindows.TAG.SRECHRESULT:
                                        friendRequestAccess();
                                        break;

                                    case FirendListWindows.TAG.REPLY:
                                        permission_Access();
                                        break;

                                    case FirendListWindows.TAG.APPLY:
                                        requestCancel_Access();
                                        break;
                                }
                            }
                            return;

                        case 2:
                            blacklist_Access();
                            return;

                        case 3: {
                                // Opens the friend's board page as a sub-scene. Its close callback
                                // resets the menu scene to a new FriendNewList.
                                webmenu = new WebMenu(true,MenuScene.m_instance,true,friendinfo.board_url,()=>{
                                    MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[]{new FriendNewList()});
                                });
                                MenuScene.m_instance.addSubScene(webmenu);}
                            return;
                        }
                    }
                }
            }

            // Buttons 0 to 2 share effect sequence 8. A touch-up starts the effect at the button's
            // position and returns without calling popup.main.
            for (int i = 0; i < 3; i++)
            {
                if (popup.buttons[i].button.isTouchUp(input)){

					if (!waitanime) {
						waitanime = true;
						button_flage [i] = true;
						buttoneffect = new SpriteAnimeObject ();
                        buttoneffect.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "userinfo2" + ".bytes");
						buttoneffect.ChangeSeq (8);
						buttoneffect.m_speed = GameParameter.button_effect_speed;
						buttoneffect.m_pos = popup.buttons[i].button.Pos;
                        buttoneffect.m_scale = new UnityEngine.Vector3(1, 1, 1);
						// Advances the new effect once right away; _draw keeps advancing it every
						// frame after that.
						buttoneffect.Update ();
						return;
					}
				}
            }
			// Button 3 is only present in the friend-list tab, so the count is checked before
			// indexing. It plays effect sequence 15 instead of 8.
			if (popup.buttons.Count > 3 && popup.buttons[3].button.isTouchUp (input)) {

				if (!waitanime) {
					waitanime = true;
					button_flage [3] = true;
					buttoneffect = new SpriteAnimeObject ();
                    buttoneffect.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "userinfo2" + ".bytes");
					buttoneffect.ChangeSeq (15);
					buttoneffect.m_speed = GameParameter.button_effect_speed;
					buttoneffect.m_pos = popup.buttons[3].button.Pos;
                    buttoneffect.m_scale = new UnityEngine.Vector3(1, 1, 1);
					buttoneffect.Update ();
					return;
				}
			}
        }
        // Reached for self, or when no effect-related early return happened, so the popup still
        // handles its own input while an effect plays.
        popup.main(input);
    }
    /// <summary>
    /// Paints the home-base background and operator figure first, then the popup, the board badge
    /// and the touch effect, in that order.
    /// </summary>
    public override void _draw()
    {
        // -1 means "do not draw". This holds for another player whose profile has not loaded yet.
        int n_homebase = -1;
        int n_operator = -1;
        if (isself)
        {
            n_homebase = LocalSaveData.getHomebase();
            n_operator = LocalSaveData.getOperator();
        }
        else if (playerinformation != null) {
            n_homebase = playerinformation.background_id;
            n_operator = playerinformation.operator_id;
            // An id of 0 in the profile is replaced by 1, so some base and operator are always
            // drawn once the profile exists.
            if (n_homebase == 0)
            {
                n_homebase = 1;
            }
            if (n_operator == 0)
            {
                n_operator = 1;
            }
        }
        if (n_homebase >= 0) {
            IRes2DManager.drawSprite(GameParameter.createHomeBasePath(n_homebase),
                0, 0, 360, 240, 0,
                IRes.Math.Matrix44.createScale(2.0f, 2.0f, 1.0f) *
                IRes.Math.Matrix44.createTranslate(0, 0, 0),
                0.5f, 0.5f, 0.5f, 1.0f);
        }
        if (n_operator >= 0) {
            // Operator 19 uses x offset -4.8; every other operator is shifted a further 40 px
            // left, to -44.8.
            if (n_operator == 19)
            {
                IRes2DManager.drawSprite(GameParameter.createOperatorPath(n_operator),
                    0, -270, 256, 0, 0,
                    IRes.Math.Matrix44.createScale(1.35f, 1.35f, 1.0f) * IRes.Math.Matrix44.createTranslate(-4.8f, 480, 0),
                    0.5f, 0.5f, 0.5f, 1.00f);
            }
            else
            {
                IRes2DManager.drawSprite(GameParameter.createOperatorPath(n_operator),
                    0, -270, 256, 0, 0,
                    IRes.Math.Matrix44.createScale(1.35f, 1.35f, 1.0f) * IRes.Math.Matrix44.createTranslate(-40+-4.8f, 480, 0),
                    0.5f, 0.5f, 0.5f, 1.00f);
            }
        }

        popup.draw();
        // isself is checked first, so friendinfo is never read for the local-player popup, which
        // may have no friend info.
        if (!isself && friendinfo.has_board_update == 1 && popup.sprites.Count > 1 && m_tag == FirendListWindows.TAG.FREINDLIST)
        {
            popup.sprites[1].sprites.Draw();
        }
		// The effect advances here once per frame; _main only polls whether it has ended.
		if (buttoneffect != null) {
			buttoneffect.Update ();
			buttoneffect.Draw ();
		}

	}
	public override void _restoreAnimeStartFunc(){
		base._restoreAnimeStartFunc();
	}

	/// <summary>
	/// Sets the popup's end-mode callback to _addSceneAnimeEndFunc before the base logic runs.
	/// </summary>
	public override void _addSceneAnimeStartFunc(){

		UnityEngine.Debug.LogWarning ("_addSceneAnimeStartFunc");

        popup.setEndMode(() =>
        {
            _addSceneAnimeEndFunc();
        });

        base._addSceneAnimeStartFunc();
    }
	public override void _startAnimeStartFunc(){
        // Starts the popup's slide-in before the base start logic.
        popup.startPopUP();

		base._startAnimeStartFunc();
	}
	/// <summary>
	/// Also called from the success dialogs of the friend actions. The popup slides out and then
	/// calls _returnAnimeEndFunc.
	/// </summary>
	public override void _returnAnimeStartFunc(){

		UnityEngine.Debug.LogWarning ("_returnAnimeStartFunc");

        popup.setEndMode(() =>
        {
            _returnAnimeEndFunc();
        });

        base._returnAnimeStartFunc();
    }

	/// <summary>
	/// If the web board was opened, endcall is skipped and changedID is only set to -1. Otherwise
	/// endcall, when given, receives changedID before the base end logic.
	/// </summary>
	public override void endFunc(){

        if (webmenu != null)
        {
            changedID = -1;
        }
        else if (endcall != null)
        {
            endcall(changedID);
        }
        base.endFunc();
    }

	/// <summary>
	/// Transition completion is taken directly from the popup's slide state.
	/// </summary>
	public override bool _isInOutAnimetionEnd(){ return popup.isInOutEnd ();}
	public override string getGuidanceText(){
        // A non-empty extraText set by an open dialog wins over the default self or other-player
        // line.
        if (extraText != string.Empty)
        {
            return extraText;
        }
        else if (isself)
        {
            return "あなたのユーザー情報です。";
        }
        else
        {
            return "他のプレイヤーのユーザー情報です。";
        }
	}

	public override int getDrawState(){
        if (isself)
        {
            return 0;
        }
        return 16;
	}

    /// <summary>
    /// Returns no requests for self. For another player it queues a ticket request followed by the
    /// profile request, and sets m_connect until a result arrives.
    /// </summary>
    public override NetworkThreadObject[] startConnect()
    {
        if (isself) return null;
        m_connect = true;

        return new NetworkThreadObject[] {
                LocalSaveData.createGetTicketThread(MenuScene.m_instance,NetworkSetting.IS_DUMMY_CONNECT_FRIEND),
                        get_playerinformation(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)};
    }

    /// <summary>
    /// Builds the profile request for friendinfo.user_id. The request object is created by the
    /// lambda when the thread runs, not here.
    /// </summary>
    private NetworkThreadObject get_playerinformation(bool dummy = true)
    {
        return new NetworkThreadObject(
                //送る情報
                () =>
                {
                    return new get_player_information_Q()
                    {
                        user_id = (int)GlobalDatas.m_userdata.m_userID,//自分のid
                        target_user_id = friendinfo.user_id//贈る相手のid,
                    };
                }, MenuScene.m_instance.createSuccessCall(
                //返信内容　答えがYES
                (GssProtocolBase r) =>
                {
                    // Only a non-null reply whose _error is SUCCESS stores the profile and clears
                    // m_connect.
                    if (r == null) return;

                    get_player_information_R cast = r as get_player_information_R;
                    if (cast._error != GameConnectError.SUCCESS)
                    {
                        return;
                    }
                    playerinformation = PlayerInformation.createObject(cast);
                    m_connect = false;

                }), MenuScene.m_instance.createErrorCall(() => { LocalSaveData.deleteTicketID(); m_connect = false; }),
                dummy);
    }

	/// <summary>
	/// Same confirm-then-send pattern as the other action methods. OK sends a ticket request plus a
	/// GJ request, and No only restores the guidance line.
	/// </summary>
	private void gj_Access()
	{
		extraText = "ＧＪ送信する場合は[決定]を、今ＧＪ送信しない場合は[キャンセル]を選択してください。";
        texts[1] = IResFontSystem.IResStringData.createObject("さんに\nＧＪ送信しますか？", 1f, UnityEngine.Color.white);
        CautionObjectYesNo.createAddObject(
            //OKボタンが押されたときの処理
            () =>
            {
                MenuScene.m_instance.connectStart(new NetworkThreadObject[] {
                        LocalSaveData.createGetTicketThread(MenuScene.m_instance,NetworkSetting.IS_DUMMY_CONNECT_FRIEND),
                        createGJFriendListThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)});
            }
            ,
            //Noボタンが押されたtきの処理
            () =>
            {
                extraText = string.Empty;
            },texts
            );
	}

	/// <summary>
	/// Dispatched from button 1 in the search-result tab. OK sends a ticket request followed by a
	/// friend application.
	/// </summary>
	private void friendRequestAccess()
	{
		extraText = "フレンド申請する場合は[決定]を、しない場合は[キャンセル]を選択してください。";
        texts[1] = IResFontSystem.IResStringData.createObject("さんに\nフレンド申請しますか？", 1f, UnityEngine.Color.white);
        CautionObjectYesNo.createAddObject(
			//OKボタンを押されたときの処理
			() =>
				{
					MenuScene.m_instance.connectStart(new NetworkThreadObject[] {
						LocalSaveData.createGetTicketThread(MenuScene.m_instance,NetworkSetting.IS_DUMMY_CONNECT_FRIEND),
                        createLoadSearchfriendRequestThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)});
				}
			,
			//Noボタンが押されたときの処理
			()=>
				{
					extraText = string.Empty;
				},texts
			);
	}

	/// <summary>
	/// Dispatched from button 1 in the friend-list tab. OK sends a ticket request followed by a
	/// friend deletion.
	/// </summary>
	private void friendCancel_Access()
	{
		extraText = "フレンド解除する場合は[決定]を、しない場合は[キャンセル]を選択してください。";
        texts[1] = IResFontSystem.IResStringData.createObject("さんを\nフレンド解除しますか？", 1f, UnityEngine.Color.white);
        CautionObjectYesNo.createAddObject(
			//OKボタンを押されたときの処理
			() =>
			{
					MenuScene.m_instance.connectStart(new NetworkThreadObject[] {
						LocalSaveData.createGetTicketThread(MenuScene.m_instance,NetworkSetting.IS_DUMMY_CONNECT_FRIEND),
					createFriendCancelThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)});
			}
			,
			//Noボタンが押されたときの処理
			() =>
				{
					extraText = string.Empty;
				},texts
			);
	}

	private void requestCancel_Access()
	{
		extraText = "フレンド申請を取り下げる場合は[決定]を、取り下げない場合は[キャンセル]を選択してください。";
        texts[1] = IResFontSystem.IResStringData.createObject("さんへの\nフレンド申請を取り下げますか？", 1f, UnityEngine.Color.white);
        // No handler is passed for cancel here, so extraText keeps the confirmation text after
        // cancelling.
        CautionObjectYesNo.createAddObject(
			//OKボタンを押されたときの処理
			() =>
				{
					MenuScene.m_instance.connectStart(new NetworkThreadObject[] {
						LocalSaveData.createGetTicketThread(MenuScene.m_instance,NetworkSetting.IS_DUMMY_CONNECT_FRIEND),
                        createRequestCancelFriendListThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)});
				}
			,
			//Noボタンが押されたときの処理
			null,texts
			);
	}

	/// <summary>
	/// Dispatched from button 1 in the reply tab. OK does not approve directly: it first runs
	/// createLoadFriendInfo2 to check both friend limits.
	/// </summary>
	private void permission_Access()
	{
		extraText = "承認する場合は[決定]を、今承認しない場合は[キャンセル]を選択してください。";
        texts[1] = IResFontSystem.IResStringData.createObject("さんの\nフレンド申請を承認しますか？", 1f, UnityEngine.Color.white);
        CautionObjectYesNo.createAddObject(
			//OKボタンを押されたときの処理
			() =>
				{
					MenuScene.m_instance.connectStart(new NetworkThreadObject[] {
						LocalSaveData.createGetTicketThread(MenuScene.m_instance,NetworkSetting.IS_DUMMY_CONNECT_FRIEND),
						createLoadFriendInfo2(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)});
				}
			,
			//Noボタンを押されたときの処理
			() =>
				{
					extraText = string.Empty;
				},texts
			);
	}

	/// <summary>
	/// Dispatched from button 2, which is only enabled in the friend-list tab.
	/// </summary>
	private void blacklist_Access()
	{
		extraText = "登録する場合は[決定]を、今登録しない場合は[キャンセル]を選択してください。";
        texts[1] = IResFontSystem.IResStringData.createObject("さんを\nブラックリストに登録しますか？", 1f, UnityEngine.Color.white);
        CautionObjectYesNo.createAddObject(
			//OKボタンを押されたときの処理
			() =>
				{
					MenuScene.m_instance.connectStart(new NetworkThreadObject[] {
						LocalSaveData.createGetTicketThread(MenuScene.m_instance,NetworkSetting.IS_DUMMY_CONNECT_FRIEND),
						createBlackListThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)});
				}
			,
			//Noボタンを押されたときの処理
			() =>
				{
					extraText = string.Empty;
				},texts
			);
	}


	//フレンドリストにいるかどうか
	private NetworkThreadObject createLoadFriendCheckThread(bool dummy = true)
	{
		// Fetches the local player's friend list. A reply with a non-zero success field chains a
		// GJ request through addConnectObject.
		return new NetworkThreadObject(
			//送る情報
			() =>
				{
					return new get_friend_list_Q()
					{user_id = (int)GlobalDatas.m_userdata.m_userID};//自分のid
				},MenuScene.m_instance.createSuccessCall(
				//返信内容
					(GssProtocolBase r) =>
					{
						if(r == null) return;
						get_friend_list_R cast = r as get_friend_list_R;
						if(cast.success == 0){
							return;
						}
						MenuScene.m_instance.addConnectObject(new NetworkThreadObject[] {createGJFriendListThread(dummy)});
				}),MenuScene.m_instance.createErrorCall(() => {LocalSaveData.deleteTicketID();}),
				dummy, 200, 0, true, string.Empty);
	}

	//GJを送る
	private NetworkThreadObject createGJFriendListThread(bool dummy = true)
	{
		// The GJ request takes an id array, so it sends a one-element list and num is that list's
		// count, 1.
		List<int> idx = new List<int>();
		idx.Add(friendinfo.user_id);


        return new NetworkThreadObject(
				//送る情報
				() =>
			{
				return new gj_trans_Q()
				{user_id = (int)GlobalDatas.m_userdata.m_userID,
				 ticket_id = LocalSaveData.getTicketID(), 
				 num = (short)idx.Count,
				 friend_id_array = idx.ToArray()};

			},MenuScene.m_instance.createSuccessCall(
				//返信内容　答えがYES
				(GssProtocolBase r) =>
					{
						if(r == null) return;
						gj_trans_R cast = r as gj_trans_R;
						if(cast.success == 0){
							return;}

						// The ticket is discarded after each successful action reply, just as in
						// the error callbacks.
						LocalSaveData.deleteTicketID();
						extraText = "画面をタッチしてください。";
                        texts[1] = IResFontSystem.IResStringData.createObject("さんに\nＧＪ送信しました。", 1f, UnityEngine.Color.white);
                        CautionObjectOk.createAddObject(
							() =>
							{
                                extraText = string.Empty;
								// After the result dialog is closed, button 1 is greyed out.
								popup.buttons[1].button.m_active = false;
                                popup.buttons[1].button.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 180);
                            },texts);
					}),MenuScene.m_instance.createErrorCall(() => {
						//登録上限
						extraText = "画面をタッチしてください。";
                        // Every error from the GJ request is reported with the daily-limit
                        // message. In this path, closing the dialog also sets changedID.
                        CautionObjectOk.createAddObject(
							() =>
							{
                                extraText = string.Empty;
								changedID = friendinfo.user_id;}
							,new IResFontSystem.IResStringData[] { IResFontSystem.IResStringData.createObject("本日のＧＪ送信は終了しました。\n（０４：００にリセットされます）", 1f, UnityEngine.Color.white) }
							);
						LocalSaveData.deleteTicketID();
					}),
				dummy, 200, 100, false, string.Empty);
	}
    private NetworkThreadObject createLoadSearchfriendRequestThread(bool dummy = true)
    {
        return new NetworkThreadObject(
            //送る情報ー＞君にフレンド申請送るよ
            () =>
            {
                return new friend_application_Q()
                {
                    user_id = (int)GlobalDatas.m_userdata.m_userID,
                    ticket_id = LocalSaveData.getTicketID(),
                    friend_id = friendinfo.user_id,
					friend_application_token = string.Empty
                };
            }, MenuScene.m_instance.createSuccessCall(
            //返信内容　答えがYES
            (GssProtocolBase r) =>
            {
                if (r == null) return;

                friend_application_R cast = r as friend_application_R;
                if (cast.success == 0)
                {
                    return;
                }
                LocalSaveData.deleteTicketID();
                extraText = "画面をタッチしてください。";
                texts[1] = IResFontSystem.IResStringData.createObject("さんに\nフレンド申請しました。", 1f, UnityEngine.Color.white);
                CautionObjectOk.createAddObject(
					() =>
                    {
                        extraText = string.Empty;
                        // After a successful application, the result dialog dims button 2, records
                        // the friend's id for endcall and slides the popup out.
                        popup.buttons[2].button.m_active = false;
                        popup.buttons[2].button.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 180);
                        changedID = friendinfo.user_id;
						_returnAnimeStartFunc();
                    }, texts);

            }), MenuScene.m_instance.createErrorCall(() => { LocalSaveData.deleteTicketID(); }),
            dummy);
    }

    private NetworkThreadObject createFriendCancelThread(bool dummy = true)
    {
        return new NetworkThreadObject(
            //送る情報
            () =>
            {
                return new friend_delete_Q()
                {
                    user_id = (int)GlobalDatas.m_userdata.m_userID,//自分のid
                    ticket_id = LocalSaveData.getTicketID(),
                    cancel_user_id = friendinfo.user_id
                };
            }, MenuScene.m_instance.createSuccessCall(
                //返信内容
                (GssProtocolBase r) =>
                {
                    if (r == null) return;
                    friend_delete_R cast = r as friend_delete_R;
                    if (cast.success == 0)
                    {
                        return;
                    }
                    LocalSaveData.deleteTicketID();
					// The removed player may be cached in two friend lists. A matching
					// selected-friend id is reset to 0, and each list is cleared, nulled and
					// marked for refresh.
					if(FriendSelect.m_friendList != null){
						if(FriendSelect.m_useFriendID != 0 && friendinfo.user_id == FriendSelect.m_useFriendID){
							FriendSelect.m_useFriendID = 0;
						}

						FriendSelect.m_friendList.Clear ();
						FriendSelect.m_friendList = null;
						QuestDetailsObject.m_friend_list_up_date = false;
					}
					if(QuestDetailsObject.m_friendList != null){
						if(QuestFriendSelect.b_friend_id != 0 && friendinfo.user_id == QuestFriendSelect.b_friend_id){
							QuestFriendSelect.b_friend_id = 0;
						}

						QuestDetailsObject.m_friendList.Clear ();
						QuestDetailsObject.m_friendList = null;
						QuestDetailsObject.m_friend_list_up_date = false;
					}
                    extraText = "画面をタッチしてください。";
                    texts[1] = IResFontSystem.IResStringData.createObject("さんを\nフレンド解除しました。", 1f, UnityEngine.Color.white);
                    CautionObjectOk.createAddObject(
                        () =>
                        {
                            extraText = string.Empty;
                            popup.buttons[2].button.m_active = false;
                            popup.buttons[2].button.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 180);
                            changedID = friendinfo.user_id;
							_returnAnimeStartFunc();
                        }, texts);
                }), MenuScene.m_instance.createErrorCall(() => { LocalSaveData.deleteTicketID(); }),
            dummy);
    }

    /// <summary>
    /// Withdraws a pending application: same shape as the friend deletion request, with
    /// friend_application_cancel_Q.
    /// </summary>
    private NetworkThreadObject createRequestCancelFriendListThread(bool dummy = true)
    {
        return new NetworkThreadObject(
            //送る情報
            () =>
            {
                return new friend_application_cancel_Q()
                {
                    user_id = (int)GlobalDatas.m_userdata.m_userID,//自分のid
                    ticket_id = LocalSaveData.getTicketID(),
                    cancel_user_id = friendinfo.user_id
                };
            }, MenuScene.m_instance.createSuccessCall(
                //返信内容　答えがYES
                (GssProtocolBase r) =>
                {
                    if (r == null) return;
                    friend_application_cancel_R cast = r as friend_application_cancel_R;
                    if (cast.success == 0)
                    {
                        return;
                    }
                    LocalSaveData.deleteTicketID();
                    extraText = "画面をタッチしてください。";
                    texts[1] = IResFontSystem.IResStringData.createObject("さんへの\nフレンド申請を取り下げました。", 1f, UnityEngine.Color.white);
                    CautionObjectOk.createAddObject(
                        () =>
                        {
                            extraText = string.Empty;
                            popup.buttons[2].button.m_active = false;
                            popup.buttons[2].button.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 180);
                            changedID = friendinfo.user_id;
							_returnAnimeStartFunc();
                        }, texts);


                }), MenuScene.m_instance.createErrorCall(() => { LocalSaveData.deleteTicketID(); }),
            dummy);
    }

    /// <summary>
    /// Asks for friend info on both the local user and the applicant, num = 2, so each side's
    /// friend count and limit can be checked before approval.
    /// </summary>
    private NetworkThreadObject createLoadFriendInfo2(bool dummy = true)
    {
        return new NetworkThreadObject(
            //送る情報
            () =>
            {
                return new get_friend_info_Q()
                {
                    user_id = LocalSaveData.getUserID(),
                    friend_id_array = new int[] {
                    LocalSaveData.getUserID(),
                    friendinfo.user_id },
                    num = 2
                };
            }, MenuScene.m_instance.createSuccessCall(
                //返信内容　答えがYES
                (GssProtocolBase r) =>
                {
                    try
                    {
	                    if (r == null) return;

	                    get_friend_info_R cast = r as get_friend_info_R;
	                    if (cast.friend_array.Length == 0) {
	                        return;
	                    }

	                    int meid = 0;
	                    int pairid = 0;

	                    // Finds which entry is the local user by id and treats the other as the
	                    // applicant. For [applicant, self] this gives meid=1 and pairid=0.
	                    for (int i = 0; i < cast.num; i++)
	                    {
	                        if (LocalSaveData.getUserID() == cast.friend_array[i].user_id)
	                        {
	                            meid = i;
	                        }
	                        else {
	                            pairid = i;
	                        }
	                    }

						extraText = "画面をタッチしてください。";

						// If either side is at or over its friend_max, approval is abandoned with
						// a "friend list full" dialog and the ticket is discarded.
						if(cast.friend_array[meid].friend_num >= cast.friend_array[meid].friend_max){
							//登録しすぎ
							LocalSaveData.deleteTicketID();
							CautionObjectOk.createAddObject(
								() =>
								{
									extraText = string.Empty;
								},
								new IResFontSystem.IResStringData[] { IResFontSystem.IResStringData.createObject("フレンド登録数が一杯で、これ以上フレンドを増やせません。", 1f, UnityEngine.Color.white) });
						}
						else if(cast.friend_array[pairid].friend_num >= cast.friend_array[pairid].friend_max){
							//登録しすぎ
							LocalSaveData.deleteTicketID();
							CautionObjectOk.createAddObject(
								() =>
								{
									extraText = string.Empty;
								},
								new IResFontSystem.IResStringData[] { IResFontSystem.IResStringData.createObject("フレンド登録数が一杯で、これ以上フレンドを増やせません。", 1f, UnityEngine.Color.white) });
						}
						else{

	                        // Both sides have room, so the admission request is chained and keeps
	                        // the current ticket.
	                        MenuScene.m_instance.addConnectObject(new NetworkThreadObject[] { createPermissionFriendListThread(dummy) });
						}
                    }
                    catch (System.Exception e)
                    {
                        // Any exception while reading the reply is printed and swallowed, so no
                        // dialog appears for it.
                        ZenleVo.PsUtility.PrintStackTrace(e);
                    }
                }), MenuScene.m_instance.createErrorCall(() => { LocalSaveData.deleteTicketID(); }),
            dummy);
    }

    private NetworkThreadObject createPermissionFriendListThread(bool dummy = true)
    {
        return new NetworkThreadObject(
            //送る情報
            () =>
            {
                return new friend_admission_Q()
                {
                    user_id = (int)GlobalDatas.m_userdata.m_userID,//自分のid
                    ticket_id = LocalSaveData.getTicketID(),
                    friend_id = friendinfo.user_id
                };
            }, MenuScene.m_instance.createSuccessCall(
                //返信内容　答えがYES
                (GssProtocolBase r) =>
                {
                    if (r == null) return;
                    friend_admission_R cast = r as friend_admission_R;
                    if (cast.success == 0)
                    {
                        return;
                    }
                    LocalSaveData.deleteTicketID();
                    // The local friend count is raised to match the approval and clamped to the
                    // maximum. For example, 49 of 50 becomes 50, and 50 of 50 stays 50.
                    GlobalDatas.m_userdata.m_friend_num += 1;
                    if (GlobalDatas.m_userdata.m_friend_num >= GlobalDatas.m_userdata.m_friend_max) {
                        GlobalDatas.m_userdata.m_friend_num = GlobalDatas.m_userdata.m_friend_max;    
                    }

					if(FriendSelect.m_friendList != null){

						FriendSelect.m_friendList.Clear ();
						FriendSelect.m_friendList = null;
                        QuestDetailsObject.m_friend_list_up_date = false;
                    }
					if(QuestDetailsObject.m_friendList != null){

						QuestDetailsObject.m_friendList.Clear ();
						QuestDetailsObject.m_friendList = null;
                        QuestDetailsObject.m_friend_list_up_date = false;
                    }
                    extraText = "画面をタッチしてください。";
                    texts[1] = IResFontSystem.IResStringData.createObject("さんの\nフレンド申請を承認しました。", 1f, UnityEngine.Color.white);
                    CautionObjectOk.createAddObject(
                        () =>
                        {
                            extraText = string.Empty;
                            popup.buttons[2].button.m_active = false;
                            popup.buttons[2].button.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 180);
                            changedID = friendinfo.user_id;
							_returnAnimeStartFunc();
                        }, texts);


                }), MenuScene.m_instance.createErrorCall(() => { LocalSaveData.deleteTicketID(); }),dummy);
    }

    /// <summary>
    /// Adds the other player to the blacklist. On success it clears the cached friend lists the
    /// same way as the friend deletion request.
    /// </summary>
    private NetworkThreadObject createBlackListThread(bool dummy = true)
    {
        return new NetworkThreadObject(
            //送る情報
            () =>
            {
                return new blacklist_entry_Q()
                {
                    user_id = (int)GlobalDatas.m_userdata.m_userID,//自分のid
                    ticket_id = LocalSaveData.getTicketID(),
                    entry_user_id = friendinfo.user_id
                };
            }, MenuScene.m_instance.createSuccessCall(
                //返信内容　答えがYES
                (GssProtocolBase r) =>
                {
                    if (r == null) return;
                    blacklist_entry_R cast = r as blacklist_entry_R;
                    if (cast.success == 0)
                    {
                        return;
                    }
                    LocalSaveData.deleteTicketID();
					if(FriendSelect.m_friendList != null){
						if(FriendSelect.m_useFriendID != 0 && friendinfo.user_id == FriendSelect.m_useFriendID){
							FriendSelect.m_useFriendID = 0;
						}

						FriendSelect.m_friendList.Clear ();
						FriendSelect.m_friendList = null;
						QuestDetailsObject.m_friend_list_up_date = false;
					}
					if(QuestDetailsObject.m_friendList != null){
						if(QuestFriendSelect.b_friend_id != 0 && friendinfo.user_id == QuestFriendSelect.b_friend_id){
							QuestFriendSelect.b_friend_id = 0;
						}

						QuestDetailsObject.m_friendList.Clear ();
						QuestDetailsObject.m_friendList = null;
						QuestDetailsObject.m_friend_list_up_date = false;
					}
                    extraText = "画面をタッチしてください。";
                    texts[1] = IResFontSystem.IResStringData.createObject("さんを\nブラックリストに登録しました。", 1f, UnityEngine.Color.white);
                    CautionObjectOk.createAddObject(
                        () =>
                        {
                            extraText = string.Empty;
                            // After a successful blacklist entry, button 3 is greyed out before
                            // the popup slides out.
                            popup.buttons[3].button.m_active = false;
                            popup.buttons[3].button.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 180);
                            changedID = friendinfo.user_id;
							_returnAnimeStartFunc();
                        }, texts);


                }), MenuScene.m_instance.createErrorCall(() => { LocalSaveData.deleteTicketID(); }),
            dummy);
    }

    /// <summary>
    /// Callback type for endcall; it receives changedID when the popup ends.
    /// </summary>
    public delegate void EndCall(int changeid);
}
