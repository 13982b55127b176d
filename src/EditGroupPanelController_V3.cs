/*
 * Drives one group panel of the force edit screen, with a leader controller, a mothership
 * controller and six member controllers. In the force data, entries 0–5 are members, 6 is the
 * mothership and 7 is the leader. CheckGroupError is the main pass: CheckGroupParam totals cost
 * and deployment and resizes the member panels from the mothership's parameters, then isForceError
 * reads m_force for the force at motherShip_Component.offsetNum and returns an error code. That
 * code sets the sortie sprite, the submit-button state for this force and the frame animations.
 * Other methods confirm the force, clear every slot, show the combined skill list and choose which
 * character's voice plays.
 */
using UnityEngine;
using System.Collections;
using static PrilaLio.GameConnectProt;
using UnityEngine.UI;

public class EditGroupPanelController_V3 : MonoBehaviour {
	
	//各ユニットパイロットとユニットコンポーネント
	[SerializeField]
	public EditLeaderController_V3              leader_Component;		//部隊長欄
	[SerializeField]
	public EditMotherShipMemberController_V3    motherShip_Component;	//母艦欄
	[SerializeField]
	public EditMemberController_V3[]            member_Components =     new EditMemberController_V3[6];   //部隊員欄

	//アニメーションコンポーネント
	[SerializeField]
	public EditAnimationView_V3 editAnimationView;

	//UIコンポーネント
	[SerializeField]
	private Text deploymentText;	//部隊人数テキスト
	[SerializeField]
	private Text totalCostText;	//部隊コストテキスト
	[SerializeField]
	private Image sortieCheckImage;	//出撃チェックイメージ
	[SerializeField]
	private Sprite sortieOK_Sprite;	//出撃OKスプライト
	[SerializeField]
	private Sprite sortieNG_Sprite;	//出撃NGスプライト
	[SerializeField]
	private EditSubmitButtonActiveCheck_V3 editSubmitButton;	//出撃確定ボタン

	//最大コストプロパティ
	[HideInInspector]
	public int m_MaxCost;
	//合計コストプロパティ
	[HideInInspector]
	public int m_TotalCost;

	[SerializeField]
	private EditSceneManager_V3 editManager;

	//スキルリストポップアップ用
	[SerializeField]
	private Object commonPopupScrollPrefab;
	[SerializeField]
	private Sprite skillListTitleSprite;

	//フォースセーブデータ
	public v3_force_save_data_ace force_data = new v3_force_save_data_ace();

	//グループ運用コスト
	private int groupMaxCost = 0;
	private int groupCost = 0;

	//グループ運用人数
	private int groupMaxDeployment = 0;
	private int groupDeployment = 0;

	void Start () {
	}

	/// <summary>
	/// グループエラーチェック
	/// </summary>
	public bool CheckGroupError () {
		//グループ編集リストが入っているかのチェック
		CheckGroupParam();
		//各パネル読み込み
		byte error=isForceError();
		// Only error code 0 counts as ready to sortie.
		bool check = error == 0? true : false;
		
		//出撃チェックイメージ切り替え
		sortieCheckImage.sprite = (check ? sortieOK_Sprite : sortieNG_Sprite);

		//出撃確定ボタンのチェック
		editSubmitButton.activeCheck[motherShip_Component.offsetNum] = check;
		editSubmitButton.errorCheck[motherShip_Component.offsetNum] = error;
		editSubmitButton.SubmitButtonCheck(motherShip_Component.offsetNum);

		//枠のアニメーション切り替え
		editAnimationView.AnimetionActiveReapply();

		return check;
	}

