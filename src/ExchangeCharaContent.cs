/*
 * Shows one slot of two cards side by side, base on the left and material on the right, and
 * records which side the user picked. SetInfo loads both character cards from DataHolder and fills
 * the name and description for slot 0 to 4. SetAbilityInfo and SetSpecificAtkInfo do the same from
 * the unit cards. OnClickBase and OnClickMaterial update currentID and isChanged and swap the
 * window sprites. Each Set method resets currentID to the base card but leaves isChanged as it
 * was.
 */
using UnityEngine;

using UnityEngine.UI;

public class ExchangeCharaContent : MonoBehaviour {


    /// <summary>
    /// windowSprites[1] marks the picked window and windowSprites[0] the other one.
    /// </summary>
    [SerializeField]
    private Sprite[] windowSprites;

    [SerializeField]
    private Sprite[] nameSprites;

    [SerializeField]
    private Text title;

    /// <summary>
    /// baseTexts and materialTexts each need two labels: index 0 for the name and 1 for the
    /// description.
    /// </summary>
    [SerializeField]
    private Text[] baseTexts;

    [SerializeField]
    private Text[] materialTexts;


    [SerializeField]
    private Image[] windows;
    [SerializeField]
    private Image[] names;

    [SerializeField]
    private string baseID;
    [SerializeField]
    private string materialID;
    /// <summary>
    /// OnClickMaterial sets isChanged true and OnClickBase sets it false.
    /// </summary>
    public string currentID;
    public bool isChanged;
    

    // Use this for initialization
    void Start () {
	}

    // Update is called once per frame
    void Update () {
	
	}

    //数字を受け取り、対応する種類の情報を表示させたりする。
    public void SetInfo(int in_num)
    {
        baseID = DataHolder.Instance.baseCharaSaveData.user_item_id;
        materialID = DataHolder.Instance.materialCharaSaveData.user_item_id;

        Debug.Log("baseID=" + baseID + "   materialID=" + materialID);

        // SetSkills loads both cards from the IDs just read, so it must run after they are set.
        SetSkills(in_num);
        SetCharaTitle(in_num);
        currentID = baseID;
    }


    private void SetSkills(int in_num)
    {
        AceCharaObject baseChara = AceCharaObject.createObject(baseID);
        AceCharaObject materialChara = AceCharaObject.createObject(materialID);


        // Slot numbers match ConfirmCharaContent: 3 goes through SearchSkillDataByID, 0 to 2 index
        // passiveSkillIDs, and 4 pairs a fixed label with the special attack's description.
        switch (in_num)
        {
            case (3):
                baseTexts[0].text = DataBaseAceChara.SearchSkillDataByID(int.Parse(baseChara.getSaveData().skillCombinationID)).name;
                baseTexts[1].text = DataBaseAceChara.SearchSkillDataByID(int.Parse(baseChara.getSaveData().skillCombinationID)).description;

                materialTexts[0].text = DataBaseAceChara.SearchSkillDataByID(int.Parse(materialChara.getSaveData().skillCombinationID)).name;
                materialTexts[1].text = DataBaseAceChara.SearchSkillDataByID(int.Parse(materialChara.getSaveData().skillCombinationID)).description;
                break;
            case (0):
            case (1):
            case (2):
                // Each lookup runs twice, once for the name and once for the description.
                // int.Parse throws FormatException if a stored ID is not numeric.
                baseTexts[0].text = DataBaseAceChara.SearchPassiveSkillDataByID(int.Parse(baseChara.getSaveData().passiveSkillIDs[in_num] )).name;
                baseTexts[1].text = DataBaseAceChara.SearchPassiveSkillDataByID(int.Parse(baseChara.getSaveData().passiveSkillIDs[in_num] )).description;

                materialTexts[0].text = DataBaseAceChara.SearchPassiveSkillDataByID(int.Parse(materialChara.getSaveData().passiveSkillIDs[in_num] )).name;
                materialTexts[1].text = DataBaseAceChara.SearchPassiveSkillDataByID(int.Parse(materialChara.getSaveData().passiveSkillIDs[in_num] )).description;
                break;
            case (4):
                baseTexts[0].text = "特効";
                baseTexts[1].text = DataBaseAceChara.SearchSpecificAtkDataByID(baseChara.getSaveData().specificID).description;
                
                materialTexts[0].text = "特効";
                materialTexts[1].text = DataBaseAceChara.SearchSpecificAtkDataByID(materialChara.getSaveData().specificID).description;
                break;
            default:
                // An out-of-range number only logs an error and leaves the labels with their
                // earlier text, while SetCharaTitle shows ERROR.
                Debug.LogError("ArgError");
                break;
        }
    }
    
    private void SetCharaTitle(int in_num)
    {
        switch (in_num)
        {
            case (3):
                title.text = "スキルコンビネーション";
                break;
            case (0):
                title.text = "アビリティ１";
                break;
            case (1):
                title.text = "アビリティ２";
                break;
            case (2):
                title.text = "アビリティ３";
                break;
            case (4):
                title.text = "特効";
                break;
            default:
                title.text = "ERROR";
                break;
        }
    }

    //比較に用いるウィンドウを指定する処理
     //左窓を選択して表示している場合

     //右窓を選択して表示している場合
    
    public void OnClickBase()
    {
        currentID = baseID;
        isChanged = false;
        windows[0].sprite = windowSprites[1];
        windows[1].sprite = windowSprites[0];
    }
    public void OnClickMaterial()
    {
        currentID = materialID;
        isChanged = true;
        windows[0].sprite = windowSprites[0];
        windows[1].sprite = windowSprites[1];


    }


    /// <summary>
    /// Reads the unit save data, not the character data, and compares only ability index 0 of each
    /// card.
    /// </summary>
    public void SetAbilityInfo()
    {
        baseID = DataHolder.Instance.baseUnitSaveData.user_item_id;
        materialID = DataHolder.Instance.materialUnitSaveData.user_item_id;

        title.text = "アビリティ";
        
        AceMSObject baseAbility = AceMSObject.createObject(baseID);
        baseTexts[0].text = baseAbility.getAbilityName(0);
        baseTexts[1].text = baseAbility.getAbilityDescription(0);

        AceMSObject materialAbility = AceMSObject.createObject(materialID);
        materialTexts[0].text = materialAbility.getAbilityName(0);
        materialTexts[1].text = materialAbility.getAbilityDescription(0);
        currentID = baseID;
    }


    public void SetSpecificAtkInfo()
    {
        baseID = DataHolder.Instance.baseUnitSaveData.user_item_id;
        materialID = DataHolder.Instance.materialUnitSaveData.user_item_id;

        title.text = "特効";
        // The title text is set but its object is hidden, so this row shows no heading.
        title.gameObject.SetActive(false);

        AceMSObject baseAbility = AceMSObject.createObject(baseID);
        baseTexts[0].text = "特効";
        baseTexts[1].text = DataBaseAceUnit.AceUnitInfo.SearchSpecificAtkDataByID(baseAbility.getSaveData().specificAtk_id).description;

        AceMSObject materialAbility = AceMSObject.createObject(materialID);
        materialTexts[0].text = "特効";
        materialTexts[1].text = DataBaseAceUnit.AceUnitInfo.SearchSpecificAtkDataByID(materialAbility.getSaveData().specificAtk_id).description;

        currentID = baseID;
    }





}
