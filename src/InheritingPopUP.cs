/*
 * Builds a popup that slides up and shows the user's nickname and ID beside two fields filled from
 * the server, with one button that passes all four values to a mail app. _init lays out eleven
 * static sprites, the button and four text slots. startConnect returns a ticket thread and a
 * request whose success handler fills texts[1] and texts[3] from the response's password and
 * sec_id, then deletes the ticket. A button tap plays an effect, and when the effect ends _main
 * opens a mailto URL built from the current texts. The transition overrides tie the popup's end
 * animation to the scene's end callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

internal class InheritingPopUP : GGeneObjectInterface
{
	private GGenePopObject popup;

	private SpriteAnimeObject button_effect;

	/// <summary>
	/// Nickname and ID are read from the global user data when this object is constructed, so later
	/// changes do not reach the popup.
	/// </summary>
	private string m_nickname = GlobalDatas.m_userdata.m_userName;

	private string m_id = GlobalDatas.m_userdata.m_userID.ToString();

	public override void _init()
	{
		List<GGenePopObject.PopupButton> list = new List<GGenePopObject.PopupButton>();
		List<GGenePopObject.PopupSprite> list2 = new List<GGenePopObject.PopupSprite>();
		List<GGenePopObject.PopTextInf> list3 = new List<GGenePopObject.PopTextInf>();
		SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
		GGenePopObject.PopupSprite popupSprite = new GGenePopObject.PopupSprite();
		GGenePopObject.PopupButton popupButton = new GGenePopObject.PopupButton();
		SpriteAnimeObject spriteAnimeObject2 = new SpriteAnimeObject();
		// The single button uses sequence 2 of kidou4 at (500, 370); _main reads it as buttons[0].
		spriteAnimeObject2.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "kidou4"));
		spriteAnimeObject2.ChangeSeq(2);
		spriteAnimeObject2.m_scale = new Vector3(1f, 1f, 1f);
		spriteAnimeObject2.Update();
		popupButton = new GGenePopObject.PopupButton();
		popupButton.button.setSpriteAnime(spriteAnimeObject2, 0f, 0f, false, false);
		popupButton.button.Width = 90f;
		popupButton.button.Height = 40f;
		popupButton.button.Pos = new Vector3(500f, 370f, 0f);
		popupButton.button.noTouchIndex = 2;
		popupButton.button.onTouchIndex = 2;
		popupButton.button.m_touchSe = 4;
		list.Add(popupButton);
		// Positions for the 11 static sprites. Indices 2 to 5 and 7 to 10 form two columns spaced
		// 32 apart, starting at y 130, at x 150 and x 342.
		Vector3[] array = new Vector3[]
		{
			new Vector3 (0f, 0f, 0f),
			new Vector3 (60f, 60f, 0f),
			new Vector3 (150f, 130f, 0f),
			new Vector3 (150f, 162f, 0f),
			new Vector3 (150f, 194f, 0f),
			new Vector3 (150f, 226f, 0f),
			new Vector3 (60f, 300f, 0f),
			new Vector3 (342f, 130f, 0f),
			new Vector3 (342f, 162f, 0f),
			new Vector3 (342f, 194f, 0f),
			new Vector3 (342f, 226f, 0f)
		};
		for (int i = 0; i < 11; i++)
		{
			SpriteAnimeObject spriteAnimeObject3 = new SpriteAnimeObject();
			spriteAnimeObject3.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "kidou4"));
			// Mapping: i 0 and 1 use sequences 0 and 1, i 2 to 6 use i + 3 (sequences 5 to 9), and
			// i 7 to 10 all use sequence 4.
			if (i < 2)
			{
				spriteAnimeObject3.ChangeSeq((short)i);
			}
			else if (i >= 2 && i < 7)
			{
				spriteAnimeObject3.ChangeSeq((short)(i + 3));
			}
			else
			{
				spriteAnimeObject3.ChangeSeq(4);
			}
			spriteAnimeObject3.m_scale = new Vector3(1f, 1f, 1f);
			spriteAnimeObject3.m_pos = array[i];
			popupSprite = new GGenePopObject.PopupSprite();
			popupSprite.sprites = spriteAnimeObject3;
			popupSprite.isInForm = false;
			list2.Add(popupSprite);
		}
		// Only the nickname slot gets a width from getStringSafeSize_Width, with size 14 and limit
		// 220; the other slots pass 14.
		float safeSize_Width = IRes2DManager.getStringSafeSize_Width(this.m_nickname, 14f, 220f);
		list3.Add(new GGenePopObject.PopTextInf(this.m_nickname, new Vector3(462f, 145f, 0f), Color.white, safeSize_Width, 14f, TextAnchor.MiddleCenter, false));
		// Slots 1 and 3 start empty and are filled by createPasswordThread. The slot y values step
		// by 32 like the sprite rows, offset by 15.
		list3.Add(new GGenePopObject.PopTextInf(string.Empty, new Vector3(462f, 177f, 0f), Color.white, 14f, 14f, TextAnchor.MiddleCenter, false));
		list3.Add(new GGenePopObject.PopTextInf(this.m_id, new Vector3(462f, 209f, 0f), Color.white, 14f, 14f, TextAnchor.MiddleCenter, false));
		list3.Add(new GGenePopObject.PopTextInf(string.Empty, new Vector3(462f, 241f, 0f), Color.white, 14f, 14f, TextAnchor.MiddleCenter, false));
		this.popup = GGenePopObject.createObject(GGenePopObject.SLIDETYPE.DtoU, GGenePopObject.SLIDETYPE.DtoU, 3f, list2, list, list3, null, null);
		this.popup.init();
	}

	public override void _main(IResInput input)
	{
		// The button works in two steps: a tap creates button_effect, and once it ends, the next
		// call clears it and opens the mail link. The null check on the tap branch keeps a second
		// tap from restarting the effect while it plays.
		if (this.button_effect != null && this.button_effect.isEnd())
		{
			this.button_effect = null;
			// The empty recipient leaves the address blank in the mail app.
			string text = string.Empty;
			string text2 = "「引き継ぎ情報のお知らせ」";
			string text3 = "SD%e3%82%ac%e3%83%b3%e3%83%80%e3%83%a0GGENERATION%20FRONTIER%e3%82%88%e3%82%8a%e3%81%8a%e7%9f%a5%e3%82%89%e3%81%9b%e3%81%a7%e3%81%99%e3%80%82%0a%e3%83%a6%e3%83%bc%e3%82%b6%e3%83%bc%e7%99%bb%e9%8c%b2%e5%86%85%e5%ae%b9%e3%81%af%e4%bb%a5%e4%b8%8b%e3%81%ae%e9%80%9a%e3%82%8a%e3%81%a7%e3%81%99%e3%80%82%0a%e5%88%a5%e3%81%ae%e7%ab%af%e6%9c%ab%e3%81%a7%e5%85%a5%e3%82%8b%e9%9a%9b%e3%81%ab%e5%be%a1%e5%88%a9%e7%94%a8%e3%81%8f%e3%81%a0%e3%81%95%e3%81%84%e3%80%82%0a%0a%e3%83%8b%e3%83%83%e3%82%af%e3%83%8d%e3%83%bc%e3%83%a0%ef%bc%9a" + WWW.EscapeURL(this.m_nickname) + "%0a%e3%83%91%e3%82%b9%e3%83%af%e3%83%bc%e3%83%89%ef%bc%9a" + WWW.EscapeURL(this.popup.texts[1].text) + "%0a%ef%bc%a9%ef%bc%a4%ef%bc%9a" + WWW.EscapeURL(this.m_id) + "%0a%e3%82%bb%e3%82%ad%e3%83%a5%e3%83%aa%e3%83%86%e3%82%a3ID%ef%bc%9a" + WWW.EscapeURL(this.popup.texts[3].text) + "%0a%0a%e3%81%93%e3%82%8c%e3%82%89%e3%81%ae%e3%83%a6%e3%83%bc%e3%82%b6%e3%83%bc%e6%83%85%e5%a0%b1%e3%81%af%e3%80%81%e3%83%ad%e3%82%b0%e3%82%a4%e3%83%b3%e6%99%82%e3%81%ab%e5%bf%85%e8%a6%81%e3%81%aa%e6%83%85%e5%a0%b1%e3%81%a7%e3%81%99%e3%80%82%0a%e7%b5%b6%e5%af%be%e3%81%ab%e5%bf%98%e3%82%8c%e3%81%aa%e3%81%84%e3%82%88%e3%81%86%e3%81%ab%e3%81%8a%e9%a1%98%e3%81%84%e8%87%b4%e3%81%97%e3%81%be%e3%81%99%e3%80%82";
			Application.OpenURL(string.Concat(new string[]
			{
				"mailto:",
				text,
				"?subject=",
				text2,
				"&body=",
				text3
			}));
		}
		else if (this.popup.buttons[0].button.isTouchUp(input) && this.button_effect == null)
		{
			this.button_effect = new SpriteAnimeObject();
			this.button_effect.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "kidou4"));
			this.button_effect.ChangeSeq(3);
			this.button_effect.m_pos = this.popup.buttons[0].button.Pos;
			this.button_effect.m_scale = new Vector3(1f, 1f, 1f);
			this.button_effect.Update();
		}
	}

	public override void _draw()
	{
		this.popup.draw();
		if (this.button_effect != null)
		{
			this.button_effect.Update();
			this.button_effect.Draw();
		}
	}

	/// <summary>
	/// The ticket thread comes first. The password query reads LocalSaveData.getTicketID only when
	/// its lambda runs.
	/// </summary>
	public override NetworkThreadObject[] startConnect()
	{
		return new NetworkThreadObject[]
		{
			LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_INHERITING, null, false, string.Empty),
			this.createPasswordThread(NetworkSetting.IS_DUMMY_CONNECT_INHERITING)
		};
	}

	private NetworkThreadObject createPasswordThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.get_app_version_fot_android_Q
		{
			user_id = LocalSaveData.getUserID(),
			term_id = LocalSaveData.getTermID(),
			ticket_id = LocalSaveData.getTicketID()
		}, MenuScene.m_instance.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			PrilaLio.GameConnectProt.get_app_version_fot_android_R get_app_version_fot_android_R = (PrilaLio.GameConnectProt.get_app_version_fot_android_R)r;
			this.popup.texts[1].text = get_app_version_fot_android_R.password;
			this.popup.texts[3].text = get_app_version_fot_android_R.sec_id;
			// The ticket is deleted only after a non-null response has been copied into the popup.
			LocalSaveData.deleteTicketID();
		}), MenuScene.m_instance.createErrorCall(delegate
		{
		}), dummy, 200, 0, false, string.Empty);
	}

	public override void _startAnimeStartFunc()
	{
		this.popup.startPopUP();
		base._startAnimeStartFunc();
	}

	/// <summary>
	/// On return, the popup plays its end animation and then calls this object's
	/// _returnAnimeEndFunc.
	/// </summary>
	public override void _returnAnimeStartFunc()
	{
		this.popup.setEndMode(delegate
		{
			this._returnAnimeEndFunc();
		});
		base._returnAnimeStartFunc();
	}

	public override void _addSceneAnimeStartFunc()
	{
		// When another scene is added, the end animation also plays, but it calls the base
		// _returnAnimeEndFunc directly.
		this.popup.setEndMode(delegate
		{
			base._returnAnimeEndFunc();
		});
		base._addSceneAnimeStartFunc();
	}

	public override bool _isInOutAnimetionEnd()
	{
		return this.popup.isInOutEnd();
	}

	public override string getGuidanceText()
	{
		return "あなたの引継ぎ情報です。";
	}

	public override int getDrawState()
	{
		return 0;
	}
}
