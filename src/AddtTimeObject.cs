/*
 * Shows a time value as a row of digit sprites that slides in from the right while fading in,
 * holds, then fades out. init splits the value into digits and drops leading zeros; main, called
 * once per frame, runs a mode state machine (0 hidden, 1 entering, 2 holding, 3 fading) and copies
 * the alpha into the animation; draw renders sprite 11, the digits and sprite 12 at a fixed spot
 * shifted by the camera.
 */
using IRes.Math;
using System.Collections.Generic;
public class AddtTimeObject
{
	protected SpriteAnimeObject m_anim = new SpriteAnimeObject();

	public UnityEngine.Vector3 m_pos = default(UnityEngine.Vector3);

	public float m_offset;

	protected List<int> m_indexs = new List<int>();

	private byte m_colorA;

	protected int m_mode;

	private int m_count;

	public void init(int time)
	{
		this.m_indexs.Clear();
		this.m_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/btnum2.bytes");
		this.m_anim.ChangeSeq(0);
		this.m_anim.Update();
		// A zero value only hides the display and builds no digits.
		if (time == 0)
		{
			this.m_colorA = 0;
			this.m_mode = 0;
			this.m_count = 0;
			return;
		}
		// Hundreds, tens and units, e.g. 57 gives [0,5,7]; the loop then strips leading zeros to
		// leave [5,7].
		this.m_indexs.Add((time == 0) ? 0 : (time / 100));
		this.m_indexs.Add((time == 0) ? 0 : (time % 100 / 10));
		this.m_indexs.Add((time == 0) ? 0 : (time % 100 % 10));
		for (int i = 0; i < this.m_indexs.Count; i++)
		{
			if (this.m_indexs[i] == 0)
			{
				this.m_indexs.RemoveAt(i);
				i--;
			}
			else
			{
				break;
			}
		}
		// Entry starts 60 px right; main moves it 2 px per frame (30 frames) while alpha rises 4
		// per frame, reaching 255 on the 64th frame.
		this.m_offset = 60f;
		this.m_mode = 1;
	}

	public void main()
	{
		if (this.m_mode == 0)
		{
			return;
		}
		if (this.m_mode == 1)
		{
			if (this.m_offset > 0f)
			{
				this.m_offset = Common.MAX(0f, this.m_offset - 2f);
			}
			if (this.m_colorA < 255)
			{
				this.m_colorA = (byte)Common.MIN(255, this.m_colorA + 4);
			}
			if (this.m_colorA >= 255 && this.m_offset <= 0f)
			{
				this.m_mode = 2;
				// Hold lasts 60 frames before fading.
				this.m_count = 60;
			}
		}
		else if (this.m_mode == 2)
		{
			this.m_count = (int)((byte)Common.MAX(0, this.m_count - 1));
			if (this.m_count <= 0)
			{
				this.m_mode = 3;
			}
		}
		else if (this.m_mode == 3)
		{
			// Fading 5 per frame takes 51 frames from 255, after which mode 0 stops drawing.
			this.m_colorA = (byte)Common.MAX(0, this.m_colorA - 5);
			if (this.m_colorA <= 0)
			{
				this.m_mode = 0;
			}
		}
		this.m_anim.color.A = this.m_colorA;
	}

	public void draw()
	{
		if (this.m_mode == 0)
		{
			return;
		}
		this.m_anim.drawSetSequenceAndTime(11, 0f, Matrix44.createTranslate(570f + this.m_offset, 462f + IResSceneManager.getCameraOffset().y, -10f));
		for (int i = 0; i < this.m_indexs.Count; i++)
		{
			// Digits sit 15 px apart from x 585, all shifted by the slide offset.
			this.m_anim.drawSetSequenceAndTime((short)this.m_indexs[i], 0f, Matrix44.createTranslate(585 + i * 15 + this.m_offset, 462f + IResSceneManager.getCameraOffset().y, -10f));
		}
		this.m_anim.drawSetSequenceAndTime(12, 0f, Matrix44.createTranslate(585 + this.m_indexs.Count * 15 + this.m_offset, 462f + IResSceneManager.getCameraOffset().y, -10f));
	}
}
