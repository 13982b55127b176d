/// <summary>
/// 戦闘の陣営(BattleUnit.m_army)
/// </summary>
public static class BattleDefine
{
    public const byte ARMY_01 = 0;      // プレイヤー側
    public const byte ARMY_02 = 1;      // 敵側
}
