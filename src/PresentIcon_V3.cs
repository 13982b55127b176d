/*
 * Shows one present in the list as a clickable icon. SetIconData stores the display data and the
 * server present record, and it must run before UpdateIcon or openStatusPopup, which read them.
 * UpdateIcon draws the texture. openStatusPopup picks a status popup prefab by kind, places it
 * under the scene's PresentStatusPopupPanel, and hands the present record to the popup's receive
 * and sell buttons. ActiveButton lets the owner enable or disable clicks on the icon.
 */
using UnityEngine;
using UnityEngine.UI;
using PrilaLio;

public class PresentIcon_V3 : MonoBehaviour
{
    [SerializeField]
    RawImage image;

    [SerializeField]
    GameObject unitStatusPopupObj;

    [SerializeField]
    GameObject characterStatusPopupObj;

    [SerializeField]
    GameObject shipStatusPopupObj;

    [SerializeField]
    GameObject itemStatusPopupObj;

    [SerializeField]
    GameObject opStatusPopupObj;

    [SerializeField]
    Text idText;

    /// <summary>
    /// Display data; null until SetIconData is called.
    /// </summary>
    ListIconData_V3 data
    {
        get;
        set;
    }

    /// <summary>
    /// Server record passed on to the popup's receive and sell buttons.
    /// </summary>
    GameConnectProt.present_data presentData
    {
        get;
        set;
    }

    public void openStatusPopup()
    {
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_SE);

        // Looks the panel up by name under the object named Canvas on every click, since the icon
        // holds no reference to it.
        GameObject statusPopupPanel = GameObject.Find("Canvas").transform.FindChild("PresentStatusPopupPanel").gameObject;

        // Activated before branching, so a kind with no matching branch leaves the panel shown
        // with no popup in it.
        statusPopupPanel.SetActive(true);

        if (data.kind == ListIconData_V3.Kind.Unit)
        {
            GameObject popup = Instantiate(unitStatusPopupObj) as GameObject;
            popup.transform.SetParent(statusPopupPanel.transform);
            // SetParent keeps world scale by default, so the scale is reset to keep the prefab's
            // own size under the panel.
            popup.transform.localScale = new Vector3(1.0F, 1.0F, 1.0F);
            popup.GetComponent<ListStatusPopup_V3>().SetIconData(data);

            // Each prefab needs children named ReceiveButton and SellButton, and both buttons
            // receive the same present record.
            var receiveButton = popup.transform.FindChild("ReceiveButton").GetComponent<PresentStatusPopupReceiveButton_V3>();
            receiveButton.Init(presentData);

            var sellButton = popup.transform.FindChild("SellButton").GetComponent<PresentStatusPopupSellButton_V3>();
            sellButton.Init(presentData);

            popup.GetComponent<ListStatusPopup_V3>().Appear(true);
        }
        else if (data.kind == ListIconData_V3.Kind.Character)
        {
            GameObject popup = Instantiate(characterStatusPopupObj) as GameObject;
            popup.transform.SetParent(statusPopupPanel.transform);
            popup.transform.localScale = new Vector3(1.0F, 1.0F, 1.0F);
            popup.GetComponent<ListCharacterStatusPopup_V3>().SetIconData(data);

            var receiveButton = popup.transform.FindChild("ReceiveButton").GetComponent<PresentStatusPopupReceiveButton_V3>();
            receiveButton.Init(presentData);

            var sellButton = popup.transform.FindChild("SellButton").GetComponent<PresentStatusPopupSellButton_V3>();
            sellButton.Init(presentData);

            popup.GetComponent<ListCharacterStatusPopup_V3>().Appear(true);
        }
        else if (data.kind == ListIconData_V3.Kind.Ship)
        {
            GameObject popup = Instantiate(shipStatusPopupObj) as GameObject;
            popup.transform.SetParent(statusPopupPanel.transform);
            popup.transform.localScale = new Vector3(1.0F, 1.0F, 1.0F);
            popup.GetComponent<ListShipStatusPopup_V3>().SetIconData(data);

            var receiveButton = popup.transform.FindChild("ReceiveButton").GetComponent<PresentStatusPopupReceiveButton_V3>();
            receiveButton.Init(presentData);

            var sellButton = popup.transform.FindChild("SellButton").GetComponent<PresentStatusPopupSellButton_V3>();
            sellButton.Init(presentData);

            popup.GetComponent<ListShipStatusPopup_V3>().Appear(true);
        }
        else if (data.kind == ListIconData_V3.Kind.Item)
        {
            GameObject popup = Instantiate(itemStatusPopupObj) as GameObject;
            popup.transform.SetParent(statusPopupPanel.transform);
            popup.transform.localScale = new Vector3(1.0F, 1.0F, 1.0F);
            popup.GetComponent<ListItemStatusPopup_V3>().SetIconData(data);

            var receiveButton = popup.transform.FindChild("ReceiveButton").GetComponent<PresentStatusPopupReceiveButton_V3>();
            receiveButton.Init(presentData);

            var sellButton = popup.transform.FindChild("SellButton").GetComponent<PresentStatusPopupSellButton_V3>();
            sellButton.Init(presentData);

            popup.GetComponent<ListItemStatusPopup_V3>().Appear(true);
        }
        else if (data.kind == ListIconData_V3.Kind.OP)
        {
            GameObject popup = Instantiate(opStatusPopupObj) as GameObject;
            popup.transform.SetParent(statusPopupPanel.transform);
            popup.transform.localScale = new Vector3(1.0F, 1.0F, 1.0F);
            popup.GetComponent<ListOpStatusPopup_V3>().SetIconData(data);

            var receiveButton = popup.transform.FindChild("ReceiveButton").GetComponent<PresentStatusPopupReceiveButton_V3>();
            receiveButton.Init(presentData);

            var sellButton = popup.transform.FindChild("SellButton").GetComponent<PresentStatusPopupSellButton_V3>();
            sellButton.Init(presentData);

            popup.GetComponent<ListOpStatusPopup_V3>().Appear(true);
        }
    }

    public void UpdateIcon()
    {
        image.texture = data.texture;
        // Ship textures are shown at 163 by 70, a wider shape, while other kinds keep the
        // RawImage's existing size.
        if (data.kind == ListIconData_V3.Kind.Ship)
        {
            image.GetComponent<RectTransform>().sizeDelta = new Vector2(163,70);
        }
    }

    /// <summary>
    /// Only stores both values; call UpdateIcon afterwards to show the texture.
    /// </summary>
    public void SetIconData(ListIconData_V3 iconData, GameConnectProt.present_data pData)
    {
        data = iconData;
        presentData = pData;
    }

    public void ActiveButton(bool active){
        // Disabling the Button component stops clicks without hiding the icon.
        this.gameObject.GetComponent<Button>().enabled = active;
    }
}
