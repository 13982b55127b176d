/*
 * Shows a one-line text banner that slides down 30 units at one unit per main() call, holds for 90
 * calls, slides back up, then reports that it is finished. The constructor shrinks the font until
 * the text fits a 720-unit width, and draw() places a backdrop and the text at the current offset
 * plus the camera's y offset.
 */
using System;
using IRes;

public class ItemGetGuide
{
    int m_mode;
    int count;
    float m_drawOffset = 0;
    string m_drawText = string.Empty;
    float size=12;

    public ItemGetGuide(string t)
    {
        m_drawText = t;
        // Size drops one step at a time from 12 until the measured width is at most 720.
        while (IRes2DManager.getStringWidth(t, size) > 360f * 2f)
        {
            size -= 1f;
        }
    }

	public void main()
    {
        // Modes go 0, 1, 2, 3 in order and only main() moves them forward; mode 3 stays idle.
        switch(m_mode)
        {
            case 0:
                if (m_drawOffset < 30f)
                {
                    m_drawOffset = IRes.Math.Common.MIN(30f, m_drawOffset + 1);
                }
                if (m_drawOffset >= 30f)
                {
                    m_mode = 1;
                }
                break;
            case 1:
                if (count < 90)
                {
                    count++;
                }
                if (count >= 90)
                {
                    m_mode = 2;
                }
                break;
            case 2:
                if (m_drawOffset > 0f)
                {
                    m_drawOffset = IRes.Math.Common.MAX(0, m_drawOffset - 1f);
                }
                if (m_drawOffset <= 0f)
                {
                    m_mode = 3;
                }
                break;
            case 3:
                break;
        }
    }
    public void draw()
    {
        // Backdrop and text share the same offset, so they slide together.
        IRes2DManager.drawSprite(string.Empty, 0, -30f, 360f * 2, 0f, -10f, IRes.Math.Matrix44.createTranslate(0, m_drawOffset + IResSceneManager.getCameraOffset().y, 0), 0f, 0f, 0f, 0.7f, 0f, 0f, 0f, 0f);
        IRes2DManager.drawText(m_drawText, 360f, m_drawOffset + IResSceneManager.getCameraOffset().y - 2f, -10f, UnityEngine.Color.white, size, size, UnityEngine.TextAnchor.LowerCenter);
        
    }
    public bool isEnd()
    {
        return m_mode == 3;
    }
}
