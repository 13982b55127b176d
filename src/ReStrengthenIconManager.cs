/*
 * Drives one icon on the re-strengthen screen, standing for either a unit or a character,
 * depending on the isUnit flag held by DataHolder. A SetInfo overload fills the icon from save
 * data: it loads the texture, records the ids, and marks the icon when it is in use. It must run
 * before any click, because the click handlers read the save data and ids it stores. A tap either
 * records the icon as the base, setting how many materials it can take and building the material
 * list, or records it as the chosen material. Holding the pointer down longer opens a detail popup
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static PrilaLio.GameConnectProt;
using static DataBaseAceUnit;

/// <summary>
/// 管理強化画面のキャラクター、ユニットの絵をクリックしたときのイベント
/// </summary>
public class ReStrengthenIconManager : MonoBehaviour
{
    /// <summary>
    /// This is replaced by a scene lookup each time a popup is created, so the serialized value is
    /// only a starting point.
    /// </summary>
    [SerializeField]
    private GameObject popupParent;
    [SerializeField]
    private GameObject popupPrefab;   /// 詳細ポップアップのプレファブ
    [SerializeField]
    private GameObject popupCharaPrefab; 
    [SerializeField]
    private Texture m_tex;
    public string m_id;
    public string uniqueID;
    [SerializeField]
    private ReStrengthenSceneManager_V3 reStrengthenSceneManager;
    [SerializeField]
    private Button m_button;
    
    /// <summary>
    /// Set by OnPointerDown and counted up in Update. OnPointerUp clears both the flag and the
    /// timer, so each press starts timing from zero.
    /// </summary>
    private bool isLongPress;
    private float longPressTime;
    //ユーザーデータ
    PrilaLio.GameConnectProt.v3_unit_save_data_ace m_unitSaveData;
    PrilaLio.GameConnectProt.v3_character_save_data_ace m_charaSaveData;

    public bool isSelected;

    [SerializeField]
    private GameObject usingIcon;
    [SerializeField]
    private MutualController_V3 mutual;
    [SerializeField]
    private LevelImage_V3 levelImage;
    [SerializeField]
    private GameObject mask;
    [SerializeField]
    private GameObject cantReStrengthenIcon;
    /// <summary>
    /// The unit SetInfo loop copies one id per slot here, so the save data's default weapon array
    /// must hold at least as many entries as this array.
    /// </summary>
    [SerializeField]
    private string[] weaponIDs = new string[3];
    [SerializeField]
    private string[] weaponNames = new string[3];

    // Use this for initialization
    void Start()
    {
        // Looks the manager up by object name, which replaces any serialized reference. The scene
        // must contain an object with exactly this name.
        reStrengthenSceneManager = GameObject.Find("ReStrengthenSceneManager").GetComponent<ReStrengthenSceneManager_V3>();
    }

    // Update is called once per frame
    void Update()
    {

        if(isLongPress)
        {
            longPressTime += Time.deltaTime;
            // The press must last more than half a second; at 60 frames per second that is about
            // 31 frames. Clearing the flag makes one press open only one popup. Disabling the
            // button keeps the release from also counting as a click, and OnPointerUp enables it
            // again.
            if(longPressTime > 0.5f)
            {
                isLongPress = false;
                m_button.enabled = false;

                if (SingletonMonoBehaviour<DataHolder>.Instance.isUnit)
                {
                    CreateUnitPopup();
                }
                else
                {
                    CreateCharaPopup();
                }
            }
        }
    }

    /*************************************************************
    @機能概要      アイコン設定
    @引数          v3_unit_save_data_ace
    @戻り値        bool
    *************************************************************/
    public bool SetInfo(v3_unit_save_data_ace in_data, bool isMask = false)
    {

        #region 初期武器確認
        for(int i = 0; i < in_data.default_weapon_num; i++)
        {
            Debug.Log("defaultweapon:" + in_data.default_weapon_appli_item_ids[i]);
        }
        #endregion

        //パス確認
        string pass = GameResourcesRoot.TEXTURE_PATH + "tip/unit/mst_" + in_data.unit_id + ".png";
        // For example, unit_id "1001" loads TEXTURE_PATH + "tip/unit/mst_1001.png".
        m_tex = IResTextureManager.getTexture(pass);
        GetComponent<RawImage>().texture = m_tex;

        m_id = in_data.unit_id;
        uniqueID = in_data.user_item_id;
        m_unitSaveData = in_data;

        for (int i = 0; i < this.weaponIDs.Length; i++)
        {
            this.weaponIDs[i] = in_data.default_weapon_appli_item_ids[i];
            this.weaponNames[i] = AceUnitInfo.GetWeaponNameByID(this.weaponIDs[i]);
        }

        levelImage.text = in_data.unit_level.ToString();

        List<string> unitIDs = GlobalDatas_V3.m_userdata.forceSearchUnit();
        // The icon counts as in use when its unique id appears in the list from the user data. Its
        // in-use marker and level image are then handed to the mutual controller. It returns true
        // only when the icon is in use and isMask was passed.
        if (unitIDs.Contains(this.uniqueID))
        {
            this.mutual.AddMutual(this.usingIcon);
            this.mutual.AddMutual(this.levelImage.gameObject);

            if(isMask)
            {
                this.mask.SetActive(true);
                return true;
            }
        }
        return false;
    }

    /*************************************************************
    @機能概要      アイコン設定
    @引数          v3_character_save_data_ace
    @戻り値        bool
    *************************************************************/
    public bool SetInfo(v3_character_save_data_ace in_data, bool isMask = false)
    {
        //パス確認
        string pass = GameResourcesRoot.TEXTURE_PATH + "tip/chara/ct_" + in_data.character_id + ".png";
        m_tex = IResTextureManager.getTexture(pass);
        GetComponent<RawImage>().texture = m_tex;

        m_id = in_data.character_id;
        uniqueID = in_data.user_item_id;
        m_charaSaveData = in_data;

        levelImage.text = in_data.character_level.ToString();

        List<string> charaIDs = GlobalDatas_V3.m_userdata.forceSearchChar();
        if (charaIDs.Contains(this.uniqueID))
        {
            this.mutual.AddMutual(this.usingIcon);
            this.mutual.AddMutual(this.levelImage.gameObject);
            
            if (isMask)
            {
                this.mask.SetActive(true);
                return true;
            }
        }

        // This check runs when the character is not in use, or is in use but isMask is false. A
        // wake rank of 1 or lower masks the icon and stops it taking taps, yet the method still
        // returns false.
        AceCharaObject charaInfo = AceCharaObject.createObject(this.uniqueID);
        if (charaInfo.getWakeRank() <= 1)
        {
            this.mask.SetActive(true);
            GetComponent<Button>().interactable = false;
        }
        return false;
    }


    /*************************************************************
    @機能概要      アイコンクリック
    @引数          なし
    @戻り値        なし
    *************************************************************/
    public void OnClickIconObject()
    {
        // The branch is chosen by the shared flag, not by which SetInfo overload filled this icon.
        bool isUnit = SingletonMonoBehaviour<DataHolder>.Instance.isUnit;
        
        this.isSelected = true;
        SingletonMonoBehaviour<DataHolder>.Instance.baseUniqueID = uniqueID;

        //左の画像の差し替え
        reStrengthenSceneManager.SetLeftImage(m_id, isUnit);

        //ユーザーデータの登録
        if (isUnit == true)
        {
            SingletonMonoBehaviour<DataHolder>.Instance.baseUnitSaveData = m_unitSaveData;

            //素材になれる最大数の設定
            int maxNum = 0;
            AceMSObject msObject = AceMSObject.createObject(this.uniqueID);
            {
                maxNum = msObject.getWakeRank() - 1;
                Debug.Log("getWakeRank():" + maxNum);
                
                // Units map wake rank to a material count: rank 1 gives 1, rank 2 gives 2, rank 3
                // gives 2, rank 4 gives 5. Any other rank logs an error and keeps rank minus one,
                // so rank 6 stores 5.
                switch (maxNum)
                {
                    case 0: { maxNum = 1; } break;
                    case 1: { maxNum = 2; } break;
                    case 2: { maxNum = 2; } break;
                    case 3: { maxNum = 5; } break;
                    default: { Debug.LogError("errorAwakeRank"); } break;
                }
            }
            SingletonMonoBehaviour<DataHolder>.Instance.changeableNum = maxNum;
        }
        else
        {
            SingletonMonoBehaviour<DataHolder>.Instance.baseCharaSaveData = m_charaSaveData;

            //素材になれる最大数の設定
            int maxNum = 0;
            AceCharaObject charaObject = AceCharaObject.createObject(this.uniqueID);
            {                
                maxNum = charaObject.getWakeRank() - 1;
                // Characters map rank 1 to 0, rank 2 to 1, rank 3 to 2 and rank 4 to 5. Other
                // ranks log an error and keep rank minus one.
                switch (maxNum)
                {
                    case 0: { maxNum = 0; } break;
                    case 1: { maxNum = 1; } break;
                    case 2: { maxNum = 2; } break;
                    case 3: { maxNum = 5; } break;
                    default: { Debug.LogError("errorAwakeRank"); } break;
                }
            }
            SingletonMonoBehaviour<DataHolder>.Instance.changeableNum = maxNum;
        }

        if (isUnit == true)
        {
            // The material list is built after the base data and count are stored, and it is
            // filtered by this icon's ids.
            reStrengthenSceneManager.CreateMaterialIconList(m_unitSaveData.unit_id, m_unitSaveData.user_item_id);
        }
        else
        {
            reStrengthenSceneManager.CreateMaterialIconList(m_charaSaveData.character_id, m_charaSaveData.user_item_id);
        }

        //ポップアップを消す
        SingletonMonoBehaviour<ReStrengthenCanvasManager>.Instance.listPopupPanel.transform.GetChild(0).GetComponent<ArousalPopupList_V3>().Disappear();

        // Runs after the list popup is dismissed, so the canvas moves on once the base is in
        // place.
        SingletonMonoBehaviour<ReStrengthenCanvasManager>.Instance.AfterBaseSet();
    }



    /*************************************************************
    @機能概要      素材アイコンクリック
    @引数          なし
    @戻り値        なし
    *************************************************************/
    public void OnClickMaterialIconObject()
    {
        //中央は押しても反応しない
        if (GetComponent<Button>() == null)
            return;

        // Read after the Button check, so icons without a Button never touch the shared data.
        bool isUnit = SingletonMonoBehaviour<DataHolder>.Instance.isUnit;

        //右の画像の差し替え
        reStrengthenSceneManager.SetRightImage(m_id, isUnit);

        //ポップアップを消す
        SingletonMonoBehaviour<ReStrengthenCanvasManager>.Instance.listMaterialPopupPanel.transform.GetChild(0).GetComponent<ArousalPopupList_V3>().Disappear();

        //ユーザーデータの登録
        if (isUnit == true)
        {
            // Stores this icon as the material, beside the base stored earlier by
            // OnClickIconObject.
            SingletonMonoBehaviour<DataHolder>.Instance.materialUnitSaveData = m_unitSaveData;
        }
        else
        {
            SingletonMonoBehaviour<DataHolder>.Instance.materialCharaSaveData = m_charaSaveData;
        }

        SingletonMonoBehaviour<ReStrengthenCanvasManager>.Instance.AfterMaterialSet();
    }

    /*************************************************************
    @機能概要      詳細ポップアップを生成
    @引数          なし
    @戻り値        なし
    *************************************************************/
    public void CreateUnitPopup()
    {
        //セットする親の取得
        popupParent = GameObject.Find("ArousalListPopup_V3").transform.FindChild("ListPopPanel").gameObject;

        //詳細に渡すデータを作成
        ListIconData_V3 iconData = new ListIconData_V3();
        // The unit popup gets only the unit object built from the unique id.
        iconData.IconAceUnitObject = AceMSObject.createObject(uniqueID);
        //ポップアップを表示
        popupParent.SetActive(true);
        //生成
        GameObject popup = Instantiate(popupPrefab);
        // SetParent keeps the world position by default, so the local position and scale are reset
        // afterwards. This centers the popup in the panel at its own size.
        popup.transform.SetParent(popupParent.transform);
        popup.transform.localPosition = Vector3.zero;
        popup.transform.localScale = Vector3.one;
        //データ設定
        ListAceUnitStatusPopup_V3 iconPopup = popup.GetComponent<ListAceUnitStatusPopup_V3>();
        iconPopup.SetIconData(iconData);
        iconPopup.Appear(true);
    }

    public void CreateCharaPopup()
    {
        //セットする親の取得
        popupParent = GameObject.Find("ArousalListPopup_V3").transform.FindChild("ListPopPanel").gameObject;

        //詳細に渡すデータを作成
        ListIconData_V3 iconData = new ListIconData_V3();
        iconData.IconAceCaraObject = AceCharaObject.createObject(uniqueID);
        iconData.kind = ListIconData_V3.Kind.AceCharacter;
        // long.Parse throws if the unique id is not a plain integer string.
        iconData.ID = long.Parse(uniqueID);

        //ポップアップを表示
        popupParent.SetActive(true);
        //生成
        GameObject popup = Instantiate(popupCharaPrefab);
        // Same placement as the unit popup: parent first, then reset the local position and scale.
        popup.transform.SetParent(popupParent.transform);
        popup.transform.localPosition = Vector3.zero;
        popup.transform.localScale = Vector3.one;
        //データ設定
        ListAceCharacterStatusPopup_V3 iconPopup = popup.GetComponent<ListAceCharacterStatusPopup_V3>();
        iconPopup.SetIconData(iconData);
        iconPopup.Appear(true);
    }

    /// <summary>
    /// Starts the long-press timer that Update checks each frame.
    /// </summary>
    public void OnPointerDown()
    {
        this.isLongPress = true;
    }

    /// <summary>
    /// Ends any press in progress, restores the button that Update may have disabled, and zeroes
    /// the timer for the next press.
    /// </summary>
    public void OnPointerUp()
    {
        this.isLongPress = false;
        this.m_button.enabled = true;
        this.longPressTime = 0;
    }


}
