/*
 * Shows a popup with two item choices that restore the user's EN, each with its owned count, and
 * runs the use of the chosen item through a state machine held in m_connect. Setup reads the
 * counts and enables each button only when its count is positive. EnButton records the choice and
 * sets state 1, and Update then queues five network threads and waits in state 2. A successful
 * item-use reply moves the state to 3, where the local count is lowered, EN is refilled and the
 * choice is saved. An item-use or time error moves the state to 5, which sets isEnd.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using IRes;

public class EnShortagePopup : PopupBase
{
	/// <summary>
	/// Item ID of the first choice. The second choice uses this value plus one: Setup builds its
	/// texture path that way, and the rest of the code writes it as the literal 80000102.
	/// </summary>
	private const int ENITEMID=80000101;

	[SerializeField] private GameObject[] EnObj;
	[SerializeField] private UnityEngine.UI.Text[] EnText;
	[SerializeField] private UnityEngine.UI.Text[] EnName;

	[SerializeField] private UnityEngine.UI.RawImage[] EnImage;

	private readonly string[] NAME = new string[] { "クエストＥＮ回復", "クエストＥＮ回復\n（自分専用）" };

	/// <summary>
	/// Owned counts per choice, with index 0 for ENITEMID and index 1 for the next ID. An entry
	/// stays 0 when the user holds no such item.
	/// </summary>
	private int[] m_enRepairNum = new int[2];
	private int m_index = 0;

	private int m_connect = 0;

	public override void Setup()
	{
		UpdateHasENItem();
		for (int i = 0; i < 2; i++)
		{
			// For example, i = 0 gives it_80000101.png and i = 1 gives it_80000102.png.
			string path = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + (ENITEMID + i) + ".png";
			Texture texture = IResTextureManager.getTexture(path);

			EnText[i].text = "×" + m_enRepairNum[i].ToString();
			EnName[i].text = NAME[i];
			EnImage[i].texture = texture;
			EnObj[i].SetActive(true);
			UnityEngine.UI.Button button = EnObj[i].GetComponent<UnityEngine.UI.Button>();
			// A choice with no items is still shown, but its button cannot be pressed.
			button.interactable = m_enRepairNum[i] > 0;
			Buttons.Add(button);
		}
		information.text = m_informationText + "\nアイテムでENを回復させることができます。";
	}

	public void EnButton(int index)
	{
		m_index = index;
		// The buttons are turned off so that a second press cannot queue another use while the
		// request runs. The request itself starts on the next Update.
		SetButtonActive(false);
		m_connect = 1;
	}

	void Update()
	{
		switch (m_connect)
		{
			case 0:
				break;
			case 1:
				// Moving to state 2 straight after this call keeps later frames from queuing the
				// threads again. The network callbacks later move the state on to 3 or 5.
				connectStart(m_index);
				m_connect = 2;
				break;
			case 2:
				break;
			case 3:
				// Reached from the item-use success callback. The local count is lowered only when
				// it is positive, so it cannot go below zero.
				if (m_index == 0 && GlobalDatas.m_userdata.searchItemIDItemSaveData(ENITEMID).m_num > 0)
				{
					GlobalDatas.m_userdata.searchItemIDItemSaveData(ENITEMID).m_num--;
				}
				else if (m_index == 1 && GlobalDatas.m_userdata.searchItemIDItemSaveData(80000102).m_num > 0)
				{
					GlobalDatas.m_userdata.searchItemIDItemSaveData(80000102).m_num--;
				}
				// EN is refilled to its maximum whichever of the two items was used.
				GlobalDatas.m_userdata.LoaclPoint = GlobalDatas.m_userdata.m_maxEN;

				LocalSaveData.m_en_select = (byte)m_index;
				LocalSaveData.save_file();
				// With a second callback present, the popup waits in state 4. Without one, state 5
				// sets isEnd on the next frame.
				if (ButtonCallback.Count >= 2 && ButtonCallback[1] != null)
				{
					ButtonCallback[1]();
					m_connect = 4;
				}
				else
				{
					m_connect = 5;
				}
				break;
			case 4:
				break;
			case 5:
				isEnd = true;
				break;
		}
	}

	/// <summary>
	/// Scans the whole item list. If an ID appears more than once, the count from the last matching
	/// entry is kept.
	/// </summary>
	void UpdateHasENItem()
	{
		foreach (ItemData item in GlobalDatas.m_userdata.m_items)
		{
			if (item.id == ENITEMID)
			{
				m_enRepairNum[0] = item.m_num;
			}
			else if (item.id == 80000102)
			{
				m_enRepairNum[1] = item.m_num;
			}
		}
	}


	private void connectStart(int num)
	{
		if (NetworkSetting.IS_DUMMY_CONNECT_QUEST)
		{
			return;
		}
		// The five threads are queued in this order and started together by StartConnet. The
		// item-use request reads the ticket ID when it is set up, and the ticket thread is queued
		// before it.
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createItemLoadThread(num, NetworkSetting.IS_DUMMY_CONNECT_QUEST));
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createTimeThread(NetworkSetting.IS_DUMMY_CONNECT_QUEST));

		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.
				Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_QUEST));

		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createItemUseThread(num, NetworkSetting.IS_DUMMY_CONNECT_QUEST));
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.
				Instance.createLoadUserInfoThread(NetworkSetting.IS_DUMMY_CONNECT_QUEST));

		SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();

	}

	/// <summary>
	/// The ID list is fixed when the thread is created and holds the chosen ID only if the user
	/// still owns at least one. Otherwise the request is sent with num 0 and an empty array.
	/// Neither the success callback nor the error callback changes any state.
	/// </summary>
	private NetworkThreadObject createItemLoadThread(int num, bool dummy = true)
	{
		List<string> ids = new List<string>();
		if (num == 0 && GlobalDatas.m_userdata.searchItemIDItemSaveData(ENITEMID).m_num > 0)
		{
			ids.Add("80000101");
		}
		else if (num == 1 && GlobalDatas.m_userdata.searchItemIDItemSaveData(80000102).m_num > 0)
		{
			ids.Add("80000102");
		}

		NetworkThreadObject.connectSetup sss_setup = () =>
		{
			PrilaLio.GameConnectProt.load_item_list_Q protocol = new PrilaLio.GameConnectProt.load_item_list_Q();
			protocol.user_id = LocalSaveData.getUserID();
			protocol.num = (short)ids.Count;
			protocol.user_item_ids = ids.ToArray();
			return protocol;
		};

		NetworkThreadObject.connectSuccess sss_s = (PrilaLio.GameConnect.GssProtocolBase _result) =>
		{
			if (_result == null)
			{
				return;
			}

			PrilaLio.GameConnectProt.load_item_list_R result_protcol = (PrilaLio.GameConnectProt.load_item_list_R)_result;
			if (result_protcol.success != 1)
			{
				return;
			}
		};

		NetworkManager_V3.addCallback sss_e = () =>
		{
			return;
		};

		return new NetworkThreadObject(sss_setup,
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall(sss_s),
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(sss_e));
	}


	/// <summary>
	/// A null reply falls back to the device clock. The optional callback runs only after a server
	/// time has been applied, and an error moves the popup to state 5.
	/// </summary>
	private NetworkThreadObject createTimeThread(bool dummy = true, NetworkCommon.EndCallback callback = null)
	{
		NetworkThreadObject.connectSetup sss_setup = () =>
		{
			PrilaLio.GameConnectProt.get_time_Q protocol = new PrilaLio.GameConnectProt.get_time_Q();
			protocol.user_id = LocalSaveData.getUserID();
			return protocol;
		};

		NetworkThreadObject.connectSuccess sss_s = (PrilaLio.GameConnect.GssProtocolBase _result) =>
		{
			if (_result == null)
			{
				DateTime datetime = DateTime.Now;
				GlobalDatas.m_userdata.updateMathTime(datetime);
				return;
			}

			var result = (PrilaLio.GameConnectProt.get_time_R)_result;

			DateTime dateTime = GameParameter.createTime(result.time);

			GlobalDatas.m_userdata.updateMathTime(dateTime);

			if (callback != null)
			{
				callback(NetworkCommon.STATE.SUCCESS);
			}
		};

		NetworkManager_V3.addCallback sss_e = () =>
		{
			m_connect = 5;
		};
		return new NetworkThreadObject(sss_setup, SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall(sss_s), SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(sss_e));
	}

	private NetworkThreadObject createItemUseThread(int num, bool dummy = true)
	{
		// useItem is fixed when the thread is created and stays 0 when the chosen item has no
		// count.
		int useItem=0;
		if (num == 0 && GlobalDatas.m_userdata.searchItemIDItemSaveData(ENITEMID).m_num > 0)
		{
			useItem = ENITEMID;
		}
		else if (num == 1 && GlobalDatas.m_userdata.searchItemIDItemSaveData(80000102).m_num > 0)
		{
			useItem = 80000102;
		}
		NetworkThreadObject.connectSetup sss_setup = () =>
		{
			PrilaLio.GameConnectProt.use_item_one_Q protocol = new PrilaLio.GameConnectProt.use_item_one_Q();
			protocol.user_id = LocalSaveData.getUserID();
			protocol.ticket_id = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID();
			protocol.now_en = (short)GlobalDatas.m_userdata.UpdateActionEn;
			protocol.item_id = useItem;

			return protocol;
		};

		NetworkManager_V3.addCallback sss_e = () =>
		{
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.DeleteTicketID();
			m_connect = 5;
		};

		NetworkThreadObject.connectSuccess sss_s = (PrilaLio.GameConnect.GssProtocolBase _result) =>
		{
			// A null or unsuccessful reply is handled like a network error: the ticket is released
			// and the state becomes 5.
			if (_result == null)
			{
				sss_e();
				return;
			}

			var result_protocol = (PrilaLio.GameConnectProt.use_item_one_R)_result;
			if (result_protocol.success != 1)
			{
				sss_e();
				return;
			}

			// On success the ticket is released and the data saved, and state 3 lets Update apply
			// the local changes.
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.DeleteTicketID();

			GlobalDatas.saveFunc();

			m_connect = 3;
		};

		return new NetworkThreadObject(sss_setup, SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall(sss_s), SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(sss_e));
	}
}
