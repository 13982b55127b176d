/*
 * Loads two raid boss stat tables from UTF-16 CSV files into one static instance and answers
 * per-level HP and bonus stat queries against whichever table CurrentDB selects. createDatabase
 * must succeed first; until then getHp returns the base HP unchanged and the other getters return
 * 0. Each Table holds one row per level: an HP percentage plus running totals of the attack,
 * defence, hit and resistance bonuses. Levels above the table length read the last row, and
 * deleteDatabase drops the instance so the defaults apply again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.XPath;

using IRes;
using ZenleVo;

/// <summary>レイドボス能力値データベースクラス</summary>
class RaidStatusDB
{
    /// <summary>
    /// One CSV file parsed into per-level arrays, with index 0 as level 1; all five arrays end up
    /// the same length because each accepted row adds to every list.
    /// </summary>
    class Table
    {
        public int[] m_hp;
        public int[] m_atk;
        public int[] m_def;
        public int[] m_hit;
        public int[] m_res;

        /// <summary>データベース読込</summary>
        public void load(string path)
        {
            byte[] csv = FileLoader.load(path);
            string sceneTxt = string.Empty;
            // Unicode here is UTF-16 little-endian.
            sceneTxt = System.Text.Encoding.Unicode.GetString(csv);

            // CRLF is folded to CR before splitting, so lines ending in either CRLF or a bare CR
            // give one entry each.
            string[] line = sceneTxt.Replace("\r\n", "\r").Split('\r');
            int num = line.Length;
            List<int> hpList = new List<int>(num);
            List<int> attackList = new List<int>(num);
            List<int> defenceList = new List<int>(num);
            List<int> hitList = new List<int>(num);
            List<int> resList = new List<int>(num);
            int attackSum = 0;
            int defenceSum = 0;
            int hitSum = 0;
            int resSum = 0;
            // Starts at 1 to skip the header line; column 0 of each row is never read.
            for (int i = 1; i < num; ++i)
            {
                int x;
                string[] element = line[i].Split(',');
                // Rows with fewer than six columns, such as a trailing empty line, add no level; a
                // non-numeric cell counts as 0.
                if (element.Length < 6) continue;

                // HP is stored per row, not summed; getHp treats it as a percentage.
                hpList.Add(int.TryParse(element[1], out x) ? x : 0);
                // Bonus columns accumulate, so each stored value is the total up to that row:
                // per-row attack 5, 3, 2 gives m_atk = 5, 8, 10.
                attackSum += int.TryParse(element[2], out x) ? x : 0;
                defenceSum += int.TryParse(element[3], out x) ? x : 0;
                hitSum += int.TryParse(element[4], out x) ? x : 0;
                resSum += int.TryParse(element[5], out x) ? x : 0;
                attackList.Add(attackSum);
                defenceList.Add(defenceSum);
                hitList.Add(hitSum);
                resList.Add(resSum);
            }

            m_hp = hpList.ToArray();
            m_atk = attackList.ToArray();
            m_def = defenceList.ToArray();
            m_hit = hitList.ToArray();
            m_res = resList.ToArray();
        }
    }

    int m_current;
    List<Table> m_table = new List<Table>();
    private static RaidStatusDB m_inst;

    public RaidStatusDB()
    {
    }

    public static void createDatabase()
    {
        string[] paths = { "raidboss_table_single.bytes", "raidboss_table_friend.bytes" };
        // Both files must be in the archive; if either is missing nothing loads and m_inst keeps
        // whatever it held before.
        if (Array.Exists(paths, f => !FileLoader.isFileInArchive(GameResourcesRoot.DATA_BASE_PATH + f)))
        {
            return;
        }

        m_inst = new RaidStatusDB();
        // Table order follows paths, so CurrentDB 0 picks the single table and 1 the friend table.
        for (int i = 0; i < paths.Length; ++i)
        {
            string path = GameResourcesRoot.DATA_BASE_PATH + paths[i];
            Table tbl = new Table();
            tbl.load(path);
            m_inst.m_table.Add(tbl);
        }
        // Resets the selection to the first table on each rebuild.
        CurrentDB = 0;
    }

    public static void deleteDatabase()
    {
        m_inst = null;
    }

    public static int CurrentDB
    {
        get { return m_inst == null ? 0 : m_inst.m_current; }
        set
        {
            if (m_inst == null)
            {
                return;
            }
            // Clamped to valid table indexes: with two tables, 5 becomes 1 and -3 becomes 0.
            // Writes are ignored while no instance exists.
            m_inst.m_current = PsUtility.Clamp(value, 0, m_inst.m_table.Count - 1);
        }
    }

    /// <summary>データベース動作モード</summary>
    public static bool DebugMode { get; set; }

    /// <summary>現在のHPを取得</summary>
    public static int getHp(int level, int baseHp)
    {
        if (level >= 1 && m_inst != null)
        {
            int[] table = m_inst.selectTable().m_hp;
            int u = table.Length;
            // Levels above the table length use the last row: with 50 rows, level 80 reads index
            // 49.
            int i = Math.Min(level, u) - 1;
            // The product is formed in long before dividing so it cannot overflow int: 150 percent
            // of 1000 gives 1500.
            return (int)((long)table[i] * baseHp / 100);
        }
        else
        {
            // Level below 1 or no database: logs and falls through to return baseHp unchanged.
            IResDebugLogSystem.debugLog("getHp Error. (Inst" + (m_inst != null) + ", level:" + level + ")");
        }

        return baseHp;
    }

    /// <summary>現在のATKを取得</summary>
    public static int getAddAtk(int level)
    {
        if (level >= 1 && m_inst != null)
        {
            int[] table = m_inst.selectTable().m_atk;
            int u = table.Length;
            // Same clamped lookup as getHp; the cumulative bonus up to this level is returned as
            // is.
            int i = Math.Min(level, u) - 1;
            return table[i];
        }
        return 0;
    }

    /// <summary>現在のDEFを取得</summary>
    public static int getAddDef(int level)
    {
        if (level >= 1 && m_inst != null)
        {
            int[] table = m_inst.selectTable().m_def;
            int u = table.Length;
            int i = Math.Min(level, u) - 1;
            return table[i];
        }
        return 0;
    }

    /// <summary>現在のHITを取得</summary>
    public static int getAddHit(int level)
    {
        if (level >= 1 && m_inst != null)
        {
            int[] table = m_inst.selectTable().m_hit;
            int u = table.Length;
            int i = Math.Min(level, u) - 1;
            return table[i];
        }
        return 0;
    }

    /// <summary>現在のRESを取得</summary>
    public static int getAddRes(int level)
    {
        if (level >= 1 && m_inst != null)
        {
            int[] table = m_inst.selectTable().m_res;
            int u = table.Length;
            int i = Math.Min(level, u) - 1;
            return table[i];
        }
        return 0;
    }

    /// <summary>現在選択しているテーブルを取得</summary>
    private Table selectTable()
    {
        // m_current is kept in range by the CurrentDB setter.
        return m_table[m_current];
    }
}
