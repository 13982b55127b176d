/*
 * One character or unit icon in the material selection list. MaterialPanelInit loads the icon and
 * level and reads the item's status. It masks the icon and drops the selection callback when the
 * item is not selectable, then registers badge objects with the mutual controller. A pointer down
 * starts a press timer in Update: holding 0.5 seconds opens a status popup and uses up the press.
 * A release before that on an unmasked icon calls the callback and shows or hides the selection
 * frame from its result.
 */
using PrilaLio;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MaterialIcon_V3 : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{
    //アイコンの画像
    [SerializeField]
    RawImage image;

    //アイコンのレベル
    [SerializeField]
    LevelImage_V3 levelText;

    [SerializeField]
    MutualController_V3 mutualControll;

    //マスクオブジェ
    [SerializeField]
    GameObject lockIcon;
    [SerializeField]
    GameObject usingIcon;
    [SerializeField]
    GameObject trade;
    [SerializeField]
    GameObject freeMaket;

    //マスク出力
    [SerializeField]
    GameObject usingPanel;
    [SerializeField]
    GameObject maskPanel;
    [SerializeField]
    GameObject selectPanel;
    [SerializeField]
    GameObject unitStatusPopupObj;
    [SerializeField]
    GameObject characterStatusPopupObj;

    private bool onEnterFlg;

    //---------------------------
    //その他便利パラメータ
    //---------------------------
    //選択されているかどうか
    public bool m_isSelect;
    //キャラの編成状態で使っているかどうか
    private bool m_isEditUsed;
    //ロック中かどうか
    private bool m_isLock;
    //アイコンの現在の編成状態
    private short m_IconState;
    //unitアイコンのIDなどの管理
    private string m_ItemID = "0";

    //カテゴリ分け用変数
    MaterialListPopup_V3.ListMember m_MemberType;
    /// <summary>
    /// The callback receives the item ID and returns whether the item is now selected.
    /// </summary>
    public delegate bool CallBackDelegate(string selectItemID);
    public CallBackDelegate m_CallBack;

    /// <summary>
    /// 抑され続けているかどうかのチェック用変数
    /// </summary>
    private bool onPressed = false;

    //0.5秒以上おしたら起動させる状態ステータス制御用変数
    private float pressTime = 0f;

    // Update is called once per frame
    void Update()
    {
        //フラグが立っている場合しか処理をしない
        if (onPressed)
        {
            //経過秒数を調べる
            pressTime += Time.deltaTime;

            // deltaTime accumulates while held, so the popup opens on the first frame at or past
            // 0.5 seconds; it never opens while a tutorial controller exists.
            if (pressTime >= 0.5f && TutorialProcessController_V3.INSTANCE == null)
            {
                openStatusPopup();

                //タッチフラグ、秒数をクリア。
                onPressed = false;
                // Clearing onPressed here means the later pointer up does not also select the
                // item.
                pressTime = 0f;
            }
        }
    }

    /// <summary>
    /// パーツ表示と初期化
    /// </summary>
    public void MaterialPanelInit(MaterialListPopup_V3.ListMember member, CallBackDelegate callBack, string itemID = "0")
    {
        m_ItemID = itemID;

        m_MemberType = member;

        //アイコンの現在の編成状態を確認
        m_isEditUsed = GlobalDatas.m_userdata.isCheckForce_item_id(m_ItemID);
        // The item counts as in use if either user data store reports it in a formation.
        m_isEditUsed |= GlobalDatas_V3.m_userdata.isCheckForce_item_id(m_ItemID);

        switch (member)
        {
            case MaterialListPopup_V3.ListMember.Char:
                var charObj = CharaObject.createObject(itemID);

                //キャラのアイコン表示
                var charPath = GameResourcesRoot.TEXTURE_PATH + "tip/chara/ct_" + charObj.getID() + ".png";
                // The texture path is built from the character object's ID.
                image.texture = IResTextureManager.getTexture(charPath);

                m_IconState = charObj.getSaveData().status;

                //レベル表示
                levelText.text = charObj.m_level.ToString();

                //ロックされているか、装備/艦隊/オフィサー編成に使われているもの、
                //開発や改造に使用できないもの(adminStatus = 1)ならマスクする
                if (m_IconState != 1 || m_isLock || m_isEditUsed)
                {
                    // The icon is masked when its status is not 1 or it is locked or in use;
                    // masked icons get no callback.
                    maskPanel.SetActive(true);
                    m_CallBack = null;
                }
                else
                {
                    maskPanel.SetActive(false);
                    // The callback is kept only for selectable icons.
                    m_CallBack = callBack;
                }

                break;

            case MaterialListPopup_V3.ListMember.Unit:
                var unitObj = MSObject.createObject(itemID);

                //ユニットのアイコン表示
                var unitPath = GameResourcesRoot.TEXTURE_PATH + "tip/unit/mst_" + unitObj.getID() + ".png";
                image.texture = IResTextureManager.getTexture(unitPath);

                m_IconState = unitObj.getSaveData().status;

                //レベル表示
                levelText.text = unitObj.m_level.ToString();

                //ロックされているか、装備/艦隊/オフィサー編成に使われているもの、
                //開発や改造に使用できないもの(adminStatus = 1)ならマスクする
                if (m_IconState != 1 || m_isLock || m_isEditUsed)
                {
                    // Units follow the same masking rule as characters.
                    maskPanel.SetActive(true);
                    m_CallBack = null;
                }
                else
                {
                    maskPanel.SetActive(false);
                    m_CallBack = callBack;
                }

                break;

            default:
                // Other member types leave the texture, mask and callback as they are.
                break;
        }

        // Badges are set after m_IconState and the in-use flag are known, since they depend on
        // both.
        this.setMutuslControll();
    }

    public void OnPointerDown(PointerEventData ped)
    {
        onPressed = true;
        onEnterFlg = true;
    }

    public void OnPointerUp(PointerEventData ped)
    {
        // A release counts as a tap only if the press was not used up by a long press and the icon
        // is unmasked; masked icons had their callback cleared in MaterialPanelInit.
        if (onPressed && maskPanel.activeSelf == false)
        {
            // SE を実行
            SoundManager_V3.Instance.PlaySE(SoundManager_V3.Instance.System_SE);
            // The callback's return value decides whether the selection frame shows.
            m_isSelect = m_CallBack(m_ItemID);
            selectPanel.gameObject.SetActive(m_isSelect);
        }

        onPressed = false;
        // Every release resets the press state, whether or not it selected anything.
        pressTime = 0f;
    }

    void openStatusPopup()
    {
        // SE を実行
        SoundManager_V3.Instance.PlaySE(SoundManager_V3.Instance.System_SE);

        // The panel is reached through Transform lookups under Canvas, which also find an inactive
        // child; GameObject.Find would not.
        var listStatusPopupObj = GameObject.Find("Canvas").transform.FindChild("ListStatusPopupPanel").gameObject;

        listStatusPopupObj.SetActive(true);

        if (m_MemberType == MaterialListPopup_V3.ListMember.Unit)
        {
            // Each long press creates a new popup under the panel; the scale is reset to 1 because
            // reparenting keeps the world transform.
            var obj = GameObject.Instantiate(this.unitStatusPopupObj);
            obj.transform.SetParent(listStatusPopupObj.transform);
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.GetComponent<ListStatusPopup_V3>().init(m_ItemID);
            obj.GetComponent<ListStatusPopup_V3>().PopupAppear();
        }
        else if (m_MemberType == MaterialListPopup_V3.ListMember.Char)
        {
            var obj = GameObject.Instantiate(this.characterStatusPopupObj);
            obj.transform.SetParent(listStatusPopupObj.transform);
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.GetComponent<ListCharacterStatusPopup_V3>().init(m_ItemID);
            obj.GetComponent<ListCharacterStatusPopup_V3>().PopupAppear();
        }
    }

    #region アイコン処理

    /// <summary>
    /// 外部に出ているマスクなどの管理
    /// </summary>
    private void setMutuslControll()
    {
        // The level text is always registered; the other objects are added only when their
        // condition holds.
        mutualControll.AddMutual(levelText.gameObject);
        if (m_isLock || m_isEditUsed)
        {
            mutualControll.AddMutual(usingPanel.gameObject);
            //ロックされているとき
            if (m_isLock)
            {
                lockIcon.SetActive(true);
            }
            //現在使用中
            if (m_isEditUsed)
            {
                usingIcon.SetActive(true);
            }
        }
        //人事取引中
        if (m_IconState == 4)
        {
            // Status 4 is not 1, so an icon showing this badge is also masked.
            mutualControll.AddMutual(trade);
        }
        //フリー市場出品中
        if (m_IconState == 31)
        {
            // Status 31 likewise masks the icon as well as adding the free-market badge.
            mutualControll.AddMutual(freeMaket);
        }
    }

    #endregion
}
