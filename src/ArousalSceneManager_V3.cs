/*
 * Drives the awakening scene. On start it queues a chain of network threads and starts it: a
 * ticket, master items, the awakening recipes for every owned ace character and unit, then a
 * completion callback. The callback only raises connectFlg. Update waits until the thread list has
 * drained with that flag set, then stops the connecting animation, shows the player's capital and,
 * once, checks recipes against owned materials. The recipe response fills allGetRecipe with every
 * recipe and m_ArousalDataList with the first recipe per source id, and SearchArouseListByID reads
 * the former. currentStep is set from outside through CurrentStep and decides how ResetScene
 * behaves.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using System;

public class ArousalSceneManager_V3 : MonoBehaviour
{
	/// <summary>
	/// Stages of the selection flow; ResetScene is the one method here whose behaviour changes with
	/// the stage, treating the two material-waiting stages apart from the rest.
	/// </summary>
	public enum STEP
	{
		STEP_TAP_WAIT_BASE,				//覚醒素体選中画面タップ待ち(覚醒リストが出ていない状態)
		STEP_SELECT_BASE,				//覚醒素体選択画面（覚醒リストが出ている）
		STEP_TAP_WAIT_MATERIAL,			//覚醒アイテム選中画面タップ待ち(覚醒リストが出ていない状態)
		STEP_TAP_RECIPEOPEN_MATERIAL,	//覚醒対象なしレシピリストを開いた状態
        STEP_SELECT_MATERIAL,			//覚醒アイテム選択画面（覚醒リストが出ている）
		STEP_CONFIRMATION,			//宝箱や開封後の確認画面時
		STEP_CONFIRMATION_PANEL_OPEN,//確認スキップを行う所で再度画面を出した場合
    }

	[SerializeField]
	SceneMoveManager_V3 sceneMoveManager;

	[SerializeField]
	PrilaLio.GameConnectProt.v3_arouse_data[] arouse_temp;

	[SerializeField]
	private Text possessionCapital;

	[SerializeField]
	private Text popupCapital;

	[SerializeField]
	private GameObject textPopup;

	[SerializeField]
	private Transform popupPanel;

	[SerializeField]
	private ArousalTargetImageButton_V3 target;

	//ネットワーク関連.
	private bool connectFlg = false;
	/// <summary>
	/// Set when a load chain is queued and cleared when it finishes; while true, Update asks for
	/// the connecting animation again every frame.
	/// </summary>
	private bool isConnectingFlag = false;
	private ConnectCanvas_V3 connect;

	[SerializeField]
	private InformationPanel_V3 information;

	/// <summary>
	/// Recipe per source id string, holding only the first recipe received for each id; lookups use
	/// an owned ace's id.ToString(), so that text must match before_appli_item_id exactly.
	/// </summary>
	public Dictionary<string, v3_arouse_data> m_ArousalDataList = new Dictionary<string, v3_arouse_data>();

	/// <summary>
	/// Every non-null recipe from the last response, several per source id included; it stays null
	/// until that response arrives.
	/// </summary>
	public List<v3_arouse_data> allGetRecipe;

	public string cardItemID = "0";

	public byte cardType = 9;

	//ステップ管理用
	[SerializeField]
	STEP currentStep = STEP.STEP_TAP_WAIT_BASE;  //現在どのステップか

	/// <summary>
	/// Limits the material check in Update to the first completed load, not to later chains queued
	/// through ArousalNetworkThread.
	/// </summary>
	private bool isFirst = true;

	public ArousalTargetImageButton_V3 TargetButton
	{
		get{ return target; }
	}

	public STEP CurrentStep
	{
		get{ return currentStep; }
		set{ currentStep = value; }
	}

	// Use this for initialization
	void Start()
	{
		if (SingletonMonoBehaviour<ConnectCanvas_V3>.CheckInstance())
		{
			connect = SingletonMonoBehaviour<ConnectCanvas_V3>.Instance;
		}

		//例によってたくさん読み込むので、接続画面を入れる
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));

		// With false, save data, the player list and the item list are left out, so only master
		// items, recipes and the callback follow the ticket thread.
		ArousalNetworkThread(false);

		SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();

		UpdateInformation();

	}

	/// <summary>
	/// Polls each frame for the end of a load chain: an empty thread list is not enough on its own,
	/// connectFlg must also have been set by ConnectCallBack, the last queued thread.
	/// </summary>
	void Update()
	{
		//執拗にネットワーク処理が走っているかどうかを監視する
		if (SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Count == 0 && connectFlg)
		{
			//シーン遷移後についたフラグを切る
			connectFlg = false;
			isConnectingFlag = false;
			connect.ConnectAnimation(false);
			// Capital labels are refreshed only here, so both show the value present when the
			// chain finished.
			possessionCapital.text = GlobalDatas.m_userdata.m_capital.ToString();
			popupCapital.text = GlobalDatas.m_userdata.m_capital.ToString();
			
			if (isFirst)
			{
				isFirst = false;
				bool hasCap = false;
				bool hasLack = false;

				// For each owned unit that has a recipe, one flag per material records whether the
				// owned count meets the required count; a unit short of any material moves on,
				// while the first with every material sets hasLack and ends the loop.
				foreach (AceUnitData data in GlobalDatas_V3.m_userdata.m_aceUnits)
				{
					AceMSObject unitData = AceMSObject.createObject(data.item_id);

					// hasCap accumulates with |=, so one ace with a recipe whose level equals its
					// level cap keeps it true.
					hasCap |= m_ArousalDataList.ContainsKey(data.id.ToString()) && unitData.getLevelcap() == unitData.getLevel();

					if (m_ArousalDataList.ContainsKey(data.id.ToString()))
					{
						List<bool> itemFlag = new List<bool>();
						for (int i = 0; i < m_ArousalDataList[data.id.ToString()].material_array_num; i++)
						{
							// Unit-type materials are counted among owned units or characters
							// according to the recipe's ace_type; any other type is counted among
							// items. Example: required 3, owned 2, adds false.
							if (m_ArousalDataList[data.id.ToString()].use_material_type_array[i] == (int)USE_MATERIAL_TYPE.MATERIAL_UNIT)
							{
								//ユニットかキャラか
								if (m_ArousalDataList[data.id.ToString()].ace_type == (byte)GameEnum.ACE_TYPE.type_unit)
								{
									int itemNum = GlobalDatas_V3.m_userdata.searchAppliIDUnitSaveData(m_ArousalDataList[data.id.ToString()].material_appli_item_id_array[i]);
									itemFlag.Add(itemNum >= m_ArousalDataList[data.id.ToString()].use_material_num_array[i]);
								}
								else
								{
									int itemNum = GlobalDatas_V3.m_userdata.searchAppliIDCharaSaveData(m_ArousalDataList[data.id.ToString()].material_appli_item_id_array[i]);
									itemFlag.Add(itemNum >= m_ArousalDataList[data.id.ToString()].use_material_num_array[i]);
								}
							}
							else
							{
								//消費
								int itemNum = GlobalDatas_V3.m_userdata.searchAppliIDV3ItemSaveData(m_ArousalDataList[data.id.ToString()].material_appli_item_id_array[i]);
								itemFlag.Add(itemNum >= m_ArousalDataList[data.id.ToString()].use_material_num_array[i]);
							}
						}

						if (itemFlag.Contains(false))
						{
							continue;
						}

						hasLack = true;
						break;
					}
				}

				// Characters get the same check, and it is skipped entirely once the unit loop has
				// found an ace with every material.
				foreach (AceCharData data in GlobalDatas_V3.m_userdata.m_aceChars)
				{
					if (hasLack)
					{
						break;
					}

					AceCharaObject charaData = AceCharaObject.createObject(data.item_id);

					hasCap |= m_ArousalDataList.ContainsKey(data.id.ToString()) && charaData.getLevelcap() == charaData.getLevel();

					if (m_ArousalDataList.ContainsKey(data.id.ToString()))
					{
						List<bool> itemFlag = new List<bool>();
						for (int i = 0; i < m_ArousalDataList[data.id.ToString()].material_array_num; i++)
						{
							if (m_ArousalDataList[data.id.ToString()].use_material_type_array[i] == (int)USE_MATERIAL_TYPE.MATERIAL_UNIT)
							{
								//ユニットかキャラか
								if (m_ArousalDataList[data.id.ToString()].ace_type == (byte)GameEnum.ACE_TYPE.type_unit)
								{
									int itemNum = GlobalDatas_V3.m_userdata.searchAppliIDUnitSaveData(m_ArousalDataList[data.id.ToString()].material_appli_item_id_array[i]);
									itemFlag.Add(itemNum >= m_ArousalDataList[data.id.ToString()].use_material_num_array[i]);
								}
								else
								{
									int itemNum = GlobalDatas_V3.m_userdata.searchAppliIDCharaSaveData(m_ArousalDataList[data.id.ToString()].material_appli_item_id_array[i]);
									itemFlag.Add(itemNum >= m_ArousalDataList[data.id.ToString()].use_material_num_array[i]);
								}
							}
							else
							{
								//消費
								int itemNum = GlobalDatas_V3.m_userdata.searchAppliIDV3ItemSaveData(m_ArousalDataList[data.id.ToString()].material_appli_item_id_array[i]);
								itemFlag.Add(itemNum >= m_ArousalDataList[data.id.ToString()].use_material_num_array[i]);
							}
						}

						if (itemFlag.Contains(false))
						{
							continue;
						}

						hasLack = true;
						break;
					}
				}
			}
		}
		
		// Runs after the block above, so on the finishing frame the flag is already false and the
		// animation stays off.
		if (isConnectingFlag) connect.ConnectAnimation(true);
	}
	
	/// <summary>
	/// Queues, without starting, a load chain that ends in ConnectCallBack; exec true also adds
	/// save data, the player list and the item list ahead of the recipe request.
	/// </summary>
	public void ArousalNetworkThread(bool exec = true)
	{
		isConnectingFlag = true;

		//全てのデータ取得に必要なものを読み込む
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetAllMasterItemThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));

		if (exec)
		{
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createLoadSaveDataThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
			//ネットワーク系の読み込み時はアイテムデータと共にプレイヤーリストも押し込んでおく
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createLoadPlayerListThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
			//アイテムリストも挟みこむ
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createV3LoadItemListThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
		}

		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createGetArouseDataAceThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));

		//終わったらコールバックを呼び出す
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createCallBackThread(ConnectCallBack));
	}

	/// <summary>
	/// Loads the named scene only from inside the connection canvas's StartConnection callback, not
	/// immediately.
	/// </summary>
	public void MoveSceneTo(string name)
	{
		SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.StartConnection(
			()=>
			{
				SceneManager.LoadScene(name);
			});
	}

	/// <summary>
	/// 通信終了コールバック
	/// </summary>
	public void ConnectCallBack()
	{
		connectFlg = true;
	}

	/// <summary>
	/// アーセル素材データ取得スレッド作成
	/// </summary>
	/// <param name="dummy">If set to <c>true</c> dummy.</param>
	public NetworkThreadObject createGetArouseDataAceThread(bool dummy = true)
	{
		return new NetworkThreadObject(
			() =>
			{
				v3_get_arouse_data_ace_Q newQ = new v3_get_arouse_data_ace_Q();
				newQ.user_id = LocalSaveData.getUserID();

				List<string> item_id = new List<string>();
				foreach (AceCharData ach in GlobalDatas_V3.m_userdata.m_aceChars)
				{
					item_id.Add(ach.id.ToString());
				}
				foreach (AceUnitData aun in GlobalDatas_V3.m_userdata.m_aceUnits)
				{
					if (!item_id.Contains(aun.id.ToString()))
						item_id.Add(aun.id.ToString());
				}
				newQ.num = item_id.Count;
				newQ.appli_item_id = item_id.ToArray();

				return newQ;
			},
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall(
				r =>
				{
					v3_get_arouse_data_ace_R newR = (v3_get_arouse_data_ace_R)r;
					m_ArousalDataList.Clear();

					arouse_temp = newR.arouse_data;

					allGetRecipe = new List<v3_arouse_data>();
					foreach (v3_arouse_data arouseData in arouse_temp)
					{
						if (arouseData == null || arouseData.before_appli_item_id == null)
							continue;

						allGetRecipe.Add(arouseData);

						// Later recipes for the same source id reach allGetRecipe only, so
						// SearchArouseListByID is the way to get them.
						if (!m_ArousalDataList.ContainsKey(arouseData.before_appli_item_id))
						{
							m_ArousalDataList.Add(arouseData.before_appli_item_id, arouseData);
						}
					}
				}),
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(
				() =>
				{
				}),
			false, 200, 0, false, string.Empty);
	}

	public void UpdateInformation()
	{
		information.SetText(information.ArousalScene_Target_Select);
	}

	/// <summary>
	/// Linear scan returning every recipe whose source id equals in_id, in response order, or an
	/// empty list when none match; it relies on allGetRecipe having been assigned by a recipe
	/// response.
	/// </summary>
	public List<v3_arouse_data> SearchArouseListByID(string in_id)
	{
		List<v3_arouse_data> target_list = new List<v3_arouse_data>();
		for (int i = 0; i < allGetRecipe.Count; i++)
		{
			if (in_id == allGetRecipe[i].before_appli_item_id)
			{
				target_list.Add(allGetRecipe[i]);
			}
		}
		return target_list;
	}

	/// <summary>
	/// In the two material-waiting stages the action is handed to the target button's ResetAllData;
	/// in every other stage it is invoked here directly, and a null action does nothing.
	/// </summary>
	public void ResetScene(Action action = null)
	{
		switch (CurrentStep)
		{
			case STEP.STEP_TAP_WAIT_MATERIAL:
			case STEP.STEP_TAP_RECIPEOPEN_MATERIAL:
				target.ResetAllData(action);
				break;
			default:
				if (action != null) action();
				break;
		}
	}

	public void procBackStep()
	{
		switch (currentStep)
		{
			case STEP.STEP_TAP_WAIT_BASE:				//覚醒素体選中画面タップ待ち(覚醒リストが出ていない状態)
				break;
			case STEP.STEP_SELECT_BASE:					//覚醒素体選択画面（覚醒リストが出ている）
				break;
			case STEP.STEP_TAP_WAIT_MATERIAL:			//覚醒アイテム選中画面タップ待ち(覚醒リストが出ていない状態)
				break;
			case STEP.STEP_SELECT_MATERIAL:				//覚醒アイテム選択画面（覚醒リストが出ている）
				break;
		}

	}
}
