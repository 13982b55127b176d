/*
 * Slides a popup in from local x 800 to 0 and back out with iTween, playing open and close sounds.
 * The tweens' oncomplete values name MoveEnd and destroyGameObject as strings, so those methods
 * must keep their names. Closing is refused while network threads are queued, and depending on the
 * active scene it also refreshes page information or re-checks materials.
 */
using UnityEngine;

public class ArousalStatusPopup_V3 : MonoBehaviour
{
	//ポップアップ表示場所(右端処理)
	[SerializeField]
	private const float DisappearPosX = 800f;

	[SerializeField]
	private GameObject animeObj;

	//覚醒後にシートを表示するために
	[SerializeField]
	private GameObject plus;

	[SerializeField]
	private GameObject completion;

	[SerializeField]
	private float disappearSpeed = 0.2f;

	[SerializeField]
	private float appearSpeed = 0.5f;

	public void Appear()
	{
		transform.parent.gameObject.SetActive(true);
		
		// Resetting to x 800 before the tween makes every opening start from the same off-screen
		// place.
		this.transform.localPosition = new Vector2(DisappearPosX,0f);
		StartMove();
	}

	//ポップアップ非表示
	public void Disappear()
	{
		// Unlike Close, this is blocked while any network thread is queued, with no way to
		// override.
		if (SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Count > 0) return;
		ClosePopup();
	}

	//ポップアップ押した用
	public void Close(bool isConnectStop = true)
	{
		//ネットワーク接続中はボタンロック
		if (isConnectStop && SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Count > 0) return;
		ClosePopup();
	}

	private void ClosePopup()
	{
		//SE
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_Off_SE);

		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "JunkScene_V3" && SingletonMonoBehaviour<PageListTab>.Instance != null && SingletonMonoBehaviour<PageListPageManager>.Instance != null)
		{
			SingletonMonoBehaviour<PageListTab>.Instance.SetInformation(SingletonMonoBehaviour<PageListPageManager>.Instance.currentType);

			if(this.transform.FindChild("SelectSRarePopup") != null){
				this.transform.FindChild("SelectSRarePopup").gameObject.SetActive(false);
			}
		}

		//確実に小フォルダ一覧に戻った際に呼ぶ
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "StepUpScene_V3" && GameObject.Find("ArousalConfirmButton") != null)
		{
			GameObject.Find("ArousalConfirmButton").GetComponent<ArousalMaterialCheck>().CheckMaterialEnough();
		}

		//ExtraImageFrontを表示させなくする
		if (animeObj != null)
		{
			animeObj.SetActive(false);
		}
		// The parent is deactivated only when this tween finishes, in destroyGameObject.
		iTween.MoveTo(gameObject, iTween.Hash("x", DisappearPosX , "isLocal", true , "time", disappearSpeed, "oncomplete", "destroyGameObject"));

		if (PageListPageManager.Instance != null)
		{
			PageListPageManager.Instance.haveFrontImage = false;
		}
	}

	//ポップアップ退場後に非アクティブ化
	private void destroyGameObject()
	{
		// Nothing is destroyed here; the parent is only deactivated, so Appear can show it again.
		transform.parent.gameObject.SetActive(false);

		//演出条件：一覧に戻った時、覚醒のチェックマークがついている場合
		if (completion != null && completion.activeSelf)
		{
			plus.SetActive (true);
		}
	}

	//開始
	private void StartMove()
	{
		//SE
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_On_SE);

		iTween.MoveTo(gameObject, iTween.Hash("x", 0 , "isLocal", true , "time", appearSpeed, "oncomplete", "MoveEnd" ));
	}

	//到達
	private void MoveEnd()
	{
		if (animeObj != null)
		{
			animeObj.SetActive(true);
		}
	}
}
