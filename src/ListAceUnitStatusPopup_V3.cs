/*
 * Fills in and animates a slide-in popup that shows one ace unit's stats, machine bonuses,
 * weapons, abilities, specific attack, option part and card image. The caller first passes the
 * icon data through SetIconData; Appear then reads it in init, sets the scene's information-panel
 * text and tweens the panel in from DisappearPosX to x = 0. Disappear tweens it back out, and
 * iTween then calls destroyGameObject, which deactivates the parent and destroys this object. The
 * equip and status tab buttons switch between the two pages by toggling the equip object and the
 * tab colours.
 */
using UnityEngine;
using PrilaLio;
using static PrilaLio.GameConnectProt;
using System.Xml.Serialization;
using System.Security.Cryptography;
using UnityEngine.UI;
using System;

public class ListAceUnitStatusPopup_V3 : StatusPopup_V3
{
	/// <summary>
	/// The fields from here to DisappearPosX are assigned in the Inspector.
	/// </summary>
	[SerializeField] private RawImage image;
	[SerializeField] private WakeRankController_V3 wakeRankController;
	/// <summary>
	/// Written in init from the unit's wake rank and read by CheckWeaponCanUse.
	/// </summary>
	[SerializeField] private byte awakeRank;
	[SerializeField] private Text name;
	[SerializeField] private Text[] level;
	[SerializeField] private Image gauge;
	[SerializeField] private Text hp;
	[SerializeField] private Text hit;
	[SerializeField] private Text[] attack;
	[SerializeField] private Text defense;
	[SerializeField] private Text Reaction;
	[SerializeField] private Text add_hp;
	[SerializeField] private Text add_hit;
	[SerializeField] private Text[] add_attack;
	[SerializeField] private Text add_defense;
	[SerializeField] private Text add_Reaction;
	[SerializeField] private Image[] rightnessImage;
	[SerializeField] private Sprite[] rightnessSp;
	/// <summary>
	/// Slot arrays hold three entries because init walks indices 0 to 2 for weapons and abilities.
	/// </summary>
	[SerializeField] private Transform[] weapon = new Transform[3];
	[SerializeField] private GameObject[] locks = new GameObject[3];
	[SerializeField] private Sprite[] weaponRangeImages;
	[SerializeField] private Transform[] ability = new Transform[3];
	[SerializeField] private GameObject[] abilityLocks = new GameObject[3];
	[SerializeField] private Text abilityTitleText;
	[SerializeField] private Text[] specificTexts;
	[SerializeField] private GameObject specificLock;
	[SerializeField] private Transform option;
	[SerializeField] private GameObject equip;
	[SerializeField] private GameObject statusTab;
	[SerializeField] private GameObject equipTab;
	[SerializeField] private GameObject commonErrorPopup;
	[SerializeField] private float disappearSpeed = 0.2f;
	[SerializeField] private float appearSpeed = 0.5f;
	/// <summary>
	/// Local x for the off-screen position: Appear starts here and Disappear tweens back here.
	/// </summary>
	[SerializeField] private float DisappearPosX = 760;
	/// <summary>
	/// Set by SetIconData, which has to run before Appear because init reads it right away.
	/// </summary>
	private ListIconData_V3 iconData;

	public override void SetIconData(ListIconData_V3 data)
	{
		this.iconData = data;
	}

	/// <summary>
	/// Appear this instance.
	/// </summary>
	public override void Appear(bool checkFlg = true)
	{
		//画面外へ
		transform.localPosition = new Vector2(DisappearPosX, 0);

		//パネルを消すチェック
		init();

		//パネルの説明を消す
		if (Application.loadedLevelName == "EditScene_V3" || Application.loadedLevelName == "JunkScene_V3")
		{
			// Passing true selects the detail-popup text; destroyGameObject passes false in
			// EditScene_V3 to put the list text back when the popup closes.
			setEditInformation(true);
		}
		else if (Application.loadedLevelName == "StepUpScene_V3")
		{
			setStepUpInformation();
		}
		else if (Application.loadedLevelName == "ResultScene_V3" || Application.loadedLevelName == "ListScene_V3")
		{
			setInformation(true);
		}

		//移動開始
		StartMove();
	}

	/// <summary>
	/// Disappear this instance.
	/// </summary>
	public override void Disappear()
	{
		//移動開始
		iTween.MoveTo(this.gameObject, iTween.Hash("x", DisappearPosX, "isLocal", true,
		                                           "time", disappearSpeed, "oncomplete", "destroyGameObject"));

		// BackButton plays its own sound before calling here, so closing through it plays both
		// sounds.
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);

