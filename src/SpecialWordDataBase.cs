/*
 * Loads a list of special words from a UTF-16 resource file into a shared instance and serves them
 * by row index. An empty string is returned when the database isn't loaded or the index is past
 * the end.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// 特殊ワードDB
/// </summary>
class SpecialWordDataBase
{
    /// <summary>
    /// Holds column 0 of each data row in file order, so index 0 (WORD_ID.EFFECT_1) is the first
    /// row after the header.
    /// </summary>
    public List<string> word = new List<string>();

    /// <summary>
    /// 特殊ワードの番号（getWordに渡すindex）
    /// </summary>
    public static class WORD_ID
    {
        public const int EFFECT_1 = 0;
    }

    #region インスタンス
    private static SpecialWordDataBase m_instance = null;
    #endregion インスタンス

    /// <summary>
    /// DB作成
    /// </summary>
    public static void createDatabase()
    {
        string path = "Language/SpecialWord.bytes";

        m_instance = new SpecialWordDataBase();

        // Any load or decode failure is swallowed, leaving word empty or holding the rows read so
        // far.
        try
        {
            var lines = System.Text.Encoding.Unicode.GetString(FileLoader.loadResourcesFile(path)).Split('\n');

            m_instance.word = new List<string>();//特殊ワードリスト初期化

            // Row 0 is a header, and rows without a comma are skipped. Only '\n' is split on, so
            // any '\r' stays in the last column, which isn't kept.
            for (int i = 1; i < lines.Length; i++)
            {
                var wo = lines[i].Split(',');

                if (wo.Length < 2)
                {
                    continue;
                }

                m_instance.word.Add(wo[0]);
            }
        }
        catch (Exception) { }
    }

    /// <summary>
    /// DB削除
    /// </summary>
    public static void deleteDatbase()
    {
        m_instance = null;
    }

    /// <summary>
    /// 特殊ワード取得（文字列配列番号がindexの文字列格納）
    /// </summary>
    /// <param name="index">文字配列</param>
    /// <returns>特殊ワード</returns>
    public static string getWord(int index)
    {
        if (m_instance == null) return string.Empty;

        if (m_instance.word.Count > index)
        {
            return m_instance.word[index];
        }

        return string.Empty;
    }
}
