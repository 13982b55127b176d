/*
 * Shows a unit's detail popup. Appear places it at DisappearPosX, fills every field in init, then
 * slides it to x = 0 with iTween. Disappear slides it back out, and iTween's completion message
 * calls destroyGameObject, which hides the parent panel and destroys the popup. Stats come from an
 * MSObject and, when one can be built, a MachineParameter_V3 that supplies bonus values and
 * option-part data. SetIconData must run before Appear, because init reads iconData unless it is
 * given an item ID. Each open and close also swaps the InformationPanel_V3 text between its detail
 * and list variants.
 */
using UnityEngine;
using UnityEngine.UI;
using static PrilaLio.GameConnectProt;
using UnityEngine.SceneManagement;

public class ListStatusPopup_V3 : StatusPopup_V3{

	/* ユニティ変数 */
	[SerializeField]
	RawImage image;
	/* ユニット */
	[SerializeField]
	Text name;

	[SerializeField]
	Text[] level;

	[SerializeField]
	Image gauge;

	[SerializeField]
	Text hp;

	[SerializeField]
	Text range;

	[SerializeField]
	Text category;

	[SerializeField]
	Text hit;

	[SerializeField]
	Text weaponAttack;

	[SerializeField]
	Text[] attack;

	[SerializeField]
	Text wake;

	[SerializeField]
	Text defense;

	[SerializeField]
	Text avoid;

	[SerializeField]
	Text cost;

	[SerializeField]
	Text add_hp;

	[SerializeField]
	Text add_range;

	[SerializeField]
	Text add_category;

	[SerializeField]
	Text add_hit;

	[SerializeField]
	Text add_weaponAttack;
	
	[SerializeField]
	Text[] add_attack;
	
	[SerializeField]
	Text add_wake;

	[SerializeField]
	Text add_defense;

	[SerializeField]
	Text add_avoid;

	//コスト追加
    [SerializeField]
    Text add_cost;

    [SerializeField]
	Image[] rightnessImage;

	[SerializeField]
	Sprite[] rightnessSp;

	[SerializeField]
	Text speed;

	[SerializeField]
	GameObject[] wakeRank;

	[SerializeField]
	Text[] weapon;

	[SerializeField]
	Transform[] ability;

	[SerializeField]
	Transform option;


	[SerializeField]
	GameObject equip;

	[SerializeField]
	GameObject statusTab;
	
	[SerializeField]
	GameObject equipTab;
    //現在データ格納用
    private ListIconData_V3 iconData;
	
	/* ユニティ変数 */
	[SerializeField] private float disappearSpeed = 0.2f;			// 左側に消えるときの速度
	[SerializeField] private float appearSpeed = 0.5f;				// 右側から出るときの速度
	/// <summary>
	/// Used both as the off-screen start position and as the slide-out target.
	/// </summary>
	[SerializeField] private float DisappearPosX = 760f;			// X座標左側の初期値

	//情報ステータス文変更Flg
    private bool informationFlg;

    /// <summary>
    /// ステータスポップアップのアイコンデータを設定
    /// </summary>
    /// <param name="data">アイコンのデータクラス</param>
    public override void SetIconData (ListIconData_V3 data)
    {
        this.iconData = data;
    }
    /// <summary>
    /// ステータスポップアップ出現
    /// </summary>
    public override void Appear (bool checkFlg = true)
    {

        //情報変更
        this.informationFlg = checkFlg;
        // With checkFlg false, the detail text is still set in ResultScene_V3. Otherwise the
        // information panel is left unchanged.
        if (informationFlg) {
			this.setInformation(true);
		} else {
            if (SceneManager.GetActiveScene().name == "ResultScene_V3")
            {
                this.setInformation(true);
            }
        }

		// Moves the popup off-screen before filling and tweening, so the slide always starts from
		// DisappearPosX.
		this.transform.localPosition = new Vector2 (DisappearPosX, 0);
        this.init ();
        this.StartMove();
    }

	/// <summary>
	/// PageListScene用のスターテス表示
	/// </summary>
	public void PopupAppear(){

		// Does not call init, so the fields show whatever an earlier init call wrote into them.
		this.setInformation(true);
		this.transform.localPosition = new Vector2 (DisappearPosX, 0);
		this.StartMove();
	}

