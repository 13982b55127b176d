/*
 * Runs a login sub-scene where the player types a numeric account ID, a password and a security
 * key, sends them to the server, and on success stores the credentials and replaces the menu stack
 * with a success scene. main acts as a per-frame state machine: modal layers are checked in a
 * fixed order and the first active one takes the frame, so buttons only respond when none is
 * active. The layers are the caution popup, the confirm animation, the takeover button animation,
 * a pending request, the two takeover dialogs and the on-screen keyboard. Network results arrive
 * through callbacks that set shared fields such as m_wait, next, tempID and the dialog fields,
 * which main reads on later frames. When the server sets the takeover flag on a login, two nested
 * dialog classes show a notice and then a GP confirmation before a separate takeover request is
 * sent.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using IRes;
using IRes.Math;
using UnityEngine;


/// <summary>
/// ユーザーログイン画面                                
/// </summary>
class UserLogin : MenuScene.MenuSubScene
{
    #region インスタンス変数

    #region メンバ変数
    /// <summary>
    /// ID入力
    /// </summary>
    string m_account = string.Empty;

    /// <summary>
    /// パスワード入力
    /// </summary>
    string m_pass = string.Empty;

    /// <summary>
    /// セキュリティキー入力
    /// </summary>
    string m_seq = string.Empty;

    /// <summary>
    /// *表示か非表示か
    /// </summary>
    bool hide = true;

    /// <summary>
    /// キーボード
    /// </summary>
    private TouchScreenKeyboard m_key;

#endregion

    #region アニメーション

    /// <summary>
    /// アニメ
    /// </summary>
    SpriteAnimeObject m_anim = new SpriteAnimeObject();

    /// <summary>
    /// アニメ
    /// </summary>
    SpriteAnimeObject m_anim2 = new SpriteAnimeObject();


    /// <summary>
    /// アニメ
    /// </summary>
    SpriteAnimeObject m_anim3 = null;





#endregion

    #region ボタンの宣言

    /// <summary>
    /// m_button is the large confirm area, m_button2 the show/hide icon, m_button3 to m_button5 the
    /// ID, password and security-key fields, m_button6 the account takeover button and m_return the
    /// back button; init sets their sizes and positions.
    /// </summary>
    IResTouchButton m_button = new IResTouchButton();
    IResTouchButton m_button2 = new IResTouchButton();
    IResTouchButton m_button3 = new IResTouchButton();
    IResTouchButton m_button4 = new IResTouchButton();
    IResTouchButton m_button5 = new IResTouchButton();
    IResTouchButton m_button6 = new IResTouchButton();
    IResTouchButton m_return = new IResTouchButton();

#endregion

    #region その他

    /// <summary>
    /// メニューへのポインタ
    /// </summary>
    MenuScene m_manager;

    /// <summary>
    /// When non-null, main passes all input to this popup and returns, and draw renders it last;
    /// the popup's own close callback sets the field back to null.
    /// </summary>
    CautionObject m_caution = null;

    /// <summary>
    /// When set, main invokes it every frame and skips all button handling.
    /// </summary>
    KeyInputWaitCallBack m_call = null;

    /// <summary>
    /// 通信待ち
    /// </summary>
    bool m_wait = false;

    /// <summary>
    /// ログイン成功後に次へ進むか
    /// </summary>
    bool next = false;

    /// <summary>
    /// キー入力
    /// </summary>
    KeyInputManager m_inputManager = null;

    /// <summary>
    /// アカウント引き継ぎ（注意事項）
    /// </summary>
    AccountTakeover m_accountTakeover1 = null;

    /// <summary>
    /// アカウント引き継ぎ（所持GP）
    /// </summary>
    AccountTakeoverGP m_accountTakeover2 = null;

    /// <summary>
    /// 所持GP
    /// </summary>
    int m_moneyTemp = 0;

    /// <summary>
    /// 仮ユーザーID
    /// </summary>
    int tempID = 0;

    /// <summary>
    /// Passed to LoginSuccess together with tempID; among the callbacks here, only the
    /// null-response branch of the login callback assigns it.
    /// </summary>
    string tempName = string.Empty;

    

    /// <summary>
    /// エラーチェック
    /// </summary>
    private MessageChecker m_checker = new MessageChecker();


#endregion

    private delegate void KeyInputWaitCallBack();

    #endregion

    #region Public関数

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="manager">メニューへのポインタ</param>
    public UserLogin(MenuScene manager)
    {

        // Stores the owning menu; every network request, scene replacement and pop on this screen
        // goes through it.
        m_manager = manager;

    }

    public override bool isDrawGuide()
    {
        return false;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public override void init()
    {


        // Every sprite on this screen loads the same animation file and differs only by sequence
        // index; Update is called once here so the object has advanced before the first draw.
        m_anim.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");
        m_anim.ChangeSeq(4);
        m_anim.Update();


        m_anim2.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");
        m_anim2.ChangeSeq(18);
        // m_anim2 sits at the same position as the confirm button m_button and is only updated and
        // drawn while step is 1, as that button's press animation.
        m_anim2.m_pos.Set(248, 366, -1);
        m_anim2.Update();

        #region ボタン設定

        //戻る
        m_return.Width = 80.0f;
        m_return.Height = 80.0f;
        m_return.Pos.Set(670, 420, 0);
        SpriteAnimeObject anim2 = new SpriteAnimeObject();
        anim2.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");
        anim2.ChangeSeq(16);
        m_return.setSpriteAnime(anim2, 0.5f, 0.5f, false, false);
        m_return.onTouchIndex = 17;
        m_return.noTouchIndex = 16;
        m_return.m_touchSe = 3;

        //決定
        m_button.Width = 225;
        m_button.Height = 65;
        m_button.Pos.Set(248, 366, 0);
        m_button.base_x = m_button.base_y = 0;

        //アイコン
        m_button2.Width = 30;
        m_button2.Height = 30;
        m_button2.Pos.Set(190, 238, 0);
        m_button2.base_x = m_button2.base_y = 0;

        //入力欄1
        m_button3.Width = 325;
        m_button3.Height = 38;
        m_button3.Pos.Set(194, 132, 0);
        m_button3.base_x = m_button3.base_y = 0;
        //入力欄2
        m_button4.Width = 325;
        m_button4.Height = 38;
        m_button4.Pos.Set(194, 205, 0);
        m_button4.base_x = m_button4.base_y = 0;
        //入力欄3
        m_button5.Width = 325;
        m_button5.Height = 38;
        m_button5.Pos.Set(194, 315, 0);
        m_button5.base_x = m_button5.base_y = 0;

        SpriteAnimeObject m_free = new SpriteAnimeObject();
        m_free.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");
        m_free.ChangeSeq(42);
        m_button6.setSpriteAnime(m_free, 0, 0, false, false);
        m_button6.Width = 175;
        m_button6.Height = 55;
        m_button6.noTouchIndex = 42;
        m_button6.onTouchIndex = 42;
        m_button6.Pos.Set(380, 250, 0);
        m_button6.m_touchSe = 1;
        m_button6.base_x = m_button6.base_y = 0;

#endregion


        // step is inherited from the base class; main treats 0 as the idle form and 1 as the
        // confirm animation playing.
        step = 0;

    }

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="input">入力デバイス</param>
    public override void main(IResInput input)
    {
        // The caution popup is modal: it takes all input and nothing else in main runs, not even
        // the background animation update at the end.
        if (m_caution != null)
        {
            m_caution.main(input);
            return;
        }

        // Confirm flow: pressing m_button sets step to 1; the press animation plays to its end and
        // is reset to its idle sequence, and only then are the inputs validated. If wordCheck
        // passes, the login request starts; if it fails, step stays 0 and wordCheck's popup is
        // shown.
        if (step == 1)
        {
            m_anim2.Update();
            if (m_anim2.isEnd())
            {
                m_anim2.ChangeSeq(18);
                step = 0;
                if (wordCheck())
                {
                    // m_wait blocks all further handling in main until a success or error callback
                    // clears it.
                    m_manager.connectStart(new NetworkThreadObject[] { createLoginThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE) });
                    m_wait = true;
                }
            }
            return;
        }

        // Takeover button flow: once its press animation ends, frameDraw is set and a WebMenu
        // sub-scene is added; m_anim3 is then cleared so this runs once.
        if (m_anim3 != null)
        {
            m_anim3.Update();
            if (m_anim3.isEnd())
            {
                IResSceneManager.frameDraw = true;
                MenuScene.m_instance.addSubScene(new WebMenu(true, MenuScene.m_instance, NetworkConnectList.BNID_EXCHANGE, true, null));
                m_anim3 = null;
            }
            return;
        }

        if (m_wait)
        {
            return;
        }


        // The notice dialog returns 0 while open, 1 when accepted and 2 when declined; accepting
        // replaces it with the GP dialog built from the money kept from the login response, and
        // declining returns to the form.
        if (m_accountTakeover1 != null)
        {
            int retTemp = m_accountTakeover1.main(input);
            if (retTemp == 1)
            {
                m_accountTakeover1 = null;
                m_accountTakeover2 = new AccountTakeoverGP(m_moneyTemp);
            }
            else if (retTemp == 2)
            {
                m_accountTakeover1 = null;
            }

            return;
        }

        // The GP dialog stays assigned after a successful takeover request, so the !next test is
        // what lets that frame fall through to the next branch and leave the screen.
        if (m_accountTakeover2 != null && !next)
        {
            int retTemp = m_accountTakeover2.main(input);
            if (retTemp == 1)
            {
                // Return 1 means the user also confirmed the GP dialog's own yes/no popup; the
                // takeover request then sends the same ID, password and key as the login.
                m_manager.connectStart(new NetworkThreadObject[] { createAccountTakeoverThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE) });
                m_wait = true;
            }
            else if (retTemp == 2)
            {
                m_accountTakeover2 = null;
            }

            return;
        }

        // While the on-screen keyboard is open it owns the frame; its callback writes an accepted
        // string back into the field, and the manager is dropped once it reports the end.
        if (m_inputManager != null)
        {
            m_inputManager.main();
            if (m_inputManager.isEnd())
            {
                m_inputManager = null;
            }
            return;
        }

        // next is set by a success callback and consumed here once: the account and password go to
        // iOSKeychainPlugin under fixed keys, and the whole scene stack is replaced by
        // LoginSuccess with tempID and tempName.
        if (next)
        {
            next = false;
            iOSKeychainPlugin.setKeychainItem("ggene.user.id",m_account);
            iOSKeychainPlugin.setKeychainItem("ggene.user.password",m_pass);
            m_manager.clearAddScene(new MenuScene.MenuSubScene[]{
                            new LoginSuccess(m_manager, tempID, tempName)});
            return;
        }
        if (m_call != null)
        {
            m_call();
            return;
        }

        //return
        if (m_return.isTouchUp(input))
        {
            // Back resets the title menu state and pops this screen.
            m_manager.InitVerTitle();
            m_manager.SetActiveVer3Title(true);
            m_manager.popScene();
            return;
        }
        //big決定
        else if (m_button.isTouchUp(input))
        {
            step = 1;
            return;
        }
        //アイコン(*)
        else if (m_button2.isTouchUp(input))
        {
            // Flips hide; draw then shows the password either masked or in clear text along with
            // the toggle icon's alternate sprite.
            hide = hide ? false : true;
            return;
        }
        //ID入力
        else if (m_button3.isTouchUp(input))
        {
            // Keyboard callback order: over-long input is dropped silently and the field keeps its
            // old value, so a 24-character ID is ignored while one of 23 goes on.
            // KeyInputManager.isFont then decides between storing the string and showing a caution
            // popup, which blocks main until it is closed.
            m_inputManager = new KeyInputManager(m_account, TouchScreenKeyboardType.Default, (str) =>
            {
                if (!IDLimitCheck(str))
                {
                    return;
                }
                if (KeyInputManager.isFont(str))
                {
                    m_account = str;
                }
                else
                {
                    m_caution = CautionObject.createCheckBoxObject("使用できない文字が含まれています。", string.Empty, () => {
                        m_caution = null;
                    }, string.Empty);
                }
            });
            return;
        }
        //パスワード入力
        else if (m_button4.isTouchUp(input))
        {
            // Same pattern for the password, except that passworkLimitCheck shows its own popup
            // for anything over 16 characters.
            m_inputManager = new KeyInputManager(m_pass, TouchScreenKeyboardType.Default, (str) =>
            {
                if (!passworkLimitCheck(str))
                {
                    return;
                }
                if (KeyInputManager.isFont(str))
                {
                    m_pass = str;
                }
                else
                {
                    m_caution = CautionObject.createCheckBoxObject("使用できない文字が含まれています。", string.Empty, () => {
                        m_caution = null;
                    }, string.Empty);
                }
            });

        }
        //セキュリティキー入力
        else if (m_button5.isTouchUp(input))
        {
            // The security key uses the same 23-character limit as the ID.
            m_inputManager = new KeyInputManager(m_seq, TouchScreenKeyboardType.Default, (str) =>
            {
                if (!securityLimitCheck(str))
                {
                    return;
                }
                if (KeyInputManager.isFont(str))
                {
                    m_seq = str;
                }
                else
                {
                    m_caution = CautionObject.createCheckBoxObject("使用できない文字が含まれています。", string.Empty, () =>
                    {
                        m_caution = null;
                    }, string.Empty);
                }
            });
        }
        //アカウント引き継ぎ
        else if (m_button6.isTouchUp(input))
        {
            // Starts the takeover press animation at the button's position; later frames run the
            // m_anim3 branch in main instead of button handling.
            m_anim3 = new SpriteAnimeObject();
            m_anim3.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");
            m_anim3.ChangeSeq(43);
            m_anim3.m_pos = m_button6.Pos;
        }
        // Frames that end in an earlier return skip this background animation update.
        m_anim.Update();
    }

    //IDが数字かどうか　4文字より大きいか　パスワードに数字とアルファベットがあるか
    bool wordCheck()
    {
        // Checks run in order and stop at the first failure, so only one popup is shown; each
        // popup clears MenuScene.m_instance.m_cautionObject when dismissed.
        int parsedID;
        // The ID must be one or more ASCII digits and also fit in an int: "0012" passes, an empty
        // string fails the regex, and "99999999999" matches the regex but fails TryParse.
        // createLoginThread parses m_account with int.Parse, which relies on this check.
        if (!Regex.Match(m_account, @"^[0-9]+$").Success || !int.TryParse(m_account, out parsedID))
        {
            var list = new[] { GameParameter.T("IDは数字のみで入力してください。", 1.0f, Color.white) };
            CautionObjectOk.createAddObject(() => {
                MenuScene.m_instance.m_cautionObject = null;
            }, list);
            return false;
        }
        else if (m_pass.Length < 5)
        {
            var list = new[] { GameParameter.T("パスワードは、５文字以上の英数字で入力してください。", 1.0f, Color.white) };
            CautionObjectOk.createAddObject(() => {
                MenuScene.m_instance.m_cautionObject = null;
            }, list);
            return false;
        }
        else if (m_pass.Length > 16)
        {
            var list = new[] { GameParameter.T("パスワードは、１６文字以下の英数字で入力してください。", 1.0f, Color.white) };
            CautionObjectOk.createAddObject(() => {
                MenuScene.m_instance.m_cautionObject = null;
            }, list);
            return false;
        }
        else if (Regex.Match(m_pass, @"^[0-9]+$").Success || Regex.Match(m_pass, @"^[a-zA-Z]+$").Success)
        {
            // Reached only for lengths 5 to 16; all-digit or all-letter passwords are rejected, so
            // "12345" and "abcde" fail while "abc12" moves on to the last check.
            var list = new[] { GameParameter.T("パスワードは、英数字を混ぜて入力してください。", 1.0f, Color.white) };
            CautionObjectOk.createAddObject(() => {
                MenuScene.m_instance.m_cautionObject = null;
            }, list);
            return false;
        }
        else if (!Regex.Match(m_pass, @"^[a-zA-Z0-9]+$").Success)
        {
            // The last check rejects anything other than ASCII letters and digits, such as
            // "abc1!", which got past the mixed check because it is neither all digits nor all
            // letters.
            var list = new[] { GameParameter.T("パスワードには半角英数字のみ使用できます。", 1.0f, Color.white) };
            CautionObjectOk.createAddObject(() => {
                MenuScene.m_instance.m_cautionObject = null;
            }, list);
            return false;
        }
        return true;
    }
    bool passworkLimitCheck(string str)
    {
        // Only the upper bound is enforced while typing; the lower bound and character rules wait
        // for wordCheck, so a short password can still be entered and completed before confirming.
        if (str.Length > 16)
        {
            var list = new[] { GameParameter.T("パスワードは、１６文字以下の英数字で入力してください。", 1.0f, Color.white) };
            CautionObjectOk.createAddObject(() => {
                MenuScene.m_instance.m_cautionObject = null;
            }, list);
            return false;
        }
        return true;
    }

    bool IDLimitCheck(string str)
    {
        // Over 23 characters is rejected without a popup, and the keyboard callback then keeps the
        // previous value.
        if(str.Length > 23)
        {
            return false;
        }
        return true;
    }
    bool securityLimitCheck(string str)
    {
        if (str.Length > 23)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 描画
    /// </summary>
    public override void draw()
    {
        // The background is drawn first every frame; when a takeover dialog is open, it is drawn
        // over that background and the form, buttons and text are skipped.
        IRes2DManager.drawSprite("Image/connect_bg", 0, 0, 720, 480, 10, IRes.Math.Matrix44.identity(), 1.0f, 1.0f, 1.0f, 1.0f, 0, 0, 1.0f, 1.0f);

        if (m_accountTakeover1 != null)
        {
            m_accountTakeover1.draw();
            return;
        }
        else if (m_accountTakeover2 != null)
        {
            m_accountTakeover2.draw();
            return;
        }

        m_anim.Draw();

        m_return.draw();

        //アカウント引き継ぎ
        m_button6.draw();

        if (m_anim3 != null)
        {
            m_anim3.Draw();
        }

        //アイコンの切り替え
        if (!hide)
        {
            // The icon's alternate look is drawn from m_anim's sequence 5 at a fixed position,
            // only while the password is visible.
            m_anim.drawSetSequenceAndTime(5, 0, IRes.Math.Matrix44.createTranslate(195, 245, 0));
        }

        //文字
        IRes2DManager.drawText(m_account, 200, 148, -1f, Color.black, 12, 12, TextAnchor.MiddleLeft, new Rect(194,162, 323, 38));
        // Masked mode draws one asterisk per character, so "abc12" shows as "*****" while m_pass
        // keeps the real value.
        if (hide)
        {
            string str = string.Empty;
            for (int i = 0; i < m_pass.Length; i++)
            {
                str += "*";
            }
            IRes2DManager.drawText(str, 200, 220, -1f, Color.black, 12, 12, TextAnchor.MiddleLeft, new Rect(194, 235, 323, 38));
        }
        else
        {
            IRes2DManager.drawText(m_pass, 200, 220, -1f, Color.black, 12, 12, TextAnchor.MiddleLeft, new Rect(194, 235, 323, 38));
        }
        IRes2DManager.drawText(m_seq, 200, 330, -1f, Color.black, 12, 12, TextAnchor.MiddleLeft, new Rect(194, 345, 323, 38));


        // m_anim2 is drawn only during the confirm press animation, after the text.
        if (step == 1)
        {
            m_anim2.Draw();
        }

        if (m_caution != null)
        {
            // Depth over the whole 720x480 area is cleared before the popup, the same step the
            // takeover dialogs take around their window.
            IRes2DManager.clearDepth(0, 0, 720, 480, 100);
            m_caution.draw();
        }
    }

    public override void onGui()
    {
        
    }

    #endregion


    /// <summary>
    /// ログイン用のデータ送受信クラスを生成
    /// </summary>
    /// <returns>ログイン用のデータ送受信クラス</returns>
    NetworkThreadObject createLoginThread(bool dummy = true)
    {
        // The terminal ID is read when the thread object is built, while the setup lambda reads
        // the ID, password and key when it runs; int.Parse on the ID relies on wordCheck having
        // passed.
        var term = LocalSaveData.getTermID();
        return new NetworkThreadObject(new NetworkThreadObject.connectSetup(() =>
        {
            var task = new PrilaLio.GameConnectProt.user_login_Q();
            task.os_type = DeviceMemory.getTermType();
            task.password = m_pass;
            task.user_id = int.Parse(m_account);
            task.term_id = term;
            task.sec_id = m_seq;		//セキュリティシード
            task.os_type = DeviceMemory.getTermType();
            return task;
        }), m_manager.createSuccessCall(new NetworkThreadObject.connectSuccess((PrilaLio.GameConnect.GssProtocolBase r) =>
        {
            // A null response is still treated as success: the form advances with a random
            // temporary ID and a fixed placeholder name.
            if (r == null)
            {
                m_wait = false;
                next = true;

                tempID = GameParameter.getRandum(int.MaxValue);
                tempName = "名称は実装後取得予定";
            }
            else
            {
                // money is kept in m_moneyTemp so the GP dialog can show it if this login leads to
                // a takeover.
                var res = (PrilaLio.GameConnectProt.user_login_R)r;

                m_moneyTemp = res.money;

                //同一端末なら次へ
                if (res.os_check_flag != 1)
                {
                    // Any os_check_flag other than 1 completes the login directly. LocalSaveData
                    // is reset, and if the saved user ID differs from the entered one, or reading
                    // it throws, deletion of the save file is queued on
                    // IResSceneManager.m_callBack instead of done here.
                    m_wait = false;
                    LocalSaveData.init();
                    next = true;

                    try
                    {
                        if (LocalSaveData.user_id != int.Parse(m_account))
                        {
                            IResSceneManager.m_callBack.Add(new IResSceneManager.CallBack(()=> {
                                LocalSaveData.delete_file();
                            }));
                        }
                    }
                    catch (System.Exception)
                    {
                        IResSceneManager.m_callBack.Add(new IResSceneManager.CallBack(()=> {
                            LocalSaveData.delete_file();
                        }));
                    }



                    // The entered ID becomes the saved user ID, the global user ID and tempID,
                    // which the next branch hands to LoginSuccess; the account, password and login
                    // time are saved too.
                    LocalSaveData.setUserID(int.Parse(m_account));
                    GlobalDatas.m_userdata.m_userID = tempID = LocalSaveData.getUserID();
                    LocalSaveData.user_account = m_account;
                    LocalSaveData.password = m_pass;
                    LocalSaveData.m_loginTime = DateTime.Now;
                }
                else
                {
                    // os_check_flag 1 opens the takeover notice; m_wait is cleared in the same
                    // queued callback that creates the dialog, so main never sees m_wait cleared
                    // without the dialog.
                    IResSceneManager.m_callBack.Add(new IResSceneManager.CallBack(()=> {
                        m_wait = false;
                        m_accountTakeover1 = new AccountTakeover();
                    }));
                }
            }
        })), m_manager.createErrorCall(() =>
        {
            // A network error only releases m_wait, leaving the form as it was for another
            // attempt.
            m_wait = false;
        }), dummy);
    }
    //アカウント引き継ぎ用のデータ送受信クラス
    NetworkThreadObject createAccountTakeoverThread(bool dummy = true)
    {
        var term = LocalSaveData.getTermID();
        // retObj is declared before the constructor call so the error lambda can read its
        // error_code when the request fails.
        NetworkThreadObject retObj = null;
        retObj =  new NetworkThreadObject(new NetworkThreadObject.connectSetup(() =>
        {
            var task = new PrilaLio.GameConnectProt.user_takeover_Q();
            task.os_type = DeviceMemory.getTermType();
            task.password = m_pass;
            task.user_id = int.Parse(m_account);
            task.term_id = term;
            task.sec_id = m_seq;		//セキュリティシード
            task.os_type = DeviceMemory.getTermType();
            return task;
        }), m_manager.createSuccessCall(new NetworkThreadObject.connectSuccess((PrilaLio.GameConnect.GssProtocolBase r) =>
        {
            // Success repeats the local-save steps of a direct login and sets next; the GP dialog
            // stays assigned, and main's next branch leaves the screen.
            m_wait = false;
            LocalSaveData.init();

            try
            {
                if (LocalSaveData.user_id != int.Parse(m_account))
                {
                    IResSceneManager.m_callBack.Add(new IResSceneManager.CallBack(()=>{
                        LocalSaveData.delete_file();
                    }));
                }
            }
            catch (System.Exception)
            {
                IResSceneManager.m_callBack.Add(new IResSceneManager.CallBack(()=> {
                    LocalSaveData.delete_file();
                }));
            }

            next = true;
            LocalSaveData.setUserID(int.Parse(m_account));
            GlobalDatas.m_userdata.m_userID = tempID = LocalSaveData.getUserID();
            LocalSaveData.user_account = m_account;
            LocalSaveData.password = m_pass;
            LocalSaveData.m_loginTime = DateTime.Now;
        })), m_manager.createErrorCall(() =>
        {
            m_wait = false;
            // Error code 3119 closes both takeover dialogs and returns to the form; any other
            // error leaves the GP dialog open so the user can try again or decline.
            if(retObj.error_code == 3119)
            {
                m_accountTakeover1 = null;
                m_accountTakeover2 = null;
            }
            
        }), dummy);

        return retObj;
    }

    /// <summary>
    /// Scrollable notice dialog: main returns 0 while open, 1 for yes once the text has been
    /// scrolled to the end, and 2 for no, each only after the press animation finishes.
    /// </summary>
    public class AccountTakeover
    {
        SpriteAnimeObject m_frame = new SpriteAnimeObject();
        SpriteAnimeObject m_anim = new SpriteAnimeObject();
        SpriteAnimeObject m_button = new SpriteAnimeObject();
        SpriteAnimeObject m_scroll = new SpriteAnimeObject();
        IResWindowFrame m_window = new IResWindowFrame();

        IResTouchButton m_yes = new IResTouchButton();
        IResTouchButton m_no = new IResTouchButton();

        CautionObject m_caution = null;

        public bool m_end = false;

        public bool m_touchAnim = false;
        public int m_retval = 0;

        public AccountTakeover()
        {
            m_frame.LoadFromFileResouce("FrameWork/anim/kidou2");
            m_anim.LoadFromFileResouce("FrameWork/anim/kidou2");
            m_button.LoadFromFileResouce("FrameWork/anim/kidou2");
            m_scroll.LoadFromFileResouce("FrameWork/anim/kidou2");

            m_frame.ChangeSeq(24);
            m_button.ChangeSeq(29);
            m_anim.ChangeSeq(28);
            m_scroll.ChangeSeq(27);

            m_frame.Update();
            m_button.Update();

            m_yes.Pos.Set(215, 390, 0);
            m_no.Pos.Set(375, 390, 0);

            m_yes.base_x = m_no.base_x = 0;
            m_yes.base_y = m_no.base_y = 0;
            m_yes.Width = m_no.Width = 120;
            m_yes.Height = m_no.Height = 68;


            // The notice text is drawn by frame_draw, registered on the window so it scrolls with
            // it; the window's own scroll bars and background are off, and m_scroll draws the bar
            // instead.
            m_window.setWindowSize(485, 165, 485, 185);
            m_window.m_pos.set(95, 180, 0);
            m_window.drawScrollBerHeight = false;
            m_window.drawScrollBerWidth = false;
            m_window.drawBackSprite = false;
            m_window.addObject(new IResCallBackObject(frame_main, frame_draw));
        }
        public int main(IResInput input)
        {
            if(m_caution != null)
            {
                m_caution.main(input);
                if(m_caution.isEnd())
                {
                    m_caution = null;
                    return m_retval;
                }
            }

            if (m_touchAnim)
            {
                m_anim.Update();
                if (m_anim.isEnd())
                {
                    m_touchAnim = false;
                    if (m_retval == 1)
                    {
                        return m_retval;
                    }
                    return m_retval;
                }
            }
            else
            {
                // Yes counts only once m_end is set by scrolling to the bottom; no is accepted at
                // any time.
                if (m_yes.isTouchUp(input) && m_end)
                {
                    m_anim.m_pos.Set(215, 390, 0);
                    m_anim.Update();
                    m_touchAnim = true;
                    m_retval = 1;
                    m_anim.ChangeSeq(28);
                }
                else if (m_no.isTouchUp(input))
                {
                    m_anim.m_pos.Set(375, 390, 0);
                    m_anim.Update();
                    m_touchAnim = true;
                    m_retval = 2;
                    m_anim.ChangeSeq(28);
                }
            }
            m_window.main(input);
            // m_end latches true once the bottom of the content is reached and is never reset, so
            // scrolling back up keeps yes enabled.
            if (m_window.m_scroll.y + m_window.Height >= m_window.HeightMax)
            {
                m_end = true;
            }
            m_scroll.m_pos.x = 586;
            // Maps the scroll offset to a thumb y from 180 to 309: offset 0 gives 180, the full
            // offset HeightMax - Height gives 309, and half of it gives 244.5.
            m_scroll.m_pos.y = 180 + (m_window.m_scroll.y) * (1.0f / (m_window.HeightMax - m_window.Height)) * (309f - 180f);

            m_scroll.Update();
            m_frame.Update();
            m_button.Update();
            return 0;
        }
        public void draw()
        {
            m_frame.Draw();
            m_scroll.Draw();
            IRes2DManager.clearDepth(0, 0, 720, 480, 100);
            m_window.draw();
            IRes2DManager.clearDepth(0, 0, 720, 480, 100);
            // m_button is drawn only until the end of the text has been reached.
            if (!m_end)
            {
                m_button.Draw();
            }
            if (m_touchAnim)
            {
                m_anim.Draw();
            }
            if(m_caution != null)
            {
                m_caution.draw();
            }
        }


        public int frame_main(IResInput input)
        {
            return 0;
        }

        public void frame_draw(IRes.Math.Vector3 scr)
        {
            IRes2DManager.drawText("引き継ぎ時の注意事項\n\n引き継ぎは必ず電波の良い所で行ってください。\n引き継ぎ前と後との端末でOSが異なる場合、\n現在お客様が所持されている、現存GPが全て消費さ\nれます。\n引き継ぎにより、消費されたGPは一切の返却・賠償\nが認められませんので、予めご了承ください。", 0, 5, 0, Color.black, 10, 10, TextAnchor.UpperLeft);
        }
    }

    /// <summary>
    /// Second takeover dialog: the same notice window and yes/no buttons, plus the GP amount drawn
    /// as digit sprites and a yes/no popup before it reports acceptance.
    /// </summary>
    public class AccountTakeoverGP
    {

        List<SpriteAnimeObject> m_gpAnim = new List<SpriteAnimeObject>();

        SpriteAnimeObject m_frame = new SpriteAnimeObject();
        SpriteAnimeObject m_anim = new SpriteAnimeObject();
        SpriteAnimeObject m_button = new SpriteAnimeObject();
        SpriteAnimeObject m_scroll = new SpriteAnimeObject();
        IResWindowFrame m_window = new IResWindowFrame();

        IResTouchButton m_yes = new IResTouchButton();
        IResTouchButton m_no = new IResTouchButton();

        CautionObject m_caution = null;

        public bool m_end = false;

        public bool m_touchAnim = false;
        public int m_retval = 0;

        public AccountTakeoverGP(int gp)
        {
            m_frame.LoadFromFileResouce("FrameWork/anim/kidou2");
            m_anim.LoadFromFileResouce("FrameWork/anim/kidou2");
            m_button.LoadFromFileResouce("FrameWork/anim/kidou2");
            m_scroll.LoadFromFileResouce("FrameWork/anim/kidou2");

			m_frame.ChangeSeq(41);
            m_button.ChangeSeq(29);
            m_anim.ChangeSeq(28);
            m_scroll.ChangeSeq(27);

            m_frame.Update();
            m_button.Update();

            m_yes.Pos.Set(215, 390, 0);
            m_no.Pos.Set(375, 390, 0);

            m_yes.base_x = m_no.base_x = 0;
            m_yes.base_y = m_no.base_y = 0;
            m_yes.Width = m_no.Width = 120;
            m_yes.Height = m_no.Height = 68;


            m_window.setWindowSize(485, 165, 485, 185);
            m_window.m_pos.set(95, 180, 0);
            m_window.drawScrollBerHeight = false;
            m_window.drawScrollBerWidth = false;
            m_window.drawBackSprite = false;
            m_window.addObject(new IResCallBackObject(frame_main, frame_draw));

            // Builds the GP display: index 0 is a label sprite, then one sprite per decimal digit
            // of gp, with sequences 30 to 39 for digits 0 to 9; a character outside the switch,
            // such as a minus sign, gets no ChangeSeq call.
            string str = gp.ToString();
            var anim = new SpriteAnimeObject();
            anim.LoadFromFileResouce("FrameWork/anim/kidou2");
            anim.m_pos.x = 420;
            anim.m_pos.y = 112;

            anim.ChangeSeq(40);
            m_gpAnim.Add(anim);

            foreach(char c in str)
            {
                SpriteAnimeObject obj = new SpriteAnimeObject();
                obj.LoadFromFileResouce("FrameWork/anim/kidou2");
                switch(c)
                {
                    case '0':
                        obj.ChangeSeq(30);
                        break;
                    case '1':
                        obj.ChangeSeq(31);
                        break;
                    case '2':
                        obj.ChangeSeq(32);
                        break;
                    case '3':
                        obj.ChangeSeq(33);
                        break;
                    case '4':
                        obj.ChangeSeq(34);
                        break;
                    case '5':
                        obj.ChangeSeq(35);
                        break;
                    case '6':
                        obj.ChangeSeq(36);
                        break;
                    case '7':
                        obj.ChangeSeq(37);
                        break;
                    case '8':
                        obj.ChangeSeq(38);
                        break;
                    case '9':
                        obj.ChangeSeq(39);
                        break;
                }
                // m_pos is set here, but draw passes an explicit translation for each digit
                // sprite.
                obj.m_pos.x = 200 + m_gpAnim.Count * 20;
                obj.m_pos.y = 112;
                m_gpAnim.Add(obj);
            }

            for(int i=0;i<m_gpAnim.Count;i++)
            {
                m_gpAnim[i].Update();
            }

            
        }
        public int main(IResInput input)
        {
            if (m_caution != null)
            {
                m_caution.main(input);
                if (m_caution.isEnd())
                {
                    m_caution = null;
                    // Confirm trace: yes and its animation set m_retval to 1 and open the yes/no
                    // popup. Accepting sets 3, which becomes a single return of 1 with m_retval
                    // reset to 0; refusing sets 0, so 0 is returned and the dialog stays open.
                    if(m_retval == 3)
                    {
                        m_retval = 0;
                        return 1;
                    }
                    return m_retval;
                }
                // While the popup is open, the dialog returns 0 and takes no other input.
                return 0;
            }

            if (m_touchAnim)
            {
                m_anim.Update();
                if (m_anim.isEnd())
                {
                    m_touchAnim = false;
                    if (m_retval == 1)
                    {
                        m_caution = CautionObject.createYesNoObject("引き継ぎ時の注意事項と所持GP消費について\n確認、同意をした上で引き継ぎを実行しますか？", () => { m_retval = 3; }, () => { m_retval = 0; });
                    }
                    else
                    {
                        // Only the no path returns straight after its animation, with 2.
                        return m_retval;
                    }
                }
            }
            else
            {
                if (m_yes.isTouchUp(input) && m_end)
                {
                    m_anim.m_pos.Set(215, 390, 0);
                    m_anim.Update();
                    m_touchAnim = true;
                    m_retval = 1;
                    m_anim.ChangeSeq(28);
                }
                else if (m_no.isTouchUp(input))
                {
                    m_anim.m_pos.Set(375, 390, 0);
                    m_anim.Update();
                    m_touchAnim = true;
                    m_retval = 2;
                    m_anim.ChangeSeq(28);
                }
            }
            // The window and scroll thumb update on every frame that reaches here, including while
            // a press animation plays.
            m_window.main(input);
            if (m_window.m_scroll.y + m_window.Height >= m_window.HeightMax)
            {
                m_end = true;
            }
            m_scroll.m_pos.x = 586;
            // Same scroll mapping as the notice dialog but with a top of 172, giving a range of
            // 172 to 309.
            m_scroll.m_pos.y = 172 + (m_window.m_scroll.y) * (1.0f / (m_window.HeightMax - m_window.Height)) * (309f - 172f);

            m_scroll.Update();
            m_frame.Update();
            m_button.Update();
            for (int i = 0; i < m_gpAnim.Count; i++)
            {
                m_gpAnim[i].Update();
            }
            return 0;
        }
        public void draw()
        {
            m_frame.Draw();
            // Digits are drawn right-aligned from x 350 leftward in steps of 21, last digit first:
            // for gp 305, Count is 4, and i = 3, 2, 1 place 5, 0 and 3 at x 350, 329 and 308.
            // Index 0, the label, is drawn without a translation.
            for (int i = m_gpAnim.Count-1; i > 0; i--)
            {
                m_gpAnim[i].Draw(Matrix44.createTranslate(350 - (m_gpAnim.Count-1-i) * 21, 112, 0));
            }
            m_gpAnim[0].Draw();
            m_scroll.Draw();
            IRes2DManager.clearDepth(0, 0, 720, 480, 100);
            m_window.draw();
            IRes2DManager.clearDepth(0, 0, 720, 480, 100);
            if (!m_end)
            {
                m_button.Draw();
            }
            if (m_touchAnim)
            {
                m_anim.Draw();
            }
            if (m_caution != null)
            {
                m_caution.draw();
            }
        }


        public int frame_main(IResInput input)
        {
            return 0;
        }

        public void frame_draw(IRes.Math.Vector3 scr)
        {
            IRes2DManager.drawText("引き継ぎ時の注意事項\n\n引き継ぎは必ず電波の良い所で行ってください。\n引き継ぎ前と後との端末でOSが異なる場合、\n現在お客様が所持されている、現存GPが全て消費さ\nれます。\n引き継ぎにより、消費されたGPは一切の返却・賠償\nが認められませんので、予めご了承ください。", 0, 5, 0, Color.black, 10, 10, TextAnchor.UpperLeft);
        }
    }
}
