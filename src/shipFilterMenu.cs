/*
 * Builds and runs a two-tab ship filter panel whose buttons toggle bits in a ShipFilterContent,
 * one int bitmask per filter group. createObject builds every button, title and frame once from
 * the static bit and animation tables. It wires frame_main and frame_draw into the scrolling frame
 * as callbacks. After that, each frame frame_main flips the bit of a released button, and
 * frame_draw re-reads the bitmasks to place and shade the visible tab's buttons. Callers read the
 * result through getContent and clear it through FilterReset.
 */
using System.Collections.Generic;
using System.Linq;
using IRes;
using UnityEngine;
using IRes.Math;

public class ShipFilterMenu : FilterMenu
{
    /// <summary>
    /// Holds one bitmask per filter group in an int array indexed by FILTER_LIST value. In each
    /// group, bit i means option i of that group's *_BIT table is selected, and zero means nothing
    /// is selected.
    /// </summary>
    public class ShipFilterContent : IFilterContent
    {
        public enum FILTER_LIST
        {
            RARE = 0,
            RIGHTNESS,      //地上・宇宙
            SUICIDE,
            WEAPON,
            RANGE,
            EFFECT,
            MAX,
        }
        public ShipFilterContent()
        {
            // GetNames also counts MAX, so the array has seven slots and the last one is not used
            // by any group.
            m_filter_params = new int[System.Enum.GetNames(typeof(FILTER_LIST)).Length];
        }
        public ShipFilterContent(ShipFilterContent param)
        {
            if (param == null)
            {
                m_filter_params = new int[System.Enum.GetNames(typeof(FILTER_LIST)).Length];
            }
            else
            {
                // Cloning keeps the copy's selections separate, so toggling one instance does not
                // change the other.
                m_filter_params = param.m_filter_params.Clone() as int[];
            }
        }

        public int GetParam(FILTER_LIST filter)
        {
            return GetParam((int)filter);
        }
        public void SetParam(FILTER_LIST filter, int param)
        {
            SetParam((int)filter, param);
        }
        public override void Reset()
        {
            // Replaces the array with a new zeroed one of the same length, which clears every
            // group's selection at once.
            m_filter_params = new int[System.Enum.GetNames(typeof(FILTER_LIST)).Length];
        }
    }

    //  レアリティ
    public const int RARE_N = 1 << 0;
    public const int RARE_NP = 1 << 1;
    public const int RARE_R = 1 << 2;
    public const int RARE_RP = 1 << 3;
    public const int RARE_SR = 1 << 4;
    public const int RARE_UR = 1 << 5;
    public const int RARE_FR = 1 << 6;
    public const int RARE_SFR = 1 << 7;
    /// <summary>
    /// The position in this array is the option index used by the buttons, so it must stay in the
    /// same order as the rows of rareTypeAnimNo.
    /// </summary>
    public static readonly int[] RARE_BIT = new int[] {
        RARE_N    ,     RARE_NP   ,     RARE_R    ,     RARE_RP   ,     RARE_SR   ,     RARE_UR   ,     RARE_FR   ,     RARE_SFR  
    };

    //  地上・宇宙
    public const int RIGHTNESS_SPACE = 1 << 0;
    public const int RIGHTNESS_GROUND = 1 << 1;
    public const int RIGHTNESS_WARTER = 1 << 2;
    public const int RIGHTNESS_SPACE_S = 1 << 3;
    public const int RIGHTNESS_GROUND_S = 1 << 4;
    public const int RIGHTNESS_WARTER_S = 1 << 5;
    public static readonly int[] RIGHTNESS_BIT = new int[] {
        RIGHTNESS_SPACE    ,     RIGHTNESS_GROUND   ,     RIGHTNESS_WARTER    ,     RIGHTNESS_SPACE_S   ,     RIGHTNESS_GROUND_S   ,     RIGHTNESS_WARTER_S     
    };

    //  自爆
    public const int SUICIDE = 1 << 0;
    public const int SUICIDE_POINT = 1 << 1;
    public static readonly int[] SUICIDE_BIT = new int[] {
        SUICIDE    ,     SUICIDE_POINT      
    };

