/*
 * Runs a menu window with four tabs, each backed by one sub-object: strengthen list, design,
 * development or super limit break. _init builds a sliding popup with the tab buttons, a fifth
 * button and a top bar, plus three side hit areas. Each frame, _main first finishes any pending
 * button effect and navigates. It then handles tab and button presses and forwards input to
 * whichever sub-object is non-null. CheckState decides whether a confirmation dialog must appear
 * before leaving or switching. GoToRecipes opens a recipe overlay whose callback stores the chosen
 * ids in the static Parameters and may switch tabs.
 */
using System.Collections.Generic;

public class DevelopTopWindow : GGeneObjectInterface
{
    /// <summary>
    /// The numeric values double as indices into popup.buttons (tabs 0 to 3) and as the category
    /// handed to the recipe overlay, so the order must match SetCommomObject and TagChange.
    /// </summary>
    public enum TAGTYPE
    {
        IMPROVEMENT = 0,        //強化
        DESIGNATION,            //設計
        DEVELOPMENT,            //開発
        SUPERBREAKOUT,          //超限界突破
    }

    /// <summary>
    /// Buttons 0 to 3 are the tabs and button 4 starts the recipe flow in _main. sprites[0] is the
    /// top bar; both are set up in SetCommomObject.
    /// </summary>
    public GGenePopObject popup;
    /// <summary>
    /// Filled by SetCommomObject and then handed to popup as its buttons.
    /// </summary>
    List<GGenePopObject.PopupButton> ButtonObj;
    List<GGenePopObject.PopupSprite> SpriteObj;
    List<GGenePopObject.PopTextInf> TextObj;
    GGenePopObject.PopTextInf temptextinf;

    /// <summary>
    /// Scratch holders that SetCommomObject reassigns to a fresh instance before each Add, so every
    /// list entry is a distinct object.
    /// </summary>
    SpriteAnimeObject tempsb = new SpriteAnimeObject();
    GGenePopObject.PopupSprite temppopupsprite = new GGenePopObject.PopupSprite();
    GGenePopObject.PopupButton tempbutton = new GGenePopObject.PopupButton();

    //帳簿ボタン
    IResTouchButton giftbox_button = new IResTouchButton();
    //一覧ボタン
    IResTouchButton list_button = new IResTouchButton();

    /// <summary>
    /// Third side hit area, placed below the list button; it opens ForceBrigade.
    /// </summary>
    IResTouchButton hensei_button = new IResTouchButton();
    //帳簿またはリストボタンのタッチflage
    bool giftbox_flage;
    /// <summary>
    /// Each of these flags is set when its button is touched, together with a new button_effect.
    /// _main acts on the flag once that effect reports isEnd.
    /// </summary>
    bool list_flage;
    //レシピボタンのタッチフラグ
    bool recipe_falge;

    /// <summary>
    /// Same pattern as the flags above, for hensei_button.
    /// </summary>
    bool hensei_falge;

    /// <summary>
    /// One shared press effect. While any flag is set, _main calls isEnd on it without a null
    /// check, so it must be assigned whenever a flag is raised.
    /// </summary>
    SpriteAnimeObject button_effect;

    /// <summary>
    /// The current tab. The default IMPROVEMENT matches the strengthen object that _init creates.
    /// </summary>
    public TAGTYPE m_tag = TAGTYPE.IMPROVEMENT;

    public NewStrengthenList strengthen;                        //強化
    public NewDesignObject designobject;                        //設計
    public DevelopmentObject developmentobj;                    //開発
    public NewSuperLimitBreak superlimitbreak;                  //超限界突破

    /// <summary>
    /// True from a button press until its effect ends. It blocks button 4 and the side buttons from
    /// starting a second effect.
    /// </summary>
    bool waitanime = false;

    //アニメスキップが行われたか
    bool is_showanime = true;

    /// <summary>
    /// Static, so it outlives the window. The recipe callback sets it to the chosen ids, or to null
    /// for a "DUMMY" result.
    /// </summary>
    public static List<string> Parameters = null;

    public static List<long>  m_build_points = new List<long>();

