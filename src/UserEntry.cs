/*
 * Runs the new-account registration screen. A nickname field and two password fields are edited
 * through KeyInputManager, and the check box toggles password masking. The enter button plays an
 * animation, validates the fields in wordCheck and then asks for confirmation. On yes, three
 * network threads are queued through m_manager.connectStart: user entry, ticket fetch and
 * push-record send. The entry thread's callbacks hand control back to main() through the wait and
 * next flags. Once next is set, main() stores the credentials and replaces the scene with
 * EntrySuccess.
 */
using System;
using System.Text.RegularExpressions;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using IRes;
using IRes.Math;
using UnityEngine;

internal class UserEntry : MenuScene.MenuSubScene
{
	private MenuScene m_manager;

	/// <summary>
	/// 0 is normal input. 1 means the enter animation in m_anim2 is playing, and validation runs
	/// when it ends.
	/// </summary>
	private int m_mode;

	/// <summary>
	/// When true, draw() shows both passwords as text; otherwise each character is drawn as an
	/// asterisk.
	/// </summary>
	private bool isPassDraw;

	private SpriteAnimeObject m_anim = new SpriteAnimeObject();

	/// <summary>
	/// Non-null while a keyboard session is open. main() forwards each frame to it and ignores all
	/// buttons until it ends.
	/// </summary>
	private KeyInputManager m_inputManager;

	private string nickname = string.Empty;

	private string password = string.Empty;

	private string password2 = string.Empty;

	private string osType = "2";

	/// <summary>
	/// Set when the registration request is queued and cleared by the entry thread's success or
	/// error callback. While true, main() does nothing in mode 0.
	/// </summary>
	private bool wait;

	/// <summary>
	/// Set by the entry success callback; the next main() call then finishes registration.
	/// </summary>
	private bool next;

	/// <summary>
	/// User ID from the entry response, copied into LocalSaveData.user_id and the keychain when
	/// next is handled.
	/// </summary>
	private int m_tempID;

	private IResTouchButton m_return = new IResTouchButton();

	private IResTouchButton m_check = new IResTouchButton();

	private IResTouchButton m_name = new IResTouchButton();

	private IResTouchButton m_pass1 = new IResTouchButton();

	private IResTouchButton m_pass2 = new IResTouchButton();

	private IResTouchButton m_enter = new IResTouchButton();

	private SpriteAnimeObject m_anim2 = new SpriteAnimeObject();

	public string m_seq = "dummey-code";

	/// <summary>
	/// Captured from LocalSaveData.getTermID() in the confirmation handler and sent as term_id by
	/// the entry request.
	/// </summary>
	private string temp_termID = string.Empty;

	private CautionObject m_caution;

	/// <summary>
	/// While non-null, main() ignores all input; onGui() clears it once onGuimain() returns true.
	/// </summary>
	private MultiTouchShutter m_shutter;

	public UserEntry(MenuScene manager)
	{
		m_manager = manager;
	}

	public override bool isDrawGuide()
	{
		return false;
	}

	/// <summary>
	/// All the animations come from the same kidou2 file with different sequence numbers. The field
	/// buttons get no sprite and zero base offsets, so they act as plain hit rectangles that
	/// closely match the rectangles draw() clips the text to.
	/// </summary>
	public override void init()
	{
		m_anim.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");
		m_anim.ChangeSeq(8);
		m_anim.Update();
		m_anim2.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");
		m_anim2.ChangeSeq(18);
		m_anim2.m_pos.Set(248f, 368f, -1f);
		m_anim2.Update();
		m_return.Width = 80f;
		m_return.Height = 80f;
		m_return.Pos.Set(670f, 420f, 0f);
		SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
		spriteAnimeObject.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");
		spriteAnimeObject.ChangeSeq(16);
		m_return.setSpriteAnime(spriteAnimeObject, 0.5f, 0.5f, false, false);
		m_return.onTouchIndex = 17;
		m_return.noTouchIndex = 16;
		m_return.m_touchSe = 3;
		m_check.Width = 30f;
		m_check.Height = 30f;
		m_check.Pos.Set(190f, 318f, 0f);
		m_check.base_x = (m_check.base_y = 0f);
		m_name.Width = 324f;
		m_name.Height = 36f;
		m_name.Pos.Set(194f, 130f, 0f);
		m_name.base_x = (m_name.base_y = 0f);
		m_pass1.Width = 324f;
		m_pass1.Height = 36f;
		m_pass1.Pos.Set(194f, 203f, 0f);
		m_pass1.base_x = (m_pass1.base_y = 0f);
		m_pass2.Width = 324f;
		m_pass2.Height = 36f;
		m_pass2.Pos.Set(194f, 275f, 0f);
		m_pass2.base_x = (m_pass2.base_y = 0f);
		m_enter.Width = 225f;
		m_enter.Height = 64f;
		m_enter.Pos.Set(248f, 368f, 0f);
		m_enter.base_x = (m_enter.base_y = 0f);
		m_mode = 0;
		m_shutter = MultiTouchShutter.createObject(0f, 100, 100, 445f, 445f, 360f, 240f);
	}

