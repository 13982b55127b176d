/*
 * Runs the option screen. On start it queues a ticket request and a fetch of the server push
 * notification record, then fills OptionPanelManager_V3 from saved data. Network callbacks only
 * set GetPushRecordFlg or SendPushRecordFlg, and Update does the follow-up work: refreshing the
 * push toggle, or moving to the home scene. Submitting copies the panel state back into
 * LocalSaveData, saves it and sends the push record; the home scene loads only after that send
 * gets a response. The home button instead restores the saved volumes and leaves at once.
 */
using UnityEngine;
using static PrilaLio.GameConnectProt;

/// <summary>
/// オプションシーン管理クラス
/// </summary>
public class OptionSceneManager_V3 : MonoBehaviour
{
    /// <summary>
    /// シーン遷移管理クラス
    /// </summary>
    [SerializeField]
    private SceneMoveManager_V3 sceneMoveManager;

    /// <summary>
    /// オプション　パネルコンポーネント
    /// </summary>
    [SerializeField]
    private OptionPanelManager_V3 optionPanelComponent;

    /// <summary>
    /// プッシュ通知　パネルコンポーネント
    /// </summary>
    [SerializeField]
    private PushNoticePanelManager_V3 pushNoticePanelComponent;

    /// <summary>
    /// Shows a help text that InformationTextUpdate swaps between the normal option text and the
    /// push notice text.
    /// </summary>
    [SerializeField]
    private InformationPanel_V3 informationPanel;

    /// <summary>
    /// Working copy of the settings. Start overwrites every field from saved data except
    /// AllPuchSwitch, which keeps its default of true until PushResponseGet runs.
    /// </summary>
    public class OnOption
    {
        /// <summary>
        /// サウンドミュート
        /// </summary>
        public bool SoundMuteSwitch = false;

        /// <summary>
        /// BGMボリューム値
        /// </summary>
        public float BGMSoundValue = 50;

        /// <summary>
        /// SEボリューム値
        /// </summary>
        public float SESoundValue = 50;

        /// <summary>
        /// VOICEボリューム値
        /// </summary>
        public float VOICESoundValue = 50;
        
        /// <summary>
        /// イベントスキップ
        /// </summary>
        public bool EventSkipSwitch = true;

        /// <summary>
        /// バトルメニュースキップ
        /// </summary>
        public bool BattleMenuSwitch = true;

        /// <summary>
        /// 公式情報
        /// </summary>
        public bool NoticeSwitch = true;
       
        /// <summary>
        /// ハロガチャ告知
        /// </summary>
        public bool HaroSaleSwitch = true;

        /// <summary>
        /// SRガチャ告知
        /// </summary>
        public bool SRSaleSwitch = true;

        /// <summary>
        /// URガチャ告知
        /// </summary>
        public bool URSaleSwitch = true;

        /// <summary>
        /// LB限定ガチャ告知
        /// </summary>
        public bool LBSaleSwitch = true;

        /// <summary>
        /// プッシュ通知ON・OFF
        /// </summary>
        public bool AllPuchSwitch = true;
    }

    /// <summary>
    /// オプション設定
    /// </summary>
    public OnOption onOption = new OnOption();

    /// <summary>
    /// Set by the get-push-record success callback once the local push fields are updated; Update
    /// consumes it and calls PushResponseGet.
    /// </summary>
    private bool GetPushRecordFlg = false;
    /// <summary>
    /// Set by the send-push-record success callback on any non-null response; Update consumes it
    /// and moves to the home scene.
    /// </summary>
    private bool SendPushRecordFlg = false;

