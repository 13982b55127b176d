/*
 * On click, plays the message-off sound effect, then has the scene manager load HomeScene_V3.
 */
using UnityEngine;

public class UserInfoHomeButton_V3 : MonoBehaviour
{
    [SerializeField]
    UserInfoSceneManager_V3 userInfoSceneManager;

    public void OnClick()
    {
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_Off_SE);

        userInfoSceneManager.MoveSceneTo("HomeScene_V3");
    }

}