	/// <summary>
	/// グループ編集リストが入っているかのチェック
	/// </summary>
	private void CheckGroupParam() {
		// Reset on each call because the totals are rebuilt from scratch.
		groupCost = 0;
		groupDeployment = 0;

		//隊長機体
		groupCost += leader_Component.GetParameter();

		//母艦
		MachineParameter_V3 msParam = motherShip_Component.GetParameter();
		//母艦欄のユニット増減
		motherShip_Component.AddMotherShip(msParam.getSubSheetNum());
		groupCost += msParam.getCost();
		// The mothership sets the cost ceiling and, on the next line, the deployment ceiling.
		groupMaxCost = msParam.getShipCost();
		//最大出撃数
		groupMaxDeployment = msParam.getDeployment();

		//艦乗員数
		int CrewForShipNum = msParam.getSubSheetFlag()? 1: 0;
		//艦乗員数の補正
		if ( 0 < CrewForShipNum && CrewForShipNum < msParam.getLeaderNum() ) {
			// Raised to the leader count only when the sub-sheet flag made it 1. For example, flag
			// set with leader count 3 gives 3, while an unset flag stays 0 whatever the leader
			// count.
			CrewForShipNum = msParam.getLeaderNum();
		}

		//部隊員
		MachineParameter_V3 memberParam = null;
		for (int i = 0; i < member_Components.Length; i++) {
			memberParam = null;
		
			//リストに反映(最大出撃数より以下の場合のみ)
			if ( msParam.getDeployment() > i ) {
				memberParam = member_Components[i].GetParameter();
				//子機ユニットの項目増減	母艦側には艦乗員枠はある or メカニックかロボットはフォーリンかベットかドローン
				member_Components[i].AddMemberPanel(
					(CrewForShipNum > i && memberParam.m_unit.getID() != 0L) || memberParam.getSubSheetNum()!=0 ?
						true : false,
					msParam.getLeaderNum() > i ? true : false
				);
			} else {
				// Slots at or past the deployment limit lose their panels, but their parameters
				// are still read below and added to cost and headcount.
				member_Components[i].RemoveMemberPanel();
				
				memberParam = member_Components[i].GetParameter();
			}
			
			//部隊人数と合計コスト
			groupCost += memberParam.getCost();
			// A slot counts toward the headcount when its unit ID is anything other than "", "0"
			// or null.
			if ( member_Components[i].unitComponent.itemID != string.Empty &&
			     member_Components[i].unitComponent.itemID != "0" &&
			     member_Components[i].unitComponent.itemID != null ) {
				++groupDeployment;
			}
		}

		//部隊人数の表示
		deploymentText.text = groupDeployment + "/" + groupMaxDeployment;	//デプロイ人数

		//合計コストの表示
		m_MaxCost = groupMaxCost;
		m_TotalCost = groupCost;
		totalCostText.text = groupCost + "/" + groupMaxCost; //コスト
		// Passes group numbers 0, 1 and 2 straight through. Any other value skips the call.
		switch(transform.parent.GetComponent<SnapPanelController_V3>().groupNumber) {
		case 0:
			transform.parent.GetComponent<SnapPanelController_V3>().SetCurrentCostInfo(0);
			break;
		case 1:
			transform.parent.GetComponent<SnapPanelController_V3>().SetCurrentCostInfo(1);
			break;
		case 2:
			transform.parent.GetComponent<SnapPanelController_V3>().SetCurrentCostInfo(2);
			break;
		}
	}

