/*
 * Shows a signed integer as up to 10 animated digit objects plus one sign object, all loaded from
 * the same animation file. Each object's sequence index is its glyph: 0 to 9 for digits, 10 for
 * space, 11 for plus, 12 for minus, 13 for colon. setNumber splits the absolute value into m_num,
 * least significant digit first. update, setPos and setScale then place digit i at the base x plus
 * (m_figure-1-i)*m_interval, or one interval further right when a sign is shown, so the most
 * significant digit sits leftmost.
 */
using UnityEngine;

public class NumberObject
{
	public enum NUMBERMODE
	{
		MODE_SPACE			= 0,
		MODE_ZEROFILL		= 1,
		MODE_CENTER			= 2,
	};

	private enum NUMMODE
	{
		NUM_0				= 0,
		NUM_1				= 1,
		NUM_2				= 2,
		NUM_3				= 3,	
		NUM_4				= 4,
		NUM_5				= 5,
		NUM_6				= 6,
		NUM_7				= 7,	
		NUM_8				= 8,
		NUM_9				= 9,
		SPACE				= 10,	
		PLUS				= 11,
		MINUS				= 12,
		COLON				= 13,	
	};

	public const byte	FIGURE_MAX		= 10;

	public int					m_number;
	public int					m_abs;
	public byte					m_mode;
	public bool					m_sign;
	public short				m_figure;
	public short				m_figReal;
	
	public byte					m_interval;
	
	public byte					m_adjust;
	public float				m_speed;
	
	public SpriteAnimeObject[]	m_objNum		= new SpriteAnimeObject[FIGURE_MAX];
	public SpriteAnimeObject	m_objSign		= new SpriteAnimeObject();
	private Vector3				m_basePos;
	
	public byte[]				m_num			= new byte[FIGURE_MAX];

	public static NumberObject createObject(string path)
	{
		NumberObject ret = new NumberObject();

		ret.buildAnimObj(path);

		return ret;
	}

	public void buildAnimObj(string path)
	{
		for (int i=0; i<FIGURE_MAX; i++)
		{
			m_objNum[i] = new SpriteAnimeObject();
			m_objNum[i].LoadFromFile(path);
			m_objNum[i].ChangeSeq((int)NUMMODE.SPACE);

		}

		m_objSign = new SpriteAnimeObject();
		m_objSign.LoadFromFile(path);
		m_objSign.ChangeSeq((int)NUMMODE.SPACE);
		m_basePos = m_objNum[0].m_pos;

		SpriteAnimetion.OSeqInfo seqInfo = m_objNum[0].m_player.m_anim.getSeq(0);
		SpriteAnimetion.OFrameInfo frameInfo = m_objNum[0].m_player.m_anim.getFrame(seqInfo.m_frameIdxList[0]);
		SpriteAnimetion.OCellInfo cellInfo = m_objNum[0].m_player.m_anim.getCell(frameInfo.m_cellIdx);
		SpriteAnimetion.OSpriteInfo posInfo = m_objNum[0].m_player.m_anim.getSprite(cellInfo.m_sprtIdxList[0]);
		SpriteAnimetion.ORectInfo rectInfo =  m_objNum[0].m_player.m_anim.getRect(cellInfo.m_sprtIdxList[0]);

		// The digit spacing is the x position of the first sprite of sequence 0. If that is 0,
		// half the width of its rect is used instead, so left 0 and right 30 give 15. The byte
		// cast drops any fraction.
		m_interval = (byte)posInfo.m_posX;
		if (m_interval == 0)
		{
			int tempInterval = rectInfo.m_right - rectInfo.m_left;
			if (tempInterval < 0)
			{
				tempInterval = tempInterval * -1;
			}
			m_interval = (byte)(tempInterval / 2);
		}
	}

