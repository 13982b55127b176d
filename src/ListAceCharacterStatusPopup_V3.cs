/*
 * Fills and animates a detail popup for one character, showing its level, experience, stats with
 * machine bonuses, skills and which skill slots are locked by wake rank. SetIconData must run
 * before Appear, because init reads iconData. Appear places the panel off-screen at DisappearPosX,
 * fills every field through init and then slides it to x = 0. It then picks an information-panel
 * text by the loaded scene's name. Disappear slides it back out, and iTween's completion callback
 * destroyGameObject resets the scene text, hides the parent and destroys the popup.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using static PrilaLio.GameConnectProt;

public class ListAceCharacterStatusPopup_V3 : StatusPopup_V3
{
	[SerializeField]
	private RawImage image;
	[SerializeField]
	private WakeRankController_V3 wakeRankController;
	[SerializeField]
	private Text name;
	[SerializeField]
	private Text[] level;
	[SerializeField]
	private Image gauge;
	[SerializeField]
	private Text[] attack;
	[SerializeField]
	private Text defense, avoid;
	[SerializeField]
	private Text[] add_attack;
	[SerializeField]
	private Text add_defense, add_avoid;
	[SerializeField]
	private Text skill, skillDetail;
	[SerializeField]
	private Text[] passive, passiveDetail;
	[SerializeField]
	private Text specificDetail;
	[SerializeField]
	private GameObject[] locks;
	[SerializeField]
	private Text[] charaSkillsTitle;
	[SerializeField]
	private Text[] charaSkillsName;
	[SerializeField]
	private Text[] charaSkillsDetail;

	/// <summary>
	/// Set only by SetIconData; init dereferences it without a null check.
	/// </summary>
	private ListIconData_V3 iconData;

	/// <summary>
	/// Tween durations in seconds, passed as iTween's "time".
	/// </summary>
	[SerializeField]    float disappearSpeed = 0.2f, appearSpeed = 0.5f;
	/// <summary>
	/// Local x of the hidden position: Appear starts here and Disappear tweens back to it.
	/// </summary>
	[SerializeField]    private float DisappearPosX = 760;

	public override void SetIconData(ListIconData_V3 data)
	{
		iconData=data;
	}

	public override void Appear(bool checkFlg=true)
	{
		transform.localPosition = new Vector2(DisappearPosX, 0);
		init();
		StartMove();

		// The scene name decides which help text is shown; scenes not listed keep their current
		// text.
		if(Application.loadedLevelName == "EditScene_V3" || Application.loadedLevelName == "JunkScene_V3")
		{
			setEditInformation(true);
		}
		else if(Application.loadedLevelName == "StepUpScene_V3")
		{
			setStepUpInformation(true);
		}
		else if(Application.loadedLevelName == "ResultScene_V3" || Application.loadedLevelName == "ListScene_V3")
		{
			this.setInformation(true);
		}
	}

	public override void Disappear()
	{
		// "oncomplete" invokes destroyGameObject by name on this GameObject once the
		// disappearSpeed tween finishes.
		iTween.MoveTo(
			gameObject,
			iTween.Hash(
			"x",
			DisappearPosX,
			"isLocal",
			true,
			"time",
			disappearSpeed,
			"oncomplete",
			"destroyGameObject"));

		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		
		// The null check lets the popup close in scenes that have no PageListPageManager.
		if(SingletonMonoBehaviour<PageListPageManager>.Instance != null)
		{
			SingletonMonoBehaviour<PageListPageManager>.Instance.haveFrontImage = false;
		}

		if(!Application.loadedLevelName.Equals("LobbyScene_V3"))
		{
			setInformationLastText();
		}
	}

	public void LockButton()
	{}

	public void SellButton()
	{}

	public void BackButton()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_Off_SE);
		Disappear();
	}
	
	void destroyGameObject()
	{
		// Only the Edit and StepUp scenes get a closing text call here.
		if(Application.loadedLevelName == "EditScene_V3")
		{
			setEditInformation(false);
		}
		else if(Application.loadedLevelName == "StepUpScene_V3")
		{
			setStepUpInformation(false);
		}

		// The parent container is hidden before this popup destroys itself.
		transform.parent.gameObject.SetActive (false);
		Destroy (this.gameObject);
	}

	void StartMove()
	{
		iTween.MoveTo(
			gameObject,
			iTween.Hash(
			"x",
			0,
			"isLocal",
			true,
			"time",
			appearSpeed));
	}

	void init()
	{
		// When the icon has no character object, an unsaved one is built from the icon ID and
		// cached on iconData, so mp below reads the same object.
		AceCharaObject aceChara = iconData.IconAceCaraObject;
		if (aceChara==null)
		{
			iconData.IconAceCaraObject = AceCharaObject.createObjectNoSave(iconData.ID, 1, 0);
			aceChara=iconData.IconAceCaraObject;
		}
		name.text=aceChara.getName(true);
		wakeRankController.SetWake(aceChara.getWakeRank());

		MachineParameter_V3 mp=MachineParameter_V3.createObjectItemID(iconData.IconAceCaraObject.getSaveData().item_id);
		level[0].text=string.Format("{0} / {1}",aceChara.getLevel(),aceChara.getLevelcap());

		// Both values are cast to float so the division is not an integer one; for example, 30 of
		// 120 exp fills 0.25 of the gauge.
		float gauge_fill=(float)(aceChara.getNowExp())/(float)(aceChara.getNextExp());
		gauge.fillAmount=gauge_fill;

		attack[0].text=aceChara.getShortPower().ToString();
		attack[1].text=aceChara.getMiddlePower().ToString();
		attack[2].text=aceChara.getLongPower().ToString();
		defense.text=aceChara.getDefence().ToString();
		avoid.text=aceChara.getAbs().ToString();
		// The bonus total is shown only for a positive machine bonus; for example, short power 100
		// with bonus 20 shows 120.
		AddParamCheck(add_attack[0],aceChara.getShortPower(),mp.getAddChara_ClosePower());
		AddParamCheck(add_attack[1],aceChara.getMiddlePower(),mp.getAddChara_MiddlePower());
		AddParamCheck(add_attack[2],aceChara.getLongPower(),mp.getAddChara_LongPower());
		AddParamCheck(add_defense,aceChara.getDefence(),mp.getAddChara_Defence());
		AddParamCheck(add_avoid,aceChara.getAbs(),mp.getAddChara_Response());

		Debug.Log("ListAceCharacterStatusPopup_v3 savedataID:"+aceChara.getSaveData().item_id);
		// Skill IDs come from the saved data for this item. If there is none, the leader of the
		// selected SnapPanel group is used, where groups 0, 1 and 2 map to panels A, B and C. Any
		// other group number leaves itemID empty.
		AceCharData aaa=GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData(aceChara.getSaveData().item_id);
		if (aaa==null)
		{
			//編成の時だけリーダーの情報を出すように
			GameObject snapPanel = GameObject.Find ("SnapPanel");
			if (snapPanel!=null)
			{
				string itemID=string.Empty;
				switch (snapPanel.GetComponent<SnapPanelController_V3> ().groupNumber) {
				case 0:
					itemID = snapPanel.transform.FindChild ("GroupAPanel/LeaderView/Character").GetComponent<EditAceCharIcon_V3> ().itemID;
					break;
				case 1:
					itemID = snapPanel.transform.FindChild ("GroupBPanel/LeaderView/Character").GetComponent<EditAceCharIcon_V3> ().itemID;
					break;
				case 2:
					itemID = snapPanel.transform.FindChild ("GroupCPanel/LeaderView/Character").GetComponent<EditAceCharIcon_V3> ().itemID;
					break;
				}
				aaa=GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData (itemID);
			}
			if (aaa==null)
			{
				// If nothing is found, a placeholder with "-1" IDs is made, sized to passiveDetail
				// so the loop below stays in range.
				aaa = new AceCharData();
				aaa.skillCombinationID = "-1";
				aaa.passiveSkillIDs = new string[passiveDetail.Length];
				for(int i=0;i<passiveDetail.Length;i++)
				{
					aaa.passiveSkillIDs[i] ="-1";
				}
				aaa.specificID = -1;
			}
		}
		// int.Parse throws on an ID that is not numeric.
		skill_base_param skillMaster=DataBaseAceChara.SearchSkillDataByID(int.Parse(aaa.skillCombinationID));
		skill.text=skillMaster.name;
		skillDetail.text=skillMaster.description;
		for (int i=0;i<passiveDetail.Length;i++)
		{
			v3_fulltime_skill_data passiveMaster=DataBaseAceChara.SearchPassiveSkillDataByID(int.Parse(aaa.passiveSkillIDs[i]));
			passive[i].text=passiveMaster.name;
			passiveDetail[i].text=passiveMaster.description;
			// An empty passive name hides that row's grandparent container.
			if (passive[i].text==string.Empty)
			{
				passive[i].transform.parent.parent.gameObject.SetActive(false);
			}
		}
		// Wake rank 1 or below locks slots 1 to 3, rank 2 locks slots 2 and 3, and rank 3 locks
		// slot 3. Slot 0 is never locked here.
		if (aceChara.getWakeRank()<=1)
		{
			for (int i=1;i<4;i++)
			{
				charaSkillsTitle[i].color=Color.gray;
				charaSkillsName[i].color=Color.gray;
				charaSkillsDetail[i].color=Color.gray;
				locks[i].SetActive(true);
			}
		}
		else if(aceChara.getWakeRank()<=2)
		{
			for (int i=2;i<4;i++)
			{
				charaSkillsTitle[i].color=Color.gray;
				charaSkillsName[i].color=Color.gray;
				charaSkillsDetail[i].color=Color.gray;
				locks[i].SetActive(true);
			}
		}
		else if(aceChara.getWakeRank()<=3)
		{
			charaSkillsTitle[3].color=Color.gray;
			charaSkillsName[3].color=Color.gray;
			charaSkillsDetail[3].color=Color.gray;
			locks[3].SetActive(true);
		}
		v3_suicide_data specificMaster=DataBaseAceChara.SearchSpecificAtkDataByID(aaa.specificID);
		specificDetail.text=specificMaster.description;
		if (specificDetail.text==string.Empty)
		{
			specificDetail.transform.parent.parent.gameObject.SetActive(false);
		}
		// Slot 4 is locked below rank 4, so rank 3 ends with slots 3 and 4 locked.
		if (aceChara.getWakeRank()<4)
		{
			charaSkillsTitle[4].color=Color.gray;
			charaSkillsName[4].color=Color.gray;
			charaSkillsDetail[4].color=Color.gray;
			locks[4].SetActive(true);
		}
		// The path is built from the character ID; for example, ID 12 gives TEXTURE_PATH +
		// "card/chara/cl_12.png".
		string charaTexPath=GameResourcesRoot.TEXTURE_PATH + "card/chara/cl_" + aceChara.getID().ToString() + ".png";
		image.texture=IResTextureManager.getTexture(charaTexPath);
	}

	void setEditInformation(bool showDetailText)
	{
		InformationPanel_V3 info = GameObject.Find("Canvas/InformationPanel").GetComponent<InformationPanel_V3>();
		string manual = string.Empty;
		// Passing true picks the detail-popup text and false the list text; destroyGameObject
		// passes false to restore the list text.
		if(showDetailText)
		{
			manual = info.DetailPopup_Text_Ace_Character;
		}
		else
		{
			manual = info.ListScene_Text_AceCharacter;
		}
		info.SetText(manual);
	}

	void setStepUpInformation(bool showDetailText)
	{
	}

	/// <summary>
	/// AddParamCheck hides the text when the bonus is zero or negative. pullFlg subtracts instead,
	/// but every call here leaves it false.
	/// </summary>
	void AddParamCheck(Text addText, long before, long addParam, bool pullFlg = false)
	{
		if (addParam > 0)
		{
			addText.gameObject.SetActive(true);
			addText.text = (!pullFlg ? before + addParam : before - addParam).ToString();
		}
		else
		{
			addText.gameObject.SetActive(false);
		}
	}

	protected override void setInformation(bool showDetailText)
	{
		// Unlike setEditInformation, this finds the panel through Transform.FindChild under
		// Canvas, which also finds it while it is inactive.
		GameObject info = GameObject.Find ("Canvas").transform.FindChild("InformationPanel").gameObject;
		string manual = string.Empty;
		if (showDetailText)
		{
			manual = info.GetComponent<InformationPanel_V3> ().DetailPopup_Text_Ace_Character;
		}
		else
		{
			manual = info.GetComponent<InformationPanel_V3> ().ListScene_Text_AceCharacter;
		}
		info.GetComponent<InformationPanel_V3> ().SetText (manual);
	}

}
