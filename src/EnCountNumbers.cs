/*
 * Gives SpriteNumber 24x24 digit cells from the texture chosen by m_textureId.
 */
using UnityEngine;

public class EnCountNumbers : SpriteNumber
{
    /// <summary>
    /// The row index is the digit, so digit 0 is at x 293 and digits 1 to 9 are spaced 32 pixels
    /// apart from x 5.
    /// </summary>
    private static readonly float[,] m_positions = new float[,] {
        { 293, 0 },
        {5, 0 },
        {37, 0 },
        {69, 0 },
        {101, 0 },
        {133, 0 },
        {165, 0 },
        {197, 0 },
        {229, 0 },
        {261, 0 }
    };

    protected override float[,] GetPositions()
    {
        return m_positions;
    }

    protected override void SetSize()
    {
        m_width = 24;
        m_height = 24;
    }

    protected override Texture2D GetTexture()
    {
        return m_textureManager.GetFontTexture(m_textureId);
    }
}
