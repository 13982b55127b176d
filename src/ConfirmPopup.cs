/*
 * Builds and runs the confirmation popup for a slot exchange on a unit or character card.
 * CreatePopup clears the old rows and fills the header through SetPanelInfo, which also stores the
 * cost in DataHolder.needCapital. It then adds one colored row per changed slot, followed by gray
 * rows for the base card's untouched slots. The button handlers close the popup, or start the
 * strengthen connection once the user's capital covers the stored cost, so CreatePopup must run
 * before OnClickReStrengthenButton. All slot data comes from the DataHolder singleton.
 */
using UnityEngine;

using UnityEngine.UI;

public class ConfirmPopup : MonoBehaviour {


    //武装交換の決定画面のポップアップにおいての武装欄のプレハブを格納する
    [SerializeField]
    private GameObject contentPrefab;

    [SerializeField]
    private GameObject contentSkillPrefab;

    //武装交換の決定画面のポップアップにおいて、武装欄たちのコンテンツを一元管理しているオブジェクトを格納する
    [SerializeField]
    private GameObject confirmParent;
    
    //カードレアリティ情報があるオブジェクトを管理する
    [SerializeField]
    private GameObject rightnessObj;

    //強化通信を開始するシーンマネージャーの格納
    [SerializeField]
    private GameObject reStrengthenSceneManagerObj;

    //カードのアイコンを格納する
    [SerializeField]
    private RawImage cardIcon;

    //所持ユーザーの手持ちリソース情報を表示させる。
    [SerializeField]
    private Text myCapital;
    //武装交換にかかるリソース情報を表示させる。
    [SerializeField]
    private Text needCapital;

    //カードの名前を表示する

    [SerializeField]
    private Text cardName;

    //レアリティ表示の画像を格納する

    [SerializeField]
    private Image[] rightness;
    /// <summary>
    /// getRightnessSprite picks index 0 for A, 1 for B and 2 for C, so this array needs those three
    /// sprites in that order.
    /// </summary>
    [SerializeField]
    private Sprite[] rightnessSprites;

    //カードレベル表示
    [SerializeField]
    private Text maxLevel;
    [SerializeField]
    private Text currentLevel;

    //表示をスクロールバーの位置を一番上にするために用意
    [SerializeField]
    private Scrollbar scrollBar;

    //このポップアップから更に派生して発生するポップアップを格納する部分
    [SerializeField]
    private GameObject textPopup;
    //生成するときに親にしておく
    [SerializeField]
    private Transform popupPanel;

    // Use this for initialization
    void Start () {
	}

    private void OnEnable()
    {
        // OnEnable fires on every reactivation, including after OnClickSkillChangeButton hides the
        // object, so the reset repeats each time the popup is shown.
        scrollBar.value = 1;
    }

    // Update is called once per frame
    void Update () {
	
	}

    ///自身を生成するときに、必要な武装数分の枠を生成していく
    public void CreatePopup()
    {
        // Destroy only takes effect at the end of the frame. The old rows therefore still exist
        // while the new ones are appended after them, and they vanish afterwards.
        ClearChilds();
        SetPanelInfo();
        if (DataHolder.Instance.isUnit)
        {
            for (int i = 0; i < DataHolder.Instance.changeableNum; i++)
            {
                // Unit slots 0 to 2 are weapons, 3 is the ability and 4 the special attack. For
                // example, changeableNum 4 makes three weapon rows and an ability row, with the
                // ability reading isWeaponChanged[3].
                if (i < 3)
                {
                    GameObject obj = Instantiate(contentPrefab);
                    obj.transform.SetParent(confirmParent.transform);
                    // SetParent keeps the world transform by default, which can leave the instance
                    // scaled under the canvas, so the local scale is reset to one.
                    obj.transform.localScale = Vector3.one;
                    obj.GetComponent<ConfirmContent>().SetLastWeaponInfo(DataHolder.Instance.lastIds[i], DataHolder.Instance.isWeaponChanged[i]);
                }
                else if (i < 4)
                {
                    GameObject obj = Instantiate(contentSkillPrefab);
                    obj.transform.SetParent(confirmParent.transform);
                    obj.transform.localScale = Vector3.one;

                    //アビリティ
                    obj.GetComponent<ConfirmCharaContent>().SetLastAbilityList(DataHolder.Instance.isWeaponChanged[3]);

                }
                else
                {
                    GameObject obj = Instantiate(contentSkillPrefab);
                    obj.transform.SetParent(confirmParent.transform);
                    obj.transform.localScale = Vector3.one;

                    //特化攻撃
                    obj.GetComponent<ConfirmCharaContent>().SetLastSpecificAtkList(DataHolder.Instance.isWeaponChanged[4]);
                }
            }
            // Gray rows are added after the loop so they follow the changed rows in the parent's
            // child order.
            CreateGrayUnitInfo();
        }
        else
        {
            for (int i = 0; i < DataHolder.Instance.changeableNum; i++)
            {
                GameObject obj = Instantiate(contentSkillPrefab);
                obj.transform.SetParent(confirmParent.transform);
                obj.transform.localScale = Vector3.one;
                // For characters the loop index doubles as the slot kind, so lastIds and
                // isWeaponChanged must hold at least changeableNum entries in slot order.
                obj.GetComponent<ConfirmCharaContent>().SetLastSkillInfo(DataHolder.Instance.lastIds[i], DataHolder.Instance.isWeaponChanged[i],i);
            }
            CreateGrayCharaInfo();
        }
    }

