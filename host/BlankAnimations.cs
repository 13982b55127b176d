using System.IO;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Blank sprite animations where the game reads its animation files: every file that the
    /// scripts load (SpriteAnimeObject, SpriteAnimePlayer and the objects built on them) under the
    /// folders of GameResourcesRoot, names written out or given by the scripts' own values (the
    /// explosion and rampage effects, the unit that stands in for one without art, the crash
    /// effect of the sample's units), and those of Resources. A blank animation draws nothing:
    /// 21 unnamed images (scripts set images 0 to 20 directly) and 128 sequences of one empty
    /// frame of length 0 (scripts choose sequences up to 99). The gasha's direction times its steps
    /// by the clock of its animation (a frame number reached, a sequence that ends), so its file
    /// holds the same frame with a length of 60 frames, played once.
    /// </summary>
    public static class BlankAnimations
    {
        private static readonly string[] RESOURCES =
        {
            "FrameWork/anim/connect", "FrameWork/anim/caution", "FrameWork/anim/cautionv3", "FrameWork/anim/close",
            "FrameWork/anim/touch", "FrameWork/anim/kidou2", "FrameWork/anim/kidou3", "FrameWork/anim/tips",
            "FrameWork/anim/timer", "FrameWork/anim/kiyaku2", "FrameWork/Caution/use",
        };

        /// <summary>Folder of the data folder's Resource/, then the names of its .bytes files.</summary>
        private static readonly string[][] DATA_FILES =
        {
            new[] { "effect/001/", "mfx_001_a" },
            new[] { "effect/anim/", "gasha2", "gasha_01", "gasha_02", "gasha_11", "gb2", "kaihatsu", "kyouka_01",
                "kyouka_02", "kyouka_03", "kyouka_04", "kyouka_05", "kyouka_06", "kyouka_07", "kyouka_08", "kyouka_09",
                "kyouka_10", "kyouka_11", "kyouka_12", "kyouka_13", "kyouka_14", "kyouka_15", "kyouka_16", "newtype",
                "raidboss_bonus", "raidboss_ma", "rebuild", "result_01", "result_02", "seed", "sekkei" },
            new[] { "effect/attack/", "0_a", "1107_a", "2009_a", "2099_a", "2113_a", "2204_a", "3002_a", "3017_a",
                "3018_a", "3019_a", "3021_a", "3022_a", "3023_a", "3026_a", "3027_a", "3031_a", "3032_a", "3043_a",
                "3046_a", "3049_a" },
            new[] { "menu/data/anim/", "battle", "battle2", "battle_cont", "battlestart", "beginner", "box", "btnum2",
                "campaign02", "campaign03", "campaign06", "campaign07", "campaign6", "caution3", "charasel2", "close",
                "control", "control2", "dig", "enemy_info", "energy", "friend", "friend3", "friend4", "gcolo", "gcolo2",
                "gcolo3", "gcolo4", "gcolo_rank", "gcolo_time", "gj_log", "gmenu", "halo", "halo2", "hensei", "hensei2",
                "item", "jisseki", "jisseki2", "jouken2", "kaihatsu", "kaihatsu2", "kidou4", "kyoten_lvup", "kyotensel2",
                "kyouka", "kyouka2", "list2", "list2plus", "login2", "lv_num", "lv_num2", "main", "main2", "menu",
                "missionstart", "misson_sel", "mvp", "option2", "page_title", "pulldown", "quest", "quest2", "quest3",
                "quest_info", "questfailed", "queststart", "rare", "rare2", "recipe", "res_fl", "result", "serial",
                "shop", "shop2", "shopsele", "sort", "stageclear", "status", "status2", "statusnum", "statusnum2",
                "ticket", "timeover", "TOP", "touch", "trade", "trade2", "uketori", "uketori2", "userinfo", "userinfo2",
                "youlose", "youwin", "zouen" },
            new[] { "unit/anim/", "30000000_a", "container01_a", "container02_a", "container03_a", "container04_a",
                "container05_a", "container06_a" },
        };

        /// <summary>The files of DATA_FILES whose blank frame lasts TIMED_LENGTH frames.</summary>
        private static readonly string[] TIMED = { "effect/anim/gasha2" };
        private const float TIMED_LENGTH = 60f;

        public static void Add()
        {
            byte[] blank = Create(0f);
            byte[] timed = Create(TIMED_LENGTH);
            foreach (string name in RESOURCES)
            {
                EngineHost.AddResource(name, new TextAsset(blank));
            }
            foreach (string[] folder in DATA_FILES)
            {
                string dir = GameResourcesRoot.getRootPath() + GameResourcesRoot.GGENE_ROOT + folder[0];
                Directory.CreateDirectory(dir);
                for (int i = 1; i < folder.Length; i++)
                {
                    bool isTimed = System.Array.IndexOf(TIMED, folder[0] + folder[i]) >= 0;
                    File.WriteAllBytes(dir + folder[i] + ".bytes", isTimed ? timed : blank);
                }
            }
        }

        /// <summary>The file as Animetion.LoadFromBuffer reads it.</summary>
        private static byte[] Create(float length)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write((short)21);         // images, names of length 0
            w.Write(new byte[21]);
            w.Write((short)128);        // sequences: frame 0 alone, played once (count and jump 0)
            for (int i = 0; i < 128; i++)
            {
                w.Write((short)1);
                w.Write((short)0);
                w.Write((byte)SpriteAnimetion.O_SEQ_LOOPTYPE_STOP);
                w.Write(new byte[4]);
            }
            w.Write((short)1);          // frame: cell 0, the length, alpha and matrix 0
            w.Write((short)0);
            w.Write(length);
            w.Write(new byte[4 * 17]);
            w.Write((short)1);          // cell: no sprites
            w.Write((short)0);
            w.Write(new byte[6]);       // no sprites, rectangles or user data
            return ms.ToArray();
        }
    }
}
