namespace ALVEDEX.Common.Define
{
    /// <summary>
    /// 編成の表示定義: sequences of menu/data/anim/lv_num2.bytes for the suicide attack icons, by
    /// attack type (QuestSuicideAttack.type) and by point type.
    /// </summary>
    public class ForceData
    {
        public static readonly short[] SUICIDE_ATTACK_SEQUENCES = new short[] { 0, 60, 61, 62, 63 };
        public static readonly short[] POINT_SUICIDE_ATTACK_SEQUENCES = new short[] { 0, 64, 65, 66, 67 };
    }
}
