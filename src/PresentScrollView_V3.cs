/*
 * Shows a filtered list of presents in a Unity scroll view and runs the batch receive and batch
 * sell flows for it. Init filters the server list by tab kind, resets the view and hands off to
 * the sort popup. ShowScrollView builds the first nodes at once, and the showNode coroutine adds
 * the rest in batches over later frames. In batch mode, receiveDataList collects the chosen
 * presents and okButtonType decides which flow OkButton starts. After the user confirms, network
 * jobs are queued and connetFlag is set, and Update waits for the job list to drain before it
 * shows the result and asks for a reload.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using static PrilaLio.GameConnectProt;
using System.Linq;

public class PresentScrollView_V3 : MonoBehaviour
{
    /// <summary>
    /// Number of nodes built per step: ShowScrollView builds this many at once, and showNode adds
    /// this many per frame step.
    /// </summary>
    [SerializeField] private int showNodeCountOnce = 5;
    /// <summary>
    /// Seconds showNode waits between batches; a tiny value spreads the instantiation over
    /// consecutive frames.
    /// </summary>
    [SerializeField] private float contentUpdateTime = 0.001f;

    [SerializeField] private PresentBoxSceneManager_V3 presentBoxSceneManager_V3;
    [SerializeField] private PresentTabView_V3 presentTabView;
    [SerializeField] private Transform content;
    [SerializeField] private ScrollRect scrollRect;
    [SerializeField] private GameObject presentNode;
    [SerializeField] private Text limit;
    [SerializeField] private GameObject presentSortPopupPanel;
    [SerializeField] private PresentSortPopup_V3 presentSortPopup;
    [SerializeField] private GameObject nextButton;
    [SerializeField] private Image nextButtonText;
    [SerializeField] private GameObject sortButton;
    [SerializeField] private GameObject batchReceiveButton;
    [SerializeField] private Transform presentButtonView;
    [SerializeField] private Transform BatchReceiveConfirmButtonView;
    [SerializeField] private Button batchReceiveOKButton;
    [SerializeField] private Image batchReceiveOKButtonText;
    [SerializeField] private GameObject commonInformationPopup;
    [SerializeField] private Transform commonPopupPanel;
    [SerializeField] private GameObject commonPopup;
    [SerializeField] private Transform batchReceiveTitle;
    [SerializeField] private Sprite[] batchTitleSp;
    [SerializeField] private Sprite[] batchNumberTitleSp;

    /// <summary>
    /// Presents in the current tab after filtering; the node builders read from it, and
    /// getReceiveIdListItemCount looks up each selected id's type here.
    /// </summary>
    private List<present_data> _showDataList = new List<present_data>();
    /// <summary>
    /// Presents chosen in batch mode, in the order they were added; the counter text, sell price
    /// and request id list are all built from it.
    /// </summary>
    private List<present_data> receiveDataList = new List<present_data>();
    private int currentOffset;
    /// <summary>
    /// Set once a batch request is queued; Update uses it to tell its own finished request apart
    /// from an idle, empty network queue.
    /// </summary>
    private bool connetFlag = false;
    /// <summary>
    /// Sum of the 500 steps added by NextButton; Init adds it to the page count so the limit label
    /// shows a running total.
    /// </summary>
    private int offsetNumber;

    /// <summary>
    /// Local X positions used to slide the two button bars in or out of view; only X changes, and
    /// the bars stay active.
    /// </summary>
    private const float ButtonAppearX = 6;
    private const float ButtonDisappearX = -800;

    private BatchButtonType okButtonType;
    public enum BatchButtonType
    {
        Receive,
        Sell,
    }

    /// <summary>
    /// Resets the view for a new server result: batch state is cleared first, then node building
    /// stops, then the list is filtered and the content rebuilt. The sort popup runs last, so
    /// display order comes from it and not from the raw server order.
    /// </summary>
    public void Init(get_present_list_R dataList, int kind)
    {
        Debug.Log("Present popup init");

        receiveDataList.Clear();
        setBatchReceiveTitleVaule(true);
        setBatchReceiveTitleActive(false);
        setPresentButtonViewAppear(true);
        setBatchReceiveConfirmButtonViewAppear(false);

        // Next is enabled only when this response held exactly 500 entries and the server reports
        // more than 500 overall; for example, num 500 and all_num 730 enable it, and num 230
        // disables it.
        if (dataList.num == 500 && dataList.all_num > 500)
        {
            setNextButtonActive(true);
        }
        else
        {
            setNextButtonActive(false);
        }

        // Example: offsetNumber 500, num 230 and all_num 730 give "730/730".
        limit.text = (dataList.num + offsetNumber).ToString() + "/" + dataList.all_num.ToString();

        // Both the flag and StopCoroutine are needed. The string form only stops coroutines
        // started by name, which ShowScrollView does, and the flag also ends a loop that is
        // already running.
        stopShowNode = true;
        StopCoroutine("showNode");
        List<present_data> showDataList = getShowDataList(kind, dataList.present_list);
        _showDataList = showDataList;
        // Runs after _showDataList is replaced, so the content height is sized for the newly
        // filtered list.
        initContent();

        if (showDataList.Count > 0)
        {
            setBatchReceiveButtonActive(true);
        }
        else
        {
            setBatchReceiveButtonActive(false);
        }
        presentSortPopup.Init();
        presentSortPopup.showSortedData();
    }


    /// <summary>
    /// Rebuilds the content from the given list, creating up to showNodeCountOnce nodes right away
    /// and leaving the rest to showNode. The list is stored before the coroutine starts because the
    /// coroutine reads only _showDataList.
    /// </summary>
    public void ShowScrollView(List<present_data> showDataList)
    {
        initContent();

        for (int i = 0; i < showNodeCountOnce; i++)
        {
            if (i >= showDataList.Count)
            {
                break;
            }

            GameObject obj = Instantiate(presentNode) as GameObject;
            obj.GetComponent<PresentNode_V3>().Init(showDataList[i]);
            obj.transform.SetParent(scrollRect.content);
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.localPosition = new Vector3(0, 0, 0);
            // initContent removes only children with this exact name, so every node needs it to be
            // cleared on the next rebuild.
            obj.name = "PresentNode";
        }

        // Puts the content back at the top (Y = 0) while keeping its X.
        scrollRect.content.transform.localPosition = new Vector3(scrollRect.content.transform.localPosition.x, 0, 0);
        _showDataList = showDataList;
        stopShowNode = false;
        StartCoroutine("showNode");
    }

    private bool stopShowNode = false;
    /// <summary>
    /// Adds the nodes past the first batch, showNodeCountOnce at a time with a wait in between.
    /// Example with 12 entries and a batch of 5: max starts at 7, so the first pass builds 5–9 (max
    /// 2), and the second builds 10–11, reaches index 12, sets stopShowNode and leaves the loop
    /// after the wait because max is 0. With 5 or fewer entries, max is not positive and nothing
    /// more is built.
    /// </summary>
    private IEnumerator showNode()
    {
        int index = showNodeCountOnce;
        int max = _showDataList.Count - showNodeCountOnce;

        while (max > 0)
        {
            // Checked once per batch, so Init or a new ShowScrollView can stop a build that is
            // already running.
            if (stopShowNode)
            {
                break;
            }

            for (int i = index; i < index + showNodeCountOnce; i++)
            {
                if (i >= _showDataList.Count)
                {
                    stopShowNode = true;
                    break;
                }

                GameObject obj = Instantiate(presentNode) as GameObject;
                obj.GetComponent<PresentNode_V3>().Init(_showDataList[i]);
                obj.transform.SetParent(scrollRect.content);
                obj.transform.localScale = new Vector3(1, 1, 1);
                obj.transform.localPosition = new Vector3(0, 0, 0);
                obj.name = "PresentNode";

                // Counts down the nodes still to build; the outer loop ends when it reaches zero.
                max--;
            }

            index += showNodeCountOnce;
            yield return new WaitForSeconds(contentUpdateTime);
        }
    }

    public List<present_data> getShowDataList()
    {
        return _showDataList;
    }

    public void SetShowDataList(List<present_data> data)
    {
        _showDataList = data;
    }



    /// <summary>
    /// Only the counter label is updated here; the OK button state is refreshed separately through
    /// UpdateBatchReceiveOkButton.
    /// </summary>
    public void AddReciveData(present_data data)
    {
        receiveDataList.Add(data);
        setBatchReceiveTitleVaule();
    }

    public void DeleteReceiveData(present_data data)
    {
        // List.Remove removes the first equal entry, and it does nothing if the present was never
        // added.
        receiveDataList.Remove(data);
        setBatchReceiveTitleVaule();
    }

    public void SortButton()
    {
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
        presentSortPopupPanel.SetActive(true);

        presentSortPopup.Init();
        presentSortPopup.Appear();
    }



    /// <summary>
    /// Asks the scene manager for the next block by adding 500 to its current offset. offsetNumber
    /// gets the same step so the limit label in the next Init counts the earlier blocks.
    /// </summary>
    public void NextButton()
    {
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
        int offsetNum = presentBoxSceneManager_V3.GetCurrentOffsetNum();
        offsetNum += 500;
        offsetNumber += 500;
        presentBoxSceneManager_V3.UpdatePresentPopup(offsetNum);
    }

    private void setNextButtonActive(bool active)
    {
        if (active)
        {
            nextButton.GetComponent<Button>().image.color = Color.white;
            nextButtonText.color = Color.white;
            nextButton.GetComponent<Button>().enabled = true;
            // Children are found by exact name ("ButtonAnimation", "NextButonText"), so renaming
            // them in the prefab makes FindChild return null here.
            nextButton.transform.FindChild("ButtonAnimation").gameObject.SetActive(true);
            nextButton.transform.FindChild("NextButonText").GetComponent<Image>().color = Color.white;
        }
        else
        {
            nextButton.GetComponent<Button>().image.color = Color.gray;
            nextButtonText.color = Color.gray;
            nextButton.GetComponent<Button>().enabled = false;
            nextButton.transform.FindChild("ButtonAnimation").gameObject.SetActive(false);
            nextButton.transform.FindChild("NextButonText").GetComponent<Image>().color = Color.gray;
        }
    }

    private void setSortButtonActive(bool active)
    {
        if (active)
        {
            sortButton.GetComponent<Button>().image.color = Color.white;
            sortButton.GetComponent<Button>().enabled = true;
        }
        else
        {
            sortButton.GetComponent<Button>().image.color = Color.gray;
            sortButton.GetComponent<Button>().enabled = false;
        }
    }

    /// <summary>
    /// Disabling the Button component makes it ignore clicks, and the gray tint plus the "Txt"
    /// child show that state.
    /// </summary>
    private void setBatchReceiveButtonActive(bool active)
    {
        if (active)
        {
            batchReceiveButton.GetComponent<Button>().image.color = Color.white;
            batchReceiveButton.GetComponent<Button>().enabled = true;
            batchReceiveButton.transform.FindChild("Txt").GetComponent<Image>().color = Color.white;
        }
        else
        {
            batchReceiveButton.GetComponent<Button>().image.color = Color.gray;
            batchReceiveButton.GetComponent<Button>().enabled = false;
            batchReceiveButton.transform.FindChild("Txt").GetComponent<Image>().color = Color.gray;
        }
    }

    /// <summary>
    /// Receive and sell share the same selection UI; only okButtonType, the title sprites and how
    /// each node is prepared differ.
    /// </summary>
    public void BatchReceiveButton()
    {
        okButtonType = BatchButtonType.Receive;
        setBatchReceiveTitle();
        setNodeToWaitForSelect();
    }

    public void BatchSellButton()
    {
        okButtonType = BatchButtonType.Sell;
        setBatchReceiveTitle();
        setNodeToWaitForSelect();
    }


    public BatchButtonType GetOkButtonType()
    {
        return okButtonType;
    }

    /// <summary>
    /// Swaps the normal button bar for the confirm bar, locks the tabs so the list cannot change
    /// while picking, and puts every built node into selectable mode. Only nodes already under
    /// content are visited.
    /// </summary>
    private void setNodeToWaitForSelect()
    {
        setPresentButtonViewAppear(false);
        setBatchReceiveConfirmButtonViewAppear(true);
        presentTabView.SetTabButtonEnabled(false);
        UpdateBatchReceiveOkButton();
        setBatchReceiveTitleActive(true);

        foreach (Transform obj in scrollRect.content)
        {
            PresentNode_V3 node = obj.GetComponent<PresentNode_V3>();

            if (okButtonType == BatchButtonType.Sell)
            {
                node.setReceiveButtonActive(false);
                // 売却不可フラグ設定
                PresentSceneContent_V3.PresentData presentData = PresentSceneContent_V3.PresentData.createObject(node.getData());
                PresentSceneContent_V3.PresentsObject presentsObj = PresentSceneContent_V3.PresentsObject.createObject(presentData);

                // A present cannot be sold if its ID is on the PresentsList not-selectable list or
                // if its sale cost is 0. Such nodes show the panel and get no select button.
                if (PresentsList.search_not_selectid(presentsObj.getID()) || presentsObj.m_sale_cost == 0)
                {
                    node.SetCannotSellPanelActive(true);
                    node.SetButtonWaitForSelect(false);
                }
                else
                {
                    node.SetCannotSellPanelActive(false);
                    node.SetButtonWaitForSelect(true);
                }
            }
            else if(okButtonType == BatchButtonType.Receive)
            {
                // In receive mode each node starts out unselected but selectable.
                node.SetNodeToOnSelect(false);
                node.SetButtonWaitForSelect(true);
            }
        }

    }

    /// <summary>
    /// Sends the confirm press to the flow chosen when batch mode was entered.
    /// </summary>
    public void OkButton()
    {
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
        if (okButtonType == BatchButtonType.Receive)
        {
           	// The flow first checks the per-kind limits for the whole selection, then asks for
           	// confirmation.
           	batchReceivePresent ();
        }
        else if (okButtonType == BatchButtonType.Sell)
        {
            batchSellPresent();
        }
    }

    private void batchReceivePresent()
    {
        if (batchReceiveCanRecive())
        {
            // The id list is taken now, before the popup opens, so the request uses the selection
            // as it was when OK was pressed.
            List<string> receiveIdList = getReceiveIdList();

            commonPopupPanel.gameObject.SetActive(true);
            GameObject obj = Instantiate(commonPopup.gameObject) as GameObject;
            obj.transform.SetParent(commonPopupPanel);
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.GetComponent<CommonPopup_V3>().Init("選択したカードを受け取りますが\nよろしいですか？",
                () =>
                {
                    // Jobs are queued in order: ticket, receive (with the current tab kind), then
                    // reload save data. StartConnet runs them, and connetFlag lets Update catch
                    // the moment the queue empties.
                    SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_PRESENTS));
                    SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createReceivePresentsThread(receiveIdList, (int)presentTabView.GetCurrent(), NetworkSetting.IS_DUMMY_CONNECT_PRESENTS));
                    SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createLoadSaveDataThread());
                    SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
                    connetFlag = true;
                },
                () =>
                {
                    // The cancel callback only unlocks the tabs; the view stays in selection mode
                    // with the current choices.
                    presentTabView.SetTabButtonEnabled(true);
                }
            );
        }
        else
        {
            commonPopupPanel.gameObject.SetActive(true);
            GameObject obj = Instantiate(commonInformationPopup) as GameObject;
            obj.transform.SetParent(commonPopupPanel);
            obj.transform.localScale = new Vector3(1, 1, 1);
            // Shown when any kind would go past its limit; nothing is queued.
            obj.GetComponent<CommonPopup_V3>().Init("上限に達しているため受け取れません。");

        }
    }

    /// <summary>
    /// Asks to confirm a batch sale and shows the current capital and the capital after the sale.
    /// On OK it queues ticket, dispose and reload jobs like the receive flow.
    /// </summary>
    private void batchSellPresent()
    {
        commonPopupPanel.gameObject.SetActive(true);
        GameObject obj = Instantiate(commonPopup.gameObject) as GameObject;
        obj.transform.SetParent(commonPopupPanel);
        obj.transform.localScale = new Vector3(1, 1, 1);

        string text = "選択したプレゼントを売却しますが\nよろしいですか？\n";
        int sellAmount = getPresentSellPrice();
        text += GlobalDatas.m_userdata.m_capital + "CAPITAL → ";
        // Example: capital 1000 and a sell total of 250 give "1000CAPITAL → 1250CAPITAL", with the
        // second figure in red.
        text += "<color=red>" + (sellAmount + GlobalDatas.m_userdata.m_capital) + "</color>CAPITAL";

        obj.GetComponent<CommonPopup_V3>().Init(text,
            () =>
            {
                SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_PRESENTS));
                // Here the ids and the price are read again when OK is pressed, not when the popup
                // was opened.
                SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createPresentDisposelThread(getReceiveIdList(), getPresentSellPrice(), NetworkSetting.IS_DUMMY_CONNECT_PRESENTS));
                SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createLoadSaveDataThread());
                SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
                connetFlag = true;
            },
            () =>
            {
                presentTabView.SetTabButtonEnabled(true);
            }
        );
    }



    /// <summary>
    /// Sell total of the current selection.
    /// </summary>
    private int getPresentSellPrice()
    {
        return getPresentSellPrice(receiveDataList);
    }

    /// <summary>
    /// 売却額の合計
    /// </summary>
    public int getPresentSellPrice(List<present_data> receiveDataList)
    {
        // kind is read but not used in the sum below.
        PresentBoxSceneManager_V3.ItemKind kind = presentTabView.GetCurrent();
        int total = 0;

        // Each entry's sell value comes from a new non-saved object built from its card_id. Types
        // not listed add nothing, so an empty list totals 0.
        foreach (present_data data in receiveDataList)
        {
            if (data.type == (int)COMMODITY_KIND.KIND_UNIT)
            {
                MSObject ms = MSObject.createObjectNoSave((int)data.card_id, 1, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT);
                total += ms.getDisposalCapital();
            }
            else if (data.type == (int)COMMODITY_KIND.KIND_CHARACTER_CARD_ID)
            {
                CharaObject chara = CharaObject.createObjectNoSave((int)data.card_id, 1);
                total += chara.getDisposalCapital();
            }
            else if (data.type == (int)COMMODITY_KIND.KIND_SHIP)
            {
                WSObject ship = WSObject.createObjectNoSave((int)data.card_id, 1, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT);
                total += ship.getDisposalCapital();
            }
            else if (data.type == (int)COMMODITY_KIND.KIND_OP)
            {
                OpObject op = OpObject.createObjectNoSave((int)data.card_id, 0);
                total += op.getDisposal();
            }
            else if (data.type == (int)COMMODITY_KIND.KIND_ITEM)
            {
                // The loop keeps the last entry in m_itemInfoList with a matching ID. If none
                // matches, the default ItemInfo's price is added.
                DataBaseItem.ItemInfo itemInfo = new DataBaseItem.ItemInfo();

                foreach (DataBaseItem.ItemInfo info in DataBaseItem.m_itemInfoList)
                {
                    if (info.ID == data.card_id)
                    {
                        itemInfo = info;
                    }
                }
                total += itemInfo.DisaposalPrice;
            }
        }

        return total;
    }

    /// <summary>
    /// Enables OK only when at least one present is selected, and grays out its text and animation
    /// when none is. The confirm sound plays on every call, including the calls from
    /// setNodeToWaitForSelect and SelectAllButton.
    /// </summary>
    public void UpdateBatchReceiveOkButton()
    {
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
        List<string> recriveIdList = getReceiveIdList();
        if (recriveIdList.Count == 0)
        {
            batchReceiveOKButton.image.color = Color.gray;
            batchReceiveOKButton.transform.FindChild("ButtonAnimation").gameObject.SetActive(false);
            batchReceiveOKButtonText.color = Color.gray;
            batchReceiveOKButton.enabled = false;
        }
        else
        {
            batchReceiveOKButton.image.color = Color.white;
            batchReceiveOKButton.transform.FindChild("ButtonAnimation").gameObject.SetActive(true);
            batchReceiveOKButtonText.color = Color.white;
            batchReceiveOKButton.enabled = true;
        }
    }

    /// <summary>
    /// Leaves batch mode: the bars and tabs are restored, every node goes back to its normal
    /// receive button without the cannot-sell panel, and the selection and counter are reset.
    /// </summary>
    public void BatchReceiveCancelButton()
    {
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_Off_SE);
        setPresentButtonViewAppear(true);
        setBatchReceiveConfirmButtonViewAppear(false);
        presentTabView.SetTabButtonEnabled(true);

        foreach (Transform obj in scrollRect.content)
        {
            obj.GetComponent<PresentNode_V3>().SetButtonWaitForSelect(false);
            obj.GetComponent<PresentNode_V3>().SetNodeToOnSelect(false);
            obj.GetComponent<PresentNode_V3>().setReceiveButtonActive(true);
            obj.GetComponent<PresentNode_V3>().SetCannotSellPanelActive(false);
        }

        receiveDataList.Clear();
        setBatchReceiveTitleVaule(true);
        setBatchReceiveTitleActive(false);
    }

    /// <summary>
    /// Clears the selection, sets every node to selectable and unselected, then selects receivable
    /// nodes in order while each kind stays within its limit.
    /// </summary>
    public void SelectAllButton()
    {
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
        receiveDataList.Clear();

        foreach (Transform obj in scrollRect.content)
        {
            obj.GetComponent<PresentNode_V3>().SetButtonWaitForSelect(true);
            obj.GetComponent<PresentNode_V3>().SetNodeToOnSelect(false);
        }
           
        foreach (Transform obj in scrollRect.content)
        {
            // A node is skipped when its own canReceive check fails, whatever the limits say.
            if(obj.GetComponent<PresentNode_V3>().canReceive())
            {
                int type = obj.GetComponent<PresentNode_V3>().GetType();
                int currentItemAmount = 0;

                if (receiveDataList.Count == 0)
                {
                    currentItemAmount = 0;
                }
                else
                {
                    // Counts presents of this type already selected in this pass, by matching the
                    // selected ids against _showDataList.
                    currentItemAmount =  getReceiveIdListItemCount(type);
                }

                // Tests whether one more of this type fits. Example: with 2 of a type already
                // selected, canReceive is asked about 3, and the node is selected only if that
                // passes.
                if (PresentSceneContent_V3.canReceive(type, currentItemAmount + 1))
                {
                    obj.GetComponent<PresentNode_V3>().SetNodeToOnSelect(true);
                }
            }
        }

        // Both refreshes run once after the loop, so the counter and OK button show the final
        // selection.
        setBatchReceiveTitleVaule();
        UpdateBatchReceiveOkButton();
    }


    /// <summary>
    /// Polls every frame for the end of a batch request. The job list must be empty and connetFlag
    /// set, which keeps an idle queue from triggering the result popup.
    /// </summary>
    void Update()
    {
        if (SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Count == 0 && connetFlag)
        {
            if (okButtonType == BatchButtonType.Receive)
            {
                // Uses the selection count before it is cleared below; that order is why Clear
                // comes after the message.
                string message = receiveDataList.Count + " 件受け取りました。";
                showInformationPopup(message);
            }
            else if(okButtonType == BatchButtonType.Sell)
            {
                // The total is computed again from the selection, which must still be filled at
                // this point.
                int sellAmount = getPresentSellPrice();
                string message = receiveDataList.Count + " 件売却ました。\n";
                message += GlobalDatas.m_userdata.m_capital + "CAPITAL → ";
                message += "<color=red>" + (sellAmount + GlobalDatas.m_userdata.m_capital) + "</color>CAPITAL";
                showInformationPopup(message);
            }

            
            receiveDataList.Clear();
            int offsetNum = 0;

            // Reloads from offset 0 after any batch request; connetFlag is cleared so the popup
            // appears only once.
            presentBoxSceneManager_V3.UpdatePresentPopup(offsetNum);
            connetFlag = false;
        }
    }

    /// <summary>
    /// Clears the content for a rebuild. Scrolling is stopped and the ScrollRect disabled while
    /// nodes are destroyed and the height is reset. Destroy takes effect at the end of the frame,
    /// so the old children are still present until then.
    /// </summary>
    private void initContent()
    {
        scrollRect.StopMovement();
        scrollRect.enabled = false;

        foreach (Transform child in scrollRect.content)
        {
            if (child.gameObject.name == "PresentNode")
            {
                Destroy(child.gameObject);
            }
        }

        RectTransform rt = scrollRect.content.GetComponent<RectTransform>();
        // Height is node height times the count in _showDataList at the time of the call; for
        // example, a 150-unit node and 12 entries give 1800.
        float sizeDeltaY = presentNode.GetComponent<RectTransform>().sizeDelta.y * _showDataList.Count;
        rt.sizeDelta = new Vector2(rt.sizeDelta.x, sizeDeltaY);
        scrollRect.enabled = true;
    }


    /// <summary>
    /// Filters the server array by tab kind. All copies every entry, the single-kind tabs keep
    /// entries whose type equals the tab's numeric value, and etc keeps types 6 and above. Any
    /// other kind returns an empty list.
    /// </summary>
    public List<present_data> getShowDataList(int kind, present_data[] dataList)
    {
        List<present_data> showDataList = new List<present_data>();

        switch ((PresentBoxSceneManager_V3.ItemKind)kind)
        {
            case PresentBoxSceneManager_V3.ItemKind.All:
                foreach (present_data data in dataList)
                {
                    showDataList.Add(data);
                }

                break;
            case PresentBoxSceneManager_V3.ItemKind.Unit:
            case PresentBoxSceneManager_V3.ItemKind.Ship:
            case PresentBoxSceneManager_V3.ItemKind.Character:
            case PresentBoxSceneManager_V3.ItemKind.OP:
            case PresentBoxSceneManager_V3.ItemKind.Item:
                foreach (present_data data in dataList)
                {
                    if (data.type == kind)
                    {
                        showDataList.Add(data);
                    }
                }

                break;
            case PresentBoxSceneManager_V3.ItemKind.etc:
                foreach (present_data data in dataList)
                {
                    if (data.type >= 6)
                    {
                        showDataList.Add(data);
                    }
                }
                
                break;
            default:
                break;
        }
        
        return showDataList;
    }


    /// <summary>
    /// Maps a node kind to a display label; Item and Capital both map to the same label, and
    /// unknown values map to "etc".
    /// </summary>
    private string getPresentKindText(int kind)
    {
        switch ((PresentNode_V3.Kind)kind)
        {
            case PresentNode_V3.Kind.Dummy:
                return "ダミー";
            case PresentNode_V3.Kind.Unit:
                return "ユニット";
            case PresentNode_V3.Kind.Ship:
                return "戦艦";
            case PresentNode_V3.Kind.Character:
                return "キャラクタ";
            case PresentNode_V3.Kind.Op:
                return "オップションパーツ";
            case PresentNode_V3.Kind.Item:
                return "アイテム";
            case PresentNode_V3.Kind.Capital:
                return "アイテム";
            case PresentNode_V3.Kind.Money:
                return "マネー";
            case PresentNode_V3.Kind.GTicket:
                return "Ｇコロシアムチケット";
            case PresentNode_V3.Kind.FreeGashaTicket:
                return "タダガシャチケット";
            case PresentNode_V3.Kind.NormalGashaTicket:
                return "ノーマルガシャチケット";
            case PresentNode_V3.Kind.GoldenGashaTicket:
                return "ゴールドガシャチケット";
            case PresentNode_V3.Kind.Plan:
                return "設計図";
            case PresentNode_V3.Kind.QuestTicket:
                return "クエストチケット";
            case PresentNode_V3.Kind.Rebuild:
                return "リビルドガシャチケット";
            case PresentNode_V3.Kind.PlanTicket:
                return "設計図チケット";
            case PresentNode_V3.Kind.FreeMarketTicket:
                return "無料フリマチケット";
            case PresentNode_V3.Kind.PayMarketTicket:
                return "有料フリマチケット";
            case PresentNode_V3.Kind.MissionCard:
                return "ミッションカード";
            case PresentNode_V3.Kind.PlatinumTicket:
                return "プラチナガシャ券";
            case PresentNode_V3.Kind.ShortTimeTicket:
                return "時短チケット";
            case PresentNode_V3.Kind.BPTicket:
                return "BP回復チケット";
            case PresentNode_V3.Kind.GrowCore:
                return "成長コア";
            case PresentNode_V3.Kind.SeriesCore:
                return "シリーズコア";
            default:
                return "etc";
        }
    }

    /// <summary>
    /// Checks every kind code from 0 to 23 against its limit using the number currently selected of
    /// that kind. The first failure returns false, so one kind over its limit blocks the whole
    /// batch.
    /// </summary>
    private bool batchReceiveCanRecive()
    {
        int lastItemEnum = 23;
        for (int i = 0; i <= lastItemEnum; i++)
        {
            int currentItemAmount = getReceiveIdListItemCount(i);
            bool canRecive = PresentSceneContent_V3.canReceive(i,  currentItemAmount);
            if (!canRecive)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Counts selected presents of the given type. Each selected id is looked up in _showDataList,
    /// so an id missing from the shown list counts as nothing, and duplicate ids in the shown list
    /// are counted each time. The cost grows with selection size times list size.
    /// </summary>
    public int getReceiveIdListItemCount(int kind)
    {
        int amount = 0;
        List<string> recriveIdList = getReceiveIdList();
        foreach (string id in recriveIdList)
        {
            foreach(present_data data in _showDataList)
            {
                if (data.id == id)
                {
                    if (data.type == kind)
                    {
                        amount++;
                    }
                }
            }
        }

        return amount;
    }
    /// <summary>
    /// Counts the entries of the given type in the shown list, whether or not they are selected.
    /// </summary>
    private int getShowDataIdListItemCount(int kind)
    {
        int amount = 0;

        foreach (present_data data in _showDataList)
        {
            if (data.type == kind)
            {
                amount++;
            }
        }

        return amount;
    }

    /// <summary>
    /// Index 0 of both sprite arrays is used for receive and index 1 for sell. If the sell number
    /// sprite is null, the previous one stays. SetNativeSize then resizes both images to their
    /// sprites.
    /// </summary>
    private void setBatchReceiveTitle()
    {
        if (okButtonType == BatchButtonType.Receive)
        {
            batchReceiveTitle.GetComponent<Image>().sprite = batchTitleSp[0];
            batchReceiveTitle.FindChild("NumTitle").GetComponent<Image>().sprite = batchNumberTitleSp[0];
        }
        else if (okButtonType == BatchButtonType.Sell)
        {
            batchReceiveTitle.GetComponent<Image>().sprite = batchTitleSp[1];

            if (batchNumberTitleSp[1] != null)
            {
                batchReceiveTitle.FindChild("NumTitle").GetComponent<Image>().sprite = batchNumberTitleSp[1];
            }
        }
        batchReceiveTitle.GetComponent<Image>().SetNativeSize();
        batchReceiveTitle.FindChild("NumTitle").GetComponent<Image>().SetNativeSize();
    }

    /// <summary>
    /// With init set, the label shows "0" whatever the selection holds; otherwise it shows the
    /// selection count.
    /// </summary>
    private void setBatchReceiveTitleVaule (bool init = false)
    {
        Text t =  batchReceiveTitle.FindChild("BatchReceiveNum").GetComponent<Text>();
        if (init)
        {
            t.text = "0";
        }
        else
        {
            t.text = receiveDataList.Count.ToString();
        }
    }

    private void setBatchReceiveTitleActive(bool active)
    {
        batchReceiveTitle.gameObject.SetActive(active);
    }


    /// <summary>
    /// Slides the normal button bar to the visible or hidden X and keeps its Y.
    /// </summary>
    private void setPresentButtonViewAppear(bool appear)
    {
        if (appear)
        {
            presentButtonView.localPosition = new Vector3(ButtonAppearX, presentButtonView.localPosition.y, 0);
        }
        else
        {
            presentButtonView.localPosition = new Vector3(ButtonDisappearX, presentButtonView.localPosition.y, 0);
        }
    }
    private void setBatchReceiveConfirmButtonViewAppear(bool appear)
    {
        if (appear)
        {
            BatchReceiveConfirmButtonView.localPosition = new Vector3(ButtonAppearX, BatchReceiveConfirmButtonView.localPosition.y, 0);
        }
        else
        {
            BatchReceiveConfirmButtonView.localPosition = new Vector3(ButtonDisappearX, BatchReceiveConfirmButtonView.localPosition.y, 0);
        }
    }

    /// <summary>
    /// Builds a one-button information popup under the shared popup panel and makes sure that panel
    /// is active.
    /// </summary>
    private void showInformationPopup(string text)
    {
        GameObject obj = Instantiate(commonInformationPopup) as GameObject;
        obj.transform.SetParent(commonPopupPanel);
        obj.transform.localScale = new Vector3(1, 1, 1);
        commonPopupPanel.gameObject.SetActive(true);
        obj.GetComponent<CommonPopup_V3>().Init(text);
    }


    /// <summary>
    /// Returns a new list of the selected ids in selection order each time, so callers can keep it
    /// after the selection changes.
    /// </summary>
    private List<string> getReceiveIdList()
    {
        List<string> recriveIdList = new List<string>();
        foreach (present_data data in receiveDataList)
        {
            recriveIdList.Add(data.id);
        }

        return recriveIdList;
    }


}
