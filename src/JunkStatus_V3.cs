
/*
 * Drives the junk screen's detail panel, where a chosen unit or character card is spent for cores
 * through a timed task. An InitStatusPanel overload fills the panel either for a fresh pick (WAIT)
 * or for a task already running (DEVELOPMENT or COMPLETION). The click handlers queue requests on
 * NetworkManager_V3, and each chain ends in a callback that only sets checkResetFlg, checkCloseFlg
 * or isGPCheckFinished. Update then acts on that flag: it reloads the panel from
 * junkManager.task_Data, plays the result animation or opens the GP popup. The request objects in
 * the *_temp fields are filled partly by click handlers and partly by the thread factories at send
 * time, so they must be set up before StartConnet.
 */
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;



/// <summary>
/// Every inspector field must be assigned, and materialIcons needs at least six entries, because
/// the rate rows index slots 0 to 5.
/// </summary>
public class JunkStatus_V3 : MonoBehaviour
{

    /// <summary>
    /// Body of the junk start request. The card overloads of InitStatusPanel set user_item_id,
    /// createJunkThread adds user_id and ticket_id at send time, and createAceJunkThread copies
    /// user_item_id from here.
    /// </summary>
    private PrilaLio.GameConnectProt.v3_junk_Q junk_temp = new PrilaLio.GameConnectProt.v3_junk_Q();
    /// <summary>
    /// Body of the claim request. OnClickBulkCompleteButton or OnClickCompletion rebuilds its task
    /// ID list before each JunkCompleteConnect.
    /// </summary>
    private PrilaLio.GameConnectProt.v3_check_task_Q check_task_temp = new PrilaLio.GameConnectProt.v3_check_task_Q();
    /// <summary>
    /// Body of the item-based time shortcut. OnClickTimeCrunch fills item_id, task_id and
    /// required_time, and createJunkTimeShortcutThread adds user and ticket.
    /// </summary>
    private PrilaLio.GameConnectProt.v3_time_shortcut_Q time_shortcut_temp = new PrilaLio.GameConnectProt.v3_time_shortcut_Q();

    /// <summary>
    /// One hour in seconds. OnClickTimeCrunch subtracts it for the first shortcut item ID.
    /// </summary>
    private const int hourSecond = 3600;

    [SerializeField]
    private JunkSceneManager_V3 junkManager;
    [SerializeField]
    private JunkPlayAnimationController_V3 junkAnimation;
    [SerializeField]
    private JunkAnimationController_V3 junkAnimController;
    [SerializeField]
    private GameObject materialPrefab;
    [SerializeField]
    private GameObject DialogPopupPrefab;
    [SerializeField]
    private GameObject materialPanel;
    [SerializeField]
    private GameObject rewardPanel;
    [SerializeField]
    private Transform popupPanel;
    [SerializeField]
    private GameObject materialListBasePanel;
    [SerializeField]
    private GameObject developmentBeforePanel;
    [SerializeField]
    private GameObject developmentAfterPanel;
    [SerializeField]
    private GameObject developmentCompletionPanel;
    [SerializeField]
    private RawImage cardImage;
    [SerializeField]
    private Transform[] materialIcons;
    [SerializeField]
    private GameObject needCapitalErrorText;
    [SerializeField]
    private Text nameText;
    [SerializeField]
    private Text needCapitalText;
    [SerializeField]
    private Text acquisitionCoreText;
    [SerializeField]
    private Text possessionCapitalText;
    [SerializeField]
    private DevelopTimeLimit_V3 developmentTimeText;
    [SerializeField]
    private Button developButton;
    [SerializeField]
    private Sprite junkImage;
    [SerializeField]
    private Sprite dismissalImage;
    [SerializeField]
    private GameObject developButtonGrayPanel;
    [SerializeField]
    private GameObject textPopup;
    [SerializeField]
    private InformationPanel_V3 information;
    /// <summary>
    /// Task now on screen. The task overload of InitStatusPanel and IsNextAnimation set it, and the
    /// shortcut and completion requests read its task_id.
    /// </summary>
    private PrilaLio.GameConnectProt.v3_task_data task_data;
    /// <summary>
    /// CAPITAL cost of the selected card. It is compared with the user's CAPITAL to show the
    /// shortage error, and OnClickJunkButton uses it for the before and after text.
    /// </summary>
    private int capital;
    /// <summary>
    /// Duration shown on a fresh selection, taken from the rarity's complete_time_sec.
    /// </summary>
    private int create_time_sec;
    private System.TimeSpan timer;
    /// <summary>
    /// Seconds parsed from the task's end_time. Update subtracts LocalTimeManager_V3.localTime from
    /// it each frame.
    /// </summary>
    private int waitTime;
    /// <summary>
    /// Remaining seconds from the latest DEVELOPMENT frame of Update. OnClickTimeCrunch uses it as
    /// the base for required_time.
    /// </summary>
    private int newWaitTime;
    /// <summary>
    /// Set by the ResetStatusPanel callback and cleared by Update before it reloads, so each
    /// callback causes one reload.
    /// </summary>
    private bool checkResetFlg = false;
    /// <summary>
    /// Set by CloseStatusPanel and by IsNextAnimation for every reward after the first, and
    /// consumed once by Update.
    /// </summary>
    private bool checkCloseFlg = false;

    private bool isGPCheckFinished = false;    //GPショートカットの必要なGPをチェック終わったかどうか
    [SerializeField]
    private GameObject commonPopupObj;          //GP消費するかどうか聞く確認ポップアップ
    private bool isGPShortcutFinished = false;  //GP消費ショートカットが終わったかどうか

    [SerializeField]
    private ArousalStatusPopup_V3 m_junkPopup;
    [SerializeField]
    private ArousalStatusPopup_V3 m_rewardPopup;
    [SerializeField]
    private JunkRewardPanelController_V3 m_rewardPanelController;

