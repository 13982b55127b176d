/*
 * Sorts lists of ListIconData_V3 for display, and classifies core items by their numeric ID
 * strings. getSortData maps an integer sort kind and direction onto one of the per-field sort
 * methods. Each of those sorts the given list in place with List.Sort, using a comparison built on
 * CompareBySort, and returns that same list. CompareBySort ranks items by summed weights, so state
 * flags outrank the chosen field and ID breaks the remaining ties. The core helpers parse the ID
 * string to a long, choose Unit or Character by range, then map sub-ranges to a CoreType.
 */
using System;
using System.Collections.Generic;

public class ListContent_V3 {
    /// <summary>
    /// Integer values of these members are what getSortData receives as kind. No member leads to
    /// getCanStepUpSortListIconDatas, so that sort runs only when it is called directly.
    /// </summary>
    public enum SortKind {
        Level, Attack, Defense, Avoid, Reality, Cost, Wake, NeedWake, ID
    }

    /// <summary>
    /// Ascending is 0 and Deascending is 1. The sort methods test only for Ascending, so any other
    /// integer takes their second branch.
    /// </summary>
    public enum SortAccording {
        Ascending, Deascending
    }

    /// <summary>
    /// Series_Unit and Series_Character are the fallbacks returned when an ID falls in none of the
    /// numbered bands.
    /// </summary>
    public enum CoreType {
        Hp, Hit, Attack_Close, Attack_Middle, Attack_Far, Defense, Abs, Speed, Series_Unit, Series_Character
    }
    
    /// <summary>
    /// GetCoreAttribute returns this to choose which of the two band tables GetCoreTypeById uses.
    /// </summary>
    public enum CoreAttribute {
        Unit, Character
    }

    // 排序显示部分
    public static List<ListIconData_V3> getSortData (List<ListIconData_V3> datas, int kind, int according) {
        // This stays empty when kind matches no SortKind member, so an unknown kind yields a new
        // empty list rather than the input list.
        List<ListIconData_V3> returnDatas = new List<ListIconData_V3>();
        switch ((ListContent_V3.SortKind)kind)
        {
            case ListContent_V3.SortKind.Level:
                returnDatas = getLevelSortListIconDatas (datas, (ListContent_V3.SortAccording)according);
                break;
            case ListContent_V3.SortKind.Attack:
                returnDatas = getAttackSortListIconDatas (datas, (ListContent_V3.SortAccording)according);
                break;
            case ListContent_V3.SortKind.Defense:
                returnDatas = getDefenseSortListIconDatas (datas, (ListContent_V3.SortAccording)according);
                break;
            case ListContent_V3.SortKind.Avoid:
                returnDatas = getAvoidSortListIconDatas (datas, (ListContent_V3.SortAccording)according);
                break;
            case ListContent_V3.SortKind.Reality:
                returnDatas = getRealitySortListIconDatas (datas, (ListContent_V3.SortAccording)according);
                break;
            case ListContent_V3.SortKind.Cost:
                returnDatas = getCostSortListIconDatas (datas, (ListContent_V3.SortAccording)according);
                break;
            case ListContent_V3.SortKind.Wake:
                returnDatas = getWakeSortListIconDatas (datas, (ListContent_V3.SortAccording)according);
                break;
            case ListContent_V3.SortKind.NeedWake:
                returnDatas = getNeedWakeSortListIconDatas (datas, (ListContent_V3.SortAccording)according);
                break;
            case ListContent_V3.SortKind.ID:
                returnDatas = getIDSortListIconDatas (datas, (ListContent_V3.SortAccording)according);
                break;
        }
        return returnDatas;
    }
    
    public static List<ListIconData_V3> getLevelSortListIconDatas(List<ListIconData_V3> datas, ListContent_V3.SortAccording according) {
        // The Ascending branch passes the values swapped. For a.Level 5 and b.Level 3, asort is 3
        // and bsort is 5, so a gets the +10 and is placed before b, which puts the larger value
        // first. The else branch puts the smaller value first. Every field sort below follows this
        // pattern except the CanStepUp one.
        if((int)according == (int)ListContent_V3.SortAccording.Ascending) {
            // The caller's list is reordered in place, and the returned reference is that same
            // list.
            datas.Sort(
                delegate(ListIconData_V3 a, ListIconData_V3 b) {
                    return CompareBySort(a, b, b.Level, a.Level);
                }
            );
        }else {
            datas.Sort(
                delegate(ListIconData_V3 a, ListIconData_V3 b) {
                    return CompareBySort(a, b, a.Level, b.Level);
                }
            );
        }
        return datas;
    }

