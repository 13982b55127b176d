using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// CSV表: a text table whose first line names the columns. Each column is read with its own
/// createFunc (func_int, func_float_array, ...); an array cell separates its values with ':'.
/// The text is UTF-16 when it starts with the UTF-16 byte order mark, UTF-8 otherwise.
/// </summary>
public class CSVReader2
{
    public delegate object createFunc(string s);
    public delegate bool compareFunc(object a, object b);

    public static createFunc func_string = (s) => s;
    public static createFunc func_int = (s) => { int v; int.TryParse(s, out v); return v; };
    public static createFunc func_short = (s) => { short v; short.TryParse(s, out v); return v; };
    public static createFunc func_byte = (s) => { byte v; byte.TryParse(s, out v); return v; };
    public static createFunc func_float = (s) => { float v; float.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v); return v; };
    public static createFunc func_float_array = (s) => Array.ConvertAll(split(s), v => (float)func_float(v));
    public static createFunc func_byte_array = (s) => Array.ConvertAll(split(s), v => (byte)func_byte(v));

    private List<string> m_names = new List<string>();
    private List<object[]> m_items = new List<object[]>();

    private static string[] split(string s)
    {
        return string.IsNullOrEmpty(s) ? new string[0] : s.Split(':');
    }

    /// <summary>Reads the table; a column past the given functions stays a string.</summary>
    public void createItem(byte[] buffer, createFunc[] createFunc)
    {
        m_names.Clear();
        m_items.Clear();
        string text = (buffer.Length >= 2 && buffer[0] == 0xFF && buffer[1] == 0xFE)
            ? Encoding.Unicode.GetString(buffer, 2, buffer.Length - 2)
            : Encoding.UTF8.GetString(buffer).TrimStart('\uFEFF');
        string[] lines = text.Replace("\r", string.Empty).Split('\n');
        if (lines.Length == 0)
        {
            return;
        }
        m_names.AddRange(lines[0].Split(','));
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Length == 0)
            {
                continue;
            }
            string[] cells = lines[i].Split(',');
            object[] item = new object[cells.Length];
            for (int j = 0; j < cells.Length; j++)
            {
                item[j] = (j < createFunc.Length && createFunc[j] != null) ? createFunc[j](cells[j]) : cells[j];
            }
            m_items.Add(item);
        }
    }

    public T getItem<T>(int index, int column)
    {
        return (T)m_items[index][column];
    }

    public T getItem<T>(int index, string name)
    {
        return getItem<T>(index, m_names.IndexOf(name));
    }

    /// <summary>The first row whose cell of the column matches the value, or -1.</summary>
    public int searchItemIndex(string name, object value, compareFunc compare)
    {
        return searchItemIndex(m_names.IndexOf(name), value, compare);
    }

    /// <summary>The first row whose cell of the column (by index) matches the value, or -1.</summary>
    public int searchItemIndex(int column, object value, compareFunc compare)
    {
        if (column < 0)
        {
            return -1;
        }
        for (int i = 0; i < m_items.Count; i++)
        {
            if (column < m_items[i].Length && compare(m_items[i][column], value))
            {
                return i;
            }
        }
        return -1;
    }
}