    public void OnClickCloseButton()
    {    
        // The first child must carry ArousalPopupList_V3; otherwise GetComponent returns null and
        // the Disappear call throws.
        transform.GetChild(0).GetComponent<ArousalPopupList_V3>().Disappear();
        SingletonMonoBehaviour<ReStrengthenCanvasManager>.Instance.AppearExchangePopup();

    }

    /// <summary>
    /// Does the same as the close button, but also deactivates this object afterwards.
    /// </summary>
    public void OnClickSkillChangeButton()
    {
        //このポップアップは消す
        transform.GetChild(0).GetComponent<ArousalPopupList_V3>().Disappear();
        //その後再び先に選択肢ポップアップを出す
        SingletonMonoBehaviour<ReStrengthenCanvasManager>.Instance.AppearExchangePopup();

        //自身のオブジェクトを非表示にする
        gameObject.SetActive(false);
    }


    public void OnClickReStrengthenButton()
    {
        //不足判定
        if (DataHolder.Instance.needCapital > GlobalDatas.m_userdata.m_capital)
        {
            // On a shortfall a text popup is spawned under popupPanel and this popup stays open.
            // No connection starts.
            GameObject popup = Instantiate(textPopup);
            popup.transform.SetParent(popupPanel);
            popup.transform.localScale = Vector3.one;

            popup.GetComponent<RedTextPopup_V3>().Init("CAPITALが不足しています。");
        }
        else
        {
            transform.GetChild(0).GetComponent<ArousalPopupList_V3>().Disappear();
            reStrengthenSceneManagerObj.GetComponent<ReStrengthenSceneManager_V3>().StartReStrengthenConnection(DataHolder.Instance.isUnit);
        }
    }


    private void ClearChilds()
    {
        foreach (Transform child in confirmParent.transform)
        {
            Destroy(child.gameObject);
        }
    }

    //情報の設定は、それぞれ使っている軸のデータで分けている
    private void SetPanelInfo()
    {
        //共通
        myCapital.text = GlobalDatas.m_userdata.m_capital.ToString();

        // Both branches set wakeRank to getWakeRank() minus one, so a card reporting rank 2
        // selects case 1 and a cost of 150000.
        int wakeRank = 0;
        //ここからの情報は武装交換の決定に関する基礎情報の面を出している
        //ユニットのカードと武装
        if (DataHolder.Instance.isUnit)
        {
            AceMSObject defaultObject = AceMSObject.createObject(DataHolder.Instance.baseUniqueID);

            wakeRank = defaultObject.getWakeRank() - 1;

            // Only unit cards show the three aptitude icons. rightnessObj is hidden for characters
            // below.
            Sprite[] sprites = getRightnessSprite(defaultObject.getRightness());

            for (int i = 0; i < rightness.Length; i++)
            {
                rightness[i].sprite = sprites[i];
            }


            maxLevel.text = defaultObject.getLevelcap().ToString();
            currentLevel.text = defaultObject.getLevel().ToString();

            // The icon path and the name come from baseUnitSaveData, not the AceMSObject, so that
            // save data must be set along with baseUniqueID.
            string texPath = GameResourcesRoot.TEXTURE_PATH + "card/unit/msl_" + DataHolder.Instance.baseUnitSaveData.unit_id + ".png";
            cardIcon.texture = IResTextureManager.getTexture(texPath);

            

            cardName.text = DataBaseAceUnit.searchIDInfo(long.Parse(DataHolder.Instance.baseUnitSaveData.unit_id)).m_name;

            rightnessObj.SetActive(true);
        }
        //キャラ
        else
        {
            AceCharaObject defaultObject = AceCharaObject.createObject(DataHolder.Instance.baseUniqueID);

            wakeRank = defaultObject.getWakeRank() - 1;

            maxLevel.text = defaultObject.getLevelcap().ToString();
            currentLevel.text = defaultObject.getLevel().ToString();

            string texPath = GameResourcesRoot.TEXTURE_PATH + "card/chara/cl_" + DataHolder.Instance.baseCharaSaveData.character_id + ".png";
            cardIcon.GetComponent<RawImage>().texture = IResTextureManager.getTexture(texPath);

            cardName.text = DataBaseAceChara.searchIDInfo(long.Parse(DataHolder.Instance.baseCharaSaveData.character_id)).m_name;

            rightnessObj.SetActive(false);
        }

        //必要な費用はここで入力してる
        switch (wakeRank)
        {
            case (0):
                needCapital.text = "50000";
                break;
            case (1):
                needCapital.text = "150000";
                break;
            case (2):
                needCapital.text = "300000";
                break;
            case (3):
                needCapital.text = "600000";
                break;
        }
        // The cost is parsed back from the label, so the shown and stored values stay equal. A
        // wakeRank outside 0 to 3 matches no case and leaves the label's earlier text to be
        // parsed.
        DataHolder.Instance.needCapital = int.Parse(needCapital.text);

    }

