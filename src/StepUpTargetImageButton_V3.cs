/*
 * Acts as the selected-target icon on the step-up screen. A tap reopens the shared page list with
 * unit and character tabs, and a long press opens a status popup for the icon's item.
 */
using UnityEngine;

public class StepUpTargetImageButton_V3 : StepUpIcon_V3
{
    [SerializeField]
    GameObject stepUpListPopup;
    [SerializeField]
    Transform stepUpListPopupPanel;
    [SerializeField]
    StepUpListPopupTabView_V3 tabView;

    public override void OnClick()
    {
        if (SingletonMonoBehaviour<SoundManager_V3>.Instance != null)
        {
            SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
        }
        // Both the panel and its PageList child are activated, then the tabs are rebuilt from
        // scratch, so tabs from an earlier opening are not left behind.
        GameObject.Find("CommonPopupCanvas").transform.FindChild("PopupPanel").gameObject.SetActive(true);
        GameObject.Find("CommonPopupCanvas").transform.FindChild("PopupPanel/PageList").gameObject.SetActive(true);
        SingletonMonoBehaviour<PageListTab>.Instance.RemoveAllTab();
        SingletonMonoBehaviour<PageListTab>.Instance.SetTab(PageListTab.TABTYPE.ACEMS);
        SingletonMonoBehaviour<PageListTab>.Instance.SetTab(PageListTab.TABTYPE.ACECHARA);
        SingletonMonoBehaviour<PageListTab>.Instance.AppearList();
        // The unit tab is added first and selected, so the list always opens on units.
        SingletonMonoBehaviour<PageListTab>.Instance.SetPrimaryPage(PageListTab.TABTYPE.ACEMS);
    }

    public override void LongPress()
    {
        GameObject popup = GameObject.Find("PopupCanvas").transform.FindChild("StepUpStatusPopupPanel").gameObject;
        popup.SetActive(true);
        GameObject playStatusPopup = null;
        // Any kind other than AceUnit goes to the character popup, and its kind is set to
        // AceCharacter before being passed on.
        if (iconData.kind == ListIconData_V3.Kind.AceUnit)
        {
            playStatusPopup = Instantiate(stepUpAceUnitStatusPopup) as GameObject;
            playStatusPopup.transform.SetParent(popup.transform);
            // Resets the scale after reparenting under the popup panel, so the popup keeps its
            // prefab size.
            playStatusPopup.transform.localScale = new Vector3(1, 1, 1);

            iconData.IconAceUnitObject = AceMSObject.createObject(itemID);
            playStatusPopup.GetComponent<ListAceUnitStatusPopup_V3>().SetIconData(iconData);
            playStatusPopup.GetComponent<ListAceUnitStatusPopup_V3>().Appear(true);
        }
        else
        {
            playStatusPopup = Instantiate(stepUpAceCharacterStatusPopup) as GameObject;
            playStatusPopup.transform.SetParent(popup.transform);
            playStatusPopup.transform.localScale = new Vector3(1, 1, 1);

            iconData.IconAceCaraObject = AceCharaObject.createObject(itemID);
            iconData.kind = ListIconData_V3.Kind.AceCharacter;
            playStatusPopup.GetComponent<ListAceCharacterStatusPopup_V3>().SetIconData(iconData);
            playStatusPopup.GetComponent<ListAceCharacterStatusPopup_V3>().Appear(true);
        }
    }
}
