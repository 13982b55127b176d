// Stand-in for the Unity engine (UnityEngine.UI graphics: Graphic, Text, Image, RawImage,
// Outline): plain components that hold their values; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// These graphics store colour, text, sprite or texture, and the SetNativeSize methods resize
    /// the RectTransform from them.
    /// </summary>
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;

        public Color color { get { return m_Color; } set { m_Color = value; } }

        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";

        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }

        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

        public Texture mainTexture { get { return (object)m_Sprite == null ? null : m_Sprite.texture; } }

        /// <summary>Sizes the RectTransform to the picture's pixel size.</summary>
        public void SetNativeSize()
        {
            RectTransform rt = rectTransform;
            // Unity divides the sprite size by its pixels per unit and sets anchorMax to
            // anchorMin, but this stub copies rect.size unchanged.
            if ((object)m_Sprite != null && (object)rt != null) rt.sizeDelta = m_Sprite.rect.size;
        }
    }

    public class RawImage : Graphic
    {
        [SerializeField] Texture m_Texture;

        public Texture texture { get { return m_Texture; } set { m_Texture = value; } }

        public void SetNativeSize()
        {
            RectTransform rt = rectTransform;
            if ((object)m_Texture != null && (object)rt != null) rt.sizeDelta = new Vector2(m_Texture.width, m_Texture.height);
        }
    }

    public class Outline : UIBehaviour
    {
        [SerializeField] Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);

        public Color effectColor { get { return m_EffectColor; } set { m_EffectColor = value; } }
    }
}
