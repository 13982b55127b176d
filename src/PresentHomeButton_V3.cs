/*
 * Plays the confirm sound, then leaves through MoveSceneTo, which may first warn about expiring
 * presents.
 */
using UnityEngine;

public class PresentHomeButton_V3 : MonoBehaviour
{
    [SerializeField]
    PresentBoxSceneManager_V3 presentBoxManager;

    public void OnClick()
    {
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);

        presentBoxManager.MoveSceneTo("HomeScene_V3");
    }
}
