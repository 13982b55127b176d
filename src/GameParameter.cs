using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ゲーム共通のパラメータ: the paths of sounds and pictures, the growth rules (level caps, limit
/// breaks), the item kinds of an id, and small helpers the screens share.
/// An item id tells its kind by its leading digit (id / 10000000): 1 option part, 2 ship, 3 unit,
/// 4 character, 8 item.
/// </summary>
public class GameParameter
{
    /// <summary>Frame speed of the button touch effects.</summary>
    public static float button_effect_speed = 1.0f;
    /// <summary>Frame speed of the menus' slide animations.</summary>
    public static float move_speed = 1.0f;

    public const int EVENT_NONE = 0;
    /// <summary>Draw state of a screen that stays drawn under the selection list.</summary>
    public const int DRAW_TOP_SELLIST = (int)GGeneObjectInterface.DRAW_CALL_TYPE.NO_ACTIVE_DRAW;

    public enum UNIT_TYPE
    {
        NORMAL,
        NORMAL_UNIT,
        RAID,
        RAIDBOSS,
    }

    public enum CampId : byte
    {
        PLAYER = 0,
        ENEMY = 1,
    }

    public enum DefenseType
    {
        BARRIER,
        FIELD,
        SHIELD,
        ARMOR,
    }

    public enum Rarity : byte
    {
        RARITY_D = 1,
        RARITY_D_PLUS,
        RARITY_C,
        RARITY_C_PLUS,
        RARITY_B,
        RARITY_B_PLUS,
        RARITY_A,
        RARITY_A_PLUS,
    }

    public enum JOINTYPE
    {
        JOINTYPE_UNIT,
        JOINTYPE_CHAR,
        JOINTYPE_SHIP,
    }

    public enum READ_STATUS
    {
        DEVELOP = 1,
    }

    public class ItemStatus
    {
        /// <summary>The kinds that getItemStatus and isItemStatus take.</summary>
        public enum kind
        {
            UNIT = 0,
            CHARACTER = 1,
            SHIP = 2,
            OP = 3,
        }
    }

    /// <summary>Numbers to hand to createSePath.</summary>
    public class SE
    {
        public const int SE_BSYSTEM = 1;
        public const int SE_MENU_BUTTON = 4;
        public const int SE_LIST_IN = 5;
        public const int QUEST_START = 30;
        public const int GBREAK = 31;
    }

    public enum sound_Se
    {
        BUTTON_01 = 4,
    }

    public class SKILL_MESSAGE_ID
    {
        public const byte CONTAINER_FIND = 0;
    }

    public class WEAPON
    {
        /// <summary>Weapon types (BattleAnimetionData.param.type) of the special weapons.</summary>
        public class SP
        {
            public const byte BLASTERCHARGE = 60;
            public const byte SAILLOCKONLAUNCHERV3 = 61;
        }
    }

    public enum button_effect_index
    {
        recipe = 93,
        plus_button = 94,
    }

    public enum tag_button_effect_index
    {
        button10 = 95,
        button20 = 96,
        button30 = 97,
        button40 = 98,
        menu_end_button = 99,
    }

    public enum sprite_anime_index
    {
        topbar = 0,
    }

    public static string pathAnim = GameResourcesRoot.MENU_PATH + "data/anim/";
    public static string pathAnimEx = ".bytes";

    /// <summary>
    /// A weapon type names the ranges it reaches: 1 S, 2 M, 3 L, 4 S+M, 5 M+L, 6 S+L, 7 S+M+L.
    /// </summary>
    public class WeaponRangeSetting
    {
        private static byte[][] s_ranges = new byte[][]
        {
            new byte[] { 0 },
            new byte[] { 1 },
            new byte[] { 2 },
            new byte[] { 3 },
            new byte[] { 1, 2 },
            new byte[] { 2, 3 },
            new byte[] { 1, 3 },
            new byte[] { 1, 2, 3 },
        };

        public static byte[] getAttributeArray(short type)
        {
            if (type < 0 || type >= s_ranges.Length)
            {
                return new byte[] { (byte)type };
            }
            return s_ranges[type];
        }

        public static byte getBaseAttribute(short type)
        {
            return getAttributeArray(type)[0];
        }

        /// <summary>The i-th range of the type, 0 past its last.</summary>
        public static byte getAttribute(short type, int i)
        {
            byte[] array = getAttributeArray(type);
            return i < array.Length ? array[i] : (byte)0;
        }
    }

    public class AttributeSetting
    {
        /// <summary>Types of 10 and above are the flying forms of the base type (type % 10).</summary>
        public static byte getBaseAttribute(short type)
        {
            return (byte)(type % 10);
        }
    }

    private static string[] s_attributeNames = new string[] { "-", "ビーム", "実弾", "格闘", "特殊" };
    private static string[] s_rangeNames = new string[] { "-", "S", "M", "L", "SM", "ML", "SL", "SML" };

    public static string getAttributeNames(short category)
    {
        return (category >= 0 && category < s_attributeNames.Length) ? s_attributeNames[category] : s_attributeNames[0];
    }

    public static string getWeaponRangeNames(short type)
    {
        return (type >= 0 && type < s_rangeNames.Length) ? s_rangeNames[type] : s_rangeNames[0];
    }

    //----------------------------------------------------------------
    // 文字
    //----------------------------------------------------------------
    public static IResFontSystem.IResStringData T(string text, float scale, Color color)
    {
        return IResFontSystem.IResStringData.createObject(text, scale, color);
    }

    public static IResFontSystem.IResStringData T(string text)
    {
        return T(text, 1.0f, Color.white);
    }

    /// <summary>Money with a comma every three digits, e.g. 1234567 gives "1,234,567".</summary>
    public static string MoneyValueConvert(long money)
    {
        return money.ToString("#,0");
    }

    //----------------------------------------------------------------
    // 乱数
    //----------------------------------------------------------------
    private static System.Random s_random = new System.Random();

    /// <summary>0 to max - 1.</summary>
    public static int getRandum(int max)
    {
        if (max <= 0)
        {
            return 0;
        }
        return s_random.Next(max);
    }

    public static int getRandom(int max)
    {
        return getRandum(max);
    }

    /// <summary>True with a chance of percent out of 100.</summary>
    public static bool IsPercentFor_100_Of_X(float percent)
    {
        return getRandum(100) < percent;
    }

    public static List<T> Shuffle<T>(List<T> list)
    {
        List<T> ret = new List<T>(list);
        for (int i = ret.Count - 1; i > 0; i--)
        {
            int j = getRandum(i + 1);
            T temp = ret[i];
            ret[i] = ret[j];
            ret[j] = temp;
        }
        return ret;
    }

    //----------------------------------------------------------------
    // 時間
    //----------------------------------------------------------------
    public static string getTimeNow_string()
    {
        return DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
    }

    /// <summary>
    /// The server's time text: digits "yyyyMMddHHmmss" (or without the seconds), "yyMMddHHmm" (as
    /// get_time and the presents give it), or any text DateTime reads. An empty or unreadable
    /// text gives the present time.
    /// </summary>
    public static DateTime createTime(string time)
    {
        DateTime ret;
        if (string.IsNullOrEmpty(time))
        {
            return DateTime.Now;
        }
        if (DateTime.TryParseExact(time, new string[] { "yyyyMMddHHmmss", "yyyyMMddHHmm", "yyMMddHHmm" }, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out ret))
        {
            return ret;
        }
        if (DateTime.TryParse(time, out ret))
        {
            return ret;
        }
        return DateTime.Now;
    }

    /// <summary>
    /// A server time text in the layout that the missions' and challenges' screens slice: the
    /// server puts colons between the fields ("2020:12:31:23:59" for a validity or end time,
    /// "04:03:00:00" days, hours, minutes and seconds for a limit), the screens read the digits
    /// alone ("202012312359", "04030000"). The device clock is taken as the server's, so the
    /// values stay as they came.
    /// </summary>
    public static string time_adjustment(string time)
    {
        if (string.IsNullOrEmpty(time))
        {
            return time;
        }
        return new string(Array.FindAll(time.ToCharArray(), char.IsDigit));
    }

    //----------------------------------------------------------------
    // 音
    //----------------------------------------------------------------
    public static string createSePath(int id)
    {
        return GameResourcesRoot.SE_PATH + string.Format("se{0:D3}", id);
    }

    public static string createBGMPath(int id)
    {
        return GameResourcesRoot.BGM_PATH + string.Format("bgm{0:D3}", id);
    }

    public static string createVoicePath(long charaID, int num)
    {
        return GameResourcesRoot.VOICE_PATH + string.Format("{0}/voice_{0}_{1:D2}", charaID, num);
    }

    /// <summary>
    /// サウンドデータベース: the voice table that createVoicePath's callers look up.
    /// </summary>
    public static void createSoundDB()
    {
        DataBaseVoice.create();
    }

    //----------------------------------------------------------------
    // 画像
    //----------------------------------------------------------------
    public static string createUnitThumbnailPath(long id, bool big = false)
    {
        return GameResourcesRoot.TEXTURE_PATH + (big ? "card/unit/msm_" : "card/unit/mss_") + id + ".png";
    }

    public static string createShipThumbnailPath(long id, bool big = false)
    {
        return GameResourcesRoot.TEXTURE_PATH + (big ? "card/ship/wsm_" : "card/ship/wss_") + id + ".png";
    }

    public static string createCharaThumbnailPath(long id, bool big = false, bool face = false)
    {
        return GameResourcesRoot.TEXTURE_PATH + (face ? "card/chara/cf_" : (big ? "card/chara/cm_" : "card/chara/cs_")) + id + ".png";
    }

    public static string createOptionPartThumbnailPath(long id, bool big = false)
    {
        return GameResourcesRoot.TEXTURE_PATH + (big ? "card/op/opm_" : "card/op/ops_") + id + ".png";
    }

    public static string createItemThumbnailPath(long id)
    {
        return GameResourcesRoot.TEXTURE_PATH + "card/item/its_" + id + ".png";
    }

    public static string createPremiumPointItemThumbnailPath(long id)
    {
        return GameResourcesRoot.TEXTURE_PATH + "card/item/pps_" + id + ".png";
    }

    public static string createSpecialThumbnailPath(long id)
    {
        return GameResourcesRoot.TEXTURE_PATH + "card/special/sps_" + id + ".png";
    }

    public static string createUnitCardPath(long id)
    {
        return GameResourcesRoot.TEXTURE_PATH + "card/unit/msl_" + id + ".png";
    }

    public static string createShipCardPath(long id)
    {
        return GameResourcesRoot.TEXTURE_PATH + "card/ship/wsl_" + id + ".png";
    }

    public static string createCharaCardPath(long id)
    {
        return GameResourcesRoot.TEXTURE_PATH + "card/chara/cl_" + id + ".png";
    }

    public static string createOperatorPath(long id)
    {
        return GameResourcesRoot.TEXTURE_PATH + string.Format("menu/operator/ope_{0:D3}.png", id);
    }

    public static string createHomeBasePath(long id)
    {
        return GameResourcesRoot.TEXTURE_PATH + string.Format("menu/homebase/base_{0:D3}.png", id);
    }

    public static string createComaTipPath(long id)
    {
        return GameResourcesRoot.TEXTURE_PATH + "card/coma/coma_" + id + ".png";
    }

    /// <summary>The thumbnail of an item id of any kind.</summary>
    public static string getThumbnailPath(long id)
    {
        switch (id / 10000000)
        {
            case 1: return createOptionPartThumbnailPath(id, false);
            case 2: return createShipThumbnailPath(id, false);
            case 3: return createUnitThumbnailPath(id, false);
            case 4: return createCharaThumbnailPath(id, false, false);
            default: return createItemThumbnailPath(id);
        }
    }

    /// <summary>The large card picture of an item id of any kind.</summary>
    public static string getCordPath(long id)
    {
        switch (id / 10000000)
        {
            case 1: return createOptionPartThumbnailPath(id, true);
            case 2: return createShipCardPath(id);
            case 3: return createUnitCardPath(id);
            case 4: return createCharaCardPath(id);
            default: return createItemThumbnailPath(id);
        }
    }

    /// <summary>The name of an item id of any kind, from the master tables.</summary>
    public static string getItemName(long id)
    {
        switch (id / 10000000)
        {
            case 1: return DataBaseOptionParts.searchIDInfo(id).Name;
            case 2: return DataBaseWarShip.searchIDInfo(id).Name;
            case 3: return DataBaseUnit.searchIDInfo(id).Name;
            case 4: return DataBaseChara.searchIDInfo(id).Name;
            default: return DataBaseItem.searchIDInfo(id).Name;
        }
    }

    //----------------------------------------------------------------
    // 成長
    //----------------------------------------------------------------
    /// <summary>Limit breaks a card takes before the super limit break.</summary>
    public const byte LIMIT_BREAK_MAX = 4;
    /// <summary>Further limit breaks of the super limit break (rarity 5 and up).</summary>
    public const byte SUPER_LIMIT_BREAK_MAX = 5;
    /// <summary>Level cap of each rarity (index) before any limit break.</summary>
    private static int[] s_baseLevel = new int[] { 10, 20, 25, 30, 35, 40, 50, 60, 70, 80 };
    /// <summary>Levels each limit break adds.</summary>
    private const int LIMIT_BREAK_LEVEL = 5;

    private static int baseLevel(byte rarity)
    {
        return s_baseLevel[Mathf.Clamp(rarity, 0, s_baseLevel.Length - 1)];
    }

    /// <summary>The highest level of a card of the rarity with levelcap limit breaks.</summary>
    public static short getLimitLevel(byte rarity, byte levelcap)
    {
        return (short)(baseLevel(rarity) + levelcap * LIMIT_BREAK_LEVEL);
    }

    /// <summary>
    /// The limit breaks the card can reach: the normal maximum, or past it (a super limit broken
    /// card) the super maximum.
    /// </summary>
    public static byte getLimitBreakMax(byte rarity, byte levelcap)
    {
        if (levelcap <= LIMIT_BREAK_MAX || rarity < (byte)Rarity.RARITY_B)
        {
            return LIMIT_BREAK_MAX;
        }
        return (byte)(LIMIT_BREAK_MAX + SUPER_LIMIT_BREAK_MAX);
    }

    /// <summary>
    /// 0 not limit broken, 1 limit broken, 2 at the normal maximum, 3 super limit broken, 4 at the
    /// super maximum.
    /// </summary>
    public static byte getLimitBreakStatus(byte rarity, byte levelcap)
    {
        if (levelcap == 0)
        {
            return 0;
        }
        if (levelcap < LIMIT_BREAK_MAX)
        {
            return 1;
        }
        if (levelcap == LIMIT_BREAK_MAX)
        {
            return 2;
        }
        if (levelcap < LIMIT_BREAK_MAX + SUPER_LIMIT_BREAK_MAX)
        {
            return 3;
        }
        return 4;
    }

    /// <summary>Whether the card can take a super limit break: rarity 5 and up, at the normal maximum or past it.</summary>
    public static bool isSuperLimitBreak(byte rarity, byte levelcap)
    {
        return rarity >= (byte)Rarity.RARITY_B && levelcap >= LIMIT_BREAK_MAX && levelcap < LIMIT_BREAK_MAX + SUPER_LIMIT_BREAK_MAX;
    }

    /// <summary>Chance in percent that a same-series material limit breaks the card; kind 0 unit, 1 character, 2 ship.</summary>
    public static float getLimitBreakProbability(byte rarity, int kind)
    {
        if (rarity <= (byte)Rarity.RARITY_C)
        {
            return 100f;
        }
        return Mathf.Max(10f, 100f - (rarity - (byte)Rarity.RARITY_C) * 15f);
    }

    /// <summary>Multiplier of a material's price in the strengthening cost, by rarity.</summary>
    public static float getRarityCorrection_strengthen(byte rarity)
    {
        return 1.0f + rarity * 0.25f;
    }

    /// <summary>Experience a material gives for its rarity.</summary>
    public static int getRarityPoint(byte rarity)
    {
        return rarity * rarity * 50;
    }

    /// <summary>Battle speed bonus of a super limit broken unit at its top level.</summary>
    public static float getBattleEffectSpeed_SLBBonus(byte rarity, byte levelcap, int level, int addLevel)
    {
        if (getLimitBreakStatus(rarity, levelcap) < 3 || level + addLevel < getLimitLevel(rarity, levelcap))
        {
            return 1.0f;
        }
        return 1.0f + (levelcap - LIMIT_BREAK_MAX) * 0.02f;
    }

    public static float getBattleEffectSpeed_SLBBonus(MachineParameter machine)
    {
        if (machine == null || machine.m_unit == null)
        {
            return 1.0f;
        }
        return getBattleEffectSpeed_SLBBonus(machine.m_unit.getRarity(), machine.m_unit.getLevelcap(), machine.m_unit.getLevel(), 0);
    }

    //----------------------------------------------------------------
    // 特殊素材
    //----------------------------------------------------------------
    /// <summary>The Haro characters: strengthening materials only.</summary>
    private static List<long> s_haroList = new List<long>()
    {
        40031501, 40031502, 40031503, 40031504, 40044706, 40044708, 40044709, 40044710, 40044719, 40044720
    };

    /// <summary>Cards that only serve as materials (neither Haro nor usable in a force).</summary>
    private static List<long> s_specialList = new List<long>()
    {
        30003601, 30003602, 40031505
    };

    public static bool haloCheck(long id)
    {
        return s_haroList.Contains(id);
    }

    public static bool specialCardCheck(long id)
    {
        return s_specialList.Contains(id);
    }

    /// <summary>Limit break chance in percent that a Haro gives; higher rarities give more.</summary>
    public static float haloLimitBreak(long id, byte rarity)
    {
        if (!haloCheck(id))
        {
            return 0f;
        }
        return Mathf.Min(100f, rarity * 20f);
    }

    /// <summary>Experience a Haro gives.</summary>
    public static int haloExp(long id, byte rarity)
    {
        if (!haloCheck(id))
        {
            return 0;
        }
        return getRarityPoint(rarity) * 10;
    }

    /// <summary>Whether the option part is a limit break material.</summary>
    public static bool limitBreakOpCheck(long id)
    {
        return DataBaseOptionParts.searchIDInfo(id).Limitbreak > 0;
    }

    //----------------------------------------------------------------
    // 状態
    //----------------------------------------------------------------
    /// <summary>
    /// A saved status above Normal (1; e.g. on a trade or in a mission) holds the item. Records made
    /// here start at Normal (an option part's at 0): both are free.
    /// </summary>
    public static bool isCheck(short status)
    {
        return status > StatusKinds.Normal;
    }

    /// <summary>
    /// The status of the user's item of the kind (ItemStatus.kind) with the server item id: 0 free.
    /// </summary>
    public static short getItemStatus(int kind, string item_id)
    {
        if (GlobalDatas.m_userdata == null || string.IsNullOrEmpty(item_id))
        {
            return 0;
        }
        switch (kind)
        {
            case (int)ItemStatus.kind.UNIT:
                foreach (var v in GlobalDatas.m_userdata.m_units) { if (v.item_id == item_id) { return v.status; } }
                break;
            case (int)ItemStatus.kind.CHARACTER:
                foreach (var v in GlobalDatas.m_userdata.m_chars) { if (v.item_id == item_id) { return v.status; } }
                break;
            case (int)ItemStatus.kind.SHIP:
                foreach (var v in GlobalDatas.m_userdata.m_ships) { if (v.item_id == item_id) { return v.status; } }
                break;
            case (int)ItemStatus.kind.OP:
                foreach (var v in GlobalDatas.m_userdata.m_ops) { if (v.item_id == item_id) { return v.status; } }
                break;
        }
        return 0;
    }

    public static bool isItemStatus(int kind, string item_id)
    {
        return isCheck(getItemStatus(kind, item_id));
    }
}
