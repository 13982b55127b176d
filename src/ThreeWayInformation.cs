/*
 * Keeps two 4×4 tables of attack and hit multipliers, indexed [attacker range][defender range]
 * with 0 none, 1 short, 2 middle and 3 long. load rebuilds both at 1.0 and then sets only the
 * three advantage cells from Settings: short over long, middle over short and long over middle.
 * getAttackParam and getHitParam read those cells and treat indices above 3 as neutral.
 */
using System;

// 三すくみ情報へ直接アクセス
//   RangeType [None, Short, Mid, Long ]
public class ThreeWayInformation
{
    //　ショートの基本ダメージ補正　クリティカル補正無しで計算します
    //
    //　　　S M L
    // S 1.0 1.0 1.5
    // M 1.5 1.0 1.0
    // L 1.0 1.5 1.0

    private float[][] m_attackRate;
    // 1ショート 2ミドル 3ロング

    private float[][] m_hitRate;
    // 1ショート 2ミドル 3ロング

    [Flags]
    public enum RangeTypes : byte
    {
        NONE   = 0x00,
        SHORT  = 0x01,
        MIDDLE = 0x02,
        LONG   = 0x04,
    }
    
    /// <summary>
    /// Values are percents. A range whose flag is set in m_type gets the Max pair and any other
    /// range gets the Min pair, each divided by 100.
    /// </summary>
    public class Settings
    {
        public RangeTypes m_type;
        public float m_atkMin;
        public float m_atkMax;
        public float m_hitMin;
        public float m_hitMax;
        
        /// <summary>
        /// Returns a new object on each read. With NONE, every advantage cell takes Min, giving
        /// attack 1.5 and hit 1.0, which matches the table above.
        /// </summary>
        static public Settings Default
        {
            get
            {
                Settings setting = new Settings();
                setting.m_type = RangeTypes.NONE;
                setting.m_atkMin = 150;
                setting.m_atkMax = 150;
                setting.m_hitMin = 100;
                setting.m_hitMax = 100;
                return setting;
            }
        }
        
        /// <summary>
        /// For example, 150 gives 1.5.
        /// </summary>
        static public float ToRate(short val)
        {
            return ((float)val) / 100.0f;
        }
    };

    // コンストラクタ
    public ThreeWayInformation(Settings settings = null)
    {
        load(settings);
    }

    // データのロード
    [Obsolete]
    public void load(BattleGameParam.LOAD_TYPE type)
    {
        // NONE leaves all sixteen cells of both tables at 1.0. Any other value loads
        // Settings.Default, so the particular mode makes no difference beyond NONE.
        if(type == BattleGameParam.LOAD_TYPE.NONE)
        {
            m_attackRate = getInitialRate();
            m_hitRate = getInitialRate();
            return;
        }
        load((Settings)null);
    }
    
    public void load(Settings settings = null)
    {
        settings = (settings != null) ? settings : Settings.Default;
            
        m_attackRate = getInitialRate();
        m_hitRate    = getInitialRate();
        
        // Example: m_type SHORT|LONG with atkMax 200 and atkMin 150 gives [1][3] = 2.0, [3][2] =
        // 2.0 and [2][1] = 1.5.
        if(contains(settings.m_type, RangeTypes.SHORT))
        {
            m_attackRate[1][3] = settings.m_atkMax / 100.0f;
            m_hitRate[1][3]    = settings.m_hitMax / 100.0f;
        }
        else
        {
            m_attackRate[1][3] = settings.m_atkMin / 100.0f;
            m_hitRate[1][3]    = settings.m_hitMin / 100.0f;
        }
        
        if(contains(settings.m_type, RangeTypes.MIDDLE))
        {
            m_attackRate[2][1] = settings.m_atkMax / 100.0f;
            m_hitRate[2][1]    = settings.m_hitMax / 100.0f;
        }
        else
        {
            m_attackRate[2][1] = settings.m_atkMin / 100.0f;
            m_hitRate[2][1]    = settings.m_hitMin / 100.0f;
        }
        
        if(contains(settings.m_type, RangeTypes.LONG))
        {
            m_attackRate[3][2] = settings.m_atkMax / 100.0f;
            m_hitRate[3][2]    = settings.m_hitMax / 100.0f;
        }
        else
        {
            m_attackRate[3][2] = settings.m_atkMin / 100.0f;
            m_hitRate[3][2]    = settings.m_hitMin / 100.0f;
        }
    }

    public static bool contains(RangeTypes a, RangeTypes b)
    {
        // True only when every bit of b is set in a, so contains(x, NONE) is always true.
        return (a & b) == b;
    }
    
    /// <summary>
    /// Returns a new array on each call, so the attack and hit tables never share rows.
    /// </summary>
    public static float[][] getInitialRate()
    {
        float[][] initial = {
            new float[]{ 1, 1, 1, 1 },
            new float[]{ 1, 1, 1, 1 },
            new float[]{ 1, 1, 1, 1 },
            new float[]{ 1, 1, 1, 1 },
        };
        
        return initial;
    }

    // 実数値ベースでの取り出し実装
    public float getAttackParam(short atkType, short defType)
    {
        if(        atkType > 3 || defType > 3) { return 1f; }
        return m_attackRate[atkType][defType];
    }
    public float getHitParam(short atkType, short defType)
    {
        if(        atkType > 3 || defType > 3) { return 1f; }
        return m_hitRate[atkType][defType];
    }
}
