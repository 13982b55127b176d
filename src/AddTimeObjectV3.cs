/*
 * Draws the time-addition indicator for the council scene, and only when m_mode is nonzero. It
 * draws the left background sprite (11), then one digit sprite per entry of m_indexs, 15 units
 * apart, then sprite 12 after the last digit. All positions are shifted by the scene camera
 * offset.
 */
using IRes.Math;

/// <summary>
/// 三国志
/// 軍議シーンの右上の時間追加画像
/// </summary>
public class AddTimeObjectV3 : AddtTimeObject
{
    //画像スプライト
    // 9 残り:
    // 10 数字
    // 11 残り背景左
    // 12 :
    // 13 残り背景右

    /// <summary>
    /// 描画　
    /// </summary>
    public void draw()
    {
        if (m_mode == 0)
        {
            return;
        }
        float camera_offset_x = IResSceneManager.getCameraOffset().x;
        float camera_offset_y = IResSceneManager.getCameraOffset().y;
        //残り背景左
        m_anim.drawSetSequenceAndTime(11, 0.0f, Matrix44.createTranslate(450 + camera_offset_x, 64 + camera_offset_y, -10f));

        //数字描画
        for (int x = 0; x < m_indexs.Count; x++)
        {
            // Digit x runs from 465 in steps of 15: with two digits they sit at 465 and 480, and
            // the ':' sprite after them lands at 465 + 2 * 15 = 495.
            m_anim.drawSetSequenceAndTime((short)m_indexs[x], 0.0f, Matrix44.createTranslate(465 + x * 15 + camera_offset_x, 64 + camera_offset_y, -10f));
        }

        //:
        m_anim.drawSetSequenceAndTime(12, 0.0f, Matrix44.createTranslate(465 + m_indexs.Count * 15 + camera_offset_x, 64 + camera_offset_y, -10f));
    }
}