    /// <summary>
    /// Handles one frame with a fixed priority: shutter, then the enter animation (mode 1), then in
    /// mode 0 the pending request, finished registration and open keyboard. After those, at most
    /// one button per frame, in the order return, check, name, pass1, pass2, enter.
    /// </summary>
    public override void main(IResInput input)
    {
        if (m_caution != null)
        {
            m_caution.main(input);
            return;
        }
        if (m_shutter != null)
        {
            return;
        }
        if (m_mode == 1)
        {
            m_anim2.Update();
            if (m_anim2.isEnd())
            {
                m_anim2.ChangeSeq(18);
                m_mode = 0;
                // Validation happens only after the animation ends. On failure, wordCheck has
                // already shown its message and the screen stays in mode 0 for editing.
                if (!wordCheck())
                {
                    return;
                }
                IResFontSystem.IResStringData[] array = new IResFontSystem.IResStringData[]
                {
                    GameParameter.T("ユーザー情報を登録してよろしいですか？\n（以後、変更する事はできません）", 1f, Color.white)
                };
                // wait is set before connectStart so that main() stays idle until the entry thread
                // reports back. Every push setting is switched on and saved by
                // PushSaveData.save().
                CautionObjectYesNo.createAddObject(delegate {
                    wait = true;
                    LocalSaveData.m_push_all = 1;
                    LocalSaveData.m_push_notice = 1;
                    LocalSaveData.m_push_quest = 1;
                    LocalSaveData.m_push_en = 1;
                    LocalSaveData.m_push_flea_market = 1;
                    LocalSaveData.m_push_friend = 1;
                    LocalSaveData.m_push_gasha_shop = 1;
                    // The entry request reads temp_termID when it runs, so this must be set before
                    // connectStart queues the thread.
                    temp_termID = LocalSaveData.getTermID();
                    m_manager.connectStart(new NetworkThreadObject[]
                    {
                        createEntryUser(NetworkSetting.IS_DUMMY_CONNECT_TITLE),
                        LocalSaveData.createGetTicketThread(MenuScene.m_instance, false, null, false, string.Empty),
                        PushSaveData.createSendPushRecordThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE)
                    });
                    MenuScene.m_instance.m_cautionObject = null;
                    PushSaveData.save();
                }, delegate {
                    // Either answer clears MenuScene.m_instance.m_cautionObject, which closes the
                    // dialog. No leaves all fields unchanged.
                    MenuScene.m_instance.m_cautionObject = null;
                }, array);
                return;
            }
        }
        else
        {
            if (wait)
            {
                return;
            }
            if (next)
            {
                // The credentials go to LocalSaveData, the user data and the iOS keychain before
                // EntrySuccess is built from them and the sec_id held in m_seq.
                LocalSaveData.user_id = m_tempID;
                LocalSaveData.password = password;
                GlobalDatas.m_userdata.m_userName = nickname;
                iOSKeychainPlugin.setKeychainItem("ggene.user.id", m_tempID.ToString());
                iOSKeychainPlugin.setKeychainItem("ggene.user.password", password);
                EntrySuccess entrySuccess = new EntrySuccess(m_manager, LocalSaveData.user_id, GlobalDatas.m_userdata.m_userName, LocalSaveData.password, m_seq);
                m_manager.clearAddScene(new MenuScene.MenuSubScene[]
                {
                    entrySuccess
                });
                return;
            }
            if (m_inputManager != null)
            {
                m_inputManager.main();
                // Dropping the finished manager lets the buttons respond again from the next
                // frame.
                if (m_inputManager.isEnd())
                {
                    m_inputManager = null;
                }
                return;
            }
            if (m_return.isTouchUp(input))
            {
                m_manager.InitVerTitle();
                m_manager.popScene(1);
                m_manager.SetActiveVer3Title(true);
                return;
            }
            if (m_check.isTouchUp(input))
            {
                // Toggling only changes how draw() renders the passwords; the stored strings are
                // untouched.
                isPassDraw = !isPassDraw;
                return;
            }
            if (m_name.isTouchUp(input))
            {
                m_inputManager = new KeyInputManager(nickname, TouchScreenKeyboardType.Default, delegate(string str)
                {
                    // Text over 12 characters is rejected with a message, and nickname keeps its
                    // old value.
                    if (!nickNameLimitCheck(str))
                    {
                        return;
                    }
                    int length = str.Length;
                    // Disallowed characters are stripped rather than rejected. For example,
                    // "Abc12" becomes "Abc", and because 5 != 3 a notice is shown, but the
                    // stripped value is kept.
                    nickname = KeyInputManager.convertNickname(str);
                    if (length != nickname.Length)
                    {
                        IResFontSystem.IResStringData[] array2 = new IResFontSystem.IResStringData[]
                        {
                            GameParameter.T("使用できない文字を削除しました。\nひらがな、カタカナ、漢字、アルファベットが使用できます。", 1f, Color.white)
                        };
                        CautionObjectOk.createAddObject(delegate
                        {
                            MenuScene.m_instance.m_cautionObject = null;
                        }, array2);
                        return;
                    }
                });
                return;
            }
            if (m_pass1.isTouchUp(input))
            {
                m_inputManager = new KeyInputManager(password, TouchScreenKeyboardType.Default, delegate(string str)
                {
                    if (!passworkLimitCheck(str))
                    {
                        return;
                    }
                    // Text that passes isFont replaces password; otherwise a notice is shown and
                    // the old value stays.
                    if (KeyInputManager.isFont(str))
                    {
                        password = str;
                        return;
                    }
                    IResFontSystem.IResStringData[] array2 = new IResFontSystem.IResStringData[]
                    {
                        GameParameter.T("使用できない文字が含まれています。", 1f, Color.white)
                    };
                    CautionObjectOk.createAddObject(delegate
                    {
                        MenuScene.m_instance.m_cautionObject = null;
                    }, array2);
                });
                return;
            }
            if (m_pass2.isTouchUp(input))
            {
                // Same handling as the first password field, but it writes password2, which
                // wordCheck later compares with password.
                m_inputManager = new KeyInputManager(password2, TouchScreenKeyboardType.Default, delegate(string str)
                {
                    if (!passworkLimitCheck(str))
                    {
                        return;
                    }
                    if (KeyInputManager.isFont(str))
                    {
                        password2 = str;
                        return;
                    }
                    IResFontSystem.IResStringData[] array2 = new IResFontSystem.IResStringData[]
                    {
                        GameParameter.T("使用できない文字が含まれています。", 1f, Color.white)
                    };
                    CautionObjectOk.createAddObject(delegate
                    {
                        MenuScene.m_instance.m_cautionObject = null;
                    }, array2);
                });
                return;
            }
            if (m_enter.isTouchUp(input))
            {
                // Validation is deferred: mode 1 plays m_anim2 first, and main() validates when it
                // ends.
                m_mode = 1;
            }
        }
    }

    /// <summary>
    /// Draws the background and the field text clipped to each field's rectangle, with the
    /// passwords masked or plain. Then it draws the return button, the enter animation in mode 1,
    /// any caution, and last the shutter after a depth clear.
    /// </summary>
    public override void draw()
    {
        IRes2DManager.drawSprite("Image/connect_bg", 0f, 0f, 720f, 480f, 10f, Matrix44.identity(), 1f, 1f, 1f, 1f, 0f, 0f, 1f, 1f);
        m_anim.drawSetSequenceAndTime(8, 0f, Matrix44.identity());
        IRes2DManager.drawText(nickname, 195f, 150f, 0f, Color.black, 10f, 10f, TextAnchor.MiddleLeft, new Rect(194f, 130f, 322f, 36f));
        if (isPassDraw)
        {
            IRes2DManager.drawText(password, 195f, 220f, 0f, Color.black, 10f, 10f, TextAnchor.MiddleLeft, new Rect(194f, 203f, 322f, 36f));
            IRes2DManager.drawText(password2, 195f, 293f, 0f, Color.black, 10f, 10f, TextAnchor.MiddleLeft, new Rect(194f, 275f, 322f, 36f));
            // Sequence 5 is drawn beside the check box only while the passwords are shown.
            m_anim.drawSetSequenceAndTime(5, 0f, Matrix44.createTranslate(195f, 315f, -1f));
        }
        else
        {
            // The mask is as long as the password; for example, "abc12" is drawn as five
            // asterisks.
            string text = string.Empty;
            for (int i = 0; i < password.Length; i++)
            {
                text += "*";
            }
            IRes2DManager.drawText(text, 195f, 220f, 0f, Color.black, 10f, 10f, TextAnchor.MiddleLeft, new Rect(194f, 203f, 322f, 36f));
            text = string.Empty;
            for (int j = 0; j < password2.Length; j++)
            {
                text += "*";
            }
            IRes2DManager.drawText(text, 195f, 293f, 0f, Color.black, 10f, 10f, TextAnchor.MiddleLeft, new Rect(194f, 275f, 322f, 36f));
        }
        m_return.draw();
        if (m_mode == 1)
        {
            m_anim2.Draw();
        }
        if (m_caution != null)
        {
            m_caution.draw();
        }
        IRes2DManager.clearDepth(0f, 0f, 720f, 480f, 100f);
        if (m_shutter != null)
        {
            m_shutter.draw();
        }
    }

    /// <summary>
    /// Builds the registration thread. The first delegate builds user_entry_Q from the current
    /// fields when the thread runs, and m_manager wraps the success and error delegates. dummy and
    /// the remaining arguments go straight to NetworkThreadObject.
    /// </summary>
    private NetworkThreadObject createEntryUser(bool dummy = true)
    {
        return new NetworkThreadObject(delegate
        {
            user_entry_Q user_entry_Q = new user_entry_Q();
            user_entry_Q.nick_name = nickname;
            user_entry_Q.os_type = DeviceMemory.getTermType();
            user_entry_Q.password = password;
            user_entry_Q.term_id = temp_termID;
            user_entry_Q.register_date = LocalSaveData.logoSceneTime;
            return user_entry_Q;
        }, m_manager.createSuccessCall(delegate(GssProtocolBase r)
        {
            // A null response still completes registration. m_tempID then comes from
            // GameParameter.getRandum(2147483647) rather than the server, and m_seq keeps its
            // current value.
            if (r == null)
            {
                wait = false;
                next = true;
                m_tempID = GameParameter.getRandum(2147483647);
                return;
            }
            user_entry_R user_entry_R = (user_entry_R)r;
            // LocalSaveData.init() is called before setUserID stores the returned ID. sec_id goes
            // into m_seq for EntrySuccess.
            LocalSaveData.init();
            m_tempID = user_entry_R.user_id;
            m_seq = user_entry_R.sec_id;
            LocalSaveData.setUserID(user_entry_R.user_id);
            wait = false;
            next = true;
        }), m_manager.createErrorCall(delegate
        {
            // Only wait is cleared, so next stays false and the user can press enter again.
            wait = false;
        }), dummy, 200, 0, false, string.Empty);
    }

    public override void onGui()
    {
        if (m_shutter != null && m_shutter.onGuimain())
        {
            m_shutter = null;
        }
    }

	/// <summary>
	/// Checks run in a fixed order and stop at the first failure, showing one message. Nickname:
	/// empty, disallowed characters, over 12. Password: empty, under 5, over 16, only digits or
	/// only letters, non-ASCII-alphanumeric, then mismatch with password2.
	/// </summary>
	private bool wordCheck()
	{
		if (nickname.Length <= 0)
		{
			IResFontSystem.IResStringData[] data = new IResFontSystem.IResStringData[]
			{
				GameParameter.T("ニックネームを入力してください。", 1f, Color.white)
			};
			CautionObjectOk.createAddObject(delegate
			{
				MenuScene.m_instance.m_cautionObject = null;
			}, data);
			return false;
		}
		if (!KeyInputManager.isNickname(nickname))
		{
			IResFontSystem.IResStringData[] data2 = new IResFontSystem.IResStringData[]
			{
				GameParameter.T("ニックネームに使用できない文字が含まれています。", 1f, Color.white)
			};
			CautionObjectOk.createAddObject(delegate
			{
				MenuScene.m_instance.m_cautionObject = null;
			}, data2);
			return false;
		}
		if (nickname.Length > 12)
		{
			IResFontSystem.IResStringData[] data3 = new IResFontSystem.IResStringData[]
			{
				GameParameter.T("ニックネームは、１２文字以内で入力してください。", 1f, Color.white)
			};
			CautionObjectOk.createAddObject(delegate
			{
				MenuScene.m_instance.m_cautionObject = null;
			}, data3);
			return false;
		}
		if (password.Length <= 0)
		{
			IResFontSystem.IResStringData[] data4 = new IResFontSystem.IResStringData[]
			{
				GameParameter.T("パスワードを入力してください。", 1f, Color.white)
			};
			CautionObjectOk.createAddObject(delegate
			{
				MenuScene.m_instance.m_cautionObject = null;
			}, data4);
			return false;
		}
		if (password.Length < 5)
		{
			IResFontSystem.IResStringData[] data5 = new IResFontSystem.IResStringData[]
			{
				GameParameter.T("パスワードは、５文字以上の英数字で入力してください。", 1f, Color.white)
			};
			CautionObjectOk.createAddObject(delegate
			{
				MenuScene.m_instance.m_cautionObject = null;
			}, data5);
			return false;
		}
		if (password.Length > 16)
		{
			IResFontSystem.IResStringData[] data6 = new IResFontSystem.IResStringData[]
			{
				GameParameter.T("パスワードは、１６文字以下の英数字で入力してください。", 1f, Color.white)
			};
			CautionObjectOk.createAddObject(delegate
			{
				MenuScene.m_instance.m_cautionObject = null;
			}, data6);
			return false;
		}
		// A whole-string match means only one kind of character, such as "12345" or "abcde"; mixed
		// input such as "ab1cd" matches neither test.
		if (Regex.Match(password, "^[0-9]+$").Success || Regex.Match(password, "^[a-zA-Z]+$").Success)
		{
			IResFontSystem.IResStringData[] data7 = new IResFontSystem.IResStringData[]
			{
				GameParameter.T("パスワードは、英数字を混ぜて入力してください。", 1f, Color.white)
			};
			CautionObjectOk.createAddObject(delegate
			{
				MenuScene.m_instance.m_cautionObject = null;
			}, data7);
			return false;
		}
		// This runs after the mix test, so "abc1!" reaches here and is rejected for the "!", as is
		// any full-width character.
		if (!Regex.Match(password, "^[a-zA-Z0-9]+$").Success)
		{
			IResFontSystem.IResStringData[] data8 = new IResFontSystem.IResStringData[]
			{
				GameParameter.T("パスワードには半角英数字のみ使用できます。", 1f, Color.white)
			};
			CautionObjectOk.createAddObject(delegate
			{
				MenuScene.m_instance.m_cautionObject = null;
			}, data8);
			return false;
		}
		// Exact, case-sensitive comparison with the second entry.
		if (password != password2)
		{
			IResFontSystem.IResStringData[] data9 = new IResFontSystem.IResStringData[]
			{
				GameParameter.T("パスワードの再入力が間違っています。", 1f, Color.white)
			};
			CautionObjectOk.createAddObject(delegate
			{
				MenuScene.m_instance.m_cautionObject = null;
			}, data9);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Used by both password keyboard callbacks. Over 16 characters shows the same message as
	/// wordCheck, and the caller keeps the old value.
	/// </summary>
	private bool passworkLimitCheck(string str)
	{
		if (str.Length > 16)
		{
			IResFontSystem.IResStringData[] data = new IResFontSystem.IResStringData[]
			{
				GameParameter.T("パスワードは、１６文字以下の英数字で入力してください。", 1f, Color.white)
			};
			CautionObjectOk.createAddObject(delegate
			{
				MenuScene.m_instance.m_cautionObject = null;
			}, data);
			return false;
		}
		return true;
	}

	/// <summary>
	/// The length is checked on the raw keyboard text, before convertNickname strips any
	/// characters.
	/// </summary>
	private bool nickNameLimitCheck(string str)
	{
		if (str.Length > 12)
		{
			IResFontSystem.IResStringData[] data = new IResFontSystem.IResStringData[]
			{
				GameParameter.T("ニックネームは、１２文字以内で入力してください。", 1f, Color.white)
			};
			CautionObjectOk.createAddObject(delegate
			{
				MenuScene.m_instance.m_cautionObject = null;
			}, data);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Returns false if str contains any word in the fixed list as a substring, and true otherwise.
	/// </summary>
	private bool spellCheck(string str)
	{
		string[] array = new string[]
		{
			"テスト"
		};
		string[] array2 = array;
		for (int i = 0; i < array2.Length; i++)
		{
			string value = array2[i];
			if (str.Contains(value))
			{
				return false;
			}
		}
		return true;
	}
}
