/*
 * Runs a two-tab screen, step-up and arousal, and sequences the network requests behind an ace
 * unit or ace character step-up. Work is queued on NetworkManager_V3's thread list and started
 * with StartConnet. Update polls that list, treats an empty list as the queued batch having
 * finished, and acts on whichever flags are set. A step-up runs in this order: the request batch,
 * the step-up animation once the list empties, a two-second delay after the batch's callback, a
 * reload of ticket, player list and save data, and finally a panel re-init with the connecting
 * indicators hidden. The selected tab is kept in a static field, so it outlives this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using static PrilaLio.GameConnectProt;

public class StepUpSceneManager_V3 : MonoBehaviour {
	
	public enum StepUpTabType {
		StepUp,
		Arousal
	}
	
	public enum StepUpType {
		Unit,
		Character,
		NONE
	}
	
	/// <summary>
	/// Static, so the last chosen tab survives leaving and reloading the scene; Update reapplies it
	/// by calling the matching tab handler.
	/// </summary>
	private static StepUpTabType currentTabType = StepUpTabType.StepUp;
	
	public static StepUpTabType CurrentTabType {
		get {
			return currentTabType;
		}
		set {
			currentTabType = value;
		}
	}
	
	[SerializeField]
	private GameObject animation;
	
	[SerializeField]
	private SceneMoveManager_V3 sceneMoveManager;
	
	[SerializeField]
	private StepUpPanel_V3 stepUpPanel;
	
	[SerializeField]
	private GameObject arousalView;
	
	[SerializeField]
	private GameObject stepUpView;
	
	[SerializeField]
	private GameObject stepUpStatusPopup;
	
	[SerializeField]
	private StepUpAnimationManager_V3 stepupAnimationManager;
	
	[SerializeField]
	private Image[] tabImages;
	
	[SerializeField]
	private ArousalSceneManager_V3 arousal;
	
	[SerializeField]
	private StepUpPanel_V3 stepup;
	
	/// <summary>
	/// Set by AceUnitStepUp and AceCharacterStepUp; when the thread list next empties, Update
	/// starts the step-up animation with _confirmData and clears this flag.
	/// </summary>
	private bool stepupConnectFlag;

	/// <summary>
	/// Set in Start and by ReSetFlg; when the thread list empties, Update re-initialises
	/// stepUpPanel and hides the connecting indicators.
	/// </summary>
	private bool connectFlag;

	/// <summary>
	/// Raised by DelayFlag two seconds after the step-up batch's callback; Update then queues the
	/// reload batch once and clears it.
	/// </summary>
	private bool afterStepupFlag;
	
	/// <summary>
	/// Set by the step-up batch's final callback; Update turns it into a single DelayFlag coroutine
	/// and clears it.
	/// </summary>
	private bool delayFlag;

	/// <summary>
	/// Confirm data of the latest step-up call, kept so Update can hand it to the animation after
	/// the batch completes.
	/// </summary>
	private StepUpConfirmData_V3 _confirmData;

	/// <summary>
	/// While true, Update re-activates every connecting indicator each frame; only the connectFlag
	/// branch in Update clears it.
	/// </summary>
	private bool isConnectingFlag;
	/// <summary>
	/// Indicators shown during network work: the Camera, ConnectAnime and TouchControlPanel
	/// children of CanvasPanel, filled in Start.
	/// </summary>
	private GameObject[] connectingAnimObjs = new GameObject[3];
	
	void Start()
	{
		// Only a ticket request is queued here; connectFlag makes Update initialise the panel
		// again once it finishes.
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE));
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet ();

		connectFlag = true;
		isConnectingFlag = true;

		stepUpPanel.Init();

		// CanvasPanel and all three children must exist, since FindChild yields null for a missing
		// child and the .gameObject access then throws.
		connectingAnimObjs [0] = GameObject.Find ("CanvasPanel").transform.FindChild ("Camera").gameObject;
		connectingAnimObjs [1] = GameObject.Find ("CanvasPanel").transform.FindChild ("ConnectAnime").gameObject;
		connectingAnimObjs [2] = GameObject.Find ("CanvasPanel").transform.FindChild ("TouchControlPanel").gameObject;
	}
	
	void Update() {
		// An empty thread list is taken to mean the step-up batch has finished; the animation
		// receives the data saved by the step-up call.
		if (SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Count == 0 && stepupConnectFlag) {
			animation.SetActive (true);
			stepupAnimationManager.Init (_confirmData);
			stepupConnectFlag = false;
		}

		// Except in the frame that completes a connectFlag batch, the else branch runs every frame
		// and calls the handler for the stored tab. Those handlers return at once when their view
		// is already active, so this acts only when the visible view and currentTabType disagree,
		// such as in the first frames after the scene loads.
		if (SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Count == 0 && connectFlag) {
			stepUpPanel.Init();
			connectFlag = false;
			isConnectingFlag = false;

			for (int i = 0; i < connectingAnimObjs.Length; i++) {
				connectingAnimObjs [i].SetActive (false);
			}
		} else {
			if (currentTabType == StepUpTabType.Arousal) {
				OnClickArousalButton();
			} else {
				OnClickSetUpButton();
			}
		}


		// Handing the flag to a coroutine here produces the two-second pause before data is
		// reloaded.
		if (delayFlag) {
			delayFlag = false;
			StartCoroutine(DelayFlag());
		}

		// Reload after a step-up: a fresh ticket, the player list and the save data, then ReSetFlg
		// raises connectFlag so the panel is rebuilt from the new data and the indicators are
		// hidden.
		if (afterStepupFlag) {
			afterStepupFlag = false;

			SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE));
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createLoadPlayerListThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createLoadSaveDataThread());
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createCallBackThread(new NetworkManager_V3.succeeCallback(ReSetFlg)));
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet ();
		}

		// The step-up methods set this flag, so the indicators stay up through the animation, the
		// delay and the reload until the connectFlag branch clears it.
		if (isConnectingFlag) {
			for(int i = 0; i < connectingAnimObjs.Length; i++){
				connectingAnimObjs [i].SetActive (true);
			}
		}
	}

	/// <summary>
	/// Queues, in order, a ticket, the unit step-up request (which reads the ticket ID), the item
	/// list and a callback to AfterStepupConnect, then starts the connection. The flags set
	/// afterwards drive the animation and the follow-up reload from Update.
	/// </summary>
	public void AceUnitStepUp(StepUpConfirmData_V3 confirmData) {
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE));
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add (createAceUnitStepUpThread (confirmData, NetworkSetting.IS_DUMMY_CONNECT_TITLE));
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add (SingletonMonoBehaviour<NetworkManager_V3>.Instance.createV3LoadItemListThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createCallBackThread(new NetworkManager_V3.succeeCallback(AfterStepupConnect)));

		SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet ();
		_confirmData = confirmData;
		stepupConnectFlag = true;
		isConnectingFlag = true;
	}

	void AfterStepupConnect()
	{
		delayFlag = true;
	}

	void ReSetFlg()
	{
		connectFlag = true;
	}
	
	/// <summary>
	/// Coroutine started by Update; waits two seconds of scaled time before raising
	/// afterStepupFlag.
	/// </summary>
	IEnumerator DelayFlag()
	{
		yield return new WaitForSeconds(2.0f);
		afterStepupFlag = true;
	}

	/// <summary>
	/// Same batch and flags as AceUnitStepUp, but with the character step-up request.
	/// </summary>
	public void AceCharacterStepUp(StepUpConfirmData_V3 confirmData) {
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE));
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add (createAceCharacterStepUpThread (confirmData, NetworkSetting.IS_DUMMY_CONNECT_TITLE));
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add (SingletonMonoBehaviour<NetworkManager_V3>.Instance.createV3LoadItemListThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createCallBackThread(new NetworkManager_V3.succeeCallback(AfterStepupConnect)));
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet ();
		_confirmData = confirmData;
		stepupConnectFlag = true;
		isConnectingFlag = true;
	}

	/// <summary>
	/// Returns a NetworkThreadObject whose builder delegate assembles the unit step-up request when
	/// it runs, with success and error handlers created by NetworkManager_V3; the builder also
	/// writes a multi-line debug log of the fields it sends.
	/// </summary>
	public NetworkThreadObject createAceUnitStepUpThread(StepUpConfirmData_V3 confirmData, bool dummy = true) {
		return new NetworkThreadObject (delegate() {
			v3_strengthen_unit_ace_Q qData = new v3_strengthen_unit_ace_Q();
			qData.user_id = LocalSaveData.getUserID();
			qData.ticket_id = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID();
			// Material count and material list both come from StepUpContent_V3 and are derived
			// from the same confirm data.
			qData.material_num = StepUpContent_V3.GetCoreTypeCount(confirmData);

			qData.ace_material_list = StepUpContent_V3.GetMaterialDataList (confirmData).ToArray();
			qData.capital = confirmData.ConfirmNeedCpital;

			List<v3_unit_save_data_ace> unitSaveDataList = new List<v3_unit_save_data_ace>();

			// The request carries exactly one unit, the one being strengthened, wrapped in a
			// one-element array.
			unitSaveDataList.Add(confirmData.UnitSaveData);
			qData.unit_data = unitSaveDataList.ToArray();
			// Copies the first three weapon IDs from AceMSObject for this unit into the outgoing
			// save data; default_weapon_appli_item_ids must hold at least three entries.
			AceMSObject ams = AceMSObject.createObject (qData.unit_data[0].user_item_id);
			for (int i = 0; i < 3; i++) {
				qData.unit_data[0].default_weapon_appli_item_ids[i] = ams.getWeaponID(i);
			}
			string str = string.Empty;
			str += "user_id:"+ qData.user_id+"\n";
			str += "ticket_id:"+ qData.ticket_id+"\n";
			
			str += "material_num:"+ qData.material_num+"\n";
			foreach(var mData in qData.ace_material_list) {
				str += "ace_material_list user_item_id:"+ mData.user_item_id + "\n";
				str += "ID;"+ mData.appli_item_id + "\n";
				str += "ace_material_list num:"+ mData.num + "\n";
			}
			str += "capital:"+ qData.capital+"\n";
			
			foreach(var uData in qData.unit_data)
			{
				str += "unit_data user_item_id;:"+uData.user_item_id+"\n";
				str += "unit_data unit_id;:"+uData.unit_id+"\n";
				str += "unit_data unit_level;:"+uData.unit_level+"\n";
				str += "unit_data unit_use_core;:"+uData.unit_use_core+"\n";				
				str += "unit_data add_hp;:"+uData.add_hp+"\n";
				str += "unit_data add_short_power;:"+uData.add_short_power+"\n";
				str += "unit_data add_middle_power;:"+uData.add_middle_power+"\n";
				str += "unit_data add_long_power;:"+uData.add_long_power+"\n";
				str += "unit_data add_defense;:"+uData.add_defense+"\n";
				str += "unit_data add_hit_score;:"+uData.add_hit_score+"\n";
				str += "unit_data add_response;:"+uData.add_response+"\n";
				str += "unit_data add_speed;:"+uData.add_speed+"\n";
				str += "unit_data default_weapon_num;:"+uData.default_weapon_num+"\n";
				str += "unit_data default_weapon_appli_item_ids:"+uData.default_weapon_appli_item_ids+"\n";
				str += "unit_data level_cap;:"+uData.level_cap+"\n";
				str += "unit_data new_flag;:"+uData.new_flag+"\n";
				str += "unit_data lock_flag;:"+uData.lock_flag+"\n";
				str += "unit_data status:"+uData.status+"\n";
				// Logs as many weapon IDs as default_weapon_num gives.
				for(int i = 0; i < uData.default_weapon_num; i++){
					str += "IDS["+i+"]:"+uData.default_weapon_appli_item_ids[i];
				}
			}
			Debug.Log("強化ログ：createAceUnitStepUpThread \n"+ str);
			return qData;
		}, SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		                                                                        {	
			// A null response only logs and returns.
			if (r == null)
			{
				Debug.Log("createAceUnitStepUpThread : null");
				return;
			}
			v3_strengthen_unit_ace_R receiveData = (v3_strengthen_unit_ace_R)r;
			Debug.Log("Step Up Done Baby!!!!!");
			return;
		}),
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(delegate() {
			return;
		})
		, dummy);
	}

	/// <summary>
	/// Builds the character step-up request the same way as the unit one, with the character save
	/// data as the single entry and no weapon ID step.
	/// </summary>
	public NetworkThreadObject createAceCharacterStepUpThread(StepUpConfirmData_V3 confirmData, bool dummy = true) {
		return new NetworkThreadObject (delegate() {
			v3_strengthen_character_ace_Q qData = new v3_strengthen_character_ace_Q();
			qData.user_id = LocalSaveData.getUserID();
			qData.ticket_id = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID();
			qData.material_num = StepUpContent_V3.GetCoreTypeCount(confirmData);

			qData.ace_material_list = StepUpContent_V3.GetMaterialDataList (confirmData).ToArray();
			qData.capital = confirmData.ConfirmNeedCpital;
			
			List<v3_character_save_data_ace> characterSaveDataList = new List<v3_character_save_data_ace>();
			
			characterSaveDataList.Add(confirmData.CharacterSaveData);
			qData.character_data = characterSaveDataList.ToArray();
			
			string str = string.Empty;
			str += "user_id:"+ qData.user_id+"\n";
			str += "ticket_id:"+ qData.ticket_id+"\n";
			
			str += "material_num:"+ qData.material_num+"\n";
			foreach(var mData in qData.ace_material_list) {
				str += "ace_material_list user_item_id:"+ mData.user_item_id + "\n";
				str += "ace_material_list num:"+ mData.num + "\n";
			}
			str += "capital:"+ qData.capital+"\n";
			
			foreach(var uData in qData.character_data)
			{
				str += "unit_data user_item_id;:"+uData.user_item_id+"\n";
				str += "unit_data unit_id;:"+uData.character_id+"\n";
				str += "unit_data unit_level;:"+uData.character_level+"\n";
				str += "unit_data unit_use_core;:"+uData.character_use_core+"\n";				
				str += "unit_data add_short_power;:"+uData.add_short_power+"\n";
				str += "unit_data add_middle_power;:"+uData.add_middle_power+"\n";
				str += "unit_data add_long_power;:"+uData.add_long_power+"\n";
				str += "unit_data add_defense;:"+uData.add_defense+"\n";
				str += "unit_data add_response;:"+uData.add_response+"\n";
				str += "unit_data level_cap;:"+uData.level_cap+"\n";
				str += "unit_data new_flag;:"+uData.new_flag+"\n";
				str += "unit_data lock_flag;:"+uData.lock_flag+"\n";
				str += "unit_data status:"+uData.status+"\n";
			}
			Debug.Log("強化ログ：createAceUnitStepUpThread \n"+ str);
			return qData;
		}, SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{	
			if (r == null)
			{
				Debug.Log("createMasterVersionThread : null");
				return;
			}
			v3_strengthen_character_ace_R receiveData = (v3_strengthen_character_ace_R)r;
			return;
		}),
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(delegate() {
			return;
		})
		, dummy);
	}

	/// <summary>
	/// Goes to the stepup field, a serialized reference separate from stepUpPanel.
	/// </summary>
	public void ResetInformation()
	{
		stepup.ResetInformation();
	}

	/// <summary>
	/// Loads the named scene only from ConnectCanvas_V3's StartConnection callback, so the scene
	/// change waits for that step.
	/// </summary>
	public void MoveSceneTo(string name)
	{
		SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.StartConnection(delegate() {
			Application.LoadLevel(name);
		});
	}
	
	/// <summary>
	/// The active-view check makes repeated calls, including the per-frame ones from Update, do
	/// nothing while the step-up view is shown; the sound plays only on an actual switch.
	/// </summary>
	public void OnClickSetUpButton()
	{
		if (stepUpView.activeSelf)
			return;

		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_SE);

		// The view swap, tab state and tab colours change only inside the arousal reset callback;
		// tabImages needs at least two entries, index 0 for step-up and 1 for arousal, with the
		// selected tab at full white and the other at half grey.
		arousal.ResetScene (delegate() {
			stepUpView.gameObject.SetActive(true);
			arousalView.gameObject.SetActive(false);

			currentTabType = StepUpTabType.StepUp;

			tabImages[0].color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			tabImages[1].color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
		});
	}
	
	/// <summary>
	/// Mirrors OnClickSetUpButton: the step-up panel is reset first, then the arousal view is shown
	/// and its tab highlighted.
	/// </summary>
	public void OnClickArousalButton()
	{
		if (arousalView.activeSelf)
			return;

		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_SE);

		stepup.ResetScene(delegate() {
			stepUpView.gameObject.SetActive(false);
			arousalView.gameObject.SetActive(true);
			currentTabType = StepUpTabType.Arousal;
			tabImages[1].color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			tabImages[0].color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
		});
	}
}
