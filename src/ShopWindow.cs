/*
 * Shop menu sub-scene with four touch buttons: buy GP, buy items, exchange and return. A tap
 * stores the chosen index in m_nextIndex and, except for Return, starts a press animation. main
 * holds off all input until that animation ends, then the next callMain acts on the stored index
 * by pushing a PointWindow or WebMenu onto the MenuScene or popping back. The back key selects
 * Return the same way. init must run before draw, since it creates the buttons that drawing uses.
 */
using System;
using IRes;
using IRes.Math;
using ZenleVo;
using UnityEngine;
using Vector3 = IRes.Math.Vector3;
using Vector4 = IRes.Math.Vector4;
class ShopWindow : MenuScene.MenuSubScene
{
    /// <summary>
    /// Button indexes; the order matches Texts and m_poss, and Max is the button count.
    /// </summary>
    public enum ListTopTable
    {
        BuyMoney,
        BuyItem,
        Exchange,
        Return,
        Max,
    }

    protected IResTouchButton[] m_buttonObjects   = new IResTouchButton[(int)ListTopTable.Max];
    public string[]       Texts = { "GP購入", "アイテム購入", "交換所", "戻る" };

    private SpriteAnimeObject[] m_titleAnimObj = new SpriteAnimeObject[] { new SpriteAnimeObject(), new SpriteAnimeObject() };

    private MenuScene m_manager;
    private SpriteAnimeObject m_touch_button_anim;

    //★シーン終了に使用した次シーンのIndex
    public int m_nextIndex = -1;

    /// <summary>
    /// Button positions by index; the fourth, for Return, sits apart from the three stacked above
    /// it.
    /// </summary>
    public UnityEngine.Vector3[] m_poss = new UnityEngine.Vector3[] { new UnityEngine.Vector3(80, 85, 0), new UnityEngine.Vector3(80, 205, 0), new UnityEngine.Vector3(80, 325, 0), new UnityEngine.Vector3(625, 360, 0) };

    public ShopWindow( MenuScene scene )
    {
        m_manager = scene;
    }

    public override void    init()
    {
        // Sets the MenuScene help text and resets cpy before the buttons are built.
        restart();

     // デフォルト設定
        for( int i = 0; i < (int)ListTopTable.Max; ++i )
        {
            m_buttonObjects[ i ]                = new IResTouchButton();
            m_buttonObjects[ i ].Text           = Texts[ i ];
            m_buttonObjects[ i ].Width          = 460;
            m_buttonObjects[ i ].Height         = 88;
            m_buttonObjects[ i ].Pos            = m_poss[i];
            // Default touch sound; Return overrides it below.
            m_buttonObjects[ i ].m_touchSe      = 4;
        }

        SpriteAnimeObject buyMoney = new SpriteAnimeObject();
        buyMoney.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/shop.bytes");
        buyMoney.ChangeSeq(0);
        m_buttonObjects[(int)ListTopTable.BuyMoney].setSpriteAnime(buyMoney, 0, 0, false, false);
        // Both touch indexes equal the drawn sequence, so this button looks the same pressed or
        // not.
        m_buttonObjects[(int)ListTopTable.BuyMoney].noTouchIndex = m_buttonObjects[(int)ListTopTable.BuyMoney].onTouchIndex = (short)(0);

        SpriteAnimeObject buyItem = new SpriteAnimeObject();
        buyItem.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/shop.bytes");
        buyItem.ChangeSeq(1);
        m_buttonObjects[(int)ListTopTable.BuyItem].setSpriteAnime(buyItem, 0, 0, false, false);
        m_buttonObjects[(int)ListTopTable.BuyItem].noTouchIndex = m_buttonObjects[(int)ListTopTable.BuyItem].onTouchIndex = (short)(1);

        SpriteAnimeObject exchange = new SpriteAnimeObject();
        exchange.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/shop.bytes");
        exchange.ChangeSeq(11);
        m_buttonObjects[(int)ListTopTable.Exchange].setSpriteAnime(exchange, 0, 0, false, false);
        // Exchange draws sequence 11, and its touch indexes are 11.
        m_buttonObjects[(int)ListTopTable.Exchange].noTouchIndex = m_buttonObjects[(int)ListTopTable.Exchange].onTouchIndex = (short)(11);

        SpriteAnimeObject stage = new SpriteAnimeObject();
        stage.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
        stage.ChangeSeq(4);
        m_buttonObjects[(int)ListTopTable.Return].setSpriteAnime(stage, 0, 0, false, false);
        // Return is shrunk to 80x80 and, unlike the others, switches from frame 4 to 5 when
        // touched.
        m_buttonObjects[(int)ListTopTable.Return].Width = 80;
        m_buttonObjects[(int)ListTopTable.Return].Height = 80;
        m_buttonObjects[(int)ListTopTable.Return].noTouchIndex = 4;
        m_buttonObjects[(int)ListTopTable.Return].onTouchIndex = 5;
        m_buttonObjects[(int)ListTopTable.Return].m_touchSe = 3;

        // Two title layers from the same file, sequences 0 and 55, both advanced and drawn every
        // frame.
        m_titleAnimObj[0] = new SpriteAnimeObject();
        m_titleAnimObj[0].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
        m_titleAnimObj[0].ChangeSeq(0);
        m_titleAnimObj[0].m_scale = new UnityEngine.Vector3(1f, 1f, 1f);
        m_titleAnimObj[0].m_pos = new UnityEngine.Vector3(0, 0, 0);
        m_titleAnimObj[0].Update();

        m_titleAnimObj[1] = new SpriteAnimeObject();
        m_titleAnimObj[1].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
        m_titleAnimObj[1].ChangeSeq(55);
        m_titleAnimObj[1].m_scale = new UnityEngine.Vector3(1f, 1f, 1f);
        m_titleAnimObj[1].m_pos = new UnityEngine.Vector3(0, 0, 0);
        m_titleAnimObj[1].Update();

        cpy = 0;
    }

