/*
 * Shows the player's owned cards whose character ids appear in the operator database as a paged
 * grid of 50 slots, and lets the player sort it, change pages with buttons or a horizontal swipe,
 * open a card's details and set that card as operator. init builds the list and first page. Each
 * frame main sends input to the sort window, a drag, a page-slide animation or the mainFunc state
 * machine, in that order. The list frame calls listMain and listDraw back for input and drawing
 * inside the scroll area. Confirming runs two requests, a lock-flag update and then the operator
 * setting, and the result is saved locally.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 秘密のスレッド オペレーター用リスト
/// </summary>
public class SecretOperatorList : MenuScene.MenuSubScene
{
    // 登録キャラクター一覧
    private List<CharaObject> m_charaList = new List<CharaObject>();
    /// <summary>
    /// The current page is 1-based and runs from 1 to m_pageNumMax. nextPage and prevPage keep it
    /// in that range.
    /// </summary>
    private int m_pageNumNow = 1;
    /// <summary>
    /// Set once in initFunc from the number of listed cards. It stays at least 1, even when the
    /// list is empty.
    /// </summary>
    private int m_pageNumMax = 1;
    // 一覧最大数50
    private const int ListViweMax = 50;
    // 一覧上に表示するキャラクターサムネイル
    private List<ThumbnailObject> m_thumbnailObj = new List<ThumbnailObject>();
    // ソートボタン
    private IResTouchButton m_sortbutton1 = new IResTouchButton();
    /// <summary>
    /// The second sort button sits below the grid, and pageReset moves it with the row count. A tap
    /// on either button opens the same sort window.
    /// </summary>
    private IResTouchButton m_sortbutton2 = new IResTouchButton();
    // ソート種類名
    private string[] m_sortname = new string[]
    {
        "レベル高い順",
        "レベル低い順",
        "攻撃力高い順" ,
        "攻撃力低い順",
        "防御力高い順",
        "防御力低い順",
        "回避高い順",
        "回避低い順",
        "レアリティ高い順",
        "レアリティ低い順",
        "コスト高い順",
        "コスト低い順",
    };
    /// <summary>
    /// Each value is an index into m_sortname and a case in SortManager. UP_* entries pass 1 to the
    /// SortObject call and DOWN_* entries pass 0.
    /// </summary>
    private enum SORT
    {
        UP_Level = 0,
        DOWN_Level = 1,
        UP_ATK = 2,
        DOWN_ATK = 3,
        UP_DEF = 4,
        DOWN_DEF = 5,
        UP_ABS = 6,
        DOWN_ABS = 7,
        UP_RARE = 8,
        DOWN_RARE = 9,
        UP_COST = 10,
        DOWN_COST = 11,
        MAX = 12,
    }

    /// <summary>
    /// Compared with 0 (START_FADE): when it is 0, the guide is created, the return button is drawn
    /// and tapping a card opens its details.
    /// </summary>
    private int m_startWork = 0;
    /// <summary>
    /// Holds a LISTWORK value as an int. ENTIRE enables the return and page buttons. Values from
    /// DETAILEDRAW upward make drawFunc draw the details and the caution.
    /// </summary>
    private int m_listWork = 0;
    public enum START
    {
        START_FADE,
        START_END,
    }
    /// <summary>
    /// The order matters because drawFunc tests m_listWork with &gt;= against LISTWORK_DETAILEDRAW.
    /// listMain writes the literal 1 for DETAILEDRAW.
    /// </summary>
    private enum LISTWORK
    {
        LISTWORK_ENTIRE,            //全体処理
        LISTWORK_DETAILEDRAW,       //詳細描画
        LISTWORK_CAUTION,
        LISTWORK_END,
    }

    /// <summary>
    /// The owning menu scene. It pops this screen, starts network connections and builds the
    /// success and error callbacks for the requests.
    /// </summary>
    private MenuScene m_manager = null;
    /// <summary>
    /// The return button takes the position at index 1.
    /// </summary>
    public Vector3[] ButtonPos = new Vector3[]{new Vector3(630.0f,  80.0f, 0.0f),
                                               new Vector3(630.0f, 380.0f, 0.0f)};

    /// <summary>
    /// Two layers of the title bar from the same animation file, using sequences 0 and 19. mainFunc
    /// advances both, and listDraw draws both at the same scrolled position.
    /// </summary>
    private SpriteAnimeObject[] m_listAnimObj = new SpriteAnimeObject[2] { new SpriteAnimeObject(), new SpriteAnimeObject() };
    /// <summary>
    /// The decoration drawn next to the owned/storage count line near the bottom of the scroll
    /// area.
    /// </summary>
    private SpriteAnimeObject m_cord_anim = new SpriteAnimeObject();

    private IResTouchButton m_returnbutton = new IResTouchButton();

    private IResTouchButton m_prevpagebutton = new IResTouchButton();
    private IResTouchButton m_nextpagebutton = new IResTouchButton();
    /// <summary>
    /// Recomputed by every pageReset. The prev and next flags gate the button taps in mainFunc and
    /// choose the bright or dark tint in drawFunc. m_pageDrawFlag hides both buttons when neither
    /// page is available.
    /// </summary>
    private bool m_pageDrawFlag = false;
    private bool m_prevpageFlag = false;
    private bool m_nextpageFlag = false;

    /// <summary>
    /// The index into m_sortname and the SortManager switch. It is restored from and saved to
    /// LocalSaveData.charaListSortNo.
    /// </summary>
    private byte m_sortNo = 0;
    private bool m_selectable = false;

    // 現在選択しているリスト番号
    private int m_listSelectNoNow = 0;

    // リストの上から何番目から表示するかを保持する
    private int m_listStartNum = 0;
    /// <summary>
    /// Records the window start before nextPage or prevPage moves it by one page.
    /// </summary>
    private int m_listStartNumPrev = 0;

    /// <summary>
    /// m_main and m_draw are what main and draw invoke each frame. Either one does nothing while it
    /// is null.
    /// </summary>
    private delegate void CallMain();
    private CallMain m_main = null;
    private CallMain m_draw = null;

    /// <summary>
    /// Swipe state. touchSlideFonc acts only while m_movemode is 1. sideSlideFunc resets it to 0,
    /// together with the saved touch position and drag start, when a slide settles.
    /// </summary>
    private byte m_movemode = 0;
    private Vector2 m_keepInputPos = new Vector2();
    /// <summary>
    /// While this is true, main runs sideSlideFunc instead of mainFunc. m_sideSlideMode selects
    /// slide out left (0), slide out right (1) or settle back to zero scroll (2).
    /// </summary>
    private bool m_sideSlideFlag = false;
    private int m_sideSlideMode = 0;
    private float m_sideStartPosX = 0.0f;

    /// <summary>
    /// The scrollable 720x480 window holding the grid. Its m_scroll.x is also driven directly to
    /// animate page changes.
    /// </summary>
    private IResWindowFrame m_listFrame = new IResWindowFrame();

    /// <summary>
    /// A yes/no or OK dialog. Its buttons write the next state into dni, so its answer steers
    /// mainFunc.
    /// </summary>
    private CautionObject m_caution = null;

    protected IResInput m_input = null;
    private DetaileObject2 m_detaileObj = null;
    private GuideObject m_guideObj = null;
    /// <summary>
    /// While this is non-null, main feeds input only to this window and skips the rest of the
    /// frame.
    /// </summary>
    private SelectWindowObject m_selectWindowObj = null;

    /// <summary>
    /// The background plate behind the "n／m ページ" label at the bottom of the list.
    /// </summary>
    private SpriteAnimeObject m_page_anim = null;

    // キャラの移動アニメ用
    private IResAnimObjManager m_animManager = new IResAnimObjManager();
    /// <summary>
    /// A link target for an animation object. Each animation update copies the object's first
    /// vector into m_pos.
    /// </summary>
    public class TransObject : IResAnimetionObject.IResAnimObjLinkInterface
    {
        public IRes.Math.Vector3 m_pos = new IRes.Math.Vector3();
        public void updateAnim(IResAnimetionObject obj)
        {
            m_pos = obj.getIResVector3(0);
        }
    }
    /// <summary>
    /// Receives the positions of the animations that setAnimetionObject_pos adds.
    /// </summary>
    private TransObject m_basePos = new TransObject();
    
    /// <summary>
    /// Only stores the scene. The list, buttons and layout are built later in init.
    /// </summary>
    public SecretOperatorList(MenuScene scene)
    {
        m_manager = scene;
    }

    /// <summary>
    /// 初期化.
    /// メニューから名称にするので地味にtestに名称に代入しておく。
    /// </summary>
    public override void init()
    {
        initFunc();
    }
    
    /// <summary>
    /// 実初期化関数
    /// </summary>
    private void initFunc()
    {
        m_manager.test = "オペレーターリスト";
  
        // State 0 begins the mainFunc sequence 0 → 1 → 2, which spends two frames before the list
        // accepts input.
        dni = 0;
        m_listWork = (int)LISTWORK.LISTWORK_ENTIRE;

        // Collects every non-zero character id listed by operator database entries 1 to
        // InfoNum()-1. Entry 0 is not read: with InfoNum() = 4, entries 1, 2 and 3 are read.
        List<int> operatorIds = new List<int>();
        for (int i = 0; i < DataBaseOperator.InfoNum() - 1; ++i)
        {
            for (int j = 0; j < DataBaseOperator.getInfo(i + 1).m_charaid.Count; j++) 
            {
                if (DataBaseOperator.getInfo(i + 1).m_charaid[j] != 0) 
                {
                    operatorIds.Add(DataBaseOperator.getInfo(i + 1).m_charaid[j]);
                }
            }
        }

        // 所持キャラデータからオペレーター候補リスト化
        for (int i = 0; i < GlobalDatas.m_userdata.m_chars.Count(); ++i)
        {
            // Owned slots with id 0 are skipped.
            if (GlobalDatas.m_userdata.m_chars[i].id != 0)
            {
                bool operatorFlag = false;
                // A linear search through the collected ids. A card is listed only if its
                // character id matches one of them.
                for (int j = 0; j < operatorIds.Count; j++) 
                {
                    if (operatorIds[j] == GlobalDatas.m_userdata.m_chars[i].id) 
                    {
                        operatorFlag = true;
                        break;
                    }
                }

                if (operatorFlag == false) 
                {
                    continue;
                }

                // Built from the card's item_id, so two owned copies of the same character appear
                // as two entries.
                CharaObject obj = CharaObject.createObject(GlobalDatas.m_userdata.m_chars[i].item_id);
                
                m_charaList.Add(obj);
            }
        }

        // Ceiling division by the page size. For 51 cards, (51 + 49) / 50 = 2 pages. For 0 cards
        // the result is 0, and the next line raises it to 1.
        m_pageNumMax = (m_charaList.Count + ListViweMax - 1) / ListViweMax;
        if(m_pageNumMax <= 0) m_pageNumMax = 1;

        m_sortNo = LocalSaveData.charaListSortNo;
        if (m_sortNo < 0)
        {
            // 小さかったら強制でレベル順（仕様）0はレベル順だから
            m_sortNo = (byte)0;
        }

        // Sorts the list and runs pageReset, so the first page's thumbnails exist before the
        // buttons below are set up.
        SortManager();

        m_listAnimObj[0] = new SpriteAnimeObject();
        m_listAnimObj[0].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
        m_listAnimObj[0].ChangeSeq(0);
        m_listAnimObj[0].m_scale = new Vector3(1.0f, 1.0f, 1.0f);
        m_listAnimObj[0].m_pos = new Vector3(0.0f, 0.0f, 0.0f);
        m_listAnimObj[0].Update();

        m_listAnimObj[1] = new SpriteAnimeObject();
        m_listAnimObj[1].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
        m_listAnimObj[1].ChangeSeq(19);
        m_listAnimObj[1].m_scale = new Vector3(1.0f, 1.0f, 1.0f);
        m_listAnimObj[1].m_pos = new Vector3(0.0f, 0.0f, 0.0f);
        m_listAnimObj[1].Update();

        // ページ送り／戻る
        SpriteAnimeObject pp_anim = new SpriteAnimeObject();
        // A transparent hit area over sequence 6 of this animation, 50x120 at (40, 350). Both
        // touch indexes are 6, so pressing does not change the image.
        pp_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes");
        pp_anim.ChangeSeq(6);
        m_prevpagebutton.setSpriteAnime(pp_anim, 0.7f, 0.5f);
        m_prevpagebutton.ImageColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
        m_prevpagebutton.Height = 120.0f;
        m_prevpagebutton.Width = 50.0f;
        m_prevpagebutton.noTouchIndex = 6;
        m_prevpagebutton.onTouchIndex = 6;
        m_prevpagebutton.Pos = new Vector3(40, 500-150, 0.0f);
        m_prevpagebutton.m_touchSe = 1;

        SpriteAnimeObject np_anim = new SpriteAnimeObject();
        np_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes");
        np_anim.ChangeSeq(5);
        m_nextpagebutton.setSpriteAnime(np_anim, 0.35f, 0.5f);
        m_nextpagebutton.ImageColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
        m_nextpagebutton.Height = 120.0f;
        m_nextpagebutton.Width = 50.0f;
        m_nextpagebutton.noTouchIndex = 5;
        m_nextpagebutton.onTouchIndex = 5;
        m_nextpagebutton.Pos = new Vector3(580, 500 - 150, 0.0f);
        m_nextpagebutton.m_touchSe = 1;

        SpriteAnimeObject r_btn_anim = new SpriteAnimeObject();
        r_btn_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
        r_btn_anim.ChangeSeq(4);

        // Replaces the instance created in the field initialiser.
        m_returnbutton = new IResTouchButton();
        m_returnbutton.setSpriteAnime(r_btn_anim);
        m_returnbutton.Height = 80.0f;
        m_returnbutton.Width = 80.0f;
        m_returnbutton.noTouchIndex = 4;
        m_returnbutton.onTouchIndex = 5;
        m_returnbutton.Pos = ButtonPos[1];
        m_returnbutton.m_touchSe = 3;

        // Grid rows are 5 slots each, capped at 10 rows (50 slots). For storage 23: 23 / 5.0 =
        // 4.6, which rounds up to 5 rows.
        int listHeight = Mathf.CeilToInt(GlobalDatas.m_userdata.m_char_storage / 5.0f);
        if (listHeight > 10)
        {
            listHeight = 10;
        }
        // The frame calls listMain for input and listDraw with its scroll offset, so both run
        // inside the scroll area.
        m_listFrame.addObject(new IResCallBackObject(listMain,listDraw));
        m_listFrame.m_pos = new IRes.Math.Vector3(0.0f, 0.0f, 0.0f);
        m_listFrame.WidthMax = 720.0f;
        // The scrollable height is 110 per row plus 110 above, 50 and 170 for the bottom area. For
        // 5 rows: 550 + 110 + 50 + 170 = 880. On the first page this equals what pageReset
        // computed, because that page holds min(storage, 50) slots.
        m_listFrame.HeightMax = 110 *listHeight+ 110+ListViweMax+ 170;
        m_listFrame.Width = 720.0f;
        // The visible window is 720x480. HeightMax above sets how far it can scroll vertically.
        m_listFrame.Height = 480.0f;
        m_listFrame.drawScrollBerWidth = false;
        m_listFrame.drawScrollBerHeight = false;
        m_listFrame.m_frameColor = new Color(0.5f, 0.5f, 0.5f,0.0f);

        SpriteAnimeObject s_btn_anim1 = new SpriteAnimeObject();
        s_btn_anim1.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes");
        s_btn_anim1.ChangeSeq(4);

        m_sortbutton1.setSpriteAnime(s_btn_anim1);
        m_sortbutton1.noTouchIndex = 4;
        m_sortbutton1.onTouchIndex = 4;
        m_sortbutton1.ImageColor = new Color(0.5f, 0.5f, 0.5f,0.0f);
        m_sortbutton1.Width = 310.0f;
        m_sortbutton1.Height = 45.0f;
        m_sortbutton1.Pos = new Vector3(160.0f, 100.0f, 0.0f);
        m_sortbutton1.m_type = IResTouchButton.Type.Solid;
        m_sortbutton1.m_touchSe = 4; //ソートボタン

         SpriteAnimeObject s_btn_anim2 = new SpriteAnimeObject();
        s_btn_anim2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes");
        s_btn_anim2.ChangeSeq(4);

        m_sortbutton2.setSpriteAnime(s_btn_anim2);
        m_sortbutton2.noTouchIndex = 4;
        m_sortbutton2.onTouchIndex = 4;
        m_sortbutton2.ImageColor = new Color(0.5f, 0.5f, 0.5f, 0.0f);
        m_sortbutton2.Width = 310.0f;
        m_sortbutton2.Height = 45.0f;
        // Places the button just below the last row. For 5 rows the y is 50 + 550 + 110 + 10 =
        // 720.
        m_sortbutton2.Pos = new Vector3(160.0f, ListViweMax + (listHeight * 110) + 110 + 10, 0.0f);
        m_sortbutton2.m_type = IResTouchButton.Type.Solid;
        m_sortbutton2.m_touchSe = 4;  //ソートボタン

        m_cord_anim = new SpriteAnimeObject();
        m_cord_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes");
        m_cord_anim.ChangeSeq(7);

        if (m_startWork == 0) 
        {
            m_guideObj = GuideObject.createObject("オペレータにしたいキャラクターを選択してください。選択されたキャラクターは売却・トレード・強化素材で選択できなくなります。", 620);
        }
        m_guideObj.m_pos.set(0, 50, 0);

        m_page_anim = new SpriteAnimeObject();
        m_page_anim.LoadFromFileResouce("FrameWork/Caution/use.bytes");
        m_page_anim.ChangeSeq(6);

        // The first call of m_main only replaces itself with mainFunc, so the list starts handling
        // input one frame after init.
        m_main = () => { m_main = mainFunc; };
        m_draw = drawFunc;
    }

    /// <summary>
    /// Releases the textures of the current page's thumbnails. Page slides call this before
    /// pageReset, because pageReset only clears the list and does not free textures.
    /// </summary>
    public void deleteTextrue()
    {
        for (int i = 0; i < m_thumbnailObj.Count; i++) 
        {
            IResTextureManager.deleteTexture(m_thumbnailObj[i].getTextureName());
        }
    }

    /// <summary>
    /// Rebuilds the thumbnails for the slots from m_listStartNum up to m_listStartNum + 50.
    /// m_thumbnailObj[i] always stands for m_charaList[i + m_listStartNum], and listMain relies on
    /// this.
    /// </summary>
    public void pageReset()
    {
        m_thumbnailObj.Clear();
        // Restarts the shared thumbnail animation timer that listDraw advances.
        ThumbnailObject.setAnimetionTime();
        // The slot count follows storage capacity, not the card count, so unused capacity shows as
        // placeholders. With storage 30 and 12 cards: 30 slots, 12 filled and 18 placeholders.
        for (int i = 0; i < GlobalDatas.m_userdata.m_char_storage; i++)
        {
            if (ListViweMax <= i) break;
            // On later pages, stops at the capacity left after the window start. With storage 120
            // and start 100, slots 0 to 19 are made.
            if (m_listStartNum != 0 && (GlobalDatas.m_userdata.m_char_storage - m_listStartNum <= i)) break;
            ThumbnailObject thumnail = new ThumbnailObject();
            // Placeholders use the thumbnail path for id 0 and have an inactive button, so taps on
            // them are ignored.
            if (m_charaList.Count == 0 || ((i + m_listStartNum) >= m_charaList.Count))
            {
                thumnail = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(0, false, false));
                // Five columns 110 apart starting at x 40. Rows start at y 160 (110 + 50). Slot 7
                // is column 2, row 1, at (260, 270).
                thumnail.m_pos = new Vector3(40 + (110 * (i % 5)), 110 + (110 * (i / 5)) + ListViweMax, 0.0f);
                thumnail.setImageSize(100.0f, 100.0f);
                thumnail.m_button.m_active = false;
            }
            else
            {
                // Slots with a card add icons from its state: new, level, in use, favourite lock,
                // leader and current operator.
                thumnail = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(m_charaList[i + m_listStartNum].getID(), false, false));
                thumnail.m_pos = new Vector3(40 + (110 * (i % 5)), 110 + (110 * (i / 5)) + ListViweMax, 0.0f);
                thumnail.m_button.m_touchSe = 1;
                thumnail.setImageSize(100.0f, 100.0f);
                //ヒロインのＮＥＷ判定否表示
                if (m_charaList[i + m_listStartNum].getNewFlag() == 1)
                {
                    thumnail.addNewIcon();
                }
                //レベルアイコン
                thumnail.addLvIcon(m_charaList[i + m_listStartNum].getLevel());
                //使用中アイコン
                if (GlobalDatas.m_userdata.forceCheck(m_charaList[i + m_listStartNum].getSeverItemID(), -1))
                {
                    thumnail.addUseIcon();
                }
                //お気に入りアイコン
                if (m_charaList[i + m_listStartNum].isLock())
                {
                    thumnail.addMyFavoritesIcon();
                }
                if (GlobalDatas.m_userdata.forceLeaderCheck(m_charaList[i + m_listStartNum].getSeverItemID(), 1, -1))
                {
                    thumnail.addLeaderIcon();
                }
                if (LocalSaveData.isOpratorCheck(m_charaList[i + m_listStartNum].getSeverItemID())) 
                {
                    thumnail.addOperator();
                }
                // A card with an item status is dimmed, shows the status icon and gets an inactive
                // button, so it cannot be picked.
                if (GameParameter.isItemStatus(1, m_charaList[i + m_listStartNum].getSeverItemID()))
                {
                    thumnail.setDim(true);
                    thumnail.m_button.m_active = false;
                    thumnail.addStatusIcon(GameParameter.getItemStatus(1, m_charaList[i + m_listStartNum].getSeverItemID()));
                }
 
            }
            m_thumbnailObj.Add(thumnail);
            
        }

        // ページ送りのフラグ管理
        m_pageDrawFlag = false;
        m_prevpageFlag = false;
        m_nextpageFlag = false;

        // Previous is enabled on any page after the first. Next is enabled while cards remain
        // beyond this window: 120 cards with start 100 gives 120 > 150, which is false, so there
        // is no next page.
        if (m_pageNumNow != 1)
        {
            m_prevpageFlag = true;
            m_pageDrawFlag = true;
        }
        if (m_charaList.Count > m_listStartNum + ListViweMax)
        {
            m_nextpageFlag = true;
            m_pageDrawFlag = true;
        }

        // Recomputes the rows from the slots actually built, with the same cap of 10, so the
        // scroll height and the lower sort button follow a short last page.
        int listHeight = Mathf.CeilToInt(m_thumbnailObj.Count / 5.0f);
        if (listHeight > 10)
        {
            listHeight = 10;
        }
        m_listFrame.HeightMax = 110 * listHeight + 110 + ListViweMax + 170;

        m_sortbutton2.Pos = new Vector3(160.0f, ListViweMax + (listHeight * 110) + 110+10, 0.0f);
    }

    /// <summary>
    /// m_input is kept for mainFunc, touchSlideFonc and the list callbacks that run later in this
    /// frame.
    /// </summary>
    public override void main(IResInput input)
    {
        m_input = input;
        if (m_main != null)
        {
            // The guide animates every frame, even while the sort window is open.
            m_guideObj.main();
            if (m_selectWindowObj != null) 
            {
                m_selectWindowObj.main(input);
                // The window is dropped once it reports the end. The sort choice is applied by its
                // own callback set in listMain.
                if (m_selectWindowObj.isEnd()) 
                {
                    m_selectWindowObj = null;
                }
                return;
            }
            // Returns true only while a drag is moving, so the list gets no input during a swipe.
            if (touchSlideFonc())
            {
                return;
            }
            if (m_sideSlideFlag)
            {
                sideSlideFunc();
                return;
            }
            m_main();
        }
    }

    /// <summary>
    /// The screen's state machine on dni. 2 is the idle list, 3 → 4 leaves, 10 runs the details and
    /// 20 waits on a caution. 40 and 50 start requests, 21 applies a confirmed operator and 200
    /// pops scenes. 99 has no case, so nothing happens until a network callback writes a new state.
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
                // The back key leaves from state 2 whatever the current m_listWork.
                if (m_input.isBackKey())
                {
                    dni = 3;
                    return;
                }
                // キャラ一覧
                if (m_listWork == (int)LISTWORK.LISTWORK_ENTIRE)
                {
                    if (m_returnbutton.isTouchUp(m_input) || m_input.isBackKey())
                    {
                        dni = 3;
                        return;
                    }

                    // ページ送りに関する処理（前ページ送り）
                    if (m_prevpageFlag && m_prevpagebutton.isTouchUp(m_input))
                    {
                        prevPage();
                        return;
                    }
                    // （次ページ送り）
                    if (m_nextpageFlag && m_nextpagebutton.isTouchUp(m_input))
                    {
                        nextPage();
                        return;
                    }
                }
                // This calls listMain through the frame callback when the touch lands in the list.
                m_listFrame.main(m_input);
                break;
            case 3:
                dni = 4;
                break;
            case 4:
                // Pops one scene and resets to state 0.
                m_manager.popScene(1);
                dni = 0;
                break;
            case 10:
                // The details view runs until endCheck, and then the screen goes back to the list
                // with the buttons enabled.
                if (m_detaileObj != null)
                {
                    m_detaileObj.exec(m_input);
                if (m_detaileObj.endCheck())
                {
                        dni = 2;
                        m_listWork = (int)LISTWORK.LISTWORK_ENTIRE;
                    }
                }
                break;
            case 20:
                // The caution only gets input once every queued animation has finished. Its
                // buttons then move dni to 40 (yes), 10 (no) or the OK target.
                m_animManager.update();
                if (m_animManager.isAllEnd()) 
                {
                    if (m_caution != null) 
                    {
                        m_caution.main(m_input);
                    }
                }
                break;
            case 21:
                // Runs when the operator request succeeds. The OK dialog's target 200 closes the
                // screens after the user acknowledges. Meanwhile the new card is marked locked and
                // the previous operator card unlocked.
                setCautionSingle("オペレーター設定しました。", 200);
                // 設定しているオペレーターはロック登録する
                m_charaList[m_listSelectNoNow].setLock((short)1);

                // 解除
                if (GlobalDatas.m_userdata.searchItemIDCharaSaveData(LocalSaveData.operator_itemid) != null)
                {
                    CharaObject prevObj = CharaObject.createObject(LocalSaveData.operator_itemid);
                    prevObj.setLock((short)0);
                }
                // 書き込んでセーブ
                LocalSaveData.setOperator((short)DataBaseOperator.getOperatorid_IN_charaid(m_charaList[m_listSelectNoNow].getID()));
                LocalSaveData.operator_itemid = m_charaList[m_listSelectNoNow].getSeverItemID().ToString();
                LocalSaveData.save_file();
                GlobalDatas.m_userdata.m_operator_id = DataBaseOperator.getOperatorid_IN_charaid(m_charaList[m_listSelectNoNow].getID());
                GlobalDatas.m_userdata.m_operator_item_id = m_charaList[m_listSelectNoNow].getSeverItemID();
                // Waits in state 20 so the OK dialog set above can take input.
                dni = 20;                    
                break;

            case 22:
				break;
			case 23:
                break;

            case 40: //ロック登録
                //ネットワークチェック
                dni = 99;
                lock_Communicate();
                break;

            case 50: 
                //オペレーター設定
                dni = 99;
                OperatorSetting();
                break;

            case 200:
                // Pops three scenes, leaving the menus this screen was opened from.
                m_manager.popScene(3);
                break;
        }
        // The title-bar layers advance on every mainFunc call, whatever the state.
        foreach(SpriteAnimeObject anim in m_listAnimObj)
        {
            if (anim != null)
            {
                anim.Update();
            }
        }

    }

    /// <summary>
    /// 固定値更新再生
    /// </summary>
    public override void fiexdMain()
    {
    }

    /// <summary>
    /// 描画.
    /// 各canvasにモデルを描画するメソッド.
    /// </summary>
    public override void draw()
    {
        if (m_draw != null) 
        {
            m_draw();
        }
    }
    /// <summary>
    /// Once the details view has finished its opening move, the background, list and buttons are
    /// not drawn. Only the details, caution and window layers remain.
    /// </summary>
    private void drawFunc() 
    {
        bool draw = true;
        if (m_detaileObj != null && m_detaileObj.getInitMoveEnd())
        {
            draw = false;
        }
        if (draw) 
        {
            IRes2DManager.drawSprite(
               GameResourcesRoot.TEXTURE_PATH + "bg/bg_list.png",
               0, 0, 720, 480, 10.0f, IRes.Math.Matrix44.createTranslate(0.0f, 0.0f, 0.0f),
               0.5f, 0.5f, 0.5f, 1.0f,
               0.0f, 0.0f, 1.0f, 1.0f);

            m_listFrame.draw();
            // The page buttons show only in list mode. The available direction is tinted 128 grey
            // and the unavailable one 32.
            if (m_pageDrawFlag && m_listWork == (int)LISTWORK.LISTWORK_ENTIRE) 
            {
                m_prevpagebutton.m_object.color = m_prevpageFlag ? new SpriteAnimetion.Color(128, 128, 128) : new SpriteAnimetion.Color(32, 32, 32);
				m_nextpagebutton.m_object.color = m_nextpageFlag ? new SpriteAnimetion.Color(128, 128, 128) : new SpriteAnimetion.Color(32, 32, 32);
                m_prevpagebutton.draw();
                m_nextpagebutton.draw();
            }
            if (m_startWork == 0 && m_returnbutton != null)
            {
                m_returnbutton.draw();
            }
        }
        // The details and caution draw on top of the list from DETAILEDRAW upward.
        if (m_listWork >= (int)LISTWORK.LISTWORK_DETAILEDRAW)
        {
            if (m_detaileObj != null)
            {
                m_detaileObj.draw(0);
            }
            if (m_caution != null)
            {
                m_caution.draw();
            }
        }

        // Drawn last so the sort window sits above everything else.
        if (m_selectWindowObj != null) 
        {
            m_selectWindowObj.draw();
        }
    }

    /// <summary>
    /// Called by m_listFrame with the frame's input. A sort button opens a checkbox window preset
    /// to the current order. Otherwise the first released thumbnail opens that card's details. It
    /// always returns 0.
    /// </summary>
    public int listMain(IResInput m_input)
    {
        if (m_sortbutton1.isTouchUp(m_input) || m_sortbutton2.isTouchUp(m_input))
        {
            m_selectWindowObj = SelectWindowObject.createCheckBoxObject(m_sortNo, () =>
            {
                // The chosen order is saved immediately. SortManager then resorts and rebuilds the
                // thumbnails for the current page window.
                m_sortNo = (byte)m_selectWindowObj.m_index;
                LocalSaveData.charaListSortNo = m_sortNo;
                LocalSaveData.save_file();
                SortManager();
            }, m_sortname);
        }
        else
        {
            for (int i = 0; i < m_thumbnailObj.Count; i++)
            {
                if (m_thumbnailObj[i].isTouchUp(m_input))
                {
                    if (i >= m_charaList.Count())
                    {
                        break;
                    }
                    // リスト要素が確定して選択領域内だった場合、選択中のキャラ番号を保持する
                    m_listSelectNoNow = i + m_listStartNum;
                    if (m_startWork == (byte)START.START_FADE)
                    {
                        // タッチした部分のキャラクター詳細情報を開く
                        dni = 10;
                        // The top button is REMOVE when this card is already the operator and
                        // DECIDE otherwise. DECIDE shows a five-line warning, four lines red and
                        // the last black, and moves to state 20 to await yes or no. The last
                        // callback forces the details to close.
                        m_detaileObj = DetaileObject2.createObject(new Vector3(0, 0, -5.0f),
                                                                  DetaileObject2.START.SLIDE_RIGHT,
                                                                  DetaileObject2.DATATYPE.INDEX_CHARA,
                                                                  m_charaList[m_listSelectNoNow].getSeverItemID(),
                                                                  LocalSaveData.isOpratorCheck(m_charaList[m_listSelectNoNow].getSeverItemID())? DetaileObject2.UP_BUTTON.REMOVE : DetaileObject2.UP_BUTTON.DECIDE,
                                                                  DetaileObject2.CENTER_BUTTON.END,
                                                                  () =>
                                                                  {
                                                                      IResFontSystem.IResStringData[] messege = new IResFontSystem.IResStringData[5]
                                                                      {
                                                                        GameParameter.T("※※注意※※", 1.0f, Color.red),
			                                                            GameParameter.T("\nオペレータに設定したカードはロック登録され",1.0f,Color.red),
			                                                            GameParameter.T("\n売却・トレード・強化素材",1.0f,Color.red),
			                                                            GameParameter.T("\nで選択できなくなります。",1.0f,Color.red),
			                                                            GameParameter.T("\nオペレーターに設定しますがよろしいですか？",1.0f, Color.black)
                                                                      };
                                                                      setCaution(messege);
                                                                      dni = 20;
                                                                  },
                                                                  null,//ロック外し不可
                                                                  () =>
                                                                  {
                                                                      m_detaileObj.exitForcing();
                                                                  });
                        // 1 is LISTWORK_DETAILEDRAW, which hides the page buttons and turns on the
                        // details drawing.
                        m_listWork = 1;
                    }
                    break;
                }

            }
        }

		return 0;
    }

    /// <summary>
    /// Draws in the frame's coordinates. The title bar, guide and capital text shift by -scroll.x,
    /// so they move with a page slide.
    /// </summary>
    public void listDraw(IRes.Math.Vector3 scroll)
    {
        m_guideObj.draw(scroll.x);
        // タイトルバー
        m_listAnimObj[0].m_pos = new Vector3(0-scroll.x, 0+0, 0.0f);
        m_listAnimObj[0].Update();
        m_listAnimObj[0].Draw();

        m_listAnimObj[1].m_pos = new Vector3(0-scroll.x, 0+0, 0.0f);
        m_listAnimObj[1].Update();
        m_listAnimObj[1].Draw();

        // Each label is drawn twice: black 2 px right and down, then white, giving a drop shadow.
        IRes2DManager.drawText("所持CAPITAL：", 402 -scroll.x , 26 + 0, 0.0f, new Color(0, 0, 0), 12, 12, TextAnchor.MiddleLeft);
        IRes2DManager.drawText("所持CAPITAL：", 400 -scroll.x, 24 + 0, 0.0f, new Color(1, 1, 1), 12, 12, TextAnchor.MiddleLeft);
        IRes2DManager.drawText(GlobalDatas.m_userdata.m_capital.ToString(), 702 -scroll.x, 26 + 0, 0.0f, new Color(0, 0, 0), 12, 12, TextAnchor.MiddleRight);
        IRes2DManager.drawText(GlobalDatas.m_userdata.m_capital.ToString(), 700 -scroll.x, 24 + 0, 0.0f, new Color(1, 1, 1), 12, 12, TextAnchor.MiddleRight);

        IRes2DManager.drawText((m_charaList.Count) + "／" + GlobalDatas.m_userdata.m_char_storage, 272, m_listFrame.HeightMax - 100 + 21 + 0, 10.0f, new Color(0, 0, 0), 12, 12, TextAnchor.MiddleLeft);
        // The count turns red when the listed cards fill the storage capacity.
        IRes2DManager.drawText((m_charaList.Count) + "／" + GlobalDatas.m_userdata.m_char_storage, 270, m_listFrame.HeightMax - 100 + 19 + 0, 10.0f, m_charaList.Count == GlobalDatas.m_userdata.m_char_storage ? new Color(1, 0, 0) : new Color(1, 1, 1), 12, 12, TextAnchor.MiddleLeft);

        m_cord_anim.m_pos.Set(240, m_listFrame.HeightMax - 100, 10.0f);
        m_cord_anim.Update();
        m_cord_anim.Draw();

        m_sortbutton1.draw();
        m_sortbutton2.draw();

        // The font width is fitted so the sort name fits within 270 px at size 14. Both buttons
        // show the same label.
        float sortnamesaize = IRes2DManager.getStringSafeSize_Width(m_sortname[m_sortNo], 14.0f, 270.0f);
        IRes2DManager.drawText(m_sortname[m_sortNo], m_sortbutton1.Pos.x + 135, m_sortbutton1.Pos.y + 10, 0.0f, new Color(0, 0, 0), sortnamesaize, 14, TextAnchor.UpperCenter);
        IRes2DManager.drawText(m_sortname[m_sortNo], m_sortbutton2.Pos.x + 135, m_sortbutton2.Pos.y + 10, 0.0f, new Color(0, 0, 0), sortnamesaize, 14, TextAnchor.UpperCenter);

        ThumbnailObject.updateAnimetion();
        for (int i = 0; i < m_thumbnailObj.Count; i++)
        {
            // Skips thumbnails whose 100 px height falls outside the frame's visible range.
            if (!m_listFrame.drawScope(m_thumbnailObj[i].m_pos.y, m_thumbnailObj[i].m_pos.y + 100)) continue;
            m_thumbnailObj[i].draw();
            m_thumbnailObj[i].drawIcon();
        }

        // ページ描画
        m_page_anim.m_pos.Set(155, m_listFrame.HeightMax - 50, 0);
        m_page_anim.Update();
        m_page_anim.Draw();
        // The page label shows the current and total page, for example "2／3 ページ".
        IRes2DManager.drawText(m_pageNumNow + "／" + m_pageNumMax +" ページ", 155 + 156, m_listFrame.HeightMax - 50 + 16, 0, new Color(1, 1, 1), 10, 10, TextAnchor.MiddleCenter);

    }

    /// <summary>
    /// Yes clears the dialog and moves to 40 to send the lock request. No clears it and goes back
    /// to the details in state 10.
    /// </summary>
    public void setCaution(IResFontSystem.IResStringData[] message, string capital = "")
    {
        m_caution = CautionObject.createYesNoObject(
            () =>
            {
                dni = 40;
                m_caution = null;
            },
            () =>
            {
                dni = 10;
                m_caution = null;
            },
            message);
    }
    /// <summary>
    /// OK moves to the given state. The dialog object stays set, so it is still drawn.
    /// </summary>
    public void setCautionSingle(string message,int jump)
    {
        m_caution = CautionObject.createCheckBoxObject(
               message,
               "ＯＫ",
               () =>
               {
                   dni = jump;
               });
    }

    public override void restart()
    {
    }

    /// <summary>
    /// 終了処理
    /// </summary>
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

    // ソート情報更新
    public void SortManager()
    {
        // An empty list still runs pageReset, so placeholders and the page flags are built.
        if (m_charaList.Count == 0)
        {
            pageReset();
            return;
        }
        // The chosen key is applied first. SortIchioshi and then SortForce run after it on every
        // sort.
        switch (m_sortNo)
        {
            case (byte)SORT.UP_Level:
                SortObject.SortLv(m_charaList, (byte)1);
                break;
            case (byte)SORT.DOWN_Level:
                SortObject.SortLv(m_charaList, (byte)0);
                break;
            case (byte)SORT.UP_ATK:
                SortObject.SortAttack(m_charaList, (byte)1);
                break;
            case (byte)SORT.DOWN_ATK:
                SortObject.SortAttack(m_charaList, (byte)0);
                break;
            case (byte)SORT.UP_DEF:
                SortObject.SortDefense(m_charaList, (byte)1);
                break;
            case (byte)SORT.DOWN_DEF:
                SortObject.SortDefense(m_charaList, (byte)0);
                break;
            case (byte)SORT.UP_ABS:
                SortObject.SortAbs(m_charaList, (byte)1);
                break;
            case (byte)SORT.DOWN_ABS:
                SortObject.SortAbs(m_charaList, (byte)0);
                break;
            case (byte)SORT.UP_RARE:
                SortObject.SortRarity(m_charaList, (byte)1);
                break;
            case (byte)SORT.DOWN_RARE:
                SortObject.SortRarity(m_charaList, (byte)0);
                break;
            case (byte)SORT.UP_COST:
                SortObject.SortCost(m_charaList, (byte)1);
                break;
            case (byte)SORT.DOWN_COST:
                SortObject.SortCost(m_charaList, (byte)0);
                break;
            case 14:
                SortObject.SortArousal(m_charaList, 1);
                break;
            case 15:
                SortObject.SortArousal(m_charaList, 0);
                break;
        }
        SortObject.SortIchioshi(m_charaList, (byte)0);
        SortObject.SortForce(m_charaList, (byte)0, true);
        pageReset();
    }


    // ここから選択画面時
    public delegate void Callback(string id);
    /// <summary>
    /// Set through setCallBack. setCall passes it the selected card's server item id.
    /// </summary>
    public Callback m_callId = null;

    // 呼び出し側の処理（呼び出し側（SelectionResult)にコールバックを指定してもらう）
    public void setCallBack(Callback call)
    {
        m_callId = call;
    }

    // 選択されたキャラクタのIDを戻り値としてコールバック
    public void setCall()
    {
        if (m_callId != null)
        {
            m_callId(m_charaList[m_listSelectNoNow].getSeverItemID());
        }
    }

    /// <summary>
    /// Queues a one-shot translation that starts at (px, py, pz) and moves by (ex, ey, ez) over the
    /// given frame count. m_basePos receives the result, and linkUpdate applies the first value at
    /// once.
    /// </summary>
    private void setAnimetionObject_pos(float px, float py, float pz, int frame, float ex, float ey, float ez)
    {
        IResAnimetionObject temp_AnimObj = new IResAnimetionObject(new IRes.Math.Vector4(px, py, pz, 1), new IRes.Math.Vector4(0, 0, 0, 0), new IRes.Math.Vector4(1, 1, 1, 1), new IRes.Math.Vector4(0.5f, 0.5f, 0.5f, 1));
        temp_AnimObj.addTransAnim(new IResAnimetionObject.KeyState(frame, new IRes.Math.Vector4(ex, ey, ez, 0)));
        temp_AnimObj.m_linkObject = m_basePos;
        temp_AnimObj.isLoop = false;
        m_animManager.addObject(new IResAnimObjManager.ListObject(temp_AnimObj, true));
        m_animManager.linkUpdate();
    }

    /// <summary>
    /// Past the last page it clamps and returns false without sliding. Otherwise the window
    /// advances 50 cards (page 1 → 2 moves the start from 0 to 50) and a leftward slide starts.
    /// </summary>
    public bool nextPage()
    {
        m_pageNumNow++;
        if (m_pageNumNow > m_pageNumMax)
        {
            m_pageNumNow = m_pageNumMax;
            return false;
        }
        m_listStartNumPrev = m_listStartNum;
        m_listStartNum += ListViweMax;

        m_sideSlideFlag = true;
        m_sideSlideMode = 0;
        return true;
    }

    /// <summary>
    /// The mirror of nextPage. It refuses before page 1, and otherwise moves the window back 50 and
    /// starts a rightward slide.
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

    // ページ切り替え処理
    private void sideSlideFunc()
    {
        // Mode 0 pushes scroll.x toward 680 by a third of the remaining distance, at least 5 px.
        // From 0 the steps are 226, 151, 101 and so on. Once past 680 the new page is built and
        // placed at -680, so it enters from the other side.
        if (m_sideSlideMode == 0)
        {
            float distB = 680.0f;
            float distC = (distB - m_listFrame.m_scroll.x);
            if (distC >= 0)
            {
                int posB = (int)(distC / 3);
                if (posB < 5)
                {
                    posB = 5;
                }
                m_listFrame.m_scroll.x += posB;
                m_listFrame.m_scroll.set(m_listFrame.m_scroll.x, m_listFrame.m_scroll.y, 0.0f);
            }
            else
            {
                deleteTextrue();
                pageReset();
                m_listFrame.m_scroll.set(-distB, 0.0f, 0.0f);
                m_sideSlideMode = 2;
            }
        }
        // The mirror of mode 0 for prevPage. The new page starts at +680.
        if (m_sideSlideMode == 1)
        {
            float distB = 680.0f;
            float distC = (distB + m_listFrame.m_scroll.x);
            if (distC >= 0)
            {
                int posB = (int)(distC / 3);
                if (posB < 5)
                {
                    posB = 5;
                }
                m_listFrame.m_scroll.x -= posB;
                m_listFrame.m_scroll.set(m_listFrame.m_scroll.x, m_listFrame.m_scroll.y, 0.0f);
            }
            else
            {
                deleteTextrue();
                pageReset();
                m_listFrame.m_scroll.set(distB, 0.0f, 0.0f);
                m_sideSlideMode = 2;
            }
        }
        // Mode 2 can start in the same frame as the switch above. It eases scroll.x back to 0 from
        // either side, a third per frame with at least 5 px, and then ends the slide and clears
        // the drag state.
        if (m_sideSlideMode == 2)
        {
            float posD = m_listFrame.m_scroll.x;
            if (posD < 0)
            {
                int posB = (int)(-posD / 3);
                if (posB < 5)
                {
                    posB = 5;
                }
                m_listFrame.m_scroll.x += posB;
                if (m_listFrame.m_scroll.x < 0)
                {
                    m_listFrame.m_scroll.set(m_listFrame.m_scroll.x, m_listFrame.m_scroll.y, 0.0f);
                }
                else
                {
                    m_listFrame.m_scroll.set(0, m_listFrame.m_scroll.y, 0.0f);
                    m_sideSlideFlag = false;
                    m_sideStartPosX = 0;
                    m_keepInputPos = new Vector2(0, 0);
                    m_movemode = 0;
                }
            }
            else if (posD >= 0)
            {
                int posB = (int)(posD / 3);
                if (posB < 5)
                {
                    posB = 5;
                }
                m_listFrame.m_scroll.x -= posB;
                if (m_listFrame.m_scroll.x > 0)
                {
                    m_listFrame.m_scroll.set(m_listFrame.m_scroll.x, m_listFrame.m_scroll.y, 0.0f);
                }
                else
                {
                    m_listFrame.m_scroll.set(0, m_listFrame.m_scroll.y, 0.0f);
                    m_sideSlideFlag = false;
                    m_sideStartPosX = 0;
                    m_keepInputPos = new Vector2(0, 0);
                    m_movemode = 0;
                }
            }
        }
    }
    
    /// <summary>
    /// While dragging, scroll.x follows the finger's horizontal movement and the method returns
    /// true. On release the total drag decides the page change. It returns false on release and
    /// when no drag is active.
    /// </summary>
    public bool touchSlideFonc()
    {
        if (m_movemode == 1)
        {
            if (m_input.getState() == IResInput.InputTouchState.INPUT_STATE_MOVE)
            {
                float posA = m_keepInputPos.x - m_input.m_touchPos.x;
                float outPosX = m_listFrame.m_scroll.x + posA;
                float outPosY = m_listFrame.m_scroll.y;
                m_listFrame.m_scroll.set(outPosX, outPosY, 0.0f);
                m_keepInputPos = m_input.m_touchPos;
                return true;
            }
            else if (m_input.getState() == IResInput.InputTouchState.INPUT_STATE_UP)
            {
                // The total drag is start minus last x. A start at 500 released at 250 gives 250,
                // which is 200 or more and so goes to the next page. A short drag, or a page
                // change that is refused, eases the scroll back with mode 2.
                m_sideStartPosX = m_sideStartPosX - m_keepInputPos.x;
                if (m_sideStartPosX >= 200)
                {
                    if (!nextPage())
                    {
                        m_sideSlideMode = 2;
                        m_sideSlideFlag = true;
                    }
                }
                else if (m_sideStartPosX <= -200)
                {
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
        }
        return false;
    }

    //ネットワーク確認
    public void lock_Communicate()
    {
        // A ticket fetch runs before the lock request, and a ticket failure returns to the
        // details. The second request is not built here: a successful lock moves to state 50.
        m_manager.connectStart(
        new NetworkThreadObject[] {
                LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_CHARALIST, () => { dni = 10; }, false),
                createLockThread(NetworkSetting.IS_DUMMY_CONNECT_CHARALIST),
        });
    }

    //ロック登録通信
    private NetworkThreadObject createLockThread(bool dummy = true)
    {
        // Parallel lists with one entry per card changed: the item id, the character id and the
        // new lock flag.
        List<string> itemids = new List<string>() { };
        List<System.Int64> appliids = new List<System.Int64>() { };
        List<byte> lock_flags = new List<byte>() { };

        //選択したキャラクター
        itemids.Add(m_charaList[m_listSelectNoNow].getSeverItemID().ToString());
        appliids.Add(m_charaList[m_listSelectNoNow].getID());
        lock_flags.Add(1);

        //オペレータが設定されていればロック解除
        if (GlobalDatas.m_userdata.searchItemIDCharaSaveData(LocalSaveData.operator_itemid) != null)
        {
            itemids.Add(LocalSaveData.operator_itemid.ToString());
            CharaObject prevObj = CharaObject.createObject(LocalSaveData.operator_itemid);
            appliids.Add(prevObj.getID());
            lock_flags.Add(0);
        }

        // The request is built inside the lambda when it is sent, so getTicketID reads the ticket
        // fetched by the preceding thread.
        return new NetworkThreadObject(
           () =>
           {
               return new PrilaLio.GameConnectProt.save_character_lock_flag_Q()
               {
                   user_id = (int)GlobalDatas.m_userdata.m_userID,                //ユーザーID
                   ticket_id = LocalSaveData.getTicketID(),                       //ティケットID
                   num	= (byte)itemids.Count,                                           //変更数
                   user_item_id_array = itemids.ToArray(),
                   appli_item_id_array = appliids.ToArray(),
                   flag_array = lock_flags.ToArray(),     //ロック更新値（1；ロック）
               };
           },
           m_manager.createSuccessCall(
               r =>
               {
                   // On a null or unsuccessful reply the screen returns to the details (10) and the
                   // ticket is kept; only a success moves on to the operator request in state 50.
                   if (r == null)
                   {
                       dni = 10;
                       return;
                   }
                   PrilaLio.GameConnectProt.save_character_lock_flag_R conection = (PrilaLio.GameConnectProt.save_character_lock_flag_R)r;
                   if (conection.success != 1)
                   {
                       dni = 10;
                       return;
                   }
                   LocalSaveData.deleteTicketID();
                   // State 50 starts the operator request on the next mainFunc call.
                   dni = 50;
               }),
               m_manager.createErrorCall(() => { dni = 10; }),
           dummy, 200
           );
    }

    //オペレーター登録通信
    public void OperatorSetting()
    {
        m_manager.connectStart(
        new NetworkThreadObject[] {
                LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_CHARALIST, () => { dni = 10; },false),
                createLoadOperatorDataThread(NetworkSetting.IS_DUMMY_CONNECT_CHARALIST),
        });
    }

    //オペレーター設定通信
    private NetworkThreadObject createLoadOperatorDataThread(bool dummy = true)
    {
        // The ids are read when the thread is created, before the ticket is fetched. The ticket
        // itself is read only when the request is built.
        int id = (byte)DataBaseOperator.getOperatorid_IN_charaid(m_charaList[m_listSelectNoNow].getID());
        string itemid = m_charaList[m_listSelectNoNow].getSeverItemID();
        return new NetworkThreadObject(
          () =>
          {
              return new PrilaLio.GameConnectProt.set_operator_id_Q()
              {
                  user_id = (int)GlobalDatas.m_userdata.m_userID,
                  ticket_id = LocalSaveData.getTicketID(),
                  operator_id = id,
                  operator_item_id = itemid,
              };
          },
          m_manager.createSuccessCall(
              r =>
              {
                  if (r == null)
                  {
                      dni = 10;
                      return;
                  }
                  PrilaLio.GameConnectProt.set_operator_id_R conection = (PrilaLio.GameConnectProt.set_operator_id_R)r;
                  // The ticket is discarded after any non-null reply, and state 21 applies the
                  // change locally.
                  LocalSaveData.deleteTicketID();
                  dni = 21;    // 設定成立
              }),
              m_manager.createErrorCall(() => { dni = 10; }),
          dummy, 200
          );
    }


} // end of class SecretOperatorList