    /// <summary>
    /// While non-empty, getGuidanceText returns it instead of the sub-object's text; it is set
    /// while a confirmation dialog is open.
    /// </summary>
    string extraText;
    public DevelopTopWindow(bool showanime)
    {
        // Decides in _init whether the popup and strengthen list slide in or appear with
        // SLIDETYPE.NOthing.
        is_showanime = showanime;
    }

    //***********************************//
    //継承先のクラスは以下の固有の初期化、データ引継ぎ機能を持つ
    //以下を継承先の_initとして記述している
    public override void _init()
    {
        // Cleared first, so the strengthen list created below does not take the last visit's
        // selection.
        Parameters = null;
        // The entry slide depends on is_showanime, but the exit slide is LtoR in both branches.
        if (is_showanime)
        {
            popup = GGenePopObject.createObject(GGenePopObject.SLIDETYPE.RtoL, GGenePopObject.SLIDETYPE.LtoR, 1.5f, null, null, null, null, null);
            strengthen = NewStrengthenList.createObject(this, NewStrengthenList.TYPE.MS, GGenePopObject.SLIDETYPE.RtoL);
        }
        else
        {
            popup = GGenePopObject.createObject(GGenePopObject.SLIDETYPE.NOthing, GGenePopObject.SLIDETYPE.LtoR, 1.5f, null, null, null, null, null);
            strengthen = NewStrengthenList.createObject(this, NewStrengthenList.TYPE.MS, GGenePopObject.SLIDETYPE.NOthing);
        }
        // Must run after popup exists, because it assigns popup.sprites and popup.buttons and then
        // calls popup.init.
        SetCommomObject();
        // Cleared a second time after construction, so the window starts with no recipe selection
        // whatever the creation steps left in it.
        Parameters = null;
    }
    /// <summary>
    /// Order matters. A pending flag is handled first and returns early, so while an effect plays
    /// no tab, button or sub-object input is processed that frame. Only after that come the tab
    /// buttons, button 4, the side buttons and finally the sub-object's main.
    /// </summary>
    public override void _main(IResInput input)
    {
        IResFontSystem.IResStringData[] strinfdata = null;

        // Recipe path. If the active sub-object has progress, the dialog's OK runs TagChange to
        // rebuild the current tab and drop its state, then opens the recipes; cancel only clears
        // extraText.
        if (recipe_falge)
        {
            if (button_effect.isEnd())
            {

                button_effect = null;

                waitanime = false;
                recipe_falge = false;

               if (CheckState())
               {
                   extraText = "解除する場合は[ok]を選択してください。";
                   strinfdata = new IResFontSystem.IResStringData[] {
                        GameParameter.T("現在、設定している内容が解除されます。\nよろしいですか？", 1f, UnityEngine.Color.white)
                        };

                   CautionObjectOk2.createAddObject(() =>
                   {
                       extraText = string.Empty;

                       TagChange();

                       GoToRecipes();
                   },
                    () =>
                    {
                        extraText = string.Empty;
                    },
                    strinfdata, 0, 0, 0, true);

                }
               else
               {
                   GoToRecipes();
               }
            }
            // Returns even before the effect ends, so the sub-object's main is skipped for every
            // frame the effect plays.
            return;
        }

        // Gift box path: once the effect ends, PresentsListScene is pushed, sliding UtoD in and
        // DtoU out, after a confirmation when CheckState is true.
        if (giftbox_flage)
        {
            if (button_effect.isEnd())
            {
                button_effect = null;

                waitanime = false;
                giftbox_flage = false;

                if (CheckState())
                {
                    extraText = "解除する場合は[ok]を選択してください。";
                    strinfdata = new IResFontSystem.IResStringData[] {
                        GameParameter.T("現在、設定している内容が解除されます。\nよろしいですか？", 1f, UnityEngine.Color.white)
                        };

                    CautionObjectOk2.createAddObject(() =>
                    {
                        extraText = string.Empty;

                        // Unlike the recipe path, this OK callback does not call TagChange before
                        // pushing the new scene.
                        MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[] { new PresentsListScene(GGenePopObject.SLIDETYPE.UtoD, GGenePopObject.SLIDETYPE.DtoU, 1.5f) });
                    },
                    () =>
                    {
                        extraText = string.Empty;
                    },
                    strinfdata, 0, 0, 0, true);

                }
                else
                {
                    MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[] { new PresentsListScene(GGenePopObject.SLIDETYPE.UtoD, GGenePopObject.SLIDETYPE.DtoU, 1.5f) });
                }
            }
            return;
        }

        // List path: pushes ListSence once the effect ends, with the same confirmation rule as the
        // other buttons.
        if (list_flage)
        {
            if (button_effect.isEnd())
            {
                button_effect = null;

                waitanime = false;
                list_flage = false;

                if (CheckState())
                {
                    extraText = "解除する場合は[ok]を選択してください。";
                    strinfdata = new IResFontSystem.IResStringData[] {
                        GameParameter.T("現在、設定している内容が解除されます。\nよろしいですか？", 1f, UnityEngine.Color.white)
                        };

                    CautionObjectOk2.createAddObject(() =>
                    {
                        //引き継がない

                        MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[] { new ListSence(MenuScene.m_instance, false) });
                    },
                    () =>
                    {
                        extraText = string.Empty;
                    },
                    strinfdata, 0, 0, 0, true);
                }
                else {
                    
                    MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[] { new ListSence(MenuScene.m_instance,false) });
                }
            }
            return;
        }


        // Formation path: pushes ForceBrigade once the effect ends, with the same confirmation
        // rule.
        if (hensei_falge)
        {
            if (button_effect.isEnd())
            {
                button_effect = null;

                waitanime = false;
                hensei_falge = false;

                if (CheckState())
                {
                    extraText = "解除する場合は[ok]を選択してください。";
                    strinfdata = new IResFontSystem.IResStringData[] {
                        GameParameter.T("現在、設定している内容が解除されます。\nよろしいですか？", 1f, UnityEngine.Color.white)
                        };

                    CautionObjectOk2.createAddObject(() =>
                    {
                        //引き継がない

                        MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[] { new ForceBrigade(MenuScene.m_instance,false,0,false,0,false) });
                    },
                    () =>
                    {
                        extraText = string.Empty;
                    },
                    strinfdata, 0, 0, 0, true);
                }
                else
                {

                    MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[] { new ForceBrigade(MenuScene.m_instance, false, 0, false, 0, false) });
                }
            }
            return;
        }

       

        // True while the active sub-object is animating. It blocks the tab buttons, button 4 and
        // the side buttons for this frame.
        var tempwait = CheckActive();

        for (int i = 0; i < 4; i++)
        {
            // The current tab is skipped, so touching it has no effect.
            if (m_tag == (TAGTYPE)i) continue;

            if (popup.buttons[i].button.isTouchUp(input) && !tempwait)
            {
                IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(3), 0);
                // With no progress in the active sub-object, the tab switches at once and the
                // frame ends.
                if (!CheckState())
                {
                    m_tag = (TAGTYPE)i;
                    TagChange();
                    return;
                }
                else
                {
                    // A copy of i is needed because the lambda runs later. A C# for-loop shares
                    // one i across iterations, which would hold 4 by then and yield an
                    // out-of-range TAGTYPE.
                    int temptag = i;

                    extraText = "解除する場合は[ok]を選択してください。";
                    strinfdata = new IResFontSystem.IResStringData[] {
                        GameParameter.T("現在、設定している内容が解除されます。\nよろしいですか？", 1f, UnityEngine.Color.white)
                        };

                    CautionObjectOk2.createAddObject(() =>
                    {
                        extraText = string.Empty;
                        m_tag = (TAGTYPE)temptag;
                        TagChange();
                    },
                    () =>
                    {
                        extraText = string.Empty;
                    },
                    strinfdata, 0, 0, 0, true);

                   
                }
                
            }
        }

        // Button 4 plays the recipe effect sequence and returns right away, so the side buttons
        // and the sub-object get no input this frame.
        if (popup.buttons[4].button.isTouchUp(input) && !tempwait && !waitanime)
        {
            button_effect = new SpriteAnimeObject();
            // The effect comes from kyouka2.bytes; ChangeSeq selects the recipe animation inside
            // it.
            button_effect.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/" + "anim" + "/" + "kyouka2" + ".bytes");
            button_effect.ChangeSeq((int)GameParameter.button_effect_index.recipe);
            button_effect.m_speed = GameParameter.button_effect_speed;
            button_effect.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);
            button_effect.m_pos = popup.buttons[4].button.Pos;
            button_effect.Update();

            waitanime = true;
            recipe_falge = true;

            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
            

            return;
        }

        // There is no return after these three checks. If several are touched in one frame, the
        // first one sets waitanime, so only the gift box wins over list and list wins over hensei.
        if ((giftbox_button.isTouchUp(input) && !waitanime && !tempwait))
        {
            button_effect = new SpriteAnimeObject();
            button_effect.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/" + "anim" + "/" + "kyouka2" + ".bytes");
            button_effect.ChangeSeq((int)GameParameter.button_effect_index.plus_button);
            button_effect.m_speed = GameParameter.button_effect_speed;
            button_effect.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);
            // The effect is drawn at the button position minus (21, 26), the same offset used for
            // all three side buttons.
            button_effect.m_pos = giftbox_button.Pos - new UnityEngine.Vector3(21f, 26f, 0); ;
            button_effect.Update();

            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);

            waitanime = true;
            giftbox_flage = true;
        }


        if ((list_button.isTouchUp(input) && !waitanime && !tempwait))
        {
            button_effect = new SpriteAnimeObject();
            button_effect.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/" + "anim" + "/" + "kyouka2" + ".bytes");
            button_effect.ChangeSeq((int)GameParameter.button_effect_index.plus_button);
            button_effect.m_speed = GameParameter.button_effect_speed;
            button_effect.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);
            button_effect.m_pos = list_button.Pos - new UnityEngine.Vector3(21f, 26f, 0); ;
            button_effect.Update();

            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);

            waitanime = true;
            list_flage = true;
        }


        if ((hensei_button.isTouchUp(input) && !waitanime && !tempwait))
        {
            button_effect = new SpriteAnimeObject();
            button_effect.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/" + "anim" + "/" + "kyouka2" + ".bytes");
            button_effect.ChangeSeq((int)GameParameter.button_effect_index.plus_button);
            button_effect.m_speed = GameParameter.button_effect_speed;
            button_effect.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);
            button_effect.m_pos = hensei_button.Pos - new UnityEngine.Vector3(21f, 26f, 0); ;
            button_effect.Update();

            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);

            waitanime = true;
            hensei_falge = true;
        }


        // TagChange leaves at most one of these non-null, so normally only one sub-object receives
        // input.
        if (strengthen != null)
            strengthen.main(input);

        if (designobject != null)
            designobject.main(input);

        if (developmentobj != null)
            developmentobj.main(input);

        if (superlimitbreak != null)
            superlimitbreak.main(input);
    }

    static CautionObjectOk2.CallBack bvo, bvp;

    /// <summary>
    /// Draw order: popup, active sub-object, the top bar copy when on_menu, then the press effect
    /// on top of everything.
    /// </summary>
    public override void _draw()
    {
        popup.draw();

        if (strengthen != null)
            strengthen.draw();

        if (designobject != null)
            designobject.draw();

        if (developmentobj != null)
            developmentobj.draw();

        if (superlimitbreak != null)
            superlimitbreak.draw();

         if (MenuScene.m_instance.on_menu)
        {
            // Button 0 is placed at (15, 13), so while it stays there this puts the top bar at (0,
            // 0). If the popup moves button 0, the bar follows it.
            popup.sprites[0].sprites.m_pos = popup.buttons[0].button.Pos - new UnityEngine.Vector3(15f, 13f, 0f);
            popup.sprites[0].sprites.Update();
            popup.sprites[0].sprites.Draw();
        }

        if (button_effect != null)
        {
            button_effect.Update();
            button_effect.Draw();
        }
    }

    public override void _startAnimeStartFunc()
    {
        // Calls strengthen without a null check, relying on it being non-null, which holds right
        // after _init.
        popup.startPopUP();
        strengthen.startAnimeStartFunc();

        base._startAnimeStartFunc();
    }
    public override void _addSceneAnimeStartFunc()
    {
        base._addSceneAnimeStartFunc();
    }

    public override void _returnAnimeStartFunc()
    {
        // When the popup's exit slide finishes, _returnAnimeEndFunc runs from this callback.
        popup.setEndMode(() =>
        {
            _returnAnimeEndFunc();
        });

        if (strengthen != null)
            strengthen.returnAnimeStartFunc();

        // The other sub-objects have no return-start method here; they are only flagged so their
        // own transitions and _isInOutAnimetionEnd treat them as leaving.
        if (designobject != null)
            designobject.isreturn = true;

        if (developmentobj != null)
            developmentobj.isreturn = true;

        if (superlimitbreak != null)
            superlimitbreak.isreturn = true;

        base._returnAnimeStartFunc();
    }

    /// <summary>
    /// Checks the sub-objects in the same fixed order as elsewhere. A non-strengthen sub-object
    /// that is not returning reports the animation finished without waiting on the popup.
    /// </summary>
    public override bool _isInOutAnimetionEnd()
    {
        if (strengthen != null)
        {
            return popup.isInOutEnd() && strengthen.isInOutAnimetionEnd();
        }
        else if (designobject != null)
        {
            if (!designobject.isreturn) return true;
            return popup.isInOutEnd() && designobject.inoutTrans.isEnd() ;
        }
        else if (developmentobj != null)
        {
            if (!developmentobj.isreturn) return true;
            return popup.isInOutEnd() && developmentobj.inoutTrans.isEnd();
        }
        else if (superlimitbreak != null)
        {
            if (!superlimitbreak.isreturn) return true;
            return popup.isInOutEnd() && superlimitbreak.inoutTrans.isEnd();
        }
        return popup.isInOutEnd();
    }

    public override string getGuidanceText()
    {
        // An open confirmation dialog's text takes priority over the sub-object's guidance.
        if (!string.IsNullOrEmpty(extraText))
            return extraText;

        if (strengthen != null)
        {
            return strengthen.getGuidanceText();
        }
        else if (designobject != null)
        {
            return designobject.getGuidanceText();
        }
        else if (developmentobj != null)
        {
            return developmentobj.getGuidanceText();
        }
        else if (superlimitbreak != null)
        {
            return superlimitbreak.getGuidanceText();
        }
        // Empty when no sub-object exists.
        return "";
    }


    //シーン終了時に実行される処理
    public override void endFunc()
    {
        base.endFunc();
    }

    public override int getDrawState()
    {
        return (int)GameDefine.DRAWSTATE.menu;
    }

    #region 固有関数
    /// <summary>
    /// Discards every sub-object, losing any selection it held. It then refreshes the four tab
    /// sprites and creates only the object for m_tag, so callers set m_tag first.
    /// </summary>
    public virtual void TagChange()
    {
        strengthen = null;

        designobject = null;
        

        developmentobj = null;

        superlimitbreak = null;

        // Tabs 0 to 3 map to button10, button30, button20, button40. The selected tab shows the
        // base sequence and the others base + 1. For example, with m_tag DESIGNATION, tab 1 shows
        // button30 and tab 0 shows button10 + 1.
        short[] anime_index = new short[]{(short)GameParameter.tag_button_effect_index.button10,
            (short)GameParameter.tag_button_effect_index.button30,
            (short)GameParameter.tag_button_effect_index.button20,
            (short)GameParameter.tag_button_effect_index.button40
        };

        for (int i = 0; i < 4; i++)
        {
            short index = ((int)m_tag == i) ? anime_index[i] : (short)(anime_index[i] + 1);

            popup.buttons[i].button.m_object.ChangeSeq(index);
            // noTouch and onTouch get the same index, so touching a tab does not change its look.
            popup.buttons[i].button.noTouchIndex = popup.buttons[i].button.onTouchIndex = index;

            popup.buttons[i].button.m_object.Update();
        }

        //reset
        switch (m_tag)
        {
            case TAGTYPE.IMPROVEMENT:
                // Recreated with SLIDETYPE.NOthing, so switching tabs shows the list in place
                // instead of sliding it in as _init may.
                strengthen = NewStrengthenList.createObject(this, NewStrengthenList.TYPE.MS, GGenePopObject.SLIDETYPE.NOthing);
                break;
            case TAGTYPE.DESIGNATION:
                designobject = NewDesignObject.CreateObj();
                break;
            case TAGTYPE.DEVELOPMENT:
                developmentobj = DevelopmentObject.CreateObj();
                break;
            case TAGTYPE.SUPERBREAKOUT:
                superlimitbreak = NewSuperLimitBreak.CreateObj();
                break;
        }

    }

    /// <summary>
    /// Must run after popup is created; it replaces popup's button and sprite lists, then calls
    /// popup.init.
    /// </summary>
    public void SetCommomObject()
    {
        ButtonObj = new List<GGenePopObject.PopupButton>();
        SpriteObj = new List<GGenePopObject.PopupSprite>();
        TextObj = new List<GGenePopObject.PopTextInf>();

        short[] anime_index = new short[]{(short)GameParameter.tag_button_effect_index.button10,
            (short)GameParameter.tag_button_effect_index.button30,
            (short)GameParameter.tag_button_effect_index.button20,
            (short)GameParameter.tag_button_effect_index.button40
        };

        //トップメニューボタンデータ登録
        for (int i = 0; i < 4; i++)
        {
            // Same selected and unselected rule as TagChange, based on m_tag at build time.
            short index = ((int)m_tag == i) ?  anime_index[i] : (short)(anime_index[i] + 1);

            tempsb = new SpriteAnimeObject();
            // Tabs 0 and 3 load their sprites from kyouka2.bytes, tabs 1 and 2 from
            // kaihatsu2.bytes.
            tempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/" + "anim" + "/" + ((i == 0 || i == 3) ? "kyouka2" : "kaihatsu2") + ".bytes");
            tempsb.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);
            tempsb.ChangeSeq(index);

            tempbutton = new GGenePopObject.PopupButton();
            tempbutton.button.setSpriteAnime(tempsb, 0, 0, false, false);
            tempbutton.button.Width = 85f;
            tempbutton.button.Height = 40f;
            // Tabs are 85 wide at x = 15, 100, 185, 270, so tab 3 ends at 355, next to button 4 at
            // 356.
            tempbutton.button.Pos = new UnityEngine.Vector3(85f * i + 15f, 13f, 0f);
            tempbutton.button.noTouchIndex = tempbutton.button.onTouchIndex = index;
            tempbutton.isInForm = false;
            ButtonObj.Add(tempbutton);
        }

        //終了ボタンデータ登録
        tempsb = new SpriteAnimeObject();
        tempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/" + "anim" + "/" + "kaihatsu2" + ".bytes");
        tempsb.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);
        tempsb.ChangeSeq((int)GameParameter.tag_button_effect_index.menu_end_button);

        tempbutton = new GGenePopObject.PopupButton();
        tempbutton.button.setSpriteAnime(tempsb, 0, 0, false, false);
        tempbutton.button.Width = 100f;
        tempbutton.button.Height = 50f;
        // Button 4 is 100 by 50 at (356, 4) and uses the menu_end_button sequence from
        // kaihatsu2.bytes.
        tempbutton.button.Pos = new UnityEngine.Vector3(356f, 4f, 0f);
        tempbutton.button.noTouchIndex = tempbutton.button.onTouchIndex = (short)GameParameter.tag_button_effect_index.menu_end_button;
        tempbutton.isInForm = false;
        ButtonObj.Add(tempbutton);

        //メニュー上部画像
        temppopupsprite = new GGenePopObject.PopupSprite();
        temppopupsprite.sprites.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/" + "anim" + "/" + "kyouka2" + ".bytes");
        temppopupsprite.sprites.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);
        temppopupsprite.sprites.m_pos = UnityEngine.Vector3.zero;
        temppopupsprite.isInForm = true;
        // This top bar becomes popup.sprites[0], the sprite _draw redraws when on_menu.
        temppopupsprite.sprites.ChangeSeq((int)GameParameter.sprite_anime_index.topbar);
        SpriteObj.Add(temppopupsprite);

        // Assigned before popup.init so init sees the new lists.
        popup.sprites = SpriteObj;
        popup.buttons = ButtonObj;

        popup.init();

        //ギフトボックス用
        giftbox_button = new IResTouchButton();
        // The three side buttons are plain hit areas with isSpriteAnime false, stacked in a column
        // at x = 702. _draw does not draw them.
        giftbox_button.Pos = new UnityEngine.Vector3(702f, 284f, 0f);
        giftbox_button.isSpriteAnime = false;
        giftbox_button.Width = 40f;
        giftbox_button.Height = 53f;

        list_button = new IResTouchButton();
        list_button.Pos = new UnityEngine.Vector3(702f, 344f, 0f);
        list_button.isSpriteAnime = false;
        list_button.Width = 40f;
        list_button.Height = 53f;

        hensei_button = new IResTouchButton();
        hensei_button.Pos = new UnityEngine.Vector3(702f, 403f, 0f);
        hensei_button.isSpriteAnime = false;
        hensei_button.Width = 40f;
        hensei_button.Height = 53f;
    }

    //アクティブなメニューのアニメチェック
    public bool CheckActive()
    {
        // Returns the waitanime of the first non-null sub-object in fixed order, or false when
        // none exists.
        if (strengthen != null) return strengthen.waitanime;
        else if (designobject != null) return designobject.waitanime;
        else if (developmentobj != null) return developmentobj.waitanime;
        else if (superlimitbreak != null) return superlimitbreak.waitanime;
        return false;
    }

    public bool CheckState()
    {
        // Relies on each STEP enum being ordered. Any step at or past the named one counts as
        // progress that leaving would discard, which triggers the confirmation dialog.
        if (strengthen != null && strengthen.m_step >= NewStrengthenList.STEP.OBJECTSELECT)  return true;

        if (designobject != null && designobject.m_step >= NewDesignObject.STEP.READY) return true;

        if (developmentobj != null && developmentobj.m_step >= DevelopmentObject.STEP.READY) return true;  
        
        if(superlimitbreak != null && superlimitbreak.m_step >= NewSuperLimitBreak.STEP.UNABLERUN) return true;

        return false;
    }


    /// <summary>
    /// Opens the recipe overlay. The tab at the time of opening is captured so the callback can
    /// tell whether the chosen category needs a tab switch.
    /// </summary>
    public void GoToRecipes()
    {
        //受け取るカテゴリ
        var tempcategory = (int)m_tag;

        // The overlay receives m_tag clamped to the range between BASECATEGORY.BUY_GACHA and
        // DEVELOP_TECHNOLOGY.
        MenuScene.m_instance.addGGeneObject(
                new RecipesListObject_overlap(MenuScene.m_instance,
                     (int category, List<string> id) =>
                    {
                        // The callback reads id[0], so it expects a non-empty list; a first entry
                        // of "DUMMY" means nothing was chosen.
                        if (id[0] != "DUMMY")
                        {
                            var tempstring = string.Format("Recipes Call Back and is going to {0}\n", category);

                            foreach (var data in id)
                            {
                                tempstring += string.Format("{0}\n", data);
                            }

                            // Set before TagChange, so a sub-object created there can pick up the
                            // selection, as the strengthen list does with Parameters.
                            Parameters = id;

                            //タブを切り替えてから　データをロード
                            if (tempcategory != category)
                            {
                                m_tag = (TAGTYPE)category;

                                TagChange();
                            }
                        }
                        else
                        {
                            // Clears any earlier selection when the overlay returns the "DUMMY"
                            // result.
                            Parameters = null;
                        }
                    }, UnityEngine.Mathf.Clamp(tempcategory,(int)BASECATEGORY.BUY_GACHA,(int)BASECATEGORY.DEVELOP_TECHNOLOGY))
               );

    }


    #endregion

}
