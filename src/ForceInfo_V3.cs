/*
 * Holds one formation slot as four string numbers for unit, character, option and order, each
 * starting as "0". The static comparing, copy and check methods work on two instances and use
 * string equality, so "01" and "1" count as different.
 */
using UnityEngine;

/// <summary>
/// 編成情報
/// </summary>
public class ForceInfo_V3
{
    // 艦としての編成数
    public const int SHIP_INDEX = 6;

    // 機体番号
    private string m_unitNumber = "0";

    // キャラクター番号
    private string m_charNumber = "0";

    // オプション番号
    private string m_opNumber = "0";

    // 命令番号
    private string m_orderNumber = "0";

    public string UnitNumber
    {
        get
        {
            return m_unitNumber;
        }

        set
        {
            m_unitNumber = value;
        }
    }

    public string CharNumber
    {
        get
        {
            return m_charNumber;
        }

        set
        {
            m_charNumber = value;
        }
    }

    public string OpNumber
    {
        get
        {
            return m_opNumber;
        }

        set
        {
            m_opNumber = value;
        }
    }

    public string OrderNumber
    {
        get
        {
            return m_orderNumber;
        }

        set
        {
            m_orderNumber = value;
        }
    }

    // 比較
    public static bool comparing(ref ForceInfo_V3 val1, ref ForceInfo_V3 val2)
    {
        // Both arguments must be non-null, since their properties are read without a check.
        // Returns true only when all four strings match.
        if (val1.UnitNumber != val2.UnitNumber) {
            return false;
        }

        if (val1.CharNumber != val2.CharNumber) {
            return false;
        }

        if (val1.OpNumber != val2.OpNumber) {
            return false;
        }

        if (val1.OrderNumber != val2.OrderNumber) {
            return false;
        }

        return true;
    }

    // コピー
    public static void copy(ref ForceInfo_V3 val1, ref ForceInfo_V3 val2)
    {
        // Copies all four numbers from val2 into val1, so val2 is the source.
        val1.m_unitNumber = val2.m_unitNumber;
        val1.m_charNumber = val2.m_charNumber;
        val1.m_opNumber = val2.m_opNumber;
        val1.m_orderNumber = val2.m_orderNumber;
    }

    // 比較してどの情報が違うか返す
    // 0:どの編成情報も等しい, 1:機体番号が違う, 2:キャラクター番号が違う, 3:オプション番号が違う, 4:命令番号が違う
    public static int check(ref ForceInfo_V3 val1, ref ForceInfo_V3 val2)
    {
        // Fields are tested in a fixed order and the first mismatch decides the result. If both
        // the character and option numbers differ, the result is 2, not 3.
        if (val1.UnitNumber != val2.UnitNumber) {
            return 1;
        }

        if (val1.CharNumber != val2.CharNumber) {
            return 2;
        }

        if (val1.OpNumber != val2.OpNumber) {
            return 3;
        }

        if (val1.OrderNumber != val2.OrderNumber) {
            return 4;
        }

        return 0;
    }
}
