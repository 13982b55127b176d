/*
 * Builds and runs a unit filter panel of seven categories of toggle buttons, where each bit of a
 * category's int parameter matches one button, grouped into two tabs. createObject lays out the
 * buttons for each category, colors them from the current UnitFilterContent and measures each
 * tab's scroll height. frame_main flips a bit when a button is released, and frame_draw
 * repositions and tints the current tab's buttons from those bits every frame. UnitFilterContent
 * holds one int per category indexed by FILTER_LIST, and the BITS, animation and title tables are
 * indexed the same way.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

using IRes;
using IRes.Math;
using Vector3 = IRes.Math.Vector3;



public class UnitFilterMenu : FilterMenu
{
    /// <summary>
    /// Named single-bit masks per category; each group repeats the values of the matching *_BIT
    /// array, e.g. RARE_SR = 16 = RARE_BIT[4].
    /// </summary>
    public const int RARE_N = 1;
    public const int RARE_NP = 2;
    public const int RARE_R = 4;
    public const int RARE_RP = 8;
    public const int RARE_SR = 16;
    public const int RARE_UR = 32;
    public const int RARE_FR = 64;
    public const int RARE_SFR = 128;

    public const int RIGHTNESS_SPACE = 1;
    public const int RIGHTNESS_GROUND = 2;
    public const int RIGHTNESS_WARTER = 4;
    public const int RIGHTNESS_SPACE_S = 8;
    public const int RIGHTNESS_GROUND_S = 16;
    public const int RIGHTNESS_WARTER_S = 32;

    public const int SUICIDE = 1;
    public const int SUICIDE_POINT = 2;

    public const int WEAPON_SPARK = 1;
    public const int WEAPON_OBJECT_F = 2;
    public const int WEAPON_BEAM_F = 4;
    public const int WEAPON_OBJECT = 8;
    public const int WEAPON_BEAM = 16;
    public const int WEAPON_BEAM_S = 32;
    public const int WEAPON_SPACIAL = 64;

    public const int RANGE_SHORT = 1;
    public const int RANGE_MIDDLE = 2;
    public const int RANGE_LONG = 4;

    public const int WAKE_ON = 1;
    public const int WAKE_OFF = 2;

    public const int EFFECT_POWER = 1;
    public const int EFFECT_DEFENSE = 2;
    public const int EFFECT_RESPONSE = 4;
    public const int EFFECT_SPEED = 8;
    public const int EFFECT_HIT = 16;
    public const int EFFECT_WAKE = 32;
    public const int EFFECT_PROTECTION = 64;
    public const int EFFECT_OTHER = 128;

    private UnitFilterContent m_filter_content = new UnitFilterContent();

    /// <summary>
    /// レアリティ指定インデックス
    /// </summary>
    public static readonly int[] RARE_BIT = new int[]
    {
        1 << 0, 1 << 1, 1 << 2, 1 << 3, 1 << 4, 1 << 5, 1 << 6, 1 << 7
    };

    /// <summary>
    /// 宇宙適正地上適性指定インデックス
    /// 1<<0     宇宙
    /// 1<<1     地上
    /// 1<<2     水中
    /// 1<<3     宇宙
    /// 1<<4     地上
    /// 1<<5     水中
    /// </summary>
    public static readonly int[] RIGHTNESS_BIT = new int[]
    {
        1 << 0, 1 << 1, 1 << 2, 1 << 3, 1 << 4, 1 << 5
    };

    /// <summary>
    /// 自爆攻撃指定インデックス
    /// </summary>
    public static readonly int[] SUICIDE_BIT = new int[]
    {
        1 << 0, 1 << 1
    };

    /// <summary>
    /// 攻撃の種類指定インデックス
    /// </summary>
    public static readonly int[] WEAPON_BIT = new int[]
    {
        1 << 0, 1 << 1, 1 << 2, 1 << 3, 1 << 4, 1 << 5, 1 << 6
    };

    /// <summary>
    /// 攻撃範囲指定インデックス
    /// 1<<0     単体
    /// 1<<1     2-3
    /// 1<<2     4-
    /// </summary>
    public static readonly int[] RANGE_BIT = new int[]
    {
        1 << 0, 1 << 1, 1 << 2
    };

    /// <summary>
    /// 防御能力指定インデックス
    /// 1<<0     防御能力あり
    /// 1<<1     防御能力なし
    /// </summary>
    public static readonly int[] WAKE_BIT = new int[]
    {
        1 << 0, 1 << 1
    };

    /// <summary>
    /// 補助効果指定インデックス
    /// 1<<0     攻撃力
    /// 1<<1     防御力
    /// 1<<2     反応力
    /// 1<<3     速力
    /// 1<<4     命中・回避
    /// 1<<5     受け
    /// 1<<6     支援
    /// 1<<7     その他
    /// </summary>
    public static readonly int[] EFFECT_BIT = new int[]
    {
        1 << 0, 1 << 1, 1 << 2, 1 << 3, 1 << 4, 1 << 5, 1 << 6, 1 << 7
    };

    /// <summary>
    /// Indexed by FILTER_LIST ordinal: BITS[b][i] is the mask for button i of category b, so the
    /// order must match the enum and the animation tables.
    /// </summary>
    public static readonly List<int[]> BITS = new List<int[]>()
    {
        RARE_BIT, RIGHTNESS_BIT, SUICIDE_BIT, WEAPON_BIT, RANGE_BIT, WAKE_BIT, EFFECT_BIT
    };

    #region アニメ素材
    /// <summary>
    /// Each row is one button of the category: column 0 is the sequence drawn over the button and
    /// column 1 an x offset added to the button's left edge; the row count also sets how many
    /// buttons the category gets.
    /// </summary>
    private static short[,] rareTypeAnimNo = new short[,]
    {
            { 11,41},
            { 12,33},
            { 13,54},
            { 14,46},
            { 15,49},
            { 16,49},
            { 17,49},
            { 18,44},
    };
    private static short[,] rightnessTypeAnimNo = new short[,]
    {
            { 20, 29 },
            { 19, 29 },
            { 21, 29 },
            { 23, 29 },
            { 22, 29 },
            { 24, 29 },
    };
    private static short[,] suicideTypeAnimNo = new short[,]
    {
            { 26, 59 },
            { 25, 28 },
    };
    private static short[,] weaponTypeAnimNo = new short[,]
    {
            { 27, 59 },
            { 28, 59 },
            { 29, 35 },
            { 30, 50 },
            { 31, 55 },
            { 32, 35 },
            { 33, 59 },
    };
    private static short[,] rangeTypeAnimNo = new short[,]
    {
            { 34, 50 },
            { 35, 51 },
            { 36, 50 },
    };
    private static short[,] wakeTypeAnimNo = new short[,]
    {
            { 48, 62 },
            { 49, 62 },
    };
    private static short[,] effectTypeAnimNo = new short[,]
    {
            { 37, 43 },
            { 39, 43 },
            { 40, 49 },
            { 41, 49 },
            { 42, 50 },
            { 45, 49 },
            { 46, 59 },
            { 47, 52 },
    };
    #endregion

    /// <summary>
    /// タブバンドル
    /// </summary>
    private static int[] statusBundle = new int[]
    {
            (int)UnitFilterContent.FILTER_LIST.RARE,
            (int)UnitFilterContent.FILTER_LIST.RIGHTNESS,
            (int)UnitFilterContent.FILTER_LIST.SUICIDE,
            (int)UnitFilterContent.FILTER_LIST.WEAPON,
            (int)UnitFilterContent.FILTER_LIST.RANGE,
            (int)UnitFilterContent.FILTER_LIST.WAKE,
    };

    /// <summary>
    /// タブバンドル
    /// </summary>
    private static int[] abilityBundle = new int[]
    {
            (int)UnitFilterContent.FILTER_LIST.EFFECT,
    };

    /// <summary>
    /// リストタイトル
    /// </summary>
    private static short[] listTitle = new short[]
    {
            50,
            51,
            52,
            53,
            54,
            55,
            57
    };

    /// <summary>
    /// Button counts per category, appended in FILTER_LIST order by createObject and read by
    /// category index, so entries 0 to 6 decide how many buttons each category gets.
    /// </summary>
    public static List<int> m_unit_filter_tag = new List<int>();


    /// <summary>
    /// The filter, when given, must be a UnitFilterContent or the cast throws; null keeps the new
    /// empty content. The per-category arrays have seven slots, filled only for categories that
    /// appear in a bundle.
    /// </summary>
    public static new FilterMenu createObject(bool suicide_flag,IFilterContent filter)
    {
        var obj = new UnitFilterMenu();
        int ALL_SIZE = 7;
        obj.m_buttons = new List<IResTouchButton>[ALL_SIZE];
        obj.m_buttons_to_index = new List<int>[ALL_SIZE];
        obj.m_list_title = new SpriteAnimeObject[ALL_SIZE];
        obj.m_suicide_flag = suicide_flag;

        if (filter != null)
        {
            obj.m_filter_content = (UnitFilterContent)filter;
        }
        obj.m_base = 200;

        m_unit_filter_tag.Add(rareTypeAnimNo.GetLength(0));
        m_unit_filter_tag.Add(rightnessTypeAnimNo.GetLength(0));
        m_unit_filter_tag.Add(suicideTypeAnimNo.GetLength(0));
        m_unit_filter_tag.Add(weaponTypeAnimNo.GetLength(0));
        m_unit_filter_tag.Add(rangeTypeAnimNo.GetLength(0));
        m_unit_filter_tag.Add(wakeTypeAnimNo.GetLength(0));
        m_unit_filter_tag.Add(effectTypeAnimNo.GetLength(0));


        obj.m_sequence_time.Add(rareTypeAnimNo);
        obj.m_sequence_time.Add(rightnessTypeAnimNo);
        obj.m_sequence_time.Add(suicideTypeAnimNo);
        obj.m_sequence_time.Add(weaponTypeAnimNo);
        obj.m_sequence_time.Add(rangeTypeAnimNo);
        obj.m_sequence_time.Add(wakeTypeAnimNo);
        obj.m_sequence_time.Add(effectTypeAnimNo);

        obj.m_base_y = 20;

        int[] status = statusBundle;
        // Without the suicide flag the SUICIDE category is dropped from the first tab, so it gets
        // no buttons, title or height.
        if (!obj.m_suicide_flag)
        {
            status = statusBundle.Where(x => x != (int)UnitFilterContent.FILTER_LIST.SUICIDE).ToArray();
        }

        // タブのバンドルに登録
        obj.m_bundle.Add(status);
        obj.m_bundle.Add(abilityBundle);

        // Two tabs: the status categories and the effect category.
        obj.m_max_tab = obj.m_bundle.Count;

        obj.m_bundle.ForEach(bundle =>
        {
            float height = 0;
            foreach (var b in bundle)
            {
                int length = m_unit_filter_tag[b];
                int counter = 0;
                obj.m_buttons[b] = new List<IResTouchButton>();
                obj.m_buttons_to_index[b] = new List<int>();
                for (int i = 0; i < length; i++)
                {
                    var buttonAnime = new SpriteAnimeObject();
                    buttonAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
                    buttonAnime.ChangeSeq(63);
                    var button = new IResTouchButton();
                    button.setSpriteAnime(buttonAnime, 0, 0, false, false);
                    button.noTouchIndex = 63;
                    button.onTouchIndex = 63;
                    button.m_touchSe = 4;
                    button.Width = 158;
                    button.Height = 50;
                    // Three buttons per row, 188 apart horizontally and 70 vertically; for the
                    // fifth button (counter 4) of the first category with m_base_y 20, x = 70 +
                    // 188 = 258 and y = 50 + 20 + 70 = 140.
                    button.Pos.Set(70 + 188 * (counter % 3), 50 + (obj.m_base_y + height + 70 * (counter / 3)), 0);
                    int current = obj.m_filter_content.GetParam(b);
                    // Selected bits are drawn at full brightness, unselected ones dimmed to 0.3.
                    if ((current & BITS[b][i]) > 0)
                    {
                        button.m_object.color = new SpriteAnimetion.Color(1, 1, 1, 1);
                    }
                    else
                    {
                        button.m_object.color = new SpriteAnimetion.Color(0.3f, 0.3f, 0.3f, 1);
                    }
                    obj.m_buttons[b].Add(button);
                    obj.m_buttons_to_index[b].Add(i);

                    counter++;
                }

                // The next category starts below this one at 80 + m_base_y plus 70 per extra row;
                // eight buttons add 100 + 70 * 2 = 240.
                height += 80 + obj.m_base_y + 70 * ((counter - 1) / 3);
            }
        });

        obj.m_button_anim = new SpriteAnimeObject();
        obj.m_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2plus.bytes");
        obj.m_button_anim.ChangeSeq(11);
        obj.m_button_anim.m_pos = new UnityEngine.Vector3(0, 100 + obj.m_base, 0);

        obj.m_title = new SpriteAnimeObject();
        obj.m_title.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2plus.bytes");
        obj.m_title.ChangeSeq(0);
        obj.m_title.m_pos = new UnityEngine.Vector3(35, 65 + obj.m_base, 0);


        for (int i = 0; i < obj.m_bundle.Count; i++)
        {
            int rows = 0;
            obj.m_frame_height_max.Add(0f);
            foreach (var b in obj.m_bundle[i])
            {
                obj.m_list_title[b] = new SpriteAnimeObject();
                obj.m_list_title[b].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2plus.bytes");
                obj.m_list_title[b].ChangeSeq(listTitle[b]);
                obj.m_list_title[b].m_pos = new UnityEngine.Vector3(60, obj.m_base + obj.m_frame_height_max[i] + 10, 0);

                // Rows are rounded up (8 buttons give 3 rows, 6 give 2), so the total matches the
                // layout height used in frame_draw; the extra 30 added after the loop pads the
                // tab's bottom.
                rows = obj.m_buttons[b].Count % 3 == 0 ? obj.m_buttons[b].Count / 3 : (obj.m_buttons[b].Count / 3) + 1;
                obj.m_frame_height_max[i] += 80 + obj.m_base_y + 70 * (rows - 1);
            }

            obj.m_frame_height_max[i] += 30;
        }

        // The window shows 670 × 280 and scrolls over the first tab's measured height; the second
        // tab's height is kept in m_frame_height_max[1].
        obj.m_frame.setWindowSize(670, 280, 670, obj.m_frame_height_max[0]);
        obj.m_frame.m_frameColor = new UnityEngine.Color(1, 1, 1, 0);
        obj.m_frame.m_pos = new IRes.Math.Vector3(15, 90 + obj.m_base, 0);
        obj.m_frame.drawScrollBerHeight = true;
        obj.m_frame.drawScrollBerWidth = false;

        // frame_main and frame_draw are handed to the frame as its content callbacks, while main
        // and draw only drive the frame and the title.
        obj.m_frame.addObject(new IResCallBackObject(obj.frame_main, obj.frame_draw));

        return obj;
    }


    public override void update()
    {
    }


    /// <summary>
    /// リセット
    /// </summary>
    public override void FilterReset()
    {
        // Clears every category to zero by replacing the parameter array; the buttons pick up the
        // change on the next frame_draw.
        m_filter_content.Reset();
    }

    public override void main(IResInput input)
    {
        m_frame.main(input);
    }

    public override void draw()
    {
        // Positions are rebuilt from m_base on every draw, so a changed m_base moves the frame and
        // title on the next frame.
        m_frame.m_pos = new Vector3(15, 90 + m_base, 0);
        m_frame.draw();

        m_title.m_pos = new UnityEngine.Vector3(35, 65 + m_base, 0);
        m_title.Update();
        m_title.Draw();
    }

    protected override int frame_main(IResInput input)
    {
        // Only the current tab's categories take input.
        int[] bundle = m_bundle[m_tab_index];
        foreach (var b in bundle)
        {
            List<IResTouchButton> buttons = m_buttons[b];
            List<int> buttons_to_index = m_buttons_to_index[b];
            for (int i = 0; i < buttons.Count; i++)
            {
                if (buttons[i].isTouchUp(input))
                {
                    int param = m_filter_content.GetParam(b);
                    // Toggles the bit for this button: param 5 with index 1 becomes 7, and a
                    // second press returns it to 5.
                    param ^= (1 << buttons_to_index[i]);
                    m_filter_content.SetParam(b, param);
                    // At most one button per category toggles per call.
                    break;
                }
            }
        }

        return 0;
    }

    protected override void frame_draw(Vector3 scroll)
    {
        int[] bundle = m_bundle[m_tab_index];
        float height = 0;
        foreach (var b in bundle)
        {
            // Titles and buttons are repositioned from the running height every frame, so the
            // layout set in createObject is recomputed here.
            m_list_title[b].m_pos = new UnityEngine.Vector3(60, height + m_base_y + 10, 0);
            m_list_title[b].Update();

            List<IResTouchButton> buttons = m_buttons[b];
            short[,] sequence_time = m_sequence_time[b];
            List<int> buttons_to_index = m_buttons_to_index[b];
            for (int i = 0; i < buttons.Count; i++)
            {
                buttons[i].Pos.Set(70 + 188 * (i % 3), 50 + (m_base_y + height + 70 * (i / 3)), 0);
                int current = m_filter_content.GetParam(b);
                if ((current & BITS[b][buttons_to_index[i]]) > 0)
                {
                    buttons[i].m_object.color = new SpriteAnimetion.Color(1, 1, 1, 1);
                    // The shared overlay animation takes the same tint as the button just before
                    // it is drawn for that button.
                    m_button_anim.color = new SpriteAnimetion.Color(1, 1, 1, 1);
                }
                else
                {
                    buttons[i].m_object.color = new SpriteAnimetion.Color(0.3f, 0.3f, 0.3f, 1);
                    m_button_anim.color = new SpriteAnimetion.Color(0.3f, 0.3f, 0.3f, 1);
                }
                buttons[i].draw();
                // The overlay sequence comes from column 0 of the category's table; its x is the
                // button's left plus column 1, and its y is the button's y plus 13.
                m_button_anim.drawSetSequenceAndTime(sequence_time[buttons_to_index[i], 0], 0f, Matrix44.createTranslate(70 + 188 * (i % 3) + sequence_time[buttons_to_index[i], 1], 50 + (m_base_y + height + 70 * (i / 3)) + 13, 0));
            }

            // Same advance as in createObject, with (buttons.Count - 1) / 3 extra rows; two
            // buttons add just m_base_y + 80.
            height += m_base_y + 80 + 70 * ((buttons.Count - 1) / 3);

            m_list_title[b].Draw();
        }
    }

    public override IFilterContent getContent()
    {
        return m_filter_content;
    }


    /// <summary>
    /// ユニットフィルターの設定を保存するクラス
    /// </summary>
    public class UnitFilterContent : IFilterContent
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UnitFilterContent()
        {
            // One int per FILTER_LIST name, MAX included, gives eight zeroed slots; a zero
            // parameter has no bits set, so every button shows dimmed.
            m_filter_params = new int[System.Enum.GetNames(typeof(FILTER_LIST)).Length];
        }

        /// <summary>
        /// フィルターのリスト
        /// </summary>
        public enum FILTER_LIST
        {
            RARE,
            RIGHTNESS,
            SUICIDE,
            WEAPON,
            RANGE,
            WAKE,
            EFFECT,

            MAX,
        }

        /// <summary>
        /// Copy constructor: null gives fresh zeroed parameters; otherwise the array is cloned, so
        /// later changes to either object do not affect the other.
        /// </summary>
        public UnitFilterContent(UnitFilterContent param)
        {
            if (param == null)
            {
                m_filter_params = new int[System.Enum.GetNames(typeof(FILTER_LIST)).Length];
            }
            else
            {
                m_filter_params = (int[])param.m_filter_params.Clone();
            }
        }

        /// <summary>
        /// パラメータゲット
        /// </summary>
        public int GetParam(FILTER_LIST filter)
        {
            // Enum wrapper over the base int-indexed accessor; the menu's own code calls the int
            // overload directly with category indices.
            return base.GetParam((int)filter);
        }

        /// <summary>
        /// パラメータセット
        /// </summary>
        public void SetParam(FILTER_LIST filter, int param)
        {
            base.SetParam((int)filter, param);
        }
        /// <summary>
        /// 全リセット
        /// </summary>
        public override void Reset()
        {
            // Allocates a new zeroed array rather than clearing the old one in place.
            m_filter_params = new int[System.Enum.GetNames(typeof(FILTER_LIST)).Length];
        }
    }
}
