/*
 * Runs battle events each frame. Pending EventObjectV3 conditions are polled first and may
 * register spawn events. Events in m_eventList then update and execute in list order, the first
 * non-zero change mode returns at once, and ended events are removed afterwards.
 */
using System;
using IRes;
using Comparison = System.Comparison<EventManager.EventObjectInterface>;
using UnityEngine;

/**
*	イベントマネージャ.
*/
public class EventManagerV3 : EventManager
{
	private static Comparison fnc;
	
	public EventManagerV3() : base() { }
	
	/**
	*	イベントを追加.
	*/
	public void setEventObject(EventObjectV3 obj)
	{
		if (obj == null) return;		
		m_eventObjectList.Add(obj);
		// Sorts m_eventList by descending priority (y minus x), so an event of priority 600 runs
		// before one of 100.
		m_eventList.Sort(new Comparison(delegate(EventManager.EventObjectInterface x, EventManager.EventObjectInterface y) {
			EventManager.EventObjectInterface objX = x;
			EventManager.EventObjectInterface objY = y;
			return objY.getPriority() - objX.getPriority();
		}));
	}
	
	/**
	*	戦闘の更新処理.
	* 
	* @param	ev	イベントオブジェクト
	*/
	public void updateEvent(EventManager.EventObjectInterface ev)
	{
		for (int i = 0; i < m_eventObjectList.Count; i++)
		{
			// Every entry must be an EventObjectV3; main returning true removes it, and i-- keeps
			// the following entry from being skipped.
			if (((EventObjectV3)m_eventObjectList[i]).main(m_unitManager, this))
			{
				m_eventObjectList.RemoveAt(i);
				i--;
				continue;
			}
		}

		for (int i = 0; i < m_eventList.Count; i++)
		{
			EventManager.EventObjectInterface cev = m_eventList[i];
			if (cev == ev) continue;
			if (cev.isEnd()) continue;
			// m_addEventActive is set when any other unfinished event is active and reports added
			// units.
			if (cev.isActive() && cev.isAddUnit())
			{
				m_addEventActive = true;
				break;
			}
		}
	}

	/**
	*	戦闘の更新処理.
	* 
	* @param	EVENT_NONE	通常
	* @param	EVENT_CHENGE_SCENE	ゲームクリアするか
	* @param	EVENT_STOP	auto再生中だったら止める状態
	* @input	input	インプット状態
	*/
	public byte main(IResInput input)
	{
		m_addEventActive = false;
		updateEvent(null);

		// イベント更新はリストの前から順.
		for (int i = 0; i < m_eventList.Count; ++i)
		{
			EventManager.EventObjectInterface ev = m_eventList[i];
			if (ev.isEnd()) continue;
			ev.update();
			if (ev.isActive())
			{
				ev.exec(input);
				// ゲームクリアのメッセージイベントに対応する場合を考えて、イベント更新を止めます.
				// ボス参戦メッセージは、ゲームクリアイベントより優先度を低く設定します.

				// ゲームクリア.
				if (ev.getChengeMode() != 0) return ev.getChengeMode();
			}
		}

		// あとかたづけ全部終わってるだろうから逆順 というほどでもない.
		for (int i = 0; i < m_eventList.Count; ++i)
		{
			EventManager.EventObjectInterface ev = m_eventList[i];
			if (!ev.isEnd()) continue;
			m_eventList.RemoveAt(i);
			--i;
		}

		return EventManager.EVENT_NONE;
	}
}
