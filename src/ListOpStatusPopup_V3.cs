/*
 * Shows a slide-in detail popup for one OP entry, built from the item id in the stored icon data,
 * and switches the shared information panel's hint text while it is open. SetIconData must run
 * before Appear. Appear picks the panel-text method by scene, parks the popup at DisappearPosX,
 * fills it and tweens it to x 0. CloseButton restores the panel text using the same scene rules
 * and calls Disappear, which tweens the popup out, then hides its parent and destroys it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ListOpStatusPopup_V3 : StatusPopup_V3
{
    [SerializeField]
    private RawImage image;
    [SerializeField]
    private Text title;
    [SerializeField]
    private Text text;
    [SerializeField]
    private Text cost;
    private ListIconData_V3 iconData;
    [SerializeField]
    private float disappearSpeed = 0.2f;
    [SerializeField]
    private float appearSpeed = 0.5f;
    [SerializeField]
    private float DisappearPosX = 760f;

    public void CloseButton()
    {
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
        // The edit and quest scenes use setEditInformation, the result scene uses the base
        // last-text helper, and any other scene uses setInformation. The list text is restored
        // here with no flag check, unlike in the item popup.
        if ((Application.loadedLevelName == "EditScene_V3") || (Application.loadedLevelName == "QuestStartScene_V3") || (Application.loadedLevelName == "QuestInformationScene_V3"))
        {
            this.setEditInformation(false);
        }
        else if (Application.loadedLevelName == "ResultScene_V3")
        {
            this.setInformationLastText();
        }
        else
        {
            this.setInformation(false);
        }
        this.Disappear();
    }

    public override void Disappear()
    {
        // iTween calls destroyGameObject by name when the move ends, so the oncomplete name must
        // match it. This method also clears haveFrontImage, which CloseButton does not do itself.
        iTween.MoveTo(base.gameObject, iTween.Hash(new object[] { "x", this.DisappearPosX, "isLocal", true, "time", this.disappearSpeed, "oncomplete", "destroyGameObject" }));
        if (SingletonMonoBehaviour<PageListPageManager>.Instance != null)
        {
            SingletonMonoBehaviour<PageListPageManager>.Instance.haveFrontImage = false;
        }
    }

    private void destroyGameObject()
    {
        base.transform.parent.gameObject.SetActive(false);
        UnityEngine.Object.Destroy(base.gameObject);
    }

    private void init()
    {
        // Cost, name and description come from the OP object built from item_id, while the texture
        // path below uses the entry's own id.
        OpObject obj2 = OpObject.createObject(this.iconData.iconOpData.item_id);
        this.cost.text = obj2.getCost().ToString();
        this.title.text = obj2.getName();
        this.text.text = obj2.getDescription();
        // Example: id 12 gives TEXTURE_PATH followed by "tip/op/op_12.png".
        string path = GameResourcesRoot.TEXTURE_PATH + "tip/op/op_" + this.iconData.iconOpData.id + ".png";
        this.image.texture = IResTextureManager.getTexture(path);
    }

    public override void SetIconData(ListIconData_V3 data)
    {
        this.iconData = data;
    }

    public void SellButton()
    {
    }

    public override void Appear(bool checkFlg = true)
    {
        if ((Application.loadedLevelName == "EditScene_V3") || (Application.loadedLevelName == "QuestStartScene_V3") || (Application.loadedLevelName == "QuestInformationScene_V3"))
        {
            this.setEditInformation(true);
        }
        else
        {
            this.setInformation(true);
        }
        base.transform.localPosition = new Vector2(this.DisappearPosX, 0f);
        this.init();
        this.StartMove();
    }

    protected override void setInformation(bool showDetailText)
    {
        GameObject gameObject = GameObject.Find("Canvas").transform.FindChild("InformationPanel").gameObject;
        string text = string.Empty;
        if (showDetailText)
        {
            text = gameObject.GetComponent<InformationPanel_V3>().DetailPopup_Text_OP;
        }
        else
        {
            text = gameObject.GetComponent<InformationPanel_V3>().ListScene_Text_OP;
        }
        gameObject.GetComponent<InformationPanel_V3>().SetText(text);
    }

    private void setEditInformation(bool showDetailText)
    {
        // This path lookup with GameObject.Find only finds an active InformationPanel.
        // setInformation instead reaches the panel through Canvas's children. Both methods set the
        // same two OP texts.
        InformationPanel_V3 component = GameObject.Find("Canvas/InformationPanel").GetComponent<InformationPanel_V3>();
        string text = string.Empty;
        if (showDetailText)
        {
            text = component.DetailPopup_Text_OP;
        }
        else
        {
            text = component.ListScene_Text_OP;
        }
        component.SetText(text);
    }

    private void StartMove()
    {
        iTween.MoveTo(base.gameObject, iTween.Hash(new object[] { "x", 0, "isLocal", true, "time", this.appearSpeed }));
    }
}
