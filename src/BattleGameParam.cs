/*
 * Holds the static battle tuning tables (three-way range advantage, terrain factors and rarity
 * corrections) and fills them from XML files under the database path. A loadDatas or loadData
 * overload picks a mode for each table. Each table's load maps that mode to a tag (Normal, SP, GC
 * or Raid), reads keys such as "TR/<tag>/attack" through IResXmlReader and parses them with the
 * c_* helpers. With NONE, ThreeWayDeadlock and TerrainReasonable reset to neutral values, and
 * RarityParam does too when its file is in the archive. Loaded values stay in static fields until
 * the next load and are read back through the getters.
 */
using System;
using System.Text;

//
// BATTLEのロードデータ群
//
public class BattleGameParam
{
    //
    // 数値用データパーサ
    //
    public static bool c_int(string t, out int p)
    {
        // Any parse failure, including a null or non-numeric string, is caught. The method then
        // returns false with p set to 0, so callers keep their own default. Parsing uses the
        // current culture.
        try { p = int.Parse(t); return true; }
        catch (Exception) { p = 0; return false; }
    }

    public static bool c_short(string t, out short p)
    {
        // Values outside -32768..32767 overflow and return false with p = 0.
        try { p = short.Parse(t); return true; }
        catch (Exception) { p = 0; return false; }
    }

    public static bool c_byte(string t, out byte p)
    {
        // Only 0..255 parse; "256" or "-1" returns false with p = 0.
        try { p = byte.Parse(t); return true; }
        catch (Exception) { p = 0; return false; }
    }

    public static bool c_float(string t, out float p)
    {
        // The invariant culture keeps "1.5" meaning one and a half on devices whose locale uses a
        // comma as the decimal separator.
        try { p = float.Parse(t, System.Globalization.CultureInfo.InvariantCulture); return true; }
        catch (Exception) { p = 0.0f; return false; }
    }

    //
    //　特殊なgvが３つにじゃんけんするアレ
    //
    public static ThreeWayInformation ThreeWayDeadlock { get; private set; }

    /// <summary>
    /// Builds the three-way table with default settings at type initialization; every later load
    /// refills this same instance.
    /// </summary>
    static BattleGameParam()
    {
        BattleGameParam.ThreeWayDeadlock = new ThreeWayInformation();
    }

    /// <summary>
    /// Ten terrain factors are kept in one static array whose order matches DataType (ATTACK = 0
    /// through D_SPEED = 9).
    /// </summary>
    public class TerrainReasonable
    {
        // 0:atk|1:def|2:hit|3:abs|4:speed|5:d_atk|6:d_def|7:d_hit|8:d_abs|9:d_speed
        private static float[] s_data = { 1.2f, 0.8f, 1.0f, 1.0f, 1.0f, 0.5f, 2.0f, 1.0f, 1.0f, 0.0f };

        public static void load(LOAD_TYPE type)
        {
            // NONE sets all ten entries, including speed and the d_ factors, to 1.0 without
            // opening the file.
            if(type == LOAD_TYPE.NONE)
            {
                for(int i = 0; i < s_data.Length; i++)
                    s_data[i] = 1.0f;
                return;
            }
            // If the file is absent, the current values (from the initializer or the previous
            // load) stay as they are.
            if(!FileLoader.isFileInArchive(GameResourcesRoot.DATA_BASE_PATH+"terrain_reasonable.xml"))
            {
                return;
            }

            // When the file exists, a key that fails to parse takes these local defaults rather
            // than the previous s_data entry. So a missing speed key yields 0.0 even though the
            // initializer held 1.0.
            float tr_atk = 1.2f;
            float tr_def = 0.8f;
            float tr_hit = 1.0f;
            float tr_abs = 1.0f;
            float tr_spd = 0.0f;

            IResXmlReader.ReadData rd = IResXmlReader.loadGetDataList(GameResourcesRoot.DATA_BASE_PATH+"terrain_reasonable.xml", false);
            string tp = "Normal";
            // NormalQuest and any unlisted value use "Normal"; for example, SPQuest reads
            // "TR/SP/defence".
            switch(type)
            {
            case LOAD_TYPE.NormalQuest: tp = "Normal"; break;
            case LOAD_TYPE.SPQuest:     tp = "SP"; break;
            case LOAD_TYPE.Gcolo:       tp = "GC"; break;
            case LOAD_TYPE.Raidboss:    tp = "Raid"; break;
            }
            float val = 1.0f;
            if (c_float(rd.getData("TR/"+tp+"/attack"),  out val)) tr_atk = val;
            if (c_float(rd.getData("TR/"+tp+"/defence"), out val)) tr_def = val;
            if (c_float(rd.getData("TR/"+tp+"/hit"),     out val)) tr_hit = val;
            if (c_float(rd.getData("TR/"+tp+"/abs"),     out val)) tr_abs = val;
            if (c_float(rd.getData("TR/"+tp+"/speed"),   out val)) tr_spd = val;
            s_data[0] = tr_atk;
            s_data[1] = tr_def;
            s_data[2] = tr_hit;
            s_data[3] = tr_abs;
            s_data[4] = tr_spd;

            // The d_ factors become 0.0 when their keys are missing.
            float trd_atk = 0.0f;
            float trd_def = 0.0f;
            float trd_hit = 0.0f;
            float trd_abs = 0.0f;
            float trd_spd = 0.0f;

            if (c_float(rd.getData("TR/"+tp+"/d_attack"),  out val)) trd_atk = val;
            if (c_float(rd.getData("TR/"+tp+"/d_defence"), out val)) trd_def = val;
            if (c_float(rd.getData("TR/"+tp+"/d_hit"),     out val)) trd_hit = val;
            if (c_float(rd.getData("TR/"+tp+"/d_abs"),     out val)) trd_abs = val;
            if (c_float(rd.getData("TR/"+tp+"/d_speed"),   out val)) trd_spd = val;
            s_data[5] = trd_atk;
            s_data[6] = trd_def;
            s_data[7] = trd_hit;
            s_data[8] = trd_abs;
            s_data[9] = trd_spd;
        }

