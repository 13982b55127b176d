/*
 * Runs a panel that slides in from the right, shows one of up to three card lists (unit, chara,
 * ship) chosen by tabs, and slides back out. createObject builds the lists, tabs and close button.
 * main is then called each frame and steps m_mode through 0 slide in, 1 run the active list, 2
 * slide out and 3 finish. Picks reported by the lists are held in the m_save_* fields and passed
 * to this object's own callbacks only after the slide-out ends. draw places every element from the
 * shared m_offset, so all motion is computed in main.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SuperLimitBreakObject
{
    /// <summary>
    /// Receives the tag and id of a chosen base card; it is fired from main's mode 3 through
    /// CBBaseCard.
    /// </summary>
    public delegate void CB_BaseCard(int tag, string index);
    /// <summary>
    /// Receives a list of material card ids; it is fired in mode 3 together with the base card
    /// callback.
    /// </summary>
    public delegate void CB_MaterialCard(List<string> indexlist);

    /// <summary>
    /// Number of frames a slide takes, since the speeds are the offsets divided by it; draw also
    /// uses it as the left margin of the tab row.
    /// </summary>
    private const int SPEED = 15;
    protected MenuScene m_manager;
    private IResTouchButton m_close = new IResTouchButton();
    public bool m_close_active;                     //閉じるボタンの活性化フラグ
    public SpriteAnimeObject m_push_anim;           //押した時のアニメ
    /// <summary>
    /// Checked when the close press animation ends: 0 starts the slide-out. main only ever sets it
    /// to 0.
    /// </summary>
    private byte m_button_action = 0;

    private Vector2 m_speed = new Vector2(0, 0);	//移動速度
    /// <summary>
    /// Distance of the panel from its resting place. It starts at (720, 100) and is 0 when the
    /// panel is fully in; only x moves on the way out.
    /// </summary>
    private Vector2 m_offset = new Vector2(0, 0);
    private bool m_end = false;
    /// <summary>
    /// 0 slide in, 1 active list runs, 2 slide out, 3 end and fire callbacks.
    /// </summary>
    private int m_mode = 0;
    private int m_save_tag = 0;
    /// <summary>
    /// Base card id saved from a list callback; string.Empty means nothing was picked, so no base
    /// callback fires.
    /// </summary>
    private string m_save_data = string.Empty;
    /// <summary>
    /// Material id list saved from a list callback; null means none, so no material callback fires.
    /// </summary>
    private List<string> m_save_data_list = null;
    /// <summary>
    /// Index of the shown list and of its tab in m_tags: 0 unit, 1 chara, 2 ship.
    /// </summary>
    public int m_category = -1;

    public IRes_AnimeObject LM_base = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/list2.bytes", new Color(1.0f, 1.0f, 1.0f, 1.0f), 0, 1.0f, true);
    private SuperLimitBreakList_unit m_mslistobj;
    private SuperLimitBreakList_chara m_charalistobj;
    private SuperLimitBreakList_ship m_shiplistobj;
    /// <summary>
    /// Holds three entries after createObject, one per category in order, with null for a category
    /// that was not built.
    /// </summary>
    private List<IResTouchButton> m_tags = new List<IResTouchButton>();
    private bool m_objActive;
    public CB_BaseCard m_callback = null;
    public CB_MaterialCard m_callback2 = null;

    /// <summary>
    /// If some list is still busy, this forces its detail views closed instead of leaving;
    /// otherwise it starts the slide-out.
    /// </summary>
    public void endMode()
    {
        if (!isEndList())
        {
            endDetaileObj();
        }
        else
        {
            m_mode = 2;
        }
    }

    public bool isEnd()
    {
        return m_end;
    }

    /// <summary>
    /// True when no built list reports that it has not ended; lists that were not built count as
    /// ended. It gates tab switching, the close button and endMode.
    /// </summary>
    public bool isEndList()
    {
        if (m_mslistobj != null && !m_mslistobj.isListEnd()) return false;
        if (m_charalistobj != null && !m_charalistobj.isListEnd()) return false;
        if (m_shiplistobj != null && !m_shiplistobj.isListEnd()) return false;
        return true;
    }

    public void endDetaileObj()
    {
        if (m_mslistobj != null && m_mslistobj.m_detaileObj != null)
        {
            m_mslistobj.m_detaileObj.exitForcing();
        }

        if (m_charalistobj != null && m_charalistobj.m_detaileObj != null)
        {
            m_charalistobj.m_detaileObj.exitForcing();
        }

        if (m_shiplistobj != null && m_shiplistobj.m_detaileObj != null)
        {
            m_shiplistobj.m_detaileObj.exitForcing();
        }
    }

    /// <summary>
    /// Builds the lists named by category (-1 for all three, or 0, 1 or 2 for one). Each list gets
    /// callbacks that store its picks in the new object. m_category becomes the first list built,
    /// so with -1 the unit list opens first.
    /// </summary>
    public static SuperLimitBreakObject createObject(MenuScene manager, Byte cardType, int tag, int targetId, string mainCardId, List<String> selectCardList, int must_level = 0, int must_num = 0, int category = -1)
    {
        SuperLimitBreakObject obj = new SuperLimitBreakObject();
        obj.m_manager = manager;
        obj.m_mode = 0;
        obj.m_category = -1;
        obj.m_save_data = string.Empty;
        if (category == -1 || category == 0)
        {
            if (obj.m_category == -1)
            {
                obj.m_category = 0;
            }

            obj.m_mslistobj = new SuperLimitBreakList_unit(manager, cardType,targetId, mainCardId, selectCardList, must_level, must_num);
            // The pick is only saved here and is passed on in mode 3 after the slide-out; an id of
            // "-1" keeps the earlier pick.
            obj.m_mslistobj.setCBBaseCard(delegate(int call_tag, string id)
            {
                if (id != "-1")
                {
                    obj.m_save_tag = call_tag;
                    obj.m_save_data = id;
                }
            });

            // A null list leaves any earlier material list in place.
            obj.m_mslistobj.setCBMaterialCard(delegate(List<string> id_list)
            {
                if (id_list != null)
                {
                    obj.m_save_data_list = id_list;
                }
            });

            obj.m_mslistobj.init();

            SpriteAnimeObject offobj = new SpriteAnimeObject();
            offobj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
            // Even sequence 44 is this tab's unselected look; the selected look is the sequence
            // one below, 43.
            offobj.ChangeSeq(44);
            IResTouchButton but = new IResTouchButton();
            but.Width = 100;
            but.Height = 40;
            but.setSpriteAnime(offobj, 0, 0, false, false);
            but.noTouchIndex = but.onTouchIndex = 44;
            but.Pos = new Vector3(15, 5, 0);
            but.m_touchSe = 1;
            obj.m_tags.Add(but);
        }
        else
        {
            // The null placeholder keeps each tab at the index equal to its category.
            obj.m_tags.Add(null);
        }

        if (category == -1 || category == 1)
        {
            if (obj.m_category == -1)
            {
                obj.m_category = 1;
            }

            obj.m_charalistobj = new SuperLimitBreakList_chara(manager, cardType, targetId, mainCardId, selectCardList, must_level, must_num);
            obj.m_charalistobj.setCBBaseCard(delegate(int call_tag, string id)
            {
                if (id != "-1")
                {
                    obj.m_save_tag = call_tag;
                    obj.m_save_data = id;
                }
            });

            obj.m_charalistobj.setCBMaterialCard(delegate(List<string> id_list)
            {
                if (id_list != null)
                {
                    obj.m_save_data_list = id_list;
                }
            });

            obj.m_charalistobj.init();

            SpriteAnimeObject offobj = new SpriteAnimeObject();
            offobj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
            offobj.ChangeSeq(46);
            IResTouchButton but = new IResTouchButton();
            but.Width = 100;
            but.Height = 40;
            but.setSpriteAnime(offobj, 0, 0, false, false);
            but.noTouchIndex = but.onTouchIndex = 46;
            // draw overwrites Pos every frame with SPEED + index * 100, so this start value only
            // lasts until the first draw.
            but.Pos = new Vector3(SPEED + (category == 1 ? 0 : obj.m_tags.Count * 100), 5, 0);
            but.m_touchSe = 1;
            obj.m_tags.Add(but);
        }
        else
        {
            obj.m_tags.Add(null);
        }

        if (category == -1 || category == 2)
        {
            if (obj.m_category == -1)
            {
                obj.m_category = 2;
            }
            obj.m_shiplistobj = new SuperLimitBreakList_ship(manager, cardType, targetId, mainCardId, selectCardList, must_level, must_num);
            obj.m_shiplistobj.setCBBaseCard(delegate(int call_tag, string id)
            {
                if (id != "-1")
                {
                    obj.m_save_tag = call_tag;
                    obj.m_save_data = id;
                }
            });

            obj.m_shiplistobj.setCBMaterialCard(delegate(List<string> id_list)
            {
                if (id_list != null)
                {
                    obj.m_save_data_list = id_list;
                }
            });

            obj.m_shiplistobj.init();

            SpriteAnimeObject offobj = new SpriteAnimeObject();
            offobj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
            offobj.ChangeSeq(48);
            IResTouchButton but = new IResTouchButton();
            but.Width = 100;
            but.Height = 40;
            but.setSpriteAnime(offobj, 0, 0, false, false);
            but.noTouchIndex = but.onTouchIndex = 48;
            but.Pos = new Vector3(SPEED + (category == 2 ? 0 : obj.m_tags.Count * 100), 5, 0);
            but.m_touchSe = 1;
            obj.m_tags.Add(but);
        }
        else
        {
            obj.m_tags.Add(null);
        }

        // m_tags holds three entries by now, so this block runs. For a category of -1, 0, 1 or 2,
        // m_category points at a built tab, which switches to its selected, odd sequence.
        if (obj.m_tags.Count > 0)
        {
            obj.m_tags[obj.m_category].m_object.ChangeSeq((short)(obj.m_tags[obj.m_category].m_object.GetSeqIndex() - 1));
            obj.m_tags[obj.m_category].onTouchIndex = obj.m_tags[obj.m_category].noTouchIndex = (short)obj.m_tags[obj.m_category].m_object.GetSeqIndex();
        }

        obj.m_offset.x = 720;
        obj.m_offset.y = 100;
        // x shrinks by 48 and y by about 6.67 per frame, so both reach 0 after 15 frames.
        obj.m_speed.x = obj.m_offset.x / SPEED;
        obj.m_speed.y = obj.m_offset.y / SPEED;

        if (obj.m_mslistobj != null)
        {
            obj.m_mslistobj.m_pos.Set(0, 0, 0);
            // The lists sit at the origin and are shifted by m_anim_offset, which main keeps equal
            // to m_offset.x.
            obj.m_mslistobj.m_anim_offset.x = obj.m_offset.x;
        }

        if (obj.m_charalistobj != null)
        {
            obj.m_charalistobj.m_pos.Set(0, 0, 0);
            obj.m_charalistobj.m_anim_offset.x = obj.m_offset.x;
        }

        if (obj.m_shiplistobj != null)
        {
            obj.m_shiplistobj.m_pos.Set(0, 0, 0);
            obj.m_shiplistobj.m_anim_offset.x = obj.m_offset.x;
        }

        SpriteAnimeObject anime = new SpriteAnimeObject();
        anime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/close.bytes");
        anime.ChangeSeq(0);
        anime.m_scale.Set(0.75f, 0.75f, 0.75f);
        obj.m_close = new IResTouchButton();
        obj.m_close.setSpriteAnime(anime, 0, 0, false, false);
        obj.m_close.noTouchIndex = 0;
        obj.m_close.onTouchIndex = 0;
        obj.m_close.m_touchSe = 4;
        obj.m_close.Width = 45;
        obj.m_close.Height = 45;
        // This is the same spot as the press animation in main; draw adds m_offset.x to it.
        obj.m_close.Pos.Set(664, 43, 0);

        obj.m_end = false;
        return obj;
    }

    /// <summary>
    /// Per-frame update. Mode 0 returns early, so tabs and the close button respond only from mode
    /// 1 on.
    /// </summary>
    public void main(IResInput input)
    {
        if (m_end) return;

        // While the close press animation exists nothing else runs. Once it ends, the slide-out
        // starts.
        if (m_push_anim != null)
        {
            if (m_push_anim.isEnd())
            {
                if (m_button_action == 0)
                {
                    m_push_anim = null;
                    m_mode = 2;
                }            
            }
            return; //ここから先は行わない
        }

        if (m_mode == 0)
        {
            // CLAMP keeps the offsets within 0 to 720 and 0 to 100, so the last step lands exactly
            // on 0.
            m_offset.x = IRes.Math.Common.CLAMP(720, 0, m_offset.x - m_speed.x);
            m_offset.y = IRes.Math.Common.CLAMP(100, 0, m_offset.y - m_speed.y);

            if (m_mslistobj != null)
                m_mslistobj.m_anim_offset.x = m_offset.x;

            if (m_charalistobj != null)
                m_charalistobj.m_anim_offset.x = m_offset.x;

            if (m_shiplistobj != null)
                m_shiplistobj.m_anim_offset.x = m_offset.x;

            if (m_offset.x <= 0)
            {
                m_mode = 1;
            }
            return;
        }
        else if (m_mode == 1)
        {
            // Only the shown list gets input. When it sets m_isEnd, the slide-out starts.
            switch (m_category)
            {
                case 0:
                    m_mslistobj.main(input);
                    if (m_mslistobj.m_isEnd)
                    {
                        m_mode = 2;
                    }
                    break;
                case 1:
                    m_charalistobj.main(input);
                    if (m_charalistobj.m_isEnd)
                    {
                        m_mode = 2;
                    }
                    break;
                case 2:
                    m_shiplistobj.main(input);
                    if (m_shiplistobj.m_isEnd)
                    {
                        m_mode = 2;
                    }
                    break;
            }
        }
        else if (m_mode == 2)
        {
            // Only x moves back out. y stays 0, so the tabs leave sideways.
            m_offset.x = IRes.Math.Common.CLAMP(720, 0, m_offset.x + m_speed.x);

            if (m_mslistobj != null)
                m_mslistobj.m_anim_offset.x = m_offset.x;

            if (m_charalistobj != null)
                m_charalistobj.m_anim_offset.x = m_offset.x;

            if (m_shiplistobj != null)
                m_shiplistobj.m_anim_offset.x = m_offset.x;

            if (m_offset.x >= 720)
            {
                m_mode = 3;
            }
        }
        else if (m_mode == 3)
        {
            // m_end is set first, so the next main and draw return at once and the callbacks below
            // fire only once.
            m_end = true;
            if (m_save_data != string.Empty)
            {
                CBBaseCard(m_save_tag, m_save_data);
            }

            if (m_save_data_list != null)
            {
                CBMaterialCard(m_save_data_list);
            }
        }

        if (LM_base != null)
            LM_base.main(null);
        // Tab switching waits until isEndList is true; touching the tab already shown does
        // nothing.
        for (int i = 0; i < m_tags.Count; i++)
        {
            if (isEndList() && m_tags[i] != null && m_tags[i].isTouchUp(input))
            {

                if (m_category != i)
                {
                    m_category = i;
                    for (int j = 0; j < m_tags.Count; j++)
                    {
                        // An odd sequence marks the selected tab, and adding one restores its
                        // unselected even sequence, e.g. 45 to 46.
                        if (m_tags[j] != null && m_tags[j].m_object.GetSeqIndex() % 2 != 0)
                        {
                            m_tags[j].m_object.ChangeSeq((short)(m_tags[j].m_object.GetSeqIndex() + 1));
                            m_tags[j].onTouchIndex = m_tags[j].noTouchIndex = (short)m_tags[j].m_object.GetSeqIndex();
                        }
                    }

                    // E.g. choosing the ship tab turns 48 into 47.
                    m_tags[m_category].m_object.ChangeSeq((short)(m_tags[m_category].m_object.GetSeqIndex() - 1));
                    m_tags[m_category].onTouchIndex = m_tags[m_category].noTouchIndex = (short)m_tags[m_category].m_object.GetSeqIndex();

                    break;
                }
            }
        }

        // The press animation is advanced and drawn in draw, and main waits for it to end before
        // sliding out.
        if (m_close_active && m_close.isTouchUp(input) && isEndList())
        {
            m_push_anim = new SpriteAnimeObject();
            m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/close.bytes");
            m_push_anim.ChangeSeq(1);
            m_push_anim.m_speed = GameParameter.button_effect_speed;
            m_push_anim.m_scale.Set(0.75f, 0.75f, 1.0f);
            m_push_anim.m_pos.Set(664, 43, 0);
            m_button_action = 0;
        }
    }

    /// <summary>
    /// Places every part from m_offset each frame, then draws only the list for m_category; any
    /// other value draws no list.
    /// </summary>
    public void draw()
    {
        if (m_end) return;

        for (int i = 0; i < m_tags.Count; i++)
        {
            if (m_tags[i] != null)
            {
                // Tab i sits at x = 15 + i * 100 plus the slide offset, e.g. tab 2 at 215 when the
                // panel is fully in.
                m_tags[i].Pos.Set(SPEED + i * 100 + m_offset.x, 5 + m_offset.y, 0);
                m_tags[i].draw();
            }
        }

        if (LM_base != null)
        {
            LM_base.pos.set(0 + m_offset.x, 0, 0);
            LM_base.draw();
        }

        if (m_close_active && m_close != null)
        {
            m_close.Pos.Set(664 + m_offset.x, 43, 0);
            m_close.draw();
        }

        if (m_push_anim != null)
        {
            // The press animation advances here rather than in main, so it ends only while draw is
            // being called.
            m_push_anim.Update();
            m_push_anim.Draw();
        }
        switch (m_category)
        {
            case 0:
                m_mslistobj.draw();
                break;
            case 1:
                m_charalistobj.draw();
                break;
            case 2:
                m_shiplistobj.draw();
                break;
            case 5:
                break;
        }
    }

    public void setCBBaseCard(CB_BaseCard call)
    {
        m_callback = call;
    }

    /// <summary>
    /// Forwards to the callback set by setCBBaseCard, if there is one; main calls it in mode 3.
    /// </summary>
    public void CBBaseCard(int tag, string index)
    {
        if (m_callback != null)
            m_callback(tag, index);
    }

    public void setCBMaterialCard(CB_MaterialCard call)
    {
        m_callback2 = call;
    }

    /// <summary>
    /// Forwards to the callback set by setCBMaterialCard, if there is one; main calls it in mode 3.
    /// </summary>
    public void CBMaterialCard(List<string> indexlist)
    {
        if (m_callback2 != null)
            m_callback2(indexlist);
    }
}