    public static List<ListIconData_V3> getAttackSortListIconDatas(List<ListIconData_V3> datas, ListContent_V3.SortAccording according) {
        if((int)according == (int)ListContent_V3.SortAccording.Ascending) {
            datas.Sort(
                delegate(ListIconData_V3 a, ListIconData_V3 b) {
                    return CompareBySort(a, b, b.WeaponAttack, a.WeaponAttack);
                }
            );
        }else {
            datas.Sort(
                delegate(ListIconData_V3 a, ListIconData_V3 b) {
                    return CompareBySort(a, b, a.WeaponAttack, b.WeaponAttack);
                }
            );
        }
        return datas;
    }

    public static List<ListIconData_V3> getDefenseSortListIconDatas(List<ListIconData_V3> datas, ListContent_V3.SortAccording according) {
        if((int)according == (int)ListContent_V3.SortAccording.Ascending) {
            datas.Sort(
                delegate(ListIconData_V3 a, ListIconData_V3 b) {
                    return CompareBySort(a, b, b.Defense, a.Defense);
                }
            );
        }else {
            datas.Sort(
                delegate(ListIconData_V3 a, ListIconData_V3 b) {
                    return CompareBySort(a, b, a.Defense, b.Defense);
                }
            );
        }
        return datas;
    }

    public static List<ListIconData_V3> getAvoidSortListIconDatas(List<ListIconData_V3> datas, ListContent_V3.SortAccording according) {
        if((int)according == (int)ListContent_V3.SortAccording.Ascending) {
            datas.Sort(
                delegate(ListIconData_V3 a, ListIconData_V3 b) {
                    return CompareBySort(a, b, b.Avoid, a.Avoid);
                }
            );
        }else {
            datas.Sort(
                delegate(ListIconData_V3 a, ListIconData_V3 b) {
                    return CompareBySort(a, b, a.Avoid, b.Avoid);
                }
            );
        }
        return datas;
    }

    public static List<ListIconData_V3> getRealitySortListIconDatas(List<ListIconData_V3> datas, ListContent_V3.SortAccording according) {
        if((int)according == (int)ListContent_V3.SortAccording.Ascending) {
            datas.Sort(
                delegate(ListIconData_V3 a, ListIconData_V3 b) {
                    return CompareBySort(a, b, b.Reality, a.Reality);
                }
            );
        }else {
            datas.Sort(
                delegate(ListIconData_V3 a, ListIconData_V3 b) {
                    return CompareBySort(a, b, a.Reality, b.Reality);
                }
            );
        }
        return datas;
    }

    public static List<ListIconData_V3> getCostSortListIconDatas(List<ListIconData_V3> datas, ListContent_V3.SortAccording according){
        if((int)according == (int)ListContent_V3.SortAccording.Ascending) {
            datas.Sort(
                delegate(ListIconData_V3 a, ListIconData_V3 b) {
                    return CompareBySort(a, b, b.Cost, a.Cost);
                }
            );
        }else {
            datas.Sort(
                delegate(ListIconData_V3 a, ListIconData_V3 b) {
                    return CompareBySort(a, b, a.Cost, b.Cost);
                }
            );
        }
        return datas;
    }

    public static List<ListIconData_V3> getWakeSortListIconDatas(List<ListIconData_V3> datas, ListContent_V3.SortAccording according) {
        if((int)according == (int)ListContent_V3.SortAccording.Ascending) {
            datas.Sort(
                delegate(ListIconData_V3 a, ListIconData_V3 b) {
                    return CompareBySort(a, b, b.Wake, a.Wake);
                }
            );
        }else {
            datas.Sort(
                delegate(ListIconData_V3 a, ListIconData_V3 b) {
                    return CompareBySort(a, b, a.Wake, b.Wake);
                }
            );
        }
        return datas;
    }

