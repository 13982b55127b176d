/*
 * A three-tab panel slides in from the right, runs a StrengthenList2 for the current tab and
 * slides back out, then hands the chosen card id to the owner's callback. m_mode steps through the
 * phases: 0 slides in, 1 runs the list, 2 slides out and 3 finishes and reports. The list's own
 * callback writes each picked id into m_save_data. Touching a tab rebuilds the list for that tag
 * and clears the saved id. endMode or the return animation can force the slide-out, but only once
 * the list says it has finished.
 */
using System;
using System.Collections.Generic;
using IRes.Math;
using UnityEngine;

/// <summary>
/// 強化リストオブジェクト
/// </summary>
public class NEWStrengthenListObject_overlap : GGeneObjectInterface
{
    // 速度
    public const int SPEED = 15;

	/// <summary>
	/// The callback receives the tab as an int together with the selected id string.
	/// </summary>
	public new delegate void CB_BaseCard(int tag, string index);

    // 移動速度
    public UnityEngine.Vector2 m_speed = new UnityEngine.Vector2(0, 0);
    // オフセット
    public UnityEngine.Vector2 m_offset = new UnityEngine.Vector2(0, 0);
    // リストデータ
    public StrengthenList2 obj;
    // 管理クラス
    public MenuScene manager;
    // 選択できるかや
    public bool selectable;
    // 表示カードタイプ
    public byte cardType;
    // タグ
    public StrengthenList.TAG tag;
    // リスト
    public List<IResTouchButton> m_tags = new List<IResTouchButton>();
    // 選択済みカードリスト
    public List<string> selectCardList;
    // チュートリアル区分
    // 0:通常のカード表示  1 ：宇宙戦艦　2：MS　3：MSC　4：pm
    public byte tutorial;
    // プッシュボタンアニメ
    public SpriteAnimeObject m_push_anim;

    /// <summary>
    /// "-1" means nothing is picked yet. The list callback never writes "-1" back, and the finish
    /// step passes on any value that isn't empty, so "-1" reaches the callback when nothing was
    /// chosen.
    /// </summary>
    public string m_save_data = "-1";
    // 動作モード
    public int m_mode;

