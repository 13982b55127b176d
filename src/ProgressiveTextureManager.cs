/*
 * Resolves texture paths for one progressive event and applies them to UI images. Awake builds the
 * event's directory and registers a path builder for each TextureKind in the inherited dictionary.
 * OnEnable then gives each serialized image the sprite of its paired kind. The typed GetTexture,
 * GetTexture2D and SetSprite overloads cast the kind to int and forward to the int-keyed methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressiveTextureManager : TextureManager
{
    public enum TextureKind
    {
        Bg,
        Series,
        Clear,
        Logo,
        New,
        ScrollUp,
        ScrollDown,
        Effect,
        Stage,
        StageUnlock,
        HeaderBase,
        HeaderTitle,
        ClearCount,
        EnergyCount,
        EventInfo,
        EnergyFrame
    }

    /// <summary>
    /// Parallel to the inherited image array: m_kinds[i] picks the texture for image i, so it needs
    /// at least as many entries as there are images.
    /// </summary>
    [SerializeField]
    private TextureKind[] m_kinds;

    private void Awake()
    {
        // The event id is read only here, so every path points at the event that was current when
        // the component awoke.
        m_directoryPath = "Resource/" + "v2/progressive/" + GMenu_MainMenu.eventInfo.progressiveEventId + "/";

        // Every builder takes an int argument, but only the Stage and StageUnlock builders use it.
        m_fileNamesDictionary[(int)TextureKind.Bg] = (_dummy) => { return m_directoryPath + "bg"; };
        m_fileNamesDictionary[(int)TextureKind.Series] = (_dummy) => { return m_directoryPath + "series"; };
        m_fileNamesDictionary[(int)TextureKind.Clear] = (_dummy) => { return m_directoryPath + "clear"; };
        m_fileNamesDictionary[(int)TextureKind.Logo] = (_dummy) => { return m_directoryPath + "logo"; };
        m_fileNamesDictionary[(int)TextureKind.New] = (_dummy) => { return m_directoryPath + "new"; };
        m_fileNamesDictionary[(int)TextureKind.ScrollUp] = (_dummy) => { return m_directoryPath + "scroll_up"; };
        m_fileNamesDictionary[(int)TextureKind.ScrollDown] = (_dummy) => { return m_directoryPath + "scroll_down"; };
        m_fileNamesDictionary[(int)TextureKind.Effect] = (_dummy) => { return m_directoryPath + "stage_effect"; };
        // Stage numbers are zero-padded to two digits. Stage 3 gives stage03, and StageUnlock
        // appends _b to give stage03_b.
        m_fileNamesDictionary[(int)TextureKind.Stage] = (_stageNo) => { return m_directoryPath + "stage" + _stageNo.ToString("D2"); };
        m_fileNamesDictionary[(int)TextureKind.StageUnlock] = (_stageNo) => { return m_directoryPath + "stage" + _stageNo.ToString("D2") + "_b"; };
        m_fileNamesDictionary[(int)TextureKind.HeaderBase] = (_dummy) => { return m_directoryPath + "header_base"; };
        m_fileNamesDictionary[(int)TextureKind.HeaderTitle] = (_dummy) => { return m_directoryPath + "header_title"; };
        m_fileNamesDictionary[(int)TextureKind.ClearCount] = (_dummy) => { return m_directoryPath + "clear_count"; };
        m_fileNamesDictionary[(int)TextureKind.EnergyCount] = (_dummy) => { return m_directoryPath + "en_count"; };
        m_fileNamesDictionary[(int)TextureKind.EventInfo] = (_dummy) => { return m_directoryPath + "event_info"; };
        m_fileNamesDictionary[(int)TextureKind.EnergyFrame] = (_dummy) => { return m_directoryPath + "energy_frame"; };
    }

    void OnEnable()
    {
        for (int i = 0; i < m_images.Length; ++i)
        {
            SetSprite(m_kinds[i], m_images[i]);
        }
    }

    public Texture GetTexture(TextureKind kind, int stageNo = 0)
    {
        return GetTexture((int)kind, stageNo);
    }

    public Texture2D GetTexture2D(TextureKind kind, int stageNo = 0)
    {
        return GetTexture2D((int)kind, stageNo);
    }

    public override void SetSprite(int kind, Image image)
    {
        Texture2D texture = GetTexture2D(kind);

        // The sprite covers the whole texture, with its pivot at the bottom-left corner.
        image.sprite = Sprite.Create(
            texture,
            new Rect(0, 0, texture.width, texture.height),
            Vector2.zero);

        // Series and Logo keep the image's height and take the texture's aspect ratio. For
        // example, a 400×100 texture in a rect 50 high gets width 400 × 50 / 100 = 200.
        if (kind == (int)TextureKind.Series || kind == (int)TextureKind.Logo)
        {
            RectTransform rect = image.GetComponent<RectTransform>();
            float width = texture.width * (rect.sizeDelta.y / texture.height);

            rect.sizeDelta = new Vector2(width, rect.sizeDelta.y);
        }
    }

    public void SetSprite(TextureKind kind, Image image)
    {
        SetSprite((int)kind, image);
    }

    /// <summary>
    /// 0 selects the ClearCount texture and 1 the EnergyCount texture. Any other value falls back
    /// to ClearCount.
    /// </summary>
    public override Texture2D GetFontTexture(int num = 0)
    {
        switch(num)
        {
            case 0: return GetTexture2D(TextureKind.ClearCount);
            case 1: return GetTexture2D(TextureKind.EnergyCount);
        }

        return GetTexture2D(TextureKind.ClearCount);
    }
}
