/*
 * Gives SpriteNumber 25x32 digit cells from the texture chosen by m_textureId.
 */
using UnityEngine;

public class CountNumbers : SpriteNumber
{
    /// <summary>
    /// The row index is the digit, so row 0 is digit 0 at x 292, and digits 1 to 9 sit 32 pixels
    /// apart starting at x 4.
    /// </summary>
    private static readonly float[,] m_positions = new float[,] {
        { 292, 0 },
        {4, 0 },
        {36, 0 },
        {68, 0 },
        {100, 0 },
        {132, 0 },
        {164, 0 },
        {196, 0 },
        {228, 0 },
        {260, 0 }
    };

    protected override float[,] GetPositions()
    {
        return m_positions;
    }

    protected override void SetSize()
    {
        m_width = 25;
        m_height = 32;
    }

    protected override Texture2D GetTexture()
    {
        return m_textureManager.GetFontTexture(m_textureId);
    }
}
