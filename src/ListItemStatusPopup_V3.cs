/*
 * Shows a slide-in detail popup for one list item and switches the shared information panel's hint
 * text while it is open. SetIconData must be called before Appear, because Appear reads the stored
 * data to fill the image, title, cost and description. Appear parks the popup at DisappearPosX,
 * fills it and tweens it to x 0. CloseButton restores the panel text and calls Disappear, which
 * tweens the popup back out, then hides its parent and destroys it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ListItemStatusPopup_V3 : StatusPopup_V3
{
    [SerializeField]
    private RawImage image;
    [SerializeField]
    private Text title;
    [SerializeField]
    private Text text;
    [SerializeField]
    private Text cost;
    /// <summary>
    /// Records whether Appear switched the information panel to detail text, so that CloseButton
    /// only switches it back in that case.
    /// </summary>
    private bool informationFlg;
    private ListIconData_V3 iconData;
    [SerializeField]
    private float disappearSpeed = 0.2f;
    [SerializeField]
    private float appearSpeed = 0.5f;
    [SerializeField]
    private float DisappearPosX = 760f;

    public override void SetIconData(ListIconData_V3 data)
    {
        this.iconData = data;
    }

    public override void Appear(bool checkFlg = true)
    {
        this.informationFlg = checkFlg;
        if (this.informationFlg)
        {
            this.setInformation(true);
        }
        base.transform.localPosition = new Vector2(this.DisappearPosX, 0f);
        this.init();
        this.StartMove();
    }

    public void CloseButton()
    {
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
        if (SingletonMonoBehaviour<PageListPageManager>.Instance != null)
        {
            SingletonMonoBehaviour<PageListPageManager>.Instance.haveFrontImage = false;
        }
        // The result scene takes its closing text from the base class helper, whatever
        // informationFlg holds.
        if (Application.loadedLevelName == "ResultScene_V3")
        {
            this.setInformationLastText();
        }
        else if (this.informationFlg)
        {
            this.setInformation(false);
        }
        this.Disappear();
    }

    public override void Disappear()
    {
        // iTween calls destroyGameObject by name when the move ends, so renaming that method would
        // leave the popup in place.
        iTween.MoveTo(base.gameObject, iTween.Hash(new object[] { "x", this.DisappearPosX, "isLocal", true, "time", this.disappearSpeed, "oncomplete", "destroyGameObject" }));
        if (SingletonMonoBehaviour<PageListPageManager>.Instance != null)
        {
            SingletonMonoBehaviour<PageListPageManager>.Instance.haveFrontImage = false;
        }
    }

    private void destroyGameObject()
    {
        // The parent is hidden before the popup is destroyed, so the container holding it
        // disappears as well.
        base.transform.parent.gameObject.SetActive(false);
        UnityEngine.Object.Destroy(base.gameObject);
    }

    private void init()
    {
        if (this.iconData.ItemCount > 0)
        {
            // Example: title "Potion" with count 3 gives "Potion x 3"; a count of 0 or below shows
            // the bare title.
            this.title.text = string.Format("{0} x {1}", this.iconData.ItemTitle, this.iconData.ItemCount);
        }
        else
        {
            this.title.text = this.iconData.ItemTitle;
        }
        this.cost.text = this.iconData.Cost.ToString();
        this.text.text = this.iconData.ItemInformation;
        this.image.texture = this.iconData.texture;
        // Only these two IDs show the child named UseButton; all other items hide it. The lookup
        // needs a child with exactly that name.
        if ((this.iconData.ID == 80000101L) || (this.iconData.ID == 80000102L))
        {
            base.transform.FindChild("UseButton").gameObject.SetActive(true);
        }
        else
        {
            base.transform.FindChild("UseButton").gameObject.SetActive(false);
        }
    }

    protected override void setInformation(bool showDetailText)
    {
        // Canvas is found first and then transform.FindChild is used, so InformationPanel is
        // reached even when it is inactive, which GameObject.Find alone would miss.
        GameObject gameObject = GameObject.Find("Canvas").transform.FindChild("InformationPanel").gameObject;
        string text = string.Empty;
        if (showDetailText)
        {
            text = gameObject.GetComponent<InformationPanel_V3>().DetailPopup_Text_Item;
            // On the core tab a fixed word in the panel text is swapped for another, and the same
            // swap is applied to both the detail text and the list text.
            if ((SingletonMonoBehaviour<PageListPageManager>.Instance != null) && (SingletonMonoBehaviour<PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.CORE))
            {
                text = text.Replace("アイテム", "コア");
            }
        }
        else
        {
            text = gameObject.GetComponent<InformationPanel_V3>().ListScene_Text_Item;
            if ((SingletonMonoBehaviour<PageListPageManager>.Instance != null) && (SingletonMonoBehaviour<PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.CORE))
            {
                text = text.Replace("アイテム", "コア");
            }
        }
        gameObject.GetComponent<InformationPanel_V3>().SetText(text);
    }

    private void StartMove()
    {
        // Slides to local x 0 over appearSpeed seconds, with no completion callback.
        iTween.MoveTo(base.gameObject, iTween.Hash(new object[] { "x", 0, "isLocal", true, "time", this.appearSpeed }));
    }
}
