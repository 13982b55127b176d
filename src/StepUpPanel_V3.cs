/*
 * Drives the step-up screen's panel. It shows the player's owned and required capital, switches
 * the confirm, reset-all and select-all buttons between an active white look and a disabled gray
 * look, and swaps between an empty target slot and the chosen card's image. Init puts the panel
 * into its no-target state with the back button set to go home. Reset, given an item id, loads
 * that item's texture and core view and switches the back button to Back. Back and ResetScene ask
 * for confirmation in an instantiated common popup, and on accept they clear the list popup and
 * tabs and rerun Init.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class StepUpPanel_V3 : MonoBehaviour {
	[SerializeField]
	private RawImage targetImageButton;
	[SerializeField]
	private RawImage selectedTargetImageButton;

	[SerializeField]
	private Texture targetImageBg;
	[SerializeField]
	private Button stepUpConfirmButton;
	[SerializeField]
	private Button allResetButton;
	[SerializeField]
	private Button allSelectButton;
	[SerializeField]
	private GameObject stepUpCoreView;
	[SerializeField]
	private Text needCpitalText;
	[SerializeField]
	private Text haveCpitalText;

	[SerializeField]
	private GameObject stepUpListPopup;
	[SerializeField]
	private Transform stepUpListPopupPanel;

	[SerializeField]
	private GameObject backButton;
	[SerializeField]
	private GameObject plusAnimation;

	[SerializeField]
	private StepUpSceneManager_V3 stepUpManager;

	[SerializeField]
	private float stepUpConfirmButtonEnableTime;

	[SerializeField]
	private Transform commonPopupPanel;
	[SerializeField]
	private GameObject commonPopup;
	/// <summary>
	/// Message shown in the confirmation popup before a selection is discarded; it warns that the
	/// current settings will be cleared.
	/// </summary>
	[SerializeField]
	private string backInfo = "現在、設定している内容が解除されます。\nよろしいですか？";

	[SerializeField]
	private StepUpListPopupTabView_V3 tabView;

	/// <summary>
	/// Looked up only in Init when the current tab is StepUp; otherwise it stays null and every
	/// information-text update is skipped.
	/// </summary>
	private InformationPanel_V3 informationPanel;
	/// <summary>
	/// Holds the last message sent to the information panel so ResetInformation can show it again.
	/// </summary>
	private string informationText = string.Empty;

	/// <summary>
	/// Chooses what BackButton does: Home leaves for the home scene, Back asks before discarding
	/// the chosen target.
	/// </summary>
	public enum BackButtonType {
		Back,
		Home
	}

	public BackButtonType backButtonType;

	/// <summary>
	/// Returns the panel to its starting state. The popup accept callbacks call it again, so each
	/// step must hold up when rerun; the information panel is looked up by path each time the tab
	/// is StepUp.
	/// </summary>
	public void Init() {
		backButtonType = BackButtonType.Home;

		needCpitalText.text = "0";
		haveCpitalText.text = GlobalDatas.m_userdata.m_capital.ToString();
		SetStepUpConfirmButtonActive(false);
		SetStepUpAllSetButtonActive(false);
		SetCoreListAcitve(false);
		SetSelectTargetImageActive(true);
		// Storing "0" with null icon data clears the item the target button remembers.
		SetSelectTargetImageData("0", null);

		setBackButtonActive(false);

		targetImageButton.gameObject.SetActive(true);
		selectedTargetImageButton.gameObject.SetActive(false);

		if (StepUpSceneManager_V3.CurrentTabType == StepUpSceneManager_V3.StepUpTabType.StepUp) {
			informationPanel = GameObject.Find("StepUpView/Canvas/InformationPanel").GetComponent<InformationPanel_V3>();

			informationText = informationPanel.StepUpScene_None_Target_Select;
			informationPanel.SetText(informationText);
		}
	}

	/// <summary>
	/// Shows the chosen item and switches the back button to Back. If getCardTexture gives null,
	/// the empty slot stays visible, but the core view and select-all button are still set up.
	/// </summary>
	public void Reset(string itemId, StepUpSceneManager_V3.StepUpType type) {
		haveCpitalText.text = GlobalDatas.m_userdata.m_capital.ToString();

		backButtonType = BackButtonType.Back;

		Texture texture = getCardTexture(itemId, type);
		if (texture != null) {
			setTargetImageButton(texture);
		}

		SetCoreView(itemId, type);
		setBackButtonActive(true);

		SetPlusAnimationActive(false);
		SetStepUpAllSetButtonActive(true);
	}

	public void BackButton() {
		if (backButtonType == BackButtonType.Home) {
			ToHomeScene();
		} else {
			Back();
		}
	}


	/// <summary>
	/// Only the popup's accept callback undoes the selection and reruns Init; its cancel callback
	/// leaves everything as it is.
	/// </summary>
	private void Back() {
		if (SingletonMonoBehaviour<SoundManager_V3>.Instance != null) {
			SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_Off_SE);
		}

		GameObject popup = Instantiate(commonPopup);
		popup.transform.SetParent(commonPopupPanel);
		popup.transform.localScale = new Vector3(1f, 1f, 1f);

		commonPopupPanel.gameObject.SetActive(true);
		popup.GetComponent<CommonPopup_V3>().Init(backInfo, () => {
			tabView.ResetTabStatus();
			stepUpListPopup.GetComponent<StepUpListPopup_V3>().clearContent();
			selectedTargetImageButton.gameObject.SetActive(false);
			targetImageButton.gameObject.SetActive(true);
			Init();
		}, () => {
			// 何もしない
		});
	}

	/// <summary>
	/// With no target chosen (Home), the action runs at once and no popup appears. Otherwise it
	/// runs only after the player accepts the discard, and never on cancel.
	/// </summary>
	public void ResetScene(Action action = null) {
		if (backButtonType == BackButtonType.Home) {
			if (action != null) {
				action();
			}
			return;
		}

		GameObject popup = Instantiate(commonPopup);
		popup.transform.SetParent(commonPopupPanel);
		popup.transform.localScale = new Vector3(1f, 1f, 1f);

		commonPopupPanel.gameObject.SetActive(true);
		popup.GetComponent<CommonPopup_V3>().Init(backInfo, () => {
			tabView.ResetTabStatus();
			stepUpListPopup.GetComponent<StepUpListPopup_V3>().clearContent();
			selectedTargetImageButton.gameObject.SetActive(false);
			targetImageButton.gameObject.SetActive(true);
			Init();

			if (action != null) {
				action();
			}
		}, () => {
			// 何もしない
		});
	}

	/// <summary>
	/// Returns true as soon as any core entry has a count above zero; an empty dictionary gives
	/// false.
	/// </summary>
	private bool haveCore() {
		bool result = false;

		Dictionary<int, int> data = stepUpCoreView.GetComponent<StepUpCoreView_V3>().getCoreData();

		foreach (KeyValuePair<int, int> kvp in data) {
			if (kvp.Value > 0) {
				result = true;
				break;
			}
		}

		return result;
	}

	private void ToHomeScene() {
		if (SingletonMonoBehaviour<SoundManager_V3>.Instance != null) {
			SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		}
		stepUpManager.MoveSceneTo("HomeScene_V3");
	}

	public void TargetImageButton() {
		if (SingletonMonoBehaviour<SoundManager_V3>.Instance != null) {
			SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		}

		stepUpListPopup.GetComponent<StepUpListPopup_V3>().Init();
		stepUpListPopup.GetComponent<StepUpListPopup_V3>().Appear();
		stepUpListPopupPanel.gameObject.SetActive(true);
	}

	/// <summary>
	/// Walks the entries in dictionary order. Each zero entry sets the core-select prompt, and the
	/// first positive entry enables the buttons, sets the confirm prompt and returns. For example,
	/// {1:0, 2:3} sets Core_Select, then Confirm_Button_Active, and enables the buttons. If all
	/// entries are zero, or the dictionary is empty, the buttons are disabled; an empty dictionary
	/// leaves the text unchanged.
	/// </summary>
	public void UpdateStepUpConfirmButton(Dictionary<int, int> stepUpCoreData) {
		foreach (KeyValuePair<int, int> kvp in stepUpCoreData) {
			if (kvp.Value > 0) {
				SetStepUpConfirmButtonActive(true);

				if (informationPanel != null) {
					informationText = informationPanel.StepUpScene_Confirm_Button_Active;
					informationPanel.SetText(informationText);
				}

				return;
			} else {
				if (informationPanel != null) {
					informationText = informationPanel.StepUpScene_Core_Select;
					informationPanel.SetText(informationText);
				}
			}
		}

		SetStepUpConfirmButtonActive(false);
	}

	/// <summary>
	/// A cost above the owned capital is wrapped in a rich-text red tag, so needing 500 with 300
	/// owned shows a red 500. Equal amounts stay plain.
	/// </summary>
	public void UpdateNeedCpitalTitle(int capital) {
		if (capital > GlobalDatas.m_userdata.m_capital) {
			needCpitalText.text = string.Format("<color=red>{0}</color>", capital);
		} else {
			needCpitalText.text = capital.ToString();
		}
	}

	public void SetPlusAnimationActive(bool active) {
		plusAnimation.SetActive(active);
	}

	/// <summary>
	/// The reset-all button always follows the confirm button. Besides the color and the child
	/// named "Animation", Button.enabled is set so clicks are ignored while the buttons are gray.
	/// </summary>
	public void SetStepUpConfirmButtonActive(bool active) {
		if (active) {
			stepUpConfirmButton.image.color = Color.white;
			stepUpConfirmButton.transform.FindChild("Animation").gameObject.SetActive(true);

			allResetButton.image.color = Color.white;
			allResetButton.transform.FindChild("Animation").gameObject.SetActive(true);
		} else {
			stepUpConfirmButton.image.color = Color.gray;
			stepUpConfirmButton.transform.FindChild("Animation").gameObject.SetActive(false);

			allResetButton.image.color = Color.gray;
			allResetButton.transform.FindChild("Animation").gameObject.SetActive(false);
		}

		stepUpConfirmButton.enabled = active;
		allResetButton.enabled = active;
	}

	public void SetStepUpAllSetButtonActive(bool active) {
		if (active) {
			allSelectButton.image.color = Color.white;
			allSelectButton.transform.FindChild("Animation").gameObject.SetActive(true);
		} else {
			allSelectButton.image.color = Color.gray;
			allSelectButton.transform.FindChild("Animation").gameObject.SetActive(false);
		}

		allSelectButton.enabled = active;
	}

	/// <summary>
	/// Activating puts the empty-slot background texture back; deactivating leaves whatever texture
	/// is shown.
	/// </summary>
	public void SetSelectTargetImageActive(bool active) {
		targetImageButton.transform.FindChild("SelectTargetImage").gameObject.SetActive(active);
		SetPlusAnimationActive(active);

		if (active) {
			targetImageButton.texture = targetImageBg;
		}
	}

	public void SetSelectTargetImageData(string itemId, ListIconData_V3 data) {
		StepUpTargetImageButton_V3 button = targetImageButton.gameObject.GetComponent<StepUpTargetImageButton_V3>();
		button.itemID = itemId;
		button.iconData = data;
	}

	/// <summary>
	/// The core-select title is switched on whatever the value of active.
	/// </summary>
	public void SetCoreListAcitve(bool active) {
		StepUpCoreView_V3 coreView = stepUpCoreView.GetComponent<StepUpCoreView_V3>();
		coreView.SetCoreSelectTitleActive(true);
		coreView.SetGlaphActive(active);

		stepUpCoreView.transform.FindChild("CoreList").gameObject.SetActive(active);

		SetStepUpAllSetButtonActive(active);
	}

	private void SetCoreView(string itemId, StepUpSceneManager_V3.StepUpType type) {
		stepUpCoreView.SetActive(true);
		stepUpCoreView.GetComponent<StepUpCoreView_V3>().Init(itemId, type);

		SetStepUpAllSetButtonActive(true);
	}

	private void setBackButtonActive(bool active) {
	}

	/// <summary>
	/// Builds the path from TEXTURE_PATH, a folder and prefix chosen by type, and the id found in
	/// user save data for the item id. Any other type returns the Texture created on the first
	/// line.
	/// </summary>
	private Texture getCardTexture(string itemId, StepUpSceneManager_V3.StepUpType type) {
		Texture result = new Texture();
		if (type == StepUpSceneManager_V3.StepUpType.Unit) {
			string path = GameResourcesRoot.TEXTURE_PATH + "tip/unit/" + "mst_" + GlobalDatas_V3.m_userdata.searchItemIDAceUnitSaveData(itemId).id + ".png";
			result = IResTextureManager.getTexture(path);
		} else if (type == StepUpSceneManager_V3.StepUpType.Character) {
			string path = GameResourcesRoot.TEXTURE_PATH + "tip/chara/" + "ct_" + GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData(itemId).id + ".png";
			result = IResTextureManager.getTexture(path);
		}

		return result;
	}

	/// <summary>
	/// The selected image replaces the empty slot; Back and ResetScene switch the two back.
	/// </summary>
	private void setTargetImageButton(Texture tex) {
		selectedTargetImageButton.texture = tex;
		selectedTargetImageButton.gameObject.SetActive(true);
		targetImageButton.gameObject.SetActive(false);
	}

	/// <summary>
	/// Sends the stored last message to the information panel again; nothing happens while the
	/// panel is null.
	/// </summary>
	public void ResetInformation() {
		if (informationPanel != null) {
			informationPanel.SetText(informationText);
		}
	}
}
