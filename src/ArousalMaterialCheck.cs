/*
 * Refreshes the slots on the awakening material-selection screen and the state of the confirm
 * button. getAllListIconDatas collects every entry that PageListTab currently holds as selected,
 * and flags each one as selected. CheckMaterialEnough then greys all NeedCard slots and lights one
 * slot per collected entry. The confirm button is enabled only when all four conditions hold:
 * PageListTab exists, the selected count has reached its required count, isLevelMax is set, and
 * the target button reports the needed cores as owned.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 覚醒シーン素材選択画面での、必要素材が規定数選択されているか、の判定
/// </summary>
public class ArousalMaterialCheck : SingletonMonoBehaviour<ArousalMaterialCheck> {
	/// <summary>
	/// 素材確認ボタン無効化のグレーパネル
	/// </summary>
	[SerializeField]
	private GameObject confirmButtonGrayPanel;

	/// <summary>
	/// 素材確認ボタン
	/// </summary>
	[SerializeField]
	private Button arousalConfirmButton;

	/// <summary>
	/// 覚醒するカードの情報ボタン
	/// </summary>
	[SerializeField]
	private ArousalTargetImageButton_V3 targetImageButton;

	// カードが最高ランクであるか
	public bool isLevelMax = false;

	/// <summary>
	/// 素材が規定数選択されているかをチェック
	/// </summary>
	public void CheckMaterialEnough(){
		// Slot index that advances in step with the selected entries, so the Nth collected entry
		// fills NeedCard[N].
		int imageArrayID = 0;
		bool isFirst = true;
		List<ListIconData_V3> allListIcons = getAllListIconDatas();

		// The reset pass has to run before the fill pass, because the fill pass only overwrites
		// the first N slots and relies on the rest staying grey with hidden levels.
		foreach(GameObject go in targetImageButton.NeedCard){
			// 選択アニメ表示初期化
			if(isFirst){
				go.transform.FindChild("CardSelectAnime").gameObject.SetActive(true);
				isFirst = false;
			}
			// 必要カードの画像をグレーに
			go.GetComponent<RawImage>().color = Color.gray;
			go.transform.FindChild("LevelImage").GetComponent<LevelImage_V3>().text = string.Empty;
			go.transform.FindChild("LevelImage").gameObject.SetActive(false);
		}

		foreach(ListIconData_V3 ld in allListIcons){
			targetImageButton.NeedCard[imageArrayID].GetComponent<RawImage>().color = Color.white;
			targetImageButton.NeedCard[imageArrayID].transform.FindChild("LevelImage").GetComponent<LevelImage_V3>().text = ld.Level.ToString();
			targetImageButton.NeedCard[imageArrayID].transform.FindChild("LevelImage").gameObject.SetActive(true);
			targetImageButton.NeedCard[imageArrayID].transform.FindChild("CardSelectAnime").gameObject.SetActive(false);
			imageArrayID++;
		}

		// A missing PageListTab fails this check, so the button stays disabled and the gray panel
		// is shown.
		if(PageListTab.Instance != null && PageListTab.Instance.selectedNum >= PageListTab.Instance.needNum
			&& this.isLevelMax && this.targetImageButton.CheckPossesionNeedCore()){
			arousalConfirmButton.interactable = true;
			confirmButtonGrayPanel.SetActive(false);
			targetImageButton.UpdateInformation(true);
		}else{
			arousalConfirmButton.interactable = false;
			confirmButtonGrayPanel.SetActive(true);
			// 境界不安定領域完覚醒が変わるため
			targetImageButton.MaterialSelectInformation();
		}
	}

	/// <summary>
	/// 選ばれたアイコンを探して、リストアップ
	/// </summary>
	/// <returns>The all list icon datas.</returns>
	private List<ListIconData_V3> getAllListIconDatas(){
		List<ListIconData_V3> listIcons = new List<ListIconData_V3>();

		if(PageListTab.Instance == null){
			return listIcons;
		}
		// Slot order follows the order in which this dictionary enumerates its keys.
		List<string> keys = new List<string>(PageListTab.Instance.toggleSelectedDic.Keys);
		foreach(string key in keys){
			PageListTab.Instance.toggleSelectedDic[key].OnSelect = true;
			listIcons.Add(PageListTab.Instance.toggleSelectedDic[key]);
		}
		return listIcons;
	}
}
