// Stand-in for the Unity engine (Texture, Texture2D, TextureFormat, FilterMode, TextureWrapMode,
// Sprite): nothing is drawn. A Texture2D keeps its size and the pixels it is given (blank until
// set); LoadImage reads the size of a PNG or JPEG but cannot decode its pixels.
using System;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4
    }

    public enum FilterMode
    {
        Bilinear = 1
    }

    public enum TextureWrapMode
    {
        Clamp = 1
    }

    public class Texture : Object
    {
        internal int m_width;
        internal int m_height;
        int m_anisoLevel = 1;
        TextureWrapMode m_wrapMode;
        FilterMode m_filterMode = FilterMode.Bilinear;

        public int width { get { return m_width; } }
        public int height { get { return m_height; } }
        public int anisoLevel { get { return m_anisoLevel; } set { m_anisoLevel = value; } }
        public TextureWrapMode wrapMode { get { return m_wrapMode; } set { m_wrapMode = value; } }
        public FilterMode filterMode { get { return m_filterMode; } set { m_filterMode = value; } }

        /// <summary>There is no graphics device: a texture has no native pointer.</summary>
        public IntPtr GetNativeTexturePtr() { return IntPtr.Zero; }
    }

    public class Texture2D : Texture
    {
        Color[] m_pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            m_width = width;
            m_height = height;
        }

        /// <summary>Unity wraps a texture of the graphics device; here a blank one of that size.</summary>
        public static Texture2D CreateExternalTexture(int width, int height, TextureFormat format, bool mipmap, bool linear, IntPtr nativeTex)
        {
            return new Texture2D(width, height, format, mipmap);
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= m_width || y >= m_height) return;
            if (m_pixels == null)
            {
                if (color == new Color(0f, 0f, 0f, 0f)) return;
                m_pixels = new Color[m_width * m_height];
            }
            m_pixels[y * m_width + x] = color;
        }

        public Color GetPixel(int x, int y)
        {
            if (m_pixels == null || m_width == 0 || m_height == 0) return new Color(0f, 0f, 0f, 0f);
            x = Math.Max(0, Math.Min(m_width - 1, x));
            y = Math.Max(0, Math.Min(m_height - 1, y));
            return m_pixels[y * m_width + x];
        }

        public Color[] GetPixels()
        {
            return m_pixels == null ? new Color[m_width * m_height] : (Color[])m_pixels.Clone();
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++)
            {
                for (int i = 0; i < blockWidth; i++) SetPixel(x + i, y + j, colors[j * blockWidth + i]);
            }
        }

        public void Apply() { }

        /// <summary>Copies from the screen: there is none, so the block stays blank.</summary>
        public void ReadPixels(Rect source, int destX, int destY) { }

        /// <summary>Takes the size of a PNG or JPEG image (its pixels stay blank: no decoder here).</summary>
        public bool LoadImage(byte[] data)
        {
            int w, h;
            if (data == null || !ImageSize(data, out w, out h)) return false;
            m_width = w;
            m_height = h;
            m_pixels = null;
            return true;
        }

        static bool ImageSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return true;
            }
            if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF) { i++; continue; }
                    byte marker = d[i + 1];
                    int len = (d[i + 2] << 8) | d[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        h = (d[i + 5] << 8) | d[i + 6];
                        w = (d[i + 7] << 8) | d[i + 8];
                        return true;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }
    }

    public class Sprite : Object
    {
        Texture2D m_texture;
        Rect m_rect;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite s = new Sprite();
            s.m_texture = texture;
            s.m_rect = rect;
            return s;
        }

        public Texture2D texture { get { return m_texture; } }

        public Rect rect { get { return m_rect; } }

        /// <summary>Where the sprite sits in its texture (no atlas packing here: its rect).</summary>
        public Rect textureRect { get { return m_rect; } }
    }
}