	/// <summary>
	/// Returns early when the number is unchanged and a figure is set, so calls that differ only
	/// in figure, sign or mode are ignored.
	/// </summary>
	public void setNumber(short figure, int number, bool sign, byte mode)
	{
		if (m_number == number && m_figure != 0)
			return;

		m_sign				= sign;
		m_mode				= mode;

		m_abs				= Mathf.Abs(number);

		// A figure of 0 means the number's own digit count, so 42 gives 2.
		if (figure == 0)
			figure			= getFigures(m_abs);
		
		m_number			= number;
		m_figure			= figure;
		m_figReal			= getFigures(m_abs);

		number				= m_abs;

		for (int i=0; i<FIGURE_MAX; i++)
		{
			// Above the last digit, mode 1 fills zeros and any other mode fills spaces, except
			// that slot 0 is always 0 so that zero shows "0". For example, 42 in mode 0 gives
			// {2,4,10,10,...} and in mode 1 gives {2,4,0,0,...}.
			m_num[i]			= number == 0 ? mode == 1 ? (byte)0 : i == 0 ? (byte)0 : (byte)NUMMODE.SPACE : (byte)(number % 10);	
			number				/= 10;
		}

		update();
	}

	public void update()
	{
		if (m_sign)
		{
			// The sign shows minus when the stored number differs from its absolute value, which
			// means it is negative.
			if (m_number != m_abs)
				m_objSign.ChangeSeq((int)NUMMODE.MINUS);
			else
				m_objSign.ChangeSeq((int)NUMMODE.PLUS);
		}

		for (int i=0; i<FIGURE_MAX; i++)
		{
			m_objNum[i].ChangeSeq(m_num[i]);
			m_objNum[i].m_pos = m_basePos;
			// With m_figure 3 and no sign, digit 0 sits at base+2*interval and digit 2 at base. A
			// sign shifts all digits one interval right and leaves base for the sign.
			if (m_sign) m_objNum[i].m_pos.x += (m_figure - i) * m_interval;
			else		m_objNum[i].m_pos.x += (m_figure - 1 - i) * m_interval;
			m_objNum[i].Update();
		}
 	}

	public short getFigures(int num)
	{
		short ret = 0;

		// A do-while loop is used so that 0 still counts as 1 figure. 12345 gives 5.
		do
		{
			num /= 10;
			ret++;
		}while (num != 0);

		return ret;
	}

	public void setPos(float x, float y, float z)
	{
		m_basePos = new Vector3(x, y, z);
		for (int i=0; i<FIGURE_MAX; i++)
		{
			m_objNum[i].ChangeSeq(m_num[i]);
			m_objNum[i].m_pos = m_basePos;
			if (m_sign) m_objNum[i].m_pos.x += (m_figure - i) * m_interval;
			else		m_objNum[i].m_pos.x += (m_figure - 1 - i) * m_interval;
			m_objNum[i].Update();
		}

		m_objSign.m_pos = m_basePos;
		m_objSign.Update();
	}

	public void setPosAdd(float x, float y, float z)
	{
		for (int i=0; i<FIGURE_MAX; i++)
		{
			// This moves every object as it stands and does not lay the digits out again.
			m_objNum[i].m_pos.x += x;
			m_objNum[i].m_pos.y += y;
			m_objNum[i].m_pos.z += z;
    }
		m_basePos += new Vector3(x, y, z);
		m_objSign.m_pos += new Vector3(x, y, z);
	}

	public void posUpdate()
	{
		for (int i=0; i<FIGURE_MAX; i++)
		{
			// This refreshes the glyph sequences from m_num but leaves positions untouched.
			m_objNum[i].ChangeSeq(m_num[i]);
			m_objNum[i].Update();
		}

	}

	public void setScale(float sx, float sy, float sz)
	{
		// The spacing is rescaled and truncated each call, so calls compound: 15 becomes 7 at 0.5,
		// then 3 at 0.5 again.
		m_interval	= (byte)(m_interval * sx);
		
		for (int i=0; i<FIGURE_MAX; i++)
		{
			m_objNum[i].m_scale	= new Vector3(sx, sy, sz);
			m_objNum[i].m_pos	= m_basePos;

			if (m_sign) m_objNum[i].m_pos.x += (m_figure - i) * m_interval;
			else		m_objNum[i].m_pos.x += (m_figure - 1 - i) * m_interval;
			m_objNum[i].Update();
		}
	}

	public void draw()
	{
		// Only the first m_figure digits draw. The sign object always draws, and it stays a space
		// unless a signed number was set.
		for (int i=0; i<m_figure; i++)
		{
			if (m_objNum[i] != null)
				m_objNum[i].Draw();
		}

		if (m_objSign != null)
			m_objSign.Draw();
	}
}
