/*
 * Shows one core status as a before value and a pending after value. Init sets both from the base
 * status list, UpdateStatus adds deltas to the after value, and the after panel shows only while
 * the two values differ.
 */
using UnityEngine;
using UnityEngine.UI;

public class StepUpCoreViewStatus_V3 : MonoBehaviour
{
	[SerializeField] UnityEngine.UI.Text beforeText;
	[SerializeField] UnityEngine.UI.Text afterText;
	[SerializeField] GameObject afterPanel;

	public int beforeStatus{ get; private set;}
	public int afterStatus{ get; private set;}
	public void Init(int gaugeType, StepUpConfirmData_V3 data)
	{
		if(data.Type == 0)
		{
			beforeStatus = StepUpContent_V3.GetUnitBaseCoreStatusList(data.ConfirmItemId)[gaugeType];
		}
		else
		{
			beforeStatus = StepUpContent_V3.GetCharacterBaseCoreStatusList(data.ConfirmItemId)[gaugeType];
		}
		beforeText.text = beforeStatus.ToString();
		afterStatus = beforeStatus;
		afterText.text = afterStatus.ToString();

		afterPanel.SetActive(false);
	}

	public void UpdateStatus(int add)
	{
		afterStatus += add;

		// Deltas add up, so with a before value of 10, adding +3 and then -3 gives 13 and then 10,
		// which hides the panel again.
		if(afterStatus == beforeStatus )
		{
			afterPanel.SetActive(false);
		}
		else
		{
			afterPanel.SetActive(true);
			afterText.text = afterStatus.ToString();
		}
	}

	public void ResetStatus()
	{
		afterStatus = beforeStatus;
		afterPanel.SetActive(false);
	}

}
