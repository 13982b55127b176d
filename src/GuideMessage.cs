/*
 * Queues text messages and shows them one at a time over a dark band at the top of the camera
 * view. add measures each message; update, once per frame, gives the front message a 45-frame
 * life, then dequeues it into a 15-frame fade-out slot; m_baseTimer rises toward 15 while anything
 * is active and falls otherwise, sizing the band. draw slides the current message in and fades the
 * outgoing one.
 */
using IRes;
using System.Collections.Generic;
using UnityEngine;
public class GuideMessage
{
	protected class MsgInfo
	{
		public string m_msg;

		public float m_width;
	}

	protected const int TIME_SHOW = 30;

	protected const int TIME_ENTER = 15;

	protected const int TIME_OUT = 15;

	private const int TIME_MIN = 20;

	protected Queue<GuideMessage.MsgInfo> m_messages = new Queue<GuideMessage.MsgInfo>();

	protected GuideMessage.MsgInfo m_fadeOut;

	protected int m_timer;

	protected int m_timeOut;

	protected int m_baseTimer;

	public void update()
	{
		if (this.m_timeOut > 0)
		{
			this.m_timeOut--;
			if (this.m_timeOut == 0)
			{
				this.m_fadeOut = null;
			}
		}
		if (this.m_timer == 0)
		{
			if (this.m_messages.Count > 0)
			{
				// 45 frames is the entry time plus the show time.
				this.m_timer = 45;
			}
		}
		else
		{
			this.m_timer--;
			// With another message waiting, the current one leaves once the timer drops below 20,
			// i.e. after 26 frames.
			if (this.m_timer == 0 || (this.m_messages.Count > 1 && this.m_timer < 20))
			{
				this.m_timer = 0;
				this.m_fadeOut = this.m_messages.Dequeue();
				this.m_timeOut = 15;
			}
		}
		if (this.m_timer == 0 && this.m_timeOut == 0)
		{
			if (this.m_baseTimer > 0)
			{
				this.m_baseTimer--;
			}
		}
		else if (this.m_baseTimer < 15)
		{
			this.m_baseTimer++;
		}
	}

	public void draw()
	{
		if (this.m_baseTimer == 0)
		{
			return;
		}
		float y = IResSceneManager.getCameraOffset().y;
		float num = 1f - (float)this.m_baseTimer / 15f;
		// Band height eases out, e.g. m_baseTimer 5 gives num 2/3 and height 30*(1-4/9), about
		// 16.7 px; at 15 it is the full 30 px.
		float num2 = 30f * (1f - num * num);
		IRes2DManager.drawSprite(string.Empty, 0f, y, 720f, y + num2, 0f, 0f, 0f, 0f, 0.7f, 0f, 0f, 0f, 0f);
		if (this.m_timeOut > 0)
		{
			float a = (float)this.m_timeOut / 15f;
			float width = this.m_fadeOut.m_width;
			IRes2DManager.drawText(this.m_fadeOut.m_msg, 360f, 28f + y, 0f, new Color(1f, 1f, 1f, a), width, width, TextAnchor.LowerCenter);
		}
		if (this.m_timer > 0)
		{
			// Elapsed frames are capped at 30, so the text eases from the camera top down 28 px,
			// e.g. timer 45 puts it at y, timer 15 at y+28.
			float num3 = 1f - Mathf.Min(45 - this.m_timer, 30) / 30f;
			float y2 = y + (1f - num3 * num3) * 28f;
			GuideMessage.MsgInfo msgInfo = this.m_messages.Peek();
			float width2 = msgInfo.m_width;
			IRes2DManager.drawText(msgInfo.m_msg, 360f, y2, 0f, Color.white, width2, width2, TextAnchor.LowerCenter);
		}
	}

	public bool contains()
	{
		return this.m_fadeOut != null || this.m_messages.Count > 0;
	}

	/// <summary>
	/// The fade-out slot is left alone, so an outgoing message still finishes fading.
	/// </summary>
	public void clear()
	{
		this.m_messages.Clear();
		this.m_timer = 0;
	}

	public void add(string msg)
	{
		float stringSafeSize_Width = IRes2DManager.getStringSafeSize_Width(msg, 12f, 720f);
		this.m_messages.Enqueue(new GuideMessage.MsgInfo
		{
			m_msg = msg,
			m_width = stringSafeSize_Width
		});
	}
}