    public static List<ListIconData_V3> getNeedWakeSortListIconDatas(List<ListIconData_V3> datas, ListContent_V3.SortAccording according) {
        if((int)according == (int)ListContent_V3.SortAccording.Ascending) {
            datas.Sort(
                delegate(ListIconData_V3 a, ListIconData_V3 b) {
                    return CompareBySort(a, b, b.NeedWake, a.NeedWake);
                }
            );
        }else {
            datas.Sort(
                delegate(ListIconData_V3 a, ListIconData_V3 b) {
                    return CompareBySort(a, b, a.NeedWake, b.NeedWake);
                }
            );
        }
        return datas;
    }
    /// <summary>
    /// 排序需要在升级界面显示的可升级武将
    /// </summary>
    /// <param name="datas"></param>
    /// <param name="according"></param>
    /// <returns></returns>
    public static List<ListIconData_V3> getCanStepUpSortListIconDatas(List<ListIconData_V3> datas, ListContent_V3.SortAccording according) {
        // Here a's value is passed first under Ascending, the reverse of the other field sorts.
        // The smaller CanStepUp value gets the +10 and sorts first, and the else branch puts the
        // larger first.
        if((int)according == (int)ListContent_V3.SortAccording.Ascending) {
            datas.Sort(
                delegate(ListIconData_V3 a, ListIconData_V3 b) {
                    return CompareBySort(a, b, a.CanStepUp, b.CanStepUp);
                }
            );
        }else {
            datas.Sort(
                delegate(ListIconData_V3 a, ListIconData_V3 b) {
                    return CompareBySort(a, b, b.CanStepUp, a.CanStepUp);
                }
            );
        }
        return datas;
    }

    public static List<ListIconData_V3> getIDSortListIconDatas(List<ListIconData_V3> datas, ListContent_V3.SortAccording according) {
        if((int)according == (int)ListContent_V3.SortAccording.Ascending) {
            datas.Sort(
                delegate(ListIconData_V3 a, ListIconData_V3 b) {
                    return CompareBySort(a, b, b.ID, a.ID);
                }
            );
        }else {
            datas.Sort(
                delegate(ListIconData_V3 a, ListIconData_V3 b) {
                    return CompareBySort(a, b, a.ID, b.ID);
                }
            );
        }
        return datas;
    }

	/// <summary>
    /// 为升级界面的武将加遮罩,故这里的比较需要将没有遮罩的放到前面.
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <param name="asort"></param>
    /// <param name="bsort"></param>
    /// <returns></returns>
	private static int CompareBySort(ListIconData_V3 a, ListIconData_V3 b, long asort, long bsort)
    {
        // Each weight exceeds the sum of all lower ones (1000 > 100+10+1, 100 > 10+1), so EditUsed
        // decides first, then Lock, then the field value, then ID. Only one side can win the value
        // term or the ID term. Example with equal flags, asort 3 < bsort 5, a.ID 20 > b.ID 10:
        // aweight is 11, bweight is 0, the result is -11, and a sorts first.
        Int32 aweight = (a.EditUsed ? 1000 : 0) + (a.Lock ? 100 : 0) + (asort < bsort ? 10 : 0) + (a.ID > b.ID ? 1 : 0);
        Int32 bweight = (b.EditUsed ? 1000 : 0) + (b.Lock ? 100 : 0) + (bsort < asort ? 10 : 0) + (b.ID > a.ID ? 1 : 0);
		// The scene name is read on every comparison. In StepUpScene_V3 both weights are replaced,
		// so EditUsed and Lock no longer count and the masking flag takes the top weight of 100.
		if (UnityEngine.Application.loadedLevelName == "StepUpScene_V3") {
			aweight = (a.isMasking ? 0 : 100) + (asort < bsort ? 10 : 0) + (a.ID > b.ID ? 1 : 0);
			bweight = (b.isMasking ? 0 : 100) + (bsort < asort ? 10 : 0) + (b.ID > a.ID ? 1 : 0);
		}
        // A positive result places b first. The result is zero only when the flags, the values and
        // the IDs all match, and List.Sort then guarantees no order between the two items.
        return bweight - aweight;
    }

