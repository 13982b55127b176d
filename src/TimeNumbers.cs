/*
 * Shows a TimeSpan's hours, minutes and seconds as digit images with two separator images. Sprites
 * are cached by glyph in m_sprites, where 0 to 9 are digits and 10 is the separator cut at
 * m_borderX, m_borderY. The cache is reused across calls until ResetSprite drops it. This class's
 * SetNumbers never hides slots.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeNumbers : SpriteNumber
{
    private Sprite[] m_sprites = new Sprite[11];

    [SerializeField]
    private Image[] m_hours;
    [SerializeField]
    private Image[] m_minutes;
    [SerializeField]
    private Image[] m_seconds;

    [SerializeField]
    private Image m_h_m;
    [SerializeField]
    private Image m_m_s;

    [SerializeField]
    protected float m_borderX = 320.0f;
    [SerializeField]
    protected float m_borderY;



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

    public void MakeTime(System.TimeSpan time)
    {
        // These are the TimeSpan components, so whole days are dropped: 1 day 2 hours shows hours
        // 2.
        var h = time.Hours;
        var m = time.Minutes;
        var s = time.Seconds;
        // This must run before GetSprite first builds any sprite, since each cached sprite keeps
        // the size it was made with.
        SetSize();

        SetNumbers(m_hours, h);
        SetNumbers(m_minutes, m);
        SetNumbers(m_seconds, s);

        m_h_m.sprite = GetSprite(10);
        m_m_s.sprite = GetSprite(10);
    }

    protected override int SetNumbers(Image[] images, long numbers)
    {
        for (int i = 0; i < images.Length; ++i)
        {
            if (i != 0 && numbers <= 0)
            {
                var nullImageCount = images.Length - i;

                // Writes a single 0 into the first slot past the value and stops, so minute 7 in
                // two slots reads "07". Any slots after that keep their previous sprite.
                images[i].sprite = GetSprite(0);

                return nullImageCount;
            }

            var val = (int)(numbers - (numbers / 10) * 10);
            numbers = numbers / 10;

            images[i].sprite = GetSprite(val);
        }
        return 0;
    }

    private Sprite GetSprite(int id)
    {
        // An id of 11 or more gets null.
        if (m_sprites.Length <= id)
        {
            return null;
        }

        if (m_sprites[id] != null)
        {
            return m_sprites[id];
        }
        else
        {
            var ws = GetPositions();
            var texture = GetTexture();

            if (id < 10)
            {
                m_sprites[id] = Sprite.Create(texture, new Rect(ws[id, 0], ws[id, 1], m_width, m_height), new Vector2(0.5f, 0.5f));
            }
            else
            {
                // Index 10 is the separator glyph, taken from m_borderX, m_borderY rather than the
                // digit table.
                m_sprites[id] = Sprite.Create(texture, new Rect(m_borderX, m_borderY, m_width, m_height), new Vector2(0.5f, 0.5f));
            }

            return m_sprites[id];
        }
    }

    public void ResetSprite()
    {
        // A new empty array means the next GetSprite calls rebuild from the current texture and
        // size.
        m_sprites = new Sprite[11];
    }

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
