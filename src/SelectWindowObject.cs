/*
 * Builds and runs a pull-down list selector. A frame with one button per option slides in, and the
 * user moves a highlighted index by touch, with up and down areas, or by scrolling. Tapping the
 * select area plays a confirm animation, and then the frame slides out. main and draw share m_base
 * as the slide offset: it falls from 200 to 0 in steps of 40 on entry and rises back to 200 on
 * exit, when isEnd becomes true. The frame routes its own update and drawing to frame_main and
 * frame_draw. m_callback runs once the confirm animation ends, and the slide-out follows.
 */
using UnityEngine;
using System.Collections.Generic;
public class SelectWindowObject {
	public delegate void Callback();
	public SpriteAnimeObject m_frame_anim = new SpriteAnimeObject();
	public SpriteAnimeObject m_touch_button_anim;

	public IResTouchButton m_touch_area = new IResTouchButton();

	public IResTouchButton m_select_area = new IResTouchButton();
	public IResTouchButton m_up_area = new IResTouchButton();
	public IResTouchButton m_down_area = new IResTouchButton();
	
	public List<IResTouchButton> m_buttons = new List<IResTouchButton>();
	/// <summary>
	/// The highlighted option, which main keeps between 0 and the button count minus 1.
	/// </summary>
	public int m_index;
	public string[] Text {get; set;}

	private IResWindowFrame m_frame = new IResWindowFrame();
	
	public SelectWindowObject.Callback m_callback;
	protected bool m_end;
	private float m_base;
	private bool m_endProcess;
	private int enter;
	
	private IRes.Math.Matrix44 m_endMat = IRes.Math.Matrix44.identity();
	
