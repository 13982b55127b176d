/*
 * Lets the player fill one quest item slot: a click opens a list popup holding a remove icon and
 * the usable items, and whichever icon is chosen calls CloseDelegate, which updates the slot
 * picture and the saved item id for ItemNum before sliding the popup out. openListPopup stores the
 * popup's list component, so CloseDelegate depends on a popup having been opened by this button
 * first.
 */
using UnityEngine;

public class QuestInfoItemButton_V3 : MonoBehaviour
{
    [SerializeField]
    private int ItemNum;
    [SerializeField]
    private GameObject PopupListPrefab;
    [SerializeField]
    private GameObject listRemoveIconPrefab;
    [SerializeField]
    private UnityEngine.UI.RawImage targetImage;
    [SerializeField]
    private Texture akiImage;


    private EditPopupList_V3 editPopupList_Component;



    public void OnClickItemButton()
    {

        //リストポップアップ開く
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_SE);
        GameObject listPopup = openListPopup();
        // The content path is searched under the new popup instance.
        Transform contentParentTran = listPopup.transform.FindChild("ListScrollView/Scroll View/Viewport/Content");

        //削除アイコンの作成
        if (listRemoveIconPrefab != null)
        {

            // Created before the item icons, so it sits first in the content grid, and it calls
            // back through the same CloseDelegate.
            GameObject RemoveIcon = GameObject.Instantiate(listRemoveIconPrefab) as GameObject;

            EditIcon_V3 editicon = RemoveIcon.GetComponent<EditIcon_V3>();
            editicon.getItemID = CloseDelegate;

            RemoveIcon.transform.parent = contentParentTran;
            // Setting parent keeps the world scale, so the local scale is reset to one.
            RemoveIcon.transform.localScale = Vector3.one;
        }

        //リストアイコンの作成
        QuestInfoScrollList_V3 scrollComp = listPopup.transform.FindChild("ListScrollView").GetComponent<QuestInfoScrollList_V3>();
        scrollComp.setScrollView(GlobalDatas.m_userdata.m_items,CloseDelegate);

    }



    //ポップアップを開くメソッド
    GameObject openListPopup()
    {

        //ポップアップ開く
        GameObject currentPopupPanel = GameObject.Find("Canvas").transform.FindChild ("ListPopupPanel").gameObject;
        currentPopupPanel.SetActive(true);

        //ポップアップ
        GameObject popup = GameObject.Instantiate(PopupListPrefab) as GameObject;
        popup.name = "ListScrollView";
        popup.transform.SetParent(currentPopupPanel.transform);
        popup.transform.localScale = new Vector3(1f,1f,1f);
        editPopupList_Component = popup.GetComponent<EditPopupList_V3>();
        editPopupList_Component.Appear();

        return popup;
    }

    //ポップアップを閉じるメソッド
    public void CloseDelegate(string itemID)
    {


        //アイテムの状態を変更
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
        // Empty, null or "0" clears the slot picture and sets the saved item id to 0.
        if (itemID == string.Empty || itemID == null || itemID == "0")
        {
            targetImage.texture = akiImage;
            LocalSaveData.m_quest_useItemId[ItemNum] = 0;
        }
        else
        {
            string file_path = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + itemID + ".png";
            Texture tex = IResTextureManager.getTexture(file_path);
            targetImage.texture = tex;
            // int.Parse throws on an id that is not a whole number, before the popup is closed.
            LocalSaveData.m_quest_useItemId[ItemNum] = int.Parse(itemID);
        }

        //ポップアップ閉じる
        editPopupList_Component.Disappear();
    }
}
