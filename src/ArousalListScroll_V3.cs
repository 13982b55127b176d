/*
 * Builds the scrolling icon grid for the user's ace characters or ace units on the arousal screen.
 * setDatas caches a list and its tap delegate for each tab, and ChangeTab later rebuilds the grid
 * from the cached pair. Each setScrollView clears the grid, updates the owned/storage counter and
 * turns each record into a ListIconData_V3. An icon is masked when its level differs from its cap,
 * when there is no arousal entry for its id, or when any required material is short. init then
 * creates the icons from one prefab and marks why each is blocked. Icons without an arousal entry
 * get no tap delegate. viewName records which kind is shown, so InfomationTextUpdate can choose
 * the matching information text.
 */
using UnityEngine;

public class ArousalListScroll_V3 : MonoBehaviour {
	//アイコンサイズ
	private const float SmallIconCellWidth = 75.0f;
	private const float SmallIconCellHeight = 75.0f;

	[SerializeField] private ArousalSceneManager_V3 arousalManager;
	[SerializeField] private Transform content;
	[SerializeField] private GameObject listIconObj;
	[SerializeField] private UnityEngine.UI.Image UnitListImage;
	[SerializeField] private UnityEngine.UI.Image CharListImage;
	[SerializeField] private UnityEngine.UI.Image UnitListTabImage;
	[SerializeField] private UnityEngine.UI.Image CharListTabImage;
	[SerializeField] private ListLimit_V3 listLimit;
	[SerializeField] private ArousalListSortPopup_V3 listSort;
	/// <summary>
	/// One overlay per tab, by index. ChangeTab hides the selected tab's overlay and shows all the
	/// others.
	/// </summary>
	[SerializeField] private System.Collections.Generic.List<GameObject> tabGrayList = new System.Collections.Generic.List<GameObject>();


	//現在のタブ
	public EditListScroll_V3.ListMember viewName;

	//Infomationパネル
	private InformationPanel_V3 informationPanel;
	
	//エイスキャラ
	private System.Collections.Generic.List<AceCharData> charDatas;
	private System.Collections.Generic.List<AceUnitData> unitDatas;

	/// <summary>
	/// Cached by setDatas and setScrollView so that ChangeTab can rebuild a tab with its original
	/// delegate.
	/// </summary>
	private EditIcon_V3.GetItemID charCloseDelegate;
	private EditIcon_V3.GetItemID unitCloseDelegate;
	
	//タブ切り替え
	public void ChangeTab(int tabNum){
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE (SingletonMonoBehaviour<SoundManager_V3>.Instance.System_SE);

		//タブのグレー切り替え
		for(int i = 0; i < tabGrayList.Count; i++){
			tabGrayList[i].SetActive(tabNum == i?false:true);
		}

		// Unity's Destroy takes effect at the end of the frame, so the old icons are removed
		// around the same time the new ones are added.
		foreach(Transform child in content){
			Destroy(child.gameObject);
		}
		
		// Tab 0 shows units and tab 1 shows characters. Any other number only clears the grid and
		// updates the overlays.
		switch(tabNum){
		case 0:
			this.setScrollView(unitDatas, unitCloseDelegate);
			// ソート条件のリセット
			listSort.SelectSort (EditListScroll_V3.ListMember.AceUnit);
			break;
		case 1:
			this.setScrollView(charDatas, charCloseDelegate);
			// ソート条件のリセット
			listSort.SelectSort (EditListScroll_V3.ListMember.AceChar);
			break;
		default:
			break;
		}
	}
	
