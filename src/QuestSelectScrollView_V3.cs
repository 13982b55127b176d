/*
 * Builds two scrolling lists of quest nodes from the master scenario list and switches them
 * between a normal and a hard display mode. Rows with type 2 or lower go to the normal list and
 * rows with type 3 or higher go to the event list. Each fill calls UpdateScrollView, which reads
 * currentMode: in hard mode it disables nodes whose series clear state is below 2, and in normal
 * mode it re-enables every node. ModeSelectButton flips currentMode through SetBG, which also
 * swaps the textures and sprites, and then reapplies UpdateScrollView.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class QuestSelectScrollView_V3 : MonoBehaviour 
{

	/// <summary>
	/// SetBG treats any value other than Normal as hard and switches it to Normal; UpdateScrollView
	/// has no default case, so any other value leaves the nodes untouched.
	/// </summary>
	public enum Mode{
		Normal = 1,
		Hard = 2,
	}
	
	public enum QuestType{
		NormalQuest = 1,
		EventQuest  = 2,
	}

	/// <summary>
	/// The prefab must carry both QuestNode_V3 and Animator, because their GetComponent results are
	/// used without a null check.
	/// </summary>
	[SerializeField]private GameObject questNode;//シナリオを表示するスクロールビューのノードのプレハブ
	
	[SerializeField]private ScrollRect normalScrollRect;//通常クエストを表示する ScrollRect
	
	[SerializeField]private ScrollRect eventScrollRect;//イベントクエストを表示するスクロールビュー
	
	[SerializeField]private Image modeButtonImage;//モード変更ボタンのテクスチャ
	
	/// <summary>
	/// Index 0 is used for normal and index 1 for hard, so the array needs at least two entries.
	/// </summary>
	[SerializeField]private Sprite[] modeSp;//モード変更ボタンに反映させるテクスチャ（通常、高難度が入っている）

	[SerializeField]private RawImage modeSpaceImage;//背景の画像	

	[SerializeField]private RawImage modeEarthImage;//背景の画像
	
	[SerializeField]private Image modeHeadImage;//シナリオを映す窓の外枠（モードに応じて切り替え）

	/// <summary>
	/// Indexed the same way as modeSp: 0 for normal, 1 for hard.
	/// </summary>
	[SerializeField]private Sprite[] modeHeadSp;//モードに応じた、シナリオを映す窓の外枠のスプライト	
	
	public Mode currentMode = Mode.Normal;//現在のモード
	
	[SerializeField]private bool freeHardMode = true;//高難度モードにダミーデータを表示するかどうか

	private bool noneDataError;//データがなかった場合のエラー用変数

	/// <summary>
	/// StartQuest ページの Byタイプモードで読みこまれた時に初期化する関数
	/// </summary>
	public void Init()
	{
		//リストを一旦クリア
		clearScrollView();

		//通常クエストを表示
		ShowNormalQuest();

		//シナリオイベントを表示
		ShowEventQuest();
	}
	
	/// <summary>
	/// ノーマルモードから、ハードモードに切り替えるボタンが押された時の処理
	/// </summary>
	public void ModeSelectButton()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		// SetBG must run before UpdateScrollView, because it is the step that flips currentMode,
		// which UpdateScrollView then reads.
		SetBG();
		UpdateScrollView();
	}

	/// <summary>
	/// モードボタンのテクスチャやシナリオの外枠などを切り分ける
	/// </summary>
	private void SetBG()
	{
		string AssetName = string.Empty;//アセット名格納用string

		Texture texture = null as Texture;//テクスチャ用変数

		//ノーマルモードなら、ハードモードに切り替える
		if(currentMode == Mode.Normal){


			// In the Normal branch the hard assets are loaded, because pressing the button moves
			// to the other mode.
			AssetName = GameResourcesRoot.V3_PATH + "area/bg/battle_bg_menu_hard.png";//アセット名
			texture = IResTextureManager.getTexture(AssetName);//テクスチャ取得
			modeSpaceImage.texture = texture;//テクスチャ差し替え


			AssetName = GameResourcesRoot.V3_PATH + "area/bg/battle_bg_menu2_hard.png";//アセット名
			texture = IResTextureManager.getTexture(AssetName);//テクスチャ取得
			modeEarthImage.texture = texture;//テクスチャ差し替え


				//**ハードモードのスプライト
			modeButtonImage.sprite = modeSp[1];//**ハードモードのスプライト
			modeHeadImage.sprite = modeHeadSp[1];//シナリオの外枠のアライト

			// The mode is written only after all the visuals have been swapped.
			currentMode =  Mode.Hard;//切り替え完了

		}else{//ハードモードならノーマルモードに切り替える

			AssetName = GameResourcesRoot.V3_PATH + "area/bg/battle_bg_menu.png";//アセット名
			texture = IResTextureManager.getTexture(AssetName);//テクスチャ取得
			modeSpaceImage.texture = texture;//テクスチャ差し替え


			AssetName = GameResourcesRoot.V3_PATH + "area/bg/battle_bg_menu2.png";//アセット名
			texture = IResTextureManager.getTexture(AssetName);//テクスチャ取得
			modeEarthImage.texture = texture;//テクスチャ差し替え


			//**通常モードのスプライト
			modeButtonImage.sprite = modeSp[0];//**通常モードのスプライト
			modeHeadImage.sprite = modeHeadSp[0];//**シナリオの外枠のアライト

			currentMode =  Mode.Normal;//切り替え完了

		}

	}

	/// <summary>
	/// 通常クエストを表示する処理
	/// </summary>
	public void ShowNormalQuest()
	{

		//通常クエストのデータリストを受け取る
		List<QuestNodeData_V3> normalQuestNodeDataList = getNormalQuestNodeDataList();
		Debug.Log(normalQuestNodeDataList.Count + " will be show!");

		//表示する数だけノードを生成
		foreach (QuestNodeData_V3 data in normalQuestNodeDataList) {
			// 選択肢ボタン追加
			GameObject node = Instantiate(questNode) as GameObject;
			// SetParent keeps the world transform by default, so local scale and position are
			// reset afterward to sit the node cleanly inside the content.
			node.transform.SetParent (normalScrollRect.content.transform);
			node.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			node.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);

			// Init passes the data to the node, and UpdateScrollView later reads the node's
			// SeriesID.
			node.GetComponent<QuestNode_V3> ().Init(data);
		}

		// Reapplies the current mode so new nodes follow hard mode if it is already on.
		UpdateScrollView();
	}

	/// <summary>
	/// イベントクエストを表示する処理
	/// </summary>
	public void ShowEventQuest()
	{

		//イベントクエストのデータリストを受け取る
		List<QuestNodeData_V3> evenQuestNodeDataList = getEvenQuestNodeDataList();
		Debug.Log(evenQuestNodeDataList.Count + " will be show!");
		
		//表示する数だけノードを生成
		foreach (QuestNodeData_V3 data in evenQuestNodeDataList) {
			// 選択肢ボタン追加
			GameObject node = Instantiate(questNode) as GameObject;
			node.transform.SetParent (eventScrollRect.content.transform);
			node.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			node.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);

			node.GetComponent<QuestNode_V3> ().Init(data);
		}

		UpdateScrollView();
	}

	/// <summary>
	/// ハードモードで空データを表示するかどうかを返す
	/// </summary>
	/// <returns><c>true</c>, if mode was freed, <c>false</c> otherwise.</returns>
	public bool FreeHardMode()
	{
		return freeHardMode;
	}

	/// <summary>
	/// 現在のモードに応じて、アクティブにするシナリオを切り替える
	/// </summary>
	public void UpdateScrollView()
	{
		//回収済みのシナリオを見てアクティブにするかどうかを決める
		switch(currentMode){

			case Mode.Hard:

				//ハードモードなら、ノーマルで1度読んだことがあるシナリオをアクティブにする

				//ノーマルクエストで
				foreach(Transform node in normalScrollRect.content.transform){

					//シナリオ番号を取得
					int seriesID = node.GetComponent<QuestNode_V3>().SeriesID;
					
					//現在の回収済み段階を取得
					int clearState = ScenarioContent_V3.getSeriesClearState( seriesID);

					// A series counts only when its clear state is at least 2; for example, a
					// state of 1 disables the node. This branch only disables nodes and never
					// re-enables them.
					int clearStateNormalOnce = 2;

					//十分でなければフラッグを折る
					if(clearState < clearStateNormalOnce)
					{
						node.GetComponent<Animator>().enabled = false;
						node.GetComponent<QuestNode_V3>().SetActive(false);
					}
				}
			
				//イベントクエストで
				foreach(Transform node in eventScrollRect.content.transform){
					//シナリオ番号を取得
					int seriesID = node.GetComponent<QuestNode_V3>().SeriesID;
					
					//現在の回収済み段階を取得
					int clearState = ScenarioContent_V3.getSeriesClearState( seriesID);

					int clearStateNormalOnce = 2;


					//十分でなければフラッグを折る
					if(clearState < clearStateNormalOnce)
					{
						node.GetComponent<Animator>().enabled = false;
						node.GetComponent<QuestNode_V3>().SetActive(false);
					}
				}
			break;


		// Re-enables every node in both lists, which undoes what hard mode disabled.
		case Mode.Normal:

				//ノーマルモードならすべてアクティブにする

				//ノーマル
				foreach(Transform node in normalScrollRect.content.transform){
					node.GetComponent<QuestNode_V3>().SetActive(true);
					node.GetComponent<Animator>().enabled = true;
				}

				//イベント
				foreach(Transform node in eventScrollRect.content.transform){
					node.GetComponent<QuestNode_V3>().SetActive(true);
					node.GetComponent<Animator>().enabled = true;
				}
			break;
			
		}
	}

	/// <summary>
	/// 通常クエストを表示するためのデータリストを取得する関数
	/// </summary>
	/// <returns>The normal quest node data list.</returns>
	private List<QuestNodeData_V3> getNormalQuestNodeDataList()
	{
		//表示するノードの情報格納用変数
		List<QuestNodeData_V3> questNodeDatas = new List<QuestNodeData_V3>();


		//シリーズが続いたか
		int continueSeriesID = 0;

		// Holds the map ids of every added node across all series, not only the current one.
		List<int> continueMapIdList = new List<int>();

		List<ScenarioInfoBaseParam_V3> scenarioInfoList = ScenarioData_V3.MasterScenarioInfoList;
		//通常・ミニシナリオであった場合表示する
		foreach (ScenarioInfoBaseParam_V3 d in scenarioInfoList) {

			// 通常クエストだったとき
			QuestNodeData_V3 data = new QuestNodeData_V3 ();
			if (d.type <= 2){

				// Only consecutive rows are compared. For rows (series 1, map 10), (1, 10), (2,
				// 10), (3, 11), the first is added and the second is skipped as the same series.
				// The third is skipped because map 10 is already listed, and the fourth is added.
				if (continueSeriesID != d.series) {

					//同じシリーズで同じmap_idのものがあれば弾く
					if (continueMapIdList.Contains((int)d.map_id)) {
						// Skipping here leaves continueSeriesID unchanged, so the next row of this
						// skipped series is tested again.
						continue;
					}

					continueMapIdList.Add((int)d.map_id);//map_idを加える


					data.SerieId = d.series;
					data.MapId = d.map_id;
					data.Type = d.type;
					data.ClearState = ScenarioContent_V3.getSeriesClearState (data.SerieId);



					questNodeDatas.Add (data);
					continueSeriesID = d.series;

				}

			}
			// イベントクエストはカット 特にやることなし
		}

		return questNodeDatas;
	}

	/// <summary>
	/// イベントクエストを表示するためのデータリストを取得する関数
	/// </summary>
	/// <returns>The even quest node data list.</returns>
	private List<QuestNodeData_V3> getEvenQuestNodeDataList()
	{
		//表示するノードの情報格納用変数
		List<QuestNodeData_V3> questNodeDatas = new List<QuestNodeData_V3>();


		//シリーズが続いたか
		int continueSeriesID = 0;


		List<ScenarioInfoBaseParam_V3> scenarioInfoList = ScenarioData_V3.MasterScenarioInfoList;
		foreach (ScenarioInfoBaseParam_V3 d in scenarioInfoList) {

			QuestNodeData_V3 data = new QuestNodeData_V3 ();
			// Event rows collapse only runs of the same series and apply no map_id filter.
			if (d.type >= 3) {
				if (continueSeriesID != d.series) {
			
					data.SerieId = d.series;
					data.MapId = d.map_id;
					data.Type = d.type;
					data.ClearState = ScenarioContent_V3.getSeriesClearState (data.SerieId);

					questNodeDatas.Add (data);
					continueSeriesID = d.series;
				}
			}
		}
		return questNodeDatas;
	}
	
	/// <summary>
	/// 通常クエストのノード、イベントクエストのノードのリストを初期化する
	/// </summary>
	private void clearScrollView()
	{
		//通常クエストの中身をクリア
		foreach (Transform node in normalScrollRect.content.transform) {
			// Every child of both contents is destroyed, including nodes built by earlier Init
			// calls.
			Destroy(node.gameObject);
		}
		//イベントクエストの中身をクリア
		foreach (Transform node in eventScrollRect.content.transform) {
			Destroy (node.gameObject);
		}
	}
}
