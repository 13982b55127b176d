/*
 * Builds and runs a tabbed character filter panel in which each category (rarity, suicide, voice,
 * operator, effect, ability effect) keeps one int bit mask, and each toggle button flips one bit
 * of it. createObject groups the six categories into three tabs and creates one button per row of
 * each category's animation table. It also works out every tab's content height and hands
 * frame_main and frame_draw to a scrolling frame as callbacks. main passes input to that frame.
 * frame_main XORs the touched button's bit into the shared CharaFilterContent, and frame_draw
 * reads the same masks on every draw to show each button lit or dimmed.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using IRes;
using IRes.Math;
using UnityEngine;

public class CharaFilterMenu : FilterMenu 
{
    /// <summary>
    /// Holds one bit mask per FILTER_LIST slot, indexed by category number. The array is sized from
    /// the enum's name count, so MAX adds a seventh slot that no button in this menu reads or
    /// writes.
    /// </summary>
    public class CharaFilterContent : IFilterContent
    {
        public CharaFilterContent()
        {
            m_filter_params = new int[Enum.GetNames(typeof(FILTER_LIST)).Length];
        }

        /// <summary>
        /// A null source gives all-zero masks. Otherwise Clone copies the ints, so toggling bits on
        /// the copy leaves the source's masks unchanged.
        /// </summary>
        public CharaFilterContent(CharaFilterContent param)
        {
            if(param == null)
            {
                m_filter_params = new int[Enum.GetNames(typeof(FILTER_LIST)).Length];
            }
            else
            {
                m_filter_params = (int[])param.m_filter_params.Clone();
            }
        }

        public enum FILTER_LIST
        {
            RARE,
            SUICIDE,
            VOICE,
            OPERATOR,
            EFFECT,
            A_EFFECT,
            MAX
        }

        public int GetParam(FILTER_LIST filter)
        {
            return GetParam((int)filter);
        }

        public void SetParam(FILTER_LIST filter, int param)
        {
            SetParam((int)filter, param);
        }

        /// <summary>
        /// Swaps in a fresh zeroed array, which clears every category at once. Holders of this same
        /// object see the cleared masks.
        /// </summary>
        public override void Reset()
        {
            m_filter_params = new int[Enum.GetNames(typeof(FILTER_LIST)).Length];
        }
    }

    /// <summary>
    /// Every category's bits start again at bit 0, so values overlap across categories and only
    /// mean something inside their own category's mask. A constant's position in its category's
    /// *_BIT array is the button index that toggles it.
    /// </summary>
    public const int RARE_N     = 1 << 0;
    public const int RARE_NP    = 1 << 1;
    public const int RARE_R     = 1 << 2;
    public const int RARE_RP    = 1 << 3;
    public const int RARE_SR    = 1 << 4;
    public const int RARE_UR    = 1 << 5;
    public const int RARE_FR    = 1 << 6;
    public const int RARE_SFR   = 1 << 7;

    public const int SUICIDE_POINT   = 1 << 0;

    public const int VOICE_ON  = 1 << 0;
    public const int VOICE_OFF = 1 << 1;

    public const int OPERATOR_ON  = 1 << 0;
    public const int OPERATOR_OFF = 1 << 1;

    public const int EFFECT_POWER       = 1 << 0;
    public const int EFFECT_DEFENSE     = 1 << 1;
    public const int EFFECT_DEFDOWN     = 1 << 2;
    public const int EFFECT_RESPONSE    = 1 << 3;
    public const int EFFECT_SPEED       = 1 << 4;
    public const int EFFECT_HIT         = 1 << 5;
    public const int EFFECT_WAKE        = 1 << 6;
    public const int EFFECT_ESCAPE      = 1 << 7;
    public const int EFFECT_CRITICAL    = 1 << 8;
    public const int EFFECT_PROTECTION  = 1 << 9;
    public const int EFFECT_OTHER       = 1 << 10;

    public const int A_EFFECT_POWER       = 1 << 0;
    public const int A_EFFECT_DEFENSE     = 1 << 1;
    public const int A_EFFECT_RESPONSE    = 1 << 2;
    public const int A_EFFECT_SPEED       = 1 << 3;
    public const int A_EFFECT_HIT         = 1 << 4;
    public const int A_EFFECT_WAKE        = 1 << 5;
    public const int A_EFFECT_OTHER       = 1 << 6;

    public static readonly int[] RARE_BIT = new int[]{ 
                RARE_N,
                RARE_NP,
                RARE_R,
                RARE_RP,
                RARE_SR,
                RARE_UR,
                RARE_FR,
                RARE_SFR};
    public static readonly int[] SUICIDE_BIT = new int[]{SUICIDE_POINT};
    public static readonly int[] VOICE_BIT = new int[] { VOICE_ON, VOICE_OFF};
    public static readonly int[] OPERATOR_BIT = new int[] { OPERATOR_ON, OPERATOR_OFF};
    public static readonly int[] EFFECT_BIT = new int[]{ 
                EFFECT_POWER,
                EFFECT_DEFENSE,
                EFFECT_DEFDOWN,
                EFFECT_RESPONSE,
                EFFECT_SPEED,
                EFFECT_HIT,
                EFFECT_WAKE,
                EFFECT_ESCAPE,
                EFFECT_CRITICAL,
                EFFECT_PROTECTION,
                EFFECT_OTHER
    };
    public static readonly int[] A_EFFECT_BIT = new int[]{ 
                A_EFFECT_POWER,
                A_EFFECT_DEFENSE,
                A_EFFECT_RESPONSE,
                A_EFFECT_SPEED,
                A_EFFECT_HIT,
                A_EFFECT_WAKE,
                A_EFFECT_OTHER
    };

    /// <summary>
    /// Indexed by category number in FILTER_LIST order, so BITS[c][i] is the bit toggled by button
    /// i of category c. Each inner array's length must equal the row count of that category's
    /// animation table, because createObject creates one button per row and then indexes BITS with
    /// the row number.
    /// </summary>
    public static readonly List<int[]> BITS = new List<int[]>
    {
        RARE_BIT,
        SUICIDE_BIT,
        VOICE_BIT,
        OPERATOR_BIT,
        EFFECT_BIT,
        A_EFFECT_BIT
    };

    private CharaFilterContent m_filter_content = new CharaFilterContent();

    /// <summary>
    /// One row per button of the category. frame_draw uses column 0 as the label's sequence number
    /// and adds column 1 to the label's x position.
    /// </summary>
    private static short[,] rareTypeAnimNo = new short[,] 
    {
                                            { 11, 41 },
                                            { 12, 33 },
                                            { 13, 54 },
                                            { 14, 46 },
                                            { 15, 49 },
                                            { 16, 49 },
                                            { 17, 49 },
                                            { 18, 44 },
                                        };
    private static short[,] suicideTypeAnimNo = new short[,]
                                        {
                                            { 25, 28 },
                                        };
    private static short[,] voiceTypeAnimNo = new short[,]
                                        {
                                            { 48, 62 },
                                            { 49, 62 },
                                        };
    private static short[,] operatorTypeAnimNo = new short[,]
                                        {
                                            { 48, 62 },
                                            { 49, 62 },
                                        };
    private static short[,] effectTypeAnimNo = new short[,]
                                        {
                                            { 37, 43 },
                                            { 39, 43 },
                                            { 38, 43 },
                                            { 40, 49 },
                                            { 41, 49 },
                                            { 42, 50 },
                                            { 45, 49 },
                                            { 43, 49 },
                                            { 44, 33 },
                                            { 46, 59 },
                                            { 47, 52 },
                                        };
    private static short[,] abilityEffectTypeAnimNo = new short[,]
                                        {
                                            { 37, 43 },
                                            { 39, 43 },
                                            { 40, 49 },
                                            { 41, 49 },
                                            { 42, 50 },
                                            { 45, 49 },
                                            { 47, 52 },
                                        };
    /// <summary>
    /// Tabs as lists of category numbers: tab 0 holds categories 0 to 3, tab 1 holds the effect
    /// category, and tab 2 holds the ability effect category.
    /// </summary>
    private static int[] statusBundle = new int[] { 0, 1, 2, 3 };
    private static int[] skillBundle = new int[] { 4 };
    private static int[] abilityBundle = new int[] { 5 };
    /// <summary>
    /// Heading sequence number for each category, indexed by category number rather than by tab.
    /// </summary>
    private static short[] listTitle = new short[]{50, 52, 56, 58, 57, 57};

    /// <summary>
    /// createObject appends the six table row counts in category order on every call, and entries
    /// are read only by category index 0 to 5.
    /// </summary>
    public static List<int> m_chara_filter_tag = new List<int>();

    /// <summary>
    /// The given filter is kept by reference, so the caller's object is toggled directly. A filter
    /// of any type other than CharaFilterContent makes the cast throw InvalidCastException.
    /// </summary>
    public static FilterMenu createObject(bool suicide_flag, IFilterContent filter)
    {
        CharaFilterMenu menu = new CharaFilterMenu();

        // Six is the number of categories, not tabs; the button, index and title arrays below are
        // indexed by category.
        int tab_size = 6;

        menu.m_buttons = new List<IResTouchButton>[tab_size];
        menu.m_buttons_to_index = new List<int>[tab_size];

        menu.m_list_title = new SpriteAnimeObject[tab_size];

        menu.m_suicide_flag = suicide_flag;

        if (filter != null)
        {
            menu.m_filter_content = (CharaFilterContent)filter;
        }

        menu.m_base = 200;
		
        m_chara_filter_tag.Add(rareTypeAnimNo.GetLength(0));
        m_chara_filter_tag.Add(suicideTypeAnimNo.GetLength(0));
        m_chara_filter_tag.Add(voiceTypeAnimNo.GetLength(0));
        m_chara_filter_tag.Add(operatorTypeAnimNo.GetLength(0));
        m_chara_filter_tag.Add(effectTypeAnimNo.GetLength(0));
        m_chara_filter_tag.Add(abilityEffectTypeAnimNo.GetLength(0));
        menu.m_sequence_time.Add(rareTypeAnimNo);
        menu.m_sequence_time.Add(suicideTypeAnimNo);
        menu.m_sequence_time.Add(voiceTypeAnimNo);
        menu.m_sequence_time.Add(operatorTypeAnimNo);
        menu.m_sequence_time.Add(effectTypeAnimNo);
        menu.m_sequence_time.Add(abilityEffectTypeAnimNo);
        menu.m_base_y = 20f;

        int[] status_bundle = statusBundle;
        // Without the flag, category 1 is dropped from tab 0. Its button list and title are then
        // never created and stay null, which is harmless only because every later loop walks the
        // bundle lists rather than 0 to 5.
        if(menu.m_suicide_flag == false)
        {
            status_bundle = statusBundle.Where(x => x != 1).ToArray();
        }

        menu.m_bundle.Add(status_bundle);
        menu.m_bundle.Add(skillBundle);
        menu.m_bundle.Add(abilityBundle);
        menu.m_max_tab = menu.m_bundle.Count;

        //ボタンリスト
        menu.m_bundle.ForEach(bundle =>
        {
            // Vertical offset restarts at zero for each tab, because each tab scrolls its own
            // content.
            float height = 0;

            foreach (int index in bundle)
            {
                int anime_size = m_chara_filter_tag[index];
                int bykey_index = 0;

                menu.m_buttons[index] = new List<IResTouchButton>();
                menu.m_buttons_to_index[index] = new List<int>();
                for (int i = 0; i < anime_size; i++)
                {
                    SpriteAnimeObject button_anim = new SpriteAnimeObject();
                    button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
                    button_anim.ChangeSeq((short)63);

                    IResTouchButton button = new IResTouchButton();
                    button.setSpriteAnime(button_anim, 0, 0, false, false);
                    button.noTouchIndex = (short)63;
                    button.onTouchIndex = (short)63;
                    button.m_touchSe = 4;

                    button.Width = 158;
                    button.Height = 50;

                    // Three columns, 188 apart. For example, button 4 sits in column 1 and row 1,
                    // so it gets x = 70 + 188 = 258 and y = 50 + 20 + height + 70.
                    button.Pos.Set((float)(70 + 188 * (bykey_index % 3)), (float)50+(menu.m_base_y + height + 70 * (bykey_index / 3)), 0);

                    // Sets the starting tint from the incoming filter: full white if the button's
                    // bit is set, 0.3 grey if not.
                    if((((IFilterContent)menu.m_filter_content).GetParam(index) & BITS[index][i]) > 0)
                    {
                        button.m_object.color = new SpriteAnimetion.Color(1.0f, 1.0f, 1.0f, 1.0f);
                    }
                    else
                    {
                        button.m_object.color = new SpriteAnimetion.Color(0.3f, 0.3f, 0.3f, 1.0f);
                    }

                    menu.m_buttons[index].Add(button);
                    // Maps the button's list position to its bit index in BITS. Here the mapping
                    // is the identity, and frame_main and frame_draw always look bits up through
                    // it.
                    menu.m_buttons_to_index[index].Add(i);
                    bykey_index++;
                }
                // Advances past this category's rows plus a gap. For 8 rarity buttons, (8 - 1) / 3
                // = 2, so the step is 80 + 20 + 140 = 240.
                height += 80f + menu.m_base_y + 70 * ((bykey_index - 1) / 3);
            }
        });

        //ボタンアニメ
        menu.m_button_anim = new SpriteAnimeObject();
        menu.m_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2plus.bytes");
        menu.m_button_anim.ChangeSeq((short)11);
        menu.m_button_anim.m_pos = new UnityEngine.Vector3(0, 100 + menu.m_base, 0);

        //見出し
        menu.m_title = new SpriteAnimeObject();
        menu.m_title.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2plus.bytes");
        menu.m_title.ChangeSeq(0);
        menu.m_title.m_pos = new UnityEngine.Vector3(35f, 65f + menu.m_base, 0);

        // Computes each tab's scrollable height with the same per-category step that the button
        // layout uses. Tab 0 with the suicide category is 240 + 100 + 100 + 100 + 30 = 570;
        // without it, the total is 470.
        for (int tab = 0; tab < menu.m_bundle.Count; tab++)
        {
            int count = 0;
            menu.m_frame_height_max.Add(0);

            foreach (int bundle in menu.m_bundle[tab])
            {
                menu.m_list_title[bundle] = new SpriteAnimeObject();
                menu.m_list_title[bundle].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2plus.bytes");
                menu.m_list_title[bundle].ChangeSeq(listTitle[bundle]);
                menu.m_list_title[bundle].m_pos = new UnityEngine.Vector3(60f, menu.m_base + menu.m_frame_height_max[tab] + 10, 0);

                // Integer ceiling of buttons / 3, giving the row count. For example, 8 buttons
                // give 10 / 3 = 3 rows.
                count = (menu.m_buttons[bundle].Count + 2) / 3;
                menu.m_frame_height_max[tab] += 80f + menu.m_base_y + 70 * (count - 1);
            }
            menu.m_frame_height_max[tab] += 30;
        }

        // The window is sized from tab 0's height only; the other tabs' heights are stored but not
        // applied here.
        menu.m_frame.setWindowSize(670, 280, 670, menu.m_frame_height_max[0]);
        // Zero alpha makes the frame's own background invisible, so only its contents and scroll
        // bar show.
        menu.m_frame.m_frameColor = new UnityEngine.Color(1.0f, 1.0f, 1.0f, 0.0f);
        menu.m_frame.m_pos = new IRes.Math.Vector3(15f, 90f + menu.m_base, 0);
        menu.m_frame.drawScrollBerHeight = true;
        menu.m_frame.drawScrollBerWidth = false;
        // Registers the two callbacks through which the frame drives this menu's button input and
        // drawing.
        menu.m_frame.addObject(new IResCallBackObject(menu.frame_main, menu.frame_draw));

        return menu;
    }

    public override void update()
    {
    }

    /// <summary>
    /// Resets the shared content object in place, so a reference earlier returned by getContent
    /// also reads the cleared masks.
    /// </summary>
    public override void FilterReset()
    {
        this.m_filter_content.Reset();
    }

    //入力処理
    public override void main(IResInput input)
    {
        // Routes input only through the frame, which holds the frame_main callback registered by
        // createObject.
        m_frame.main(input);
    }

    //描画処理
    public override void draw()
    {
        // Reapplies the frame and title positions on every draw, relative to m_base, so a change
        // to m_base takes effect on the next frame.
        m_frame.m_pos = new IRes.Math.Vector3(15f, 90f + this.m_base, 0);
        m_frame.draw();

        m_title.m_pos = new UnityEngine.Vector3(35f, 65f + m_base, 0);
        m_title.Update();
        m_title.Draw();
    }

    /// <summary>
    /// Handles only the categories on the current tab, so buttons on hidden tabs cannot toggle.
    /// </summary>
    protected override int frame_main(IResInput input)
    {
        int[] current_list = m_bundle[m_tab_index];

        foreach(int index in current_list)
        {
            List<IResTouchButton> current_button = m_buttons[index];
            List<int> bit = m_buttons_to_index[index];

            for (int i = 0; i < current_button.Count; i++)
            {
                // ON/OFFの処理
                if (current_button[i].isTouchUp(input))
                {
                    int param = ((IFilterContent)m_filter_content).GetParam(index);
                    // XOR flips one bit. For example, a rarity mask of 0b101 with button 1
                    // (RARE_NP = 2) touched becomes 0b111, and a second touch restores 0b101.
                    param ^= BITS[index][bit[i]];
                    ((IFilterContent)m_filter_content).SetParam(index, param);
                    // Stops at the first released button within this category; the other
                    // categories on the tab are still checked.
                    break;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Redraws the current tab's headings, buttons and button labels, recomputing layout on every
    /// call instead of relying on the positions set by createObject.
    /// </summary>
    protected override void frame_draw(IRes.Math.Vector3 scroll)
    {
        int[] current_list = m_bundle[m_tab_index];

        float height = 0;

        foreach (int index in current_list)
        {
            // Heading y is relative to the frame's content, unlike the m_base-relative position
            // assigned in createObject.
            m_list_title[index].m_pos = new UnityEngine.Vector3(60f, height + m_base_y + 10, 0);
            m_list_title[index].Update();

            List<IResTouchButton> current_button = m_buttons[index];
            short[,] current_anim_time = m_sequence_time[index];
            List<int> bit = m_buttons_to_index[index];
            for (int i = 0; i < current_button.Count; i++)
            {
                // Uses the same column and row formula as createObject; the two must stay in step
                // for touch positions to match the drawn labels.
                current_button[i].Pos.Set((float)(70 + 188 * (i % 3)), (float)50+(m_base_y + height + 70 * (i / 3)), 0);

                // ON/OFFの処理
                if ((((IFilterContent)m_filter_content).GetParam(index) & BITS[index][bit[i]]) > 0)
                {
                    current_button[i].m_object.color = new SpriteAnimetion.Color(1.0f, 1.0f, 1.0f, 1.0f);
                    // The single shared label animation is recoloured for each button just before
                    // its label is drawn, so every label matches its own button's lit or dim
                    // state.
                    this.m_button_anim.color = new SpriteAnimetion.Color(1.0f, 1.0f, 1.0f, 1.0f);
                }
                else
                {
                    current_button[i].m_object.color = new SpriteAnimetion.Color(0.3f, 0.3f, 0.3f, 1.0f);
                    this.m_button_anim.color = new SpriteAnimetion.Color(0.3f, 0.3f, 0.3f, 1.0f);
                }

                current_button[i].draw();

                // Draws the label sequence from column 0 of the category's table, shifted right by
                // column 1 and down 13 from the button's top.
                m_button_anim.drawSetSequenceAndTime(current_anim_time[bit[i], 0], 0.0f, Matrix44.createTranslate((float)(70 + 188 * (i % 3) + current_anim_time[bit[i], 1]), 50f + (m_base_y + height + 70 * (i / 3)) + 13, 0));
            }

            // Same height step as createObject and the frame height loop; if one is changed, all
            // three must be changed together.
            height += m_base_y + 80f + 70 * ((current_button.Count - 1) / 3);
            m_list_title[index].Draw();
        }
    }

    /// <summary>
    /// Returns the live content object rather than a copy, so later toggles and resets show through
    /// to the caller.
    /// </summary>
    public override IFilterContent getContent()
    {
        return m_filter_content;
    }
}
