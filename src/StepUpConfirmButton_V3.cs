/*
 * Handles the confirm press: plays the confirm sound if a sound manager exists, takes the pending
 * confirm data from the core view and logs its fields, then opens the popup panel and spawns a
 * status popup inside it. The popup gets the data before it is parented, and its appear animation
 * starts last.
 */
using UnityEngine;
using System.Collections.Generic;

public class StepUpConfirmButton_V3 : MonoBehaviour
{
	[SerializeField] GameObject StepUpStatusPopupObj;
	[SerializeField] Transform stepUpConfirmPopupPanel;
	[SerializeField] StepUpCoreView_V3 stepUpCoreView;

	public void OnClick()
	{
		if (SingletonMonoBehaviour<SoundManager_V3>.Instance != null)
		{
			SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE); 
		}
 
		//ログ
		string debugText = string.Empty;
		StepUpConfirmData_V3 stepUpConfirmData = stepUpCoreView.GetConfirmData();
		debugText += "Type : " + stepUpConfirmData.Type + "\n";
		debugText += "ConfirmItemID : " + stepUpConfirmData.ConfirmItemId + "\n";
		debugText += "ConfirmNeedCpital : " + stepUpConfirmData.ConfirmNeedCpital + "\n";
		debugText += "StepUpCoreData : \n";
		foreach (KeyValuePair<int, int> data in stepUpConfirmData.StepUpCoreData)
		{
			debugText += "Type:" + data.Key + " Numer" + data.Value + "\n";
		}
		Debug.Log(debugText);

		//開く
		stepUpConfirmPopupPanel.gameObject.SetActive(true);
		//ポップアップ生成
		var open = GameObject.Instantiate<GameObject>(StepUpStatusPopupObj);
		open.GetComponent<StepUpStatusPopup_V3>().Init(stepUpConfirmData);
		open.transform.SetParent(stepUpConfirmPopupPanel);
		// SetParent keeps world placement by default, which can change the local scale, so the
		// scale is set back to one after parenting.
		open.transform.localScale = new Vector3(1,1,1);
		//演出
		open.GetComponent<StepUpStatusPopup_V3>().Appear();
	}

}
