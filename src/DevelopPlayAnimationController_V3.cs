/*
 * Picks a card texture from the numeric range of an item ID and hands it to the animation
 * controller. PlayAnimetion takes the ID from the current task data and PlayAnimetionTest takes it
 * from the create data. Both play the DEV animation and put the same texture on the DEV and LOOP
 * cards.
 */
using UnityEngine;
using PrilaLio;

public class DevelopPlayAnimationController_V3 : MonoBehaviour {

	[SerializeField]
	private DevelopAnimationController_V3 animeController;

	//現在の開発ステータスからカード取得
	[SerializeField]
	private DevelopStatus_V3 developStatus;

	public void Start () {
		this.gameObject.SetActive (false);
	}

	public void PlayAnimetion ()
	{
		var taskData = developStatus.GetTaskData ();//タスク中のデータを取得
		// Only the first gained ID sets the card, so an empty array throws here.
		var card_texture = this.GroupCheck (taskData.gaining_item_appli_item_id_array [0]);

		//とりあえず開発カードをてに入れていると想定してアニメーション再生
		animeController.PlayAnimation (DevelopAnimationController_V3.AnimationType.DEV);
		animeController.CardTextureChange (DevelopAnimationController_V3.AnimationType.DEV, card_texture);
		animeController.CardTextureChange (DevelopAnimationController_V3.AnimationType.LOOP, card_texture);
	}

	public void PlayAnimetionTest ()
	{
		var testCreateData = this.developStatus.GetCreateData ();
		var card_texture = this.GroupCheck (testCreateData.appli_item_id);

		//とりあえず開発カードをてに入れていると想定してアニメーション再生
		animeController.PlayAnimation (DevelopAnimationController_V3.AnimationType.DEV);
		animeController.CardTextureChange (DevelopAnimationController_V3.AnimationType.DEV, card_texture);
		animeController.CardTextureChange(DevelopAnimationController_V3.AnimationType.LOOP, card_texture);
	}

	/// <summary>
	/// カードテクスチャの取得（カード種別チェック）
	/// </summary>
	/// <param name="appliID">item ID</param>
	private Texture GroupCheck (string appliID)
	{
		//モビ？
		if (long.Parse (appliID) >= 4000000000L) {
			//モビアイコンをピックアップ
			var path = GameResourcesRoot.TEXTURE_PATH + "card/chara/cl_" + appliID + ".png";
			// IDs from 4000000000 up map to card/chara/cl_<id>.png. This test runs first because
			// such IDs would also pass the 3000000000 check, and long.Parse throws on non-numeric
			// IDs.
			return IResTextureManager.getTexture (path);

		}

		//モビ装備？
		if (long.Parse (appliID) >= 3000000000L) {
			// Example: 3500000000 gives card/unit/msl_3500000000.png.
			var path = GameResourcesRoot.TEXTURE_PATH + "card/unit/msl_" + appliID + ".png";
			return IResTextureManager.getTexture (path);
		}

		// IDs below 3000000000 get no texture.
		return null;
	}
}
