/*
 * Drives one icon in a list of owned units, characters, ships, operators, items, cores and ACE
 * entries, and decides per active scene how the icon looks and what a tap does. After data is
 * filled (InitData gives an empty one), UpdateIcon sets the texture, the level text and the status
 * marks through the MutualController_V3, then masking, then SetButtonListener, which runs that
 * scene's gray-out check and rebinds the button to that scene's handler. openStatusPopup
 * instantiates a kind-specific status popup under a scene-specific parent. The toggle methods
 * handle multi-select for disposal, with selection capped at 100. Update calls UpdateMutual every
 * frame to count a task's end time down against LocalTimeManager_V3.localTime and swap in the
 * finished mark at zero, while Start stores the icons' parent in a static field that
 * cantTouchIconButtun uses to disable every sibling's button at once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Most fields are wired in the Inspector, but ver2UseObj, costOverObj, timeText and devIcons are
/// found by child path in OnEnable and Start, so the prefab's child names (MutualPanel/...,
/// CostOverPanel, OperatorImage, Toggle) must match the strings used here.
/// </summary>
public class ListIcon_V3 : MonoBehaviour
{
	/// <summary>
	/// Shows data.texture, or noneTexture / noneTextureShip once SetIconToNone has run; SetGrayOut
	/// tints it gray.
	/// </summary>
	[SerializeField]
	RawImage image;

    /// <summary>
    /// Popup prefabs instantiated by openStatusPopup, one per data.kind; the Core kind reuses
    /// itemStatusPopupObj.
    /// </summary>
    [SerializeField]
    GameObject unitStatusPopupObj;
    [SerializeField]
	GameObject characterStatusPopupObj;
	[SerializeField]
	GameObject shipStatusPopupObj;
	[SerializeField]
    GameObject itemStatusPopupObj;
    [SerializeField]
	GameObject opStatusPopupObj;
	[SerializeField]
	GameObject aceUnitStatusPopupObj;
	[SerializeField]
	GameObject aceCharStatusPopupObj;

	/// <summary>
	/// Dark overlay added as a mark by setMutuslControll whenever the icon is locked or in use.
	/// </summary>
	[SerializeField]
	Transform usingPanel;

	/// <summary>
	/// These marks are switched on directly by setMutuslControll, which first hides lockIcon,
	/// usingIcon, freeMaket and trade on every call so stale marks never linger.
	/// </summary>
	[SerializeField]
	GameObject lockIcon;
	[SerializeField]
	GameObject usingIcon;
	[SerializeField]
	GameObject freeMaket;
	[SerializeField]
	GameObject freeMarketed;
	[SerializeField]
	GameObject trade;

	/// <summary>
	/// Start clears its Text if it has one; setMutuslControll adds it as a mark next to the lock
	/// for icons that are locked while Active and unused.
	/// </summary>
	[SerializeField]
	GameObject noneOj;

	/// <summary>
	/// Not serialized: OnEnable finds it at MutualPanel/UsingPanel/Using and assigns ver2UseImage,
	/// except in LobbyScene_V3, where it stays null.
	/// </summary>
	GameObject ver2UseObj;

	/// <summary>
	/// SetJunkMutual adds one of these two as a mark, picked by
	/// PageListPageManager.isUnitInDuringTab.
	/// </summary>
	[SerializeField]
	GameObject junkMS;
	[SerializeField]
	GameObject junkChara;
	/// <summary>
	/// Optional; ReStrengthenGrayPanel shows it only when an ACE character's wake rank is 1, and
	/// skips it if it is unassigned.
	/// </summary>
	[SerializeField]
	GameObject wakeShortage;

	/// <summary>
	/// Static, so all icons share it and it holds the parent of whichever icon ran Start last;
	/// cantTouchIconButtun depends on it being set.
	/// </summary>
	static GameObject iconParentobj; //このアイコン達を子に持っているオブジェクト
	/// <summary>
	/// These sprites are swapped into devIcons[0] or devIcons[1] by the gray-out methods, each
	/// followed by SetNativeSize so the image takes the sprite's own size.
	/// </summary>
	[SerializeField]
	Sprite ver2UseImage;
	[SerializeField]
	Sprite stepupMaxImage;
	[SerializeField]
	Sprite arousalMaxImage;
	[SerializeField]
	Sprite levelShortageImage;
	[SerializeField]
	Sprite materialShortageImage;

	//コスト上限を超えたことを表示するオブジェクト
	GameObject costOverObj;

	/// <summary>
	/// Level display; it is also the default mark passed to mutuslControll, and is hidden for OP,
	/// Item and Core kinds and on the DURING tab of the junk scene.
	/// </summary>
	[SerializeField]
	LevelImage_V3 levelText;

	/// <summary>
	/// Multi-select checkbox, hidden until ToggleActive shows it; its state is mirrored into
	/// data.OnSelect.
	/// </summary>
	[SerializeField]
	Toggle toggle;

	[SerializeField]
	Image toggleImage;

	/// <summary>
	/// Gray overlay; almost every gray-out path sets it and button.enabled to opposite states so a
	/// masked icon cannot be tapped.
	/// </summary>
	[SerializeField]
	GameObject mask;


	[SerializeField]
	Button button;

	[SerializeField]
	Text idText;

    /// <summary>
    /// Controller that every status mark is added to and removed from; UpdateMutual does nothing
    /// while it is null.
    /// </summary>
    [SerializeField]
    public MutualController_V3 mutuslControll;

    [SerializeField]
	public Texture noneTexture;

	[SerializeField]
	public Texture noneTextureShip;
	[SerializeField]
	private string m_uniqueID=string.Empty;

	/// <summary>
	/// Optional count display: UpdateIcon fills it for the Item kind and calls DisableTo for every
	/// other kind.
	/// </summary>
	[SerializeField]
	private QuestInformationItemNumber_V3 m_itemNumber;

	/// <summary>
	/// Set only by SetIconToNone and never cleared in this class; ToggleActive skips icons for
	/// which it is true.
	/// </summary>
	private bool isBlankIcon;
	/// <summary>
	/// Used in OnToggleValueChange to show or hide the OK sub-button; Start replaces the instance
	/// made by InitData when the named scene object exists.
	/// </summary>
	private ListButtonView_V3 listButtonView;
	/// <summary>
	/// Null outside the list scene; OnToggleValueChange uses it for the 100-selection cap.
	/// </summary>
	private ListScrollView_V3 listScrollView;

	/// <summary>
	/// When assigned, SetButtonListener runs EditGrayPanel and binds taps to
	/// EditPageManager.OnClickListIcon.
	/// </summary>
	[SerializeField]
	private EditPageManager pageManager;
    // 開発中のスケジューリングから着弾時間を待つ
    private int waitTime;
    /// <summary>
    /// Remaining time, rebuilt each frame in UpdateMutual as waitTime (set from
    /// DevelopStatus_V3.SetEndTime) minus LocalTimeManager_V3.localTime, taken as seconds.
    /// </summary>
    private TimeSpan timer;
    private Text timeText;
	/// <summary>
	/// Filled only when MutualPanel/DevTimeText exists: index 0 is the MutualPanel/DevingUnit
	/// child, 1 is DevingChara and 2 is Deved, and UpdateMutual treats index 2 as the finished
	/// mark; the arousal and step-up checks reuse slots 0 and 1 to show their own sprites.
	/// </summary>
	private GameObject[] devIcons = new GameObject[3];
    /// <summary>
    /// Set by OnDevelopEnable to devIcons[1] when the task carries character data, else
    /// devIcons[0]; SetDevelopMutual returns early while it is null.
    /// </summary>
    private GameObject devIconType;
    /// <summary>
    /// Kept so UpdateMutual can overwrite the task's end_time when the countdown finishes.
    /// </summary>
    private DevelopmentSceneManager_V3.ShowDataStructs taskData;

	//ハロのIDをローカルに保存
	private List<long> HaroList = new List<long>()
	{
		40031501,40031502,40031503,40031504,40044706,40044708,40044709,40044710,40044719,40044720
	};
	//OpのIDをローカルに保存
	private List<long> OPList = new List<long>()
	{
		10000041,10000065,10000066,10000073,10000093,10000094,10000095,10000096,10000097,10000098,10000099,10000100,
		10000101,10000102,10000107,10000139,10000140,10000141,10000163,10000166,10000170,10000179,10000182,10000187,
		10000190,10000219,10000221,10000222,10000225,10000229,10000233,10000238,10000239,10000256,10000260,10000261,
		10000273,10000365,10000400,10000405,10000410,10000415,10000420,10000425,10000435,10000484,10000488,10000489,
		10000496,10000498,10000502,10000504,10000506,11000073,11000093,11000094,11000095,11000096,11000097,11000098,
		11000099,11000100,11000101,11000102,11000107,11000400,11000401,11000405,11000406,11000410,11000411,11000415,
		11000416,11000420,11000421,11000425,11000426,11000427,11000435,11000462,12000002,10000108,10000109,10000110,
		10000111,10000112,10000113,10000114,10000218,10000440,10000445,11000108,11000109,11000110,11000112,11000113,
		11000114,11000440,11000441,11000442,11000445,11000446,11000447
	};
	//ジャンク画面で強化不可にするアイテム
	private List<long> notJunkList = new List<long>(){
		30003601,30003602,40031501,40031502,40031503,40031504,40031505,40044706,40044708,
		40044709,40044710,40044719,40044720};

	/// <summary>
	/// Per-icon state read by nearly every method; the edit, step-up, arousal and restrengthen
	/// paths assume the object matching the current tab (IconUnitData, IconAceCaraObject, ...) is
	/// present.
	/// </summary>
	public ListIconData_V3 data { get; set; }

	/// <summary>
	/// Gives the icon a fresh empty data object and a ListButtonView_V3; callers fill data before
	/// UpdateIcon reads it.
	/// </summary>
	public void InitData ()
	{
		data = new ListIconData_V3 ();
		listButtonView = new ListButtonView_V3 ();
	}

	// Use this for initialization
	void Start ()
	{
		// The status text starts empty so no leftover label shows before marks are set.
		if (noneOj.GetComponent<Text> () != null) {
			noneOj.GetComponent<Text> ().text = string.Empty;
		}
		// Found by full scene path, so only the list popup layout supplies a real button view;
		// elsewhere the value from InitData stays.
		GameObject obj = GameObject.Find ("Canvas/ListPopupPanel/ListScrollView/ListButtonView");
		if (obj != null) {
			listButtonView = obj.GetComponent<ListButtonView_V3> ();
		}
		// The list scene's scroll view holds its icons; elsewhere this stays null.
		listScrollView = GetComponentInParent<ListScrollView_V3> ();
		// Runs the child lookups again so timeText, devIcons, ver2UseObj and costOverObj are ready
		// before the rest of Start; the null-guarded fields keep what the first run found.
		OnEnable ();

		// In the lobby the icon has no cost panel, so Start stops before costOverObj and the
		// shared iconParentobj are set.
		if (SceneManager.GetActiveScene ().name == "LobbyScene_V3") {
			return;
		}
		costOverObj = transform.FindChild ("CostOverPanel").gameObject;

		// Overwrites the shared static with this icon's parent each time any icon starts.
		iconParentobj = transform.parent.gameObject;
	}

	void OnEnable ()
	{
		// The presence of DevTimeText decides whether the countdown text and devIcons are wired;
		// icons without it keep null entries, so the paths that index devIcons need it.
		Transform t = this.transform.FindChild ("MutualPanel/DevTimeText");
		if (t != null) {
			this.timeText = t.GetComponent<Text> ();
			// The timer starts hidden; OnDevelopEnable or SetJunkMutual turn it on for running
			// tasks.
			this.timeText.gameObject.SetActive (false);

			this.devIcons [0] = this.transform.FindChild ("MutualPanel/DevingUnit").gameObject;
			this.devIcons [1] = this.transform.FindChild ("MutualPanel/DevingChara").gameObject;
			this.devIcons [2] = this.transform.FindChild ("MutualPanel/Deved").gameObject;
		}
		// The button may be left unassigned in the Inspector; the component on the same object is
		// used instead.
		if (this.button == null) {
			this.button = this.GetComponent<Button> ();
		}
		// The lobby prefab has no using panel or cost panel, so the lookups below are skipped
		// there.
		if (SceneManager.GetActiveScene ().name == "LobbyScene_V3") {
			return;
		}
		// Guarded so the lookup and the sprite assignment happen once per icon rather than on
		// every enable.
		if (ver2UseObj == null) {
			ver2UseObj = this.transform.FindChild ("MutualPanel/UsingPanel/Using").gameObject;
			ver2UseObj.GetComponent<Image> ().sprite = ver2UseImage;
		}
		// Hidden only when first found; afterwards CheckCostOver and EditGrayPanel control it.
		if (costOverObj == null) {
			costOverObj = transform.FindChild ("CostOverPanel").gameObject;
			costOverObj.SetActive (false);
		}
	}

	/// <summary>
	/// Takes a development list entry; when it has a scheduled task, stores it, shows the timer
	/// text, picks the in-progress mark and converts end_time into waitTime for UpdateMutual. It
	/// must run after OnEnable, since timeText and devIcons come from there.
	/// </summary>
	public void OnDevelopEnable (DevelopmentSceneManager_V3.ShowDataStructs data)
	{
		//開発中でスケジュールがなくなっているならば以降の処理はいらない
		if (data.taskData != null) {
			// Kept so UpdateMutual can stamp the task once its countdown reaches zero.
			taskData = data;
			this.timeText.gameObject.SetActive (true);
            if (taskData.charaData != null) {
                this.devIconType = this.devIcons[1];
            }else {
                this.devIconType = this.devIcons[0];
            }
			// waitTime is compared with LocalTimeManager_V3.localTime in UpdateMutual, so both are
			// taken as seconds on the same clock.
			this.waitTime = DevelopStatus_V3.SetEndTime (taskData.taskData.end_time);
		}
		if (this.button == null) {
			this.button = this.GetComponent<Button> ();
		}

	}

	/// <summary>
	/// Runs every frame to keep the countdown text and finished mark current.
	/// </summary>
	void Update(){
        this.UpdateMutual();
    }

    // ステータスポップアップを起動する(ScrollListのDestroyListなどから起動できるように)
    public void openStatusPopup(){ openStatusPopup(-1); }
    /// <summary>
    /// Returns early in the development scene, on the DURING tab, and when there is no
    /// EditPageManager while PageListTab is in a disposal-sell or disposal-lock mode. Otherwise it
    /// flags haveFrontImage on whichever page manager exists, plays the system sound, activates the
    /// popup parent and builds a popup for data.kind; a kind with no branch below only gets the
    /// sound and the active parent.
    /// </summary>
    public void openStatusPopup(int forceIndex)
    {
        if (SceneManager.GetActiveScene().name == "DevelopmentScene_V3")
        {
            return;
        }
        // No popup while the DURING tab is shown.
        if (SingletonMonoBehaviour<PageListPageManager>.Instance != null &&
			SingletonMonoBehaviour<PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.DURING)
        {
            return;
        }
        // The disposal check applies only outside the edit page, where taps select icons for
        // disposal instead of opening details.
        if (SingletonMonoBehaviour<EditPageManager>.Instance == null)
        {
            if (SingletonMonoBehaviour<PageListTab>.Instance != null)
            {
                if (SingletonMonoBehaviour<PageListTab>.Instance.isDisposalLock || SingletonMonoBehaviour<PageListTab>.Instance.isDisposalSell)
                {
                    return;
                }
            }
        }
        // Both managers may exist, and each that does is told a popup now sits in front.
        if (SingletonMonoBehaviour<PageListPageManager>.Instance != null)
        {
            SingletonMonoBehaviour<PageListPageManager>.Instance.haveFrontImage = true;
        }
        if (SingletonMonoBehaviour<EditPageManager>.Instance != null)
        {
            SingletonMonoBehaviour<EditPageManager>.Instance.haveFrontImage = true;
        }

        //覚醒タブではアイコンのアイテムIDで対象を補正して表示させています
        if (SceneManager.GetActiveScene().name == "StepUpScene_V3" &&
            StepUpSceneManager_V3.CurrentTabType == StepUpSceneManager_V3.StepUpTabType.Arousal)
        {
            // Replaces data.ID with the EditIcon_V3 item ID, so the popup and every later reader
            // of this shared data see the new value; long.Parse throws if itemID is not numeric.
            data.ID = long.Parse(this.GetComponent<EditIcon_V3>().itemID);
        }

        //音を鳴らす
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_SE);

        //ポップアップの親のゲームオブジェクト取得
        GameObject popupParentObj;

        // The step-up tab has its own popup canvas; every other case uses ListStatusPopupPanel
        // under the object named Canvas.
        if (SceneManager.GetActiveScene().name == "StepUpScene_V3" && StepUpSceneManager_V3.CurrentTabType == StepUpSceneManager_V3.StepUpTabType.StepUp)
        {
            popupParentObj = GameObject.Find("StepUpView").transform.FindChild("PopupCanvas/StepUpStatusPopupPanel").gameObject;
        }
        else
        {
            popupParentObj = GameObject.Find("Canvas").transform.FindChild("ListStatusPopupPanel").gameObject;
        }

        //ポップアップの親をアクティブにする
        popupParentObj.SetActive(true);

		//操作したアイコンのデータによってポップアップと初期化を分岐--------------

		//機動兵士
        if (data.kind == ListIconData_V3.Kind.Unit)
        {
			//ポップアップ生成
            GameObject popupObj = GameObject.Instantiate(unitStatusPopupObj);
			// SetParent keeps the world transform by default, which can change localScale, so the
			// scale is reset to 1 after parenting; every branch below does the same.
			popupObj.transform.SetParent(popupParentObj.transform);
			popupObj.transform.localScale = new Vector3 (1, 1, 1);
			//アイコンデータを参照とポップアップ初期化
            popupObj.GetComponent<ListStatusPopup_V3>().SetIconData(data);
            // SellButton, LockButton and UnLockButton must exist as direct children of the unit
            // popup prefab, each initialised with the same data.
            popupObj.transform.FindChild("SellButton").GetComponent<ListStatupPopupSellButton_V3>().Init(data);
            popupObj.transform.FindChild("LockButton").GetComponent<ListStatupPopupLockButton_V3>().Init(data);
            popupObj.transform.FindChild("UnLockButton").GetComponent<ListStatupPopupUnLockButton_V3>().Init(data);
			//UI表示
            popupObj.GetComponent<ListStatusPopup_V3>().Appear(true);
        }

		//キャラクター
        else if (data.kind == ListIconData_V3.Kind.Character)
        {
            // Same pattern as the unit branch with the character popup; here Appear runs before
            // the three buttons are initialised.
            GameObject popupObj = GameObject.Instantiate(characterStatusPopupObj);
			popupObj.transform.SetParent(popupParentObj.transform);
			popupObj.transform.localScale = new Vector3 (1, 1, 1);
            popupObj.GetComponent<ListCharacterStatusPopup_V3>().SetIconData(data);
            popupObj.GetComponent<ListCharacterStatusPopup_V3>().Appear(true);
            popupObj.transform.FindChild("SellButton").GetComponent<ListStatupPopupSellButton_V3>().Init(data);
            popupObj.transform.FindChild("LockButton").GetComponent<ListStatupPopupLockButton_V3>().Init(data);
            popupObj.transform.FindChild("UnLockButton").GetComponent<ListStatupPopupUnLockButton_V3>().Init(data);
        }

		//戦艦
        else if (data.kind == ListIconData_V3.Kind.Ship)
        {
            // Ships get the same sell, lock and unlock buttons as units and characters.
            GameObject popupObj = GameObject.Instantiate(shipStatusPopupObj);
			popupObj.transform.SetParent(popupParentObj.transform);
			popupObj.transform.localScale = new Vector3 (1, 1, 1);
			popupObj.GetComponent<ListShipStatusPopup_V3>().SetIconData(data);
			popupObj.GetComponent<ListShipStatusPopup_V3>().Appear(true);
			popupObj.transform.FindChild("SellButton").GetComponent<ListStatupPopupSellButton_V3>().Init(data);
			popupObj.transform.FindChild("LockButton").GetComponent<ListStatupPopupLockButton_V3>().Init(data);
			popupObj.transform.FindChild("UnLockButton").GetComponent<ListStatupPopupUnLockButton_V3>().Init(data);
		} 
            
		//アイテム
		else if (data.kind == ListIconData_V3.Kind.Item)
        {
            // Items get SellButton, AllSellButton and UseButton instead of lock buttons.
            GameObject popupObj = GameObject.Instantiate(itemStatusPopupObj);
			popupObj.transform.SetParent(popupParentObj.transform);
			popupObj.transform.localScale = new Vector3 (1, 1, 1);
			popupObj.GetComponent<ListItemStatusPopup_V3>().SetIconData(data);
			popupObj.GetComponent<ListItemStatusPopup_V3>().Appear(true);
			popupObj.transform.FindChild("SellButton").GetComponent<ListStatupPopupSellButton_V3>().Init(data);
			popupObj.transform.FindChild("AllSellButton").GetComponent<ListStatupPopupSellButton_V3>().Init(data);
			popupObj.transform.FindChild("UseButton").GetComponent<ListStatupPopupUseButton_V3>().Init(data);

			//使用ボタン表示切替（スロットだけ出す）
			if (data.ID == 80000101 || data.ID == 80000102) {
				// The two IDs checked above are the only items that keep the use button.
				popupObj.transform.FindChild ("UseButton").gameObject.SetActive (true);
			} else {
				popupObj.transform.FindChild ("UseButton").gameObject.SetActive (false);
			}

        }

		//Op
        else if (data.kind == ListIconData_V3.Kind.OP)
        {
            // Operators only get a sell button.
            GameObject popupObj = GameObject.Instantiate(opStatusPopupObj);
			popupObj.transform.SetParent(popupParentObj.transform);
			popupObj.transform.localScale = new Vector3 (1, 1, 1);
			popupObj.GetComponent<ListOpStatusPopup_V3>().SetIconData(data);
			popupObj.GetComponent<ListOpStatusPopup_V3>().Appear (true);
			popupObj.transform.FindChild("SellButton").GetComponent<ListStatupPopupSellButton_V3>().Init (data);
        }

		//ACE機動兵士
		else if (data.kind == ListIconData_V3.Kind.AceUnit)
		{
			//ポップアップ生成
			GameObject popupObj = GameObject.Instantiate(aceUnitStatusPopupObj);
			popupObj.transform.SetParent(popupParentObj.transform);
			popupObj.transform.localScale = new Vector3 (1, 1, 1);
			//アイコンデータを参照とポップアップ初期化
			popupObj.GetComponent<ListAceUnitStatusPopup_V3>().SetIconData(data);
			// ACE unit popups get no sell or lock buttons here, only the icon data.
			ListAceUnitStatusPopup_V3 popup = popupObj.GetComponent<ListAceUnitStatusPopup_V3>();
			//UI表示
			popup.Appear(true);
		}

		//ACE キャラ
		else if (data.kind == ListIconData_V3.Kind.AceCharacter)
		{
			// ACE characters are shown like ACE units: data, then Appear, with no buttons.
			GameObject popupObj = GameObject.Instantiate(aceCharStatusPopupObj);
			popupObj.transform.SetParent(popupParentObj.transform);
			popupObj.transform.localScale = new Vector3 (1, 1, 1);
			popupObj.GetComponent<ListAceCharacterStatusPopup_V3>().SetIconData(data);
			popupObj.GetComponent<ListAceCharacterStatusPopup_V3>().Appear(true);
		}
		//強化コアのアイテム詳細
		else if (data.kind == ListIconData_V3.Kind.Core)
		{
			// Cores reuse the item popup and initialise the same buttons, but UseButton visibility
			// is not changed here, so it stays as the prefab has it.
			GameObject popupObj = GameObject.Instantiate(itemStatusPopupObj);
			popupObj.transform.SetParent(popupParentObj.transform);
			popupObj.transform.localScale = new Vector3 (1, 1, 1);
			popupObj.GetComponent<ListItemStatusPopup_V3>().SetIconData(data);
			popupObj.GetComponent<ListItemStatusPopup_V3>().Appear(true);
			popupObj.transform.FindChild("SellButton").GetComponent<ListStatupPopupSellButton_V3>().Init(data);
			popupObj.transform.FindChild("AllSellButton").GetComponent<ListStatupPopupSellButton_V3>().Init(data);
			popupObj.transform.FindChild("UseButton").GetComponent<ListStatupPopupUseButton_V3>().Init(data);

		}
    }




    /// <summary>
    /// Main refresh, run after data changes. Order: clear marks, set texture, set level or scene
    /// marks, set status marks, item count, generic mask, disposal masks, operator image, then
    /// SetButtonListener. The scene gray-out checks run inside SetButtonListener after the generic
    /// mask, so their mask and button state win.
    /// </summary>
    public void UpdateIcon()
    {
        //現在つけている丸いやつは一回全部削除
        mutuslControll.AllRemoveMutual();

        // Called on every refresh, so each refresh fully overwrites the blank placeholder texture.
        image.texture = this.data.texture;

        //機動兵士かキャラクターの時だけ、操作、状態系の表示を行う
        if ( (data.kind == ListIconData_V3.Kind.OP)
			|| (data.kind == ListIconData_V3.Kind.Item)
			||(data.kind == ListIconData_V3.Kind.Core))
        {
            // OP, Item and Core kinds never show a level or ver2 mark.
            levelText.gameObject.SetActive(false);
			ver2UseObj.SetActive(false);
        }else {
			// In development the task marks from SetDevelopMutual replace the level, and levelText
			// visibility is left as it was.
			if (SceneManager.GetActiveScene().name.Equals("DevelopmentScene_V3")) {
				//開発数と開発中をデータによって変更
				SetDevelopMutual ();
			} else if (SceneManager.GetActiveScene().name == "JunkScene_V3") {
				SetJunkMutual ();
				// Junk items on the DURING tab show their countdown instead of a level.
				if (SingletonMonoBehaviour <PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.DURING) {
					levelText.gameObject.SetActive (false);
				} else {
					levelText.gameObject.SetActive (true);
					levelText.text = this.data.Level.ToString ();
				}
			} else {
                levelText.gameObject.SetActive (true);
				levelText.text = this.data.Level.ToString ();
			}
            // Runs after levelText is set up because it may add levelText to the controller as a
            // mark.
            setMutuslControll();
        }
        // Operators also get status marks even though the branch above hides their level.
        if (data.kind == ListIconData_V3.Kind.OP)
        {
            setMutuslControll();
        }

		//アイテムの持ち数表示
		if(m_itemNumber != null){
			if (data.kind == ListIconData_V3.Kind.Item)
			{
				// Items get status marks here because the branch above skips them; cores get none.
				m_itemNumber.SetNumber (data.ItemCount);
				setMutuslControll ();
			} else {
				m_itemNumber.DisableTo ();
			}
		}
		// Couples the overlay and the button: a masked icon can never be tapped, and unmasking
		// re-enables it.
		System.Action<bool> setMasking = (_isMasking) => {
			this.mask.SetActive(_isMasking);
			this.button.enabled = !_isMasking;
		};
        //アイテム情報がマスク対象ならばマスク
        setMasking(data.EditUsed||data.Mask || data.isVer2Using);
		if (SingletonMonoBehaviour <PageListTab>.Instance != null) {
			// In disposal modes the disposal checks replace the result above; if both flags are
			// set, the lock check runs last and wins.
			if (SingletonMonoBehaviour <PageListTab>.Instance.isDisposalSell) {
				setMasking (DisposalSellMaskCheck ());
			}
			if(SingletonMonoBehaviour <PageListTab>.Instance.isDisposalLock){
				setMasking (DisposalLockMaskCheck ());
			}
		}
		//操作中のキャラにオペレーターイメージ付ける
		Transform opUsingIcon = this.transform.FindChild ("OperatorImage");
		// Characters marked as operator show the operator image; the comparison below then sets it
		// again either way.
		if (data.kind == ListIconData_V3.Kind.Character) {
			if (data.Operator) {
				opUsingIcon.gameObject.SetActive (true);
			}
		}
		// Sets the image in both branches, so this comparison decides its final state: it is shown
		// only when GetUniqueID matches the user's operator item ID.
		if(GetUniqueID() == GlobalDatas.m_userdata.m_operator_item_id) {
			opUsingIcon.gameObject.SetActive (true);
		}else{
			opUsingIcon.gameObject.SetActive (false);
		}

		// Runs after the generic masking so the scene-specific gray-out checks inside it decide
		// the final mask and button state.
		this.SetButtonListener ();

		// On the edit page the dev-icon reset and the toggle refresh below are skipped.
		if (SingletonMonoBehaviour <EditPageManager>.Instance != null) {
			return;
		}

		if (SceneManager.GetActiveScene ().name != "EditScene_V3"
		    && (SingletonMonoBehaviour <PageListPageManager>.Instance != null && SingletonMonoBehaviour <PageListPageManager>.Instance.currentType != PageListTab.TABTYPE.DURING)) {
			// Hides all three task marks outside the edit scene and outside the DURING tab;
			// devIcons must have been filled in OnEnable.
			for (int i = 0; i < this.devIcons.Length; i++) {
				this.devIcons [i].SetActive (false);
			}
		}

		//処分選択中はタブを押してから少し後にトグルの状態を更新する
		if (SingletonMonoBehaviour <PageListTab>.Instance != null) {
			if (SingletonMonoBehaviour <PageListTab>.Instance.isDisposalSell || SingletonMonoBehaviour <PageListTab>.Instance.isDisposalLock) {
				// Runs Delsajgeio after a short delay so toggle state is set once the tab's
				// selection count is settled.
				StartCoroutine (Delsajgeio ());
			}
		}
    }
	/// <summary>
	/// After 0.01 s, if PageListTab already has 100 or more selected, an unchecked toggle becomes
	/// non-interactable while a checked one stays usable so it can be cleared; below 100 every
	/// toggle is enabled and interactable. Example: selectedNum 100 and this toggle off gives
	/// interactable false.
	/// </summary>
	IEnumerator Delsajgeio(){
		yield return new WaitForSeconds (0.01f);
		if (SingletonMonoBehaviour <PageListTab>.Instance.selectedNum >= 100) {
			if (!this.transform.FindChild ("Toggle").GetComponent<Toggle> ().isOn) {
				this.transform.FindChild ("Toggle").GetComponent<Toggle> ().interactable = false;
			} else {
				this.transform.FindChild ("Toggle").GetComponent<Toggle> ().enabled = true;
				this.transform.FindChild ("Toggle").GetComponent<Toggle> ().interactable = true;
			}
		} else {
			this.transform.FindChild ("Toggle").GetComponent<Toggle> ().enabled = true;
			this.transform.FindChild ("Toggle").GetComponent<Toggle> ().interactable = true;
		}
	}
	/// <summary>
	/// Only Active is used in this class, cast to long and compared with data.Status; the other
	/// status checks in setMutuslControll compare literal numbers.
	/// </summary>
	enum Status{
		Active = 1,
		Trading = 2,
		OnTraded = 3,
		FreeMaket = 4,
		FreeMaketed = 5
	}
	/// <summary>
	/// Each scene block clears onClick before adding, so repeated UpdateIcon calls never stack
	/// listeners; the blocks are separate ifs, so a later match replaces an earlier listener. In
	/// ListScene_V3 the button is re-enabled unconditionally, undoing the generic mask's button
	/// disable.
	/// </summary>
	private void SetButtonListener(){
		//編成シーン用
		if (pageManager != null) {
			//編成シーンのアイコンの表示のための命令
			EditGrayPanel ();

            //タップ時の編成シーン用のイベント付与(タブによって呼び出す処理が変わるように変更してあります)
            button.onClick.RemoveAllListeners ();
			// GetCurrentItemID runs at tap time, so the ID follows the edit tab that is current
			// when the icon is pressed.
			button.onClick.AddListener (() => {
                //インスタンスの中からEditPanegeManegerを取得し、操作している選択しているアイコンに情報を送る
                SingletonMonoBehaviour<EditPageManager>.Instance.OnClickListIcon (GetCurrentItemID());
			});
		}

		//選択シーン用
		if (SceneManager.GetActiveScene ().name == "ListScene_V3") {
			button.enabled = true;
			button.onClick.RemoveAllListeners ();
			button.onClick.AddListener (() => {
				// Calls the parameterless overload, which passes -1.
				this.openStatusPopup ();
			});
		}

		//ステップアップシーン用
		if (SceneManager.GetActiveScene ().name == "StepUpScene_V3" && StepUpSceneManager_V3.CurrentTabType == StepUpSceneManager_V3.StepUpTabType.StepUp) {
			//ステップアップシーンのアイコンの表示のための命令
			StepUpGrayPanel ();

			// StepUpGrayPanel has already masked icons that cannot be stepped up, so this handler
			// only fires for enabled ones.
			button.onClick.RemoveAllListeners ();
			button.onClick.AddListener (() => {
				StepUpSceneButton ();
			});
		}

		//覚醒シーン用
		if (SceneManager.GetActiveScene ().name == "StepUpScene_V3" && StepUpSceneManager_V3.CurrentTabType == StepUpSceneManager_V3.StepUpTabType.Arousal) {
			//覚醒シーンのアイコンの表示のための命令
			ArousalGrayPanel ();

			button.onClick.RemoveAllListeners ();
			button.onClick.AddListener (() => {
				ArousalSceneButton ();
			});
		}

		//再強化シーン用
		if (SceneManager.GetActiveScene ().name == "ReStrengthenScene_V3") {
			//何が無いと使えないとかのマスクの分類
			ReStrengthenGrayPanel ();

			button.onClick.RemoveAllListeners ();
			button.onClick.AddListener (() => {
				// The same icon serves as base or material: if the left slot was pressed it
				// becomes the base, otherwise the material.
				if(SingletonMonoBehaviour<ReStrengthenCanvasManager>.Instance.isPressedLeftButton){
					RestrengthenButton ();
				}else{
					RestrenghtenMaterialButton ();
				}
			});
		}

		//開発シーン用
		if (SceneManager.GetActiveScene ().name == "DevelopmentScene_V3") {
			// The development handler ignores taps during one tutorial step and otherwise reports
			// this icon's item or task to the development manager.
			button.onClick.RemoveAllListeners ();
			button.onClick.AddListener (() => {
				DevelopSceneButton ();
			});
		}

		//ジャンクシーン用
		if (SceneManager.GetActiveScene ().name == "JunkScene_V3") {

			//操作不可の分類
			JunkGrayPanel ();

			// JunkGrayPanel runs first so icons it masks cannot trigger this handler.
			button.onClick.RemoveAllListeners ();
			button.onClick.AddListener (() => {
				JunkSceneButton ();
			});
		}
    }

    /// <summary>
    /// Picks the item ID field that matches the current edit tab; a tab with no case returns the
    /// empty string. It assumes data holds the object for that tab.
    /// </summary>
    private string GetCurrentItemID() {
        string result = System.String.Empty;
        switch (SingletonMonoBehaviour<EditPageManager>.Instance.currentType) {
            case EditPageManager.EDITPAGETYPE.UNIT:
                result = data.IconUnitData.m_item_id;
                break;
            case EditPageManager.EDITPAGETYPE.CHARA:
                result = data.IconCaraData.m_item_id;
                break;
            case EditPageManager.EDITPAGETYPE.ACEUNIT:
                result = data.IconAceUnitObject.getItemID();
                break;
            case EditPageManager.EDITPAGETYPE.ACECHARA:
                result = data.IconAceCaraObject.getSeverItemID();
                break;
            case EditPageManager.EDITPAGETYPE.SHIP:
                result = data.IconShipData.m_item_id;
                break;
            case EditPageManager.EDITPAGETYPE.OP:
                result = data.iconOpData.m_item_id;
                break;
            case EditPageManager.EDITPAGETYPE.ITEM:
                result = data.ItemID;
                break;
            default:
                break;
        }
        return result;
    }



    /// <summary>
    /// Shows the ship or general placeholder and disables tapping; the blank flag then keeps
    /// ToggleActive from showing a checkbox.
    /// </summary>
    public void SetIconToNone ()
    {
        if (data.kind == ListIconData_V3.Kind.Ship) {
			image.texture = noneTextureShip;	
		} else {
			image.texture = noneTexture;
		}
        //ボタンを押せないように
        button.enabled = false;
        isBlankIcon = true;
    }
	public bool isBlank(){
		return this.isBlankIcon;
	}

	/// <summary>
	/// For non-blank icons, showing or hiding the checkbox also disables the button so taps reach
	/// the toggle; ResetToggle turns it back on.
	/// </summary>
	public void ToggleActive (bool active)
	{
		if (button == null) {
			this.button = this.GetComponent<Button> ();
		}
		//空アイコンならばトグルは操作しない
		if (!isBlankIcon) {
			toggle.gameObject.SetActive (active);
			this.button.enabled = false;
		}
	}

	/// <summary>
	/// Handles a checkbox change: past the cap it reverts the check, otherwise it mirrors the flag
	/// into data and updates the OK button and selection count for the current scene.
	/// </summary>
	public void OnToggleValueChange (bool flag)
	{
		//選択可能な全体数より多かったら非表示に戻す
		if (listScrollView != null && listScrollView.GetSelectedNum () >= 100 && flag) {
			toggle.isOn = false;
			if (SceneManager.GetActiveScene ().name == "ListScene_V3") {
				// In the list scene the count is still told about the attempt, with flag still
				// true, before returning.
				listScrollView.SetSelectedNum (flag);
			}
			return;
		}

		//他のオブジェクトから中継して呼ばれているのでコンポーネント探している
		toggleImage.gameObject.SetActive (flag);
		// OnSelect is what haveToggleIcon reads across the sibling icons.
		this.data.OnSelect = flag;

        // 強化合成ならば
        if (SceneManager.GetActiveScene ().name == "AsousalScene_V3") {
			if (flag) {

				//ボタン  表示
				listButtonView.SetSubButtonOKButton (true);

			} else if (!haveToggleIcon ()) {

				//ボタン非表示
				listButtonView.SetSubButtonOKButton (false);

			} else {
				listButtonView.SetSubButtonOKButton (true);

			}
		
		}
		if (SceneManager.GetActiveScene ().name == "ListScene_V3") {
				// listScrollView is taken as non-null in this scene, since it comes from the
				// list's parent.
				listScrollView.SetSelectedNum (flag);
		}
	}

	/// <summary>
	/// Returns the icon to its unselected default: the Toggle child interactable again (undoing
	/// Delsajgeio), button enabled, toggle off and hidden, and data.OnSelect cleared.
	/// </summary>
	public void ResetToggle ()
	{
		this.transform.FindChild ("Toggle").GetComponent<Toggle> ().interactable = true;
		button.enabled = true;
		toggle.isOn = false;
		this.toggle.gameObject.SetActive (this.toggle.isOn);
		if (toggleImage.gameObject != null && toggleImage != null && toggleImage.gameObject.activeInHierarchy) {
			// Logs which sibling had its selection image cleared.
			Debug.Log ("対象リストインデックス：" + this.transform.GetSiblingIndex ());
			toggleImage.gameObject.SetActive (false);
		}
        if(this.data != null)
        {
            this.data.OnSelect = false;
        }
		if (this.toggle.gameObject != null && this.toggle != null && this.toggle.gameObject.activeInHierarchy ) {
            this.toggle.gameObject.SetActive (false);
        }
    }


	/// <summary>
	/// Forces the selected state directly, without the 100-selection cap that OnToggleValueChange
	/// applies.
	/// </summary>
	public void SetToggleToOnSelect ()
	{
		toggle.isOn = true;
		toggleImage.gameObject.SetActive (true);
		data.OnSelect = true;

        this.toggle.gameObject.SetActive(true);
	}

	public void SetMaskActive (bool active)
	{
		mask.SetActive (active);
	}


	/// <summary>
	/// Rebuilds status marks. Icons that are not Active, or are used in an edit or by ver2, get
	/// level, overlay and status marks; Active unused icons get marks only when locked. Example:
	/// Status 1 with EditUsed true gives level, usingPanel and usingIcon; Status 1, unused and
	/// locked takes the second branch.
	/// </summary>
	private void setMutuslControll ()
	{
		//最初に全部非表示にしておく
		usingIcon.SetActive (false);
		lockIcon.SetActive (false);
		freeMaket.SetActive (false);
		trade.SetActive (false);
		ver2UseObj.SetActive (false);

		if (data.Status != (long)Status.Active || (data.EditUsed || data.isVer2Using)) {
			bool isLevelShown = false;
			// On edit and quest-information pages (outside the OP tab) the first mark is the item
			// count for items and the level otherwise; isLevelShown keeps the level from being
			// added twice below.
			if (SceneManager.GetActiveScene ().name == "EditScene_V3" || SceneManager.GetActiveScene ().name == "QuestInformationScene_V3") {
				if (SingletonMonoBehaviour<EditPageManager>.Instance != null && SingletonMonoBehaviour<EditPageManager>.Instance.currentType != EditPageManager.EDITPAGETYPE.OP) {
					mutuslControll.AddMutual (this.m_itemNumber != null && data.kind == ListIconData_V3.Kind.Item ? m_itemNumber.gameObject : levelText.gameObject);
					isLevelShown = true;
				}
			}
			//開発シーンでは何もしない
			if (!isLevelShown && SceneManager.GetActiveScene ().name != "DevelopmentScene_V3" && SingletonMonoBehaviour <PageListPageManager>.Instance != null && SingletonMonoBehaviour <PageListPageManager>.Instance.currentType != PageListTab.TABTYPE.DURING && SingletonMonoBehaviour <PageListPageManager>.Instance.currentType != PageListTab.TABTYPE.OP) {
				//分離中開発中以外はレベルを表示
				mutuslControll.AddMutual (levelText.gameObject);
			}

			// One overlay serves both the locked and the in-use state.
			if (data.Lock || data.EditUsed) {
				//黒い部分を表示
				mutuslControll.AddMutual (usingPanel.gameObject);
			}
			if (data.Lock) {
				//鍵マークの表示
				lockIcon.SetActive (true);
			}
			if (data.EditUsed) {
				//使用中マークの表示
				usingIcon.SetActive (true);
			}
			if (data.isVer2Using) {
				// The ver2 mark appears only outside edit and quest-information scenes. On the OP
				// tab it is switched on but added to the controller only when the item is also
				// EditUsed, and PageListPageManager must exist here.
				if (SceneManager.GetActiveScene ().name != "EditScene_V3" && SceneManager.GetActiveScene().name != "QuestInformationScene_V3") {
					//ver2使用マーク
					ver2UseObj.SetActive (true);
					if (SingletonMonoBehaviour<PageListPageManager>.Instance.currentType != PageListTab.TABTYPE.OP ||
						data.EditUsed) {
						mutuslControll.AddMutual (ver2UseObj);
					}
				}
			}
			// Statuses 4, 31 and 32 each add their own mark; other non-Active values add none.
			if (data.Status == 4) {
				//取引所交換中
				mutuslControll.AddMutual (trade);
			}
			if (data.Status == 31) {
				//フリマ出品中、交換
				mutuslControll.AddMutual (freeMaket);	
			}
			if (data.Status == 32) {
				//フリマ交換済み
				mutuslControll.AddMutual (freeMarketed);
			}
		}
		else if (data.Lock && noneOj != null) {
			// Reached only for Active, unused icons that are locked.
			mutuslControll.AddMutual (noneOj);
			mutuslControll.AddMutual (usingPanel.gameObject);
			lockIcon.SetActive (true);
		}
	}


	//選択を変更した時に、サブボタンをどうするかの処理  今選ばれているのか
	private bool haveToggleIcon ()
	{
		// Scans every sibling under the parent and returns true at the first selected one; each
		// child must carry a ListIcon_V3 with data set.
		Transform pare = transform.parent;

		foreach (Transform child in pare) {
			ListIcon_V3 icon = child.GetComponent<ListIcon_V3> ();

			if (icon.data.OnSelect) {
				return true;
			}
		}
		return false;
	}



	//一定時間使用中マークがついた時に、解除されなかった場合、バグを回避するために自動で解除するためのコルーチン
	public IEnumerator DelayCheckUsingMutual ()
	{
		// Started as a coroutine by callers. After 5.1 s, if the Mask child is inactive but the
		// UsingPanel child is still active, it drops that panel and ListIcon/LevelImage from the
		// marks, re-shows the level image and hides the panel. The local usingPanel shadows the
		// field and is found by child name.
		yield return new WaitForSeconds (5.10f);
		if (!transform.FindChild ("Mask").gameObject.activeInHierarchy) {
			GameObject usingPanel = transform.FindChild ("UsingPanel").gameObject;
			if (usingPanel.activeInHierarchy) {
				mutuslControll.RemoveMutual (usingPanel);
				mutuslControll.RemoveMutual (transform.FindChild ("ListIcon/LevelImage").gameObject);
				transform.FindChild ("ListIcon/LevelImage").gameObject.SetActive (true);
				usingPanel.SetActive (false);
			}
		}
	}

	//StepUpシーンでアイコンにタップイベントを付けるやつ
	private void StepUpSceneButton ()
	{
		//音
		if (SingletonMonoBehaviour <SoundManager_V3>.Instance != null) {
			// The sound is skipped when no sound manager exists.
			SingletonMonoBehaviour <SoundManager_V3>.Instance.PlaySE (SingletonMonoBehaviour <SoundManager_V3>.Instance.System_SE);
		}

		// 本処理
		if (StepUpContent_V3.IsMaxLevel (data.WakeRank, data.Level)) {
			// The guard matches StepUpGrayPanel, which enables the button only when IsMaxLevel is
			// true, so a tap selects this icon as the step-up target.
			StepUpListPopup_V3 popup = GameObject.Find ("StepUpView/PopupCanvas/StepUpListPopupPanel/StepUpListPopup").GetComponent<StepUpListPopup_V3> ();
			StepUpPanel_V3 upPanel = GameObject.Find ("StepUpView/Canvas/StepUpPanel").GetComponent<StepUpPanel_V3> ();
			// The ACEMS tab uses the ACE unit object; every other tab is treated as ACE
			// characters.
			if (SingletonMonoBehaviour <PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.ACEMS) {
				upPanel.Reset (data.IconAceUnitObject.getSaveData ().item_id, StepUpSceneManager_V3.StepUpType.Unit);
				upPanel.SetSelectTargetImageActive (false);
				upPanel.SetSelectTargetImageData (data.IconAceUnitObject.getSaveData ().item_id, this.data);
			} else {
				upPanel.Reset (data.IconAceCaraObject.getSaveData ().item_id, StepUpSceneManager_V3.StepUpType.Character);
				upPanel.SetSelectTargetImageActive (false);
				upPanel.SetSelectTargetImageData (data.IconAceCaraObject.getSaveData ().item_id, this.data);
			}
            
            
			// ポップアップ閉じる
			GameObject.Find ("PageList").GetComponent<EditPopupList_V3> ().Disappear ();
		}
	}
		
	/// <summary>
	/// Runs the cost-over check first; in-use icons then skip all masking with the cost label
	/// hidden. The remaining branches, one per edit tab, set mask and button, and hide the cost
	/// label whenever they mask.
	/// </summary>
	private void EditGrayPanel(){
		this.CheckCostOver ();
		if(data.EditUsed) {
			costOverObj.SetActive (false);
			return;
		}

        if (SingletonMonoBehaviour <EditPageManager>.Instance.currentType == EditPageManager.EDITPAGETYPE.ACECHARA)
        {
			// Builds a group key: 400000 plus digits taken from the ID. Example: ID 41234567 gives
			// 41234567 / 100 = 412345, % 1000 = 345, key 400345.
			long toID = 400000+this.data.ID / 100 % 1000;
			//選択済みのキャラの中に同じIDが含まれていた場合はマスク、それ以外はマスクをはずす動作
			if (!SingletonMonoBehaviour<EditPageManager>.Instance.aceCharList.Contains(toID) && !SingletonMonoBehaviour<EditPageManager>.Instance.charList.Contains(toID)) {
				this.mask.SetActive (false);
				this.button.enabled = true;
			} else {
				AceCharaObject charaObj = AceCharaObject.createObject (SingletonMonoBehaviour<EditPageManager>.Instance.charaUniqueID);
				if (400000 + charaObj.getID () / 100 % 1000 == 400000 + this.data.ID / 100 % 1000) {
					this.mask.SetActive (false);
					this.button.enabled = true;
				} else {
					this.mask.SetActive (true);
					this.button.enabled = false;
					costOverObj.SetActive (false);
				}
			}
		}else if (SingletonMonoBehaviour <EditPageManager>.Instance.currentType == EditPageManager.EDITPAGETYPE.UNIT) {
			//コストチェック用処理
			MSObject work = MSObject.createObject (this.GetUniqueID ());
			// Units whose cost reaches 999 are always masked on the unit tab.
			if (work.getCost () >= 999) {
				mask.SetActive (true);
				button.enabled = false;
				costOverObj.SetActive (false);
			}
		}else if (SingletonMonoBehaviour<EditPageManager>.Instance.currentType == EditPageManager.EDITPAGETYPE.CHARA){
			// Sub-character picks need a positive sub cost, else the icon is masked. Despite its
			// name, isGrayPanelActive true leaves the icon usable: mask gets its negation.
			if (SingletonMonoBehaviour<EditPageManager>.Instance.isSubChara) {
				CharaObject charaWork = CharaObject.createObject (this.GetUniqueID ());
				int cost = charaWork.getSubCost ();
				if (cost > 0) {

					bool isGrayPanelActive = false;

					// The key here is ID / 100 (example: 41234567 gives 412345), unlike the ACE
					// key above.
					if (!SingletonMonoBehaviour<EditPageManager>.Instance.aceCharList.Contains(this.data.ID / 100 ) && !SingletonMonoBehaviour<EditPageManager>.Instance.charList.Contains(this.data.ID / 100)) {
						if (SingletonMonoBehaviour<EditPageManager>.Instance.isShipCrew) {
							// Ship crew needs a sub ability of skill type 1; unit crew, in the
							// else below, needs type 2.
							if (CharacterSubSkill.isCheckSubSkillType(charaWork.getSubAbility(), 1)){
								isGrayPanelActive = true;
							}
						}
						// 機動兵士乗員ならば
						else {
							if (CharacterSubSkill.isCheckSubSkillType(charaWork.getSubAbility(), 2)){
								isGrayPanelActive = true;
							}
						}
					} else {
						CharaObject charaObj = CharaObject.createObject (SingletonMonoBehaviour <EditPageManager>.Instance.charaUniqueID);
						// When the key is taken, only the character already in the edited slot
						// (same full ID) remains selectable.
						if (charaObj.getID () == this.data.ID) {
							isGrayPanelActive = true;
						}else{
							isGrayPanelActive = false;
							costOverObj.SetActive (false);
						}
					}
					this.mask.SetActive (!isGrayPanelActive);
					this.button.enabled = isGrayPanelActive;
				} else {
					mask.SetActive (true);
					button.enabled = false;
					costOverObj.SetActive (false);
				}
			} else {
				// Main-character picks: IDs in HaroList are always masked, and so are zero-cost
				// characters. Otherwise the icon's wake plus the current operator's wake must
				// reach the unit's need. Example: wake 2 + operator 1 = 3 against a need of 4 is
				// masked; against 3 it is usable.
				if (!SingletonMonoBehaviour<EditPageManager>.Instance.charList.Contains (this.data.ID / 100)) {
					if (!this.HaroList.Contains (this.data.ID)) {
						CharaObject charaWork = CharaObject.createObject (this.GetUniqueID ());
						int cost = charaWork.getCost ();
						if (cost == 0) {
							mask.SetActive (true);
							button.enabled = false;
							costOverObj.SetActive (false);
						} else {
							MSObject ms = MSObject.createObject (SingletonMonoBehaviour<EditPageManager>.Instance.unitUniqueID);
							OpObject ope = OpObject.createObject (SingletonMonoBehaviour<EditPageManager>.Instance.opUniqueID);
							if (this.data.Wake + ope.getWake () < ms.getNeedWake ()) {
								mask.SetActive (true);
								button.enabled = false;
							} else {
								mask.SetActive (false);
								button.enabled = true;
							}
						}
					} else {
						mask.SetActive (true);
						button.enabled = false;
						costOverObj.SetActive (false);
					}
				} else {
					CharaObject charaObj = CharaObject.createObject (SingletonMonoBehaviour<EditPageManager>.Instance.charaUniqueID);
					// A character whose key is already picked stays usable only if it shares ID /
					// 100 with the current character and its own wake alone meets the unit's need,
					// without the operator's wake.
					if (charaObj.getID () / 100 == this.data.ID / 100 && this.data.Wake >= MSObject.createObject (SingletonMonoBehaviour<EditPageManager>.Instance.unitUniqueID).getNeedWake ()) {
						this.mask.SetActive (false);
						this.button.enabled = true;
					} else {
						this.mask.SetActive (true);
						this.button.enabled = false;
						costOverObj.SetActive (false);
					}
				}
			}
		}else if (SingletonMonoBehaviour <EditPageManager>.Instance.currentType == EditPageManager.EDITPAGETYPE.OP) {
			// Operators on the ship panel must attach to ships; on other panels they must attach
			// to units, and on the ACE panel IDs in OPList are masked even then.
			OpObject opObj = OpObject.createObject (this.GetUniqueID ());
            if (SingletonMonoBehaviour <EditPageManager>.Instance.selectedPanel == EditPageManager.SELECTEDOPPANEL.SHIP) {
				if (opObj.isAttachShip ()) {
					this.mask.SetActive (false);
					this.button.enabled = true;
				} else {
					this.mask.SetActive (true);
					this.button.enabled = false;
					costOverObj.SetActive (false);
				}
			} else {
				if (opObj.isAttachUnit ()) {
                    if (SingletonMonoBehaviour <EditPageManager>.Instance.selectedPanel == EditPageManager.SELECTEDOPPANEL.ACE) {
						if (this.OPList.Contains (this.data.ID)) {
							this.mask.SetActive (true);
							this.button.enabled = false;
							costOverObj.SetActive (false);
							return;
						}
					}
					this.mask.SetActive (false);
					this.button.enabled = true;
				} else {
					this.mask.SetActive (true);
					this.button.enabled = false;
					costOverObj.SetActive (false);
				}
			}
		}
	}

	/// <summary>
	/// Arousal checks run in stages. Wake rank 4 masks the icon, shows arousalMaxImage and returns.
	/// Otherwise a level below or above the cap shows levelShortageImage and a missing material
	/// shows materialShortageImage. These two stages only turn the mask on and leave the button
	/// enabled. Finally, MS and CHARA tabs mask non-active, ver2-used or locked entries.
	/// </summary>
	private void ArousalGrayPanel(){
        // AceUnit
        if (SingletonMonoBehaviour <PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.ACEMS) {
            int worstCase = data.IconAceUnitObject.getWakeRank ();

			if (worstCase == 4) {
                this.mask.SetActive (true);
                this.button.enabled = false;
                devIcons [0].SetActive (true);

				this.devIcons [0].GetComponent<Image> ().sprite = arousalMaxImage;
				this.devIcons [0].GetComponent<Image> ().SetNativeSize ();
                mutuslControll.AddMutual(devIcons[0]);
                return;

            } else {
                //未覚醒なら何もしない（ステータス詳細で情報は見れる）
                this.mask.SetActive (false);
                this.button.enabled = true;

            }
		} else if(SingletonMonoBehaviour <PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.ACECHARA){
			int worstCase = data.IconAceCaraObject.getWakeRank ();
			if (worstCase == 4) {
				this.mask.SetActive (true);
				this.button.enabled = false;
				devIcons [0].SetActive (true);

				this.devIcons [0].GetComponent<Image> ().sprite = arousalMaxImage;
				this.devIcons [0].GetComponent<Image> ().SetNativeSize ();
				mutuslControll.AddMutual (devIcons [0]);
				return;

			} else {
				//未覚醒なら何もしない（ステータス詳細で情報は見れる）
				this.mask.SetActive (false);
				this.button.enabled = true;

			}
		}

        if (SingletonMonoBehaviour <PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.ACEMS) {
			// Example: level 60 with a cap of 80 gets the shortage sprite; only an exact match
			// passes.
			int levelcap = data.IconAceUnitObject.getLevelcap();

			if (this.data.Level != levelcap) {
				this.mask.SetActive (true);
				this.devIcons [0].SetActive (true);

				this.devIcons [0].GetComponent<Image> ().sprite = levelShortageImage;
				this.devIcons [0].GetComponent<Image> ().SetNativeSize ();
                mutuslControll.AddMutual(devIcons[0]);
            }
		} else if(SingletonMonoBehaviour <PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.ACECHARA){
			int levelcap = data.IconAceCaraObject.getLevelcap();

			if (this.data.Level != levelcap) {
				this.mask.SetActive (true);
				this.devIcons [0].SetActive (true);

				this.devIcons [0].GetComponent<Image> ().sprite = levelShortageImage;
				this.devIcons [0].GetComponent<Image> ().SetNativeSize ();
				mutuslControll.AddMutual(devIcons[0]);
			}
		}

        // Needs a scene object named ArousalSceneManager.
        ArousalSceneManager_V3 manager = GameObject.Find ("ArousalSceneManager").GetComponent<ArousalSceneManager_V3>();

        // 素材アイテムをもっていない場合はマスクする
        List <PrilaLio.GameConnectProt.v3_arouse_data> arouses = manager.SearchArouseListByID(this.data.ID.ToString());
        // Only the first arouse entry is read: material 0 is an item checked against its owned
        // count, material 1 is counted as owned units with a matching ID. An item not owned at all
        // finds no match, so that check adds no mask.
        if(SingletonMonoBehaviour<PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.ACEMS){
            // 手持ちのアイテムに対象のアイテムがあるかどうかを調べる
            for(int i=0; i<GlobalDatas_V3.m_userdata.m_v3Items.Count; i++)
            {
                // Example: need 3 of the item while holding 2 shows the shortage mark; holding 3
                // passes.
                if(GlobalDatas_V3.m_userdata.m_v3Items[i].id == arouses[0].material_appli_item_id_array[0])
                {
                    // 要求より数が足りないならば
                    if(GlobalDatas_V3.m_userdata.m_v3Items[i].m_num < arouses[0].use_material_num_array[0])
                    {
                        this.mask.SetActive (true);
                        this.devIcons [1].SetActive (true);

                        this.devIcons [1].GetComponent<Image> ().sprite = materialShortageImage;
                        this.devIcons [1].GetComponent<Image> ().SetNativeSize ();
                        mutuslControll.AddMutual(devIcons[1]);
                    }
                    // Stops at the first matching item entry.
                    break;
                }
            }


            // 素材の機動兵士の所持数を数える
            int temp = 0;
            // Each owned unit whose ID string equals the material ID counts once, so duplicates
            // add up.
            for(int i=0; i <GlobalDatas.m_userdata.m_units.Count; i++)
            {
                if(GlobalDatas.m_userdata.m_units[i].id.ToString() == arouses[0].material_appli_item_id_array[1]){
                    ++temp;
                }
            }

            // 要求より数が足りないならば
            if(temp < arouses[0].use_material_num_array[1])
            {
                this.mask.SetActive (true);
                this.devIcons [1].SetActive (true);

                this.devIcons [1].GetComponent<Image> ().sprite = materialShortageImage;
                this.devIcons [1].GetComponent<Image> ().SetNativeSize ();
                mutuslControll.AddMutual(devIcons[1]);
            }



        }else if(SingletonMonoBehaviour<PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.ACECHARA)
        {
            // 手持ちのアイテムに対象のアイテムがあるかどうかを調べる
            for(int i=0; i<GlobalDatas_V3.m_userdata.m_v3Items.Count; i++)
            {
                // Same item check as the unit tab, against the character's arouse entry.
                if(GlobalDatas_V3.m_userdata.m_v3Items[i].id == arouses[0].material_appli_item_id_array[0])
                {
                    // 要求より数が足りないならば
                    if(GlobalDatas_V3.m_userdata.m_v3Items[i].m_num < arouses[0].use_material_num_array[0])
                    {
                        this.mask.SetActive (true);
                        this.devIcons [1].SetActive (true);

                        this.devIcons [1].GetComponent<Image> ().sprite = materialShortageImage;
                        this.devIcons [1].GetComponent<Image> ().SetNativeSize ();
                        mutuslControll.AddMutual(devIcons[1]);
                    }
                    break;
                }
            }


            // 素材のキャラの所持数を数える
            int temp = 0;
            // Counts owned characters, not units, as the second material.
            for(int i=0; i <GlobalDatas.m_userdata.m_chars.Count; i++)
            {
                if(GlobalDatas.m_userdata.m_chars[i].id.ToString() == arouses[0].material_appli_item_id_array[1]){
                    ++temp;
                }
            }

            // 要求より数が足りないならば
            if(temp < arouses[0].use_material_num_array[1])
            {
                this.mask.SetActive (true);
                this.devIcons [1].SetActive (true);

                this.devIcons [1].GetComponent<Image> ().sprite = materialShortageImage;
                this.devIcons [1].GetComponent<Image> ().SetNativeSize ();
                mutuslControll.AddMutual(devIcons[1]);

            }

        }

        // 操作不可の分類
        if ((SingletonMonoBehaviour <PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.MS) ||
            (SingletonMonoBehaviour <PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.CHARA)) {
			// Unit and character tabs also mask anything non-active, in use by ver2, or locked.
			if (data.Status != (long)Status.Active || data.isVer2Using || data.Lock) {
				this.mask.SetActive (true);
				this.button.enabled = false;
			}
		}
	}
	/// <summary>
	/// Step-up is open only to icons for which IsMaxLevel returns true; the rest are masked and
	/// show stepupMaxImage. ACEMS reads the ACE unit's wake rank, and every other tab reads the ACE
	/// character's.
	/// </summary>
	private void StepUpGrayPanel(){
        
        //ここからキャラクターが強化可能かどうか----------------

        if (SingletonMonoBehaviour <PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.ACEMS)
        {
            if (StepUpContent_V3.IsMaxLevel (data.IconAceUnitObject.getWakeRank (), data.Level))
            {

                this.mask.SetActive (false);
                this.button.enabled = true;

            }
            else
            {
                this.mask.SetActive (true);
                this.button.enabled = false;
                devIcons[0].SetActive (true);

				this.devIcons [0].GetComponent<Image> ().sprite = stepupMaxImage;
				this.devIcons [0].GetComponent<Image> ().SetNativeSize ();
                mutuslControll.AddMutual(devIcons[0]);

            }
		}else{
			if (StepUpContent_V3.IsMaxLevel( data.IconAceCaraObject.getWakeRank() , data.Level))
			{

				this.mask.SetActive (false);
				this.button.enabled = true;

			}else{
				this.mask.SetActive (true);
				this.button.enabled = false;
				devIcons [0].SetActive (true);

				this.devIcons [0].GetComponent<Image>().sprite = stepupMaxImage;
				this.devIcons [0].GetComponent<Image> ().SetNativeSize ();
				mutuslControll.AddMutual(devIcons[0]);


			}
		}
	}
	private void ReStrengthenGrayPanel(){
		if (SingletonMonoBehaviour<ReStrengthenCanvasManager>.Instance != null) {
			// While materials are being chosen the base-selection masking is skipped, leaving the
			// icons as they are.
			if ((SingletonMonoBehaviour<ReStrengthenCanvasManager>.Instance.stepSeaquence == ReStrengthenCanvasManager.STEP.STEP_TAP_WAIT_MATERIAL) ||
				SingletonMonoBehaviour<ReStrengthenCanvasManager>.Instance.stepSeaquence == ReStrengthenCanvasManager.STEP.STEP_SELECT_MATERIAL) {
				return;
			}
		}



		// ACE units are always open as a restrengthen base; ACE characters are closed at wake rank
		// 1.
		if (SingletonMonoBehaviour <PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.ACEMS) {
			this.mask.SetActive (false);
			this.button.enabled = true;
		} else {
			if (data.IconAceCaraObject.getWakeRank () == 1) {
				this.mask.SetActive (true);
				this.GetComponent<Button> ().enabled = false;
				if (wakeShortage != null) {
					wakeShortage.SetActive (true);
					// The shortage mark is added only when the optional object exists, and removed
					// again in the else branch for reused icons.
					mutuslControll.AddMutual (wakeShortage);
				}
			} else {
				this.mask.SetActive (false);
				this.button.enabled = true;
				if (wakeShortage != null) {
					mutuslControll.RemoveMutual (wakeShortage);
					wakeShortage.SetActive (false);
				}

			}
		}
	}
	/// <summary>
	/// Each check can only turn the mask on, never off, so any one condition keeps the icon
	/// blocked: locked, listed in notJunkList on the MS or CHARA tab, or rarity of 8 or more.
	/// </summary>
	private void JunkGrayPanel(){
		if (data.Lock) {
			mask.SetActive (true);
			button.enabled = false;
		}
		if (SingletonMonoBehaviour <PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.MS ||
			SingletonMonoBehaviour <PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.CHARA) {
			if (notJunkList.Contains (data.ID)) {
				mask.SetActive (true);
				button.enabled = false;
			}

		}
		if (SingletonMonoBehaviour <PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.MS) {
			// Rarity comes from the unit's item ID on the MS tab and the character's on the CHARA
			// tab.
			if (MSObject.createObject (data.IconUnitData.item_id).getRarity () >= 8) {
				mask.SetActive (true);
				button.enabled = false;
			}
		}
		if (SingletonMonoBehaviour <PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.CHARA) {
			if (CharaObject.createObject (data.IconCaraData.item_id).getRarity () >= 8) {
				mask.SetActive (true);
				button.enabled = false;
			}
		}
	}
	/// <summary>
	/// Clears marks, then shows marks by task type: type 1 with a timer shows the type mark and
	/// countdown as marks, type 2 shows only the type mark without registering it, and other types
	/// leave both hidden. It relies on devIconType from OnDevelopEnable.
	/// </summary>
	private void SetDevelopMutual(){
		mutuslControll.AllRemoveMutual();

		if(this.devIconType == null)
		{
			return;
		}
		
		// Hidden first so an icon reused for a different task type starts clean.
		this.devIconType.SetActive(false); 

		if (this.timeText != null) {
			this.timeText.gameObject.SetActive (false);
		}

		if (data.taskType == 1 && this.timeText != null) {
			this.devIconType.SetActive(true); //アイコンの種別を表示
			this.timeText.gameObject.SetActive (true);

			mutuslControll.AddMutual (this.devIconType);
			mutuslControll.AddMutual (this.timeText.gameObject);
		}else if(data.taskType == 2) {
            this.devIconType.SetActive(true); //アイコンの種別を表示
        }
	}
	/// <summary>
	/// Clears marks and hides all task marks and the timer. Type 1 shows the countdown plus the
	/// junk unit or junk character mark, and on the DURING tab loads the task's end time; type 2
	/// shows the finished mark. devIcons must be filled.
	/// </summary>
	private void SetJunkMutual(){
		mutuslControll.AllRemoveMutual();

		devIcons[0].SetActive (false);
		devIcons[1].SetActive (false);
		devIcons[2].SetActive (false);

		if (this.timeText != null) {
			this.timeText.gameObject.SetActive (false);
		}

		if (data.taskType == 1 && this.timeText != null) {
			this.timeText.gameObject.SetActive (true);
			mutuslControll.AddMutual (this.timeText.gameObject);
			if (SingletonMonoBehaviour<PageListPageManager>.Instance.isUnitInDuringTab) {
				mutuslControll.AddMutual (this.junkMS);
			} else {
				mutuslControll.AddMutual (this.junkChara);
			}
			// Needs a scene object named JunkSceneManager.
			JunkSceneManager_V3 junkJunk = GameObject.Find ("JunkSceneManager").GetComponent<JunkSceneManager_V3> ();

			if (SingletonMonoBehaviour <PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.DURING) {
				// The task is looked up by data.taskId, and its end_time becomes the waitTime
				// UpdateMutual counts down against.
				string endTime = junkJunk.task_Data [data.taskId].end_time;
				this.waitTime = DevelopStatus_V3.SetEndTime (endTime);
			}
		}else if(data.taskType == 2) {
			devIcons [2].SetActive (true);
		}
	}


	//アイコンのタップイベントのアクティベート--------覚醒シーン
	private void ArousalSceneButton ()
	{
		// Hands the chosen icon's item ID to the target image button, records on the confirm
		// button's ArousalMaterialCheck whether the level is at its cap, moves the arousal step
		// forward by one and switches the guide text to material selection.
		ArousalTargetImageButton_V3 targetImageButton = GameObject.Find ("TargetImageButton").GetComponent<ArousalTargetImageButton_V3> ();
		// Re-enables the button in case a level or material stage left the mask on.
		this.GetComponent<Button> ().enabled = true; 

		if (SingletonMonoBehaviour <PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.ACEMS) {
			targetImageButton.OnPushUnitIconDelegate (data.IconAceUnitObject.getItemID());
			if (data != null) {
                
				//レベル比較
				int worstCase = data.IconAceUnitObject.getLevelcap();
                
				ArousalMaterialCheck arousalMaterialCheck = GameObject.Find ("ArousalConfirmButton").GetComponent <ArousalMaterialCheck>();
				// Example: level 80 with cap 80 sets isLevelMax true; 79 sets it false.
				if (this.data.Level == worstCase) {
					arousalMaterialCheck.isLevelMax = true;
				} else {
					arousalMaterialCheck.isLevelMax = false;
				}
			}
		} else {

			targetImageButton.OnPushCharIconDelegate (data.IconAceCaraObject.getSeverItemID());
			 if (data != null) {
                
				//レベル比較
				int worstCase = data.IconAceCaraObject.getLevelcap();
                
				ArousalMaterialCheck arousalMaterialCheck = GameObject.Find ("ArousalConfirmButton").GetComponent <ArousalMaterialCheck>();
				if (this.data.Level == worstCase) {
					arousalMaterialCheck.isLevelMax = true;
				} else {
					arousalMaterialCheck.isLevelMax = false;
				}
			}
		}

		//ステップを次の段ステップへ移行
		ArousalSceneManager_V3 manager = GameObject.Find ("ArousalSceneManager").GetComponent<ArousalSceneManager_V3>();
		// Advances to the next enum value, so the step order depends on the enum's declared order,
		// and each tap moves one step.
		manager.CurrentStep = (ArousalSceneManager_V3.STEP)(manager.CurrentStep + 1);

		// Clears the close flag on the target button before material selection starts.
		targetImageButton.isSubmitClose = false;

		//素材選択の案内文に切り替える
		InformationPanel_V3 infor = GameObject.Find ("ArousalView/Canvas/InformationPanel").GetComponent<InformationPanel_V3> ();
		infor.SetText (infor.ArousalScene_Material_Select);



	}
	/// <summary>
	/// Records this icon as the restrengthen base in DataHolder: isUnit from the ACEMS tab, the
	/// unique ID, the save data and changeableNum from the wake rank, then tells the canvas
	/// manager, stores the icon data, closes the list and shows the restrengthen panel.
	/// </summary>
	private void RestrengthenButton(){
		// RestrenghtenMaterialButton later reads DataHolder.isUnit, so the base must be chosen
		// before a material.
		bool isUnit = SingletonMonoBehaviour <PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.ACEMS ? true : false;
		SingletonMonoBehaviour<DataHolder>.Instance.isUnit = isUnit;
		bool isUnit2 = isUnit;
		// 選択イメージを変更する
		SingletonMonoBehaviour<ReStrengthenSceneManager_V3>.Instance.SetLeftImage( data.ID.ToString() , isUnit2);

		// ベースユニットIDを記録する
		if (isUnit) {
			// 該当のユニットデータを探す
			SingletonMonoBehaviour<DataHolder>.Instance.baseUniqueID = data.IconAceUnitObject.getItemID();
			// 該当のデータを渡す
			SingletonMonoBehaviour<DataHolder>.Instance.baseUnitSaveData = SingletonMonoBehaviour<DataHolder>.Instance.SearchAceUnitData (data.IconAceUnitObject.getSaveData().item_id);
			//配合可能なマテリアルのレベルの計算
			int baseChangeableNum = 0;

			// 再強化の覚醒ランクに従って配合可能なマテリアルのレベルを決定する
			AceMSObject aceMS = AceMSObject.createObject (SingletonMonoBehaviour<DataHolder>.Instance.baseUniqueID);

			// The switch below maps wake rank minus one to a material level.
			baseChangeableNum = aceMS.getWakeRank () - 1;
			Debug.Log ("getWakeRank():" + baseChangeableNum);
			// Units map 0 to 1, 1 to 2, 2 to 2 and 3 to 5. Example: wake rank 3 gives 2, which
			// maps to 2. Any other value logs an error and keeps wake rank minus one.
			switch (baseChangeableNum) {
			// 0覚から1覚にしたい場合
			case 0:
				baseChangeableNum = 1;
				break;
			// 1覚から2覚にしたい
			case 1:
				baseChangeableNum = 2;
				break;
			// 2覚から3覚にしたい
			case 2:
				baseChangeableNum = 2;
				break;
			// 3覚から4覚にしたい
			case 3:
				baseChangeableNum = 5;
				break;
			default:
				Debug.LogError ("errorAwakeRank");
				break;
			}
			// Read by the material side to decide which materials may be combined.
			SingletonMonoBehaviour<DataHolder>.Instance.changeableNum = baseChangeableNum;
		} else {
			SingletonMonoBehaviour<DataHolder>.Instance.baseUniqueID = data.IconAceCaraObject.getSaveData().item_id;
			SingletonMonoBehaviour<DataHolder>.Instance.baseCharaSaveData = SingletonMonoBehaviour<DataHolder>.Instance.SearchAceCharaData (data.IconAceCaraObject.getSaveData().item_id);
			//配合可能なマテリアルのレベルの計算
			int baseChangeableNum = 0;

			// 再強化の覚醒ランクに従って配合可能なマテリアルのレベルを決定する
			AceCharaObject aceChara = AceCharaObject.createObject (SingletonMonoBehaviour<DataHolder>.Instance.baseUniqueID);

			baseChangeableNum = aceChara.getWakeRank ()-1;
			// Characters map 0 to 0, 1 to 1, 2 to 2 and 3 to 5. Example: wake rank 4 gives 3,
			// which maps to 5.
			switch (baseChangeableNum) {
			// 無覚醒から0覚にしたい場合
			case 0:
				baseChangeableNum = 0;
				break;
			// 0覚から1覚にしたい
			case 1:
				baseChangeableNum = 1;
				break;
			// 1覚から2覚にしたい
			case 2:
				baseChangeableNum = 2;
				break;
			// 2覚から3覚にしたい
			case 3:
				baseChangeableNum = 5;
				break;
			default:
				Debug.LogError ("errorAwakeRank");
				break;
			}
			SingletonMonoBehaviour<DataHolder>.Instance.changeableNum = baseChangeableNum;
		}

		// 強化素材の選択に進む
		SingletonMonoBehaviour<ReStrengthenCanvasManager>.Instance.AfterBaseSet();

        if (SingletonMonoBehaviour<DataHolder>.Instance != null)
        {
            // Stored after AfterBaseSet has already run.
            SingletonMonoBehaviour<DataHolder>.Instance.baseIconData = data;
        }

		// パネルを閉じるわ、カメラの兼ね合いのため、パネリストの親を見つけて非表示にしちゃう
		GameObject.Find ("Canvas").transform.FindChild ("ListPopupPanel/PageList").GetComponent<EditPopupList_V3> ().Disappear ();
		// Only the ReStrengthenPanel child is activated after the list closes.
		GameObject.Find ("ReStrengthenCanvas").transform.FindChild ("ReStrengthenPanel").gameObject.SetActive(true);

	}
	/// <summary>
	/// Records this icon as the restrengthen material, using DataHolder.isUnit from the earlier
	/// base pick to choose between unit and character save data, then closes the list and updates
	/// the HUD.
	/// </summary>
	private void RestrenghtenMaterialButton(){
		if (this.GetComponent<Button> () == null) {
			return;
		}
		// 選択イメージを変更する
		SingletonMonoBehaviour<ReStrengthenSceneManager_V3>.Instance.SetRightImage(data.ID.ToString() , SingletonMonoBehaviour<DataHolder>.Instance.isUnit);

        // Unit or character save data is chosen by the flag the base selection wrote.
        if (SingletonMonoBehaviour<DataHolder>.Instance.isUnit)
        {
            SingletonMonoBehaviour<DataHolder>.Instance.materialUnitSaveData = SingletonMonoBehaviour<DataHolder>.Instance.SearchAceUnitData(data.IconAceUnitObject.getSaveData().item_id);
        } else {
            SingletonMonoBehaviour<DataHolder>.Instance.materialCharaSaveData = SingletonMonoBehaviour<DataHolder>.Instance.SearchAceCharaData(data.IconAceCaraObject.getSaveData().item_id);
        }

		// パネルを閉じるわ、カメラの兼ね合いのため、パネリストの親を見つけて非表示にしちゃう
		GameObject.Find ("Canvas").transform.FindChild ("ListPopupPanel/PageList").GetComponent<EditPopupList_V3> ().Disappear ();
		// 再強化メインHUD の編集を行うわ
		SingletonMonoBehaviour<ReStrengthenCanvasManager>.Instance.AfterMaterialSet();
        if (SingletonMonoBehaviour<DataHolder>.Instance != null)
        {
            SingletonMonoBehaviour<DataHolder>.Instance.materialIconData = data;
        }
	}
	/// <summary>
	/// Ignored during the DEVELOPMENT_CR_TAB tutorial step. taskType 0 passes the item ID to
	/// ItemCallBack, and any other type passes the whole data to TaskCallBack. The icon data then
	/// goes to the time-crunch button if it is found.
	/// </summary>
	public void DevelopSceneButton()
	{
        if (TutorialProcessController_V3.INSTANCE != null &&
               TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_CR_TAB)
        {
            return;
        }
        // Needs a scene object named DevelopmentSceneManager.
        DevelopmentSceneManager_V3 manager = GameObject.Find("DevelopmentSceneManager").GetComponent<DevelopmentSceneManager_V3>();

        if (data.taskType == 0)
        {
			manager.ItemCallBack (data.ID.ToString());
		} else {
			manager.TaskCallBack (data);
		}

        // 開発時間短縮ボタンにアイコン情報を渡す
        TimeShortening timeShortening = GameObject.Find("Canvas").transform.FindChild("DevelopStatusPanel/DevelopStatus/DevelopmentStatusPanel/DevelopmentAfter/TimeCrunchButton").GetComponent<TimeShortening>();
        // The button is looked up by a fixed path under Canvas.
        if(timeShortening != null)
        {
            timeShortening.SetIconData(data);
        }
        
    }
    /// <summary>
    /// Items without a task (taskType 0) are reported by unique ID, and items with a task by their
    /// plain ID.
    /// </summary>
    private void JunkSceneButton (){
		JunkSceneManager_V3 manager = GameObject.Find ("JunkSceneManager").GetComponent<JunkSceneManager_V3> ();
		if (data.taskType == 0) {
			manager.ItemCallBack (this.GetUniqueID());
		} else {
			manager.TaskCallBack (data.ID.ToString ());
		}
	}

    /// <summary>
    /// Returns the first item ID found, in the order ACE character, ACE unit, character, operator,
    /// ship, unit; the empty string when data is null or none of them is set.
    /// </summary>
    public string GetUniqueID()
    {
        string[] result = {string.Empty};
        if (data == null) {
            return string.Empty;
        }
        if (data.IconAceCaraObject != null) {
			result[0] = data.IconAceCaraObject.getSaveData().item_id;
        } else if (data.IconAceUnitObject != null) {
			result[0] = data.IconAceUnitObject.getSaveData().item_id;
		} else if (data.IconCaraData != null) {
            result[0] = data.IconCaraData.item_id;
        } else if (data.iconOpData != null) {
            result[0] = data.iconOpData.item_id;
        } else if (data.IconShipData != null) {
            result[0] = data.IconShipData.item_id;
        } else if (data.IconUnitData != null) {
            result[0] = data.IconUnitData.item_id;
        }
        return result[0];
    }


	/// <summary>
	/// Returns true when the icon must be grayed out for disposal sale. Items in use, non-active or
	/// of reality 8 always are. On MS, CHARA and SHIP tabs, reality 7 and locked items are too, and
	/// realities 6 and 5 and the ID group checked below stay blocked unless the matching
	/// LocalSaveData sale flag is set. Example: reality 6 with m_sale_ur false is masked.
	/// </summary>
	private bool DisposalSellMaskCheck(){
		//処分対象のフラグがないものをグレーにする
		if (data.EditUsed || data.isVer2Using) {
			return true;
		}
		//正常なステイタスじゃない場合はダメ
		if (data.Status != (long)Status.Active) {
			return true;
		}
		if (data.Reality == 8) {
			return true;
		}
		if (SingletonMonoBehaviour <PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.MS ||
			SingletonMonoBehaviour <PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.CHARA ||
			SingletonMonoBehaviour <PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.SHIP) {
			if (data.Reality == 6 && !LocalSaveData.m_sale_ur) {
				return true;
			}
			if (data.Reality == 5 && !LocalSaveData.m_sale_sr) {
				return true;
			}

			// Items whose ID divided by 100 equals 400315 are held back unless m_sale_haro is set.
			if (!LocalSaveData.m_sale_haro) {
				if (data.ID / 100 == 400315) {
					return true;
				}
			}

			if (data.Reality == 7) {
				return true;
			}
			if (data.Lock) {
				return true;
			}
		}
		// On the OP tab three specific IDs are held back unless m_sale_limit_op is set.
		if (SingletonMonoBehaviour<PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.OP) {
			if (!LocalSaveData.m_sale_limit_op) {
				if (data.ID == 10000134 || data.ID == 10000135 || data.ID == 10000136) {
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// For disposal locking, only non-active or already locked items are grayed out.
	/// </summary>
	private bool DisposalLockMaskCheck(){
		if (data.Status != (long)Status.Active) {
			return true;
		}
		if (data.Lock) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// Tints only the icon image; mask and button are not changed.
	/// </summary>
	public void SetGrayOut(){
		image.color = UnityEngine.Color.gray;
	}

	/// <summary>
	/// Static: turns off interactable on the Button of every child under the last stored parent.
	/// Each child must have a Button, and this class never sets interactable back to true.
	/// </summary>
	public static void cantTouchIconButtun (){
		foreach (UnityEngine.Transform child in iconParentobj.transform){
			//選択肢に関係ないアイコンは、インタラクトが効かない設定にしてあげちゃう
			child.GetComponent<UnityEngine.UI.Button> ().interactable = false;

		}
	}




	/// <summary>
	/// Per-frame countdown, run in two ways. On the DURING tab it needs a positive waitTime and no
	/// finished mark; elsewhere the timer text must be visible and the finished mark inactive.
	/// Remaining seconds are shown as hours:minutes:seconds from the TimeSpan parts, so whole days
	/// are dropped. Example: 3725 s shows 01:02:05.
	/// </summary>
	public void UpdateMutual()
	{
		if(this.mutuslControll == null)
		{
			return;
		}
        if (SingletonMonoBehaviour <PageListPageManager>.CheckInstance() &&
			SingletonMonoBehaviour <PageListPageManager>.Instance.currentType == PageListTab.TABTYPE.DURING)
		{
			// Nothing to count without an end time or once the finished mark is showing.
			if(this.waitTime <= 0 || this.devIcons[2].activeSelf)
			{
				return;
			}
			//分離中の開発中のスケジュールをする為にこっちに
			timer = TimeSpan.FromSeconds (this.waitTime - LocalTimeManager_V3.localTime);
			//小数点以下を捨てて計算 
			timeText.text = (timer.Hours ).ToString("D2") + ":" + timer.Minutes.ToString ("D2") 
				+ ":" + timer.Seconds.ToString ("D2");

			// At or below zero the countdown ends: marks are cleared, the timer and in-progress
			// marks hidden, the finished mark shown, and the stored task's end_time overwritten
			// with "000000".
			if (timer.Ticks <= 0) {
				mutuslControll.AllRemoveMutual ();
				this.timeText.gameObject.SetActive (false);
				this.devIcons [0].SetActive (false);
				this.devIcons [1].SetActive (false);
				this.devIcons [2].SetActive (true);
				if (this.taskData != null) {
					this.taskData.taskData.end_time = "000000";
				}
			}
		}
		else
		{
			// Outside the DURING tab the visible timer text itself decides whether a countdown is
			// running.
			if(this.timeText == null || !this.timeText.gameObject.activeSelf || this.devIcons[2] == null || this.devIcons[2].activeSelf)
			{
				return;
			}
			timer = TimeSpan.FromSeconds (this.waitTime - LocalTimeManager_V3.localTime);
			//小数点以下を捨てて計算 
			timeText.text = (timer.Hours ).ToString("D2") + ":" + timer.Minutes.ToString ("D2") 
				+ ":" + timer.Seconds.ToString ("D2");

			// This branch tests the TimeSpan's millisecond part for ending, rather than its total
			// ticks.
			if (timer.Milliseconds < 0) {
				mutuslControll.AllRemoveMutual ();
				this.timeText.gameObject.SetActive (false);
				this.devIcons [0].SetActive (false);
				this.devIcons [1].SetActive (false);
				this.devIcons [2].SetActive (true);
				if (this.taskData != null) {
					this.taskData.taskData.end_time = "000000";
				}
			}
		}
	}



	//アイコンがコストオーバーしていたらコストオーバー用の表示をする
	private void CheckCostOver(){
		// Shows the cost-over label when the icon's cost exceeds EditSceneManager_V3.canUseCost;
		// ACE and item tabs never show it. Example: unit cost 12 with canUseCost 10 shows it, cost
		// 10 does not. A tab with no case leaves the label as it was.
		switch (SingletonMonoBehaviour <EditPageManager>.Instance.currentType) {
		case EditPageManager.EDITPAGETYPE.ACEUNIT:
		case EditPageManager.EDITPAGETYPE.ACECHARA:
			costOverObj.SetActive (false);
			break;
		case EditPageManager.EDITPAGETYPE.UNIT:
			if (MSObject.createObject (data.IconUnitData.item_id).getCost () > GameObject.Find ("EditSceneManager_V3").GetComponent<EditSceneManager_V3> ().canUseCost) {
				costOverObj.SetActive (true);
			} else {
				costOverObj.SetActive (false);
			}
			break;
		case EditPageManager.EDITPAGETYPE.CHARA:
			if (SingletonMonoBehaviour <EditPageManager>.Instance.isSubChara) {
				// Sub characters are measured by sub cost, main characters by their normal cost.
				if (CharaObject.createObject (data.IconCaraData.item_id).getSubCost () > GameObject.Find ("EditSceneManager_V3").GetComponent<EditSceneManager_V3> ().canUseCost) {
					costOverObj.SetActive (true);
				} else {
					costOverObj.SetActive (false);
				}
			} else {
				if (CharaObject.createObject (data.IconCaraData.item_id).getCost () > GameObject.Find ("EditSceneManager_V3").GetComponent<EditSceneManager_V3> ().canUseCost) {
					costOverObj.SetActive (true);
				} else {
					costOverObj.SetActive (false);
				}
			}
			break;
		case EditPageManager.EDITPAGETYPE.OP:
			if (OpObject.createObject (data.iconOpData.item_id).getCost () > GameObject.Find ("EditSceneManager_V3").GetComponent<EditSceneManager_V3> ().canUseCost) {
				costOverObj.SetActive (true);
			} else {
				costOverObj.SetActive (false);
			}
			break;
		case EditPageManager.EDITPAGETYPE.SHIP:
			// Ships compare against currentCost instead, and show the label when the ship's cost
			// is below it.
			if (WSObject.createObject (data.IconShipData.item_id).getCost () < GameObject.Find ("EditSceneManager_V3").GetComponent<EditSceneManager_V3> ().currentCost) {
				costOverObj.SetActive (true);
			} else {
				costOverObj.SetActive (false);
			}
			break;
		case EditPageManager.EDITPAGETYPE.ITEM:
			costOverObj.SetActive (false);
			break;

		}
	}

}
