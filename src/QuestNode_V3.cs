/*
 * Shows one quest banner in the quest select list. Init loads the banner and title textures for
 * the map id and sets the star icons from the clear state. It also binds the pointer button to the
 * normal or event scroll view, depending on which one the node sits under. SetActive tints the
 * node and gates clicks. OnClick records the mode, series and map in ScenarioData_V3, advances the
 * tutorial from scenario to map selection, and loads the area select scene through
 * ConnectCanvas_V3.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestNode_V3 : MonoBehaviour
{
	private QuestSelectScrollView_V3 parentScroll;

	[SerializeField]
	private PointerUpButton_V3 pointerUpButton;

	[SerializeField]
	private RawImage banner;

	[SerializeField]
	private RawImage bannerText;

	// 星アイコン
	[SerializeField]
	private Image[] star;

	//シリーズ
	public int SeriesID;
	//戦場ID
	public int MapID;

	// クリックして遷移できるか
	private bool canClick = true;


	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="data"></param>
	public void Init(QuestNodeData_V3 data)
	{
		canClick = true;
		SeriesID = data.SerieId;
		MapID    = data.MapId;
		banner.texture = getLocationSprite(data.MapId);
		bannerText.texture = getLocationTextSprite(data.MapId);

		// ClearState 0 hides every star, 1 shows only the first, and any other value shows the
		// first two. In the last two cases, stars past index 1 are left untouched.
		if (data.ClearState == 0) {
			foreach (Image obj in star) {
				obj.gameObject.SetActive (false);
			
			}
		} else if (data.ClearState == 1) {
			star [0].gameObject.SetActive (true);
			star [1].gameObject.SetActive (false);
		
		} else {
			star [0].gameObject.SetActive (true);
			star [1].gameObject.SetActive (true);
		}


		//生成されたノードが通常か応用か調べる
		ScrollRect scroll = null;
		// Nodes created inside the normal scroll view attach to it and the rest to the event scroll
		// view, so a drag on the button scrolls the matching list.
		GameObject normalScrollView = GameObject.Find("Canvas/QuestSelect/QuestSelectPanel/QuestSelectScrollView/ScrollViewMask/NormalScrollView");
		if (transform.IsChildOf(normalScrollView.transform))
		{
			scroll = normalScrollView.GetComponent<ScrollRect>();
		}
		else
		{
			scroll = GameObject
				.Find("Canvas/QuestSelect/QuestSelectPanel/QuestSelectScrollView/ScrollViewMask/EventScrollView")
				.GetComponent<ScrollRect>();
		}
		pointerUpButton.Init(scroll);
		// parentScroll is set only here, so Init must run before OnClick reads currentMode from
		// it.
		parentScroll = GetComponentInParent<QuestSelectScrollView_V3>();
	}

	/// <summary>
	/// アクティブ状態
	/// </summary>
	/// <param name="active"></param>
	public void SetActive(bool active)
	{
		// アクティブ状態→アクティブ色、そのほか→グレー
		if (active)
		{
			banner.color = Color.white;
			bannerText.color = Color.white;
			foreach (Image obj in star)
			{
				obj.color = Color.white;
			}
		}
		else
		{
			banner.color = Color.gray;
			bannerText.color = Color.gray;
			foreach (Image obj in star)
			{
				obj.color = Color.gray;
			}
		}
		// Clicks are allowed only while the node is active; inactive nodes are tinted gray.
		canClick = active;
	}

	/// <summary>
	/// 戦場背景を セットする
	/// </summary>
	/// <returns></returns>
	private Texture getLocationSprite(int mapId)
	{
		// The map id is zero-padded to two digits, so map 3 loads area_image_03.png; ids of 100 or
		// more keep all their digits.
		string id = string.Format("{0:D2}", mapId);
		string path = GameResourcesRoot.V3_PATH + "area/select/area_image_" + id + ".png";
		return IResTextureManager.getTexture (path);
	}

	/// <summary>
	/// 戦場タイトルを セットする
	/// </summary>
	/// <returns></returns>
	private Texture getLocationTextSprite(int mapId)
	{
		string id = string.Format("{0:D2}", mapId);
		string path = GameResourcesRoot.V3_PATH + "area/title/area_title_" + id + ".png";
		return IResTextureManager.getTexture (path);
	}

	/// <summary>
	/// クリック後のメソッド
	/// </summary>
	public void OnClick()
	{
		if (canClick)
		{
			// シーン遷移
			SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
			// The selection is stored in static ScenarioData_V3 fields before the scene load so
			// the next scene can read it.
			ScenarioData_V3.selectedMode = (int)parentScroll.currentMode;
			ScenarioData_V3.selectedSeriesID = SeriesID;
			ScenarioData_V3.selectedMapID = MapID;
			if (TutorialProcessController_V3.INSTANCE != null && TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.SCENARIO_SELECT) 
			{
				TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.MAP_SELECT;
			}
			ConnectCanvas_V3.Instance.StartConnection(delegate(){ Application.LoadLevel("AreaSelectScene_V3"); });;

		}
	}
}
