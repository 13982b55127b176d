using System;
using System.Collections.Generic;
using System.Text;
using ZenleVo;

/// <summary>
/// 文字列キーと変数テーブルの相互変換をします
/// </summary>
internal class IResKeyToValueReader
{
    /// <summary>
    /// 作成する際に使用するデリゲートです
    /// </summary>
    public delegate object createFunc(string t);

    /// <summary>
    /// キーを保持するリストです
    /// </summary>
    private List<string> m_keys = new List<string>();

    /// <summary>
    /// パラメータを保持するリストです
    /// </summary>
    private List<string> m_params = new List<string>();

    /// <summary>
    /// コンストラクタです
    /// </summary>
    public IResKeyToValueReader()
    {}

    /// <summary>
    /// 文字列型を作成します
    /// </summary>
    /// <param name="t">パラメータ</param>
    public static object func_string(string t)
    {
        // The text is returned as is; an empty string stays empty rather than becoming null.
        return t;
    }

    /// <summary>
    /// Byte型を作成します
    /// </summary>
    /// <param name="t">パラメータ</param>
    public static object func_byte(string t)
    {
        // An empty field, including a key not found in getItem, yields 0 instead of throwing; any
        // other text must parse or byte.Parse throws.
        if( t == string.Empty ){
            return (byte)0;
        }else{
            return byte.Parse(t);
        }
    }

    /// <summary>
    /// Short型を作成します
    /// </summary>
    /// <param name="t">パラメータ</param>
    public static object func_short(string t)
    {
        if( t == string.Empty ){
            return (short)0;
        }else{
            return short.Parse(t);
        }
    }

    /// <summary>
    /// Int型を作成します
    /// </summary>
    /// <param name="t">パラメータ</param>
    public static object func_int(string t)
    {
        if( t == string.Empty ){
            return 0;
        }else{
            return int.Parse(t);
        }
    }

    /// <summary>
    /// Float型を作成します
    /// </summary>
    /// <param name="t">パラメータ</param>
    public static object func_float(string t)
    {
        if( t == string.Empty ){
            return 0.0f;
        }else{
            return float.Parse(t, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Float配列型を作成します
    /// </summary>
    /// <param name="t">パラメータ</param>
    public static object func_float_array(string t)
    {
        if( t == string.Empty ){
            // An empty field returns an empty array, so a caller casting the result to float[]
            // gets no values on a missing key.
            return new float[0];
        }else{
            // Array values are colon-separated inside one comma field, e.g. "1.5:2:0.25" gives
            // {1.5f, 2f, 0.25f}.
            string[] p = t.Split(':');
            float[] a = new float[p.Length];
            for( int i = 0 ; i < a.Length ; i ++ ){
                a[i] = float.Parse(p[i], System.Globalization.CultureInfo.InvariantCulture);
            }
            return a;
        }
    }

    /// <summary>
    /// Byte配列型を作成します
    /// </summary>
    /// <param name="t">パラメータ</param>
    public static object func_byte_array(string t)
    {
        if( t == string.Empty ){
            // As with the float array, empty input gives an empty array.
            return new byte[0];
        }else{
            string[] p = t.Split(':');
            byte[] a = new byte[p.Length];
            for( int i = 0 ; i < a.Length ; i ++ ){
                a[i] = byte.Parse(p[i]);
            }
            return a;
        }
    }

    /// <summary>
    /// テーブルの作成を行います
    /// </summary>
    /// <param name="buffer">テーブルデータ</param>
    public void createParams(byte[] buffer)
    {
        // テキスト部分を取得
        string str = Encoding.Unicode.GetString(buffer,2,buffer.Length - 2);

        // 「,」で分割
        List<string> a = new List<string>(str.Replace("\n",string.Empty).Split(','));

        // Fields pair up as key then value; a trailing key with no value is dropped, e.g. "a,1,b"
        // keeps only a=1.
        while( a.Count >= 2 ){
            m_keys.Add(a[0]);
            a.RemoveAt(0);
            m_params.Add(a[0]);
            a.RemoveAt(0);
        }
    }

    /// <summary>
    /// 変数テーブルから作成します
    /// </summary>
    /// <param name="key">キー</param>
    /// <param name="func">作成時に動作するデリゲート</param>
    public T getItem<T>(string key,createFunc func)
    {
        // キーリストからインデックスを検索
        int i = m_keys.FindIndex(t => t == key);

        // 見つからなかった場合はデリゲート内での空データを返す
        if( i == -1 ){
            // A missing key is passed to the factory as an empty string, so the result is whatever
            // that factory returns for empty input.
            return (T)func(string.Empty);

        // 見つかった場合はデリゲート内でパラメータを使用した処理を行う
        }else{
            // If a key appears twice, FindIndex returns the first, so later duplicates are never
            // read.
            return (T)func(m_params[i]);
        }
    }
}
