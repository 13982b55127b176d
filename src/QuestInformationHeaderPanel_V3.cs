/*
 * Drives the quest information header: it picks the series title image at start and handles the
 * back and home buttons, which close the mode-select popup or move to another scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class QuestInformationHeaderPanel_V3 : MonoBehaviour
{
    [SerializeField]
    private QuestInformationSceneManager_V3 questInformationSceneManager;
    [SerializeField]
    private RawImage battleTitleImage;
    [SerializeField]
    private GameObject popupPanel;//クエストの説明に自動でフォーカスを合わせる時に邪魔なのでMoveSceneToの時にActiveチェックする

    [SerializeField]
    private List<Texture> TitleImageList = new List<Texture>();

    // Use this for initialization
    void Start()
    {
        Debug.Log(ScenarioData_V3.selectedSeriesID.ToString());
        // Series 1 uses the first texture and every other series the second, so the list needs at
        // least two entries.
        battleTitleImage.texture = (ScenarioData_V3.selectedSeriesID == 1) ? TitleImageList[0] : TitleImageList[1] ;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void BackButtonOnClick()
    {
        // While the popup panel is open, back only closes the mode-select popup and stays on this
        // scene.
        if (popupPanel.activeSelf) popupPanel.transform.FindChild("PopupModeSelect").GetComponent<ModeSelectPopup_V3>().Disappear();
        else questInformationSceneManager.MoveSceneTo("AreaSelectScene_V3");
    }

    public void HomeButtonOnClick()
    {
        popupPanel.transform.FindChild("PopupModeSelect").GetComponent<ModeSelectPopup_V3>().Disappear();
        questInformationSceneManager.MoveSceneTo("HomeScene_V3");
    }
}
