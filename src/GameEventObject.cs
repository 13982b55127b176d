using System;
using static PrilaLio.GameConnectProt;

/// <summary>
/// 開催中のキャンペーン・イベント (get_campaign_state): entry i of the answer is one campaign, its
/// event_type telling the kind, complement_value its rate in percent (150 is x1.5) and event_id
/// the event. Campaigns that do not run give a rate of 1 and an event id of 0.
/// </summary>
public class GameEventObject
{
    /// <summary>event_type of each kind.</summary>
    public const byte TYPE_STRENGTHENING = 1;
    public const byte TYPE_LIMIT_UP = 2;
    public const byte TYPE_GPOINT = 3;
    public const byte TYPE_QUEST_EVENT = 4;
    public const byte TYPE_RAID_BOSS = 5;
    public const byte TYPE_PROGRESSIVE = 6;
    public const byte TYPE_RANDOM = 7;
    public const byte TYPE_BUILDING = 8;
    public const byte TYPE_DEVELOP = 9;

    private get_campaign_state_R m_state;

    public short progressiveEventId;
    public short randomEventId;
    public short buildingEventId;
    public short developEventId;

    public GameEventObject(get_campaign_state_R state)
    {
        m_state = state;
        progressiveEventId = (short)getEventID(TYPE_PROGRESSIVE, 0);
        randomEventId = (short)getEventID(TYPE_RANDOM, 0);
        buildingEventId = (short)getEventID(TYPE_BUILDING, 0);
        developEventId = (short)getEventID(TYPE_DEVELOP, 0);
    }

    private int count()
    {
        return (m_state == null || m_state.event_type == null) ? 0 : Math.Min(m_state.num, m_state.event_type.Length);
    }

    private int find(byte type, int nth)
    {
        for (int i = 0; i < count(); i++)
        {
            if (m_state.event_type[i] == type && nth-- == 0)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>The event id of the nth campaign of the kind, or 0.</summary>
    private int getEventID(byte type, int nth)
    {
        int i = find(type, nth);
        return (i < 0 || m_state.event_id == null) ? 0 : m_state.event_id[i];
    }

    /// <summary>The rate of the kind's campaign, or 1 when none runs.</summary>
    private float getParam(byte type)
    {
        int i = find(type, 0);
        return (i < 0 || m_state.complement_value == null) ? 1.0f : m_state.complement_value[i] / 100f;
    }

    public bool isStrengtheningCampaign() { return find(TYPE_STRENGTHENING, 0) >= 0; }
    public float getStrengtheningParam() { return getParam(TYPE_STRENGTHENING); }
    public bool isLimitUpCampaign() { return find(TYPE_LIMIT_UP, 0) >= 0; }
    public float getLimitUpParam() { return getParam(TYPE_LIMIT_UP); }
    public bool isGpointCampaign() { return find(TYPE_GPOINT, 0) >= 0; }
    public float getGpointParam() { return getParam(TYPE_GPOINT); }
    public int getQuestEventID() { return getEventID(TYPE_QUEST_EVENT, 0); }
    public int getRaidBossEventID(int index) { return getEventID(TYPE_RAID_BOSS, index); }
    public bool IsBuildingEventInSession() { return buildingEventId > 0; }
}
