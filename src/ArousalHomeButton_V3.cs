/*
 * Back button handler that plays the message-close sound and tells the target image button to step
 * back its sequence.
 */
using UnityEngine;

public class ArousalHomeButton_V3 : MonoBehaviour {

    [SerializeField]
    private ArousalSceneManager_V3 arousalManager = null;
    [SerializeField]
    private ArousalTargetImageButton_V3 targetButton;

    public void OnClick()
    {
        SoundManager_V3.Instance.PlaySE(SoundManager_V3.Instance.System_Message_Off_SE);
        targetButton.StepBackSeaquence();
        return;
    }
}
