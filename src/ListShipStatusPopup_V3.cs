/*
 * Shows a ship's detail popup that slides in from the side, filled from the icon data given to
 * SetIconData. Appear sets the information panel text for the current scene, parks the popup at
 * DisappearPosX, fills name, level, experience gauge, aptitude sprites, stats, weapons, abilities,
 * option part and image in init, then tweens it to x 0. A MachineParameter_V3 is built only when
 * the icon has ship data outside the present box scene, and only then are the extra stat texts and
 * option part filled. CloseButton restores the scene's panel text and calls Disappear, whose tween
 * end destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using static PrilaLio.GameConnectProt;

public class ListShipStatusPopup_V3 : StatusPopup_V3 
{
	[SerializeField]
	private RawImage		image;			// イメージ
	[SerializeField]
	private Text	name;			// 名前
	[SerializeField]
	private Text [] 	level;			// レベル
	
	[SerializeField]
	private Image	gauge;			// 経験値ゲージ
	
	// ステータス
	[SerializeField]
	private Text 	hp;				// HP
	[SerializeField]
	private Text 	range;			// 射程
	[SerializeField]
	private Text 	category;		// 属性
	[SerializeField]
	private Text 	hit;			// 命中
	[SerializeField]
	private Text 	weaponAttack;	// 攻撃
	[SerializeField]
	private Text 	defense;		// 耐久
	[SerializeField]
	private Text 	avoid;			// 回避
	[SerializeField]
	private Text 	depot;			// 配備
	[SerializeField]
	private Text 	leaderDepot;	// 旗艦配備
	[SerializeField]
	private Text 	bridge;			// 搭載
	[SerializeField]
	private Text 	limit;			// コスト
	
	[SerializeField]
	private Text 	add_hp;				// HP
	[SerializeField]
	private Text 	add_range;			// 射程
	[SerializeField]
	private Text 	add_category;		// 属性
	[SerializeField]
	private Text 	add_hit;			// 命中
	[SerializeField]
	private Text 	add_weaponAttack;	// 攻撃
	[SerializeField]
	private Text 	add_defense;		// 耐久
	[SerializeField]
	private Text 	add_avoid;			// 回避
	[SerializeField]
	private Text 	add_depot;			// 配備
	[SerializeField]
	private Text 	add_leaderDepot;	// 旗艦配備
	[SerializeField]
	private Text 	add_bridge;			// 搭載
	[SerializeField]
	private Text 	add_limit;			// コスト
	
	[SerializeField]
	private GameObject [] wakeRank;		// わざ欄
	
	[SerializeField]
	private Image [] rightnessImage;			// 適正
	
	[SerializeField]
	private Sprite [] rightnessSp;			// 適正用
	
	[SerializeField]
	private Text [] weapon;			// わざ
	
	[SerializeField]
	private Transform [] ability;		// アビリティ
	
	[SerializeField]
	private Transform option;
	
	[SerializeField] private GameObject equip;
	
	[SerializeField] private GameObject statusTab;
	
	[SerializeField] private GameObject equipTab;
	
	/// <summary>
	/// Set by SetIconData; init reads it, so it must be supplied before Appear.
	/// </summary>
	private ListIconData_V3 iconData;
	
	[SerializeField]
	private float disappearSpeed = 0.2f;		// 消失速度
	
	[SerializeField]
	private float appearSpeed = 0.5f;
	
	/// <summary>
	/// Local x of the off-screen position where the popup starts and where Disappear sends it.
	/// </summary>
	[SerializeField]
	private float DisappearPosX = 760f;
	
	
	// アイコンデータを食わす
	public override void SetIconData( ListIconData_V3 data )
	{
		iconData = data;
	}
	
	public override void Appear(bool checkFlg=true)
	{
		// Edit and quest scenes use setEditInformation, which finds the panel by full path; every
		// other scene uses setInformation.
		if(Application.loadedLevelName ==  "EditScene_V3" || Application.loadedLevelName == "QuestStartScene_V3" || Application.loadedLevelName == "QuestInformationScene_V3")
		{
			setEditInformation(true);
		}
		else
		{
			setInformation(true);
		}
		
		// Placed off screen first, filled by init, then slid to x 0 over appearSpeed seconds by
		// StartMove.
		transform.localPosition = new Vector2(DisappearPosX, 0);
		
		init();
		
		StartMove();
	}
	
	public override void Disappear()
	{
		// When the tween ends, iTween calls destroyGameObject by name, which hides the parent and
		// destroys this popup.
		iTween.MoveTo(gameObject, iTween.Hash("x", DisappearPosX, "isLocal", true, "time", disappearSpeed, "oncomplete", "destroyGameObject"));
	}
	
	/// <summary>
	/// 装備画面へ
	/// </summary>
	public void EquipButton()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		// The equip view is toggled by activating its object; the chosen tab is drawn white and
		// the other gray, mirrored by StatusButton.
		equip.SetActive(true);
		
		statusTab.GetComponent<Button>().image.color = Color.gray;
		
		equipTab.GetComponent<Button>().image.color = Color.white;
	}
	
	/// <summary>
	/// 詳細画面へ
	/// </summary>
	public void StatusButton()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		equip.SetActive(false);
		
		statusTab.GetComponent<Button>().image.color = Color.white;
		
		equipTab.GetComponent<Button>().image.color = Color.gray;
	}
	
	// ロックボタン
	public void LockButton()
	{
		
	}
	
	// 売却ボタン
	public void SellButton()
	{
		
	}
	
	// ポップアップを閉じるボタン
	public void CloseButton()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		
		// The flag is cleared only when a manager instance exists in the scene.
		if(SingletonMonoBehaviour<PageListPageManager>.Instance != null)
		{
			SingletonMonoBehaviour<PageListPageManager>.Instance.haveFrontImage = false;
		}
		
		
		if(Application.loadedLevelName ==  "EditScene_V3" || Application.loadedLevelName == "QuestStartScene_V3" || Application.loadedLevelName == "QuestInformationScene_V3" )
		{
			setEditInformation(false);
		}
		else if(Application.loadedLevelName == "ResultScene_V3")
		{
			setInformationLastText();
		}
		else
		{
			setInformation(false);
		}
		
		Disappear();
	}
	
	private void destroyGameObject()
	{
		// The parent is deactivated before this object is destroyed.
		transform.parent.gameObject.SetActive(false);
		Destroy(gameObject);
	}
	
	//--------------------------------------------------------------------------------------------
	
	/// <summary>
	/// プレイヤア処理開始
	/// </summary>
	private void StartMove()
	{
		iTween.MoveTo(gameObject, iTween.Hash("x", 0, "isLocal", true, "time", appearSpeed));
	}
	
	private void init()
	{
		WSObject _ws = null;
		MachineParameter_V3 _mp = null;
		
		// _mp is created only in the ship data branch; the aptitude source, the added stats and
		// the option part all depend on it.
		if(Application.loadedLevelName ==  "PresentBoxScene_V3")
		{
			// プレゼントボックスの場合MachineParameter_V3を生成していないので、IDから生成
			_ws = WSObject.createObjectNoSave( iconData.ID, 1, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
		}
		else if(iconData.IconShipData != null)
		{
			_ws = WSObject.createObject( iconData.IconShipData.item_id );
			_mp = MachineParameter_V3.createObjectItemID(iconData.IconShipData.item_id);
		}
		else
		{
			_ws = WSObject.createObjectNoSave( iconData.ID, 1, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
		}
		
		// 基本情報
		name.text = _ws.getName();
		// Level reads as current over cap, e.g. 35 / 60, with the cap taken from rarity and level
		// cap.
		level[0].text = _ws.getLevel().ToString() + " / ";
		level[1].text = GameParameter.getLimitLevel(_ws.getRarity(), _ws.getLevelcap()).ToString();
		
		// Fill is current over next experience, e.g. 30 of 120 gives 0.25.
		float gaugePer = (float)_ws.getNowExp () / (float)_ws.getNextExp ();
		gauge.fillAmount = gaugePer;
		
		byte limitBreak = GameParameter.getLimitBreakStatus(_ws.getRarity(), _ws.getLevelcap());
		// Cap color by limit break status: 0 white, 1 yellow, 3 magenta, and any other value, 2
		// included, red.
		if(limitBreak == 0)
		{
			level[1].color = Color.white;
		}
		else if(limitBreak == 1)
		{
			level[1].color = Color.yellow;
		}
		else if(limitBreak == 3)
		{
			level[1].color = Color.magenta;
		}
		else
		{
			level[1].color = Color.red;
		}
		
		// 適正
		Sprite[] sp = null;
		if(_mp != null)
		{	
			sp = getRightnessSprite(_mp.getRightness());
		}
		else
		{
			sp = getRightnessSprite( _ws.getRightness () );
		}
		 
		rightnessImage[0].sprite = sp[0];
		rightnessImage[1].sprite = sp[1];
		rightnessImage[2].sprite = sp[2];
		
		// ステータス
		hp.text = _ws.getHp().ToString();
		range.text = GameParameter.getWeaponRangeNames( _ws.getWeaponType());
		category.text = GameParameter.getAttributeNames( _ws.getWeaponCategory () );
		hit.text = _ws.getWeaponHit().ToString();
		weaponAttack.text = _ws.getWeaponPower().ToString();
		defense.text = _ws.getDefence().ToString();
		avoid.text = _ws.getAbs().ToString();
		depot.text = _ws.getDeployment().ToString();
		leaderDepot.text = _ws.getLeaderNum().ToString();
		bridge.text = _ws.getSubNum().ToString();
		limit.text = _ws.getShipCost().ToString();
		
		// わざ
		string weaponName = _ws.getWeaponName();
		// Weapon names are comma-separated; each name fills the next slot and shows its parent,
		// and slots past the name count are not touched here.
		string[] names = weaponName.Split(',');
		for(int i = 0; i <  names.Length; i++)
		{
			weapon[i].transform.parent.gameObject.SetActive(true);
			weapon[i].text = names[i];
		}
		
		//エースユニット
		if(_mp != null)
		{
			ListAceUnitStatusPopup_V3.AddParamCheck(add_hp,_ws.getHp(),_mp.getAddUnit_Hp(),false);
			ListAceUnitStatusPopup_V3.AddParamCheck(add_hit,_ws.getWeaponHit(),_mp.getAddUnit_Hit(null),false);
			ListAceUnitStatusPopup_V3.AddParamCheck(add_weaponAttack,_ws.getWeaponPower(),_mp.getAddUnit_Power(null , 0),false);
			ListAceUnitStatusPopup_V3.AddParamCheck(add_defense,_ws.getDefence(),_mp.getAddUnit_Defense(null),false);
			ListAceUnitStatusPopup_V3.AddParamCheck(add_avoid,_ws.getAbs(),_mp.getAddUnit_Response(null),false);
			
			// The added deployment value is shown only when base deployment is below 6; otherwise
			// add_depot is left as it is.
			if(_ws.getDeployment() < 6)
			{
				ListAceUnitStatusPopup_V3.AddParamCheck(add_depot,_ws.getDeployment(),_mp.getAddShip_Deployment(),false);
			}
			
			ListAceUnitStatusPopup_V3.AddParamCheck(add_limit,_ws.getShipCost(),_mp.addShipCost(),false);
		}
		
		// アビリティ
		int counter = 0;
		bool abCheck = false;
		// Five ability entries are read; those named by the dash or the dummy option are skipped,
		// and counter packs the rest to the front. With real, dummy, real, slot 0 gets the first,
		// slot 1 is hidden, then shown again with the third.
		for(int i = 0; i < 5; i++)
		{
			int abilityID =  _ws.getAbility(i);
			
			OpObject op = OpObject.createObjectNoSave(abilityID,0);

			abCheck = (op.getName () == "－" ||  op.getName () == "オプションダミー") ? true : false;
			
			ability[counter].gameObject.SetActive (! abCheck);
			
			if(! abCheck)
			{
				ability[counter].FindChild ("Title").GetComponent<Text> ().text = op.getName ();
				ability[counter].FindChild ("Ability").GetComponent<Text>().text = op.getDescription ();
				
				counter += 1;
			}
		}
		
		// Option part is shown only when both ship data and _mp exist; with no saved part the
		// title is blanked and the text shows 未所持.
		if(iconData.IconShipData != null && _mp != null)
		{
			// オプションパーツ
			option_part_save_data OpSaveData = _mp.getSeverOpSaveData();
			if(OpSaveData != null)
			{
				OpObject op = OpObject.createObjectNoSave( OpSaveData.option_part_id, 0);
				option.FindChild ("Title").GetComponent<Text>().text = op.getName();
				option.FindChild ("Op").GetComponent<Text>().text   = op.getDescription();
				option.gameObject.SetActive(true);
			}
			else
			{
				option.FindChild ("Title").GetComponent<Text>().text = string.Empty;
				option.FindChild ("Op").GetComponent<Text>().text   = "未所持";
				option.gameObject.SetActive(true);
			}
		}
		
		// 画像
		string _path = GameResourcesRoot.TEXTURE_PATH + "card/ship/wsl_" + _ws.getID ()  + ".png";
		image.texture = IResTextureManager.getTexture(_path);
		
		// The equip tab starts gray, as StatusButton leaves it.
		equipTab.GetComponent<Button>().image.color = Color.gray;
	}
	
	protected override void setInformation(bool showDetailText)
	{
		// The panel is found through the Canvas object's InformationPanel child; the flag picks
		// the detail popup text or the ship list text.
		GameObject _info = GameObject.Find("Canvas").transform.FindChild("InformationPanel").gameObject;
		
		string _text = string.Empty;
		
		if(showDetailText)
		{
			_text = _info.GetComponent<InformationPanel_V3>().DetailPopup_Text_Ship;
		}
		else
		{
			_text = _info.GetComponent<InformationPanel_V3>().ListScene_Text_Ship;
		}
		
		_info.GetComponent<InformationPanel_V3>().SetText(_text);
	}
	
	private void setEditInformation(bool showDetailText)
	{
		InformationPanel_V3 _info = new InformationPanel_V3();
		
		// Same text choice as setInformation, with the panel found by the full path
		// Canvas/InformationPanel.
		_info = GameObject.Find("Canvas/InformationPanel").GetComponent<InformationPanel_V3>();
		
		string _text = string.Empty;
		
		if(showDetailText)
		{
			_text = _info.DetailPopup_Text_Ship;
		}
		else
		{
			_text = _info.ListScene_Text_Ship;
		}
		
		_info.SetText(_text);
	}
	
	private Sprite[] getRightnessSprite(int rightnessType)
	{
		Sprite[] reSp = new Sprite[3];	//スプライト読み込み結果
		
		// rightnessType indexes BattleMath.Aptitude, and each of the three terrains maps to one
		// sprite slot of the result.
		int result = BattleMath.Aptitude[rightnessType];

		// 地上
		if ((result & 1) != 0)
		{
			reSp[0] = rightnessSp[0];
		}
		else if ((result & 8) != 0)
		{
			reSp[0] = rightnessSp[1];
		}
		else
		{
			reSp[0] = rightnessSp[2];
		}
		
		// 海上
		if ((result & 2) != 0)
		{
			reSp[1] = rightnessSp[0];
		}
		else if ((result & 16) != 0)
		{
			reSp[1] = rightnessSp[1];
		}
		else
		{
			reSp[1] = rightnessSp[2];
		}
		
		// 空中
		if ((result & 4) != 0)
		{
			reSp[2] = rightnessSp[0];
		}
		else if ((result & 32) != 0)
		{
			reSp[2] = rightnessSp[1];
		}
		else
		{
			reSp[2] = rightnessSp[2];
		}
		
		return reSp;
	}
}
