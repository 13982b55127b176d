/*
 * Handles the list scene's home button. With no stored return target, it goes to the development
 * scene when GlobalDatas_V3.isDevToList is set, clearing that flag first, and otherwise goes home.
 * With a stored target it hands off to BackSceneToVer3.
 */
using UnityEngine;

public class ListSceneHomeButton_V3 : MonoBehaviour
{
    [SerializeField]
    private ListSceneManager_V3 listSceneManager;

    public void OnClick()
    {
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_Off_SE);
        if (HomeSceneTitleButton_V3.backScene == HomeSceneTitleButton_V3.GoBackToScene.NONE)
        {
            if (GlobalDatas_V3.isDevToList)
            {
                GlobalDatas_V3.isDevToList = false;
                this.listSceneManager.MoveSceneTo("DevelopmentScene_V3");
            }
            else
            {
                this.listSceneManager.MoveSceneTo("HomeScene_V3");
            }
        }
        else
        {
            HomeSceneTitleButton_V3.BackSceneToVer3();
        }
    }
}
