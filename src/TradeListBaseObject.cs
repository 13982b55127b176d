/*
 * Builds one row of a trade list, drawing trade data that createObject stores and upDate turns
 * into sprites. upDate builds the thumbnail and buttons once. Until then, isTouch, isTouchUp,
 * setActivityColor and draw all return early, so upDate must run first. setActivityColor switches
 * the row between its active and inactive sequences, and that flag decides which button isTouchUp
 * listens to. A comment-button release starts a press animation: draw advances it and isTouchUpEnd
 * clears it when it finishes. Every element is placed relative to m_pos, which draw reapplies each
 * frame.
 */
using System;
using UnityEngine;
internal class TradeListBaseObject
{
	public ThumbnailObject m_thumbnailObj = new ThumbnailObject();
	public IResTouchButton m_base;
	public IResTouchButton m_comment = new IResTouchButton();
	public TradeInfo m_tradeData = new TradeInfo();
	public SpriteAnimeObject m_touch_button_anim;
	public Vector2 m_pos = default(Vector2);
	/// <summary>
	/// Written only by setActivityColor. When false, isTouchUp reacts to the base button; when
	/// true, it reacts to the comment button.
	/// </summary>
	private bool m_activity;
	public TradeListBaseObject()
	{
		this.m_thumbnailObj = new ThumbnailObject();
	}
	/// <summary>
	/// Stores the friend info reference as given and leaves m_requestInfo at its empty default. No
	/// sprites exist until upDate is called.
	/// </summary>
	public static TradeListBaseObject createObject(ALVEDEX_FriendInfo friendata, int controlIndex, byte state, string time)
	{
		TradeListBaseObject tradeListBaseObject = new TradeListBaseObject();
		tradeListBaseObject.m_tradeData.m_friendInfo = friendata;
		tradeListBaseObject.m_tradeData.m_controlIndex = controlIndex;
		tradeListBaseObject.m_tradeData.m_state = state;
		tradeListBaseObject.m_tradeData.m_time = time;
		return tradeListBaseObject;
	}
	public void upDate()
	{
		// The early return makes upDate one-shot. A later change to m_state is shown only through
		// setActivityColor.
		if (this.m_base != null)
		{
			return;
		}
		// A user_id of zero uses thumbnail id 0 instead of the friend's leader_id.
		if (this.m_tradeData.m_friendInfo.user_id == 0L)
		{
			this.m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(0L, false), false, 0);
		}
		else
		{
			this.m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(this.m_tradeData.m_friendInfo.leader_id, false), false, 0);
		}
		SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
		spriteAnimeObject.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
		spriteAnimeObject.ChangeSeq(0);
		this.m_base = new IResTouchButton();
		this.m_base.setSpriteAnime(spriteAnimeObject, 0f, 0f, false, false);
		// Both indices get the same sequence, so the button looks the same whether touched or not.
		this.m_base.onTouchIndex = (this.m_base.noTouchIndex = 0);
		this.m_base.Width = 500f;
		this.m_base.Height = 95f;
		this.m_base.Pos = new Vector3(0f, 0f, 0f);
		this.m_base.m_touchSe = 1;
		this.m_comment = new IResTouchButton();
		this.m_comment.setSpriteAnime(null, 0f, 0f, false, false);
		this.m_comment.onTouchIndex = (this.m_comment.noTouchIndex = 0);
		this.m_comment.Width = 130f;
		this.m_comment.Height = 40f;
		this.m_comment.Pos = new Vector3(0f, 0f, 0f);
		this.m_comment.m_touchSe = 1;
		// Offsets are relative to the row. For example, m_pos (0,100) puts the thumbnail at
		// (5,105) and the comment button at (354,146).
		this.m_thumbnailObj.m_pos = new Vector2(this.m_pos.x + 5f, this.m_pos.y + 5f);
		this.m_base.Pos = new Vector3(this.m_pos.x, this.m_pos.y, 0f);
		this.m_comment.Pos = new Vector3(this.m_pos.x + 354f, this.m_pos.y + 46f, 0f);
		// Maps state to its active sequence: 1→24, 2→25, 3→4, 4→6, 5→8, 6→2, 7→26, 8→27. Any other
		// state keeps sequence 0.
		if (this.m_tradeData.m_state == 1)
		{
			this.m_base.m_object.ChangeSeq(24);
			this.m_base.onTouchIndex = (this.m_base.noTouchIndex = 24);
		}
		if (this.m_tradeData.m_state == 2)
		{
			this.m_base.m_object.ChangeSeq(25);
			this.m_base.onTouchIndex = (this.m_base.noTouchIndex = 25);
		}
		if (this.m_tradeData.m_state == 3)
		{
			this.m_base.m_object.ChangeSeq(4);
			this.m_base.onTouchIndex = (this.m_base.noTouchIndex = 4);
		}
		if (this.m_tradeData.m_state == 4)
		{
			this.m_base.m_object.ChangeSeq(6);
			this.m_base.onTouchIndex = (this.m_base.noTouchIndex = 6);
		}
		if (this.m_tradeData.m_state == 5)
		{
			this.m_base.m_object.ChangeSeq(8);
			this.m_base.onTouchIndex = (this.m_base.noTouchIndex = 8);
		}
		if (this.m_tradeData.m_state == 6)
		{
			this.m_base.m_object.ChangeSeq(2);
			this.m_base.onTouchIndex = (this.m_base.noTouchIndex = 2);
		}
		if (this.m_tradeData.m_state == 7)
		{
			this.m_base.m_object.ChangeSeq(26);
			this.m_base.onTouchIndex = (this.m_base.noTouchIndex = 26);
		}
		if (this.m_tradeData.m_state == 8)
		{
			this.m_base.m_object.ChangeSeq(27);
			this.m_base.onTouchIndex = (this.m_base.noTouchIndex = 27);
		}
		// Applies the newly chosen sequence at once.
		this.m_base.m_object.Update();
		if (TradeCommonData.m_tab == 2)
		{
			this.m_comment.m_active = false;
		}
	}
	/// <summary>
	/// Returns false until upDate has created m_base.
	/// </summary>
	public bool isTouch(float x, float y)
	{
		return this.m_base != null && this.m_base.isTouch(x, y);
	}
	/// <summary>
	/// Returns 0 for no action. It returns 1 when the base button is released while the row is
	/// inactive. It returns 2 when the comment button is released while the row is active and the
	/// state is 1, 2, 7 or 8; in states 3 to 6 a comment release gives 0.
	/// </summary>
	public byte isTouchUp(IResInput input)
	{
		if (this.m_base == null)
		{
			return 0;
		}
		if (!this.m_activity && this.m_base.isTouchUp(input))
		{
			return 1;
		}
		if (this.m_activity && this.m_comment.isTouchUp(input) && (this.m_tradeData.m_state == 7 || this.m_tradeData.m_state == 8 || this.m_tradeData.m_state == 1 || this.m_tradeData.m_state == 2))
		{
			// Each accepted press replaces any running animation with a new sequence 21 placed at
			// the comment button.
			this.m_touch_button_anim = new SpriteAnimeObject();
			this.m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
			this.m_touch_button_anim.ChangeSeq(21);
			this.m_touch_button_anim.m_pos.Set(this.m_comment.Pos.x, this.m_comment.Pos.y, 0f);
			return 2;
		}
		return 0;
	}
	/// <summary>
	/// Meant to be polled. It returns true once per press animation, on the first call after the
	/// animation ends, and then drops it.
	/// </summary>
	public bool isTouchUpEnd()
	{
		if (this.m_touch_button_anim != null && this.m_touch_button_anim.isEnd())
		{
			this.m_touch_button_anim = null;
			return true;
		}
		return false;
	}
	/// <summary>
	/// Each state has an active/inactive sequence pair, for example state 1 uses 24/28 and state 3
	/// uses 4/5. m_activity is stored even for states outside 1 to 8, but not when m_base is null.
	/// </summary>
	public void setActivityColor(bool activity)
	{
		if (this.m_base == null)
		{
			return;
		}
		if (this.m_tradeData.m_state == 1)
		{
			this.m_base.m_object.ChangeSeq((short)(activity ? 24 : 28));
			this.m_base.onTouchIndex = (this.m_base.noTouchIndex = (short)(activity ? 24 : 28));
		}
		if (this.m_tradeData.m_state == 2)
		{
			this.m_base.m_object.ChangeSeq((short)(activity ? 25 : 29));
			this.m_base.onTouchIndex = (this.m_base.noTouchIndex = (short)(activity ? 25 : 29));
		}
		if (this.m_tradeData.m_state == 3)
		{
			this.m_base.m_object.ChangeSeq((short)(activity ? 4 : 5));
			this.m_base.onTouchIndex = (this.m_base.noTouchIndex = (short)(activity ? 4 : 5));
		}
		if (this.m_tradeData.m_state == 4)
		{
			this.m_base.m_object.ChangeSeq((short)(activity ? 6 : 7));
			this.m_base.onTouchIndex = (this.m_base.noTouchIndex = (short)(activity ? 6 : 7));
		}
		if (this.m_tradeData.m_state == 5)
		{
			this.m_base.m_object.ChangeSeq((short)(activity ? 8 : 9));
			this.m_base.onTouchIndex = (this.m_base.noTouchIndex = (short)(activity ? 8 : 9));
		}
		if (this.m_tradeData.m_state == 6)
		{
			this.m_base.m_object.ChangeSeq((short)(activity ? 2 : 3));
			this.m_base.onTouchIndex = (this.m_base.noTouchIndex = (short)(activity ? 2 : 3));
		}
		if (this.m_tradeData.m_state == 7)
		{
			this.m_base.m_object.ChangeSeq((short)(activity ? 26 : 30));
			this.m_base.onTouchIndex = (this.m_base.noTouchIndex = (short)(activity ? 26 : 30));
		}
		if (this.m_tradeData.m_state == 8)
		{
			this.m_base.m_object.ChangeSeq((short)(activity ? 27 : 31));
			this.m_base.onTouchIndex = (this.m_base.noTouchIndex = (short)(activity ? 27 : 31));
		}
		this.m_activity = activity;
	}
	public void main(IResInput input)
	{
	}
	public void draw()
	{
		if (this.m_base == null)
		{
			return;
		}
		// Positions are reapplied every frame, so moving m_pos moves the row without rebuilding
		// it.
		this.m_base.Pos = new Vector3(this.m_pos.x, this.m_pos.y, 0f);
		this.m_comment.Pos = new Vector3(this.m_pos.x + 354f, this.m_pos.y + 46f, 0f);
		this.m_base.draw();
		// The name is drawn black at a (+2,+2) offset and then white on top, which gives a drop
		// shadow. The deadline text uses the same technique.
		IRes2DManager.drawText(this.m_tradeData.m_friendInfo.name, this.m_pos.x + 12f, this.m_pos.y + 62f, 0f, new Color(0f, 0f, 0f), 13f, 13f, TextAnchor.UpperLeft);
		IRes2DManager.drawText(this.m_tradeData.m_friendInfo.name, this.m_pos.x + 10f, this.m_pos.y + 60f, 0f, new Color(1f, 1f, 1f), 13f, 13f, TextAnchor.UpperLeft);
		this.m_comment.draw();
		if (this.m_tradeData.m_state == 1 || this.m_tradeData.m_state == 2 || this.m_tradeData.m_state == 7 || this.m_tradeData.m_state == 8)
		{
			// m_time holds eight digits as month, day, hour, minute, e.g. "03151430" reads as
			// 03/15 14:30. An empty or all-zero value means no deadline and nothing is drawn.
			if (!string.IsNullOrEmpty(this.m_tradeData.m_time) && this.m_tradeData.m_time != "00000000")
			{
				string text = this.m_tradeData.m_time[0].ToString() + this.m_tradeData.m_time[1].ToString();
				string text2 = this.m_tradeData.m_time[2].ToString() + this.m_tradeData.m_time[3].ToString();
				string text3 = this.m_tradeData.m_time[4].ToString() + this.m_tradeData.m_time[5].ToString();
				string text4 = this.m_tradeData.m_time[6].ToString() + this.m_tradeData.m_time[7].ToString();
				// The text is measured at size 11 with a 165 limit, and that width is passed to
				// both draws.
				float stringSafeSize_Width = IRes2DManager.getStringSafeSize_Width(string.Concat(new string[]
				{
					text,
					"/",
					text2,
					" ",
					text3,
					":",
					text4
				}), 11f, 165f);
				// m_time must be eight digits forming a valid date in the base time's year;
				// otherwise indexing, int.Parse or the DateTime constructor throws. The year comes
				// from m_baseMathTime because m_time has none.
				DateTime date = new DateTime(GlobalDatas.m_userdata.m_baseMathTime.Year, GlobalDatas.m_userdata.m_baseMathTime.Month, GlobalDatas.m_userdata.m_baseMathTime.Day, GlobalDatas.m_userdata.m_baseMathTime.Hour, GlobalDatas.m_userdata.m_baseMathTime.Minute, 0);
				DateTime date2 = new DateTime(GlobalDatas.m_userdata.m_baseMathTime.Year, int.Parse(text), int.Parse(text2), int.Parse(text3), int.Parse(text4), 0);
				// The deadline turns red once it is no more than one hour away. For example, a
				// base time of 03/15 13:00 becomes 14:00: "03151430" is later and stays white,
				// while "03151400" is not later and is drawn red.
				date = date.AddHours(1.0);
				if (date < date2)
				{
					IRes2DManager.drawText(string.Concat(new string[]
					{
						text,
						"/",
						text2,
						" ",
						text3,
						":",
						text4
					}), this.m_pos.x + 392f, this.m_pos.y + 11f, 0f, new Color(0f, 0f, 0f), stringSafeSize_Width, 11f, TextAnchor.UpperCenter);
					IRes2DManager.drawText(string.Concat(new string[]
					{
						text,
						"/",
						text2,
						" ",
						text3,
						":",
						text4
					}), this.m_pos.x + 390f, this.m_pos.y + 9f, 0f, new Color(1f, 1f, 1f), stringSafeSize_Width, 11f, TextAnchor.UpperCenter);
				}
				else
				{
					IRes2DManager.drawText(string.Concat(new string[]
					{
						text,
						"/",
						text2,
						" ",
						text3,
						":",
						text4
					}), this.m_pos.x + 392f, this.m_pos.y + 11f, 0f, new Color(0f, 0f, 0f), stringSafeSize_Width, 11f, TextAnchor.UpperCenter);
					IRes2DManager.drawText(string.Concat(new string[]
					{
						text,
						"/",
						text2,
						" ",
						text3,
						":",
						text4
					}), this.m_pos.x + 390f, this.m_pos.y + 9f, 0f, new Color(1f, 0f, 0f), stringSafeSize_Width, 11f, TextAnchor.UpperCenter);
				}
			}
		}
		// Drawn last so it sits on top. It only advances while draw is being called.
		if (this.m_touch_button_anim != null)
		{
			this.m_touch_button_anim.Update();
			this.m_touch_button_anim.Draw();
		}
	}
}
