/*
 * Runs the title screen's version choice. Buttons pick version 3 or version 2, or open the login,
 * sign-up or cache-clear panels; the version paths disable the choice buttons, swap the menu
 * sub-scene and hide the selection panel half a second later. ActiveVer3Title and
 * ActiveVersionButton each queue a network request once per instance: one reads the maintenance
 * mode into NetworkManager_V3 flags, and the other saves the tutorial-end flag locally. Static
 * fields hold the chosen mode and a pending jump to version 2, and a coroutine waits for
 * ActiveVer3Title before making that jump.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using static PrilaLio.GameConnectProt;
using PrilaLio.GameConnect;

public class TitleSceneManager_V3 : MonoBehaviour {

    public const string LOAD_LEVEL_NAME = "GGENE_BREAK";

    [SerializeField]
    private CacheClearPopupView_V3 cacheClearPopupView;

    [SerializeField]
    private GameObject versionSelectPanelObj;

    [SerializeField]
    private GameObject loginButtonObj;

    [SerializeField]
    private GameObject signUpButtonObj;

    [SerializeField]
    private GameObject versionButtonPanelObj;

    [SerializeField]
    private GameObject v3ButtonPanelObj;

    [SerializeField]
    private GameObject v2ButtonPanelObj;

    [SerializeField]
    private GameObject touchButtonPanelObj;

    [SerializeField]
    private GameObject tapToStartObj;

    [SerializeField]
    private Debug_V3 debug;

    [SerializeField]
    private Transform commonInformtaionPopupPanel;

    [SerializeField]
    private GameObject commonInformationPopup;

    [SerializeField]
    private GameObject commonErrorPopup;

    [SerializeField]
    private GameObject m_PopupPanel;

    [SerializeField]
    private GameObject m_PopupPrefab;

    public static bool Ver3GotoTitle;
    public static bool GoToVer2Home = false;

    [SerializeField]
    private GameObject Mask;

    /// <summary>
    /// Each flag lets its network check be queued only once per component instance; the first call
    /// clears it.
    /// </summary>
    private bool maintenanceCheckFlg = true;
    private bool tutrialEndCheck = true;

    public static int SelectedConnect_index;



    /// <summary>
    /// Static, so the mode chosen here outlives this scene; ActiveLoginAndSignUpButton(true) also
    /// resets it to false.
    /// </summary>
    public static bool Ver3Mode = true;

    public static string SelectHttp_base = string.Empty;

    /// <summary>
    /// ファイルの保存失敗したか
    /// </summary>
    private bool isErrorFlag = false;

    /// <summary>
    /// Set by ActiveVer3Title and cleared by Init; GoToVer2Cor polls it before jumping to version
    /// 2.
    /// </summary>
    private bool isSetup = false;

    void Start () {
        Init ();

        // Init has just cleared isSetup, so the coroutine waits until ActiveVer3Title has run.
        if (GoToVer2Home) {
            StartCoroutine (GoToVer2Cor ());
        }
    }

    IEnumerator GoToVer2Cor () {
        while (!isSetup) {
            yield return null;
        }
        GoToVer2Top ();
        // closeVer3Title hides the panel half a second after GoToVer2Top. Only then is the static
        // flag cleared, so ActiveVer3Title keeps returning early until the jump has finished.
        while (versionSelectPanelObj.activeInHierarchy) {
            yield return null;
        }
        GoToVer2Home = false;
    }

    public void GoToVer2Top () {

        versionButtonPanelObj.transform.FindChild ("Version3Button").GetComponent<Button>().enabled = false;
        versionButtonPanelObj.transform.FindChild ("Version2Button").GetComponent<Button>().enabled = false;
        touchButtonPanelObj.transform.FindChild ("Text").GetComponent<Button>().enabled = false;

        debug.SetDebugTextActive (false);
        ActiveLoginAndSignUpButton (false);

        Ver3Mode = false;

        MenuScene.m_instance.clearAddScene (new MenuScene.MenuSubScene[] { new InformationScene (MenuScene.m_instance, false) });

        StartCoroutine (closeVer3Title ());
    }

    public void Init () {
        // Button components are re-enabled because the version paths disable them; every panel
        // starts hidden until ActiveVer3Title or ActiveVersionButton shows one.
        isSetup = false;
        versionButtonPanelObj.transform.FindChild ("Version3Button").GetComponent<Button>().enabled = true;
        versionButtonPanelObj.transform.FindChild ("Version2Button").GetComponent<Button>().enabled = true;
        touchButtonPanelObj.transform.FindChild ("Text").GetComponent<Button>().enabled = true;

        cacheClearPopupView.gameObject.SetActive(false);
        loginButtonObj.SetActive(false);
        signUpButtonObj.SetActive(false);
        versionSelectPanelObj.SetActive(false);
        v3ButtonPanelObj.SetActive(false);
        v2ButtonPanelObj.SetActive(false);
        touchButtonPanelObj.SetActive(false);
    }

    /// <summary>
    /// VERSION3のタイトル画面にする
    /// </summary>
    public void ActiveVer3Title ( bool flag ) {

        isSetup = true;
        // These copy the flags as they stand now; the maintenance check started below writes only
        // to NetworkManager_V3, so this call does not copy its result.
        IResSceneManager.m_instance.isVer3Close = NetworkManager_V3.Instance.betaFlg;
        IResSceneManager.m_instance.isVer3Maintenance = NetworkManager_V3.Instance.maintenanceFlg;

        // While a jump to version 2 is pending, frame drawing is turned off and none of the title
        // panels are shown.
        if ( GoToVer2Home ) {
            IResSceneManager.frameDraw = false;
            return;
        }

        versionButtonPanelObj.transform.FindChild ("Version3Button").GetComponent<Button>().enabled = true;
        versionButtonPanelObj.transform.FindChild ("Version2Button").GetComponent<Button>().enabled = true;
        touchButtonPanelObj.transform.FindChild ("Text").GetComponent<Button>().enabled = true;

        // frameDraw is set to the opposite of flag, so it is off while the selection panel is
        // shown.
        if ( flag ) {
            IResSceneManager.frameDraw = false;
        } else {
            IResSceneManager.frameDraw = true;
        }
        versionSelectPanelObj.SetActive ( flag );
        debug.SetSkipButtonActive(false);
        debug.SetDebugTextActive (true);

        // Only the first call per instance queues the maintenance request before StartConnet.
        if (maintenanceCheckFlg) {
            maintenanceCheckFlg = false;
            // メンテナンスのチェック
            NetworkManager_V3.Instance.networkThreadObjectList.Add (createCheckMaintenanceThread (NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
            NetworkManager_V3.Instance.StartConnet ();
        }

        v3ButtonPanelObj.SetActive(false);
        v2ButtonPanelObj.SetActive(false);
        touchButtonPanelObj.SetActive(true);
    }



    /// <summary>
    /// メンテナンス状態の確認
    /// </summary>
    public NetworkThreadObject createCheckMaintenanceThread (bool dummy = true) {
        return new NetworkThreadObject (
            () => {
                var pro = new PrilaLio.GameConnectProt.v3_get_maintenance_Q ();
                return pro;
            },
            NetworkManager_V3.Instance.createSuccessCall ((PrilaLio.GameConnect.GssProtocolBase r) => {
                var valss = (PrilaLio.GameConnectProt.v3_get_maintenance_R)r;
                // Each known mode sets both flags: open clears both, maintenance sets only
                // maintenanceFlg, and beta_closed sets only betaFlg; any other value leaves them
                // unchanged.
                switch (valss.mode) {
                case "open":
                    NetworkManager_V3.Instance.maintenanceFlg = false;
                    NetworkManager_V3.Instance.betaFlg = false;
                    break;
                case "maintenance":
                    NetworkManager_V3.Instance.maintenanceFlg = true;
                    NetworkManager_V3.Instance.betaFlg = false;
                    break;
                case "beta_closed":
                    NetworkManager_V3.Instance.maintenanceFlg = false;
                    NetworkManager_V3.Instance.betaFlg = true;
                    break;
                }
            }),
            NetworkManager_V3.Instance.createErrorCall (() => {
                // エラー時にここに来る
            }), false
        );
    }



    /// <summary>
    /// チュートリアル終了フラグの確認
    /// </summary>
    public NetworkThreadObject createTutrialEndCheckThread (bool dummy = true) {
        return new NetworkThreadObject (
            () => {
                // すでにチュートリアルを終わっているので、リクエストを送信しない
                if (LocalSaveData.m_tutorialEnd == (int)Enum_tutorial_end_V3.End) {
                    return null;
                }

                // ユーザーIDが無い

                if (LocalSaveData.user_id == 0) {
                    return null;
                }
                var pro = new get_tutorial_end_Q ();
                pro.user_id = (int)GlobalDatas.m_userdata.m_userID;
                return pro;
            },
            NetworkManager_V3.Instance.createSuccessCall ((PrilaLio.GameConnect.GssProtocolBase r) => {
                if (r == null) {
                    return;
                }
                var get_tutorial_end_R = (get_tutorial_end_R)r;
                // Only the End value is written back and saved, so a server flag never turns a
                // local End off.
                if (get_tutorial_end_R.flag == (int)Enum_tutorial_end_V3.End) {
                    LocalSaveData.m_tutorialEnd = (int)Enum_tutorial_end_V3.End;
                    LocalSaveData.save_file ();
                }

            }), createErrorCall (() => {
                // エラー時にここに来る
            }), dummy
        );
    }


    public NetworkThreadObject.connectSuccess createSuccessCall (NetworkThreadObject.connectSuccess suc) {
        // Any response handled through this delegate clears the network queue and the ticket ID.
        return (r) => {
            NetworkManager_V3.Instance.networkThreadObjectList.Clear ();
            NetworkManager_V3.Instance.DeleteTicketID ();
        };
    }

    public NetworkThreadObject.connectError createErrorCall (NetworkManager_V3.addCallback add) {

        return (NetworkThreadObject.ErrorType type, string message, int number, string connect_string, NetworkThreadObject state) => {
            // メンテナンス画面へ移行する場合は専用のエラーを返す。
            if (number == 20002 || number == 20001) {

                if (state != null) {
                    state.error_code = number;
                }

                if (number == 20002) {
                    NetworkManager_V3.Instance.betaFlg = true;
                }

                string msg = string.Format ("{0}エラーコード[{1}] {2}", message, number, connect_string);

                string buttonText = null;
                // For a message "see <URL>here</URL>", i is 4 and j is 13, so Substring(4, 9) is
                // "<URL>here" and the replacements leave "here".
                int i = msg.IndexOf ("<URL>");
                int j = msg.IndexOf ("</URL>");
                if (i > -1 && j > -1) {
                    buttonText = msg.Substring (i, j - i).Replace ("<URL>", string.Empty).Replace ("</URL>", string.Empty);
                }
                msg = msg.Replace ("<URL>", string.Empty);

                NetworkManager_V3.Instance.maintenanceFlg = true;
                NetworkManager_V3.Instance.networkThreadObjectList.Clear ();
                NetworkManager_V3.Instance.DeleteTicketID ();


            } else {

                NetworkManager_V3.Instance.networkThreadObjectList.Clear ();
                NetworkManager_V3.Instance.DeleteTicketID ();
            }
        };
    }

    public void Version3Button () {

        int se = 4;
        IResSceneManager.m_soundManager.playSe ( GameParameter.createSePath( se ), 0 );
        // Version 3 opens only when the saved tutorial flag is End; otherwise an information popup
        // appears and the choice buttons stay enabled.
        if ( LocalSaveData.m_tutorialEnd == (int)Enum_tutorial_end_V3.End ) {
            versionButtonPanelObj.transform.FindChild ("Version3Button").GetComponent<Button>().enabled = false;
            versionButtonPanelObj.transform.FindChild ("Version2Button").GetComponent<Button>().enabled = false;

            debug.SetDebugTextActive (false);

            Ver3Mode = true;

            // 一部作業データでデバックが表示されたままになっていたため、切る
            if ( GameObject.Find("DebugCanvas") != null ) {
                GameObject.Find("DebugCanvas").SetActive(false);
            }

            ActiveLoginAndSignUpButton (false);
            MenuScene.m_instance.clearAddScene (new MenuScene.MenuSubScene[] { new InformationScene (MenuScene.m_instance, true) });
            StartCoroutine (closeVer3Title ());

            // セーブファイルロード
            LocalSaveData_V3.load_file ();
        } else {
            // チュートリアルをやっていない場合
            GameObject popup;
            popup = Instantiate (commonInformationPopup);
            // Local scale is reset after SetParent, which keeps world scale by default.
            popup.transform.SetParent (commonInformtaionPopupPanel);
            popup.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            popup.GetComponent<CommonPopup_V3>().Init ("オリジナルモードのチュートリアルが\n完了していない為、\nエースクロニクルが進行できません。");

            commonInformtaionPopupPanel.gameObject.SetActive (true);

        }


    }

    /// <summary>
    /// AppSceneからジャンプする
    /// </summary>
    public void GoToHomeScene_V3 () {
        SceneManager.LoadScene( "HomeScene_V3" );
    }

    public void Version2Button () {

        versionButtonPanelObj.transform.FindChild ("Version3Button").GetComponent<Button>().enabled = false;
        versionButtonPanelObj.transform.FindChild ("Version2Button").GetComponent<Button>().enabled = false;
        touchButtonPanelObj.transform.FindChild ("Text").GetComponent<Button>().enabled = false;

        int se = 4;
        IResSceneManager.m_soundManager.playSe ( GameParameter.createSePath( se ), 0 );
        debug.SetDebugTextActive (false);
        ActiveLoginAndSignUpButton (false);

        Ver3Mode = false;

        // Unlike the version 3 path, this one turns frame drawing on and skips the tutorial check.
        IResSceneManager.frameDraw = true;

        MenuScene.m_instance.clearAddScene (new MenuScene.MenuSubScene[] { new InformationScene (MenuScene.m_instance, true) });

        StartCoroutine (closeVer3Title ());
    }

    IEnumerator closeVer3Title () {

        yield return new WaitForSeconds (0.5f);
        versionSelectPanelObj.SetActive (false);

    }

    public void CacheClearButton() {

        if ( SoundManager_V3.Instance != null ) {
            SoundManager_V3.Instance.PlaySE( SoundManager_V3.Instance.Confirm_SE );
        }

        cacheClearPopupView.gameObject.SetActive(true);
        // Init runs on every opening, so a popup left on its information panel by an earlier clear
        // returns to the confirmation panel.
        cacheClearPopupView.Init();
    }

    public void RegsiterButton() {
        int se = 4;
        IResSceneManager.m_soundManager.playSe ( GameParameter.createSePath( se ), 0 );
        IResSceneManager.frameDraw = true;
        MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[] { new UserEntry(MenuScene.m_instance) });
        debug.SetDebugTextActive (false);

        // Login and sign-up add their sub-scene on top and hide the selection panel at once,
        // without the half-second delay.
        versionSelectPanelObj.SetActive(false);
    }

    public void LoginButton() {
        int se = 4;
        IResSceneManager.m_soundManager.playSe ( GameParameter.createSePath( se ), 0 );
        IResSceneManager.frameDraw = true;
        MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[] { new UserLogin(MenuScene.m_instance) });
        debug.SetDebugTextActive (false);

        versionSelectPanelObj.SetActive(false);
    }

    public void ActiveLoginAndSignUpButton (bool flag) {
        loginButtonObj.SetActive(flag);
        signUpButtonObj.SetActive(flag);
        // Showing the login buttons switches to version 2 mode; hiding them leaves Ver3Mode as it
        // was.
        if (flag) {
            Ver3Mode = false;
        }
    }

    public void ActiveVersionButton (bool flag) {

        // The tutorial check is queued only on the first call that shows the buttons; frame
        // drawing is turned off either way.
        if ( flag && tutrialEndCheck) {
            
            tutrialEndCheck = false;
            // チュートリアル終了フラグのチェック
            NetworkManager_V3.Instance.networkThreadObjectList.Add (createTutrialEndCheckThread (NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
            NetworkManager_V3.Instance.StartConnet ();

        }
        versionButtonPanelObj.SetActive(flag);
        IResSceneManager.frameDraw = false;
    }

    public void ActiveMissingSaveFilePopup() {

        versionButtonPanelObj.transform.FindChild ("Version3Button").GetComponent<Button>().enabled = false;
        versionButtonPanelObj.transform.FindChild ("Version2Button").GetComponent<Button>().enabled = false;
        touchButtonPanelObj.transform.FindChild ("Text").GetComponent<Button>().enabled = false;

        m_PopupPanel.SetActive ( true );

        GameObject popup = GameObject.Instantiate (commonErrorPopup);
        popup.transform.SetParent (m_PopupPanel.transform);
        popup.transform.localScale = Vector3.one;
        popup.transform.localPosition = new Vector3 (0, 0, 0);
        popup.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        popup.name = "SendCheckPopup";
        CommonErrorPopup_V3 popupCom = popup.GetComponent<CommonErrorPopup_V3> ();
        popupCom.Init ("空き容量が不足しています。\nファイルの保存が行えません。\n一度アプリを落とし\n空き容量を増やしてください。", null, null);

        // Once set, ApplicationQuit returns without showing its prompt for the rest of this
        // instance's life.
        isErrorFlag = true;

    }

    public void ApplicationQuit() {

        if (isErrorFlag) {
            return;
        }

        m_PopupPanel.SetActive ( true );

        GameObject popup = GameObject.Instantiate (m_PopupPrefab);
        popup.transform.SetParent (m_PopupPanel.transform);
        popup.transform.localScale = Vector3.one;
        popup.transform.localPosition = new Vector3 (0, 0, 0);
        popup.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        popup.name = "SendCheckPopup";
        CommonPopup_V3 popupCom = popup.GetComponent<CommonPopup_V3> ();
        // Both choices set AndroidEscapeKey_V3.controlFlg back to true; confirming also marks
        // IResSceneManager as quitting before Application.Quit, while cancelling closes the popup.
        popupCom.Init ("ゲームを終了しますか?", () => {
            AndroidEscapeKey_V3.controlFlg = true;
            IResSceneManager.isQuit = true;
            Application.Quit ();
        },
            () => {
            AndroidEscapeKey_V3.controlFlg = true;
            popupCom.Disappear ();
        }
        );

    }


}
