/*
 * Draws the battle control window with every element shifted by the camera offset. When m_mode is
 * at least 1, it places each control button, darkens the selected one and draws it. It then draws
 * the start button and the animation when they exist.
 */
using IRes.Math;
using UnityEngine;

/// <summary>
/// 三国志の操作ウィンドウを表示させるスクリプト
/// </summary>
public class BattleControlObjectV3 : BattleControlObject
{
    /// <summary>
    /// 描画
    /// </summary>
    /// <param name="camera_offset_x">camera_offset_x</param>
    /// <param name="camera_offset_y">camera_offset_y</param>
    public void draw(float camera_offset_x, float camera_offset_y)
    {
        if (m_mode >= 1)
        {
            // The current command mode is mapped through change_out to the index of the button to
            // highlight.
            m_command_mode2 = change_out[m_command_mode];
            for (int i = 0; i < m_controlTouch.Length; ++i)
            {
                m_controlTouch[i].Pos.x = m_control_pos[i].x + camera_offset_x;
                m_controlTouch[i].Pos.y = m_control_pos[i].y + camera_offset_y;

                const int COLORCHANGE = 96;
                if (m_command_mode2 == i)
                {
                    // The selected button is tinted to 128 - 96 = 32 per channel with full alpha;
                    // the others stay at 128.
                    m_controlTouch[i].m_object.color.set(128.0f - COLORCHANGE, 128.0f - COLORCHANGE, 128.0f - COLORCHANGE, 255);
                }
                else
                {
                    m_controlTouch[i].m_object.color.set(128.0f, 128.0f, 128.0f, 255);
                }
                if (m_controlTouch[i] != null)
                {
                    m_controlTouch[i].draw();
                }
            }
        }
        if (m_control_start_Touch != null)
        {
            m_control_start_Touch.Pos.x = m_pos.x + camera_offset_x;
            m_control_start_Touch.Pos.y = m_pos.y + camera_offset_y;
            m_control_start_Touch.draw();
        }
        
        if (m_anim != null)
        {
            // The animation moves with the camera on y only; its x ignores camera_offset_x.
            m_anim.Draw(Matrix44.createTranslate(m_anim.m_pos.x, m_anim.m_pos.y + camera_offset_y, 0));
        }
    }
}