	/// <summary>
	/// ステータスポップアップ退出に使用するメソッド
	/// </summary>
	public override void Disappear ()
	{
		// iTween delivers "destroyGameObject" as a message to this GameObject, so that private
		// method must keep this exact name.
		iTween.MoveTo(this.gameObject, iTween.Hash("x", DisappearPosX, "isLocal", true, "time", this.disappearSpeed, "oncomplete", "destroyGameObject"));
	}

	/// <summary>
	/// ステータスの装備ボタン
	/// </summary>
	public void EquipButton(){
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
        // The equip panel is switched on over the status view. The tab colours swap so that the
        // gray tab marks the inactive one.
        this.equip.SetActive (true);
		this.statusTab.GetComponent<Button>().image.color = Color.gray;
		this.equipTab.GetComponent<Button>().image.color = Color.white;
	}

	/// <summary>
	/// ステータスのボタン
	/// </summary>
	public void StatusButton(){
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
        this.equip.SetActive (false);
		this.statusTab.GetComponent<Button>().image.color = Color.white;
		this.equipTab.GetComponent<Button>().image.color = Color.gray;
	}

	/// <summary>
	/// ステータスのロックボタン
	/// </summary>
	public void LockButton(){

	}

	/// <summary>
	/// ステータスの売却ボタン
	/// </summary>
	public void SellButton(){

	}

	/// <summary>
	/// ステータスのクローズボタン
	/// </summary>
	public void CloseButton(){
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
        //ページ一覧から出した時に使用
        if (SingletonMonoBehaviour<PageListPageManager>.Instance != null)
        {
            // Either manager may be absent from the current scene, so each one is null-checked
            // before its flag is cleared.
            SingletonMonoBehaviour<PageListPageManager>.Instance.haveFrontImage = false;
        }
		//ページ一覧から出した時に使用
		if (SingletonMonoBehaviour<EditPageManager>.Instance != null)
		{
			SingletonMonoBehaviour<EditPageManager>.Instance.haveFrontImage = false;
		}
		//情報ステータス文変更
		if (SceneManager.GetActiveScene ().name == "ResultScene_V3") {
			// The result scene restores its last text through the base class. Every other scene
			// gets the list-scene unit text.
			this.setInformationLastText();
		} else {
			this.setInformation(false);
		}
		this.Disappear();
	}

    /// <summary>
    /// オブジェクト削除メソッド
    /// </summary>
    private void destroyGameObject() {
        (this.transform.parent).gameObject.SetActive(false);
        // The parent panel is hidden before this object is destroyed, so the panel does not stay
        // visible and empty.
        Destroy(this.gameObject);
    }

	/// <summary>
	/// ポップアップが右から左への切り上げメソッド
	/// </summary>
	private void StartMove()
	{
		iTween.MoveTo (this.gameObject, iTween.Hash ("x", 0, "isLocal", true, "time", this.appearSpeed));
	}

