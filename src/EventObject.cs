/*
 * Wraps one reinforcement entry from battle data and tests its spawn condition. The constructor
 * picks a trigger delegate from the reinforcement code: 1, 2, 3 or 10. main runs that trigger
 * against BattleChecker counters or unit state, and once the condition holds it records the camp
 * id in BattleChecker and queues an AddUnitEvent. getGbreakText builds a description of the
 * condition for entries whose camp is "20".
 */
using static PrilaLio.GameConnectProt;
using System;
using System.Collections.Generic;

public class EventObject
{
	protected delegate bool Trigger(int param1,int param2,UnitManager manager);
	protected battle_base_param m_param;
	protected Trigger m_triger;
	protected int m_id;
	protected byte m_stageType;
	protected OverwriteState m_state;
	protected short addlevel;
	protected long m_hp = -1;

	/// <summary>
	/// Any other reinforcement code leaves m_triger null, so main reports the entry as done right
	/// away.
	/// </summary>
	protected EventObject(battle_base_param p,byte stage_type,short add,long hp,OverwriteState state)
	{
		m_param = p;
		if(p.reinforcement == 1)
		{
			m_triger = pattern_01;
		}

		if(p.reinforcement == 2)
		{
			m_triger = pattern_02;
		}

		if(p.reinforcement == 3)
		{
			m_triger = pattern_03;
		}
		if(p.reinforcement == 10)
		{
			m_triger = pattern_10;
		}
		m_stageType = stage_type;
		m_id = int.Parse(p.pos_id);
		addlevel = add;
		m_hp = hp;
		m_state = state;
	}
	
	public static EventObject createObject(battle_base_param p,byte stage_type,short add,long hp = -1,OverwriteState state = null)
	{
		EventObject e = new EventObject(p,stage_type,add,hp,state);
		
		return e;
	}
	
	/// <summary>
	/// Returns true when the entry has no trigger or its condition holds, and false while still
	/// waiting.
	/// </summary>
	public bool main(UnitManager uManager,EventManager eManager)
	{
		if(m_triger == null)
		{
			return true;
		}

		if(m_triger(m_param.arg1,m_param.arg2,uManager))
		{
			// A unit id of zero or below ends the entry without spawning anything.
			if(m_param.unit_id <= 0)
			{
				return true;
			}

			try
			{
				// A camp above 30 spawns into army 0, otherwise into army 1. A camp that fails to
				// parse as a byte is caught and printed, and main still returns true.
				if(byte.Parse(m_param.camp) > 30)
				{
					BattleChecker.setAddForceFlag(true,int.Parse(m_param.camp));
					eManager.setEventObject(AddUnitEvent.createObject(uManager,0,m_param,EventTrigger.createObject(uManager,eManager),m_stageType,addlevel,m_hp,m_state));
				}
				else
				{
					BattleChecker.setAddForceFlag(true,int.Parse(m_param.camp));
					eManager.setEventObject(AddUnitEvent.createObject(uManager,1,m_param,EventTrigger.createObject(uManager,eManager),m_stageType,addlevel,m_hp,m_state));
				}
			}
			catch(Exception e)
			{
				ZenleVo.PsUtility.PrintStackTrace(e);
			}
			

			return true;
		}

		return false;
	}

	public bool isGbrealEvent()
	{
		return (m_param.camp == "20");
	}

	public string getGbreakText(List<List<battle_base_param>> list)
	{
		if(!isGbrealEvent())
		{
			return "なし";
		}
	
		switch(m_param.reinforcement)
		{
			case 1:
				return "敵を" + m_param.arg1 + "体以上撃破";
			case 2:
				// Looks through every list for the entry whose pos_id equals arg1. A unit id below
				// 30000000 is named from the warship table, others from the unit table.
				foreach(List<battle_base_param> list1 in list)
				{
					foreach(battle_base_param param in list1)
					{
						if(int.Parse(param.pos_id) == m_param.arg1)
						{
							if(param.unit_id < 30000000)
							{
								DataBaseWarShip.WarShipInfo info = DataBaseWarShip.searchIDInfo(param.unit_id);
								if(info != null)
								{
									return info.Name + "を撃破";
								}
							}
							else
							{
								DataBaseUnit.UnitInfo info = DataBaseUnit.searchIDInfo(param.unit_id);
								if(info != null)
								{
									return info.Name + "を撃破";
								}
							}
						}
					}
				}
				break;
			case 3:
				break;
			case 4:
				break;
			case 5:
				break;
			case 6:
				break;
			case 7:
				break;
			case 8:
				break;
			case 9:
				break;
			case 10:
				return (m_param.arg1 + "秒以内に、" + m_param.arg2 + "体撃破," + m_param.arg1);
		}

		// Codes with no description, and targets that are not found, fall back to the same text
		// used for non-G-break entries.
		return "なし";
	}

	/// <summary>
	/// With arg1 set to 3, this turns true on the third break counted by BattleChecker.addBreak.
	/// </summary>
	protected bool pattern_01(int param1,int param2,UnitManager manager)
	{
		if(BattleChecker.getBreak() >= param1)
		{
			return true;
		}
		
		return false;
	}

	protected bool pattern_02(int param1,int param2,UnitManager manager)
	{
		// Looks up unit param1 in army 1 and succeeds only when its m_state is 4.
		BattleUnit unit = manager.getUnitToID(1,param1);

		if(unit == null)
		{
			return false;
		}

		if(unit.m_state == 4)
		{
			return true;
		}
		
		return false;
	}

	protected bool pattern_03(int param1,int param2,UnitManager manager)
	{
		if(BattleChecker.getPlayerBreak() >= param1)
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// With arg1 of 60 and arg2 of 5, five breaks are needed while the time is still at most 60.
	/// After that time passes, this never succeeds.
	/// </summary>
	protected bool pattern_10(int param1,int param2,UnitManager manager)
	{
		if(BattleChecker.getBreak() >= param2 &&
		   BattleChecker.getTime() <= param1)
		{
			return true;
		}

		return false;
	}
}
