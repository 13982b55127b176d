/*
 * Builds and animates a character status popup that slides in from the right, fills its labels
 * from a character record and an optional machine record, and slides out again and destroys
 * itself. The data comes from the icon passed to SetIconData, from an explicit item ID given to
 * init, or from MachineV3 when it is set. Appear sets the information panel text, places the popup
 * off-screen, calls init and then tweens it in; PopupAppear does the same without calling init.
 * CloseButton puts the information text back and calls Disappear, whose tween ends in
 * destroyGameObject.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ListCharacterStatusPopup_V3 : StatusPopup_V3 {

    [SerializeField] private RawImage image;
    
    // ステータス
    [SerializeField] private Text name;
    /// <summary>
    /// Index 0 shows the current level followed by " / ", and index 1 shows the level cap, colored
    /// by limit-break status.
    /// </summary>
    [SerializeField] private Text[] level;
    [SerializeField] private Image gauge;
    /// <summary>
    /// Index 0 is close, 1 is middle and 2 is far power. The same order holds for add_attack.
    /// </summary>
    [SerializeField] private Text[] attack;
    [SerializeField] private Text defense;
    [SerializeField] private Text avoid;
    [SerializeField] private Text wake;
    [SerializeField] private Text cost;
    [SerializeField] private Text skillTitle;
    [SerializeField] private Text skill;
    [SerializeField] private Text skillDetail;
    [SerializeField] private Text[] add_attack;
    [SerializeField] private Text add_defense;
    [SerializeField] private Text add_avoid;
    [SerializeField] private Text add_wake;
    [SerializeField] private Text add_cost;
    [SerializeField] private GameObject abilityPanel;
    [SerializeField] private Text abilityTitle;
    [SerializeField] private Text ability;
    [SerializeField] private Text abilityDetail;
    [SerializeField] private GameObject[] wakeRank;

    // アイコン情報
    private ListIconData_V3 iconData;
    // (機体試乗用) 機体情報
    public MachineParameter_V3 MachineV3;

    /// <summary>
    /// Stores the checkFlg value from the last Appear call, which decides whether the detail text
    /// is set.
    /// </summary>
    private bool informationFlg = false;

    /// <summary>
    /// Both speeds are iTween durations in seconds, not rates.
    /// </summary>
    [SerializeField] private float disappearSpeed = 0.2f;		// 消去速度
    [SerializeField] private float appearSpeed = 0.5f;			// 表示速度
    // 消える場所
	[SerializeField] private float DisappearPosX = 760f;

	/// <summary>
	/// init reads iconData whenever it is called without an item ID, so this must come before
	/// Appear.
	/// </summary>
	public override void SetIconData(ListIconData_V3 data)
	{
		iconData = data;
	}

	/// <summary>
	/// ステータス表示
	/// </summary>
	public override void Appear(bool checkFlg = true)
	{
        // When the flag is false, only the result scene gets its text set; every other scene
        // leaves the information panel as it was.
        informationFlg = checkFlg;
        if( informationFlg )
        {
            // These three scenes look the panel up by the path "Canvas/InformationPanel", and all
            // others go through setInformation.
            if( (SceneManager.GetActiveScene().name == "EditScene_V3") 
                || (SceneManager.GetActiveScene().name == "QuestStartScene_V3")
                || (SceneManager.GetActiveScene().name == "QuestInformationScene_V3")){
                setEditInformation(true);
            }else{
                setInformation(true);
            }
        }
        else if( SceneManager.GetActiveScene().name == "ResultScene_V3" ){
            setInformation(true);
        }
        // 初期設定
        transform.localPosition = new Vector2(DisappearPosX, 0f);	// 右端に表示
		// Called with its default "0", so the content always comes from iconData or MachineV3,
		// never from an item ID.
		init ();

		// Tweens the popup from DisappearPosX to local x 0.
		StartMove();
	}

    /// <summary>
    /// Skips init, so the labels keep whatever the last init wrote into them.
    /// </summary>
    public void PopupAppear(){
        if( (SceneManager.GetActiveScene().name == "EditScene_V3") 
            || (SceneManager.GetActiveScene().name == "QuestStartScene_V3")
            || (SceneManager.GetActiveScene().name == "QuestInformationScene_V3")){
            setEditInformation(true);
        }else{
            setInformation(true);
        }
        // 初期設定
        transform.localPosition = new Vector2(DisappearPosX, 0f);	// 右端に表示
        StartMove();
    }

	/// <summary>
	/// ステータス消す
	/// </summary>
	public override void Disappear()
	{
		// iTween calls destroyGameObject by name on this object when the slide-out ends. Renaming
		// that method would leave the popup alive off-screen.
		iTween.MoveTo(gameObject, iTween.Hash( "x", DisappearPosX, "isLocal", true, "time", disappearSpeed, "oncomplete", "destroyGameObject" ));
        // Each manager is optional in a scene. A null check lets the flag be cleared only where
        // that manager exists.
        PageListPageManager pageInstance = SingletonMonoBehaviour<PageListPageManager>.Instance;
        if (pageInstance != null){
            pageInstance.haveFrontImage = false;
        }

        EditPageManager editInstance = SingletonMonoBehaviour<EditPageManager>.Instance;
        if (editInstance != null){
            editInstance.haveFrontImage = false;
        }
	}

    public void LockButton()
    {
    }

    public void SellButton()
    {
    }

    /// <summary>
    /// The reset text depends on the scene. QuestStartScene_V3 is not in the first test here, so it
    /// uses setInformation.
    /// </summary>
    public void CloseButton(){
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE (SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);

        if( (SceneManager.GetActiveScene().name == "EditScene_V3") 
            || (SceneManager.GetActiveScene().name == "QuestInformationScene_V3")){
            setEditInformation(false);
        }else if( SceneManager.GetActiveScene().name == "ResultScene_V3" ){
            setInformationLastText();
        }else{
            setInformation(false);
        }
        Disappear ();
    }


    /// <summary>
    /// Deactivates the parent before destroying this object, so the container is hidden as well.
    /// </summary>
    private void destroyGameObject()
    {
        // ボックス便限定 (MachineCollectionScene の Machine_PopupView の対策)
        transform.parent.gameObject.SetActive(false);
        Destroy(gameObject);
    }


    /// -----------------------------------------
    /// SubFunction
    /// -----------------------------------------

    /// <summary>
    /// ステータス表示移動
    /// </summary>
    private void StartMove()
    {
        // 移動
        iTween.MoveTo(gameObject, iTween.Hash("x", 0, "isLocal", true, "time", appearSpeed));
    }

    /// <summary>
    /// 初期設定
    /// </summary>
    /// <param name="itemID">Item id.</param>
    public void init (string itemID = "0")
	{
		// mpObj stays null in the no-save branch, and every machine-dependent step further down
		// checks for that.
		CharaObject obj = null;
		MachineParameter_V3 mpObj = null;

		// The first branch to match wins. An explicit ID overrides iconData completely.
		if (itemID != "0") 
		{
			obj = CharaObject.createObject (itemID);
			mpObj = MachineParameter_V3.createObjectItemID (itemID);
		}
        else if ( SceneManager.GetActiveScene().name == "PresentBoxScene_V3" || iconData.IconCaraData == null) 
		{
			// Used when the icon has no saved character data or the scene is the present box. The
			// record is built from iconData.ID with the arguments 1 and 0.
			obj = CharaObject.createObjectNoSave (iconData.ID, 1, 0);
		} 
		else 
		{
			obj = CharaObject.createObject (iconData.IconCaraData.item_id);
			// MachineV3, when set, takes priority over a machine looked up by the character's item
			// ID.
			mpObj = MachineV3 == null ? MachineParameter_V3.createObjectItemID(iconData.IconCaraData.item_id) : MachineV3;
		}
        name.text = obj.getName();

        level[ 0 ].text = obj.getLevel().ToString() + " / ";
        level[ 1 ].text = GameParameter.getLimitLevel( obj.getRarity(), obj.getLevelcap() ).ToString();

        // The float casts avoid integer division. For example, 30 / 120 gives a fill of 0.25
        // instead of 0.
        float per = ( float ) obj.getNowExp() / ( float ) obj.getNextExp();
        gauge.fillAmount = per;

        // The value is mapped to a color: 0 is white, 1 is yellow, 3 is magenta, and any other
        // value (2, or 4 and above) is red.
        byte limitBreakTime = GameParameter.getLimitBreakStatus(obj.getRarity(), obj.getLevelcap());
        if( limitBreakTime == 0 ) {
            level[ 1 ].color = Color.white;
        }
        else if( limitBreakTime == 1 ) {
            level[ 1 ].color = Color.yellow;
        }
        else if( limitBreakTime == 3 ) {
                level[ 1 ].color = Color.magenta;
        }
        else {
            level[ 1 ].color = Color.red;
        }

        // For example, cost 12 with sub cost 0 gives "12 / -", and cost 0 with sub cost 5 gives "-
        // / 5".
        string costText = obj.getCost() > 0 ? obj.getCost().ToString() : "-";
        if( obj.getSubCost() != 0 ){
            costText += string.Format(" / {0}", obj.getSubCost());
        }else{
            costText += " / -";
        }

		cost.text = costText;

        attack[ 0 ].text = obj.getPower_Close().ToString();
        attack[ 1 ].text = obj.getPower_Middle().ToString();
        attack[ 2 ].text = obj.getPower_Far().ToString();
        defense.text = obj.getDefence().ToString();
        avoid.text = obj.getAbs().ToString();
         wake.text = obj.getArousal().ToString();

		// Bonus labels are filled only when there is a machine and its isSub() value is not 2.
		// Otherwise they keep their prefab or previous text.
		if (mpObj != null && mpObj.isSub() != 2) 
		{
			ListAceUnitStatusPopup_V3.AddParamCheck (add_attack [0], obj.getPower_Close (), mpObj.getAddChara_ClosePower (), false);
			ListAceUnitStatusPopup_V3.AddParamCheck (add_attack [1], obj.getPower_Middle (), mpObj.getAddChara_MiddlePower (), false);
			ListAceUnitStatusPopup_V3.AddParamCheck (add_attack [2], obj.getPower_Far (), mpObj.getAddChara_LongPower (), false);
			ListAceUnitStatusPopup_V3.AddParamCheck (add_defense, obj.getDefence (), mpObj.getAddChara_Defence (), false);
			ListAceUnitStatusPopup_V3.AddParamCheck (add_avoid, obj.getAbs (), mpObj.getAddChara_Response (), false);
			ListAceUnitStatusPopup_V3.AddParamCheck (add_wake, obj.getArousal (), mpObj.getAddChara_Wake (), false);
		}

		// Column 0 of the skill table row goes to the skill label and column 1 to its detail.
		skill.text = CharaSkillData.charaSkill[ obj.getAbility (), 0 ];
		skillDetail.text = CharaSkillData.charaSkill[ obj.getAbility (), 1 ];

        // スキルの有効、無効
        if( mpObj != null ) {
			// When the cost is 0 or below, SetAbility runs but no skill or ability label colors
			// are set here.
			if (obj.getCost() > 0) {
				// With an isSub() of 2, the skill is greyed out while the ability stays white.
				// With 1, the skill stays white and the ability depends on isSubSkill().
				if (mpObj.isSub () == 2) {
					skillTitle.color = Color.gray;
					skill.color = Color.gray;
					skillDetail.color = Color.gray;
					abilityTitle.color = Color.white;
					ability.color = Color.white;
					abilityDetail.color = Color.white;
					SetAbility (obj, mpObj);
				} else if (mpObj.isSub () == 1) {
					skillTitle.color = Color.white;
					skill.color = Color.white;
					skillDetail.color = Color.white;
					if (mpObj.isSubSkill ())
					{
						abilityTitle.color = Color.white;
						ability.color = Color.white;
						abilityDetail.color = Color.white;
					}
					else
					{
						abilityTitle.color = Color.gray;
						ability.color = Color.gray;
						abilityDetail.color = Color.gray;
					}
					// onlyText makes SetAbility stop after writing the text, so it keeps the
					// colors chosen just above and leaves the panel's active state unchanged.
					SetAbility (obj, mpObj, true);
				} else {
					skillTitle.color = Color.white;
					skill.color = Color.white;
					skillDetail.color = Color.white;
					abilityTitle.color = Color.white;
					ability.color = Color.white;
					abilityDetail.color = Color.white;
					SetAbility (obj, mpObj);
				}
			}
			else 
			{
				SetAbility (obj, mpObj);
			}
        } else if( obj.getSubAbility() != 0 ){
			// Without a machine, the skill is looked up directly, with no update through
			// getStaticUpdateSUbSkill.
			CharacterSubSkill subAbilityData = CharacterSubSkill.searchSkill (obj.getSubAbility ());
			ability.text = subAbilityData.name;
			abilityDetail.text = subAbilityData.text;
			// White means the looked-up skill has the character's own sub-ability ID. Red means a
			// different skill was returned.
			if (subAbilityData.id == obj.getSubAbility ()) 
			{
				ability.transform.parent.FindChild("Title").GetComponent<Text>().color = Color.white;
				ability.color = Color.white;
				abilityDetail.color = Color.white;
			} 
			else 
			{
				ability.transform.parent.FindChild("Title").GetComponent<Text>().color = Color.red;
				ability.color = Color.red;
				abilityDetail.color = Color.red;
			}
            abilityPanel.SetActive(true);
        }else{
            abilityPanel.SetActive(false);
        }

        // 画像
		string imagePath = GameResourcesRoot.TEXTURE_PATH + "card/chara/cl_" + obj.getID () + ".png";
        // For example, a character ID of 105 loads TEXTURE_PATH + "card/chara/cl_105.png".
        image.texture = IResTextureManager.getTexture( imagePath );
    }

	/// <summary>
	/// Fills the ability labels with the character's sub skill as adjusted for mpObj, and hides the
	/// panel when the character has no sub ability (ID 0).
	/// </summary>
	private void SetAbility(CharaObject obj, MachineParameter_V3 mpObj, bool onlyText = false)
	{
		if (obj.getSubAbility () != 0) {
			// Eight machine records are built by calling createObject with first arguments 0 to 7
			// and a second argument of 0. They are passed to the update call below alongside
			// mpObj.
			MachineParameter_V3[] mpArray = new MachineParameter_V3[]{
				MachineParameter_V3.createObject (0, 0),
				MachineParameter_V3.createObject (1, 0),
				MachineParameter_V3.createObject (2, 0),
				MachineParameter_V3.createObject (3, 0),
				MachineParameter_V3.createObject (4, 0),
				MachineParameter_V3.createObject (5, 0),
				MachineParameter_V3.createObject (6, 0),
				MachineParameter_V3.createObject (7, 0)
			};
			CharacterSubSkill subAbilityData = CharacterSubSkill.searchSkill (obj.getSubAbility ());
			// The skill returned here may differ from the base skill. The ID comparison further
			// down detects that case and colors the labels red.
			subAbilityData = CharacterSubSkill.getStaticUpdateSUbSkill (subAbilityData, mpObj, mpArray);

			ability.text = subAbilityData.name;
			abilityDetail.text = subAbilityData.text;
			// Returning here skips both the color choice and abilityPanel.SetActive.
			if(onlyText)
			{
				return;
			}
			if (subAbilityData.id == obj.getSubAbility ()) 
			{
				ability.transform.parent.FindChild("Title").GetComponent<Text>().color = Color.white;
				ability.color = Color.white;
				abilityDetail.color = Color.white;
			} 
			else 
			{
				ability.transform.parent.FindChild("Title").GetComponent<Text>().color = Color.red;
				ability.color = Color.red;
				abilityDetail.color = Color.red;
			}
			abilityPanel.SetActive(true);
		} else {
			abilityPanel.SetActive(false);
		}
    }

    protected override void setInformation( bool showDetailText )
    {
        // Looks up a child named InformationPanel under the object named Canvas. With
        // showDetailText true it shows the detail-popup text, and with false the list-scene text.
        GameObject informationPanel = GameObject.Find("Canvas").transform.FindChild("InformationPanel").gameObject;//作成

        string text = string.Empty;
        if( showDetailText ) text = informationPanel.GetComponent<InformationPanel_V3>().DetailPopup_Text_Character;
        else text = informationPanel.GetComponent<InformationPanel_V3>().ListScene_Text_Character;
        informationPanel.GetComponent<InformationPanel_V3>().SetText(text);
        
    }

    private void setEditInformation( bool showDetailText ){
        InformationPanel_V3 informationPanel = new InformationPanel_V3();
        // The component comes from the path lookup, and the value assigned on the line before is
        // replaced.
        informationPanel = GameObject.Find("Canvas/InformationPanel").GetComponent<InformationPanel_V3>();

        string text = string.Empty;
        if( showDetailText ) text = informationPanel.DetailPopup_Text_Character;
        else text = informationPanel.ListScene_Text_Character;
        informationPanel.SetText(text);
    }

	/// <summary>
	/// Requires SetIconData to have been called with an icon whose IconCaraData is not null.
	/// </summary>
	public string GetUniqueID(){
		return iconData.IconCaraData.item_id;
	}
}
