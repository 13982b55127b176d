/*
 * Shows a series name as one line of text inside a 228 × 25 window frame over a background
 * animation, scrolling it leftward when it is too wide to fit. createSeriesNameScroll builds the
 * object and registers frame_main and frame_draw with the frame as its content callbacks; main and
 * draw then advance and render the animation before the frame.
 */
using IRes;
using IRes.Math;
using UnityEngine;
using Vector3 = IRes.Math.Vector3;
using Vector2 = UnityEngine.Vector2;

/// <summary>
/// シリーズ名のスクロールテキスト
/// </summary>
public class SeriesNameScroll
{
    /// <summary>
    /// X座標の基準
    /// </summary>
    private float m_base_x = 0f;

    /// <summary>
    /// スクロールのフラグ
    /// </summary>
    private bool m_isScroll = false;

    /// <summary>
    /// 文字列の横の長さ
    /// </summary>
    private float m_string_width = 0f;

    /// <summary>
    /// 文字列
    /// </summary>
    private IRes_TextObject m_text = new IRes_TextObject(new Vector3(0, 2, 0), new Vector3(1, 1, 1), 0, "", new Color(1, 1, 1, 1), new Vector2(8, 8), TextAnchor.UpperLeft);

    /// <summary>
    /// 文字列の後ろの絵
    /// </summary>
    public IRes_AnimeObject m_text_anim = new IRes_AnimeObject(new Vector3(140, 410, 0), new Vector3(1, 1, 1), 0, "menu/data/anim/list2.bytes", new Color(1, 1, 1, 1), 87, 1f, true);

    string m_series_name = "";

    /// <summary>
    /// ウィンドウ
    /// </summary>
    public IResWindowFrame m_frame = new IResWindowFrame();

    /// <summary>
    /// 作成
    /// </summary>
    public static SeriesNameScroll createSeriesNameScroll(Vector3 pos,string name)
    {
        var obj = new SeriesNameScroll();
        obj.m_series_name = name;

        obj.m_frame.setWindowSize(228, 25, 228, 25);
        // Alpha 0 makes the frame's own color fully transparent, so only the text and the
        // animation behind it show.
        obj.m_frame.m_frameColor = new Color(1, 1, 1, 0);
        obj.m_frame.m_pos =new Vector3(pos);
        obj.m_frame.drawScrollBerHeight = false;
        obj.m_frame.drawScrollBerWidth = false;

        obj.m_frame.addObject(new IResCallBackObject(obj.frame_main, obj.frame_draw));

        obj.m_text.text = obj.m_series_name;
        obj.m_string_width = IRes2DManager.getStringWidth(name, 8);

        // Text wider than 225 scrolls; narrower text stays still at x = 0.
        if (225 < obj.m_string_width)
        {
            obj.m_isScroll = true;
        }

        return obj;
    }

    public int frame_main(IResInput input)
    {
        if (m_isScroll)
        {
            // Moves one pixel per call; with a width of 300, m_base_x runs from 0 to -300, and at
            // -301 it jumps back to 225 so the text re-enters from the right edge.
            m_base_x--;

            if (m_base_x < -m_string_width)
            {
                m_base_x = 225;
            }
        }
        m_text.pos = new Vector3(m_base_x, 2, 0);
        m_text.main(null);
        return 0;
    }

    public void frame_draw(Vector3 scroll)
    {
        m_text.draw();
    }

    public void main(IResInput input)
    {
        m_text_anim.main((IResInput)null);
        if (m_frame != null)
        {
            m_frame.main(input);
        }
    }

    public void draw()
    {
        m_text_anim.draw();
        if (m_frame != null)
        {
            m_frame.draw();
        }
    }

}
