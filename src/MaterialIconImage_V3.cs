/*
 * A scene singleton that maps string keys to textures set in the inspector. Awake copies the list
 * into a dictionary, Instance locates the component lazily, and GetIconImage returns null for
 * unknown keys. OnDestroy clears the static reference, so a later lookup searches the scene again.
 */
using System.Collections.Generic;
using UnityEngine;

public class MaterialIconImage_V3 : MonoBehaviour
{
    [System.Serializable]
    public class V3ItemImage
    {
        public string key;
        public Texture image;
    }

    //自身のインスタンス
    private static MaterialIconImage_V3 instance;
    //アイテムアイコンのリスト
    [SerializeField]
    private List<MaterialIconImage_V3.V3ItemImage> m_V3ItemList = new List<MaterialIconImage_V3.V3ItemImage>();
    //キー管理用辞書
    private Dictionary<string, UnityEngine.Texture> m_keyV3Image = new Dictionary<string, Texture>();

    //プロパティ
    public static MaterialIconImage_V3 Instance
    {
        get
        {
            if (instance == null)
            {
                // FindObjectOfType finds only an active instance; when none is in the scene,
                // Instance stays null.
                instance = (MaterialIconImage_V3)FindObjectOfType(typeof(MaterialIconImage_V3));
            }
            return instance;
        }
    }

    //スタート時に、キーデータを格納しておく
    void Awake()
    {
        foreach (var item in m_V3ItemList)
        {
            // Dictionary.Add throws if two list entries share a key or a key is null, which stops
            // the rest of the list from loading.
            m_keyV3Image.Add(item.key, item.image);
        }
    }

    /// <summary>
    /// アイコン画像の取り出し
    /// </summary>
    /// <param name="key">キー</param>
    /// <returns>取り出したいもの</returns>
    public Texture GetIconImage(string key)
    {
        if (m_keyV3Image.ContainsKey(key))
        {
            return m_keyV3Image[key];
        }
        return null;
    }

    private void OnDestroy()
    {
        // Clearing the static reference keeps Instance from returning a destroyed component.
        instance = null;
    }
}
