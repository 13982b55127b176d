/*
 * Shows a pop-up that lets the player pick a home base background from those their colony level
 * has unlocked, and applies the choice on the server. _init builds the frame sprites, a confirm
 * button at buttons[0] and, through pageReset, one list button per unlocked base, so buttons[i]
 * stands for m_homebaseList[i - 1]. list_callMain turns a press and release on the same list
 * button into m_index, and list_drawMain marks the saved base and the current pick. _main runs
 * onclick once the confirm button's effect animation ends, and onclick asks for confirmation,
 * saves locally and sends the change, after which a successful reply closes the pop-up.
 */
using System;
using System.Collections.Generic;
using IRes;
using UnityEngine;

public class HomebasePopUP : GGeneObjectInterface
{
    /// <summary>
    /// Owns the slide-in frame; the lists below are handed to it in _init and then read back
    /// through popup.buttons and popup.sprites by index.
    /// </summary>
    private GGenePopObject popup;
    private List<GGenePopObject.PopupButton> ButtonObj;
    private List<GGenePopObject.PopupSprite> SpriteObj;
    private List<GGenePopObject.PopTextInf> TextObj;
    private GGenePopObject.PopTextInf temptextinf;
    private SpriteAnimeObject buttoneffect;
    private SpriteAnimeObject tempsb = new SpriteAnimeObject();
    private GGenePopObject.PopupSprite temppopupsprite = new GGenePopObject.PopupSprite();
    private GGenePopObject.PopupButton tempbutton = new GGenePopObject.PopupButton();
    /// <summary>
    /// Both are set when the confirm button is released; button_kettei_flage makes _main poll the
    /// effect for its end, and waitanime stops a second release from restarting the effect
    /// meanwhile.
    /// </summary>
    private bool button_kettei_flage;
    private bool waitanime;
    bool m_connect;
    /// <summary>
    /// Index into popup.buttons of the picked list entry; 0 means nothing is picked, since
    /// buttons[0] is the confirm button.
    /// </summary>
    int m_index;
    /// <summary>
    /// Button pressed but not yet released, where 0 again means none; it only becomes m_index if
    /// the release lands on the same button.
    /// </summary>
    int temp_index;
    bool istouching;
    // リスト用スクロール位置
    float temp_scrol_y;

    /// <summary>
    /// Unlocked bases in the order of their database entries; position k here matches
    /// popup.buttons[k + 1].
    /// </summary>
    List<HomebaseData> m_homebaseList = new List<HomebaseData>();
    /// <summary>
    /// Position in m_homebaseList of the base currently saved, or -1 when the saved id is not in
    /// the list.
    /// </summary>
    int m_configureIndex = -1;

    private static MenuScene.addCallback cke;

    string extratext = string.Empty;

    // 拠点ID保持用
    struct HomebaseData
    {
        public short m_id;
        public string m_name;
        
        public HomebaseData(short id, string name)
        {
            m_id = id;
            m_name = name;
        }
    }

    public HomebasePopUP()
    {


    }

    public override void _init()
    {
        popup = GGenePopObject.createObject(GGenePopObject.SLIDETYPE.RtoL, GGenePopObject.SLIDETYPE.LtoR, 1.5f, null, null, null, null, null);
        ButtonObj = new List<GGenePopObject.PopupButton>();
        SpriteObj = new List<GGenePopObject.PopupSprite>();
        TextObj = new List<GGenePopObject.PopTextInf>();
        

        tempsb = new SpriteAnimeObject();
        tempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "kyotensel2.bytes");
        tempsb.ChangeSeq(0);
        tempsb.m_scale = new Vector3(1f, 1f, 1f);
        tempsb.m_pos = new Vector3(0f, 0f, 0f);
        temppopupsprite = new GGenePopObject.PopupSprite();
        temppopupsprite.sprites = tempsb;
        temppopupsprite.isInForm = false;
        SpriteObj.Add(temppopupsprite);

