/*
 * Decides, for the group currently shown, whether the submit button and the force-reset button are
 * usable and which message the information panel shows. activeCheck and errorCheck are public
 * arrays with one slot for each of three groups. SubmitButtonCheck(offset) acts only when offset
 * equals the panel's groupNumber. UpdateSubmitButton then picks the message, and MaskCheck counts
 * the groups that are not OK. MaskCheck keeps forceOffset, the group that may be forced, and from
 * it sets the reset button and gray mask.
 */
using UnityEngine;
using UnityEngine.UI;

public class EditSubmitButtonActiveCheck_V3 : MonoBehaviour
{
	[SerializeField]
	private Button forceResetButton;

	[SerializeField]
	private SnapPanelController_V3 snapPanel;

	[SerializeField]
	private InformationPanel_V3 informationPanel;

	[SerializeField]
	private Button m_button;

	[SerializeField]
	private GameObject m_grayImage;

	[SerializeField]
	private GameObject m_grayMask;

	public bool[] activeCheck = new bool[3];
	public byte[] errorCheck = new byte[3];

	[SerializeField]
	private int forceOffset = -1;

	//---------------------------------------------------
	public void SubmitButtonCheck(int offset)
	{
		//描画するグループだった場合
		if (snapPanel.groupNumber == offset)
		{
			m_button.enabled = activeCheck[offset];
			m_grayImage.SetActive(!activeCheck[offset]);

			UpdateSubmitButton(offset);
		}
	}

	//---------------------------------------------------
	public void SubmitButtonCheck()
	{
		// Skips the button and gray-image update and only refreshes the text and mask for the
		// shown group.
		UpdateSubmitButton(snapPanel.groupNumber);
	}

	//---------------------------------------------------
	void UpdateSubmitButton(int offset)
	{
		//OK
		if (activeCheck[offset])
		{
			informationPanel.SetText(informationPanel.EditScene_Text_ForceOK);
		}
		//強制行動要員がいなくNG
		else if (errorCheck[offset] == 3 && !activeCheck[offset])
		{
			// Reached only when the group is not OK, so this branch depends on errorCheck being 3.
			informationPanel.SetText(informationPanel.EditScene_Text_ForceError3);
		}
		//NG
		else
		{
			informationPanel.SetText(informationPanel.EditScene_Text_ForceNG);
		}

		MaskCheck(offset);
	}

	//---------------------------------------------------
	void MaskCheck(int offset)
	{
		byte checkNum = 0;
		bool isActive = false;
		byte m_error = errorCheck[offset];
		// Counts NG groups across all three slots, not just offset; activeCheck {true,false,false}
		// gives checkNum 2.
		for (int i = 0; i < activeCheck.Length; i++)
		{
			if (!activeCheck[i])
			{
				checkNum++;
			}
		}
		isActive = activeCheck[offset];
		//すべてOKの場合は
		//フォースオフセットをリセット
		if (checkNum < 2)
		{
			// With at most one NG group the forced marker is cleared.
			forceOffset = -1;
		}

		//今表示しているグループが強制できる状態なら（他２つグループが残り２まで減った状態）
		//判定を制限してしまわないために
		//オーバーライドしてしまう
		if (isActive && checkNum == 2)
		{
			// Example: offset 0 OK and groups 1 and 2 NG makes group 0 the forced group and locks
			// its reset button.
			forceOffset = offset;
			forceResetButton.enabled = false;
		}
		else
		{
			//強制の為解除不可
			if (forceOffset != offset && (m_error == 6 || m_error == 9))
			{
				// For a group other than the forced one, errorCheck values 6 or 9 keep the reset
				// button disabled.
				forceResetButton.enabled = false;
			}
			//強制解除可能
			else if (forceOffset != offset)
			{
				forceResetButton.enabled = true;
			}
			else if (forceOffset == offset)
			{
				forceResetButton.enabled = false;
			}
		}
		// The gray mask is shown exactly when the reset button is disabled.
		m_grayMask.SetActive(!forceResetButton.enabled);
	}
}
