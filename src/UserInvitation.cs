/*
 * Runs the invitation-ID screen. The text field opens a numeric keyboard, the main button
 * validates the entered ID, and the skip button sends ID "0". Both paths set dni and then queue a
 * ticket fetch and the invitation thread through m_manager.connectStart. m_wait keeps main() idle
 * until the callbacks clear it. After next is set, main() replaces the scene with
 * InformationScene, sets LocalSaveData.is_login to 1 and saves.
 */
using System.Text.RegularExpressions;
using static PrilaLio.GameConnectProt;
using IRes;
using IRes.Math;
using UnityEngine;

internal class UserInvitation : MenuScene.MenuSubScene
{
	private delegate void KeyInputWaitCallBack();

	private string m_pass = string.Empty;

	private TouchScreenKeyboard m_key;

	private MenuScene m_manager;

	private SpriteAnimeObject m_anim = new SpriteAnimeObject();

	private SpriteAnimeObject m_anim2 = new SpriteAnimeObject();

	private IResTouchButton m_button = new IResTouchButton();

	private IResTouchButton m_button2 = new IResTouchButton();

	private IResTouchButton m_skip = new IResTouchButton();

	/// <summary>
	/// The invitation ID sent in the request; it is "0" when skipped.
	/// </summary>
	private string temp_id = "0";

	private bool m_wait;

	private bool next;

	/// <summary>
	/// Per-frame poll for an open keyboard. While set, main() runs only this delegate, which clears
	/// itself when the keyboard closes.
	/// </summary>
	private UserInvitation.KeyInputWaitCallBack m_call;

	private CautionObject m_caution;

	public UserInvitation(MenuScene manager)
	{
		m_manager = manager;
	}

	public override bool isDrawGuide()
	{
		return false;
	}

	public override void init()
	{
		m_anim.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");
		m_anim.ChangeSeq(6);
		m_anim.Update();
		m_anim2.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");
		m_anim2.ChangeSeq(18);
		m_anim2.m_pos.Set(248f, 311f, -1f);
		m_anim2.Update();
		m_button.Width = 225f;
		m_button.Height = 65f;
		m_button.Pos.Set(248f, 312f, 0f);
		m_button.base_x = (m_button.base_y = 0f);
		m_button2.Width = 325f;
		m_button2.Height = 38f;
		m_button2.Pos.Set(194f, 202f, 0f);
		m_button2.base_x = (m_button2.base_y = 0f);
		// In main(), dni 1 plays the button animation before connecting, 2 connects on the next
		// frame, and 0 is idle input.
		dni = 0;
		m_pass = string.Empty;
		m_skip.Width = 80f;
		m_skip.Height = 80f;
		m_skip.Pos.Set(670f, 50f, 0f);
		SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
		spriteAnimeObject.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");
		spriteAnimeObject.ChangeSeq(21);
		m_skip.setSpriteAnime(spriteAnimeObject, 0.5f, 0.5f, false, false);
		m_skip.onTouchIndex = 22;
		m_skip.noTouchIndex = 21;
		m_skip.m_touchSe = 3;
	}

