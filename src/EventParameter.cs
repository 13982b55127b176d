// リファレンス作成用以外の機能は使わないでください..
internal static class EventParmater
{
    // 攻撃対象陣営
    public enum CAMP_TYPE : int
    {
        // 静的
        PLAYER_SHIP = 0,
        PLAYER_UNIT = 1,
        FRIEND_UNIT = 2,

        // エネミー
        ENEMY_FORCE_00 = 10,
        ENEMY_FORCE_01 = 11,
        ENEMY_FORCE_02 = 12,
        ENEMY_FORCE_03 = 13,
        ENEMY_FORCE_04 = 14,
        ENEMY_FORCE_05 = 15,
        ENEMY_FORCE_06 = 16,
        ENEMY_FORCE_07 = 17,
        ENEMY_FORCE_08 = 18,
        ENEMY_FORCE_09 = 19,

        // 動的
        GENERATION_BREAK = 20,

        /// <summary>
        /// Values 21 to 29 are unassigned in both enums.
        /// </summary>
        REINFORCEMENT_UNIT = 30,
    };
}

public static class EventParameterV3
{
    // 攻撃対象陣営
    public enum CAMP_TYPE : int
    {
        PLAYER_SHIP = 0,
        PLAYER_UNIT = 1,
        FRIEND_UNIT = 2,
        /// <summary>
        /// Values 3 to 8 add second and third player ship, unit and ace entries; 9 is unassigned.
        /// </summary>
        PLAYER_SHIP_2 = 3,
        PLAYER_UNIT_2 = 4,
        ACE_UNIT_2 = 5,
        PLAYER_SHIP_3 = 6,
        PLAYER_UNIT_3 = 7,
        ACE_UNIT_3 = 8,

        /// <summary>
        /// Enemy forces 00 to 09 take values 10 to 19, so a force's number is its value minus 10,
        /// as in EventParmater.
        /// </summary>
        ENEMY_FORCE_00 = 10,
        ENEMY_FORCE_01 = 11,
        ENEMY_FORCE_02 = 12,
        ENEMY_FORCE_03 = 13,
        ENEMY_FORCE_04 = 14,
        ENEMY_FORCE_05 = 15,
        ENEMY_FORCE_06 = 16,
        ENEMY_FORCE_07 = 17,
        ENEMY_FORCE_08 = 18,
        ENEMY_FORCE_09 = 19,
        GENERATION_BREAK = 20,
        /// <summary>
        /// DEFENCE_UNIT shares 30 with EventParmater.REINFORCEMENT_UNIT, so an int cast between the
        /// two enums maps one to the other.
        /// </summary>
        DEFENCE_UNIT = 30,
    };
}
