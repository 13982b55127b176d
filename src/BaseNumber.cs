/*
 * Draws a pair of sprite-digit numbers, a "now" value and a "border" value, with an optional slash
 * image between them. It builds on SpriteNumber.SetNumbers, so each subclass's position table,
 * cell size and texture decide how the digits are cut. MakeNumber fills both numbers and the
 * slash. MakeOnlyNowNumber fills only the now digits, hides the slash and the border panel, and
 * shifts the now panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseNumber : SpriteNumber
{
    [SerializeField]
    protected Image[] m_borderNumbers;

    [SerializeField]
    protected Image m_slash;

    [SerializeField]
    protected Image[] m_nowNumbers;

    [SerializeField]
    protected GameObject m_borderPanel;

    [SerializeField]
    protected GameObject m_nowPanel;

    [SerializeField]
    protected float m_borderX = 161.0f;
    [SerializeField]
    protected float m_borderY = 1.0f;

    protected int m_borderNumber;
    protected int m_nowNumber;

    public void MakeNumber(int nowNumber, int borderNumber)
    {
        // Both values are clamped to what the border slots can show, because the limit comes from
        // m_borderNumbers alone. For example, 3 border images give a max of 999.
        var max = (int)GetMaxValue(m_borderNumbers);

        m_nowNumber = Mathf.Clamp(nowNumber, 0, max);
        m_borderNumber = Mathf.Clamp(borderNumber, 0, max);

        // SetSize must run before the digits and the slash are built, because both read m_width
        // and m_height.
        SetSize();

        int nullImageCount = SetNumbers(m_borderNumbers, m_borderNumber);

        nullImageCount = SetNumbers(m_nowNumbers, m_nowNumber);

        if (m_slash == null)
        {
            return;
        }

        var texture = m_textureManager.GetFontTexture(m_textureId);
        // The slash is cut from the texture selected by m_textureId, at m_borderX, m_borderY, in a
        // cell of the same size as one digit.
        m_slash.sprite = Sprite.Create(texture, new Rect(m_borderX, m_borderY, m_width, m_height), new Vector2(0.5f, 0.5f));
    }

    public void MakeOnlyNowNumber(int number)
    {
        m_nowNumber = Mathf.Clamp(number, 0, (int)GetMaxValue(m_nowNumbers));
        SetSize();
        SetNumbers(m_nowNumbers, m_nowNumber);

        if (m_slash == null && m_borderPanel == null)
        {
            return;
        }

        if (m_slash != null)
        {
            m_slash.gameObject.SetActive(false);
        }

        if (m_borderPanel != null)
        {
            m_borderPanel.SetActive(false);
        }

        // Each call moves the panel 10 units right again, so repeated calls add up. No shift
        // happens when both the slash and the border panel are null.
        var tr = m_nowPanel.transform;
        var p = tr.localPosition;
        tr.localPosition = new Vector3(p.x + 10, p.y, p.z);
    }

    public bool IsSameNumbers(int nowNumber, int borderNumber)
    {
        // The comparison uses the stored, clamped values, so with a max of 999,
        // IsSameNumbers(1500, b) is false even when 999 is on screen.
        return m_nowNumber == nowNumber && m_borderNumber == borderNumber;
    }
}
