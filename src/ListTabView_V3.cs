/*
 * Switches the list scene's scroll view between item categories and keeps the tab strip in sync.
 * TabButton is the entry point. It refuses while bulk selection is on; otherwise it returns every
 * tab to tabParent, briefly zeroes scroll deceleration, and calls the matching SetScrollViewTo*
 * method. It then toggles the sort controls and moves the chosen tab under priorityParent. Each
 * SetScrollViewTo* method sets the panel text, feeds a data list to the scroll view, stores a key
 * in current, sets the title, decides whether the lock-release button applies and highlights the
 * tab. The key has to equal a child GameObject's name, because updateTabView and SetActive(true)
 * find the highlighted tab by that name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ListTabView_V3 : MonoBehaviour {

	//ポップアップ
	/******************** Unity var **************************/
	[SerializeField]
	GameObject textPopup;

	[SerializeField]
	GameObject popupPanel;

	[SerializeField]
	GameObject[] sortsObj;
	/*********************** script var ***************************/
	
	//リストのスクロールビュー

	[SerializeField]
	ListScrollView_V3 listScrollView;
	
	//リストボタンビュー
	[SerializeField]
	ListButtonView_V3 listButtonView;

	//ステータスポップアップの詳細テキスト変更するスクリプト
	[SerializeField]
	InformationPanel_V3 informationPanel;

	[SerializeField]
	ListSeriesFilter_V3 setiesFilter;

	//遷移SE鳴り止まなくなる現象対策追記210440180618_02【L-54】
	UnityEngine.UI.ScrollRect scroll;
	float defaultDecelerationRate;
	//遷移SE鳴り止まなくなる現象対策追記210440180618_02【L-54】

	[SerializeField]
	GameObject[] tabs;

	[SerializeField]
	Transform tabParent;

	[SerializeField]
	Transform priorityParent;
	/***************** var ****************************/
	//現在のスクロールビューのステータス
	private string current = string.Empty;
    /// <summary>
    /// Set only through SetTabLimit. While true, TabButton shows a message popup and changes
    /// nothing.
    /// </summary>
    private bool isLimit;

	// Use this for initialization

	void Start () {
        //遷移SE鳴り止まなくなる現象対策追記210440180618_02【L-54】
        scroll = GameObject.Find("Scroll View").GetComponent<ScrollRect>();
        // Saved so DelayDecRate can restore the inspector value after TabButton zeroes it.
        defaultDecelerationRate = scroll.decelerationRate;
        //遷移SE鳴り止まなくなる現象対策追記210440180618_02【L-54】
    }

	//遷移SE鳴り止まなくなる現象対策追記210440180618_02【L-54】
	IEnumerator DelayDecRate(){
		yield return new WaitForSeconds(0.1f);
		// Restores inertia 0.1 seconds after the tab switch began.
		scroll.decelerationRate = defaultDecelerationRate;
	}
	//遷移SE鳴り止まなくなる現象対策追記210440180618_02【L-54】
	/// <summary>
	/// リストシーンリロード時に
	/// </summary>
	/// <returns>The current.</returns>
	public string GetCurrent()
	{
		// Holds the last category key, or an empty string before any view has been set.
		return this.current;
	}
	
	/// <summary>
	/// 初期化
	/// </summary>
	public void Init()
	{
		// The ace unit view is the initial category.
		this.SetScrollViewToAceUnit();
	}

	/// <summary>
	/// タブ画像のボタン
	/// </summary>
	public void TabButton(int kind){
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_SE);//サウンド追記180614

        //ポップアップ追加
        if (this.isLimit) {
            // The message popup is parented to popupPanel and shown; the tab switch is skipped
            // entirely.
            popupPanel.SetActive(true);
            GameObject popup = Instantiate(textPopup);
            popup.transform.SetParent(popupPanel.transform);
            popup.transform.localScale = Vector3.one;
            popup.GetComponent<RedTextPopup_V3>().Init("一括選択中は、切り替えできません。");
            return;
        }
        //遷移SE鳴り止まなくなる現象対策追記210440180618_02【L-54】
        ResetTabPriority();
        // A deceleration rate of 0 stops the ScrollRect's inertia, so the list content is swapped
        // while the view has no momentum.
        scroll.decelerationRate = 0.0f;
        StartCoroutine(DelayDecRate());
        //遷移SE鳴り止まなくなる現象対策追記210440180618_02【L-54】

        ListScrollView_V3.TitleKind kindEnum = (ListScrollView_V3.TitleKind)kind;
		// kind is cast without a range check. A value with no matching case leaves the view
		// unchanged, but the sort and tab-priority steps below still run.
		switch (kindEnum) {
		case ListScrollView_V3.TitleKind.Unit:
			this.setiesFilter.ListTabCheck ("MS");
			this.SetScrollViewToUnit ();
			break;
		case ListScrollView_V3.TitleKind.Character:
			this.setiesFilter.ListTabCheck ("Character");
			this.SetScrollViewToCharacter ();
			break;
		case ListScrollView_V3.TitleKind.Ship:
			this.setiesFilter.ListTabCheck ("Ship");
			this.SetScrollViewToShip ();
			break;
		case ListScrollView_V3.TitleKind.OP:
			this.setiesFilter.ListTabCheck ("OP");
			this.SetScrollViewToOP ();
			break;
		case ListScrollView_V3.TitleKind.Item:
			this.setiesFilter.ListTabCheck ("Item");
			this.SetScrollViewToItem ();
			break;
		case ListScrollView_V3.TitleKind.Core:
			// The core view reuses the "Item" filter key.
			this.setiesFilter.ListTabCheck ("Item");
			this.SetScrollViewToCore ();
			break;
		case ListScrollView_V3.TitleKind.AceUnit:
			this.setiesFilter.ListTabCheck ("AceMS");
			this.SetScrollViewToAceUnit ();
			break;
		case ListScrollView_V3.TitleKind.AceChara:
			this.setiesFilter.ListTabCheck ("AceCharacter");
			this.SetScrollViewToAceCharacter ();
			break;
		}

        //ソートを無くす変更
        if (kind == 1 || kind == 0)
        {
            sortsObj[0].SetActive(false);
            sortsObj[1].SetActive(false);
        }
        else
        {
            sortsObj[0].SetActive(true);
            sortsObj[1].SetActive(true);
        }

        //遷移SE鳴り止まなくなる現象対策追記210440180618_02【L-54】
        SetTabPriority(kind);
        //遷移SE鳴り止まなくなる現象対策追記210440180618_02【L-54】
    }

	/// <summary>
	/// 機体のスクロールビューにするメソッド
	/// </summary>
	public void SetScrollViewToUnit(){
		//情報修正
		if (this.informationPanel != null) {
			// Each SetScrollViewTo* method skips the text update when no information panel is
			// assigned.
			this.informationPanel.SetText (this.informationPanel.ListScene_Text_Unit);
		}
		this.listScrollView.setScrollView (GlobalDatas.m_userdata.m_units);
		this.current = "MS";
		this.listScrollView.SetTitle (ListScrollView_V3.TitleKind.Unit);

		//ミスロック解消対応
		bool haveLock = false;
		// haveLock becomes true if at least one owned unit is locked; that result configures the
		// lock-release button.
		foreach (var unit in GlobalDatas.m_userdata.m_units) {
			if(unit.lock_flag == 1){
				haveLock = true;
			}
		}
		this.initListButtonView(haveLock);

        //タブ画像変更
        this.updateTabView("MS");

    }

	/// <summary>
	/// エース機のスクロールビューにするメソッド
	/// </summary>
	public void SetScrollViewToAceUnit(){
		//情報修正
		if (this.informationPanel != null) {
			this.informationPanel.SetText (this.informationPanel.ListScene_Text_AceUnit);
		}

		//エース機に変更
		this.listScrollView.setScrollView (GlobalDatas_V3.m_userdata.m_aceUnits);
		this.current = "AceMS";
		this.listScrollView.SetTitle(ListScrollView_V3.TitleKind.AceUnit);

		//ロック解除ボタンの設定
		bool haveLock = false;
		this.initListButtonView(haveLock);

		//タブ画像変更
		this.updateTabView("AceMS");
	}

	/// <summary>
	/// キャラクターのスクローぬビューにするメソッド
	/// </summary>
	public void SetScrollViewToCharacter(){
		//情報修正
		if (this.informationPanel != null) {
			this.informationPanel.SetText (this.informationPanel.ListScene_Text_Character);
		}
		this.listScrollView.setScrollView (GlobalDatas.m_userdata.m_chars);
		this.current = "Character";
		this.listScrollView.SetTitle(ListScrollView_V3.TitleKind.Character);

		//ロック解除ボタンの設定
		//オペレーターを売るできないので、回避
		bool haveLock = false;
		foreach (var unit in GlobalDatas.m_userdata.m_chars) {
			// Locked operators do not count, so a list whose only locked character is an operator
			// gives false.
			bool isOpCheck = LocalSaveData.isOpratorCheck (unit.item_id) == true ? true : false;
			if(unit.lock_flag == 1 && !isOpCheck){
				haveLock = true;
			}
		}
		this.initListButtonView(haveLock);

        //タブ画像変更
        this.updateTabView("Character");
    }

	/// <summary>
	/// エースキャラクターのスクローぬビューにするメソッド
	/// </summary>
	public void SetScrollViewToAceCharacter(){
		//情報修正
		if (this.informationPanel != null) {
			this.informationPanel.SetText (this.informationPanel.ListScene_Text_AceCharacter);
		}
		//エース機に変更
		this.listScrollView.setScrollView (GlobalDatas_V3.m_userdata.m_aceChars);
		this.current = "AceCharacter";
		this.listScrollView.SetTitle(ListScrollView_V3.TitleKind.AceChara);

		//ロック解除ボタンの設定
		bool haveLock = false;
		this.initListButtonView(haveLock);
		//タブ画像変更
		this.updateTabView("AceCharacter");
	}

	/// <summary>
	/// 艦船のスクローぬビューにするメソッド
	/// </summary>
	public void SetScrollViewToShip(){
		//情報修正
		if (this.informationPanel != null) {
			this.informationPanel.SetText (this.informationPanel.ListScene_Text_Ship);
		}
		this.listScrollView.setScrollView (GlobalDatas.m_userdata.m_ships);
		this.current = "Ship";
		this.listScrollView.SetTitle(ListScrollView_V3.TitleKind.Ship);

		//ロック解除ボタンの設定
		bool haveLock = false;
		// Same rule as units: any locked ship enables the lock-release button.
		foreach (var unit in GlobalDatas.m_userdata.m_ships) {
			if(unit.lock_flag == 1){
				haveLock = true;
			}
		}
		this.initListButtonView(haveLock);

        //タブ画像変更
        this.updateTabView("Ship");
	}

	/// <summary>
	/// オプションパーツのスクローぬビューにするメソッド
	/// </summary>
	public void SetScrollViewToOP(){
		//情報修正
		if (this.informationPanel != null) {
			this.informationPanel.SetText (this.informationPanel.ListScene_Text_OP);
		}
		this.listScrollView.setScrollView (GlobalDatas.m_userdata.m_ops);
		this.current = "OP";
		this.listScrollView.SetTitle(ListScrollView_V3.TitleKind.OP);

		//ロック解除ボタンの設定
		bool haveLock = false;
		this.initListButtonView(haveLock);

        //タブ画像変更
        this.updateTabView("OP");
	}

	/// <summary>
	/// アイテムのスクローぬビューにするメソッド
	/// </summary>
	public void SetScrollViewToItem(){
		//情報修正
		if (this.informationPanel != null) {
			this.informationPanel.SetText (this.informationPanel.ListScene_Text_Item);
		}
		this.listScrollView.setScrollView (GlobalDatas.m_userdata.m_items);
		this.current = "Item";
		this.listScrollView.SetTitle(ListScrollView_V3.TitleKind.Item);
		//ロック解除ボタンの設定
		bool haveLock = false;
		this.initListButtonView(haveLock);

        //タブ画像変更
        this.updateTabView("Item");
	}
    //コアのみ表示メソッド
    /// <summary>
    /// コアアイテムのスクローぬビューにするメソッド
    /// </summary>
    public void SetScrollViewToCore() { 
        if(this.informationPanel != null)
        {
            this.informationPanel.SetText(this.informationPanel.ListScene_Text_Core);
        }
        //ユーザのみに変更
        List<V3ItemData> items = ListContent_V3.getAllUserCoreItemDataList();
        this.listScrollView.setScrollView(items);
        this.current = "Core";
        this.listScrollView.SetTitle(ListScrollView_V3.TitleKind.Core);
        //ロック解除ボタンの設定
        bool haveLock = false;
        this.initListButtonView(haveLock);

        //タブ画像変更
        this.updateTabView("Core");
    }
    /// <summary>
    /// 対象のタブ以外の透過を上げて現在のモードを分かりやすくするメソッド
    /// </summary>
    /// <param name="tabName">Tab name.</param>
    public void updateTabView(string tabName){
		// Walks the direct children of this transform, not the tabs array. The matching child is
		// drawn white with its Button disabled so it cannot be re-pressed. All other children are
		// gray and clickable. Each child needs Bg and Text children with Image components.
		foreach (Transform tab in this.transform) {
			if(tab.gameObject.name == tabName){
				tab.FindChild ("Bg").GetComponent<Image> ().color = Color.white;
				tab.FindChild ("Text").GetComponent<Image> ().color = Color.white;
				tab.gameObject.GetComponent<Button> ().enabled = false;
			}else{
				tab.FindChild ("Bg").GetComponent<Image> ().color = Color.gray;
				tab.FindChild ("Text").GetComponent<Image> ().color = Color.gray;
				tab.gameObject.GetComponent<Button> ().enabled = true;
			}
		}
	}

	/// <summary>
	/// アクティブステータス
	/// </summary>
	/// <param name="active">If set to <c>true</c> active.</param>
	public void SetActive(bool active)
	{
        // false disables every tab button. true re-highlights from current, so an empty current
        // leaves all tabs gray and enabled.
        if (!active) {
			foreach (Transform tab in this.transform) {
				tab.gameObject.GetComponent<Button> ().enabled = false;
			}
		} else {
			//タブ画像変更
			this.updateTabView(current);
		}
	}
    //文章にロック解除ボタンの有無をAdd
    //複数リスト対応
	/// <summary>
	/// ロックボタンの初期化メソッド
	/// </summary>
    private void initListButtonView(bool haveLock){

		//ボタンの初期化
		listButtonView.Init (haveLock);
	}

    /// <summary>
    /// 押したパネルのオブジェクトを見やすくするための処理です。
    /// </summary>
    /// <param name="in_num"></param>
    private void SetTabPriority(int in_num)
    {
        // Assumes tabs is ordered by kind value; only the tab at index in_num is reparented.
        for (int i = 0; i < tabs.Length; ++i)
        {
            if (i == in_num)
            {
                tabs[i].transform.SetParent(priorityParent);
            }
        }
    }

    private void ResetTabPriority()
    {
        for (int i = 0; i < tabs.Length; ++i)
        {
            // Returns every tab to tabParent first, so at most one tab sits under priorityParent
            // at a time.
            tabs[i].transform.SetParent(tabParent);
        }
    }
    //一括選択中のポップアップフラグ
    public void SetTabLimit(bool in_flag) {
        // Called from outside to enter or leave bulk-selection mode.
        isLimit = in_flag;
    }
}
