/*
 * A singleton that drives a tabbed list screen. It switches tabs, shows held-versus-storage counts
 * and page numbers, and enables or disables the action, sort and page-arrow buttons. OnClickTab is
 * the main path: it plays a sound unless muted, blocks while bulk selection is active in
 * ListScene_V3, and tells PageListPageManager the new tab. It then refreshes the info text, sort,
 * grid size, tab highlight, title and counts, rebuilds the list and opens page 1. The fields tabs
 * and titles are indexed by the TABTYPE value. listLimit[0] shows current/limit counts and
 * listLimit[1] shows current/max page. m_currentMaxPage, set by several methods, decides whether
 * the page arrows are grayed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// ソートボタン処理
/// </summary>
public class PageListTab : SingletonMonoBehaviour<PageListTab> {
    /// <summary>
    /// Indexed by (int)TABTYPE in SetTab, SetPrimaryPage and SetTabInfo, so the inspector order
    /// must follow the enum order; each entry needs a Button and a first child with an Image.
    /// </summary>
    [SerializeField]
    private GameObject[] tabs;
    /// <summary>
    /// ▲▼ボタン配列
    /// </summary>
    [SerializeField]
    private Image[] buttons;
    /// <summary>
    /// Indexed by tab number in SetListInfo; only the entry matching the clicked tab is enabled,
    /// and null entries are skipped.
    /// </summary>
    [SerializeField]
    private Image[] titles;
    /// <summary>
    /// Element 0 shows a count against a limit, element 1 shows current page against max page;
    /// SetDuringInfo hides element 1 and SetInitNumbers or ResetListSelectedNum shows it again.
    /// </summary>
    [SerializeField]
    private ListLimit_V3[] listLimit;
    /// <summary>
    /// The numeric value of each member is the tab index used by OnClickTab and SetInitNumbers, so
    /// 0 is MS, 4 is SHIP and 8 is DURING.
    /// </summary>
    public enum TABTYPE
    {
        MS,         // MS図鑑
        CHARA,      // パイロット図鑑
        ACEMS,      // ACE MS図鑑
        ACECHARA,   // ACE パイロット図鑑
        SHIP,       // 艦船図鑑
        OP,         // オペレーター図鑑
        ITEM,       // 余りアイテム図鑑
        CORE,       // COREアイテム図鑑
        DURING,     // 実行中図鑑
        EXECUTE,    // 開発途中図鑑
    };

	/// <summary>
	/// 1ページの上限数
	/// </summary>
    [SerializeField]
	private UnityEngine.UI.GridLayoutGroup gridLayoutComponent;

    /// <summary>
    /// アイコン情報
    /// </summary>
    [SerializeField]
    private Sprite[] iconSprites;
    /// <summary>
    /// Its sprite is swapped by index in iconSprites: 0 for the default list, 1 for material
    /// selection, 2 for running tasks, 3 for bulk selection and 4 for bulk lock selection.
    /// </summary>
    [SerializeField]
    private Image iconImage;

    /// <summary>
    /// Hidden while material selection mode is on, while arousalMaterialEnterButton is shown
    /// instead; SetArousalImage toggles the two together.
    /// </summary>
    [SerializeField]
    private GameObject[] sortButtons;
    [SerializeField]
    private GameObject arousalMaterialEnterButton;

    /// <summary>
    /// Parent for the error popups that CreateErrorPopupText creates from the textPopup template.
    /// </summary>
    [SerializeField]
    private GameObject popupPanel;
    [SerializeField]
    private GameObject textPopup;
    [SerializeField]
    private GameObject sortPanel;
    /// <summary>
    /// Disabled and grayed by CheckSellAndLockButtons on the CORE and DURING tabs.
    /// </summary>
    [SerializeField]
    private GameObject sortButtonObj;


    public bool isDisposalSell = false;
    public bool isDisposalLock = false;

    /// <summary>
    /// One-shot mute flag: SetPrimaryPage sets it false just before calling OnClickTab, which reads
    /// it and at once sets it back to true, so only that programmatic switch is silent.
    /// </summary>
    private bool isPlaySE = true;
    /// <summary>
    /// Shown as the limit next to selectedNum in SetArousalMaterial.
    /// </summary>
    public int needNum = 1;


    /// <summary>
    /// Found by the path Canvas/InformationPanel in Start and AppearList; SetInformation falls back
    /// to a lookup by the bare name if it is still null.
    /// </summary>
    private InformationPanel_V3 infoPanel;

	/// <summary>
	/// リスト一括チェック時に選択されている数
	/// </summary>
	public int selectedNum = 0;
	// リスト一括チェック中フラグ
	public bool isToggle = false;

    // リスト一括チェック時のコンテンツ
    public Dictionary<string, ListIconData_V3> toggleSelectedDic = new Dictionary<string, ListIconData_V3>();

    // 現在選択されているリスト
    public TabClickFunction clickFunction { get; set; }

    /// <summary>
    /// Scene間で図鑑リストの最後に開いていたタブを保持するための変数
    /// </summary>
    public static int LastClickTab { get; set; }

    /// <summary>
    /// Never below 1 after SetInitNumbers clamps it; also set directly by SetSpecificPageNumber and
    /// SetDevelopeImage, and read by CheckButtonGray and SetSpecificPageNumber(int).
    /// </summary>
    private int m_currentMaxPage = 1;

	void Start(){
        infoPanel = GameObject.Find("Canvas/InformationPanel").GetComponent<InformationPanel_V3>();
		TutorialProcessController_V3.FindObjectInHierarchy();
	}

    /// <summary>
    /// Leaves material selection mode when the object is disabled, so the sort buttons are visible
    /// again and the enter button hidden on the next enable.
    /// </summary>
    private void OnDisable()
    {
        SetArousalImage(false);
    }

	/// <summary>
	/// 一覧を表示させる
	/// </summary>
	public void AppearList(){
		// Requires the parent object to carry an EditPopupList_V3; the info panel is looked up
		// again because it may not have been found in Start.
		this.transform.parent.GetComponent<EditPopupList_V3> ().Appear ();
        infoPanel = GameObject.Find("Canvas/InformationPanel").GetComponent<InformationPanel_V3>();
	}

	/// <summary>
	/// タブ表示
	/// </summary>
	/// <param name='in_tabtype'>タイプを指定. 表示するタブ</param>
	public void SetTab(TABTYPE in_tabtype)
	{
        // Only activates the tab object; its Button stays as RemoveAllTab left it until SetTabInfo
        // enables it on the next tab click.
        tabs[ (int)in_tabtype ].SetActive(true);
	}

	/// <summary>
	/// 全てのタブを削除
	/// </summary>
	public void RemoveAllTab()
	{
        // Resets every tab to hidden, non-clickable and white; each entry must be non-null here,
        // unlike in SetTabInfo.
        for (int i = 0; i < tabs.Length; i++)
        {
            tabs[i].GetComponent<Button>().enabled = false;
            tabs[i].transform.GetChild(0).GetComponent<Image>().color = Color.white;
            tabs[i].SetActive(false);
        }
	}

	/// <summary>
	/// 主画面
	/// </summary>
	public void SetPrimaryPage(TABTYPE in_tabtype)
	{
        
        // 余りパーツ等の時のリストアイコン位置調整
        var temp = iconImage.GetComponent<RectTransform>().localPosition;
        // The x position and sprite are reset before the tab check, so they change even when the
        // method then returns early.
        iconImage.GetComponent<RectTransform>().localPosition = new Vector3(-72.4f, temp.y, temp.z);

        iconImage.sprite = iconSprites[0];
        iconImage.SetNativeSize();

		// The tab must already be shown by SetTab; otherwise an error is logged and no tab is
		// selected.
		if(!tabs[ (int)in_tabtype ].activeInHierarchy)
		{
			Debug.LogError( "指定されたタブが存在しません。指定タブ：" + in_tabtype );
			return;
		}
        // Mutes the click sound for this automatic selection only.
        isPlaySE = false;
		OnClickTab( (int)in_tabtype );
	}

    /// <summary>
    /// The sort panel is switched on only for the duration of the call and hidden again, so the
    /// current sort is applied without leaving the panel visible.
    /// </summary>
    private void SetPrimarySort()
    {
        sortPanel.SetActive(true);
        if (PageListSort.Instance != null) { PageListSort.Instance.SetCurrentSort(); }
        
        sortPanel.SetActive(false);
	}

	/// <summary>
	/// Called from tab buttons and from SetPrimaryPage with a TABTYPE value as an int.
	/// </summary>
	public void OnClickTab( int clickedTabNum ){

        if (isPlaySE)
        {
            SoundManager_V3.Instance.PlaySE(SoundManager_V3.Instance.System_SE);
        }
        // Reset before the bulk-selection guard, so a later call plays its sound even if this one
        // returns early.
        isPlaySE = true;

        
        // リスト一括チェック中はタブを変更不能に
        if (this.isToggle)
        {
			// The block applies only in ListScene_V3; in other scenes a tab change during bulk
			// selection goes through. The click sound has already played at this point.
			if (SceneManager.GetActiveScene().name == "ListScene_V3") {
				this.CreateErrorPopupText ("一括選択中は、切り替えできません。");
				return;
			}
        }

        // Must come first, because SetPrimarySort, CreateCurrentTypeList and
        // CheckSellAndLockButtons read the manager's currentType.
        PageListPageManager.Instance.SetCurrentTab((TABTYPE)clickedTabNum);
        SetInformation((TABTYPE)clickedTabNum);

        SetPrimarySort();

        ChangeSpriteSize(clickedTabNum);
        SetTabInfo(clickedTabNum);
        // SetListInfo leads to SetInitNumbers, which recomputes m_currentMaxPage and then grays or
        // whitens the page arrows.
        SetListInfo(clickedTabNum);

        // In DevelopmentScene_V3 the list is not rebuilt here.
        if (!SceneManager.GetActiveScene().name.Equals("DevelopmentScene_V3"))
        {
            PageListPageManager.Instance.CreateCurrentTypeList();
        }




        // Every tab change starts again at page 1, matching the "1" that SetInitNumbers writes
        // into the page display.
        PageListPageManager.Instance.GoToIndexPage(1);

		// Tab 3 is ACECHARA; clicking it while the tutorial waits on that tab moves the tutorial
		// to its selection step.
		if (TutorialProcessController_V3.INSTANCE != null && clickedTabNum == 3 && TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_CR_TAB){
			TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_CR_SELECT;
		}

        // The sell, lock and sort button states are updated only in these two scenes.
        if (SceneManager.GetActiveScene().name == "ListScene_V3" || SceneManager.GetActiveScene().name == "JunkScene_V3")
        {
            CheckSellAndLockButtons();
        }


        // ボタンにフィルタースクロールを設定する場合
        if (clickFunction != null)
        {
            // Optional callback set by other code; it runs after the list is rebuilt and before
            // the page buttons are refreshed.
            clickFunction();
        }

        // Static, so the last tab survives a scene change.
        LastClickTab = clickedTabNum;
        
        PageListPageManager.Instance.UpdatePageButton();
	}



    /// <summary>
    /// Sets the three main action buttons and the sort button for the current tab. isSell is true
    /// for MS, CHARA, SHIP and OP. isLockedMax stays true only when no item of that type has
    /// lock_flag 1. While isLockedMax is true, button 1 gets the opposite state to the others.
    /// Example: MS tab with no locked units gives isSell true and isLockedMax true, so buttons 0
    /// and 2 are enabled and white, and button 1 is disabled and gray.
    /// </summary>
    private void CheckSellAndLockButtons()
    {
        bool isSell = true;
        switch (PageListPageManager.Instance.currentType)
        {
            case PageListTab.TABTYPE.MS:
            case PageListTab.TABTYPE.CHARA:
            case PageListTab.TABTYPE.SHIP:
            case PageListTab.TABTYPE.OP:
                isSell = true;
                break;
            default:
                isSell = false;
                break;
        }

        List<UnitData> tempUnitList = GlobalDatas.m_userdata.m_units;
        List<CharData> tempCharaList = GlobalDatas.m_userdata.m_chars;
        List<ShipData> tempShipList = GlobalDatas.m_userdata.m_ships;

        // Counts locked characters on the CHARA tab only.
        var checkCounter = 0;
        bool isLockedMax = true;
        switch (PageListPageManager.Instance.currentType)
        {
            case PageListTab.TABTYPE.MS:
                foreach (UnitData tempUnit in tempUnitList)
                {
                    if (tempUnit.lock_flag == 1)
                    {
                        isLockedMax = false;
                        break;
                    }
                }
                break;
            case PageListTab.TABTYPE.CHARA:
                foreach (CharData tempChar in tempCharaList)
                {
                    if (tempChar.lock_flag == 1)
                    {
                        // With no operator id ("0" or null), any locked character clears
                        // isLockedMax. With an operator set, the first locked character is
                        // tolerated and a second clears it. Example: operator set and one locked
                        // character gives checkCounter 1, so isLockedMax stays true.
                        if (GlobalDatas.m_userdata.m_operator_item_id == "0" || GlobalDatas.m_userdata.m_operator_item_id == null)
                        {
                            isLockedMax = false;
                            break;
                        }
                        else
                        {
                            checkCounter++;
                            if (checkCounter > 1)
                            {
                                isLockedMax = false;
                                break;
                            }
                        }
                    }
                }
                break;
            case PageListTab.TABTYPE.SHIP:
                foreach (ShipData tempShip in tempShipList)
                {
                    if (tempShip.lock_flag == 1)
                    {
                        isLockedMax = false;
                        break;
                    }
                }
                break;
            // ACE, item, core and task tabs never use the inverted button 1 state.
            default:
                isLockedMax = false;
                break;
        }

        // A local array of three slots, the size of the loops below; it hides the Image[] field of
        // the same name inside this method.
        GameObject[] buttons = new GameObject[3];

        for (int i = 0; i < buttons.Length; i++)
        {
            // When the button view is not in the scene, the loop stops and no button is changed.
            if (GameObject.Find("ListButtonView (1)") == null)
            {
                break;
            }

            if (isLockedMax == true && i == 1)
            {
                buttons[i] = GameObject.Find("ListButtonView (1)").transform.FindChild("MainButtonPanel").GetChild(i).gameObject;
                buttons[i].GetComponent<Button>().enabled = !isSell;
                buttons[i].transform.GetChild(0).GetChild(0).gameObject.SetActive(!isSell);
                buttons[i].transform.GetChild(1).GetComponent<Image>().color = (!isSell) ? Color.white : Color.gray;
            }
            else
            {
                // 一括選択機能がオンの場合は売却専用なので他ボタンは無効化解除しない
                buttons[i] = GameObject.Find("ListButtonView (1)").transform.FindChild("MainButtonPanel").GetChild(i).gameObject;
                buttons[i].GetComponent<Button>().enabled = isSell;
                buttons[i].transform.GetChild(0).GetChild(0).gameObject.SetActive(isSell);
                buttons[i].transform.GetChild(1).GetComponent<Image>().color = (isSell) ? Color.white : Color.gray;
            }
        }

        // オペレーター図鑑ではロックボタンではなく廃棄ボタンを表示する
        if (PageListPageManager.Instance.currentType == PageListTab.TABTYPE.OP)
        {
            // On the OP tab this pass overrides the first: button 0 follows isSell and buttons 1
            // and 2 get the opposite. Since OP always sets isSell true, button 0 ends up enabled
            // and buttons 1 and 2 disabled.
            for (int i = 0; i < buttons.Length; i++)
            {
                if (GameObject.Find("ListButtonView (1)") == null)
                {
                    break;
                }

                buttons[i] = GameObject.Find("ListButtonView (1)").transform.FindChild("MainButtonPanel").GetChild(i).gameObject;

                if (i == 0)
                { 
                    buttons[i].GetComponent<Button>().enabled = isSell;
                    buttons[i].transform.GetChild(0).GetChild(0).gameObject.SetActive(isSell);
                    buttons[i].transform.GetChild(1).GetComponent<Image>().color = (isSell) ? Color.white : Color.gray;
                }
                else
                {
                    buttons[i].GetComponent<Button>().enabled = !isSell;
                    buttons[i].transform.GetChild(0).GetChild(0).gameObject.SetActive(!isSell);
                    buttons[i].transform.GetChild(1).GetComponent<Image>().color = (!isSell) ? Color.white : Color.gray;
                }
            }
        }

		if (PageListPageManager.Instance.currentType == TABTYPE.CORE || PageListPageManager.Instance.currentType == TABTYPE.DURING) 
		{
			// COREアイテム及び実行中ではソートができないので無効化する
			sortButtonObj.GetComponent<Button> ().enabled = false;
			sortButtonObj.transform.FindChild ("txt_sort").GetComponent<Image> ().color = Color.gray;
			sortButtonObj.transform.FindChild ("Image").GetComponent<Image> ().enabled = false;
		} else {
			// COREアイテム及び実行中タブ以外でソートを有効化する
			sortButtonObj.GetComponent<Button> ().enabled = true;
			sortButtonObj.transform.FindChild ("txt_sort").GetComponent<Image> ().color = Color.white;
			sortButtonObj.transform.FindChild ("Image").GetComponent<Image> ().enabled = true;
		}
    }



    /// <summary>
    /// SHIP (tab 4) uses wide 123×56 cells and every other tab uses 75×75; DevelopmentScene_V3
    /// keeps its grid as set in the scene.
    /// </summary>
    private void ChangeSpriteSize(int clickedTabNum)
    {
        if (!SceneManager.GetActiveScene().name.Equals("DevelopmentScene_V3"))
        {
			if(clickedTabNum == 4)
			{
				gridLayoutComponent.cellSize = new Vector2( 123f, 56f );
			}else
			{
				gridLayoutComponent.cellSize = new Vector2( 75f, 75f );
			}
        }
    }


    /// <summary>
    /// タブボタン説明
    /// </summary>
    /// <param name="clickedTabNum">Clicked tab number.</param>
    private void SetTabInfo(int clickedTabNum)
    {
        
        // Null and hidden tabs are skipped. The selected tab is shown white but made
        // non-clickable, so it cannot be clicked again. The others are gray and clickable.
        for (int i = 0; i < tabs.Length; i++)
        {
            if (tabs[i] == null) { continue; }
			if( !tabs[i].activeInHierarchy ) { continue; }

            if (i == clickedTabNum)
            {
                tabs[i].GetComponent<Button>().enabled = false;
                tabs[i].transform.GetChild(0).GetComponent<Image>().color = Color.white;
            }
            else
            {
                tabs[i].GetComponent<Button>().enabled = true;
                tabs[i].transform.GetChild(0).GetComponent<Image>().color = Color.gray;
            }
        }
    }

    /// <summary>
    /// リストタイトル
    /// </summary>
    /// <param name="clickedTabNum">Clicked tab number.</param>
    public void SetListInfo(int clickedTabNum)
    {
        for (int i = 0; i < titles.Length; i++)
        {
            if (titles[i] == null) { continue; }

            if (i == clickedTabNum)
            {
                titles[i].enabled = true;
            }
            else
            {
                titles[i].enabled = false;
            }
        }
        // Counts are refreshed after the title so the header matches the new tab.
        SetInitNumbers(clickedTabNum);

    }


    /// <summary>
    /// 各倉庫に集められている数
    /// </summary>
    private void SetInitNumbers(int clickedTabNum)
    {
        // Also sets y and z to zero, unlike the other icon moves, which keep y and z.
        if (SceneManager.GetActiveScene().name == "JunkScene_V3")
        {
            iconImage.transform.localPosition = new Vector3(-72.4f, 0, 0);
        }
        // If the page display was hidden by SetDuringInfo or elsewhere, both displays are shown
        // again and the default icon restored before the counts are written.
        if (!listLimit[1].gameObject.activeInHierarchy)
        {
            listLimit[0].gameObject.SetActive(true);
            listLimit[1].gameObject.SetActive(true);
            iconImage.sprite = iconSprites[0];
            iconImage.SetNativeSize();
        }
        // Page count is a ceiling division with 24 entries per page, for example 50 units gives
        // (50+23)/24 = 3 and 0 units gives 0, clamped to 1. SHIP uses 20 per page, so 41 ships
        // gives (41+19)/20 = 3.
        switch (clickedTabNum)
        {
            case 0:
                listLimit[0].Set(GlobalDatas.m_userdata.m_units.Count.ToString(),
                       GlobalDatas.m_userdata.m_unit_storage.ToString());
                m_currentMaxPage = (GlobalDatas.m_userdata.m_units.Count + 23) / 24;
                if (m_currentMaxPage < 1) { m_currentMaxPage = 1; }
                listLimit[1].Set("1", m_currentMaxPage.ToString());
                break;

            case 1:
                listLimit[0].Set(GlobalDatas.m_userdata.m_chars.Count.ToString(),
                       GlobalDatas.m_userdata.m_char_storage.ToString());
                m_currentMaxPage = (GlobalDatas.m_userdata.m_chars.Count + 23) / 24;
                if (m_currentMaxPage < 1) { m_currentMaxPage = 1; }
                listLimit[1].Set("1", m_currentMaxPage.ToString());
                break;

            // In DevelopmentScene_V3 the ACE count display is left unchanged, but the page count
            // is still recomputed.
            case 2:
                if (SceneManager.GetActiveScene().name != "DevelopmentScene_V3")
                {
                    listLimit[0].Set(GlobalDatas_V3.m_userdata.m_aceUnits.Count.ToString(),
                                     GlobalDatas_V3.m_userdata.m_aceUnit_storage.ToString());
                }
                m_currentMaxPage = (GlobalDatas_V3.m_userdata.m_aceUnits.Count + 23) / 24;
                if (m_currentMaxPage < 1) { m_currentMaxPage = 1; }
                listLimit[1].Set("1", m_currentMaxPage.ToString());
                break;

            case 3:
                if (SceneManager.GetActiveScene().name != "DevelopmentScene_V3")
                {
                    listLimit[0].Set(GlobalDatas_V3.m_userdata.m_aceChars.Count.ToString(),
                              GlobalDatas_V3.m_userdata.m_aceChar_storage.ToString());
                }
                m_currentMaxPage = (GlobalDatas_V3.m_userdata.m_aceChars.Count + 23) / 24;
                if (m_currentMaxPage < 1) { m_currentMaxPage = 1; }
                listLimit[1].Set("1", m_currentMaxPage.ToString());
                break;

            case 4:
                listLimit[0].Set(GlobalDatas.m_userdata.m_ships.Count.ToString(),
                       GlobalDatas.m_userdata.m_ship_storage.ToString());
                m_currentMaxPage = (GlobalDatas.m_userdata.m_ships.Count + 19) / 20;
                if (m_currentMaxPage < 1) { m_currentMaxPage = 1; }
                listLimit[1].Set("1", m_currentMaxPage.ToString());
                break;

            case 5:
                listLimit[0].Set(GlobalDatas.m_userdata.m_ops.Count.ToString(),
                       GlobalDatas.m_userdata.m_op_storage.ToString());
                m_currentMaxPage = (GlobalDatas.m_userdata.m_ops.Count + 23) / 24;
                if (m_currentMaxPage < 1) { m_currentMaxPage = 1; }
                listLimit[1].Set("1", m_currentMaxPage.ToString());
                break;

            // The shown count is the sum of quantities, while the limit is the number of item
            // entries times 999. Example: three entries with quantities 10, 5 and 1 show "16"
            // against "2997". Pages are counted by entries, not quantity.
            case 6:
                int itemListCount = 0;
                foreach(ItemData itemData in GlobalDatas.m_userdata.m_items)
                {
                    itemListCount += itemData.m_num;
                }
                listLimit[0].Set(itemListCount.ToString(),
                       (GlobalDatas.m_userdata.m_items.Count * 999).ToString());
                m_currentMaxPage = (GlobalDatas.m_userdata.m_items.Count + 23) / 24;
                if (m_currentMaxPage < 1) { m_currentMaxPage = 1; }
                listLimit[1].Set("1", m_currentMaxPage.ToString());
                break;
			// Same scheme as case 6 but with a 9999 cap per entry and data taken from
			// ListContent_V3.
			case 7:
				List<V3ItemData> coreListData = ListContent_V3.getAllUserCoreItemDataList ();
				int coreListCount = 0;
				foreach(V3ItemData itemData in coreListData)
				{
					coreListCount += itemData.m_num;
				}
				listLimit[0].Set(coreListCount.ToString(),
					(coreListData.Count * 9999).ToString());
				m_currentMaxPage = (coreListData.Count + 23) / 24;
				if (m_currentMaxPage < 1) { m_currentMaxPage = 1; }
				listLimit[1].Set("1", m_currentMaxPage.ToString());
				break;	
            // For DURING the page count is not recomputed, so m_currentMaxPage keeps its previous
            // value; EXECUTE (9) has no case and changes no numbers.
            case 8:
                SetDuringInfo();
                break;
        }
        // Runs for every tab, using whatever m_currentMaxPage now holds.
        CheckButtonGray();
    }
    /// <summary>
    /// Grays every arrow when there is only one page and whitens them all otherwise; it does not
    /// look at the current page.
    /// </summary>
    void CheckButtonGray()
    {
        if (buttons == null) { return; }
        for(int i = 0; i < buttons.Length; ++i)
        {
           if( m_currentMaxPage == 1)
            {
                buttons[i].color = Color.gray;
            }
           else
            {
                buttons[i].color = Color.white;
            }
        }
       
    }

    /// <summary>
    /// Per-direction version: index 0 is treated as up and index 1 as down; unlike the overload
    /// above it has no null check on buttons.
    /// </summary>
    public void CheckButtonGray(bool isActiveUp, bool isActiveDown)
    {
        if (isActiveUp)
        {
            buttons[0].color = Color.white;
        }
        else
        {
            buttons[0].color = Color.gray;
        }
        if (isActiveDown)
        {
            buttons[1].color = Color.white;
        }
        else
        {
            buttons[1].color = Color.gray;
        }
    }



    /// <summary>
    /// Hides the page display and shows the task icon. Only in JunkScene_V3 does it fill the count,
    /// using the task count of the DuringExecutionTab on a child named "During" against m_junk_num.
    /// </summary>
    private void SetDuringInfo()
    {
          listLimit[1].gameObject.SetActive(false);
          iconImage.sprite = iconSprites[2];
          iconImage.SetNativeSize();
         

        if (SceneManager.GetActiveScene().name == "JunkScene_V3")
        {
            // The two-argument Vector3 sets z to 0.
            iconImage.transform.localPosition = new Vector3(-90f, iconImage.transform.localPosition.y);
            listLimit[0].Set(
                  this.transform.FindChild("During").GetComponent<DuringExecutionTab>().GetTaskNum().ToString(),
                  GlobalDatas_V3.m_userdata.m_junk_num.ToString());
        }
    }

	/// <summary>
	/// リスト上限数指定(seibiView)
	/// </summary>
    public void SetInitNumbers(int current, int limit)
    {
        // Both displays use limit, so the page display reads "1" of limit; m_currentMaxPage is not
        // updated, so the arrow colors stay as they were.
        listLimit[0].Set(current.ToString(), limit.ToString());
        listLimit[1].Set("1", limit.ToString());

    }

    public void SetSpecificHaveNum(int haveNum, int strageNum)
    {
		// In DevelopmentScene_V3 the count display is left unchanged.
		if (!SceneManager.GetActiveScene ().name.Equals ("DevelopmentScene_V3")) {
			listLimit [0].Set (haveNum.ToString (),
            strageNum.ToString());
		}
    }
    /// <summary>
    /// Stores the new max page so that later calls to SetSpecificPageNumber(int) and
    /// CheckButtonGray use it.
    /// </summary>
    public void SetSpecificPageNumber(int currentPage, int maxPage)
    {
        listLimit[1].Set(currentPage.ToString(), maxPage.ToString());
        m_currentMaxPage = maxPage;
        CheckButtonGray();
    }


    /// <summary>
    /// 強化用画面
    /// </summary>
    public void SetArousalMaterial(bool isUnit = false)
    {
        // Shows how many materials are selected out of the required number.
        SetArouseImage();
        listLimit[0].Set(selectedNum.ToString(), needNum.ToString());
    }

    public void SetArouseImage()
    {
        var temp = iconImage.GetComponent<RectTransform>().localPosition;
        iconImage.GetComponent<RectTransform>().localPosition = new Vector3(-90f, temp.y, temp.z);
        iconImage.sprite = iconSprites[1];
        iconImage.SetNativeSize();

        SetArousalImage(true);
    }

    /// <summary>
    /// True hides every non-null sort button and shows the enter button; false, as called from
    /// OnDisable, does the reverse.
    /// </summary>
    private void SetArousalImage(bool isMaterial)
    {
        for (int i = 0; i < sortButtons.Length; i++)
        {
            if (sortButtons[i] != null)
            {
                sortButtons[i].SetActive(!isMaterial);
            }
        }

        if (arousalMaterialEnterButton != null)
        {
            arousalMaterialEnterButton.SetActive(isMaterial);
        }
    }

    /// <summary>
	/// 選択中のアイテム数変更
    /// </summary>
    public void SetListSelectedNum()
    {
        // The bulk-selection count always shows a fixed limit of "100", and the display is moved
        // for that layout; ResetListSelectedNum moves it back.
        listLimit[0].Set(selectedNum.ToString(), "100");
        // UIの姿勢制御調整
        listLimit[0].gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector3(-105f, -32f, 0f);
        listLimit[0].gameObject.transform.FindChild("Panel").gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector3(-15f, -0.5f, 0f);

    }

    public void SetListSelectedImage(bool isLock = false)
    {
        if (isLock)
        {
            iconImage.sprite = iconSprites[4];
        }
        else
        {
            iconImage.sprite = iconSprites[3];
        }
        iconImage.SetNativeSize();
    }

    /// <summary>
    /// Leaves bulk selection on the display side: clears the selection dictionary, restores the
    /// icon, both displays and their positions, then writes the stored count and limit for the
    /// current tab. selectedNum and isToggle are not changed here. Tabs without a case, such as
    /// DURING and EXECUTE, show "0" against "0".
    /// </summary>
    public void ResetListSelectedNum()
    {
        toggleSelectedDic.Clear();
        iconImage.sprite = iconSprites[0];
        iconImage.SetNativeSize();
        if (!listLimit[1].gameObject.activeInHierarchy)
        {
            listLimit[0].gameObject.SetActive(true);
            listLimit[1].gameObject.SetActive(true);
            iconImage.sprite = iconSprites[0];
            iconImage.SetNativeSize();
        }
        // UIの姿勢制御調整
        listLimit[0].gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector3(-117.4f, -32f, 0f);
        listLimit[0].gameObject.transform.FindChild("Panel").gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector3(-49.35f, -0.5f, 0f);

        int current = 0;
        int limit = 0;
		switch (PageListPageManager.Instance.currentType)
		{
			case PageListTab.TABTYPE.ACEMS:
				current = GlobalDatas_V3.m_userdata.m_aceUnits.Count;
				limit = GlobalDatas_V3.m_userdata.m_aceUnit_storage;
				break;
			case PageListTab.TABTYPE.ACECHARA:
				current = GlobalDatas_V3.m_userdata.m_aceChars.Count;
				limit = GlobalDatas_V3.m_userdata.m_aceChar_storage;
				break;
			case PageListTab.TABTYPE.MS:
				current = GlobalDatas.m_userdata.m_units.Count;
				limit = GlobalDatas.m_userdata.m_unit_storage;
				break;
			case PageListTab.TABTYPE.CHARA:
				current = GlobalDatas.m_userdata.m_chars.Count;
				limit = GlobalDatas.m_userdata.m_char_storage;
				break;
			case PageListTab.TABTYPE.SHIP:
				current = GlobalDatas.m_userdata.m_ships.Count;
				limit = GlobalDatas.m_userdata.m_ship_storage;
				break;
			case PageListTab.TABTYPE.OP:
				current = GlobalDatas.m_userdata.m_ops.Count;
				limit = GlobalDatas.m_userdata.m_op_storage;
				break;
			case PageListTab.TABTYPE.ITEM:
				current = GlobalDatas.m_userdata.m_items.Count;
				limit = GlobalDatas.m_userdata.m_items.Count * 999;
				break;
			case PageListTab.TABTYPE.CORE:
				List<V3ItemData> ciList = ListContent_V3.getAllUserCoreItemDataList ();
				current = ciList.Count;
				limit = ciList.Count * 9999;
				break;
			default:
				break;
		}
        listLimit[0].Set(current.ToString(), limit.ToString());
    }

    /// <summary>
    /// 任務アイコンと現在数を設定
    /// </summary>
    public void SetDevelopeImage(int currentTaskNum, int currentPage, int limitPage)
    {
		// Stored first so that CheckButtonGray below grays the arrows for a single page.
		m_currentMaxPage = limitPage;

        var temp = iconImage.GetComponent<RectTransform>().localPosition;
        iconImage.GetComponent<RectTransform>().localPosition = new Vector3(-80f, temp.y, temp.z);
        iconImage.sprite = iconSprites[2];
        iconImage.SetNativeSize();
        // The count limit comes from m_ace_create_num rather than a storage size.
        listLimit[0].Set(currentTaskNum.ToString(), GlobalDatas_V3.m_userdata.m_ace_create_num.ToString());
        listLimit[1].Set(currentPage.ToString(), m_currentMaxPage.ToString());

        CheckButtonGray();
    }

    /// <summary>
    /// Read-only view of m_currentMaxPage.
    /// </summary>
    public int CuurentMaxPage
    {
        get {
            return m_currentMaxPage;
        }
    }

    public void SetSpecificPageNumber(int currentPage)
    {
		// Keeps the stored max page and changes only the current page shown.
		listLimit[1].Set(currentPage.ToString(), m_currentMaxPage.ToString());
    }

    /// <summary>
    /// In JunkScene_V3 only two texts are used, one for DURING and one for every other tab.
    /// ReStrengthenScene_V3 leaves the text unchanged. Elsewhere, a tab without a case, such as
    /// DURING, also leaves the text as it was.
    /// </summary>
    public void SetInformation(TABTYPE in_tab)
    {
        if (infoPanel == null)
        {
            infoPanel = GameObject.Find("InformationPanel").GetComponent<InformationPanel_V3>();
        }

        if (SceneManager.GetActiveScene().name == "JunkScene_V3")
        {
            if (in_tab == TABTYPE.DURING)
            {
                infoPanel.SetText(infoPanel.JunkScene_DuringTab);
            }
            else
            {
                infoPanel.SetText(infoPanel.JunkScene_TarSelect);
            }
            
            return;
        }
        else if(SceneManager.GetActiveScene().name == "ReStrengthenScene_V3")
        {
            return;
        }




        switch (in_tab)
        {
            case PageListTab.TABTYPE.ACEMS:
                infoPanel.SetText(infoPanel.ListScene_Text_AceUnit);
                break;
            case PageListTab.TABTYPE.ACECHARA:
                infoPanel.SetText(infoPanel.ListScene_Text_AceCharacter);
                break;
            case PageListTab.TABTYPE.MS:
                infoPanel.SetText(infoPanel.ListScene_Text_Unit);
                break;
            case PageListTab.TABTYPE.CHARA:
                infoPanel.SetText(infoPanel.ListScene_Text_Character);
                break;
            case PageListTab.TABTYPE.SHIP:
                infoPanel.SetText(infoPanel.ListScene_Text_Ship);
                break;
            case PageListTab.TABTYPE.OP:
                infoPanel.SetText(infoPanel.ListScene_Text_OP);
                break;
            case PageListTab.TABTYPE.ITEM:
                infoPanel.SetText(infoPanel.ListScene_Text_Item);
                break;
			case TABTYPE.CORE:
				infoPanel.SetText (infoPanel.ListScene_Text_Core);
				break;
            case PageListTab.TABTYPE.EXECUTE:
                if (SceneManager.GetActiveScene().name.Equals("DevelopmentScene_V3"))
                {
                    infoPanel.SetText(infoPanel.ListScene_Text_Dev_Execute);
                }
                else
                {
	                infoPanel.SetText(infoPanel.ListScene_Text_Dev_Execute);
                }
                break;
        }
	}

    /// <summary>
    /// Each call activates the popup panel and adds a new copy of textPopup under it. The template
    /// must carry a RedTextPopup_V3. The local scale is reset to one after reparenting so the copy
    /// is not resized by the parent.
    /// </summary>
    public void CreateErrorPopupText(string in_text)
    {
		popupPanel.SetActive(true);
		GameObject error = Instantiate(textPopup);
		error.transform.SetParent(popupPanel.transform);
		error.transform.localScale = Vector3.one;
		error.GetComponent<RedTextPopup_V3>().Init(in_text);
    }

    /// <summary>
    /// Signature of the optional clickFunction callback run at the end of OnClickTab.
    /// </summary>
    public delegate void TabClickFunction();
};