	public IRes.Math.Vector3 m_pos;
	
	
	/// <summary>
	/// select_text must not be empty and start_index must be a valid index, because the final
	/// scroll step reads m_buttons[m_index].
	/// </summary>
	public static SelectWindowObject createCheckBoxObject(int start_index, SelectWindowObject.Callback call, params string[] select_text)
	{
		SelectWindowObject dat = new SelectWindowObject();
		dat.Text = select_text;
		dat.m_index = start_index;
		dat.m_end = false;
		dat.m_callback = call;
		dat.m_base = 200;
		for (int i = 0; i < select_text.Length; i++)
		{
			IResTouchButton button = new IResTouchButton();
			button.Text = select_text[i];
			button.m_textScale = new IRes.Math.Vector2(2, 2);
			button.m_anchor = UnityEngine.TextAnchor.UpperLeft;
			button.m_touchSe = 4;
			
			button.Width = 600;
			button.Height = 50;
			// A 600 by 50 button is centred at (310, 100 + 50*i), so options are stacked 50 units
			// apart.
			button.Pos.Set(button.Width / 2 + 10, button.Height / 2 + 75 + 50*i, 0);
			button.ImageColor = Color.white;
			button.TextColor = Color.black;
			button.m_type = IResTouchButton.Type.Solid;
			button.EnableTexture = false;
			dat.m_buttons.Add(button);
		}
		
		dat.m_frame_anim = new SpriteAnimeObject();
		dat.m_frame_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/pulldown.bytes");
		dat.m_frame_anim.ChangeSeq(0);
		dat.m_frame_anim.m_pos = new Vector3(0,137 + dat.m_base, 0);
		
		// The last size argument grows by 50 per option; three options give 360.
		dat.m_frame.setWindowSize(600, 250, 600, 210 + dat.m_buttons.Count*50);
		dat.m_frame.m_frameColor = new Color(1.0f,1.0f,1.0f,0.0f);
		dat.m_frame.m_pos = new IRes.Math.Vector3(60, 185 + dat.m_base, 0);
		dat.m_frame.drawScrollBerHeight = dat.m_frame.drawScrollBerWidth = false;
		dat.m_frame.m_frameColor = new Color(0.5f,0.5f,0.5f,0.0f);
		dat.m_frame.addObject(new IResCallBackObject(dat.frame_main, dat.frame_draw));
		
		dat.m_touch_area = new IResTouchButton();
		dat.m_touch_area.Text = string.Empty;
		dat.m_touch_area.Width = 720;
		dat.m_touch_area.Height = 150;
		dat.m_touch_area.Pos = new Vector3(dat.m_touch_area.Width/2, dat.m_touch_area.Height/2, 0);
		dat.m_touch_area.m_type = IResTouchButton.Type.Normal;
		dat.m_touch_area.EnableTexture = false;
		dat.m_touch_area.ImageColor = new Color(0.5f,0.5f,0.5f,0.0f);
		dat.m_touch_area.m_touchSe = 3;

		dat.m_up_area = new IResTouchButton();
		dat.m_up_area.Text = string.Empty;
		dat.m_up_area.Width = 600;
		dat.m_up_area.Height = 110;
		dat.m_up_area.Pos = new Vector3(dat.m_up_area.Width/2 + 60, dat.m_up_area.Height/2 + 155, 0);
		dat.m_up_area.m_type = IResTouchButton.Type.Normal;
		dat.m_up_area.EnableTexture = false;
		dat.m_up_area.ImageColor = new Color(0.5f,0.5f,0.5f,0.0f);
		
		dat.m_down_area = new IResTouchButton();
		dat.m_down_area.Text = string.Empty;
		dat.m_down_area.Width = 600;
		dat.m_down_area.Height = 110;
		dat.m_down_area.Pos = new Vector3(dat.m_down_area.Width/2 + 60, dat.m_down_area.Height/2 + 343, 0);
		dat.m_down_area.m_type = IResTouchButton.Type.Normal;
		dat.m_down_area.EnableTexture = false;
		dat.m_down_area.ImageColor = new Color(0.5f,0.5f,0.5f,0.0f);
		
		SpriteAnimeObject select_anim_object = new SpriteAnimeObject();
		select_anim_object.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/pulldown.bytes");
		select_anim_object.ChangeSeq(1);
		
		dat.m_select_area = new IResTouchButton();
		dat.m_select_area.setSpriteAnime(select_anim_object, 0,0, false, false);
		dat.m_select_area.noTouchIndex = 1;
		dat.m_select_area.onTouchIndex = 1;
		dat.m_select_area.Width = 600;
		dat.m_select_area.Height = 70;
		dat.m_select_area.Pos = new Vector3(dat.m_select_area.Width/2 + 60, dat.m_select_area.Height/2 + 268 + dat.m_base, 0);
		dat.m_select_area.ImageColor = new Color(0.5f,0.5f,0.5f,0.0f);
		dat.m_select_area.m_touchSe = 4;
		
		// The target scroll puts the selected button 100 units above the view, clamped to the
		// scrollable range. The step limit of 720 lets the first scroll reach the target at once,
		// while frame_main moves at most 15 per frame.
		float newval = IRes.Math.Common.CLAMP(dat.m_frame.HeightMax - dat.m_frame.Height, 0, (dat.m_buttons[dat.m_index].Pos.y - 100));
		dat.m_frame.m_scroll.set(0, dat.m_frame.m_scroll.y + IRes.Math.Common.CLAMP(720, -720, newval - dat.m_frame.m_scroll.y), 0);
		return dat;
	}
	public void update()
	{
	}
	public void updateAnim(IResAnimetionObject anim)
	{
		this.update();
	}
	public void main(IResInput input)
	{
		// While the confirm animation plays, input is ignored. When the animation ends, the
		// callback runs once and the slide-out starts.
		if (m_touch_button_anim != null)
		{
			if (m_touch_button_anim.isEnd())
			{
				m_touch_button_anim = null;
				m_callback();
				m_endProcess = true;
			}
			return;
		}
		// A tap on m_touch_area closes the window without running m_callback.
		if (m_touch_area.isTouchUp(input))
		{
			m_endProcess = true;
		}
		if (!m_endProcess)
		{
			if (m_base > 0)
			{
				// The open sound plays only on the first slide-in frame, while m_base is still
				// exactly 200.
				if (m_base == 200.0f && IResSceneManager.m_soundManager != null)
				{
					IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(2), 0);
				}
				// 200 drops through 160, 120, 80, 40 to 0 over five calls, and the window accepts
				// input from the sixth.
				m_base -= 40;
				if (m_base < 0)
				{
					m_base = 0;
				}
				return;
			}
			m_base = 0;
			m_frame.main(input);
			if (m_select_area.isTouchUp(input))
			{
				m_touch_button_anim = new SpriteAnimeObject();
				m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/pulldown.bytes");
				m_touch_button_anim.ChangeSeq(2);
				m_touch_button_anim.m_pos.Set(m_select_area.Pos.x, m_select_area.Pos.y, 0);
			}
			else if (m_up_area.isTouchUp(input))
			{
				m_index--;
				if (m_index < 0)
				{
					m_index = 0;
				}
			}
			else if (m_down_area.isTouchUp(input))
			{
				m_index++;
				if (m_index > m_buttons.Count-1)
				{
					m_index = m_buttons.Count-1;
				}
			}
		}
		else if (m_base < 200)
		{
			// The slide-out mirrors the slide-in: from 0 it takes five calls to reach 200, and the
			// last of them sets m_end.
			m_base += 40;
			if (m_base >= 200)
			{
				m_base = 200;
				m_end = true;
			}
			return;
		}
	}
	public bool isEnd()
	{
		return m_end;
	}
	public void draw()
	{
		// Pending text is flushed before the window's depth area is cleared and the window is
		// drawn.
		IRes2DManager.textBufferDraw();
		IRes2DManager.clearDepth(0,0, 720, 480, 500);
		if (m_frame_anim != null)
		{
			m_frame_anim.m_pos = new Vector3(0, 137+m_base, 0);
			m_frame_anim.Update();
			m_frame_anim.Draw();
		}

		m_frame.m_pos = new IRes.Math.Vector3(60, 185 + m_base, 0);
		m_frame.draw();
		if (m_select_area != null)
		{
			// Repositioned on each draw so the select area moves with the sliding window.
			m_select_area.Pos = new Vector3(60, 268 + m_base, 0);
			m_select_area.draw();
		}
		
		m_touch_area.draw();
		m_up_area.draw();
		m_down_area.draw();
		
		if (m_touch_button_anim != null)
		{
			m_touch_button_anim.Update();
			m_touch_button_anim.Draw();
		}

		
	}
	
	private int frame_main(IResInput input)
	{
		// With no touch, the view eases toward the selected button by at most 15 units per frame.
		if (!input.isTouch(0))
		{
			float newval = IRes.Math.Common.CLAMP(m_frame.HeightMax - m_frame.Height, 0, (m_buttons[m_index].Pos.y - 100));
			m_frame.m_scroll.set(0, m_frame.m_scroll.y + IRes.Math.Common.CLAMP(15, -15, newval - m_frame.m_scroll.y), 0);
		}
		else
		{
			// While touching, the last button that contains the point wins. The point is the touch
			// offset shifted by the frame origin (60, 185) plus (300, 80).
			int hit = m_index;// 対象無しの場合はそのまま
			for (int i = 0; i < m_buttons.Count; i++)
			{
				if (m_buttons[i].isTouch(input.m_touchOffset.x + 60 + 300,input.m_touchOffset.y + 185 + 80))
				{
					hit = i;
				}
			}
			m_index = hit;
		}
		return 0;
	}
	private void frame_draw(IRes.Math.Vector3 scroll)
	{
		for (int i = 0; i < m_buttons.Count; i++)
		{
			// Positions are reset to the creation layout before each draw.
			m_buttons[i].Pos.Set(m_buttons[i].Width / 2 + 10, m_buttons[i].Height / 2 + 75 + 50 * i, 0);
			m_buttons[i].draw();
		}
	}
}
