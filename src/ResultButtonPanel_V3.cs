/*
 * Drives the result screen's buttons, and during the tutorial runs a two-stage network sequence
 * before it returns home. Outside the tutorial, each button just runs the ConnectCanvas_V3
 * transition and loads its scene. At tutorial progress RESULT_INIT, HomeButton queues ticket,
 * progress, player-list and save-data requests, and their final callback sets tutorialFlg. Update
 * then fills the leader slot defaults, copies force 0 into save_force_temp, and queues the save
 * and tutorial-end requests. Their callback sets forceSaveFlg, so a later Update loads
 * HomeScene_V3. Update and the request builder in createSaveForceThread share save_force_temp, so
 * it must be filled before that request runs.
 */
using UnityEngine;
using PrilaLio;
using static PrilaLio.GameConnectProt;

//==============================================================
/**
 * リザルトボタンパネル用コード.
 * 
 * @date    2014/11/07
 */
//==============================================================
public class ResultButtonPanel_V3 : MonoBehaviour {

	/// <summary>
	/// チュートリアル用フラグ.
	/// </summary>
	private bool tutorialFlg = false;

	/// <summary>
	/// 編成保存完了フラグ.
	/// </summary>
	private bool forceSaveFlg = false;

	/// <summary>
	/// 編成リスト.
	/// </summary>
	PrilaLio.GameConnectProt.v3_save_force_ace_Q save_force_temp;

	/// <summary>
	/// 開始処理
	/// </summary>
	void Start ()
	{
	}

