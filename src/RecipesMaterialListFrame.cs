/*
 * One recipe row on the awakening material screen. Start looks up the target image button by name.
 * SetInfo stores the awakening data and lays out one icon per material in a horizontal row. Each
 * icon's texture folder is chosen from the numeric range of its ID. OnClickRecipe passes the
 * stored data to the target button, so it needs both Start and SetInfo to have run first.
 */
using PrilaLio;
using static PrilaLio.GameConnectProt;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 覚醒素材選択画面にあるレシピフレームスクリプト
/// 素材をリピートリスト化して表示する
/// </summary>
public class RecipesMaterialListFrame : MonoBehaviour
{
    /// <summary>
    /// Icon x is -160 + i * 70, so the third material (i = 2) sits at -20.
    /// </summary>
    private const float startIconPositionX = -160;
    private const float xInterval = 70;

    [SerializeField]
    ArousalTargetImageButton_V3 arousalTargetImageButton;

    private v3_arouse_data m_arouse_data;

    [SerializeField]
    GameObject iconPrefab;
    [SerializeField]
    GameObject iconParent;

    // Use this for initialization
    void Start ()
    {
        // The name lookup replaces any reference assigned in the inspector.
        arousalTargetImageButton = GameObject.Find("TargetImageButton").GetComponent<ArousalTargetImageButton_V3>();
    }

    // Update is called once per frame
    void Update () {
        
    }

    public void SetInfo(v3_arouse_data in_data)
    {
        m_arouse_data = in_data;

        // Each call creates a new set of icons under iconParent; icons from earlier calls are not
        // removed here.
        InnerSet();
    }

    public void OnClickRecipe()
    {
        arousalTargetImageButton.OnClickMaterialListButton(m_arouse_data);
    }

    private void InnerSet()
    {
        string iconPath = string.Empty;

        // material_array_num sets the count, and the ID array must hold at least that many
        // entries.
        for (int i = 0; i < m_arouse_data.material_array_num; i++)
        {
            var obj = Instantiate(iconPrefab);
            obj.SetActive(true);
            obj.transform.SetParent(iconParent.transform);
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = new Vector3(startIconPositionX + (i * xInterval), 0, 0);

            string appliID = m_arouse_data.material_appli_item_id_array[i];
            RawImage rImage = obj.GetComponent<RawImage>();

            // Groups 1 to 4 load from the item folder, 5 from the character folder and 6 from the
            // unit folder; group 0 keeps the prefab's texture.
            switch (GroupCheck(appliID))
            {
                case 1:
                    iconPath = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + appliID + ".png";
                    rImage.texture = IResTextureManager.getTexture(iconPath);
                    break;

                case 2:
                    iconPath = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + appliID + ".png";
                    rImage.texture = IResTextureManager.getTexture(iconPath);
                    break;

                case 3:
                    iconPath = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + appliID + ".png";
                    rImage.texture = IResTextureManager.getTexture(iconPath);
                    break;

                case 4:
                    iconPath = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + appliID + ".png";
                    rImage.texture = IResTextureManager.getTexture(iconPath);
                    break;

                case 5:
                    iconPath = GameResourcesRoot.TEXTURE_PATH + "tip/chara/ct_" + appliID + ".png";
                    rImage.texture = IResTextureManager.getTexture(iconPath);
                    break;

                case 6:
                    iconPath = GameResourcesRoot.TEXTURE_PATH + "tip/unit/mst_" + appliID + ".png";
                    rImage.texture = IResTextureManager.getTexture(iconPath);
                    break;

                default: break;
            }
        }
    }

    /// <summary>
    /// Thresholds are tested from highest to lowest, so 8500000000 gives 2, 35000000 gives 6 and
    /// 12345 gives 0.
    /// </summary>
    private int GroupCheck(string appliID)
    {
        // long.Parse throws on an empty or non-numeric ID.
        long id = long.Parse(appliID);

        //素材グループ1アイテム(9000000000～9999999999)
        if (id >= 9000000000)
        { return 1; }

        //素材グループ2アイテム(8000000000～8999999999)
        else if (id >= 8000000000)
        { return 2; }

        //素材グループ3アイテム(7000000000～7999999999)
        else if (id >= 7000000000)
        { return 3; }

        //素材グループ4アイテム(6000000000～6999999999)
        else if (id >= 6000000000)
        { return 4; }

        //素材グループ5フォーススキル(40000000～49999999)
        else if (id >= 40000000)
        { return 5; }

        //素材グループ6ユニット(30000000～39999999)
        else if (id >= 30000000)
        { return 6; }

        else
        { return 0; }
    }
}
