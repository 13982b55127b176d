/*
 * Shows a raid participant's user details through MatchUpUserDetaile2 and replaces only the
 * network step. startConnect returns one request for the target user's force data, with dummy mode
 * taken from a network setting. A successful get_force_R response fills m_matchUser.m_force, while
 * a null response calls setup() on it instead. init, main and draw only call the base.
 */
using IRes;


using PrilaLio;
using static PrilaLio.GameConnectProt;
using PrilaLio.GameConnect;

using UnityEngine;


class RaidBoss_UserDataDetaile : MatchUpUserDetaile2
{
	public RaidBoss_UserDataDetaile(MenuScene manager,int user_id,string name,int rank,int kill_num,byte friend)
		: base(manager,user_id,name,rank,kill_num,friend)
	{
		m_manager = manager;
	}
	
	public override NetworkThreadObject[] startConnect()
	{
		return new NetworkThreadObject[]{
			createGetForceThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM)
		};
	}
	
	public override void init()
	{
		base.init();
	}
	
	public override void main(IResInput input)
	{
		base.main(input);
	}
	
	public override void draw()
	{
		base.draw();
	}
	
	NetworkThreadObject createGetForceThread(bool dummy = true)
	{
		return new NetworkThreadObject (
			() =>
			{
				var snd = new get_force_Q();
				
				snd.user_id = LocalSaveData.user_id;
				snd.tagrte_user_id = m_matchUser.m_id;
				return snd;
			},
			m_manager
			.createSuccessCall((GssProtocolBase r) => 
			{
				if(r == null)
				{
					m_matchUser.m_force.setup();
					return;
				}
				var rcv = (get_force_R)r;
				
				m_matchUser.m_force.initSeverData(rcv);
			})
			,
			m_manager.createErrorCall(() =>
			{
			})
			,dummy,200,0,false,string.Empty
		);
	}
}