        public enum DataType
        {
            ATTACK,
            DEFENCE,
            HIT,
            ABS,
            SPEED,
            D_ATTACK,
            D_DEFENCE,
            D_HIT,
            D_ABS,
            D_SPEED,
            MAX
        }
        /// <summary>
        /// MAX equals the array length (10), so it is not a valid argument.
        /// </summary>
        public static float getParam(DataType t) { return s_data[(int)t]; }
    }

    /// <summary>
    /// There are three 4×9 tables. Rows 1–3 are filled from the file's S, M and L sections. Row 0
    /// is never loaded and keeps its neutral values: 1 for the multipliers and 0 for move speed.
    /// </summary>
    public class RarityParam
    {
        private static float[,] s_atkspd =
            {
                { 1f,   1f,  1f,  1f,   1f,   1f,   1f,   1f,   1f },
                { 1f,   1f,  1f,  1f, 1.1f, 1.15f, 1.20f, 1.25f, 1.30f },
                { 1f,   1f,  1f, 1.05f, 1.05f, 1.10f, 1.10f, 1.15f, 1.20f },
                { 1f,   1f,   1f, 1f, 1.05f, 1.05f, 1.10f, 1.10f, 1.15f },
            };

        private static float[,] s_shtrng =
            {
                { 1f,   1f,  1f,  1f,   1f,   1f,   1f,   1f,   1f },
                { 1f,   1f,  1f,  1f,   1f,   1f,   1f,   1f,   1f },
                { 1f,   1f,  1f, 1.05f, 1.10f, 1.10f, 1.15f, 1.15f, 1.20f },
                { 1f,   1f,  1f, 1.10f, 1.15f, 1.20f, 1.25f, 1.30f, 1.35f },
            };

        /// <summary>
        /// These are additive amounts rather than multipliers, so the neutral value is 0.
        /// </summary>
        private static float[,] s_movspd =
            {
                { 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f },
                { 0f, 0f, 0f, 1f, 1f, 2f, 2f, 3f, 3f },
                { 0f, 0f, 0f, 0f, 1f, 1f, 1f, 2f, 2f },
                { 0f, 0f, 0f, 0f, 0f, 1f, 1f, 1f, 2f },
            };

