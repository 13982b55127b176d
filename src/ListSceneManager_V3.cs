/*
 * Drives the list screen for owned units, characters, ships, option parts and items by queuing
 * steps on NetworkManager_V3's shared networkThreadObjectList and then reacting in Update once
 * they have run. Each action method follows one order: fetch a ticket, send the request, reload
 * save data, queue AfterDisposalCallBack, and only then call StartConnet. The action methods set
 * isConnecting, updateTabView and listConnetType. Update reads these every frame to toggle the
 * touch-blocking objects, show a result popup and redraw the scroll view. AfterDisposalCallBack
 * only raises isFinishedDisposal, and Update does the tab and toggle reset when it sees that flag.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using static PrilaLio.GameConnectProt;

public class ListSceneManager_V3 : MonoBehaviour
{
    public const string LOAD_LEVEL_NAME = "ListScene_V3";

    #region SerializeField
    [SerializeField]
    private SceneMoveManager_V3 sceneMoveManager;
    [SerializeField]
    private ListTabView_V3 listTabView;
    [SerializeField]
    private ListScrollView_V3 listScrollView;
    [SerializeField]
    private GameObject commonInformationPopup;
    [SerializeField]
    private Transform m_informationPopupPanel;
    #endregion

    /// <summary>
    /// Set by every action method and cleared by Update when the queue is empty. Start never sets
    /// it, so draining the initial load queue shows no result popup.
    /// </summary>
    private bool updateTabView = false;

    /// <summary>
    /// Start fills slots 0 and 1 with the ConnectAnime and TouchControlPanel objects, and Update's
    /// loops cover exactly those two indices.
    /// </summary>
    private GameObject[] touchControlObj = new GameObject[3];

    /// <summary>
    /// Picks which message Update builds for the popup. The action method called most recently
    /// before the queue empties decides it.
    /// </summary>
    private ListConnetType listConnetType;

    /// <summary>
    /// True from the start of an action until Update sees the queue empty with updateTabView set.
    /// While it is true, the connect animation and touch panel are switched on every frame.
    /// </summary>
    bool isConnecting = false;

    GameObject listStatusPopupPanel;

    /// <summary>
    /// Raised by AfterDisposalCallBack and consumed once by Update, so the page reset runs on the
    /// frame loop instead of inside the network callback.
    /// </summary>
    bool isFinishedDisposal = false;

    /// <summary>
    /// EN stored by StartUseItemConnet before the request is queued, so the popup can show the
    /// value from before the item was used.
    /// </summary>
    int beforeEN;
    static private NetworkThreadObject.connectSuccess successCallTitle = null;
    static private NetworkManager_V3.addCallback successDummyTitle = null;
    static private NetworkThreadObject.connectSuccess successCallUnitList = null;
    static private NetworkManager_V3.addCallback successDummyUnitList = null;
    static private NetworkThreadObject.connectSuccess successCallCharaList = null;
    static private NetworkManager_V3.addCallback successDummyCahraList = null;
    static private NetworkThreadObject.connectSuccess successCallShipList = null;
    static private NetworkManager_V3.addCallback successDummyShipList = null;
    static private NetworkThreadObject.connectSuccess successCallOpList = null;
    static private NetworkManager_V3.addCallback successDummyOpList = null;
    static private NetworkThreadObject.connectSuccess successCallItemList = null;
    static private NetworkManager_V3.addCallback successDummyItemList = null;

    /// <summary>
    /// Queues the initial load steps in the order they are added, starts them, and then builds the
    /// tabs. The AfterDisposalCallBack step queued here means Update also runs its page reset once
    /// after the initial load finishes.
    /// </summary>
    void Start()
    {
        // The last argument of each create call picks a dummy or a real connection from
        // NetworkSetting. The second save-data load below passes false directly.
        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE));
        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createLoadSaveDataThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createLoadPlayerListThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createCallBackThread(AfterDisposalCallBack));
        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createLoadSaveDataThread(false));
        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createLoadPlayerListThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createV3LoadItemListThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));

        // StartConnet comes only after all seven steps are in the list.
        NetworkManager_V3.Instance.StartConnet();

        init();

        // Needs a ConnectCanvas object whose CanvasPanel has ConnectAnime and TouchControlPanel
        // children. GameObject.Find and FindChild return null when a name is missing, and the
        // chained .transform or .gameObject access then throws here.
        GameObject canvasPanel = GameObject.Find("ConnectCanvas").transform.FindChild("CanvasPanel").gameObject;
        touchControlObj[0] = canvasPanel.transform.FindChild("ConnectAnime").gameObject;
        touchControlObj[1] = canvasPanel.transform.FindChild("TouchControlPanel").gameObject;

        // A value other than NONE, set outside this class, asks for the list to reopen on a given
        // tab. Each of the five list values maps to the matching PageListTab type, and any other
        // value leaves currentType unchanged.
        if (HomeSceneTitleButton_V3.interseptListScene != HomeSceneTitleButton_V3.GoBackToScene.NONE)
        {
            switch (HomeSceneTitleButton_V3.interseptListScene)
            {
                case HomeSceneTitleButton_V3.GoBackToScene.LIST_MS:
                    PageListPageManager.Instance.currentType = PageListTab.TABTYPE.MS;
                    break;
                case HomeSceneTitleButton_V3.GoBackToScene.LIST_CHARA:
                    PageListPageManager.Instance.currentType = PageListTab.TABTYPE.CHARA;
                    break;
                case HomeSceneTitleButton_V3.GoBackToScene.LIST_SHIP:
                    PageListPageManager.Instance.currentType = PageListTab.TABTYPE.SHIP;
                    break;
                case HomeSceneTitleButton_V3.GoBackToScene.LIST_ITEM:
                    PageListPageManager.Instance.currentType = PageListTab.TABTYPE.ITEM;
                    break;
                case HomeSceneTitleButton_V3.GoBackToScene.LIST_OP:
                    PageListPageManager.Instance.currentType = PageListTab.TABTYPE.OP;
                    break;
            }
           
            // Reset so the redirect applies to this one scene load only.
            HomeSceneTitleButton_V3.interseptListScene = HomeSceneTitleButton_V3.GoBackToScene.NONE;

        }
        // Overrides the ACEMS page chosen in init with currentType. currentType keeps its earlier
        // value when no redirect was requested.
        PageListTab.Instance.SetPrimaryPage(PageListPageManager.Instance.currentType);

    }

    void Update()
    {
        // Clears the toggles and selection count and reopens the current page once per completed
        // queue. Clearing the flag at the end stops the reset from repeating every frame.
        if (isFinishedDisposal)
        {
            PageListPageManager.Instance.ResetToggle();
            PageListPageManager.Instance.ExchangeToggle(false);

            PageListTab.Instance.ResetListSelectedNum();
            PageListTab.Instance.SetPrimaryPage(PageListPageManager.Instance.currentType);

            isFinishedDisposal = false;
        }

        // Runs every frame, so these two objects always follow isConnecting. Start does not set
        // the flag, so they stay hidden during the initial load.
        if (isConnecting)
        {
            for (int i = 0; i < 2; i++)
            {
                touchControlObj[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < 2; i++)
            {
                touchControlObj[i].SetActive(false);
            }
        }

        // An empty queue is the completion signal. Requiring updateTabView as well means only the
        // action methods lead to a popup. For example, once the four steps from
        // StartDisposelUnitConnet are no longer in the list, the next frame shows the sell popup,
        // refreshes the list and clears isConnecting.
        if (NetworkManager_V3.Instance.networkThreadObjectList.Count == 0 && updateTabView == true)
        {
            updateTabView = false;
            // All four ListConnetType values have a branch below, so the text is filled for every
            // value the enum defines.
            string text = string.Empty;

            if (listConnetType == ListConnetType.Lock)
            {
                text = "ロック登録しました。";
            }
            else if (listConnetType == ListConnetType.Unlock)
            {
                text = "ロック解除しました。";
            }
            else if (listConnetType == ListConnetType.Sell)
            {
                // m_capital is read when the queue is empty, after the queued save-data reload
                // step has been processed, and the total is shown in red.
                text = "売却しました。\n";
                text += string.Format("<color=red>{0}</color>CAPIPTAL", GlobalDatas.m_userdata.m_capital);
            }
            else if (listConnetType == ListConnetType.Use)
            {
                // Builds "before/max → max/max" from beforeEN and m_maxEN. For example, beforeEN
                // 12 and m_maxEN 50 give "12/50 → 50/50", with the right-hand part in light blue.
                text = "EN回復を使用しました。\n";
                text += beforeEN + "/" + GlobalDatas.m_userdata.m_maxEN + " → ";
                text += string.Format("<color=lightblue>{0}/{1}</color>", GlobalDatas.m_userdata.m_maxEN, GlobalDatas.m_userdata.m_maxEN);
            }

            showInformationPopup(text);

            // The redraw follows the popup, and isConnecting is cleared last, which lifts the
            // touch block on the next frame.
            UpdateScrollView();
            isConnecting = false;
        }
    }

    /// <summary>
    /// Maps the tab name from listTabView.GetCurrent() to the matching SetScrollViewTo call. The
    /// comparisons are exact and case-sensitive strings, and a name that is not listed leaves the
    /// view untouched.
    /// </summary>
    public void UpdateScrollView()
    {
        if (listTabView.GetCurrent() == "MS")
        {
            listTabView.SetScrollViewToUnit();
        }
        else if (listTabView.GetCurrent() == "Character")
        {
            listTabView.SetScrollViewToCharacter();
        }
        else if (listTabView.GetCurrent() == "Ship")
        {
            listTabView.SetScrollViewToShip();
        }
        else if (listTabView.GetCurrent() == "OP")
        {
            listTabView.SetScrollViewToOP();
        }
        else if (listTabView.GetCurrent() == "Item")
        {
            listTabView.SetScrollViewToItem();
        }
        else if (listTabView.GetCurrent() == "AceMS")
        {
            listTabView.SetScrollViewToAceUnit();
        }
        else if (listTabView.GetCurrent() == "AceCharacter")
        {
            listTabView.SetScrollViewToAceCharacter();
        }

    }

    /// <summary>
    /// Registers eight tab types in a fixed order before AppearList and makes ACEMS the primary
    /// page. Start replaces that page right after this returns.
    /// </summary>
    private void init()
    {
        PageListTab.Instance.SetTab(PageListTab.TABTYPE.ACEMS);
        PageListTab.Instance.SetTab(PageListTab.TABTYPE.ACECHARA);
        PageListTab.Instance.SetTab(PageListTab.TABTYPE.MS);
        PageListTab.Instance.SetTab(PageListTab.TABTYPE.CHARA);
        PageListTab.Instance.SetTab(PageListTab.TABTYPE.SHIP);
        PageListTab.Instance.SetTab(PageListTab.TABTYPE.OP);
        PageListTab.Instance.SetTab(PageListTab.TABTYPE.ITEM);
        PageListTab.Instance.SetTab(PageListTab.TABTYPE.CORE);
        PageListTab.Instance.AppearList();
        PageListTab.Instance.SetPrimaryPage(PageListTab.TABTYPE.ACEMS);
    }

    /// <summary>
    /// Scene loading is passed as the callback to ConnectCanvas_V3.StartConnection, so the load
    /// happens when that callback is invoked rather than immediately.
    /// </summary>
    public void MoveSceneTo(string name)
    {
        ConnectCanvas_V3.Instance.StartConnection(() =>
        {
            Application.LoadLevel(name);
        }
            );
    }

    /// <summary>
    /// Queues the ticket, the unit lock request with the chosen type, the save reload and the reset
    /// callback, then starts them. updateTabView and listConnetType are set after StartConnet.
    /// Update runs only after this method returns, so both are in place before it can act on an
    /// empty queue.
    /// </summary>
    public void StartUnitLockConnet(List<ListIconData_V3> datas, ListButtonView_V3.LockType lockType)
    {
        isConnecting = true;

        // Ticket発行
        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE));
        
        // ユニットロックリクエスト
        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.CreateSaveUnitLockThread(datas,lockType, NetworkSetting.IS_DUMMY_CONNECT_UNITLIST));
        
        // セーブデータリロード
        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createLoadSaveDataThread(false));

        // ディスポーズ完了後の処理
        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createCallBackThread(AfterDisposalCallBack));

        // 処理開始
        NetworkManager_V3.Instance.StartConnet();

        updateTabView = true;
        // Any lockType other than Lock is reported as an unlock in the popup.
        if (lockType == ListButtonView_V3.LockType.Lock)
            listConnetType = ListConnetType.Lock;
        else
            listConnetType = ListConnetType.Unlock;
    }

    /// <summary>
    /// Same sequence as StartUnitLockConnet, using the character lock request and the
    /// character-list dummy setting.
    /// </summary>
    public void StartCharacterLockConnet(List<ListIconData_V3> datas, ListButtonView_V3.LockType lockType)
    {
        isConnecting = true;

        // Ticket発行
        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE));
        
        // キャラクターロックリクエスト
        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.CreateSaveCharacterLockThread(datas,lockType, NetworkSetting.IS_DUMMY_CONNECT_CHARALIST));
        
        // セーブデータリロード
        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createLoadSaveDataThread(false));

        // ディスポーズ完了後の処理
        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createCallBackThread(AfterDisposalCallBack));

        // 処理開始
        NetworkManager_V3.Instance.StartConnet();

        updateTabView = true;
        if (lockType == ListButtonView_V3.LockType.Lock)
            listConnetType = ListConnetType.Lock;
        else
            listConnetType = ListConnetType.Unlock;
    }

    /// <summary>
    /// Same sequence as StartUnitLockConnet, using the ship lock request and the ship-list dummy
    /// setting.
    /// </summary>
    public void StartShipLockConnet(List<ListIconData_V3> datas, ListButtonView_V3.LockType lockType)
    {
        isConnecting = true;

        //  Ticket発行
        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE));
        
        //  シップロックリクエスト
        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.CreateSaveShipLockThread(datas,lockType, NetworkSetting.IS_DUMMY_CONNECT_SHIPLIST));
        
        //  セーブデータリロード
        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createLoadSaveDataThread(false));

        //  ディスポーズ完了後の処理
        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createCallBackThread(AfterDisposalCallBack));

        //  処理開始
        NetworkManager_V3.Instance.StartConnet();

        updateTabView = true;
        if (lockType == ListButtonView_V3.LockType.Lock)
            listConnetType = ListConnetType.Lock;
        else
            listConnetType = ListConnetType.Unlock;
    }

    #region StartDisposelConnet
    /// <summary>
    /// Sale flow for units. The builder takes the ids and capital from the selected icons now,
    /// before the queue starts, so later changes to the selection do not reach this request.
    /// </summary>
    public void StartDisposelUnitConnet(List<ListIconData_V3> datas)
    {
        isConnecting = true;

        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE));
        NetworkManager_V3.Instance.networkThreadObjectList.Add(createDisposelThread_MS(datas, NetworkSetting.IS_DUMMY_CONNECT_UNITLIST));
        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createLoadSaveDataThread(false));
        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createCallBackThread(AfterDisposalCallBack));
        NetworkManager_V3.Instance.StartConnet();

        updateTabView = true;
        listConnetType = ListConnetType.Sell;
    }

    /// <summary>
    /// Queued as the final step of every flow in this class, including the initial load in Start.
    /// It only sets a flag, so the UI work stays in Update.
    /// </summary>
    private void AfterDisposalCallBack()
    {
        isFinishedDisposal = true;
    }

    /// <summary>
    /// Character sale flow. It follows the same order and popup type as the unit sale.
    /// </summary>
    public void StartDisposelCharacterConnet(List<ListIconData_V3> datas)
    {
        isConnecting = true;

        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE));
        NetworkManager_V3.Instance.networkThreadObjectList.Add(createDisposelThread_CH(datas, NetworkSetting.IS_DUMMY_CONNECT_CHARALIST));
        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createLoadSaveDataThread(false));
        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createCallBackThread(AfterDisposalCallBack));
        NetworkManager_V3.Instance.StartConnet();

        updateTabView = true;
        listConnetType = ListConnetType.Sell;

    }

    /// <summary>
    /// Ship sale flow, using the ship builder and the ship-list dummy setting.
    /// </summary>
    public void StartDisposelShipConnet(List<ListIconData_V3> datas)
    {
        isConnecting = true;

        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE));
        NetworkManager_V3.Instance.networkThreadObjectList.Add(createDisposelThread_WS(datas, NetworkSetting.IS_DUMMY_CONNECT_SHIPLIST));
        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createLoadSaveDataThread(false));
        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createCallBackThread(AfterDisposalCallBack));
        NetworkManager_V3.Instance.StartConnet();

        updateTabView = true;
        listConnetType = ListConnetType.Sell;
    }

    /// <summary>
    /// Option part sale flow. It shares the OP/item dummy setting with the item flows.
    /// </summary>
    public void StartDisposelOPConnet(List<ListIconData_V3> datas)
    {
        isConnecting = true;

        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE));
        NetworkManager_V3.Instance.networkThreadObjectList.Add(createDisposelThread_OP(datas, NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST));
        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createLoadSaveDataThread(false));
        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createCallBackThread(AfterDisposalCallBack));
        NetworkManager_V3.Instance.StartConnet();

        updateTabView = true;
        listConnetType = ListConnetType.Sell;
    }

    /// <summary>
    /// The item builder reads only datas[0]'s ID and counts every entry. An empty list therefore
    /// throws there, and each entry is counted as one of that first item.
    /// </summary>
    public void StartDisposelItemConnet(List<ListIconData_V3> datas)
    {
        isConnecting = true;

        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE));
        NetworkManager_V3.Instance.networkThreadObjectList.Add(createDisposelItemThread(datas, NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST));
        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createLoadSaveDataThread(false));
        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createCallBackThread(AfterDisposalCallBack));
        NetworkManager_V3.Instance.StartConnet();

        updateTabView = true;
        listConnetType = ListConnetType.Sell;
    }

    /// <summary>
    /// beforeEN is cast to int from LoaclPoint before anything is queued, so it holds the value
    /// from before the item takes effect. Update later shows it in the Use popup.
    /// </summary>
    public void StartUseItemConnet(ListIconData_V3 data)
    {

        beforeEN = (int)GlobalDatas.m_userdata.LoaclPoint;
        
        isConnecting = true;

        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE));
        NetworkManager_V3.Instance.networkThreadObjectList.Add(createUseItemThread(data, NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST));
        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createLoadSaveDataThread(false));
        NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createCallBackThread(AfterDisposalCallBack));
        NetworkManager_V3.Instance.StartConnet();

        updateTabView = true;
        listConnetType = ListConnetType.Use;
    }

    /// <summary>
    /// Collects the item_id of each icon whose OnSelect is set and sums getDisposalCapital from an
    /// MSObject built for that id. For example, two selected units worth 300 and 500 give two ids
    /// and a capital of 800. The ids and capital are captured now. The request object is built only
    /// when its lambda is invoked, so GetTicketID is read at that point rather than here. num is
    /// cast to short.
    /// </summary>
    private NetworkThreadObject createDisposelThread_MS(List<ListIconData_V3> datas, bool dummy = true)
    {
        List<string> ids = new List<string>();
        int capital = 0;
        foreach(ListIconData_V3 iconData in datas)
        {
            if(iconData.OnSelect)
            {
                ids.Add(iconData.IconUnitData.item_id);
                MSObject ms = MSObject.createObject(iconData.IconUnitData.item_id);
                capital += ms.getDisposalCapital();
            }
        }
        return new NetworkThreadObject(
                () =>
                {
                    return new PrilaLio.GameConnectProt.disposal_unit_Q()
                    {
                        user_id = (int)GlobalDatas.m_userdata.m_userID,
                        ticket_id = NetworkManager_V3.Instance.GetTicketID(),
                        num = (short)ids.Count,
                        disposal_list = ids.ToArray(),
                        capital = capital,
                    };
                },
                NetworkManager_V3.Instance.createSuccessCall((r) =>
                {
                    // A null response or a success value other than 1 returns early. No branch
                    // changes local state, so the refresh comes from the queued save reload and
                    // from Update.
                    if (r == null) return;
                    PrilaLio.GameConnectProt.disposal_unit_R pro = (PrilaLio.GameConnectProt.disposal_unit_R)r;
                    // プロトコルが失敗したら
                    if (pro.success != 1) return;
                }),
                NetworkManager_V3.Instance.createErrorCall(() =>
                {
                    return;
                }), dummy
            );
    }

    /// <summary>
    /// Same as the unit builder, but reads IconCaraData and CharaObject prices into a
    /// disposal_character_Q.
    /// </summary>
    private NetworkThreadObject createDisposelThread_CH(List<ListIconData_V3> datas, bool dummy = true)
    {
        List<string> ids = new List<string>();
        int capital = 0;
        foreach (ListIconData_V3 iconData in datas)
        {
            if (iconData.OnSelect)
            {
                ids.Add(iconData.IconCaraData.item_id);
                CharaObject ch = CharaObject.createObject(iconData.IconCaraData.item_id);
                capital += ch.getDisposalCapital();
            }
        }
        return new NetworkThreadObject(
                () =>
                {
                    return new PrilaLio.GameConnectProt.disposal_character_Q()
                    {
                        user_id = (int)GlobalDatas.m_userdata.m_userID,
                        ticket_id = NetworkManager_V3.Instance.GetTicketID(),
                        num = (short)ids.Count,
                        disposal_list = ids.ToArray(),
                        capital = capital,
                    };
                },
                NetworkManager_V3.Instance.createSuccessCall((r) =>
                {
                    if (r == null) return;
                    PrilaLio.GameConnectProt.disposal_character_R pro = (PrilaLio.GameConnectProt.disposal_character_R)r;
                    // プロトコルが失敗したら
                    if (pro.success != 1) return;
                }),
                NetworkManager_V3.Instance.createErrorCall(() =>
                {
                    return;
                }), dummy
            );
    }

    /// <summary>
    /// Ship version of the builder. Unlike the unit, character and option part builders, it takes
    /// user_id from LocalSaveData.user_id rather than GlobalDatas.
    /// </summary>
    private NetworkThreadObject createDisposelThread_WS(List<ListIconData_V3> datas, bool dummy = true)
    {
        List<string> ids = new List<string>();
        int capital = 0;
        foreach (ListIconData_V3 iconData in datas)
        {
            if (iconData.OnSelect)
            {
                ids.Add(iconData.IconShipData.item_id);
                WSObject ws = WSObject.createObject(iconData.IconShipData.item_id);
                capital += ws.getDisposalCapital();
            }
        }
        return new NetworkThreadObject(
                () =>
                {
                    return new PrilaLio.GameConnectProt.disposal_ship_Q()
                    {
                        user_id = LocalSaveData.user_id,
                        ticket_id = NetworkManager_V3.Instance.GetTicketID(),
                        num = (short)ids.Count,
                        disposal_list = ids.ToArray(),
                        capital = capital,
                    };
                },
                NetworkManager_V3.Instance.createSuccessCall((r) =>
                {
                    if (r == null) return;
                    PrilaLio.GameConnectProt.disposal_ship_R pro = (PrilaLio.GameConnectProt.disposal_ship_R)r;
                    // プロトコルが失敗したら
                    if (pro.success != 1) return;
                }),
                NetworkManager_V3.Instance.createErrorCall(() =>
                {
                    return;
                }), dummy
            );
    }

    /// <summary>
    /// Option part version of the builder. The per-item capital comes from OpObject.getDisposal.
    /// </summary>
    private NetworkThreadObject createDisposelThread_OP(List<ListIconData_V3> datas, bool dummy = true)
    {
        List<string> ids = new List<string>();
        int capital = 0;
        foreach (ListIconData_V3 iconData in datas)
        {
            if (iconData.OnSelect)
            {
                ids.Add(iconData.iconOpData.item_id);
                OpObject op = OpObject.createObject(iconData.iconOpData.item_id);
                capital += op.getDisposal();
            }
        }
        return new NetworkThreadObject(
                () =>
                {
                    return new PrilaLio.GameConnectProt.disposal_option_part_Q()
                    {
                        user_id = (int)GlobalDatas.m_userdata.m_userID,
                        ticket_id = NetworkManager_V3.Instance.GetTicketID(),
                        num = (short)ids.Count,
                        disposal_list = ids.ToArray(),
                        capital = capital,
                    };
                },
                NetworkManager_V3.Instance.createSuccessCall((r) =>
                {
                    if (r == null) return;
                    PrilaLio.GameConnectProt.disposal_option_part_R pro = (PrilaLio.GameConnectProt.disposal_option_part_R)r;
                    // プロトコルが失敗したら
                    if (pro.success != 1) return;
                }),
                NetworkManager_V3.Instance.createErrorCall(() =>
                {
                    return;
                }), dummy
            );
    }

    /// <summary>
    /// Builds one disposal_item_data entry from datas[0]'s ID, with num set to datas.Count. Capital
    /// is the database disposal price times that count; for example, a price of 20 and five entries
    /// give num 5 and capital 100. The request's own num is the count of itemDatas, which is 1
    /// here.
    /// </summary>
    private NetworkThreadObject createDisposelItemThread(List<ListIconData_V3> datas, bool dummy = true)
    {
        List<PrilaLio.GameConnectProt.disposal_item_data> itemDatas = new List<PrilaLio.GameConnectProt.disposal_item_data>();
        PrilaLio.GameConnectProt.disposal_item_data iddata = new PrilaLio.GameConnectProt.disposal_item_data();
        int capital = 0;
        iddata.appli_item_id = datas[0].ID.ToString();
        iddata.num = datas.Count;
        itemDatas.Add(iddata);
        capital = DataBaseItem.searchIDInfo((int)datas[0].ID).disaposal_price * datas.Count;
        return new NetworkThreadObject(
                () =>
                {
                    return new PrilaLio.GameConnectProt.disposal_item_Q()
                    {
                        user_id = (int)GlobalDatas.m_userdata.m_userID,
                        ticket_id = NetworkManager_V3.Instance.GetTicketID(),
                        num = itemDatas.Count,
                        disposal_list = itemDatas.ToArray(),
                        capital = capital,
                    };
                },
                NetworkManager_V3.Instance.createSuccessCall((r) =>
                {
                    if (r == null) return;
                    PrilaLio.GameConnectProt.disposal_item_R pro = (PrilaLio.GameConnectProt.disposal_item_R)r;
                    // プロトコルが失敗したら
                    if (pro.success != 1) return;
                }),
                NetworkManager_V3.Instance.createErrorCall(() =>
                {
                    return;
                }), dummy
            );
    }



    /// <summary>
    /// Sends one item use with the item id and the current EN from UpdateActionEn, read when the
    /// request lambda runs. The success handler only casts the response, and the popup values come
    /// from GlobalDatas after the queued reload.
    /// </summary>
    private NetworkThreadObject createUseItemThread(ListIconData_V3 data, bool dummy = true)
    {
        return new NetworkThreadObject(
                () =>
                {
                    return new PrilaLio.GameConnectProt.use_item_one_Q()
                    {
                        user_id = LocalSaveData.getUserID(),
                        ticket_id = NetworkManager_V3.Instance.GetTicketID(),
                        now_en = GlobalDatas.m_userdata.UpdateActionEn,
                        item_id = (int)data.ID,
                    };
                },
                NetworkManager_V3.Instance.createSuccessCall((r) =>
                {
                    if (r == null) return;
                    PrilaLio.GameConnectProt.use_item_one_R pro = (PrilaLio.GameConnectProt.use_item_one_R)r;
                }),
                NetworkManager_V3.Instance.createErrorCall(() =>
                {
                    return;
                }), dummy
            );
    }

    #endregion

    /// <summary>
    /// Instantiates the prefab under m_informationPopupPanel and resets the scale to 1, because
    /// SetParent keeps the world transform by default. It then shows the panel and passes the text
    /// to CommonPopup_V3.Init.
    /// </summary>
    void showInformationPopup(string text)
    {
        GameObject popup = Instantiate(commonInformationPopup);
        popup.transform.SetParent(m_informationPopupPanel);
        popup.transform.localScale = new Vector3(1, 1, 1);
        m_informationPopupPanel.gameObject.SetActive(true);
        popup.GetComponent<CommonPopup_V3>().Init(text);

        // Tapping TapArea destroys the panel's first child, hides the panel and destroys this
        // popup instance.
        popup.transform.FindChild("TapArea").GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(m_informationPopupPanel.GetChild(0).gameObject);
            m_informationPopupPanel.gameObject.SetActive(false);
            Destroy(popup);
        }
        );

    }


    /// <summary>
    /// Kind of result shown in Update's popup. Each action method sets it, and Update reads it once
    /// the queue is empty.
    /// </summary>
    private enum ListConnetType
    {
        Lock,
        Unlock,
        Sell,
        Use,
    }
}
