/*
 * Holds one queued spawn of a battle unit until its trigger fires. createObject copies the spawn
 * data into a fresh instance, and the event manager polls isActive and update. exec then adds the
 * unit, applies any overwrite state or fixed HP to it, positions its sprite and plays the spawn
 * effect and sound. After that first exec the m_end flag makes later calls do nothing, and isEnd
 * reports true.
 */
using static PrilaLio.GameConnectProt;
using UnityEngine;

public class AddUnitEvent : EventManager.EventObjectInterface
{
	private UnitManager								m_unitManager;
	private EventTrigger							m_trigger;
	private bool									m_end;
	/// <summary>
	/// A value of -1 means the HP set by addUnit is kept; any other value replaces it.
	/// </summary>
	private long									m_hp = -1;
	private battle_base_param						m_param;
	private byte									m_army;
	private byte									m_stageType;
	private int										m_camp;
	private short									m_addLevel;
	private OverwriteState							m_state;

	public AddUnitEvent()
	{
	}

	public static AddUnitEvent createObject(UnitManager unit,byte army,battle_base_param p,EventTrigger triggr,byte stage_type,short add,long hp = -1,OverwriteState state = null)
	{
		AddUnitEvent obj = new AddUnitEvent();
		obj.m_param = p;
		obj.m_unitManager = unit;
		obj.m_trigger = triggr;
		obj.m_army = army;
		obj.m_stageType = stage_type;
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
		if(!m_end)
		{
			// The last argument is true when the stage type is non-zero or the parameter carries a
			// raid boss flag.
			m_unitManager.addUnit(m_param,m_army,m_stageType,m_addLevel,(m_stageType != 0 || m_param.raid_boss_flag != 0));
			// Reads the last entry of this army's list, relying on addUnit having appended the new
			// unit there.
			BattleUnit unit = m_unitManager.getArrys(m_army)[m_unitManager.getArrys(m_army).Count - 1];

			if(m_state != null)
			{
				unit.m_machine.m_unit.setOverwrite(m_state);
			}

			if(m_hp != -1)
			{
				unit.m_nowHP = m_hp;
			}

			unit.draw_obj.m_pos.Set(unit.m_pos.x,unit.m_pos.y - 15,-0.2f);
			unit.draw_obj.Update();
			BattleScene.getEffectObjManager().add(AddUnitEffect.createObject(unit));
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(8),0);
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

	/// <summary>
	/// Forwards to the trigger so that the result of isActive can change between frames.
	/// </summary>
	public void update()
	{
		m_trigger.update();
	}
}
