/*
 * A character icon in the step-up material list that shows the character's texture, level and lock
 * or in-use markers. Set must run first, because it stores itemID and iconData, which OnClick,
 * LongPress and setMutuslControll read. If the character is already at the level cap for its wake
 * rank, Set masks the icon and disables its Button. OnClick rebuilds iconData as an ace character
 * and, for a max-level character, resets the step-up panel to that character and closes the list
 * popup. LongPress creates a status popup under the popup canvas.
 */
using UnityEngine;
using UnityEngine.UI;

// ステップアップ素材選択ウインドウ内のキャラクターアイコン
public class StepUpCharacterIcon_V3 : StepUpIcon_V3 
{
	[SerializeField]
	private RawImage image;
	[SerializeField]
	private GameObject maskObj;
	
	private StepUpListPopup_V3 stepUpListPopup;
	private StepUpPanel_V3 stepUpPanel;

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
	private GameObject freeMaket;//アイコン5
	[SerializeField]
	private GameObject trade;    //アイコン４
	[SerializeField]
	private GameObject maxLevel;
	[SerializeField]
	private GameObject noneOj;//誰も使ってない場合
	

	// 初期設定 //
	public void Set(string itemId, ListIconData_V3 data)
	{
		CharaObject obj = CharaObject.createObject(itemId);

		// The texture name comes from the id in the save data for this item, not from itemId
		// itself.
		string charaFilePath = GameResourcesRoot.TEXTURE_PATH + "tip/chara/ct_" +
			GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData(itemId).id + ".png";
		
		image.texture = IResTextureManager.getTexture(charaFilePath);

		this.itemID = itemId;
		this.iconData = data;
		
		// The level is shown for every kind except OP and Item.
		if (data.kind != ListIconData_V3.Kind.OP && data.kind != ListIconData_V3.Kind.Item)
		{
			levelText.gameObject.SetActive(true);
			// 全キャラのレベル情報を表示
			levelText.text = data.Level.ToString();
		}
		
		// 既に上限まで到達しているキャラならマスク表示 //
		if ( isMaxLevel(itemId) )
		{
			maskObj.SetActive(true);
			gameObject.GetComponent<Button>().enabled = false;
		}
		else
		{
			maskObj.SetActive(false);
			gameObject.GetComponent<Button>().enabled = true;
		}

		setMutuslControll();
	}
 
	// this.itemIDに応じたadventureCharacterData.datの情報を
	// ステップアップ画面、素材選択部中央表示部にviewDataとして送る処理
	public override void OnClick ()
	{
		if (SingletonMonoBehaviour<SoundManager_V3>.Instance != null) {SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_SE);}      // 機械側の動き
		
		MachineParameter_V3 machineParameter = MachineParameter_V3.createObjectItemID(itemID);
		
		// iconData is changed in place to an ace-character entry before it is passed to the
		// step-up panel.
		iconData.IconAceCaraObject = AceCharaObject.createObject(itemID);
		iconData.kind = ListIconData_V3.Kind.AceCharacter;
		
		AceCharaObject aceChara = AceCharaObject.createObject(itemID);
		// The panel is updated only when IsMaxLevel reports true; otherwise the click just plays
		// the sound and updates iconData.
		if ( StepUpContent_V3.IsMaxLevel(aceChara.getWakeRank(), aceChara.getLevel()) )
		{
			// 同じキャラが選択された時の処理 //
			StepUpListPopup_V3 stepUpListPopup = GameObject.Find("View/PopupCanvas/StepUpListPopupPanel/StepUpListPopup").GetComponent<StepUpListPopup_V3>();

			StepUpPanel_V3 stepUpPanel = GameObject.Find("View/Canvas/StepUpPanel").GetComponent<StepUpPanel_V3>();
			// The panel is reset to this character as a Character step-up first, then the target
			// image is hidden and given the new data.
			stepUpPanel.Reset(itemID, StepUpSceneManager_V3.StepUpType.Character);
			stepUpPanel.SetSelectTargetImageActive(false);
			stepUpPanel.SetSelectTargetImageData(itemID, iconData);
			
			stepUpListPopup.Disappear();
		}
	}
	
	/**
	 * ロングプレス
	 */
	public override void LongPress ()
	{
		// FindChild finds the panel even while it is inactive, and the panel is activated before
		// the popup is attached to it.
		GameObject go = GameObject.Find("View/PopupCanvas").transform.FindChild("StepUpStatusPopupPanel").gameObject;
        go.SetActive(true);
        
        GameObject porp = null;
        porp = GameObject.Instantiate(stepUpAceCharacterStatusPopup) as GameObject;
        porp.transform.SetParent(go.transform);
        // SetParent keeps the world transform by default, which can change local scale, so scale
        // is set back to 1.
        porp.transform.localScale = new Vector3(1, 1, 1);
        iconData.IconAceCaraObject = AceCharaObject.createObject(this.itemID);
        iconData.kind = ListIconData_V3.Kind.AceCharacter;
        porp.GetComponent<ListAceCharacterStatusPopup_V3>().SetIconData(iconData);
        porp.GetComponent<ListAceCharacterStatusPopup_V3>().Appear(true);
	}
	
	public ListIconData_V3 getIconData()
	{
		return this.iconData;
	}
	
	private void setMutuslControll()
	{
		//Iconの状態
		if(iconData.Status != 1 
			|| iconData.EditUsed)
		{
			// Any Status other than 1, or use in an edit, adds the level text, then the in-use
			// panel for locked or edited icons, then the max-level marker.
			mutuslControll.AddMutual(levelText.gameObject);
			
			if(iconData.Lock || iconData.EditUsed)
			{
				mutuslControll.AddMutual(usingPanel.gameObject);
				if(iconData.Lock)
				{
					lockIcon.SetActive(true);
				}
				if(iconData.EditUsed)
				{
					usingIcon.SetActive(true);
				}
				
			}
			if(isMaxLevel(itemID))
			{
				mutuslControll.AddMutual(maxLevel);
			}	
		}
		else if(iconData.Lock)
		{
			// A Status of 1 with a lock and no edit use shows the unused marker and the lock; with
			// no lock either, nothing is added.
			mutuslControll.AddMutual(noneOj);
			mutuslControll.AddMutual(usingPanel.gameObject);
			lockIcon.SetActive(true);	
		}

	}
	
	// 素材になるキャラが上限まで到達しているかどうか //
	private bool isMaxLevel(string itemId)
	{
		AceCharaObject chara = AceCharaObject.createObject(itemId);
		int maxLevel = StepUpContent_V3.GetMaxLevelOfWakeRank(chara.getWakeRank());
		// Uses exact equality, so a level above the cap for the wake rank returns false.
		if ( chara.getLevel() == maxLevel )
		{
			return true;
		}
		
		return false;
	}
}
