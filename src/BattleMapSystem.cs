/*
 * Builds a grid of cells that each hold a center point and a unit, and draws a marker at each
 * center for debugging.
 */
using System;
using IRes;
using IRes.Math;

class BattleMapSystem
{
    public class MapTip
    {
        public float x;
        public float y;
        public BattleUnit unit;
    }

    public MapTip[,] m_tipList;
    public int m_tipWidthNum;
    public int m_tipHeightNum;
    public float m_widthSize;
    public float m_heightSize;

    public BattleMapSystem(int x,int y,float width,float height)
    {
        // Indexed [row, column], so this holds y rows of x cells each.
        m_tipList = new MapTip[y, x];
        m_tipHeightNum = y;
        m_tipWidthNum = x;
        m_heightSize = height;
        m_widthSize = width;

        for (int i = 0; i < y; i++)
        {
            for (int j = 0; j < x; j++)
            {
                m_tipList[i, j] = new MapTip();
                // Cell center: with width 32, column 2 gives 2*32 + 16 = 80.
                m_tipList[i, j].x = j * m_widthSize + m_widthSize*0.5f;
                m_tipList[i, j].y = i * m_heightSize + m_heightSize*0.5f;
            }
        }
    }

    public void debugDraw()
    {
        for (int i = 0; i < m_tipHeightNum; i++)
        {
            for (int j = 0; j < m_tipWidthNum; j++)
            {
                // The translation matrix places each drawing at that cell's center.
                IRes2DManager.drawSprite(String.Empty, -3, -3, 3, 3, 0, Matrix44.createTranslate(m_tipList[i, j].x, m_tipList[i, j].y, 0));
            }
        }
    }

}