    /// <summary>
    /// Latest list for each key passed to CallBackDelegate; a repeated key replaces the earlier
    /// list.
    /// </summary>
    private Dictionary<string, List<string>> v2ItemKeyValueData = new Dictionary<string, List<string>>();
    /// <summary>
    /// Next position in m_rewards for IsNextAnimation. When it equals m_rewards.Count, every
    /// claimed reward has been shown.
    /// </summary>
    private int m_rewardIndex;
    /// <summary>
    /// Tasks claimed by the bulk button. OnClickCompletion sets it to null, and Update's close step
    /// checks that to show one task's rewards instead of the list.
    /// </summary>
    private List<v3_task_data> m_rewards = new List<v3_task_data>();

    /// <summary>
    /// ID string of the card on screen. Update's reset step parses it as a long, so it must hold
    /// digits by the time ResetStatusPanel fires.
    /// </summary>
    private string selectAppliID = string.Empty;
    /// <summary>
    /// Key into junkManager.task_Data. The task overload sets it, and a successful junk or ace junk
    /// request replaces it with the server's task_id.
    /// </summary>
    private string taskID = "0";
    /// <summary>
    /// Only DEVELOPMENT makes Update count down, and the countdown ending moves the state to
    /// COMPLETION.
    /// </summary>
    private JunkState state = JunkState.WAIT;
    private enum JunkState
    {
        WAIT = 1,
        DEVELOPMENT,
        COMPLETION
    }
    /// <summary>
    /// ジャンクの終了時刻を実機の時計にロカールプッシュ
    /// </summary>
    /// <param name="in_time">終了時刻</param>
    private void SetLocalPush(int in_time)
    {
        // プッシュ通知が許可されていない
        if (LocalSaveData.m_push_all == 0)
        {
            // Nothing is scheduled when the saved push setting is 0.
            return;
        }

        // 終了時刻を分割
        int hour = in_time / 10000;
        // in_time packs hours, minutes and seconds as HHMMSS. For example, 13045 gives 13045 /
        // 10000 = 1 hour, (13045 % 10000) / 100 = 30 minutes and 13045 % 100 = 45 seconds.
        int min = (in_time % 10000) / 100;
        int sec = in_time % 100;
        // プッシュ通知の種類
        // PushManager.cs enumでメッセージを確認してください
        int messageType = 2;

        // メッセージ
        string message = string.Empty;

        // 現在時刻
        System.DateTime dt = System.DateTime.Now;

        // 終了時刻
        TimeSpan ts = new TimeSpan(0, hour, min, sec);

        // 経過時刻
        dt += ts;

        // The span is added to the current device time, so in_time acts as a duration from now.
        // The text is chosen by matching messageType against PushManager.PushMessageType, and it
        // stays empty if no case matches.
        switch (messageType)
        {
            case (int)PushManager.PushMessageType.TEST:
                message = "テスト1分後に通知してます。";
                break;
            case (int)PushManager.PushMessageType.MATERIAL_ENHANCEMENT:
                message = "(仮)再強化終了";
                break;
            case (int)PushManager.PushMessageType.TASK                :
                message = "ジャンクが終了しました！アプリを起動して確認してください！";
                break;
        }
        PushManager.pushLocal(message, dt);
    }

    void OnDisable()
    {
        junkManager.SelectSRarePanelActive(false);
    }


