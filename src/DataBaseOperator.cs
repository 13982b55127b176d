using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// オペレーターDB (operator.bytes): a UTF-16 text table, one operator a line after the header line:
/// "id,name,base level,character ids (':' between),lines ('|' between)". An operator becomes
/// available at its base level; its characters are the cards that stand for it.
/// </summary>
public class DataBaseOperator
{
    public class OperatorInfo
    {
        public short ID;
        public string Name = "ダミー";
        /// <summary>The base level that makes the operator available.</summary>
        public int Lv;
        public List<int> m_charaid = new List<int>();
        public List<string> m_serifList = new List<string>();

        /// <summary>Whether the character id stands for this operator.</summary>
        public bool SearchCardID(long id)
        {
            return m_charaid.Contains((int)id);
        }
    }

    public static List<OperatorInfo> m_operatorInfo = new List<OperatorInfo>();
    public static OperatorInfo m_dummy = new OperatorInfo();

    /// <summary>Reads the table; without the file the table stays empty.</summary>
    public static void create()
    {
        m_operatorInfo = new List<OperatorInfo>();
        byte[] stream = FileLoader.load(GameResourcesRoot.DATA_BASE_PATH + "operator.bytes");
        if (stream == null)
        {
            return;
        }
        string[] lines = Encoding.Unicode.GetString(stream).Replace("\r", string.Empty).Split('\n');
        for (int i = 1; i < lines.Length; i++)
        {
            string[] cols = lines[i].Split(',');
            if (cols.Length < 3)
            {
                continue;
            }
            OperatorInfo info = new OperatorInfo();
            short.TryParse(cols[0], out info.ID);
            info.Name = cols[1];
            int.TryParse(cols[2], out info.Lv);
            if (cols.Length > 3 && cols[3].Length > 0)
            {
                foreach (string id in cols[3].Split(':'))
                {
                    int value;
                    int.TryParse(id, out value);
                    info.m_charaid.Add(value);
                }
            }
            if (cols.Length > 4 && cols[4].Length > 0)
            {
                info.m_serifList.AddRange(cols[4].Split('|'));
            }
            m_operatorInfo.Add(info);
        }
    }

    /// <summary>The operator with the id, or the dummy.</summary>
    public static OperatorInfo getInfo(int id)
    {
        return m_operatorInfo.Find(v => v.ID == id) ?? m_dummy;
    }

    /// <summary>The operator the character stands for, or 0.</summary>
    public static int getOperatorid_IN_charaid(long charaid)
    {
        OperatorInfo info = m_operatorInfo.Find(v => v.SearchCardID(charaid));
        return info != null ? info.ID : 0;
    }

    public static int InfoNum()
    {
        return m_operatorInfo.Count;
    }
}