	/// <summary>
	/// 部隊エラーチェック
	/// </summary>
	public byte isForceError() {
		//チェック用
		byte forceErrorNum = 0;
		// The mothership controller's offset picks which force in m_force is checked.
		int targetForce = motherShip_Component.offsetNum;

		//NGイメージの判定(char番号だけが入っていてユニット番号が抜けている場合)
		for(int i=0;i<7;++i) {
			// Checks entries 0–6 for a pilot with no unit, which gives code 5. Entry 7, the
			// leader, is not checked here.
			bool imgFlag=false;
			if(GlobalDatas_V3.m_userdata.m_force[targetForce][i].UnitNumber == "0" &&
			   GlobalDatas_V3.m_userdata.m_force[targetForce][i].CharNumber != "0"){
				imgFlag = true;

				forceErrorNum = 5;
			}

			//子機以外はユニットのウォークランプが存在するからそっちにだけ、おくる
			if(i==6)continue;

			((member_Components[i].unitComponent.transform.FindChild("NGImage")).gameObject).
				SetActive(imgFlag);
		}

		//一時的なパラメータ
		MachineParameter_V3[] tempGroupParams = GetGroupParams();
		// Holds the same references as tempGroupParams in a new array of seven, so entry 7 is left
		// out.
		MachineParameter_V3[] groupParams = new MachineParameter_V3[7];
		for (int i = 0; i < 7; ++i) {
			//ウォーク数確認用のGetWakeのため、変異させないように一時的にコピー
			groupParams[i] = tempGroupParams[i];
		}

		//コスト計算
		int groupCost = 0;
		//部隊長機
		groupCost += leader_Component.GetParameter();
		// The total is the leader cost plus the six members and the mothership.
		foreach (MachineParameter_V3 p in groupParams) {
			//部隊員と母艦
			groupCost += p.getCost();
		}

		//ウォーク数判定とウォーク数表記
		for (int i = 0; i < groupParams.Length; ++i) {
			bool lackWake = false;
			// A unit needing more wake than it receives gives code 4 and starts the shortage
			// animation on member slots.
			if ( groupParams[i].m_unit.getNeedWake() > groupParams[i].getWake(null) ) {
				//部隊員か母艦か
				if(i<6) {
					//ウォーク数不足エフェクト
					member_Components[i].LackWakeAnimation(true);
				}
				lackWake = true;
				//ウォークランプテキストの色の切り替えのフラグ
				forceErrorNum = 4;
			} else {
				//部隊員か母艦か
				if(i<6) {
					//ウォーク数不足エフェクト
					member_Components[i].LackWakeAnimation(false);
				}
			}

			if(i==6) {
				//ユニット
				motherShip_Component.msCharComponent.wake = groupParams[i].m_unit.getNeedWake();
				// For the mothership, the pilot icon shows the wake needed and the unit icon shows
				// the wake available.
				motherShip_Component.msUnitComponent.wake = groupParams[i].getWake(null);
			} else {
				//キャラクター
				((member_Components[i].unitCharComponent.transform.FindChild("NGImage")).gameObject).
					SetActive(lackWake);
				member_Components[i].unitCharComponent.wake = groupParams[i].m_unit.getNeedWake();
				//ユニット
				member_Components[i].unitComponent.wake = groupParams[i].getWake(null);
			}
		}

		//コスト判定
		if ( groupCost > groupParams[6].getShipCost() ) {
			// Going over the mothership's cost ceiling gives code 3.
			editAnimationView.groupErrorCheck[targetForce].Cost = true;
			//コスト過多によるエラー
			forceErrorNum = 3;
		} else {
			editAnimationView.groupErrorCheck[targetForce].Cost = false;
		}

		//隊長のユニットか隊長のキャラが抜けている場合は1
		if (long.Parse(GlobalDatas_V3.m_userdata.m_force[targetForce][7].UnitNumber) <= 0) {
			// long.Parse throws when the stored number is null or not numeric. Because later
			// checks overwrite the code, a missing leader (1) replaces 3, 4 and 5.
			editAnimationView.groupErrorCheck[targetForce].AceUnit = true;
			forceErrorNum = 1;
		} else {
			editAnimationView.groupErrorCheck[targetForce].AceUnit = false;
		}
		if (long.Parse(GlobalDatas_V3.m_userdata.m_force[targetForce][7].CharNumber) <= 0) {
			editAnimationView.groupErrorCheck[targetForce].AceChar = true;
			forceErrorNum = 1;
		} else {
			editAnimationView.groupErrorCheck[targetForce].AceChar = false;
		}

		//母艦の機体ナンバーが抜けている場合は2
		if (long.Parse(GlobalDatas_V3.m_userdata.m_force[targetForce][6].UnitNumber) <= 0) {
			// A missing mothership gives 2, which overrides code 1.
			editAnimationView.groupErrorCheck[targetForce].WarShip = true;
			forceErrorNum = 2;
		} else {
			editAnimationView.groupErrorCheck[targetForce].WarShip = false;
		}

		//先頭の部隊員の機体ナンバーが抜けている場合は2
		if (long.Parse(GlobalDatas_V3.m_userdata.m_force[targetForce][0].UnitNumber) <= 0) {
			// A missing first member also gives 2, but sets no animation flag.
			forceErrorNum = 2;
		}

		//空データで編成データがある場合は9
		if(GlobalDatas_V3.m_userdata.forceCheckEmpty(targetForce) &&
		   GlobalDatas_V3.m_userdata.m_force_item_id[targetForce] != "0") {
			forceErrorNum = 9;
		}
		//空データの場合は6
		else if (GlobalDatas_V3.m_userdata.forceCheckEmpty(targetForce)) {
			forceErrorNum = 6;
		}

		// A force may sortie only when no check set a code.
		GlobalDatas_V3.m_userdata.m_sortie_flag[targetForce] = (forceErrorNum == 0 ? true : false);

		return forceErrorNum;
	}

