using System;
using System.Collections.Generic;

/// <summary>
/// マスターデータのファイル読み込み. A table file (GameResourcesRoot.DATA_BASE_PATH) holds the
/// record count and the record size (two little-endian int32), then the records of that size; each
/// record is read by its struct's create.
/// </summary>
public class DBAccess
{
    public interface DataBaseStructInterface
    {
        void create(byte[] buffer, int offset);
        int getSize();
        byte[] getBytes();
    }

    public delegate object CreateObject();

    /// <summary>The records of the table file, or null when there is no such file.</summary>
    public static T[] loadDataBase<T>(string path, CreateObject create) where T : DataBaseStructInterface
    {
        byte[] buffer = FileLoader.load(path);
        if (buffer == null || buffer.Length < 8)
        {
            return null;
        }
        int count = BitConverter.ToInt32(buffer, 0);
        int size = BitConverter.ToInt32(buffer, 4);
        List<T> list = new List<T>();
        for (int i = 0; i < count && 8 + (i + 1) * size <= buffer.Length; i++)
        {
            T item = (T)create();
            item.create(buffer, 8 + i * size);
            list.Add(item);
        }
        return list.ToArray();
    }
}
