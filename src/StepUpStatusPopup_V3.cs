/*
 * Slides a step-up confirmation popup in from the right and fills it with an item's name, level,
 * wake rank, capital and stats. It then either starts the step-up or sends the player back to the
 * selection screen. Init is the confirm path: it updates the save data through StepUpContent_V3,
 * shows the current stats, and shows each boosted stat as an arrow with its predicted value.
 * InitComplete is the result path: it shows the before values stored during the confirm path next
 * to the new values. Every button handler ends in Disappear, which slides the popup out and
 * destroys it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class StepUpStatusPopup_V3 : MonoBehaviour
{
    /// <summary>
    /// Local x position off to the right: Appear starts the popup here and Disappear slides it back
    /// here before destroying it.
    /// </summary>
    [SerializeField]
    const float DisappearPosX = 800f;
    /// <summary>
    /// Each HP core raises HP by 300, while every other stat rises by exactly its core count. For
    /// example, 2 HP cores on a 1200 HP unit preview as 1800.
    /// </summary>
    const int CoreAddHp = 300;


    [SerializeField]
    GameObject stepupButton;
    [SerializeField]
    GameObject completePopupButtonPanel;
    [SerializeField]
    RawImage stepUpImage;
    [SerializeField]
    Text nameText;
    [SerializeField]
    Text levelText;
    [SerializeField]
    Text possessionCpital;
    [SerializeField]
    Text needCpital;
    [SerializeField]
    Image[] wakeRankImages;
    [SerializeField]
    GameObject hpNode;
    [SerializeField]
    GameObject hitNode;
    [SerializeField]
    GameObject closeButton;
    [SerializeField]
    WakeRankController_V3 wakeRankController;
    [SerializeField]
    StepUpTargetImageButton_V3 targetImageButton;

	[SerializeField]
    BaseStatus baseStatus;
	[SerializeField]
    StepUpStatus stepUpStatus;

    [SerializeField]
    GameObject commonInformationPopup;

    /// <summary>
    /// Holds the confirm data for the button handlers. Init sets it to the result of
    /// StepUpContent_V3.UpdateSaveData, and InitComplete sets it to the data it receives.
    /// </summary>
    StepUpConfirmData_V3 _confirmData;

    [SerializeField]
    StepUpListPopupTabView_V3 tabView;

    [SerializeField]
    float disappearSpeed = 0.2f;
    [SerializeField]
    float appearSpeed = 0.5f;

    /// <summary>
    /// Picks which list tab OtherTargetButton opens (0 when true, 1 when false). It starts true,
    /// and only InitComplete changes it, from the confirm data's Type.
    /// </summary>
    bool isUnit = true;

    public void Appear()
    {
        // Jumps to the off-screen position first so the slide always starts from the same place,
        // even if the popup was moved before.
        transform.localPosition = new Vector2(DisappearPosX, 0f);
        StartMove();
    }

    public void Disappear()
    {
        // iTween calls destroyGameObject by name once the slide-out ends, so that method's name
        // must match the "oncomplete" string.
        iTween.MoveTo(gameObject, iTween.Hash(
            "x", DisappearPosX,
            "isLocal", true,
            "time", disappearSpeed,
            "oncomplete", "destroyGameObject"
            ));
    }

    private void destroyGameObject()
    {
        // Hides the parent panel before destroying this popup, so the panel does not stay visible
        // once the popup is gone.
        transform.parent.gameObject.SetActive(false);
        Destroy(gameObject);
    }

    private void StartMove()
    {
        iTween.MoveTo(gameObject, iTween.Hash(
            "x", 0,
            "isLocal", true,
            "time", appearSpeed
            ));
    }

    void Start()
    {
        // Looks the tab view up by path at startup. GameObject.Find only returns active objects,
        // so PopupCanvas must be active when Start runs, or this line throws.
        tabView = GameObject.Find("PopupCanvas").transform.FindChild("StepUpListPopupPanel/StepUpListPopup/StepUpListPopupTabView").GetComponent<StepUpListPopupTabView_V3>();
    }

    void setBaseStatusTexts(StepUpConfirmData_V3 confirmData)
    {
        // Type 0 uses the unit types (AceUnit/AceMS) and Type 1 uses the character types; any
        // other Type leaves every text unchanged.
        if (confirmData.Type == 0)
        {
            AceUnitData uData = GlobalDatas_V3.m_userdata.searchItemIDAceUnitSaveData(confirmData.ConfirmItemId);
            AceMSObject orignalObject = AceMSObject.createObject(confirmData.ConfirmItemId);
            // Stores the pre-step-up object on the confirm data. setStepCompleteStatusTexts later
            // reads beforeMS to show the old values.
            confirmData.beforeMS = orignalObject;
            nameText.text = orignalObject.getName();
            // Writes the levels into _confirmData rather than the parameter, and reads
            // _confirmData.UnitSaveData. Init must therefore assign _confirmData before this runs.
            _confirmData.LevelBefore = orignalObject.getLevel();
            _confirmData.LevelAfter = _confirmData.UnitSaveData.unit_level;
            // Shows an arrow only when the saved level differs. For example, level 10 with a saved
            // level of 12 gives "10" followed by a red "⇒ 12".
            if (orignalObject.getLevel() != _confirmData.UnitSaveData.unit_level)
            {
                levelText.text = string.Format("{0}<color=red> ⇒ {1} </color>", orignalObject.getLevel(), _confirmData.UnitSaveData.unit_level);
            }
            else
            {
                levelText.text = orignalObject.getLevel().ToString();
            }
            wakeRankController.SetWake(orignalObject.getWakeRank());
            baseStatus.hpText.text = orignalObject.getHp().ToString();
            baseStatus.hitText.text = orignalObject.getHit().ToString();
            baseStatus.attackCloseText.text = orignalObject.getShortPower().ToString();
            baseStatus.attackMiddleText.text = orignalObject.getMiddlePower().ToString();
            baseStatus.attackFarText.text = orignalObject.getLongPower().ToString();
            baseStatus.defenseText.text = orignalObject.getDefence().ToString();
            baseStatus.absText.text = orignalObject.getAbs().ToString();
            baseStatus.speedText.text = orignalObject.getSpeed().ToString();
        }
        else if (confirmData.Type == 1)
        {
            AceCharData uData = GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData(confirmData.ConfirmItemId);
            AceCharaObject orignalObject = AceCharaObject.createObject(confirmData.ConfirmItemId);
            // Stored for setStepCompleteStatusTexts, which reads beforeChara to show the
            // character's old values.
            confirmData.beforeChara = orignalObject;

            nameText.text = orignalObject.getName();
            _confirmData.LevelBefore = orignalObject.getLevel();
            _confirmData.LevelAfter = _confirmData.CharacterSaveData.character_level;
            if (orignalObject.getLevel() != _confirmData.CharacterSaveData.character_level)
            {
                levelText.text = string.Format("{0}<color=red> ⇒ {1} </color>", orignalObject.getLevel(), _confirmData.CharacterSaveData.character_level);
            }
            else
            {
                levelText.text = orignalObject.getLevel().ToString();
            }
            // Characters have no HP or hit display, so both whole rows are hidden and only the
            // five attack, defense and abs stats are filled.
            hpNode.SetActive(false);
            hitNode.SetActive(false);
            wakeRankController.SetWake(orignalObject.getWakeRank());
            baseStatus.attackCloseText.text = orignalObject.getShortPower().ToString();
            baseStatus.attackMiddleText.text = orignalObject.getMiddlePower().ToString();
            baseStatus.attackFarText.text = orignalObject.getLongPower().ToString();
            baseStatus.defenseText.text = orignalObject.getDefence().ToString();
            baseStatus.absText.text = orignalObject.getAbs().ToString();
        }
    }

    void setStepUpStatusTexts(StepUpConfirmData_V3 confirmData)
    {
        if (confirmData.Type == 0)
        {
            AceUnitData uData = GlobalDatas_V3.m_userdata.searchItemIDAceUnitSaveData(confirmData.ConfirmItemId);
            AceMSObject orignalObject = AceMSObject.createObject(confirmData.ConfirmItemId);

            //ウェイク表示
            wakeRankController.SetWake(orignalObject.getWakeRank());

            // StepUpCoreData is indexed by stat: 0 HP, 1 hit, 2 close, 3 middle, 4 far attack, 5
            // defense, 6 abs, 7 speed. A count of zero or less hides that stat's arrow text.
            if (confirmData.StepUpCoreData[0] > 0)
            {
                stepUpStatus.hpText.text = string.Format(" ⇒ <color=red> {0} </color>", (orignalObject.getHp() + confirmData.StepUpCoreData[0] * CoreAddHp));
            }
            else
            {
                stepUpStatus.hpText.gameObject.SetActive(false);
            }

            if (confirmData.StepUpCoreData[1] > 0)
            {
                // Apart from HP, the preview adds the raw core count. For example, hit 50 with 3
                // hit cores shows "⇒ 53".
                stepUpStatus.hitText.text = string.Format(" ⇒ <color=red> {0} </color>", (orignalObject.getHit() + confirmData.StepUpCoreData[1]));
            }
            else
            {
                stepUpStatus.hitText.gameObject.SetActive(false);
            }

            if (confirmData.StepUpCoreData[2] > 0)
            {
                stepUpStatus.attackCloseText.text = string.Format(" ⇒ <color=red> {0} </color>", (orignalObject.getShortPower() + confirmData.StepUpCoreData[2]));
            }
            else
            {
                stepUpStatus.attackCloseText.gameObject.SetActive(false);
            }

            if (confirmData.StepUpCoreData[3] > 0)
            {
                stepUpStatus.attackMiddleText.text = string.Format(" ⇒ <color=red> {0} </color>", (orignalObject.getMiddlePower() + confirmData.StepUpCoreData[3]));
            }
            else
            {
                stepUpStatus.attackMiddleText.gameObject.SetActive(false);
            }

            if (confirmData.StepUpCoreData[4] > 0)
            {
                stepUpStatus.attackFarText.text = string.Format(" ⇒ <color=red> {0} </color>", (orignalObject.getLongPower() + confirmData.StepUpCoreData[4]));
            }
            else
            {
                stepUpStatus.attackFarText.gameObject.SetActive(false);
            }

            if (confirmData.StepUpCoreData[5] > 0)
            {
                stepUpStatus.defenseText.text = string.Format(" ⇒ <color=red> {0} </color>", (orignalObject.getDefence() + confirmData.StepUpCoreData[5]));
            }
            else
            {
                stepUpStatus.defenseText.gameObject.SetActive(false);
            }   

            if (confirmData.StepUpCoreData[6] > 0)
            {
                stepUpStatus.absText.text = string.Format(" ⇒ <color=red> {0} </color>", (orignalObject.getAbs() + confirmData.StepUpCoreData[6]));
            }
            else
            {
                stepUpStatus.absText.gameObject.SetActive(false);
            }

            if (confirmData.StepUpCoreData[7] > 0)
            {
                stepUpStatus.speedText.text = string.Format(" ⇒ <color=red> {0} </color>", (orignalObject.getSpeed() + confirmData.StepUpCoreData[7]));
            }
            else
            {
                stepUpStatus.speedText.gameObject.SetActive(false);
            }
        }
        else if (confirmData.Type == 1)
        {
            AceCharData uData = GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData(confirmData.ConfirmItemId);
            AceCharaObject orignalObject = AceCharaObject.createObject(confirmData.ConfirmItemId);

            //ウェイク表示
            hpNode.SetActive(false);
            hitNode.SetActive(false);
            wakeRankController.SetWake(orignalObject.getWakeRank());

            if (confirmData.StepUpCoreData[2] > 0)
            {
                stepUpStatus.attackCloseText.text = string.Format(" ⇒ <color=red> {0} </color>", (orignalObject.getShortPower() + confirmData.StepUpCoreData[2]));
            }
            else
            {
                stepUpStatus.attackCloseText.gameObject.SetActive(false);
            }

            if (confirmData.StepUpCoreData[3] > 0)
            {
                stepUpStatus.attackMiddleText.text = string.Format(" ⇒ <color=red> {0} </color>", (orignalObject.getMiddlePower() + confirmData.StepUpCoreData[3]));
            }
            else
            {
                stepUpStatus.attackMiddleText.gameObject.SetActive(false);
            }

            if (confirmData.StepUpCoreData[4] > 0)
            {
                stepUpStatus.attackFarText.text = string.Format(" ⇒ <color=red> {0} </color>", (orignalObject.getLongPower() + confirmData.StepUpCoreData[4]));
            }
            else
            {
                stepUpStatus.attackFarText.gameObject.SetActive(false);
            }

            if (confirmData.StepUpCoreData[5] > 0)
            {
                stepUpStatus.defenseText.text = string.Format(" ⇒ <color=red> {0} </color>", (orignalObject.getDefence() + confirmData.StepUpCoreData[5]));
            }
            else
            {
                stepUpStatus.defenseText.gameObject.SetActive(false);
            }

            if (confirmData.StepUpCoreData[6] > 0)
            {
                stepUpStatus.absText.text = string.Format(" ⇒ <color=red> {0} </color>", (orignalObject.getAbs() + confirmData.StepUpCoreData[6]));
            }
            else
            {
                stepUpStatus.absText.gameObject.SetActive(false);
            }
        }
    }

    void setStepCompleteStatusTexts(StepUpConfirmData_V3 confirmData)
    {
        // Swaps the step-up button for the result buttons, then hides all eight arrow texts. Only
        // the stats that actually changed turn their arrow back on below.
        stepupButton.SetActive(false);
        completePopupButtonPanel.SetActive(true);
        stepUpStatus.hpText.gameObject.SetActive(false);
        stepUpStatus.hitText.gameObject.SetActive(false);
        stepUpStatus.attackCloseText.gameObject.SetActive(false);
        stepUpStatus.attackMiddleText.gameObject.SetActive(false);
        stepUpStatus.attackFarText.gameObject.SetActive(false);
        stepUpStatus.defenseText.gameObject.SetActive(false);
        stepUpStatus.absText.gameObject.SetActive(false);
        stepUpStatus.speedText.gameObject.SetActive(false);


        if (confirmData.Type == 0)
        {
            AceUnitData uData = GlobalDatas_V3.m_userdata.searchItemIDAceUnitSaveData(confirmData.ConfirmItemId);
            AceMSObject orignalObject = AceMSObject.createObject(confirmData.ConfirmItemId);

            //名前、ウェイク、レベル表示
            nameText.text = orignalObject.getName();
            wakeRankController.SetWake(orignalObject.getWakeRank());
            // Uses the LevelBefore and LevelAfter values stored during the confirm path rather
            // than asking the object, because the object now already holds the new level.
            if (confirmData.LevelBefore != confirmData.LevelAfter)
            {
                levelText.text = string.Format("{0}<color=red> ⇒ {1} </color>", confirmData.LevelBefore, confirmData.LevelAfter);
            }
            else
            {
                levelText.text = orignalObject.getLevel().ToString();
            }
            //初期化
	    baseStatus.hpText.text = confirmData.beforeMS.getHp().ToString();
            baseStatus.hitText.text = confirmData.beforeMS.getHit().ToString();
            baseStatus.attackCloseText.text = confirmData.beforeMS.getShortPower().ToString();
            baseStatus.attackMiddleText.text = confirmData.beforeMS.getMiddlePower().ToString();
            baseStatus.attackFarText.text = confirmData.beforeMS.getLongPower().ToString();
            baseStatus.defenseText.text = confirmData.beforeMS.getDefence().ToString();
            baseStatus.absText.text = confirmData.beforeMS.getAbs().ToString();
            baseStatus.speedText.text = confirmData.beforeMS.getSpeed().ToString();
            //変更のあったところだけ
            if (confirmData.StepUpCoreData[0] > 0)
            {
                // orignalObject is created after the step-up here, so its values are the new
                // results, not a preview sum.
                stepUpStatus.hpText.text = string.Format(" ⇒ <color=red> {0} </color>", orignalObject.getHp().ToString());
                stepUpStatus.hpText.gameObject.SetActive(true);
            }
            else
            {
                baseStatus.hpText.text = orignalObject.getHp().ToString();
            }

            if (confirmData.StepUpCoreData[1] > 0)
            {
                stepUpStatus.hitText.text = string.Format(" ⇒ <color=red> {0} </color>", orignalObject.getHit().ToString());
                stepUpStatus.hitText.gameObject.SetActive(true);
            }
            else
            {
                baseStatus.hitText.text = orignalObject.getHit().ToString();
            }

            if (confirmData.StepUpCoreData[2] > 0)
            {
                stepUpStatus.attackCloseText.text = string.Format(" ⇒ <color=red> {0} </color>", orignalObject.getShortPower().ToString());
                stepUpStatus.attackCloseText.gameObject.SetActive(true);
            }
            else
            {
                baseStatus.attackCloseText.text = orignalObject.getShortPower().ToString();
            }

            if (confirmData.StepUpCoreData[3] > 0)
            {
                stepUpStatus.attackMiddleText.text = string.Format(" ⇒ <color=red> {0} </color>", orignalObject.getMiddlePower().ToString());
                stepUpStatus.attackMiddleText.gameObject.SetActive(true);
            }
            else
            {
                baseStatus.attackMiddleText.text = orignalObject.getMiddlePower().ToString();
            }

            if (confirmData.StepUpCoreData[4] > 0)
            {
                stepUpStatus.attackFarText.text = string.Format(" ⇒ <color=red> {0} </color>", orignalObject.getLongPower().ToString());
                stepUpStatus.attackFarText.gameObject.SetActive(true);
            }
            else
            {
                baseStatus.attackFarText.text = orignalObject.getLongPower().ToString();
            }

            if (confirmData.StepUpCoreData[5] > 0)
            {
                stepUpStatus.defenseText.text = string.Format(" ⇒ <color=red> {0} </color>", orignalObject.getDefence().ToString());
                stepUpStatus.defenseText.gameObject.SetActive(true);
            }
            else
            {
                baseStatus.defenseText.text = orignalObject.getDefence().ToString();
            }

            if (confirmData.StepUpCoreData[6] > 0)
            {
                stepUpStatus.absText.text = string.Format(" ⇒ <color=red> {0} </color>", orignalObject.getAbs().ToString());
                stepUpStatus.absText.gameObject.SetActive(true);
            }
            else
            {
                baseStatus.absText.text = orignalObject.getAbs().ToString();
            }

            if (confirmData.StepUpCoreData[7] > 0)
            {
                stepUpStatus.speedText.text = string.Format(" ⇒ <color=red> {0} </color>", orignalObject.getSpeed().ToString());
                stepUpStatus.speedText.gameObject.SetActive(true);
            }
            else
            {
                baseStatus.speedText.text = orignalObject.getSpeed().ToString();
            }
        }
        else if (confirmData.Type == 1)
        {
            AceCharData uData = GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData(confirmData.ConfirmItemId);
            AceCharaObject orignalObject = AceCharaObject.createObject(confirmData.ConfirmItemId);

            //名前、ウェイク、レベル表示
            nameText.text = orignalObject.getName();
            // Character rows follow the unit rows, but HP and hit stay hidden and speed is not
            // touched.
            hpNode.SetActive(false);
            hitNode.SetActive(false);
            wakeRankController.SetWake(orignalObject.getWakeRank());
            if (confirmData.LevelBefore != confirmData.LevelAfter)
            {
                levelText.text = string.Format("{0}<color=red> ⇒ {1} </color>", confirmData.LevelBefore, confirmData.LevelAfter);
            }
            else
            {
                levelText.text = orignalObject.getLevel().ToString();
            }
            //増減前キャラステータスセット
            baseStatus.attackCloseText.text = confirmData.beforeChara.getShortPower().ToString();
            baseStatus.attackMiddleText.text = confirmData.beforeChara.getMiddlePower().ToString();
            baseStatus.attackFarText.text = confirmData.beforeChara.getLongPower().ToString();
            baseStatus.defenseText.text = confirmData.beforeChara.getDefence().ToString();
            baseStatus.absText.text = confirmData.beforeChara.getAbs().ToString();

            if (confirmData.StepUpCoreData[2] > 0)
            {
                stepUpStatus.attackCloseText.text = string.Format(" ⇒ <color=red> {0} </color>", orignalObject.getShortPower().ToString());
                stepUpStatus.attackCloseText.gameObject.SetActive(true);
            }
            else
            {
                // As in the unit branch, an unchanged stat shows its current value in the base
                // text and no arrow.
                baseStatus.attackCloseText.text = orignalObject.getShortPower().ToString();
            }

            if (confirmData.StepUpCoreData[3] > 0)
            {
                stepUpStatus.attackMiddleText.text = string.Format(" ⇒ <color=red> {0} </color>", orignalObject.getMiddlePower().ToString());
                stepUpStatus.attackMiddleText.gameObject.SetActive(true);
            }
            else
            {
                baseStatus.attackMiddleText.text = orignalObject.getMiddlePower().ToString();
            }

            if (confirmData.StepUpCoreData[4] > 0)
            {
                stepUpStatus.attackFarText.text = string.Format(" ⇒ <color=red> {0} </color>", orignalObject.getLongPower().ToString());
                stepUpStatus.attackFarText.gameObject.SetActive(true);
            }
            else
            {
                baseStatus.attackFarText.text = orignalObject.getLongPower().ToString();
            }

            if (confirmData.StepUpCoreData[5] > 0)
            {
                stepUpStatus.defenseText.text = string.Format(" ⇒ <color=red> {0} </color>", orignalObject.getDefence().ToString());
                stepUpStatus.defenseText.gameObject.SetActive(true);
            }
            else
            {
                baseStatus.defenseText.text = orignalObject.getDefence().ToString();
            }

            if (confirmData.StepUpCoreData[6] > 0)
            {
                stepUpStatus.absText.text = string.Format(" ⇒ <color=red> {0} </color>", orignalObject.getAbs().ToString());
                stepUpStatus.absText.gameObject.SetActive(true);
            }
            else
            {
                baseStatus.absText.text = orignalObject.getAbs().ToString();
            }
        }
    }

    Texture getTexture(string itemId, int type)
    {
        // For a Type other than 0 or 1, this freshly constructed Texture is returned as it is.
        Texture tex = new Texture();

        if (type == 0)
        {
            // Builds the file path from the save data's id, not from itemId, so the item must
            // exist in the user's save data.
            string al_Address = GameResourcesRoot.TEXTURE_PATH + "card/unit/msl_" + GlobalDatas_V3.m_userdata.searchItemIDAceUnitSaveData(itemId).id + ".png";
            tex = IResTextureManager.getTexture(al_Address);
        }
        else if (type == 1)
        {
            string al_Address = GameResourcesRoot.TEXTURE_PATH + "card/chara/cl_" + GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData(itemId).id + ".png";
            tex = IResTextureManager.getTexture(al_Address);
        }

        return tex;
    }

    public void Init(StepUpConfirmData_V3 confirmData)
    {
        // Shows the confirm message and stops the plus animation on the step-up panel while this
        // popup is open.
        InformationPanel_V3 infoPanel = GameObject.Find("StepUpView/Canvas/InformationPanel").GetComponent<InformationPanel_V3>();
        infoPanel.SetText(infoPanel.StepUpScene_Confirm);

        StepUpPanel_V3 stepupPanel = GameObject.Find("StepUpView/Canvas/StepUpPanel").GetComponent<StepUpPanel_V3>();
        if (stepupPanel != null)
        {
            stepupPanel.SetPlusAnimationActive(false);
        }

        // This must run before setBaseStatusTexts, because that method reads the save data held by
        // _confirmData.
        _confirmData = StepUpContent_V3.UpdateSaveData(confirmData);

        stepUpImage.texture = getTexture(confirmData.ConfirmItemId, confirmData.Type);
        possessionCpital.text = GlobalDatas.m_userdata.m_capital.ToString();
        // A cost above the capital the player has is shown in red. For example, a cost of 5000
        // with 3000 held is shown as a red "5000".
        if (confirmData.ConfirmNeedCpital > GlobalDatas.m_userdata.m_capital)
        {
            needCpital.text = string.Format("<color=red>{0}</color>", confirmData.ConfirmNeedCpital);
        }
        else
        {
            needCpital.text = confirmData.ConfirmNeedCpital.ToString();
        }
        // Base texts go first because setBaseStatusTexts stores beforeMS, beforeChara and the
        // levels on the confirm data, which the result path reads later.
        setBaseStatusTexts(confirmData);
        setStepUpStatusTexts(confirmData);
    }

    private void setLevelTitle(int before, int after)
    {
        if (before != after)
        {
            levelText.text = string.Format("{0} ⇒ <color=red> {1} </color>", before, after);
        }
    }

    public void InitComplete(StepUpConfirmData_V3 confirmData)
    {
        // Stores the given data without calling UpdateSaveData, so the before values stored during
        // the confirm path stay as they were.
        _confirmData = confirmData;
        stepUpImage.texture = getTexture(confirmData.ConfirmItemId, confirmData.Type);
        possessionCpital.text = GlobalDatas.m_userdata.m_capital.ToString();
        // Hides the parent of the cost text, since nothing more is spent once the step-up is done.
        needCpital.transform.parent.gameObject.SetActive(false);

        setStepCompleteStatusTexts(confirmData);
        // Hides the close button, so the result screen can only be left through its own result
        // buttons.
        closeButton.SetActive(false);

        if (confirmData.Type == 0)
        {
            isUnit = true;
        }
        else
        {
            isUnit = false;
        }
    }

    public void StepUpButton()
    {
        if (SingletonMonoBehaviour<SoundManager_V3>.Instance != null)
        {
            SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
        }

        // When capital is short, a popup with the shortage message is added under CommonPopupPanel
        // and the step-up view is reset. Otherwise the step-up is sent to the scene manager by
        // Type.
        bool isEnough = StepUpContent_V3.IsCapitalEnough(_confirmData);

        //キャピタルが足りないと
        if (isEnough == false)
        {
            Transform popup = GameObject.Find("StepUpView/PopupCanvas").transform.FindChild("CommonPopupPanel");
            GameObject commonInformationPopup2 = Instantiate(commonInformationPopup);
            commonInformationPopup2.transform.SetParent(popup);
            // Resets the scale after SetParent, since reparenting under a scaled canvas keeps the
            // world scale and would distort the popup.
            commonInformationPopup2.transform.localScale = new Vector3(1,1,1);
            string text = "CAPITALが不足しています。";
            commonInformationPopup2.GetComponent<CommonPopup_V3>().Init(text);
            popup.gameObject.SetActive(true);

            continueStepUpAndResetCoreView();
        }
        //ステップアップ実行
        else
        {
            StepUpSceneManager_V3 stepUpSceneManager = GameObject.Find("StepUpSceneManager").GetComponent<StepUpSceneManager_V3>();

            if (_confirmData.Type == 0)
            {
                stepUpSceneManager.AceUnitStepUp(_confirmData);
            }
            else
            {
                stepUpSceneManager.AceCharacterStepUp(_confirmData);
            }
        }

        // Runs on both branches, so the popup always closes after the button is pressed.
        Disappear();
    }

    public void ContinueStepUpButton()
    {
        if (SingletonMonoBehaviour<SoundManager_V3>.Instance != null)
        {
            SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
        }

        continueStepUpAndResetCoreView();

        Disappear();
    }

    void continueStepUpAndResetCoreView()
    {
        // Turns the confirm button back on, then re-initialises the core view and resets the panel
        // for the same item, converting Type to StepUpSceneManager_V3.StepUpType.
        StepUpPanel_V3 stepupPanel = GameObject.Find("StepUpView/Canvas/StepUpPanel").GetComponent<StepUpPanel_V3>();
        if (stepupPanel != null)
        {
            stepupPanel.SetStepUpConfirmButtonActive(true);
        }

        StepUpCoreView_V3 coreView = GameObject.Find("StepUpView/Canvas/StepUpPanel/StepUpCoreView").GetComponent<StepUpCoreView_V3>();
        coreView.Init(_confirmData.ConfirmItemId, (StepUpSceneManager_V3.StepUpType)_confirmData.Type);
        // stepupPanel was only null-checked above; if it is missing, this line throws.
        stepupPanel.Reset(_confirmData.ConfirmItemId, (StepUpSceneManager_V3.StepUpType)_confirmData.Type);
    }

    public void OtherTargetButton()
    {
        if (SingletonMonoBehaviour<SoundManager_V3>.Instance != null)
        {
            SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
        }
        StepUpPanel_V3 stepupPanel = GameObject.Find("StepUpView/Canvas/StepUpPanel").GetComponent<StepUpPanel_V3>();
        // Resets the step-up panel, closes this popup, clicks the selected target image for the
        // player to reopen the list, then switches to the unit or character tab based on isUnit.
        stepupPanel.Init();

        Disappear();

        targetImageButton = GameObject.Find("StepUpView/Canvas/StepUpPanel/SelectedTargetImageButton").GetComponent<StepUpTargetImageButton_V3>();
	// StepUpTargetImageButton_V3.OnClick opens the page list with its unit and character tabs.
	targetImageButton.OnClick();

        // tabView is the one found in Start, so Start must have run on this popup before this
        // button is used.
        if (isUnit == true)
        {
            tabView.TabButton(0);
        }
        else
        {
            tabView.TabButton(1);
        }
    }

    public void CloseButton()
    {
        if (SingletonMonoBehaviour<SoundManager_V3>.Instance != null)
        {
            SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_Off_SE);
        }

        // Closing without a step-up puts the confirm button and the info message back to their
        // active state before the popup slides out.
        StepUpPanel_V3 stepupPanel = GameObject.Find("StepUpView/Canvas/StepUpPanel").GetComponent<StepUpPanel_V3>();
        if (stepupPanel != null)
        {
            stepupPanel.SetStepUpConfirmButtonActive(true);
        }

        GameObject obj = GameObject.Find("StepUpView/Canvas/InformationPanel");
        if (obj != null)
        {
            InformationPanel_V3 infoPanel = obj.GetComponent<InformationPanel_V3>();
            infoPanel.SetText(infoPanel.StepUpScene_Confirm_Button_Active);
        }
        Disappear();
    }

    #region 変形ステータス

    [Serializable]
    class BaseStatus
    {
        [SerializeField]
        public Text hpText;
        [SerializeField]
        public Text hitText;
        [SerializeField]
        public Text attackCloseText;
        [SerializeField]
        public Text attackMiddleText;
        [SerializeField]
        public Text attackFarText;
        [SerializeField]
        public Text defenseText;
        [SerializeField]
        public Text absText;
        [SerializeField]
        public Text speedText;
    }

    [Serializable]
    class StepUpStatus
    {
        [SerializeField]
        public Text hpText;
        [SerializeField]
        public Text hitText;
        [SerializeField]
        public Text attackCloseText;
        [SerializeField]
        public Text attackMiddleText;
        [SerializeField]
        public Text attackFarText;
        [SerializeField]
        public Text defenseText;
        [SerializeField]
        public Text absText;
        [SerializeField]
        public Text speedText;
    }

    #endregion
}
