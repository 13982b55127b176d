/*
 * Supplies textures for the development event screens. Awake maps each TextureKind to a file path,
 * taking the background and series art from a folder for the current develop event id and all
 * other art from a shared dev_base folder. OnEnable puts a sprite on each serialized image,
 * SetSprite turns a texture into a sprite, and GetFontTexture picks one of four count textures by
 * index. The path table and image list used here are inherited from TextureManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class DevelopTextureManager : TextureManager
{
    public enum TextureKind
    {
        Bg = 0,
        Series,
        HeaderBase,
        HeaderTitle,
        EventInfo,
        EnergyCount,
        EnergyFrame,
        Count,
        StatusCount,
        CountWindow,
        StatusWindow,
        StatusBg,
        Develop,
        Clear,
        StartButton,
        BlankButton,
        Point,
        CountFrame
    }

    [SerializeField]
    private DevelopTextureManager.TextureKind[] m_kinds;

	private void Awake()
	{
        // Event-specific paths take the form "Resource/v2/dev_event/{developEventId}/".
        m_directoryPath = string.Format("{0}v2/dev_event/{1}/", "Resource/", GMenu_MainMenu.eventInfo.developEventId);
        string directoryPath = string.Format("{0}v2/dev_event/{1}/", "Resource/", GMenu_MainMenu.eventInfo.developEventId);
        string base_directoryPath = string.Format("{0}v2/dev_base/", "Resource/");

        // Each entry is a function of the stage number, which these ignore, so every stage gets
        // the same file; the lambdas capture the local path strings built above.
        m_fileNamesDictionary[(int)TextureKind.Bg] = (_) => directoryPath + "bg";
        m_fileNamesDictionary[(int)TextureKind.Series] = (_) => directoryPath + "series";
        m_fileNamesDictionary[(int)TextureKind.HeaderBase] = (_) => base_directoryPath + "header_base";
        m_fileNamesDictionary[(int)TextureKind.HeaderTitle] = (_) => base_directoryPath + "header_title";
        m_fileNamesDictionary[(int)TextureKind.EventInfo] = (_) => base_directoryPath + "header_info";
        m_fileNamesDictionary[(int)TextureKind.EnergyCount] = (_) => base_directoryPath + "en_count";
        m_fileNamesDictionary[(int)TextureKind.EnergyFrame] = (_) => base_directoryPath + "header_en";
        m_fileNamesDictionary[(int)TextureKind.Count] = (_) => base_directoryPath + "count_red";
        m_fileNamesDictionary[(int)TextureKind.StatusCount] = (_) => base_directoryPath + "clear_count";
        m_fileNamesDictionary[(int)TextureKind.CountWindow] = (_) => base_directoryPath + "pt_count_window";
        m_fileNamesDictionary[(int)TextureKind.StatusWindow] = (_) => base_directoryPath + "window";
        m_fileNamesDictionary[(int)TextureKind.StatusBg] = (_) => base_directoryPath + "status_bg";
        m_fileNamesDictionary[(int)TextureKind.Develop] = (_) => base_directoryPath + "pt_count_text";
        m_fileNamesDictionary[(int)TextureKind.Clear] = (_) => base_directoryPath + "pt_max";
        m_fileNamesDictionary[(int)TextureKind.StartButton] = (_) => base_directoryPath + "button";
        m_fileNamesDictionary[(int)TextureKind.BlankButton] = (_) => base_directoryPath + "button_b";
        m_fileNamesDictionary[(int)TextureKind.Point] = (_) => base_directoryPath + "count";
        m_fileNamesDictionary[(int)TextureKind.CountFrame] = (_) => base_directoryPath + "sally_count_window";
    }

    private void OnEnable()
	{
        // This runs on each enable, so the sprites are reassigned every time the object is shown.
        for (int i = 0; i < m_images.Length; i++)
        {
            SetSprite(m_kinds[i], m_images[i]);
        }
    }

    public Texture GetTexture(TextureKind kind, int stageNo = 0)
    {
        return GetTexture((int)kind, stageNo);
    }

    /// <summary>
    /// Texture2D取得
    /// </summary>
    /// <param name="kind">種類</param>
    /// <param name="stageNo">ステージNo</param>
    /// <returns></returns>
    public Texture2D GetTexture2D(TextureKind kind, int stageNo = 0)
    {
        return GetTexture2D((int)kind, stageNo);
    }

    public override void SetSprite(int kind, Image image)
    {
        Texture2D texture = GetTexture2D(kind, 0);
        // The sprite covers the whole texture, and its pivot is the bottom-left corner.
        image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
        if (kind == (int)TextureKind.EventInfo)
        {
            RectTransform rect = image.GetComponent<RectTransform>();
            // Keeps the image's height and scales the width to the texture's aspect ratio, e.g. a
            // 400x100 texture in a rect 50 high gives a width of 200.
            float width = texture.width * (rect.sizeDelta.y / texture.height);
            rect.sizeDelta = new Vector2(width, rect.sizeDelta.y);
        }
    }

    public void SetSprite(TextureKind kind, Image image)
    {
        SetSprite((int)kind, image);
    }

    public override Texture2D GetFontTexture(int num = 0)
    {
        // Index 0 gives StatusCount, 1 gives EnergyCount and 2 gives Point; 3 and any other value
        // give Count.
        switch (num)
        {
            case 0:
                return GetTexture2D(DevelopTextureManager.TextureKind.StatusCount);
            case 1:
                return GetTexture2D(DevelopTextureManager.TextureKind.EnergyCount);
            case 2:
                return GetTexture2D(DevelopTextureManager.TextureKind.Point);
            case 3:
                return GetTexture2D(DevelopTextureManager.TextureKind.Count);
            default:
                return GetTexture2D(DevelopTextureManager.TextureKind.Count);
        }
    }
}