	// ListScrollViewのアイコン表示データの作成　
	public void setDatas(System.Collections.Generic.List<AceCharData> datas, EditIcon_V3.GetItemID closeDelegate){
		// Only caches the data; nothing is built until ChangeTab or setScrollView is called.
		this.charDatas = datas;
		this.charCloseDelegate = closeDelegate;
	}
	public void setScrollView(System.Collections.Generic.List<AceCharData> datas, EditIcon_V3.GetItemID closeDelegate){
		this.charDatas = datas;
		this.charCloseDelegate = closeDelegate;
		System.Collections.Generic.List<ListIconData_V3> iconDatas = new System.Collections.Generic.List<ListIconData_V3>();
		System.Collections.Generic.List<string> itemIDDatas = new System.Collections.Generic.List<string>();
		
		UnitListImage.enabled = false;
		CharListImage.enabled = true;
		foreach(Transform child in content){
			Destroy(child.gameObject);
		}
		// Shows the number of owned characters against the storage capacity.
		listLimit.Set (GlobalDatas_V3.m_userdata.m_aceChars.Count.ToString (), GlobalDatas_V3.m_userdata.m_aceChar_storage.ToString ());
		foreach(AceCharData datums in datas){
			ListIconData_V3 iconData = new ListIconData_V3();
			// For example, id 12 gives TEXTURE_PATH followed by "tip/chara/ct_12.png".
			string texturePath = GameResourcesRoot.TEXTURE_PATH + "tip/chara/ct_"+datums.id+".png";
			UnityEngine.Texture texture = IResTextureManager.getTexture(texturePath);
			iconData.texture = texture;
			// Any non-zero lock_flag counts as locked.
			if(datums.lock_flag == 0){
				iconData.Lock = false;
			} else {
				iconData.Lock = true;
			}
			iconData.Status = 0;
			
			//現値設定
			AceCharaObject obj = AceCharaObject.createObject(datums.item_id);
			
			//ID設定
			iconData.ID = datums.id;
			iconData.Level = datums.level;
			iconData.WakeRank = obj.getWakeRank();
			iconData.Cost = obj.getCost();
			iconData.Defense = obj.getDefence();
			iconData.Avoid = obj.getAbs();
			iconData.SeriesNum = obj.getSeries();
			
			//Item_ID
			iconData.IconAceCaraObject = obj;
			iconData.kind = ListIconData_V3.Kind.AceCharacter;
			// True whenever the current level differs from the level cap, for example level 40
			// with cap 50.
			bool levelCapCheck = (obj.getLevelcap() != obj.getLevel());
			// True when the scene manager has no arousal entry keyed by this id's string form.
			bool arousalCheck = !arousalManager.m_ArousalDataList.ContainsKey(datums.id.ToString());
			bool arousalIngresCheck = false;
			if(!arousalCheck)
			{
				// Checks each required material against what the user holds. Type 3 materials are
				// counted in unit saves when ace_type is 1 and in character saves otherwise; every
				// other type is counted in V3 item saves. One shortfall is enough to set
				// arousalIngresCheck.
				for (int i = 0;i < arousalManager.m_ArousalDataList[datums.id.ToString()].material_array_num;i++)
				{
					//ユニットの時チェック
					if(arousalManager.m_ArousalDataList[datums.id.ToString()].use_material_type_array[i] == 3)
					{
						//エースリアキャラ
						if(arousalManager.m_ArousalDataList[datums.id.ToString()].ace_type == 1)
						{
							int australCount = GlobalDatas_V3.m_userdata.searchAppliIDUnitSaveData(arousalManager.m_ArousalDataList[datums.id.ToString()].material_appli_item_id_array[i]);
							if(australCount < arousalManager.m_ArousalDataList[datums.id.ToString()].use_material_num_array[i])
							{
								arousalIngresCheck = true;
							}
						}
						else
						{
							int australCount = GlobalDatas_V3.m_userdata.searchAppliIDCharaSaveData(arousalManager.m_ArousalDataList[datums.id.ToString()].material_appli_item_id_array[i]);
							if(australCount < arousalManager.m_ArousalDataList[datums.id.ToString()].use_material_num_array[i])
							{
								arousalIngresCheck = true;
							}
						}
					} 
					else
					{
						int australCount = GlobalDatas_V3.m_userdata.searchAppliIDV3ItemSaveData(arousalManager.m_ArousalDataList[datums.id.ToString()].material_appli_item_id_array[i]);
						if(australCount < arousalManager.m_ArousalDataList[datums.id.ToString()].use_material_num_array[i])
						{
							arousalIngresCheck = true;
						}
					}
				}
			}
			// Any one reason masks the icon. For example, level at cap, entry present and one
			// material held 1 of 2 gives true.
			iconData.Mask = levelCapCheck | arousalCheck | arousalIngresCheck;
			iconDatas.Add(iconData);
			itemIDDatas.Add(datums.item_id);
		}
		
		// 1セルあたりのサイズを変更
		content.GetComponent<UnityEngine.UI.GridLayoutGroup>().cellSize  = new Vector2(SmallIconCellWidth, SmallIconCellHeight);
		
		// The item IDs stay in the same order as iconDatas, so init can pair them by index.
		this.init(iconDatas, itemIDDatas, closeDelegate, EditListScroll_V3.ListMember.AceChar);
	}
	
