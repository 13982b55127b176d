/*
 * Shows the player's option parts as a scrollable grid of thumbnails, eight per row, and runs one
 * of three flows picked by the calltype given to create. Calltype 0 picks a part for a force slot
 * and adds an "unequip" tile at index 0. Calltype 1 is storage browsing, with single sale through
 * a detail view and bulk sale through a selection mode. Calltype 5 picks a part for trade. create
 * builds m_opList and the buttons, and pageReset turns m_opList into thumbnails with dim and lock
 * rules. The owner must call main and draw every frame: main waits on any child dialog or press
 * animation, then steps the m_mode state machine. A chosen part is reported through m_callId, and
 * m_isEnd is set so the owner can close the list.
 */
using System.Collections.Generic;

using UnityEngine;

using Common = IRes.Math.Common;

using PrilaLio;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

public class OptionPartsList2
{
    /// <summary>
    /// Read once when the object is built. It caps how many parts fonc_list_main lets the player
    /// mark in bulk-sale mode, and draw shows it as the denominator of the selected count.
    /// </summary>
    public int ALL_SALE_MAX = LocalSaveData.m_present_box_disposal_num;

    /// <summary>
    /// Set when the list should close: after a part or "unequip" is reported through Call or Call2,
    /// on a flick while isNoChange holds, or when a detail view ends while m_idEndWait is set.
    /// </summary>
    public bool m_isEnd = false;
    /// <summary>
    /// Delays closing until the detail view in mode 10 finishes; at that point mode 10 turns this
    /// into m_isEnd.
    /// </summary>
    public bool m_idEndWait = false;

    /// <summary>
    /// Base position of the thumbnail grid in pageReset. m_anim_offset is added to the grid, the
    /// buttons, the titles and the counters, and its x shifts the whole screen sideways.
    /// </summary>
    public Vector3 m_pos = new Vector3(0, 0, 0);

    public Vector2 m_anim_offset = new Vector2(0, 0);

    /// <summary>
    /// Owning scene. It receives child objects through addGGeneObject, runs network threads through
    /// connectStart, and holds m_cautionObject, which dialog callbacks clear.
    /// </summary>
    MenuScene m_manager;

    /// <summary>
    /// Main state used by main: 0 browse, 5 sort menu, 10 detail, 15 block sale, 20 caution, 22/24
    /// jump to 10, 30 start single sale, 31 apply sale, 32 show result. While a request runs it
    /// holds 99, which has no case, so the switch does nothing.
    /// </summary>
    public int m_mode = 0;
    /// <summary>
    /// Action to run once the press animation m_push_anim ends: 1 enter bulk sale, 4 open the
    /// bulk-sale confirmation, 5 cancel bulk sale, 7 open the sort menu.
    /// </summary>
    int m_mode2 = 0;
    /// <summary>
    /// Index into m_opList of the tapped part. In calltype 0 it is the tile index minus one,
    /// because the unequip tile sits at index 0. Call, the fonc_ handlers and both sale threads
    /// read it, so it must not change between a confirmation and the network response.
    /// </summary>
    int m_listSelectNoNow = 0;
    /// <summary>
    /// Slot being edited, as GlobalDatas.m_userdata.m_force[m_force_offset][m_force_index]. When
    /// the offset is -1, pageReset skips the cost-over check and the unequip tile is never locked.
    /// </summary>
    int m_force_offset = -1;
    int m_force_index = 0;
    bool m_selectable = true;
    /// <summary>
    /// Loaded from LocalSaveData.opListSortNo and written back by the sort menu callback. Values 0
    /// and 1 pick the SortObject.SortId mode, and the value is also the row index into
    /// SortMenuObject2.sortType2animNo for the sort title.
    /// </summary>
    byte m_sortNo = 0;

    delegate void CallMain();

    CallMain m_main;
    CallMain m_draw;

    /// <summary>
    /// Numbered the same way as m_startWork, so FORCE is 0, LIST 1 and TRADE 5. pageReset compares
    /// against these members, while listMain uses the literals 0, 1 and 5 for the same cases.
    /// </summary>
    enum CALL
    {
        FORCE,
        LIST,
        DESIGN,
        DEVLOP_MAIN,
        DEVLOP,
        TRADE,
        END,
    }

    /// <summary>
    /// One tile per storage slot (m_op_storage): owned parts first, in m_opList order, then
    /// silhouettes. In calltype 0 the unequip tile is added at the front, so tile i shows
    /// m_opList[i-1]. pageReset rebuilds the list.
    /// </summary>
    List<ThumbnailObject> m_thumbnailObj = new List<ThumbnailObject>();
    /// <summary>
    /// Scroll frame that hosts listMain for input and listDraw for drawing; create registers both
    /// as callbacks.
    /// </summary>
    IResWindowFrame m_listFrame = new IResWindowFrame();

    /// <summary>
    /// Bottom buttons. Outside bulk mode, button 1 starts bulk sale and buttons 2 and 3 are greyed.
    /// In bulk mode, button 2 (sequence 59) confirms and button 3 (sequence 57) cancels. In any
    /// calltype other than 1 all three are inactive and transparent.
    /// </summary>
    IResTouchButton m_botton_1 = null;
    IResTouchButton m_botton_2 = null;
    IResTouchButton m_botton_3 = null;
    /// <summary>
    /// Draws the two counters in draw. Each digit is drawn as sequence 9 plus the digit.
    /// </summary>
    SpriteAnimeObject m_storage_num = new SpriteAnimeObject();
    SpriteAnimeObject m_title = new SpriteAnimeObject();
    SpriteAnimeObject m_title_sort = new SpriteAnimeObject();
    IResTouchButton m_botton_sort = new IResTouchButton();
    /// <summary>
    /// While this is set, main plays out the press animation and takes no input. When it ends, main
    /// runs the m_mode2 action.
    /// </summary>
    SpriteAnimeObject m_push_anim = new SpriteAnimeObject();

    /// <summary>
    /// Detail object driven by modes 10 and 24. When it is set, isListEnd reports the list as busy.
    /// </summary>
    public DetaileObject4 m_detaileObj = null;

    CautionObject m_caution = null;

    SortMenuObject2 m_sortMenu = null;
    /// <summary>
    /// Sale dialog driven by mode 15; main clears it and returns to mode 0 when it ends.
    /// </summary>
    BlockSale2 m_blockSale2 = null;
    /// <summary>
    /// Bulk-sale confirmation created by the m_mode2 case 4. While set, main polls it for its end
    /// and then applies or discards the bulk sale.
    /// </summary>
    public BlockSale2_overlap m_blockSale2_overlap;
    /// <summary>
    /// Parts shown in the grid, taken from GlobalDatas.m_userdata.m_ops in create and kept sorted
    /// by SortManager. Indexes line up with m_thumbnailObj, shifted by one in calltype 0.
    /// </summary>
    List<OpObject> m_opList = new List<OpObject>();
    /// <summary>
    /// Built only for calltype 0. pageReset reads it only when m_startWork is FORCE, so it is set
    /// whenever it is used.
    /// </summary>
    MachineParameter m_data;
    /// <summary>
    /// Detail view opened for a single sale from fonc_list_main. While it is set, main only waits
    /// for it to end.
    /// </summary>
    public DetaileTest4 m_dataileObject = null;
    /// <summary>
    /// Calltype passed to create; it decides which listMain branch and which pageReset rules apply.
    /// </summary>
    int m_startWork = 0;
    int m_startWork_save = 0;

    /// <summary>
    /// Optional filter of item ids. When it is null, create lists every owned part.
    /// </summary>
    List<string> m_itemIdlist = new List<string>();

    /// <summary>
    /// 1 while bulk-sale selection is active, else 0.
    /// </summary>
    byte m_mult_sell_flag = 0;
    /// <summary>
    /// Server item ids marked for bulk sale. fonc_list_main toggles entries, so an id is never
    /// added twice, and the list holds at most ALL_SALE_MAX ids.
    /// </summary>
    List<string> m_mult_sell_list = new List<string>();

    /// <summary>
    /// Fade state used in draw. 1 raises m_flash_alpha by m_flash_alpha_add each draw until it
    /// passes 1, then holds at 2. 3 lowers it until it drops below 0, then turns off at 0.
    /// </summary>
    byte m_flash = 0;
    float m_flash_alpha = 0;
    float m_flash_alpha_add = 0.1f;

    byte m_detaile_flag = 0;

    //----------------------------------------------------------------------------------
    // 招集側からのメッセージを取得する
    public delegate void Callback(string id);
    /// <summary>
    /// Receives the server item id of the chosen part, or "0" when the unequip tile is chosen.
    /// </summary>
    public Callback m_callId = null;

    static CautionObjectYesNo.CallBack ctl = null;
    static MenuScene.addCallback ctm;
    
