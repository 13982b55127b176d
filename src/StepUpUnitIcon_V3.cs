/*
 * Shows one ace unit in a step-up selection list. Set loads its texture, level and max-level mask,
 * then fills the mutual controller with the overlays that apply. A tap hands the unit to the
 * step-up panel and closes the list popup, but only when its wake rank and level count as maxed; a
 * long press opens a status popup. Both handlers replace iconData's ace unit object with a new one
 * built from the item ID and mark it as AceUnit.
 */
using UnityEngine;
using UnityEngine.UI;

public class StepUpUnitIcon_V3 : StepUpIcon_V3
{

    [SerializeField]
    private RawImage image;

    [SerializeField]
    private GameObject maskObj;

    [SerializeField]
    private LevelImage_V3 levelText;

    [SerializeField]
    public MutualController_V3 mutuslControll;

    [SerializeField]
    private Transform usingPanel;

    [SerializeField]
    private GameObject lockIcon;

    [SerializeField]
    private GameObject usingIcon;

    [SerializeField]
    private GameObject freeMaket;

    [SerializeField]
    private GameObject trade;

    [SerializeField]
    private GameObject maxLevel;

    [SerializeField]
    private GameObject noneOj;

    private StepUpListPopup_V3 stepUpListPopup;

    private StepUpPanel_V3 stepUpPanel;

    /// <summary>
    /// 生成直後の初期化をする
    /// </summary>
    /// <param name="itemId">アイテムID</param>
    /// <param name="data">ListIconData_V3</param>
    public void Set (string itemId, ListIconData_V3 data) {

        // エースユニットテクスチャロード
        var path = GameResourcesRoot.TEXTURE_PATH + "tip/unit/mst_" + GlobalDatas_V3.m_userdata.searchItemIDAceUnitSaveData (itemId).id + ".png";
        image.texture = IResTextureManager.getTexture (path);

        itemID = itemId;
        iconData = data;

        // レベル設定
        if (data.kind != ListIconData_V3.Kind.OP && data.kind != ListIconData_V3.Kind.Item) {
            levelText.gameObject.SetActive (true);
            levelText.text = data.Level.ToString ();
        }

        // 強化MAX設定
        if (isMaxLevel (itemId)) {
            // A unit at its wake rank's max level gets the mask and a disabled Button, so the
            // Button no longer reacts to taps.
            maskObj.SetActive (true);
            gameObject.GetComponent<Button>().enabled = false;
        } else {
            maskObj.SetActive (false);
            gameObject.GetComponent<Button>().enabled = true;
        }


        // Runs after itemID and iconData are stored, since it reads both.
        setMutuslControll ();
    }

    public override void OnClick () {

        if ( SoundManager_V3.Instance != null ) {
            SoundManager_V3.Instance.PlaySE( SoundManager_V3.Instance.System_SE );
        }

        // 詳細用に生成
        MachineParameter_V3 status = MachineParameter_V3.createObjectItemID(itemID);

        iconData.IconAceUnitObject = AceMSObject.createObject(itemID);
        iconData.kind = ListIconData_V3.Kind.AceUnit;

        AceMSObject aum = AceMSObject.createObject(itemID);
        // When StepUpContent_V3.IsMaxLevel rejects this wake rank and level, the tap only plays
        // the sound and updates iconData.
        if (StepUpContent_V3.IsMaxLevel (aum.getWakeRank(), aum.getLevel ()))
        {

            var popup = GameObject.Find ("View/PopupCanvas/StepUpListPopupPanel/StepUpListPopup").GetComponent<StepUpListPopup_V3> ();
            var panel = GameObject.Find ("View/Canvas/StepUpPanel").GetComponent<StepUpPanel_V3> ();
            panel.Reset (itemID, StepUpSceneManager_V3.StepUpType.Unit);
            panel.SetSelectTargetImageActive(false);
            panel.SetSelectTargetImageData (itemID, iconData);

            popup.Disappear ();

        }
    }

    public override void LongPress () {

        // FindChild reaches the panel even while it is inactive, which GameObject.Find would not;
        // the panel is then activated to host the new popup.
        GameObject popobj = GameObject.Find("View/PopupCanvas").transform.FindChild("StepUpStatusPopupPanel").gameObject;
        popobj.SetActive(true);

        GameObject status = null;
        status = GameObject.Instantiate(stepUpAceUnitStatusPopup);

        status.transform.SetParent(popobj.transform);
        // SetParent keeps world scale by default, so local scale is reset to 1 after it.
        status.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        iconData.IconAceUnitObject = AceMSObject.createObject(itemID);
        iconData.kind = ListIconData_V3.Kind.AceUnit;

        status.GetComponent<ListAceUnitStatusPopup_V3>().SetIconData(iconData);
        status.GetComponent<ListAceUnitStatusPopup_V3>().Appear (true);

    }


    /// <summary>
    /// iconDataを返す
    /// </summary>
    /// <returns>iconData</returns>
    public ListIconData_V3 getIconData () {
        return iconData;
    }

    /// <summary>
    /// 排他制御用の関数
    /// </summary>
    private void setMutuslControll () {

        // Status other than 1, or EditUsed, adds the level text, the using panel when locked or in
        // use, and the max-level marker when maxed. Status 1 with Lock but not EditUsed adds only
        // the empty object and the using panel. Status 1, unlocked and unused, adds nothing.
        if (iconData.Status != 1 || iconData.EditUsed) {
            mutuslControll.AddMutual(levelText.gameObject);
            if (iconData.Lock || iconData.EditUsed) {
                mutuslControll.AddMutual(usingPanel.gameObject);
                if (iconData.Lock) {
                    lockIcon.SetActive(true);
                }
                if (iconData.EditUsed) {
                    usingIcon.SetActive(true);
                }
            }
            if (isMaxLevel(itemID)) {
                mutuslControll.AddMutual(maxLevel);
            }
        }else if (iconData.Lock) {
            mutuslControll.AddMutual(noneOj);
            mutuslControll.AddMutual(usingPanel.gameObject);   
            lockIcon.SetActive(true);
        }

    }

    /// <summary>
    /// アイテムがMaxレベルか判定
    /// </summary>
    /// <param name="itemId">アイテムID</param>
    private bool isMaxLevel (string itemId) {
        // An exact match: if the rank's max is 50, level 50 returns true and 49 returns false.
        AceMSObject MachineList = AceMSObject.createObject (itemId);
        int maxLevel = StepUpContent_V3.GetMaxLevelOfWakeRank ( MachineList.getWakeRank() );

        if ( MachineList.getLevel () == maxLevel ) {
            return true;
        }

        return false;
    }
}
