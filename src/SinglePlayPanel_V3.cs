/*
 * Single play button panel. Selecting it plays the confirm sound, advances a tutorial that is at
 * map select, and loads the quest start scene through the connection canvas. A TouchBlockMask
 * child marks the mode as disabled.
 */
using UnityEngine;

public class SinglePlayPanel_V3 : MonoBehaviour {
	[SerializeField] private GameObject mask;


	// Use this for initialization
	void Start () {
		mask = transform.FindChild("TouchBlockMask").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void SelectButton()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);

		if(TutorialProcessController_V3.INSTANCE != null){
            if(TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.MAP_SELECT){
				// At tutorial process 800 or higher, group edit is skipped and the tutorial goes
				// straight to command select.
				if(GlobalDatas_V3.m_userdata.m_tutorialProcess >= 800){
					TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.COMMAND_SELECT;
				}else{
                	TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.GROUP_EDIT_SELECT;
				}
            }
		}

		ConnectCanvas_V3 ccv3 = SingletonMonoBehaviour<ConnectCanvas_V3>.Instance;
		ccv3.StartConnection( () => { Application.LoadLevel("QuestStartScene_V3"); } );
	}

	public void SetModeDisable()
	{
		if(mask != null)
		{
			mask.SetActive(true);
		}
	}

	public bool isModeDisable()
	{
		return mask.activeSelf;
	}
}