    //  兵器
    public const int WEAPON_SPARK = 1 << 0;
    public const int WEAPON_OBJECT_F = 1 << 1;
    public const int WEAPON_BEAM_F = 1 << 2;
    public const int WEAPON_OBJECT = 1 << 3;
    public const int WEAPON_BEAM = 1 << 4;
    public const int WEAPON_BEAM_S = 1 << 5;
    public const int WEAPON_SPACIAL = 1 << 6;
    public static readonly int[] WEAPON_BIT = new int[] {
        WEAPON_SPARK    ,     WEAPON_OBJECT_F   ,     WEAPON_BEAM_F    ,     WEAPON_OBJECT   ,     WEAPON_BEAM   ,     WEAPON_BEAM_S   ,     WEAPON_SPACIAL    
    };

    //  射程
    public const int RANGE_SHORT = 1 << 0;
    public const int RANGE_MIDDLE = 1 << 1;
    public const int RANGE_LONG = 1 << 2;
    public static readonly int[] RANGE_BIT = new int[] {
        RANGE_SHORT    ,     RANGE_MIDDLE   ,     RANGE_LONG    
    };

    //  効果
    public const int EFFECT_POWER = 1 << 0;    //  火力アップ
    public const int EFFECT_DEFENSE = 1 << 1;    //  防御アップ
    public const int EFFECT_RESPONSE = 1 << 2;    //  対応アップ
    public const int EFFECT_SPEED = 1 << 3;    //  速度アップ
    public const int EFFECT_HIT = 1 << 4;    //  命中アップ
    public const int EFFECT_WAKE = 1 << 5;    //  目覚める
    public const int EFFECT_PROTECTION = 1 << 6;    //  保護フィールド発生
    public const int EFFECT_OTHER = 1 << 7;    //  その他
    public static readonly int[] EFFECT_BIT = new int[] {
        EFFECT_POWER     ,     EFFECT_DEFENSE    ,     EFFECT_RESPONSE     ,     EFFECT_SPEED    ,     EFFECT_HIT    ,     EFFECT_WAKE    ,     EFFECT_PROTECTION     ,     EFFECT_OTHER            
    };

    /// <summary>
    /// Indexed by FILTER_LIST value, and its entries must stay in enum order. BITS[tab][i] gives
    /// the bit toggled by option i of that group.
    /// </summary>
    public static readonly List<int[]> BITS = new List<int[]> {
        RARE_BIT , RIGHTNESS_BIT, SUICIDE_BIT , WEAPON_BIT , RANGE_BIT , EFFECT_BIT     
    };


    //  レアリティ
    static short[,] rareTypeAnimNo = new short[,]{
        {11,41/*N*/},
        {12,33/*N+*/},
        {13,54/*R*/},
        {14,46/*R+*/},
        {15,49/*SR*/},
        {16,49/*UR*/},
        {17,49/*FR*/},
        {18,44/*SFR*/       },      
    };
    //  地上・宇宙
    static short[,] rightnessTypeAnimNo = new short[,]{
        {20,29/*宇宙*/    },            
        {19,29/*地上*/    },            
        {21,29/*水中*/    },            
        {23,29/*宇宙：ハイパー*/},            
        {22,29/*地上：ハイパー*/},            
        {24,29/*水中：ハイパー*/  }            
    };
    //  自爆
    static short[,] suicideTypeAnimNo = new short[,]{
        {26,59/*自爆*/},            
        {25,28/*能力*/},            
    };
    //  兵器
    static short[,] weaponTypeAnimNo = new short[,]{
        {27,59/*スパーク弾*/},            
        {28,59/*実態弾*/    },            
        {29,35/*ﾌﾚﾝﾄﾞﾘｰ･実態弾*/},            
        {30,50/*誘導弾*/    },            
        {31,55/*ﾋﾞｰﾑ*/    },            
        {32,35/*ﾌﾚﾝﾄﾞﾘー･ﾋﾞー･ﾑ*/},            
        {33,59/*特殊兵器*/  }            
    };
    //  射程
    static short[,] rangeTypeAnimNo = new short[,]{
        {34,50/*至近距離*/},            
        {35,51/*中間距離*/},            
        {36,50/*長距離*/    }            
    };
    //  効果
    static short[,] effectTypeAnimNo = new short[,]{
        {37,43/*火力アップ*/},            
        {39,43/*防御アップ*/},            
        {40,49/*対応アップ*/},            
        {41,49/*速度アップ*/},            
        {42,50/*命中アップ*/},            
        {45,49/*目覚める*/    },            
        {46,59/*保護フィールド*/},            
        {47,52/*その他*/    }            
    };

