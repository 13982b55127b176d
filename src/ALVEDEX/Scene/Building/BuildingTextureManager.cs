/*
 * Maps each TextureKind to a resource path and loads building-screen textures through the
 * inherited TextureManager. Setup fills m_fileNamesDictionary with functions of a stage number,
 * split between a shared base folder and a folder named by the current building event id. Create
 * then assigns sprites to the serialized images, pairing m_kinds and m_images by index, and hands
 * the remaining-time texture to the number display. The typed overloads only cast the enum to int
 * for the base methods.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ALVEDEX.Scene.Building
{
    public class BuildingTextureManager : TextureManager
    {
        public enum TextureKind
        {
            Bg,                 // 背景
            Series,             // 背景(シリーズロゴ)
            Clear,              // クリアマーク
            New,                // 新規マーク
            Header,             // 拠点ステージリスト ヘッダー部分の枠
            ScrollUp,           // 拠点ステージリスト⇧
            ScrollDown,         // 拠点ステージリスト⇩
            Effect,             // ステージ背景エフェクト
            Stage,              // 通常ステージ
            StageUnlock,        // 通常ステージ(未開放)
            BonusStage,         // ボーナスステージ
            PointGauge,         // ポイントゲージ
            ReleasePoint,       // 開放予定ポイント
            CountPoint,         // 集計ポイント
            EnergyCount,        // 消費エネルギー
            EventInfo,          // イベント情報の帯
            EnergyFrame,        // エネルギーのフレーム
            RemainingTime,      // 残り時間
        }

        [SerializeField] private TextureKind[] m_kinds;

        [SerializeField] private BuildingRemainingTimeNumber m_remainingTimeNumber;

        protected override void Setup()
        {
            var baseDir   = string.Format("{0}v2/build_base/", "Resource/");
            // Built when Setup runs, so the folder follows the building event id current at that
            // moment: Resource/v2/build_event/ followed by that id and a slash.
            var eventDir  = string.Format("{0}v2/build_event/{1}/", "Resource/", GMenu_MainMenu.eventInfo.buildingEventId);

            m_fileNamesDictionary[(int)TextureKind.Bg]          = _ => eventDir + "bg";
            m_fileNamesDictionary[(int)TextureKind.Series]      = _ => eventDir + "series";

            m_fileNamesDictionary[(int)TextureKind.Clear]       = _ => baseDir + "clear";
            m_fileNamesDictionary[(int)TextureKind.New]         = _ => baseDir + "new";
            m_fileNamesDictionary[(int)TextureKind.Header]      = _ => baseDir + "header";
            m_fileNamesDictionary[(int)TextureKind.ScrollUp]    = _ => baseDir + "scroll_up";
            m_fileNamesDictionary[(int)TextureKind.ScrollDown]  = _ => baseDir + "scroll_down";
            m_fileNamesDictionary[(int)TextureKind.Effect]      = _ => baseDir + "stage_effect";

            // Stage numbers use two digits, so stage 3 gives stage03. The locked and bonus
            // variants look up the Stage entry on each call and append _b and _bq, giving
            // stage03_b and stage03_bq.
            m_fileNamesDictionary[(int)TextureKind.Stage]       = _stageNo => eventDir + "stage" + _stageNo.ToString("D2");
            m_fileNamesDictionary[(int)TextureKind.StageUnlock] = _stageNo => m_fileNamesDictionary[(int)TextureKind.Stage](_stageNo) + "_b";
            m_fileNamesDictionary[(int)TextureKind.BonusStage]  = _stageNo => m_fileNamesDictionary[(int)TextureKind.Stage](_stageNo) + "_bq";

            m_fileNamesDictionary[(int)TextureKind.PointGauge]  = _ => baseDir + "point_gauge";
            m_fileNamesDictionary[(int)TextureKind.ReleasePoint]= _ => baseDir + "clear_count";
            m_fileNamesDictionary[(int)TextureKind.CountPoint]  = _ => baseDir + "point_count";
            m_fileNamesDictionary[(int)TextureKind.EnergyCount] = _ => baseDir + "en_count";

            m_fileNamesDictionary[(int)TextureKind.EventInfo]   = _ => baseDir + "header_info";
            m_fileNamesDictionary[(int)TextureKind.EnergyFrame] = _ => baseDir + "header_en";

            // Fixed path outside both the base folder and the event folder.
            m_fileNamesDictionary[(int)TextureKind.RemainingTime] = _ => "Resource/menu/data/anim/tex/gcolo_time";
        }

        protected override void Create()
        {
            // m_kinds needs at least as many entries as m_images, since the same index reads both
            // arrays.
            for (var i = 0; i < m_images.Length; i++)
            {
                SetSprite(m_kinds[i], m_images[i]);
            }

            m_remainingTimeNumber.UpdateSprite(GetTexture2D(TextureKind.RemainingTime));
        }

        public Texture GetTexture(TextureKind kind, int stageNo = 0)
        {
            return base.GetTexture((int)kind, stageNo);
        }

        public Texture2D GetTexture2D(TextureKind kind, int stageNo = 0)
        {
            return base.GetTexture2D((int)kind, stageNo);
        }

        public override void SetSprite(int kind, Image image)
        {
            base.SetSprite(kind, image);

            // Series images keep their height and get a width matching the texture's aspect ratio.
            // For example, a 400 by 100 texture in a 50-high image gives a width of 200.
            if (kind == (int)TextureKind.Series)
            {
                var tex = GetTexture2D((TextureKind)kind);

                var rt = image.GetComponent<RectTransform>();

                rt.sizeDelta = new Vector2(tex.width * (rt.sizeDelta.y / tex.height), rt.sizeDelta.y);
            }
        }

        public void SetSprite(TextureKind kind, Image image)
        {
            SetSprite((int)kind, image);
        }

        public override Texture2D GetFontTexture(int num = 0)
        {
            // 1 selects the energy digits, 2 the count-point digits, and 0 or any other value the
            // release-point digits.
            switch (num)
            {
                case 1: return GetTexture2D(TextureKind.EnergyCount);
                case 2: return GetTexture2D(TextureKind.CountPoint);
                default: return GetTexture2D(TextureKind.ReleasePoint);
            }
        }
    }
}
