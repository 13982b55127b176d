/*
 * Loads the boss picture for the selected scenario's button type into the attached RawImage on
 * Start.
 */
using UnityEngine;
using System;

public class QuestInfoBossImage_V3 : MonoBehaviour {


	// Use this for initialization
	void Start ()
	{
        SetBossImage(ScenarioData_V3.selectedInfo.button_type);
	}

    public void SetBossImage(short button_type)
    {
        //外部依存
        //表示するボスの取得
        string num_path = String.Format("{0:D4}", button_type);
        //png読み込み
        string file_path = GameResourcesRoot.V3_PATH + "area/boss/boss_image_" + num_path + ".png";

        // The button type is zero-padded to four digits, so type 12 loads boss_image_0012.png from
        // the area/boss folder.
        Texture tex = IResTextureManager.getTexture(file_path);
        // A missing texture leaves the RawImage unchanged.
        if (tex != null)
        {
            this.GetComponent<UnityEngine.UI.RawImage>().enabled = true;
            this.GetComponent<UnityEngine.UI.RawImage>().texture = tex;
        }
    }
}