    /// <summary>
    /// Groups shown on the first tab, in top-to-bottom order. createObject may drop SUICIDE from
    /// it.
    /// </summary>
    static int[] statusBundle = {(int)ShipFilterContent.FILTER_LIST.RARE, (int)ShipFilterContent.FILTER_LIST.RIGHTNESS, (int)ShipFilterContent.FILTER_LIST.SUICIDE, (int)ShipFilterContent.FILTER_LIST.WEAPON, (int)ShipFilterContent.FILTER_LIST.RANGE};
    static int[] abilityBundle = {(int)ShipFilterContent.FILTER_LIST.EFFECT};
    /// <summary>
    /// Title sequence for each group, indexed by FILTER_LIST value.
    /// </summary>
    static short[] listTitle = {50, 51, 52, 53, 54, 57 };

    /// <summary>
    /// This list is static and gets six counts appended on every createObject call. Lookups index
    /// it by FILTER_LIST value, so they read the first six counts added.
    /// </summary>
    public static List<int> m_ship_filter_tag = new List<int>();

    private ShipFilterContent m_filter_content = new ShipFilterContent();


    //  コンストラクタ
    public static new FilterMenu createObject(bool suicide_flag, IFilterContent filter)
    {
        ShipFilterMenu obj = new ShipFilterMenu();


        int filter_num = (int)ShipFilterContent.FILTER_LIST.MAX;
        int list_size = 0;

        obj.m_buttons = new List<IResTouchButton>[filter_num];
        obj.m_buttons_to_index = new List<int>[filter_num];
        obj.m_list_title = new SpriteAnimeObject[filter_num];
        obj.m_suicide_flag = suicide_flag;
        if (filter != null)
        {
            // The caller's object is stored, not copied, so every toggle and reset in this menu
            // changes it directly. An IFilterContent of any other type makes this cast throw.
            obj.m_filter_content = (ShipFilterContent)filter;
        }

        obj.m_base = 200f;

        m_ship_filter_tag.Add(rareTypeAnimNo.GetLength(0));
        m_ship_filter_tag.Add(rightnessTypeAnimNo.GetLength(0));
        m_ship_filter_tag.Add(suicideTypeAnimNo.GetLength(0));
        m_ship_filter_tag.Add(weaponTypeAnimNo.GetLength(0));
        m_ship_filter_tag.Add(rangeTypeAnimNo.GetLength(0));
        m_ship_filter_tag.Add(effectTypeAnimNo.GetLength(0));

        // Added in FILTER_LIST order so that frame_draw can index this by group number.
        obj.m_sequence_time.Add(rareTypeAnimNo);
        obj.m_sequence_time.Add(rightnessTypeAnimNo);
        obj.m_sequence_time.Add(suicideTypeAnimNo);
        obj.m_sequence_time.Add(weaponTypeAnimNo);
        obj.m_sequence_time.Add(rangeTypeAnimNo);
        obj.m_sequence_time.Add(effectTypeAnimNo);

        obj.m_base_y = 20f;
     

        int[] ary = statusBundle;
        if (!obj.m_suicide_flag)
        {
            // The self-destruct group is left out of the status tab.
            ary = statusBundle.Where(x => x != (int)ShipFilterContent.FILTER_LIST.SUICIDE).ToArray();
        }
        // The status groups become tab 0 and the effect group becomes tab 1, so m_max_tab ends up
        // as 2.
        obj.m_bundle.Add(ary);
        obj.m_bundle.Add(abilityBundle);

        obj.m_max_tab = obj.m_bundle.Count;

        // タブ要素から要素作成
        obj.m_bundle.ForEach((int[] bundle) =>
        {
            float  y = 0;
            // y is reset per tab, so every tab stacks its groups from the top.
            list_size = 0;
            foreach (int tab_num in bundle)
            {
                list_size = m_ship_filter_tag[tab_num];
                int idx = 0;
                obj.m_buttons[tab_num] = new List<IResTouchButton>();
                obj.m_buttons_to_index[tab_num] = new List<int>();
                // リスト毎の要素数
                for (int i = 0; i < list_size; i++)
                {
                    SpriteAnimeObject anime = new SpriteAnimeObject();
                    anime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");

                    anime.ChangeSeq(63);

                    var btn = new IResTouchButton();
                    btn.setSpriteAnime(anime, 0.0f, 0.0f, false, false);
                    btn.noTouchIndex = 63;
                    btn.onTouchIndex = 63;
                    btn.m_touchSe = Defines.SE.MENU_DECIDE;
                    btn.Width = 158;
                    btn.Height = 50;
                    // Buttons are laid out three per row, 188 apart horizontally and 70 apart
                    // vertically. For example, idx 4 falls in column 1 and row 1, which gives x =
                    // 258 and a y offset of 70.
                    btn.Pos.Set(70 + 188 * (idx % 3), 50 + (obj.m_base_y + y + 70 * (idx / 3)), 0);//ボタンの位置
                    int param = obj.m_filter_content.GetParam(tab_num);
                    // A set bit shows the button at full brightness, and an unset bit dims it to
                    // 0.3.
                    if ((param & BITS[tab_num][i]) > 0)
                    {
                        btn.m_object.color = new SpriteAnimetion.Color(1, 1, 1, 1);
                    }
                    else
                    {
                        btn.m_object.color = new SpriteAnimetion.Color(0.3f, 0.3f, 0.3f, 1);
                    }

                    obj.m_buttons[tab_num].Add(btn);
                    obj.m_buttons_to_index[tab_num].Add(i);
                    idx++;
                }
                // The block height is 80 + m_base_y plus 70 for each row after the first. Eight
                // rarity buttons make (8-1)/3 = 2 extra rows, so 80 + 20 + 140 = 240.
                y += 80f + obj.m_base_y + 70 * ((idx - 1) / 3);
            }
        });
        obj.m_button_anim = new SpriteAnimeObject();
        obj.m_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2plus.bytes");
        obj.m_button_anim.ChangeSeq(11);
        obj.m_button_anim.m_pos = new UnityEngine.Vector3(0f, 100f + obj.m_base, 0f);


        obj.m_title = new SpriteAnimeObject();
        obj.m_title.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2plus.bytes");
        obj.m_title.ChangeSeq(0);
        obj.m_title.m_pos = new UnityEngine.Vector3(35f, 65f + obj.m_base, 0f);

        for (int x = 0; x < obj.m_bundle.Count; x++)
        {
            int idx = 0;
            obj.m_frame_height_max.Add(0f);
            foreach (int tab_num in obj.m_bundle[x])
            {
                obj.m_list_title[tab_num] = new SpriteAnimeObject();
                obj.m_list_title[tab_num].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2plus.bytes");
                obj.m_list_title[tab_num].ChangeSeq(listTitle[tab_num]);
                // This position is replaced every frame in frame_draw.
                obj.m_list_title[tab_num].m_pos = new UnityEngine.Vector3(60f, obj.m_base + obj.m_frame_height_max[x] + 10f, 0f);

                // Row count rounded up. Eight buttons give 3 rows and six give 2, so this adds the
                // same height per group as the layout loop above.
                idx = obj.m_buttons[tab_num].Count % 3 == 0 ? obj.m_buttons[tab_num].Count / 3 : obj.m_buttons[tab_num].Count / 3 + 1;
                obj.m_frame_height_max[x] += 80f + obj.m_base_y + 70 * (idx - 1);
            }
            // With self-destruct shown, the status tab adds 240 + 170 + 100 + 240 + 100 and then
            // this 30, for a total of 880.
            obj.m_frame_height_max[x] += 30f;
        }
        // Only the first tab's height sizes the window.
        obj.m_frame.setWindowSize(670f, 280f, 670f, obj.m_frame_height_max[0]);
        obj.m_frame.m_frameColor = new Color(1, 1, 1, 0);//背景は透明
        obj.m_frame.m_pos = new IRes.Math.Vector3(15, 90 + obj.m_base, 0);
        obj.m_frame.drawScrollBerHeight = true;
        obj.m_frame.drawScrollBerWidth = false;
        // The frame calls back into frame_main and frame_draw, which handle the tab picked by
        // m_tab_index.
        obj.m_frame.addObject(new IResCallBackObject(
            obj.frame_main,
            obj.frame_draw
            ));
        return obj;
    }

