/*
 * Holds the development and task lists that callers hand over, each split by a type byte. Type 0
 * goes to the unit lists and any other value to the char lists. Each overload also stores the
 * callback for its kind. That callback replaces the earlier one whichever type is passed, so the
 * last call wins.
 */
using UnityEngine;
using System.Collections.Generic;
using static PrilaLio.GameConnectProt;
using PrilaLio;

public class DevelopListScroll_V3 : MonoBehaviour
{
    [SerializeField] Transform content;
    [SerializeField] GameObject developIconPrefab;
    [SerializeField] ListLimit_V3 listLimit;
    [SerializeField] DevelopListSortPopup_V3 listSort;
    [SerializeField] List<GameObject> tabGrayList = new List<GameObject>();
    public EditListScroll_V3.ListMember viewName;

    private List<v3_create_data> charIconDatas = new List<v3_create_data>();
    private List<v3_create_data> unitIconDatas = new List<v3_create_data>();
    private List<v3_task_data> charTaskDatas = new List<v3_task_data>();
    private List<v3_task_data> unitTaskDatas = new List<v3_task_data>();
    EditIcon_V3.GetItemID developDelegate;
    EditIcon_V3.GetItemID taskDelegate;
    byte iconType;
    int createNum;


    /// <summary>
    /// 開発データ用のデータセット
    /// </summary>
    public void SetDatas(List<v3_create_data> IconList, byte type, EditIcon_V3.GetItemID callBack)
    {
        developDelegate = callBack;

        if (type == 0)
        {
            // Keeps the caller's list object itself, so later changes the caller makes to it show
            // up here too.
            this.unitIconDatas = IconList;
        }
        else
        {
            this.charIconDatas = IconList;
        }
    }

    /// <summary>
    /// タスクデータ用のデータセット
    /// </summary>
    public void SetDatas(List<v3_task_data> taskList, byte type, EditIcon_V3.GetItemID callBack)
    {
        taskDelegate = callBack;

        if (type == 0)
        {
            this.unitTaskDatas = taskList;
        }
        else
        {
            this.charTaskDatas = taskList;
        }
    }
}