    /// <summary>
    /// Each frame this counts down the running task, then handles the three flags set by network
    /// callbacks. Each flag is cleared before its work, so the work runs once per callback.
    /// </summary>
    void Update()
    {
        ///起動中のカウントダウン
        if (state == JunkState.DEVELOPMENT)
        {
            // Remaining seconds are waitTime minus LocalTimeManager_V3.localTime. For example,
            // 5400 minus 600 leaves 4800, shown as 01:20:00. The text uses TimeSpan.Hours, which
            // only runs from 0 to 23.
            newWaitTime = (int)(waitTime - LocalTimeManager_V3.localTime);
            timer = TimeSpan.FromSeconds(waitTime - LocalTimeManager_V3.localTime);
            developmentTimeText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", timer.Hours, timer.Minutes, timer.Seconds);

            ///開発中終了
            if (newWaitTime <= 0)
            {
                // At zero or below, the text is pinned to zero and the completion panel replaces
                // the running one. The state change stops the countdown on later frames.
                developmentTimeText.text = "00:00:00";
                developmentAfterPanel.SetActive(false);
                developmentCompletionPanel.SetActive(true);
                state = JunkState.COMPLETION;
            }
        }

        ///時間短縮用フラグ
        if (checkResetFlg)
        {
            checkResetFlg = false;
            // Switches the list to the running-tasks tab before the panel is refilled.
            SingletonMonoBehaviour<PageListTab>.Instance.OnClickTab((int)PageListTab.TABTYPE.DURING);
            byte m_type = 0;
            int m_rare = 0;
            // The ID range picks the lookup table and type code. IDs of 4000000000 and up use
            // DataBaseAceChara with type 4, 3000000000 and up use DataBaseAceUnit with type 3,
            // 40000000 and up use DataBaseChara with type 2, and the rest use DataBaseUnit with
            // type 1. Ace entries index junkData at 10 plus the wake rank; for example, wake rank
            // 2 reads junkData[12].
            long tempID = long.Parse(selectAppliID);
            if (tempID >= 4000000000)
            {
                m_type = 4;
                m_rare = 10 + DataBaseAceChara.searchIDInfo(tempID).Wake_rank;
            }
            else if (tempID >= 3000000000)
            {
                m_type = 3;
                m_rare = 10 + DataBaseAceUnit.searchIDInfo(tempID).Wake_rank;
            }
            else if (tempID >= 40000000)
            {
                m_type = 2;
                m_rare = DataBaseChara.searchIDInfo(tempID).Rarity;
            }
            else
            {
                m_type = 1;
                m_rare = DataBaseUnit.searchIDInfo(tempID).Rarity;
            }
            // Refills the panel from the task stored under taskID, which the junk request's
            // success handler sets. It then schedules a push from that task's end_time; for
            // example, "013045" parses to 13045, which is 1:30:45 from now.
            InitStatusPanel(junkManager.task_Data[taskID], junkManager.junkData[m_rare], m_type);
            SetLocalPush(int.Parse(junkManager.task_Data[taskID].end_time));
        }

        ///終了処理用フラグ
        if (checkCloseFlg)
        {
            checkCloseFlg = false;

            // Only the first material ID of the task is read here.
            var item_id = task_data.material_appli_item_id_array[0];
            byte type = (byte)(long.Parse(item_id) >= 40000000 ? 2 : 1);

            // Sums every gained item count. Animation 0 plays when the sum equals core_num at
            // junkManager.currentRarityNum, otherwise animation 1; for example, gains {3, 2}
            // against core_num 5 play animation 0.
            int core_sum = 0;
            foreach (var num in task_data.gaining_item_num_array)
            {
                core_sum += num;
            }

            if (junkManager.junkData[junkManager.currentRarityNum].core_num == core_sum)
            {
                junkAnimation.PlayAnimetion(0);
            }
            else
            {
                junkAnimation.PlayAnimetion(1);
            }

            // Swaps the junk popup for the reward popup before filling it.
            m_junkPopup.Close(false);
            m_rewardPopup.Appear();

            // m_rewards is null after OnClickCompletion, so only task_data's rewards are shown.
            // After a bulk claim, the whole claimed list is passed.
            if (m_rewards == null)
            {
                m_rewardPanelController.TaskRewardMaterials(task_data);
            }
            else
            {
                m_rewardPanelController.TaskRewardMaterials(m_rewards);
            }
        }

        //GP必要量チェック終わったら
        if (isGPCheckFinished)
        {
            // Detaches the animation loop callback before showing the popup, and clears the flag
            // so only one popup is made per check.
            junkAnimation.SetLoopCallback(null);
            isGPCheckFinished = false;

            popupPanel.gameObject.SetActive(true);
            // The popup offers the shortcut when needGP is at most m_money, showing money before
            // and after; for example, 500 held and 120 needed shows "500GP →380GP". Otherwise it
            // reports the shortfall and offers the shop.
            GameObject commonPopupInstance = Instantiate(commonPopupObj);
            // Local position and scale are reset after parenting, so the popup sits at the panel's
            // origin at unit scale.
            commonPopupInstance.transform.parent = popupPanel;
            commonPopupInstance.transform.localPosition = Vector3.zero;
            commonPopupInstance.transform.localScale = Vector3.one;

            //もし必要GP数が現在所持しているGP数以下なら
            if (GlobalDatas.m_userdata.needGP <= GlobalDatas.m_userdata.m_money)
            {
                //ボタンを押すとジャンクの時間待短縮が実行されるポップアップ
                commonPopupInstance.GetComponent<CommonPopup_V3>().Init(GlobalDatas.m_userdata.needGP + "GPを使って完了させますか？\n"
                    + ((string.Format("{0:D}GP →{1:D}GP", GlobalDatas.m_userdata.m_money, GlobalDatas.m_userdata.m_money - GlobalDatas.m_userdata.needGP))), OnClickGPShortcutOKButton, null);
            }
            //GPが足りないとき
            else
            {
                //GPショップへ誘導するポップアップ
                commonPopupInstance.GetComponent<CommonPopup_V3>().Init(GlobalDatas.m_userdata.needGP + "ＧＰ必要です。" +
                    "\nＧＰが不足しています。" +
                    "\nショップへ移動しますか？\n", HomeSceneTitleButton_V3.OnClickGotoVer2ShopJunk, null);
            }
        }
    }
    /// <summary>
    /// Prepares a fresh WAIT panel for a unit card. It records the ID, cost and duration, stores
    /// the card's item ID in junk_temp for a later junk request and loads the msl_ card texture. It
    /// then shows the before panel and six rate rows. The other three card overloads repeat these
    /// steps, differing only in item ID getter, texture folder, button sprite and icon type.
    /// </summary>
    public void InitStatusPanel(MSObject unitObj, JunkSceneManager_V3.JunkData junkData)
    {
        selectAppliID = unitObj.getID().ToString();
        capital = junkData.capital;
        create_time_sec = junkData.complete_time_sec;
        state = JunkState.WAIT;
        junk_temp.user_item_id = unitObj.getItemID();

        string mater = GameResourcesRoot.TEXTURE_PATH + "card/unit/msl_" + selectAppliID + ".png";
        var materTexture = IResTextureManager.getTexture(mater);
        cardImage.texture = materTexture;
        junkAnimController.CardTextureChange(materTexture);

        materialListBasePanel.SetActive(true);
        developmentBeforePanel.SetActive(true);
        developmentAfterPanel.SetActive(false);
        developmentCompletionPanel.SetActive(false);
        nameText.text = unitObj.getName();
        // A cost above the user's CAPITAL shows the error text and a red cost. OnClickJunkButton
        // checks that text's active state to refuse the request.
        if (capital > GlobalDatas.m_userdata.m_capital)
        {
            needCapitalErrorText.SetActive(true);
            needCapitalText.text = capital.ToString();
            needCapitalText.color = Color.red;
        }
        else
        {
            needCapitalErrorText.SetActive(false);
            needCapitalText.text = capital.ToString();
            needCapitalText.color = Color.white;
        }
        acquisitionCoreText.text = junkData.core_num.ToString();
        possessionCapitalText.text = GlobalDatas.m_userdata.m_capital.ToString();

        // SetTimeSecond returns its input, so this shows complete_time_sec as it is. A value of 0
        // or less shows 00:00:00.
        TimeSpan timeSpan = TimeSpan.FromSeconds(SetTimeSecond(create_time_sec));
        if (timeSpan.TotalSeconds <= 0)
        {
            developmentTimeText.text = "00:00:00";
        }
        else
        {
            developmentTimeText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
        }
        // The button is re-enabled and uncovered here, which undoes an earlier
        // CheckCallBack(false). The unit overloads use junkImage and the character overloads use
        // dismissalImage.
        developButton.GetComponent<Image>().sprite = junkImage;
        developButton.interactable = true;
        developButtonGrayPanel.SetActive(false);


        // Rate rows fill icon slots in reverse: l1 goes to slot 5 down to l5 in slot 1, and series
        // goes to slot 0. Type 1 makes every row show the MS icon.
        MaterialIconControll(1, junkData.l1_rate, 5);
        MaterialIconControll(1, junkData.l2_rate, 4);
        MaterialIconControll(1, junkData.l3_rate, 3);
        MaterialIconControll(1, junkData.l4_rate, 2);
        MaterialIconControll(1, junkData.l5_rate, 1);
        MaterialIconControll(1, junkData.series_rate, 0);
    }

