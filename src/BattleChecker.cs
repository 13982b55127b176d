/*
 * Keeps battle-wide counters and flags in one static Parameter object: elapsed time, break counts,
 * tickets, capital, reinforcement flags, G-break flags and accumulated damage. init must run
 * before any counting. Until then, and after releaseBattleChecker, every setter does nothing and
 * every getter returns 0 or false. setAddForceFlag also queues reinforcement and G-break events on
 * the scene's event manager. Each reinforcement id is acted on only once per battle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static PrilaLio.GameConnectProt;

class BattleChecker
{
	protected class Parameter
	{
		public int breakNum = 0;
		public int playerBreakNum = 0;
		public int time = 0;
		public int ticketNum = 0;
		public int capital = 0;
		public bool add_force = false;
		public bool[] add_force_list = new bool[10];
		public List<int> add_force_id_list = new List<int>();
		public bool gbreak_flag = false;
		public bool npc_flag = false;
		public bool m_gbreak_twifold = false;
		public long m_damage = 0;
		public int m_damageNum = 0;
		public int m_endbreakTime = 0;
	}
	
	/// <summary>
	/// Null before init and after release; every method checks it first.
	/// </summary>
	protected static Parameter m_param = null;
	/// <summary>
	/// The most recent ReinforcementEvent; a new one is created only when this is null or has
	/// ended.
	/// </summary>
	private static ReinforcementEvent m_event = null;
	
	public static void init()
	{
		m_param = new Parameter();
	}

	public static void addTime(int p)
	{
		if(m_param == null)
		{
			return;
		}
		m_param.time += p;
	}
	
	public static void addBreak()
	{
		if(m_param == null)
		{
			return;
		}

		// The event manager is updated before the break count rises, then the current time is
		// recorded as the time of the last break.
		EventManager eventManager = BattleScene.getEventManager();

		if(eventManager != null)
		{
			eventManager.updateEvent(null);
		}

		m_param.breakNum ++;
		setEndBreakTime(m_param.time);
	}

	public static void addPlayerBreak()
	{
		if(m_param == null)
		{
			return;
		}

		EventManager eventManager = BattleScene.getEventManager();

		if(eventManager != null)
		{
			eventManager.updateEvent(null);
		}

		m_param.playerBreakNum ++;
		setEndBreakTime(m_param.time);
	}
	
	public static int getTime()
	{
		if(m_param == null)
		{
			return 0;
		}
		return m_param.time;
	}
	
	public static int getBreak()
	{
		if(m_param == null)
		{
			return 0;
		}
		return m_param.breakNum;
	}

	public static int getPlayerBreak()
	{
		if(m_param == null)
		{
			return 0;
		}
		return m_param.playerBreakNum;
	}

	public static void addTicket(int num)
	{
		if(m_param == null)
		{
			return;
		}
		m_param.ticketNum += num;
	}

	public static int getTicket()
	{
		if(m_param == null)
		{
			return 0;
		}
		return m_param.ticketNum;
	}

	public static void addCapital(int c)
	{
		if(m_param == null)
		{
			return;
		}

		m_param.capital += c;
	}

	public static int getCapital()
	{
		if(m_param == null)
		{
			return 0;
		}

		return m_param.capital;
	}

	/// <summary>
	/// Always stores f in add_force. A negative id stops there. Events are queued only when f is
	/// true and the id has not been seen; the id is recorded only then, so a false call does not
	/// block a later true one. For example, id 35 also sets npc_flag and uses script key
	/// "reinforcement_35", and id 20 queues the G-break pair instead.
	/// </summary>
	public static void setAddForceFlag(bool f,int id)
	{
		if(m_param == null)
		{
			return;
		}
		
		m_param.add_force = f;

		if(id < 0)
		{
			return;
		}
		
		if(!m_param.add_force_id_list.Contains(id) && f)
		{
			if(id > 30)
			{
				m_param.npc_flag = f;

				if(m_event == null || m_event.isEnd())
				{
					m_event = ReinforcementEvent.createObject(BattleScene.getUnitManager(),BattleScene.getScriptManager(),"reinforcement_" + id);
					BattleScene.getEventManager().setEventObject(m_event);
				}
				else if(m_event != null && m_event.isEnd())
				{
					m_event = null;
				}
				// The script event is queued on every first-time id, even when no new
				// ReinforcementEvent was created.
				BattleScene.getEventManager().setEventObject(ScriptEventObject.createObject(BattleScene.getScriptManager(),"reinforcement_" + id,BattleScene.getUnitManager(),900));
			}
			else if(id == 20)
			{
				// Id 20 queues a GBreakEvent and a script event, both keyed "ggene_break", instead
				// of a reinforcement.
				BattleScene.getEventManager().setEventObject(GBreakEvent.createObject(BattleScene.getUnitManager(),BattleScene.getScriptManager(),"ggene_break"));
				BattleScene.getEventManager().setEventObject(ScriptEventObject.createObject(BattleScene.getScriptManager(),"ggene_break",BattleScene.getUnitManager(),900));
			}
			else
			{
				if(m_event == null || m_event.isEnd())
				{
					m_event = ReinforcementEvent.createObject(BattleScene.getUnitManager(),BattleScene.getScriptManager(),"reinforcement_" + id);
					BattleScene.getEventManager().setEventObject(m_event);
				}
				else if(m_event != null && m_event.isEnd())
				{
					m_event = null;
				}
				BattleScene.getEventManager().setEventObject(ScriptEventObject.createObject(BattleScene.getScriptManager(),"reinforcement_" + id,BattleScene.getUnitManager(),900));
			}
			m_param.add_force_id_list.Add(id);
		}
	}

	public static bool getAddForceFlag()
	{
		if(m_param == null)
		{
			return false;
		}
		return m_param.add_force;
	}

	public static void setNpcForceFlag(bool f)
	{
		if(m_param == null)
		{
			return;
		}
		
		m_param.npc_flag = f;
	}

	public static bool getNpcForceFlag()
	{
		if(m_param == null)
		{
			return false;
		}
		return m_param.npc_flag;
	}
	
	public static bool getAddForceEventFlag(int id)
	{
		if(m_param == null)
		{
			return false;
		}
		// Ids outside 0 to Length - 1 return false instead of throwing.
		if(m_param.add_force_list.Length <= id || id < 0)
		{
			return false;
		}
		return m_param.add_force_list[id];
	}

	public static void setGbreakFlag(bool f)
	{
		if(m_param == null)
		{
			return;
		}

		// The twofold flag latches: passing false later clears gbreak_flag but leaves this true
		// until init or release.
		if(f == true) m_param.m_gbreak_twifold = true;

		m_param.gbreak_flag = f;
	}

	public static bool getGbreakFlag()
	{
		if(m_param == null)
		{
			return false;
		}
		return m_param.gbreak_flag;
	}

	public static bool getGbreakTwifoldFlag()
	{
		if(m_param == null)
		{
			return false;
		}
		return m_param.m_gbreak_twifold;
	}

	/// <summary>
	/// Keeps both a sum and a hit count; hits of 100 and 250 give a damage of 350 and a count of 2.
	/// </summary>
	public static void addDamage(long d)
	{
		if(m_param == null)
		{
			return;
		}

		m_param.m_damage += d;
		m_param.m_damageNum ++;
	}

	public static long getDamage()
	{
		if(m_param == null)
		{
			return 0;
		}
		return m_param.m_damage;
	}

	public static int getDamageNum()
	{
		if(m_param == null)
		{
			return 0;
		}
		return m_param.m_damageNum;
	}

	/// <summary>
	/// Also called by both break counters with the current time.
	/// </summary>
	public static void setEndBreakTime(int time)
	{
		if(m_param == null)
		{
			return;
		}

		m_param.m_endbreakTime = time;
	}

	public static int getEndBreakTime()
	{
		if(m_param == null)
		{
			return 0;
		}

		return m_param.m_endbreakTime;
	}

	public static void releaseBattleChecker()
	{
		m_param = null;
		m_event = null;
	}
}
