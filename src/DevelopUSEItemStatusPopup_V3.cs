/*
 * A popup that slides in from the side to show an item's picture, title and description, then
 * slides back out and destroys itself. SetIconData must run before Appear, because init reads the
 * stored icon data. Appearing and closing each swap the text shown on the shared information
 * panel. The use button closes the popup and any open ticket popup, then hands the chosen ticket
 * or item ID to the stored callback.
 */
using UnityEngine;
using System;
using UnityEngine.UI;


public class DevelopUSEItemStatusPopup_V3 : MonoBehaviour
{
    [SerializeField] private RawImage image;
    [SerializeField] private Text title;
    [SerializeField] private Text text;
    /// <summary>
    /// Set in SetIconData and invoked only from OnClickUseButton with the ID of the item being
    /// used.
    /// </summary>
    private USEButtonDelegate CallBackDelegate;
    /// <summary>
    /// Left as an empty string by the SetIconData default, which makes the use button report the
    /// icon's own ID instead.
    /// </summary>
    private string ticketID = null;

    private ListIconData_V3 iconData = null;

    /// <summary>
    /// SWYPEのスピード案
    /// </summary>
    [SerializeField] private float disappearSpeed = 0.2f;

    /// <summary>
    /// appearの再生にかかる時間を指定します
    /// </summary>
    [SerializeField] private float appearSpeed = 0.5f;

    /// <summary>
    /// SWYPEが終わった後の到達地点
    /// </summary>
    [SerializeField] private float DisappearPosX = 760f;

    /// <summary>
    /// ポップアップに情報を渡す(支給枠名・消費枠数)
    /// </summary>
    /// <param name="data"></param>
    public void SetIconData(ListIconData_V3 data,USEButtonDelegate useDelegate,string in_ticketID="")
    {
        this.CallBackDelegate=useDelegate;
        this.iconData = data;
        this.ticketID = in_ticketID;
        // The item info is looked up by the passed ticket ID, or by the icon's own ID when none is
        // given, and the icon's current count is kept.
        DataBaseV3Item.V3ItemInfo iteminfo = DataBaseV3Item.searchIDInfo(string.IsNullOrEmpty(in_ticketID) ? data.ID.ToString() : in_ticketID);
        this.iconData.Renew(iteminfo, this.iconData.ItemCount);

    }

    /// <summary>
    /// ポップアップの出現準備
    /// </summary>
    public void Appear()
    {
        setInformation(true);

        //出現位置をセット
        this.transform.localPosition = new Vector2(DisappearPosX, 0);

        //情報の表示
        init();

        //Appear用のSWYPE実行
        this.StartMove();
    }

    /// <summary>
    /// Disappear用のSWYPE実行
    /// </summary>
    public void Disappear()
    {
        // When the slide ends, iTween calls destroyGameObject by its name through "oncomplete", so
        // that method must keep its name.
        iTween.MoveTo(this.gameObject, iTween.Hash("x", DisappearPosX, "isLocal", true, "time", this.disappearSpeed, "oncomplete", "destroyGameObject"));

    }


    /// <summary>
    /// 「使いません」ボタンの処理
    /// </summary>
    public void CloseButton() {
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
        // Puts the list-scene text back on the information panel before the popup slides away.
        setInformation(false);
        this.Disappear();
    }
    /// <summary>
    /// チケットを使うボタンの処理
    /// </summary>
    public void OnClickUseButton() {
        // CloseButton only starts the slide-out, so the callback below still runs in this frame,
        // before the popup is destroyed.
        CloseButton();
        GameObject ticketpopUpPanelObj = GameObject.Find("TicketPopupPanel");
        if (ticketpopUpPanelObj != null) {
            ticketpopUpPanelObj.GetComponentInChildren<CommonPopup_V3>().Disappear();
        }

        // An empty ticket ID means the item was opened from its icon, so the icon's ID is passed
        // instead.
        if (ticketID == string.Empty)
        {
            CallBackDelegate(iconData.ID.ToString());
        }
        else { 
            CallBackDelegate(ticketID);
        }

    }
    /// <summary>
    /// 表示のためのオブジェクトを非アクティブに戻し、このオブジェクトを破棄する
    /// </summary>
    private void destroyGameObject()
    {
        // Hides the parent container as well, so nothing of the popup's backdrop stays visible
        // after it is destroyed.
        this.transform.parent.gameObject.SetActive(false);
        Destroy(this.gameObject);
    }

    /// <summary>
    /// 出現用のSWYPE実行
    /// </summary>
    private void StartMove()
    {
        //Appearの再生
        iTween.MoveTo(this.gameObject, iTween.Hash("x", 0, "isLocal", true, "time", this.appearSpeed));
    }

    /// <summary>
    /// 画像・支給枠名・消費枠数の設定
    /// </summary>
    private void init()
    {
        // With a count of 3 the title reads "Name x 3". A count of zero or below shows the bare
        // title.
        if (iconData.ItemCount > 0)
        {
            title.text = String.Format("{0} x {1}", iconData.ItemTitle, iconData.ItemCount);
        }
        else
        {
            title.text = iconData.ItemTitle;
        }
        this.text.text = iconData.ItemInformation;
        image.texture = iconData.texture;
    }

    private void setInformation(bool showDetailText)
    {
        // Needs a "Canvas" object that has a child named "InformationPanel" carrying
        // InformationPanel_V3. Otherwise the lookup fails.
        var ifPanel = GameObject.Find("Canvas").transform.FindChild("InformationPanel").gameObject;

        var text = string.Empty;

        if (showDetailText)
        {
            text = ifPanel.GetComponent<InformationPanel_V3>().DetailPopup_Text_Item;
        }
        else
        {
            text = ifPanel.GetComponent<InformationPanel_V3>().ListScene_Text_Item;
        }

        ifPanel.GetComponent<InformationPanel_V3>().SetText(text);
    }
    public delegate void USEButtonDelegate(String itemID);
}
