/*
 * One node on the area-select map for a single scenario. SetNode must run first: it looks up the
 * node's save data, works out its State from the free flag, end time and predecessors, then fills
 * in the labels, banner, stars and mode icons. Apear then either spawns arrow panels toward the
 * scenarios this one unlocks or destroys the node. OnClick stores the selection in the static
 * GlobalDatas_V3 and ScenarioData_V3 fields and loads the quest information scene. It also
 * advances the tutorial and blocks entry when the max EN is too low.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class AreaNode_V3 : MonoBehaviour {
	
	/// <summary>
	/// The first four values line up with scenarioFreeFlag when it is cast: 0 Close, 1 Capturing, 2
	/// Clear, 3 EndTime.
	/// </summary>
	public enum State{
		Close,
		Capturing,
		Clear,
		EndTime,
	}
	
	[SerializeField]
	Text title;
	
	[SerializeField]
	Text EN;
	
	[SerializeField]
	RawImage bannerRawImage;
	
	[SerializeField]
	GameObject onSelect;
	
	[SerializeField]
	GameObject normalStar;
	
	[SerializeField]
	GameObject hardStar;
	
	[SerializeField]
	GameObject arrowPanel;
	
	[SerializeField]
	float ArrowPanelHeightOffset;
	
	[SerializeField]
	float ArrowHeight = 49.0f;

	[SerializeField]
	PointerUpButton_V3 pointerUpButton;

	[SerializeField]
	Image iconSingle;

	[SerializeField]
	Sprite spriteSingleDisable;
	
	[SerializeField]
	Image iconMulti;
	
	[SerializeField]
	Sprite spriteMultiDisable;
	
	ScenarioInfoBaseParam_V3 infoBaseParam;
	ScenarioSaveData_V3 scenarioSaveData;

	/// <summary>
	/// Copied from info.en in SetNode and compared, truncated to int, against the user's max EN in
	/// OnClick.
	/// </summary>
	float needEN;
	
	[SerializeField]
	GameObject dialogPopup;
	
	[SerializeField]
	GameObject dialogParent;

	public State state;

	/// <summary>
	/// Both IDs come from the shared static selection, so every node reports the same series and
	/// map.
	/// </summary>
	public int SeriesID {
		get {
			return ScenarioData_V3.selectedSeriesID;
		}
	}

	public int MapID {
		get {
			return ScenarioData_V3.selectedMapID;
		}
	}

	void Start() {
        // Found by name at start-up, so it replaces whatever was assigned in the inspector.
        dialogParent = GameObject.Find("UICanvas").transform.FindChild("DialogPopupParent").gameObject;

        // If no icon was assigned, the children named "Solo" and "Multi" are used instead.
        if (iconSingle == null) {
			iconSingle = this.transform.FindChild ("Solo").gameObject.GetComponent<Image> ();
		}
		
		if (iconMulti == null) {
			iconMulti = this.transform.FindChild ("Multi").gameObject.GetComponent<Image> ();
		}
	}


	public ScenarioSaveData_V3 GetSaveData() {
		return scenarioSaveData;
	}
	
	public State GetState(){
		return state;
	}
	
	/// <summary>
	/// Gets the index.
	/// シナリオリストのindex
	/// </summary>
	/// <value>The index.</value>
	public int Index { get { return _index;} }
	private int _index;

	public void OnClick() {
		// Close nodes also have their Button disabled in SetNode, so this only guards direct
		// calls.
		if (state == State.Close){
			return;
		}

		GlobalDatas_V3.LastSelectSeries = SeriesID;
		GlobalDatas_V3.LastSelectMap = MapID;
		GlobalDatas_V3.LastSelectIndex = Index;
		
		SoundManager_V3.Instance.PlaySE(SoundManager_V3.Instance.Confirm_SE);

		// A tutorial process of 800 or more skips group editing and goes straight to command
		// selection.
		if (TutorialProcessController_V3.INSTANCE != null && TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.MAP_SELECT) {
			if(GlobalDatas_V3.m_userdata.m_tutorialProcess >= 800){
				TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.COMMAND_SELECT;
			}else{
				TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.GROUP_EDIT_SELECT;
			}
		}
		
		// Not enough max EN shows a popup and stops here, so the selection below is not stored and
		// no scene loads.
		if (GlobalDatas.m_userdata.m_maxEN < (int)needEN){
			CreateShortOfENPopup();
			return;
		}

        // These must be set before the scene change so the quest information scene can read them.
        ScenarioData_V3.selectedInfo = infoBaseParam;
        ScenarioData_V3.selectedSaveData = scenarioSaveData;

        ConnectDoor_V3.CallBack func = () => { Application.LoadLevel("QuestInformationScene_V3"); };
        ConnectCanvas_V3.Instance.StartConnection(func);
	}
	
	void CreateShortOfENPopup() {
		dialogParent.SetActive(true);
		
		var popup = Instantiate(dialogPopup);
		popup.transform.SetParent(dialogParent.transform);
		popup.transform.localPosition = Vector3.zero;
		popup.transform.localScale = Vector3.one;
		DialogPopup_V3.Callback func = () => { };
		// The callback is empty, so closing the popup only dismisses it.
		popup.GetComponent<DialogPopup_V3>().Init("最大ENが不足しています。", func);
	}
	
	public void SetNode(ScenarioInfoBaseParam_V3 info, int index) {
		
		needEN = info.en;

		scenarioSaveData = getScenarioSaveData (info.id);
		infoBaseParam = info;
		// The first node in the list is never locked by an unset flag: flag 0 becomes Capturing
		// there and stays Close elsewhere.
		if (index == 0) {
			state = (scenarioSaveData.scenarioFreeFlag == 0) ? State.Capturing : (State)scenarioSaveData.scenarioFreeFlag;
		}
		else {
			state = (State)scenarioSaveData.scenarioFreeFlag;
		}
		
		// Runs while state still comes straight from the save flag, before setFinalState can
		// change it.
		CheckClearMode(info.id);
		
		_index = index;
		// Needs infoBaseParam, which is set above, and can turn the state into EndTime or
		// Capturing before the labels are chosen.
		setFinalState();
		
		if (state != State.Close) {
			title.text = info.name;
			EN.text = "EN:" + info.en;
			title.color = Color.green;
			EN.color = Color.green;
		}
		else {
			title.text = "??????????";
			EN.text = "EN:??";
			title.color = Color.gray;
			EN.color = Color.gray;
			// Locked nodes hide their animation child and show masked text.
			this.transform.FindChild("AreaNodeAnimation").gameObject.SetActive(false);
		}
		
		infoBaseParam= info;

		getBannerSprite();
		
		if (state == State.Close) {
			this.gameObject.GetComponent<Button> ().enabled = false;			
		}
		
		// Types 0 and 3 grey out the multiplayer icon and types 1 and 4 the solo icon. Other types
		// leave both icons as they are, as does a missing icon or disable sprite.
		switch (info.type) {
		case 0:
		case 3:
			if (iconMulti != null) {
				if (spriteMultiDisable != null) {
					iconMulti.sprite = spriteMultiDisable;
				}
			}
			break;
		case 1:
		case 4:
			if (iconSingle != null) {
				if (spriteSingleDisable != null) {
					iconSingle.sprite = spriteSingleDisable;
				}
			}
			break;
		default:
			break;
		}

		var scrollView = GameObject.Find ("UICanvas/AreaSelectPanel/AreaSelectScrollView").GetComponent<ScrollRect> ();
		this.pointerUpButton.Init (scrollView);
	}
	
	void CheckClearMode(string area_id){
		var parentId = area_id.Remove(area_id.Length - 1);

        for (int i = 0; i < ScenarioData_V3.ScenarioStateInfoList.Count; i++) {
			// Stars are only considered if at least one scenario in the save list has flag 2. The
			// star shown then depends on the selected mode (1 normal, 2 hard) and on this node
			// being Clear.
			if (ScenarioData_V3.ScenarioStateInfoList[i].scenarioFreeFlag != 2){
				continue;
			}
				
			if (ScenarioData_V3.selectedMode == 1 && state == State.Clear){
				normalStar.SetActive(true);
			}
			else if(ScenarioData_V3.selectedMode == 2 && state == State.Clear){
				hardStar.SetActive(true);
			}
		}
	}	
	/// <summary>
	/// Apear this instance and it's arrow.
	/// ノードのアローを出現させる
	/// </summary>
	public void Apear(){
		// Nodes that cannot appear are removed from the map entirely rather than hidden.
		if (canAppear ()) {
			setArrow ();
			
			string nextMission = "";
			var nextScenarios = getNextScenarioList ();
			foreach (var nextScenario in nextScenarios) {
				nextMission += " Next :" + nextScenario.id;
			}
			
			string lastMission = "";
			var lastScenarios = getLastScenarioSaveDataList (infoBaseParam);
			foreach (var lastScenario in lastScenarios) {
				lastMission += " Last :" + lastScenario.id;
			}

			var log = infoBaseParam.id + " シナリオ: " + infoBaseParam.name + nextMission + lastMission + " Free flag: " + getScenarioSaveData (infoBaseParam.id).scenarioFreeFlag;
		} else {
			Destroy (this.gameObject);
		}
	}

	/// <summary>
	/// Determines whether this instance can appear.
	/// ノードのアピアするかどうかを判定する
	/// </summary>
	/// <returns><c>true</c> if this instance can appear; otherwise, <c>false</c>.</returns>
	public bool canAppear(){
		// For Capturing or Clear, the node appears when it has no predecessors or when at least
		// one predecessor has not ended. A Close node appears only if a sibling node holding a
		// predecessor's save data is open and not ended.
		if (state == State.EndTime) {
			return false;
		}
		
		if (state == State.Capturing || state == State.Clear) {
			var lastScenario = AreaSelectSceneContent_V3.getLastScenarioList (infoBaseParam);
			
			if (lastScenario.Count == 0) {
				return true;
			}
			
			for (int i = 0;i < lastScenario.Count; i++) {
				if (!AreaSelectSceneContent_V3.IsEndTime (lastScenario[i])) {
					return true;	
				}
			}			
		}
		else {
			var scenarioSaveDataList = getLastScenarioSaveDataList(infoBaseParam);
			var parentInfo = AreaSelectSceneContent_V3.getLastScenarioList(infoBaseParam);
			for (int i = 0;i < scenarioSaveDataList.Count; i++) {
				foreach (Transform child in this.transform.parent) {
					// The arrow container sits among the sibling nodes but has no AreaNode_V3, so
					// it is skipped.
					if (child.name == "ShowArrowPanel") {
						continue;
					}
					
					if (child.GetComponent<AreaNode_V3>().GetSaveData().id == scenarioSaveDataList[i].id) {
						if (child.GetComponent<AreaNode_V3>().GetState() != State.Close && child.GetComponent<AreaNode_V3>().GetState() != State.EndTime) { 
							return true;
						}								
					}
				}
			}			
		}
		return false;
	}

	void setFinalState() {
		// An ended scenario always becomes EndTime, whatever its save flag says.
		if (AreaSelectSceneContent_V3.IsEndTime (infoBaseParam)) {
			state = State.EndTime;
			return;	
		}
		
		
		if (state == State.Capturing || state == State.Clear) {
			//次の条件を満たすかどうか fleeflagの事
			return;
		}
		
		// A Close node opens as Capturing once any predecessor is cleared (flag 2) and that
		// predecessor has not ended.
		var last = getLastScenarioSaveDataList (infoBaseParam);
		
		var lastScenario = AreaSelectSceneContent_V3.getLastScenarioList (infoBaseParam);
		
		for (int i = 0;i < lastScenario.Count; i++) {
			if (last[i].scenarioFreeFlag == 2
				&& !AreaSelectSceneContent_V3.IsEndTime (lastScenario[i])
			    ) {
				state = State.Capturing;
				return;
			}
		}
	}
	
	/// <summary>
	/// Successors are the scenarios whose id matches one of this node's two free_scenario ids.
	/// </summary>
	List<ScenarioInfoBaseParam_V3> getNextScenarioList(){
		List<ScenarioInfoBaseParam_V3> result = new List<ScenarioInfoBaseParam_V3> ();
		var free_scenario_id1 = infoBaseParam.free_scenario_id1;
		var free_scenario_id2 = infoBaseParam.free_scenario_id2;
		foreach (var info in ScenarioData_V3.MasterScenarioInfoList) {
			if (info.id == free_scenario_id1 || info.id == free_scenario_id2) {
				result.Add (info);
			}
		}
		return result;
	}

	/// <summary>
	/// Predecessors are the scenarios that list info.id as one of their free_scenario ids, returned
	/// as save data. An entry is null when no save record has that id.
	/// </summary>
	List<ScenarioSaveData_V3> getLastScenarioSaveDataList(ScenarioInfoBaseParam_V3 info){
		List<ScenarioSaveData_V3> result = new List<ScenarioSaveData_V3> ();
		//thisからシナリオのinfoをゲット
		foreach (var masterScenarioInfo in ScenarioData_V3.MasterScenarioInfoList) {
			
			if (info.id == masterScenarioInfo.free_scenario_id1 || info.id == masterScenarioInfo.free_scenario_id2) {
				var scenarioSaveData  = getScenarioSaveData(masterScenarioInfo.id);
				result.Add(scenarioSaveData);
			}
		}
		
		return result;
	}

	void getBannerSprite (){
		var state = this.state == State.Close ? "off" : "on";
		// D4 pads the button type with zeros: button_type 7 with an open node gives
		// "scenario_image_0007_on.png".
		var button_type = string.Format("{0:D4}",infoBaseParam.button_type);
		var path = GameResourcesRoot.V3_PATH + "area/" + "scenario/" + "scenario_image_" + button_type + "_" + state + ".png";
		var tex = IResTextureManager.getTexture (path);
		// If no texture loads, the prefab's banner texture stays.
		if (tex != null) {
			bannerRawImage.texture = tex;
		}
	}
	
	ScenarioSaveData_V3 getScenarioSaveData(string id){
		foreach (var x in ScenarioData_V3.ScenarioStateInfoList) {
			if (id == x.id) {
				return x;
			}
		}
		// Returns null when no save entry matches, and callers use the result without checking.
		return null;
	}
	
	// 矢印回転用の角度を計算する
	float getAim(Vector2 p1, Vector2 p2)
	{
		float baseAngle = 90f;
		
		float dx = (p2.x - p1.x);
		float dy = (p2.y - p1.y);
		
		// Atan2 measures from the +x axis, and the +90 turns that into the arrow's rotation. A
		// target straight to the right (dx 1, dy 0) gives 90, and one straight above gives 180.
		float tan = Mathf.Atan2(dy, dx);
		float rotationZ = tan * Mathf.Rad2Deg;
		rotationZ += baseAngle;
		return rotationZ;
	}
	
	// 中心位置を計算する
	Vector2 getArrowPosition(Vector2 tran1, Vector2 tran2)
	{
		return new Vector2 ((tran1.x + tran2.x)/2.0f, (tran1.y + tran2.y)/2.0f);
	}		
	
	float getDistance(Vector2 vec1, Vector2 vec2){
		var diff = vec1 - vec2;
		float height = 50;
		// From (0,0) to (300,400) this gives 500 minus ArrowPanelHeightOffset.
		return diff.magnitude - ArrowPanelHeightOffset;
	}
	
	//矢印をいくつ使うか
	public void setArrow(){
		var nextScenario = getNextScenarioList ();
		foreach (var info in nextScenario) {
			
			Vector2 finishPosition = new Vector2 ((float)info.coordinate [0],(float)info.coordinate [1]);
			float distance = getDistance(this.transform.localPosition, finishPosition);
			float aim = getAim (this.transform.localPosition, finishPosition);
			// The result is the arrow count, with a minimum of one. A distance of 980 with
			// ArrowHeight 49 gives 20 - 10 = 10 arrows, and a distance of 400 gives 8 - 10 = -2,
			// which becomes 1.
			int num = (int)Mathf.Abs (distance / ArrowHeight) - 10;
			if (num <= 0) {
				num = 1;
			}
			var pos = getArrowPosition (this.transform.localPosition, finishPosition);
			var arrowPanelClone = Instantiate(arrowPanel);
			arrowPanelClone.transform.SetParent (this.transform.parent);
			arrowPanelClone.transform.localScale = new Vector3 (1.0f,1.0f,1.0f);
			arrowPanelClone.name = infoBaseParam.id + "'s Arrow";
			arrowPanelClone.GetComponent<AreaArrowPanel_V3> ().Init (pos, num, aim);
			// Init places the panel while it is a sibling of the node. SetParent keeps world
			// position by default, so moving it into ShowArrowPanel afterwards keeps that
			// placement.
			arrowPanelClone.transform.SetParent(this.transform.parent.FindChild("ShowArrowPanel"));
			// Arrows still exist for locked nodes and ended targets but start inactive.
			if (state == State.Close || AreaSelectSceneContent_V3.IsEndTime(info)) {
				arrowPanelClone.SetActive(false);
			}
			else {
				arrowPanelClone.SetActive(true);
			}
		}
	}
	
}
