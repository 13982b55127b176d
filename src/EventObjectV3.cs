/*
 * Holds a deferred reinforcement condition. main polls the trigger with the param's arguments, and
 * once it fires with a positive unit_id it sets the add-force flag and registers an
 * AddUnitEventV3.
 */
using static PrilaLio.GameConnectProt;
using IRes;
using ZenleVo;
using UnityEngine;


/**
*	イベントオブジェクト.
*/
public class EventObjectV3 : EventObject
{	
	private EventObjectV3(battle_base_param p, byte stage_type , short add , long hp , OverwriteState state)
		: base(p, stage_type, add, hp, state)
	{}

	public static EventObjectV3 createObject(battle_base_param p, byte stage_type, short add , long hp = -1, OverwriteState state = null)
	{
		return new EventObjectV3(p, stage_type, add, hp, state);
	}
	
	/// <summary>
	/// Declared with new, so only calls through an EventObjectV3 reference reach it. True means
	/// finished, even when spawning threw; false means poll again.
	/// </summary>
	public new bool main(UnitManager uManager , EventManager eManager) 
	{
		if (m_triger == null) return true;
		if (m_triger.Invoke(m_param.arg1, m_param.arg2, uManager))
		{
			if (m_param.unit_id <= 0 ) return true;
		try
			{
				BattleCheckerV3.setAddForceFlag(true, int.Parse(m_param.camp) - 11);
				((EventManagerV3)eManager).setEventObject(AddUnitEventV3.createObject(uManager,  1, m_param, EventTrigger.createObject(uManager, eManager), m_stageType , addlevel , m_hp , m_state));
			}
			catch (System.Exception e)
			{
				PsUtility.PrintStackTrace( e );
			}

			return true;
		}

		return false;
	}
}
