/*
 * Gives BaseNumber 15x18 digit cells at y 1 from font texture 0, whatever m_textureId holds.
 */
using UnityEngine;

public class PlayerNumbers : BaseNumber
{
    /// <summary>
    /// The row index is the digit. Steps between cells vary from 14 to 17 pixels, so each x has its
    /// own entry.
    /// </summary>
    private static readonly float[,] m_positions = new float[,] {
        {144, 1},
        { 2, 1 },
        {17, 1 },
        {33, 1 },
        {49, 1 },
        {65, 1 },
        {81, 1 },
        {98, 1 },
        {112, 1 },
        {129, 1 }
    };

    protected override float[,] GetPositions()
    {
        return m_positions;
    }

    protected override void SetSize()
    {
        m_width = 15;
        m_height = 18;
    }

    protected override Texture2D GetTexture()
    {
        return m_textureManager.GetFontTexture(0);
    }
}