    /// <summary>
    /// 获取当前用户拥有我的全部Core(基板)数据
    /// </summary>
    /// <returns></returns>
    public static List<V3ItemData> getAllUserCoreItemDataList(){
        List<V3ItemData> lists = new List<V3ItemData>();
        // For each owned item, the whole core info list is scanned, and the item is added once per
        // matching entry. The output keeps the order of m_v3Items and leaves out items with no
        // match. An ID listed twice in m_coreInfoList adds the item twice.
        foreach(var item in GlobalDatas_V3.m_userdata.m_v3Items){
            foreach(var coreinfo in DataBaseV3Item.m_coreInfoList){
                if(coreinfo.ID == item.id){
                    lists.Add(item);
                }
            }
        }
        return lists;
    }

    /// <summary>
    /// 获取Core类型（6000000100_7000000600）
    /// </summary>
    /// <returns></returns>
    public static CoreType GetCoreTypeById(string coreId){
        //先拿到Core的属性，机体和武将在ID大小上有区分
        CoreAttribute attribute = GetCoreAttribute(coreId);
        // Every ID that is not Unit goes to the character table. An ID such as 9000000150 matches
        // none of its 7000000xxx bands there and yields Series_Character.
        if(attribute == CoreAttribute.Unit){
            return GetUnitCoreTypeById(coreId);
        }
        return GetCharacterCoreTypeById(coreId);
    }

    /// <summary>
    /// 获取Core类型（6000000100_6000000800）
    /// </summary>
    /// <returns></returns>
    private static CoreType GetUnitCoreTypeById(string coreId){
        // long.Parse throws on a null, non-numeric or out-of-range string, so coreId must be a
        // plain integer string.
        long id = long.Parse(coreId);
        // Bounds are exclusive at both ends. 6000000150 gives Hit, while 6000000100 and 6000000199
        // match no band and fall through to Series_Unit.
        if(id>6000000100 && id<6000000199){
            return CoreType.Hit;
        }
        if(id>6000000200 && id<6000000299){
            return CoreType.Attack_Close;
        }
        if(id>6000000300 && id<6000000399){
            return CoreType.Attack_Middle;
        }
        if(id>6000000400 && id<6000000499){
            return CoreType.Attack_Far;
        }
        if(id>6000000500 && id<6000000599){
            return CoreType.Defense;
        }
        if(id>6000000600 && id<6000000699){
            return CoreType.Abs;
        }
        if(id>6000000700 && id<6000000799){
            return CoreType.Speed;
        }
        if(id>6000000800 && id<6000000899){
            return CoreType.Hp;
        }
        // Any Unit ID outside the eight bands reaches this line, for example 6000001000 or
        // 8000000150.
        return CoreType.Series_Unit;
    }

    /// <summary>
    /// 获取Core类型（7000000100_7000000600）
    /// </summary>
    /// <returns></returns>
    private static CoreType GetCharacterCoreTypeById(string coreId){
        long id = long.Parse(coreId);
        // The bounds are exclusive like those in the unit table, but there are only six bands, and
        // none of them gives Speed or Hp.
        if(id>7000000100 && id<7000000199){
            return CoreType.Hit;
        }
        if(id>7000000200 && id<7000000299){
            return CoreType.Attack_Close;
        }
        if(id>7000000300 && id<7000000399){
            return CoreType.Attack_Middle;
        }
        if(id>7000000400 && id<7000000499){
            return CoreType.Attack_Far;
        }
        if(id>7000000500 && id<7000000599){
            return CoreType.Defense;
        }
        if(id>7000000600 && id<7000000699){
            return CoreType.Abs;
        }
        // This covers every Character ID outside the six bands, including all IDs of 9000000000 or
        // more.
        return CoreType.Series_Character;
    }

    /// <summary>
    /// 获取Core属性（Unit机体OR Character武将）
    /// </summary>
    /// <returns></returns>
    public static CoreAttribute GetCoreAttribute(string coreId){
        // There are four ranges. Below 7000000000 is Unit, 7000000000 to 7999999999 is Character,
        // 8000000000 to 8999999999 is Unit, and 9000000000 or more is Character. Negative IDs
        // count as Unit.
        long id = long.Parse(coreId);
        if(id< 8000000000){
            if(id >= 7000000000){
                return CoreAttribute.Character;
            }else{
                return CoreAttribute.Unit;
            }
        }else{
            if(id >= 9000000000){
                return CoreAttribute.Character;
            }else{
                return CoreAttribute.Unit;
            }
        }
    }
}
