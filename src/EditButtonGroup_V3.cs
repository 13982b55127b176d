/*
 * Shows one of three tactic images and keeps tacticsNum and orderNumber in step, where orderNumber
 * is tacticsNum minus one as a string. ChangeButton steps to the next tactic and reports the order
 * to the parent's EditMemberController_V3; OrderButton sets a tactic from an order string without
 * reporting it.
 */
using UnityEngine;
using UnityEngine.UI;



public class EditButtonGroup_V3 : MonoBehaviour {


	public int tacticsNum = 1;
	public string orderNumber = "0";
	public GameObject tacticsImage1;
	public GameObject tacticsImage2;
	public GameObject tacticsImage3;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	//戦術ボタン切り替え
	public void ChangeButton(int num = 0){

		// Outside auto setting, choosing a tactic during the tutorial's tactic step advances it to
		// the auto organization step.
		if(!EditSceneManager_V3.IsAutoSettingNow)
		{
			TutorialProcessController_V3 tutorial = TutorialProcessController_V3.INSTANCE; 
			if(tutorial != null && tutorial.progress == TutorialProcessController_V3.TutorialProgress.EDIT_TEAM_SELECT_TACTICS)
			{
				tutorial.progress = TutorialProcessController_V3.TutorialProgress.EDIT_AUTO_ORGANIZATION; 
			}
		}

		// Zero means step from the current tactic: 1 goes to 2, 2 to 3 and 3 back to 1; e.g.
		// tacticsNum 3 shows the first image and sets orderNumber "0".
		if(num == 0){
			num = tacticsNum;
		}
		switch (num){
		case 3:
			tacticsImage1.SetActive(true);
			tacticsImage2.SetActive(false);
			tacticsImage3.SetActive(false); 
			tacticsNum = 1;
			orderNumber = "0";
			break;
		case 1:
			tacticsImage2.SetActive(true);
			tacticsImage1.SetActive(false);
			tacticsImage3.SetActive(false); 
			tacticsNum = 2;
			orderNumber ="1";
			break;
		case 2:
			tacticsImage3.SetActive(true);
			tacticsImage2.SetActive(false);
			tacticsImage1.SetActive(false); 
			tacticsNum = 3;
			orderNumber = "2";
			break;
		default:
			break;
		}

		// Whenever the tactic changes, including the wrap back to the first one, the parent is sent
		// the order number.
		if(num >= 1 && num <= 3){
			this.transform.parent.GetComponent<EditMemberController_V3>().SetOderNum(orderNumber);
		}
	}

	//左右ボタンで戦術を切り替えた場合 
	public void OrderButton(string order = "0")
	{
		switch (order){
		case "0":
			tacticsImage1.SetActive(true);
			tacticsImage2.SetActive(false);
			tacticsImage3.SetActive(false); 
			tacticsNum = 1;
			orderNumber = "0";
			break;
		case "1":
			tacticsImage2.SetActive(true);
			tacticsImage1.SetActive(false);
			tacticsImage3.SetActive(false); 
			tacticsNum = 2;
			orderNumber ="1";
			break;
		case "2":
			tacticsImage3.SetActive(true);
			tacticsImage2.SetActive(false);
			tacticsImage1.SetActive(false); 
			tacticsNum = 3;
			orderNumber = "2";
			break;
		default:
			break;
		}
	}
}