    /// <summary>
    /// Character version of the fresh panel. It uses getSeverItemID and the cl_ texture, and passes
    /// type 2 so the rows show the character icon.
    /// </summary>
    public void InitStatusPanel(CharaObject charObj, JunkSceneManager_V3.JunkData junkData)
    {
        selectAppliID = charObj.getID().ToString();
        capital = junkData.capital;
        create_time_sec = junkData.complete_time_sec;
        state = JunkState.WAIT;
        junk_temp.user_item_id = charObj.getSeverItemID();

        string mater = GameResourcesRoot.TEXTURE_PATH + "card/chara/cl_" + selectAppliID + ".png";
        var materTexture = IResTextureManager.getTexture(mater);
        cardImage.texture = materTexture;
        junkAnimController.CardTextureChange(materTexture);

        materialListBasePanel.SetActive(true);
        developmentBeforePanel.SetActive(true);
        developmentAfterPanel.SetActive(false);
        developmentCompletionPanel.SetActive(false);
        nameText.text = charObj.getName();
        if (capital > GlobalDatas.m_userdata.m_capital)
        {
            needCapitalErrorText.SetActive(true);
            needCapitalText.text = capital.ToString();
            needCapitalText.color = Color.red;
        }
        else
        {
            needCapitalErrorText.SetActive(false);
            needCapitalText.text = capital.ToString();
            needCapitalText.color = Color.white;
        }
        acquisitionCoreText.text = junkData.core_num.ToString();
        possessionCapitalText.text = GlobalDatas.m_userdata.m_capital.ToString();

        TimeSpan timeSpan = TimeSpan.FromSeconds(SetTimeSecond(create_time_sec));
        if (timeSpan.TotalSeconds <= 0)
        {
            developmentTimeText.text = "00:00:00";
        }
        else
        {
            developmentTimeText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
        }
        developButton.GetComponent<Image>().sprite = dismissalImage;
        developButton.interactable = true;
        developButtonGrayPanel.SetActive(false);

        MaterialIconControll(2, junkData.l1_rate, 5);
        MaterialIconControll(2, junkData.l2_rate, 4);
        MaterialIconControll(2, junkData.l3_rate, 3);
        MaterialIconControll(2, junkData.l4_rate, 2);
        MaterialIconControll(2, junkData.l5_rate, 1);
        MaterialIconControll(2, junkData.series_rate, 0);
    }

    /// <summary>
    /// Ace unit version of the fresh panel. It follows the unit overload step for step, including
    /// type 1 for the icons.
    /// </summary>
    public void InitStatusPanel(AceMSObject unitObj, JunkSceneManager_V3.JunkData junkData)
    {
        selectAppliID = unitObj.getID().ToString();
        capital = junkData.capital;
        create_time_sec = junkData.complete_time_sec;
        state = JunkState.WAIT;
        junk_temp.user_item_id = unitObj.getItemID();

        string mater = GameResourcesRoot.TEXTURE_PATH + "card/unit/msl_" + selectAppliID + ".png";
        var materTexture = IResTextureManager.getTexture(mater);
        cardImage.texture = materTexture;
        junkAnimController.CardTextureChange(materTexture);

        materialListBasePanel.SetActive(true);
        developmentBeforePanel.SetActive(true);
        developmentAfterPanel.SetActive(false);
        developmentCompletionPanel.SetActive(false);
        nameText.text = unitObj.getName();
        if (capital > GlobalDatas.m_userdata.m_capital)
        {
            needCapitalErrorText.SetActive(true);
            needCapitalText.text = capital.ToString();
            needCapitalText.color = Color.red;
        }
        else
        {
            needCapitalErrorText.SetActive(false);
            needCapitalText.text = capital.ToString();
            needCapitalText.color = Color.white;
        }
        acquisitionCoreText.text = junkData.core_num.ToString();
        possessionCapitalText.text = GlobalDatas.m_userdata.m_capital.ToString();

        TimeSpan timeSpan = TimeSpan.FromSeconds(SetTimeSecond(create_time_sec));
        if (timeSpan.TotalSeconds <= 0)
        {
            developmentTimeText.text = "00:00:00";
        }
        else
        {
            developmentTimeText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
        }
        developButton.GetComponent<Image>().sprite = junkImage;
        developButton.interactable = true;
        developButtonGrayPanel.SetActive(false);

        MaterialIconControll(1, junkData.l1_rate, 5);
        MaterialIconControll(1, junkData.l2_rate, 4);
        MaterialIconControll(1, junkData.l3_rate, 3);
        MaterialIconControll(1, junkData.l4_rate, 2);
        MaterialIconControll(1, junkData.l5_rate, 1);
        MaterialIconControll(1, junkData.series_rate, 0);
    }

