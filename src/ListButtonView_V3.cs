/*
 * Runs the bottom button bar of a list screen. It greys out or enables the bulk-sell, bulk-lock
 * and unlock-all buttons for the current tab, and swaps the main button panel for a sub panel with
 * OK and Cancel. It also puts the icons under content into a selection mode, masking those that
 * may not be picked. Selection state lives in the shared PageListTab singleton, and
 * PageListPageManager.currentType decides which ListSceneManager_V3 request is sent. The usual
 * order is Init, then DisposalSellButton or DisposalLockButton, then OKButton, whose confirm popup
 * callbacks restore the normal layout; CancelButton leaves the mode without a popup.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ListButtonView_V3 : MonoBehaviour
{
	[SerializeField] private ListSortPopup_V3 listSortPopup;	                //ソートポップアップ
	[SerializeField] private GameObject listSortPopupPanel;						//ソートポップアップPanel
	[SerializeField] private GameObject mainButtonPanel;						//MainButtonPanel
	[SerializeField] private GameObject subButtonPanel;                         //SubButtonPanel
    [SerializeField]
    private float buttonPanelAppearX;           //下のボタンが表示されるX座標
    [SerializeField]
    private float buttonPanelDisappearX;        //下のボタンが非表示なるX座標

	[SerializeField] private GameObject subButtonOKButton;						//OKButton
	[SerializeField] private GameObject allLiftButton;							//AllLiftButton
	[SerializeField] private GameObject disposalLockButton;	 					//DisposalLock
	[SerializeField] private GameObject disposalSellButton;	  					//DisposalSell

	[SerializeField] private Transform content;                                 //ListIconのContent
	[SerializeField] private ListTabView_V3 listTabView;	                            //一覧のTab
	[SerializeField] private ListSceneManager_V3 listSceneManager;							//一覧のシーン

	[SerializeField] private GameObject commonPopup;                            //一覧のポップアップ;
	[SerializeField] private Transform commonPopupPanel;                        //一覧のポップアップのPanel

	[SerializeField] private GameObject sortButton;                             //一括売却とかのボタンプレファブ

    [SerializeField]
    private GameObject sortButtonTitle;                                         //ソートボタンタイトル

    // 255の販売制限表示
    [SerializeField]
    private GameObject limitPanel;                                             // 255制限表示パネル
    [SerializeField]
    private GameObject limitIcon;                                             // 255制限表示アイコン

    // 255の選択中表示
    [SerializeField]
    private GameObject selectPanel;                                             // 255選択中表示パネル
    [SerializeField]
    private GameObject selectIcon;                                             // 255選択中表示アイコン

    [SerializeField]
    private GameObject sortButtonObj;                                         // ソートボタンオブジェクト

	/// <summary>
	/// Only DisposalSell and DisposalLock are ever assigned in this class, and OKButton branches on
	/// just those two.
	/// </summary>
	private enum OKButtonMode{ DisposalSell, AllLift, DisposalLock }			//売却と解除とロック用

    /// <summary>
    /// Passed to the ListSceneManager_V3 lock requests: Lock from the bulk-lock confirm, AllUnlock
    /// from the unlock-all confirm.
    /// </summary>
    public enum LockType { Lock, Unlock, AllUnlock }                            //ロック通信の種類

	/// <summary>
	/// Set by DisposalSellButton or DisposalLockButton and read by OKButton. Until one of them runs
	/// it holds the enum default, which is DisposalSell as the first member.
	/// </summary>
	private OKButtonMode okbuttonMode;

	/// <summary>
	/// Shared between the method that builds a list and the popup callback that sends it later. The
	/// lambdas read this field when OK is pressed, not a copy taken when the popup opened, so any
	/// reassignment in between changes what is sent.
	/// </summary>
	private List<ListIconData_V3> allDatas = new List<ListIconData_V3>();                      //保持しているListIconDataのリスト

    void OnEnable()
    {
        if (Application.loadedLevelName == "ReStrengthenScene_V3")
        {
        }

    }

	/// <summary>
	/// Sets which main buttons are usable from the current tab key. Bulk lock is on for any key
	/// other than OP, Item, Core, AceMS and AceCharacter; unlock-all is on only for those same keys
	/// and only when haveLockIcon is true. Bulk sell is off just for Item, Core, AceMS and
	/// AceCharacter. For example, "OP" gives lock off, unlock-all off and sell on, while "Item"
	/// turns all three off.
	/// </summary>
	public void Init(bool haveLockIcon)
	{
		string currentTabKey = listTabView.GetCurrent();

		//キャラ以外
		if (currentTabKey != "OP" && currentTabKey != "Item" && currentTabKey != "Core" && currentTabKey != "AceMS" && currentTabKey != "AceCharacter") 
		{
			setDisposalLockButtonActive (true);

			if(haveLockIcon)
			{
				setAllLiftButtonActive (true);
			}
			else
			{
				setAllLiftButtonActive (false);
			}
		} 
		else 
		{
			setAllLiftButtonActive (false);
			setDisposalLockButtonActive (false);
		}
		
		//OP以外
		if (currentTabKey != "Item" && currentTabKey != "Core" && currentTabKey != "AceMS" && currentTabKey != "AceCharacter") 
		{
			setDisposalSellButtonActive (true);
		} 
		else 
		{
			setDisposalSellButtonActive (false);
		}
		
		// Ends in the normal layout, with the main panel shown and the sub panel hidden, whatever
		// state a previous mode left.
		resstListButtonView ();
	}

    /// <summary>
    /// Opens the sort popup after setting haveFrontImage on whichever page manager singleton exists
    /// in the scene. Each is null-checked because either may be absent.
    /// </summary>
    public void SortButton()
    {
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE (SingletonMonoBehaviour<SoundManager_V3>.Instance.System_SE);

		if (SingletonMonoBehaviour<PageListPageManager>.Instance != null) 
		{
			SingletonMonoBehaviour<PageListPageManager> .Instance.haveFrontImage = true;
		}

		if (SingletonMonoBehaviour<EditPageManager>.Instance != null) 
		{
			SingletonMonoBehaviour<EditPageManager> .Instance.haveFrontImage = true;
		}

		listSortPopupPanel.SetActive (true);

		// With no ListSortPopup_V3 assigned, it falls back to the child named "SortFilterPopup"
		// under the panel, calling Appear before Init.
		if (listSortPopup == null) 
		{
			listSortPopupPanel.transform.FindChild("SortFilterPopup").GetComponent<SortFilterPopup_V3>().Appear ();
			listSortPopupPanel.transform.FindChild("SortFilterPopup").GetComponent<SortFilterPopup_V3>().Init ();
		} 
		else 
		{
			//ソートポップアップを表示する
			listSortPopup.Appear ();
		}
    }

	/// <summary>
	/// 売却ボタン
	/// </summary>
	public void DisposalSellButton()
	{
		//Toggleが使えるように
		SingletonMonoBehaviour<PageListTab> .Instance.isToggle = true;
		// These PageListTab flags mark the shared selection state as bulk-sell mode. Every exit
		// path (the confirm callbacks and CancelButton) sets all three flags back to false.
		SingletonMonoBehaviour<PageListTab> .Instance.isDisposalSell = true;
		
		//ページ送りを押せないように
		sortButtonObj.GetComponent<Button>().enabled = false;
		// Disabling the Button component stops clicks while the object stays visible. The grey
		// txt_sort image and the hidden "Image" child show that it is off until a confirm or
		// cancel path turns them back on.
		sortButtonObj.transform.FindChild("txt_sort").GetComponent<Image> ().color = Color.gray;
		sortButtonObj.transform.FindChild("Image").GetComponent<Image> ().enabled = false;

		//売却確定の時の音
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);

		// Walks the direct children of content. Only active icons that carry ListIcon_V3 are
		// considered, so inactive children are left untouched in sell mode.
		foreach (Transform icon in content) 
		{
			if(icon.GetComponent<ListIcon_V3>() != null && icon.gameObject.activeInHierarchy)
			{
				//禁止対象
				if (icon.GetComponent<ListIcon_V3> ().data.Lock ||
				    icon.GetComponent<ListIcon_V3> ().data.EditUsed ||
				    icon.GetComponent<ListIcon_V3> ().data.isVer2Using ||
				    icon.GetComponent<ListIcon_V3> ().data.Status != StatusKinds.Normal) 
				{
					icon.GetComponent<ListIcon_V3> ().SetMaskActive (true);
					icon.GetComponent<ListIcon_V3> ().ToggleActive (false);
				} 
				else if(!LocalSaveData.m_sale_haro && icon.GetComponent<ListIcon_V3> ().data.ID / 100 == 400315)
				{
					icon.GetComponent<ListIcon_V3> ().SetMaskActive (true);
					icon.GetComponent<ListIcon_V3> ().ToggleActive (false);
				}
				else if(!LocalSaveData.m_sale_limit_op &&
				        (icon.GetComponent<ListIcon_V3> ().data.ID == 10000134 ||
				           icon.GetComponent<ListIcon_V3> ().data.ID == 10000135 ||
				           icon.GetComponent<ListIcon_V3> ().data.ID == 10000136))
				{
					icon.GetComponent<ListIcon_V3> ().SetMaskActive (true);
					icon.GetComponent<ListIcon_V3> ().ToggleActive (false);
				}
				else if(!LocalSaveData.m_sale_sr && icon.GetComponent<ListIcon_V3> ().data.Reality == 5)
				{
					icon.GetComponent<ListIcon_V3> ().SetMaskActive (true);
					icon.GetComponent<ListIcon_V3> ().ToggleActive (false);
				}
				else if(!LocalSaveData.m_sale_ur && icon.GetComponent<ListIcon_V3> ().data.Reality == 6)
				{
					icon.GetComponent<ListIcon_V3> ().SetMaskActive (true);
					icon.GetComponent<ListIcon_V3> ().ToggleActive (false);
				}
                else if (icon.GetComponent<ListIcon_V3>().data.Reality == 7)
                {
                    icon.GetComponent<ListIcon_V3>().SetMaskActive(true);
                    icon.GetComponent<ListIcon_V3>().ToggleActive(false);
                }
                else if (icon.GetComponent<ListIcon_V3>().data.Reality == 8)
                {
                    icon.GetComponent<ListIcon_V3>().SetMaskActive(true);
                    icon.GetComponent<ListIcon_V3>().ToggleActive(false);
                }
				else 
				{
					icon.GetComponent<ListIcon_V3>().ToggleActive(true);
				}
			}
		}

		// OKButton uses this mode to open the sell confirmation.
		okbuttonMode = OKButtonMode.DisposalSell;
		Debug.Log ("一括売却");

		setMainButtonPanelAppear (false);
		setSubButtonPanelAppear (true);
		// OK starts greyed out and unclickable when the mode is entered.
		SetSubButtonOKButton (false);
		// Sell mode locks tab switching through SetTabLimit, while lock mode hides the tab view
		// instead. The 255 limit display is swapped for the selected display.
		listTabView.SetTabLimit(true);
        limitPanel.SetActive(false);
        limitIcon.SetActive(false);

        // 255の選択中表示
        selectPanel.SetActive(true);
        selectIcon.SetActive(true);

		// Toggles are switched on page-wide and the selected count is refreshed. Sell mode passes
		// false to SetListSelectedImage, whereas lock mode passes true.
		SingletonMonoBehaviour<PageListPageManager>.Instance.ExchangeToggle (true);
		SingletonMonoBehaviour<PageListTab>.Instance.SetListSelectedNum ();
		SingletonMonoBehaviour<PageListTab>.Instance.SetListSelectedImage (false);
    }

	/// <summary>
	/// ロック全解除ボタン
	/// </summary>
    public void AllLiftButton()
    {
        Debug.Log("ロック全解除");

		// Skips any selection mode and goes straight to a confirmation for unlocking every locked
		// entry of the current type.
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_Off_SE);

		string text = "ロック登録カードを全解除しますが\nよろしいですか？";

		// The panel is activated before the popup is parented to it. SetParent(parent) keeps the
		// world transform by default, so the local scale and position are reset afterwards to
		// centre the popup at its natural size.
		commonPopupPanel.gameObject.SetActive (true);
		GameObject popup = Instantiate (commonPopup);
		popup.transform.SetParent (commonPopupPanel);
		popup.transform.localScale = new Vector3 (1f, 1f, 1f);
		popup.transform.localPosition = new Vector3 (0f, 0f, 0f);

		//現在保持しているロック解除するためのリストを作る
		allDatas = GetLockedData ();

		//一覧によって送る通信を変える
		popup.GetComponent<CommonPopup_V3>().Init(text, () =>
		{
			string tabType = listTabView.GetCurrent();
			Debug.Log(tabType);
			if (SingletonMonoBehaviour<PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.MS)
			{
				listSceneManager.StartUnitLockConnet(allDatas, LockType.AllUnlock);
			}
			if (SingletonMonoBehaviour<PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.CHARA)
			{
				listSceneManager.StartCharacterLockConnet(allDatas, LockType.AllUnlock);
			}
			if (SingletonMonoBehaviour<PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.SHIP)
			{
				listSceneManager.StartShipLockConnet(allDatas, LockType.AllUnlock);
			}
		},() =>
		{                
			//全てのアイコンのトグルを解除
			foreach (Transform icon in content)
			{
				icon.GetComponent<ListIcon_V3> ().ResetToggle();
			}
			
			//ボタンパネルを表示
			setMainButtonPanelAppear (true);
			setSubButtonPanelAppear (false);
			listTabView.SetActive(true);
			
			listSceneManager.UpdateScrollView ();

			//選んだ数を初期化する
			SingletonMonoBehaviour<PageListTab>.Instance.selectedNum = 0;
		});
    }

	/// <summary>
	/// ロック一括ボタン
	/// </summary>
    public void DisposalLockButton()
    {
		//Toggleが使えるようになる
		SingletonMonoBehaviour<PageListTab> .Instance.isToggle = true;
		// Enters bulk-lock selection mode, setting isDisposalLock instead of isDisposalSell.
		SingletonMonoBehaviour<PageListTab> .Instance.isDisposalLock = true;

		//ページ送りを押せないように
		sortButtonObj.GetComponent<Button>().enabled = false;
		sortButtonObj.transform.FindChild("txt_sort").GetComponent<Image> ().color = Color.gray;
		sortButtonObj.transform.FindChild("Image").GetComponent<Image> ().enabled = false;

		//ロック確定の時の音
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);

        // Unlike sell mode, there is no activeInHierarchy filter, so hidden icons are updated too.
        foreach (Transform icon in content)
        {
			// Children that are null or have no ListIcon_V3 are skipped rather than dereferenced.
			if(icon == null || icon.GetComponent<ListIcon_V3> () == null)
			{
				continue;
			}

			// An icon with no data still gets an enabled toggle, and its mask is not touched.
			if(icon.GetComponent<ListIcon_V3> ().data == null)
			{
				icon.GetComponent<ListIcon_V3> ().ToggleActive (true);
				continue;
			}

			// Already locked icons and those whose Status is KeepForQuest, StorageBase,
			// PresentIndicated or PresentNoIndicated are masked and cannot be toggled. Every other
			// icon has its mask cleared explicitly and its toggle enabled.
			if (icon.GetComponent<ListIcon_V3>().data.Lock || 
                icon.GetComponent<ListIcon_V3>().data.Status == StatusKinds.KeepForQuest  ||
                icon.GetComponent<ListIcon_V3>().data.Status == StatusKinds.StorageBase ||
                icon.GetComponent<ListIcon_V3>().data.Status == StatusKinds.PresentIndicated ||
                icon.GetComponent<ListIcon_V3>().data.Status == StatusKinds.PresentNoIndicated) 
			{
				icon.GetComponent<ListIcon_V3> ().SetMaskActive (true);
				icon.GetComponent<ListIcon_V3> ().ToggleActive (false);
			}
			else 
			{
				icon.GetComponent<ListIcon_V3> ().SetMaskActive (false);
				icon.GetComponent<ListIcon_V3> ().ToggleActive (true);
			} 
        }

		okbuttonMode = OKButtonMode.DisposalLock;
        Debug.Log("一括ロック");

		setSubButtonPanelAppear (true);
		setMainButtonPanelAppear (false);
		// The tab view is hidden for the whole lock selection. The confirm and cancel paths show
		// it again.
		listTabView.SetActive (false);
		SetSubButtonOKButton (false);

		SingletonMonoBehaviour<PageListPageManager>.Instance.ExchangeToggle (true);

		SingletonMonoBehaviour<PageListTab>.Instance.SetListSelectedNum ();
		SingletonMonoBehaviour<PageListTab>.Instance.SetListSelectedImage (true);
    }

    /// <summary>
    /// OKボタン
    /// </summary>
    public void OKButton()
    {
        // Dispatches on okbuttonMode. Any other mode only plays the sound.
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);

        
        if (okbuttonMode == OKButtonMode.DisposalLock)
        {
            disposalLockIcon();
        }
        else if (okbuttonMode == OKButtonMode.DisposalSell)
        {
            disposalSellIcon();
        }
    }


    /// <summary>
    /// 一括ロック専用のOKボタン
    /// </summary>
    private void disposalLockIcon()
    {
		string text = "選択したカードをロックしますが\nよろしいですか？";

		commonPopupPanel.gameObject.SetActive (true);
		GameObject popup = Instantiate (commonPopup);
		popup.transform.SetParent (commonPopupPanel);
		popup.transform.localScale = new Vector3 (1f, 1f, 1f);
		popup.transform.localPosition = new Vector3 (0f, 0f, 0f);

		//選択中のアイテムのリストを作る
		allDatas = getAllListIconDatas ();

		//一覧によって送る通信を変える
		popup.GetComponent<CommonPopup_V3>().Init(text, () =>
		{
			string tabType = listTabView.GetCurrent();
			if (SingletonMonoBehaviour<PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.MS)
			{
				listSceneManager.StartUnitLockConnet(allDatas, LockType.Lock);
			}
			if (SingletonMonoBehaviour<PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.CHARA)
			{
				listSceneManager.StartCharacterLockConnet(allDatas, LockType.Lock);
			}
			if (SingletonMonoBehaviour<PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.SHIP)
			{
				listSceneManager.StartShipLockConnet(allDatas, LockType.Lock);
			}

			//Toggleが使えなくなる
            SingletonMonoBehaviour<PageListTab>.Instance.isToggle = false;
            SingletonMonoBehaviour<PageListTab>.Instance.isDisposalSell = false;
            SingletonMonoBehaviour<PageListTab>.Instance.isDisposalLock = false;

			//ボタンパネルを表示
			setMainButtonPanelAppear (true);
			setSubButtonPanelAppear (false);
			listTabView.SetActive(true);
			listTabView.SetTabLimit (false);
            limitPanel.SetActive(true);
            limitIcon.SetActive(true);

            // 255の選択中表示
            selectPanel.SetActive(false);
            selectIcon.SetActive(false);

			//一括売却出ないときだけソートボタン復活
			sortButtonObj.GetComponent<Button>().enabled = true;
			sortButtonObj.transform.FindChild("txt_sort").GetComponent<Image> ().color = Color.white;
			sortButtonObj.transform.FindChild("Image").GetComponent<Image> ().enabled = true;

			// Clears the selected count kept in PageListTab after the request has been started.
			SingletonMonoBehaviour<PageListTab>.Instance.ResetListSelectedNum ();
		},() =>
		{                
			//全てのアイコンのトグルを解除
			foreach (Transform icon in content)
			{
				icon.GetComponent<ListIcon_V3> ().ResetToggle();
			}
			
			//ボタンパネルを表示
			setMainButtonPanelAppear (true);
			setSubButtonPanelAppear (false);
			listTabView.SetActive(true);
			
			listSceneManager.UpdateScrollView ();

			//Toggleが使えなくなる
			SingletonMonoBehaviour<PageListTab>.Instance.isToggle = false;
			SingletonMonoBehaviour<PageListTab>.Instance.isDisposalSell = false;
			SingletonMonoBehaviour<PageListTab>.Instance.isDisposalLock = false;
			
			//ボタンパネルを表示
			setMainButtonPanelAppear (true);
			setSubButtonPanelAppear (false);
			listTabView.SetTabLimit (false);
            limitPanel.SetActive(true);
            limitIcon.SetActive(true);

            // 255の選択中表示
            selectPanel.SetActive(false);
            selectIcon.SetActive(false);

			//一括売却出ないときだけソートボタン復活
			sortButtonObj.GetComponent<Button>().enabled = true;
			sortButtonObj.transform.FindChild("txt_sort").GetComponent<Image> ().color = Color.white;
			sortButtonObj.transform.FindChild("Image").GetComponent<Image> ().enabled = true;
			
			//一括ロック終了後に選んだ数を初期化する
			SingletonMonoBehaviour<PageListTab>.Instance.ResetListSelectedNum();

			//選んだ数を初期化する
			SingletonMonoBehaviour<PageListTab>.Instance.selectedNum = 0;
		});

    }

	/// <summary>
	/// 一括売却専用OKボタン
	/// </summary>
	private void disposalSellIcon()
    {
		//ポップアップで一括売却の確認
		//パネルをOnにしておく
		//獲得キャピタルの表示
		
		int getCapital 	= getSellPrice ();
		int beforeCapital = GlobalDatas.m_userdata.m_capital;
		int afterCapital = getCapital + beforeCapital;

		// For example, a selection worth 300 with 1000 current capital gives the text
		// "300CAPITALで、売却しますか？" followed by "1000CAPITAL → 1300CAPITAL".
		string text = getCapital.ToString () + "CAPITALで、売却しますか？\n" + beforeCapital.ToString () + "CAPITAL → " + afterCapital.ToString () + "CAPITAL";
		
		commonPopupPanel.gameObject.SetActive (true);
		GameObject popup = Instantiate (commonPopup);
		popup.transform.SetParent (commonPopupPanel);
		popup.transform.localScale = new Vector3 (1f, 1f, 1f);
		popup.transform.localPosition = new Vector3 (0f, 0f, 0f);
		
		//一覧によって送る通信を変える
		popup.GetComponent<CommonPopup_V3>().Init(text, () =>
		{
			string tabType = listTabView.GetCurrent();
			if (SingletonMonoBehaviour<PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.MS)
			{
				listSceneManager.StartDisposelUnitConnet(allDatas);
			}
			if (SingletonMonoBehaviour<PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.CHARA)
			{
				listSceneManager.StartDisposelCharacterConnet(allDatas);
			}
			if (SingletonMonoBehaviour<PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.SHIP)
			{
				listSceneManager.StartDisposelShipConnet(allDatas); 
			}
			if (SingletonMonoBehaviour<PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.OP)
			{
				listSceneManager.StartDisposelOPConnet(allDatas);
			}

			//Toggleが使えなくなる
			SingletonMonoBehaviour<PageListTab>.Instance.isToggle = false;
			SingletonMonoBehaviour<PageListTab>.Instance.isDisposalSell = false;
			SingletonMonoBehaviour<PageListTab>.Instance.isDisposalLock = false;
			
			//ボタンパネルを表示
			setMainButtonPanelAppear (true);
			setSubButtonPanelAppear (false);
			listTabView.SetTabLimit (false);
            limitPanel.SetActive(true);
            limitIcon.SetActive(true);

            // 255の選択中表示
            selectPanel.SetActive(false);
            selectIcon.SetActive(false);

			//一括売却出ないときだけソートボタン復活
			sortButtonObj.GetComponent<Button>().enabled = true;
			sortButtonObj.transform.FindChild("txt_sort").GetComponent<Image> ().color = Color.white;
			sortButtonObj.transform.FindChild("Image").GetComponent<Image> ().enabled = true;

			//選んだ数を初期化する
			SingletonMonoBehaviour<PageListTab>.Instance.ResetListSelectedNum();
		},() =>
		{                
			//全てのアイコンのトグルを解除
			foreach (Transform icon in content)
			{
				icon.GetComponent<ListIcon_V3> ().ResetToggle();
			}
			
			//ボタンパネルを表示
			setMainButtonPanelAppear(true);
			setSubButtonPanelAppear (false);			
			listTabView.SetActive(true);
			
			listSceneManager.UpdateScrollView();
			
			//選んだ数を初期化する
			SingletonMonoBehaviour<PageListTab>.Instance.ResetListSelectedNum();
			
			//Toggleが使えなくなる
			SingletonMonoBehaviour<PageListTab>.Instance.isToggle = false;
			SingletonMonoBehaviour<PageListTab>.Instance.isDisposalSell = false;
			SingletonMonoBehaviour<PageListTab>.Instance.isDisposalLock = false;
			
			//ボタンパネルを表示
			setMainButtonPanelAppear (true);
			setSubButtonPanelAppear (false);
			listTabView.SetTabLimit (false);
            limitPanel.SetActive(true);
            limitIcon.SetActive(true);

            // 255の選択中表示
            selectPanel.SetActive(false);
            selectIcon.SetActive(false);

			//一括売却出ないときだけソートボタン復活
			sortButtonObj.GetComponent<Button>().enabled = true;
			sortButtonObj.transform.FindChild("txt_sort").GetComponent<Image> ().color = Color.white;
			sortButtonObj.transform.FindChild("Image").GetComponent<Image> ().enabled = true;

			//一括ロック終了後に選んだ数を初期化する
			SingletonMonoBehaviour<PageListTab>.Instance.ResetListSelectedNum();

			//選んだ数を初期化する
			SingletonMonoBehaviour<PageListTab>.Instance.selectedNum = 0;
		});
    }

	/// <summary>
	/// 一括売却したときの加算キャピタルの計算。
	/// </summary>
	/// <returns>The sell price.</returns>
	public int getSellPrice()
	{
		int capitalPrice = 0;
		string tabType = listTabView.GetCurrent();

		List<ListIconData_V3> list = new List<ListIconData_V3> ();

		// Replaces the shared allDatas, which disposalSellIcon relies on. getAllListIconDatas sets
		// OnSelect to true on every entry it returns, so each OnSelect check below passes for the
		// whole selection.
		allDatas = getAllListIconDatas ();

		// Each type reads its own data field and asks a freshly created object for its price. For
		// example, two selected MS entries worth 100 and 250 give 350.
		if (SingletonMonoBehaviour<PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.MS)
		{
			foreach(ListIconData_V3 listIconData in allDatas)
			{
				//確認済
				if (listIconData.OnSelect == true)
				{
					MSObject unit = MSObject.createObject (listIconData.IconUnitData.item_id);
					capitalPrice += unit.getDisposalCapital ();
				}
			}
		} 

		if (SingletonMonoBehaviour<PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.CHARA)
		{
			foreach (ListIconData_V3 listIconData in allDatas)
			{
				//確認済
				if (listIconData.OnSelect == true)
				{
					CharaObject unit = CharaObject.createObject (listIconData.IconCaraData.item_id);
					capitalPrice += unit.getDisposalCapital ();
				}
			}
		} 

		if (SingletonMonoBehaviour<PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.SHIP)
		{
			foreach(ListIconData_V3 listIconData in allDatas)
			{
				//確認済
				if (listIconData.OnSelect == true)
				{
					WSObject ship = WSObject.createObject (listIconData.IconShipData.item_id);
					capitalPrice += ship.getDisposalCapital ();
				}
			}
		} 

		// OP entries read iconOpData and use getDisposal rather than getDisposalCapital.
		if (SingletonMonoBehaviour<PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.OP)
		{
			foreach (ListIconData_V3 listIconData in allDatas)
			{
				//確認済
				if (listIconData.OnSelect == true)
				{
					OpObject op = OpObject.createObject (listIconData.iconOpData.item_id);
					capitalPrice += op.getDisposal();
				}
			}
		} 
		return capitalPrice;
	}

    /// <summary>
    /// キャンセルボタン
    /// </summary>
    public void CancelButton()
    {
		SingletonMonoBehaviour<PageListTab>.Instance.isToggle = false;
		SingletonMonoBehaviour<PageListTab>.Instance.isDisposalSell = false;
		SingletonMonoBehaviour<PageListTab>.Instance.isDisposalLock = false;

		// Turns the sort button back on, undoing what DisposalSellButton and DisposalLockButton
		// disabled.
		sortButtonObj.GetComponent<Button>().enabled = true;
		sortButtonObj.transform.FindChild("txt_sort").GetComponent<Image> ().color = Color.white;
		sortButtonObj.transform.FindChild("Image").GetComponent<Image> ().enabled = true;


		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_Off_SE);

		//全てのアイコンのトグルを解除
		foreach (Transform icon in content)
		{
			icon.GetComponent<ListIcon_V3> ().ResetToggle();
		} 

		//ボタンパネルを表示
		setMainButtonPanelAppear(true);
		setSubButtonPanelAppear (false);
		
		//コンテンツボタン表示//#142

		listTabView.SetActive(true);
		listTabView.SetTabLimit (false);

		listSceneManager.UpdateScrollView();
        limitPanel.SetActive(true);
        limitIcon.SetActive(true);

        // 255の選択中表示
        selectPanel.SetActive(false);
        selectIcon.SetActive(false);

		//最初からやり直し
		SingletonMonoBehaviour<PageListTab>.Instance.ResetListSelectedNum();
		SingletonMonoBehaviour<PageListPageManager>.Instance.UpdatePage();
		SingletonMonoBehaviour<PageListTab>.Instance.selectedNum = 0;
    }

	/// <summary>
	/// ボタン群をオリジナルの状態に戻す
	/// </summary>
	private void resstListButtonView()
	{
		setMainButtonPanelAppear (true);
		setSubButtonPanelAppear (false);
	}

    /// <summary>
    /// OKボタンの有効無効に応じてボタンの見た目を変えるメソッド
    /// </summary>
    /// <param name="active">If set to <c>true</c> active.</param>
    public void SetSubButtonOKButton(bool active)
    {
        subButtonOKButton.GetComponent<Button>().enabled = active;

        if (active)
        {
            subButtonOKButton.GetComponent<Image>().color = Color.white;
            subButtonOKButton.transform.FindChild("Text").GetComponent<Image>().color = Color.white;
            subButtonOKButton.transform.FindChild("ButtonAnimation").gameObject.SetActive(true);
        }
        else
        {
            subButtonOKButton.GetComponent<Image>().color = Color.gray;
            subButtonOKButton.transform.FindChild("Text").GetComponent<Image>().color = Color.gray;
            subButtonOKButton.transform.FindChild("ButtonAnimation").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// ソートボタンの有効無効に応じてボタンの見た目を変えるメソッド
    /// </summary>
    /// <param name="active">If set to <c>true</c> active.</param>
    public void SetSortButtonActive(bool active)
    {
		sortButton.GetComponent<Button>().enabled = active;

		if (active)
		{
			sortButton.GetComponent<Image> ().color = Color.white;
			sortButton.transform.FindChild("Text").GetComponent<Image>().color = Color.white;
		}
		else
		{
			sortButton.GetComponent<Image> ().color = Color.gray;
			sortButton.transform.FindChild("Text").GetComponent<Image>().color = Color.gray;
		}
    }

    /// <summary>
    /// 一括ロックボタンの有効無効に応じてボタンの見た目を変えるメソッド
    /// </summary>
    /// <param name="active">If set to <c>true</c> active.</param>
    private void setDisposalLockButtonActive(bool active)
    {
		disposalLockButton.GetComponent<Button>().enabled = active;

		if (active)
		{
			disposalLockButton.GetComponent<Image> ().color = Color.white;
			disposalLockButton.transform.FindChild("Text").GetComponent<Image>().color = Color.white;
		}
		else
		{
			disposalLockButton.GetComponent<Image> ().color = Color.gray;
			disposalLockButton.transform.FindChild("Text").GetComponent<Image>().color = Color.gray;
		}
    }

    /// <summary>
    /// 一括売却ボタンの有効無効に応じてボタンの見た目を変えるメソッド
    /// </summary>
    /// <param name="active">If set to <c>true</c> active.</param>
    private void setDisposalSellButtonActive(bool active)
    {
		disposalSellButton.GetComponent<Button>().enabled = active;

		if (active)
		{
			disposalSellButton.GetComponent<Image> ().color = Color.white;
			disposalSellButton.transform.FindChild("Text").GetComponent<Image>().color = Color.white;
		}
		else
		{
			disposalSellButton.GetComponent<Image> ().color = Color.gray;
			disposalSellButton.transform.FindChild("Text").GetComponent<Image>().color = Color.gray;
		}
    }

    /// <summary>
    /// ロック全解除ボタンの有効無効に応じてボタンの見た目を変えるメソッド
    /// </summary>
    /// <param name="active">If set to <c>true</c> active.</param>
    private void setAllLiftButtonActive(bool active)
    {
		allLiftButton.GetComponent<Button>().enabled = active;

		if (active)
		{
			allLiftButton.GetComponent<Image> ().color = Color.white;
			allLiftButton.transform.FindChild("Text").GetComponent<Image>().color = Color.white;
		}
		else
		{
			allLiftButton.GetComponent<Image> ().color = Color.gray;
			allLiftButton.transform.FindChild("Text").GetComponent<Image>().color = Color.gray;
		}
    }

    /// <summary>
    /// ボタン(ロック全解除、一括ロック、一括売却)の登場非登場を行うmethod
    /// </summary>
    /// <param name="active">If set to <c>true</c> active.</param>
    private void setMainButtonPanelAppear(bool active)
    {
		mainButtonPanel.SetActive (active);

		disposalLockButton.transform.localScale = Vector3.one;
		disposalSellButton.transform.localScale = Vector3.one;
		transform.FindChild("SubButtonPanel/CancelButton").localScale = Vector3.one;
		transform.FindChild("SubButtonPanel/OKButton").localScale = Vector3.one;
	}

	private void setSubButtonPanelAppear(bool active)
	{
		subButtonPanel.SetActive (active);
    }

    /// <summary>
    /// 現在選択中のListIconDataのリストを返します
    /// </summary>
    /// <returns></returns>
	private List<ListIconData_V3> getAllListIconDatas()
	{
		List<ListIconData_V3> list = new List<ListIconData_V3> ();

		List<string> keys = new List<string>(SingletonMonoBehaviour<PageListTab>.Instance.toggleSelectedDic.Keys);

		foreach(string key in keys)
		{
			SingletonMonoBehaviour<PageListTab>.Instance.toggleSelectedDic[key].OnSelect = true;
			list.Add(SingletonMonoBehaviour<PageListTab>.Instance.toggleSelectedDic[key]);
		}

        return list;
	}

	/// <summary>
	/// 現在保持しているロック解除用データのリストを返す（全ロック解除用）
	/// </summary>
	/// <returns>The locked data.</returns>
	private List<ListIconData_V3> GetLockedData()
	{
		List<ListIconData_V3> list = new List<ListIconData_V3> ();

		switch (SingletonMonoBehaviour<PageListPageManager>.Instance.currentType)
		{
		case PageListTab.TABTYPE.MS:
			for (int i = 0; i < GlobalDatas.m_userdata.m_units.Count; i++) 
			{
				if(GlobalDatas.m_userdata.m_units[i].lock_flag == 1)
				{
					list.Add(CreatePageListInfo.CreateCurrentIconData(GlobalDatas.m_userdata.m_units[i], false));
				}
			} 
			break;
		case PageListTab.TABTYPE.CHARA:
			for (int i = 0; i < GlobalDatas.m_userdata.m_chars.Count; i++) 
			{
				if(GlobalDatas.m_userdata.m_chars[i].lock_flag == 1)
				{
					list.Add(CreatePageListInfo.CreateCurrentIconData(GlobalDatas.m_userdata.m_chars[i], false));
				}
			}
			break;
		case PageListTab.TABTYPE.SHIP:
			for (int i = 0; i < GlobalDatas.m_userdata.m_ships.Count; i++) 
			{
				if(GlobalDatas.m_userdata.m_ships[i].lock_flag == 1)
				{
					list.Add(CreatePageListInfo.CreateCurrentIconData(GlobalDatas.m_userdata.m_ships[i], false));
				}
			}
			break;
		// For any type other than MS, CHARA or SHIP, an error is logged and an empty list is
		// returned.
		default:
			Debug.LogError ("ロックできないタブがせんたくされています");
			break;
		}

		return list;
	}
}
