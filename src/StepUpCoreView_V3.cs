/*
 * Drives the core step-up screen for a unit or a character: the player picks how many owned cores
 * of each stat type to spend, and the screen shows gauges, remaining counts, cost and before/after
 * radar charts. Init and AllReset rebuild all state in a fixed order: pending counts, gauges,
 * owned counts from master and user data, confirm data, then status panels and graphs. The arrow
 * buttons, the long-press coroutine and SetAllCore all change the same two dictionaries keyed by
 * GaugeType value. confirmData holds references to those dictionaries plus the running cost, and
 * GetConfirmData hands it to the confirm step.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class StepUpCoreView_V3 : MonoBehaviour
{
	[SerializeField]
	private Text[] possessionTitles;

	// タグがユニットとキャラで異なるため
	private const int UNIT_GAUGE_TYPE = 6;
	/// <summary>
	/// Count of radar axes for a character, which has no Hp or Hit axis.
	/// </summary>
	private const int CHARA_GAUGE_TYPE = 5;
	/// <summary>
	/// Divisor that turns a unit's Hp into a 0..1 graph volume in GetStatusVolume.
	/// </summary>
	private const float MAX_HP_GLAPH = 150000.0f;
	/// <summary>
	/// Divisor that turns every other status, and character Hp, into a 0..1 graph volume.
	/// </summary>
	private const float MAX_STATUS_GLAPH = 500.0f;
	/// <summary>
	/// Cap on pending cores per type; RightArrowButton scales it by incAndDecRate while SetAllCore
	/// uses it as is.
	/// </summary>
	private const int MaxCore = 30; // 現状データ的にコアは最大30もち
	/// <summary>
	/// Delay in seconds between repeated arrow actions once a long press has started.
	/// </summary>
	private const float PERSEC = 0.02f; // UIUX設計書による移動量（秒間）

	[SerializeField]
	private RawImage[] coreImages;
	[SerializeField]
	private GameObject[] gaugeViews;

	[SerializeField]
	private Text[] coreWakeRankTitles;

	[SerializeField]
	private StepUpCoreViewStatus_V3[] coreStatus;

	[SerializeField]
	private GameObject coreList;
	[SerializeField]
	private GameObject coreSelectTitle;

	[SerializeField]
	private StepUpPanel_V3 stepUpPanel;

	[SerializeField]
	private GameObject hpNode;
	//ゲージ増減ゲージのメモリ
	[SerializeField]
	private GameObject hitNode;

	[SerializeField]
	private GameObject commonInformationPopup;

	[SerializeField]
	private Scrollbar coreScrollbar;

	[SerializeField]
	private GameObject unitGlaph;
	[SerializeField]
	private RaderChartGlaph unitBaseGlaph;
	[SerializeField]
	private RaderChartGlaph unitStepupGlaph;

	[SerializeField]
	private GameObject charaGlaph;
	[SerializeField]
	private RaderChartGlaph charaBaseGlaph;
	[SerializeField]
	private RaderChartGlaph charaStepupGlaph;

	/// <summary>
	/// Filled by getWakeRank in Init; selects the master core list and the per-core price.
	/// </summary>
	private int wakeRank;
	private string itemId;
	private StepUpSceneManager_V3.StepUpType type;
	/// <summary>
	/// Cores queued for the step-up, per GaugeType value; rebuilt as a new dictionary by
	/// initStepUpCoreData.
	/// </summary>
	private Dictionary<int, int> stepUpCoreData = new Dictionary<int, int> ();
	/// <summary>
	/// Owned cores still unqueued, per GaugeType value: queuing a core subtracts one here and adds
	/// one to stepUpCoreData.
	/// </summary>
	private Dictionary<int, int> possessionCoreData = new Dictionary<int, int> ();
	/// <summary>
	/// Shares the two dictionaries by reference and accumulates the total cost; replaced on every
	/// reset.
	/// </summary>
	private StepUpConfirmData_V3 confirmData = new StepUpConfirmData_V3 ();

	/// <summary>
	/// Keeps RightArrowButton from opening more than one limit popup during a single right-arrow
	/// press; cleared on release.
	/// </summary>
	private bool isPopingInfo = false;
	/// <summary>
	/// Shared by both arrows: true once a hold has lasted past the initial wait, so release does
	/// not add an extra tap.
	/// </summary>
	private bool isLongPress = false;
	private bool isPressingLeft = false;
	private bool isPressingRight = false;
	private IEnumerator leftCor = null;
	private IEnumerator rightCor = null;
	/// <summary>
	/// The unit glaph index.
	/// </summary>
	private int[] unitGlaphIndex = new int[]{
		2,
		-1,
		1,
		0,
		5,
		4,
		3,
		-1
	};
	/// <summary>
	/// The chara glaph index.
	///【チャラ】コアの上昇幅：500×0.1（最大で上げられるコアの値-実際にプレイヤーが所持し、選択しているコアの値）
	///【チャラ】最大HP表記[最大HP表記：150,000]
	///【チャラ】チャラ攻撃タイプ[最大値：500]
	///【チャラ】チャラ攻撃タイプ[最大値：500]
	///【チャラ】チャラ攻撃タイプ[最大値：500]
	///【チャラ】チャラ攻撃タイプ[最大値：500]
	///【チャラ】チャラ回避タイプ[最大値：500]
	///【チャラ】チャラスピードタイプ[最大値：500]
	/// </summary>
	private int[] charaGlaphIndex = new int[]{
		-1,
		-1,
		1,
		0,
		4,
		3,
		2,
		-1
	};

	/// <summary>
	/// コアの種類. タグ用
	/// </summary>
	public enum GaugeType{
		/// <summary>
		/// Each value doubles as the index into gaugeViews, coreImages, coreStatus and
		/// possessionTitles, and as the key of both core dictionaries.
		/// </summary>
		Hp = 0,
		Hit = 1,
		Attack_Close = 2,
		Attack_Middle = 3,
		Attack_Far = 4,
		Defense = 5,
		Abs = 6,
		/// <summary>
		/// Speed and Hit (1 and 7 are skipped everywhere as slot indices) have no radar axis and
		/// are never filled by SetAllCore.
		/// </summary>
		Speed = 7,
		/// <summary>
		/// Returned by the ID mappers for IDs outside every range; callers skip it.
		/// </summary>
		None = 8
	}

	/// <summary>
	/// コアの増減設定（キャラクターのステが高階層化したときに用いる）
	/// </summary>
	[SerializeField]
	private int incAndDecRate = 1;

	/// <summary>
	/// Index 0, 1 and 2 belong to the step sizes 1, 10 and 100; the active size's button is
	/// disabled.
	/// </summary>
	[SerializeField]
	private Button[] rateChangeButtons;

	/// <summary>
	/// ゲージを入力した数値分だけ変化させる.
	/// マイナスがつけば減少
	/// </summary>
	/// <param name="num">増減させるゲージの量</param>
	private void setGauge(int gaugeType, int num){
		// Positive num turns on the first num inactive children from the front; otherwise children
		// are turned off from the back, so the gauge fills and drains like a bar.
		if (num > 0) {
			// If fewer inactive children exist than num, the loop just ends at the last child.
			for(int i = 0; i < gaugeViews[gaugeType].transform.childCount; i++){
				GameObject coreObject = gaugeViews [gaugeType].transform.GetChild (i).gameObject;
				if (!coreObject.activeSelf) {
					coreObject.SetActive (true);
					num--;
				}
				if (num == 0) {
					break;
				}
			}
		} else {
			// For num = -10 the last ten active children are switched off, counting num up to
			// zero.
			for(int i = gaugeViews[gaugeType].transform.childCount-1; i >= 0; i--){
				GameObject coreObject = gaugeViews [gaugeType].transform.GetChild (i).gameObject;
				if (coreObject.activeSelf) {
					coreObject.SetActive (false);
					num++;
				}
				if (num == 0) {
					break;
				}
			}
		}
	}

	/// <summary>
	/// ゲージをリセットする.
	/// </summary>
	private void clearGaugeView(){
		//全部のcore種でForeachでchildを回してSetActive(false)してる.
		foreach (GameObject go in gaugeViews) {
			// Every child of every gauge is hidden, so setGauge afterwards starts from an empty
			// bar.
			foreach (Transform tf in go.transform) {
				tf.gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// ゲージをユニットのランクにあわせて初期化する.
	/// </summary>
	private void initGaugeView(string itemId, StepUpSceneManager_V3.StepUpType type){
		// Relies on initStepUpCoreData having run first; after a reset every value is zero, so the
		// bars stay empty.
		foreach (var coreData in stepUpCoreData) {
			setGauge (coreData.Key, coreData.Value);
		}

		// 強化画面でのランクを表示
		foreach (Text t in coreWakeRankTitles) {
			t.text = wakeRank.ToString();
		}
	}

	/// <summary>
	/// 所持しているコア表示
	/// </summary>
	private void initPossessionCoreTitles(){
		// Needs one possessionCoreData key per title, so possessionTitles must not hold more than
		// the eight GaugeType slots.
		for (int i = 0; i < possessionTitles.Length; i++) {
			possessionTitles[i].text = possessionCoreData[i].ToString();
		}
	}

	/// <summary>
	/// Refreshes only the one changed type after an arrow or SetAllCore step.
	/// </summary>
	private void setPossessionCoreCountTitle(int gaugeType){
		possessionTitles[gaugeType].text = possessionCoreData[gaugeType].ToString();
	}

	private void initCoreStatus(string itemId, StepUpSceneManager_V3.StepUpType type){
		if (type == StepUpSceneManager_V3.StepUpType.Unit) {
			// unitGlaphIndex maps a GaugeType slot to a radar axis, -1 meaning no axis: Hp goes to
			// axis 2, Attack_Middle to 0, and Hit and Speed are not drawn.
			float[] unitBefore = new float[UNIT_GAUGE_TYPE];
			float[] unitAfter = new float[UNIT_GAUGE_TYPE];

			// Each status panel's Init reads confirmData, so setConfirmData must already have run.
			for (int i = 0; i < coreStatus.Length; i++) {
				// コアを変動させる崖のステータス画面
				coreStatus [i].Init (i, confirmData);
				int index = unitGlaphIndex [i];
				if (index >= 0) {
					unitBefore [index] = GetStatusVolume (i, coreStatus [i].beforeStatus);
					unitAfter [index] = GetStatusVolume (i, coreStatus [i].afterStatus);
				}
			}

			// Only the graph set matching the type stays active.
			charaGlaph.SetActive (false);
			unitGlaph.SetActive (true);
			unitBaseGlaph.SetVolume (unitBefore, true);
			unitStepupGlaph.SetVolume (unitAfter, true);
		} else {
			// charaGlaphIndex also drops Hp, leaving five axes; for example Attack_Far fills axis
			// 4 and Abs axis 2.
			float[] charaBefore = new float[CHARA_GAUGE_TYPE] ;
			float[] charaAfter = new float[CHARA_GAUGE_TYPE];

			for (int i = 0; i < coreStatus.Length; i++) {
				coreStatus [i].Init (i, confirmData);
				// 【チャラ】コアの上昇幅：500×0.1（最大で上げられるコアの値-実際にプレイヤーが所持し、選択しているコアの値）
				//【チャラ】最大HP表記[最大HP表記：150,000]
				//【チャラ】チャラ攻撃タイプ[最大値：500]
				//【チャラ】チャラ攻撃タイプ[最大値：500]
				//【チャラ】チャラ攻撃タイプ[最大値：500]
				//【チャラ】チャラ攻撃タイプ[最大値：500]
				//【チャラ】チャラ回避タイプ[最大値：500]
				//【チャラ】チャラスピードタイプ[最大値：500]
				int index = charaGlaphIndex [i];
				if (index >= 0) {
					charaBefore [index] = GetStatusVolume (i, coreStatus [i].beforeStatus);
					charaAfter [index] = GetStatusVolume (i, coreStatus [i].afterStatus);
				}
			}
			unitGlaph.SetActive (false);
			charaGlaph.SetActive (true);
			charaBaseGlaph.SetVolume (charaBefore, true);
			charaStepupGlaph.SetVolume (charaAfter, true);
		}
	}

	/// <summary>
	/// Adds num, which may be negative, to the queued count of one type; the key must already
	/// exist.
	/// </summary>
	private void setCoreData (int type, int num)
	{
		stepUpCoreData [type] += num;
	}
	/// <summary>
	/// Same for the owned count, which the callers move the opposite way to stepUpCoreData.
	/// </summary>
	private void setPossesionCoreData (int type, int num)
	{
		possessionCoreData [type] += num;
	}

	/// <summary>
	/// Builds a unit or character object from the id only to read its rank; any other type yields
	/// rank 0.
	/// </summary>
	private int getWakeRank(string itemId, StepUpSceneManager_V3.StepUpType type){
		switch(type){
		case StepUpSceneManager_V3.StepUpType.Unit:
			AceMSObject aceMS = AceMSObject.createObject (itemId);
			return aceMS.getWakeRank ();
		case StepUpSceneManager_V3.StepUpType.Character:
			AceCharaObject aceChara = AceCharaObject.createObject (itemId);
			return aceChara.getWakeRank ();
		default:
			return 0;
		}
	}

	private void initStepUpCoreData(){
		// All eight types start at zero, so later += on any GaugeType key never misses.
		stepUpCoreData = new Dictionary<int, int> ()
		{
			{(int)GaugeType.Hp,			0},
			{(int)GaugeType.Hit,		0},
			{(int)GaugeType.Attack_Close,	0},
			{(int)GaugeType.Attack_Middle,	0},
			{(int)GaugeType.Attack_Far,	0},
			{(int)GaugeType.Defense,		0},
			{(int)GaugeType.Abs,			0},
			{(int)GaugeType.Speed,		0}
		};
	}

	private void initPossessionCoreData(string itemId, StepUpSceneManager_V3.StepUpType type) {
		// Counts start at zero so that a type with no matching user item shows 0.
		possessionCoreData = new Dictionary<int, int> ()
		{
			{(int)GaugeType.Hp,			0},
			{(int)GaugeType.Hit,		0},
			{(int)GaugeType.Attack_Close,	0},
			{(int)GaugeType.Attack_Middle,	0},
			{(int)GaugeType.Attack_Far,	0},
			{(int)GaugeType.Defense,		0},
			{(int)GaugeType.Abs,			0},
			{(int)GaugeType.Speed,		0}
		};

		// Only master cores whose rank equals the current wakeRank are considered, so wakeRank
		// must be set first.
		List<DataBaseV3Item.V3CoreInfo> coreDatas = getCoreDataListOfWakeRankFormMasterData (wakeRank);
		foreach (DataBaseV3Item.V3CoreInfo core in coreDatas) {
			// Unit and character cores use separate ID ranges, so each type maps only its own IDs.
			if (type == StepUpSceneManager_V3.StepUpType.Unit) {
				GaugeType gaugeType = getUnitCoreType (core.ID);
				if (gaugeType != GaugeType.None) {
					// The icon texture is loaded from a path built from the core ID.
					string imagePath = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + core.ID + ".png";
					coreImages[(int)gaugeType].texture = IResTextureManager.getTexture (imagePath);
				}
			} else if (type == StepUpSceneManager_V3.StepUpType.Character) {
				GaugeType gaugeType = getCharacterCoreType (core.ID);
				if (gaugeType != GaugeType.None) {
					string imagePath = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + core.ID + ".png";
					coreImages[(int)gaugeType].texture = IResTextureManager.getTexture (imagePath);
				}
			}
		}

		// The owned count is taken from the user's items that share an ID with a core of this
		// rank.
		List<V3ItemData> coreItems = getCoreItemData (coreDatas);
		foreach (V3ItemData core in coreItems) {
			if (type == StepUpSceneManager_V3.StepUpType.Unit) {
				GaugeType gaugeType = getUnitCoreType (core.id);
				if (gaugeType != GaugeType.None) {
					// Assignment rather than addition: if two items map to the same type, the last
					// one in the list wins.
					possessionCoreData [(int)gaugeType] = core.m_num;
				}
			} else if (type == StepUpSceneManager_V3.StepUpType.Character) {
				GaugeType gaugeType = getCharacterCoreType (core.id);
				if (gaugeType != GaugeType.None) {
					possessionCoreData [(int)gaugeType] = core.m_num;
				}
			}
		}
	}

	/// <summary>
	/// Linear scan over the whole master list; an unknown rank gives an empty list.
	/// </summary>
	private List<DataBaseV3Item.V3CoreInfo> getCoreDataListOfWakeRankFormMasterData(int rank){
		List<DataBaseV3Item.V3CoreInfo> coreList = new List<DataBaseV3Item.V3CoreInfo> ();
		foreach (DataBaseV3Item.V3CoreInfo core in DataBaseV3Item.m_coreInfoList) {
			if (core.WakeRank == rank) {
				coreList.Add (core);
			}
		}
		return coreList;
	}

	/// <summary>
	/// コアの登録されていない9番目に入っているIDを使って、所持数を取得してくる
	/// MasterItemと誤認して、CoreⅠとCoreⅡで取得数が1になった
	/// </summary>
	/// <returns>The core item data.</returns>
	private List<V3ItemData> getCoreItemData(List<DataBaseV3Item.V3CoreInfo> coreDatas){
		// Every user item whose id equals a core ID is added, once per match, in master-list
		// order.
		List<V3ItemData> coreItems = new List<V3ItemData> ();
		foreach (DataBaseV3Item.V3CoreInfo core in coreDatas) {
			foreach (V3ItemData item in GlobalDatas_V3.m_userdata.m_v3Items) {
				if (core.ID == item.id) {
					coreItems.Add (item);
				}
			}
		}

		return coreItems;
	}

	/// <summary>
	/// Strict comparisons: only IDs strictly between each pair of bounds match, so for example the
	/// lower bound itself falls through to None.
	/// </summary>
	private GaugeType getUnitCoreType(string coreInfo){
		// ManagerBattleDefine.cs 参照
		// Hitシミュレータ 6000000100 6000000101 6000000102 6000000103 6000000104 6000000105 6000000106
		// Meleeシミュレータ 6000000200 6000000201 6000000202 6000000203 6000000204 6000000205 6000000206
		// Shootシミュレータ 6000000300 6000000301 6000000302 6000000303 6000000304 6000000305 6000000306
		// Rangeシミュレータ 6000000400 6000000401 6000000402 6000000403 6000000404 6000000405 6000000406
		// Defenseシミュレータ 6000000500 6000000501 6000000502 6000000503 6000000504 6000000505 6000000506
		// Abusシミュレータ 6000000600 6000000601 6000000602 6000000603 6000000604 6000000605 6000000606
		// Movシミュレータ 6000000700 6000000701 6000000702 6000000703 6000000704 6000000705 6000000706
		// Recシミュレータ 6000000800 6000000801 6000000802 6000000803 6000000804 6000000805 6000000806
		if (long.Parse(coreInfo) > 6000000100 && long.Parse (coreInfo) < 6000000106) {
			return GaugeType.Hit;
		} else if (long.Parse(coreInfo) > 6000000200 && long.Parse (coreInfo) < 6000000206) {
			return GaugeType.Attack_Close;
		} else if (long.Parse(coreInfo) > 6000000300 && long.Parse (coreInfo) < 6000000306) {
			return GaugeType.Attack_Middle;
		} else if (long.Parse(coreInfo) > 6000000400 && long.Parse (coreInfo) < 6000000406) {
			return GaugeType.Attack_Far;
		} else if (long.Parse(coreInfo) > 6000000500 && long.Parse (coreInfo) < 6000000506) {
			return GaugeType.Defense;
		} else if (long.Parse(coreInfo) > 6000000600 && long.Parse (coreInfo) < 6000000606) {
			return GaugeType.Abs;
		} else if (long.Parse(coreInfo) > 6000000700 && long.Parse (coreInfo) < 6000000706) {
			return GaugeType.Speed;
		} else if (long.Parse(coreInfo) > 6000000800 && long.Parse (coreInfo) < 6000000806) {
			// The eighth range maps to Hp for units.
			return GaugeType.Hp;
		} else {
			return GaugeType.None;
		}
	}

	/// <summary>
	/// Characters have six ranges and no Speed or Hp mapping; any other ID gives None.
	/// </summary>
	private GaugeType getCharacterCoreType(string coreInfo){
		// ManagerBattleDefine.cs 参照
		// Hitシミュレータ 7000000100 7000000101 7000000102 7000000103 7000000104 7000000105 7000000106
		// Meleeシミュレータ 7000000200 7000000201 7000000202 7000000203 7000000204 7000000205 7000000206
		// Shootシミュレータ 7000000300 7000000301 7000000302 7000000303 7000000304 7000000305 7000000306
		// Rangeシミュレータ 7000000400 7000000401 7000000402 7000000403 7000000404 7000000405 7000000406
		// Defenseシミュレータ 7000000500 7000000501 7000000502 7000000503 7000000504 7000000505 7000000506
		// Abusシミュレータ 7000000600 7000000601 7000000602 7000000603 7000000604 7000000605 7000000606
		if (long.Parse(coreInfo) > 7000000100 && long.Parse (coreInfo) < 7000000106) {
			return GaugeType.Hit;
		} else if (long.Parse(coreInfo) > 7000000200 && long.Parse (coreInfo) < 7000000206) {
			return GaugeType.Attack_Close;
		} else if (long.Parse(coreInfo) > 7000000300 && long.Parse (coreInfo) < 7000000306) {
			return GaugeType.Attack_Middle;
		} else if (long.Parse(coreInfo) > 7000000400 && long.Parse (coreInfo) < 7000000406) {
			return GaugeType.Attack_Far;
		} else if (long.Parse(coreInfo) > 7000000500 && long.Parse (coreInfo) < 7000000506) {
			return GaugeType.Defense;
		} else if (long.Parse(coreInfo) > 7000000600 && long.Parse (coreInfo) < 7000000606) {
			return GaugeType.Abs;
		} else {
			return GaugeType.None;
		}
	}

	/// <summary>
	/// コアの割合をゲージに反映する.マスターでTypeを判別してパーセンテージを返す
	/// </summary>
	/// <returns>ステータス値</returns>

	//UnitBaseGlaphから取得するために作成
	private float GetStatusVolume(int id, int param)
	{
		// Uses the type field, not a parameter, to choose the Hp divisor.
		switch (id) 
		{
		case (int)GaugeType.Hp:
			// Example: a unit Hp of 75000 gives 75000 / 150000 = 0.5; a character Hp is scaled
			// like any other status.
			float hp = type == StepUpSceneManager_V3.StepUpType.Unit ? param / MAX_HP_GLAPH : param / MAX_STATUS_GLAPH;
			return Mathf.Clamp01 (hp);

		default:
			float status = param / MAX_STATUS_GLAPH;
			// Values above the maximum are clamped, so 600 gives 1.2 and then 1.
			return Mathf.Clamp01 (status);
		}
	}

	/// <summary>
	/// コアの割合をゲージに反映する
	/// </summary>
	/// <returns>コアに最大値のコア（value：100）を全て入れたときのステータス値も受け取れるようにした</returns>
	private float GetStatusVolume(int id, int param, int[] status)
	{
		//最大100コア × 3つだったので振り分けに3をかけ0.3を割り算する
		return param / GetStatusAverage(status) * 0.3f;
	}

	/// <summary>
	/// Integer sum and division, so the result is truncated.
	/// </summary>
	private int GetStatusAverage(int[] status)
	{
		int average = 0;
		// For units, slots 1 and 7 are skipped and six values are averaged; characters also skip
		// slot 0 and average five.
		if (type == StepUpSceneManager_V3.StepUpType.Unit) {
			for (int i = 0; i < status.Length; i++) {
				if (i == 1 || i == 7) {
					continue;
				}
				average += status [i];
			}
			average /= UNIT_GAUGE_TYPE;
		} else {
			for (int i = 0; i < status.Length; i++) {
				if (i == 0 || i == 1 || i == 7) {
					continue;
				}
				average += status [i];
			}
			average /= CHARA_GAUGE_TYPE;
		}
		return average;
	}

	/// <summary>
	/// Must follow initStepUpCoreData and initPossessionCoreData, because both replace their
	/// dictionaries and confirmData has to point at the new ones.
	/// </summary>
	private void setConfirmData(int type, string confirmItemId){
		confirmData.Type = type;
		confirmData.ConfirmItemId = confirmItemId;
		confirmData.StepUpCoreData = stepUpCoreData;
		confirmData.PossessionCoreData = possessionCoreData;
	}

	//conform画面に持っていくデータ 強化に使うコアの金額
	private void setConfirmData(int cpital){
		// Running total of the cost: positive when cores are queued, negative when they are
		// removed.
		confirmData.ConfirmNeedCpital += cpital;
		confirmData.StepUpCoreData = stepUpCoreData;
		confirmData.PossessionCoreData = possessionCoreData;
		// Updates the panel at once with the new total.
		stepUpPanel.UpdateNeedCpitalTitle (confirmData.ConfirmNeedCpital);
	}

	private void initConfirmData(){
		// A new object drops the accumulated cost and the old dictionary references.
		confirmData = new StepUpConfirmData_V3 ();
	}

	/// <summary>
	/// MSのidを入力して、CoreViewに情報を反映する.
	/// </summary>
	public void Init(string itemId, StepUpSceneManager_V3.StepUpType type)
	{
		// Stored for AllReset and for GetStatusVolume, which reads type.
		this.itemId = itemId;
		this.type = type;

		// Looks the panel up by scene path, so the hierarchy must contain it.
		InformationPanel_V3 infoPanel = GameObject.Find ("StepUpView/Canvas/InformationPanel").GetComponent<InformationPanel_V3>();
		infoPanel.SetText (infoPanel.StepUpScene_Core_Select);

		// 指定したIDから、typeを判別し、該当するランクを取得する.
		wakeRank = getWakeRank (itemId, type);
		initConfirmData ();

		stepUpPanel.UpdateNeedCpitalTitle (0);

		// Character screens hide the Hp row, matching the charaGlaphIndex map that skips Hp.
		if (type == StepUpSceneManager_V3.StepUpType.Character) {
			hpNode.SetActive (false);
		} else {
			hpNode.SetActive (true);
		}

		// ゲージのリセット
		clearGaugeView ();
		SetCoreSelectTitleActive (false);
		coreList.SetActive (true);

		// ステップアップのステータスの一時記憶変数の初期化
		initStepUpCoreData ();

		// コアのゲージ量を初期化
		initGaugeView (itemId, type);

		// 所持しているコアをゲージに反映
		initPossessionCoreData (itemId, type);
		// Titles are written after the counts are loaded from user data.
		initPossessionCoreTitles ();

		// コンファームポップアップに送る情報を初期化
		setConfirmData ((int)type, itemId);

		// コンファームボタンをアクティベート
		stepUpPanel.UpdateStepUpConfirmButton (stepUpCoreData);

		// ステータスを反映させる
		initCoreStatus (itemId, type);

		// グラフ表示・非表示
		SetGlaphActive (true);

		// スクロールバーの値も初期化する
		coreScrollbar.value = 1;
	}

	/// <summary>
	/// Any type other than Unit or Character switches both graph sets together.
	/// </summary>
	public void SetGlaphActive(bool isActive){
		if (type == StepUpSceneManager_V3.StepUpType.Unit) {
			unitGlaph.SetActive (isActive);
			unitBaseGlaph.gameObject.SetActive (isActive);
			unitStepupGlaph.gameObject.SetActive (isActive);
		} else if (type == StepUpSceneManager_V3.StepUpType.Character) {
			charaGlaph.SetActive (isActive);
			charaBaseGlaph.gameObject.SetActive (isActive);
			charaStepupGlaph.gameObject.SetActive (isActive);
		} else {
			unitGlaph.SetActive (isActive);
			unitBaseGlaph.gameObject.SetActive (isActive);
			unitStepupGlaph.gameObject.SetActive (isActive);
			charaGlaph.SetActive (isActive);
			charaBaseGlaph.gameObject.SetActive (isActive);
			charaStepupGlaph.gameObject.SetActive (isActive);
		}
	}

	public void SetCoreSelectTitleActive(bool active){
		coreSelectTitle.SetActive (active);
	}

	/// <summary>
	/// コアのタイプを受け取って減らし、データを更新する.
	/// </summary>
	/// <param name="gaugeType">コアのタイプ.</param>
	public void LeftArrowButton(int gaugeType){
		// The sound plays even when nothing can be removed.
		if (SingletonMonoBehaviour<SoundManager_V3>.Instance != null) {
			SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE (SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		}
		// Removes only when at least one full step is queued; with step 10 and 7 queued, nothing
		// changes.
		if (stepUpCoreData [gaugeType] >= incAndDecRate) {
			// ゲージをへらす
			int setDicCore = -1 * incAndDecRate;
			setGauge (gaugeType, setDicCore);
			// stepUpCoreDataを減らす
			setCoreData (gaugeType, setDicCore);
			// コアの所持数を調整
			setPossesionCoreData (gaugeType, -setDicCore);
			setPossessionCoreCountTitle (gaugeType);
			// お金設定
			int setDicMoney = StepUpContent_V3.GetCorePriceOfWakeRank (wakeRank) * incAndDecRate;
			setConfirmData (-setDicMoney);

			// ステータス方図を更新
			if (gaugeType == 0) {
				setDicCore = -300;
			}
							
			coreStatus[gaugeType].UpdateStatus (setDicCore);

			// Only the step-up graph is redrawn; the base graph keeps the pre-step-up values.
			if (type == StepUpSceneManager_V3.StepUpType.Unit) {
				int gaugeIndex = unitGlaphIndex [gaugeType];
				if (gaugeIndex >= 0) {
					unitStepupGlaph.SetVolume (gaugeIndex, GetStatusVolume (gaugeType, coreStatus [gaugeType].afterStatus), true);
				}
			} else {
				int gaugeIndex = charaGlaphIndex [gaugeType];
				if (gaugeIndex >= 0) {
					charaStepupGlaph.SetVolume (gaugeIndex, GetStatusVolume (gaugeType, coreStatus [gaugeType].afterStatus), true);
				}
			}
		}
		// Run even when nothing changed, so the confirm button always reflects the current queue.
		stepUpPanel.UpdateStepUpConfirmButton (stepUpCoreData);
	}

	/// <summary>
	/// コアのタイプを受け取って増やし、データを更新する.
	/// </summary>
	/// <param name="gaugeType">コアのタイプ.</param>
	public void RightArrowButton(int gaugeType){
		if (SingletonMonoBehaviour<SoundManager_V3>.Instance != null) {
			SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE (SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		}
		// CanUseCore is checked against the shared confirmData before any other condition.
		bool canUseCore = StepUpContent_V3.CanUseCore (confirmData);
		if (!canUseCore) {
			// During a long press this runs every 0.02 s, so the flag limits the popup to once
			// until OnPressReleasedRight.
			if (isPopingInfo) {
				return;
			}
			isPopingInfo = true;
			string str = "使用するコアが上限に達しています。";
			showInformationPopup (str);
			return;
		}

		// Computed up front but only charged if the core is actually added.
		int setDicMoney = StepUpContent_V3.GetCorePriceOfWakeRank (wakeRank) * incAndDecRate;
		// Needs at least one step's worth of owned cores, and the pending count must be below
		// MaxCore scaled by the step size.
		if (possessionCoreData[gaugeType] >= incAndDecRate && stepUpCoreData[gaugeType] < MaxCore * incAndDecRate) {
			// ゲージを増やす
			int setDicCore = 1 * incAndDecRate;
			setGauge (gaugeType, setDicCore);
			// stepUpCoreDataを増やす
			setCoreData (gaugeType, setDicCore);
			// コアの所持数を調整
			setPossesionCoreData (gaugeType, -setDicCore);
			setPossessionCoreCountTitle (gaugeType);
			// お金設定
			setConfirmData (setDicMoney);

			// ステータス方図を更新
			if (gaugeType == 0) {
				setDicCore = 300;
			}
			coreStatus[gaugeType].UpdateStatus (setDicCore);
			if (type == StepUpSceneManager_V3.StepUpType.Unit) {
				int gaugeIndex = unitGlaphIndex [gaugeType];
				if (gaugeIndex >= 0) {
					unitStepupGlaph.SetVolume (gaugeIndex, GetStatusVolume (gaugeType, coreStatus [gaugeType].afterStatus), true);
				}
			} else {
				int gaugeIndex = charaGlaphIndex [gaugeType];
				if (gaugeIndex >= 0) {
					charaStepupGlaph.SetVolume (gaugeIndex, GetStatusVolume (gaugeType, coreStatus [gaugeType].afterStatus), true);
				}
			}
		}
		stepUpPanel.UpdateStepUpConfirmButton (stepUpCoreData);
	}

	/// <summary>
	/// Returns the live dictionary, not a copy, so callers see and can change later updates.
	/// </summary>
	public Dictionary<int, int> getCoreData(){
		return stepUpCoreData;
	}

	public StepUpConfirmData_V3 GetConfirmData(){
		// Stamps the current rank just before handing the object out.
		confirmData.ConfirmWakeRank = wakeRank;
		return confirmData;
	}

	//強化に使うコアが上限に達しているときにポップアップを出す
	private void showInformationPopup(string text){
		// Finds the popup parent by scene path and child name.
		Transform target = GameObject.Find ("StepUpView/PopupCanvas").transform.FindChild ("CommonPopupPanel");

		GameObject popup = GameObject.Instantiate (commonInformationPopup) as GameObject;
		popup.transform.SetParent (target);
		// The scale is reset after parenting so the popup shows at its prefab size.
		popup.transform.localScale = new Vector3 (1, 1, 1);
		// The parent panel is switched on so the new popup is visible.
		target.gameObject.SetActive (true);
		popup.GetComponent<CommonPopup_V3> ().Init (text);
	}

	/// <summary>
	/// addCoreAllボタンが押された時に発火.
	/// 所持しているコアがある上昇できるならできるだけ＋する.
	/// </summary>
	public void SetAllCore()
	{
		if (SingletonMonoBehaviour<SoundManager_V3>.Instance != null) {
			SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE (SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		}
		// The limit check runs on the current queue, before AllReset clears it.
		bool canUseCore = StepUpContent_V3.CanUseCore (confirmData);
		if (!canUseCore) {
			string str = "使用するコアが上限に達しています。";
			showInformationPopup (str);
			return;
		}

		// Starts from nothing queued, so the counters below are the complete new queue; this also
		// plays the reset sound.
		AllReset ();
		// 今使用出来るコアはいくつか数える
		int availableCore = StepUpContent_V3.CanUserCoreCount (confirmData);

		// adAllで上げるコアの量を設定する変数
		int[] addCoreCounter = new int[coreStatus.Length];
		// 上限とコアをすべて消費したときにtrueに設定するフラグ
		// ここのリストサイズはステータス画面の数と合わせる
		// ふたつ分変えたらフラグが混ざるので注意!!
		bool[] coreFull = new bool[coreStatus.Length];
		// Round-robin cursor over the status slots: one core per slot per pass, so the cores
		// spread evenly.
		int index = 0;
		// Stays true across a pass only if every visited slot was full; a whole pass with no room
		// ends the loop.
		bool flg = true;

		int oneStatusCoreCount = StepUpContent_V3.CanUserCoreCount(confirmData) / (type == StepUpSceneManager_V3.StepUpType.Unit ? UNIT_GAUGE_TYPE : CHARA_GAUGE_TYPE);

		while (availableCore > 0) {
			// Character screens skip slot 0 (Hp); the wrap logic is repeated here because continue
			// bypasses the end of the loop.
			if(type == StepUpSceneManager_V3.StepUpType.Character && index == 0){
				index++;
				if (index == coreStatus.Length) {
					if (flg) {
						break;
					}
					flg = true;
					index = 0;
				}
				continue;
			}
			if (index == 1 || index == 7) {
				index++;
				if (index == coreStatus.Length) {
					if (flg) {
						break;
					}
					flg = true;
					index = 0;
				}
				continue;
			}
			// After the reset stepUpCoreData is zero, so a slot fills at MaxCore or at its owned
			// count, whichever comes first.
			if (addCoreCounter [index] == MaxCore - stepUpCoreData [index] || addCoreCounter [index] == possessionCoreData [index]) {
				coreFull [index] = true;
			}

			// A slot that fills on this visit is only marked full on the next pass, because the
			// check runs before the increment.
			flg &= coreFull [index];

			if (!coreFull [index]) {
				// Example: 10 available cores and six unit slots each owning 5 give counters
				// 2,2,2,2,1,1 when availableCore reaches 0 midway through the second pass.
				addCoreCounter[index]++;
				availableCore--;
			}

			index++;
			if (index == coreStatus.Length) {
				if (flg) {
					break;
				}
				flg = true;
				index = 0;
			}
		}

		// Applies each slot's counter with the same steps as RightArrowButton, but all at once.
		for (int i = 0; i < coreStatus.Length; i++) {
			if(type == StepUpSceneManager_V3.StepUpType.Character && i == 0){
				continue;
			}
			if (i == 1 || i == 7) {
				continue;
			}
			// Cost is the rank price times the number of cores added to this slot.
			int setDicMoney = StepUpContent_V3.GetCorePriceOfWakeRank (wakeRank) * addCoreCounter [i];
			if (addCoreCounter [i] > 0) {
				// 引数分のコアを入れたような見た目を表示する
				int incCore = addCoreCounter [i];
				setGauge (i, incCore);
				// stepUpCoreDataにコアを追加
				int setCore = addCoreCounter [i];
				setCoreData (i, setCore);
				// コアの所持数を調整
				setPossesionCoreData (i, -setCore);
				setPossessionCoreCountTitle (i);
				// お金設定
				setConfirmData (setDicMoney);

				// ステータス方図を更新
				if (i == 0) {
					// Hp status grows by 300 per core added.
					setCore = 300 * addCoreCounter [i];
				}
				coreStatus[i].UpdateStatus (setCore);
				if (type == StepUpSceneManager_V3.StepUpType.Unit) {
					int gaugeIndex = unitGlaphIndex [i];
					if (index >= 0) {
						unitStepupGlaph.SetVolume (gaugeIndex, GetStatusVolume (i, coreStatus [i].afterStatus), true);
					}
				} else {
					int gaugeIndex = charaGlaphIndex [i];
					if (index >= 0) {
						charaStepupGlaph.SetVolume (gaugeIndex, GetStatusVolume (i, coreStatus [i].afterStatus), true);
					}
				}
			}
			// Refreshed on every loop pass, so the button ends up matching the final queue.
			stepUpPanel.UpdateStepUpConfirmButton (stepUpCoreData);
		}
	}

	/// <summary>
	/// すべてのステータスを最初に戻して、グラフを再描画する.
	/// </summary>
	public void AllReset()
	{
		if (SingletonMonoBehaviour<SoundManager_V3>.Instance != null) {
			SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE (SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_Off_SE);
		}
		// Same rebuild order as Init, without the rank lookup, Hp row, graph toggling and
		// scrollbar reset.
		initConfirmData ();

		stepUpPanel.UpdateNeedCpitalTitle (0);

		// ゲージのリセット
		clearGaugeView ();

		// ステップアップのステータスの一時記憶変数の初期化
		initStepUpCoreData ();

		// コアのゲージ量を初期化
		initGaugeView (itemId, type);

		// 所持しているコアをゲージに反映
		initPossessionCoreData (itemId, type);
		initPossessionCoreTitles ();

		// コンファームポップアップに送る情報を初期化
		setConfirmData ((int)type, itemId);

		// コンファームボタンをアクティベート
		stepUpPanel.UpdateStepUpConfirmButton (stepUpCoreData);

		// ステータスを反映させる
		initCoreStatus (itemId, type);

		// After the status panels are set up, each is reset and its step-up graph axis is redrawn
		// from the reset afterStatus.
		for (int i = 0; i < coreStatus.Length; i++) {
			coreStatus [i].ResetStatus ();
			if (type == StepUpSceneManager_V3.StepUpType.Unit) {
				int gaugeIndex = unitGlaphIndex [i];
				if (gaugeIndex >= 0) {
					unitStepupGlaph.SetVolume (gaugeIndex, GetStatusVolume (i, coreStatus [i].afterStatus), true);
				}
			} else {
				int gaugeIndex = charaGlaphIndex [i];
				if (gaugeIndex >= 0) {
					charaStepupGlaph.SetVolume (gaugeIndex, GetStatusVolume (i, coreStatus [i].afterStatus), true);
				}
			}
		}
	}

	/// <summary>
	/// 減少ボタンから長押ししたときのやつ
	/// </summary>
	/// <param name="in_gaugeType">In gauge type.</param>
	public void OnPressStartedLeft(int in_gaugeType){
		// A new coroutine per press; it checks isPressingLeft after the initial wait.
		isPressingLeft = true;
		leftCor = LongPressCor (in_gaugeType, true);
		StartCoroutine (leftCor);
	}

	public void OnPressReleasedLeft(int in_gaugeType){
		// A short press is applied on release, not on press; after a long press the repeats
		// already did the work.
		if (!isLongPress) {
			LeftArrowButton (in_gaugeType);
		}

		isPressingLeft = false;
		isLongPress = false;
		// Stops this press's coroutine, which ends the repeat loop.
		StopCoroutine (leftCor);
	}

	/// <summary>
	/// 効果が始まる
	/// </summary>
	/// <param name="in_gaugeType">In gauge type.</param>
	public void OnPressStartedRight(int in_gaugeType){
		// Mirrors the left arrow with isPressingRight and rightCor.
		isPressingRight = true;
		rightCor = LongPressCor (in_gaugeType, false);
		StartCoroutine (rightCor);
	}

	/// <summary>
	/// 長押しが終わり、LongPressCorが中止される
	/// </summary>
	/// <param name="in_gaugeType">In gauge type.</param>
	public void OnPressReleasedRight(int in_gaugeType){
		if (!isLongPress) {
			RightArrowButton (in_gaugeType);
		}

		isPressingRight = false;
		isLongPress = false;
		StopCoroutine (rightCor);

		// RightArrowButtonのポップアップの表示権限を戻す
		isPopingInfo = false;
	}

	/// <summary>
	/// 長押したときに効果を受ける
	/// </summary>
	/// <returns>The press cor.</returns>
	/// <param name="in_gaugeType">In gauge type.</param>
	/// <param name="isLeft">プラスを長押ししているのか、マイナスを長押ししているのか判別するフラグ</param>
	private IEnumerator LongPressCor(int in_gaugeType, bool isLeft){
		// A one-second hold is needed before repeating starts; releasing earlier leaves isPressing
		// false and the coroutine ends.
		yield return new WaitForSeconds (1);
		if (isLeft) {
			if (!isPressingLeft) {
				yield break;
			} else {
				// The pressing flag is cleared once the press becomes a long press; isLongPress
				// takes over from here.
				isPressingLeft = false;
			}
		} else {
			if (!isPressingRight) {
				yield break;
			} else {
				isPressingRight = false;
			}
		}
		isLongPress = true;

		// Repeats every PERSEC until a release clears isLongPress and stops the coroutine.
		while (isLongPress) {
			yield return new WaitForSeconds (PERSEC);
			if (isLeft) {
				LeftArrowButton (in_gaugeType);
			} else {
				RightArrowButton (in_gaugeType);
			}
		}
	}

	public void IncDecRateNormal(){
		// Step of one core per tap.
		incAndDecRate = 1;

		rateChangeButtons [0].enabled = false;
		rateChangeButtons [1].enabled = true;
		rateChangeButtons [2].enabled = true;
	}

	public void IncDecRateBy10(){
		// Step of ten cores per tap; LeftArrowButton and RightArrowButton then need at least ten
		// queued or owned.
		incAndDecRate = 10;

		rateChangeButtons [0].enabled = true;
		rateChangeButtons [1].enabled = false;
		rateChangeButtons [2].enabled = true;
	}

	public void IncDecRateBy100(){
		// Step of a hundred cores per tap, so the right-arrow cap becomes MaxCore times 100.
		incAndDecRate = 100;

		rateChangeButtons [0].enabled = true;
		rateChangeButtons [1].enabled = true;
		rateChangeButtons [2].enabled = false;
	}
}
