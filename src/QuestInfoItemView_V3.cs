/*
 * Holds four item list object slots and a list prefab; its click handler body is empty.
 */
using UnityEngine;

//クエスト説明画面のアイテムの画像表示を管理
public class QuestInfoItemView_V3 : MonoBehaviour
{

    [SerializeField]
    private GameObject[] ItemListObject = new GameObject[4];
    [SerializeField]
    private GameObject ItemListPrefab;

    void OnClickItemButton()
    {

    }
}
