/*
 * Fills an arousal screen's status area. Each of the two setup methods loads a card texture whose
 * path is built from appliID, shows its own status panel while hiding the other, passes the IDs to
 * that panel's init, and sets the buttons to confirmation-visible, completion-hidden.
 * ActiveCompletion then swaps the two buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArousalStatusController_V3 : MonoBehaviour
{
	#region INSEPECTOR

	[SerializeField]
	GameObject m_UnitStatusPanel;
	[SerializeField]
	GameObject m_CharStatusPanel;
	[SerializeField]
	GameObject m_ConfirmationButton;
	[SerializeField]
	GameObject m_CompletionButton;
	[SerializeField]
	RawImage m_ArousalCardImage;
	[SerializeField]
	InformationPanel_V3 information;

	#endregion INSPECTOR

    public void SetAceUnitStatus(string itemID, string appliID = "")
    {
        string itemId = GlobalDatas_V3.m_userdata.searchItemIDAceUnitSaveData(itemID).id.ToString();
        string strCardPath = string.Empty;

        // For example, appliID "101" yields TEXTURE_PATH + "card/unit/msl_101.png".
        strCardPath = GameResourcesRoot.TEXTURE_PATH + "card/unit/msl_" + appliID + ".png";

        m_ArousalCardImage.texture = IResTextureManager.getTexture(strCardPath);

        m_UnitStatusPanel.SetActive(true);
        m_CharStatusPanel.SetActive(false);

        // The raw itemID argument is passed on, not the id string looked up above.
        m_UnitStatusPanel.GetComponent<ArousalAceUnitStatus_V3>().init(itemID, appliID);

        m_ConfirmationButton.SetActive(true);
        m_CompletionButton.SetActive(false);

    }
    public void SetAceCharStatus(string itemID, string appliID = "")
    {
        string itemId = GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData(itemID).id.ToString();
        string strCardPath = string.Empty;

        strCardPath = GameResourcesRoot.TEXTURE_PATH + "card/chara/cl_" + appliID + ".png";

        m_ArousalCardImage.texture = IResTextureManager.getTexture(strCardPath);


        m_UnitStatusPanel.SetActive(false);
        m_CharStatusPanel.SetActive(true);

        m_CharStatusPanel.GetComponent<ArousalAceCharacterStatus_V3>().init(itemID, appliID);

        // Resetting here means showing another card after completion brings the confirmation
        // button back.
        m_ConfirmationButton.SetActive(true);
        m_CompletionButton.SetActive(false);


    }
   

    /// <summary>
    /// Reverses the button pair set by either setup method.
    /// </summary>
    public void ActiveCompletion()
    {

        m_ConfirmationButton.SetActive(false);
        m_CompletionButton.SetActive(true);

    }

    public void UpdateInformation()
    {
        information.SetText(information.ArousalScene_Confirm);
    }

}
