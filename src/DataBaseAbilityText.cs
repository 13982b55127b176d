using UnityEngine;
using System.Text;

/// <summary>
/// スキルのテキストデータベース管理
/// </summary>
public class DataBaseAbilityText
{
    /// <summary>
    /// Only parses the file; the result is returned and is not stored in m_textInfo.
    /// </summary>
    public static TextInfo[] create(string path)
    {
        return TextAccess.loadText<TextInfo>(path, TextInfo.createObject);
    }

    // 読み込む
    public static void create()
    {

    }

    // データベースのデータ
    public static TextInfo[] m_textInfo = null;
    /// <summary>
    /// 状態データの内容
    /// </summary>
    public class TextInfo : TextAccess.TextStructInterface
    {
        // 文章
        public string m_sentence;

        /// <summary>
        /// 内容を文章で取得
        /// </summary>
        public string Sentence
        {
            get{ return m_sentence; }
            set{ m_sentence = value; }
        }

        /// <summary>
        /// 文章生成関数
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="offset"></param>
        /// <param name="size"></param>
        public void create(byte[] buffer, int offset, int size)
        {
            //例外回避
            if (buffer == null)
            {
                Sentence = "エラー";
                return;
            }

            // Leaves Sentence unchanged when the range ends past the last byte. For a 10-byte
            // buffer, offset 4 with size 6 is decoded, while size 7 is skipped.
            if (buffer.Length < offset + size)
            {
                return;
            }

            // Decodes as UTF-16 little-endian, so size must be an even byte count or the last
            // character is damaged.
            Sentence = Encoding.GetEncoding("UNICODE").GetString(buffer, offset, size);
        }

        /// <summary>
        /// 空のアビリティテキストデータ生成
        /// </summary>
        /// <returns></returns>
        public static object createObject()
        {
            return new TextInfo();
        }
    };
}
