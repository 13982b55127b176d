/*
 * Draws a level as two digit sprites, tens and ones, taken from NumberImage. Assigning the text
 * property stores the string and redraws both images at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelImage_V3 : MonoBehaviour {

    /// <summary>
    /// プロパティのLv取りだした値・渡す場所
    /// </summary>
    private string m_LvText = string.Empty;

    /// <summary>
    /// 数字画像
    /// </summary>
    [SerializeField]
    private Sprite[] NumberImage = new Sprite[10];

    /// <summary>
    /// レベル１０の位の画像
    /// </summary>
    [SerializeField]
    Image m_Level10Digit;

    /// <summary>
    /// レベル１位の画像
    /// </summary>
    [SerializeField]
    Image m_Level1Digit;

    /// <summary>
    /// テキストに代入する文字列
    /// </summary>
    public string text
    {
        private get
        {
            return m_LvText;
        }
        set
        {
            m_LvText = value;
            SetLvTexture(m_LvText);
        }
    }

    /// <summary>
    /// テクスチャの描画
    /// </summary>
    /// <param name="setLv">レベル</param>
    private void SetLvTexture(string setLv)
    {
        string Lv10Digit;
        string Lv1Digit;

        try
        {
            // Only the last two characters are used, so "123" shows 2 and 3. A shorter string
            // makes this indexing throw, and the catch below handles it.
            Lv10Digit = setLv[setLv.Length - 2].ToString();
            Lv1Digit = setLv[setLv.Length - 1].ToString();
        }
        catch
        {
            // One character gets a leading 0, so "7" shows 07; an empty string shows 00.
            if (setLv.Length == 1)
            {
                Lv10Digit = "0";
                Lv1Digit = setLv[setLv.Length - 1].ToString();
            }
            else
            {
                Lv10Digit = "0";
                Lv1Digit = "0";
            }
        }

        //レベル値  素材格納場所

        m_Level10Digit.sprite = NumberImage[int.Parse(Lv10Digit)];
        // Each digit's value is used as the NumberImage index; a non-digit character makes
        // int.Parse throw here, outside the try.
        m_Level1Digit.sprite = NumberImage[int.Parse(Lv1Digit)];
    }

}
