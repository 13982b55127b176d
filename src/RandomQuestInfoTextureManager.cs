/*
 * Maps each TextureKind to a resource path and hands the resulting textures to UI images. Setup
 * fills the inherited m_fileNamesDictionary with functions that build a path from an int argument.
 * Create assigns one sprite per entry of m_images. The public wrappers cast the enum to the int
 * index the base methods use.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RandomQuestInfoTextureManager : TextureManager
{
	public enum TextureKind
	{
		Frame,        // 枠
        New,          // 新着
        Grade,        // 評価

        CharaImage,   // キャラクター
        Count,

        Max
    };

    /// <summary>
    /// Paired by index with m_images in Create, so it must be at least as long as m_images.
    /// </summary>
    [SerializeField] private TextureKind[] m_kinds = null;

    #region field
    /// <summary>
    /// Turns a grade number into a file suffix, so 0 to 3 are the only valid values.
    /// </summary>
    private readonly string[] Rank = { "d", "c", "b", "a" };
    #endregion

    #region メソッド

    protected override void Setup()
    {
        // CharaImage reads from this event-specific folder, while the other kinds use the shared
        // dig_base folder.
        m_directoryPath =
            String.Format("{0}v2/dig_event/{1}/", "Resource/", GMenu_MainMenu.eventInfo.randomEventId);
        string directory = String.Format("{0}v2/dig_event/{1}/", "Resource/", GMenu_MainMenu.eventInfo.randomEventId);
        string path = String.Format("{0}v2/dig_base/", "Resource/");

        m_fileNamesDictionary[(int)TextureKind.Frame] = (_dummy) => path + "window_02";
        m_fileNamesDictionary[(int)TextureKind.New] = (_dummy) => path + "new";
        // For example, rank 2 resolves to path + "grade_b".
        m_fileNamesDictionary[(int)TextureKind.Grade] = (rank) => path + "grade_" + Rank[rank];

        m_fileNamesDictionary[(int)TextureKind.CharaImage] = (_dummy) => directory + "window_02_character";

        m_fileNamesDictionary[(int)TextureKind.Count] = (_dummy) => path + "count_time";
    }

    protected override void Create()
    {
        for(int i = 0; i<m_images.Length; i++)
        {
            SetSprite(m_kinds[i], m_images[i]);
        }
    }

	public Texture GetTexture(TextureKind kind, int num = 0)
    {
		return base.GetTexture((int)kind, num);
	}

	public Texture2D GetTexture2D(TextureKind kind, int num = 0)
    {
		return base.GetTexture2D((int)kind, num);
	}

	public void SetSprite(TextureKind kind, Image image)
    {
		base.SetSprite((int)kind, image);
	}

    /// <summary>
    /// Builds the sprite from the texture chosen by id, with its pivot at the bottom-left corner.
    /// </summary>
    public void SetSprite(TextureKind kind, Image image, int id)
    {
        var tex = GetTexture2D(kind, id);
        image.sprite = Sprite.Create(tex, new Rect(0f, 0f,
        tex.width, tex.height), new Vector2(0f, 0f));
    }


    public override Texture2D GetFontTexture(int num = 0)
    {
        // Every num returns the Count texture.
        switch (num)
        {
			default:
				return GetTexture2D(TextureKind.Count);
        }
    }

    #endregion
}