    public IRes_AnimeObject LM_base = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f,
                                "menu/data/anim/list2.bytes", new Color(1f, 1f, 1f, 1f), 0, 1f, true
                                );
    // オブジェクトアクティブフラグ
    // falseになったら再描画
    public bool m_objActive;
    // メニュー抹消用
    public bool g_menu;
    public CB_BaseCard m_callback;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public NEWStrengthenListObject_overlap(MenuScene _manager, bool _selectable, byte _cardType,
                                            List<string> _selectCardList, int _tag,
                                            byte _tutorial = 0, bool _g_menu = false)
    {
        manager = _manager;
        selectable = _selectable;
        cardType = _cardType;
        selectCardList = _selectCardList;
        tag = (StrengthenList.TAG)_tag;
        tutorial = _tutorial;
        g_menu = _g_menu;
        
		// The panel starts 720 to the right and 100 down and moves in from there.
		m_offset.x = 720;
        m_offset.y = 100;

        // Speeds are offset/15, here 48 and about 6.67 per frame, so the slide-in takes 15 frames.
        m_speed.x = m_offset.x / SPEED;
        m_speed.y = m_offset.y / SPEED;

        setup_obj();
    }

    public virtual void setup_obj()
    {
        int count;

        for (count = 0; count < 3; count++)
        {
            SpriteAnimeObject state = new SpriteAnimeObject();
            state.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
            // The active tab gets sequence count*2+43 and the others count*2+44. For example, tab
            // 1 uses 45 when selected and 46 when not.
            if ((int)tag == count)
            {
                state.ChangeSeq((short)(count * 2 + 43));
            }
            else
            {
                state.ChangeSeq((short)(count * 2 + 44));
            }
            IResTouchButton tmpobj = new IResTouchButton();
            tmpobj.Width = 100;
            tmpobj.Height = 40;
            tmpobj.setSpriteAnime(state, 0, 0, false, false);
            tmpobj.noTouchIndex = tmpobj.onTouchIndex = (short)(count * 2 + 44);
            tmpobj.Pos = new UnityEngine.Vector3(15, 5, 0);
            tmpobj.m_touchSe = 1;

            m_tags.Add(tmpobj);
        }
        // The list is built after the tabs, and its callback stores only real ids in m_save_data.
        obj = new StrengthenList2(manager, selectable, cardType, tag, selectCardList, tutorial);
        obj.setCBBaseCard(delegate(string id)
        {
            if (id != "-1")
            {
                m_save_data = id;
            }

        });
        obj.init();
    }

    public virtual void change_tag()
    {
        for (int i = 0; i < 3; i++)
        {
            // Same sequence formula as setup_obj, so a tag switch redraws the highlight without
            // rebuilding the buttons.
            short index = (short)(i * 2 + ((int)tag == i ? 43 : 44));
            m_tags[i].m_object.ChangeSeq(index);
            m_tags[i].onTouchIndex = m_tags[i].noTouchIndex = index;
            m_tags[i].m_object.Update();
        }
    }

    /// <summary>
    /// GGeneObjectInterfaceのアニメーションだけが
    /// フラグを監視してくれるので、
    /// こちらにはEndをおかずに_isInOutAnimetionEndで、
    /// isEndを返すようにしておく
    /// </summary>
    public override bool _isInOutAnimetionEnd()
    {
        bool is_end = true;
        
        // アニメーションしてない場合は、終了もたせる
        if (m_return_end_mode || m_add_scene_out_mode)
        {
            return (isEnd() == is_end);
        }
        return base._isInOutAnimetionEnd();
    }

    public override void _init()
    {
        if (g_menu)
        {
            // The menu is marked busy here and released when this object ends.
            MenuScene.m_instance.on_menu = true;
        }
    }

    public override void _main(IResInput input)
    {
        if (m_end)
        {
            return;
        }

        //-------------------------
        // GGeneObjectInterfaceのアニメーションだけが
        // フラグを監視してくれるので、
        // フラグを監視してくれない子オブジェクトのために追加
        //-------------------------
        if (isEnd())
        {
            m_end = true;
            if (g_menu)
            {
                MenuScene.m_instance.on_menu = false;
            }
            return;
        }

        //------------------------------
        // プッシュアニメ監視
        //------------------------------
        if (m_push_anim != null)
        {
            // While the push animation plays, every other update is held. When it finishes, the
            // slide-out starts.
            if (m_push_anim.isEnd())
            {
                m_push_anim = null;
                m_mode = 2;
            }
            return;
        }


        if (m_mode == 0)
        {
            // Both offsets drop by their speed each frame (720, 672, … 0), with CLAMP bounding
            // them by 720 and 0. Only x is copied to the list, while y moves just the tabs.
            m_offset.x = Common.CLAMP(720.0f, 0.0f, m_offset.x - m_speed.x);
            m_offset.y = Common.CLAMP(100.0f, 0.0f, m_offset.y - m_speed.y);
            if (obj != null)
            {
                obj.m_anim_offset.x = m_offset.x;
            }

            if (m_offset.x <= 0.0f)
            {
                m_mode = 1;
            }
            return;
        }
        else if (m_mode == 1)
        {

            // Mode 1 doesn't return after running the list, so the base animation and tab touches
            // below are handled in the same frame.
            obj.main(input);
            if (obj.m_isEnd)
            {
                m_mode = 2;
                return;
            }

        }
        else if (m_mode == 2)
        {
            // The slide-out has no early return either, so tabs can still be touched while the
            // panel leaves.
            m_offset.x = Common.CLAMP(720.0f, 0.0f, m_offset.x + m_speed.x);

            if (obj != null)
            {
                obj.m_anim_offset.x = m_offset.x;
            }

            if (m_offset.x >= 720)
            {
                m_mode = 3;
            }
        }
        else if (m_mode == 3)
        {
            m_end = true;
            // These StrengthenList2 statics are reset so the next list starts from series 0.
            StrengthenList2.m_seriesNo_unit = 0;
            StrengthenList2.m_seriesNo_chara = 0;
            StrengthenList2.m_seriesNo_ship = 0;
            // 選択した事になる
            if (m_save_data != String.Empty)
            {
                CBBaseCard(m_save_data);
            }
            _returnAnimeEndFunc();
            return;
        }

        if (LM_base != null)
        {
            LM_base.main(null);
        }

        int i;
        for (i = 0; i < 3; i++)
        {
            // Touching a tab discards the current list and its saved id and builds a new list for
            // that tag. Only one tab is handled per frame.
            if (m_tags[i].isTouchUp(input))
            {
                tag = (StrengthenList.TAG)i;
                change_tag();

                m_save_data = "-1";
                obj = new StrengthenList2(manager, selectable, cardType, (StrengthenList.TAG)i, selectCardList, tutorial);
                obj.setCBBaseCard(delegate(string id)
                {
                    if (id != "-1")
                    {
                        m_save_data = id;
                    }

                });
                obj.init();
                break;
            }
        }


    }

    public override void _draw()
    {
        if (m_end)
        {
            return;
        }

        int index;
        for (index = 0; index < 3; index++)
        {
            if (m_tags[index] != null)
            {
                // A tab's x is 15 + index*100 + offset.x. For example, tab 2 at rest sits at 215.
                m_tags[index].Pos.Set(SPEED + (index * 100) + m_offset.x, 5 + m_offset.y, 0);
                m_tags[index].draw();
                m_tags[index].draw();
            }
        }
        // ベース
        if (LM_base != null)
        {
            LM_base.pos.set(0 + m_offset.x, 0, 0);
            LM_base.draw();
        }

        // プッシュボタンアニメ
        if (m_push_anim != null)
        {
            m_push_anim.Update();
            m_push_anim.Draw();
        }

        // obj is set by setup_obj in the constructor, so it isn't null-checked here.
        obj.draw();
    }

    /// <summary>
    /// 戻りアニメーションじゃないけど、フラグONのタイミングで。
    /// </summary>
    public override void _returnAnimeStartFunc()
    {
        // endMode runs first so the list starts sliding out whenever it has already finished.
        endMode();
        base._returnAnimeStartFunc();
    }

    public override int getDrawState()
    {
        return 16;
    }

    public override void _restoreAnimeStartFunc()
    {
        base._restoreAnimeStartFunc();
    }

    public override void endFunc()
    {
        base.endFunc();
    }

    public override string getGuidanceText()
    {
        // Tag 0 is MS, and the other two tags are matched by name. Any other value gets no
        // guidance text.
        if ((int)tag == 0)
        {
            return "強化したいMSを選択してください｡";
        }
        if (tag == StrengthenList.TAG.CHARA)
        {
            return "強化したいキャラクターを選択してください｡";
        }
        if (tag == StrengthenList.TAG.WS)
        {
            return "強化したい戦艦を選択してください｡";
        }
        return string.Empty;
    }

    //
    // 終了指示
    //
    public void endMode()
    {
        // The request is ignored while the list is still running, so an unfinished list is not cut
        // short.
        if (!isEndList())
        {
            return;
        }
        m_mode = 2;
    }

    /// <summary>
    /// 終了時に利用するコールバックのセット.
    /// </summary>
    public void setCBBaseCard(CB_BaseCard call)
    {
        m_callback = call;
    }

    /// <summary>
    /// 終了コールバック
    /// </summary>
    public void CBBaseCard(string index)
    {
        if (m_callback != null)
        {
            // The current tag is sent as an int along with the id.
            m_callback((int)tag, index);
        }
    }

    public bool isEndList()
    {
        // With no list present, the list counts as ended.
        if (obj != null)
        {
            if (!obj.isListEnd())
            {
                return false;
            }
        }

        return true;
    }
}