    /// <summary>
    /// Returns true only when no child dialog (detail, caution, sort menu, block sale) is open and
    /// bulk sale is off. The owner can use it to know the list is idle.
    /// </summary>
    public bool isListEnd()
    {
        if (m_detaileObj != null)
        {
            return false;
        }
        if (m_caution != null)
        {
            return false;
        }
        if (m_sortMenu != null)
        {
            return false;
        }
        if(m_blockSale2!=null)
        {
            return false;
        }
        if (m_mult_sell_flag == 1)
        {
            return false;
        }

        return true;
    }

    public bool isAllSelectMode()
    {
        if (m_mult_sell_flag == 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True during bulk sale or in mode 5. main uses it so that a flick menu closes the list
    /// instead of leaving it half-changed.
    /// </summary>
    public bool isNoChange()
    {
        if (m_mult_sell_flag == 1 || m_mode == 5)//一括削除
        {
            return true;
        }
        return false;
    }

    //--------------------------------------------------------------------------

    //オプションパーツリスト作成。----------------------------------------------
    public static OptionPartsList2 create(MenuScene manager, int calltype, List<string> itemIdlist = null, int force_offset = -1, int force_index = 0)
    {
        // Builds the list for one calltype. It loads the parts, restores and applies the saved
        // sort (which also builds the thumbnails), creates the buttons and titles, and sizes the
        // scroll frame from the tile count.
        OptionPartsList2 temp = new OptionPartsList2();
        temp.m_manager = manager;
        temp.m_startWork = calltype;
        temp.m_startWork_save = calltype;

        temp.m_itemIdlist = itemIdlist;
        temp.m_force_offset = force_offset;
        temp.m_force_index = force_index;

        bool itemSameCheck = false;

        // Only the force flow (calltype 0) needs the machine in the slot, for the attach and
        // ability checks in pageReset.
        if (temp.m_startWork == 0)
        {
            temp.m_data = MachineParameter.createObject(temp.m_force_index, temp.m_force_offset);
        }

        // Entries with id 0 are skipped. With a filter, only parts whose item_id is in it are
        // kept. Example: filter {"A","B"} with owned A and C gives only A.
        for (int loop = 0; loop < GlobalDatas.m_userdata.m_ops.Count; loop++)
        {
            if (GlobalDatas.m_userdata.m_ops[loop].id != 0)
            {
                if (temp.m_itemIdlist != null)
                {
                    itemSameCheck = false;
                    for(int loop2 = 0;loop2 < temp.m_itemIdlist.Count;loop2++)
                    {
                        if (GlobalDatas.m_userdata.m_ops[loop].item_id == temp.m_itemIdlist[loop2])
                        {
                            itemSameCheck = true;
                            break;
                        }
                    }

                    if (itemSameCheck == false)
                    {
                        continue;
                    }
                }
                OpObject work = OpObject.createObject(GlobalDatas.m_userdata.m_ops[loop].item_id);
                temp.m_opList.Add(work);
            }
        }

        // SortManager ends with pageReset, so m_thumbnailObj is filled before pageMax is computed
        // below.
        temp.m_sortNo = LocalSaveData.opListSortNo;
        if (temp.m_sortNo < 0)
            temp.m_sortNo = 0;
        temp.SortManager();



        // All four buttons use list2.bytes, with sequences 56, 55, 54 and 53. Buttons 2 and 3
        // start inactive and dimmed to grey 64 until bulk mode enables them.
        SpriteAnimeObject listEndObj = new SpriteAnimeObject();
        listEndObj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
        listEndObj.ChangeSeq(56);
        temp.m_botton_1 = new IResTouchButton();
        temp.m_botton_1.Width = 90;
        temp.m_botton_1.Height = 40;
        temp.m_botton_1.setSpriteAnime(listEndObj, 0, 0, false, false);
        temp.m_botton_1.noTouchIndex = 56;
        temp.m_botton_1.onTouchIndex = 56;
        temp.m_botton_1.Pos = new Vector3(385, 390, 0);
        temp.m_botton_1.m_touchSe = 1;

        SpriteAnimeObject retryObj = new SpriteAnimeObject();
        retryObj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
        retryObj.ChangeSeq(55);
        temp.m_botton_2 = new IResTouchButton();
        temp.m_botton_2.Width = 90;
        temp.m_botton_2.Height = 40;
        temp.m_botton_2.setSpriteAnime(retryObj, 0, 0, false, false);
        temp.m_botton_2.noTouchIndex = 55;
        temp.m_botton_2.onTouchIndex = 55;
        temp.m_botton_2.Pos = new Vector3(485, 390, 0);
        temp.m_botton_2.m_touchSe = 1;
        temp.m_botton_2.m_active = false;
        temp.m_botton_2.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);

        SpriteAnimeObject explainObj = new SpriteAnimeObject();
        explainObj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
        explainObj.ChangeSeq(54);
        temp.m_botton_3 = new IResTouchButton();
        temp.m_botton_3.Width = 90;
        temp.m_botton_3.Height = 40;
        temp.m_botton_3.setSpriteAnime(explainObj, 0, 0, false, false);
        temp.m_botton_3.noTouchIndex = 54;
        temp.m_botton_3.onTouchIndex = 54;
        temp.m_botton_3.Pos = new Vector3(585, 390, 0);
        temp.m_botton_3.m_touchSe = 1;
        temp.m_botton_3.m_active = false;
        temp.m_botton_3.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);

        SpriteAnimeObject sort = new SpriteAnimeObject();
        sort.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
        sort.ChangeSeq(53);
        temp.m_botton_sort = new IResTouchButton();
        temp.m_botton_sort.Width = 90;
        temp.m_botton_sort.Height = 40;
        temp.m_botton_sort.setSpriteAnime(sort, 0, 0, false, false);
        temp.m_botton_sort.noTouchIndex = 53;
        temp.m_botton_sort.onTouchIndex = 53;
        temp.m_botton_sort.Pos = new Vector3(45, 390, 0);
        temp.m_botton_sort.m_touchSe = 1;

        temp.m_title_sort = new SpriteAnimeObject();
        temp.m_title_sort.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes");
        temp.m_title_sort.ChangeSeq(SortMenuObject2.sortType2animNo[temp.m_sortNo, 0]);
        temp.m_title_sort.m_pos.Set(140, 380, 0);

        temp.m_title = new SpriteAnimeObject();
        temp.m_title.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
        temp.m_title.ChangeSeq(22);
        temp.m_title.m_pos.Set(40, 55, 0);

        temp.m_storage_num = new SpriteAnimeObject();
        temp.m_storage_num.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");

        // Rows of eight tiles, rounded up. Example: 20 tiles gives 20 % 8 = 4, which is not 0, so
        // 20 / 8 + 1 = 3 rows.
        int pageMax = (temp.m_thumbnailObj.Count % 8 == 0) ? temp.m_thumbnailObj.Count / 8 : temp.m_thumbnailObj.Count / 8 + 1;
        // The frame calls listMain for touches and listDraw for drawing inside its scroll area.
        temp.m_listFrame.addObject(new IResCallBackObject(temp.listMain, temp.listDraw));
        temp.m_listFrame.m_pos = new IRes.Math.Vector3(30 + temp.m_anim_offset.x, 100 + temp.m_anim_offset.y, temp.m_pos.z);
        temp.m_listFrame.WidthMax = 650;
        // Content height is rows of 75 plus 5.5 gaps, which matches the 80.5 pitch in pageReset,
        // but never less than 316.5. Example: 3 rows gives 3*75 + 2*5.5 = 236, so 316.5 is used.
        temp.m_listFrame.HeightMax = (pageMax * 75 + (pageMax - 1) * 5.5f) > 316.5f ? (pageMax * 75 + (pageMax - 1) * 5.5f) : 316.5f;
        temp.m_listFrame.Width = 650;
        temp.m_listFrame.Height = 270;
        temp.m_listFrame.drawScrollBerWidth = false;
        temp.m_listFrame.drawScrollBerHeight = true;
        temp.m_listFrame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0f);

        // Outside calltype 1 only the sort button stays usable; the other three are turned off and
        // made fully transparent.
        if (temp.m_startWork != 1)
        {
            temp.m_botton_1.m_active = false;
            temp.m_botton_1.m_object.color = new SpriteAnimetion.Color(0, 0, 0, 0);
            temp.m_botton_2.m_active = false;
            temp.m_botton_2.m_object.color = new SpriteAnimetion.Color(0, 0, 0, 0);
            temp.m_botton_3.m_active = false;
            temp.m_botton_3.m_object.color = new SpriteAnimetion.Color(0, 0, 0, 0);
        }

