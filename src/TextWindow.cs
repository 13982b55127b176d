/*
 * Displays scripted text one character at a time. TextObject reveals a string at a fixed tick rate
 * and can be stopped or skipped. TextWindowObject holds a short log of lines, plays them in order
 * and waits for a touch on its button before moving on. Callers add lines with setText, call
 * update to start the current line, then call exec and draw each frame; exec switches the window
 * to waiting once the line has fully appeared.
 */
using UnityEngine;
using System.Collections.Generic;
using IRes.Math;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

/*
 *	テキストの制御を管理するクラス
 */
public class TextObject 
{
    private enum Control
    {
        EXE = 0,
        STOP,
        SKIP,
        END
    }

	private const float Z_BASE	= 0.0f;
	private const float Z_BUTTON = -1.0f;
	private const float Z_OBJ	= -2.0f;
	private const float Z_FONT	= -3.0f;

	private string	m_string;
	private int	m_length;
	private int m_weightTime;
	private int m_weightTime_work;

	/// <summary>
	/// Stores a Control value as an int. EXE reveals text, STOP freezes it, SKIP shows everything
	/// on the next exec, and END marks the line as complete.
	/// </summary>
	private int m_control;

	private Vector2 m_pos;
	private int m_fontsize;

	public TextObject()
	{
		m_string = string.Empty;
		m_weightTime = 0;
		m_weightTime_work = 0;
		m_length = 0;
		m_control = 0;
		m_pos = new Vector2(0.0f,0.0f);
	}

	public static TextObject createObject(string str,int weighttime,Vector2 pos,int fontsize)
	{
		TextObject obj = new TextObject();
		obj.m_string = str;
		obj.m_length = 0;
		obj.m_weightTime = weighttime;
		obj.m_weightTime_work = weighttime;
		obj.m_control = 0;
		obj.m_pos = pos;
		obj.m_fontsize = fontsize;

		return obj;
	}

	/// <summary>
	/// With a weight of w, one character appears every w+1 calls. For w = 1, the counter goes from
	/// 1 to 0 on the first call, then from 0 to -1 on the second, which reveals a character and
	/// reloads the counter. The call after the last character sets END, and a weight of 0 shows the
	/// whole string at once.
	/// </summary>
	public void exec()
	{
        if (m_control == (int)Control.EXE || m_control == (int)Control.SKIP)
        {
            if (m_weightTime == 0 || m_control == (int)Control.SKIP)
            {
                m_length = m_string.Length;
                m_control = (int)Control.END;
            }
            else
            {
                m_weightTime_work--;
                if (m_weightTime_work < 0)
                {
                    m_weightTime_work = m_weightTime;
                    if (m_string.Length > m_length)
                    {
                        ++m_length;
                    }
                    else
                    {
                        m_control = (int)Control.END;
                    }
                }
            }
        }
	}

	public void draw(int DepthZ)
	{
		// Draws only the first m_length characters, at depth Z_FONT offset by the caller's depth.
		IRes2DManager.drawText(m_string.Substring(0, m_length),m_pos.x,m_pos.y,Z_FONT + DepthZ,new Color(1.0f,1.0f,1.0f),m_fontsize,m_fontsize,TextAnchor.UpperLeft);
	}

	public void stop(bool stop)
	{
		m_control = (stop) ? (int)Control.STOP : (int)Control.EXE;
	}

	public void skip(bool skip)
	{
        m_control = (skip) ? (int)Control.SKIP : (int)Control.EXE;
        // Zeroing the counter makes the next exec reveal a character straight away when playback
        // resumes in EXE.
        m_weightTime_work = 0;
	}
	
	public bool endcheck()
	{
        return (m_control == (int)Control.END) ? true : false;
	}

}

/*
 *	テキストウィンドウの制御クラス
 */
public class TextWindowObject
{
    private enum Control
    {
        EXE = 0,
        STOP,
        SKIP,
        AUTO,
        WAIT,
        LOG,
        END
    }

    private const int LOGMAX = 10;
    private const float T_WINSIZE_X = 700.0f;
    private const float T_WINSIZE_Y = 150.0f;

