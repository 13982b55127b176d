/*
 * Drives one stage entry in the building stage list. Setup takes a BuildingStageListData, fills
 * the icon, gauge and energy cost, and starts a looping fade that is only applied while the entry
 * is selected. UpdateTexture picks the stage picture and chooses between the gauge and the
 * remaining-time display, and it runs again each time the entry is enabled. A click either shows a
 * popup for a locked or timed-out stage, or queues SceneMove. SceneMove saves the stage number and
 * points to LocalSaveData before opening quest details, and IsBorderPointReached and
 * IsMaxPointReached later compare that saved snapshot with the current data.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace ALVEDEX.Scene.Building
{
    public class BuildingStageListObject : VerticalSlideContent
    {
        [SerializeField] private RawImage m_stageImage;

        [SerializeField] private Image m_effectImage;

        [SerializeField] private CanvasGroup m_effectGroup;

        [SerializeField] private BuildingGauge m_gauge;

        [SerializeField] private EnergyNumbers m_energys;

        [SerializeField] private PopupCanvas m_popupCanvas;

        [SerializeField] private BuildingTextureManager m_textureManager;

        [SerializeField] private BuildingRemainingTime m_remainingTime;

        [SerializeField] private Button.ButtonClickedEvent m_sceneCloseEvent;

        [SerializeField] private BuildingStageIcon m_icon;

        /// <summary>
        /// Null until Setup gets a non-null param; ClickAction and UpdateTexture return early while
        /// it is null.
        /// </summary>
        private BuildingStageListData m_stageListData;

        public override void Setup(int index, UnityEngine.Events.UnityAction<int> action, object param)
        {
            base.Setup(index, action, param);

            scroll = -50f;

            // Tweens a value from 1 to 0 and back each second, without end, calling FadeUpdate
            // with each value. It starts before the param check, so an entry without data also
            // runs it, and OnDelete stops it.
            var hash = new Hashtable();

            hash.Add("from", 1.0f);
            hash.Add("to", 0.0f);
            hash.Add("loopType", iTween.LoopType.pingPong);
            hash.Add("time", 1.0f);
            hash.Add("onupdate", "FadeUpdate");

            iTween.ValueTo(gameObject, hash);

            if (param == null)
            {
                return;
            }

            m_stageListData = param as BuildingStageListData;
            m_icon.SetData(m_stageListData);

            UpdateTexture();

            m_gauge.SetPoint(m_stageListData.accumPoint, m_stageListData.maxPoint, m_stageListData.nextOpenBorderPoint);

            // If the menu has no stage data for this id, setup ends here and no energy cost is
            // drawn, while the icon, texture and gauge are already set.
            var stage = MenuScene.m_instance.GetStageData(m_stageListData.data.stage_id);
            if (stage == null)
            {
                return;
            }

            m_energys.MakeNumber(0, stage.en);
        }

        /// <summary>
        /// Receives each tweened value, but applies the alpha only while the effect image is
        /// active, which SelectAction turns on and UnselectAction turns off.
        /// </summary>
        private void FadeUpdate(float alpha)
        {
            if (!m_effectImage.gameObject.activeSelf)
            {
                return;
            }

            m_effectGroup.alpha = alpha;
        }

        public override void SelectAction(bool isSkip = false)
        {
            base.SelectAction(isSkip);

            m_effectImage.gameObject.SetActive(true);
        }

        public override void UnselectAction(bool isSkip = false)
        {
            base.UnselectAction(isSkip);

            m_effectImage.gameObject.SetActive(false);
        }

        private void PlaySE()
        {
            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
        }

        public override void ClickAction()
        {
            if (m_stageListData == null)
            {
                return;
            }

            PlaySE();

            // Checks run in order: a locked stage shows how many points are missing, then a stage
            // whose time is up shows a notice whose OK also closes the scene. Only an open,
            // in-time stage goes on to the quest.
            if (!m_stageListData.isOpen)
            {
                var text = "以下の条件を満たすと、ステージが開放されます\n\n";
                text += "<color=yellow>「STAGE" + m_stageListData.stageNo + "」を開放まであと[" + m_stageListData.missingPoint + "]ポイント</color>";

                PopupCanvas.Callback callback = delegate
                {
                    m_popupCanvas.Disappear();
                    PlaySE();
                };

                m_popupCanvas.Init(text, callback, null, GetOpenConditionSprite());

                return;
            }
            else if (m_remainingTime.IsClosed())
            {
                var text = "<color=yellow>時間切れのため、出撃できません。\n\n拠点TOPに戻ります。</color>\n\n";

                PopupCanvas.Callback callback = delegate
                {
                    m_popupCanvas.Disappear();
                    m_sceneCloseEvent.Invoke();
                    PlaySE();
                };

                m_popupCanvas.Init(text, callback, null, null);

                return;
            }

            var stageInfo = MenuScene.m_instance.GetStageData(m_stageListData.data.stage_id);
            if (stageInfo == null)
            {
                return;
            }

            // 拠点ミッションイベントID代入
            stageInfo.related_event_id = GMenu_MainMenu.eventInfo.buildingEventId;

            // The move to the quest is added to the inherited callback instead of being run here;
            // OnDelete sets that callback to null, so deleting the entry first drops the pending
            // move.
            callback += delegate
            {
                SceneMove(stageInfo);
            };

            sceneFinishEvent.Invoke();
        }

        /// <summary>
        /// Skips the lock and time checks and their popups, and moves to the quest at once.
        /// </summary>
        public override void ForceClickAction()
        {
            var stageInfo = MenuScene.m_instance.GetStageData(m_stageListData.data.stage_id);
            if (stageInfo == null)
            {
                return;
            }

            // 拠点ミッションイベントID代入
            stageInfo.related_event_id = GMenu_MainMenu.eventInfo.buildingEventId;

            SceneMove(stageInfo);
        }

        private void SceneMove(PrilaLio.GameConnectProt.stage_info_base_param stageInfo)
        {
            // Snapshot taken before the quest starts; IsPointReached compares it with later data.
            LocalSaveData.buildingStageNo = m_stageListData.stageNo;
            LocalSaveData.buildingNowPoint = m_stageListData.accumPoint;

            // Only bonus stages pass a timer; normal quests pass null.
            var timer = m_stageListData.IsNormalQuest() ? null : m_remainingTime.GetTime();

            MenuScene.m_instance.addSubScene(new QuestDetailsScene(stageInfo, m_stageListData.isClear, 0, false, m_stageListData.pointSlayers, timer));
        }

        public override void OnDelete()
        {
            base.OnDelete();

            iTween.Stop(gameObject);

            callback = null;
        }

        private void OnEnable()
        {
            UpdateTexture();
        }

        private void UpdateTexture()
        {
            if (m_stageListData == null)
            {
                return;
            }

            m_textureManager.SetSprite(BuildingTextureManager.TextureKind.Effect, m_effectImage);

            // Bonus stages show their own texture and the remaining time instead of the gauge.
            // Normal stages hide the time, and show the gauge only when open, using the locked
            // texture otherwise.
            if (!m_stageListData.IsNormalQuest())
            {
                m_stageImage.texture = m_textureManager.GetTexture(BuildingTextureManager.TextureKind.BonusStage, m_stageListData.stageNo);

                m_gauge.gameObject.SetActive(false);
                m_remainingTime.gameObject.SetActive(true);

                m_remainingTime.SetTime(m_stageListData.data.time);
            }
            else
            {
                m_remainingTime.gameObject.SetActive(false);

                if (!m_stageListData.isOpen)
                {
                    m_stageImage.texture = m_textureManager.GetTexture(BuildingTextureManager.TextureKind.StageUnlock, m_stageListData.stageNo);

                    m_gauge.gameObject.SetActive(false);
                }
                else
                {
                    m_stageImage.texture = m_textureManager.GetTexture(BuildingTextureManager.TextureKind.Stage, m_stageListData.stageNo);

                    m_gauge.gameObject.SetActive(true);
                }
            }

            m_icon.UpdateTexture();
        }

        public bool IsBorderPointReached()
        {
            return IsPointReached(m_stageListData.nextOpenBorderPoint);
        }

        public bool IsMaxPointReached()
        {
            return IsPointReached(m_stageListData.maxPoint);
        }

        /// <summary>
        /// True only when the snapshot belongs to this stage, the saved points were below the
        /// border, and the current points are at or above it. For example, saved 80, border 100 and
        /// now 120 gives true, while now 90 or saved 100 gives false.
        /// </summary>
        private bool IsPointReached(long borderPoint)
        {
            return
                LocalSaveData.buildingStageNo == m_stageListData.stageNo &&
                LocalSaveData.buildingNowPoint < borderPoint &&
                !(m_stageListData.accumPoint < borderPoint);
        }
    }
}
