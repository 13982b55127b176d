/*
 * Sends the quest information scene to the mode select scene on click.
 */
using UnityEngine;

public class PlayModeSelectButton_V3 : MonoBehaviour {

    [SerializeField]
    private QuestInformationSceneManager_V3 questInformationSceneManager;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnClick()
    {

        // During a tutorial, only the command select step is advanced to play mode select; any
        // other step is left as it is before the scene change.
        if (TutorialProcessController_V3.INSTANCE != null)
        {
            if (TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.COMMAND_SELECT)
            {
                TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.PLAY_MODE_SELECT;
            }
        }
        questInformationSceneManager.MoveSceneTo("ModeSelectScene_V3");
    }
}
