/*
 * Holds the home-base table as a static list loaded from "homebase.bytes" through
 * DBAccess.loadDataBase, which builds each HomeBaseInfo with createObject and fills it with
 * create. Lookups go through getInfo, which returns the shared m_dummy instead of failing when an
 * entry is missing. clear empties the list so that create can reload it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static PrilaLio.GameConnectProt;
using System;

// ホームベースDB
internal class DataBaseHomeBase
{
    public class HomeBaseInfo : DBAccess.DataBaseStructInterface
    {
        private short m_id;
        private string m_name = "ダミー";
        private short m_lv;

        public short ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public short Lv
        {
            get { return m_lv; }
            set { m_lv = value; }
        }

        /// <summary>
        /// Reads one 34-byte record at offset: a 2-byte ID, a 30-byte UTF-16 name (at most 15
        /// characters, with trailing zero padding trimmed) and a 2-byte level. Byte order follows
        /// BitConverter on the running platform.
        /// </summary>
        public void create(byte[] buffer, int offset)
        {
            ID = BitConverter.ToInt16(buffer, offset);
            offset += 2;
            Name = (Encoding.Unicode.GetString(buffer, offset, 30) + "\0").TrimEnd('\0');
            offset += 30;
            Lv = BitConverter.ToInt16(buffer, offset);
            offset += 2;
        }

        public int getSize()
        {
            return 0;
        }

        public byte[] getBytes()
        {
            return null;
        }

        public static object createObject()
        {
            return new HomeBaseInfo();
        }
    }

    /// <summary>
    /// Replaced wholesale by create(); read by getInfo and InfoNum.
    /// </summary>
    public static List<HomeBaseInfo> m_homebaseInfo = new List<HomeBaseInfo>();
    /// <summary>
    /// Shared fallback returned by getInfo. Callers that modify it change it for every later
    /// fallback lookup.
    /// </summary>
    public static HomeBaseInfo m_dummy = new HomeBaseInfo();

    /// <summary>
    /// Parses the file at path and returns the records without storing them in m_homebaseInfo.
    /// </summary>
    public static HomeBaseInfo[] create(string path)
    {
        return DBAccess.loadDataBase<HomeBaseInfo>(path, HomeBaseInfo.createObject);
    }

    public static void create()
    {
        m_homebaseInfo = DBAccess.loadDataBase<HomeBaseInfo>(GameResourcesRoot.DATA_BASE_PATH + "homebase.bytes", HomeBaseInfo.createObject).ToList();
    }

    /// <summary>
    /// Returns m_dummy when index is at or past Count (for example, index 5 with 5 entries) or when
    /// the stored entry is null.
    /// </summary>
    public static HomeBaseInfo getInfo(int index)
    {
        if (index >= m_homebaseInfo.Count)
        {
            return m_dummy;
        }

        HomeBaseInfo info = m_homebaseInfo[index];
        if (info == null)
        {
            return m_dummy;
        }

        return info;
    }

    public static int InfoNum()
    {
        if (m_homebaseInfo != null)
        {
            return m_homebaseInfo.Count;
        }
        return 0;
    }

    public static void clear()
    {
        if (m_homebaseInfo != null)
        {
            m_homebaseInfo.Clear();
            // Forces a full collection after clearing so the released records are reclaimed at
            // once.
            System.GC.Collect();
        }
    }
}
