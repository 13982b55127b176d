/*
 * Holds placement records and filters them by camp. Camp supplies the numeric codes that are
 * compared against each record's byte camp field.
 */
using System.Collections.Generic;

internal class PlacmentManager
{
    private List<PlacementData> m_list = new List<PlacementData>();

    /// <summary>
    /// Returns a new array of every record whose camp byte equals the given Camp value, in list
    /// order, whatever that camp is; an unmatched camp gives an empty array.
    /// </summary>
    public PlacementData[] getPlayerShipArray(PlacmentManager.Camp c)
    {
        List<PlacementData> list = new List<PlacementData>();
        foreach (PlacementData placementData in this.m_list)
        {
            if (placementData.camp == (byte)c)
            {
                list.Add(placementData);
            }
        }
        return list.ToArray();
    }

    public enum Camp
    {
        PLAYER_SHIP,
        PLAYER_UNIT,
        FRIEND_UNIT,
        /// <summary>
        /// Enemy camps start at 10, so ENEMY_01 through ENEMY_10 are 10 to 19, all within the byte
        /// camp field.
        /// </summary>
        ENEMY_01 = 10,
        ENEMY_02,
        ENEMY_03,
        ENEMY_04,
        ENEMY_05,
        ENEMY_06,
        ENEMY_07,
        ENEMY_08,
        ENEMY_09,
        ENEMY_10
    }
}

internal class PlacementData
{
    public int id;

    public byte camp;

    public byte pattern;

    public short param1;

    public short param2;

    public byte x;

    public byte y;

    public int unit_id;

    public byte unit_level;

    public int op_id;

    public int chara_id;

    public byte chara_level;
}
