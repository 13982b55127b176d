/*
 * Gives BaseNumber 14x13 digit cells at y 1, spaced 14 pixels apart.
 */
using UnityEngine;

public class EnergyNumbers : BaseNumber
{
    private static readonly float[,] m_positions = new float[,] {
        {126, 1},
        { 0, 1 },
        {14, 1 },
        {28, 1 },
        {42, 1 },
        {56, 1 },
        {70, 1 },
        {84, 1 },
        {98, 1 },
        {112, 1 }
    };

    protected override float[,] GetPositions()
    {
        return m_positions;
    }

    protected override void SetSize()
    {
        m_width = 14;
        m_height = 13;
    }

    protected override Texture2D GetTexture()
    {
        // Digits always come from font texture 1, whatever m_textureId holds, while BaseNumber's
        // slash still uses m_textureId.
        return m_textureManager.GetFontTexture(1);
    }
}
