/*
 * Tracks one stored version string per master-data type in a lazily created singleton, so callers
 * can decide whether a table must be fetched again. isLoad_Master compares the stored version
 * numerically with an offered one, and updateVersion records a new one. Both call init first, so
 * neither needs the instance to exist beforehand. reset drops every stored version back to
 * "000000".
 */
using System;

/// <summary>
/// DB管理.
/// </summary>
public class DataBaseManager
{
    // データベース種別
    public enum DB_TYPE
    {
        UNIT_DB,
        SHIP_DB,
        CHARA_DB,
        OP_DB,
        SKILL_DB,
        ITEM_DB,
        LIMITBREAK_DB,
        DEVELOPMENT_DB,
        DESIGN_DB,

        STAGE_MASTER,
    }

    /// <summary>
    /// Versions are numeric strings that isLoad_Master parses with int.Parse. The "000000" default
    /// parses to 0.
    /// </summary>
    protected string m_unitDBVersion = "000000";
    protected string m_shipDBVersion = "000000";
    protected string m_charaDBVersion = "000000";
    protected string m_opDBVersion = "000000";
    protected string m_skillDBVersion = "000000";
    protected string m_itemDBVersion = "000000";
    protected string m_limitbreakDBVersion = "000000";
    protected string m_developmentDBVersion = "000000";
    protected string m_designDBVersion = "000000";
    protected string m_stageMasterVersion = "000000";

    private static DataBaseManager m_instance = null;
    /// <summary>
    /// Creates the singleton only on first use. Later calls keep the existing stored versions.
    /// </summary>
    public static void init()
    {
        if (m_instance == null)
        {
            m_instance = new DataBaseManager();
        }
    }

    /// <summary>
    /// Replaces the instance unconditionally, so every type reads "000000" again and any positive
    /// offered version will report that a load is needed.
    /// </summary>
    public static void reset()
    {
        m_instance = new DataBaseManager();
    }

    /// <summary>
    /// データベースの取得が必要か.
    /// </summary>
    /// <returns></returns>
    public static bool isLoad_Master(string ver, DB_TYPE db)
    {
        try
        {
            init();

            // Stays empty for a DB_TYPE value outside the switch. int.Parse then throws, and the
            // catch reports that a load is needed.
            string nowver = string.Empty;

            switch (db)
            {
                case DB_TYPE.UNIT_DB:
                    nowver = m_instance.m_unitDBVersion;
                    break;
                case DB_TYPE.SHIP_DB:
                    nowver = m_instance.m_shipDBVersion;
                    break;
                case DB_TYPE.CHARA_DB:
                    nowver = m_instance.m_charaDBVersion;
                    break;
                case DB_TYPE.OP_DB:
                    nowver = m_instance.m_opDBVersion;
                    break;
                case DB_TYPE.SKILL_DB:
                    nowver = m_instance.m_skillDBVersion;
                    break;
                case DB_TYPE.ITEM_DB:
                    nowver = m_instance.m_itemDBVersion;
                    break;
                case DB_TYPE.LIMITBREAK_DB:
                    nowver = m_instance.m_limitbreakDBVersion;
                    break;
                case DB_TYPE.DEVELOPMENT_DB:
                    nowver = m_instance.m_developmentDBVersion;
                    break;
                case DB_TYPE.DESIGN_DB:
                    nowver = m_instance.m_designDBVersion;
                    break;
                case DB_TYPE.STAGE_MASTER:
                    nowver = m_instance.m_stageMasterVersion;
                    break;
            }

            // Returns true only when the offered version is numerically greater. For example,
            // stored "000000" against "000123" compares 0 < 123 and returns true, while an equal
            // or older version falls through to false.
            if (int.Parse(nowver) < int.Parse(ver))
            {
                return true;
            }
        }
        catch (System.Exception)
        {
            // Any failure, such as an unparsable or null ver or stored version, is treated as a
            // reason to load.
            return true;
        }
        return false;
    }

    /// <summary>
    /// データベースバージョンを更新する.
    /// </summary>
    /// <param name="ver"></param>
    public static void updateVersion(string ver, DB_TYPE db)
    {
        // Stores ver as given without validation. A non-numeric value makes later isLoad_Master
        // calls for that type return true.
        init();
        switch (db)
        {
            case DB_TYPE.UNIT_DB:
                m_instance.m_unitDBVersion = ver;
                break;
            case DB_TYPE.SHIP_DB:
                m_instance.m_shipDBVersion = ver;
                break;
            case DB_TYPE.CHARA_DB:
                m_instance.m_charaDBVersion = ver;
                break;
            case DB_TYPE.OP_DB:
                m_instance.m_opDBVersion = ver;
                break;
            case DB_TYPE.SKILL_DB:
                m_instance.m_skillDBVersion = ver;
                break;
            case DB_TYPE.ITEM_DB:
                m_instance.m_itemDBVersion = ver;
                break;
            case DB_TYPE.LIMITBREAK_DB:
                m_instance.m_limitbreakDBVersion = ver;
                break;
            case DB_TYPE.DEVELOPMENT_DB:
                m_instance.m_developmentDBVersion = ver;
                break;
            case DB_TYPE.DESIGN_DB:
                m_instance.m_designDBVersion = ver;
                break;
            case DB_TYPE.STAGE_MASTER:
                m_instance.m_stageMasterVersion = ver;
                break;
        }
    }
}