	public void setDatas(System.Collections.Generic.List<AceUnitData> datas, EditIcon_V3.GetItemID closeDelegate){
		this.unitDatas = datas;
		this.unitCloseDelegate = closeDelegate;
	}
	public void setScrollView(System.Collections.Generic.List<AceUnitData> datas, EditIcon_V3.GetItemID closeDelegate){
		this.unitDatas = datas;
		this.unitCloseDelegate = closeDelegate;
		System.Collections.Generic.List<ListIconData_V3> iconDatas = new System.Collections.Generic.List<ListIconData_V3>();
		System.Collections.Generic.List<string> itemIDDatas = new System.Collections.Generic.List<string>();

		UnitListImage.enabled = true;
		CharListImage.enabled = false;
		
		foreach(Transform child in content){
			Destroy(child.gameObject);
		}
		
		// Same as the character list, but the counter shows owned units against unit storage.
		listLimit.Set (GlobalDatas_V3.m_userdata.m_aceUnits.Count.ToString (), GlobalDatas_V3.m_userdata.m_aceUnit_storage.ToString ());
		foreach(AceUnitData datums in datas){
			ListIconData_V3 iconData = new ListIconData_V3();
			// Unit icons use the "tip/unit/mst_" prefix in place of the character one.
			string texturePath = GameResourcesRoot.TEXTURE_PATH + "tip/unit/mst_"+datums.id+".png";
			UnityEngine.Texture texture = IResTextureManager.getTexture(texturePath);
			iconData.texture = texture;
			if(datums.lock_flag == 0){
				iconData.Lock = false;
			} else {
				iconData.Lock = true;
			}
			iconData.Status = 0;
			
			//現値設定
			AceMSObject obj = AceMSObject.createObject(datums.item_id);
			
			//ID設定
			iconData.ID = datums.id;
			iconData.Level = datums.level;
			iconData.WakeRank = obj.getWakeRank();
			iconData.Defense = obj.getDefence();
			iconData.Avoid = obj.getAbs();
			iconData.Cost = obj.getCost();
			iconData.SeriesNum = obj.getSeries();
			
			//Item_ID
			iconData.IconAceUnitObject = obj;
			iconData.kind = ListIconData_V3.Kind.AceUnit;
			bool levelCapCheck = (obj.getLevelcap() != obj.getLevel());
			// The mask rules match the character overload, using the AceMSObject data.
			bool arousalCheck = !arousalManager.m_ArousalDataList.ContainsKey(datums.id.ToString());
			bool arousalIngresCheck = false;
			if(!arousalCheck)
			{
				for (int i = 0;i < arousalManager.m_ArousalDataList[datums.id.ToString()].material_array_num;i++)
				{
					//ユニットの時チェック
					if(arousalManager.m_ArousalDataList[datums.id.ToString()].use_material_type_array[i] == 3)
					{
						//エースリアキャラ（ユニットの合成用アイテム）
						if(arousalManager.m_ArousalDataList[datums.id.ToString()].ace_type == 1)
						{
							//ユニットの持っている合成素材をチェック
							int australCount = GlobalDatas_V3.m_userdata.searchAppliIDUnitSaveData(arousalManager.m_ArousalDataList[datums.id.ToString()].material_appli_item_id_array[i]);
							if(australCount < arousalManager.m_ArousalDataList[datums.id.ToString()].use_material_num_array[i])
							{
								arousalIngresCheck = true;
							}
						}
						else
						{
							int australCount = GlobalDatas_V3.m_userdata.searchAppliIDCharaSaveData(arousalManager.m_ArousalDataList[datums.id.ToString()].material_appli_item_id_array[i]);
							if(australCount < arousalManager.m_ArousalDataList[datums.id.ToString()].use_material_num_array[i])
							{
								arousalIngresCheck = true;
							}
						}
					} 
					else
					{
						//V3アイテムの時チェック
						int australCount = GlobalDatas_V3.m_userdata.searchAppliIDV3ItemSaveData(arousalManager.m_ArousalDataList[datums.id.ToString()].material_appli_item_id_array[i]);
						if(australCount < arousalManager.m_ArousalDataList[datums.id.ToString()].use_material_num_array[i])
						{
							arousalIngresCheck = true;
						}
					}
				}
			}

			iconData.Mask = levelCapCheck | arousalCheck | arousalIngresCheck;
			iconDatas.Add(iconData);
			itemIDDatas.Add(datums.item_id);
		}
		
		// 1セルあたりのサイズを変更
		content.GetComponent<UnityEngine.UI.GridLayoutGroup>().cellSize  = new Vector2(SmallIconCellWidth, SmallIconCellHeight);
		
		// Calls init with the AceUnit kind, which sets viewName for the information text.
		this.init(iconDatas, itemIDDatas, closeDelegate, EditListScroll_V3.ListMember.AceUnit);
	}
	
