/*
 * Fills the item selection list: setScrollView keeps only the player's items whose ids are in the
 * quest item table, builds display data for each from the item database and the player's save
 * data, and init instantiates one icon per entry. An icon is selectable only while fewer quest
 * slots use that item than the player owns, so it is masked once every owned copy is assigned to a
 * slot.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class QuestInfoScrollList_V3 : MonoBehaviour
{
    private const float SmallIconCellWidth = 75f;
    private const float SmallIconCellHeight = 75f;

    [SerializeField]
    private Transform content;
    [SerializeField]
    private GameObject listIconObj;

    public void setScrollView(List<ItemData> datas,EditIcon_V3.GetItemID closeDelegate)
    {
        List<ListIconData_V3> list = new List<ListIconData_V3>();

        List<string> itemIDStack = new List<string>();

        List<int> InventryItemId = new List<int>();
        //調査できるアイテムIDのみ取得して
        foreach(int element in ItemList2.QuestItem_id){
            InventryItemId.Add(element);
        }

        foreach (ItemData element in datas)
        {
            //クエストで使えるアイテムなら
            if (InventryItemId.Contains(element.id))
            {

                //アイテムクエストの一覧を生成
                ListIconData_V3 iconContent = new ListIconData_V3();

                string file_path = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + element.id + ".png";
                Texture tex = IResTextureManager.getTexture(file_path);
                iconContent.texture = tex;
                iconContent.Level = 0;
                iconContent.Lock = false;
                //购买了
                iconContent.Status = 1;

                //ユーザー持ってるアイテムデータ
                ItemData local = GlobalDatas.m_userdata.searchItemIDItemSaveData(element.id);
                //アイテムデータのテーブル読み込む
                DataBaseItem.ItemInfo iteminfo = DataBaseItem.searchIDInfo(element.id);

                iconContent.ID = element.id;
                Debug.Log("Name : " + iteminfo.Name  + "/ID : " + iconContent.ID);
                // Level carries the owned count, replacing the 0 set above.
                iconContent.Level = local.m_num;
                iconContent.ItemTitle = iteminfo.Name ;
                iconContent.ItemInformation = iteminfo.Description;
                //アイコンのページ
                iconContent.texture = tex;
                iconContent.kind =ListIconData_V3.Kind.Item;
                list.Add(iconContent);
                // Kept in the same order as list, because init pairs the two lists by index.
                itemIDStack.Add(element.id.ToString());
            }

        }

        // Sets 75 by 75 cells before any icon is added.
        content.GetComponent<GridLayoutGroup>().cellSize = new Vector2(SmallIconCellWidth, SmallIconCellHeight);

        init(list, itemIDStack, closeDelegate);
    }

    //リスト要素の初期化
    public void init(List<ListIconData_V3> iconDatas,List<string> itemIDDatas, EditIcon_V3.GetItemID closeDelegate)
    {

        Dictionary<string, object> list = new Dictionary<string, object>();

        for (int i = 0; i < iconDatas.Count; i++)
        {

            GameObject icon = Instantiate(listIconObj) as GameObject;
            icon.transform.SetParent(content);

            icon.transform.localPosition = new Vector3(0, 0, 0);
            icon.transform.localScale = new Vector3(1, 1, 1);
            icon.gameObject.name = "ListIcon";


            // Both components read entry i, so iconDatas and itemIDDatas must match in length and
            // order.
            icon.GetComponent<EditIcon_V3>().itemID = itemIDDatas[i];
            icon.GetComponent<ListIcon_V3>().data = iconDatas[i];
            icon.GetComponent<ListIcon_V3>().UpdateIcon();



            // Counts how many quest slots already hold this id, comparing as strings.
            int useNum = 0;
            foreach (int itemid in LocalSaveData.m_quest_useItemId)
            {
                if (itemIDDatas[i] == itemid.ToString())
                {
                    useNum++;
                }
            }

            //持ってるアイテム数を取得
            ItemData ItemInfo = GlobalDatas.m_userdata.searchItemIDItemSaveData(int.Parse(itemIDDatas[i]));


            ///表示しているアイテムと、実際にもっているアイテム数を比較して
            ///アニメーションするか判断する


            //使用数が所持数より少ないなら
            if (useNum < ItemInfo.m_num)
            {
                // Example: two owned and one slot in use gives useNum 1 < 2, so the icon gets the
                // callback and its mask is hidden; with both slots used it stays masked and no
                // callback is set.
                icon.GetComponent<EditIcon_V3>().getItemID = closeDelegate;
                icon.transform.FindChild("Mask").gameObject.SetActive(false);
            }
            else
            {
                icon.transform.FindChild("Mask").gameObject.SetActive(true);
            }



        }
    }
}
