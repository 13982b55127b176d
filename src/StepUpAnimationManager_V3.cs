using UnityEngine;

/// <summary>
/// ステップアップ完了の演出。カードを出し、上がったステータスを出し、画面タッチで閉じる。
/// </summary>
public class StepUpAnimationManager_V3 : MonoBehaviour
{
	[SerializeField]
	private StepUpAnimationStatusView_V3 statusView;

	/// <summary>
	/// 演出を始める。data.Type 0 はユニット、それ以外はキャラ。
	/// </summary>
	public void Init(StepUpConfirmData_V3 data)
	{
		// ConfirmItemId は所持品のIDなので、マスターのIDを引いてカード画像を探す
		string path = data.Type == 0
			? GameResourcesRoot.TEXTURE_PATH + "card/unit/msl_" + GlobalDatas_V3.m_userdata.searchItemIDAceUnitSaveData(data.ConfirmItemId).id + ".png"
			: GameResourcesRoot.TEXTURE_PATH + "card/chara/cl_" + GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData(data.ConfirmItemId).id + ".png";
		// The "as" cast gives null if the loaded resource is not a Texture2D.
		statusView.SetCardImage(IResTextureManager.getTexture(path) as Texture2D);
		statusView.CardAnimationActive(true);
		statusView.Init(data);
		// Touch is enabled last, so the screen cannot be closed before the card and the status are
		// set.
		statusView.SetTouchScreenActive(true);
	}

	/// <summary>
	/// 画面タッチで演出を閉じる
	/// </summary>
	public void OnClickScreen()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		statusView.Disappear();
		gameObject.SetActive(false);
	}
}
