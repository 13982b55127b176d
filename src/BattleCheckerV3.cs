/*
 * Keeps static per-battle tallies on top of BattleChecker's parameter object, and init must run
 * before a battle to reset them. addBreak counts each destroyed unit ID once and refreshes events.
 * It also records the break time and may roll a treasure-box drop, queued for CheckDropContainer
 * to hand out oldest first. setAddForceFlag records reinforcement flags per slot and registers the
 * matching reinforcement or special break events the first time a slot turns on. addBreak and
 * setAddForceFlag do nothing while m_param is null.
 */
using System;
using System.Collections.Generic;
using static PrilaLio.GameConnectProt;
using IRes.Math;
using UnityEngine;

/// <summary>
/// battleのデータチェック用クラス
/// </summary>
class BattleCheckerV3 : BattleChecker
{
    //最大宝箱ドロップ数
    private const int MAX_GET_CONTAINER_COUNT = 8;

    //-----------------
    //staticフィールド
    //-----------------
    private static Dictionary<short, BattleUnitV3> dictBreakUnit = new Dictionary<short, BattleUnitV3>();
    /// <summary>
    /// Counts drops queued by addBreak this battle; once it reaches MAX_GET_CONTAINER_COUNT no
    /// further drops are rolled.
    /// </summary>
    private static int GetContainerCount = 0;
    private static List<ContainerDropInfo> ContainerDropList = new List<ContainerDropInfo>();

    //-----------------
    // staticプロパティ
    //-----------------
    public static int GetBreakCouont
    {
        // Returns 0 before init has created the parameter object.
        get
        {
            //三国志では陣みたいなもの
            return (BattleChecker.m_param != null) ? BattleChecker.m_param.breakNum : 0;
        }
    }

    //-----------------
    // staticメソッド
    //-----------------
    /// <summary>
    /// 初期化
    /// </summary>
    public static void init()
    {
        // Replaces the parameter object and the drop list and clears the break dictionary, so no
        // state carries over between battles.
        m_param = new BattleChecker.Parameter();
        GetContainerCount = 0;
        ContainerDropList = new List<ContainerDropInfo>();

        dictBreakUnit.Clear();
    }

    /// <summary>
    /// 破壊情報を追加
    /// BattleCheckerV3.cs
    /// </summary>
    /// <param name="breakunit">破壊されたユニット</param>
    public static void addBreak(BattleUnitV3 breakunit)
    {
        if (m_param == null)
        {
            return;
        }
        // ユニットを破る
        if (!dictBreakUnit.ContainsKey(breakunit.m_id))
        {
            // Each unit ID is counted once; a repeated ID only logs a warning and leaves breakNum
            // unchanged, but the event update and drop roll below still run.
            dictBreakUnit.Add(breakunit.m_id, breakunit);
            m_param.breakNum++;
        }
        else
        {
            Debug.LogWarning("repeat m_id: " + breakunit.m_id);
        }

        EventManagerV3 eventMng = (EventManagerV3)BattleScene.getEventManager();
        if (eventMng != null)
        {
            // Events are updated with a null input immediately after the break count changes.
            eventMng.updateEvent(null);
        }

        setEndBreakTime(m_param.time);

        // 宝箱ドロップ処理
        v3_battle_base_param battle_data = Array.Find(SingletonMonoBehaviour<BattleData_V3>.Instance.battle_base_params, (param) => param.appli_pos_id == breakunit.m_id.ToString());
        // The unit is matched to battle data by comparing appli_pos_id with its ID as a string.
        // For example, a trophy rate of 10 with a base rate of 2 gives 20, so a box drops when
        // getRandom(100) returns less than 20.
        if (battle_data != null && GetContainerCount < MAX_GET_CONTAINER_COUNT && (battle_data.trophy_appearance_rate * BattleSceneV3Main.container_drop_base_rate) > GameParameter.getRandom(100))
        {
            // Trophy types 1 to 4 map to the four box types; any other value keeps the silver
            // default.
            ContainerObjectV3.TYPE container_type = ContainerObjectV3.TYPE.SILVER;
            switch (battle_data.trophy_type)
            {
                case 1:
                    container_type = ContainerObjectV3.TYPE.SILVER;
                    break;
                case 2:
                    container_type = ContainerObjectV3.TYPE.GOLD;
                    break;
                case 3:
                    container_type = ContainerObjectV3.TYPE.HARO;
                    break;
                case 4:
                    container_type = ContainerObjectV3.TYPE.HARORAINBOW;
                    break;
                default: break;
            }
            GetContainerCount++;
            // The box is queued at the destroyed unit's position and tagged with the battle data's
            // pos_id.
            AddDropContainerList(container_type, breakunit.m_pos, battle_data.pos_id);
        }
    }