	/// <summary>
	/// コストチェック
	/// </summary>
	/// <returns>The check.</returns>
	public bool CostCheck() {
		bool costOver=false;
		// Reads the totals from the last CheckGroupParam, so it must run after that method.
		if(groupDeployment > groupMaxDeployment) {
			costOver = true;
		}
		//部隊コストが母艦で決まった最大コストよりも多い場合
		if (groupCost > groupMaxCost) {
			//部隊コストテキスト色
			costOver=true;
			// Besides returning the result, this also recolours the cost text.
			totalCostText.color = Color.red;
		} else {
			totalCostText.color = Color.white;
		}

		return costOver;
	}

	/// <summary>
	/// 編成確定処理
	/// </summary>
	public byte ForceConfirmation() {
		//返り値
		byte saveNG = 0;
		
		//赤枠にする確認
		//母艦が無い場合
		if (motherShip_Component.msUnitComponent.itemID == "0" ||
			string.IsNullOrEmpty(motherShip_Component.msUnitComponent.itemID)) {
			// Missing mothership, leader unit or leader pilot each give 1.
			saveNG = 1;
		}
		//部隊長機が無い場合
		if (leader_Component.aceUnitComponent.itemID == "0" ||
			string.IsNullOrEmpty(leader_Component.aceUnitComponent.itemID)) {
			saveNG = 1;
		}
		//部隊長パイロットが無い場合
		if (leader_Component.aceCharComponent.itemID == "0" ||
			string.IsNullOrEmpty(leader_Component.aceCharComponent.itemID)) {
			saveNG = 1;
		}
		//コストオーバー
		if (CostCheck()) {
			// Cost overrun replaces 1 with 2, so the code-3 check below no longer matches.
			saveNG = 2;
		}

		//部隊が組まれていない状態の場合
		if(saveNG == 1 && GlobalDatas_V3.m_userdata.m_force_item_id[motherShip_Component.offsetNum] == "0") {
			// For example, a missing mothership with force item ID "0" returns 3, but the same
			// case over cost returns 2.
			saveNG = 3;
		}
		
		return saveNG;
	}

	/// <summary>
	/// 部隊の隊長機を設定
	/// </summary>
	/// <param name="aceInfo">Ace info.</param>
	public void SetForceAce(ForceInfo_V3 aceInfo) {
		// Index 7 is the leader entry of the force data.
		leader_Component.SetForce(aceInfo, motherShip_Component.offsetNum, 7);
	}

	/// <summary>
	/// 部隊母艦を設定
	/// </summary>
	/// <param name="captainInfo">Captain info.</param>
	/// <param name="subCrewInfos">Sub crew infos.</param>
	public void SetForceMotherShip(ForceInfo_V3 captainInfo, ForceInfo_V3[] subCrewInfos) {
		// Index 6 is the mothership entry.
		motherShip_Component.SetForce(captainInfo, subCrewInfos, motherShip_Component.offsetNum, 6);
	}

	/// <summary>
	/// 部隊員を設定
	/// </summary>
	/// <param name="memberInfo">Member info.</param>
	/// <param name="subSheetInfo">Sub sheet info.</param>
	/// <param name="memberNum">Member number.</param>
	public void SetForceMember(ForceInfo_V3 memberInfo, ForceInfo_V3 subSheetInfo, int memberNum) {
		// memberNum selects one of the six member controllers and is also passed on as the force
		// entry index.
		member_Components[memberNum].SetForce(memberInfo, subSheetInfo, motherShip_Component.offsetNum, memberNum);
	}

