/*
 * On start, sets the battle title image from the selected series: series ID 1 uses the first
 * texture in TitleImageList, and any other ID uses the second.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class QuestStartHeader_V3 : MonoBehaviour
{
    [SerializeField]
    private RawImage battleTitleImage;
    [SerializeField]
    private List<Texture> TitleImageList = new List<Texture>();

    void Start()
    {
        Debug.Log(ScenarioData_V3.selectedSeriesID.ToString());
        battleTitleImage.texture = ScenarioData_V3.selectedSeriesID == 1 ? TitleImageList[0] : TitleImageList[1];
    }
}