    /// <summary>
    /// 増援が来られるようにする・・・か？
    /// 三国志のみ
    /// </summary>
    /// <param name="f"></param>
    /// <param name="id"></param>
    public static void setAddForceFlag(bool f, int id)
    {
        if (m_param == null)
        {
            return;
        }
        // The general add_force flag is stored even when id is out of range below.
        m_param.add_force = f;
        if (m_param.add_force_list.Length <= id || id < 0)
        {
            return;
        }
        // Events are registered only on a slot's first false-to-true change, so repeated calls
        // with true do not stack events.
        if (!m_param.add_force_list[id] && f)
        {
            // Slot 9 (9 + 11 = 20) loads the "ggene_break" scripts; any other slot loads
            // "reinforcement_" plus id + 11, e.g. id 2 gives "reinforcement_13". Both script
            // events use priority 900.
            if (id + 11 == 20)
            {
                BattleScene.getEventManager().setEventObject(GBreakEvent.createObject(BattleScene.getUnitManager(), BattleScene.getScriptManager(), "ggene_break"));
                (BattleScene.getEventManager() as EventManagerV3).setEventObject(ScriptEventObjectV3.createObject(BattleScene.getScriptManager(), "ggene_break", BattleScene.getUnitManager(), 900));
            }
            else
            {
                (BattleScene.getEventManager() as EventManagerV3).setEventObject(ReinforcementEventV3.createObject(BattleScene.getUnitManager(), BattleScene.getScriptManager(), "reinforcement_" + (id + 11)));
                (BattleScene.getEventManager() as EventManagerV3).setEventObject(ScriptEventObjectV3.createObject(BattleScene.getScriptManager(), "reinforcement_" + (id + 11), BattleScene.getUnitManager(), 900));
            }
        }
        // OR-assignment means a slot, once set, stays true; passing false never clears it.
        m_param.add_force_list[id] |= f;
    }

    //-----------------
    // 宝箱ドロップ用
    //-----------------
    /// <summary>
    /// ドロップコンテナの情報
    /// </summary>
    public class ContainerDropInfo
    {
        public ContainerObjectV3.TYPE ContainerType;
        public IRes.Math.Vector2 ContainerPosition;
        public string ContainerDropUnitID;
    }

    /// <summary>
    /// ドロップコンテナがあったら返す。なかったらnullを返す。
    /// </summary>
    /// <returns></returns>
    public static ContainerDropInfo CheckDropContainer()
    {
        //あったら表示する
        if (ContainerDropList.Count != 0)
        {
            //配列がいっぱいか空かどうかわからない
            ContainerDropInfo returnData = ContainerDropList[0];
            //削除してやる
            ContainerDropList.Remove(returnData);
            // Entries come out oldest first, one per call, and each is removed as it is returned.
            return returnData;
        }

        return null;
    }

    /// <summary>
    /// Appends without checking or raising the drop count; only addBreak enforces the limit.
    /// </summary>
    public static void AddDropContainerList(ContainerObjectV3.TYPE type, IRes.Math.Vector2 position, string drop_unit_id)
    {
        ContainerDropInfo data = new ContainerDropInfo();
        data.ContainerType = type;
        data.ContainerPosition = position;
        data.ContainerDropUnitID = drop_unit_id;
        ContainerDropList.Add(data);
    }
}