	private List<string>	m_log;
	private TextObject		m_textObj;

	private int m_index;
	private int m_control;

	private IResTouchButton	m_nextbutton	= new IResTouchButton();

	private Vector2 m_twinpos;

	private int m_operator;


    public TextWindowObject(Vector2 pos)
	{
		m_log = new List<string>();
		// This placeholder has an empty string and a weight of 0, so it ends on its first exec.
		// Without an update call, the window reaches WAIT and the first touch moves straight to
		// entry 1, so entry 0 is never shown.
		m_textObj = new TextObject();
		m_index = 0;
		m_control = 0;
		m_twinpos = pos;
		m_operator = 1;

		m_nextbutton.Text = "Touch!";
		m_nextbutton.Width = 100.0f;
		m_nextbutton.Height = 20.0f;
		m_nextbutton.isTextClamp = true;
		m_nextbutton.Pos = new Vector3(650.0f,450.0f,0.0f);
	}

	public void setText(string text)
	{
		// Keeps at most LOGMAX (10) lines by dropping the oldest. Dropping a line shifts the
		// positions of the others, while m_index stays the same.
		if(m_log.Count < LOGMAX)
		{
			m_log.Add(text);
		}
		else
		{
			m_log.RemoveAt(0);
			m_log.Add(text);
		}
	}

	public void setOperator(int op)
	{
		m_operator = op;
	}

    public void update()
    {
        // Restarts the text for the current log entry with weight 1, drawn 10 units inside the
        // window corner, using LOGMAX's value as the font size. m_log must hold an entry at
        // m_index.
        m_textObj = TextObject.createObject(m_log[m_index], 1, new Vector2(m_twinpos.x + 10.0f, m_twinpos.y + 10.0f), LOGMAX);
    }
	

	public void exec(IResInput input)
	{
		if(input.isTouch(0) && input.getState(0) == IResInput.InputTouchState.INPUT_STATE_TOUCH)
		{
			// The button advances only while the window is waiting, so touches during playback are
			// ignored.
			if(m_nextbutton.isTouch(input.getTouchPos().x,input.getTouchPos().y) && m_control == (int)Control.WAIT)
			{
				m_control = (int)Control.EXE;
				next();
			}
		}

		if(m_control == (int)Control.END)
		{
			return;
		}
		else if(m_control == (int)Control.LOG)
		{
			return;
		}
        else if (m_textObj.endcheck())
		{
			// The END check runs before exec, so the window enters WAIT one frame after the text
			// object reports END.
			m_control = (int)Control.WAIT;
		}
		m_textObj.exec();
	}

	public void draw(int DepthZ = 0)
	{
       	IRes2DManager.drawSprite("no",0,0,720,480,0.0f,Matrix44.createTranslate(0,0,0),0.0f,0,0,0.4f,0.0f,0.0f,1.0f,1.0f);
		IRes2DManager.drawSprite(GameParameter.createOperatorPath(m_operator),168,-272,0.0f,0.0f,0.0f,Matrix44.createScale(1.35f,1.35f,1.0f) * Matrix44.createTranslate(0,480,0),0.5f,0.5f,0.5f,1.0f,0,0,1.0f,1.0f);
        IRes2DManager.drawSprite("no", m_twinpos.x,m_twinpos.y, m_twinpos.x + T_WINSIZE_X,m_twinpos.y + T_WINSIZE_Y, 0.0f, Matrix44.createTranslate(0, 0, 0), 0.2f, 0.2f, 0.2f, 0.5f, 0.0f, 0.0f, 1.0f, 1.0f);
        
        m_nextbutton.draw();

        if (!endcheck())
        {
            m_textObj.draw(DepthZ);
        }
	}

	private void next()
	{
		// Advances while a later entry exists. After the last entry the window ends, and draw
		// stops rendering text.
		if(m_log.Count- 1 > m_index)
		{
			++m_index;
			update();
		}
		else
		{
            m_control = (int)Control.END;
		}
	}

	public bool waitcheck()
	{
        return (m_control == (int)Control.WAIT) ? true : false;
	}

	public bool endcheck()
	{
        return (m_control == (int)Control.END) ? true : false;
    }
}
