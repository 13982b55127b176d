/*
 * Runs a two-screen settings popup: one screen holds sound on/off and three volume sliders,
 * battle-event skip, Gcoliseum_Notice, four m_sale flags, a tips button and a first-command
 * picker; the other holds the master and six individual push flags. resetObj builds either screen
 * from isOptionOn, and the header button switches screens by rebuilding. list_callMain edits a
 * SAVEDATA_BUFFER snapshot of LocalSaveData on touch, while set_On_Off_Sprite and set_Volume
 * redraw from it and list_drawMain paints the list. Only an OK-button close makes endFunc save and
 * start the network sync; other closes restore the saved volumes.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using IRes;
using IRes.Math;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;
public class OptionWinObject : GGeneObjectInterface {
    /// <summary>
    /// The popup that owns the slide animation, the scrolling list frame and the sprite and button
    /// lists that resetObj installs; every hard-coded sprite or button index in this class refers
    /// to its sprites and buttons lists.
    /// </summary>
    private GGenePopObject popup = null;
    private List<GGenePopObject.PopupSprite> SpriteObj = null;
    private List<GGenePopObject.PopTextInf> TextObj = null;
    private bool iscreate = false;
    /// <summary>
    /// True once list_callMain has handled a touched frame and false after a frame without touch,
    /// so the on/off handlers fire only on the first frame of a press while the slider handlers
    /// keep following the finger on every frame.
    /// </summary>
    private bool isOnTouch = false;
    private bool isOkTouch = false;
    /// <summary>
    /// Set by the tips button; while true, _main plays m_tips_effect instead of updating the popup,
    /// and list_drawMain draws the effect on top of the list.
    /// </summary>
    public bool m_tips_flag = false;
    /// <summary>
    /// Set when the OK touch area is released; _main then plays m_ok_effect and, when it ends, sets
    /// m_save and starts closing the popup.
    /// </summary>
    public bool m_ok_flag = false;
    /// <summary>
    /// Read by endFunc: true means the buffer is written back to LocalSaveData and the sync threads
    /// are started.
    /// </summary>
    public bool m_save = false;
    /// <summary>
    /// A value of 1 marks a close started by the tips effect; endFunc checks it first and then
    /// skips both saving and the volume restore.
    /// </summary>
    public int m_flag = 0;
    /// <summary>
    /// Becomes true once popup sprite 0 has x above 0 during _main and is never cleared here, so
    /// draw shows the OK button from then on.
    /// </summary>
    private bool m_set = false;
    protected int force_offset = 0;
    /// <summary>
    /// Scratch start index of the three digit sprites that set_Volume is currently filling.
    /// </summary>
    private int b1 = 0;
    private static OptionFirstCommand.setup ckp;
    /// <summary>
    /// OK button animation from option2 index 41; _main moves it every frame relative to popup
    /// sprite 0, and _init makes it the root of both the OK effect and the OK touch area so they
    /// follow it.
    /// </summary>
    public IRes_AnimeObject m_ok = new IRes_AnimeObject(
        pos: new IRes.Math.Vector3(720, 0, 0),
        scale: new IRes.Math.Vector3(1f, 1f, 1f),
        rot: 0f,
        file: "menu/data/anim/option2.bytes",
        color: new Color(1f, 1f, 1f, 1f),
        index: 41,
        speed: 1f,
        loop: true);

    //preEffect
    public IRes_AnimeObject m_ok_effect = new IRes_AnimeObject(
        pos: new IRes.Math.Vector3(0, 0, 0),
        scale: new IRes.Math.Vector3(1f, 1f, 1f),
        rot: 0f,
        file: "menu/data/anim/option2.bytes",
        color: new Color(1f, 1f, 1f, 1f),
        index: 42,
        speed: GameParameter.button_effect_speed,
        loop: true);

    /// <summary>
    /// Touch rectangle 167 by 43 with its base point at the centre (83.5, 21.5); _init parents it
    /// to m_ok so the hit area moves with the button.
    /// </summary>
    public IRes_UnityTouchState m_ok_touch = new IRes_UnityTouchState(
        pos: new IRes.Math.Vector3(0, 0, 0),
        scale: new IRes.Math.Vector3(1f, 1f, 1f),
        rot: 0f,
        base_point: new UnityEngine.Vector2(167f / 2, 43f / 2),
        index: -1,
        position: new UnityEngine.Vector2[]{
            new UnityEngine.Vector2(0, 0),
            new UnityEngine.Vector2(167, 0),
            new UnityEngine.Vector2(167, 43),
            new UnityEngine.Vector2(0, 43) });

    /// <summary>
    /// Effect played after the tips button; list_callMain places it at (385, 833), the tips
    /// button's position, and _main closes the popup when it ends.
    /// </summary>
    public IRes_AnimeObject m_tips_effect = new IRes_AnimeObject(pos: new IRes.Math.Vector3(0, 0, 0),
        scale: new IRes.Math.Vector3(1f, 1f, 1f),
        rot: 0f,
        file: "menu/data/anim/option2.bytes",
        color: new Color(1f, 1f, 1f, 1f),
        index: 50,
        speed: GameParameter.button_effect_speed,
        loop: true);

    /// <summary>
    /// Holds the input passed to the most recent _main call.
    /// </summary>
    private IResInput test;

    /// <summary>
    /// Static, so one list is shared by every instance; resetObj replaces it with a new list on
    /// each rebuild before handing it to popup.buttons.
    /// </summary>
    public static List<GGenePopObject.PopupButton> ButtonObj = null;

    protected SpriteAnimeObject m_controlAnime = new SpriteAnimeObject();
    /// <summary>
    /// Created together with this object, so it snapshots LocalSaveData at construction; every edit
    /// made on either screen goes here until endFunc decides whether to save.
    /// </summary>
    private SAVEDATA_BUFFER m_save_buffer = new SAVEDATA_BUFFER();
    /// <summary>
    /// Scratch objects reused by resetObj, set_Option and set_Push while building entries; each
    /// entry is given a fresh instance before being added, so no two list entries share one.
    /// </summary>
    private SpriteAnimeObject tempsb = new SpriteAnimeObject();
    private GGenePopObject.PopupSprite temppopupsprite = new GGenePopObject.PopupSprite();
    private GGenePopObject.PopupButton tempbutton = new GGenePopObject.PopupButton();
    /// <summary>
    /// Selects the screen: true builds and handles the option list, false the push list. The header
    /// button flips it and calls resetObj, and most index mappings in list_callMain, list_drawMain
    /// and set_On_Off_Sprite branch on it.
    /// </summary>
    private bool isOptionOn = true;


    //*********************************　変数類　***********************************
    //***************************　オプションデータロード類　***************************
    private class SAVEDATA_BUFFER
    {
        /// <summary>
        /// Working copy of the saved settings. The field initialisers are overwritten by the
        /// constructor, which copies every value from LocalSaveData. mute is 0 while sound is on
        /// and 1 while muted, as the sound buttons and endFunc treat it.
        /// </summary>
        public byte mute;
        public float bgm_volume = 0.5f;
        public float se_volume = 0.25f;
        public float voice_volume = 0.35f;

        public bool battleEventSkip;
        public byte Gcoliseum_Notice = 1;
        public short first_command;                 //最初に選択されてるコマンド
        public bool m_sale_haro = false;        //XRの人員
        public bool m_sale_sr = false;          //SRの人員
        public bool m_sale_ur = false;          //URの人員
        public bool m_sale_limit_op = false;    //限定の人員

        //---------プッシュ設定関連-----------
        public byte m_push_all = 1;             //プッシュ全体設定
        /// <summary>
        /// Push flags use 1 for on and 0 for off; m_push_all is the master switch and these six are
        /// the individual kinds, listed in the same order as the push screen's rows and button
        /// pairs.
        /// </summary>
        public byte m_push_notice = 1;          //おしらせ
        public byte m_push_quest = 1;           //クエスト
        public byte m_push_en = 1;              //遠征
        public byte m_push_flea_market = 1;     //フリマ
        public byte m_push_friend = 1;          //フレンド
        public byte m_push_gasha_shop = 1;      //ガシャショップ

        /// <summary>
        /// Copies each setting from LocalSaveData; update_save writes the same set back in the
        /// opposite direction.
        /// </summary>
        public SAVEDATA_BUFFER()
        {
            mute = LocalSaveData.mute;
            bgm_volume = LocalSaveData.bgm_volume;
            se_volume = LocalSaveData.se_volume;
            voice_volume = LocalSaveData.voice_volume;

            battleEventSkip = LocalSaveData.battleEventSkip;
            Gcoliseum_Notice = LocalSaveData.Gcoliseum_Notice;
            m_sale_haro = LocalSaveData.m_sale_haro;
            m_sale_sr = LocalSaveData.m_sale_sr;
            m_sale_ur = LocalSaveData.m_sale_ur;
            m_sale_limit_op = LocalSaveData.m_sale_limit_op;

            first_command = LocalSaveData.first_command;

            //------プッシュ関連-------
            m_push_all = LocalSaveData.m_push_all;
            m_push_notice = LocalSaveData.m_push_notice;
            m_push_quest = LocalSaveData.m_push_quest;
            m_push_en = LocalSaveData.m_push_en;
            m_push_flea_market = LocalSaveData.m_push_flea_market;
            m_push_friend = LocalSaveData.m_push_friend;
            m_push_gasha_shop = LocalSaveData.m_push_gasha_shop;
        }

        /// <summary>
        /// Copies every buffered value into LocalSaveData and then calls save_file, so nothing
        /// edited on this screen reaches LocalSaveData before this runs.
        /// </summary>
        public void update_save()
        {
            LocalSaveData.mute = mute;
            LocalSaveData.bgm_volume = bgm_volume;
            LocalSaveData.se_volume = se_volume;
            LocalSaveData.voice_volume = voice_volume;

            LocalSaveData.battleEventSkip = battleEventSkip;
            LocalSaveData.Gcoliseum_Notice = Gcoliseum_Notice;
            LocalSaveData.m_sale_haro = m_sale_haro;
            LocalSaveData.m_sale_sr = m_sale_sr;
            LocalSaveData.m_sale_ur = m_sale_ur;
            LocalSaveData.m_sale_limit_op = m_sale_limit_op;

            LocalSaveData.first_command = first_command;

            LocalSaveData.m_push_all = m_push_all;
            LocalSaveData.m_push_notice = m_push_notice;
            LocalSaveData.m_push_quest = m_push_quest;
            LocalSaveData.m_push_en = m_push_en;
            LocalSaveData.m_push_flea_market = m_push_flea_market;
            LocalSaveData.m_push_friend = m_push_friend;
            LocalSaveData.m_push_gasha_shop = m_push_gasha_shop;

            // This later assignment replaces the first_command written above, so the stored value
            // is whatever OptionFirstCommand.command_mode holds when saving, as left by the
            // first-command picker.
            LocalSaveData.first_command = OptionFirstCommand.command_mode;
            LocalSaveData.save_file();
        }
    }




    //*********************************　オプションに関しての所　***********************************
    //***************************　ポップアップに送る関数、描画関数類　***************************
    public OptionWinObject()
        : base()
    {
        // iscreate stays false until resetObj has finished building the popup contents.
        iscreate = false;
    }

    /// <summary>
    /// Builds the popup and seeds OptionFirstCommand.command_mode from the buffered first_command
    /// before resetObj, because set_Option reads command_mode to choose the picker button's
    /// sequence; then parents the OK effect and touch area to m_ok.
    /// </summary>
    public override void _init()
    {
        //ボタンなどのスプライト変数生成
        popup = GGenePopObject.createObject(
            GGenePopObject.SLIDETYPE.RtoL,
            GGenePopObject.SLIDETYPE.LtoR,
            1.5f,
            null, null, null, null, null
            );
        //ロードした最初のコマンドを渡す
        OptionFirstCommand.command_mode = m_save_buffer.first_command;
        resetObj();

        //set
        m_ok_effect.root = m_ok;
        m_ok_touch.root = m_ok;
    }

    /// <summary>
    /// Runs one of three exclusive states each frame: the tips effect, the OK effect, or the normal
    /// popup update. While either effect plays the popup gets no input, so no setting can change
    /// during the closing effect.
    /// </summary>
    public override void _main(IResInput input)
    {
        test = input;
        if (this.m_tips_flag)
        {
            this.m_tips_effect.main();
            if (this.m_tips_effect.isEnd())
            {
                // Marks this close as one that must not save; endFunc tests m_flag before m_save.
                m_flag = 1;
                // Hands the popup a callback that calls _returnAnimeEndFunc, the same arrangement
                // _returnAnimeStartFunc uses for a framework-driven close.
                popup.setEndMode(() =>
                {
                    _returnAnimeEndFunc();
                });
                this.m_tips_flag = false;
                this.m_tips_effect.reset();
            }
        }
        else if (this.m_ok_flag)
        {
            this.m_ok_effect.main();
            if (this.m_ok_effect.isEnd())
            {
                // m_save is set before the close begins, so endFunc sees it and takes the saving
                // branch.
                this.m_save = true;
                this.m_ok_flag = false;
                this.m_ok_effect.reset();
                popup.setEndMode(() =>
                {
                    _returnAnimeEndFunc();
                });
            }
        }
        else
        {
            // Updates the popup; the list frame it holds was given list_callMain and list_drawMain
            // as callbacks in resetObj.
            popup.main(input);

            // Guards against an empty sprite list before reading sprite 0.
            if (popup.sprites.Count > 0)
            {
                // Keeps the OK button at a fixed offset from sprite 0: with sprite 0 at (-200,
                // 100) the button lands at (76.5, 480).
                m_ok.pos = new IRes.Math.Vector3(popup.sprites[0].sprites.m_pos.x + 276.5f, popup.sprites[0].sprites.m_pos.y + 380f, 0f);

                // Latches m_set as soon as sprite 0 has moved to a positive x; nothing in this
                // class clears it again.
                if (popup.sprites[0].sprites.m_pos.x > 0f)
                    m_set = true;
            }

            this.m_ok.main();

            // Releasing inside the OK rectangle only starts the OK effect; saving waits for the
            // effect to end in a later frame.
            if (this.m_ok_touch.isTouchUp(input))
            {
                // Sound effect path 4 is the same confirm sound the toggles and push buttons play.
                IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
                this.m_ok_flag = true;
            }
        }
    }

    /// <summary>
    /// Draws the popup, then, once m_set is true, the OK button and, while its effect runs, the
    /// effect above it.
    /// </summary>
    public override void draw()
    {
        popup.draw();

        if (m_set)
        {
            //設定画面の時だけ強制で書く
            this.m_ok.draw();

            if (m_ok_flag)
            {
                m_ok_effect.draw();
            }
        }
    }



    /// <summary>
    /// Starts the popup's opening before the base class runs its own start handling.
    /// </summary>
    public override void _startAnimeStartFunc()
    {
        popup.startPopUP();

        base._startAnimeStartFunc();
    }

    /// <summary>
    /// A framework-driven return also closes through setEndMode so _returnAnimeEndFunc runs; m_save
    /// is untouched here, so endFunc does not save unless the OK effect already set it.
    /// </summary>
    public override void _returnAnimeStartFunc()
    {
        popup.setEndMode(() =>
        {
            _returnAnimeEndFunc();
        });

        base._returnAnimeStartFunc();
    }

    /// <summary>
    /// Passes no end callback, so the popup's close triggers nothing when another scene is added
    /// over this one.
    /// </summary>
    public override void _addSceneAnimeStartFunc()
    {
        popup.setEndMode(null);

        base._addSceneAnimeStartFunc();
    }

    /// <summary>
    /// The framework's in/out animation counts as finished exactly when the popup reports it.
    /// </summary>
    public override bool _isInOutAnimetionEnd()
    {
        return popup.isInOutEnd();
    }

    /// <summary>
    /// トークメッセージ表示
    /// </summary>
    /// <returns></returns>
    private string guidancetext = string.Empty;
    /// <summary>
    /// The option screen always returns a fixed hint. The push screen returns guidancetext while a
    /// confirmation dialog is open, since each dialog sets it and its OK callback sets it back to
    /// empty, and the fixed push hint otherwise.
    /// </summary>
    public override string getGuidanceText()
    {
        if (isOptionOn)
        {
            return "サウンドやイベントスキップ、初期コマンドの設定が行えます。";
        }
        else
        {
            if (guidancetext != string.Empty)
            {
                return guidancetext;
            }
            else
            {
                return "プッシュ通知の設定が行えます。";
            }
        }
    }
    /// <summary>
    /// Three outcomes: m_flag 1 leaves everything as it is; m_save writes the buffer to
    /// LocalSaveData, saves PushSaveData and starts the network threads; otherwise the sound
    /// manager volumes, which the sliders and sound buttons changed live, are reset from
    /// LocalSaveData, which still holds the old values.
    /// </summary>
    public override void endFunc()
    {
        if (m_flag == 1)
        {
            // セーブはしない
        }
        else if (m_save)
        {
            m_save_buffer.update_save();
            PushSaveData.save();
            // Starts two network jobs through MenuScene: the LocalSaveData ticket thread and the
            // push-record send thread, whose argument comes from
            // NetworkSetting.IS_DUMMY_CONNECT_DEVELOP.
            MenuScene.m_instance.connectStart(new NetworkThreadObject[] {
                LocalSaveData.createGetTicketThread(MenuScene.m_instance, false, null, false, string.Empty),
                PushSaveData.createSendPushRecordThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP) });
        }
        else
        {
            if (IResSceneManager.m_soundManager != null)
            {
                IResSceneManager.m_soundManager.BgmVolume = LocalSaveData.bgm_volume;
                IResSceneManager.m_soundManager.SeVolume = LocalSaveData.se_volume;
                IResSceneManager.m_soundManager.VoiceVolume = LocalSaveData.voice_volume;

                //ミュートデータをこっちに反映させる
                if (LocalSaveData.mute == 1)
                {
                    // A saved mute overrides the three volumes just applied, the same way sound
                    // button 2 mutes during editing.
                    IResSceneManager.m_soundManager.BgmVolume = 0;
                    IResSceneManager.m_soundManager.SeVolume = 0;
                    IResSceneManager.m_soundManager.VoiceVolume = 0;
                }
            }
        }

        base.endFunc();
    }



    public override int getDrawState()
    {
        return 0;
    }



    //タッチ、ドラー用関数
    public int list_callMain(IResInput input)
    {
        // Touch callback of the list frame; it always returns 0. While a touch is down it handles
        // every in-form button under the point that also lies inside the frame, choosing the
        // action by button index and screen. Without a touch it releases the scroll lock and
        // resets the slider knobs' scale.
        Vector2 point = input.getTouchPos();

        if (input.isTouch(0))
        {
            bool save = false;
            bool pop = false;

            // The loop has no break, so if hit rectangles overlap, every button under the finger
            // is handled in index order in the same frame.
            for (int i = 0; i < popup.buttons.Count; ++i)
            {
                if (popup.buttons[i].isInForm == false)
                    continue;
                // Rejects points outside the frame: the point minus m_scroll must fall within
                // 0..Width and 0..Height. With scroll (40, 100) and Width 640, a touch at x 700
                // gives 660 and is ignored.
                if (point.x - popup.m_listFrame.m_scroll.x < 0 || point.y - popup.m_listFrame.m_scroll.y < 0 ||
                    point.x - popup.m_listFrame.m_scroll.x > popup.m_listFrame.Width || point.y - popup.m_listFrame.m_scroll.y > popup.m_listFrame.Height)
                    continue;

                // isbutton is cleared on the button under the finger and set on every other
                // in-form button inside the frame.
                if (popup.buttons[i].button.isTouch(point.x, point.y) == false)
                {
                    popup.buttons[i].isbutton = true;
                    continue;
                }
                popup.buttons[i].isbutton = false;
                IResTouchButton tBut = popup.buttons[i].button;

                if (isOptionOn == true)
                {
                    // Option-screen indices follow the ButtonObj order in set_Option: 1/2 sound on
                    // and off, 3 to 5 the BGM, SE and voice slider areas, 6/7 through 16/17 the
                    // six on/off pairs, 18 tips and 19 the first-command picker. Index 0 is not in
                    // the form and is skipped above.
                    switch (i)
                    {
                        case 1:
                            // Sound on acts only on the first frame of a press and only while
                            // muted; it pushes the buffered volumes back into the sound manager
                            // and plays the confirm sound.
                            if (tBut.isTouch(input.getTouchPos()) && isOnTouch == false && m_save_buffer.mute != 0)
                            {
                                m_save_buffer.mute = 0;
                                if (IResSceneManager.m_soundManager != null)
                                {
                                    IResSceneManager.m_soundManager.BgmVolume = m_save_buffer.bgm_volume;
                                    IResSceneManager.m_soundManager.SeVolume = m_save_buffer.se_volume;
                                    IResSceneManager.m_soundManager.VoiceVolume = m_save_buffer.voice_volume;
                                    IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
                                }
                                set_On_Off_Sprite(0);
                            }
                            break;
                        case 2:
                            // Mute zeroes only the live volumes and keeps the buffered ones, so
                            // unmuting or endFunc can restore them.
                            if (tBut.isTouch(input.getTouchPos()) && isOnTouch == false && m_save_buffer.mute != 1)
                            {
                                m_save_buffer.mute = 1;
                                if (IResSceneManager.m_soundManager != null)
                                {
                                    IResSceneManager.m_soundManager.BgmVolume = 0;
                                    IResSceneManager.m_soundManager.SeVolume = 0;
                                    IResSceneManager.m_soundManager.VoiceVolume = 0;
                                }
                                set_On_Off_Sprite(0);
                            }
                            break;
                        case 3:
                            // Slider handling runs on every frame of a press, not only the first,
                            // and only while unmuted.
                            if (tBut.isTouch(input.getTouchPos()) && m_save_buffer.mute == 0)
                            {
                                // Locks vertical scrolling so a drag moves the knob rather than
                                // the list; the no-touch branch below unlocks it.
                                popup.m_listFrame.scroll_lock_y(true);
                                // Knob x is clamped to the 165..530 track and y is fixed to the
                                // BGM row.
                                popup.sprites[9].sprites.m_pos = new UnityEngine.Vector3(
                                    Mathf.Clamp(input.getTouchPos().x, 165f, 530f), 110, 0);

                                //充てるかも知れないからここに書く
                                if (IResSceneManager.m_soundManager != null)
                                {
                                    // Maps knob x to a percent string: x 347.5 gives (347.5 - 165)
                                    // / 365 = 0.5, rounded to two places and multiplied by 100 to
                                    // give "50"; x 165 gives "0" and x 530 gives "100".
                                    string test = (System.Math.Round(((popup.sprites[9].sprites.m_pos.x - 165f) / 365f), 2,
                                        System.MidpointRounding.AwayFromZero) * 100f).ToString();

                                    // Only strings of one to three characters are applied, the
                                    // lengths set_Volume can draw; any other string leaves the
                                    // volume and digits unchanged for this frame.
                                    if (test.Length != 0 && test.Length <= 3)
                                    {
                                        if (m_save_buffer.mute == 0)
                                            IResSceneManager.m_soundManager.BgmVolume = float.Parse(test.ToString()) * 0.01f;
                                        // The buffered volume is the percent divided by 100, so
                                        // "50" stores 0.5.
                                        m_save_buffer.bgm_volume = float.Parse(test.ToString()) * 0.01f;

                                        // BGM plays no sound while dragging; from the second frame
                                        // of a press the knob is enlarged to 1.2, and the no-touch
                                        // branch restores scale 1.
                                        if (isOnTouch == true)
                                            popup.sprites[9].sprites.m_scale = new UnityEngine.Vector3(1.2f, 1.2f, 1f);
                                        set_Volume(0, test);
                                    }
                                }
                            }
                            break;
                        case 4:
                            if (tBut.isTouch(input.getTouchPos()) && m_save_buffer.mute == 0)
                            {
                                popup.m_listFrame.scroll_lock_y(true);
                                popup.sprites[13].sprites.m_pos = new UnityEngine.Vector3(
                                    Mathf.Clamp(input.getTouchPos().x, 165f, 530f), 185, 0);

                                //充てるかも知れないからここに書く
                                if (IResSceneManager.m_soundManager != null)
                                {
                                    string test = (System.Math.Round(((popup.sprites[13].sprites.m_pos.x - 165f) / 365f), 2,
                                        System.MidpointRounding.AwayFromZero) * 100f).ToString();

                                    if (test.Length != 0 && test.Length <= 3)
                                    {
                                        if (m_save_buffer.mute == 0)
                                            IResSceneManager.m_soundManager.SeVolume = float.Parse(test.ToString()) * 0.01f;
                                        m_save_buffer.se_volume = float.Parse(test.ToString()) * 0.01f;

                                        // On the first frame of an SE drag sound effect path 1
                                        // plays after the new volume is set; on later frames the
                                        // knob is enlarged instead.
                                        if (isOnTouch == false)
                                            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1), 0);
                                        else
                                            popup.sprites[13].sprites.m_scale = new UnityEngine.Vector3(1.2f, 1.2f, 1f);
                                        set_Volume(1, test);
                                    }
                                }
                            }
                            break;
                        case 5:
                            if (tBut.isTouch(input.getTouchPos()) && m_save_buffer.mute == 0)
                            {
                                popup.m_listFrame.scroll_lock_y(true);
                                popup.sprites[17].sprites.m_pos = new UnityEngine.Vector3(
                                    Mathf.Clamp(input.getTouchPos().x, 165f, 530f), 260, 0);

                                //充てるかも知れないからここに書く
                                if (IResSceneManager.m_soundManager != null)
                                {
                                    string test = (System.Math.Round(((popup.sprites[17].sprites.m_pos.x - 165f) / 365f), 2,
                                        System.MidpointRounding.AwayFromZero) * 100f).ToString();

                                    if (test.Length != 0 && test.Length <= 3)
                                    {
                                        if (m_save_buffer.mute == 0)
                                            IResSceneManager.m_soundManager.VoiceVolume = float.Parse(test.ToString()) * 0.01f;
                                        m_save_buffer.voice_volume = float.Parse(test.ToString()) * 0.01f;

                                        // Same pattern for voice: the first frame plays sound
                                        // effect path 1, and later frames enlarge the knob.
                                        if (isOnTouch == false)
                                            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1), 0);
                                        else
                                            popup.sprites[17].sprites.m_scale = new UnityEngine.Vector3(1.2f, 1.2f, 1f);
                                        set_Volume(2, test);
                                    }
                                }
                            }
                            break;
                        case 6:
                            // Each on/off pair writes only when the value actually changes, so
                            // pressing the already-selected side does nothing and plays no sound;
                            // set_On_Off_Sprite then redraws the pair from the buffer.
                            if (tBut.isTouch(input.getTouchPos()) && isOnTouch == false && m_save_buffer.battleEventSkip == false)
                            {
                                m_save_buffer.battleEventSkip = true;
                                IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
                                set_On_Off_Sprite(1);
                            }
                            break;
                        case 7:
                            if (tBut.isTouch(input.getTouchPos()) && isOnTouch == false && m_save_buffer.battleEventSkip == true)
                            {
                                m_save_buffer.battleEventSkip = false;
                                IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
                                set_On_Off_Sprite(1);
                            }
                            break;
                        case 8:
                            // Gcoliseum_Notice is a byte flag here: button 8 sets 1 and button 9
                            // sets 0, and set_On_Off_Sprite treats 1 as on.
                            if (tBut.isTouch(input.getTouchPos()) && isOnTouch == false && m_save_buffer.Gcoliseum_Notice == 0)
                            {
                                m_save_buffer.Gcoliseum_Notice = 1;
                                IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
                                set_On_Off_Sprite(2);
                            }
                            break;
                        case 9:
                            if (tBut.isTouch(input.getTouchPos()) && isOnTouch == false && m_save_buffer.Gcoliseum_Notice == 1)
                            {
                                m_save_buffer.Gcoliseum_Notice = 0;
                                IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
                                set_On_Off_Sprite(2);
                            }
                            break;
                        case 10:
                            if (tBut.isTouch(input.getTouchPos()) && isOnTouch == false && m_save_buffer.m_sale_haro == false)
                            {
                                m_save_buffer.m_sale_haro = true;
                                IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
                                set_On_Off_Sprite(3);
                            }
                            break;
                        case 11:
                            if (tBut.isTouch(input.getTouchPos()) && isOnTouch == false && m_save_buffer.m_sale_haro == true)
                            {
                                m_save_buffer.m_sale_haro = false;
                                IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
                                set_On_Off_Sprite(3);
                            }
                            break;
                        case 12:
                            if (tBut.isTouch(input.getTouchPos()) && isOnTouch == false && m_save_buffer.m_sale_sr == false)
                            {
                                m_save_buffer.m_sale_sr = true;
                                IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
                                set_On_Off_Sprite(4);
                            }
                            break;
                        case 13:
                            if (tBut.isTouch(input.getTouchPos()) && isOnTouch == false && m_save_buffer.m_sale_sr == true)
                            {
                                m_save_buffer.m_sale_sr = false;
                                IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
                                set_On_Off_Sprite(4);
                            }
                            break;
                        case 14:
                            if (tBut.isTouch(input.getTouchPos()) && isOnTouch == false && m_save_buffer.m_sale_ur == false)
                            {
                                m_save_buffer.m_sale_ur = true;
                                IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
                                set_On_Off_Sprite(5);
                            }
                            break;
                        case 15:
                            if (tBut.isTouch(input.getTouchPos()) && isOnTouch == false && m_save_buffer.m_sale_ur == true)
                            {
                                m_save_buffer.m_sale_ur = false;
                                IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
                                set_On_Off_Sprite(5);
                            }
                            break;
                        case 16:
                            if (tBut.isTouch(input.getTouchPos()) && isOnTouch == false && m_save_buffer.m_sale_limit_op == false)
                            {
                                m_save_buffer.m_sale_limit_op = true;
                                IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
                                set_On_Off_Sprite(6);
                            }
                            break;
                        case 17:
                            if (tBut.isTouch(input.getTouchPos()) && isOnTouch == false && m_save_buffer.m_sale_limit_op == true)
                            {
                                m_save_buffer.m_sale_limit_op = false;
                                IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
                                set_On_Off_Sprite(6);
                            }
                            break;
                        case 18:
                            if (tBut.isTouch(input.getTouchPos()) && isOnTouch == false)
                            {
                                IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
                                // Starts the tips effect at the tips button's position; _main then
                                // plays it and closes the popup without saving when it ends.
                                m_tips_flag = true;
                                m_tips_effect.pos = new IRes.Math.Vector3(385f, 833f, 0f);
                            }
                            break;
                        case 19:
                            if (tBut.isTouch(input.getTouchPos()) && isOnTouch == false)
                            {
                                IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
                                // Opens the first-command picker as a separate object with an
                                // empty callback; update_save later reads the chosen value from
                                // OptionFirstCommand.command_mode.
                                MenuScene.m_instance.addGGeneObject(new OptionFirstCommand(
                                    new OptionFirstCommand.setup((int id) =>
                                    {
                                    })));
                            }
                            break;
                    }
                }
                else if (tBut.isTouch(input.getTouchPos()) && !isOnTouch)
                {
                    // Push-screen buttons act only when the touch state is INPUT_STATE_UP; any
                    // other state returns at once, before isOnTouch is set below and without
                    // checking the remaining buttons.
                    if (input.getState(0) != IResInput.InputTouchState.INPUT_STATE_UP)
                        return 0;

                    IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);

                    // Push indices follow set_Push: 1/2 master on and off, then pairs 3/4 to 13/14
                    // for the six individual flags in buffer order. save records that an
                    // individual flag was switched off, and pop that a dialog was already shown in
                    // this call.
                    switch (i)
                    {
                        case 1:
                            // Master on sets the master flag through set_All_Push, locks list
                            // touches and shows a dialog; its OK callback unlocks and, if no
                            // individual flag is on, turns m_push_notice on, so enabling the
                            // master leaves at least that kind active.
                            if (m_save_buffer.m_push_all == 0)
                            {
                                set_All_Push(1);
                                set_On_Off_Sprite(0);

                                guidancetext = "画面をタッチしてください。";
                                popup.m_listFrame.m_touchLock = true;


                                //ONにしたことを伝えて動かないと思うのでOKを押したら推奨事項をON
                                CautionObjectOk.createAddObject(
                                   new CautionObjectOk.CallBack(() =>
                                   {
                                       guidancetext = "";
                                       popup.m_listFrame.m_touchLock = false;
                                       if (
                                         m_save_buffer.m_push_notice == 0 &&
                                         m_save_buffer.m_push_quest == 0 &&
                                         m_save_buffer.m_push_en == 0 &&
                                         m_save_buffer.m_push_flea_market == 0 &&
                                         m_save_buffer.m_push_friend == 0 &&
                                         m_save_buffer.m_push_gasha_shop == 0)
                                       {
                                           m_save_buffer.m_push_notice = 1;
                                           set_On_Off_Sprite(1);
                                       }
                                   }),
                                   new IResFontSystem.IResStringData[]{
                                            IResFontSystem.IResStringData.createObject("プッシュ通知の機能をONにしました。", 1f)
                                   });
                                pop = true;

                            }
                            break;
                        case 2:
                            // Master off: the dialog's red second line has text only when
                            // m_push_notice is 1; otherwise that line is an empty string.
                            if (m_save_buffer.m_push_all == 1)
                            {
                                set_All_Push(0);
                                set_On_Off_Sprite(0);

                                guidancetext = "画面をタッチしてください。";
                                popup.m_listFrame.m_touchLock = true;

                                CautionObjectOk.createAddObject(
                                   new CautionObjectOk.CallBack(() =>
                                   {
                                       guidancetext = "";
                                       popup.m_listFrame.m_touchLock = false;
                                   }),
                                   new IResFontSystem.IResStringData[]{
                                            IResFontSystem.IResStringData.createObject("プッシュ通知の機能をOFFにしました。\n", 1f),
                                            IResFontSystem.IResStringData.createObject(
                                                m_save_buffer.m_push_notice == 1 ? "※プッシュ通知で配布される\n「ゴールドガシャ券配布」が無効になります。" : "",
                                                1f, Color.red)
                                   });
                                pop = true;
                            }
                            break;

                        case 3:
                            // The individual on buttons only set their own flag and never touch
                            // the master, so a flag can be on while m_push_all is 0.
                            if (m_save_buffer.m_push_notice == 0)
                            {
                                m_save_buffer.m_push_notice = 1;
                                set_On_Off_Sprite(1);
                            }
                            break;
                        case 4:
                            if (m_save_buffer.m_push_notice == 1)
                            {
                                // Turning m_push_notice off always shows a dialog; its first line
                                // depends on whether all six flags are now 0, and save is set so
                                // the check after the switch can also switch the master off.
                                m_save_buffer.m_push_notice = 0;
                                set_On_Off_Sprite(1);
                                guidancetext = "画面をタッチしてください。";
                                popup.m_listFrame.m_touchLock = true;

                                IResFontSystem.IResStringData[] strs
                                        = new IResFontSystem.IResStringData[2];

                                if (
                                  m_save_buffer.m_push_notice == 0 &&
                                  m_save_buffer.m_push_quest == 0 &&
                                  m_save_buffer.m_push_en == 0 &&
                                  m_save_buffer.m_push_flea_market == 0 &&
                                  m_save_buffer.m_push_friend == 0 &&
                                  m_save_buffer.m_push_gasha_shop == 0)
                                {
                                    strs[0] = IResFontSystem.IResStringData.createObject("プッシュ通知の機能をOFFにしました。\n", 1f);
                                }
                                else
                                {
                                    strs[0] = IResFontSystem.IResStringData.createObject("「重要なお知らせ」をOFFにしました。\n", 1f);
                                }
                                strs[1] = IResFontSystem.IResStringData.createObject("※プッシュ通知で配布される\n「ゴールドガシャ券配布」が無効になります。", 1f, Color.red);


                                //重要なお知らせをOFFにしたことを伝えて動かないと思うので
                                //OKを押したら操作できるようにする
                                CautionObjectOk.createAddObject(
                                   new CautionObjectOk.CallBack(() =>
                                   {
                                       guidancetext = "";

                                       popup.m_listFrame.m_touchLock = false;
                                   }),
                                   strs);


                                save = true;
                                pop = true;
                            }
                            break;

                        // The remaining pairs write without checking the current value, and only
                        // their off sides set save.
                        case 5:
                            m_save_buffer.m_push_quest = 1;
                            set_On_Off_Sprite(2);
                            break;
                        case 6:
                            m_save_buffer.m_push_quest = 0;
                            set_On_Off_Sprite(2);
                            save = true;
                            break;
                        case 7:
                            m_save_buffer.m_push_en = 1;
                            set_On_Off_Sprite(3);
                            break;
                        case 8:
                            m_save_buffer.m_push_en = 0;
                            set_On_Off_Sprite(3);
                            save = true;

                            break;
                        case 9:
                            m_save_buffer.m_push_flea_market = 1;
                            set_On_Off_Sprite(4);
                            break;
                        case 10:
                            m_save_buffer.m_push_flea_market = 0;
                            set_On_Off_Sprite(4);
                            save = true;

                            break;
                        case 11:
                            m_save_buffer.m_push_friend = 1;
                            set_On_Off_Sprite(5);
                            break;
                        case 12:
                            m_save_buffer.m_push_friend = 0;
                            set_On_Off_Sprite(5);
                            save = true;
                            break;
                        case 13:
                            m_save_buffer.m_push_gasha_shop = 1;
                            set_On_Off_Sprite(6);
                            break;
                        case 14:
                            m_save_buffer.m_push_gasha_shop = 0;
                            set_On_Off_Sprite(6);
                            save = true;
                            break;

                    }
                    // When an individual off leaves all six at 0, the master follows. Example:
                    // with only m_push_quest on, button 6 clears it, save is true and all six are
                    // 0, so set_All_Push(0) runs; a dialog appears here only when case 4 has not
                    // already shown one.
                    if (save == true
                        && (m_save_buffer.m_push_notice == 0 &&
                            m_save_buffer.m_push_quest == 0 &&
                            m_save_buffer.m_push_en == 0 &&
                            m_save_buffer.m_push_flea_market == 0 &&
                            m_save_buffer.m_push_friend == 0 &&
                            m_save_buffer.m_push_gasha_shop == 0)
                            )
                    {
                        set_All_Push(0);
                        set_On_Off_Sprite(0);

                        if (pop == false)
                        {
                            guidancetext = "画面をタッチしてください。";
                            popup.m_listFrame.m_touchLock = true;

                            CautionObjectOk.createAddObject(
                               new CautionObjectOk.CallBack(() =>
                               {
                                   guidancetext = "";
                                   popup.m_listFrame.m_touchLock = false;
                               }),
                               new IResFontSystem.IResStringData[]{
                                            IResFontSystem.IResStringData.createObject("プッシュ通知の機能をOFFにしました。", 1f)
                               });
                        }
                    }
                }
            }
            // Set after the loop so the next frame knows the press is continuing and the toggles
            // do not fire again.
            isOnTouch = true;
        }
        else
        {
            // No touch: releases the scroll lock taken by a slider drag.
            popup.m_listFrame.scroll_lock_y(false);
            if (isOptionOn == true)
            {
                // Returns the three knobs, sprites 9, 13 and 17, to scale 1 after a drag; only on
                // the option screen, where those indices are knobs.
                popup.sprites[9].sprites.m_scale = new UnityEngine.Vector3(1, 1, 1);
                popup.sprites[9].sprites.Update();
                popup.sprites[13].sprites.m_scale = new UnityEngine.Vector3(1, 1, 1);
                popup.sprites[13].sprites.Update();
                popup.sprites[17].sprites.m_scale = new UnityEngine.Vector3(1, 1, 1);
                popup.sprites[17].sprites.Update();
            }
            isOnTouch = false;
        }
        return 0;
    }





    /// <summary>
    /// Draw callback of the list frame. On the option screen, in-form sprites whose y to y + 170
    /// range is in the frame's draw scope are updated and drawn; on the push screen every in-form
    /// sprite is drawn with no scope check or Update. In-form buttons are drawn when y to y + 45 is
    /// in scope, then the tips effect on top.
    /// </summary>
    public void list_drawMain(IRes.Math.Vector3 scroll)
    {
        for (int i = 0; i < popup.sprites.Count; ++i)
        {
            if (popup.sprites[i].isInForm == false)
                continue;

            if (isOptionOn == true)
            {
                if (popup.m_listFrame.drawScope(popup.sprites[i].sprites.m_pos.y, popup.sprites[i].sprites.m_pos.y + 170))
                {
                    popup.sprites[i].sprites.Update();
                    //演出ごとに違うやつを読み込まない
                    if ((i == 10 || i == 14 || i == 18) && popup.sprites[i].sprites.GetSeqIndex() == 27)
                        continue;
                    if ((i == 11 || i == 15 || i == 19) && popup.sprites[i].sprites.GetSeqIndex() == 27 && popup.sprites[i - 1].sprites.GetSeqIndex() == 27)
                        continue;
                    popup.sprites[i].sprites.Draw();
                }
            }
            else
            {
                popup.sprites[i].sprites.Draw();
            }
        }

        foreach (GGenePopObject.PopupButton tdata in popup.buttons)
        {
            if (tdata.isInForm == false)
                continue;
            if (popup.m_listFrame.drawScope(tdata.button.Pos.y, tdata.button.Pos.y + 45) == true)
            {
                tdata.button.draw();
            }
        }

        if (m_tips_flag)
        {
            this.m_tips_effect.draw();
        }
    }


    //ここから下はポップアップに直接送るデータとか処理とかをここに書く
    //***************************　ポップアップに送る内容ゾーン　***************************

    /// <summary>
    /// ボタンやスプライトをオプションのポップアップ用に成型
    /// </summary>
    private void resetObj()
    {
        // Rebuilds both lists and a new list frame for the screen chosen by isOptionOn, installs
        // them in the popup and redraws all toggles from the buffer. It runs from _init and from
        // the screen-switch buttons; edits survive a switch because m_save_buffer is not
        // recreated.
        ButtonObj = new List<GGenePopObject.PopupButton>();
        SpriteObj = new List<GGenePopObject.PopupSprite>();

        IResWindowFrame listFrame = new IResWindowFrame();
        // The frame calls list_callMain and list_drawMain, so all list touch handling and list
        // drawing pass through this class.
        listFrame.addObject(new IResCallBackObject(
                new IResCallBackObject.MainCallBack(list_callMain),
                new IResCallBackObject.DrawCallBack(list_drawMain)));

        listFrame.m_pos = new IRes.Math.Vector3(40, 100, 0f);
        listFrame.WidthMax = 640;
        listFrame.Width = 640;
        // Content height differs by screen, 985 for the longer option list and 540 for the push
        // list, with 270 visible at a time.
        listFrame.HeightMax = isOptionOn ? 985 : 540;
        listFrame.Height = 270;
        listFrame.drawScrollBerWidth = false;
        listFrame.drawScrollBerHeight = true;
        listFrame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0f);

        //ここからスプライト系を詰める
        tempsb = new SpriteAnimeObject();
        // Sprite 0 is outside the form; _main positions the OK button from it, so it has to stay
        // first in the list.
        tempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "option2" + ".bytes");
        tempsb.ChangeSeq((short)0);
        tempsb.m_scale = new Vector3(1f, 1f, 1f);
        tempsb.m_pos = new Vector3(0, 0, 0);
        temppopupsprite = new GGenePopObject.PopupSprite();
        temppopupsprite.sprites = tempsb;
        temppopupsprite.isInForm = false;
        SpriteObj.Add(temppopupsprite);

        //ココを項目ごとに区切ってわける
        if (isOptionOn == true)
        {
            //まんなかのウィンドウ
            set_Option();
        }
        else
        {
            set_Push();
        }

        //ここまでスプライト系を詰める


        //あとはポップアップにこれ送るのこった
        popup.sprites = SpriteObj;
        // The lists are handed to the popup before the updates below, which address popup.sprites
        // and popup.buttons by index.
        popup.buttons = ButtonObj;
        popup.m_listFrame = listFrame;
        popup.init();
        //ON/OFFのスプライトを押した場所に応じて置き換える
        if (isOptionOn == true)
        {
            // Refreshes all seven toggle pairs from the buffer; set_On_Off_Sprite maps the same
            // type numbers to different rows on each screen.
            for (byte i = 0; i < 7; i++)
            {
                set_On_Off_Sprite(i);
            }

            // Digits and knob position come from the buffered volume: 0.25 gives FLOOR(25.5) = 25,
            // drawn as "25", and knob x 0.25 * 365 + 165 = 256.25, the inverse of the drag mapping
            // in list_callMain.
            set_Volume(0, IRes.Math.Common.FLOOR(m_save_buffer.bgm_volume * 100 + 0.5f).ToString());
            popup.sprites[9].sprites.m_pos.x = m_save_buffer.bgm_volume * 365f + 165f;
            set_Volume(1, IRes.Math.Common.FLOOR(m_save_buffer.se_volume * 100 + 0.5f).ToString());
            popup.sprites[13].sprites.m_pos.x = m_save_buffer.se_volume * 365f + 165f;
            set_Volume(2, IRes.Math.Common.FLOOR(m_save_buffer.voice_volume * 100 + 0.5f).ToString());
            popup.sprites[17].sprites.m_pos.x = m_save_buffer.voice_volume * 365f + 165f;
        }
        else
        {
            for (byte i = 0; i < 7; i++)
            {
                set_On_Off_Sprite(i);
            }
        }

        iscreate = true;
    }

    /// <summary>
    /// オプション用の構造体作るゾーン
    /// </summary>
    private void set_Option()
    {
        // Builds the option list. The add order fixes every index used elsewhere: sprites 1 and 2
        // outside the form, 3 to 8 row labels, 9, 13 and 17 the knobs each followed by three digit
        // sprites, 21 to 26 further labels; button 0 is the screen switch, then buttons 1 to 19 in
        // the order list_callMain's switch expects. Inserting or reordering entries shifts all of
        // these.
        SpriteAnimeObject tempTempsb = new SpriteAnimeObject();
        tempTempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "option2" + ".bytes");
        tempTempsb.ChangeSeq((short)23);
        tempTempsb.m_scale = new Vector3(1f, 1f, 1f);
        tempTempsb.m_pos = new Vector3(15, 2, 0);
        tempTempsb.Update();
        temppopupsprite = new GGenePopObject.PopupSprite();
        temppopupsprite.sprites = tempTempsb;
        temppopupsprite.isInForm = false;
        SpriteObj.Add(temppopupsprite);

        //戻るを押すともとに戻る
        tempTempsb = new SpriteAnimeObject();
        tempTempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "option2" + ".bytes");
        tempTempsb.ChangeSeq((short)26);
        tempbutton = new GGenePopObject.PopupButton();
        tempbutton.button.setSpriteAnime(tempTempsb, 0, 0, false, false);
        tempbutton.button.Width = 100f;
        tempbutton.button.Height = 40f;
        tempbutton.button.Pos = new Vector3(115f, 2f, 0);
        tempbutton.button.noTouchIndex = 26;
        tempbutton.button.onTouchIndex = 26;
        tempbutton.button.m_touchSe = 4;
        // Switches to the push screen by rebuilding; the buffered values carry over.
        tempbutton.button.m_callback = () => {
            isOptionOn = false;
            resetObj();
        };
        tempbutton.isInForm = false;
        ButtonObj.Add(tempbutton);


        //オプション埋め込み
        tempTempsb = new SpriteAnimeObject();
        tempTempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "option2" + ".bytes");
        tempTempsb.ChangeSeq((short)37);
        tempTempsb.m_scale = new Vector3(1, 1, 1);
        tempTempsb.m_pos = new Vector3(40, 55, 0);
        tempTempsb.Update();
        temppopupsprite = new GGenePopObject.PopupSprite();
        temppopupsprite.sprites = tempTempsb;
        temppopupsprite.isInForm = false;
        SpriteObj.Add(temppopupsprite);

        // Four row sprites at y 0, 75, 150 and 225, the first three using sequences 4 to 6 and the
        // last 47; they become sprites 3 to 6, and set_On_Off_Sprite dims 4 to 6 while muted.
        for (byte i = 0; i < 4; ++i)
        {
            tempTempsb = new SpriteAnimeObject();
            tempTempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "option2" + ".bytes");
            if (i < 3)
                tempTempsb.ChangeSeq((short)(i + 4));
            else
                tempTempsb.ChangeSeq((short)47);
            tempTempsb.m_scale = new Vector3(1, 1, 1);
            tempTempsb.m_pos = new Vector3(25, i * 75, 0);
            tempTempsb.Update();
            temppopupsprite = new GGenePopObject.PopupSprite();
            temppopupsprite.sprites = tempTempsb;
            temppopupsprite.isInForm = true;
            SpriteObj.Add(temppopupsprite);
        }

        //バトルイベントスキップ
        tempTempsb = new SpriteAnimeObject();
        tempTempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "option2" + ".bytes");
        tempTempsb.ChangeSeq((short)8);
        tempTempsb.m_scale = new Vector3(1, 1, 1);
        tempTempsb.m_pos = new Vector3(25, 311, 0);
        tempTempsb.Update();
        temppopupsprite = new GGenePopObject.PopupSprite();
        temppopupsprite.sprites = tempTempsb;
        temppopupsprite.isInForm = true;
        SpriteObj.Add(temppopupsprite);

        //開催予定告知
        tempTempsb = new SpriteAnimeObject();
        tempTempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "option2" + ".bytes");
        tempTempsb.ChangeSeq((short)39);
        tempTempsb.m_scale = new Vector3(1, 1, 1);
        tempTempsb.m_pos = new Vector3(25, 400, 0);
        temppopupsprite = new GGenePopObject.PopupSprite();
        temppopupsprite.sprites = tempTempsb;
        temppopupsprite.isInForm = true;
        SpriteObj.Add(temppopupsprite);



        //ボタンを押したときに動く内容、とりあえず見やすく
        //***************************　各ボタンの処理　***************************
        ButtonObj.Add(create_Button(new Vector3(300, 11, 0)));          //サウンドON
        ButtonObj.Add(create_Button(new Vector3(470, 11, 0)));          //サウンドOFF

        //BGM_ボリューム
        tempTempsb = new SpriteAnimeObject();
        tempTempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "option2" + ".bytes");
        tempTempsb.ChangeSeq((short)3);
        tempTempsb.m_scale = new Vector3(1, 1, 1);
        tempTempsb.m_pos = new Vector3(165f, 110f, 0);
        tempTempsb.Update();
        temppopupsprite = new GGenePopObject.PopupSprite();
        temppopupsprite.sprites = tempTempsb;
        temppopupsprite.isInForm = true;
        SpriteObj.Add(temppopupsprite);
        // Three digit sprites 12 apart starting at x 555, just above the knob row; set_Volume
        // fills them as hundreds, tens and units.
        for (int i = 0; i < 3; ++i)
        {
            tempTempsb = new SpriteAnimeObject();
            tempTempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "option2" + ".bytes");
            tempTempsb.ChangeSeq((short)27);
            tempTempsb.m_scale = new Vector3(1, 1, 1);
            tempTempsb.m_pos = new Vector3(555f + i * 12, 100, 0);
            tempTempsb.Update();
            temppopupsprite = new GGenePopObject.PopupSprite();
            temppopupsprite.sprites = tempTempsb;
            temppopupsprite.isInForm = true;
            SpriteObj.Add(temppopupsprite);
        }

        //SE_ボリューム
        tempTempsb = new SpriteAnimeObject();
        tempTempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "option2" + ".bytes");
        tempTempsb.ChangeSeq((short)3);
        tempTempsb.m_scale = new Vector3(1f, 1f, 1f);
        tempTempsb.m_pos = new Vector3(165f, 185f, 0);
        tempTempsb.Update();
        temppopupsprite = new GGenePopObject.PopupSprite();
        temppopupsprite.sprites = tempTempsb;
        temppopupsprite.isInForm = true;
        SpriteObj.Add(temppopupsprite);
        for (int i = 0; i < 3; ++i)
        {
            tempTempsb = new SpriteAnimeObject();
            tempTempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "option2" + ".bytes");
            tempTempsb.ChangeSeq((short)27);
            tempTempsb.m_scale = new Vector3(1f, 1f, 1f);
            tempTempsb.m_pos = new Vector3(555f + i * 12, 175, 0);
            tempTempsb.Update();
            temppopupsprite = new GGenePopObject.PopupSprite();
            temppopupsprite.sprites = tempTempsb;
            temppopupsprite.isInForm = true;
            SpriteObj.Add(temppopupsprite);
        }

        //ボイス_ボリューム
        tempTempsb = new SpriteAnimeObject();
        tempTempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "option2" + ".bytes");
        tempTempsb.ChangeSeq((short)3);
        tempTempsb.m_scale = new Vector3(1f, 1f, 1f);
        tempTempsb.m_pos = new Vector3(165f, 260, 0);
        tempTempsb.Update();
        temppopupsprite = new GGenePopObject.PopupSprite();
        temppopupsprite.sprites = tempTempsb;
        temppopupsprite.isInForm = true;
        SpriteObj.Add(temppopupsprite);
        for (int i = 0; i < 3; ++i)
        {
            tempTempsb = new SpriteAnimeObject();
            tempTempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "option2" + ".bytes");
            tempTempsb.ChangeSeq((short)27);
            tempTempsb.m_scale = new Vector3(1f, 1f, 1f);
            tempTempsb.m_pos = new Vector3(555f + i * 12, 250, 0);
            tempTempsb.Update();
            temppopupsprite = new GGenePopObject.PopupSprite();
            temppopupsprite.sprites = tempTempsb;
            temppopupsprite.isInForm = true;
            SpriteObj.Add(temppopupsprite);
        }

        // Buttons 3 to 5 are transparent hit areas with no sprite, one per slider row;
        // list_callMain moves the matching knob while one of them is touched.
        tempbutton = new GGenePopObject.PopupButton();
        tempbutton.button.ImageColor = new Color(0, .3f, .3f, 0f);
        tempbutton.button.Width = 375f;
        tempbutton.button.Height = 45f;
        tempbutton.button.Text = "";
        tempbutton.button.Pos = new Vector3(345f, 110f, 0f);
        tempbutton.isInForm = true;
        ButtonObj.Add(tempbutton);

        tempbutton = new GGenePopObject.PopupButton();
        tempbutton.button.ImageColor = new Color(0, .3f, .3f, 0f);
        tempbutton.button.Width = 375f;
        tempbutton.button.Height = 45f;
        tempbutton.button.Text = "";
        tempbutton.button.Pos = new Vector3(345f, 185f, 0f);
        tempbutton.button.m_touchSe = 3;
        tempbutton.isInForm = true;
        ButtonObj.Add(tempbutton);

        tempbutton = new GGenePopObject.PopupButton();
        tempbutton.button.ImageColor = new Color(0, .3f, .3f, 0f);
        tempbutton.button.Width = 375f;
        tempbutton.button.Height = 45f;
        tempbutton.button.Text = "";
        tempbutton.button.Pos = new Vector3(345f, 260f, 0f);
        tempbutton.button.m_touchSe = 11;
        tempbutton.isInForm = true;
        ButtonObj.Add(tempbutton);

        //バトルイベントスキップON/OFF
        ButtonObj.Add(create_Button(new Vector3(300, 322, 0)));         //エフェクトスキップON
        ButtonObj.Add(create_Button(new Vector3(470, 322, 0)));         //エフェクトスキップOFF

        //開催予定告知ON/OFF
        ButtonObj.Add(create_Button(new Vector3(300, 411, 0)));         //開催予定告知ON
        ButtonObj.Add(create_Button(new Vector3(470, 411, 0)));         //開催予定告知OFF

        //NO_DISP_XRガチャ
        tempTempsb = new SpriteAnimeObject();
        tempTempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "option2" + ".bytes");
        tempTempsb.ChangeSeq((short)45);
        tempTempsb.m_scale = new Vector3(1, 1, 1);
        tempTempsb.m_pos = new Vector3(25, 485, 0);
        temppopupsprite = new GGenePopObject.PopupSprite();
        temppopupsprite.sprites = tempTempsb;
        temppopupsprite.isInForm = true;
        SpriteObj.Add(temppopupsprite);
        ButtonObj.Add(create_Button(new Vector3(300, 496, 0)));         //XRガチャON
        ButtonObj.Add(create_Button(new Vector3(470, 496, 0)));         //XRガチャOFF

        //NO_DISP_SRガチャ
        tempTempsb = new SpriteAnimeObject();
        tempTempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "option2" + ".bytes");
        tempTempsb.ChangeSeq((short)43);
        tempTempsb.m_scale = new Vector3(1, 1, 1);
        tempTempsb.m_pos = new Vector3(25, 570, 0);
        temppopupsprite = new GGenePopObject.PopupSprite();
        temppopupsprite.sprites = tempTempsb;
        temppopupsprite.isInForm = true;
        SpriteObj.Add(temppopupsprite);
        ButtonObj.Add(create_Button(new Vector3(300, 581, 0)));         //SRガチャON
        ButtonObj.Add(create_Button(new Vector3(470, 581, 0)));         //SRガチャOFF

        //NO_DISP_URガチャ
        tempTempsb = new SpriteAnimeObject();
        tempTempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "option2" + ".bytes");
        tempTempsb.ChangeSeq((short)44);
        tempTempsb.m_scale = new Vector3(1f, 1, 1);
        tempTempsb.m_pos = new Vector3(25f, 655, 0);
        temppopupsprite = new GGenePopObject.PopupSprite();
        temppopupsprite.sprites = tempTempsb;
        temppopupsprite.isInForm = true;
        SpriteObj.Add(temppopupsprite);
        ButtonObj.Add(create_Button(new Vector3(300, 666, 0)));         //URガチャON
        ButtonObj.Add(create_Button(new Vector3(470, 666, 0)));         //URガチャOFF

        //NO_DISP_限定ガチャ
        tempTempsb = new SpriteAnimeObject();
        tempTempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "option2" + ".bytes");
        tempTempsb.ChangeSeq((short)46);
        tempTempsb.m_scale = new Vector3(1f, 1f, 1f);
        tempTempsb.m_pos = new Vector3(25, 740, 0);
        temppopupsprite = new GGenePopObject.PopupSprite();
        temppopupsprite.sprites = tempTempsb;
        temppopupsprite.isInForm = true;
        SpriteObj.Add(temppopupsprite);
        ButtonObj.Add(create_Button(new Vector3(300, 755, 0)));         //限定ガチャON
        ButtonObj.Add(create_Button(new Vector3(470, 755, 0)));         //限定ガチャOFF

        //ヒント
        tempTempsb = new SpriteAnimeObject();
        tempTempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "option2" + ".bytes");
        tempTempsb.ChangeSeq((short)48);
        tempTempsb.m_scale = new Vector3(1f, 1f, 1f);
        tempTempsb.m_pos = new Vector3(25, 823, 0);
        temppopupsprite = new GGenePopObject.PopupSprite();
        temppopupsprite.sprites = tempTempsb;
        temppopupsprite.isInForm = true;
        SpriteObj.Add(temppopupsprite);
        // The tips button uses sequence 49 instead of the default 17.
        ButtonObj.Add(create_Button(new Vector3(385, 833, 0), 49));         //ヒント表示

        //最初のコマンド
        tempTempsb = new SpriteAnimeObject();
        tempTempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "option2" + ".bytes");
        tempTempsb.ChangeSeq((short)51);
        tempTempsb.m_scale = new Vector3(1f, 1f, 1f);
        tempTempsb.m_pos = new Vector3(25, 908, 0);
        temppopupsprite = new GGenePopObject.PopupSprite();
        temppopupsprite.sprites = tempTempsb;
        temppopupsprite.isInForm = true;
        SpriteObj.Add(temppopupsprite);
        // The picker button shows control2 sequence command_mode + 8, so the current first command
        // decides its sequence; _init has seeded command_mode before this runs.
        ButtonObj.Add(create_PopButton(new Vector3(398f, 918, 0), OptionFirstCommand.command_mode + 8)); //最初のコマンド選択


    }
    //***************************　ボリューム変換処理　***************************
    /// <summary>
    /// ボリュームの数字スプライトを切り替える
    /// </summary>
    /// <param name="type">毎度の判定条件</param>
    /// <param name="val">ボリュームの情報文字列</param>
    private void set_Volume(byte type, string val)
    {
        // Writes a percent string of one to three characters into one slider's three digit
        // sprites: type 0, 1 or 2 selects the group starting at sprite 10, 14 or 18. All three are
        // first reset to 27 so no digit from a longer previous value stays, then digits are
        // right-aligned at 27 + digit; type 1 with "7" sets sprite 16 to 34.
        if (type == 0)
            b1 = 10;
        else if (type == 1)
            b1 = 14;
        else if (type == 2)
            b1 = 18;

        //最初に全項目に入れ直す、そうしないとタッチ移動時に残る
        for (int i = b1; i < b1 + 3; ++i)
            popup.sprites[i].sprites.ChangeSeq((short)27);
        // Any other length, including 0, leaves all three at 27; a non-digit character would make
        // short.Parse throw. A type above 2 reuses b1 from the previous call.
        switch (val.Length)
        {
            case 1:
                popup.sprites[b1 + 2].sprites.ChangeSeq((short)(27 + short.Parse(val.ToString())));
                break;
            case 2:
                popup.sprites[b1 + 1].sprites.ChangeSeq((short)(27 + short.Parse(val[0].ToString())));
                popup.sprites[b1 + 2].sprites.ChangeSeq((short)(27 + short.Parse(val[1].ToString())));
                break;
            case 3:
                popup.sprites[b1 + 0].sprites.ChangeSeq((short)(27 + short.Parse(val[0].ToString())));
                popup.sprites[b1 + 1].sprites.ChangeSeq((short)(27 + short.Parse(val[1].ToString())));
                popup.sprites[b1 + 2].sprites.ChangeSeq((short)(27 + short.Parse(val[2].ToString())));
                break;
        }
    }

    //********************************************　プッシュ通知　*********************************************

    //***************************プッシュ通知用構造体作るゾーン***************************
    /// <summary>
    /// プッシュ
    /// </summary>
    private void set_Push()
    {
        //戻るを押すともとに戻る
        SpriteAnimeObject tempTempsb = new SpriteAnimeObject();
        // Builds the push list: button 0 returns to the option screen, sprites 1 and 2 sit outside
        // the form, sprite 3 is the master row and sprites 4 to 9 the six individual rows,
        // matching type + 3 in set_On_Off_Sprite. Buttons 1/2 form the master pair and 3/4 through
        // 13/14 the individual pairs, in buffer order.
        tempTempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "option2" + ".bytes");
        tempTempsb.ChangeSeq((short)24);
        tempTempsb.m_scale = new Vector3(1, 1, 1);
        tempbutton = new GGenePopObject.PopupButton();
        tempbutton.button.setSpriteAnime(tempTempsb, 0, 0, false, false);
        tempbutton.button.Width = 100f;
        tempbutton.button.Height = 40f;
        tempbutton.button.Pos = new Vector3(15f, 2f, 0);
        tempbutton.button.noTouchIndex = 24;
        tempbutton.button.onTouchIndex = 24;
        tempbutton.button.m_touchSe = 4;
        tempbutton.isInForm = false;
        //ポップアップの再生成で直したゾーン
        tempbutton.button.m_callback = () =>
        {
            isOptionOn = true;
            resetObj();
        };
        ButtonObj.Add(tempbutton);

        //プッシュ埋め込み
        tempTempsb = new SpriteAnimeObject();
        tempTempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "option2" + ".bytes");
        tempTempsb.ChangeSeq((short)25);
        tempTempsb.m_scale = new Vector3(1, 1, 1);
        tempTempsb.m_pos = new Vector3(115, 2, 0);
        tempTempsb.Update();
        temppopupsprite = new GGenePopObject.PopupSprite();
        temppopupsprite.sprites = tempTempsb;
        temppopupsprite.isInForm = false;
        SpriteObj.Add(temppopupsprite);

        tempTempsb = new SpriteAnimeObject();
        tempTempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "option2" + ".bytes");
        tempTempsb.ChangeSeq((short)38);
        tempTempsb.m_scale = new Vector3(1, 1, 1);
        tempTempsb.m_pos = new Vector3(40, 55, 0);
        tempTempsb.Update();
        temppopupsprite = new GGenePopObject.PopupSprite();
        temppopupsprite.sprites = tempTempsb;
        temppopupsprite.isInForm = false;
        SpriteObj.Add(temppopupsprite);

        tempTempsb = new SpriteAnimeObject();
        tempTempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "option2" + ".bytes");
        tempTempsb.ChangeSeq((short)10);
        tempTempsb.m_scale = new Vector3(1, 1, 1);
        tempTempsb.m_pos = new Vector3(25, 0, 0);
        tempTempsb.Update();
        temppopupsprite = new GGenePopObject.PopupSprite();
        temppopupsprite.sprites = tempTempsb;
        temppopupsprite.isInForm = true;
        SpriteObj.Add(temppopupsprite);

        // Row i sits at y 90 + 75i, and its buttons below sit 11 lower at 101 + 75i.
        for (int i = 0; i < 6; ++i)
        {
            tempTempsb = new SpriteAnimeObject();
            tempTempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "option2" + ".bytes");
            tempTempsb.ChangeSeq((short)(11 + i));
            tempTempsb.m_scale = new Vector3(1, 1, 1);
            tempTempsb.m_pos = new Vector3(25, (i * 75) + 90, 0);
            tempTempsb.Update();
            temppopupsprite = new GGenePopObject.PopupSprite();
            temppopupsprite.sprites = tempTempsb;
            temppopupsprite.isInForm = true;
            SpriteObj.Add(temppopupsprite);
        }

        //***************************各ボタンの処理***************************
        ButtonObj.Add(create_Button(new Vector3(300, 11, 0)));          //ALL_プッシュON
        ButtonObj.Add(create_Button(new Vector3(470, 11, 0)));          //ALL_プッシュOFF

        for (int i = 0; i < 6; ++i)
        {
            ButtonObj.Add(create_Button(new Vector3(300, (i * 75) + 101, 0)));          //各プッシュON
            ButtonObj.Add(create_Button(new Vector3(470, (i * 75) + 101, 0)));          //各プッシュOFF
        }
    }

    //***************************オプション用ボタン生成***************************
    /// <summary>
    /// オプションで使うボタンを生成。
    /// </summary>
    /// <param name="pos">このボタンの位置関係</param>
    /// <returns>生成したボタンを返す</returns>
    private GGenePopObject.PopupButton create_Button(
        Vector3 pos,
        int type = 0)
    {
        // typeが0の場合は、ボタン単体
        if (type == 0) type = 17;

        // Builds an in-form button of 100 by 45 from option2 at pos; type 0 stands for sequence
        // 17, and the touched and untouched indices are both set to that sequence.
        SpriteAnimeObject tempSurface = new SpriteAnimeObject();
        tempSurface.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "option2" + ".bytes");
        tempSurface.ChangeSeq((short)type);

        GGenePopObject.PopupButton button = new GGenePopObject.PopupButton();
        button.button.setSpriteAnime(tempSurface, 0, 0, false, false);
        button.button.Width = 100f;
        button.button.Height = 45f;
        button.button.m_touchSe = 4;
        button.button.Pos = pos;
        button.button.noTouchIndex = button.button.onTouchIndex = (short)type;
        button.isInForm = true;

        return button;
    }

    //***************************オプション用ボタン生成***************************
    /// <summary>
    /// オプションで使うボタンを生成。
    /// </summary>
    /// <param name="pos">このボタンの位置関係</param>
    /// <param name="type"></param>
    /// <returns>生成したボタンを返す</returns>
    private GGenePopObject.PopupButton create_PopButton(
        Vector3 pos,
        int type)
    {

        // Like create_Button, but from control2 at 0.7 scale with a 120 by 105 area, and type is
        // used directly as the sequence.
        SpriteAnimeObject tempSurface = new SpriteAnimeObject();
        tempSurface.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "control2" + ".bytes");
        tempSurface.ChangeSeq((short)type);
        tempSurface.m_scale = new Vector3(.7f, .7f, 1f);

        GGenePopObject.PopupButton button = new GGenePopObject.PopupButton();
        button.button.setSpriteAnime(tempSurface, 0, 0, false, false);
        button.button.Width = 120f;
        button.button.Height = 105f;
        button.button.m_touchSe = 4;
        button.button.Pos = pos;
        button.button.noTouchIndex = button.button.onTouchIndex = (short)type;
        button.isInForm = true;


        return button;
    }
    //***************************ON/OFF用ボタン管理***************************
    /// <summary>
    /// ONとOFFを押したときに、プッシュのONとOFFと絵を置き換える
    /// </summary>
    /// <param name="type">押したボタン情報</param>
    private void set_On_Off_Sprite(byte type)
    {
        // Redraws one on/off pair from m_save_buffer. check is true when the setting is on (mute
        // 0, a true bool, or a byte equal to 1); the pair then gets sequences 17 and 22, otherwise
        // 19 and 20. It also dims the sound rows while muted, or individual push rows while the
        // master is off.
        SpriteAnimeObject buttonSprite = new SpriteAnimeObject();
        SpriteAnimeObject buttonSprite2 = new SpriteAnimeObject(); //置き換え専用の変数
        buttonSprite.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "option2" + ".bytes");
        buttonSprite2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/" + "option2" + ".bytes");
        short SpriteOffsetIndex_ON_OFF = -1;
        short SpriteOffsetIndex_OFF_ON = -1;

        int buttonIndex = -1;

        bool check = false;

        if (isOptionOn == true)
        {
            //両方trueならtrueに変えて同時にONONやOFFOFFにならないように
            if (
                (type == 0 && m_save_buffer.mute == 0) ||
                (type == 1 && m_save_buffer.battleEventSkip) ||
                (type == 2 && m_save_buffer.Gcoliseum_Notice == 1) ||
                (type == 3 && m_save_buffer.m_sale_haro) ||
                (type == 4 && m_save_buffer.m_sale_sr) ||
                (type == 5 && m_save_buffer.m_sale_ur) ||
                (type == 6 && m_save_buffer.m_sale_limit_op)
                )
                check = true;
            else
                check = false;

            // Option rows: type 0 uses buttons 1/2 and types 1 to 6 use 6/7 up to 16/17; the
            // slider areas 3 to 5 sit between type 0 and type 1, so no single formula fits.
            if (type == 0)
                buttonIndex = 1;
            else if (type == 1)
                buttonIndex = 6;
            else if (type == 2)
                buttonIndex = 8;
            else if (type == 3)
                buttonIndex = 10;
            else if (type == 4)
                buttonIndex = 12;
            else if (type == 5)
                buttonIndex = 14;
            else if (type == 6)
                buttonIndex = 16;
        }
        else
        {
            switch (type)
            {
                case 0:
                    if (m_save_buffer.m_push_all == 1)
                        check = true;
                    else
                        check = false;
                    break;
                case 1:
                    if (m_save_buffer.m_push_notice == 1)
                        check = true;
                    else
                        check = false;
                    break;
                case 2:
                    if (m_save_buffer.m_push_quest == 1)
                        check = true;
                    else
                        check = false;
                    break;
                case 3:
                    if (m_save_buffer.m_push_en == 1)
                        check = true;
                    else
                        check = false;
                    break;
                case 4:
                    if (m_save_buffer.m_push_flea_market == 1)
                        check = true;
                    else
                        check = false;
                    break;
                case 5:
                    if (m_save_buffer.m_push_friend == 1)
                        check = true;
                    else
                        check = false;
                    break;
                case 6:
                    if (m_save_buffer.m_push_gasha_shop == 1)
                        check = true;
                    else
                        check = false;
                    break;
            }

            if (isOptionOn == true)
            {
                buttonIndex = (type * 2) + 2;
            }
            else
            {
                // On the push screen type t uses buttons 2t + 1 and 2t + 2, so type 2,
                // m_push_quest, gives buttons 5 and 6.
                buttonIndex = (type * 2) + 1;
            }

        }
        //trueはOFFにして、正解はONだから、falseの時はONにして、OFFにするの
        if (check == true)
        {
            SpriteOffsetIndex_ON_OFF = 17;
            SpriteOffsetIndex_OFF_ON = 22;
        }
        else
        {
            SpriteOffsetIndex_ON_OFF = 19;
            SpriteOffsetIndex_OFF_ON = 20;
        }


        // On the option screen a type above 6 leaves buttonIndex at -1 and returns before changing
        // anything.
        if (buttonIndex == -1)
            return;

        //OnとOffを切り替え切り替えさせる
        buttonSprite.ChangeSeq(SpriteOffsetIndex_ON_OFF);
        buttonSprite2.ChangeSeq(SpriteOffsetIndex_OFF_ON);

        //ボタンを書き換える
        popup.buttons[buttonIndex].button.setSpriteAnime(buttonSprite, 0, 0, false, false);
        popup.buttons[buttonIndex + 1].button.setSpriteAnime(buttonSprite2, 0, 0, false, false);

        //ON/OFFを入れ直す
        popup.buttons[buttonIndex].button.onTouchIndex = popup.buttons[buttonIndex].button.noTouchIndex = SpriteOffsetIndex_ON_OFF;
        popup.buttons[buttonIndex + 1].button.onTouchIndex = popup.buttons[buttonIndex + 1].button.noTouchIndex = SpriteOffsetIndex_OFF_ON;
        //AlphaColorを変更したりして見せたり見せなかったりさせる

        if (isOptionOn == true)
        {
            //オプションの時
            if (type == 0)
            {
                // The sound row also restores or dims sprites 4 to 6 and 9 to 20, the volume
                // labels, knobs and digits, and sets the knobs' m_speed to 1 or 0.
                if (m_save_buffer.mute == 0)
                {
                    //サウンド
                    popup.sprites[4].sprites.color = new SpriteAnimetion.Color(225f, 225f, 225f, 225f);
                    popup.sprites[5].sprites.color = new SpriteAnimetion.Color(225f, 225f, 225f, 225f);
                    popup.sprites[6].sprites.color = new SpriteAnimetion.Color(225f, 225f, 225f, 225f);


                    for (int i = 9; i < 21; ++i)
                    {
                        //ノブの初期化処理
                        if (i == 9 ||
                            i == 13 ||
                            i == 17)
                        {
                            popup.sprites[i].sprites.m_speed = 1f;
                        }
                        popup.sprites[i].sprites.color = new SpriteAnimetion.Color(225f, 225f, 225f, 225f);
                    }
                }
                else
                {
                    //サウンド
                    popup.sprites[4].sprites.color = new SpriteAnimetion.Color(60f, 60f, 60f, 160f);
                    popup.sprites[5].sprites.color = new SpriteAnimetion.Color(60f, 60f, 60f, 160f);
                    popup.sprites[6].sprites.color = new SpriteAnimetion.Color(60f, 60f, 60f, 160f);

                    for (int i = 9; i < 21; ++i)
                    {//ノブの初期化処理
                        if (i == 9 ||
                            i == 13 ||
                            i == 17)
                        {
                            popup.sprites[i].sprites.m_speed = 0f;
                        }
                        popup.sprites[i].sprites.color = new SpriteAnimetion.Color(60f, 60f, 60f, 160f);
                    }
                }
            }
        }
        else
        {
            //プッシュの時
            //ジャスト処理
            if (type > 0)
            {
                // For individual push rows the master decides: while it is 0 both buttons get
                // m_active false and, with the row label, the darker colour; while it is 1 they
                // are re-enabled at full colour. The master row, type 0, is never dimmed.
                if (m_save_buffer.m_push_all == 0)
                {
                    popup.buttons[buttonIndex].button.m_active = false;
                    popup.buttons[buttonIndex].button.m_object.color = new SpriteAnimetion.Color(60f, 60f, 60f, 160f);
                    popup.buttons[buttonIndex + 1].button.m_active = false;
                    popup.buttons[buttonIndex + 1].button.m_object.color = new SpriteAnimetion.Color(60f, 60f, 60f, 160f);
                    popup.sprites[type + 3].sprites.color = new SpriteAnimetion.Color(60f, 60f, 60f, 160f);
                }
                else
                {
                    popup.buttons[buttonIndex].button.m_active = true;
                    popup.buttons[buttonIndex].button.m_object.color = new SpriteAnimetion.Color(225f, 225f, 225f, 225f);
                    popup.buttons[buttonIndex + 1].button.m_active = true;
                    popup.buttons[buttonIndex + 1].button.m_object.color = new SpriteAnimetion.Color(225f, 225f, 225f, 225f);
                    popup.sprites[type + 3].sprites.color = new SpriteAnimetion.Color(225f, 225f, 225f, 225f);
                }
            }
        }
    }

    //***************************プッシュ情報関係***************************
    private void set_All_Push(byte s)
    {
        // Sets only the master flag, not the six individual flags, then refreshes all seven pairs
        // so the individual rows' enabled state follows it. Every call comes from the push-screen
        // branch of list_callMain, where these types map to push rows.
        m_save_buffer.m_push_all = s;

        for (byte i = 0; i < 7; ++i)
        {
            set_On_Off_Sprite(i);
        }

    }

}
