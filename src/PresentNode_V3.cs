/*
 * A Unity component that drives one row of a present list. Init fills the row's labels, icon, name
 * and expiry from a present_data record and finds scene objects by hierarchy name. ReceiveButton
 * checks the player's storage or cap for one more item, queues three network threads and starts
 * the connection, then sets connetFlag. Update polls every frame; once the shared thread list is
 * empty while the flag is set, it shows a "received" popup and asks the scene manager to refresh
 * the list. For batch receipt, OnSelectButton toggles this row in the scroll view's receive list.
 * Init must run first, because presentData and the scene references are assigned only there.
 */
using static PrilaLio.GameConnectProt;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PresentNode_V3 : MonoBehaviour
{
    /// <summary>
    /// Kinds are compared with presentData.type through int casts, so declaration order fixes the
    /// codes: Dummy is 0, Unit 1, Ship 2, Character 3, Op 4, Item 5, Capital 6, and so on up to
    /// SeriesCore at 23. Inserting or reordering entries shifts every later code, including the raw
    /// numbers 15 to 18 matched in getPresentTypeName.
    /// </summary>
    public enum Kind
    {
        Dummy, Unit, Ship, Character, Op, Item, Capital, Money, GTicket,
        FreeGashaTicket, NormalGashaTicket, GoldenGashaTicket, Plan, QuestTicket, Rebuild, PlanTicket, FreeMarketTicket, PayMarketTicket,
        MissionCard, PlatinumTicket, ShortTimeTicket, BPTicket, GrowCore , SeriesCore
    };
    #region Inspecter
    [SerializeField] private Text limitTime;        //期限
    [SerializeField] private Text title;            //受け取りボタンの上にあるタイトル
    [SerializeField] private RawImage image;        //画像
    [SerializeField] private Text name;             //プレゼントの名前
    [SerializeField] private Text armed;            //武装
    [SerializeField] private Text information;      //インフォメーションの文
    [SerializeField] private Button receiveButton;  //受け取りボタン
    [SerializeField] private Image receiveButtonText; // 受け取りボタン
    [SerializeField] private Button onSelectButton; // 選択
    [SerializeField] private GameObject onSelectImage; // 選択
    [SerializeField] private Sprite[] receiveButtonSp;//受け取れるボタン
    /// <summary>
    /// setReceiveButtonActive reads index 0 for the disabled look and index 1 for the enabled look,
    /// so this array needs at least two sprites.
    /// </summary>
    [SerializeField] private Sprite[] receiveButtonTextSp;//受け取れるボタン
    [SerializeField] private GameObject commonInformationPopup;//写真ポップアップ
    [SerializeField] private Transform commonPopupPanel;//写真ポップアップ
    [SerializeField] private PresentIcon_V3 presentIcon; //P版
    [SerializeField] private Transform cannotSellPanel; //P版
    #endregion

    PrilaLio.GameConnectProt.present_data presentData;
    PresentBoxSceneManager_V3 presentBoxSceneManager;
    PresentScrollView_V3 presentScrollView;
    /// <summary>
    /// Set by ReceiveButton after the request starts. Update clears it on error or once it has
    /// reacted, so the success popup is shown at most once per request.
    /// </summary>
    bool connetFlag;
    bool isOnSelect;
    static ConnectDoor_V3.CallBack gua;
    void Update()
    {
        // On a network error the pending flag is dropped, so a failed receive never reaches the
        // success popup or the list refresh below.
        if (NetworkManager_V3.Instance.isError)
        {
            connetFlag = false;
        }
        // Completion is detected only by the shared thread list becoming empty, so any other
        // request in that list delays this branch. Every node runs this check, but only the node
        // whose flag is set reacts.
        if (NetworkManager_V3.Instance.networkThreadObjectList.Count == 0 && connetFlag)//通信が終了したとき
        {
            Debug.Log(NetworkManager_V3.Instance.networkThreadObjectList.Count + " 2");
            PresentSceneContent_V3.PresentData current = PresentSceneContent_V3.PresentData.createObject(presentData);
            PresentSceneContent_V3.PresentsObject obj = PresentSceneContent_V3.PresentsObject.createObject(current);
            string str = "<color=#ffff00>" + obj.m_cardName + "</color>\nを受け取りました。";
            showInformationPopup(str);
            int offset = 0;
            presentBoxSceneManager.UpdatePresentPopup(offset);
            connetFlag = false;
        }
    }

    /*
     * @function  新しくPrefabをinstantiateした際に、データを埋めてくれる関数
     */
    public void Init(PrilaLio.GameConnectProt.present_data data)
    {
        // GameObject.Find returns null when "Canvas" or "PresentBoxSceneManager" is not in the
        // scene, and the chained member access then throws a NullReferenceException.
        commonPopupPanel = GameObject.Find("Canvas").transform.Find("CommonPopupPanel");
        presentBoxSceneManager = GameObject.Find("PresentBoxSceneManager").GetComponent<PresentBoxSceneManager_V3>();
        presentScrollView = GameObject.Find("Canvas").transform.Find("PresentPopup/PresentListScrollView").GetComponent<PresentScrollView_V3>();
        presentData = data;
        // The text is read as "title,information". Only the first two pieces are used; without a
        // comma Split yields one element and index 1 throws IndexOutOfRangeException.
        if (data.text != null)
        {
            title.text = data.text.Split(',')[0];
            information.text = data.text.Split(',')[1];
        }
        // The type is clamped to at most 6 for icon selection. Types 0 to 5 pass through, while a
        // type such as 12 becomes 6 and falls to setEtcIcon, as do 0 and any negative value.
        int offset = 0;
        if (data.type < 6)
            offset = data.type;
        else
            offset = 6;

        image.texture = getPresentTexture(data.card_id);

        setPresentIcon(data, offset);
        setName(data);

        //ふれーむそうるぷろぉぶくすとかは大きく
        if (presentData.type == (int)Kind.Ship)
        {
            image.GetComponent<RectTransform>().sizeDelta = new Vector2(163f, 70f);
        }

        // When checkTimeLimit returns true for this limit against the scene manager's current
        // time, the same limit text is wrapped in a red color tag.
        DateTime limit = PresentSceneContent_V3.getLimitTimeDateTime(data.time);
        DateTime now = presentBoxSceneManager.GetNowTime();
        bool checkLimit = PresentSceneContent_V3.checkTimeLimit(limit, now);
        if (checkLimit)
        {
            limitTime.text = string.Format("<color=red>{0}</color>", getLimitTimeString(data.time));
        }//期限が過ぎている場合
        else
        {
            limitTime.text = getLimitTimeString(data.time);
        }

        // The cannot-sell panel always starts hidden, and other code can turn it on later through
        // SetCannotSellPanelActive.
        SetCannotSellPanelActive(false);
    }

    public void ReceiveButton()
    {
        SoundManager_V3.Instance.PlaySE(SoundManager_V3.Instance.Confirm_SE);
        // canReceive tests whether the player can hold one more item of this type. If not, no
        // request is sent and the cap message below is shown instead.
        if (canReceive())
        {
            // The button is disabled before sending, so repeated taps cannot queue a second
            // receive for the same present id.
            transform.Find("Panel/ReceiveButton").GetComponent<Button>().enabled = false;
            List<string> list = new List<string>();
            list.Add(presentData.id);
            // A ticket fetch, the receive request for this single id with its item kind as an int,
            // and a save-data reload are added in this order before StartConnet is called.
            NetworkManager_V3.Instance.networkThreadObjectList.Add( NetworkManager_V3.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_PRESENTS, false, string.Empty));
            NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createReceivePresentsThread(list, (int)getItemKind(), NetworkSetting.IS_DUMMY_CONNECT_PRESENTS));
            NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createLoadSaveDataThread(false));
            Debug.Log(NetworkManager_V3.Instance.networkThreadObjectList.Count);
            NetworkManager_V3.Instance.StartConnet();
            // The flag is raised only after the threads are queued and started, and Update then
            // waits for the list to empty.
            connetFlag = true;
        }
        else
        {
            string str = PresentSceneContent_V3.getPresentTypeName(presentData) + "が\n上限に達しているため受け取れません。";
            showInformationPopup(str);
        }
    }

    public void HomeButton()
    {
        SoundManager_V3.Instance.PlaySE(SoundManager_V3.Instance.Confirm_SE);
        // The scene load runs inside the callback given to StartConnection, so it happens only
        // when that call invokes the delegate.
        ConnectCanvas_V3.Instance.StartConnection(delegate { Application.LoadLevel("HomeScene_V3"); });
    }

    //--------------以下、まとめて受け取るためのもの-------------
    public void SetButtonWaitForSelect(bool flag)
    {
        // Shows or hides the per-row select button used when presents are received in a batch.
        onSelectButton.gameObject.SetActive(flag);
    }

    public void OnSelectButton()
    {
        SoundManager_V3.Instance.PlaySE(SoundManager_V3.Instance.Confirm_SE);
        //受け取りリストの個数を取ってくる
        int receiveListItemCount = presentScrollView.getReceiveIdListItemCount(presentData.type);
        //すでに選択されていた場合、選択を元に戻す
        if (isOnSelect) { SetNodeToOnSelect(false); }

        //選択ボタンがOkボタンのときは受け取れる個数をこえていたら受け取る選択をできないように
        else if (getBatchType() == PresentScrollView_V3.BatchButtonType.Receive)
        {
            // For example, with 3 presents of this type already selected, canReceive is asked
            // about 4. A refusal leaves the row unselected and shows the cap message.
            if (PresentSceneContent_V3.canReceive(presentData.type, receiveListItemCount + 1))
            {
                SetNodeToOnSelect(true);
            }
            else
            {
                string str = PresentSceneContent_V3.getPresentTypeName(presentData) + "が\n上限に達しているため受け取れません。";
                showInformationPopup(str);
            }
        }
        //選択されていなかった場合、選択状態にする
        else{
            SetNodeToOnSelect(true);
        }
        // The batch OK button is refreshed after every tap, including deselects and refused
        // selections.
        presentScrollView.UpdateBatchReceiveOkButton();
    }

    /// <summary>
    /// Selection state is kept in three places at once: the highlight image, isOnSelect and the
    /// scroll view's receive list. This method updates all three together.
    /// </summary>
    public void SetNodeToOnSelect(bool flag)
    {
        onSelectImage.SetActive(flag);
        isOnSelect = flag;
        if (flag) { presentScrollView.AddReciveData(this.presentData); }
        else { presentScrollView.DeleteReceiveData(this.presentData); }
    }

    public bool IsOnSelect() { return isOnSelect; }
    public string GetID() { return presentData.id; }
    public present_data getData() { return presentData; }
    /// <summary>
    /// This member hides object.GetType() whenever the call is made through a PresentNode_V3
    /// reference, returning the present type code instead of a System.Type.
    /// </summary>
    public int GetType() { return presentData.type; }

    //枯渇設計図とか使えないので受け取れなくする
    public void setReceiveButtonActive(bool active)
    {
        // Both branches rely on the button having a child named "ButtonAnimation" and an Animator
        // component. The disabled state turns gray, stops the animation and swaps in text sprite
        // 0.
        if (active)
        {
            receiveButton.transform.Find("ButtonAnimation").gameObject.SetActive(true);
            receiveButton.GetComponent<Animator>().enabled = true;
            receiveButton.image.color = Color.white;

            receiveButtonText.sprite = receiveButtonTextSp[1];
            receiveButton.enabled = true;
        }
        else
        {
            receiveButton.transform.Find("ButtonAnimation").gameObject.SetActive(false);
            receiveButton.GetComponent<Animator>().enabled = false;
            receiveButton.image.color = Color.gray;

            receiveButtonText.sprite = receiveButtonTextSp[0];
            receiveButton.enabled = false;
        }
    }

    public void SetCannotSellPanelActive(bool active)
    {
        cannotSellPanel.gameObject.SetActive(active);
    }


    

    /*
     * @function パス
     * @parameta
     * @description プレゼント一括受け取りで使う、get〜thread系のパスワードを判別する
     */
    private PresentBoxSceneManager_V3.ItemKind getItemKind()
    {
        // Only the five collectible kinds map to their own ItemKind; every other type, including
        // currencies and tickets, becomes etc.
        switch ((Kind)presentData.type)
        {
            case Kind.Unit: return PresentBoxSceneManager_V3.ItemKind.Unit;
            case Kind.Ship: return PresentBoxSceneManager_V3.ItemKind.Ship;
            case Kind.Character: return PresentBoxSceneManager_V3.ItemKind.Character;
            case Kind.Op: return PresentBoxSceneManager_V3.ItemKind.OP;
            case Kind.Item: return PresentBoxSceneManager_V3.ItemKind.Item;
            default: return PresentBoxSceneManager_V3.ItemKind.etc;
        }
    }
    private void setName(PrilaLio.GameConnectProt.present_data data)
    {
        // The display object is built from the presentData field, not from the data parameter.
        // Init passes the same record to both, so they agree there.
        PresentSceneContent_V3.PresentData preData = PresentSceneContent_V3.PresentData.createObject(presentData);
        PresentSceneContent_V3.PresentsObject presentsObject = PresentSceneContent_V3.PresentsObject.createObject(preData);

        switch ((Kind)data.type)
        {
            case Kind.Unit:
            case Kind.Ship:
                // Inside this class, name is the Text field declared above, not the inherited
                // Object name of the GameObject.
                name.text = presentsObject.m_cardName;
                armed.text = "武装：" + presentsObject.m_weaponName;
                break;
            case Kind.Capital:
                name.text = presentsObject.m_cardName;
                armed.text = presentsObject.getValue() + " CPAITAL";
                break;
            default:
                name.text = presentsObject.m_cardName;
                // The weapon label is hidden for kinds other than Unit, Ship and Capital. None of
                // the branches turns it back on.
                armed.gameObject.SetActive(false);
                break;
        }
    }


    private PresentScrollView_V3.BatchButtonType getBatchType()
    {
        // The scroll view is looked up by its full path on each call, and the OK button type
        // decides whether OnSelectButton applies cap checks.
        PresentScrollView_V3 presentScroolView = GameObject.Find("Canvas/PresentPopup/PresentListScrollView").GetComponent<PresentScrollView_V3>();
        return presentScroolView.GetOkButtonType();
    }


    private string getPresentTypeName()
    {
        PresentSceneContent_V3.PresentData preData = PresentSceneContent_V3.PresentData.createObject(presentData);
        PresentSceneContent_V3.PresentsObject presentsObject = PresentSceneContent_V3.PresentsObject.createObject(preData);

        // This maps type codes to display names. Cases 15 to 18 are matched as raw numbers, and
        // unmatched types fall back to the card name.
        switch (presentsObject.getType())
        {
            case (int)PresentNode_V3.Kind.Unit: return "MS";
            case (int)PresentNode_V3.Kind.Ship: return "戦艦";
            case (int)PresentNode_V3.Kind.Character: return "キャラクター";
            case (int)PresentNode_V3.Kind.Op: return "オプションパーツ";
            case (int)PresentNode_V3.Kind.Item: return "アイテム";
            case (int)PresentNode_V3.Kind.Capital: return "Capital";
            case (int)PresentNode_V3.Kind.Money: return "マネー";
            case (int)PresentNode_V3.Kind.GTicket: return "Ｇコロシアムチケット";
            case (int)PresentNode_V3.Kind.FreeGashaTicket: return "フリーガシャ券";
            case (int)PresentNode_V3.Kind.NormalGashaTicket: return "ノーマルガシャチケット";
            case (int)PresentNode_V3.Kind.GoldenGashaTicket: return "ゴールドガシャ券";
            case (int)PresentNode_V3.Kind.Plan: return "設計図";
            case (int)PresentNode_V3.Kind.QuestTicket: return "クエストキー";
            case (int)PresentNode_V3.Kind.Rebuild: return "リビルドガシャ券";
            case 15: return "無料フリマチケット";
            case 16: return "フリマチケット";
            case 17: return "プラチナガシャ";
            case 18: return "プレミアムポイント";
            default: return presentsObject.m_cardName;
        }
    }

    private Texture getPresentTexture(long id)
    {
        string resName = GameParameter.getThumbnailPath(id);
        return IResTextureManager.getTexture(resName);
    }

    private string getLimitTimeString(string timeData)
    {
        // Characters 0–1 follow "20" to form the year, then 2–3 month, 4–5 day, 6–7 hour and 8–9
        // minute, so at least 10 characters are required. The "" between two chars makes them
        // concatenate as text instead of adding their char codes.
        string year = "20" + timeData[0] + timeData[1];
        string month = timeData[2] + "" + timeData[3];
        string day = timeData[4] + "" + timeData[5];
        string hour = timeData[6] + "" + timeData[7];
        string minute = timeData[8] + "" + timeData[9];
        // The DateTime is built only for validation: int.Parse throws on non-digits, and the
        // constructor throws ArgumentOutOfRangeException on an invalid date or time.
        DateTime limit = new DateTime(int.Parse(year), int.Parse(month), int.Parse(day), int.Parse(hour), int.Parse(minute), 0);
        return "期限: " + year + "年" + month + "月" + day + "日 " + hour + ":" + minute;
    }

    public bool canReceive()
    {
        // Each capped kind compares the current amount plus one with its limit. For example, 100
        // units with storage 100 gives 101 > 100 and returns false. Kinds that only break always
        // pass, and the default case rejects Dummy, GrowCore, SeriesCore and any unknown code.
        switch ((PresentNode_V3.Kind)presentData.type)
        {
            case Kind.Unit:
                if (GlobalDatas.m_userdata.m_units.Count + 1 > GlobalDatas.m_userdata.m_unit_storage)
                    return false;
                else
                    break;
            case Kind.Ship:
                if (GlobalDatas.m_userdata.m_ships.Count + 1 > GlobalDatas.m_userdata.m_ship_storage)
                    return false;
                else
                    break;
            case Kind.Character:
                if (GlobalDatas.m_userdata.m_chars.Count + 1 > GlobalDatas.m_userdata.m_char_storage)
                    return false;
                else
                    break;
            case Kind.Op:
                if (GlobalDatas.m_userdata.m_ops.Count + 1 > GlobalDatas.m_userdata.m_op_storage)
                    return false;
                else
                    break;
            case Kind.Item:
                break;
            case Kind.Capital:
                if (GlobalDatas.m_userdata.m_capital + 1 > 999999999)
                    return false;
                else
                    break;
            case Kind.Money:
                // Money is checked against the same m_capital total and 999999999 limit as
                // Capital.
                if (GlobalDatas.m_userdata.m_capital + 1 > 999999999)
                    return false;
                else
                    break;
            case Kind.GTicket:
                if (GlobalDatas.m_userdata.m_coliseum + 1 > 9999)
                    return false;
                else
                    break;
            case Kind.FreeGashaTicket:
                if (GlobalDatas.m_userdata.m_free_ticket + 1 > 999)
                    return false;
                else
                    break;
            case Kind.NormalGashaTicket:
                break;
            case Kind.GoldenGashaTicket:
                if (GlobalDatas.m_userdata.m_gold_ticket + 1 > 999)
                    return false;
                else
                    break;
            case Kind.Plan:
                if (GlobalDatas.m_userdata.m_design_num + 1 > 9999)
                    return false;
                else
                    break;
            case Kind.QuestTicket:
                break;
            case Kind.Rebuild:
                break;
            case Kind.PlanTicket:
                break;
            case Kind.FreeMarketTicket:
                // The free market ticket is capped at 6 and the paid one at 100.
                if (GlobalDatas.m_userdata.m_flea_market_free + 1 > 6)
                    return false;
                else
                    break;
            case Kind.PayMarketTicket:
                if (GlobalDatas.m_userdata.m_flea_market_pay + 1 > 100)
                    return false;
                else
                    break;
            case Kind.MissionCard:
                break;
            case Kind.PlatinumTicket:
                if (GlobalDatas.m_userdata.m_platinum_ticket + 1 > 999)
                    return false;
                else
                    break;
            case Kind.ShortTimeTicket:
                break;
            case Kind.BPTicket:
                break;
            default:
                return false;
        }
        return true;
    }

    /*
     * @function プレゼントの種類によってアイコンを表示させる
     * @parameta kind プレゼントの種類を表す、PresentNode.Kindを使用するようにしてください
     */
    private void setPresentIcon(PrilaLio.GameConnectProt.present_data data, int kind)
    {
        // The kind argument is Init's clamped offset, not the raw type, so every type from 6
        // upward lands in the default branch.
        switch ((Kind)kind)
        {
            case Kind.Unit: setUnitIcon(data); break;
            case Kind.Ship: setShipIcon(data); break;
            case Kind.Character: setCharacterIcon(data); break;
            case Kind.Op: setOpIcon(data); break;
            case Kind.Item:
                setItemIcon(data); break;
            default: setEtcIcon(data); break;
        }
    }

    private void setUnitIcon(PrilaLio.GameConnectProt.present_data data)
    {
        ListIconData_V3 iconData = new ListIconData_V3();
        iconData.ID = data.card_id;
        iconData.texture = getPresentTexture(data.card_id);
        iconData.kind = ListIconData_V3.Kind.Unit;
        presentIcon.SetIconData(iconData, data);//データをセットしてから
        presentIcon.UpdateIcon();               //そのデータからアイコンの見た目を更新する
    }

    private void setShipIcon(PrilaLio.GameConnectProt.present_data data)
    {
        ListIconData_V3 iconData = new ListIconData_V3();
        iconData.ID = data.card_id;
        iconData.kind = ListIconData_V3.Kind.Ship;
        iconData.texture = getPresentTexture(data.card_id);
        presentIcon.SetIconData(iconData, data);//データをセットしてから
        presentIcon.UpdateIcon();               //そのデータからアイコンの見た目を更新する

    }
    private void setCharacterIcon(PrilaLio.GameConnectProt.present_data data)
    {
        ListIconData_V3 iconData = new ListIconData_V3();
        iconData.ID = data.card_id;
        iconData.kind = ListIconData_V3.Kind.Character;
        iconData.texture = getPresentTexture(data.card_id);
        presentIcon.SetIconData(iconData, data);//データをセットしてから
        presentIcon.UpdateIcon();               //そのデータからアイコンの見た目を更新する
    }
    private void setOpIcon(PrilaLio.GameConnectProt.present_data data)
    {
        ListIconData_V3 iconData = new ListIconData_V3();
        iconData.ID = data.card_id;
        iconData.kind = ListIconData_V3.Kind.OP;
        iconData.texture = getPresentTexture(data.card_id);
        presentIcon.SetIconData(iconData, data);//データをセットしてから
        presentIcon.UpdateIcon();               //そのデータからアイコンの見た目を更新する
    }
    private void setItemIcon(PrilaLio.GameConnectProt.present_data data)
    {
        ListIconData_V3 iconData = new ListIconData_V3();

        DataBaseItem.ItemInfo iteminfo = new DataBaseItem.ItemInfo();
        // This is a linear search that keeps the last matching ID. If nothing matches, the fields
        // of the newly constructed ItemInfo fill the title, description and cost.
        foreach (var info in DataBaseItem.m_itemInfoList)
        {
            if(info.ID == data.card_id)
            {
                iteminfo = info;
            }
        }
        iconData.ID = data.card_id;
        iconData.ItemTitle = iteminfo.Name;
        iconData.ItemInformation = iteminfo.Description;
        iconData.Cost = iteminfo.DisaposalPrice;
        iconData.texture = getPresentTexture(data.card_id);
        iconData.kind = ListIconData_V3.Kind.Item;
        presentIcon.SetIconData(iconData,data);
        presentIcon.UpdateIcon();               //そのデータからアイコンの見た目を更新する
    }
    private void setEtcIcon(PrilaLio.GameConnectProt.present_data data)
    {
        // Unlike the other icon helpers, this one sets neither ID nor kind, so the icon shows only
        // the texture and present data, and its button is turned off.
        ListIconData_V3 iconData = new ListIconData_V3();
        iconData.texture = getPresentTexture(data.card_id);
        presentIcon.SetIconData(iconData, data);//データをセットしてから
        presentIcon.UpdateIcon();               //そのデータからアイコンの見た目を更新する
        presentIcon.ActiveButton(false);        //ボタンは不要なので非アクティブに
    }
    private void showInformationPopup(string text)
    {
        GameObject informationPopup = Instantiate(commonInformationPopup);
        informationPopup.transform.SetParent(commonPopupPanel);
        // SetParent keeps the world transform by default, which can change the local scale under a
        // scaled panel, so the scale is reset to 1 afterward.
        informationPopup.transform.localScale = new Vector3(1, 1, 1);
        // The shared popup panel is activated on every call, and the new popup receives its
        // message through CommonPopup_V3.Init.
        commonPopupPanel.gameObject.SetActive(true);
        informationPopup.GetComponent<CommonPopup_V3>().Init(text);
    }
}