	/// <summary>
	/// 部隊員のスキル情報表示
	/// </summary>
	/// <param name="forceIndex"></param>
	public void ShowSkillList( int forceIndex ) {
		StartCoroutine( CreateShowSkillList( forceIndex ) );
	}
	public IEnumerator CreateShowSkillList( int forceIndex ) {
		// The skills are built before the one-frame wait, and the popup is created after it.
		CharacterSkill skill = ForceSkillSetup( forceIndex );

		yield return null;

		GameObject CommonPopupPanel = (GameObject.Find("Canvas").transform.FindChild("CommonPopupPanel")).gameObject;

		CreateShowSkillListPopup( CommonPopupPanel, commonPopupScrollPrefab, skillListTitleSprite, skill );

		yield break;
	}


	/// <summary>
	/// Static so that other screens can reuse it with their own parent, prefab and title.
	/// </summary>
	public static GameObject CreateShowSkillListPopup( GameObject parentObject , Object prefab , Sprite skillListTitleSprite , CharacterSkill skill ) {
		//BG表示
		parentObject.SetActive(true);

		GameObject commonPopupScroll = Instantiate(prefab,Vector3.one,Quaternion.identity) as GameObject;
		commonPopupScroll.transform.parent = parentObject.transform;
		// The instantiate position is overwritten here: world position becomes zero after the
		// object is attached to the parent.
		commonPopupScroll.transform.position = Vector3.zero;
		commonPopupScroll.transform.localScale = Vector3.one;
		CommonPopup_V3 popup = commonPopupScroll.GetComponent<CommonPopup_V3>();
		popup.SetTitleImage( skillListTitleSprite );
		// Each effect string becomes one line of the scrolling text.
		popup.SetContentScrollText( skill.getEffectList().ToArray() );

		return commonPopupScroll;
	}

	/// <summary>
	/// スキルリストのセットアップをする
	/// </summary>
	/// <returns>The skill setup.</returns>
	/// <param name="forceIndex">Force Index.</param>
	private CharacterSkill ForceSkillSetup(int forceIndex) {
		MachineParameter_V3[] forceParams = GetCurrentForceParams( forceIndex );	//部隊パラメータ

		int forceLeaderNum=0;
		// The loop does not stop at the first match, so the last ship in the array sets the leader
		// count.
		for(int i=0;i<forceParams.Length;++i) {
			if(forceParams[i].isShip()) {
				forceLeaderNum = forceParams[i].m_unit.getLeaderNum();
			}
		}

		CharacterSkillV3 cv = new CharacterSkillV3();
		CharacterSkill.ForceInfo fi = CharacterSkillV3.getInfo( forceParams );
		for(int k=0; k<forceParams.Length; ++k) {
			// For example, a leader count of 3 makes entries 0–2 leaders, and a count of 0 leaves
			// only entry 0 as leader.
			bool isLeader = k == 0 || k < forceLeaderNum;
			
			//隊長でない場合はパイロット能力設定、隊長ならエースキャラ設定
			if ( !forceParams[k].m_IsAceUnit ) {
				//パイロット能力設定
				cv.combineWith(CharacterSkill.getCharacterSkill(forceParams[k].m_chara, forceParams[k], forceParams[k].isShip(), isLeader, fi));
			} else {
				//エースキャラUPスキル確認
				cv.combineWith(CharacterSkill.getCharacterSkill(forceParams[k].m_charaAce, forceParams[k], forceParams[k].isShip(), isLeader, fi));
			}
			
			//副キャラ能力設定
			if ( forceParams[k].m_chara_sub1 != null && forceParams[k].m_chara_sub1.getID() != 0L && forceParams[k].m_chara_sub1.isSubOnly() ) {
				// A sub character adds its skill only when it is set, has a non-zero ID and is
				// sub-only.
				cv.combineWith(CharacterSkill.getCharacterSkill(forceParams[k].m_chara_sub1, forceParams[k], forceParams[k].isShip(), isLeader, fi));
			}
			if ( forceParams[k].m_chara_sub2 != null && forceParams[k].m_chara_sub2.getID() != 0L && forceParams[k].m_chara_sub2.isSubOnly() ) {
				cv.combineWith(CharacterSkill.getCharacterSkill(forceParams[k].m_chara_sub2, forceParams[k], forceParams[k].isShip(), isLeader, fi));
			}
			if ( forceParams[k].m_chara_sub3 != null && forceParams[k].m_chara_sub3.getID() != 0L && forceParams[k].m_chara_sub3.isSubOnly() ) {
				cv.combineWith(CharacterSkill.getCharacterSkill(forceParams[k].m_chara_sub3, forceParams[k], forceParams[k].isShip(), isLeader, fi));
			}
		}

		return cv;
	}