	// アイコンの状態を作成する
	public void init(System.Collections.Generic.List<ListIconData_V3> iconDatas, System.Collections.Generic.List<string> itemIDDatas, EditIcon_V3.GetItemID closeDelegate, EditListScroll_V3.ListMember name){
		System.Collections.Generic.Dictionary<string, System.Object> blockDatas = new System.Collections.Generic.Dictionary<string, System.Object>();
		UnityEngine.Object obj = new UnityEngine.Object();
		viewName = name;
		

		
		// Both kinds use the same listIconObj prefab.
		switch (name) {
		case EditListScroll_V3.ListMember.AceUnit:
			obj = listIconObj;
			break;
		case EditListScroll_V3.ListMember.AceChar:
			obj = listIconObj;
			break;
		default:
			break;
		}
		

		for(int i = 0; i<iconDatas.Count; i++){
			GameObject iconObject = Instantiate(obj) as GameObject;
			// After the icon is parented under content, local position and scale are reset, so the
			// GridLayoutGroup controls where it sits.
			iconObject.transform.SetParent(content);
			iconObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			iconObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			iconObject.gameObject.name = "ListIcon";
			iconObject.GetComponent<EditIcon_V3>().itemID = itemIDDatas[i];
			iconObject.GetComponent<ListIcon_V3>().data = iconDatas[i];
			// UpdateIcon runs after data is assigned, so the icon draws from this entry.
			iconObject.GetComponent<ListIcon_V3>().UpdateIcon();

			// The level check is recomputed here from the stored object, because Mask alone does
			// not say which reason applied.
			bool levelCapCheck = false;
			if(iconDatas[i].kind == ListIconData_V3.Kind.AceCharacter){
				levelCapCheck = (iconDatas[i].IconAceCaraObject.getLevelcap() != iconDatas[i].IconAceCaraObject.getLevel());
			} else {
				levelCapCheck = (iconDatas[i].IconAceUnitObject.getLevelcap() != iconDatas[i].IconAceUnitObject.getLevel());
			}
			iconObject.GetComponent<ArousalIconControll_V3>().SetState(iconDatas[i].WakeRank,iconDatas[i].ID,iconDatas[i].SeriesNum,false,false);
			// There are three cases. With no arousal entry, the first flag is set and the icon
			// gets no getItemID delegate. A masked icon below its cap gets the second flag, and a
			// masked icon at its cap, short only on materials, gets the third. Both masked cases
			// stay tappable.
			if(!arousalManager.m_ArousalDataList.ContainsKey(iconDatas[i].ID.ToString()))
			{
				iconObject.GetComponent<ArousalIconControll_V3>().SetMutual(true,false,false);
				iconObject.transform.FindChild("Mask").gameObject.SetActive(true);
			}
			else if (iconDatas [i].Mask)
			{
				if(levelCapCheck)
				{
					iconObject.GetComponent<ArousalIconControll_V3>().SetMutual(false,true,false);
				}
				else
				{
					iconObject.GetComponent<ArousalIconControll_V3>().SetMutual(false,false,true);
				}
				iconObject.transform.FindChild("Mask").gameObject.SetActive(true);
				iconObject.GetComponent<EditIcon_V3>().getItemID = closeDelegate;
			} else {
				// Unmasked icons just get the delegate, with no SetMutual call beyond the SetState
				// above.
				iconObject.GetComponent<EditIcon_V3>().getItemID = closeDelegate;
			}
		}
	}

	// インフォメーションテキストの更新
	public void InfomationTextUpdate()
	{
		// The panel is found by scene path once, then cached for later calls.
		if(informationPanel == null)
		{
			informationPanel = GameObject.Find("Canvas/InformationPanel").GetComponent<InformationPanel_V3>();
		}
		switch(viewName){
		case EditListScroll_V3.ListMember.AceUnit:
			if(informationPanel != null)
			{
				informationPanel.SetText(informationPanel.ListScene_Text_AceUnit);
			}
			break;
		case EditListScroll_V3.ListMember.AceChar:
			if(informationPanel != null)
			{
				informationPanel.SetText(informationPanel.ListScene_Text_AceCharacter);
			}
			break;
		default:
			break;
		}
	}

	public void InfomationSortText(bool activeFlg)
	{
		// Relies on the panel already being cached by an earlier InfomationTextUpdate; until then,
		// this call does nothing.
		if(informationPanel != null && activeFlg)
		{
			informationPanel.SetText(informationPanel.ListScene_Text_SortPopup);
		}
	}
}
