/*
 * Shows the player's owned collections (ships, option parts, units, characters, ace units and
 * characters, items, cores and running tasks) one page at a time in a fixed grid of icon slots,
 * working with the PageListTab singleton that owns tabs, page numbers and selection counts.
 * CreateCurrentTypeList rebuilds the list for currentType by applying a series filter, then an
 * attribute filter, and on the StepUp arousal tab a material rule. GoToIndexPage then passes
 * through SetPage and SetIcons, which walk the slots and use the shared currentIndex cursor that
 * ExchangeIconData and CheckUsing read. The CreateListBySpecificData overloads open a popup with
 * caller-supplied data instead. In the development scene, paging walks series and sub-pages
 * through ShowDataStructs, and the toggle methods switch slots between button and checkbox
 * selection.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using static PrilaLio.GameConnectProt;

/// <summary>
/// Other scripts reach this component through the singleton Instance, and so do several lines of
/// this class.
/// </summary>
public class PageListPageManager : SingletonMonoBehaviour<PageListPageManager>
{
	/// <summary>
	/// One-based number of the page on screen, read outside through CurrentPage.
	/// </summary>
	[SerializeField]
	private int currentPage = 1;
	/// <summary>
	/// Sub-page within the current series in the development scene, passed to
	/// ShowDataStructs.Rebuild.
	/// </summary>
	private int currentSeriesPage = 1;
	/// <summary>
	/// Shared cursor: SetIcons sets it before each ExchangeIconData call, and ExchangeIconData and
	/// CheckUsing index the active list with it, so it only has meaning during that loop.
	/// </summary>
	[SerializeField]
	private int currentIndex = 0;
	/// <summary>
	/// Page count, taken from PageListTab, computed from an item count, or set to the number of
	/// series entries in the development scene.
	/// </summary>
	[SerializeField]
	private int maxPage = 1;

	/// <summary>
	/// Each list holds what its tab shows. When no filter applies it is assigned the user-data list
	/// itself, so both names refer to one instance.
	/// </summary>
	public List<ShipData> shipList = new List<ShipData>();
	public List<OpData> optionPartList = new List<OpData>();
	public List<UnitData> unitList = new List<UnitData>();
	public List<CharData> charaList = new List<CharData>();
	public List<AceUnitData> aceUnitList = new List<AceUnitData>();
	public List<AceCharData> aceCharaList = new List<AceCharData>();
	public List<ItemData> itemList = new List<ItemData>();
	public List<V3ItemData> coreList = new List<V3ItemData>();

	/// <summary>
	/// Selects which list and which branch every switch in this class uses.
	/// </summary>
	public PageListTab.TABTYPE currentType;

	/// <summary>
	/// Series selection kept per tab. OnDisable empties it.
	/// </summary>
	private Dictionary<PageListTab.TABTYPE, int> seriesFilters = new Dictionary<PageListTab.TABTYPE, int>();
	public int CurrentPage { get { return currentPage; } }

	/// <summary>
	/// Series number maps to the entries to show. SetSeriesIcons and SetCurrentTab read these
	/// dictionaries.
	/// </summary>
	private Dictionary<byte, List<DevelopmentSceneManager_V3.ShowDataStructs>> showUnitData;
	private Dictionary<byte, List<DevelopmentSceneManager_V3.ShowDataStructs>> showCharaData;
	private Dictionary<byte, List<DevelopmentSceneManager_V3.ShowDataStructs>> showExecuteData;

	/// <summary>
	/// A null filter means the tab skips attribute filtering.
	/// </summary>
	public UnitFilterMenu.UnitFilterContent unitFilter;
	public CharaFilterMenu.CharaFilterContent charaFilter;
	public FilterObject_V3.AceUnitFilterContent aceUnitFilter;
	public FilterObject_V3.AceCharaFilterContent aceCharaFilter;

	public ShipFilterMenu.ShipFilterContent shipFilter;

	/// <summary>
	/// Zero means no series filter. The getter returns 0 for a tab that was never set, and the
	/// setter writes only the entry for currentType, so each tab keeps its own choice. For example,
	/// setting 5 on MS leaves CHARA at 0.
	/// </summary>
	public int seriesFilterNum
	{
		get
		{
			if (!seriesFilters.ContainsKey(currentType)) { return 0; }
			return seriesFilters[currentType];
		}
		set
		{
			seriesFilters[currentType] = value;
		}
	}

	/// <summary>
	/// Parent of the slot objects the toggle methods visit. Those loops use child indices 0 to 23.
	/// </summary>
	[SerializeField]
	private Transform contentTransform;
	[SerializeField]
	private GameObject seriesFilterObj;

	/// <summary>
	/// True only while ResetToggleWithCountKeep is changing toggle states itself.
	/// </summary>
	public bool isToggleChangedByScript;
	public bool haveFrontImage;

	/// <summary>
	/// Set by the dictionary overload of CreateListBySpecificData. It switches SetPage and paging
	/// to series mode and makes ExchangeToggle return at once.
	/// </summary>
	public bool IsDevelopScene;

	public bool isUnitInDuringTab;

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Leaves selection mode, restoring slot buttons, and drops every tab's series choice, so the
	/// next opening starts unfiltered.
	/// </summary>
	private void OnDisable()
	{
		ExchangeToggle(false);
		seriesFilters = new Dictionary<PageListTab.TABTYPE, int>();
	}

	/// <summary>
	/// Series name table, loaded on first use by CreateCurrentTypeList and kept afterwards.
	/// </summary>
	private IResXmlReader.ReadData data = null;

	/// <summary>
	/// Rebuilds the list for currentType without drawing icons. A later GoToIndexPage or UpdatePage
	/// shows the result.
	/// </summary>
	public void CreateCurrentTypeList()
	{
		//do not use series filter
		if(seriesFilterNum == 0)
		{
			seriesFilterObj.SetActive(false);
		}
		//series filter
		else
		{
			// The XML is read only once, on the first call that has a series filter set.
			if(data == null)
			{
				data = IResXmlReader.loadGetDataList(GameResourcesRoot.DATA_BASE_PATH + "SeriesList.xml", false);
			}
			// The lookup key joins the series number to a fixed prefix, so series 3 reads
			// "SL/ID3".
			string seriesName = data.getData("SL/ID" + seriesFilterNum);
			seriesFilterObj.SetActive(true);
			seriesFilterObj.transform.GetComponent<FitTextScroll_V3>().SetText(seriesName);
		}

		int haveNum = 0;
		int maxNum = 0;

		switch (currentType)
		{
			case PageListTab.TABTYPE.SHIP:
				//series filter
				if (seriesFilterNum == 0){ shipList = GlobalDatas.m_userdata.m_ships; }
				else
				{
					// Builds a game object from each owned ship's item_id and keeps the save
					// record whose series matches.
					var seriesShipList = new List<ShipData>();
					for(int i = 0; i < GlobalDatas.m_userdata.m_ships.Count; i++)
					{
						var shipData = WSObject.createObject(GlobalDatas.m_userdata.m_ships[i].item_id);
						if(shipData.getSeries() == seriesFilterNum){ seriesShipList.Add(GlobalDatas.m_userdata.m_ships[i]); }
					}
					shipList = seriesShipList;
				}
				
				//attribute filter
				if(shipFilter != null)
				{
					// Converts records to objects, filters them, and maps them back with
					// getSaveData, so the result is a new list rather than the user-data list.
					var filteredObject = shipList.Select(data => WSObject.createObject(data.item_id)).ToList();
					shipList = FilterObject.Filter(filteredObject, shipFilter).Select(data => data.getSaveData()).ToList();
				}
				haveNum = shipList.Count;
				maxNum = GlobalDatas.m_userdata.m_ship_storage;
				break;
			case PageListTab.TABTYPE.OP:
				optionPartList = GlobalDatas.m_userdata.m_ops;
				haveNum = optionPartList.Count;
				maxNum = GlobalDatas.m_userdata.m_op_storage;
				break;
			case PageListTab.TABTYPE.ITEM:
				itemList = GlobalDatas.m_userdata.m_items;

				foreach (ItemData i in itemList)
				{
					haveNum += i.m_num;
				}
				// Each owned item kind counts as a capacity of 999. For example, 4 kinds give
				// 3996.
				maxNum = itemList.Count * 999;
				break;
			case PageListTab.TABTYPE.CORE:
				coreList = ListContent_V3.getAllUserCoreItemDataList();
				foreach (V3ItemData i in coreList)
				{
					// Each core stack counts as at most 9999. A stack of 12000 adds 9999, and a
					// stack of 500 adds 500.
					if (i.m_num < 10000)
                    {
						haveNum += i.m_num;
					}
					else
					{
						haveNum += 9999;
					}
				}
				maxNum = coreList.Count * 9999;
				break;
			case PageListTab.TABTYPE.MS:
				//series filter
				if (seriesFilterNum == 0){ unitList = GlobalDatas.m_userdata.m_units; }
				else
				{
					var seriesUnitList = new List<UnitData>();
					for(int i = 0; i < GlobalDatas.m_userdata.m_units.Count; i++)
					{
						var unitData = MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id);
						if(unitData.getSeries() == seriesFilterNum){ seriesUnitList.Add(GlobalDatas.m_userdata.m_units[i]); }
					}
					unitList = seriesUnitList;
				}
				
				//attribute filter
				if(unitFilter != null)
				{
					var filteredObject = unitList.Select(data => MSObject.createObject(data.item_id)).ToList();
					unitList = FilterObject.Filter(filteredObject, unitFilter).Select(data => data.getSaveData()).ToList();
				}
				haveNum = unitList.Count;
				maxNum = GlobalDatas.m_userdata.m_unit_storage;
				break;
			case PageListTab.TABTYPE.CHARA:
				//series filter
				if (seriesFilterNum == 0){ charaList = GlobalDatas.m_userdata.m_chars; }
				else
				{
					var seriesCharList = new List<CharData>();
					for(int i = 0; i < GlobalDatas.m_userdata.m_chars.Count; i++)
					{
						var charData = CharaObject.createObject(GlobalDatas.m_userdata.m_chars[i].item_id);
						if(charData.getSeries() == seriesFilterNum){ seriesCharList.Add(GlobalDatas.m_userdata.m_chars[i]); }
					}
					charaList = seriesCharList;
				}
				
				//attribute filter
				if(charaFilter != null)
				{
					var filteredObject = charaList.Select(data => CharaObject.createObject(data.item_id)).ToList();
					charaList = FilterObject.Filter(filteredObject, charaFilter).Select(data => data.getSaveData()).ToList();
				}
				haveNum = charaList.Count;
				maxNum = GlobalDatas.m_userdata.m_char_storage;
				break;
			case PageListTab.TABTYPE.ACEMS:
				//series filter
				if (seriesFilterNum == 0){ aceUnitList = GlobalDatas_V3.m_userdata.m_aceUnits; }
				else
				{
					var seriesAceUnitList = new List<AceUnitData>();
					for(int i = 0; i < GlobalDatas_V3.m_userdata.m_aceUnits.Count; i++)
					{
						var aceUnitData = AceMSObject.createObject(GlobalDatas_V3.m_userdata.m_aceUnits[i].item_id);
						if(aceUnitData.getSeries() == seriesFilterNum){ seriesAceUnitList.Add(GlobalDatas_V3.m_userdata.m_aceUnits[i]); }
					}
					aceUnitList = seriesAceUnitList;
				}
				
				//attribute filter
				if(aceUnitFilter != null)
				{
					var filteredObject = aceUnitList.Select(data => AceMSObject.createObject(data.item_id)).ToList();
					aceUnitList = FilterObject_V3.Filter(filteredObject, aceUnitFilter).Select(data => data.getSaveData()).ToList();
				}
				//不要量なら解放後退避出来る機体は出さない処理。
				if (SceneManager.GetActiveScene().name == "StepUpScene_V3" && StepUpSceneManager_V3.CurrentTabType == StepUpSceneManager_V3.StepUpTabType.Arousal)
				{
					aceUnitList = aceUnitList.Where
					(
						unit =>
						{
							if (AceMSObject.createObject(unit.item_id).getWakeRank() >= 4) { return true; }
							// Looks up the scene object by name for every unit below rank 4, so an
							// object named ArousalSceneManager with that component must exist
							// while this tab is open.
							var arousalItems = GameObject.Find("ArousalSceneManager").GetComponent<ArousalSceneManager_V3>().SearchArouseListByID(unit.id.ToString());
							return arousalItems.Any
							(
								r =>
								{
									//解放アイテムが０
									if (r.material_appli_item_id_array.Length <= 0)
									{
										//使い道がないので
										return false;
									}
									return true;
								}
							);
						}
					).ToList();
				}
				haveNum = aceUnitList.Count;
				maxNum = GlobalDatas_V3.m_userdata.m_aceUnit_storage;
				break;
			case PageListTab.TABTYPE.ACECHARA:
				//series filter
				if (seriesFilterNum == 0){ aceCharaList = GlobalDatas_V3.m_userdata.m_aceChars; }
				else
				{
					var seriesAceCharaList = new List<AceCharData>();
					for(int i = 0; i < GlobalDatas_V3.m_userdata.m_aceChars.Count; i++)
					{
						var aceCharData = AceCharaObject.createObject(GlobalDatas_V3.m_userdata.m_aceChars[i].item_id);
						if(aceCharData.getSeries() == seriesFilterNum){ seriesAceCharaList.Add(GlobalDatas_V3.m_userdata.m_aceChars[i]); }
					}
					aceCharaList = seriesAceCharaList;
				}
				
				//attribute filter
				if(aceCharaFilter != null)
				{
					var filteredObject = aceCharaList.Select(data => AceCharaObject.createObject(data.item_id)).ToList();
					aceCharaList = FilterObject_V3.Filter(filteredObject, aceCharaFilter).Select(data => data.getSaveData()).ToList();
				}
				//不要量なら解放後退避出来る機体は出さない処理。
				if (SceneManager.GetActiveScene().name == "StepUpScene_V3" && StepUpSceneManager_V3.CurrentTabType == StepUpSceneManager_V3.StepUpTabType.Arousal)
				{
					aceCharaList = aceCharaList.Where
					(
						chara =>
						{
							// Same rank and material rule as the ace unit branch, applied to ace
							// characters.
							if (AceCharaObject.createObject(chara.item_id).getWakeRank() >= 4) { return true; }
							var arousalItems = GameObject.Find("ArousalSceneManager").GetComponent<ArousalSceneManager_V3>().SearchArouseListByID(chara.id.ToString());
							return arousalItems.Any
							(
								r =>
								{
									//解放アイテムが０
									if (r.material_appli_item_id_array.Length <= 0)
									{
										//使い道がないので
										return false;
									}
									return true;
								}
							);
						}
					).ToList();
				}
				haveNum = aceCharaList.Count;
				maxNum = GlobalDatas_V3.m_userdata.m_aceChar_storage;
				break;
			case PageListTab.TABTYPE.DURING:
				// Task rows come from the During tab object, which SetPage and ExchangeIconData
				// read directly.
				if(Application.loadedLevelName == "JunkScene_V3")
				{
					CreateJunkTaskList();
				}
				maxPage = 1;
				break;
		}

		// For every tab, including DURING, the page count ends up as PageListTab's CuurentMaxPage.
		maxPage = SingletonMonoBehaviour<PageListTab>.Instance.CuurentMaxPage;

	}

	/// <summary>
	/// A page below 1 only resets currentPage to 1 and returns without redrawing. There is no upper
	/// bound here, so OnClickNextPage checks maxPage first. Order: tell PageListTab, store the
	/// page, update the arrow buttons, then fill the slots.
	/// </summary>
	public void GoToIndexPage(int in_page)
	{
		if (in_page < 1)
		{
			currentPage = 1;
			return;
		}

		SingletonMonoBehaviour<PageListTab>.Instance.SetSpecificPageNumber(in_page);

		currentPage = in_page;

		UpdatePageButton();

		SetPage(in_page);
	}

	/// <summary>
	/// Maps position to button states: first of many gives (false, true), last of many gives (true,
	/// false), a single page gives (false, false), and anything else gives (true, true). Page 3 of
	/// 5 falls through to (true, true).
	/// </summary>
	public void UpdatePageButton()
	{
		if (currentPage == 1 && (SingletonMonoBehaviour<PageListTab>.Instance.CuurentMaxPage != 1))
		{
			SingletonMonoBehaviour<PageListTab>.Instance.CheckButtonGray(false, true);
		}
		else if (currentPage == SingletonMonoBehaviour<PageListTab>.Instance.CuurentMaxPage && (SingletonMonoBehaviour<PageListTab>.Instance.CuurentMaxPage != 1))
		{
			SingletonMonoBehaviour<PageListTab>.Instance.CheckButtonGray(true, false);
		}
		else if (currentPage == 1 && SingletonMonoBehaviour<PageListTab>.Instance.CuurentMaxPage == 1)
		{
			SingletonMonoBehaviour<PageListTab>.Instance.CheckButtonGray(false, false);
		}
		else
		{
			SingletonMonoBehaviour<PageListTab>.Instance.CheckButtonGray(true, true);
		}
	}

	private void SetPage(int in_page)
	{
		// Pages hold 24 entries, or 20 for ships. Page 3 starts at index 48, or 40 for ships.
		int startIndex = (in_page - 1) * 24;

		switch (currentType)
		{
			case PageListTab.TABTYPE.SHIP:
				startIndex = (in_page - 1) * 20;
				SetIcons(shipList.Count, startIndex);
				break;
			case PageListTab.TABTYPE.OP:
				SetIcons(optionPartList.Count, startIndex);
				break;
			case PageListTab.TABTYPE.MS:
				SetIcons(unitList.Count, startIndex);
				break;
			case PageListTab.TABTYPE.CHARA:
				SetIcons(charaList.Count, startIndex);
				break;
			case PageListTab.TABTYPE.ACEMS:
				// In the development scene the ace tabs and EXECUTE are drawn per series instead
				// of per slot. EXECUTE draws nothing outside that scene.
				if (IsDevelopScene) SetSeriesIcons(currentType);
				else SetIcons(aceUnitList.Count, startIndex);
				break;
			case PageListTab.TABTYPE.ACECHARA:
				if (IsDevelopScene) SetSeriesIcons(currentType);
				else SetIcons(aceCharaList.Count, startIndex);
				break;
			case PageListTab.TABTYPE.ITEM:
				SetIcons(itemList.Count, startIndex);
				break;
			case PageListTab.TABTYPE.CORE:
				SetIcons(coreList.Count, startIndex);
				break;
			case PageListTab.TABTYPE.DURING:
				// The task count is read from the During child of PageListTab.
				SetIcons(SingletonMonoBehaviour<PageListTab>.Instance.transform.FindChild("During").GetComponent<DuringExecutionTab>().GetTaskNum(), startIndex);
				break;
			case PageListTab.TABTYPE.EXECUTE:
				if (IsDevelopScene) SetSeriesIcons(currentType);
				break;
		}

		// After a redraw in selection mode, checkmarks are restored from the kept selection.
		if (SingletonMonoBehaviour<PageListTab>.Instance.isToggle)
		{
			SetToggle();
		}
	}

	private void SetToggle()
	{
		ResetToggleWithCountKeep();
	}

	/// <summary>
	/// Slots are the children of this object's first grandchild. For ships, slots 20 to 23 are
	/// hidden and only 20 are filled. Slot i shows element startIndex + i, or is hidden past the
	/// end. With 30 items on page 2, slots 0 to 5 show items 24 to 29 and slots 6 to 23 are hidden.
	/// </summary>
	private void SetIcons(int in_count, int startIndex)
	{
		int offSidePictureNum = 24;
		
		if (currentType == PageListTab.TABTYPE.SHIP)
		{
			offSidePictureNum = 20;
			
			for (int i = offSidePictureNum; i < 24; i++)
			{
				var targetIcon = transform.GetChild(0).GetChild(0).GetChild(i).GetComponent<ListIcon_V3>();
				targetIcon.gameObject.SetActive(false);
			}
		}
		
		for (int i = 0; i < offSidePictureNum; i++)
		{
			var targetIcon = transform.GetChild(0).GetChild(0).GetChild(i).GetComponent<ListIcon_V3>();

			currentIndex = startIndex + i;

			if (currentIndex >= in_count)
			{
				targetIcon.gameObject.SetActive(false);
			}
			else
			{
				// Activates a slot only when it is inactive in the hierarchy before refilling it.
				if (targetIcon.gameObject.activeInHierarchy == false)
				{
					targetIcon.gameObject.SetActive(true);
				}

				ExchangeIconData(targetIcon);
			}
		}
	}

	/// <summary>
	/// The parameter hides the field of the same name. The series number is cast to byte, so values
	/// above 255 wrap around.
	/// </summary>
	private void SetSeriesIcons(PageListTab.TABTYPE currentType)
	{
		switch (currentType)
		{
			case PageListTab.TABTYPE.ACEMS:
				DevelopmentSceneManager_V3.ShowDataStructs.Rebuild((byte)seriesFilterNum, currentSeriesPage, showUnitData);
				break;
			case PageListTab.TABTYPE.ACECHARA:
				DevelopmentSceneManager_V3.ShowDataStructs.Rebuild((byte)seriesFilterNum, currentSeriesPage, showCharaData);
				break;
			case PageListTab.TABTYPE.EXECUTE:
				DevelopmentSceneManager_V3.ShowDataStructs.Rebuild((byte)seriesFilterNum, currentSeriesPage, showExecuteData);
				break;
		}
	}

	/// <summary>
	/// Builds icon data from the element at currentIndex. Items, cores and tasks always get false
	/// for the in-use flag. The data ID is then copied as a string to the slot's EditIcon_V3, which
	/// must be present, before the icon refreshes.
	/// </summary>
	private void ExchangeIconData(ListIcon_V3 target)
	{
		switch (currentType)
		{
			case PageListTab.TABTYPE.MS:
				target.data = CreatePageListInfo.CreateCurrentIconData(unitList[currentIndex], CheckUsing());
				break;
			case PageListTab.TABTYPE.CHARA:
				target.data = CreatePageListInfo.CreateCurrentIconData(charaList[currentIndex], CheckUsing());
				break;
			case PageListTab.TABTYPE.ACEMS:
				target.data = CreatePageListInfo.CreateCurrentIconData(aceUnitList[currentIndex], CheckUsing());
				break;
			case PageListTab.TABTYPE.ACECHARA:
				target.data = CreatePageListInfo.CreateCurrentIconData(aceCharaList[currentIndex], CheckUsing());
				break;
			case PageListTab.TABTYPE.SHIP:
				target.data = CreatePageListInfo.CreateCurrentIconData(shipList[currentIndex], CheckUsing());
				break;
			case PageListTab.TABTYPE.OP:
				target.data = CreatePageListInfo.CreateCurrentIconData(optionPartList[currentIndex], CheckUsing());
				break;
			case PageListTab.TABTYPE.ITEM:
				target.data = CreatePageListInfo.CreateCurrentIconData(itemList[currentIndex], false);
				break;
			case PageListTab.TABTYPE.CORE:
				target.data = CreatePageListInfo.CreateCurrentIconData(coreList[currentIndex], false);
				break;
			case PageListTab.TABTYPE.DURING:
			    target.data = CreatePageListInfo.CreateCurrentIconData(SingletonMonoBehaviour<PageListTab>.Instance.transform.FindChild("During").GetComponent<DuringExecutionTab>().taskList[currentIndex], false);
			    break;
		}

		target.GetComponent<EditIcon_V3>().itemID = target.data.ID.ToString();

		target.UpdateIcon();
	}

	/// <summary>
	/// Fetches all three in-use ID lists on every call, which means once per visible icon. It
	/// returns true when the current element's item_id appears in the list for its kind. Ace units
	/// and ships are checked against the unit list, ace characters against the character list, and
	/// every other tab returns false.
	/// </summary>
	private bool CheckUsing()
	{
		List<string> unitUsingIDs = GlobalDatas_V3.m_userdata.forceSearchUnit();
		List<string> charaUsingIDs = GlobalDatas_V3.m_userdata.forceSearchChar();
		List<string> opUsingIDs = GlobalDatas_V3.m_userdata.forceSearchOption();

		switch (currentType)
		{
			case PageListTab.TABTYPE.MS:
				if (unitList != null && unitUsingIDs.Contains(unitList[currentIndex].item_id))
				{
					return true;
				}
				break;
			case PageListTab.TABTYPE.CHARA:
				if (charaList != null && charaUsingIDs.Contains(charaList[currentIndex].item_id))
				{
					return true;
				}
				break;
			case PageListTab.TABTYPE.ACEMS:
				if (aceUnitList != null && unitUsingIDs.Contains(aceUnitList[currentIndex].item_id))
				{
					return true;
				}
				break;
			case PageListTab.TABTYPE.ACECHARA:
				if (aceCharaList != null && charaUsingIDs.Contains(aceCharaList[currentIndex].item_id))
				{
					return true;
				}
				break;
			case PageListTab.TABTYPE.SHIP:
				if (shipList != null && unitUsingIDs.Contains(shipList[currentIndex].item_id))
				{
					return true;
				}
				break;
			case PageListTab.TABTYPE.OP:
				if (optionPartList != null && opUsingIDs.Contains(optionPartList[currentIndex].item_id))
				{
					return true;
				}
				break;
		}

		return false;
	}

	/// <summary>
	/// Opens the common popup with the given units as a single MS tab, shows page 1 and enters
	/// selection mode. The page count rounds up: 50 units give (50 + 23) / 24 = 3, and 0 units give
	/// 0, which becomes 1.
	/// </summary>
	public void CreateListBySpecificData(List<UnitData> in_data)
	{
		GameObject.Find("CommonPopupCanvas").transform.FindChild("PopupPanel").gameObject.SetActive(true);
		GameObject.Find("CommonPopupCanvas").transform.FindChild("PopupPanel/PageList").gameObject.SetActive(true);

		unitList = in_data;

		currentType = PageListTab.TABTYPE.MS;

		SingletonMonoBehaviour<PageListTab>.Instance.RemoveAllTab();
		SingletonMonoBehaviour<PageListTab>.Instance.SetTab(PageListTab.TABTYPE.MS);
		SingletonMonoBehaviour<PageListTab>.Instance.SetListInfo((int)PageListTab.TABTYPE.MS);

		maxPage = (in_data.Count + 23) / 24;

		if (maxPage < 1)
		{
			maxPage = 1;
		}

		SingletonMonoBehaviour<PageListTab>.Instance.SetSpecificPageNumber(1, maxPage);

		SingletonMonoBehaviour<PageListTab>.Instance.AppearList();
		SetPage(1);

		ExchangeToggle(true);
		// The flag is true only when the current type is MS, so here it is true and in the
		// character overload it is false.
		SingletonMonoBehaviour<PageListTab>.Instance.SetArousalMaterial((int)SingletonMonoBehaviour<PageListPageManager>.Instance.currentType == (int)PageListTab.TABTYPE.MS ? true : false);
	}

	/// <summary>
	/// Same flow as the unit overload, with a single CHARA tab.
	/// </summary>
	public void CreateListBySpecificData(List<CharData> in_data)
	{
		GameObject.Find("CommonPopupCanvas").transform.FindChild("PopupPanel").gameObject.SetActive(true);
		GameObject.Find("CommonPopupCanvas").transform.FindChild("PopupPanel/PageList").gameObject.SetActive(true);

		charaList = in_data;

		currentType = PageListTab.TABTYPE.CHARA;

		SingletonMonoBehaviour<PageListTab>.Instance.RemoveAllTab();
		SingletonMonoBehaviour<PageListTab>.Instance.SetTab(PageListTab.TABTYPE.CHARA);
		SingletonMonoBehaviour<PageListTab>.Instance.SetListInfo((int)PageListTab.TABTYPE.CHARA);

		maxPage = (in_data.Count + 23) / 24;

		if (maxPage < 1)
		{
			maxPage = 1;
		}

		SingletonMonoBehaviour<PageListTab>.Instance.SetSpecificPageNumber(1, maxPage);

		SingletonMonoBehaviour<PageListTab>.Instance.AppearList();
		SetPage(1);

		ExchangeToggle(true);
		SingletonMonoBehaviour<PageListTab>.Instance.SetArousalMaterial((int)SingletonMonoBehaviour<PageListPageManager>.Instance.currentType == (int)PageListTab.TABTYPE.MS ? true : false);
	}

	/// <summary>
	/// Lists ace units, or ace characters when DataHolder.isUnit is false, whose id matches the
	/// base entry's id, leaving out the base itself by item_id. The list count fills both numbers
	/// of the owned display. Unlike the overloads above, it does not enter selection mode.
	/// </summary>
	public void CreateReStrengthenMaterialList()
	{
		GameObject.Find("Canvas").transform.FindChild("ListPopupPanel").gameObject.SetActive(true);
		GameObject.Find("Canvas").transform.FindChild("ListPopupPanel/PageList").gameObject.SetActive(true);

		if (SingletonMonoBehaviour<DataHolder>.Instance.isUnit)
		{
			var result = new List<AceUnitData>();
			foreach (var data in GlobalDatas_V3.m_userdata.m_aceUnits)
			{
				if (data.item_id == SingletonMonoBehaviour<DataHolder>.Instance.baseUniqueID)
				{
					continue;
				}

				// The object is rebuilt from the same base ID on each pass of the loop.
				var obj = AceMSObject.createObject(SingletonMonoBehaviour<DataHolder>.Instance.baseUniqueID);

				if (data.id == obj.getID())
				{
					result.Add(data);
				}
			}

			aceUnitList = result;

			currentType = PageListTab.TABTYPE.ACEMS;

			SingletonMonoBehaviour<PageListTab>.Instance.RemoveAllTab();
			SingletonMonoBehaviour<PageListTab>.Instance.SetTab(PageListTab.TABTYPE.ACEMS);
			SingletonMonoBehaviour<PageListTab>.Instance.SetListInfo((int)PageListTab.TABTYPE.ACEMS);
			SingletonMonoBehaviour<PageListTab>.Instance.SetSpecificHaveNum(result.Count, result.Count);

			maxPage = (result.Count + 23) / 24;

			if (maxPage < 1)
			{
				maxPage = 1;
			}

			SingletonMonoBehaviour<PageListTab>.Instance.SetSpecificPageNumber(1, maxPage);

			SingletonMonoBehaviour<PageListTab>.Instance.AppearList();
			SetPage(1);
		}
		else
		{
			var result = new List<AceCharData>();
			foreach (var data in GlobalDatas_V3.m_userdata.m_aceChars)
			{
				if (data.item_id == SingletonMonoBehaviour<DataHolder>.Instance.baseUniqueID)
				{
					continue;
				}

				var obj = AceCharaObject.createObject(SingletonMonoBehaviour<DataHolder>.Instance.baseUniqueID);

				if (data.id == obj.getID())
				{
					result.Add(data);
				}
			}

			aceCharaList = result;

			currentType = PageListTab.TABTYPE.ACECHARA;

			SingletonMonoBehaviour<PageListTab>.Instance.RemoveAllTab();
			SingletonMonoBehaviour<PageListTab>.Instance.SetTab(PageListTab.TABTYPE.ACECHARA);
			SingletonMonoBehaviour<PageListTab>.Instance.SetListInfo((int)PageListTab.TABTYPE.ACECHARA);
			SingletonMonoBehaviour<PageListTab>.Instance.SetSpecificHaveNum(result.Count, result.Count);

			maxPage = (result.Count + 23) / 24;

			if (maxPage < 1)
			{
				maxPage = 1;
			}

			SingletonMonoBehaviour<PageListTab>.Instance.SetSpecificPageNumber(1, maxPage);

			SingletonMonoBehaviour<PageListTab>.Instance.AppearList();
			SetPage(1);
		}
	}

	/// <summary>
	/// Also stores the given lists into GlobalDatas_V3 user data, so afterwards the user data and
	/// this class share the same instances. The page count comes from the unit list only, and
	/// OnClickTab(2) runs before page 1 is drawn.
	/// </summary>
	public void CreateListBySpecificData(List<AceUnitData> in_data, List<AceCharData> in_charaData)
	{
		GameObject.Find("Canvas").transform.FindChild("ListPopupPanel").gameObject.SetActive(true);
		GameObject.Find("Canvas").transform.FindChild("ListPopupPanel/PageList").gameObject.SetActive(true);

		GlobalDatas_V3.m_userdata.m_aceUnits = aceUnitList = in_data;
		GlobalDatas_V3.m_userdata.m_aceChars = aceCharaList = in_charaData;

		currentType = PageListTab.TABTYPE.ACEMS;

		SingletonMonoBehaviour<PageListTab>.Instance.RemoveAllTab();
		SingletonMonoBehaviour<PageListTab>.Instance.SetTab(PageListTab.TABTYPE.ACEMS);
		SingletonMonoBehaviour<PageListTab>.Instance.SetTab(PageListTab.TABTYPE.ACECHARA);
		SingletonMonoBehaviour<PageListTab>.Instance.SetListInfo((int)PageListTab.TABTYPE.ACEMS);

		maxPage = (in_data.Count + 23) / 24;

		if (maxPage < 1)
		{
			maxPage = 1;
		}

		SingletonMonoBehaviour<PageListTab>.Instance.SetSpecificPageNumber(1, maxPage);

		SingletonMonoBehaviour<PageListTab>.Instance.AppearList();
		SingletonMonoBehaviour<PageListTab>.Instance.OnClickTab(2);
		SetPage(1);
	}

	/// <summary>
	/// Stores the per-series dictionaries for the development scene and turns on series paging. The
	/// execute dictionary must contain key 0, or the indexer throws KeyNotFoundException.
	/// </summary>
	public void CreateListBySpecificData(Dictionary<byte, List<DevelopmentSceneManager_V3.ShowDataStructs>> in_data_unit,
										Dictionary<byte, List<DevelopmentSceneManager_V3.ShowDataStructs>> in_data_chara,
										Dictionary<byte, List<DevelopmentSceneManager_V3.ShowDataStructs>> in_data_execute)
	{
		IsDevelopScene = true;

		GameObject.Find("Canvas").transform.FindChild("ListPopupPanel").gameObject.SetActive(true);
		GameObject.Find("Canvas").transform.FindChild("ListPopupPanel/PageList").gameObject.SetActive(true);

		showUnitData = in_data_unit;
		showCharaData = in_data_chara;
		showExecuteData = in_data_execute;

		if (currentType == PageListTab.TABTYPE.ACECHARA && currentType == PageListTab.TABTYPE.EXECUTE)
			return;

		// The EXECUTE tab is added only when series 0 has execute entries.
		if (in_data_execute[0].Count > 0)
		{
			SetCurrentType(new PageListTab.TABTYPE[] { PageListTab.TABTYPE.ACEMS, PageListTab.TABTYPE.ACECHARA, PageListTab.TABTYPE.EXECUTE });
		}
		else
		{
			SetCurrentType(new PageListTab.TABTYPE[] { PageListTab.TABTYPE.ACEMS, PageListTab.TABTYPE.ACECHARA });
		}

		SingletonMonoBehaviour<PageListTab>.Instance.AppearList();
	}

	/// <summary>
	/// True hides the slot buttons and shows each slot's Toggle child, and false does the reverse.
	/// The method logs and stops if contentTransform is unset, and does nothing in the development
	/// scene.
	/// </summary>
	public void ExchangeToggle(bool in_bool)
	{
		if (contentTransform == null)
		{
			Debug.LogError("contentTransform = null");
			return;
		}

		if (IsDevelopScene) return;

		Button button = null;
		Transform toggle = null;

        for (int i = 0; i < 24; i++)
        {
			button = contentTransform.GetChild(i).GetComponent<Button>();
			if (button != null) { button.enabled = !in_bool; }

			toggle = contentTransform.GetChild(i).FindChild("Toggle");
			
			if (toggle != null) {toggle.gameObject.SetActive(in_bool); }
		}
	}

	/// <summary>
	/// Unchecks all 24 slot toggles. On the StepUp arousal tab it also resets the counts to 0
	/// selected and 1 needed, and reruns the material check when the tab is MS or CHARA.
	/// </summary>
	public void ResetToggle()
	{
		for(int i = 0; i < 24; i++)
		{
			Toggle toggle = contentTransform.GetChild(i).FindChild("Toggle").GetComponent<Toggle>();

			if(toggle != null)
			{
				if (toggle.isOn == true)
				{
					toggle.isOn = false;
				}
			}
		}

		//覚醒素材の場合は解除した際にスロットの値をいじる
		if (Application.loadedLevelName == "StepUpScene_V3" && StepUpSceneManager_V3.CurrentTabType == StepUpSceneManager_V3.StepUpTabType.Arousal)
		{
			SingletonMonoBehaviour<PageListTab>.Instance.selectedNum = 0;
			SingletonMonoBehaviour<PageListTab>.Instance.needNum = 1;
			//被覚醒キャラか機体
			if ((int)SingletonMonoBehaviour<PageListPageManager>.Instance.currentType == (int)PageListTab.TABTYPE.MS || SingletonMonoBehaviour<PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.CHARA)
			{
				//呼び出し
				SingletonMonoBehaviour<ArousalMaterialCheck>.Instance.CheckMaterialEnough();
			}
		}

	}

	/// <summary>
	/// Unchecks every slot and then rechecks each one whose unique ID contains a key of
	/// PageListTab.toggleSelectedDic. Matching is by substring, so key "12" also matches ID "112".
	/// The selected count is then set to the dictionary size.
	/// </summary>
	public void ResetToggleWithCountKeep()
	{
		isToggleChangedByScript = true;
		// The new dictionary is replaced at once. dic becomes the live PageListTab dictionary, not
		// a copy.
		Dictionary<string, ListIconData_V3> dic = new Dictionary<string, ListIconData_V3>();
		dic = SingletonMonoBehaviour<PageListTab>.Instance.toggleSelectedDic;

		for (int i = 0; i < 24; i++)
		{
			Toggle toggle = contentTransform.GetChild(i).FindChild("Toggle").GetComponent<Toggle>();

			if (toggle != null)
			{
				if (toggle.isOn == true)
				{
					toggle.isOn = false;
				}
			}
		}

		// The keys are copied first, so changes to the dictionary during the loop do not break the
		// enumeration.
		List<string> dicKey = new List<string>(dic.Keys);
		
		foreach (string key in dicKey)
		{
			foreach (Transform child in contentTransform)
			{
				if (child.GetComponent<ListIcon_V3>() == null)
				{
					continue;
				}

				if (child.GetComponent<ListIcon_V3>().GetUniqueID() == null)
				{
					continue;
				}

				if (child.GetComponent<ListIcon_V3>().GetUniqueID().Contains(key))
				{
					child.FindChild("Toggle").GetComponent<Toggle>().isOn = true;
				}
			}
		}
		
		isToggleChangedByScript = false;

		SingletonMonoBehaviour<PageListTab>.Instance.selectedNum = SingletonMonoBehaviour<PageListTab>.Instance.toggleSelectedDic.Count;
		SingletonMonoBehaviour<PageListTab>.Instance.SetListSelectedNum();
	}

	/// <summary>
	/// Waits 0.04 seconds, rechecks the slots matching in_dic, sets the count from the old
	/// dictionary, and then replaces it with in_dic.
	/// </summary>
	private IEnumerator DelayCor(Dictionary<string, ListIconData_V3> in_dic)
	{
		//this short wait is for clearing toggle isOn
		//a toggle switched off and on again in the same frame doesn't work
		yield return new WaitForSeconds(0.04f);

		List<string> dicKey = new List<string>(in_dic.Keys);

		foreach (string key in dicKey)
		{
			foreach (Transform child in contentTransform)
			{
				if (child.GetComponent<ListIcon_V3>().GetUniqueID().Contains(key))
				{
					child.FindChild("Toggle").GetComponent<Toggle>().isOn = true;
				}
			}
		}

		SingletonMonoBehaviour<PageListTab>.Instance.selectedNum = SingletonMonoBehaviour<PageListTab>.Instance.toggleSelectedDic.Count;
		SingletonMonoBehaviour<PageListTab>.Instance.toggleSelectedDic = in_dic;
	}

	/// <summary>
	/// The first type becomes active, tabs are added in array order, and the page number goes back
	/// to 1 with the current maxPage.
	/// </summary>
	private void SetCurrentType(PageListTab.TABTYPE[] currentTypes)
	{
		currentType = currentTypes[0];

		SingletonMonoBehaviour<PageListTab>.Instance.RemoveAllTab();

		for (int i = 0; i < currentTypes.Length; i++)
		{
			SingletonMonoBehaviour<PageListTab>.Instance.SetTab(currentTypes[i]);
		}

		SingletonMonoBehaviour<PageListTab>.Instance.SetListInfo((int)currentType);

		SingletonMonoBehaviour<PageListTab>.Instance.SetSpecificPageNumber(1, maxPage);
	}

	/// <summary>
	/// In the development scene, once ShowDataStructs reports the page is finished, it moves to the
	/// next series and sub-page 1 (set to 0, then incremented). It stops when the next series would
	/// reach maxPage: with maxPage 3 and series 2, 3 &gt;= 3 returns. The normal page check still
	/// runs afterwards.
	/// </summary>
	public void OnClickNextPage()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_SE);

		if (IsDevelopScene)
		{
			if (DevelopmentSceneManager_V3.ShowDataStructs.IsPageFinished(true))
			{
				if (seriesFilterNum + 1 >= maxPage) return;
				seriesFilterNum++;
				currentSeriesPage = 0;
			}
			currentSeriesPage++;
		}
		
		if (maxPage <= currentPage) { return; }

		currentPage++;
		GoToIndexPage(currentPage);
	}

	/// <summary>
	/// In the development scene, a finished page steps back one series. The sub-page is set to 1
	/// and then decremented to 0, and the floor puts it back at 1. If currentPage is 1, it drops to
	/// 0, and GoToIndexPage restores 1 without redrawing.
	/// </summary>
	public void OnClickBackPage()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_SE);

		if (IsDevelopScene)
		{
			if (DevelopmentSceneManager_V3.ShowDataStructs.IsPageFinished(false))
			{
				if (seriesFilterNum == 0) return;
				seriesFilterNum--;
				currentSeriesPage = 1;
			}

			if (--currentSeriesPage <= 0)
			{
				currentSeriesPage = 1;
			}
		}
		
		if (currentPage < 1) {currentPage = 2;
			return;
		}

		currentPage--;
		GoToIndexPage(currentPage);
	}

	/// <summary>
	/// currentType is assigned first, so the series reset below applies to the newly chosen tab. In
	/// the development scene, maxPage becomes the number of series keys in that tab's dictionary.
	/// </summary>
	public void SetCurrentTab(PageListTab.TABTYPE currentType)
	{
		this.currentType = currentType;

		if (Application.loadedLevelName.Equals("DevelopmentScene_V3"))
		{
			switch (currentType)
			{
				case PageListTab.TABTYPE.ACEMS:
					maxPage = showUnitData.Count;
					break;
				case PageListTab.TABTYPE.ACECHARA:
					maxPage = showCharaData.Count;
					break;
			}

			seriesFilterNum = 0;
		}
	}

	/// <summary>
	/// Redraws the current page, for example after CreateCurrentTypeList has rebuilt the list.
	/// </summary>
	public void UpdatePage()
	{
		GoToIndexPage(currentPage);
	}

	private void CreateJunkTaskList()
	{
	}
}
