using System;
using System.Collections.Generic;

class TutorialDevelopWindow03 : DevelopWindow
{
    private TutorialNaviObject m_naviObj;
    private FingerAnimObject m_finger;

    private bool m_anim_end = false;

    private byte m_active_no = 6;
    
    public TutorialDevelopWindow03(MenuScene manager) : base(manager)
    {
    }

    public override NetworkThreadObject[] startConnect()
    {
        return new NetworkThreadObject[]{
            LocalSaveData.createGetTicketThread(m_manager,NetworkSetting.IS_DUMMY_CONNECT_TITLE,null, false, String.Empty),
            TutorialMenuScene.createNextTutorialThread(m_manager,22,NetworkSetting.IS_DUMMY_CONNECT_TITLE)
        };
    }
    
    public override bool isDrawGuide()
    {
        return false;
    }
    
    public override void init()
    {
        restart();

        //------

        m_back_obj = new SpriteAnimeObject();
        m_back_obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
        m_back_obj.ChangeSeq(1);
        m_back_obj.m_pos = new UnityEngine.Vector3(0, 0, 0);

        //-----

        SpriteAnimeObject main_title = new SpriteAnimeObject();
        main_title.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
        main_title.ChangeSeq(3);

        for (int s = 0; s < 6; s++) {
            SpriteAnimeObject anim = new SpriteAnimeObject();
            int no = 0;
            if (s == 0) {
                anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
                anim.ChangeSeq(8);
                no = 8;
            } else if (s == 1) {
                anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
                anim.ChangeSeq(9);
                no = 9;
            } else if (s == 2) {
                anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
                anim.ChangeSeq(10);
                no = 10;
            } else if (s == 3) {
                anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
                anim.ChangeSeq(11);
                no = 11;
            } else if (s == 4) {
                anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
                anim.ChangeSeq(12);
                no = 12;
            }
            else if (s == 5)
            {
                anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
                anim.ChangeSeq(17);
                no = 17;
            }

            m_buttonObjects[s] = new IResTouchButton();
            m_buttonObjects[s].setSpriteAnime(anim, 0, 0, false, false);
            m_buttonObjects[s].Width = 250;
            m_buttonObjects[s].Height = 57;
            m_buttonObjects[s].onTouchIndex = m_buttonObjects[s].noTouchIndex = (short)no;

            m_buttonObjects[s].Pos = m_poss[s];
            m_buttonObjects[s].m_touchSe = 4;
        }

        //------

        SpriteAnimeObject roulette_button = new SpriteAnimeObject();
        roulette_button.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
        roulette_button.ChangeSeq(4);

        m_buttonObjects[6] = new IResTouchButton();
        m_buttonObjects[6].setSpriteAnime(roulette_button, 0, 0, false, false);
        m_buttonObjects[6].Text = Texts[6];
        m_buttonObjects[6].Width = 80;
        m_buttonObjects[6].Height = 80;
        m_buttonObjects[6].noTouchIndex = 4;
        m_buttonObjects[6].onTouchIndex = 5;
        m_buttonObjects[6].Pos = m_poss[6];
        m_buttonObjects[6].m_touchSe = 3;

#if true
        //------
        SpriteAnimeObject roulette_button2 = new SpriteAnimeObject();
        m_devleop.Width = 80;
        m_devleop.Height = 80;
        m_devleop.Pos.Set(625, 260, 0);
        roulette_button2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/main.bytes");
        roulette_button2.ChangeSeq(10);
        m_devleop.setSpriteAnime(roulette_button2, 0, 0, false, false);
        m_devleop.onTouchIndex = 10;
        m_devleop.noTouchIndex = 11;
        m_devleop.m_touchSe = 4;

        //------
        SpriteAnimeObject roulette_button3 = new SpriteAnimeObject();
        m_box.Width = 80;
        m_box.Height = 80;
        m_box.Pos.Set(625, 155, 0);
        roulette_button3.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
        roulette_button3.ChangeSeq(30);
        m_box.setSpriteAnime(roulette_button3, 0, 0, false, false);
        m_box.onTouchIndex = 31;
        m_box.noTouchIndex = 30;
        m_box.m_touchSe = 4;
        cpy = 0;
        //------
        SpriteAnimeObject roulette_button4 = new SpriteAnimeObject();
        m_list.Width = 80;
        m_list.Height = 80;
        m_list.Pos.Set(625, 55, 0);
        roulette_button4.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
        roulette_button4.ChangeSeq(58);
        m_list.setSpriteAnime(roulette_button4, 0, 0, false, false);
        m_list.onTouchIndex = 59;
        m_list.noTouchIndex = 58;
        m_list.m_touchSe = 4;
#endif

        //-----

        m_naviObj = new TutorialNaviObject(0, new List<List<IResFontSystem.IResStringData>>()
        {
            new List<IResFontSystem.IResStringData>()
            {
                IResFontSystem.IResStringData.createObject("",1,UnityEngine.Color.white)
            }
        },false, false);

    }

    public override void main(IResInput input)
    {
        if (m_naviObj != null)
        {
            m_naviObj.main(input);
            if (m_naviObj.getEndCheck()) {
                m_naviObj = null;

                //---------
                m_finger = new FingerAnimObject(665, 400, 315);
            }
            return;
        }

        if (m_finger != null) {
            m_finger.main();
        }

        if (!m_anim_end && m_buttonObjects[m_active_no].isTouchUp(input)) {
            m_manager.clearAddScene(new TutorialTopWindowEnd(m_manager, 0));
        }
    }

    public override void draw()
    {
        base.draw();

        if (m_naviObj != null)
        {
            m_naviObj.draw();
        }

        if (m_finger != null) {
            m_finger.draw();
        }
    }
}
