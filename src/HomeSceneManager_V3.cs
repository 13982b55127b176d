/*
 * Drives the home screen: Start loads local saves, sets the junk button state, queues a long chain
 * of requests on the shared NetworkManager_V3 list and starts it. Update polls two flags raised by
 * callback entries in that queue. tutorialFlg spawns the tutorial prefab when the user's tutorial
 * flag is 0. connectFlg, raised by the last entry, fills the header, buttons, information text,
 * leader panel, ace images and task markers once the list is empty. The three request builders
 * here store their results in HomeSceneData_V3, the global user data or load_task_list_temp, where
 * Update reads them.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

public class HomeSceneManager_V3 : MonoBehaviour {

	[SerializeField]
	private SceneMoveManager_V3 sceneMoveManager;
	[SerializeField]
	private Transform homeScenePanel;
	[SerializeField]
	private HomeHeaderPanel_V3 homeHeaderPanel;
	[SerializeField]
	private HomeButtonPanel_V3 homeButtonPanel;
	[SerializeField]
	private InformationPanel_V3 informationPanel;
	[SerializeField]
	private GameObject tutorialPrefab;
	[SerializeField]
	private HomeLeaderPanelController_V3 aceGroupController;
	[SerializeField]
	private List<GameObject> groupObj;
	[SerializeField]
	private List<RawImage> aceUnitsImage;
	[SerializeField]
	private List<RawImage> aceCharasImage;
	[SerializeField]
	private GameObject cardUnitImage, cardCharaImage;
	[SerializeField]
	private bool connectFlg;
	int offsetNumber;
	/// <summary>
	/// Not changed anywhere in this class, so Start takes the open branch.
	/// </summary>
	bool isJunkOpen = true;
	[SerializeField]
	private Image junkImage;
	[SerializeField]
	private Sprite[] junkSprite;
	[SerializeField]
	private Button junkButton;
	[SerializeField]
	private GameObject[] exclamation;

	/// <summary>
	/// Raised by a callback entry queued right after the tutorial-process request; Update handles
	/// it once and clears it.
	/// </summary>
	bool tutorialFlg = false;

	/// <summary>
	/// スキップフラグ
	/// </summary>
	/// <remarks>
	/// 全てのチュートリアルを完了されているかのフラグ
	/// </remarks>
	bool skipFlg = false;

	/// <summary>
	/// Starts as a fresh response object and is replaced by the task-list request's result; Update
	/// walks its v3_task_data_array after the queue drains.
	/// </summary>
	PrilaLio.GameConnectProt.v3_load_task_list_R load_task_list_temp = new PrilaLio.GameConnectProt.v3_load_task_list_R();

	void Start()
	{
		// Local save data is loaded first because the user ID read by every request builder comes
		// from local saves.
		LocalSaveData_V3.load_file ();

		GARRIREXLogo.firstBoot = false;
		// Open state uses sprite index 1, enables the button and shows its first child; closed
		// uses index 0 and disables it. junkSprite needs at least two entries.
		if (isJunkOpen) {
			junkImage.sprite = junkSprite [1];
			junkButton.enabled = true;
			junkButton.transform.GetChild (0).gameObject.SetActive (true);
		} else {
			junkImage.sprite = junkSprite [0];
			junkButton.enabled = false;
		}
		// フェードコネクトする時
		if (ConnectCanvas_V3.Instance != null)
		{
			ConnectCanvas_V3.Instance.StartConnection();
		}
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlayBGM(SingletonMonoBehaviour<SoundManager_V3>.Instance.Menu_1);
	
		// Entries are appended in the order they should run. Update later treats an empty list as
		// the point where every load has finished.
		NetworkManager_V3.Instance.networkThreadObjectList.Add( NetworkManager_V3.Instance.createGetTicketThread( NetworkSetting.IS_DUMMY_CONNECT_TITLE ) );
		NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.CreateV3UserData(NetworkSetting.IS_DUMMY_CONNECT_TITLE));
		NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createLoadSaveDataThread());
		NetworkManager_V3.Instance.networkThreadObjectList.Add(createGetTutorialEndThreadAndLoginBonus(NetworkSetting.IS_DUMMY_CONNECT_TITLE));
		NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createGetTutorialProcessThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
		// Queued after the tutorial-end request, so m_tutorialFlg has been set by the time Update
		// sees tutorialFlg.
		NetworkManager_V3.Instance.networkThreadObjectList.Add( NetworkManager_V3.Instance.createCallBackThread( () => { tutorialFlg = true; } ) );
		NetworkManager_V3.Instance.networkThreadObjectList.Add( NetworkManager_V3.Instance.createAppDataCheckThread( NetworkSetting.IS_DUMMY_CONNECT_TITLE ) );
		NetworkManager_V3.Instance.networkThreadObjectList.Add( NetworkManager_V3.Instance.createMasterVersionThread( NetworkSetting.IS_DUMMY_CONNECT_TITLE ) );
		NetworkManager_V3.Instance.networkThreadObjectList.Add( NetworkManager_V3.Instance.createGetAllAceMasterCharacterThread( NetworkSetting.IS_DUMMY_CONNECT_TITLE ) );
		NetworkManager_V3.Instance.networkThreadObjectList.Add( NetworkManager_V3.Instance.createloadAceUnitListThread( NetworkSetting.IS_DUMMY_CONNECT_DEVELOP ) );
		NetworkManager_V3.Instance.networkThreadObjectList.Add( NetworkManager_V3.Instance.createGetAllAceMasterWeaponThread( NetworkSetting.IS_DUMMY_CONNECT_TITLE ) );
		NetworkManager_V3.Instance.networkThreadObjectList.Add( NetworkManager_V3.Instance.createGetAllAceMasterAbilityThread( NetworkSetting.IS_DUMMY_CONNECT_DEVELOP ) );
		NetworkManager_V3.Instance.networkThreadObjectList.Add( NetworkManager_V3.Instance.createGetAllAceMasterSpecialThread( NetworkSetting.IS_DUMMY_CONNECT_DEVELOP ) );
		NetworkManager_V3.Instance.networkThreadObjectList.Add( NetworkManager_V3.Instance.createGetAllAceMasterUnitThread( NetworkSetting.IS_DUMMY_CONNECT_TITLE ) );
		NetworkManager_V3.Instance.networkThreadObjectList.Add( NetworkManager_V3.Instance.createloadMasterUnitThread() );
		NetworkManager_V3.Instance.networkThreadObjectList.Add( NetworkManager_V3.Instance.createloadMasterShipThread() );
		NetworkManager_V3.Instance.networkThreadObjectList.Add( NetworkManager_V3.Instance.createloadMasterCharacterThread() );
		NetworkManager_V3.Instance.networkThreadObjectList.Add( NetworkManager_V3.Instance.createloadMasterOpThread() );
		NetworkManager_V3.Instance.networkThreadObjectList.Add( NetworkManager_V3.Instance.createloadMasterSkillThread() );
		NetworkManager_V3.Instance.networkThreadObjectList.Add( NetworkManager_V3.Instance.createloadMasterPassiveSkillThread() );
		NetworkManager_V3.Instance.networkThreadObjectList.Add( NetworkManager_V3.Instance.createloadMasterSpecificAtkThread() );
		NetworkManager_V3.Instance.networkThreadObjectList.Add( NetworkManager_V3.Instance.createGetAllAceMasterCoreThread( NetworkSetting.IS_DUMMY_CONNECT_TITLE ) );
		NetworkManager_V3.Instance.networkThreadObjectList.Add( NetworkManager_V3.Instance.createGetAllMasterItemThread( NetworkSetting.IS_DUMMY_CONNECT_DEVELOP ) );
		NetworkManager_V3.Instance.networkThreadObjectList.Add( createBasesInfoNetworkObject( NetworkSetting.IS_DUMMY_CONNECT_TITLE ) );
		NetworkManager_V3.Instance.networkThreadObjectList.Add( NetworkManager_V3.Instance.createLoadPlayerListThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP) );
		NetworkManager_V3.Instance.networkThreadObjectList.Add( NetworkManager_V3.Instance.createLoadForceThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE) );
		NetworkManager_V3.Instance.networkThreadObjectList.Add( NetworkManager_V3.Instance.createV3LoadItemListThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP) );
		NetworkManager_V3.Instance.networkThreadObjectList.Add( createGetLoadTaskListThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP ) );
		// Last entry, so the UI fill in Update waits for every load above, including the task
		// list.
		NetworkManager_V3.Instance.networkThreadObjectList.Add( NetworkManager_V3.Instance.createCallBackThread( () => { connectFlg = true; } ) );
		NetworkManager_V3.Instance.StartConnet();
		// A controller left at TUTORIAL_END is marked DESTROY here, and Update destroys it after
		// the data loads.
		if(TutorialProcessController_V3.INSTANCE != null && TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.TUTORIAL_END)
		{
			TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.DESTROY;
		}
		PageListSortSave.LoadPlayerPrefs ();
	}

	void Update()
	{
			// Runs once per raise of the flag. A controller that already exists is only looked up
			// again, never duplicated.
			if ( tutorialFlg )
			{
			
			// m_tutorialFlg comes from the tutorial-end request. The prefab is instantiated only
			// when no controller instance exists yet.
			if ( GlobalDatas_V3.m_userdata.m_tutorialFlg == 0 )
				{
					// チュートリアル終了判定以外はスキップ不可能
					if( tutorialPrefab != null )
						{
							if( SingletonMonoBehaviour<TutorialProcessController_V3>.Instance == null )
							{
								Instantiate( tutorialPrefab );
							}
						}
				}
			// チュートリアルで既に生成済みの場合、メンバ変数にアクセスしておく
			TutorialProcessController_V3.FindObjectInHierarchy();
				tutorialFlg = false;
			}
		// Requires both the final callback having fired and the request list being empty. Clearing
		// connectFlg right away keeps the UI fill to a single run.
		if ( NetworkManager_V3.Instance.networkThreadObjectList.Count == 0 && connectFlg )
		{
			connectFlg = false;
			// Counts forces whose slot 7 holds a unit. For slot-7 unit numbers "12", "0" and "5",
			// forceNumber becomes 2.
			int forceNumber = 0;
			for ( int i = 0; i < GlobalDatas_V3.m_userdata.m_force.Count; i++ )
			{
				if ( GlobalDatas_V3.m_userdata.m_force[ i ][ 7 ].UnitNumber != "0" )
				{
					forceNumber++;
				}
			}
			homeScenePanel.FindChild( "LeaderAndHomeButtonPanel" ).GetComponent<HomeLeaderPanelController_V3>().SetForcedIndex( forceNumber );
			// Ticket, capital and money values are read from GlobalDatas, not GlobalDatas_V3.
			homeHeaderPanel.Init( GlobalDatas.m_userdata.m_free_ticket.ToString(), GlobalDatas.m_userdata.m_gold_ticket.ToString(), GlobalDatas.m_userdata.m_platinum_ticket.ToString(), GlobalDatas.m_userdata.m_capital.ToString(), GlobalDatas.m_userdata.m_money.ToString() );
			// The int cast drops any fraction, so an EN of 12.7 with a max of 30 shows "12/30".
			homeButtonPanel.SetEN( ((int)GlobalDatas.m_userdata.LoaclPoint).ToString() + "/" + GlobalDatas.m_userdata.m_maxEN );
			homeButtonPanel.SetBP( GlobalDatas_V3.m_userdata.m_bpData.bp_now + "/" + GlobalDatas_V3.m_userdata.m_bpData.bp_max );
			string str = string.Empty;
			if ( HomeSceneData_V3.text != string.Empty )
			{
				str = HomeSceneData_V3.text;
			}
			else
			{
				str = string.Empty; 
			}
			// Shows the text stored by the bases-info request.
			informationPanel.SetText( str );
				// Destroys a controller that Start marked DESTROY, now that the home data is in
				// place.
				if ( SingletonMonoBehaviour<TutorialProcessController_V3>.Instance != null )
				{
					if(SingletonMonoBehaviour<TutorialProcessController_V3>.Instance.progress== TutorialProcessController_V3.TutorialProgress.DESTROY)
					{
						SingletonMonoBehaviour<TutorialProcessController_V3>.Instance.DestroyInstance();

					}
				}
					

			// The loop is bounded by aceUnitsImage, so groupObj, aceCharasImage and m_force each
			// need at least as many entries. Each group object is shown when isForceError returns
			// 1.
			for ( int i = 0; i < aceUnitsImage.Count; i++)
			{
				groupObj[ i ].SetActive( GlobalDatas_V3.m_userdata.isForceError( i ) == 1 ?true:false);
				string unitNumber = GlobalDatas_V3.m_userdata.m_force[i][7].UnitNumber;
				// "0" or empty means the slot has no unit, and the image keeps its scene state.
				// With a saved item id of 105, the path becomes TEXTURE_PATH +
				// "card/unit/msl_105.png".
				if (unitNumber != "0" && !string.IsNullOrEmpty(unitNumber))
				{
						aceUnitsImage[i].enabled = true;
						// The placeholder card object is hidden as soon as any force has a unit.
						cardUnitImage.SetActive(false);
						string imageAddress = GameResourcesRoot.TEXTURE_PATH + "card/unit/msl_"
						+ GlobalDatas_V3.m_userdata.searchItemIDAceUnitSaveData(unitNumber).id + ".png";
						aceUnitsImage[i].texture = IResTextureManager.getTexture(imageAddress);
				}
				string charaNumber = GlobalDatas_V3.m_userdata.m_force[i][7].CharNumber;
				// Same rule for the character, using the "card/chara/cl_" prefix and the character
				// save lookup.
				if (charaNumber != "0" && !string.IsNullOrEmpty(charaNumber))
				{
					aceCharasImage[i].enabled = true;
					cardCharaImage.SetActive(false);
					string imageAddress = GameResourcesRoot.TEXTURE_PATH + "card/chara/cl_"
						+ GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData(charaNumber).id + ".png";
					aceCharasImage[i].texture = IResTextureManager.getTexture(imageAddress);
				}
			}
			// Shows the leader panel for the force index stored in m_force_leader.
			aceGroupController.AppearPanelIndex( GlobalDatas_V3.m_userdata.m_force_leader );
			if( SingletonMonoBehaviour<TutorialProcessController_V3>.Instance != null )
			{
				// The skip-check popup is offered only when tutorial progress is NULL.
				if(SingletonMonoBehaviour<TutorialProcessController_V3>.Instance.progress == TutorialProcessController_V3.TutorialProgress.NULL)
				{
					SingletonMonoBehaviour<TutorialProcessController_V3>.Instance.SkipCheckPopup();
				}
			}
			// A task with end_time "000000" shows marker 1 when material_array_num is 1, otherwise
			// marker 0. Any other end_time hides all markers, so a later task can clear markers
			// set by an earlier one.
			foreach(v3_task_data task in load_task_list_temp.v3_task_data_array)
			{
				if(task.end_time == "000000")
				{
					if(task.material_array_num == 1)
					{
						exclamation[1].SetActive(true);
					}
					else
					{
						exclamation[0].SetActive(true);
					}
				}
				else
				{
					for(int i = 0;i<exclamation.Length;i++)
					{
						exclamation[i].SetActive(false);
					}
				}
			}
		}
	}

	/// <summary>
	/// 基地お知らせ情報の取得
	/// </summary>
	/// <remarks>
	/// 基地お知らせ情報を取得するスレッドを作る
	/// </remarks>
	/// <returns><c>NetworkThreadObject</c>基地お知らせ情報を取得するスレッド.</returns>
	public NetworkThreadObject createBasesInfoNetworkObject( bool dummy = true )
	{
		// Builds a bases-info request carrying the local user ID. A null response is replaced by a
		// locally built response, so the cast below still succeeds.
		NetworkThreadObject threadObject = new NetworkThreadObject( () =>
		{
			var q = new PrilaLio.GameConnectProt.v3_get_bases_info_Q();
			q.user_id = LocalSaveData.getUserID();
			return q;
		},
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall( ( PrilaLio.GameConnect.GssProtocolBase r ) =>
		{
			if( r == null )
			{
				PrilaLio.GameConnectProt.v3_get_bases_info_R tterror = new PrilaLio.GameConnectProt.v3_get_bases_info_R();
				tterror.new_flag = 0;
				tterror.present_flag = 1;
				tterror.text = "テスト文字列、現在この通信は行われていません";
				r = tterror;
			}
			
			var data = ( PrilaLio.GameConnectProt.v3_get_bases_info_R )r;
			// HomeSceneData_V3.text ends up holding the fixed guide string assigned next, which
			// Update passes to the information panel. The error callback is empty, so a failure
			// leaves the text unchanged.
			HomeSceneData_V3.text = data.text;
			HomeSceneData_V3.text = "「バトルセレクト」からマップを選び戦場へ出撃できます";
		} ),
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall( () =>
		{
		} ),
		dummy );
		return threadObject;
	}

	/// <summary>
	/// チュートリアルスキップ判定通信、ログインボーナス通信作成
	/// </summary>
	public NetworkThreadObject createGetTutorialEndThreadAndLoginBonus(bool dummy = true)
	{
		// On success the tutorial flag is copied into the global user data, where Update checks it
		// for 0. The dummy argument is handed on to the login bonus request.
		NetworkThreadObject threadObject = new NetworkThreadObject(() =>
		{
			var q = new PrilaLio.GameConnectProt.v3_get_tutorial_end_Q();
			q.user_id = LocalSaveData.getUserID();
			return q;
		},
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((PrilaLio.GameConnect.GssProtocolBase r) =>
		{
			var data = (PrilaLio.GameConnectProt.v3_get_tutorial_end_R)r;
			GlobalDatas_V3.m_userdata.m_tutorialFlg = data.flag;
			// the login bonus goes next, right behind this request
			NetworkManager_V3.Instance.networkThreadObjectList.Insert(1, NetworkManager_V3.Instance.createLoginBonusThread(dummy));
		}),
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall( 
			()=>{} ),false);
		return threadObject;
	}

	/// <summary>
	/// Plays the confirm sound before requesting the shop scene.
	/// </summary>
	public void OnClickShopButton()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE( SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE );
		IResSceneManager.RequestSceneShop();
	}

	public void MoveSceneTo( string name )
	{
		// The scene loads inside the StartConnection callback, so it waits for that transition.
		// Unlike Start, there is no null check here, so a ConnectCanvas_V3 instance must exist.
		ConnectCanvas_V3.Instance.StartConnection( ()=>{ Application.LoadLevel( name ); });
	}

	public NetworkThreadObject createGetLoadTaskListThread(bool dummy = true)
	{
		// The response is stored in load_task_list_temp for Update's marker pass. On error the
		// empty callback leaves the earlier object in place.
		NetworkThreadObject threadObject = new NetworkThreadObject( () =>
	                                                           {
			var q = new PrilaLio.GameConnectProt.v3_load_task_list_Q();
			q.user_id = LocalSaveData.getUserID();
			return q;
		},
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall( ( PrilaLio.GameConnect.GssProtocolBase r ) =>
		{
			load_task_list_temp = ( PrilaLio.GameConnectProt.v3_load_task_list_R )r;
		} ),
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall( () =>
		{
		} ),
		                                                               false );
		return threadObject;
	}
}
