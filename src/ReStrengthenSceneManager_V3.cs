/*
 * Drives the re-strengthen screen, where an ace unit or character receives another copy of the
 * same card as material. Start loads both ace lists into DataHolder. The icon list and the slot
 * choices kept in DataHolder work from that data. StartReStrengthenConnection then sends the
 * chosen slot changes and reloads everything. Every network step is a NetworkThreadObject added to
 * NetworkManager_V3's list and started with StartConnet. A callback thread added last closes the
 * connecting screen. isRestrengthenConnect stays true from sending until that callback or an error
 * callback of this class's threads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static PrilaLio.GameConnectProt;
using PrilaLio.GameConnect;

/// <summary>
/// 再強化(武装交換)シーンの管理。エースの一覧を読み込み、ベースと素材の画像を出し、再強化の通信を行う。
/// </summary>
public class ReStrengthenSceneManager_V3 : SingletonMonoBehaviour<ReStrengthenSceneManager_V3>
{
	//ベース・素材のカード画像
	[SerializeField]
	private RawImage leftImage;
	[SerializeField]
	private RawImage rightImage;

	//素材アイコンの並び
	[SerializeField]
	private Transform materialIconContent;
	[SerializeField]
	private GameObject materialIconPrefab;

	//再強化の通信中
	public bool isRestrengthenConnect = false;

	//ベースがユニットかキャラか
	public bool isUnit = true;

	void Start()
	{
		// The connecting screen is raised before queuing and cleared by the callback thread added
		// last.
		SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.IntermediateConnect();
		// Both ace lists are loaded whatever the base type is, because CreateMaterialIconList may
		// read either one.
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createLoadUnitListAceThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createLoadCharacterListAceThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createCallBackThread(delegate() {
			SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.ClearConnect();
		}));
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
	}

	/// <summary>
	/// ベースのカード画像を出す
	/// </summary>
	public void SetLeftImage(string id, bool isUnit)
	{
		this.isUnit = isUnit;
		leftImage.texture = IResTextureManager.getTexture(getCardPath(id, isUnit));
		leftImage.gameObject.SetActive(true);
	}

	/// <summary>
	/// 素材のカード画像を出す
	/// </summary>
	public void SetRightImage(string id, bool isUnit)
	{
		rightImage.texture = IResTextureManager.getTexture(getCardPath(id, isUnit));
		rightImage.gameObject.SetActive(true);
	}

	private string getCardPath(string id, bool isUnit)
	{
		// Example: id "12" with isUnit true gives TEXTURE_PATH + "card/unit/msl_12.png"; with
		// false it gives "card/chara/cl_12.png".
		return GameResourcesRoot.TEXTURE_PATH + (isUnit ? "card/unit/msl_" : "card/chara/cl_") + id + ".png";
	}

	/// <summary>
	/// ベースと同じカード(ベース自身を除く)を素材として並べる
	/// </summary>
	public void CreateMaterialIconList(string id, string uniqueID)
	{
		// Old icons are destroyed first so repeated calls do not pile up. Unity defers Destroy to
		// the end of the frame, so they are still children during this call.
		foreach (Transform child in materialIconContent)
		{
			Destroy(child.gameObject);
		}

		// The branch follows DataHolder.isUnit, not the isUnit field of this manager that
		// SetLeftImage sets.
		if (SingletonMonoBehaviour<DataHolder>.Instance.isUnit)
		{
			foreach (v3_unit_save_data_ace data in SingletonMonoBehaviour<DataHolder>.Instance.allUnitSaveData)
			{
				// Keeps only other copies of the same card id and skips the base itself by its
				// user_item_id. With no match, the list stays empty.
				if (data.unit_id != id || data.user_item_id == uniqueID)
				{
					continue;
				}
				// 編成中のものは選べない
				createMaterialIcon().SetInfo(data, true);
			}
		}
		else
		{
			foreach (v3_character_save_data_ace data in SingletonMonoBehaviour<DataHolder>.Instance.allCharaSaveData)
			{
				if (data.character_id != id || data.user_item_id == uniqueID)
				{
					continue;
				}
				createMaterialIcon().SetInfo(data, true);
			}
		}
	}

	private ReStrengthenIconManager createMaterialIcon()
	{
		// SetParent keeps the world position by default, so local position and scale are reset to
		// fit the content.
		GameObject obj = Instantiate(materialIconPrefab);
		obj.transform.SetParent(materialIconContent);
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		return obj.GetComponent<ReStrengthenIconManager>();
	}

	/// <summary>
	/// 再強化の通信を開始する。交換した枠はベースの値を素材のものに差し替えて送る。
	/// </summary>
	public void StartReStrengthenConnection(bool isUnit)
	{
		// Cleared by the final callback below or by an error callback of this class's threads.
		isRestrengthenConnect = true;
		SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.IntermediateConnect();
		// The ticket is fetched first; the strengthen request builder reads it through
		// GetTicketID.
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
		if (isUnit)
		{
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createStrengthenUnitAceThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
		}
		else
		{
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createStrengthenCharacterAceThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
		}
		// 結果を反映するため読み直す
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createLoadPlayerListThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
		// The ace lists are reloaded so DataHolder and the user data hold the server's updated
		// slots before the callback resets the screen.
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createLoadUnitListAceThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createLoadCharacterListAceThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createCallBackThread(delegate() {
			isRestrengthenConnect = false;
			SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.ClearConnect();
			SingletonMonoBehaviour<ReStrengthenCanvasManager>.Instance.ClearBothRawImage(true);
			SingletonMonoBehaviour<ReStrengthenCanvasManager>.Instance.SetUnderInformation(4);
			SingletonMonoBehaviour<ReStrengthenCanvasManager>.Instance.SetCapital();
		}));
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
	}

	/// <summary>
	/// 所持エースユニットの一覧を読み込む
	/// </summary>
	public NetworkThreadObject createLoadUnitListAceThread(bool dummy = true)
	{
		return new NetworkThreadObject(
			() =>
			{
				v3_load_unit_list_ace_Q q = new v3_load_unit_list_ace_Q();
				q.user_id = LocalSaveData.getUserID();
				// The request lists the item id of every held ace unit, and num is that count cast
				// to short.
				q.make_user_item_ids(GlobalDatas_V3.m_userdata.m_aceUnits.Count);
				for (int i = 0; i < GlobalDatas_V3.m_userdata.m_aceUnits.Count; i++)
				{
					q.user_item_ids[i] = GlobalDatas_V3.m_userdata.m_aceUnits[i].item_id;
				}
				q.num = (short)q.user_item_ids.Length;
				return q;
			},
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
			{
				v3_load_unit_list_ace_R data = (v3_load_unit_list_ace_R)r;
				// The reply updates the shared user data and replaces DataHolder.allUnitSaveData,
				// which CreateMaterialIconList reads.
				GlobalDatas_V3.m_userdata.createDataToServer(data);
				SingletonMonoBehaviour<DataHolder>.Instance.allUnitSaveData = data.unit_array;
			}),
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(() =>
			{
				isRestrengthenConnect = false;
			}),
			dummy);
	}

	/// <summary>
	/// 所持エースキャラの一覧を読み込む
	/// </summary>
	public NetworkThreadObject createLoadCharacterListAceThread(bool dummy = true)
	{
		return new NetworkThreadObject(
			() =>
			{
				v3_load_character_list_ace_Q q = new v3_load_character_list_ace_Q();
				q.user_id = LocalSaveData.getUserID();
				q.make_user_item_ids(GlobalDatas_V3.m_userdata.m_aceChars.Count);
				for (int i = 0; i < GlobalDatas_V3.m_userdata.m_aceChars.Count; i++)
				{
					q.user_item_ids[i] = GlobalDatas_V3.m_userdata.m_aceChars[i].item_id;
				}
				q.num = (short)q.user_item_ids.Length;
				return q;
			},
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
			{
				v3_load_character_list_ace_R data = (v3_load_character_list_ace_R)r;
				GlobalDatas_V3.m_userdata.createDataToServer(data);
				SingletonMonoBehaviour<DataHolder>.Instance.allCharaSaveData = data.character_array;
			}),
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(() =>
			{
				isRestrengthenConnect = false;
			}),
			dummy);
	}

	/// <summary>
	/// ユニットの再強化。枠 0〜2 は武装、3 はアビリティ、4 は必殺技。
	/// </summary>
	public NetworkThreadObject createStrengthenUnitAceThread(bool dummy = true)
	{
		return new NetworkThreadObject(
			() =>
			{
				DataHolder holder = SingletonMonoBehaviour<DataHolder>.Instance;
				v3_unit_save_data_ace baseData = holder.baseUnitSaveData;
				// Only slots whose isWeaponChanged flag is set are overwritten on the base data;
				// the others keep the base values. For example, flags [false, true, false, false,
				// true] copy lastIds[1] into weapon slot 1 and parse lastIds[4] into deathblow_id.
				// isWeaponChanged must be at least as long as lastIds.
				for (int i = 0; i < holder.lastIds.Count; i++)
				{
					if (!holder.isWeaponChanged[i])
					{
						continue;
					}
					if (i < 3)
					{
						baseData.default_weapon_appli_item_ids[i] = holder.lastIds[i];
					}
					else if (i < 4)
					{
						// Ability and deathblow ids are ints, so these lastIds entries must be
						// numeric strings or int.Parse throws.
						baseData.v3_ability_ids[0] = int.Parse(holder.lastIds[i]);
					}
					else
					{
						// AceUnitData の specificAtk_id はセーブデータの deathblow_id
						baseData.deathblow_id = int.Parse(holder.lastIds[i]);
					}
				}

				v3_strengthen_unit_ace_Q q = new v3_strengthen_unit_ace_Q();
				q.user_id = LocalSaveData.getUserID();
				q.ticket_id = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID();
				// Exactly one material is sent: the chosen material ace with its item id, its card
				// id and count 1.
				q.make_ace_material_list(1);
				q.ace_material_list[0].user_item_id = holder.materialUnitSaveData.user_item_id;
				q.ace_material_list[0].appli_item_id = holder.materialUnitSaveData.unit_id;
				q.ace_material_list[0].num = 1;
				q.material_num = 1;
				// The capital sent is DataHolder.needCapital as prepared before this request.
				q.capital = holder.needCapital;
				q.unit_data[0] = baseData;
				return q;
			},
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
			{
			}),
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(() =>
			{
				isRestrengthenConnect = false;
			}),
			dummy);
	}

	/// <summary>
	/// キャラの再強化。枠 0〜2 はスキル、3 はスキルコンビネーション、4 は特攻。
	/// </summary>
	public NetworkThreadObject createStrengthenCharacterAceThread(bool dummy = true)
	{
		return new NetworkThreadObject(
			() =>
			{
				DataHolder holder = SingletonMonoBehaviour<DataHolder>.Instance;
				v3_character_save_data_ace baseData = holder.baseCharaSaveData;
				// Uses the same slot copying as the unit version. Skills go in 0 to 2, the
				// combination id in 3, and a parsed int in 4.
				for (int i = 0; i < holder.lastIds.Count; i++)
				{
					if (!holder.isWeaponChanged[i])
					{
						continue;
					}
					if (i < 3)
					{
						baseData.fulltime_skill_ids[i] = holder.lastIds[i];
					}
					else if (i < 4)
					{
						// Only the first skill combination entry is replaced.
						baseData.skill_combination_appli_item_ids[0] = holder.lastIds[i];
					}
					else
					{
						baseData.v3_suicide_id = int.Parse(holder.lastIds[i]);
					}
				}

				v3_strengthen_character_ace_Q q = new v3_strengthen_character_ace_Q();
				q.user_id = LocalSaveData.getUserID();
				q.ticket_id = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID();
				q.make_ace_material_list(1);
				q.ace_material_list[0].user_item_id = holder.materialCharaSaveData.user_item_id;
				q.ace_material_list[0].appli_item_id = holder.materialCharaSaveData.character_id;
				q.ace_material_list[0].num = 1;
				q.material_num = 1;
				q.capital = holder.needCapital;
				q.character_data[0] = baseData;
				return q;
			},
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
			{
			}),
			SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(() =>
			{
				isRestrengthenConnect = false;
			}),
			dummy);
	}
}
