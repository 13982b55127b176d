/*
 * Builds and shows the quest information popup with its single-play first-clear rewards and its
 * multiplay rewards. OnClick activates the panel and creates the popup. For each reward it
 * instantiates an icon prefab, sets the count text and texture, and initialises its
 * QuestInfomationRewardView_V3 with the drop type and ID so that tapping opens a status popup. The
 * reward ID decides the rest: SetDropType maps numeric ID ranges to a DROPTYPE, and
 * SearchDropsByID turns that type into a texture path, going through CheckTickets and
 * createSpecialThumbnailPath for tickets.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestInformationButton_V3 : MonoBehaviour
{
    [SerializeField]
    private GameObject questInformationPopup;
    [SerializeField]
    private GameObject questInformationIconPrefab;
    [SerializeField]
    private Transform questInformationPanel;

    public void OnClick()
    {
        questInformationPanel.gameObject.SetActive(true);
        GameObject popUp = Instantiate(questInformationPopup);
        popUp.name = "QuestInformationPopup";
        popUp.transform.SetParent(questInformationPanel);
        // Init must run before AppearPopup: it places the popup off screen at x 800 and finds
        // PopupBG, and AppearPopup then slides it in.
        popUp.GetComponent<QuestInformationPopup_V3>().Init();
        popUp.GetComponent<QuestInformationPopup_V3>().AppearPopup();

        string str = "ScenarioData_V3.selectedInfo.first_clear_reward_num : " + ScenarioData_V3.selectedInfo.first_clear_reward_num + "\n";

        GameObject popUpBgObj = popUp.transform.FindChild("PopupBG").gameObject;
        // Needs a QuestInformationSceneManager object in the scene; it is passed to every reward
        // icon.
        QuestInformationSceneManager_V3 questInformationSceneManager = GameObject.Find("QuestInformationSceneManager").GetComponent<QuestInformationSceneManager_V3>();

        //シングルの報酬

        for(int i = 0; i < ScenarioData_V3.selectedInfo.first_clear_reward_num; i++)
        {
            // first_clear_reward_num bounds the loop, so both reward arrays must hold at least
            // that many entries.
            str += ScenarioData_V3.selectedInfo.first_clear_reward_array[i] + "×" + ScenarioData_V3.selectedInfo.first_clear_reward_item_num_array[i] + "\n";

            Transform singleRewardView = popUp.transform.FindChild("SinglePlayView/RewardView");
            GameObject singleRewardViewObj = Instantiate(questInformationIconPrefab) as GameObject;
            singleRewardViewObj.transform.SetParent(singleRewardView);
            singleRewardViewObj.transform.localScale = Vector3.one;
            singleRewardViewObj.transform.FindChild("Count").GetComponent<Text>().text = "×" + ScenarioData_V3.selectedInfo.first_clear_reward_item_num_array[i].ToString();
            string dropTypePath = SearchDropsByID(ScenarioData_V3.selectedInfo.first_clear_reward_array[i]);
            Texture iconTexture = IResTextureManager.getTexture( dropTypePath );
            GameObject IconObj = singleRewardViewObj.transform.Find("Icon").gameObject;
            IconObj.GetComponent<RawImage>().texture = iconTexture;
            Debug.Log("シングル報酬" + i + ":" + ScenarioData_V3.selectedInfo.first_clear_reward_array[i]);
            // Warship textures are shown at native size, scaled to 0.4, with the count label moved
            // to (37, -12); other types keep the prefab layout.
            if(SetDropType(ScenarioData_V3.selectedInfo.first_clear_reward_array[i]) == QuestInformationButton_V3.DROPTYPE.WARSHIP)
            {
                IconObj.GetComponent<RawImage>().SetNativeSize();
                IconObj.transform.localScale = new Vector3(0.4f, 0.4f, 1);
                IconObj.transform.parent.FindChild("Count").localPosition = new Vector3(37, -12, 0);
            }
            string iconID = ScenarioData_V3.selectedInfo.first_clear_reward_array[i].ToString();
            // The ID is passed as a string; SetDropType parses it here, and the reward view parses
            // it again when tapped.
            IconObj.GetComponent<QuestInfomationRewardView_V3>().init(questInformationSceneManager, popUpBgObj, SetDropType(iconID), iconID);
        }

        //マルチのほうの報酬
        Transform multiRewardView = popUp.transform.FindChild("MultiPlayView/RewardView");
        // Multiplay rewards come from BattleData_V3's scenario_command_data, one icon per entry,
        // with the count taken from each entry's num.
        for(int i = 0; i < BattleData_V3.Instance.scenario_command_data.Length; i++)
        {
            str += BattleData_V3.Instance.scenario_command_data[i].appli_item_id + "×1\n";
            GameObject multiRewardViewObj = Instantiate(questInformationIconPrefab) as GameObject;
            multiRewardViewObj.transform.SetParent(multiRewardView);
            multiRewardViewObj.transform.localScale = Vector3.one;
            multiRewardViewObj.transform.FindChild("Count").GetComponent<Text>().text = "×" + BattleData_V3.Instance.scenario_command_data[i].num;

            string dropTypePath = SearchDropsByID(BattleData_V3.Instance.scenario_command_data[i].appli_item_id);
            Texture iconTexture = IResTextureManager.getTexture( dropTypePath );
            GameObject IconObj = multiRewardViewObj.transform.Find("Icon").gameObject;
            IconObj.GetComponent<RawImage>().texture = iconTexture;
            if(SetDropType(BattleData_V3.Instance.scenario_command_data[i].appli_item_id) == QuestInformationButton_V3.DROPTYPE.WARSHIP)
            {
                IconObj.GetComponent<RawImage>().SetNativeSize();
                IconObj.transform.localScale = new Vector3(0.4f, 0.4f, 1);
                IconObj.transform.parent.FindChild("Count").localPosition = new Vector3(37, -12, 0);
            }
            string iconID = BattleData_V3.Instance.scenario_command_data[i].appli_item_id;
            IconObj.GetComponent<QuestInfomationRewardView_V3>().init(questInformationSceneManager, popUpBgObj, SetDropType(iconID), iconID );
        }
    }

    /// <summary>
    /// Builds the icon path from the drop type; for example, an ID in the WARSHIP range gives
    /// TEXTURE_PATH + tip/ship/wst_&lt;id&gt;.png. Tickets use a shared special image, and a ticket
    /// ID outside CheckTickets' bands gives an empty path.
    /// </summary>
    private string SearchDropsByID(string in_id)
    {
        QuestInformationButton_V3.DROPTYPE type = SetDropType(in_id);
        Debug.Log("DropType:" + type + " id:" + in_id);
        string str = string.Empty;
        switch (type)
        {
            case QuestInformationButton_V3.DROPTYPE.VER2MS:
                str = GameResourcesRoot.TEXTURE_PATH + "tip/unit/mst_" + in_id  + ".png";
                break;
            case QuestInformationButton_V3.DROPTYPE.VER2OP:
                str = GameResourcesRoot.TEXTURE_PATH + "tip/op/op_" + in_id  + ".png";
                break;
            case QuestInformationButton_V3.DROPTYPE.WARSHIP:
                str = GameResourcesRoot.TEXTURE_PATH + "tip/ship/wst_" + in_id  + ".png";
                break;
            case QuestInformationButton_V3.DROPTYPE.VER2CHAR:
                str = GameResourcesRoot.TEXTURE_PATH + "tip/chara/ct_" + in_id  + ".png";
                break;
            case QuestInformationButton_V3.DROPTYPE.TICKETS:
                str = CheckTickets(long.Parse(in_id));
                break;
            default:
                str = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + in_id + ".png";
                break;
        }
        return str;
    }

    /// <summary>
    /// long.Parse throws on non-numeric text. The ranges are exclusive and do not overlap:
    /// (10000000, 20000000) VER2OP, (20000000, 30000000) WARSHIP, (30000000, 40000000) VER2MS,
    /// (40000000, 50000000) VER2CHAR, (50000000, 60000000) TICKETS. At most one branch sets the
    /// type; every other value, including an exact bound such as 30000000, stays ELSE. For example,
    /// 35000001 gives VER2MS.
    /// </summary>
    public static QuestInformationButton_V3.DROPTYPE SetDropType(string in_id)
    {
        long setID = long.Parse(in_id);
        Debug.Log("setDropTypeID:" + setID);
        DROPTYPE tmp = DROPTYPE.ELSE;
        if (setID > 30000000 && setID < 40000000){            tmp = DROPTYPE.VER2MS;        }
        if (setID > 10000000 && setID < 20000000){            tmp = DROPTYPE.VER2OP;        }
        if (setID > 40000000 && setID < 50000000){            tmp = DROPTYPE.VER2CHAR;        }
        if (setID > 50000000 && setID < 60000000){            tmp = DROPTYPE.TICKETS;        }
        if (setID > 20000000 && setID < 30000000){            tmp = DROPTYPE.WARSHIP;
        }
        Debug.Log("setDropTypeRet:" + tmp);
        return tmp;
    }

    /// <summary>
    /// Splits tickets into five bands of 10000 from 50010000 to 50059999, each mapped to a fixed
    /// special image number. IDs from 50000001 to 50009999, or from 50060000 up, return an empty
    /// string.
    /// </summary>
    private string CheckTickets(long id)
    {
        if (id >= 50010000 && id < 50020000){
            return createSpecialThumbnailPath(2);
        }else if(id >= 50020000 && id < 50030000){
            return createSpecialThumbnailPath(1);
        }else if(id >= 50030000 && id < 50040000){
            return createSpecialThumbnailPath(5);
        }else if (id >= 50040000 && id < 50050000){
			return createSpecialThumbnailPath(9);
		}else if (id >= 50050000 && id < 50060000)
        {
            return createSpecialThumbnailPath(10);
        }
        return string.Empty;
    }

    /// <summary>
    /// 用意された番号で画像のパスを返す
    /// </summary>
    /// <param name="id">引きたい画像の番号</param>
    /// <returns></returns>
    public static string createSpecialThumbnailPath(int id)
    {
        // Pads the number to two digits, so 2 gives item_02.png and 10 gives item_10.png.
        return GameResourcesRoot.TEXTURE_PATH + "tip/special/item_" + string.Format("{0:00}.png", id);
    }

    /// <summary>
    /// ELSE covers IDs outside every range and is treated as a plain item.
    /// </summary>
    public enum DROPTYPE
    {
        WARSHIP,
        VER2MS,
        VER2CHAR,
        VER2OP,
        TICKETS,
        ELSE,
    }
}
