/*
 * Base class for components that map a kind number to a file-name function and load the PNG
 * texture that function names. Awake calls Setup once, and OnEnable calls Create on every enable.
 * Subclasses override these two methods to fill m_fileNamesDictionary and set their paths.
 */
using UnityEngine;
using System.Collections.Generic;
using IRes;
using UnityEngine.UI;

public class TextureManager : MonoBehaviour
{
    protected delegate string GetFileName(int num);

    [SerializeField]
    protected Image[] m_images;

    protected string m_directoryPath;
    protected Dictionary<int, GetFileName> m_fileNamesDictionary = new Dictionary<int, GetFileName>();

    // Use this for initialization
    void Awake()
    {
        Setup();
    }
	
    void OnEnable()
    {
        Create();
    }

    protected virtual void Setup()
    {
        m_directoryPath = string.Empty;
    }

    protected virtual void Create()
    {

    }

    public virtual Texture GetTexture(int kind, int num = 0)
    {
		// A kind with no registered function yields null rather than a lookup error.
		if (!m_fileNamesDictionary.ContainsKey (kind)) {
            return null;
        }

        // For example, a function that returns "tex/a_3" gives the path "tex/a_3.png".
        string path = m_fileNamesDictionary[kind](num) + ".png";

        return IResTextureManager.getTexture(path);
    }

    public virtual Texture2D GetTexture2D(int kind, int num = 0)
    {
        // Returns null when the texture is missing or is not a Texture2D.
        return GetTexture(kind, num) as Texture2D;
    }

    public virtual void SetSprite(int kind, Image image)
    {
        Texture2D texture = GetTexture2D(kind);
        // Uses num 0, and the sprite spans the whole texture with its pivot at the bottom-left
        // corner.
        image.sprite = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), Vector2.zero);
    }

    public virtual Texture2D GetFontTexture(int num = 0)
    {
        return null;
    }
}