        return temp;
    }

    //オプションパーツリストメイン処理。----------------------------------------
    public void main(IResInput input)
    {
        // Per-frame update. A sale detail view blocks everything else and is dropped once it
        // reports its end.
        if (m_dataileObject != null)
        {
            if (m_dataileObject.isEnd() || m_dataileObject.m_end)
            {
                m_dataileObject = null;
            }
            return;
        }

        // During bulk sale or mode 5, a flick menu closes the list right away.
        if (isNoChange() && MenuScene.m_instance.isFlickMenu())
        {
            m_isEnd = true;
            return;
        }


        //----------------
        if (m_blockSale2_overlap != null)
        {
            // The bulk-sale confirmation has ended. End type 0 drops it without changes. Any other
            // type removes every sold id from m_opList and puts the screen back in normal mode.
            if (m_blockSale2_overlap.isEnd() || m_blockSale2_overlap.m_end)
            {

                if (m_blockSale2_overlap.obj.m_end_type == 0)
                {
                    m_blockSale2_overlap = null;
                    return;
                }

                // Parts are matched by server item id against each id in m_mult_sell_list.
                for (int loop = 0; loop < m_mult_sell_list.Count; loop++)
                {
                    for (int loop2 = 0; loop2 < m_opList.Count; loop2++) 
                    {
                        if (m_opList[loop2].getSeverItemID() == m_mult_sell_list[loop])
                        {
                            m_opList.RemoveAt(loop2);
                        }
                    }
                }

                //--------------------///

                m_mult_sell_flag = 0;
                // Leaves bulk mode: clears the selection, turns sort and button 1 back on, returns
                // buttons 2 and 3 to sequences 55 and 54 inactive, and scrolls to the top.
                m_mult_sell_list.Clear();
                m_botton_sort.m_active = true;
                m_botton_sort.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);

                m_botton_1.m_active = true;
                m_botton_1.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
                m_botton_2.m_active = false;
                m_botton_2.m_object.ChangeSeq(55);
                m_botton_2.noTouchIndex = m_botton_2.onTouchIndex = 55;
                m_botton_2.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
                m_botton_3.m_active = false;
                m_botton_3.m_object.ChangeSeq(54);
                m_botton_3.noTouchIndex = m_botton_3.onTouchIndex = 54;
                m_botton_3.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
                m_listFrame.m_scroll.y = 0;

                // The thumbnails are rebuilt without sell markers, and SortManager rebuilds them
                // once more after sorting.
                pageReset();
                SortManager();

                m_blockSale2_overlap = null;
                return;
            }
        }

        // While the press animation plays, main returns every frame. draw advances the animation,
        // so its end is seen here one frame later.
        if (m_push_anim != null)
        {
            if (m_push_anim.isEnd())
            {
                m_push_anim = null;
                switch (m_mode2)
                {
                    // Enter bulk mode. m_mult_sell_flag was set at press time, so this pageReset
                    // adds sell markers and locks equipped or protected parts. Button 2 stays off
                    // until something is selected, and button 3 becomes Cancel.
                    case 1:
                        {
                            pageReset();
                            m_botton_sort.m_active = false;
                            m_botton_sort.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
                            m_botton_1.m_active = false;
                            m_botton_1.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 0);
                            m_botton_2.m_active = false;
                            m_botton_2.m_object.ChangeSeq(59);
                            m_botton_2.noTouchIndex = m_botton_2.onTouchIndex = 59;
                            m_botton_2.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
                            m_botton_3.m_active = true;
                            m_botton_3.m_object.ChangeSeq(57);
                            m_botton_3.noTouchIndex = m_botton_3.onTouchIndex = 57;
                            m_botton_3.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
                            m_mode2 = 0;
                        }
                        break;
                    // Opens the bulk confirmation with the selected ids. m_push_anim is now null,
                    // so this branch runs only once per press.
                    case 4:
                        {
                            {
                                m_blockSale2_overlap = new BlockSale2_overlap(m_manager, 3, m_mult_sell_list);
                                MenuScene.m_instance.addGGeneObject(m_blockSale2_overlap);
                            }
                        }
                        break;
                    // Cancel. The flag and selection were already cleared at press time; this
                    // rebuilds the tiles without markers and restores the normal buttons.
                    case 5:
                        //キャンセル
                        {
                            pageReset();
                            m_botton_sort.m_active = true;
                            m_botton_sort.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);

                            m_botton_1.m_active = true;
                            m_botton_1.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
                            m_botton_2.m_active = true;
                            m_botton_2.m_object.ChangeSeq(55);
                            m_botton_2.noTouchIndex = m_botton_2.onTouchIndex = 55;
                            m_botton_2.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
                            m_botton_3.m_active = true;
                            m_botton_3.m_object.ChangeSeq(54);
                            m_botton_3.noTouchIndex = m_botton_3.onTouchIndex = 54;
                            m_botton_3.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
                            m_mode2 = 0;
                        }
                        break;
                    // Opens the sort overlay. Its callback stores the new sort number, updates the
                    // title, saves it in LocalSaveData and re-sorts the list.
                    case 7://ソート
                        m_manager.addGGeneObject(new SortMenuObject2_overlap((int)m_sortNo, 0,
                            delegate (int no, int series)
                            {
                                m_sortNo = (byte)no;
                                m_title_sort.ChangeSeq(SortMenuObject2.sortType2animNo[m_sortNo, 0]);
                                LocalSaveData.opListSortNo = m_sortNo;
                                LocalSaveData.save_file();
                                SortManager();
                            }, 1, 0, false)
                        );
                        m_mode = 0;
                        break;
                }
            }
            return;
        }
        //----------------

        switch (m_mode)
        {
            // Browsing. Button 1 is read only outside bulk mode; buttons 2, 3 and the back key are
            // read only inside it.
            case 0:
                if (m_mult_sell_flag == 0)
                {
                    if (m_botton_1 != null && m_botton_1.isTouchUp(input))
                    {
                        m_push_anim = new SpriteAnimeObject();
                        m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
                        m_push_anim.ChangeSeq(1);
                        m_push_anim.m_speed = GameParameter.button_effect_speed;
                        m_push_anim.m_pos.Set(385, 390, 0);

                        m_mode2 = 1;
                        // The flag is set now, before the animation, so the pageReset in m_mode2
                        // case 1 already sees bulk mode.
                        m_mult_sell_flag = 1;
                        m_mult_sell_list.Clear();
                        return;
                    }
                }
                else if (m_mult_sell_flag == 1)
                {
                    if (m_botton_2 != null && m_botton_2.isTouchUp(input))
                    {
                        m_push_anim = new SpriteAnimeObject();
                        m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
                        m_push_anim.ChangeSeq(1);
                        m_push_anim.m_speed = GameParameter.button_effect_speed;
                        m_push_anim.m_pos.Set(485, 390, 0);

                        m_mode2 = 4;
                        return;
                    }
                    // The back key cancels bulk selection the same way as button 3.
                    if (m_botton_3 != null && (m_botton_3.isTouchUp(input) || input.isBackKey()))
                    {
                        m_push_anim = new SpriteAnimeObject();
                        m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
                        m_push_anim.ChangeSeq(1);
                        m_push_anim.m_speed = GameParameter.button_effect_speed;
                        m_push_anim.m_pos.Set(585, 390, 0);

                        // Bulk state is cleared at once; m_mode2 case 5 restores the tiles and
                        // buttons after the animation.
                        m_mult_sell_flag = 0;
                        m_mult_sell_list.Clear();

                        m_mode2 = 5;//一括削除をキャンセル
                        return;
                    }
                }


                // Runs scrolling and tile taps through listMain, in bulk mode too, where taps
                // toggle the selection.
                m_listFrame.main(input);

                if (m_botton_sort != null && m_botton_sort.isTouchUp(input))
                {
                    m_push_anim = new SpriteAnimeObject();
                    m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
                    m_push_anim.ChangeSeq(1);
                    m_push_anim.m_speed = GameParameter.button_effect_speed;
                    m_push_anim.m_pos.Set(45, 390, 0);

                    m_mode2 = 7;//ソート用
                }
                break;
            // Sort menu state: the menu runs until it ends, then browsing resumes.
            case 5:
                if (m_sortMenu != null)
                {
                    m_sortMenu.main(input);
                    if (m_sortMenu.isEnd())
                    {
                        m_sortMenu = null;
                        m_mode = 0;
                    }
                    return;
                }
                break;
            // Detail state. A flick forces the detail to exit. When it ends the list returns to
            // browsing, or closes if m_idEndWait was set.
            case 10:
                if (m_detaileObj != null)
                {
                    m_detaileObj.exec(input);
                    if (MenuScene.m_instance.isFlickMenu())
                    {
                        m_detaileObj.exitForcing();
                    }
                    if (m_detaileObj.endCheck())
                    {
                        m_detaileObj = null;
                        m_mode = 0;
                        if (m_idEndWait)
                        {
                            m_idEndWait = false;
                            m_isEnd = true;
                        }
                    }
                }
                break;
            //------------
            case 15://--売却可能確認-------------------
                // Sale dialog state: runs m_blockSale2 until it ends, then returns to browsing.
                if (m_blockSale2 != null)
                {
                    m_blockSale2.main(input);
                    if (m_blockSale2.isEnd())
                    {
                        m_blockSale2 = null;
                        m_mode = 0;
                    }
                }
                break;
            //--------
            case 20://売却時の確認ダイアログ
                // Caution state. m_mode stays 20 until a dialog callback changes it, such as the
                // OK in setCautionSingleCapital, which sets 0.
                if (m_caution != null)
                {
                    m_caution.main(input);
                }
                break;
            //-----------
            case 22:
                // Modes 22 and 24 both lead to the detail state; 24 first forces the open detail
                // to exit.
                m_mode = 10;
                break;
            case 24:
                if (m_detaileObj != null)
                {
                    m_detaileObj.exitForcing();
                }
                m_mode = 10;
                break;
            //------------
            case 30://売却
                // Mode 99 is set before the request, so the switch idles while it runs. The ticket
                // step's delegate or the error call sets 10, and success sets 31.
                m_mode = 99;
                connect_Disposel();
                break;
            case 31:
                //売却したカードをリストから消す

                if (m_mult_sell_flag == 0)
                {
                    // Applies a confirmed single sale locally: adds the disposal value to capital,
                    // clamps it with bounds 999999999 and 0, removes the part's save data from the
                    // user's parts and removes the list entry.
                    GlobalDatas.m_userdata.m_capital = (GlobalDatas.m_userdata.m_capital + m_opList[m_listSelectNoNow].getDisposal());
                    GlobalDatas.m_userdata.m_capital = Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital);
                    GlobalDatas.m_userdata.m_ops.Remove(m_opList[m_listSelectNoNow].getSaveData());
                    m_opList.RemoveAt(m_listSelectNoNow);
                }

                pageReset();

                SortManager();
                // Mode 32 shows the result on the next frame and then moves to mode 20 to wait for
                // the OK.
                m_mode = 32;
                break;
            case 32:
                setCautionSingleCapital();
                m_mode = 20;
                break;

        }

        // In storage bulk mode, Confirm is enabled only while at least one part is selected.
        if (m_startWork == 1 && m_botton_2 != null)
        {
            if (m_mult_sell_flag == 1)
            {
                if (m_mult_sell_list.Count > 0)
                {
                    m_botton_2.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
                    m_botton_2.m_active = true;
                }
                else
                {
                    m_botton_2.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
                    m_botton_2.m_active = false;
                }
            }
        }

        //---
        if (m_title != null)
        {
            m_title.Update();
        }
        if (m_title_sort != null)
        {
            m_title_sort.Update();
        }
        // Advances the animation timer shared by all thumbnails; pageReset resets it through
        // setAnimetionTime.
        ThumbnailObject.updateAnimetion();
    }

    //ドロー。-------------------------------------------------------------------
    public void draw()
    {
        //描画情報のセット。----------  
        m_listFrame.m_pos.set(30 + m_anim_offset.x, 100 + m_anim_offset.y, 0);
        // Draws the list frame, the buttons, the counters, any open child dialogs and the fade.
        // Positions are set again every call so m_anim_offset can slide the screen.
        m_listFrame.draw();

        // Buttons follow only the x offset; their y stays at 390.
        if (m_botton_sort != null)
        {
            m_botton_sort.Pos.Set(45 + m_anim_offset.x, 390, 0);
            m_botton_sort.draw();
        }
        if (m_botton_1 != null)
        {
            m_botton_1.Pos.Set(385 + m_anim_offset.x, 390, 0);
            m_botton_1.draw();
        }
        if (m_botton_2 != null)
        {
            m_botton_2.Pos.Set(485 + m_anim_offset.x, 390, 0);
            m_botton_2.draw();
        }
        if (m_botton_3 != null)
        {
            m_botton_3.Pos.Set(585 + m_anim_offset.x, 390, 0);
            m_botton_3.draw();
        }

        // Bulk mode shows selected / ALL_SALE_MAX; otherwise it shows owned parts / storage size.
        // Each number is drawn as hundreds, tens and ones digits using sequence 9 + digit.
        // Example: 47 gives 47/100 = 0 (sequence 9), 47/10 = 4 (sequence 13), 7 (sequence 16).
        if (m_mult_sell_flag == 1)
        {
            m_storage_num.drawSetSequenceAndTime(81, 0, IRes.Math.Matrix44.createTranslate(420 + m_anim_offset.x, 65, 0));
            m_storage_num.drawSetSequenceAndTime(8, 0, IRes.Math.Matrix44.createTranslate(555 + m_anim_offset.x, 65, 0));

            int drawNum = m_mult_sell_list.Count;
            m_storage_num.drawSetSequenceAndTime((short)(drawNum / 100 + 9), 0, IRes.Math.Matrix44.createTranslate(510 + m_anim_offset.x, 65, 0));
            drawNum = drawNum % 100;
            m_storage_num.drawSetSequenceAndTime((short)(drawNum / 10 + 9), 0, IRes.Math.Matrix44.createTranslate(525 + m_anim_offset.x, 65, 0));
            drawNum = drawNum % 10;
            m_storage_num.drawSetSequenceAndTime((short)(drawNum + 9), 0, IRes.Math.Matrix44.createTranslate(540 + m_anim_offset.x, 65, 0));

            int drawNum2 = ALL_SALE_MAX;
            m_storage_num.drawSetSequenceAndTime((short)(drawNum2 / 100 + 9), 0, IRes.Math.Matrix44.createTranslate(570 + m_anim_offset.x, 65, 0));
            drawNum2 = drawNum2 % 100;
            m_storage_num.drawSetSequenceAndTime((short)(drawNum2 / 10 + 9), 0, IRes.Math.Matrix44.createTranslate(585 + m_anim_offset.x, 65, 0));
            drawNum2 = drawNum2 % 10;
            m_storage_num.drawSetSequenceAndTime((short)(drawNum2 + 9), 0, IRes.Math.Matrix44.createTranslate(600 + m_anim_offset.x, 65, 0));
        }
        else
        {
            if (m_storage_num != null)
            {
                //ストレージ右上にデカく。
                m_storage_num.drawSetSequenceAndTime(72, 0, IRes.Math.Matrix44.createTranslate(485 + m_anim_offset.x, 65, 0));
                m_storage_num.drawSetSequenceAndTime(8, 0, IRes.Math.Matrix44.createTranslate(555 + m_anim_offset.x, 65, 0));

                int drawNum = GlobalDatas.m_userdata.m_ops.Count;
                m_storage_num.drawSetSequenceAndTime((short)((drawNum) / 100 + 9), 0, IRes.Math.Matrix44.createTranslate(510 + m_anim_offset.x, 65, 0));
                drawNum = drawNum % 100;
                m_storage_num.drawSetSequenceAndTime((short)((drawNum) / 10 + 9), 0, IRes.Math.Matrix44.createTranslate(525 + m_anim_offset.x, 65, 0));
                drawNum = drawNum % 10;
                m_storage_num.drawSetSequenceAndTime((short)((drawNum) + 9), 0, IRes.Math.Matrix44.createTranslate(540 + m_anim_offset.x, 65, 0));

                short drawNum2 = GlobalDatas.m_userdata.m_op_storage;
                m_storage_num.drawSetSequenceAndTime((short)((drawNum2) / 100 + 9), 0, IRes.Math.Matrix44.createTranslate(570 + m_anim_offset.x, 65, 0));
                drawNum2 = (short)(drawNum2 % 100);
                m_storage_num.drawSetSequenceAndTime((short)((drawNum2) / 10 + 9), 0, IRes.Math.Matrix44.createTranslate(585 + m_anim_offset.x, 65, 0));
                drawNum2 = (short)(drawNum2 % 10);
                m_storage_num.drawSetSequenceAndTime((short)((drawNum2) + 9), 0, IRes.Math.Matrix44.createTranslate(600 + m_anim_offset.x, 65, 0));
            }
        }
        //---
        if (m_push_anim != null)
        {
            // The press animation is advanced here, not in main; main only checks isEnd.
            m_push_anim.Update();
            m_push_anim.Draw();
        }
        if (m_title != null)
        {
            m_title.m_pos.Set(40 + m_anim_offset.x, 55, 0);
            m_title.Update();
            m_title.Draw();
        }
        if (m_title_sort != null)
        {
            m_title_sort.m_pos.Set(140 + m_anim_offset.x, 380, 0);
            m_title_sort.Update();
            m_title_sort.Draw();
        }
        
        // Child dialogs are drawn after the list and buttons so they appear on top.
        if (m_detaileObj != null)
        {
            m_detaileObj.draw();
        }
        if (m_blockSale2 != null)
        {
            m_blockSale2.draw();
        }
        if (m_sortMenu != null)
        {
            m_sortMenu.draw();
        }
        if (m_caution != null)
        {
            m_caution.draw();
        }
        //---画面フェイド----
        if (m_flash != 0)
        {
            // In fade-in the alpha rises by 0.1 per draw and is held at 1 with state 2. In
            // fade-out it falls to 0 and the fade turns off.
            if (m_flash == 1)
            {
                m_flash_alpha += m_flash_alpha_add;
                if (m_flash_alpha > 1f)
                {
                    m_flash_alpha = 1f;
                    m_flash = 2;
                }
            }
            if (m_flash == 3)
            {
                m_flash_alpha -= m_flash_alpha_add;
                if (m_flash_alpha < 0f)
                {
                    m_flash_alpha = 0f;
                    m_flash = 0;
                }
            }

            // A full-screen 720x480 grey quad at the current alpha, drawn last so it covers
            // everything.
            IRes2DManager.drawSprite("", 0f, 0f, 720, 480, 0f,
            IRes.Math.Matrix44.createTranslate(0, 0, 0),
            0.5f, 0.5f, 0.5f, m_flash_alpha, 0, 0, 0, 0);
        }

    }

    //--------------------------------------------------------------------------
    public void SortManager()
    {
        // With no parts only the tiles are rebuilt, which gives all silhouettes. Sort numbers 0
        // and 1 choose the SortId mode; any other value keeps the current order but still
        // rebuilds.
        if (m_opList.Count == 0)
        {
            pageReset();
            return;
        }

        switch (m_sortNo)
        {
            case 0:
                SortObject.SortId(m_opList, 0);
                break;
            case 1:
                SortObject.SortId(m_opList, 1);
                break;
        }
        pageReset();
        return;
    }

    /// <summary>
    /// Rebuilds every thumbnail from m_opList. loop counts down from m_op_storage, so there is one
    /// tile per storage slot, while loop2 counts up as the tile index. Parts beyond the storage
    /// size get no tile. Grid slot: column loop2 % 8, row loop2 / 8, pitch 80.5. Example: loop2 =
    /// 10 is column 2, row 1, at +161, +80.5.
    /// </summary>
    public void pageReset()
    {
        
            m_thumbnailObj.Clear();
            // Resets the shared thumbnail animation so the new tiles start in step.
            ThumbnailObject.setAnimetionTime();
            for (int loop = GlobalDatas.m_userdata.m_op_storage, loop2 = 0; loop > 0; loop--, loop2++)//op_max
            {
                ThumbnailObject temp = new ThumbnailObject();
                // Slots past the end of m_opList are silhouettes with disabled buttons, so they
                // cannot be tapped.
                if (m_opList.Count == 0 || loop2 >= m_opList.Count)
                {
                    //シルエット
                    temp = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(0, false), false, 0);
                    temp.setImageSize(75, 75);
                    temp.m_pos = new Vector3(0 + m_pos.x + m_anim_offset.x + 80.5f * (loop2 % 8), 0 + m_pos.y + m_anim_offset.y + 80.5f * (loop2 / 8), m_pos.z);
                    temp.m_button.m_active = false;
                }
                else
                {
                    temp = ThumbnailObject.createObject(GameParameter.createOptionPartThumbnailPath(m_opList[loop2].getID(), false), false, 0);
                    temp.m_pos = new Vector3(0 + m_pos.x + m_anim_offset.x + 80.5f * (loop2 % 8), 0 + m_pos.y + m_anim_offset.y + 80.5f * (loop2 / 8), m_pos.z);
                    temp.setImageSize(75, 75);
                    temp.m_button.m_touchSe = 1;

                    //NEWタグ
                    if (m_opList[loop2].getNewFlag() == 1)
                    {
                        temp.addNewIcon();
                    }

                    //----
                    if (m_mult_sell_flag == 1)
                    {
                        temp.addSell();
                    }

                    if (m_mult_sell_flag == 0)
                    {
                        temp.setSell(false);
                    }
                    //----


                    OpObject chinaHand = OpObject.createObject(m_opList[loop2].getSeverItemID());

                    //装備中か判断

                    ForceInfo forceResult = GlobalDatas.m_userdata.forceSearchPart(chinaHand.getSeverItemID(), -1);
                    // A part equipped in a force gets a use icon and is dimmed. In bulk mode it
                    // also cannot be selected for sale.
                    if (forceResult != null)
                    {
                        temp.addUseIcon();
                        temp.setDim(true);

                        if (m_mult_sell_flag == 1)
                        {
                            temp.m_button.m_active = false;
                        }
                    }

                    // The V3 force lookup is skipped in the force flow; in other flows a part used
                    // there is marked and locked the same way.
                    if (m_startWork != (int)CALL.FORCE)
                    {
                        ForceInfo_V3 forceResult_v3 = GlobalDatas_V3.m_userdata.forceSearchPart(chinaHand.getSeverItemID(), -1);
                        if (forceResult_v3 != null)
                        {
                            temp.addUseV3Icon();
                            temp.setDim(true);

                            if (m_mult_sell_flag == 1)
                            {
                                temp.m_button.m_active = false;
                            }
                        }
                    }

                    // Force flow: dims parts whose attach type does not suit the machine. A
                    // non-ship machine rejects attach 2 and 0, a ship rejects attach 1 and 0, so
                    // attach 1 fits non-ships and 2 fits ships.
                    if (m_startWork == (int)CALL.FORCE)
                    {
                        MachineParameter tempmp = m_data;
                        if (tempmp.isShip() == false)//出撃部隊------
                        {
                            if (m_opList[loop2].getAttach() == 2
                            || m_opList[loop2].getAttach() == 0)//進入禁止
                            {
                                temp.setDim(true);
                            }
                        }
                        else//支援部隊------
                        {
                            if (m_opList[loop2].getAttach() == 1
                            || m_opList[loop2].getAttach() == 0)//進入禁止
                            {
                                temp.setDim(true);
                            }
                        }

                        //同アビリティ禁止---
                        if (tempmp.m_ability1 != null && tempmp.m_ability1.getAbilityNo() != 0 && m_opList[loop2].getAbilityNo() >= 10000000)
                        {
                            if (tempmp.m_ability1.getAbilityNo() == 12000000 || tempmp.m_ability1.getAbilityNo() == 12000001)
                            {
                                //進入禁止
                            }
                            else if (m_opList[loop2].getAbilityNo() == 12000000 || m_opList[loop2].getAbilityNo() == 12000001)
                            {
                                //進入禁止
                            }
                            else
                            {
                                if (tempmp.m_ability1.getAbilityNo() == m_opList[loop2].getAbilityNo() || tempmp.m_ability1.getAbilityNo() % 1000 == m_opList[loop2].getAbilityNo() % 1000)
                                {
                                    temp.setDim(true);
                                }
                            }
                        }
                        if (tempmp.m_ability2 != null && tempmp.m_ability2.getAbilityNo() != 0 && m_opList[loop2].getAbilityNo() >= 10000000)
                        {
                            if (tempmp.m_ability2.getAbilityNo() == 12000000 || tempmp.m_ability2.getAbilityNo() == 12000001)
                            {
                                //進入禁止
                            }
                            else if (m_opList[loop2].getAbilityNo() == 12000000 || m_opList[loop2].getAbilityNo() == 12000001)
                            {
                                //進入禁止
                            }
                            else
                            {
                                if (tempmp.m_ability2.getAbilityNo() == m_opList[loop2].getAbilityNo() || tempmp.m_ability2.getAbilityNo() % 1000 == m_opList[loop2].getAbilityNo() % 1000)
                                {
                                    temp.setDim(true);
                                }
                            }
                        }
                        if (tempmp.m_ability3 != null && tempmp.m_ability3.getAbilityNo() != 0 && m_opList[loop2].getAbilityNo() >= 10000000)
                        {
                            if (tempmp.m_ability3.getAbilityNo() == 12000000 || tempmp.m_ability3.getAbilityNo() == 12000001)
                            {
                                //進入禁止
                            }
                            else if (m_opList[loop2].getAbilityNo() == 12000000 || m_opList[loop2].getAbilityNo() == 12000001)
                            {
                                //進入禁止
                            }
                            else
                            {
                                if (tempmp.m_ability3.getAbilityNo() == m_opList[loop2].getAbilityNo() || tempmp.m_ability3.getAbilityNo() % 1000 == m_opList[loop2].getAbilityNo() % 1000)
                                {
                                    temp.setDim(true);
                                }
                            }
                            //----------
                        }
                    }

                    //----------------------------------------------------------


                    if (GameParameter.isItemStatus(3, m_opList[loop2].getSeverItemID()) == true)
                    {
                        if (m_startWork == (int)CALL.FORCE)
                        {
                            temp.setDim(true);
                        }
                        if (m_mult_sell_flag == 1)
                        {
                            temp.setDim(true);
                            temp.m_button.m_active = false;
                        }
                        if (m_startWork == (int)CALL.TRADE)
                        {
                            temp.setDim(true);
                        }

                        temp.addStatusIcon(GameParameter.getItemStatus(3, m_opList[loop2].getSeverItemID()));
                    }


                    // In the trade flow only parts whose getTrade() is 1 stay undimmed.
                    if (m_startWork == (int)CALL.TRADE)
                    {
                        if (m_opList[loop2].getTrade() != 1)
                        {
                            temp.setDim(true);
                        }
                    }

                    if (m_mult_sell_flag == 1)
                    {
                        // In bulk mode, unless LocalSaveData.m_sale_limit_op is set, parts that
                        // pass limitBreakOpCheck are dimmed and cannot be selected.
                        if (LocalSaveData.m_sale_limit_op == false && GameParameter.limitBreakOpCheck(m_opList[loop2].getID()))
                        {
                            temp.setDim(true);
                            temp.m_button.m_active = false;
                        }
                    }

                    // Compares this part's costs with those of the part now in the slot. Cost-over
                    // is flagged only on tiles not already dimmed, so a tile shows one reason at
                    // most.
                    if (m_force_offset != -1)
                    {
                        OpObject temp2 = OpObject.createObject(GlobalDatas.m_userdata.m_force[m_force_offset][m_force_index].OpNumber);

                        if (ForceBrigade.ErrorChecker.isCostError(m_force_offset, m_opList[loop2].getCost(), temp2.getCost(), m_opList[loop2].getShipCost(), temp2.getShipCost()) && temp.getDim() == false)
                        {
                            temp.addCostOver();
                            temp.setCostOver(true);
                        }
                        else
                        {
                            temp.setCostOver(false);
                        }
                    }
                }

                m_thumbnailObj.Add(temp);
            }

            //----未装着ボタン----------------------
            if (m_startWork == (int)CALL.FORCE)
            {
                ThumbnailObject eq_null = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(2, false), false, 0);
                eq_null.setImageSize(75, 75);
                eq_null.m_button.m_touchSe = 1;

                //未装着の装者を開こうとするとエラー
                if (m_force_index != -1 && m_force_offset != -1)
                {
                    if (GlobalDatas.m_userdata.m_force[m_force_offset][m_force_index].OpNumber == "0")
                    {
                        eq_null.setDim(true);
                        eq_null.m_button.m_active = false;
                    }
                }

                m_thumbnailObj.Insert(0, eq_null);
            }
            // The insert shifted every tile by one, so the positions are recomputed from the new
            // indexes. The grid then holds storage + 1 tiles.
            if (m_startWork == (int)CALL.FORCE)
            {
                for (int loop = 0; loop < m_thumbnailObj.Count; loop++)
                {
                    m_thumbnailObj[loop].m_pos = new Vector3(0 + m_pos.x + m_anim_offset.x + 80.5f * (loop % 8), 0 + m_pos.y + m_anim_offset.y + 80.5f * (loop / 8), m_pos.z);
                }
            }
        
    }

    /// <summary>
    /// Handles a storage-flow tap and always returns false. In bulk mode a tap toggles the part in
    /// m_mult_sell_list and its sell marker. Adding is refused with an OK caution once ALL_SALE_MAX
    /// ids are selected; removing is always allowed.
    /// </summary>
    public bool fonc_list_main()
    {
        //選択しているオブジェクトの情報を表示
        if (m_mult_sell_flag == 1)
        {
            if (m_mult_sell_flag == 1)
            {
                bool flag = false;

                for (int loop = 0; loop < m_mult_sell_list.Count; loop++)
                {
                    if (m_mult_sell_list[loop] == m_opList[m_listSelectNoNow].getSeverItemID())
                    {
                        flag = true;
                        break;
                    }
                }

                if (flag == false)
                {
                    if (m_mult_sell_list.Count >= ALL_SALE_MAX)
                    {
                        IResFontSystem.IResStringData[] temp_str = new IResFontSystem.IResStringData[]
                        {                   
                            GameParameter.T("一度に売却できるのは",1.0f,Color.white),
                            GameParameter.T(ALL_SALE_MAX + "件", 1.0f, Color.red),
                            GameParameter.T("までです。\n",1.0f,Color.white)
                        };
                        CautionObjectOk.createAddObject(delegate ()
                        {
                            m_mode = 0;
                            this.m_manager.m_cautionObject = null;
                        }, temp_str);
                        return false;
                    }
                    m_thumbnailObj[m_listSelectNoNow].setSell(true);
                    m_mult_sell_list.Add(m_opList[m_listSelectNoNow].getSeverItemID());
                }
                else
                {
                    m_thumbnailObj[m_listSelectNoNow].setSell(false);
                    m_mult_sell_list.Remove(m_opList[m_listSelectNoNow].getSeverItemID());
                }
                return false;
            }
            return false;
        }

        // Outside bulk mode, status-3 parts and parts equipped in either force open a detail view
        // with no sale button, added straight to the manager.
        if (GameParameter.isItemStatus(3, m_opList[m_listSelectNoNow].getSeverItemID()) == true)
        {
            m_manager.addGGeneObject(new DetaileTest4(new Vector3(0, 0, 0),
                                                        DetaileObject4.START.SLIDE_RIGHT,
                                                        DetaileObject4.DATATYPE.INDEX_OP,
                                                        m_opList[m_listSelectNoNow].getSeverItemID(),
                                                        DetaileObject4.LEFT_BUTTON.END,
                                                        DetaileObject4.CENTER_BUTTON.END,
                                                        DetaileObject4.RIGHT_BUTTON.END,
                                                        null,
                                                        null,
                                                        null));
        }
        else if (GlobalDatas.m_userdata.forceCheck(m_opList[m_listSelectNoNow].getSeverItemID()) || GlobalDatas_V3.m_userdata.forceCheck(m_opList[m_listSelectNoNow].getSeverItemID()))
        {
            m_manager.addGGeneObject(new DetaileTest4(new Vector3(0, 0, 0),
                                                        DetaileObject4.START.SLIDE_RIGHT,
                                                        DetaileObject4.DATATYPE.INDEX_OP,
                                                        m_opList[m_listSelectNoNow].getSeverItemID(),
                                                        DetaileObject4.LEFT_BUTTON.END,
                                                        DetaileObject4.CENTER_BUTTON.END,
                                                        DetaileObject4.RIGHT_BUTTON.END,
                                                        null,
                                                        null,
                                                        null));
        }
        else
        {
            // Any other part opens a detail view with a Sale button. It is kept in
            // m_dataileObject, so main waits for it and setCautionSingleCapital can close it after
            // the sale.
            m_dataileObject = new DetaileTest4(new Vector3(0, 0, -5),
                                               DetaileObject4.START.SLIDE_RIGHT,
                                               DetaileObject4.DATATYPE.INDEX_OP,
                                               m_opList[m_listSelectNoNow].getSeverItemID(),
                                               DetaileObject4.LEFT_BUTTON.END,
                                               DetaileObject4.CENTER_BUTTON.END,
                                               DetaileObject4.RIGHT_BUTTON.SALE,
                                               null,
                                               null,
                                               delegate ()
        {
            // Confirmation text: disposal value, current capital, and the clamped total. Example:
            // capital 1000 with disposal 250 shows 1000 → 1250.
            IResFontSystem.IResStringData[] temp_str = new IResFontSystem.IResStringData[]
            {
                                        GameParameter.T(m_opList[m_listSelectNoNow].getDisposal() + "CAPITALで、売却しますか？\n", 1.0f, Color.white),
                                        GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(), 1.0f, new Color(0.0f, 1.0f, 1.0f, 1.0f)),
                                        GameParameter.T("CAPITAL → ", 1.0f, Color.white),
                                        GameParameter.T((Common.CLAMP(999999999, 0, (GlobalDatas.m_userdata.m_capital + m_opList[m_listSelectNoNow].getDisposal()))).ToString(), 1.0f, Color.red),
                                        GameParameter.T("CAPITAL",1.0f,Color.white)
            };
            // Yes in this dialog starts the ticket and disposal requests through
            // object_connect_Disposel2.
            object_setCautionSell(temp_str);
        });
            m_manager.addGGeneObject(m_dataileObject);
        }
        return false;
    }

    /// <summary>
    /// Force-flow detail: status-3 and force-equipped parts open read-only. Other parts get a
    /// Decision button that reports the part, sets the flick flag and ends the list.
    /// </summary>
    public bool fonc_foce_main_1()
    {
        if (GameParameter.isItemStatus(3, m_opList[m_listSelectNoNow].getSeverItemID()) == true)
        {
            m_manager.addGGeneObject(new DetaileTest4(new Vector3(0, 0, 0),
                                                        DetaileObject4.START.SLIDE_RIGHT,
                                                        DetaileObject4.DATATYPE.INDEX_OP,
                                                        m_opList[m_listSelectNoNow].getSeverItemID(),
                                                        DetaileObject4.LEFT_BUTTON.END,
                                                        DetaileObject4.CENTER_BUTTON.END,
                                                        DetaileObject4.RIGHT_BUTTON.END,
                                                        null,
                                                        null,
                                                        null));
        }
        else if (GlobalDatas.m_userdata.forceCheck(m_opList[m_listSelectNoNow].getSeverItemID()))
        {
            m_manager.addGGeneObject(new DetaileTest4(new Vector3(0, 0, 0),
                                                        DetaileObject4.START.SLIDE_RIGHT,
                                                        DetaileObject4.DATATYPE.INDEX_OP,
                                                        m_opList[m_listSelectNoNow].getSeverItemID(),
                                                        DetaileObject4.LEFT_BUTTON.END,
                                                        DetaileObject4.CENTER_BUTTON.END,
                                                        DetaileObject4.RIGHT_BUTTON.END,
                                                        null,
                                                        null,
                                                        null));
        }
        else
        {
            m_manager.addGGeneObject(new DetaileTest4(new Vector3(0, 0, 0),
                                                        DetaileObject4.START.SLIDE_RIGHT,
                                                        DetaileObject4.DATATYPE.INDEX_OP,
                                                        m_opList[m_listSelectNoNow].getSeverItemID(),
                                                        DetaileObject4.LEFT_BUTTON.END,
                                                        DetaileObject4.CENTER_BUTTON.END,
                                                        DetaileObject4.RIGHT_BUTTON.DECISION,
                                                        null,
                                                        null,
                                                        delegate ()
            {
                Call();
                MenuScene.m_instance.setFlickFlag(true);
                m_isEnd = true;
            }));
            return false;
        }
        return false;
    }

    /// <summary>
    /// Returns true when the pick is refused: the part is equipped in a force, or its tile (index +
    /// 1, after the unequip tile) is dimmed. In the trade flow a refusal shows the
    /// trade-restriction message. Otherwise it reports the part and ends the list.
    /// </summary>
    public bool fonc_foce_main_2()
    {
        if (GlobalDatas.m_userdata.forceCheck(m_opList[m_listSelectNoNow].getSeverItemID()))
        {
            return true;
        }
        if (m_thumbnailObj.Count > m_listSelectNoNow + 1 && m_thumbnailObj[m_listSelectNoNow + 1].getDim())
        {
            if (m_startWork == (int)CALL.TRADE)
            {
                IResFontSystem.IResStringData[] temp_str = new IResFontSystem.IResStringData[]
                        {
                            GameParameter.T("部隊編成に登録済みのカード\nＵＲＡＲＥ以上のカード\n一部の特別なカード\n超限界突破しているカードはトレード不可となります。",1.0f,Color.white)
                        };
                CautionObjectOk.createAddObject(delegate ()
                {
                    m_mode = 0;
                    this.m_manager.m_cautionObject = null;
                }, temp_str);
            }
            return true;
        }
        Call();
        m_isEnd = true;
        return false;
    }

    /// <summary>
    /// Short tap in the trade flow. A dimmed tile shows the OK caution listing the kinds of cards
    /// that cannot be traded and leaves m_mode at 0. Any other tile reports the part at once and
    /// ends the list.
    /// </summary>
    public void fonc_trade_main()
    {
        if (m_thumbnailObj[m_listSelectNoNow].getDim() == true)
        {
            if (m_startWork == (int)CALL.TRADE)
            {
                IResFontSystem.IResStringData[] temp_str = new IResFontSystem.IResStringData[]
                        {
                            GameParameter.T("部隊編成に登録済みのカード\nＵＲＡＲＥ以上のカード\n一部の特別なカード\n超限界突破しているカードはトレード不可となります。",1.0f,Color.white)
                        };
                CautionObjectOk.createAddObject(delegate ()
                {
                    m_mode = 0;
                    this.m_manager.m_cautionObject = null;
                }, temp_str);
            }
            return;
        }
        Call();
        m_isEnd = true;
    }

    /// <summary>
    /// Long tap in the trade flow: the detail view opens either way, but only undimmed parts get
    /// the Decision button that reports and ends.
    /// </summary>
    public void fonc_trade_main2()
    {
        if (m_thumbnailObj[m_listSelectNoNow].getDim() == true)
        {
            //開くのみ可能
            m_manager.addGGeneObject(new DetaileTest4(new Vector3(0, 0, 0),
                                                        DetaileObject4.START.SLIDE_RIGHT,
                                                        DetaileObject4.DATATYPE.INDEX_OP,
                                                        m_opList[m_listSelectNoNow].getSeverItemID(),
                                                        DetaileObject4.LEFT_BUTTON.END,
                                                        DetaileObject4.CENTER_BUTTON.END,
                                                        DetaileObject4.RIGHT_BUTTON.END,
                                                        null,
                                                        null,
                                                        null));
        }
        else
        {
            //開いて選択可能
            m_manager.addGGeneObject(new DetaileTest4(new Vector3(0, 0, 0),
                                                       DetaileObject4.START.SLIDE_RIGHT,
                                                       DetaileObject4.DATATYPE.INDEX_OP,
                                                        m_opList[m_listSelectNoNow].getSeverItemID(),
                                                        DetaileObject4.LEFT_BUTTON.END,
                                                        DetaileObject4.CENTER_BUTTON.END,
                                                        DetaileObject4.RIGHT_BUTTON.DECISION,
                                                        null,
                                                        null,
                                                        delegate ()
            {
                Call();
                MenuScene.m_instance.setFlickFlag(true);
                m_isEnd = true;
            }));
        }
    }

    /// <summary>
    /// Short tap in the force flow. The tile is m_listSelectNoNow + 1 because of the unequip tile;
    /// a dimmed tile is ignored, otherwise the part is reported and the list ends.
    /// </summary>
    public void fonc_foce_main()
    {
        if (m_thumbnailObj[m_listSelectNoNow + 1].getDim() == true)
        {
            return;
        }
        Call();
        m_isEnd = true;
    }

    /// <summary>
    /// Long tap in the force flow: a dimmed, status-3 or force-equipped part opens read-only;
    /// others get Decision, which reports the part, sets the flick flag and ends the list.
    /// </summary>
    public void fonc_foce_main2()
    {
        if (m_thumbnailObj[m_listSelectNoNow + 1].getDim() == true || GameParameter.isItemStatus(3, m_opList[m_listSelectNoNow].getSeverItemID()) == true || GlobalDatas.m_userdata.forceCheck(m_opList[m_listSelectNoNow].getSeverItemID()))
        {
            m_manager.addGGeneObject(new DetaileTest4(new Vector3(0, 0, 0),
                                                        DetaileObject4.START.SLIDE_RIGHT,
                                                        DetaileObject4.DATATYPE.INDEX_OP,
                                                        m_opList[m_listSelectNoNow].getSeverItemID(),
                                                        DetaileObject4.LEFT_BUTTON.END,
                                                        DetaileObject4.CENTER_BUTTON.END,
                                                        DetaileObject4.RIGHT_BUTTON.END,
                                                        null,
                                                        null,
                                                        null));
        }
        else
        {
            m_manager.addGGeneObject(new DetaileTest4(new Vector3(0, 0, 0),
                                                        DetaileObject4.START.SLIDE_RIGHT,
                                                        DetaileObject4.DATATYPE.INDEX_OP,
                                                        m_opList[m_listSelectNoNow].getSeverItemID(),
                                                        DetaileObject4.LEFT_BUTTON.END,
                                                        DetaileObject4.CENTER_BUTTON.END,
                                                        DetaileObject4.RIGHT_BUTTON.DECISION,
                                                        null,
                                                        null,
                                                        delegate ()
            {
                Call();
                MenuScene.m_instance.setFlickFlag(true);
                m_isEnd = true;
            }));
        }
    }

    //IResCallBackRectangular用
    public int listMain(IResInput input)
    {
        // Handles at most one tile per frame (every branch breaks) and always returns 0. For each
        // tile the short tap is checked before the long tap. Calltype 1 goes to fonc_list_main;
        // calltype 5 goes to the trade handlers; calltype 0 reports "0" for tile 0 and otherwise
        // uses tile index minus one.
        for (int loop = 0; loop < m_thumbnailObj.Count; loop++)
        {
            if (m_startWork == 1 && m_thumbnailObj[loop].isTouchUp(input))
            {
                // Stops on tiles whose index is above the part count, such as silhouettes.
                if (loop > m_opList.Count)
                {
                    break;
                }

                m_listSelectNoNow = loop;
                fonc_list_main();
                break;
            }
            else if(m_startWork == 5 && m_thumbnailObj[loop].isTouchUp(input))
            {
                if (loop > m_opList.Count)
                {
                    break;
                }

                m_listSelectNoNow = loop;
                fonc_trade_main();
                break;
            }
            else if (m_startWork == 5 && m_thumbnailObj[loop].isLongTouchUp(input, 20))
            {
                if (loop > m_opList.Count)
                {
                    break;
                }

                m_listSelectNoNow = loop;
                fonc_trade_main2();
                break;
            }
            else if (m_startWork == 0 && m_thumbnailObj[loop].isTouchUp(input))
            {
                // Tile 0 in the force flow is the unequip tile added by pageReset; choosing it
                // reports "0" and closes the list.
                if (loop == 0)
                {
                    Call2();
                    m_isEnd = true;
                    break;
                }
                else
                {

                    if (loop > m_opList.Count)
                    {
                        break;
                    }

                    m_listSelectNoNow = loop - 1;
                    fonc_foce_main();
                    break;
                }
            }
            else if (m_startWork == 0 && m_thumbnailObj[loop].isLongTouchUp(input, 20))
            {
                if (loop == 0)//使用しない
                {
                    Call2();
                    m_isEnd = true;
                    break;
                }
                else
                {

                    if (loop > m_opList.Count)
                    {
                        break;
                    }

                    m_listSelectNoNow = loop - 1;
                    fonc_foce_main2();
                    break;
                }
            }
        }
        return 0;
    }

    //IResCallBackRectangular用
    public void listDraw(IRes.Math.Vector3 scroll)
    {
        // Draws only tiles inside the frame's visible band, where each tile's band is its y to y +
        // 70. Tiles are in row order, so once one visible tile has been drawn, the first hidden
        // tile after it ends the loop.
        bool tempFlag = true;
        for (int loop = 0; loop < m_thumbnailObj.Count; loop++)
        {
            if (loop >= m_thumbnailObj.Count)
            {
                break;
            }
            if (m_listFrame.drawScope(m_thumbnailObj[loop].m_pos.y, m_thumbnailObj[loop].m_pos.y + (70)))
            {
                tempFlag = false;
                m_thumbnailObj[loop].draw();
                m_thumbnailObj[loop].drawIcon();
            }
            else if (tempFlag == false)
            {
                break;
            }
        }
    }

    //CALLBACK関数へのポインタと種類をセットする。
    public void setCallBack(Callback call)
    {
        // Sets the receiver for the chosen id; without one, Call and Call2 do nothing.
        m_callId = call;
    }
    //CALLBACK関数の起動
    public void Call()
    {
        // Reports the server item id of m_opList[m_listSelectNoNow]; Call2 reports "0" for
        // unequip.
        if (m_callId != null)
        {
            m_callId(m_opList[m_listSelectNoNow].getSeverItemID());
        }
    }
    public void Call2()
    {
        if (m_callId != null)
        {
            m_callId("0");
        }
    }

    //--売却
    //売却の確認表示
    //データ送信
    //データ受信
    //売却
    void connect_Disposel() {
        // Mode 30 path: queues a ticket fetch and then the disposal request. The delegate given to
        // the ticket thread returns the state to 10.
        m_manager.connectStart(new NetworkThreadObject[] { LocalSaveData.createGetTicketThread(this.m_manager, NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST, delegate() {
            m_mode = 10;}), createDisposelThread(NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST) });
    }
    /// <summary>
    /// The part id and the disposal value are captured when the thread object is made. The ticket
    /// id is read inside the request delegate, when the request is built.
    /// </summary>
    NetworkThreadObject createDisposelThread(bool dummy = true) {

        List<string> ids = new List<string>();
        int capital = 0;

        ids.Add(m_opList[m_listSelectNoNow].getSeverItemID());
        capital = m_opList[m_listSelectNoNow].getDisposal();
        return new NetworkThreadObject(delegate() {
            return new disposal_option_part_Q() {
                user_id = (int)GlobalDatas.m_userdata.m_userID,
                ticket_id = LocalSaveData.getTicketID(),
                num = (short)ids.Count,
                disposal_list = ids.ToArray(),
                capital = capital
            };
        }, m_manager.createSuccessCall(delegate(GssProtocolBase r)
        {
            // A null response or success other than 1 leaves m_mode untouched. Success drops the
            // used ticket and sets mode 31, which applies the sale locally.
            if (r == null)
            {
                return;
            }
            disposal_option_part_R d = (disposal_option_part_R)r;
            if(d.success != 1) {
                return;
            }
            LocalSaveData.deleteTicketID();
            m_mode = 31;
        }), m_manager.createErrorCall(delegate()
        {
            // Failure returns to the detail state.
            m_mode = 10;
        }), dummy);
    }

    /// <summary>
    /// Shows a Yes/No dialog with the given message. Both answers clear the manager's caution, and
    /// only Yes sends the sale.
    /// </summary>
    public void object_setCautionSell(IResFontSystem.IResStringData[] message, string capital = "") {
        CautionObjectYesNo.createAddObject(delegate()
        {
            m_manager.m_cautionObject = null;
            object_connect_Disposel2();
        }
        , delegate ()
        {
            m_manager.m_cautionObject = null;
        }, message);
    }

    /// <summary>
    /// Sale started from the detail view's Sale button: a ticket fetch, then createDisposelThread2.
    /// The ticket step's delegate sets m_mode to 10.
    /// </summary>
    void object_connect_Disposel2()
    {
        m_manager.connectStart(new NetworkThreadObject[] { LocalSaveData.createGetTicketThread(this.m_manager, NetworkSetting.IS_DUMMY_CONNECT_UNITLIST, delegate()
        {
            m_mode = 10;
        }), createDisposelThread2(NetworkSetting.IS_DUMMY_CONNECT_UNITLIST) });
    }
    /// <summary>
    /// Like createDisposelThread, but success updates capital here and shows the result at once,
    /// without going through modes 31 and 32. The part is removed from the list later, when the
    /// result dialog's OK calls object_saleEntry.
    /// </summary>
    NetworkThreadObject createDisposelThread2(bool dummy = true)
    {

        List<string> ids = new List<string>();
        int capital = 0;

        ids.Add(m_opList[m_listSelectNoNow].getSeverItemID());
        capital = m_opList[m_listSelectNoNow].getDisposal();
        return new NetworkThreadObject(delegate ()
        {
            return new disposal_option_part_Q()
            {
                user_id = (int)GlobalDatas.m_userdata.m_userID,
                ticket_id = LocalSaveData.getTicketID(),
                num = (short)ids.Count,
                disposal_list = ids.ToArray(),
                capital = capital
            };
        }, m_manager.createSuccessCall(delegate (GssProtocolBase r)
        {
            // A null response or success other than 1 ends the handler with no local change and no
            // result dialog.
            if (r == null)
            {
                return;
            }
            disposal_option_part_R d = (disposal_option_part_R)r;
            if (d.success != 1)
            {
                return;
            }
            LocalSaveData.deleteTicketID();
            // Uses m_opList[m_listSelectNoNow] again at response time, so the selection must still
            // point to the sold part. Capital is clamped with bounds 999999999 and 0, as in mode
            // 31.
            GlobalDatas.m_userdata.m_capital = (GlobalDatas.m_userdata.m_capital + m_opList[m_listSelectNoNow].getDisposal());
            GlobalDatas.m_userdata.m_capital = Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital);
            //売却しましたと総資金を表示する。
            setCautionSingleCapital();
        }), m_manager.createErrorCall(delegate ()
        {
        }), dummy, 200, 0, true);
    }

    //--------------------------------------------------------------------------
    //売却実行
    public void object_saleEntry()
    {
        // Removes the sold part from the user's parts, using the save data of a new OpObject built
        // from its server id, then from m_opList. The sort that follows also rebuilds the tiles.
        OpObject temp_id = OpObject.createObject(m_opList[m_listSelectNoNow].getSeverItemID());
        GlobalDatas.m_userdata.m_ops.Remove(temp_id.getSaveData());
        m_opList.RemoveAt(m_listSelectNoNow);
        SortManager();
    }
    //売却完了後の処理
    public void setCautionSingleCapital()
    {
        // Shows "sold" with the updated capital. When a sale detail view is open, OK starts the
        // view's return animation and then applies the local removal; main drops the view once it
        // reports its end.
        IResFontSystem.IResStringData[] temp_str = new IResFontSystem.IResStringData[]
        {
                                        GameParameter.T("売却しました。\n", 1.0f, Color.white),
                                        GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(), 1.0f, Color.red),
                                        GameParameter.T("CAPITAL", 1.0f, Color.white)
        };
        CautionObjectOk.createAddObject(delegate ()
        {
            m_manager.m_cautionObject = null;
            // From mode 32 no detail view is open and mode 31 has removed the part already.
            if (m_dataileObject == null)
            {
                m_mode = 0;
                return;
            }
            // The return animation starts before the part is removed from m_opList, so
            // object_saleEntry still reads the sold part at m_listSelectNoNow.
            m_dataileObject._returnAnimeStartFunc();

            object_saleEntry();
        }, temp_str);
    }
}