		//表のフラグを下
		if (PageListPageManager.Instance != null)
		{
			PageListPageManager.Instance.haveFrontImage = false;
		}
		//IDの消去　と　echo消去
		if (!Application.loadedLevelName.Equals("LobbyScene_V3"))
		{
			// setInformationLastText belongs to the base class and is skipped in LobbyScene_V3.
			setInformationLastText();
		}

	}

	public void BackButton()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_Off_SE);
		Disappear();
	}

	public void EquipButton()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		// The active tab is drawn white and the other one gray. StatusButton does the reverse, and
		// init starts with the equip tab gray.
		equip.SetActive(true);
		statusTab.GetComponent<Button>().image.color = Color.gray;
		equipTab.GetComponent<Button>().image.color = Color.white;
	}

	public void StatusButton()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		equip.SetActive(false);
		statusTab.GetComponent<Button>().image.color = Color.white;
		equipTab.GetComponent<Button>().image.color = Color.gray;
	}

	public void LockButton()
	{

	}

	public void SellButton()
	{

	}

	/// <summary>
	/// Called by name through iTween's "oncomplete" when the Disappear tween ends, so renaming it
	/// would stop the popup from being removed.
	/// </summary>
	private void destroyGameObject()
	{
		if (Application.loadedLevelName == "EditScene_V3")
		{
			setEditInformation(false);
		}
		else if (Application.loadedLevelName == "StepUpScene_V3")
		{
			setStepUpInformation();
		}
		// Hides the parent container first and then destroys only this popup object.
		this.transform.parent.gameObject.SetActive(false);
		Destroy(this.gameObject);
	}

	private void StartMove()
	{
		//移動開始
		iTween.MoveTo(this.gameObject, iTween.Hash("x", 0, "isLocal", true,
		                                           "time", appearSpeed));
	}

	private void init()
	{
		// If the unit object is missing, a new one is built from iconData.ID without saving, and
		// it is stored back into iconData so later reads get it.
		AceMSObject obj = iconData.IconAceUnitObject;

		//2013/9/5追加：バックボタンからの遷移の場合は、インスタンスが無くなっているので作ってやる
		if (obj == null)
		{
			iconData.IconAceUnitObject = AceMSObject.createObjectNoSave(iconData.ID, 1, 0,
			                                                            GameParameter.UNIT_TYPE.NORMAL_UNIT);
			obj = iconData.IconAceUnitObject;
		}
		name.text = obj.getName();

        wakeRankController.SetWake(obj.getWakeRank());
        awakeRank = obj.getWakeRank();

		// The machine tied to the unit's item ID supplies the rightness sprites, the bonus values
		// and the option data.
		MachineParameter_V3 tempMachine = MachineParameter_V3.createObjectItemID(iconData.IconAceUnitObject.getItemID());

		level[0].text = string.Format("{0} / {1}", obj.getLevel(), obj.getLevelcap());
		float fillAmount = 0;
		if (Application.loadedLevelName != "DevelopmentScene_V3")
		{
			// The float cast keeps integer division from truncating. With nowExp 30 and nextExp
			// 120 the fill is 0.25. In DevelopmentScene_V3 the fill stays 0.
			fillAmount = ((float)obj.getNowExp() / obj.getNextExp());
		}
		gauge.fillAmount = fillAmount;

		Sprite[] unitRightness = getRightnessSprite(obj.getRightness());
		Sprite[] addRightness = getRightnessSprite(tempMachine.getRightness());
		// The rightness icons come from the machine's rightness, not the unit's.
		rightnessImage[0].sprite = addRightness[0];
		rightnessImage[1].sprite = addRightness[1];
		rightnessImage[2].sprite = addRightness[2];

		// データ取得失敗した時、エラー表示
		if (obj.getHp() == 0)
		{
			GameObject popup = Instantiate(commonErrorPopup);
			ErrorPopup_V3 errorPopup = popup.GetComponent<ErrorPopup_V3>();
			string errorLog = "サーバーへの通信エラーが発生しました。";
			errorPopup.SetPopup(ErrorPopup_V3.Kind.Type1, errorLog);
			popup.transform.localScale = Vector3.one;
			popup.transform.localPosition = new Vector3(0f, 0f, 0f);
			popup.transform.localScale = new Vector3(1f, 1f, 1f);
			return;
		}

		hp.text = obj.getHp().ToString();
		attack[0].text = obj.getShortPower().ToString();
		attack[1].text = obj.getMiddlePower().ToString();
		attack[2].text = obj.getLongPower().ToString();
		defense.text = obj.getDefence().ToString();
		hit.text = obj.getHit().ToString();
		Reaction.text = obj.getReaction().ToString();

		long unitHp = tempMachine.getAddUnit_Hp();
		// Each bonus label shows base plus machine bonus, or is hidden when the bonus is 0. All
		// three attack ranges get the same power bonus.
		AddParamCheck(add_hp, obj.getHp(), unitHp);
		AddParamCheck(add_attack[0], obj.getShortPower(), tempMachine.getAddUnit_Power());
		AddParamCheck(add_attack[1], obj.getMiddlePower(), tempMachine.getAddUnit_Power());
		AddParamCheck(add_attack[2], obj.getLongPower(), tempMachine.getAddUnit_Power());
		AddParamCheck(add_defense, obj.getDefence(), tempMachine.getAddUnit_Defense());
		AddParamCheck(add_hit, obj.getHit(), tempMachine.getAddUnit_Hit());
		AddParamCheck(add_Reaction, obj.getReaction(), tempMachine.getAddUnit_Response());

		for (int i = 0; i < 3; i++)
		{
			string range = string.Empty;

			if (string.IsNullOrEmpty(obj.getWeaponName(i)))
			{
				// An empty weapon slot is hidden but still gets its texts written below.
				weapon[i].gameObject.SetActive(false);
			}

			weapon[i].FindChild("Name").GetComponent<Text>().text =	obj.getWeaponName(i);
			weapon[i].FindChild("Attack").GetComponent<Text>().text = "攻撃力：" + obj.getWeaponPower(i);
			weapon[i].FindChild("Hit").GetComponent<Text>().text = "命中：" + obj.getWeaponHit(i);
			// A weapon_range of 1, 2 or 3 picks weaponRangeImages[0], [1] or [2]. Any other value
			// leaves the range sprite as it is.
			switch (obj.GetWeaponInfo()[i].weapon_range)
			{
			case 1:
				weapon[i].FindChild("RangeImage").GetComponent<Image>().sprite = weaponRangeImages[0];
				break;
			case 2:
				weapon[i].FindChild("RangeImage").GetComponent<Image>().sprite = weaponRangeImages[1];
				break;
			case 3:
				weapon[i].FindChild("RangeImage").GetComponent<Image>().sprite = weaponRangeImages[2];
				break;

			}

			// A weapon that can't be used gets its lock shown and its texts grayed. Usable weapons
			// keep their current colour.
			if (obj.getWeaponCanUse()[i] == false)
			{
				locks[i].SetActive(true);
				weapon[i].FindChild("Name").GetComponent<Text>().color = Color.gray;
				weapon[i].FindChild("Attack").GetComponent<Text>().color = Color.gray;
				weapon[i].FindChild("Hit").GetComponent<Text>().color = Color.gray;
			}
		}

		for (int i = 0; i < 3; i++)
		{
			if (string.IsNullOrEmpty(obj.getAbilityName(i)))
			{
				ability[i].gameObject.SetActive(false);
			}

			ability[i].FindChild("Name").GetComponent<Text>().text = obj.getAbilityName(i);
			ability[i].FindChild("Description").GetComponent<Text>().text = obj.getAbilityDescription(i);

			if (obj.getAbilityCanUse()[i] == false)
			{
				abilityLocks[i].SetActive(true);
				ability[i].FindChild("Name").GetComponent<Text>().color = Color.gray;
				ability[i].FindChild("Description").GetComponent<Text>().color = Color.gray;
				// Any locked ability grays the shared ability title.
				abilityTitleText.color = Color.gray;
			}
		}

		// 固有
        v3_suicide_data saveAceUnit = DataBaseAceUnit.AceUnitInfo.SearchSpecificAtkDataByID(obj.getSaveData().specificAtk_id);
		specificTexts[2].text = saveAceUnit.description;
		if (specificTexts[2].text == string.Empty)
		{
			specificTexts[2].transform.parent.gameObject.SetActive(false);
		}

		// Below wake rank 4 every specific-attack text is grayed and the lock is shown.
		if (obj.getWakeRank() < 4)
		{
			for (int i = 0; i < specificTexts.Length; i++)
			{
				specificTexts[i].color = Color.gray;
			}

			specificLock.SetActive(true);
		}

		if (iconData.IconAceUnitObject != null)
		{
			// The option area is shown only when the machine has saved option data. Its name and
			// description come from an OpObject built from that option_part_id.
			option_part_save_data opData = tempMachine.getSeverOpSaveData();

			// オプションのデータ
			if (opData != null)
			{
				// ローカルマスターからオプションのパーツ名、説明を取得する
				OpObject opObj = OpObject.createObjectNoSave(opData.option_part_id);
				option.FindChild("Title").GetComponent<Text>().text = opObj.getName();
				option.FindChild("Op").GetComponent<Text>().text = opObj.getDescription();

				option.gameObject.SetActive(true);
			}
			else
			{
				option.gameObject.SetActive(false);
			}
		}
		// With m_id 12, for example, the path ends in "card/unit/msl_12.png" under TEXTURE_PATH.
		string path = GameResourcesRoot.TEXTURE_PATH + "card/unit/msl"
					+ "_" + obj.m_id + ".png";
		image.texture = IResTextureManager.getTexture(path);
		equipTab.GetComponent<Button>().image.color = Color.gray;
    }

	/// <summary>
	/// 編集シーン用InformationPanel設定
	/// </summary>
	private void setEditInformation(bool showDetailText)
	{

		// GameObject.Find with a path only reaches an active panel. setInformation uses
		// Transform.FindChild instead, which also reaches an inactive one.
		GameObject informationPanel = GameObject.Find("Canvas/InformationPanel");
		string strInfomaition = string.Empty;

		InformationPanel_V3 infoPanel = informationPanel.GetComponent<InformationPanel_V3>();
		if (showDetailText) {
			strInfomaition = infoPanel.DetailPopup_Text_Ace_Unit;
		} else {
			strInfomaition = infoPanel.ListScene_Text_AceUnit;
		}

		infoPanel.SetText(strInfomaition);
    }

    private void setStepUpInformation()
    {
    }

    /// <summary>
    /// 下限値がマイナスになることがあるのでそれを防止しつつ計算、赤色部分とか。
    /// </summary>
    public static void AddParamCheck(Text addText, long before, long addParam, bool pullFlg = false)
    {
        // Shows the bonus-adjusted value and colours it by the sign of the bonus. With before 100,
        // a bonus of 20 gives red "120" and a bonus of -30 gives light blue "70". With pullFlg
        // set, a bonus of 20 gives red "80" because it is subtracted. A zero bonus hides the
        // label.
        if (addParam != 0)
        {
            //前回UnActiveの場合。
            addText.gameObject.SetActive(true);
            if (pullFlg)
            {
                addText.text = (before - addParam).ToString();
            }
            else
            {
                addText.text = (before + addParam).ToString();
            }

            if (addParam > 0)
            {
                addText.color = Color.red;
            }
            else
            {
                // Gray-blue with full blue and 140/255 red and green.
                addText.color = new Color(140f / 255f, 140f / 255f, 1f);
            }
        }
        else
        {
            addText.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Maps a rightness type to three sprites through the flag value in BattleMath.Aptitude. Slot n
    /// uses rightnessSp[0] when bit 1, 2 or 4 is set, otherwise rightnessSp[1] when bit 8, 16 or 32
    /// is set, otherwise rightnessSp[2]. For a flag value of 9, slot 0 gets rightnessSp[0] because
    /// bit 1 takes precedence over bit 8, and slots 1 and 2 get rightnessSp[2].
    /// </summary>
    private Sprite[] getRightnessSprite(int rightnessType)
    {
        Sprite[] rSp = new Sprite[3];
        int b = BattleMath.Aptitude[rightnessType];
        if ((b & (1)) != 0)
        {
            rSp[0] = rightnessSp[0];
        }
        else if ((b & (8)) != 0)
        {
            rSp[0] = rightnessSp[1];
        }
        else
        {
            rSp[0] = rightnessSp[2];
        }
        if ((b & (2)) != 0)
        {
            rSp[1] = rightnessSp[0];
        }
        else if ((b & (16)) != 0)
        {
            rSp[1] = rightnessSp[1];
        }
        else
        {
            rSp[1] = rightnessSp[2];
        }
        if ((b & (4)) != 0)
        {
            rSp[2] = rightnessSp[0];
        }
        else if ((b & (32)) != 0)
        {
            rSp[2] = rightnessSp[1];
        }
        else
        {
            rSp[2] = rightnessSp[2];
        }
        return rSp;
    }

	private void CheckWeaponCanUse()
	{
		switch (awakeRank)
		{
			case 1:
				
				break;
			case 2:

				break;
			default:

				break;
		}
	}

	/// <summary>
	/// Used in ResultScene_V3 and ListScene_V3. The true and false arguments choose between the
	/// same two texts as setEditInformation.
	/// </summary>
	protected override void setInformation(bool showDetailText)
	{
		GameObject informationPanel = GameObject.Find("Canvas").transform.FindChild("InformationPanel").gameObject;
		string strInfomaition = string.Empty;

		InformationPanel_V3 infoPanel = informationPanel.GetComponent<InformationPanel_V3>();
		if (showDetailText) {
			strInfomaition = infoPanel.DetailPopup_Text_Ace_Unit;
		} else {
			strInfomaition = infoPanel.ListScene_Text_AceUnit;
		}

		infoPanel.SetText(strInfomaition);
	}
}
