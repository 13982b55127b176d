/*
 * Runs the present box scene: on entry it queues a server time request and a present list request
 * at offset 0, and UpdatePresentPopup queues the same pair for another offset. The list request's
 * success callback stores the response and raises showData. Update then waits for the shared
 * network queue to empty, counts presents near their receive deadline against the fetched server
 * time, and hands the data to the tab view. The expiring-items popup appears on its own only after
 * the first load, and MoveSceneTo shows it again before leaving whenever the count is above zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using PrilaLio;

public class PresentBoxSceneManager_V3 : MonoBehaviour
{
    public enum ItemKind
    {
        All = 0,
        Unit = 1,
        Ship = 2,
        Character = 3,
        OP = 4,
        Item = 5,
        etc = 6,
    }
    
    [SerializeField]
    SceneMoveManager_V3 sceneMoveManager;

    [SerializeField]
    PresentTabView_V3 presentTabView;

    [SerializeField]
    PresentScrollView_V3 presentScrollView;
    
    [SerializeField]
    InformationPanel_V3 informationPanel;

    [SerializeField]
    Transform commonPopupPanel;

    [SerializeField]
    GameObject timeLimitPopup;

    /// <summary>
    /// Raised by the present list success callback and cleared by Update once the tab view has been
    /// refreshed.
    /// </summary>
    bool showData = false;

    /// <summary>
    /// Limits the automatic expiring-items popup to the first completed load; later page loads skip
    /// it.
    /// </summary>
    bool firstInScene = true;

    [SerializeField]
    DateTime nowTime;

    /// <summary>
    /// Count of presents close to their deadline, recomputed from data and nowTime just before each
    /// decision that reads it.
    /// </summary>
    [SerializeField]
    int limitPresentCout;

    int currentOffsetNum = 0;

    /// <summary>
    /// Starts as an empty response, so GetPresentData returns an object before the first load
    /// completes.
    /// </summary>
    GameConnectProt.get_present_list_R data = new GameConnectProt.get_present_list_R();

    void Start()
    {
        informationPanel.SetText(informationPanel.PresentBoxScene_Text_Normal);
        
        int offsetNum = 0;

        currentOffsetNum = offsetNum;

        // Both requests go into the shared queue before StartConnet runs them, with the time
        // request queued first.
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createTimeThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createLoadPresentsThread(offsetNum, NetworkSetting.IS_DUMMY_CONNECT_PRESENTS));

        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }

    void Update()
    {
        // Requiring an empty queue as well keeps the refresh from running while other queued
        // requests, such as the time request, may still be pending.
        if (showData == true && SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Count==0)
        {
            updatelimitPresentCout();

            if (limitPresentCout > 0 && firstInScene)
            {
                showLimitPopup();
                firstInScene = false;
            }

            presentTabView.Init(data);
            showData = false;
        }
    }

    public void UpdatePresentPopup(int offset)
    {
        // Recorded before the requests return, so GetCurrentOffsetNum reports the requested page
        // even if the load fails.
        currentOffsetNum = offset;
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createTimeThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createLoadPresentsThread(offset, NetworkSetting.IS_DUMMY_CONNECT_PRESENTS));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }
    
    public NetworkThreadObject createLoadPresentsThread(int offset, bool dummy = true)
    {
        return new NetworkThreadObject(

            //送信パケット
            () =>
            {
                GameConnectProt.get_present_list_Q p = new GameConnectProt.get_present_list_Q();
                p.user_id = (int)GlobalDatas.m_userdata.m_userID;
                p.offset = offset;
                return p;
            },
            //成功時
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((r) =>
            {
                // A null or unsuccessful response returns without touching data or showData, so
                // the screen keeps the previous list.
                if (r == null)
                {
                    return;
                }

                GameConnectProt.get_present_list_R p = (GameConnectProt.get_present_list_R)r;

                if (p.success == 0)
                {
                    return;
                }
                
                Debug.Log("取得数：" + p.num);
                Debug.Log("プレゼントリスト：" + p.present_list.Length);
                Debug.Log("全体の件数：" + p.all_num); 

                // Update picks the new data up on a later frame, not inside this callback.
                data = p;
                showData = true;

                return;
            }),


            //失敗時
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(() =>
            {
                return;
            }), 
            dummy: dummy);
    }

    public NetworkThreadObject createTimeThread(bool dummy = true)
    {
        return new NetworkThreadObject(

            //送信パケット
            () =>
            {
                GameConnectProt.get_time_Q p = new GameConnectProt.get_time_Q();
                p.user_id = LocalSaveData.getUserID();
                return p;
            },
            //成功時
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((r) =>
            {
                GameConnectProt.get_time_R p = (GameConnectProt.get_time_R)r;

                // "20" is prefixed to a two-digit year; the following pairs of elements give
                // month, day, hour and minute.
                string year = "20"+ p.time[0] + p.time[1];
                // The empty string forces text concatenation of the two elements; two chars joined
                // with + alone would be added as numbers.
                string month = p.time[2] + "" + p.time[3];
                string day = p.time[4] + "" + p.time[5];
                string hour = p.time[6] + "" + p.time[7];
                string minute = p.time[8] + "" + p.time[9];

                // Seconds are fixed at 0, and a non-numeric pair makes Int32.Parse throw inside
                // this callback.
                nowTime = new DateTime(Int32.Parse(year), Int32.Parse(month),  Int32.Parse(day), Int32.Parse(hour), Int32.Parse(minute), 0);
            }),

            //失敗時
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(() =>
            {
                return;
            }),

            dummy: dummy);
    }

    public void MoveSceneTo(string name)
    {
        // Recounts from the latest data and nowTime, so the decision reflects the list currently
        // shown.
        updatelimitPresentCout();

        if(limitPresentCout>0)
        {
            // The scene load is deferred to the popup callback, so the warning is seen before the
            // scene changes.
            showLimitPopup(() =>
            {
                SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.StartConnection(() =>
                {
                    Application.LoadLevel(name);
                });
            });
        }
        else
        {
            SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.StartConnection(() =>
            {
                Application.LoadLevel(name);
            });
        }
    }

    public DateTime GetNowTime()
    {
        return nowTime;
    }

    public int GetCurrentOffsetNum()
    {
        return currentOffsetNum;
    }

    public GameConnectProt.get_present_list_R GetPresentData()
    {
        return data;
    }

    void updatelimitPresentCout()
    {
        limitPresentCout = PresentSceneContent_V3.GetTimeLimitPresentCount(data.present_list, nowTime);
    }

    void showLimitPopup(CommonPopup_V3.Callback callback = null)
    {
        string text = string.Format("受け取り期限間近のアイテムが\n<color=yellow>{0}</color>件あります。", limitPresentCout);

        var popup = Instantiate(timeLimitPopup) as GameObject;
        // SetParent keeps world scale by default, so the scale is reset to 1 afterwards.
        popup.transform.SetParent(commonPopupPanel);
        popup.transform.localScale = new Vector3(1.0F, 1.0F, 1.0F);
        commonPopupPanel.gameObject.SetActive(true);

        if (callback != null)
        {
            // With a callback the popup gets it plus a no-op second action; without one it gets
            // only the text.
            popup.GetComponent<CommonPopup_V3>().Init(text, callback, () => { });
        }
        else
        {
            popup.GetComponent<CommonPopup_V3>().Init(text);
        }
    }
}
