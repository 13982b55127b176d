/*
 * Drives the three-group edit panel: switching the visible group, sliding the panel sideways, and
 * refreshing the cost and total attack/defense texts. The move and group methods only invoke the
 * chosen Button's onClick. OnClickChangeGroup animates the slide with iTween and raises a lock
 * panel, which stays up until the tween's oncomplete calls HideLockPanel. It also asks the
 * submit-button checker to re-evaluate. OnClickSkipGroup jumps straight to the position and clears
 * the lock at once. groupNumber is the shared index of the shown group, read by
 * EditSubmitButtonActiveCheck_V3.
 */
using UnityEngine;
using UnityEngine.UI;

public class SnapPanelController_V3 : MonoBehaviour {
	[SerializeField]
	private GameObject snepLockPanel;
	[SerializeField]
	private EditAnimationView_V3 editAnimationView;
	[SerializeField]
	private EditSubmitButtonActiveCheck_V3 editSubmitButton;

	public int groupNumber = 0;

	private EditSceneManager_V3 editManager;

	[SerializeField]
	private Text[] TotalAttackText;
	[SerializeField]
	private Text[] TotalDefenseText;

	[SerializeField]
	float disappearSpeed = 0.2f;

	[SerializeField]
	float appearSpeed = 0.5f;

	[SerializeField]
	float DisappearPosX = 800f;

	[SerializeField]
	private Button[] groupButtons = new Button[3];
	[SerializeField]
	private Button[] groupSkipButtons = new Button[3];

	[SerializeField]
	private Image[] groupImage = new Image[3];

	public string[] cost = new string[2];

	#region 初期化
	void Start()
	{
		// Needs a scene object named exactly EditSceneManager_V3 when Start runs.
		editManager = GameObject.Find("EditSceneManager_V3").GetComponent<EditSceneManager_V3>();
	}
	#endregion

	#region ButtonOnClickAction
	public void OnClickLeftMoveButton()
	{
		// Indices stay in 0..2, so moving left from group 0 or right from group 2 does nothing.
		if (groupNumber > 0)
		{
			groupButtons[groupNumber - 1].onClick.Invoke();
		}
	}

	public void OnClickRightMoveButton()
	{
		if (groupNumber < 2)
		{
			groupButtons[groupNumber + 1].onClick.Invoke();
		}
	}

	public void OnClickGroupButton(int GroupNum)
	{
		if (GroupNum >= 0 && GroupNum <= 2)
		{
			groupButtons[GroupNum].onClick.Invoke();
		}
	}
	
	public void OnClickSkipButton(int GroupNum)
	{
		if (GroupNum >= 0 && GroupNum <= 2)
		{
			groupSkipButtons[GroupNum].onClick.Invoke();
		}
	}
	
	#endregion

	#region ボタン動作
	public void OnClickChangeGroup(int groupNum)
	{
		if( TutorialProcessController_V3.INSTANCE != null )
		{
			if( TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.GROUP_EDIT_SELECT )
			{
				TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.EDIT_ACE_SELECT_UNIT;
			}
		}
		
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE( SingletonMonoBehaviour<SoundManager_V3>.Instance.System_SE );
		
		// Re-selecting the current group still plays the sound and advances the tutorial, but
		// returns before any movement.
		if (groupNum == groupNumber)
		{
			//なにもしない
			return;
		}
		groupNumber = groupNum;

		//ロックパネルを最上位に表示しボタン操作などを無効にする
		snepLockPanel.SetActive(true);

		//見ているグループもしくは処理中グループが変わったらリセットをかける
		if (editAnimationView != null)
		{
			editAnimationView.AnimetionAllClear();
		}

		//表示しているグループの表示を戻す
		switch (groupNum)
		{
			case 0:
				groupImage[0].color = Color.white;
				groupImage[1].color = Color.gray;
				groupImage[2].color = Color.gray;
				// Group 0 goes to +DisappearPosX (800 by default), group 1 to 0 and group 2 to
				// -800.
				StartMove(DisappearPosX);
				break;
			case 1:
				groupImage[0].color = Color.gray;
				groupImage[1].color = Color.white;
				groupImage[2].color = Color.gray;
				StartMove(0);
				break;
			case 2:
				groupImage[0].color = Color.gray;
				groupImage[1].color = Color.gray;
				groupImage[2].color = Color.white;
				StartMove(-DisappearPosX);
				break;
		}
		// Only the animated path refreshes cost and totals; the skip path leaves them as they
		// were.
		SetCurrentCostInfo(groupNum);
	}

