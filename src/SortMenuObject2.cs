/*
 * Runs a slide-in popup that lets the player pick a sort order and a series logo, and in the
 * filter variant also a set of filter tabs, then reports the choice through a callback. One of the
 * two static createCheckBoxObject factories builds every widget and registers frame_main and
 * frame_draw as the content of the scrolling frame. The logo-list variants also fill the logo grid
 * through createlogoObject. After that, main advances input and the slide animation each frame,
 * and draw renders the current state. m_list_type switches between the sort grid, a two-button
 * list and the series logo list, and m_base holds the slide offset that every drawn y adds.
 * Pressing OK or close plays a button animation, fires the callback (OK only), then slides the
 * menu out and sets the flag that isEnd reports.
 */
using System;
using System.Collections.Generic;
using IRes.Math;
using static IResFontSystem;

public class SortMenuObject2
{
    /// <summary>
    /// Receives the chosen sort row (m_index) and series number (m_series) when OK closes a menu
    /// built without filter tabs.
    /// </summary>
    public delegate void Callback(int no, int series );
    /// <summary>
    /// Same arguments as Callback plus the filter menu's current filter, or null when no filter
    /// menu was created for the unit type.
    /// </summary>
    public delegate void FilterCallback(int no, int series, IFilterContent filter );
    
    /// <summary>
    /// Scrolling window whose content is hit-tested by frame_main and drawn by frame_draw. main
    /// swaps its content height between the sort grid and the logo list as the page changes.
    /// </summary>
    public IResWindowFrame              m_frame = new IResWindowFrame();
    /// <summary>
    /// Backdrop animation; draw moves it to y = m_base every frame so it slides with the rest of
    /// the menu.
    /// </summary>
    public SpriteAnimeObject            m_frame_anim = new SpriteAnimeObject();
    public SpriteAnimeObject            m_title = new SpriteAnimeObject();
    /// <summary>
    /// Holds only the sort buttons that survived the removal rules, in on-screen order.
    /// </summary>
    public List<IResTouchButton>        m_buttons = new List<IResTouchButton>();
    /// <summary>
    /// Parallel to m_buttons: entry i is the table row that button i stands for. The two lists are
    /// filled together, so they always have the same length.
    /// </summary>
    public List<int>                    m_buttons_to_index = new List<int>();
    public IResTouchButton              m_close = new IResTouchButton();
    /// <summary>
    /// Filled only by the filter factory. Tab 0 shows the sort grid, and tab n &gt; 0 hands the
    /// page to filter tab n - 1.
    /// </summary>
    public List<IResTouchButton>        m_tab_buttons = new List<IResTouchButton>();
    /// <summary>
    /// One label animation shared by all sort buttons; frame_draw stamps it once per button with
    /// the sequence and x offset taken from that button's table row.
    /// </summary>
    public SpriteAnimeObject            m_button_anim = new SpriteAnimeObject();
    public IResTouchButton              m_ok_touch = new IResTouchButton();
    public IResTouchButton              m_reset_touch = new IResTouchButton();
    /// <summary>
    /// Logo sprites keyed by series number. createlogoObject adds each key here and to m_logo_touch
    /// together, so both dictionaries hold the same keys.
    /// </summary>
    public Dictionary<int, IRes_Sprite> m_logo = new Dictionary<int, IRes_Sprite>();
    public Dictionary<int, IRes_UnityTouchState> m_logo_touch = new Dictionary<int, IRes_UnityTouchState>();
    /// <summary>
    /// Logo of the currently chosen series, shown on the sort page. It is rebuilt whenever m_series
    /// changes, from a path built from the two-digit series number.
    /// </summary>
    public IRes_Sprite                  m_logo_select;
    /// <summary>
    /// Button that opens the series logo list; it is only honoured on page 0.
    /// </summary>
    public IResTouchButton              m_series_select_anim = new IResTouchButton();
    /// <summary>
    /// Marker drawn over the logo of the committed series in the logo list.
    /// </summary>
    public SpriteAnimeObject            m_series_now_anim;
    /// <summary>
    /// Non-null only while the open-logo-list effect plays; main switches to the logo page when the
    /// effect ends and then clears this field.
    /// </summary>
    public SpriteAnimeObject            m_series_select_effect;
    /// <summary>
    /// Effect played over a tapped logo. It is drawn only while m_series_touch_flag is set.
    /// </summary>
    public SpriteAnimeObject            m_series_touch_effect;
    public SpriteAnimeObject            m_series_base_anim;
    /// <summary>
    /// Set when a logo is tapped. Cleared once m_series_touch_effect ends and the menu returns to
    /// the sort page.
    /// </summary>
    public bool                         m_series_touch_flag = false;
    /// <summary>
    /// Index 0 is the sort grid's content height and index 1 the logo list's, so main can restore
    /// either one when switching pages.
    /// </summary>
    public float[]                      m_frame_height_max = new float[2];
    /// <summary>
    /// 0 shows the sort grid in the frame; any higher value routes input and drawing to
    /// m_filter_menu instead.
    /// </summary>
    public int                          m_tab_index = 0;
    private Matrix44                    m_endMat = Matrix44.identity();
    /// <summary>
    /// Animation of a pressed OK or close button. While it is non-null, main accepts no other input
    /// and waits for it to end before finishing the menu.
    /// </summary>
    public SpriteAnimeObject            m_touch_button_anim;
    /// <summary>
    /// Marker placed over the currently chosen sort button.
    /// </summary>
    public SpriteAnimeObject            m_touch_button_anim2;
    /// <summary>
    /// Chosen sort option as a table row index, not as a button position; the two differ when rows
    /// are removed.
    /// </summary>
    public int                          m_index;
    public IRes.Math.Vector3            m_pos;
    /// <summary>
    /// Page selector: 0 is the sort grid, 1 the two-button list and 2 the series logo list. main,
    /// draw, frame_main and frame_draw all branch on it.
    /// </summary>
    public byte                         m_list_type;
    /// <summary>
    /// Chosen series number. It must be a key of m_logo once createlogoObject has run, because
    /// several lookups index m_logo with it.
    /// </summary>
    public int                          m_series;
    private enum TAGTYPE
    {
        SORT,
        FILTER,
    }
    private TAGTYPE                     m_tag;
    /// <summary>
    /// True when OK started the closing animation and false when close did. main reads it to decide
    /// whether to fire a callback.
    /// </summary>
    public bool                         m_end_mode;
    /// <summary>
    /// Top y of the grid inside the frame. createlogoObject runs last in both logo-building
    /// factories and sets it to 150, so frame_draw lays out both the sort buttons and the logos
    /// from 150.
    /// </summary>
    public float                        m_base_y = 0;
    /// <summary>
    /// Slide offset added to every drawn y. Both factories start it at 200; main lowers it to 0 to
    /// slide in and raises it back to 200 to slide out.
    /// </summary>
    private float                       m_base;
    /// <summary>
    /// Set only when the slide-out clamps m_base at 200; isEnd returns it.
    /// </summary>
    protected bool                      m_end = false;
    /// <summary>
    /// Set once the closing button animation ends. After that, main runs only the slide-out and
    /// releases the filter menu.
    /// </summary>
    public bool                         m_endProcess = false;
    /// <summary>
    /// Called on OK only when m_filter_callback is null.
    /// </summary>
    public Callback                     m_callback;
    public FilterCallback               m_filter_callback;
    private bool                        m_change_flag;
    /// <summary>
    /// Stored from the factory argument; the button-removal loops read the argument directly.
    /// </summary>
    public bool                         m_suicide_flag;
    /// <summary>
    /// Created by the filter factory only for unit types 1, 2 and 3, so it can be null. main
    /// destroys it and clears the field once m_endProcess is set.
    /// </summary>
    private FilterMenuObject            m_filter_menu;

    int         enter = 0;
    /// <summary>
    /// Each row is one sort option: column 0 is the label sequence drawn over its button, and
    /// column 1 is the x offset added to the button's left edge. The row index is the sort number
    /// handed to the callbacks. Both factories copy the row count, 20, into m_unit_sort_tag.
    /// </summary>
    public static short[,] sortType1animNo = new short[,]{
        {65,20},
        {66,20},
        {31,20},
        {32,20},
        {33,20},
        {34,20},

        {35,30},
        {36,30},
        {37,10},
        {38,10},
        {39,25},
        {40,25},

        {75,10},
        {76,10},
        {73,22},
        {74,22},
        {77,20},
        {78,20},
        {79,10},
        {80,10},
    };

