/*
 * Character object that can also be built from the ace character table. setID turns an ace record
 * into an ordinary CharaInfo, and getArousal adds a bonus for each level above the rarity's limit.
 * Both methods hide the base methods rather than override them, so they run only when called
 * through a CharacterObjectV3 reference.
 */
using UnityEngine;
using IRes;

public class CharacterObjectV3 : CharaObject
{
	private DataBaseAceChara.AceCharaInfo m_aceinfo;

	public CharacterObjectV3 ()
	{
	}

	public new long setID(long id)
	{
		// An id with ten or more digits counts as an ace id, that is any id of at least
		// 1000000000. Ids of 0 or less use the normal table.
		if( id >= 1000000000L)
		{
			m_aceinfo = DataBaseAceChara.searchIDInfo(id);
			// Copying the ace fields into a fresh CharaInfo lets the rest of CharaObject read one
			// shape of data. The skill lookup then uses the ace Skill through AbilityId.
			m_info= new DataBaseChara.CharaInfo();
			m_info.AbilityId = m_aceinfo.Skill;
			m_info.ID = m_aceinfo.ID;
			m_info.Name = m_aceinfo.Name;
			m_info.Cost = m_aceinfo.Cost;
			m_info.Defense = m_aceinfo.Defense;
			m_info.ShortPower = m_aceinfo.Short_power;
			m_info.MiddlePower = m_aceinfo.Middle_power;
			m_info.LongPower = m_aceinfo.Long_power;
			m_info.Abs = m_aceinfo.Response;
			m_info.Series = m_aceinfo.Series;
			m_info.SubSkill = m_aceinfo.Subskill;
			m_info.wake = m_aceinfo.m_wake;
			m_info.wake_growth = m_aceinfo.m_wake_rank;
			m_skill = CharacterSkill.searchSkill(m_info.AbilityId);
			return m_id = id;
		}
		m_info = DataBaseChara.searchIDInfo(id);
		m_skill = CharacterSkill.searchSkill(m_info.AbilityId);

		return m_id = id;
	}

	public new short getArousal()
	{
		int arousal_up = 0;
		int level = 0;
		// Both branches compute the same bonus, so whether m_save is null does not change the
		// result.
		if (m_save != null) 
		{
			if(getLevel() > GameParameter.getLimitLevel(getRarity(), 0))
			{
				// With a limit of 50 and level 55, level is 5 and the bonus is 5 *
				// getGrowthArousal().
				level = (getLevel() > GameParameter.getLimitLevel(getRarity(), 0)) ? getLevel()-GameParameter.getLimitLevel(getRarity(), 0) : 0;
				arousal_up = level * getGrowthArousal();
			}
		}
		else if(getLevel() > GameParameter.getLimitLevel(getRarity(), 0))
		{
			level = (getLevel() > GameParameter.getLimitLevel(getRarity(), 0)) ? getLevel()-GameParameter.getLimitLevel(getRarity(), 0) : 0;
			arousal_up = level * getGrowthArousal();
		}
		// The base Arousal plus the bonus is truncated to short.
		return (short) (m_info.Arousal + arousal_up);
	}
}