	public void OnClickSkipGroup(int groupNum)
	{
		if (TutorialProcessController_V3.INSTANCE != null)
		{
			if (TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.GROUP_EDIT_SELECT)
			{
				TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.EDIT_ACE_SELECT_UNIT;
			}
		}

		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE( SingletonMonoBehaviour<SoundManager_V3>.Instance.System_SE );
		
		if (groupNum == groupNumber)
		{
			//なにもしない
			return;
		}
		groupNumber = groupNum;

		//ロックパネルを最上位に表示しボタン操作などを無効にする
		snepLockPanel.SetActive(true);

		//見ているグループもしくは処理中グループが変わったらリセットをかける
		if (editAnimationView != null)
		{
			editAnimationView.AnimetionAllClear();
		}

		switch (groupNum)
		{
			case 0:
				groupImage[0].color = Color.white;
				groupImage[1].color = Color.gray;
				groupImage[2].color = Color.gray;
				SkipMove(DisappearPosX);
				break;
			case 1:
				groupImage[0].color = Color.gray;
				groupImage[1].color = Color.white;
				groupImage[2].color = Color.gray;
				SkipMove(0);
				break;
			case 2:
				groupImage[0].color = Color.gray;
				groupImage[1].color = Color.gray;
				groupImage[2].color = Color.white;
				SkipMove(-DisappearPosX);
				break;
		}
	}
	
	#endregion
	
	private void StartMove(float target)
	{
		// iTween calls "HideLockPanel" by name on this gameObject when the move ends, so renaming
		// that method breaks unlocking.
		iTween.MoveTo(gameObject, iTween.Hash("x", target, "isLocal", true,
											  "time", appearSpeed, "oncomplete", "HideLockPanel"));

		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE( SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_On_SE );
		
		if (editSubmitButton != null)
		{
			// Runs as the tween starts; groupNumber is already updated, so the checker's group
			// match succeeds.
			editSubmitButton.SubmitButtonCheck(groupNumber);
		}
	}
	
	private void SkipMove(float target)
	{
		// Sets the position directly with y and z forced to 0, so no completion callback or submit
		// check happens.
		gameObject.GetComponent<RectTransform>().localPosition = new Vector3(target, 0, 0);
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE( SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_On_SE );
		snepLockPanel.SetActive(false);
	}

	/// <summary>
	/// ロックパネルを最背面へ
	/// </summary>
	void HideLockPanel()
	{
		snepLockPanel.SetActive(false);
		if (editAnimationView != null)
		{
			editAnimationView.AnimetionActiveReapply();
		}
	}

	/// <summary>
	/// Costの数字をつけるアレ
	/// </summary>
	/// <param name="currentForceNum">現在グループ番号</param>
	public void SetCurrentCostInfo(int currentForceNum = 0)
	{
		string costString = string.Empty;
		// The label text reads "current/max"; "12/30" gives cost {"12","30"}. A group number
		// outside 0..2 leaves the previous cost array in place.
		switch (currentForceNum) {
		case 0:
			costString = transform.FindChild ("GroupAPanel/TeamPanel/Boarding/CostNumerical/Numerical").GetComponent<Text> ().text;
			cost = costString.Split ('/');
			break;
		case 1:
			costString = transform.FindChild ("GroupBPanel/TeamPanel/Boarding/CostNumerical/Numerical").GetComponent<Text> ().text;
			cost = costString.Split ('/');
			break;
		case 2:
			costString = transform.FindChild ("GroupCPanel/TeamPanel/Boarding/CostNumerical/Numerical").GetComponent<Text> ().text;
			cost = costString.Split ('/');
			break;
		}
		if (editManager != null)
		{
			// Requires a '/' with integers on both sides; otherwise the index or int.Parse throws.
			editManager.currentCost = int.Parse (cost [0]);
			editManager.currentMaxCost = int.Parse (cost [1]);
		
			//力と防御に合計値の文字列を編集の度に変更
			for (int i = 0; i < 3; i++)
			{
				int totalDecPower = 0;
				//クエスト情報画面から来た場合のみ減少値を反映する
				if (Application.loadedLevelName == "QuestInformationScene_V3")
				{
					totalDecPower = GlobalDatas_V3.m_userdata.forceTotalDecPower ( i, ScenarioData_V3.selectedInfo.location );
				}
				if (totalDecPower != 0)
				{
					TotalAttackText[i].text = GlobalDatas_V3.m_userdata.froreTotalPower ( i ) + string.Format ( "<color=red>(-{0})</color>", totalDecPower );
				}
				else
				{
					TotalAttackText[i].text = GlobalDatas_V3.m_userdata.froreTotalPower ( i ).ToString ();
				}
			
				int totalDecDefense = 0;
				//クエスト情報画面から来た場合のみ減少値を反映する
				if (Application.loadedLevelName == "QuestInformationScene_V3")
				{
					totalDecDefense = GlobalDatas_V3.m_userdata.forceTotalDecDefense ( i, ScenarioData_V3.selectedInfo.location );
				}
				if (totalDecDefense != 0)
				{
					TotalDefenseText[i].text = GlobalDatas_V3.m_userdata.froreTotalDefence ( i ) + string.Format ( "<color=red>(-{0})</color>", totalDecDefense);
				}
				else
				{
					TotalDefenseText[i].text = GlobalDatas_V3.m_userdata.froreTotalDefence ( i ).ToString ();
				}
			}
		}
	}
}