    /// <summary>
    /// Rows of sortType1animNo left out of the grid when unit_type is 1. The next two arrays serve
    /// unit_type 2 and 3; any other unit_type keeps the -1 placeholder, which matches no row.
    /// </summary>
    public static short[] removebutton_MS = { 14, 15 };
    public static short[] removebutton_CHARA = { 12, 13, 16, 17 };
    public static short[] removebutton_SHIP = { 12, 13, 14, 15 };

    /// <summary>
    /// Overwritten by both factories with the row count of sortType1animNo.
    /// </summary>
    public static int m_unit_sort_tag = 20;

    /// <summary>
    /// Rows 16 to 19 are the ones this test marks. Both factories drop them from the grid unless
    /// suicide_flag is true, whatever unit_type is.
    /// </summary>
    public static bool checkRaidBossSort( int no )
    {
        if ( no == 16 || no == 17 || no == 18 || no == 19 )
        {
            return true;
        }
    
        return false;
    }


    /// <summary>
    /// The two options of page 1, in the same {sequence, x offset} layout as sortType1animNo. Page
    /// 1 buttons map one-to-one onto these rows.
    /// </summary>
    public static short[,] sortType2animNo = new short[,]{
        {36,50},
        {37,50},
    };

    public static short[] sortType2animNo_ver2 = 
    {
        41,
        42,
    };

    public void update()
    {

    }

    /// <summary>
    /// Ignores its argument and forwards to update, which has an empty body, so all per-frame work
    /// happens in main and draw.
    /// </summary>
    public void updateAnim(IResAnimetionObject anim)
    {
        update();
    }

    /// <summary>
    /// Returns the chosen series to 0 and rebuilds the selected-logo sprite as logo_00, at the same
    /// spot the filter factory and frame_main use.
    /// </summary>
    public void ResetSeries()
    {
        m_series = 0;
        string number = string.Format( "{0:00}", m_series );
    
        m_logo_select = new IRes_Sprite(new Vector3(330 + 110f, 65, 0), new Vector3(0.8f, 0.8f, 1), 0, "tex/logo/logo_" + number + ".png", 216, 96, new UnityEngine.Color(1, 1, 1, 1), new UnityEngine.Vector2(108, 48), new UnityEngine.Vector2(0, 0), new UnityEngine.Vector2(1, 1), true);

        // The touch effect moves onto logo 0, which createlogoObject always adds, so this lookup
        // finds its key once the logos exist.
        if ( m_series_touch_effect != null ) {
            m_series_touch_effect.m_pos = new UnityEngine.Vector3(m_logo[m_series].pos.x - 92, m_logo[m_series].pos.y - 42, 0);
        }
    }

    /// <summary>
    /// Advances the menu by one frame. Tab switching on page 0 runs first, then the filter menu is
    /// released if closing has begun. After that exactly one branch runs: finishing the OK/close
    /// animation, finishing the open-logo-list effect, slide-in or live input, or slide-out.
    /// </summary>
    public void main(IResInput input)
    {
        if(m_list_type==0)
        {
            for( int i = 0; i < m_tab_buttons.Count; i++ )
            {
                // Only a touch-up on a tab other than the current one switches pages; the break
                // below limits it to one switch per frame.
                if ( m_tab_buttons[i] != null && m_tab_buttons[i].isTouchUp(input) && m_tab_index != i) {
                    m_tab_index = i;
                    // Filter tab n takes filter page n - 1. Tab 0 restores the sort grid's content
                    // height, because the logo page may have replaced it.
                    if ( m_tab_index > 0 )
                    {
                        m_filter_menu.setTab(m_tab_index-1);
                    }
                    else
                    {
                        m_frame.setWindowSize(670, 530-250, 670, m_frame_height_max[0]);
                    }
                    // Starts the new page scrolled to the top.
                    m_frame.m_scroll.y = 0;
                    
                    // Each tab's idle look is the even sequence it was created with, and its
                    // active look is one below. Every tab showing an odd sequence is moved up by
                    // one, then the chosen tab is moved down by one. Example: going from tab 0
                    // (seq 1) to tab 1 (seq 4) leaves them at 2 and 3.
                    for ( int j = 0; j < m_tab_buttons.Count; j++ )
                    {
                        if ( m_tab_buttons[j] != null )
                        {
                            if ( m_tab_buttons[j].m_object.GetSeqIndex() % 2 != 0 )
                            {
                                m_tab_buttons[j].m_object.ChangeSeq((short)(m_tab_buttons[j].m_object.GetSeqIndex() + 1));
                                // Touched and untouched indices get the same sequence, so pressing
                                // a tab does not change its look.
                                m_tab_buttons[j].noTouchIndex = (short)m_tab_buttons[j].m_object.GetSeqIndex();
                                m_tab_buttons[j].onTouchIndex = (short)m_tab_buttons[j].m_object.GetSeqIndex();
                            }
                        }
                    }
                    
                    m_tab_buttons[m_tab_index].m_object.ChangeSeq((short)(m_tab_buttons[m_tab_index].m_object.GetSeqIndex() - 1));
                    m_tab_buttons[m_tab_index].noTouchIndex = (short)m_tab_buttons[m_tab_index].m_object.GetSeqIndex();
                    m_tab_buttons[m_tab_index].onTouchIndex = (short)m_tab_buttons[m_tab_index].m_object.GetSeqIndex();
                    
                    break;
                }
            }
        }
        // The filter menu is released on the frame after m_endProcess is set. The filter callback
        // runs before the flag is set, so getFilter is read while the menu still exists.
        if(m_filter_menu!=null)
        {
            if(m_endProcess)
            {
                m_filter_menu.destroyObject();
                m_filter_menu=null;
            }
        }

        //アニメーション中
        if(m_touch_button_anim!=null)
        {
            // The pressed-button animation has finished, so the menu acts on which button started
            // it.
            if(m_touch_button_anim.isEnd()==true)
            {
                m_touch_button_anim = null;
                //ok押されたら終了
                if(m_list_type==2)
                {
                    // On page 2 this does not close the menu. It returns to the sort grid and
                    // exits early without setting m_endProcess, so the menu stays open.
                    m_list_type = 0;
                    m_frame.setWindowSize( 670, 530 - 250, 670, m_frame_height_max[0] );
                    m_frame.m_scroll = new Vector3(0, 0, 0);
                    return;
                }
                else if(m_end_mode==true)
                {
                    // The filter callback takes precedence when present. Otherwise m_callback is
                    // invoked, so a menu from the first factory needs a non-null Callback to close
                    // with OK.
                    if( m_filter_callback != null ) {
                        m_filter_callback( m_index, m_series, m_filter_menu != null ? m_filter_menu.getFilter() : null );
                    }
                    else {
                        m_callback( m_index, m_series );
                    }
                }
                // Both OK and close end up here; from the next frame the slide-out branch runs.
                m_endProcess = true;
            }
        }
        else if ( m_series_select_effect != null && m_list_type == 0)
        {
            // Reached only while no button animation plays and page 0 is shown. When the
            // open-logo-list effect ends, the frame switches to the logo list's height from
            // m_frame_height_max[1].
            if ( m_series_select_effect.isEnd() )
            {
                m_series_select_effect = null;
                m_list_type = 2;
                m_frame.setWindowSize(670, 530 - 250, 670, m_frame_height_max[1]);
                m_frame.m_scroll = new IRes.Math.Vector3(0, 0, 0);
            }
        }
        else if(m_endProcess==false)
        {
            // Slide-in. With move_speed 1 the offset steps 200, 160, 120, 80, 40, 0, so input is
            // accepted after five frames. With 1.5 it steps 200, 140, 80, 20, and then -40 is
            // clamped to 0.
            if(m_base>0)
            {
                // m_base equals 200 only on the first slide-in frame, so the sound plays once.
                // Later frames at 200 occur only in the slide-out branch, which plays nothing.
                if ( m_base == 200 && IResSceneManager.m_soundManager != null )
                {
                    IResSceneManager.m_soundManager.playSe( GameParameter.createSePath( 2 ), 0 );
                }
                m_base -= 40 * GameParameter.move_speed;
                if(m_base<0)
                {
                    m_base = 0;
                }
            }
            else
            {
                //選択可能
                //選択処理
                if ( m_tab_index > 0 )
                {
                    // On filter tabs the filter menu gets the current offset and all content
                    // input. On tab 0 the frame gets it; frame_main and frame_draw were registered
                    // with the frame through IResCallBackObject in the factories.
                    if ( m_filter_menu != null ) {
                        m_filter_menu.setBasePos(m_base);
                        m_filter_menu.main(input);
                    }
                }
                else
                {
                    m_frame.main(input);
                }
                {
                    //閉じるボタンが押されていたら終了
                    if(m_list_type==1 && m_close.isTouchUp(input))
                    {
                        // Close exists only on page 1. Its press animation is placed where draw
                        // puts the close button, and m_end_mode stays false, so no callback fires.
                        m_touch_button_anim = new SpriteAnimeObject();
                        m_touch_button_anim.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/close.bytes");
                        m_touch_button_anim.ChangeSeq(1);
                        m_touch_button_anim.m_speed = GameParameter.button_effect_speed;
                        m_touch_button_anim.m_scale.Set( 0.75f, 0.75f, 0.75f );
                        m_touch_button_anim.m_pos.Set( 547, 133+m_base, 0 );
                        m_end_mode = false;
                    }

                    //OKボタンが押されていたら　抜ける
                    if(m_ok_touch.isTouchUp(input)==true && m_list_type!=2)
                    {
                        // OK is honoured on pages 0 and 1 and ignored on the logo page. The press
                        // animation takes the OK button's draw position for the current page: y
                        // 380 on page 0 and y 261 on page 1, plus the offset.
                        m_touch_button_anim = new SpriteAnimeObject();
                        m_touch_button_anim.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/option2.bytes");
                        m_touch_button_anim.ChangeSeq(42);
                        m_touch_button_anim.m_speed = GameParameter.button_effect_speed;
                        m_touch_button_anim.m_scale.Set(1.0f, 1.0f, 1.0f);
                        if(m_list_type==0 || m_list_type==2)
                        {
                            m_touch_button_anim.m_pos.Set( 276.5f, 380+m_base, 0 );
                        }
                        else if(m_list_type==1)
                        {
                            m_touch_button_anim.m_pos.Set( 276.5f, 261+m_base, 0 );
                        }
                        // Makes the end branch above fire a callback once the animation finishes.
                        m_end_mode = true;
                    }

                    //リセットボタン　絞り込みの初期化
                    if ( m_reset_touch.isTouchUp(input) && m_list_type == 0 )
                    {
                        // Reset works only on page 0 and first asks for confirmation. The first
                        // callback resets the series to 0 and clears the filter menu; the second
                        // does nothing.
                        CautionObjectYesNo.createAddObject(new CautionObjectYesNo.CallBack(() => {

                                ResetSeries();
                                if ( m_filter_menu != null ) {
                                    m_filter_menu.FilterReset();
                                }

                            }), new CautionObjectYesNo.CallBack(() => {
                            }), new IResStringData[] { IResStringData.createObject("絞り込みの初期化を行いますか？", 1f, UnityEngine.Color.white) });
                    }
                }
            }
        }
        else 
        {
            // Slide-out mirrors the slide-in. m_end is set only on the frame that clamps the
            // offset at 200, and that frame ends the menu.
            if(m_base<200)
            {
                m_base += 40 * GameParameter.move_speed;
                if(m_base>=200)
                {
                    m_base=200;
                    m_end = true;
                }
            }
        }
    }

