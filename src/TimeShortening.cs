/*
 * Runs the time-shortening flow for the current development task, using GP. A button click queues
 * network jobs that fetch tickets, check how much GP the shortcut needs for
 * devSceneManager.taskKey, and then call back. The callbacks only set flags, and Update reads
 * those flags on the next frame to open a popup or to restart the network. Confirming the popup
 * queues the GP shortcut request, followed by callbacks that close the status panel and set up the
 * reset.
 */
using System.Collections.Generic;
using UnityEngine;

public class TimeShortening : MonoBehaviour
{
    [SerializeField]
    DevelopStatus_V3 statusPanel;
    [SerializeField]
    GameObject ticketListPrefab;
    [SerializeField]
    GameObject ticketIconPrefab;
    ListIconData_V3 clickedIconData;
    bool isGPCheckFinished = false;
    [SerializeField]
    DevelopmentSceneManager_V3 devSceneManager;
    [SerializeField]
    Transform popupPanel;
    [SerializeField]
    GameObject commonPopupObj;
    bool resetFlag = false;
    List<string> m_TimeShortCatTicket = new List<string>()
    {
        "12000000101",
        "12000000102",
        "12000000103"
    };

    void Start()
    {

    }

    private void Update()
    {
        // The flag is cleared before the popup is built, so one finished check opens exactly one
        // popup.
        if (isGPCheckFinished)
        {
            isGPCheckFinished = false;
            popupPanel.gameObject.SetActive(true);
            GameObject newPopup = Instantiate(commonPopupObj);
            newPopup.transform.SetParent(popupPanel);
            newPopup.transform.localPosition = Vector3.zero;
            newPopup.transform.localScale = Vector3.one;
            // Having exactly the GP needed counts as enough. For example, with needGP 300 and
            // m_money 1000, the confirmation shows "1000GP →700GP" and OK runs
            // OnClickGPShortcutOKButton. With m_money 200, the shortfall message uses the shop
            // navigation handler instead.
            if (GlobalDatas.m_userdata.needGP <= GlobalDatas.m_userdata.m_money)
            {
                newPopup.GetComponent<CommonPopup_V3>().Init(GlobalDatas.m_userdata.needGP + "GPを使って完了させますか？\n" + string.Format("{0:D}GP →{1:D}GP", GlobalDatas.m_userdata.m_money, GlobalDatas.m_userdata.m_money - (GlobalDatas.m_userdata.needGP)), OnClickGPShortcutOKButton, null);
            }
            else
            {
                newPopup.GetComponent<CommonPopup_V3>().Init(GlobalDatas.m_userdata.needGP + "ＧＰ必要です。\nＧＰが不足しています。\nショップへ移動しますか？\n", HomeSceneTitleButton_V3.OnClickGotoVer2ShopDevelop, null);
            }
        }
        // ResetStatusPanel sets this flag after the shortcut jobs. The development network thread
        // is called with false before the connection is started again.
        if (resetFlag)
        {
            resetFlag = false;
            devSceneManager.DevelopNetworkThread(false);
            NetworkManager_V3.Instance.StartConnet();
        }
    }

    public void SetIconData(ListIconData_V3 in_data)
    {
        this.clickedIconData = in_data;
    }

    public void OnClickTimeShorteningButton()
    {
        OnClickTimeCrunchButton();
    }

    /// <summary>
    /// The empty default id is passed on unchanged to the status panel.
    /// </summary>
    public void UseTimeShorteningTicket(string ticketID = "")
    {
        statusPanel.OnClickTimeCrunch(ticketID);
    }

    public void CreateIcon(GameObject in_iconObj)
    {

    }

    public void OnClickTimeCrunchButton()
    {
        NetworkManager_V3.Instance.isTouchControl = true;

        // The jobs are appended in this order: ticket fetch, GP-need check, then the
        // GPCheckFinished callback. StartConnet is called only after all three have been added.
        NetworkManager_V3.Instance.networkThreadObjectList.Add(
NetworkManager_V3.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP,false,string.Empty ));
        NetworkManager_V3.Instance.networkThreadObjectList.Add(
            NetworkManager_V3.Instance.createCheckShortcutNeedGPThread(devSceneManager.taskKey, NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        NetworkManager_V3.Instance.networkThreadObjectList.Add(
            NetworkManager_V3.Instance.createCallBackThread(GPCheckFinished));

        NetworkManager_V3.Instance.StartConnet();
    }


    /// <summary>
    /// Only sets the flag, so the popup is built in Update.
    /// </summary>
    void GPCheckFinished()
    {
        isGPCheckFinished = true;
    }

    void OnClickGPShortcutOKButton()
    {
        // Icon buttons are blocked before the shortcut jobs are queued.
        ListIcon_V3.cantTouchIconButtun();
        NetworkManager_V3.Instance.networkThreadObjectList.Add(
            NetworkManager_V3.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        NetworkManager_V3.Instance.networkThreadObjectList.Add(
            NetworkManager_V3.Instance.createShortcutGPThread(devSceneManager.taskKey, NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        NetworkManager_V3.Instance.networkThreadObjectList.Add(
                        NetworkManager_V3.Instance.createCallBackThread(SetAfterGPShortcutWaitTime));
        NetworkManager_V3.Instance.networkThreadObjectList.Add(
                        NetworkManager_V3.Instance.createCallBackThread(ResetStatusPanel));

        NetworkManager_V3.Instance.StartConnet();
    }

    void SetAfterGPShortcutWaitTime()
    {
        devSceneManager.DevelopStatus.CloseFlag = true;
    }

    /// <summary>
    /// Deferred to Update in the same way as GPCheckFinished.
    /// </summary>
    void ResetStatusPanel()
    {
        resetFlag = true;
    }

}
