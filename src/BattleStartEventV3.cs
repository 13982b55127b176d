/*
 * Builds a battle-start presentation event. createObject calls load before storing the trigger and
 * start voice, and load plays sequence 0 of the battlestart animation at a fixed 1.8 scale and 1.5
 * speed.
 */
using IRes.Math;
using IRes;
using UnityEngine;

public class BattleStartEventV3 : GameStartEvent
{
	public BattleStartEventV3()
	{
	}

	public static BattleStartEventV3 createObject(EventTrigger trigger, string startVoice)
	{
		BattleStartEventV3 obj = new BattleStartEventV3();
		obj.load();
		obj.m_trigger = trigger;
		obj.m_startVoice = startVoice;
		return obj;
	}
	public override void load()
	{
		m_obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battlestart.bytes");
		m_obj.ChangeSeq(0);
		m_obj.m_pos.Set(0, 0, -51);
		m_obj.m_scale.Set(1.8f, 1.8f, 1.0f);
		m_obj.m_speed = 1.5f;
		m_obj.Update();
	}
}