    /// <summary>
    /// True only after the slide-out has finished.
    /// </summary>
    public bool isEnd()
    {
        return m_end;
    }
    
    /// <summary>
    /// Draws one frame. Every position is set here again from m_base, so the whole menu slides
    /// together, and positions set in the factories are replaced on the first draw.
    /// </summary>
    public void draw()
    {
        if(m_frame_anim!=null)
        {
            // The backdrop is drawn first, so everything else appears over it.
            m_frame_anim.m_pos = new UnityEngine.Vector3(0, m_base, 0);
            m_frame_anim.Update();
            m_frame_anim.Draw();
        }

        // Pages 0 and 2 share the full-width layout with tabs. Page 1 uses the smaller window in
        // the branch below.
        if(m_list_type==0 || m_list_type==2)
        {

            if ( m_tab_buttons != null )
            {
                for( int i = 0; i < m_tab_buttons.Count; i++ )
                {
                    if ( m_tab_buttons[i] != null )
                    {
                        // Tabs sit 100 pixels apart along the top: x 15, 115, 215 and 315 for four
                        // tabs.
                        m_tab_buttons[i].Pos.Set(15 + i * 100, 15 + m_base, 0 );
                        m_tab_buttons[i].draw();
                    }
                }
            }

            // On filter tabs the filter menu draws in place of the frame and title.
            if ( m_tab_index > 0 )
            {
                if ( m_filter_menu != null ) {
                    m_filter_menu.draw();
                }
            }
            else
            {
                // The frame is drawn at y 90 below the tabs, and frame_draw renders its content.
                m_frame.m_pos = new IRes.Math.Vector3(15, 90 + m_base, 0);
                m_frame.draw();
                if ( m_title != null )
                {
                    m_title.m_pos = new UnityEngine.Vector3(35, 65 + m_base, 0);
                    m_title.Update();
                    m_title.Draw();
                }
            }

            // OK and reset are hidden on the logo page, matching main, which ignores OK there.
            if(m_list_type!=2)
            {
                if(m_ok_touch!=null)
                {
                    m_ok_touch.Pos.Set(276.5f, 380+m_base, 0 );
                    m_ok_touch.draw();
                }
                if ( m_reset_touch != null )
                {
                    m_reset_touch.Pos.Set( 590, 385+m_base, 0 );
                    m_reset_touch.draw();
                }
            }
        }
        else if(m_list_type==1)
        {
            // Page 1 draws its frame further in, at (150, 170), with close and OK laid out around
            // it.
            m_frame.m_pos = new IRes.Math.Vector3(150, 170+m_base, 0);
            m_frame.draw();
            if ( m_title != null )
            {
                m_title.m_pos = new UnityEngine.Vector3(162, 140+m_base, 0);
                m_title.Update();
                m_title.Draw();
            }
            if(m_close!=null)
            {
                m_close.Pos.Set(547, 133+m_base, 0 );
                m_close.draw();
            }
            if(m_ok_touch!=null)
            {
                m_ok_touch.Pos.Set(276.5f, 261+m_base, 0 );
                m_ok_touch.draw();
            }
        }
        //touch演出
        if(m_touch_button_anim!=null)
        {
            // The pressed-button animation is drawn last, so it appears over the button it
            // replaces.
            m_touch_button_anim.Update();
            m_touch_button_anim.Draw();
        }
    }

