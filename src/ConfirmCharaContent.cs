/*
 * Fills one row of the confirm popup for a character skill slot, or for a unit's ability or
 * special-attack slot, by writing a name into skillName. The Set methods come in pairs. The plain
 * ones show the result for a slot and switch on the gradation when that slot was exchanged. The
 * Gray ones show the base card's unchanged slot in gray. Slot numbers run 0 to 2 for passive
 * skills, 3 for the skill combination and 4 for the special attack, matching the loop index
 * ConfirmPopup passes in.
 */
using UnityEngine;

using UnityEngine.UI;

//スキルの決定前と決定後の内容の主に所持権限の2択の欄に使われるスクリプト
public class ConfirmCharaContent : MonoBehaviour {

    [SerializeField]
    private GameObject gradation;

    [SerializeField]
    private Text skillName;

    // Use this for initialization
    void Start () {
	}

    // Update is called once per frame
    void Update () {
	
	}

    //外部から、入力されたデータのid数値を確認させ、該当するデータの名前を検索して表示する
    public void SetLastSkillInfo(string skillID, bool isChanged, int in_num)
    {
        //語句変更先の欄には、グラデーションが表示されるように設定する
        if (isChanged)
        {
            gradation.SetActive(true);
        }
        // skillID goes through int.Parse only in cases 0 to 3, so a non-numeric ID throws
        // FormatException there. Case 4 ignores skillID, and any other in_num leaves the text
        // unchanged.
        switch (in_num)
        {
            //エース最大能力のスキルコンビネーション
            case (3):
                skillName.text = DataBaseAceChara.SearchSkillDataByID(int.Parse(skillID)).name;
                break;
            //エースのパッシブ能力 1〜3
            case (0):
            case (1):
            case (2):
                skillName.text = DataBaseAceChara.SearchPassiveSkillDataByID(int.Parse(skillID)).name;
                break;
            //エースの特化攻撃
            case (4):
                skillName.text = "特効";
                break;
            default:
                break;
        }
    }

    //スキル変更をする際に、変更されない枠をグレー表示で補うために用いている
    public void SetLastGrayCharaSkillsList(int in_num)
    {
        // The card always comes from DataHolder.baseUniqueID, so a gray row shows the card being
        // strengthened and never the material.
        AceCharaObject baseChara = AceCharaObject.createObject(DataHolder.Instance.baseUniqueID);
        switch(in_num)
        {
            //パッシブ能力1〜3
            case(0):
            case(1):
            case(2):
                skillName.text = DataBaseAceChara.SearchPassiveSkillDataByID(int.Parse(baseChara.getSaveData().passiveSkillIDs[in_num])).name;
                break;
            //スキルコンビネーション
            case(3):
                skillName.text = DataBaseAceChara.SearchSkillDataByID(int.Parse (baseChara.getSaveData().skillCombinationID )).name ;
                break;
            //特殊攻撃
            case(4):
                // Unlike SetLastSkillInfo, slot 4 here shows the special attack's description
                // instead of the fixed label.
                skillName.text = DataBaseAceChara.SearchSpecificAtkDataByID(baseChara.getSaveData().specificID).description;
                break;


        }
        // Gray is applied after the switch, so an unmatched in_num still turns whatever text the
        // row had gray.
        skillName.color = Color.gray;
    }

    public void SetLastAbilityList(bool isChanged)
    {
        // An exchanged slot reads the material card's ability and an unchanged one reads the base
        // card's. Only ability index 0 is shown.
        string id = string.Empty;
        //交換の決定
        if (isChanged)
        {
            id = DataHolder.Instance.materialUnitSaveData.user_item_id;
        }
        else
        {
            id = DataHolder.Instance.baseUniqueID;
        }
        AceMSObject target = AceMSObject.createObject(id);

        skillName.text = target.getAbilityName(0);

        if (isChanged)
        {
            gradation.SetActive(true);
        }
    }

    /// <summary>
    /// Always shows ability 0 of the base card, whatever the exchange state.
    /// </summary>
    public void SetLastGrayAbilityList()
    {
        AceMSObject baseAbility = AceMSObject.createObject(DataHolder.Instance.baseUniqueID);

        skillName.text = baseAbility.getAbilityName (0);

        skillName.color = Color.gray;
    }


    public void SetLastSpecificAtkList(bool isChanged)
    {
        string id = string.Empty;
        //交換の決定
        if (isChanged)
        {
            id = DataHolder.Instance.materialUnitSaveData.user_item_id;
        }
        else
        {
            id = DataHolder.Instance.baseUniqueID;
        }
        AceMSObject target = AceMSObject.createObject(id);

        skillName.text = "特効";

        if (isChanged)
        {
            gradation.SetActive(true);
        }
    }

    public void SetLastGraySpecificAtkList()
    {
        AceMSObject baseAbility = AceMSObject.createObject(DataHolder.Instance.baseUniqueID);

        skillName.text = "特効";

        skillName.color = Color.gray;
    }
}
