/*
 * Drives the quest start screen. Start queues a ticket request and a user info load on
 * NetworkManager_V3, and Update refreshes the EN, GP and team displays once the user info callback
 * has set responseFlg and no network threads remain. UpdateText and OnClickUpdateForce check teams
 * A, B and C through ForceUpdate, which shows each team's ace images and NG panel. If all three
 * teams are NG, the submit button is swapped for the edit button. The three ace toggles choose the
 * leader team, which is stored in m_force_leader and saved locally.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using PrilaLio.GameConnect;

public class QuestStartManager_V3 : MonoBehaviour
{
    [SerializeField]
    private SceneMoveManager_V3 sceneMoveManager;
    [SerializeField]
    private Text nowEN, nowGP;
    [SerializeField]
    private GameObject submitButton;
    [SerializeField]
    private GameObject editButton;
    [SerializeField]
    private EditSceneManager_V3 editManager_V3;
    [SerializeField]
    private EditPanelPopup_V3 editPanel_V3;
    [SerializeField]
    private Sprite SubMemberImage;
    [SerializeField]
    private Sprite LeaderImage;
    [SerializeField]
    private InformationPanel_V3 informationPanel;

    [SerializeField]
    private List<RawImage> AceUnitImages = new List<RawImage>();
    [SerializeField]
    private List<RawImage> AceCharImages = new List<RawImage>();
    [SerializeField]
    private List<GameObject> NGPanel = new List<GameObject>();
    [SerializeField]
    private List<Toggle> AceToggle = new List<Toggle>();
    [SerializeField]
    private List<Image> AcePanelImage = new List<Image>();

    /// <summary>
    /// Set by the user info success callback and cleared in Update after one refresh, so each
    /// successful load refreshes the screen once.
    /// </summary>
    bool responseFlg = false;


    // Use this for initialization
    void Start()
    {
        Debug.Log("UserID : " + LocalSaveData.getUserID());

        if (NetworkManager_V3.Instance != null)
        {
            // The ticket thread is queued before the user info thread, and StartConnet is called
            // only after both are in the list.
            NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));

            NetworkManager_V3.Instance.networkThreadObjectList.Add(createLoadUserInfoThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));

            NetworkManager_V3.Instance.StartConnet();
        }

        // The toggles are set from the saved leader before any response arrives; an index outside
        // 0 to 2 leaves all three off.
        AceToggleContollere(GlobalDatas_V3.m_userdata.m_force_leader);
    }

    // Update is called once per frame
    void Update()
    {
        // Waiting for an empty thread list means the refresh happens only after every queued
        // request, not just the user info one, has finished.
        if (responseFlg == true && NetworkManager_V3.Instance.networkThreadObjectList.Count == 0)
        {
            UpdateText();
            responseFlg = false;

            // チュートリアル中ならマスクを表示
            if (TutorialProcessController_V3.INSTANCE != null)
            {
                TutorialProcessController_V3.INSTANCE.ShowTutorialMask();
            }
        }

        // While the edit manager's questFlg is raised, this check repeats each frame until no
        // network threads remain and submitFlg is false. It then closes the edit panel and
        // refreshes the displays once.
        if (editManager_V3.questFlg == true)
        {
            if (NetworkManager_V3.Instance.networkThreadObjectList.Count == 0 && editManager_V3.submitFlg == false)
            {
                editPanel_V3.Disappear();
                editManager_V3.questFlg = false;
                UpdateText();
            }
        }
    }

    public void UpdateText()
    {
        // EN is floored before display: a LoaclPoint of 12.7 with a maximum of 30 shows "12/30".
        nowEN.text = Mathf.FloorToInt(GlobalDatas.m_userdata.LoaclPoint).ToString() + "/" + GlobalDatas.m_userdata.m_maxEN.ToString();
        nowGP.text = GlobalDatas.m_userdata.m_money.ToString();

        // The array is sized by FORCE_OFFSET.MAX, but only indices 0 to 2 are filled, so MAX must
        // be at least 3.
        bool[] NGCheck = new bool[(int)UserData_V3.FORCE_OFFSET.MAX];
        NGCheck[0] = ForceUpdate((int)UserData_V3.FORCE_OFFSET.A);
        NGCheck[1] = ForceUpdate((int)UserData_V3.FORCE_OFFSET.B);
        NGCheck[2] = ForceUpdate((int)UserData_V3.FORCE_OFFSET.C);

        // Submit is hidden only when every team is NG; one usable team keeps the submit button.
        if (NGCheck[0] && NGCheck[1] && NGCheck[2])
        {
            submitButton.SetActive(false);
            editButton.SetActive(true);
        }
        else
        {
            submitButton.SetActive(true);
            editButton.SetActive(false);
        }

        InfomationTextUpdate();
    }

    public bool ForceUpdate(int offset = 0)
    {
        //編成にセットされているユニットとキャラを突っ込む
        string unitNumber = GlobalDatas_V3.m_userdata.m_force[offset][7].UnitNumber;
        string charNumber = GlobalDatas_V3.m_userdata.m_force[offset][7].CharNumber;

        AceUnitData aceUnit = GlobalDatas_V3.m_userdata.searchItemIDAceUnitSaveData(unitNumber);
        AceCharData aceChar = GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData(charNumber);

        string unitPath, charPath;

        // 見つからなかった場合は非表示させる
        if (aceUnit != null)
        {
            AceUnitImages[offset].enabled = true;
            // The texture path is built from the record id: id 1203 gives TEXTURE_PATH +
            // "card/unit/msl_1203.png".
            unitPath = GameResourcesRoot.TEXTURE_PATH + "card/unit/msl_" + aceUnit.id + ".png";
            AceUnitImages[offset].texture = IResTextureManager.getTexture(unitPath);
        }
        else
            AceUnitImages[offset].enabled = false;

        if (aceChar != null)
        {
            AceCharImages[offset].enabled = true;
            charPath = GameResourcesRoot.TEXTURE_PATH + "card/chara/cl_" + aceChar.id + ".png";
            AceCharImages[offset].texture = IResTextureManager.getTexture(charPath);
        }
        else
            AceCharImages[offset].enabled = false;


        //編成グループがNGかどうかを見て表示するかしないか
        bool isNGFlg = editManager_V3.editGroupComponents[offset].isForceError() == 0 ? false : true;

        if (isNGFlg)
        {
            NGPanel[offset].SetActive(true);
            AceToggle[offset].interactable = false;
            // When the NG team is the toggled one, AceToggleCheck turns on the first of A, B and C
            // whose user data error state equals NG, or turns all three off if none does.
            if (AceToggle[offset].isOn == true)
                AceToggleCheck();
        }
        else
        {
            NGPanel[offset].SetActive(false);
            AceToggle[offset].interactable = true;
        }

        return isNGFlg;
    }

    public void AceToggleContollere(int index)
    {
        // Exactly one toggle, the one at index, ends up on. The loop is fixed at three, so the
        // toggle list needs at least three entries.
        for (int i = 0; i < 3; i++)
        {
            if (i == index)
                AceToggle[i].isOn = true;
            else
                AceToggle[i].isOn = false;
        }
    }

    public void AceToggleCheck()
    {
        if (GlobalDatas_V3.m_userdata.isForceError((int)UserData_V3.FORCE_OFFSET.A) == (int)UserData_V3.ERROR_STAT.NG)
        {
            AceToggle[(int)UserData_V3.FORCE_OFFSET.A].isOn = true;
        }
        else if (GlobalDatas_V3.m_userdata.isForceError((int)UserData_V3.FORCE_OFFSET.B) == (int)UserData_V3.ERROR_STAT.NG)
        {
            AceToggle[(int)UserData_V3.FORCE_OFFSET.B].isOn = true;
        }
        else if (GlobalDatas_V3.m_userdata.isForceError((int)UserData_V3.FORCE_OFFSET.C) == (int)UserData_V3.ERROR_STAT.NG)
        {
            AceToggle[(int)UserData_V3.FORCE_OFFSET.C].isOn = true;
        }
        else
        {
            AceToggle[(int)UserData_V3.FORCE_OFFSET.A].isOn = false;
            AceToggle[(int)UserData_V3.FORCE_OFFSET.B].isOn = false;
            AceToggle[(int)UserData_V3.FORCE_OFFSET.C].isOn = false;
        }
    }

    public void AceToggleOnClick(bool isOn)
    {
        // Every toggle change calls this, but only a change to on acts, so the turn-off event from
        // the previously selected toggle is ignored.
        if (isOn == true)
        {
            for (byte index = 0; index < 3; ++index)
            {
                if (AceToggle[index].isOn == true)
                {
                    // Each toggle found on becomes leader and saves the file, so if several are
                    // on, the last one in A, B, C order wins.
                    GlobalDatas_V3.m_userdata.m_force_leader = index;
                    AcePanelImage[index].sprite = LeaderImage;
                    LocalSaveData_V3.save_file();
                }
                else
                {
                    AcePanelImage[index].sprite = SubMemberImage;
                }
            }
        }
    }

    /// <summary>
    /// GET_USER_INFO を呼ぶオブジェクトを生成するメソッドです。
    /// </summary>
    /// <param name="dummy"></param>
    /// <returns></returns>
    public NetworkThreadObject createLoadUserInfoThread(bool dummy = true)
    {
        // The request carries the local user id. On success the response is cast and loaded into
        // the user data; the error callback does nothing.
        return new NetworkThreadObject(
            // load_user_infoは全部protを使っているので、sendQが汎用protであることは考慮しなくて良いと判断しました。
            () => { return new PrilaLio.GameConnectProt.load_user_info_Q() { user_id = LocalSaveData.getUserID() }; },
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall(
                (r) =>
                {
                    try
                    {
                        // A null response, a failed cast or a failed load leaves responseFlg
                        // false, so Update never refreshes from this load.
                        if (r == null)
                            return;

                        var res = (PrilaLio.GameConnectProt.load_user_info_R)r;

                        GlobalDatas.m_userdata.loadUserData(res);

                        responseFlg = true;
                    }
                    catch (Exception)
                    {
                    }
                }), SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(() => { return; }), //エラーコールバック
            false, 200, 0, false, "");
    }

    /// <summary>
    /// シーン遷ボタン
    /// </summary>
    public void OnClickSendScene(string sendScene)
    {
        MoveSceneTo(sendScene);
    }

    public void OnClickUpdateForce()
    {
        // Runs the same team check and button swap as UpdateText, but without touching the EN/GP
        // text or the information panel.
        bool[] NGCheck = new bool[(int)UserData_V3.FORCE_OFFSET.MAX];
        NGCheck[0] = ForceUpdate((int)UserData_V3.FORCE_OFFSET.A);
        NGCheck[1] = ForceUpdate((int)UserData_V3.FORCE_OFFSET.B);
        NGCheck[2] = ForceUpdate((int)UserData_V3.FORCE_OFFSET.C);

        if (NGCheck[0] && NGCheck[1] && NGCheck[2])
        {
            submitButton.SetActive(false);
            editButton.SetActive(true);
        }
        else
        {
            submitButton.SetActive(true);
            editButton.SetActive(false);
        }

    }

    public void InfomationTextUpdate()
    {
        informationPanel.SetText(informationPanel.QuestStartScene_Text);
    }

    /// <summary>
    /// 個別画面へ
    /// </summary>
    public void MoveSceneTo(string name)
    {
        // The scene load runs as the StartConnection callback, not immediately.
        ConnectCanvas_V3.Instance.StartConnection(() =>
        {
            Application.LoadLevel(name);
        });
    }
}
