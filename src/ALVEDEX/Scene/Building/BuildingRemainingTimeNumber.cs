/*
 * Cuts digit and colon sprites for the remaining-time display out of one shared texture.
 * UpdateSprite must run before GetNumber or GetColon, since both return sprites built there.
 */
using UnityEngine;

namespace ALVEDEX.Scene.Building
{
    public class BuildingRemainingTimeNumber : MonoBehaviour
    {
        private const float UPPER_LINE_Y = 137f;
        private const float BOTTOM_LINE_Y = 97f;

        private Sprite[] m_numbers;
        private Sprite   m_colon;

        /// <summary>
        /// Row i holds the pixel origin (x, y from the texture's bottom-left) of digit i. Each row
        /// is cut as a 28 by 37 rect.
        /// </summary>
        private static readonly float[,] m_positions =
        {
            { 101f, UPPER_LINE_Y },
            { 130f, UPPER_LINE_Y },
            { 163f, UPPER_LINE_Y },
            { 194f, UPPER_LINE_Y },
            { 226f, UPPER_LINE_Y },
            { 257f, UPPER_LINE_Y },
            { 100f, BOTTOM_LINE_Y },
            { 133f, BOTTOM_LINE_Y },
            { 163f, BOTTOM_LINE_Y },
            { 195f, BOTTOM_LINE_Y },
        };

        public void UpdateSprite(Texture2D texture)
        {
            // One sprite per row, so ten. GetNumber therefore accepts only 0 to 9 and indexes the
            // array directly.
            m_numbers = new Sprite[m_positions.GetLength(0)];

            for (var i = 0; i < m_numbers.Length; i++)
            {
                m_numbers[i] = Sprite.Create(texture,
                                             new Rect(m_positions[i, 0], m_positions[i, 1], 28, 37),
                                             new Vector2(0.5f, 0.5f));
            }

            m_colon = Sprite.Create(texture, new Rect(223, 96, 28, 37), new Vector2(0.5f, 0.5f));
        }

        public Sprite GetColon()
        {
            return m_colon;
        }

        public Sprite GetNumber(int number)
        {
            return m_numbers[number];
        }
    }
}
