/*
 * Represents one battle item slot. It shows the saved item's icon and owned count, opens the
 * shared edit list popup to choose another item, and takes the choice back in OnPushIconDelegate.
 * The chosen ID is kept in m_itemId, which QuestInformationItemManager_V3 reads for saving and
 * clears through Remove when another slot picks an item of the same base.
 */
using System.Linq;
using UnityEngine;

public class QuestInformationItem_V3 : MonoBehaviour
{
    [SerializeField]
    private QuestInformationItemManager_V3 m_itemManager;
    [SerializeField]
    private int m_index;
    [SerializeField]
    private GameObject m_listPopupPanel;
    [SerializeField]
    private EditPopupList_V3 m_listPopup;
    [SerializeField]
    private UnityEngine.UI.RawImage m_image;
    [SerializeField]
    private UnityEngine.UI.Button m_removeButton;
    [SerializeField]
    private GameObject m_removeButtonGrayPanel;
    [SerializeField]
    private QuestInformationItemNumber_V3 m_number;
    private int m_itemId;

    private void Start()
    {
        m_number.DisableTo();
    }

    public void SetImage()
    {
        var itemId = GlobalDatas_V3.m_userdata.m_questItemId[m_index];
        var data = GlobalDatas.m_userdata.searchItemIDItemSaveData(itemId);
        // The slot is filled only for an owned item with a positive count that is in the usable
        // list; otherwise the count display is hidden and the method returns early.
        if (data == null || data.m_num <= 0 || !m_itemManager.CanVer3BatteUseItem(data.id))
        {
            m_number.DisableTo();
            return;
        }

        m_itemId = data.id;
        UpdateTexture();
    }

    private void UpdateTexture()
    {
        var path = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + m_itemId + ".png";
        m_image.texture = IResTextureManager.getTexture(path);
        // The count is looked up in the owned item list; if the ID is not there, the icon is set
        // but the count display is left as it was.
        var data = GlobalDatas.m_userdata.m_items.FirstOrDefault(_item => _item.id == m_itemId);
        if (data == null) return;

        m_number.SetNumber(data.m_num);
    }

    public void OnPushIconDelegate(string itemId)
    {
        //今回選択したアイテムIDを記録して画面のリロード
        m_itemId = int.Parse(itemId);
        // An ID of 0 empties the slot and shows the base texture; any other ID refreshes the icon
        // and clears same-base items in other slots.
        if (m_itemId != 0)
        {
            UpdateTexture();
            m_itemManager.CheckSameItem(m_index, m_itemId);
        }
        else
        {
            m_image.texture = m_itemManager.GetBaseTexture();
            m_number.DisableTo();
        }
        m_listPopup.Disappear();
    }

    public void ShowItemPopup()
    {
        m_listPopupPanel.SetActive(true);
        m_listPopup.gameObject.SetActive(true);
        EditPageManager editManager = SingletonMonoBehaviour<EditPageManager>.Instance;
        // The edit manager is pointed at this slot and switched to item mode before its list is
        // built, paged and shown.
        editManager.m_itemComponent = this;
        editManager.currentType = EditPageManager.EDITPAGETYPE.ITEM;
        editManager.CreateCurrentTypeList();
        editManager.isSubChara = false;
        editManager.isShipCrew = false;
        editManager.opUniqueID = "";
        editManager.unitUniqueID = "";
        editManager.SetCurrentListInfo();
        editManager.GoToIndexPage(1);
        m_listPopup.Appear();
        editManager.SetCurrentSortTitle();
        // Remove works only when the slot holds an item; otherwise the grey panel covers the
        // button.
        m_removeButton.enabled = (m_itemId != 0);
        m_removeButtonGrayPanel.SetActive(!m_removeButton.enabled);
        if(SingletonMonoBehaviour<SoundManager_V3>.Instance != null){
			SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
        }
        //ポップアップを開く
    }

    public int GetItemId()
    {
        return m_itemId;
    }

    public void Remove()
    {
        m_itemId = 0;
        m_image.texture = m_itemManager.GetBaseTexture();
    }
}
