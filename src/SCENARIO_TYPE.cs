/*
 * Numeric scenario mode values: SYSTEMATIC is 1 and ELITE is 2.
 */
namespace Constants
{
    /// <summary>
    /// シナリオのモード。IDが奇数なら通常(1)、偶数なら応用(2)。
    /// </summary>
    public enum SCENARIO_TYPE
    {
        SYSTEMATIC = 1,
        ELITE = 2,
    }
}