    /// <summary>
    /// 初期化処理
    /// </summary>
    void Start()
    {
        //----------------------------------------------------------
		// チケット取得
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));

        //----------------------------------------------------------
        // プッシュ通知設定取得
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createGetPushRecordThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));

        //----------------------------------------------------------
		// スタート通信
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
        /*------------------------------------------------------------
         * オプション初期値
         --------------------------------------------------------------*/
        Debug.Log("ミュート ロード : " + LocalSaveData.mute);
        onOption.SoundMuteSwitch = LocalSaveData.mute != 0 ? true : false;  // サウンドミュート
        // Saved volumes are multiplied by 100 for the sliders, so 0.35 becomes 35. OnClickSubmit
        // divides by 100 again on save.
        onOption.BGMSoundValue = LocalSaveData.bgm_volume * 100;            // BGM音量値
        onOption.SESoundValue = LocalSaveData.se_volume * 100;              // SE音量値
        onOption.VOICESoundValue = LocalSaveData.voice_volume * 100;        // VOICE音量値
        onOption.EventSkipSwitch = LocalSaveData.battleEventSkip;           // バトルイベントスキップ
        onOption.NoticeSwitch = LocalSaveData.Gcoliseum_Notice == 0 ? false : true; // 公式情報
        onOption.HaroSaleSwitch = LocalSaveData.m_sale_haro;                // ハロセール切り替え
        onOption.SRSaleSwitch = LocalSaveData.m_sale_sr;                    // SRセール切り替え
        onOption.URSaleSwitch = LocalSaveData.m_sale_ur;                    // URセール切り替え
        onOption.LBSaleSwitch = LocalSaveData.m_sale_limit_op;              // 限定ﾌﾟﾚﾐｱﾑLBガチャセール切り替え
        // This one setting comes from the user data in GlobalDatas_V3, not LocalSaveData, and
        // OnClickSubmit writes it back there.
        onOption.BattleMenuSwitch = GlobalDatas_V3.m_userdata.m_battle_menu != 0 ? true : false;    // バトルメニュースキップ切替

        // The mute call turns on soundToggleON when not muted and soundToggleOFF when muted, so
        // this pair is inverted relative to the other switches, where true selects ON.
        optionPanelComponent.OnToggleChange_SoundMute(onOption.SoundMuteSwitch); // サウンドミュート切替
        optionPanelComponent.OnValueChange_BGM(onOption.BGMSoundValue);     // BGM音量値  
        optionPanelComponent.OnValueChange_SE(onOption.SESoundValue);       // SE音量値
        optionPanelComponent.OnValueChange_VOICE(onOption.VOICESoundValue); // VOICE音量値
        optionPanelComponent.OnToggleChange_EventSkip(onOption.EventSkipSwitch);    // バトルイベントスキップ
        optionPanelComponent.OnToggleChange_Notice(onOption.NoticeSwitch);          // 公式情報
        optionPanelComponent.OnToggleChange_HaroSale(onOption.HaroSaleSwitch);      // ハロセール切り替え
        optionPanelComponent.OnToggleChange_SRSale(onOption.SRSaleSwitch);          // SRセール切り替え
        optionPanelComponent.OnToggleChange_URSale(onOption.URSaleSwitch);          // URセール切り替え
        optionPanelComponent.OnToggleChange_LBSale(onOption.LBSaleSwitch);          // 限定ﾌﾟﾚﾐｱﾑLBガチャセール切り替え
        optionPanelComponent.OnToggleChange_BattleMenu(onOption.BattleMenuSwitch);  // バトルメニュースキップ切替

        informationPanel.SetText( informationPanel.OptionScene_Text_Normal );
    }

    /// <summary>
    /// 更新処理
    /// </summary>
    void Update()
    {
        // The flag is only set in the network success callback. The UI update is deferred to this
        // frame loop, and the flag is cleared so it runs once per response.
        if (GetPushRecordFlg == true)
        {
            PushResponseGet();
            GetPushRecordFlg = false;
        }

		// Reached only after OnClickSubmit's send gets a non-null response, so the scene change
		// waits on that reply.
		if(SendPushRecordFlg == true){
			MoveSceneTo("HomeScene_V3");
			SendPushRecordFlg = false;
		}
    }

    /// <summary>
    /// 決定ボタン押下
    /// </summary>
    public void OnClickSubmit()
    {
        Debug.Log(optionPanelComponent.soundMuteSwitch);
        // The panel's booleans are stored as bytes, 1 for true and 0 for false, matching how Start
        // reads them back as nonzero.
        LocalSaveData.mute = (byte)(optionPanelComponent.soundMuteSwitch == false ? 0 : 1);   // サウンドミュート
        // Volumes are rounded to whole numbers and divided by 100; a slider value of 73.6 rounds
        // to 74 and is saved as 0.74.
        LocalSaveData.bgm_volume = (float)Mathf.Round(optionPanelComponent.bgmValue) / 100.0f;  // BGM音量
        LocalSaveData.se_volume = (float)Mathf.Round(optionPanelComponent.seValue) / 100.0f;    // SE音量
        LocalSaveData.voice_volume = (float)Mathf.Round(optionPanelComponent.voiceValue) / 100.0f;  // VOICE音量
        LocalSaveData.battleEventSkip = optionPanelComponent.eventSkipSwitch;           // バトルイベントスキップON/OFF
        LocalSaveData.Gcoliseum_Notice = (byte)(optionPanelComponent.noticeSwitch == false ? 0 : 1);    // 公式情報
        LocalSaveData.m_sale_haro   = optionPanelComponent.haroSaleSwitch;                  // ハロセールﾍﾟｰｼﾞ表示
        LocalSaveData.m_sale_sr     = optionPanelComponent.srSaleSwitch;                    // SRセールﾍﾟｰｼﾞ表示
        LocalSaveData.m_sale_ur     = optionPanelComponent.urSaleSwitch;                    // URセールﾍﾟｰｼﾞ表示
        LocalSaveData.m_sale_limit_op = optionPanelComponent.lbSaleSwitch;                  // 限定ﾌﾟﾚﾐｱﾑLBガチャセールﾍﾟｰｼﾞ表示
        // The push switch comes from the push notice panel, and the send request built below reads
        // this saved value.
        LocalSaveData.m_push_all = (byte)(pushNoticePanelComponent.pushNoticeSwitch == false ? 0 : 1);  // プッシュ通知のスイッチ
        GlobalDatas_V3.m_userdata.m_battle_menu = (byte)(optionPanelComponent.battleMenuSwitch == false ? 0 : 1);  // バトルメニュー

		Debug.Log("ミュート セーブ : " + LocalSaveData.mute);
        // All saves run before the request is queued, so a failed send leaves the settings saved
        // while the screen stays put.
        LocalSaveData.save_file();
        PushSaveData.save();
		//----------------------------------------------------------
		// セーブデータ保存
		LocalSaveData_V3.save_file();
		//----------------------------------------------------------
		// ﾁｹｯﾄ取得
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP) );
		//----------------------------------------------------------
		// プッシュ通知設定データ送信
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createSendPushRecordThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        // The ticket request is queued ahead of the send, whose request body reads the ticket ID
        // from NetworkManager_V3.
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }

    /// <summary>
    /// Builds the network job that uploads the push settings. The request lambda reads
    /// LocalSaveData when it is invoked, so it sends what OnClickSubmit saved.
    /// </summary>
    public NetworkThreadObject createSendPushRecordThread(bool dummy = true)
    {
        return new NetworkThreadObject(
            //送信するデータの作成ﾒｿｯﾄﾞの登録 
            // Request
            () =>
            {
                return new send_push_record_Q
                {
                    user_id = LocalSaveData.getUserID(),

                    ticket_id = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID(),
                    push_all = LocalSaveData.m_push_all,
                    push_info = LocalSaveData.m_push_notice,
                    push_quest = LocalSaveData.m_push_quest,
                    push_status = LocalSaveData.m_push_en,
                    push_market = LocalSaveData.m_push_flea_market,
                    push_friend = LocalSaveData.m_push_friend,
                    push_shop = LocalSaveData.m_push_gasha_shop
                };
            },

            //正常にサーバーと通信でき、結果が返ってきた時に呼ばれる
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall(
            (PrilaLio.GameConnect.GssProtocolBase r) =>
            {

                // A null response ends here without setting the flag, so the screen stays on the
                // options.
                if (r == null)
                {
                    return;
                }

                var rq = (send_push_record_R)r;

                // No response fields are checked; any non-null response triggers the move to the
                // home scene in Update.
                SendPushRecordFlg = true;
            }),

            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(
            () =>
            {
                // On error the stored ticket ID is discarded and no flag is set, so the player
                // stays on the option screen.
                LocalSaveData.deleteTicketID();
            }),
            dummy
            );
    }

    /// <summary>
    /// プッシュ通知　通信：プッシュ通知設定取得
    /// </summary>
    /// <param name="dummy">通信を遮断する場合</param>
    /// <returns></returns>
    public NetworkThreadObject createGetPushRecordThread(bool dummy = true)
    {
        // Builds the job that fetches the push record. The request carries only the user ID.
        return new NetworkThreadObject(
            //送信するデータの作成ﾒｿｯﾄﾞの登録 
            // Request
            () =>
            {
                return new get_push_record_Q
                {
                    user_id = LocalSaveData.getUserID()
                };
            },

            //正常にサーバーと通信でき、結果が返ってきた時に呼ばれる
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall(
            (PrilaLio.GameConnect.GssProtocolBase r) =>
            {

                if (r == null)
                {
                    return;
                }
                //結果に問題がないかを確認
                var rq = (get_push_record_R)r;
                // Each early return leaves LocalSaveData and GetPushRecordFlg untouched, so the
                // push toggle keeps its current state.
                if (rq._error != PrilaLio.GameConnectError.SUCCESS)
                {
                    return;
                }
                if (rq.success == 0)
                {
                    return;
                }
                LocalSaveData.m_push_all = rq.push_all;
                LocalSaveData.m_push_notice = rq.push_info;
                LocalSaveData.m_push_quest = rq.push_quest;
                LocalSaveData.m_push_en = rq.push_status;
                LocalSaveData.m_push_flea_market = rq.push_market;
                LocalSaveData.m_push_friend = rq.push_friend;
                LocalSaveData.m_push_gasha_shop = rq.push_shop;
                LocalSaveData.m_push_isLoad = true;

                // The ticket ID is dropped after a successful fetch, and the flag lets Update
                // refresh the push toggle.
                LocalSaveData.deleteTicketID();
                GetPushRecordFlg = true;
            }),

            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(
            () =>
            {
                LocalSaveData.deleteTicketID();
            }),
            dummy
            );
    }

    public void PushResponseGet()
    {
        // m_push_all is a byte, and any nonzero value means enabled. The toggle call also sets the
        // push panel's initFlg, so no popup appears for this change.
        onOption.AllPuchSwitch = LocalSaveData.m_push_all == 0 ? false : true;
        pushNoticePanelComponent.OnToggleChange_PushNotice(onOption.AllPuchSwitch);
    }

    /// <summary>
    /// オプション画面　ホームボタン押下
    /// </summary>
    public void OnClickHome()
    {
        // Restores volumes from the saved values, not the panel, so slider changes previewed
        // through OnChangeVolume but never submitted are discarded.
        if (IResSceneManager.m_soundManager != null && LocalSaveData.mute == 0)
        {
            IResSceneManager.m_soundManager.BgmVolume = LocalSaveData.bgm_volume;
            IResSceneManager.m_soundManager.SeVolume = LocalSaveData.se_volume;
            IResSceneManager.m_soundManager.VoiceVolume = LocalSaveData.voice_volume;
        }
        else if (IResSceneManager.m_soundManager != null)
        {
            // When muted, the three volumes are zeroed. With no sound manager, nothing changes.
            IResSceneManager.m_soundManager.BgmVolume = 0;
            IResSceneManager.m_soundManager.SeVolume = 0;
            IResSceneManager.m_soundManager.VoiceVolume = 0;
        }
        MoveSceneTo("HomeScene_V3");
    }

    /// <summary>
    /// サウンド変更時にvolumeを変える
    /// </summary>
    public void OnChangeVolume()
    {
        // ﾍﾞｰｽｼｰﾝで登録されているｻｳﾝﾄﾞﾏﾈｰｼﾞｬｰの音量を設定する
        if (IResSceneManager.m_soundManager != null && !optionPanelComponent.soundMuteSwitch )
        {
            // Panel values are divided by 100 for the sound manager, so a slider at 50 becomes
            // 0.5. This previews changes without saving them, and mute forces zero below.
            IResSceneManager.m_soundManager.BgmVolume = optionPanelComponent.bgmValue / 100;
            IResSceneManager.m_soundManager.SeVolume = optionPanelComponent.seValue / 100;
            IResSceneManager.m_soundManager.VoiceVolume = optionPanelComponent.voiceValue / 100;
        }
        else if (IResSceneManager.m_soundManager != null)
        {
            IResSceneManager.m_soundManager.BgmVolume = 0;
            IResSceneManager.m_soundManager.SeVolume = 0;
            IResSceneManager.m_soundManager.VoiceVolume = 0;
        }
    }

    /// <summary>
    /// True shows the normal option help text and false the push notice text.
    /// </summary>
    public void InformationTextUpdate( bool optionActive )
    {
        if (optionActive)
        {
            informationPanel.SetText(informationPanel.OptionScene_Text_Normal);
        }
        else
        {
            informationPanel.SetText(informationPanel.OptionScene_Text_Push);
        }
    }

    /// <summary>
    /// シーン遷移管理クラスにシーン名を渡す
    /// </summary>
    /// <param name="name">シーン名</param>
    public void MoveSceneTo(string name)
    {
        // The scene load runs as the callback of ConnectCanvas_V3.StartConnection rather than
        // immediately.
        SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.StartConnection(() => {
            Application.LoadLevel(name);
        });
    }
}