        tempsb = new SpriteAnimeObject();
        tempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "kyotensel2.bytes");
        tempsb.ChangeSeq(1);
        tempsb.m_scale = new Vector3(1f, 1f, 1f);
        tempsb.m_pos = new Vector3(40f, 50f, 0f);
        temppopupsprite = new GGenePopObject.PopupSprite();
        temppopupsprite.sprites = tempsb;
        temppopupsprite.isInForm = false;
        SpriteObj.Add(temppopupsprite);

        // Sprite 2 marks the saved base; list_drawMain moves it beside that entry's button every
        // frame, so no position is set here.
        tempsb = new SpriteAnimeObject();
        tempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "kyotensel2.bytes");
        tempsb.ChangeSeq(7);
        tempsb.m_scale = new Vector3(1f, 1f, 1f);
        temppopupsprite = new GGenePopObject.PopupSprite();
        temppopupsprite.sprites = tempsb;
        temppopupsprite.isInForm = true;
        SpriteObj.Add(temppopupsprite);

        // Sprite 3 highlights the picked entry and is likewise placed during list drawing.
        tempsb = new SpriteAnimeObject();
        tempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "kyotensel2.bytes");
        tempsb.ChangeSeq(6);
        tempsb.m_scale = new Vector3(1f, 1f, 1f);
        temppopupsprite = new GGenePopObject.PopupSprite();
        temppopupsprite.sprites = tempsb;
        temppopupsprite.isInForm = true;
        SpriteObj.Add(temppopupsprite);

        // The confirm button is added before pageReset runs so that it sits at buttons[0], with
        // the list buttons following it.
        tempsb = new SpriteAnimeObject();
        tempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "kyotensel2.bytes");
        tempsb.m_scale = new Vector3(1f, 1f, 1f);
        tempsb.ChangeSeq(4);
        tempbutton = new GGenePopObject.PopupButton();
        tempbutton.button.setSpriteAnime(tempsb, 0, 0, false, false);
        tempbutton.button.Width = 90f;
        tempbutton.button.Height = 40f;
        tempbutton.button.Pos = new Vector3(580f, 388f, 0f);
        tempbutton.button.noTouchIndex = 4;
        tempbutton.button.onTouchIndex = 4;
        tempbutton.button.m_touchSe = 4;
        tempbutton.isInForm = false;
        ButtonObj.Add(tempbutton);

        // Database entry 0 is skipped: i runs from 0 to InfoNum() - 2 and reads entry i + 1,
        // keeping entries whose required level the colony level reaches. With InfoNum() of 4 and
        // levels 1, 3 and 5 for entries 1 to 3, a colony level of 3 lists entries 1 and 2.
        for (int i = 0; i < DataBaseHomeBase.InfoNum() - 1; i++) {
            if (GlobalDatas.m_userdata.m_colonyLevel >= DataBaseHomeBase.getInfo(i + 1).Lv) {
                DataBaseHomeBase.HomeBaseInfo info = DataBaseHomeBase.getInfo(i + 1);
                HomebaseData data = new HomebaseData(info.ID, info.Name);
                m_homebaseList.Add(data);
            }
        }

        // The last matching position wins; with no match m_configureIndex stays -1 and no
        // saved-base marker is drawn.
        int id = LocalSaveData.getHomebase();
        for (int i = 0; i < m_homebaseList.Count; i++) {
            if (m_homebaseList[i].m_id == id) {
                m_configureIndex = i;
            }
        }

        // The list frame calls list_callMain for input and list_drawMain for drawing, showing the
        // list in a 640 by 280 area with a vertical scroll bar.
        popup.m_listFrame = new IResWindowFrame();
        popup.m_listFrame.addObject(new IResCallBackObject(list_callMain, list_drawMain));

        popup.m_listFrame.m_pos = new IRes.Math.Vector3(40f, 100f, 0f);
        popup.m_listFrame.WidthMax = 640f;
        popup.m_listFrame.Width = 640f;
        popup.m_listFrame.HeightMax = 280f;
        popup.m_listFrame.Height = 280f;
        popup.m_listFrame.drawScrollBerWidth = false;
        popup.m_listFrame.drawScrollBerHeight = true;
        popup.m_listFrame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0f);

        // Must come after the list frame is created, because pageReset writes its HeightMax.
        pageReset();

        popup.sprites = SpriteObj;
        popup.buttons = ButtonObj;
        popup.texts = TextObj;

        popup.init();
    }

    public override void _main(IResInput input)
    {
        // The effect only advances in draw, so this waits across frames until it finishes; onclick
        // then runs once and popup.main is skipped for that frame.
        if (button_kettei_flage)
        {
            if (buttoneffect.isEnd())
            {
                button_kettei_flage = false;
                waitanime = false;
                buttoneffect = null;
                onclick();
                return;
            }
        }
        // Only a release on the confirm button counts, and only while no earlier effect is still
        // playing.
        if (popup.buttons[0].button.isTouchUp(input) && !waitanime)
        {
            button_kettei_flage = true;
            waitanime = true;
            buttoneffect = new SpriteAnimeObject();
            buttoneffect.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "kyotensel2.bytes");
            buttoneffect.ChangeSeq(5);
            buttoneffect.m_speed = GameParameter.button_effect_speed;
            buttoneffect.m_pos = popup.buttons[0].button.Pos;
            buttoneffect.m_scale = new Vector3(1f, 1f, 1f);
            buttoneffect.Update();
        }
        popup.main(input);
    }

    public void pageReset()
    {
        for (int i = 0; i < m_homebaseList.Count; i++) {
            tempsb = new SpriteAnimeObject();
            tempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "kyotensel2.bytes");
            // Each base's button art is the animation sequence at its id plus 7, used for both the
            // touched and untouched states.
            tempsb.ChangeSeq((short)(m_homebaseList[i].m_id + 7));
            tempbutton = new GGenePopObject.PopupButton();
            tempbutton.button.setSpriteAnime(tempsb, 0, 0, false, false);
            tempbutton.button.noTouchIndex = tempbutton.button.onTouchIndex = (short)(m_homebaseList[i].m_id + 7);
            tempbutton.button.Width = 310f;
            tempbutton.button.Height = 70f;
            // Two columns 320 apart and rows 80 apart: i = 0 goes to (5, 10), i = 1 to (325, 10),
            // i = 2 to (5, 90).
            tempbutton.button.Pos = new Vector3((i % 2 == 0) ? 5 : 325, 10f + (int)Math.Floor(i / 2d) * 80f, 0f);
            tempbutton.button.m_touchSe = 1;
            tempbutton.isInForm = true;
            ButtonObj.Add(tempbutton);
        }
        // The scrollable height covers every row: 5 bases give Ceiling(2.5) = 3 rows, so 240.
        popup.m_listFrame.HeightMax = (int)(Math.Ceiling(m_homebaseList.Count / 2d) * 80f);
    }

    public override void draw()
    {
        popup.draw();

        // Drawn over the pop-up; the Update here is what moves the animation toward the end that
        // _main polls.
        if (buttoneffect != null)
        {
            buttoneffect.Update();
            buttoneffect.Draw();
        }
    }

    public override void _startAnimeStartFunc()
    {
        popup.startPopUP();
        base._startAnimeStartFunc();
    }

    public override void _returnAnimeStartFunc()
    {
        // The return-animation end is reported only once the pop-up's slide-out finishes.
        popup.setEndMode(delegate()
        {
            this._returnAnimeEndFunc();
        });
        base._returnAnimeStartFunc();
    }

    public override void _addSceneAnimeStartFunc()
    {
        // No end callback is passed here, so this path does not run _returnAnimeEndFunc.
        popup.setEndMode(null);
        base._addSceneAnimeStartFunc();
    }

    public override bool _isInOutAnimetionEnd()
    {
        return popup.isInOutEnd();
    }

    public override string getGuidanceText()
    {
        // While a caution dialog from onclick or the server reply is open, its instruction
        // replaces the default guidance; closing the dialog empties extratext again.
        if (!string.IsNullOrEmpty(extratext)) {
            return extratext;
        }
        return "拠点トップの背景の変更が行えます。変更したい背景を選び[決定]を選択してください。";
    }

    public override void endFunc()
    {
        base.endFunc();
    }

    // リスト用
    public int list_callMain(IResInput input)
    {
        // Finger lifted: the pending press becomes the pick only if the lift position is still
        // inside that button, so sliding off the button cancels it.
        if (!input.isTouch(0))
        {
            istouching = false;
            if (temp_index != 0)
            {
                if (popup.buttons[temp_index].button.isTouch(input.getTouchPos()))
                {
                    m_index = temp_index;
                }
            }
            temp_index = 0;
            temp_scrol_y = 0f;
        }
        else
        {
            // Starts at 1 to skip the confirm button; isbutton is cleared only for the button
            // under the finger.
            for (int i = 1; i < popup.buttons.Count; i++)
            {
                if (!(popup.buttons[i].button.isTouch(input.getTouchPos().x, input.getTouchPos().y)))
                {
                    popup.buttons[i].isbutton = true;
                }
                else
                {
                    popup.buttons[i].isbutton = false;
                    // A new press is taken only while no press is already held and only when the
                    // touch is inside the list frame's area.
                    if (popup.buttons[i].button.isTouch(input.getTouchPos()) && !istouching)
                    {
                        if (popup.m_listFrame.isArea(input))
                        {
                            temp_index = i;
                            temp_scrol_y = popup.m_listFrame.m_scroll.y;
                            istouching = true;
                        }
                    }
                }
            }
        }
        return 0;
    }

    public void list_drawMain(IRes.Math.Vector3 scroll)
    {
        for (int i = 1; i < popup.buttons.Count; i++)
        {
            // Only buttons whose 70-pixel-high span falls in the visible scope are drawn.
            if (popup.m_listFrame.drawScope(popup.buttons[i].button.Pos.y, popup.buttons[i].button.Pos.y + 70))
            {
                popup.buttons[i].button.draw();
                // buttons[i] holds list entry i - 1, so this puts the saved-base marker 187 to the
                // right of that button.
                if (m_configureIndex == i - 1) {
                    popup.sprites[2].sprites.m_pos.Set(popup.buttons[i].button.Pos.x + 187f, popup.buttons[i].button.Pos.y, 0f);
                    popup.sprites[2].sprites.Update();
                    popup.sprites[2].sprites.Draw();
                }
            }
        }
        // The highlight is drawn at the picked button without a scope check.
        if (m_index > 0) {
            popup.sprites[3].sprites.m_pos.Set(popup.buttons[m_index].button.Pos.x, popup.buttons[m_index].button.Pos.y, 0f);
            popup.sprites[3].sprites.Update();
            popup.sprites[3].sprites.Draw();
        }
    }

    void onclick() {
        // Nothing happens unless a list entry was picked first.
        if (m_index <= 0) {
            return;
        }

        // Marks a touch as held, so no list press is registered until the finger is lifted once.
        istouching = true;

        // Picking the base that is already set only shows a notice; nothing is saved or sent.
        if (m_homebaseList[m_index - 1].m_id == LocalSaveData.homebase_id) {
            extratext = "画面をタッチしてください。";
            CautionObjectOk.createAddObject(() => {
                extratext = string.Empty;
            }, IResFontSystem.IResStringData.createObject("この拠点はすでに設定済みです。", 1f, Color.white));
        }
        else {
            extratext = "拠点を変更する場合は[決定]を、変更しない場合は[キャンセル]を選択してください。";
            CautionObjectYesNo.createAddObject(() =>
            {
                m_configureIndex = m_index - 1;
                // On confirmation the marker moves, the local save is written and the user data's
                // background id is updated before the requests are started.
                LocalSaveData.setHomebase((byte)m_homebaseList[m_index - 1].m_id);
                LocalSaveData.save_file();

                GlobalDatas.m_userdata.m_background_id = m_homebaseList[m_index - 1].m_id;
                // Hands a ticket request and a set-background request to the menu's connection;
                // the success handler of the set-background request finishes the flow.
                MenuScene.m_instance.connectStart(
                    LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_CHARALIST),
                    createLoadBackgroundDataThread(m_homebaseList[m_index - 1].m_id, NetworkSetting.IS_DUMMY_CONNECT_CHARALIST)
                );
            }, () =>
            {
                extratext = string.Empty;
            }, IResFontSystem.IResStringData.createObject("この拠点に設定しますがよろしいですか？", 1f, Color.white));
        }
    }

    NetworkThreadObject createLoadBackgroundDataThread(short id, bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            return new PrilaLio.GameConnectProt.set_background_id_Q()
            {
                user_id = (int)GlobalDatas.m_userdata.m_userID,
                ticket_id = LocalSaveData.getTicketID(),
                background_id = id
            };
        },
        MenuScene.m_instance.createSuccessCall((r) =>
        {
            // A null reply leaves the pop-up open with no message.
            if (r == null) return;

            PrilaLio.GameConnectProt.set_background_id_R rr = (PrilaLio.GameConnectProt.set_background_id_R)r;

            // The ticket is discarded after a successful set.
            LocalSaveData.deleteTicketID();

            extratext = "画面をタッチしてください。";
            // Closing this notice clears the guidance text and starts the pop-up's return
            // animation.
            CautionObjectOk.createAddObject(() => {
                extratext = string.Empty;
                _returnAnimeStartFunc();
            }, IResFontSystem.IResStringData.createObject("拠点設定しました。", 1f, Color.white));
        }),
        MenuScene.m_instance.createErrorCall(() => { }),
        dummy, 200);
    }
}
