/*
 * Slides the quest information popup in from local x 800 and back out again, then hides its parent
 * panel and destroys the popup when the exit move ends.
 */
using UnityEngine;

public class QuestInformationPopup_V3 : MonoBehaviour
{
    private float AppearPosX;
    private float disappearPosX = 800f;

    private GameObject popupBG;
    [SerializeField]
    private GameObject singleCompletedObj;

    [SerializeField]
    private float speed = 0.5f;

    public void Init()
    {
        transform.localScale = new Vector3(1, 1, 1);
        transform.localPosition = new Vector3(disappearPosX, 0, 0);
        // A scenarioFreeFlag of 2 shows the single-play completed marker.
        if (ScenarioData_V3.selectedSaveData.scenarioFreeFlag == 2)//自由になっていた場合
        {
            singleCompletedObj.SetActive(true);
        }
        popupBG = transform.FindChild("PopupBG").gameObject;
    }

    /// <summary>
    /// ポップアップを出す
    /// </summary>
    public void AppearPopup()
    {
        transform.parent.gameObject.SetActive(true);
        // AppearPosX keeps its default of 0, so the popup comes to rest at local x 0.
        iTween.MoveTo(gameObject, iTween.Hash("x", AppearPosX, "time", speed, "isLocal", true));
    }

    /// <summary>
    /// ポップアップを閉じる
    /// </summary>
    public void DisappearPopup()
    {
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_Off_SE);
        // iTween calls onMoveComplete on this object when the move ends; that hides the parent
        // panel and destroys the popup, so a closed popup cannot be reopened.
        iTween.MoveTo(gameObject, iTween.Hash("x", disappearPosX, "time", speed, "isLocal", true, "onComplete", "onMoveComplete"));
    }

    private void onMoveComplete()
    {
        transform.parent.gameObject.SetActive(false);
        Destroy(gameObject);
    }
}