	public override void main(IResInput input)
	{
		if (m_wait)
		{
			return;
		}
		if (m_call != null)
		{
			m_call();
			return;
		}
		if (m_caution != null)
		{
			m_caution.main(input);
			return;
		}
		if (dni == 1)
		{
			m_anim2.Update();
			if (m_anim2.isEnd())
			{
				m_anim2.ChangeSeq(18);
				dni = 0;
				// m_wait is set before connectStart. The ticket callback clears it, and so do the
				// invitation callbacks.
				m_wait = true;
				m_manager.connectStart(new NetworkThreadObject[]
				{
					LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE, new LocalSaveData.Callback(delegate
					{
						m_wait = false;
					}), false, string.Empty),
					createInvitationThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE)
				});
			}
		}
		else if (dni == 2)
		{
			dni = 0;
			m_wait = true;
			m_manager.connectStart(new NetworkThreadObject[]
			{
				LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE, new LocalSaveData.Callback(delegate
				{
					m_wait = false;
				}), false, string.Empty),
				createInvitationThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE)
			});
		}
		else
		{
			if (next)
			{
				m_manager.clearAddScene(new MenuScene.MenuSubScene[]
				{
					new InformationScene(m_manager, true)
				});
				LocalSaveData.is_login = 1;
				LocalSaveData.save_file();
				return;
			}
			if (m_skip.isTouchUp(input))
			{
				dni = 2;
				// Skipping sends invitation ID "0" without any validation.
				temp_id = "0";
			}
			if (m_button.isTouchUp(input))
			{
				// Validation order: empty, equal to the player's own user_id (same prompt as
				// empty), then digits only. For example, "12a" fails the last test, while "123"
				// sets dni to 1.
				if (m_pass.Length == 0)
				{
					m_caution = CautionObject.createCheckBoxObject("招待IDを入力してください。", string.Empty, delegate
					{
						m_caution = null;
					}, string.Empty);
					return;
				}
				if (m_pass == LocalSaveData.user_id.ToString())
				{
					m_caution = CautionObject.createCheckBoxObject("招待IDを入力してください。", string.Empty, delegate
					{
						m_caution = null;
					}, string.Empty);
					return;
				}
				if (!Regex.Match(m_pass, "^[0-9]+$").Success)
				{
					m_caution = CautionObject.createCheckBoxObject("招待IDは数字のみで入力してください。", string.Empty, delegate
					{
						m_caution = null;
					}, string.Empty);
					return;
				}
				dni = 1;
				temp_id = m_pass;
			}
			else if (m_button2.isTouchUp(input))
			{
				// Either path stores a poll delegate in m_call. The iOS6iPadKeybordObject path
				// writes m_pass from its callback, while the Unity path copies m_key.text only
				// when done, so a cancel keeps the old text.
				if (iOS6iPadKeybordObject.isUse())
				{
					iOS6iPadKeybordObject.open(m_pass, 0, delegate(string str)
					{
						m_pass = str;
					});
					m_call = delegate
					{
						iOS6iPadKeybordObject.waitmain();
						if (!iOS6iPadKeybordObject.isOpen())
						{
							m_key = null;
							m_call = null;
						}
					};
				}
				else
				{
					m_key = TouchScreenKeyboard.Open(m_pass, TouchScreenKeyboardType.NumberPad);
					m_call = delegate
					{
						if (m_key.done)
						{
							m_pass = m_key.text;
							m_key = null;
							m_call = null;
						}
						else if (!m_key.active)
						{
							m_key = null;
							m_call = null;
						}
					};
				}
			}
			else
			{
				// The idle animation only advances on frames where neither input button was
				// pressed.
				m_anim.Update();
			}
		}
	}

	public override void draw()
	{
		IRes2DManager.drawSprite("Image/connect_bg", 0f, 0f, 720f, 480f, 10f, Matrix44.identity(), 1f, 1f, 1f, 1f, 0f, 0f, 1f, 1f);
		m_anim.Draw();
		if (dni == 1)
		{
			m_anim2.Draw();
		}
		// Drawn in black offset by 2 pixels, then in white, so the black copy shows as a shadow.
		IRes2DManager.drawText("招待ＩＤをお持ちの方は、入力してください。\n今ならお得なアイテムをＧＥＴする事が出来ます！", 362f, 432f, 0f, Color.black, 12f, 12f, TextAnchor.MiddleCenter);
		IRes2DManager.drawText("招待ＩＤをお持ちの方は、入力してください。\n今ならお得なアイテムをＧＥＴする事が出来ます！", 360f, 430f, 0f, Color.white, 12f, 12f, TextAnchor.MiddleCenter);
		m_skip.draw();
		IRes2DManager.sendBuffer();
		IRes2DManager.clearDepth(0f, 0f, 720f, 480f, 100f);
		IRes2DManager.setDepthEnable(false);
		// The field box is drawn with depth testing off, then m_pass is drawn with reversed depth,
		// between two sendBuffer calls.
		IRes2DManager.drawSprite(string.Empty, 0f, 0f, 322f, 35f, -10f, Matrix44.createTranslate(195f, 210f, 0f), 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f);
		IRes2DManager.setDepthEnable(true);
		IRes2DManager.setDepthReverse(true);
		IRes2DManager.drawOneText(m_pass, 200f, 223f, 0f, Color.black, 10f, 10f, TextAnchor.MiddleLeft);
		IRes2DManager.sendBuffer();
		IRes2DManager.setDepthReverse(false);
		if (m_caution != null)
		{
			IRes2DManager.clearDepth(0f, 0f, 720f, 480f, 100f);
			m_caution.draw();
		}
	}

	public override void onGui()
	{
	}

    private NetworkThreadObject createInvitationThread(bool dummy = true)
    {
        NetworkThreadObject networkThreadObject = null;
        // networkThreadObject is declared first so that the error delegate can read m_isSkip on
        // the same object it is passed to. On success, the ticket ID is deleted and next is set
        // whether or not the response is null.
        networkThreadObject = new NetworkThreadObject(delegate
        {
            invitation_code_Q invitation_code_Q = new invitation_code_Q();
            invitation_code_Q.user_id = LocalSaveData.getUserID();
            invitation_code_Q.ticket_id = LocalSaveData.getTicketID();
            invitation_code_Q.invitation_id = this.temp_id;
            return invitation_code_Q;
        }, m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
        {
            LocalSaveData.deleteTicketID();
            if (r == null)
            {
                this.next = true;
                this.m_wait = false;
                return;
            }
            this.m_wait = false;
            this.next = true;
        }), m_manager.createErrorCall(delegate
        {
            // m_wait is always cleared here. Only when m_isSkip is set is the ticket ID deleted
            // and a retry message shown; closing it resets dni to 0.
            this.m_wait = false;
            if (networkThreadObject.m_isSkip)
            {
                LocalSaveData.deleteTicketID();
                this.m_caution = CautionObject.createCheckBoxObject("通信に失敗しました。再度通信をしてください。", string.Empty, delegate
                {
                    this.dni = 0;
                    this.m_caution = null;
                }, string.Empty);
            }
        }), dummy, 200, 0, false, string.Empty);
        // The error numbers are attached after construction, before the object is returned to
        // connectStart.
        networkThreadObject.m_skipErrorNumber = new System.Collections.Generic.List<int>();
        networkThreadObject.m_skipErrorNumber.Add(3300);
        networkThreadObject.m_skipErrorNumber.Add(3301);
        networkThreadObject.m_skipErrorNumber.Add(3302);
        return networkThreadObject;
    }
}
