/*
 * Runs the enhancement card list screen as a menu sub-scene: it loads the owned units, characters,
 * ships and option parts, sorts them, and builds one page of thumbnails at a time inside a
 * scrolling window frame. In base mode (card type 0) a tap opens a detail view whose decide button
 * reports the chosen card through the base-card callback and pops the scene. In material mode
 * (card type 1) taps toggle material slots in m_selectCardList, and the run button sends that list
 * through the material callback. init must run before main or draw, because it sets the per-frame
 * delegates and creates the guide, frames and buttons they use. Page changes slide the frame
 * sideways, and pageReset rebuilds the thumbnails while the page is off screen.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class StrengthenList : MenuScene.MenuSubScene
{
    /// <summary>
    /// Page size for units and characters. The layout code also adds this constant as a fixed
    /// 50-pixel vertical offset, so changing it moves the thumbnail rows and the lower sort button
    /// as well.
    /// </summary>
    private const int PAGEMAX_MS = 50;
    /// <summary>
    /// Page size for ships and option parts. Ships are laid out in 2 columns and option parts in 5,
    /// so 20 entries fill 10 rows and 4 rows respectively.
    /// </summary>
    private const int PAGEMAX_WS = 20;
    /// <summary>
    /// When false, pageReset dims every entry that belongs to a force, although its button stays
    /// active.
    /// </summary>
    protected bool m_selectable;
    protected MenuScene m_manager;
    private bool m_pageDrawFlag;
    private bool m_prevpageFlag;
    private bool m_nextpageFlag;
    /// <summary>
    /// Index into m_sortname and into the switch cases in SortManager, so it must stay within 0–11
    /// for the sort label to be drawn.
    /// </summary>
    protected byte m_sortNo;
    /// <summary>
    /// Kind of list currently shown. The list button moves it between the base kind and OP, and
    /// tagChange rebuilds the page around it.
    /// </summary>
    protected TAG m_tag;
    /// <summary>
    /// Kind the screen was opened with. The list button uses it to return from OP, and the material
    /// limit reads it (4 for WS, 8 otherwise).
    /// </summary>
    protected TAG m_basetag;
    /// <summary>
    /// 0 means a single card is picked and opened in a detail view; 1 means material slots are
    /// toggled and the run and list buttons are shown.
    /// </summary>
    protected byte m_cardType;
    /// <summary>
    /// Absolute index of the last touched entry in the active list, which is the current page start
    /// plus the slot index.
    /// </summary>
    protected int m_listSelectNoNow;
    /// <summary>
    /// Absolute list index of the first thumbnail on the current page. It moves by ListViweMax per
    /// page.
    /// </summary>
    protected int m_listStartNum;
    /// <summary>
    /// Page start from before the last page change. deleteTextrue releases textures from this
    /// offset.
    /// </summary>
    protected int m_listStartNumPrev;
    private CallMain m_main;
    private CallMain m_draw;
    /// <summary>
    /// Tutorial mode. 0 is normal use; 1 and 3 disable some buttons, 3 also dims every card except
    /// the tutorial base card, and 1 sends a null material list on exit.
    /// </summary>
    public byte m_tutorial;
    private FingerAnimObject m_finger;
    private Strengthen_Op_obj m_strengthen_Op_obj;
    /// <summary>
    /// Set back to 0 when a page slide settles. touchSlideFonc only drags the frame while this is
    /// 1.
    /// </summary>
    private byte m_movemode;
    /// <summary>
    /// Last touch position seen while dragging. Each move event scrolls the frame by the change
    /// from this position.
    /// </summary>
    private Vector2 m_keepInputPos;
    /// <summary>
    /// While true, main runs the slide animation in sideSlideFunc instead of the scene logic.
    /// </summary>
    private bool m_sideSlideFlag;
    /// <summary>
    /// 0 slides toward the next page, 1 toward the previous page, and 2 eases the frame back to
    /// zero scroll.
    /// </summary>
    private int m_sideSlideMode;
    /// <summary>
    /// Swipe accumulator: on touch-up the last x is subtracted and the result is compared with ±200
    /// to decide on a page turn.
    /// </summary>
    private float m_sideStartPosX;
    private SelectWindowObject m_selectWindowObj;
    /// <summary>
    /// Number of slots shown for the active kind: the larger of the owned count and the stored
    /// capacity, so free capacity appears as empty placeholders.
    /// </summary>
    protected int m_storage;
    /// <summary>
    /// Set by the constructor when the base card is in super limit break. In material mode it skips
    /// the level-based blocking and the break-rate icons.
    /// </summary>
    protected bool m_SLBFlag;
    protected IResInput m_input;
    private GuideObject m_guideObj;
    /// <summary>
    /// Two layers of the page title animation. initFunc replaces both, and the second changes
    /// sequence each draw according to the kind and mode.
    /// </summary>
    SpriteAnimeObject[] m_listAnimObj = new SpriteAnimeObject[2]
    {
        new SpriteAnimeObject(),
        new SpriteAnimeObject()
    };
    /// <summary>
    /// Positions of the run, list and return buttons, in that order.
    /// </summary>
    public Vector3[] ButtonPos = new Vector3[3]
    {
        new Vector3(630f, 180f, 0f),
        new Vector3(630f, 280f, 0f),
        new Vector3(630f, 380f, 0f)
    };
    private IResTouchButton m_runbutton = new IResTouchButton();
    private IResTouchButton m_listbutton = new IResTouchButton();
    private IResTouchButton m_returnbutton = new IResTouchButton();
    protected SpriteAnimeObject m_cord_anim = new SpriteAnimeObject();
    private IResTouchButton m_prevpagebutton = new IResTouchButton();
    private IResTouchButton m_nextpagebutton = new IResTouchButton();
    public IResTouchButton m_sortbutton1 = new IResTouchButton();
    public IResTouchButton m_sortbutton2 = new IResTouchButton();
    /// <summary>
    /// Sort labels in pairs. Each even index is handled in SortManager with the second argument 1,
    /// each odd index with 0, and the order matches the SORT enum.
    /// </summary>
    private string[] m_sortname = new string[12]
    {
        "レベル高い順",
        "レベル低い順",
        "攻撃力高い順",
        "攻撃力低い順",
        "防御力高い順",
        "防御力低い順",
        "回避高い順",
        "回避低い順",
        "レアリティ高い順",
        "レアリティ低い順",
        "コスト高い順",
        "コスト低い順"
    };
    /// <summary>
    /// Active page size, set from PAGEMAX_MS or PAGEMAX_WS whenever the kind changes.
    /// </summary>
    private int ListViweMax = 50;
    /// <summary>
    /// One-based current page, clamped to 1..m_pageNumMax by nextPage and prevPage.
    /// </summary>
    private int m_pageNumNow = 1;
    /// <summary>
    /// Page count as a ceiling division of the list count by ListViweMax, never below 1.
    /// </summary>
    private int m_pageNumMax = 1;
    private DetaileObject2 m_detaileObj;
    private delegate void CallMain();
    /// <summary>
    /// Member order mirrors m_sortname and the case numbers in SortManager.
    /// </summary>
    private enum SORT
    {
        UP_Level,
        DOWN_Level,
        UP_ATK,
        DOWN_ATK,
        UP_DEF,
        DOWN_DEF,
        UP_ABS,
        DOWN_ABS,
        UP_RARE,
        DOWN_RARE,
        UP_COST,
        DOWN_COST,
        MAX
    }
    /// <summary>
    /// Thumbnails for the visible page only. pageReset clears and refills this list, and it is
    /// indexed by slot position on the page.
    /// </summary>
    protected List<ThumbnailObject> m_thumbnailObj = new List<ThumbnailObject>();
    protected List<MSObject> m_unitList = new List<MSObject>();
    protected List<CharaObject> m_charaList = new List<CharaObject>();
    protected List<WSObject> m_shipList = new List<WSObject>();
    protected List<OpObject> m_opList = new List<OpObject>();
    /// <summary>
    /// Slot 0 holds the base card's server item id and slots 1 onward hold material ids, with "-1"
    /// marking a free slot. deleteSelectCard and addSelectCard keep the length unchanged.
    /// </summary>
    protected List<string> m_selectCardList = new List<string>();
    /// <summary>
    /// Snapshot of the incoming selection. main compares the material part against it to decide
    /// whether the run button is enabled.
    /// </summary>
    protected List<string> m_comparisonList = new List<string>();
    private SpriteAnimeObject m_page_anim;
    /// <summary>
    /// Scrolling frame for units, characters and ships. It calls listMain for input and listDraw
    /// for drawing.
    /// </summary>
    private IResWindowFrame m_listFrame = new IResWindowFrame();
    /// <summary>
    /// Scrolling frame for option parts. It is offset 200 down, shares listMain, and draws through
    /// listDraw2.
    /// </summary>
    private IResWindowFrame m_listFrame2 = new IResWindowFrame();
    /// <summary>
    /// UNIT is an alias with the same value as MS, so switches and comparisons treat the two as one
    /// kind.
    /// </summary>
    public enum TAG
    {
        MS,
        UNIT = MS,
        CHARA,
        WS,
        OP
    }
    /// <summary>
    /// Copies the incoming selection into both the working list and the comparison snapshot, then
    /// picks the page size. With card type 1 outside tutorial, it reads slot 0 as the base card, so
    /// selectCardList must then hold at least one entry.
    /// </summary>
    public StrengthenList(MenuScene manager, bool selectable, byte cardType, TAG tag, List<string> selectCardList, byte tutorial = 0)
    {
        m_manager = manager;
        m_selectable = selectable;
        m_cardType = cardType;
        m_tag = tag;
        m_basetag = tag;
        m_tutorial = tutorial;

        cleanSelectCard();

        // Both copies must start equal so that main shows the run button disabled until the
        // selection actually changes.
        for (var i = 0; i < selectCardList.Count; i++)
        {
            m_selectCardList.Add(selectCardList[i]);
            m_comparisonList.Add(selectCardList[i]);
        }

        // OP and WS use 20 per page; MS and CHARA use 50.
        if (m_tag == TAG.WS || m_tag == TAG.OP)
        {
            ListViweMax = PAGEMAX_WS;
        }
        else
        {
            ListViweMax = PAGEMAX_MS;
        }
        m_SLBFlag = false;
        // The super limit break check runs only for material selection outside tutorial. If the
        // base card cannot be created, the constructor returns early and m_SLBFlag stays false. OP
        // has no branch here.
        if(m_tutorial == 0)
        {
            if(m_cardType == 1)
            {
                if(m_tag == TAG.MS)
                {
                    MSObject baseCard = MSObject.createObject(m_selectCardList[0]);
                    if (baseCard == null)
                        return;
                    if(GameParameter.isSuperLimitBreak(baseCard.getRarity(),baseCard.getLevelcap()))
                    {
                        m_SLBFlag = true;
                    }
                }
                else if (m_tag == TAG.CHARA)
                {
                    CharaObject baseCard = CharaObject.createObject(m_selectCardList[0]);
                    if (baseCard == null)
                        return;
                    if (GameParameter.isSuperLimitBreak(baseCard.getRarity(), baseCard.getLevelcap()))
                    {
                        m_SLBFlag = true;
                    }
                }
                else if(m_tag == TAG.WS)
                {
                    WSObject baseCard = WSObject.createObject(m_selectCardList[0]);
                    if (baseCard == null)
                        return;
                    if (GameParameter.isSuperLimitBreak(baseCard.getRarity(), baseCard.getLevelcap()))
                    {
                        m_SLBFlag = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Scene entry point; all setup lives in initFunc.
    /// </summary>
    public override void init()
    {
        initFunc();
    }

    /// <summary>
    /// Builds the data lists, buttons, guide and frames, then installs the main and draw delegates
    /// last. Until that happens, main and draw do nothing.
    /// </summary>
    private void initFunc()
    {
        m_manager.test = "強化画面";

        // Starts the step counter that mainFunc switches on.
        dni = 0;

        // Only the list for the opening kind is filled here. Entries whose id is 0 are skipped.
        // Example page count: 120 units with page size 50 gives (120+49)/50 = 3 pages, and 0 units
        // gives 0, which is raised to 1.
        if(m_tag == TAG.MS)
        {
            for(var i = 0; i < GlobalDatas.m_userdata.m_units.Count(); i++)
            {
                if(GlobalDatas.m_userdata.m_units[i].id == 0)
                {
                    continue;
                }

                MSObject obj = MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id);
                m_unitList.Add(obj);
            }
            m_pageNumMax = (m_unitList.Count + ListViweMax - 1) / ListViweMax;
            if (m_pageNumMax <= 0)
            {
                m_pageNumMax = 1;
            }
        }
        else if(m_tag == TAG.CHARA)
        {
            for (var i = 0; i < GlobalDatas.m_userdata.m_chars.Count(); i++)
            {
                if (GlobalDatas.m_userdata.m_chars[i].id == 0)
                {
                    continue;
                }

                CharaObject obj = CharaObject.createObject(GlobalDatas.m_userdata.m_chars[i].item_id);
                m_charaList.Add(obj);
            }
            m_pageNumMax = (m_charaList.Count + ListViweMax - 1) / ListViweMax;
            if (m_pageNumMax <= 0)
            {
                m_pageNumMax = 1;
            }
        }
        else if(m_tag == TAG.WS)
        {
            for (var i = 0; i < GlobalDatas.m_userdata.m_ships.Count(); i++)
            {
                if(GlobalDatas.m_userdata.m_ships[i].id == 0)
                {
                    continue;
                }

                WSObject obj = WSObject.createObject(GlobalDatas.m_userdata.m_ships[i].item_id);
                m_shipList.Add(obj);
            }
            m_pageNumMax = (m_shipList.Count + ListViweMax - 1) / ListViweMax;
            if (m_pageNumMax <= 0)
            {
                m_pageNumMax = 1;
            }
        }

        // Option parts are always loaded, whatever the kind, because the list button can switch MS
        // or WS over to OP later.
        for (var i = 0; i < GlobalDatas.m_userdata.m_ops.Count(); i++)
        {
            if (GlobalDatas.m_userdata.m_ops[i].id == 0)
            {
                continue;
            }

            OpObject obj = OpObject.createObject(GlobalDatas.m_userdata.m_ops[i].item_id);
            m_opList.Add(obj);
        }
        if (m_tag == TAG.OP)
        {
            m_pageNumMax = (m_opList.Count + ListViweMax - 1) / ListViweMax;
            if (m_pageNumMax <= 0)
            {
                m_pageNumMax = 1;
            }
        }

        // First sort, using the default sort number 0. It also builds the first page through
        // pageReset.
        SortManager();

        // For the tutorial, the first unit found whose id matches any of the three tutorial ids is
        // moved to the front, and the loop stops there. The page is then rebuilt so the move
        // shows.
        if (m_tutorial != 0)
        {
            for(var i = 0; i < m_unitList.Count;i++)
            {
                if(m_unitList[i].getID() == TutorialStrengthenListMS.Search_id[0])
                {
                    var tmp = m_unitList[i];
                    m_unitList.RemoveAt(i);
                    m_unitList.Insert(0,tmp);
                    break;
                }

                if (m_unitList[i].getID() == TutorialStrengthenListMS.Search_id[1])
                {
                    var tmp = m_unitList[i];
                    m_unitList.RemoveAt(i);
                    m_unitList.Insert(0, tmp);
                    break;
                }

                if (m_unitList[i].getID() == TutorialStrengthenListMS.Search_id[2])
                {
                    var tmp = m_unitList[i];
                    m_unitList.RemoveAt(i);
                    m_unitList.Insert(0, tmp);
                    break;
                }
            }

            pageReset();
        }

        // Both layers load the same animation file and differ only in starting sequence; drawing
        // code changes the second layer's sequence every frame.
        m_listAnimObj[0] = new SpriteAnimeObject();
        m_listAnimObj[0].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
        m_listAnimObj[0].ChangeSeq(0);
        m_listAnimObj[0].m_scale = new Vector3(1f, 1f, 1f);
        m_listAnimObj[0].m_pos = new Vector3(0f, 0f, 0f);
        m_listAnimObj[0].Update();

        m_listAnimObj[1] = new SpriteAnimeObject();
        m_listAnimObj[1].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
        m_listAnimObj[1].ChangeSeq(31);
        m_listAnimObj[1].m_scale = new Vector3(1f, 1f, 1f);
        m_listAnimObj[1].m_pos = new Vector3(0f, 0f, 0f);
        m_listAnimObj[1].Update();

        var prevppageanim = new SpriteAnimeObject();
        prevppageanim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes");
        prevppageanim.ChangeSeq(6);
        m_prevpagebutton.setSpriteAnime(prevppageanim, 0.7f, 0.5f, false, false);
        m_prevpagebutton.ImageColor = new Color(0f, 0f, 0f, 0f);
        m_prevpagebutton.Height = 120f;
        m_prevpagebutton.Width = 50f;
        m_prevpagebutton.noTouchIndex = 6;
        m_prevpagebutton.onTouchIndex = 6;
        m_prevpagebutton.Pos = new Vector3(40f, 350f, 0f);
        m_prevpagebutton.m_touchSe = 1;

        var nextpageanim = new SpriteAnimeObject();
        nextpageanim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes");
        nextpageanim.ChangeSeq(5);
        m_nextpagebutton.setSpriteAnime(nextpageanim, 0.35f, 0.5f, false, false);
        m_nextpagebutton.ImageColor = new Color(0f, 0f, 0f, 0f);
        m_nextpagebutton.Height = 120f;
        m_nextpagebutton.Width = 50f;
        m_nextpagebutton.noTouchIndex = 5;
        m_nextpagebutton.onTouchIndex = 5;
        m_nextpagebutton.Pos = new Vector3(580f, 350f, 0f);
        m_nextpagebutton.m_touchSe = 1;

        SpriteAnimeObject runanim = new SpriteAnimeObject();
        runanim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
        runanim.ChangeSeq(80);
        m_runbutton.setSpriteAnime(runanim, 0f, 0f, false, false);
        m_runbutton.Height = 80f;
        m_runbutton.Width = 80f;
        m_runbutton.noTouchIndex = 80;
        m_runbutton.onTouchIndex = 81;
        // Run, list and return take their positions from ButtonPos. The idle index equals the
        // loaded sequence and the touched index is the next one.
        m_runbutton.Pos = ButtonPos[0];
        m_runbutton.m_touchSe = 4;
        m_runbutton.m_object.color = new SpriteAnimetion.Color(64f, 64f, 64f, 255f);
        // The run button starts greyed and inactive; main enables it once the material selection
        // differs from the snapshot.
        m_runbutton.m_active = false;

        SpriteAnimeObject obj2 = new SpriteAnimeObject();
        obj2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
        obj2.ChangeSeq(96);
        m_listbutton.setSpriteAnime(obj2, 0f, 0f, false, false);
        m_listbutton.Height = 80f;
        m_listbutton.Width = 80f;
        m_listbutton.noTouchIndex = 96;
        m_listbutton.onTouchIndex = 97;
        m_listbutton.Pos = ButtonPos[1];
        m_listbutton.m_touchSe = 4;

        SpriteAnimeObject obj3 = new SpriteAnimeObject();
        obj3.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
        obj3.ChangeSeq(4);
        m_returnbutton.setSpriteAnime(obj3, 0f, 0f, false, false);
        m_returnbutton.Height = 80f;
        m_returnbutton.Width = 80f;
        m_returnbutton.noTouchIndex = 4;
        m_returnbutton.onTouchIndex = 5;
        m_returnbutton.Pos = ButtonPos[2];
        m_returnbutton.m_touchSe = 3;

        // The two sort buttons are invisible hit areas drawn at the top and bottom of the list.
        // The lower one's y is moved later to follow the number of rows.
        var animeobj = new SpriteAnimeObject();
        animeobj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes");
        animeobj.ChangeSeq(4);
        m_sortbutton1.setSpriteAnime(animeobj, 0f, 0f, false, false);
        m_sortbutton1.noTouchIndex = 4;
        m_sortbutton1.onTouchIndex = 4;
        m_sortbutton1.ImageColor = new Color(0.5f, 0.5f, 0.5f, 0f);
        m_sortbutton1.Width = 310f;
        m_sortbutton1.Height = 45f;
        m_sortbutton1.Pos = new Vector3(160f, 100f, 0f);
        m_sortbutton1.m_type = IResTouchButton.Type.Solid;
        m_sortbutton1.m_touchSe = 4;

        var animeobj2 = new SpriteAnimeObject();
        animeobj2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes");
        animeobj2.ChangeSeq(4);
        m_sortbutton2.setSpriteAnime(animeobj2, 0f, 0f, false, false);
        m_sortbutton2.noTouchIndex = 4;
        m_sortbutton2.onTouchIndex = 4;
        m_sortbutton2.ImageColor = new Color(0.5f, 0.5f, 0.5f, 0f);
        m_sortbutton2.Width = 310f;
        m_sortbutton2.Height = 45f;
        m_sortbutton2.Pos = new Vector3(160f, 1230f, 0f);
        m_sortbutton2.m_type = IResTouchButton.Type.Solid;
        m_sortbutton2.m_touchSe = 4;

        // Restores the saved sort order for the active kind, then sorts again with it.
        if(m_tag == TAG.MS)
        {
            m_sortNo = LocalSaveData.msListSortNo;
        }
        else if (m_tag == TAG.CHARA)
        {
            m_sortNo = LocalSaveData.charaListSortNo;
        }
        else if (m_tag == TAG.WS)
        {
            m_sortNo = LocalSaveData.shipListSortNo;
        }
        else if (m_tag == TAG.OP)
        {
            m_sortNo = LocalSaveData.opListSortNo;
        }
        else
        {
            m_sortNo = 0;
        }

        if (m_sortNo < 0)
        {
            m_sortNo = 0;
        }

        SortManager();

        // Storage counter decoration, drawn beside the owned/capacity text in both list draws.
        m_cord_anim = new SpriteAnimeObject();
        m_cord_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes");
        m_cord_anim.ChangeSeq(7);

        // Guide text depends on the mode. Base mode has no OP branch, so m_guideObj stays null
        // there; the call after this block relies on one branch having run.
        if (m_cardType == 0)
        {
            if (m_tag == TAG.MS)
            {
                m_guideObj = GuideObject.createObject("強化したいＭＳを選択してください。", 620f);
            }
            if (m_tag == TAG.CHARA)
            {
                m_guideObj = GuideObject.createObject("強化したいキャラクターを選択してください。", 620f);
            }
            if (m_tag == TAG.WS)
            {
                m_guideObj = GuideObject.createObject("強化したい戦艦を選択してください。", 620f);
            }
        }
        else
        {
            if (m_tag == TAG.MS)
            {
                m_guideObj = GuideObject.createObject("強化に使用する素材ＭＳを選択してください。※使用したＭＳは無くなります。編成中のＭＳを対象にする事は出来ません。", 620f);
            }
            if (m_tag == TAG.CHARA)
            {
                m_guideObj = GuideObject.createObject("強化に使用する素材キャラクターを選択してください。※使用したキャラクターは無くなります。編成中のキャラクターを対象にする事は出来ません。", 620f);
            }
            if (m_tag == TAG.WS)
            {
                m_guideObj = GuideObject.createObject("強化に使用する素材戦艦を選択してください。※使用した戦艦は無くなります。編成中の戦艦を対象にする事は出来ません。", 620f);
            }
            if (m_tag == TAG.OP)
            {
                m_guideObj = GuideObject.createObject("強化に使用する素材オプションパーツ（ＯＰ）を選択してください。※使用したＯＰは無くなります。編成中のＯＰを対象にする事は出来ません。", 620f);
            }
        }
        m_guideObj.m_pos.set(0f, 50f, 0f);

        m_page_anim = new SpriteAnimeObject();
        m_page_anim.LoadFromFileResouce("FrameWork/Caution/use.bytes");
        m_page_anim.ChangeSeq(6);

        // Both frames get a callback object. The frame calls listMain with input, and the draw
        // callback receives the current scroll vector.
        m_listFrame.addObject(new IResCallBackObject(
            new IResCallBackObject.MainCallBack(listMain),
            new IResCallBackObject.DrawCallBack(listDraw)));
        m_listFrame.m_pos = new IRes.Math.Vector3(0f, 0f, 0f);
        m_listFrame.WidthMax = 720f;
        m_listFrame.HeightMax = 1430f;
        m_listFrame.Width = 720f;
        m_listFrame.Height = 480f;
        m_listFrame.drawScrollBerWidth = false;
        m_listFrame.drawScrollBerHeight = false;
        m_listFrame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0f);

        // The OP frame is only 280 tall and starts 200 down, leaving room above for the part
        // detail panel drawn by Strengthen_Op_obj.
        m_listFrame2.addObject(new IResCallBackObject(
            new IResCallBackObject.MainCallBack(listMain),
            new IResCallBackObject.DrawCallBack(listDraw2)));
        m_listFrame2.m_pos = new IRes.Math.Vector3(0f, 200f, 0f);
        m_listFrame2.WidthMax = 720f;
        m_listFrame2.HeightMax = 1430f;
        m_listFrame2.Width = 720f;
        m_listFrame2.Height = 280f;
        m_listFrame2.drawScrollBerWidth = false;
        m_listFrame2.drawScrollBerHeight = false;
        m_listFrame2.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0f);

        // Sizes the scroll area from capacity. Example: MS capacity 37 gives ceil(37/5) = 8 rows,
        // HeightMax 110*8+330 = 1210, and lower sort button y 880+110+50+10 = 1050. Rows are
        // capped at 10, or 4 for OP.
        var rowCount = 0;
        if (m_tag == TAG.MS)
        {
            m_storage = m_unitList.Count > GlobalDatas.m_userdata.m_unit_storage ? m_unitList.Count : GlobalDatas.m_userdata.m_unit_storage;
            rowCount = Mathf.CeilToInt(m_storage / 5.0f);
            if(rowCount > 10)
            {
                rowCount = 10;
            }
        }
        else if (m_tag == TAG.CHARA)
        {
            m_storage = m_charaList.Count > GlobalDatas.m_userdata.m_char_storage ? m_charaList.Count : GlobalDatas.m_userdata.m_char_storage;
            rowCount = Mathf.CeilToInt(m_storage / 5.0f);
            if (rowCount > 10)
            {
                rowCount = 10;
            }
        }
        else if (m_tag == TAG.WS)
        {
            m_storage = m_shipList.Count > GlobalDatas.m_userdata.m_ship_storage ? m_shipList.Count : GlobalDatas.m_userdata.m_ship_storage;
            rowCount = Mathf.CeilToInt(m_storage / 2.0f);
            if(rowCount > 10)
            {
                rowCount = 10;
            }
        }
        else if (m_tag == TAG.OP)
        {
            m_storage = m_opList.Count > GlobalDatas.m_userdata.m_op_storage ? m_opList.Count : GlobalDatas.m_userdata.m_op_storage;
            rowCount = Mathf.CeilToInt(m_storage / 5.0f);
            if(rowCount > 4)
            {
                rowCount = 4;
            }
        }
        m_listFrame.HeightMax = (110 * rowCount) + 330;
        m_sortbutton2.Pos = new Vector3(160f, (110 * rowCount) + 110 + PAGEMAX_MS + 10, 0f);
        // The first main call only swaps this placeholder for mainFunc, so scene logic starts one
        // frame later.
        m_main = () =>
        {
            m_main = mainFunc;
        };
        m_draw = drawFunc;
        // Tutorial 1 blocks running and switching lists; tutorial 3 blocks switching lists and
        // leaving.
        if(m_tutorial == 1)
        {
            m_runbutton.m_active = false;
            m_listbutton.m_active = false;
        }
        if(m_tutorial == 3)
        {
            m_listbutton.m_active = false;
            m_returnbutton.m_active = false;
        }
    }

    /// <summary>
    /// Called after the list button changes m_tag. It resets paging for the new kind, re-sorts
    /// (which rebuilds the page through pageReset), and scrolls both frames back to the origin.
    /// </summary>
    public void tagChange()
    {
        m_listSelectNoNow = 0;
        m_listStartNum = 0;
        m_listStartNumPrev = 0;
        // MS and CHARA use 50 per page; WS and OP use 20.
        ListViweMax = (m_tag == TAG.MS) ? PAGEMAX_MS : (m_tag == TAG.CHARA) ? PAGEMAX_MS : (m_tag == TAG.WS || m_tag == TAG.OP) ? PAGEMAX_WS : PAGEMAX_MS;
        m_pageNumNow = 1;
        m_pageDrawFlag = false;
        m_prevpageFlag = false;
        m_nextpageFlag = false;
        // Same ceiling division as initFunc, applied to the list of the new kind, with the same
        // minimum of 1.
        m_pageNumMax = (m_tag == TAG.MS) ? (m_unitList.Count + ListViweMax - 1) / ListViweMax : (m_tag == TAG.CHARA) ? (m_charaList.Count + ListViweMax - 1) / ListViweMax : (m_tag == TAG.WS) ? (m_shipList.Count + ListViweMax - 1) / ListViweMax : (m_opList.Count + ListViweMax - 1) / ListViweMax;
        if (m_pageNumMax <= 0)
        {
            m_pageNumMax = 1;
        }
        SortManager();
        m_listFrame.m_scroll.x = 0;
        m_listFrame.m_scroll.y = 0;
        m_listFrame2.m_scroll.x = 0;
        m_listFrame2.m_scroll.y = 0;

        // On switching to OP the detail panel shows the first part. It is skipped when there are
        // no parts so that index 0 is never read.
        if(m_tag == TAG.OP)
        {
            if (m_opList.Count == 0)
                return;
            m_strengthen_Op_obj.update(m_opList[m_listSelectNoNow], new Vector2(65, 90));
        }
    }

    /// <summary>
    /// Releases the thumbnail textures of the page that began at m_listStartNumPrev, using the
    /// thumbnail path builder that matches m_tag. It stops at the end of the list, so placeholder
    /// slots are not touched.
    /// </summary>
    public void deleteTextrue()
    {
        for(var i = 0; i < ListViweMax; i++)
        {
            if (m_tag == TAG.MS)
            {
                if ((i + m_listStartNumPrev) >= m_unitList.Count)
                {
                    break;
                }
                IResTextureManager.deleteTexture(GameParameter.createUnitThumbnailPath(m_unitList[i + m_listStartNumPrev].getID(), false));
            }
            else if(m_tag == TAG.CHARA)
            {
                if ((i + m_listStartNumPrev) >= m_charaList.Count)
                {
                    break;
                }
                IResTextureManager.deleteTexture(GameParameter.createCharaThumbnailPath(m_charaList[i + m_listStartNumPrev].getID(), false, false));
            }
            else if (m_tag == TAG.WS)
            {
                if ((i + m_listStartNumPrev) >= m_shipList.Count)
                {
                    break;
                }
                IResTextureManager.deleteTexture(GameParameter.createShipThumbnailPath(m_shipList[i + m_listStartNumPrev].getID(), false));
            }
            else
            {
                if ((i + m_listStartNumPrev) >= m_opList.Count)
                {
                    break;
                }
                IResTextureManager.deleteTexture(GameParameter.createOptionPartThumbnailPath(m_opList[i + m_listStartNumPrev].getID(), false));
            }
        }
    }

    /// <summary>
    /// Rebuilds m_thumbnailObj for the page that starts at m_listStartNum, sets the dim state,
    /// icons and active state for each slot, sizes the frame, and sets the page arrow flags. Every
    /// caller that changes the list, the sort or the page ends here.
    /// </summary>
    public void pageReset()
    {
        m_thumbnailObj.Clear();
        // Restarts the shared thumbnail animation timer for the new page.
        ThumbnailObject.setAnimetionTime();

        if(m_tag == TAG.MS)
        {
            // Slots run up to the larger of owned count and capacity, so unused capacity shows as
            // inactive placeholders.
            m_storage = m_unitList.Count > GlobalDatas.m_userdata.m_unit_storage ? m_unitList.Count : GlobalDatas.m_userdata.m_unit_storage;
            for (var i = 0; i < m_storage; i++)
            {
                if (ListViweMax <= i)
                {
                    break;
                }

                // From the second page on, the page stops at the end of the slot range. Example:
                // 60 slots on MS page 2 (start 50) stop at i = 10, giving 10 slots. Page 1 is
                // bounded only by ListViweMax and m_storage.
                if(m_listStartNum != 0 && m_storage - m_listStartNum <= i)
                {
                    break;
                }

                ThumbnailObject obj = new ThumbnailObject();

                // Past the owned items, an id-0 placeholder with a disabled button is shown.
                if ((i + m_listStartNum) >= m_unitList.Count)
                {
                    obj = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(0, false), false, 0);
                    // 5 columns, each 110 wide from x = 40, and rows 110 apart starting at y =
                    // 160. Example: slot 7 is column 2, row 1, at (260, 270).
                    obj.m_pos = new Vector3(40 + 110 * (i % 5), 110 + 110 * (i / 5) + PAGEMAX_MS, 0f);
                    obj.setImageSize(100f, 100f);
                    obj.m_button.m_active = false;
                }
                else
                {
                    obj = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(m_unitList[i + m_listStartNum].getID(), false), false, 0);
                    obj.m_pos = new Vector3(40 + 110 * (i % 5), 110 + 110 * (i / 5) + PAGEMAX_MS, 0f);
                    obj.setImageSize(100f, 100f);
                    obj.m_button.m_touchSe = 1;
                    obj.addLvIcon(m_unitList[i + m_listStartNum].getLevel());
                    // Units in a force get the in-use icon, and also the OP icon when the force
                    // machine has an option part. They are dimmed only when the list is not
                    // selectable.
                    if (GlobalDatas.m_userdata.forceCheck(m_unitList[i + m_listStartNum].getSeverItemID()))
                    {
                        obj.setDim(!m_selectable);
                        obj.addUseIcon();
                        if(GlobalDatas.m_userdata.forceSearchMachine(m_unitList[i + m_listStartNum].getSeverItemID()).isOp())
                        {
                            obj.addOpIcon();
                        }
                    }
                    if (GlobalDatas.m_userdata.forceLeaderCheck(m_unitList[i+m_listStartNum].getSeverItemID()))
                    {
                        obj.addLeaderIcon();
                    }
                    // Base mode: a unit that has reached its highest possible level, or its
                    // current cap under super limit break, cannot be chosen. Already selected,
                    // favourited and status-flagged units are marked, and a status flag also
                    // disables the slot.
                    if (m_cardType == 0)
                    {
                        // The level limit is taken at the maximum limit break for the unit's
                        // rarity and current cap, so units that could still be limit broken stay
                        // selectable.
                        if (m_unitList[i + m_listStartNum].getLevel() >= GameParameter.getLimitLevel(m_unitList[i + m_listStartNum].getRarity(), GameParameter.getLimitBreakMax(m_unitList[i + m_listStartNum].getRarity(), m_unitList[i + m_listStartNum].getLevelcap())))
                        {
                            obj.setDim(true);
                            obj.m_button.m_active = false;
                            obj.addLvMaxIcon();
                        }
                        if (GameParameter.isSuperLimitBreak(m_unitList[i + m_listStartNum].getRarity(), m_unitList[i + m_listStartNum].getLevelcap()) && m_unitList[i + m_listStartNum].getLevel() >= GameParameter.getLimitLevel(m_unitList[i + m_listStartNum].getRarity(), m_unitList[i + m_listStartNum].getLevelcap()))
                        {
                            obj.setDim(true);
                            obj.m_button.m_active = false;
                        }
                        if (checkSelectCard(m_unitList[i + m_listStartNum].getSeverItemID()))
                        {
                            obj.setDim(true);
                        }
                        if (m_unitList[i + m_listStartNum].isLock())
                        {
                            obj.addMyFavoritesIcon();
                        }
                        if (GameParameter.isItemStatus(0, m_unitList[i + m_listStartNum].getSeverItemID()))
                        {
                            obj.addStatusIcon(GameParameter.getItemStatus(0, m_unitList[i + m_listStartNum].getSeverItemID()));
                            obj.setDim(true);
                            obj.m_button.m_active = false;
                        }
                    }
                    else
                    {
                        if(m_SLBFlag)
                        {

                        }
                        else
                        {
                            // Material mode: rebuilds the base card from slot 0 for each unit
                            // slot. Once the base is at its current cap limit and at or above its
                            // uncapped limit, only units whose ID/100 matches the base's can be
                            // used.
                            MSObject baseCard = MSObject.createObject(m_selectCardList[0]);
                            if (baseCard.getLevel() >= GameParameter.getLimitLevel(baseCard.getRarity(),0)
                                && baseCard.getLevel() == GameParameter.getLimitLevel(baseCard.getRarity(), baseCard.getLevelcap())
                                && m_unitList[i + m_listStartNum].getID() / 100 != baseCard.getID() / 100)
                            {
                                obj.setDim(true);
                                obj.m_button.m_active = false;
                            }

                            // Same-family materials, with matching ID/100, show a break chance
                            // taken from their rarity for kind 0.
                            if (m_unitList[i + m_listStartNum].getID() / 100 == baseCard.getID() / 100)
                            {
                                obj.addBreakRateIcon((int)GameParameter.getLimitBreakProbability(m_unitList[i + m_listStartNum].getRarity(), 0));
                            }
                        }

                        // The base card cannot be picked as its own material.
                        if (m_selectCardList.Count > 0 && m_selectCardList[0] == m_unitList[i + m_listStartNum].getSeverItemID())
                        {
                            obj.setDim(true);
                            obj.m_button.m_active = false;
                        }
                        // Every owned unit gets a selection mark, which is set when its id already
                        // fills a material slot.
                        obj.addSell();
                        if (checkSelectCard_material(m_unitList[i + m_listStartNum].getSeverItemID()))
                        {
                            obj.setSell(true);
                        }
                        // Favourited or status-flagged units are shown but cannot be used as
                        // material.
                        if (m_unitList[i + m_listStartNum].isLock())
                        {
                            obj.addMyFavoritesIcon();
                            obj.setDim(true);
                            obj.m_button.m_active = false;
                        }
                        if (GameParameter.isItemStatus(0, m_unitList[i + m_listStartNum].getSeverItemID()))
                        {
                            obj.addStatusIcon(GameParameter.getItemStatus(0, m_unitList[i + m_listStartNum].getSeverItemID()));
                            obj.setDim(true);
                            obj.m_button.m_active = false;
                        }
                    }
                    // In tutorial 3, only the tutorial base card is shown undimmed. The buttons
                    // are left as the earlier checks set them.
                    if(m_tutorial == 3)
                    {                        
                        if(m_unitList[i + m_listStartNum].getID() == TutorialStrengthenListMS.m_base_card_id)
                        {
                            obj.setDim(false);
                        }
                        else
                        {
                            obj.setDim(true);
                        }
                    }
                }
                m_thumbnailObj.Add(obj);
            }
            // Sizes the scroll area from the slots actually built on this page, capped at 10 rows,
            // using the same formula as initFunc.
            var rowCount = Mathf.CeilToInt(m_thumbnailObj.Count / 5.0f);
            if(rowCount > 10)
            {
                rowCount = 10;
            }
            m_listFrame.HeightMax = (110 * rowCount) + 330;
            m_sortbutton2.Pos = new Vector3(160f, (110 * rowCount) + 110 + PAGEMAX_MS + 10, 0f);
        }
        else if (m_tag == TAG.CHARA)
        {
            // Character branch. It follows the unit branch, except that it uses the character
            // thumbnail path and passes 1 to the leader and status checks.
            m_storage = m_charaList.Count > GlobalDatas.m_userdata.m_char_storage ? m_charaList.Count : GlobalDatas.m_userdata.m_char_storage;
            for (var i = 0; i < m_storage; i++)
            {
                if (ListViweMax <= i)
                {
                    break;
                }

                if (m_listStartNum != 0 && m_storage - m_listStartNum <= i)
                {
                    break;
                }

                ThumbnailObject obj = new ThumbnailObject();

                if ((i + m_listStartNum) >= m_charaList.Count)
                {
                    obj = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(0, false), false, 0);
                    obj.m_pos = new Vector3(40 + 110 * (i % 5), 110 + 110 * (i / 5) + PAGEMAX_MS, 0f);
                    obj.setImageSize(100f, 100f);
                    obj.m_button.m_active = false;
                }
                else
                {
                    obj = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(m_charaList[i + m_listStartNum].getID(), false, false), false, 0);
                    obj.m_pos = new Vector3(40 + 110 * (i % 5), 110 + 110 * (i / 5) + PAGEMAX_MS, 0f);
                    obj.setImageSize(100f, 100f);
                    obj.m_button.m_touchSe = 1;
                    obj.addLvIcon(m_charaList[i + m_listStartNum].getLevel());
                    // Characters in a force get only the in-use icon; there is no OP icon check
                    // here.
                    if (GlobalDatas.m_userdata.forceCheck(m_charaList[i + m_listStartNum].getSeverItemID()))
                    {
                        obj.setDim(!m_selectable);
                        obj.addUseIcon();
                    }
                    if (GlobalDatas.m_userdata.forceLeaderCheck(m_charaList[i + m_listStartNum].getSeverItemID(),1))
                    {
                        obj.addLeaderIcon();
                    }
                    if (m_cardType == 0)
                    {
                        if (m_charaList[i + m_listStartNum].getLevel() >= GameParameter.getLimitLevel(m_charaList[i + m_listStartNum].getRarity(), GameParameter.getLimitBreakMax(m_charaList[i + m_listStartNum].getRarity(), m_charaList[i + m_listStartNum].getLevelcap())))
                        {
                            obj.setDim(true);
                            obj.m_button.m_active = false;
                            obj.addLvMaxIcon();
                        }
                        if (GameParameter.isSuperLimitBreak(m_charaList[i + m_listStartNum].getRarity(), m_charaList[i + m_listStartNum].getLevelcap()) && m_charaList[i + m_listStartNum].getLevel() >= GameParameter.getLimitLevel(m_charaList[i + m_listStartNum].getRarity(), m_charaList[i + m_listStartNum].getLevelcap()))
                        {
                            obj.setDim(true);
                            obj.m_button.m_active = false;
                        }
                        // In base mode, halo and special cards are dimmed but keep an active
                        // button. listMain refuses them on touch because of the dim check.
                        if(GameParameter.haloCheck(m_charaList[i + m_listStartNum].getID()))
                        {
                            obj.setDim(true);
                        }
                        if (GameParameter.specialCardCheck(m_charaList[i + m_listStartNum].getID()))
                        {
                            obj.setDim(true);
                        }
                        if (checkSelectCard(m_charaList[i + m_listStartNum].getSeverItemID()))
                        {
                            obj.setDim(true);
                        }
                        if (m_charaList[i + m_listStartNum].isLock())
                        {
                            obj.addMyFavoritesIcon();
                        }
                        // Operator-assigned characters get an icon in base mode; in material mode
                        // they are also disabled.
                        if (LocalSaveData.isOpratorCheck(m_charaList[i + m_listStartNum].getSeverItemID()))
                        {
                            obj.addOperator();
                        }
                        if (GameParameter.isItemStatus(1, m_charaList[i + m_listStartNum].getSeverItemID()))
                        {
                            obj.addStatusIcon(GameParameter.getItemStatus(1, m_charaList[i + m_listStartNum].getSeverItemID()));
                            obj.setDim(true);
                            obj.m_button.m_active = false;
                        }
                    }
                    else
                    {
                        if (m_SLBFlag)
                        {

                        }
                        else
                        {
                            CharaObject baseCard = CharaObject.createObject(m_selectCardList[0]);
                            // Halo cards are exempt from the same-family restriction, so they stay
                            // usable as material when the base is capped.
                            if (baseCard.getLevel() >= GameParameter.getLimitLevel(baseCard.getRarity(), 0)
                                && baseCard.getLevel() == GameParameter.getLimitLevel(baseCard.getRarity(), baseCard.getLevelcap())
                                && m_charaList[i + m_listStartNum].getID() / 100 != baseCard.getID() / 100
                                && !GameParameter.haloCheck(m_charaList[i + m_listStartNum].getID()))
                            {
                                obj.setDim(true);
                                obj.m_button.m_active = false;
                            }

                            if (m_charaList[i + m_listStartNum].getID() / 100 == baseCard.getID() / 100)
                            {
                                obj.addBreakRateIcon((int)GameParameter.getLimitBreakProbability(m_charaList[i + m_listStartNum].getRarity(), 1));
                            }
                            else if (GameParameter.haloCheck(m_charaList[i + m_listStartNum].getID()))
                            {
                                // Halo cards that are not of the base's family show a break chance
                                // computed from their own id and rarity.
                                obj.addBreakRateIcon((int)GameParameter.haloLimitBreak(m_charaList[i + m_listStartNum].getID(), m_charaList[i + m_listStartNum].getRarity()));
                            }
                        }

                        if (m_selectCardList.Count > 0 && m_selectCardList[0] == m_charaList[i + m_listStartNum].getSeverItemID())
                        {
                            obj.setDim(true);
                            obj.m_button.m_active = false;
                        }
                        obj.addSell();
                        if (checkSelectCard_material(m_charaList[i + m_listStartNum].getSeverItemID()))
                        {
                            obj.setSell(true);
                        }
                        if (m_charaList[i + m_listStartNum].isLock())
                        {
                            obj.addMyFavoritesIcon();
                            obj.setDim(true);
                            obj.m_button.m_active = false;
                        }
                        if (LocalSaveData.isOpratorCheck(m_charaList[i + m_listStartNum].getSeverItemID()))
                        {
                            obj.addOperator();
                            obj.setDim(true);
                            obj.m_button.m_active = false;
                        }
                        if (GameParameter.isItemStatus(1, m_charaList[i + m_listStartNum].getSeverItemID()))
                        {
                            obj.addStatusIcon(GameParameter.getItemStatus(1, m_charaList[i + m_listStartNum].getSeverItemID()));
                            obj.setDim(true);
                            obj.m_button.m_active = false;
                        }
                    }
                }
                m_thumbnailObj.Add(obj);
            }
            var rowCount = Mathf.CeilToInt(m_thumbnailObj.Count / 5.0f);
            if (rowCount > 10)
            {
                rowCount = 10;
            }
            m_listFrame.HeightMax = (110 * rowCount) + 330;
            m_sortbutton2.Pos = new Vector3(160f, (110 * rowCount) + 110 + PAGEMAX_MS + 10, 0f);
        }
        else if (m_tag == TAG.WS)
        {
            // Ship branch. It uses 2 wide columns and kind 2 for status and break-rate lookups,
            // and it has no leader icon.
            m_storage = m_shipList.Count > GlobalDatas.m_userdata.m_ship_storage ? m_shipList.Count : GlobalDatas.m_userdata.m_ship_storage;
            for (var i = 0; i < m_storage; i++)
            {
                if (ListViweMax <= i)
                {
                    break;
                }

                if (m_listStartNum != 0 && m_storage - m_listStartNum <= i)
                {
                    break;
                }

                ThumbnailObject obj = new ThumbnailObject();
                if ((i + m_listStartNum) >= m_shipList.Count)
                {
                    obj = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(0, false), true, 0);
                    // 2 columns, 210 apart from x = 100. Example: slot 3 is column 1, row 1, at
                    // (310, 270).
                    obj.m_pos = new Vector3(100 + 210 * (i % 2), 110 + 110 * (i / 2) + PAGEMAX_MS, 0f);
                    obj.setImageSize(100f, 100f);
                    obj.m_button.m_active = false;
                }
                else
                {
                    obj = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(m_shipList[i + m_listStartNum].getID(), false), true, 0);
                    obj.m_pos = new Vector3(100 + 210 * (i % 2), 110 + 110 * (i / 2) + PAGEMAX_MS, 0f);
                    obj.setImageSize(100f, 100f);
                    obj.m_button.m_touchSe = 1;
                    obj.addLvIcon(m_shipList[i + m_listStartNum].getLevel());
                    if (GlobalDatas.m_userdata.forceCheck(m_shipList[i + m_listStartNum].getSeverItemID()))
                    {
                        obj.setDim(!m_selectable);
                        obj.addUseIcon();
                        if (GlobalDatas.m_userdata.forceSearchMachine(m_shipList[i + m_listStartNum].getSeverItemID()).isOp())
                        {
                            obj.addOpIcon();
                        }
                    }
                    if (m_cardType == 0)
                    {
                        if (m_shipList[i + m_listStartNum].getLevel() >= GameParameter.getLimitLevel(m_shipList[i + m_listStartNum].getRarity(), GameParameter.getLimitBreakMax(m_shipList[i + m_listStartNum].getRarity(), m_shipList[i + m_listStartNum].getLevelcap())))
                        {
                            obj.setDim(true);
                            obj.m_button.m_active = false;
                            obj.addLvMaxIcon();
                        }
                        if (GameParameter.isSuperLimitBreak(m_shipList[i + m_listStartNum].getRarity(), m_shipList[i + m_listStartNum].getLevelcap()) && m_shipList[i + m_listStartNum].getLevel() >= GameParameter.getLimitLevel(m_shipList[i + m_listStartNum].getRarity(), m_shipList[i + m_listStartNum].getLevelcap()))
                        {
                            obj.setDim(true);
                            obj.m_button.m_active = false;
                        }
                        if (checkSelectCard(m_shipList[i + m_listStartNum].getSeverItemID()))
                        {
                            obj.setDim(true);
                        }
                        if (m_shipList[i + m_listStartNum].isLock())
                        {
                            obj.addMyFavoritesIcon();
                        }
                        if (GameParameter.isItemStatus(2, m_shipList[i + m_listStartNum].getSeverItemID()))
                        {
                            obj.addStatusIcon(GameParameter.getItemStatus(2, m_shipList[i + m_listStartNum].getSeverItemID()));
                            obj.setDim(true);
                            obj.m_button.m_active = false;
                        }
                    }
                    else
                    {
                        if (m_SLBFlag)
                        {

                        }
                        else
                        {
                            WSObject baseCard = WSObject.createObject(m_selectCardList[0]);
                            if (baseCard.getLevel() >= GameParameter.getLimitLevel(baseCard.getRarity(), 0)
                                && baseCard.getLevel() == GameParameter.getLimitLevel(baseCard.getRarity(), baseCard.getLevelcap())
                                && m_shipList[i + m_listStartNum].getID() / 100 != baseCard.getID() / 100)
                            {
                                obj.setDim(true);
                                obj.m_button.m_active = false;
                            }

                            if (m_shipList[i + m_listStartNum].getID() / 100 == baseCard.getID() / 100)
                            {
                                obj.addBreakRateIcon((int)GameParameter.getLimitBreakProbability(m_shipList[i + m_listStartNum].getRarity(), 2));
                            }
                        }

                        if (m_selectCardList.Count > 0 && m_selectCardList[0] == m_shipList[i + m_listStartNum].getSeverItemID())
                        {
                            obj.setDim(true);
                            obj.m_button.m_active = false;
                        }
                        obj.addSell();
                        if (checkSelectCard_material(m_shipList[i + m_listStartNum].getSeverItemID()))
                        {
                            obj.setSell(true);
                        }
                        if (m_shipList[i + m_listStartNum].isLock())
                        {
                            obj.addMyFavoritesIcon();
                            obj.setDim(true);
                            obj.m_button.m_active = false;
                        }
                        if (GameParameter.isItemStatus(2, m_shipList[i + m_listStartNum].getSeverItemID()))
                        {
                            obj.addStatusIcon(GameParameter.getItemStatus(2, m_shipList[i + m_listStartNum].getSeverItemID()));
                            obj.setDim(true);
                            obj.m_button.m_active = false;
                        }
                    }
                }
                m_thumbnailObj.Add(obj);
            }
            var rowCount = Mathf.CeilToInt(m_thumbnailObj.Count / 2.0f);
            if(rowCount > 10)
            {
                rowCount = 10;
            }
            m_listFrame.HeightMax = (110 * rowCount) + 330;
            m_sortbutton2.Pos = new Vector3(160f, (110 * rowCount) + 110 + PAGEMAX_MS + 10, 0f);
        }
        else
        {
            // Option part branch. The selected index follows the page start so the detail panel
            // and later taps agree on which part is current.
            m_listSelectNoNow = m_listStartNum;
            m_storage = m_opList.Count > GlobalDatas.m_userdata.m_op_storage ? m_opList.Count : GlobalDatas.m_userdata.m_op_storage;
            for (var i = 0; i < m_storage; i++)
            {
                if (ListViweMax <= i)
                {
                    break;
                }
                if (m_listStartNum != 0 && m_storage - m_listStartNum <= i)
                {
                    break;
                }
                ThumbnailObject obj = new ThumbnailObject();
                if ((i + m_listStartNum) >= m_opList.Count)
                {
                    // OP rows start at y = 0 with no 50-pixel offset, because the OP frame is
                    // already placed lower.
                    obj = ThumbnailObject.createObject(GameParameter.createOptionPartThumbnailPath(0, false), false, 0);
                    obj.setImageSize(100f, 100f);
                    obj.m_pos = new Vector3(110 * (i % 5) + 40, 110 * (i / 5), 0f);
                    obj.m_button.m_active = false;
                }
                else
                {
                    obj = ThumbnailObject.createObject(GameParameter.createOptionPartThumbnailPath(m_opList[i + m_listStartNum].getID(), false), false, 0);
                    obj.setImageSize(100f, 100f);
                    obj.m_pos = new Vector3(110 * (i % 5) + 40, 110 * (i / 5), 0f);
                    obj.m_button.m_touchSe = 1;
                    if (GlobalDatas.m_userdata.forceCheck(m_opList[i + m_listStartNum].getSeverItemID()))
                    {
                        obj.setDim(!m_selectable);
                        obj.addUseIcon();
                    }
                    if (m_SLBFlag)
                    {

                    }else
                    {
                        // Outside super limit break, each part shows its own stored limit break
                        // value rather than a value computed from rarity.
                        obj.addBreakRateIcon(m_opList[i + m_listStartNum].getLimitbreak());
                    }
                    obj.addSell();
                    if (checkSelectCard_material(m_opList[i + m_listStartNum].getSeverItemID()))
                    {
                        obj.setSell(true);
                    }
                    if (GameParameter.isItemStatus(3, m_opList[i + m_listStartNum].getSeverItemID()))
                    {
                        obj.addStatusIcon(GameParameter.getItemStatus(3, m_opList[i + m_listStartNum].getSeverItemID()));
                        obj.setDim(true);
                        obj.m_button.m_active = false;
                    }
                }
                m_thumbnailObj.Add(obj);
            }
            // At most 4 rows are counted, matching 20 parts per page, and the OP frame gets a
            // smaller footer margin of 130.
            var rowCount = Mathf.CeilToInt(m_thumbnailObj.Count / 5.0f);
            if(rowCount > 4)
            {
                rowCount = 4;
            }
            m_listFrame2.HeightMax = (110 * rowCount) + 130;
            // A new detail panel is made on every rebuild. It shows the page's first part, or null
            // when no parts are owned.
            m_strengthen_Op_obj = new Strengthen_Op_obj();
            if (m_opList.Count == 0)
            {
                m_strengthen_Op_obj.update(null, new Vector2(65f, 90f));
            }
            else
            {
                m_strengthen_Op_obj.update(m_opList[m_listStartNum], new Vector2(65f, 90f));
            }
        }
        // Arrow flags: prev whenever the page is not the first; next when more entries lie past
        // this page. Example: 120 units with start 50 gives 120 > 100, so next is shown; with
        // start 100 it is not.
        m_pageDrawFlag = false;
        m_prevpageFlag = false;
        m_nextpageFlag = false;
        if (m_pageNumNow != 1)
        {
            m_prevpageFlag = true;
            m_pageDrawFlag = true;
        }

        int count = 0;
        if(m_tag == TAG.MS)
        {
            count = m_unitList.Count;
        }
        else if(m_tag == TAG.CHARA)
        {
            count = m_charaList.Count;
        }
        else if(m_tag == TAG.WS)
        {
            count = m_shipList.Count;
        }
        else
        {
            count = m_opList.Count;
        }
        if (count > m_listStartNum + ListViweMax)
        {
            m_nextpageFlag = true;
            m_pageDrawFlag = true;
        }
    }

    /// <summary>
    /// Per-frame input. It has no effect until init has installed m_main. An open select window
    /// takes all input; then an active drag, then a page slide, and only then the scene logic and
    /// the run button refresh.
    /// </summary>
    public override void main(IResInput input)
    {
        m_input = input;

        if (m_main != null)
        {
            m_guideObj.main();
            // The sort window is modal: it is updated alone and dropped once it reports its end.
            if (m_selectWindowObj != null)
            {
                m_selectWindowObj.main(input);
                if (m_selectWindowObj.isEnd())
                {
                    m_selectWindowObj = null;
                }
                return;
            }
            // While a drag is active, the frame follows the finger and nothing else runs this
            // frame.
            if (touchSlideFonc((m_tag != TAG.OP) ? m_listFrame : m_listFrame2))
            {
                return;
            }
            if (m_sideSlideFlag)
            {
                sideSlideFunc((m_tag != TAG.OP) ? m_listFrame : m_listFrame2);
            }
            else
            {
                m_main();

                // Compares material slots while ignoring order. Both lists are copied, slot 0 (the
                // base card) is dropped, and the rest are sorted by numeric value in descending
                // order so "-1" entries sink to the end. Every entry must parse as a long.
                var selectcardlistTmp = new List<string>();
                var comparisonlistTmp = new List<string>();

                for(var i = 0; i < m_selectCardList.Count;i++)
                {
                    selectcardlistTmp.Add(m_selectCardList[i]);
                }

                for(var i = 0; i < m_comparisonList.Count; i++)
                {
                    comparisonlistTmp.Add(m_comparisonList[i]);
                }

                if(selectcardlistTmp.Count > 0)
                {
                    selectcardlistTmp.RemoveAt(0);
                }

                if(comparisonlistTmp.Count > 0)
                {
                    comparisonlistTmp.RemoveAt(0);
                }
                
                selectcardlistTmp.Sort(delegate (string x, string y)
                {
                    if (long.Parse(x) > long.Parse(y))
                    {
                        return -1;
                    }
                    else if (long.Parse(x) < long.Parse(y))
                    {
                        return 1;
                    }
                    return 0;
                });

                comparisonlistTmp.Sort(delegate (string x, string y)
                {
                    if (long.Parse(x) > long.Parse(y))
                    {
                        return -1;
                    }
                    else if (long.Parse(x) < long.Parse(y))
                    {
                        return 1;
                    }
                    return 0;
                });

                // Example: snapshot ["B","-1","-1"] and current ["B","123","-1"] give ["-1","-1"]
                // against ["123","-1"], which differ, so run is enabled. Deselecting back to the
                // original set disables it again.
                if (Enumerable.SequenceEqual(selectcardlistTmp, comparisonlistTmp))
                {
                    m_runbutton.m_object.color = new SpriteAnimetion.Color(64f, 64f, 64f, 255f);
                    m_runbutton.m_active = false;
                }
                else
                {
                    m_runbutton.m_object.color = new SpriteAnimetion.Color(128f, 128f, 128f, 255f);
                    m_runbutton.m_active = true;
                }
            }
        }
    }

    /// <summary>
    /// Step machine on dni: 0 and 1 each wait one frame, 2 handles buttons and the list, 3 runs the
    /// tutorial exit hook, 4 pops the scene and resets, and 10 hosts an open detail view.
    /// </summary>
    private void mainFunc()
    {
        switch (dni)
        {
            case 0:
                dni = 1;
                break;
            case 1:
                dni = 2;
                break;
            case 2:
                {
                    if (m_tag != TAG.OP)
                    {
                        // In tutorial, the list frame is pinned to one screen height and scrolled
                        // back to the top on every frame.
                        if(m_tutorial != 0)
                        {
                            m_listFrame.HeightMax = 480;
                            m_listFrame.Height = 480;
                            m_listFrame.m_scroll.set(0,0,0);
                        }
                    }
                    else if(m_tag == TAG.OP)
                    {

                    }

                    // Each handler below returns or changes state, so at most one button acts per
                    // frame. Run works only in material mode; it sends the whole selection list,
                    // slot 0 included, and then leaves through steps 3 and 4.
                    if (m_runbutton.isTouchUp(m_input))
                    {
                        if(m_cardType == 1)
                        {
                            CBMaterialCard(m_selectCardList);
                            dni = 3;
                        }
                    }
                    else if (m_listbutton.isTouchUp(m_input))
                    {
                        // The list button works only for material selection on MS or WS. It flips
                        // between the base kind and OP, and the button sprite shows which list a
                        // second tap leads to.
                        if (m_cardType == 0)
                        {
                            return;
                        }

                        if (m_tag == TAG.CHARA)
                        {
                            return;
                        }

                        if (m_tag == TAG.MS)
                        {
                            m_tag = TAG.OP;
                            SpriteAnimeObject listobj = new SpriteAnimeObject();
                            listobj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
                            listobj.ChangeSeq(12);
                            m_listbutton.setSpriteAnime(listobj);
                            m_listbutton.noTouchIndex = 12;
                            m_listbutton.onTouchIndex = 13;
                        }
                        else if (m_tag == TAG.WS)
                        {
                            m_tag = TAG.OP;
                            SpriteAnimeObject listobj = new SpriteAnimeObject();
                            listobj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
                            listobj.ChangeSeq(14);
                            m_listbutton.setSpriteAnime(listobj);
                            m_listbutton.noTouchIndex = 14;
                            m_listbutton.onTouchIndex = 15;
                        }
                        else if (m_tag == TAG.OP)
                        {
                            m_tag = m_basetag;
                            SpriteAnimeObject listobj = new SpriteAnimeObject();
                            listobj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
                            listobj.ChangeSeq(96);
                            m_listbutton.setSpriteAnime(listobj);
                            m_listbutton.noTouchIndex = 96;
                            m_listbutton.onTouchIndex = 97;
                        }

                        // The guide text follows the new kind; only material wording is used
                        // because this path is limited to material mode.
                        if (m_tag == TAG.MS)
                        {
                            m_guideObj.setString("強化に使用する素材ＭＳを選択してください。※使用したＭＳは無くなります。編成中のＭＳを対象にする事は出来ません。");
                        }
                        if (m_tag == TAG.CHARA)
                        {
                            m_guideObj.setString("強化に使用する素材キャラクターを選択してください。※使用したキャラクターは無くなります。編成中のキャラクターを対象にする事は出来ません。");
                        }
                        if (m_tag == TAG.WS)
                        {
                            m_guideObj.setString("強化に使用する素材戦艦を選択してください。※使用した戦艦は無くなります。編成中の戦艦を対象にする事は出来ません。");
                        }
                        if (m_tag == TAG.OP)
                        {
                            m_guideObj.setString("強化に使用する素材オプションパーツを選択してください。※使用したＯＰは無くなります。編成中のＯＰを対象にする事は出来ません。");
                        }
                        // Textures of the old page are released before tagChange resets the page
                        // offsets and rebuilds.
                        deleteTextrue();
                        tagChange();
                        return;
                    }

                    // The hardware back key is ignored during tutorial, so only the return button
                    // can leave then.
                    if (m_returnbutton.isTouchUp(m_input) || (m_tutorial == 0 && m_input.isBackKey()))
                    {
                        dni = 3;
                        return;
                    }

                    // Arrow taps count only when that direction has a page. nextPage and prevPage
                    // start the slide that main runs on later frames.
                    if (m_prevpageFlag && m_prevpagebutton.isTouchUp(m_input))
                    {
                        prevPage();
                        return;
                    }
                    if (m_nextpageFlag && m_nextpagebutton.isTouchUp(m_input))
                    {
                        nextPage();
                        return;
                    }

                    // Passes input to the frame of the active kind; the frame routes touches to
                    // listMain.
                    if (m_tag != TAG.OP)
                    {
                        m_listFrame.main(m_input);
                    }
                    else
                    {
                        m_listFrame2.main(m_input);
                    }
                    break;
                }
            case 3:
                {
                    // Tutorial 1 reports a null material list to the material callback before the
                    // scene is popped.
                    if (m_tutorial == 1)
                    {
                        CBMaterialCard(null);
                    }
                    dni = 4;
                    break;
                }
            case 4:
                {
                    m_manager.popScene(1);
                    dni = 0;
                    break;
                }
            // Step 10 runs the detail view; on its end it clears the view and finger and returns
            // to step 2. Without a view it does nothing.
            case 10:
                {
                    if (m_detaileObj == null)
                        break;
                    m_detaileObj.exec(m_input);
                    if(m_tutorial != 0)
                        if(m_finger != null)
                        {
                            m_finger.main();
                        }
                    if (m_detaileObj.endCheck())
                    {
                        dni = 2;
                        m_detaileObj = null;
                        m_finger = null;
                    }
                }
                break;
        }

        // The title layers are updated every frame whatever the step.
        foreach (var anim in m_listAnimObj)
        {
            if (anim != null)
            {
                anim.Update();
            }
        }
    }

    public override void fiexdMain()
    {
    }

    public override void draw()
    {
        if (m_draw != null)
        {
            m_draw();
        }
    }

    /// <summary>
    /// Draws the screen, then the detail view and the select window over it.
    /// </summary>
    private void drawFunc()
    {
        bool drawstopFlag = true;

        // Once an open detail view has finished its entry move, the list underneath is no longer
        // drawn.
        if(m_detaileObj != null && m_detaileObj.getInitMoveEnd())
        {
            drawstopFlag = false;
        }

        if (drawstopFlag)
        {
            IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_kyouka.png", 0f, 0f, 720f, 480f, 0f, IRes.Math.Matrix44.createTranslate(0f, 0f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f);

            // Material mode shows how many material slots are filled, against a limit of 4 for a
            // WS base and 8 otherwise.
            if (m_cardType == 1)
            {
                IRes2DManager.drawText("選択数", 582f, 92f, 0f, new Color(0f, 0f, 0f), 15f, 15f);
                IRes2DManager.drawText("選択数", 580f, 90f, 0f, new Color(1f, 1f, 1f), 15f, 15f);
                IRes2DManager.drawText(getSelectCardNum() + "／" + ((m_basetag == TAG.WS) ? 4 : 8), 630f, 130f, 0f, new Color(1f, 1f, 1f), 15f, 15f);
            }

            // Non-OP headers live inside listDraw and scroll with the page. For OP they are drawn
            // here at fixed positions, above the part panel.
            if (m_tag != TAG.OP)
            {
                m_listFrame.draw();
            }
            else
            {
                if (m_strengthen_Op_obj != null)
                {
                    m_strengthen_Op_obj.draw();
                }
                // The title layer sequence is chosen by mode and kind; base mode has no OP case.
                var drawSeq = 0;

                if (m_cardType == 0)
                {
                    drawSeq = (m_tag == TAG.MS) ? 31 : (m_tag == TAG.CHARA) ? 35 : 38;
                }
                else
                {
                    drawSeq = (m_tag == TAG.MS) ? 32 : (m_tag == TAG.CHARA) ? 36 : (m_tag == TAG.WS) ? 39 : 33;
                }
                m_listAnimObj[0].m_pos = new Vector3(0f, 0f, -10f);
                m_listAnimObj[0].Update();
                m_listAnimObj[0].Draw();
                m_listAnimObj[1].m_pos = new Vector3(0f, 0f, -10f);
                m_listAnimObj[1].ChangeSeq((short)drawSeq);
                m_listAnimObj[1].Update();
                m_listAnimObj[1].Draw();

                m_guideObj.m_pos = new IRes.Math.Vector3(0f, 50f, -10f);
                m_guideObj.draw();

                m_listFrame2.draw();

                IRes2DManager.drawText("所持CAPITAL：", 402f, 26f, 1f, new Color(0f, 0f, 0f), 12f, 12f, TextAnchor.MiddleLeft);
                IRes2DManager.drawText("所持CAPITAL：", 400f, 24f, 1f, new Color(1f, 1f, 1f), 12f, 12f, TextAnchor.MiddleLeft);
                IRes2DManager.drawText(GlobalDatas.m_userdata.m_capital.ToString(), 702f, 26f, 1f, new Color(0f, 0f, 0f), 12f, 12f, TextAnchor.MiddleRight);
                IRes2DManager.drawText(GlobalDatas.m_userdata.m_capital.ToString(), 700f, 24f, 1f, new Color(1f, 1f, 1f), 12f, 12f, TextAnchor.MiddleRight);
            }
            
            // Arrows are drawn only when at least one direction exists; a missing direction is
            // drawn darker.
            if (m_pageDrawFlag)
            {
                m_prevpagebutton.m_object.color = (m_prevpageFlag) ? new SpriteAnimetion.Color(128f, 128f, 128f, 255f) : new SpriteAnimetion.Color(32f, 32f, 32f, 255f);
                m_nextpagebutton.m_object.color = (m_nextpageFlag) ? new SpriteAnimetion.Color(128f, 128f, 128f, 255f) : new SpriteAnimetion.Color(32f, 32f, 32f, 255f);
                m_prevpagebutton.draw();
                m_nextpagebutton.draw();
            }
            // Run shows only in material mode, and the list button also not for characters,
            // matching the checks in mainFunc.
            if (m_runbutton != null && m_cardType == 1)
            {
                m_runbutton.draw();
            }
            if (m_listbutton != null && m_tag != TAG.CHARA && m_cardType == 1)
            {
                m_listbutton.m_object.color = ((m_listbutton.m_active) ? new SpriteAnimetion.Color(128f, 128f, 128f, 255f) : new SpriteAnimetion.Color(32f, 32f, 32f, 255f));
                m_listbutton.draw();
            }
            if (m_returnbutton != null)
            {
                m_returnbutton.draw();
            }

        }
        // The tutorial finger is drawn only after the detail view has finished its entry move.
        if (m_detaileObj != null)
        {
            m_detaileObj.draw(0);
            if (m_tutorial != 0)
                if(m_detaileObj.getInitMoveEnd())
                    if (m_finger != null)
                    {
                        m_finger.draw();
                    }
        }
        if (m_selectWindowObj != null)
        {
            m_selectWindowObj.draw();
        }
    }

    public override void restart()
    {
    }

    public override void exit()
    {
    }

    public override bool isDrawEN()
    {
        return false;
    }

    public override bool isDrawGuide()
    {
        return false;
    }

    /// <summary>
    /// Input callback from the active frame. A sort button tap opens the sort window; otherwise the
    /// first touched thumbnail is handled. It always returns 0.
    /// </summary>
    public int listMain(IResInput input)
    {
        if(m_sortbutton1.isTouchUp(input) || m_sortbutton2.isTouchUp(input))
        {
            // Sorting is not offered for option parts.
            if (m_tag == TAG.OP)
            {
                return 0;
            }

            // The window starts on the current sort number; when an entry is chosen it stores the
            // index and re-sorts, which rebuilds the page.
            m_selectWindowObj = SelectWindowObject.createCheckBoxObject(m_sortNo, () =>
              {
                  m_sortNo = (byte)m_selectWindowObj.m_index;
                  SortManager();
              }, m_sortname);
        }
        else
        {
            for (int i = 0; i < m_thumbnailObj.Count; i++)
            {
                if (m_thumbnailObj[i].isTouchUp(input))
                {
                    // Touch slots whose index is at or past the active list's total count are
                    // ignored.
                    if (i >= ((m_tag == TAG.MS) ? m_unitList.Count() : (m_tag == TAG.CHARA) ? m_charaList.Count() : (m_tag == TAG.WS) ? m_shipList.Count() : m_opList.Count() ))
                    {
                        break;
                    }

                    // Converts the slot index on the page to an absolute list index.
                    m_listSelectNoNow = i + m_listStartNum;

                    // Base mode: selected or dimmed entries are refused. Otherwise a detail view
                    // is opened; its decide button reports the card through the base-card callback
                    // and pops the scene.
                    if(m_cardType == 0)
                    {
                        // This check has no OP case, because base mode never shows option parts.
                        if (checkSelectCard((m_tag == TAG.MS) ? m_unitList[m_listSelectNoNow].getSeverItemID() : (m_tag == TAG.CHARA) ? m_charaList[m_listSelectNoNow].getSeverItemID() : m_shipList[m_listSelectNoNow].getSeverItemID()))
                        {
                            break;
                        }
                        if (m_thumbnailObj[i].getDim())
                        {
                            break;
                        }

                        if (m_tutorial == 0)
                        {
                            if ((m_tag == TAG.MS) || (m_tag == TAG.WS))
                            {
                                // A unit or ship that sits in a force opens a machine detail view
                                // built from its force entry, then stops. Everything else falls
                                // through to the plain index view.
                                if (GlobalDatas.m_userdata.forceCheck((m_tag == TAG.MS) ? m_unitList[m_listSelectNoNow].getSeverItemID() : m_shipList[m_listSelectNoNow].getSeverItemID()))
                                {
                                    m_detaileObj = DetaileObject2.createObject(GlobalDatas.m_userdata.forceSearchMachine((m_tag == TAG.MS) ? m_unitList[m_listSelectNoNow].getSeverItemID() : m_shipList[m_listSelectNoNow].getSeverItemID()), DetaileObject2.START.SLIDE_RIGHT,
                                        ((m_tag == TAG.MS) ? DetaileObject2.DATATYPE.MASHINE_UNIT : DetaileObject2.DATATYPE.MASHINE_SHIP), DetaileObject2.UP_BUTTON.DECIDE, DetaileObject2.CENTER_BUTTON.END,
                                        () =>
                                        {
                                            CBBaseCard((m_tag == TAG.MS) ? m_unitList[m_listSelectNoNow].getSeverItemID() : m_shipList[m_listSelectNoNow].getSeverItemID());
                                            m_manager.popScene(1);
                                        },
                                        null,
                                        () =>
                                        {
                                            m_detaileObj.exitForcing();
                                        });
                                    dni = 10;
                                    break;
                                }

                            }

                            // The last callback closes the view early. Step 10 then sees the end
                            // and returns to the list.
                            m_detaileObj = DetaileObject2.createObject(new UnityEngine.Vector3(0f, 0f, -5f), DetaileObject2.START.SLIDE_RIGHT,
                                ((m_tag == TAG.MS) ? DetaileObject2.DATATYPE.INDEX_UNIT : (m_tag == TAG.CHARA) ? DetaileObject2.DATATYPE.INDEX_CHARA : DetaileObject2.DATATYPE.INDEX_WARSHIP),
                                (m_tag == TAG.MS) ? m_unitList[m_listSelectNoNow].getSeverItemID() : (m_tag == TAG.CHARA) ? m_charaList[m_listSelectNoNow].getSeverItemID() : m_shipList[m_listSelectNoNow].getSeverItemID(),
                                DetaileObject2.UP_BUTTON.DECIDE, DetaileObject2.CENTER_BUTTON.END, () =>
                                {
                                    CBBaseCard((m_tag == TAG.MS) ? m_unitList[m_listSelectNoNow].getSeverItemID() : (m_tag == TAG.CHARA) ? m_charaList[m_listSelectNoNow].getSeverItemID() : m_shipList[m_listSelectNoNow].getSeverItemID());
                                    m_manager.popScene(1);
                                },
                                null,
                                () =>
                                {
                                    m_detaileObj.exitForcing();
                                });
                        }
                        else
                        {
                            // The tutorial view has no early-close callback, and a finger
                            // animation points the player at it.
                            m_detaileObj = DetaileObject2.createObject(new UnityEngine.Vector3(0f, 0f, -5f), DetaileObject2.START.SLIDE_RIGHT,
                                ((m_tag == TAG.MS) ? DetaileObject2.DATATYPE.INDEX_UNIT : (m_tag == TAG.CHARA) ? DetaileObject2.DATATYPE.INDEX_CHARA : DetaileObject2.DATATYPE.INDEX_WARSHIP),
                                (m_tag == TAG.MS) ? m_unitList[m_listSelectNoNow].getSeverItemID() : (m_tag == TAG.CHARA) ? m_charaList[m_listSelectNoNow].getSeverItemID() : m_shipList[m_listSelectNoNow].getSeverItemID(),
                                DetaileObject2.UP_BUTTON.DECIDE, DetaileObject2.CENTER_BUTTON.END, () =>
                                {
                                    CBBaseCard((m_tag == TAG.MS) ? m_unitList[m_listSelectNoNow].getSeverItemID() : (m_tag == TAG.CHARA) ? m_charaList[m_listSelectNoNow].getSeverItemID() : m_shipList[m_listSelectNoNow].getSeverItemID());
                                    m_manager.popScene(1);
                                },
                                null,
                                null
                                );
                            m_finger = new FingerAnimObject(670f, 210f, 225f);
                        }
                        // Switches to the detail step on both the force and index paths.
                        dni = 10;
                        break;
                    }
                    else
                    {
                        // Material mode for units, characters and ships: the base card and force
                        // members are refused. Otherwise the tap toggles the entry's selection
                        // mark and material slot.
                        if(m_tag != TAG.OP)
                        {
                            if (m_selectCardList[0] == ((m_tag == TAG.MS) ? m_unitList[m_listSelectNoNow].getSeverItemID() : (m_tag == TAG.CHARA) ? m_charaList[m_listSelectNoNow].getSeverItemID() : (m_tag == TAG.WS) ? m_shipList[m_listSelectNoNow].getSeverItemID() : m_opList[m_listSelectNoNow].getSeverItemID()))
                            {
                                break;
                            }
                            var forcedecktemp = (m_tag == TAG.MS) ? m_unitList[m_listSelectNoNow].getSeverItemID() : (m_tag == TAG.CHARA) ? m_charaList[m_listSelectNoNow].getSeverItemID() : (m_tag == TAG.WS) ? m_shipList[m_listSelectNoNow].getSeverItemID() : m_opList[m_listSelectNoNow].getSeverItemID();
                            if (GlobalDatas.m_userdata.forceCheck(forcedecktemp))
                            {
                                break;
                            }

                            // Deselect clears the mark and compacts the slots, so the freed "-1"
                            // moves to the end.
                            if (checkSelectCard((m_tag == TAG.MS) ? m_unitList[m_listSelectNoNow].getSeverItemID() : (m_tag == TAG.CHARA) ? m_charaList[m_listSelectNoNow].getSeverItemID() : (m_tag == TAG.WS) ? m_shipList[m_listSelectNoNow].getSeverItemID() : m_opList[m_listSelectNoNow].getSeverItemID()))
                            {
                                m_thumbnailObj[i].setSell(false);
                                deleteSelectCard((m_tag == TAG.MS) ? m_unitList[m_listSelectNoNow].getSeverItemID() : (m_tag == TAG.CHARA) ? m_charaList[m_listSelectNoNow].getSeverItemID() : (m_tag == TAG.WS) ? m_shipList[m_listSelectNoNow].getSeverItemID() : m_opList[m_listSelectNoNow].getSeverItemID());
                            }
                            else
                            {
                                // A new material is refused once 4 slots are filled for a WS base
                                // or 8 otherwise.
                                if (getMaterialCardNum() >= ((m_basetag == TAG.WS) ? 4 : 8))
                                {
                                    break;
                                }
                                m_thumbnailObj[i].setSell(true);
                                addSelectCard((m_tag == TAG.MS) ? m_unitList[m_listSelectNoNow].getSeverItemID() : (m_tag == TAG.CHARA) ? m_charaList[m_listSelectNoNow].getSeverItemID() : (m_tag == TAG.WS) ? m_shipList[m_listSelectNoNow].getSeverItemID() : m_opList[m_listSelectNoNow].getSeverItemID());
                                break;
                            }
                        }
                        else if(m_tag == TAG.OP)
                        {
                            // For option parts, the detail panel is updated before the force
                            // check, so force members can still be viewed.
                            m_strengthen_Op_obj.update(m_opList[m_listSelectNoNow], new Vector2(65f, 90f));

                            var forcedecktemp = m_opList[m_listSelectNoNow].getSeverItemID();
                            if (GlobalDatas.m_userdata.forceCheck(forcedecktemp))
                            {
                                break;
                            }

                            // Same toggle and limit rule as the other kinds, keyed by the part's
                            // server item id.
                            if (checkSelectCard(m_opList[m_listSelectNoNow].getSeverItemID()))
                            {
                                m_thumbnailObj[i].setSell(false);
                                deleteSelectCard(m_opList[m_listSelectNoNow].getSeverItemID());
                            }
                            else
                            {
                                if (getMaterialCardNum() >= ((m_basetag == TAG.WS) ? 4 : 8))
                                {
                                    break;
                                }
                                m_thumbnailObj[i].setSell(true);
                                addSelectCard(m_opList[m_listSelectNoNow].getSeverItemID());
                                break;
                            }
                        }
                    }
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Draw callback for the non-OP frame. Header items are shifted by scroll.x so they slide with
    /// the page, while the thumbnails inherit the frame's own scroll.
    /// </summary>
    public void listDraw(IRes.Math.Vector3 scroll)
    {
        m_guideObj.draw(scroll.x);
        var drawSeq = 0;

        if (m_cardType == 0)
        {
            drawSeq = (m_tag == TAG.MS) ? 31 : (m_tag == TAG.CHARA) ? 35 : 38;
        } else
        {
            drawSeq = (m_tag == TAG.MS) ? 32 : (m_tag == TAG.CHARA) ? 36 : (m_tag == TAG.WS) ? 39 : 33;
        }
        // Header layers shift opposite to the horizontal scroll so they move with the page during
        // a slide.
        m_listAnimObj[0].m_pos = new Vector3(0f - scroll.x, 0f, 0f);
        m_listAnimObj[0].Update();
        m_listAnimObj[0].Draw();
        m_listAnimObj[1].m_pos = new Vector3(0f - scroll.x, 0f, 0f);
        m_listAnimObj[1].ChangeSeq((short)drawSeq);
        m_listAnimObj[1].Update();
        m_listAnimObj[1].Draw();

        IRes2DManager.drawText("所持CAPITAL：", 402f - scroll.x, 26f, 0f, new Color(0f, 0f, 0f), 12f, 12f, TextAnchor.MiddleLeft);
        IRes2DManager.drawText("所持CAPITAL：", 400f - scroll.x, 24f, 0f, new Color(1f, 1f, 1f), 12f, 12f, TextAnchor.MiddleLeft);
        IRes2DManager.drawText(GlobalDatas.m_userdata.m_capital.ToString(), 702f - scroll.x, 26f, 0f, new Color(0f, 0f, 0f), 12f, 12f, TextAnchor.MiddleRight);
        IRes2DManager.drawText(GlobalDatas.m_userdata.m_capital.ToString(), 700f - scroll.x, 24f, 0f, new Color(1f, 1f, 1f), 12f, 12f, TextAnchor.MiddleRight);

        // Outside tutorial, owned/capacity is shown in red once the owned count reaches capacity,
        // placed 100 above the bottom of the scroll area.
        if(m_tutorial == 0)
        {
            int myDeckNum = (m_tag == TAG.MS) ? m_unitList.Count : (m_tag == TAG.CHARA) ? m_charaList.Count : (m_tag == TAG.WS) ? m_shipList.Count : m_opList.Count;
            int deckStorage = (m_tag == TAG.MS) ? GlobalDatas.m_userdata.m_unit_storage : (m_tag == TAG.CHARA) ? GlobalDatas.m_userdata.m_char_storage : (m_tag == TAG.WS) ? GlobalDatas.m_userdata.m_ship_storage : GlobalDatas.m_userdata.m_op_storage;
            Color myDeckNumColor = (myDeckNum >= deckStorage) ? new Color(1f, 0f, 0f) : new Color(1f, 1f, 1f);
            IRes2DManager.drawText("" + myDeckNum + "／" + deckStorage, 272, m_listFrame.HeightMax - 100 + 21, 10, new Color(0f, 0f, 0f), 12, 12, TextAnchor.MiddleLeft);
            IRes2DManager.drawText("" + myDeckNum + "／" + deckStorage, 270, m_listFrame.HeightMax - 100 + 19, 10, myDeckNumColor, 12, 12, TextAnchor.MiddleLeft);

            m_cord_anim.Draw(IRes.Math.Matrix44.createTranslate(240, m_listFrame.HeightMax - 100, 10));
        }

        if (m_tag != TAG.OP)
        {
            m_sortbutton1.draw();
            m_sortbutton2.draw();

            // Shrinks the sort label width to fit 270 pixels, then draws it centred on both sort
            // buttons.
            var m_sortsize = IRes2DManager.getStringSafeSize_Width(m_sortname[m_sortNo], 14f, 270f);
            IRes2DManager.drawText(m_sortname[m_sortNo], m_sortbutton1.Pos.x + 135f, m_sortbutton1.Pos.y + 10f, 0f, new Color(0f, 0f, 0f), m_sortsize, 14f, TextAnchor.UpperCenter);
            IRes2DManager.drawText(m_sortname[m_sortNo], m_sortbutton2.Pos.x + 135f, m_sortbutton2.Pos.y + 10f, 0f, new Color(0f, 0f, 0f), m_sortsize, 14f, TextAnchor.UpperCenter);
        }

        // Thumbnails outside the frame's visible range for their 100-pixel height are skipped.
        ThumbnailObject.updateAnimetion();
        for(var i = 0; i < m_thumbnailObj.Count ; i++)
        {
            if(m_listFrame.drawScope(m_thumbnailObj[i].m_pos.y , m_thumbnailObj[i].m_pos.y + 100f))
            {
                m_thumbnailObj[i].draw();
                m_thumbnailObj[i].drawIcon();
            }
        }

        if(m_tutorial == 0)
        {
            m_page_anim.m_pos.Set(155f, m_listFrame.HeightMax - 50f, 0f);
            m_page_anim.Update();
            m_page_anim.Draw();
            IRes2DManager.drawText("" + m_pageNumNow + "／" + m_pageNumMax + " ページ", 306f, m_listFrame.HeightMax - 50f + 16f, 0, new Color(1f, 1f, 1f), 10f, 10f, TextAnchor.MiddleCenter);
        }
        
    }

    /// <summary>
    /// Draw callback for the OP frame. Its header is drawn in drawFunc, and its footer uses the OP
    /// counts and listFrame2's height.
    /// </summary>
    public void listDraw2(IRes.Math.Vector3 scroll)
    {
        ThumbnailObject.updateAnimetion();
        for (var i = 0; i < m_thumbnailObj.Count; i++)
        {
            if (m_listFrame2.drawScope(m_thumbnailObj[i].m_pos.y, m_thumbnailObj[i].m_pos.y + 100f))
            {
                m_thumbnailObj[i].draw();
                m_thumbnailObj[i].drawIcon();
            }
        }
        IRes2DManager.drawText("" + m_opList.Count + "／" + GlobalDatas.m_userdata.m_op_storage, 272, m_listFrame2.HeightMax - 100 + 21, -10, new Color(0f, 0f, 0f), 12, 12, TextAnchor.MiddleLeft);
        IRes2DManager.drawText("" + m_opList.Count + "／" + GlobalDatas.m_userdata.m_op_storage, 270, m_listFrame2.HeightMax - 100 + 19, -10, m_opList.Count >= GlobalDatas.m_userdata.m_op_storage ? new Color(1f, 0f, 0f) : new Color(1f, 1f, 1f), 12, 12, TextAnchor.MiddleLeft);

        m_cord_anim.Draw(IRes.Math.Matrix44.createTranslate(240, m_listFrame2.HeightMax - 100, -10));

        m_page_anim.m_pos.Set(155f, m_listFrame2.HeightMax - 50f, 0f);
        m_page_anim.Update();
        m_page_anim.Draw();
        IRes2DManager.drawText("" + m_pageNumNow + "／" + m_pageNumMax + " ページ", 306f, m_listFrame2.HeightMax - 50f + 16f, 0, new Color(1f, 1f, 1f), 10f, 10f, TextAnchor.MiddleCenter);
    }

    /// <summary>
    /// Sorts the active list by m_sortNo, applies the force, ichioshi and leader sorts after it,
    /// and then rebuilds the page. An empty list still goes through pageReset so placeholders and
    /// flags are refreshed.
    /// </summary>
    public void SortManager()
    {
        if(m_tag == TAG.MS)
        {
            if (m_unitList.Count == 0)
            {
                pageReset();
                return;
            }

            // Even numbers pass 1 and odd numbers pass 0, pairing each criterion with both
            // directions. An unmatched number skips the primary sort.
            switch (m_sortNo)
            {
                case 0:
                    SortObject.SortLv(m_unitList, 1);
                    break;
                case 1:
                    SortObject.SortLv(m_unitList, 0);
                    break;
                case 2:
                    SortObject.SortAttack(m_unitList, 1);
                    break;
                case 3:
                    SortObject.SortAttack(m_unitList, 0);
                    break;
                case 4:
                    SortObject.SortDefense(m_unitList, 1);
                    break;
                case 5:
                    SortObject.SortDefense(m_unitList, 0);
                    break;
                case 6:
                    SortObject.SortAbs(m_unitList, 1);
                    break;
                case 7:
                    SortObject.SortAbs(m_unitList, 0);
                    break;
                case 8:
                    SortObject.SortRarity(m_unitList, 1);
                    break;
                case 9:
                    SortObject.SortRarity(m_unitList, 0);
                    break;
                case 10:
                    SortObject.SortCost(m_unitList, 1);
                    break;
                case 11:
                    SortObject.SortCost(m_unitList, 0);
                    break;
            }
            // These three sorts run after the chosen order, with the force sort called with 0.
            // Ships skip the leader sort.
            SortObject.SortForce(m_unitList, 0);
            SortObject.SortIchioshi(m_unitList);
            SortObject.SortLeader(m_unitList);
            pageReset();
        }
        else if (m_tag == TAG.CHARA)
        {
            if (m_charaList.Count == 0)
            {
                pageReset();
                return;
            }

            switch (m_sortNo)
            {
                case 0:
                    SortObject.SortLv(m_charaList, 1);
                    break;
                case 1:
                    SortObject.SortLv(m_charaList, 0);
                    break;
                case 2:
                    SortObject.SortAttack(m_charaList, 1);
                    break;
                case 3:
                    SortObject.SortAttack(m_charaList, 0);
                    break;
                case 4:
                    SortObject.SortDefense(m_charaList, 1);
                    break;
                case 5:
                    SortObject.SortDefense(m_charaList, 0);
                    break;
                case 6:
                    SortObject.SortAbs(m_charaList, 1);
                    break;
                case 7:
                    SortObject.SortAbs(m_charaList, 0);
                    break;
                case 8:
                    SortObject.SortRarity(m_charaList, 1);
                    break;
                case 9:
                    SortObject.SortRarity(m_charaList, 0);
                    break;
                case 10:
                    SortObject.SortCost(m_charaList, 1);
                    break;
                case 11:
                    SortObject.SortCost(m_charaList, 0);
                    break;
            }
            SortObject.SortForce(m_charaList, 0);
            SortObject.SortIchioshi(m_charaList);
            SortObject.SortLeader(m_charaList);
            pageReset();
        }
        else if (m_tag == TAG.WS)
        {
            if (m_shipList.Count == 0)
            {
                pageReset();
                return;
            }

            switch (m_sortNo)
            {
                case 0:
                    SortObject.SortLv(m_shipList, 1);
                    break;
                case 1:
                    SortObject.SortLv(m_shipList, 0);
                    break;
                case 2:
                    SortObject.SortAttack(m_shipList, 1);
                    break;
                case 3:
                    SortObject.SortAttack(m_shipList, 0);
                    break;
                case 4:
                    SortObject.SortDefense(m_shipList, 1);
                    break;
                case 5:
                    SortObject.SortDefense(m_shipList, 0);
                    break;
                case 6:
                    SortObject.SortAbs(m_shipList, 1);
                    break;
                case 7:
                    SortObject.SortAbs(m_shipList, 0);
                    break;
                case 8:
                    SortObject.SortRarity(m_shipList, 1);
                    break;
                case 9:
                    SortObject.SortRarity(m_shipList, 0);
                    break;
                case 10:
                    SortObject.SortCost(m_shipList, 1);
                    break;
                case 11:
                    SortObject.SortCost(m_shipList, 0);
                    break;
            }
            SortObject.SortForce(m_shipList, 0);
            SortObject.SortIchioshi(m_shipList);
            pageReset();
        }
        else
        {
            if (m_opList.Count == 0)
            {
                pageReset();
                return;
            }

            // Option parts always use the standard order; m_sortNo has no effect on them.
            SortObject.SortStandard(m_opList, 0);

            pageReset();
        }
    }

    public delegate void CB_BaseCard(string index);
    /// <summary>
    /// Stores the receiver of the chosen base card's server item id.
    /// </summary>
    public void setCBBaseCard(CB_BaseCard call)
    {
        m_callback = call;
    }
    /// <summary>
    /// Does nothing when no receiver is set.
    /// </summary>
    public void CBBaseCard(string index)
    {
        if(m_callback != null)
        {
            m_callback(index);
        }
    }

    public delegate void CB_MaterialCard(List<string> indexlist);
    public void setCBMaterialCard(CB_MaterialCard call)
    {
        m_callback2 = call;
    }
    public void CBMaterialCard(List<string> indexlist)
    {
        if(m_callback2 != null)
        {
            m_callback2(indexlist);
        }
    }

    public CB_BaseCard m_callback;
    public CB_MaterialCard m_callback2;

    /// <summary>
    /// Searches every slot, base included, for the given id.
    /// </summary>
    public bool checkSelectCard(string index)
    {
        for (int i = 0; i < m_selectCardList.Count; i++)
        {
            if (m_selectCardList[i] == index)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Searches material slots only, starting at index 1, so the base card never counts as
    /// material.
    /// </summary>
    public bool checkSelectCard_material(string index)
    {
        for (int i = 1; i < m_selectCardList.Count; i++)
        {
            if (m_selectCardList[i] == index)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Removes the first matching entry and appends "-1", keeping the list length. Example:
    /// ["B","x","y","-1"] with "x" removed becomes ["B","y","-1","-1"].
    /// </summary>
    public void deleteSelectCard(string index)
    {
        m_selectCardList.Remove(index);
        m_selectCardList.Add("-1");
    }

    /// <summary>
    /// Puts the id in the first free material slot. If no slot holds "-1", the id is silently
    /// dropped.
    /// </summary>
    public void addSelectCard(string index)
    {
        for (int i = 1; i < m_selectCardList.Count; i++)
        {
            if (m_selectCardList[i] == "-1")
            {
                m_selectCardList[i] = index;
                break;
            }
        }
    }

    /// <summary>
    /// Counts material slots from index 1 that are not "-1". The result is shown as the selection
    /// count.
    /// </summary>
    public byte getSelectCardNum()
    {
        byte retNum = 0;
        for (int i = 1; i < m_selectCardList.Count; i++)
        {
            if(m_selectCardList[i] != "-1")
            {
                retNum++;
            }
        }
        return retNum;
    }

    /// <summary>
    /// Same count as getSelectCardNum. listMain compares it with the 4 or 8 limit before adding a
    /// material.
    /// </summary>
    public byte getMaterialCardNum()
    {
        byte retNum = 0;
        for (int i = 1; i < m_selectCardList.Count; i++)
        {
            if (m_selectCardList[i] != "-1")
            {
                retNum++;
            }
        }
        return retNum;
    }

    /// <summary>
    /// Marks every slot, base included, as "-1".
    /// </summary>
    public void cleanSelectCard()
    {
        for (int i = 0; i < m_selectCardList.Count; i++)
        {
            m_selectCardList[i] = "-1";
        }
    }

    /// <summary>
    /// Moves to the following page and starts a slide in mode 0. At the last page it undoes the
    /// increment and returns false, so callers can spring the frame back.
    /// </summary>
    public bool nextPage()
    {
        m_pageNumNow++;
        if (m_pageNumNow > m_pageNumMax)
        {
            m_pageNumNow = m_pageNumMax;
            return false;
        }

        // Example: page 1 of 3 with start 0 becomes page 2, with prev start 0 and start 50.
        // deleteTextrue later frees the textures from offset 0.
        m_listStartNumPrev = m_listStartNum;
        m_listStartNum += ListViweMax;
        m_sideSlideFlag = true;
        m_sideSlideMode = 0;

        return true;
    }

    /// <summary>
    /// Mirror of nextPage: start moves back by one page size, the slide runs in mode 1, and page 1
    /// is the floor.
    /// </summary>
    public bool prevPage()
    {
        m_pageNumNow--;
        if (m_pageNumNow < 1)
        {
            m_pageNumNow = 1;
            return false;
        }

        m_listStartNumPrev = m_listStartNum;
        m_listStartNum -= ListViweMax;
        m_sideSlideFlag = true;
        m_sideSlideMode = 1;

        return true;
    }

    /// <summary>
    /// Runs the page slide one frame at a time. The old page eases out to one side, jumps to the
    /// opposite side while the page is rebuilt, and eases back to zero. The mode checks are
    /// separate ifs, so mode 2 starts in the same frame as the switch.
    /// </summary>
    private void sideSlideFunc(IResWindowFrame frame)
    {
        if (m_sideSlideMode == 0)
        {
            // Remaining distance to the 680 exit point. Each step is a third of it, but at least
            // 5. Example from 0: steps of 226, 151 and 101 bring x to 478.
            float moveEndCnt = 680f - frame.m_scroll.x;
            if (moveEndCnt >= 0)
            {
                int i = (int)(moveEndCnt / 3);
                if (i < 5)
                {
                    i = 5;
                }

                frame.m_scroll.x += i;
                frame.m_scroll.set(frame.m_scroll.x, frame.m_scroll.y, 0f);
            }
            else
            {
                // Once past 680, the frame jumps to -680 so the new page comes in from the other
                // side. The old textures are released and the page is rebuilt before mode 2.
                frame.m_scroll.set(-680f, 0f, 0f);

                deleteTextrue();

                pageReset();

                m_sideSlideMode = 2;
            }
        }

        // Mirror for the previous page: x falls toward -680 and then jumps to +680.
        if (m_sideSlideMode == 1)
        {
            float moveEndCnt = 680f + frame.m_scroll.x;
            if (moveEndCnt >= 0)
            {
                int num = (int)(moveEndCnt / 3f);
                if (num < 5)
                {
                    num = 5;
                }

                frame.m_scroll.x -= num;
                frame.m_scroll.set(frame.m_scroll.x, frame.m_scroll.y, 0f);
            }
            else
            {
                frame.m_scroll.set(680f, 0f, 0f);

                deleteTextrue();

                pageReset();

                m_sideSlideMode = 2;
            }
        }

        // Eases x back to 0 from either side with the same one-third step and minimum of 5.
        // Reaching or passing 0 snaps it to 0 and clears the slide and drag state.
        if (m_sideSlideMode == 2)
        {
            float moveEndCnt = frame.m_scroll.x;
            if (moveEndCnt < 0)
            {
                int num = (int)((0f - moveEndCnt) / 3f);
                if (num < 5)
                {
                    num = 5;
                }

                frame.m_scroll.x += num;
                if (frame.m_scroll.x < 0f)
                {
                    frame.m_scroll.set(frame.m_scroll.x, frame.m_scroll.y, 0f);
                }
                else
                {
                    frame.m_scroll.set(0f, frame.m_scroll.y, 0f);
                    m_sideSlideFlag = false;
                    m_sideStartPosX = 0f;
                    m_keepInputPos = new Vector2(0f, 0f);
                    m_movemode = 0;
                }
            }else if(moveEndCnt >= 0)
            {
                int num = (int)(moveEndCnt / 3f);
                if (num < 5)
                {
                    num = 5;
                }

                frame.m_scroll.x -= num;
                if (frame.m_scroll.x > 0f)
                {
                    frame.m_scroll.set(frame.m_scroll.x, frame.m_scroll.y, 0f);
                }
                else
                {
                    frame.m_scroll.set(0f, frame.m_scroll.y, 0f);
                    m_sideSlideFlag = false;
                    m_sideStartPosX = 0f;
                    m_keepInputPos = new Vector2(0f, 0f);
                    m_movemode = 0;
                }
            }
        }
    }

    /// <summary>
    /// Handles a horizontal drag while m_movemode is 1. A move scrolls the frame by the finger's
    /// change and returns true so main skips other input. A release either turns the page or
    /// springs the frame back, and returns false.
    /// </summary>
    public bool touchSlideFonc(IResWindowFrame frame)
    {
        if (m_movemode != 1)
        {
            return false;
        }

        // Positive movement to the left increases scroll.x, so the content follows the finger; the
        // vertical scroll is kept.
        if (m_input.getState(0) == IResInput.InputTouchState.INPUT_STATE_MOVE)
        {
            float num = m_keepInputPos.x - m_input.m_touchPos.x;
            float moveEndCnt = frame.m_scroll.x + num;

            float moveEndCnt2 = frame.m_scroll.y;
            frame.m_scroll.set(moveEndCnt, moveEndCnt2, 0f);

            m_keepInputPos = m_input.m_touchPos;

            return true;
        }
        else if (m_input.getState(0) == IResInput.InputTouchState.INPUT_STATE_UP)
        {
            // Swipe distance is the start x minus the last x. 200 or more turns to the next page,
            // -200 or less to the previous.
            m_sideStartPosX -= m_keepInputPos.x;
            if (m_sideStartPosX >= 200f)
            {
                if (!nextPage())
                {
                    m_sideSlideMode = 2;
                    m_sideSlideFlag = true;
                }
            }
            else if (m_sideStartPosX <= -200f)
            {
                // If the page cannot turn or the swipe was short, mode 2 eases the frame back to
                // zero scroll.
                if (!prevPage())
                {
                    m_sideSlideMode = 2;
                    m_sideSlideFlag = true;
                }
            }
            else
            {
                m_sideSlideMode = 2;
                m_sideSlideFlag = true;
            }
        }
        return false;
    }
}
