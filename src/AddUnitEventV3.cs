/*
 * A one-shot map event that spawns an enemy unit once its trigger fires. createObject copies the
 * spawn parameters, and isActive defers to the trigger that update advances. exec adds the unit
 * through UnitManagerV3 and takes the newest entry of that army's list as the spawned unit. It
 * applies the optional overwrite state and HP, places the draw object and marks the unit as a
 * destroy target when a kill mission names it. It then plays the spawn effect and sound and sets
 * m_end, so the body runs only once.
 */
using static PrilaLio.GameConnectProt;

/// <summary>
/// 三国志
/// マップ中の敵出現
/// </summary>
public class AddUnitEventV3 : EventManager.EventObjectInterface
{
    private UnitManager m_unitManager;
    private EventTrigger m_trigger;
    private bool m_end;

    private global::PrilaLio.GameConnectProt.battle_base_param m_param;
    private byte m_army;
    private byte m_stageType;
    private int m_camp;
    private short m_addLevel;
    /// <summary>
    /// -1 means no override, so the unit keeps whatever HP addUnit gave it.
    /// </summary>
    private long m_hp = -1;
    private OverwriteState m_state;

    public static AddUnitEventV3 createObject(UnitManager unit, byte army, global::PrilaLio.GameConnectProt.battle_base_param p, EventTrigger triggr, byte stage_type, short add, long hp = -1, OverwriteState state = null)
    {
        AddUnitEventV3 obj = new AddUnitEventV3();

        obj.m_param = p;
        obj.m_unitManager = unit;
        obj.m_trigger = triggr;
        obj.m_army = army;
        obj.m_stageType = stage_type;
        // The camp string is rebased by 11, so "12" becomes 1; int.Parse throws on a non-numeric
        // camp.
        obj.m_camp = int.Parse(p.camp) - 11;
        obj.m_addLevel = add;
        obj.m_hp = hp;
        obj.m_state = state;
        return obj;
    }

    public bool isEnd()
    {
        return m_end;
    }

    public bool isActive()
    {
        return m_trigger.isTrigger();
    }

    public void exec(IResInput input)
    {
        if (!m_end)
        {
            // The unit is flagged as last whenever the stage type is nonzero or the parameters
            // mark a raid boss.
            bool isLast = m_stageType != 0 || m_param.raid_boss_flag != 0;
            ((UnitManagerV3)m_unitManager).addUnit(m_param, m_army, m_stageType, m_addLevel, isLast);
            // The spawned unit is read as the last element of the army list, which relies on
            // addUnit appending to the end.
            BattleUnitV3 unit = (BattleUnitV3)m_unitManager.getArrys(m_army)[m_unitManager.getArrys(m_army).Count - 1];
            if (m_state != null)
            {
                ((MachineParameter_V3)unit.m_machine).m_unit.setOverwrite(m_state);
            }
            if (m_hp != -1)
            {
                unit.m_nowHP = m_hp;
            }

            // The draw object sits at the unit's x, 15 lower on y, at depth -0.2, and Update
            // applies that position.
            unit.draw_obj.m_pos.Set(unit.m_pos.x, unit.m_pos.y - 15, -0.2f);
            unit.draw_obj.Update();

            Command_mission cm = BattleSceneV3._battleSceneV3Main.com_mis;
            for (int i = 0; i < cm.mission_type.Length; ++i)
            {
                // 今回撃破対象が存在するかを判定
                if ((cm.mission_type[i] == 3) || (cm.mission_type[i] == 4))
                {
                    // Mission types 3 and 4 compare the unit's base ID with that mission's target
                    // condition; the first match marks the unit and stops the scan.
                    if (unit.m_machine.m_baseUnit.getID() == cm.target_condition[i])
                    {
                        unit.m_IsDestroyTargetUnit = true;
                        break;
                    }
                }
            }

            BattleScene.getEffectObjManager().add(AddUnitEffect.createObject(unit));
            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(8), 0);
            m_end = true;
        }
    }

    public int getPriority()
    {
        return 1000;
    }

    public byte getChengeMode()
    {
        return 0;
    }

    public void draw()
    {
    }

    public bool isAddUnit()
    {
        return true;
    }

    public void update()
    {
        // The trigger advances on every update, which keeps isActive current for the event
        // manager.
        m_trigger.update();
    }
}