	/// <summary>
	/// 部隊の解体
	/// </summary>
	public void ForceDismantle() {
		// Every slot is cleared through SetIconItemID("0"), so each slot runs its own bookkeeping.
		// The ace icons also re-run the group check.
		leader_Component.aceUnitComponent.SetIconItemID("0");
		leader_Component.aceCharComponent.SetIconItemID("0");
		leader_Component.msOptionalPartsComponent.SetIconItemID("0");
		motherShip_Component.msUnitComponent.SetIconItemID("0");
		motherShip_Component.msCharComponent.SetIconItemID("0");
		motherShip_Component.msSubCharComponents[0].SetIconItemID("0");
		motherShip_Component.msSubCharComponents[1].SetIconItemID("0");
		motherShip_Component.msSubCharComponents[2].SetIconItemID("0");
		motherShip_Component.msOptionalPartsComponent.SetIconItemID("0");
		foreach (EditMemberController_V3 emc in member_Components) {
			emc.unitComponent.SetIconItemID("0");
			emc.unitCharComponent.SetIconItemID("0");
			emc.unitSubCharComponent.SetIconItemID("0");
			emc.unitOptionalPartsComponent.SetIconItemID("0");
		}
	}

	/// <summary>
	/// 部隊参照
	/// </summary>
	public static MachineParameter_V3[] GetCurrentForceParams(int forceIndex) {
		// Builds entries 0–7 of the force first, then has each one read the whole array. The
		// second pass needs the complete set.
		MachineParameter_V3[] mps = new MachineParameter_V3[] {
			MachineParameter_V3.createObject(0, forceIndex),
			MachineParameter_V3.createObject(1, forceIndex),
			MachineParameter_V3.createObject(2, forceIndex),
			MachineParameter_V3.createObject(3, forceIndex),
			MachineParameter_V3.createObject(4, forceIndex),
			MachineParameter_V3.createObject(5, forceIndex),
			MachineParameter_V3.createObject(6, forceIndex),
			MachineParameter_V3.createObject(7, forceIndex)
		};
		foreach ( MachineParameter_V3 mp in mps ) {
			mp.UpdateSubSkillForGroupMemberAbility( mps );
		}
		return mps;
	}

	public MachineParameter_V3[] GetGroupParams() {
		// "GroupAPanel" maps to 0, "GroupBPanel" to 1, and any other name to 2.
		return GetCurrentForceParams(
			this.name.Equals("GroupAPanel") ? 0 : this.name.Equals("GroupBPanel") ? 1 : 2
		);
	}

	public byte MaxMember() {
		// The mothership's deployment count.
		return motherShip_Component.GetParameter().getDeployment();
	}

	/// <summary>
	/// ボイス再生するキャラクターを変更
	/// </summary>
	/// <param name="num">Number.</param>
	public void ChangeCharacterVoice(short num) {
		for(int k=0;k<member_Components.Length;++k) {
			if(k==num) {
				member_Components[k].SetVoiceActive(true);
			} else {
				member_Components[k].SetVoiceActive(false);
			}
		}
		// When num equals the deployment count, the mothership voice is switched on, and so is the
		// member at index num if that index is below six.
		if(num == MaxMember()) {
			motherShip_Component.SetVoiceActive(true);
		} else {
			motherShip_Component.SetVoiceActive(false);
		}
	}
}
