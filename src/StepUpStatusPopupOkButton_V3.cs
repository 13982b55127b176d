/*
 * Confirms a step-up choice from a status popup by playing a confirm sound, rebuilding the item
 * from the id stored by SetItemId, and passing its wake rank and level to
 * StepUpContent_V3.IsMaxLevel. When that returns true, it opens the step-up panel for the item and
 * closes the list and status popups. Otherwise, it spawns an information popup with a message.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class StepUpStatusPopupOkButton_V3 : MonoBehaviour
{
	[SerializeField]
	private GameObject commonInformationPopup;

	private string itemId;

	public void SetItemId(string id)
	{
		itemId = id;
	}


	/// <summary>
	/// 強化OKボタン
	/// </summary>
	public void StepUpOkButton(int type)
	{
		//効果音再生
		if (SingletonMonoBehaviour<SoundManager_V3>.Instance != null)
		{
			SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		}

		AceMSObject tmpItem = AceMSObject.createObject (itemId);

		//強化可能か？
		bool is_max = StepUpContent_V3.IsMaxLevel (tmpItem.getWakeRank (), tmpItem.getLevel());
		// The type argument is cast to StepUpType and also picks which status popup sits on the
		// parent: 0 for the unit popup, any other value for the character popup.
		if (is_max)
		{
			//リストポップアップ
			StepUpListPopup_V3 listPopup = GameObject.Find("View/PopupCanvas/StepUpListPopupPanel/StepUpListPopup").GetComponent<StepUpListPopup_V3>();
			//強化画面
			StepUpPanel_V3 stepUpPanel = GameObject.Find("View/Canvas/StepUpPanel").GetComponent<StepUpPanel_V3>();

			//強化に遷移
			stepUpPanel.Reset(itemId, (StepUpSceneManager_V3.StepUpType)type);

			//強化したいキャラは選択中？
			stepUpPanel.SetSelectTargetImageActive(false);

			//強化素材リストポップアップを閉じる
			listPopup.Disappear();

			//ステータスポップアップを閉じる
			if (type == 0)
			{
				ListAceUnitStatusPopup_V3 statusPopup = transform.parent.GetComponent<ListAceUnitStatusPopup_V3>();
				statusPopup.Disappear();
			}
			else
			{
				ListAceCharacterStatusPopup_V3 statusPopup = transform.parent.GetComponent<ListAceCharacterStatusPopup_V3>();
				statusPopup.Disappear();
			}
		}
		//強化限界（既に強化されている時）
		else
		{
			string descTxt = "該当単位は最大レベルになっているため、\n強化できません。";
			showInformationPopup( descTxt);
		}
	}

	/// <summary>
	/// 情報ポップアップ表示
	/// </summary>
	private void showInformationPopup(string text)
	{
		//生成先
		Transform generate_parent = GameObject.Find("View/PopupCanvas").transform.FindChild("CommonPopupPanel");

		//ポップアップを生成
		GameObject popup = Instantiate(commonInformationPopup);
		// SetParent keeps the world transform by default, which can alter the local scale under
		// the canvas, so the scale is reset to one.
		popup.transform.SetParent(generate_parent);
		popup.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

		//生成先をアクティブに
		generate_parent.gameObject.SetActive(true);

		popup.GetComponent<CommonPopup_V3>().Init(text);
	}
}