	/// <summary>
	/// ステータスポップアップの初期化メソッド
	/// </summary>
	/// <param name="itemID">Item I.</param>
	public void init(string itemID = "0")
	{
		MSObject msObj = null;
		MachineParameter_V3 mpObj = null;
		if (itemID != "0") {
			msObj = MSObject.createObject (itemID);
			mpObj = MachineParameter_V3.createObjectItemID (itemID);
		} else if (SceneManager.GetActiveScene ().name == "PresentBoxScene_V3" || this.iconData.IconUnitData == null) {
			msObj = MSObject.createObjectNoSave(this.iconData.ID,1);
		} else {
			msObj = MSObject.createObject (this.iconData.IconUnitData.item_id);
			mpObj = MachineParameter_V3.createObjectItemID (this.iconData.IconUnitData.item_id);
		}
		//ユニット名
		this.name.text = msObj.getName ();
		//レベル情報
		this.level[0].text = msObj.getLevel ().ToString() + " / ";
		// Shows the level cap derived from rarity and limit-break count, after the "current / "
		// text set just above.
		this.level[1].text = GameParameter.getLimitLevel (msObj.getRarity (), msObj.getLevelcap ()).ToString();
		//次のレベルまでに使用する経験値の割合
		float exPar = (float)msObj.getNowExp() / (float)msObj.getNextExp ();
		this.gauge.fillAmount = exPar;

		//レベル文字変更
		byte level = GameParameter.getLimitBreakStatus (msObj.getRarity (), msObj.getLevelcap ());
		// The limit-break stage picks the cap colour: 0 is white, 1 is yellow, 3 is magenta, and
		// any other value, including 2, is red.
		if (level == 0) {
			this.level [1].color = Color.white;
		} else if (level == 1) {
			this.level [1].color = Color.yellow;
		} else if (level == 3) {
			this.level [1].color = Color.magenta;
		} else {
			this.level [1].color = Color.red;
		}

		//機体、キャラクター情報
		//強制出撃画面では、機体データがないので引数追加
		Sprite[] sprites = null;
		// Aptitude comes from the machine parameters when available, otherwise from the unit
		// object.
		if (mpObj != null) {
			sprites	= getRightnessSprite (mpObj.getRightness ());

		} else if (msObj != null) {
			sprites = getRightnessSprite (msObj.getRightness ());
		} else {
			Debug.LogWarning ("mpObj and obj is null");
		}
		this.rightnessImage [0].sprite = sprites [0];
		this.rightnessImage [1].sprite = sprites [1];
		this.rightnessImage [2].sprite = sprites [2];
		this.hp.text = msObj.getHp ().ToString();
		this.range.text = GameParameter.getWeaponRangeNames (msObj.getWeaponType ());
		this.category.text = GameParameter.getAttributeNames (msObj.getWeaponCategory ());
		this.hit.text = msObj.getWeaponHit ().ToString();
		this.attack[0].text = msObj.getWeaponPower ().ToString();
		this.defense.text = msObj.getDefence ().ToString();
		this.avoid.text = msObj.getAbs ().ToString();
		this.speed.text = msObj.getSpeedCategory ().ToString ();
		wake.text = msObj.getNeedWake ().ToString();
        // Cost is shown only between 1 and 998. For example, 0 and 999 both display "-", while 15
        // displays "15".
        cost.text = (msObj.getCost() < 999 && msObj.getCost() > 0) ? msObj.getCost().ToString() : "-";

		// Bonus rows are filled only when machine parameters exist, so no-save objects show base
		// values alone.
		if (mpObj != null) {
			//攻撃、防御、回避
			this.AddParamCheck (add_hp, msObj.getHp(), mpObj.getAddUnit_Hp ());
			this.AddParamCheck (add_hit, msObj.getWeaponHit (), mpObj.getAddUnit_Hit(null));
			this.AddParamCheck (add_attack [0], msObj.getWeaponPower (), mpObj.getAddUnit_Power(null, 0));
			this.AddParamCheck (add_defense, msObj.getDefence (), mpObj.getAddUnit_Defense(null));
			this.AddParamCheck (add_avoid, msObj.getAbs (), mpObj.getAddUnit_Response(null));
		}

		//アビリティ情報
		int num = 0;
		// Scans five ability slots and skips placeholder names. Visible abilities are packed into
		// consecutive rows, so valid slots 0 and 3 fill rows 0 and 1. Rows beyond num are not
		// hidden here.
		for (int i = 0; i < 5; i++) {
			int abi = msObj.getAbility (i);
			OpObject ops = OpObject.createObjectNoSave (abi, 0);
			if (ops.getName () == "－" || ops.getName () == "オプションダミー") {
				continue;
			}

			//表示
			this.ability [num].gameObject.SetActive (true);
			//アビリティ#変数
			this.ability [num].FindChild ("Title").GetComponent<Text> ().text = ops.getName ();
			//アビリティ#変数
			this.ability [num].FindChild ("Ability").GetComponent<Text> ().text = ops.getDescription ();
			num += 1;
		}

		//武器情報
		if (msObj.getRarity () == 8) {
			//レアリティが８でエース機の時は、２番を見ない
			this.weapon [1].transform.parent.gameObject.SetActive (true);
			this.weapon [2].transform.parent.gameObject.SetActive (true);

			string weaponName = msObj.getWeaponName ();
			string[] weaponNames = weaponName.Split (',');
			//１番の武器名削除
			this.weapon[0].text = string.Empty;
			for (int i = 0; i < weaponNames.Length; i++) {
				if (i != weaponNames.Length - 1) {
					this.weapon [i].text = weaponNames [i];
				} else {
					//最後の武器名は2番の箇所に当てはめる
					this.weapon [2].text = weaponNames [i];
				}
			}

		}else{
			//武器名
			string weaponName = msObj.getWeaponName ();
			// Each name fills the row with the same index, so the weapon array needs at least as
			// many entries as there are names.
			string[] weaponNames = weaponName.Split (',');
			for (int i = 0; i < weaponNames.Length; i++) {
				this.weapon [i].transform.parent.gameObject.SetActive (true);
				this.weapon [i].text = weaponNames [i];
			}
		}

		//オプション情報を表示
		//ユーザー／フレンド
		if (this.iconData != null && mpObj != null && this.iconData.IconUnitData != null) {
			option_part_save_data optionData = mpObj.getSeverOpSaveData ();
			if (optionData != null) {
				OpObject op = OpObject.createObjectNoSave (optionData.option_part_id, 0);
				this.option.FindChild ("Title").GetComponent<Text> ().text = op.getName ();
				this.option.FindChild ("Op").GetComponent<Text> ().text = op.getDescription ();
				option.gameObject.SetActive (true);
			}
		}

		//各画像の表示
		string path = GameResourcesRoot.TEXTURE_PATH + "card/unit/msl_" + msObj.getID() + ".png";
        this.image.texture = IResTextureManager.getTexture (path);

		//タブ選定
		this.equipTab.GetComponent<Button>().image.color = Color.gray;

	}

