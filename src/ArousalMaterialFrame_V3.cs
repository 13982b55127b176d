/*
 * Shows one awakening material slot and lets the player pick owned cards for it. InitMaterialFrame
 * has to run first: it stores the material's appli id, the needed count and the shared list popup,
 * and loads the card image. Each later step branches on GroupCheck, treating unit cards one way
 * and every other group as character cards. A tap fills the list popup with the player's owned
 * cards of this appli id and moves the scene to material selection. The popup then calls
 * GetSelectMaterialCardList back with the chosen item ids, which rebuilds PageListTab's selection
 * and asks ArousalMaterialCheck to recheck the materials. A long tap opens a status popup for the
 * master id.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 覚醒画面の素材カード(ユニット・キャラ)のフレーム。
/// タップで所持カードの一覧を開き、選んだカードを覚醒の素材にする。ロングタップでカードの詳細を出す。
/// </summary>
public class ArousalMaterialFrame_V3 : TouchStatusPopup_V3
{
	//覚醒画面マネージャ
	public ArousalSceneManager_V3 sceneManager { get; set; }

	//カードの詳細ポップアップ
	[SerializeField]
	private GameObject msStatusPrefab;
	[SerializeField]
	private GameObject charStatusPrefab;

	//素材のアプリID
	private string appliItemID;

	//必要素材数
	private int needMaterial;

	/// <summary>
	/// Set only in InitMaterialFrame; TapEvent uses it without a null check.
	/// </summary>
	private MaterialListPopup_V3 materialListPopup;

	/// <summary>
	/// 素材フレームを初期化
	/// </summary>
	public void InitMaterialFrame(string _appliItemID, int _needMaterial, MaterialListPopup_V3 materialList)
	{
		appliItemID = _appliItemID;
		needMaterial = _needMaterial;
		materialListPopup = materialList;

		// Unit cards use "tip/unit/mst_<id>.png" and any other group uses "tip/chara/ct_<id>.png",
		// e.g. unit id 1001 gives TEXTURE_PATH + "tip/unit/mst_1001.png".
		string textureUrl = GroupCheck(appliItemID) == DevelopMaterialPanel_V3.ArousalMaterialGroup.UNIT_MATERIAL_CARD
			? GameResourcesRoot.TEXTURE_PATH + "tip/unit/mst_" + appliItemID + ".png"
			: GameResourcesRoot.TEXTURE_PATH + "tip/chara/ct_" + appliItemID + ".png";
		GetComponent<RawImage>().texture = IResTextureManager.getTexture(textureUrl);
	}

	/// <summary>
	/// 素材の種類を分類(カードか、どのコアか)
	/// </summary>
	public static DevelopMaterialPanel_V3.ArousalMaterialGroup GroupCheck(string appliID)
	{
		return DevelopMaterialPanel_V3.GroupCheck(appliID);
	}

	/// <summary>
	/// 確認画面から戻った時に、素材の選択をやり直す
	/// </summary>
	public void CallForceTapEvent()
	{
		TapEvent();
	}

	/// <summary>
	/// 所持しているこのカードの一覧を開く
	/// </summary>
	protected override void TapEvent()
	{
		if (GroupCheck(appliItemID) == DevelopMaterialPanel_V3.ArousalMaterialGroup.UNIT_MATERIAL_CARD)
		{
			List<UnitData> dataList = new List<UnitData>();
			// The V3 user data lists the owned item ids for this appli id, and each is resolved
			// through GlobalDatas.m_userdata; the list keeps the search order.
			foreach (string itemIDString in GlobalDatas_V3.m_userdata.searchAppliIDUnitListData(appliItemID))
			{
				dataList.Add(GlobalDatas.m_userdata.searchItemIDUnitSaveData(itemIDString));
			}
			// GetSelectMaterialCardList is handed over as the callback that receives the chosen
			// item ids.
			materialListPopup.setScrollView(dataList, needMaterial, GetSelectMaterialCardList);
		}
		else
		{
			List<CharData> dataList = new List<CharData>();
			foreach (string itemIDString in GlobalDatas_V3.m_userdata.searchAppliIDCharaListData(appliItemID))
			{
				dataList.Add(GlobalDatas.m_userdata.searchItemIDCharaSaveData(itemIDString));
			}
			materialListPopup.setScrollView(dataList, needMaterial, GetSelectMaterialCardList);
		}
		// The step changes only after the popup has its list.
		sceneManager.CurrentStep = ArousalSceneManager_V3.STEP.STEP_SELECT_MATERIAL;
	}

	/// <summary>
	/// カードの詳細を出す
	/// </summary>
	protected override void LongTapEvent()
	{
		// Needs an object named "Canvas" with a child "StatusPopupPanel"; if either is absent, the
		// next line throws NullReferenceException.
		Transform popupPanel = GameObject.Find("Canvas").transform.FindChild("StatusPopupPanel");
		popupPanel.gameObject.SetActive(true);
		bool isUnit = GroupCheck(appliItemID) == DevelopMaterialPanel_V3.ArousalMaterialGroup.UNIT_MATERIAL_CARD;
		GameObject statusPopup = Instantiate(isUnit ? msStatusPrefab : charStatusPrefab);
		statusPopup.transform.SetParent(popupPanel);
		// SetParent keeps the world transform by default, so scale and position are reset to sit
		// the popup at the panel's origin at its own size.
		statusPopup.transform.localScale = Vector3.one;
		statusPopup.transform.localPosition = Vector3.zero;

		ListIconData_V3 data = new ListIconData_V3();
		// The master id is parsed from the appli id; a non-numeric id throws FormatException.
		data.ID = long.Parse(appliItemID);
		statusPopup.GetComponent<StatusPopup_V3>().SetIconData(data);
		statusPopup.GetComponent<StatusPopup_V3>().Appear(false);
	}

	/// <summary>
	/// 選んだカードを覚醒の素材として登録し、素材が揃ったかを確かめる
	/// </summary>
	private void GetSelectMaterialCardList(List<string> materialCardList)
	{
		bool isUnit = GroupCheck(appliItemID) == DevelopMaterialPanel_V3.ArousalMaterialGroup.UNIT_MATERIAL_CARD;
		// Cleared first so that cards dropped in the popup do not stay selected.
		PageListTab.Instance.toggleSelectedDic.Clear();
		foreach (string itemID in materialCardList)
		{
			ListIconData_V3 data = new ListIconData_V3();
			if (isUnit)
			{
				UnitData unit = GlobalDatas.m_userdata.searchItemIDUnitSaveData(itemID);
				data.kind = ListIconData_V3.Kind.Unit;
				data.ID = unit.id;
				data.Level = unit.level;
				data.IconUnitData = unit;
			}
			else
			{
				CharData chara = GlobalDatas.m_userdata.searchItemIDCharaSaveData(itemID);
				data.kind = ListIconData_V3.Kind.Character;
				data.ID = chara.id;
				data.Level = chara.level;
				data.IconCaraData = chara;
			}
			// Keyed by item id, so a repeated id keeps the last entry.
			PageListTab.Instance.toggleSelectedDic[itemID] = data;
		}
		PageListTab.Instance.selectedNum = materialCardList.Count;
		// Runs only after the dictionary and count are both updated, since the check follows this
		// new selection.
		SingletonMonoBehaviour<ArousalMaterialCheck>.Instance.CheckMaterialEnough();
	}
}
