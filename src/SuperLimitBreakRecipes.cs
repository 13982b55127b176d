/*
 * Builds and runs a scrollable grid of limit-break targets in three sections (MS, character,
 * ship), each drawn from a recipe list in DataBaseLimitBreak and sorted newest first. Each entry
 * gets a thumbnail, a count of how many times the break can currently be done from the user's
 * owned units, and a badge animation chosen by that count. createObject wires listMain and
 * listDraw into the window frame and then builds the entries. After that, main forwards input to
 * the frame, which calls back into listMain. Choosing a usable entry sets m_isEnd and fills
 * m_callback_id with the server item id and the type number for the caller to read.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


///スーパー限界突破対象表示
public class SuperLimitBreakRecipes
{
    /// <summary>
    /// Scrolling container that owns the list; its registered callbacks (listMain, listDraw)
    /// receive input and draw calls in the frame's scrolled space.
    /// </summary>
    public IResWindowFrame m_dataFrame = new IResWindowFrame();
    /// <summary>
    /// Title animation drawn outside the scroll frame at a fixed offset; draw moves it with
    /// m_anim_offset every frame.
    /// </summary>
    public IRes_AnimeObject m_title = new IRes_AnimeObject( new IRes.Math.Vector3( 40.0f, 55.0f, 0.0f ), new IRes.Math.Vector3( 1.0f, 1.0f, 1.0f ), 0.0f, "menu/data/anim/recipe.bytes", new Color( 1.0f, 1.0f, 1.0f, 1.0f ), 3, 1.0f, true );
    /// <summary>
    /// Parallel per-entry lists: index i of m_thumbnailObj, m_id, m_textObj, m_slb_num,
    /// m_pracrticable_anim and m_type all describe the same entry, in the order
    /// setSuperLimitBreakList appends them. listMain reads them together by one index, so any
    /// append to one must be matched in the others.
    /// </summary>
    public List<ThumbnailObject> m_thumbnailObj = new List<ThumbnailObject>();
    public List<int>             m_id           = new List<int>();
    public List<IRes_TextObject> m_textObj = new List<IRes_TextObject>();
    public List<SuperLimitBreakNum> m_slb_num = new List<SuperLimitBreakNum>();
    /// <summary>
    /// Holds only the "new" badges, so its indices do not line up with the entries; it is only ever
    /// iterated as a whole.
    /// </summary>
    public List<IRes_AnimeObject> m_new_anim = new List<IRes_AnimeObject>();
    public List<IRes_AnimeObject> m_pracrticable_anim = new List<IRes_AnimeObject>();
    /// <summary>
    /// Tap areas for the count badge, one per entry whose m_practicable is at least 0; listMain
    /// indexes it with the same i as the thumbnails.
    /// </summary>
    public List<IRes_UnityTouchState> m_practicable_touch = new List<IRes_UnityTouchState>();
    public List<bool> m_new = new List<bool>();
    public List<int> m_type = new List<int>();
    /// <summary>
    /// Result of a selection: element 0 is the chosen server item id and element 1 is the type
    /// number (1, 2 or 3) as a string. It is cleared and refilled on each selection.
    /// </summary>
    public List<string> m_callback_id = new List<string>();
    private TYPE_NAME m_type_name = TYPE_NAME.CHARA;
    public Vector3 m_pos = new Vector3(0.0f, 0.0f, 0.0f);

    /// <summary>
    /// Shared offset added to both the frame and the title positions in draw, so changing it slides
    /// the whole panel.
    /// </summary>
    public Vector2 m_anim_offset = new Vector2(0.0f, 0.0f);

    //     詳細オブジェクト
    public DetaileObject3 m_detaileObj;
    public SuperLimitBreakInfoObject m_info;
    /// <summary>
    /// Info popup opened by a long press; listMain checks it each frame for a confirming tap on the
    /// entry it was opened for.
    /// </summary>
    public SuperLimitBreakInfoObject m_info_obj;
    ///終了確認
    public bool m_isEnd = false;
    /// <summary>
    /// Reports whether the detail object is absent; this is separate from m_isEnd, which signals a
    /// selection.
    /// </summary>
    public bool isListEnd()
    {
        if ( m_detaileObj != null )
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Frame setup must precede setSuperLimitBreakList, because the list build overwrites HeightMax
    /// with the real content height.
    /// </summary>
    public static SuperLimitBreakRecipes createObject()
    {
        SuperLimitBreakRecipes obj = new SuperLimitBreakRecipes();
        // Registering the callbacks here is what makes listMain and listDraw run at all; nothing
        // else calls them.
        obj.m_dataFrame.addObject( new IResCallBackObject( obj.listMain, obj.listDraw ) );
        // Matches the position draw sets each frame: 30 and 100 plus m_anim_offset.
        obj.m_dataFrame.m_pos = new IRes.Math.Vector3( obj.m_anim_offset.x + 30.0f, obj.m_anim_offset.y + 100.0f, obj.m_pos.z );
        obj.m_dataFrame.WidthMax          = 650.0f;
        obj.m_dataFrame.HeightMax         = 285.0f;
        obj.m_dataFrame.Width             = 650.0f;
        obj.m_dataFrame.Height            = 285.0f;
        obj.m_dataFrame.drawScrollBerWidth  = false;
        // Only vertical scrolling is shown, because entries wrap at 8 per row and grow downward.
        obj.m_dataFrame.drawScrollBerHeight = true;
        // Alpha 0 hides the frame border while keeping the frame's clipping and scrolling.
        obj.m_dataFrame.m_frameColor = new Color( 1.0f, 1.0f, 1.0f, 0.0f );

        obj.setSuperLimitBreakList();
        return obj;
    }
    /// <summary>
    /// Appends entries for MS (type 1), then characters (type 2), then ships (type 3); this order
    /// fixes both screen order and index order. Each entry sits at column (i % 8) * 80.5 and
    /// advances 104.5 per row. Each non-empty section then adds a gap. Example: 10 MS entries put
    /// rows at y 0 and 104.5, and the character section starts at 104.5 + 144.5 = 249.
    /// </summary>
    public void setSuperLimitBreakList()
    {
        ThumbnailObject tmp_thumb        = null;
        IRes_AnimeObject anime = null;
        IRes_UnityTouchState touch = null;
        SuperLimitBreakNum slb_num = null;
        // Running y of the current row; it is carried across sections and ends as the scroll
        // content height.
        Vector2 pos = new Vector3(0.0f, 0.0f);
        /*MS超*/ 
        if ( DataBaseLimitBreak.m_limitBreakInfoListMS.Count > 0 )
        {
            // Sorts the shared database list in place, newest start time first, with a higher m_id
            // first when times are equal; the database list itself keeps this order afterward.
            DataBaseLimitBreak.m_limitBreakInfoListMS.Sort
            (
                delegate( DataBaseLimitBreak.LimitBreakInfo a, DataBaseLimitBreak.LimitBreakInfo b )
                {
                    int num = RecipesListObject.convertTime(b.m_start_time).CompareTo( RecipesListObject.convertTime(a.m_start_time));
                    if(num == 0)
                    {
                        return(b.m_id - a.m_id);
                    }
                    return num;
                }
            );

            for ( int i = 0; i < DataBaseLimitBreak.m_limitBreakInfoListMS.Count; i++ )
            {
                // Starts a new row every 8 entries; the first row stays at the section's starting
                // y.
                if ( i % 8 == 0 && i > 0 )
                {
                    pos.y += 104.5f;
                }
                tmp_thumb = ThumbnailObject.createObject( GameParameter.createUnitThumbnailPath( DataBaseLimitBreak.m_limitBreakInfoListMS[i].m_target_id, false ), false, 0 );
                tmp_thumb.m_pos = new Vector2( ( i % 8 ) * 80.5f, pos.y );
                tmp_thumb.setImageSize( 75.0f, 75.0f );
                // The "new" badge is added only for recent recipes, at the thumbnail's top-left
                // corner.
                if ( RecipesListObject.checkRecipesNew( DataBaseLimitBreak.m_limitBreakInfoListMS[i].m_start_time ) == true )
                {
                    m_new_anim.Add( new IRes_AnimeObject( new IRes.Math.Vector3( ( i % 8 ) * 80.5f, pos.y, 0.0f ), new IRes.Math.Vector3( 1.0f, 1.0f, 1.0f ), 0.0f, "menu/data/anim/recipe.bytes", new Color( 1.0f, 1.0f, 1.0f, 1.0f ), 9, 1.0f, true ) );
                }
                m_thumbnailObj.Add( tmp_thumb );
                m_id.Add( DataBaseLimitBreak.m_limitBreakInfoListMS[i].m_target_id );
                // Computes the usable count for this target; the text shows it and it picks badge
                // frame 7 when above 0, otherwise 6.
                slb_num = SuperLimitBreakNum.createSuperLimitBreakNum( 1, DataBaseLimitBreak.m_limitBreakInfoListMS[i].m_target_id );
                m_textObj.Add( new IRes_TextObject( new IRes.Math.Vector3( ( i % 8 ) * 80.5f + 37.5f, pos.y + 83.0f, 0.0f ), new IRes.Math.Vector3( 1.0f, 1.0f, 1.0f ), 0.0f, slb_num.m_practicable.ToString(), new Color( 1.0f, 1.0f, 1.0f, 1.0f ), new Vector2( 8.0f, 8.0f ), TextAnchor.UpperCenter ) );
                anime = new IRes_AnimeObject ( new IRes.Math.Vector3( ( i % 8 ) * 80.5f + 37.5f, pos.y + 89.0f, 0.0f ), new IRes.Math.Vector3( 1.0f, 1.0f, 1.0f ), 0.0f, "menu/data/anim/recipe.bytes", new Color( 1.0f, 1.0f, 1.0f, 1.0f ), slb_num.m_practicable > 0 ? 7 : 6, 1.0f, true );
                m_pracrticable_anim.Add( anime );
                // The tap area's root is the badge animation, so its quad (0..75 by 2..28) is
                // placed relative to the badge.
                if( slb_num.m_practicable >= 0 )
                {
                    touch = new IRes_UnityTouchState( new IRes.Math.Vector3( -36.0f, -15.0f, 0.0f ), new IRes.Math.Vector3( 1.0f, 1.0f, 1.0f ), 0.0f, new Vector2( 36.0f, 15.0f ), -1, new Vector2[]{ new Vector2( 0.0f, 2.0f ), new Vector2( 75.0f, 2.0f ), new Vector2( 75.0f, 28.0f ), new Vector2( 0.0f, 28.0f ) } );
                    touch.root = anime;
                    m_practicable_touch.Add( touch );
                }
                m_slb_num.Add( slb_num );
                m_type.Add( 1 );
            }
            // Gap after the section: 144.5 after MS and characters, only 85.5 after ships, since
            // ship rows place their text and badge 19 higher.
            pos.y += 144.5f;
        }
        /*ChARA超*/
        if ( DataBaseLimitBreak.m_limitBreakInfoListCHAR.Count > 0 )
        {
            DataBaseLimitBreak.m_limitBreakInfoListCHAR.Sort
            (
                delegate( DataBaseLimitBreak.LimitBreakInfo a, DataBaseLimitBreak.LimitBreakInfo b )
                {
                    int num = RecipesListObject.convertTime(b.m_start_time).CompareTo( RecipesListObject.convertTime(a.m_start_time));
                    if(num == 0)
                    {
                        return(b.m_id - a.m_id);
                    }
                    return num;
                }
            );

            for ( int i = 0; i < DataBaseLimitBreak.m_limitBreakInfoListCHAR.Count; i++ )
            {
                if ( i % 8 == 0 && i > 0 )
                {
                    pos.y += 104.5f;
                }
                // Character thumbnails use the character path builder with two false flags; the
                // layout is otherwise identical to MS.
                tmp_thumb = ThumbnailObject.createObject( GameParameter.createCharaThumbnailPath( DataBaseLimitBreak.m_limitBreakInfoListCHAR[i].m_target_id, false, false ), false, 0 );
                tmp_thumb.m_pos = new Vector2( ( i % 8 ) * 80.5f, pos.y );
                tmp_thumb.setImageSize( 75.0f, 75.0f );
                if ( RecipesListObject.checkRecipesNew( DataBaseLimitBreak.m_limitBreakInfoListCHAR[i].m_start_time ) == true )
                {
                    m_new_anim.Add( new IRes_AnimeObject( new IRes.Math.Vector3( ( i % 8 ) * 80.5f, pos.y, 0.0f ), new IRes.Math.Vector3( 1.0f, 1.0f, 1.0f ), 0.0f, "menu/data/anim/recipe.bytes", new Color( 1.0f, 1.0f, 1.0f, 1.0f ), 9, 1.0f, true ) );
                }
                m_thumbnailObj.Add( tmp_thumb );
                m_id.Add( DataBaseLimitBreak.m_limitBreakInfoListCHAR[i].m_target_id );
                slb_num = SuperLimitBreakNum.createSuperLimitBreakNum( 2, DataBaseLimitBreak.m_limitBreakInfoListCHAR[i].m_target_id );
                m_textObj.Add( new IRes_TextObject( new IRes.Math.Vector3( ( i % 8 ) * 80.5f + 37.5f, pos.y + 83.0f, 0.0f ), new IRes.Math.Vector3( 1.0f, 1.0f, 1.0f ), 0.0f, slb_num.m_practicable.ToString(), new Color( 1.0f, 1.0f, 1.0f, 1.0f ), new Vector2( 8.0f, 8.0f ), TextAnchor.UpperCenter ) );
                anime = new IRes_AnimeObject ( new IRes.Math.Vector3(  ( i % 8 ) * 80.5f + 37.5f, pos.y + 89.0f, 0.0f ), new IRes.Math.Vector3( 1.0f, 1.0f, 1.0f ), 0.0f, "menu/data/anim/recipe.bytes", new Color( 1.0f, 1.0f, 1.0f, 1.0f ), slb_num.m_practicable > 0 ? 7 : 6, 1.0f, true );
                m_pracrticable_anim.Add( anime );
                if( slb_num.m_practicable >= 0 )
                {
                    touch = new IRes_UnityTouchState( new IRes.Math.Vector3( -36.0f, -15.0f, 0.0f ), new IRes.Math.Vector3( 1.0f, 1.0f, 1.0f ), 0.0f, new Vector2( 36.0f, 15.0f ), -1, new Vector2[]{ new Vector2( 0.0f, 2.0f ), new Vector2( 75.0f, 2.0f ), new Vector2( 75.0f, 28.0f ), new Vector2( 0.0f, 28.0f ) } );
                    touch.root = anime;
                    m_practicable_touch.Add( touch );
                }
                m_slb_num.Add( slb_num );
                m_type.Add( 2 );
            }
            pos.y += 144.5f;
        }
        /*SHIP超*/
        if ( DataBaseLimitBreak.m_limitBreakInfoListSHIP.Count > 0 )
        {
            DataBaseLimitBreak.m_limitBreakInfoListSHIP.Sort
            (
                delegate( DataBaseLimitBreak.LimitBreakInfo a, DataBaseLimitBreak.LimitBreakInfo b )
                {
                    int num = RecipesListObject.convertTime(b.m_start_time).CompareTo( RecipesListObject.convertTime(a.m_start_time));
                    if(num == 0)
                    {
                        return(b.m_id - a.m_id);
                    }
                    return num;
                }
            );

            for ( int i = 0; i < DataBaseLimitBreak.m_limitBreakInfoListSHIP.Count; i++ )
            {
                if ( i % 8 == 0 && i > 0 )
                {
                    pos.y += 104.5f;
                }
                // Ship thumbnails are created with the second flag true and drawn at half size
                // (37.5). Their text and badge sit at 45 and 51 below the row top instead of 83
                // and 89, and the "new" badge sits 19 above it.
                tmp_thumb = ThumbnailObject.createObject( GameParameter.createShipThumbnailPath( DataBaseLimitBreak.m_limitBreakInfoListSHIP[i].m_target_id, false ), true, 0 );
                tmp_thumb.m_pos = new Vector2( ( i % 8 ) * 80.5f, pos.y );
                tmp_thumb.setImageSize( 37.5f, 37.5f );
                if ( RecipesListObject.checkRecipesNew( DataBaseLimitBreak.m_limitBreakInfoListSHIP[i].m_start_time ) == true )
                {
                    m_new_anim.Add( new IRes_AnimeObject( new IRes.Math.Vector3( ( i % 8 ) * 80.5f, pos.y - 19.0f, 0.0f ), new IRes.Math.Vector3( 1.0f, 1.0f, 1.0f ), 0.0f, "menu/data/anim/recipe.bytes", new Color( 1.0f, 1.0f, 1.0f, 1.0f ), 9, 1.0f, true ) );
                }
                m_thumbnailObj.Add( tmp_thumb );
                m_id.Add( DataBaseLimitBreak.m_limitBreakInfoListSHIP[i].m_target_id );
                slb_num = SuperLimitBreakNum.createSuperLimitBreakNum( 3, DataBaseLimitBreak.m_limitBreakInfoListSHIP[i].m_target_id );
                m_textObj.Add( new IRes_TextObject( new IRes.Math.Vector3( ( i % 8 ) * 80.5f + 37.5f, pos.y + 64.0f - 19.0f, 0.0f ), new IRes.Math.Vector3( 1.0f, 1.0f, 1.0f ), 0.0f, slb_num.m_practicable.ToString(), new Color( 1.0f, 1.0f, 1.0f, 1.0f ), new Vector2( 8.0f, 8.0f ), TextAnchor.UpperCenter ) );
                anime = new IRes_AnimeObject ( new IRes.Math.Vector3( ( i % 8 ) * 80.5f + 37.5f, pos.y + 70.0f - 19.0f, 0.0f ), new IRes.Math.Vector3( 1.0f, 1.0f, 1.0f ), 0.0f, "menu/data/anim/recipe.bytes", new Color( 1.0f, 1.0f, 1.0f, 1.0f ), slb_num.m_practicable > 0 ? 7 : 6, 1.0f, true );
                m_pracrticable_anim.Add( anime );
                if( slb_num.m_practicable >= 0 )
                {
                    touch = new IRes_UnityTouchState( new IRes.Math.Vector3( -36.0f, -15.0f, 0.0f ), new IRes.Math.Vector3( 1.0f, 1.0f, 1.0f ), 0.0f, new Vector2( 36.0f, 15.0f ), -1, new Vector2[]{ new Vector2( 0.0f, 2.0f ), new Vector2( 75.0f, 2.0f ), new Vector2( 75.0f, 28.0f ), new Vector2( 0.0f, 28.0f ) } );
                    touch.root = anime;
                    m_practicable_touch.Add( touch );
                }
                m_slb_num.Add( slb_num );
                m_type.Add( 3 );
            }
            pos.y += 85.5f;
        }
        // Content height becomes the final running y; with no entries in any list this is 0.
        m_dataFrame.HeightMax = pos.y;
    }
    /// <summary>
    /// Input enters through the frame, which forwards it to listMain via the callback set in
    /// createObject.
    /// </summary>
    public void main( IResInput input )
    {
        m_dataFrame.main( input );
    }
    public void draw()
    {
        // The frame and title are repositioned every frame so that changes to m_anim_offset take
        // effect immediately.
        m_dataFrame.m_pos.set( m_anim_offset.x + 30.0f, m_anim_offset.y + 100.0f, 0.0f );
        m_dataFrame.draw();
        m_title.pos.set( 40.0f + m_anim_offset.x, 55.0f + m_anim_offset.y, 0.0f );
        m_title.draw();
    }
    /// <summary>
    /// Handles one frame of list input and always returns 0. For each entry, a long press
    /// (threshold 20) is tested before a normal tap. A long press opens the info popup for that
    /// entry. A tap on the thumbnail or the badge selects the entry only when its m_practicable is
    /// above 0. The first action found ends the frame early, so the badge animations skip their
    /// update for that frame.
    /// </summary>
    public int listMain( IResInput input )
    {
        // Vertical scroll is locked while input is outside the frame, so drags elsewhere on the
        // screen do not move the list.
        if ( m_dataFrame.isArea( input ) )
        {
            m_dataFrame.scroll_lock_y( false );
        }
        else
        {
            m_dataFrame.scroll_lock_y( true );
        }
        for ( int i = 0; i < m_thumbnailObj.Count; i++ )
        {
            if ( m_thumbnailObj[i].isLongTouchUp( input, 20 ) == true )
            {
                // The popup gets the entry's count object, target id, type and index. The index
                // and type are later compared to tell which entry the popup's confirm belongs to.
                m_info_obj = SuperLimitBreakInfoObject.createObject( m_slb_num[i], m_id[i], m_type[i], i );
                MenuScene.m_instance.addGGeneObject( m_info_obj );
                IResSceneManager.m_soundManager.playSe( GameParameter.createSePath( 1 ), 0 );
                return 0;
            }
            else if ( m_thumbnailObj[i].isTouchUp( input ) == true || m_practicable_touch[i].isTouchUp( input ) == true )
            {
                // Entries with 0 usable breaks ignore taps but can still be long-pressed for
                // details.
                if(m_slb_num[i].m_practicable > 0 )
                {
                    m_isEnd = true;
                    m_callback_id.Clear();
                    m_callback_id.Add( m_slb_num[i].m_item_id );
                    m_callback_id.Add( m_type[i].ToString() );
                    IResSceneManager.m_soundManager.playSe( GameParameter.createSePath( 1 ), 0 );
                    return 0;
                }
            }
            // A confirming tap in the popup selects the entry it was opened for, matched by both
            // index and type. Clearing m_info_obj stops the same confirm from firing again.
            if(m_info_obj != null && ( m_info_obj.isEnd() == false && m_info_obj.m_index == i && m_info_obj.m_type == m_type[i] && m_info_obj.m_end_tap))
            {
                m_isEnd = true;
                m_callback_id.Clear();
                m_callback_id.Add( m_slb_num[i].m_item_id );
                m_callback_id.Add( m_type[i].ToString() );
                m_info_obj = null;
                return 0;
            }
        }
        for ( int i = 0; i < m_new_anim.Count; ++i )
        {
            m_new_anim[i].main( null );
        }
        for ( int i = 0; i < m_pracrticable_anim.Count; ++i )
        {
            m_pracrticable_anim[i].main( null );
        }
        return 0;
    }
    /// <summary>
    /// Thumbnails are culled against the visible scroll range using a 105-unit row height. Badges
    /// and count texts are drawn without culling, and they are drawn after the thumbnails so they
    /// appear on top.
    /// </summary>
    public void listDraw( IRes.Math.Vector3 scroll )
    {
        for ( var i = 0; i < m_thumbnailObj.Count; ++i )
        {
            if ( m_dataFrame.drawScope( m_thumbnailObj[i].m_pos.y, m_thumbnailObj[i].m_pos.y + 105.0f ) == true )
            {
                m_thumbnailObj[i].draw();
                m_thumbnailObj[i].drawIcon();
            }
        }
        for ( int i = 0; i < m_new_anim.Count; ++i )
        {
            m_new_anim[i].draw();
        }
        for ( int i = 0; i < m_pracrticable_anim.Count; ++i )
        {
            m_pracrticable_anim[i].draw();
        }
        for ( int i = 0; i < m_textObj.Count; i++ )
        {
            m_textObj[i].draw();
        }
    }
    /// <summary>
    /// Picks which owned copy of the target would be used, returning its server item id or "-1"
    /// when none qualifies. A copy qualifies when its id matches and isItemStatus for the category
    /// (0, 1 or 2) is false. Its break step from rarity and level cap must be 2 or 3. Its level
    /// must be at least the master data's level limit plus break max. Among the qualifying copies,
    /// the highest level cap wins, then the highest level; on a full tie the later copy wins
    /// because the comparison is &gt;=.
    /// </summary>
    public static string serchTargetItemID(int targetID, int targetType)
    {
        string item_id = "-1";
        int lv = 0;
        int lvcap = 0;
        byte lb_step = 0;
        byte lb_max = 0;
        short lv_max = 0;
        switch ( targetType )
        {
            case 1:
            /*MS限界突破*/
            lb_max = GameParameter.getLimitBreakMax( DataBaseUnit.searchIDInfo( targetID ).m_rarity, 0 );
            lv_max = GameParameter.getLimitLevel( DataBaseUnit.searchIDInfo( targetID ).m_rarity, 0 );
            for (int j = 0; j < GlobalDatas.m_userdata.m_units.Count; j++)
            {
                MSObject ms_unit = MSObject.createObject(GlobalDatas.m_userdata.m_units[j].item_id);
                // The step is computed before the id filter, so it runs for every owned unit,
                // matching or not.
                lb_step = GameParameter.getLimitBreakStatus( ms_unit.getRarity(), ms_unit.getLevelcap());
                if(ms_unit.getID() != targetID)
                {
                    continue;
                }
                if(GameParameter.isItemStatus(0, ms_unit.getSeverItemID()))
                {
                    continue;
                }
                if(lb_step < 2)
                {
                    continue;
                }
                if(ms_unit.getLevel() < lv_max + lb_max )
                {
                    continue;
                }
                if(lb_step == 4 )
                {
                    continue;
                }
                // Example: copies with cap 70 at level 65, cap 70 at level 68, and cap 80 at level
                // 60 give the cap 80 copy. Without that copy, the cap 70 copy at level 68 would
                // win.
                if(ms_unit.getLevelcap() > lvcap )
                {
                    lvcap = ms_unit.getLevelcap();
                    lv = ms_unit.getLevel();
                    item_id = ms_unit.getSeverItemID();
                }
                else if(ms_unit.getLevelcap() == lvcap&&ms_unit.getLevel() >= lv)
                {
                    lvcap = ms_unit.getLevelcap();
                    lv = ms_unit.getLevel();
                    item_id = ms_unit.getSeverItemID();

                }
            }
            break;
            case 2:
            /*CHARA限界突破*/
            lb_max = GameParameter.getLimitBreakMax( DataBaseChara.searchIDInfo( targetID ).rarity, 0 );
            lv_max = GameParameter.getLimitLevel( DataBaseChara.searchIDInfo( targetID ).rarity, 0 );
            for (int j = 0; j < GlobalDatas.m_userdata.m_chars.Count; j++)
            {
                CharaObject chara_unit = CharaObject.createObject(GlobalDatas.m_userdata.m_chars[j].item_id);
                lb_step = GameParameter.getLimitBreakStatus( chara_unit.getRarity(), chara_unit.getLevelcap());
                if(chara_unit.getID() != targetID)
                {
                    continue;
                }
                if(GameParameter.isItemStatus(1, chara_unit.getSeverItemID()))
                {
                    continue;
                }
                if(lb_step < 2)
                {
                    continue;
                }
                if(chara_unit.getLevel() < lv_max + lb_max )
                {
                    continue;
                }
                if(lb_step == 4 )
                {
                    continue;
                }
                if(chara_unit.getLevelcap() > lvcap )
                {
                    lvcap = chara_unit.getLevelcap();
                    lv = chara_unit.getLevel();
                    // The character branch takes the id from the user data record rather than from
                    // the created object's getter.
                    item_id = GlobalDatas.m_userdata.m_chars[j].m_item_id;
                }
                else if(chara_unit.getLevelcap() == lvcap&&chara_unit.getLevel() >= lv)
                {
                    lvcap = chara_unit.getLevelcap();
                    lv = chara_unit.getLevel();
                    item_id = GlobalDatas.m_userdata.m_chars[j].m_item_id;
                }
            }
            break;
            case 3:
            /*SHIP限界突破*/
            lb_max = GameParameter.getLimitBreakMax( DataBaseWarShip.searchIDInfo( targetID ).m_rarity, 0 );
            lv_max = GameParameter.getLimitLevel( DataBaseWarShip.searchIDInfo( targetID ).m_rarity, 0 );
            for (int j = 0; j < GlobalDatas.m_userdata.m_ships.Count; j++)
            {
                WSObject ship_unit = WSObject.createObject(GlobalDatas.m_userdata.m_ships[j].item_id);
                lb_step = GameParameter.getLimitBreakStatus( ship_unit.getRarity(), ship_unit.getLevelcap());
                if(ship_unit.getID() != targetID)
                {
                    continue;
                }
                if(GameParameter.isItemStatus(2, ship_unit.getSeverItemID()))
                {
                    continue;
                }
                if(lb_step < 2)
                {
                    continue;
                }
                if(ship_unit.getLevel() < lv_max + lb_max )
                {
                    continue;
                }
                if(lb_step == 4 )
                {
                    continue;
                }
                if(ship_unit.getLevelcap() > lvcap )
                {
                    lvcap = ship_unit.getLevelcap();
                    lv = ship_unit.getLevel();
                    item_id = ship_unit.getSeverItemID();
                }
                else if(ship_unit.getLevelcap() == lvcap&&ship_unit.getLevel() >= lv)
                {
                    lvcap = ship_unit.getLevelcap();
                    lv = ship_unit.getLevel();
                    item_id = ship_unit.getSeverItemID();
                }
            }
            break;
        }
        return item_id;
    }
    /// <summary>
    /// Counts of how many times one target can be limit-broken. m_id, m_Num and m_meetNum hold one
    /// element per requirement whose required count is not 0: the required unit id, how many copies
    /// the user owns, and how many of those are usable. m_practicable is the final usable count and
    /// stays 0 when no owned copy of the target qualifies.
    /// </summary>
    public class SuperLimitBreakNum
    {
        public string m_item_id = "-1";
        public List<int> m_meetNum = new List<int>();
        public List<int> m_Num  = new List<int>();
        public List<int> m_id   = new List<int>();
        public int m_practicable;
        public int m_type;
        /// <summary>
        /// The three cases differ only in database category (0, 1, 2), owned-unit list and object
        /// type. Each requirement with a non-zero count scans every owned unit. A copy counts
        /// toward needCount on id match alone, and toward meetCount only if it is not flagged by
        /// forceCheck, not locked, not flagged by isItemStatus, and at or above the required level.
        /// </summary>
        static public SuperLimitBreakNum createSuperLimitBreakNum( int type, int targetID )
        {
            SuperLimitBreakNum obj = new SuperLimitBreakNum();
            DataBaseLimitBreak.LimitBreakInfo limitBreakInfo = null;
            MSObject userMsInfo = null;
            CharaObject userCharaInfo = null;
            WSObject userWSInfo = null;
 
            int  meetCount = 0;
            int needCount = 0;
            int practicableCount = 0;
            byte lb_step = 0;
            byte lb_max = 0;
            short lv_max = 0;

            obj.m_type = type;
            switch(type)
            {
            case 1:
                // A null result from searchInfo would fail on the next line, so every target
                // passed in must exist in the database.
                limitBreakInfo = DataBaseLimitBreak.searchInfo( 0, targetID );
                for(int i = 0; i < limitBreakInfo.m_id_list.Count; i++ )
                {
                    if(limitBreakInfo.m_num_list[i] == 0)
                    {
                        continue;
                    }
                    needCount = 0;
                    meetCount = 0;
                    for(int j = 0; j < GlobalDatas.m_userdata.m_units.Count; j++)
                    {
                        userMsInfo = MSObject.createObject( GlobalDatas.m_userdata.m_units[j].item_id );
                        if(limitBreakInfo.m_id_list[i] == userMsInfo.m_id)
                        {
                            // needCount is incremented before the filters, so it counts every
                            // owned copy whatever its state.
                            needCount++;
                            if(GlobalDatas.m_userdata.forceCheck( userMsInfo.getSeverItemID(), - 1 ) )
                            {
                                continue;
                            }
                            if(userMsInfo.isLock())
                            {
                                continue;
                            }
                            if(GameParameter.isItemStatus(0, userMsInfo.getSeverItemID()))
                            {
                                continue;
                            }
                            if(limitBreakInfo.m_lv_list[i] <= userMsInfo.getLevel())
                            {
                                meetCount++;
                            }
                        }
                        // Target eligibility is counted only during the first non-zero
                        // requirement's scan, so each owned unit is tested once. A copy that
                        // matches that requirement's id but hits a filter's continue skips this
                        // test as well.
                        if(obj.m_meetNum.Count > 0 )
                        {
                            continue;
                        }
                        lb_step = GameParameter.getLimitBreakStatus(userMsInfo.getRarity(), userMsInfo.getLevelcap());
                        lb_max = GameParameter.getLimitBreakMax( userMsInfo.getRarity(), 0 );
                        lv_max = GameParameter.getLimitLevel( userMsInfo.getRarity(), 0 );
                        // The target counts as breakable when an owned copy has a break step other
                        // than 4 and a level of at least the level limit plus break max for its
                        // own rarity.
                        if(limitBreakInfo.m_target_id == userMsInfo.m_id && lb_step != 4 && userMsInfo.getLevel() >= lv_max + lb_max)
                        {
                            practicableCount++;
                        }
                    }
                    obj.m_meetNum.Add( meetCount );
                    obj.m_Num.Add(needCount);
                    obj.m_id.Add( limitBreakInfo.m_id_list[i] );
                }
                // When no owned copy is eligible, m_item_id stays "-1" and m_practicable stays 0,
                // so the entry is not selectable.
                if(practicableCount != 0)
                {
                    obj.m_item_id = serchTargetItemID( limitBreakInfo.m_target_id, 1 );
                    int[] split_num = new int[obj.m_meetNum.Count];
                    obj.m_meetNum.CopyTo( split_num, 0 );
                    for(int i = 0; i < split_num.Length; i++)
                    {
                        // Each usable count is divided by the i-th non-zero required count; zero
                        // entries were skipped when m_meetNum was built, so the indices align.
                        // Example: usable [5, 3] with required [2, 0, 1] gives [2, 3].
                        split_num[i]/=limitBreakInfo.m_num_list.Where( n => n != 0 ).ElementAt( i );
                    }
                    // The scarcest requirement limits the result: in the example, min(2, 3) gives
                    // 2 possible breaks. Integer division rounds down, so a partial set counts as
                    // 0.
                    obj.m_practicable =  split_num.Min();
                }
                break;
            case 2:
                limitBreakInfo = DataBaseLimitBreak.searchInfo( 1, targetID );
                for(int i = 0; i < limitBreakInfo.m_id_list.Count; i++ )
                {
                    if(limitBreakInfo.m_num_list[i] == 0)
                    {
                        continue;
                    }
                    needCount = 0;
                    meetCount = 0;
                    for(int j = 0; j < GlobalDatas.m_userdata.m_chars.Count; j++)
                    {
                        userCharaInfo = CharaObject.createObject( GlobalDatas.m_userdata.m_chars[j].item_id );
                        if(limitBreakInfo.m_id_list[i] == userCharaInfo.getID())
                        {
                            needCount++;
                            if(GlobalDatas.m_userdata.forceCheck( userCharaInfo.getSeverItemID(), - 1 ) )
                            {
                                continue;
                            }
                            if(userCharaInfo.isLock())
                            {
                                continue;
                            }
                            if(GameParameter.isItemStatus(1, userCharaInfo.getSeverItemID()))
                            {
                                continue;
                            }
                            if(limitBreakInfo.m_lv_list[i] <= userCharaInfo.getLevel())
                            {
                                meetCount++;
                            }
                        }
                        if(obj.m_meetNum.Count > 0 )
                        {
                            continue;
                        }
                        lb_step = GameParameter.getLimitBreakStatus(userCharaInfo.getRarity(), userCharaInfo.getLevelcap());
                        lb_max = GameParameter.getLimitBreakMax( userCharaInfo.getRarity(), 0 );
                        lv_max = GameParameter.getLimitLevel( userCharaInfo.getRarity(), 0 );
                        if(limitBreakInfo.m_target_id == userCharaInfo.getID() && lb_step != 4 && userCharaInfo.getLevel() >= lv_max + lb_max)
                        {
                            practicableCount++;
                        }
                    }
                    obj.m_meetNum.Add( meetCount );
                    obj.m_Num.Add(needCount);
                    obj.m_id.Add( limitBreakInfo.m_id_list[i] );
                }
                if(practicableCount != 0)
                {
                    obj.m_item_id = serchTargetItemID( limitBreakInfo.m_target_id, 2 );
                    int[] split_num = new int[obj.m_meetNum.Count];
                    obj.m_meetNum.CopyTo( split_num, 0 );
                    for(int i = 0; i < split_num.Length; i++)
                    {
                        split_num[i]/=limitBreakInfo.m_num_list.Where( n => n != 0 ).ElementAt( i );
                    }
                    obj.m_practicable =  split_num.Min();
                }
                break;
            case 3:
                limitBreakInfo = DataBaseLimitBreak.searchInfo( 2, targetID );
                for(int i = 0; i < limitBreakInfo.m_id_list.Count; i++ )
                {
                    if(limitBreakInfo.m_num_list[i] == 0)
                    {
                        continue;
                    }
                    needCount = 0;
                    meetCount = 0;
                    for(int j = 0; j < GlobalDatas.m_userdata.m_ships.Count; j++)
                    {
                        userWSInfo = WSObject.createObject( GlobalDatas.m_userdata.m_ships[j].item_id );
                        if(limitBreakInfo.m_id_list[i] == userWSInfo.getID())
                        {
                            needCount++;
                            if(GlobalDatas.m_userdata.forceCheck( userWSInfo.getSeverItemID(), - 1 ) )
                            {
                                continue;
                            }
                            if(userWSInfo.isLock())
                            {
                                continue;
                            }
                            if(GameParameter.isItemStatus(2, userWSInfo.getSeverItemID()))
                            {
                                continue;
                            }
                            if(limitBreakInfo.m_lv_list[i] <= userWSInfo.getLevel())
                            {
                                meetCount++;
                            }
                        }
                        if(obj.m_meetNum.Count > 0 )
                        {
                            continue;
                        }
                        lb_step = GameParameter.getLimitBreakStatus(userWSInfo.getRarity(), userWSInfo.getLevelcap());
                        lb_max = GameParameter.getLimitBreakMax( userWSInfo.getRarity(), 0 );
                        lv_max = GameParameter.getLimitLevel( userWSInfo.getRarity(), 0 );
                        if(limitBreakInfo.m_target_id == userWSInfo.getID() && lb_step != 4 && userWSInfo.getLevel() >= lv_max + lb_max)
                        {
                            practicableCount++;
                        }
                    }
                    obj.m_meetNum.Add( meetCount );
                    obj.m_Num.Add(needCount);
                    obj.m_id.Add( limitBreakInfo.m_id_list[i] );
                }
                if(practicableCount != 0)
                {
                    obj.m_item_id = serchTargetItemID( limitBreakInfo.m_target_id, 3 );
                    int[] split_num = new int[obj.m_meetNum.Count];
                    obj.m_meetNum.CopyTo( split_num, 0 );
                    for(int i = 0; i < split_num.Length; i++)
                    {
                        split_num[i]/=limitBreakInfo.m_num_list.Where( n => n != 0 ).ElementAt( i );
                    }
                    obj.m_practicable =  split_num.Min();
                }
                break;
            }

            return obj;
        }
    }
    /// <summary>
    /// Names the three categories, while the list code tags entries with the plain integers 1, 2
    /// and 3 in m_type.
    /// </summary>
    private enum TYPE_NAME
    {
        MS,
        CHARA,
        SHIP,
    }
}
