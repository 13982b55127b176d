/*
 * Provides a pull-down list of 90x80 text buttons stacked inside a scrolling window frame.
 * createObject registers pullMain and pullDraw as the frame's callbacks, so the frame drives input
 * handling and drawing of the buttons. m_activity holds the highlighted index. Tapping the
 * highlighted button fires the callback with its index, and tapping any other button only moves
 * the highlight there. A touch that lands on no button also fires the callback, with the current
 * highlight. update swaps the labels, and setPullDown sets the receiver.
 */
using System.Collections.Generic;
using IRes;
internal class pull_down_obj
{
	public delegate void pulldown_call(sbyte index);
	private sbyte m_activity;
	public pull_down_obj.pulldown_call m_callback;
	public IResWindowFrame m_pullFrame = new IResWindowFrame();
	public List<IResTouchButton> m_select = new List<IResTouchButton>();
	public UnityEngine.Vector2 m_pos = new UnityEngine.Vector2(0f, 0f);
	public void initend()
	{
		// Resets the scroll to the top and the highlight to the first item.
		this.m_pullFrame.m_scroll.set(0f, 0f, 0f);
		this.m_activity = 0;
	}
	public static pull_down_obj createObject(string[] text, UnityEngine.Vector2 pos)
	{
		// Returns null for an empty label array, so callers must check the result.
		if (text.Length == 0)
		{
			return null;
		}
		pull_down_obj pull_down_obj = new pull_down_obj();
		pull_down_obj.m_pos = pos;
		pull_down_obj.m_pullFrame.addObject(new IResCallBackObject(new IResCallBackObject.MainCallBack(pull_down_obj.pullMain), new IResCallBackObject.DrawCallBack(pull_down_obj.pullDraw)));
		pull_down_obj.m_pullFrame.m_pos.set(pull_down_obj.m_pos.x, pull_down_obj.m_pos.y, 0f);
		// The last size argument grows by 80 per item, matching the button stack. For example, 3
		// items give 80+80*2 = 240.
		pull_down_obj.m_pullFrame.setWindowSize(90f, 200f, 90f, (float)(80 + 80 * (text.Length - 1)));
		pull_down_obj.m_pullFrame.drawScrollBerWidth = false;
		pull_down_obj.m_pullFrame.m_frameColor = new UnityEngine.Color(0.5f, 0.5f, 0.5f, 1f);
		int i=0;
		while (i < text.Length)
		{
			IResTouchButton iResTouchButton = new IResTouchButton();
			iResTouchButton.Text = text[i];
			iResTouchButton.Width = 90f;
			iResTouchButton.Height = 80f;
			iResTouchButton.m_textScale = new IRes.Math.Vector2(1.5f, 1.5f);
			// Pos is the centre, so button i spans y from i*80 to i*80+80.
			iResTouchButton.Pos = new UnityEngine.Vector3(iResTouchButton.Width / 2f, iResTouchButton.Height / 2f + (float)i * 80f, 0f);
			iResTouchButton.m_type = IResTouchButton.Type.Normal;
			iResTouchButton.ImageColor = new UnityEngine.Color(0.5f, 0.5f, 0.5f, 1f);
			pull_down_obj.m_select.Add(iResTouchButton);
			i++;
		}
		return pull_down_obj;
	}
	public void update(string[] text)
	{
		// The list is cleared before the empty check. Empty text leaves no buttons but keeps the
		// old highlight and frame size.
		this.m_select.Clear();
		if (text.Length == 0)
		{
			return;
		}
		int i=0;
		while (i < text.Length)
		{
			IResTouchButton iResTouchButton = new IResTouchButton();
			iResTouchButton.Text = text[i];
			iResTouchButton.Width = 90f;
			iResTouchButton.Height = 80f;
			iResTouchButton.m_textScale = new IRes.Math.Vector2(1.5f, 1.5f);
			iResTouchButton.Pos = new UnityEngine.Vector3(iResTouchButton.Width / 2f, iResTouchButton.Height / 2f + (float)i * 80f, 0f);
			iResTouchButton.m_type = IResTouchButton.Type.Normal;
			iResTouchButton.ImageColor = new UnityEngine.Color(0.5f, 0.5f, 0.5f, 1f);
			this.m_select.Add(iResTouchButton);
			i++;
		}
		// This keeps the highlight in range. For example, a highlight of 4 with 3 new labels
		// resets to 0.
		if (this.m_activity >= text.Length)
		{
			this.m_activity = 0;
		}
		this.m_pullFrame.setWindowSize(90f, 200f, 90f, (float)(80 + 80 * (text.Length - 1)));
	}
	public byte isTouchUp(IResInput input)
	{
		for (int i = 0; i < this.m_select.Count; i++)
		{
			if (this.m_select[i].isTouchUp(input))
			{
				// Selection takes two taps: the first moves the highlight, and the second on the
				// same button confirms it.
				if (this.m_activity == i)
				{
					this.pulldownCall((sbyte)((byte)i));
					IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				}
				else
				{
					this.m_activity = (sbyte)((byte)i);
					IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1), 0);
				}
			}
		}
		for (int i = 0; i < this.m_select.Count; i++)
		{
			// The highlighted button is tinted yellow and the rest white.
			this.m_select[i].ImageColor = ((i == this.m_activity) ? new UnityEngine.Color(1f, 1f, 0f) : new UnityEngine.Color(1f, 1f, 1f));
		}
		if (input.m_touchOn)
		{
			for (int i = 0; i < this.m_select.Count; i++)
			{
				if (this.m_select[i].isTouch(input.getTouchPos().x, input.getTouchPos().y))
				{
					return 0;
				}
			}
			// Reached only when the touch is on no button.
			this.pulldownCall(this.m_activity);
		}
		// The result is always 0.
		return 0;
	}
	public int pullMain(IResInput input)
	{
		this.isTouchUp(input);
		return 0;
	}
	public void pullDraw(IRes.Math.Vector3 scroll)
	{
		for (int i = 0; i < this.m_select.Count; i++)
		{
			this.m_select[i].draw();
		}
	}
	public void setPullDown(pull_down_obj.pulldown_call call)
	{
		this.m_callback = call;
	}
	public void pulldownCall(sbyte index)
	{
		// With no callback set, taps only move the highlight.
		if (this.m_callback != null)
		{
			this.m_callback(index);
		}
	}
}
