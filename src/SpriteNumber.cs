/*
 * Base component that shows a non-negative integer as a row of UI Images, one digit each, with the
 * least significant digit at index 0. Subclasses supply the cell table, cell size and texture
 * through overrides. Make clamps the value, calls SetSize and then SetNumbers, and can resize
 * m_panel to fit the shown digits. Sprites built here are recorded in m_createdSprites and
 * destroyed when SetNumbers replaces them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpriteNumber : MonoBehaviour
{
    [SerializeField]
    protected Image[] m_number;

    [SerializeField]
    protected TextureManager m_textureManager;

    [SerializeField]
    private RectTransform m_panel;

    [SerializeField]
    protected int m_textureId;

    protected float m_width;
    protected float m_height;

    [SerializeField]
    protected bool m_isEnabledImage = false;

    private readonly HashSet<Sprite> m_createdSprites = new HashSet<Sprite>();

    protected long GetMaxValue(Image[] numbers)
    {
        // The limit is 10^n - 1 for n images, so 4 images allow 9999, and no images give 0.
        return System.Math.Max((long)System.Math.Pow(10, numbers.Length) - 1, 0);
    }

    protected long Clamp(long value, long min, long max)
    {
        return (value < min) ? min : (max < value) ? max : value;
    }

    public virtual void Make(long num, bool fitter = false)
    {
        var max = GetMaxValue(m_number);
        // Negative input shows as 0, and values above the limit show as the limit.
        num = Clamp(num, 0, max);
        SetSize();

        int nullImageCount = SetNumbers(m_number, num);

        if (fitter && m_panel != null)
        {
            float width = 0;

            // The width is m_width times the number of digit GameObjects with activeSelf set. Only
            // that flag is checked, not Image.enabled.
            foreach (var number in m_number)
            {
                if (number.gameObject.activeSelf)
                {
                    width += m_width;
                }
            }

            m_panel.sizeDelta = new Vector2(width, m_panel.sizeDelta.y);
        }
    }

    protected virtual int SetNumbers(Image[] images, long numbers)
    {
        var ws = GetPositions();
        var texture = GetTexture();

        for (int i = 0; i < images.Length; ++i)
        {
            // Slot 0 is always filled, so 0 shows "0". Once the remaining value runs out, every
            // later slot is hidden and their count is returned. For example, 305 in 5 slots shows
            // 5, 0, 3 and returns 2.
            if (i != 0 && numbers <= 0)
            {
                var nullImageCount = images.Length - i;

                for (; i < images.Length; ++i)
                {
                    if (m_isEnabledImage)
                    {
                        images[i].enabled = false;
                    }
                    else
                    {
                        images[i].gameObject.SetActive(false);
                    }
                }
                return nullImageCount;
            }

            // This is numbers % 10, the lowest remaining digit.
            var val = (int)(numbers - (numbers / 10) * 10);
            numbers = numbers / 10;
            if (m_isEnabledImage)
            {
                images[i].enabled = true;
            }
            else
            {
                images[i].gameObject.SetActive(true);
            }

            var oldSprite = images[i].sprite;
            // Only sprites this component created are destroyed. Remove returns false for a sprite
            // assigned elsewhere, so that sprite is kept.
            if (oldSprite != null && m_createdSprites.Remove(oldSprite))
            {
                Destroy(oldSprite);
            }
            // The row chosen by the digit gives the cell origin, and GetWidth lets a subclass vary
            // the width per digit.
            images[i].sprite = Sprite.Create(texture, new Rect(ws[val, 0], ws[val, 1], GetWidth(val), m_height), new Vector2(0.5f, 0.5f));
            m_createdSprites.Add(images[i].sprite);
        }
        return 0;
    }

    protected virtual void SetSize()
    {

    }

    protected virtual float[,] GetPositions()
    {
        return null;
    }

    protected virtual Texture2D GetTexture()
    {
        return null;
    }

    protected virtual float GetWidth(int number)
    {
        return m_width;
    }
}
