/*
 * Drives one selectable stage row in a vertical list. Setup takes a StageListData, picks textures
 * and icons, fills the player and energy counters and starts a looping fade for the selection
 * effect. Selecting shows that effect. Clicking a closed stage opens an unlock-conditions popup;
 * clicking an open one queues a quest-details subscene and raises the finish event.
 */
using System.Text;
using PrilaLio;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class StageListObject : VerticalSlideContent
{
    [SerializeField]
    private RawImage StageImage;
    [SerializeField]
    private Image Effect;
    [SerializeField]
    private Image[] Icon;
    [SerializeField]
    private PlayerNumbers Players;
    [SerializeField]
    private EnergyNumbers Energys;
    [SerializeField]
    private PopupCanvas m_popupCanvas;
    [SerializeField]
    private ProgressiveTextureManager TextureManager;

    private enum ICON
    {
        NEW,
        CLEAR
    }

    /// <summary>
    /// Null until Setup receives a non-null param. UpdateTexture and ClickAction return early while
    /// it is null.
    /// </summary>
    private StageListData stageListData;

    public override void Setup(int index, UnityEngine.Events.UnityAction<int> action, object param)
    {
        base.Setup(index, action, param);

        // Replaces the base slide distance of -100, so a selected row shifts only 50 units.
        scroll = -50f;
        // Loops alpha from 1 to 0 and back each second, calling FadeUpdate by name for as long as
        // the tween runs.
        iTween.ValueTo(gameObject,
            iTween.Hash("from", 1.0f, "to", 0.0f, "loopType", iTween.LoopType.pingPong, "time", 1.0f, "onupdate", "FadeUpdate"));

        if (param != null)
        {
            stageListData = param as StageListData;
            UpdateTexture();

            // A closed stage shows neither icon. An open one shows NEW until it is cleared, then
            // CLEAR.
            if (!stageListData.isOpen)
            {
                Icon[(int)ICON.NEW].gameObject.SetActive(false);
                Icon[(int)ICON.CLEAR].gameObject.SetActive(false);
            }
            else
            {
                Icon[(int)ICON.NEW].gameObject.SetActive(!stageListData.isClear);
                Icon[(int)ICON.CLEAR].gameObject.SetActive(stageListData.isClear);
            }
        }

        // Non-final stages show progress capped at the border, so 12 clears with border 10 shows
        // 10 of 10. The final stage shows only the clear count.
        if (!stageListData.isFinalStage)
            Players.MakeNumber(Mathf.Min(stageListData.data.clear_num, stageListData.data.border_num), stageListData.data.border_num);
        else
            Players.MakeOnlyNowNumber(stageListData.data.clear_num);

        GameConnectProt.stage_info_base_param stageData = MenuScene.m_instance.GetStageData(stageListData.data.stage_id);
        // Without stage data the energy counter is left untouched.
        if (stageData == null) return;
        Energys.MakeNumber(0, stageData.en);
    }

    private void FadeUpdate(float alpha)
    {
        // The effect is active only while the row is selected, so alpha updates are skipped
        // otherwise.
        if (!Effect.gameObject.activeSelf) return;

        Effect.GetComponent<CanvasGroup>().alpha = alpha;
    }

    public override void SelectAction(bool isSkip = false)
    {
        base.SelectAction(isSkip);
        Effect.gameObject.SetActive(true);
    }

    public override void UnselectAction(bool isSkip = false)
    {
        base.UnselectAction(isSkip);
        Effect.gameObject.SetActive(false);
    }

    private void PlaySE()
    {
        IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
    }

    public override void ClickAction()
    {
        if (stageListData == null)
        {
            return;
        }

        PlaySE();

        // The message lists only unmet conditions: the previous-stage line when isPrevClear is
        // false, and the count line when borderCount is positive.
        if (!stageListData.isOpen)
        {
            StringBuilder sb = new StringBuilder("以下の条件を満たすと、ステージが開放されます\n\n");

            if (!stageListData.isPrevClear)
            {
                sb.Append("<color=yellow>「STAGE" + id + "」をクリア</color>\n\n");
            }

            if (stageListData.borderCount > 0)
            {
                sb.Append("<color=yellow>「STAGE" + id + "」を後" + stageListData.borderCount + "人クリア</color>");
            }

            PopupCanvas.Callback cb = () =>
            {
                m_popupCanvas.Disappear();
                PlaySE();
            };

            m_popupCanvas.Init(sb.ToString(), cb, null, GetOpenConditionSprite());
            return;
        }

        GameConnectProt.stage_info_base_param stageInfo = MenuScene.m_instance.GetStageData(stageListData.data.stage_id);
        if (stageInfo == null) return;
        // Tags the stage with the current progressive event before it reaches the details scene.
        stageInfo.related_event_id = GMenu_MainMenu.eventInfo.progressiveEventId;

        // The details subscene is added only when SceneFinish later runs the stored callback.
        callback += () =>
        {
            MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[] { new QuestDetailsScene(MenuScene.m_instance, stageInfo, stageListData.isClear, stageListData.playerNum, false, false, 0, 0, null) });
        };

        sceneFinishEvent.Invoke();
    }

    public override void ForceClickAction()
    {
        // Opens the details scene at once, with no sound, stored callback or finish event, and
        // without checking isOpen.
        GameConnectProt.stage_info_base_param stageInfo = MenuScene.m_instance.GetStageData(stageListData.data.stage_id);
        if (stageInfo == null) return;
        stageInfo.related_event_id = GMenu_MainMenu.eventInfo.progressiveEventId;
        MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[] { new QuestDetailsScene(MenuScene.m_instance, stageInfo, stageListData.isClear, stageListData.playerNum, false, false, 0, 0, null) });
    }

    public override void OnDelete()
    {
        base.OnDelete();
        // Stops the fade tween on this object as well as the base MoveObj slide, and drops any
        // pending details callback.
        iTween.Stop(this.gameObject);
        callback = null;
    }

    void OnEnable()
    {
        // Reapplies textures when re-enabled. Before Setup has run, this does nothing.
        UpdateTexture();
    }

    private void UpdateTexture()
    {
        if (stageListData == null) return;

        TextureManager.SetSprite(ProgressiveTextureManager.TextureKind.Effect, Effect);

        if (!stageListData.isOpen)
        {
            // id is the zero-based row index, so row 0 loads the stage01 textures.
            StageImage.texture = TextureManager.GetTexture(ProgressiveTextureManager.TextureKind.StageUnlock, id + 1);
            return;
        }

        StageImage.texture = TextureManager.GetTexture(ProgressiveTextureManager.TextureKind.Stage, id + 1);

        if (!stageListData.isClear)
        {
            TextureManager.SetSprite(ProgressiveTextureManager.TextureKind.New, Icon[(int)ICON.NEW]);
        }
        else
        {
            TextureManager.SetSprite(ProgressiveTextureManager.TextureKind.Clear, Icon[(int)ICON.CLEAR]);
        }
    }
}
