/*
 * Draws a damage number over a battle unit, which waits and then hops before it expires. update
 * counts m_wait down first, and after that lowers count by 2 per call. isEnd therefore turns true
 * 80 updates after the wait ends. draw shows nothing while waiting and uses count for the vertical
 * offset.
 */
using UnityEngine;




public class DmageDrawObject : BattleObject
{
    BattleUnit m_target;

    private int count = 160;

    private string message = string.Empty;

    //敵、味方のターンのフォントサイズ
    private float m_size = 10;

    int m_wait = 0;

    bool damageShow;

    bool m_isNoDamage;

    Color m_color = Color.white;

    public DmageDrawObject(BattleUnit unit,string d,float size = 10, int wait = 0, bool cri = false, bool isSp = false,bool isNoDamage = false)
    {
        m_target = unit;
        message = d;
        m_size = size;
        m_wait = wait;
        damageShow = isSp;
        m_isNoDamage = isNoDamage;
        m_color = cri ? Color.yellow : Color.white;
    }

    public void draw()
    {
        if (m_wait > 0)
        {
            return;
        }
        // The text is skipped for a "0" message when isSp, isNoDamage and the unit's
        // m_isDamageShow are all set.
        if (message == "0" && damageShow && m_target.m_isDamageShow && m_isNoDamage) return;
        // t is count/10 - 8, squared: count 160 gives 64, 80 gives 0 and 0 gives 64. The offset
        // -64 + t therefore runs from 0 to -64 and back to 0.
        float t = -9 + count * 0.1f + 1;
        t *= t;
        if (m_target == null)
        {
            return;
        }

        // A black copy shifted one unit right is drawn first, so it shows as a shadow under the
        // coloured text.
        IRes2DManager.drawText(message, m_target.m_pos.x + 1, m_target.m_pos.y - 64 + t, -20,
                                    new Color(0, 0, 0, 1), m_size, m_size, TextAnchor.MiddleCenter);
        IRes2DManager.drawText(message, m_target.m_pos.x, m_target.m_pos.y - 64 + t, -20,
                                    m_color, m_size, m_size, TextAnchor.MiddleCenter);
    }

    public void update()
    {
        if (m_wait > 0)
        {
            m_wait--;
            return;
        }
        count-=2;
    }

    public bool isEnd()
    {
        return count == 0;
    }

    public BattleUnit getUnit()
    {
        return null;
    }
    public void setLink(BattleObject obj)
    {

    }
    public void linkHitEffect()
    {

    }
    public bool isFirst()
    {
        return false;
    }

    public bool update_wait()
    {
        return false;
    }
}