    public override void update()
    {

    }
    /// <summary>
    /// This clears the shared content object, so when one was passed to createObject the caller's
    /// selections are cleared too.
    /// </summary>
    public override void FilterReset()
    {
        m_filter_content.Reset();
    }
    public override void main(IResInput input)
    {
        m_frame.main(input);
    }

    public override void draw()
    {
        // The frame and title positions are rebuilt from m_base on every draw, so a change to
        // m_base moves them on the next frame.
        m_frame.m_pos = new IRes.Math.Vector3(15, 90 + m_base, 0);
        m_frame.draw();

        m_title.m_pos = new UnityEngine.Vector3(35f, 65f + m_base, 0f);
        m_title.Update();
        m_title.Draw();
    }

    protected override int frame_main(IResInput input)
    {
        // Only the tab picked by m_tab_index takes input. Hidden groups keep their bits unchanged.
        int[] tabBundle = m_bundle[m_tab_index];
        // 出入れがあるタブに絞る
        foreach (int tab_num in tabBundle)
        {
            List<IResTouchButton> buttons = m_buttons[tab_num];
            List<int> b_to_index = m_buttons_to_index[tab_num];
            for (int i = 0; i < buttons.Count; i++)
            {
                if (buttons[i].isTouchUp(input))
                {
                    // ここで指定あり・なしの切り替えを行う
                    int param = m_filter_content.GetParam(tab_num);
                    // XOR flips only this option's bit. Pressing the same button twice restores
                    // the previous mask.
                    param ^= ShipFilterMenu.BITS[tab_num][b_to_index[i]];
                    m_filter_content.SetParam(tab_num, param);
                    // The break leaves only this group's loop, so each group can toggle at most
                    // one option per frame.
                    break;
                }
            }
        }

        // This always returns 0.
        return 0;
    }

