/*
 * Coordinates the battle item slots on the quest information screen with the saved selection in
 * GlobalDatas_V3.m_userdata.m_questItemId. Each QuestInformationItem_V3 slot asks it whether an
 * item is usable, for the base and digit textures, and to clear duplicates. UpdateSaveFile copies
 * the slot IDs back into the save array and writes the file only when something changed.
 */
using System.Linq;
using UnityEngine;
using ALVEDEX.Scene.Common.Quest;

public class QuestInformationItemManager_V3 : MonoBehaviour
{
    [SerializeField]
    private QuestInformationItem_V3[] m_items;
    [SerializeField]
    private Texture2D m_texture;
    [SerializeField]
    private Texture2D[] m_numberTextures;

    private static readonly int[] USE_ITEM_V3 = new int[]
    {
        80000901,
        80000902,
        80000903,
        80000904,
        80000905,
        80000906,
    };

    /// <summary>
    /// 今来ているバトジェネ2部以降のバトルで使用できるバトルアイテムは　かどうか
    /// </summary>
    /// <param name="itemId"></param>
    /// <returns></returns>
    public bool CanVer3BatteUseItem(int itemId)
    {
        // Only the six IDs listed in USE_ITEM_V3 count as usable.
        return USE_ITEM_V3.Any((_itemId => _itemId == itemId));
    }

    public void CheckSameItem(int index, int itemId)
    {
        // Items are grouped by ID divided by 100; for example, 1234501 and 1234599 share base
        // 12345, so choosing one clears every other slot holding that base.
        int itemBaseId = itemId / 100;

        for(int i = 0;i < m_items.Length;i++)
        {
            if (i == index) continue;

            if (itemBaseId == m_items[i].GetItemId() / 100) m_items[i].Remove();
        }

        int[] reelIds = GlobalDatas_V3.m_userdata.m_questItemId;
        // Saved entries beyond the slot count are checked too, and zeroed when they share the
        // base.
        for(int i = m_items.Length;i < reelIds.Length;i++)
        {
            if (itemBaseId == reelIds[i] / 100) reelIds[i] = 0;
        }
    }

    public void SetImages()
    {
        for(int i = 0;i < m_items.Length;i++)
        {
            m_items[i].SetImage();
        }
    }

    public void UpdateSaveFile()
    {
        var isChanged = false;
        var reelIds = GlobalDatas_V3.m_userdata.m_questItemId;

        // Only indices present in both arrays are copied; extra saved entries stay untouched.
        var minCount = Mathf.Min(reelIds.Length, m_items.Length);

        for(int i = 0; i < minCount;i++)
        {
            var itemId = m_items[i].GetItemId();
            // Once a difference is found, isChanged stays true, and copying still continues for
            // every index.
            if (!isChanged) isChanged = !(reelIds[i] == itemId);
            reelIds[i] = itemId;
        }

        if (isChanged)//変更されているときのみ
            LocalSaveData_V3.save_file();
    }

    public Texture2D GetBaseTexture()
    {
        return m_texture;
    }

    public bool IsSelectItem(int itemId)
    {
        if (itemId == 0)
            return false;   

        for (int i = 0; i < m_items.Length; i++)
        {
            var beforeItemId = m_items[i].GetItemId();

            if (beforeItemId == 0)
                continue;

            if (beforeItemId == itemId)
            {
                return true;
            }
        }

        return false;
    }

    public Texture2D GetNumberTexture(int no)
    {
        // The index is clamped, so -3 gives the texture for 0 and 12 the one for 9; the array
        // needs ten entries.
        return m_numberTextures[Mathf.Clamp(no, 0, 9)];
    }

    public int GetItemCount()
    {
        return m_items.Length;
    }
}
