/*
 * Holds per-icon state for arousal material selection. SetState records quest progress, and
 * SetMutual records compatibility flags and picks at most one indicator image by priority. Each
 * flag is stored as a byte, 1 for true and 0 for false.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArousalIconControll_V3 : MonoBehaviour {

    /// <summary>
    /// クエストの進行状態を保持        v1.1.1で追加
    /// </summary>
    [System.NonSerialized]
    public byte taskFlg = 0;

    /// <summary>
    /// 相性のコメントの有無
    /// </summary>
    [System.NonSerialized]
    public byte proprietyFlg = 0;

    /// <summary>
    /// クエストが完了済みかどうか      v1.1.1で追加
    /// </summary>
    [System.NonSerialized]
    public byte completedFlg = 0;

    /// <summary>
    /// 覚醒済みかどうか（1：覚醒済み、0：未覚醒）
    /// </summary>
    [System.NonSerialized]
    public byte arousalMaxFlg = 0;

    /// <summary>
    /// 未覚醒で、ベルトが上がらない場合。
    /// </summary>
    [System.NonSerialized]
    public byte lowLevelFlg = 0;

    /// <summary>
    /// 未覚醒で、素材が足りない場合。
    /// </summary>
    [System.NonSerialized]
    public byte materialFlg = 0;

    /// <summary>
    /// タスクD用の覚醒クエストのランク
    /// </summary>
    [System.NonSerialized]
    public int wakeRank = 0;

    /// <summary>
    /// タスクD用の覚醒クエストのID
    /// </summary>
    [System.NonSerialized]
    public long appliID = 0;

    [System.NonSerialized]
    public int seriesNum = 0;


    /// <summary>
    /// 状態を設定(自身が選択されたきに素材選択から呼び出す)
    /// </summary>
    /// <param name="_completedFlg">クエストの完了（タスクD）</param>
    /// <param name="_taskFlg">クエストの進行状態(タスクD)</param>
    public void SetState(int _wakeRank, long _appliID, int _seriesNum, bool _completedFlg = false, bool _taskFlg = false)
    {
        appliID = _appliID;
        wakeRank = _wakeRank;
        seriesNum = _seriesNum;
        taskFlg = _taskFlg ? (byte)1 : (byte)0;
        completedFlg = _completedFlg ? (byte)1 : (byte)0;
    }

    /// <summary>
    /// 状態を設定(自身が選択されたきに素材選択から呼び出す)
    /// </summary>
    /// <param name="_arousalMaxFlg">覚醒済みかどうか</param>
    /// <param name="_lowLevelFlg">ベルトが上がらない</param>
    /// <param name="_materialFlg">素材が足りない</param>
    public void SetMutual(bool _arousalMaxFlg, bool _lowLevelFlg, bool _materialFlg)
    {
        // proprietyFlg is cleared first, so it is 1 only when this call meets none of the three
        // conditions, and a value from an earlier call does not carry over.
        proprietyFlg = 0;
        arousalMaxFlg = _arousalMaxFlg ? (byte)1 : (byte)0;
        lowLevelFlg = _lowLevelFlg ? (byte)1 : (byte)0;
        materialFlg = _materialFlg ? (byte)1 : (byte)0;
        // The checks run in priority order: awakened beats low level, which beats missing
        // materials, so at most one image goes to AddMutual. Example: true, true, false adds only
        // MaxImage, while lowLevelFlg is still set to 1.
        if (_arousalMaxFlg)
        {
            // Needs a MutualController_V3 on this object and a child at MutualPanel/MaxImage; if
            // either is missing, this call throws.
            GetComponent<MutualController_V3>().AddMutual(transform.FindChild("MutualPanel/MaxImage").gameObject);
        }
        else if (_lowLevelFlg)
        {
            GetComponent<MutualController_V3>().AddMutual(transform.FindChild("MutualPanel/LowLevelImage").gameObject);
        }
        else if (_materialFlg)
        {
            GetComponent<MutualController_V3>().AddMutual(transform.FindChild("MutualPanel/MaterialImage").gameObject);
        }
        else
        {
            proprietyFlg = 1;//どのフラグでもない場合はprepertyフラグを立てる
        }
    }
}