    private void CreateGrayUnitInfo()
    {
        int createNum = 0;
        //最大交換数と交換可能数から、変更されない枠がいくつ残っているかを求める
        createNum    =    DataHolder.Instance.MSMAXCHANGEABLENUM - DataHolder.Instance.changeableNum;

        // With MSMAXCHANGEABLENUM at its initial 4 and changeableNum 2, createNum is 2. The loop
        // runs once with wnum 4 − 2 + 0 = 2, so base weapon index 2 is shown in gray, and the
        // ability and special-attack rows follow.
        for (int i = 0; i < createNum - 1; i++)
        {
			GameObject obj = Instantiate(contentPrefab);
            obj.transform.SetParent(confirmParent.transform);
            obj.transform.localScale = Vector3.one;
            //交換されない武装枠の位置がズレるのを防止
            int wnum = 4 - createNum + i;
            obj.GetComponent<ConfirmContent>().SetLastGrayWeaponInfo(DataHolder.Instance.baseUnitSaveData.default_weapon_appli_item_ids[wnum]);
        }
        //変更されない枠が残っている場合は、アビリティと特化攻撃の枠を追加する
        if (createNum > 0)
        {
            GameObject obj = Instantiate(contentSkillPrefab);
            obj.transform.SetParent(confirmParent.transform);
            obj.transform.localScale = Vector3.one;
            //アビリティ
            obj.GetComponent<ConfirmCharaContent>().SetLastGrayAbilityList();

            GameObject obj_2 = Instantiate(contentSkillPrefab);
            obj_2.transform.SetParent(confirmParent.transform);
            obj_2.transform.localScale = Vector3.one;
            //特化攻撃
            obj_2.GetComponent<ConfirmCharaContent>().SetLastGraySpecificAtkList();
        }
    }


    //基本的に詳細はユニットと同じ
    private void CreateGrayCharaInfo()
    {
        int createNum = 0;

        // With CHARAMAXCHANGEABLENUM at its initial 5 and changeableNum 2, three gray rows are
        // made, for slots 2, 3 and 4.
        createNum = DataHolder.Instance.CHARAMAXCHANGEABLENUM - DataHolder.Instance.changeableNum;

        // Gray rows start after the changed slots, so they show the base card's unchanged slots.
        for (int i = 0; i < createNum; i++)
        {
            GameObject obj = Instantiate(contentSkillPrefab);
            obj.transform.SetParent(confirmParent.transform);
            obj.transform.localScale = Vector3.one;

            obj.GetComponent<ConfirmCharaContent>().SetLastGrayCharaSkillsList(DataHolder.Instance.changeableNum + i);
        }
    }

    private Sprite[] getRightnessSprite(int rightnessType)
    {
        Sprite[] sprites = new Sprite[3];

        // BattleMath.Aptitude turns the card's rightness value into a bit set. For icons 0 to 2,
        // bits 0 to 2 give A, bits 3 to 5 give B, and C is the fallback; an A bit wins over a B
        // bit. For example, 17 (bits 0 and 4) gives A, B, C.
        int rightnessInt = BattleMath.Aptitude[rightnessType];
        //A
        if ((rightnessInt & (1 << 0)) != 0)
        {
            sprites[0] = rightnessSprites[0];
        }
        //B
        else if ((rightnessInt & (1 << 3)) != 0)
        {
            sprites[0] = rightnessSprites[1];
        }
        //C
        else
        {
            sprites[0] = rightnessSprites[2];
        }

        //A
        if ((rightnessInt & (1 << 1)) != 0)
        {
            sprites[1] = rightnessSprites[0];
        }
        //B
        else if ((rightnessInt & (1 << 4)) != 0)
        {
            sprites[1] = rightnessSprites[1];
        }
        //C
        else
        {
            sprites[1] = rightnessSprites[2];
        }

        //A
        if ((rightnessInt & (1 << 2)) != 0)
        {
            sprites[2] = rightnessSprites[0];
        }
        //B
        else if ((rightnessInt & (1 << 5)) != 0)
        {
            sprites[2] = rightnessSprites[1];
        }
        //C
        else
        {
            sprites[2] = rightnessSprites[2];
        }

        return sprites;
    }
}