    /// <summary>
    /// Ace character version of the fresh panel. It follows the character overload step for step,
    /// including type 2 for the icons.
    /// </summary>
    public void InitStatusPanel(AceCharaObject charObj, JunkSceneManager_V3.JunkData junkData)
    {
        selectAppliID = charObj.getID().ToString();
        capital = junkData.capital;
        create_time_sec = junkData.complete_time_sec;
        state = JunkState.WAIT;
        junk_temp.user_item_id = charObj.getSeverItemID();

        string mater = GameResourcesRoot.TEXTURE_PATH + "card/chara/cl_" + selectAppliID + ".png";
        var materTexture = IResTextureManager.getTexture(mater);
        cardImage.texture = materTexture;
        junkAnimController.CardTextureChange(materTexture);

        materialListBasePanel.SetActive(true);
        developmentBeforePanel.SetActive(true);
        developmentAfterPanel.SetActive(false);
        developmentCompletionPanel.SetActive(false);
        nameText.text = charObj.getName();
        if (capital > GlobalDatas.m_userdata.m_capital)
        {
            needCapitalErrorText.SetActive(true);
            needCapitalText.text = capital.ToString();
            needCapitalText.color = Color.red;
        }
        else
        {
            needCapitalErrorText.SetActive(false);
            needCapitalText.text = capital.ToString();
            needCapitalText.color = Color.white;
        }
        acquisitionCoreText.text = junkData.core_num.ToString();
        possessionCapitalText.text = GlobalDatas.m_userdata.m_capital.ToString();

        TimeSpan timeSpan = TimeSpan.FromSeconds(SetTimeSecond(create_time_sec));
        if (timeSpan.TotalSeconds <= 0)
        {
            developmentTimeText.text = "00:00:00";
        }
        else
        {
            developmentTimeText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
        }
        developButton.GetComponent<Image>().sprite = dismissalImage;
        developButton.interactable = true;
        developButtonGrayPanel.SetActive(false);

        MaterialIconControll(2, junkData.l1_rate, 5);
        MaterialIconControll(2, junkData.l2_rate, 4);
        MaterialIconControll(2, junkData.l3_rate, 3);
        MaterialIconControll(2, junkData.l4_rate, 2);
        MaterialIconControll(2, junkData.l5_rate, 1);
        MaterialIconControll(2, junkData.series_rate, 0);
    }

    /// <summary>
    /// Shows a task that already exists instead of a selection. It hides the list and before
    /// panels, turns end_time into remaining seconds, and enters DEVELOPMENT if time is left or
    /// COMPLETION if not. type is the 1 to 4 code chosen in Update's reset step.
    /// </summary>
    public void InitStatusPanel(v3_task_data _task_data, JunkSceneManager_V3.JunkData junkData, byte type)
    {
        task_data = _task_data;
        string itemID = _task_data.material_appli_item_id_array[0];
        // Odd types (1 and 3) load the msl_ unit texture, and even types load the cl_ character
        // texture.
        byte count = (byte)(type % 2);
        string mater = GameResourcesRoot.TEXTURE_PATH + (count == 1 ? "card/unit/msl_" : "card/chara/cl_") + itemID + ".png";
        var materTexture = IResTextureManager.getTexture(mater);
        taskID = task_data.task_id;
        selectAppliID = itemID;
        cardImage.texture = materTexture;
        junkAnimController.CardTextureChange(materTexture);
        possessionCapitalText.text = GlobalDatas.m_userdata.m_capital.ToString();
        // Name lookup by type; any value other than 1, 2 or 3 falls through to the ace character
        // table.
        if (type == 1)
        {
            var msData = DataBaseUnit.searchIDInfo(long.Parse(_task_data.material_appli_item_id_array[0]));
            nameText.text = msData.m_name;
        }
        else if (type == 2)
        {
            var charaData = DataBaseChara.searchIDInfo(long.Parse(_task_data.material_appli_item_id_array[0]));
            nameText.text = charaData.name;
        }
        else if (type == 3)
        {
            var acemsData = DataBaseAceUnit.searchIDInfo(long.Parse(_task_data.material_appli_item_id_array[0]));
            nameText.text = acemsData.m_name;
        }
        else
        {
            var acecharaData = DataBaseAceChara.searchIDInfo(long.Parse(_task_data.material_appli_item_id_array[0]));
            nameText.text = acecharaData.m_name;
        }
        acquisitionCoreText.text = junkData.core_num.ToString();
        // end_time is read as HHMMSS; for example, "011500" gives 4500 seconds. Update later
        // subtracts LocalTimeManager_V3.localTime from this value.
        waitTime = SetEndTime(_task_data.end_time);
        TimeSpan timeSpan = TimeSpan.FromSeconds(waitTime);
        if (timeSpan.TotalSeconds <= 0)
        {
            developmentTimeText.text = "00:00:00";
        }
        else
        {
            developmentTimeText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
        }

        materialListBasePanel.SetActive(false);
        developmentBeforePanel.SetActive(false);
        // Exactly zero remaining counts as finished and goes straight to the completion panel.
        if (waitTime > 0)
        {
            developmentAfterPanel.SetActive(true);
            developmentCompletionPanel.SetActive(false);
            state = JunkState.DEVELOPMENT;
        }
        else
        {
            developmentAfterPanel.SetActive(false);
            developmentCompletionPanel.SetActive(true);
            state = JunkState.COMPLETION;
        }

        // type is the 1 to 4 code here, so 3 and 4 show the same icons as 1 and 2.
        MaterialIconControll(type, junkData.l1_rate, 5);
        MaterialIconControll(type, junkData.l2_rate, 4);
        MaterialIconControll(type, junkData.l3_rate, 3);
        MaterialIconControll(type, junkData.l4_rate, 2);
        MaterialIconControll(type, junkData.l5_rate, 1);
        MaterialIconControll(type, junkData.series_rate, 0);
    }

