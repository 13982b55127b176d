/*
 * Shows one weapon slot of the base and material unit cards side by side and records which side
 * the user picked. SetInfo reads both unit IDs from DataHolder and fills each side's name, attack,
 * hit and range icon for weapon index in_num. OnClickBase and OnClickMaterial then set currentID
 * and isChanged and swap the window sprites.
 */
using UnityEngine;

using UnityEngine.UI;

//ベースのカードと強化に使うカードのそれぞれの詳細欄に使う
public class ExchangeContent : MonoBehaviour
{

    [SerializeField]
    private Sprite[] windowSprites;

    [SerializeField]
    private Sprite[] nameSprites;

    [SerializeField]
    private Text title;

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
	public string currentID;
    public bool isChanged;

    //武装の種類説明はここで行う
    [SerializeField]
    private Image baseRange;
    [SerializeField]
    private Image materialRange;
    [SerializeField]
    private Sprite[] smlSprite;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    //外部からの引数をもとに、テキストを変化させる
    public void SetInfo(int in_num)
    {
        baseID = DataHolder.Instance.baseUnitSaveData.user_item_id;
        materialID = DataHolder.Instance.materialUnitSaveData.user_item_id;

        Debug.Log("baseID=" + baseID + "   materialID=" + materialID);

        AceMSObject baseAbility = AceMSObject.createObject(baseID);

        SetTitle(in_num);

        // in_num is passed straight to the weapon getters, while SetTitle also has titles for
        // slots 3 and 4.
        baseTexts[0].text = baseAbility.getWeaponName(in_num);
        // Only writes the first three weapon names to the log and changes no display.
        for (int i = 0; i < 3;i++ )
        {
            Debug.Log("weaponName=" + baseAbility.getWeaponName(i));
        }

        baseTexts[1].text = "攻撃：" + baseAbility.getWeaponPower(in_num);
        baseTexts[2].text = "命中：" + baseAbility.getWeaponHit(in_num);
        //あとは範囲説明の反映
        baseRange.sprite = smlSprite[baseAbility.getWeaponType(in_num) - 1];



        AceMSObject materialAbility = AceMSObject.createObject(materialID);
        materialTexts[0].text = materialAbility.getWeaponName(in_num);
        materialTexts[1].text = "攻撃：" + materialAbility.getWeaponPower(in_num);
        materialTexts[2].text = "命中：" + materialAbility.getWeaponHit(in_num);
        // getWeaponType is 1-based: type 1 selects smlSprite[0], so smlSprite needs one entry per
        // weapon type.
        materialRange.sprite = smlSprite[materialAbility.getWeaponType(in_num) - 1];
		// currentID returns to the base card on every SetInfo, while isChanged keeps its last
		// value.
		currentID = baseID;
    }

    private void SetTitle(int in_num)
    {
        switch (in_num)
        {
            case (0):
                title.text = "武装１";
                break;
            case(1):
                title.text = "武装２";
                break;
            case(2):
                title.text = "武装３";
                break;
            case(3):
                title.text = "必殺";
                break;
            case(4):
                title.text = "特効";
                break;
            default:
                title.text = "ERROR";
                break;
        }
    }

    public void OnClickBase()
    {
        currentID = baseID;
        isChanged = false;
        // windowSprites[1] marks the picked window and windowSprites[0] the other one.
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
}