	/// <summary>
	/// 更新処理.
	/// </summary>
	void Update()
	{
		// The callback queued in HomeButton sets this flag, and it is cleared at once so the
		// tutorial finish sequence is queued only once each time it is set.
		if ( tutorialFlg )
		{
			tutorialFlg = false;

			//ユニットの初期値入力
			if ( GlobalDatas_V3.m_userdata.m_aceUnits.Count > 0 )
			{
				// Only a leader unit of exactly "0" is replaced by the first ace unit's item_id. A
				// null or empty value passes the outer test but fails the inner one and is left as
				// it is. The whole step is skipped when the player owns no ace units.
				if ( GlobalDatas_V3.m_userdata.m_force[0][7].UnitNumber == "0" ||
				     string.IsNullOrEmpty(GlobalDatas_V3.m_userdata.m_force[0][7].UnitNumber) == true )
				{
					if ( GlobalDatas_V3.m_userdata.m_force[0][7].UnitNumber == "0" )
					{
						GlobalDatas_V3.m_userdata.m_force[0][7].UnitNumber = GlobalDatas_V3.m_userdata.m_aceUnits[0].item_id;
					}
				}
			}
			//キャラの初期値入力
			if ( GlobalDatas_V3.m_userdata.m_aceChars.Count > 0 )
			{
				// The leader character follows the same rule: "0" becomes the first ace
				// character's item_id, and null or empty stays unchanged.
				if ( GlobalDatas_V3.m_userdata.m_force[0][7].CharNumber == "0" ||
				     string.IsNullOrEmpty(GlobalDatas_V3.m_userdata.m_force[0][7].CharNumber) == true )
				{
					if ( GlobalDatas_V3.m_userdata.m_force[0][7].CharNumber == "0" )
					{
						GlobalDatas_V3.m_userdata.m_force[0][7].CharNumber = GlobalDatas_V3.m_userdata.m_aceChars[0].item_id;
					}
				}
			}
			//編成更新.
			EditForceBulider_V3 editForceUpdate = new EditForceBulider_V3();
			editForceUpdate.init();
			
			bool updeate_result = false;
			updeate_result = editForceUpdate.createForce (
				0,
				0,
				null,
				0,
				null);
			
			// A new request object is made each time, and make_force(1) is called before any entry
			// is written, because setForceToGSS indexes temp.force[0].
			save_force_temp = new v3_save_force_ace_Q();
			save_force_temp.make_force(1);
			
			save_force_temp.num = (byte)1;
			
			//編成情報送信用データにセット
			setForceToGSS( ref save_force_temp, 0, 0 );
			
			// Progress moves to TUTORIAL_END before the requests run, so a second HomeButton tap
			// no longer matches RESULT_INIT and takes the plain home transition.
			SingletonMonoBehaviour<TutorialProcessController_V3>.Instance.progress = TutorialProcessController_V3.TutorialProgress.TUTORIAL_END;
			
			//中間同期
			SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.IntermediateConnect();
			//通信管理に登録していく
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
			//編成情報保存通信
			if( GlobalDatas_V3.m_userdata.m_tutorialProcess < 800 )
				SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createSaveForceThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
			//チュートリアル最中のアイテム付与処理は飛ばす.
			//チュートリアル終了処理
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createTutorialEndThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, 1));
			//最終的なコールバック
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createCallBackThread(delegate() {
				// Update picks this flag up on a later frame and starts the home transition.
				forceSaveFlg = true;
			}));
		
			// Starts the queued list: the ticket request, the force save only when
			// m_tutorialProcess is below 800 (750 saves, 800 skips), then tutorial end and the
			// callback. The save request reads the ticket ID when it builds its body, so it is
			// queued after the ticket request.
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
		}

		// This is checked every frame after the tutorial block, and it is cleared before the
		// transition starts so HomeScene_V3 is requested only once.
		if ( forceSaveFlg == true )
		{
			forceSaveFlg = false;

			SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.StartConnection(delegate(){
				Application.LoadLevel("HomeScene_V3");
			});
		}
	}
	
	/// <summary>
	/// エリア選択ボタンタップ
	/// </summary>
	public void AreaSelectButton()
	{
		// The scene is loaded inside the ConnectCanvas_V3 callback rather than directly, so the
		// transition runs first.
		SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.StartConnection(delegate(){
			Application.LoadLevel ( "AreaSelectScene_V3" );
		});
	}
	
	/// <summary>
	/// クエスト開始ボタンタップ
	/// </summary>
	public void QuestStartButton()
	{
		// The BGM switches to Menu_1 before the transition starts, so the music changes while the
		// result screen is still shown.
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlayBGM(SingletonMonoBehaviour<SoundManager_V3>.Instance.Menu_1);
		
		SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.StartConnection(delegate(){
			Application.LoadLevel("QuestInformationScene_V3");
		});
	}

	/// <summary>
	/// ホームボタンタップ
	/// </summary>
	public void HomeButton()
	{
		//チュートリアルのみの特別処理
		if ( SingletonMonoBehaviour<TutorialProcessController_V3>.Instance != null )
		{
			// Only the tutorial's RESULT_INIT step takes the network path. Any other progress, or
			// a missing tutorial controller, falls through to the plain home transition.
			if ( SingletonMonoBehaviour<TutorialProcessController_V3>.Instance.progress == TutorialProcessController_V3.TutorialProgress.RESULT_INIT )
			{
				int return_progress = 1000;
				// return_progress is 1000 when m_tutorialProcess is 400 or more and 1100 below
				// that: 350 sends 1100, and 400 sends 1000.
				if( GlobalDatas_V3.m_userdata.m_tutorialProcess >= 400 )
					return_progress = 1000;
				else
					return_progress = 1100;
	
				//中間同期
				SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.IntermediateConnect();
				//通信管理に登録していく
				SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
				// The progress request comes after the ticket request and is followed by the
				// player list and save data reloads, then the callback that sets tutorialFlg.
				SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createTutorialProcessThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP , return_progress ));
				SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createLoadPlayerListThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
				SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createLoadSaveDataThread(false));
				//最終的なコールバック
				SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createCallBackThread(delegate() {
					tutorialFlg = true;
				}));
			
				SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
				// Returning here keeps the plain HomeScene_V3 load from starting while the
				// tutorial requests run.
				return;
			}
		}
		SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.StartConnection(delegate(){
			Application.LoadLevel ( "HomeScene_V3" );
		});
	}

	//編成をGSS送信用にセットする
	private void setForceToGSS( ref PrilaLio.GameConnectProt.v3_save_force_ace_Q temp, int offset, int index )
	{
		// force_index is one-based, so index 0 is sent as 1, and force_id is always "0" here.
		temp.force[offset].force_index = (byte)(index + 1);
		temp.force[offset].force_id = "0";

		//ユニット・キャラID
		for ( int j = 0; j < 6; j++ )
		{
			// Slots 0 to 5 of the local force map straight to entries 0 to 5 of the three ID
			// arrays.
			temp.force[offset].unit_user_item_ids[j] = GlobalDatas_V3.m_userdata.m_force[index][j].UnitNumber;
			temp.force[offset].character_user_item_ids[j] = GlobalDatas_V3.m_userdata.m_force[index][j].CharNumber;
			temp.force[offset].option_part_user_item_ids[j] = GlobalDatas_V3.m_userdata.m_force[index][j].OpNumber;
		}
		//母艦ID
		temp.force[offset].ship_user_item_id = GlobalDatas_V3.m_userdata.m_force[index][6].UnitNumber;
		// Slot 6 holds the ship, and its unit, character and option IDs go to the separate ship
		// fields.
		temp.force[offset].ship_character_user_item_id = GlobalDatas_V3.m_userdata.m_force[index][6].CharNumber;
		temp.force[offset].ship_option_part_user_item_id = GlobalDatas_V3.m_userdata.m_force[index][6].OpNumber;

		//隊長ID
		temp.force[offset].leader_id = GlobalDatas_V3.m_userdata.m_force[index][7].UnitNumber;
		// Slot 7 is the leader, which Update may have just filled with the first ace unit and
		// character.
		temp.force[offset].leader_character_id = GlobalDatas_V3.m_userdata.m_force[index][7].CharNumber;
		temp.force[offset].leader_option_part = GlobalDatas_V3.m_userdata.m_force[index][7].OpNumber;

		// Slots 8 to 16 carry only a character ID, written to character_user_item_ids entries 6 to
		// 14. Slot 8 goes to entry 6 and slot 16 to entry 14, so that array needs at least 15
		// entries.
		temp.force[offset].character_user_item_ids[6] = GlobalDatas_V3.m_userdata.m_force[index][8].CharNumber;

		temp.force[offset].character_user_item_ids[7] = GlobalDatas_V3.m_userdata.m_force[index][9].CharNumber;

		temp.force[offset].character_user_item_ids[8] = GlobalDatas_V3.m_userdata.m_force[index][10].CharNumber;

		temp.force[offset].character_user_item_ids[9] = GlobalDatas_V3.m_userdata.m_force[index][11].CharNumber;

		temp.force[offset].character_user_item_ids[10] = GlobalDatas_V3.m_userdata.m_force[index][12].CharNumber;

		temp.force[offset].character_user_item_ids[11] = GlobalDatas_V3.m_userdata.m_force[index][13].CharNumber;

		temp.force[offset].character_user_item_ids[12] = GlobalDatas_V3.m_userdata.m_force[index][14].CharNumber;

		temp.force[offset].character_user_item_ids[13] = GlobalDatas_V3.m_userdata.m_force[index][15].CharNumber;

		temp.force[offset].character_user_item_ids[14] = GlobalDatas_V3.m_userdata.m_force[index][16].CharNumber;
	}

	/// <summary>
	/// 編成保存サーバ通信用クラス.
	/// </summary>
	/// <returns>
	/// 初期化した通信クラス.
	/// </returns>
	public NetworkThreadObject createSaveForceThread( bool dummy = true )
	{
		// The first delegate builds the request body when the request runs, stamping the user and
		// ticket IDs onto save_force_temp. By then the ticket must be fetched and save_force_temp
		// filled.
		return new NetworkThreadObject (
			delegate () {
			save_force_temp.user_id = LocalSaveData.getUserID();
			save_force_temp.ticket_id = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID ();
			
			return save_force_temp;
		},
			//成功時の処理
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall (delegate(PrilaLio.GameConnect.GssProtocolBase r) {
			// On success, the current force is stored through GlobalDatas_V3.saveForce.
			GlobalDatas_V3.saveForce();
		}),
			//失敗時の処理
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall (delegate() {
			// On failure, the force data is reloaded with GlobalDatas_V3.loadForce.
			GlobalDatas_V3.loadForce();
		}),
			dummy, 200
			);
	}
}