    /// <summary>
    /// Configures icon row num. A rate of 0 hides the row. Otherwise the row shows the unit or
    /// character icon by type parity and lights ceil(rate / 20) stars, capped at the number of star
    /// children. For example, rate 45 lights 3 stars and rate 100 lights 5. A negative rate shows
    /// the row with no stars.
    /// </summary>
    private void MaterialIconControll(int type, int rate, int num)
    {
        var materialPanel = materialIcons[num];

        if (rate == 0)
        {
            materialPanel.gameObject.SetActive(false);
        }
        else
        {
            materialPanel.gameObject.SetActive(true);
            //ジャンクレートアイコン必要個数計算

            ///MSアイコンはランク17-18にキャラアイコンはランク20-21に立っている
            type %= 2;
            // Maps odd types to 2 and even types to 1. So 1 and 3 turn on MSItemIcon, and 2 and 4
            // turn on CItemIcon.
            type += 1;
            materialPanel.FindChild("MSItemIcon").gameObject.SetActive(type == 2 ? true : false);
            materialPanel.FindChild("CItemIcon").gameObject.SetActive((type == 1) ? true : false);
            var starPanel = materialPanel.FindChild("StarGridPanel");

            int num_star = Mathf.CeilToInt(rate / 20f);
            // Every star is hidden while the children are counted. A row reused with a lower rate
            // therefore keeps no stars from before.
            int count = 0;

            //全部星を消して0へ
            foreach (Transform item in starPanel)
            {
                item.gameObject.SetActive(false);
                count++;
            }

            for (int i = 0; i < num_star && i < count; i++)
            {
                starPanel.GetChild(i).gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Only sets a flag, and the reload happens in Update. This is queued as the last callback of
    /// the junk request, the item shortcut and the GP shortcut.
    /// </summary>
    public void ResetStatusPanel()
    {
        checkResetFlg = true;
    }
    /// <summary>
    /// Only sets a flag for Update's reward display. JunkCompleteConnect queues it after the claim
    /// request.
    /// </summary>
    public void CloseStatusPanel()
    {
        checkCloseFlg = true;
    }
    public v3_task_data GetTaskData()
    {
        return task_data;
    }
    /// <summary>
    /// Stores the list under its key and replaces any earlier list for the same key. Remove then
    /// Add gives the same result as assigning through the indexer.
    /// </summary>
    public void CallBackDelegate(KeyValuePair<string, List<string>> itemIDKeyValue)
    {
        if (!v2ItemKeyValueData.ContainsKey(itemIDKeyValue.Key))
        {
            v2ItemKeyValueData.Add(itemIDKeyValue.Key, itemIDKeyValue.Value);
        }
        else
        {
            v2ItemKeyValueData.Remove(itemIDKeyValue.Key);
            v2ItemKeyValueData.Add(itemIDKeyValue.Key, itemIDKeyValue.Value);
        }
    }

    /// <summary>
    /// A false result disables the junk button and shows its gray cover. A true result changes
    /// nothing, and the next InitStatusPanel re-enables the button.
    /// </summary>
    public void CheckCallBack(bool checkBool)
    {
        if (!checkBool)
        {
            developButton.interactable = false;
            developButtonGrayPanel.SetActive(true);
        }
    }
    /// <summary>
    /// Checks in order: enough CAPITAL (read from the error text InitStatusPanel set), then a free
    /// task slot, and only then the confirmation dialog. For example, cost 800 with 500 held
    /// reports 300 short, and 3 tasks with m_junk_num 3 reports 実行数 (3/3).
    /// </summary>
    public void OnClickJunkButton()
    {
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
        if (needCapitalErrorText.activeSelf)
        {
            int returnTemp = capital - GlobalDatas.m_userdata.m_capital;
            GameObject popup = Instantiate(textPopup);
            popup.transform.parent = popupPanel;
            popup.transform.localScale = Vector3.one;
            popup.GetComponent<RedTextPopup_V3>().Init("CAPITALが不足しています。", "不足CAPITAL (" + returnTemp + ")");
        }
        else if (junkManager.GetTaskCount() >= GlobalDatas_V3.m_userdata.m_junk_num)
        {
            int taskNum = junkManager.GetTaskCount();
            GameObject popup = Instantiate(textPopup);
            popup.transform.parent = popupPanel;
            popup.transform.localScale = Vector3.one;
            popup.GetComponent<RedTextPopup_V3>().Init("同時実行可能数が不足しています。", string.Format("実行数 ({0}/{1})", taskNum, GlobalDatas_V3.m_userdata.m_junk_num));
        }
        else
        {
            // On confirm, the dialog switches to the running panel and queues the ticket, the junk
            // request and the ResetStatusPanel callback, in that order. The junk request's builder
            // reads the ticket ID when it fills its body.
            var popup = Instantiate(DialogPopupPrefab);
            var dialog = popup.GetComponent<DevelopDialogPopup_V3>();
            popup.transform.parent = popupPanel;
            popup.transform.localScale = Vector3.one;
            string text = "選択した対象(MS/キャラクター)と\nCAPITALを消費し「コア」を獲得します。\n";
            text += "所持CAPITAL " + (GlobalDatas.m_userdata.m_capital).ToString() + " → " + (GlobalDatas.m_userdata.m_capital - capital).ToString();
            dialog.Init(text, () =>
            {

                junkManager.SelectSRarePanelActive(false);
                materialPanel.SetActive(false);
                developmentBeforePanel.SetActive(false);
                developmentAfterPanel.SetActive(true);
                SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.IntermediateConnect();
                var mg = SingletonMonoBehaviour<NetworkManager_V3>.Instance;
                mg.networkThreadObjectList.Add(mg.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
                //見習いの場合はMS
                if ((int)SingletonMonoBehaviour<PageListPageManager>.Instance.currentType == (int)PageListTab.TABTYPE.MS || SingletonMonoBehaviour<PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.CHARA)
                {
                    // The MS and CHARA tabs send the normal junk request. Any other tab sends the
                    // ace request, which also reads the tab to set item_type.
                    mg.networkThreadObjectList.Add(createJunkThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
                }
                //見習いじゃないならエースMS
                else
                {
                    mg.networkThreadObjectList.Add(createAceJunkThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
                }
                junkManager.JunkNetworkThread(true);
                mg.networkThreadObjectList.Add(mg.createCallBackThread(ResetStatusPanel));
                mg.StartConnet();
            }, () => { });
        }
    }
    /// <summary>
    /// Sends an item-based shortcut for the shown task. required_time is newWaitTime minus 3600,
    /// 7200 or 10800 seconds, depending on the item ID; for example, 5000 remaining with the second
    /// ID gives -2200, sent as is. An ID not listed leaves required_time from the previous call.
    /// </summary>
    public void OnClickTimeCrunch(string appliID)
    {
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
        time_shortcut_temp.item_id = appliID;
        time_shortcut_temp.task_id = task_data.task_id;
        switch (appliID)
        { case "12000000101":
                time_shortcut_temp.required_time = (newWaitTime - hourSecond).ToString(); break;
            case "12000000102":
                time_shortcut_temp.required_time = (newWaitTime - 7200).ToString(); break;
            case "12000000103":
                time_shortcut_temp.required_time = (newWaitTime - 10800).ToString(); break;
        }
        // Queues the ticket, the shortcut and the ResetStatusPanel callback, so the panel is
        // refilled from task_Data after the reply.
        SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.IntermediateConnect();
        var mg = SingletonMonoBehaviour<NetworkManager_V3>.Instance;
        mg.networkThreadObjectList.Add(mg.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        mg.networkThreadObjectList.Add(createJunkTimeShortcutThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        junkManager.JunkNetworkThread(true);
        mg.networkThreadObjectList.Add(mg.createCallBackThread(ResetStatusPanel));
        mg.StartConnet();

    }
    /// <summary>
    /// Loop callback of the result animation. It returns false once every claimed reward has been
    /// shown. Otherwise it loads the next task into task_data, updates the page rarity and card
    /// texture, and advances the index.
    /// </summary>
    private bool IsNextAnimation()
    {
        if (m_rewardIndex == m_rewards.Count) { return false; }

        // Turns this object and its parent on before the next card is shown.
        this.gameObject.SetActive(true);
        this.transform.parent.gameObject.SetActive(true);

        task_data = m_rewards[m_rewardIndex];
        long itemID = long.Parse(task_data.material_appli_item_id_array[0]);
        byte type = junkManager.GetType(itemID);
        // 現在読み込んでるページのレアリティを更新
        junkManager.UpdateRarity(itemID, type);

        // Bit 0 of type picks the folder: odd types use msl_ and even types use cl_.
        string mater = GameResourcesRoot.TEXTURE_PATH + ((type & 1) == 1 ? "card/unit/msl_" : "card/chara/cl_") + task_data.material_appli_item_id_array[0] + ".png";
        junkAnimController.CardTextureChange(IResTextureManager.getTexture(mater));

        // From the second reward on, this flags Update to show that reward. The first reward is
        // shown by the CloseStatusPanel callback after the claim request.
        if (m_rewardIndex > 0)
        {
            checkCloseFlg = true;
        }

        m_rewardIndex++;
        return true;
    }
    /// <summary>
    /// Claims every finished task at once. It keeps only the rewards IsJunkComplete accepts and
    /// returns early when there are none. It then builds the task ID list, shows the first card and
    /// registers IsNextAnimation as the loop callback before sending.
    /// </summary>
    public void OnClickBulkCompleteButton()
    {
        var rewardData = junkManager.GetAllRewardDatas();

        if(rewardData.Count == 0) { return; }

        Func<v3_task_data, bool> isJunkComplete = (v3_task_data _reward) =>
        {
            return junkManager.IsJunkComplete(_reward);
        };
        m_rewards = rewardData.Where(_reward => isJunkComplete(_reward)).ToList();

        if( m_rewards.Count == 0) { return; }

        if(SingletonMonoBehaviour<SoundManager_V3>.Instance != null)
        {
            SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
        }

        m_rewardIndex = 0;

        // Count and list are sized from m_rewards, with one task_id for each claimed task in the
        // same order.
        check_task_temp.task_id_num = (byte)m_rewards.Count;
        check_task_temp.make_task_id_list(m_rewards.Count);

        for (int i = 0; i < m_rewards.Count; i++)
        {
            check_task_temp.task_id_list[i] = m_rewards[i].task_id;
        }

        materialListBasePanel.SetActive(false);
        developmentBeforePanel.SetActive(false);
        developmentAfterPanel.SetActive(false);
        developmentCompletionPanel.SetActive(true);

        // This first call shows reward 0 without setting checkCloseFlg. Later calls come from the
        // animation loop.
        IsNextAnimation();
        junkAnimation.SetLoopCallback(IsNextAnimation);

        JunkCompleteConnect();
    }
    /// <summary>
    /// Claims only task_data. Setting m_rewards to null tells Update's close step to show this
    /// task's rewards, and the null loop callback stops any bulk stepping.
    /// </summary>
    public void OnClickCompletion()
    {
        junkAnimation.SetLoopCallback(null);
        m_rewards = null;

        if(SingletonMonoBehaviour<SoundManager_V3>.Instance != null)
        {
            SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
        }

        check_task_temp.task_id_num = 1;
        check_task_temp.make_task_id_list(1);
        check_task_temp.task_id_list[0] = task_data.task_id;
        JunkCompleteConnect();
    }

    /// <summary>
    /// Queues the ticket, the claim request and the CloseStatusPanel callback. check_task_temp must
    /// already hold the task IDs.
    /// </summary>
    private void JunkCompleteConnect()
    {
        SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.IntermediateConnect();
        var mg = SingletonMonoBehaviour<NetworkManager_V3>.Instance;
        mg.networkThreadObjectList.Add(mg.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        mg.networkThreadObjectList.Add(createJunkCheckTaskThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        junkManager.JunkNetworkThread(true);
        mg.networkThreadObjectList.Add(mg.createCallBackThread(CloseStatusPanel));
        mg.StartConnet();
    }


    /// <summary>
    /// ジャンク実行通信
    /// </summary>
    /// <param name="dummy">ダミー通信にするかどうか</param>
    /// <returns></returns>
    public NetworkThreadObject createJunkThread(bool dummy = true)
    {
        // The builder adds user and ticket at send time. On success, the new task_id goes into
        // taskID, which Update's reset step uses as the key into junkManager.task_Data.
        return new NetworkThreadObject(
            () =>
            {
                junk_temp.user_id = LocalSaveData.getUserID();
                junk_temp.ticket_id = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID();
                return junk_temp;
            },
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall(r =>
                {
                    v3_junk_R data = (v3_junk_R)r;
                    taskID = data.task_id;
                }),
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(() =>
                {
                }),
            dummy,
            (int)NoCacheSystem.Type.JUNK);
    }
    public NetworkThreadObject createAceJunkThread(bool dummy = true)
    {
        return new NetworkThreadObject(
            () =>
            {
                // Builds a new request on each send, reusing junk_temp.user_item_id. The ACEMS tab
                // sends the ace MS type, and any other tab sends the ace character type.
                v3_ace_junk_Q data_senser = new v3_ace_junk_Q();
                data_senser.user_id = LocalSaveData.getUserID();
                data_senser.ticket_id = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID();
                data_senser.user_item_id = junk_temp.user_item_id;
                if (SingletonMonoBehaviour<PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.ACEMS)
                {
                    data_senser.item_type = (int)HomeAceCardListPage_V3.ACETYPE.ACEMS;
                }
                else
                {
                    data_senser.item_type = (int)HomeAceCardListPage_V3.ACETYPE.ACECHARACTOR;
                }
                return data_senser;
            },
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall(r =>
            {
                v3_ace_junk_R data = (v3_ace_junk_R)r;
                // As with the normal request, the returned task_id becomes the key for Update's
                // reset step.
                taskID = data.task_id;
            }),
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(() =>
            {
            }),
            dummy,
            (int)NoCacheSystem.Type.JUNK);
    }

    public NetworkThreadObject createJunkCheckTaskThread(bool dummy = true)
    {
        return new NetworkThreadObject(
            () =>
            {

                // Adds user and ticket to the claim request that the completion handlers prepared.
                check_task_temp.user_id = LocalSaveData.getUserID();
                check_task_temp.ticket_id = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID();
                return check_task_temp;
            },
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall(r =>
            {
                v3_check_task_R data = (v3_check_task_R)r;
            }),
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(() =>
            {

            }),
            dummy,
            (int)NoCacheSystem.Type.JUNK);
    }

    public NetworkThreadObject createJunkTimeShortcutThread(bool dummy = true)
    {
        return new NetworkThreadObject(
            () =>
            {

                // Adds user and ticket to the shortcut request that OnClickTimeCrunch filled.
                time_shortcut_temp.user_id = LocalSaveData.getUserID();
                time_shortcut_temp.ticket_id = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID();
                return time_shortcut_temp;
            },
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall(r =>
            {
                v3_time_shortcut_R data = (v3_time_shortcut_R)r;

            }),
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(() =>
            {


            }),
            dummy,
            (int)NoCacheSystem.Type.JUNK);
    }

    /// <summary>
    /// Reads a six-digit HHMMSS string into seconds. For example, "123045" gives 12 × 3600 + 30 ×
    /// 60 + 45 = 45045. A string shorter than six characters or with non-digits makes Substring or
    /// int.Parse throw.
    /// </summary>
    private int SetEndTime(string end_time)
    {
        double waitTime = 0;

        waitTime += TimeSpan.FromHours(int.Parse(end_time.Substring(0, 2))).TotalSeconds;
        waitTime += TimeSpan.FromMinutes(int.Parse(end_time.Substring(2, 2))).TotalSeconds;
        waitTime += TimeSpan.FromSeconds(int.Parse(end_time.Substring(4, 2))).TotalSeconds;

        return (int)waitTime;
    }

    /// <summary>
    /// Returns its input unchanged.
    /// </summary>
    private int SetTimeSecond(int timeSeconds)
    {
        return timeSeconds;
    }

    public void UpdateInformation()
    {
        // Shows the confirm text, the same text as UpdateInformation(0).
        information.SetText(information.JunkScene_Confirm);
    }
    public void UpdateInformation(int state)
    {
        // 0 shows the confirm text, 1 proceeding and 2 completed. Any other value leaves the
        // information panel unchanged.
        switch (state)
        {
            case 0:
                information.SetText(information.JunkScene_Confirm);
                break;
            case 1:
                information.SetText(information.JunkScene_Proceeding);
                break;
            case 2:
                information.SetText(information.JunkScene_Completed);
                break;
        }
    }

    /// <summary>
    /// ジャンクの時間短縮開始ボタン
    /// </summary>
    public void OnClickTimeCrunchButton()
    {
        //ここでタッチコントロールを有効にする
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.isTouchControl = true;

        //通信用のチケットを取得
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));


        //ジャンクの時間短縮で必要になるGPの数を取得
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createCheckShortcutNeedGPThread(task_data.task_id, NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));


        //取得後にGPCheckFinishedを呼び、Updateで確認ポップアップを表示
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createCallBackThread(GPCheckFinished));


        // Queued in order: the ticket, the GP need query for task_data, then GPCheckFinished. That
        // last callback flags Update to open the confirmation popup.
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }

    /// <summary>
    /// 必要なGP数のチェックが終わったらフラグを立てる(コールバックなのでUpdateで拾いましょう)
    /// </summary>
    private void GPCheckFinished()
    {
        isGPCheckFinished = true;
    }

    /// <summary>
    /// GPを消費してジャンクの時間短縮をしますか？
    /// はいをおしたときのコールバック
    /// </summary>
    private void OnClickGPShortcutOKButton()
    {
        //いつも通り
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));

        // Uses the fresh ticket to send the GP shortcut for the task on screen.
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createShortcutGPThread(task_data.task_id, NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));

        //ジャンクの時間短縮が終わったらエンドタイムを書き換え、パネルを再描画する
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createCallBackThread(SetAfterGPShortcutWaitTime));
        // Runs after SetAfterGPShortcutWaitTime, so the reload reads end_time "000000". That gives
        // waitTime 0, so the completion panel opens, and SetLocalPush receives 0, so the push is
        // due immediately.
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createCallBackThread(ResetStatusPanel));


        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }

    /// <summary>
    /// GPで時間短縮したあとの終了時刻を設定
    /// </summary>
    void SetAfterGPShortcutWaitTime()
    {
        // Marks the task finished locally, since "000000" parses to 0 seconds in SetEndTime.
        junkManager.task_Data[taskID].end_time = "000000";
    }


}
