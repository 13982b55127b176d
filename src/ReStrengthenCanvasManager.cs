/*
 * Drives the re-strengthen screen as a step machine held in stepSeaquence. Button handlers and
 * callbacks move it forward through target selection, AfterBaseSet, material selection,
 * AfterMaterialSet, the exchange popup and the confirm popup, each toggling the material and
 * confirm controls and choosing a guidance text by number through SetUnderInformation. The home
 * button and ClearBothRawImage step back, relying on the enum's declaration order, or leave for
 * HomeScene_V3 from waiting steps or while isGoHome is set. The tabs set DataHolder.isUnit, which
 * the exchange popup reads when building rows.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ReStrengthenCanvasManager : SingletonMonoBehaviour<ReStrengthenCanvasManager> {


	public GameObject listPopupPanel;//ReStrengthen画面のゲームオブジェクト

    public GameObject listMaterialPopupPanel;

	[SerializeField]
	GameObject exchangePopup;

	[SerializeField]
	GameObject confirmPopup;

	[SerializeField]
	ReStrengthenSceneManager_V3 sceneManager;

	[SerializeField]
	GameObject[] tabs;

	[SerializeField]
	GameObject[] grays;

	[SerializeField]
	GameObject titleUnit;

	[SerializeField]
	GameObject titleChar;

	[SerializeField]
	GameObject leftRawImage;
	[SerializeField]
	GameObject rightRawImage;

	[SerializeField]
	ListLimit_V3 listLimit;

	[SerializeField]
    GameObject plusAnimObj;

    [SerializeField]
	InformationPanel_V3 information;

    [SerializeField]
    ArousalPopupList_V3 listMaterialArousal;

    [SerializeField]
    GameObject materialAnimation;
    [SerializeField]
    Button materialButton;

    [SerializeField]
    GameObject confirmButtonMask;
    [SerializeField]
    Button confirmButton;

    [SerializeField]
    Text currentCapital;

    [SerializeField]
    GameObject sortButton;
    [SerializeField]
    GameObject sortText;

	/// <summary>
	/// Values count up from 0 in this order, and stepSeaquence-- relies on it: one decrement from
	/// STEP_SELECT_MATERIAL (3) gives STEP_TAP_WAIT_MATERIAL (2).
	/// </summary>
	public enum STEP
	{
		STEP_TAP_WAIT_UNIT,//ユニット現在所持表示->ユニットが選択済みと表示
		STEP_SELECT_UNIT,//ユニットを選択するために，プルダウンリストを出現させた
		STEP_TAP_WAIT_MATERIAL,//素材現在所持表示->素材が選択済みと表示
		STEP_SELECT_MATERIAL,//素材を選択するために，プルダウンリストを出現させた
		STEP_CONFIRMATION,//確認ボタンを押後に変更点の一覧が表示される
		STEP_CONFIRMATION_PANEL_OPEN,	//パネルを出しているが，どちらかの現在所持を押したわけではない状態->強化完了と表示
		STEP_BEFORE_SUMMARY,//-最終確認パネルを開いたため，ボタン表示テキスト変更1
		STEP_BEFORE_SUMMARY_TO_CHANGE_WEAPON,//-最終確認パネルを開いたため，ボタン表示テキスト変更2
		STEP_AFTER_SUMMARY,	//合格率と実際に獲得したエネルギーの表示->グレーが強化完了と表示
		STEP_STATUS_POPUP
	}

	[SerializeField]	//デバッグ用
	public STEP stepSeaquence;

	/// <summary>
	/// While true, the home button leaves for the home scene without checking the step; it starts
	/// true, is cleared once a target list is opened and set again when that list is backed out of.
	/// </summary>
	[SerializeField]
	bool isGoHome = true;

	public bool isPressedLeftButton = true;


	// Use this for initialization
	void Start () 
	{
		listLimit.Set(GlobalDatas_V3.m_userdata.m_aceUnits.Count.ToString(), GlobalDatas_V3.m_userdata.m_aceUnit_storage.ToString());

        SetUnderInformation(0);
        SetCapital();

	}


	
	// Update is called once per frame
	void Update () 
	{
		// Checked every frame: the plus animation shows only while neither the exchange nor the
		// confirm popup is active in the hierarchy.
		if (!exchangePopup.activeInHierarchy && !confirmPopup.activeInHierarchy)
		{
			plusAnimObj.SetActive(true);
		}
		else
		{
			plusAnimObj.SetActive(false);
		}
	}

	/// <summary>
	/// With isOnlyImage true only the right image is hidden; otherwise material selection is
	/// re-armed and the confirm button is locked behind its mask, as no material is chosen any
	/// longer.
	/// </summary>
	public void ClearRightRawImage(bool isOnlyImage = false)
	{
		rightRawImage.SetActive(false);
		if (!isOnlyImage){
            materialAnimation.SetActive(true);
            materialButton.enabled = true;

            confirmButtonMask.SetActive(true);
            confirmButton.interactable = false;
        }
	}


	/// <summary>
	/// A finished re-strengthen jumps straight to STEP_AFTER_SUMMARY; otherwise the current step's
	/// UI is undone and the step moves back by one, e.g. STEP_SELECT_UNIT (1) to STEP_TAP_WAIT_UNIT
	/// (0).
	/// </summary>
	public void ClearBothRawImage(bool isRestrengthenFinished)
	{
        if (isRestrengthenFinished)
        {
            stepSeaquence = STEP.STEP_AFTER_SUMMARY;
        } else
        {
            switch (stepSeaquence)
            {
                case STEP.STEP_SELECT_UNIT:
                    isGoHome = true;
                    leftRawImage.SetActive(false);
                    materialAnimation.SetActive(false);
                    materialButton.enabled = false;
                    break;
                case STEP.STEP_SELECT_MATERIAL:
                    ClearRightRawImage();
                    break;
            }
            stepSeaquence--;
        }
	}

	/// <summary>
	/// Opens the target list; material selection and the confirm button stay disabled until
	/// AfterBaseSet and AfterMaterialSet enable them.
	/// </summary>
	public void OnClickTargetSelectButton()
	{
        SetUnderInformation(0);

		isGoHome = false;
		isPressedLeftButton = true;
		stepSeaquence = STEP.STEP_SELECT_UNIT;

        materialAnimation.SetActive(false);
        materialButton.enabled = false;
        confirmButtonMask.SetActive(true);
        confirmButton.interactable = false;

		// The panels are reached through the Canvas with FindChild because GameObject.Find only
		// returns active objects, and these panels may still be inactive.
		GameObject.Find("Canvas").transform.FindChild("ListPopupPanel").gameObject.SetActive(true);
		GameObject.Find("Canvas").transform.FindChild("ListPopupPanel/PageList").gameObject.SetActive(true);
		SingletonMonoBehaviour<PageListTab>.Instance.RemoveAllTab();
		SingletonMonoBehaviour<PageListTab>.Instance.SetTab(PageListTab.TABTYPE.ACEMS);
		SingletonMonoBehaviour<PageListTab>.Instance.SetTab(PageListTab.TABTYPE.ACECHARA);
		SingletonMonoBehaviour<PageListTab>.Instance.AppearList();
		SingletonMonoBehaviour<PageListTab>.Instance.SetPrimaryPage(PageListTab.TABTYPE.ACEMS);
		// Only the right image is cleared here; the full clear would re-enable the material
		// controls disabled just above.
		SingletonMonoBehaviour<ReStrengthenCanvasManager>.Instance.ClearRightRawImage(true);

        sortButton.SetActive(true);
        sortText.SetActive(true);

	}
    /// <summary>
    /// Called once a base is chosen: material selection is enabled and the step waits for the
    /// material tap.
    /// </summary>
    public void AfterBaseSet()
    {
        materialAnimation.SetActive(true);
        materialButton.enabled = true;
        isGoHome = false;
        stepSeaquence = STEP.STEP_TAP_WAIT_MATERIAL;

    }

	/// <summary>
	/// Hides the sort controls, which OnClickTargetSelectButton shows for the target list, and
	/// builds the material list through PageListPageManager.
	/// </summary>
	public void OnClickMaterialSelectButton()
    {
        isPressedLeftButton = false;
        materialAnimation.SetActive(false);
        stepSeaquence = STEP.STEP_SELECT_MATERIAL;
        SingletonMonoBehaviour<PageListPageManager>.Instance.CreateReStrengthenMaterialList();

        sortButton.SetActive(false);
        sortText.SetActive(false);

        SetUnderInformation(1);
    }


    public void AfterMaterialSet()
    {
        confirmButtonMask.SetActive(false);
        confirmButton.interactable = true;
        stepSeaquence = STEP.STEP_CONFIRMATION;
        SetUnderInformation(5);
    }


    /// <summary>
    /// The object is activated before its child panel's Appear and CreatePopup, which also runs
    /// ExchangePopup.OnEnable when it was inactive.
    /// </summary>
    public void AppearExchangePopup()
    {
        exchangePopup.SetActive(true);
        exchangePopup.transform.GetChild(0).GetComponent<ArousalPopupList_V3>().Appear();
        exchangePopup.GetComponent<ExchangePopup>().CreatePopup();
        SetUnderInformation(2);
        stepSeaquence = STEP.STEP_CONFIRMATION_PANEL_OPEN;
    }

    public void AppearConfirmPopup()
    {
		confirmPopup.SetActive(true);
		confirmPopup.transform.GetChild(0).GetComponent<ArousalPopupList_V3>().Appear();
		confirmPopup.GetComponent<ConfirmPopup>().CreatePopup();
        SetUnderInformation(3);
		stepSeaquence = STEP.STEP_BEFORE_SUMMARY;
    }




	public void OnClickHomeButton()
    {
        if (sceneManager.isRestrengthenConnect) { return; }

		if(isGoHome)//次ホームが選択された場合コネクション有
		{
            SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.StartConnection(new ConnectDoor_V3.CallBack(() => SceneManager.LoadScene("HomeScene_V3")));

		}
		else
		{

			switch (stepSeaquence)
			{
				case STEP.STEP_TAP_WAIT_UNIT:
                SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.StartConnection(new ConnectDoor_V3.CallBack(() => SceneManager.LoadScene("HomeScene_V3")));
				break;

				case STEP.STEP_SELECT_UNIT:
				leftRawImage.SetActive(false);
				stepSeaquence--;
				isGoHome = true;

				GameObject.Find("PageList").GetComponent<EditPopupList_V3>().Disappear();
				break;

				case STEP.STEP_TAP_WAIT_MATERIAL:
                SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.StartConnection(new ConnectDoor_V3.CallBack(() => SceneManager.LoadScene("HomeScene_V3")));
				break;

				// Backing out of the material list hides the chosen material and locks confirm
				// again, landing on STEP_TAP_WAIT_MATERIAL (2).
				case STEP.STEP_SELECT_MATERIAL:
				rightRawImage.SetActive(false);
                confirmButtonMask.SetActive(true);
                confirmButton.interactable = false;
				stepSeaquence--;
				GameObject.Find("PageList").GetComponent<EditPopupList_V3>().Disappear();
				SetUnderInformation(6);
				break;

				// The exchange popup's close sets text 1, which is then replaced by text 5 as the
				// step returns to STEP_CONFIRMATION (4).
				case STEP.STEP_CONFIRMATION_PANEL_OPEN:
				GameObject.Find("ExchangePopupPanel").GetComponent<ExchangePopup>().OnClickCloseButton();
                SetUnderInformation(5);
                stepSeaquence--;
				break;

				// Only the confirm popup is closed; stepSeaquence is left unchanged here.
				case STEP.STEP_BEFORE_SUMMARY:
				GameObject.Find("ConfirmPopupPanel").GetComponent<ConfirmPopup>().OnClickCloseButton();
				break;

				// Backing out of confirmation reopens the material list, moving to
				// STEP_SELECT_MATERIAL rather than back one step.
				case STEP.STEP_CONFIRMATION:
				OnClickMaterialSelectButton();
				break;

				case STEP.STEP_AFTER_SUMMARY:
				leftRawImage.SetActive(false);
                materialAnimation.SetActive(false);
                materialButton.enabled = false;
				rightRawImage.SetActive(false);

                confirmButtonMask.SetActive(true);
                confirmButton.interactable = false;
				break;

				// The popup is found by its instantiated clone name, chosen by the scene manager's
				// isUnit, and the step returns to STEP_TAP_WAIT_UNIT.
				case STEP.STEP_STATUS_POPUP:
				if (SingletonMonoBehaviour<ReStrengthenSceneManager_V3>.Instance.isUnit)
				{
					GameObject.Find("ListAceUnitStatusPopup(Clone)").GetComponent<ListAceUnitStatusPopup_V3>().Disappear();
				}
				else
				{
					GameObject.Find("ListAceCharacterStatusPopup(Clone)").GetComponent<ListAceCharacterStatusPopup_V3>().Disappear();
				}
                SingletonMonoBehaviour<ReStrengthenCanvasManager>.Instance.SetUnderInformation(6);
				SingletonMonoBehaviour<ReStrengthenCanvasManager>.Instance.stepSeaquence = STEP.STEP_TAP_WAIT_UNIT;
				break;
			}
		}
	}


	/// <summary>
	/// Index 0 of tabs and grays is the unit side and index 1 the character side; the active tab
	/// hides its gray cover while the other shows it.
	/// </summary>
	public void OnClickMSTab()
	{
		tabs[0].SetActive(true);
		tabs[1].SetActive(false);
		grays[0].SetActive(false);
		grays[1].SetActive(true);
		titleUnit.SetActive(true);
		titleChar.SetActive(false);
		listLimit.Set(GlobalDatas_V3.m_userdata.m_aceUnits.Count.ToString(), GlobalDatas_V3.m_userdata.m_aceUnit_storage.ToString());
		SingletonMonoBehaviour<DataHolder>.Instance.isUnit = true;

	}


	public void OnClickCharaTab()
	{
		tabs[0].SetActive(false);
		tabs[1].SetActive(true);
		grays[0].SetActive(true);
		grays[1].SetActive(false);
		titleUnit.SetActive(false);
		titleChar.SetActive(true);
		listLimit.Set(GlobalDatas_V3.m_userdata.m_aceChars.Count.ToString(), GlobalDatas_V3.m_userdata.m_aceChar_storage.ToString());
		SingletonMonoBehaviour<DataHolder>.Instance.isUnit = false;
	}

    //----------------------------------------------------------------


	void SetInformationText(string in_text)
	{
		information.SetText(in_text);
	}

	/// <summary>
	/// Codes 0 to 6 each pick one information text; any other number leaves the current text as it
	/// is.
	/// </summary>
	public void SetUnderInformation(int in_num)
	{
        switch (in_num){
            case 0:
                SetInformationText(information.RestrengthenScene_TarSelect);
                break;
            case 1:
                SetInformationText(information.RestrengthenScene_TarMaterialList);
                break;
            case 2:
                SetInformationText(information.RestrengthenScene_ChangeWeapons);
                break;
            case 3:
                SetInformationText(information.RestrengthenScene_Confilm);
                break;
            case 4:
                SetInformationText(information.RestrengthenScene_Finished);
                break;
            case 5:
                SetInformationText(information.RestrengthenScene_After_Select_Material);
                break;
            case 6:
                SetInformationText(information.RestrengthenScene_CardSelect);
                break;
        }
    }

    /// <summary>
    /// The step only moves back when the material list was open, so closing from another step keeps
    /// it.
    /// </summary>
    public void OnClickListMaterialCloseButton()
    {
        SetUnderInformation(0);
        ClearRightRawImage();
        listMaterialArousal.Disappear();
        if (stepSeaquence == STEP.STEP_SELECT_MATERIAL)
        {
            stepSeaquence = STEP.STEP_TAP_WAIT_MATERIAL;
        }
    }

    public void SetCapital()
    {
        currentCapital.text = GlobalDatas.m_userdata.m_capital.ToString();
    }
}