    /// <summary>
    /// Handles input for the frame content and always returns 0; it does nothing while a filter tab
    /// is shown. On page 2 a tap picks a logo, and when the tap effect ends the choice is committed
    /// and page 0 returns. On pages 0 and 1 a tap either opens the logo list or picks a sort
    /// button.
    /// </summary>
    private int frame_main( IResInput input )
    {
        if ( m_tab_index != 0 )
        {
            return 0;
        }
        {
            if(m_list_type == 2)
            {
                //寸劇パーツタッチ
                if ( m_series_touch_flag )
                {
                    // m_series was already changed at tap time. This branch waits for the tap
                    // effect to finish before leaving the logo page and restoring the sort grid's
                    // height.
                    if (m_series_touch_effect.isEnd() == true)
                    {
                        m_list_type = 0;
                        m_frame.setWindowSize(670, 530 - 250, 670, m_frame_height_max[0]);
                        m_frame.m_scroll = new IRes.Math.Vector3(0, 0, 0);
                        IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);

                        if ( m_series_now_anim != null ) {
                            // The current-series marker moves onto the chosen logo, using the same
                            // offset as in createlogoObject.
                            m_series_now_anim.m_pos = new UnityEngine.Vector3(m_logo[m_series].pos.x - 92, m_logo[m_series].pos.y - 42, 0);
                        }
                        m_series_touch_flag = false;
                        // Puts the effect back on the sequence it was created with, ready for the
                        // next tap.
                        m_series_touch_effect.ChangeSeq(88);
                    }
                }
                else
                {
                    // There is no break. If several regions report a touch-up in the same frame,
                    // the last one enumerated sets m_series.
                    foreach ( KeyValuePair<int, IRes_UnityTouchState> p in m_logo_touch )
                    {
                        if ( 
                                p.Value.isTouchUp( input ) 
                            )
                        {
                            m_series = p.Key;
                            // Formats the key with at least two digits: series 7 gives "07" and
                            // the path tex/logo/logo_07.png.
                            string number = string.Format( "{0:00}", m_series );
                            m_logo_select = new IRes_Sprite(new Vector3(330+110, 65, 0), new Vector3(0.8f, 0.8f, 1), 0, "tex/logo/logo_" + number + ".png", 216, 96, new UnityEngine.Color(1, 1, 1, 1), new UnityEngine.Vector2(108, 48), new UnityEngine.Vector2(0, 0), new UnityEngine.Vector2(1, 1), true);
                            
                            m_series_touch_flag = true;
                            // The tap effect is placed over the tapped logo, offset 92 left and 42
                            // up from the logo's position.
                            if ( m_series_touch_effect != null ) {
                                m_series_touch_effect.m_pos = new UnityEngine.Vector3(m_logo[m_series].pos.x - 92, m_logo[m_series].pos.y - 42, 0);
                            }
                        }
                    }
                }
            }
            else
            {
                // The logo list opens only from page 0. This starts the effect, and main switches
                // to page 2 when it ends.
                if ( m_series_select_anim.isTouchUp(input) && m_list_type == 0)
                {
                    m_series_select_effect = new SpriteAnimeObject();
                    m_series_select_effect.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes" );
                    m_series_select_effect.ChangeSeq(83);
                    m_series_select_effect.m_speed  = GameParameter.button_effect_speed;
                    m_series_select_effect.m_pos.Set(160, 30, 0);
                }
                else
                {
                    // The first button touched wins because of the break. m_index stores the table
                    // row, not the button position. Example with unit_type 1 and suicide_flag
                    // true: rows 14 and 15 are dropped, so button 14 sets m_index to 16.
                    for(int i=0;i<m_buttons.Count;i++)
                    {
                        if(m_buttons[i].isTouchUp(input)==true)
                        {
                            // The marker jumps to the button's position as last set by frame_draw.
                            m_touch_button_anim2.m_pos.Set(m_buttons[i].Pos.x, m_buttons[i].Pos.y, 0);
                            m_index = m_buttons_to_index[i];
                            break;
                        }
                    }
                }
            }
        }
        return 0;
    }
    
    /// <summary>
    /// Draws the frame content for tab 0 and nothing on filter tabs. Every position is recomputed
    /// from m_base_y on each call.
    /// </summary>
    private void frame_draw( Vector3 scroll )
    {
        if ( m_tab_index != 0 )
        {
            return;
        }
        {
            // The logo page is drawn only when logos exist. It returns early, so the sort-button
            // marker is not drawn on this page.
            if(m_list_type == 2 && m_logo.Count > 0)
            {
                if(m_series_base_anim!=null)
                {
                    // Logo 0's backing is drawn at (248, 9), where createlogoObject placed logo
                    // 0's touch region.
                    m_series_base_anim.m_pos.Set(248, 9, 0 );
                    if(m_series_base_anim!=null)
                    {
                        m_series_base_anim.Update();
                        m_series_base_anim.Draw();
                    }
                }
                // Counts only logos other than 0, matching the slot counter createlogoObject used
                // when placing the touch regions.
                int i = 0;
                foreach ( KeyValuePair<int, IRes_Sprite> p in m_logo )
                {
                    if ( p.Key == 0 )
                    {
                        // Logo 0 sits alone above the grid at (340, 50).
                        p.Value.pos.set(340, 50, 0);
                        p.Value.main( null );
                        p.Value.draw();
                    }
                    else
                    {
                        if(m_series_base_anim!=null)
                        {
                            // The grid has two columns 200 apart and rows 100 apart, and each
                            // backing is drawn 92 left and 41 up of its logo. Example with
                            // m_base_y 150: slot 3 puts the logo at (440, 250) and its backing at
                            // (348, 209).
                            m_series_base_anim.m_pos.Set((240 + 200 * (i % 2)) - 92, m_base_y + 100 * (i / 2) - 41f, 0);
                            m_series_base_anim.Update();
                            m_series_base_anim.Draw();
                        }

                        p.Value.pos.set((240 + 200 * (i % 2)), m_base_y + 100 * (i / 2), 0);
                        p.Value.main( null );
                        p.Value.draw();
                        i++;
                    }
                }

                // The current-series marker and the tap effect are drawn over the logos.
                if (m_series_now_anim != null)
                {
                    m_series_now_anim.Update();
                    m_series_now_anim.Draw();
                }

                if ( m_series_touch_flag )
                {
                    if ( m_series_touch_effect != null )
                    {
                        m_series_touch_effect.Update();
                        m_series_touch_effect.Draw();
                    }
                }
                return;
            }
            else if(m_list_type==0)
            {
                // The sort grid has three columns 188 apart and rows 70 apart. Each label comes
                // from the button's table row, shifted by that row's x offset and 13 down.
                // Example: button 4 on row 4 ({33, 20}) sits at (258, m_base_y + 70), and its
                // label uses sequence 33 at x 278.
                for(int i=0;i<m_buttons.Count;i++)
                {
                    m_buttons[i].Pos.Set(70 + 188 * (i % 3), m_base_y + 70 * (i / 3), 0);
                    m_buttons[i].draw();
                    
                    m_button_anim.drawSetSequenceAndTime(SortMenuObject2.sortType1animNo[m_buttons_to_index[i],0], 0, IRes.Math.Matrix44.createTranslate((70 + 188 * (i % 3) + SortMenuObject2.sortType1animNo[m_buttons_to_index[i],1]), m_base_y + 70 * (i / 3) + 13, 0));
                }

                // The selected-logo panel above the grid: a backing at (348, 24), the current
                // logo, the button that opens the logo list, and that button's effect while it
                // plays.
                if(m_series_base_anim!=null)
                {
                    m_series_base_anim.m_pos.Set( 348, 24, 0 );
                    m_series_base_anim.Update();
                    m_series_base_anim.Draw();
                }

                if(m_logo_select!=null)
                {
                    m_logo_select.draw();
                }
                //寸劇シリーズ選択ボタン
                if( m_series_select_anim != null ) {
                    m_series_select_anim.draw();
                }

                if ( m_series_select_effect != null )
                {
                    m_series_select_effect.Update();
                    m_series_select_effect.Draw();
                }
            }
            else if(m_list_type == 1)
            {
                // Page 1 uses the button position i directly as the row, because its buttons map
                // one-to-one onto sortType2animNo.
                for(int i=0;i<m_buttons.Count;i++)
                {
                    m_buttons[i].Pos.Set(30 + 200 * (i % 2), m_base_y + 100 * (i / 2), 0);
                    m_buttons[i].draw();
                    
                    int anime_index = SortMenuObject2.sortType2animNo[i, 0];
                    
                    m_button_anim.drawSetSequenceAndTime((short)anime_index, 0, IRes.Math.Matrix44.createTranslate((30 + 200 * (i % 2) + SortMenuObject2.sortType2animNo[i, 1]), m_base_y + 100 * (i / 2) + 13, 0));
                }
            }

            //touch演出
            if(m_touch_button_anim2!=null)
            {
                // The selected-button marker is drawn over the grid.
                m_touch_button_anim2.Update();
                m_touch_button_anim2.Draw();
            }
        }
    }

    /// <summary>
    /// Parsed series list shared by every instance and by getSeriesName. It is loaded on first use
    /// and kept afterwards.
    /// </summary>
    public static IResXmlReader.ReadData m_data = null;

    /// <summary>
    /// Builds the logo page: logo 0 on top, then each listed series from 1 to 89 except 63 in a
    /// two-column grid, and 63 last. It also sets m_base_y to 150, stores the page height and
    /// places the current-series marker. Dictionary.Add throws on a duplicate key, so this can run
    /// only once per instance.
    /// </summary>
    public void createlogoObject( ) {
        if ( m_data == null ) {
            m_data = IResXmlReader.loadGetDataList(GameResourcesRoot.DATA_BASE_PATH + "SeriesList.xml", false );
        }
        
        m_base_y = 150;

        int i = 0;
        string number = string.Format( "{0:00}", 0 );
        IRes_Sprite sp = new IRes_Sprite(new Vector3( 340, 50, 0 ), new Vector3(0.8f, 0.8f, 1), 0, "tex/logo/logo_" + number + ".png", 216, 96, new UnityEngine.Color(1, 1, 1, 1), new UnityEngine.Vector2(108, 48), new UnityEngine.Vector2(0, 0), new UnityEngine.Vector2(1,1), true );
        //ロゴのタッチ領域
        IRes_UnityTouchState t_sp = new IRes_UnityTouchState(new Vector3(248, 9, 0), new Vector3(1, 1, 1), 0, new UnityEngine.Vector2(92f, 41f), -1,
                                            new UnityEngine.Vector2[] { new UnityEngine.Vector2(0, 0), new UnityEngine.Vector2(184, 0), new UnityEngine.Vector2(184, 82), new UnityEngine.Vector2(0, 82) });
        // Logo 0's touch region is a 184 by 82 box with pivot (92, 41) at (248, 9), the spot where
        // frame_draw draws its backing.
        m_logo.Add(0, sp);
        m_logo_touch.Add(0, t_sp);
        // i counts only accepted series, so the grid has no gaps. Example: if only IDs 1, 2 and 5
        // have entries, they take slots 0, 1 and 2 at (240, 150), (440, 150) and (240, 250).
        for( int j = 1; j < 100; j++ ) {
            //リスト列挙
            if ( j == 63 || j >= 90 )
            {
                continue;
            }

            // A null name means the series is not listed, and it gets no logo.
            String nameID = m_data.getData( "SL/ID" + j );

            if ( nameID == null ) {
                continue;
            }

            number = string.Format( "{0:00}", j );
            // The logo and its touch region use the same slot formula as frame_draw, with the
            // region 92 left and 41 up of the logo, so taps line up with the drawn logos.
            sp = new IRes_Sprite(new Vector3((240 + 200 * (i % 2)), m_base_y + 100 * (i / 2), 0), new Vector3(0.8f, 0.8f, 1), 0, "tex/logo/logo_" + number + ".png", 216, 96, new UnityEngine.Color(1, 1, 1, 1), new UnityEngine.Vector2(108, 48), new UnityEngine.Vector2(0, 0), new UnityEngine.Vector2(1,1), true );
            //ロゴのタッチ領域
            t_sp = new IRes_UnityTouchState(new Vector3(0 + 240 + 200 * (i % 2) - 92, m_base_y + 100 * (i / 2) - 41, 0), new Vector3(1, 1, 1), 0, new UnityEngine.Vector2(92, 41), -1,
                                                new UnityEngine.Vector2[] { new UnityEngine.Vector2(0, 0), new UnityEngine.Vector2(184, 0), new UnityEngine.Vector2(184, 82), new UnityEngine.Vector2(0, 82) });
            m_logo.Add(j, sp);
            m_logo_touch.Add(j, t_sp);
            i++;
        }
        
        //63を一番下にするため
        number = string.Format( "{0:00}", 63 );
        // Series 63 is added after the loop in the next free slot, so it always comes last. It
        // does not need a name entry in the data.
        sp = new IRes_Sprite(new Vector3((240 + 200 * (i % 2)), m_base_y + 100 * (i / 2), 0), new Vector3(0.8f, 0.8f, 1), 0, "tex/logo/logo_" + number + ".png", 216, 96, new UnityEngine.Color(1, 1, 1, 1), new UnityEngine.Vector2(108, 48), new UnityEngine.Vector2(0, 0), new UnityEngine.Vector2(1,1), true );
        //ロゴのタッチ領域
        t_sp = new IRes_UnityTouchState(new Vector3(0 + 240 + 200 * (i % 2) - 92, m_base_y + 100 * (i / 2) - 41, 0), new Vector3(1, 1, 1), 0, new UnityEngine.Vector2(92, 41), -1,
                                            new UnityEngine.Vector2[] { new UnityEngine.Vector2(0, 0), new UnityEngine.Vector2(184, 0), new UnityEngine.Vector2(184, 82), new UnityEngine.Vector2(0, 82) });
        m_logo.Add(63, sp);
        m_logo_touch.Add(63, t_sp);

        // Rows are counted without logo 0: ceil((count - 1) / 2), giving a height of rows * 100 +
        // 100. Example: 12 logos leave 11 in the grid, which makes 6 rows and a height of 700.
        int a = ((m_logo.Count-1) % 2 == 0) ? (m_logo.Count-1) / 2 : (m_logo.Count-1) / 2 + 1;
        m_frame_height_max[1] = a * 100 + 100;

        //いまどれを選択中？
        m_series_now_anim = new SpriteAnimeObject();
        m_series_now_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes" );
        m_series_now_anim.ChangeSeq(86);
        // m_series must be one of the keys added above, or the dictionary indexer throws
        // KeyNotFoundException.
        m_series_now_anim.m_pos = new UnityEngine.Vector3(m_logo[m_series].pos.x - 92, m_logo[m_series].pos.y - 42, 0);
    }


    //設定したナンバーの名前を貰う関数
    public static string getSeriesName( int id ) {
        // Loads the list lazily in the same way as createlogoObject, so names can be read before
        // any menu exists.
        if ( m_data == null ) {
            m_data = IResXmlReader.loadGetDataList(GameResourcesRoot.DATA_BASE_PATH + "SeriesList.xml", false );
        }
        // Looks up the same key that createlogoObject checks for null to decide whether a series
        // is listed.
        return m_data.getData( "SL/ID" + id );
    }

    /// <summary>
    /// Builds a menu without filter tabs. list_type 0 builds the sort grid and logo list, and
    /// list_type 1 builds the two-button list. Any other list_type leaves only the default widgets.
    /// m_base starts at 200, so the first main calls slide the menu in.
    /// </summary>
    public static SortMenuObject2 createCheckBoxObject(int start_index, int start_series, Callback call, byte list_type, int unit_type, bool suicide_flag)
    {
        SortMenuObject2 out_menu = new SortMenuObject2();

        out_menu.m_index = start_index;
        out_menu.m_series = start_series;
        out_menu.m_callback = call;
        out_menu.m_base = 200;
        out_menu.m_list_type = list_type;
        out_menu.m_suicide_flag = suicide_flag;

        // Every menu sets this shared static, so it always holds the table's row count.
        SortMenuObject2.m_unit_sort_tag = SortMenuObject2.sortType1animNo.GetLength(0);

        //ソートボタン
        if(list_type==0)
        {
            // Iterates all 20 table rows and creates a button for each row not excluded.
            int i = 0;
            i = SortMenuObject2.sortType1animNo.GetLength(0);


            out_menu.m_base_y = 120;


            short[] remove_list = { -1 };
            int icount = 0;
            if ( unit_type == 1 ) {
                remove_list = removebutton_MS;
            } else if ( unit_type == 2 ) {
                remove_list = removebutton_CHARA;
            } else if ( unit_type == 3 ) {
                remove_list = removebutton_SHIP;
            }

            for( int j = 0; j < i; j++ ) {
                
                bool isremove = false;
                //いらないボタンを排除
                for( int k = 0; k < remove_list.Length; k++ ) {
                    // A row is excluded when the unit type's list contains it.
                    if ( j == remove_list[k] ) {
                        isremove = true;
                    }
                }
				
				// Rows 16 to 19 are also excluded unless suicide_flag is true.
				if(suicide_flag==false && checkRaidBossSort( j )==true)
				{
					isremove = true;
				}

                if ( isremove ) {
                    continue;
                }
                
                SpriteAnimeObject object_anim = new SpriteAnimeObject();
                object_anim.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
                object_anim.ChangeSeq(63);
            
                IResTouchButton button_temp = new IResTouchButton();
                button_temp.setSpriteAnime(object_anim, 0, 0, false, false);
                button_temp.noTouchIndex = 63;
                button_temp.onTouchIndex = 63;
                button_temp.m_touchSe = 4;
                button_temp.Width = 158;
                button_temp.Height = 50;
                // This two-column position applies only until the first frame_draw, which moves
                // page 0 buttons into three columns.
                button_temp.Pos.Set(30 + 200 * (icount % 2), out_menu.m_base_y + 100 * (icount / 2), 0);
                out_menu.m_buttons.Add(button_temp);
                // Records which table row this button represents, so m_buttons and
                // m_buttons_to_index stay index-aligned.
                out_menu.m_buttons_to_index.Add(j);
                icount++;
            }
            
            out_menu.m_button_anim = new SpriteAnimeObject();
            out_menu.m_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
            out_menu.m_button_anim.ChangeSeq( 31 );
            out_menu.m_button_anim.m_pos = new UnityEngine.Vector3(0, 0+out_menu.m_base, 0);
            
            out_menu.m_frame_anim = new SpriteAnimeObject();
            out_menu.m_frame_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
            out_menu.m_frame_anim.ChangeSeq(4);
            out_menu.m_frame_anim.m_pos = new UnityEngine.Vector3(0, 137+out_menu.m_base, 0);

            out_menu.m_title = new SpriteAnimeObject();
            out_menu.m_title.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes" );
            out_menu.m_title.ChangeSeq(24);
            out_menu.m_title.m_pos = new UnityEngine.Vector3(160, 50+out_menu.m_base, 0);

            // Rows here are ceil(count / 2) with a height of rows * 100 + 100. Example: unit_type
            // 0 with suicide_flag false keeps 16 buttons, which makes 8 rows and a height of 900.
            // The visible window is 420 by 280.
            int a = (out_menu.m_buttons.Count % 2 == 0) ? out_menu.m_buttons.Count/2 : out_menu.m_buttons.Count/2+1;
            out_menu.m_frame_height_max[0] = a * 100 + 100;
            out_menu.m_frame.setWindowSize( 420, 280, 420, a * 100 + 100 );

            // Alpha 0 makes the frame itself invisible, so only its content and scroll bar are
            // drawn.
            out_menu.m_frame.m_frameColor = new UnityEngine.Color(1,1,1,0);
            out_menu.m_frame.m_pos = new IRes.Math.Vector3(150,90+out_menu.m_base,0);
            out_menu.m_frame.drawScrollBerHeight = true;
            out_menu.m_frame.drawScrollBerWidth = false;
            // Registers this menu's frame_main and frame_draw as the frame's content callbacks.
            out_menu.m_frame.addObject( new IResCallBackObject( out_menu.frame_main, out_menu.frame_draw ) );

            SpriteAnimeObject anim = new SpriteAnimeObject();
            anim.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/close.bytes" );
            anim.ChangeSeq(0);
            anim.m_scale.Set( 0.75f, 0.75f, 0.75f );

            out_menu.m_close = new IResTouchButton();
            out_menu.m_close.setSpriteAnime(anim, 0, 0, false, false);
            out_menu.m_close.noTouchIndex = 0;
            out_menu.m_close.onTouchIndex = 0;
            out_menu.m_close.m_touchSe = 4;
            out_menu.m_close.Width = 45;
            out_menu.m_close.Height = 45;
            out_menu.m_close.Pos.Set(545, 26, 0 );
            
            SpriteAnimeObject anim2 = new SpriteAnimeObject();
            anim2.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/option2.bytes");
            anim2.ChangeSeq(41);
            anim2.m_scale.Set(1.0f, 1.0f, 1.0f);

            out_menu.m_ok_touch = new IResTouchButton();
            out_menu.m_ok_touch.setSpriteAnime(anim2, 0, 0, false, false);
            out_menu.m_ok_touch.noTouchIndex = 41;
            out_menu.m_ok_touch.onTouchIndex = 41;
            out_menu.m_ok_touch.m_touchSe = 4;
            out_menu.m_ok_touch.Width = 167;
            out_menu.m_ok_touch.Height = 43;
            out_menu.m_ok_touch.Pos.Set(276.5f, 396, 0 );
            
            SpriteAnimeObject anim3 = new SpriteAnimeObject();
            anim3.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/list2plus.bytes");
            anim3.ChangeSeq(10);
            anim3.m_scale.Set(1.0f, 1.0f, 1.0f);

            out_menu.m_reset_touch = new IResTouchButton();
            out_menu.m_reset_touch.setSpriteAnime(anim3, 0, 0, false, false);
            out_menu.m_reset_touch.noTouchIndex = 10;
            out_menu.m_reset_touch.onTouchIndex = 10;
            out_menu.m_reset_touch.m_touchSe = 4;
            out_menu.m_reset_touch.Width = 90;
            out_menu.m_reset_touch.Height = 40;
            out_menu.m_reset_touch.Pos.Set( 590, 385, 0 );

            int series_no = out_menu.m_series;
            string number = string.Format( "{0:00}", series_no );
            // The chosen series' logo starts at (310, 65). ResetSeries and frame_main later
            // rebuild it at (440, 65).
            out_menu.m_logo_select = new IRes_Sprite(new Vector3(310, 65, 0), new Vector3(0.8f, 0.8f, 1), 0, "tex/logo/logo_" + number + ".png", 216, 96, new UnityEngine.Color(1, 1, 1, 1), new UnityEngine.Vector2(108, 48), new UnityEngine.Vector2(0, 0), new UnityEngine.Vector2(1, 1), true);
            
            out_menu.m_series_base_anim        = new SpriteAnimeObject( );
            out_menu.m_series_base_anim.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
            out_menu.m_series_base_anim.ChangeSeq(84);
            out_menu.m_series_base_anim.m_pos  = new UnityEngine.Vector3(218, 24, 0);
            //寸劇シリーズ選択ボタン
            SpriteAnimeObject anim7 = new SpriteAnimeObject();
            anim7.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
            anim7.ChangeSeq(82);

            out_menu.m_series_select_anim = new IResTouchButton();
            out_menu.m_series_select_anim.setSpriteAnime(anim7, 0, 0, false, false);
            out_menu.m_series_select_anim.noTouchIndex = 82;
            out_menu.m_series_select_anim.onTouchIndex = 82;
            out_menu.m_series_select_anim.m_touchSe = 4;
            out_menu.m_series_select_anim.Width = 156;
            out_menu.m_series_select_anim.Height = 64;
            out_menu.m_series_select_anim.Pos.Set( 30, 30, 0 );
            
            //どれを選択中なのか
            out_menu.m_touch_button_anim2 = new SpriteAnimeObject();
            // Marker for the chosen sort button.
            out_menu.m_touch_button_anim2.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
            out_menu.m_touch_button_anim2.ChangeSeq(85);
            out_menu.m_touch_button_anim2.m_speed = 1f;
            // Finds the button whose row equals start_index and places the marker with the
            // three-column formula plus 30. If start_index is not shown, the marker stays at its
            // default position.
            for(int j=0;j<out_menu.m_buttons_to_index.Count;j++)
            {
                if(out_menu.m_buttons_to_index[j]==start_index)
                {
                    out_menu.m_touch_button_anim2.m_pos.Set(70 + 188 * (j % 3), out_menu.m_base_y + 70 * (j / 3) + 30, 0);
                    break;
                }
            }

            //タッチしたときのエフェクト
            out_menu.m_series_touch_effect = new SpriteAnimeObject();
            // The tap effect starts at the origin; frame_main moves it onto a logo before it is
            // drawn.
            out_menu.m_series_touch_effect.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes" );
            out_menu.m_series_touch_effect.ChangeSeq( 88 );
            out_menu.m_series_touch_effect.m_speed  = GameParameter.button_effect_speed;
            out_menu.m_series_touch_effect.m_pos    = new UnityEngine.Vector3( 0, 0, 0 );

            // Runs last and sets m_base_y to 150, replacing the 120 set above.
            out_menu.createlogoObject( );
        }
        //作戦ボタン
        else if(list_type==1)
        {
            // Page 1 has one button per row of sortType2animNo, in a two-column layout with an
            // identity mapping.
            int i = sortType2animNo.GetLength(0);
            
            out_menu.m_base_y = 20;

            for(int j=0;j<i;j++)
            {
                SpriteAnimeObject object_anim = new SpriteAnimeObject();
                object_anim.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes" );
                object_anim.ChangeSeq(38);
                
                IResTouchButton button_temp = new IResTouchButton();
                button_temp.setSpriteAnime(object_anim, 0, 0, false, false);
                button_temp.noTouchIndex = 38;
                button_temp.onTouchIndex = 38;
                button_temp.m_touchSe = 4;
                button_temp.Width = 158;
                button_temp.Height = 50;
                button_temp.Pos.Set(30 + 200 * (j % 2), out_menu.m_base_y + 100 * (j / 2), 0);
                out_menu.m_buttons.Add(button_temp);
                out_menu.m_buttons_to_index.Add(j);
            }
            
            out_menu.m_button_anim = new SpriteAnimeObject();
            out_menu.m_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes");
            out_menu.m_button_anim.ChangeSeq( SortMenuObject2.sortType2animNo[0,0] );
            out_menu.m_button_anim.m_pos = new UnityEngine.Vector3(0, 0+out_menu.m_base, 0);
            
            out_menu.m_frame_anim = new SpriteAnimeObject();
            out_menu.m_frame_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes");
            out_menu.m_frame_anim.ChangeSeq(34);
            out_menu.m_frame_anim.m_pos = new UnityEngine.Vector3(0, 137+out_menu.m_base, 0);

            out_menu.m_title = new SpriteAnimeObject();
            out_menu.m_title.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes");
            out_menu.m_title.ChangeSeq(35);
            out_menu.m_title.m_pos = new UnityEngine.Vector3(162, 140+out_menu.m_base, 0);

            //↓フレーム画像生成
            int a = (out_menu.m_buttons.Count % 2 == 0) ? out_menu.m_buttons.Count/2 : out_menu.m_buttons.Count/2+1;
            // With two buttons this gives one row and a content height of 100. Both scroll bars
            // are turned off below.
            out_menu.m_frame.setWindowSize( 420, 110, 420, a * 100);

            out_menu.m_frame.m_frameColor = new UnityEngine.Color(1,1,1,0);
            
            out_menu.m_frame.m_pos = new IRes.Math.Vector3(150,170+out_menu.m_base,0);
            out_menu.m_frame.drawScrollBerHeight = out_menu.m_frame.drawScrollBerWidth = false;
            out_menu.m_frame.addObject( new IResCallBackObject( out_menu.frame_main, out_menu.frame_draw ) );
            
            SpriteAnimeObject anim = new SpriteAnimeObject();
            anim.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/close.bytes" );
            anim.ChangeSeq(0);
            anim.m_speed        = GameParameter.button_effect_speed;
            anim.m_scale.Set( 0.75f, 0.75f, 0.75f );

            out_menu.m_close = new IResTouchButton();
            out_menu.m_close.setSpriteAnime(anim, 0, 0, false, false);
            out_menu.m_close.noTouchIndex = 0;
            out_menu.m_close.onTouchIndex = 0;
            out_menu.m_close.m_touchSe = 4;
            out_menu.m_close.Width = 45;
            out_menu.m_close.Height = 45;
            out_menu.m_close.Pos.Set(547, 133, 0 );
            
            SpriteAnimeObject anim2 = new SpriteAnimeObject();
            anim2.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/option2.bytes");
            anim2.ChangeSeq(41);
            anim2.m_scale.Set(1.0f, 1.0f, 1.0f);

            out_menu.m_ok_touch = new IResTouchButton();
            out_menu.m_ok_touch.setSpriteAnime(anim2, 0, 0, false, false);
            out_menu.m_ok_touch.noTouchIndex = 41;
            out_menu.m_ok_touch.onTouchIndex = 41;
            out_menu.m_ok_touch.m_touchSe = 4;
            out_menu.m_ok_touch.Width = 167;
            out_menu.m_ok_touch.Height = 43;
            out_menu.m_ok_touch.Pos.Set(276.5f, 261, 0 );

            //どれを選択中なのか
            out_menu.m_touch_button_anim2 = new SpriteAnimeObject();
            out_menu.m_touch_button_anim2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
            out_menu.m_touch_button_anim2.ChangeSeq(85);
            out_menu.m_touch_button_anim2.m_speed = 1f;
            // The marker is placed on the button whose row matches start_index. If none matches,
            // it keeps its default position.
            for(int j=0;j<out_menu.m_buttons_to_index.Count;j++)
            {
                if(out_menu.m_buttons_to_index[j]==start_index)
                {
                    out_menu.m_touch_button_anim2.m_pos.Set(out_menu.m_buttons[j].Pos.x, out_menu.m_buttons[j].Pos.y, 0);
                    break;
                }
            }
        }
        
        return out_menu;
    }

    /// <summary>
    /// Builds the filter variant. It always builds the tabbed sort page and the logo list, whatever
    /// list_type is, though list_type is still stored and steers main and draw. The filter menu is
    /// seeded from the given filter.
    /// </summary>
    public static SortMenuObject2 createCheckBoxObject(int start_index, int start_series, FilterCallback call, byte list_type, int unit_type, bool suicide_flag, IFilterContent filter )
    {
        SortMenuObject2 out_menu = new SortMenuObject2();

        out_menu.m_index = start_index;
        out_menu.m_series = start_series;
        out_menu.m_filter_callback = call;
        out_menu.m_base = 200;
        out_menu.m_list_type = list_type;
        out_menu.m_suicide_flag = suicide_flag;

        SortMenuObject2.m_unit_sort_tag = SortMenuObject2.sortType1animNo.GetLength(0);

        // フィルターの作成
        if ( unit_type == 1 ) {
            // Unit types other than 1, 2 and 3 get no filter menu. The filter tabs then show and
            // handle nothing, and the callback receives a null filter.
            out_menu.m_filter_menu = FilterMenuObject.createObject(FilterMenuObject.FILTERTYPE.MS, suicide_flag, filter );
        } else if ( unit_type == 2 ) {
            out_menu.m_filter_menu = FilterMenuObject.createObject(FilterMenuObject.FILTERTYPE.CHARA, suicide_flag, filter );
        } else if ( unit_type == 3 ) {
            out_menu.m_filter_menu = FilterMenuObject.createObject(FilterMenuObject.FILTERTYPE.SHIP, suicide_flag, filter );
        }

        {
            // Tabs are created with idle sequences 2, 4, 6 and 8, all even.
            SpriteAnimeObject   anim    = new SpriteAnimeObject();
            anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2plus.bytes");
            anim.ChangeSeq(2);
            IResTouchButton sort_tabs = new IResTouchButton();
            sort_tabs.Width = 100;
            sort_tabs.Height = 40;
            sort_tabs.setSpriteAnime( anim );
            sort_tabs.noTouchIndex = 2;
            sort_tabs.onTouchIndex = 2;
            sort_tabs.Pos = new UnityEngine.Vector3( 15, 15, 0 );
			sort_tabs.m_touchSe = 1;
            out_menu.m_tab_buttons.Add( sort_tabs );

            anim    = new SpriteAnimeObject();
            anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2plus.bytes");
            anim.ChangeSeq(4);
            sort_tabs = new IResTouchButton();
            sort_tabs.Width = 100;
            sort_tabs.Height = 40;
            sort_tabs.setSpriteAnime( anim );
            sort_tabs.noTouchIndex = 4;
            sort_tabs.onTouchIndex = 4;
            sort_tabs.Pos = new UnityEngine.Vector3( 15, 15, 0 );
			sort_tabs.m_touchSe = 1;
            out_menu.m_tab_buttons.Add( sort_tabs );

			// The tab with sequence 6 exists only for unit_type 2, so the menu has four tabs for
			// that type and three for the others.
			if(unit_type == 2) {
                anim    = new SpriteAnimeObject();
                anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2plus.bytes");
                anim.ChangeSeq(6);
                sort_tabs = new IResTouchButton();
                sort_tabs.Width = 100;
                sort_tabs.Height = 40;
                sort_tabs.setSpriteAnime( anim );
                sort_tabs.noTouchIndex = 6;
                sort_tabs.onTouchIndex = 6;
                sort_tabs.Pos = new UnityEngine.Vector3( 15, 15, 0 );
				sort_tabs.m_touchSe = 1;
                out_menu.m_tab_buttons.Add( sort_tabs );
			}

            anim    = new SpriteAnimeObject();
            anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2plus.bytes");
            anim.ChangeSeq(8);
            sort_tabs = new IResTouchButton();
            sort_tabs.Width = 100;
            sort_tabs.Height = 40;
            sort_tabs.setSpriteAnime( anim );
            sort_tabs.noTouchIndex = 8;
            sort_tabs.onTouchIndex = 8;
            sort_tabs.Pos = new UnityEngine.Vector3( 15, 15, 0 );
			sort_tabs.m_touchSe = 1;
            out_menu.m_tab_buttons.Add( sort_tabs );

            // Same normalisation as in main: no tab is odd yet, so the loop changes nothing. Then
            // tab 0 drops from 2 to 1 and shows as active.
            for( int i = 0; i < out_menu.m_tab_buttons.Count; i++ )
            {
                if ( out_menu.m_tab_buttons[i] != null )
                {
                    if ( out_menu.m_tab_buttons[i].m_object.GetSeqIndex() % 2 != 0 )
                    {
                        out_menu.m_tab_buttons[i].m_object.ChangeSeq( (short)( out_menu.m_tab_buttons[i].m_object.GetSeqIndex() + 1 ) );
                        out_menu.m_tab_buttons[i].noTouchIndex = (short)out_menu.m_tab_buttons[i].m_object.GetSeqIndex();
                        out_menu.m_tab_buttons[i].onTouchIndex = (short)out_menu.m_tab_buttons[i].m_object.GetSeqIndex();
                    }
                }
            }

            out_menu.m_tab_buttons[out_menu.m_tab_index].m_object.ChangeSeq( (short)( out_menu.m_tab_buttons[out_menu.m_tab_index].m_object.GetSeqIndex() - 1 ) );
            out_menu.m_tab_buttons[out_menu.m_tab_index].noTouchIndex = (short)out_menu.m_tab_buttons[out_menu.m_tab_index].m_object.GetSeqIndex();
            out_menu.m_tab_buttons[out_menu.m_tab_index].onTouchIndex = (short)out_menu.m_tab_buttons[out_menu.m_tab_index].m_object.GetSeqIndex();
        }

        //ソートボタン
        {
            int i = 0;
            i = SortMenuObject2.sortType1animNo.GetLength(0);
            // A grid top of 20 feeds the height calculation below. createlogoObject later sets
            // m_base_y to 150 for drawing.
            out_menu.m_base_y = 20;

            short[] remove_list = { -1 };
            int icount = 0;
            if ( unit_type == 1 ) {
                remove_list = removebutton_MS;
            } else if ( unit_type == 2 ) {
                remove_list = removebutton_CHARA;
            } else if ( unit_type == 3 ) {
                remove_list = removebutton_SHIP;
            }

            for( int j = 0; j < i; j++ ) {
                bool isremove = false;
                //いらないボタンを排除
                for( int k = 0; k < remove_list.Length; k++ ) {
                    // Same removal rules as in the other factory: the unit type's list plus rows
                    // 16 to 19 unless suicide_flag is set.
                    if ( j == remove_list[k] ) {
                        isremove = true;
                    }
                }

                if(suicide_flag==false && checkRaidBossSort( j )==true)
                {
                    isremove = true;
                }

                if ( isremove ) {
                    continue;
                }
                
                SpriteAnimeObject object_anim = new SpriteAnimeObject();
                object_anim.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
                object_anim.ChangeSeq(63);
            
                IResTouchButton button_temp = new IResTouchButton();
                button_temp.setSpriteAnime(object_anim, 0, 0, false, false);
                button_temp.noTouchIndex = 63;
                button_temp.onTouchIndex = 63;
                button_temp.m_touchSe = 4;
                button_temp.Width = 158;
                button_temp.Height = 50;
                // Initial positions already follow the three-column layout that frame_draw uses
                // for page 0.
                button_temp.Pos.Set(70 + 188 * (icount % 3), out_menu.m_base_y + 70 * (icount / 3), 0);
                out_menu.m_buttons.Add(button_temp);
                out_menu.m_buttons_to_index.Add(j);
                icount++;
            }
            
            out_menu.m_button_anim = new SpriteAnimeObject();
            out_menu.m_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
            out_menu.m_button_anim.ChangeSeq( 31 );
            out_menu.m_button_anim.m_pos = new UnityEngine.Vector3(0, 0+out_menu.m_base, 0);
            
            out_menu.m_frame_anim = new SpriteAnimeObject();
            out_menu.m_frame_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/uketori2.bytes");
            out_menu.m_frame_anim.ChangeSeq(0);
            out_menu.m_frame_anim.m_pos = new UnityEngine.Vector3(0, 137+out_menu.m_base, 0);

            out_menu.m_title = new SpriteAnimeObject();
            out_menu.m_title.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes" );
            out_menu.m_title.ChangeSeq(24);
            out_menu.m_title.m_pos = new UnityEngine.Vector3(35, 65+out_menu.m_base, 0);

            // Rows are ceil(count / 3), and the height is rows * 70 + 20 + 130. Example: unit_type
            // 2 with suicide_flag false removes rows 12, 13 and 16 to 19, leaving 14 buttons, 5
            // rows and a height of 500.
            int a = (out_menu.m_buttons.Count % 3 == 0) ? out_menu.m_buttons.Count/3 : out_menu.m_buttons.Count/3+1;
            out_menu.m_frame_height_max[0] = a * 70 + out_menu.m_base_y + 130f;
            // The visible window is 670 wide and 280 tall, the same size main restores when
            // returning to tab 0 or page 0.
            out_menu.m_frame.setWindowSize( 670, 530 - 250, 670, a * 70 + out_menu.m_base_y + 130f );

            out_menu.m_frame.m_frameColor = new UnityEngine.Color(1,1,1,0);
            out_menu.m_frame.m_pos = new IRes.Math.Vector3(15,90+out_menu.m_base,0);
            out_menu.m_frame.drawScrollBerHeight = true;
            out_menu.m_frame.drawScrollBerWidth = false;
            out_menu.m_frame.addObject( new IResCallBackObject( out_menu.frame_main, out_menu.frame_draw ) );

            SpriteAnimeObject anim = new SpriteAnimeObject();
            anim.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/close.bytes" );
            anim.ChangeSeq(0);
            anim.m_scale.Set( 0.75f, 0.75f, 0.75f );

            out_menu.m_close = new IResTouchButton();
            out_menu.m_close.setSpriteAnime(anim, 0, 0, false, false);
            out_menu.m_close.noTouchIndex = 0;
            out_menu.m_close.onTouchIndex = 0;
            out_menu.m_close.m_touchSe = 4;
            out_menu.m_close.Width = 45;
            out_menu.m_close.Height = 45;
            out_menu.m_close.Pos.Set(545, 26, 0 );
            
            SpriteAnimeObject anim2 = new SpriteAnimeObject();
            anim2.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/option2.bytes");
            anim2.ChangeSeq(41);
            anim2.m_scale.Set(1.0f, 1.0f, 1.0f);

            out_menu.m_ok_touch = new IResTouchButton();
            out_menu.m_ok_touch.setSpriteAnime(anim2, 0, 0, false, false);
            out_menu.m_ok_touch.noTouchIndex = 41;
            out_menu.m_ok_touch.onTouchIndex = 41;
            out_menu.m_ok_touch.m_touchSe = 4;
            out_menu.m_ok_touch.Width = 167;
            out_menu.m_ok_touch.Height = 43;
            out_menu.m_ok_touch.Pos.Set(276.5f, 380, 0 );
            
            SpriteAnimeObject anim3 = new SpriteAnimeObject();
            anim3.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/list2plus.bytes");
            anim3.ChangeSeq(10);
            anim3.m_scale.Set(1.0f, 1.0f, 1.0f);

            out_menu.m_reset_touch = new IResTouchButton();
            out_menu.m_reset_touch.setSpriteAnime(anim3, 0, 0, false, false);
            out_menu.m_reset_touch.noTouchIndex = 10;
            out_menu.m_reset_touch.onTouchIndex = 10;
            out_menu.m_reset_touch.m_touchSe = 4;
            out_menu.m_reset_touch.Width = 90;
            out_menu.m_reset_touch.Height = 40;
            out_menu.m_reset_touch.Pos.Set( 590, 385, 0 );

            int series_no = out_menu.m_series;
            string number = string.Format( "{0:00}", series_no );
            // The selected logo is built at (440, 65), the same spot ResetSeries and frame_main
            // use when they rebuild it.
            out_menu.m_logo_select = new IRes_Sprite(new Vector3(330+110, 65, 0), new Vector3(0.8f, 0.8f, 1), 0, "tex/logo/logo_" + number + ".png", 216, 96, new UnityEngine.Color(1, 1, 1, 1), new UnityEngine.Vector2(108, 48), new UnityEngine.Vector2(0, 0), new UnityEngine.Vector2(1, 1), true);
            
            out_menu.m_series_base_anim        = new SpriteAnimeObject( );
            out_menu.m_series_base_anim.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
            out_menu.m_series_base_anim.ChangeSeq(84);
            out_menu.m_series_base_anim.m_pos  = new UnityEngine.Vector3(348, 24, 0);
            //寸劇シリーズ選択ボタン
            SpriteAnimeObject anim7 = new SpriteAnimeObject();
            anim7.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
            anim7.ChangeSeq(82);

            out_menu.m_series_select_anim = new IResTouchButton();
            out_menu.m_series_select_anim.setSpriteAnime(anim7, 0, 0, false, false);
            out_menu.m_series_select_anim.noTouchIndex = 82;
            out_menu.m_series_select_anim.onTouchIndex = 82;
            out_menu.m_series_select_anim.m_touchSe = 4;
            out_menu.m_series_select_anim.Width = 156;
            out_menu.m_series_select_anim.Height = 64;
            out_menu.m_series_select_anim.Pos.Set( 160, 30, 0 );
            
            //どれを選択中なのか
            out_menu.m_touch_button_anim2 = new SpriteAnimeObject();
            out_menu.m_touch_button_anim2.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes" );
            out_menu.m_touch_button_anim2.ChangeSeq(85);
            out_menu.m_touch_button_anim2.m_speed = 1f;
            for(int j=0;j<out_menu.m_buttons_to_index.Count;j++)
            {
                // The marker starts on the button for start_index, 130 below that button's
                // creation position. If no button matches, it keeps its default position.
                if(out_menu.m_buttons_to_index[j]==start_index)
                {
                    out_menu.m_touch_button_anim2.m_pos.Set(out_menu.m_buttons[j].Pos.x, out_menu.m_buttons[j].Pos.y+130, 0);
                    break;
                }
            }

            //タッチしたときのエフェクト
            out_menu.m_series_touch_effect = new SpriteAnimeObject();
            out_menu.m_series_touch_effect.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes" );
            out_menu.m_series_touch_effect.ChangeSeq( 88 );
            out_menu.m_series_touch_effect.m_speed  = GameParameter.button_effect_speed;
            // The tap effect starts at the origin; frame_main places it over a logo before it is
            // shown.
            out_menu.m_series_touch_effect.m_pos    = new UnityEngine.Vector3( 0, 0, 0 );

            // Runs last, fills the logo dictionaries and sets m_base_y to 150 for both grids drawn
            // by frame_draw.
            out_menu.createlogoObject( );
        }
        
        return out_menu;
    }
}
