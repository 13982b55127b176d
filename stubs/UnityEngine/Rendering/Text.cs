// Stand-in for the Unity engine (Font, CharacterInfo, GUIText, TextMesh, TextAnchor): no glyphs
// are rendered. A font answers every character with a plain box glyph of the asked size (half
// as wide for one-byte characters), so that the code can lay text out.
namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8
    }

    public struct CharacterInfo
    {
        public int size;
        internal int m_advance;
        internal int m_minX, m_maxX, m_minY, m_maxY;

        public int advance { get { return m_advance; } }
        public int minX { get { return m_minX; } }
        public int maxX { get { return m_maxX; } }
        public int maxY { get { return m_maxY; } }
        public int glyphHeight { get { return m_maxY - m_minY; } }
        public Vector2 uvBottomLeft { get { return Vector2.zero; } }
        public Vector2 uvBottomRight { get { return new Vector2(1f, 0f); } }
        public Vector2 uvTopLeft { get { return new Vector2(0f, 1f); } }
        public Vector2 uvTopRight { get { return Vector2.one; } }
    }

    public sealed class Font : Object
    {
        public delegate void FontTextureRebuildCallback();

        Material m_material;

        internal Font()
        {
            name = "Arial";
            m_material = new Material((Material)null);
            m_material.mainTexture = new Texture2D(256, 256);
        }

        public Material material { get { return m_material; } set { m_material = value; } }

        public bool HasCharacter(char c) { return true; }

        public void RequestCharactersInTexture(string characters, int size) { }

        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size)
        {
            if (size <= 0) size = 16;
            info = new CharacterInfo();
            info.size = size;
            info.m_advance = ch < 0x100 ? (size + 1) / 2 : size;
            info.m_minX = 0;
            info.m_maxX = info.m_advance;
            info.m_maxY = size * 4 / 5;
            info.m_minY = info.m_maxY - size;
            return true;
        }
    }

    /// <summary>Its font is a built-in stand-in font until one is set (as Unity falls back to Arial).</summary>
    public sealed class GUIText : Behaviour
    {
        Font m_font;
        int m_fontSize;

        public Font font
        {
            get
            {
                if ((object)m_font == null) m_font = new Font();
                return m_font;
            }
            set { m_font = value; }
        }

        public int fontSize { get { return m_fontSize; } set { m_fontSize = value; } }
    }

    public sealed class TextMesh : Component
    {
        string m_text = "";

        public string text { get { return m_text; } set { m_text = value; } }
    }
}