        public static void load(LOAD_TYPE type)
        {
            if(!FileLoader.isFileInArchive(GameResourcesRoot.DATA_BASE_PATH+"rarity_correction.xml"))
            {
                return;
            }
            if(type == LOAD_TYPE.NONE)
            {
                // Every column is reset to neutral: multipliers to 1, additive move speed to 0.
                for(int ra = 0; ra < 4; ra++)
                    for(int ty = 0; ty < s_atkspd.GetLength(1); ty++)
                    {
                        s_atkspd[ra, ty] = 1f;
                        s_shtrng[ra, ty] = 1f;
                        s_movspd[ra, ty] = 0f;
                    }
                return;
            }

            IResXmlReader.ReadData rd = IResXmlReader.loadGetDataList(GameResourcesRoot.DATA_BASE_PATH+"rarity_correction.xml", false);
            string tp = "Normal";
            switch(type)
            {
            case LOAD_TYPE.NormalQuest: tp = "Normal"; break;
            case LOAD_TYPE.SPQuest:     tp = "SP"; break;
            case LOAD_TYPE.Gcolo:       tp = "GC"; break;
            case LOAD_TYPE.Raidboss:    tp = "Raid"; break;
            }

            string lg_cdg = string.Empty; //logging config
            string[] ra_name = new string[]{ "S", "M", "L" };
            float val = 0.0f;
            for(int ra = 0; ra < ra_name.Length; ra++)
            {
                // Only columns 0–7 are read, so column 8 keeps its current value. A key that fails
                // to parse also keeps the current cell, unlike TerrainReasonable, which falls back
                // to fixed defaults.
                for(int ty = 0; ty < 8; ty++)
                {
                    // ra+1 skips row 0, so "S" lands in row 1; for example, "RC/GC/M/sr3" writes
                    // s_shtrng[2,3].
                    if(c_float(rd.getData("RC/"+tp+"/"+ra_name[ra]+"/as"+ty), out val))
                    {
                        lg_cdg += "RC/"+tp+"/"+ra_name[ra]+"/as"+ty + " = " + val + "\n";
                        s_atkspd[ra+1, ty] = val;
                    }

                    if(c_float(rd.getData("RC/"+tp+"/"+ra_name[ra]+"/sr"+ty), out val))
                    {
                        lg_cdg += "RC/"+tp+"/"+ra_name[ra]+"/sr"+ty + " = " + val + "\n";
                        s_shtrng[ra+1, ty] = val;
                    }

                    if(c_float(rd.getData("RC/"+tp+"/"+ra_name[ra]+"/mv"+ty), out val))
                    {
                        lg_cdg += "RC/"+tp+"/"+ra_name[ra]+"/mv"+ty + " = " + val + "\n";
                        s_movspd[ra+1, ty] = val;
                    }
                }
            }
        }

        /// <summary>
        /// The first argument picks the row and the second the column, and any index past the table
        /// edge yields 1. Example: (1, 4) gives 1.1 with the initial data.
        /// </summary>
        public static float getMltAttackSpeed(short type, byte rare)
        {
            if(type >= s_atkspd.GetLength(0) || rare >= s_atkspd.GetLength(1))
                return 1f;
            return s_atkspd[type, rare];
        }

        public static float getMltRange(short type, byte rare)
        {
            if(type >= s_shtrng.GetLength(0) || rare >= s_shtrng.GetLength(1))
                return 1f;
            return s_shtrng[type, rare];
        }

        public static float getAddMoveSpeed(short type, byte rare)
        {
            if(type >= s_movspd.GetLength(0) || rare >= s_movspd.GetLength(1))
                return 1f;
            return s_movspd[type, rare];
        }
    }

    public enum LOAD_TYPE
    {
        NormalQuest,
        SPQuest,
        Gcolo,
        Raidboss,
        NONE
    }

    /// <summary>
    /// Applies one mode to all three tables, in this order.
    /// </summary>
    public static void loadDatas(LOAD_TYPE type)
    {
        // 初期化
        ThreeWayDeadlock.load(type);
        TerrainReasonable.load(type);
        RarityParam.load(type);

        // Encoding.Unicode decodes the bytes as UTF-16 little-endian.
        byte[] bin = FileLoader.load(GameResourcesRoot.DATA_BASE_PATH+"three_way_deadlock.xml");
        string strLine = System.Text.Encoding.Unicode.GetString(bin);
    }

    /// <summary>
    /// Lets each table use its own mode, for example terrain from GC while rarity uses Raid.
    /// </summary>
    public static void loadDatas(LOAD_TYPE ttype, LOAD_TYPE gtype, LOAD_TYPE rtype)
    {
        // 初期化
        ThreeWayDeadlock.load(ttype);
        TerrainReasonable.load(gtype);
        RarityParam.load(rtype);
    }

    /// <summary>
    /// Sets the three-way table from explicit settings instead of a mode; null falls back to
    /// Settings.Default.
    /// </summary>
    public static void loadData(LOAD_TYPE type, ThreeWayInformation.Settings treeway)
    {
        // 初期化
        ThreeWayDeadlock.load(treeway);
        TerrainReasonable.load(type);
        RarityParam.load(type);
    }
}