    public override void restart()
    {
        m_manager.test = "アイテムを購入するには、ＧＰが必要になります。";
        cpy = 0;
    }

    public override void    main(IResInput input)
    {
        if ( m_touch_button_anim != null)
        {
            // While the press animation plays, main swallows all input; once it ends the field is
            // cleared and the following frame reaches callMain.
            if (m_touch_button_anim.isEnd())
            {
                m_touch_button_anim = null;
            }
            return;
        }

        callMain(input);
    }

    public int  callMain(IResInput input)
    {

        // Acts on a choice made on an earlier frame, after any press animation has finished;
        // resetting to -1 makes each choice act only once.
        if (m_nextIndex != -1)
        {
            switch (m_nextIndex)
            {
                case (int)ListTopTable.BuyMoney:    m_manager.addSubScene(new PointWindow(m_manager));      break;
                case (int)ListTopTable.BuyItem:
                    m_manager.addSubScene( new WebMenu( false, m_manager, NetworkConnectList.SHOP ) );
                    break;
                case (int)ListTopTable.Exchange:
                    m_manager.addSubScene( new WebMenu( false, m_manager, NetworkConnectList.EXCHANGE ) );
                    break;
                // Return has no press animation, so it is acted on the frame after the tap or back
                // key.
                case (int)ListTopTable.Return:      m_manager.popScene(1);      break;
            }
            m_nextIndex = -1;
        }

        // The back key selects Return and skips touch handling for this frame.
        if ( input.isBackKey() == true )
        {
            m_nextIndex = (int)ListTopTable.Return;
            return 0;
        }

        if ( input.isTouch( 0 ) )
        {
            for( int i = 0; i < (int)ListTopTable.Max; ++i )
            {
                if ( i == (int)ListTopTable.BuyMoney || i == (int)ListTopTable.BuyItem || i == (int)ListTopTable.Exchange || i == (int)ListTopTable.Return )
                {
                    // The first button released under the touch wins; the break stops further
                    // checks.
                    if( m_buttonObjects[ i ].isTouchUp( input ) )
                    {
                        m_nextIndex = i;

                        if (i != (int)ListTopTable.Return)
                        {
                            m_touch_button_anim = new SpriteAnimeObject();
                            m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/shop.bytes");
                            m_touch_button_anim.ChangeSeq(9);
                            // Placed at the touched button with z -10 so it draws in front of it.
                            m_touch_button_anim.m_pos.Set(m_buttonObjects[i].Pos.x, m_buttonObjects[i].Pos.y, -10);

                        }
                        break;
                    }
                }
            }
        }
        return 0;
    }

    public override void    fiexdMain()
    {
    }

    public override void    draw()
    {
        drawMain( new Vector3( 0, 0, 0) );
    }
    public void drawMain(Vector3 scroll)
    {
        // Background is drawn first, then buttons, titles, and the press animation last so it lies
        // on top.
        IRes2DManager.drawSprite( GameResourcesRoot.TEXTURE_PATH + "bg/bg_etc.png",
            0, 0, 720, 480,
            10, Matrix44.createTranslate( 0, 0, 0 ),
            0.5F, 0.5F, 0.5F, 1, 0, 0, 1, 1, false, false);

        for (int i = 0; i < (int)ListTopTable.Max; ++i)
        {
            m_buttonObjects[i].draw();
        }

        if (m_titleAnimObj[0] != null)
        {
            // Title animations are advanced here in draw, not in main.
            m_titleAnimObj[0].Update();
            m_titleAnimObj[0].Draw();
        }
        if (m_titleAnimObj[1] != null)
        {
            m_titleAnimObj[1].Update();
            m_titleAnimObj[1].Draw();
        }

        if (m_touch_button_anim != null)
        {
            m_touch_button_anim.Update();
            m_touch_button_anim.Draw();
        }
    }
    public override void    exit()
    {
    }
}