	/// <summary>
	/// ステータスポップアップの情報を操作
	/// </summary>
	/// <param name="Flg">If set to <c>true</c> flg.</param>
	protected override void setInformation( bool showDetailText ){
		// Looks up Canvas/InformationPanel by name on every call. true selects the unit detail
		// text and false the unit list text.
		GameObject informationObject = GameObject.Find("Canvas").transform.FindChild ("InformationPanel").gameObject;
		string text = string.Empty;
		if (showDetailText) {
			text = informationObject.GetComponent<InformationPanel_V3> ().DetailPopup_Text_Unit;
		} else {
			text = informationObject.GetComponent<InformationPanel_V3>().ListScene_Text_Unit;
		}
		informationObject.GetComponent<InformationPanel_V3>().SetText( text );
	}
	/// <summary>
	/// 追加パラメーターの表示メソッド
	/// </summary>
	/// <param name="addText">Add text.</param>
	/// <param name="before">Before.</param>
	/// <param name="addParam">Add parameter.</param>
	/// <param name="pullFlg">If set to <c>true</c> pull flg.</param>
	private void AddParamCheck(Text addText, long before, long addParam, bool pullFlg = false)
	{
		// A zero bonus hides the row. Otherwise the row shows the adjusted total, e.g. before 1000
		// with a bonus of 150 shows "1150" in red, while a bonus of -50 shows "950" in pale blue.
		// No call in this class passes pullFlg.
		if (addParam != 0) {
			addText.gameObject.SetActive (true);
			addText.text = pullFlg ? (before - addParam).ToString() :  (before + addParam).ToString();
			if (addParam > 0) {
				addText.color = Color.red;
			} else {
				addText.color = new Color (140f/255f, 140f/255f, 1);
			}
		} else {
			addText.gameObject.SetActive (false);
		}

	}

	/// <summary>
	/// 機体の適正アイコンを取得するメソッド
	/// </summary>
	/// <returns>The rightness sprite.</returns>
	/// <param name="rightnessType">Rightness type.</param>
	private Sprite[] getRightnessSprite(int rightnessType){
		Sprite[] sp = new Sprite[3];
		int[] rightness = BattleMath.Aptitude;
		// BattleMath.Aptitude maps the aptitude type to a bit mask, which is checked once per
		// icon.
		int aptBit = rightness [rightnessType];
		// Each icon tests its high-grade bit (1, 2, 4) before its mid-grade bit (8, 16, 32), then
		// falls back to sprite 2. For mask 9 (1|8), icon 0 gets sprite 0, and icons 1 and 2 get
		// sprite 2.
		if ((aptBit & 1) != 0) {
			sp[0] = rightnessSp[0];
		}else if((aptBit & 8) != 0){
			sp[0] = rightnessSp[1];
		}else{
			sp[0] = rightnessSp[2];
		}

		if ((aptBit & 2) != 0) {
			sp[1] = rightnessSp[0];
		}else if((aptBit & 16) != 0){
			sp[1] = rightnessSp[1];
		}else{
			sp[1] = rightnessSp[2];
		}

		if ((aptBit & 4) != 0) {
			sp[2] = rightnessSp[0];
		}else if((aptBit & 32) != 0){
			sp[2] = rightnessSp[1];
		}else{
			sp[2] = rightnessSp[2];
		}

		return sp;
	}
}
