/*
 * Wraps one phrase in a transparent 400 by 45 touch button and draws the phrase text over it.
 * update must run after m_pos changes to move the button. main calls the callback with true when a
 * touch is released on the button.
 */
using UnityEngine;
using IRes;
using IRes.Math;

public class phraseDataObject
{
	public delegate void TouchCallBack(bool bl);

	public string m_phrase = string.Empty;
	public IRes.Math.Vector2 m_pos = new IRes.Math.Vector2(0, 0);

	private IResTouchButton m_button = new IResTouchButton();

	public phraseDataObject (string phrase)
	{
		this.m_phrase = phrase;
		this.m_button.Width = 400f;
		this.m_button.Height = 45f;
		this.m_button.EnableText = false;
		this.m_button.ImageColor = new Color(0.5f, 0.5f, 0.5f, 0f);
	}

	public void update ()
	{
		// Centres the button on the area whose top-left is m_pos. For example, m_pos (10, 20)
		// gives (210, 42.5).
		this.m_button.Pos.Set(m_pos.x + (this.m_button.Width * 0.5f), m_pos.y + (this.m_button.Height * 0.5f), 0.0f);
	}

	public void main (IResInput input, TouchCallBack call)
	{
		if (this.m_button.isTouchUp(input))
		{
			if (call != null)
			{
				call(true);
			}
		}
	}

	public bool isTouch (float x, float y)
	{
		return this.m_button.isTouch(x, y);
	}

	public void draw ()
	{
		this.m_button.draw();
		float phrase_size = IRes2DManager.getStringSafeSize_Width(this.m_phrase, 12f, 415f);
		IRes2DManager.drawText(this.m_phrase, this.m_pos.x + 3, this.m_pos.y + 10, 0, new Color(0, 0, 0), phrase_size, 12, TextAnchor.UpperLeft);
	}
}