    protected override void frame_draw(IRes.Math.Vector3 scroll)
    {
        int[] tabBundle = m_bundle[m_tab_index];
        float py = 0;
        foreach (int tab_num in tabBundle)
        {
            // タイトル表示
            m_list_title[tab_num].m_pos = new UnityEngine.Vector3(60f, py + m_base_y + 10f, 0f);
            m_list_title[tab_num].Update();


            List<IResTouchButton> buttons = m_buttons[tab_num];
            short[,] sequence = m_sequence_time[tab_num];
            List<int> b_to_index = m_buttons_to_index[tab_num];
            
            for (int i = 0; i < buttons.Count; i++)
            {
                // Positions are recomputed here using the same three-column grid as createObject.
                // Only the row stacking comes from py.
                buttons[i].Pos.Set(70 + 188 * (i % 3), (m_base_y + 50) + py + 70 * (i / 3), 0);
                int param = m_filter_content.GetParam(tab_num);
                if ((param & BITS[tab_num][b_to_index[i]]) > 0)
                {
                    buttons[i].m_object.color = new SpriteAnimetion.Color(1, 1, 1, 1);
                    // m_button_anim is one object shared by all labels, so its colour has to be
                    // set per button right before the label is drawn.
                    m_button_anim.color = new SpriteAnimetion.Color(1, 1, 1, 1);
                }
                else
                {
                    buttons[i].m_object.color = new SpriteAnimetion.Color(0.3f, 0.3f, 0.3f, 1);
                    m_button_anim.color = new SpriteAnimetion.Color(0.3f, 0.3f, 0.3f, 1);
                }
                buttons[i].draw();

                // This draws the option's label over its button, using the sequence number from
                // column 0 and shifting right by the column 1 offset. For example, the beam row
                // adds 55 to the button's x, and the label sits 13 below the button's top.
                m_button_anim.drawSetSequenceAndTime(sequence[b_to_index[i], 0], 0.0f, Matrix44.createTranslate(70 + 188 * (i % 3) + sequence[b_to_index[i], 1], 50 + (m_base_y + py + 70 * (i / 3)) + 13, 0));
            }
            // This stacks the next group with the same height formula as createObject, so drawing
            // and frame sizing stay in line.
            py += m_base_y + 80f + 70 * ((buttons.Count-1) / 3);


            m_list_title[tab_num].Draw();
        }
    }

    /// <summary>
    /// This returns the live content object rather than a copy, so it reflects later toggles.
    /// </summary>
    public override IFilterContent getContent()
    {
        return m_filter_content;
    }
}
