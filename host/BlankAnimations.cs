using System.IO;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Blank sprite animations where the game reads its animation files: the FrameWork animations
    /// of Resources, and the files of the data folder whose player the scripts use directly. A
    /// blank animation draws nothing: 21 unnamed images (scripts set images 0 to 20 directly) and
    /// 128 sequences of one empty frame of length 0 (scripts choose sequences up to 99).
    /// </summary>
    public static class BlankAnimations
    {
        private static readonly string[] RESOURCES =
        {
            "FrameWork/anim/connect", "FrameWork/anim/caution", "FrameWork/anim/cautionv3", "FrameWork/anim/close",
            "FrameWork/anim/touch", "FrameWork/anim/kidou2", "FrameWork/anim/kidou3", "FrameWork/anim/tips",
            "FrameWork/anim/timer", "FrameWork/anim/kiyaku2", "FrameWork/Caution/use",
        };

        private static readonly string[] DATA_FILES =
        {
            "effect/anim/gasha_01.bytes", "effect/anim/gasha_02.bytes", "effect/anim/kaihatsu.bytes",
            "effect/anim/sekkei.bytes", "effect/anim/kyouka_01.bytes", "menu/data/anim/touch.bytes",
            "menu/data/anim/list2.bytes", "menu/data/anim/lv_num2.bytes", "menu/data/anim/shop2.bytes",
            "menu/data/anim/shopsele.bytes",
        };

        public static void Add()
        {
            byte[] blank = Create();
            foreach (string name in RESOURCES)
            {
                EngineHost.AddResource(name, new TextAsset(blank));
            }
            foreach (string name in DATA_FILES)
            {
                string path = GameResourcesRoot.getRootPath() + GameResourcesRoot.GGENE_ROOT + name;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, blank);
            }
        }

        /// <summary>The file as Animetion.LoadFromBuffer reads it.</summary>
        private static byte[] Create()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write((short)21);         // images, names of length 0
            w.Write(new byte[21]);
            w.Write((short)128);        // sequences: frame 0 alone, loop kind, count and jump 0
            for (int i = 0; i < 128; i++)
            {
                w.Write((short)1);
                w.Write(new byte[7]);
            }
            w.Write((short)1);          // frame: cell 0, length, alpha and matrix 0
            w.Write(new byte[2 + 4 * 18]);
            w.Write((short)1);          // cell: no sprites
            w.Write((short)0);
            w.Write(new byte[6]);       // no sprites, rectangles or user data
            return ms.ToArray();
        }
    }
}
